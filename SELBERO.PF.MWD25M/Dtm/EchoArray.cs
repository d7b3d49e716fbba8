using System;
using System.Collections.Generic;
using System.Text;
using SELBERO.DTM.General;

namespace SELBERO.PF.MWD25M.Dtm
{

    /// <summary>
    /// Container class for a list of Echoinformations
    /// </summary>
    public class EchoArray
    {
        public readonly List<EchoInfo> EchoList;

        /// <summary>
        /// Expects "count|d|v|a|d|v|a|..." as written by ToString. Example:
        /// "2|10|0.5|30|20|1.5|40|" gives two echoes. Triples that would run past the end of the
        /// array are skipped, so a count larger than the data yields fewer items.
        /// </summary>
        public EchoArray(string data)
        {
            string[] items = data.Split('|');
            EchoList = new List<EchoInfo>();

            if (items.Length >= 1)
            {
                int pos = 0;
                ///First item is the count of echo informations
                int count = ToolFunctions.ToInt(items[pos++]);
                ///Recreate each echoinfo from the data string
                for (int i = 0; i < count; i++)
                {
                    // Needs 1 + 3*(i+1) items, that is the count plus i+1 full triples.
                    if (items.Length >= 1 + (i + 1) * 3)
                    {
                        EchoList.Add(new EchoInfo(items, pos));
                        pos += 3;
                    }
                }
            }
        }

        /// <summary>
        /// Field order is distance, velocity, amplitude, and a trailing "|" is always written; the
        /// constructor reads the same order.
        /// </summary>
        public override string ToString()
        {
            StringBuilder str = new StringBuilder();
                         
            ///First item is the count of echo informations
            str.Append(EchoList.Count.ToString());
            str.Append("|");

            ///Followed by the triple of echo information, split by a |
            foreach (EchoInfo info in EchoList)
            {
                str.Append(info.Distance.ToString());
                str.Append("|");
                str.Append(info.Velocity.ToString());
                str.Append("|");
                str.Append(info.Amplitude.ToString());
                str.Append("|");
            }

            return str.ToString();
        }
    }
}
