using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using FdtFrameStub;
using Microsoft.Win32;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;
using SELBERO.DTM.Dtm;
using SELBERO.PF.MWD25M.Dtm;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PFMWC25MDtm.Tests
{
	/// <summary>Jobs 1-4, 17, 19 and 24: the DTM in the frame stand-in, without communication.</summary>
	public class DtmStartTests
	{
		/// <summary>
		/// Device name passed to Start; it also begins the names of the saved data set file and the
		/// printed documentation file.
		/// </summary>
		internal const string Device = "MWD25M-L2M-B16";
		/// <summary>
		/// The bus category the DTM reports in its information; device identification also answers
		/// for CanOpen.
		/// </summary>
		internal const string PfCanOpen = "9A8863B0-AF3D-4107-A21E-93344CC6C6B0";
		internal const string CanOpen = "5ACF9421-8950-4d76-845D-0DBA019A4944";

		internal static FdtFrame StartFrame()
		{
			FdtFrame frame = new FdtFrame();
			frame.Start(Device);
			return frame;
		}

		internal static BaseBo Bo(FdtFrame frame)
		{
			// The cast throws if the frame's DTM is not a DeviceDTM.
			return ((DeviceDTM)frame.Dtm).BOModule;
		}

		internal static DataItem Item(FdtFrame frame, string name)
		{
			return Bo(frame).GetDataItem(name);
		}

		static XmlElement Select(string xml, string xpath)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			// Using local-name() in the XPath lets callers match elements whatever namespace the
			// DTM puts them in.
			return (XmlElement)doc.SelectSingleNode(xpath);
		}

		[Fact]
		public void Start_BuildsDatasetAndReportsInformationAndFunctions()
		{
			FdtFrame frame = StartFrame();

			XmlElement info = Select(frame.GetInformation(), "//*[local-name()='DtmInfo']");
			Assert.Equal(Device, info.GetAttribute("name"));
			Assert.Equal("Dordevel+Quadalio", info.GetAttribute("vendor"));
			Assert.Equal("1.0.0.2", info.GetAttribute("version"));
			Assert.Equal("1.0.0", info.GetAttribute("mainVersion"));
			Assert.Equal("2023-11-02", info.GetAttribute("date"));
			Assert.Contains("busCategory=\"" + PfCanOpen + "\"", frame.GetInformation());
			// The function list must hold exactly the ids 100, 190 and 300, compared after
			// sorting.
			Assert.Equal(new[] { 100, 190, 300 }, frame.GetFunctions().Select(f => f.Id).OrderBy(id => id));
			Assert.Equal("PFMWC25MDtm.ConfigurationControl", frame.GetGuiProgId(100));
			// The default comes from the CAN value list, not from the data item (1).
			Assert.Equal(10, Item(frame, "VarMeasurementRate").ValueObject);
			// A loose band, so the number of data items is checked without pinning it to one
			// value.
			Assert.InRange(Bo(frame).DataItemList.Count, 90, 130);
		}

		[Fact]
		public void DeviceIdentification_AnswersBothProtocolsAndNoneForUnknownDevice()
		{
			FdtFrame frame = StartFrame();
			foreach (string protocol in new[] { PfCanOpen, CanOpen })
			{
				string answer = frame.GetDeviceIdentification(Device, protocol);
				Assert.Contains("manufacturerId=\"1325\"", answer);
				Assert.Contains("productCode=\"25002\"", answer);
				Assert.Contains("revisionNumber=\"65538\"", answer);
			}
			// An unknown device name gets an answer without a DeviceIdentification element, while
			// an unknown protocol gets an empty string.
			Assert.DoesNotContain("DeviceIdentification ", frame.GetDeviceIdentification("MWD99", PfCanOpen));
			Assert.Equal("", frame.GetDeviceIdentification(Device, "00000000-0000-0000-0000-000000000000"));
		}

		[Fact]
		public void BusParameters_CarryNodeIdAndSetIt()
		{
			FdtFrame frame = StartFrame();
			Assert.Contains("canNodeID=\"16\"", frame.GetParameters());

			// The node id is passed as text and kept on the item as the string 5.
			Assert.True(frame.SetNodeId("5"));

			Assert.Equal("5", Item(frame, "VarNodeId").ValueObject);
			Assert.Contains("canNodeID=\"5\"", frame.GetParameters());
		}

		[Fact]
		public void Persistence_ChangedValueSurvivesSaveAndLoadIntoNewDtm()
		{
			string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(folder);
			FdtFrame frame = StartFrame();
			frame.SetNodeId("5");
			Item(frame, "VarMeasurementRate").ValueObject = 42;
			Item(frame, "VarApplicationTag").ValueObject = "Tank 3";

			Assert.True(frame.Save(folder));
			// The file name is the device name, an underscore and the node id, so for node 5 it
			// ends in _5.xml.
			Assert.True(File.Exists(Path.Combine(folder, Device + "_5.xml")));

			FdtFrame other = StartFrame();
			// A fresh DTM still has node id 16, so it looks for another file name; Load fails
			// until the node id matches.
			Assert.False(other.Load(folder));
			other.SetNodeId("5");
			Assert.True(other.Load(folder));
			Assert.Equal(42, Item(other, "VarMeasurementRate").ValueObject);
			Assert.Equal("Tank 3", Item(other, "VarApplicationTag").ValueObject);
			Directory.Delete(folder, true);
		}

		[Fact]
		public void RangeRule_ClampsOutOfRangeValueWithMessageOfBounds()
		{
			FdtFrame frame = StartFrame();
			DataItem rate = Item(frame, "VarMeasurementRate");

			// WriteUIValue returns an empty string when it accepts a value and a message
			// otherwise; a value out of range is clamped to the nearer bound.
			string message = Bo(frame).WriteUIValue(rate, 500);

			Assert.Equal(100, rate.ValueObject);
			Assert.Contains("500", message);
			// Padding with spaces and turning periods into spaces checks that the lower bound 1
			// appears as a word of its own, not just inside 100.
			Assert.Contains(" 1 ", " " + message.Replace(".", " ") + " ");
			Assert.Contains("100", message);
			// The name of the last item whose write was refused is kept in
			// VarLastValidationFailVariable.
			Assert.Equal("VarMeasurementRate", Item(frame, "VarLastValidationFailVariable").ValueObject);

			Assert.NotEqual("", Bo(frame).WriteUIValue(rate, 0));
			Assert.Equal(1, rate.ValueObject);
			Assert.Equal("", Bo(frame).WriteUIValue(rate, 20));
			Assert.Equal(20, rate.ValueObject);
		}

		[Fact]
		public void Documentation_HoldsPrintTreeWithLabelsAndValues()
		{
			FdtFrame frame = StartFrame();
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(frame.GetDocumentation(100));
			XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
			ns.AddNamespace("d", "x-schema:DTMDocumentationSchema.xml");
			ns.AddNamespace("fdt", "x-schema:FDTDataTypesSchema.xml");

			Assert.Equal(Device, doc.SelectSingleNode("/d:FDT/fdt:VersionInformation/@name", ns).Value);
			Assert.Equal("Dordevel+Quadalio", doc.SelectSingleNode("/d:FDT/fdt:VersionInformation/@vendor", ns).Value);
			string label = Bo(frame).GetLangString("VarNodeId");
			// The entry is found by its translated label, so the lookup follows the current
			// language.
			XmlElement node = (XmlElement)doc.SelectSingleNode("//d:DocumentVariable[@fdt:name='" + label + "']", ns);
			Assert.Equal("16", node.GetAttribute("display", "x-schema:FDTDataTypesSchema.xml"));
			Assert.Equal(Bo(frame).GetLangString("LabelCANOpenCommunicationParameter"),
				((XmlElement)node.ParentNode).GetAttribute("name", "x-schema:FDTDataTypesSchema.xml"));
			// The root DocumentVariables must hold exactly five groups.
			Assert.Equal(5, doc.SelectNodes("/d:FDT/d:DocumentVariables/d:DocumentVariables", ns).Count);
		}

		[Fact]
		public void ComRegistration_WritesAndRemovesKeys()
		{
			string key = @"HKEY_CLASSES_ROOT\CLSID\{8C9B6AF0-1CD5-4A00-A74F-4F3769A3BBF2}";
			string category = @"CLSID\{8C9B6AF0-1CD5-4A00-A74F-4F3769A3BBF2}\Implemented Categories";

			// RegisterClass and UnregisterClass are called by reflection with the CLSID key path;
			// success is judged by the Implemented Categories subkey.
			typeof(DtmMain).GetMethod("RegisterClass", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, new object[] { key });
			using (RegistryKey k = Registry.ClassesRoot.OpenSubKey(category))
			{
				Assert.NotEmpty(k.GetSubKeyNames());
			}

			typeof(DtmMain).GetMethod("UnregisterClass", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, new object[] { key });
			Assert.Null(Registry.ClassesRoot.OpenSubKey(category));
		}
	}
}
