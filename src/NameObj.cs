internal class NameObj
{
	internal string Name;
	internal string ContainerName;
	internal string RootNamespace;
	internal string NamespaceName;
	internal bool ProjectOption;
	internal bool IsVisible;
	internal bool IsPartial;
	internal bool IsModule;
	internal bool HasAttributes;
	internal bool IsNested;
	internal bool IsStatic;
	internal bool IsStaticConverted;
	internal bool IsAbstract;
	internal int IndentLevel;
	internal bool IsSealed;
	internal bool IsInterface;
	internal _g2381 Kind;
	internal EnumClassProperties AncestorEnum;

	internal Copyright_LorriVik_g2350 AncestorInfo;
	internal string Annotation = "";

	internal NameObj(string name, string containerName, bool isModule, string ancestorName, string ancestorArguments, string ancestorAlias, bool isStatic, bool isVisible, bool unusedFlag, bool isAbstract, bool isNested, bool isPartial, bool isExternal, bool noIndent, bool isSealed, bool isQualified, bool keepContainer, bool isInterface, _g2381 kind, bool hasAttributes)
	{
		// An empty container yields empty root and namespace names; a container name of null
		// throws here.
		this.ContainerName = containerName;
		if (this.ContainerName.Length > 0)
		{
			this.RootNamespace = _g719._g767;

			// With keepContainer the container itself becomes the namespace and no namespace is
			// registered below.
			if (keepContainer)
			{
				this.NamespaceName = containerName;
			}
			else
			{
				this.NamespaceName = _g719._g769;
			}
		}
		else
		{
			this.RootNamespace = "";
			this.NamespaceName = "";
		}

		this.ProjectOption = _g719.Copyright_LorriVik_g745;

		this.Name = name;
		this.IsStatic = isStatic;
		// Only a static type can be marked converted; the global switch alone never sets it.
		this.IsStaticConverted = this.IsStatic && _g1276._g1303;
		this.IsVisible = isVisible;
		this.IsModule = isModule;
		this.IsNested = isNested;
		this.IsAbstract = isAbstract;
		// noIndent forces level zero instead of the current indent level.
		this.IndentLevel = noIndent ? 0 : _g1188._g1189;
		this.IsSealed = isSealed;
		this.IsInterface = isInterface;
		this.Kind = kind;
		this.HasAttributes = hasAttributes;
		this.IsPartial = isPartial;

		// A visible type registers its namespace only when the switch is zero and the container is
		// not kept.
		if (this.IsVisible && _g719._g751 == 0 && !keepContainer)
		{
			_g856._g858(this.NamespaceName, true);
		}

		_g472 c = new _g472(ancestorName, ancestorArguments);

		this.AncestorInfo = new Copyright_LorriVik_g2350(ancestorName, ancestorArguments, ancestorAlias, isExternal, c, isQualified);

		// When the ancestor checks as enum-like, look up its enum details so the type can inherit
		// them.
		if (this.AncestorInfo._g1148)
		{
			EnumTypeInfo e = _g1559._g1563(ancestorName, _g478._g488(ancestorArguments));

			// A failed lookup leaves AncestorEnum null, so readers must check it before use.
			if (e != null)
			{
				this.AncestorEnum = new EnumClassProperties(this.Name, this.ContainerName, ancestorName, ancestorArguments, ancestorAlias, isModule, isNested, false, e.IsFlags, false, false, false, _g2381.None, false, false, false, false, false, false, false, false, e.UnderlyingType, e.MemberCount, e.Style, e.Members, false, isQualified, new _g472(), false);
			}
		}
	}

	/// <summary>
	/// Shallow copy: AncestorInfo and AncestorEnum stay shared with the original.
	/// </summary>
	internal NameObj Clone
	{
		get
		{
			NameObj c = (NameObj)this.MemberwiseClone();
			return c;
		}
	}
}
