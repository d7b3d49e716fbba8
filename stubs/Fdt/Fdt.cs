// Stand-in for the FDT 1.2 COM interop assembly (Jigfdt.Fdt100): only the interfaces that the DTM
// and the frame stand-in call on each other, with the members they use. All data crosses them as
// FDT XML strings, as in FDT.
namespace Jigfdt.Fdt100
{
	/// <summary>The DTM object, called by the frame.</summary>
	public interface IDtm
	{
		bool Environment(string systemTag, IFdtContainer container);
		bool InitNew(string deviceType);
		bool SetCommunication(IFdtCommunication communication);
		bool ReleaseCommunication();
		/// <summary>The DTM ends its communication and calls IDtmEvents.OnPreparedToReleaseCommunication when done.</summary>
		bool PrepareToReleaseCommunication();
		string GetInformation(string request);
		string GetFunctions(string operationPhase);
		bool InvokeFunctionRequest(string invokeId, string functionCall);
		bool SetLanguage(int languageId);
	}

	public interface IDtm2
	{
		bool Environment2(string systemTag, IFdtContainer container, string frameInfo);
		bool SetSystemGuiLabel(string systemGuiLabel);
	}

	public interface IDtmInformation2
	{
		string GetDeviceIdentificationInformation(string request, string protocolId);
	}

	public interface IDtmParameter
	{
		string GetParameters(string parameterPath);
		bool SetParameters(string parameterPath, string xmlDocument);
	}

	/// <summary>Going online and offline with the device.</summary>
	public interface IDtmOnline
	{
		bool Connect();
		bool Disconnect();
	}

	public interface IDtmOnlineParameter
	{
		bool UploadRequest(string parameterPath);
		bool DownloadRequest(string parameterPath);
	}

	public interface IDtmDocumentation
	{
		string GetDocumentation(string functionCall);
	}

	/// <summary>Names the GUI control (ProgId) of a function.</summary>
	public interface IDtmActiveXInformation
	{
		string GetActiveXGuiInformation(string functionCall);
	}

	/// <summary>The DTM data set, kept by the frame in its project storage folder.</summary>
	public interface IPersistXML
	{
		bool Save(string storagePath);
		bool Load(string storagePath);
	}

	/// <summary>A GUI control of the DTM, created by the frame from its ProgId.</summary>
	public interface IDtmActiveXControl
	{
		bool Init(string invokeId, string functionCall, IDtm dtm);
		bool PrepareToRelease();
	}

	/// <summary>The frame object handed to the DTM; it also implements the frame interfaces below.</summary>
	public interface IFdtContainer
	{
	}

	public interface IDtmEvents
	{
		void OnErrorMessage(string systemTag, string errorMessage);
		void OnOnlineStateChanged(string systemTag, bool online);
		void OnPreparedToReleaseCommunication(string systemTag);
	}

	public interface IFdtDialog
	{
		/// <summary>Shows a message box described by FDT UserDialog XML and returns the pressed button as XML.</summary>
		string UserDialog(string systemTag, string userDialog);
	}

	public interface IFdtActiveX
	{
		bool OpenDialogActiveXControlRequest(string systemTag, string functionCall);
		bool CloseActiveXControlRequest(string invokeId);
	}

	/// <summary>The communication channel the frame gives the DTM.</summary>
	public interface IFdtCommunication
	{
		bool ConnectRequest(IFdtCommunicationEvents callBack, string invokeId, string protocolId, string fieldbusFrame);
		bool DisconnectRequest(string invokeId, string fieldbusFrame);
		bool TransactionRequest(string invokeId, string fieldbusFrame);
	}

	/// <summary>Answers of the channel; a response may come later and on another thread.</summary>
	public interface IFdtCommunicationEvents
	{
		void OnConnectResponse(string invokeId, string response);
		void OnDisconnectResponse(string invokeId, string response);
		void OnTransactionResponse(string invokeId, string response);
	}
}
