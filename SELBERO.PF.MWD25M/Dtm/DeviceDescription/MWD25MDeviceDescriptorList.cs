/*
 * Passes both paths to the CAN device list base, and its factory override makes each descriptor
 * the list creates an MWD25MDeviceDescriptor, so that the extra device attributes are read.
 */
using System.Runtime.InteropServices;
using System.Xml;
using SELBERO.DTM.DeviceDescription;
using SELBERO.PROTOCOL.CAN.DeviceDescription;

namespace SELBERO.PF.MWD25M.Dtm.DeviceDescription
{
    /// <summary>
    /// A device list containing all well known devices
    /// </summary>
	[ComVisible(false)]
	class MWD25MDeviceDescriptorList : CanDeviceDescriptorList
	{
		public MWD25MDeviceDescriptorList(string devicelistdir, string alternatepath) : base(devicelistdir, alternatepath)
		{}

		protected override DeviceDescriptor NewDeviceDescriptor(XmlElement element, string devicelistdir, string id)
		{
			return new MWD25MDeviceDescriptor(element, devicelistdir, id);
		}

	}
}
