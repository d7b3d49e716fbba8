/*
 * A 300x200 tile for one display item. It draws a border, the item's caption in 12 pt bold beside
 * an arrow button, and below that the item's visible description entries, each with an optional
 * title line and an optional value row. Hovering switches between the highlight and normal colours
 * from UiConsts. A click on the arrow is raised again as the tile's own Click. The tile subscribes
 * to the item's ItemUpdated event to repaint. Initialize moves that subscription from one item to
 * another and Dispose removes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SELBERO.BaseUI.General;
using SELBERO.BaseUI.GenericControl;
using SELBERO.PF.BaseUi;
using SELBERO.PF.BaseUi.Classes;
using SELBERO.PF.BaseUi.General;
using SELBERO.PF.BaseUi.Properties;
namespace SELBERO.PF.BaseUi.UI.Controls
{
    public class ctrlTileButton : ctrlUIBase
    {
        private clsDisplayItem m_DisplayItem;
        /// <summary>
        /// Kept as one instance so the subscription can be removed from the same item it was added
        /// to.
        /// </summary>
        private EventHandler m_DlgtTileButtonItemUpdated;

        /// <summary>
        /// Colour used for the description text, copied from the parent when the tile is parented;
        /// the caption uses ForeColor instead, which follows the hover highlight.
        /// </summary>
        private Color m_ForeColor = Color.Black;
        /// <summary>
        /// Konstruktor
        /// </summary>
        public ctrlTileButton(): base(true)
	    {
		    InitializeComponent();
            this.SetHighlight(false);
            this.btShowDisplay.Click += new EventHandler(this.btShowDisplay_Click);
            this.m_DlgtTileButtonItemUpdated = new System.EventHandler(this.DisplayItem_ItemUpdated);
	    }

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            if (disposing && this.m_DisplayItem != null)
            {
                // The item's event holds a reference to this tile; detaching it stops updates from
                // reaching a disposed control.
                this.m_DisplayItem.ItemUpdated -= m_DlgtTileButtonItemUpdated;
            }
            base.Dispose( disposing );
        }

        private System.Windows.Forms.Button btShowDisplay;
        private System.ComponentModel.IContainer components;
		private void InitializeComponent()
		{
            this.btShowDisplay = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btShowDisplay
            // 
            this.btShowDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btShowDisplay.BackColor = System.Drawing.Color.Transparent;
            this.btShowDisplay.FlatAppearance.BorderSize = 0;
            this.btShowDisplay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btShowDisplay.Image = global::SELBERO.PF.BaseUi.Properties.Resources.ArrowRight;
            this.btShowDisplay.Location = new System.Drawing.Point(251, 12);
            this.btShowDisplay.Name = "btShowDisplay";
            this.btShowDisplay.Size = new System.Drawing.Size(32, 32);
            this.btShowDisplay.TabIndex = 10;
            this.btShowDisplay.UseVisualStyleBackColor = false;
            // 
            // ctrlTileButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.btShowDisplay);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ctrlTileButton";
            this.Size = new System.Drawing.Size(300, 200);
            this.ResumeLayout(false);

		}
        /// <summary>
        /// May be called again with another item: the old item is unsubscribed first. The item must
        /// not be null because it is subscribed directly.
        /// </summary>
        public void Initialize(clsDisplayItem item)
        {
            if (this.m_DisplayItem != null)
            {
                this.m_DisplayItem.ItemUpdated -= m_DlgtTileButtonItemUpdated;
            }
            this.m_DisplayItem = item;
            item.ItemUpdated += m_DlgtTileButtonItemUpdated;
        }

        private void SetHighlight(bool highlight)
        {
            if(highlight)
            {
                base.ForeColor = UiConsts.CCOLOR_HIGHLIGHTTEXTCOLOR;
                base.BackColor = UiConsts.CCOLOR_HIGHLIGHTBACKCOLOR;
            }
            else
            {
                base.ForeColor = UiConsts.CCOLOR_TEXTCOLOR;
                base.BackColor = UiConsts.CCOLOR_BACKCOLOR;
            }
            // Repaints so the caption picks up the new ForeColor.
            base.Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			this.SetHighlight(true);
		}

        protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			this.SetHighlight(false);
		}

        protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			ControlPaint.DrawBorder(e.Graphics, new Rectangle(0, 0, base.Width, base.Height), UiConsts.CCOLOR_BORDERCOLOR, ButtonBorderStyle.Solid);
            if(this.m_DisplayItem != null)
            {
                Graphics graphics = e.Graphics;
                StringFormat stringFormat = new StringFormat();
                // Caption box from x 10 to 10 px short of the arrow, as tall as the arrow plus
                // twice its top margin; with the designer layout that is 241 by 56, so the caption
                // is vertically centred beside the arrow.
                System.Drawing.Rectangle boundingRectangle = new System.Drawing.Rectangle(10, 0, this.btShowDisplay.Left -10,this.btShowDisplay.Height + 2*this.btShowDisplay.Top);
                stringFormat.LineAlignment = StringAlignment.Center;
                stringFormat.Alignment = StringAlignment.Near;
                using( SolidBrush brush = new SolidBrush( this.ForeColor ) )
                {
                    using(Font captionFont = new Font(this.Font.FontFamily, 12f, FontStyle.Bold))
                    {
                    graphics.DrawString(this.m_DisplayItem.Caption, captionFont, brush, boundingRectangle, stringFormat);
                    }
                }
                if(this.m_DisplayItem.TileDescriptionItemList.Count > 0)
                {
                    Font captionFont = null;
                    Font valueFont = null;
                    Brush brush =  null;
                    try
                    {
                        captionFont = new Font(this.Font.FontFamily, 11f, FontStyle.Regular);
                        valueFont = new Font(this.Font.FontFamily, 8f, FontStyle.Regular);
                        brush = new SolidBrush( this.m_ForeColor );
                        // Line heights are measured from one character of each font.
                        System.Drawing.SizeF sizeCaption = graphics.MeasureString("X", captionFont);
                        float line_height = sizeCaption.Height;
                        sizeCaption = graphics.MeasureString("X", valueFont);
                        float value_lineheight = sizeCaption.Height;
                        // Description entries start just below the caption box.
                        float caption_y = boundingRectangle.Height;
                        int ctr = 0;
                        foreach (clsTileDescriptionItem tileDescriptionItem in this.m_DisplayItem.TileDescriptionItemList)
                        {
                            if (tileDescriptionItem.IsVisible)
                            {
                                if (tileDescriptionItem.ShowTitleLabel)
                                {
                                    // Every titled entry after the first gets an extra 15 px gap
                                    // above its title.
                                    if (ctr > 0)// more than one Label
                                        caption_y += 15f;
                                    // The title spans from x 10 to the arrow's right edge.
                                    RectangleF rectF = new RectangleF(10f, caption_y,this.btShowDisplay.Left + this.btShowDisplay.Width, line_height);
                                    graphics.DrawString(tileDescriptionItem.Label, captionFont, brush, rectF, stringFormat);
                                    caption_y += line_height;
                                    ctr++;
                                }
                                // Entries of type Ingore draw no value row; the Label flag is
                                // tested as a bit, so it can be combined with other flags.
                                if(tileDescriptionItem.LabelValueType != enumTileItemValueType.Ingore)
                                {
                                    int x = 0;
                                    float ctrValue_y = 0;
                                    // Each label line is drawn in a column ColumnWidth wide. The
                                    // value is drawn to the right of that column on the first
                                    // line's row. Example: label "A\nB" with ColumnWidth 100 puts
                                    // the value at x 110 with width 183, and the next item starts
                                    // two value lines lower; without a label, one value line lower.
                                    if((tileDescriptionItem.LabelValueType & enumTileItemValueType.Label) != 0)
                                    {
                                        string[] labels = tileDescriptionItem.Label.Split(new char[]{'\n'});
                                        foreach(string oneLabel in labels)
                                        {
                                            System.Drawing.RectangleF rectF2 = new System.Drawing.RectangleF(10f,caption_y + ctrValue_y, tileDescriptionItem.ColumnWidth, value_lineheight);
                                            graphics.DrawString(oneLabel, valueFont, brush, rectF2, stringFormat);
                                            ctrValue_y += value_lineheight;
                                        }
                                        x += tileDescriptionItem.ColumnWidth;
                                    }
                                    // Without the Label flag x stays 0, so the value starts at x
                                    // 10 and spans to the arrow's right edge.
                                    System.Drawing.RectangleF rectF3 = new System.Drawing.RectangleF(10 + x, caption_y,this.btShowDisplay.Left + this.btShowDisplay.Width -x, value_lineheight);
                                    graphics.DrawString(tileDescriptionItem.DisplayValue, valueFont, brush, rectF3, stringFormat);
                                    // Moves down by the taller of the label column and one value
                                    // line.
                                    caption_y += Math.Max(ctrValue_y, value_lineheight);
                                }
                            }
                        } 
                    }
                    catch
                    {
                    }
                    finally
                    {
                        // The fonts and the brush are disposed even when drawing stops part way,
                        // as far as they were created.
                        if (captionFont != null)
                        {
                            captionFont.Dispose();
                        }
                        if (valueFont != null)
                        {
                            valueFont.Dispose();
                        }
                        if (brush != null)
                        {
                            brush.Dispose();
                        }
                    }
                }
                stringFormat.Dispose();
            }
		}

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if(this.Parent != null)
            {
                // The description colour follows the new parent's ForeColor; until then it stays
                // black.
                this.m_ForeColor = this.Parent.ForeColor;
            }
        }

        void btShowDisplay_Click(object sender, System.EventArgs e)
        {
            // Raising Click here means handlers attached to the tile fire for arrow clicks as well
            // as direct tile clicks.
            this.OnClick(e);
        }

        void DisplayItem_ItemUpdated(object sender, System.EventArgs e)
        {
            this.Invalidate();
        }

        public clsDisplayItem DisplayItem
        {
            get
            {
                return this.m_DisplayItem;
            }
        }
    }
}
