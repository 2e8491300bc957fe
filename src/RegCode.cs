/// <summary>
/// Stand-in for the licence code's own part (RegCode), which the first commit does not hold. It
/// decodes nothing and validates no code. Unscramble hands its input back unchanged; Decode reveals
/// no hidden value and answers "0", only so that App's limits still initialise (App parses the
/// result as an integer in its static initialiser) and the program starts. A zero limit never
/// equals the compiled one, so the free edition's own check refuses conversion with its notice.
/// IsValid refuses every code: no key exists.
/// </summary>
internal static class RegCode
{
	internal static string Unscramble(string text)
	{
		return text;
	}

	internal static string Decode(string text)
	{
		return "0";
	}

	internal static bool IsValid(string regCode)
	{
		return false;
	}
}

/// <summary>
/// Stand-in for the licence code's build-code check: this build holds no build code, so no code is
/// ever taken for it.
/// </summary>
internal static class SiteInfo
{
	internal static bool IsBuildCode(string regCode, string orderNumber)
	{
		return false;
	}
}
