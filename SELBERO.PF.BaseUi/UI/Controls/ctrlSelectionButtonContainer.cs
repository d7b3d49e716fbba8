/*
 * Shows one selection button per entry of a Profirun variable's enum item list and keeps the
 * checked button in line with the variable's value. When the user checks a button, its Id is
 * written back to the variable. OnInitialised registers UIDatatItem_Update for both the value and
 * the enum list. That callback moves itself onto the UI thread, rebuilds every button on a list
 * update and checks the matching button on a value update. m_Value is shared by both paths, so
 * buttons built after a value update already start checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SELBERO.BaseUI;
using SELBERO.BaseUI.Classes;
using SELBERO.BaseUI.General;
using SELBERO.PF.BaseUi.Classes;
using SELBERO.PF.BaseUi.UI.Container;
namespace SELBERO.PF.BaseUi.UI.Controls
{
    public class ctrlSelectionButtonContainer : SELBERO.BaseUI.GenericControl.BaseDisplayControl 
    {
        /// <summary>
        /// Last selected Id received from the variable; it is kept so that buttons rebuilt later
        /// can be checked against it.
        /// </summary>
        int m_Value;
        /// <summary>
        /// One delegate instance is kept so that the -= on detach removes exactly the handler that
        /// was added to each button.
        /// </summary>
        private EventHandler m_DlgtCheckedChanged;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Buttons in enum list order; this list, not Controls, is what value updates and BackColor
        /// changes walk.
        /// </summary>
        List<ctrlSelectionButton> m_CtrlList = new List<ctrlSelectionButton>();
        string m_VariableName = "";
        /// <summary>
        /// Konstruktor
        /// </summary>
        public ctrlSelectionButtonContainer(string displayname, string variablename): base(displayname,false)
        {
            this.InitializeComponent();
            this.m_VariableName = variablename;            
            this.m_DlgtCheckedChanged = new EventHandler(this.ctrlSelectionButton_CheckedChanged);
        }
        public void UpdateDisplayItemCaption(clsDisplayItem item)
        {
            foreach(ctrlTileButton ctrl in this.Controls)
            {
               if(ctrl.DisplayItem == item)
               {
                    ctrl.Invalidate();
                    break;
               }
            }
        }

        protected override void OnInitialised()
        {
            base.OnInitialised();
            // One registration covers both attributes; UIDatatItem_Update tells them apart by its
            // attribute argument.
            base.DisplayManager.AddUIDataItem(enumDataset.Profirun, this.m_VariableName, this.UIDatatItem_Update, enumVarAttribute.ItemValue, enumVarAttribute.EnumItemList);
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            // New buttons also copy BackColor when they are built, so existing and future buttons
            // stay matched.
            foreach(ctrlSelectionButton button in this.m_CtrlList)
            {
                button.BackColor = this.BackColor;
            }
        }

        void ctrlSelectionButton_CheckedChanged(object sender, EventArgs e)
        {
            this.Invalidate();
            ctrlSelectionButton button = sender as ctrlSelectionButton;
            if(button != null)
            {
                // Only a button becoming checked writes; unchecked transitions are ignored, so
                // each selection causes at most one write from the newly checked button.
                if(button.Checked)
                {
                    //Variable set value button id
                    base.WriteVariable(enumDataset.Profirun, this.m_VariableName, button.Id);
                }
            }
        }

        void UIDatatItem_Update(UIDataItem item, enumVarAttribute attribute)
        {
            // BeginInvoke cannot be used on a disposed control, so late callbacks are dropped
            // here.
            if(this.IsDisposed)
            {
                return;
            }               
            if(this.InvokeRequired)
            {
                // Re-enters this method asynchronously on the UI thread with the same arguments
                // and returns at once.
                this.BeginInvoke(new SELBERO.BaseUI.General.Action<UIDataItem,enumVarAttribute>(UIDatatItem_Update), new object[] {item, attribute});
                return;
            }
            switch(attribute) 
            {
                case enumVarAttribute.ItemValue:       
                    // Selected Id
                    this.m_Value = Convert.ToInt32(item.Value);
                    // Checks the first button whose Id equals the value; if no button matches,
                    // nothing changes. Convert.ToInt32 turns a null value into 0.
                    foreach (ctrlSelectionButton ctrlSelectionButton in this.m_CtrlList)
                    {
                        // if Ctrl.Id == Value -> seleect ctrl
                        if (ctrlSelectionButton.Id == m_Value)
                        {
                            // Skips the assignment when the button is already checked.
                            if(!ctrlSelectionButton.Checked)
                            {
                                ctrlSelectionButton.Checked = true;
                            }
                            break;
                        }                                 
                    }               
                    break;
                case enumVarAttribute.EnumItemList:  
                    //Create Buttons
                    this.Controls.Clear();
                    //clear ctrl list
                    foreach(ctrlSelectionButton ctrl in this.m_CtrlList)
                    {
                        // The handler is detached before Dispose so a disposed button no longer
                        // calls back into this container.
                        ctrl.CheckChanged -= this.m_DlgtCheckedChanged;
                        ctrl.Dispose();
                    }
                    this.m_CtrlList.Clear();
                    //add buttons and bring to front
                    int buttonWidth = 320;
                    foreach(SELBERO.BaseUI.Classes.EnumItem enumItem in item.EnumItemList)
                    {
                        ctrlSelectionButton ctrlSelectionButton = new ctrlSelectionButton();
                        ctrlSelectionButton.Id = enumItem.Id;
                        ctrlSelectionButton.Text = enumItem.Text;
                        ctrlSelectionButton.Dock = DockStyle.Left;
                        ctrlSelectionButton.Visible = true;  
                        ctrlSelectionButton.Width = buttonWidth; 
                        ctrlSelectionButton.BackColor = this.BackColor;
                        ctrlSelectionButton.CheckChanged += this.m_DlgtCheckedChanged;
                        buttonWidth = 300;
                        // Compared with the last stored value, so the selection shows no matter
                        // whether the value or the list arrived first.
                        if(ctrlSelectionButton.Id == this.m_Value)
                        {
                            ctrlSelectionButton.Checked = true;
                        }
                        this.m_CtrlList.Add(ctrlSelectionButton);
                        this.Controls.Add(ctrlSelectionButton);   
                    }
                    // Docking lays out controls from the back of the z-order. Bringing each button
                    // to the front in list order leaves the first one at the back, so for A, B, C
                    // the buttons appear left to right as A, B, C.
                    foreach (ctrlSelectionButton ctrlSelectionButton in this.m_CtrlList)
                    {
                        ctrlSelectionButton.BringToFront();
                    } 
                    break;         
            }
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && this.components != null )
            {
                this.components.Dispose();
            }
            base.Dispose( disposing );
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ctrlTileButtonContainer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "ctrlTileButtonContainer";
            this.ResumeLayout(false);
        }
      }

    }
