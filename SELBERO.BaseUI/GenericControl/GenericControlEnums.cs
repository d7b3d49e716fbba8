namespace SELBERO.BaseUI.GenericControl
{
	/// <summary>
	/// Kind of a label: LabelNumber and HeaderHazard (the large live reading) show the variable's
	/// value, LBT_BOLD_TEXT_WITH_HELP a bold label; the others its label.
	/// </summary>
	public enum EnumBaseLabelType
	{
		Unknown = 0,
		enLeft = 1,
		LabelNumber = 2,
		HeaderHazard = 3,
		LBT_BOLD_TEXT_WITH_HELP = 4,
	}

	/// <summary>
	/// Which enumeration items a selection lists. The display manager already leaves out the
	/// values the DTM does not accept, so every mode lists the items it hands over.
	/// </summary>
	public enum enumSDKShowEnumItems
	{
		Unknown = 0,
		ShowAll = 1,
		AllExceptDeactivated = 2,
		Deactivated = 3,
		OnlyEnumItems = 4,
		EnumMode = 5,
		ENUM_DESCRIPTION_ONLY = 6,
		Text = 7,
	}

	/// <summary>How a label too long for its width is shortened.</summary>
	public enum EnumEllipsisMode
	{
		None = 0,
		StartWithoutFixedLabelEnd = 1,
	}
}
