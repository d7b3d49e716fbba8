/*
 * Device descriptor list for CAN that makes the base list create a CanDeviceDescriptor for each
 * XML device element; the base constructor is called with its third flag set to true.
 */
using System.Runtime.InteropServices;
using System.Xml;
using SELBERO.DTM.General;
using SELBERO.DTM.DeviceDescription;

namespace SELBERO.PROTOCOL.CAN.DeviceDescription
{
    [ComVisible(false)]
    public class CanDeviceDescriptorList : DeviceDescriptorList
    {
        public CanDeviceDescriptorList(string devicelistdir, string alternatepath = null)
            : base(devicelistdir, alternatepath, true)
        { 
        }

        /// <summary>
        /// Factory hook called by the base list; the list directory becomes the descriptor's data
        /// path for its CSV load.
        /// </summary>
        protected override DeviceDescriptor NewDeviceDescriptor(XmlElement element, string devicelistdir, string id)
        {
            return new CanDeviceDescriptor(element, devicelistdir, id);
        }
    }
}
