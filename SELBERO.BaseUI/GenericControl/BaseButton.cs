using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SELBERO.BaseUI.Classes;

namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// A button bound to a DTM button variable: shows its label and, after the page's own Click
	/// handlers, writes 1 to it, so that the variable's data item runs. OnlyLabelObserver takes
	/// only the label; UseHandling false leaves Visible and Enabled to the page.
	/// </summary>
	[ComVisible(false)]
	public class BaseButton : Button, IBaseVariable, IBaseVariableManager
	{
		#region Members
		IBaseDisplayManager m_DisplayManager;
		string m_Text;
		#endregion

		public BaseButton()
		{
			VariableName = "";
			UseHandling = true;
			UseValidity = true;
		}

		#region Properties
		public string VariableName { get; set; }
		public enumLabelUsage LabelUsage { get; set; }
		/// <summary>Visible and Enabled follow the variable.</summary>
		public bool UseHandling { get; set; }
		/// <summary>False ignores the variable's visibility and enabled state: the button is usable.</summary>
		public bool UseValidity { get; set; }
		/// <summary>Takes only the label; a click writes nothing.</summary>
		public bool OnlyLabelObserver { get; set; }
		public Color ReadOnlyColor { get; set; }
		public Color ValueColor { get; set; }
		#endregion

		public void InitializeControl(IBaseDisplayManager displaymanager)
		{
			m_DisplayManager = displaymanager;
			m_Text = Text;
			if (VariableName == "")
			{
				Text = Caption(null);
				return;
			}
			displaymanager.AddUIDataItem(enumDataset.Cache, VariableName, UIDataItem_Update, enumVarAttribute.Label, enumVarAttribute.Visibility);
		}

		void UIDataItem_Update(UIDataItem item, enumVarAttribute attribute)
		{
			if (BaseControlTools.Marshal(this, UIDataItem_Update, item, attribute))
			{
				return;
			}
			if (attribute == enumVarAttribute.Label)
			{
				Text = Caption(item);
			}
			else if (attribute == enumVarAttribute.Visibility && UseHandling)
			{
				Visible = !UseValidity || item.IsVisible;
				Enabled = !UseValidity || item.IsEnabled;
			}
		}

		string Caption(UIDataItem item)
		{
			switch (LabelUsage)
			{
				case enumLabelUsage.PictureOnly:
				case enumLabelUsage.NoOutput:
					return "";
				case enumLabelUsage.SHORT_LABEL:
					return item != null ? item.ShortLabel : m_Text;
				default:
					return BaseControlTools.Caption(m_DisplayManager, m_Text, item);
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (m_DisplayManager != null && VariableName != "" && !OnlyLabelObserver)
			{
				m_DisplayManager.WriteVariable(enumDataset.Cache, m_DisplayManager.WriteMenuName, VariableName, 1);
			}
		}
	}
}
