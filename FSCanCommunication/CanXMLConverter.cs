/*
 * Converts between CANopen FDT XML frames and the program's connect and transaction objects, in
 * both directions. Outgoing requests and responses are built by string concatenation as
 * CXML_START, one element and CXML_END. They are stored on the transaction's FieldbusFrameRequest
 * or FieldbusFrameResponse rather than returned. Incoming XML is searched with XmlSeeker XPath
 * queries and turned into new CanConnectInfo or CAN transaction info objects, with unparsable
 * numbers falling back to defaults. Device replies are read back through
 * DeviceConvertTransactionResponse into the response data. A transaction with a communication
 * error, or of an unsupported type, is answered with an fdt:CommunicationError element instead.
 */
using System;
using System.Runtime.InteropServices;

using Jigfdt;
using Jigfdt.Fdt100;
using CWGenericBase;
using CWBaseDefinitions;
using System.Xml;
using SELBERO.DTM.Communication;
using SELBERO.DTM.General;

namespace FSCanCommunication
{
    //CAN XML converter
    /// <summary>
    /// The XMLConverter class used for CAN by the Communication Module.
    /// </summary>
    /// <remarks>
    /// To get by-value CAN XML request strings from the CANConverter only, 
    /// create a CANConverter instance and call miscellaneous public functions.
    /// </remarks>
    [ComVisible(false)]
    public class CanXMLConverter : BaseXMLConverter
    {

        /// <summary>
        /// Every frame begins with this XML declaration and the opening FDT root, which binds the
        /// default namespace to the CANopen communication schema and the fdt prefix to the data
        /// types schema. The private ConvertFailedTransactionResponse spells out the same header
        /// inline, so a change here must be repeated there.
        /// </summary>
        private const string CXML_START = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" + "<FDT xmlns=\"x-schema:FDTCANopenCommunicationSchema.xml\" xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\">\n";
        /// <summary>
        /// Closes the root opened by CXML_START, so every frame needs both to stay well-formed.
        /// </summary>
        private const string CXML_END = "</FDT>";

        private string m_SystemTag = "";// The system tag to use for blocks starting on the projectbuilder interface tree.

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="systemtag">The system tag to use for blocks starting on the projectbuilder interface tree.
        /// That way multiple communication modules can be used in one project.</param>
        public CanXMLConverter(string systemtag)
        {
            m_SystemTag = systemtag;
        }   

        /// <summary>
        /// Identifies the protocol this converter serves by returning the fixed
        /// CanConsts.CPROTID_CAN value.
        /// </summary>
        public override string ProtocolId()
        {
            return CanConsts.CPROTID_CAN;
        }

        /// <summary>
        /// Returns the connect frame XML request string. (CAN node to connect should in in the CanCommModule. Not in the standard FDT SYSTEM bus interface.) 
        /// </summary>
        public override string ConnectRequest()
        {
            // The node to connect to is read from the owning communication module's BusAddress at
            // call time, not from any argument, so CommModule must be set before this is called.
            return CXML_START +
                    "<ConnectRequest nodeID=\"" + this.CommModule.BusAddress + "\"/>\n"
                    + CXML_END;
        }

        /// <summary>
        /// Returns the disconnect frame XML request string
        /// </summary>
        public override string DisconnectRequest()
        {
            // Reads CommModule.CommunicationReference at call time, so the frame names whatever
            // reference the module holds at that moment.
            return CXML_START + "<DisconnectRequest communicationReference=\"" + this.CommModule.CommunicationReference + "\"/>\n"
                    + CXML_END;
        }

        /// <summary>
        /// Create a new ConnectInfo class by interpreting the ConnectRequest.
        /// </summary>
        public override BaseConnectInfo ConvertConnectRequest(IFdtCommunicationEvents callBack, string invokeId, string protocolId, string fieldbusFrame)
        {
            // Get the connect info from the fieldbusFrame

            // Set default values.
            byte nodeID = 0;

            // Parse failures are swallowed: if the frame is not valid XML, xmlseeker stays null
            // and a connect info with node ID 0 is still returned.
            XmlSeeker xmlseeker = null;
            try
            {
                xmlseeker = new XmlSeeker(fieldbusFrame);
            }
            catch (System.Exception)
            {
            }

            if (xmlseeker != null)
            {
                // NodeId                
                // A missing ConnectRequest element, a missing nodeID attribute or a value outside
                // 0 to 255 all fall back to node ID 0 without reporting an error.
                XmlElement xmlElement = xmlseeker.SelectSingleNode("//x:FDT/x:ConnectRequest") as XmlElement;
                if (xmlElement != null)
                {
                    if (xmlElement.HasAttribute("nodeID"))
                    {
                        try
                        {
                            // Convert.ToByte(string) reads decimal text only, so "12" yields node
                            // 12, but a hexadecimal form such as "0x0C" throws and is ignored.
                            nodeID = Convert.ToByte(xmlElement.Attributes["nodeID"].Value);
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                }
            }
            // The raw fieldbusFrame is kept in the result next to the parsed node ID and the
            // caller's callback and invoke ID.
            return new CanConnectInfo(callBack, invokeId, fieldbusFrame, nodeID);
        }

        /// <summary>
        /// Returns a Connect response.
        /// </summary>
        /// <param name="bResult">FALSE = CModule.TERMINATING, TRUE = other</param>
        /// <param name="CInfo">ConnectInfo</param>
        /// <returns></returns>
        public override string ConvertConnectResponse(bool bResult, BaseConnectInfo CInfo)
        {
            // Create the Connect response
            string strBuffer = CXML_START;
            // A false bResult and a null connect info both produce the noConnection error element,
            // so the caller gets a reply frame in either case.
            if (CInfo != null && bResult)
            {
                // The reference comes from the connect info; for example, a CommRef of 3 gives
                // <ConnectResponse communicationReference="3"/>.
                strBuffer += "<ConnectResponse communicationReference=\"" + CInfo.CommRef + "\"/>";
            }
            else
            {
                strBuffer += "<fdt:CommunicationError communicationError=\"noConnection\"/>";
            }

            strBuffer += CXML_END;

            return strBuffer;
        }

        /// <summary>
        /// Returns a Disconnect response
        /// </summary>
        /// <param name="bResult">FALSE = CModule.TERMINATING, TRUE = other</param>
        /// <param name="CInfo">ConnectInfo</param>
        /// <returns></returns>
        public override string ConvertDisconnectResponse(bool bResult, BaseConnectInfo CInfo)
        {
            // Create the Disconnect response
            string strBuffer = CXML_START;
            // Same rule as ConvertConnectResponse: the disconnect is only confirmed with a
            // non-null info and a true result, and otherwise a noConnection error is returned.
            if (CInfo != null && bResult)
            {
                strBuffer += "<DisconnectResponse communicationReference=\"" + CInfo.CommRef + "\"/>";
            }
            else
            {
                strBuffer += "<fdt:CommunicationError communicationError=\"noConnection\"/>";
            }
            strBuffer += CXML_END;
            return strBuffer;
        }
 
        /// <summary>
        /// Convert a TransactionResponse.
        /// </summary>
        /// <param name="TInfo">The MBTransactionInfo to intrepret</param>
        /// <returns></returns>
        protected override void DeviceConvertTransactionResponse(SELBERO.DTM.Communication.TransactionInfo info, SELBERO.DTM.General.XmlFdtDocument xmldoc)
        {
            // Dispatches on the runtime type of the transaction to read the device's reply
            // document; a transaction of any other type is left unchanged.
            if (info is CanSDOUploadTransactionInfo)
            {
                InterpretCanUploadResponse(info as CanSDOUploadTransactionInfo, xmldoc);
            }
            else if (info is CanSDODownloadTransactionInfo)
            {
                InterpretCanSDODownloadResponse(info as CanSDODownloadTransactionInfo, xmldoc);
            }
            else if (info is CanPDOTransactionInfo)
            {
                InterpretCanPDOResponse(info as CanPDOTransactionInfo, xmldoc);
            }
            else if (info is CanNMTTransactionInfo)
            {
                InterpretCanNMTResponse(info as CanNMTTransactionInfo, xmldoc);
            }
        }

        /// <summary>
        /// Takes the byteArray attribute of the SDO upload reply's CommunicationData and stores the
        /// decoded bytes as the transaction's response data. A missing attribute, or any exception
        /// while decoding, marks the transaction with a fatal communication error whose message
        /// names this method.
        /// </summary>
        private void InterpretCanUploadResponse(CanSDOUploadTransactionInfo info, XmlFdtDocument xmldoc)
        {
            try
            {
                // Data
                XmlAttribute xmlAttr = xmldoc.SelectSingleNode("//x:FDT/x:SDOUploadResponse/fdt:CommunicationData/@byteArray") as XmlAttribute;
                if (xmlAttr != null)
                {
                    info.SetDataResponse(BaseFunctions.ConvertStringToByteArray(xmlAttr.Value));
                }
                else
                {
                    this.SetFatalCommunicationError(info, "CanXMLConverter->InterpretCanUploadResponse: fdt:CommunicationData->byteArray not found.");
                }
            }
            catch (Exception ex)
            {
                this.SetFatalCommunicationError(info, "CanXMLConverter->InterpretCanUploadResponse Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Same pattern as InterpretCanUploadResponse, but the data is read from a PDOResponse
        /// element.
        /// </summary>
        private void InterpretCanPDOResponse(CanPDOTransactionInfo info, XmlFdtDocument xmldoc)
        {
            try
            {
                XmlAttribute xmlAttr = xmldoc.SelectSingleNode("//x:FDT/x:PDOResponse/fdt:CommunicationData/@byteArray") as XmlAttribute;
                if (xmlAttr != null)
                {
                    info.SetDataResponse(BaseFunctions.ConvertStringToByteArray(xmlAttr.Value));
                }
                else
                {
                    this.SetFatalCommunicationError(info, "CanXMLConverter->InterpretCanPDOResponse: fdt:CommunicationData->byteArray not found.");
                }
            }
            catch (Exception ex)
            {
                this.SetFatalCommunicationError(info, "CanXMLConverter->InterpretCanPDOResponse Exception: " + ex.Message);
            }
        }

        private void InterpretCanSDODownloadResponse(CanSDODownloadTransactionInfo info, XmlFdtDocument xmldoc)
        {
        }

        private void InterpretCanNMTResponse(CanNMTTransactionInfo info, XmlFdtDocument xmldoc)
        {
        }

        /// <summary>
        /// Create a CANTransactionfailure XML String
        /// </summary>
        /// <param name="TInfo">The MBTransactionInfo to intrepret</param>
        /// <param name="error">The CWBaseDefinitions.COMMUNICATION_ERROR</param>
        /// <returns></returns>
        public override bool ConvertFailedTransactionResponse(BaseTransactionInfo TInfo, COMMUNICATION_ERROR error)
        {
            // Only CAN transactions carry an ErrorInfo text; for any other type errorinfo stays
            // empty, so the descriptor attribute is left out.
            CanTransactionInfo canInfo = TInfo as CanTransactionInfo;
            string errorinfo = "";
            if (canInfo != null)
            {
                errorinfo = canInfo.ErrorInfo;
            }

            return ConvertFailedTransactionResponse(TInfo, error, errorinfo);
        }

        /// <summary>
        /// Create a CANTransactionfailure XML String
        /// </summary>
        /// <param name="TInfo">The MBTransactionInfo to intrepret</param>
        /// <param name="error">The CWBaseDefinitions.COMMUNICATION_ERROR</param>
        /// <param name="errorinfo">The literal error message</param>
        /// <returns></returns>
        private bool ConvertFailedTransactionResponse(BaseTransactionInfo TInfo, COMMUNICATION_ERROR error, string errorinfo)
        {
            // Builds the fdt:CommunicationError frame for a failed transaction and stores it on
            // TInfo.FieldbusFrameResponse; the returned bool is false only when TInfo is null.
            bool bConverted = false;
            if (TInfo != null)
            {
                const string CommuncationTag = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
                "<FDT xmlns=\"x-schema:FDTCANopenCommunicationSchema.xml\" xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\">\n" +
                @"<fdt:CommunicationError communicationError=""";

                // Abort|Busy|DTMSpecific|InvalidCommunicationReference|NoConnection|NoParallelServices|NoPendingRequest|Timeout|UnknownError                
                string strBuffer = CommuncationTag;
                // Maps each COMMUNICATION_ERROR to the schema's camelCase attribute value; UNKNOWN
                // and any value not listed, including NO_ERROR, both become unknownError.
                switch (error)
                {
                    case COMMUNICATION_ERROR.ABORT:
                        strBuffer += "abort";
                        break;
                    case COMMUNICATION_ERROR.BUSY:
                        strBuffer += "busy";
                        break;
                    case COMMUNICATION_ERROR.COMM_DTM_SPECIFIC:
                        strBuffer += "dtmSpecific";
                        break;
                    case COMMUNICATION_ERROR.INVALID_COMM_REF:
                        strBuffer += "invalidCommunicationReference";
                        break;
                    case COMMUNICATION_ERROR.NOCONNECTION:
                        strBuffer += "noConnection";
                        break;
                    case COMMUNICATION_ERROR.NO_PARALLEL_SERVICES:
                        strBuffer += "noParallelServices";
                        break;
                    case COMMUNICATION_ERROR.NO_PENDING_REQUEST:
                        strBuffer += "noPendingRequest";
                        break;
                    case COMMUNICATION_ERROR.TIMEOUT:
                        strBuffer += "timeout";
                        break;
                    case COMMUNICATION_ERROR.UNKNOWN:
                        strBuffer += "unknownError";
                        break;
                    default:
                        strBuffer += "unknownError";
                        break;
                }
                // Closes the communicationError value that the verbatim quote at the end of
                // CommuncationTag opened.
                strBuffer += @"""";
                // The tag attribute is always written empty.
                strBuffer += " tag=\"\"";
                if (!string.IsNullOrEmpty(errorinfo))
                {
                    // The free text is escaped with SecurityElement.Escape so quotes and angle
                    // brackets cannot end the attribute early. For example, TIMEOUT with errorinfo
                    // a<b gives <fdt:CommunicationError communicationError="timeout" tag=""
                    // descriptor="a&lt;b"/></FDT>.
                    strBuffer += " descriptor=\"" + System.Security.SecurityElement.Escape(errorinfo) + "\"";
                }

                // Closes the error element and the FDT root together, because CXML_END is not used
                // on this path.
                strBuffer += "/></FDT>";
                // The failure frame goes into the response slot and replaces any response the
                // transaction already held.
                TInfo.FieldbusFrameResponse = strBuffer;
                bConverted = true;
            }
            return bConverted;
        }

        /// <summary>
        /// Create a new TransactionInfo class by interpreting the TransactionRequest.
        /// </summary>
        public override bool ConvertTransactionRequest(BaseTransactionInfo TInfo)
        {
            // Builds the outgoing request frame for a transaction and stores it on
            // FieldbusFrameRequest. For any type not handled below, such as an EMCY transaction,
            // it returns false and leaves the frame untouched.
            bool bConverted = false;
            string strBuffer = "";

            //
            //  Create a Transaction Request
            //
            if (TInfo is CanSDOUploadTransactionInfo)
            {
                CanSDOUploadTransactionInfo canInfo = TInfo as CanSDOUploadTransactionInfo;
                strBuffer = CanXMLConverter.CXML_START;
                // Index and subIndex are read back by ConvertTransactionRequest(channel, ...) with
                // Convert.ToUInt16 and Convert.ToByte, which accept decimal text only, so these
                // attributes must stay decimal for a round trip.
                strBuffer += "<SDOUploadRequest communicationReference=\"" + canInfo.CommRef
                                + "\" index=\"" + canInfo.Index.ToString()
                                + "\" subIndex=\"" + canInfo.SubIndex.ToString() + "\"/>\n";
                strBuffer += CanXMLConverter.CXML_END;
                canInfo.FieldbusFrameRequest = strBuffer;
                bConverted = true;
            }
            else if (TInfo is CanSDODownloadTransactionInfo)
            {
                CanSDODownloadTransactionInfo canInfo = TInfo as CanSDODownloadTransactionInfo;
                strBuffer = CanXMLConverter.CXML_START;
                strBuffer += "<SDODownloadRequest communicationReference=\"" + canInfo.CommRef
                                + "\" index=\"" + canInfo.Index.ToString()
                                + "\" subIndex=\"" + canInfo.SubIndex.ToString() + "\">\n";
                // The payload travels in a nested CommunicationData element encoded by
                // BaseFunctions.ConvertByteArrayToString, and the incoming parser decodes it with
                // the matching ConvertStringToByteArray.
                strBuffer += @"<fdt:CommunicationData byteArray=""" + BaseFunctions.ConvertByteArrayToString(canInfo.DataRequest) + @"""/>";
                strBuffer += "</SDODownloadRequest>";
                strBuffer += CanXMLConverter.CXML_END;
                canInfo.FieldbusFrameRequest = strBuffer;
                bConverted = true;
            }
            else if (TInfo is CanPDOTransactionInfo)
            {
                CanPDOTransactionInfo canInfo = TInfo as CanPDOTransactionInfo;
                strBuffer = CanXMLConverter.CXML_START;
                // PDO requests carry only the communication reference; no index, subindex or data
                // is sent.
                strBuffer += "<PDORequest communicationReference=\"" + canInfo.CommRef + "\"/>\n";
                strBuffer += CanXMLConverter.CXML_END;
                canInfo.FieldbusFrameRequest = strBuffer;
                bConverted = true;
            }
            else if (TInfo is CanNMTTransactionInfo)
            {
                CanNMTTransactionInfo canInfo = TInfo as CanNMTTransactionInfo;
                strBuffer = CanXMLConverter.CXML_START;
                // NMTType is written as its enum member name, for example startNode, which is the
                // form the incoming parser hands to ParseEnum for enumNMTType.
                strBuffer += "<NMTRequest communicationReference=\"" + canInfo.CommRef + "\" nmtType=\"" + canInfo.NMTType.ToString() + "\"/>\n";
                strBuffer += CanXMLConverter.CXML_END;
                canInfo.FieldbusFrameRequest = strBuffer;
                bConverted = true;
            }
            else if (TInfo is CanSubscribeTransactionInfo)
            {
                CanSubscribeTransactionInfo canInfo = TInfo as CanSubscribeTransactionInfo;
                strBuffer = CanXMLConverter.CXML_START;
                strBuffer += "<SubscribeRequest communicationReference=\"" + canInfo.CommRef + "\"/>\n";
                strBuffer += CanXMLConverter.CXML_END;
                canInfo.FieldbusFrameRequest = strBuffer;
                bConverted = true;
            }
            else if (TInfo is CanUnsubscribeTransactionInfo)
            {
                CanUnsubscribeTransactionInfo canInfo = TInfo as CanUnsubscribeTransactionInfo;
                strBuffer = CanXMLConverter.CXML_START;
                strBuffer += "<UnsubscribeRequest communicationReference=\"" + canInfo.CommRef + "\"/>\n";
                strBuffer += CanXMLConverter.CXML_END;
                canInfo.FieldbusFrameRequest = strBuffer;
                bConverted = true;
            }
            return bConverted;
        }

        // Get the CommRef from the XmlTransaction
        public override string GetCommRefInTransaction(string strXMLTransactionDoc)
        {
            string strCommRef = "";
            // Unlike the other parsers here, the XmlSeeker construction has no try block, so
            // malformed XML raises an exception to the caller.
            XmlSeeker xmlseeker = new XmlSeeker(strXMLTransactionDoc);

            // SDOUploadRequest
            XmlNode nodeCommRef = xmlseeker.SelectSingleNode("//x:FDT/x:SDOUploadRequest/@communicationReference");
            // Only SDO upload and download requests are searched; for any other request type, or
            // when neither element has the attribute, an empty string is returned.
            if (nodeCommRef == null)
            {
                // SDODownloadRequest
                nodeCommRef = xmlseeker.SelectSingleNode("//x:FDT/x:SDODownloadRequest/@communicationReference");
            }

            if (nodeCommRef != null)
            {
                // Get the value
                strCommRef = nodeCommRef.InnerXml;
            }
            return strCommRef;
        }

        /// <summary>
        /// Create a new TransactionInfo class by interpreting the TransactionRequest.
        /// </summary>
        public override BaseTransactionInfo ConvertTransactionRequest(CWChannel channel, string invokeId, string strXMLDoc)
        {
            // Stays null when the XML cannot be parsed or holds none of the six known request
            // elements, and the caller then receives null.
            BaseTransactionInfo retTransInfo = null;

            XmlSeeker xmlseeker = null;
            enumCanRequesType cantype = enumCanRequesType.None;
            try
            {
                xmlseeker = new XmlSeeker(strXMLDoc);
            }
            catch (System.Exception)
            {
            }
            if (xmlseeker != null)
            {
                // Request elements are probed in a fixed order: SDO upload, SDO download, PDO,
                // NMT, subscribe, then unsubscribe. The first match sets cantype, and xmlElement
                // keeps pointing at that element for the attribute reads below.
                XmlElement xmlElement = xmlseeker.SelectSingleNode("//x:FDT/x:SDOUploadRequest") as XmlElement;
                if (xmlElement != null)
                {
                    cantype = enumCanRequesType.SDORead;
                }
                else
                {
                    xmlElement = xmlseeker.SelectSingleNode("//x:FDT/x:SDODownloadRequest") as XmlElement;
                    if (xmlElement != null)
                    {
                        cantype = enumCanRequesType.SDOWrite;
                    }
                    else
                    {
                        xmlElement = xmlseeker.SelectSingleNode("//x:FDT/x:PDORequest") as XmlElement;
                        if (xmlElement != null)
                        {
                            cantype = enumCanRequesType.PDO;
                        }
                        else
                        {
                            xmlElement = xmlseeker.SelectSingleNode("//x:FDT/x:NMTRequest") as XmlElement;
                            if (xmlElement != null)
                            {
                                cantype = enumCanRequesType.NMT;
                            }
                            else
                            {
                                xmlElement = xmlseeker.SelectSingleNode("//x:FDT/x:SubscribeRequest") as XmlElement;
                                if (xmlElement != null)
                                {
                                    cantype = enumCanRequesType.Subscribe;
                                }
                                else
                                {
                                    xmlElement = xmlseeker.SelectSingleNode("//x:FDT/x:UnsubscribeRequest") as XmlElement;
                                    if (xmlElement != null)
                                    {
                                        cantype = enumCanRequesType.Unsubscribe;
                                    }
                                }
                            }
                        }
                    }
                }
                // A non-null element here means cantype was set to something other than None, so
                // the switch below, which covers all six other values, always creates a
                // transaction.
                if (xmlElement != null)
                {
                    // Intialize values
                    string commref = "";
                    UInt16 index = 0;
                    Byte subindex = 0;

                    // Get commref for all types
                    if (xmlElement.HasAttribute("communicationReference"))
                    {
                        // A missing communicationReference leaves commref empty rather than
                        // failing the request.
                        commref = xmlElement.Attributes["communicationReference"].Value;
                    }

                    // Get index & subindex only for the right types.
                    if (cantype != enumCanRequesType.PDO &&
                        cantype != enumCanRequesType.NMT &&
                        cantype != enumCanRequesType.Subscribe &&
                        cantype != enumCanRequesType.Unsubscribe)
                    {
                        if (xmlElement.HasAttribute("index"))
                        {
                            try
                            {
                                // Decimal text only: "4096" gives 4096, whereas "0x1000" or
                                // "70000" throws and leaves index at 0; subindex follows the same
                                // rule within 0 to 255.
                                index = Convert.ToUInt16(xmlElement.Attributes["index"].Value);
                            }
                            catch (System.Exception)
                            {
                            }
                        }
                        if (xmlElement.HasAttribute("subIndex"))
                        {
                            try
                            {
                                subindex = Convert.ToByte(xmlElement.Attributes["subIndex"].Value);
                            }
                            catch (System.Exception)
                            {
                            }
                        }
                    }

                    switch (cantype)
                    {
                        case enumCanRequesType.Subscribe:
                            retTransInfo = CanSubscribeTransactionInfo.MakeTransaction(commref);
                            break;
                        case enumCanRequesType.Unsubscribe:
                            retTransInfo = CanUnsubscribeTransactionInfo.MakeTransaction(commref);
                            break;
                        case enumCanRequesType.PDO:
                            retTransInfo = CanPDOTransactionInfo.MakeTransaction(commref);
                            break;
                        case enumCanRequesType.SDORead:                            
                            retTransInfo = CanSDOUploadTransactionInfo.MakeTransaction(commref, index, subindex);
                            break;
                        case enumCanRequesType.SDOWrite:
                            Byte[] data = null;

                            // The payload is read from the CommunicationData child, which
                            // reassigns xmlElement; no later step in this case reads the request
                            // element again. If the child or its byteArray attribute is absent,
                            // data stays null and is passed on as null.
                            xmlElement = xmlseeker.SelectSingleNode("//x:FDT/x:SDODownloadRequest/fdt:CommunicationData") as XmlElement;
                            if (xmlElement != null)
                            {
                                if (xmlElement.HasAttribute("byteArray"))
                                {
                                    data = BaseFunctions.ConvertStringToByteArray(xmlElement.Attributes["byteArray"].Value);
                                }
                            }

                            retTransInfo = CanSDODownloadTransactionInfo.MakeTransaction(commref, index, subindex, data);
                            break;
                        case enumCanRequesType.NMT:
                            // Starts at unknown, which also remains when the attribute is missing
                            // or parsing throws; the same value is given to ParseEnum as its
                            // fallback.
                            enumNMTType nmttype = enumNMTType.unknown;
                            if (xmlElement.HasAttribute("nmtType"))
                            {
                                try
                                {
                                    nmttype = ToolFunctions.ParseEnum<enumNMTType>(xmlElement.Attributes["nmtType"].Value, enumNMTType.unknown);
                                }
                                catch (Exception)
                                {
                                }
                            }
                            retTransInfo = CanNMTTransactionInfo.MakeTransaction(commref, nmttype);
                            break;
                    }
                }
            }
            if (retTransInfo != null)
            {
                // The caller's invoke ID is attached only when a transaction was created.
                retTransInfo.InvokeID = invokeId;
            }
            return retTransInfo;
        }

        /// <summary>
        /// Private marker for which request element ConvertTransactionRequest(channel, ...) found;
        /// None means no element matched.
        /// </summary>
        enum enumCanRequesType
        {
            None,
            SDORead,
            SDOWrite,
            PDO,
            NMT,
            Subscribe,
            Unsubscribe,
        }

        /// <summary>
        /// Create a CANTransaction XML String
        /// </summary>
        /// <param name="TInfo">The MBTransactionInfo to intrepret</param>
        /// <returns></returns>
        public override bool ConvertTransactionResponse(BaseTransactionInfo TInfo)
        {
            bool bConverted = false;
            string strBuffer = "";

            // A recorded communication error takes precedence over the transaction type: the
            // transaction gets the CommunicationError frame, with its CAN ErrorInfo as descriptor,
            // instead of its normal response. TInfo is dereferenced here, so it must not be null.
            if (TInfo.CommError != COMMUNICATION_ERROR.NO_ERROR)
            {
                ConvertFailedTransactionResponse(TInfo, TInfo.CommError);
                bConverted = true;
            }
            else if (TInfo is CanSDOUploadTransactionInfo)
            {
                CanSDOUploadTransactionInfo canInfo = TInfo as CanSDOUploadTransactionInfo;
                strBuffer = CanXMLConverter.CXML_START;
                // The upload reply echoes the index and subindex of the request beside the
                // returned data bytes.
                strBuffer += "<SDOUploadResponse communicationReference=\"" + canInfo.CommRef + "\""
                           + " index=\"" + canInfo.Index.ToString() + "\""
                           + " subindex=\"" + canInfo.SubIndex.ToString() + "\"";
                strBuffer += ">\n";
                // DataResponse is encoded with the same BaseFunctions helper that encodes request
                // payloads.
                strBuffer += @"  <fdt:CommunicationData byteArray=""" + BaseFunctions.ConvertByteArrayToString(canInfo.DataResponse) + @"""/>" + "\n";
                strBuffer += "</SDOUploadResponse>\n";
                strBuffer += CanXMLConverter.CXML_END;
                canInfo.FieldbusFrameResponse = strBuffer;
                bConverted = true;
            }
            else if (TInfo is CanSDODownloadTransactionInfo)
            {
                CanSDODownloadTransactionInfo canInfo = TInfo as CanSDODownloadTransactionInfo;
                strBuffer = CanXMLConverter.CXML_START;
                strBuffer += "<SDODownloadResponse communicationReference=\"" + canInfo.CommRef + "\"/>\n";
                strBuffer += CanXMLConverter.CXML_END;
                canInfo.FieldbusFrameResponse = strBuffer;
                bConverted = true;
            }
            else if (TInfo is CanPDOTransactionInfo)
            {
                CanPDOTransactionInfo canInfo = TInfo as CanPDOTransactionInfo;
                strBuffer = CanXMLConverter.CXML_START;
                strBuffer += "<PDOResponse communicationReference=\"" + canInfo.CommRef + "\">\n";
                strBuffer += @"  <fdt:CommunicationData byteArray=""" + BaseFunctions.ConvertByteArrayToString(canInfo.DataResponse) + @"""/>" + "\n";
                strBuffer += "</PDOResponse>\n";
                strBuffer += CanXMLConverter.CXML_END;
                canInfo.FieldbusFrameResponse = strBuffer;
                bConverted = true;
            }
            else if (TInfo is CanNMTTransactionInfo)
            {
                CanNMTTransactionInfo canInfo = TInfo as CanNMTTransactionInfo;
                strBuffer = CanXMLConverter.CXML_START;
                // NMT, subscribe and unsubscribe replies carry no payload; the element is opened
                // and closed empty to confirm the command for its communication reference.
                strBuffer += "<NMTResponse communicationReference=\"" + canInfo.CommRef + "\">\n";
                strBuffer += "</NMTResponse>\n";
                strBuffer += CanXMLConverter.CXML_END;
                canInfo.FieldbusFrameResponse = strBuffer;
                bConverted = true;
            }
            else if (TInfo is CanSubscribeTransactionInfo)
            {
                CanSubscribeTransactionInfo canInfo = TInfo as CanSubscribeTransactionInfo;
                strBuffer = CanXMLConverter.CXML_START;
                strBuffer += "<SubscribeResponse communicationReference=\"" + canInfo.CommRef + "\">\n";
                strBuffer += "</SubscribeResponse>\n";
                strBuffer += CanXMLConverter.CXML_END;
                canInfo.FieldbusFrameResponse = strBuffer;
                bConverted = true;
            }
            else if (TInfo is CanUnsubscribeTransactionInfo)
            {
                CanUnsubscribeTransactionInfo canInfo = TInfo as CanUnsubscribeTransactionInfo;
                strBuffer = CanXMLConverter.CXML_START;
                strBuffer += "<UnsubscribeResponse communicationReference=\"" + canInfo.CommRef + "\">\n";
                strBuffer += "</UnsubscribeResponse>\n";
                strBuffer += CanXMLConverter.CXML_END;
                canInfo.FieldbusFrameResponse = strBuffer;
                bConverted = true;
            }
            else if (TInfo is CanEMCYTransactionInfo)
            {
                CanEMCYTransactionInfo canInfo = TInfo as CanEMCYTransactionInfo;
                strBuffer = CanXMLConverter.CXML_START;
                // An emergency transaction is reported as an EMCYWrite element built from
                // ErrorCode, ErrorRegister and the additional error bytes. The additional bytes
                // are formatted by ToolFunctions.ConvertByteArrayToString rather than the
                // BaseFunctions helper used elsewhere.
                strBuffer += "<EMCYWrite communicationReference=\"" + canInfo.CommRef 
                    + "\" emergencyErrorCode=\"" + canInfo.ErrorCode.ToString()
                    + "\" errorRegister=\"" + canInfo.ErrorRegister.ToString()
                    + "\" manufacturerSpecificErrorCode=\"" + ToolFunctions.ConvertByteArrayToString(canInfo.AdditionalErrorBytes, 0, 0) + "\">\n";

                strBuffer += "</EMCYWrite>\n";
                strBuffer += CanXMLConverter.CXML_END;
                canInfo.FieldbusFrameResponse = strBuffer;
                bConverted = true;
            }
            else
            {
                // Any other transaction type still gets a reply, a dtmSpecific CommunicationError
                // whose descriptor names this method. Every branch sets bConverted, so this method
                // returns true whenever TInfo is non-null.
                ConvertFailedTransactionResponse(TInfo, COMMUNICATION_ERROR.COMM_DTM_SPECIFIC, "CanXMLConverter->ConvertTransactionResponse: Transaction type not supported");
                bConverted = true;
            }
            return bConverted;
        }
    }
}
