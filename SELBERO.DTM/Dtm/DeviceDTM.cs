/*
 * Answers the FDT frame's COM calls for a device DTM by handing them on to a business object of
 * type BaseBo and a communication module of type DeviceComm, which a derived class passes to
 * InitializeComponents. Data set work (init, save, load, upload, download, documentation,
 * functions) goes to the business object. Connect, disconnect and release of the channel go to the
 * communication module. Parameter and device identification calls go through virtual hooks whose
 * defaults return "" or true, so a protocol layer overrides only the ones it needs.
 */
using System.Runtime.InteropServices;
using CWGenericBase;
using Jigfdt.Fdt100;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.Communication;
using SELBERO.DTM.Functions;

namespace SELBERO.DTM.Dtm
{
	/// <summary>
	/// The FDT side of a device DTM: answers the frame's calls with its business object and
	/// communication module.
	/// </summary>
	[ComVisible(true)]
	public abstract class DeviceDTM : CWBaseDTM, IDtm, IDtmOnline, IDtmOnlineParameter, IDtmParameter, IDtmDocumentation, IDtmActiveXInformation, IPersistXML
	{
		protected DeviceDTM()
		{
		}

		protected bool InitializeComponents(DeviceComm comm, BaseBo bo)
		{
			return SetModules(comm, bo);
		}

		/// <summary>
		/// Hides the base property with a cast to BaseBo; like Comm's cast to DeviceComm, it throws
		/// InvalidCastException when the base holds a module of another type, so the modules given
		/// to the base must be of these types.
		/// </summary>
		public new BaseBo BOModule
		{
			get { return (BaseBo)base.BOModule; }
		}

		DeviceComm Comm
		{
			get { return (DeviceComm)CommModule; }
		}

		#region Hooks of the protocol layer
		/// <summary>The bus address block the frame gets with the parameters; "" for none.</summary>
		public virtual string GetUserDefinedBusAddressInfo()
		{
			return "";
		}

		/// <summary>Fills in what the frame reads with GetParameters.</summary>
		protected virtual bool CalculateParameters(ref ParameterInfo ParameterInfo)
		{
			return true;
		}

		protected virtual string HandleIDtmInformation2_GetDeviceIdentificationInformation(string request, string protocolId)
		{
			return "";
		}

		protected virtual bool HandleIDtmParameter_SetParameters(string parameterPath, string FdtXmlDocument)
		{
			return true;
		}

		public string GetDeviceIdentificationInformation(string request, string protocolId)
		{
			return HandleIDtmInformation2_GetDeviceIdentificationInformation(request, protocolId);
		}
		#endregion

		#region IDtm
		public bool InitNew(string deviceType)
		{
			if (!BOModule.InitNew(deviceType))
			{
				return false;
			}
			// Name and parameters are taken only after the business object accepts deviceType; on
			// false both keep their old values.
			DtmDeviceName = deviceType;
			Parameter = BOModule.GetDtmParameter();
			return true;
		}

		public string GetInformation(string request)
		{
			// request is not passed on, so the answer does not depend on it.
			return BOModule.GetDtmInformation();
		}

		public string GetFunctions(string operationPhase)
		{
			return BOModule.GetFunctions();
		}

		public bool InvokeFunctionRequest(string invokeId, string functionCall)
		{
			BaseFunction function = BOModule.GetFunction(functionCall);
			// An unknown function call gives null and so false; BaseFunction.Invoke also returns
			// false unless a subclass overrides it, as ActionShowHelp does.
			return function != null && function.Invoke();
		}

		/// <summary>
		/// The explicit interface member sends the frame's call to the overridable method below, so
		/// an override in a subclass also serves the frame.
		/// </summary>
		bool IDtm.PrepareToReleaseCommunication()
		{
			return PrepareToReleaseCommunication();
		}

		/// <summary>Goes offline first; the frame is told when the channel may be released.</summary>
		protected override bool PrepareToReleaseCommunication()
		{
			// The || stops at the first true: the base method runs only when Disconnect(true)
			// returns false.
			return Comm.Disconnect(true) || base.PrepareToReleaseCommunication();
		}
		#endregion

		#region IDtmOnline, IDtmOnlineParameter
		public bool Connect()
		{
			return Comm.ConnectRequest();
		}

		public bool Disconnect()
		{
			return Comm.DisconnectRequest();
		}

		public bool UploadRequest(string parameterPath)
		{
			return BOModule.Upload();
		}

		public bool DownloadRequest(string parameterPath)
		{
			return BOModule.Download();
		}
		#endregion

		#region IDtmParameter
		public string GetParameters(string parameterPath)
		{
			ParameterInfo info = new ParameterInfo();
			// The hook's result is not checked; with UseUserDefinedBus false the answer carries an
			// empty BusInformation element.
			CalculateParameters(ref info);
			return "<FDT xmlns=\"x-schema:DTMParameterSchema.xml\" xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\"><DtmDevice><BusInformation>"
				+ (info.UseUserDefinedBus ? "<UserDefinedBus>" + info.UserDefinedBus + "</UserDefinedBus>" : "")
				+ "</BusInformation></DtmDevice></FDT>";
		}

		public bool SetParameters(string parameterPath, string xmlDocument)
		{
			return HandleIDtmParameter_SetParameters(parameterPath, xmlDocument);
		}
		#endregion

		#region IDtmDocumentation, IDtmActiveXInformation, IPersistXML
		public string GetDocumentation(string functionCall)
		{
			return BOModule.GetDocumentation(functionCall);
		}

		public string GetActiveXGuiInformation(string functionCall)
		{
			BaseFunction function = BOModule.GetFunction(functionCall);
			// Actions have a null GuiProgId and get "", as an unknown function call does; a
			// GuiProgId of "A.B" yields an ActiveXInformation element with progId="A.B".
			return function == null || function.GuiProgId == null ? ""
				: "<FDT xmlns=\"x-schema:DTMActiveXInformationSchema.xml\"><ActiveXInformation progId=\"" + function.GuiProgId + "\"/></FDT>";
		}

		public bool Save(string storagePath)
		{
			return BOModule.SaveDataset(storagePath);
		}

		public bool Load(string storagePath)
		{
			return BOModule.LoadDataset(storagePath);
		}
		#endregion
	}
}
