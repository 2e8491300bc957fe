/*
 * Keeps a static registry of the code's own declared types and answers the questions a converter
 * asks while rewriting source text. It can tell whether a written name is a known type, what it
 * inherits or implements, and which field or property a member access refers to, with that
 * member's retrieval format, argument type and class library. Type queries go through FindType,
 * which looks in _types by simple name and lets TypeMatcher choose among the types that share it.
 * Member queries go through LookupField and LookupProperty, which split the access text, test
 * scope with IsInScope, then search per-type tables and name indexes that the caller passes in.
 * InheritBaseMembers and InheritInterfaceMembers walk the hierarchy and copy inherited members
 * into the current type's tables, and ApplyTypeMappings and RevertTypeMappings rename type tokens
 * in a code block. Every field is static, so all callers share the state until one of the three
 * Clear methods resets it.
 */
using System.Collections.Generic;

/// <summary>
/// Static state shared by every caller; the three Clear methods split it into the type registry,
/// the member memos and the lookup memos so each group can be reset on its own.
/// </summary>
internal static class CustomTypeCache {
	/// <summary>
	/// After this, CurrentType, FindType and every method built on them return null or false until
	/// AddType runs again; the memo caches are left as they are.
	/// </summary>
	internal static void ClearTypes() {
		_types.Clear();
	}

	/// <summary>
	/// These three memos store misses as well as hits (the field and property caches store null),
	/// so clearing them is the only way a negative answer gets recomputed.
	/// </summary>
	internal static void ClearMemberCaches() {
		_fieldCache.Clear();
		_propertyCache.Clear();
		_systemTypes.Clear();
	}

	/// <summary>
	/// These two memos are filled whether or not ConversionContext.DisableCaching is set, unlike
	/// the ones cleared by ClearMemberCaches.
	/// </summary>
	internal static void ClearLookupCaches() {
		_fieldLookupCache.Clear();
		_typeInfoCache.Clear();
	}

	/// <summary>
	/// True when any of the five statements Namespace, Class, Structure, Enum or Interface occurs
	/// in the block. The last IndexOfStatement argument comes from SourceLanguage, whichever
	/// direction the caller is converting.
	/// </summary>
	private static bool ContainsTypeDeclaration(string sClassCodeBlock) {
		bool bCodeIsVisualBasic = ConverterSettings.SourceLanguage == eLanguage.VBCode;

		return sClassCodeBlock.IndexOfStatement("Namespace", 0, false, bCodeIsVisualBasic) > -1 || sClassCodeBlock.IndexOfStatement("Class", 0, false, bCodeIsVisualBasic) > -1 || sClassCodeBlock.IndexOfStatement("Structure", 0, false, bCodeIsVisualBasic) > -1 || sClassCodeBlock.IndexOfStatement("Enum", 0, false, bCodeIsVisualBasic) > -1 || sClassCodeBlock.IndexOfStatement("Interface", 0, false, bCodeIsVisualBasic) > -1;
	}

	/// <summary>
	/// Renames each key token in the block to its mapped value. If the block declares a class,
	/// interface or (for C#) struct, only the text after the declared name is rewritten, so the
	/// declaration keeps its own name. Example: "class Foo : Bar { Bar x; }" with Bar mapped to Baz
	/// splits into "class Foo" and " : Bar { Bar x; }", and the result is "class Foo : Baz { Baz x;
	/// }". Blocks that hold a namespace (C# target) or an enum, and VB blocks with any type
	/// declaration, are returned unchanged.
	/// </summary>
	internal static void ApplyTypeMappings(ref string vCodeBlock, Dictionary<string, string> oTypeMappings) {
		// An empty mapping table leaves the block untouched.
		if (oTypeMappings.Count == 0)
			return;

		// For a VB target there is no partial rewrite: any type or namespace statement stops the
		// mapping for the whole block.
		if (ConverterSettings.TargetLanguage == eLanguage.VBCode) {
			if (ContainsTypeDeclaration(vCodeBlock))
				return;
		}
		else {
			// The namespace test applies only to a C# target, while the enum test below applies to
			// every non-VB target.
			if (ConverterSettings.TargetLanguage == eLanguage.CSharpCode && vCodeBlock.IndexOfStatement("namespace", 0, false, true) > -1)
				return;
			if (vCodeBlock.IndexOfStatement("enum", 0, false, true) > -1)
				return;

			// Keywords are tried in the order class, interface, then struct (C# target only); the
			// first one found wins, and sTypeType keeps its spelling so its length can be skipped.
			string sTypeType = "";
			int iStatementIndex = vCodeBlock.IndexOfStatement("class", 0, false, true);
			if (iStatementIndex > -1)
				sTypeType = "class";
			else {
				iStatementIndex = vCodeBlock.IndexOfStatement("interface", 0, false, true);
				if (iStatementIndex > -1)
					sTypeType = "interface";
				else {
					if (ConverterSettings.TargetLanguage == eLanguage.CSharpCode) {
						iStatementIndex = vCodeBlock.IndexOfStatement("struct", 0, false, true);
						if (iStatementIndex > -1)
							sTypeType = "struct";
					}
				}
			}

			if (iStatementIndex > -1) {
				// Points just past the keyword; for "public class Foo" the keyword starts at 7, so
				// iNameIndex is 12, the space before Foo.
				int iNameIndex = iStatementIndex + sTypeType.Length;

				if (iNameIndex < vCodeBlock.Length) {
					// Leading whitespace is stripped before the identifier is taken; when the
					// keyword ends the block, iNameIndex equals the length and nothing is
					// rewritten.
					string sTypeName = vCodeBlock.Substring(iNameIndex).StripLeadingWhiteSpace().GetLeadingIdentifier(-1, eIdentifierOptions.None).Trim();

					if (sTypeName.Length > 0) {
						// The name is searched for again from iNameIndex to get its real position
						// after the skipped whitespace; for "class  Foo" that is 7, so the split
						// falls at 10.
						int iTypeNameIndex = vCodeBlock.IndexOfText(sTypeName, iNameIndex);
						int iTypeNameEndIndex = iTypeNameIndex + sTypeName.Length;

						// When the declared name ends the block there is nothing after it to
						// rename, and the block is left as it was.
						if (iTypeNameEndIndex < vCodeBlock.Length) {
							string vBeforeBlock = vCodeBlock.Substring(0, iTypeNameEndIndex);
							string vAfterBlock = vCodeBlock.Substring(iTypeNameEndIndex);

							// Mappings are applied one after another to the same text, in the
							// dictionary's enumeration order.
							foreach (string sItemLocation in oTypeMappings.Keys) {
								StringHelper.ReplaceUnqualifiedToken(ref vAfterBlock, sItemLocation, oTypeMappings[sItemLocation], true, false, true);
							}

							vCodeBlock = vBeforeBlock + vAfterBlock;
						}
					}
				}

				// Returns even when no name could be read, so a block containing a type keyword
				// never falls through to the whole-block rename below.
				return;
			}
		}

		// Reached when no class, interface or struct keyword was found, or for a VB target without
		// declarations: the whole block is renamed.
		foreach (string sItemLocation in oTypeMappings.Keys) {
			StringHelper.ReplaceUnqualifiedToken(ref vCodeBlock, sItemLocation, oTypeMappings[sItemLocation], true, false, true);
		}
	}

	/// <summary>
	/// Reverses ApplyTypeMappings, replacing each mapped value with its key, and uses the same
	/// checks keyed on SourceLanguage instead of TargetLanguage. In a declaring block only the text
	/// after the declared name is reverted. Otherwise the fallback loop skips values under the
	/// Microsoft.VisualBasic qualifier and reverts each remaining value in two spellings.
	/// </summary>
	internal static void RevertTypeMappings(ref string vCodeBlock, Dictionary<string, string> oTypeMappings) {
		if (oTypeMappings.Count == 0)
			return;

		if (ConverterSettings.SourceLanguage == eLanguage.VBCode) {
			if (ContainsTypeDeclaration(vCodeBlock))
				return;
		}
		else {
			if (ConverterSettings.SourceLanguage == eLanguage.CSharpCode && vCodeBlock.IndexOfStatement("namespace", 0, false, true) > -1)
				return;
			if (vCodeBlock.IndexOfStatement("enum", 0, false, true) > -1)
				return;

			string sTypeType = "";
			int iStatementIndex = vCodeBlock.IndexOfStatement("class", 0, false, true);
			if (iStatementIndex > -1)
				sTypeType = "class";
			else {
				iStatementIndex = vCodeBlock.IndexOfStatement("interface", 0, false, true);
				if (iStatementIndex > -1)
					sTypeType = "interface";
				else {
					if (ConverterSettings.SourceLanguage == eLanguage.CSharpCode) {
						iStatementIndex = vCodeBlock.IndexOfStatement("struct", 0, false, true);
						if (iStatementIndex > -1)
							sTypeType = "struct";
					}
				}
			}

			if (iStatementIndex > -1) {
				int iNameIndex = iStatementIndex + sTypeType.Length;

				if (iNameIndex < vCodeBlock.Length) {
					string sTypeName = vCodeBlock.Substring(iNameIndex).StripLeadingWhiteSpace().GetLeadingIdentifier(-1, eIdentifierOptions.None).Trim();

					if (sTypeName.Length > 0) {
						int iTypeNameIndex = vCodeBlock.IndexOfText(sTypeName, iNameIndex);
						int iTypeNameEndIndex = iTypeNameIndex + sTypeName.Length;

						if (iTypeNameEndIndex < vCodeBlock.Length) {
							string vBeforeBlock = vCodeBlock.Substring(0, iTypeNameEndIndex);
							string vAfterBlock = vCodeBlock.Substring(iTypeNameEndIndex);

							foreach (string sItemName in oTypeMappings.Keys) {
								// The argument order is the reverse of ApplyTypeMappings: the
								// mapped value is searched for and replaced with its key.
								StringHelper.ReplaceUnqualifiedToken(ref vAfterBlock, oTypeMappings[sItemName], sItemName, true, false, true);
							}

							vCodeBlock = vBeforeBlock + vAfterBlock;
						}
					}
				}

				return;
			}
		}

		foreach (string sItemName in oTypeMappings.Keys) {
			// Values qualified under Microsoft.VisualBasic stay in place in the whole-block path,
			// while the declaration path above reverts every mapping.
			if (!oTypeMappings[sItemName].StartsWithQualifier("Microsoft.VisualBasic")) {
				string sTypeName = oTypeMappings[sItemName];
				// The delegate helper may change sTypeName through ref, so the first replacement
				// uses that form; it is then normalised and replaced again, so either spelling in
				// the block is turned back into the key.
				DelegateNames.AddDelegateMethodNameSuffixNeededForConversion(ref sTypeName);
				StringHelper.ReplaceUnqualifiedToken(ref vCodeBlock, sTypeName, sItemName, true, false, true);

				sTypeName = TypeNameHelper.NormalizeTypeName(sTypeName);
				StringHelper.ReplaceUnqualifiedToken(ref vCodeBlock, sTypeName, sItemName, true, false, true);
			}
		}
	}

	/// <summary>
	/// Simple name to every registered type that has it, so types in different namespaces or with
	/// different arity share one bucket. AddType appends without checking for duplicates.
	/// </summary>
	static Dictionary<string, List<CustomTypeInfo>> _types = new Dictionary<string, List<CustomTypeInfo>>();

	/// <summary>
	/// Names IsSystemType has already accepted; only positive answers are stored here.
	/// </summary>
	static HashSet<string> _systemTypes = new HashSet<string>();
	/// <summary>
	/// FindFieldInCurrentType results keyed by the raw source text, null meaning a known miss. The
	/// result depends on ConversionContext.CurrentTypeName, which is not part of the key;
	/// ClearMemberCaches resets it.
	/// </summary>
	static Dictionary<string, CustomField> _fieldCache = new Dictionary<string, CustomField>();
	/// <summary>
	/// Same as _fieldCache, for FindPropertyInCurrentType.
	/// </summary>
	static Dictionary<string, CustomProperty> _propertyCache = new Dictionary<string, CustomProperty>();
	/// <summary>
	/// LookupField results keyed by the unsplit source text; a null value records a known miss, and
	/// a non-null value also keeps the indexed and inherited flags.
	/// </summary>
	static Dictionary<string, FieldLookupResult> _fieldLookupCache = new Dictionary<string, FieldLookupResult>();
	/// <summary>
	/// TryGetTypeInfo results; a null entry records a System type. Names that neither COM lookup
	/// recognises are not stored, so they are looked up again on the next call.
	/// </summary>
	static Dictionary<string, TypeInfoCacheEntry> _typeInfoCache = new Dictionary<string, TypeInfoCacheEntry>();
	/// <summary>
	/// Name-and-arity keys such as "Node-0" that EnumerateTypeHierarchy has already yielded, used
	/// to stop cycles; cleared when each enumeration begins.
	/// </summary>
	static HashSet<string> _visitedTypes = new HashSet<string>();

	/// <summary>
	/// Lets a LookupField cache hit restore both out flags as well as the field, so cached and
	/// fresh calls give the same answers.
	/// </summary>
	private class FieldLookupResult {
		public CustomField Field;
		public bool IsIndexed;
		public bool IsInherited;

		public FieldLookupResult(CustomField oField, bool bIndexed, bool bInherited) {
			Field = oField;
			IsIndexed = bIndexed;
			IsInherited = bInherited;
		}
	}

	/// <summary>
	/// Resolves ConversionContext.CurrentTypeName to a registered type. The bucket is chosen by
	/// simple name, then a type must match both the exact full name and
	/// ConversionContext.CurrentTypeParameterCount. Example: "Ns.Pair" with count 2 returns only
	/// the registered type whose FullName is "Ns.Pair" and whose TypeParameterCount is 2. It
	/// returns null for an empty registry, an empty current name or no match.
	/// </summary>
	internal static CustomTypeInfo CurrentType {
		get {
			if (_types.Count == 0)
				return null;

			string sCurrentType = ConversionContext.CurrentTypeName;

			if (sCurrentType.Length == 0)
				return null;

			// The registry key is the last segment, so "A.B.C" looks in the "C" bucket.
			string vSimpleClassName = sCurrentType.NodeTextAfterLastDotOrDoubleColon();

			// All the types that have the same name
			if (_types.ContainsKey(vSimpleClassName)) {
				int iTypeParameterCount = ConversionContext.CurrentTypeParameterCount;
				foreach (CustomTypeInfo oType in _types[vSimpleClassName]) {
					if (oType.TypeParameterCount == iTypeParameterCount && oType.FullName == sCurrentType) {
						return oType;
					}
				}
			}

			return null;
		}
	}

	/// <summary>
	/// The bucket is created on first use; registering the same type twice lists it twice.
	/// </summary>
	internal static void AddType(string sSimpleName, CustomTypeInfo oType) {
		if (!_types.ContainsKey(sSimpleName))
			_types.Add(sSimpleName, new List<CustomTypeInfo>());

		_types[sSimpleName].Add(oType);
	}

	/// <summary>
	/// Rewrites occurrences of registered simple names whose spelling differs from the registered
	/// one, for example "widget" becoming "Widget". An occurrence is rewritten only when its name,
	/// with any qualifier in front of it, matches some registered type's full name and the span
	/// lies in code as judged by CodeRegions.IsCode.
	/// </summary>
	internal static void FixTypeNameCasing(ref string vCodeBlock) {
		foreach (string sTypeName in _types.Keys) {
			int iIndex = -1;

			// The search resumes one character past each hit. ReplaceRange swaps in text of the
			// same length, so positions after the hit do not move.
			while ((iIndex = vCodeBlock.IndexOfToken(sTypeName, iIndex + 1, false, false)) > -1) {
				string sToken = vCodeBlock.Substring(iIndex, sTypeName.Length);

				// An occurrence already spelled as registered needs no change.
				if (sTypeName == sToken)
					continue;

				string sQualifiedTypeName;
				int iQualifiedIndex;
				// When the hit is the last part of a qualified name such as "ns.widget", the
				// qualifier is prepended so the whole name is matched against full names.
				// iQualifiedIndex then points at the start of that qualified name for the
				// code-region check.
				if (vCodeBlock.IsStartOfQualifiedToken(iIndex)) {
					string sQualification = vCodeBlock.GetNearestQualificationFromStartOfMemberAccess(iIndex);
					sQualifiedTypeName = sQualification + "." + sTypeName;
					iQualifiedIndex = vCodeBlock.IndexOfFullyQualifiedNameExcludingTrailingStatementBlock(sQualification, iIndex);
				} else {
					sQualifiedTypeName = sTypeName;
					iQualifiedIndex = iIndex;
				}

				// Several matching types each write the same replacement, so repeat matches leave
				// the same result.
				foreach (CustomTypeInfo oType in _types[sTypeName]) {
					if (TypeMatcher.IsMatch(sQualifiedTypeName, oType.FullName) && CodeRegions.IsCode(vCodeBlock, iQualifiedIndex, iQualifiedIndex + oType.FullName.Length)) {
						StringHelper.ReplaceRange(ref vCodeBlock, iIndex, sTypeName.Length, sTypeName);
					}
				}
			}
		}
	}

	internal static CustomTypeInfo FindType(string vSourceCode, int iTypeParameterCount) {
		string sFullName;
		return FindType(vSourceCode, iTypeParameterCount, out sFullName);
	}

	/// <summary>
	/// Picks the bucket by the last name segment and lets TypeMatcher.FindMatch choose among its
	/// types using the written name and arity. sFullName is "" whenever null is returned, including
	/// when the registry is empty.
	/// </summary>
	internal static CustomTypeInfo FindType(string vSourceCode, int iTypeParameterCount, out string sFullName) {
		// Only look if types exist
		if (_types.Count == 0) {
			sFullName = "";
			return null;
		}

		string vSimpleClassName = vSourceCode.NodeTextAfterLastDotOrDoubleColon();

		if (_types.ContainsKey(vSimpleClassName)) {
			CustomTypeInfo oType = TypeMatcher.FindMatch<CustomTypeInfo>(vSourceCode, iTypeParameterCount, _types[vSimpleClassName]);
			if (oType != null) {
				sFullName = oType.FullName;
				return oType;
			}
		}

		sFullName = "";
		return null;
	}

	/// <summary>
	/// Unlike FindType, this requires plain string equality with FullName and does not go through
	/// TypeMatcher.
	/// </summary>
	internal static CustomTypeInfo FindTypeExact(string sFullName) {
		return FindTypeExact(sFullName, -1);
	}

	internal static CustomTypeInfo FindTypeExact(string sFullName, int iTypeParameterCount) {
		// Only look if types exist
		if (_types.Count == 0)
			return null;

		string vSimpleClassName = sFullName.NodeTextAfterLastDotOrDoubleColon();

		if (_types.ContainsKey(vSimpleClassName)) {
			foreach (CustomTypeInfo oType in _types[vSimpleClassName]) {
				// -1 accepts any arity. With FindTypeExact("Ns.Pair", 2) only the two-parameter
				// type matches; with -1 the first registered "Ns.Pair" in the bucket is returned.
				if (iTypeParameterCount == -1 || oType.TypeParameterCount == iTypeParameterCount) {
					if (oType.FullName == sFullName) {
						return oType;
					}
				}
			}
		}

		return null;
	}

	/// <summary>
	/// These overloads only test FindType for null; the ones without an arity pass -1.
	/// </summary>
	internal static bool TypeExists(string sTypeName) {
		return FindType(sTypeName, -1) != null;
	}

	internal static bool TypeExists(string sTypeName, out CustomTypeInfo oType) {
		return (oType = FindType(sTypeName, -1)) != null;
	}

	internal static bool TypeExists(string sTypeName, int iTypeParameterCount) {
		return FindType(sTypeName, iTypeParameterCount) != null;
	}

	internal static bool TypeExists(string sTypeName, int iTypeParameterCount, out CustomTypeInfo oType) {
		return (oType = FindType(sTypeName, iTypeParameterCount)) != null;
	}

	/// <summary>
	/// Returns the type's own Interfaces list, which may itself be null for a registered type, and
	/// null for an unknown type.
	/// </summary>
	internal static List<TypeReference> GetInterfaces(string sTypeName, int iTypeParameterCount) {
		CustomTypeInfo oType = FindType(sTypeName, iTypeParameterCount);
		if (oType != null)
			return oType.Interfaces;

		return null;
	}

	internal static bool ImplementsInterface(string sTypeName, int iTypeParameterCount, string sInterfaceName) {
		if (sTypeName == sInterfaceName)
			return false;

		CustomTypeInfo oType = FindType(sTypeName, iTypeParameterCount);

		if (oType != null) {
			if (oType.Interfaces != null) {
				foreach (TypeReference oInterface in oType.Interfaces) {
					if (TypeMatcher.IsMatch(sInterfaceName, oInterface.QualifiedName)) {
						return true;
					}

					// An interface with the same name as the type being searched is not recursed
					// into, which keeps a self-reference from recursing straight back.
					if (oInterface.Name != sTypeName) {
						if (ImplementsInterface(oInterface.Name, oInterface.TypeParameterCount, sInterfaceName)) {
							return true;
						}
					}
				}
			}

			if (oType.BaseType != null) {
				if (ImplementsInterface(oType.BaseType.Name, oType.BaseType.TypeParameterCount, sInterfaceName)) {
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Adds every interface reachable through the type's interfaces and its base chain to the
	/// caller's set; how repeats collapse depends on TypeReference's equality, as the set uses it.
	/// </summary>
	internal static void CollectInterfaces(string sTypeName, int iTypeParameterCount, HashSet<TypeReference> oInterfaces) {
		CustomTypeInfo oType = FindType(sTypeName, iTypeParameterCount);

		if (oType != null) {
			if (oType.Interfaces != null) {
				foreach (TypeReference oInterface in oType.Interfaces) {
					oInterfaces.Add(oInterface);

					if (oInterface.Name != sTypeName) {
						CollectInterfaces(oInterface.Name, oInterface.TypeParameterCount, oInterfaces);
					}
				}
			}

			if (oType.BaseType != null) {
				CollectInterfaces(oType.BaseType.Name, oType.BaseType.TypeParameterCount, oInterfaces);
			}
		}
	}

	/// <summary>
	/// Walks the base chain up from the named type. At each step the type's exported flag and its
	/// base's exported flag must equal the flags the caller expects, or the walk stops with false.
	/// The base is matched with TypeMatcher in both argument orders. Example: with C : B and B : A,
	/// asking whether C derives from A fails to match at B, recurses into B using B's own exported
	/// flag, and matches A.
	/// </summary>
	internal static bool DerivesFrom(string sTypeName, int iTypeParameterCount, bool bIsExported, string sBaseTypeName, bool bBaseIsExported) {
		if (sTypeName == sBaseTypeName)
			return false;

		CustomTypeInfo oType = FindType(sTypeName, iTypeParameterCount);

		if (oType != null && oType.BaseType != null && oType.IsExported == bIsExported && oType.BaseType.IsExported == bBaseIsExported) {
			if (TypeMatcher.IsMatch(sBaseTypeName, oType.BaseType.QualifiedName) || TypeMatcher.IsMatch(oType.BaseType.QualifiedName, sBaseTypeName)) {
				return true;
			}

			if (oType.BaseType.Name != sTypeName) {
				// The recursion uses the base's exported flag, so the caller's bIsExported applies
				// only to the first type.
				return DerivesFrom(oType.BaseType.Name, oType.BaseType.TypeParameterCount, oType.BaseType.IsExported, sBaseTypeName, bBaseIsExported);
			}
		}

		return false;
	}

	/// <summary>
	/// Null both for an unknown type and for a registered type without a base.
	/// </summary>
	internal static TypeReference GetBaseType(string sTypeName, int iTypeParameterCount) {
		CustomTypeInfo oType = FindType(sTypeName, iTypeParameterCount);
		if (oType != null)
			return oType.BaseType;
		return null;
	}

	/// <summary>
	/// Names accepted by IsSystemType give "". Otherwise the COM field format is tried before the
	/// COM property format, and "" is returned when neither has one.
	/// </summary>
	internal static string GetRetrievalMethod(string vTypeName) {
		if (IsSystemType(vTypeName))
			return "";

		string sRetrievalMethodName = ComTypeLookup.GetFieldRetrievalFormat(vTypeName);
		if (sRetrievalMethodName.Length > 0)
			return sRetrievalMethodName;

		sRetrievalMethodName = ComTypeLookup.GetPropertyRetrievalFormat(vTypeName);
		if (sRetrievalMethodName.Length > 0)
			return sRetrievalMethodName;

		return "";
	}

	/// <summary>
	/// A name counts as a System type when it starts with "System.", so "System.String" does and
	/// "String" does not. Positive results are memoised unless caching is disabled.
	/// </summary>
	private static bool IsSystemType(string vTypeName) {
		if (!ConversionContext.DisableCaching && _systemTypes.Contains(vTypeName))
			return true;

		if (vTypeName.OccurrencesOf('.') > -1 && vTypeName.StartsWithText("System.")) {
			if (!ConversionContext.DisableCaching)
				_systemTypes.Add(vTypeName);

			return true;
		}

		return false;
	}

	/// <summary>
	/// The memo is checked first: a null entry returns false at once. Then System types are
	/// recorded as misses, and COM field info is tried before COM property info. Either success is
	/// memoised with its three parts.
	/// </summary>
	internal static bool TryGetTypeInfo(string vSourceCode, out string sRetrievalCodeFormat, out string sArgumentType, out string sClassLibrary) {
		TypeInfoCacheEntry oEntry;
		if (_typeInfoCache.TryGetValue(vSourceCode, out oEntry)) {
			// A null entry is written only by the System-type branch below.
			if (oEntry == null) { // was not found the last time we tried
				sRetrievalCodeFormat = "";
				sArgumentType = "";
				sClassLibrary = "";
				return false;
			}

			sRetrievalCodeFormat = oEntry.RetrievalCodeFormat;
			sArgumentType = oEntry.ArgumentType;
			sClassLibrary = oEntry.ClassLibrary;
			return true;
		}

		if (IsSystemType(vSourceCode)) {
			sRetrievalCodeFormat = "";
			sArgumentType = "";
			sClassLibrary = "";
			_typeInfoCache.Add(vSourceCode, null);
			return false;
		}

		if (ComTypeLookup.TryGetFieldTypeInfo(vSourceCode, out sRetrievalCodeFormat, out sArgumentType, out sClassLibrary)) {
			_typeInfoCache.Add(vSourceCode, new TypeInfoCacheEntry(sRetrievalCodeFormat, sArgumentType, sClassLibrary));
			return true;
		}

		if (ComTypeLookup.TryGetPropertyTypeInfo(vSourceCode, out sRetrievalCodeFormat, out sArgumentType, out sClassLibrary)) {
			_typeInfoCache.Add(vSourceCode, new TypeInfoCacheEntry(sRetrievalCodeFormat, sArgumentType, sClassLibrary));
			return true;
		}

		sRetrievalCodeFormat = "";
		sArgumentType = "";
		sClassLibrary = "";
		return false;
	}

	/// <summary>
	/// Matches only when the text is a valid identifier and the list is non-empty; the first field
	/// whose name matches under NameEquals is returned.
	/// </summary>
	private static CustomField FindFieldByName(string vSourceCode, List<CustomField> oFields) {
		if (oFields.Count > 0 && vSourceCode.IsValidIdentifier()) {
			for (int i = 0; i < oFields.Count; i++) {
				if (oFields[i].Name.NameEquals(vSourceCode)) {
					return oFields[i];
				}
			}
		}
		return null;
	}

	internal static bool FieldExists(string vSourceCode, List<CustomField> oFields) {
		CustomField oField = FindFieldByName(vSourceCode, oFields);
		if (oField != null)
			return true;
		return false;
	}

	/// <summary>
	/// False both for a missing field and for one that is not read-only.
	/// </summary>
	internal static bool IsReadOnlyField(string vSourceCode, List<CustomField> oFields) {
		CustomField oField = FindFieldByName(vSourceCode, oFields);
		return oField != null && oField.IsReadOnly;
	}

	/// <summary>
	/// Searches the caller's table for the current type, removing one leading self or base
	/// qualifier followed by a dot before comparing names. The cache key is the text as given, so a
	/// plain name and its qualified form are cached separately. Every miss path stores null unless
	/// caching is disabled.
	/// </summary>
	private static CustomField FindFieldInCurrentType(string vSourceCode, Dictionary<string, List<CustomField>> oFieldsByType) {
		if (!ConversionContext.DisableCaching && _fieldCache.ContainsKey(vSourceCode))
			return _fieldCache[vSourceCode];

		if (oFieldsByType.Count > 0 && vSourceCode.IsValidIdentifier()) {
			string sCurrentType = ConversionContext.CurrentTypeName;

			if (oFieldsByType.ContainsKey(sCurrentType)) {
				string vMemberName = (vSourceCode.StartsWithText(Keywords.SelfQualifier + ".") ? vSourceCode.Substring(Keywords.SelfQualifier.Length + 1) : (vSourceCode.StartsWithText(Keywords.BaseQualifier + ".") ? vSourceCode.Substring(Keywords.BaseQualifier.Length + 1) : vSourceCode));

				List<CustomField> oFields = oFieldsByType[sCurrentType];
				for (int i = 0; i < oFields.Count; i++) {
					if (oFields[i].Name.NameEquals(vMemberName)) {
						if (!ConversionContext.DisableCaching)
							_fieldCache.Add(vSourceCode, oFields[i]);

						return oFields[i];
					}
				}
			}
		}

		if (!ConversionContext.DisableCaching)
			_fieldCache.Add(vSourceCode, null);

		return null;
	}

	/// <summary>
	/// bIsShared is false whenever the method returns false.
	/// </summary>
	internal static bool IsCurrentTypeField(string vSourceCode, out bool bIsShared, Dictionary<string, List<CustomField>> oFieldsByType) {
		CustomField oField = FindFieldInCurrentType(vSourceCode, oFieldsByType);
		if (oField != null) {
			bIsShared = oField.IsShared;
			return true;
		}
		bIsShared = false;
		return false;
	}

	internal static bool IsCurrentTypeField(string vSourceCode, Dictionary<string, List<CustomField>> oFieldsByType) {
		CustomField oField = FindFieldInCurrentType(vSourceCode, oFieldsByType);
		if (oField != null)
			return true;
		return false;
	}

	internal static bool IsCurrentTypeField(string vSourceCode, Dictionary<string, List<CustomField>> oFieldsByType, out CustomField oField) {
		return (oField = FindFieldInCurrentType(vSourceCode, oFieldsByType)) != null;
	}

	/// <summary>
	/// Same as FindFieldInCurrentType, except that events in the property table never match.
	/// </summary>
	private static CustomProperty FindPropertyInCurrentType(string vSourceCode, Dictionary<string, List<CustomProperty>> oPropertiesByType) {
		if (!ConversionContext.DisableCaching && _propertyCache.ContainsKey(vSourceCode))
			return _propertyCache[vSourceCode];

		if (oPropertiesByType.Count > 0 && vSourceCode.IsValidIdentifier()) {
			string sCurrentType = ConversionContext.CurrentTypeName;

			if (oPropertiesByType.ContainsKey(sCurrentType)) {
				string vMemberName = (vSourceCode.StartsWithText(Keywords.SelfQualifier + ".") ? vSourceCode.Substring(Keywords.SelfQualifier.Length + 1) : (vSourceCode.StartsWithText(Keywords.BaseQualifier + ".") ? vSourceCode.Substring(Keywords.BaseQualifier.Length + 1) : vSourceCode));

				List<CustomProperty> oProperties = oPropertiesByType[sCurrentType];
				for (int i = 0; i < oProperties.Count; i++) {
					// Skip events
					if (!oProperties[i].IsEvent && oProperties[i].Name.NameEquals(vMemberName)) {
						if (!ConversionContext.DisableCaching)
							_propertyCache.Add(vSourceCode, oProperties[i]);

						return oProperties[i];
					}
				}
			}
		}

		if (!ConversionContext.DisableCaching)
			_propertyCache.Add(vSourceCode, null);

		return null;
	}

	internal static bool IsCurrentTypeProperty(string vSourceCode, Dictionary<string, List<CustomProperty>> oPropertiesByType) {
		CustomProperty oProperty = FindPropertyInCurrentType(vSourceCode, oPropertiesByType);

		if (oProperty != null)
			return true;

		return false;
	}

	/// <summary>
	/// True only for a property that exists and has no type descriptor.
	/// </summary>
	internal static bool IsUntypedProperty(string vSourceCode, Dictionary<string, List<CustomProperty>> oPropertiesByType) {
		CustomProperty oProperty = FindPropertyInCurrentType(vSourceCode, oPropertiesByType);
		return oProperty != null && oProperty.TypeDescriptor == null;
	}

	/// <summary>
	/// The kind is copied from any property that is found, but the result is IsAttribute, so it can
	/// be false while eKind holds a value other than None.
	/// </summary>
	internal static bool TryGetPropertyAttributeKind(string vSourceCode, Dictionary<string, List<CustomProperty>> oPropertiesByType, out eAttributeKind eKind) {
		CustomProperty oProperty = FindPropertyInCurrentType(vSourceCode, oPropertiesByType);
		if (oProperty != null) {
			eKind = oProperty.AttributeKind;
			return oProperty.IsAttribute;
		}
		eKind = eAttributeKind.None;
		return false;
	}

	internal static bool TryGetFieldAttributeKind(string vSourceCode, Dictionary<string, List<CustomField>> oFieldsByType, out eAttributeKind eKind) {
		CustomField oField = FindFieldInCurrentType(vSourceCode, oFieldsByType);
		if (oField != null) {
			eKind = oField.AttributeKind;
			return oField.IsAttribute;
		}
		eKind = eAttributeKind.None;
		return false;
	}

	/// <summary>
	/// The property tables also hold methods, which are told apart by IsMethod.
	/// </summary>
	internal static bool IsCurrentTypeMethod(string vSourceCode, Dictionary<string, List<CustomProperty>> oPropertiesByType) {
		CustomProperty oProperty = FindPropertyInCurrentType(vSourceCode, oPropertiesByType);
		return oProperty != null && oProperty.IsMethod;
	}

	/// <summary>
	/// Returns null, not an empty list, when the type has no table or no instance fields. Shared
	/// and constant fields are left out, and table order is kept.
	/// </summary>
	internal static List<string> GetInstanceFieldNames(string sTypeName, Dictionary<string, List<CustomField>> oFieldsByType) {
		if (oFieldsByType.Count > 0) {
			List<CustomField> oFields = null;
			if (oFieldsByType.ContainsKey(sTypeName))
				oFields = oFieldsByType[sTypeName];
			if (oFields != null) {
				List<string> oNames = null;

				for (int i = 0; i < oFields.Count; i++) {
					if (!oFields[i].IsShared && !oFields[i].IsConstant) {
						if (oNames == null)
							oNames = new List<string>();

						oNames.Add(oFields[i].Name);
					}
				}

				return oNames;
			}
		}
		return null;
	}

	/// <summary>
	/// Leaves out shared members and events; entries flagged IsMethod are not filtered and so are
	/// included. Returns null, not an empty list, when there are none.
	/// </summary>
	internal static List<string> GetInstancePropertyNames(string sTypeName, Dictionary<string, List<CustomProperty>> oPropertiesByType) {
		if (oPropertiesByType.Count > 0) {
			List<CustomProperty> oProperties = null;
			if (oPropertiesByType.ContainsKey(sTypeName))
				oProperties = oPropertiesByType[sTypeName];
			if (oProperties != null) {
				List<string> oNames = null;

				for (int i = 0; i < oProperties.Count; i++) {
					if (!oProperties[i].IsShared && !oProperties[i].IsEvent) {
						if (oNames == null)
							oNames = new List<string>();

						oNames.Add(oProperties[i].Name);
					}
				}

				return oNames;
			}
		}
		return null;
	}

	/// <summary>
	/// LookupField may have found a field through an indexed or inherited access; only a plain
	/// direct match counts here.
	/// </summary>
	internal static bool IsCustomField(string vSourceCode, List<CustomField> oFields, Dictionary<string, List<CustomField>> oFieldsByType, MemberNameIndex<CustomField> oFieldIndex) {
		bool bIndexed;
		bool bInherited;
		CustomField oField = LookupField(vSourceCode, oFields, oFieldsByType, oFieldIndex, out bIndexed, out bInherited);
		if (bIndexed || bInherited) // can't return true for any property or inherited property as it would cause a loop
			return false;

		if (oField != null) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Tries the field first, then the property. For an indexed access whose element type is
	/// primitive, the element type is described on its own. Otherwise a primitive member type is
	/// passed to TryGetElementTypeInfo with the source text and the inherited flag. A field that
	/// yields nothing does not end the search; the property tables are tried next, and all outputs
	/// are "" on failure.
	/// </summary>
	internal static bool TryGetIndexedRetrieval(string vSourceCode, List<CustomField> oFields, Dictionary<string, List<CustomField>> oFieldsByType, MemberNameIndex<CustomField> oFieldIndex, Dictionary<string, List<CustomProperty>> oPropertiesByType, MemberNameIndex<CustomProperty> oPropertyIndex, out string vRetrievalCodeFormat, out string sArgumentType, out string sClassLibrary) {
		bool bIndexed;
		bool bInherited;
		CustomField oField = LookupField(vSourceCode, oFields, oFieldsByType, oFieldIndex, out bIndexed, out bInherited);
		if (oField != null) {
			bool bDerivedPropertyInheritsFromPrimitiveType = bIndexed && oField.TypeDescriptor.ElementType != null && oField.TypeDescriptor.ElementType.IsPrimitive;

			if (bDerivedPropertyInheritsFromPrimitiveType) {
				if (TryGetElementTypeInfo(oField.TypeDescriptor.ElementType, "", false, out vRetrievalCodeFormat, out sArgumentType, out sClassLibrary)) {
					return true;
				}
			}

			if (oField.TypeDescriptor.IsPrimitive && TryGetElementTypeInfo(oField.TypeDescriptor, vSourceCode, bInherited, out vRetrievalCodeFormat, out sArgumentType, out sClassLibrary)) {
				return true;
			}
		}

		CustomProperty oProperty = LookupProperty(vSourceCode, oPropertiesByType, oPropertyIndex, true, out bIndexed, out bInherited);
		if (oProperty != null && oProperty.TypeDescriptor != null) {
			bool bDerivedPropertyInheritsFromPrimitiveType = bIndexed && oProperty.TypeDescriptor.ElementType != null && oProperty.TypeDescriptor.ElementType.IsPrimitive;

			if (bDerivedPropertyInheritsFromPrimitiveType) {
				if (TryGetElementTypeInfo(oProperty.TypeDescriptor.ElementType, "", false, out vRetrievalCodeFormat, out sArgumentType, out sClassLibrary)) {
					return true;
				}
			}

			if (oProperty.TypeDescriptor.IsPrimitive && TryGetElementTypeInfo(oProperty.TypeDescriptor, vSourceCode, bInherited, out vRetrievalCodeFormat, out sArgumentType, out sClassLibrary)) {
				return true;
			}
		}

		vRetrievalCodeFormat = "";
		sArgumentType = "";
		sClassLibrary = "";
		return false;
	}

	/// <summary>
	/// Looks among the property-table entries, with the per-candidate check on, and accepts only
	/// direct matches flagged IsMethod.
	/// </summary>
	internal static bool IsCustomMethod(string vSourceCode, Dictionary<string, List<CustomProperty>> oPropertiesByType, MemberNameIndex<CustomProperty> oPropertyIndex) {
		bool bIndexed;
		bool bInherited;
		CustomProperty oProperty = LookupProperty(vSourceCode, oPropertiesByType, oPropertyIndex, true, out bIndexed, out bInherited);
		if (bIndexed || bInherited) // can't return true for any property or inherited property as it would cause a loop
			return false;

		if (oProperty != null) {
			if (oProperty.IsMethod == true) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// bIsComMember is set only on a true result and stays false otherwise.
	/// </summary>
	internal static bool IsCustomMethod(string vSourceCode, Dictionary<string, List<CustomProperty>> oPropertiesByType, MemberNameIndex<CustomProperty> oPropertyIndex, out bool bIsComMember) {
		bIsComMember = false;
		bool bIndexed;
		bool bInherited;
		CustomProperty oProperty = LookupProperty(vSourceCode, oPropertiesByType, oPropertyIndex, true, out bIndexed, out bInherited);
		if (bIndexed || bInherited) // can't return true for any property or inherited property as it would cause a loop
			return false;

		if (oProperty != null) {
			if (oProperty.IsMethod == true) {
				bIsComMember = oProperty.IsComMember;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same lookup as IsCustomMethod, but accepts a direct match flagged IsComEvent.
	/// </summary>
	internal static bool IsComEvent(string vSourceCode, Dictionary<string, List<CustomProperty>> oPropertiesByType, MemberNameIndex<CustomProperty> oPropertyIndex) {
		bool bIndexed;
		bool bInherited;
		CustomProperty oProperty = LookupProperty(vSourceCode, oPropertiesByType, oPropertyIndex, true, out bIndexed, out bInherited);
		if (bIndexed || bInherited) // can't return true for any property or inherited property as it would cause a loop
			return false;

		if (oProperty != null) {
			if (oProperty.IsComEvent == true) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Fields are tried before properties (the || stops at the first hit). Only the argument type
	/// of the match is used, formatted according to iFormat.
	/// </summary>
	internal static string GetFormattedRetrievalCode(string vSourceCode, List<CustomField> oFields, Dictionary<string, List<CustomField>> oFieldsByType, MemberNameIndex<CustomField> oFieldIndex, Dictionary<string, List<CustomProperty>> oPropertiesByType, MemberNameIndex<CustomProperty> oPropertyIndex, int iFormat) {
		if (vSourceCode.Length == 0)
			return "";

		string sRetrievalCodeFormat;
		string sArgumentType;
		string sClassLibrary;

		if (TryGetFieldTypeInfo(vSourceCode, out sRetrievalCodeFormat, out sArgumentType, out sClassLibrary, oFields, oFieldsByType, oFieldIndex) || TryGetPropertyTypeInfo(vSourceCode, out sRetrievalCodeFormat, out sArgumentType, out sClassLibrary, oPropertiesByType, oPropertyIndex)) {
			return TypeNameHelper.FormatRetrievalCode(sArgumentType, iFormat);
		}
		else
			return "";
	}

	/// <summary>
	/// Same order as GetFormattedRetrievalCode; returns the raw argument type, or "" for empty text
	/// or no match.
	/// </summary>
	internal static string GetArgumentType(string vSourceCode, List<CustomField> oFields, Dictionary<string, List<CustomField>> oFieldsByType, MemberNameIndex<CustomField> oFieldIndex, Dictionary<string, List<CustomProperty>> oPropertiesByType, MemberNameIndex<CustomProperty> oPropertyIndex) {
		if (vSourceCode.Length == 0)
			return "";

		string sRetrievalCodeFormat;
		string sArgumentType;
		string sClassLibrary;

		if (TryGetFieldTypeInfo(vSourceCode, out sRetrievalCodeFormat, out sArgumentType, out sClassLibrary, oFields, oFieldsByType, oFieldIndex) || TryGetPropertyTypeInfo(vSourceCode, out sRetrievalCodeFormat, out sArgumentType, out sClassLibrary, oPropertiesByType, oPropertyIndex)) {
			return sArgumentType;
		}
		else
			return "";
	}

	/// <summary>
	/// All outputs are reset first. A field match wins and sets only bIsField and
	/// bIsInheritedNonComObject. A property match copies its three flags and treats a missing
	/// descriptor as not a COM class.
	/// </summary>
	internal static bool TryGetMemberInfo(string vSourceCode, List<CustomField> oFields, Dictionary<string, List<CustomField>> oFieldsByType, MemberNameIndex<CustomField> oFieldIndex, Dictionary<string, List<CustomProperty>> oPropertiesByType, MemberNameIndex<CustomProperty> oPropertyIndex, out bool bIsField, out bool bIsComEvent, out bool bIsMethod, out bool bIsComMember, out bool bIsInheritedNonComObject) {
		bIsField = false;
		bIsComEvent = false;
		bIsMethod = false;
		bIsComMember = false;
		bIsInheritedNonComObject = false;

		bool bIndexed;
		bool bInherited;
		CustomField oField = LookupField(vSourceCode, oFields, oFieldsByType, oFieldIndex, out bIndexed, out bInherited);
		if (oField != null) {
			bIsField = true;
			// TypeDescriptor is dereferenced without a null test on the field branch, while
			// property paths check it first.
			bIsInheritedNonComObject = bInherited && !oField.TypeDescriptor.IsComObjectClass;
			return true;
		}

		CustomProperty oProperty = LookupProperty(vSourceCode, oPropertiesByType, oPropertyIndex, true, out bIndexed, out bInherited);
		if (oProperty != null) {
			bIsComEvent = oProperty.IsComEvent;
			bIsMethod = oProperty.IsMethod;
			bIsComMember = oProperty.IsComMember;
			bIsInheritedNonComObject = bInherited && (oProperty.TypeDescriptor == null || !oProperty.TypeDescriptor.IsComObjectClass);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Starts from the descriptor's own format, argument type and library. For indexed or inherited
	/// access they are replaced by TryGetElementTypeInfo when that succeeds. Otherwise a shape with
	/// dot or arrow access lets ResolveIndexedType refine them from the text before the last dot or
	/// after the last arrow. Any typed property that is found returns true even if no refinement
	/// applies; untyped or missing ones return false.
	/// </summary>
	internal static bool TryGetPropertyTypeInfo(string vSourceCode, out string sRetrievalCodeFormat, out string sArgumentType, out string sClassLibrary, Dictionary<string, List<CustomProperty>> oPropertiesByType, MemberNameIndex<CustomProperty> oPropertyIndex) {
		sRetrievalCodeFormat = "";
		sArgumentType = "";
		sClassLibrary = "";

		bool bIndexed;
		bool bInherited;
		CustomProperty oProperty = LookupProperty(vSourceCode, oPropertiesByType, oPropertyIndex, true, out bIndexed, out bInherited);
		if (oProperty != null && oProperty.TypeDescriptor != null) {
			sRetrievalCodeFormat = oProperty.TypeDescriptor.RetrievalCodeFormat;
			sArgumentType = oProperty.TypeDescriptor.ArgumentType;
			sClassLibrary = oProperty.TypeDescriptor.ClassLibrary;

			if (bIndexed || bInherited) {
				// For properties other than those on the base class we need to derive the type this way
				string vUserClassRetrievalCodeFormat;
				string vUserClassArgType;
				string vUserClassArgClassLibrary;
				if (TryGetElementTypeInfo(oProperty.TypeDescriptor, vSourceCode, bInherited, out vUserClassRetrievalCodeFormat, out vUserClassArgType, out vUserClassArgClassLibrary)) {
					sRetrievalCodeFormat = vUserClassRetrievalCodeFormat;
					sArgumentType = vUserClassArgType;
					sClassLibrary = vUserClassArgClassLibrary;
				}
			}
			else if (oProperty.TypeDescriptor.Shape.HasArrowAccess || oProperty.TypeDescriptor.Shape.HasDotAccess) {
				string sArrowMember = "";
				string sOuter = "";
				// Dot access wins over arrow access when both flags are set; for "a.b.c" the outer
				// text is "a.b".
				if (oProperty.TypeDescriptor.Shape.HasDotAccess && vSourceCode.OccurrencesOf('.') > -1) {
					sOuter = vSourceCode.NodeTextBeforeLastDot();
				}
				else if (oProperty.TypeDescriptor.Shape.HasArrowAccess) {
					sArrowMember = TypeNameHelper.NodeTextAfterLastArrow(vSourceCode);
				}

				string sFormat = oProperty.TypeDescriptor.RetrievalCodeFormat;
				string sType = oProperty.TypeDescriptor.ArgumentType;
				string sLibrary = oProperty.TypeDescriptor.ClassLibrary;
				if (TypeNameHelper.ResolveIndexedType(sArrowMember, oProperty.TypeDescriptor.Shape, sOuter, ref sFormat, ref sType, ref sLibrary)) {
					sRetrievalCodeFormat = sFormat;
					sArgumentType = sType;
					sClassLibrary = sLibrary;
				}
			}

			return true;
		}

		return false;
	}

	/// <summary>
	/// Describes the element reached through a member. It handles three cases. A COM object class
	/// gives its own format and type with no library. A descriptor with an argument type has its
	/// element type name parsed, once per trailing bracket dimension. An inherited indexed
	/// descriptor without an argument type is resolved from the arguments written in the trailing
	/// brackets or parentheses.
	/// </summary>
	private static bool TryGetElementTypeInfo(CustomTypeDescriptor oType, string vSourceCode, bool bInherited, out string vRetrievalCodeFormat, out string sArgumentType, out string sClassLibrary) {
		if (oType.IsComObjectClass) { // COM object class
			vRetrievalCodeFormat = oType.RetrievalCodeFormat;
			sArgumentType = oType.ArgumentType;
			sClassLibrary = "";
			return true;
		}

		// The dimension count is one plus the number of "][" pairs, so the text "[i][j][k]" counts
		// 3.
		if (oType.ArgumentType.Length > 0) {
			string vUserClassArgType = TypeNameHelper.GetElementTypeName(oType.ArgumentType);

			if (vUserClassArgType.Length > 0) {
				try {
					int iDimensions = 1;

					if (vSourceCode.EndsWithChar(']')) {
						int iStartIndex = BalanceHelper.IndexOfBalanceStartCharacter(vSourceCode, vSourceCode.Length - 1, eBalanceItemType.Square);
						if (iStartIndex > -1) {
							string vArrayDims = vSourceCode.Substring(iStartIndex);
							iDimensions = 1 + vArrayDims.OccurrencesOf("][", false);  // "[]" -> 1 Dimension; "[][]" -> 2 Dimensions, etc.
						}
					}

					if (iDimensions == 1) {
						// The parser follows the source language: VB type syntax or C# type
						// syntax.
						if (ConverterSettings.SourceLanguage == eLanguage.VBCode) {
							vUserClassArgType.ParseTypeName(out vRetrievalCodeFormat, out sArgumentType, out sClassLibrary);
						}
						else {
							vUserClassArgType.ParseCSharpTypeName(out vRetrievalCodeFormat, out sArgumentType, out sClassLibrary);
						}
					}
					else {
						vRetrievalCodeFormat = "";
						sArgumentType = "";
						sClassLibrary = "";

						string vDimsType = vUserClassArgType;

						// Each pass peels one level. When the parse produced a class library, the
						// next type is format plus argument type; otherwise it is the element name
						// of the argument type; with neither, the loop stops early. The outputs
						// are those of the last parse. Example: with 2 dimensions the element type
						// is parsed, reduced, then parsed again.
						for (int iDimension = 1; iDimension <= iDimensions; iDimension++) {
							if (ConverterSettings.SourceLanguage == eLanguage.VBCode) {
								vDimsType.ParseTypeName(out vRetrievalCodeFormat, out sArgumentType, out sClassLibrary);
							}
							else {
								vDimsType.ParseCSharpTypeName(out vRetrievalCodeFormat, out sArgumentType, out sClassLibrary);
							}

							if (iDimension < iDimensions) {
								if (sClassLibrary.Length > 0)
									vDimsType = vRetrievalCodeFormat + sArgumentType;
								else if (sArgumentType.Length > 0)
									vDimsType = TypeNameHelper.GetElementTypeName(sArgumentType);
								else
									break;
							}
						}
					}

					return true;
				}
				catch {
					vRetrievalCodeFormat = vUserClassArgType;
					sArgumentType = "";
					sClassLibrary = "";
					return true;
				}
			}
		}
		else if (bInherited && oType.IsIndexed) {
			int iIndex;
			string sArguments;

			// A trailing ']' means the arguments sit in square brackets; any other ending is
			// treated as a round argument list.
			if (vSourceCode[vSourceCode.Length - 1] == ']') {
				iIndex = BalanceHelper.IndexOfOpeningCharacter(vSourceCode, vSourceCode.Length - 1, eBalanceItemType.Square);
				sArguments = BalanceHelper.ExtractBalanced(vSourceCode, iIndex, eBalanceItemType.Square).Trim();
			}
			else {
				iIndex = BalanceHelper.IndexOfOpeningCharacter(vSourceCode, vSourceCode.Length - 1, eBalanceItemType.Round);
				sArguments = BalanceHelper.ExtractBalanced(vSourceCode, iIndex, eBalanceItemType.Round).Trim();
			}

			// Empty argument text gives no match. IndexedType, when present, answers for every
			// argument count; otherwise the first indexer whose ParameterCount equals the number
			// of comma-separated arguments is used, so "x(1, 2)" picks the first two-parameter
			// indexer.
			if (sArguments.Length > 0) {
				if (oType.IndexedType != null) {
					vRetrievalCodeFormat = oType.IndexedType.RetrievalCodeFormat;
					sArgumentType = oType.IndexedType.ArgumentType;
					sClassLibrary = oType.IndexedType.ClassLibrary;
					return true;
				}

				string[] params_ = sArguments.SplitOutside(',', false);

				if (oType.Indexers != null) {
					foreach (IndexerOverload oIndexer in oType.Indexers) {
						if (oIndexer.ParameterCount == params_.Length) {
							vRetrievalCodeFormat = oIndexer.RetrievalCodeFormat;
							sArgumentType = "";
							sClassLibrary = "";
							return true;
						}
					}
				}
			}
		}

		vRetrievalCodeFormat = "";
		sArgumentType = "";
		sClassLibrary = "";
		return false;
	}

	/// <summary>
	/// Mirrors TryGetPropertyTypeInfo for fields, but only dot-shaped access is refined, and
	/// AdjustStringIndexType runs last on the final format.
	/// </summary>
	internal static bool TryGetFieldTypeInfo(string vSourceCode, out string sRetrievalCodeFormat, out string sArgumentType, out string sClassLibrary, List<CustomField> oFields, Dictionary<string, List<CustomField>> oFieldsByType, MemberNameIndex<CustomField> oFieldIndex) {
		sRetrievalCodeFormat = "";
		sArgumentType = "";
		sClassLibrary = "";

		bool bIndexed;
		bool bInherited;
		CustomField oField = LookupField(vSourceCode, oFields, oFieldsByType, oFieldIndex, out bIndexed, out bInherited);
		if (oField != null) {
			sRetrievalCodeFormat = oField.TypeDescriptor.RetrievalCodeFormat;
			sArgumentType = oField.TypeDescriptor.ArgumentType;
			sClassLibrary = oField.TypeDescriptor.ClassLibrary;

			if (bIndexed || bInherited) {
				string vUserClassRetrievalCodeFormat;
				string vUserClassArgType;
				string vUserClassArgClassLibrary;

				if (TryGetElementTypeInfo(oField.TypeDescriptor, vSourceCode, bInherited, out vUserClassRetrievalCodeFormat, out vUserClassArgType, out vUserClassArgClassLibrary)) {
					sRetrievalCodeFormat = vUserClassRetrievalCodeFormat;
					sArgumentType = vUserClassArgType;
					sClassLibrary = vUserClassArgClassLibrary;

					// Cleared once the element type has been derived, so AdjustStringIndexType
					// does not turn that derived type into a character type as well.
					bInherited = false;
				}
			}
			else if (oField.TypeDescriptor.Shape.HasDotAccess) {
				string vOuter;

				if (vSourceCode.OccurrencesOf('.') > -1) {
					vOuter = vSourceCode.NodeTextBeforeLastDot();
				}
				else
					vOuter = "";

				string sFormat = oField.TypeDescriptor.RetrievalCodeFormat;
				string sType = oField.TypeDescriptor.ArgumentType;
				string sLibrary = oField.TypeDescriptor.ClassLibrary;
				if (TypeNameHelper.ResolveIndexedType("", oField.TypeDescriptor.Shape, vOuter, ref sFormat, ref sType, ref sLibrary)) {
					sRetrievalCodeFormat = sFormat;
					sArgumentType = sType;
					sClassLibrary = sLibrary;
				}
			}

			AdjustStringIndexType(ref sRetrievalCodeFormat, sClassLibrary, vSourceCode, bInherited);

			return true;
		}
		return false;
	}

	/// <summary>
	/// An inherited access that still has no class library and a format TypeMatcher classes as a
	/// string gets the character type name, so indexing a string member reports a character.
	/// </summary>
	private static void AdjustStringIndexType(ref string sRetrievalCodeFormat, string sClassLibrary, string vSourceCode, bool bInherited) {
		if (bInherited && sClassLibrary.Length == 0 && TypeMatcher.GetNumericDisposition(sRetrievalCodeFormat) == eNumericTypeDisposition.String) {
			sRetrievalCodeFormat = TypeMatcher.GetTypeName(eNumericTypeDisposition.Char);
		}
	}

	/// <summary>
	/// Runs without the per-candidate check, and unlike IsCustomProperty it also accepts matches
	/// found through indexed or inherited access, as long as the property is not shared.
	/// </summary>
	internal static bool IsInstanceProperty(string vSourceCode, Dictionary<string, List<CustomProperty>> oPropertiesByType, MemberNameIndex<CustomProperty> oPropertyIndex) {
		bool bIndexed;
		bool bInherited;
		CustomProperty oProperty = LookupProperty(vSourceCode, oPropertiesByType, oPropertyIndex, false, out bIndexed, out bInherited);

		if (oProperty != null) {
			if (oProperty.IsShared == false) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns only the format part of TryGetPropertyTypeInfo, or "" when no typed property
	/// matches.
	/// </summary>
	internal static string GetPropertyRetrievalFormat(string vSourceCode, Dictionary<string, List<CustomProperty>> oPropertiesByType, MemberNameIndex<CustomProperty> oPropertyIndex) {
		string sClassLibrary;
		string sArgumentType;
		string vRetrievalCodeFormat;
		if (TryGetPropertyTypeInfo(vSourceCode, out vRetrievalCodeFormat, out sArgumentType, out sClassLibrary, oPropertiesByType, oPropertyIndex)) {
			return vRetrievalCodeFormat;
		}
		return "";
	}

	/// <summary>
	/// Returns only the format part of TryGetFieldTypeInfo, or "" when no field matches.
	/// </summary>
	internal static string GetFieldRetrievalFormat(string vSourceCode, List<CustomField> oFields, Dictionary<string, List<CustomField>> oFieldsByType, MemberNameIndex<CustomField> oFieldIndex) {
		string sArgumentType;
		string sClassLibrary;
		string vRetrievalCodeFormat;
		if (TryGetFieldTypeInfo(vSourceCode, out vRetrievalCodeFormat, out sArgumentType, out sClassLibrary, oFields, oFieldsByType, oFieldIndex)) {
			return vRetrievalCodeFormat;
		}
		return "";
	}

	/// <summary>
	/// Runs without the per-candidate check, so parameter counts are not compared; only direct
	/// matches count.
	/// </summary>
	internal static bool IsCustomProperty(string vSourceCode, Dictionary<string, List<CustomProperty>> oPropertiesByType, MemberNameIndex<CustomProperty> oPropertyIndex) {
		bool bIndexed;
		bool bInherited;
		CustomProperty oProperty = LookupProperty(vSourceCode, oPropertiesByType, oPropertyIndex, false, out bIndexed, out bInherited);
		if (bIndexed || bInherited) // can't return true for any property or inherited property as it would cause a loop
			return false;

		if (oProperty != null) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Unlike the overload above, oProperty keeps whatever the lookup returned even when the result
	/// is false.
	/// </summary>
	internal static bool IsCustomProperty(string vSourceCode, Dictionary<string, List<CustomProperty>> oPropertiesByType, MemberNameIndex<CustomProperty> oPropertyIndex, out CustomProperty oProperty) {
		bool bIndexed;
		bool bInherited;
		oProperty = LookupProperty(vSourceCode, oPropertiesByType, oPropertyIndex, false, out bIndexed, out bInherited);
		// can't return true for any property or inherited property as it would cause a loop
		if (bIndexed || bInherited)
			return false;

		if (oProperty != null) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only the leading identifier is examined. Text after it is allowed only when the next
	/// character is '|'. A parenthesised identifier whose extracted name is a system type counts as
	/// enumerable. Otherwise the field tables are tried before the property tables. For indexed
	/// access the element type's IsEnumerable is used when there is one, else the member type's.
	/// </summary>
	internal static bool IsEnumerableMember(string vSourceCode, Dictionary<string, List<CustomProperty>> oPropertiesByType, MemberNameIndex<CustomProperty> oPropertyIndex, List<CustomField> oFields, Dictionary<string, List<CustomField>> oFieldsByType, MemberNameIndex<CustomField> oFieldIndex, Dictionary<string, List<string>> oTypeNames, HashSet<string> oKnownNames) {
		string vIdentifier = vSourceCode.GetLeadingIdentifier(-1, eIdentifierOptions.None).Trim();

		if (vIdentifier.Length == 0)
			return false;

		if (vIdentifier.Length < vSourceCode.Length) {
			int n = vIdentifier.Length;
			char c = vSourceCode.CharAt(n);
			if (c != '|')
				return false;
		}

		// Applies only when the round group does not close at the identifier's last character; the
		// balanced text is then extracted and, if it is a plain identifier naming a system type,
		// the member counts as enumerable.
		if (vIdentifier.ContainsChar('(')) {
			int iIndex = BalanceHelper.IndexOfBalanceEndCharacter(vIdentifier, 0, eBalanceItemType.Round);
			if (iIndex > -1 && iIndex != vIdentifier.Length - 1) {
				string vCodeBlockNoParams = BalanceHelper.ExtractBalanced(vIdentifier, 0, iIndex).Trim();
				if (vCodeBlockNoParams.IsValidIdentifier()) {
					if (ConverterSettings.IsSystemTypeName(vCodeBlockNoParams))
						return true;
				}
			}
		}

		bool bIndexed;
		bool bInherited;
		CustomField oField = LookupField(vIdentifier, oFields, oFieldsByType, oFieldIndex, out bIndexed, out bInherited);
		if (oField != null) {
			if (bIndexed && oField.TypeDescriptor.ElementType != null) {
				return oField.TypeDescriptor.ElementType.IsEnumerable;
			}
			return oField.TypeDescriptor.IsEnumerable;
		}

		CustomProperty oProperty = LookupProperty(vIdentifier, oPropertiesByType, oPropertyIndex, true, out bIndexed, out bInherited);

		if (oProperty != null && oProperty.TypeDescriptor != null) {
			if (bIndexed && oProperty.TypeDescriptor.ElementType != null) {
				return oProperty.TypeDescriptor.ElementType.IsEnumerable;
			}
			return oProperty.TypeDescriptor.IsEnumerable;
		}

		return false;
	}

	/// <summary>
	/// True only for a direct, non-indexed, non-inherited match flagged IsConstant.
	/// </summary>
	internal static bool IsConstantField(string vSourceCode, List<CustomField> oFields, Dictionary<string, List<CustomField>> oFieldsByType, MemberNameIndex<CustomField> oFieldIndex, Dictionary<string, List<string>> oTypeNames, HashSet<string> oKnownNames) {
		bool bIndexed;
		bool bInherited;
		CustomField oField = LookupField(vSourceCode, oFields, oFieldsByType, oFieldIndex, out bIndexed, out bInherited);
		if (bIndexed || bInherited) // don't want to return true for the base property as it would cause a loop
			return false;

		return oField != null && oField.IsConstant;
	}

	/// <summary>
	/// Decides whether a lookup searches the current type's own tables (true) or falls back to the
	/// cross-type name index. With empty tables the answer is always false. Unqualified access and
	/// self or base qualifiers are in scope, while a qualifier containing ")." is not. The current
	/// and base-root names are tested before the qualifier is resolved through TypeMatcher. The
	/// resolved qualifier is returned through sResolvedQualifier so the caller can reuse it.
	/// </summary>
	private static bool IsInScope(bool bQualifiedAccess, string vPrecedingTokenName, bool bHasMembers, ref string sResolvedQualifier) {
		if (bHasMembers) {
			if (!bQualifiedAccess)
				return true;

			if (vPrecedingTokenName == Keywords.SelfQualifier)
				return true;
			if (vPrecedingTokenName == Keywords.BaseQualifier)
				return true;

			if (vPrecedingTokenName.IndexOfText(").") > -1) // e.g. GetType(something).AssemblyName
				return false;

			// Quit early
			if (IsCurrentNamespace(vPrecedingTokenName))
				return true;
			if (IsBaseRootNamespace(vPrecedingTokenName))
				return true;

			sResolvedQualifier = TypeMatcher.ResolveQualifier(vPrecedingTokenName, false);
			// An unresolvable qualifier sends the caller to the index branch, where the same empty
			// result then never matches a declaring type.
			if (sResolvedQualifier.Length == 0)
				return false;

			string vActualNamespaceName = ConversionContext.CurrentTypeName;
			if (sResolvedQualifier == vActualNamespaceName) {
				return true;
			}

			// A resolved qualifier that is a dotted prefix of the current type is in scope: "A.B"
			// against current "A.B.C" gives true.
			if (vActualNamespaceName.OccurrencesOf('.') > -1 && vActualNamespaceName.StartsWithText(sResolvedQualifier + ".")) {
				return true;
			}

			if (TypeMatcher.IsMatch(sResolvedQualifier, vActualNamespaceName)) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// True when the text equals the current type name or is its tail after a dot: with current
	/// "A.B.C", both "C" and "B.C" match but "A" does not.
	/// </summary>
	private static bool IsCurrentNamespace(string vTypeStatementWithoutNamespace) {
		string vActualNamespaceName = ConversionContext.CurrentTypeName;
		return vTypeStatementWithoutNamespace == vActualNamespaceName || vActualNamespaceName.OccurrencesOf('.') > -1 && vActualNamespaceName.EndsWithText("." + vTypeStatementWithoutNamespace);
	}

	/// <summary>
	/// Same test as IsCurrentNamespace, against ConversionContext.BaseRootNamespace.
	/// </summary>
	private static bool IsBaseRootNamespace(string vTypeStatementWithoutNamespace) {
		string vBaseRootNamespaceName = ConversionContext.BaseRootNamespace;

		return vTypeStatementWithoutNamespace == vBaseRootNamespaceName || vBaseRootNamespaceName.OccurrencesOf('.') > -1 && vBaseRootNamespaceName.EndsWithText("." + vTypeStatementWithoutNamespace);
	}

	/// <summary>
	/// Unlike the public LookupField, this wrapper discards the flags and so also returns matches
	/// found through indexed or inherited access.
	/// </summary>
	internal static CustomProperty LookupProperty(string vSourceCode, Dictionary<string, List<CustomProperty>> oPropertiesByType, MemberNameIndex<CustomProperty> oPropertyIndex, bool bCheckCandidate) {
		bool bIndexed;
		bool bInherited;

		return LookupProperty(vSourceCode, oPropertiesByType, oPropertyIndex, bCheckCandidate, out bIndexed, out bInherited);
	}

	/// <summary>
	/// Splits the access text into member name, qualifier, a qualified flag and an indexed flag. In
	/// scope, candidates come from the current type's table followed by the table for the root
	/// namespace key. Out of scope with a qualifier, candidates come from the name index and must
	/// match the qualifier against their declaring type. Empty text, System types and an empty
	/// member name return null with both flags false.
	/// </summary>
	private static CustomProperty LookupProperty(string vSourceCode, Dictionary<string, List<CustomProperty>> oPropertiesByType, MemberNameIndex<CustomProperty> oPropertyIndex, bool bCheckCandidate, out bool bIndexed, out bool bInherited) {
		bIndexed = false;
		bInherited = false;

		if (vSourceCode.Length == 0)
			return null;

		if (IsSystemType(vSourceCode))
			return null;

		string sMemberName;
		bool bQualifiedAccess;
		string sQualifier;
		// vSourceCode is passed by ref, so the IsCandidate calls below see the text as rewritten
		// by the split, not the caller's original.
		MemberAccessParser.SplitMemberAccess(ref vSourceCode, out sMemberName, out sQualifier, out bQualifiedAccess, out bIndexed);

		if (sMemberName.Length == 0)
			return null;

		string vUserClassPrecedingTokenActualNamespaceName = null;

		if (IsInScope(bQualifiedAccess, sQualifier, oPropertiesByType != null && oPropertiesByType.Count > 0, ref vUserClassPrecedingTokenActualNamespaceName)) {
			List<CustomProperty> oCandidates = null;
			bool bPossiblyInheritedMemberFromBaseObject = false;

			string sNamespace = ConversionContext.CurrentTypeName;
			if (oPropertiesByType.ContainsKey(sNamespace)) {
				oCandidates = new List<CustomProperty>();
				oCandidates.AddRange(oPropertiesByType[sNamespace]);
			}

			// The root key is the root namespace alone at depth 0 and is otherwise prefixed with
			// the first class name, so first class "Outer" and root "Base" give "Outer.Base".
			string sBaseRootNamespace = ConversionContext.RootNamespace;
			if (sBaseRootNamespace.Length > 0) {
				if (ConversionContext.NamespaceDepth == 0)
					sNamespace = sBaseRootNamespace;
				else
					sNamespace = ConversionContext.FirstClassName + "." + sBaseRootNamespace;

				if (oPropertiesByType.ContainsKey(sNamespace)) {
					if (oCandidates == null)
						oCandidates = new List<CustomProperty>();

					// Set only when the current type contributed no candidates, meaning every
					// candidate comes from the root table; only shared members may then match.
					if (oCandidates.Count == 0)
						bPossiblyInheritedMemberFromBaseObject = true;

					oCandidates.AddRange(oPropertiesByType[sNamespace]);
				}
			}

			if (oCandidates != null) {
				for (int i = 0; i < oCandidates.Count; i++) {
					// IsCandidate also sets bInherited for each candidate; when the check is off,
					// bInherited stays false.
					if (bCheckCandidate) {
						if (MemberAccessParser.IsCandidate(vSourceCode, oCandidates[i].IsMethod ? eCategoryType.Method : eCategoryType.Property, sMemberName, oCandidates[i].ParameterCount, oCandidates[i].OptionalParameterCount, false, out bInherited) == false) {
							continue;
						}
					}

					// Indexed access accepts only untyped or object-typed members; inherited
					// access accepts untyped, array, primitive or object-typed members.
					if (bIndexed == false || oCandidates[i].TypeDescriptor == null || oCandidates[i].TypeDescriptor.IsObject) {
						if (bInherited == false || oCandidates[i].TypeDescriptor == null || oCandidates[i].TypeDescriptor.IsArray || oCandidates[i].TypeDescriptor.IsPrimitive || oCandidates[i].TypeDescriptor.IsObject) {
							bool bNameMatches = oCandidates[i].Name.NameEquals(sMemberName);
							if (!bNameMatches) {
								// Attribute members also match when written without their
								// attribute suffix.
								bNameMatches = oCandidates[i].IsAttribute && AttributeNames.WithoutSuffix(oCandidates[i].Name) == sMemberName;
							}

							if (bNameMatches) {
								if (!bPossiblyInheritedMemberFromBaseObject || oCandidates[i].IsShared) {
									// A shared member reached through a qualifier must be
									// qualified by the current type or the base root name;
									// unqualified shared members and all instance members match
									// directly.
									if (oCandidates[i].IsShared) {
										if (sQualifier.Length > 0) {
											if (IsCurrentNamespace(sQualifier) || IsBaseRootNamespace(sQualifier)) {
												return oCandidates[i];
											}
										}
										else {
											return oCandidates[i];
										}
									}
									else {
										return oCandidates[i];
									}
								}
							}
						}
					}
				}
			}
		}
		else if (bQualifiedAccess && oPropertyIndex != null && oPropertyIndex.Count > 0) {
			// Out-of-scope qualified access: candidates are found in the cross-type index by
			// member name, and the qualifier then decides which declaring type is meant.
			List<CustomProperty> oCandidates = null;

			List<CustomProperty> oFound = oPropertyIndex.Find(sMemberName);
			if (oFound != null) {
				oCandidates = new List<CustomProperty>();
				oCandidates.AddRange(oFound);
			}

			if (oCandidates != null) {
				foreach (CustomProperty oCandidate in oCandidates) {
					if (bCheckCandidate) {
						if (MemberAccessParser.IsCandidate(vSourceCode, oCandidate.IsMethod ? eCategoryType.Method : eCategoryType.Property, sMemberName, oCandidate.ParameterCount, oCandidate.OptionalParameterCount, false, out bInherited) == false) {
							continue;
						}
					}

					if (bIndexed == false || oCandidate.TypeDescriptor == null || oCandidate.TypeDescriptor.IsObject) {
						if (bInherited == false || oCandidate.TypeDescriptor == null || oCandidate.TypeDescriptor.IsArray || oCandidate.TypeDescriptor.IsPrimitive || oCandidate.TypeDescriptor.IsObject) {
							bool bNameMatches = oCandidate.Name.NameEquals(sMemberName);
							if (!bNameMatches) {
								bNameMatches = oCandidate.IsAttribute && AttributeNames.WithoutSuffix(oCandidate.Name) == sMemberName;
							}

							if (bNameMatches) {
								// A shared member matches when the qualifier as written matches
								// its declaring type, before any resolution is tried.
								if (oCandidate.IsShared && TypeMatcher.IsMatch(sQualifier, oCandidate.DeclaringTypeName)) {
									return oCandidate;
								}

								// IsInScope may already have resolved the qualifier: null means
								// not yet, and "" means resolution failed and never matches.
								if (vUserClassPrecedingTokenActualNamespaceName == null)
									vUserClassPrecedingTokenActualNamespaceName = TypeMatcher.ResolveQualifier(sQualifier, false);

								if (vUserClassPrecedingTokenActualNamespaceName.Length > 0 && TypeMatcher.IsMatch(vUserClassPrecedingTokenActualNamespaceName, oCandidate.DeclaringTypeName)) {
									return oCandidate;
								}
							}
						}
					}
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Returns null when the match came through indexed or inherited access, so callers get only
	/// direct fields.
	/// </summary>
	internal static CustomField LookupField(string vSourceCode, List<CustomField> oFields, Dictionary<string, List<CustomField>> oFieldsByType, MemberNameIndex<CustomField> oFieldIndex) {
		bool bIndexed;
		bool bInherited;

		CustomField oField = LookupField(vSourceCode, oFields, oFieldsByType, oFieldIndex, out bIndexed, out bInherited);
		if (bIndexed || bInherited) // can't return true for any property or inherited property as it would cause a loop
			return null;

		if (oField != null) {
			return oField;
		}

		return null;
	}

	/// <summary>
	/// Works like LookupProperty with four differences. Results are memoised in _fieldLookupCache,
	/// and IsCandidate runs once for fields with -1 counts instead of per candidate. The caller's
	/// flat oFields list is searched first for access that is not qualified, and constants are
	/// treated like shared members. The fourth output of SplitMemberAccess, held here in
	/// bConvertedMethodName, sits in the position LookupProperty treats as qualified access and
	/// gates the same branches.
	/// </summary>
	private static CustomField LookupField(string vSourceCode, List<CustomField> oFields, Dictionary<string, List<CustomField>> oFieldsByType, MemberNameIndex<CustomField> oFieldIndex, out bool bIndexed, out bool bInherited) {
		bIndexed = false;
		bInherited = false;

		if (vSourceCode.Length == 0)
			return null;

		if (IsSystemType(vSourceCode))
			return null;

		string vOriginalSourceCode = vSourceCode;
		FieldLookupResult oCached;
		// A hit restores both flags; a recorded miss returns null with both flags false. The key
		// is the unsplit text, because SplitMemberAccess rewrites vSourceCode below.
		if (_fieldLookupCache.TryGetValue(vOriginalSourceCode, out oCached)) {  // oCached can be null
			if (oCached != null) {
				bIndexed = oCached.IsIndexed;
				bInherited = oCached.IsInherited;
				return oCached.Field;
			}
			else {
				return null;
			}
		}

		string sMemberName;
		bool bConvertedMethodName;
		string sQualifier;
		MemberAccessParser.SplitMemberAccess(ref vSourceCode, out sMemberName, out sQualifier, out bConvertedMethodName, out bIndexed);

		// An empty member name is not recorded, so that text is split again on every call.
		if (sMemberName.Length == 0) {
			return null;
		}

		// A failed field candidacy is recorded as a miss.
		if (!MemberAccessParser.IsCandidate(vSourceCode, eCategoryType.Fields, sMemberName, -1, -1, true, out bInherited)) {
			_fieldLookupCache.Add(vOriginalSourceCode, null);
			return null;
		}

		// The flat list wins over the per-type tables and applies no shared or qualifier checks:
		// the first field matching by name, or by name without the attribute suffix, is returned.
		if (bConvertedMethodName == false && oFields != null) {
			for (int i = 0; i < oFields.Count; i++) {
				if (bIndexed == false || oFields[i].TypeDescriptor.IsObject) {
					if (bInherited == false || oFields[i].TypeDescriptor.IsArray || oFields[i].TypeDescriptor.IsPrimitive || oFields[i].TypeDescriptor.IsObject) {
						if (oFields[i].Name.NameEquals(sMemberName)) {
							_fieldLookupCache.Add(vOriginalSourceCode, new FieldLookupResult(oFields[i], bIndexed, bInherited));
							return oFields[i];
						}

						if (oFields[i].IsAttribute && AttributeNames.WithoutSuffix(oFields[i].Name) == sMemberName) {
							_fieldLookupCache.Add(vOriginalSourceCode, new FieldLookupResult(oFields[i], bIndexed, bInherited));
							return oFields[i];
						}
					}
				}
			}
		}

		string vUserClassPrecedingTokenActualNamespaceName = null;

		if (IsInScope(bConvertedMethodName, sQualifier, oFieldsByType != null && oFieldsByType.Count > 0, ref vUserClassPrecedingTokenActualNamespaceName)) {
			List<CustomField> oCandidates = null;
			bool bPossiblyInheritedMemberFromBaseObject = false;

			string sNamespace = ConversionContext.CurrentTypeName;
			if (oFieldsByType.ContainsKey(sNamespace)) {
				oCandidates = new List<CustomField>();
				oCandidates.AddRange(oFieldsByType[sNamespace]);
			}

			string sBaseRootNamespace = ConversionContext.RootNamespace;
			if (sBaseRootNamespace.Length > 0) {
				if (ConversionContext.NamespaceDepth == 0)
					sNamespace = sBaseRootNamespace;
				else
					sNamespace = ConversionContext.FirstClassName + "." + sBaseRootNamespace;

				if (oFieldsByType.ContainsKey(sNamespace)) {
					if (oCandidates == null)
						oCandidates = new List<CustomField>();

					if (oCandidates.Count == 0)
						bPossiblyInheritedMemberFromBaseObject = true;

					oCandidates.AddRange(oFieldsByType[sNamespace]);
				}
			}

			if (oCandidates != null) {
				for (int i = 0; i < oCandidates.Count; i++) {
					if (bIndexed == false || oCandidates[i].TypeDescriptor.IsObject) {
						if (bInherited == false || oCandidates[i].TypeDescriptor.IsArray || oCandidates[i].TypeDescriptor.IsPrimitive || oCandidates[i].TypeDescriptor.IsObject) {
							bool bNameMatches = oCandidates[i].Name.NameEquals(sMemberName);
							if (!bNameMatches) {
								bNameMatches = oCandidates[i].IsAttribute && AttributeNames.WithoutSuffix(oCandidates[i].Name) == sMemberName;
							}

							if (bNameMatches) {
								if (!bPossiblyInheritedMemberFromBaseObject || oCandidates[i].IsShared) {
									// Shared or constant fields behind a qualifier need the
									// current type or base-root name; instance fields match
									// directly.
									if (oCandidates[i].IsShared || oCandidates[i].IsConstant) {
										if (sQualifier.Length > 0) {
											if (IsCurrentNamespace(sQualifier) || IsBaseRootNamespace(sQualifier)) {
												_fieldLookupCache.Add(vOriginalSourceCode, new FieldLookupResult(oCandidates[i], bIndexed, bInherited));
												return oCandidates[i];
											}
										}
										else {
											_fieldLookupCache.Add(vOriginalSourceCode, new FieldLookupResult(oCandidates[i], bIndexed, bInherited));
											return oCandidates[i];
										}
									}
									else {
										_fieldLookupCache.Add(vOriginalSourceCode, new FieldLookupResult(oCandidates[i], bIndexed, bInherited));
										return oCandidates[i];
									}
								}
							}
						}
					}
				}
			}
		}
		else if (bConvertedMethodName && oFieldIndex != null && oFieldIndex.Count > 0) {
			List<CustomField> oCandidates = null;

			List<CustomField> oFound = oFieldIndex.Find(sMemberName);
			if (oFound != null) {
				oCandidates = new List<CustomField>();
				oCandidates.AddRange(oFound);
			}

			if (oCandidates != null) {
				foreach (CustomField oCandidate in oCandidates) {
					if (bIndexed == false || oCandidate.TypeDescriptor.IsObject) {
						if (bInherited == false || oCandidate.TypeDescriptor.IsArray || oCandidate.TypeDescriptor.IsPrimitive || oCandidate.TypeDescriptor.IsObject) {
							bool bNameMatches = oCandidate.Name.NameEquals(sMemberName);
							if (!bNameMatches) {
								bNameMatches = oCandidate.IsAttribute && AttributeNames.WithoutSuffix(oCandidate.Name) == sMemberName;
							}

							if (bNameMatches) {
								// A shared or constant field matches when the written qualifier
								// matches its declaring type; other fields fall through to the
								// resolved-qualifier test.
								if (oCandidate.IsShared || oCandidate.IsConstant) {
									if (TypeMatcher.IsMatch(sQualifier, oCandidate.DeclaringTypeName)) {
										_fieldLookupCache.Add(vOriginalSourceCode, new FieldLookupResult(oCandidate, bIndexed, bInherited));
										return oCandidate;
									}
								}

								if (vUserClassPrecedingTokenActualNamespaceName == null)
									vUserClassPrecedingTokenActualNamespaceName = TypeMatcher.ResolveQualifier(sQualifier, false);

								if (vUserClassPrecedingTokenActualNamespaceName.Length > 0 && TypeMatcher.IsMatch(vUserClassPrecedingTokenActualNamespaceName, oCandidate.DeclaringTypeName)) {
									_fieldLookupCache.Add(vOriginalSourceCode, new FieldLookupResult(oCandidate, bIndexed, bInherited));
									return oCandidate;
								}
							}
						}
					}
				}
			}
		}

		// Misses found after the candidacy check are not recorded and are searched again next
		// time.
		return null;
	}

	/// <summary>
	/// Lists the type and its registered ancestors in order, each followed by its interfaces, then
	/// continues with referenced types past the last registered ancestor. Example: for C : B where
	/// B's base is only known through TypeCaches, the list is C, C's interfaces, B, B's interfaces,
	/// then that base and its chain. An unregistered starting type goes straight to
	/// AddReferencedBaseTypes with the given name.
	/// </summary>
	internal static List<string> GetBaseAndInterfaceNames(string sTypeName, int iTypeParameterCount) {
		CustomTypeInfo oLastType = null;
		List<string> ydsBaseAndOrInheritedClasses = new List<string>();

		foreach (TypeMatch oMatch in EnumerateTypeHierarchy(sTypeName, iTypeParameterCount)) {
			ydsBaseAndOrInheritedClasses.Add(oMatch.Type.FullName);

			oLastType = oMatch.Type;

			AddInterfaceNames(oMatch.Type.Interfaces, ydsBaseAndOrInheritedClasses);
		}
		// The walk stops at the first base not found in _types, so the last yielded type's base is
		// where the referenced-type lookup picks up.
		if (oLastType == null)
			AddReferencedBaseTypes(sTypeName, iTypeParameterCount, ydsBaseAndOrInheritedClasses);
		else if (oLastType.BaseType != null)
			AddReferencedBaseTypes(oLastType.BaseType.QualifiedName, oLastType.BaseType.TypeParameterCount, ydsBaseAndOrInheritedClasses);

		return ydsBaseAndOrInheritedClasses;
	}

	/// <summary>
	/// Stops at "System.Object". A COM type found in TypeCaches is added and its base chain
	/// followed recursively; a type found only in the custom cache is added without following its
	/// base; an unknown name is added as written.
	/// </summary>
	private static void AddReferencedBaseTypes(string sTypeName, int iTypeParameterCount, List<string> oNames) {
		if (sTypeName == "System.Object")
			return;

		ReferencedType oType = TypeCaches.ComTypes.Find(sTypeName, iTypeParameterCount);

		if (oType != null) {
			oNames.Add(oType.FullName);
			// recurse up the inheritance chain
			if (oType.BaseType != null)
				AddReferencedBaseTypes(oType.BaseType.FullName, oType.BaseType.TypeParameterCount, oNames);
		}
		else {
			oType = TypeCaches.CustomTypes.Find(sTypeName, iTypeParameterCount);

			if (oType != null) {
				oNames.Add(oType.FullName);
				return;
			}
			else {
				oNames.Add(sTypeName);
			}
		}
	}

	/// <summary>
	/// A resolved interface is added under its full name once, then its own interfaces are
	/// expanded; the Contains check also stops the recursion on interfaces already listed. An
	/// unresolved interface is added as written, without a duplicate check.
	/// </summary>
	internal static void AddInterfaceNames(List<TypeReference> oInterfaces, List<string> oNames) {
		if (oInterfaces == null)
			return;

		string sFullName;
		CustomTypeInfo oType;
		foreach (TypeReference oInterface in oInterfaces) {
			oType = FindType(oInterface.Name, oInterface.TypeParameterCount, out sFullName);
			if (oType != null) {
				if (!oNames.Contains(sFullName)) {
					oNames.Add(sFullName);
					AddInterfaceNames(oType.Interfaces, oNames);
				}
			}
			else
				oNames.Add(oInterface.Name);
		}
	}

	/// <summary>
	/// Lazy iterator: nothing runs until the first MoveNext, and _visitedTypes is cleared then. It
	/// begins with the current type name, imports and base classes as scope. Each base is then
	/// resolved in the scope recorded on its reference, meaning its qualification at declaration,
	/// imports and base classes. The walk ends when a name is not registered, TypeMatcher finds no
	/// match, a type has no base, or the base's name and arity were already yielded.
	/// </summary>
	internal static IEnumerable<TypeMatch> EnumerateTypeHierarchy(string sTypeName, int iTypeParameterCount) {
		_visitedTypes.Clear();

		string sNextSimpleClassName = sTypeName.NodeTextAfterLastDotOrDoubleColon();
		string sNextPossiblyQualifiedClassName = sTypeName;
		int iNextTypeParams = iTypeParameterCount;

		string sNextActiveQualificationAtDeclaration = ConversionContext.CurrentTypeName;
		List<string> oNextImportsList = ImportsTracker.CurrentImports;
		List<string> oNextBaseClasses = ConversionContext.CurrentBaseClasses;

		bool bNextClassExists = true;
		while (bNextClassExists) {
			bNextClassExists = false;

			if (_types.ContainsKey(sNextSimpleClassName)) {
				CustomTypeInfo oFoundType = TypeMatcher.FindMatchInScope<CustomTypeInfo>(sNextPossiblyQualifiedClassName, iNextTypeParams, _types[sNextSimpleClassName], sNextActiveQualificationAtDeclaration, oNextImportsList, oNextBaseClasses);
				if (oFoundType != null) {
					yield return new TypeMatch(oFoundType, sNextPossiblyQualifiedClassName, sNextSimpleClassName, sNextActiveQualificationAtDeclaration, oNextImportsList, oNextBaseClasses);

					// Runs only when the consumer asks for the next item, so a caller that stops
					// early leaves this type unrecorded.
					_visitedTypes.Add(sNextSimpleClassName + "-" + iNextTypeParams.ToString());

					if (oFoundType.BaseType != null) {
						sNextSimpleClassName = oFoundType.BaseType.SimpleName;
						iNextTypeParams = oFoundType.BaseType.TypeParameterCount;

						// With A : B and B : A, the walk yields A, then B, then finds "A-0"
						// already visited and stops.
						if (_visitedTypes.Contains(sNextSimpleClassName + "-" + iNextTypeParams.ToString())) // stop if we are recursing
							break;

						bNextClassExists = true;
						sNextPossiblyQualifiedClassName = oFoundType.BaseType.Name;
						sNextActiveQualificationAtDeclaration = oFoundType.BaseType.QualificationAtDeclaration;
						oNextImportsList = oFoundType.BaseType.Imports;
						oNextBaseClasses = oFoundType.BaseType.BaseClasses;
					}
				}
			}
		}
	}

	/// <summary>
	/// For a non-interface current type, copies members of the named type and each registered
	/// ancestor into the current type's tables. It is skipped when the current type's
	/// DefiningMethodName equals the active method definition name. The arity comes from the
	/// type-argument text, with empty text meaning 0 and no substitution.
	/// </summary>
	internal static void InheritBaseMembers(string vSourceCode, string vActiveMethodDefinitionName, string sTypeArguments, Dictionary<string, List<CustomField>> oFieldsByType, MemberNameIndex<CustomField> oFieldIndex, Dictionary<string, List<CustomProperty>> oPropertiesByType, MemberNameIndex<CustomProperty> oPropertyIndex, Dictionary<string, List<CustomMethod>> oMethodsByType, List<CustomMethod> oAddedMethods) {
		CustomTypeInfo oCurrentType = CurrentType;

		if (oCurrentType == null || oCurrentType.Kind == eTypeKind.InterfaceType)
			return;

		if (oCurrentType.DefiningMethodName == vActiveMethodDefinitionName) {
			return;
		}

		string sFirstClassDeclarationWithoutNamespace = ConversionContext.FirstClassName;
		string sRootNamespace = ConversionContext.RootNamespace;

		int iTypeParameterCount;
		List<string> oTypeArguments;
		if (sTypeArguments.Length > 0) {
			iTypeParameterCount = TypeNameHelper.GetTypeParameterCount(sTypeArguments);
			oTypeArguments = TypeNameHelper.GetTypeParameterNames(sTypeArguments);
		} else {
			iTypeParameterCount = 0;
			oTypeArguments = null;
		}

		bool bFromDeclaration = true;

		foreach (TypeMatch oMatch in EnumerateTypeHierarchy(vSourceCode, iTypeParameterCount)) {
			List<string> oTypeParameters;
			// Only the first type yielded, the one named by vSourceCode, gets its declared type
			// parameters paired with the written arguments; substitution is turned off for every
			// ancestor after it.
			if (bFromDeclaration) {
				oTypeParameters = oMatch.Type.TypeParameters;
				bFromDeclaration = false;
			} else {
				oTypeParameters = null;
				oTypeArguments = null;
			}

			CopyInheritedMembers(oMatch.Type.FullName, oTypeParameters, oTypeArguments, oCurrentType.DefiningMethodName, oCurrentType.IsExported, sRootNamespace, sFirstClassDeclarationWithoutNamespace, oFieldsByType, oFieldIndex, oPropertiesByType, oPropertyIndex, oMethodsByType, oAddedMethods);
		}
	}

	/// <summary>
	/// For an interface current type, copies the members of the named interface only, without
	/// walking to its base interfaces and without type substitution. It does nothing when the
	/// interface is not found at the arity taken from the type-argument text.
	/// </summary>
	internal static void InheritInterfaceMembers(string vSourceCode, string vActiveMethodDefinitionName, string sTypeArguments, Dictionary<string, List<CustomField>> oFieldsByType, MemberNameIndex<CustomField> oFieldIndex, Dictionary<string, List<CustomProperty>> oPropertiesByType, MemberNameIndex<CustomProperty> oPropertyIndex, Dictionary<string, List<CustomMethod>> oMethodsByType, List<CustomMethod> oAddedMethods) {
		CustomTypeInfo oCurrentType = CurrentType;

		if (oCurrentType == null || oCurrentType.Kind != eTypeKind.InterfaceType)
			return;

		if (oCurrentType.DefiningMethodName == vActiveMethodDefinitionName) {
			return;
		}

		int iTypeParameterCount = TypeNameHelper.GetTypeParameterCount(sTypeArguments);

		CustomTypeInfo oInterfaceType = FindType(vSourceCode, iTypeParameterCount);
		if (oInterfaceType == null)
			return;

		string sFirstClassDeclarationWithoutNamespace = ConversionContext.FirstClassName;
		string sRootNamespace = ConversionContext.RootNamespace;
		if (sTypeArguments.Length > 0) {
			TypeNameHelper.GetTypeParameterNames(sTypeArguments);
		}

		CopyInheritedMembers(oInterfaceType.FullName, null, null, oCurrentType.DefiningMethodName, oCurrentType.IsExported, sRootNamespace, sFirstClassDeclarationWithoutNamespace, oFieldsByType, oFieldIndex, oPropertiesByType, oPropertyIndex, oMethodsByType, oAddedMethods);
	}

	/// <summary>
	/// Builds a new list from each parameter's Copy and stores it back through ref. A parameter
	/// whose TypeName equals the i-th type parameter gets the i-th argument, parsed and resolved.
	/// Example: with parameters T, U and arguments Integer, String, a parameter typed U becomes
	/// String. Lists of unequal length, or an empty parameter list, leave oParameters untouched.
	/// </summary>
	private static void SubstituteParameterTypes(ref List<CustomParameter> oParameters, List<string> oTypeParameters, List<string> oTypeArguments) {
		if (oParameters == null || oParameters.Count == 0)
			return;

		if (oTypeParameters != null && oTypeArguments != null && oTypeParameters.Count == oTypeArguments.Count) {
			List<CustomParameter> oNewParameters = new List<CustomParameter>();

			for (int n = 0; n < oParameters.Count; n++) {
				CustomParameter oParameter = oParameters[n].Copy;
				oNewParameters.Add(oParameter);

				for (int i = 0; i < oTypeParameters.Count; i++) {
					if (oParameters[n].TypeName == oTypeParameters[i]) {
						string sRetrievalCodeFormat;
						string sTypeName;
						string sClassLibrary;
						oTypeArguments[i].ParseTypeName(out sRetrievalCodeFormat, out sTypeName, out sClassLibrary);

						string vArrayDims;
						// An empty parsed type name gives empty array dimensions.
						if (sTypeName.Length > 0) {
							vArrayDims = TypeNameHelper.NormalizeTypeName(sTypeName);
						}
						else
							vArrayDims = "";

						string vRepresentationOfNullStandsInForRefType = sClassLibrary.NullRepresentation();

						oParameter.SetType(ConverterSettings.ResolveTypeName(sRetrievalCodeFormat), vArrayDims, vRepresentationOfNullStandsInForRefType);
						break;
					}
				}
			}

			oParameters = oNewParameters;
		}
	}

	/// <summary>
	/// When the descriptor's format names a type parameter, the descriptor is replaced by one built
	/// from the matching argument, with a default TypeShape and both flags false. None of the
	/// original descriptor's other settings carry over, and the first matching parameter wins.
	/// </summary>
	private static void SubstituteType(ref CustomTypeDescriptor oType, List<string> oTypeParameters, List<string> oTypeArguments) {
		if (oTypeParameters != null && oTypeArguments != null && oTypeParameters.Count == oTypeArguments.Count) {
			for (int i = 0; i < oTypeParameters.Count; i++) {
				if (oType.RetrievalCodeFormat == oTypeParameters[i]) {
					string sRetrievalCodeFormat;
					string sTypeName;
					string sClassLibrary;
					oTypeArguments[i].ParseTypeName(out sRetrievalCodeFormat, out sTypeName, out sClassLibrary);

					string sResolvedFormat = ConverterSettings.ResolveTypeName(sRetrievalCodeFormat);
					CustomTypeDescriptor.NormalizeTypeParts(ref sTypeName, ref sClassLibrary);

					oType = new CustomTypeDescriptor(sResolvedFormat, sTypeName, sClassLibrary, false, new TypeShape(), false);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Copies the methods, fields and properties held under sTypeName into the tables for the
	/// current type name. In each category base-member entries are copied before ordinary ones; for
	/// methods and fields the IsBaseMember test comes before the private test, so private base
	/// members are copied too. Fields and properties are tagged with the defining method,
	/// container, export flag and source type, and their types are substituted; methods get only
	/// the declaring type name. Non-base methods are also added to oAddedMethods, and non-base
	/// fields and properties to the name indexes.
	/// </summary>
	private static void CopyInheritedMembers(string sTypeName, List<string> oTypeParameters, List<string> oTypeArguments, string sDefiningMethodName, bool vActiveMethodDefinitionPerformsClassExport, string sRootNamespace, string sContainerName, Dictionary<string, List<CustomField>> oFieldsByType, MemberNameIndex<CustomField> oFieldIndex, Dictionary<string, List<CustomProperty>> oPropertiesByType, MemberNameIndex<CustomProperty> oPropertyIndex, Dictionary<string, List<CustomMethod>> oMethodsByType, List<CustomMethod> oAddedMethods) {
		// The source type must exist with as many type parameters as were supplied. With no
		// parameters (no substitution), a type of any arity qualifies.
		int iCandidateClassArgCount = (oTypeParameters == null ? -1 : oTypeParameters.Count);
		if (TypeExists(sTypeName, iCandidateClassArgCount) == false)
			return;

		string vISubclassNamespacesAndName = ConversionContext.CurrentTypeName;
		// Joins container, root namespace and defining method with dots, omitting empty parts:
		// "Outer", "Base" and "Make" give "Outer.Base.Make", and only "Make" gives "Make".
		string sDeclaringTypeName = (sContainerName.Length > 0 ? sContainerName + "." : "") + (sRootNamespace.Length > 0 ? sRootNamespace + "." : "") + sDefiningMethodName;

		List<CustomMethod> oMethods = null;
		List<CustomMethod> oBaseMethods = null;

		List<CustomMethod> oSourceMethods = null;
		if (oMethodsByType.ContainsKey(sTypeName))
			oSourceMethods = oMethodsByType[sTypeName];

		if (oSourceMethods != null) {
			foreach (CustomMethod oMethod in oSourceMethods) {
				if (oMethod.IsBaseMember) {
					if (oBaseMethods == null) {
						oBaseMethods = new List<CustomMethod>();
					}

					oBaseMethods.Add(oMethod);
				}
				else if (!oMethod.IsPrivate) {
					if (oMethods == null) {
						oMethods = new List<CustomMethod>();
					}

					oMethods.Add(oMethod);
				}
			}
		}

		if (oBaseMethods != null) {
			foreach (CustomMethod oMethod in oBaseMethods) {
				CustomMethod oCopy = oMethod.Copy;
				oCopy.DeclaringTypeName = sDeclaringTypeName;
				if (oMethodsByType.ContainsKey(vISubclassNamespacesAndName) == false) {
					oMethodsByType.Add(vISubclassNamespacesAndName, new List<CustomMethod>());
				}
				// A copy already present in the target list by Contains is not added again.
				if (!oMethodsByType[vISubclassNamespacesAndName].Contains(oCopy))
					oMethodsByType[vISubclassNamespacesAndName].Add(oCopy);
			}
		}

		if (oMethods != null) {
			foreach (CustomMethod oMethod in oMethods) {
				CustomMethod oCopy = oMethod.Copy;
				oCopy.DeclaringTypeName = sDeclaringTypeName;
				if (oMethodsByType.ContainsKey(vISubclassNamespacesAndName) == false) {
					oMethodsByType.Add(vISubclassNamespacesAndName, new List<CustomMethod>());
				}
				if (!oMethodsByType[vISubclassNamespacesAndName].Contains(oCopy))
					oMethodsByType[vISubclassNamespacesAndName].Add(oCopy);

				// Every non-base method copy is reported through oAddedMethods, even when the
				// Contains check kept it out of the table.
				oAddedMethods.Add(oCopy);
			}
		}

		List<CustomField> oFields = null;
		List<CustomField> oBaseFields = null;

		List<CustomField> oSourceFields = null;
		if (oFieldsByType.ContainsKey(sTypeName))
			oSourceFields = oFieldsByType[sTypeName];

		if (oSourceFields != null) {
			foreach (CustomField oField in oSourceFields) {
				if (oField.IsBaseMember) {
					if (oBaseFields == null) {
						oBaseFields = new List<CustomField>();
					}

					oBaseFields.Add(oField);
				}
				else if (!oField.IsPrivate) {
					if (oFields == null) {
						oFields = new List<CustomField>();
					}

					oFields.Add(oField);
				}
			}
		}

		if (oBaseFields != null) {
			foreach (CustomField oField in oBaseFields) {
				CustomField oCopy = oField.Copy;
				oCopy.DefiningMethodName = sDefiningMethodName;
				oCopy.ContainerName = sContainerName;
				oCopy.DeclaringTypeName = sDeclaringTypeName;

				oCopy.PerformsClassExport = vActiveMethodDefinitionPerformsClassExport;
				// Appends the source type to the marker, so an empty marker copied from Ns.Base
				// becomes ";Ns.Base".
				oCopy.ProcessedMarker = oCopy.ProcessedMarker + ";" + sTypeName;

				SubstituteType(ref oCopy.TypeDescriptor, oTypeParameters, oTypeArguments);

				if (oFieldsByType.ContainsKey(vISubclassNamespacesAndName) == false) {
					oFieldsByType.Add(vISubclassNamespacesAndName, new List<CustomField>());
				}

				if (!oFieldsByType[vISubclassNamespacesAndName].Contains(oCopy))
					oFieldsByType[vISubclassNamespacesAndName].Add(oCopy);
			}
		}

		if (oFields != null) {
			foreach (CustomField oField in oFields) {
				CustomField oCopy = oField.Copy;
				oCopy.DefiningMethodName = sDefiningMethodName;
				oCopy.ContainerName = sContainerName;
				oCopy.DeclaringTypeName = sDeclaringTypeName;

				oCopy.PerformsClassExport = vActiveMethodDefinitionPerformsClassExport;
				oCopy.ProcessedMarker = oCopy.ProcessedMarker + ";" + sTypeName;

				SubstituteType(ref oCopy.TypeDescriptor, oTypeParameters, oTypeArguments);

				if (oFieldsByType.ContainsKey(vISubclassNamespacesAndName) == false) {
					oFieldsByType.Add(vISubclassNamespacesAndName, new List<CustomField>());
				}
				if (!oFieldsByType[vISubclassNamespacesAndName].Contains(oCopy))
					oFieldsByType[vISubclassNamespacesAndName].Add(oCopy);

				// Only non-base fields enter the cross-type index, so base fields are reachable
				// only through the per-type tables.
				oFieldIndex.Add(oCopy, oCopy.Name);
			}
		}

		{
			List<CustomProperty> oProperties = null, oBaseProperties = null;

			List<CustomProperty> oSourceProperties = null;
			if (oPropertiesByType.ContainsKey(sTypeName))
				oSourceProperties = oPropertiesByType[sTypeName];

			if (oSourceProperties != null) {
				foreach (CustomProperty oProperty in oSourceProperties) {
					if (oProperty.IsEvent == false && oProperty.IsPrivate == false) {
						// Checks the target table before copying, comparing name (with ==),
						// parameter count and shared flag. Because InheritBaseMembers walks from
						// the derived type upward, a property copied from a nearer type keeps its
						// place over a same-shaped one further up.
						if (oPropertiesByType.ContainsKey(vISubclassNamespacesAndName)) {
							// Avoid duplicate names
							bool bMatch = false;
							foreach (CustomProperty oExisting in oPropertiesByType[vISubclassNamespacesAndName]) {
								if (oExisting.ParameterCount == oProperty.ParameterCount && oExisting.IsShared == oProperty.IsShared && oExisting.Name == oProperty.Name) {
									bMatch = true;
									break;
								}
							}
							if (bMatch)
								continue;
						}

						if (oProperty.IsBaseMember) {
							if (oBaseProperties == null) {
								oBaseProperties = new List<CustomProperty>();
							}

							oBaseProperties.Add(oProperty);
						}
						else {
							if (oProperties == null) {
								oProperties = new List<CustomProperty>();
							}

							oProperties.Add(oProperty);
						}
					}
				}
			}

			if (oBaseProperties != null) {
				foreach (CustomProperty oProperty in oBaseProperties) {
					CustomProperty oCopy = oProperty.Copy;
					oCopy.DefiningMethodName = sDefiningMethodName;
					oCopy.ContainerName = sContainerName;
					oCopy.DeclaringTypeName = sDeclaringTypeName;

					oCopy.PerformsClassExport = vActiveMethodDefinitionPerformsClassExport;
					oCopy.ProcessedMarker = oCopy.ProcessedMarker + ";" + sTypeName;

					// Properties may have no descriptor, so substitution runs only when one
					// exists, while parameter types are substituted in every case.
					if (oCopy.TypeDescriptor != null) {
						SubstituteType(ref oCopy.TypeDescriptor, oTypeParameters, oTypeArguments);
					}

					SubstituteParameterTypes(ref oCopy.Parameters, oTypeParameters, oTypeArguments);

					if (oPropertiesByType.ContainsKey(vISubclassNamespacesAndName) == false) {
						oPropertiesByType.Add(vISubclassNamespacesAndName, new List<CustomProperty>());
					}

					if (!oPropertiesByType[vISubclassNamespacesAndName].Contains(oCopy))
						oPropertiesByType[vISubclassNamespacesAndName].Add(oCopy);
				}
			}

			if (oProperties != null) {
				foreach (CustomProperty oProperty in oProperties) {
					CustomProperty oCopy = oProperty.Copy;
					oCopy.DefiningMethodName = sDefiningMethodName;
					oCopy.ContainerName = sContainerName;
					oCopy.DeclaringTypeName = sDeclaringTypeName;

					oCopy.PerformsClassExport = vActiveMethodDefinitionPerformsClassExport;
					oCopy.ProcessedMarker = oCopy.ProcessedMarker + ";" + sTypeName;

					if (oCopy.TypeDescriptor != null) {
						SubstituteType(ref oCopy.TypeDescriptor, oTypeParameters, oTypeArguments);
					}

					SubstituteParameterTypes(ref oCopy.Parameters, oTypeParameters, oTypeArguments);

					if (oPropertiesByType.ContainsKey(vISubclassNamespacesAndName) == false) {
						oPropertiesByType.Add(vISubclassNamespacesAndName, new List<CustomProperty>());
					}

					if (!oPropertiesByType[vISubclassNamespacesAndName].Contains(oCopy))
						oPropertiesByType[vISubclassNamespacesAndName].Add(oCopy);

					// Only non-base property copies enter the cross-type index, matching the field
					// handling above.
					oPropertyIndex.Add(oCopy, oCopy.Name);
				}
			}
		}
	}
}
