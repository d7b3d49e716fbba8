using System;

namespace SELBERO.PF.BaseUi.Classes {
    /// <summary>
    /// ValueEnum (3) includes the Value bit (1), so a check for Value also matches ValueEnum.
    /// Ingore shows the title label only, without a value line. DynamicText is a value with its
    /// unit, ButtonsText the text of an enumerated value, WriteButton a title label only.
    /// </summary>
    [Flags]
    public enum enumTileItemValueType {
        None = 0,
        Value = 1,
        ValueEnum = 3,
        Label = 4,
        Unit = 8,
        Ingore = 16,
        DynamicText = Value | Unit,
        ButtonsText = ValueEnum,
        WriteButton = Ingore
    }
}
