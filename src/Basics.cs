/// <summary>
/// Plain data records hold conversion state: a scope with counters and text, plus entries
/// describing symbols, members, variables, name mappings and text replacements. Objects are filled
/// through constructors or field initializers and do nothing beyond storing values and copying
/// themselves. Several types expose a Clone property that returns a shallow copy made with
/// MemberwiseClone, so callers can change the copy's fields without touching the source.
/// </summary>
internal class ConversionScope
{
	internal Copyright_LorriVik_g1600 Owner;
	internal ConversionScope(Copyright_LorriVik_g1600 owner)
	{
		Owner = owner;
	}
	/// <summary>
	/// Shallow copy: counters, flags and string references are duplicated, but Owner in the copy
	/// still points to the same object as in the source scope.
	/// </summary>
	internal ConversionScope Clone
	{
		get
		{
			ConversionScope c = (ConversionScope) MemberwiseClone();
			return c;
		}
	}

	/// <summary>
	/// A new scope starts inactive and not nested, with zero count and depth and empty text.
	/// </summary>
	internal bool IsActive = false;
	internal int Count = 0;
	internal bool IsNested = false;
	internal int Depth = 0;
	internal string Text = "";
}
internal class SymbolEntry
{
	internal string Name;
	internal bool IsSpecial;
	internal string TypeName;
	internal bool IsShared;
	internal bool IsReadOnly;
	internal SymbolEntry(string name, bool isSpecial, string typeName, bool isShared, bool isReadOnly)
	{
		Name = name;
		IsSpecial = isSpecial;
		TypeName = typeName;
		IsShared = isShared;
		IsReadOnly = isReadOnly;
	}
}
internal class MemberEntry
{
	internal string Name;
	internal string OriginalName;
	internal string ContainerName;
	internal string Modifiers;
	internal string TypeName;
	internal bool IsStatic;
	internal bool IsOverride;
	internal bool IsReadOnly;
	internal MemberEntry(string name, string originalName, string containerName, string modifiers, string typeName, bool isStatic, bool isOverride, bool isReadOnly)
	{
		Name = name;
		OriginalName = originalName;
		ContainerName = containerName;
		Modifiers = modifiers;
		TypeName = typeName;
		IsStatic = isStatic;
		IsOverride = isOverride;
		IsReadOnly = isReadOnly;
	}
}
internal class VariableEntry
{
	internal string Name;
	internal string ConvertedName;
	internal int Position;
	internal bool IsObjectType;
	internal bool IsArray;
	internal string Scope;
	internal bool IsShared;
	internal VariableEntry(string name, string convertedName, int position, string typeName, bool isArray, string scope, bool isShared)
	{
		Name = name;
		ConvertedName = convertedName;
		Position = position;
		// Only the outcome of the type check is kept; the type name itself is not stored. The flag
		// is true when _g903._g941 maps typeName to _g899.Object.
		IsObjectType = (_g903._g941(typeName) == _g899.Object);
		IsArray = isArray;
		Scope = scope;
		IsShared = isShared;
	}
}
internal class NameMapping
{
	internal NameMapping Clone
	{
		get
		{
			NameMapping c = (NameMapping) MemberwiseClone();
			return c;
		}
	}

	internal string Name = "";
	internal string Alias = "";
	internal string SourceText = "";
	internal string TargetText = "";
}
internal class NameReplacement
{
	internal bool IsCaseSensitive;
	/// <summary>
	/// Every field is a bool or a string, so the copy shares nothing mutable with its source.
	/// </summary>
	internal NameReplacement Clone
	{
		get
		{
			NameReplacement c = (NameReplacement) MemberwiseClone();
			return c;
		}
	}

	internal string Name = "";
	internal string OldText = "";
	internal string NewText = "";
	internal string Context = "";
}
internal class TextPair
{
	internal string Original;
	internal string Replacement;
	internal TextPair(string original, string replacement)
	{
		Original = original;
		Replacement = replacement;
	}
	internal TextPair Clone
	{
		get
		{
			TextPair c = (TextPair) MemberwiseClone();
			return c;
		}
	}
}
internal class TextReplacement
{
	internal bool IsWholeWord;
	internal bool IsCaseSensitive;
	internal string Pattern;
	/// <summary>
	/// Prefix and Suffix default to empty strings, while Pattern and Replacement stay null until
	/// assigned.
	/// </summary>
	internal string Prefix = "";
	internal string Replacement;
	internal string Suffix = "";
	internal bool IsApplied;
	internal bool IsEnabled;
	internal TextReplacement Clone
	{
		get
		{
			TextReplacement c = (TextReplacement) MemberwiseClone();
			return c;
		}
	}
}
