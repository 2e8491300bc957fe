/// <summary>
/// Pass-through stand-in for a name that hidden strings pass through. It decodes nothing: Decode
/// returns its input unchanged.
/// </summary>
internal static class StringEncoding
{
	internal static string Decode(string text)
	{
		return text;
	}
}
