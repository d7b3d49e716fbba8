// Stand-in for the shared parts of the DevExpress WinForms controls (DevExpress.Utils,
// DevExpress.LookAndFeel, DevExpress.XtraEditors.Controls): appearances, look and feel, border styles.
using System.Drawing;

namespace DevExpress.Utils
{
	public enum DefaultBoolean
	{
		True
	}

	/// <summary>Which values of an appearance are set; setting a value sets its flag.</summary>
	public class AppearanceOptions
	{
		public bool UseBackColor { get; set; }
		public bool UseBorderColor { get; set; }
		public bool UseFont { get; set; }
		public bool UseForeColor { get; set; }
	}

	/// <summary>Colours and font of a part of a control; values not set fall back to the owner's.</summary>
	public class AppearanceObject
	{
		private Color m_BackColor;
		private Color m_BorderColor;
		private Color m_ForeColor;
		private Font m_Font;

		public AppearanceObject()
		{
			Options = new AppearanceOptions();
		}

		public AppearanceOptions Options { get; private set; }
		public Color BackColor { get { return m_BackColor; } set { m_BackColor = value; Options.UseBackColor = true; } }
		public Color BorderColor { get { return m_BorderColor; } set { m_BorderColor = value; Options.UseBorderColor = true; } }
		public Color ForeColor { get { return m_ForeColor; } set { m_ForeColor = value; Options.UseForeColor = true; } }
		public Font Font { get { return m_Font; } set { m_Font = value; Options.UseFont = true; } }

		internal Color GetBackColor(Color fallback) { return Options.UseBackColor ? m_BackColor : fallback; }
		internal Color GetBorderColor(Color fallback) { return Options.UseBorderColor ? m_BorderColor : fallback; }
		internal Color GetForeColor(Color fallback) { return Options.UseForeColor ? m_ForeColor : fallback; }
		internal Font GetFont(Font fallback) { return Options.UseFont && m_Font != null ? m_Font : fallback; }
	}
}

namespace DevExpress.LookAndFeel
{
	public enum LookAndFeelStyle
	{
		Flat
	}

	/// <summary>Paint style of a control; the stand-in always paints flat.</summary>
	public class UserLookAndFeel
	{
		public LookAndFeelStyle Style { get; set; }
		public bool UseDefaultLookAndFeel { get; set; }
	}
}

namespace DevExpress.XtraEditors.Controls
{
	public enum BorderStyles
	{
		NoBorder,
		Simple
	}
}
