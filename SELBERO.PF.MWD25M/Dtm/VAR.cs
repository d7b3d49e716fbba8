/*
 * Numbers the device interface's variables, labels, buttons, displays and messages with explicit
 * values from 1 upward, so moving a member does not change its number. CanCmdDistance looks up its
 * items by these members and also uses member names as text. VarTrendData.ToString() labels every
 * log record and MsgLogWriteError.ToString() is passed as an error message key, so renaming either
 * changes output. Having no access modifier, the enum is internal to its assembly.
 */
namespace SELBERO.PF.MWD25M.Dtm
{
    enum VAR
    {
        /// <summary>
        /// No member has the value 0, so a default VAR value has no name.
        /// </summary>
        Invalid = 1,

        ControlParameter = 2,

        VarRangeMax = 3,

        VarHelpFile = 4,

        VarWriteValue = 5,
        VarValidateVariable = 6,
        VarLastValidationFailVariable = 7,
        VarAutoAmplitudeOffset = 8,
        VarAutoDistanceOffset = 9,

        VarDeviceName = 10,
        VarDevicePicture = 11,
        LabelDeviceDescription = 12,
        VarNodeId = 13,

        ButtonCancel = 14,
        ButtonContextHelp = 15,

        LabelConfiguration = 16,
        DisplaySensorInformation = 17,
        LabelGeneralInformation = 18,
        LabelDetailInformation = 19,
        VarDeviceFamily = 20,
        VarDeviceManufacturer = 21,
        VarDevicePartNumber = 22,
        VarDeviceSerial = 23,
        VarApplicationTag = 24,
        VarLocationTag = 25,
        VarFunctionTag = 26,
        VarOperationHours = 27,
        DisplaySensorOutputConfigurationCanOpen = 28,
        VarHeartbeatTime = 29,
        VarTransmissionType = 30,
        VarPDOMappingCount = 31,
        VarPDOMapping1 = 32,
        VarPDOMapping2 = 33,
        VarPDOMapping3 = 34,
        VarPDOMapping4 = 35,
        VarPDOCobId = 36,

        LabelSensorConfiguration = 37,
        DisplaySensorConfigurationEvaluation = 38,
        VarMeasurementMode = 39,
        VarFilterMode = 40,
        VarFilterStrength = 41,
        VarForegroundSuppression = 42,
        VarBackgroundSuppression = 43,
        VarMinVelocitySuppression = 44,
        VarMaxVelocitySuppression = 45,
        VarMeasurementRate = 46,
        DisplaySensorConfigurationConfiguration = 47,
        VarLEDConfiguration = 48,

        DisplaySensorAnalysis = 49,
        LabelSensorAnalysis = 50,
        LabelManualAdjustment = 51,
        VarEchoArray = 52,

        LabelSelectedEchoInfo = 53,
        VarSelectedEchoIndex = 54,
        VarSelectedEchoDistance = 55,
        VarSelectedEchoFrequency = 56,
        VarSelectedEchoAmpltude = 57,
        LabelSampleCount = 58,
        LabelEchoDistance = 59,
        LabelAmplitude = 60,
        ButtonZoomEchoDiagram = 61,
        ButtonClearEchoDiagram = 62,

        PopupMenuMergeAreas = 63,

        VarEchoSampleMode = 64,
        VarEchoDisplayMode = 65,
        ButtonEchoSampleStart = 66,
        ButtonEchoSampleStop = 67,
        ButtonEchoLoadFile = 68,
        ButtonEchoSaveFile = 69,

        /// <summary>
        /// Receives the distance text without velocity; the reserved readings show their fixed text
        /// here.
        /// </summary>
        VarDistanceTextSimple = 70,
        /// <summary>
        /// Receives the distance text with " / x.x m/s" appended for ordinary readings.
        /// </summary>
        VarDistanceText = 71,
        VarDistance = 72,
        /// <summary>
        /// Read as tenths of m/s; CanCmdDistance divides it by 10.
        /// </summary>
        VarVelocity = 73,
        /// <summary>
        /// Reduced to a trend quality of 0-3 at the thresholds 5, 10 and 15.
        /// </summary>
        VarSignalQuality = 74,

        DisplaySensorObservationTrend = 75,
        LabelSensorObservationTrend = 76,
        LabelLoggingActive = 77,
        ButtonLogSettings = 78,
        ButtonLogStart = 79,
        ButtonLogStop = 80,
        VarTrendCycleTime = 81,
        VarTrendFollowMode = 82,
        /// <summary>
        /// Its name labels every log record (CSV first field, name= prefix or XML name attribute),
        /// and its item receives the live trend record.
        /// </summary>
        VarTrendData = 83,
        VarTrendDataLoad = 84,
        ButtonTrendSave = 85,
        ButtonTrendOpen = 86,
        VarTrendDISTANCE = 87,
        VarTrendVelocity = 88,
        VarTrendSignalQuality = 89,

        VarTrendMax = 90,

        DisplayLogSettings = 91,
        LabelNoEcho = 92,
        LabelOutOfRangeLow = 93,
        LabelOutOfRangeHigh = 94,
        /// <summary>
        /// Logging runs while this value is nonzero. Its offline change event resets the log state
        /// and picks the file format.
        /// </summary>
        VarLogActive = 95,
        /// <summary>
        /// An extension of .csv or .xml selects that format; any other extension gives name=value
        /// lines.
        /// </summary>
        VarLogFilename = 96,
        VarLogMode = 97,
        VarLogDateMode = 98,
        /// <summary>
        /// Multiplied by 100 to give milliseconds, so 20 means 2000 ms.
        /// </summary>
        VarLogTimeInterval = 99,
        /// <summary>
        /// Number of readings kept and written ahead of a burst's first triggered record.
        /// </summary>
        VarLogBefore = 100,
        /// <summary>
        /// Number of unwritten trigger checks that are still written before a burst ends.
        /// </summary>
        VarLogAfter = 101,
        VarLogToleranceMode = 102,
        VarLogToleranceValue = 103,
        /// <summary>
        /// Scaled compares an absolute difference with VarLogToleranceValue; any other value
        /// compares percent change.
        /// </summary>
        VarLogToleranceUnit = 104,
        VarLogLimitMode = 105,
        VarLogLimitValue = 106,
        /// <summary>
        /// Fixed writes only when the limit is crossed; any other value writes every reading above
        /// the limit.
        /// </summary>
        VarLogLimitTrigger = 107,
        VarLogOutput1 = 108,
        VarLogOutput2 = 109,
        ButtonLogOK = 110,
        ButtonLogCancel = 111,

        DisplaySensorService = 112,
        ButtonRestoreFactorySettings = 113,
        ButtonProductWebSite = 114,

        DisplayInformation = 115,
        VarHardwareRevision = 116,
        VarFirmwareRevision = 117,
        LabelProductDetails = 118,
        VarProductDetails = 119,

        DisplayInformationCANOpen = 120,
        LabelCANOpenIdentification = 121,
        VarCANOpenVendorId = 122,
        VarCANOpenVendorIdHex = 123,
        VarCANOpenProductCode = 124,
        VarCANOpenProductCodeHex = 125,
        VarCANOpenRevisionNumber = 126,
        VarCANOpenRevisionNumberHex = 127,
        VarCANOpenSerialNumber = 128,
        VarCANOpenSerialNumberHex = 129,
        LabelCANOpenCommunicationParameter = 130,

        DisplayInformationAbout = 131,
        LabelAbout = 132,
        LabelDisplayInformation = 133,
        VarDeviceGroup = 134,
        VarDtmVersion = 135,
        VarDtmBuildDate = 136,

        ButtonSaveData = 137,
        ButtonLoadData = 138,
        ButtonPrint = 139,
        ButtonHelp = 140,

        DisplayOnlineView = 141,
        DisplayConnectUpDownload = 142,
        VarConnectUpdownload = 143,
        ButtonConnectDownload = 144,
        ButtonConnectUpload = 145,
        LabelConnectUpDownload = 146,

        LabelHelp = 147,
        MsgCommunicatonDeviceNotFound = 148,
        MsgNoCommunicatonDeviceAvailable = 149,
        MsgOpenPortError = 150,

        MsgResetDtmToDefaults = 151,

        MsgLogStartError = 152,
        MsgLogFileExists = 153,
        /// <summary>
        /// Its name is passed as the message key when a log write fails.
        /// </summary>
        MsgLogWriteError = 154,

        MsgDataFileLoadErrorNoTrendInformation = 155,

        MsgClearAllSuppressionAreas = 156,
        MsgClearSuppressionArea = 157,
        MsgOverrideSuppressionAreas = 158,

        MsgDataFileLoadErrorNoEchoInformation = 159,

        MsgRestoreFactorySettings = 160,
        MsgRestoreFactorySettingsSucceeded = 161,
        MsgRestoreDTMFactorySettings = 162,
        MsgRestoreFactorySettingsFail = 163,
    }
}
