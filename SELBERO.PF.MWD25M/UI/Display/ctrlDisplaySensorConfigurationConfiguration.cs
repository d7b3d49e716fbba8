/*
 * Builds a display panel holding one combo-box control for the LED configuration variable, and
 * passes the display's name, taken from the VAR enum, to the base display control. The constructor
 * first runs InitializeComponent, which creates and lays out the child control. It then sets the
 * help page path and binds the child to its variable by name; this binding must come after
 * InitializeComponent, because the field is null until then. Dispose releases the designer
 * container before handing off to the base class.
 */
using System.Drawing;
using System.Windows.Forms;
using GenericControl = SELBERO.BaseUI.GenericControl;
using SELBERO.PF.MWD25M.Dtm;
using SELBERO.PF.MWD25M.UI.Controls;
using System.Runtime.InteropServices;

namespace SELBERO.PF.MWD25M.UI.Display
{
    //##############################################################################
    /// <summary>
    /// Description of SensorConfigurationConfiguration.
    /// </summary>
    //##############################################################################
    [ComVisible(false)]
    public class ctrlDisplaySensorConfigurationConfiguration : BaseUi.UI.Display.ctrlBaseDisplayControl
    {
        #region Member variables ...............................................................

        /// <summary>Required designer variable</summary>
        private System.ComponentModel.Container components = null;

        /// <summary>Control for the LED configuration variable</summary>
        private ctrlDTMVariableControl ctrlVarLEDConfiguration;

        private int m_BeamWidthId;

        #endregion .............................................................. Member variables


        #region Constructor / Destructor .......................................................


        //==========================================================================
        /// <summary>
        /// Initializes a new instance of the SensorConfigurationConfiguration class.
        /// </summary>
        //==========================================================================
        public ctrlDisplaySensorConfigurationConfiguration()
            : base(VAR.DisplaySensorConfigurationConfiguration.ToString())
        {
            // Creates ctrlVarLEDConfiguration and adds it to Controls; every later line in the
            // constructor dereferences that field, so this call has to stay first.
            InitializeComponent();

            // The backslash is escaped, so the stored help path is
            // html\SensorConfigurationConfiguration.html.
            HelpContextId = "html\\SensorConfigurationConfiguration.html";

            // Binds the combo box to its variable through the enum member's name, since ToString
            // on an enum value yields that name. The designer code sets only appearance and
            // Immediate write mode and never sets VariableName.
            ctrlVarLEDConfiguration.VariableName = VAR.VarLEDConfiguration.ToString();
        }

        //==========================================================================
        /// <summary>
        /// Cleans up all resources being used.
        /// </summary>
        //==========================================================================
        protected override void Dispose(bool disposing)
        {
            // components is null unless designer code assigns it, hence the check; managed cleanup
            // runs only when disposing is true.
            if (disposing)
                if (components != null)
                    components.Dispose();

            // Reached on both paths, so the base class always gets its own cleanup.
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
            this.ctrlVarLEDConfiguration = new ctrlDTMVariableControl();
            this.SuspendLayout();
            // 
            // ctrlVarLEDConfiguration
            // 
            this.ctrlVarLEDConfiguration.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ctrlVarLEDConfiguration.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarLEDConfiguration.LabelWidth = 220;
            this.ctrlVarLEDConfiguration.Location = new Point(3, 7);
            this.ctrlVarLEDConfiguration.Name = "ctrlVarLEDConfiguration";
            this.ctrlVarLEDConfiguration.ShowEnumItems = GenericControl.enumSDKShowEnumItems.ShowAll;
            this.ctrlVarLEDConfiguration.ShowToBeWrittenState = false;
            this.ctrlVarLEDConfiguration.Size = new Size(335, 26);
            this.ctrlVarLEDConfiguration.StatusVisible = GenericControl.enumStatusVisibilty.Hidden;
            this.ctrlVarLEDConfiguration.TabIndex = 0;
            this.ctrlVarLEDConfiguration.Text = "#LEDConfiguration#";
            this.ctrlVarLEDConfiguration.UnitsValue = "#ms#";
            this.ctrlVarLEDConfiguration.VariableControlType = GenericControl.enumVariableControlType.ComboBox;
            this.ctrlVarLEDConfiguration.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Immediate;
            // 
            // ctrlDisplaySensorConfigurationConfiguration
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScroll = true;
            this.Controls.Add(this.ctrlVarLEDConfiguration);
            this.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "ctrlDisplaySensorConfigurationConfiguration";
            this.Size = new Size(349, 44);
            this.Controls.SetChildIndex(this.ctrlVarLEDConfiguration, 0);
            this.ResumeLayout(false);
        }

        #endregion ................................................................ Component Designer generated code
    }
}
