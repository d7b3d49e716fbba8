/*
 * Reads and writes a 4-byte CAN object entry that holds an identifier stored relative to a
 * configured offset. GetCmdData adds m_Offset to the bound variable's integer and sends the sum as
 * four bytes in BitConverter's byte order. SetCmdData reverses this: it reads the value with
 * CanCmdULong, clears bit 31 and subtracts the offset. Any value outside the window (offset,
 * offset+127] becomes 0.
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
    /// Cob-Id，不能为空格，且不能超过127，默认+0x80
    /// </summary>
    [ComVisible(false)]
    public class CanCmdCobId : CanBaseCmd
    {
        /// <summary>
        /// Added on write and subtracted on read; a value of 0 skips the range check on read and
        /// stores the masked value as it is.
        /// </summary>
        private uint m_Offset;


        #region 构造

        public CanCmdCobId(BaseBo bo, ushort index, byte subindex, Enum var, uint offset)
            :base(bo, index, subindex, Convert.ToInt32(var))
        {
            m_Offset = offset;
        }

        public CanCmdCobId(BaseBo bo, ushort index, byte subindex, int var, uint offset)
            :base(bo, index, subindex, var)
        {
            m_Offset = offset;
        }

        #endregion

        #region ICmdBase特殊实现

        protected override byte[] GetCmdData()
        {
            byte[] wdata = new byte[4];
            CWGenericDataType vardata = GetObject(0);

            if (vardata != null)
            {
                // Example: a variable value of 5 with an offset of 0x80 is sent as 0x85.
                var oriint = (uint)(vardata.Int) + m_Offset;
                var oribyte = BitConverter.GetBytes(oriint);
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
                    // Bit 31 is cleared before the range check, so a response with that bit set
                    // still decodes to the same identifier.
                    var oriint = (CanCmdULong.GetResponseValue(response) & 0x7FFFFFFF);
                    if(m_Offset != 0)
                    {
                        // Example with an offset of 0x80: 0x85 gives 5, while 0x80 itself or 0x100
                        // both give 0.
                        if(oriint <= m_Offset || oriint > (m_Offset + 127))
                        {
                            oriint = 0;
                        }
                        else
                        {
                            oriint -= m_Offset;
                        }
                    }
                    vardata.Value = oriint;
                    rtvalue = true;
                }
            }
            return rtvalue;
        }
        #endregion
    }
}
