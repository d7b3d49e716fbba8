/*
 * Runs the echo analysis page online against the simulated sensor. It covers single, 50-sample and
 * continuous sampling, stopping both by button and by leaving the page, and echo selection by
 * arrow key. It then saves and clears the samples and loads them back offline. Save and load go to
 * a per-test XML file through the static ExportImportDeviceData.AskFileName hook, which Dispose
 * resets along with the forms and the file.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SELBERO.DTM.BusinessObject;
using SELBERO.PF.BaseUi.UI.Controls;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.MWD25M.UI.Container;
using SELBERO.PF.MWD25M.UI.Controls;
using Xunit;
using static PFMWC25MDtm.Tests.CommunicationTests;
using static PFMWC25MDtm.Tests.DtmStartTests;
using static PFMWC25MDtm.Tests.GuiTests;

namespace PFMWC25MDtm.Tests
{
	/// <summary>Job 13 on the echo analysis page.</summary>
	public class EchoAnalysisTests : IDisposable
	{
		readonly GuiTests m_Gui = new GuiTests();
		readonly string m_File = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");

		public void Dispose()
		{
			// The hook is static, so it is cleared here to leave the file prompt unchanged for
			// other tests.
			ExportImportDeviceData.AskFileName = null;
			m_Gui.Dispose();
			File.Delete(m_File);
		}

		static void Press(Control parent, string button)
		{
			((Button)Find(parent, button)).PerformClick();
			Pump(50);
		}

		static string Shown(Control page, string variable)
		{
			object value = "";
			((ctrlVariableControl)Find(page, variable)).GetValue(ref value);
			return value.ToString();
		}

		[Fact]
		public void EchoAnalysis_SamplesSelectsClearsSavesAndLoadsOffline()
		{
			m_Gui.StartFrame();
			ctrlConfiguration configuration = (ctrlConfiguration)m_Gui.Open(100);
			m_Gui.GoOnline();
			configuration.ShowDisplay("DisplaySensorAnalysis");
			Pump(50);
			// The analysis page is reached by showing its parent node and then clicking its tile.
			Click(All(Find(configuration, "panelDisplay")).OfType<ctrlTileButton>().Single(t => t.DisplayItem.DisplayName == "DisplaySensorAnalysis"));
			Pump(50);
			Control page = All(Find(configuration, "panelDisplay")).OfType<ctrlBaseDisplayControl>().Single();
			ctrlEchoDiagramm diagram = (ctrlEchoDiagramm)Find(page, "ctrlEchoDiagramm");

			foreach (Tuple<string, int> mode in new[] { Tuple.Create("rdSampleSingle", 1), Tuple.Create("rdSample50", 50) })
			{
				((RadioButton)Find(page, mode.Item1)).Checked = true;
				Press(page, "btSampleStart");
				// A finished run shows the start button again and holds exactly 1 or 50 samples,
				// matching the chosen mode.
				Assert.True(WaitFor(() => Find(page, "btSampleStart").Visible && diagram.EchoArrayList.Count == mode.Item2));
			}
			((RadioButton)Find(page, "rdSampleContinous")).Checked = true;
			Press(page, "btSampleStart");
			Assert.True(WaitFor(() => diagram.EchoArrayList.Count > 60));
			Press(page, "btSampleStop");
			int samples = diagram.EchoArrayList.Count;
			Pump(300);
			// One sample may still arrive after Stop, so the count may grow by at most 1.
			Assert.InRange(diagram.EchoArrayList.Count, samples, samples + 1);
			Press(page, "btSampleStart");
			Assert.True(WaitFor(() => diagram.EchoArrayList.Count > 20));
			// Showing the parent node leaves the page, which must stop continuous sampling in the
			// same way.
			configuration.ShowDisplay("DisplaySensorAnalysis");
			Pump(100);
			samples = diagram.EchoArrayList.Count;
			Pump(300);
			Assert.InRange(diagram.EchoArrayList.Count, samples, samples + 1);

			// ProcessCmdKey takes the key from its keyData argument, so an empty key-down message
			// is enough to press Right.
			typeof(ctrlEchoDiagramm).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(diagram, new object[] { Message.Create(IntPtr.Zero, 0x100, IntPtr.Zero, IntPtr.Zero), Keys.Right });
			// The echo number field counts from 1, so it shows the selected index plus 1.
			Assert.Equal((diagram.SelectedEchoInfoIndex + 1).ToString(), Shown(page, "ctrlEchoNumber"));
			Assert.Equal(diagram.SelectedEchoInfo.Distance.ToString(), Shown(page, "ctrlEchoDistance"));
			Assert.Equal(diagram.SelectedEchoInfo.Velocity.ToString(), Shown(page, "ctrlEchoVelocity"));

			ExportImportDeviceData.AskFileName = save => m_File;
			samples = diagram.EchoArrayList.Count;
			Press(page, "btSaveFile");
			// Splitting at name="VarEchoArray" and subtracting one gives the number of saved
			// samples; for example, 3 samples give 4 pieces.
			Assert.Equal(samples, File.ReadAllText(m_File).Split(new[] { "name=\"VarEchoArray\"" }, StringSplitOptions.None).Length - 1);
			Press(page, "btClear");
			Assert.Empty(diagram.EchoArrayList);

			m_Gui.Frame.Disconnect();
			Assert.True(WaitFor(() => Bo(m_Gui.Frame).CommModule.IsOffline));
			Click(All(Find(configuration, "panelDisplay")).OfType<ctrlTileButton>().Single(t => t.DisplayItem.DisplayName == "DisplaySensorAnalysis"));
			Pump(50);
			// Loading works offline and refills the diagram with the saved number of samples.
			Press(page, "btLoadFile");
			Assert.True(WaitFor(() => diagram.EchoArrayList.Count == samples));
		}
	}
}
