/*
 * Builds the CANopen output settings screen as a display control: one numeric heartbeat input in
 * ms and five selection lists for transmission type and four PDO mappings, laid out in one column.
 * The constructor hands the display name to the base class, lets InitializeComponent create and
 * place the rows, and only then binds each row to its device variable by name. Every row is set
 * not to write its value automatically and shows its status only on error.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

using SELBERO.BaseUI;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.MWD25M.Dtm;
using SELBERO.PF.MWD25M.UI.Controls;
using System.Windows.Forms;
using SELBERO.PF.MWD25M;


namespace SELBERO.PF.MWD25M.UI.Display {
    #region class ctrlDisplaySensorOutputConfigurationCanOpen

    /// <summary>
    /// Screen for the CANopen output settings. Each row is tied to a device variable by name, not
    /// by a designer property.
    /// </summary>
    [ComVisible(false)]
    public class ctrlDisplaySensorOutputConfigurationCanOpen : ctrlBaseDisplayControl
    {
        private System.ComponentModel.Container components = null;

        #region private variables

        private ctrlDTMVariableControl ctrlVarHartbeattime;
        private ctrlDTMVariableControl ctrlVarTransmissionType;
        private ctrlDTMVariableControl ctrlPDOMapping1;
        private ctrlDTMVariableControl ctrlPDOMapping2;
        /// <summary>
        /// Declared before mapping 3, but on screen mapping 3 sits above mapping 4 (y 148 against
        /// 180) and comes first in tab order (TabIndex 5, then 6).
        /// </summary>
        private ctrlDTMVariableControl ctrlPDOMapping4;
        private ctrlDTMVariableControl ctrlPDOMapping3;
        private int m_BeamWidthId;

        #endregion

        /// <summary>
        /// Variable names are set after InitializeComponent, because the designer sets none for
        /// these rows.
        /// </summary>
        public ctrlDisplaySensorOutputConfigurationCanOpen()
            : base(VAR.DisplaySensorOutputConfigurationCanOpen.ToString())
        {
            // Must come first: it creates the six row controls, so any VariableName assignment
            // before it would hit null fields.
            InitializeComponent();

            this.HelpContextId = @"html\SensorOutputConfigurationCanOpen.html";

            // Heartbeat is a numeric input in ms. The other five rows are selection lists.
            ctrlVarHartbeattime.VariableName = VAR.VarHeartbeatTime.ToString();
            ctrlVarTransmissionType.VariableName = VAR.VarTransmissionType.ToString();
            ctrlPDOMapping1.VariableName = VAR.VarPDOMapping1.ToString();
            // All four PDO mapping lists share one combo box validation variable.
            ctrlPDOMapping1.ComboBoxValidationVariableName = VAR.VarValidateVariable.ToString();
            // Mappings 2 to 4 repeat the same pair of settings as mapping 1, each with its own
            // variable.
            ctrlPDOMapping2.VariableName = VAR.VarPDOMapping2.ToString();
            ctrlPDOMapping2.ComboBoxValidationVariableName = VAR.VarValidateVariable.ToString();
            ctrlPDOMapping3.VariableName = VAR.VarPDOMapping3.ToString();
            ctrlPDOMapping3.ComboBoxValidationVariableName = VAR.VarValidateVariable.ToString();
            ctrlPDOMapping4.VariableName = VAR.VarPDOMapping4.ToString();
            ctrlPDOMapping4.ComboBoxValidationVariableName = VAR.VarValidateVariable.ToString();
        }



        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only an explicit Dispose call passes true; the container is released then, while
            // base.Dispose runs in both cases.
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
            this.ctrlVarHartbeattime = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarTransmissionType = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlPDOMapping1 = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlPDOMapping2 = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlPDOMapping4 = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlPDOMapping3 = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.SuspendLayout();
            // 
            // ctrlVarHartbeattime
            // 
            this.ctrlVarHartbeattime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlVarHartbeattime.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarHartbeattime.LabelWidth = 200;
            this.ctrlVarHartbeattime.Location = new System.Drawing.Point(3, 7);
            this.ctrlVarHartbeattime.Name = "ctrlVarHartbeattime";
            this.ctrlVarHartbeattime.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.EnumMode;
            this.ctrlVarHartbeattime.ShowToBeWrittenState = false;
            this.ctrlVarHartbeattime.Size = new System.Drawing.Size(333, 26);
            this.ctrlVarHartbeattime.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.ShowOnlyWhenError;
            this.ctrlVarHartbeattime.TabIndex = 0;
            this.ctrlVarHartbeattime.Text = "#ProducerHeartbeat#";
            this.ctrlVarHartbeattime.UnitsValue = "#ms#";
            this.ctrlVarHartbeattime.UnitsVisible = true;
            this.ctrlVarHartbeattime.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.NumericInput;
            this.ctrlVarHartbeattime.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.DontWriteValueAutomatically;
            // 
            // ctrlVarTransmissionType
            // 
            this.ctrlVarTransmissionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlVarTransmissionType.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarTransmissionType.LabelWidth = 200;
            this.ctrlVarTransmissionType.Location = new System.Drawing.Point(3, 43);
            this.ctrlVarTransmissionType.Name = "ctrlVarTransmissionType";
            this.ctrlVarTransmissionType.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.EnumMode;
            this.ctrlVarTransmissionType.ShowToBeWrittenState = false;
            this.ctrlVarTransmissionType.Size = new System.Drawing.Size(561, 37);
            this.ctrlVarTransmissionType.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.ShowOnlyWhenError;
            this.ctrlVarTransmissionType.TabIndex = 1;
            this.ctrlVarTransmissionType.Text = "#TransmissionType#";
            this.ctrlVarTransmissionType.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.SelectionList;
            this.ctrlVarTransmissionType.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.DontWriteValueAutomatically;
            // 
            // ctrlPDOMapping1
            // 
            this.ctrlPDOMapping1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlPDOMapping1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlPDOMapping1.LabelWidth = 200;
            this.ctrlPDOMapping1.Location = new System.Drawing.Point(3, 84);
            this.ctrlPDOMapping1.Name = "ctrlPDOMapping1";
            this.ctrlPDOMapping1.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.EnumMode;
            this.ctrlPDOMapping1.ShowToBeWrittenState = false;
            this.ctrlPDOMapping1.Size = new System.Drawing.Size(561, 26);
            this.ctrlPDOMapping1.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.ShowOnlyWhenError;
            this.ctrlPDOMapping1.TabIndex = 3;
            this.ctrlPDOMapping1.Text = "#PDOMapping1#";
            this.ctrlPDOMapping1.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.SelectionList;
            this.ctrlPDOMapping1.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.DontWriteValueAutomatically;
            // 
            // ctrlPDOMapping2
            // 
            this.ctrlPDOMapping2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlPDOMapping2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlPDOMapping2.LabelWidth = 200;
            this.ctrlPDOMapping2.Location = new System.Drawing.Point(3, 116);
            this.ctrlPDOMapping2.Name = "ctrlPDOMapping2";
            this.ctrlPDOMapping2.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.EnumMode;
            this.ctrlPDOMapping2.ShowToBeWrittenState = false;
            this.ctrlPDOMapping2.Size = new System.Drawing.Size(561, 26);
            this.ctrlPDOMapping2.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.ShowOnlyWhenError;
            this.ctrlPDOMapping2.TabIndex = 4;
            this.ctrlPDOMapping2.Text = "#PDOMapping2#";
            this.ctrlPDOMapping2.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.SelectionList;
            this.ctrlPDOMapping2.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.DontWriteValueAutomatically;
            // 
            // ctrlPDOMapping4
            // 
            this.ctrlPDOMapping4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlPDOMapping4.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlPDOMapping4.LabelWidth = 200;
            this.ctrlPDOMapping4.Location = new System.Drawing.Point(3, 180);
            this.ctrlPDOMapping4.Name = "ctrlPDOMapping4";
            this.ctrlPDOMapping4.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.EnumMode;
            this.ctrlPDOMapping4.ShowToBeWrittenState = false;
            this.ctrlPDOMapping4.Size = new System.Drawing.Size(561, 26);
            this.ctrlPDOMapping4.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.ShowOnlyWhenError;
            this.ctrlPDOMapping4.TabIndex = 6;
            this.ctrlPDOMapping4.Text = "#PDOMapping4#";
            this.ctrlPDOMapping4.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.SelectionList;
            this.ctrlPDOMapping4.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.DontWriteValueAutomatically;
            // 
            // ctrlPDOMapping3
            // 
            this.ctrlPDOMapping3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlPDOMapping3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlPDOMapping3.LabelWidth = 200;
            this.ctrlPDOMapping3.Location = new System.Drawing.Point(3, 148);
            this.ctrlPDOMapping3.Name = "ctrlPDOMapping3";
            this.ctrlPDOMapping3.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.EnumMode;
            this.ctrlPDOMapping3.ShowToBeWrittenState = false;
            this.ctrlPDOMapping3.Size = new System.Drawing.Size(561, 26);
            this.ctrlPDOMapping3.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.ShowOnlyWhenError;
            this.ctrlPDOMapping3.TabIndex = 5;
            this.ctrlPDOMapping3.Text = "#PDOMapping3#";
            this.ctrlPDOMapping3.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.SelectionList;
            this.ctrlPDOMapping3.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.DontWriteValueAutomatically;
            // 
            // ctrlDisplaySensorOutputConfigurationCanOpen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScroll = true;
            this.Controls.Add(this.ctrlPDOMapping4);
            this.Controls.Add(this.ctrlPDOMapping3);
            this.Controls.Add(this.ctrlPDOMapping2);
            this.Controls.Add(this.ctrlPDOMapping1);
            this.Controls.Add(this.ctrlVarHartbeattime);
            this.Controls.Add(this.ctrlVarTransmissionType);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ctrlDisplaySensorOutputConfigurationCanOpen";
            this.Size = new System.Drawing.Size(567, 219);
            this.Controls.SetChildIndex(this.ctrlVarTransmissionType, 0);
            this.Controls.SetChildIndex(this.ctrlVarHartbeattime, 0);
            this.Controls.SetChildIndex(this.ctrlPDOMapping1, 0);
            this.Controls.SetChildIndex(this.ctrlPDOMapping2, 0);
            this.Controls.SetChildIndex(this.ctrlPDOMapping3, 0);
            this.Controls.SetChildIndex(this.ctrlPDOMapping4, 0);
            this.ResumeLayout(false);

        }
        #endregion
                
        
    }
    #endregion
}
