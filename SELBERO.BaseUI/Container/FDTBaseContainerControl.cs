using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using CWBaseDefinitions;
using Jigfdt.Fdt100;
using Microsoft.Win32;
using SELBERO.BaseUI.Classes;
using SELBERO.DTM.BusinessObject;
using SELBERO.DTM.DataItems;
using SELBERO.DTM.Dtm;
using SELBERO.DTM.Functions;

namespace SELBERO.BaseUI.Container
{
	/// <summary>
	/// A GUI control of the DTM as the frame hosts it: the frame creates it by its ProgId and
	/// hands it the DTM with Init.
	/// </summary>
	[ComVisible(true)]
	public class FDTGuiContainerControl : UserControl, IDtmActiveXControl
	{
		/// <summary>Writes the ActiveX control keys under the class key that regasm made.</summary>
		public static void ComRegisterGui(Type t)
		{
			using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(@"CLSID\" + t.GUID.ToString("B")))
			{
				key.CreateSubKey("Control").Close();
				using (RegistryKey miscstatus = key.CreateSubKey("MiscStatus"))
				{
					miscstatus.SetValue("", "131457");
				}
				using (RegistryKey typelib = key.CreateSubKey("TypeLib"))
				{
					typelib.SetValue("", new Guid(((GuidAttribute)Attribute.GetCustomAttribute(t.Assembly, typeof(GuidAttribute))).Value).ToString("B"));
				}
				using (RegistryKey version = key.CreateSubKey("Version"))
				{
					Version assemblyversion = t.Assembly.GetName().Version;
					string text = assemblyversion.Major + "." + assemblyversion.Minor;
					version.SetValue("", text == "0.0" ? "1.0" : text);
				}
			}
		}

		/// <summary>Removes the keys ComRegisterGui wrote; regasm removes the class key.</summary>
		public static void ComUnregisterGui(Type t)
		{
			using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"CLSID\" + t.GUID.ToString("B"), true))
			{
				if (key != null)
				{
					foreach (string sub in new[] { "Control", "MiscStatus", "TypeLib", "Version" })
					{
						key.DeleteSubKeyTree(sub, false);
					}
				}
			}
		}

		/// <summary>The DTM the frame handed over.</summary>
		protected DeviceDTM Dtm { get; private set; }

		/// <summary>The frame's id of this GUI; it closes the GUI by it.</summary>
		protected string InvokeId { get; private set; }

		public bool Init(string invokeId, string functionCall, IDtm dtm)
		{
			Dtm = dtm as DeviceDTM;
			InvokeId = invokeId;
			if (Dtm == null)
			{
				return false;
			}
			OnDtmAttached();
			return true;
		}

		public bool PrepareToRelease()
		{
			return OnActiveXControlPrepareToRelease();
		}

		/// <summary>False keeps the GUI open.</summary>
		protected virtual bool OnActiveXControlPrepareToRelease()
		{
			return true;
		}

		protected virtual void OnDtmAttached()
		{
		}
	}

	/// <summary>
	/// The display manager of a DTM GUI: binds the variable controls to the DTM's data items,
	/// keeps the user's unapplied edits, writes values, follows the connection state and the
	/// language, shows help and closes the GUI.
	/// </summary>
	[ComVisible(true)]
	public class FDTBaseContainerControl : FDTGuiContainerControl, IBaseDisplayManager
	{
		#region Types and members
		class Subscription
		{
			public enumDataset Dataset;
			public string VariableName;
			public General.Action<UIDataItem, enumVarAttribute> Callback;
			public enumVarAttribute[] Attributes;
		}

		static readonly enumDataset[] s_LiveDatasets = { enumDataset.Online, enumDataset.OnlineData, enumDataset.Measurement, enumDataset.TEMP, enumDataset.DatasetMDIAvgZ };

		readonly List<Subscription> m_Subscriptions = new List<Subscription>();
		readonly Dictionary<string, object> m_EditedValues = new Dictionary<string, object>();
		string m_WriteMenuName = "";
		bool m_Connected;
		StatusStrip m_StatusBar;
		DianavLocalisation m_DianavLoc;
		#endregion

		public FDTBaseContainerControl() : this(false)
		{
		}

		public FDTBaseContainerControl(bool handledisplays)
		{
			DefaultWriteValueMode = enumWriteValueMode.Immediate;
			VariableHelpfile = "";
		}

		#region Properties
		/// <summary>The variable that holds the help start page.</summary>
		public string VariableHelpfile { get; set; }

		public enumWriteValueMode DefaultWriteValueMode { get; set; }

		public bool StatusPanelVisible
		{
			get { return m_StatusBar != null && m_StatusBar.Visible; }
			set
			{
				if (m_StatusBar != null)
				{
					m_StatusBar.Visible = value;
				}
			}
		}

		public string WriteMenuName
		{
			get { return m_WriteMenuName; }
		}

		public bool Connected
		{
			get { return m_Connected; }
		}

		public SDKTYPELIBLib.enumSDKConnectionState CurrentConnectionState
		{
			get { return m_Connected ? SDKTYPELIBLib.enumSDKConnectionState.scEConnectionOnline : SDKTYPELIBLib.enumSDKConnectionState.scEConnectionOffline; }
		}

		public string CurrentLanguageId
		{
			get { return Dtm == null ? "en" : Dtm.Resource.Language; }
		}

		public string LanguageId
		{
			get { return CurrentLanguageId; }
		}

		public DianavLocalisation DianavLoc
		{
			get { return m_DianavLoc; }
		}

		protected BaseBo Bo
		{
			get { return Dtm.BOModule; }
		}

		public event EventHandler EditedValuesChanged;
		#endregion

		public void SetWriteMenu(string writemenuvariable)
		{
			m_WriteMenuName = writemenuvariable;
		}

		#region Start and end
		protected override void OnDtmAttached()
		{
			m_DianavLoc = new DianavLocalisation(Dtm.Resource);
			m_Connected = Bo.IsOnline;
			foreach (DataItem item in Bo.DataItemList)
			{
				item.OfflineItemChanged += Item_Changed;
				item.OnlineItemChanged += Item_Changed;
				item.StateChanged += Item_Changed;
			}
			Bo.OnlineStateChanged += Bo_OnlineStateChanged;
			Dtm.LanguageChanged += Dtm_LanguageChanged;
			InitializeChildren(this);
			UpdateStatusBar();
			OnInitialized();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && Dtm != null)
			{
				foreach (DataItem item in Bo.DataItemList)
				{
					item.OfflineItemChanged -= Item_Changed;
					item.OnlineItemChanged -= Item_Changed;
					item.StateChanged -= Item_Changed;
				}
				Bo.OnlineStateChanged -= Bo_OnlineStateChanged;
				Dtm.LanguageChanged -= Dtm_LanguageChanged;
			}
			base.Dispose(disposing);
		}

		/// <summary>Binds the variable controls and displays inside a control to this manager.</summary>
		void InitializeChildren(Control parent)
		{
			foreach (Control child in parent.Controls)
			{
				IBaseVariableManager manager = child as IBaseVariableManager;
				if (manager != null)
				{
					manager.InitializeControl(this);
					IBaseVariableManager2 manager2 = child as IBaseVariableManager2;
					if (manager2 != null)
					{
						manager2.OnConnectionStatusChange(m_Connected);
						manager2.OnLanguageIdChange(CurrentLanguageId);
					}
				}
				else
				{
					InitializeChildren(child);
				}
			}
		}

		/// <summary>Called once the GUI is bound to the DTM.</summary>
		protected virtual void OnInitialized()
		{
		}

		/// <summary>Adds the status bar that shows the connection state.</summary>
		protected void AddStatusBar()
		{
			m_StatusBar = new StatusStrip { SizingGrip = false };
			m_StatusBar.Items.Add(new ToolStripStatusLabel());
			Controls.Add(m_StatusBar);
			UpdateStatusBar();
		}

		void UpdateStatusBar()
		{
			if (m_StatusBar != null && m_DianavLoc != null)
			{
				m_StatusBar.Items[0].Text = m_DianavLoc.GetLabel(m_Connected ? "LabelOnline" : "LabelOffline", CurrentLanguageId);
			}
		}

		/// <summary>Asks the frame to close this GUI.</summary>
		public void CloseUI()
		{
			IFdtActiveX frame = Dtm == null ? null : Dtm.Container as IFdtActiveX;
			if (frame != null)
			{
				frame.CloseActiveXControlRequest(InvokeId);
			}
		}
		#endregion

		#region Displays
		public virtual bool ShowDisplay(string displayname)
		{
			return false;
		}

		/// <summary>Called when a display is shown.</summary>
		protected virtual void OnShowDisplay(string displayname)
		{
		}

		/// <summary>Called after the frame has changed the language; relabels the controls.</summary>
		protected virtual void OnLangIDChange(string strNewLangId)
		{
			Notify(s => true, enumVarAttribute.Label, enumVarAttribute.Units, enumVarAttribute.EnumItems, enumVarAttribute.EnumItemList);
			GenericControl.BaseDisplayControl.ForEachManager2(this, manager => manager.OnLanguageIdChange(strNewLangId));
			UpdateStatusBar();
		}

		void Dtm_LanguageChanged(object sender, EventArgs e)
		{
			Invoke(delegate { OnLangIDChange(CurrentLanguageId); });
		}

		void Bo_OnlineStateChanged(object sender, EventArgs e)
		{
			Invoke(delegate
			{
				m_Connected = Bo.IsOnline;
				Notify(s => true, enumVarAttribute.Value, enumVarAttribute.ItemValue, enumVarAttribute.Visibility);
				GenericControl.BaseDisplayControl.ForEachManager2(this, manager => manager.OnConnectionStatusChange(m_Connected));
				UpdateStatusBar();
			});
		}

		/// <summary>Runs an action on the GUI thread.</summary>
		void Invoke(Action action)
		{
			if (IsDisposed)
			{
				return;
			}
			if (InvokeRequired)
			{
				BeginInvoke(action);
			}
			else
			{
				action();
			}
		}

		#endregion

		#region Values
		/// <summary>Checks the user's unapplied edits; the first refused one is shown and named in the variable given.</summary>
		protected bool ValidateValues(string lastvalidatefailvariable)
		{
			foreach (KeyValuePair<string, object> edit in m_EditedValues.ToList())
			{
				DataItem item = Bo.GetDataItem(edit.Key);
				object value = edit.Value;
				string message;
				if (item != null && !Bo.ValidateValue(item, ref value, out message))
				{
					DataItem failed = Bo.GetDataItem(lastvalidatefailvariable);
					if (failed != null)
					{
						failed.ValueObject = item.Name;
					}
					ShowError(message);
					SetEditedValue(edit.Key, value);
					return false;
				}
			}
			return true;
		}

		/// <summary>Writes the user's unapplied edits to the DTM.</summary>
		protected void WriteValues()
		{
			List<KeyValuePair<string, object>> edits = m_EditedValues.ToList();
			m_EditedValues.Clear();
			foreach (KeyValuePair<string, object> edit in edits)
			{
				WriteVariable(enumDataset.Cache, WriteMenuName, edit.Key, edit.Value);
			}
			EditsChanged(edits.Select(edit => edit.Key));
		}

		/// <summary>Drops the user's unapplied edits.</summary>
		protected void DiscardUnsavedChanges()
		{
			List<string> names = m_EditedValues.Keys.ToList();
			m_EditedValues.Clear();
			EditsChanged(names);
		}

		public void SetEditedValue(string variablename, object value)
		{
			m_EditedValues[variablename] = value;
			EditsChanged(new[] { variablename });
		}

		public bool IsEdited(string variablename)
		{
			return m_EditedValues.ContainsKey(variablename);
		}

		void EditsChanged(IEnumerable<string> names)
		{
			List<string> list = names.ToList();
			Notify(s => list.Contains(s.VariableName), enumVarAttribute.Value, enumVarAttribute.ItemValue);
			if (EditedValuesChanged != null)
			{
				EditedValuesChanged(this, EventArgs.Empty);
			}
		}

		public void WriteVariable(enumDataset dataset, string writemenuname, string variablename, object value)
		{
			DataItem item = Bo.GetDataItem(variablename);
			if (item != null)
			{
				ShowError(Bo.WriteUIValue(item, value));
			}
		}

		void ShowError(string message)
		{
			if (!string.IsNullOrEmpty(message))
			{
				Dtm.Dialog.FdtMessageBox(SecurityElement.Escape(message), MSGBOXTYPE.MT_ERROR, MSGBOXBTNGROUP.MBS_OK, MSGBOXBTN.MBB_OK);
			}
		}
		#endregion

		#region Subscriptions
		public void AddUIDataItem(enumDataset dataset, string variablename, string labelcontext, General.Action<UIDataItem, enumVarAttribute> callback, params enumVarAttribute[] attributes)
		{
			AddUIDataItem(dataset, variablename, callback, attributes);
		}

		public void AddUIDataItem(enumDataset dataset, string variablename, General.Action<UIDataItem, enumVarAttribute> callback, params enumVarAttribute[] attributes)
		{
			Subscription subscription = new Subscription { Dataset = dataset, VariableName = variablename, Callback = callback, Attributes = attributes };
			m_Subscriptions.Add(subscription);
			Fire(subscription, attributes);
		}

		void Item_Changed(DataItem item)
		{
			Invoke(delegate { Notify(s => s.VariableName == item.Name, (enumVarAttribute[])Enum.GetValues(typeof(enumVarAttribute))); });
		}

		void Notify(Func<Subscription, bool> filter, params enumVarAttribute[] attributes)
		{
			foreach (Subscription subscription in m_Subscriptions.Where(filter).ToList())
			{
				Fire(subscription, attributes.Intersect(subscription.Attributes).ToArray());
			}
		}

		void Fire(Subscription subscription, enumVarAttribute[] attributes)
		{
			if (attributes.Length == 0)
			{
				return;
			}
			UIDataItem state = GetState(subscription.Dataset, subscription.VariableName);
			foreach (enumVarAttribute attribute in attributes)
			{
				subscription.Callback(state, attribute);
			}
		}

		/// <summary>The state of a variable in a data set as the controls show it.</summary>
		UIDataItem GetState(enumDataset dataset, string variablename)
		{
			UIDataItem state = new UIDataItem(dataset, variablename);
			state.Label = m_DianavLoc.GetLabel(variablename, CurrentLanguageId);
			state.ShortLabel = m_DianavLoc.GetShortLabel(variablename);
			DataItem item = Bo.GetDataItem(variablename);
			List<EnumItem> enumitems = m_DianavLoc.GetEnumItems(variablename);
			if (item != null)
			{
				object edited;
				if (s_LiveDatasets.Contains(dataset) && m_Connected)
				{
					state.Value = item.ValueObjectOnline ?? "";
				}
				else if ((dataset == enumDataset.Cache || dataset == enumDataset.Edited) && m_EditedValues.TryGetValue(variablename, out edited))
				{
					state.Value = edited ?? "";
				}
				else
				{
					state.Value = item.ValueObject ?? "";
				}
				enumReadOnlyHandling handling = m_Connected ? item.ReadOnlyOnline : item.ReadOnlyOffline;
				state.IsVisible = item.IsVisible && handling != enumReadOnlyHandling.Hidden;
				state.IsEnabled = handling != enumReadOnlyHandling.Disabled && handling != enumReadOnlyHandling.ReadOnlyAlways
					&& (m_Connected || item.IsEnabledOffline);
				state.IsReadOnly = !state.IsEnabled || handling == enumReadOnlyHandling.ReadValue;
				state.Unit = item.Unit;
				if (item.ValidEnums != null)
				{
					enumitems = enumitems.Where(e => item.ValidEnums.Contains(e.Id)).ToList();
				}
			}
			state.EnumItemList = enumitems;
			state.EnumItems = string.Join("|", enumitems.Select(e => e.Id + "=" + e.Text));
			return state;
		}
		#endregion

		#region Help
		/// <summary>Opens a help page ("html\Page.html#anchor") of the help folder the help file variable names; false when there is none.</summary>
		public bool ShowHelp(string helpcontextid)
		{
			DataItem helpfile = Bo.GetDataItem(VariableHelpfile);
			if (helpfile == null || string.IsNullOrEmpty(helpcontextid))
			{
				return false;
			}
			string[] parts = helpcontextid.Split('#');
			string page = Path.Combine(Path.GetDirectoryName(helpfile.ValueString), parts[0].Replace('\\', Path.DirectorySeparatorChar));
			if (!File.Exists(page))
			{
				return false;
			}
			return ActionShowHelp.OpenDocument(new Uri(page).AbsoluteUri + (parts.Length > 1 ? "#" + parts[1] : ""));
		}
		#endregion
	}
}
