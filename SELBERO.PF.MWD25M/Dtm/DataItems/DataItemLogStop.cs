/*
 * Stops logging: any UI change on this item sets VarLogActive to 0, which lets DataItemLogStart
 * begin a new log again.
 */
using System;

using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;
using SELBERO.DTM.General;

namespace SELBERO.PF.MWD25M.Dtm.DataItems
{
    internal class DataItemLogStop : DataItem<int>
   {
       private DtmBo m_Bo;

       public DataItemLogStop(Enum variable, DtmBo bo)
            : base(variable, 0)
       {
           ReadOnlyOffline = enumReadOnlyHandling.Hidden;
           m_Bo = bo;
       }

       public override void OnUIItemChanged()
       {
           base.OnUIItemChanged();

           m_Bo.GetDataItem<int>(VAR.VarLogActive).Value = 0;
       }
   }
}
