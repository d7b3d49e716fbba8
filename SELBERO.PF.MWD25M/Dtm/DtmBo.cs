/*
 * Defines the business object for the MWD25M CAN device. It reports the DTM identity strings,
 * supplies the device descriptor list and a PDO mapping validation rule, and builds the whole
 * dataset when one is initialized. OnInitializeDataset works in a fixed order: it registers the UI
 * functions, then the data items, then the CAN commands that read or write those items by object
 * index and subindex, and last the print tree, which names items by their enum member. Every VAR
 * id that a command or print variable uses here gets a data item earlier in the same method. The
 * echo array reader is kept in a field so other code can switch it on and off, and its
 * EnabledChanged event swaps which of the start and stop buttons is visible.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using SELBERO.DTM;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;
using SELBERO.DTM.DeviceDescription;
using SELBERO.DTM.Functions;
using SELBERO.DTM.Cmds;
using SELBERO.DTM.Communication;
using SELBERO.DTM.Printing;

using SELBERO.PROTOCOL.CAN.BusinessObject;
using SELBERO.PROTOCOL.CAN.Cmds;
using SELBERO.PROTOCOL.CAN.Communication;

using SELBERO.PF.MWD25M.Dtm.Cmds;
using SELBERO.PF.MWD25M.Dtm.Validation;
using SELBERO.PF.MWD25M.Dtm.DataItems;
using SELBERO.PF.MWD25M.Dtm.DeviceDescription;


namespace SELBERO.PF.MWD25M.Dtm
{
	/// <summary>
	/// DTM-DLL
	/// </summary>
	[ComVisibleAttribute(false)]
	public class DtmBo : CanBaseBo
	{
		/// <summary>
		/// Holds the single bus category created in the constructor. DtmBusCategoryList returns
		/// this list as is, so it is non-null from construction on.
		/// </summary>
		List<DeviceBusCategory> m_DtmBusCategoryList;
		/// <summary>
		/// Reader for the echo array command. It stays null until OnInitializeDataset creates it
		/// and registers the same object with the base class as a cyclic reader.
		/// </summary>
		CyclicCmdReader m_CyclicEchoArrayReader;

		#region Constructor

		/// <summary>
		/// Builds the bus category list right after the base constructor runs. The data path and
		/// the two flags go to the base unchanged.
		/// </summary>
		public DtmBo(string datapath) : base(datapath, true, true)
		{
			//--------------------------------------------------------
			// initialize list
			//--------------------------------------------------------
			m_DtmBusCategoryList = new List<DeviceBusCategory>();
			// The one category pairs the CAN protocol id and name constants with serial
			// communication. Adding entries here extends what DtmBusCategoryList offers.
			m_DtmBusCategoryList.Add(new DeviceBusCategory(
				FSCanCommunication.CanConsts.CPROTID_PFCAN, // GUID of CAN open device
				FSCanCommunication.CanConsts.CPROTNAME_PFCAN, // PF bus id of CAN
				enumCommunicationType.Serial)); // Communication type
		}

		#endregion

		#region IDtm-Interface

		protected override string DtmDescription
		{
			// The description is localized: the enum member's name is the key passed to
			// GetLangString, so renaming the member changes the lookup key.
			get { return GetLangString(VAR.LabelDeviceDescription.ToString()); }
		}

		protected override string DtmName
		{
			// Name, vendor and the version values below are plain constants, so they cannot change
			// while the object exists.
			get { return DtmConsts.CDEV_MODULE; }
		}
		protected override string DtmVendorName
		{
			get { return DtmConsts.CDEV_COMPANY; }
		}
		protected override string DtmMainVersion
		{
			get { return DtmConsts.CDEV_DTMVERSION; }
		}
		protected override string DtmVersion
		{
			// The same constant also feeds the VarDtmVersion data item in OnInitializeDataset, so
			// both show one value.
			get { return DtmConsts.CDEV_VERSION; }
		}
		protected override DateTime DtmVersionDate
		{
			// The same date is also formatted into VarDtmBuildDate with ToShortDateString. That
			// text follows the current culture at the moment the dataset is initialized.
			get { return DtmConsts.CDEV_DATE; }
		}

		#endregion

		#region public properties
		/// <summary>
		/// Gets the list of <see cref="DeviceBusCategory"/> defined for this device.
		/// </summary>
		protected override IList<DeviceBusCategory> DtmBusCategoryList
		{
			// Returns the field itself rather than a copy, so a caller that changes the list
			// changes this object's categories.
			get { return m_DtmBusCategoryList; }
		}

		/// <summary>
		/// Gets the <see cref="CyclicCmdReader"/> which reads echo array data!
		/// </summary>
		internal CyclicCmdReader CyclicEchoArrayReader
		{
			// Lets other code enable or disable echo sampling. Reading it before
			// OnInitializeDataset has run gives null.
			get { return m_CyclicEchoArrayReader; }
		}
		#endregion

		#region DTM related functionality

		/// <summary>
		/// Override this method to return a correct deviceDescription instance.
		/// </summary>
		/// <returns>An instance of device decriptor list. </returns>
		protected override DeviceDescriptorList GetDeviceDescriptorList()
		{
			// The shell data folder is a fixed subfolder of the machine-wide common application
			// data folder. Path.Combine keeps the backslashes inside the literal as they are.
			String shelldata = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
				"Dordevel+Quadalio\\DTM\\PFMWC25MDtm");
			// The DTM's own data path and the shared folder both go to the descriptor list
			// constructor.
			return new MWD25MDeviceDescriptorList(DataPath, shelldata);
		}

		/// <summary>
		/// Returns the validation rule instance for the given XML element.
		/// </summary>
		/// <param name="name">Unique name for the validation rule instance.</param>
		/// <param name="element">XML element containig the setup for the validation rule.</param>
		public override SELBERO.DTM.Validation.ValidationRule GetValidationRule(string name, System.Xml.XmlElement element)
		{
			SELBERO.DTM.Validation.ValidationRule rule = null;
			// The name check is exact and case-sensitive. A null element throws here, before any
			// rule is made.
			if (element.Name == "PDOMapping")
			{
				// Only PDOMapping elements get the device-specific rule, which is built from the
				// DTM module and the given name and element.
				rule = new ValidationRulePDOMapping(DTMModule, name, element);
			}
			else
			{
				// Every other element name falls through to the base implementation, which may
				// still return null.
				rule = base.GetValidationRule(name, element);
			}

			return rule;
		}

		protected override void OnInitializeDataset(DeviceDescriptor devdesc)
		{
			// Tracing brackets the method. TraceOut at the end is reached only if no step in
			// between throws.
			Tracer.TraceIn();

			//Add all dtmfunctions
			this.AddFunction(new UIStandardFunction(DtmConsts.CFUNCID_CONFIGURATION,
				DtmConsts.CGUI_PROGID_CONFIGURATION,
				enumUIStandardType.DialogOrView) { PrintVariable = VAR.ControlParameter });
			// The configuration function registered just above prints through ControlParameter,
			// the same id that roots the print tree at the end of this method. The about function
			// is the only visible user function.
			this.AddFunction(new UIUserFunction(DtmConsts.CFUNCID_ABOUT, DtmConsts.CGUI_PROGID_ABOUT, VAR.LabelAbout));
			// The connect-data validation function is hidden and typed as a validate function. Its
			// label id is VAR.Invalid.
			AddFunction(new UIUserFunction(DtmConsts.CFUNCID_CONNECTDATAVALIDATION, DtmConsts.CGUI_PROGID_CONNECTDATAVALIDATION, VAR.Invalid) { IsVisible = false, FunctionType = enumFunctionType.ValidateFunction });
			// The log settings function is registered but hidden.
			AddFunction(new UIUserFunction(DtmConsts.CFUNCID_LOGSETTINGS, DtmConsts.CGUI_PROGID_LOGSETTINGS, VAR.DisplayLogSettings) { IsVisible = false });
			// The help action names VarHelpFile, whose data item is added further down. It only
			// refers to the id, so this order works.
			AddFunction(new ActionShowHelp(DtmConsts.CFUNCID_HELP, this, VAR.LabelHelp, VAR.VarHelpFile));

			// The descriptor must be an MWD25MDeviceDescriptor. Any other type makes myDesc null,
			// and the first access to RangeMax below then throws.
			MWD25MDeviceDescriptor myDesc = devdesc as MWD25MDeviceDescriptor;

			// add DataItems
			AddDataItem(new DataItem<string>(VAR.VarValidateVariable, "", false));
			AddDataItem(new DataItem<string>(VAR.VarLastValidationFailVariable, "", false));
			// Registers the two string items by integer id as the validation variables. Both were
			// added just above, each starting empty.
			SetValidationVariables((int)VAR.VarValidateVariable, (int)VAR.VarLastValidationFailVariable);

			// ControlParameter starts empty. It serves as the configuration function's print
			// variable and as the print tree root's name.
			AddDataItem(new DataItem<string>(VAR.ControlParameter, "", false));

			// Starts with the descriptor's device name and has "-/-" as a further argument. It is
			// reset on disconnect and has read-only handling ReadValue both online and offline.
			// The 0x1008 command below reads into it.
			AddDataItem(new DataItem<string>(VAR.VarDeviceName, devdesc.DeviceName, false, "-/-") { ResetOnlineValueOnDisconnect = true, ReadOnlyOnline = enumReadOnlyHandling.ReadValue, ReadOnlyOffline = enumReadOnlyHandling.ReadValue });
			AddDataItem(new DataItem<string>(VAR.VarDevicePicture, devdesc.DevicePicture, false));
			AddDataItem(new DataItem<int>(VAR.VarTrendMax, devdesc.TrendMaxValue, false));
			// The node id defaults to the string "16". It is flagged both as persistence file name
			// and as CAN node id extension variable, and has read-only handling ReadValue offline.
			AddDataItem(new DataItem<string>(VAR.VarNodeId, "16", true) { ExtensionVariable = enumExtensionVariable.PersistenceFileName | enumExtensionVariable.Can_CanNodeID, ReadOnlyOffline = enumReadOnlyHandling.ReadValue });
			// These three limits come from the device descriptor. They are the lines that need
			// myDesc to be non-null.
			AddDataItem(new DataItem<int>(VAR.VarRangeMax, myDesc.RangeMax, false));
			AddDataItem(new DataItem<int>(VAR.VarAutoAmplitudeOffset, myDesc.AutoAmplitudeOffset, false));
			AddDataItem(new DataItem<int>(VAR.VarAutoDistanceOffset, myDesc.AutoDistanceOffset, false));

			// The help file name item and the help button both point at VarHelpFile.
			AddDataItem(new DataItemHelpFileName(VAR.VarHelpFile, this));
			AddDataItem(new DataItemHelp(VAR.ButtonHelp, this, VAR.VarHelpFile));

			// Export, import and print buttons. The print button names the configuration function
			// id registered above.
			AddDataItem(new DataItemExportData(VAR.ButtonSaveData, this, false));
			AddDataItem(new DataItemImportData(VAR.ButtonLoadData, this));
			// The print button is tied to CFUNCID_CONFIGURATION, so it prints the tree rooted at
			// ControlParameter.
			AddDataItem(new DataItemPrint(VAR.ButtonPrint, this, DtmConsts.CFUNCID_CONFIGURATION));
			// The device group starts with the same descriptor name as VarDeviceName. No command
			// in this method writes it, so it is not refreshed from the device here.
			AddDataItem(new DataItem<string>(VAR.VarDeviceGroup, devdesc.DeviceName, false));
			// Holds the same string as DtmVersion.
			AddDataItem(new DataItem<string>(VAR.VarDtmVersion, DtmConsts.CDEV_VERSION, false));
			// The build date is stored as text in short date format, using the culture current at
			// initialization.
			AddDataItem(new DataItem<string>(VAR.VarDtmBuildDate, DtmConsts.CDEV_DATE.ToShortDateString(), false));
			// Manufacturer, family and part number hold "-/-" until the 0x2010 commands below read
			// them. All three are reset on disconnect.
			AddDataItem(new DataItem<string>(VAR.VarDeviceManufacturer, "-/-", false) { ResetOnlineValueOnDisconnect = true, ReadOnlyOnline = enumReadOnlyHandling.ReadValue, ReadOnlyOffline = enumReadOnlyHandling.ReadValue });
			AddDataItem(new DataItem<string>(VAR.VarDeviceFamily, "-/-", false) { ResetOnlineValueOnDisconnect = true, ReadOnlyOnline = enumReadOnlyHandling.ReadValue, ReadOnlyOffline = enumReadOnlyHandling.ReadValue });
			AddDataItem(new DataItem<string>(VAR.VarDevicePartNumber, "-/-", false) { ResetOnlineValueOnDisconnect = true, ReadOnlyOnline = enumReadOnlyHandling.ReadValue, ReadOnlyOffline = enumReadOnlyHandling.ReadValue });
			// The serial number uses its own item class. It is filled by the 0x2010 subindex 5
			// command.
			AddDataItem(new DataItemSerialNumber(this, VAR.VarDeviceSerial));
			// The three tags are device variables that start empty. They are written by the 0x2010
			// subindex 6 to 8 commands, which use the writable flag pattern.
			AddDataItem(new DataItem<string>(VAR.VarFunctionTag, "", true) { IsDeviceVariable = true });
			AddDataItem(new DataItem<string>(VAR.VarLocationTag, "", true) { IsDeviceVariable = true });
			AddDataItem(new DataItem<string>(VAR.VarApplicationTag, "", true) { IsDeviceVariable = true });
			AddDataItem(new DataItem<string>(VAR.VarOperationHours, "-/-", false) { ResetOnlineValueOnDisconnect = true, ReadOnlyOnline = enumReadOnlyHandling.ReadValue, ReadOnlyOffline = enumReadOnlyHandling.ReadValue });

			// The heartbeat defaults to 1000 ms and maps to the 0x1017 command.
			AddDataItem(new DataItem<int>(VAR.VarHeartbeatTime, 1000, true) { IsDeviceVariable = true, Unit = "ms" });
			AddDataItem(new DataItem<int>(VAR.VarTransmissionType, 0, true) { IsDeviceVariable = true });
			// The four mapping entries and the count each use their own item class. They are the
			// values written by the PDOMAPPING command group below.
			AddDataItem(new DataItemPDOMapping(this, VAR.VarPDOMapping1) { IsDeviceVariable = true });
			AddDataItem(new DataItemPDOMapping(this, VAR.VarPDOMapping2) { IsDeviceVariable = true });
			AddDataItem(new DataItemPDOMapping(this, VAR.VarPDOMapping3) { IsDeviceVariable = true });
			AddDataItem(new DataItemPDOMapping(this, VAR.VarPDOMapping4) { IsDeviceVariable = true });
			// The mapping count feeds the second write to 0x1A00 subindex 0, after the four
			// entries.
			AddDataItem(new DataItemPDOMappingCount(this, VAR.VarPDOMappingCount) { IsDeviceVariable = true });
			// The COB-ID is not a device variable. It is read by one command and used by the two
			// enable and disable commands of the PDOMAPPING group.
			AddDataItem(new DataItem<int>(VAR.VarPDOCobId, 0, false));
			// The sensor settings start at 0, except the measurement rate at 1 and the maximum
			// velocity suppression at 8000 cm/s. Each maps to a 0x4000 or 0x4001 command below.
			AddDataItem(new DataItem<int>(VAR.VarMeasurementMode, 0, true) { IsDeviceVariable = true });
			AddDataItem(new DataItem<int>(VAR.VarFilterMode, 0, true) { IsDeviceVariable = true });
			AddDataItem(new DataItem<int>(VAR.VarFilterStrength, 0, true) { IsDeviceVariable = true });
			AddDataItem(new DataItem<int>(VAR.VarForegroundSuppression, 0, true) { IsDeviceVariable = true, Unit = "mm" });
			AddDataItem(new DataItem<int>(VAR.VarBackgroundSuppression, 0, true) { IsDeviceVariable = true, Unit = "mm" });
			AddDataItem(new DataItem<int>(VAR.VarMinVelocitySuppression, 0, true) { IsDeviceVariable = true, Unit = "cm/s" });
			// This is the one suppression setting with a non-zero default.
			AddDataItem(new DataItem<int>(VAR.VarMaxVelocitySuppression, 8000, true) { IsDeviceVariable = true, Unit = "cm/s" });
			AddDataItem(new DataItem<int>(VAR.VarMeasurementRate, 1, true) { IsDeviceVariable = true, Unit = "Hz" });
			AddDataItem(new DataItem<int>(VAR.VarLEDConfiguration, 0, true) { IsDeviceVariable = true });
			// The echo sample and display modes have no command in this method. The display mode
			// starts at 1.
			AddDataItem(new DataItem<int>(VAR.VarEchoSampleMode, 0, true));
			AddDataItem(new DataItem<int>(VAR.VarEchoDisplayMode, 1, true));
			// The start and stop buttons trigger echo sampling. Their visibility is switched by
			// CyclicEchoArrayReader_EnabledChanged.
			AddDataItem(new DataItemEchoSampleStart(VAR.ButtonEchoSampleStart, this));
			AddDataItem(new DataItemEchoSampleStop(VAR.ButtonEchoSampleStop, this));
			AddDataItem(new DataItemImportEchoData(VAR.ButtonEchoLoadFile, this));
			AddDataItem(new DataItemExportEchoData(VAR.ButtonEchoSaveFile, this));
			// The echo array text is filled by the 0x4100 command. The selected-echo values start
			// at "-/-" and no command here writes them.
			AddDataItem(new DataItem<string>(VAR.VarEchoArray, "", false));
			AddDataItem(new DataItem<string>(VAR.VarSelectedEchoIndex,"-/-", false));
			AddDataItem(new DataItem<string>(VAR.VarSelectedEchoDistance, "-/-", false) { Unit = "mm" });
			AddDataItem(new DataItem<string>(VAR.VarSelectedEchoAmpltude, "-/-", false));
			AddDataItem(new DataItem<string>(VAR.VarSelectedEchoFrequency, "-/-", false));
			// Restore factory settings and the product website button. The link comes from the
			// descriptor and is also stored in VarProductDetails.
			AddDataItem(new DataItemCmdRestoreFactorySettings(VAR.ButtonRestoreFactorySettings, this));
			AddDataItem(new DataItemCmdWebLink(VAR.ButtonProductWebSite, this, myDesc.WEBLink));
			// Hardware and firmware revisions have read-only handling ReadValue but, unlike the
			// identity strings above, are not marked for reset on disconnect.
			AddDataItem(new DataItem<string>(VAR.VarHardwareRevision, "-/-", false) { ReadOnlyOnline = enumReadOnlyHandling.ReadValue, ReadOnlyOffline = enumReadOnlyHandling.ReadValue });
			AddDataItem(new DataItem<string>(VAR.VarFirmwareRevision, "-/-", false) { ReadOnlyOnline = enumReadOnlyHandling.ReadValue, ReadOnlyOffline = enumReadOnlyHandling.ReadValue });
			AddDataItem(new DataItem<string>(VAR.VarProductDetails, myDesc.WEBLink, false));
			// Both distance texts show "-/-" and are reset on disconnect.
			AddDataItem(new DataItem<string>(VAR.VarDistanceText, "-/-", false) { ResetOnlineValueOnDisconnect = true });
			AddDataItem(new DataItem<string>(VAR.VarDistanceTextSimple, "-/-", false) { ResetOnlineValueOnDisconnect = true });
			AddDataItem(new DataItem<string>(VAR.VarTrendData, "", false));
			// Distance, velocity and signal quality are filled by the three cyclically read
			// commands below.
			AddDataItem(new DataItem<int>(VAR.VarDistance, 0, false));
			AddDataItem(new DataItem<int>(VAR.VarVelocity, 0, false));
			AddDataItem(new DataItem<int>(VAR.VarSignalQuality, 0, false));
			// The log start button is visible and the stop button starts hidden.
			AddDataItem(new DataItemLogStart(VAR.ButtonLogStart, this));
			AddDataItem(new DataItemLogStop(VAR.ButtonLogStop, this) { IsVisible = false });
			AddDataItem(new DataItemTrendSave(VAR.ButtonTrendSave, this));
			AddDataItem(new DataItemTrendOpen(VAR.ButtonTrendOpen, this));
			// The trend settings default to cycle time 2, moving follow mode, and all three curves
			// set to 1.
			AddDataItem(new DataItem<int>(VAR.VarTrendCycleTime, 2, true));
			AddDataItem(new DataItem<int>(VAR.VarTrendFollowMode, (int)TrendFollowMode.moving, true));
			AddDataItem(new DataItem<string>(VAR.VarTrendDataLoad, "", false));
			AddDataItem(new DataItem<int>(VAR.VarTrendDISTANCE, 1, true));
			AddDataItem(new DataItem<int>(VAR.VarTrendVelocity, 1, true));
			AddDataItem(new DataItem<int>(VAR.VarTrendSignalQuality, 1, true));
			// One log settings item is shared: the cancel and OK items below get this instance
			// rather than the DTM.
			DataItemLogSettings logSettings = new DataItemLogSettings(VAR.ButtonLogSettings, this);
			AddDataItem(logSettings);
			// Cancel and OK act on the same logSettings object created above.
			AddDataItem(new DataItemLogCancel(VAR.ButtonLogCancel, logSettings));
			AddDataItem(new DataItemLogOK(VAR.ButtonLogOK, logSettings));
			// The log active and log mode items get the DTM itself. The log file name starts
			// empty.
			AddDataItem(new DataItemLogActive(VAR.VarLogActive, this));
			AddDataItem(new DataItem<string>(VAR.VarLogFilename, "", true));
			AddDataItem(new DataItemLogMode(VAR.VarLogMode, this));
			// The log defaults come from enum members: no capture time, tolerance and limit off,
			// fixed trigger, a time interval step, and before and after both off.
			AddDataItem(new DataItem<int>(VAR.VarLogDateMode, (int)LogAddCaptureTimeMode.NonCaptureTime, true));
			AddDataItem(new DataItem<int>(VAR.VarLogToleranceMode, (int)LogToleranceMode.Off, true) { ReadOnlyOffline = enumReadOnlyHandling.ReadValue });
			AddDataItem(new DataItem<int>(VAR.VarLogToleranceUnit, (int)LogToleranceUnit.Scaled, true));
			AddDataItem(new DataItem<float>(VAR.VarLogToleranceValue, 0.0f, true));
			AddDataItem(new DataItem<int>(VAR.VarLogLimitMode, (int)LogLimitMode.Off, true) { ReadOnlyOffline = enumReadOnlyHandling.ReadValue });
			AddDataItem(new DataItem<float>(VAR.VarLogLimitValue, 0.0f, true) { Unit = "mm" });
			AddDataItem(new DataItem<int>(VAR.VarLogLimitTrigger, (int)LogLimitTrigger.Fixed, true));
			// The two log outputs are hidden. The first defaults to the LED output and the second
			// to 0.
			AddDataItem(new DataItem<int>(VAR.VarLogOutput1, (int)LogDataOutput.LED, true) { IsVisible = false });
			AddDataItem(new DataItem<int>(VAR.VarLogOutput2, 0, true) { IsVisible = false });
			AddDataItem(new DataItem<int>(VAR.VarLogTimeInterval, (int)LogTimeInterval.after_1000ms, true));
			AddDataItem(new DataItem<int>(VAR.VarLogBefore, (int)LogBeforeAfter.Before_OFF, true));
			AddDataItem(new DataItem<int>(VAR.VarLogAfter, (int)LogBeforeAfter.After_OFF, true));

			// Each CANopen identity value has a decimal and a hex item. One CanCmdStringHEX
			// command below fills both items of a pair.
			AddDataItem(new DataItem<string>(VAR.VarCANOpenVendorId, "-/-", false) { ResetOnlineValueOnDisconnect = true, ReadOnlyOnline = enumReadOnlyHandling.ReadValue, ReadOnlyOffline = enumReadOnlyHandling.ReadValue, Unit = "dec" });
			AddDataItem(new DataItem<string>(VAR.VarCANOpenVendorIdHex, "-/-", false) { ResetOnlineValueOnDisconnect = true, ReadOnlyOnline = enumReadOnlyHandling.ReadValue, ReadOnlyOffline = enumReadOnlyHandling.ReadValue, Unit = "hex" });
			AddDataItem(new DataItem<string>(VAR.VarCANOpenProductCode, "-/-", false) { ResetOnlineValueOnDisconnect = true, ReadOnlyOnline = enumReadOnlyHandling.ReadValue, ReadOnlyOffline = enumReadOnlyHandling.ReadValue, Unit = "dec" });
			AddDataItem(new DataItem<string>(VAR.VarCANOpenProductCodeHex, "-/-", false) { ResetOnlineValueOnDisconnect = true, ReadOnlyOnline = enumReadOnlyHandling.ReadValue, ReadOnlyOffline = enumReadOnlyHandling.ReadValue, Unit = "hex" });
			AddDataItem(new DataItem<string>(VAR.VarCANOpenRevisionNumber, "-/-", false) { ResetOnlineValueOnDisconnect = true, ReadOnlyOnline = enumReadOnlyHandling.ReadValue, ReadOnlyOffline = enumReadOnlyHandling.ReadValue, Unit = "dec" });
			AddDataItem(new DataItem<string>(VAR.VarCANOpenRevisionNumberHex, "-/-", false) { ResetOnlineValueOnDisconnect = true, ReadOnlyOnline = enumReadOnlyHandling.ReadValue, ReadOnlyOffline = enumReadOnlyHandling.ReadValue, Unit = "hex" });
			AddDataItem(new DataItem<string>(VAR.VarCANOpenSerialNumber, "-/-", false) { ResetOnlineValueOnDisconnect = true, ReadOnlyOnline = enumReadOnlyHandling.ReadValue, ReadOnlyOffline = enumReadOnlyHandling.ReadValue, Unit = "dec" });
			AddDataItem(new DataItem<string>(VAR.VarCANOpenSerialNumberHex, "-/-", false) { ResetOnlineValueOnDisconnect = true, ReadOnlyOnline = enumReadOnlyHandling.ReadValue, ReadOnlyOffline = enumReadOnlyHandling.ReadValue, Unit = "hex" });
			// This online validation item gets the DTM and is added last among the data items.
			AddDataItem(new DataItemOnlineValidation(VAR.VarConnectUpdownload, this));

			//--------------------------------------------------------
			//Create all BusinessObjects (Commands) which will be used
			//--------------------------------------------------------
			//IdentificationInformation
			AddCmd(new CanCmdString(this, 0x1008, 0, VAR.VarDeviceName), false, false, true, false);
			// Identity reads use the flag pattern false, false, true, false. Writable settings
			// such as the heartbeat on the next command use true, true, true, false, and the
			// cyclic measurement commands use all false.
			AddCmd(new CanCmdString(this, 0x1009, 0, VAR.VarHardwareRevision), false, false, true, false);
			AddCmd(new CanCmdString(this, 0x100a, 0, VAR.VarFirmwareRevision), false, false, true, false);
			// The heartbeat is sent as an unsigned short from the int item VarHeartbeatTime.
			AddCmd(new CanCmdUShort(this, 0x1017, 0, VAR.VarHeartbeatTime)
				  , true, true, true, false);
			// There is one command per identity subindex 1 to 4 of 0x1018, each filling its
			// decimal and hex item pair.
			AddCmd(new CanCmdStringHEX(this, 0x1018, 0x1, VAR.VarCANOpenVendorId, VAR.VarCANOpenVendorIdHex), false, false, true, false);
			AddCmd(new CanCmdStringHEX(this, 0x1018, 0x2, VAR.VarCANOpenProductCode, VAR.VarCANOpenProductCodeHex), false, false, true, false);
			AddCmd(new CanCmdStringHEX(this, 0x1018, 0x3, VAR.VarCANOpenRevisionNumber, VAR.VarCANOpenRevisionNumberHex), false, false, true, false);
			AddCmd(new CanCmdStringHEX(this, 0x1018, 0x4, VAR.VarCANOpenSerialNumber, VAR.VarCANOpenSerialNumberHex), false, false, true, false);
			// The transmission type is a byte at 0x1800 subindex 2 and uses the writable flag
			// pattern.
			AddCmd(new CanCmdByte(this, 0x1800, 0x2, VAR.VarTransmissionType)
				  , true, true, true, false);

			// PDO output
			AddCmd(new CanCmdCobId(this, 0x1800, 0x1, VAR.VarPDOCobId, 0), false, false, true, false);
			// Each measurement command is added with all flags false and then wrapped in its own
			// CyclicCmdReader with the same interval value of 500. The three values are therefore
			// polled separately.
			CanBaseCmd canCmdSignalQuality = new CanCmdByte(this, 0x2000, 0x3, VAR.VarSignalQuality);
			AddCmd(canCmdSignalQuality, false, false, false, false);
			// The reader gets the DTM module, not this object, plus the command it repeats.
			AddCyclicDataReader(new CyclicCmdReader(this.DTMModule, canCmdSignalQuality, 500, false));
			CanBaseCmd canCmdVelocity = new CanCmdShort(this, 0x2000, 0x2, VAR.VarVelocity);
			AddCmd(canCmdVelocity, false, false, false, false);
			AddCyclicDataReader(new CyclicCmdReader(this.DTMModule, canCmdVelocity, 500, false));
			// Distance uses its own command class, which takes an extra 0x01 argument.
			CanBaseCmd canCmdDistance = new CanCmdDistance(this, 0x2000, 0x1, VAR.VarDistance, 0x01);
			AddCmd(canCmdDistance, false, false, false, false);
			AddCyclicDataReader(new CyclicCmdReader(this.DTMModule, canCmdDistance, 500, false));

			// Operating hours use a dedicated command class and write into the string item
			// VarOperationHours.
			AddCmd(new CanCmdOperatingHours(this, 0x2001, 0x0, VAR.VarOperationHours), false, false, true, false);
			// Manufacturer, part number, family and serial are read-only at 0x2010 subindices 1,
			// 3, 4 and 5.
			AddCmd(new CanCmdString(this, 0x2010, 0x1, VAR.VarDeviceManufacturer), false, false, true, false);
			AddCmd(new CanCmdString(this, 0x2010, 0x3, VAR.VarDevicePartNumber), false, false, true, false);
			AddCmd(new CanCmdString(this, 0x2010, 0x4, VAR.VarDeviceFamily), false, false, true, false);
			AddCmd(new CanCmdString(this, 0x2010, 0x5, VAR.VarDeviceSerial), false, false, true, false);
			// Application, function and location tags are writable at 0x2010 subindices 6, 7 and
			// 8.
			AddCmd(new CanCmdString(this, 0x2010, 0x6, VAR.VarApplicationTag)
				  , true, true, true, false);
			AddCmd(new CanCmdString(this, 0x2010, 0x7, VAR.VarFunctionTag)
				  , true, true, true, false);
			AddCmd(new CanCmdString(this, 0x2010, 0x8, VAR.VarLocationTag)
				  , true, true, true, false);

			// Measurement mode, filter mode and filter strength are byte commands at 0x4000
			// subindices 1, 3 and 4.
			AddCmd(new CanCmdByte(this, 0x4000, 0x1, VAR.VarMeasurementMode)
				  , true, true, true, false);
			// The rate and the four suppression values are unsigned short commands, at 0x4000
			// subindices 2 and 6 to 9.
			AddCmd(new CanCmdUShort(this, 0x4000, 0x2, VAR.VarMeasurementRate)
				  , true, true, true, false);
			AddCmd(new CanCmdByte(this, 0x4000, 0x3, VAR.VarFilterMode)
				  , true, true, true, false);
			AddCmd(new CanCmdByte(this, 0x4000, 0x4, VAR.VarFilterStrength)
			  , true, true, true, false);
			// Foreground and background suppression are in mm, as the item units above state.
			AddCmd(new CanCmdUShort(this, 0x4000, 0x6, VAR.VarForegroundSuppression)
				  , true, true, true, false);
			AddCmd(new CanCmdUShort(this, 0x4000, 0x7, VAR.VarBackgroundSuppression)
				  , true, true, true, false);
			AddCmd(new CanCmdUShort(this, 0x4000, 0x8, VAR.VarMinVelocitySuppression)
				  , true, true, true, false);
			AddCmd(new CanCmdUShort(this, 0x4000, 0x9, VAR.VarMaxVelocitySuppression)
				  , true, true, true, false);
			// The LED configuration is a byte at 0x4001 subindex 1.
			AddCmd(new CanCmdByte(this, 0x4001, 0x1, VAR.VarLEDConfiguration)
				  , true, true, true, false);

			// The echo array command reads 0x4100 with the value 31. Unlike the other commands, it
			// takes the item id cast to int.
			CanBaseCmd canCmdEchoArray = new CanCmdEchoArray(this, 0x4100, 31, (int)VAR.VarEchoArray);
			AddCmd(canCmdEchoArray, false, false, false, false);
			// This reader gets a much smaller interval value than the measurement readers. It is
			// disabled before registration, so echo sampling runs only once something sets
			// Enabled.
			m_CyclicEchoArrayReader = new CyclicCmdReader(this.DTMModule, canCmdEchoArray, 15, false);
			m_CyclicEchoArrayReader.Enabled = false;
			// The handler is attached after Enabled is set to false, so that first assignment
			// cannot reach it.
			m_CyclicEchoArrayReader.EnabledChanged += new EventHandler(CyclicEchoArrayReader_EnabledChanged);
			// Registered like the measurement readers, but it stays idle until enabled.
			AddCyclicDataReader(m_CyclicEchoArrayReader);

			// Keep this order within the PDOMAPPING group: disable the PDO, write 0 to 0x1A00
			// subindex 0, write entries 1 to 4, write the real count, then enable again. In
			// CANopen a PDO's mapping entries can only be changed while the PDO is disabled and
			// its mapping count is zero.
			AddCmd(new CanCmdPDOEnableDisable(this, 0x1800, 0x1, VAR.VarPDOCobId, false, 0), false, true, false, false, "PDOMAPPING");
			// Writes the constant 0 rather than an item value, to clear the mapping count before
			// the entries are written.
			AddCmd(new CanCmdByte(this, 0x1A00, 0x0, (byte)0), false, true, false, false, "PDOMAPPING");
			// The four entries go to 0x1A00 subindices 1 to 4. Each comes from its own mapping
			// item.
			AddCmd(new CanCmdPDOMapping(this, 0x1A00, 0x1, VAR.VarPDOMapping1), true, true, true, false, "PDOMAPPING");
			AddCmd(new CanCmdPDOMapping(this, 0x1A00, 0x2, VAR.VarPDOMapping2), true, true, true, false, "PDOMAPPING");
			AddCmd(new CanCmdPDOMapping(this, 0x1A00, 0x3, VAR.VarPDOMapping3), true, true, true, false, "PDOMAPPING");
			AddCmd(new CanCmdPDOMapping(this, 0x1A00, 0x4, VAR.VarPDOMapping4), true, true, true, false, "PDOMAPPING");
			// Writes the count from VarPDOMappingCount once the entries are in place. This is the
			// same subindex that was cleared two commands earlier.
			AddCmd(new CanCmdByte(this, 0x1A00, 0x0, VAR.VarPDOMappingCount), true, true, true, false, "PDOMAPPING");
			// Same COB-ID command class as the disable step, with true instead of false, to end
			// the sequence.
			AddCmd(new CanCmdPDOEnableDisable(this, 0x1800, 0x1, VAR.VarPDOCobId, true, 0), false, true, false, false, "PDOMAPPING");

			// Print information
			PrintRootMenu PrintMenuRoot = new PrintRootMenu(this.Tracer, VAR.ControlParameter.ToString());
			PrintMenu PrintMenuSub;
			PrintMenu PrintMenuSubsub = null;

			// The root is registered first and filled afterward through the same reference.
			// PrintMenuSub and PrintMenuSubsub are reused for each branch and only hold the node
			// being filled.
			AddPrintMenu(PrintMenuRoot);
			// -> DisplaySenorInformation
			PrintMenuSub = new PrintMenu(Tracer, VAR.DisplaySensorInformation.ToString());
			// The first branch has a general and a detail group.
			PrintMenuRoot.AddSubNode(PrintMenuSub);
			// ->-> General Information
			PrintMenuSubsub = new PrintMenu(Tracer, VAR.LabelGeneralInformation.ToString());
			// The general group lists the identity strings, the three tags and operating hours.
			PrintMenuSub.AddSubNode(PrintMenuSubsub);
			// ->->-> VarDeviceManufacturer
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarDeviceManufacturer.ToString()));
			// ->->-> VarDeviceName
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarDeviceName.ToString()));
			// ->->-> VarDevicePartNumber
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarDevicePartNumber.ToString()));
			// ->->-> VarDeviceSerial
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarDeviceSerial.ToString()));
			// ->->-> ApplicationTag
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarApplicationTag.ToString(), "", false));
			// ->->-> FunctionTag
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarFunctionTag.ToString(), "", false));
			// ->->-> LocationTag
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarLocationTag.ToString(), "", false));
			// ->->-> VarOperationHours
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarOperationHours.ToString(), "", false));

			// ->->Detail Information
			PrintMenuSubsub = new PrintMenu(Tracer, VAR.LabelDetailInformation.ToString());
			// The detail group lists the revisions and repeats the manufacturer that already
			// appears under general information.
			PrintMenuSub.AddSubNode(PrintMenuSubsub);
			// ->->-> HardwareRevision
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarHardwareRevision.ToString()));
			// ->->-> FirmwareRevision
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarFirmwareRevision.ToString()));
			// ->->->VarDeviceManufacturer
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarDeviceManufacturer.ToString()));

			//-->DisplaySenorInformationCanOpen
			PrintMenuSub = new PrintMenu(Tracer, VAR.DisplayInformationCANOpen.ToString());
			// The CANopen branch has an identification group and a communication group.
			PrintMenuRoot.AddSubNode(PrintMenuSub);
			// ->-> CANOpenCommunication
			PrintMenuSubsub = new PrintMenu(Tracer, VAR.LabelCANOpenIdentification.ToString());
			// Each identity value is printed twice, as decimal and as hex.
			PrintMenuSub.AddSubNode(PrintMenuSubsub);
			// ->->-> VarCANOpenVendorId
			PrintMenuSubsub.AddSubNode(new PrintVariable(Tracer, VAR.VarCANOpenVendorId.ToString()));
			// ->->-> VarCANOpenVendorIdHex
			PrintMenuSubsub.AddSubNode(new PrintVariable(Tracer, VAR.VarCANOpenVendorIdHex.ToString()));
			// ->->-> VarCANOpenProductCode
			PrintMenuSubsub.AddSubNode(new PrintVariable(Tracer, VAR.VarCANOpenProductCode.ToString()));
			// ->->-> VarCANOpenProductCodeHex
			PrintMenuSubsub.AddSubNode(new PrintVariable(Tracer, VAR.VarCANOpenProductCodeHex.ToString()));
			// ->->-> VarCANOpenRevisionNumber
			PrintMenuSubsub.AddSubNode(new PrintVariable(Tracer, VAR.VarCANOpenRevisionNumber.ToString()));
			// ->->-> VarCANOpenRevisionNumberHex
			PrintMenuSubsub.AddSubNode(new PrintVariable(Tracer, VAR.VarCANOpenRevisionNumberHex.ToString()));
			// ->->-> VarCANOpenSerialNumber
			PrintMenuSubsub.AddSubNode(new PrintVariable(Tracer, VAR.VarCANOpenSerialNumber.ToString()));
			// ->->-> VarCANOpenSerialNumberHex
			PrintMenuSubsub.AddSubNode(new PrintVariable(Tracer, VAR.VarCANOpenSerialNumberHex.ToString()));

			// ->->CANOpenCommunicationParameter
			PrintMenuSubsub = new PrintMenu(Tracer, VAR.LabelCANOpenCommunicationParameter.ToString());
			// The communication group holds only the node id.
			PrintMenuSub.AddSubNode(PrintMenuSubsub);
			// ->->-> NodeId
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarNodeId.ToString()));

			//-->DisplaySenorInformationAbout
			PrintMenuSubsub = new PrintMenu(Tracer, VAR.DisplayInformationAbout.ToString());
			// The about menu sits in PrintMenuSubsub but is attached straight to the root. Its
			// variables are therefore one level higher than the leaves of the other branches.
			PrintMenuRoot.AddSubNode(PrintMenuSubsub);
			// ->-> DeviceGroup
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarDeviceGroup.ToString(), "", false));
			// ->-> DtmVersion
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarDtmVersion.ToString(), "", false));
			// ->-> DtmBuildDate
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarDtmBuildDate.ToString(), "", false));

			//-->DisplaySenorConfigurationSensorOutput
			PrintMenuSub = new PrintMenu(Tracer, VAR.LabelConfiguration.ToString());
			// The configuration branch holds the heartbeat, transmission type and the four PDO
			// mapping entries.
			PrintMenuRoot.AddSubNode(PrintMenuSub);
			// ->-> SensorOutputConfiguration
			PrintMenuSubsub = new PrintMenu(Tracer, VAR.DisplaySensorOutputConfigurationCanOpen.ToString());
			// The mapping count and COB-ID are not printed.
			PrintMenuSub.AddSubNode(PrintMenuSubsub);
			// ->->-> VarHeartbeatTime
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarHeartbeatTime.ToString(), "", false));
			// ->->-> VarTransmissionType
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarTransmissionType.ToString(), "", false));
			// ->->-> VarPDOMapping1
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarPDOMapping1.ToString(), "", false));
			// ->->-> VarPDOMapping2
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarPDOMapping2.ToString(), "", false));
			// ->->-> VarPDOMapping3
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarPDOMapping3.ToString(), "", false));
			// ->->-> VarPDOMapping4
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarPDOMapping4.ToString(), "", false));

			//-->DisplaySenorConfigurationSensor
			PrintMenuSub = new PrintMenu(Tracer, VAR.LabelSensorConfiguration.ToString());
			// The sensor configuration branch passes true as the last PrintVariable argument for
			// the evaluation settings, while most other variables pass false.
			PrintMenuRoot.AddSubNode(PrintMenuSub);
			// ->-> SensorConfigurationEvaluation
			PrintMenuSubsub = new PrintMenu(Tracer, VAR.DisplaySensorConfigurationEvaluation.ToString());
			// The evaluation group lists mode, filter, suppression limits and rate.
			PrintMenuSub.AddSubNode(PrintMenuSubsub);
			// ->->-> VarMeasurementMode
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarMeasurementMode.ToString(), "", true));
			// ->->-> VarFilterMode
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarFilterMode.ToString(), "", true));
			// ->->-> VarFilterStrength
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarFilterStrength.ToString(), "", true));
			// ->->-> VarForegroundSuppression
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarForegroundSuppression.ToString(), "", true));
			// ->->-> VarBackgroundSuppression
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarBackgroundSuppression.ToString(), "", true));
			// ->->-> VarMinVelocitySuppression
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarMinVelocitySuppression.ToString(), "", true));
			// ->->-> VarMaxVelocitySuppression
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarMaxVelocitySuppression.ToString(), "", true));
			// ->->-> VarMeasurementRate
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarMeasurementRate.ToString(), "", true));
			// ->->SensorConfigurationConfiguration
			PrintMenuSubsub = new PrintMenu(Tracer, VAR.DisplaySensorConfigurationConfiguration.ToString());
			// The configuration group under it holds only the LED setting, printed with false.
			PrintMenuSub.AddSubNode(PrintMenuSubsub);
			// ->->-> VarLEDConfiguration
			PrintMenuSubsub.AddSubNode(new PrintVariable(this.Tracer, VAR.VarLEDConfiguration.ToString(), "", false));

			// Marks the end of initialization for the tracer.
			Tracer.TraceOut();
		}

		/// <summary>
		/// Keeps exactly one of the echo start and stop buttons visible. It reads the field instead
		/// of sender, so it assumes the event comes from that reader.
		/// </summary>
		private void CyclicEchoArrayReader_EnabledChanged(object sender, EventArgs e)
		{
			// While sampling is enabled the stop button shows. When it is disabled, the start
			// button on the next line shows instead.
			GetDataItem(VAR.ButtonEchoSampleStop).IsVisible = m_CyclicEchoArrayReader.Enabled;
			GetDataItem(VAR.ButtonEchoSampleStart).IsVisible = !m_CyclicEchoArrayReader.Enabled;
		}
		#endregion
	}
}
