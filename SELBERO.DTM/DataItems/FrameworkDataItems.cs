using System;
using System.IO;
using System.Runtime.InteropServices;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.Functions;

namespace SELBERO.DTM.DataItems
{
	/// <summary>
	/// Variables the framework adds to every DTM for the buttons of its GUI container.
	/// </summary>
	public enum enumFrameworkVariable
	{
		ButtonUpload = 1001,
		ButtonDownload,
		ButtonDefault,
	}

	/// <summary>
	/// A button that runs a job of the business object.
	/// </summary>
	[ComVisible(false)]
	public class DataItemAction : DataItem<int>
	{
		readonly Action m_Action;

		public DataItemAction(Enum id, Action action) : base(id)
		{
			m_Action = action;
		}

		public override void OnUIItemChanged()
		{
			base.OnUIItemChanged();
			m_Action();
		}
	}

	/// <summary>
	/// The path of the help start page in the DTM's language: Help\&lt;language&gt;\index.html in the
	/// data folder, the English one when the language has none.
	/// </summary>
	[ComVisible(false)]
	public class DataItemHelpFileName : DataItem<string>
	{
		readonly BaseBo m_Bo;

		public DataItemHelpFileName(Enum id, BaseBo bo) : base(id, "", false)
		{
			m_Bo = bo;
			bo.DTMModule.LanguageChanged += delegate { Update(); };
			Update();
		}

		void Update()
		{
			string file = Path.Combine(m_Bo.DataPath, "Help", m_Bo.DTMModule.Resource.Language, "index.html");
			Value = File.Exists(file) ? file : Path.Combine(m_Bo.DataPath, "Help", "en", "index.html");
		}
	}

	/// <summary>
	/// Button that opens the help file the help file variable names.
	/// </summary>
	[ComVisible(false)]
	public class DataItemHelp : DataItem<int>
	{
		readonly BaseBo m_Bo;
		readonly Enum m_HelpFileVariable;

		public DataItemHelp(Enum id, BaseBo bo, Enum helpfilevariable) : base(id)
		{
			m_Bo = bo;
			m_HelpFileVariable = helpfilevariable;
		}

		public override void OnUIItemChanged()
		{
			base.OnUIItemChanged();
			ActionShowHelp.OpenDocument(m_Bo.GetDataItem(m_HelpFileVariable).ValueString);
		}
	}

	/// <summary>
	/// Button "Save data": writes the stored variables (only the device's with deviceonly) to a file the user chooses.
	/// </summary>
	[ComVisible(false)]
	public class DataItemExportData : DataItem<int>
	{
		readonly BaseBo m_Bo;
		readonly bool m_DeviceOnly;

		public DataItemExportData(Enum id, BaseBo bo, bool deviceonly) : base(id)
		{
			m_Bo = bo;
			m_DeviceOnly = deviceonly;
		}

		public override void OnUIItemChanged()
		{
			base.OnUIItemChanged();
			string filename = ExportImportDeviceData.AskFileName(true);
			if (filename != null)
			{
				ExportImportDeviceData data = new ExportImportDeviceData(m_Bo);
				if (!data.ExportToFile(filename, m_DeviceOnly ? enumExportType.ExportDeviceData : enumExportType.ExportDataset, null))
				{
					m_Bo.ErrorMessage(data.LastWriteException.Message);
				}
			}
		}
	}

	/// <summary>
	/// Button "Load data": sets the stored variables from a file the user chooses.
	/// </summary>
	[ComVisible(false)]
	public class DataItemImportData : DataItem<int>
	{
		readonly BaseBo m_Bo;

		public DataItemImportData(Enum id, BaseBo bo) : base(id)
		{
			m_Bo = bo;
		}

		public override void OnUIItemChanged()
		{
			base.OnUIItemChanged();
			string filename = ExportImportDeviceData.AskFileName(false);
			if (filename != null && !m_Bo.LoadDatasetFile(filename))
			{
				m_Bo.ErrorMessage(m_Bo.GetLangStringMsg("MsgDataFileLoadError", filename));
			}
		}
	}

	/// <summary>
	/// Button "Print": shows the documentation of a function's print tree.
	/// </summary>
	[ComVisible(false)]
	public class DataItemPrint : DataItem<int>
	{
		readonly BaseBo m_Bo;
		readonly int m_FunctionId;

		public DataItemPrint(Enum id, BaseBo bo, int functionid) : base(id)
		{
			m_Bo = bo;
			m_FunctionId = functionid;
		}

		public override void OnUIItemChanged()
		{
			base.OnUIItemChanged();
			string file = Path.Combine(Path.GetTempPath(), m_Bo.DTMModule.DtmDeviceName + "_Documentation.xml");
			File.WriteAllText(file, m_Bo.DTMModule is Jigfdt.Fdt100.IDtmDocumentation
				? ((Jigfdt.Fdt100.IDtmDocumentation)m_Bo.DTMModule).GetDocumentation(BaseFunction.GetFunctionCall(m_FunctionId)) : "");
			ActionShowHelp.OpenDocument(file);
		}
	}

	/// <summary>
	/// Takes the user's choice of the connect data validation: "UPLOAD" reads the device's data,
	/// "DOWNLOAD" writes the DTM's, anything else goes offline.
	/// </summary>
	[ComVisible(false)]
	public class DataItemOnlineValidation : DataItem<string>
	{
		readonly BaseBo m_Bo;

		public DataItemOnlineValidation(Enum id, BaseBo bo) : base(id, "", false)
		{
			m_Bo = bo;
		}

		public override void OnUIItemChanged()
		{
			base.OnUIItemChanged();
			switch (Value)
			{
				case "UPLOAD":
					m_Bo.Upload();
					break;
				case "DOWNLOAD":
					m_Bo.Download();
					break;
				default:
					m_Bo.CommModule.DisconnectRequest();
					break;
			}
		}
	}
}
