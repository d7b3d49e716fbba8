/*
 * Maps a PDO mapping choice held as a small index (0-6) in a DataItem to the 32-bit value
 * exchanged with the device, through one static table. Writes send the mapped value as four bytes,
 * and a write is refused when the mapping is 0. Reads turn the device value back into an index,
 * storing it offline or online depending on the dataset. GetBitCount exposes one byte of a table
 * entry to other code.
 */
using System;
using System.Collections.Generic;
using System.Text;

using CWGenericBase;
using SELBERO.PROTOCOL.CAN.Cmds;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;

namespace SELBERO.PF.MWD25M.Dtm.Cmds
{
    /// <summary>
    /// CanCmdPDOMapping
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class CanCmdPDOMapping : CanBaseCmd
    {
        /// <summary>
        /// Built once per process. Keys 5 and 6 map to the same device value, so a read cannot tell
        /// them apart.
        /// </summary>
        static Dictionary<int, uint> m_ValueList;

        static CanCmdPDOMapping()
        {
            m_ValueList = new Dictionary<int, uint>();
            m_ValueList.Add(0, 0x00000000);
            m_ValueList.Add(1, 0x20000110);
            m_ValueList.Add(2, 0x20000210);
            m_ValueList.Add(3, 0x20000308);
            m_ValueList.Add(4, 0x20000410);
            m_ValueList.Add(5, 0x20000508);
            m_ValueList.Add(6, 0x20000508);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bo"></param>
        /// <param name="index"></param>
        /// <param name="subindex"></param>
        /// <param name="var"></param>
        public CanCmdPDOMapping(BaseBo bo, UInt16 index, byte subindex, Enum var)
            : base(bo, index, subindex, Convert.ToInt32(var))
        {
        }

        public override bool IsValidForDeviceWrite
        {
            get
            {
                // A missing item leaves the write allowed. Index 0, or any index not in the table,
                // maps to device value 0 and blocks the write.
                bool result = true;

                DataItem<int> valueitem = GetDataItem<int>(VarList[0]);
                if (valueitem != null)
                {
                    result = ((uint)GetDeviceValue(valueitem.Value) != 0);
                }

                return result;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        protected override byte[] GetCmdData()
        {
            uint deviceValue = 0;

            DataItem<int> valueitem = GetDataItem<int>(VarList[0]);
            if (valueitem != null)
            {
                deviceValue = (uint)GetDeviceValue(valueitem.Value);
            }

            // Sends four bytes in machine byte order; a missing item sends 0.
            return BitConverter.GetBytes(deviceValue);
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
                DataItem<int> valueitem = GetDataItem<int>(VarList[0]);
                if (valueitem != null)
                {
                    uint value = CanCmdULong.GetResponseValue(response);
                    int dtmvalue = (int)GetDtmValue(value);

                    // The Local dataset updates the item's offline Value; any other dataset
                    // updates ValueOnline.
                    if (Dataset == CWBaseDefinitions.DATASET.Local)
                    {
                        valueitem.Value = dtmvalue;
                    }
                    else
                    {
                        valueitem.ValueOnline = dtmvalue;
                    }

                    result = true;
                }
            }

            return result;
        }

        public override object GetDeviceValue(object dtmvalue)
        {
            uint dvalue = 0;

            int ivalue = Convert.ToInt32(dtmvalue);
            // Any index outside the table yields 0, the same as index 0.
            if (m_ValueList.ContainsKey(ivalue))
            {
                dvalue = m_ValueList[ivalue];
            }
            
            return dvalue;
        }

        public override object GetDtmValue(object devicevalue)
        {
            int dtmvalue = 0;

            // Returns the key of the first entry met with a matching value. A device value not in
            // the table gives index 0.
            foreach (KeyValuePair<int, uint> item in m_ValueList)
            {
                if (item.Value == Convert.ToUInt32(devicevalue))
                {
                    dtmvalue = item.Key;
                    break;
                }
            }

            return dtmvalue;
        }

        /// <summary>
        /// GetBitCount
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static int GetBitCount(int index)
        {
            int bitcount = 0;

            // Keys run 0 to 6 without gaps, so the Count check matches the key range; out-of-range
            // indexes give 0. The result is the first byte BitConverter produces for the entry,
            // which is its lowest byte on a little-endian host.
            if (index >= 0  && index < m_ValueList.Count)
            {
                bitcount = BitConverter.GetBytes(m_ValueList[index])[0];
            }

            return bitcount;
        }
   }
}
