// Stand-in for the CodeWrights toolkit's general base types (CWGenericBase): disposing, tracing,
// the value object of a DTM variable, XML helpers and the business object base.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Security;
using System.Text;
using CWBaseDefinitions;

namespace CWGenericBase
{
	public abstract class DisposableBaseClass : IDisposable
	{
		public bool IsDisposed { get; private set; }

		public void Dispose()
		{
			if (!IsDisposed && Dispose(true))
			{
				IsDisposed = true;
				GC.SuppressFinalize(this);
			}
		}

		protected virtual bool Dispose(bool disposing)
		{
			return true;
		}
	}

	/// <summary>Writes method entry and exit to the .NET trace listeners.</summary>
	public class CWTracer
	{
		readonly string m_Name;

		public CWTracer(string name)
		{
			m_Name = name;
		}

		public void TraceIn([CallerMemberName] string method = "")
		{
			Trace.WriteLine(m_Name + "." + method + " in");
		}

		public void TraceOut([CallerMemberName] string method = "")
		{
			Trace.WriteLine(m_Name + "." + method + " out");
		}
	}

	public delegate void ObjectChanged(CWGenericDataType obj);

	/// <summary>The value of a DTM variable in one data set, readable in the forms the callers need.</summary>
	public class CWGenericDataType
	{
		public virtual object Value { get; set; }
		public virtual bool Validity { get { return true; } }
		public virtual HANDLING Handling { get { return HANDLING.READ_WRITE; } }
		public virtual DATATYPES DataType { get { return DATATYPES.DATATYPE_STRING; } }
		public virtual string Unit { get { return ""; } }

		public int Int
		{
			get
			{
				object v = Value;
				if (v is string)
				{
					double d;
					return double.TryParse((string)v, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0;
				}
				return v == null ? 0 : Convert.ToInt32(v, CultureInfo.InvariantCulture);
			}
		}

		public float Float
		{
			get
			{
				object v = Value;
				if (v is string)
				{
					float f;
					return float.TryParse((string)v, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
				}
				return v == null ? 0f : Convert.ToSingle(v, CultureInfo.InvariantCulture);
			}
		}

		public string String
		{
			get { return Convert.ToString(Value, CultureInfo.InvariantCulture); }
		}
	}

	public static class BaseFunctions
	{
		public static string XmlEscapeString(string text)
		{
			return text == null ? "" : SecurityElement.Escape(text);
		}

		/// <summary>FDT byteArray text: two hex digits per byte, e.g. "0A1B".</summary>
		public static string ConvertByteArrayToString(byte[] data)
		{
			return data == null ? "" : BitConverter.ToString(data).Replace("-", "");
		}

		public static byte[] ConvertStringToByteArray(string text)
		{
			StringBuilder hex = new StringBuilder();
			foreach (char c in text ?? "")
			{
				if (Uri.IsHexDigit(c))
				{
					hex.Append(c);
				}
			}
			byte[] data = new byte[hex.Length / 2];
			for (int i = 0; i < data.Length; i++)
			{
				data[i] = Convert.ToByte(hex.ToString(2 * i, 2), 16);
			}
			return data;
		}
	}

	/// <summary>What the DTM tells the frame about its bus address when the frame asks for its parameters.</summary>
	public class ParameterInfo
	{
		public bool UseUserDefinedBus { get; set; }
		public string UserDefinedBus { get; set; }
	}

	/// <summary>The business object part of a DTM: it holds the variables the toolkit reads by name and id.</summary>
	public abstract class CWBaseBO
	{
		public CWBaseDTM DTMModule { get; internal set; }

		/// <summary>0 for an unknown name.</summary>
		public abstract int GetIdByName(DATASET dataset, string name);
		/// <summary>null when the variable has no value in that data set.</summary>
		public abstract CWGenericDataType GetObject(DATASET dataset, int id);
	}
}

namespace CodeWrights.JobManager
{
	public delegate void delAsyncJobExecute(clsAsyncJob job);

	/// <summary>A job for the toolkit's job manager, run by its executor delegate.</summary>
	public class clsAsyncJob
	{
		public clsAsyncJob(int newJobTypeID, string newJobTypeDescription, delAsyncJobExecute Executor)
		{
			JobTypeID = newJobTypeID;
			JobTypeDescription = newJobTypeDescription;
			this.Executor = Executor;
		}

		public int JobTypeID { get; private set; }
		public string JobTypeDescription { get; private set; }
		public delAsyncJobExecute Executor { get; private set; }
	}
}

namespace XPComponent.CustomSDK1Manager
{
	/// <summary>The toolkit's custom GUI manager component; the DTM registers it under "SDKManager".</summary>
	public class XPCustomManager
	{
	}
}

namespace SDKTYPELIBLib
{
	/// <summary>Connection state of a DTM GUI in the toolkit's SDK type library.</summary>
	public enum enumSDKConnectionState
	{
		scEConnectionOffline,
		scEConnectionOnline,
	}
}
