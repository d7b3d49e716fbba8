/*
 * Opens the log settings dialog after taking a snapshot of every log-related value.
 * OnUIItemChanged fills the snapshot and then opens the modal dialog. Restore writes the snapshot
 * back into the business object and clears it. Reset drops it without writing, which is what
 * DataItemLogOK does. Since both clear the snapshot, at most one restore can follow each opening.
 */
using System;
using System.Collections.Generic;

using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;
using SELBERO.DTM.General;

namespace SELBERO.PF.MWD25M.Dtm.DataItems
{
    internal class DataItemLogSettings : DataItem<int>
   {
       private DtmBo m_Bo;
       /// <summary>
       /// Null while no snapshot is pending. Otherwise it maps each log variable to the value
       /// object it held when the dialog opened.
       /// </summary>
       private Dictionary<VAR, object> m_SavedLogSettingList;

       public DataItemLogSettings(Enum variable, DtmBo bo)
            : base(variable, 0)
       {
           m_Bo = bo;
       }

       public Dictionary<VAR, object> SavedLogSettingList
       {
           get { return m_SavedLogSettingList; }
       }

       public void Restore()
       {
           // With no pending snapshot nothing is written, so calling Restore twice changes values
           // only once.
           if (m_SavedLogSettingList != null)
           {
               foreach (var item in m_SavedLogSettingList)
               {
                   m_Bo.GetDataItem(item.Key).ValueObject = item.Value;
               }
               m_SavedLogSettingList = null;
           }
       }

       public void Reset()
       {
           m_SavedLogSettingList = null;
       }

       public override void OnUIItemChanged()
       {
           base.OnUIItemChanged();

           // A fresh dictionary replaces any earlier snapshot, so the Add calls cannot collide
           // with keys left from a previous opening.
           m_SavedLogSettingList = new Dictionary<VAR, object>();
           m_SavedLogSettingList.Add(VAR.VarLogFilename, m_Bo.GetDataItem(VAR.VarLogFilename).ValueObject);
           m_SavedLogSettingList.Add(VAR.VarLogMode, m_Bo.GetDataItem(VAR.VarLogMode).ValueObject);
           m_SavedLogSettingList.Add(VAR.VarLogDateMode, m_Bo.GetDataItem(VAR.VarLogDateMode).ValueObject);
           m_SavedLogSettingList.Add(VAR.VarLogTimeInterval, m_Bo.GetDataItem(VAR.VarLogTimeInterval).ValueObject);
           m_SavedLogSettingList.Add(VAR.VarLogBefore, m_Bo.GetDataItem(VAR.VarLogBefore).ValueObject);
           m_SavedLogSettingList.Add(VAR.VarLogAfter, m_Bo.GetDataItem(VAR.VarLogAfter).ValueObject);
           m_SavedLogSettingList.Add(VAR.VarLogToleranceMode, m_Bo.GetDataItem(VAR.VarLogToleranceMode).ValueObject);
           m_SavedLogSettingList.Add(VAR.VarLogToleranceValue, m_Bo.GetDataItem(VAR.VarLogToleranceValue).ValueObject);
           m_SavedLogSettingList.Add(VAR.VarLogToleranceUnit, m_Bo.GetDataItem(VAR.VarLogToleranceUnit).ValueObject);
           m_SavedLogSettingList.Add(VAR.VarLogLimitMode, m_Bo.GetDataItem(VAR.VarLogLimitMode).ValueObject);
           m_SavedLogSettingList.Add(VAR.VarLogLimitTrigger, m_Bo.GetDataItem(VAR.VarLogLimitTrigger).ValueObject);
           m_SavedLogSettingList.Add(VAR.VarLogLimitValue, m_Bo.GetDataItem(VAR.VarLogLimitValue).ValueObject);
           m_SavedLogSettingList.Add(VAR.VarLogOutput1, m_Bo.GetDataItem(VAR.VarLogOutput1).ValueObject);
           m_SavedLogSettingList.Add(VAR.VarLogOutput2, m_Bo.GetDataItem(VAR.VarLogOutput2).ValueObject);

           // The snapshot must be complete before the dialog opens, so that edits made in the
           // dialog can be rolled back through Restore.
           m_Bo.OpenModalDialog(DtmConsts.CFUNCID_LOGSETTINGS);
       }
   }
}
