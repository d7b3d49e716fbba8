/*
 * Runs a device connection through the states Offline, Connecting, Validating, Online and
 * Disconnecting, and sends transactions strictly one at a time. ConnectRequest asks the frame's
 * channel to connect; OnConnectResponse then runs the validator's transactions as a block, and
 * ValidateFinished either makes the connection online or disconnects. Every request goes into one
 * queue, and SendNext sends the head only when no request is in flight. OnTransactionResponse
 * matches the reply by invoke id, hands it to its callback and sends the next request.
 * Disconnecting fails every waiting request with NOCONNECTION, unless the configuration says to
 * drain the queue first.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CWBaseDefinitions;
using CWGenericBase;
using Jigfdt.Fdt100;
using SELBERO.DTM.BusinessObject;

namespace SELBERO.DTM.Communication
{
	/// <summary>
	/// The communication part of a device DTM: connects through the frame's channel, validates the
	/// device, and runs transactions one after the other, alone or as blocks, routing each response
	/// to its callback.
	/// </summary>
	[ComVisible(false)]
	public abstract class DeviceComm : CWBaseCommModule, ITransactionCallback, IFdtCommunicationEvents
	{
		#region Types
		enum enumState { Offline, Connecting, Validating, Online, Disconnecting }

		/// <summary>Settings the protocol layer chooses.</summary>
		[ComVisible(false)]
		public class CommConfiguration
		{
			/// <summary>Requests queued before a disconnect are still run.</summary>
			public bool PerformTransactionsOnDisconnect { get; set; }
			/// <summary>An upload or download while offline connects first.</summary>
			public bool DirectConnect { get; set; }
		}

		/// <summary>
		/// One queued transaction; Block is null for a request made on its own.
		/// </summary>
		class Request
		{
			public TransactionInfo Info;
			public ITransactionCallback Callback;
			public BlockState Block;
		}

		class BlockState
		{
			public TransactionBlock Block;
			public ITransactionCallback Callback;
			/// <summary>
			/// Responses the block still waits for; when it falls to zero the block's end state is
			/// raised.
			/// </summary>
			public int Open;
			/// <summary>
			/// Set once any response in the block reports NOCONNECTION, which turns FINISHED into
			/// STARTED_COMMERROR.
			/// </summary>
			public bool CommError;
		}
		#endregion

		#region Members
		readonly object m_Lock = new object();
		readonly Queue<Request> m_Queue = new Queue<Request>();
		readonly string[] m_SupportedProtocolIds;
		/// <summary>
		/// The request whose response is awaited; while it is set, SendNext sends nothing.
		/// </summary>
		Request m_Current;
		enumState m_State = enumState.Offline;
		int m_InvokeCount;
		string m_ConnectInvokeId;
		string m_DisconnectInvokeId;
		/// <summary>
		/// Set when a disconnect must wait for the queue to empty; SendNext then sends the
		/// disconnect.
		/// </summary>
		bool m_DisconnectAfterQueue;
		bool m_ReleaseAfterDisconnect;
		/// <summary>
		/// Remembers that validation succeeded, so that data items hear OnCommunicationReleased
		/// only after a real online phase.
		/// </summary>
		bool m_WasOnline;
		CWBaseXMLConverter m_Converter;
		ConnectValidator m_Validator;
		#endregion

		#region Constructors
		protected DeviceComm() : this(new string[0])
		{
		}

		protected DeviceComm(params string[] supportedprotocolids)
		{
			m_SupportedProtocolIds = supportedprotocolids;
			Configuration = new CommConfiguration();
		}
		#endregion

		#region Properties
		public CommConfiguration Configuration { get; private set; }

		public BaseBo BOModule
		{
			get { return (BaseBo)DTMModule.BOModule; }
		}

		/// <summary>Connected and the device validated.</summary>
		public bool IsConnected
		{
			get { return m_State == enumState.Online; }
		}

		public bool IsOffline
		{
			get { return m_State == enumState.Offline; }
		}
		#endregion

		/// <summary>Makes the converter and the validator for a protocol of the DTM.</summary>
		protected abstract void GetCommunicationHelpers(string protocolid, out CWBaseXMLConverter xmlconverter, out ConnectValidator connectvalidator);

		#region Connect and disconnect
		public bool ConnectRequest()
		{
			string protocolid;
			string frame;
			lock (m_Lock)
			{
				// A second call while connecting or online starts nothing and reports whether the
				// connection is already usable.
				if (m_State != enumState.Offline || Communication == null || m_SupportedProtocolIds.Length == 0)
				{
					return m_State == enumState.Online;
				}
				// Only the first supported protocol is ever used to connect.
				protocolid = m_SupportedProtocolIds[0];
				GetCommunicationHelpers(protocolid, out m_Converter, out m_Validator);
				m_Converter.CommModule = this;
				DataItems.DataItem nodeid = BOModule.GetExtensionVar(enumExtensionVariable.Can_CanNodeID);
				// Without a node-id item the bus address is "0".
				BusAddress = nodeid != null ? nodeid.ValueString : "0";
				frame = m_Converter.ConnectRequest();
				m_State = enumState.Connecting;
				m_ConnectInvokeId = NewInvokeId();
			}
			// The channel is called outside the lock because it may answer before this call
			// returns.
			if (!Communication.ConnectRequest(this, m_ConnectInvokeId, protocolid, frame))
			{
				m_State = enumState.Offline;
				BOModule.OnConnectFailed("");
				return false;
			}
			return true;
		}

		public override bool DisconnectRequest()
		{
			return Disconnect(false);
		}

		/// <summary>Disconnects and, with release, tells the frame when the channel may be released.</summary>
		public bool Disconnect(bool release)
		{
			lock (m_Lock)
			{
				if (m_State == enumState.Offline || m_State == enumState.Disconnecting)
				{
					return false;
				}
				// The OR keeps a release that an earlier call already asked for.
				m_ReleaseAfterDisconnect |= release;
				// While requests are still pending, this only marks the disconnect; the last
				// response sends it through SendNext.
				if (Configuration.PerformTransactionsOnDisconnect && m_State == enumState.Online && (m_Current != null || m_Queue.Count > 0))
				{
					m_DisconnectAfterQueue = true;
					return true;
				}
			}
			SendDisconnect();
			return true;
		}

		void SendDisconnect()
		{
			lock (m_Lock)
			{
				m_State = enumState.Disconnecting;
				m_DisconnectAfterQueue = false;
				m_DisconnectInvokeId = NewInvokeId();
			}
			FailQueued();
			// When no channel is present or it refuses the request, the disconnect response is
			// simulated so the state still reaches Offline.
			if (Communication == null || !Communication.DisconnectRequest(m_DisconnectInvokeId, m_Converter.DisconnectRequest()))
			{
				OnDisconnectResponse(m_DisconnectInvokeId, "");
			}
		}

		public void OnConnectResponse(string invokeId, string response)
		{
			// Stale or repeated connect answers are ignored by comparing the invoke id and the
			// state.
			if (invokeId != m_ConnectInvokeId || m_State != enumState.Connecting)
			{
				return;
			}
			string error;
			string commref = ((BaseXMLConverter)m_Converter).GetConnectResponseCommRef(response, out error);
			if (commref == null)
			{
				m_State = enumState.Offline;
				BOModule.OnConnectFailed(error);
				return;
			}
			CommunicationReference = commref;
			m_State = enumState.Validating;
			// Validating counts as CanSend, so the validator's transactions run through the normal
			// queue, and the validator, as the block callback, ends with ValidateFinished.
			TransactionRequest(new TransactionBlock(TRANSACTION_TYPE.NONE), m_Validator.GetValidationTransactions(), m_Validator);
		}

		public void OnDisconnectResponse(string invokeId, string response)
		{
			bool release;
			bool wasonline;
			lock (m_Lock)
			{
				if (invokeId != m_DisconnectInvokeId || m_State != enumState.Disconnecting)
				{
					return;
				}
				m_State = enumState.Offline;
				CommunicationReference = null;
				release = m_ReleaseAfterDisconnect;
				m_ReleaseAfterDisconnect = false;
				wasonline = m_WasOnline;
				m_WasOnline = false;
			}
			// After a failed validation the disconnect releases nothing from the items, because
			// m_WasOnline was never set.
			if (wasonline)
			{
				BOModule.OnCommunicationReleased();
			}
			if (release)
			{
				DTMModule.Events.OnPreparedToReleaseCommunication();
			}
		}

		internal void ValidateFinished(bool success)
		{
			OnConnectValidateFinished(success);
		}

		/// <summary>Called with the validator's result; a validated device is online.</summary>
		protected virtual void OnConnectValidateFinished(bool success)
		{
			if (success && m_State == enumState.Validating)
			{
				m_State = enumState.Online;
				m_WasOnline = true;
				BOModule.OnCommunicationConnected();
			}
			else if (m_State != enumState.Disconnecting && m_State != enumState.Offline)
			{
				// A failed validation, or a result that arrives in a state other than Validating,
				// ends the connection.
				DisconnectRequest();
			}
		}
		#endregion

		#region Transactions
		/// <summary>Queues one request; true means it was accepted, not that the device accepted it.</summary>
		public bool TransactionRequest(TransactionInfo info, ITransactionCallback callback)
		{
			lock (m_Lock)
			{
				// A request is refused, not queued, while offline, connecting or disconnecting.
				if (!CanSend)
				{
					return false;
				}
				m_Queue.Enqueue(new Request { Info = info, Callback = callback });
			}
			SendNext();
			return true;
		}

		/// <summary>Runs a queue as one block: STARTED, the responses, then FINISHED (STARTED_COMMERROR when the connection ended).</summary>
		public bool TransactionRequest(TransactionBlock block, TransactionQueue queue, ITransactionCallback callback)
		{
			// A null queue counts as an empty block.
			BlockState state = new BlockState { Block = block, Callback = callback, Open = queue == null ? 0 : queue.Count };
			lock (m_Lock)
			{
				if (!CanSend)
				{
					return false;
				}
			}
			callback.OnTransactionBlockStateChange(block, TBLOCK_STATE.STARTED);
			// An empty block is reported as started and finished at once, and nothing is queued.
			if (state.Open == 0)
			{
				callback.OnTransactionBlockStateChange(block, TBLOCK_STATE.FINISHED);
				return true;
			}
			// All of the block's transactions are queued in one lock, so no other request can fall
			// between them.
			lock (m_Lock)
			{
				foreach (TransactionInfo info in queue)
				{
					m_Queue.Enqueue(new Request { Info = info, Callback = callback, Block = state });
				}
			}
			SendNext();
			return true;
		}

		bool CanSend
		{
			get { return m_State == enumState.Online || m_State == enumState.Validating; }
		}

		void SendNext()
		{
			Request request;
			lock (m_Lock)
			{
				if (m_Current != null || !CanSend)
				{
					return;
				}
				if (m_Queue.Count == 0)
				{
					// A drained queue with a pending disconnect gives a null request, which is the
					// signal to disconnect.
					if (m_DisconnectAfterQueue)
					{
						request = null;
					}
					else
					{
						return;
					}
				}
				else
				{
					request = m_Current = m_Queue.Dequeue();
					// A new invoke id is set just before sending, so a late reply to an earlier
					// request finds no match.
					request.Info.InvokeID = NewInvokeId();
					m_Converter.ConvertTransactionRequest(request.Info);
				}
			}
			if (request == null)
			{
				SendDisconnect();
			}
			else if (!Communication.TransactionRequest(request.Info.InvokeID, request.Info.FieldbusFrameRequest))
			{
				// The failed request is delivered with NOCONNECTION, and the next one is tried at
				// once, so one refused send does not stop the queue.
				lock (m_Lock)
				{
					m_Current = null;
				}
				Fail(request);
				SendNext();
			}
		}

		/// <summary>A response frame of the channel; frames that answer no pending request are dropped.</summary>
		public virtual void OnTransactionResponse(string invokeId, string response)
		{
			Request request;
			lock (m_Lock)
			{
				// Replies with another invoke id, or with none pending, are dropped.
				if (m_Current == null || m_Current.Info.InvokeID != invokeId)
				{
					return;
				}
				request = m_Current;
				m_Current = null;
			}
			((BaseXMLConverter)m_Converter).ConvertTransactionResponse(request.Info, response);
			// The callback sees the response before the block count drops, so the block's end
			// state always comes after its last response.
			Deliver(request);
			SendNext();
		}

		void Deliver(Request request)
		{
			request.Callback.OnTransactionResponse(request.Info);
			BlockState block = request.Block;
			if (block != null)
			{
				block.CommError |= request.Info.CommError == COMMUNICATION_ERROR.NOCONNECTION;
				// For example, a block of three where the second response has NOCONNECTION counts
				// Open 3, 2, 1, 0 and then raises STARTED_COMMERROR.
				if (--block.Open == 0)
				{
					block.Callback.OnTransactionBlockStateChange(block.Block, block.CommError ? TBLOCK_STATE.STARTED_COMMERROR : TBLOCK_STATE.FINISHED);
				}
			}
		}

		void Fail(Request request)
		{
			request.Info.CommError = COMMUNICATION_ERROR.NOCONNECTION;
			Deliver(request);
		}

		void FailQueued()
		{
			// Requests are collected under the lock but failed outside it, so callbacks run
			// without holding it.
			List<Request> failed = new List<Request>();
			lock (m_Lock)
			{
				if (m_Current != null)
				{
					failed.Add(m_Current);
					m_Current = null;
				}
				failed.AddRange(m_Queue);
				m_Queue.Clear();
			}
			failed.ForEach(Fail);
		}

		string NewInvokeId()
		{
			// The ids run Invoke1, Invoke2 and so on, shared by connect, disconnect and
			// transactions.
			return "Invoke" + (++m_InvokeCount);
		}
		#endregion

		#region ITransactionCallback
		public virtual void OnTransactionResponse(BaseTransactionInfo TInfo)
		{
		}

		public virtual void OnTransactionBlockStateChange(TransactionBlock TBlock, TBLOCK_STATE blockState)
		{
		}
		#endregion
	}
}
