/*
 * Builds a read-only page that shows CANopen identity values and communication parameters, each in
 * a variable control bound by name to a VAR member. The base class receives the page's own
 * variable name, InitializeComponent creates and lays out the child controls, and the constructor
 * then sets each control's VariableName and the heading colors. Every variable control starts
 * hidden, with a READONLY dataset and no status or to-be-written marker.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SELBERO.BaseUI;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.MWD25M.Dtm;
using SELBERO.PF.MWD25M.UI.Controls;

namespace SELBERO.PF.MWD25M.UI.Display
{
    /// <summary>
    /// ComVisible(false) keeps this type hidden from COM even if its assembly is exposed to COM.
    /// </summary>
    [ComVisible(false)]
    public class ctrlDisplayInformationCANOpen : ctrlBaseDisplayControl
    {
        private System.ComponentModel.Container components;
        private ctrlDTMVariableControl ctrlVarVendorID;
        /// <summary>
        /// Each hex control sits at x 355, to the right of its decimal partner at x 15 on the same
        /// row. It hides its own label, so one label serves both values.
        /// </summary>
        private ctrlDTMVariableControl ctrlVarVendorIDHex;
        private ctrlDTMVariableControl ctrlVarProductCode;
        private ctrlDTMVariableControl ctrlVarProductCodeHex;
        private ctrlDTMVariableControl ctrlVarRevisionNumber;
        private ctrlDTMVariableControl ctrlVarSerialNumber;
        private ctrlDTMVariableControl ctrlVarNodeId;
        /// <summary>
        /// This control has a bold label with help and sits at y 226, below the node ID at y 198.
        /// </summary>
        private ctrlDTMVariableControl ctrlVarBaudrate;
        private ctrlDTMVariableControl ctrlVarRevisionNumberHEX;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblLabelCANOpenIdentification;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblLabelCanCommunicationParameter;
        private ctrlDTMVariableControl ctrlVarSerialNumberHEX;
       
        /// <summary>
        /// The page binds to its own display variable by the enum member's name, so renaming that
        /// member changes the binding key.
        /// </summary>
        public ctrlDisplayInformationCANOpen() : base(VAR.DisplayInformationCANOpen.ToString())
        {
            // This must run before the assignments below, because the child controls stay null
            // until it creates them.
            InitializeComponent();

            // This is a relative help path; the doubled backslash is a single separator in the
            // resulting string.
            this.HelpContextId = "html\\InformationCANOpen.html";

            // Each control is bound through the string name of its VAR member. The hex controls
            // get their own variables, so the page does not convert decimal values to hex.
            lblLabelCANOpenIdentification.VariableName = VAR.LabelCANOpenIdentification.ToString();
            // Both headings use the same color constant, so changing it recolors both sections.
            lblLabelCANOpenIdentification.ForeColor = DtmConsts.CCOLOR_PFCOLOR;
            ctrlVarVendorID.VariableName = VAR.VarCANOpenVendorId.ToString();
            ctrlVarVendorIDHex.VariableName = VAR.VarCANOpenVendorIdHex.ToString();
            ctrlVarProductCode.VariableName = VAR.VarCANOpenProductCode.ToString();
            ctrlVarProductCodeHex.VariableName = VAR.VarCANOpenProductCodeHex.ToString();
            ctrlVarRevisionNumber.VariableName = VAR.VarCANOpenRevisionNumber.ToString();
            ctrlVarRevisionNumberHEX.VariableName = VAR.VarCANOpenRevisionNumberHex.ToString();
            ctrlVarSerialNumber.VariableName = VAR.VarCANOpenSerialNumber.ToString();
            ctrlVarSerialNumberHEX.VariableName = VAR.VarCANOpenSerialNumberHex.ToString();
             
            // This heading at y 169 starts the second section. The identification rows end at 150,
            // because the serial row starts at 124 and is 26 high.
            lblLabelCanCommunicationParameter.VariableName = VAR.LabelCANOpenCommunicationParameter.ToString();  
            lblLabelCanCommunicationParameter.ForeColor = DtmConsts.CCOLOR_PFCOLOR;
            ctrlVarNodeId.VariableName = VAR.VarNodeId.ToString();
        }


        protected override void Dispose( bool disposing )
        {
            // Only an explicit Dispose call passes true. A finalizer passes false, and then the
            // container is left alone.
            if( disposing )
            {
                // InitializeComponent never creates this container, so it can still be null here.
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            // The base dispose runs last, after this control has released its own resources.
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ctrlVarVendorID = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarVendorIDHex = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarProductCode = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarProductCodeHex = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarRevisionNumber = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarSerialNumber = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarNodeId = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarBaudrate = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarRevisionNumberHEX = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.ctrlVarSerialNumberHEX = new SELBERO.PF.MWD25M.UI.Controls.ctrlDTMVariableControl();
            this.lblLabelCANOpenIdentification = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblLabelCanCommunicationParameter = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.SuspendLayout();
            // 
            // ctrlVarVendorID
            // 
            this.ctrlVarVendorID.Dataset = SELBERO.BaseUI.enumDataset.READONLY;
            this.ctrlVarVendorID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlVarVendorID.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarVendorID.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ctrlVarVendorID.Location = new System.Drawing.Point(15, 32);
            this.ctrlVarVendorID.Name = "ctrlVarVendorID";
            this.ctrlVarVendorID.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.ENUM_DESCRIPTION_ONLY;
            this.ctrlVarVendorID.ShowToBeWrittenState = false;
            this.ctrlVarVendorID.Size = new System.Drawing.Size(334, 26);
            this.ctrlVarVendorID.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.STATUS_INVISIBLE;
            this.ctrlVarVendorID.TabIndex = 139;
            this.ctrlVarVendorID.Text = "#VendorId#";
            this.ctrlVarVendorID.UnitsVisible = true;
            this.ctrlVarVendorID.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.VCT_TEXTBOX;
            this.ctrlVarVendorID.Visible = false;
            this.ctrlVarVendorID.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.NORMAL;
            // 
            // ctrlVarVendorIDHex
            // 
            this.ctrlVarVendorIDHex.Dataset = SELBERO.BaseUI.enumDataset.READONLY;
            this.ctrlVarVendorIDHex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlVarVendorIDHex.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarVendorIDHex.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ctrlVarVendorIDHex.LabelVisible = false;
            this.ctrlVarVendorIDHex.Location = new System.Drawing.Point(355, 32);
            this.ctrlVarVendorIDHex.Name = "ctrlVarVendorIDHex";
            this.ctrlVarVendorIDHex.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.ENUM_DESCRIPTION_ONLY;
            this.ctrlVarVendorIDHex.ShowToBeWrittenState = false;
            this.ctrlVarVendorIDHex.Size = new System.Drawing.Size(147, 26);
            this.ctrlVarVendorIDHex.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.STATUS_INVISIBLE;
            this.ctrlVarVendorIDHex.TabIndex = 140;
            this.ctrlVarVendorIDHex.UnitsVisible = true;
            this.ctrlVarVendorIDHex.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.VCT_TEXTBOX;
            this.ctrlVarVendorIDHex.Visible = false;
            this.ctrlVarVendorIDHex.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.NORMAL;
            // 
            // ctrlVarProductCode
            // 
            this.ctrlVarProductCode.Dataset = SELBERO.BaseUI.enumDataset.READONLY;
            this.ctrlVarProductCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlVarProductCode.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarProductCode.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ctrlVarProductCode.Location = new System.Drawing.Point(15, 60);
            this.ctrlVarProductCode.Name = "ctrlVarProductCode";
            this.ctrlVarProductCode.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.ENUM_DESCRIPTION_ONLY;
            this.ctrlVarProductCode.ShowToBeWrittenState = false;
            this.ctrlVarProductCode.Size = new System.Drawing.Size(334, 26);
            this.ctrlVarProductCode.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.STATUS_INVISIBLE;
            this.ctrlVarProductCode.TabIndex = 141;
            this.ctrlVarProductCode.Text = "#ProductCode#";
            this.ctrlVarProductCode.UnitsVisible = true;
            this.ctrlVarProductCode.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.VCT_TEXTBOX;
            this.ctrlVarProductCode.Visible = false;
            this.ctrlVarProductCode.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.NORMAL;
            // 
            // ctrlVarProductCodeHex
            // 
            this.ctrlVarProductCodeHex.Dataset = SELBERO.BaseUI.enumDataset.READONLY;
            this.ctrlVarProductCodeHex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlVarProductCodeHex.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarProductCodeHex.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ctrlVarProductCodeHex.LabelVisible = false;
            this.ctrlVarProductCodeHex.Location = new System.Drawing.Point(355, 60);
            this.ctrlVarProductCodeHex.Name = "ctrlVarProductCodeHex";
            this.ctrlVarProductCodeHex.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.ENUM_DESCRIPTION_ONLY;
            this.ctrlVarProductCodeHex.ShowToBeWrittenState = false;
            this.ctrlVarProductCodeHex.Size = new System.Drawing.Size(147, 26);
            this.ctrlVarProductCodeHex.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.STATUS_INVISIBLE;
            this.ctrlVarProductCodeHex.TabIndex = 142;
            this.ctrlVarProductCodeHex.UnitsVisible = true;
            this.ctrlVarProductCodeHex.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.VCT_TEXTBOX;
            this.ctrlVarProductCodeHex.Visible = false;
            this.ctrlVarProductCodeHex.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.NORMAL;
            // 
            // ctrlVarRevisionNumber
            // 
            this.ctrlVarRevisionNumber.Dataset = SELBERO.BaseUI.enumDataset.READONLY;
            this.ctrlVarRevisionNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlVarRevisionNumber.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarRevisionNumber.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ctrlVarRevisionNumber.Location = new System.Drawing.Point(15, 92);
            this.ctrlVarRevisionNumber.Name = "ctrlVarRevisionNumber";
            this.ctrlVarRevisionNumber.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.ENUM_DESCRIPTION_ONLY;
            this.ctrlVarRevisionNumber.ShowToBeWrittenState = false;
            this.ctrlVarRevisionNumber.Size = new System.Drawing.Size(334, 26);
            this.ctrlVarRevisionNumber.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.STATUS_INVISIBLE;
            this.ctrlVarRevisionNumber.TabIndex = 144;
            this.ctrlVarRevisionNumber.Text = "#RevisionNumber#";
            this.ctrlVarRevisionNumber.UnitsVisible = true;
            this.ctrlVarRevisionNumber.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.VCT_TEXTBOX;
            this.ctrlVarRevisionNumber.Visible = false;
            this.ctrlVarRevisionNumber.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.NORMAL;
            // 
            // ctrlVarSerialNumber
            // 
            this.ctrlVarSerialNumber.Dataset = SELBERO.BaseUI.enumDataset.READONLY;
            this.ctrlVarSerialNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlVarSerialNumber.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarSerialNumber.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ctrlVarSerialNumber.Location = new System.Drawing.Point(15, 124);
            this.ctrlVarSerialNumber.Name = "ctrlVarSerialNumber";
            this.ctrlVarSerialNumber.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.ENUM_DESCRIPTION_ONLY;
            this.ctrlVarSerialNumber.ShowToBeWrittenState = false;
            this.ctrlVarSerialNumber.Size = new System.Drawing.Size(334, 26);
            this.ctrlVarSerialNumber.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.STATUS_INVISIBLE;
            this.ctrlVarSerialNumber.TabIndex = 145;
            this.ctrlVarSerialNumber.Text = "#SerialNumber#";
            this.ctrlVarSerialNumber.UnitsVisible = true;
            this.ctrlVarSerialNumber.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.VCT_TEXTBOX;
            this.ctrlVarSerialNumber.Visible = false;
            this.ctrlVarSerialNumber.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.NORMAL;
            // 
            // ctrlVarNodeId
            // 
            this.ctrlVarNodeId.Dataset = SELBERO.BaseUI.enumDataset.READONLY;
            this.ctrlVarNodeId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlVarNodeId.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarNodeId.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ctrlVarNodeId.Location = new System.Drawing.Point(15, 198);
            this.ctrlVarNodeId.Name = "ctrlVarNodeId";
            this.ctrlVarNodeId.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.ENUM_DESCRIPTION_ONLY;
            this.ctrlVarNodeId.ShowToBeWrittenState = false;
            this.ctrlVarNodeId.Size = new System.Drawing.Size(334, 26);
            this.ctrlVarNodeId.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.STATUS_INVISIBLE;
            this.ctrlVarNodeId.TabIndex = 146;
            this.ctrlVarNodeId.Text = "#NodeID#";
            this.ctrlVarNodeId.UnitsVisible = true;
            this.ctrlVarNodeId.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.VCT_TEXTBOX;
            this.ctrlVarNodeId.Visible = false;
            this.ctrlVarNodeId.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.NORMAL;
            // 
            // ctrlVarBaudrate
            // 
            this.ctrlVarBaudrate.Dataset = SELBERO.BaseUI.enumDataset.READONLY;
            this.ctrlVarBaudrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlVarBaudrate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarBaudrate.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ctrlVarBaudrate.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.LBT_BOLD_TEXT_WITH_HELP;
            this.ctrlVarBaudrate.Location = new System.Drawing.Point(15, 226);
            this.ctrlVarBaudrate.Name = "ctrlVarBaudrate";
            this.ctrlVarBaudrate.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.ENUM_DESCRIPTION_ONLY;
            this.ctrlVarBaudrate.ShowToBeWrittenState = false;
            this.ctrlVarBaudrate.Size = new System.Drawing.Size(334, 26);
            this.ctrlVarBaudrate.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.STATUS_INVISIBLE;
            this.ctrlVarBaudrate.TabIndex = 147;
            this.ctrlVarBaudrate.Text = "#Baudrate#";
            this.ctrlVarBaudrate.UnitsVisible = true;
            this.ctrlVarBaudrate.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.VCT_TEXTBOX;
            this.ctrlVarBaudrate.Visible = false;
            this.ctrlVarBaudrate.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.NORMAL;
          
            // 
            // ctrlVarRevisionNumberHEX
            // 
            this.ctrlVarRevisionNumberHEX.Dataset = SELBERO.BaseUI.enumDataset.READONLY;
            this.ctrlVarRevisionNumberHEX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlVarRevisionNumberHEX.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarRevisionNumberHEX.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ctrlVarRevisionNumberHEX.LabelVisible = false;
            this.ctrlVarRevisionNumberHEX.Location = new System.Drawing.Point(355, 92);
            this.ctrlVarRevisionNumberHEX.Name = "ctrlVarRevisionNumberHEX";
            this.ctrlVarRevisionNumberHEX.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.ENUM_DESCRIPTION_ONLY;
            this.ctrlVarRevisionNumberHEX.ShowToBeWrittenState = false;
            this.ctrlVarRevisionNumberHEX.Size = new System.Drawing.Size(147, 26);
            this.ctrlVarRevisionNumberHEX.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.STATUS_INVISIBLE;
            this.ctrlVarRevisionNumberHEX.TabIndex = 158;
            this.ctrlVarRevisionNumberHEX.UnitsVisible = true;
            this.ctrlVarRevisionNumberHEX.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.VCT_TEXTBOX;
            this.ctrlVarRevisionNumberHEX.Visible = false;
            this.ctrlVarRevisionNumberHEX.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.NORMAL;
            // 
            // ctrlVarSerialNumberHEX
            // 
            this.ctrlVarSerialNumberHEX.Dataset = SELBERO.BaseUI.enumDataset.READONLY;
            this.ctrlVarSerialNumberHEX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctrlVarSerialNumberHEX.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlVarSerialNumberHEX.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ctrlVarSerialNumberHEX.LabelVisible = false;
            this.ctrlVarSerialNumberHEX.Location = new System.Drawing.Point(355, 124);
            this.ctrlVarSerialNumberHEX.Name = "ctrlVarSerialNumberHEX";
            this.ctrlVarSerialNumberHEX.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.ENUM_DESCRIPTION_ONLY;
            this.ctrlVarSerialNumberHEX.ShowToBeWrittenState = false;
            this.ctrlVarSerialNumberHEX.Size = new System.Drawing.Size(147, 26);
            this.ctrlVarSerialNumberHEX.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.STATUS_INVISIBLE;
            this.ctrlVarSerialNumberHEX.TabIndex = 159;
            this.ctrlVarSerialNumberHEX.UnitsVisible = true;
            this.ctrlVarSerialNumberHEX.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.VCT_TEXTBOX;
            this.ctrlVarSerialNumberHEX.Visible = false;
            this.ctrlVarSerialNumberHEX.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.NORMAL;
            // 
            // lblLabelCANOpenIdentification
            // 
            this.lblLabelCANOpenIdentification.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLabelCANOpenIdentification.Location = new System.Drawing.Point(3, 3);
            this.lblLabelCANOpenIdentification.Name = "lblLabelCANOpenIdentification";
            this.lblLabelCANOpenIdentification.Size = new System.Drawing.Size(219, 26);
            this.lblLabelCANOpenIdentification.TabIndex = 160;
            this.lblLabelCANOpenIdentification.Text = "#LabelCANOpenIdentification#";
            this.lblLabelCANOpenIdentification.UseMnemonic = false;
            // 
            // lblLabelCanCommunicationParameter
            // 
            this.lblLabelCanCommunicationParameter.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLabelCanCommunicationParameter.Location = new System.Drawing.Point(3, 169);
            this.lblLabelCanCommunicationParameter.Name = "lblLabelCanCommunicationParameter";
            this.lblLabelCanCommunicationParameter.Size = new System.Drawing.Size(396, 26);
            this.lblLabelCanCommunicationParameter.TabIndex = 161;
            this.lblLabelCanCommunicationParameter.Text = "#LabelCanCommunicationParameter#";
            this.lblLabelCanCommunicationParameter.UseMnemonic = false;
            // 
            // ctrlDisplayInformationCANOpen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScroll = true;
            this.Controls.Add(this.lblLabelCanCommunicationParameter);
            this.Controls.Add(this.lblLabelCANOpenIdentification);
            this.Controls.Add(this.ctrlVarSerialNumberHEX);            
            this.Controls.Add(this.ctrlVarRevisionNumberHEX);      
            this.Controls.Add(this.ctrlVarBaudrate);
            this.Controls.Add(this.ctrlVarNodeId);
            this.Controls.Add(this.ctrlVarSerialNumber);
            this.Controls.Add(this.ctrlVarRevisionNumber);
            this.Controls.Add(this.ctrlVarProductCodeHex);
            this.Controls.Add(this.ctrlVarProductCode);
            this.Controls.Add(this.ctrlVarVendorIDHex);
            this.Controls.Add(this.ctrlVarVendorID);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ctrlDisplayInformationCANOpen";
            this.Size = new System.Drawing.Size(542, 261);
            this.Controls.SetChildIndex(this.ctrlVarVendorID, 0);
            this.Controls.SetChildIndex(this.ctrlVarVendorIDHex, 0);
            this.Controls.SetChildIndex(this.ctrlVarProductCode, 0);
            this.Controls.SetChildIndex(this.ctrlVarProductCodeHex, 0);
            this.Controls.SetChildIndex(this.ctrlVarRevisionNumber, 0);
            this.Controls.SetChildIndex(this.ctrlVarSerialNumber, 0);
            this.Controls.SetChildIndex(this.ctrlVarNodeId, 0);
            this.Controls.SetChildIndex(this.ctrlVarBaudrate, 0);
            this.Controls.SetChildIndex(this.ctrlVarRevisionNumberHEX, 0);
            this.Controls.SetChildIndex(this.ctrlVarSerialNumberHEX, 0);
            this.Controls.SetChildIndex(this.lblLabelCANOpenIdentification, 0);
            this.Controls.SetChildIndex(this.lblLabelCanCommunicationParameter, 0);
            this.ResumeLayout(false);
        }
        #endregion

    }
}
