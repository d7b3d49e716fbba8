/*
 * Base class for the CAN transactions, giving typed access to the connection's CanConnectInfo and
 * its node ID.
 */
using Jigfdt.Fdt100;
using SELBERO.DTM.General;
using SELBERO.DTM.Communication;
using CWGenericBase;

namespace FSCanCommunication
{
    public class CanTransactionInfo : TransactionInfo
    {
        public CanTransactionInfo()
        {
        }

        public CanConnectInfo ConnectInfo
        {
            get
            {
                // Casts the base connection info; null passes through, while connection info of
                // another type throws InvalidCastException.
                return ((CanConnectInfo)base.ConnectInfo);
            }
        }

        public virtual byte NodeId
        {
            get
            {
                // Node ID 0 is returned while no connection info is attached.
                byte nodeId = 0;
                if (ConnectInfo != null)
                {
                    nodeId = ConnectInfo.NodeId;
                }
                return nodeId;
            }
        }
    }
}
