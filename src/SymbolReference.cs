/// <summary>
/// Keeps a name together with the _g788 string read from its target.
/// </summary>
internal class SymbolReference
{
	public string Name;
	public string TargetName;

	public SymbolReference(string name, _g779 target)
	{
		this.Name = name;
		this.TargetName = target._g788;
	}
}
