// Stands in for the start of the FDT frame application: options, starting the DTM, its window or console output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace FdtFrameStub
{
	static class Program
	{
		#region Options
		/// <summary>
		/// The command line: --console, --device &lt;name&gt;, --connect, --sensor-settings &lt;file&gt;,
		/// --open &lt;functionId&gt; (repeatable), --language &lt;lcid&gt;, --exit-after &lt;seconds&gt;.
		/// </summary>
		class Options
		{
			public bool Console;
			public string Device = "MWD25M-L2M-B16";
			public bool Connect;
			/// <summary>Identity of the simulated sensor; SimulatedSensor.xml beside the exe by default.</summary>
			public string SensorSettings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SimulatedSensor.xml");
			public List<int> Open = new List<int>();
			public int Language;
			/// <summary>Seconds until the program closes itself; 0: never (the console mode waits 3 s when connected).</summary>
			public int ExitAfter;

			public static Options Parse(string[] args)
			{
				Options options = new Options();
				for (int i = 0; i < args.Length; i++)
				{
					switch (args[i])
					{
						case "--console":
							options.Console = true;
							break;
						case "--device":
							options.Device = Value(args, ref i);
							break;
						case "--connect":
							options.Connect = true;
							break;
						case "--sensor-settings":
							options.SensorSettings = Value(args, ref i);
							break;
						case "--open":
							options.Open.Add(Number(args, ref i));
							break;
						case "--language":
							options.Language = Number(args, ref i);
							break;
						case "--exit-after":
							options.ExitAfter = Number(args, ref i);
							break;
						default:
							throw new ArgumentException("Unknown option " + args[i]);
					}
				}
				return options;
			}

			static string Value(string[] args, ref int i)
			{
				if (i + 1 >= args.Length)
				{
					throw new ArgumentException("Option " + args[i] + " needs a value");
				}
				return args[++i];
			}

			static int Number(string[] args, ref int i)
			{
				return int.Parse(Value(args, ref i), CultureInfo.InvariantCulture);
			}
		}
		#endregion

		[STAThread]
		static void Main(string[] args)
		{
			Environment.ExitCode = Run(args);
		}

		static int Run(string[] args)
		{
			FdtFrame frame = new FdtFrame();
			frame.Logged += line => Console.WriteLine("DTM: " + line);
			try
			{
				Options options = Options.Parse(args);
				return options.Console ? RunConsole(frame, options) : RunWindow(frame, options);
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine("Error: " + ex);
				return 1;
			}
		}

		/// <summary>The frame's window; the channel is made after the first Form so that it answers on the GUI thread.</summary>
		static int RunWindow(FdtFrame frame, Options options)
		{
			Application.EnableVisualStyles();
			Application.ThreadException += (s, e) => frame.AddLog("Exception: " + e.Exception);
			FrameWindow window = new FrameWindow(frame);
			frame.Channel = new CanChannel(SimulatedMwd25m.FromSettings(options.SensorSettings));
			frame.Start(options.Device);
			window.Shown += (s, e) =>
			{
				if (options.Language != 0)
				{
					window.SetLanguage(options.Language);
				}
				foreach (int functionId in options.Open)
				{
					try
					{
						window.OpenFunction(functionId);
					}
					catch (Exception ex)
					{
						frame.AddLog("Exception: " + ex);
					}
				}
				if (options.Connect)
				{
					window.Run("Connect", frame.Connect);
				}
			};
			if (options.ExitAfter > 0)
			{
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = options.ExitAfter * 1000 };
				timer.Tick += (s, e) =>
				{
					timer.Stop();
					// an open MessageBox or modal dialog keeps Mono's message loop alive after Application.Exit()
					new Thread(() => { Thread.Sleep(3000); Environment.Exit(3); }) { IsBackground = true }.Start();
					Application.Exit();
				};
				timer.Start();
			}
			Application.Run(window);
			return 0;
		}

		/// <summary>Prints the DTM's information and functions; with --connect goes online for a while.</summary>
		static int RunConsole(FdtFrame frame, Options options)
		{
			frame.Channel = new CanChannel(SimulatedMwd25m.FromSettings(options.SensorSettings));
			frame.Start(options.Device);
			if (options.Language != 0)
			{
				frame.SetLanguage(options.Language);
			}
			PrintInformation(frame.GetInformation());
			Console.WriteLine("Functions:");
			foreach (var function in frame.GetFunctions())
			{
				Console.WriteLine("  " + function.Id + " " + function.Name + " (" + function.Type + ")");
			}
			if (options.Connect)
			{
				frame.Connect();
				Thread.Sleep((options.ExitAfter > 0 ? options.ExitAfter : 3) * 1000);
				frame.Release();
				Thread.Sleep(500);
			}
			return 0;
		}

		/// <summary>Prints DtmInfo and the bus categories of the DTM information XML.</summary>
		static void PrintInformation(string information)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(information);
			XmlElement info = (XmlElement)doc.SelectSingleNode("//*[local-name()='DtmInfo']");
			Console.WriteLine("Name: " + info.GetAttribute("name"));
			Console.WriteLine("Vendor: " + info.GetAttribute("vendor"));
			Console.WriteLine("Version: " + info.GetAttribute("version") + " (main version " + info.GetAttribute("mainVersion") + ")");
			Console.WriteLine("Date: " + info.GetAttribute("date"));
			foreach (XmlElement bus in doc.SelectNodes("//*[local-name()='BusCategory']"))
			{
				Console.WriteLine("Bus category: " + bus.GetAttribute("busCategory") + " (" + bus.GetAttribute("busId") + ")");
			}
		}
	}
}
