using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SELBERO.BaseUI.Classes
{
	/// <summary>
	/// The state of one DTM variable in one data set, handed to the display manager's callbacks.
	/// Variables without a DTM item (labels, displays) are visible, with their label and an empty value.
	/// </summary>
	[ComVisible(false)]
	public class UIDataItem
	{
		internal UIDataItem(enumDataset dataset, string variablename)
		{
			Dataset = dataset;
			VariableName = variablename;
			Value = "";
			IsVisible = true;
			IsEnabled = true;
			Label = ShortLabel = Unit = EnumItems = "";
			EnumItemList = new List<EnumItem>();
		}

		public enumDataset Dataset { get; private set; }
		public string VariableName { get; private set; }
		public object Value { get; internal set; }
		public bool IsVisible { get; internal set; }
		/// <summary>Shown but not editable.</summary>
		public bool IsReadOnly { get; internal set; }
		/// <summary>Usable (buttons).</summary>
		public bool IsEnabled { get; internal set; }
		public string Label { get; internal set; }
		public string ShortLabel { get; internal set; }
		public string Unit { get; internal set; }
		/// <summary>"value=text|value=text".</summary>
		public string EnumItems { get; internal set; }
		public List<EnumItem> EnumItemList { get; internal set; }
	}

	/// <summary>
	/// One value of an enumerated variable with its text.
	/// </summary>
	[ComVisible(false)]
	public class EnumItem
	{
		public EnumItem(int id, string text)
		{
			Id = id;
			Text = text;
		}

		public int Id { get; private set; }
		public string Text { get; private set; }
	}
}
