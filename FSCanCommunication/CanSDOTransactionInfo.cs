/*
 * Two SDO transaction types. Uploads read one object dictionary entry, given by index and
 * subindex, and get the device's answer later through SetDataResponse. Downloads carry the bytes
 * to write to an entry, given as raw bytes or as a string that is UTF-8 encoded. Both are created
 * only through their static MakeTransaction methods.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace FSCanCommunication
{
    [ComVisible(false)]
    public class CanSDOUploadTransactionInfo : CanTransactionInfo
    {
        private UInt16 m_Index = 0;
        private byte m_SubIndex = 0;
        /// <summary>
        /// Defaults to true, and only the four-argument MakeTransaction can set it to false; the
        /// code that runs the transaction reads it through UploadFlag.
        /// </summary>
        private bool m_UploadFlag = true;

        private byte[] m_DataResponse = null;

        /// <summary>
        /// Builds a read with UploadFlag true; CanConnectValidator uses it with index 0x1018 and
        /// subindices 1 to 3.
        /// </summary>
        public static CanSDOUploadTransactionInfo MakeTransaction(string commref, UInt16 readindex, byte readsubindex)
        {
            return new CanSDOUploadTransactionInfo(commref, readindex, readsubindex, true);
        }

        public static CanSDOUploadTransactionInfo MakeTransaction(string commref, UInt16 readindex, byte readsubindex, bool uploadflag)
        {
            return new CanSDOUploadTransactionInfo(commref, readindex, readsubindex, uploadflag);
        }

        protected CanSDOUploadTransactionInfo(string commref, UInt16 readindex, byte readsubindex, bool uploadflag)
        {
            this.CommRef = commref;
            m_Index = readindex;
            m_SubIndex = readsubindex;
            m_UploadFlag = uploadflag;
        }


        /// <summary>
        /// Keeps the array itself; DataResponse stays null until this is called.
        /// </summary>
        public void SetDataResponse(byte[] dataresponse)
        {
            m_DataResponse = dataresponse;
        }

        public UInt16 Index
        {
            get
            {
                return m_Index;
            }
        }

        public byte SubIndex
        {
            get
            {
                return m_SubIndex;
            }
        }

        public byte[] DataResponse
        {
            get
            {
                return m_DataResponse;
            }
        }

        /// <summary>
        /// Decodes the whole response as UTF-8; null or empty data gives an empty string.
        /// </summary>
        public string DataResponseString
        {
            get
            {
                string dataResponseString = "";
                if (m_DataResponse != null)
                {
                    if (m_DataResponse.Length > 0)
                    {
                        UTF8Encoding enc = new UTF8Encoding();
                        dataResponseString = enc.GetString(m_DataResponse);
                    }
                }
                return dataResponseString;
            }
        }

        /// <summary>
        /// First byte only, or 0 when there is no data, so a one-byte value of 0 and a missing
        /// response look alike.
        /// </summary>
        public byte DataResponseByte
        {
            get
            {
                byte DataResponseByte = 0;
                if (m_DataResponse != null)
                {
                    if (m_DataResponse.Length > 0)
                    {
                        DataResponseByte = m_DataResponse[0];
                    }
                }
                return DataResponseByte;
            }
        }

        public bool UploadFlag 
        {
            get
            {
                return m_UploadFlag;
            }
        }
    }

    [ComVisible(false)]
    public class CanSDODownloadTransactionInfo : CanTransactionInfo
    {
        private UInt16 m_Index = 0;
        private byte m_SubIndex = 0;

        private byte[] m_DataRequest = null;

        public static CanSDODownloadTransactionInfo MakeTransaction(string commref, UInt16 index, byte subindex, byte[] datarequest)
        {
            return new CanSDODownloadTransactionInfo(commref, index, subindex, datarequest);
        }

        /// <summary>
        /// The text is stored as its UTF-8 bytes with no terminating zero, so "AB" becomes the two
        /// bytes 0x41 0x42.
        /// </summary>
        public static CanSDODownloadTransactionInfo MakeTransaction(string commref, UInt16 index, byte subindex, string datarequest)
        {
            UTF8Encoding enc = new UTF8Encoding();
            return new CanSDODownloadTransactionInfo(commref, index, subindex, enc.GetBytes(datarequest));
        }

        private CanSDODownloadTransactionInfo(string commref, UInt16 index, byte subindex, byte[] writerequest)
        {
            this.CommRef = commref;
            m_Index = index;
            m_SubIndex = subindex;
            // A null request becomes an empty array, so DataRequest is not null after
            // construction; only the constructor applies this, not the setter.
            if (writerequest == null)
            {
                m_DataRequest = new byte[0];
            }
            else
            {
                m_DataRequest = writerequest;
            }
        }

        public UInt16 Index
        {
            get
            {
                return m_Index;
            }
        }

        public byte SubIndex
        {
            get
            {
                return m_SubIndex;
            }
        }

        public byte[] DataRequest
        {
            get
            {
                return m_DataRequest;
            }
            set
            {
                m_DataRequest = value;
            }
        }
    }
}
