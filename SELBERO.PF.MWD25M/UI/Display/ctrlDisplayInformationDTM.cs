using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.MWD25M.Dtm;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace SELBERO.PF.MWD25M.UI.Display
{
    [ComVisible(false)]
    public class ctrlDisplayInformationDTM : ctrlBaseDisplayControl
    {
        private System.ComponentModel.Container components = null;

        private Controls.ctrlDTMVariableControl ctrlVarDTMVersion;
        private Controls.ctrlDTMVariableControl ctrlVarBuildDate;
        private LinkLabel lblLinkPF;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblCopyright;
        private Controls.ctrlDTMVariableControl ctrlVarDeviceInformation;
        
        public ctrlDisplayInformationDTM()
            : base(VAR.DisplayInformationAbout.ToString())
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
                        
            HelpContextId = @"html\InformationDtm.html";

            // These assignments depend on InitializeComponent having already created the controls.
            // The designer sets each control's type to Label, so the bound values are displayed,
            // not edited.
            ctrlVarDeviceInformation.VariableName = VAR.VarDeviceGroup.ToString();
            ctrlVarDTMVersion.VariableName = VAR.VarDtmVersion.ToString();
            ctrlVarBuildDate.VariableName = VAR.VarDtmBuildDate.ToString();
            // Replaces at runtime the text the designer gave this label.
            lblCopyright.Text = "© 2023 Example Vendor";

            lblLinkPF.LinkClicked += new LinkLabelLinkClickedEventHandler(lblLinkPF_LinkClicked);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on explicit disposal, but base.Dispose runs in both
            // cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ctrlVarDeviceInformation = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarDTMVersion = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarBuildDate = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.lblLinkPF = new System.Windows.Forms.LinkLabel();
            this.lblCopyright = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.SuspendLayout();
            // 
            // ctrlVarDeviceInformation
            //
            this.ctrlVarDeviceInformation.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ctrlVarDeviceInformation.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarDeviceInformation.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ctrlVarDeviceInformation.Location = new System.Drawing.Point(0, 4);
            this.ctrlVarDeviceInformation.Name = "ctrlVarDeviceInformation";
            this.ctrlVarDeviceInformation.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.Text;
            this.ctrlVarDeviceInformation.ShowToBeWrittenState = false;
            this.ctrlVarDeviceInformation.Size = new System.Drawing.Size(382, 26);
            this.ctrlVarDeviceInformation.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Text;
            this.ctrlVarDeviceInformation.TabIndex = 138;
            this.ctrlVarDeviceInformation.Text = "#DeviceInformation#";
            this.ctrlVarDeviceInformation.UnitsValue = "Units";
            this.ctrlVarDeviceInformation.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.Label;
            this.ctrlVarDeviceInformation.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
            // 
            // ctrlVarDTMVersion
            // 
            this.ctrlVarDTMVersion.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ctrlVarDTMVersion.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarDTMVersion.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ctrlVarDTMVersion.Location = new System.Drawing.Point(0, 32);
            this.ctrlVarDTMVersion.Name = "ctrlVarDTMVersion";
            this.ctrlVarDTMVersion.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.Text;
            this.ctrlVarDTMVersion.ShowToBeWrittenState = false;
            this.ctrlVarDTMVersion.Size = new System.Drawing.Size(382, 26);
            this.ctrlVarDTMVersion.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Text;
            this.ctrlVarDTMVersion.TabIndex = 139;
            this.ctrlVarDTMVersion.Text = "#DTMVersion#";
            this.ctrlVarDTMVersion.UnitsValue = "Units";
            this.ctrlVarDTMVersion.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.Label;
            this.ctrlVarDTMVersion.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
            // 
            // ctrlVarBuildDate
            // 
            this.ctrlVarBuildDate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ctrlVarBuildDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarBuildDate.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ctrlVarBuildDate.Location = new System.Drawing.Point(0, 60);
            this.ctrlVarBuildDate.Name = "ctrlVarBuildDate";
            this.ctrlVarBuildDate.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.Text;
            this.ctrlVarBuildDate.ShowToBeWrittenState = false;
            this.ctrlVarBuildDate.Size = new System.Drawing.Size(382, 26);
            this.ctrlVarBuildDate.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.Text;
            this.ctrlVarBuildDate.TabIndex = 140;
            this.ctrlVarBuildDate.Text = "#BuildDate#";
            this.ctrlVarBuildDate.UnitsValue = "Units";
            this.ctrlVarBuildDate.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.Label;
            this.ctrlVarBuildDate.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;

            this.lblLinkPF.BackColor = System.Drawing.Color.Transparent;
            this.lblLinkPF.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLinkPF.Location = new System.Drawing.Point(24, 116);
            this.lblLinkPF.Name = "lblLinkPF";
            this.lblLinkPF.Size = new System.Drawing.Size(268, 22);
            this.lblLinkPF.TabIndex = 142;
            this.lblLinkPF.TabStop = true;
            this.lblLinkPF.Text = "http://www.vendor.example";
            this.lblLinkPF.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            
            this.lblCopyright.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCopyright.Location = new System.Drawing.Point(24, 88);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(268, 22);
            this.lblCopyright.TabIndex = 141;
            this.lblCopyright.Text = "#© 2020 Example Vendor#";
            this.lblCopyright.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCopyright.UseMnemonic = false;
           
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScroll = true;
            this.Controls.Add(this.lblLinkPF);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.ctrlVarBuildDate);
            this.Controls.Add(this.ctrlVarDTMVersion);
            this.Controls.Add(this.ctrlVarDeviceInformation);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ctrlDisplayInformationDTM";
            this.Size = new System.Drawing.Size(391, 145);
            
            this.Controls.SetChildIndex(this.ctrlVarDeviceInformation, 0);
            this.Controls.SetChildIndex(this.ctrlVarDTMVersion, 0);
            this.Controls.SetChildIndex(this.ctrlVarBuildDate, 0);
            this.Controls.SetChildIndex(this.lblCopyright, 0);
            this.Controls.SetChildIndex(this.lblLinkPF, 0);
            this.ResumeLayout(false);
        }
        #endregion

        #region EventHandling
        private void lblLinkPF_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The launch target is whatever text the label currently shows. Any exception from
                // starting the process is caught and ignored, so a failed click does nothing.
                System.Diagnostics.Process.Start(lblLinkPF.Text);
            }
            catch
            {
            }
        }
        #endregion
    }
}
