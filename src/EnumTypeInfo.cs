/// <summary>
/// A delegate declared in the converted code (or an event's implicit delegate), as CodeDetailsPass
/// records it for later lookup by full name and type parameter count.
/// </summary>
internal class EnumTypeInfo : ITypeTraits
{
	internal string Name;
	internal string _g803;
	internal int TypeParamCount;
	internal bool IsFlags;
	internal string UnderlyingType;
	internal int MemberCount;
	internal int Style;
	internal System.Collections.Generic.List<ConvertedParameter> Members;

	internal EnumTypeInfo(string name, int typeParamCount, bool isFlags, string underlyingType, int memberCount, int style, System.Collections.Generic.List<ConvertedParameter> members) : base()
	{
		this.Name = name;

		// The full name uses the namespace current at creation, e.g. "N" and "E" give "N.E".
		string currentNamespace = PreprocessDirectiveStack.TypeAndNamespaceNesting;

		if (currentNamespace.Length > 0)
		{
			this._g803 = currentNamespace + "." + name;
		}
		else
		{
			this._g803 = name;
		}

		this.TypeParamCount = typeParamCount;
		this.IsFlags = isFlags;
		this.UnderlyingType = underlyingType;
		this.MemberCount = memberCount;
		this.Style = style;
		this.Members = members;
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
			return this._g803;
		}
	}
}
