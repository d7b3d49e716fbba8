using System.Runtime.InteropServices;

namespace SELBERO.PF.BaseUi.UI.Container {
    /// <summary>
    /// Tree node symbol kinds; None (8) comes after the symbols that have their own icons. The fi*
    /// names are the ones the device screens use; each equals the symbol whose icon it shows.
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
        None = 8,
        fiInformation = Information,
        fiNotes = SensorInformation,
        fiDocuments = None,
        fiChangeSettings = Configuration,
        fiLoopDisplay = Analysis,
        fiAnalyze = Observe,
        fiRepair = Maintanance
    }
}
