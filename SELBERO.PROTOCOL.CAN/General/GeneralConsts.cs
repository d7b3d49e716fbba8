/*
 * Keys for localized error messages about upload, download and value writes, visible only within
 * this assembly.
 */
using System.Runtime.InteropServices;

namespace SELBERO.PROTOCOL.CAN.General
{
    [ComVisible(false)]
    internal class GeneralConsts
    {
        #region 国际化常数定义

        public const string CMSG_UPLOADERROR = "MsgUploadError";
        public const string CMSG_DOWNLOADERROR = "MsgDownloadError";
        public const string CMSG_WRITEVALUEERROR = "MsgWriteValueError";

        #endregion
    }
}
