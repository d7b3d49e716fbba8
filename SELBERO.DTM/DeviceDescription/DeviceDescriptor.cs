using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using CWGenericBase;
using SELBERO.DTM.General;

namespace SELBERO.DTM.DeviceDescription
{
	/// <summary>
	/// One device type of the device description (a Device element of DeviceList.xml).
	/// </summary>
	[ComVisible(false)]
	public abstract class DeviceDescriptor : DisposableBaseClass
	{
		protected DeviceDescriptor(XmlElement deviceelement, string datapath, string id)
		{
			Id = id;
			DeviceName = deviceelement.GetAttribute("Name");
			DevicePicture = deviceelement.GetAttribute("Picture");
			TrendMaxValue = ToolFunctions.ToInt(deviceelement.GetAttribute("TrendMaxValue"));
			ManufacturerId = deviceelement.GetAttribute("ManufacturerId");
			DeviceTypeId = deviceelement.GetAttribute("DeviceTypeId");
			SubDeviceTypeId = deviceelement.GetAttribute("SubDeviceTypeId");
		}

		public string Id { get; private set; }
		public string DeviceName { get; private set; }
		public string DevicePicture { get; private set; }
		public int TrendMaxValue { get; private set; }
		public string ManufacturerId { get; private set; }
		public string DeviceTypeId { get; private set; }
		public string SubDeviceTypeId { get; private set; }
	}

	/// <summary>
	/// The device types of DeviceList.xml, read from the device list folder or, when it has none
	/// and searching is on, from the alternate folder.
	/// </summary>
	[ComVisible(false)]
	public abstract class DeviceDescriptorList
	{
		const string CDEVICELISTFILE = "DeviceList.xml";

		readonly List<DeviceDescriptor> m_Devices = new List<DeviceDescriptor>();

		protected DeviceDescriptorList(string devicelistdir, string alternatepath, bool searchalternatepath)
		{
			string dir = devicelistdir;
			if (!File.Exists(Path.Combine(dir, CDEVICELISTFILE)) && searchalternatepath && alternatepath != null)
			{
				dir = alternatepath;
			}
			XmlDocument doc = new XmlDocument();
			doc.Load(Path.Combine(dir, CDEVICELISTFILE));
			foreach (XmlElement element in doc.SelectNodes("/DeviceList/Device"))
			{
				m_Devices.Add(NewDeviceDescriptor(element, dir, element.GetAttribute("Id")));
			}
		}

		public IList<DeviceDescriptor> Devices
		{
			get { return m_Devices; }
		}

		/// <summary>Makes the descriptor of one Device element.</summary>
		protected abstract DeviceDescriptor NewDeviceDescriptor(XmlElement element, string devicelistdir, string id);

		/// <summary>The device of that name, or null.</summary>
		public DeviceDescriptor GetDescriptionByName(string name)
		{
			return m_Devices.Find(device => device.DeviceName == name);
		}
	}
}
