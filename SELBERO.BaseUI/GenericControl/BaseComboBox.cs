using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SELBERO.BaseUI.Classes;
using SELBERO.DTM.General;

namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// A selection bound to an enumerated DTM variable: lists its enumeration texts, selects its
	/// value and writes the chosen value by WriteValueMode. A variable without enumeration items
	/// shows its value as the only entry.
	/// </summary>
	[ComVisible(false)]
	public class BaseComboBox : ComboBox, IBaseVariable, IBaseVariableManager
	{
		#region Members
		IBaseDisplayManager m_DisplayManager;
		List<EnumItem> m_Items = new List<EnumItem>();
		object m_Value = "";
		bool m_Updating;
		#endregion

		public BaseComboBox()
		{
			VariableName = "";
			Dataset = enumDataset.Cache;
		}

		#region Properties
		public string VariableName { get; set; }
		public enumSDKShowEnumItems ShowEnumItems { get; set; }
		public bool ShowToBeWrittenState { get; set; }
		public Color ReadOnlyBackColor { get; set; }
		internal enumDataset Dataset { get; set; }
		internal enumWriteValueMode WriteValueMode { get; set; }

		/// <summary>The value shown: the selected item's value.</summary>
		internal object Value
		{
			get { return m_Value; }
		}
		#endregion

		public void InitializeControl(IBaseDisplayManager displaymanager)
		{
			m_DisplayManager = displaymanager;
			if (VariableName != "")
			{
				displaymanager.AddUIDataItem(Dataset, VariableName, UIDataItem_Update, enumVarAttribute.EnumItemList, enumVarAttribute.Value, enumVarAttribute.Visibility);
			}
		}

		void UIDataItem_Update(UIDataItem item, enumVarAttribute attribute)
		{
			if (BaseControlTools.Marshal(this, UIDataItem_Update, item, attribute))
			{
				return;
			}
			if (attribute == enumVarAttribute.EnumItemList)
			{
				m_Items = item.EnumItemList;
				m_Updating = true;
				Items.Clear();
				m_Items.ForEach(e => Items.Add(e.Text));
				m_Updating = false;
				ShowValue(m_Value);
			}
			else if (attribute == enumVarAttribute.Value)
			{
				ShowValue(item.Value);
			}
			else if (attribute == enumVarAttribute.Visibility)
			{
				Visible = item.IsVisible;
				Enabled = !item.IsReadOnly;
			}
		}

		/// <summary>Selects a value without writing it.</summary>
		internal void ShowValue(object value)
		{
			m_Value = value ?? "";
			m_Updating = true;
			if (m_Items.Count == 0)
			{
				Items.Clear();
				Items.Add(m_Value.ToString());
				SelectedIndex = 0;
			}
			else
			{
				SelectedIndex = m_Items.FindIndex(e => e.Id == ToolFunctions.ToInt(m_Value));
			}
			m_Updating = false;
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (!m_Updating && SelectedIndex >= 0 && m_Items.Count > 0)
			{
				m_Value = m_Items[SelectedIndex].Id;
				if (m_DisplayManager != null && VariableName != "")
				{
					BaseControlTools.Write(m_DisplayManager, WriteValueMode, Dataset, VariableName, m_Value);
				}
			}
		}
	}
}
