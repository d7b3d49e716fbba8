namespace SELBERO.BaseUI.GenericControl
{
    /// <summary>
    /// Editor kind for a variable; None (0) is the default when no editor is chosen. VCT_TEXTBOX is
    /// another name of TextBox.
    /// </summary>
    public enum enumVariableControlType
    {
        None = 0,
        TextBox = 1,
        ComboBox = 2,
        Label = 3,
        Button = 4,
        MultilineTextBox = 5,
        CheckBox = 6,
        LinkLabel = 7,
        NumericUpDown = 8,
        VCT_TEXTBOX = 1,
        StringTextBox = 9,
        NumericInput = 10,
        SelectionList = 11,
        SDKWeblink = 12,
        enText = 13
    }
}
