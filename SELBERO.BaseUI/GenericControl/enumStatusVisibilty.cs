namespace SELBERO.BaseUI.GenericControl
{
    /// <summary>
    /// Status visibility; VisibleNotSupported sits between shown and hidden. Hidden, NoVisibility,
    /// STATUS_INVISIBLE and statusInvisible are other names of NotVisible.
    /// </summary>
    public enum enumStatusVisibilty
    {
        Visible = 0,
        VisibleNotSupported = 1,
        NotVisible = 2,
        Hidden = 2,
        NoVisibility = 2,
        STATUS_INVISIBLE = 2,
        statusInvisible = 2,
        ShowOnlyWhenError = 3,
        Text = 4,
        UnitsOnly = 5,
        enSimulation = 6
    }
}
