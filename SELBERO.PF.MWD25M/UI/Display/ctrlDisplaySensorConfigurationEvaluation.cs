/*
 * Builds a display panel of eight DTM variable controls for measurement, filter and suppression
 * settings, and passes its display name from the VAR enum to the base display control.
 * InitializeComponent creates the controls and places them in two columns, at x 3 and x 428, on
 * rows at y 9, 41, 105, 152 and 209. Three of them are combo boxes; the other five are text boxes
 * limited to 8 characters, with units shown. The constructor then sets the help page and binds
 * each control to its variable by name, which must follow InitializeComponent because the fields
 * are null before it. All eight controls write their value immediately.
 */
using System.Drawing;
using System.Windows.Forms;
using BaseUi = SELBERO.PF.BaseUi;
using GenericControl = SELBERO.BaseUI.GenericControl;
using SELBERO.PF.MWD25M.Dtm;
using SELBERO.PF.MWD25M.UI.Controls;
using System.Runtime.InteropServices;

namespace SELBERO.PF.MWD25M.UI.Display
{
    //##############################################################################
    /// <summary>
    /// Description of SensorConfigurationEvaluation.
    /// </summary>
    //##############################################################################
    [ComVisible(false)]
    public class ctrlDisplaySensorConfigurationEvaluation : BaseUi.UI.Display.ctrlBaseDisplayControl
    {
        #region Member variables ...............................................................

        /// <summary>Required designer variable</summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Declaration order differs from tab order. TabIndex runs 0 to 6 across the mode, filter
        /// and suppression rows and jumps to 9 for the measurement rate at the bottom.
        /// </summary>
        private ctrlDTMVariableControl ctrlVarForegroundSuppression;
        private ctrlDTMVariableControl ctrlVarFilterMode;
        private ctrlDTMVariableControl ctrlVarMeasurementRate;
        private ctrlDTMVariableControl ctrlVarBackgroundSuppression;
        private ctrlDTMVariableControl ctrlVarFilterStrength;
        private ctrlDTMVariableControl ctrlVarMaxVelocitySuppression;
        private ctrlDTMVariableControl ctrlVarMinVelocitySuppression;
        private ctrlDTMVariableControl ctrlVarMeasurementMode;

        #endregion .............................................................. Member variables


        #region Constructor / Destructor .......................................................


        //==========================================================================
        /// <summary>
        /// Initializes a new instance of the SensorConfigurationEvaluation class.
        /// </summary>
        //==========================================================================
        public ctrlDisplaySensorConfigurationEvaluation()
            : base(VAR.DisplaySensorConfigurationEvaluation.ToString())
        {
            // Must run first, since it creates the eight controls that the following lines
            // dereference.
            InitializeComponent();

            // The escaped backslash stores the help path as
            // html\SensorConfigurationEvaluation.html.
            HelpContextId = "html\\SensorConfigurationEvaluation.html";

            // Binds the three combo boxes (measurement mode, filter mode, filter strength) to
            // their variables by enum member name.
            ctrlVarMeasurementMode.VariableName = VAR.VarMeasurementMode.ToString();
            ctrlVarFilterMode.VariableName = VAR.VarFilterMode.ToString();
            ctrlVarFilterStrength.VariableName = VAR.VarFilterStrength.ToString();

            // Binds the five text-box controls; each name comes from a VAR member, so renaming
            // that member changes the variable the control binds to.
            ctrlVarForegroundSuppression.VariableName = VAR.VarForegroundSuppression.ToString();
            ctrlVarBackgroundSuppression.VariableName = VAR.VarBackgroundSuppression.ToString();
            ctrlVarMinVelocitySuppression.VariableName = VAR.VarMinVelocitySuppression.ToString();
            ctrlVarMaxVelocitySuppression.VariableName = VAR.VarMaxVelocitySuppression.ToString();
            ctrlVarMeasurementRate.VariableName = VAR.VarMeasurementRate.ToString();
        }

        //==========================================================================
        /// <summary>
        /// Cleans up all resources being used.
        /// </summary>
        //==========================================================================
        protected override void Dispose(bool disposing)
        {
            // components is null unless designer code assigns it, so it is checked before
            // disposal, and this happens only when disposing is true.
            if (disposing)
                if (components != null)
                    components.Dispose();

            // Always called, so the base class performs its cleanup whether or not disposing is
            // true.
            base.Dispose(disposing);
        }

        #endregion ................................................................ Constructor / Destructor


        #region Component Designer generated code .............................................

        //==========================================================================
        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        //==========================================================================
        private void InitializeComponent()
        {
            this.ctrlVarMeasurementMode = new ctrlDTMVariableControl();
            this.ctrlVarForegroundSuppression = new ctrlDTMVariableControl();
            this.ctrlVarFilterMode = new ctrlDTMVariableControl();
            this.ctrlVarMeasurementRate = new ctrlDTMVariableControl();
            this.ctrlVarBackgroundSuppression = new ctrlDTMVariableControl();
            this.ctrlVarFilterStrength = new ctrlDTMVariableControl();
            this.ctrlVarMaxVelocitySuppression = new ctrlDTMVariableControl();
            this.ctrlVarMinVelocitySuppression = new ctrlDTMVariableControl();
            this.SuspendLayout();
            // 
            // ctrlVarMeasurementMode
            // 
            this.ctrlVarMeasurementMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ctrlVarMeasurementMode.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarMeasurementMode.LabelWidth = 220;
            this.ctrlVarMeasurementMode.Location = new Point(3, 9);
            this.ctrlVarMeasurementMode.Name = "ctrlVarMeasurementMode";
            this.ctrlVarMeasurementMode.ShowEnumItems = GenericControl.enumSDKShowEnumItems.ShowAll;
            this.ctrlVarMeasurementMode.ShowToBeWrittenState = false;
            this.ctrlVarMeasurementMode.Size = new Size(419, 26);
            this.ctrlVarMeasurementMode.StatusVisible = GenericControl.enumStatusVisibilty.Hidden;
            this.ctrlVarMeasurementMode.TabIndex = 0;
            this.ctrlVarMeasurementMode.Text = "#MeasurementMode#";
            this.ctrlVarMeasurementMode.VariableControlType = GenericControl.enumVariableControlType.ComboBox;
            this.ctrlVarMeasurementMode.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
            // 
            // ctrlVarForegroundSuppression
            // 
            this.ctrlVarForegroundSuppression.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ctrlVarForegroundSuppression.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarForegroundSuppression.LabelWidth = 220;
            this.ctrlVarForegroundSuppression.Location = new Point(3, 105);
            this.ctrlVarForegroundSuppression.MaxLength = 8;
            this.ctrlVarForegroundSuppression.Name = "ctrlVarForegroundSuppression";
            this.ctrlVarForegroundSuppression.ShowEnumItems = GenericControl.enumSDKShowEnumItems.ShowAll;
            this.ctrlVarForegroundSuppression.ShowToBeWrittenState = false;
            this.ctrlVarForegroundSuppression.Size = new Size(354, 26);
            this.ctrlVarForegroundSuppression.StatusVisible = GenericControl.enumStatusVisibilty.Hidden;
            this.ctrlVarForegroundSuppression.TabIndex = 3;
            this.ctrlVarForegroundSuppression.Text = "#ForegroundSuppression#";
            this.ctrlVarForegroundSuppression.UnitsVisible = true;
            this.ctrlVarForegroundSuppression.VariableControlType = GenericControl.enumVariableControlType.TextBox;
            this.ctrlVarForegroundSuppression.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
            // 
            // ctrlVarFilterMode
            // 
            this.ctrlVarFilterMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ctrlVarFilterMode.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarFilterMode.LabelWidth = 220;
            this.ctrlVarFilterMode.Location = new Point(3, 41);
            this.ctrlVarFilterMode.Name = "ctrlVarFilterMode";
            this.ctrlVarFilterMode.ShowEnumItems = GenericControl.enumSDKShowEnumItems.ShowAll;
            this.ctrlVarFilterMode.ShowToBeWrittenState = false;
            this.ctrlVarFilterMode.Size = new Size(419, 26);
            this.ctrlVarFilterMode.StatusVisible = GenericControl.enumStatusVisibilty.Hidden;
            this.ctrlVarFilterMode.TabIndex = 1;
            this.ctrlVarFilterMode.Text = "#FilterMode#";
            this.ctrlVarFilterMode.VariableControlType = GenericControl.enumVariableControlType.ComboBox;
            this.ctrlVarFilterMode.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
            // 
            // ctrlVarMeasurementRate
            // 
            this.ctrlVarMeasurementRate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ctrlVarMeasurementRate.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarMeasurementRate.LabelWidth = 220;
            this.ctrlVarMeasurementRate.Location = new Point(3, 209);
            this.ctrlVarMeasurementRate.MaxLength = 8;
            this.ctrlVarMeasurementRate.Name = "ctrlVarMeasurementRate";
            this.ctrlVarMeasurementRate.ShowEnumItems = GenericControl.enumSDKShowEnumItems.ShowAll;
            this.ctrlVarMeasurementRate.ShowToBeWrittenState = false;
            this.ctrlVarMeasurementRate.Size = new Size(354, 26);
            this.ctrlVarMeasurementRate.StatusVisible = GenericControl.enumStatusVisibilty.Hidden;
            this.ctrlVarMeasurementRate.TabIndex = 9;
            this.ctrlVarMeasurementRate.Text = "#MeasurementRate#";
            this.ctrlVarMeasurementRate.UnitsVisible = true;
            this.ctrlVarMeasurementRate.VariableControlType = GenericControl.enumVariableControlType.TextBox;
            this.ctrlVarMeasurementRate.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
            // 
            // ctrlVarBackgroundSuppression
            // 
            this.ctrlVarBackgroundSuppression.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ctrlVarBackgroundSuppression.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarBackgroundSuppression.LabelWidth = 220;
            this.ctrlVarBackgroundSuppression.Location = new Point(428, 105);
            this.ctrlVarBackgroundSuppression.MaxLength = 8;
            this.ctrlVarBackgroundSuppression.Name = "ctrlVarBackgroundSuppression";
            this.ctrlVarBackgroundSuppression.ShowEnumItems = GenericControl.enumSDKShowEnumItems.ShowAll;
            this.ctrlVarBackgroundSuppression.ShowToBeWrittenState = false;
            this.ctrlVarBackgroundSuppression.Size = new Size(350, 26);
            this.ctrlVarBackgroundSuppression.StatusVisible = GenericControl.enumStatusVisibilty.Hidden;
            this.ctrlVarBackgroundSuppression.TabIndex = 4;
            this.ctrlVarBackgroundSuppression.Text = "#BackgroundSuppression#";
            this.ctrlVarBackgroundSuppression.UnitsVisible = true;
            this.ctrlVarBackgroundSuppression.VariableControlType = GenericControl.enumVariableControlType.TextBox;
            this.ctrlVarBackgroundSuppression.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
            // 
            // ctrlVarFilterStrength
            // 
            this.ctrlVarFilterStrength.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ctrlVarFilterStrength.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarFilterStrength.LabelWidth = 220;
            this.ctrlVarFilterStrength.Location = new Point(428, 41);
            this.ctrlVarFilterStrength.Name = "ctrlVarFilterStrength";
            this.ctrlVarFilterStrength.ShowEnumItems = GenericControl.enumSDKShowEnumItems.ShowAll;
            this.ctrlVarFilterStrength.ShowToBeWrittenState = false;
            this.ctrlVarFilterStrength.Size = new Size(350, 26);
            this.ctrlVarFilterStrength.StatusVisible = GenericControl.enumStatusVisibilty.Hidden;
            this.ctrlVarFilterStrength.TabIndex = 2;
            this.ctrlVarFilterStrength.Text = "#FilterStrength#";
            this.ctrlVarFilterStrength.VariableControlType = GenericControl.enumVariableControlType.ComboBox;
            this.ctrlVarFilterStrength.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
            // 
            // ctrlVarMaxVelocitySuppression
            // 
            this.ctrlVarMaxVelocitySuppression.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ctrlVarMaxVelocitySuppression.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarMaxVelocitySuppression.LabelWidth = 220;
            this.ctrlVarMaxVelocitySuppression.Location = new Point(428, 152);
            this.ctrlVarMaxVelocitySuppression.MaxLength = 8;
            this.ctrlVarMaxVelocitySuppression.Name = "ctrlVarMaxVelocitySuppression";
            this.ctrlVarMaxVelocitySuppression.ShowEnumItems = GenericControl.enumSDKShowEnumItems.ShowAll;
            this.ctrlVarMaxVelocitySuppression.ShowToBeWrittenState = false;
            this.ctrlVarMaxVelocitySuppression.Size = new Size(350, 40);
            this.ctrlVarMaxVelocitySuppression.StatusVisible = GenericControl.enumStatusVisibilty.Hidden;
            this.ctrlVarMaxVelocitySuppression.TabIndex = 6;
            this.ctrlVarMaxVelocitySuppression.Text = "#MaxVelocitySuppression#";
            this.ctrlVarMaxVelocitySuppression.UnitsVisible = true;
            this.ctrlVarMaxVelocitySuppression.VariableControlType = GenericControl.enumVariableControlType.TextBox;
            this.ctrlVarMaxVelocitySuppression.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
            // 
            // ctrlVarMinVelocitySuppression
            // 
            this.ctrlVarMinVelocitySuppression.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ctrlVarMinVelocitySuppression.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarMinVelocitySuppression.LabelWidth = 220;
            this.ctrlVarMinVelocitySuppression.Location = new Point(3, 152);
            this.ctrlVarMinVelocitySuppression.MaxLength = 8;
            this.ctrlVarMinVelocitySuppression.Name = "ctrlVarMinVelocitySuppression";
            this.ctrlVarMinVelocitySuppression.ShowEnumItems = GenericControl.enumSDKShowEnumItems.ShowAll;
            this.ctrlVarMinVelocitySuppression.ShowToBeWrittenState = false;
            this.ctrlVarMinVelocitySuppression.Size = new Size(354, 40);
            this.ctrlVarMinVelocitySuppression.StatusVisible = GenericControl.enumStatusVisibilty.Hidden;
            this.ctrlVarMinVelocitySuppression.TabIndex = 5;
            this.ctrlVarMinVelocitySuppression.Text = "#MinVelocitySuppression#";
            this.ctrlVarMinVelocitySuppression.UnitsVisible = true;
            this.ctrlVarMinVelocitySuppression.VariableControlType = GenericControl.enumVariableControlType.TextBox;
            this.ctrlVarMinVelocitySuppression.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
            // 
            // ctrlDisplaySensorConfigurationEvaluation
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScroll = true;
            this.Controls.Add(this.ctrlVarMaxVelocitySuppression);
            this.Controls.Add(this.ctrlVarMinVelocitySuppression);
            this.Controls.Add(this.ctrlVarFilterStrength);
            this.Controls.Add(this.ctrlVarBackgroundSuppression);
            this.Controls.Add(this.ctrlVarMeasurementRate);
            this.Controls.Add(this.ctrlVarForegroundSuppression);
            this.Controls.Add(this.ctrlVarMeasurementMode);
            this.Controls.Add(this.ctrlVarFilterMode);
            this.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "ctrlDisplaySensorConfigurationEvaluation";
            this.Size = new Size(781, 245);
            this.Controls.SetChildIndex(this.ctrlVarFilterMode, 0);
            this.Controls.SetChildIndex(this.ctrlVarMeasurementMode, 0);
            this.Controls.SetChildIndex(this.ctrlVarForegroundSuppression, 0);
            this.Controls.SetChildIndex(this.ctrlVarMeasurementRate, 0);
            this.Controls.SetChildIndex(this.ctrlVarBackgroundSuppression, 0);
            this.Controls.SetChildIndex(this.ctrlVarFilterStrength, 0);
            this.Controls.SetChildIndex(this.ctrlVarMinVelocitySuppression, 0);
            this.Controls.SetChildIndex(this.ctrlVarMaxVelocitySuppression, 0);
            this.ResumeLayout(false);
        }

        #endregion ................................................................ Component Designer generated code
    }
}
