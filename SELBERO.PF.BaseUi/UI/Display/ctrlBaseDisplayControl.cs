using System;
using System.Runtime.InteropServices;
using SELBERO.BaseUI.GenericControl;

namespace SELBERO.PF.BaseUi.UI.Display
{
	/// <summary>
	/// One page of the DTM's configuration GUI, named by its display name.
	/// </summary>
	[ComVisible(false)]
	public class ctrlBaseDisplayControl : BaseDisplayControl
	{
		public ctrlBaseDisplayControl() : this("")
		{
		}

		public ctrlBaseDisplayControl(string displayname) : base(displayname, false)
		{
		}

		/// <summary>Shows whether device values differ from the DTM's.</summary>
		public bool SupportDifferentStateIcon { get; set; }

		/// <summary>Asked before the page is hidden; false keeps it shown.</summary>
		public virtual bool PrepareSetInvisible()
		{
			return true;
		}

		/// <summary>Redraws the page when it is shown again.</summary>
		public void TriggerRefresh()
		{
			Invalidate(true);
		}

		protected void btHelp_Click(object sender, EventArgs e)
		{
			ShowHelp();
		}
	}

	/// <summary>
	/// A small panel of extra functions that the tree's "Additional" button opens.
	/// </summary>
	[ComVisible(false)]
	public class ctrlBaseDisplayExtendedFunctions : ctrlBaseDisplayControl
	{
	}
}
