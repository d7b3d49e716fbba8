/*
 * Builds a service screen holding two buttons in a panel that fills the control. After
 * InitializeComponent creates them, the constructor binds the reset-to-factory-defaults button and
 * the product web site button to their variable names; no click handler is attached here.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

using SELBERO.BaseUI;
using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.MWD25M.Dtm;
using SELBERO.PF.MWD25M.UI.Controls;
using System.Windows.Forms;
using SELBERO.PF.MWD25M;


namespace SELBERO.PF.MWD25M.UI.Display {
    #region class ctrlDisplaySensorService

    /// <summary>
    /// Service screen with two buttons. What each button does comes from the variable it is bound
    /// to, not from a click handler in this class.
    /// </summary>
    [ComVisible(false)]
    public class ctrlDisplaySensorService : ctrlBaseDisplayControl
    {

        #region private variables

        private BaseButton btResetToFactoryDefaults;
        private BaseButton btProductWebSite;
        /// <summary>
        /// Docked to fill the control; the buttons sit at fixed points inside it, reset at y 9 and
        /// web site at y 40.
        /// </summary>
        private Panel panelData;

        #endregion

        public ctrlDisplaySensorService()
            : base(VAR.DisplaySensorService.ToString())
        {
            // Creates the buttons, so it has to run before the VariableName assignments below.
            InitializeComponent();

            this.HelpContextId = @"html\SensorService.html";
            // Both buttons get their variable names only here; the designer leaves them unset.
            btResetToFactoryDefaults.VariableName = VAR.ButtonRestoreFactorySettings.ToString();
            btProductWebSite.VariableName = VAR.ButtonProductWebSite.ToString();

        }


        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btResetToFactoryDefaults = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.panelData = new System.Windows.Forms.Panel();
            this.btProductWebSite = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.panelData.SuspendLayout();
            this.SuspendLayout();
            // 
            // btResetToFactoryDefaults
            // 
            this.btResetToFactoryDefaults.Location = new System.Drawing.Point(3, 9);
            this.btResetToFactoryDefaults.Name = "btResetToFactoryDefaults";
            this.btResetToFactoryDefaults.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btResetToFactoryDefaults.Size = new System.Drawing.Size(382, 25);
            this.btResetToFactoryDefaults.TabIndex = 0;
            this.btResetToFactoryDefaults.TabStop = false;
            this.btResetToFactoryDefaults.Text = "#ResetToFactoryDefaults#";
            this.btResetToFactoryDefaults.UseVisualStyleBackColor = true;
            this.btResetToFactoryDefaults.ValueColor = System.Drawing.Color.Empty;
            // 
            // panelData
            // 
            this.panelData.Controls.Add(this.btProductWebSite);
            this.panelData.Controls.Add(this.btResetToFactoryDefaults);
            this.panelData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelData.Location = new System.Drawing.Point(0, 1);
            this.panelData.Name = "panelData";
            this.panelData.Size = new System.Drawing.Size(392, 73);
            this.panelData.TabIndex = 0;
            // 
            // btProductWebSite
            // 
            this.btProductWebSite.Location = new System.Drawing.Point(3, 40);
            this.btProductWebSite.Name = "btProductWebSite";
            this.btProductWebSite.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btProductWebSite.Size = new System.Drawing.Size(382, 25);
            this.btProductWebSite.TabIndex = 1;
            this.btProductWebSite.TabStop = false;
            this.btProductWebSite.Text = "#ProductWebSite#";
            this.btProductWebSite.UseVisualStyleBackColor = true;
            this.btProductWebSite.ValueColor = System.Drawing.Color.Empty;
            // 
            // ctrlDisplaySensorService
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScroll = true;
            this.Controls.Add(this.panelData);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ctrlDisplaySensorService";
            this.Size = new System.Drawing.Size(392, 74);
            this.Controls.SetChildIndex(this.panelData, 0);
            this.panelData.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
    #endregion
}
