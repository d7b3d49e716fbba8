/*
 * Reads the first four response bytes as an unsigned 32-bit count in machine byte order and stores
 * its decimal text in object slot 0. Unlike the other commands, it returns false when the object
 * is missing, as well as for a null or short response.
 */
using System;

using SELBERO.PROTOCOL.CAN.Cmds;
using SELBERO.DTM.BusinessObject;
using CWGenericBase;

namespace SELBERO.PF.MWD25M.Dtm.Cmds
{
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class CanCmdOperatingHours : CanBaseCmd
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bo"></param>
        /// <param name="index"></param>
        /// <param name="subindex"></param>
        /// <param name="var"></param>
        public CanCmdOperatingHours(BaseBo bo, UInt16 index, byte subindex, Enum var)
            : base(bo, index, subindex, Convert.ToInt32(var))
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        protected override bool SetCmdData(byte[] response)
        {
            bool result = false;

            if ((response != null) && (response.Length >= 4))
            {
                CWGenericDataType valueobj = GetObject(0);
                if (valueobj != null)
                {
                    // On a little-endian host, bytes 10 00 00 00 give "16".
                    uint value = BitConverter.ToUInt32(response, 0);
                    valueobj.Value = value.ToString();

                    result = true;
                }
            }

            return result;
        }
   }
}
