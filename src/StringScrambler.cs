/// <summary>
/// Pass-through stand-in for a name that hidden strings pass through. It unscrambles nothing:
/// Unscramble returns its input unchanged.
/// </summary>
internal static class StringScrambler
{
	internal static string Unscramble(string text)
	{
		return text;
	}
}
