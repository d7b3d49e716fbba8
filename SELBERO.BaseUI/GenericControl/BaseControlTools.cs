using System.Windows.Forms;
using SELBERO.BaseUI.Classes;

namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// What the variable-bound controls share: captions from "#Name#" placeholders, writing by
	/// write mode, and the return to the GUI thread.
	/// </summary>
	internal static class BaseControlTools
	{
		/// <summary>
		/// A designer text "#Name#" becomes the variable's label (or the label of Name when the
		/// variable has none); other texts stay.
		/// </summary>
		internal static string Caption(IBaseDisplayManager displaymanager, string text, UIDataItem item)
		{
			if (string.IsNullOrEmpty(text) || text[0] != '#')
			{
				return text;
			}
			if (item != null && item.Label != "" && item.Label != item.VariableName)
			{
				return item.Label;
			}
			return displaymanager.DianavLoc.Translate(text).Trim('#');
		}

		/// <summary>
		/// Writes a user's edit: Delay keeps it in the container until the changes are applied,
		/// None keeps it in the control, every other mode writes it to the DTM at once.
		/// </summary>
		internal static void Write(IBaseDisplayManager displaymanager, enumWriteValueMode mode, enumDataset dataset, string variablename, object value)
		{
			if (mode == enumWriteValueMode.Unknown)
			{
				mode = displaymanager.DefaultWriteValueMode;
			}
			if (mode == enumWriteValueMode.Delay)
			{
				displaymanager.SetEditedValue(variablename, value);
			}
			else if (mode != enumWriteValueMode.None)
			{
				displaymanager.WriteVariable(dataset, displaymanager.WriteMenuName, variablename, value);
			}
		}

		/// <summary>Posts a callback to the control's GUI thread; false when already on it.</summary>
		internal static bool Marshal(Control control, General.Action<UIDataItem, enumVarAttribute> callback, UIDataItem item, enumVarAttribute attribute)
		{
			if (!control.InvokeRequired)
			{
				return false;
			}
			control.BeginInvoke(callback, item, attribute);
			return true;
		}
	}
}
