// Stand-in for the CodeWrights toolkit's DTM base (CWGenericBase.CWBaseDTM): the plumbing between a
// DTM and its frame - system tag and container, the business object and communication modules,
// events and message boxes sent to the frame, texts from the DTM's label file, components, tracing,
// the data folder and COM registration keys.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using CWBaseDefinitions;
using Jigfdt.Fdt100;
using Microsoft.Win32;

namespace CWGenericBase
{
	[ComVisible(true)]
	public abstract class CWBaseDTM
	{
		/// <summary>Component category under which the DTM classes are registered.</summary>
		public const string CCATID_DTM = "{036D1490-387B-11D4-86E1-00E0987270B9}";

		protected CWBaseDTM()
		{
			Tracer = new CWTracer(GetType().Name);
			Components = new CWComponents();
			Events = new CWEvents(this);
			Dialog = new CWDialog(this);
			Resource = new CWResource(DtmDataPath);
			DtmDeviceName = "";
		}

		public CWTracer Tracer { get; private set; }
		public CWComponents Components { get; private set; }
		public CWEvents Events { get; private set; }
		public CWDialog Dialog { get; private set; }
		public CWResource Resource { get; private set; }
		public CWBaseBO BOModule { get; private set; }
		public CWBaseCommModule CommModule { get; private set; }
		public string SystemTag { get; private set; }
		public string SystemGuiLabel { get; private set; }
		public IFdtContainer Container { get; private set; }
		public string DtmDeviceName { get; protected set; }
		/// <summary>Vendor and version data of the DTM; null until the DTM has set it.</summary>
		public CWDtmParameter Parameter { get; protected set; }

		/// <summary>Raised after the frame has set another language.</summary>
		public event EventHandler LanguageChanged;

		/// <summary>The "Data" folder beside the DTM's assembly.</summary>
		protected string DtmDataPath
		{
			get { return Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "Data"); }
		}

		protected bool SetModules(CWBaseCommModule comm, CWBaseBO bo)
		{
			if (comm == null || bo == null)
			{
				return false;
			}
			CommModule = comm;
			BOModule = bo;
			comm.DTMModule = this;
			bo.DTMModule = this;
			return true;
		}

		public bool Environment(string systemTag, IFdtContainer container)
		{
			SystemTag = systemTag;
			Container = container;
			return true;
		}

		public bool Environment2(string systemTag, IFdtContainer container, string frameInfo)
		{
			return Environment(systemTag, container);
		}

		public bool SetSystemGuiLabel(string systemGuiLabel)
		{
			SystemGuiLabel = systemGuiLabel;
			return true;
		}

		public bool SetCommunication(IFdtCommunication communication)
		{
			CommModule.Communication = communication;
			return true;
		}

		public virtual bool ReleaseCommunication()
		{
			CommModule.Communication = null;
			return true;
		}

		/// <summary>Takes the label file of the language (a Windows LCID) and tells the DTM's parts.</summary>
		public bool SetLanguage(int languageId)
		{
			Resource.Language = CultureInfo.GetCultureInfo(languageId).TwoLetterISOLanguageName;
			if (LanguageChanged != null)
			{
				LanguageChanged(this, EventArgs.Empty);
			}
			return true;
		}

		/// <summary>Ends the communication (going offline first) and tells the frame when it may release the channel.</summary>
		protected virtual bool PrepareToReleaseCommunication()
		{
			Events.OnPreparedToReleaseCommunication();
			return true;
		}

		/// <summary>Writes the keys of a DTM class under its class key (key as regasm passes it, e.g. HKEY_CLASSES_ROOT\CLSID\{...}).</summary>
		public static void RegisterAll(string key, string classid)
		{
			using (RegistryKey k = OpenClassKey(key, true))
			{
				k.CreateSubKey(@"Implemented Categories\" + CCATID_DTM).Close();
				k.SetValue("DTMClassId", "{" + classid + "}");
			}
		}

		public static void UnregisterAll(string key, string classid)
		{
			using (RegistryKey k = OpenClassKey(key, false))
			{
				if (k != null)
				{
					k.DeleteSubKeyTree("Implemented Categories", false);
					k.DeleteValue("DTMClassId", false);
				}
			}
		}

		/// <summary>Opens a key given with its hive name, e.g. HKEY_CLASSES_ROOT\CLSID\{...}.</summary>
		static RegistryKey OpenClassKey(string key, bool create)
		{
			int split = key.IndexOf('\\');
			string hive = key.Substring(0, split).ToUpperInvariant();
			RegistryKey root = hive == "HKEY_CURRENT_USER" ? Registry.CurrentUser
				: hive == "HKEY_LOCAL_MACHINE" ? Registry.LocalMachine : Registry.ClassesRoot;
			string path = key.Substring(split + 1);
			return create ? root.CreateSubKey(path) : root.OpenSubKey(path, true);
		}
	}

	public class CWDtmParameter
	{
		public string Vendor { get; set; }
		public string Version { get; set; }
		public DateTime Date { get; set; }
		public string Description { get; set; }
	}

	/// <summary>Named objects the DTM's parts share.</summary>
	public class CWComponents
	{
		readonly Dictionary<string, object> m_Components = new Dictionary<string, object>();

		public void AddComponent(string name, object component)
		{
			m_Components[name] = component;
		}

		public object GetComponent(string name)
		{
			object component;
			return m_Components.TryGetValue(name, out component) ? component : null;
		}
	}

	/// <summary>Events of the DTM, sent to the frame through its IDtmEvents.</summary>
	public class CWEvents
	{
		readonly CWBaseDTM m_Dtm;

		internal CWEvents(CWBaseDTM dtm)
		{
			m_Dtm = dtm;
		}

		IDtmEvents Frame
		{
			get { return m_Dtm.Container as IDtmEvents; }
		}

		public void OnErrorMessage(string message)
		{
			if (Frame != null)
			{
				Frame.OnErrorMessage(m_Dtm.SystemTag, message);
			}
		}

		public void OnOnlineStateChanged(bool online)
		{
			if (Frame != null)
			{
				Frame.OnOnlineStateChanged(m_Dtm.SystemTag, online);
			}
		}

		public void OnPreparedToReleaseCommunication()
		{
			if (Frame != null)
			{
				Frame.OnPreparedToReleaseCommunication(m_Dtm.SystemTag);
			}
		}
	}

	/// <summary>Message boxes shown by the frame (IFdtDialog.UserDialog). The text goes into the XML as given.</summary>
	public class CWDialog
	{
		static readonly string[] s_Types = { "information", "question", "error" };
		static readonly string[] s_Groups = { "ok", "yesNo" };
		static readonly string[] s_Buttons = { "ok", "yes", "no" };

		readonly CWBaseDTM m_Dtm;

		internal CWDialog(CWBaseDTM dtm)
		{
			m_Dtm = dtm;
		}

		/// <summary>Returns the pressed button, or the default button when the frame shows no dialogs.</summary>
		public MSGBOXBTN FdtMessageBox(string text, MSGBOXTYPE type, MSGBOXBTNGROUP buttons, MSGBOXBTN defaultbutton)
		{
			IFdtDialog frame = m_Dtm.Container as IFdtDialog;
			if (frame == null)
			{
				return defaultbutton;
			}
			string request = "<FDT xmlns=\"x-schema:FDTUserDialogSchema.xml\"><UserDialog type=\"" + s_Types[(int)type]
				+ "\" buttons=\"" + s_Groups[(int)buttons] + "\" defaultButton=\"" + s_Buttons[(int)defaultbutton] + "\">"
				+ text + "</UserDialog></FDT>";
			XmlSeeker answer = new XmlSeeker(frame.UserDialog(m_Dtm.SystemTag, request));
			XmlNode button = answer.SelectSingleNode("//x:UserDialogResponse/@button");
			int index = button == null ? -1 : Array.IndexOf(s_Buttons, button.Value);
			return index < 0 ? defaultbutton : (MSGBOXBTN)index;
		}
	}

	/// <summary>
	/// Texts of the DTM's label files in the data folder: Labels_&lt;language&gt;.xml over the English
	/// Labels_en.xml, whose texts stand where the language has none. Labels/Section/Label elements
	/// with Id, Text, ShortText and Description, and EnumItem children with Value and Text.
	/// </summary>
	public class CWResource
	{
		readonly string m_DataPath;
		string m_Language = "en";
		Dictionary<string, XmlElement> m_Labels;

		internal CWResource(string datapath)
		{
			m_DataPath = datapath;
		}

		public string Language
		{
			get { return m_Language; }
			set { m_Language = value; m_Labels = null; }
		}

		/// <summary>The label element, or null.</summary>
		public XmlElement GetLabelElement(string section, string id)
		{
			if (m_Labels == null)
			{
				m_Labels = new Dictionary<string, XmlElement>();
				foreach (string language in new[] { "en", m_Language })
				{
					string file = Path.Combine(m_DataPath, "Labels_" + language + ".xml");
					if (File.Exists(file))
					{
						XmlDocument doc = new XmlDocument();
						doc.Load(file);
						foreach (XmlElement label in doc.SelectNodes("/Labels/Section/Label"))
						{
							m_Labels[((XmlElement)label.ParentNode).GetAttribute("Name") + "/" + label.GetAttribute("Id")] = label;
						}
					}
				}
			}
			XmlElement element;
			return m_Labels.TryGetValue(section + "/" + id, out element) ? element : null;
		}

		/// <summary>The text of a label, or null.</summary>
		public string GetLabel(string section, string id)
		{
			XmlElement label = GetLabelElement(section, id);
			return label == null ? null : label.GetAttribute("Text");
		}

		public string GetResourceLabel(string varid)
		{
			return GetLabel("GLOBAL", varid) ?? varid;
		}

		public string GetResourceDescription(string varid)
		{
			XmlElement label = GetLabelElement("GLOBAL", varid);
			return label == null ? "" : label.GetAttribute("Description");
		}

		/// <summary>The text of one enum value, or null when the variable has none.</summary>
		public string GetResourceEnumItem(string varid, int value)
		{
			XmlElement label = GetLabelElement("GLOBAL", varid);
			XmlElement item = label == null ? null : label.SelectSingleNode("EnumItem[@Value='" + value + "']") as XmlElement;
			return item == null ? null : item.GetAttribute("Text");
		}
	}
}
