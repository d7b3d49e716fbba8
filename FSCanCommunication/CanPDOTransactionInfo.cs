/*
 * Holds a process data exchange for a communication reference. The response bytes are set after
 * creation with SetDataResponse and can be read raw, as UTF-8 text or as their first byte.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace FSCanCommunication
{
    [ComVisible(false)]
    public class CanPDOTransactionInfo : CanTransactionInfo
    {
        /// <summary>
        /// Stays null until SetDataResponse is called, which stores the given array itself.
        /// </summary>
        private byte[] m_DataResponse = null;

        public static CanPDOTransactionInfo MakeTransaction(string commref)
        {
            return new CanPDOTransactionInfo(commref);
        }

        protected CanPDOTransactionInfo(string commref)
        {
            this.CommRef = commref;
        }

        public void SetDataResponse(byte[] dataresponse)
        {
            m_DataResponse = dataresponse;
        }

        public byte[] DataResponse
        {
            get
            {
                return m_DataResponse;
            }
        }

        public string DataResponseString
        {
            get
            {
                // An empty string is returned both when there is no response and when it has zero
                // length, so the two cases look the same here.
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

        public byte DataResponseByte
        {
            get
            {
                // Returns 0 when there is no data, which looks the same as a real first byte of 0.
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
    }
}
