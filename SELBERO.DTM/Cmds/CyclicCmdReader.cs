using System;
using System.Runtime.InteropServices;
using System.Threading;
using CWGenericBase;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.Communication;

namespace SELBERO.DTM.Cmds
{
	/// <summary>
	/// Reads one command's object from the device every cycle while the DTM is online and the reader
	/// is enabled. The values go to the online data set. A count-down read disables the reader
	/// after that many reads.
	/// </summary>
	[ComVisible(false)]
	public class CyclicCmdReader : ITransactionCallback
	{
		#region Members
		readonly CWBaseDTM m_Dtm;
		readonly BaseCmd m_Cmd;
		readonly int m_CycleTime;
		readonly bool m_ReadOnce;
		readonly object m_Lock = new object();
		bool m_Enabled = true;
		bool m_Pending;
		int m_CountDown;
		Timer m_Timer;
		#endregion

		public CyclicCmdReader(CWBaseDTM dtm, BaseCmd cmd, int cycletimems, bool readonce)
		{
			m_Dtm = dtm;
			m_Cmd = cmd;
			m_CycleTime = cycletimems;
			m_ReadOnce = readonce;
		}

		/// <summary>Raised only when Enabled really changes.</summary>
		public event EventHandler EnabledChanged;

		public bool Enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled != value)
				{
					m_Enabled = value;
					if (EnabledChanged != null)
					{
						EnabledChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>Reads count times and then disables the reader; 0 reads without limit.</summary>
		public void StartCountDownRead(int count)
		{
			m_CountDown = count;
		}

		internal void Start()
		{
			lock (m_Lock)
			{
				m_Pending = false;
				if (m_Timer == null)
				{
					m_Timer = new Timer(OnCycle, null, m_CycleTime, m_CycleTime);
				}
			}
		}

		internal void Stop()
		{
			lock (m_Lock)
			{
				if (m_Timer != null)
				{
					m_Timer.Dispose();
					m_Timer = null;
				}
			}
		}

		void OnCycle(object state)
		{
			DeviceComm comm = m_Dtm.CommModule as DeviceComm;
			lock (m_Lock)
			{
				if (m_Pending || !m_Enabled || comm == null || !comm.IsConnected)
				{
					return;
				}
				m_Pending = true;
			}
			TransactionInfo info = m_Cmd.GetReadTransaction(comm.CommunicationReference);
			info.Type = TRANSACTION_TYPE.ONLINE_READ;
			if (!comm.TransactionRequest(info, this))
			{
				m_Pending = false;
			}
		}

		#region ITransactionCallback
		public void OnTransactionResponse(BaseTransactionInfo TInfo)
		{
			((BaseBo)m_Dtm.BOModule).OnTransactionResponse(TInfo);
			m_Pending = false;
			if (m_ReadOnce || (m_CountDown > 0 && --m_CountDown == 0))
			{
				Enabled = false;
			}
		}

		public void OnTransactionBlockStateChange(TransactionBlock TBlock, TBLOCK_STATE blockState)
		{
		}
		#endregion
	}
}
