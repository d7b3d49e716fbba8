// Stands in for the frame's CANopen communication channel: takes the DTM's FDT CANopen XML and answers from the simulated sensor.
using System;
using System.Collections.Generic;
using System.Threading;
using CWBaseDefinitions;
using CWGenericBase;
using FSCanCommunication;
using Jigfdt.Fdt100;

namespace FdtFrameStub
{
	/// <summary>
	/// The channel parses requests with the channel side of CanXMLConverter, runs them on the simulated
	/// sensor and answers asynchronously, in the order of the requests, through the connection's callback.
	/// </summary>
	public class CanChannel : CWChannel, IFdtCommunication
	{
		#region Fields
		private readonly SimulatedMwd25m m_Device;
		private readonly CanXMLConverter m_Converter = new CanXMLConverter("Channel");
		private readonly SynchronizationContext m_Context;
		private readonly Queue<Action> m_Answers = new Queue<Action>();
		private readonly object m_DeliverLock = new object();
		private readonly List<string> m_RequestLog = new List<string>();
		private CanConnectInfo m_ConnectInfo;
		private bool m_Subscribed;
		#endregion

		#region Construction
		public CanChannel(SimulatedMwd25m device)
		{
			m_Device = device;
			m_Context = SynchronizationContext.Current;
			m_Device.Emergency += Device_Emergency;
		}
		#endregion

		#region Properties
		/// <summary>The connect, disconnect and transaction request frames in the order received.</summary>
		public IList<string> RequestLog
		{
			get { return m_RequestLog; }
		}

		public bool Connected
		{
			get { return m_ConnectInfo != null; }
		}
		#endregion

		#region IFdtCommunication
		/// <summary>Succeeds when the nodeID of the request is the node id of the simulated sensor.</summary>
		public bool ConnectRequest(IFdtCommunicationEvents callBack, string invokeId, string protocolId, string fieldbusFrame)
		{
			Log(fieldbusFrame);
			CanConnectInfo info = (CanConnectInfo)m_Converter.ConvertConnectRequest(callBack, invokeId, protocolId, fieldbusFrame);
			bool result = info.NodeId == m_Device.NodeId;
			if (result)
			{
				m_ConnectInfo = info;
				m_Subscribed = false;
			}
			string response = m_Converter.ConvertConnectResponse(result, info);
			Send(() => callBack.OnConnectResponse(invokeId, response));
			return true;
		}

		public bool DisconnectRequest(string invokeId, string fieldbusFrame)
		{
			Log(fieldbusFrame);
			CanConnectInfo info = m_ConnectInfo;
			if (info == null)
			{
				return false;
			}
			m_ConnectInfo = null;
			m_Subscribed = false;
			string response = m_Converter.ConvertDisconnectResponse(true, info);
			Send(() => info.CallBack.OnDisconnectResponse(invokeId, response));
			return true;
		}

		/// <summary>Refused (false) while not connected or for a frame that is no CANopen request.</summary>
		public bool TransactionRequest(string invokeId, string fieldbusFrame)
		{
			Log(fieldbusFrame);
			CanConnectInfo connection = m_ConnectInfo;
			CanTransactionInfo info = m_Converter.ConvertTransactionRequest(this, invokeId, fieldbusFrame) as CanTransactionInfo;
			if (connection == null || info == null)
			{
				return false;
			}
			Execute(info);
			m_Converter.ConvertTransactionResponse(info);
			string response = info.FieldbusFrameResponse;
			Send(() => connection.CallBack.OnTransactionResponse(invokeId, response));
			return true;
		}
		#endregion

		#region Device
		private void Execute(CanTransactionInfo info)
		{
			uint abort = 0;
			if (info is CanSDOUploadTransactionInfo upload)
			{
				byte[] data;
				abort = m_Device.Upload(upload.Index, upload.SubIndex, out data);
				upload.SetDataResponse(data);
			}
			else if (info is CanSDODownloadTransactionInfo download)
			{
				abort = m_Device.Download(download.Index, download.SubIndex, download.DataRequest);
			}
			else if (info is CanPDOTransactionInfo pdo)
			{
				pdo.SetDataResponse(m_Device.ReadProcessData());
			}
			else if (info is CanSubscribeTransactionInfo)
			{
				m_Subscribed = true;
			}
			else if (info is CanUnsubscribeTransactionInfo)
			{
				m_Subscribed = false;
			}
			if (abort != 0)
			{
				info.CommError = COMMUNICATION_ERROR.ABORT;
				info.ErrorInfo = SimulatedMwd25m.GetAbortMessage(abort);
			}
		}

		/// <summary>While subscribed, an EMCY of the sensor goes to the DTM as a transaction response without invoke id.</summary>
		private void Device_Emergency(ushort errorCode, byte errorRegister, byte[] manufacturerBytes)
		{
			CanConnectInfo connection = m_ConnectInfo;
			if (connection == null || !m_Subscribed)
			{
				return;
			}
			CanEMCYTransactionInfo info = CanEMCYTransactionInfo.MakeTransaction(connection.CommRef, errorCode, errorRegister, manufacturerBytes);
			m_Converter.ConvertTransactionResponse(info);
			string response = info.FieldbusFrameResponse;
			Send(() => connection.CallBack.OnTransactionResponse("", response));
		}
		#endregion

		#region Answers
		private void Log(string fieldbusFrame)
		{
			lock (m_RequestLog)
			{
				m_RequestLog.Add(fieldbusFrame ?? "");
			}
		}

		/// <summary>
		/// Queues the answer and posts one delivery to the creator's SynchronizationContext, or else to
		/// the thread pool. Each delivery takes the oldest answer, so answers keep the request order.
		/// </summary>
		private void Send(Action answer)
		{
			lock (m_Answers)
			{
				m_Answers.Enqueue(answer);
			}
			if (m_Context != null)
			{
				m_Context.Post(state => DeliverOne(), null);
			}
			else
			{
				ThreadPool.QueueUserWorkItem(state => DeliverOne());
			}
		}

		private void DeliverOne()
		{
			lock (m_DeliverLock)
			{
				Action answer;
				lock (m_Answers)
				{
					answer = m_Answers.Dequeue();
				}
				answer();
			}
		}
		#endregion
	}
}
