// Stands in for the start of the FDT frame application: options, starting the DTM, output for unattended runs.
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;

namespace FdtFrameStub
{
	static class Program
	{
		#region Options
		/// <summary>The command line: --device &lt;name&gt;, --connect, --sensor-settings &lt;file&gt;, --exit-after &lt;seconds&gt;.</summary>
		class Options
		{
			public string Device = "MWD25M-L2M-B16";
			public bool Connect;
			/// <summary>Identity of the simulated sensor; SimulatedSensor.xml beside the exe by default.</summary>
			public string SensorSettings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SimulatedSensor.xml");
			public int ExitAfter = 3;

			public static Options Parse(string[] args)
			{
				Options options = new Options();
				for (int i = 0; i < args.Length; i++)
				{
					switch (args[i])
					{
						case "--device":
							options.Device = Value(args, ref i);
							break;
						case "--connect":
							options.Connect = true;
							break;
						case "--sensor-settings":
							options.SensorSettings = Value(args, ref i);
							break;
						case "--exit-after":
							options.ExitAfter = int.Parse(Value(args, ref i), CultureInfo.InvariantCulture);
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
				frame.Channel = new CanChannel(SimulatedMwd25m.FromSettings(options.SensorSettings));
				frame.Start(options.Device);
				PrintInformation(frame.GetInformation());
				Console.WriteLine("Functions:");
				foreach (var function in frame.GetFunctions())
				{
					Console.WriteLine("  " + function.Id + " " + function.Name + " (" + function.Type + ")");
				}
				if (options.Connect)
				{
					frame.Connect();
					Thread.Sleep(options.ExitAfter * 1000);
					frame.Release();
					Thread.Sleep(500);
				}
				return 0;
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine("Error: " + ex);
				return 1;
			}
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
