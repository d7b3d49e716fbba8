/*
 * Runs a factory-settings restore when its button item is changed from the UI. Online, it asks a
 * yes/no question, and only on Yes does it send a CAN SDO download with itself as the callback, so
 * the device's reply arrives in OnTransactionResponse. That method then shows either a success box
 * or an error message. Offline, no device is contacted, and the business object resets its values
 * to defaults instead.
 */
using System;
using SELBERO.DTM.DataItems;
using CWGenericBase;
using CWBaseDefinitions;
using FSCanCommunication;
using SELBERO.DTM.BusinessObject;

namespace SELBERO.PF.MWD25M.Dtm.DataItems
{
    /// <summary>
    /// Item handles all interactions when restoring factory settings.
    /// </summary>
	class DataItemCmdRestoreFactorySettings : DataItem<int>, ITransactionCallback
	{
		private DtmBo m_Bo;

		public DataItemCmdRestoreFactorySettings(System.Enum enumitem, DtmBo bo) : base(enumitem)
		{
			m_Bo = bo;
		}

		public override void OnUIItemChanged()
		{
			base.OnUIItemChanged ();

			if (m_Bo.IsOnline)
			{
                // Standart equipment questions for any write action
				string Question = m_Bo.GetLangStringMsg(VAR.MsgRestoreFactorySettings.ToString(), "");
				// The default button is No, so accepting the default leaves the device untouched.
				MSGBOXBTN pressedbtn = m_Bo.DTMModule.Dialog.FdtMessageBox(
					Question,
					MSGBOXTYPE.MT_QUESTION,
					MSGBOXBTNGROUP.MBS_YESNO,
					MSGBOXBTN.MBB_NO);

				if (pressedbtn == MSGBOXBTN.MBB_YES)
				{
					// BitConverter lays the 32-bit constant out in the machine's byte order, and
					// these four bytes are written to object 0x1011, subindex 1.
					byte[] bytes = BitConverter.GetBytes(0x64616F6Cu); ///"load"
                    ((DtmComm)m_Bo.DTMModule.CommModule).TransactionRequest(CanSDODownloadTransactionInfo.MakeTransaction(
                        m_Bo.DTMModule.CommModule.CommunicationReference, 0x1011, 0x01, bytes), this);
				}
			}
			else
			{
				m_Bo.ResetAllValuesToDefault(VAR.MsgRestoreDTMFactorySettings.ToString());
			}
		}

		public void OnTransactionBlockStateChange(TransactionBlock TBlock, TBLOCK_STATE blockState)
		{ /*Ignore*/ }

		public void OnTransactionResponse(BaseTransactionInfo TInfo)
		{
			if (TInfo is CanSDODownloadTransactionInfo)
			{
				CanSDODownloadTransactionInfo SDO = TInfo as CanSDODownloadTransactionInfo;

				// Success needs both no communication error and an empty ErrorInfo; either one
				// failing alone sends control to the error branch.
				if ((SDO.CommError == CommunicationError.CE_WR_NOERROR)
					&& (String.IsNullOrEmpty(SDO.ErrorInfo)))
				{
					// Only succeeded message
					string Succeeded = m_Bo.GetLangStringMsg(VAR.MsgRestoreFactorySettingsSucceeded.ToString(), "");

					m_Bo.DTMModule.Dialog.FdtMessageBox(
						Succeeded,
						MSGBOXTYPE.MT_INFORMATION,
						MSGBOXBTNGROUP.MBS_OK,
						MSGBOXBTN.MBB_OK);
				}
				else
				{
					// Only error message
					string ErrorInfo = "";
					if (!String.IsNullOrEmpty(SDO.ErrorInfo))
					{
						ErrorInfo = "ErrorInfo: " + SDO.ErrorInfo;
					}
					if (SDO.CommError != CommunicationError.CE_WR_NOERROR)
					{
						// Both parts are joined with one space; for example, comm error E plus
						// info "x" gives "E ErrorInfo: x", and with only one part there is no
						// extra space.
						ErrorInfo = SDO.CommError.ToString() + (ErrorInfo != "" ? " " : "") + ErrorInfo;
					}
					string error = m_Bo.GetLangStringMsg(VAR.MsgRestoreFactorySettingsFail.ToString(), ErrorInfo);
					m_Bo.ErrorMessage(error);
				}
			}
		}
	}
}
