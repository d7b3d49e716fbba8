// Stand-in for the CodeWrights toolkit's definitions (CWBaseDefinitions): the enums the DTM uses.
// Where the DTM's files use two names for one thing, both names are here with the same value.
namespace CWBaseDefinitions
{
	/// <summary>The data sets of a DTM variable: the DTM (offline) data and the device (live) data.</summary>
	public enum DATASET
	{
		DATASET_DEFAULT = 0,
		FDT_DS_DD = DATASET_DEFAULT,
		Local = DATASET_DEFAULT,
		DATASET_LIVE = 1,
		ONLINE = DATASET_LIVE,
	}

	public enum COMMUNICATION_ERROR
	{
		NO_ERROR = 0,
		NO_REASON = NO_ERROR,
		ABORT,
		BUSY,
		COMM_DTM_SPECIFIC,
		DRIVER_SPECIFIC,
		INVALID_COMM_REF,
		NOCONNECTION,
		NO_PARALLEL_SERVICES,
		NO_PENDING_REQUEST,
		TIMEOUT,
		UNKNOWN,
	}

	/// <summary>Other name of the "no error" value of COMMUNICATION_ERROR.</summary>
	public static class TRANSACTION_ERROR
	{
		public const COMMUNICATION_ERROR ERROR_NONE = COMMUNICATION_ERROR.NO_ERROR;
	}

	/// <summary>Other name of the "no error" value of COMMUNICATION_ERROR.</summary>
	public static class CommunicationError
	{
		public const COMMUNICATION_ERROR CE_WR_NOERROR = COMMUNICATION_ERROR.NO_ERROR;
	}

	public enum HANDLING
	{
		READ_ONLY,
		READ_WRITE,
	}

	/// <summary>Integer, enumerated and bit types share the first four values' meaning; REAL is floating point.</summary>
	public enum DATATYPES
	{
		FDT_TYPE_LONGLONG,
		FDT_TYPE_CLIP_OVERFLOW,
		DATATYPE_ORDERED,
		DATATYPE_SELECTED,
		DATATYPE_REAL,
		DATATYPE_STRING,
	}

	public enum MSGBOXTYPE
	{
		MT_INFORMATION,
		MT_QUESTION,
		MT_ERROR,
		msgQuestion = MT_QUESTION,
	}

	public enum MSGBOXBTNGROUP
	{
		MBS_OK,
		MBS_YESNO,
		msgGrpYesNo = MBS_YESNO,
	}

	public enum MSGBOXBTN
	{
		MBB_OK,
		MBB_YES,
		MBB_NO,
		msgBtnNo = MBB_NO,
	}
}
