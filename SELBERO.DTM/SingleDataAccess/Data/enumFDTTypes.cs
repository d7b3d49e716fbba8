namespace SELBERO.DTM.SingleDataAccess.Data
{
	/// <summary>
	/// FDT data type tokens; the XML writers cut the "Type_" prefix off the member name.
	/// </summary>
	public enum enumFDTDataType
	{
		Type_int,
		Type_float,
		Type_ascii,
	}

	public enum enumFDTItemType
	{
		Type_parameter,
	}

	public enum enumFDTItemKind
	{
		Type_others,
	}

	public enum enumFDTQualityBits
	{
		Type_good,
		Type_bad,
	}

	public enum enumFDTItemErrorDescription
	{
		Type_dtmSpecific,
	}
}
