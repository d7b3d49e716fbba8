namespace SELBERO.PF.MWD25M.Dtm
{
    /// <summary>
    /// enumSizeDirection
    /// </summary>
    public enum enumSizeDirection: int
    {
        /// <summary>
        /// North
        /// </summary>
        North = 0,
        /// <summary>
        /// NorthEast
        /// </summary>
        NorthEast,
        /// <summary>
        /// East
        /// </summary>
        East,
        /// <summary>
        /// SouthEast
        /// </summary>
        SouthEast,
        /// <summary>
        /// South
        /// </summary>
        South,
        /// <summary>
        /// SouthWest
        /// </summary>
        SouthWest,
        /// <summary>
        /// West
        /// </summary>
        West,
        /// <summary>
        /// NorthWest
        /// </summary>
        NorthWest,
        /// <summary>
        /// Max
        /// </summary>
        Max = NorthWest,
    }
}
