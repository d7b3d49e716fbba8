/*
 * Runs the DTM inside FdtFrame, with a CanChannel whose other end is a SimulatedMwd25m, and checks
 * connect validation, upload, download, online writes, live values, logging, echo sampling,
 * factory restore and EMCY handling. Frames are started on a Windows Forms synchronization context
 * on the test thread, so each wait goes through WaitFor or Pump, which pump that thread's messages
 * for the channel's answers to arrive. Outcomes are checked on the DTM's data items, on the
 * frame's log and directly on the sensor's object dictionary and WriteLog, bypassing the DTM.
 * Every started frame is disconnected on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using FdtFrameStub;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;
using SELBERO.PROTOCOL.CAN.Communication;
using Xunit;
using static PFMWC25MDtm.Tests.DtmStartTests;

namespace PFMWC25MDtm.Tests
{
	/// <summary>Jobs 5, 7-10, 12-14 and 22: the DTM with the channel stand-in and the simulated sensor.</summary>
	public class CommunicationTests : IDisposable
	{
		/// <summary>
		/// Holds every frame a test started, so Dispose disconnects even frames whose sensor and
		/// channel are no longer referenced.
		/// </summary>
		readonly List<FdtFrame> m_Frames = new List<FdtFrame>();
		/// <summary>
		/// Belong to the most recent StartFrame; a second StartFrame in one test replaces both, so
		/// later SensorValue, WriteLog and m_Channel checks see only the newest sensor.
		/// </summary>
		SimulatedMwd25m m_Sensor;
		CanChannel m_Channel;

		public void Dispose()
		{
			m_Frames.ForEach(frame => frame.Disconnect());
		}

		/// <summary>
		/// Polls the condition about every 10 ms and runs Application.DoEvents in between, because
		/// answers only arrive while messages are pumped; returns false once more than timeoutms
		/// has passed.
		/// </summary>
		internal static bool WaitFor(Func<bool> condition, int timeoutms = 5000)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition())
			{
				if (watch.ElapsedMilliseconds > timeoutms)
				{
					return false;
				}
				Application.DoEvents();
				Thread.Sleep(10);
			}
			return true;
		}

		/// <summary>Lets the channel's answers run, as the frame's message loop does.</summary>
		internal static void Pump(int ms)
		{
			// The condition is never true, so this always pumps for the full time, and the false
			// result is ignored.
			WaitFor(() => false, ms);
		}

		/// <summary>The channel answers on this thread's message loop, as in the frame.</summary>
		FdtFrame StartFrame(SimulatedMwd25m sensor = null)
		{
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			m_Sensor = sensor ?? new SimulatedMwd25m();
			m_Channel = new CanChannel(m_Sensor);
			FdtFrame frame = new FdtFrame { Channel = m_Channel };
			frame.Start(Device);
			m_Frames.Add(frame);
			return frame;
		}

		/// <summary>Connected, validated, and the connect read done (its last object is the mapping count).</summary>
		FdtFrame StartOnline(SimulatedMwd25m sensor = null)
		{
			FdtFrame frame = StartFrame(sensor);
			Assert.True(frame.Connect());
			// 2 is the sensor's default object count in 0x1A00/0, so the wait ends only once that
			// value has been read online.
			Assert.True(WaitFor(() => Bo(frame).IsOnline && (int)Item(frame, "VarPDOMappingCount").ValueObjectOnline == 2));
			return frame;
		}

		long SensorValue(ushort index, byte subindex)
		{
			byte[] data;
			Assert.Equal(0u, m_Sensor.Upload(index, subindex, out data));
			// Decodes little-endian by length (1, 2 or 4 bytes), the byte order the simulated
			// sensor stores.
			return data.Length == 1 ? data[0] : data.Length == 2 ? BitConverter.ToUInt16(data, 0) : BitConverter.ToUInt32(data, 0);
		}

		static void Press(FdtFrame frame, string button)
		{
			Bo(frame).WriteUIValue(Item(frame, button), 1);
		}

		static string ErrorLine(FdtFrame frame)
		{
			return frame.Log.LastOrDefault(line => line.StartsWith("Error:"));
		}

		class SensorRefusingOperatingHours : SimulatedMwd25m
		{
			/// <summary>
			/// Every subindex of 0x2001 is refused with the sensor's "object does not exist" code;
			/// all other reads go to the normal dictionary.
			/// </summary>
			public override uint Upload(ushort index, byte subIndex, out byte[] data)
			{
				data = null;
				return index == 0x2001 ? 0x06020000u : base.Upload(index, subIndex, out data);
			}
		}

		[Fact]
		public void Connect_ValidatesRightSensorAndRefusesOtherProductCode()
		{
			FdtFrame frame = StartOnline();
			Assert.Contains("Online: True", frame.Log);

			string settings = Path.GetTempFileName();
			// Only the product code is overridden (4711 instead of 25002), so vendor, revision and
			// node id still match.
			File.WriteAllText(settings, "<SimulatedSensor ProductCode=\"4711\"/>");
			FdtFrame wrong = StartFrame(SimulatedMwd25m.FromSettings(settings));
			Assert.True(wrong.Connect());
			// m_Channel is now the second frame's channel, so this waits for that connection to be
			// dropped after validation fails.
			Assert.True(WaitFor(() => ErrorLine(wrong) != null && !m_Channel.Connected));
			Assert.Contains("4711", ErrorLine(wrong));
			Assert.Contains(Bo(wrong).GetLangStringMsg("MsgDeviceNotCompatible", Device + "|").Split('\n')[0], ErrorLine(wrong));
			Assert.False(Bo(wrong).IsOnline);
			File.Delete(settings);
		}

		[Fact]
		public void Upload_FillsDatasetFromSensorAndListsRefusedRead()
		{
			FdtFrame frame = StartOnline(new SensorRefusingOperatingHours());
			// Both values are inside the sensor's ranges (1..10 and 1..100); { 33, 0 } is 33 as a
			// little-endian 16-bit value.
			m_Sensor.Download(0x4000, 4, new byte[] { 7 });
			m_Sensor.Download(0x4000, 2, new byte[] { 33, 0 });

			Assert.True(frame.Upload());

			Assert.True(WaitFor(() => ErrorLine(frame) != null));
			Assert.Equal("12345678", Item(frame, "VarDeviceSerial").ValueObject);
			Assert.Equal("1325", Item(frame, "VarCANOpenVendorId").ValueObject);
			// 1325 = 5 * 256 + 2 * 16 + 13, which is 0x52D.
			Assert.Equal("0x52D", Item(frame, "VarCANOpenVendorIdHex").ValueObject);
			Assert.Equal(7, Item(frame, "VarFilterStrength").ValueObject);
			Assert.Equal(33, Item(frame, "VarMeasurementRate").ValueObject);
			Assert.Equal(1, Item(frame, "VarPDOMapping1").ValueObject);
			Assert.Equal(2, Item(frame, "VarPDOMapping2").ValueObject);
			// The refused 0x2001 read leaves this item showing "-/-" instead of a number.
			Assert.Equal("-/-", Item(frame, "VarOperationHours").ValueObject);
			Assert.Contains(Bo(frame).GetLangStringMsg("MsgUploadError", "").Trim(), ErrorLine(frame));
			Assert.Contains("0x2001", ErrorLine(frame));
		}

		[Fact]
		public void Download_WritesSettingsAndPdoMappingInOrderAndListsRefusedWrite()
		{
			FdtFrame frame = StartFrame();
			BaseBo bo = Bo(frame);
			bo.WriteUIValue(Item(frame, "VarMeasurementRate"), 42);
			bo.WriteUIValue(Item(frame, "VarPDOMapping2"), 3);
			bo.WriteUIValue(Item(frame, "VarPDOMapping3"), 2);
			// Adding a third mapping entry raises the mapping count from the default 2 to 3.
			Assert.Equal(3, Item(frame, "VarPDOMappingCount").ValueObject);
			// 30000 exceeds the maximum 25000 of sensor object 0x4000/7, so that write gets the
			// range abort checked below.
			Item(frame, "VarBackgroundSuppression").ValueObject = 30000;
			frame.Connect();
			Assert.True(WaitFor(() => frame.Log.Any(l => l.StartsWith("OpenDialogActiveXControlRequest") && l.Contains("\"500\""))));

			Assert.True(frame.Download());

			// Re-enabling the PDO (bit 31 clear in 0x1800/1) is the last write, so its arrival
			// means the download has finished.
			Assert.True(WaitFor(() => ErrorLine(frame) != null && SensorValue(0x1800, 1) < 0x80000000));
			Assert.Equal(42, SensorValue(0x4000, 2));
			Assert.Equal(3, SensorValue(0x1A00, 0));
			// 0x20000308 maps object 0x2000, subindex 3, 8 bits; the sensor only accepts it
			// because subindex 3 is an 8-bit object.
			Assert.Equal(new long[] { 0x20000110, 0x20000308, 0x20000210 }, new[] { SensorValue(0x1A00, 1), SensorValue(0x1A00, 2), SensorValue(0x1A00, 3) });
			string[] pdo = m_Sensor.WriteLog.Where(w => w.Item1 == 0x1800 && w.Item2 == 1 || w.Item1 == 0x1A00)
				.Select(w => w.Item1.ToString("X") + "/" + w.Item2 + "=" + BitConverter.ToString(w.Item3)).ToArray();
			// The sensor accepts entries only while the PDO is disabled and the count is 0, and a
			// non-zero count only after its entries are valid, so the order is disable
			// (0x80000190), count 0, entries, count 3, enable (0x190).
			Assert.Equal(new[] { "1800/1=90-01-00-80", "1A00/0=00", "1A00/1=10-01-00-20", "1A00/2=08-03-00-20",
				"1A00/3=10-02-00-20", "1A00/0=03", "1800/1=90-01-00-00" }, pdo);
			Assert.Contains(bo.GetLangStringMsg("MsgDownloadError", "").Trim(), ErrorLine(frame));
			Assert.Contains("0x4000", ErrorLine(frame));
			Assert.Contains("SubIndex: 7", ErrorLine(frame));

			// Started offline, the download waits for the connect read and keeps the sensor's COB-ID.
			Assert.True(StartFrame().Download());
			// Two writes to 0x1800/1 are the disable and the re-enable of the PDO.
			Assert.True(WaitFor(() => m_Sensor.WriteLog.Count(w => w.Item1 == 0x1800 && w.Item2 == 1) == 2));
			// 0x190 is 0x180 plus the default node id 16.
			Assert.Equal(0x190, SensorValue(0x1800, 1));
		}

		[Fact]
		public void OnlineWrite_WritesChangedValueAtOnceAndReportsRefusal()
		{
			FdtFrame frame = StartOnline();

			Bo(frame).WriteUIValue(Item(frame, "VarMeasurementRate"), 42);
			Assert.True(WaitFor(() => SensorValue(0x4000, 2) == 42));
			Assert.Null(ErrorLine(frame));

			// 40 bytes exceed the sensor's 32-byte string limit, so the write to 0x2010 is refused
			// with a length abort.
			Bo(frame).WriteUIValue(Item(frame, "VarApplicationTag"), new string('x', 40));
			Assert.True(WaitFor(() => ErrorLine(frame) != null));
			Assert.Contains(Bo(frame).GetLangStringMsg("MsgWriteValueError", "").Trim(), ErrorLine(frame));
			Assert.Contains("0x2010", ErrorLine(frame));
		}

		[Fact]
		public void LiveMeasurement_FollowsSensorEvery500ms()
		{
			FdtFrame frame = StartOnline();
			List<string> trend = new List<string>();
			Item(frame, "VarTrendData").OnlineItemChanged += item => trend.Add((string)item.ValueObjectOnline);

			Pump(1600);
			Assert.True(WaitFor(() => trend.Count >= 3));

			// With one reading every 500 ms, 1.6 s of pumping plus the wait gives 3 to 5 trend
			// entries.
			Assert.InRange(trend.Count, 3, 5);
			Assert.Matches(@"^\d{4}/\d\d/\d\d \d\d:\d\d:\d\d\.\d{3}\|\d+\|-?\d+\.\d\|[0-3]$", trend.Last());
			Assert.Matches(@"^\d+ mm / -?\d+[.,]\d m/s$", (string)Item(frame, "VarDistanceText").ValueObjectOnline);
			// The simulated distance is 2000 ± 1000 mm plus noise of ± 3 mm, so it stays within
			// 997..3003.
			Assert.InRange((int)Item(frame, "VarDistance").ValueObjectOnline, 900, 3100);
			Assert.Equal(trend.Last().Split('|')[1], Item(frame, "VarDistance").ValueObjectOnline.ToString());
			Assert.InRange((int)Item(frame, "VarSignalQuality").ValueObjectOnline, 0, 20);
			// The distance follows a 10 s sine wave plus noise, so successive readings are
			// expected to differ.
			Assert.True(trend.Select(t => t.Split('|')[1]).Distinct().Count() > 1);

			frame.Disconnect();
			Assert.True(WaitFor(() => "-/-".Equals(Item(frame, "VarDistanceText").ValueObjectOnline)));
		}

		string[] StartLog(FdtFrame frame, string extension, int mode, Action<BaseBo> settings = null)
		{
			// A GUID name keeps each log file apart from earlier runs; the extension selects the
			// file format under test.
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
			Item(frame, "VarLogFilename").ValueObject = file;
			Item(frame, "VarLogMode").ValueObject = mode;
			if (settings != null)
			{
				settings(Bo(frame));
			}
			Press(frame, "ButtonLogStart");
			Assert.True(File.Exists(file));
			Assert.Equal(1, Item(frame, "VarLogActive").ValueObject);
			return new[] { file };
		}

		static List<string> Rows(string file)
		{
			string text = File.ReadAllText(file);
			// Captures the value after VarTrendData in the CSV form (";"), the text form (=) and
			// the XML form (">), up to a quote, "<" or line end.
			return Regex.Matches(text, @"VarTrendData(?:"";""|=|"">)([^""<\r\n]*)").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
		}

		[Fact]
		public void Logging_AppendsRowsInFileFormatOfExtensionUntilStopped()
		{
			FdtFrame frame = StartOnline();
			foreach (string extension in new[] { ".csv", ".xml", ".txt" })
			{
				string file = StartLog(frame, extension, 0)[0];
				Assert.True(WaitFor(() => Rows(file).Count >= 2));
				Press(frame, "ButtonLogStop");
				Assert.Equal(0, Item(frame, "VarLogActive").ValueObject);
				int rows = Rows(file).Count;
				// 700 ms covers more than one 500 ms reading, so a row written after stop would
				// show up.
				Pump(700);
				Assert.Equal(rows, Rows(file).Count);
				Assert.Matches(@"^1\|\d+\|-?\d+\.\d\|[0-3]$", Rows(file)[0]);
				File.Delete(file);
			}
		}

		[Fact]
		public void Logging_TimeWindowStopsByItselfAndLimitModeLogsOnlyValuesAboveLimit()
		{
			FdtFrame frame = StartOnline();
			// Mode 1 with a time interval of 10 is expected to end the log by itself within 4 s.
			string file = StartLog(frame, ".csv", 1, bo => bo.GetDataItem("VarLogTimeInterval").ValueObject = 10)[0];
			Assert.True(WaitFor(() => (int)Item(frame, "VarLogActive").ValueObject == 0, 4000));
			List<string> rows = Rows(file);
			// The first row in this mode ends in -1 fields instead of a measurement.
			Assert.EndsWith("|-1|-1.0|-1", rows[0]);
			Assert.InRange(rows.Count, 3, 5);

			file = StartLog(frame, ".txt", 4, bo =>
			{
				bo.GetDataItem("VarLogLimitTrigger").ValueObject = 1;
				bo.GetDataItem("VarLogLimitValue").ValueObject = 1300f;
			})[0];
			// The distance is above 1300 mm for most of each 10 s cycle but not all of it, so
			// collecting three rows may take longer than one cycle.
			Assert.True(WaitFor(() => Rows(file).Count >= 3, 12000));
			Press(frame, "ButtonLogStop");
			rows = Rows(file);
			Assert.EndsWith("|-1|-1.0|-1", rows[0]);
			Assert.All(rows.Where(r => !r.EndsWith("|-1")), r => Assert.True(int.Parse(r.Split('|')[1]) > 1300, r));
		}

		[Fact]
		public void Logging_PercentToleranceLogsOnlyChangesAboveTolerance()
		{
			FdtFrame frame = StartOnline();
			string file = StartLog(frame, ".csv", 3, bo =>
			{
				bo.GetDataItem("VarLogToleranceUnit").ValueObject = 1;
				bo.GetDataItem("VarLogToleranceValue").ValueObject = 50f;
			})[0];

			Pump(2200);
			Press(frame, "ButtonLogStop");

			// Unlike modes 1 and 4, no leading row is expected either.
			Assert.Empty(Rows(file));
		}

		[Fact]
		public void EchoSampling_SingleAnd50StopThemselvesContinuousStopsOnStopAndDisconnect()
		{
			FdtFrame frame = StartOnline();
			DataItem echo = Item(frame, "VarEchoArray");
			int reads = 0;
			echo.OnlineItemChanged += item => reads++;
			foreach (int mode in new[] { 0, 1 })
			{
				reads = 0;
				Item(frame, "VarEchoSampleMode").ValueObject = mode;
				Press(frame, "ButtonEchoSampleStart");
				Assert.True(Item(frame, "ButtonEchoSampleStop").IsVisible);
				Assert.True(WaitFor(() => !Item(frame, "ButtonEchoSampleStop").IsVisible));
				Assert.True(Item(frame, "ButtonEchoSampleStart").IsVisible);
			}
			string[] fields = ((string)echo.ValueObjectOnline).TrimEnd('|').Split('|');
			// The first field is the echo count and each echo adds three fields after it.
			Assert.Equal(1 + 3 * int.Parse(fields[0]), fields.Length);
			// reads is reset for each mode, so this counts only the 50-sample run of mode 1.
			Assert.InRange(reads, 40, 51);

			Item(frame, "VarEchoSampleMode").ValueObject = 2;
			Press(frame, "ButtonEchoSampleStart");
			Pump(300);
			Press(frame, "ButtonEchoSampleStop");
			Assert.True(Item(frame, "ButtonEchoSampleStart").IsVisible);
			Press(frame, "ButtonEchoSampleStart");
			// Sampling is left running when disconnecting, to check that the disconnect ends it.
			frame.Disconnect();
			Assert.True(WaitFor(() => !Bo(frame).IsOnline && Item(frame, "ButtonEchoSampleStart").IsVisible));
			frame.Connect();
			Assert.True(WaitFor(() => Bo(frame).IsOnline));
			reads = 0;
			Pump(300);
			// No echo reads after reconnecting shows the continuous sampling did not restart by
			// itself.
			Assert.Equal(0, reads);
		}

		[Fact]
		public void RestoreFactorySettings_OnlineAsksAndLoadsDefaultsOfflineResetsDtm()
		{
			FdtFrame frame = StartOnline();
			// 50 is inside the sensor's range 1..100, while the default of 0x4000/2 is 10.
			m_Sensor.Download(0x4000, 2, new byte[] { 50, 0 });
			// Confirms the restore question with "yes" and answers other dialogs with "ok".
			frame.DialogHandler = (type, buttons, text) => type == "question" ? "yes" : "ok";

			Press(frame, "ButtonRestoreFactorySettings");

			Assert.True(WaitFor(() => frame.Log.Any(l => l.Contains(Bo(frame).GetLangStringMsg("MsgRestoreFactorySettingsSucceeded", "")))));
			Assert.Contains(frame.Log, l => l.StartsWith("Dialog question"));
			// Only a restore on the sensor brings 0x4000/2 back to its default 10.
			Assert.Equal(10, SensorValue(0x4000, 2));
			Item(frame, "VarMeasurementRate").ValueObject = 50;
			frame.Upload();
			Assert.True(WaitFor(() => (int)Item(frame, "VarMeasurementRate").ValueObject == 10));

			frame.Disconnect();
			Assert.True(WaitFor(() => !Bo(frame).IsOnline));
			Item(frame, "VarMeasurementRate").ValueObject = 50;
			Press(frame, "ButtonRestoreFactorySettings");
			// Checked without waiting: offline, the DTM resets its own value at once.
			Assert.Equal(10, Item(frame, "VarMeasurementRate").ValueObject);
			Assert.Contains(frame.Log, l => l.Contains(Bo(frame).GetLangStringMsg("MsgRestoreDTMFactorySettings", "")));
		}

		[Fact]
		public void Emcy_IsCollectedAndReleaseUnsubscribesFirst()
		{
			FdtFrame frame = StartOnline();
			CanDeviceComm comm = (CanDeviceComm)Bo(frame).CommModule;
			// The sensor refuses this value (maximum 25000) and raises an EMCY with code 0x6300
			// for the refused write.
			Item(frame, "VarBackgroundSuppression").ValueObject = 30000;

			frame.Download();

			Assert.True(WaitFor(() => comm.CanEMCYList.Count == 1));
			Assert.Equal(0x6300, comm.CanEMCYList[0].ErrorCode);
			frame.Release();
			Assert.True(WaitFor(() => frame.Log.Any(l => l.StartsWith("ReleaseCommunication"))));
			int unsubscribe = m_Channel.RequestLog.ToList().FindIndex(r => r.Contains("<UnsubscribeRequest"));
			int disconnect = m_Channel.RequestLog.ToList().FindIndex(r => r.Contains("<DisconnectRequest"));
			// The unsubscribe request must come before the disconnect request in the channel's
			// log.
			Assert.InRange(unsubscribe, 0, disconnect - 1);
			Assert.Empty(comm.CanEMCYList);
		}
	}
}
