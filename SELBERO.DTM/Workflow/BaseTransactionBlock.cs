using System.Runtime.InteropServices;
using CWGenericBase;

namespace SELBERO.DTM.Workflow
{
	public enum enumBaseBlockType
	{
		UPLOAD,
		DOWNLOAD,
	}

	/// <summary>
	/// A transaction block that also says whether it reads from or writes to the device, for blocks
	/// whose transaction type does not tell it (single value writes).
	/// </summary>
	[ComVisible(false)]
	public class BaseTransactionBlock : TransactionBlock
	{
		public BaseTransactionBlock(TRANSACTION_TYPE type, enumBaseBlockType blocktype) : base(type)
		{
			BlockType = blocktype;
		}

		public enumBaseBlockType BlockType { get; private set; }
	}
}
