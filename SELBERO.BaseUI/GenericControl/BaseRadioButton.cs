/*
 * Ties a RadioButton to one value of a shared variable. After InitializeControl subscribes,
 * enum-list updates set the caption, value updates set Checked, and visibility updates set Visible
 * and Enabled. When the button becomes checked, CheckValue is written through
 * BaseControlTools.Write. m_Updating marks the stretch where Checked is set from the variable, so
 * OnCheckedChanged does not write that value back.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SELBERO.BaseUI.Classes;
using SELBERO.DTM.General;

namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// One choice of an enumerated DTM variable that several radio buttons share: checked while the
	/// value is CheckValue; choosing it writes CheckValue by WriteValueMode. A "#..." caption becomes
	/// the enumeration text of CheckValue.
	/// </summary>
	[ComVisible(false)]
	public class BaseRadioButton : RadioButton, IBaseVariable, IBaseVariableManager
	{
		#region Members
		IBaseDisplayManager m_DisplayManager;
		string m_Text;
		bool m_Updating;
		#endregion

		public BaseRadioButton()
		{
			VariableName = "";
		}

		#region Properties
		public string VariableName { get; set; }
		/// <summary>The value this button stands for.</summary>
		public int CheckValue { get; set; }
		public enumWriteValueMode WriteValueMode { get; set; }
		public EnumBaseLabelType LabelType { get; set; }
		public bool ShowToBeWrittenState { get; set; }
		#endregion

		public void InitializeControl(IBaseDisplayManager displaymanager)
		{
			m_DisplayManager = displaymanager;
			m_Text = Text;
			if (VariableName == "")
			{
				Text = BaseControlTools.Caption(displaymanager, m_Text, null);
				return;
			}
			displaymanager.AddUIDataItem(enumDataset.Cache, VariableName, UIDataItem_Update, enumVarAttribute.EnumItemList, enumVarAttribute.Value, enumVarAttribute.Visibility);
		}

		void UIDataItem_Update(UIDataItem item, enumVarAttribute attribute)
		{
			if (BaseControlTools.Marshal(this, UIDataItem_Update, item, attribute))
			{
				return;
			}
			if (attribute == enumVarAttribute.EnumItemList)
			{
				EnumItem choice = item.EnumItemList.Find(e => e.Id == CheckValue);
				// Text becomes the enumeration text only when an item with Id equal to CheckValue
				// exists and the saved designer text starts with '#'. Otherwise the saved text is
				// captioned as it is for a button without a variable.
				Text = choice != null && m_Text.StartsWith("#") ? choice.Text : BaseControlTools.Caption(m_DisplayManager, m_Text, null);
			}
			else if (attribute == enumVarAttribute.Value)
			{
				// Setting Checked raises OnCheckedChanged, which must not write back a value that
				// just came from the variable.
				m_Updating = true;
				Checked = ToolFunctions.ToInt(item.Value) == CheckValue;
				m_Updating = false;
			}
			else if (attribute == enumVarAttribute.Visibility)
			{
				Visible = item.IsVisible;
				Enabled = item.IsEnabled;
			}
		}

		protected override void OnCheckedChanged(EventArgs e)
		{
			base.OnCheckedChanged(e);
			// Only a change to checked writes. Unchecking, changes inside the guard, and a control
			// that was never initialised or has no variable write nothing.
			if (Checked && !m_Updating && m_DisplayManager != null && VariableName != "")
			{
				BaseControlTools.Write(m_DisplayManager, WriteValueMode, enumDataset.Cache, VariableName, CheckValue);
			}
		}
	}
}
