/*
 * Shows a live trend chart of three sensor curves (distance, velocity and signal quality) against
 * time, with controls to save, load or delete the recorded trend and to start or stop logging.
 * Values come from the display manager: OnInitialised registers UIDatatItem_Update for the curve
 * switches, the cycle time, live trend lines, loaded file content and the measuring range. Each
 * live or file line passes through AddDataToTrend, which parses it, thins live samples to the
 * chosen cycle time, adds points, rescales the distance axis and scrolls the window in follow
 * mode. ClearTrend resets the points, the save list and the time window, and runs on connection
 * loss, on delete, on load and before the first live sample after a load.
 */
namespace SELBERO.PF.MWD25M.UI.Display
{
    using SELBERO.BaseUI;
    using SELBERO.BaseUI.Classes;
    using SELBERO.BaseUI.General;
    using SELBERO.BaseUI.GenericControl;
    using SELBERO.DTM.General;
    using SELBERO.PF.BaseUi.UI.Display;
    using SELBERO.PF.MWD25M.Dtm;
    using SELBERO.PF.MWD25M.Properties;
    using SELBERO.PF.MWD25M.UI.Controls;
    using DevExpress.XtraCharts;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;

    [ComVisible(false)]
    public class ctrlDisplaySensorObservationTrend : ctrlBaseDisplayControl
    {
        private SELBERO.BaseUI.GenericControl.BaseCheckBox chkTrendVelocity;
        private Panel panelDistance;
        private BaseLabel lblDistance;
        private BaseButton btLoggingStart;
        private BaseButton btLoggingSettings;
        private BaseCheckBox chkTrendMeasurementValue;
        private BaseButton btLoggingStop;
        private BaseButton btOpen;
        private BaseButton btSave;
        private BaseCheckBox chkFollowMode;
        private Panel panelButtons;
        /// <summary>
        /// Series names double as secondary Y axis names and checkbox captions; every chart lookup
        /// by name relies on these strings matching the names set in InitializeComponent.
        /// </summary>
        private const string CCURVE_DISTANCE = "Distance";
        private const string CCURVE_VELOCITY = "Velocity";
        private const string CCURVE_SIGNALQUALITY = "SignalQuality";
        /// <summary>
        /// True while the chart holds loaded file content; the next live trend line clears the
        /// chart and sets it back to false.
        /// </summary>
        private bool m_DataFromFile;
        /// <summary>
        /// Minimum gap in ms between plotted live samples, set from the cycle-time enum; it stays 0
        /// until that variable arrives, so every sample is plotted until then.
        /// </summary>
        private int m_TimeIntervall;
        /// <summary>
        /// Measuring-range cap for the distance axis; it is only set once, from the first positive
        /// VarTrendMax value, and stays 0 until then.
        /// </summary>
        private int m_MeasurementMaxDistance;
        /// <summary>
        /// Last live trend string received, so a repeated delivery of the same string is not
        /// plotted twice; ClearTrend does not reset it.
        /// </summary>
        private string m_LastTrendData = "";
        /// <summary>
        /// Raw accepted trend lines in arrival order, joined by btSave_Click into the saved text.
        /// </summary>
        private List<string> m_TrendList;
        private DevExpress.XtraCharts.ChartControl chartData;
        private BaseCheckBox chkTrendSignalQuality;
        /// <summary>
        /// Largest distance value plotted since the last ClearTrend; only values above it rescale
        /// the distance axis.
        /// </summary>
        private double m_MaxDistanceValue;
        private BaseButton btDelete;
        /// <summary>
        /// Timestamp of the last accepted live sample, the reference for the cycle-time throttle;
        /// DateTime.MinValue makes the next sample pass.
        /// </summary>
        private DateTime m_LastUpdate = DateTime.MinValue;
        private Timer timerHintUnload;         
        private BaseLabel lblLoggingActiveHint;
        private ctrlDTMVariableControl ctrlVarMeasureCycle;
        private Timer timerLoggingStop;
        /// <summary>
        /// Which stop image is shown; true means the coloured one.
        /// </summary>
        private bool m_LoggingStopHiglight = true;
        private IContainer components;

        /// <summary>
        /// The base constructor gets the display's variable name; the control then binds its child
        /// controls to their data variables.
        /// </summary>
        public ctrlDisplaySensorObservationTrend()
            : base(VAR.DisplaySensorObservationTrend.ToString())
        {
            // Must run first, because every following line sets properties on controls that
            // InitializeComponent creates.
            this.InitializeComponent();
            base.HelpContextId = "html\\SensorObservationTrend.html";
            
            // Setting VariableName binds each button, checkbox and label to its data variable, so
            // clicks write and updates show values without handlers here.
            btLoggingSettings.VariableName = SELBERO.PF.MWD25M.Dtm.VAR.ButtonLogSettings.ToString();
            btLoggingStart.VariableName = SELBERO.PF.MWD25M.Dtm.VAR.ButtonLogStart.ToString();
            btLoggingStop.VariableName = SELBERO.PF.MWD25M.Dtm.VAR.ButtonLogStop.ToString();

            chkTrendMeasurementValue.VariableName = SELBERO.PF.MWD25M.Dtm.VAR.VarTrendDISTANCE.ToString();
            chkTrendVelocity.VariableName = SELBERO.PF.MWD25M.Dtm.VAR.VarTrendVelocity.ToString();
            chkTrendSignalQuality.VariableName = SELBERO.PF.MWD25M.Dtm.VAR.VarTrendSignalQuality.ToString();
            btSave.VariableName= SELBERO.PF.MWD25M.Dtm.VAR.ButtonTrendSave.ToString();
            btOpen.VariableName = SELBERO.PF.MWD25M.Dtm.VAR.ButtonTrendOpen.ToString();

            chkFollowMode.VariableName = SELBERO.PF.MWD25M.Dtm.VAR.VarTrendFollowMode.ToString();
            // AtSingleChange is set again here for the controls whose values are written as soon
            // as the user changes them.
            chkFollowMode.WriteValueMode = enumWriteValueMode.AtSingleChange; 
    
            ctrlVarMeasureCycle.VariableName = SELBERO.PF.MWD25M.Dtm.VAR.VarTrendCycleTime.ToString();
            ctrlVarMeasureCycle.ShowEnumItems = enumSDKShowEnumItems.OnlyEnumItems;
            ctrlVarMeasureCycle.WriteValueMode = enumWriteValueMode.AtSingleChange;

            lblDistance.VariableName = SELBERO.PF.MWD25M.Dtm.VAR.VarDistanceText.ToString();
            lblLoggingActiveHint.VariableName = SELBERO.PF.MWD25M.Dtm.VAR.LabelLoggingActive.ToString();

            this.btSave.Click += new EventHandler(this.btSave_Click);
            // The list must exist before InitChart, because InitChart calls ClearTrend, which
            // clears m_TrendList.
            this.m_TrendList = new List<string>();
            this.InitChart();
            // Hooked after InitializeComponent, where btLoggingStop was created hidden, so only
            // later visibility changes start or stop the blink timer.
            this.btLoggingStop.VisibleChanged+=new EventHandler(btLoggingStop_VisibleChanged);
        }

        /// <summary>
        /// Builds the layout: a top panel of buttons and switches, a hint label, the chart filling
        /// the middle, and a bottom panel with the distance label. The chart has one hidden primary
        /// Y axis and three hidden secondary Y axes; each of the three named series is bound to its
        /// axis through AxisYName and starts invisible. The SetChildIndex calls leave the chart at
        /// index 0, so WinForms docks the bottom and top panels first and the chart fills the
        /// remaining space. The blink timer ticks every 1000 ms and the hint timer every 1500 ms.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(ctrlDisplaySensorObservationTrend));
            DevExpress.XtraCharts.SwiftPlotDiagram diagram = new DevExpress.XtraCharts.SwiftPlotDiagram();
            DevExpress.XtraCharts.SwiftPlotDiagramSecondaryAxisY sy = new DevExpress.XtraCharts.SwiftPlotDiagramSecondaryAxisY();
            DevExpress.XtraCharts.SwiftPlotDiagramSecondaryAxisY sy2 = new DevExpress.XtraCharts.SwiftPlotDiagramSecondaryAxisY();
            DevExpress.XtraCharts.SwiftPlotDiagramSecondaryAxisY sy3 = new DevExpress.XtraCharts.SwiftPlotDiagramSecondaryAxisY();
            DevExpress.XtraCharts.CustomAxisLabel label = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel label2 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel label3 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.CustomAxisLabel label4 = new DevExpress.XtraCharts.CustomAxisLabel();
            DevExpress.XtraCharts.Series series = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView view = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView view2 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.Series series3 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView view3 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.Series series4 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SwiftPlotSeriesView view4 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            DevExpress.XtraCharts.SwiftPlotSeriesView view5 = new DevExpress.XtraCharts.SwiftPlotSeriesView();
            this.panelDistance = new Panel();
            this.lblDistance = new BaseLabel();
            this.panelButtons = new Panel();
            this.chkTrendSignalQuality = new BaseCheckBox();
            this.chkTrendVelocity = new BaseCheckBox();
            this.ctrlVarMeasureCycle = new ctrlDTMVariableControl();
            this.btDelete = new BaseButton();
            this.chkTrendMeasurementValue = new BaseCheckBox();
            this.btOpen = new BaseButton();
            this.btSave = new BaseButton();
            this.chkFollowMode = new BaseCheckBox();
            this.btLoggingStop = new BaseButton();
            this.btLoggingStart = new BaseButton();
            this.btLoggingSettings = new BaseButton();
            this.timerHintUnload = new Timer(this.components);
            this.lblLoggingActiveHint = new BaseLabel();
            this.timerLoggingStop = new Timer(this.components);
            this.chartData = new DevExpress.XtraCharts.ChartControl();
            this.panelDistance.SuspendLayout();
            this.panelButtons.SuspendLayout();
            ((ISupportInitialize)this.chartData).BeginInit();
            ((ISupportInitialize)diagram).BeginInit();
            ((ISupportInitialize)sy).BeginInit();
            ((ISupportInitialize)sy2).BeginInit();
            ((ISupportInitialize)sy3).BeginInit();
            ((ISupportInitialize)series).BeginInit();
            ((ISupportInitialize)view).BeginInit();
            ((ISupportInitialize)series2).BeginInit();
            ((ISupportInitialize)view2).BeginInit();
            ((ISupportInitialize)series3).BeginInit();
            ((ISupportInitialize)view3).BeginInit();
            ((ISupportInitialize)series4).BeginInit();
            ((ISupportInitialize)view4).BeginInit();
            ((ISupportInitialize)view5).BeginInit();
            base.SuspendLayout();
            this.panelDistance.Controls.Add(this.lblDistance);
            this.panelDistance.Dock = DockStyle.Bottom;
            this.panelDistance.Location = new Point(0, 0x14c);
            this.panelDistance.Name = "panelDistance";
            this.panelDistance.Size = new Size(0x2dd, 0x33);
            this.panelDistance.TabIndex = 0x99;
            this.lblDistance.BackColor = Color.FromArgb(0x4d, 0xb1, 0xc0);
            this.lblDistance.BorderStyle = BorderStyle.FixedSingle;
            this.lblDistance.Dataset = enumDataset.OnlineData;
            this.lblDistance.Font = new Font("Arial", 20.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblDistance.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.HeaderHazard;
            this.lblDistance.Location = new Point(0x19, 5);
            this.lblDistance.Name = "lblDistance";
            this.lblDistance.Size = new Size(0x149, 0x29);
            this.lblDistance.TabIndex = 0;
            this.lblDistance.TextAlign = ContentAlignment.MiddleCenter;
            this.lblDistance.UseMnemonic = false;
            this.panelButtons.BackColor = Color.White;
            this.panelButtons.Controls.Add(this.chkTrendSignalQuality);
            this.panelButtons.Controls.Add(this.chkTrendVelocity);
            this.panelButtons.Controls.Add(this.ctrlVarMeasureCycle);
            this.panelButtons.Controls.Add(this.btDelete);
            this.panelButtons.Controls.Add(this.chkTrendMeasurementValue);
            this.panelButtons.Controls.Add(this.btOpen);
            this.panelButtons.Controls.Add(this.btSave);
            this.panelButtons.Controls.Add(this.chkFollowMode);
            this.panelButtons.Controls.Add(this.btLoggingStop);
            this.panelButtons.Controls.Add(this.btLoggingStart);
            this.panelButtons.Controls.Add(this.btLoggingSettings);
            this.panelButtons.Dock = DockStyle.Top;
            this.panelButtons.Location = new Point(0, 1);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new Size(0x2dd, 0x44);
            this.panelButtons.TabIndex = 0xa0;
            this.chkTrendSignalQuality.BackColor = Color.White;
            this.chkTrendSignalQuality.CheckedBackColor = Color.Empty;
            this.chkTrendSignalQuality.Font = new Font("Arial Narrow", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.chkTrendSignalQuality.ImageAlign = ContentAlignment.MiddleRight;
            this.chkTrendSignalQuality.Location = new Point(0x10a, 0x2a);
            this.chkTrendSignalQuality.Name = "chkTrendSignalQuality";
            this.chkTrendSignalQuality.ShowToBeWrittenState = false;
            this.chkTrendSignalQuality.Size = new Size(0x81, 20);
            this.chkTrendSignalQuality.TabIndex = 0xab;
            this.chkTrendSignalQuality.Text = "Signal quality";
            this.chkTrendSignalQuality.UncheckedBackColor = Color.Empty;
            this.chkTrendSignalQuality.UseVisualStyleBackColor = false;
            this.chkTrendSignalQuality.WriteValueMode = enumWriteValueMode.AtSingleChange;

           
            this.chkTrendVelocity.BackColor = Color.White;
            this.chkTrendVelocity.CheckedBackColor = Color.Empty;
            this.chkTrendVelocity.Font = new Font("Arial Narrow", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.chkTrendVelocity.ImageAlign = ContentAlignment.MiddleRight;
            this.chkTrendVelocity.Location = new Point(0x7f, 0x2a);
            this.chkTrendVelocity.Name = "chkTrendVelocity";
            this.chkTrendVelocity.ShowToBeWrittenState = false;
            this.chkTrendVelocity.Size = new Size(0x85, 20);
            this.chkTrendVelocity.TabIndex = 0xaa;
            this.chkTrendVelocity.Text = CCURVE_VELOCITY;
            this.chkTrendVelocity.UncheckedBackColor = Color.Empty;
            this.chkTrendVelocity.UseVisualStyleBackColor = false;
            this.chkTrendVelocity.WriteValueMode = enumWriteValueMode.AtSingleChange;
      
            this.ctrlVarMeasureCycle.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ctrlVarMeasureCycle.Font = new Font("Arial Narrow", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.ctrlVarMeasureCycle.LabelWidth = 90;
            this.ctrlVarMeasureCycle.Location = new Point(0x7f, 5);
            this.ctrlVarMeasureCycle.Name = "ctrlVarMeasureCycle";
            this.ctrlVarMeasureCycle.ShowEnumItems = enumSDKShowEnumItems.OnlyEnumItems;
            this.ctrlVarMeasureCycle.ShowToBeWrittenState = false;
            this.ctrlVarMeasureCycle.Size = new Size(0xd4, 0x1a);
            this.ctrlVarMeasureCycle.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.NoVisibility;
            this.ctrlVarMeasureCycle.TabIndex = 0xa9;
            this.ctrlVarMeasureCycle.Text = "#MeasureCycle#";
            this.ctrlVarMeasureCycle.UnitsValue = "Units";
            this.ctrlVarMeasureCycle.VariableControlType = enumVariableControlType.ComboBox;
            this.ctrlVarMeasureCycle.WriteValueMode = enumWriteValueMode.AtSingleChange;
           
            this.btDelete.BackColor = Color.White;
            this.btDelete.Image = (Image)manager.GetObject("btDelete.Image");
            this.btDelete.LabelUsage = enumLabelUsage.PictureOnly;
            this.btDelete.Location = new Point(0x5d, 3);
            this.btDelete.Name = "btDelete";
            this.btDelete.ReadOnlyColor = Color.Empty;
            this.btDelete.Size = new Size(0x1c, 0x1c);
            this.btDelete.TabIndex = 0xa8;
            this.btDelete.TabStop = false;
            this.btDelete.UseVisualStyleBackColor = false;
            this.btDelete.ValueColor = Color.Empty;
            this.btDelete.Click += new EventHandler(this.btDelete_Click);
           
            this.chkTrendMeasurementValue.BackColor = Color.White;
            this.chkTrendMeasurementValue.CheckedBackColor = Color.Empty;
            this.chkTrendMeasurementValue.Font = new Font("Arial Narrow", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.chkTrendMeasurementValue.ImageAlign = ContentAlignment.MiddleRight;
            this.chkTrendMeasurementValue.Location = new Point(5, 0x2a);
            this.chkTrendMeasurementValue.Name = "chkTrendMeasurementValue";
            this.chkTrendMeasurementValue.ShowToBeWrittenState = false;
            this.chkTrendMeasurementValue.Size = new Size(0x66, 20);
            this.chkTrendMeasurementValue.TabIndex = 1;
            this.chkTrendMeasurementValue.Text = CCURVE_DISTANCE;
            this.chkTrendMeasurementValue.UncheckedBackColor = Color.Empty;
            this.chkTrendMeasurementValue.UseVisualStyleBackColor = false;
            this.chkTrendMeasurementValue.WriteValueMode = enumWriteValueMode.AtSingleChange;
         
            this.btOpen.BackColor = Color.White;
            this.btOpen.Image = (Image)manager.GetObject("btOpen.Image");
            this.btOpen.LabelUsage = enumLabelUsage.PictureOnly;
            this.btOpen.Location = new Point(0x3f, 3);
            this.btOpen.Name = "btOpen";
            this.btOpen.ReadOnlyColor = Color.Empty;
            this.btOpen.Size = new Size(0x1c, 0x1c);
            this.btOpen.TabIndex = 0xa4;
            this.btOpen.TabStop = false;
            this.btOpen.UseVisualStyleBackColor = false;
            this.btOpen.ValueColor = Color.Empty;
          
            this.btSave.BackColor = Color.White;
            this.btSave.Image = (Image)manager.GetObject("btSave.Image");
            this.btSave.LabelUsage = enumLabelUsage.PictureOnly;
            this.btSave.Location = new Point(0x22, 3);
            this.btSave.Name = "btSave";
            this.btSave.ReadOnlyColor = Color.Empty;
            this.btSave.Size = new Size(0x1c, 0x1c);
            this.btSave.TabIndex = 0xa2;
            this.btSave.TabStop = false;
            this.btSave.UseVisualStyleBackColor = false;
            this.btSave.ValueColor = Color.Empty;
         
            this.chkFollowMode.Appearance = Appearance.Button;
            this.chkFollowMode.CheckedBackColor = Color.FromArgb(0xc0, 0xff, 0xc0);
            this.chkFollowMode.Image = (Image)manager.GetObject("chkFollowMode.Image");
            this.chkFollowMode.LabelUsage = enumLabelUsage.PictureOnly;
            this.chkFollowMode.Location = new Point(5, 3);
            this.chkFollowMode.Name = "chkFollowMode";
            this.chkFollowMode.Size = new Size(0x1c, 0x1c);
            this.chkFollowMode.TabIndex = 0xa3;
            this.chkFollowMode.TabStop = false;
            this.chkFollowMode.TextImageRelation = TextImageRelation.ImageAboveText;
            this.chkFollowMode.UncheckedBackColor = Color.Empty;
            this.chkFollowMode.UseVisualStyleBackColor = false;
          
            this.btLoggingStop.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btLoggingStop.BackColor = Color.White;
            this.btLoggingStop.Image = (Image)manager.GetObject("btLoggingStop.Image");
            this.btLoggingStop.ImageAlign = ContentAlignment.MiddleLeft;
            this.btLoggingStop.Location = new Point(0x1a0, 3);
            this.btLoggingStop.Name = "btLoggingStop";
            this.btLoggingStop.ReadOnlyColor = Color.Empty;
            this.btLoggingStop.Size = new Size(0xb2, 40);
            this.btLoggingStop.TabIndex = 0x9c;
            this.btLoggingStop.TabStop = false;
            this.btLoggingStop.Text = "#Stop logging#";
            this.btLoggingStop.TextAlign = ContentAlignment.MiddleRight;
            this.btLoggingStop.UseVisualStyleBackColor = false;
            this.btLoggingStop.ValueColor = Color.Empty;
            this.btLoggingStop.Visible = false;
           
            this.btLoggingStart.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btLoggingStart.BackColor = Color.White;
            this.btLoggingStart.Image = (Image)manager.GetObject("btLoggingStart.Image");
            this.btLoggingStart.ImageAlign = ContentAlignment.MiddleLeft;
            this.btLoggingStart.Location = new Point(0x1a0, 3);
            this.btLoggingStart.Name = "btLoggingStart";
            this.btLoggingStart.ReadOnlyColor = Color.Empty;
            this.btLoggingStart.Size = new Size(0xb2, 40);
            this.btLoggingStart.TabIndex = 0x98;
            this.btLoggingStart.TabStop = false;
            this.btLoggingStart.Text = "#Start logging#";
            this.btLoggingStart.TextAlign = ContentAlignment.MiddleRight;
            this.btLoggingStart.UseVisualStyleBackColor = false;
            this.btLoggingStart.ValueColor = Color.Empty;
            this.btLoggingStart.Visible = false;

            this.btLoggingSettings.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btLoggingSettings.BackColor = Color.White;
            this.btLoggingSettings.Location = new Point(0x253, 3);
            this.btLoggingSettings.Name = "btLoggingSettings";
            this.btLoggingSettings.ReadOnlyColor = Color.Empty;
            this.btLoggingSettings.Size = new Size(0x87, 40);
            this.btLoggingSettings.TabIndex = 0x97;
            this.btLoggingSettings.TabStop = false;
            this.btLoggingSettings.Text = "#Settings for data logging#";
            this.btLoggingSettings.UseVisualStyleBackColor = false;
            this.btLoggingSettings.ValueColor = SystemColors.Control;
            this.btLoggingSettings.Visible = false;
           
            this.timerHintUnload.Interval = 0x5dc;
            this.timerHintUnload.Tick += new EventHandler(this.timerHintUnload_Tick);
          
            this.lblLoggingActiveHint.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblLoggingActiveHint.BackColor = SystemColors.Info;
            this.lblLoggingActiveHint.BorderStyle = BorderStyle.FixedSingle;
            this.lblLoggingActiveHint.Font = new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblLoggingActiveHint.Location = new Point(0, 0x48);
            this.lblLoggingActiveHint.Name = "lblLoggingActiveHint";
            this.lblLoggingActiveHint.Size = new Size(0x2da, 0x36);
            this.lblLoggingActiveHint.TabIndex = 0xa6;
            this.lblLoggingActiveHint.Text = "#MeasureCycle#";
            this.lblLoggingActiveHint.TextAlign = ContentAlignment.MiddleCenter;
            this.lblLoggingActiveHint.UseHandling = true;
            this.lblLoggingActiveHint.UseMnemonic = false;
            this.lblLoggingActiveHint.UseValidity = false;
            this.lblLoggingActiveHint.Visible = false;
           
            this.timerLoggingStop.Interval = 0x3e8;
            this.timerLoggingStop.Tick += new EventHandler(this.timerLoggingStop_Tick);
            
            this.chartData.CrosshairOptions.HighlightPoints = false;
            this.chartData.CrosshairOptions.ShowCrosshairLabels = false;
            this.chartData.CrosshairOptions.ShowGroupHeaders = false;
            this.chartData.CrosshairOptions.ShowOnlyInFocusedPane = false;
            diagram.AxisX.DateTimeGridAlignment = DevExpress.XtraCharts.DateTimeMeasurementUnit.Second;
            diagram.AxisX.DateTimeMeasureUnit = DevExpress.XtraCharts.DateTimeMeasurementUnit.Second;
            diagram.AxisX.DateTimeOptions.Format = DevExpress.XtraCharts.DateTimeFormat.Custom;
            diagram.AxisX.DateTimeOptions.FormatString = "HH:mm:ss";
            diagram.AxisX.Range.ScrollingRange.SideMarginsEnabled = true;
            diagram.AxisX.Range.SideMarginsEnabled = true;
            diagram.AxisX.VisibleInPanesSerializable = "-1";
            diagram.AxisY.Range.AlwaysShowZeroLevel = false;
            diagram.AxisY.Range.Auto = false;
            diagram.AxisY.Range.MaxValueSerializable = "10.01";
            diagram.AxisY.Range.MinValueSerializable = "2.69";
            diagram.AxisY.Range.ScrollingRange.Auto = false;
            diagram.AxisY.Range.ScrollingRange.MaxValueSerializable = "20";
            diagram.AxisY.Range.ScrollingRange.MinValueSerializable = "-10";
            diagram.AxisY.Range.ScrollingRange.SideMarginsEnabled = true;
            diagram.AxisY.Range.SideMarginsEnabled = true;
            diagram.AxisY.Visible = false;
            diagram.AxisY.VisibleInPanesSerializable = "-1";
            diagram.DefaultPane.EnableAxisYZooming = DevExpress.Utils.DefaultBoolean.True;
            diagram.EnableAxisXScrolling = true;
            diagram.EnableAxisXZooming = true;
            sy.Alignment = DevExpress.XtraCharts.AxisAlignment.Near;
            sy.AxisID = 0;
            sy.Label.Angle = 270;
            sy.Name = CCURVE_DISTANCE;
            sy.Range.Auto = false;
            sy.Range.MaxValueSerializable = "1200";
            sy.Range.MinValueSerializable = "0";
            sy.Range.ScrollingRange.Auto = false;
            sy.Range.ScrollingRange.MaxValueSerializable = "1200";
            sy.Range.ScrollingRange.MinValueSerializable = "0";
            sy.Range.ScrollingRange.SideMarginsEnabled = true;
            sy.Range.SideMarginsEnabled = true;
            sy.Title.Font = new Font("Tahoma", 8f);
            sy.Title.Text = "Amplitude";
            sy.Title.Visible = true;
            sy.Visible = false;
            sy.VisibleInPanesSerializable = "-1";
            sy2.AxisID = 1;
            sy2.Label.Angle = 90;
            sy2.Name = CCURVE_VELOCITY;
            sy2.Range.Auto = false;
            sy2.Range.MaxValueSerializable = "800";
            sy2.Range.MinValueSerializable = "0";
            sy2.Range.ScrollingRange.Auto = false;
            sy2.Range.ScrollingRange.MaxValueSerializable = "2.5";
            sy2.Range.ScrollingRange.MinValueSerializable = "-0.5";
            sy2.Range.ScrollingRange.SideMarginsEnabled = true;
            sy2.Range.SideMarginsEnabled = true;
            sy2.Title.Font = new Font("Tahoma", 8f);
            sy2.Title.Text = "State";
            sy2.Title.Visible = true;
            sy2.Visible = false;
            sy2.VisibleInPanesSerializable = "-1";
            sy3.AxisID = 2;
            label.AxisValueSerializable = "0";
            label.Name = "Insufficient";
            label2.AxisValueSerializable = "1";
            label2.Name = "Acceptable";
            label3.AxisValueSerializable = "2";
            label3.Name = "Good";
            label4.AxisValueSerializable = "3";
            label4.Name = "Excellent";
            sy3.CustomLabels.AddRange(new DevExpress.XtraCharts.CustomAxisLabel[] { label, label2, label3, label4 });
            sy3.Label.Angle = 90;
            sy3.Name = CCURVE_SIGNALQUALITY;
            sy3.Range.Auto = false;
            sy3.Range.MaxValueSerializable = "3.8";
            sy3.Range.MinValueSerializable = "-0.8";
            sy3.Range.ScrollingRange.Auto = false;
            sy3.Range.ScrollingRange.MaxValueSerializable = "4.2";
            sy3.Range.ScrollingRange.MinValueSerializable = "0.8";
            sy3.Range.ScrollingRange.SideMarginsEnabled = true;
            sy3.Range.SideMarginsEnabled = true;
            sy3.Title.Font = new Font("Tahoma", 8f);
            sy3.Title.Text = "Parameter set";
            sy3.Title.Visible = true;
            sy3.Visible = false;
            sy3.VisibleInPanesSerializable = "-1";
            diagram.SecondaryAxesY.AddRange(new DevExpress.XtraCharts.SwiftPlotDiagramSecondaryAxisY[] { sy, sy2, sy3 });
            this.chartData.Diagram = diagram;
            this.chartData.Dock = DockStyle.Fill;
            this.chartData.Legend.Visible = false;
            this.chartData.Location = new Point(0, 0x45);
            this.chartData.Name = "chartData";
            series.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series.Name = CCURVE_DISTANCE;
            view.AxisYName = CCURVE_DISTANCE;
            series.View = view;
            series.Visible = false;
            series2.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series2.Name = CCURVE_VELOCITY;
            view2.AxisYName = CCURVE_VELOCITY;
            series2.View = view2;
            series2.Visible = false;
            series3.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series3.Name = CCURVE_SIGNALQUALITY;
            view3.AxisYName = CCURVE_SIGNALQUALITY;
            series3.View = view3;
            series3.Visible = false;
            series4.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.DateTime;
            series4.Name = "Dummy";
            series4.View = view4;
            this.chartData.SeriesSerializable = new DevExpress.XtraCharts.Series[] { series, series2, series3, series4 };
            this.chartData.SeriesTemplate.View = view5;
            this.chartData.Size = new Size(0x2dd, 0x107);
            this.chartData.TabIndex = 0;
            this.chartData.Zoom += new DevExpress.XtraCharts.ChartZoomEventHandler(this.chartData_Zoom);
            this.chartData.Scroll += new DevExpress.XtraCharts.ChartScrollEventHandler(this.chartData_Scroll);
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScroll = true;
            base.Controls.Add(this.chartData);
            base.Controls.Add(this.lblLoggingActiveHint);
            base.Controls.Add(this.panelButtons);
            base.Controls.Add(this.panelDistance);
            base.Margin = new Padding(3, 4, 3, 4);
            base.Name = "ctrlDisplaySensorObservationTrend";
            base.Size = new Size(0x2dd, 0x17f);
            base.Controls.SetChildIndex(this.panelDistance, 0);
            base.Controls.SetChildIndex(this.panelButtons, 0);
            base.Controls.SetChildIndex(this.lblLoggingActiveHint, 0);
            base.Controls.SetChildIndex(this.chartData, 0);
            this.panelDistance.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            ((ISupportInitialize)sy).EndInit();
            ((ISupportInitialize)sy2).EndInit();
            ((ISupportInitialize)sy3).EndInit();
            ((ISupportInitialize)diagram).EndInit();
            ((ISupportInitialize)view).EndInit();
            ((ISupportInitialize)series).EndInit();
            ((ISupportInitialize)view2).EndInit();
            ((ISupportInitialize)series2).EndInit();
            ((ISupportInitialize)view3).EndInit();
            ((ISupportInitialize)series3).EndInit();
            ((ISupportInitialize)view4).EndInit();
            ((ISupportInitialize)series4).EndInit();
            ((ISupportInitialize)view5).EndInit();
            ((ISupportInitialize)this.chartData).EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Colours each curve and its axis the same so axes can be matched to curves, then starts
        /// with an empty trend.
        /// </summary>
        private void InitChart()
        {
            // Each curve gets its own colour so that a curve and its axis scale can be told apart
            // on the shared chart.
            this.InitSeries(CCURVE_DISTANCE, Color.FromArgb(0, 0x99, 0xff));
            this.InitSeries(CCURVE_VELOCITY, Color.FromArgb(0, 0x66, 0));
            this.InitSeries(CCURVE_SIGNALQUALITY, Color.FromArgb(0xff, 0, 0xff));
            // Sets the initial two minute window starting at construction time.
            this.ClearTrend();
        }

        private void InitSeries(string name, Color color)
        {
            // The series' view AxisY is the secondary axis named in its AxisYName, so colouring it
            // colours the matching scale.
            DevExpress.XtraCharts.Series series = this.chartData.Series[name];
            DevExpress.XtraCharts.SwiftPlotDiagramAxisYBase axisY = ((DevExpress.XtraCharts.SwiftPlotSeriesViewBase)series.View).AxisY;
            series.View.Color = color;
            axisY.Color = color;
            axisY.Title.TextColor = color;
            axisY.Label.TextColor = color;
        }

        private void SetAxisLabel(string name, string label)
        {
            // Replaces the designer's placeholder axis titles with the variable's label text.
            DevExpress.XtraCharts.SwiftPlotDiagramAxisYBase axisY = ((DevExpress.XtraCharts.SwiftPlotSeriesViewBase)this.chartData.Series[name].View).AxisY;
            axisY.Title.Text = label;
        }

        /// <summary>
        /// Renames the fixed axis labels whose value equals an enum id; ids without a matching
        /// label are ignored.
        /// </summary>
        private void SetAxisValues(string name, List<EnumItem> list)
        {
            DevExpress.XtraCharts.SwiftPlotDiagramAxisYBase axisY = ((DevExpress.XtraCharts.SwiftPlotSeriesViewBase)this.chartData.Series[name].View).AxisY;
            foreach (EnumItem item in list)
            {
                foreach (CustomAxisLabel label in axisY.CustomLabels)
                {
                    // Labels are matched by their numeric axis value; the signal-quality axis
                    // defines labels at values 0 to 3, so for example an item with Id 2 renames
                    // the label at value 2.
                    if (ToolFunctions.ToInt(label.AxisValue) == item.Id)
                    {
                        label.Name = item.Text;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Hides or shows the axis together with its curve so hidden curves leave no empty scale.
        /// </summary>
        private void SetSeriesVisible(string name, bool visible)
        {
            // Series and axis are switched together, so a visible curve always has its scale
            // shown.
            DevExpress.XtraCharts.Series series = this.chartData.Series[name];
            DevExpress.XtraCharts.SwiftPlotDiagramAxisYBase axisY = ((DevExpress.XtraCharts.SwiftPlotSeriesViewBase)series.View).AxisY;
            series.Visible = visible;
            axisY.Visible = visible;
        }

        /// <summary>
        /// Fits the Y axis of a visible curve to the smallest and largest values of its points.
        /// </summary>
        private void UpdateYAxis(string seriesname)
        {
            DevExpress.XtraCharts.Series series = this.chartData.Series[seriesname];
            // Starting min at MaxValue and max at MinValue makes an empty series end with min >
            // max, which the check below uses to skip the update.
            double min = double.MaxValue;
            double max = double.MinValue;
            foreach (DevExpress.XtraCharts.SeriesPoint point in series.Points)
            {
                min = Math.Min(min, point.Values[0]);
                max = Math.Max(max, point.Values[0]);
            }
            // Hidden curves keep their current range; the range is only fitted when the curve is
            // shown and has at least one point.
            if (series.Visible && (min <= max))
            {
                ((DevExpress.XtraCharts.SwiftPlotSeriesViewBase)series.View).AxisY.Range.SetMinMaxValues(min, max);
            }
        }

        /// <summary>
        /// Adds one trend line to the chart and returns its timestamp, or DateTime.MinValue when
        /// the line has fewer than two fields or no valid timestamp.
        /// </summary>
        private DateTime AddDataToTrend(string data, bool fromfile)
        {
            DateTime timestamp = DateTime.MinValue;
            // Fields are separated by '|'; fewer than two fields returns MinValue without touching
            // the chart.
            string[] fields = data.Split(new char[] { '|' });
            if (fields.Length >= 2)
            {
                // A timestamp in any other format leaves MinValue, and the line is then ignored
                // and MinValue returned.
                try
                {
                    // Exact format with milliseconds and invariant culture, so the parsing does
                    // not depend on the PC's regional settings.
                    timestamp = DateTime.ParseExact(fields[0], "yyyy/MM/dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                }
                catch
                {
                }
                if (timestamp > DateTime.MinValue)
                {
                    bool accepted = true;
                    // Live samples closer than m_TimeIntervall ms to the last accepted one are
                    // dropped. File data skips this so a loaded trend is shown in full.
                    if (!fromfile && (this.m_LastUpdate != timestamp))
                    {
                        // m_LastUpdate is reset to DateTime.MinValue whenever the interval or a
                        // curve selection changes, so the first sample after that always passes.
                        TimeSpan elapsed = timestamp.Subtract(this.m_LastUpdate);
                        // Example with a 500 ms interval: after a sample accepted at 12:00:00.000,
                        // one at 12:00:00.300 is dropped and one at 12:00:00.600 is plotted and
                        // becomes the new reference.
                        if (elapsed.TotalMilliseconds < this.m_TimeIntervall)
                        {
                            accepted = false;
                        }
                        else
                        {
                            // Only accepted samples move the reference, so dropped ones never
                            // delay the next plotted point.
                            this.m_LastUpdate = timestamp;
                        }
                    }
                    if (accepted)
                    {
                        // A line is "time|distance|velocity|quality". Curves are filled in that
                        // order; a value that fails to parse ends the loop, leaving the curves
                        // before it with a point.
                        for (int i = 1; i <= 3; i++)
                        {
                            string name = "";
                            switch (i)
                            {
                                case 1:
                                    name = CCURVE_DISTANCE;
                                    break;

                                case 2:
                                    name = CCURVE_VELOCITY;
                                    break;

                                case 3:
                                    name = CCURVE_SIGNALQUALITY;
                                    break;

                                default:
                                    accepted = false;
                                    break;
                            }
                            if (!accepted)
                            {
                                break;
                            }
                            double value = 0.0;
                            try
                            {
                                // A line with only two or three fields fails here on the missing
                                // index inside the same try, so curves before it keep their point
                                // and the line is not saved; a trailing '\r' from a loaded file is
                                // allowed by double.Parse as trailing white space.
                                value = double.Parse(fields[i], CultureInfo.InvariantCulture.NumberFormat);
                            }
                            catch
                            {
                                accepted = false;
                                break;
                            }
                            DevExpress.XtraCharts.Series series = this.chartData.Series[name];
                            // The point is added whether the curve is visible or not, so a curve
                            // shown later already has its history.
                            series.Points.Add(new DevExpress.XtraCharts.SeriesPoint(timestamp, new double[] { value }));
                            // Only a new peak rescales the axis, so the distance axis only grows
                            // until ClearTrend resets the peak to 0.
                            if ((name == CCURVE_DISTANCE) && (value > this.m_MaxDistanceValue))
                            {
                                this.m_MaxDistanceValue = value;
                                // Y-axis top is the peak distance plus 1000, rounded down to a
                                // multiple of 500, so the curve stays below the top. Example: peak
                                // 1234 gives (2234 / 500) = 4, times 500 = 2000.
                                int axisMax = ((int) ((value + 1000.0) / 500.0)) * 500;
                                // A known measuring range caps the axis; while it is still 0 the
                                // rounded value is used unchanged.
                                if ((this.m_MeasurementMaxDistance > 0) && (axisMax > this.m_MeasurementMaxDistance))
                                {
                                    axisMax = this.m_MeasurementMaxDistance;
                                }
                                ((DevExpress.XtraCharts.SwiftPlotSeriesViewBase)series.View).AxisY.Range.SetMinMaxValues(0, axisMax);
                            }
                            // Follow mode is checked for each curve on its own X axis, inside the
                            // curve loop.
                            if (this.chkFollowMode.Checked)
                            {
                                DevExpress.XtraCharts.SwiftPlotDiagramAxisXBase axisX = ((DevExpress.XtraCharts.SwiftPlotSeriesViewBase)series.View).AxisX;
                                // The visible span is read before the shift, so the window keeps
                                // the width it had, whether that was set by ClearTrend or by the
                                // user.
                                TimeSpan visibleSpan = ((DateTime)axisX.Range.MaxValue) - ((DateTime)axisX.Range.MinValue);
                                // Follow mode keeps about 1/24 of the visible width free to the
                                // right of the newest point. Example: a 2 minute window gives 5000
                                // ms of lead.
                                int milliseconds = (int)(0.041666 * visibleSpan.TotalMilliseconds);
                                DateTime newMax = timestamp.AddMilliseconds(milliseconds);
                                // The window only shifts once data reaches its right edge; the
                                // minimum moves by the same span so the window width stays
                                // constant.
                                if (((DateTime)axisX.Range.MaxValue) <= timestamp)
                                {
                                    TimeSpan shift = newMax - ((DateTime)axisX.Range.MaxValue);
                                    // Errors while moving the range are swallowed so one failed
                                    // shift does not stop the remaining curves or the list update.
                                    try
                                    {
                                        axisX.Range.MaxValue = newMax;
                                        axisX.Range.ScrollingRange.MaxValue = newMax;
                                        axisX.Range.MinValue = ((DateTime)axisX.Range.MinValue) + shift;
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                        // Only lines whose three values all parsed go into m_TrendList, which is
                        // what the save button writes out.
                        if (accepted)
                        {
                            // The original text is stored, not the parsed values, so a save
                            // reproduces the received lines.
                            this.m_TrendList.Add(data);
                        }
                    }
                }
            }
            // The parsed timestamp is returned even when the sample was dropped by the throttle or
            // a value failed, so callers only learn whether the timestamp was valid.
            return timestamp;
        }

        /// <summary>
        /// Empties all three curves and the save list and sets a two minute window starting now.
        /// Each series sets its own X axis range.
        /// </summary>
        private void ClearTrend()
        {
            // One shared "now" gives all three curves the same window start.
            DateTime now = DateTime.Now;
            DevExpress.XtraCharts.Series series = this.chartData.Series[CCURVE_DISTANCE];
            DevExpress.XtraCharts.SwiftPlotDiagramAxisXBase axisX = ((DevExpress.XtraCharts.SwiftPlotSeriesViewBase)series.View).AxisX;
            series.Points.Clear();
            // Both the scrolling range and the visible range are reset, so the user cannot scroll
            // back past the new start.
            axisX.Range.ScrollingRange.SetMinMaxValues(now, now.AddMinutes(2.0));
            axisX.Range.SetMinMaxValues(now, now.AddMinutes(2.0));
            DevExpress.XtraCharts.Series series2 = this.chartData.Series[CCURVE_VELOCITY];
            series2.Points.Clear();
            axisX = ((DevExpress.XtraCharts.SwiftPlotSeriesViewBase)series2.View).AxisX;
            axisX.Range.ScrollingRange.SetMinMaxValues(now, now.AddMinutes(2.0));
            axisX.Range.SetMinMaxValues(now, now.AddMinutes(2.0));
            DevExpress.XtraCharts.Series series3 = this.chartData.Series[CCURVE_SIGNALQUALITY];
            series3.Points.Clear();
            axisX = ((DevExpress.XtraCharts.SwiftPlotSeriesViewBase)series3.View).AxisX;
            axisX.Range.ScrollingRange.SetMinMaxValues(now, now.AddMinutes(2.0));
            axisX.Range.SetMinMaxValues(now, now.AddMinutes(2.0));
            this.m_TrendList.Clear();
            // Resetting the peak lets the distance axis scale down again on the next data.
            this.m_MaxDistanceValue = 0.0;
        }

        /// <summary>
        /// Connection changes are forwarded to the base before the chart is cleared.
        /// </summary>
        protected override void OnConnectionStatusChange(bool connected)
        {
            base.OnConnectionStatusChange(connected);
            if (!connected)
            {
                // Data from a previous connection is dropped when the link is lost.
                this.ClearTrend();
            }
        }

        public override bool PrepareSetInvisible()
        {
            return base.PrepareSetInvisible();
        }

        /// <summary>
        /// Keeps the distance panel at the bottom of the visible area, or of the scroll area when
        /// the control is shorter than that.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // OnResize can run during InitializeComponent before panelDistance exists, hence the
            // null check.
            if (this.panelDistance != null)
            {
                // Example: with a height of 300 and an AutoScrollMinSize height of 400, the panel
                // is placed at 400 minus its height, inside the scroll area rather than the
                // visible area.
                if (base.Height > base.AutoScrollMinSize.Height)
                {
                    this.panelDistance.Top = base.Height - this.panelDistance.Height;
                }
                else
                {
                    this.panelDistance.Top = base.AutoScrollMinSize.Height - this.panelDistance.Height;
                }
            }
            // The panel is placed before base.OnResize so the layout runs with the new position.
            base.OnResize(e);
        }

        protected override void OnInitialised()
        {
            base.OnInitialised();
            // Each registration names the attributes that should trigger UIDatatItem_Update; only
            // the signal-quality switch also asks for EnumItemList, so only that axis gets renamed
            // labels.
            base.DisplayManager.AddUIDataItem(enumDataset.Others, SELBERO.PF.MWD25M.Dtm.VAR.VarTrendDISTANCE.ToString(), new SELBERO.BaseUI.General.Action<SELBERO.BaseUI.Classes.UIDataItem, enumVarAttribute>(this.UIDatatItem_Update), new enumVarAttribute[] { enumVarAttribute.Value, enumVarAttribute.Label });
            base.DisplayManager.AddUIDataItem(enumDataset.Others,  SELBERO.PF.MWD25M.Dtm.VAR.VarTrendVelocity.ToString(), new SELBERO.BaseUI.General.Action<SELBERO.BaseUI.Classes.UIDataItem, enumVarAttribute>(this.UIDatatItem_Update), new enumVarAttribute[] { enumVarAttribute.Value, enumVarAttribute.Label });
            base.DisplayManager.AddUIDataItem(enumDataset.Others,  SELBERO.PF.MWD25M.Dtm.VAR.VarTrendSignalQuality.ToString(), new SELBERO.BaseUI.General.Action<SELBERO.BaseUI.Classes.UIDataItem, enumVarAttribute>(this.UIDatatItem_Update), new enumVarAttribute[] { enumVarAttribute.Value, enumVarAttribute.Label, enumVarAttribute.EnumItemList });
            base.DisplayManager.AddUIDataItem(enumDataset.Others,  SELBERO.PF.MWD25M.Dtm.VAR.VarTrendCycleTime.ToString(), new SELBERO.BaseUI.General.Action<SELBERO.BaseUI.Classes.UIDataItem, enumVarAttribute>(this.UIDatatItem_Update), new enumVarAttribute[] { enumVarAttribute.Value });
            // Live trend lines come from the OnlineData dataset, while switches, cycle time,
            // loaded file content and range come from Others.
            base.DisplayManager.AddUIDataItem(enumDataset.OnlineData,  SELBERO.PF.MWD25M.Dtm.VAR.VarTrendData.ToString(), new SELBERO.BaseUI.General.Action<SELBERO.BaseUI.Classes.UIDataItem, enumVarAttribute>(this.UIDatatItem_Update), new enumVarAttribute[] { enumVarAttribute.Value });
            base.DisplayManager.AddUIDataItem(enumDataset.Others,  SELBERO.PF.MWD25M.Dtm.VAR.VarTrendDataLoad.ToString(), new SELBERO.BaseUI.General.Action<SELBERO.BaseUI.Classes.UIDataItem, enumVarAttribute>(this.UIDatatItem_Update), new enumVarAttribute[] { enumVarAttribute.Value });
            base.DisplayManager.AddUIDataItem(enumDataset.Others,  SELBERO.PF.MWD25M.Dtm.VAR.VarTrendMax.ToString(), new SELBERO.BaseUI.General.Action<SELBERO.BaseUI.Classes.UIDataItem, enumVarAttribute>(this.UIDatatItem_Update), new enumVarAttribute[] { enumVarAttribute.Value });
        }

        private void UIDatatItem_Update(UIDataItem item, enumVarAttribute attribute)
        {
            // Updates that arrive after disposal are ignored, including those already queued by
            // BeginInvoke.
            if (!base.IsDisposed)
            {
                // Updates may arrive from other threads; the chart is only changed on the UI
                // thread.
                if (base.InvokeRequired)
                {
                    // Re-queues the same call on the UI thread without waiting, so the sending
                    // thread is never blocked by the chart.
                    base.BeginInvoke(new SELBERO.BaseUI.General.Action<UIDataItem, enumVarAttribute>(this.UIDatatItem_Update), new object[] { item, attribute });
                }
                else
                {
                    // Dispatch is by variable name; names not listed here are ignored.
                    if (item.VariableName == SELBERO.PF.MWD25M.Dtm.VAR.VarTrendDISTANCE.ToString())
                    {
                        switch (attribute)
                        {
                            case enumVarAttribute.Value:
                                {
                                    // The value is read as a number: 0 hides the curve and any
                                    // other value shows it, but only exactly 1 resets the
                                    // throttle.
                                    int visible = ToolFunctions.ToInt(item.Value);
                                    this.SetSeriesVisible(CCURVE_DISTANCE, visible != 0);
                                    // Fitting the Y axis to the stored points when shown lets a
                                    // curve that was hidden appear fully scaled.
                                    this.UpdateYAxis(CCURVE_DISTANCE);
                                    // Turning a curve on resets the throttle so the next sample is
                                    // plotted at once.
                                    if (visible == 1)
                                    {
                                        this.m_LastUpdate = DateTime.MinValue;
                                    }
                                    break;
                                }
                            case enumVarAttribute.Label:
                                {
                                    this.SetAxisLabel(CCURVE_DISTANCE, item.Label);
                                    break;
                                }
                        }
                    }
                    else if (item.VariableName == SELBERO.PF.MWD25M.Dtm.VAR.VarTrendVelocity.ToString())
                    {
                        switch (attribute)
                        {
                            case enumVarAttribute.Value:
                                {
                                    int visible = ToolFunctions.ToInt(item.Value);
                                    this.SetSeriesVisible(CCURVE_VELOCITY, visible != 0);
                                    this.UpdateYAxis(CCURVE_VELOCITY);
                                    if (visible == 1)
                                    {
                                        this.m_LastUpdate = DateTime.MinValue;
                                    }
                                    break;
                                }
                            case enumVarAttribute.Label:
                                {
                                    this.SetAxisLabel(CCURVE_VELOCITY, item.Label);
                                    break;
                                }
                        }
                    }
                    else if (item.VariableName == SELBERO.PF.MWD25M.Dtm.VAR.VarTrendSignalQuality.ToString())
                    {
                        switch (attribute)
                        {
                            case enumVarAttribute.Value:
                                {
                                    int visible = ToolFunctions.ToInt(item.Value);
                                    this.SetSeriesVisible(CCURVE_SIGNALQUALITY, visible != 0);
                                    this.UpdateYAxis(CCURVE_SIGNALQUALITY);
                                    if (visible == 1)
                                    {
                                        this.m_LastUpdate = DateTime.MinValue;
                                    }
                                    break;
                                }
                            case enumVarAttribute.Label:
                                {
                                    this.SetAxisLabel(CCURVE_SIGNALQUALITY, item.Label);
                                    break;
                                }
                            case enumVarAttribute.EnumItemList:
                                {
                                    this.SetAxisValues(CCURVE_SIGNALQUALITY, item.EnumItemList);
                                    break;
                                }
                        }
                    }
                    else if (item.VariableName == SELBERO.PF.MWD25M.Dtm.VAR.VarTrendCycleTime.ToString())
                    {
                        // Maps the cycle-time enum index to a sampling interval in ms; unknown
                        // indexes give 0, which lets every sample through.
                        switch (ToolFunctions.ToInt(item.Value))
                        {
                            case 0:
                                this.m_TimeIntervall = 100;
                                break;

                            case 1:
                                this.m_TimeIntervall = 250;
                                break;

                            case 2:
                                this.m_TimeIntervall = 500;
                                break;

                            case 3:
                                this.m_TimeIntervall = 1000;
                                break;

                            case 4:
                                this.m_TimeIntervall = 10000;
                                break;

                            case 5:
                                this.m_TimeIntervall = 20000;
                                break;

                            case 6:
                                this.m_TimeIntervall = 60000;
                                break;

                            case 7:
                                this.m_TimeIntervall = 600000;
                                break;

                            case 8:
                                this.m_TimeIntervall = 1800000;
                                break;

                            case 9:
                                this.m_TimeIntervall = 3200000;
                                break;

                            default:
                                this.m_TimeIntervall = 0;
                                break;
                        }
                        this.m_LastUpdate = DateTime.MinValue;
                    }
                    else if (item.VariableName == SELBERO.PF.MWD25M.Dtm.VAR.VarTrendData.ToString())
                    {
                        // Each value is a single line in the "time|distance|velocity|quality"
                        // format parsed by AddDataToTrend.
                        string trendData = item.Value.ToString();
                        // A new live sample after a loaded file first wipes the file data, so live
                        // and file points are never mixed.
                        if (this.m_DataFromFile)
                        {
                            this.m_DataFromFile = false;
                            this.ClearTrend();
                        }
                        // The same string delivered twice is added only once.
                        if (trendData != this.m_LastTrendData)
                        {
                            this.m_LastTrendData = trendData;
                            this.AddDataToTrend(trendData, false);
                        }
                    }
                    else if (item.VariableName == SELBERO.PF.MWD25M.Dtm.VAR.VarTrendDataLoad.ToString())
                    {
                        // An empty value is the cleared state written below, so it is skipped and
                        // does not clear the chart.
                        string loadData = item.Value.ToString();
                        if (loadData != "")
                        {
                            // The load variable is cleared right away so the same file content is
                            // not loaded again on the next update.
                            base.WriteVariable(enumDataset.Others,  SELBERO.PF.MWD25M.Dtm.VAR.VarTrendDataLoad.ToString(), "");
                            // Each line is handled like a live sample but without the throttle;
                            // invalid or empty lines are skipped.
                            string[] lines = loadData.Split(new char[] { '\n' });
                            DateTime timestamp = DateTime.MinValue;
                            DateTime firstTime = DateTime.MinValue;
                            DateTime lastTime = DateTime.MinValue;
                            // Setting this before loading marks the chart as file content; the
                            // next live sample clears it.
                            this.m_DataFromFile = true;
                            // ClearTrend also empties m_TrendList, so a save after loading writes
                            // only the file's valid lines.
                            this.ClearTrend();
                            foreach (string line in lines)
                            {
                                // A valid timestamp counts towards the range even if its values
                                // failed to parse, and the first valid one in file order becomes
                                // the window start.
                                if ((timestamp = this.AddDataToTrend(line, true)) != DateTime.MinValue)
                                {
                                    if (firstTime == DateTime.MinValue)
                                    {
                                        firstTime = timestamp;
                                    }
                                    lastTime = timestamp;
                                }
                            }
                            // After loading, all three X axes are fitted exactly to the first and
                            // last valid timestamps in the file.
                            if ((firstTime != DateTime.MinValue) && (lastTime != DateTime.MinValue))
                            {
                                DevExpress.XtraCharts.SwiftPlotDiagramAxisXBase axisX = ((DevExpress.XtraCharts.SwiftPlotSeriesViewBase)this.chartData.Series[CCURVE_DISTANCE].View).AxisX;
                                axisX.Range.SetMinMaxValues(firstTime, lastTime);
                                axisX.Range.ScrollingRange.SetMinMaxValues(firstTime, lastTime);
                                DevExpress.XtraCharts.SwiftPlotDiagramAxisXBase velocityAxisX = ((DevExpress.XtraCharts.SwiftPlotSeriesViewBase)this.chartData.Series[CCURVE_VELOCITY].View).AxisX;
                                velocityAxisX.Range.SetMinMaxValues(firstTime, lastTime);
                                velocityAxisX.Range.ScrollingRange.SetMinMaxValues(firstTime, lastTime);
                                DevExpress.XtraCharts.SwiftPlotDiagramAxisXBase qualityAxisX = ((DevExpress.XtraCharts.SwiftPlotSeriesViewBase)this.chartData.Series[CCURVE_SIGNALQUALITY].View).AxisX;
                                qualityAxisX.Range.SetMinMaxValues(firstTime, lastTime);
                                qualityAxisX.Range.ScrollingRange.SetMinMaxValues(firstTime, lastTime);
                            }
                        }
                    }
                    else if (item.VariableName == SELBERO.PF.MWD25M.Dtm.VAR.VarTrendMax.ToString() && this.m_MeasurementMaxDistance == 0)
                    {
                        int nMax = ToolFunctions.ToInt(item.Value);
                        // Zero or negative values are ignored and the field stays 0, so a later
                        // positive value can still set it.
                        if (nMax > 0)
                        {
                            this.m_MeasurementMaxDistance = nMax;
                            int axisMax = this.m_MeasurementMaxDistance;
                            // With distance data already present, the axis uses the same rounding
                            // as during plotting, capped by the new maximum.
                            if (this.m_MaxDistanceValue > 0.0)
                            {
                                // Example: range 1500 and a peak of 1234 give a rounded 2000,
                                // which is then capped to 1500.
                                axisMax = ((int)((this.m_MaxDistanceValue + 1000.0) / 500.0)) * 500;
                                if ((this.m_MeasurementMaxDistance > 0) && (axisMax > this.m_MeasurementMaxDistance))
                                {
                                    axisMax = this.m_MeasurementMaxDistance;
                                }
                            }
                            ((DevExpress.XtraCharts.SwiftPlotSeriesViewBase)this.chartData.Series[CCURVE_DISTANCE].View).AxisY.Range.MaxValue = (double)axisMax;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Manual zoom or scroll turns off follow mode so the view is not moved back.
        /// </summary>
        private void chartData_Zoom(object sender, ChartZoomEventArgs e)
        {
            // Unchecking also goes through the checkbox's variable binding, which writes the new
            // follow-mode state at once.
            this.chkFollowMode.Checked = false;
        }

        private void chartData_Scroll(object sender, ChartScrollEventArgs e)
        {
            this.chkFollowMode.Checked = false;
        }

        /// <summary>
        /// An empty trend list writes an empty string.
        /// </summary>
        private void btSave_Click(object sender, EventArgs e)
        {
            // Lines are joined with '\n', the same separator used when a trend is loaded.
            StringBuilder builder = new StringBuilder();
            foreach (string str in this.m_TrendList)
            {
                if (builder.Length > 0)
                {
                    builder.Append("\n");
                }
                builder.Append(str);
            }
            // The joined text is written under the live trend variable name via the display
            // manager's write menu.
            base.WriteVariable(enumDataset.Others, base.DisplayManager.WriteMenuName,  SELBERO.PF.MWD25M.Dtm.VAR.VarTrendData.ToString(), builder.ToString());
        }

        /// <summary>
        /// Clears points and the save list; the throttle reference and last live string stay as
        /// they were.
        /// </summary>
        private void btDelete_Click(object sender, System.EventArgs e)
        {
            this.ClearTrend();
        }

        /// <summary>
        /// Blinking of the stop button runs only while it is visible and always starts on the
        /// coloured image.
        /// </summary>
        private void btLoggingStop_VisibleChanged(object sender, EventArgs e)
        {
            // Every visibility change, showing or hiding, resets the button to the coloured image
            // so it never stays grey.
            this.btLoggingStop.Image = Resources.Stop;
            this.m_LoggingStopHiglight = true;
            this.timerLoggingStop.Enabled = this.btLoggingStop.Visible;
        }       

        /// <summary>
        /// Hides the logging hint once and stops itself, so the hint is shown for one timer
        /// interval after the timer is enabled.
        /// </summary>
        private void timerHintUnload_Tick(object sender, EventArgs e)
        {
            try
            {
                this.timerHintUnload.Enabled = false;
                this.lblLoggingActiveHint.Visible = false;
            }
            catch
            {
            }
        }
      
        /// <summary>
        /// Toggles between the two stop images each tick, giving a blink while logging is active.
        /// </summary>
        private void timerLoggingStop_Tick(object sender, EventArgs e)
        {
            // With a 1000 ms tick each image stays for one second, giving a two second blink
            // cycle.
            this.m_LoggingStopHiglight = !this.m_LoggingStopHiglight;
            if (this.m_LoggingStopHiglight == true)
            {
                this.btLoggingStop.Image = Resources.Stop;
            }
            else
            {
                this.btLoggingStop.Image = Resources.StopGray;
            }

        }
    }
}
