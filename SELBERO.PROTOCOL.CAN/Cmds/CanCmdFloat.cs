/*
 * Converts a bound variable to and from a 4-byte single-precision float for a CAN object entry.
 * GetCmdData writes the variable's Float as four bytes. SetCmdData decodes the first four response
 * bytes with the static GetResponseValue and stores the result as text. The two static helpers let
 * other code decode a float straight from a response, either from its start or from a given
 * position, and they return 0 when the buffer is too short.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using SELBERO.DTM.General;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.Communication;
using CWGenericBase;

namespace SELBERO.PROTOCOL.CAN.Cmds
{
    /// <summary>
    /// 浮点型，float占用4字节
    /// </summary>
    [ComVisible(false)]
    public class CanCmdFloat : CanBaseCmd
    {
        #region 构造

        public CanCmdFloat(BaseBo bo, ushort index, byte subindex, Enum var)
            :base(bo, index, subindex, Convert.ToInt32(var))
        {
        }

        public CanCmdFloat(BaseBo bo, ushort index, byte subindex, int var)
            :base(bo, index, subindex, var)
        {
        }

        #endregion

        #region ICmdBase特殊实现

        protected override byte[] GetCmdData()
        {
            // Stays all zero when no variable is bound, so a write still sends four bytes.
            byte[] wdata = new byte[4];
            CWGenericDataType vardata = GetObject(0);

            if (vardata != null)
            {
                var oribyte = BitConverter.GetBytes(vardata.Float);
                for (int pos = 0; pos < 4; pos ++)
                {
                    wdata[pos] = oribyte[pos];
                }
            }
            return wdata;
        }

        protected override bool SetCmdData(byte[] response)
        {
            bool rtvalue = false;
            if (response != null && response.Length >= 4)
            {
                CWGenericDataType vardata = GetObject(0);
                if (vardata != null)
                {
                    // The variable receives the float's string form, not the float itself.
                    vardata.Value = GetResponseValue(response).ToString();
                    rtvalue = true;
                }
            }
            return rtvalue;
        }

        /// <summary>
        /// 静态函数，直接从response中读取值
        /// </summary>
        /// <returns></returns>
        static public float GetResponseValue(byte[] response)
        {
            // A null response, or one shorter than 4 bytes, yields 0 instead of throwing, so
            // callers can't tell it apart from a real 0.0.
            float fdata = 0;
            if (response != null && response.Length >= 4)
            {
                fdata = BitConverter.ToSingle(response, 0);
            }
            return fdata;
        }

        /// <summary>
        /// 静态函数，直接从response中读从startpos开始读取值
        /// </summary>
        /// <returns></returns>
        static public float GetResponseValue(byte[] response, int startindex)
        {
            float fdata = 0;
            // Needs startindex+4 bytes; for example, startindex 2 requires at least a 6-byte
            // response.
            if (response != null && response.Length >= startindex + 4)
            {
                // Copies bytes startindex to startindex+3 into a new array, then decodes from that
                // array's start.
                byte[] newresponse = new byte[4];
                for(int loop = 0; loop < 4; loop ++)
                {
                    newresponse[loop] = response[startindex + loop];
                }
                fdata = BitConverter.ToSingle(newresponse, 0);
            }
            return fdata;
        }
        #endregion
    }

}
