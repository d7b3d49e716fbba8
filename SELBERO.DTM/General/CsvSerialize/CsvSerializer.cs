using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace SELBERO.DTM.General.CsvSerialize
{
	/// <summary>
	/// Reads objects from a CSV file. The first row names the columns; a column fills the public
	/// settable property with the same [CsvName] or property name. Cells are separated by ';' or ','.
	/// </summary>
	[ComVisible(false)]
	public class CsvSerializer<T> where T : new()
	{
		/// <summary>
		/// One object per data row; empty cells keep the property's default.
		/// </summary>
		public IList<T> Deserialize(string filepath)
		{
			List<T> list = new List<T>();
			string[] lines = File.ReadAllLines(filepath);
			if (lines.Length == 0)
			{
				return list;
			}
			char separator = lines[0].IndexOf(';') >= 0 ? ';' : ',';

			Dictionary<string, PropertyInfo> properties = new Dictionary<string, PropertyInfo>(StringComparer.OrdinalIgnoreCase);
			foreach (PropertyInfo property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.GetSetMethod() != null && !property.IsDefined(typeof(CsvIgnoreAttribute), true))
				{
					CsvNameAttribute csvname = (CsvNameAttribute)Attribute.GetCustomAttribute(property, typeof(CsvNameAttribute));
					properties[csvname != null ? csvname.Name : property.Name] = property;
				}
			}

			string[] header = lines[0].Split(separator);
			PropertyInfo[] columns = new PropertyInfo[header.Length];
			for (int i = 0; i < header.Length; i++)
			{
				properties.TryGetValue(header[i].Trim(), out columns[i]);
			}

			for (int row = 1; row < lines.Length; row++)
			{
				if (lines[row].Trim() == "")
				{
					continue;
				}
				string[] cells = lines[row].Split(separator);
				T item = new T();
				for (int i = 0; i < cells.Length && i < columns.Length; i++)
				{
					string text = cells[i].Trim();
					if (columns[i] != null && text != "")
					{
						columns[i].SetValue(item, ConvertText(text, columns[i].PropertyType));
					}
				}
				list.Add(item);
			}
			return list;
		}

		/// <summary>
		/// The text as value of type; integer text may also be "0x" hex.
		/// </summary>
		static object ConvertText(string text, Type type)
		{
			if (type == typeof(string))
			{
				return text;
			}
			if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
			{
				return Convert.ChangeType(Convert.ToUInt64(text.Substring(2), 16), type, CultureInfo.InvariantCulture);
			}
			return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// Column name of a property in the CSV file.
	/// </summary>
	[ComVisible(false)]
	[AttributeUsage(AttributeTargets.Property)]
	public class CsvNameAttribute : Attribute
	{
		public CsvNameAttribute(string name)
		{
			Name = name;
		}

		public string Name
		{
			get;
			private set;
		}
	}

	/// <summary>
	/// The property is not read from the CSV file.
	/// </summary>
	[ComVisible(false)]
	[AttributeUsage(AttributeTargets.Property)]
	public class CsvIgnoreAttribute : Attribute
	{
	}
}
