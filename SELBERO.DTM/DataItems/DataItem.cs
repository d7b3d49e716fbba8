using System;
using System.Globalization;
using System.Runtime.InteropServices;
using CWBaseDefinitions;
using CWGenericBase;
using SELBERO.DTM.BusinessObject;

namespace SELBERO.DTM.DataItems
{
	/// <summary>
	/// One variable of the DTM with its offline (DTM) value and its online (device) value.
	/// </summary>
	[ComVisible(false)]
	public abstract class DataItem
	{
		#region Members
		bool m_IsVisible = true;
		bool m_IsEnabledOffline = true;
		enumReadOnlyHandling m_ReadOnlyOffline = enumReadOnlyHandling.Editable;
		enumReadOnlyHandling m_ReadOnlyOnline = enumReadOnlyHandling.Editable;
		int[] m_ValidEnums;
		#endregion

		protected DataItem(Enum id, bool persistent)
		{
			Id = Convert.ToInt32(id);
			Name = id.ToString();
			Persistent = persistent;
			Unit = "";
		}

		#region Properties
		public int Id { get; private set; }
		/// <summary>The name of the VAR member, e.g. "VarPDOMapping1".</summary>
		public string Name { get; private set; }
		/// <summary>Stored with the DTM data set.</summary>
		public bool Persistent { get; private set; }
		public BaseBo Bo { get; internal set; }
		public bool IsDeviceVariable { get; set; }
		public bool ResetOnlineValueOnDisconnect { get; set; }
		public bool ResetOfflineValueOnDisconnect { get; set; }
		public enumExtensionVariable ExtensionVariable { get; set; }
		public string Unit { get; set; }

		public bool IsVisible
		{
			get { return m_IsVisible; }
			set { if (m_IsVisible != value) { m_IsVisible = value; OnStateChanged(); } }
		}

		public bool IsEnabledOffline
		{
			get { return m_IsEnabledOffline; }
			set { if (m_IsEnabledOffline != value) { m_IsEnabledOffline = value; OnStateChanged(); } }
		}

		public enumReadOnlyHandling ReadOnlyOffline
		{
			get { return m_ReadOnlyOffline; }
			set { if (m_ReadOnlyOffline != value) { m_ReadOnlyOffline = value; OnStateChanged(); } }
		}

		public enumReadOnlyHandling ReadOnlyOnline
		{
			get { return m_ReadOnlyOnline; }
			set { if (m_ReadOnlyOnline != value) { m_ReadOnlyOnline = value; OnStateChanged(); } }
		}

		/// <summary>The values an enumerated item accepts; null accepts all.</summary>
		public int[] ValidEnums
		{
			get { return m_ValidEnums; }
		}

		public abstract object ValueObject { get; set; }
		public abstract object ValueObjectOnline { get; set; }
		public abstract Type ValueType { get; }

		public string ValueString
		{
			get { return Convert.ToString(ValueObject, CultureInfo.InvariantCulture); }
		}
		#endregion

		#region Events
		/// <summary>Raised with every change of the offline value.</summary>
		public event Action<DataItem> OfflineItemChanged;
		/// <summary>Raised with every change of the online value.</summary>
		public event Action<DataItem> OnlineItemChanged;
		/// <summary>Raised when visibility or read-only handling changes.</summary>
		public event Action<DataItem> StateChanged;
		#endregion

		public void SetValidEnums(int[] validvalues)
		{
			m_ValidEnums = validvalues;
			OnStateChanged();
		}

		/// <summary>Sets the default and, through it, the current values.</summary>
		public abstract void SetDefaultValue(object value);

		/// <summary>Sets the offline value back to the default.</summary>
		public abstract void ResetToDefault();

		/// <summary>Converts text or any number to the item's type (invariant culture).</summary>
		public object ConvertValue(object value)
		{
			Type type = ValueType;
			if (value == null || type.IsInstanceOfType(value))
			{
				return value;
			}
			if (type != typeof(string) && value is string)
			{
				double number;
				string text = ((string)value).Trim();
				if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number)
					&& !double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
				{
					throw new FormatException("'" + text + "' is not a number.");
				}
				value = number;
				if (type != typeof(float) && type != typeof(double))
				{
					value = Math.Round(number);
				}
			}
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		#region Notifications
		/// <summary>Called when the user (or the UI) has written the item.</summary>
		public virtual void OnUIItemChanged()
		{
		}

		/// <summary>Called on every change of the offline value; true when it comes from stored or initial data.</summary>
		public virtual void OnItemChanged(bool frompersistentdata)
		{
			if (OfflineItemChanged != null)
			{
				OfflineItemChanged(this);
			}
		}

		public virtual void OnOnlineItemChanged()
		{
			if (OnlineItemChanged != null)
			{
				OnlineItemChanged(this);
			}
		}

		/// <summary>Called after the device has been disconnected.</summary>
		public virtual void OnCommunicationReleased()
		{
			if (ResetOnlineValueOnDisconnect)
			{
				ResetOnlineValue();
			}
			if (ResetOfflineValueOnDisconnect)
			{
				ResetToDefault();
			}
		}

		protected abstract void ResetOnlineValue();

		protected void OnStateChanged()
		{
			if (StateChanged != null)
			{
				StateChanged(this);
			}
		}
		#endregion

		/// <summary>The item's value in a data set, as the toolkit reads it.</summary>
		internal CWGenericDataType GetObject(DATASET dataset)
		{
			return new DataItemObject(this, dataset);
		}

		[ComVisible(false)]
		class DataItemObject : CWGenericDataType
		{
			readonly DataItem m_Item;
			readonly DATASET m_Dataset;

			public DataItemObject(DataItem item, DATASET dataset)
			{
				m_Item = item;
				m_Dataset = dataset;
			}

			public override object Value
			{
				get { return m_Dataset == DATASET.DATASET_LIVE ? m_Item.ValueObjectOnline : m_Item.ValueObject; }
				set
				{
					if (m_Dataset == DATASET.DATASET_LIVE)
					{
						m_Item.ValueObjectOnline = value;
					}
					else
					{
						m_Item.ValueObject = value;
					}
				}
			}

			public override bool Validity
			{
				get { return m_Item.IsVisible; }
			}

			public override HANDLING Handling
			{
				get { return m_Item.ReadOnlyOffline == enumReadOnlyHandling.Editable ? HANDLING.READ_WRITE : HANDLING.READ_ONLY; }
			}

			public override DATATYPES DataType
			{
				get
				{
					return m_Item.ValueType == typeof(string) ? DATATYPES.DATATYPE_STRING
						: m_Item.ValueType == typeof(float) ? DATATYPES.DATATYPE_REAL : DATATYPES.FDT_TYPE_LONGLONG;
				}
			}

			public override string Unit
			{
				get { return m_Item.Unit; }
			}
		}
	}

	/// <summary>
	/// A data item holding a value of type T (string, int or float).
	/// </summary>
	[ComVisible(false)]
	public class DataItem<T> : DataItem
	{
		#region Members
		T m_Value;
		T m_ValueOnline;
		T m_DefaultValue;
		T m_DefaultValueOnline;
		#endregion

		public DataItem(Enum id, T defaultvalue = default(T), bool persistent = false)
			: this(id, defaultvalue, persistent, defaultvalue)
		{
		}

		public DataItem(Enum id, T defaultvalue, bool persistent, T defaultonlinevalue)
			: base(id, persistent)
		{
			m_Value = m_DefaultValue = defaultvalue;
			m_ValueOnline = m_DefaultValueOnline = defaultonlinevalue;
		}

		#region Properties
		public T Value
		{
			get { return m_Value; }
			set
			{
				if (!Equals(m_Value, value))
				{
					m_Value = value;
					OnItemChanged(false);
				}
			}
		}

		public T ValueOnline
		{
			get { return m_ValueOnline; }
			set
			{
				if (!Equals(m_ValueOnline, value))
				{
					m_ValueOnline = value;
					OnOnlineItemChanged();
				}
			}
		}

		public T DefaultValue
		{
			get { return m_DefaultValue; }
		}

		public T DefaultValueOnline
		{
			get { return m_DefaultValueOnline; }
		}

		public override object ValueObject
		{
			get { return Value; }
			set { Value = (T)ConvertValue(value); }
		}

		public override object ValueObjectOnline
		{
			get { return ValueOnline; }
			set { ValueOnline = (T)ConvertValue(value); }
		}

		public override Type ValueType
		{
			get { return typeof(T); }
		}
		#endregion

		public override void SetDefaultValue(object value)
		{
			m_DefaultValue = (T)ConvertValue(value);
			Value = m_DefaultValue;
		}

		public override void ResetToDefault()
		{
			Value = m_DefaultValue;
		}

		protected override void ResetOnlineValue()
		{
			ValueOnline = m_DefaultValueOnline;
		}
	}
}
