/*
 * Transfers a text variable as the UTF-8 bytes of a CAN object. With a data length of 0, as from
 * the first two constructors, the text is sent at its natural length and read back untrimmed. With
 * a positive length, it is cut or padded with spaces to exactly that many bytes, and trailing
 * whitespace is trimmed on read.
 */
using System;
using System.Runtime.InteropServices;
using CWGenericBase;
using FSCanCommunication;
using SELBERO.DTM.BusinessObject;

namespace SELBERO.PROTOCOL.CAN.Cmds
{
    [ComVisible(false)]
    public class CanCmdString : CanBaseCmd
    {
        #region Members
        /// <summary>
        /// Fixed payload size in bytes; 0 means variable length.
        /// </summary>
        private int m_Datalength;
        #endregion

        #region static Methods
        /// <summary>
        /// Conversion of a response from net and return a string
        /// </summary>
        public static string GetResponseValue(byte[] response, bool trimend = true)
        {
            // Null or empty input gives an empty string. NUL characters are removed wherever they
            // occur, and trimend then removes trailing whitespace; for example, the bytes of "AB
            // " followed by a NUL give "AB".
            string retvalue = "";

            if (response != null && response.Length > 0)
            {
                retvalue = System.Text.Encoding.UTF8.GetString(response);

                // delete embedded binary zero chars
                retvalue = retvalue.Replace("\0", string.Empty);

                if (trimend)
                {
                    retvalue = retvalue.TrimEnd();
                }

            }

            return retvalue;
        }

        #endregion

        #region Constructors
        public CanCmdString(BaseBo bo, UInt16 index, byte subindex, Enum var) : base(bo, index, subindex, Convert.ToInt32(var))
        {
        }

        public CanCmdString(BaseBo bo, UInt16 index, byte subindex, int var) : base(bo, index, subindex, var)
        {
        }

        public CanCmdString(BaseBo bo, int datalength, UInt16 index, byte subindex, int var) : base(bo,  index, subindex, var)
        {
            m_Datalength = datalength;
        }
        #endregion

        protected override byte[] GetCmdData()
        {
            byte[] data = null;
            CWGenericDataType vo = GetObject(0);

            if (vo != null)
            {
                // convert the first register
                data = System.Text.Encoding.UTF8.GetBytes(vo.String);

                // Example: "AB" with length 4 becomes 41 42 20 20. "ABCDEF" with length 4 keeps
                // only the first four bytes, and the padding loop does not run.
                if (m_Datalength > 0)
                {
                    byte[] word = data;
                    data = new byte[m_Datalength];

                    for (int i = 0; i < word.Length && i < m_Datalength; i++)
                    {
                        data[i] = word[i];
                    }

                    // fill out empty bytes with 0x20 = space char
                    for (int i = word.Length; i < m_Datalength; i++)
                    {
                        data[i] = (byte)32;
                    }
                }
            }

            // Null when there is no object at position 0.
            return data;
        }

        protected override bool SetCmdData(byte[] response)
        {
            bool ret = false;

            if (response != null)
            {
                // Trimming is applied only with a fixed length, because the padding spaces added
                // on write would otherwise stay in the value read back.
                CWGenericDataType vo = GetObject(0);
                if (vo != null)
                {
                    // convert the first register

                    vo.Value = GetResponseValue(response,  m_Datalength != 0);
                    ret = true;
                }
            }

            return ret;
        }
    }
}
