/*
 * Connects the generic business object to CAN device data. It reads per-object limits and defaults
 * from a CAN device descriptor, and it routes each finished CAN transaction to the command
 * registered under the transaction's index/subindex key. It also gathers SDO errors during upload
 * and download blocks into one message. OnTransactionBlockStateChange opens a fresh error buffer
 * when such a block starts, OnTransactionResponse appends one line per failed SDO transfer while
 * the buffer exists, and the block's finishing states turn the buffer into a single localized
 * error event. DownloadValue builds a write transaction for one variable and hands it to the CAN
 * communication module.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Dynamic;
using System.Xml.Linq;
using FSCanCommunication;
using CWGenericBase;
using CWBaseDefinitions;
using SELBERO.DTM.BusinessObject;
using SELBERO.PROTOCOL.CAN.Cmds;
using System.Runtime.InteropServices;
using SELBERO.DTM.Communication;
using SELBERO.DTM.Workflow;
using SELBERO.DTM.DeviceDescription;
using SELBERO.PROTOCOL.CAN.Communication;
using SELBERO.PROTOCOL.CAN.DeviceDescription;
using SELBERO.PROTOCOL.CAN.General;
using SELBERO.DTM.DataItems;
using SELBERO.DTM;

namespace SELBERO.PROTOCOL.CAN.BusinessObject
{
    [ComVisible(false)]
    public abstract class CanBaseBo : BaseBo
    {
        #region Members
        /// <summary>
        /// Error lines for the current upload/download block. It is null until the first such block
        /// starts and is replaced with an empty builder at each STARTED. It is not cleared after
        /// being reported, so responses arriving later still append to it until the next STARTED.
        /// </summary>
        private System.Text.StringBuilder m_UpDownloadErrorList;
        #endregion

        #region Constructors
        public CanBaseBo(string datapath, bool supportonlinevariables, bool onlinedirectwrite) : base(datapath, supportonlinevariables, onlinedirectwrite)
        {

        }
        #endregion

        /// <summary>
        /// Answers the two CAN limit placeholders from the descriptor entry whose key matches the
        /// variable's command hash key, and hands every other validation name to the base class.
        /// For the placeholders the result is an empty list, and never the base value, in these
        /// cases: the descriptor is not CAN, it has no value list, the name has no positive id, the
        /// id has no CanBaseCmd, or the key is absent.
        /// </summary>
        public override List<object> GetValidationValue(string varname, string validationvarname)
        {
            var ret = new List<object>();

            switch (validationvarname)
            {
                case "$CAN_LOWERVALUE$":
                case "$CAN_UPPERVALUE$":

                    if (DeviceDescriptor is CanDeviceDescriptor)
                    {
                        CanDeviceDescriptor descriptor = (CanDeviceDescriptor)DeviceDescriptor;

                        if (descriptor.CanValueList != null && descriptor.CanValueList.Count > 0)
                        {
                            // Only positive ids are looked up; zero or below is treated as no such
                            // variable.
                            int varid = GetIdByName(DATASET.DATASET_DEFAULT, varname);

                            if (varid > 0)
                            {
                                CanBaseCmd cmd = GetCmd(varid) as CanBaseCmd;

                                if (cmd != null && descriptor.CanValueList.ContainsKey(cmd.Hashkey))
                                {
                                    CanValueDescriptor cvd = descriptor.CanValueList[cmd.Hashkey];

                                    // Once the entry is known, this second switch picks the min or
                                    // max field, so exactly one value is added.
                                    switch (validationvarname)
                                    {
                                        case "$CAN_LOWERVALUE$":
                                            ret.Add(cvd.MinValue);
                                            break;
                                        case "$CAN_UPPERVALUE$":
                                            ret.Add(cvd.MaxValue);
                                            break;
                                    }
                                }

                            }
                        }
                    }
                    break;
                default:
                    ret = base.GetValidationValue(varname, validationvarname);
                    break;
            }

            return ret;

        }
        /// <summary>
        /// Runs the base defaults first, then overwrites the default of each device variable whose
        /// command key has an entry in the CAN value list, so descriptor defaults take precedence
        /// over base ones. The descriptor value passes through the command's GetDtmValue, which
        /// lets subclasses convert from the device representation; the base conversion returns it
        /// unchanged.
        /// </summary>
        protected override void SetInitialDefaultValues(DeviceDescriptor devdesc)
        {
            base.SetInitialDefaultValues(devdesc);

            if (devdesc is CanDeviceDescriptor)
            {
                CanDeviceDescriptor descriptor = (CanDeviceDescriptor)devdesc;

                if (descriptor.CanValueList != null)
                {
                    foreach (DataItem di in DataItemList)
                    {
                        if (di.IsDeviceVariable)
                        {
                            CanBaseCmd cmd = GetCmd(di.Id) as CanBaseCmd;

                            if (cmd != null && descriptor.CanValueList.ContainsKey(cmd.Hashkey))
                            {
                                di.SetDefaultValue(cmd.GetDtmValue(descriptor.CanValueList[cmd.Hashkey].DefaultValue));
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Device descriptions are loaded as CAN descriptors from the business object's data path.
        /// </summary>
        protected override DeviceDescriptorList GetDeviceDescriptorList()
        {
            return new CanDeviceDescriptorList(this.DataPath, null);
        }
        /// <summary>
        /// Uploads and downloads count by transaction type. A block of another type still counts
        /// when it is a BaseTransactionBlock marked as a DOWNLOAD block, and its report then uses
        /// the write-value message.
        /// </summary>
        public override void OnTransactionBlockStateChange(TransactionBlock TBlock, TBLOCK_STATE blockState)
        {
            base.OnTransactionBlockStateChange(TBlock, blockState);

            bool checkUpDownloadError = (TBlock.Type == TRANSACTION_TYPE.DOWNLOAD ||
                                       TBlock.Type == TRANSACTION_TYPE.UPLOAD);

            if (!checkUpDownloadError)
            {
                BaseTransactionBlock btb = TBlock as BaseTransactionBlock;
                if (btb != null && btb.BlockType == enumBaseBlockType.DOWNLOAD)
                {
                    checkUpDownloadError = true;
                }
            }

            if (checkUpDownloadError)
            {
                switch (blockState)
                {
                    // Any of these three end states reports the collected lines, so a block that
                    // ends in a communication error still shows the per-object failures gathered
                    // before it stopped. Nothing is reported when no line was added.
                    case TBLOCK_STATE.FINISHED:
                    case TBLOCK_STATE.STARTED_COMMERROR:
                    case TBLOCK_STATE.STARTED_FINISHED:
                        {

                            if (m_UpDownloadErrorList != null && m_UpDownloadErrorList.Length > 0)
                            {
                                String errormsg = "";

                                switch (TBlock.Type)
                                {
                                    case TRANSACTION_TYPE.DOWNLOAD:
                                        errormsg = GeneralConsts.CMSG_DOWNLOADERROR;
                                        break;
                                    case TRANSACTION_TYPE.UPLOAD:
                                        errormsg = GeneralConsts.CMSG_UPLOADERROR;
                                        break;
                                    default:
                                        errormsg = GeneralConsts.CMSG_WRITEVALUEERROR;
                                        break;
                                }

                                // The collected lines are inserted into the localized message
                                // chosen above and raised as a single error event.
                                errormsg = GetLangStringMsg(errormsg, m_UpDownloadErrorList.ToString());

                                DTMModule.Events.OnErrorMessage(errormsg);
                            }
                        }
                        break;
                    case TBLOCK_STATE.STARTED:
                        {
                            // A new builder per block keeps errors from earlier blocks out of this
                            // block's report.
                            m_UpDownloadErrorList = new StringBuilder();
                        }
                        break;


                }
            }
        }
        /// <summary>
        /// Transaction Response management: Discovery the transaction results and
        /// call the correct API to be updated the device commands.
        /// In this point, the transaction is the low level protocol data 
        /// exchange information.
        /// </summary>
        public override void OnTransactionResponse(BaseTransactionInfo TInfo)
        {
            // The key is empty for transaction infos that are not SDO upload, SDO download or PDO,
            // and those responses are dropped here. Example: index 0x2001 with subindex 3 gives
            // "INDEX_8193_SUBINDEX_3".
            String hashkey = CanBaseCmd.GetHashKey(TInfo);
            if (hashkey != "")
            {
                BaseCmd cmd = GetCmd(hashkey);
                if (cmd == null)
                {
                    hashkey = CanBaseCmd.GetHashKey(TInfo);
                    cmd = GetCmd(hashkey);
                }
                if (cmd != null)
                {
                    // SDO uploads are reads. When online variables are supported, ONLINE_READ
                    // responses update the live dataset; every other upload updates the command's
                    // own dataset.
                    if (TInfo is CanSDOUploadTransactionInfo)
                    {
                        if (this.SupportOnlineVariables &&
                            TInfo.Type == TRANSACTION_TYPE.ONLINE_READ)
                        {
                            cmd.OnReadTransactionResponse(CWBaseDefinitions.DATASET.DATASET_LIVE, TInfo);
                        }
                        else
                        {
                            cmd.OnReadTransactionResponse(TInfo);
                        }

                        // A failed read adds a line such as "Can Index: 0x2001/8193 SubIndex: 3:
                        // <error>", with the index first in hex and then in decimal. Subindex 0 is
                        // left out, and any ErrorInfo text follows after a dash.
                        if (m_UpDownloadErrorList != null && (TInfo is CanSDOUploadTransactionInfo))
                        {
                            CanSDOUploadTransactionInfo canTInfo = TInfo as CanSDOUploadTransactionInfo;

                            if (TInfo.CommError != CWBaseDefinitions.TRANSACTION_ERROR.ERROR_NONE)
                            {
                                m_UpDownloadErrorList.Append("Can Index: 0x" + canTInfo.Index.ToString("X") + "/" + canTInfo.Index.ToString());
                                if (canTInfo.SubIndex != 0)
                                {
                                    m_UpDownloadErrorList.Append(" SubIndex: " + canTInfo.SubIndex.ToString());
                                }
                                
                                m_UpDownloadErrorList.Append(": " + canTInfo.CommError.ToString());

                                if (!string.IsNullOrEmpty(canTInfo.ErrorInfo))
                                {
                                    m_UpDownloadErrorList.Append(" - " + canTInfo.ErrorInfo);
                                }
                                m_UpDownloadErrorList.Append("\n");
                            }
                        }
                    }
                    else
                    {
                        // PDO data is always treated as read data; it goes to the live dataset
                        // whenever online variables are supported, whatever the transaction type.
                        if (TInfo is CanPDOTransactionInfo)
                        {
                            if (this.SupportOnlineVariables)
                                cmd.OnReadTransactionResponse(CWBaseDefinitions.DATASET.DATASET_LIVE, TInfo);
                            else
                                cmd.OnReadTransactionResponse(TInfo);
                        }
                        else
                        {
                            // Only the three key-producing types reach this point, so anything
                            // that is neither an upload nor a PDO is an SDO download and the cast
                            // yields a non-null info.
                            CanSDODownloadTransactionInfo esinfo = TInfo as CanSDODownloadTransactionInfo;

                            cmd.OnWriteTransactionResponse(esinfo);
                            if (m_UpDownloadErrorList != null && esinfo.CommError != CWBaseDefinitions.TRANSACTION_ERROR.ERROR_NONE)
                            {
                                m_UpDownloadErrorList.Append("Can Index: 0x" + esinfo.Index.ToString("X") + "/" + esinfo.Index.ToString());
                                if (esinfo.SubIndex != 0)
                                {
                                    m_UpDownloadErrorList.Append(" SubIndex: " + esinfo.SubIndex.ToString());
                                }

                                m_UpDownloadErrorList.Append(": " + esinfo.CommError.ToString() + "\n");
                                if (!string.IsNullOrEmpty(esinfo.ErrorInfo))
                                {
                                    m_UpDownloadErrorList.Append(" - " + esinfo.ErrorInfo);
                                }
                                m_UpDownloadErrorList.Append("\n");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one variable's value from the given dataset to the device. Returns false when
        /// offline, when that dataset holds no object for the id, or when the id has no CanBaseCmd;
        /// otherwise returns the communication module's result for the request. CommModule must be
        /// a CanDeviceComm or the cast throws.
        /// </summary>
        public bool DownloadValue(int objectid, DATASET dataset = DATASET.DATASET_DEFAULT)
        {
            bool ret = false;

            if (IsOnline)
            {
                if (GetObject(dataset, objectid) != null) // otherwise no live data present
                {
                    CanBaseCmd cmd = GetCmd(objectid) as CanBaseCmd;

                    if (cmd != null)
                    {
                        ret = ((CanDeviceComm)CommModule).TransactionRequest(cmd.GetWriteTransaction(CommModule.CommunicationReference,dataset,objectid),this);
                        
                    }
                }
            }
            return ret;
        }
    }
}
