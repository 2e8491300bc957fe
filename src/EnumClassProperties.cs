/// <summary>
/// Settings of an enum or enum-like class, copied from the source declaration or inherited from an
/// ancestor enum.
/// </summary>
internal class EnumClassProperties
{
	internal string Name;
	internal string ContainerName;
	internal string RootNamespace;
	internal string NamespaceName;
	internal bool ProjectOption;
	internal bool IsClassStyle;
	internal bool HasGetter;
	internal bool HasSetter;
	internal bool IsReadOnly;
	internal bool IsComparable;
	internal bool IsFormattable;
	internal bool IsFlags;
	internal bool IsSerializable;
	internal bool IsVisible;
	internal bool IsModule;
	internal bool IsNested;
	internal bool IsShadowing;
	internal bool IsSingleValue;
	internal bool IsInterface;
	internal _g2381 Kind;
	internal int MemberCount;
	internal int Style;
	internal System.Collections.Generic.List<_g1529> Members;
	internal bool IsProcessed;
	internal bool IsWritten;
	internal _g577 Settings;
	internal Copyright_LorriVik_g2350 AncestorInfo = null;
	internal string Annotation = "";

	internal string UnderlyingType = "";

	internal EnumClassProperties(string name, string containerName, string ancestorName, string ancestorArguments, string ancestorAlias, bool isModule, bool isNested, bool isClassStyle, bool isFlags, bool isSerializable, bool isVisible, bool isInterface, _g2381 kind, bool isPublic, bool isFriend, bool isShadowing, bool noGetter, bool noSetter, bool isReadOnly, bool isComparable, bool isFormattable, string underlyingType, int memberCount, int style, System.Collections.Generic.List<_g1529> members, bool useSettings, bool isQualified, _g472 ancestorData, bool keepContainer)
	{
		this.Name = name;
		this.ContainerName = containerName;
		// Single-value needs style 1 and a name that passes the check against the joined pair of
		// constants.
		this.IsSingleValue = style == 1 && _g1332._g1343(name, Copyright_LorriVik_g2160._g2251 + Copyright_LorriVik_g2160._g2208);

		// Namespace precedence: a kept container first, then the ancestor name when the switch is
		// set, then the project namespaces.
		if (keepContainer)
		{
			this.RootNamespace = "";
			this.NamespaceName = containerName;
		}
		else if (_g1159._g1167)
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
		else if (this.ContainerName.Length > 0)
		{
			this.RootNamespace = _g719._g767;
			this.NamespaceName = _g719._g769;
		}
		else
		{
			this.RootNamespace = "";
			this.NamespaceName = "";
		}

		this.ProjectOption = _g719.Copyright_LorriVik_g745;
		this.IsClassStyle = isClassStyle;
		this.IsFlags = isFlags;
		this.IsSerializable = isSerializable;
		// Public or friend access always makes the type visible, whatever isVisible says.
		this.IsVisible = isPublic || isFriend ? true : isVisible;
		this.IsShadowing = isShadowing;
		this.IsModule = isModule;
		this.IsNested = isNested;
		this.IsInterface = isInterface;
		this.Kind = kind;

		if (this.IsVisible && _g719._g751 == 0)
		{
			_g856._g858(this.NamespaceName, true);
		}

		// Accessor and interface flags are set only for class style; otherwise they stay false.
		if (isClassStyle)
		{
			if (noGetter)
			{
				this.HasGetter = false;
			}
			else
			{
				this.HasGetter = true;
			}
			if (noSetter)
			{
				this.HasSetter = false;
			}
			else
			{
				this.HasSetter = true;
			}
			this.IsReadOnly = isReadOnly;
			this.IsComparable = isComparable;
			this.IsFormattable = isFormattable;
		}

		this.UnderlyingType = underlyingType;
		this.MemberCount = memberCount;
		this.Style = style;
		this.Members = members;

		// An empty ancestor name leaves AncestorInfo null.
		if (ancestorName.Length > 0)
		{
			this.AncestorInfo = new Copyright_LorriVik_g2350(ancestorName, ancestorArguments, ancestorAlias, false, ancestorData, isQualified);
		}

		// Settings are built after the fields they read, so this must stay last.
		this.Settings = new _g577(this.IsFlags, this.IsSerializable, this.IsClassStyle, (this.MemberCount > 0), this.MemberCount, this.Style, useSettings);
	}

	/// <summary>
	/// Members and Settings are copied item by item so edits to the copy leave the original alone;
	/// AncestorInfo stays shared.
	/// </summary>
	internal EnumClassProperties Clone
	{
		get
		{
			EnumClassProperties e = (EnumClassProperties)this.MemberwiseClone();
			e.Members = _g169._g171<_g1529>(this.Members, delegate(_g1529 c) { return c._g171; } );

			if (this.Settings != null)
			{
				e.Settings = this.Settings._g171;
			}

			return e;
		}
	}
}
