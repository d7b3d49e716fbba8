/*
 * COM-registered container that docks a header strip above the log settings display and gives the
 * base control and the header the names of VAR members as strings.
 */
using SELBERO.PF.MWD25M.Dtm;

namespace SELBERO.PF.MWD25M.UI.Container
{
    /// <summary>
    /// COM-visible log settings dialog (function 400): the header above the log settings page.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid(DtmConsts.CGUI_CLASSID_LOGSETTINGS)]
    [System.Runtime.InteropServices.ProgId(DtmConsts.CGUI_PROGID_LOGSETTINGS)]
    public class ctrlLogSettings : SELBERO.BaseUI.Container.FDTBaseContainerControl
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
        private SELBERO.PF.MWD25M.UI.Display.ctrlDisplayLogSettings ctrlDisplayLogSettings;

        public ctrlLogSettings() : base(false)
        {
            // InitializeComponent has to run first, because the following lines set properties on
            // ctrlHeaderControl, which stays null until it is created there.
            InitializeComponent();

            // Set Variables
            this.SetWriteMenu(VAR.ControlParameter.ToString());
            this.VariableHelpfile = VAR.VarHelpFile.ToString();
            this.BackColor = DtmConsts.CCOLOR_DEFBACKCOLOR;
            ctrlHeaderControl.VariableDeviceFamily = VAR.LabelDeviceDescription.ToString();
            ctrlHeaderControl.VariableDeviceName = VAR.VarDeviceName.ToString();
        }

        /// <summary>
        /// The Fill display is added before the Top header because WinForms docks controls in
        /// reverse order of the collection, so the header takes its 30-pixel strip first and the
        /// display fills what remains.
        /// </summary>
        private void InitializeComponent()
        {
            this.ctrlHeaderControl = new SELBERO.PF.BaseUi.UI.Controls.ctrlHeaderControl();
            this.ctrlDisplayLogSettings = new SELBERO.PF.MWD25M.UI.Display.ctrlDisplayLogSettings();
            this.SuspendLayout();
            // 
            // ctrlHeaderControl
            // 
            this.ctrlHeaderControl.BackColor = System.Drawing.Color.FromArgb(181, 192, 203);
            this.ctrlHeaderControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.ctrlHeaderControl.Name = "ctrlHeaderControl";
            this.ctrlHeaderControl.ShowBorder = false;
            this.ctrlHeaderControl.Size = new System.Drawing.Size(611, 30);
            this.ctrlHeaderControl.TabStop = false;
            // 
            // ctrlDisplayLogSettings
            // 
            this.ctrlDisplayLogSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlDisplayLogSettings.Name = "ctrlDisplayLogSettings";
            this.ctrlDisplayLogSettings.TabIndex = 1;
            // 
            // ctrlLogSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.ctrlDisplayLogSettings);
            this.Controls.Add(this.ctrlHeaderControl);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ctrlLogSettings";
            this.Size = new System.Drawing.Size(611, 299);
            this.ResumeLayout(false);
        }
    }
}
