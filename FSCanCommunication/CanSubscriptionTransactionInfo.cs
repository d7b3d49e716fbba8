/*
 * Two marker transactions, one that subscribes and one that unsubscribes, which carry only a
 * communication reference. The type itself says which request is meant, and each can only be
 * created through its static MakeTransaction.
 */
using System.Runtime.InteropServices;

namespace FSCanCommunication
{
    [ComVisible(false)]
    public class CanUnsubscribeTransactionInfo : CanTransactionInfo
    {
        public static CanUnsubscribeTransactionInfo MakeTransaction(string commref)
        {
            return new CanUnsubscribeTransactionInfo(commref);
        }

        protected CanUnsubscribeTransactionInfo(string commref)
        {
            this.CommRef = commref;
        }
    }

    [ComVisible(false)]
    public class CanSubscribeTransactionInfo : CanTransactionInfo
    {
        public static CanSubscribeTransactionInfo MakeTransaction(string commref)
        {
            return new CanSubscribeTransactionInfo(commref);
        }

        protected CanSubscribeTransactionInfo(string commref)
        {
            this.CommRef = commref;
        }
    }
}
