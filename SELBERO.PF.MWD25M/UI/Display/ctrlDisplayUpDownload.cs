/*
 * Builds a prompt with a message label and a row of buttons docked to the bottom: help, upload,
 * download and cancel. The constructor creates the controls, binds each one to a variable name,
 * stores a Tag on the three choice buttons and wires their clicks to one handler. That handler
 * writes the clicked button's Tag into the up/download variable of the online dataset and then
 * asks the display manager to close the UI. The help button is wired to its own handler,
 * btHelp_Click.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using SELBERO.BaseUI;
using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.MWD25M.Dtm;
using SELBERO.PF.MWD25M.UI.Controls;
using System.Windows.Forms;
using SELBERO.PF.MWD25M;


namespace SELBERO.PF.MWD25M.UI.Display {

    #region class ctrlDisplayUpDownload

    /// <summary>
    /// Prompt shown when stored and device parameters differ. Each choice writes one value, and
    /// then the UI closes.
    /// </summary>
    [ComVisible(false)]
    public class ctrlDisplayUpDownload : ctrlBaseDisplayControl
    {
        private System.ComponentModel.Container components = null;

        #region private variables

        private BaseButton btUpload;
        private BaseLabel lblComment;
        private BaseButton btDownload;
        private BaseButton btCancel;
        private Panel panelButtons;
        private BaseButton btHelp;

        #endregion

        public ctrlDisplayUpDownload()
            : base(VAR.DisplayConnectUpDownload.ToString())
        {
            InitializeComponent();

            this.HelpContextId = @"html\ParameterMatching.html";
            // Bound after InitializeComponent, since the designer gives the help button no
            // variable name.
            btHelp.VariableName = VAR.ButtonContextHelp.ToString();
            btHelp.Click += new System.EventHandler(this.btHelp_Click);

            // These names replace the "ButtonDiscard" names the designer gives upload and
            // download, because this runs after InitializeComponent.
            this.btCancel.VariableName = VAR.ButtonCancel.ToString();
            // With an empty Tag, a Cancel click writes an empty string rather than a keyword.
            this.btCancel.Tag = "";
            this.btDownload.VariableName = VAR.ButtonConnectDownload.ToString();
            // The Tag text is the value written to the up/download variable on click.
            this.btDownload.Tag = "DOWNLOAD";
            this.btUpload.VariableName = VAR.ButtonConnectUpload.ToString();
            this.btUpload.Tag = "UPLOAD";
            // The three choice buttons share one handler; only the help button has its own.
            this.btCancel.Click += new EventHandler(btOK_Click);
            this.btDownload.Click += new EventHandler(btOK_Click);
            this.btUpload.Click += new EventHandler(btOK_Click);

            // The message label is also bound by name here, after InitializeComponent has created
            // it.
            this.lblComment.VariableName = VAR.LabelConnectUpDownload.ToString();
        }



        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
            this.btUpload = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.btCancel = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.lblComment = new SELBERO.BaseUI.GenericControl.BaseLabel();
            this.btDownload = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.btHelp = new SELBERO.BaseUI.GenericControl.BaseButton();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // btUpload
            // 
            this.btUpload.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Right))));
            this.btUpload.Location = new System.Drawing.Point(82, 7);
            this.btUpload.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btUpload.Name = "btUpload";
            this.btUpload.OnlyLabelObserver = true;
            this.btUpload.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btUpload.Size = new System.Drawing.Size(171, 28);
            this.btUpload.TabIndex = 148;
            this.btUpload.Text = "#Read data from device#";
            this.btUpload.UseHandling = false;
            this.btUpload.ValueColor = System.Drawing.SystemColors.Control;
            this.btUpload.VariableName = "ButtonDiscard";
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Right))));
            this.btCancel.Location = new System.Drawing.Point(437, 7);
            this.btCancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btCancel.Name = "btCancel";
            this.btCancel.OnlyLabelObserver = true;
            this.btCancel.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btCancel.Size = new System.Drawing.Size(171, 28);
            this.btCancel.TabIndex = 149;
            this.btCancel.Text = "#Cancel#";
            this.btCancel.UseHandling = false;
            this.btCancel.ValueColor = System.Drawing.SystemColors.Control;
            // 
            // lblComment
            // 
            this.lblComment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblComment.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblComment.Location = new System.Drawing.Point(0, 1);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new System.Drawing.Size(611, 51);
            this.lblComment.TabIndex = 150;
            this.lblComment.Text = "#The Dtm parameter are different from the device parameters.#";
            this.lblComment.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblComment.UseMnemonic = false;
            // 
            // btDownload
            // 
            this.btDownload.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Right))));
            this.btDownload.Location = new System.Drawing.Point(260, 7);
            this.btDownload.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btDownload.Name = "btDownload";
            this.btDownload.OnlyLabelObserver = true;
            this.btDownload.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btDownload.Size = new System.Drawing.Size(171, 28);
            this.btDownload.TabIndex = 151;
            this.btDownload.Text = "#Write data to device#";
            this.btDownload.UseHandling = false;
            this.btDownload.ValueColor = System.Drawing.SystemColors.Control;
            this.btDownload.VariableName = "ButtonDiscard";
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btHelp);
            this.panelButtons.Controls.Add(this.btCancel);
            this.panelButtons.Controls.Add(this.btDownload);
            this.panelButtons.Controls.Add(this.btUpload);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 52);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(611, 41);
            this.panelButtons.TabIndex = 152;
            // 
            // btHelp
            // 
            this.btHelp.FlatAppearance.BorderSize = 0;
            this.btHelp.Image = SELBERO.PF.MWD25M.Properties.Resources.HelpIcon;
            this.btHelp.LabelUsage = SELBERO.BaseUI.enumLabelUsage.NoOutput;
            this.btHelp.Location = new System.Drawing.Point(3, 2);
            this.btHelp.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btHelp.Name = "btHelp";
            this.btHelp.ReadOnlyColor = System.Drawing.Color.Empty;
            this.btHelp.Size = new System.Drawing.Size(33, 33);
            this.btHelp.TabIndex = 159;
            this.btHelp.TabStop = false;
            this.btHelp.ValueColor = System.Drawing.SystemColors.Control;
            // 
            // ctrlDisplayUpDownload
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScroll = true;
            this.Controls.Add(this.lblComment);
            this.Controls.Add(this.panelButtons);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ctrlDisplayUpDownload";
            this.Size = new System.Drawing.Size(611, 93);
            this.Controls.SetChildIndex(this.panelButtons, 0);
            this.Controls.SetChildIndex(this.lblComment, 0);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Button handling
        private void btOK_Click(object sender, EventArgs e)
        {
            // A sender that is not a BaseButton becomes null here, and the click then does
            // nothing.
            BaseButton btn = sender as BaseButton;
            // A null Tag skips both the write and the close. Cancel's empty Tag is not null, so
            // Cancel also writes its Tag and closes.
            if ((btn != null) && (btn.Tag != null))
            {
                // Example: a Download click writes the string "DOWNLOAD" to VarConnectUpdownload
                // in the OnlineData dataset, under the display manager's current write menu name.
                WriteVariable(enumDataset.OnlineData, this.DisplayManager.WriteMenuName, VAR.VarConnectUpdownload.ToString(), btn.Tag.ToString());
                // Runs after the write, so if WriteVariable throws, the UI stays open.
                DisplayManager.CloseUI();
            }
        }

        #endregion
    }
    #endregion
}
