using SELBERO.DTM.DataItems;
using SELBERO.DTM.BusinessObject;

namespace SELBERO.PF.MWD25M.Dtm.DeviceDescription
{
    /// <summary>
    /// Defines all output kinds
    /// </summary>
    public enum enumOutputKind
    {
        /// <summary>
        /// Explicit 0, so default-initialised values mean no output.
        /// </summary>
        None = 0,
        Switch,
        Analog
    }
}
