/*
 * Holds the identity constants used by the DTM's COM registration and its user-interface
 * functions, plus two colors.
 */
using System.Drawing;
using System.Runtime.InteropServices;

namespace SELBERO.PF.MWD25M.Dtm
{
	[ComVisible(false)]
	internal class DtmConsts
	{
		#region Versioninfo
		/// <summary>
		/// DtmMain uses this GUID as its COM class id and when registering and unregistering, and
		/// uses CPROGID plus ".DtmMain" as its ProgId.
		/// </summary>
		public const string CCLASSID = "8C9B6AF0-1CD5-4A00-A74F-4F3769A3BBF2";
		public const string CPROGID = "PFMWC25MDtm";
		/// <summary>
		/// Each function id is paired with the ProgId and class id of its control: 100 for
		/// configuration, 300 for about, 400 for log settings and 500 for connect data validation.
		/// Help, with id 190, has no control constants here.
		/// </summary>
		public const int CFUNCID_CONFIGURATION = 100;
		public const string CGUI_PROGID_CONFIGURATION = "PFMWC25MDtm.ConfigurationControl";
		public const string CGUI_CLASSID_CONFIGURATION = "95BABD80-6605-4520-90AF-2C97BA630ECE";
		public const int CFUNCID_HELP = 190;
		public const int CFUNCID_ABOUT = 300;
		public const string CGUI_PROGID_ABOUT = "PFMWC25MDtm.AboutControl";
		public const string CGUI_CLASSID_ABOUT = "78107F3D-1B40-4784-BC7D-8A368266E80B";
		public static readonly string CDEV_ICON = "PF.ICO";
		public const string CDEV_MODULE = "MWD25M-L2M-B16";
		/// <summary>
		/// This is the registry base path of the DTM; the doubled backslashes are C# escapes for
		/// single backslashes.
		/// </summary>
		public const string CREGBASE = "SOFTWARE\\SELBERO\\DORDEVEL+QUADALIO\\DTMS\\PFMWC25MDtm";
		public const string CDEV_DTMVERSION = "1.0.0";
		public const string CDEV_VERSION = "1.0.0.2";
		public const string CDEV_COMPANY = "Dordevel+Quadalio";
		public const string CDEV_COPYRIGHT = "© 2023 Dordevel+Quadalio";
	    public static readonly System.DateTime CDEV_DATE = new System.DateTime(2023, 11, 2);
		public const int CFUNCID_LOGSETTINGS = 400;
		public const string CGUI_PROGID_LOGSETTINGS = "PFMWC25MDtm.LogSettingsControl";
		public const string CGUI_CLASSID_LOGSETTINGS = "D2A59CA6-41E0-4273-BEC1-E37A2E91A413";
		public const int CFUNCID_CONNECTDATAVALIDATION = 500;
		public const string CGUI_PROGID_CONNECTDATAVALIDATION = "PFMWC25MDtm.ConnectDataValidation";
		public const string CGUI_CLASSID_CONNECTDATAVALIDATION = "B942204F-688E-4D38-949A-0AEB5913E4CB";
		#endregion

		public static readonly System.Drawing.Color CCOLOR_PFCOLOR = Color.FromArgb(70, 167, 150);	// PF color = (70, 167, 150) = 0x46 0xA7 0x96
		public static readonly System.Drawing.Color CCOLOR_DEFBACKCOLOR = Color.FromArgb(255, 255, 255);
	}
}
