using SELBERO.BaseUI.Classes;

namespace SELBERO.BaseUI
{
	/// <summary>
	/// Which copy of a DTM variable a control shows. The live data sets (Online, OnlineData,
	/// Measurement, TEMP, DatasetMDIAvgZ) show the device's value while connected and the DTM's value
	/// offline; all others show the DTM's value, with the user's unapplied edit where there is one.
	/// </summary>
	public enum enumDataset
	{
		Local,
		enLocal,
		Cache,
		Edited,
		Last,
		Others,
		RUNTIME,
		READONLY,
		Profirun,
		Online,
		OnlineData,
		Measurement,
		TEMP,
		DatasetMDIAvgZ,
	}

	/// <summary>
	/// The part of a variable a subscriber wants; Value is 0.
	/// </summary>
	public enum enumVarAttribute
	{
		Value = 0,
		ItemValue,
		Label,
		Visibility,
		EnumItems,
		EnumItemList,
		Units,
	}

	/// <summary>
	/// How a control shows the label of its variable.
	/// </summary>
	public enum enumLabelUsage
	{
		LabelUsageNone,
		SHORT_LABEL,
		WithoutLabel,
		PictureOnly,
		NoOutput,
	}

	/// <summary>
	/// When a control writes an edit: Immediate, NORMAL, AtSingleChange and enMouseRelease at once;
	/// Delay when the user applies the container's changes; Buffer, None and
	/// DontWriteValueAutomatically never by itself (the page writes it); Unknown takes the
	/// container's default.
	/// </summary>
	public enum enumWriteValueMode
	{
		Unknown,
		Immediate,
		NORMAL,
		AtSingleChange,
		enMouseRelease,
		Delay,
		Buffer,
		None,
		DontWriteValueAutomatically,
	}

	/// <summary>A display reports whether it holds unapplied changes.</summary>
	public delegate void DelegateOnChanged(object source, bool changeflag);

	/// <summary>A control bound to one DTM variable.</summary>
	public interface IBaseVariable
	{
		string VariableName { get; }
	}

	/// <summary>A control that binds itself (and its children) to a display manager.</summary>
	public interface IBaseVariableManager
	{
		void InitializeControl(IBaseDisplayManager displaymanager);
	}

	/// <summary>A control that follows the connection state and the language.</summary>
	public interface IBaseVariableManager2
	{
		void OnConnectionStatusChange(bool connected);
		void OnLanguageIdChange(string languageid);
	}

	/// <summary>
	/// The DTM's variables for the controls of a GUI: subscriptions to their values and
	/// attributes, writes, unapplied edits, texts, help, and closing the GUI.
	/// </summary>
	public interface IBaseDisplayManager
	{
		/// <summary>Calls back once at once with the current state of each attribute, then on every change.</summary>
		void AddUIDataItem(enumDataset dataset, string variablename, string labelcontext, General.Action<UIDataItem, enumVarAttribute> callback, params enumVarAttribute[] attributes);
		void AddUIDataItem(enumDataset dataset, string variablename, General.Action<UIDataItem, enumVarAttribute> callback, params enumVarAttribute[] attributes);
		/// <summary>Writes a value to the DTM at once; the variable's item reacts as to a user entry.</summary>
		void WriteVariable(enumDataset dataset, string writemenuname, string variablename, object value);
		/// <summary>Keeps an edit until the changes are applied or discarded.</summary>
		void SetEditedValue(string variablename, object value);
		bool IsEdited(string variablename);
		/// <summary>Raised when edits are kept, applied or discarded.</summary>
		event System.EventHandler EditedValuesChanged;
		DianavLocalisation DianavLoc { get; }
		string LanguageId { get; }
		string WriteMenuName { get; }
		bool Connected { get; }
		enumWriteValueMode DefaultWriteValueMode { get; }
		bool ShowHelp(string helpcontextid);
		void CloseUI();
	}
}
