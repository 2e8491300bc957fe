using System.Collections.Generic;

// Records of the reference-assembly reader (TypeCatalogBase and TypeCatalog, version A) that no file of the first
// commit holds, written from the reader's and the engine's calls. Each keeps what reflection found
// for one type, member, indexer or overload of a referenced or project assembly.

/// <summary>
/// A delegate type found in an assembly, kept by its short name: its full name and arity.
/// </summary>
internal class _g1923
{
	internal string _g803;
	internal int _g804;

	internal _g1923(string fullName, int genericParameterCount)
	{
		_g803 = fullName;
		_g804 = genericParameterCount;
	}
}

/// <summary>
/// A field, property or method of a type in an assembly, with its type, its parameters and where
/// a type parameter stands in its type.
/// </summary>
internal class AssemblyMember
{
	internal MemberCategory Copyright_LorriVik_g1925;
	internal string _g267;
	internal bool _g1926;
	internal bool Copyright_LorriVik_g795;
	/// <summary>
	/// The full name of the type that declares the member.
	/// </summary>
	internal string _g806;
	internal bool _g794;
	internal int _g1927;
	/// <summary>
	/// The member can be written (a field, or a property with a setter).
	/// </summary>
	internal bool _g1928;
	internal string Copyright_LorriVik_g290;
	internal string GenericSuffix;
	internal string ArraySuffix;
	/// <summary>
	/// The type that the member's type is indexed to, when that type has an indexer.
	/// </summary>
	internal string IndexerTypeName;
	internal List<ConvertedParameter> _g799;
	/// <summary>
	/// The number of parameters (_g1929) and of the required ones (_g798).
	/// </summary>
	internal int _g1929;
	internal int _g798;
	/// <summary>
	/// Where a type parameter of the method or of its type stands in the member's type.
	/// </summary>
	internal IndexPairs _g1538;
	/// <summary>
	/// A method that returns a value (a Function).
	/// </summary>
	internal bool _g578;
	/// <summary>
	/// Declared in the project's own assembly, whose names match without regard to case.
	/// </summary>
	internal bool _g1932;
	/// <summary>
	/// A method: an argument list may follow its name.
	/// </summary>
	internal bool _g796;
	/// <summary>
	/// The lookup options the member is matched with: a method, a property, and the range of
	/// argument counts.
	/// </summary>
	internal LanguageMapTable _g801;
	private VariableTypeInfo typeInfo;

	internal AssemblyMember(MemberCategory kind, string name, string typeName, bool isProtected, bool isStatic, string declaringType, bool isGeneric, int genericParameterCount, bool canWrite, string genericSuffix, string arraySuffix, string indexerTypeName, List<ConvertedParameter> parameters, int requiredCount, IndexPairs typeParameterIndexes, bool returnsValue, bool isProjectMember)
	{
		Copyright_LorriVik_g1925 = kind;
		_g267 = name;
		Copyright_LorriVik_g290 = typeName;
		_g1926 = isProtected;
		Copyright_LorriVik_g795 = isStatic;
		_g806 = declaringType;
		_g794 = isGeneric;
		_g1927 = genericParameterCount;
		_g1928 = canWrite;
		GenericSuffix = genericSuffix;
		ArraySuffix = arraySuffix;
		IndexerTypeName = indexerTypeName;
		_g799 = parameters;
		_g1929 = parameters == null ? 0 : parameters.Count;
		_g798 = requiredCount;
		_g1538 = typeParameterIndexes ?? new IndexPairs();
		_g578 = returnsValue;
		_g1932 = isProjectMember;
		_g796 = kind == MemberCategory.Methods;
		_g801 = new LanguageMapTable(kind == MemberCategory.Methods, false, kind == MemberCategory.Properties, _g1929 > 0, requiredCount, _g1929, false);
	}

	/// <summary>
	/// The member's type, analysed when it is first asked for: most members read from an assembly
	/// are never used by the code being converted.
	/// </summary>
	internal VariableTypeInfo _g1933
	{
		get
		{
			if (typeInfo == null)
			{
				typeInfo = new VariableTypeInfo(Copyright_LorriVik_g290, GenericSuffix, ArraySuffix, false, _g1538, true);
			}
			return typeInfo;
		}
	}
}

/// <summary>
/// A member that is used without parentheses in VB but called with them in C# (a parameterless
/// method), or the other way round.
/// </summary>
internal class ParameterlessMember
{
	internal string Copyright_LorriVik_g1715;
	internal bool _g578;
	/// <summary>
	/// The full name of the declaring type.
	/// </summary>
	internal string _g793;
	internal bool _g794;
	internal bool Copyright_LorriVik_g795;
	/// <summary>
	/// The member returns an array, so a following '(' indexes its value.
	/// </summary>
	internal bool _g1716;
	/// <summary>
	/// Matched only when no argument list follows (set for ToString).
	/// </summary>
	internal bool _g1717;

	internal ParameterlessMember(string name, bool returnsValue, string declaringType, bool isGeneric, bool isStatic, bool isArray)
	{
		Copyright_LorriVik_g1715 = name;
		_g578 = returnsValue;
		_g793 = declaringType;
		_g794 = isGeneric;
		Copyright_LorriVik_g795 = isStatic;
		_g1716 = isArray;
	}
}

/// <summary>
/// An event of a type: its name, the declaring type and its handler type's name and generic part.
/// </summary>
internal class Copyright_LorriVik_g805
{
	internal string _g267;
	internal string _g806;
	internal string _g807;
	internal string _g808;

	internal Copyright_LorriVik_g805(string name, string declaringType, string typeName, string genericSuffix)
	{
		_g267 = name;
		_g806 = declaringType;
		_g807 = typeName;
		_g808 = genericSuffix;
	}
}

/// <summary>
/// An indexed property of a type: its name, the fewest and most arguments it takes, its type and
/// which type parameter that type is (-1 for none).
/// </summary>
internal class IndexerInfo
{
	internal string _g267;
	internal int _g268;
	internal int _g269;
	internal string _g272;
	internal int _g273;
	/// <summary>
	/// The last parameter is a ParamArray, so more arguments than _g269 may be given.
	/// </summary>
	internal bool Copyright_LorriVik_g270;
	/// <summary>
	/// The type's default member (its indexer), reached without a name.
	/// </summary>
	internal bool _g271;

	internal IndexerInfo(string name, int minimumCount, int maximumCount, string typeName, int genericParameterIndex, bool hasParamArray, bool isDefault)
	{
		_g267 = name;
		_g268 = minimumCount;
		_g269 = maximumCount;
		_g272 = typeName;
		_g273 = genericParameterIndex;
		Copyright_LorriVik_g270 = hasParamArray;
		_g271 = isDefault;
	}
}

/// <summary>
/// A property reached through an indexed property of its type: the member name, the indexer's
/// name and argument count, and the declaring type.
/// </summary>
internal class _g1723
{
	internal string _g1724;
	internal string Copyright_LorriVik_g1725;
	internal int _g268;
	internal bool _g1726;
	internal bool _g1727;
	internal string _g1728;
	internal bool _g794;

	internal _g1723(string memberName, string indexerName, int argumentCount, bool isDefault, bool isStatic, string declaringType, bool isGeneric)
	{
		_g1724 = memberName;
		Copyright_LorriVik_g1725 = indexerName;
		_g268 = argumentCount;
		_g1726 = isDefault;
		_g1727 = isStatic;
		_g1728 = declaringType;
		_g794 = isGeneric;
	}
}

/// <summary>
/// A property with parameters, which C# reaches through its get_ and set_ methods: the VB name,
/// the accessor names and the declaring type.
/// </summary>
internal class _g1718
{
	internal string _g1719;
	internal string Copyright_LorriVik_g1720;
	internal string _g1721;
	internal string _g267;
	internal string _g793;
	internal bool _g1722;
	internal bool _g796;
	internal bool Copyright_LorriVik_g795;

	internal _g1718(string memberName, string getterName, string setterName, string name, string declaringType, bool isArray, bool isOptional, bool isStatic)
	{
		_g1719 = memberName;
		Copyright_LorriVik_g1720 = getterName;
		_g1721 = setterName;
		_g267 = name;
		_g793 = declaringType;
		_g1722 = isArray;
		_g796 = isOptional;
		Copyright_LorriVik_g795 = isStatic;
	}
}

/// <summary>
/// What a member access resolved to: the declaring type, the member's name and its type. The
/// caches keep it per access text so an access is resolved once.
/// </summary>
internal class ResolvedMember
{
	internal string DeclaringType;
	internal string ResolvedName;
	internal string ResolvedType;

	internal ResolvedMember(string declaringType, string resolvedName, string resolvedType)
	{
		DeclaringType = declaringType;
		ResolvedName = resolvedName;
		ResolvedType = resolvedType;
	}
}
