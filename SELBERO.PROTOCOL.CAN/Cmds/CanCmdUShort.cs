/*
 * Maps a bound variable to an unsigned 16-bit CAN object value. GetCmdData parses the variable's
 * string as a ushort and writes two bytes. SetCmdData reads the first two response bytes as a
 * UInt16 and stores the result as an int, so stored values range from 0 to 65535.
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
    /// ushort型，ushort占用2字节，值范围为[0, 65535]
    /// </summary>
    [ComVisible(false)]
    public class CanCmdUShort : CanBaseCmd
    {
        #region 构造

        public CanCmdUShort(BaseBo bo, ushort index, byte subindex, Enum var)
            :base(bo, index, subindex, Convert.ToInt32(var))
        {
        }

        public CanCmdUShort(BaseBo bo, ushort index, byte subindex, int var)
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
                // Parsing throws for non-numeric text or values outside 0 to 65535; unlike the
                // short command, it does not truncate.
                var oribyte = BitConverter.GetBytes(Convert.ToUInt16(vardata.String));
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
                    // Example: the bytes FF FF give 65535, not -1, because the value is read
                    // unsigned before it is widened.
                    vardata.Value = (int)BitConverter.ToUInt16(response, 0);
                    rtvalue = true;
                }
            }
            return rtvalue;
        }
        #endregion
    }
}
