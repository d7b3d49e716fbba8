using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.MWD25M.Dtm;

namespace SELBERO.PF.MWD25M.UI.Display
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ctrlDisplayOnlineView : SELBERO.BaseUI.GenericControl.BaseDisplayControl
    {
		private System.ComponentModel.Container components = null;
        private SELBERO.BaseUI.GenericControl.BasePictureBox picLogo;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblCurrentReading;
        private SELBERO.BaseUI.GenericControl.BaseLabel lblDistance;

		public ctrlDisplayOnlineView() : base(SELBERO.PF.MWD25M.Dtm.VAR.DisplayOnlineView.ToString(), false)
		{
			InitializeComponent();

            this.BorderColor = Color.FromArgb(220, 234, 236);
            this.HelpContextId = "html\\OnlineView.html";

            this.picLogo.VariableName = SELBERO.PF.MWD25M.Dtm.VAR.VarDevicePicture.ToString();
            this.lblCurrentReading.VariableName = SELBERO.PF.MWD25M.Dtm.VAR.VarDistanceText.ToString();
            this.lblDistance.VariableName = SELBERO.PF.MWD25M.Dtm.VAR.VarDistanceTextSimple.ToString();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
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
            this.picLogo = new SELBERO.BaseUI.GenericControl.BasePictureBox();
            this.lblDistance = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.lblCurrentReading = new SELBERO.BaseUI.GenericControl.BaseLabel();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // picLogo
            // 
            this.picLogo.LabelUsage = SELBERO.BaseUI.enumLabelUsage.LabelUsageNone;
            this.picLogo.Location = new Point(10, 10);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new Size(50, 50);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picLogo.TabIndex = 0;
            this.picLogo.TabStop = false;
            this.picLogo.UseValidity = true;
            this.picLogo.VariableName = "";
            // 
            // lblDistance
            // 
            this.lblDistance.Dataset = SELBERO.BaseUI.enumDataset.DatasetMDIAvgZ;
            this.lblDistance.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblDistance.LabelType = SELBERO.BaseUI.GenericControl.EnumBaseLabelType.LabelNumber;
            this.lblDistance.Location = new Point(75, 28);
            this.lblDistance.Name = "lblDistance";
            this.lblDistance.Size = new Size(140, 39);
            this.lblDistance.TabIndex = 14;
            this.lblDistance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDistance.UseMnemonic = false;
            // 
            // lblCurrentReading
            // 
            this.lblCurrentReading.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentReading.Location = new Point(75, 10);
            this.lblCurrentReading.Name = "lblCurrentReading";
            this.lblCurrentReading.Size = new Size(138, 18);
            this.lblCurrentReading.TabIndex = 15;
            this.lblCurrentReading.Text = "#Current Reading#";
            this.lblCurrentReading.UseMnemonic = false;
            // 
            // ctrlDisplayOnlineView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lblCurrentReading);
            this.Controls.Add(this.lblDistance);
            this.Controls.Add(this.picLogo);
            this.Name = "ctrlDisplayOnlineView";
            this.Size = new Size(223, 67);
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        private void btHelp_Click(object sender, EventArgs e)
        {
            this.ShowHelp();
        }
    }
}
