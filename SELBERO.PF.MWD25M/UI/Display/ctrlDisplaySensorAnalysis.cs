/*
 * Echo sampling page that binds its buttons, radio buttons and detail fields to named variables,
 * then reacts to events from the echo diagram. Starting a run or pressing Clear empties the
 * diagram's echo list. Changes to that list switch Save and Clear on or off. Selecting an echo
 * fills the four detail fields. Save turns the whole list into text and writes it to a variable.
 * Hiding the page writes the stop command so sampling does not keep running in the background.
 */
using System;
using System.Drawing;
using System.IO;
using SELBERO.BaseUI;
using SELBERO.PF.MWD25M.Dtm;
using System.Windows.Forms;
using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.MWD25M.UI.Controls;

namespace SELBERO.PF.MWD25M.UI.Display
{
    /// <summary>
    /// Page for echo sampling: starts and stops sampling, sets the sampling and display modes,
    /// zooms or clears the echo chart, saves the recorded echoes and shows details of the selected
    /// echo.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ctrlDisplaySensorAnalysis : SELBERO.PF.BaseUi.UI.Display.ctrlBaseDisplayControl
    {
        private System.ComponentModel.IContainer components;
        private SELBERO.BaseUI.GenericControl.BaseButton btLoadFile;
        private SELBERO.BaseUI.GenericControl.BaseButton btSaveFile;
        /// <summary>
        /// Owns the recorded echo arrays and the current selection. The page reads EchoArrayList,
        /// SelectedEchoInfo and SelectedEchoInfoIndex from it and never keeps its own copy.
        /// </summary>
        private ctrlEchoDiagramm ctrlEchoDiagramm;
        private Panel panelInfo;
        private BaseLabel lblDetailedInfor;
        /// <summary>
        /// The four detail fields get a variable name in the constructor, but
        /// ctrlEchoDiagramm_SelectedEchoInfoChanged also sets their text directly with SetValue.
        /// </summary>
        private ctrlDTMVariableControl ctrlEchoDistance;
        private ctrlDTMVariableControl ctrlEchoNumber;
        private ctrlDTMVariableControl ctrlEchoAmplitude;
        private ctrlDTMVariableControl ctrlEchoVelocity;
        private BaseLabel lblSampleMode;
        private BaseLabel lblDisplay;
        private BaseRadioButton rdSampleSingle;
        private Panel panel3;
        private BaseRadioButton rdSampleContinous;
        private BaseRadioButton rdSample50;
        private Panel panel4;
        private BaseRadioButton rdDisplayAll;
        private BaseRadioButton rdDisplay1;
        /// <summary>
        /// The Stop and Start buttons are both placed at (495, 3) with nearly the same size, so
        /// they overlap on the page.
        /// </summary>
        private BaseButton btSampleStop;
        private BaseButton btSampleStart;
        private Button btClear;
        private Button btZoom;
        private ToolTip toolTip;

        /// <summary>
        /// The base class receives this page's own variable name, DisplaySensorAnalysis.
        /// </summary>
        public ctrlDisplaySensorAnalysis()
            : base(SELBERO.PF.MWD25M.Dtm.VAR.DisplaySensorAnalysis.ToString())
        {
            // Controls only exist after InitializeComponent, so binding and event wiring must
            // follow it.
            InitializeComponent();
            // Relative path of the help page opened for this display.
            this.HelpContextId = @"html\SensorAnalysis.html";

            // Save also has a Click handler, wired in InitializeComponent. Load has no handler in
            // this class, so its only link here is this variable name.
            this.btLoadFile.VariableName = VAR.ButtonEchoLoadFile.ToString();
            this.btSaveFile.VariableName = VAR.ButtonEchoSaveFile.ToString();

            // Start is both bound to a variable and given btSampleStart_Click below, which empties
            // the diagram.
            this.btSampleStart.VariableName = VAR.ButtonEchoSampleStart.ToString();
            this.btSampleStop.VariableName = VAR.ButtonEchoSampleStop.ToString();
            this.lblSampleMode.VariableName = VAR.VarEchoSampleMode.ToString();
            // The three sampling radio buttons share one variable and are told apart by
            // CheckValue: single keeps its default, 50 cycles is 1, continuous is 2.
            this.rdSampleSingle.VariableName = VAR.VarEchoSampleMode.ToString();
            this.rdSample50.VariableName = VAR.VarEchoSampleMode.ToString();
            this.rdSampleContinous.VariableName = VAR.VarEchoSampleMode.ToString();
            this.lblDisplay.VariableName = VAR.VarEchoDisplayMode.ToString();
            // Both display radio buttons share one variable; "all samples" has CheckValue 1 and "1
            // sample" keeps the default.
            this.rdDisplay1.VariableName = VAR.VarEchoDisplayMode.ToString();
            this.rdDisplayAll.VariableName = VAR.VarEchoDisplayMode.ToString();

            this.lblDetailedInfor.VariableName = VAR.LabelSelectedEchoInfo.ToString();
            this.ctrlEchoNumber.VariableName = VAR.VarSelectedEchoIndex.ToString();
            this.ctrlEchoDistance.VariableName = VAR.VarSelectedEchoDistance.ToString();
            this.ctrlEchoAmplitude.VariableName = VAR.VarSelectedEchoAmpltude.ToString();
            this.ctrlEchoVelocity.VariableName = VAR.VarSelectedEchoFrequency.ToString();

            // Save and Clear enable themselves from the echo list through this event, so they
            // follow every change to the recorded data.
            this.ctrlEchoDiagramm.SelectedEchoInfoChanged += new EventHandler(ctrlEchoDiagramm_SelectedEchoInfoChanged);
            // Keeps Save and Clear in step with the list, and is the only place in this class
            // where they are enabled.
            this.ctrlEchoDiagramm.EchoArrayListChanged += new EventHandler(ctrlEchoDiagramm_EchoArrayListChanged);
            this.btZoom.Click += new EventHandler(btZoom_Click);
            this.btClear.Click += new EventHandler(btClear_Click);
            // Stop gets no handler in this class. PrepareSetInvisible writes to the same variable
            // that Stop is bound to.
            this.btSampleStart.Click += new EventHandler(btSampleStart_Click);
            
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose; the base call always
            // runs.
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctrlDisplaySensorAnalysis));
            this.btLoadFile = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.btSaveFile = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.panelInfo = new System.Windows.Forms.Panel();
            this.lblDetailedInfor = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblSampleMode = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblDisplay = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.rdSampleSingle = new SELBERO.BaseUI.GenericControl.BaseRadioButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rdSampleContinous = new SELBERO.BaseUI.GenericControl.BaseRadioButton();
            this.rdSample50 = new SELBERO.BaseUI.GenericControl.BaseRadioButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.rdDisplayAll = new SELBERO.BaseUI.GenericControl.BaseRadioButton();
            this.rdDisplay1 = new SELBERO.BaseUI.GenericControl.BaseRadioButton();
            this.btSampleStop = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.btSampleStart = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.btClear = new System.Windows.Forms.Button();
            this.btZoom = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.ctrlEchoVelocity = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlEchoAmplitude = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlEchoDistance = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlEchoNumber = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlEchoDiagramm = new SELBERO.PF.MWD25M.UI.Controls.ctrlEchoDiagramm();
            this.panelInfo.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // btLoadFile
            // 
            this.btLoadFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btLoadFile.BackColor = System.Drawing.Color.White;
            this.btLoadFile.Location = new System.Drawing.Point(780, 2);
            this.btLoadFile.Name = "btLoadFile";
            this.btLoadFile.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btLoadFile.Size = new System.Drawing.Size(100, 40);
            this.btLoadFile.TabIndex = 148;
            this.btLoadFile.TabStop = false;
            this.btLoadFile.Text = "#Load File#";
            this.btLoadFile.UseVisualStyleBackColor = false;
            this.btLoadFile.ValueColor = System.Drawing.SystemColors.Control;
            // 
            // btSaveFile
            // 
            this.btSaveFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btSaveFile.BackColor = System.Drawing.Color.White;
            this.btSaveFile.Location = new System.Drawing.Point(674, 2);
            this.btSaveFile.Name = "btSaveFile";
            this.btSaveFile.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btSaveFile.Size = new System.Drawing.Size(100, 40);
            this.btSaveFile.TabIndex = 149;
            this.btSaveFile.TabStop = false;
            this.btSaveFile.Text = "#Save File#";
            this.btSaveFile.UseHandling = false;
            this.btSaveFile.UseVisualStyleBackColor = false;
            this.btSaveFile.ValueColor = System.Drawing.Color.Empty;
            this.btSaveFile.Click += new System.EventHandler(this.btSaveFile_Click);
            // 
            // panelInfo
            // 
            this.panelInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelInfo.Controls.Add(this.ctrlEchoVelocity);
            this.panelInfo.Controls.Add(this.ctrlEchoAmplitude);
            this.panelInfo.Controls.Add(this.ctrlEchoDistance);
            this.panelInfo.Controls.Add(this.ctrlEchoNumber);
            this.panelInfo.Controls.Add(this.lblDetailedInfor);
            this.panelInfo.Location = new System.Drawing.Point(6, 388);
            this.panelInfo.Name = "panelInfo";
            this.panelInfo.Size = new System.Drawing.Size(874, 84);
            this.panelInfo.TabIndex = 154;
            // 
            // lblDetailedInfor
            // 
            this.lblDetailedInfor.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDetailedInfor.Location = new System.Drawing.Point(3, 3);
            this.lblDetailedInfor.Name = "lblDetailedInfor";
            this.lblDetailedInfor.Size = new System.Drawing.Size(422, 23);
            this.lblDetailedInfor.TabIndex = 143;
            this.lblDetailedInfor.Text = "#Detailed Information To Selected Echo#";
            this.lblDetailedInfor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDetailedInfor.UseMnemonic = false;
            // 
            // lblSampleMode
            // 
            this.lblSampleMode.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSampleMode.Location = new System.Drawing.Point(3, 2);
            this.lblSampleMode.Name = "lblSampleMode";
            this.lblSampleMode.Size = new System.Drawing.Size(154, 20);
            this.lblSampleMode.TabIndex = 155;
            this.lblSampleMode.Text = "#Echo sampling#";
            this.lblSampleMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSampleMode.UseMnemonic = false;
            // 
            // lblDisplay
            // 
            this.lblDisplay.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDisplay.Location = new System.Drawing.Point(3, 23);
            this.lblDisplay.Name = "lblDisplay";
            this.lblDisplay.Size = new System.Drawing.Size(154, 23);
            this.lblDisplay.TabIndex = 156;
            this.lblDisplay.Text = "#Display in graphic#";
            this.lblDisplay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDisplay.UseMnemonic = false;
            // 
            // rdSampleSingle
            // 
            this.rdSampleSingle.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdSampleSingle.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.enLeft;
            this.rdSampleSingle.Location = new System.Drawing.Point(0, 0);
            this.rdSampleSingle.Name = "rdSampleSingle";
            this.rdSampleSingle.ShowToBeWrittenState = false;
            this.rdSampleSingle.Size = new System.Drawing.Size(92, 23);
            this.rdSampleSingle.TabIndex = 0;
            this.rdSampleSingle.TabStop = true;
            this.rdSampleSingle.Text = "#single#";
            this.rdSampleSingle.UseVisualStyleBackColor = true;
            this.rdSampleSingle.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.enMouseRelease;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rdSampleContinous);
            this.panel3.Controls.Add(this.rdSample50);
            this.panel3.Controls.Add(this.rdSampleSingle);
            this.panel3.Location = new System.Drawing.Point(163, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(315, 23);
            this.panel3.TabIndex = 158;
            // 
            // rdSampleContinous
            // 
            this.rdSampleContinous.CheckValue = 2;
            this.rdSampleContinous.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdSampleContinous.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.enLeft;
            this.rdSampleContinous.Location = new System.Drawing.Point(189, 0);
            this.rdSampleContinous.Name = "rdSampleContinous";
            this.rdSampleContinous.ShowToBeWrittenState = false;
            this.rdSampleContinous.Size = new System.Drawing.Size(123, 23);
            this.rdSampleContinous.TabIndex = 2;
            this.rdSampleContinous.TabStop = true;
            this.rdSampleContinous.Text = "#contiously#";
            this.rdSampleContinous.UseVisualStyleBackColor = true;
            this.rdSampleContinous.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.enMouseRelease;
            // 
            // rdSample50
            // 
            this.rdSample50.CheckValue = 1;
            this.rdSample50.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdSample50.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.enLeft;
            this.rdSample50.Location = new System.Drawing.Point(101, 0);
            this.rdSample50.Name = "rdSample50";
            this.rdSample50.ShowToBeWrittenState = false;
            this.rdSample50.Size = new System.Drawing.Size(90, 23);
            this.rdSample50.TabIndex = 1;
            this.rdSample50.TabStop = true;
            this.rdSample50.Text = "#50 cycles";
            this.rdSample50.UseVisualStyleBackColor = true;
            this.rdSample50.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.enMouseRelease;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.rdDisplayAll);
            this.panel4.Controls.Add(this.rdDisplay1);
            this.panel4.Location = new System.Drawing.Point(163, 23);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(217, 23);
            this.panel4.TabIndex = 159;
            // 
            // rdDisplayAll
            // 
            this.rdDisplayAll.CheckValue = 1;
            this.rdDisplayAll.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdDisplayAll.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.enLeft;
            this.rdDisplayAll.Location = new System.Drawing.Point(101, 0);
            this.rdDisplayAll.Name = "rdDisplayAll";
            this.rdDisplayAll.ShowToBeWrittenState = false;
            this.rdDisplayAll.Size = new System.Drawing.Size(106, 23);
            this.rdDisplayAll.TabIndex = 4;
            this.rdDisplayAll.TabStop = true;
            this.rdDisplayAll.Text = "#all samples#";
            this.rdDisplayAll.UseVisualStyleBackColor = true;
            this.rdDisplayAll.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.enMouseRelease;
            // 
            // rdDisplay1
            // 
            this.rdDisplay1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rdDisplay1.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.enLeft;
            this.rdDisplay1.Location = new System.Drawing.Point(0, 0);
            this.rdDisplay1.Name = "rdDisplay1";
            this.rdDisplay1.ShowToBeWrittenState = false;
            this.rdDisplay1.Size = new System.Drawing.Size(108, 23);
            this.rdDisplay1.TabIndex = 3;
            this.rdDisplay1.TabStop = true;
            this.rdDisplay1.Text = "#1 sample#";
            this.rdDisplay1.UseVisualStyleBackColor = true;
            this.rdDisplay1.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.enMouseRelease;
            // 
            // btSampleStop
            // 
            this.btSampleStop.BackColor = System.Drawing.Color.White;
            this.btSampleStop.Image = ((System.Drawing.Image)(resources.GetObject("btSampleStop.Image")));
            this.btSampleStop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btSampleStop.Location = new System.Drawing.Point(495, 3);
            this.btSampleStop.Name = "btSampleStop";
            this.btSampleStop.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btSampleStop.Size = new System.Drawing.Size(88, 40);
            this.btSampleStop.TabIndex = 160;
            this.btSampleStop.TabStop = false;
            this.btSampleStop.Text = "#Stop#";
            this.btSampleStop.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btSampleStop.UseVisualStyleBackColor = false;
            this.btSampleStop.ValueColor = System.Drawing.Color.Empty;
            // 
            // btSampleStart
            // 
            this.btSampleStart.BackColor = System.Drawing.Color.White;
            this.btSampleStart.Image = ((System.Drawing.Image)(resources.GetObject("btSampleStart.Image")));
            this.btSampleStart.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btSampleStart.Location = new System.Drawing.Point(495, 3);
            this.btSampleStart.Name = "btSampleStart";
            this.btSampleStart.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btSampleStart.Size = new System.Drawing.Size(88, 39);
            this.btSampleStart.TabIndex = 161;
            this.btSampleStart.TabStop = false;
            this.btSampleStart.Text = "#Start#";
            this.btSampleStart.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btSampleStart.UseVisualStyleBackColor = false;
            this.btSampleStart.ValueColor = System.Drawing.Color.Empty;
            // 
            // btClear
            // 
            this.btClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btClear.Enabled = false;
            this.btClear.Image = ((System.Drawing.Image)(resources.GetObject("btClear.Image")));
            this.btClear.Location = new System.Drawing.Point(81, 352);
            this.btClear.Name = "btClear";
            this.btClear.Size = new System.Drawing.Size(28, 28);
            this.btClear.TabIndex = 163;
            this.btClear.UseVisualStyleBackColor = true;
            // 
            // btZoom
            // 
            this.btZoom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btZoom.Image = ((System.Drawing.Image)(resources.GetObject("btZoom.Image")));
            this.btZoom.Location = new System.Drawing.Point(9, 352);
            this.btZoom.Name = "btZoom";
            this.btZoom.Size = new System.Drawing.Size(28, 28);
            this.btZoom.TabIndex = 162;
            this.btZoom.UseVisualStyleBackColor = true;
            // 
            // ctrlEchoVelocity
            // 
            this.ctrlEchoVelocity.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlEchoVelocity.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.enLeft;
            this.ctrlEchoVelocity.LabelWidth = 140;
            this.ctrlEchoVelocity.Location = new System.Drawing.Point(273, 28);
            this.ctrlEchoVelocity.Name = "ctrlEchoVelocity";
            this.ctrlEchoVelocity.ShowToBeWrittenState = false;
            this.ctrlEchoVelocity.Size = new System.Drawing.Size(236, 24);
            this.ctrlEchoVelocity.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.enSimulation;
            this.ctrlEchoVelocity.TabIndex = 149;
            this.ctrlEchoVelocity.Text = "#Velocity#";
            this.ctrlEchoVelocity.UnitsVisible = true;
            this.ctrlEchoVelocity.UnitsWidth = 20;
            this.ctrlEchoVelocity.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.enText;
            this.ctrlEchoVelocity.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.enMouseRelease;
            // 
            // ctrlEchoAmplitude
            // 
            this.ctrlEchoAmplitude.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlEchoAmplitude.LabelWidth = 140;
            this.ctrlEchoAmplitude.Location = new System.Drawing.Point(273, 54);
            this.ctrlEchoAmplitude.Name = "ctrlEchoAmplitude";
            this.ctrlEchoAmplitude.ShowToBeWrittenState = false;
            this.ctrlEchoAmplitude.Size = new System.Drawing.Size(236, 24);
            this.ctrlEchoAmplitude.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.enSimulation;
            this.ctrlEchoAmplitude.TabIndex = 146;
            this.ctrlEchoAmplitude.Text = "#Amplitude#";
            this.ctrlEchoAmplitude.UnitsVisible = true;
            this.ctrlEchoAmplitude.UnitsWidth = 20;
            this.ctrlEchoAmplitude.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.enText;
            this.ctrlEchoAmplitude.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.enMouseRelease;
            // 
            // ctrlEchoDistance
            // 
            this.ctrlEchoDistance.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlEchoDistance.LabelWidth = 150;
            this.ctrlEchoDistance.Location = new System.Drawing.Point(6, 54);
            this.ctrlEchoDistance.Name = "ctrlEchoDistance";
            this.ctrlEchoDistance.ShowToBeWrittenState = false;
            this.ctrlEchoDistance.Size = new System.Drawing.Size(261, 24);
            this.ctrlEchoDistance.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.enSimulation;
            this.ctrlEchoDistance.TabIndex = 145;
            this.ctrlEchoDistance.Text = "#Distance#";
            this.ctrlEchoDistance.UnitsVisible = true;
            this.ctrlEchoDistance.UnitsWidth = 35;
            this.ctrlEchoDistance.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.enText;
            this.ctrlEchoDistance.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.enMouseRelease;
            // 
            // ctrlEchoNumber
            // 
            this.ctrlEchoNumber.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlEchoNumber.LabelWidth = 150;
            this.ctrlEchoNumber.Location = new System.Drawing.Point(6, 29);
            this.ctrlEchoNumber.Name = "ctrlEchoNumber";
            this.ctrlEchoNumber.ShowToBeWrittenState = false;
            this.ctrlEchoNumber.Size = new System.Drawing.Size(261, 24);
            this.ctrlEchoNumber.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.enSimulation;
            this.ctrlEchoNumber.TabIndex = 144;
            this.ctrlEchoNumber.Text = "#Echo Number#";
            this.ctrlEchoNumber.UnitsVisible = true;
            this.ctrlEchoNumber.UnitsWidth = 35;
            this.ctrlEchoNumber.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.enText;
            this.ctrlEchoNumber.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.enMouseRelease;
            // 
            // ctrlEchoDiagramm
            // 
            this.ctrlEchoDiagramm.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ctrlEchoDiagramm.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ctrlEchoDiagramm.Location = new System.Drawing.Point(6, 57);
            this.ctrlEchoDiagramm.Name = "ctrlEchoDiagramm";
            this.ctrlEchoDiagramm.ShowBorder = false;
            this.ctrlEchoDiagramm.Size = new System.Drawing.Size(874, 325);
            this.ctrlEchoDiagramm.TabIndex = 153;
            // 
            // ctrlDisplaySensorAnalysis
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScroll = true;
            this.Controls.Add(this.btClear);
            this.Controls.Add(this.btZoom);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.lblDisplay);
            this.Controls.Add(this.lblSampleMode);
            this.Controls.Add(this.panelInfo);
            this.Controls.Add(this.ctrlEchoDiagramm);
            this.Controls.Add(this.btSaveFile);
            this.Controls.Add(this.btLoadFile);
            this.Controls.Add(this.btSampleStop);
            this.Controls.Add(this.btSampleStart);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ctrlDisplaySensorAnalysis";
            this.Size = new System.Drawing.Size(883, 472);
            this.Controls.SetChildIndex(this.btSampleStart, 0);
            this.Controls.SetChildIndex(this.btSampleStop, 0);
            this.Controls.SetChildIndex(this.btLoadFile, 0);
            this.Controls.SetChildIndex(this.btSaveFile, 0);
            this.Controls.SetChildIndex(this.ctrlEchoDiagramm, 0);
            this.Controls.SetChildIndex(this.panelInfo, 0);
            this.Controls.SetChildIndex(this.lblSampleMode, 0);
            this.Controls.SetChildIndex(this.lblDisplay, 0);
            this.Controls.SetChildIndex(this.panel3, 0);
            this.Controls.SetChildIndex(this.panel4, 0);
            this.Controls.SetChildIndex(this.btZoom, 0);
            this.Controls.SetChildIndex(this.btClear, 0);
            this.panelInfo.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Runs the base localization first, then sets the two tooltips that the base call does not
        /// reach.
        /// </summary>
        public override void OnLanguageIdChange(string languageid)
        {
            base.OnLanguageIdChange(languageid);
            // Tooltips are not bound to variables, so they are re-localized here on each language
            // change. The German text is the fallback passed to GetLabel.
            this.toolTip.SetToolTip(this.btZoom, DisplayManager.DianavLoc.GetLabel(VAR.ButtonZoomEchoDiagram.ToString(), DisplayManager.LanguageId, "Diagramm zoomen", "GLOBAL"));
            this.toolTip.SetToolTip(this.btClear, DisplayManager.DianavLoc.GetLabel(VAR.ButtonClearEchoDiagram.ToString(), DisplayManager.LanguageId, "Echoaufnahme löschen", "GLOBAL"));
        }

        /// <summary>
        /// Returns the base decision unchanged, so callers see the same result with or without the
        /// stop write.
        /// </summary>
        public override bool PrepareSetInvisible()
        {
            bool result = base.PrepareSetInvisible();
            // Sampling is stopped only when the base class agrees to hide the page. If hiding is
            // refused, sampling keeps running.
            if (result)
            {
                // Laufende Samplingabfrage beenden
                WriteVariable(enumDataset.enLocal, DisplayManager.WriteMenuName, VAR.ButtonEchoSampleStop.ToString(), "1");
            }
            return result;
        }

        /// <summary>
        /// The designer does not disable Save, so it can be pressed before EchoArrayListChanged has
        /// fired. In that case the list may be empty and an empty string is written.
        /// </summary>
        private void btSaveFile_Click(object sender, EventArgs e)
        {
            System.Text.StringBuilder stBuilder = new System.Text.StringBuilder();
            // Each echo array is written as one line ending in "\n". An empty list writes an empty
            // string.
            foreach (EchoArray eca in this.ctrlEchoDiagramm.EchoArrayList)
            {
                // With two echo arrays A and B, the text becomes "A\nB\n", including a trailing
                // newline.
                stBuilder.Append(eca.ToString());
                stBuilder.Append("\n");
            }
            // The serialized echoes are written to the echo array variable; the file dialog and
            // writing are not done in this method.
            WriteVariable(enumDataset.enLocal, DisplayManager.WriteMenuName, VAR.VarEchoArray.ToString(), stBuilder.ToString());
        }

        void btSampleStart_Click(object sender, EventArgs e)
        {
            // Old echoes are cleared before a new run so new samples are not mixed with the
            // previous recording.
            this.ctrlEchoDiagramm.ResetEchoArray();
        }

        void btClear_Click(object sender, EventArgs e)
        {
            // Same reset as Start, but triggered from the chart's clear button.
            this.ctrlEchoDiagramm.ResetEchoArray();
        }

        void btZoom_Click(object sender, EventArgs e)
        {
            // The zoom button itself is passed in, and the diagram handles the zoom.
            this.ctrlEchoDiagramm.SetZoom(this.btZoom);
        }

        void ctrlEchoDiagramm_EchoArrayListChanged(object sender, EventArgs e)
        {
            // Save and Clear are enabled only while at least one echo array is recorded. Clear
            // starts disabled in the designer.
            this.btSaveFile.Enabled = this.ctrlEchoDiagramm.EchoArrayList.Count > 0;
            // For example, a count of 0 disables both buttons, and a count of 3 enables both.
            this.btClear.Enabled = this.ctrlEchoDiagramm.EchoArrayList.Count > 0;
        }
        void ctrlEchoDiagramm_SelectedEchoInfoChanged(object sender, EventArgs e)
        {
            // A null value means no echo is selected, and that is the only case that leads to the
            // else branch.
            EchoInfoCalc eic = this.ctrlEchoDiagramm.SelectedEchoInfo;
            if (eic != null)
            {
                // The index is zero-based and is shown one-based, so index 0 displays as "1".
                this.ctrlEchoNumber.SetValue((this.ctrlEchoDiagramm.SelectedEchoInfoIndex+1).ToString());
                // The values are shown with their default ToString formatting, with no extra
                // rounding.
                this.ctrlEchoVelocity.SetValue(eic.Velocity.ToString());
                this.ctrlEchoDistance.SetValue(eic.Distance.ToString());
                this.ctrlEchoAmplitude.SetValue(eic.Amplitude.ToString());
            }
            else
            {
                // When no echo is selected, all four fields show "-/-" so stale values from the
                // last selection are not left on screen.
                this.ctrlEchoNumber.SetValue("-/-");
                this.ctrlEchoVelocity.SetValue("-/-");
                this.ctrlEchoDistance.SetValue("-/-");
                this.ctrlEchoAmplitude.SetValue("-/-");
            }
        }
    }
}
