/*
 * Maps a bound variable to a signed 16-bit CAN object value. GetCmdData truncates the variable's
 * Int to Int16 and writes its two bytes. SetCmdData reads the first two response bytes as an Int16
 * and stores the result widened to int; it fails if fewer than two bytes arrive.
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
    /// short型，short占用2字节，值范围为[-32768, 32767]
    /// </summary>
    [ComVisible(false)]
    public class CanCmdShort : CanBaseCmd
    {
        #region 构造

        public CanCmdShort(BaseBo bo, ushort index, byte subindex, Enum var)
            :base(bo, index, subindex, Convert.ToInt32(var))
        {
        }

        public CanCmdShort(BaseBo bo, ushort index, byte subindex, int var)
            :base(bo, index, subindex, var)
        {
        }

        #endregion

        #region ICmdBase特殊实现

        protected override byte[] GetCmdData()
        {
            byte[] wdata = new byte[2];
            CWGenericDataType vardata = GetObject(0);

            if (vardata != null)
            {
                // The Int16 cast keeps only the low 16 bits, so for example 40000 is sent as
                // -25536.
                var oribyte = BitConverter.GetBytes((Int16)vardata.Int);
                for (int pos = 0; pos < 2; pos ++)
                {
                    wdata[pos] = oribyte[pos];
                }
            }
            return wdata;
        }

        protected override bool SetCmdData(byte[] response)
        {
            bool rtvalue = false;
            if (response != null && response.Length >= 2)
            {
                CWGenericDataType vardata = GetObject(0);
                if (vardata != null)
                {
                    // The value is stored as a sign-extended int, so the bytes FF FF give -1.
                    vardata.Value = (int)BitConverter.ToInt16(response, 0);
                    rtvalue = true;
                }
            }
            return rtvalue;
        }
        #endregion
    }

}
