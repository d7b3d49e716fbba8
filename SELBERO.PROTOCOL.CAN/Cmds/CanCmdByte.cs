/*
 * Transfers one byte at a CAN index/subindex. The byte comes either from the command's first
 * variable or, for the constant variant, from a fixed value.
 */
using System;
using System.Runtime.InteropServices;
using CWGenericBase;
using FSCanCommunication;
using SELBERO.DTM.BusinessObject;

namespace SELBERO.PROTOCOL.CAN.Cmds
{
    [ComVisible(false)]
    public class CanCmdByte : CanBaseCmd
    {
        #region Members
        /// <summary>
        /// Set only by the constant constructor. When it has a value, the command always writes it
        /// and ignores read responses.
        /// </summary>
        private Nullable<byte> m_Value;
        #endregion

        #region Constructors
        public CanCmdByte(BaseBo bo, UInt16 index, byte subindex, Enum var) : base(bo, index, subindex, Convert.ToInt32(var))
        {
        }

        public CanCmdByte(BaseBo bo, UInt16 index, byte subindex, int var) : base(bo, index, subindex, var)
        {
        }
        /// <summary>
        /// The key gets a "_CONST_" suffix; for example, index 0x1010, subindex 1 and value 5 give
        /// "INDEX_4112_SUBINDEX_1_CONST_5". This keeps it different from any key rebuilt from a
        /// response. Variable id 0 is registered.
        /// </summary>
        public CanCmdByte(BaseBo bo, UInt16 index, byte subindex, byte value) : base(bo, index, subindex, GetHashKey(index, subindex) + "_CONST_" + value.ToString(), 0)
        {
            m_Value = value;
        }
        #endregion

        protected override byte[] GetCmdData()
        {
            byte[] data = new byte[sizeof(byte) * 1];

            if (!m_Value.HasValue)
            {
                // If there is no object at position 0, the byte is sent as 0.
                CWGenericDataType vo = GetObject(0);
                if (vo != null)
                {
                    data[0] = (byte)vo.Int;
                }
            }
            else
                data[0] = m_Value.Value;

            return data;
        }

        protected override bool SetCmdData(byte[] response)
        {
            bool ret = false;

            if (!m_Value.HasValue && response != null && response.Length >= sizeof(byte) * 1)
            {
                CWGenericDataType vo = GetObject(0);
                if (vo != null)
                {
                    vo.Value = response[0];
                    ret = true;
                }
            }

            return ret;
        }
    }
}
