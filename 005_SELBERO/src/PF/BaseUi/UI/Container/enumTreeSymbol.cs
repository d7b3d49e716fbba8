using System.Runtime.InteropServices;

namespace SELBERO.PF.BaseUi.UI.Container {
    /// <summary>
    /// Tree node symbol kinds; None is last (8), after all the symbols that have icons.
    /// </summary>
    [ComVisible(false)]
    public enum enumTreeSymbol {
        SensorInformation = 0,
        Configuration = 1,
        SensorConfiguration = 2,
        OutputConfiguration = 3,
        Analysis = 4,
        Observe = 5,
        Information = 6,
        Maintanance = 7,
        None = 8
    }
}
