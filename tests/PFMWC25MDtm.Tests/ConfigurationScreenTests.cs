/*
 * Drives the configuration GUI (function 100) through its real Windows Forms controls, hosted by a
 * GuiTests instance. It checks PDO slot rules, upload and download, value clamping, Apply, Discard
 * and Default, the service page, the connect-time validation dialog, and save, load, print and
 * help. Each test starts the frame with the simulated sensor and opens the screen. It then reaches
 * pages, editors and buttons by name through the shared helpers All, Find, Click and Pump, and
 * uses reflection where only protected or private members do the work. Launches of web pages,
 * documents and help files are caught by small scripts that WatchOpen places under a per-instance
 * temporary root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FdtFrameStub;
using SELBERO.DTM.BusinessObject;
using SELBERO.PF.BaseUi.UI.Container;
using SELBERO.PF.BaseUi.UI.Controls;
using SELBERO.PF.BaseUi.UI.Display;
using SELBERO.PF.MWD25M.UI.Container;
using Xunit;
using static PFMWC25MDtm.Tests.CommunicationTests;
using static PFMWC25MDtm.Tests.DtmStartTests;
using static PFMWC25MDtm.Tests.GuiTests;

namespace PFMWC25MDtm.Tests
{
	/// <summary>Jobs 6, 9, 14, 15, 17-21 on the configuration screens, through the real controls.</summary>
	public class ConfigurationScreenTests : IDisposable
	{
		/// <summary>
		/// Owns the frame, the simulated sensor and the hosted forms for this test; disposing it
		/// disconnects the frame and closes the forms.
		/// </summary>
		readonly GuiTests m_Gui = new GuiTests();
		/// <summary>
		/// Fresh per-instance folder for the open-watch scripts, their records and the saved data
		/// set; Dispose deletes it recursively, but only if some step created it.
		/// </summary>
		readonly string m_OpenRoot = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

		public void Dispose()
		{
			m_Gui.Dispose();
			if (Directory.Exists(m_OpenRoot))
			{
				Directory.Delete(m_OpenRoot, true);
			}
		}

		/// <summary>
		/// Starts the frame with the simulated sensor and opens the configuration control; the cast
		/// throws if function 100 yields another control type.
		/// </summary>
		ctrlConfiguration OpenConfiguration()
		{
			m_Gui.StartFrame();
			return (ctrlConfiguration)m_Gui.Open(100);
		}

		/// <summary>Shows a page as a tile click on its level-0 node does.</summary>
		static Control ShowPage(ctrlConfiguration configuration, string parent, string page)
		{
			// The parent display is shown first so that its tiles exist in panelDisplay; the tile
			// is then picked by DisplayName, and Single throws unless exactly one tile matches.
			configuration.ShowDisplay(parent);
			Pump(50);
			Control display = Find(configuration, "panelDisplay");
			Click(All(display).OfType<ctrlTileButton>().Single(t => t.DisplayItem.DisplayName == page));
			Pump(50);
			return display;
		}

		static IEnumerable<string> Nodes(ctrlTreeControl tree)
		{
			// Walks every tree node depth-first with an explicit stack; siblings come out in
			// reverse order, which does not matter because callers only test whether some text is
			// present.
			Stack<TreeNode> nodes = new Stack<TreeNode>(All(tree).OfType<TreeView>().Single().Nodes.Cast<TreeNode>());
			while (nodes.Count > 0)
			{
				TreeNode node = nodes.Pop();
				yield return node.Text;
				foreach (TreeNode child in node.Nodes)
				{
					nodes.Push(child);
				}
			}
		}

		static ctrlVariableControl Variable(Control page, string name)
		{
			// Single makes a missing or duplicated variable name fail the test at once, instead of
			// editing the wrong field.
			return All(page).OfType<ctrlVariableControl>().Single(c => c.VariableName == name);
		}

		static T Editor<T>(Control page, string name) where T : Control
		{
			// The editor is the only control of type T inside the variable control, for example
			// its TextBox or ComboBox; any other count throws.
			return All(Variable(page, name)).OfType<T>().Single();
		}

		/// <summary>Types a value into a text field and leaves it.</summary>
		static void Type(Control page, string name, string text)
		{
			TextBox box = Editor<TextBox>(page, name);
			box.Text = text;
			// Raising the protected OnValidated by reflection fires Validated as leaving the field
			// would, without needing focus; the screen acts on that event, not on the Text change.
			typeof(Control).GetMethod("OnValidated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { EventArgs.Empty });
			Pump(50);
		}

		static void Press(Control parent, string button)
		{
			((Button)Find(parent, button)).PerformClick();
			Pump(50);
		}

		/// <summary>
		/// Mono opens a document or web address by running the program that PATH holds under its
		/// name; this puts one there that records the call.
		/// </summary>
		Func<bool> WatchOpen(string document)
		{
			string program = m_OpenRoot + "/" + document;
			// The record name is the whole script path with each slash turned into an underscore,
			// so Path.GetFileName keeps it as one flat file name directly in the root.
			string record = program.Replace("/", "_") + ".opened";
			Directory.CreateDirectory(Path.GetDirectoryName(program));
			// The script writes the name it was run under into the record, so the record exists
			// only once this exact document has been launched.
			File.WriteAllText(program, "#!/bin/sh\necho \"$0\" > '" + Path.Combine(m_OpenRoot, Path.GetFileName(record)) + "'\n");
			// The script must be executable before anything can launch it, so chmod is run
			// directly and awaited.
			System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("chmod", "+x \"" + program + "\"") { UseShellExecute = false }).WaitForExit();
			// Putting the root first on PATH makes the watching script win over any real program
			// of the same name.
			Environment.SetEnvironmentVariable("PATH", m_OpenRoot + ":" + Environment.GetEnvironmentVariable("PATH"));
			// The returned check turns true once the script has run and written its record.
			return () => File.Exists(Path.Combine(m_OpenRoot, Path.GetFileName(record)));
		}

		static string FileUri(string path)
		{
			return new Uri(path).AbsoluteUri;
		}

		[Fact]
		public void OutputConfiguration_PdoSlotFollowsPreviousAndCountFollowsSlots()
		{
			ctrlConfiguration configuration = OpenConfiguration();
			Control page = ShowPage(configuration, "DisplaySensorOutputConfigurationCanOpen", "DisplaySensorOutputConfigurationCanOpen");
			// At the start, the slot after the filled ones is editable and the slot beyond it is
			// not.
			Assert.True(Editor<ComboBox>(page, "VarPDOMapping3").Enabled);
			Assert.False(Editor<ComboBox>(page, "VarPDOMapping4").Enabled);

			// Choosing the first entry empties slot 2, so the count drops to 1 and slot 3 is
			// disabled because it no longer follows a filled slot.
			Editor<ComboBox>(page, "VarPDOMapping2").SelectedIndex = 0;
			Pump(50);
			Assert.Equal(1, Item(m_Gui.Frame, "VarPDOMappingCount").ValueObject);
			Assert.False(Editor<ComboBox>(page, "VarPDOMapping3").Enabled);

			// Filling slots 2 and 3 raises the count to 3 and makes slot 4 editable.
			Editor<ComboBox>(page, "VarPDOMapping2").SelectedIndex = 3;
			Editor<ComboBox>(page, "VarPDOMapping3").SelectedIndex = 2;
			Pump(50);
			Assert.Equal(3, Item(m_Gui.Frame, "VarPDOMappingCount").ValueObject);
			Assert.True(Editor<ComboBox>(page, "VarPDOMapping4").Enabled);
		}

		[Fact]
		public void UploadAndDownloadButtons_ReadAndWriteTheSensor()
		{
			ctrlConfiguration configuration = OpenConfiguration();
			// Puts 33 at 0x4000 in the simulated sensor, so the upload brings a rate that differs
			// from the default.
			m_Gui.Sensor.Download(0x4000, 2, new byte[] { 33, 0 });
			Press(configuration, "btUpload");
			Assert.True(WaitFor(() => (int)Item(m_Gui.Frame, "VarMeasurementRate").ValueObject == 33));

			// These values are set straight on the data items, not through editors, and the
			// download must still send them.
			Item(m_Gui.Frame, "VarPDOMapping2").ValueObject = 3;
			Item(m_Gui.Frame, "VarLEDConfiguration").ValueObject = 2;
			Press(configuration, "btDownload");
			// The download must write to 0x4001 and must end with a write to 0x1800, which is
			// checked as the last entry of the write log.
			Assert.True(WaitFor(() => m_Gui.Sensor.WriteLog.Any(w => w.Item1 == 0x4001)));
			Assert.True(WaitFor(() => m_Gui.Sensor.WriteLog.Last().Item1 == 0x1800));
			byte[] data;
			// Reading 0x1A00 and 0x4001 back from the sensor proves that the mapping and LED
			// values arrived as stored bytes.
			m_Gui.Sensor.Upload(0x1A00, 2, out data);
			Assert.Equal(0x20000308u, BitConverter.ToUInt32(data, 0));
			m_Gui.Sensor.Upload(0x4001, 1, out data);
			Assert.Equal(2, data[0]);
		}

		[Fact]
		public void EvaluationPage_ClampsRefusedValueWithMessageAndWritesOnlineAtOnce()
		{
			ctrlConfiguration configuration = OpenConfiguration();
			List<string> errors = new List<string>();
			// Records each dialog text and answers ok, so the range message can be checked without
			// a modal box.
			m_Gui.Frame.DialogHandler = (type, buttons, text) => { errors.Add(text); return "ok"; };
			Control page = ShowPage(configuration, "DisplaySensorOutputConfigurationCanOpen", "DisplaySensorConfigurationEvaluation");

			// 500 is above the bound, so the item is clamped to 100, the editor shows 100 and the
			// message names both numbers.
			Type(page, "VarMeasurementRate", "500");

			Assert.Equal(100, Item(m_Gui.Frame, "VarMeasurementRate").ValueObject);
			Assert.Contains("100", Editor<TextBox>(page, "VarMeasurementRate").Text);
			Assert.Contains(errors, e => e.Contains("500") && e.Contains("100"));

			// Once online, a valid typed value goes to the sensor at 0x4000 right away, without
			// Apply.
			m_Gui.GoOnline();
			Type(page, "VarMeasurementRate", "25");
			Assert.True(WaitFor(() => m_Gui.Sensor.WriteLog.Any(w => w.Item1 == 0x4000 && w.Item2 == 2 && w.Item3[0] == 25)));
		}

		[Fact]
		public void ApplyDiscardDefault_KeepEditsUntilAppliedAndResetStoredValues()
		{
			ctrlConfiguration configuration = OpenConfiguration();
			Control page = ShowPage(configuration, "DisplayInformation", "DisplaySensorInformation");
			ctrlTreeControl tree = All(configuration).OfType<ctrlTreeControl>().Single();

			// Offline on this page a typed value stays pending: the data item keeps its empty
			// default and the tree node gets a trailing asterisk.
			Type(page, "VarFunctionTag", "Level A");
			Assert.Equal("", Item(m_Gui.Frame, "VarFunctionTag").ValueObject);
			Assert.Contains(Nodes(tree), text => text.StartsWith("Sensor information") && text.EndsWith("*"));
			// Discard drops the pending edit and refreshes the editor from the unchanged item.
			Press(configuration, "btDiscard");
			Assert.Equal("", Editor<TextBox>(page, "VarFunctionTag").Text);

			Type(page, "VarFunctionTag", "Level B");
			// Apply stores the pending text and removes every asterisk marker from the tree.
			Press(configuration, "btApply");
			Assert.Equal("Level B", Item(m_Gui.Frame, "VarFunctionTag").ValueObject);
			Assert.DoesNotContain(Nodes(tree), text => text.EndsWith("*"));

			// Default resets stored values to their defaults, both the applied tag and a rate set
			// directly on the item.
			Item(m_Gui.Frame, "VarMeasurementRate").ValueObject = 42;
			Press(configuration, "btDefault");
			Assert.Equal("", Item(m_Gui.Frame, "VarFunctionTag").ValueObject);
			Assert.Equal(10, Item(m_Gui.Frame, "VarMeasurementRate").ValueObject);
		}

		[Fact]
		public void ServicePage_RestoresAfterQuestionAndOpensProductWebSite()
		{
			ctrlConfiguration configuration = OpenConfiguration();
			// Watchers must exist before the buttons are pressed, because each one only sees
			// launches made after it was created.
			Func<bool> website = WatchOpen("https://www.dordevel-quadalio.com/mwd25m");
			Func<bool> dtmlink = WatchOpen("http://www.vendor.example");
			configuration.ShowDisplay("DisplaySensorService");
			Pump(50);
			m_Gui.GoOnline();
			m_Gui.Sensor.Download(0x4000, 2, new byte[] { 50, 0 });
			List<string> questions = new List<string>();
			// Answers yes to the factory reset question and ok to every other dialog, recording
			// the dialog types in order.
			m_Gui.Frame.DialogHandler = (type, buttons, text) => { questions.Add(type); return type == "question" ? "yes" : "ok"; };

			Press(configuration, "btResetToFactoryDefaults");
			Assert.Equal("question", questions.First());
			// The information dialog follows when the reset is done; after that the sensor holds
			// 10 again instead of the 50 written above.
			Assert.True(WaitFor(() => questions.Contains("information")));
			byte[] data;
			m_Gui.Sensor.Upload(0x4000, 2, out data);
			Assert.Equal(10, data[0]);

			Press(configuration, "btProductWebSite");
			Assert.True(WaitFor(website));
			configuration.ShowDisplay("DisplayInformationAbout");
			Pump(50);
			// The link is clicked by raising the protected OnLinkClicked with its first link.
			LinkLabel link = All(Find(configuration, "panelDisplay")).OfType<LinkLabel>().Single(l => l.Name == "lblLinkPF");
			typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
			Assert.True(WaitFor(dtmlink));
		}

		[Fact]
		public void ConnectDataValidation_OpensOnDifferenceAndItsButtonsUploadDownloadOrCancel()
		{
			m_Gui.StartFrame();
			// Only the connect-time dialog request is watched here; the configuration screen is
			// never opened.
			string dialog = null;
			m_Gui.Frame.DialogControlRequested += call => { dialog = call; return true; };
			// 42 differs from the sensor's value, so each Connect below finds a difference and
			// requests function 500.
			Item(m_Gui.Frame, "VarMeasurementRate").ValueObject = 42;
			foreach (string choice in new[] { "btUpload", "btDownload", "btCancel" })
			{
				dialog = null;
				Assert.True(m_Gui.Frame.Connect());
				Assert.True(WaitFor(() => dialog != null));
				Assert.Equal(500, FdtFrame.GetFunctionId(dialog));
				Control validation = m_Gui.Open(500);
				Assert.IsType<ctrlConnectUpDownload>(validation);
				string closed = null;
				// Pressing a button must ask the frame to close the invoke id Gui500 that Open
				// passed to Init.
				m_Gui.Frame.CloseControlRequested += invoke => { closed = invoke; return true; };
				Press(validation, choice);
				Assert.Equal("Gui500", closed);
				if (choice == "btUpload")
				{
					// Upload brings the sensor's 10 into the item; setting 42 again keeps a
					// difference for the next round.
					Assert.True(WaitFor(() => (int)Item(m_Gui.Frame, "VarMeasurementRate").ValueObject == 10));
					Item(m_Gui.Frame, "VarMeasurementRate").ValueObject = 42;
				}
				else if (choice == "btDownload")
				{
					// Download writes 42 to the sensor; putting 10 back restores the difference
					// for the next round.
					Assert.True(WaitFor(() => m_Gui.Sensor.WriteLog.Any(w => w.Item1 == 0x4000 && w.Item2 == 2 && w.Item3[0] == 42)));
					m_Gui.Sensor.Download(0x4000, 2, new byte[] { 10, 0 });
				}
				else
				{
					// Cancel leaves the connection offline.
					Assert.True(WaitFor(() => Bo(m_Gui.Frame).CommModule.IsOffline));
				}
				// Each round ends offline with the dialog's form closed, so the next Connect
				// starts from the same state.
				m_Gui.Frame.Disconnect();
				Assert.True(WaitFor(() => Bo(m_Gui.Frame).CommModule.IsOffline));
				validation.FindForm().Close();
			}
		}

		[Fact]
		public void HamburgerMenuAndHelp_SaveLoadPrintAndOpenHelpOfShownScreen()
		{
			ctrlConfiguration configuration = OpenConfiguration();
			// The menu is a private field of the base container; it is read by reflection so its
			// items can be clicked without opening the menu.
			ContextMenu menu = (ContextMenu)typeof(ctrlBaseContainerWithTree).GetField("m_HamburgerMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(configuration);
			string file = Path.Combine(m_OpenRoot, "dataset.csv");
			Directory.CreateDirectory(m_OpenRoot);
			// Replaces the file prompt with a fixed path; the finally block resets this static
			// hook so other tests see the prompt unchanged.
			ExportImportDeviceData.AskFileName = save => file;
			try
			{
				Item(m_Gui.Frame, "VarApplicationTag").ValueObject = "Silo 4";
				menu.MenuItems.Cast<MenuItem>().Single(m => (string)m.Tag == "ButtonSaveData").PerformClick();
				// The export holds each item as a quoted name and a quoted value separated by a
				// semicolon.
				Assert.Contains("\"VarApplicationTag\";\"Silo 4\"", File.ReadAllText(file));
				Item(m_Gui.Frame, "VarApplicationTag").ValueObject = "";
				menu.MenuItems.Cast<MenuItem>().Single(m => (string)m.Tag == "ButtonLoadData").PerformClick();
				Assert.Equal("Silo 4", Item(m_Gui.Frame, "VarApplicationTag").ValueObject);
			}
			finally
			{
				ExportImportDeviceData.AskFileName = null;
			}

			// Print writes the documentation XML into the temp folder, named after the device, and
			// opens it as a file URI, which this watcher catches.
			Func<bool> print = WatchOpen(FileUri(Path.Combine(Path.GetTempPath(), Device + "_Documentation.xml")));
			menu.MenuItems.Cast<MenuItem>().Single(m => (string)m.Tag == "ButtonPrint").PerformClick();
			Assert.True(WaitFor(print));
			Assert.Contains("DTMDocumentationSchema", File.ReadAllText(Path.Combine(Path.GetTempPath(), Device + "_Documentation.xml")));

			// Page help files live in an html folder next to the main help file named by
			// VarHelpFile.
			string help = Path.Combine(Path.GetDirectoryName((string)Item(m_Gui.Frame, "VarHelpFile").ValueObject), "html");
			Func<bool> index = WatchOpen(FileUri((string)Item(m_Gui.Frame, "VarHelpFile").ValueObject));
			// Function 190 opens the main help file itself.
			Assert.True(m_Gui.Frame.InvokeFunction(190));
			Assert.True(WaitFor(index));
			Func<bool> trend = WatchOpen(FileUri(Path.Combine(help, "SensorConfigurationEvaluation.html")));
			ShowPage(configuration, "DisplaySensorOutputConfigurationCanOpen", "DisplaySensorConfigurationEvaluation");
			((Button)new[] { "btHelp1", "btHelp2" }.Select(name => Find(configuration, name)).First(b => b.Visible)).PerformClick();
			Assert.True(WaitFor(trend));
			Func<bool> service = WatchOpen(FileUri(Path.Combine(help, "SensorService.html")));
			configuration.ShowDisplay("DisplaySensorService");
			Pump(50);
			// The F1 handling follows the active control, so the shown display is made active
			// first.
			configuration.ActiveControl = All(Find(configuration, "panelDisplay")).OfType<ctrlBaseDisplayControl>().Single();
			// 0x100 is the Windows key-down message; passing it through the container's protected
			// key preview acts as pressing F1 on the service page.
			Message f1 = Message.Create(configuration.Handle, 0x100, (IntPtr)Keys.F1, IntPtr.Zero);
			object[] args = { f1 };
			typeof(ctrlBaseContainerWithTree).GetMethod("ProcessKeyPreview", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(configuration, args);
			Assert.True(WaitFor(service));
		}
	}
}
