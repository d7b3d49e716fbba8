/*
 * Carries one CANopen emergency message: its 16-bit error code, its error register byte and any
 * additional error bytes. These are set once through MakeTransaction and are read-only afterwards.
 */
using System;
using System.Runtime.InteropServices;

namespace FSCanCommunication
{
    [ComVisible(false)]
    public class CanEMCYTransactionInfo : CanTransactionInfo
    {
        public static CanEMCYTransactionInfo MakeTransaction(string commref, UInt16 emcyErrorCode, byte errorRegister, byte[] addErrorBytes)
        {
            return new CanEMCYTransactionInfo(commref, emcyErrorCode, errorRegister, addErrorBytes);
        }

        protected CanEMCYTransactionInfo(string commref, UInt16 errorcode, byte errorregister, byte[] additionalerrorbytes)
        {
            this.CommRef = commref;
            ErrorCode = errorcode;
            ErrorRegister = errorregister;
            // The array is kept as passed, with no null check, so later changes by the caller show
            // through.
            AdditionalErrorBytes = additionalerrorbytes;
        }


        public UInt16 ErrorCode { get; private set; }
        public byte ErrorRegister { get; private set; }
        public byte[] AdditionalErrorBytes { get; private set; }
    }
}
