using System.Runtime.InteropServices;
using CWGenericBase;

namespace SELBERO.DTM.Communication
{
	/// <summary>
	/// Checks after a connect that the device is the one the DTM is made for. DeviceComm runs the
	/// validation transactions as one block with the validator as callback; the validator reports
	/// its result with OnValidateFinished.
	/// </summary>
	[ComVisible(false)]
	public abstract class ConnectValidator : DisposableBaseClass, ITransactionCallback
	{
		readonly CWBaseDTM m_Dtm;

		protected ConnectValidator(CWBaseDTM dtm)
		{
			m_Dtm = dtm;
		}

		/// <summary>The reads to run after connect; null when disposed.</summary>
		public abstract TransactionQueue GetValidationTransactions();

		public abstract void OnTransactionBlockStateChange(TransactionBlock TBlock, TBLOCK_STATE blockState);

		public abstract void OnTransactionResponse(BaseTransactionInfo TInfo);

		protected void OnValidateFinished(bool success)
		{
			DeviceComm comm = m_Dtm.CommModule as DeviceComm;
			if (comm != null)
			{
				comm.ValidateFinished(success);
			}
		}
	}
}
