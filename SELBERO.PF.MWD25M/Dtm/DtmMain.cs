using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CWGenericBase;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.General;
using Jigfdt.Fdt100;
using XPComponent.CustomSDK1Manager;

namespace SELBERO.PF.MWD25M.Dtm
{
    [ProgId(DtmConsts.CPROGID + ".DtmMain")]
    [ComVisible(true)]
    [Guid(DtmConsts.CCLASSID)]
    
	public class DtmMain : SELBERO.PROTOCOL.CAN.Dtm.CanDeviceDTM, IDtm2, IDtmInformation2
	{
		/// <summary>
		/// RegisterFunction is called by Windows when the COM-DLL is registered. 
		/// </summary>
		/// <param name="key">Reg path of DTM-Manager DTM's</param>
		[ComRegisterFunction]
		public static void RegisterClass(string key)
		{
			// Registration is keyed by CCLASSID, which also sits in the Guid attribute on this
			// class; the two must stay equal.
			CWBaseDTM.RegisterAll(key, DtmConsts.CCLASSID);
		}

		/// <summary>
		/// UnRegisterFunction is called by Windows when the COM-DLL is unregistered
		/// </summary>
		/// <param name="key">Reg path of DTM-Manager DTM's</param>
		[ComUnregisterFunction]
		private static void UnregisterClass(string key)
		{
			CWBaseDTM.UnregisterAll(key, DtmConsts.CCLASSID);
		}

		public DtmMain() : base()
		{
			Tracer.TraceIn();

			// Initialize all necessary components within base class
            if ( !InitializeComponents(new DtmComm(), new DtmBo(this.DtmDataPath)) )
			{
				MessageBox.Show("Environment could not be initialized!");
			}


            // Registered after the base components so the manager is available once the comm and
            // business object exist.
            this.Components.AddComponent("SDKManager", new XPCustomManager());

			Tracer.TraceOut();
		}

		/// <summary>
		/// Explicit interface members forward to the base implementations of the same name.
		/// </summary>
		bool IDtm2.Environment2( string systemTag, IFdtContainer container, string frameInfo )
		{
			return Environment2(systemTag, container, frameInfo);
		}

		bool IDtm2.SetSystemGuiLabel( string systemGuiLabel )
		{
			return SetSystemGuiLabel(systemGuiLabel);
		}

		string IDtmInformation2.GetDeviceIdentificationInformation( string request, string protocolId )
		{
			return GetDeviceIdentificationInformation(request, protocolId);
		}
	}
}
