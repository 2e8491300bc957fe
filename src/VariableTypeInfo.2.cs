/*
 * Classifies a declared type name and then rewrites source lines that use a variable of that type.
 * The constructor resolves the name in order: already-qualified name, user-declared types, a
 * "System." prefix, intrinsic system names, the project catalog, the framework catalog, then the
 * fallback checks. From that it sets array, intrinsic, enum, struct, delegate, enumerable and
 * indexed-property flags, gathers known members, and builds element-type instances for generic
 * indexed collections or indexed properties by constructing further VariableTypeInfo objects.
 * TranslateUsage reads those flags. It follows chained "[...]" indexers from one element type to
 * the next and hands each stage to the matching static helper. Two static fields are shared by all
 * instances: a cache of System.Array members and a guard against recursive element resolution.
 */
using System.Collections.Generic;

/// <summary>
/// The constructor fills these flags and TranslateUsage reads them, both on this instance and on
/// the element-type instances it moves through.
/// </summary>
internal class VariableTypeInfo
{
	/// <summary>
	/// Stays IntrinsicType.None for user-declared types and for names that IntrinsicTypes does not
	/// recognise.
	/// </summary>
	internal IntrinsicType Intrinsic;
	internal int GenericArity;
	internal bool IsArray = false;
	/// <summary>
	/// Set by counting '[' in the suffix, so "[,][]" gives a depth of 2.
	/// </summary>
	internal int ArrayDepth;
	/// <summary>
	/// Depth plus the number of commas, so "[,][]" gives 2 + 1 = 3 dimensions.
	/// </summary>
	internal int ArrayDimensions;
	/// <summary>
	/// Copied from the user type's alias when there is one, together with SourceTypeName.
	/// </summary>
	internal int SourceGenericArity;
	/// <summary>
	/// Passed to GenericArgumentHelper.TryResolveParameters in TranslateUsage to replace type
	/// parameters with concrete types.
	/// </summary>
	internal GenericParameterMap GenericParameters;

	internal bool IsPrimitive;
	internal bool IsDelegate;
	internal bool IsSystemDelegate;
	internal bool IsDictionary;
	/// <summary>
	/// Set only in the fallback branch, for names VbCollections recognises that are not enum,
	/// delegate or enumerable; it also sets HasIndexedProperties without filling IndexedProperties.
	/// </summary>
	internal bool IsVbCollection;
	/// <summary>
	/// Derived in one place after all classification: arrays, indexed properties, strings and
	/// enumerables count as indexable.
	/// </summary>
	internal bool IsIndexable;
	internal bool IsString;
	internal bool IsObject;
	internal bool IsChar;
	internal bool IsBoolean;
	internal bool IsFloat;
	internal bool IsDouble;
	internal bool IsDecimal;
	internal bool IsIntegral;
	internal bool IsUnsigned;
	internal bool IsULong;
	internal bool IsDate;
	internal bool IsIntPtr;
	internal bool IsUIntPtr;
	internal bool IsEnum;
	internal bool IsStruct;
	internal bool IsNullable;
	internal bool IsEnumerable;
	internal bool IsInterface;
	internal bool HasIndexedProperties;
	/// <summary>
	/// Holds copies of catalog entries; the first entry's TypeName decides IndexedElementType.
	/// </summary>
	internal System.Collections.Generic.List<IndexedPropertyEntry> IndexedProperties;
	/// <summary>
	/// Type returned by the first indexed property; TranslateUsage switches to it after consuming a
	/// "[...]" that follows the variable.
	/// </summary>
	internal VariableTypeInfo IndexedElementType;

	/// <summary>
	/// True when the generic type is an indexed collection per GenericCollections;
	/// GenericElementType then describes its first generic argument.
	/// </summary>
	internal bool IsIndexedGeneric;
	internal VariableTypeInfo GenericElementType;

	private bool isQualifiedName;
	/// <summary>
	/// Created lazily, so it stays null when no members were found; TranslateUsage checks for null
	/// before using it.
	/// </summary>
	private System.Collections.Generic.List<MemberEntry> knownMembers;
	/// <summary>
	/// Shared cache, filled on the first array member access using the GenericArity of whichever
	/// instance reaches it first.
	/// </summary>
	private static System.Collections.Generic.List<MemberEntry> arrayMembers;
	internal string TypeName = "";
	internal string ShortTypeName = "";
	internal string GenericArguments = "";
	internal string ArraySuffix = "";
	internal string SourceTypeName = "";
	/// <summary>
	/// Recursion guard for building IndexedElementType when an indexed property returns the same
	/// type as its owner.
	/// </summary>
	private static bool resolvingIndexedElement = false;

	internal VariableTypeInfo(string typeName, string genericArguments, string arraySuffix, bool forceDelegate, GenericParameterMap genericParameters, bool isQualified)
	{
		// An empty name returns with every flag false, empty strings and default numeric fields.
		if (typeName.Length == 0)
		{
			return;
		}
		bool isType = false;
		UserTypeEntry TypeConv = null;

		this.GenericArguments = genericArguments;

		bool isGeneric = !string.IsNullOrEmpty(GenericArguments);
		// Arity is derived from the argument text, so lookups below can tell same-named types
		// apart by argument count.
		this.GenericArity = GenericArgumentHelper.GetArity(GenericArguments);

		// Qualified names are kept as given; unqualified names go to user-declared types first and
		// are only normalised when no user type matches.
		if (isQualified)
		{
			this.TypeName = typeName;
		}
		else
		{
			isType = UserTypes.TryGetType(typeName, GenericArity, out TypeConv);

			if (isType)
			{
				this.TypeName = TypeConv.FullName;
				// When the user type has an alias, its name and arity are recorded as the
				// source-side identity.
				if (TypeConv.Alias != null)
				{
					SourceTypeName = TypeConv.Alias.Name;
					SourceGenericArity = TypeConv.Alias.GenericArity;
				}
			}
			else
			{
				TypeNameResolver.Normalize(ref typeName);
				this.TypeName = typeName;
			}
		}

		// Taken from the resolved TypeName, so a user type's short name comes from its full name,
		// not from the text that was written.
		this.ShortTypeName = ExpressionParser.GetShortName(this.TypeName);

		this.isQualifiedName = isQualified;
		this.GenericParameters = genericParameters;

		if (!string.IsNullOrEmpty(arraySuffix))
		{
			this.IsArray = true;
			this.ArraySuffix = arraySuffix;

			this.ArrayDepth = TextEdit.CountChar(arraySuffix, '[', false);
			this.ArrayDimensions = ArrayDepth + TextEdit.CountChar(arraySuffix, ',', false);
		}
		else if (TypeName == "Array" || TypeName == "System.Array")
		{
			this.IsArray = true;
			this.ArraySuffix = "[]";
			this.ArrayDepth = 1;
			this.ArrayDimensions = 1;
		}

		// User-declared types skip intrinsic classification entirely.
		if (isType)
		{
			Intrinsic = IntrinsicType.None;
		}
		else
		{
			if (isQualified)
			{
				if (TypeName == "System.Nullable")
				{
					IsNullable = true;
				}
			}
			else if (TypeName == "Nullable")
			{
				IsNullable = true;
				this.TypeName = "System.Nullable";
			}
			else if (TypeName == "System.Nullable")
			{
				IsNullable = true;
			}

			if (isQualified)
			{
				Intrinsic = IntrinsicTypes.FromQualifiedName(TypeName);
			}
			else
			{
				Intrinsic = IntrinsicTypes.FromName(TypeName);
			}
			// Integral intrinsics are primitive; UnsignedLong sets IsULong instead of IsUnsigned,
			// so the two flags never both hold.
			if (Intrinsic != IntrinsicType.None)
			{
				IsIntegral = IntrinsicTypes.IsIntegral(Intrinsic);
				if (IsIntegral)
				{
					this.IsPrimitive = true;
					if (Intrinsic == IntrinsicType.UnsignedLong)
					{
						IsULong = true;
					}
					else if (IntrinsicTypes.IsUnsigned(Intrinsic))
					{
						IsUnsigned = true;
					}
				}
				else
				{
					// Object, String and Date are recognised here but not marked primitive, so
					// TranslateUsage does not send them to TranslatePrimitiveMembers.
					switch (Intrinsic)
					{
						case IntrinsicType.Boolean:
							IsBoolean = true;
							this.IsPrimitive = true;
							break;
						case IntrinsicType.Double:
							IsDouble = true;
							this.IsPrimitive = true;
							break;
						case IntrinsicType.Object:
							IsObject = true;
							break;
						case IntrinsicType.String:
							IsString = true;
							break;
						case IntrinsicType.Char:
							IsChar = true;
							this.IsPrimitive = true;
							break;
						case IntrinsicType.Float:
							IsFloat = true;
							this.IsPrimitive = true;
							break;
						case IntrinsicType.Decimal:
							IsDecimal = true;
							this.IsPrimitive = true;
							break;
						case IntrinsicType.Date:
							IsDate = true;
							break;
						case IntrinsicType.IntPtr:
							IsIntPtr = true;
							this.IsPrimitive = true;
							break;
						case IntrinsicType.UIntPtr:
							IsUIntPtr = true;
							this.IsPrimitive = true;
							break;
					}
				}
			}
		}

		// frameworkKey (with hasArgs) or projectKey (with isExtensionValue) records which catalog
		// answers the later enum, struct, delegate, indexed-property and member lookups; at most
		// one of the two flags is set.
		string frameworkKey = "", projectKey = null;
		bool hasArgs = false, isExtensionValue = false;

		if (isType)
		{
			if (TypeConv.Kind == DeclaredTypeKind.StructType)
			{
				IsStruct = true;
			}
			else if (TypeConv.Kind == DeclaredTypeKind.EnumType)
			{
				IsEnum = true;
			}
			else if (TypeConv.Kind == DeclaredTypeKind.InterfaceType)
			{
				IsInterface = true;
			}
		}
		else if (isQualifiedName)
		{
			frameworkKey = TypeName;
			hasArgs = true;
		}
		else if (TextSearch.StartsWith(TypeName, "System."))
		{
			frameworkKey = TypeName;
			hasArgs = true;
		}
		else
		{
			// A non-empty result means the name is an intrinsic alias with a framework
			// counterpart, which is then looked up in the framework catalog.
			string systemArgsKey = IntrinsicTypes.GetSystemName(TypeName);
			if (systemArgsKey.Length > 0)
			{
				frameworkKey = systemArgsKey;
				hasArgs = true;
			}
			else
			{
				// The project catalog is consulted before the framework catalog, so a project type
				// hides a same-named framework type.
				string thisHasArgsValue = TypeCatalogs.Project.ResolveName(TypeName, GenericArity);
				if (thisHasArgsValue.Length > 0)
				{
					isExtensionValue = true;
					projectKey = thisHasArgsValue;
				}
				else
				{
					thisHasArgsValue = TypeCatalogs.Framework.ResolveName(TypeName, GenericArity);
					if (thisHasArgsValue.Length > 0)
					{
						frameworkKey = thisHasArgsValue;
						hasArgs = true;
					}
				}
			}
		}

		List<IndexedPropertyEntry> genTypeProps;

		// Primitives, object and string are never enum or struct, and this branch also skips every
		// catalog lookup for them, including indexed properties.
		if (IsPrimitive || IsObject || IsString)
		{
			IsEnum = false;
			IsStruct = false;
		}
		else if (hasArgs)
		{
			IsEnum = TypeCatalogs.Framework.IsEnum(frameworkKey);

			if (IsEnum)
			{
				IsStruct = false;
			}
			else
			{
				IsStruct = TypeCatalogs.Framework.IsStruct(frameworkKey);

				// forceDelegate lets the caller mark a delegate even when the catalog does not
				// list the type as one.
				if (forceDelegate || TypeCatalogs.Framework.IsDelegate(frameworkKey, GenericArity))
				{
					IsDelegate = true;
					if (TypeName == "System.Delegate")
					{
						IsSystemDelegate = true;
					}
				}
				else
				{
					if (isGeneric)
					{
						// Dictionary detection needs generic arguments, so a bare "Dictionary"
						// without arguments is not flagged.
						if (frameworkKey == "System.Collections.Generic.Dictionary" || frameworkKey == "System.Collections.Generic.IDictionary")
						{
							IsDictionary = true;
						}
					}
					// && binds tighter than ||, so this reads as (generic and exactly IEnumerable)
					// or catalog-enumerable.
					if (isGeneric && frameworkKey == "System.Collections.Generic.IEnumerable" || TypeCatalogs.Framework.IsEnumerable(frameworkKey))
					{
						IsEnumerable = true;
					}
				}

				// Indexed properties are checked for delegates too, not only for the non-delegate
				// branch.
				genTypeProps = TypeCatalogs.Framework.GetIndexedProperties(frameworkKey);

				if (genTypeProps != null && genTypeProps.Count > 0)
				{
					HasIndexedProperties = true;
					if (IndexedProperties == null)
					{
						IndexedProperties = new System.Collections.Generic.List<IndexedPropertyEntry>();
					}
					foreach (IndexedPropertyEntry genTypeProp in genTypeProps)
					{
						// Each entry is copied into a new IndexedPropertyEntry rather than shared
						// with the catalog list.
						IndexedProperties.Add(new IndexedPropertyEntry(genTypeProp.Name, genTypeProp.MinArguments, genTypeProp.MaxArguments, genTypeProp.TypeName, genTypeProp.Parameters, genTypeProp.IsReadOnly));
					}
				}
			}
		}
		else if (isExtensionValue)
		{
			IsEnum = TypeCatalogs.Project.IsEnum(projectKey);

			if (IsEnum)
			{
				IsStruct = false;
			}
			else
			{
				IsStruct = TypeCatalogs.Project.IsStruct(projectKey);

				if (forceDelegate || TypeCatalogs.Project.IsDelegate(projectKey, GenericArity))
				{
					IsDelegate = true;
				}
				else if (TypeCatalogs.Project.IsEnumerable(projectKey))
				{
					IsEnumerable = true;
				}

				List<IndexedPropertyEntry> genExtProps = TypeCatalogs.Project.GetIndexedProperties(projectKey);

				if (genExtProps != null && genExtProps.Count > 0)
				{
					HasIndexedProperties = true;
					if (IndexedProperties == null)
					{
						IndexedProperties = new System.Collections.Generic.List<IndexedPropertyEntry>();
					}
					foreach (IndexedPropertyEntry genExtProp in genExtProps)
					{
						IndexedProperties.Add(new IndexedPropertyEntry(genExtProp.Name, genExtProp.MinArguments, genExtProp.MaxArguments, genExtProp.TypeName, genExtProp.Parameters, genExtProp.IsReadOnly));
					}
				}
			}
		}
		else if (isType)
		{
			// IsStruct, IsEnum and IsInterface for user types were already set from the declared
			// kind above.
			if (!IsEnum)
			{
				if (forceDelegate || UserDelegates.IsDelegate(TypeName, GenericArity))
				{
					IsDelegate = true;
				}
				else if (UserTypes.Implements(TypeConv.FullName, GenericArity, "IEnumerable"))
				{
					IsEnumerable = true;
				}
				List<IndexedPropertyEntry> genTypeProps2 = UserIndexedProperties.GetIndexedProperties(TypeConv.FullName);

				if (genTypeProps2 != null && genTypeProps2.Count > 0)
				{
					HasIndexedProperties = true;
					if (IndexedProperties == null)
					{
						IndexedProperties = new System.Collections.Generic.List<IndexedPropertyEntry>();
					}
					foreach (IndexedPropertyEntry genTypeProp in genTypeProps2)
					{
						IndexedProperties.Add(new IndexedPropertyEntry(genTypeProp.Name, genTypeProp.MinArguments, genTypeProp.MaxArguments, genTypeProp.TypeName, genTypeProp.Parameters, genTypeProp.IsReadOnly));
					}
				}
			}
		}
		else
		{
			// Names that resolved nowhere are tested against every source in turn: keyword
			// delegate names, user delegates, then both catalogs.
			IsEnum = TypeNameResolver.IsEnum(TypeName, out string _);

			IsStruct = false;

			if (!IsEnum)
			{
				if (forceDelegate || TextEdit.IsInList(TypeName, Keywords.DelegateTypeNames, true, false) || UserDelegates.IsDelegate(TypeName, GenericArity) || TypeCatalogs.Framework.IsDelegate(TypeName, GenericArity) || TypeCatalogs.Project.IsDelegate(TypeName, GenericArity))
				{
					IsDelegate = true;
				}
				else if ((isGeneric && ShortTypeName == "IEnumerable") || (UserTypes.Implements(TypeName, GenericArity, "IEnumerable") || TypeCatalogs.Framework.IsEnumerable(TypeName) || TypeCatalogs.Project.IsEnumerable(TypeName)))
				{
					IsEnumerable = true;
				}
				else if (VbCollections.IsCollectionType(TypeName))
				{
					this.HasIndexedProperties = true;
					IsVbCollection = true;
				}
			}
		}

		// Computed after all branches, because HasIndexedProperties and IsEnumerable are set
		// inside them.
		this.IsIndexable = IsArray || HasIndexedProperties || IsString || IsEnumerable;

		List<MemberEntry> value;
		{
			List<MemberEntry> members;
			bool isStringType;

			// Known members come from the same source that classified the type; unresolved names
			// get none.
			if (isType || hasArgs || isExtensionValue)
			{
				if (isType)
				{
					if (UserTypeMembers.TryGetMembers(TypeConv.FullName, out members))
					{
						isStringType = (this.ShortTypeName == TypeKeywords.StringTypeName());

						foreach (MemberEntry member in members)
						{
							// Restricted user members are dropped, except on the type whose short
							// name is the string keyword, which keeps all of them.
							if (isStringType || member.IsRestricted == false)
							{
								if (this.knownMembers == null)
								{
									this.knownMembers = new System.Collections.Generic.List<MemberEntry>();
								}
								this.knownMembers.Add(member);
							}
						}
					}
				}
				else if (hasArgs)
				{
					if (TypeCatalogs.Framework.TryGetMembers(frameworkKey, GenericArity, out value) && value != null)
					{
						foreach (MemberEntry member in value)
						{
							if (this.knownMembers == null)
							{
								this.knownMembers = new System.Collections.Generic.List<MemberEntry>();
							}
							this.knownMembers.Add(member);
						}
					}
				}
				else if (isExtensionValue)
				{
					if (TypeCatalogs.Project.TryGetMembers(projectKey, GenericArity, out value) && value != null)
					{
						foreach (MemberEntry member in value)
						{
							if (this.knownMembers == null)
							{
								this.knownMembers = new System.Collections.Generic.List<MemberEntry>();
							}
							this.knownMembers.Add(member);
						}
					}
				}
			}

			// For generic types, element information comes from the first generic argument; the
			// IndexedElementType branch below runs only for non-generic types.
			if (isGeneric)
			{
				this.IsIndexedGeneric = GenericCollections.IsIndexedCollection(this.TypeName);

				if (this.IsIndexedGeneric)
				{
					// Enumerator types are excluded, and returning here ends the constructor with
					// no element type.
					if (TextSearch.EndsWith(this.GenericArguments, ".Enumerator"))
					{
						this.IsIndexedGeneric = false;
						return;
					}

					string enumTypeName1 = GenericArgumentHelper.GetFirstArgument(this.GenericArguments);
					if (enumTypeName1.Length == 0)
					{
						this.IsIndexedGeneric = false;
						return;
					}

					ExpressionParser.SplitTypeName(enumTypeName1, out string enumTypeName, out string enumGenericArgs, out string enumArraySuffix);
					// The element type is built with an empty parameter map and the same
					// qualification setting as its owner, and it may build its own element type in
					// turn.
					this.GenericElementType = new VariableTypeInfo(enumTypeName, enumGenericArgs, enumArraySuffix, false, new GenericParameterMap(), this.isQualifiedName);
				}
			}
			else if (this.HasIndexedProperties && !this.IsVbCollection && !resolvingIndexedElement && this.IndexedProperties != null)
			{
				ExpressionParser.SplitPropertyType(this.IndexedProperties[0].TypeName, out string genericTypeName, out string genericTypeArgs, out string genericTypeArgsRawVar);
				string x1 = TypeNameConverter.ToTargetName(genericTypeName);
				// The guard is raised only for self-referencing types; for example, if a type Row
				// has an indexed property returning "Row", x1 equals ShortTypeName, so the inner
				// Row instance stops without building its own IndexedElementType.
				resolvingIndexedElement = x1 == this.ShortTypeName || TextSearch.EndsWith(x1, "." + this.ShortTypeName);
				try
				{
					string x2 = genericTypeArgs;
					string x3 = genericTypeArgsRawVar;
					NormalizeTypeParts(ref x2, ref x3);
					this.IndexedElementType = new VariableTypeInfo(x1, x2, x3, false, new GenericParameterMap(), this.isQualifiedName);
				}
				finally
				{
					// Reset even if construction throws, because the static guard would otherwise
					// block every later instance.
					resolvingIndexedElement = false;
				}
			}
		}
	}

	/// <summary>
	/// Normalises the argument text and the array suffix before they are used to build an element
	/// type.
	/// </summary>
	internal static void NormalizeTypeParts(ref string genericArguments, ref string arraySuffix)
	{
		genericArguments = GenericArgumentHelper.Normalize(genericArguments);
		arraySuffix = ExpressionParser.NormalizeArraySuffix(arraySuffix);
	}

	/// <summary>
	/// Rewrites the usage at line[start..end] in place; end moves forward as chained indexers are
	/// consumed, and members, indexers and assignments after end are translated by type.
	/// </summary>
	internal void TranslateUsage(ref string line, string scopeName, ref int start, ref int end, string containingType, System.Collections.Generic.List<string> localNames, bool inDeclaration)
	{
		string newType = this.TypeName;
		string newGeneric = this.GenericArguments;
		string newGenericArgs = this.ArraySuffix;

		VariableTypeInfo argsInfo;

		// When the type involves generic parameters that resolve in this scope, a fresh instance
		// for the concrete type is used instead of this one.
		if (GenericArgumentHelper.TryResolveParameters(containingType, this.GenericParameters, scopeName, ref newType, ref newGeneric, ref newGenericArgs))
		{
			argsInfo = new VariableTypeInfo(newType, newGeneric, newGenericArgs, false, new GenericParameterMap(), false);
		}
		else
		{
			argsInfo = this;
		}

		// A null-conditional access widens the span by one character on each side; the finally
		// block undoes only that widening, and the forward moves made by the loop remain.
		bool isNullConditional = ExpressionParser.IsNullConditional(line, start, end);
		if (isNullConditional)
		{
			end += 1;
			start -= 1;
		}

		try
		{
			// typeName holds the expression text and grows as indexers are added, so helpers look
			// for the whole expression, such as "items[2]".
			string typeName = line.Substring(start, end - start);

			bool isFirst = true;

			// The first pass handles the variable itself; each later pass consumes one "[...]"
			// after end and moves argsInfo to the element type, and stops when no such element or
			// bracket follows.
			while (isFirst || (argsInfo.IsIndexedGeneric || argsInfo.IndexedElementType != null))
			{
				if (isFirst)
				{
					isFirst = false;
				}
				else if (argsInfo.IsIndexedGeneric)
				{
					if (argsInfo.GenericElementType == null || end >= line.Length || TextEdit.NextNonSpaceChar(line, end) != '[')
					{
						break;
					}
					int openingPos = TextSearch.IndexOfChar(line, '[', end);
					int priorClosingPos = BracketMatcher.FindClosing(line, openingPos, BracketKind.Square);

					if (priorClosingPos <= -1)
					{
						break;
					}

					// The substring from end through the closing bracket, including any spaces, is
					// appended to typeName.
					typeName += line.Substring(end, 1 + priorClosingPos - end);

					end = priorClosingPos + 1;
					argsInfo = argsInfo.GenericElementType;
				}
				else if (argsInfo.IndexedElementType != null)
				{
					if (end >= line.Length || TextEdit.NextNonSpaceChar(line, end) != '[')
					{
						break;
					}
					int arrayOpeningPos = TextSearch.IndexOfChar(line, '[', end);
					// An empty "[]" is not an element access, so the walk stops there.
					if (TextEdit.NextNonSpaceChar(line, arrayOpeningPos + 1) == ']')
					{
						break;
					}
					int priorClosingPos = BracketMatcher.FindClosing(line, arrayOpeningPos, BracketKind.Square);

					if (priorClosingPos <= -1)
					{
						break;
					}

					typeName += line.Substring(end, 1 + priorClosingPos - end);

					end = priorClosingPos + 1;
					argsInfo = argsInfo.IndexedElementType;
				}

				if (argsInfo.IsArray)
				{
					// The array helper may move start and end itself, for example after an array
					// creation is rewritten.
					TranslateArrayUsage(ref line, typeName, argsInfo.TypeName, argsInfo.GenericArguments, argsInfo.ArraySuffix, argsInfo.ArrayDepth, ref start, ref end);

					if (end >= line.Length)
					{
						break;
					}

					if (TextEdit.NextNonSpaceChar(line, end) == '[')
					{
						int arrayOpeningPos = TextSearch.IndexOfChar(line, '[', end);
						if (TextEdit.NextNonSpaceChar(line, arrayOpeningPos + 1) == ']')
						{
							break;
						}
						// Looks for a closing bracket that matches the array's rank; the index
						// arguments are translated before the rank check, so they are rewritten
						// even when the walk then stops on a mismatch.
						int newClosingPos = BracketMatcher.FindClosingWithRank(line, arrayOpeningPos, BracketKind.Square, argsInfo.ArrayDepth, out int RankOut);

						if (newClosingPos <= -1)
						{
							break;
						}
						IndexerTranslator.TranslateIndexArguments(ref line, arrayOpeningPos, ref newClosingPos);

						if (RankOut != argsInfo.ArrayDepth)
						{
							break;
						}
						end = newClosingPos + 1;
						typeName += line.Substring(arrayOpeningPos, 1 + newClosingPos - arrayOpeningPos);
					}
					else
					{
						// Array member access uses the shared System.Array member list, loaded
						// once.
						if (arrayMembers == null)
						{
							TypeCatalogs.Framework.TryGetMembers("System.Array", argsInfo.GenericArity, out arrayMembers);
						}

						// This checks for a '.' anywhere in the line, not only after end.
						if (TextSearch.IndexOfChar(line, '.') <= -1)
						{
							break;
						}
						MemberTranslator.TranslateMemberAccess(ref line, typeName, "System.Array", arrayMembers, start, end);
						break;
					}
				}
				// For example "d.Keys[0]" becomes "d.Keys.ElementAtOrDefault(0)": both brackets
				// are swapped one-for-one, and the insertion comes last so that arrayOpeningPos is
				// still valid when it runs.
				if (argsInfo.IsDictionary)
				{
					if (end < line.Length && (TextSearch.StartsWith(line.Substring(end), ".Values[") || TextSearch.StartsWith(line.Substring(end), ".Keys[")))
					{
						int arrayOpeningPos = TextSearch.IndexOfChar(line, '[', end);
						int arrayClosingPos = BracketMatcher.FindClosing(line, arrayOpeningPos, BracketKind.Square);
						if (arrayClosingPos > -1)
						{
							TextEdit.ReplaceAt(ref line, arrayClosingPos, 1, ")");
							TextEdit.ReplaceAt(ref line, arrayOpeningPos, 1, "(");
							line = line.Insert(arrayOpeningPos, ".ElementAtOrDefault");
						}
					}
				}

				if (argsInfo.IsVbCollection)
				{
					TranslateVbCollectionUsage(ref line, typeName, ref start, ref end);
				}
				else if (argsInfo.HasIndexedProperties && argsInfo.IndexedProperties != null)
				{
					TranslateIndexedProperties(ref line, typeName, argsInfo.IndexedProperties, ref start, ref end);
				}
				else if (argsInfo.IsEnumerable && !argsInfo.HasIndexedProperties)
				{
					if (end < line.Length && TextSearch.StartsWithChar(line.Substring(end), '('))
					{
						int openParenthesis = TextSearch.IndexOfChar(line, '(', end);
						int closeParenthesis = BracketMatcher.FindClosing(line, openParenthesis, BracketKind.Round);
						if (closeParenthesis > -1 && line.Trim().Length > 1 + closeParenthesis - start)
						{
							line = line.Insert(end, ".ElementAtOrDefault");
						}
					}
				}
				else
				{
					// Literal conversion on assignment is skipped for generic types.
					if (argsInfo.GenericArguments.Length == 0)
					{
						TranslateLiteralAssignment(ref line, argsInfo.Intrinsic, start, end);
					}

					// At most one of these conversions runs, in this order of precedence.
					if (argsInfo.IsIntegral)
					{
						ValueConverter.ConvertIntegral(ref line, argsInfo.TypeName, argsInfo.ShortTypeName, argsInfo.IsNullable, typeName, inDeclaration, ref start, ref end);

						if (argsInfo.IsULong)
						{
							TranslateULongArithmetic(ref line, typeName, ref start, ref end);
						}
						else if (argsInfo.IsUnsigned)
						{
							UnsignedConverter.ConvertUsage(ref line, argsInfo.TypeName, typeName, ref start, ref end);
						}
					}
					else if (argsInfo.IsChar)
					{
						ValueConverter.ConvertChar(ref line, typeName, ref start, ref end);
					}
					else if (argsInfo.IsBoolean)
					{
						ValueConverter.ConvertBoolean(ref line, typeName, start, end);
					}
					else if (argsInfo.IsDecimal)
					{
						ValueConverter.ConvertDecimal(ref line, typeName, argsInfo.IsNullable, ref start, ref end);
					}
					else if (argsInfo.IsString)
					{
						ValueConverter.ConvertString(ref line, typeName, ref start, ref end, ConversionOptions.StringLineBreaks == "NewLine", true);
					}
					else if (argsInfo.IsIntPtr || argsInfo.IsUIntPtr)
					{
						TranslatePointerComparison(ref line, argsInfo.IsIntPtr, argsInfo.IsNullable, typeName, start, end);
					}
					else if (argsInfo.IsDate)
					{
						TranslateDateComparison(ref line, start, end);
					}
					else if (argsInfo.IsObject)
					{
						ValueConverter.ConvertObjectComparison(ref line, start, end);
						ValueConverter.ConvertObject(ref line, typeName, ref start, ref end);
					}
					else if (argsInfo.IsDouble)
					{
						ValueConverter.ConvertDouble(ref line, argsInfo.TypeName, argsInfo.IsNullable, typeName, ref start, ref end);
					}
					else if (argsInfo.IsFloat)
					{
						ValueConverter.ConvertFloat(ref line, argsInfo.TypeName, argsInfo.IsNullable, typeName, ref start, ref end);
					}

					// When a known member is translated the method returns at once, skipping the
					// kind-specific member handling, TranslateTrailingUsage and any further
					// indexers; the finally block still runs.
					if (TextSearch.IndexOfChar(line, '.') > -1)
					{
						if (argsInfo.knownMembers != null && MemberTranslator.TranslateMemberAccess(ref line, typeName, argsInfo.TypeName, argsInfo.knownMembers, start, end))
						{
							return;
						}
					}

					if (argsInfo.IsPrimitive)
					{
						MemberTranslator.TranslatePrimitiveMembers(ref line, end, argsInfo, localNames);
					}
					else if (argsInfo.IsStruct && !argsInfo.IsNullable)
					{
						MemberTranslator.TranslateStructUsage(ref line, end, argsInfo );
					}
					else if (argsInfo.IsEnum)
					{
						ValueConverter.ConvertEnum(ref line, argsInfo.TypeName, argsInfo.ShortTypeName, argsInfo.IsNullable, typeName, ref start, ref end);
					}
					else if (argsInfo.IsInterface)
					{
						MemberTranslator.TranslateInterfaceUsage(ref line, argsInfo.TypeName, typeName, ref start, ref end);
					}
					else if (argsInfo.IsSystemDelegate)
					{
						TranslateAddressOfAssignment(ref line, end);
					}
				}

				// Runs once per loop pass, for the variable and for each element stage.
				MemberTranslator.TranslateTrailingUsage(ref line, argsInfo, end);
			}
		}
		finally
		{
			if (isNullConditional)
			{
				start++;
				end--;
			}
		}
	}

	/// <summary>
	/// Acts only when the text after the variable begins with "= ("; the assigned text is converted
	/// and written back over its original length.
	/// </summary>
	private static void TranslateAddressOfAssignment(ref string line, int end)
	{
		if (end < line.Length && TextSearch.StartsWith(line.Substring(end).TrimStart(), "= ("))
		{
			int equalsPos = TextSearch.IndexOfChar(line, '=', end);
			string assigned = line.Substring(equalsPos + 1).TrimStart();
			int originalLength = assigned.Length;
			bool converted;
			int assignedPos = TextSearch.IndexOfText(line, assigned, equalsPos);
			LiteralConverter.ConvertAddressOf(ref assigned, out converted);
			if (converted)
			{
				TextEdit.ReplaceAt(ref line, assignedPos, originalLength, assigned);
			}
		}
	}

	/// <summary>
	/// Every property is tried in list order with the same start and end references, so each sees
	/// positions already moved by the ones before it.
	/// </summary>
	private static void TranslateIndexedProperties(ref string line, string typeName, System.Collections.Generic.List<IndexedPropertyEntry> properties, ref int start, ref int end)
	{
		foreach (IndexedPropertyEntry property in properties)
		{
			MemberTranslator.TranslateIndexedProperty(ref line, typeName, ref start, ref end, property.MinArguments, property.MaxArguments, property.Name, false, false, property.IsDefault, property.IsReadOnly);
		}
	}

	/// <summary>
	/// Finds a comparison operator after the variable and converts a date literal on its right-hand
	/// side.
	/// </summary>
	private static void TranslateDateComparison(ref string line, int start, int end)
	{
		if (IndexerTranslator.SkipConversions)
		{
			return;
		}
		// Nothing follows the variable, so there is no comparison to convert.
		if (end == line.Length)
		{
			return;
		}

		string comparison = "";
		string rest = line.Substring(end).TrimStart();
		// Two-character operators are tested before their one-character prefixes; for example, for
		// "<= y" the "<=" test matches before "<" would.
		if (TextSearch.StartsWith(rest, "<>"))
		{
			comparison = "<>";
		}
		else if (TextSearch.StartsWith(rest, "<="))
		{
			comparison = "<=";
		}
		else if (TextSearch.StartsWithChar(rest, '<'))
		{
			comparison = "<";
		}
		else if (TextSearch.StartsWith(rest, ">="))
		{
			comparison = ">=";
		}
		else if (TextSearch.StartsWithChar(rest, '>'))
		{
			comparison = ">";
		}
		else if (TextSearch.StartsWith(rest, "!="))
		{
			comparison = "!=";
		}
		else if (TextSearch.StartsWith(rest, "=="))
		{
			comparison = "==";
		}
		else if (TextSearch.StartsWithChar(rest, '='))
		{
			comparison = "=";
		}
		else
		{
			return;
		}

		int comparisonPos = TextSearch.IndexOfText(line, comparison, end);
		// The scan starts at the operator's last character; for "<=" found at index 10, that is
		// 11.
		string operand = ExpressionParser.GetExpressionAfter(line, comparisonPos + comparison.Length - 1, ExpressionScanOptions.None).Trim();
		string convertedOperand = operand;
		bool converted;
		LiteralConverter.ConvertDate(ref convertedOperand, out converted);
		if (converted)
		{
			int operandPos = TextSearch.IndexOfText(line, operand, comparisonPos + comparison.Length - 1);
			TextEdit.ReplaceAt(ref line, operandPos, operand.Length, convertedOperand);
		}
	}

	/// <summary>
	/// Same operator detection as TranslateDateComparison, but the right-hand operand is converted
	/// as an IntPtr or UIntPtr literal depending on isIntPtr.
	/// </summary>
	private static void TranslatePointerComparison(ref string line, bool isIntPtr, bool isNullable, string typeName, int start, int end)
	{
		if (end == line.Length)
		{
			return;
		}

		string comparison = "";
		string rest = line.Substring(end).TrimStart();
		if (TextSearch.StartsWith(rest, "<>"))
		{
			comparison = "<>";
		}
		else if (TextSearch.StartsWith(rest, "<="))
		{
			comparison = "<=";
		}
		else if (TextSearch.StartsWith(rest, "<"))
		{
			comparison = "<";
		}
		else if (TextSearch.StartsWith(rest, ">="))
		{
			comparison = ">=";
		}
		else if (TextSearch.StartsWithChar(rest, '>'))
		{
			comparison = ">";
		}
		else if (TextSearch.StartsWith(rest, "!="))
		{
			comparison = "!=";
		}
		else if (TextSearch.StartsWith(rest, "=="))
		{
			comparison = "==";
		}
		else if (TextSearch.StartsWithChar(rest, '='))
		{
			comparison = "=";
		}
		else
		{
			return;
		}

		int comparisonPos = TextSearch.IndexOfText(line, comparison, end);
		string operand = ExpressionParser.GetExpressionAfter(line, comparisonPos + comparison.Length - 1, ExpressionScanOptions.None).Trim();
		string convertedOperand = operand;
		bool converted;
		if (isIntPtr)
		{
			LiteralConverter.ConvertIntPtr(ref convertedOperand, isNullable, out converted);
		}
		else
		{
			LiteralConverter.ConvertUIntPtr(ref convertedOperand, isNullable, out converted);
		}
		if (converted)
		{
			int operandPos = TextSearch.IndexOfText(line, operand, comparisonPos + comparison.Length - 1);
			TextEdit.ReplaceAt(ref line, operandPos, operand.Length, convertedOperand);
		}
	}

	/// <summary>
	/// Applies array-specific rewrites in order: space before "(", Clone calls, typed Array
	/// creation, empty initialisers, array creation, call-style indexing, then
	/// ArrayUsageTranslator.
	/// </summary>
	private static void TranslateArrayUsage(ref string line, string typeName, string elementType, string genericArguments, string arraySuffix, int arrayDepth, ref int start, ref int end)
	{
		TextEdit.ReplaceText(ref line, typeName + " (", typeName + "(", true);
		if (end < line.Length)
		{
			// ".Clone" gets "()" appended when no "(" follows it, including at the end of the
			// line.
			if (TextSearch.StartsWith(line.Substring(end), ".Clone"))
			{
				int afterClone = end + ".Clone".Length;
				if (afterClone < line.Length)
				{
					if (TextEdit.NextNonSpaceChar(line, afterClone) != '(')
					{
						line = line.Insert(afterClone, "()");
					}
				}
				else
				{
					line = line + "()";
				}
			}
			if (TextEdit.NextNonSpaceChar(line, end) == '=')
			{
				int equalsPos = TextSearch.IndexOfChar(line, '=', end);
				int valueStart = equalsPos + 1;
				string assignedValue = line.Substring(valueStart).Trim();
				string createdType, createdGenerics, createdArraySuffix;
				if (IntrinsicTypes.TryParseCreation(assignedValue, true, out createdType, out createdGenerics, out createdArraySuffix))
				{
					// An assigned Array creation is prefixed with a cast to the declared element
					// type, arguments and suffix.
					if (createdType == "System.Array" || createdType == "Array")
					{
						int valuePos = TextSearch.IndexOfText(line, assignedValue, valueStart);
						line = line.Insert(valuePos, "(" + elementType + genericArguments + arraySuffix + ")");
					}
				}
			}
		}

		// The whole line, ignoring whitespace, must be exactly the expression assigned "{}".
		if (TextSearch.RemoveWhitespace(line) == TextSearch.RemoveWhitespace(typeName) + "={}")
		{
			// A single-level multi-dimensional suffix such as "[,]" is left as written.
			if (arraySuffix == "[]" || arrayDepth > 1)
			{
				int bracePos = TextSearch.IndexOfChar(line, '{', end);
				if (arrayDepth > 1)
				{
					// For example, elementType "int" with depth 2 turns "a = {}" into "a = new
					// int[0][]": one sized level plus arrayDepth - 1 empty levels.
					line = line.Substring(0, bracePos).TrimEnd() + " new " + elementType + genericArguments + "[0]" + TextEdit.Repeat(arrayDepth - 1, "[]");
					return;
				}
				line = line.Substring(0, bracePos).TrimEnd() + " new " + elementType + genericArguments + "[0]";
				return;
			}
		}

		if (MemberTranslator.TranslateArrayCreation(ref line, typeName, start, elementType, genericArguments))
		{
			// After an array creation rewrite the variable is found again by word search, so start
			// and end point to its new position.
			start = TextEdit.IndexOfWord(line, typeName, 0, false, true);
			end = start + typeName.Length;
		}

		if (end < line.Length && TextEdit.NextNonSpaceChar(line, end) == '(')
		{
			int parenthesisPos = TextSearch.IndexOfChar(line, '(', end);
			// Empty "()" is left as it is; other parentheses right after the array are turned into
			// brackets.
			if (TextEdit.NextNonSpaceChar(line, parenthesisPos + 1) == ')')
			{
				return;
			}
			IndexerTranslator.ParenthesesToBrackets(ref line, parenthesisPos);
		}
		ArrayUsageTranslator.Translate(ref line, end);
	}

	/// <summary>
	/// Translates the one-argument default property, then normalises the arguments of a following
	/// ".Add" call.
	/// </summary>
	private static void TranslateVbCollectionUsage(ref string line, string typeName, ref int start, ref int end)
	{
		MemberTranslator.TranslateIndexedProperty(ref line, typeName, ref start, ref end, 1, 1, Keywords.DefaultPropertyName, false, false, true, false);
		if (end < line.Length && TextEdit.StartsWithWord(line.Substring(end), ".Add"))
		{
			int parenthesisPos = TextSearch.IndexOfChar(line, '(', end);
			if (parenthesisPos > -1)
			{
				string arguments = BracketMatcher.GetContents(line, parenthesisPos, BracketKind.Round);
				string[] argumentList = TextEdit.SplitTopLevel(arguments, ',', false);
				string newArguments = "";
				for (int index = 0; index < argumentList.Length; index++)
				{
					if (index > 0)
					{
						newArguments += ", ";
					}
					// Empty arguments after the first become "null"; for example "x, , k" is split
					// into "x", " ", " k" and rebuilt as "x, null, k".
					if (index > 0 && argumentList[index].Trim().Length == 0)
					{
						newArguments += "null";
					}
					else
					{
						newArguments += argumentList[index].Trim();
					}
				}
				// The line is changed only when the rebuilt list differs from the original text.
				if (newArguments != arguments)
				{
					TextEdit.ReplaceAt(ref line, parenthesisPos + 1, arguments.Length, newArguments);
				}
			}
		}
	}

	private static void TranslateLiteralAssignment(ref string line, IntrinsicType intrinsic, int start, int end)
	{
		if (IndexerTranslator.SkipConversions)
		{
			return;
		}
		// Needs text after the variable and a recognised intrinsic type to choose the literal
		// conversion.
		if (end < line.Length && intrinsic != IntrinsicType.None)
		{
			string rest = line.Substring(end).TrimStart();
			// Any rest beginning with '=' qualifies, which includes "=="; compound operators are
			// found through their '=' by the IndexOfChar below.
			if (TextSearch.StartsWithChar(rest, '=') || TextSearch.StartsWith(rest, "+=") || TextSearch.StartsWith(rest, "-=") || TextSearch.StartsWith(rest, "*=") || TextSearch.StartsWith(rest, "/="))
			{
				int equalsPos = TextSearch.IndexOfChar(line, '=', end);
				string assigned = ExpressionParser.GetExpressionAfter(line, equalsPos, ExpressionScanOptions.None);
				string convertedValue = assigned.Trim();
				if (ValueConverter.ConvertLiteral(ref convertedValue, intrinsic))
				{
					// The converted value replaces the untrimmed expression text, found by
					// searching from the '='.
					int assignedPos = TextSearch.IndexOfText(line, assigned, equalsPos);
					TextEdit.ReplaceAt(ref line, assignedPos, assigned.Length, convertedValue);
				}
			}
		}
	}

	private static void TranslateULongArithmetic(ref string line, string typeName, ref int start, ref int end)
	{
		// A member access right after the variable is not arithmetic, so nothing is cast.
		if (end < line.Length && line[end] == '.')
		{
			return;
		}

		if (start > 0)
		{
			char precedingOperator = TextEdit.PreviousNonSpaceChar(line, start - 1);
			if (precedingOperator == '*' || precedingOperator == '/' || precedingOperator == '+' || precedingOperator == '-')
			{
				int operatorPos = TextSearch.LastIndexOfChar(line, precedingOperator, start - 1);
				string leftOperand = ExpressionParser.GetExpressionBefore(line, operatorPos, ExpressionScanOptions.None).Trim();
				if (!Literals.IsNumeric(leftOperand))
				{
					// Only non-literal signed operands are cast; for example, with "n + u", n
					// inferred as Int and u at start 4, "(decimal)" is inserted at 0, start
					// becomes 13 and end 14.
					switch (IntrinsicTypes.InferType(leftOperand))
					{
						case IntrinsicType.Int:
						case IntrinsicType.Long:
						case IntrinsicType.Short:
						case IntrinsicType.SByte:
							int operandPos = TextSearch.LastIndexOfText(line, leftOperand, operatorPos - 1);
							line = line.Insert(operandPos, "(decimal)");
							start = start + "(decimal)".Length;
							end = start + typeName.Length;
							// After the left side is cast the method returns, so the right side is
							// not examined in that case.
							return;
					}
				}
			}
		}

		if (end < line.Length)
		{
			char followingOperator = TextEdit.NextNonSpaceChar(line, end);
			if (followingOperator == '*' || followingOperator == '/' || followingOperator == '+' || followingOperator == '-')
			{
				int operatorPos = TextSearch.IndexOfChar(line, followingOperator, end);
				// An operator followed by '=', such as "+=", is compound assignment and is
				// skipped.
				if (TextEdit.NextNonSpaceChar(line, operatorPos + 1) != '=')
				{
					string rightOperand = ExpressionParser.GetExpressionAfter(line, operatorPos, ExpressionScanOptions.None).Trim();
					if (!Literals.IsNumeric(rightOperand))
					{
						switch (IntrinsicTypes.InferType(rightOperand))
						{
							case IntrinsicType.Int:
							case IntrinsicType.Long:
							case IntrinsicType.Short:
							case IntrinsicType.SByte:
								int operandPos = TextSearch.IndexOfText(line, rightOperand, operatorPos + 1);
								// The insertion is after end, so start and end are not adjusted
								// here.
								line = line.Insert(operandPos, "(decimal)");
								break;
						}
					}
				}
			}
		}
	}
}
