/*
 * Acts as the confirm action of the log settings dialog: a UI change on this item drops the
 * snapshot held by the linked DataItemLogSettings, so a later Restore on it writes nothing back.
 */
using System;

using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;
using SELBERO.DTM.General;

namespace SELBERO.PF.MWD25M.Dtm.DataItems
{
    internal class DataItemLogOK : DataItem<int>
    {
        private DataItemLogSettings m_LogSettings;

        public DataItemLogOK(Enum variable, DataItemLogSettings logsettings)
            : base(variable, 0)
        {
            m_LogSettings = logsettings;
        }
        
        public override void OnUIItemChanged()
        {
            base.OnUIItemChanged();
            m_LogSettings.Reset();
        }
    }
}
