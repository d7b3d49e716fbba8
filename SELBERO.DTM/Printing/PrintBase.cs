/*
 * Builds an XML documentation report from a tree of print nodes. A PrintRootMenu writes the FDT
 * document header and the device's version information, then asks each sub node for its fragment.
 * PrintMenu nodes wrap their children in a DocumentVariables element, and PrintVariable nodes
 * write one DocumentVariable with display text, descriptor and unit. The tree must be built with
 * AddSubNode before GetPrintXml is called. Every node reads its data through the DTM's BOModule
 * and its labels through dtm.Resource, so the text reflects their state at print time.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

using CWGenericBase;
using CWBaseDefinitions;

using SELBERO.DTM.General;

namespace SELBERO.DTM.Printing
{
	[ComVisible(false)]
    public abstract class PrintBase : BaseClass
	{
        enumPrintNodeType m_PrintNodeType;

		string m_VariableId			= "";
        string m_LabelVariableId	= "";
        bool m_UseHandlingForValidity;
        /// <summary>
        /// Dataset searched for the variable; only the constructor overload taking a dataset
        /// changes it from FDT_DS_DD.
        /// </summary>
        DATASET m_Dataset           = DATASET.FDT_DS_DD;

        internal PrintBase(CWTracer tracer, enumPrintNodeType printnodetype, string variableid, string labelvariableid = "", bool usehandlingforvalitiy = false)
            : base(tracer)
        {
            m_VariableId = variableid;
            // A null or empty label id falls back to the variable id, so the label is then looked
            // up under the variable's own resource entry.
            if (string.IsNullOrEmpty(labelvariableid) == true)
            {
                m_LabelVariableId = variableid;
            }
            else
            {
                m_LabelVariableId = labelvariableid;
            }

            m_PrintNodeType = printnodetype;
            m_UseHandlingForValidity = usehandlingforvalitiy;
		}

        internal PrintBase(CWTracer tracer, enumPrintNodeType printnodetype, string variableid, DATASET dataset, string labelvariableid = "", bool usehandlingforvalitiy = false)
            : this(tracer, printnodetype, variableid, labelvariableid, usehandlingforvalitiy)
        {
            // Set after the chained constructor has run, so it replaces the FDT_DS_DD default.
            m_Dataset = dataset;
        }

		/// <summary>
		/// A plain node holds nothing to release, so disposing only reports success.
		/// </summary>
		protected override bool Dispose(bool disposing)
        {
			return true;
        }

        public string VariableId
        {
            get { return m_VariableId; }
        }

        public string LabelVariableId
        {
            get { return m_LabelVariableId; }
        }

        public enumPrintNodeType PrintNodeType
        {
            get { return m_PrintNodeType; }
        }

        public DATASET Dataset
        {
            get { return m_Dataset; }
        }

        public bool UseHandlingForValidity
        {
            get { return m_UseHandlingForValidity; }
        }

		// Functions
		public abstract string GetPrintXml(CWBaseDTM dtm);
	}

	[ComVisible(false)]
    public class PrintMenu : PrintBase
	{
        /// <summary>
        /// Child nodes in print order; entries are PrintBase instances, which GetPrintXml and
        /// Dispose cast back.
        /// </summary>
        ArrayList m_SubNodes = new ArrayList();

        public PrintMenu(CWTracer tracer, string variableid)
            : base(tracer, enumPrintNodeType.Menu, variableid)
		{
            
		}

        protected PrintMenu(CWTracer tracer, enumPrintNodeType printnodetype, string variableid)
            : base(tracer, printnodetype, variableid)
        {

        }

		protected override bool Dispose(bool disposing)
        {
            // Children are disposed only on an explicit dispose, but the list is dropped in both
            // cases, so AddSubNode and GetPrintXml cannot be used afterwards.
            if (disposing && m_SubNodes != null)
            {
                for (int i = 0; i < m_SubNodes.Count; i++)
                {
                    ((PrintBase)m_SubNodes[i]).Dispose();
                }
            }

            m_SubNodes = null;

            return true;
        }

        public void AddSubNode(PrintBase node)
		{
            m_SubNodes.Add(node);
		}

        protected ArrayList SubNodes
        {
            get { return m_SubNodes; }
        }

        public override string GetPrintXml(CWBaseDTM dtm)
		{
			string		result = "";
            PrintBase subnode		= null;
            bool validity           = true;

            // An id of 0 means the name was not found; then, as when the object lookup returns
            // null, validity stays true and the menu is printed.
            int id = dtm.BOModule.GetIdByName(this.Dataset, this.VariableId);
            if (id != 0)
            {
                CWGenericDataType variable = dtm.BOModule.GetObject(this.Dataset, id);
                if (variable != null)
                {
                    validity = variable.Validity;
                }
            }

            // An invalid menu variable suppresses the whole branch, children included, and the
            // result is an empty string.
            if (validity == true)
            {
                // The heading label is looked up under VariableId, not LabelVariableId.
                result += "<DocumentVariables fdt:name=\"" + BaseFunctions.XmlEscapeString(dtm.Resource.GetResourceLabel(VariableId)) + "\">";

                for (int i = 0; i < SubNodes.Count; i++)
                {
                    subnode = SubNodes[i] as PrintBase;
                    result += subnode.GetPrintXml(dtm);
                }

                result += "</DocumentVariables>";
            }

			return result;
		}
	}

	[ComVisible(false)]
    public class PrintRootMenu : PrintMenu
	{
        public PrintRootMenu(CWTracer tracer, string variableid)
            : base(tracer, enumPrintNodeType.RootMenu, variableid)
		{

		}

		protected override bool Dispose(bool disposing)
        {
            return true;
        }

        /// <summary>
        /// Unlike PrintMenu, the root applies no validity check and always returns a complete
        /// document, even with no sub nodes.
        /// </summary>
        public override string GetPrintXml(CWBaseDTM dtm)
		{
            PrintBase subnode		= null;

			string result = "<?xml version=\"1.0\"?><FDT xmlns=\"x-schema:DTMDocumentationSchema.xml\" xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\" xmlns:dtmi=\"x-schema:DTMInformationSchema.xml\" title=\"" + BaseFunctions.XmlEscapeString(dtm.DtmDeviceName) + "\">";
			result += "<fdt:VersionInformation name=\"" + BaseFunctions.XmlEscapeString(dtm.DtmDeviceName) + "\" ";

            // Without parameter data the VersionInformation element keeps only its name attribute;
            // otherwise the date is written in the pattern yyyy-MM-dd.
            if (dtm.Parameter != null)
            {
                result += "vendor=\"" + BaseFunctions.XmlEscapeString(dtm.Parameter.Vendor) + "\" ";
                result += "version=\"" + BaseFunctions.XmlEscapeString(dtm.Parameter.Version) + "\" ";
                result += "date=\"" + BaseFunctions.XmlEscapeString(dtm.Parameter.Date.ToString("yyyy-MM-dd")) + "\" ";
                result += "descriptor=\"" + BaseFunctions.XmlEscapeString(dtm.Parameter.Description) + "\" ";
            }

			result += "/>";

			result += "<DocumentVariables fdt:name=\"" + BaseFunctions.XmlEscapeString(dtm.Resource.GetResourceLabel(VariableId)) + "\">";

			for (int i = 0; i < SubNodes.Count; i++)
            {
                subnode = SubNodes[i] as PrintBase;
                result += subnode.GetPrintXml(dtm);
			}

			result += "</DocumentVariables>";
			result += "</FDT>";

			return result;
		}
	}

	[ComVisible(false)]
    public class PrintVariable : PrintBase
	{
        /// <summary>
        /// Optional hook handed the looked-up variable before it is printed.
        /// </summary>
        ObjectChanged m_UpdateCallback;
        /// <summary>
        /// Name of a DD variable whose string holds the value-to-text table used for the display;
        /// null or empty means no such translation.
        /// </summary>
        string m_EnumItemVariableId;

        public PrintVariable(CWTracer tracer, string variableid, string labelvariableid = "", bool usehandlingforvalitiy = false, ObjectChanged updatecallback = null, string enumitemvariableid = "")
            : base(tracer, enumPrintNodeType.Variable, variableid, labelvariableid, usehandlingforvalitiy)
		{
			m_UpdateCallback = updatecallback;
			m_EnumItemVariableId = enumitemvariableid;
		}

        /// <summary>
        /// This overload leaves the enum item variable null, which the display logic treats like an
        /// empty name.
        /// </summary>
        public PrintVariable(CWTracer tracer, string variableid, DATASET dataset,
                        string labelvariableid = "", bool usehandlingforvalitiy = false,
                        ObjectChanged updatecallback = null)
            : base(tracer, enumPrintNodeType.Variable, variableid, dataset, labelvariableid, usehandlingforvalitiy)
        {
            m_UpdateCallback = updatecallback;
		}

		protected override bool Dispose(bool disposing)
        {
            return true;
        }

        public override string GetPrintXml(CWBaseDTM dtm)
		{
			string		    result = "";

            int id = dtm.BOModule.GetIdByName(Dataset, VariableId);
            if (id != 0)
            {
                CWGenericDataType variable = dtm.BOModule.GetObject(Dataset, id);

                // The callback runs before Validity and Handling are read, so any change it makes
                // to the object affects whether and how it prints.
                if (m_UpdateCallback != null)
                {
                    m_UpdateCallback(variable);
                }

                // A variable prints when valid, or, with UseHandlingForValidity set, when its
                // handling is read-write even though it is invalid.
                if ((variable.Validity == true)
                   || ((UseHandlingForValidity == true) && (variable.Handling == HANDLING.READ_WRITE)))
                {
                    String display = null;

                    // Each pass takes the next '|'-separated entry and splits off the part before
                    // '='; if that equals the variable's string, the rest becomes the display
                    // text, and with no match the raw string stays.
                    if (string.IsNullOrEmpty(m_EnumItemVariableId) == false)
                    {
                        display = variable.String;

                        int enumitemid = dtm.BOModule.GetIdByName(DATASET.FDT_DS_DD, m_EnumItemVariableId);
                        string enumitemlist = dtm.BOModule.GetObject(DATASET.FDT_DS_DD, enumitemid).String;

                        while (enumitemlist != "")
                        {
                            string enumitem = ToolFunctions.NextString(ref enumitemlist, "|");
                            string name = ToolFunctions.NextString(ref enumitem, "=");
                            if (display == name)
                            {
                                display = enumitem;
                                break;
                            }
                        }
                    }
                    else if ((variable.DataType == DATATYPES.FDT_TYPE_CLIP_OVERFLOW) || (variable.DataType == DATATYPES.FDT_TYPE_LONGLONG))
                    {
                        // For these two data types the display text is the resource's enum item
                        // for the integer value.
                        display = dtm.Resource.GetResourceEnumItem(VariableId, variable.Int);
                    }

                    // If no branch produced text, or the resource returned null, the value's own
                    // string form is used.
                    if (display == null)
                    {
                        display = variable.Value.ToString();
                    }

                    result += "<DocumentVariable fdt:name=\"" + BaseFunctions.XmlEscapeString(dtm.Resource.GetResourceLabel(LabelVariableId)) +
                                "\"  fdt:display=\"" + BaseFunctions.XmlEscapeString(display) +
                                "\"  fdt:descriptor=\"" + BaseFunctions.XmlEscapeString(dtm.Resource.GetResourceDescription(VariableId)) + "\" >";

                    // Only a non-empty unit adds the Unit block, written as a one-entry enumerator
                    // with index 1.
                    if ((variable.Unit != null) && (variable.Unit.Length > 0))
                    {
                        result += "<fdt:Unit> <fdt:EnumeratorVariable> <fdt:Variable> <fdt:EnumeratorEntry index=\"1\" name=\"" + 
                                  BaseFunctions.XmlEscapeString(variable.Unit) + "\"/></fdt:Variable> </fdt:EnumeratorVariable> </fdt:Unit>";
                    }

                    result += "</DocumentVariable>";
                }
            }
			return result;
		}
	}
}
