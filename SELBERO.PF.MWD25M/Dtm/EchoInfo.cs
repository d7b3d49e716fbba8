using SELBERO.DTM.General;

namespace SELBERO.PF.MWD25M.Dtm
{
    /// <summary>
    /// The echo information class holds the information for
    /// a single echo
    /// </summary>
    public class EchoInfo
    {
        public int Distance;
        public float Amplitude;
        public float Velocity;

        /// <summary>
        /// Initializes a new instance of the EchoInfo class.
        /// </summary>
        /// <param name="items">Items collection</param>
        /// <param name="pos">Position of first item</param>
        public EchoInfo(string[] items, int pos)
        {
            // Reads three consecutive items from pos, in the order distance, velocity, amplitude;
            // pos must leave three items in range.
            Distance = ToolFunctions.ToInt(items[pos++]);
            Velocity = ToolFunctions.ToFloat(items[pos++]);
            Amplitude = ToolFunctions.ToFloat(items[pos++]);
        }

        /// <summary>
        /// Initializes a new instance of the EchoInfo class.
        /// </summary>
        /// <param name="info">Instantiating copy</param>
        public EchoInfo(EchoInfo info)
        {
            Distance = info.Distance;
            Velocity = info.Velocity;
            Amplitude = info.Amplitude;
        }

    }
}
