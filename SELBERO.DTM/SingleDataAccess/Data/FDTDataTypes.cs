/*
 * Writes FDT data-type XML fragments through an XmlWriter. Each node class writes its own element
 * in AddXmlFragment; FDTDataTypeItemError wraps another node, such as an
 * FDTDataTypeItemErrorDescription, and FDTDataTypeVariant writes a value element chosen by the
 * data object's type. Enum values are written by name with the leading "Type_" cut off, so the
 * enums passed here must carry that prefix.
 */
using CWBaseDefinitions;
using CWGenericBase;
using System.Xml;
using System.Globalization;

namespace SELBERO.DTM.SingleDataAccess.Data
{
    public class FDTDataTypeItemErrorDescription : FDTDataTypeBase
    {
        public FDTDataTypeItemErrorDescription(enumFDTItemErrorDescription itemerrordescription, string descriptor = null)
        {
            ItemErrorDescription = itemerrordescription;
            Descriptor = descriptor;
        }

        public enumFDTItemErrorDescription ItemErrorDescription { get; private set; }

        public string Descriptor { get; private set; }

        public override void AddXmlFragment(XmlWriter xw)
        {
            xw.WriteStartElement("ItemErrorDescription");
            // The enum name loses its prefix, so Type_dtmSpecific is written as dtmSpecific.
            xw.WriteAttributeString("itemErrorDescription", ItemErrorDescription.ToString().Substring(CTYPE_PREFIX.Length));
            if (Descriptor != null)
            {
                // The descriptor is optional and is written only when given, in the data-types
                // namespace.
                xw.WriteAttributeString("descriptor", CNS_DATATYPES, Descriptor);
            }
            xw.WriteEndElement();
        }
    }

    public class FDTDataTypeItemError : FDTDataTypeBase
    {
        public FDTDataTypeItemError(FDTDataTypeBase childitem)
        {
            ChildItem = childitem;
        }

        public FDTDataTypeBase ChildItem { get; private set; }

        public override void AddXmlFragment(XmlWriter xw)
        {
            xw.WriteStartElement("ItemError");
            ChildItem.AddXmlFragment(xw);
            xw.WriteEndElement();
        }
    }

    public abstract class FDTDataTypeBase
    {
        /// <summary>
        /// Prefix cut from enum names before writing, and the namespace URI of the FDT data-types
        /// schema.
        /// </summary>
        public const string CTYPE_PREFIX = "Type_";
        public const string CNS_DATATYPES = "x-schema:FDTDataTypesSchema.xml";

        public abstract void AddXmlFragment(XmlWriter xw);
    }

    public class FDTDataTypeVariant : FDTDataTypeBase
    {
        public FDTDataTypeVariant(DtmItemInfo iteminfo, CWGenericDataType dataobject)
        {
            ItemInfo = iteminfo;
            DataObject = dataobject;
        }

        public DtmItemInfo ItemInfo { get; private set; }

        public CWGenericDataType DataObject { get; private set; }

        public override void AddXmlFragment(XmlWriter xw)
        {
            xw.WriteStartElement("Variant", CNS_DATATYPES); // Errata 1.3 namespace different
            // The dataType attribute comes from the item info, while the element below is chosen
            // by the data object's own DataType.
            xw.WriteAttributeString("dataType", ItemInfo.DataType.ToString().Substring(CTYPE_PREFIX.Length));
            switch (DataObject.DataType)
            {
            // Integer and enumeration-like types write the Int value as NumberData.
            case DATATYPES.FDT_TYPE_LONGLONG:
            case DATATYPES.FDT_TYPE_CLIP_OVERFLOW:
            case DATATYPES.DATATYPE_ORDERED:
            case DATATYPES.DATATYPE_SELECTED:
                xw.WriteStartElement("NumberData", CNS_DATATYPES); // Errata 1.3 namespace different
                xw.WriteAttributeString("number", DataObject.Int.ToString());
                xw.WriteEndElement();
                break;
            
            case DATATYPES.DATATYPE_REAL:
                xw.WriteStartElement("NumberData", CNS_DATATYPES); // Errata 1.3 namespace different
                // Reals use the invariant culture, so the number always has a '.' decimal
                // separator regardless of the system locale.
                xw.WriteAttributeString("number", DataObject.Float.ToString(CultureInfo.InvariantCulture));
                xw.WriteEndElement();
                break;
            
            default:
                // Every other type is written as text from Value.ToString().
                xw.WriteStartElement("StringData", CNS_DATATYPES); // Errata 1.3 namespace different
                xw.WriteAttributeString("string", DataObject.Value.ToString());
                xw.WriteEndElement();
                break;
            }
            xw.WriteEndElement();
        }
    }
}
