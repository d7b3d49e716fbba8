namespace SELBERO.PF.MWD25M.Dtm
{
	/// <summary>
	/// Log modes; the values are the ones CanCmdDistance switches on (2 is not used).
	/// </summary>
	enum Enum_LogMode
	{
		/// <summary>Every reading is logged, without a trigger.</summary>
		LogMode_Off = 0,
		LogMode_Time = 1,
		LogMode_OnTolerance = 3,
		LogMode_OnLimit = 4,
	}

	enum TrendFollowMode
	{
		fixedview = 0,
		moving = 1,
	}

	/// <summary>
	/// First column of a log row: 0 date and time, 1 time of day, 2 row number.
	/// </summary>
	enum LogAddCaptureTimeMode
	{
		CaptureDateTime = 0,
		CaptureTime = 1,
		NonCaptureTime = 2,
	}

	enum LogToleranceMode
	{
		Off = 0,
	}

	/// <summary>
	/// 0 absolute tolerance, otherwise percent.
	/// </summary>
	enum LogToleranceUnit
	{
		Scaled = 0,
		Percent = 1,
	}

	enum LogLimitMode
	{
		Off = 0,
	}

	/// <summary>
	/// 0 logs a crossing of the limit in either direction, otherwise every value above it.
	/// </summary>
	enum LogLimitTrigger
	{
		Fixed = 0,
		Above = 1,
	}

	enum LogDataOutput
	{
		LED = 0,
	}

	/// <summary>
	/// Length of the time window in tenths of a second.
	/// </summary>
	enum LogTimeInterval
	{
		after_1000ms = 10,
	}

	/// <summary>
	/// Rows logged before the trigger and after the last one.
	/// </summary>
	enum LogBeforeAfter
	{
		Before_OFF = 0,
		After_OFF = 0,
	}
}
