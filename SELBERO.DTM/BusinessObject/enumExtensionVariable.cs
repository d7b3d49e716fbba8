using System;

namespace SELBERO.DTM.BusinessObject
{
	/// <summary>
	/// Framework roles a data item can have; one item may have several.
	/// </summary>
	[Flags]
	public enum enumExtensionVariable
	{
		None = 0,
		/// <summary>The item's value is part of the name of the persistence file.</summary>
		PersistenceFileName = 1,
		/// <summary>The item holds the CANopen node id.</summary>
		Can_CanNodeID = 2,
	}

	/// <summary>
	/// How the control of an item behaves in one state (online or offline).
	/// </summary>
	public enum enumReadOnlyHandling
	{
		/// <summary>Shown and editable.</summary>
		Editable,
		/// <summary>Editable only while online.</summary>
		EditableInOnlineMode,
		/// <summary>Shown, value only, not editable.</summary>
		ReadValue,
		/// <summary>Shown and usable (for buttons).</summary>
		Enabled,
		/// <summary>Shown but not usable.</summary>
		Disabled,
		/// <summary>Not shown.</summary>
		Hidden,
		/// <summary>Shown but locked, whatever the state.</summary>
		ReadOnlyAlways,
		/// <summary>Shown and fully usable, whatever the state.</summary>
		Complete,
	}
}
