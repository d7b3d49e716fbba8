/*
 * Writes the collected trend data in VarTrendData to a semicolon-separated file when the user
 * triggers this item. A failed export leaves the buffer untouched, so it can be tried again.
 */
using System;

using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;
using SELBERO.DTM.General;

namespace SELBERO.PF.MWD25M.Dtm.DataItems
{
    internal class DataItemTrendSave : DataItem<int>
    {
        private DtmBo m_Bo;

        public DataItemTrendSave(Enum variable, DtmBo bo)
            : base(variable, 0)
        {
            m_Bo = bo;
        }

        public override void OnUIItemChanged()
        {
            base.OnUIItemChanged();
            ExportImportDeviceData expImp = new ExportImportDeviceData(m_Bo);
            expImp.CSVSeparator = ";";
            // The buffer is cleared only when the file was written.
            if (expImp.ExportToFile(VAR.VarTrendData.ToString()))
                m_Bo.GetDataItem<string>(VAR.VarTrendData).Value = "";
        }
    }
}
