// Stand-in for the DevExpress WinForms chart control (DevExpress.XtraCharts): the swift-plot diagram,
// its axes and ranges, and the series with their points; the control itself is in ChartControl.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
	#region Enums and event data

	public enum DateTimeMeasurementUnit
	{
		Second
	}

	public enum DateTimeFormat
	{
		Custom
	}

	public enum AxisAlignment
	{
		Near
	}

	public enum ScaleType
	{
		DateTime
	}

	public class ChartZoomEventArgs : EventArgs
	{
	}

	public class ChartScrollEventArgs : EventArgs
	{
	}

	public delegate void ChartZoomEventHandler(object sender, ChartZoomEventArgs e);

	public delegate void ChartScrollEventHandler(object sender, ChartScrollEventArgs e);

	#endregion

	#region Elements and collections

	/// <summary>Part of a chart; a change repaints the chart it belongs to.</summary>
	public abstract class ChartElement
	{
		internal ChartElement m_Owner;

		internal virtual void Changed()
		{
			if (m_Owner != null)
			{
				m_Owner.Changed();
			}
		}

		internal void Set<T>(ref T field, T value)
		{
			field = value;
			Changed();
		}

		/// <summary>A range value (number or DateTime) as a number; DateTime gives its ticks.</summary>
		internal static double ToDouble(object value)
		{
			return value is DateTime ? ((DateTime)value).Ticks : Convert.ToDouble(value, CultureInfo.InvariantCulture);
		}
	}

	public class ChartElementCollection<T> : ChartElement, IEnumerable<T> where T : ChartElement
	{
		internal readonly List<T> m_Items = new List<T>();

		internal ChartElementCollection(ChartElement owner)
		{
			m_Owner = owner;
		}

		public void Add(T item)
		{
			AddRange(new T[] { item });
		}

		public void AddRange(T[] items)
		{
			foreach (T item in items)
			{
				item.m_Owner = this;
				m_Items.Add(item);
			}
			Changed();
		}

		public void Clear()
		{
			m_Items.Clear();
			Changed();
		}

		public IEnumerator<T> GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	/// <summary>The series of a chart, found by name.</summary>
	public class SeriesCollection : ChartElementCollection<Series>
	{
		internal readonly ChartControl m_Chart;

		internal SeriesCollection(ChartControl chart) : base(null)
		{
			m_Chart = chart;
		}

		/// <summary>The first series with this name, or null.</summary>
		public Series this[string name] { get { return m_Items.Find(s => s.Name == name); } }

		internal override void Changed()
		{
			m_Chart.Invalidate();
		}
	}

	#endregion

	#region Ranges and axes

	/// <summary>Range of an axis; Auto (until a limit is set) follows the data.</summary>
	public class RangeBase : ChartElement
	{
		private object m_MinValue;
		private object m_MaxValue;

		public RangeBase()
		{
			Auto = true;
		}

		public bool Auto { get; set; }
		public bool SideMarginsEnabled { get; set; }
		public object MinValue { get { return m_MinValue; } set { Auto = false; Set(ref m_MinValue, value); } }
		public object MaxValue { get { return m_MaxValue; } set { Auto = false; Set(ref m_MaxValue, value); } }
		public string MinValueSerializable { get { return Convert.ToString(m_MinValue, CultureInfo.InvariantCulture); } set { MinValue = double.Parse(value, CultureInfo.InvariantCulture); } }
		public string MaxValueSerializable { get { return Convert.ToString(m_MaxValue, CultureInfo.InvariantCulture); } set { MaxValue = double.Parse(value, CultureInfo.InvariantCulture); } }

		public void SetMinMaxValues(object minValue, object maxValue)
		{
			Auto = false;
			m_MinValue = minValue;
			m_MaxValue = maxValue;
			Changed();
		}

		internal bool HasLimits { get { return !Auto && m_MinValue != null && m_MaxValue != null; } }
	}

	/// <summary>The shown range of an axis and the whole range it may be scrolled in.</summary>
	public class AxisRange : RangeBase
	{
		public AxisRange()
		{
			ScrollingRange = new RangeBase();
			ScrollingRange.m_Owner = this;
		}

		public bool AlwaysShowZeroLevel { get; set; }
		public RangeBase ScrollingRange { get; private set; }
	}

	public class AxisTitle : ChartElement
	{
		private string m_Text = "";
		private Color m_TextColor;

		public Font Font { get; set; }
		public bool Visible { get; set; }
		public string Text { get { return m_Text; } set { Set(ref m_Text, value); } }
		public Color TextColor { get { return m_TextColor; } set { Set(ref m_TextColor, value); } }
	}

	/// <summary>Tick labels of an axis: their angle in degrees and colour.</summary>
	public class AxisLabel : ChartElement
	{
		private Color m_TextColor;

		public int Angle { get; set; }
		public Color TextColor { get { return m_TextColor; } set { Set(ref m_TextColor, value); } }
	}

	/// <summary>A fixed label (Name) shown at one axis value instead of the numbered ticks.</summary>
	public class CustomAxisLabel : ChartElement
	{
		private string m_Name = "";

		public string Name { get { return m_Name; } set { Set(ref m_Name, value); } }
		public object AxisValue { get; private set; }
		public string AxisValueSerializable { get { return Convert.ToString(AxisValue, CultureInfo.InvariantCulture); } set { AxisValue = double.Parse(value, CultureInfo.InvariantCulture); Changed(); } }
	}

	public class DateTimeOptions
	{
		public DateTimeFormat Format { get; set; }
		public string FormatString { get; set; }
	}

	/// <summary>The time axis below the plot, shared by all series.</summary>
	public class SwiftPlotDiagramAxisXBase : ChartElement
	{
		public SwiftPlotDiagramAxisXBase()
		{
			Range = new AxisRange();
			Range.m_Owner = this;
			DateTimeOptions = new DateTimeOptions();
		}

		public AxisRange Range { get; private set; }
		public DateTimeMeasurementUnit DateTimeGridAlignment { get; set; }
		public DateTimeMeasurementUnit DateTimeMeasureUnit { get; set; }
		public DateTimeOptions DateTimeOptions { get; private set; }
		public string VisibleInPanesSerializable { get; set; }
	}

	/// <summary>A value axis left of the plot.</summary>
	public class SwiftPlotDiagramAxisYBase : ChartElement
	{
		private Color m_Color;
		private bool m_Visible = true;

		public SwiftPlotDiagramAxisYBase()
		{
			Range = new AxisRange();
			Title = new AxisTitle();
			Label = new AxisLabel();
			CustomLabels = new ChartElementCollection<CustomAxisLabel>(this);
			Range.m_Owner = Title.m_Owner = Label.m_Owner = this;
		}

		public AxisRange Range { get; private set; }
		public AxisTitle Title { get; private set; }
		public AxisLabel Label { get; private set; }
		public ChartElementCollection<CustomAxisLabel> CustomLabels { get; private set; }
		public Color Color { get { return m_Color; } set { Set(ref m_Color, value); } }
		public bool Visible { get { return m_Visible; } set { Set(ref m_Visible, value); } }
		public string VisibleInPanesSerializable { get; set; }
	}

	/// <summary>A further value axis; a series view names it in AxisYName.</summary>
	public class SwiftPlotDiagramSecondaryAxisY : SwiftPlotDiagramAxisYBase, ISupportInitialize
	{
		public AxisAlignment Alignment { get; set; }
		public int AxisID { get; set; }
		public string Name { get; set; }

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	#endregion

	#region Diagram, series and points

	public class DiagramPane
	{
		public DefaultBoolean EnableAxisYZooming { get; set; }
	}

	/// <summary>Plot area with one time axis, a primary and any number of secondary value axes.</summary>
	public class SwiftPlotDiagram : ChartElement, ISupportInitialize
	{
		internal ChartControl m_Chart;

		public SwiftPlotDiagram()
		{
			AxisX = new SwiftPlotDiagramAxisXBase();
			AxisY = new SwiftPlotDiagramAxisYBase();
			AxisX.m_Owner = AxisY.m_Owner = this;
			DefaultPane = new DiagramPane();
			SecondaryAxesY = new ChartElementCollection<SwiftPlotDiagramSecondaryAxisY>(this);
		}

		public SwiftPlotDiagramAxisXBase AxisX { get; private set; }
		public SwiftPlotDiagramAxisYBase AxisY { get; private set; }
		public DiagramPane DefaultPane { get; private set; }
		public bool EnableAxisXScrolling { get; set; }
		public bool EnableAxisXZooming { get; set; }
		public ChartElementCollection<SwiftPlotDiagramSecondaryAxisY> SecondaryAxesY { get; private set; }

		internal override void Changed()
		{
			if (m_Chart != null)
			{
				m_Chart.Invalidate();
			}
		}

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	/// <summary>How a series is drawn: its colour and the axes it is drawn on.</summary>
	public abstract class SwiftPlotSeriesViewBase : ChartElement
	{
		private Color m_Color;

		public Color Color { get { return m_Color; } set { Set(ref m_Color, value); } }

		/// <summary>Name of the secondary value axis; the primary one when no axis has this name.</summary>
		public string AxisYName { get; set; }

		public SwiftPlotDiagramAxisXBase AxisX { get { SwiftPlotDiagram d = Diagram; return d == null ? null : d.AxisX; } }

		public SwiftPlotDiagramAxisYBase AxisY
		{
			get
			{
				SwiftPlotDiagram d = Diagram;
				if (d == null)
				{
					return null;
				}
				SwiftPlotDiagramAxisYBase axis = d.SecondaryAxesY.m_Items.Find(a => a.Name == AxisYName);
				return axis ?? d.AxisY;
			}
		}

		private SwiftPlotDiagram Diagram
		{
			get
			{
				SeriesCollection series = m_Owner == null ? null : m_Owner.m_Owner as SeriesCollection;
				return series == null ? null : series.m_Chart.Diagram;
			}
		}
	}

	public class SwiftPlotSeriesView : SwiftPlotSeriesViewBase, ISupportInitialize
	{
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	/// <summary>View given to series the chart creates itself.</summary>
	public class SeriesTemplate
	{
		public SwiftPlotSeriesViewBase View { get; set; }
	}

	/// <summary>One point: a time and its first value.</summary>
	public class SeriesPoint : ChartElement
	{
		internal readonly double m_X;
		internal readonly double m_Y;

		public SeriesPoint()
		{
		}

		public SeriesPoint(DateTime argument, params double[] values)
		{
			m_X = argument.Ticks;
			m_Y = values[0];
		}

		public double[] Values { get { return new[] { m_Y }; } }
	}

	public class Series : ChartElement, ISupportInitialize
	{
		private SwiftPlotSeriesViewBase m_View;
		private bool m_Visible = true;

		public Series()
		{
			Points = new ChartElementCollection<SeriesPoint>(this);
		}

		public string Name { get; set; }
		public ScaleType ArgumentScaleType { get; set; }
		public ChartElementCollection<SeriesPoint> Points { get; private set; }
		public bool Visible { get { return m_Visible; } set { Set(ref m_Visible, value); } }

		public SwiftPlotSeriesViewBase View
		{
			get { return m_View; }
			set
			{
				m_View = value;
				m_View.m_Owner = this;
				Changed();
			}
		}

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	#endregion
}
