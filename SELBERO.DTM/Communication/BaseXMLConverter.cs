/*
 * Turns FDT XML response frames into transaction results. ConvertTransactionResponse keeps the raw
 * frame, then either maps a CommunicationError element to an error value and its descriptor or
 * hands the parsed document to the subclass's DeviceConvertTransactionResponse. Any exception
 * becomes a DTM-specific error carrying its message. GetConnectResponseCommRef pulls the
 * communication reference out of a connect response. Both methods translate error tokens through
 * the same static table.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;
using CWBaseDefinitions;
using CWGenericBase;
using SELBERO.DTM.General;

namespace SELBERO.DTM.Communication
{
	/// <summary>
	/// Device side of the XML converters: reads the frame's response frames into the transactions.
	/// </summary>
	[ComVisible(false)]
	public abstract class BaseXMLConverter : CWBaseXMLConverter
	{
		/// <summary>FDT communication error tokens and their error values.</summary>
		static readonly Dictionary<string, COMMUNICATION_ERROR> s_Errors = new Dictionary<string, COMMUNICATION_ERROR>
		{
			{ "abort", COMMUNICATION_ERROR.ABORT },
			{ "busy", COMMUNICATION_ERROR.BUSY },
			{ "dtmSpecific", COMMUNICATION_ERROR.COMM_DTM_SPECIFIC },
			{ "invalidCommunicationReference", COMMUNICATION_ERROR.INVALID_COMM_REF },
			{ "noConnection", COMMUNICATION_ERROR.NOCONNECTION },
			{ "noParallelServices", COMMUNICATION_ERROR.NO_PARALLEL_SERVICES },
			{ "noPendingRequest", COMMUNICATION_ERROR.NO_PENDING_REQUEST },
			{ "timeout", COMMUNICATION_ERROR.TIMEOUT },
		};

		/// <summary>Reads the data of a response without error into the transaction.</summary>
		protected abstract void DeviceConvertTransactionResponse(TransactionInfo info, XmlFdtDocument xmldoc);

		/// <summary>
		/// The catch blocks use this for failures the frame did not report itself, so the error
		/// text is the exception message.
		/// </summary>
		protected void SetFatalCommunicationError(TransactionInfo info, string errorinfo)
		{
			info.CommError = COMMUNICATION_ERROR.COMM_DTM_SPECIFIC;
			info.ErrorInfo = errorinfo;
		}

		/// <summary>Reads a transaction response frame into its transaction.</summary>
		public void ConvertTransactionResponse(TransactionInfo info, string response)
		{
			// Stored before parsing, so the raw frame is kept even when it does not load.
			info.FieldbusFrameResponse = response;
			try
			{
				XmlFdtDocument doc = new XmlFdtDocument();
				doc.LoadXml(response);
				XmlElement error = doc.SelectSingleNode("//x:FDT/fdt:CommunicationError") as XmlElement;
				if (error != null)
				{
					info.CommError = GetCommunicationError(error);
					info.ErrorInfo = error.GetAttribute("descriptor");
				}
				else
				{
					// The subclass only sees responses without an error element.
					DeviceConvertTransactionResponse(info, doc);
				}
			}
			catch (Exception ex)
			{
				// This also catches exceptions thrown inside DeviceConvertTransactionResponse.
				SetFatalCommunicationError(info, ex.Message);
			}
		}

		/// <summary>The communication reference of a connect response, or null with the error text.</summary>
		public string GetConnectResponseCommRef(string response, out string error)
		{
			error = "";
			try
			{
				XmlFdtDocument doc = new XmlFdtDocument();
				doc.LoadXml(response);
				XmlAttribute commref = doc.SelectSingleNode("//x:FDT/x:ConnectResponse/@communicationReference") as XmlAttribute;
				if (commref != null)
				{
					return commref.Value;
				}
				XmlElement failure = doc.SelectSingleNode("//x:FDT/fdt:CommunicationError") as XmlElement;
				// Without a reference, error holds the mapped error's name, or UNKNOWN when the
				// response has no error element either.
				error = failure != null ? GetCommunicationError(failure).ToString() : COMMUNICATION_ERROR.UNKNOWN.ToString();
			}
			catch (Exception ex)
			{
				error = ex.Message;
			}
			return null;
		}

		static COMMUNICATION_ERROR GetCommunicationError(XmlElement error)
		{
			COMMUNICATION_ERROR value;
			// For example, "busy" gives BUSY. Any token not in the table, including a missing
			// attribute, gives UNKNOWN.
			return s_Errors.TryGetValue(error.GetAttribute("communicationError"), out value) ? value : COMMUNICATION_ERROR.UNKNOWN;
		}
	}
}
