using System.Runtime.InteropServices;
using System.Xml;

namespace SELBERO.DTM.General
{
	/// <summary>
	/// XML document of the FDT frame. XPath queries use the prefix "x" for the namespace of the
	/// document element, "fdt" for the FDT data types and one optional extra prefix.
	/// </summary>
	[ComVisible(false)]
	public class XmlFdtDocument : XmlDocument
	{
		#region Fields

		readonly XmlNamespaceManager m_NamespaceManager;

		#endregion

		#region Constructors

		public XmlFdtDocument()
		{
			m_NamespaceManager = new XmlNamespaceManager(NameTable);
			m_NamespaceManager.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");
		}

		public XmlFdtDocument(string prefix, string namespaceUri)
			: this()
		{
			m_NamespaceManager.AddNamespace(prefix, namespaceUri);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Loads the document and maps "x" to the namespace of its document element.
		/// </summary>
		public override void LoadXml(string xml)
		{
			base.LoadXml(xml);
			m_NamespaceManager.AddNamespace("x", DocumentElement.NamespaceURI);
		}

		/// <summary>
		/// The first node matching xpath, resolved with the document's prefixes, or null.
		/// </summary>
		public new XmlNode SelectSingleNode(string xpath)
		{
			return SelectSingleNode(xpath, m_NamespaceManager);
		}

		/// <summary>
		/// The attribute value, or defaultvalue when the attribute is missing.
		/// </summary>
		public static string GetAttributeValue(XmlElement node, string name, string defaultvalue)
		{
			return node.HasAttribute(name) ? node.GetAttribute(name) : defaultvalue;
		}

		#endregion
	}
}
