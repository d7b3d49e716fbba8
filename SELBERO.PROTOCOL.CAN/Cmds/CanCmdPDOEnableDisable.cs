/*
 * Builds the write payload that enables or disables a PDO by changing bit 31 of a 4-byte object
 * value. Each instance gets its own hash key with a _1 or _0 suffix, so enable and disable
 * commands for the same index and subindex never share a key. The value comes from the bound
 * item's online value plus an offset.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using SELBERO.DTM.General;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.Communication;
using CWGenericBase;
using SELBERO.DTM.DataItems;

namespace SELBERO.PROTOCOL.CAN.Cmds
{
    /// <summary>
    /// PDO使能/禁止命令（Bit31）
    /// </summary>
    [ComVisible(false)]
    public class CanCmdPDOEnableDisable : CanBaseCmd
    {
        private bool m_Enable;
        private uint m_Offset;

        #region 构造

        public CanCmdPDOEnableDisable(BaseBo bo, ushort index, byte subindex, Enum var, bool enable, uint offset = 0)
            : base(bo, index, subindex, GetHashKey(index, subindex) + (enable ? "_1" : "_0"), Convert.ToInt32(var))
        {
            m_Enable = enable;
            m_Offset = offset;
        }

        #endregion

        #region ICmdBase特殊实现

        protected override byte[] GetCmdData()
        {
            //4 先读取是否已经激活（Bit31），再做相应处理
            uint value = 0;

            DataItem<int> varitem = GetDataItem<int>(VarList[0]);
            if (varitem != null)
            {
                // Example: an online value of 0x181 with offset 0 gives 0x00000181 for enable and
                // 0x80000181 for disable.
                value = (uint)(varitem.ValueOnline + m_Offset);
                // Enable clears bit 31 and disable sets it; all other bits are kept as they are.
                if (m_Enable)
                {
                    value &= 0x7FFFFFFF;
                }
                else
                {
                    value |= 0x80000000;
                }
            }
            // Returns four zero bytes when no data item is found.
            return BitConverter.GetBytes(value);
        }
        #endregion
    }

}
