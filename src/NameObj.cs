internal class FunctionDefinition
{
	internal string Name;
	internal string ClassName;
	internal string RootNamespace;
	internal string NamespaceName;
	internal bool _g794;
	internal bool IsStatic;
	internal bool IsPartial;
	internal bool IsPrivate;
	internal bool _g2384;
	internal bool _g1554;
	internal bool _g2386;
	internal bool IsStaticConverted;
	internal bool IsAbstract;
	internal int _g2389;
	internal bool Copyright_LorriVik_g2390;
	internal bool HasAlias;
	internal NamingConflict Alias;
	internal VariableDefinition _g2393;

	internal VariableTypeInfo ReturnType;
	internal string InheritanceChain = "";

	internal FunctionDefinition(string name, string containerName, bool isModule, string ancestorName, string ancestorArguments, string ancestorAlias, bool isStatic, bool isVisible, bool unusedFlag, bool isAbstract, bool isNested, bool isPartial, bool isExternal, bool noIndent, bool isSealed, bool isQualified, bool keepContainer, bool isInterface, NamingConflict kind, bool hasAttributes)
	{
		// An empty container yields empty root and namespace names; a container name of null
		// throws here.
		this.ClassName = containerName;
		if (this.ClassName.Length > 0)
		{
			this.RootNamespace = PreprocessDirectiveStack.NamespaceNesting;

			// With keepContainer the container itself becomes the namespace and no namespace is
			// registered below.
			if (keepContainer)
			{
				this.NamespaceName = containerName;
			}
			else
			{
				this.NamespaceName = PreprocessDirectiveStack.TypeAndNamespaceNesting;
			}
		}
		else
		{
			this.RootNamespace = "";
			this.NamespaceName = "";
		}

		this._g794 = PreprocessDirectiveStack.OuterTypeHasGenericTypeParameters;

		this.Name = name;
		this._g2386 = isStatic;
		// Only a static type can be marked converted; the global switch alone never sets it.
		this.IsStaticConverted = this._g2386 && ProjectFileUtilities.IsCurrentFileFormDesigner;
		this.IsStatic = isVisible;
		this.IsPrivate = isModule;
		this._g1554 = isNested;
		this.IsAbstract = isAbstract;
		// noIndent forces level zero instead of the current indent level.
		this._g2389 = noIndent ? 0 : NestingCounter.Depth;
		this.Copyright_LorriVik_g2390 = isSealed;
		this.HasAlias = isInterface;
		this.Alias = kind;
		this._g2384 = hasAttributes;
		this.IsPartial = isPartial;
		// Moved from the record written from the callers (EngineRecords.cs).
		this.QualifiedClassName = containerName;
		this.Copyright_LorriVik_g855 = unusedFlag;
		this.IsClassMember = noIndent;
		this.IsModuleMember = keepContainer;

		// A visible type registers its namespace only when the switch is zero and the container is
		// not kept.
		if (this.IsStatic && PreprocessDirectiveStack.CodeNestingLevel == 0 && !keepContainer)
		{
			NamespaceTree.AddTable(this.NamespaceName, true);
		}

		IndexPairs c = new IndexPairs(ancestorName, ancestorArguments);

		this.ReturnType = new VariableTypeInfo(ancestorName, ancestorArguments, ancestorAlias, isExternal, c, isQualified);

		// When the ancestor checks as enum-like, look up its enum details so the type can inherit
		// them.
		if (this.ReturnType.IsDelegate)
		{
			EnumTypeInfo e = CodeDetailsPass.GetDelegate(ancestorName, InstantCSharp.StaticVars.GetTypeArgumentCount(ancestorArguments));

			// A failed lookup leaves AncestorEnum null, so readers must check it before use.
			if (e != null)
			{
				this._g2393 = new VariableDefinition(this.Name, this.ClassName, ancestorName, ancestorArguments, ancestorAlias, isModule, isNested, false, e.IsFlags, false, false, false, NamingConflict.None, false, false, false, false, false, false, false, false, e.UnderlyingType, e.MemberCount, e.Style, e.Members, false, isQualified, new IndexPairs(), false);
			}
		}
	}

	/// <summary>
	/// Shallow copy: AncestorInfo and AncestorEnum stay shared with the original.
	/// </summary>
	internal FunctionDefinition Clone
	{
		get
		{
			FunctionDefinition c = (FunctionDefinition)this.MemberwiseClone();
			return c;
		}
	}
	/// <summary>
	/// The owner name that a qualifier is matched against (set to ClassName, changed on inherited
	/// copies).
	/// </summary>
	internal string QualifiedClassName;
	/// <summary>
	/// The member's type is an array.
	/// </summary>
	internal bool Copyright_LorriVik_g855;
	internal bool IsClassMember;
	/// <summary>
	/// A member of a Module (or a global member), reachable without a qualifier.
	/// </summary>
	internal bool IsModuleMember;
	/// <summary>
	/// An Iterator function or property.
	/// </summary>
	internal bool IsIterator;
	/// <summary>
	/// Set on a copy inherited into a derived type (TypeMembers.CopyInheritedMembers): the
	/// namespace of that type and whether it is a Module.
	/// </summary>
	internal string Namespace = "";
	internal bool IsInModule;
	/// <summary>
	/// Copied into a derived type ahead of the other inherited members (an overload that calls
	/// are told apart by their arguments).
	/// </summary>
	internal bool IsOverloadResolving;
	/// <summary>
	/// A flag that the handler conversion reads on a Handles clause's qualifier
	/// (GlobalVars.QualifierIsFlagged); no declaration pass of this version sets it.
	/// </summary>
	internal bool _g2387;
}
