/*
 * Two values for how a control is laid out: horizontal or vertical.
 */
namespace SELBERO.BaseUI.GenericControl
{
    public enum enumControlOrientation
    {
        Horizontal = 0,
        Vertical = 1
    }
}
