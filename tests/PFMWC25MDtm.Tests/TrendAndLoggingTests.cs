/*
 * Tests that drive the trend display and its log settings dialog through the GuiTests harness,
 * pumping the message loop and polling with WaitFor instead of fixed waits. Each test opens the
 * configuration window through OpenTrend, finds controls by name, then checks chart series, device
 * items in the frame and files on disk. Files are written to a temporary folder made for each test
 * instance. Dispose clears the static AskFileName hook and deletes that folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using SELBERO.BaseUI.GenericControl;
using SELBERO.DTM.BusinessObject;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.MWD25M.UI.Container;
using Xunit;
using static PFMWC25MDtm.Tests.CommunicationTests;
using static PFMWC25MDtm.Tests.DtmStartTests;
using static PFMWC25MDtm.Tests.GuiTests;

namespace PFMWC25MDtm.Tests
{
	/// <summary>Jobs 11 and 12 on the trend page and in the log settings dialog (function 400).</summary>
	public class TrendAndLoggingTests : IDisposable
	{
		readonly GuiTests m_Gui = new GuiTests();
		/// <summary>
		/// xUnit creates a new instance for each test, so each test gets its own empty folder.
		/// </summary>
		readonly string m_Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

		public TrendAndLoggingTests()
		{
			Directory.CreateDirectory(m_Folder);
		}

		public void Dispose()
		{
			// AskFileName is static, so clearing it keeps a delegate that points into the deleted
			// folder from reaching later tests.
			ExportImportDeviceData.AskFileName = null;
			m_Gui.Dispose();
			Directory.Delete(m_Folder, true);
		}

		/// <summary>
		/// Going online before the display is shown lets the trend receive live data; Single throws
		/// unless panelDisplay holds exactly one display control.
		/// </summary>
		Control OpenTrend(bool online)
		{
			m_Gui.StartFrame();
			ctrlConfiguration configuration = (ctrlConfiguration)m_Gui.Open(100);
			if (online)
			{
				m_Gui.GoOnline();
			}
			configuration.ShowDisplay("DisplaySensorObservationTrend");
			Pump(50);
			return All(Find(configuration, "panelDisplay")).OfType<ctrlBaseDisplayControl>().Single();
		}

		static Series Curve(Control trend, string name)
		{
			// Series are matched by name prefix; Single throws if no series, or more than one,
			// begins with it.
			return ((ChartControl)Find(trend, "chartData")).Series.Cast<Series>().Single(s => s.Name.StartsWith(name));
		}

		static int Points(Series series)
		{
			return series.Points.Count();
		}

		static void Press(Control parent, string button)
		{
			((Button)Find(parent, button)).PerformClick();
			Pump(50);
		}

		[Fact]
		public void Trend_DrawsLiveCurvesWithCycleTimeCurveSwitchesFollowModeAndDelete()
		{
			Control trend = OpenTrend(true);
			Series distance = Curve(trend, "Distance");
			// At least three points on both curves shows that live polling draws on the chart.
			Assert.True(WaitFor(() => Points(distance) >= 3 && Points(Curve(trend, "Signal")) >= 3));
			Assert.True(distance.Visible && Curve(trend, "Velocity").Visible);

			((CheckBox)Find(trend, "chkTrendVelocity")).Checked = false;
			Pump(50);
			Assert.False(Curve(trend, "Velocity").Visible);
			// Unchecking the box also writes 0 into the VarTrendVelocity device item.
			Assert.Equal(0, Item(m_Gui.Frame, "VarTrendVelocity").ValueObject);
			Series velocity = Curve(trend, "Velocity");
			((CheckBox)Find(trend, "chkTrendVelocity")).Checked = true;
			// When the curve is shown again, its Y axis is scaled to the smallest and largest
			// values it holds.
			AxisRange velocityRange = ((SwiftPlotSeriesViewBase)velocity.View).AxisY.Range;
			Assert.Equal(velocity.Points.Min(p => p.Values[0]), velocityRange.MinValue);
			Assert.Equal(velocity.Points.Max(p => p.Values[0]), velocityRange.MaxValue);

			AxisRange range = ((SwiftPlotSeriesViewBase)distance.View).AxisX.Range;
			// In follow mode the X axis end tracks the clock, here to within one second.
			Assert.True(WaitFor(() => range.MaxValue is DateTime && (DateTime)range.MaxValue > DateTime.Now.AddSeconds(-1)));
			((CheckBox)Find(trend, "chkFollowMode")).Checked = false;
			Pump(50);
			object stopped = range.MaxValue;
			// With follow mode off, 1.2 seconds of pumping must leave the axis end unchanged.
			Pump(1200);
			Assert.Equal(stopped, range.MaxValue);
			((CheckBox)Find(trend, "chkFollowMode")).Checked = true;
			// OnMouseWheel is protected, so it is called by reflection; a delta of 120 is one
			// wheel notch, and scrolling the chart clears follow mode.
			typeof(Control).GetMethod("OnMouseWheel", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(Find(trend, "chartData"), new object[] { new MouseEventArgs(MouseButtons.None, 0, 100, 100, 120) });
			Assert.False(((CheckBox)Find(trend, "chkFollowMode")).Checked);

			All(Find(trend, "ctrlVarMeasureCycle")).OfType<ComboBox>().Single().SelectedIndex = 4;
			Pump(50);
			Assert.Equal(4, Item(m_Gui.Frame, "VarTrendCycleTime").ValueObject);
			Press(trend, "btDelete");
			Assert.Equal(0, Points(distance));
			// With the cycle time chosen above, two seconds after the delete add at most one
			// point.
			Pump(2000);
			Assert.InRange(Points(distance), 0, 1);
		}

		[Fact]
		public void TrendSaveAndOpen_WriteTheCurvesToAFileAndLoadThemBack()
		{
			Control trend = OpenTrend(true);
			Series distance = Curve(trend, "Distance");
			Assert.True(WaitFor(() => Points(distance) >= 3));
			string saved = Path.Combine(m_Folder, "trend.csv");
			// The hook returns a fixed path instead of showing a file dialog.
			ExportImportDeviceData.AskFileName = save => saved;
			Press(trend, "btSave");
			List<string> rows = File.ReadAllLines(saved).Where(l => l.StartsWith("\"VarTrendData\"")).ToList();
			// One extra row is allowed because a point may arrive between the save and the count.
			Assert.InRange(rows.Count, Points(distance), Points(distance) + 1);
			// Going offline first keeps live data from adding points after the file is loaded.
			m_Gui.Frame.Disconnect();
			Assert.True(WaitFor(() => Bo(m_Gui.Frame).CommModule.IsOffline));

			string file = Path.Combine(m_Folder, "afternoon.txt");
			// Three VarTrendData lines, each a timestamp followed by values separated by pipes,
			// must load as three points.
			File.WriteAllText(file, "Device=MWD25M-L2M-B16\nVarTrendData=2024/05/06 13:05:00.000|1500|0.5|3\n"
				+ "VarTrendData=2024/05/06 13:05:00.500|1600|0.4|2\nVarTrendData=2024/05/06 13:05:01.000|1700|0.3|1\n");
			ExportImportDeviceData.AskFileName = save => file;
			Press(trend, "btOpen");

			Assert.Equal(3, Points(distance));
			SwiftPlotDiagramAxisXBase axis = ((SwiftPlotSeriesViewBase)distance.View).AxisX;
			Assert.Equal(new DateTime(2024, 5, 6, 13, 5, 0), axis.Range.MinValue);
			Assert.Equal("13:05:00", ((DateTime)axis.Range.MinValue).ToString(axis.DateTimeOptions.FormatString));
		}

		[Fact]
		public void LogSettings_OpenModallyShowModeFieldsAndKeepOrRestoreOnOkOrCancel()
		{
			Control trend = OpenTrend(true);
			string dialog = null;
			// The handler stores the request string, from which GetFunctionId reads the function
			// number.
			m_Gui.Frame.DialogControlRequested += call => { dialog = call; return true; };
			// Cancel runs first and restores the starting values, so the OK pass begins from the
			// same state.
			foreach (string button in new[] { "btCancel", "btOK" })
			{
				dialog = null;
				Press(trend, "btLoggingSettings");
				Assert.Equal(400, FdtFrameStub.FdtFrame.GetFunctionId(dialog));
				Control settings = m_Gui.Open(400);
				Assert.IsType<ctrlLogSettings>(settings);
				Assert.False(Find(settings, "ctrlVarTimeInterval").Visible);
				All(Find(settings, "ctrlVarLogMode")).OfType<ComboBox>().Single().SelectedIndex = 1;
				All(Find(settings, "ctrlVarLogDateMode")).OfType<ComboBox>().Single().SelectedIndex = 0;
				Pump(50);
				// The device item changes as soon as the combo box changes, before OK or Cancel.
				Assert.Equal(1, Item(m_Gui.Frame, "VarLogMode").ValueObject);
				Assert.True(Find(settings, "ctrlVarTimeInterval").Visible);
				Assert.False(Find(settings, "ctrlToleranceValue").Visible);
				Press(settings, button);
				// The settings form is closed here to end the dialog after the button press.
				settings.FindForm().Close();
				Assert.Equal(button == "btOK" ? 1 : 0, Item(m_Gui.Frame, "VarLogMode").ValueObject);
				Assert.Equal(button == "btOK" ? 0 : 2, Item(m_Gui.Frame, "VarLogDateMode").ValueObject);
			}
		}

		[Fact]
		public void Logging_AsksBeforeOverwritingWritesRowsAndStopsWithBlinkingStopButton()
		{
			Control trend = OpenTrend(true);
			string file = Path.Combine(m_Folder, "log.csv");
			File.WriteAllText(file, "old");
			Item(m_Gui.Frame, "VarLogFilename").ValueObject = file;
			List<string> questions = new List<string>();
			// Every question is answered "yes" and its text recorded.
			m_Gui.Frame.DialogHandler = (type, buttons, text) => { questions.Add(text); return "yes"; };

			Press(trend, "btLoggingStart");

			Assert.Contains(questions, q => q.Contains(file));
			Assert.True(WaitFor(() => File.ReadAllLines(file).Count(l => l.StartsWith("\"VarTrendData\"")) >= 2));
			Button stop = (Button)Find(trend, "btLoggingStop");
			Assert.True(stop.Visible);
			Assert.False(Find(trend, "btLoggingStart").Visible);
			// A blinking stop button swaps its image, so 1.6 seconds of sampling must see at least
			// two distinct images.
			HashSet<Image> images = new HashSet<Image>();
			for (int i = 0; i < 8; i++)
			{
				images.Add(stop.Image);
				Pump(200);
			}
			Assert.True(images.Count >= 2);

			Press(trend, "btLoggingStop");
			// After stop, 1.2 seconds must add no rows to the log file.
			int rows = File.ReadAllLines(file).Length;
			Pump(1200);
			Assert.Equal(rows, File.ReadAllLines(file).Length);
			Assert.True(Find(trend, "btLoggingStart").Visible);
		}
	}
}
