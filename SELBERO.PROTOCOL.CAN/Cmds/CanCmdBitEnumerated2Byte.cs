/*
 * Packs up to sixteen variables into the bits of a two-byte CAN object and unpacks them on read.
 * Positions 0 to 7 map to bits 0 to 7 of the first byte, and positions 8 to 15 map to the same
 * bits of the second byte; for example, position 10 is bit 2 of byte 1. Positions without an
 * object are skipped in both directions.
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
    public class CanCmdBitEnumerated2Byte : CanBaseCmd
    {
        public CanCmdBitEnumerated2Byte(BaseBo bo, UInt16 index, byte subindex, int varbit0, int varbit1,int varbit2, int varbit3, int varbit4, int varbit5, int varbit6, int varbit7, int varbit8, int varbit9,int varbit10, int varbit11, int varbit12, int varbit13, int varbit14, int varbit15) : base(bo, index, subindex, varbit0, varbit1 , varbit2, varbit3, varbit4, varbit5, varbit6, varbit7, varbit8, varbit9, varbit10, varbit11, varbit12, varbit13, varbit14, varbit15)
        {
        }

        protected override byte[] GetCmdData()
        {
            // Both bytes start at 0, so the bits of missing positions are sent as 0.
            byte[] data = new byte[2];
            CWGenericDataType vo = null;

            for (byte i = 0; i < 8; i++)
            {
                vo = GetObject(i);

                if (vo != null)
                {
                    ToolFunctions.PutBit(ref data[0], i, (byte)vo.Int);
                }
            }

            for (byte i = 0; i < 8; i++)
            {
                // Offset by 8 so that the second byte carries positions 8 to 15.
                vo = GetObject(i + 8);

                if (vo != null)
                {
                    ToolFunctions.PutBit(ref data[1], i, (byte)vo.Int);
                }
            }

            return data;
        }

        protected override bool SetCmdData(byte[] response)
        {
            bool ret = false;
            CWGenericDataType vo = null;

            // Both bytes must be present; a shorter response leaves every variable unchanged. The
            // method returns false in every case.
            if (response != null && response.Length >= 2)
            {
                for (byte i = 0; i < 8; i++)
                {
                    vo = GetObject(i);

                    if (vo != null)
                    {
                        // As on write, varbit0 to varbit7 come from the first byte and varbit8 to
                        // varbit15 from the second.
                        vo.Value = ToolFunctions.GetBit(response[0], i);
                    }
                }

                for (byte i = 0; i < 8; i++)
                {
                    vo = GetObject(i + 8);

                    if (vo != null)
                    {
                        vo.Value = ToolFunctions.GetBit(response[1], i);
                    }
                }
            }

            return ret;
        }
    }
}
