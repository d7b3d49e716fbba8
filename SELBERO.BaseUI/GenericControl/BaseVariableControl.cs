using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// A control that subscribes to DTM variables itself: keeps the display manager and the
	/// connection state, and calls OnInitialised once it is bound.
	/// </summary>
	[ComVisible(false)]
	public class BaseVariableControl : UserControl, IBaseVariableManager, IBaseVariableManager2
	{
		bool m_ShowBorder;

		#region Properties
		public IBaseDisplayManager DisplayManager { get; private set; }
		public bool Connected { get; private set; }

		public bool ShowBorder
		{
			get { return m_ShowBorder; }
			set { m_ShowBorder = value; Invalidate(); }
		}
		#endregion

		#region IBaseVariableManager, IBaseVariableManager2
		public void InitializeControl(IBaseDisplayManager displaymanager)
		{
			DisplayManager = displaymanager;
			Connected = displaymanager.Connected;
			OnInitialised();
			OnLanguageIdChange(displaymanager.LanguageId);
		}

		/// <summary>Called once the control is bound; subscribe to variables here.</summary>
		protected virtual void OnInitialised()
		{
		}

		void IBaseVariableManager2.OnConnectionStatusChange(bool connected)
		{
			Connected = connected;
		}

		public virtual void OnLanguageIdChange(string languageid)
		{
		}
		#endregion

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (m_ShowBorder)
			{
				e.Graphics.DrawRectangle(Pens.Gray, 0, 0, Width - 1, Height - 1);
			}
		}
	}
}
