/*
 * Starts logging when the user triggers this item, but only while VarLogActive is 0. It requires a
 * log file name and asks before overwriting an existing file. It then empties the trend buffer and
 * exports it to that file with ';' as separator. Only a successful export sets VarLogActive to 1.
 * Any failure is reported as a log-start error message.
 */
using System;
using System.IO;
using System.Security;

using CWBaseDefinitions;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;
using SELBERO.DTM.General;

namespace SELBERO.PF.MWD25M.Dtm.DataItems
{
    internal class DataItemLogStart : DataItem<int>
   {
       private DtmBo m_Bo;

       public DataItemLogStart(Enum variable, DtmBo bo)
            : base(variable, 0)
       {
           ReadOnlyOffline = enumReadOnlyHandling.Hidden;
           m_Bo = bo;
       }

       public override void OnUIItemChanged()
       {
           base.OnUIItemChanged();

           DataItem<int> varLogActive = m_Bo.GetDataItem<int>(VAR.VarLogActive);
           // A second start while logging is already active does nothing.
           if (varLogActive.Value == 0)
           {
               string strError = "";
               string strFilename = m_Bo.GetDataItem<string>(VAR.VarLogFilename).Value;
               if (strFilename == "")
               {
                   strError = "No log file specified";
               }
               else
               {
                   if (File.Exists(strFilename))
                   {
                       // The file name is XML-escaped before it goes into the message box text.
                       string strMsg = SecurityElement.Escape(m_Bo.GetLangStringMsg(VAR.MsgLogFileExists.ToString(), strFilename));
                       if (m_Bo.DTMModule.Dialog.FdtMessageBox(strMsg, MSGBOXTYPE.msgQuestion, MSGBOXBTNGROUP.msgGrpYesNo, MSGBOXBTN.msgBtnNo) == MSGBOXBTN.msgBtnNo)
                       {
                           // Answering No empties the name. This skips the export without setting
                           // an error, so no message is shown.
                           strFilename = "";
                       }
                   }

                   if (strFilename != "")
                   {
                       ExportImportDeviceData expImp = new ExportImportDeviceData(m_Bo);
                       expImp.CSVSeparator = ";";
                       m_Bo.GetDataItem<string>(VAR.VarTrendData).Value = "";
                       if (!expImp.ExportToFile(strFilename, enumExportType.ExportParamTypes, VAR.VarTrendData.ToString()))
                       {
                           if (expImp.LastWriteException != null)
                           {
                               strError = expImp.LastWriteException.Message;
                           }
                           else
                           {
                               // A single space keeps strError non-empty, so the error message
                               // still appears when the exporter gives no exception text.
                               strError = " ";
                           }
                       }
                       else
                       {
                           varLogActive.Value = 1;
                       }
                   }
               }
               if (strError != "")
               {
                   ToolFunctions.ShowErrorMessage(m_Bo.DTMModule, VAR.MsgLogStartError.ToString(), strError);
               }
           }
       }
   }
}
