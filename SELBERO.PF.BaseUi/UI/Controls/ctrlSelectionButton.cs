using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SELBERO.PF.BaseUi.General;

namespace SELBERO.PF.BaseUi.UI.Controls
{
    /// <summary>
    /// A flat option button for one value (Id) of an enumerated variable. Checking it unchecks its
    /// sibling option buttons; every change raises CheckChanged.
    /// </summary>
    [ComVisible(false)]
    public class ctrlSelectionButton : RadioButton
    {
        public ctrlSelectionButton()
        {
            Appearance = Appearance.Button;
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderColor = UiConsts.CCOLOR_BORDERCOLOR;
            FlatAppearance.CheckedBackColor = UiConsts.CCOLOR_HIGHLIGHTBACKCOLOR;
            ForeColor = UiConsts.CCOLOR_TEXTCOLOR;
            TextAlign = ContentAlignment.MiddleCenter;
        }

        /// <summary>The value the button stands for.</summary>
        public int Id { get; set; }

        public event EventHandler CheckChanged;

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            if (CheckChanged != null)
            {
                CheckChanged(this, e);
            }
        }
    }
}
