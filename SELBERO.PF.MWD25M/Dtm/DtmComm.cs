/*
 * Forms the CAN communication part of the DTM and is registered for the single PF CAN protocol id.
 * When asked for communication helpers, it builds a CAN XML converter for the DTM's system tag. It
 * also builds a connect validator from the manufacturer, device type and subdevice type ids of the
 * current device descriptor.
 */
using SELBERO.PROTOCOL.CAN.Communication;
using SELBERO.DTM.Communication;
using SELBERO.DTM.General;
using CWGenericBase;
using FSCanCommunication;
using System.Runtime.InteropServices;

namespace SELBERO.PF.MWD25M.Dtm
{
	[ComVisible(false)]
	public class DtmComm : CanDeviceComm
	{
		public DtmComm() : base(true, 
                                 new string[] { CanConsts.CPROTID_PFCAN }
                                )
		{}

		protected override void GetCommunicationHelpers(string protocolid, out CWBaseXMLConverter xmlconverter, out ConnectValidator connectvalidator)
		{
			// Determine values for ConnectDataValidation
			SELBERO.DTM.DeviceDescription.DeviceDescriptor descriptor = BOModule.DeviceDescriptor;

			xmlconverter = new CanXMLConverter(this.DTMModule.SystemTag);
			connectvalidator = new CanConnectValidator(DTMModule, 
				ToolFunctions.ToUInt(descriptor.ManufacturerId), 
				ToolFunctions.ToUInt(descriptor.DeviceTypeId), 
				ToolFunctions.ToUInt(descriptor.SubDeviceTypeId), 
				null, null);
		}
	}
}
