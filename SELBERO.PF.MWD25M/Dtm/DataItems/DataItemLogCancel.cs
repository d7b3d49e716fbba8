/*
 * Provides a cancel button item that, on each UI change, calls Restore on the log settings item
 * passed to its constructor, so that item must not be null.
 */
using SELBERO.DTM.DataItems;
using System.Xml.XPath;
using System;

namespace SELBERO.PF.MWD25M.Dtm.DataItems
{
	class DataItemLogCancel : DataItem<int>
	{
        private DataItemLogSettings m_LogSettings;

		public DataItemLogCancel(System.Enum variable, DataItemLogSettings logsettings) : base(variable)
        {
            m_LogSettings = logsettings;
        }

        public override void OnUIItemChanged()
        {
            base.OnUIItemChanged();
            m_LogSettings.Restore();
        }
    }
}
