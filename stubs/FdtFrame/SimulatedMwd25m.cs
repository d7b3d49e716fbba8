// Stands in for the MWD25M-L2M-B16 ultrasonic distance sensor: its CANopen object dictionary, SDO access, PDO and EMCY.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace FdtFrameStub
{
	/// <summary>
	/// The simulated sensor. Its identity and node id come from an optional settings file, so a wrong
	/// device is made without code changes.
	/// </summary>
	public class SimulatedMwd25m
	{
		#region Constants
		/// <summary>
		/// Defaults restored with the "load" signature take effect at once here, and they also
		/// reset the PDO entries. CiA 301 makes restored defaults valid only after the next reset
		/// or power cycle.
		/// </summary>
		public const uint CVENDORID = 1325;
		public const uint CPRODUCTCODE = 25002;
		public const uint CREVISIONNUMBER = 65538;
		public const uint CSERIALNUMBER = 12345678;
		public const byte CNODEID = 16;

		/// <summary>"load" written to 0x1011/1 restores the factory defaults.</summary>
		public const uint CRESTORESIGNATURE = 0x64616F6C;

		private const uint CABORT_LENGTH = 0x06070010;
		private const uint CABORT_READONLY = 0x06010002;
		private const uint CABORT_NOOBJECT = 0x06020000;
		private const uint CABORT_NOSUBINDEX = 0x06090011;
		private const uint CABORT_RANGE = 0x06090030;
		private const uint CABORT_NOTMAPPABLE = 0x06040041;
		private const uint CABORT_PDOLENGTH = 0x06040042;
		private const uint CABORT_NOTSTORED = 0x08000020;
		private const uint CABORT_STATE = 0x08000022;

		private const int CMAXSTRINGLENGTH = 32;
		private const double CWAVEPERIOD = 10.0;
		private const long COPERATINGHOURS = 1234;

		private static readonly Dictionary<uint, string> s_AbortTexts = new Dictionary<uint, string>
		{
			{ CABORT_LENGTH, "data type does not match, length of service parameter does not match" },
			{ CABORT_READONLY, "attempt to write a read only object" },
			{ CABORT_NOOBJECT, "object does not exist in the object dictionary" },
			{ CABORT_NOSUBINDEX, "subindex does not exist" },
			{ CABORT_RANGE, "value range exceeded" },
			{ CABORT_NOTMAPPABLE, "object cannot be mapped to the PDO" },
			{ CABORT_PDOLENGTH, "number and length of the objects to be mapped would exceed PDO length" },
			{ CABORT_NOTSTORED, "data cannot be transferred or stored" },
			{ CABORT_STATE, "data cannot be transferred or stored because of the present device state" },
		};

		/// <summary>Bit length of the mappable objects 0x2000/1..5 (index = subindex).</summary>
		private static readonly int[] s_MappedBits = { 0, 16, 16, 8, 16, 8 };
		#endregion

		#region Fields
		/// <summary>One object dictionary entry. Length 0 is a string; Value null is a live value.</summary>
		private class Entry
		{
			public int Length;
			public bool Writable;
			public long Min;
			public long Max;
			public byte[] Default;
			public byte[] Value;
		}

		private readonly object m_Lock = new object();
		private readonly Dictionary<int, Entry> m_Objects = new Dictionary<int, Entry>();
		private readonly List<Tuple<ushort, byte, byte[]>> m_WriteLog = new List<Tuple<ushort, byte, byte[]>>();
		private readonly Random m_Random = new Random();
		private readonly DateTime m_Start = DateTime.Now;
		#endregion

		#region Construction
		public SimulatedMwd25m(uint vendorId = CVENDORID, uint productCode = CPRODUCTCODE, uint revisionNumber = CREVISIONNUMBER, byte nodeId = CNODEID)
		{
			VendorId = vendorId;
			ProductCode = productCode;
			RevisionNumber = revisionNumber;
			SerialNumber = CSERIALNUMBER;
			NodeId = nodeId;

			AddString(0x1008, 0, false, "MWD25M-L2M-B16");
			AddString(0x1009, 0, false, "HW 1.2");
			AddString(0x100A, 0, false, "FW 2.05");
			AddNumber(0x1011, 1, 4, true, 1);
			AddNumber(0x1017, 0, 2, true, 1000, 0, 65535);
			AddNumber(0x1018, 1, 4, false, vendorId);
			AddNumber(0x1018, 2, 4, false, productCode);
			AddNumber(0x1018, 3, 4, false, revisionNumber);
			AddNumber(0x1018, 4, 4, false, SerialNumber);
			AddNumber(0x1800, 1, 4, true, 0x180 + nodeId);
			AddNumber(0x1800, 2, 1, true, 255, 0, 255);
			AddNumber(0x1A00, 0, 1, true, 2, 0, 4);
			AddNumber(0x1A00, 1, 4, true, 0x20000110);
			AddNumber(0x1A00, 2, 4, true, 0x20000210);
			AddNumber(0x1A00, 3, 4, true, 0);
			AddNumber(0x1A00, 4, 4, true, 0);
			for (byte sub = 1; sub <= 5; sub++)
			{
				AddLive(0x2000, sub, s_MappedBits[sub] / 8);
			}
			AddLive(0x2001, 0, 4);
			AddString(0x2010, 1, false, "Dordevel+Quadalio");
			AddString(0x2010, 3, false, "MWD25M-L2M-B16-01");
			AddString(0x2010, 4, false, "MWD25M");
			AddString(0x2010, 5, false, SerialNumber.ToString(CultureInfo.InvariantCulture));
			AddString(0x2010, 6, true, "");
			AddString(0x2010, 7, true, "");
			AddString(0x2010, 8, true, "");
			AddNumber(0x4000, 1, 1, true, 0, 0, 2);
			AddNumber(0x4000, 2, 2, true, 10, 1, 100);
			AddNumber(0x4000, 3, 1, true, 1, 0, 3);
			AddNumber(0x4000, 4, 1, true, 5, 1, 10);
			AddNumber(0x4000, 6, 2, true, 0, 0, 25000);
			AddNumber(0x4000, 7, 2, true, 25000, 0, 25000);
			AddNumber(0x4000, 8, 2, true, 0, 0, 8000);
			AddNumber(0x4000, 9, 2, true, 8000, 0, 8000);
			AddNumber(0x4001, 1, 1, true, 1, 0, 2);
			AddLive(0x4100, 31, 120);
		}

		/// <summary>
		/// Reads &lt;SimulatedSensor VendorId=".." ProductCode=".." RevisionNumber=".." NodeId=".."/&gt;
		/// (decimal or 0x hex); a missing file or attribute keeps the default.
		/// </summary>
		public static SimulatedMwd25m FromSettings(string path)
		{
			XmlElement settings = null;
			if (File.Exists(path))
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(path);
				settings = doc.DocumentElement;
			}
			return new SimulatedMwd25m(
				(uint)Setting(settings, "VendorId", CVENDORID),
				(uint)Setting(settings, "ProductCode", CPRODUCTCODE),
				(uint)Setting(settings, "RevisionNumber", CREVISIONNUMBER),
				(byte)Setting(settings, "NodeId", CNODEID));
		}

		private static long Setting(XmlElement settings, string name, long defaultValue)
		{
			if (settings == null || !settings.HasAttribute(name))
			{
				return defaultValue;
			}
			string text = settings.GetAttribute(name).Trim();
			if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
			{
				return Convert.ToInt64(text.Substring(2), 16);
			}
			return long.Parse(text, CultureInfo.InvariantCulture);
		}

		private void AddNumber(ushort index, byte subIndex, int length, bool writable, long value, long min = 0, long max = -1)
		{
			byte[] data = ToBytes(value, length);
			m_Objects[Key(index, subIndex)] = new Entry
			{
				Length = length,
				Writable = writable,
				Min = min,
				Max = max < 0 ? (1L << (8 * length)) - 1 : max,
				Default = data,
				Value = (byte[])data.Clone(),
			};
		}

		private void AddString(ushort index, byte subIndex, bool writable, string value)
		{
			byte[] data = Encoding.UTF8.GetBytes(value);
			m_Objects[Key(index, subIndex)] = new Entry { Writable = writable, Default = data, Value = (byte[])data.Clone() };
		}

		private void AddLive(ushort index, byte subIndex, int length)
		{
			m_Objects[Key(index, subIndex)] = new Entry { Length = length };
		}
		#endregion

		#region Properties and events
		public uint VendorId { get; private set; }
		public uint ProductCode { get; private set; }
		public uint RevisionNumber { get; private set; }
		public uint SerialNumber { get; private set; }
		public byte NodeId { get; private set; }

		/// <summary>Every SDO download received (index, subindex, bytes), accepted or refused, in order.</summary>
		public IList<Tuple<ushort, byte, byte[]>> WriteLog
		{
			get { return m_WriteLog; }
		}

		/// <summary>An EMCY of the device: error code, error register, 5 manufacturer specific bytes.</summary>
		public event Action<ushort, byte, byte[]> Emergency;
		#endregion

		#region SDO and PDO
		/// <summary>SDO upload. Returns 0 and the bytes, or the CiA 301 abort code.</summary>
		public virtual uint Upload(ushort index, byte subIndex, out byte[] data)
		{
			lock (m_Lock)
			{
				data = null;
				Entry entry;
				uint abort = Find(index, subIndex, out entry);
				if (abort == 0)
				{
					data = entry.Value != null ? (byte[])entry.Value.Clone() : ReadLive(index, subIndex);
				}
				return abort;
			}
		}

		/// <summary>SDO download. Returns 0, or the CiA 301 abort code after raising an EMCY.</summary>
		public uint Download(ushort index, byte subIndex, byte[] data)
		{
			lock (m_Lock)
			{
				data = (byte[])(data ?? new byte[0]).Clone();
				m_WriteLog.Add(Tuple.Create(index, subIndex, data));
				uint abort = Write(index, subIndex, data);
				if (abort != 0 && Emergency != null)
				{
					// 0x6300 "data set" error, generic error bit, object address in the manufacturer bytes.
					Emergency(0x6300, 0x01, new byte[] { (byte)index, (byte)(index >> 8), subIndex, 0, 0 });
				}
				return abort;
			}
		}

		/// <summary>The TPDO1: the objects mapped by 0x1A00/1..count, one measurement.</summary>
		public byte[] ReadProcessData()
		{
			lock (m_Lock)
			{
				int[] values = Measure();
				List<byte> data = new List<byte>();
				long count = ToNumber(m_Objects[Key(0x1A00, 0)].Value);
				for (byte sub = 1; sub <= count; sub++)
				{
					uint mapping = (uint)ToNumber(m_Objects[Key(0x1A00, sub)].Value);
					int bits = MappedBits(mapping);
					if (bits > 0)
					{
						data.AddRange(ToBytes(values[((mapping >> 8) & 0xFF) - 1], bits / 8));
					}
				}
				return data.ToArray();
			}
		}

		/// <summary>Text of an abort code, e.g. "SDO abort 0x06090030: value range exceeded".</summary>
		public static string GetAbortMessage(uint abortCode)
		{
			string text;
			s_AbortTexts.TryGetValue(abortCode, out text);
			return "SDO abort 0x" + abortCode.ToString("X8") + ": " + (text ?? "unknown abort code");
		}

		private uint Find(ushort index, byte subIndex, out Entry entry)
		{
			if (m_Objects.TryGetValue(Key(index, subIndex), out entry))
			{
				return 0;
			}
			foreach (int key in m_Objects.Keys)
			{
				if ((key >> 8) == index)
				{
					return CABORT_NOSUBINDEX;
				}
			}
			return CABORT_NOOBJECT;
		}

		private uint Write(ushort index, byte subIndex, byte[] data)
		{
			Entry entry;
			uint abort = Find(index, subIndex, out entry);
			if (abort != 0)
			{
				return abort;
			}
			if (!entry.Writable)
			{
				return CABORT_READONLY;
			}
			if (entry.Length == 0 ? data.Length > CMAXSTRINGLENGTH : data.Length != entry.Length)
			{
				return CABORT_LENGTH;
			}
			if (entry.Length > 0)
			{
				long value = ToNumber(data);
				if (value < entry.Min || value > entry.Max)
				{
					return CABORT_RANGE;
				}
				if (index == 0x1011)
				{
					if (value != CRESTORESIGNATURE)
					{
						return CABORT_NOTSTORED;
					}
					RestoreDefaults();
					return 0;
				}
				if (index == 0x1A00)
				{
					abort = CheckPdoMapping(subIndex, value);
					if (abort != 0)
					{
						return abort;
					}
				}
			}
			// 0x1800/1 takes any value here, even a new identifier while the PDO is valid. CiA 301
			// forbids changing the identifier bits unless bit 31 marks the PDO invalid.
			entry.Value = data;
			return 0;
		}

		/// <summary>
		/// Entries only while the PDO is disabled and the count is 0; a non-zero count only while the
		/// PDO is disabled, with entries 1..count mapping 0x2000 objects in 64 bits at most.
		/// </summary>
		private uint CheckPdoMapping(byte subIndex, long value)
		{
			bool disabled = (ToNumber(m_Objects[Key(0x1800, 1)].Value) & 0x80000000) != 0;
			if (subIndex > 0)
			{
				if (!disabled || ToNumber(m_Objects[Key(0x1A00, 0)].Value) != 0)
				{
					return CABORT_STATE;
				}
				return value == 0 || MappedBits((uint)value) > 0 ? 0 : CABORT_NOTMAPPABLE;
			}
			if (value == 0)
			{
				return 0;
			}
			if (!disabled)
			{
				return CABORT_STATE;
			}
			int total = 0;
			for (byte sub = 1; sub <= value; sub++)
			{
				int bits = MappedBits((uint)ToNumber(m_Objects[Key(0x1A00, sub)].Value));
				if (bits == 0)
				{
					return CABORT_NOTMAPPABLE;
				}
				total += bits;
			}
			return total > 64 ? CABORT_PDOLENGTH : 0;
		}

		private static int MappedBits(uint mapping)
		{
			int sub = (int)((mapping >> 8) & 0xFF);
			int bits = (int)(mapping & 0xFF);
			bool mappable = (mapping >> 16) == 0x2000 && sub >= 1 && sub <= 5 && s_MappedBits[sub] == bits;
			return mappable ? bits : 0;
		}

		private void RestoreDefaults()
		{
			foreach (Entry entry in m_Objects.Values)
			{
				if (entry.Writable)
				{
					entry.Value = (byte[])entry.Default.Clone();
				}
			}
		}
		#endregion

		#region Live values
		/// <summary>Distance mm, velocity 0.1 m/s, signal quality, amplitude, status (1 = weak signal).</summary>
		private int[] Measure()
		{
			double phase = 2 * Math.PI * (DateTime.Now - m_Start).TotalSeconds / CWAVEPERIOD;
			int distance = (int)(2000 + 1000 * Math.Sin(phase)) + m_Random.Next(-3, 4);
			int velocity = (int)Math.Round(2 * Math.PI * 1000 / CWAVEPERIOD * Math.Cos(phase) / 100);
			int quality = Math.Max(0, Math.Min(20, (int)(11 + 9 * Math.Sin(phase / 3)) + m_Random.Next(-1, 2)));
			int amplitude = 5000 - distance + m_Random.Next(-50, 51);
			return new[] { distance, velocity, quality, amplitude, quality < 5 ? 1 : 0 };
		}

		private byte[] ReadLive(ushort index, byte subIndex)
		{
			int[] values = Measure();
			if (index == 0x2000)
			{
				return ToBytes(values[subIndex - 1], s_MappedBits[subIndex] / 8);
			}
			if (index == 0x2001)
			{
				// One operating hour per minute of simulation, so that the value visibly grows.
				return ToBytes(COPERATINGHOURS + (long)(DateTime.Now - m_Start).TotalMinutes, 4);
			}
			// 0x4100/31: three echoes (distance mm, velocity m/s, amplitude in dB), then a zero triple.
			float[] echo = new float[30];
			for (int i = 0; i < 3; i++)
			{
				echo[3 * i] = values[0] * (1 + 0.7f * i) + (float)(m_Random.NextDouble() * 10 - 5);
				echo[3 * i + 1] = i == 0 ? values[1] / 10f : 0f;
				echo[3 * i + 2] = (28f - 8 * i) * (float)(0.95 + m_Random.NextDouble() * 0.1);
			}
			byte[] data = new byte[120];
			for (int i = 0; i < echo.Length; i++)
			{
				Array.Copy(BitConverter.GetBytes(echo[i]), 0, data, 4 * i, 4);
			}
			return data;
		}
		#endregion

		#region Helpers
		private static int Key(ushort index, byte subIndex)
		{
			return (index << 8) | subIndex;
		}

		private static long ToNumber(byte[] data)
		{
			long value = 0;
			for (int i = data.Length - 1; i >= 0; i--)
			{
				value = (value << 8) | data[i];
			}
			return value;
		}

		private static byte[] ToBytes(long value, int length)
		{
			byte[] data = new byte[length];
			for (int i = 0; i < length; i++)
			{
				data[i] = (byte)(value >> (8 * i));
			}
			return data;
		}
		#endregion
	}
}
