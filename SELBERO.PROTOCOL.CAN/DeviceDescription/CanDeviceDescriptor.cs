/*
 * Extends the generic device descriptor with CAN identity numbers read from XML attributes and a
 * lazily loaded table of per-object value limits. The constructor copies VendorId, DeviceId,
 * ProductCode, RevisionNumber and the value-list file name when they are present; any missing
 * number stays 0. On first access, CanValueList loads the named CSV file from the data path and
 * keys its rows by index and subindex. The result is cached in a static dictionary shared by all
 * descriptors, so descriptors naming the same file share one table.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;
using SELBERO.DTM.General;
using SELBERO.DTM.DeviceDescription;
using SELBERO.DTM.General.CsvSerialize;
using SELBERO.PROTOCOL.CAN.Cmds;
using System.IO;

namespace SELBERO.PROTOCOL.CAN.DeviceDescription
{
    /// <summary>
    /// CAN协议的设备描述对象
    /// </summary>
    [ComVisible(false)]
    public class CanDeviceDescriptor : DeviceDescriptor
    {
        #region 构造及重载

        /// <summary>
        /// Attribute that names the CSV file holding the value descriptors.
        /// </summary>
        private const string CCANVALUELIST = "CanValueList";

        public CanDeviceDescriptor(XmlElement deviceelement, string datapath, string id)
            : base(deviceelement, datapath, id)
        {
            // Kept for the lazy CSV load in CanValueList.
            m_DataPath = datapath;

            //Vendor Id
            if (deviceelement.HasAttribute("VendorId"))
            {
                m_VendorId = ToolFunctions.ToUInt(deviceelement.GetAttribute("VendorId"));
            }

            //Device Id
            if (deviceelement.HasAttribute("DeviceId"))
            {
                m_DeviceId = ToolFunctions.ToUInt(deviceelement.GetAttribute("DeviceId"));
            }

            //Product Code
            if (deviceelement.HasAttribute("ProductCode"))
            {
                m_ProductCode = ToolFunctions.ToUInt(deviceelement.GetAttribute("ProductCode"));
            }

            //Reversion Number
            if (deviceelement.HasAttribute("RevisionNumber"))
            {
                m_RevisionNumber = ToolFunctions.ToUInt(deviceelement.GetAttribute("RevisionNumber"));
            }


            if (deviceelement.HasAttribute(CCANVALUELIST))
            {
                CanValueListName = deviceelement.GetAttribute(CCANVALUELIST);
            }
        }

        /// <summary>
        /// Holds nothing to release and always reports success.
        /// </summary>
        protected override bool Dispose(bool disposing)
        {
            return true;
        }

        #endregion

        #region 属性扩展

        /// <summary>
        /// 厂商Id
        /// </summary>
        public uint VendorId
        {
            get
            {
                return m_VendorId;
            }
        }
        /// <summary>
        /// 设备Id
        /// </summary>
        public uint DeviceId
        {
            get
            {
                return m_DeviceId;
            }
        }
        /// <summary>
        /// 设备型号产品Code
        /// </summary>
        public uint ProductCode
        {
            get
            {
                return m_ProductCode;
            }
        }
        /// <summary>
        /// 设备封版号
        /// </summary>
        public uint RevisionNumber
        {
            get
            {
                return m_RevisionNumber;
            }
        }
        /// <summary>
        /// 设备参数值说明文件
        /// </summary>
        public string CanValueListName
        {
            // When this is null or empty, CanValueList never loads anything and returns null.
            get;
            private set;
        }


        /// <summary>
        /// MapKey为Hashkey，值为CanValueDescriptor对象
        /// </summary>
        public Dictionary<string, CanValueDescriptor> CanValueList
        {
            get
            {
                // The instance field is checked without locking; the lock covers only the shared
                // static cache.
                if (!string.IsNullOrEmpty(CanValueListName) && m_CanValueList == null)
                {
                    // Locks on the static cache itself, so loads for all descriptors run one at a
                    // time.
                    lock (m_CanDescriptorList)
                    {
                        if (m_CanDescriptorList.ContainsKey(CanValueListName))
                        {
                            m_CanValueList = m_CanDescriptorList[CanValueListName];
                        }
                        else
                        {
                            //CanValueDescriptor列表
                            IList<CanValueDescriptor> cvdlist = new CsvSerializer<CanValueDescriptor>().Deserialize(Path.Combine(m_DataPath, CanValueListName));

                            m_CanValueList = new Dictionary<string, CanValueDescriptor>();
                            foreach (var item in cvdlist)
                            {
                                // Rows with Index 0 have an empty Hashkey and are dropped; a later
                                // row with the same key overwrites an earlier one.
                                if(!string.IsNullOrEmpty(item.Hashkey))
                                {
                                    m_CanValueList[item.Hashkey] = item;
                                }
                            }
                            // Cached under the file name alone, not the full path, so the same
                            // name under different data paths maps to one table.
                            m_CanDescriptorList[CanValueListName] = m_CanValueList;
                        }
                    }
                }

                // Null when no file name was set.
                return m_CanValueList;
            }
        }

        #endregion

        #region 成员

        private uint m_VendorId;
        private uint m_DeviceId;
        private uint m_ProductCode;
        private uint m_RevisionNumber;
        private Dictionary<string, CanValueDescriptor> m_CanValueList;
        private string m_DataPath = "";

        #endregion

        /// <summary>
        /// Shared by all instances; no member here removes entries.
        /// </summary>
        static private Dictionary<string, Dictionary<string, CanValueDescriptor>> m_CanDescriptorList = new Dictionary<string, Dictionary<string, CanValueDescriptor>>();
    }
}
