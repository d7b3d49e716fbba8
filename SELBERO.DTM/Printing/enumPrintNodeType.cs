namespace SELBERO.DTM.Printing
{
	/// <summary>
	/// Kind of a node of the documentation tree.
	/// </summary>
	public enum enumPrintNodeType
	{
		RootMenu,
		Menu,
		Variable,
	}
}
