/// <summary>
/// Records a declared type's container, full name, category, partial flag, alias and type
/// parameters, and reports its full name and type parameter count through ITypeTraits. The
/// constructor works out the generic flag and the count from the parameter list. Parent, position
/// and the status flags keep their defaults, and the children and imported-name collections start
/// empty.
/// </summary>
internal class TypeDeclarationInfo : ITypeTraits
{
	internal string ContainerName;
	internal string FullName;
	internal TypeReference Parent;
	internal TypeCategory Declaration;
	internal bool IsPartial;
	internal System.Collections.Generic.List<TypeReference> Children = new System.Collections.Generic.List<TypeReference>();
	internal string Alias;
	internal bool IsProcessed;
	internal System.Collections.Generic.HashSet<string> ImportedNames = new System.Collections.Generic.HashSet<string>();
	internal bool IsHidden;
	internal bool IsDefault;
	internal int Position;
	internal bool IsConverted;
	internal bool IsUsed;
	internal System.Collections.Generic.List<string> TypeParameters;
	internal bool IsGeneric;
	internal int TypeParamCount;

	internal TypeDeclarationInfo(string containerName, string fullName, TypeCategory declaration, bool isPartial, string alias, System.Collections.Generic.List<string> typeParameters) : base()
	{
		this.ContainerName = containerName;
		this.FullName = fullName;
		this.Declaration = declaration;
		this.IsPartial = isPartial;
		this.Alias = alias;
		this.TypeParameters = typeParameters;
		// A null list and an empty list both give IsGeneric false and a count of 0, while a list
		// of two names gives true and 2.
		this.IsGeneric = this.TypeParameters != null && this.TypeParameters.Count > 0;
		if (this.IsGeneric)
		{
			this.TypeParamCount = this.TypeParameters.Count;
		}
		else
		{
			this.TypeParamCount = 0;
		}
	}

	int ITypeTraits.TypeParams
	{
		get
		{
			return this.TypeParamCount;
		}
	}

	string ITypeTraits.FullyQualifiedName
	{
		get
		{
			return this.FullName;
		}
	}
}
