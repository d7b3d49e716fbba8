using System;

namespace SELBERO.PF.BaseUi.Classes {
    /// <summary>
    /// ValueEnum (3) includes the Value bit (1), so a check for Value also matches ValueEnum.
    /// </summary>
    [Flags]
    public enum enumTileItemValueType {
        None = 0,
        Value = 1,
        ValueEnum = 3,
        Label = 4,
        Unit = 8
    }
}
