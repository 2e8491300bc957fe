/// <summary>
/// The free edition's and the stored registration code's notices, as App shows them.
/// </summary>
internal static class Notices
{
	/// <summary>
	/// Shown when a free-edition limit differs from the one the program was built with; the
	/// conversion is then refused.
	/// </summary>
	internal static string LimitsAltered()
	{
		return "The Free Edition limits of " + App.ProductName + " do not match this build - the conversion is not allowed.";
	}

	/// <summary>
	/// First part of the message for a stored code that no longer validates; App adds the code.
	/// </summary>
	internal static string InvalidCodePrefix()
	{
		return "The registration code stored for " + App.ProductName + " is not valid";
	}

	/// <summary>
	/// Last part of that message; App then clears the stored code.
	/// </summary>
	internal static string InvalidCodeSuffix()
	{
		return "The converter is reset to the Free Edition";
	}

	/// <summary>
	/// Name of the option that, when true, refuses every stored code.
	/// </summary>
	internal static string TrialsNeverExpireOption()
	{
		return "Trials never expire";
	}
}
