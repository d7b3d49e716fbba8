namespace SELBERO.BaseUI.General
{
	/// <summary>Callback with two arguments.</summary>
	public delegate void Action<T1, T2>(T1 arg1, T2 arg2);
}
