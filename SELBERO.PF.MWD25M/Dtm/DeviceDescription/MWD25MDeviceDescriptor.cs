/*
 * Reads the device-specific attributes of one device element in the device description file into
 * read-only values. Each attribute is optional: when it is missing, the field keeps the default
 * from its declaration, and when it is present its text overrides that default. Numbers are
 * converted with ToolFunctions.ToInt. The yes/no value and the output kinds are compared after
 * ToUpper, so their matching ignores case.
 */
using SELBERO.PROTOCOL.CAN.DeviceDescription;
using System.Xml;
using SELBERO.DTM.General;
using System.Runtime.InteropServices;

namespace SELBERO.PF.MWD25M.Dtm.DeviceDescription
{
    /// <summary>
    /// The parameters specific for each device individual
    /// are stored in the device description file. This class 
    /// provides access to the corresponding elements.
    /// </summary>
    [ComVisible(false)]
    public class MWD25MDeviceDescriptor : CanDeviceDescriptor
    {
        /// <summary>
        /// This stays 0 when there is no RangeMin attribute; RangeMax defaults to 255 and the
        /// resolution factor to 10.
        /// </summary>
        private int m_RangeMin;
        private enumOutputKind m_OutputType1;
        private enumOutputKind m_OutputType2;
        private int m_RangeMax = 255;
        private int m_ResolutionFactor = 10;
        public readonly int AutoAmplitudeOffset = 2;
        public readonly int AutoDistanceOffset = 2;
        /// <summary>
        /// This stays 0 unless the element carries NoEchoTrendValue; readonly fields like this can
        /// only be set in the constructor.
        /// </summary>
        public readonly int NoEchoTrendValue;
        public readonly bool ProgrammingButtonsLocked = true;

        public MWD25MDeviceDescriptor(XmlElement deviceelement, string datapath, string id)
            : base(deviceelement, datapath, id)
        {
            if (deviceelement.HasAttribute("NoEchoTrendValue"))
                NoEchoTrendValue = ToolFunctions.ToInt(deviceelement.GetAttribute("NoEchoTrendValue"));

            // Any value other than YES, such as "no" or "1", sets this to false, while a missing
            // attribute keeps it true.
            if (deviceelement.HasAttribute("ProgrammingButtonsLocked"))
                ProgrammingButtonsLocked = (deviceelement.GetAttribute("ProgrammingButtonsLocked").ToUpper() == "YES");

            if (deviceelement.HasAttribute("AutoAmplitudeOffset"))
                AutoAmplitudeOffset = ToolFunctions.ToInt(deviceelement.GetAttribute("AutoAmplitudeOffset"));

            if (deviceelement.HasAttribute("AutoDistanceeOffset"))
                AutoDistanceOffset = ToolFunctions.ToInt(deviceelement.GetAttribute("AutoDistanceeOffset"));

            if (deviceelement.HasAttribute("ResFactor"))
            {
                m_ResolutionFactor = ToolFunctions.ToInt(deviceelement.GetAttribute("ResFactor"));
            }

            if (deviceelement.HasAttribute("RangeMin"))
            {
                m_RangeMin = ToolFunctions.ToInt(deviceelement.GetAttribute("RangeMin"));
            }

            if (deviceelement.HasAttribute("RangeMax"))
            {
                m_RangeMax = ToolFunctions.ToInt(deviceelement.GetAttribute("RangeMax"));
            }

            if (deviceelement.HasAttribute("OutputType1"))
            {
                // Only ANALOG and SWITCH are recognised; any other text leaves the output kind at
                // the enum's default value, the same as a missing attribute.
                switch (deviceelement.GetAttribute("OutputType1").ToUpper())
                {
                    case "ANALOG":
                        m_OutputType1 = enumOutputKind.Analog;
                        break;
                    case "SWITCH":
                        m_OutputType1 = enumOutputKind.Switch;
                        break;
                }
            }

            if (deviceelement.HasAttribute("OutputType2"))
            {
                switch (deviceelement.GetAttribute("OutputType2").ToUpper())
                {
                    case "ANALOG":
                        m_OutputType2 = enumOutputKind.Analog;
                        break;
                    case "SWITCH":
                        m_OutputType2 = enumOutputKind.Switch;
                        break;
                }
            }

            // WEBLink always gets a non-null string: the attribute text when the attribute is
            // present, otherwise a fixed address.
            if (deviceelement.HasAttribute("WEBLink"))
            {
                WEBLink = deviceelement.GetAttribute("WEBLink");
            }
            else
            {
                WEBLink = "www.dordevel-quadalio.com";
            }
        }

        protected override bool Dispose(bool disposing)
        {
            return true;
        }

        /// <summary>
        /// The private setter means only this class can change the value, and the constructor is
        /// the only place that sets it.
        /// </summary>
        public string WEBLink
        {
            get; private set;
        }

        /// <summary>
        /// These accessors return the values loaded by the constructor; none of them reads the XML
        /// again.
        /// </summary>
        public int ResolutionFactor
        {
            get
            {
                return this.m_ResolutionFactor;
            }
        }

        public int RangeMax
        {
            get
            {
                return this.m_RangeMax;
            }
        }

        public int RangeMin
        {
            get
            {
                return this.m_RangeMin;
            }
        }

        public enumOutputKind OutputType1
        {
            get
            {
                return this.m_OutputType1;
            }
        }

        public enumOutputKind OutputType2
        {
            get
            {
                return this.m_OutputType2;
            }
        }
    }
}
