/*
 * Binds a log-settings panel's child controls to named device variables and handles its OK, Cancel
 * and file-path buttons. The constructor first builds the controls through InitializeComponent,
 * then gives each one a VAR name and switches most of them to buffered writing. OK reads the log
 * file name from its control and writes only that variable directly to the Edited dataset before
 * closing the UI. Cancel closes without writing. The path button opens a save dialog seeded with
 * the current name and puts the chosen path back into the file-name control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.MWD25M.Dtm;
using SELBERO.PF.MWD25M.Properties;
using SELBERO.PF.MWD25M.UI;

namespace SELBERO.PF.MWD25M.UI.Display
{
    /// <summary>
    /// Hidden from COM; the base constructor receives this display's own VAR name as a string.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ctrlDisplayLogSettings : SELBERO.PF.BaseUi.UI.Display.ctrlBaseDisplayControl
    {
        // Variables
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Each variable control is tied to one device variable through the VariableName set in the
        /// constructor, not in the designer code.
        /// </summary>
        private SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl ctrlVarLogFile;
        private SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl ctrlVarLogMode;
        private SELBERO.BaseUI.GenericControl.BaseButton btHelp;
        private SELBERO.BaseUI.GenericControl.BaseButton btOK;
        private SELBERO.BaseUI.GenericControl.BaseButton btCancel;
        /// <summary>
        /// The path button gets no VariableName in the constructor and keeps the designer's
        /// "ButtonDiscard"; its Click handler is wired inside InitializeComponent rather than in
        /// the constructor.
        /// </summary>
        private SELBERO.BaseUI.GenericControl.BaseButton btPath;
        private SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl ctrlVarTimeInterval;
        private SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl ctrlVarBeforeTrigger;
        private SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl ctrlVarAfterTrigger;
        private SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl ctrlVarToleranceMode;
        private SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl ctrlToleranceValue;
        /// <summary>
        /// Unlike the variable controls, this combo box only receives a variable name in the
        /// constructor, so its status display and write mode keep their defaults.
        /// </summary>
        private SELBERO.BaseUI.GenericControl.BaseComboBox cmbToleranceUnit;
        /// <summary>
        /// In the designer layout, time interval, tolerance mode, limit mode and output 1 all sit
        /// at point (3, 107), and tolerance value, limit trigger and output 2 share (3, 139), so
        /// these rows overlap.
        /// </summary>
        private SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl ctrlVarLimitMode;
        private SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl ctrlVarLimitValue;
        private SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl ctrlVarLimitTrigger;
        private SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl ctrlVarOutput1;
        private SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl ctrlVarOutput2;
        private SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl ctrlVarLogDateMode;

        //------------------------------------------------------------------------
        // Constructor
        public ctrlDisplayLogSettings()
            : base(Dtm.VAR.DisplayLogSettings.ToString())
        {
            // Must run before any of the assignments below, because the child controls are only
            // created here and would still be null otherwise.
            InitializeComponent();
            
            // Specific Variables init
            this.HelpContextId = @"html\SensorObservationLogSettings.html";
            this.btHelp.VariableName = VAR.ButtonContextHelp.ToString();
            this.btHelp.Click += new EventHandler(this.btHelp_Click);
            this.btCancel.VariableName = VAR.ButtonLogCancel.ToString();
            // Replaces the "ButtonDiscard" name that the designer gave btOK.
            this.btOK.VariableName = VAR.ButtonLogOK.ToString();
            this.btCancel.Click += new EventHandler(ctrlDisplayLogSettings_btCancel_Click);
            this.btOK.Click += new EventHandler(ctrlDisplayLogSettings_btOK_Click);

            this.ctrlVarLogFile.VariableName = VAR.VarLogFilename.ToString();
            this.ctrlVarLogFile.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.UnitsOnly;
            // Overrides the designer's WriteValueMode None with Buffer; every variable control
            // below gets the same override.
            this.ctrlVarLogFile.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Buffer;

            this.ctrlVarLogDateMode.VariableName = VAR.VarLogDateMode.ToString();
            this.ctrlVarLogDateMode.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.UnitsOnly;
            this.ctrlVarLogDateMode.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Buffer;
            // Keeps the designer's AllExceptDeactivated list for the date mode.
            this.ctrlVarLogDateMode.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.AllExceptDeactivated;

            this.ctrlVarLogMode.VariableName = VAR.VarLogMode.ToString();
            this.ctrlVarLogMode.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.UnitsOnly;
            this.ctrlVarLogMode.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Buffer;
            // Unlike the date mode, this replaces the designer's AllExceptDeactivated with
            // Deactivated, so the log-mode list is filtered differently from its neighbours.
            this.ctrlVarLogMode.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.Deactivated;

            this.ctrlVarTimeInterval.VariableName = VAR.VarLogTimeInterval.ToString();
            this.ctrlVarTimeInterval.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.UnitsOnly;
            this.ctrlVarTimeInterval.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Buffer;

            this.ctrlVarBeforeTrigger.VariableName = VAR.VarLogBefore.ToString();
            this.ctrlVarBeforeTrigger.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.UnitsOnly;
            this.ctrlVarBeforeTrigger.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Buffer;

            this.ctrlVarAfterTrigger.VariableName = VAR.VarLogAfter.ToString();
            this.ctrlVarAfterTrigger.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.UnitsOnly;
            this.ctrlVarAfterTrigger.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Buffer;

            this.ctrlVarToleranceMode.VariableName = VAR.VarLogToleranceMode.ToString();
            this.ctrlVarToleranceMode.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.UnitsOnly;
            this.ctrlVarToleranceMode.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Buffer;

            this.ctrlToleranceValue.VariableName = VAR.VarLogToleranceValue.ToString();
            this.ctrlToleranceValue.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.UnitsOnly;
            this.ctrlToleranceValue.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Buffer;

            this.cmbToleranceUnit.VariableName = VAR.VarLogToleranceUnit.ToString();

            this.ctrlVarLimitMode.VariableName = VAR.VarLogLimitMode.ToString();
            this.ctrlVarLimitMode.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.UnitsOnly;
            this.ctrlVarLimitMode.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Buffer;

            this.ctrlVarLimitTrigger.VariableName = VAR.VarLogLimitTrigger.ToString();
            this.ctrlVarLimitTrigger.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.UnitsOnly;
            this.ctrlVarLimitTrigger.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Buffer;

            this.ctrlVarLimitValue.VariableName = VAR.VarLogLimitValue.ToString();
            this.ctrlVarLimitValue.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.UnitsOnly;
            this.ctrlVarLimitValue.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Buffer;

            this.ctrlVarOutput1.VariableName = VAR.VarLogOutput1.ToString();
            this.ctrlVarOutput1.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.UnitsOnly;
            this.ctrlVarOutput1.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Buffer;

            this.ctrlVarOutput2.VariableName = VAR.VarLogOutput2.ToString();
            this.ctrlVarOutput2.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.UnitsOnly;
            this.ctrlVarOutput2.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Buffer;

	    }

		//------------------------------------------------------------------------
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases the designer container only on an explicit dispose; the base class then
			// releases its own resources.
			if( disposing && components != null ) components.Dispose();
			base.Dispose( disposing );
		}

		//------------------------------------------------------------------------
		//------------------------------------------------------------------------
		#region Designer generated code
		//------------------------------------------------------------------------
		// <summary>
		// Required method for Designer support - do not modify
		// the contents of this method with the code editor.
		// </summary>
		private void InitializeComponent()
		{
            this.ctrlVarLogMode = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarLogFile = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.btHelp = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.btOK = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.btCancel = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.btPath = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.ctrlVarTimeInterval = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarBeforeTrigger = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarAfterTrigger = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarToleranceMode = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlToleranceValue = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.cmbToleranceUnit = new SELBERO.BaseUI.GenericControl.BaseComboBox();
            this.ctrlVarLimitMode = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarLimitValue = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarLimitTrigger = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarOutput1 = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarOutput2 = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarLogDateMode = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.SuspendLayout();
            // 
            // ctrlVarLogMode
            // 
            this.ctrlVarLogMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlVarLogMode.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarLogMode.LabelWidth = 160;
            this.ctrlVarLogMode.Location = new System.Drawing.Point(3, 75);
            this.ctrlVarLogMode.Name = "ctrlVarLogMode";
            this.ctrlVarLogMode.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.AllExceptDeactivated;
            this.ctrlVarLogMode.ShowToBeWrittenState = false;
            this.ctrlVarLogMode.Size = new System.Drawing.Size(517, 26);
            this.ctrlVarLogMode.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.UnitsOnly;
            this.ctrlVarLogMode.TabIndex = 0;
            this.ctrlVarLogMode.Text = "#Log Mode#";
            this.ctrlVarLogMode.UnitsValue = "Units";
            this.ctrlVarLogMode.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBox;
            this.ctrlVarLogMode.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
            // 
            // ctrlVarLogFile
            // 
            this.ctrlVarLogFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlVarLogFile.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarLogFile.LabelEllipsisMode = SELBERO.BaseUI.GenericControl.EnumEllipsisMode.StartWithoutFixedLabelEnd;
            this.ctrlVarLogFile.LabelWidth = 160;
            this.ctrlVarLogFile.Location = new System.Drawing.Point(3, 11);
            this.ctrlVarLogFile.Name = "ctrlVarLogFile";
            this.ctrlVarLogFile.ShowToBeWrittenState = false;
            this.ctrlVarLogFile.Size = new System.Drawing.Size(517, 26);
            this.ctrlVarLogFile.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.UnitsOnly;
            this.ctrlVarLogFile.TabIndex = 142;
            this.ctrlVarLogFile.Text = "#Log file name#";
            this.ctrlVarLogFile.UnitsValue = "Units";
            this.ctrlVarLogFile.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.StringTextBox;
            this.ctrlVarLogFile.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
            // 
            // btHelp
            // 
            this.btHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btHelp.Image = global::SELBERO.PF.MWD25M.Properties.Resources.HelpIcon;
            this.btHelp.LabelUsage = SELBERO.BaseUI.enumLabelUsage.WithoutLabel;
            this.btHelp.Location = new System.Drawing.Point(575, 4);
            this.btHelp.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btHelp.Name = "btHelp";
            this.btHelp.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btHelp.Size = new System.Drawing.Size(33, 33);
            this.btHelp.TabIndex = 147;
            this.btHelp.TabStop = false;
            this.btHelp.ValueColor = System.Drawing.SystemColors.Control;
            // 
            // btOK
            // 
            this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOK.Location = new System.Drawing.Point(402, 234);
            this.btOK.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btOK.Name = "btOK";
            this.btOK.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btOK.Size = new System.Drawing.Size(100, 27);
            this.btOK.TabIndex = 7;
            this.btOK.Text = "#OK#";
            this.btOK.UseHandling = false;
            this.btOK.ValueColor = System.Drawing.SystemColors.Control;
            this.btOK.VariableName = "ButtonDiscard";
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.Location = new System.Drawing.Point(508, 234);
            this.btCancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btCancel.Name = "btCancel";
            this.btCancel.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btCancel.Size = new System.Drawing.Size(100, 27);
            this.btCancel.TabIndex = 8;
            this.btCancel.Text = "#Cancel#";
            this.btCancel.UseHandling = false;
            this.btCancel.ValueColor = System.Drawing.SystemColors.Control;
            // 
            // btPath
            // 
            this.btPath.LabelUsage = SELBERO.BaseUI.enumLabelUsage.WithoutLabel;
            this.btPath.Location = new System.Drawing.Point(526, 10);
            this.btPath.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btPath.Name = "btPath";
            this.btPath.OnlyLabelObserver = true;
            this.btPath.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btPath.Size = new System.Drawing.Size(25, 27);
            this.btPath.TabIndex = 150;
            this.btPath.TabStop = false;
            this.btPath.Text = "...";
            this.btPath.UseHandling = false;
            this.btPath.ValueColor = System.Drawing.SystemColors.Control;
            this.btPath.VariableName = "ButtonDiscard";
            this.btPath.Click += new System.EventHandler(this.btPath_Click);
            // 
            // ctrlVarTimeInterval
            // 
            this.ctrlVarTimeInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlVarTimeInterval.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarTimeInterval.LabelWidth = 160;
            this.ctrlVarTimeInterval.Location = new System.Drawing.Point(3, 107);
            this.ctrlVarTimeInterval.Name = "ctrlVarTimeInterval";
            this.ctrlVarTimeInterval.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.AllExceptDeactivated;
            this.ctrlVarTimeInterval.ShowToBeWrittenState = false;
            this.ctrlVarTimeInterval.Size = new System.Drawing.Size(288, 26);
            this.ctrlVarTimeInterval.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.UnitsOnly;
            this.ctrlVarTimeInterval.TabIndex = 151;
            this.ctrlVarTimeInterval.Text = "#Time Interval#";
            this.ctrlVarTimeInterval.UnitsValue = "Units";
            this.ctrlVarTimeInterval.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBox;
            this.ctrlVarTimeInterval.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
            // 
            // ctrlVarBeforeTrigger
            // 
            this.ctrlVarBeforeTrigger.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlVarBeforeTrigger.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarBeforeTrigger.LabelWidth = 160;
            this.ctrlVarBeforeTrigger.Location = new System.Drawing.Point(3, 204);
            this.ctrlVarBeforeTrigger.Name = "ctrlVarBeforeTrigger";
            this.ctrlVarBeforeTrigger.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.AllExceptDeactivated;
            this.ctrlVarBeforeTrigger.ShowToBeWrittenState = false;
            this.ctrlVarBeforeTrigger.Size = new System.Drawing.Size(358, 26);
            this.ctrlVarBeforeTrigger.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.UnitsOnly;
            this.ctrlVarBeforeTrigger.TabIndex = 5;
            this.ctrlVarBeforeTrigger.Text = "#Before Trigger#";
            this.ctrlVarBeforeTrigger.UnitsValue = "Units";
            this.ctrlVarBeforeTrigger.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBox;
            this.ctrlVarBeforeTrigger.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
            // 
            // ctrlVarAfterTrigger
            // 
            this.ctrlVarAfterTrigger.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlVarAfterTrigger.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarAfterTrigger.LabelWidth = 160;
            this.ctrlVarAfterTrigger.Location = new System.Drawing.Point(3, 236);
            this.ctrlVarAfterTrigger.Name = "ctrlVarAfterTrigger";
            this.ctrlVarAfterTrigger.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.AllExceptDeactivated;
            this.ctrlVarAfterTrigger.ShowToBeWrittenState = false;
            this.ctrlVarAfterTrigger.Size = new System.Drawing.Size(358, 26);
            this.ctrlVarAfterTrigger.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.UnitsOnly;
            this.ctrlVarAfterTrigger.TabIndex = 6;
            this.ctrlVarAfterTrigger.Text = "#After Trigger#";
            this.ctrlVarAfterTrigger.UnitsValue = "Units";
            this.ctrlVarAfterTrigger.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBox;
            this.ctrlVarAfterTrigger.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
            // 
            // ctrlVarToleranceMode
            // 
            this.ctrlVarToleranceMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlVarToleranceMode.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarToleranceMode.LabelWidth = 160;
            this.ctrlVarToleranceMode.Location = new System.Drawing.Point(3, 107);
            this.ctrlVarToleranceMode.Name = "ctrlVarToleranceMode";
            this.ctrlVarToleranceMode.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.AllExceptDeactivated;
            this.ctrlVarToleranceMode.ShowToBeWrittenState = false;
            this.ctrlVarToleranceMode.Size = new System.Drawing.Size(517, 26);
            this.ctrlVarToleranceMode.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.UnitsOnly;
            this.ctrlVarToleranceMode.TabIndex = 154;
            this.ctrlVarToleranceMode.Text = "#Tolerance Mode#";
            this.ctrlVarToleranceMode.UnitsValue = "Units";
            this.ctrlVarToleranceMode.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBox;
            this.ctrlVarToleranceMode.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
            // 
            // ctrlToleranceValue
            // 
            this.ctrlToleranceValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlToleranceValue.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlToleranceValue.LabelWidth = 160;
            this.ctrlToleranceValue.Location = new System.Drawing.Point(3, 139);
            this.ctrlToleranceValue.Name = "ctrlToleranceValue";
            this.ctrlToleranceValue.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.AllExceptDeactivated;
            this.ctrlToleranceValue.ShowToBeWrittenState = false;
            this.ctrlToleranceValue.Size = new System.Drawing.Size(259, 26);
            this.ctrlToleranceValue.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.UnitsOnly;
            this.ctrlToleranceValue.TabIndex = 2;
            this.ctrlToleranceValue.Text = "#Tolerance Mode#";
            this.ctrlToleranceValue.UnitsValue = "Units";
            this.ctrlToleranceValue.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.TextBox;
            this.ctrlToleranceValue.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
            // 
            // cmbToleranceUnit
            // 
            this.cmbToleranceUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbToleranceUnit.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbToleranceUnit.FormattingEnabled = true;
            this.cmbToleranceUnit.Location = new System.Drawing.Point(268, 139);
            this.cmbToleranceUnit.Name = "cmbToleranceUnit";
            this.cmbToleranceUnit.ReadOnlyBackColor = System.Drawing.Color.Empty;
            this.cmbToleranceUnit.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.AllExceptDeactivated;
            this.cmbToleranceUnit.ShowToBeWrittenState = false;
            this.cmbToleranceUnit.Size = new System.Drawing.Size(252, 24);
            this.cmbToleranceUnit.TabIndex = 3;
            // 
            // ctrlVarLimitMode
            // 
            this.ctrlVarLimitMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlVarLimitMode.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarLimitMode.LabelWidth = 160;
            this.ctrlVarLimitMode.Location = new System.Drawing.Point(3, 107);
            this.ctrlVarLimitMode.Name = "ctrlVarLimitMode";
            this.ctrlVarLimitMode.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.AllExceptDeactivated;
            this.ctrlVarLimitMode.ShowToBeWrittenState = false;
            this.ctrlVarLimitMode.Size = new System.Drawing.Size(517, 26);
            this.ctrlVarLimitMode.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.UnitsOnly;
            this.ctrlVarLimitMode.TabIndex = 1;
            this.ctrlVarLimitMode.Text = "#Tolerance Mode#";
            this.ctrlVarLimitMode.UnitsValue = "Units";
            this.ctrlVarLimitMode.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBox;
            this.ctrlVarLimitMode.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
            // 
            // ctrlVarLimitValue
            // 
            this.ctrlVarLimitValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlVarLimitValue.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarLimitValue.LabelWidth = 160;
            this.ctrlVarLimitValue.Location = new System.Drawing.Point(3, 171);
            this.ctrlVarLimitValue.Name = "ctrlVarLimitValue";
            this.ctrlVarLimitValue.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.AllExceptDeactivated;
            this.ctrlVarLimitValue.ShowToBeWrittenState = false;
            this.ctrlVarLimitValue.Size = new System.Drawing.Size(335, 26);
            this.ctrlVarLimitValue.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.UnitsOnly;
            this.ctrlVarLimitValue.TabIndex = 4;
            this.ctrlVarLimitValue.Text = "#Tolerance Mode#";
            this.ctrlVarLimitValue.UnitsValue = "Units";
            this.ctrlVarLimitValue.UnitsVisible = true;
            this.ctrlVarLimitValue.UnitsWidth = 76;
            this.ctrlVarLimitValue.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.TextBox;
            this.ctrlVarLimitValue.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
            // 
            // ctrlVarLimitTrigger
            // 
            this.ctrlVarLimitTrigger.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlVarLimitTrigger.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarLimitTrigger.LabelWidth = 160;
            this.ctrlVarLimitTrigger.Location = new System.Drawing.Point(3, 139);
            this.ctrlVarLimitTrigger.Name = "ctrlVarLimitTrigger";
            this.ctrlVarLimitTrigger.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.AllExceptDeactivated;
            this.ctrlVarLimitTrigger.ShowToBeWrittenState = false;
            this.ctrlVarLimitTrigger.Size = new System.Drawing.Size(517, 26);
            this.ctrlVarLimitTrigger.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.UnitsOnly;
            this.ctrlVarLimitTrigger.TabIndex = 159;
            this.ctrlVarLimitTrigger.Text = "#Before Trigger#";
            this.ctrlVarLimitTrigger.UnitsValue = "Units";
            this.ctrlVarLimitTrigger.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBox;
            this.ctrlVarLimitTrigger.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
            // 
            // ctrlVarOutput1
            // 
            this.ctrlVarOutput1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlVarOutput1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarOutput1.LabelWidth = 160;
            this.ctrlVarOutput1.Location = new System.Drawing.Point(3, 107);
            this.ctrlVarOutput1.Name = "ctrlVarOutput1";
            this.ctrlVarOutput1.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.AllExceptDeactivated;
            this.ctrlVarOutput1.ShowToBeWrittenState = false;
            this.ctrlVarOutput1.Size = new System.Drawing.Size(517, 26);
            this.ctrlVarOutput1.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.UnitsOnly;
            this.ctrlVarOutput1.TabIndex = 160;
            this.ctrlVarOutput1.Text = "#Output 1#";
            this.ctrlVarOutput1.UnitsValue = "Units";
            this.ctrlVarOutput1.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBox;
            this.ctrlVarOutput1.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
            // 
            // ctrlVarOutput2
            // 
            this.ctrlVarOutput2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlVarOutput2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarOutput2.LabelWidth = 160;
            this.ctrlVarOutput2.Location = new System.Drawing.Point(3, 139);
            this.ctrlVarOutput2.Name = "ctrlVarOutput2";
            this.ctrlVarOutput2.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.AllExceptDeactivated;
            this.ctrlVarOutput2.ShowToBeWrittenState = false;
            this.ctrlVarOutput2.Size = new System.Drawing.Size(517, 26);
            this.ctrlVarOutput2.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.UnitsOnly;
            this.ctrlVarOutput2.TabIndex = 2;
            this.ctrlVarOutput2.Text = "#Output 2#";
            this.ctrlVarOutput2.UnitsValue = "Units";
            this.ctrlVarOutput2.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBox;
            this.ctrlVarOutput2.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
            // 
            // ctrlVarLogDateMode
            // 
            this.ctrlVarLogDateMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlVarLogDateMode.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarLogDateMode.LabelWidth = 160;
            this.ctrlVarLogDateMode.Location = new System.Drawing.Point(3, 43);
            this.ctrlVarLogDateMode.Name = "ctrlVarLogDateMode";
            this.ctrlVarLogDateMode.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.AllExceptDeactivated;
            this.ctrlVarLogDateMode.ShowToBeWrittenState = false;
            this.ctrlVarLogDateMode.Size = new System.Drawing.Size(517, 26);
            this.ctrlVarLogDateMode.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.UnitsOnly;
            this.ctrlVarLogDateMode.TabIndex = 161;
            this.ctrlVarLogDateMode.Text = "#Log Mode#";
            this.ctrlVarLogDateMode.UnitsValue = "Units";
            this.ctrlVarLogDateMode.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBox;
            this.ctrlVarLogDateMode.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.None;
            // 
            // ctrlDisplayLogSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScroll = true;
            this.Controls.Add(this.ctrlVarLogDateMode);
            this.Controls.Add(this.cmbToleranceUnit);
            this.Controls.Add(this.btPath);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btHelp);
            this.Controls.Add(this.ctrlVarLogFile);
            this.Controls.Add(this.ctrlVarAfterTrigger);
            this.Controls.Add(this.ctrlVarBeforeTrigger);
            this.Controls.Add(this.ctrlToleranceValue);
            this.Controls.Add(this.ctrlVarOutput2);
            this.Controls.Add(this.ctrlVarLimitTrigger);
            this.Controls.Add(this.ctrlVarLimitValue);
            this.Controls.Add(this.ctrlVarLogMode);
            this.Controls.Add(this.ctrlVarLimitMode);
            this.Controls.Add(this.ctrlVarToleranceMode);
            this.Controls.Add(this.ctrlVarTimeInterval);
            this.Controls.Add(this.ctrlVarOutput1);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ctrlDisplayLogSettings";
            this.Size = new System.Drawing.Size(611, 269);
            this.Controls.SetChildIndex(this.ctrlVarOutput1, 0);
            this.Controls.SetChildIndex(this.ctrlVarTimeInterval, 0);
            this.Controls.SetChildIndex(this.ctrlVarToleranceMode, 0);
            this.Controls.SetChildIndex(this.ctrlVarLimitMode, 0);
            this.Controls.SetChildIndex(this.ctrlVarLogMode, 0);
            this.Controls.SetChildIndex(this.ctrlVarLimitValue, 0);
            this.Controls.SetChildIndex(this.ctrlVarLimitTrigger, 0);
            this.Controls.SetChildIndex(this.ctrlVarOutput2, 0);
            this.Controls.SetChildIndex(this.ctrlToleranceValue, 0);
            this.Controls.SetChildIndex(this.ctrlVarBeforeTrigger, 0);
            this.Controls.SetChildIndex(this.ctrlVarAfterTrigger, 0);
            this.Controls.SetChildIndex(this.ctrlVarLogFile, 0);
            this.Controls.SetChildIndex(this.btHelp, 0);
            this.Controls.SetChildIndex(this.btCancel, 0);
            this.Controls.SetChildIndex(this.btOK, 0);
            this.Controls.SetChildIndex(this.btPath, 0);
            this.Controls.SetChildIndex(this.cmbToleranceUnit, 0);
            this.Controls.SetChildIndex(this.ctrlVarLogDateMode, 0);
            this.ResumeLayout(false);

		}
        #endregion

        private void ctrlDisplayLogSettings_btCancel_Click(object sender, EventArgs e)
        {
            // Writes nothing from this handler; closing is the only action.
            this.DisplayManager.CloseUI();
        }

        private void ctrlDisplayLogSettings_btOK_Click(object sender, EventArgs e)
        {
            // Starts as an empty string so ToString below has an object to work on; if GetValue
            // leaves the reference unchanged, an empty name is written.
            object buffer = "";
            this.ctrlVarLogFile.GetValue(ref buffer);
            // write variable directly in order to avoid command confirmation
            this.WriteVariable(SELBERO.BaseUI.enumDataset.Edited, this.DisplayManager.WriteMenuName, VAR.VarLogFilename.ToString(), buffer.ToString());
            // Closes only after the write call returns, so the file name is sent before the UI
            // goes away.
            this.DisplayManager.CloseUI(); 
        }

        private void btPath_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog whether or not the user confirms.
            using (SaveFileDialog d = new SaveFileDialog())
            {
                object logFile = "";
                this.ctrlVarLogFile.GetValue(ref logFile);
                // Builds three filter entries, CSV, Text and XML, from localized labels. Each
                // label is joined to its pattern with "|", and the entries are separated by "|",
                // giving "label(*.csv)|*.csv|…".
                d.Filter = this.DisplayManager.DianavLoc.GetLabel("FilterCsv", this.DisplayManager.LanguageId, "CSV Files", "frmExport") + "(*.csv)|*.csv|" +
                    this.DisplayManager.DianavLoc.GetLabel("FilterTxt", this.DisplayManager.LanguageId, "Text Files", "frmExport") + "(*.txt)|*.txt|" +
                    this.DisplayManager.DianavLoc.GetLabel("FilterXml", this.DisplayManager.LanguageId, "XML Files", "frmExport") + "(*.xml)|*.xml";
                // FilterIndex counts from 1, so 1 preselects the CSV entry.
                d.FilterIndex = 1;
                // Appended when the user types a name without an extension while the CSV filter
                // applies.
                d.DefaultExt = "csv";
                d.ValidateNames = true;                            
                d.RestoreDirectory = true;   
                // Seeds the dialog with the name currently shown, so it opens on the existing log
                // file.
                d.FileName = logFile.ToString();

                // Only OK changes anything; a cancelled dialog leaves the control as it was.
                if (d.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    logFile = d.FileName;
                    // Updates only the control; the device variable is written later, when btOK
                    // reads this value back.
                    this.ctrlVarLogFile.SetValue(logFile);
                }  


            }            
            
        }

	}


}
