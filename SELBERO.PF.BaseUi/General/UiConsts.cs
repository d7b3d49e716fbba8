/*
 * Shared UI colors, the characters accepted by numeric input, and LED color codes.
 */
using System.Runtime.InteropServices;
namespace SELBERO.PF.BaseUi.General {

	[ComVisible(false)]
	public class UiConsts {

		public UiConsts() {
        }

        public readonly static System.Drawing.Color CCOLOR_BACKCOLOR = System.Drawing.Color.White;
        public readonly static System.Drawing.Color CCOLOR_TILEBACKCOLOR = System.Drawing.Color.FromArgb(234, 236, 238);
        public readonly static System.Drawing.Color CCOLOR_DISABLETEXTCOLOR = System.Drawing.Color.FromArgb(114, 125, 134);
        public readonly static System.Drawing.Color CCOLOR_TEXTCOLOR = System.Drawing.Color.FromArgb(50, 68, 80);
        public readonly static System.Drawing.Color CCOLOR_HIGHLIGHTTEXTCOLOR = System.Drawing.Color.FromArgb(0, 165, 135);
        /// <summary>
        /// The first argument is alpha, so these colors are translucent: 40 of 255 for the
        /// highlight background and 100 for the border.
        /// </summary>
        public readonly static System.Drawing.Color CCOLOR_HIGHLIGHTBACKCOLOR = System.Drawing.Color.FromArgb(40, 0, 165, 135);
        public readonly static System.Drawing.Color CCOLOR_BORDERCOLOR = System.Drawing.Color.FromArgb(100, 179, 187, 193);
        public readonly static System.Drawing.Color CCOLOR_HIGHLIGHTBORDERCOLOR = System.Drawing.Color.FromArgb(0, 165, 135);
        public readonly static System.Drawing.Color CCOLOR_PFCOLOR = System.Drawing.Color.FromArgb(0, 165, 135);
        public readonly static System.Drawing.Color CCOLOR_READONLY = System.Drawing.Color.FromArgb(230, 234, 236);

        /// <summary>
        /// Character sets used to filter input; the decimal set accepts both '.' and ',' as the
        /// separator.
        /// </summary>
        public readonly static string CVALIDDECCHARS = "01234567890.,";
        public readonly static string CVALIDINTCHARS = "01234567890";

        /// <summary>
        /// Codes 0 to 5 are base colors held in the low four bits, which CLECCOLOR_COLOR (0xF)
        /// masks out.
        /// </summary>
        public const int CLECCOLOR_GRAY = 0x0;
        public const int CLECCOLOR_YELLOW = 0x1;
        public const int CLECCOLOR_GREEN = 0x2;
        public const int CLECCOLOR_BLUE = 0x3;
        public const int CLECCOLOR_WHITE = 0x4;
        public const int CLECCOLOR_RED = 0x5;
        /// <summary>
        /// The blink codes add flag bits to a base color: 0x81 is FLASH (0x80) plus yellow (0x1),
        /// and 0xC1 also adds FLASH_MODE1 (0x40). Example: 0xC2 &amp; 0xF gives green (0x2).
        /// </summary>
        public const int CLECCOLOR_YELLOW_BLINK = 0x81;
        public const int CLECCOLOR_GREEN_BLINK = 0x82;
        public const int CLECCOLOR_YELLOW_BLINK1 = 0xC1;
        public const int CLECCOLOR_GREEN_BLINK1 = 0xC2;
        public const int CLECCOLOR_FLASH = 0x80;
        public const int CLECCOLOR_FLASH_MODE1 = 0x40;
        public const int CLECCOLOR_COLOR = 0xF;

    }
}
