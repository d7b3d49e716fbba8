/*
 * Carries one network management command type for a communication reference; outside subclasses
 * only MakeTransaction builds it, and the type cannot change afterwards.
 */
using System.Runtime.InteropServices;

namespace FSCanCommunication
{
    [ComVisible(false)]
    public class CanNMTTransactionInfo : CanTransactionInfo
    {
        public static CanNMTTransactionInfo MakeTransaction(string commref, enumNMTType nmttype)
        {
            return new CanNMTTransactionInfo(commref, nmttype);
        }

        protected CanNMTTransactionInfo(string commref, enumNMTType nmttype)
        {
            this.CommRef = commref;
            NMTType = nmttype;
        }


        public enumNMTType NMTType { get; private set; }
    }
}
