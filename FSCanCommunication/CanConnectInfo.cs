/*
 * Connection record that adds the CAN node ID to the base connect data; only code in this assembly
 * can create one.
 */
namespace FSCanCommunication
{
    public class CanConnectInfo : CWGenericBase.BaseConnectInfo
    {
        internal CanConnectInfo(Jigfdt.Fdt100.IFdtCommunicationEvents callBack, string invokeId, string strConnectRequestDoc, byte nodeid) : base(callBack, invokeId, strConnectRequestDoc)
        {
            NodeId = nodeid;
        }
        public byte NodeId { get; private set; }
    }
}
