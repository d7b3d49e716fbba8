using System.Windows.Forms;
using SELBERO.BaseUI.Classes;

namespace SELBERO.BaseUI.GenericControl
{
    /// <summary>
    /// Status visibility; VisibleNotSupported sits between shown and hidden.
    /// </summary>
    public enum enumStatusVisibilty
    {
        Visible = 0,
        VisibleNotSupported = 1,
        NotVisible = 2
    }
}
