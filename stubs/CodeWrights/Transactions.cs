// Stand-in for the CodeWrights toolkit's communication base types (CWGenericBase): transactions,
// blocks, connect info, the XML converter contract and the communication module base.
using System.Threading;
using System.Xml;
using CWBaseDefinitions;
using Jigfdt.Fdt100;

namespace CWGenericBase
{
	public enum TRANSACTION_TYPE
	{
		NONE,
		UPLOAD,
		DOWNLOAD,
		ONLINE_READ,
		ONLINE_WRITE,
	}

	public enum TBLOCK_STATE
	{
		STARTED,
		FINISHED,
		STARTED_COMMERROR,
		STARTED_FINISHED,
	}

	public interface ITransactionCallback
	{
		void OnTransactionBlockStateChange(TransactionBlock TBlock, TBLOCK_STATE blockState);
		void OnTransactionResponse(BaseTransactionInfo TInfo);
	}

	public class BaseTransactionInfo
	{
		public COMMUNICATION_ERROR CommError { get; set; }
		public TRANSACTION_TYPE Type { get; set; }
		public string FieldbusFrameRequest { get; set; }
		public string FieldbusFrameResponse { get; set; }
		public string InvokeID { get; set; }
	}

	/// <summary>A group of transactions reported to one callback as a whole.</summary>
	public class TransactionBlock
	{
		public TransactionBlock(TRANSACTION_TYPE type)
		{
			Type = type;
		}

		public TRANSACTION_TYPE Type { get; private set; }
	}

	/// <summary>One connection of a channel; the communication reference is made here.</summary>
	public class BaseConnectInfo
	{
		static int s_Count;

		public BaseConnectInfo(IFdtCommunicationEvents callBack, string invokeId, string strConnectRequestDoc)
		{
			CallBack = callBack;
			InvokeId = invokeId;
			ConnectRequestDoc = strConnectRequestDoc;
			CommRef = "CommRef" + Interlocked.Increment(ref s_Count);
		}

		public IFdtCommunicationEvents CallBack { get; private set; }
		public string InvokeId { get; private set; }
		public string ConnectRequestDoc { get; private set; }
		public string CommRef { get; private set; }
	}

	/// <summary>Base of a channel (the gateway side of a connection).</summary>
	public abstract class CWChannel
	{
	}

	/// <summary>Translates transactions to and from the fieldbus XML frames of one protocol.</summary>
	public abstract class CWBaseXMLConverter
	{
		public CWBaseCommModule CommModule { get; set; }

		public abstract string ProtocolId();
		public abstract string ConnectRequest();
		public abstract string DisconnectRequest();
		public abstract BaseConnectInfo ConvertConnectRequest(IFdtCommunicationEvents callBack, string invokeId, string protocolId, string fieldbusFrame);
		public abstract string ConvertConnectResponse(bool bResult, BaseConnectInfo CInfo);
		public abstract string ConvertDisconnectResponse(bool bResult, BaseConnectInfo CInfo);
		public abstract bool ConvertFailedTransactionResponse(BaseTransactionInfo TInfo, COMMUNICATION_ERROR error);
		public abstract bool ConvertTransactionRequest(BaseTransactionInfo TInfo);
		public abstract string GetCommRefInTransaction(string strXMLTransactionDoc);
		public abstract BaseTransactionInfo ConvertTransactionRequest(CWChannel channel, string invokeId, string strXMLDoc);
		public abstract bool ConvertTransactionResponse(BaseTransactionInfo TInfo);
	}

	/// <summary>The communication part of a DTM.</summary>
	public abstract class CWBaseCommModule
	{
		public CWBaseDTM DTMModule { get; internal set; }
		public IFdtCommunication Communication { get; set; }
		public string CommunicationReference { get; protected set; }
		/// <summary>Address of the device on its bus.</summary>
		public string BusAddress { get; set; }

		public abstract bool DisconnectRequest();
	}

	/// <summary>Finds nodes in an FDT XML document: prefix x is the document's own namespace, fdt the FDT data types.</summary>
	public class XmlSeeker
	{
		readonly XmlDocument m_Doc = new XmlDocument();
		readonly XmlNamespaceManager m_Ns;

		public XmlSeeker(string xml)
		{
			m_Doc.LoadXml(xml);
			m_Ns = new XmlNamespaceManager(m_Doc.NameTable);
			m_Ns.AddNamespace("x", m_Doc.DocumentElement.NamespaceURI);
			m_Ns.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");
		}

		public XmlNode SelectSingleNode(string xpath)
		{
			return m_Doc.SelectSingleNode(xpath, m_Ns);
		}
	}
}
