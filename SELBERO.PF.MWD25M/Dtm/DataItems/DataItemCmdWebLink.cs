/*
 * Opens the link given at construction each time the item is changed from the UI, by handing the
 * string to Process.Start; any exception, for example from an empty or unopenable link, is
 * swallowed so nothing is shown.
 */
using SELBERO.DTM.DataItems;
using CWGenericBase;
using CWBaseDefinitions;
using System.Diagnostics;
using SELBERO.DTM.General;
using SELBERO.DTM.BusinessObject;

namespace SELBERO.PF.MWD25M.Dtm.DataItems
{
    /// <summary>
    /// This item handles the webpage call on click
    /// </summary>
	class DataItemCmdWebLink : DataItem<int>
	{
		private DtmBo m_Bo;
		private string m_WebLink = string.Empty;

		public DataItemCmdWebLink(System.Enum enumitem, DtmBo bo, string weblink) : base(enumitem)
		{
			m_Bo = bo;
			m_WebLink = weblink;
		}

		public override void OnUIItemChanged()
		{
			base.OnUIItemChanged ();

			try
			{
				Process.Start(m_WebLink);
			}
			catch
			{
				;
			}
		}
	}
}
