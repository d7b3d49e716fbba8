/*
 * Builds a COM-registered container control that shows a header strip above an information
 * display. The COM registration hooks pass this type to the base GUI registration helpers. The
 * constructor first builds the child controls and then names the variables for the write menu, the
 * help file and the header's device family and name. OnLoad makes both children visible once the
 * base load has run.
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
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid(DtmConsts.CGUI_CLASSID_ABOUT)]
    [System.Runtime.InteropServices.ProgId(DtmConsts.CGUI_PROGID_ABOUT)]
    public class ctrlAbout : SELBERO.BaseUI.Container.FDTBaseContainerControl
    {
        #region ComRegisterFunction, ComUnregisterFunction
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

        private SELBERO.PF.BaseUi.UI.Controls.ctrlHeaderControl ctrlHeaderControl;
        private SELBERO.PF.MWD25M.UI.Display.ctrlDisplayInformationDTM ctrlDisplayAbout;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// InitializeComponent must run before the header assignments below, because it creates
        /// ctrlHeaderControl; without it, those lines throw a NullReferenceException.
        /// </summary>
        public ctrlAbout() : base(false)
        {
            // Required for Windows.Forms Class Composition Designer support
            InitializeComponent();
            // Set Variables
            this.SetWriteMenu(SELBERO.PF.MWD25M.Dtm.VAR.ControlParameter.ToString());
            this.VariableHelpfile = SELBERO.PF.MWD25M.Dtm.VAR.VarHelpFile.ToString();
            this.BackColor = DtmConsts.CCOLOR_DEFBACKCOLOR;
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
            // The base class is disposed even when disposing is false, so its own cleanup always
            // runs.
            base.Dispose(disposing);
        }


        /// <summary>
        /// The two SetChildIndex calls leave the display at index 0 and the header at index 1.
        /// WinForms docks from the highest index first, so the header takes the top 30 pixels and
        /// the Fill display gets the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.ctrlHeaderControl = new SELBERO.PF.BaseUi.UI.Controls.ctrlHeaderControl();
            this.ctrlDisplayAbout = new SELBERO.PF.MWD25M.UI.Display.ctrlDisplayInformationDTM();
            this.SuspendLayout();
            // 
            // ctrlHeaderControl
            // 
            this.ctrlHeaderControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(192)))), ((int)(((byte)(203)))));
            this.ctrlHeaderControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.ctrlHeaderControl.Location = new System.Drawing.Point(0, 0);
            this.ctrlHeaderControl.Name = "ctrlHeaderControl";
            this.ctrlHeaderControl.ShowBorder = false;
            this.ctrlHeaderControl.Size = new System.Drawing.Size(621, 30);
            this.ctrlHeaderControl.TabIndex = 0;
            this.ctrlHeaderControl.TabStop = false;
            // 
            // ctrlDisplayAbout
            // 
            this.ctrlDisplayAbout.AutoScroll = true;
            this.ctrlDisplayAbout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlDisplayAbout.Font = new System.Drawing.Font("Arial Narrow", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlDisplayAbout.Location = new System.Drawing.Point(0, 30);
            this.ctrlDisplayAbout.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ctrlDisplayAbout.Name = "ctrlDisplayAbout";
            this.ctrlDisplayAbout.ShowBorder = false;
            this.ctrlDisplayAbout.Size = new System.Drawing.Size(621, 322);
            this.ctrlDisplayAbout.SupportDifferentStateIcon = true;
            this.ctrlDisplayAbout.TabIndex = 3;
            this.ctrlDisplayAbout.TabStop = false;
            // 
            // ctrlAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.ctrlDisplayAbout);
            this.Controls.Add(this.ctrlHeaderControl);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ctrlAbout";
            this.Size = new System.Drawing.Size(621, 372);
            this.Controls.SetChildIndex(this.ctrlHeaderControl, 0);
            this.Controls.SetChildIndex(this.ctrlDisplayAbout, 0);
            this.ResumeLayout(false);

        }


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Both children are made visible only after base.OnLoad has finished.
            this.ctrlHeaderControl.Visible = true;
            this.ctrlDisplayAbout.Visible = true;

           
        }
    }
}
