/*
 * Keeps a Label's text, visibility and enabled state in step with one variable held by the display
 * manager. InitializeControl saves the designer text and then does one of two things: with no
 * variable it captions that text once, otherwise it subscribes to value, label and visibility
 * updates. UIDataItem_Update applies each attribute as it arrives. ShowsValue decides whether
 * value updates or label updates set Text, and the other kind is ignored.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SELBERO.BaseUI.Classes;

namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// A label bound to a DTM variable: shows its label, or its value in Dataset when LabelType is
	/// LabelNumber or HeaderHazard.
	/// </summary>
	[ComVisible(false)]
	public class BaseLabel : Label, IBaseVariable, IBaseVariableManager
	{
		#region Members
		IBaseDisplayManager m_DisplayManager;
		string m_Text;
		#endregion

		public BaseLabel()
		{
			VariableName = "";
			Dataset = enumDataset.Cache;
			UseHandling = true;
			UseValidity = true;
		}

		#region Properties
		public string VariableName { get; set; }
		public enumDataset Dataset { get; set; }
		public EnumBaseLabelType LabelType { get; set; }
		/// <summary>Visible and Enabled follow the variable.</summary>
		public bool UseHandling { get; set; }
		/// <summary>False ignores the variable's visibility and enabled state.</summary>
		public bool UseValidity { get; set; }

		bool ShowsValue
		{
			get { return LabelType == EnumBaseLabelType.LabelNumber || LabelType == EnumBaseLabelType.HeaderHazard; }
		}
		#endregion

		public void InitializeControl(IBaseDisplayManager displaymanager)
		{
			m_DisplayManager = displaymanager;
			// m_Text keeps the designer text as the caption template, so each later label update
			// rebuilds the caption from it rather than from the current Text.
			m_Text = Text;
			if (VariableName == "")
			{
				Text = BaseControlTools.Caption(displaymanager, m_Text, null);
				return;
			}
			displaymanager.AddUIDataItem(Dataset, VariableName, UIDataItem_Update, enumVarAttribute.Value, enumVarAttribute.Label, enumVarAttribute.Visibility);
		}

		void UIDataItem_Update(UIDataItem item, enumVarAttribute attribute)
		{
			if (BaseControlTools.Marshal(this, UIDataItem_Update, item, attribute))
			{
				return;
			}
			if (attribute == enumVarAttribute.Value && ShowsValue)
			{
				Text = item.Value.ToString();
			}
			else if (attribute == enumVarAttribute.Label && !ShowsValue)
			{
				Text = BaseControlTools.Caption(m_DisplayManager, m_Text, item);
			}
			else if (attribute == enumVarAttribute.Visibility && UseHandling && UseValidity)
			{
				// Visibility updates apply only while both UseHandling and UseValidity are true;
				// the constructor sets both to true.
				Visible = item.IsVisible;
				Enabled = item.IsEnabled;
			}
		}
	}
}
