/*
 * Draws a distance-versus-amplitude bar diagram of echo measurements and lets the user pick one
 * echo with the mouse or the arrow keys, zoom the distance axis and pan it by dragging with the
 * right button. Echo data arrives as strings through UIDataItem_Update, either from the local
 * dataset when not connected or from the measurement dataset when connected. Each string becomes
 * an EchoArray, and its echoes are merged by distance into a sorted list of EchoInfoCalc entries.
 * Paint, selection and hit-testing all work on that list. SetScale must run whenever size, zoom or
 * the axis ranges change, because GetPoint, the clip rectangle and the label layout all read the
 * scale fields it computes.
 */
#region USING
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using SELBERO.BaseUI;
using SELBERO.BaseUI.Classes;
using SELBERO.DTM.General;
using SELBERO.PF.MWD25M.Dtm;
#endregion

namespace SELBERO.PF.MWD25M.UI.Controls
{
    /// <summary>
    /// Control that owns the echo collections, the current selection and the zoom and pan state,
    /// and raises events when the data or the selection changes.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ctrlEchoDiagramm : SELBERO.BaseUI.GenericControl.BaseVariableControl
    {
        /// <summary>
        /// Margin in pixels on each side between the control border and the plot area; axis labels
        /// are drawn inside it.
        /// </summary>
        private const int CRAND = 50;
        private const float CAREALINEWIDTH = 3.0F;

        private readonly System.Drawing.Color CCOLORFONT = System.Drawing.Color.FromArgb(80, 80, 80);
        
        /// <summary>
        /// Upper end of the distance axis in data units, taken from the range variable in
        /// UIDataItem_Update.
        /// </summary>
        private int m_RangeMaxX = 500;
        private int m_RangeMaxY = 35; // in internen Referenz-Werten
        private int m_DefaultRangeY = 35; // gespeicherter Standard bzgl. Amplitude (z.B. bei Auto-Loschen)
        /// <summary>
        /// Spacing of the horizontal grid lines and of the amplitude labels, in amplitude units.
        /// </summary>
        private int m_OffsetRangeY = 5;

        /// <summary>
        /// One entry per parsed echo string that has been received; its count is shown as the
        /// sample count when it is above one.
        /// </summary>
        private List<EchoArray> m_EchoArrayList = new List<EchoArray>();
        /// <summary>
        /// Echoes of all arrays merged by distance; the SortedList keeps them in ascending
        /// distance, so a position in it is also the left-to-right position on screen.
        /// </summary>
        private SortedList<int, EchoInfoCalc> m_EchoInfoCalcList = new SortedList<int, EchoInfoCalc>();

        /// <summary>
        /// Position in m_EchoInfoCalcList, not a distance key; it is drawn with a grey highlight
        /// and returned by SelectedEchoInfo.
        /// </summary>
        private int m_SelectedEchoIndex = 0; // aktuell selektiertes Echo
        private int m_SelectedDistanceEchoIndex = -1; // spezial-selektiertes Echo (Zuweisung nur bei Enter und OnResize)
        private int m_OffsetX, m_OffsetY; // Koordinaten-Offset x- und y-richtung
        private float m_ScaleX = 1, m_ScaleX100 = 1, m_ScaleY = 1; // Skalierungsfaktoren
        private int m_XMax; // Anzeigendes Maximum der x-Achse (Distanzachse)
        private int m_XMaxPhy; // Anzeigendes Maximum der x-Achse in Pixel (Distanzachse)
        private int m_YMaxPhy; // Anzeigendes Maximum der y-Achse in Pixel (Amplitude)
        private string m_LabelAmplitude = "";
        private string m_LabelEchoDistance = "";
        private string m_LabelSampleCount = "";
        /// <summary>
        /// Zoom of the distance axis in percent; 100 fits the full range into the plot width.
        /// </summary>
        private int m_Zoom = 100;
        /// <summary>
        /// 0 makes each new echo string replace the collected data; any other value makes it add to
        /// the data.
        /// </summary>
        private int m_EchoDisplayMode = 0;

        private int m_AutoLengthOffset = 5;// Schrittweite in Prozent vom maxRange (bei Auto-Loschen)
        private int m_AutoAmplitudeOffset = 5; // Schrittweite in Prozent von maxAmplitude (bei Auto-Loschen)
        private int m_MoveOffset; // Koordinaten-Offset der x-Richtung (Verschieben)

        /// <summary>
        /// Button held since the last mouse-down; OnMouseMove pans only while it is the right
        /// button.
        /// </summary>
        private System.Windows.Forms.MouseButtons m_MouseDown = MouseButtons.None;
        private System.Drawing.Point m_MouseDownPosition;
        private int m_MouseDownMoveOffset;

        /// <summary>
        /// Plot area computed by SetScale; DrawEchos clips to it so zoomed or panned bars do not
        /// spill into the margins.
        /// </summary>
        private RectangleF m_ClipRectangle;

        /// <summary>
        /// Sets the user-paint and double-buffer styles so the control draws everything itself
        /// without flicker, and the Selectable style so it can take focus and receive the arrow
        /// keys.
        /// </summary>
        public ctrlEchoDiagramm()
        {
            InitializeComponent();

            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.Selectable, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.BackgroundImageLayout = ImageLayout.None;
            this.Name = "ctrlEchoDiagramm";
            this.Size = new System.Drawing.Size(341, 122);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Parses one echo string and merges its echoes into the distance list, then restores the
        /// selection by distance and adapts the amplitude range. It throws if the string cannot be
        /// parsed, and callers in local mode catch that per entry.
        /// </summary>
        private void AddEchoArrayEntry(string entry)
        {
            lock (m_EchoArrayList)
            {
                EchoArray echoArray = new EchoArray(entry);
                // The selected echo is read before the lists may be replaced, so the same distance
                // can be selected again after the merge.
                EchoInfo echoInfoSel = this.SelectedEchoInfo;
                float amplitude = 0F;

                // In display mode 0 the previous data is dropped, so only the newest echo string
                // is shown.
                if (m_EchoDisplayMode == 0)
                {
                    m_EchoArrayList = new List<EchoArray>();
                    m_EchoInfoCalcList = new SortedList<int, EchoInfoCalc>();
                }

                m_EchoArrayList.Add(echoArray);

                foreach (EchoInfo entryEcho in echoArray.EchoList)
                {
                    // Echoes at a distance already present are added to the existing EchoInfoCalc
                    // instead of making a second entry, since the distance is the key.
                    if (!m_EchoInfoCalcList.ContainsKey(entryEcho.Distance))
                    {
                        m_EchoInfoCalcList.Add(entryEcho.Distance, new EchoInfoCalc(entryEcho));
                    }
                    else
                    {
                        m_EchoInfoCalcList[entryEcho.Distance].AddEchoInfo(entryEcho);
                    }
                }

                m_SelectedDistanceEchoIndex = -1;
                m_SelectedEchoIndex = -1;

                int i = 0;
                // Finds the highest amplitude over all merged echoes, and the new position of the
                // previously selected distance; positions can shift because new distances may be
                // inserted before it.
                foreach (KeyValuePair<int, EchoInfoCalc> kvp in m_EchoInfoCalcList)
                {
                    EchoInfoCalc item = kvp.Value;

                    if (kvp.Value.Amplitude > amplitude)
                    {
                        amplitude = kvp.Value.Amplitude;
                    }
                  
                    if (echoInfoSel != null && echoInfoSel.Distance == item.Distance)
                    {
                        m_SelectedEchoIndex = i;
                    }

                    i++;
                }

                // When the old distance is not present any more, the selection falls back to
                // position 0.
                if (m_SelectedEchoIndex == -1)
                {
                    m_SelectedEchoIndex = (m_SelectedDistanceEchoIndex > 0 ? m_SelectedDistanceEchoIndex : 0);
                }

                // Rounds up to an even value with at least one unit of headroom: amplitude 7.3
                // gives (int)9.3 = 9, and 9 / 2 * 2 = 8; amplitude 8 gives 10.
                int maxRangeY = (int)(amplitude + 2) / 2 * 2;
                // The default is the upper limit: amplitude 40 gives 42, which is at least 35, so
                // the axis stays at 35. No echoes or zero amplitude also give the default.
                if (maxRangeY <= 0 || maxRangeY >= m_DefaultRangeY)
                {
                    m_RangeMaxY = m_DefaultRangeY;
                }
                else
                {
                    m_RangeMaxY = maxRangeY;
                }
            }
        }

        /// <summary>
        /// Derives all pixel scales from the control size, zoom and axis ranges. The y origin is at
        /// the bottom margin, so amplitudes grow upward.
        /// </summary>
        private void SetScale()
        {
            m_OffsetX = CRAND;
            m_OffsetY = this.Height - CRAND;

            // Scale without zoom. For example, a width of 341 and a range of 500 give (341 - 100)
            // / 500 = 0.482 pixels per unit.
            m_ScaleX100 = (this.Width - 2 * CRAND) / (float)(m_RangeMaxX);
            // Scale with zoom. At 200 % the same control gives (682 - 100) / 500 = 1.164, so the
            // plot is wider than the visible area and panning reaches the rest.
            m_ScaleX = (this.Width * (float)m_Zoom / 100 - 2 * CRAND) / (float)(m_RangeMaxX);
            // For example, a height of 122 and a range of 35 give (122 - 100) / 35 ≈ 0.63 pixels
            // per amplitude unit.
            m_ScaleY = ((float)this.Height - 2 * CRAND) / (float)m_RangeMaxY;

            // Largest distance that fits the unzoomed plot width, about m_RangeMaxX, used as the
            // right end of the grid lines.
            m_XMax = (int)((this.Width - 2 * CRAND) / (m_ScaleX100));
            // Full width of the zoomed distance axis in pixels; the pan limits in OnMouseMove and
            // MenuZoom_Click compare it with the visible plot width.
            m_XMaxPhy = (int)(m_RangeMaxX * m_ScaleX);
            m_YMaxPhy = (int)(m_ScaleY * m_RangeMaxY);
            m_ClipRectangle = new System.Drawing.RectangleF(CRAND, this.Height - m_ScaleY * m_RangeMaxY - CRAND, m_ScaleX100 * m_RangeMaxX, m_ScaleY * m_RangeMaxY + 1);
        }

        private Size GetSize(int width, int height)
        {
            return new Size((int)(m_ScaleX * width), (int)(m_ScaleY * height));
        }

        /// <summary>
        /// Maps a data point to control pixels. Echo bars use the zoomed scale and the pan offset;
        /// the grid and the axis labels pass false to stay fixed on the unzoomed plot.
        /// </summary>
        private Point GetPoint(int x, float y, bool usezoom = true, bool usexoffset = true)
        {
            if (usezoom)
            {
                return new Point(m_OffsetX + (usexoffset ? m_MoveOffset : 0) + ((int)(m_ScaleX * x)), m_OffsetY - ((int)(m_ScaleY * y)));
            }
            else
            {
                return new Point(m_OffsetX + (usexoffset ? m_MoveOffset : 0) + ((int)(m_ScaleX100 * x)), m_OffsetY - ((int)(m_ScaleY * y)));
            }
        }

        /// <summary>
        /// Draws the echoes as vertical bars from the axis, clipped to the plot area, then the
        /// sample count label in the top left corner.
        /// </summary>
        private void DrawEchos(Graphics gr)
        {
            lock (m_EchoInfoCalcList)
            {
                if (m_EchoInfoCalcList != null && m_EchoInfoCalcList.Count > 0)
                {
                    gr.SetClip(m_ClipRectangle);

                    Color penColorEcho = System.Drawing.Color.Red;
                    Color penColorSelectedEcho = System.Drawing.Color.LightPink;
                    Color penColorMarkerEcho = System.Drawing.Color.Black;
                    Color penColorArrayEsho = System.Drawing.Color.FromArgb(170, 170, 170);

                    Color penColorMarkerArrayEsho = System.Drawing.Color.FromArgb(70, 70, 70);

                    // Draws a wide light grey band behind the selected echo first, so the coloured
                    // bars drawn afterwards stay on top. Only one echo can match, so the loop
                    // stops there.
                    for (int i = 0; i < m_EchoInfoCalcList.Count; i++)
                    {
                        EchoInfoCalc echo = m_EchoInfoCalcList[m_EchoInfoCalcList.Keys[i]];
                        if (m_SelectedEchoIndex == i)
                        {
                            using (Pen avgPen = new Pen(System.Drawing.Color.FromArgb(220, 220, 220), m_ScaleX - 1 + 10))
                            {
                                Point pointStart = GetPoint(echo.Distance, 0);
                                Point pointEnd = GetPoint(echo.Distance, echo.MaxAmplitude);

                                // The band goes 5 pixels above the highest amplitude, so the
                                // highlight also shows above the bar.
                                Point pointMiddle = new Point(pointEnd.X, pointEnd.Y - 5);


                                gr.DrawLine(avgPen, pointStart, pointMiddle);
                            }
                            break;
                        }
                    }

                    // The bar width follows the whole pixels per unit, minus one for a gap. For
                    // example, a scale of 0.482 gives 0 - 1 = -1, and that is replaced by 0.1 so
                    // the Pen gets a positive width.
                    float echoPenWidth = (int)m_ScaleX - 1;
                    if (echoPenWidth < 0)
                    {
                        echoPenWidth = 0.1f;
                    }

                    using (Pen echoPen = new Pen(penColorEcho, echoPenWidth))
                    using (Pen echoMarkerPen = new Pen(penColorMarkerEcho, echoPenWidth))
                    using (Pen periodPen = new Pen(penColorMarkerArrayEsho, echoPenWidth))
                    {
                        for (int i = 0; i < m_EchoInfoCalcList.Count; i++)
                        {
                            EchoInfoCalc echo = m_EchoInfoCalcList[m_EchoInfoCalcList.Keys[i]];

                            // When the merged echoes differ in amplitude, a light bar up to the
                            // maximum is drawn first, and the darker bar up to the minimum then
                            // covers its lower part, so the light top shows the spread.
                            if (echo.MaxAmplitude != echo.MinAmplitude)
                            {
                                Color periodColor = penColorArrayEsho;
                                if (i == m_SelectedDistanceEchoIndex)
                                {
                                    periodColor = penColorSelectedEcho;
                                }
                                using (Pen pen = new Pen(periodColor, echoPenWidth))
                                {
                                    Point pointStart = GetPoint(echo.Distance, 0);
                                    Point pointEnd = GetPoint(echo.Distance, echo.MaxAmplitude);

                                    gr.DrawLine(pen, pointStart, pointEnd);
                                }
                            }

                            // The special distance selection, if set, is drawn in red and light
                            // pink instead of dark and light grey.
                            Pen drawPen = periodPen;
                            if (i == m_SelectedDistanceEchoIndex)
                            {
                                drawPen = echoPen;
                            }

                            Point pointStartEcho = GetPoint(echo.Distance, 0);
                            Point pointEndEcho = GetPoint(echo.Distance, echo.MinAmplitude);

                            gr.DrawLine(drawPen, pointStartEcho, pointEndEcho);
                        }
                    }

                    gr.ResetClip();
                }
 
                // The label is drawn only when more than one array has been collected, with "%s"
                // in the localized text replaced by the count.
                if (m_EchoArrayList != null && m_EchoArrayList.Count > 1)
                {
                    using (Font fontLabel = new Font(this.Font.FontFamily, 10.0F, FontStyle.Regular))
                    using (Brush brushLabel = new SolidBrush(CCOLORFONT))
                    {
                        StringFormat stringFormat = new StringFormat();
                        stringFormat.Alignment = StringAlignment.Near;
                        stringFormat.LineAlignment = StringAlignment.Near;
                        gr.DrawString(m_LabelSampleCount.Replace("%s", m_EchoArrayList.Count.ToString()), fontLabel, brushLabel, 0, 0, stringFormat);
                        gr.ResetTransform();
                    }
                }
            }
        }

        /// <summary>
        /// Draws the grid, the axis numbers, the axis titles and the zoom percentage. The grid
        /// ignores zoom and pan, while the distance numbers follow them so they stay under the
        /// bars.
        /// </summary>
        private void DrawCoordinates(Graphics gr)
        {
            using (Pen coordinatePen = new Pen(System.Drawing.Color.FromArgb(200, 200, 200), 0.1F))
            using (Brush brushLabel = new SolidBrush(CCOLORFONT))
            {
                int x = 0;
                using (Font fontLabelX = new Font(this.Font.FontFamily, 7.0F, FontStyle.Regular))
                {
                    Point point;
                    StringFormat stringFormatX = new StringFormat();
                    stringFormatX.Alignment = StringAlignment.Far;
                    stringFormatX.LineAlignment = StringAlignment.Center;

                    gr.DrawLine(coordinatePen, GetPoint(0, 0, false, false), GetPoint(0, m_RangeMaxY, false, false));

                    float y = 0;
                    double labelStepY = (double)m_OffsetRangeY;

                    // At most 11 grid lines are drawn. The loop stops once y has passed the range
                    // by one step: with a range of 35 the lines are 0, 5, …, 35; with a range of 8
                    // they are 0, 5 and 10, so the top line can lie above the range.
                    for (int i = 0; i <= 10; i++)
                    {
                        point = GetPoint(0, y, false, false);
                        gr.DrawLine(coordinatePen, GetPoint(0, y, false, false), GetPoint(m_XMax, y, false, false));
                        gr.DrawString((labelStepY * i).ToString("0.#"), fontLabelX, brushLabel, point.X - 5, point.Y, stringFormatX);
                        y += m_OffsetRangeY;

                        if (y >= (m_RangeMaxY + m_OffsetRangeY))
                        {
                            break;
                        }
                    }

                    // Right limit for the distance numbers, in pixels; a number whose right half
                    // would cross it ends the row.
                    float distanceLabelLimit = CRAND - 10 + m_ScaleX100 * m_RangeMaxX;

                    // Widened 10 pixels to the left and by the margin downward, so the "0" label
                    // under the axis is not cut off.
                    gr.SetClip(new System.Drawing.RectangleF(CRAND - 10, this.Height - m_ScaleY * m_RangeMaxY - CRAND, m_ScaleX100 * m_RangeMaxX, m_ScaleY * m_RangeMaxY + CRAND));

                    stringFormatX.Alignment = StringAlignment.Center;
                    stringFormatX.LineAlignment = StringAlignment.Near;
                    // Label step in distance units. Zoom of 200 % or more halves it, and 350 % or
                    // more quarters it, so labels stay about equally far apart on screen.
                    int labelStepX = 100;
                    if (m_Zoom >= 200)
                    {
                        if (m_Zoom >= 350)
                        {
                            labelStepX = 25;
                        }
                        else
                        {
                            labelStepX = 50;
                        }
                    }

                    // Large ranges widen the step again. For example, zoom 400 with a range of
                    // 3000 gives 25 * 5 = 125; a range above 20000 multiplies the step by the
                    // margin constant 50.
                    if (m_RangeMaxX > 20000)
                    {
                        labelStepX = CRAND * labelStepX;
                    }
                    else if (m_RangeMaxX > 5000)
                    {
                        labelStepX = 10 * labelStepX;
                    }
                    else if (m_RangeMaxX > 2000)
                    {
                        labelStepX = 5 * labelStepX;
                    }
                    else if (m_RangeMaxX > 1000)
                    {
                        labelStepX = 2 * labelStepX;
                    }

                    for (int i = 0; i <= m_RangeMaxX / labelStepX; i++)
                    {
                        string currentValue = (i * labelStepX).ToString();
                        SizeF sizeStr = gr.MeasureString(currentValue, fontLabelX);

                        // Labels use the zoomed and panned position, so after panning the leftmost
                        // numbers fall outside the clip.
                        point = GetPoint(x, 0);
                        if (point.X + (sizeStr.Width / 2) > distanceLabelLimit)
                        {
                            break;
                        }

                        gr.DrawString(currentValue, fontLabelX, brushLabel, point.X, point.Y + 5, stringFormatX);
                        x += labelStepX;
                    }
                    gr.ResetClip();
                }

                // Zusatzbezeichnungen
                using (Font fontLabel = new Font(this.Font.FontFamily, 10.0F, FontStyle.Regular))
                {
                    // Amplitude
                    Point amplitudeLabelPoint = GetPoint(20, m_RangeMaxY / 2, false, false);

                    // The amplitude title is rotated first and then moved with Append, so the turn
                    // happens around the text origin and the title ends up upright along the y
                    // axis, 30 pixels left of point x = 20.
                    StringFormat stringFormat = new StringFormat();
                    stringFormat.Alignment = StringAlignment.Center;
                    stringFormat.LineAlignment = StringAlignment.Center;

                    gr.RotateTransform(-90);
                    gr.TranslateTransform(amplitudeLabelPoint.X - 30, amplitudeLabelPoint.Y, MatrixOrder.Append);
                    gr.DrawString(m_LabelAmplitude, fontLabel, brushLabel, 0, 0, stringFormat);
                    // The transform is reset before the next texts, because the distance title and
                    // the zoom text use plain coordinates.
                    gr.ResetTransform();

                    // Echodistanz
                    Point distanceLabelPoint = GetPoint(m_RangeMaxX / 2, 0, false, false);

                    stringFormat.Alignment = StringAlignment.Center;
                    stringFormat.LineAlignment = StringAlignment.Center;
                    gr.DrawString(m_LabelEchoDistance, fontLabel, brushLabel, distanceLabelPoint.X, distanceLabelPoint.Y + 30, stringFormat);

                    // Zoom
                    stringFormat.Alignment = StringAlignment.Far;
                    // Far alignment places the zoom text by its bottom right corner, 2 pixels
                    // inside the border.
                    stringFormat.LineAlignment = StringAlignment.Far;
                    gr.DrawString(m_Zoom.ToString() + "%", fontLabel, brushLabel, this.Width-2, this.Height-2, stringFormat);
                }
            }
        }

        #region EVENTS

        /// <summary>
        /// Raised after the echo collections are cleared or replaced.
        /// </summary>
        public event EventHandler EchoArrayListChanged;
        protected void OnEchoArrayListChanged(EventArgs e)
        {
            if (EchoArrayListChanged != null)
            {
                EchoArrayListChanged(this, e);
            }
        }

        /// <summary>
        /// Raised after the selection may have changed, also on reset and on every data update, not
        /// only on a real change.
        /// </summary>
        public event EventHandler SelectedEchoInfoChanged;
        protected void OnSelectedEchoInfoChanged(EventArgs e)
        {
            if (SelectedEchoInfoChanged != null)
            {
                SelectedEchoInfoChanged(this, e);
            }
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Gives the live list; callers see later changes, and in display mode 0 the list object
        /// itself is replaced on each update.
        /// </summary>
        public List<EchoArray> EchoArrayList
        {
            get
            {
                return m_EchoArrayList;
            }
        }

        /// <summary>
        /// Looks up the selected position in the sorted list under its lock; returns null when the
        /// position is beyond the list, for example after the data was cleared.
        /// </summary>
        public EchoInfoCalc SelectedEchoInfo
        {
            get
            {
                EchoInfoCalc echoInfo = null;
                lock (m_EchoInfoCalcList)
                {
                    if (m_SelectedEchoIndex < m_EchoInfoCalcList.Count)
                    {
                        echoInfo = m_EchoInfoCalcList[m_EchoInfoCalcList.Keys[m_SelectedEchoIndex]];
                    }
                }
                return echoInfo;
            }
        }

        /// <summary>
        /// Position in the distance-sorted list, not the distance itself.
        /// </summary>
        public int SelectedEchoInfoIndex
        {
            get
            {
                return m_SelectedEchoIndex;
            }
        }

        #endregion

        #region PUBLIC FUNCTIONS

        /// <summary>
        /// Alle gesammelten Werte entleeren
        /// (EchoArray, EchoInfoCalc)
        /// </summary>
        public void ResetEchoArray()
        {
            // The events and the repaint happen only when there was data to clear, and outside the
            // lock so handlers do not run while it is held.
            bool changed = false;
            lock (m_EchoArrayList)
            {
                if (m_EchoArrayList.Count > 0)
                {
                    m_EchoArrayList.Clear();
                    m_EchoInfoCalcList.Clear();

                    changed = true;
                }
            }

            if (changed)
            {
                OnEchoArrayListChanged(new EventArgs());
                OnSelectedEchoInfoChanged(new EventArgs());
                this.Invalidate();
            }
        }

        /// <summary>
        /// Zoom Faktor einstellen
        /// </summary>
        /// <param name="parent">Control, an dem das Kontextmenü angezeigt wird</param>
        public void SetZoom(Control parent)
        {
            // Builds the zoom menu with 100, 200, 300, 400, 600, 800 and 1000 % and checks the
            // current value, so other zoom values have no check mark.
            ContextMenu menuAdd = new ContextMenu();

            for (int i = 100; i <= 400; i += 100)
            {
                MenuItem addItem = new MenuItem(i.ToString() + "%", MenuZoom_Click);
                addItem.Tag = i;
                if (i == m_Zoom)
                {
                    addItem.Checked = true;
                }

                menuAdd.MenuItems.Add(addItem);
            }

            for (int i = 600; i <= 1000; i += 200)
            {
                MenuItem addItem = new MenuItem(i.ToString() + "%", MenuZoom_Click);
                addItem.Tag = i;
                if (i == m_Zoom)
                {
                    addItem.Checked = true;
                }

                menuAdd.MenuItems.Add(addItem);
            }

            // Opens the menu at the mouse cursor, converted to the coordinates of the given
            // parent.
            menuAdd.Show(parent, parent.PointToClient(System.Windows.Forms.Cursor.Position));
        }
        #endregion

        #region EVENTS

        /// <summary>
        /// Applies the zoom stored in the menu item's Tag and rescales. If the right end of the
        /// zoomed axis would then lie left of the plot edge, the pan offset is moved so that end
        /// meets the edge.
        /// </summary>
        private void MenuZoom_Click(object sender, EventArgs e)
        {
            if (sender is MenuItem)
            {
                MenuItem mnu = sender as MenuItem;
                if (mnu != null && mnu.Tag is Int32)
                {
                    m_Zoom = (int)mnu.Tag;

                    SetScale();
                    // For example, zooming back to 100 % with a pan offset of -500 gives 241 -
                    // 500, which is less than 241, so the offset becomes 241 - 241 = 0.
                    if (m_XMaxPhy + m_MoveOffset < (this.Width - 2 * CRAND))
                    {
                        m_MoveOffset = this.Width - (2 * CRAND) - m_XMaxPhy;
                    }
                    this.Invalidate();
                }
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Left and Right move the selection one echo down or up in distance and wrap around at
        /// both ends. They are consumed even when there are no echoes, so focus does not move on;
        /// other keys go to the base class.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            bool rslt = false;

            switch (keyData)
            {
                case System.Windows.Forms.Keys.Left:
                    if (m_EchoInfoCalcList.Count > 0)
                    {
                        m_SelectedEchoIndex--;
                        if (m_SelectedEchoIndex < 0)
                        {
                            m_SelectedEchoIndex = m_EchoInfoCalcList.Count - 1;
                        }
                        OnSelectedEchoInfoChanged(new EventArgs());
                        this.Invalidate();
                    }

                    rslt = true;
                    break;
                case System.Windows.Forms.Keys.Right:
                    if (m_EchoInfoCalcList.Count > 0)
                    {
                        m_SelectedEchoIndex++;
                        if (m_SelectedEchoIndex >= m_EchoInfoCalcList.Count)
                        {
                            m_SelectedEchoIndex = 0;
                        }

                        OnSelectedEchoInfoChanged(new EventArgs());
                        this.Invalidate();
                    }

                    rslt = true;
                    break;
                default:
                    rslt = base.ProcessCmdKey(ref msg, keyData);
                    break;
            }

            return rslt;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        /// <summary>
        /// While the right button is held, the pan offset follows the mouse from where the drag
        /// began. A move is only taken if the offset stays at or below 0 and the zoomed axis still
        /// reaches past the right plot edge; otherwise it is ignored.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (m_MouseDown == System.Windows.Forms.MouseButtons.Right)
            {
                if (((e.X - m_MouseDownPosition.X + m_MouseDownMoveOffset + m_XMaxPhy) > (this.Width - 2 * CRAND)) && ((e.X - m_MouseDownPosition.X + m_MouseDownMoveOffset) <= 0))
                {
                    m_MoveOffset = e.X - m_MouseDownPosition.X + m_MouseDownMoveOffset;
                    this.Invalidate();
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            m_MouseDown = System.Windows.Forms.MouseButtons.None;
        }

        /// <summary>
        /// Stores the start of a possible drag for OnMouseMove. A left click hit-tests the echo
        /// bars and selects the first one, in distance order, whose hit box contains the point.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            m_MouseDownMoveOffset = m_MoveOffset;
            m_MouseDownPosition = e.Location;
            m_MouseDown = e.Button;
          
            if (e.Button == MouseButtons.Left)
            {
                bool found = false;
                bool invalidate = false;

                lock (m_EchoArrayList)
                {
                    foreach (KeyValuePair<int, EchoInfoCalc> kvp in m_EchoInfoCalcList)
                    {
                        EchoInfoCalc item = kvp.Value;

                        Point posAmplitude = GetPoint(item.Distance, item.MaxAmplitude);
                        // Hit box 6 pixels wide, centred on the bar, from 3 pixels above the top
                        // of the bar down by the pixel height of the echo's amplitude plus 6.
                        Rectangle moveRc = new Rectangle(posAmplitude.X - 3, posAmplitude.Y - 3, 6, (int)(m_ScaleY * item.Amplitude) + 6);

                        if (moveRc.Contains(e.X, e.Y))
                        {
                            // The key is turned back into a position, because the selection is
                            // stored as a position in the sorted list.
                            m_SelectedEchoIndex = m_EchoInfoCalcList.IndexOfKey(kvp.Key);

                            found = true;
                            break;
                        }
                    }
                }

                if (found)
                {
                    OnSelectedEchoInfoChanged(new EventArgs());

                    invalidate = true;
                }

                if (invalidate)
                {
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// The scale is recomputed before the base class raises Resize, so the redraw forced by
        /// ResizeRedraw and any handlers see the new size.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            SetScale();
            base.OnResize(e);
        }

        /// <summary>
        /// The grid is drawn before the echoes so the bars cover it. A drawing exception is caught
        /// so the border rectangle is still drawn.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics gr = e.Graphics;
            try
            {
                DrawCoordinates(gr);
                DrawEchos(gr);
                gr.ResetClip();
            }
            catch
            { }

            using (Pen basePen = new Pen(System.Drawing.Color.Black))
            {
                gr.DrawRectangle(basePen, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
            }
        }

        /// <summary>
        /// Loads the axis titles and the sample count text for the new language, each with an
        /// English fallback; "%s" in the sample count text marks where DrawEchos puts the count.
        /// </summary>
        public override void OnLanguageIdChange(string languageid)
        {
            base.OnLanguageIdChange(languageid);

            m_LabelAmplitude = DisplayManager.DianavLoc.GetLabel(VAR.LabelAmplitude.ToString(), languageid, "Amplitude", "GLOBAL");
            m_LabelEchoDistance = DisplayManager.DianavLoc.GetLabel(VAR.LabelEchoDistance.ToString(), languageid, "Echo distance [mm]", "GLOBAL");
            m_LabelSampleCount = DisplayManager.DianavLoc.GetLabel(VAR.LabelSampleCount.ToString(), languageid, "Graphic is based on %s sample(s)", "GLOBAL");

            this.Invalidate();
        }

        /// <summary>
        /// Subscribes to the range, display mode and offset variables and to the echo array
        /// variable, once in the measurement dataset and once in the local dataset. All changes
        /// arrive in UIDataItem_Update.
        /// </summary>
        protected override void OnInitialised()
        {
            base.OnInitialised();

            this.DisplayManager.AddUIDataItem(enumDataset.Local, VAR.VarRangeMax.ToString(), UIDataItem_Update, new enumVarAttribute[1]);
            this.DisplayManager.AddUIDataItem(enumDataset.Local, VAR.VarEchoDisplayMode.ToString(), UIDataItem_Update, new enumVarAttribute[1]);
            this.DisplayManager.AddUIDataItem(enumDataset.Measurement, VAR.VarEchoArray.ToString(), UIDataItem_Update, new enumVarAttribute[1]);
            this.DisplayManager.AddUIDataItem(enumDataset.Local, VAR.VarEchoArray.ToString(), UIDataItem_Update, new enumVarAttribute[1]);
            this.DisplayManager.AddUIDataItem(enumDataset.Local, VAR.VarAutoAmplitudeOffset.ToString(), UIDataItem_Update, new enumVarAttribute[1]);
            this.DisplayManager.AddUIDataItem(enumDataset.Local, VAR.VarAutoDistanceOffset.ToString(), UIDataItem_Update, new enumVarAttribute[1]);
        }

        /// <summary>
        /// Handles all subscribed variables on the UI thread; calls from other threads are posted
        /// back with BeginInvoke, and nothing is done once the control is disposed.
        /// </summary>
        private void UIDataItem_Update(UIDataItem item, enumVarAttribute attribute)
        {
            if (!this.IsDisposed)
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new Action<UIDataItem, enumVarAttribute>(UIDataItem_Update), new object[] { item, attribute });
                    return;
                }

                bool invalidate = false;

                if (item.VariableName == VAR.VarRangeMax.ToString())
                {
                    // A new distance range changes every x scale, so SetScale runs below before
                    // the repaint.
                    m_RangeMaxX = SELBERO.DTM.General.ToolFunctions.ToInt(item.Value);

                    invalidate = true;
                }
                else if (item.VariableName == VAR.VarEchoArray.ToString())
                {
                    // Local mode
                    if (item.Dataset == enumDataset.Local && !this.Connected)
                    {
                        // Local data holds several echo strings separated by line breaks. They are
                        // parsed one by one, and any entry that fails to parse is skipped. In
                        // display mode 0 each entry replaces the one before it, so only the last
                        // one remains.
                        string strEchoArrayValue = item.Value.ToString();

                        if (strEchoArrayValue != "")
                        {
                            // Split string into single entries
                            string[] strArr = strEchoArrayValue.Split('\n');

                            // Clear all collections
                            m_EchoArrayList.Clear();
                            m_EchoInfoCalcList.Clear();
                            m_SelectedEchoIndex = 0;

                            foreach (string echoArray in strArr)
                            {
                                if (echoArray != "")
                                {
                                    try
                                    {
                                        AddEchoArrayEntry(echoArray);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }

                        OnEchoArrayListChanged(new EventArgs());
                        OnSelectedEchoInfoChanged(new EventArgs());

                        invalidate = true;
                    }
                    // Online mode
                    else if (item.Dataset == enumDataset.Measurement && this.Connected)
                    {
                        // In online mode each measurement value is one echo string that is added
                        // to the data or replaces it, depending on the display mode; an empty
                        // value clears everything. Values that do not fit the connection state are
                        // ignored.
                        string strEchoArray = item.Value.ToString();

                        if (strEchoArray == "")
                        {
                            m_EchoArrayList.Clear();
                            m_EchoInfoCalcList.Clear();
                        }
                        else
                        {
                            AddEchoArrayEntry(strEchoArray);
                        }

                        OnEchoArrayListChanged(new EventArgs());
                        OnSelectedEchoInfoChanged(new EventArgs());

                        invalidate = true;
                    }
                }
                else if (item.VariableName == VAR.VarAutoAmplitudeOffset.ToString())
                {
                    // The two offsets are only stored; they need no repaint.
                    m_AutoAmplitudeOffset = Convert.ToInt32(item.Value);
                }
                else if (item.VariableName == VAR.VarAutoDistanceOffset.ToString())
                {
                    m_AutoLengthOffset = Convert.ToInt32(item.Value);
                }
                else if (item.VariableName == VAR.VarEchoDisplayMode.ToString())
                {
                    m_EchoDisplayMode = Convert.ToInt32(item.Value);

                    invalidate = true;
                }
            
                if (invalidate)
                {
                    // Rescaling is needed because new data can change the amplitude range and a
                    // new range setting changes the distance scale.
                    SetScale();
                    this.Invalidate();
                }
            }
        }
        #endregion
    }
}
