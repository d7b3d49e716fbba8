/*
 * Holds the device serial number as a string that can be edited online and offline and is reset on
 * disconnect. When its online value changes, it rebuilds the online value of VarProductDetails as
 * a fixed address prefix followed by this serial number.
 */
using System;

using CWBaseDefinitions;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;
using SELBERO.DTM.General;

namespace SELBERO.PF.MWD25M.Dtm.DataItems
{
    internal class DataItemSerialNumber : DataItem<string>
    {
        private DtmBo m_Bo;

        public DataItemSerialNumber(DtmBo bo, Enum variable)
            : base(variable, "-/-", true)
        { 
            ResetOnlineValueOnDisconnect = true;
            ReadOnlyOnline = enumReadOnlyHandling.Editable;
            ReadOnlyOffline = enumReadOnlyHandling.Editable;
            m_Bo = bo;
        }

        public override void OnOnlineItemChanged()
        {
            base.OnOnlineItemChanged();
            DataItem<string> diProdCatalogInfo = m_Bo.GetDataItem<string>(VAR.VarProductDetails);
            // If the business object has no VarProductDetails item, nothing is written.
            if (diProdCatalogInfo != null)
            {
                diProdCatalogInfo.ValueOnline = "https://www.productinfo.example/" + this.ValueOnline;
            }
        }
    }
}
