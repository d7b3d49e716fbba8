using System;
using System.IO;
using SELBERO.DTM.DataItems;
using SELBERO.DTM.BusinessObject;

namespace SELBERO.PF.MWD25M.Dtm.DataItems
{
    /// <summary>
    /// Item for handling values only used for exporting the data
    /// of the statemachine recordings. Is displayed at read/write numeric
    /// variables but does not store a value in dtm comversation.
    /// Has its own designer code to be integrated in synview.
    /// </summary>
    public class DataItemExportEchoData : DataItem<int>
    {
        private BaseBo m_Bo;

        public DataItemExportEchoData(System.Enum enumitem, BaseBo bo) : base(enumitem)
        { 
            m_Bo = bo; 
        }

        public override void OnUIItemChanged()
        {
            base.OnUIItemChanged();
            ExportImportDeviceData data = new ExportImportDeviceData(m_Bo);
            data.CSVSeparator = ";";
           
            // The echo array is cleared after export, so a second export writes an empty array.
            data.ExportToFile(VAR.VarEchoArray.ToString());
            m_Bo.GetDataItem<string>(VAR.VarEchoArray).Value = "";
        }
    }

    /// <summary>
    /// Item for handling values only used for importing the data
    /// of the statemachine recordings. Is displayed at read/write numeric
    /// variables but does not load a value to the dtm.
    /// Has its own designer code to be integrated in synview.
    /// </summary>
    public class DataItemImportEchoData : DataItem<int>
    {
        private BaseBo m_Bo;

        public DataItemImportEchoData(System.Enum enumitem, BaseBo bo) : base(enumitem)
        {
            m_Bo = bo;
            ReadOnlyOffline = enumReadOnlyHandling.Enabled;
        }

        public override void OnUIItemChanged()
        {
            base.OnUIItemChanged();
            ExportImportDeviceData data = new ExportImportDeviceData(m_Bo);
            data.CSVSeparator = ";";

            // The array is cleared before the import, so a failed import leaves it empty.
            m_Bo.GetDataItem<string>(VAR.VarEchoArray).Value = "";
            data.ImportFromFile(VAR.VarEchoArray.ToString(), VAR.VarEchoArray.ToString(),
				m_Bo.GetLangString(VAR.MsgDataFileLoadErrorNoEchoInformation.ToString(), "Invalid File"));
        }

    }
}
