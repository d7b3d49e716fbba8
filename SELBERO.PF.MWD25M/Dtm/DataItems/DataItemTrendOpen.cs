/*
 * Loads trend data from a file when triggered. It clears VarTrendDataLoad, then hands an importer
 * that uses ';' as separator the names of VarTrendDataLoad and VarTrendData. It also passes a
 * localized error text, defaulting to "Invalid File", for files that contain no trend information.
 */
using System;

using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;
using SELBERO.DTM.General;

namespace SELBERO.PF.MWD25M.Dtm.DataItems
{
    internal class DataItemTrendOpen : DataItem<int>
    {
        private DtmBo m_Bo;

        public DataItemTrendOpen(Enum variable, DtmBo bo)
            : base(variable, 0)
        {
            ReadOnlyOffline = enumReadOnlyHandling.EditableInOnlineMode;
            m_Bo = bo;
        }

        public override void OnUIItemChanged()
        {
            base.OnUIItemChanged();
            ExportImportDeviceData expImp = new ExportImportDeviceData(m_Bo);
            expImp.CSVSeparator = ";";
            m_Bo.GetDataItem<string>(VAR.VarTrendDataLoad).Value = "";
            expImp.ImportFromFile(VAR.VarTrendDataLoad.ToString(), VAR.VarTrendData.ToString(), m_Bo.GetLangString(VAR.MsgDataFileLoadErrorNoTrendInformation.ToString(), "Invalid File"));
        }
    }
}
