/*
 * A WinForms check box that mirrors a DTM variable through the display manager. InitializeControl
 * keeps the designed text and back colour, then subscribes to the value, label and visibility.
 * Updates arriving off the GUI thread are re-posted there by BaseControlTools.Marshal. DTM values
 * set Checked under the m_Updating flag, so the box recolours without writing them back, while
 * other changes are written through BaseControlTools.Write. Nothing is written or recoloured on a
 * change before InitializeControl has run.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SELBERO.BaseUI.Classes;
using SELBERO.DTM.General;

namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// A check box bound to a DTM variable: checked while the value is not 0; a change, by the user
	/// or by the page, writes 1 or 0 by WriteValueMode.
	/// </summary>
	[ComVisible(false)]
	public class BaseCheckBox : CheckBox, IBaseVariable, IBaseVariableManager
	{
		#region Members
		IBaseDisplayManager m_DisplayManager;
		string m_Text;
		Color m_BackColor;
		/// <summary>
		/// Set only while a DTM value is applied, so the CheckedChanged it raises is not written
		/// back as a user edit.
		/// </summary>
		bool m_Updating;
		#endregion

		public BaseCheckBox()
		{
			VariableName = "";
		}

		#region Properties
		public string VariableName { get; set; }
		public enumWriteValueMode WriteValueMode { get; set; }
		public bool ShowToBeWrittenState { get; set; }
		public enumLabelUsage LabelUsage { get; set; }
		/// <summary>Back colour while checked; Empty keeps the designed one.</summary>
		public Color CheckedBackColor { get; set; }
		/// <summary>Back colour while not checked; Empty keeps the designed one.</summary>
		public Color UncheckedBackColor { get; set; }
		#endregion

		public void InitializeControl(IBaseDisplayManager displaymanager)
		{
			m_DisplayManager = displaymanager;
			m_Text = Text;
			// The designed colour, the fallback whenever the checked or unchecked colour is Empty.
			m_BackColor = BackColor;
			ApplyBackColor();
			if (VariableName != "")
			{
				displaymanager.AddUIDataItem(enumDataset.Cache, VariableName, UIDataItem_Update, enumVarAttribute.Value, enumVarAttribute.Label, enumVarAttribute.Visibility);
			}
		}

		void UIDataItem_Update(UIDataItem item, enumVarAttribute attribute)
		{
			if (BaseControlTools.Marshal(this, UIDataItem_Update, item, attribute))
			{
				return;
			}
			if (attribute == enumVarAttribute.Value)
			{
				m_Updating = true;
				// Any value other than 0, for example 2, checks the box.
				Checked = ToolFunctions.ToInt(item.Value) != 0;
				m_Updating = false;
			}
			else if (attribute == enumVarAttribute.Label)
			{
				bool nolabel = LabelUsage == enumLabelUsage.PictureOnly || LabelUsage == enumLabelUsage.NoOutput;
				Text = nolabel ? "" : BaseControlTools.Caption(m_DisplayManager, m_Text, item);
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
			if (m_DisplayManager == null)
			{
				return;
			}
			ApplyBackColor();
			if (!m_Updating && VariableName != "")
			{
				// With WriteValueMode Unknown, the container's default mode decides whether 1 or 0
				// is written now, kept as an edit, or not written.
				BaseControlTools.Write(m_DisplayManager, WriteValueMode, enumDataset.Cache, VariableName, Checked ? 1 : 0);
			}
		}

		void ApplyBackColor()
		{
			Color color = Checked ? CheckedBackColor : UncheckedBackColor;
			BackColor = color.IsEmpty ? m_BackColor : color;
		}
	}
}
