using System.Collections.Generic;
using System.Runtime.InteropServices;
using CWGenericBase;

namespace SELBERO.DTM.Communication
{
	/// <summary>
	/// A transaction of this DTM framework: its connection and the error details of a failed one.
	/// </summary>
	[ComVisible(false)]
	public class TransactionInfo : BaseTransactionInfo
	{
		public string CommRef { get; protected set; }
		public BaseConnectInfo ConnectInfo { get; set; }
		public string ErrorInfo { get; set; }
	}

	/// <summary>
	/// Transactions to be run one after the other as one block.
	/// </summary>
	[ComVisible(false)]
	public class TransactionQueue : Queue<TransactionInfo>
	{
	}

	public enum enumCommunicationType
	{
		Serial,
	}
}
