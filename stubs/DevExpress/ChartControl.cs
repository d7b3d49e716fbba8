// Stand-in for the DevExpress WinForms chart control (DevExpress.XtraCharts.ChartControl): draws the
// visible series as lines over the time axis and their value axes, with the ranges the axes hold;
// the mouse wheel zooms and dragging scrolls the time axis.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace DevExpress.XtraCharts
{
	/// <summary>
	/// These options are only stored: the stub's painting never draws a crosshair, while the
	/// DevExpress chart shows one under the pointer.
	/// </summary>
	public class CrosshairOptions
	{
		public bool HighlightPoints { get; set; }
		public bool ShowCrosshairLabels { get; set; }
		public bool ShowGroupHeaders { get; set; }
		public bool ShowOnlyInFocusedPane { get; set; }
	}

	/// <summary>
	/// Visible is only stored: OnPaint in this stub never draws a legend, while DevExpress draws
	/// one when it is visible.
	/// </summary>
	public class Legend
	{
		public bool Visible { get; set; }
	}

	public class ChartControl : Control, ISupportInitialize
	{
		private SwiftPlotDiagram m_Diagram;
		private int m_DragX;

		public ChartControl()
		{
			CrosshairOptions = new CrosshairOptions();
			Legend = new Legend();
			Series = new SeriesCollection(this);
			SeriesTemplate = new SeriesTemplate();
			BackColor = Color.White;
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		public event ChartZoomEventHandler Zoom;
		public event ChartScrollEventHandler Scroll;

		public CrosshairOptions CrosshairOptions { get; private set; }
		public Legend Legend { get; private set; }
		public SeriesCollection Series { get; private set; }
		public SeriesTemplate SeriesTemplate { get; private set; }

		public SwiftPlotDiagram Diagram
		{
			get { return m_Diagram; }
			set
			{
				m_Diagram = value;
				m_Diagram.m_Chart = this;
				Invalidate();
			}
		}

		/// <summary>All series at once; replaces the present ones.</summary>
		public Series[] SeriesSerializable
		{
			get { return Series.m_Items.ToArray(); }
			set
			{
				Series.Clear();
				Series.AddRange(value);
			}
		}

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
			Invalidate();
		}

		#region Zooming and scrolling

		/// <summary>The wheel narrows (up) or widens (down) the shown time range around its middle.</summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			double x0, x1;
			if (m_Diagram != null && m_Diagram.EnableAxisXZooming && Limits(m_Diagram.AxisX.Range, null, out x0, out x1))
			{
				double half = (x1 - x0) / 2 * (e.Delta > 0 ? 0.8 : 1.25);
				SetTimeRange((x0 + x1) / 2 - half, (x0 + x1) / 2 + half);
				if (Zoom != null)
				{
					Zoom(this, new ChartZoomEventArgs());
				}
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			m_DragX = e.X;
		}

		/// <summary>Dragging with the left button moves the shown time range with the pointer.</summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			double x0, x1;
			if (e.Button == MouseButtons.Left && e.X != m_DragX && m_Diagram != null && m_Diagram.EnableAxisXScrolling && Limits(m_Diagram.AxisX.Range, null, out x0, out x1))
			{
				double shift = (m_DragX - e.X) * (x1 - x0) / Math.Max(1, ClientSize.Width);
				m_DragX = e.X;
				SetTimeRange(x0 + shift, x1 + shift);
				if (Scroll != null)
				{
					Scroll(this, new ChartScrollEventArgs());
				}
			}
		}

		private void SetTimeRange(double min, double max)
		{
			m_Diagram.AxisX.Range.SetMinMaxValues(new DateTime((long)min), new DateTime((long)max));
		}

		#endregion

		#region Painting

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (m_Diagram == null)
			{
				return;
			}
			Graphics g = e.Graphics;
			int top = 2 * Font.Height;
			int bottom = ClientSize.Height - 2 * Font.Height;
			List<SwiftPlotDiagramAxisYBase> axes = new List<SwiftPlotDiagramAxisYBase>();
			List<List<KeyValuePair<double, string>>> ticks = new List<List<KeyValuePair<double, string>>>();
			List<int> widths = new List<int>();
			List<SwiftPlotDiagramAxisYBase> all = new List<SwiftPlotDiagramAxisYBase>();
			all.Add(m_Diagram.AxisY);
			all.AddRange(m_Diagram.SecondaryAxesY);
			int left = 8;
			foreach (SwiftPlotDiagramAxisYBase axis in all)
			{
				if (!axis.Visible)
				{
					continue;
				}
				List<KeyValuePair<double, string>> list = YTicks(axis, bottom - top);
				float width = 0;
				foreach (KeyValuePair<double, string> tick in list)
				{
					width = Math.Max(width, RotatedWidth(g.MeasureString(tick.Value, Font), axis.Label.Angle));
				}
				if (axis.Title.Visible)
				{
					width += (axis.Title.Font ?? Font).Height + 4;
				}
				axes.Add(axis);
				ticks.Add(list);
				widths.Add((int)width + 12);
				left += (int)width + 12;
			}
			Rectangle plot = Rectangle.FromLTRB(left, top, ClientSize.Width - 3 * Font.Height, bottom);
			if (plot.Width < 10 || plot.Height < 10)
			{
				return;
			}
			double x0, x1;
			bool hasX = Limits(m_Diagram.AxisX.Range, null, out x0, out x1);
			if (hasX)
			{
				DrawAxisX(g, plot, x0, x1);
			}
			g.DrawRectangle(Pens.LightGray, plot);
			int x = plot.Left;
			for (int i = 0; i < axes.Count; i++)
			{
				DrawAxisY(g, axes[i], ticks[i], plot, x, widths[i]);
				x -= widths[i];
			}
			g.SetClip(plot);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			foreach (Series series in Series)
			{
				double y0, y1;
				if (!hasX || !series.Visible || series.View == null || !Limits(series.View.AxisY.Range, series.View.AxisY, out y0, out y1))
				{
					continue;
				}
				List<PointF> points = new List<PointF>();
				SeriesPoint previous = null;
				foreach (SeriesPoint point in series.Points)
				{
					// Only the segments that reach into the shown time range are drawn.
					if (previous != null && point.m_X >= x0 && previous.m_X <= x1)
					{
						if (points.Count == 0)
						{
							points.Add(Map(previous, plot, x0, x1, y0, y1));
						}
						points.Add(Map(point, plot, x0, x1, y0, y1));
					}
					previous = point;
				}
				if (points.Count > 1)
				{
					using (Pen pen = new Pen(series.View.Color.IsEmpty ? ForeColor : series.View.Color, 1.5f))
					{
						g.DrawLines(pen, points.ToArray());
					}
				}
			}
			g.ResetClip();
		}

		private static PointF Map(SeriesPoint point, Rectangle plot, double x0, double x1, double y0, double y1)
		{
			return new PointF(plot.Left + (float)((point.m_X - x0) / (x1 - x0) * plot.Width), plot.Bottom - (float)((point.m_Y - y0) / (y1 - y0) * plot.Height));
		}

		/// <summary>Limits of an axis (axis null: the time axis): its range, or the data of its visible series when Auto.</summary>
		private bool Limits(RangeBase range, SwiftPlotDiagramAxisYBase axis, out double min, out double max)
		{
			min = double.MaxValue;
			max = double.MinValue;
			if (range.HasLimits)
			{
				min = ChartElement.ToDouble(range.MinValue);
				max = ChartElement.ToDouble(range.MaxValue);
			}
			else
			{
				foreach (Series series in Series)
				{
					if (series.Visible && series.View != null && (axis == null || series.View.AxisY == axis))
					{
						foreach (SeriesPoint point in series.Points)
						{
							min = Math.Min(min, axis == null ? point.m_X : point.m_Y);
							max = Math.Max(max, axis == null ? point.m_X : point.m_Y);
						}
					}
				}
			}
			if (min > max)
			{
				return false;
			}
			if (max - min < 1e-9)
			{
				double margin = axis == null ? TimeSpan.TicksPerSecond : 1.0;
				min -= margin;
				max += margin;
			}
			return true;
		}

		/// <summary>1, 2 or 5 times a power of ten, at least raw.</summary>
		private static double NiceStep(double raw)
		{
			double power = Math.Pow(10, Math.Floor(Math.Log10(raw)));
			double m = raw / power;
			return (m <= 1 ? 1 : m <= 2 ? 2 : m <= 5 ? 5 : 10) * power;
		}

		/// <summary>The custom labels of an axis, or evenly stepped numbers, inside its range.</summary>
		private List<KeyValuePair<double, string>> YTicks(SwiftPlotDiagramAxisYBase axis, int height)
		{
			List<KeyValuePair<double, string>> list = new List<KeyValuePair<double, string>>();
			double min, max;
			if (height <= 0 || !Limits(axis.Range, axis, out min, out max))
			{
				return list;
			}
			if (axis.CustomLabels.m_Items.Count > 0)
			{
				foreach (CustomAxisLabel label in axis.CustomLabels)
				{
					double value = ChartElement.ToDouble(label.AxisValue);
					if (value >= min && value <= max)
					{
						list.Add(new KeyValuePair<double, string>(value, label.Name));
					}
				}
				return list;
			}
			double step = NiceStep((max - min) / Math.Max(1, height / 40));
			for (double value = Math.Ceiling(min / step) * step; value <= max + step * 1e-9; value += step)
			{
				list.Add(new KeyValuePair<double, string>(value, Math.Round(value, 6).ToString(CultureInfo.CurrentCulture)));
			}
			return list;
		}

		private void DrawAxisY(Graphics g, SwiftPlotDiagramAxisYBase axis, List<KeyValuePair<double, string>> ticks, Rectangle plot, int x, int width)
		{
			Color color = axis.Color.IsEmpty ? Color.Gray : axis.Color;
			Color textColor = axis.Label.TextColor.IsEmpty ? (axis.Color.IsEmpty ? ForeColor : axis.Color) : axis.Label.TextColor;
			double min, max;
			Limits(axis.Range, axis, out min, out max);
			using (Pen pen = new Pen(color))
			{
				g.DrawLine(pen, x, plot.Top, x, plot.Bottom);
				foreach (KeyValuePair<double, string> tick in ticks)
				{
					float y = plot.Bottom - (float)((tick.Key - min) / (max - min) * plot.Height);
					g.DrawLine(pen, x - 4, y, x, y);
					float w = RotatedWidth(g.MeasureString(tick.Value, Font), axis.Label.Angle);
					DrawText(g, tick.Value, Font, textColor, new PointF(x - 6 - w / 2, y), axis.Label.Angle);
				}
			}
			if (axis.Title.Visible && !string.IsNullOrEmpty(axis.Title.Text))
			{
				Font font = axis.Title.Font ?? Font;
				Color titleColor = axis.Title.TextColor.IsEmpty ? textColor : axis.Title.TextColor;
				DrawText(g, axis.Title.Text, font, titleColor, new PointF(x - width + 4 + font.Height / 2f, (plot.Top + plot.Bottom) / 2f), 270);
			}
		}

		private void DrawAxisX(Graphics g, Rectangle plot, double min, double max)
		{
			string format = m_Diagram.AxisX.DateTimeOptions.FormatString;
			double seconds = (max - min) / TimeSpan.TicksPerSecond / Math.Max(1, plot.Width / 100);
			double step = Math.Max(1, NiceStep(seconds)) * TimeSpan.TicksPerSecond;
			for (double value = Math.Ceiling(min / step) * step; value <= max; value += step)
			{
				float x = plot.Left + (float)((value - min) / (max - min) * plot.Width);
				g.DrawLine(Pens.Gainsboro, x, plot.Top, x, plot.Bottom + 4);
				string text = new DateTime((long)value).ToString(string.IsNullOrEmpty(format) ? "T" : format, CultureInfo.CurrentCulture);
				DrawText(g, text, Font, ForeColor, new PointF(x, plot.Bottom + 6 + Font.Height / 2f), 0);
			}
		}

		private static float RotatedWidth(SizeF size, int angle)
		{
			double radians = angle * Math.PI / 180;
			return (float)(Math.Abs(size.Width * Math.Cos(radians)) + Math.Abs(size.Height * Math.Sin(radians)));
		}

		/// <summary>Text centred on a point, turned by angle degrees.</summary>
		private static void DrawText(Graphics g, string text, Font font, Color color, PointF center, int angle)
		{
			GraphicsState state = g.Save();
			g.TranslateTransform(center.X, center.Y);
			g.RotateTransform(angle);
			using (SolidBrush brush = new SolidBrush(color))
			using (StringFormat format = new StringFormat())
			{
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				g.DrawString(text, font, brush, 0, 0, format);
			}
			g.Restore(state);
		}

		#endregion
	}
}
