using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Xml;
using CWBaseDefinitions;
using CWGenericBase;
using Jigfdt.Fdt100;
using SELBERO.DTM.Cmds;
using SELBERO.DTM.Communication;
using SELBERO.DTM.DataItems;
using SELBERO.DTM.DeviceDescription;
using SELBERO.DTM.Functions;
using SELBERO.DTM.General;
using SELBERO.DTM.Printing;
using SELBERO.DTM.Validation;
using SELBERO.DTM.Workflow;

namespace SELBERO.DTM.BusinessObject
{
	/// <summary>
	/// The business object of a device DTM: its functions, data items, commands, cyclic readers,
	/// validation rules and print tree, and the jobs that run on them (upload, download, online
	/// writes, connect data validation, persistence).
	/// </summary>
	[ComVisible(false)]
	public abstract class BaseBo : CWBaseBO, ITransactionCallback
	{
		#region Members
		const string CVALIDATIONFILE = "Validation.xml";

		readonly string m_DataPath;
		readonly bool m_SupportOnlineVariables;
		readonly bool m_OnlineDirectWrite;
		readonly CWTracer m_Tracer;
		readonly List<DataItem> m_DataItemList = new List<DataItem>();
		readonly Dictionary<int, DataItem> m_ItemsById = new Dictionary<int, DataItem>();
		readonly Dictionary<string, DataItem> m_ItemsByName = new Dictionary<string, DataItem>();
		readonly List<BaseCmd> m_CmdList = new List<BaseCmd>();
		readonly Dictionary<string, BaseCmd> m_CmdsByKey = new Dictionary<string, BaseCmd>();
		readonly List<BaseFunction> m_Functions = new List<BaseFunction>();
		readonly List<CyclicCmdReader> m_CyclicReaders = new List<CyclicCmdReader>();
		readonly List<PrintRootMenu> m_PrintMenus = new List<PrintRootMenu>();
		readonly Dictionary<string, ValidationParameter> m_ValidationParameters = new Dictionary<string, ValidationParameter>();
		DeviceDescriptorList m_DeviceDescriptorList;
		int m_ValidateVarId;
		int m_LastValidationFailVarId;
		TransactionBlock m_CompareBlock;
		Action m_AfterConnect;
		#endregion

		#region Constructor
		protected BaseBo(string datapath, bool supportonlinevariables, bool onlinedirectwrite)
		{
			m_DataPath = datapath;
			m_SupportOnlineVariables = supportonlinevariables;
			m_OnlineDirectWrite = onlinedirectwrite;
			m_Tracer = new CWTracer(GetType().Name);
		}
		#endregion

		#region DTM information (set by the device)
		protected abstract string DtmDescription { get; }
		protected abstract string DtmName { get; }
		protected abstract string DtmVendorName { get; }
		protected abstract string DtmMainVersion { get; }
		protected abstract string DtmVersion { get; }
		protected abstract DateTime DtmVersionDate { get; }
		protected abstract IList<DeviceBusCategory> DtmBusCategoryList { get; }

		/// <summary>Registers the functions, data items, commands, readers and print tree of the device.</summary>
		protected abstract void OnInitializeDataset(DeviceDescriptor devdesc);
		#endregion

		#region Properties
		public string DataPath
		{
			get { return m_DataPath; }
		}

		public bool SupportOnlineVariables
		{
			get { return m_SupportOnlineVariables; }
		}

		protected internal CWTracer Tracer
		{
			get { return m_Tracer; }
		}

		public DeviceComm CommModule
		{
			get { return DTMModule.CommModule as DeviceComm; }
		}

		/// <summary>Connected to a validated device.</summary>
		public bool IsOnline
		{
			get { return CommModule != null && CommModule.IsConnected; }
		}

		public DeviceDescriptor DeviceDescriptor { get; private set; }

		public DeviceDescriptorList DeviceDescriptorList
		{
			get
			{
				if (m_DeviceDescriptorList == null)
				{
					m_DeviceDescriptorList = GetDeviceDescriptorList();
				}
				return m_DeviceDescriptorList;
			}
		}

		public IList<DataItem> DataItemList
		{
			get { return m_DataItemList; }
		}

		public IList<BaseFunction> Functions
		{
			get { return m_Functions; }
		}

		/// <summary>Raised after the DTM went online or offline.</summary>
		public event EventHandler OnlineStateChanged;
		#endregion

		#region Initialization
		/// <summary>Builds the data set for a device type of the device description.</summary>
		public bool InitNew(string devicetype)
		{
			DeviceDescriptor = DeviceDescriptorList.GetDescriptionByName(devicetype);
			if (DeviceDescriptor == null)
			{
				return false;
			}
			AddDataItem(new DataItemAction(enumFrameworkVariable.ButtonUpload, delegate { Upload(); }));
			AddDataItem(new DataItemAction(enumFrameworkVariable.ButtonDownload, delegate { Download(); }));
			AddDataItem(new DataItemAction(enumFrameworkVariable.ButtonDefault, ResetStoredValuesToDefault));
			OnInitializeDataset(DeviceDescriptor);
			SetInitialDefaultValues(DeviceDescriptor);
			LoadValidationRules();
			NotifyAll();
			DTMModule.LanguageChanged += delegate { OnLanguageChanged(); };
			return true;
		}

		protected abstract DeviceDescriptorList GetDeviceDescriptorList();

		/// <summary>Sets the defaults the device description gives; the data items bring their own.</summary>
		protected virtual void SetInitialDefaultValues(DeviceDescriptor devdesc)
		{
		}

		/// <summary>Lets every item react to its initial or loaded value.</summary>
		void NotifyAll()
		{
			foreach (DataItem item in m_DataItemList.ToArray())
			{
				item.OnItemChanged(true);
			}
		}

		/// <summary>Called after the frame has changed the language.</summary>
		protected virtual void OnLanguageChanged()
		{
		}

		/// <summary>The vendor and version data of the DTM for the frame.</summary>
		public CWDtmParameter GetDtmParameter()
		{
			return new CWDtmParameter { Vendor = DtmVendorName, Version = DtmVersion, Date = DtmVersionDate, Description = DtmDescription };
		}
		#endregion

		#region Registration
		public void AddFunction(BaseFunction function)
		{
			m_Functions.Add(function);
		}

		public void AddDataItem(DataItem item)
		{
			item.Bo = this;
			m_DataItemList.Add(item);
			m_ItemsById[item.Id] = item;
			m_ItemsByName[item.Name] = item;
		}

		/// <summary>Names the items that receive the variable being validated and the last one that failed.</summary>
		public void SetValidationVariables(int validatevarid, int lastvalidationfailvarid)
		{
			m_ValidateVarId = validatevarid;
			m_LastValidationFailVarId = lastvalidationfailvarid;
		}

		/// <summary>
		/// Registers a command: written at once when its item changes online, written by a download,
		/// read by an upload; commands of one group are written together in the order they are added.
		/// </summary>
		public void AddCmd(BaseCmd cmd, bool directwrite, bool download, bool upload, bool reserved, string group = null)
		{
			cmd.DirectWrite = directwrite;
			cmd.Download = download;
			cmd.Upload = upload;
			cmd.Group = group;
			m_CmdList.Add(cmd);
			if (!m_CmdsByKey.ContainsKey(cmd.Hashkey))
			{
				m_CmdsByKey.Add(cmd.Hashkey, cmd);
			}
		}

		public void AddCyclicDataReader(CyclicCmdReader reader)
		{
			m_CyclicReaders.Add(reader);
		}

		public void AddPrintMenu(PrintRootMenu root)
		{
			m_PrintMenus.Add(root);
		}
		#endregion

		#region Data access
		public DataItem GetDataItem(Enum id)
		{
			return GetDataItem(Convert.ToInt32(id));
		}

		public DataItem GetDataItem(int id)
		{
			DataItem item;
			return m_ItemsById.TryGetValue(id, out item) ? item : null;
		}

		public DataItem GetDataItem(string name)
		{
			DataItem item;
			return name != null && m_ItemsByName.TryGetValue(name, out item) ? item : null;
		}

		public DataItem<T> GetDataItem<T>(Enum id)
		{
			return GetDataItem(id) as DataItem<T>;
		}

		public DataItem<T> GetDataItem<T>(string name)
		{
			return GetDataItem(name) as DataItem<T>;
		}

		/// <summary>The item that has the extension role, or null.</summary>
		public DataItem GetExtensionVar(enumExtensionVariable extension)
		{
			return m_DataItemList.FirstOrDefault(item => (item.ExtensionVariable & extension) != 0);
		}

		/// <summary>The first command registered for the var id, or null.</summary>
		public BaseCmd GetCmd(int varid)
		{
			return m_CmdList.FirstOrDefault(cmd => cmd.VarList.Contains(varid));
		}

		public BaseCmd GetCmd(string hashkey)
		{
			BaseCmd cmd;
			return m_CmdsByKey.TryGetValue(hashkey, out cmd) ? cmd : null;
		}

		public override int GetIdByName(DATASET dataset, string name)
		{
			DataItem item = GetDataItem(name);
			return item == null ? 0 : item.Id;
		}

		public override CWGenericDataType GetObject(DATASET dataset, int id)
		{
			DataItem item = GetDataItem(id);
			return item == null ? null : item.GetObject(dataset);
		}
		#endregion

		#region Validation
		void LoadValidationRules()
		{
			string file = Path.Combine(m_DataPath, CVALIDATIONFILE);
			if (!File.Exists(file))
			{
				return;
			}
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			foreach (XmlElement parameter in doc.SelectNodes("/Validation/Parameter"))
			{
				string name = parameter.GetAttribute("Name");
				ValidationParameter validationparameter = GetValidationParameter(name);
				foreach (XmlNode element in parameter.ChildNodes)
				{
					ValidationRule rule = element is XmlElement ? GetValidationRule(name, (XmlElement)element) : null;
					if (rule != null)
					{
						validationparameter.Rules.Add(rule);
					}
				}
			}
		}

		ValidationParameter GetValidationParameter(string name)
		{
			ValidationParameter parameter;
			if (!m_ValidationParameters.TryGetValue(name, out parameter))
			{
				parameter = new ValidationParameter(name);
				m_ValidationParameters.Add(name, parameter);
			}
			return parameter;
		}

		/// <summary>Makes the rule an element of the validation file describes for the variable name.</summary>
		public virtual ValidationRule GetValidationRule(string name, XmlElement element)
		{
			switch (element.Name)
			{
				case "RANGE":
					return new ValidationRuleRange(DTMModule, GetValidationParameter(name), element);
				case "STRINGLIST":
					return new ValidationRuleStringList(element);
			}
			return null;
		}

		/// <summary>The values of a variable used as limits when validating varname.</summary>
		public virtual List<object> GetValidationValue(string varname, string validationvarname)
		{
			List<object> values = new List<object>();
			DataItem item = GetDataItem(validationvarname);
			if (item != null)
			{
				values.Add(item.ValueObject);
			}
			return values;
		}

		/// <summary>
		/// Checks a new value of an item against its rules. A rule may change the value (clamp or
		/// format it); a refused value gives the rule's message.
		/// </summary>
		public bool ValidateValue(DataItem item, ref object value, out string message)
		{
			message = "";
			ValidationParameter parameter;
			SetText(m_ValidateVarId, item.Name);
			bool valid = true;
			if (m_ValidationParameters.TryGetValue(item.Name, out parameter))
			{
				foreach (ValidationRule rule in parameter.Rules)
				{
					object refused = value;
					if (!rule.Validate(ref value, null))
					{
						message = rule.GetMessage(DTMModule, parameter, refused, value);
						valid = false;
						break;
					}
				}
			}
			SetText(m_LastValidationFailVarId, valid ? "" : item.Name);
			return valid;
		}

		void SetText(int id, string text)
		{
			DataItem item = GetDataItem(id);
			if (item != null)
			{
				item.ValueObject = text;
			}
		}
		#endregion

		#region Texts and messages
		public string GetLangString(string key)
		{
			return DTMModule.Resource.GetResourceLabel(key);
		}

		public string GetLangString(string key, string defaulttext)
		{
			return DTMModule.Resource.GetLabel("GLOBAL", key) ?? defaulttext;
		}

		/// <summary>The message text with its {0} placeholder filled.</summary>
		public string GetLangStringMsg(string key, string parameter)
		{
			return ToolFunctions.GetLabel(DTMModule.Resource, "GLOBAL", key, key, parameter, false);
		}

		public void ErrorMessage(string text)
		{
			DTMModule.Events.OnErrorMessage(text);
		}

		/// <summary>Asks the frame to open the GUI of a function as a modal dialog.</summary>
		public void OpenModalDialog(int functionid)
		{
			IFdtActiveX frame = DTMModule.Container as IFdtActiveX;
			if (frame != null)
			{
				frame.OpenDialogActiveXControlRequest(DTMModule.SystemTag, BaseFunction.GetFunctionCall(functionid));
			}
		}

		/// <summary>Sets the stored values back to their defaults.</summary>
		void ResetStoredValuesToDefault()
		{
			foreach (DataItem item in m_DataItemList.Where(i => i.Persistent))
			{
				item.ResetToDefault();
			}
		}

		/// <summary>Sets every offline value back to its default and tells the user with the message.</summary>
		public void ResetAllValuesToDefault(string messagekey)
		{
			foreach (DataItem item in m_DataItemList)
			{
				item.ResetToDefault();
			}
			DTMModule.Dialog.FdtMessageBox(SecurityElement.Escape(GetLangStringMsg(messagekey, "")), MSGBOXTYPE.MT_INFORMATION, MSGBOXBTNGROUP.MBS_OK, MSGBOXBTN.MBB_OK);
		}
		#endregion

		#region Values written by the user
		/// <summary>
		/// Validates and writes a value the user entered, lets the item react, and writes it to the
		/// device at once when online. Returns the message of a refused value, else "".
		/// </summary>
		public string WriteUIValue(DataItem item, object value)
		{
			string message;
			object newvalue = value;
			if (!ValidateValue(item, ref newvalue, out message) && Equals(newvalue, value))
			{
				return message;
			}
			item.ValueObject = newvalue;
			item.OnUIItemChanged();
			if (IsOnline && m_OnlineDirectWrite && item.IsDeviceVariable)
			{
				BaseCmd cmd = GetCmd(item.Id);
				if (cmd != null && cmd.DirectWrite)
				{
					WriteCommands(new BaseTransactionBlock(TRANSACTION_TYPE.ONLINE_WRITE, enumBaseBlockType.DOWNLOAD),
						cmd.Group == null ? new List<BaseCmd> { cmd } : m_CmdList.Where(c => c.Group == cmd.Group && c.Download));
				}
			}
			return message;
		}
		#endregion

		#region Communication jobs
		/// <summary>Reads all uploadable objects into the DTM data; connects first when offline.</summary>
		public bool Upload()
		{
			return RunOnline(delegate
			{
				TransactionQueue queue = new TransactionQueue();
				foreach (BaseCmd cmd in m_CmdList.Where(c => c.Upload))
				{
					queue.Enqueue(cmd.GetReadTransaction(CommModule.CommunicationReference));
				}
				CommModule.TransactionRequest(new TransactionBlock(TRANSACTION_TYPE.UPLOAD), queue, this);
			});
		}

		/// <summary>Writes all downloadable objects from the DTM data; connects first when offline.</summary>
		public bool Download()
		{
			return RunOnline(delegate
			{
				WriteCommands(new TransactionBlock(TRANSACTION_TYPE.DOWNLOAD), m_CmdList.Where(c => c.Download));
			});
		}

		bool RunOnline(Action job)
		{
			if (IsOnline)
			{
				job();
				return true;
			}
			if (CommModule == null || !CommModule.IsOffline || !CommModule.Configuration.DirectConnect)
			{
				return false;
			}
			m_AfterConnect = job;
			return CommModule.ConnectRequest();
		}

		void WriteCommands(TransactionBlock block, IEnumerable<BaseCmd> cmds)
		{
			TransactionQueue queue = new TransactionQueue();
			foreach (BaseCmd cmd in cmds)
			{
				if (cmd.IsValidForDeviceWrite)
				{
					queue.Enqueue(cmd.GetWriteTransaction(CommModule.CommunicationReference, DATASET.DATASET_DEFAULT, null));
				}
			}
			CommModule.TransactionRequest(block, queue, this);
		}

		/// <summary>
		/// The device is connected and validated: start the readers, read the device's values into
		/// the online data, then run the pending job, or else check the DTM's data against them.
		/// </summary>
		internal void OnCommunicationConnected()
		{
			DTMModule.Events.OnOnlineStateChanged(true);
			RaiseOnlineStateChanged();
			m_CyclicReaders.ForEach(reader => reader.Start());
			TransactionQueue queue = new TransactionQueue();
			foreach (BaseCmd cmd in m_CmdList.Where(c => c.Upload))
			{
				TransactionInfo info = cmd.GetReadTransaction(CommModule.CommunicationReference);
				info.Type = TRANSACTION_TYPE.ONLINE_READ;
				queue.Enqueue(info);
			}
			m_CompareBlock = new TransactionBlock(TRANSACTION_TYPE.ONLINE_READ);
			CommModule.TransactionRequest(m_CompareBlock, queue, this);
		}

		internal void OnConnectFailed(string error)
		{
			m_AfterConnect = null;
			ErrorMessage(GetLangStringMsg("MsgCommunicatonDeviceNotFound", error));
		}

		/// <summary>The device is disconnected: stop the readers and reset the items.</summary>
		internal void OnCommunicationReleased()
		{
			m_AfterConnect = null;
			m_CyclicReaders.ForEach(reader => reader.Stop());
			foreach (DataItem item in m_DataItemList.ToArray())
			{
				item.OnCommunicationReleased();
			}
			DTMModule.Events.OnOnlineStateChanged(false);
			RaiseOnlineStateChanged();
		}

		void RaiseOnlineStateChanged()
		{
			if (OnlineStateChanged != null)
			{
				OnlineStateChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>After the connect read: when device values differ from the DTM's, the validate function lets the user choose.</summary>
		void CompareWithDevice()
		{
			bool differ = m_DataItemList.Any(item => item.IsDeviceVariable && GetCmd(item.Id) != null && GetCmd(item.Id).Upload
				&& !Equals(item.ValueObject, item.ValueObjectOnline));
			BaseFunction validate = m_Functions.FirstOrDefault(f => f.FunctionType == enumFunctionType.ValidateFunction);
			if (differ && validate != null)
			{
				OpenModalDialog(validate.FunctionId);
			}
		}

		public virtual void OnTransactionBlockStateChange(TransactionBlock TBlock, TBLOCK_STATE blockState)
		{
			if (TBlock == m_CompareBlock && blockState == TBLOCK_STATE.FINISHED)
			{
				Action job = m_AfterConnect;
				m_CompareBlock = null;
				m_AfterConnect = null;
				if (job != null)
				{
					job();
				}
				else
				{
					CompareWithDevice();
				}
			}
		}

		public virtual void OnTransactionResponse(BaseTransactionInfo TInfo)
		{
		}
		#endregion

		#region FDT documents
		/// <summary>DTM information for the frame.</summary>
		internal string GetDtmInformation()
		{
			StringBuilder xml = new StringBuilder("<FDT xmlns=\"x-schema:DTMInformationSchema.xml\" xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\">");
			xml.Append("<DtmInfo name=\"" + Escape(DtmName) + "\" vendor=\"" + Escape(DtmVendorName) + "\" version=\"" + Escape(DtmVersion)
				+ "\" mainVersion=\"" + Escape(DtmMainVersion) + "\" date=\"" + DtmVersionDate.ToString("yyyy-MM-dd")
				+ "\" description=\"" + Escape(DtmDescription) + "\"/><DtmDeviceTypes>");
			foreach (DeviceDescriptor device in DeviceDescriptorList.Devices)
			{
				xml.Append("<DtmDeviceType><fdt:VersionInformation name=\"" + Escape(device.DeviceName) + "\" vendor=\"" + Escape(DtmVendorName)
					+ "\" version=\"" + Escape(DtmVersion) + "\"/><SupportedBusCategories>");
				foreach (DeviceBusCategory category in DtmBusCategoryList)
				{
					xml.Append("<BusCategory busCategory=\"" + category.BusCategory + "\" busId=\"" + Escape(category.BusId) + "\"/>");
				}
				xml.Append("</SupportedBusCategories></DtmDeviceType>");
			}
			return xml.Append("</DtmDeviceTypes></FDT>").ToString();
		}

		/// <summary>The visible functions for the frame.</summary>
		internal string GetFunctions()
		{
			StringBuilder xml = new StringBuilder("<FDT xmlns=\"x-schema:DTMFunctionsSchema.xml\"><Functions>");
			foreach (BaseFunction function in m_Functions.Where(f => f.IsVisible))
			{
				xml.Append("<Function id=\"" + function.FunctionId + "\" name=\"" + Escape(GetLangString(function.LabelId))
					+ "\" type=\"" + function.TypeName + "\"/>");
			}
			return xml.Append("</Functions></FDT>").ToString();
		}

		internal BaseFunction GetFunction(string functioncall)
		{
			int id = BaseFunction.GetFunctionId(functioncall);
			return m_Functions.FirstOrDefault(f => f.FunctionId == id);
		}

		/// <summary>The documentation of a function: the print tree it names, else the first one.</summary>
		internal string GetDocumentation(string functioncall)
		{
			UIStandardFunction function = GetFunction(functioncall) as UIStandardFunction;
			string root = function != null && function.PrintVariable != null ? function.PrintVariable.ToString() : null;
			PrintRootMenu menu = m_PrintMenus.FirstOrDefault(m => m.VariableId == root) ?? m_PrintMenus.FirstOrDefault();
			return menu == null ? "" : menu.GetPrintXml(DTMModule);
		}

		static string Escape(string text)
		{
			return BaseFunctions.XmlEscapeString(text);
		}
		#endregion

		#region Persistence
		/// <summary>The data set file in a storage folder; its name carries the persistence file name items.</summary>
		public string GetPersistenceFile(string folder)
		{
			string name = DtmName;
			foreach (DataItem item in m_DataItemList.Where(i => (i.ExtensionVariable & enumExtensionVariable.PersistenceFileName) != 0))
			{
				name += "_" + item.ValueString;
			}
			return Path.Combine(folder, name + ".xml");
		}

		public bool SaveDataset(string folder)
		{
			return new ExportImportDeviceData(this).ExportToFile(GetPersistenceFile(folder), enumExportType.ExportDataset, null);
		}

		public bool LoadDataset(string folder)
		{
			return LoadDatasetFile(GetPersistenceFile(folder));
		}

		/// <summary>Sets the stored values of a data set file and lets the items react.</summary>
		public bool LoadDatasetFile(string filename)
		{
			if (!File.Exists(filename) || !new ExportImportDeviceData(this).ImportDataset(filename))
			{
				return false;
			}
			NotifyAll();
			return true;
		}
		#endregion
	}

	/// <summary>
	/// A bus category (protocol) the DTM supports.
	/// </summary>
	[ComVisible(false)]
	public class DeviceBusCategory
	{
		public DeviceBusCategory(string busCategoryGuid, string busId, enumCommunicationType commtype)
		{
			BusCategory = busCategoryGuid;
			BusId = busId;
			CommunicationType = commtype;
		}

		public string BusCategory { get; private set; }
		public string BusId { get; private set; }
		public enumCommunicationType CommunicationType { get; private set; }
	}
}
