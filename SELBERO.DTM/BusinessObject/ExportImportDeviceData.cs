using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using SELBERO.DTM.DataItems;

namespace SELBERO.DTM.BusinessObject
{
	public enum enumExportType
	{
		/// <summary>The header and the lines of one variable, one record per line.</summary>
		ExportParamTypes,
		/// <summary>The header and every stored variable.</summary>
		ExportDataset,
		/// <summary>The header and the stored variables of the device.</summary>
		ExportDeviceData,
	}

	/// <summary>
	/// Writes DTM variables to a file and reads them back. The format follows the extension:
	/// .xml is a DtmData element with Item children (name attribute, value as text), .csv holds
	/// rows of two quoted fields ("name";"value"), any other file rows of name=value. Each file
	/// starts with the device name under the key "Device".
	/// </summary>
	[ComVisible(false)]
	public class ExportImportDeviceData
	{
		const string CDEVICEKEY = "Device";
		const string CFILTER = "CSV file (*.csv)|*.csv|XML file (*.xml)|*.xml|Text file (*.txt)|*.txt";

		readonly BaseBo m_Bo;

		public ExportImportDeviceData(BaseBo bo)
		{
			m_Bo = bo;
			CSVSeparator = ";";
		}

		/// <summary>
		/// Asks the user for a file (true: to save, false: to open); null when cancelled.
		/// </summary>
		public static Func<bool, string> AskFileName = AskFileNameWithDialog;

		public string CSVSeparator { get; set; }

		public Exception LastWriteException { get; private set; }

		/// <summary>Asks for a file and writes the lines of the variable's offline value.</summary>
		public bool ExportToFile(string variablename)
		{
			string filename = AskFileName(true);
			return filename != null && ExportToFile(filename, enumExportType.ExportParamTypes, variablename);
		}

		/// <summary>Creates or overwrites the file.</summary>
		public bool ExportToFile(string filename, enumExportType type, string variablename)
		{
			List<KeyValuePair<string, string>> records = new List<KeyValuePair<string, string>>();
			records.Add(new KeyValuePair<string, string>(CDEVICEKEY, m_Bo.DTMModule.DtmDeviceName));
			if (type != enumExportType.ExportParamTypes)
			{
				foreach (DataItem item in m_Bo.DataItemList)
				{
					if (item.Persistent && (type == enumExportType.ExportDataset || item.IsDeviceVariable))
					{
						records.Add(new KeyValuePair<string, string>(item.Name, item.ValueString));
					}
				}
			}
			else
			{
				foreach (string line in m_Bo.GetDataItem(variablename).ValueString.Split('\n'))
				{
					if (line != "")
					{
						records.Add(new KeyValuePair<string, string>(variablename, line));
					}
				}
			}
			try
			{
				LastWriteException = null;
				Write(filename, records);
				return true;
			}
			catch (Exception ex)
			{
				LastWriteException = ex;
				return false;
			}
		}

		/// <summary>Asks for a file and puts all its values of the key, one per line, into the target's offline value.</summary>
		public bool ImportFromFile(string targetvariable, string keyinfile, string errormessage)
		{
			string filename = AskFileName(false);
			if (filename == null)
			{
				return false;
			}
			List<string> values = new List<string>();
			try
			{
				foreach (KeyValuePair<string, string> record in Read(filename))
				{
					if (record.Key == keyinfile)
					{
						values.Add(record.Value);
					}
				}
			}
			catch (Exception)
			{
				values.Clear();
			}
			if (values.Count == 0)
			{
				m_Bo.ErrorMessage(errormessage);
				return false;
			}
			m_Bo.GetDataItem(targetvariable).ValueObject = string.Join("\n", values);
			return true;
		}

		/// <summary>Sets every stored variable found in the file; false when the file holds none.</summary>
		public bool ImportDataset(string filename)
		{
			bool found = false;
			foreach (KeyValuePair<string, string> record in Read(filename))
			{
				DataItem item = m_Bo.GetDataItem(record.Key);
				if (item != null && item.Persistent)
				{
					item.ValueObject = record.Value;
					found = true;
				}
			}
			return found;
		}

		void Write(string filename, List<KeyValuePair<string, string>> records)
		{
			string extension = Path.GetExtension(filename).ToLowerInvariant();
			if (extension == ".xml")
			{
				XmlDocument doc = new XmlDocument();
				XmlElement root = doc.CreateElement("DtmData");
				doc.AppendChild(root);
				foreach (KeyValuePair<string, string> record in records)
				{
					XmlElement item = doc.CreateElement("Item");
					item.SetAttribute("name", record.Key);
					item.InnerText = record.Value;
					root.AppendChild(item);
				}
				doc.Save(filename);
				return;
			}
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, string> record in records)
			{
				text.AppendLine(extension == ".csv"
					? Quote(record.Key) + CSVSeparator + Quote(record.Value)
					: record.Key + "=" + record.Value);
			}
			File.WriteAllText(filename, text.ToString());
		}

		List<KeyValuePair<string, string>> Read(string filename)
		{
			List<KeyValuePair<string, string>> records = new List<KeyValuePair<string, string>>();
			string extension = Path.GetExtension(filename).ToLowerInvariant();
			if (extension == ".xml")
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(filename);
				foreach (XmlElement item in doc.SelectNodes("/DtmData/Item"))
				{
					records.Add(new KeyValuePair<string, string>(item.GetAttribute("name"), item.InnerText));
				}
				return records;
			}
			foreach (string line in File.ReadAllLines(filename))
			{
				string key;
				string value;
				if (extension == ".csv")
				{
					int split = line.IndexOf("\"" + CSVSeparator + "\"");
					if (split < 1 || !line.StartsWith("\"") || !line.EndsWith("\""))
					{
						continue;
					}
					key = line.Substring(1, split - 1);
					value = line.Substring(split + CSVSeparator.Length + 2, line.Length - split - CSVSeparator.Length - 3);
				}
				else
				{
					int split = line.IndexOf('=');
					if (split < 1)
					{
						continue;
					}
					key = line.Substring(0, split);
					value = line.Substring(split + 1);
				}
				records.Add(new KeyValuePair<string, string>(key.Replace("\"\"", "\""), value.Replace("\"\"", "\"")));
			}
			return records;
		}

		static string Quote(string text)
		{
			return "\"" + text.Replace("\"", "\"\"") + "\"";
		}

		static string AskFileNameWithDialog(bool save)
		{
			using (FileDialog dialog = save ? (FileDialog)new SaveFileDialog() : new OpenFileDialog())
			{
				dialog.Filter = CFILTER;
				return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
			}
		}
	}
}
