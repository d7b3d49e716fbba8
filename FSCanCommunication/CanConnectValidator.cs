/*
 * Checks after a CANopen connect that the device reports the expected identity.
 * GetValidationTransactions queues SDO uploads of subindices 1 to 3 of the identity object plus
 * any extra indices. OnTransactionResponse stores the returned vendor ID, product code and
 * revision ID, or the last communication error, and passes the extra reads to a second callback.
 * When the block finishes, OnTransactionBlockStateChange compares stored and expected values; on a
 * mismatch or error it disconnects, raises an error message and reports failure through
 * OnValidateFinished. The queue must be fetched before the block runs, because fetching it also
 * resets the stored results.
 */
using System;
using System.Runtime.InteropServices;
using SELBERO.DTM.General;
using SELBERO.DTM.Communication;
using CWBaseDefinitions;
using CWGenericBase;

namespace FSCanCommunication
{
    [ComVisible(false)]
    public class CanConnectValidator : ConnectValidator
    {
        private enum CONNECTSTATE { IDLE = 0, START = 1, ACTIVE = 2, FINISHED = 3 };

        /// <summary>
        /// Expected identity values; 0 turns off the check for that field, so only nonzero values
        /// must match the device.
        /// </summary>
        private uint m_VendorId = 0;
        private uint m_ProductCode = 0;
        private uint m_RevisionId = 0;

        /// <summary>
        /// Values read from the device in this run; each stays 0 when its read fails or returns
        /// fewer than four bytes.
        /// </summary>
        private uint m_ReadVendorId = 0;
        private uint m_ReadProductCode = 0;
        private uint m_ReadRevisionId = 0;

        private CWBaseDTM m_Dtm = null;

        /// <summary>
        /// Indices read at subindex 0 after the identity reads. They are queued only when both this
        /// array and the callback are set, and their responses go to that callback.
        /// </summary>
        private UInt16[] m_AdditionalReads = null;
        private ITransactionCallback m_AdditionalReadsCallback = null;

        /// <summary>
        /// Holds the last failure seen in this run; a later failing response overwrites an earlier
        /// one.
        /// </summary>
        private COMMUNICATION_ERROR m_CommError = COMMUNICATION_ERROR.NO_REASON;
        private string m_ErrorInfo = "";

        public CanConnectValidator(CWBaseDTM dtm, uint vendorid, uint productcode, uint revisionid, UInt16[] additionalreads, ITransactionCallback additionalreadscallback) : base(dtm)
        {
            m_Dtm = dtm;
            m_AdditionalReads = additionalreads;
            m_AdditionalReadsCallback = additionalreadscallback;

            m_VendorId = vendorid;
            m_ProductCode = productcode;
            m_RevisionId = revisionid;
        }

        /// <summary>
        /// Both branches report the object as disposed and drop the references to the DTM, the
        /// extra indices and their callback.
        /// </summary>
        protected override bool Dispose(bool disposing)
        {
            bool disposed = false;
            if (disposing)
            {
                try
                {
                    disposed = true;
                }
                catch {}
            }
            else
            {
                disposed = true;
            }
            if (disposed)
            {
                m_Dtm = null;
                m_AdditionalReads = null;
                m_AdditionalReadsCallback = null;
            }
            return disposed;
        }


        /// <summary>
        /// Returns null once disposed. Otherwise the order is vendor, product code, revision, then
        /// the extra reads in array order; with additional reads {0x1008} the queue holds four
        /// uploads.
        /// </summary>
        public override TransactionQueue GetValidationTransactions()
        {
            TransactionQueue returnQueue = null;
            if (!IsDisposed)
            {
                string commref = m_Dtm.CommModule.CommunicationReference;
                returnQueue = new TransactionQueue();
                returnQueue.Enqueue(CanSDOUploadTransactionInfo.MakeTransaction(commref, CanConsts.CINDEX_IDENTITY, 1));
                returnQueue.Enqueue(CanSDOUploadTransactionInfo.MakeTransaction(commref, CanConsts.CINDEX_IDENTITY, 2));
                returnQueue.Enqueue(CanSDOUploadTransactionInfo.MakeTransaction(commref, CanConsts.CINDEX_IDENTITY, 3));

                if (m_AdditionalReadsCallback != null)
                {
                    if (m_AdditionalReads != null)
                    {
                        if (m_AdditionalReads.Length > 0)
                        {
                            for (int i = 0; i < m_AdditionalReads.Length; ++i )
                            {
                                // Subindex 0 is used for every extra read, so only the index can
                                // be chosen.
                                returnQueue.Enqueue(CanSDOUploadTransactionInfo.MakeTransaction(commref, m_AdditionalReads[i], 0));
                            }
                        }
                    }
                }

                // Clears any error and identity from an earlier validation run, so a stale result
                // cannot decide this one.
                m_CommError = COMMUNICATION_ERROR.NO_REASON;
                m_ErrorInfo = "";
                m_ReadVendorId = 0;
                m_ReadProductCode = 0;
                m_ReadRevisionId = 0;
            }
            return returnQueue;
        }

        /// <summary>
        /// Acts only on the FINISHED state and ignores other block states. Each finished block ends
        /// in one OnValidateFinished call, which is true only when no error string was built.
        /// </summary>
        public override void OnTransactionBlockStateChange(TransactionBlock TBlock, TBLOCK_STATE blockState)
        {
            if (!IsDisposed)
            {
                if (blockState == TBLOCK_STATE.FINISHED)
                {
                    // Checks run in priority order and only the first failing one is reported: a
                    // communication error wins over any mismatch, then vendor, product code and
                    // revision. For example, expecting vendor 26 but reading 27 gives "Vendor
                    // ID(27/0x1B) invalid".
                    string error = "";
                    if (m_CommError != COMMUNICATION_ERROR.NO_REASON) // re-use error message from base layer itself
                    {
                        // The base layer's own text is preferred; the enum name is the fallback
                        // when it gave none.
                        if (!String.IsNullOrEmpty(m_ErrorInfo))
                        {
                            error = "Communication error: " + m_ErrorInfo;
                        }
                        else
                        {
                            error = "Communication error: " + m_CommError.ToString();
                        }
                    }
                    else if (m_VendorId > 0 && m_VendorId != m_ReadVendorId)
                    {
                        error = "Vendor ID("+m_ReadVendorId+"/0x"+m_ReadVendorId.ToString("X")+") invalid";
                    }
                    else if (m_ProductCode > 0 && m_ProductCode != m_ReadProductCode)
                    {
                        error = "Productcode(" + m_ReadProductCode + "/0x" + m_ReadProductCode.ToString("X") + ") invalid";
                    }
                    else if (m_RevisionId > 0 && m_RevisionId != m_ReadRevisionId)
                    {
                        error = "Revision ID(" + m_ReadRevisionId + "/0x" + m_ReadRevisionId.ToString("X") + ") invalid";
                    }

                    if (error != "")
                    {
                        // The device name and the reason are joined with "|" and passed to
                        // GetLabel with the device-not-compatible message key.
                        string errorMsgId = ToolFunctions.GetLabel(m_Dtm.Resource,
                                                                   "GLOBAL",
                                                                   CanConsts.CMSG_DEVICENOTCOMPATIBLE,
                                                                   CanConsts.CMSG_DEVICENOTCOMPATIBLE,
                                                                   m_Dtm.DtmDeviceName + "|" + error, false);
                        
                        // The link is dropped before the error is raised, so a failed validation
                        // does not leave the device connected.
                        m_Dtm.CommModule.DisconnectRequest();

                        m_Dtm.Events.OnErrorMessage(errorMsgId);
                    }
                    // Called on success and failure alike, so DeviceComm learns the outcome of
                    // every finished block.
                    OnValidateFinished(error == "");
                }
            }
        }


        /// <summary>
        /// Records each response of the validation block. Nothing is thrown to the caller: any
        /// exception becomes a DRIVER_SPECIFIC error, which then fails the validation at block end.
        /// </summary>
        public override void OnTransactionResponse(BaseTransactionInfo TInfo)
        {
            if (!IsDisposed)
            {
	            try
	            {
	                if (TInfo is CanSDOUploadTransactionInfo)
	                {
	                    CanSDOUploadTransactionInfo transactioninfo = TInfo as CanSDOUploadTransactionInfo;
	                    
	                    // A failed transaction is recorded instead of parsed; its data is not
	                    // looked at.
	                    if (transactioninfo.CommError != COMMUNICATION_ERROR.NO_REASON)
                        {
                            m_CommError = transactioninfo.CommError;
                            m_ErrorInfo = transactioninfo.ErrorInfo;
                        }
                        else
                        {
                            // Identity responses fill the read fields by subindex. A response for
                            // any other index is one of the extra reads and goes to their
                            // callback. An extra read of index 0x1018 would land here with
                            // subindex 0 and be dropped by the default case.
                            if (transactioninfo.Index == CanConsts.CINDEX_IDENTITY)
                            {
                                switch (transactioninfo.SubIndex)
                                {
                                    case 1:
                                            // Only the first four bytes are decoded, in the host's
                                            // byte order. Shorter data leaves the field at 0,
                                            // which then fails any nonzero expected value.
                                            if (transactioninfo.DataResponse.Length >= sizeof(UInt32))
                                            {
                                                m_ReadVendorId = BitConverter.ToUInt32(transactioninfo.DataResponse, 0);
                                            }
                                            break;
                                    case 2:
                                            if (transactioninfo.DataResponse.Length >= sizeof(UInt32))
                                            {
                                                m_ReadProductCode = BitConverter.ToUInt32(transactioninfo.DataResponse, 0);
                                            }
	                                        break;
	                                case 3:
                                            if (transactioninfo.DataResponse.Length >= sizeof(UInt32))
                                            {
                                                m_ReadRevisionId = BitConverter.ToUInt32(transactioninfo.DataResponse, 0);
                                            }
	                                        break;
	                                    default:
	                                        break;
	                                }
	                            }
                                else
                                {
                                    if (m_AdditionalReadsCallback != null)
                                    {
                                        m_AdditionalReadsCallback.OnTransactionResponse(TInfo);
                                    }
                                }
	                        }
                    }
                    else
                    {
                        // Any other transaction type marks the run as failed, so an unexpected
                        // response cannot pass validation.
                        m_CommError = COMMUNICATION_ERROR.DRIVER_SPECIFIC;
                        m_ErrorInfo = "CanConnectValidator->OnTransactionResponse: Unsupported Transaction type.";
                    }
                }
                catch (Exception ex)
                {
                    // A null DataResponse or an exception from the extra-reads callback ends here
                    // and also fails the validation.
                    m_CommError = COMMUNICATION_ERROR.DRIVER_SPECIFIC;
                    m_ErrorInfo = "CanConnectValidator->OnTransactionResponse Exception: " + ex.Message;
                }
            }
        }
    }
}
