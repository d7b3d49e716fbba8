/*
 * Reads 30 floats at 4-byte steps through CanCmdFloat.GetResponseValue and publishes them as a
 * pipe-separated string in object slot 0. Values are taken in groups of three (quality, distance,
 * amplitude), and the list ends at the first group whose quality is 0, so there are at most 10
 * groups. Responses shorter than 120 bytes return false. A missing object still returns true.
 */
using System;
using System.Text;

using CWGenericBase;
using SELBERO.PROTOCOL.CAN.Cmds;
using SELBERO.DTM.BusinessObject;

namespace SELBERO.PF.MWD25M.Dtm.Cmds
{
    /// <summary>
	/// 
	/// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class CanCmdEchoArray : CanBaseCmd
    {
        private const int CVARECHOARRAY = 0;

		/// <summary>
        /// Constructor
		/// </summary>
        /// <param name="bo"></param>
		/// <param name="index"></param>
        /// <param name="subindex"></param>
		/// <param name="varechoarray"></param>
		public CanCmdEchoArray(BaseBo bo, UInt16 index, byte subindex, int varechoarray)
			: base(bo, index, subindex, varechoarray)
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

            if ((response != null) && (response.Length >= (30 * 4))) // 30 float values
			{
				CWGenericDataType valueobj = GetObject(CVARECHOARRAY);
                if (valueobj != null)
                {
                    StringBuilder sdata = new StringBuilder();
                    int listcount = 0;
                    int index = 0;
                    float[] value = new float[30];

                    for (int i = 0; i < 30; i++)
                    {
                        value[i] = CanCmdFloat.GetResponseValue(response, index);
                        // Only the first value of each group (i = 0, 3, ..., 27) is checked. With
                        // values 12, 1500, 300, 0, ... the loop stops at i = 3 with listcount 1.
                        if ((i % 3) == 0)
                        {
                            if (value[i] == 0f)
                            {
                                break;
                            }
                            listcount++;
                        }
                        index += 4;
                    }

                    // The output starts with the group count, e.g. "1|12|1500|300|". Quality is
                    // rounded by "0", while distance and amplitude use current-culture default
                    // formatting.
                    sdata.Append(listcount.ToString() + "|");

                    index = 0;

                    for (int i = 0; i < listcount; i++)
                    {
                        // Signal Quality
                        sdata.Append(value[index].ToString("0") + "|");
                        index++;

                        // Distance
                        sdata.Append(value[index].ToString() + "|");
                        index++;

                        // Amplitude
                        float amplitude = value[index];
                        index++;
                        sdata.Append(amplitude.ToString() + "|");
                    }

                    valueobj.Value = sdata.ToString();
                }
				result = true;
			}
			
			return result;
		}
	}
}
