/*
 * Protocol identifiers with display names for CANopen and PFCANopen, two object dictionary indices
 * and a message resource key.
 */
using System;
using System.Runtime.InteropServices;

namespace FSCanCommunication
{
    [ComVisible(false)]
    public class CanConsts
    {
        public const string CPROTID_CAN = "5ACF9421-8950-4d76-845D-0DBA019A4944";
        public const string CPROTNAME_CAN = "CANopen";

        public const string CPROTID_PFCAN = "9A8863B0-AF3D-4107-A21E-93344CC6C6B0";
        public const string CPROTNAME_PFCAN = "PFCANopen";

        /// <summary>
        /// Subindices 1, 2 and 3 of this identity object hold vendor ID, product code and revision,
        /// as CanConnectValidator reads them.
        /// </summary>
        public const UInt16 CINDEX_IDENTITY = 0x1018; // 4120
        public const UInt16 CINDEX_DEVICENAME = 0x1008; // 4104

        public const string CMSG_DEVICENOTCOMPATIBLE = "MsgDeviceNotCompatible";
    };
}
