using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SELBERO.BaseUI.Classes;

namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// A picture bound to a DTM variable whose value is an image file, absolute or relative to the
	/// DTM's data folder; shows nothing when the file does not exist.
	/// </summary>
	[ComVisible(false)]
	public class BasePictureBox : PictureBox, IBaseVariable, IBaseVariableManager
	{
		public BasePictureBox()
		{
			VariableName = "";
			UseValidity = true;
		}

		#region Properties
		public string VariableName { get; set; }
		public enumLabelUsage LabelUsage { get; set; }
		/// <summary>False ignores the variable's visibility.</summary>
		public bool UseValidity { get; set; }
		#endregion

		public void InitializeControl(IBaseDisplayManager displaymanager)
		{
			if (VariableName != "")
			{
				displaymanager.AddUIDataItem(enumDataset.Cache, VariableName, UIDataItem_Update, enumVarAttribute.Value, enumVarAttribute.Visibility);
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
				string datapath = Path.Combine(Path.GetDirectoryName(typeof(BasePictureBox).Assembly.Location), "Data");
				string file = Path.Combine(datapath, item.Value.ToString());
				Image old = Image;
				Image = File.Exists(file) ? new Bitmap(file) : null;
				if (old != null)
				{
					old.Dispose();
				}
			}
			else if (attribute == enumVarAttribute.Visibility && UseValidity)
			{
				Visible = item.IsVisible;
			}
		}
	}
}
