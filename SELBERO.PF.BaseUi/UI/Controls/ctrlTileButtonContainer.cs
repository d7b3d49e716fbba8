/*
 * Arranges one tile per visible child of a parent display item in a grid and raises
 * DisplaySelected with the clicked tile's item. Tiles are placed at absolute positions; AutoScroll
 * lets the container scroll over rows that do not fit. Initialize builds the tiles and wires every
 * tile's Click to one shared handler, which turns the sender back into its display item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SELBERO.BaseUI;
using SELBERO.BaseUI.Classes;
using SELBERO.BaseUI.Container;
using SELBERO.BaseUI.General;
using SELBERO.PF.BaseUi.Classes;
using SELBERO.PF.BaseUi.Classes.Events;
using SELBERO.PF.BaseUi.UI.Container;
namespace SELBERO.PF.BaseUi.UI.Controls
{
    public class ctrlTileButtonContainer : ctrlUIBase
    {
        /// <summary>
        /// One delegate shared by all tiles for their Click event.
        /// </summary>
        private System.EventHandler m_DlgtTileButtonClick;
        
        // Selected Display
        public event System.EventHandler<DisplaySelectedEventArgs> DisplaySelected;

        private System.ComponentModel.IContainer components;
        List<ctrlTileButton> m_CtrlList = new List<ctrlTileButton>();

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ctrlTileButtonContainer()
        {
            this.InitializeComponent();
            this.m_DlgtTileButtonClick = new System.EventHandler(this.ctrlTileButton_Click);
        }

        public void UpdateDisplayItemCaption(clsDisplayItem item)
        {
            // Repaints the first tile that shows the given item; the tile draws the item's current
            // caption in OnPaint.
            foreach(ctrlTileButton ctrl in this.Controls)
            {
               if(ctrl.DisplayItem == item)
               {
                    ctrl.Invalidate();
                    break;
               }
            }
        }

        public void Initialize(clsDisplayItem parentitem)
        {
            int columns = 2;
            // Up to four children use two columns, more use three. At the designer tile size of
            // 300x200, five children land at (0,0), (300,0), (600,0), (0,200), (300,200).
            if(parentitem.VisibleChildList.Count > 4)
            {
                columns = 3;
            }
            int currentcol = 0;
            int location_x = 0;
            int location_y = 0;
            foreach(clsDisplayItem item in parentitem.VisibleChildList)
            {
                ctrlTileButton tilebutton = new ctrlTileButton();
                tilebutton.Initialize(item);
                tilebutton.Location = new System.Drawing.Point(location_x, location_y);
                // After the last column, x returns to 0 and y moves down one tile height.
                currentcol++;
                if(currentcol < columns)
                {
                    location_x += tilebutton.Width;
                }
                else
                {
                    currentcol= 0;
                    location_x = 0;
                    location_y += tilebutton.Height;
                }
                tilebutton.TabStop = true;
                tilebutton.Visible = true;
                tilebutton.Click += this.m_DlgtTileButtonClick;
                this.Controls.Add(tilebutton);
            }
        }

        void ctrlTileButton_Click(object sender, System.EventArgs e)
        {
            // get the Display relating to the Type
            ctrlTileButton tileButton= sender as ctrlTileButton;
            if(tileButton != null)
            {
                // The handler is copied to a local before the null check so the same delegate is
                // tested and invoked.
                EventHandler<DisplaySelectedEventArgs> ds = this.DisplaySelected;
                if(ds != null)
                {
                    ds(this,new DisplaySelectedEventArgs(tileButton.DisplayItem));
                }
            }
        }
        void ctrlTileButton_ItemUpdated(object sender,System.EventArgs e)
        {
            this.Invalidate();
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
