/*
 * Packs up to eight variables into the bits of a single-byte CAN object and unpacks them again on
 * read. The variable at position i corresponds to bit i, and positions without an object are
 * skipped in both directions.
 */
using System;
using System.Runtime.InteropServices;
using CWGenericBase;
using FSCanCommunication;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.General;

namespace SELBERO.PROTOCOL.CAN.Cmds
{
    [ComVisible(false)]
    public class CanCmdBitEnumerated1Byte : CanBaseCmd
    {

        #region Constructors
        public CanCmdBitEnumerated1Byte(BaseBo bo, UInt16 index, byte subindex, int varbit0, int varbit1, int varbit2, int varbit3, int varbit4, int varbit5, int varbit6, int varbit7) : base(bo, index, subindex, varbit0, varbit1, varbit2, varbit3, varbit4, varbit5, varbit6, varbit7)
        {
        }
        #endregion

        protected override byte[] GetCmdData()
        {
            byte[] data = new byte[1];
            CWGenericDataType vo = null;

            for (byte i = 0; i < 8; i++)
            {
                // Each value is narrowed to a byte before PutBit; bits of positions without an
                // object stay 0 in the new array.
                vo = GetObject(i);
                if (vo != null)
                {
                    ToolFunctions.PutBit(ref data[0], i, (byte)vo.Int);
                }
            }

            return data;
        }

        protected override bool SetCmdData(byte[] response)
        {
            bool ret = false;
            CWGenericDataType vo = null;

            // A response shorter than one byte changes nothing. The method returns false in every
            // case, including when bits were stored.
            if (response != null && response.Length >= 1)
            {
                for (byte i = 0; i < 8; i++)
                {
                    vo = GetObject(i);
                    if (vo != null)
                    {
                        vo.Value = ToolFunctions.GetBit(response[0], i);
                    }
                }
            }

            return ret;
        }
    }
}
