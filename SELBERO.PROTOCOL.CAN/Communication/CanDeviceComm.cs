/*
 * Base communication layer for CAN devices that can also collect emergency (EMCY) messages. After
 * a successful connect, it clears the EMCY list and sends a subscribe transaction. Responses
 * containing EMCYWrite are parsed into CanEMCYInfo entries instead of going to the base handler.
 * Releasing communication sends an unsubscribe transaction, and its reply clears the list and
 * calls back into the DTM to finish the release. The list is guarded by m_LockObject, readers get
 * a copy, and EMCYListChanged fires after each change.
 */
using SELBERO.DTM.Communication;
using Jigfdt.Fdt100;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CWGenericBase;
using FSCanCommunication;
using SELBERO.DTM.General;
using System.Xml;
using SELBERO.DTM.BusinessObject;
using SELBERO.PROTOCOL.CAN.Dtm;

namespace SELBERO.PROTOCOL.CAN.Communication
{
    [ComVisible(false)]
    public abstract class CanDeviceComm : DeviceComm
    {
        #region 构造及初始化

        public CanDeviceComm()
            :base()
        {
            // Every constructor sets these two options; only the three-argument constructor can
            // turn EMCY support on.
            Configuration.PerformTransactionsOnDisconnect = true;
            Configuration.DirectConnect = true;
        }

        public CanDeviceComm(params string[] supportedprotocolids)
            : base(supportedprotocolids)
        {
            Configuration.PerformTransactionsOnDisconnect = true;
            Configuration.DirectConnect = true;
        }

        public CanDeviceComm(bool supportcanemcy, params string[] supportedprotocolids)
            : base(supportedprotocolids)
        {
            m_SupportCanEMCY = supportcanemcy;

            Configuration.PerformTransactionsOnDisconnect = true;
            Configuration.DirectConnect = true;
        }

        /// <summary>
        /// Returns true only when EMCY is supported and TransactionRequest accepted the
        /// unsubscribe; false tells the DTM to release through its own path right away.
        /// </summary>
        internal bool PrepareToReleaseCommunication()
        {
            bool rtvalue = false;

            //1 先归还EMCY
            if(m_SupportCanEMCY)
            {
                rtvalue = TransactionRequest(CanUnsubscribeTransactionInfo.MakeTransaction(CommunicationReference), this);
            }
            return rtvalue;
        }

        #endregion

        #region CAN EMCY处理

        /// <summary>
        /// Raised after an EMCY reply is handled or the list is reset, always outside the lock.
        /// </summary>
        public event EventHandler EMCYListChanged;
        protected void OnEMCYListChanged()
        {
            // The null check is needed because invoking an event with no subscribers throws.
            if (EMCYListChanged != null)
            {
                EMCYListChanged(this, new EventArgs());
            }
        }

        public IList<CanEMCYInfo> CanEMCYList
        {
            get
            {
                List<CanEMCYInfo> list;
                // Copies under the lock so callers can enumerate the list while new EMCY entries
                // arrive.
                lock (m_LockObject)
                {
                    list = new List<CanEMCYInfo>(m_CanEMCYList);
                }
                return list;
            }
        }

        public void ResetEMCYList()
        {
            lock (m_LockObject)
            {
                m_CanEMCYList.Clear();
            }
            OnEMCYListChanged();
        }

        #endregion


        protected override void OnConnectValidateFinished(bool success)
        {
            // The base runs first. The subscribe request is built under the lock but sent after
            // the lock is released, so TransactionRequest never runs while the lock is held.
            base.OnConnectValidateFinished(success);

            CanSubscribeTransactionInfo subtrans = null;

            lock (m_LockObject)
            {
                if(success && m_SupportCanEMCY)
                {
                    m_CanEMCYList.Clear();
                    subtrans = CanSubscribeTransactionInfo.MakeTransaction(CommunicationReference);
                }
            }

            if(subtrans != null)
            {
                TransactionRequest(subtrans, this);
            }
        }

        public override void OnTransactionResponse(string invokeId, string response)
        {
            bool handle = false;

            // Matched by substring before parsing; when EMCY is off or the text is absent, the
            // response goes to the base handler.
            if (m_SupportCanEMCY && response.IndexOf("<EMCYWrite") >= 0)
            {
                try
                {
                    XmlFdtDocument doc = new XmlFdtDocument();
                    doc.LoadXml(response);

                    XmlElement ele = doc.SelectSingleNode("//x:FDT/x:EMCYWrite") as XmlElement;
                    if (ele != null)
                    {
                        uint errorcode, errorrgt;
                        byte[] addbytes;

                        errorcode = ToolFunctions.ToUInt(ToolFunctions.GetXmlAttribute(ele, "emergencyErrorCode", ""));
                        errorrgt = ToolFunctions.ToUInt(ToolFunctions.GetXmlAttribute(ele, "errorRegister", ""));
                        addbytes = ToolFunctions.ConvertStringToByteArray(ToolFunctions.GetXmlAttribute(ele, "manufacturerSpecificErrorCode", ""));

                        lock (m_LockObject)
                        {
                            // The ushort and byte casts keep only the low 16 and 8 bits of the
                            // parsed attributes.
                            m_CanEMCYList.Add(new CanEMCYInfo((ushort)errorcode, (byte)errorrgt, addbytes));
                        }
                    }
                    // Fires even when no EMCYWrite element was found in the document.
                    OnEMCYListChanged();
                }
                catch (Exception)
                { 
                }

                // Any response containing EMCYWrite counts as handled, even if parsing threw, so
                // it never reaches the base handler.
                handle = true;
            }


            if (!handle)
            {
                base.OnTransactionResponse(invokeId, response);
            }
        }

        #region ITransactionCallback
        public override void OnTransactionResponse(BaseTransactionInfo TInfo)
        {
            // The unsubscribe reply clears the list and lets the DTM finish its release; DTMModule
            // must be a CanDeviceDTM or the cast throws.
            if(TInfo is CanUnsubscribeTransactionInfo)
            {
                ResetEMCYList();
                ((CanDeviceDTM)DTMModule).DoPrepareToReleaseCommunication();
            }

            base.OnTransactionResponse(TInfo);
        }
        #endregion

        #region 成员
        /// <summary>
        /// Set only by the three-argument constructor.
        /// </summary>
        bool m_SupportCanEMCY = false;

        object m_LockObject = new object();
        /// <summary>
        /// Guarded by m_LockObject; cleared by ResetEMCYList and by each successful connect when
        /// EMCY is supported.
        /// </summary>
        List<CanEMCYInfo> m_CanEMCYList = new List<CanEMCYInfo>();
        #endregion
    }

    /// <summary>
    /// Can EMCY消息队列管理交易类
    /// </summary>
    public class CanEMCYInfo
    {
        /// <summary>
        /// Holds one decoded EMCY message; the byte array reference is stored as passed in.
        /// </summary>
        public CanEMCYInfo(ushort errorcode, byte errorregister, byte[] additionalerrorbytes)
        {
            ErrorCode = errorcode;
            ErrorRegister = errorregister;
            AdditionalErrorBytes = additionalerrorbytes;
        }

        #region 属性
        
        /// <summary>
        /// 错误码
        /// </summary>
        public ushort ErrorCode
        {
            get;
            private set;
        }

        /// <summary>
        /// 错误寄存器
        /// </summary>
        public byte ErrorRegister
        {
            get;
            private set;
        }

        /// <summary>
        /// 厂商额外自报名
        /// </summary>
        public byte[] AdditionalErrorBytes
        {
            get;
            private set;
        }

        #endregion
    }
}
