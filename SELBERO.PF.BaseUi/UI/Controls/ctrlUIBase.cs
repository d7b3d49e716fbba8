using System.Runtime.InteropServices;
using System.Windows.Forms;
using SELBERO.PF.BaseUi.General;

namespace SELBERO.PF.BaseUi.UI.Controls
{
    /// <summary>
    /// Base of the PF controls: a user control that can draw a frame or only its right edge (the
    /// separator of the tree column) in the border colour.
    /// </summary>
    [ComVisible(false)]
    public class ctrlUIBase : UserControl
    {
        #region Members
        private bool m_RightBorder;
        private bool m_ShowBorder;
        #endregion

        public ctrlUIBase() : this(false)
        {
        }

        /// <summary>
        /// With userpaint the control paints itself double buffered, as tiles do.
        /// </summary>
        public ctrlUIBase(bool userpaint)
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            if (userpaint)
            {
                SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            }
        }

        #region Properties
        public bool RightBorder
        {
            get { return m_RightBorder; }
            set { m_RightBorder = value; Invalidate(); }
        }

        public bool ShowBorder
        {
            get { return m_ShowBorder; }
            set { m_ShowBorder = value; Invalidate(); }
        }
        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_ShowBorder)
            {
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, UiConsts.CCOLOR_BORDERCOLOR, ButtonBorderStyle.Solid);
            }
            else if (m_RightBorder)
            {
                using (System.Drawing.Pen pen = new System.Drawing.Pen(UiConsts.CCOLOR_BORDERCOLOR))
                {
                    e.Graphics.DrawLine(pen, Width - 1, 0, Width - 1, Height);
                }
            }
        }
    }
}
