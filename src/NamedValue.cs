/// <summary>
/// Pairs a value string with the origin it came from.
/// </summary>
internal class NamedValue
{
	public string Origin;
	public string Value;

	public NamedValue(string origin, string value)
	{
		this.Origin = origin;
		this.Value = value;
	}
}
