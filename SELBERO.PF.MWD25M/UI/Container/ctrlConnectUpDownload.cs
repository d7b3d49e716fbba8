/*
 * Shows a header bar over an upload/download display as a COM-registered container page. The
 * constructor builds both child controls in InitializeComponent, then gives the base its write
 * menu and help file variables and binds the header to the device name and description. All of
 * these are passed as VAR enum names in string form. The status panel stays hidden.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SELBERO.PF.BaseUi.UI.Controls;
using SELBERO.PF.MWD25M.Dtm;
using SELBERO.PF.MWD25M.UI.Display;
using SELBERO.PF.BaseUi.Classes;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.BaseUi.UI.Container;
using SELBERO.BaseUI;


namespace SELBERO.PF.MWD25M.UI.Container
{
    /// <summary>
    /// COM-visible transfer panel; its ProgId differs from the class name, and the registered
    /// identity must stay unchanged.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid(DtmConsts.CGUI_CLASSID_CONNECTDATAVALIDATION)]
    [System.Runtime.InteropServices.ProgId(DtmConsts.CGUI_PROGID_CONNECTDATAVALIDATION)]
    public class ctrlConnectUpDownload : SELBERO.BaseUI.Container.FDTBaseContainerControl
    {
        #region ComRegisterFunction, ComUnregisterFunction
        /// <summary>
        /// The registration tool calls this when the assembly is registered; the shared GUI
        /// container helper does the actual work.
        /// </summary>
        [System.Runtime.InteropServices.ComRegisterFunction()]
        private static void ComRegister(System.Type t)
        {
            SELBERO.BaseUI.Container.FDTGuiContainerControl.ComRegisterGui(t);
        }
        [System.Runtime.InteropServices.ComUnregisterFunction()]
        private static void ComUnregister(System.Type t)
        {
            SELBERO.BaseUI.Container.FDTGuiContainerControl.ComUnregisterGui(t);
        }
        #endregion

        /// <summary>
        /// Its two variable names are set in the constructor after the control exists, so
        /// InitializeComponent must run first.
        /// </summary>
        private SELBERO.PF.BaseUi.UI.Controls.ctrlHeaderControl ctrlHeaderControl;
        private SELBERO.PF.MWD25M.UI.Display.ctrlDisplayUpDownload ctrlDisplayUpDownload;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Same setup as the about page, but with the status panel hidden.
        /// </summary>
        public ctrlConnectUpDownload() : base(false)
        {
            // Required for Windows.Forms Class Composition Designer support
            InitializeComponent();

            // Set again in InitializeComponent; either one alone hides the panel.
            this.StatusPanelVisible = false;

            // Set Variables
            this.SetWriteMenu(SELBERO.PF.MWD25M.Dtm.VAR.ControlParameter.ToString());
            this.VariableHelpfile = SELBERO.PF.MWD25M.Dtm.VAR.VarHelpFile.ToString();
            this.BackColor = DtmConsts.CCOLOR_DEFBACKCOLOR;
            // The header looks up both values by these name strings rather than by enum value.
            ctrlHeaderControl.VariableDeviceFamily = SELBERO.PF.MWD25M.Dtm.VAR.LabelDeviceDescription.ToString();
            ctrlHeaderControl.VariableDeviceName = SELBERO.PF.MWD25M.Dtm.VAR.VarDeviceName.ToString();
 
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base is disposed whether or not disposing is true; only the designer components
            // depend on it.
            base.Dispose(disposing);
        }


        /// <summary>
        /// The page is 612 by 117: the 30-pixel header takes the top and the display's 87 pixels
        /// fill the rest. The display ends at child index 0, so it docks last and fills the space
        /// below the header.
        /// </summary>
        private void InitializeComponent()
        {
            this.ctrlHeaderControl = new SELBERO.PF.BaseUi.UI.Controls.ctrlHeaderControl();
            this.ctrlDisplayUpDownload = new SELBERO.PF.MWD25M.UI.Display.ctrlDisplayUpDownload();
            this.SuspendLayout();

            // 
            // ctrlHeaderControl
            // 
            this.ctrlHeaderControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(192)))), ((int)(((byte)(203)))));
            this.ctrlHeaderControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.ctrlHeaderControl.Location = new System.Drawing.Point(0, 0);
            this.ctrlHeaderControl.Name = "ctrlHeaderControl";
            this.ctrlHeaderControl.ShowBorder = false;
            this.ctrlHeaderControl.Size = new System.Drawing.Size(612, 30);
            this.ctrlHeaderControl.TabIndex = 0;
            this.ctrlHeaderControl.TabStop = false;
            // 
            // ctrlDisplayUpDownload
            // 
            this.ctrlDisplayUpDownload.AutoScroll = true;
            this.ctrlDisplayUpDownload.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlDisplayUpDownload.Location = new System.Drawing.Point(0, 30);
            this.ctrlDisplayUpDownload.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ctrlDisplayUpDownload.Name = "ctrlDisplayUpDownload";
            this.ctrlDisplayUpDownload.ShowBorder = false;
            this.ctrlDisplayUpDownload.Size = new System.Drawing.Size(612, 87);
            this.ctrlDisplayUpDownload.SupportDifferentStateIcon = true;
            this.ctrlDisplayUpDownload.TabIndex = 3;
            this.ctrlDisplayUpDownload.TabStop = false;
            // 
            // ctrlConnectUpDownload
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.ctrlDisplayUpDownload);
            this.Controls.Add(this.ctrlHeaderControl);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ctrlConnectUpDownload";
            this.Size = new System.Drawing.Size(612, 117);
            this.StatusPanelVisible = false;
            this.Controls.SetChildIndex(this.ctrlHeaderControl, 0);
            this.Controls.SetChildIndex(this.ctrlDisplayUpDownload, 0);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The header and transfer display are made visible only after the base load has run.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // The base load runs before the children are made visible.
            base.OnLoad(e);
            this.ctrlHeaderControl.Visible = true;
            this.ctrlDisplayUpDownload.Visible = true;

        }
    }
}
