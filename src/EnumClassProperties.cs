/// <summary>
/// Settings of an enum or enum-like class, copied from the source declaration or inherited from an
/// ancestor enum.
/// </summary>
internal class VariableDefinition
{
	internal string Name;
	internal string ClassName;
	internal string RootNamespace;
	internal string NamespaceName;
	internal bool _g794;
	internal bool IsProperty;
	internal bool hasSetter;
	internal bool hasGetter;
	internal bool _g1893;
	internal bool IsComparable;
	internal bool _g2397;
	internal bool _g578;
	internal bool _g579;
	internal bool IsStatic;
	internal bool IsPrivate;
	internal bool _g1554;
	internal bool _g2398;
	internal bool IsSingleValue;
	internal bool HasAlias;
	internal NamingConflict Alias;
	internal int _g582;
	internal int Copyright_LorriVik_g2400;
	internal System.Collections.Generic.List<ConvertedParameter> _g799;
	internal bool IsProcessed;
	internal bool IsWritten;
	internal LanguageMapTable _g801;
	internal VariableTypeInfo Type = null;
	internal string InheritanceChain = "";

	internal string Copyright_LorriVik_g1895 = "";

	internal VariableDefinition(string name, string containerName, string ancestorName, string ancestorArguments, string ancestorAlias, bool isModule, bool isNested, bool isClassStyle, bool isFlags, bool isSerializable, bool isVisible, bool isInterface, NamingConflict kind, bool isPublic, bool isFriend, bool isShadowing, bool noGetter, bool noSetter, bool isReadOnly, bool isComparable, bool isFormattable, string underlyingType, int memberCount, int style, System.Collections.Generic.List<ConvertedParameter> members, bool useSettings, bool isQualified, IndexPairs ancestorData, bool keepContainer)
	{
		this.Name = name;
		this.ClassName = containerName;
		// Single-value needs style 1 and a name that passes the check against the joined pair of
		// constants.
		this.IsSingleValue = style == 1 && StringFunctions.EqualsIgnoreCase(name, Keywords.For + Keywords.Each);

		// Namespace precedence: a kept container first, then the ancestor name when the switch is
		// set, then the project namespaces.
		if (keepContainer)
		{
			this.RootNamespace = "";
			this.NamespaceName = containerName;
		}
		else if (DefaultInstanceConverter.AddingDefaultInstanceProperty)
		{
			// The root is the ancestor name up to its first dot, e.g. "A.B.C" gives "A"; no dot
			// gives an empty root.
			int i = ancestorName.IndexOf('.');

			if (i == -1)
			{
				this.RootNamespace = "";
			}
			else
			{
				this.RootNamespace = ancestorName.Substring(0, i);
			}

			this.NamespaceName = ancestorName;
		}
		else if (this.ClassName.Length > 0)
		{
			this.RootNamespace = PreprocessDirectiveStack.NamespaceNesting;
			this.NamespaceName = PreprocessDirectiveStack.TypeAndNamespaceNesting;
		}
		else
		{
			this.RootNamespace = "";
			this.NamespaceName = "";
		}

		this._g794 = PreprocessDirectiveStack.OuterTypeHasGenericTypeParameters;
		this.IsProperty = isClassStyle;
		this._g578 = isFlags;
		this._g579 = isSerializable;
		// Public or friend access always makes the type visible, whatever isVisible says.
		this.IsStatic = isPublic || isFriend ? true : isVisible;
		this._g2398 = isShadowing;
		this.IsPrivate = isModule;
		this._g1554 = isNested;
		this.HasAlias = isInterface;
		this.Alias = kind;

		if (this.IsStatic && PreprocessDirectiveStack.CodeNestingLevel == 0)
		{
			NamespaceTree.AddTable(this.NamespaceName, true);
		}

		// Accessor and interface flags are set only for class style; otherwise they stay false.
		if (isClassStyle)
		{
			if (noGetter)
			{
				this.hasSetter = false;
			}
			else
			{
				this.hasSetter = true;
			}
			if (noSetter)
			{
				this.hasGetter = false;
			}
			else
			{
				this.hasGetter = true;
			}
			this._g1893 = isReadOnly;
			this.IsComparable = isComparable;
			this._g2397 = isFormattable;
		}

		this.Copyright_LorriVik_g1895 = underlyingType;
		this._g582 = memberCount;
		this.Copyright_LorriVik_g2400 = style;
		this._g799 = members;

		// An empty ancestor name leaves AncestorInfo null.
		if (ancestorName.Length > 0)
		{
			this.Type = new VariableTypeInfo(ancestorName, ancestorArguments, ancestorAlias, false, ancestorData, isQualified);
		}

		// Settings are built after the fields they read, so this must stay last.
		this._g801 = new LanguageMapTable(this._g578, this._g579, this.IsProperty, (this._g582 > 0), this._g582, this.Copyright_LorriVik_g2400, useSettings);

		// Moved from the record written from the callers (EngineRecords.cs).
		this.QualifiedClassName = containerName;
		this.IsInModule = isPublic;
		this.HasParamArray = useSettings;
		this.TypeFromFirstParameter = keepContainer;
		this.Copyright_LorriVik_g855 = this.Type != null && this.Type.IsArray;
	}

	/// <summary>
	/// Members and Settings are copied item by item so edits to the copy leave the original alone;
	/// AncestorInfo stays shared.
	/// </summary>
	internal VariableDefinition Clone
	{
		get
		{
			VariableDefinition e = (VariableDefinition)this.MemberwiseClone();
			e._g799 = CollectionExtensions.Copy<ConvertedParameter>(this._g799, delegate(ConvertedParameter c) { return c._g171; } );

			if (this._g801 != null)
			{
				e._g801 = this._g801.Copy;
			}

			return e;
		}
	}
	/// <summary>
	/// The owner name that a qualifier is matched against (set to ClassName, changed on inherited
	/// copies).
	/// </summary>
	internal string QualifiedClassName;
	internal bool IsInModule;
	internal bool HasParamArray;
	internal bool TypeFromFirstParameter;
	/// <summary>
	/// Set by ParameterListParser when another member of the same name overlaps this one's
	/// argument counts, so calls to it must be told apart.
	/// </summary>
	internal bool ElvaLin_g800;
	/// <summary>
	/// Set by LineConversion.MarkOverloadedMember on a member without parameters that shares its
	/// name with one that has them, so a following argument list belongs to the other.
	/// </summary>
	internal bool _g1717;
	/// <summary>
	/// A constant (Const) field, whose value stands for itself.
	/// </summary>
	internal bool IsConstant;
	/// <summary>
	/// The member's type is an array (as FunctionDefinition.Copyright_LorriVik_g855).
	/// </summary>
	internal bool Copyright_LorriVik_g855;
	/// <summary>
	/// The namespace of the type the member was inherited into (TypeMembers.CopyInheritedMembers).
	/// </summary>
	internal string Namespace = "";
	/// <summary>
	/// Left alone by the field rewrite (GlobalVars.ReplaceField); and a field whose unqualified use
	/// at the start of a "For Each" line is only counted (_g2399). No declaration pass of this
	/// version sets them.
	/// </summary>
	internal bool _g2396;
	internal bool _g2399;
}
