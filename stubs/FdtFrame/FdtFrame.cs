// Stands in for the FDT frame application: creates the DTM by its ProgId and does the frame's part of FDT.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Xml;
using Jigfdt.Fdt100;

namespace FdtFrameStub
{
	/// <summary>
	/// The frame object handed to the DTM: hosts one DTM, logs its events, answers its message boxes and
	/// passes its GUI requests on. The wrappers call the DTM through its FDT interfaces.
	/// </summary>
	public class FdtFrame : IFdtContainer, IDtmEvents, IFdtDialog, IFdtActiveX
	{
		#region Fields
		public const string DtmProgId = "PFMWC25MDtm.DtmMain";
		public const string SystemTag = "DTM1";

		int m_InvokeCount;
		#endregion

		#region Properties and events
		/// <summary>The DTM object, set by Start.</summary>
		public object Dtm { get; private set; }

		/// <summary>The channel given to the DTM by Start; none when null.</summary>
		public IFdtCommunication Channel { get; set; }

		/// <summary>Events, errors and message boxes of the DTM, one line each.</summary>
		public List<string> Log { get; } = new List<string>();

		/// <summary>True once the DTM has answered Release with OnPreparedToReleaseCommunication.</summary>
		public bool Released { get; private set; }

		/// <summary>Answers a message box: (type, buttons, text) -> "yes", "no" or "ok". Null: the default button.</summary>
		public Func<string, string, string, string> DialogHandler { get; set; }

		public event Action<string> Logged;

		/// <summary>The DTM asks for a modal GUI of the function call.</summary>
		public event Func<string, bool> DialogControlRequested;

		/// <summary>The DTM asks to close the GUI of the invoke id.</summary>
		public event Func<string, bool> CloseControlRequested;
		#endregion

		#region Start and release
		/// <summary>Creates the object of the class whose [ProgId] is progId (loaded assemblies, then the .dll files beside the exe).</summary>
		public object CreateDtm(string progId)
		{
			return Activator.CreateInstance(FindProgIdType(progId));
		}

		/// <summary>Creates a GUI control of the DTM by its ProgId.</summary>
		public object CreateControl(string progId)
		{
			return Activator.CreateInstance(FindProgIdType(progId));
		}

		/// <summary>Creates the DTM, gives it environment and label, InitNew and the channel. Throws when a step fails.</summary>
		public void Start(string deviceType)
		{
			Dtm = CreateDtm(DtmProgId);
			IDtm2 dtm2 = As<IDtm2>();
			Check(dtm2.Environment2(SystemTag, this, ""), "Environment2");
			Check(dtm2.SetSystemGuiLabel(deviceType), "SetSystemGuiLabel");
			Check(As<IDtm>().InitNew(deviceType), "InitNew");
			if (Channel != null)
			{
				Check(As<IDtm>().SetCommunication(Channel), "SetCommunication");
			}
		}

		/// <summary>Asks the DTM to end its communication; it answers with OnPreparedToReleaseCommunication.</summary>
		public bool Release()
		{
			return As<IDtm>().PrepareToReleaseCommunication();
		}
		#endregion

		#region DTM wrappers
		public string GetInformation()
		{
			return As<IDtm>().GetInformation("");
		}

		/// <summary>The visible functions of the DTM.</summary>
		public List<(int Id, string Name, string Type)> GetFunctions()
		{
			List<(int Id, string Name, string Type)> functions = new List<(int Id, string Name, string Type)>();
			foreach (XmlElement function in Parse(As<IDtm>().GetFunctions("")).SelectNodes("//*[local-name()='Function']"))
			{
				functions.Add((int.Parse(function.GetAttribute("id"), CultureInfo.InvariantCulture),
					function.GetAttribute("name"), function.GetAttribute("type")));
			}
			return functions;
		}

		/// <summary>The ProgId of the function's GUI control, or null for a function without GUI.</summary>
		public string GetGuiProgId(int functionId)
		{
			XmlElement info = Parse(As<IDtmActiveXInformation>().GetActiveXGuiInformation(FunctionCall(functionId)))
				.SelectSingleNode("//*[local-name()='ActiveXInformation']") as XmlElement;
			return info == null ? null : info.GetAttribute("progId");
		}

		/// <summary>Runs a function without GUI.</summary>
		public bool InvokeFunction(int functionId)
		{
			m_InvokeCount++;
			return As<IDtm>().InvokeFunctionRequest("Invoke" + m_InvokeCount, FunctionCall(functionId));
		}

		public string GetDeviceIdentification(string deviceName, string protocolId)
		{
			string request = "<FDT xmlns=\"x-schema:DTMDeviceTypeIdentSchema.xml\" xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\">"
				+ "<fdt:DtmDeviceType><fdt:VersionInformation name=\"" + SecurityElement.Escape(deviceName)
				+ "\"/></fdt:DtmDeviceType></FDT>";
			return As<IDtmInformation2>().GetDeviceIdentificationInformation(request, protocolId);
		}

		public string GetParameters()
		{
			return As<IDtmParameter>().GetParameters("");
		}

		public bool SetParameters(string xml)
		{
			return As<IDtmParameter>().SetParameters("", xml);
		}

		/// <summary>canNodeID of cop:NetworkManagement in the DTM's parameters; "" when it has none.</summary>
		public string GetNodeId()
		{
			XmlElement management = Parse(GetParameters()).SelectSingleNode("//*[local-name()='NetworkManagement']") as XmlElement;
			return management == null ? "" : management.GetAttribute("canNodeID");
		}

		/// <summary>Sets canNodeID of cop:NetworkManagement in the DTM's parameters; false when it has none.</summary>
		public bool SetNodeId(string nodeId)
		{
			XmlDocument parameters = Parse(GetParameters());
			XmlElement management = parameters.SelectSingleNode("//*[local-name()='NetworkManagement']") as XmlElement;
			if (management == null)
			{
				return false;
			}
			management.SetAttribute("canNodeID", nodeId);
			return SetParameters(parameters.OuterXml);
		}

		public string GetDocumentation(int functionId)
		{
			return As<IDtmDocumentation>().GetDocumentation(FunctionCall(functionId));
		}

		public bool Save(string folder)
		{
			return As<IPersistXML>().Save(folder);
		}

		public bool Load(string folder)
		{
			return As<IPersistXML>().Load(folder);
		}

		public bool Connect()
		{
			return As<IDtmOnline>().Connect();
		}

		public bool Disconnect()
		{
			return As<IDtmOnline>().Disconnect();
		}

		public bool Upload()
		{
			return As<IDtmOnlineParameter>().UploadRequest("");
		}

		public bool Download()
		{
			return As<IDtmOnlineParameter>().DownloadRequest("");
		}

		public bool SetLanguage(int lcid)
		{
			return As<IDtm>().SetLanguage(lcid);
		}

		/// <summary>The FDT function call XML of a function id.</summary>
		public static string FunctionCall(int functionId)
		{
			return "<FDT xmlns=\"x-schema:DTMFunctionCallSchema.xml\"><FunctionCall id=\"" + functionId + "\"/></FDT>";
		}

		/// <summary>The function id of an FDT function call XML.</summary>
		public static int GetFunctionId(string functionCall)
		{
			XmlElement call = (XmlElement)Parse(functionCall).SelectSingleNode("//*[local-name()='FunctionCall']");
			return int.Parse(call.GetAttribute("id"), CultureInfo.InvariantCulture);
		}
		#endregion

		#region IDtmEvents
		public void OnErrorMessage(string systemTag, string errorMessage)
		{
			AddLog("Error: " + errorMessage);
		}

		public void OnOnlineStateChanged(string systemTag, bool online)
		{
			AddLog("Online: " + online);
		}

		public void OnPreparedToReleaseCommunication(string systemTag)
		{
			AddLog("PreparedToReleaseCommunication");
			Released = true;
			AddLog("ReleaseCommunication: " + As<IDtm>().ReleaseCommunication());
		}
		#endregion

		#region IFdtDialog
		public string UserDialog(string systemTag, string userDialog)
		{
			XmlElement dialog = (XmlElement)Parse(userDialog).SelectSingleNode("//*[local-name()='UserDialog']");
			string type = dialog.GetAttribute("type");
			AddLog("Dialog " + type + ": " + dialog.InnerText);
			string button = DialogHandler == null ? dialog.GetAttribute("defaultButton")
				: DialogHandler(type, dialog.GetAttribute("buttons"), dialog.InnerText);
			AddLog("Dialog answer: " + button);
			return "<FDT xmlns=\"x-schema:FDTUserDialogSchema.xml\"><UserDialogResponse button=\"" + button + "\"/></FDT>";
		}
		#endregion

		#region IFdtActiveX
		public bool OpenDialogActiveXControlRequest(string systemTag, string functionCall)
		{
			AddLog("OpenDialogActiveXControlRequest: " + functionCall);
			Func<string, bool> handler = DialogControlRequested;
			return handler == null || handler(functionCall);
		}

		public bool CloseActiveXControlRequest(string invokeId)
		{
			AddLog("CloseActiveXControlRequest: " + invokeId);
			Func<string, bool> handler = CloseControlRequested;
			return handler == null || handler(invokeId);
		}
		#endregion

		#region Helpers
		/// <summary>Adds a line to Log and raises Logged (on the caller's thread).</summary>
		public void AddLog(string line)
		{
			lock (Log)
			{
				Log.Add(line);
			}
			Action<string> logged = Logged;
			if (logged != null)
			{
				logged(line);
			}
		}

		/// <summary>The DTM as one of its FDT interfaces.</summary>
		T As<T>() where T : class
		{
			T itf = Dtm as T;
			if (itf == null)
			{
				throw new InvalidOperationException(Dtm == null ? "The DTM is not started" : "The DTM does not implement " + typeof(T).Name);
			}
			return itf;
		}

		static void Check(bool ok, string step)
		{
			if (!ok)
			{
				throw new InvalidOperationException("The DTM's " + step + " returned false");
			}
		}

		/// <summary>An XML document; empty for an empty string.</summary>
		static XmlDocument Parse(string xml)
		{
			XmlDocument doc = new XmlDocument();
			if (!string.IsNullOrEmpty(xml))
			{
				doc.LoadXml(xml);
			}
			return doc;
		}

		/// <summary>The class with the [ProgId]: Mono has no COM activation, so it is found by reflection.</summary>
		static Type FindProgIdType(string progId)
		{
			Type type = FindProgIdType(progId, AppDomain.CurrentDomain.GetAssemblies());
			if (type == null)
			{
				List<Assembly> beside = new List<Assembly>();
				foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
				{
					try
					{
						beside.Add(Assembly.LoadFrom(file));
					}
					catch (BadImageFormatException)
					{
						// not a .NET assembly
					}
				}
				type = FindProgIdType(progId, beside);
			}
			if (type == null)
			{
				throw new InvalidOperationException("No class with ProgId " + progId + " found");
			}
			return type;
		}

		static Type FindProgIdType(string progId, IEnumerable<Assembly> assemblies)
		{
			foreach (Assembly assembly in assemblies)
			{
				if (assembly.IsDynamic || assembly.GlobalAssemblyCache)
				{
					continue;
				}
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException ex)
				{
					types = ex.Types;
				}
				foreach (Type type in types)
				{
					ProgIdAttribute attribute = type == null ? null
						: (ProgIdAttribute)Attribute.GetCustomAttribute(type, typeof(ProgIdAttribute), false);
					if (attribute != null && attribute.Value == progId)
					{
						return type;
					}
				}
			}
			return null;
		}
		#endregion
	}
}
