/*
 * Builds a scrollable panel of labelled rows, each bound to a device variable. The constructor
 * runs InitializeComponent to create and place the rows, then binds each row to a variable name
 * taken from a VAR enum member. The identity rows use the Online dataset and are skipped by Tab.
 * The three tag rows take Tab indexes 0 to 2: function, location, then application. The hardware,
 * firmware, operating-hours and product-details rows are created hidden.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.MWD25M.Dtm;
using SELBERO.PF.MWD25M.UI.Controls;

namespace SELBERO.PF.MWD25M.UI.Display
{
  // ReSharper disable once InconsistentNaming
  [ComVisible(false)]
  public class ctrlDisplaySensorInformation : ctrlBaseDisplayControl
  {
    private System.ComponentModel.Container components;
    private ctrlDTMVariableControl ctrlVarDeviceName;
    private ctrlDTMVariableControl ctrlVarFamily;
    private ctrlDTMVariableControl ctrlVarOrderNumber;
    private ctrlDTMVariableControl ctrlVarSerialNumber;
    private ctrlDTMVariableControl ctrlVarTag;
    private ctrlDTMVariableControl ctrlVarFunctionTag;
    private ctrlDTMVariableControl ctrlVarApplicationTag;
    private BaseLabel lblGeneralInformation;
    private BaseLabel lblDetailInformation;
    private ctrlDTMVariableControl ctrlVarProductDetails;
    private ctrlDTMVariableControl ctrlVarOperationHours;
    private ctrlDTMVariableControl ctrlVarFirmwareRevision;
    private ctrlDTMVariableControl ctrlVarHardwareRevision;
    private ctrlDTMVariableControl ctrlVarVendor;

    /// <summary>
    /// The base constructor receives the enum member's name as a string, not its numeric value.
    /// </summary>
    public ctrlDisplaySensorInformation() : base(VAR.DisplaySensorInformation.ToString())
    {
      // This must run first, because the assignments below use fields that InitializeComponent
      // creates; otherwise they would throw NullReferenceException.
      InitializeComponent();
      HelpContextId = "html\\InformationSensor.html";

      // Generelle Informationen
      this.lblGeneralInformation.VariableName = VAR.LabelGeneralInformation.ToString();
      this.lblGeneralInformation.ForeColor = DtmConsts.CCOLOR_PFCOLOR;

      // Detailinformationen
      this.lblDetailInformation.VariableName = VAR.LabelDetailInformation.ToString();
      this.lblDetailInformation.ForeColor = DtmConsts.CCOLOR_PFCOLOR;

      // ToString yields the enum member name, so renaming a VAR member changes the variable name
      // each row binds to.
      this.ctrlVarVendor.VariableName = VAR.VarDeviceManufacturer.ToString();
      this.ctrlVarDeviceName.VariableName = VAR.VarDeviceName.ToString();
      this.ctrlVarFamily.VariableName = VAR.VarDeviceFamily.ToString();
      this.ctrlVarOrderNumber.VariableName = VAR.VarDevicePartNumber.ToString();
      this.ctrlVarSerialNumber.VariableName = VAR.VarDeviceSerial.ToString();
      this.ctrlVarTag.VariableName = VAR.VarLocationTag.ToString();
      // Only the three tag rows get a length cap, 32 characters each.
      this.ctrlVarTag.MaxLength = 32;
      this.ctrlVarFunctionTag.VariableName = VAR.VarFunctionTag.ToString();
      this.ctrlVarFunctionTag.MaxLength = 32;
      this.ctrlVarApplicationTag.VariableName = VAR.VarApplicationTag.ToString();
      this.ctrlVarApplicationTag.MaxLength = 32;
      this.ctrlVarHardwareRevision.VariableName = VAR.VarHardwareRevision.ToString();
      this.ctrlVarFirmwareRevision.VariableName = VAR.VarFirmwareRevision.ToString();
      this.ctrlVarProductDetails.VariableName = VAR.VarProductDetails.ToString();
      // Only this row also binds its label text to a variable name.
      this.ctrlVarProductDetails.LabelVariableName = VAR.LabelProductDetails.ToString();
      this.ctrlVarOperationHours.VariableName = VAR.VarOperationHours.ToString();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // The null check lets Dispose run whether or not components was ever assigned.
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.ctrlVarVendor = new ctrlDTMVariableControl();
      this.ctrlVarDeviceName = new ctrlDTMVariableControl();
      this.ctrlVarFamily = new ctrlDTMVariableControl();
      this.ctrlVarOrderNumber = new ctrlDTMVariableControl();
      this.ctrlVarSerialNumber = new ctrlDTMVariableControl();
      this.ctrlVarTag = new ctrlDTMVariableControl();
      this.ctrlVarFunctionTag = new ctrlDTMVariableControl();
      this.ctrlVarApplicationTag = new ctrlDTMVariableControl();
      this.lblGeneralInformation = new BaseLabel();
      this.lblDetailInformation = new BaseLabel();
      this.ctrlVarProductDetails = new ctrlDTMVariableControl();
      this.ctrlVarOperationHours = new ctrlDTMVariableControl();
      this.ctrlVarFirmwareRevision = new ctrlDTMVariableControl();
      this.ctrlVarHardwareRevision = new ctrlDTMVariableControl();
      this.SuspendLayout();
      // 
      // ctrlVarVendor
      // 
      this.ctrlVarVendor.Dataset = SELBERO.BaseUI.enumDataset.Online;
      this.ctrlVarVendor.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ctrlVarVendor.LabelWidth = 220;
      this.ctrlVarVendor.Location = new System.Drawing.Point(6, 29);
      this.ctrlVarVendor.Name = "ctrlVarVendor";
      this.ctrlVarVendor.ShowToBeWrittenState = false;
      this.ctrlVarVendor.Size = new System.Drawing.Size(472, 24);
      this.ctrlVarVendor.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.statusInvisible;
      this.ctrlVarVendor.TabIndex = 138;
      this.ctrlVarVendor.TabStop = false;
      this.ctrlVarVendor.Text = "#Vendor#";
      this.ctrlVarVendor.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.TextBox;
      this.ctrlVarVendor.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Unknown;
      // 
      // ctrlVarDeviceName
      // 
      this.ctrlVarDeviceName.Dataset = SELBERO.BaseUI.enumDataset.Online;
      this.ctrlVarDeviceName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ctrlVarDeviceName.LabelWidth = 220;
      this.ctrlVarDeviceName.Location = new System.Drawing.Point(6, 57);
      this.ctrlVarDeviceName.Name = "ctrlVarDeviceName";
      this.ctrlVarDeviceName.ShowToBeWrittenState = false;
      this.ctrlVarDeviceName.Size = new System.Drawing.Size(472, 24);
      this.ctrlVarDeviceName.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.statusInvisible;
      this.ctrlVarDeviceName.TabIndex = 139;
      this.ctrlVarDeviceName.TabStop = false;
      this.ctrlVarDeviceName.Text = "#DeviceName#";
      this.ctrlVarDeviceName.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.TextBox;
      this.ctrlVarDeviceName.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Unknown;
      // 
      // ctrlVarFamily
      // 
      this.ctrlVarFamily.Dataset = SELBERO.BaseUI.enumDataset.Online;
      this.ctrlVarFamily.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ctrlVarFamily.LabelWidth = 220;
      this.ctrlVarFamily.Location = new System.Drawing.Point(6, 85);
      this.ctrlVarFamily.Name = "ctrlVarFamily";
      this.ctrlVarFamily.ShowToBeWrittenState = false;
      this.ctrlVarFamily.Size = new System.Drawing.Size(472, 24);
      this.ctrlVarFamily.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.statusInvisible;
      this.ctrlVarFamily.TabIndex = 140;
      this.ctrlVarFamily.TabStop = false;
      this.ctrlVarFamily.Text = "#DeviceFamily#";
      this.ctrlVarFamily.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.TextBox;
      this.ctrlVarFamily.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Unknown;
      // 
      // ctrlVarOrderNumber
      // 
      this.ctrlVarOrderNumber.Dataset = SELBERO.BaseUI.enumDataset.Online;
      this.ctrlVarOrderNumber.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ctrlVarOrderNumber.LabelWidth = 220;
      this.ctrlVarOrderNumber.Location = new System.Drawing.Point(6, 113);
      this.ctrlVarOrderNumber.Name = "ctrlVarOrderNumber";
      this.ctrlVarOrderNumber.ShowToBeWrittenState = false;
      this.ctrlVarOrderNumber.Size = new System.Drawing.Size(472, 24);
      this.ctrlVarOrderNumber.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.statusInvisible;
      this.ctrlVarOrderNumber.TabIndex = 141;
      this.ctrlVarOrderNumber.TabStop = false;
      this.ctrlVarOrderNumber.Text = "#OrderNumber#";
      this.ctrlVarOrderNumber.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.TextBox;
      this.ctrlVarOrderNumber.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Unknown;
      // 
      // ctrlVarSerialNumber
      // 
      this.ctrlVarSerialNumber.Dataset = SELBERO.BaseUI.enumDataset.Online;
      this.ctrlVarSerialNumber.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ctrlVarSerialNumber.LabelWidth = 220;
      this.ctrlVarSerialNumber.Location = new System.Drawing.Point(6, 141);
      this.ctrlVarSerialNumber.Name = "ctrlVarSerialNumber";
      this.ctrlVarSerialNumber.ShowToBeWrittenState = false;
      this.ctrlVarSerialNumber.Size = new System.Drawing.Size(472, 24);
      this.ctrlVarSerialNumber.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.statusInvisible;
      this.ctrlVarSerialNumber.TabIndex = 142;
      this.ctrlVarSerialNumber.TabStop = false;
      this.ctrlVarSerialNumber.Text = "#SerialNumber#";
      this.ctrlVarSerialNumber.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.TextBox;
      this.ctrlVarSerialNumber.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Unknown;
      // 
      // ctrlVarTag
      // 
      this.ctrlVarTag.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ctrlVarTag.LabelWidth = 220;
      this.ctrlVarTag.Location = new System.Drawing.Point(6, 223);
      this.ctrlVarTag.Name = "ctrlVarTag";
      this.ctrlVarTag.ShowToBeWrittenState = false;
      this.ctrlVarTag.Size = new System.Drawing.Size(472, 24);
      this.ctrlVarTag.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.statusInvisible;
      this.ctrlVarTag.TabIndex = 1;
      this.ctrlVarTag.Text = "#LocationTag#";
      this.ctrlVarTag.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.TextBox;
      this.ctrlVarTag.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Unknown;
      // 
      // ctrlVarFunctionTag
      // 
      this.ctrlVarFunctionTag.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ctrlVarFunctionTag.LabelWidth = 220;
      this.ctrlVarFunctionTag.Location = new System.Drawing.Point(6, 193);
      this.ctrlVarFunctionTag.Name = "ctrlVarFunctionTag";
      this.ctrlVarFunctionTag.ShowToBeWrittenState = false;
      this.ctrlVarFunctionTag.Size = new System.Drawing.Size(472, 24);
      this.ctrlVarFunctionTag.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.statusInvisible;
      this.ctrlVarFunctionTag.TabIndex = 0;
      this.ctrlVarFunctionTag.Text = "#FunctionTag#";
      this.ctrlVarFunctionTag.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.TextBox;
      this.ctrlVarFunctionTag.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Unknown;
      // 
      // ctrlVarApplicationTag
      // 
      this.ctrlVarApplicationTag.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ctrlVarApplicationTag.LabelWidth = 220;
      this.ctrlVarApplicationTag.Location = new System.Drawing.Point(6, 253);
      this.ctrlVarApplicationTag.Name = "ctrlVarApplicationTag";
      this.ctrlVarApplicationTag.ShowToBeWrittenState = false;
      this.ctrlVarApplicationTag.Size = new System.Drawing.Size(472, 24);
      this.ctrlVarApplicationTag.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.statusInvisible;
      this.ctrlVarApplicationTag.TabIndex = 2;
      this.ctrlVarApplicationTag.Text = "#ApplicationTag#";
      this.ctrlVarApplicationTag.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.TextBox;
      this.ctrlVarApplicationTag.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Unknown;
      // 
      // lblGeneralInformation
      // 
      this.lblGeneralInformation.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblGeneralInformation.Location = new System.Drawing.Point(3, 0);
      this.lblGeneralInformation.Name = "lblGeneralInformation";
      this.lblGeneralInformation.Size = new System.Drawing.Size(192, 26);
      this.lblGeneralInformation.TabIndex = 148;
      this.lblGeneralInformation.Text = "#Allgemeine Informationen#";
      this.lblGeneralInformation.UseMnemonic = false;
      // 
      // lblDetailInformation
      // 
      this.lblDetailInformation.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblDetailInformation.Location = new System.Drawing.Point(3, 300);
      this.lblDetailInformation.Name = "lblDetailInformation";
      this.lblDetailInformation.Size = new System.Drawing.Size(192, 26);
      this.lblDetailInformation.TabIndex = 149;
      this.lblDetailInformation.Text = "#Detailinformationen#";
      this.lblDetailInformation.UseMnemonic = false;
      // 
      // ctrlVarProductDetails
      // 
      this.ctrlVarProductDetails.Dataset = SELBERO.BaseUI.enumDataset.Online;
      this.ctrlVarProductDetails.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ctrlVarProductDetails.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ctrlVarProductDetails.LabelBackColor = System.Drawing.Color.Transparent;
      this.ctrlVarProductDetails.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.Unknown;
      this.ctrlVarProductDetails.LabelWidth = 220;
      this.ctrlVarProductDetails.Location = new System.Drawing.Point(6, 393);
      this.ctrlVarProductDetails.Name = "ctrlVarProductDetails";
      this.ctrlVarProductDetails.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.Unknown;
      this.ctrlVarProductDetails.ShowToBeWrittenState = false;
      this.ctrlVarProductDetails.Size = new System.Drawing.Size(606, 26);
      this.ctrlVarProductDetails.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.statusInvisible;
      this.ctrlVarProductDetails.TabIndex = 171;
      this.ctrlVarProductDetails.Text = "#ProductDetails (web link)#";
      this.ctrlVarProductDetails.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.SDKWeblink;
      this.ctrlVarProductDetails.Visible = false;
      this.ctrlVarProductDetails.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Unknown;
      // 
      // ctrlVarOperationHours
      // 
      this.ctrlVarOperationHours.Dataset = SELBERO.BaseUI.enumDataset.Online;
      this.ctrlVarOperationHours.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ctrlVarOperationHours.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ctrlVarOperationHours.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.ctrlVarOperationHours.LabelWidth = 220;
      this.ctrlVarOperationHours.Location = new System.Drawing.Point(6, 427);
      this.ctrlVarOperationHours.Name = "ctrlVarOperationHours";
      this.ctrlVarOperationHours.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.Unknown;
      this.ctrlVarOperationHours.ShowToBeWrittenState = false;
      this.ctrlVarOperationHours.Size = new System.Drawing.Size(472, 26);
      this.ctrlVarOperationHours.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.statusInvisible;
      this.ctrlVarOperationHours.TabIndex = 170;
      this.ctrlVarOperationHours.Text = "#OperationHours#";
      this.ctrlVarOperationHours.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBox;
      this.ctrlVarOperationHours.Visible = false;
      this.ctrlVarOperationHours.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Unknown;
      // 
      // ctrlVarFirmwareRevision
      // 
      this.ctrlVarFirmwareRevision.Dataset = SELBERO.BaseUI.enumDataset.Online;
      this.ctrlVarFirmwareRevision.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ctrlVarFirmwareRevision.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ctrlVarFirmwareRevision.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.ctrlVarFirmwareRevision.LabelWidth = 220;
      this.ctrlVarFirmwareRevision.Location = new System.Drawing.Point(6, 361);
      this.ctrlVarFirmwareRevision.Name = "ctrlVarFirmwareRevision";
      this.ctrlVarFirmwareRevision.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.Unknown;
      this.ctrlVarFirmwareRevision.ShowToBeWrittenState = false;
      this.ctrlVarFirmwareRevision.Size = new System.Drawing.Size(472, 26);
      this.ctrlVarFirmwareRevision.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.statusInvisible;
      this.ctrlVarFirmwareRevision.TabIndex = 169;
      this.ctrlVarFirmwareRevision.Text = "#FirmwareRevision#";
      this.ctrlVarFirmwareRevision.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBox;
      this.ctrlVarFirmwareRevision.Visible = false;
      this.ctrlVarFirmwareRevision.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Unknown;
      // 
      // ctrlVarHardwareRevision
      // 
      this.ctrlVarHardwareRevision.Dataset = SELBERO.BaseUI.enumDataset.Online;
      this.ctrlVarHardwareRevision.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ctrlVarHardwareRevision.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.ctrlVarHardwareRevision.LabelTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.ctrlVarHardwareRevision.LabelWidth = 220;
      this.ctrlVarHardwareRevision.Location = new System.Drawing.Point(6, 329);
      this.ctrlVarHardwareRevision.Name = "ctrlVarHardwareRevision";
      this.ctrlVarHardwareRevision.ShowEnumItems = SELBERO.BaseUI.GenericControl.enumSDKShowEnumItems.Unknown;
      this.ctrlVarHardwareRevision.ShowToBeWrittenState = false;
      this.ctrlVarHardwareRevision.Size = new System.Drawing.Size(472, 26);
      this.ctrlVarHardwareRevision.StatusVisible = SELBERO.BaseUI.GenericControl.enumStatusVisibilty.statusInvisible;
      this.ctrlVarHardwareRevision.TabIndex = 168;
      this.ctrlVarHardwareRevision.Text = "#HardwareRevision#";
      this.ctrlVarHardwareRevision.VariableControlType = SELBERO.BaseUI.GenericControl.enumVariableControlType.ComboBox;
      this.ctrlVarHardwareRevision.Visible = false;
      this.ctrlVarHardwareRevision.WriteValueMode = SELBERO.BaseUI.enumWriteValueMode.Unknown;
      // 
      // ctrlDisplaySensorInformation
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScroll = true;
      this.Controls.Add(this.ctrlVarProductDetails);
      this.Controls.Add(this.ctrlVarOperationHours);
      this.Controls.Add(this.ctrlVarFirmwareRevision);
      this.Controls.Add(this.ctrlVarHardwareRevision);
      this.Controls.Add(this.lblDetailInformation);
      this.Controls.Add(this.lblGeneralInformation);
      this.Controls.Add(this.ctrlVarApplicationTag);
      this.Controls.Add(this.ctrlVarFunctionTag);
      this.Controls.Add(this.ctrlVarSerialNumber);
      this.Controls.Add(this.ctrlVarOrderNumber);
      this.Controls.Add(this.ctrlVarFamily);
      this.Controls.Add(this.ctrlVarDeviceName);
      this.Controls.Add(this.ctrlVarVendor);
      this.Controls.Add(this.ctrlVarTag);
      this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.Name = "ctrlDisplaySensorInformation";
      this.Size = new System.Drawing.Size(630, 461);
      this.Controls.SetChildIndex(this.ctrlVarTag, 0);
      this.Controls.SetChildIndex(this.ctrlVarVendor, 0);
      this.Controls.SetChildIndex(this.ctrlVarDeviceName, 0);
      this.Controls.SetChildIndex(this.ctrlVarFamily, 0);
      this.Controls.SetChildIndex(this.ctrlVarOrderNumber, 0);
      this.Controls.SetChildIndex(this.ctrlVarSerialNumber, 0);
      this.Controls.SetChildIndex(this.ctrlVarFunctionTag, 0);
      this.Controls.SetChildIndex(this.ctrlVarApplicationTag, 0);
      this.Controls.SetChildIndex(this.lblGeneralInformation, 0);
      this.Controls.SetChildIndex(this.lblDetailInformation, 0);
      this.Controls.SetChildIndex(this.ctrlVarHardwareRevision, 0);
      this.Controls.SetChildIndex(this.ctrlVarFirmwareRevision, 0);
      this.Controls.SetChildIndex(this.ctrlVarOperationHours, 0);
      this.Controls.SetChildIndex(this.ctrlVarProductDetails, 0);
      this.ResumeLayout(false);

    }
  }
}
