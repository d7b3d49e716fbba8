/*
 * Command bound to one string variable that receives process data read over the PDO path instead
 * of by index and subindex. It uses index and subindex 0 with the fixed hash key PDO, and it
 * builds its read request through CanPDOTransactionInfo. SetCmdData turns the raw response bytes
 * into a string and stores it in the online or offline value according to Dataset.
 */
using System;
using System.Runtime.InteropServices;
using SELBERO.DTM.General;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.Communication;
using CWGenericBase;
using FSCanCommunication;
using SELBERO.DTM.DataItems;

namespace SELBERO.PROTOCOL.CAN.Cmds
{
    /// <summary>
    /// 实现PDO路径的InvokeId（data数组）
    /// </summary>
    [ComVisible(false)]
    public class CanCmdProcessData : CanBaseCmd
    {
        /// <summary>
        /// PDO的开头的命令，用于直接生成路径用
        /// </summary>
        public const string CPDOCMDHASHKEY = "PDO";

        #region 构造

        public CanCmdProcessData(BaseBo bo, Enum var)
            : base(bo, 0, 0, CPDOCMDHASHKEY, Convert.ToInt32(var))
        {
        }

        public CanCmdProcessData(BaseBo bo, int var)
            : base(bo, 0, 0, CPDOCMDHASHKEY, var)
        {
        }
        #endregion

        #region ICmdBase特殊实现
        protected override bool SetCmdData(byte[] response)
        {
            bool rtvalue = false;

            DataItem<string> vardata = GetDataItem<string>(VarList[0]);
            if (vardata != null)
            {
                // A null or empty response still succeeds and sets the variable to an empty
                // string.
                string dstr = "";
                if (response != null && response.Length > 0)
                {
                    dstr = ToolFunctions.ConvertByteArrayToString(response, 0, 0);
                }
                // The ONLINE dataset writes ValueOnline; any other dataset writes Value.
                if (Dataset == CWBaseDefinitions.DATASET.ONLINE)
                {
                    vardata.ValueOnline = dstr;
                }
                else
                {
                    vardata.Value = dstr;
                }
                rtvalue = true;
            }

            return rtvalue;
        }

        /// <summary>
        /// 要发送的消息
        /// </summary>
        /// <returns></returns>
        public override TransactionInfo GetReadTransaction(string commref)
        {
            // Replaces the base read request with a PDO transaction for the given communication
            // reference.
            return CanPDOTransactionInfo.MakeTransaction(commref);
        }
        #endregion
    }

}
