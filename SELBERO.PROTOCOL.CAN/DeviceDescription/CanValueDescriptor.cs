/*
 * Represents one row of a CAN value-list CSV file: an object's index and subindex plus its
 * default, minimum and maximum values as strings. CsvName attributes map the properties to
 * columns, while Hashkey is computed and marked CsvIgnore. CanDeviceDescriptor uses Hashkey to
 * index the rows.
 */
using System;
using System.Runtime.InteropServices;
using SELBERO.DTM.General;
using SELBERO.DTM.DeviceDescription;
using SELBERO.PROTOCOL.CAN.Cmds;
using SELBERO.DTM.General.CsvSerialize;

namespace SELBERO.PROTOCOL.CAN.DeviceDescription
{
    /// <summary>
    /// CAN值对象描述文件，
    /// </summary>
    [ComVisible(false)]
    public class CanValueDescriptor
    {
        public CanValueDescriptor() 
        {
            // Index 0 marks a row with no usable key until the CSV supplies one.
            Index = 0;
            SubIndex = 0;
        }

        #region 属性

        /// <summary>
        /// 理论唯一Key值（是CmdBase中的HashKey）
        /// </summary>
        [CsvIgnore]
        public string Hashkey
        {
            get
            {
                string key = "";

                // Index 0 yields an empty key, which CanDeviceDescriptor skips; the key comes from
                // CanBaseCmd.GetHashKey, so it matches command hash keys.
                if (Index > 0)
                {
                    key = CanBaseCmd.GetHashKey(Index, SubIndex);
                }

                return key;
            }
        }

        /// <summary>
        /// 索引
        /// </summary>
        [CsvName("Index")]
        public ushort Index
        {
            get;
            set;
        }

        /// <summary>
        /// 子索引
        /// </summary>
        [CsvName("Subindex")]
        public byte SubIndex
        {
            get;
            set;
        }

        /// <summary>
        /// 缺省值
        /// </summary>
        [CsvName("Default")]
        public string DefaultValue
        {
            // Kept as text; parsing is left to the consumer.
            get;
            set;
        }
        /// <summary>
        /// 最小值
        /// </summary>
        [CsvName("Min")]
        public string MinValue
        {
            get;
            set;
        }
        /// <summary>
        /// 最大值
        /// </summary>
        [CsvName("Max")]
        public string MaxValue
        {
            get;
            set;
        }

        #endregion
    }
}
