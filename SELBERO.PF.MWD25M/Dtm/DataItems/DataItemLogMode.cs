/*
 * Holds the logging mode as an int limited to four enum values. Each time the mode changes, it
 * shows or hides the related logging fields in the shared business object. A switch on the value
 * sets at most one detail-group flag: time, tolerance or limit. Every other detail group stays
 * hidden.
 */
using System;

using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;
using SELBERO.DTM.General;

namespace SELBERO.PF.MWD25M.Dtm.DataItems
{
    internal class DataItemLogMode : DataItem<int>
   {
       private DtmBo m_Bo;

       public DataItemLogMode(Enum variable, DtmBo bo)
            : base(variable, 0, true)
       {
           m_Bo = bo;
           // Only these four values are accepted for the mode.
           int[] validEnums = new int[] {
               (int)Enum_LogMode.LogMode_Off, 
               (int)Enum_LogMode.LogMode_Time, 
               (int)Enum_LogMode.LogMode_OnTolerance, 
               (int)Enum_LogMode.LogMode_OnLimit 
           };
           SetValidEnums(validEnums);
       }

       public override void OnItemChanged(bool frompersistentdata)
       {
           // The ignored parameter means visibility is rebuilt both when a stored mode is loaded
           // and when the user edits it.
           base.OnItemChanged(frompersistentdata);

           // Before/after fields stay visible for every mode except Off. A value matching no case
           // hides all three detail groups.
           bool visLogging = true;
           bool visLogTime = false;
           bool visLogTolerance = false;
           bool visLogLimit = false;
           switch (Value)
           {
               case (int)Enum_LogMode.LogMode_Off:
                   visLogging = false;
                   break;
               case (int)Enum_LogMode.LogMode_Time:
                   visLogTime = true;
                   break;
               case (int)Enum_LogMode.LogMode_OnTolerance:
                   visLogTolerance = true;
                   break;
               case (int)Enum_LogMode.LogMode_OnLimit:
                   visLogLimit = true;
                   break;
           }
           // Example: LogMode_OnTolerance shows the three tolerance items and before/after, and
           // hides the time interval and the three limit items.
           m_Bo.GetDataItem(VAR.VarLogTimeInterval).IsVisible = visLogTime;
           m_Bo.GetDataItem(VAR.VarLogToleranceMode).IsVisible = visLogTolerance;
           m_Bo.GetDataItem(VAR.VarLogToleranceValue).IsVisible = visLogTolerance;
           m_Bo.GetDataItem(VAR.VarLogToleranceUnit).IsVisible = visLogTolerance;
           m_Bo.GetDataItem(VAR.VarLogLimitMode).IsVisible = visLogLimit;
           m_Bo.GetDataItem(VAR.VarLogLimitTrigger).IsVisible = visLogLimit;
           m_Bo.GetDataItem(VAR.VarLogLimitValue).IsVisible = visLogLimit;
           m_Bo.GetDataItem(VAR.VarLogBefore).IsVisible = visLogging;
           m_Bo.GetDataItem(VAR.VarLogAfter).IsVisible = visLogging;
       }
   }
}
