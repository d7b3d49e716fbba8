/*
 * Base DTM for CAN devices that supplies CANopen-specific bus and identification XML and ties the
 * release of communication to EMCY handling in CanDeviceComm. The node ID travels both ways:
 * GetUserDefinedBusAddressInfo writes the Can_CanNodeID extension variable into a
 * NetworkManagement element, and SetParameters reads canNodeID back from the same element path.
 * Device identification answers for two protocol ids, building the reply from the descriptor whose
 * name matches the request. Releasing communication first asks CanDeviceComm to unsubscribe from
 * EMCY and falls back to the base release when that does not happen.
 */
using Jigfdt.Fdt100;
using System;
using System.Runtime.InteropServices;
using CWGenericBase;
using FSCanCommunication;
using SELBERO.PROTOCOL.CAN.Communication;

namespace SELBERO.PROTOCOL.CAN.Dtm
{
    [ComVisible(true)]
    public abstract class CanDeviceDTM : SELBERO.DTM.Dtm.DeviceDTM, IDtm
    {
        public CanDeviceDTM()
        {
        }

        #region 协议相关

        /// <summary>
        /// Called by CanDeviceComm once the EMCY unsubscribe reply arrives, to finish the release
        /// through the base implementation.
        /// </summary>
        internal void DoPrepareToReleaseCommunication()
        {
            this.PrepareToReleaseCommunication();
        }

        public override string GetUserDefinedBusAddressInfo()
        {
            // Defaults to 0 when the extension variable is absent.
            string nodeid = "0";
            var nodeidvar = BOModule.GetExtensionVar(SELBERO.DTM.BusinessObject.enumExtensionVariable.Can_CanNodeID);
            if(nodeidvar != null)
                nodeid = nodeidvar.ValueString;
            // Only canNodeID varies; the baud rate list and the other NetworkManagement flags are
            // fixed text.
            return @"<cop:DeviceList xmlns:cop=""x-schema:FDTCANopenParameterSchema.xml"">
 <cop:NetworkManagement canNodeID=""" + nodeid + @""" bootUpSlave=""1"" dynamicChannels=""0"" groupMessaging=""0"" lssSupported=""0"" sdoRequestingDevice=""0"" selfStartingDevice=""0"">
  <cop:SupportedBaudRates>
   <cop:BaudRate baudRateValue=""10Kbps""/>
   <cop:BaudRate baudRateValue=""20Kbps""/>
   <cop:BaudRate baudRateValue=""50Kbps""/>
   <cop:BaudRate baudRateValue=""125Kbps""/>
   <cop:BaudRate baudRateValue=""250Kbps""/>
   <cop:BaudRate baudRateValue=""500Kbps""/>
   <cop:BaudRate baudRateValue=""800Kbps""/>
   <cop:BaudRate baudRateValue=""1000Kbps""/>
  </cop:SupportedBaudRates>
 </cop:NetworkManagement>
 <cop:Device>
 </cop:Device>
</cop:DeviceList>
";
        }

        protected override bool CalculateParameters(ref ParameterInfo ParameterInfo)
        {
            var rtn = base.CalculateParameters(ref ParameterInfo);

            // Always sends the user-defined bus XML, whatever the base calculated, while still
            // returning the base result.
            ParameterInfo.UseUserDefinedBus = true;
            ParameterInfo.UserDefinedBus = GetUserDefinedBusAddressInfo();
            return rtn;
        }

        

        #endregion

        #region IDtm接口实现

        protected override string HandleIDtmInformation2_GetDeviceIdentificationInformation(string request, string protocolId)
        {
            // Stays empty for any protocol id other than the two handled below.
            string subret = "";

            #region CAN协议（1.0版本）
            //网络类型
            if (string.Compare(protocolId, CanConsts.CPROTID_PFCAN, true) == 0)
            {
                // This protocol id is compared case-insensitively; the second branch uses an exact
                // == comparison.
                subret = @"<?xml version=""1.0"" ?>
<FDT xmlns=""x-schema:FDTPFCANopenDeviceTypeIdentSchema.xml"" xmlns:canident=""x-schema:FDTPFCANopenIdentSchema.xml"" xmlns:fdt=""x-schema:FDTDataTypesSchema.xml"">
 <DeviceIdentifications fdt:busCategory=""9A8863B0-AF3D-4107-A21E-93344CC6C6B0"" >
";

                var xmlseeker = new XmlSeeker(request);

                // The device is looked up by the requested version information name; with no
                // match, the reply has an empty DeviceIdentifications list.
                System.Xml.XmlNode vernode = xmlseeker.SelectSingleNode("//x:FDT/fdt:DtmDeviceType/fdt:VersionInformation/@name");
                if (vernode != null)
                {
                    //设备描述
                    var devicedescriptor = BOModule.DeviceDescriptorList.GetDescriptionByName(vernode.Value);
                    if (devicedescriptor != null)
                    {
                        // productCode and revisionNumber take the descriptor's DeviceTypeId and
                        // SubDeviceTypeId.
                        subret += "   <DeviceIdentification canident:idDTMSupportLevel=\"specificSupport\" >" + @"
     <IdBusProtocol canident:busProtocol=""protocol_CANopen"" />
     <IdManufacturer fdt:manufacturerId=""" + devicedescriptor.ManufacturerId + @""" />
     <IdProductCode canident:productCode=""" + devicedescriptor.DeviceTypeId + @""" />
     <IdRevision canident:revisionNumber=""" + devicedescriptor.SubDeviceTypeId + @""" />
   </DeviceIdentification>
";
                    }
                }


                subret += @"  </DeviceIdentifications>
</FDT>";
            }
            #endregion

            #region CAN协议2.0版本
            else if (protocolId == CanConsts.CPROTID_CAN)
            {
                subret = @"<?xml version=""1.0"" ?>
<FDT xmlns=""x-schema:FDTCANopenDeviceTypeIdentSchema.xml"" xmlns:canident=""x-schema:FDTCANopenIdentSchema.xml"" xmlns:fdt=""x-schema:FDTDataTypesSchema.xml"">
 <DeviceIdentifications fdt:busCategory=""9A8863B0-AF3D-4107-A21E-93344CC6C6B0"" >
";

                var xmlseeker = new XmlSeeker(request);

                System.Xml.XmlNode vernode = xmlseeker.SelectSingleNode("//x:FDT/fdt:DtmDeviceType/fdt:VersionInformation/@name");
                if (vernode != null)
                {
                    //设备描述
                    var devicedescriptor = BOModule.DeviceDescriptorList.GetDescriptionByName(vernode.Value);
                    if (devicedescriptor != null)
                    {
                        // Same as the first branch but without the IdBusProtocol element.
                        subret += "   <DeviceIdentification canident:idDTMSupportLevel=\"specificSupport\" >" + @"
     <IdManufacturer fdt:manufacturerId=""" + devicedescriptor.ManufacturerId + @""" />
     <IdProductCode canident:productCode=""" + devicedescriptor.DeviceTypeId + @""" />
     <IdRevision canident:revisionNumber=""" + devicedescriptor.SubDeviceTypeId + @""" />
   </DeviceIdentification>
";
                    }
                }


                subret += @"  </DeviceIdentifications>
</FDT>";
            }
            #endregion

            return subret;
        }

        protected override bool HandleIDtmParameter_SetParameters(string parameterPath, string FdtXmlDocument)
        {
            // The base applies the parameters first; its result alone decides the return value.
            bool rtvalue = base.HandleIDtmParameter_SetParameters(parameterPath, FdtXmlDocument);

            // Only a string data item is updated; any other type makes the as-cast yield null,
            // which skips the update.
            var nodeidvar = BOModule.GetExtensionVar(SELBERO.DTM.BusinessObject.enumExtensionVariable.Can_CanNodeID) as DTM.DataItems.DataItem<string>;
            if(nodeidvar != null)
            {
                try
                {
                    // Registers the cop prefix so the path below can reach the CANopen DeviceList.
                    var xmldoc = new DTM.General.XmlFdtDocument("cop", "x-schema:FDTCANopenParameterSchema.xml");
                    xmldoc.LoadXml(FdtXmlDocument);
                    var node = xmldoc.SelectSingleNode("//x:FDT/x:DtmDevice/x:BusInformation/x:UserDefinedBus/cop:DeviceList/cop:NetworkManagement") as System.Xml.XmlElement;
                    if (node != null)
                    {
                        // A missing canNodeID attribute sets the variable to an empty string;
                        // parse errors are swallowed and leave it unchanged.
                        nodeidvar.Value = DTM.General.XmlFdtDocument.GetAttributeValue(node, "canNodeID", "");
                    }
                }
                catch(Exception)
                {}
            }

            return rtvalue;
        }

        #endregion
        #region IDtm2_PLUGIN相关

        /// <summary>
        /// If the comm module issued an EMCY unsubscribe, the release completes later through
        /// DoPrepareToReleaseCommunication; otherwise the base release runs now.
        /// </summary>
        bool IDtm.PrepareToReleaseCommunication()
        {
            bool libPrepared = false;
            if(this.CommModule is CanDeviceComm)
            {
                libPrepared = ((CanDeviceComm)CommModule).PrepareToReleaseCommunication();
            }
            if (!libPrepared)
            {
                return PrepareToReleaseCommunication();
            }
            return libPrepared;
        }

        #endregion
    }
}
