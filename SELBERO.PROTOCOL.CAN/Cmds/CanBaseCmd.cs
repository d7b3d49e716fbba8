/*
 * Base for commands that map DTM variables onto one CAN object addressed by index and subindex.
 * The pair forms the hash key under which the business object finds the command, and the same key
 * is rebuilt from each SDO transaction so that responses reach their command. Reads become SDO
 * upload transactions, and writes become SDO download transactions carrying the bytes from
 * GetCmdData. Incoming data is passed to the byte-level SetCmdData that subclasses override.
 */
using System;
using System.IO.Ports;
using System.Runtime.InteropServices;
using CWGenericBase;
using CWBaseDefinitions;
using FSCanCommunication;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.Cmds;
using SELBERO.DTM.Communication;

namespace SELBERO.PROTOCOL.CAN.Cmds
{
    [ComVisible(false)]
    public class CanBaseCmd : BaseCmd
    {
        #region Members

        private UInt16 m_Index;
        private byte m_SubIndex;
        #endregion


        #region static Methods
        /// <summary>
        /// Builds the lookup key in decimal; for example, index 0x1018 with subindex 2 gives
        /// "INDEX_4120_SUBINDEX_2". Responses must produce exactly this text to find the command.
        /// </summary>
        public static string GetHashKey(UInt16 index, byte subindex)
        {
            return "INDEX_" + index.ToString() + "_SUBINDEX_" + subindex.ToString();
        }
        /// <summary>
        /// Returns the index/subindex key for SDO uploads and downloads, and the one shared PDO
        /// command key for any PDO. Any other info yields an empty string, which callers treat as
        /// no match.
        /// </summary>
        public static string GetHashKey(BaseTransactionInfo info)
        {
            string key = "";
            if (info is CanSDOUploadTransactionInfo)
            {
                CanSDOUploadTransactionInfo esinfo = info as CanSDOUploadTransactionInfo;

                key = CanBaseCmd.GetHashKey(esinfo.Index, esinfo.SubIndex);
            }
            else if (info is CanSDODownloadTransactionInfo)
            {
                CanSDODownloadTransactionInfo esinfo = info as CanSDODownloadTransactionInfo;

                key = CanBaseCmd.GetHashKey(esinfo.Index, esinfo.SubIndex);
            }
            else if (info is CanPDOTransactionInfo)
            {
                key = CanCmdProcessData.CPDOCMDHASHKEY;
            }
            return key;
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Without a subindex, the key uses subindex 0 and m_SubIndex stays 0, so this is the same
        /// as passing subindex 0 explicitly.
        /// </summary>
        public CanBaseCmd(BaseBo bo, UInt16 index, int var,  params int[] vars) : base(bo, CanBaseCmd.GetHashKey(index, 0), var, vars)
        {
            m_Index = index;
        }

        public CanBaseCmd(BaseBo bo,  UInt16 index, byte subindex , int var, params int[] vars) : base(bo, CanBaseCmd.GetHashKey(index, subindex), var, vars)
        {
            m_Index = index;
            m_SubIndex = subindex;
        }

        /// <summary>
        /// Takes a caller-chosen key, so the command can be registered under a name that
        /// transaction responses never produce while still transferring at the given index and
        /// subindex.
        /// </summary>
        public CanBaseCmd(BaseBo bo,  UInt16 index, byte subindex, String hashkey, int var, params int[] vars) : base(bo, hashkey, var, vars)
        {
            m_Index = index;
            m_SubIndex = subindex;
        }
        #endregion

        public override TransactionInfo GetReadTransaction(string commref)
        {
            return CanSDOUploadTransactionInfo.MakeTransaction(commref,
                                                               this.m_Index,
                                                               this.m_SubIndex);
        }

        /// <summary>
        /// Same upload as above, with the transaction type set so that response handling can tell
        /// requests such as ONLINE_READ apart.
        /// </summary>
        public TransactionInfo GetReadTransaction(string commref, TRANSACTION_TYPE type)
        {
            CanSDOUploadTransactionInfo result = CanSDOUploadTransactionInfo.MakeTransaction(commref,
                                                                                                this.m_Index,
                                                                                                this.m_SubIndex);
            result.Type = type;
            return result;
        }
        public override TransactionInfo GetWriteTransaction(string commref)
        {
            return GetWriteTransaction(commref, this.Dataset);
        }

        public TransactionInfo GetWriteTransaction(string commref, DATASET dataset)
        {
            return GetWriteTransaction(commref, dataset, null);
        }
        public override TransactionInfo GetWriteTransaction(string commref, int? varid)
        {
            return GetWriteTransaction(commref, Dataset, varid);
        }

        /// <summary>
        /// GetCmdData reads from the command's current Dataset, so for another dataset the property
        /// is switched for the call and restored in finally, even if encoding throws. Both steps
        /// happen while LockObject is held, so code that takes the same lock never sees the
        /// temporary dataset.
        /// </summary>
        public override TransactionInfo GetWriteTransaction(string commref, DATASET dataset, int? varid)
        {
            byte[] data = null;
            lock (LockObject)
            {
                if (dataset != Dataset)
                {
                    DATASET oldDataset = Dataset;
                    Dataset = dataset;
                    try
                    {

                        data = GetCmdData();

                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                    finally
                    {
                        Dataset = oldDataset;
                    }
                }
                else
                    data = GetCmdData();
            }

            return CanSDODownloadTransactionInfo.MakeTransaction(commref,
                                                                 this.m_Index,
                                                                 this.m_SubIndex,
                                                                 data);
        }
		
        /// <summary>
        /// Allgemein gültige Methode zum entgegennehmen des Feedback-Strings
        /// </summary>
        protected sealed override bool SetCmdData(BaseTransactionInfo info)
        {
            // Accepts only error-free responses. SDO upload and PDO payloads go to the byte-level
            // overload; any other info type, or a null payload, returns false.
            bool ret = false;

            if (info.CommError == TRANSACTION_ERROR.ERROR_NONE)
            {
                byte[] response = null;

                if (info is CanSDOUploadTransactionInfo)
                {
                    response = (info as CanSDOUploadTransactionInfo).DataResponse;
                }
                else if (info is CanPDOTransactionInfo)
                    response = (info as CanPDOTransactionInfo).DataResponse;
                        
                if (response != null)
                {
                    // call the command interpreter
                    ret = SetCmdData(response);
                }
            }
            return ret;
        }

        public override bool OnWriteTransactionResponse(BaseTransactionInfo info)
        {
            // After a successful SDO download of the default dataset, each device variable's
            // online value is set to the value just written, so the online copy matches the device
            // without another read. Downloads of other datasets leave online values alone.
            bool ret = base.OnWriteTransactionResponse(info);
            
            if (ret && info is CanSDODownloadTransactionInfo)
            {
                if (Dataset == DATASET.DATASET_DEFAULT)
                {
                    foreach (int id in VarList)
                    {
                        DTM.DataItems.DataItem di = GetDataItem(id);
                        if (di.IsDeviceVariable)
                        {
                            di.ValueObjectOnline = di.ValueObject;
                        }
                    }
                    
                }
            }

            return ret;
        }
        /// <summary>
        /// Conversion hooks between DTM and device representations; the base versions return the
        /// value unchanged.
        /// </summary>
        public virtual object GetDeviceValue(object dtmvalue)
        {
            return dtmvalue;
        }
        public virtual object GetDtmValue(object devicevalue)
        {
            return devicevalue;
        }


        /// <summary>
        /// Subclasses decode the payload here; the base returns false, meaning nothing was taken.
        /// </summary>
        protected virtual bool SetCmdData(byte[] response)
        {
            return false;
        }
        #region Properties
        public UInt16 Index
        {
            get
            {
                return m_Index;
            }
        }
        /// <summary>
        /// Exposed as nullable but always has a value: 0 when the command was built without a
        /// subindex.
        /// </summary>
        public byte? SubIndex
        {
            get { return m_SubIndex; }
        }
        #endregion
    }
}
