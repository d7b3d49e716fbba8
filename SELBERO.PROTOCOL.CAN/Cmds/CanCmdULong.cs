/*
 * Maps a bound variable to an unsigned 32-bit CAN object value. GetCmdData parses the variable's
 * string form as a uint and writes four bytes. SetCmdData decodes the first four response bytes
 * with the static GetResponseValue and stores the number as text. The static helpers are also
 * called from elsewhere, for example by the COB-ID command, to read a uint from a response.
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
    /// uint型，uint占用4字节，值范围为[0, 4294967295]
    /// </summary>
    [ComVisible(false)]
    public class CanCmdULong : CanBaseCmd
    {
        #region 构造

        public CanCmdULong(BaseBo bo, ushort index, byte subindex, Enum var)
            :base(bo, index, subindex, Convert.ToInt32(var))
        {
        }

        public CanCmdULong(BaseBo bo, ushort index, byte subindex, int var)
            :base(bo, index, subindex, var)
        {
        }

        #endregion

        #region ICmdBase特殊实现

        protected override byte[] GetCmdData()
        {
            byte[] wdata = new byte[4];
            CWGenericDataType vardata = GetObject(0);

            if (vardata != null)
            {
                // Convert.ToUInt32 parses the string, so a non-numeric or negative string throws
                // here instead of producing bytes.
                var oribyte = BitConverter.GetBytes(Convert.ToUInt32(vardata.String));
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
        static public uint GetResponseValue(byte[] response)
        {
            // A null response, or one shorter than 4 bytes, yields 0, which callers cannot tell
            // apart from a real zero.
            uint urdata = 0;
            if (response != null && response.Length >= 4)
            {
                urdata = BitConverter.ToUInt32(response, 0);
            }
            return urdata;
        }

        /// <summary>
        /// 静态函数，直接从response中读从startpos开始读取值
        /// </summary>
        /// <returns></returns>
        static public uint GetResponseValue(byte[] response, int startindex)
        {
            uint urdata = 0;
            // Example: startindex 4 needs at least 8 bytes and reads bytes 4 to 7.
            if (response != null && response.Length >= startindex + 4)
            {
                byte[] newresponse = new byte[4];
                for(int loop = 0; loop < 4; loop ++)
                {
                    newresponse[loop] = response[startindex + loop];
                }
                urdata = BitConverter.ToUInt32(newresponse, 0);
            }
            return urdata;
        }
        #endregion
    }

}
