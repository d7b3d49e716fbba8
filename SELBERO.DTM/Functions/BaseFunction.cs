using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.General;

namespace SELBERO.DTM.Functions
{
	public enum enumUIStandardType
	{
		DialogOrView,
	}

	public enum enumFunctionType
	{
		Standard,
		/// <summary>Opened by the DTM after connect when the device's data differ from the DTM's.</summary>
		ValidateFunction,
	}

	/// <summary>
	/// A function the DTM offers the frame: a GUI (named by its ProgId) or an action.
	/// </summary>
	[ComVisible(false)]
	public abstract class BaseFunction
	{
		protected BaseFunction(int functionid, string labelid, string guiprogid)
		{
			FunctionId = functionid;
			LabelId = labelid;
			GuiProgId = guiprogid;
			IsVisible = true;
		}

		public int FunctionId { get; private set; }
		/// <summary>Label id of the function's name.</summary>
		public string LabelId { get; private set; }
		/// <summary>ProgId of the function's GUI control; null for an action.</summary>
		public string GuiProgId { get; private set; }
		public bool IsVisible { get; set; }
		public enumFunctionType FunctionType { get; set; }

		internal abstract string TypeName { get; }

		/// <summary>Runs an action; GUI functions are opened by the frame.</summary>
		internal virtual bool Invoke()
		{
			return false;
		}

		/// <summary>The FDT function call of a function id.</summary>
		public static string GetFunctionCall(int functionid)
		{
			return "<FDT xmlns=\"x-schema:DTMFunctionCallSchema.xml\"><FunctionCall id=\"" + functionid + "\"/></FDT>";
		}

		public static int GetFunctionId(string functioncall)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(functioncall);
			return ToolFunctions.ToInt(((XmlElement)doc.DocumentElement.FirstChild).GetAttribute("id"));
		}
	}

	/// <summary>
	/// A standard FDT GUI function; PrintVariable names the print tree of its documentation.
	/// </summary>
	[ComVisible(false)]
	public class UIStandardFunction : BaseFunction
	{
		public UIStandardFunction(int functionid, string guiprogid, enumUIStandardType type)
			: base(functionid, type.ToString(), guiprogid)
		{
		}

		public Enum PrintVariable { get; set; }

		internal override string TypeName
		{
			get { return LabelId; }
		}
	}

	/// <summary>
	/// A GUI function of the device.
	/// </summary>
	[ComVisible(false)]
	public class UIUserFunction : BaseFunction
	{
		public UIUserFunction(int functionid, string guiprogid, Enum label)
			: base(functionid, label.ToString(), guiprogid)
		{
		}

		internal override string TypeName
		{
			get { return "User"; }
		}
	}

	/// <summary>
	/// An action that opens the DTM's help, whose file the help file variable names.
	/// </summary>
	[ComVisible(false)]
	public class ActionShowHelp : BaseFunction
	{
		readonly BaseBo m_Bo;
		readonly Enum m_HelpFileVariable;

		public ActionShowHelp(int functionid, BaseBo bo, Enum label, Enum helpfilevariable)
			: base(functionid, label.ToString(), null)
		{
			m_Bo = bo;
			m_HelpFileVariable = helpfilevariable;
		}

		internal override string TypeName
		{
			get { return "Action"; }
		}

		internal override bool Invoke()
		{
			return OpenDocument(m_Bo.GetDataItem(m_HelpFileVariable).ValueString);
		}

		/// <summary>Opens a file (as a file URI) or web address with the program the system has for it.</summary>
		public static bool OpenDocument(string document)
		{
			try
			{
				Process.Start(File.Exists(document) ? new Uri(document).AbsoluteUri : document);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
