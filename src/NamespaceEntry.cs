internal class NamespaceEntry
{
	#region Fields

	internal string Identifier;
	internal bool TypeNamespacesLegal; // Class/struct/enum type namespaces are legal

	internal bool IsClassList; // Indicates the part is a class name list
	internal bool IsNamespaceList; // Indicates the part is a namespace name list
	internal bool HasKey;
	internal int KeyIndex;
	internal int FilterIndex;
	/// <summary>
	/// AddNamespaces skips entries marked this way when copying between tables.
	/// </summary>
	internal bool IsLocalOnly; // Not copied into other tables
	internal bool HasCollisions;

	#endregion

	#region Constructors

	/// <summary>
	/// HasKey is passed separately here; AddEntry derives it as keyIndex greater than zero.
	/// </summary>
	internal NamespaceEntry(string identifier, bool typeNamespacesLegal, bool isClassList, bool isNamespaceList,
		bool hasKey, int keyIndex, int filterIndex, bool isLocalOnly, bool hasCollisions)
	{
		Identifier = identifier;
		TypeNamespacesLegal = typeNamespacesLegal;
		IsClassList = isClassList;
		IsNamespaceList = isNamespaceList;
		HasKey = hasKey;
		KeyIndex = keyIndex;
		FilterIndex = filterIndex;
		IsLocalOnly = isLocalOnly;
		HasCollisions = hasCollisions;
	}

	#endregion
}
