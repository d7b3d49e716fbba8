/*
 * Decodes a response of any length into two display strings, one decimal and one hexadecimal, for
 * two bound variables. Responses of 1, 2 or 4 bytes are read as a single unsigned number. Any
 * other length, including 3 bytes, is shown byte by byte. The hexadecimal variable always gets a
 * 0x prefix.
 */
using System;
using System.Runtime.InteropServices;
using SELBERO.DTM.General;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.Communication;
using CWGenericBase;

namespace SELBERO.PROTOCOL.CAN.Cmds
{
    /// <summary>
    /// 显示数组的值，如果超过4字节，则转为16进制
    /// </summary>
    [ComVisible(false)]
    public class CanCmdStringHEX : CanBaseCmd
    {
        #region 构造

        public CanCmdStringHEX(BaseBo bo, ushort index, byte subindex, Enum var, Enum varhex)
            :base(bo, index, subindex, Convert.ToInt32(var), Convert.ToInt32(varhex))
        {
        }

        public CanCmdStringHEX(BaseBo bo, ushort index, byte subindex, int var, int varhex)
            : base(bo, index, subindex, var, varhex)
        {
        }

        #endregion

        #region ICmdBase特殊实现

        protected override bool SetCmdData(byte[] response)
        {
            bool rtvalue = false;
            // A null or empty response returns false and leaves both variables unchanged.
            if (response != null && response.Length != 0)
            {
                string decstr = "";
                string hexstr = "";
                CWGenericDataType vardata = null;

                var responselen = response.Length;
                // Example on a little-endian machine: the 2-byte response 0x34 0x12 gives 4660 and
                // 0x1234.
                if (responselen == 1)
                {
                    decstr = response[0].ToString();
                    hexstr = response[0].ToString("X");
                }
                else if (responselen == 2)
                {
                    var temp = BitConverter.ToUInt16(response, 0);
                    decstr = temp.ToString();
                    hexstr = temp.ToString("X");
                }
                else if (responselen == 4)
                {
                    var temp = BitConverter.ToUInt32(response, 0);
                    decstr = temp.ToString();
                    hexstr = temp.ToString("X");
                }
                else//大于4字节，则用HEX
                {
                    // Each byte is padded, decimal to three digits and hex to four; for example,
                    // bytes 1 and 255 give "001 255" and "0x0001 00FF".
                    foreach (byte data in response)
                    {
                        // Only decstr is tested because both strings grow together, so either one
                        // signals that a separator is needed.
                        if (decstr != "")
                        {
                            decstr += " ";
                            hexstr += " ";
                        }
                        decstr += ((int)data).ToString("000");
                        hexstr += ((int)data).ToString("X4");
                    }
                }

                // Either variable may be missing; a missing one is skipped and the method still
                // returns true.
                vardata = GetObject(0);
                if (vardata != null)
                {
                    vardata.Value = decstr;
                }

                vardata = GetObject(1);
                if (vardata != null)
                {
                    vardata.Value = "0x" + hexstr;
                }
                rtvalue = true;
            }
            return rtvalue;
        }
        #endregion
    }

}
