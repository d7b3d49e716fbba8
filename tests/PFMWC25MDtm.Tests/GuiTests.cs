/*
 * Hosts the DTM's GUI controls as a frame would. StartFrame installs a Windows Forms
 * synchronization context, then creates a simulated sensor behind a CAN channel and starts the
 * frame. Open creates a control from the function's ProgId in its own form and initializes it with
 * the DTM, and GoOnline connects and waits for the first sensor values. Other test classes keep an
 * instance for these steps and import the static helpers All, Texts, Click and Find to reach
 * controls by type, name or visible text. Its own tests cover the configuration tree and pages,
 * information pages, live distance, About, language change and COM registration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using FdtFrameStub;
using Jigfdt.Fdt100;
using Microsoft.Win32;
using SELBERO.PF.BaseUi.UI.Container;
using SELBERO.PF.BaseUi.UI.Controls;
using SELBERO.PF.MWD25M.UI.Container;
using Xunit;
using static PFMWC25MDtm.Tests.CommunicationTests;
using static PFMWC25MDtm.Tests.DtmStartTests;

namespace PFMWC25MDtm.Tests
{
	/// <summary>Jobs 15 (in part), 16, 10 on screen, 23 and 24: the DTM's GUI controls hosted as the frame hosts them.</summary>
	public class GuiTests : IDisposable
	{
		/// <summary>
		/// Every form made by Open; Dispose disposes them together.
		/// </summary>
		readonly List<Form> m_Forms = new List<Form>();
		internal FdtFrame Frame;
		internal SimulatedMwd25m Sensor;

		public void Dispose()
		{
			// Frame is null when a test never started it.
			if (Frame != null)
			{
				Frame.Disconnect();
			}
			m_Forms.ForEach(form => form.Dispose());
		}

		/// <summary>Starts the DTM with the channel answering on this thread, as in the frame window.</summary>
		internal FdtFrame StartFrame()
		{
			// Installed before the sensor, channel and frame are created, so anything that
			// captures the current context gets the Windows Forms one for this thread.
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			Sensor = new SimulatedMwd25m();
			Frame = new FdtFrame { Channel = new CanChannel(Sensor) };
			Frame.Start(Device);
			return Frame;
		}

		/// <summary>Creates the function's GUI control by its ProgId, hands it the DTM and shows it in a form.</summary>
		internal Control Open(int functionId)
		{
			// The control is created from the ProgId the frame reports for the function.
			Control control = (Control)Frame.CreateControl(Frame.GetGuiProgId(functionId));
			Form form = new Form { ClientSize = new System.Drawing.Size(900, 600) };
			control.Dock = DockStyle.Fill;
			form.Controls.Add(control);
			m_Forms.Add(form);
			// The form is shown before Init, so the control already has its window when it
			// receives the DTM.
			form.Show();
			// The invoke id is Gui followed by the function id, e.g. Gui500, which later close
			// requests carry.
			Assert.True(((IDtmActiveXControl)control).Init("Gui" + functionId, FdtFrame.FunctionCall(functionId), (IDtm)Frame.Dtm));
			Pump(200);
			return control;
		}

		internal void GoOnline()
		{
			Assert.True(Frame.Connect());
			// Connect alone is not enough: the wait holds until the business object is online and
			// the online PDO count reads 2, so later steps see sensor values.
			Assert.True(WaitFor(() => Bo(Frame).IsOnline && (int)Item(Frame, "VarPDOMappingCount").ValueObjectOnline == 2));
		}

		internal static IEnumerable<Control> All(Control parent)
		{
			// Yields in pre-order, each control before its own children, down the whole tree.
			foreach (Control child in parent.Controls)
			{
				yield return child;
				foreach (Control grandchild in All(child))
				{
					yield return grandchild;
				}
			}
		}

		/// <summary>The texts of the visible controls of the shown page.</summary>
		internal static List<string> Texts(Control parent)
		{
			// Visible is false for controls under a hidden parent, so only the shown page's texts
			// come out; UserControl instances are left out.
			return All(parent).Where(c => c.Visible && !(c is UserControl)).Select(c => c.Text).ToList();
		}

		internal static void Click(Control control)
		{
			// Raising the protected OnClick fires Click on controls that have no PerformClick,
			// such as tile buttons.
			typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
		}

		internal static Control Find(Control parent, string name)
		{
			// Searches all descendants; First throws when no control has the name.
			return parent.Controls.Find(name, true).First();
		}

		[Fact]
		public void Configuration_ShowsTreeTilesAndPagesWithEnglishCaptions()
		{
			StartFrame();
			ctrlConfiguration configuration = (ctrlConfiguration)Open(100);

			ctrlTreeControl tree = All(configuration).OfType<ctrlTreeControl>().Single();
			// The level-0 tree captions and the first page's tiles must appear in English and in
			// this order.
			Assert.Equal(new[] { "Information", "Configuration", "Sensor analysis", "Service" },
				tree.DisplayItemList.Where(i => i.NodeLevel == 0).Select(i => i.Caption));
			Control display = Find(configuration, "panelDisplay");
			Assert.Equal(new[] { "Sensor information", "CANopen information", "DTM information" },
				All(display).OfType<ctrlTileButton>().Select(t => t.DisplayItem.Caption));

			Assert.True(configuration.ShowDisplay("DisplaySensorOutputConfigurationCanOpen"));
			Pump(100);
			Click(All(display).OfType<ctrlTileButton>().Single(t => t.DisplayItem.DisplayName == "DisplaySensorConfigurationEvaluation"));
			Pump(100);
			Assert.Contains(Bo(Frame).GetLangString("VarFilterStrength"), Texts(display));
			Assert.Contains("10", Texts(display));
			((Button)Find(configuration, "btNext")).PerformClick();
			Pump(100);
			Assert.Contains(Bo(Frame).GetLangString("VarLEDConfiguration"), Texts(display));
			((Button)Find(configuration, "btPrev")).PerformClick();
			((Button)Find(configuration, "btPrev")).PerformClick();
			Pump(100);
			Assert.Contains("1000", Texts(display));
			// No visible text anywhere on the screen may contain a hash sign.
			Assert.DoesNotContain(Texts(configuration), text => text.Contains("#"));
			Assert.Contains(Device, Texts(configuration));
			// An unknown display name is refused with false.
			Assert.False(configuration.ShowDisplay("NoSuchPage"));
		}

		[Fact]
		public void InformationPages_ShowDtmValuesOfflineAndSensorValuesAfterUpload()
		{
			StartFrame();
			ctrlConfiguration configuration = (ctrlConfiguration)Open(100);
			configuration.ShowDisplay("DisplayInformationCANOpen");
			Pump(100);
			Control display = Find(configuration, "panelDisplay");
			Assert.Contains("16", Texts(display));
			// Offline, the CANopen page shows the DTM's own node id but not the sensor's identity,
			// which appears only after the upload.
			Assert.DoesNotContain("1325", Texts(display));

			GoOnline();
			Frame.Upload();

			Assert.True(WaitFor(() => Texts(display).Contains("1325")));
			Assert.Contains("0x61AA", Texts(display));
			configuration.ShowDisplay("DisplaySensorInformation");
			Pump(100);
			Assert.Contains("Dordevel+Quadalio", Texts(display));
			Assert.Contains("12345678", Texts(display));
		}

		[Fact]
		public void OnlineView_ShowsLiveDistanceWhileOnline()
		{
			StartFrame();
			ctrlConfiguration configuration = (ctrlConfiguration)Open(100);
			Control distance = Find(configuration, "lblDistance");
			// -/- is shown offline; online the text ends in mm and changes as new readings arrive,
			// and -/- returns after disconnecting.
			Assert.Equal("-/-", distance.Text);

			GoOnline();
			Assert.True(WaitFor(() => distance.Text.EndsWith(" mm")));
			string first = distance.Text;
			Assert.True(WaitFor(() => distance.Text != first));

			Frame.Disconnect();
			Assert.True(WaitFor(() => distance.Text == "-/-"));
		}

		[Fact]
		public void About_ShowsDtmVersionAndBuildDate()
		{
			StartFrame();
			Control about = Open(300);

			Assert.IsType<ctrlAbout>(about);
			Assert.Contains("1.0.0.2", Texts(about));
			// The date is formatted with the current culture's short date, so the test holds under
			// any culture.
			Assert.Contains(new DateTime(2023, 11, 2).ToShortDateString(), Texts(about));
			Assert.Contains(Bo(Frame).GetLangString("LabelDeviceDescription"), Texts(about));
		}

		[Fact]
		public void LanguageChange_RelabelsOpenScreen()
		{
			StartFrame();
			ctrlConfiguration configuration = (ctrlConfiguration)Open(100);
			ctrlTreeControl tree = All(configuration).OfType<ctrlTreeControl>().Single();

			// 1031 switches the open screen to German captions and 1033 switches it back to
			// English, without reopening it.
			Assert.True(Frame.SetLanguage(1031));
			Pump(100);

			Assert.Contains("Konfiguration", tree.DisplayItemList.Select(i => i.Caption));
			Assert.Contains("Information", Texts(configuration));
			configuration.ShowDisplay("DisplaySensorInformation");
			Pump(100);
			Assert.Contains("Sensorinformation", Texts(configuration));
			Assert.Contains("Seriennummer", Texts(configuration));
			configuration.ShowDisplay("DisplaySensorConfigurationEvaluation");
			Pump(100);
			Assert.Contains("Mittelwert", All(configuration).OfType<ComboBox>().SelectMany(c => c.Items.Cast<string>()));
			Assert.True(Frame.SetLanguage(1033));
			Pump(100);
			Assert.Contains("Configuration", tree.DisplayItemList.Select(i => i.Caption));
		}

		[Fact]
		public void GuiComRegistration_WritesAndRemovesControlKeys()
		{
			foreach (Type type in new[] { typeof(ctrlConfiguration), typeof(ctrlAbout), typeof(ctrlConnectUpDownload), typeof(ctrlLogSettings) })
			{
				string clsid = @"CLSID\" + type.GUID.ToString("B");
				// The CLSID key is created first, because registration writes below it.
				Registry.ClassesRoot.CreateSubKey(clsid).Close();
				List<Type> hierarchy = new List<Type>();
				// Collects the type and all its base types, since a register function can be
				// declared on any of them.
				for (Type t = type; t != null; t = t.BaseType)
				{
					hierarchy.Add(t);
				}
				Invoke(hierarchy, typeof(ComRegisterFunctionAttribute), type);
				using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(clsid))
				{
					Assert.Equal(new[] { "control", "miscstatus", "typelib", "version" }, key.GetSubKeyNames().Select(n => n.ToLowerInvariant()).OrderBy(n => n));
					// The MiscStatus default value is compared as a string.
					Assert.Equal("131457", key.OpenSubKey("MiscStatus").GetValue(""));
				}
				Invoke(hierarchy, typeof(ComUnregisterFunctionAttribute), type);
				using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(clsid))
				{
					// After unregistering, the key must be gone or hold no subkeys.
					Assert.True(key == null || key.GetSubKeyNames().Length == 0, type.Name);
				}
				// Cleanup does not throw if the key is already gone.
				Registry.ClassesRoot.DeleteSubKeyTree(clsid, false);
			}
		}

		static void Invoke(List<Type> hierarchy, Type attribute, Type registered)
		{
			foreach (Type t in hierarchy)
			{
				// DeclaredOnly finds each static method once, on the type that declares it; every
				// method marked with the attribute is called with the registered type, starting
				// from the most derived class.
				foreach (MethodInfo method in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.IsDefined(attribute, false)))
				{
					method.Invoke(null, new object[] { registered });
				}
			}
		}
	}
}
