using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;
using CWGenericBase;
using SELBERO.DTM.General;

namespace SELBERO.BaseUI.Classes
{
	/// <summary>
	/// Texts of the DTM's label file for the GUI, in the DTM's current language: labels, short
	/// labels, enumeration texts, and the "#Name#" placeholders of designer texts.
	/// </summary>
	[ComVisible(false)]
	public class DianavLocalisation
	{
		const string CSECTION = "GLOBAL";

		readonly CWResource m_Resource;

		public DianavLocalisation(CWResource resource)
		{
			m_Resource = resource;
		}

		/// <summary>The label of an id; the id when it has none.</summary>
		public string GetLabel(string labelid, string languageid)
		{
			return m_Resource.GetLabel(CSECTION, labelid) ?? labelid;
		}

		public string GetLabel(string labelid, string languageid, string defaulttext, string section)
		{
			return m_Resource.GetLabel(section, labelid) ?? defaulttext;
		}

		/// <summary>The short label, else the label.</summary>
		public string GetShortLabel(string labelid)
		{
			XmlElement label = m_Resource.GetLabelElement(CSECTION, labelid);
			return label != null && label.HasAttribute("ShortText") ? label.GetAttribute("ShortText") : GetLabel(labelid, "");
		}

		public List<EnumItem> GetEnumItems(string labelid)
		{
			List<EnumItem> items = new List<EnumItem>();
			XmlElement label = m_Resource.GetLabelElement(CSECTION, labelid);
			if (label != null)
			{
				foreach (XmlElement item in label.SelectNodes("EnumItem"))
				{
					items.Add(new EnumItem(ToolFunctions.ToInt(item.GetAttribute("Value")), item.GetAttribute("Text")));
				}
			}
			return items;
		}

		/// <summary>A designer text "#Name#" becomes the label of Name; other texts stay.</summary>
		public string Translate(string text)
		{
			if (text != null && text.Length > 2 && text.StartsWith("#") && text.EndsWith("#"))
			{
				string id = text.Substring(1, text.Length - 2);
				return m_Resource.GetLabel(CSECTION, id) ?? id;
			}
			return text;
		}
	}
}
