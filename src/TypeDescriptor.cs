/// <summary>
/// A type named by the line fixups: its qualifier (with the trailing dot, or empty) and its name.
/// </summary>
internal class TypeDescriptor
{
	internal string Qualifier;
	internal string Name;

	internal TypeDescriptor(string fullName)
	{
		int dot = fullName.LastIndexOf('.');
		Qualifier = fullName.Substring(0, dot + 1);
		Name = fullName.Substring(dot + 1);
	}

	/// <summary>
	/// True for DateTime and System.DateTime (also as spelled with the global alias).
	/// </summary>
	internal bool IsDateTime
	{
		get
		{
			return Name == "DateTime" && (Qualifier.Length == 0 || Qualifier == "System." || Qualifier == "global::System.");
		}
	}
}
