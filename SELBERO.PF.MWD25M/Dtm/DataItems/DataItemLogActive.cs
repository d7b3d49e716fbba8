/*
 * Keeps the logging buttons in step with the log-active value. A nonzero value shows Stop and
 * hides Start, and zero does the reverse. The settings button's offline read-only handling becomes
 * Complete while logging is active and ReadOnlyAlways otherwise.
 */
using SELBERO.DTM.DataItems;
using System.Xml.XPath;
using System;
using SELBERO.DTM.BusinessObject;

namespace SELBERO.PF.MWD25M.Dtm.DataItems
{
    class DataItemLogActive : DataItem<int>
    {
		private DtmBo m_Bo;

		public DataItemLogActive(System.Enum variable, DtmBo bo) : base(variable)
        {
			this.ResetOfflineValueOnDisconnect = true;
			m_Bo = bo;
        }

		public override void OnItemChanged(bool frompersistentdata)
		{
			base.OnItemChanged(frompersistentdata);

			bool logactive = this.Value != 0;
			m_Bo.GetDataItem(VAR.ButtonLogStart).IsVisible = !logactive;
			m_Bo.GetDataItem(VAR.ButtonLogStop).IsVisible = logactive;
			m_Bo.GetDataItem(VAR.ButtonLogSettings).ReadOnlyOffline = 
				logactive ? enumReadOnlyHandling.Complete : enumReadOnlyHandling.ReadOnlyAlways;
		}
	}
}
