// Records of the conversion engine (version A) that no file of the first commit holds, written
// from their callers: the parameter record ConvertedParameter (ParameterListParser, GlobalVars,
// LineConversion, the delegate record EnumTypeInfo) and the static-member record _g851 (the type readers
// and LineRewriter's qualifier rewrite).

/// <summary>
/// One parameter of a declared or referenced method: its name, passing mode, default value and
/// type in C# form. The type's generic-parameter indexes tell whether the type is a type parameter
/// of the method (primary) or of the type (secondary).
/// </summary>
internal class ConvertedParameter
{
	internal string _g267;
	/// <summary>
	/// Passed ByRef (ref) or as an out parameter.
	/// </summary>
	internal bool Copyright_LorriVik_g1530;
	internal bool _g1531;
	/// <summary>
	/// Optional: it has a default value, which _g1533 holds (converted to C# once parsed).
	/// </summary>
	internal bool _g1532;
	internal string _g1533;
	internal string TypeName;
	internal string GenericSuffix;
	internal string ArraySuffix;
	internal IndexPairs _g1538;
	/// <summary>
	/// The kinds that same-named overloads take at this position where they differ from this one's,
	/// so a call's argument can be told which overload it is for.
	/// </summary>
	internal System.Collections.Generic.HashSet<PrimitiveType> _g1539 = new System.Collections.Generic.HashSet<PrimitiveType>();
	internal bool IsParamArray;

	internal ConvertedParameter(string name, bool isByRef, bool isOut, string defaultValue, string typeName, string arraySuffix, string genericSuffix, IndexPairs typeParameterIndexes, bool isParamArray)
	{
		_g267 = name;
		Copyright_LorriVik_g1530 = isByRef;
		_g1531 = isOut;
		_g1533 = defaultValue;
		_g1532 = defaultValue.Length > 0;
		TypeName = typeName;
		ArraySuffix = arraySuffix;
		GenericSuffix = genericSuffix;
		_g1538 = typeParameterIndexes ?? new IndexPairs();
		IsParamArray = isParamArray;
	}

	/// <summary>
	/// The generic part in VB form ("(Of T)").
	/// </summary>
	internal string Copyright_LorriVik_g1535
	{
		get
		{
			return InstantCSharp.StaticVars.ConvertAngleBracketsToOfKey(GenericSuffix);
		}
	}

	/// <summary>
	/// The array part in VB form ("()").
	/// </summary>
	internal string _g1534
	{
		get
		{
			return GlobalMembers.BracketsToParentheses(ArraySuffix);
		}
	}

	/// <summary>
	/// The type is a type parameter of the method or of its type, so its real type is known only
	/// where the type arguments are.
	/// </summary>
	internal bool _g1543
	{
		get
		{
			return _g1538.HasPrimary || _g1538.HasSecondary;
		}
	}

	/// <summary>
	/// The target that an argument for this parameter is converted to; null when the type is a
	/// type parameter, whose real type is not known here.
	/// </summary>
	internal ConversionTarget _g1541()
	{
		if (_g1543)
		{
			return null;
		}
		return new ConversionTarget(TypeName, GenericSuffix, ArraySuffix);
	}

	/// <summary>
	/// The target for an argument of a call with the given qualifier and suffix. useConverterType
	/// tells the caller to take the type's parts from the returned target rather than from this
	/// parameter; this is so only when the target was built from other parts than the parameter's.
	/// </summary>
	internal ConversionTarget Copyright_LorriVik_g1540(string qualifier, string suffix, out bool useConverterType)
	{
		useConverterType = false;
		return _g1541();
	}

	/// <summary>
	/// Sets the parameter's type to a resolved type (for a type parameter, the type argument in
	/// force), which is then no longer a type parameter.
	/// </summary>
	internal void _g1542(string typeName, string genericSuffix, string arraySuffix)
	{
		TypeName = typeName;
		GenericSuffix = genericSuffix;
		ArraySuffix = arraySuffix;
		_g1538 = new IndexPairs();
	}

	internal ConvertedParameter _g171
	{
		get
		{
			ConvertedParameter copy = (ConvertedParameter)this.MemberwiseClone();
			copy._g1538 = _g1538.Clone;
			copy._g1539 = new System.Collections.Generic.HashSet<PrimitiveType>(_g1539);
			return copy;
		}
	}
}

/// <summary>
/// A shared (static) member of a type: a field, a property or a method with its range of argument
/// counts. The qualifier rewrite uses it to tell a member access from a call it must leave alone.
/// </summary>
internal class _g851
{
	internal string _g267;
	/// <summary>
	/// A field: a following '(' indexes its value rather than calling it.
	/// </summary>
	internal bool _g852;
	/// <summary>
	/// A property: it is matched only without arguments.
	/// </summary>
	internal bool Copyright_LorriVik_g580;
	/// <summary>
	/// A method that returns a value (a Function).
	/// </summary>
	internal bool _g578;
	internal bool _g853;
	/// <summary>
	/// The fewest (_g269) and the most (_g854) arguments a call may give.
	/// </summary>
	internal int _g854;
	internal int _g269;
	/// <summary>
	/// The member's type is an array.
	/// </summary>
	internal bool Copyright_LorriVik_g855;
	/// <summary>
	/// A private member of a type of the code: kept only while that type itself is converted.
	/// </summary>
	internal bool IsPrivate;

	internal _g851(string name, bool isField, bool isProperty, bool returnsValue, bool hasParameters, int parameterCount, int requiredCount, bool isPrivate, bool isArray)
	{
		IsPrivate = isPrivate;
		_g267 = name;
		_g852 = isField;
		Copyright_LorriVik_g580 = isProperty;
		_g578 = returnsValue;
		_g853 = hasParameters;
		_g854 = parameterCount;
		_g269 = requiredCount;
		Copyright_LorriVik_g855 = isArray;
	}
}

/// <summary>
/// An event declared in the code being converted, recorded by the code-details pass: its owner
/// type, the scope key it was declared under and its delegate type, so a RaiseEvent or handler can
/// find the delegate to invoke.
/// </summary>
internal class MemberDefinition
{
	internal string _g267;
	/// <summary>
	/// The type that declares the event.
	/// </summary>
	internal string QualifiedClassName;
	internal string _g792;
	/// <summary>
	/// The delegate type's name and the text that follows it (its type arguments).
	/// </summary>
	internal string _g1551;
	internal string _g1552;
	/// <summary>
	/// A Custom Event, whose accessors are written out rather than mapped to a field.
	/// </summary>
	internal bool _g1553;
	internal bool IsPrivate;
	internal bool _g1554;
	/// <summary>
	/// Copied into a derived type ahead of the other inherited members.
	/// </summary>
	internal bool IsOverloadResolving;

	internal MemberDefinition(string name, string ownerName, string scope, string delegateName, string delegateSuffix, bool isCustom, bool isPrivate, bool isProtected)
	{
		_g267 = name;
		QualifiedClassName = ownerName;
		_g792 = scope;
		_g1551 = delegateName;
		_g1552 = delegateSuffix;
		_g1553 = isCustom;
		IsPrivate = isPrivate;
		_g1554 = isProtected;
	}

	internal MemberDefinition Clone
	{
		get
		{
			return (MemberDefinition)this.MemberwiseClone();
		}
	}
}
