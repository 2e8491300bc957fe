/// <summary>
/// Tells a qualified word whose qualifier can name a type (a namespace, a field, a user type or a
/// class) from a member access on a local variable or parameter.
/// </summary>
internal static class IdentifierOrType
{
	/// <summary>
	/// True when the word is qualified and its first part is not a local or a parameter, which
	/// would hide a type of the same name.
	/// </summary>
	internal static bool HasNamespaceOrFieldUserTypeOrClassName(string word)
	{
		int dot = word.IndexOf('.');
		if (dot < 1)
			return false;

		string qualifier = word.Substring(0, dot).Trim();
		return IdentifierHelper.IsValidIdentifier(qualifier) && !GlobalVars.IsLocal(qualifier);
	}
}
