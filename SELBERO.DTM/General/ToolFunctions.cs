using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Xml;
using CWBaseDefinitions;
using CWGenericBase;
using Microsoft.Win32;

namespace SELBERO.DTM.General
{
	/// <summary>
	/// Conversions and small helpers shared by all parts of the DTM.
	/// </summary>
	[ComVisible(false)]
	public static class ToolFunctions
	{
		#region Strings

		/// <summary>
		/// Returns the text before the first separator and removes it, together with the separator,
		/// from source. Without a separator the whole rest is returned and source becomes "".
		/// </summary>
		public static string NextString(ref string source, string separator)
		{
			string result = source;
			int pos = source.IndexOf(separator, StringComparison.Ordinal);
			if (pos < 0)
			{
				source = "";
			}
			else
			{
				result = source.Substring(0, pos);
				source = source.Substring(pos + separator.Length);
			}
			return result;
		}

		/// <summary>
		/// Text of a label, or defaulttext when the label file has none. The placeholders {0}, {1}, ...
		/// are replaced by the '|'-separated parameters.
		/// </summary>
		public static string GetLabel(CWResource resource, string section, string id, string defaulttext, string parameters, bool flag)
		{
			string text = resource.GetLabel(section, id) ?? defaulttext;
			string[] items = parameters.Split('|');
			for (int i = 0; i < items.Length; i++)
			{
				text = text.Replace("{" + i + "}", items[i]);
			}
			return text;
		}

		/// <summary>
		/// Shows the label messagekey as an error box of the frame; detail fills {0}, or is appended
		/// on a new line when the label has no placeholder.
		/// </summary>
		public static void ShowErrorMessage(CWBaseDTM dtm, string messagekey, string detail)
		{
			string text = GetLabel(dtm.Resource, "GLOBAL", messagekey, messagekey, detail, false);
			string label = dtm.Resource.GetLabel("GLOBAL", messagekey) ?? messagekey;
			if (!label.Contains("{0}") && !string.IsNullOrWhiteSpace(detail))
			{
				text += "\n" + detail;
			}
			dtm.Dialog.FdtMessageBox(SecurityElement.Escape(text), MSGBOXTYPE.MT_ERROR, MSGBOXBTNGROUP.MBS_OK, MSGBOXBTN.MBB_OK);
		}

		#endregion

		#region Numbers

		/// <summary>
		/// Decimal or "0x" hex text; 0 for empty or invalid text.
		/// </summary>
		public static int ToInt(string value)
		{
			int result;
			string text = (value ?? "").Trim();
			if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
			{
				return int.TryParse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result) ? result : 0;
			}
			return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
		}

		/// <summary>
		/// Any number or text; 0 for null or values that do not convert.
		/// </summary>
		public static int ToInt(object value)
		{
			if (value is string)
			{
				return ToInt((string)value);
			}
			try
			{
				return Convert.ToInt32(value, CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				return 0;
			}
		}

		/// <summary>
		/// Decimal or "0x" hex text; 0 for empty or invalid text.
		/// </summary>
		public static uint ToUInt(string value)
		{
			uint result;
			string text = (value ?? "").Trim();
			if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
			{
				return uint.TryParse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result) ? result : 0;
			}
			return uint.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
		}

		/// <summary>
		/// Text with '.' or the current culture's decimal separator; 0 for invalid text.
		/// </summary>
		public static float ToFloat(string value)
		{
			return (float)ParseDouble(value, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
		}

		/// <summary>
		/// Culture independent: '.' or ',' as decimal separator; 0 for invalid text.
		/// </summary>
		public static double ToUltraFloat(string value)
		{
			return ParseDouble(value, ",");
		}

		/// <summary>
		/// Culture independent: '.' or ',' as decimal separator; 0 for invalid text.
		/// </summary>
		public static double ToUltraDouble(string value)
		{
			return ParseDouble(value, ",");
		}

		/// <summary>
		/// Any number or text; 0 for null or values that do not convert.
		/// </summary>
		public static double ToDouble(object value)
		{
			if (value is string)
			{
				return ParseDouble((string)value, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
			}
			try
			{
				return Convert.ToDouble(value, CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				return 0.0;
			}
		}

		/// <summary>
		/// Parses invariant text after replacing separator by '.'.
		/// </summary>
		static double ParseDouble(string value, string separator)
		{
			double result;
			string text = (value ?? "").Trim().Replace(separator, ".");
			return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0.0;
		}

		#endregion

		#region Bits and bytes

		/// <summary>
		/// Sets bit of target when value is not 0, otherwise clears it.
		/// </summary>
		public static void PutBit(ref byte target, int bit, int value)
		{
			if (value != 0)
			{
				target = (byte)(target | (1 << bit));
			}
			else
			{
				target = (byte)(target & ~(1 << bit));
			}
		}

		/// <summary>
		/// 1 when bit of value is set, otherwise 0.
		/// </summary>
		public static int GetBit(byte value, int bit)
		{
			return (value >> bit) & 1;
		}

		/// <summary>
		/// Hex text, two digits per byte, of length bytes from start (length 0: up to the end).
		/// </summary>
		public static string ConvertByteArrayToString(byte[] data, int start, int length)
		{
			StringBuilder text = new StringBuilder();
			if (data != null)
			{
				int end = length > 0 ? start + length : data.Length;
				for (int i = start; i < end; i++)
				{
					text.Append(data[i].ToString("X2"));
				}
			}
			return text.ToString();
		}

		/// <summary>
		/// Bytes of hex text, two digits per byte.
		/// </summary>
		public static byte[] ConvertStringToByteArray(string text)
		{
			byte[] data = new byte[text.Length / 2];
			for (int i = 0; i < data.Length; i++)
			{
				data[i] = Convert.ToByte(text.Substring(2 * i, 2), 16);
			}
			return data;
		}

		#endregion

		#region Xml, enums, registry

		/// <summary>
		/// The attribute value, or defaultvalue when the attribute is missing.
		/// </summary>
		public static string GetXmlAttribute(XmlElement element, string name, string defaultvalue)
		{
			return element.HasAttribute(name) ? element.GetAttribute(name) : defaultvalue;
		}

		/// <summary>
		/// The member named text, or defaultvalue for empty or unknown text.
		/// </summary>
		public static T ParseEnum<T>(string text, T defaultvalue) where T : struct
		{
			T result;
			if (Enum.TryParse(text, true, out result) && Enum.IsDefined(typeof(T), result))
			{
				return result;
			}
			return defaultvalue;
		}

		/// <summary>
		/// The value as text, or defaultvalue when the key or the value is missing.
		/// </summary>
		public static string GetRegValue(RegistryKey root, string subkey, string name, string defaultvalue)
		{
			using (RegistryKey key = root.OpenSubKey(subkey))
			{
				object value = key == null ? null : key.GetValue(name);
				return value == null ? defaultvalue : value.ToString();
			}
		}

		#endregion
	}
}
