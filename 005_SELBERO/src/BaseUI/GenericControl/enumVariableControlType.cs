using System.Windows.Forms;
using System.Drawing.Design;
using SELBERO.BaseUI.Classes;
using SELBERO.PF.BaseUi.UI.Controls;

namespace SELBERO.BaseUI.GenericControl
{
    /// <summary>
    /// Editor kind for a variable; None (0) is the default when no editor is chosen.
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
        NumericUpDown = 8
    }
}
