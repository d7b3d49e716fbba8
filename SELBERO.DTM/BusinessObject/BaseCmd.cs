using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CWBaseDefinitions;
using CWGenericBase;
using SELBERO.DTM.Communication;
using SELBERO.DTM.DataItems;
using SELBERO.DTM.General;

namespace SELBERO.DTM.BusinessObject
{
	/// <summary>
	/// A command: reads or writes one device object and moves its data from and to the data items
	/// of its var list. Responses are routed to it by its hash key.
	/// </summary>
	[ComVisible(false)]
	public abstract class BaseCmd : BaseClass
	{
		#region Members
		readonly object m_LockObject = new object();
		readonly List<int> m_VarList = new List<int>();
		#endregion

		#region Constructor
		protected BaseCmd(BaseBo bo, string hashkey, int var, params int[] vars) : base(bo.Tracer)
		{
			Bo = bo;
			Hashkey = hashkey;
			Dataset = DATASET.DATASET_DEFAULT;
			m_VarList.Add(var);
			m_VarList.AddRange(vars);
		}
		#endregion

		#region Properties
		public BaseBo Bo { get; private set; }
		public string Hashkey { get; private set; }
		/// <summary>The data set that GetObject reads and writes.</summary>
		public DATASET Dataset { get; set; }
		/// <summary>The var ids in constructor order.</summary>
		public IList<int> VarList
		{
			get { return m_VarList; }
		}

		/// <summary>Lock shared by all code that switches Dataset.</summary>
		protected object LockObject
		{
			get { return m_LockObject; }
		}

		/// <summary>False makes a download skip this command.</summary>
		public virtual bool IsValidForDeviceWrite
		{
			get { return true; }
		}

		/// <summary>Set by AddCmd: written when its item changes while online.</summary>
		internal bool DirectWrite { get; set; }
		internal bool Download { get; set; }
		internal bool Upload { get; set; }
		/// <summary>Commands of one group are written together, in the order they were added.</summary>
		internal string Group { get; set; }
		#endregion

		#region Transactions
		public abstract TransactionInfo GetReadTransaction(string commref);
		public abstract TransactionInfo GetWriteTransaction(string commref);
		public abstract TransactionInfo GetWriteTransaction(string commref, int? varid);
		public abstract TransactionInfo GetWriteTransaction(string commref, DATASET dataset, int? varid);

		/// <summary>The bytes to write; null when the command writes nothing.</summary>
		protected virtual byte[] GetCmdData()
		{
			return null;
		}

		/// <summary>Stores a read response into the data items of the current data set.</summary>
		protected abstract bool SetCmdData(BaseTransactionInfo info);

		public virtual bool OnWriteTransactionResponse(BaseTransactionInfo info)
		{
			return info.CommError == COMMUNICATION_ERROR.NO_ERROR;
		}

		public bool OnReadTransactionResponse(DATASET dataset, BaseTransactionInfo info)
		{
			lock (m_LockObject)
			{
				DATASET olddataset = Dataset;
				Dataset = dataset;
				try
				{
					return SetCmdData(info);
				}
				finally
				{
					Dataset = olddataset;
				}
			}
		}

		public bool OnReadTransactionResponse(BaseTransactionInfo info)
		{
			lock (m_LockObject)
			{
				return SetCmdData(info);
			}
		}
		#endregion

		#region Data access
		/// <summary>The value of VarList[index] in the current data set, or null.</summary>
		protected CWGenericDataType GetObject(int index)
		{
			return index < m_VarList.Count ? Bo.GetObject(Dataset, m_VarList[index]) : null;
		}

		public DataItem GetDataItem(int varid)
		{
			return Bo.GetDataItem(varid);
		}

		protected DataItem<T> GetDataItem<T>(int varid)
		{
			return Bo.GetDataItem(varid) as DataItem<T>;
		}

		protected DataItem<T> GetDataItem<T>(Enum var)
		{
			return Bo.GetDataItem<T>(var);
		}
		#endregion
	}
}
