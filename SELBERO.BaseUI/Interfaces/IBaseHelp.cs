namespace SELBERO.BaseUI.Interfaces
{
	/// <summary>A control with its own help page and anchor.</summary>
	public interface IBaseHelp
	{
		string HelpContextId { get; }
		string HelpAnchor { get; }
	}
}
