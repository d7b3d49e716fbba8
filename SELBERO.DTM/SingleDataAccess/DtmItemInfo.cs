/*
 * Describes one device variable offered through single data access and writes it as FDT XML.
 * AddXmlInfo writes the variable's metadata. AddXmlItem reads the current value from the business
 * object by dataset and variable id and writes it through the static AddXmlFragment, which frames
 * any FDTDataTypeBase node with id, time stamp and quality. AddXmlError uses the same frame with
 * bad quality and an error node.
 */
using System;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.SingleDataAccess.Data;

namespace SELBERO.DTM.SingleDataAccess
{
    public class DtmItemInfo
    {
        private int m_VarId;
        private string m_Id;
        private string m_Name;
        private enumFDTDataType m_DataType;
        private enumFDTItemType m_ItemType;
        /// <summary>
        /// Defaults are kind others, readable and not writable; callers change them through the
        /// setters before writing XML.
        /// </summary>
        private enumFDTItemKind m_ItemKind = enumFDTItemKind.Type_others;
        private string m_Label;
        private bool m_ReadAccess = true;
        private bool m_WriteAccess;
        private string m_ApplicationDomain;
        private string m_SemanticId;
        private CWBaseDefinitions.DATASET m_Dataset;

        public DtmItemInfo(int varid, CWBaseDefinitions.DATASET dataset, string name, enumFDTDataType datatype, enumFDTItemType itemtype, string label = null, string semanticid = null, string applicationdomain = null)
        {
            m_VarId = varid;
            m_Dataset = dataset;
            // The XML id is the decimal text of varid, so 42 becomes "42".
            m_Id = varid.ToString();
            m_Name = name;
            m_DataType = datatype;
            m_ItemType = itemtype;
            m_Label = label;
            m_SemanticId = semanticid;
            m_ApplicationDomain = applicationdomain;
        }

        public CWBaseDefinitions.DATASET Dataset
        {
            get { return m_Dataset; }
        }

        public enumFDTDataType DataType
        {
            get { return m_DataType; }
        }

        public enumFDTItemKind ItemKind
        {
            get { return m_ItemKind; }
            set { m_ItemKind = value; }
        }

        public int VarId
        {
            get { return m_VarId; }
        }

        public bool ReadAccess
        {
            get { return m_ReadAccess; }
            set { m_ReadAccess = value; }
        }

        public bool WriteAccess
        {
            get { return m_WriteAccess; }
            set { m_WriteAccess = value; }
        }

        public static void AddXmlFragment(System.Xml.XmlWriter xw, string id, enumFDTQualityBits quality, FDTDataTypeBase dataitem)
        {
            xw.WriteStartElement("DtmItem");
            xw.WriteAttributeString("id", "x-schema:FDTDataTypesSchema.xml", id);

            xw.WriteStartElement("TimeStamp");
            // The time stamp is the local time of writing, in the pattern yyyy-MM-ddTHH:mm:ss with
            // no time zone.
            xw.WriteAttributeString("time", "x-schema:FDTDataTypesSchema.xml", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"));
            xw.WriteEndElement();

            xw.WriteStartElement("Quality");
            // Quality names lose their Type_ prefix, so Type_good is written as good.
            xw.WriteAttributeString("qualityBits", quality.ToString().Substring("Type_".Length));
            xw.WriteEndElement();

            // The payload node writes inside the DtmItem element, after time stamp and quality.
            dataitem.AddXmlFragment(xw);

            xw.WriteEndElement();
        }

        public static void AddXmlError(System.Xml.XmlWriter xw, string id, enumFDTItemErrorDescription errordesc, string description = null)
        {
            // An error item is a DtmItem with bad quality whose payload is ItemError wrapping the
            // error description.
            AddXmlFragment(xw, id, enumFDTQualityBits.Type_bad, new FDTDataTypeItemError(new FDTDataTypeItemErrorDescription(errordesc, description)));
        }

        public void AddXmlInfo(System.Xml.XmlWriter xw)
        {
            xw.WriteStartElement("DtmItemInfo");
            xw.WriteAttributeString("id", "x-schema:FDTDataTypesSchema.xml", m_Id);
            xw.WriteAttributeString("name", "x-schema:FDTDataTypesSchema.xml", m_Name);
            xw.WriteAttributeString("dataType", "x-schema:FDTDataTypesSchema.xml", m_DataType.ToString().Substring("Type_".Length));
            xw.WriteAttributeString("itemType", m_ItemType.ToString().Substring("Type_".Length));
            // The access flags are written as 1 or 0.
            xw.WriteAttributeString("readAccess", "x-schema:FDTDataTypesSchema.xml", m_ReadAccess ? "1" : "0");
            xw.WriteAttributeString("writeAccess", "x-schema:FDTDataTypesSchema.xml", m_WriteAccess ? "1" : "0");

            // The label attribute is left out when the label is null or empty.
            if (string.IsNullOrEmpty(m_Label) == false)
            {
                xw.WriteAttributeString("label", m_Label);
            }

            // Semantic information is written only when both the application domain and the
            // semantic id are set; one alone is dropped.
            if (string.IsNullOrEmpty(m_ApplicationDomain) == false && string.IsNullOrEmpty(m_SemanticId) == false)
            {
                xw.WriteStartElement("SemanticInformation", "x-schema:FDTDataTypesSchema.xml");
                xw.WriteAttributeString("applicationDomain", m_ApplicationDomain);
                xw.WriteAttributeString("semanticId", m_SemanticId);
                xw.WriteEndElement();
            }

            xw.WriteStartElement("ItemKind");
            xw.WriteAttributeString("itemKind", m_ItemKind.ToString().Substring("Type_".Length));
            xw.WriteEndElement();

            xw.WriteEndElement();
        }

        public void AddXmlItem(System.Xml.XmlWriter xw, BaseBo bo)
        {
            // An item without read access reports a dtmSpecific error instead of reading the
            // business object.
            if (ReadAccess == true)
            {
                // The value is fetched by numeric id from this item's dataset and wrapped with
                // this info, so the Variant element can report the declared data type.
                var dataobject = bo.GetObject(this.Dataset, m_VarId);
                AddXmlFragment(xw, m_Id, enumFDTQualityBits.Type_good, new FDTDataTypeVariant(this, dataobject));
            }
            else
            {
                AddXmlError(xw, m_Id, enumFDTItemErrorDescription.Type_dtmSpecific, "No read access");
            }

            xw.WriteStartElement("DtmItem");
            xw.WriteAttributeString("id", "x-schema:FDTDataTypesSchema.xml", m_Id);

            xw.WriteStartElement("Quality");
            xw.WriteAttributeString("qualityBits", "good");
            xw.WriteEndElement();

            xw.WriteEndElement();
        }
    }
}
