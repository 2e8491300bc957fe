/*
 * Records the declared types of the code being converted and answers questions about them: lookup
 * by name and type parameter count, interface and base-class walks, and hierarchy lists. It also
 * resolves member expressions to definitions, kinds and types, using function and variable tables
 * that callers pass in, keyed by class and by name. It copies base-type and interface members into
 * the current type's tables. The current type comes from PreprocessDirectiveStack, so answers
 * depend on where parsing stands. Static caches keyed only by text keep earlier answers until the
 * Clear methods run, and CachingDisabled affects only the class function and variable caches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

internal static class TypeMembers
{
	/// <summary>
	/// Empties only the type registry. The member and lookup caches keep their entries until
	/// ClearMemberCaches and ClearLookupCaches run, so a full reset calls all three.
	/// </summary>
	internal static void ClearTypes()
	{
		typeDefinitions.Clear();
	}
	/// <summary>
	/// Empties the caches of FindClassFunction and FindClassVariable. Their keys are the name text
	/// alone, while the answers depend on the current class nesting and on the tables passed in, so
	/// a cached hit or miss holds only while those stay the same.
	/// </summary>
	internal static void ClearMemberCaches()
	{
		functionCache.Clear();
		variableCache.Clear();
	}
	/// <summary>
	/// Empties the caches of FindFunction and TryGetCachedExpressionType, which are likewise keyed
	/// by expression text alone. Unlike the member caches, these fill even while CachingDisabled is
	/// set.
	/// </summary>
	internal static void ClearLookupCaches()
	{
		functionLookupCache.Clear();
		expressionTypeCache.Clear();
	}

	/// <summary>
	/// Keyed by simple (unqualified) name. Each list holds every declared type sharing that simple
	/// name, such as the same name in different namespaces or with different type parameter counts.
	/// </summary>
	/// <summary>
	/// Set while members are still being recorded, so lookups must not keep their answers.
	/// </summary>
	internal static bool CachingDisabled;
	/// <summary>
	/// Filled only by AddTypeDefinition and emptied by ClearTypes. Name lookups first take the list
	/// under the last member name of the requested name, then pick within it by full name and type
	/// parameter count.
	/// </summary>
	private static Dictionary<string, List<TypeDefinition>> typeDefinitions = new Dictionary<string, List<TypeDefinition>>();
	/// <summary>
	/// The simple names of the declared types; the snippet pane colours them as types.
	/// </summary>
	internal static Dictionary<string, List<TypeDefinition>>.KeyCollection TypeNames
	{
		// Exposes the live key collection of the registry, so it reflects later AddTypeDefinition
		// and ClearTypes calls. Enumerating it while types are being added throws.
		get { return typeDefinitions.Keys; }
	}
	/// <summary>
	/// True when any of Namespace, Class, Structure, Enum or Interface occurs as an unqualified
	/// word. The flag passed with each search is true only for VB source. ReplaceNames and
	/// RestoreNames leave a VB snippet containing any of these words unchanged.
	/// </summary>
	private static bool ContainsVBTypeKeyword(string code)
	{
		bool bIsVB = App.SourceLanguage == CodeLanguage.VBCode;
		return StringFunctions.IndexOfUnqualifiedWord(code, "Namespace", 0, false, bIsVB, false) > -1 || StringFunctions.IndexOfUnqualifiedWord(code, "Class", 0, false, bIsVB, false) > -1 || StringFunctions.IndexOfUnqualifiedWord(code, "Structure", 0, false, bIsVB, false) > -1 || StringFunctions.IndexOfUnqualifiedWord(code, "Enum", 0, false, bIsVB, false) > -1 || StringFunctions.IndexOfUnqualifiedWord(code, "Interface", 0, false, bIsVB, false) > -1;
	}
	/// <summary>
	/// Renames words in a snippet by the map, from key to value, and the target language picks the
	/// keyword checks. A VB target skips any snippet with a VB type keyword, and other targets skip
	/// a snippet containing enum (or namespace, for C#). When a class, interface or (C# only)
	/// struct keyword is found, only the text after the declared type's name is rewritten, so that
	/// name and everything before it stay as written. Otherwise every occurrence in the snippet is
	/// replaced.
	/// </summary>
	internal static void ReplaceNames(ref string code, Dictionary<string, string> replacements)
	{
		// An empty map leaves the code untouched and skips the keyword searches.
		if (replacements.Count == 0)
		{
			return;
		}

		if (App.TargetLanguage == CodeLanguage.VBCode)
		{
			if (ContainsVBTypeKeyword(code))
			{
				return;
			}
		}
		else
		{
			// For a non-VB target, namespace stops the rewrite only when the target is C#, while
			// enum stops it for every non-VB target.
			if (App.TargetLanguage == CodeLanguage.CSharpCode && StringFunctions.IndexOfUnqualifiedWord(code, "namespace", 0, false, true, false) > -1)
			{
				return;
			}
			if (StringFunctions.IndexOfUnqualifiedWord(code, "enum", 0, false, true, false) > -1)
			{
				return;
			}

			// class is looked for first, then interface, then struct, so a snippet with both class
			// and struct is split at the class keyword.
			string sType = "";
			int iTypeIndex = StringFunctions.IndexOfUnqualifiedWord(code, "class", 0, false, true, false);
			if (iTypeIndex > -1)
			{
				sType = "class";
			}
			else
			{
				iTypeIndex = StringFunctions.IndexOfUnqualifiedWord(code, "interface", 0, false, true, false);
				if (iTypeIndex > -1)
				{
					sType = "interface";
				}
				else if (App.TargetLanguage == CodeLanguage.CSharpCode)
				{
					iTypeIndex = StringFunctions.IndexOfUnqualifiedWord(code, "struct", 0, false, true, false);
					if (iTypeIndex > -1)
					{
						sType = "struct";
					}
				}
			}

			if (iTypeIndex > -1)
			{
				// Worked example: for "class Foo : Bar { Bar b; }" with the map Bar to Baz, the
				// keyword is at 0 and index is 5. The first identifier found is Foo, at 6, so end
				// is 9. Only " : Bar { Bar b; }" is rewritten, giving "class Foo : Baz { Baz b;
				// }". A map entry for Foo would leave the declared name alone.
				int index = iTypeIndex + sType.Length;
				if (index < code.Length)
				{
					string sSubsequentName = StringFunctions.FirstIdentifier(code.Substring(index));
					if (sSubsequentName.Length > 0)
					{
						// Searching from just after the keyword finds the identifier
						// FirstIdentifier returned, not an earlier use of the same text.
						int nameLoc = Extensions.IndexOfOrdinal(code, sSubsequentName, index);
						int end = nameLoc + sSubsequentName.Length;
						// When the name ends the snippet, nothing follows it and the code is
						// returned unchanged.
						if (end < code.Length)
						{
							string sBeforeName = code.Substring(0, end);
							string sAfterName = code.Substring(end);
							foreach (string key in replacements.Keys)
							{
								StringFunctions.ReplaceWord(ref sAfterName, key, replacements[key], true, false, true);
							}
							code = sBeforeName + sAfterName;
						}
					}
				}
				// Returns even when no rewrite happened, so a snippet holding a type keyword never
				// reaches the whole-text replacement below.
				return;
			}
		}

		// No type keyword was found, so every whole-word occurrence of each key is replaced in the
		// map's enumeration order. A value that equals a later key can therefore be replaced
		// again.
		foreach (string key in replacements.Keys)
		{
			StringFunctions.ReplaceWord(ref code, key, replacements[key], true, false, true);
		}
	}

	/// <summary>
	/// Reverses ReplaceNames by turning values back into keys, and uses the source language instead
	/// of the target for the keyword checks. The split at the declared name works the same way. In
	/// the whole-text path, entries whose value contains Microsoft.VisualBasic (in any case) are
	/// skipped, and every other value is tried in two forms.
	/// </summary>
	internal static void RestoreNames(ref string code, Dictionary<string, string> replacements)
	{
		if (replacements.Count == 0)
		{
			return;
		}

		if (App.SourceLanguage == CodeLanguage.VBCode)
		{
			if (ContainsVBTypeKeyword(code))
			{
				return;
			}
		}
		else
		{
			if (App.SourceLanguage == CodeLanguage.CSharpCode && StringFunctions.IndexOfUnqualifiedWord(code, "namespace", 0, false, true, false) > -1)
			{
				return;
			}
			if (StringFunctions.IndexOfUnqualifiedWord(code, "enum", 0, false, true, false) > -1)
			{
				return;
			}

			string sType = "";
			int iTypeIndex = StringFunctions.IndexOfUnqualifiedWord(code, "class", 0, false, true, false);
			if (iTypeIndex > -1)
			{
				sType = "class";
			}
			else
			{
				iTypeIndex = StringFunctions.IndexOfUnqualifiedWord(code, "interface", 0, false, true, false);
				if (iTypeIndex > -1)
				{
					sType = "interface";
				}
				else if (App.SourceLanguage == CodeLanguage.CSharpCode)
				{
					iTypeIndex = StringFunctions.IndexOfUnqualifiedWord(code, "struct", 0, false, true, false);
					if (iTypeIndex > -1)
					{
						sType = "struct";
					}
				}
			}

			if (iTypeIndex > -1)
			{
				int index = iTypeIndex + sType.Length;
				if (index < code.Length)
				{
					string sSubsequentName = StringFunctions.FirstIdentifier(code.Substring(index));
					if (sSubsequentName.Length > 0)
					{
						int nameLoc = Extensions.IndexOfOrdinal(code, sSubsequentName, index);
						int end = nameLoc + sSubsequentName.Length;
						if (end < code.Length)
						{
							string sBeforeName = code.Substring(0, end);
							string sAfterName = code.Substring(end);
							foreach (string key in replacements.Keys)
							{
								// The arguments are the other way round from ReplaceNames: each
								// value found after the declared name is turned back into its key.
								StringFunctions.ReplaceWord(ref sAfterName, replacements[key], key, true, false, true);
							}
							code = sBeforeName + sAfterName;
						}
					}
				}
				return;
			}
		}

		foreach (string key in replacements.Keys)
		{
			// Values naming the VB runtime namespace are left as they are in the code and not
			// turned back into keys.
			if (Extensions.IndexOfIgnoreCase(replacements[key], "Microsoft.VisualBasic") == -1)
			{
				string value = replacements[key];
				// The value is first matched as ConvertGenericTypeArguments rewrites its type
				// arguments, then with the type arguments removed. So "List(Of T)" is also
				// restored where the code has the bare "List".
				LineFixups.ConvertGenericTypeArguments(ref value);
				StringFunctions.ReplaceWord(ref code, value, key, true, false, true);
				value = RemoveGenericArguments(value);
				StringFunctions.ReplaceWord(ref code, value, key, true, false, true);
			}
		}
	}
	/// <summary>
	/// Finds the registered type being parsed now. It takes the list under the last member name of
	/// the current nesting and looks for an entry whose full Name equals the whole nesting text and
	/// whose type parameter count equals the current generic parameter count. The result is null
	/// when no types are registered, at top level (empty nesting), or when nothing matches exactly.
	/// For example, nesting "N.Widget" inside a one-parameter type needs Name "N.Widget" with count
	/// 1.
	/// </summary>
	internal static TypeDefinition CurrentTypeDefinition
	{
		get
		{
			if (typeDefinitions.Count == 0)
			{
				return null;
			}
			string currentClass = PreprocessDirectiveStack.TypeAndNamespaceNesting;
			if (currentClass.Length == 0)
			{
				return null;
			}
			List<TypeDefinition> types;
			if (typeDefinitions.TryGetValue(GlobalMembers.GetLastMemberName(currentClass), out types))
			{
				// nParserCharLoc holds the generic parameter count of the type being parsed, so
				// Widget and Widget(Of T) under the same key stay apart.
				int nParserCharLoc = PreprocessDirectiveStack.GenericTypeParametersCount;
				foreach (TypeDefinition type in types)
				{
					if (type.TypeParameterCount == nParserCharLoc && type.Name == currentClass)
					{
						return type;
					}
				}
			}
			return null;
		}
	}
	/// <summary>
	/// Appends to the list under the given simple name, creating the list on first use. Nothing
	/// checks for repeats, so a definition added twice appears twice, and the exact-name searches
	/// in this class return the first match in insertion order.
	/// </summary>
	internal static void AddTypeDefinition(string simpleName, TypeDefinition typeDefinition)
	{
		List<TypeDefinition> types;
		if (typeDefinitions.TryGetValue(simpleName, out types))
		{
			types.Add(typeDefinition);
		}
		else
		{
			typeDefinitions.Add(simpleName, new List<TypeDefinition> { typeDefinition });
		}
	}
	/// <summary>
	/// Rewrites occurrences of registered type names to their registered casing. For each simple
	/// name, an in-code occurrence whose text differs from the key is checked in two ways. The
	/// occurrence, plus any dotted qualifier before it, must match a registered type's Name through
	/// TypeNamesMatch, and its start must not lie inside quotes. Example: if the search for Widget
	/// finds "widget" in "dim w as widget", the result is "dim w as Widget". Only the simple-name
	/// part is re-cased, and a qualifier keeps its spelling.
	/// </summary>
	internal static void FixTypeNameCasing(ref string code)
	{
		foreach (string sTypeName in typeDefinitions.Keys)
		{
			int index = -1;
			string sPotentialTypeName;
			// The search restarts one past each hit, and a replacement writes text of the same
			// length, so positions already found stay valid.
			while ((index = StringFunctions.IndexOfInCode(code, sTypeName, index + 1, false, false, false)) > -1)
			{
				sPotentialTypeName = code.Substring(index, sTypeName.Length);
				if (sTypeName != sPotentialTypeName)
				{
					string sQualifier, sQualifiedName;
					int start;
					if (IdentifierHelper.IsPrecededByDot(code, index))
					{
						sQualifier = IdentifierHelper.GetTrailingQualifiedIdentifier(code.Substring(0, index - 1));
						sQualifiedName = sQualifier + "." + sTypeName;
						// start is where the qualifier begins, so the quote test looks at the
						// start of the whole qualified name.
						start = Extensions.LastIndexOfOrdinal(code, sQualifier, index);
					}
					else
					{
						sQualifier = "";
						sQualifiedName = sTypeName;
						start = index;
					}

					foreach (TypeDefinition type in typeDefinitions[sTypeName])
					{
						if (TypeInference.TypeNamesMatch(sQualifiedName, type.Name) && !StringFunctions.IsInsideQuotes(code, start))
						{
							// If several registered types match, this writes the same text more
							// than once, which leaves the code the same as a single write would.
							StringFunctions.ReplaceAt(ref code, index, sTypeName.Length, sTypeName);
						}
					}
				}
			}
		}
	}
	internal static TypeDefinition FindTypeDefinition(string typeName, int typeParameterCount)
	{
		string sBaseName;
		return FindTypeDefinition(typeName, typeParameterCount, out sBaseName);
	}
	/// <summary>
	/// Narrows to the list under the last member name of typeName, then lets TypeInference.FindType
	/// choose within it by full name and typeParameterCount. foundName is the chosen definition's
	/// Name, or "" when nothing is found, including when the registry is empty.
	/// </summary>
	internal static TypeDefinition FindTypeDefinition(string typeName, int typeParameterCount, out string foundName)
	{
		if (typeDefinitions.Count == 0)
		{
			foundName = "";
			return null;
		}
		string simpleName = GlobalMembers.GetLastMemberName(typeName);
		List<TypeDefinition> types;
		if (typeDefinitions.TryGetValue(simpleName, out types))
		{
			TypeDefinition t = TypeInference.FindType<TypeDefinition>(typeName, typeParameterCount, types);
			if (t != null)
			{
				foundName = t.Name;
				return t;
			}
		}
		foundName = "";
		return null;
	}
	internal static TypeDefinition FindExactTypeDefinition(string name)
	{
		return FindExactTypeDefinition(name, -1);
	}
	/// <summary>
	/// Unlike FindTypeDefinition, this needs ordinal equality of the whole Name. A
	/// typeParameterCount of -1 accepts any arity; any other value must equal the count. The first
	/// match in insertion order is returned. For example, with two entries named "N.Box" of counts
	/// 0 and 1, -1 gives the count-0 one if it was added first.
	/// </summary>
	internal static TypeDefinition FindExactTypeDefinition(string name, int typeParameterCount)
	{
		if (typeDefinitions.Count == 0)
		{
			return null;
		}
		string simpleName = GlobalMembers.GetLastMemberName(name);
		List<TypeDefinition> types;
		if (typeDefinitions.TryGetValue(simpleName, out types))
		{
			foreach (TypeDefinition type in types)
			{
				if (typeParameterCount == -1 || type.TypeParameterCount == typeParameterCount)
				{
					if (type.Name == name)
					{
						return type;
					}
				}
			}
		}
		return null;
	}
	/// <summary>
	/// These overloads wrap FindTypeDefinition. The ones without a count pass -1 and leave the
	/// arity rule to TypeInference.FindType.
	/// </summary>
	internal static bool TypeExists(string typeName)
	{
		TypeDefinition t = FindTypeDefinition(typeName, -1);
		return !(t == null);
	}
	internal static bool TypeExists(string typeName, out TypeDefinition typeDefinition)
	{
		typeDefinition = FindTypeDefinition(typeName, -1);
		return !(typeDefinition == null);
	}
	internal static bool TypeExists(string typeName, int typeParameterCount)
	{
		TypeDefinition t = FindTypeDefinition(typeName, typeParameterCount);
		return !(t == null);
	}

	internal static bool TypeExists(string typeName, int typeParameterCount, out TypeDefinition typeDefinition)
	{
		typeDefinition = FindTypeDefinition(typeName, typeParameterCount);
		return !(typeDefinition == null);
	}
	/// <summary>
	/// Null when no definition is found. A found definition's Interfaces may itself be null, which
	/// ImplementsType and CollectInterfaces check for.
	/// </summary>
	internal static List<TypeReference> GetInterfaces(string typeName, int typeParameterCount)
	{
		TypeDefinition t = FindTypeDefinition(typeName, typeParameterCount);
		if (t != null)
		{
			return t.Interfaces;
		}
		return null;
	}
	/// <summary>
	/// Searches recursively. A direct interface matches through TypeNamesMatch against its
	/// QualifiedName; failing that, each interface's own interfaces are searched, then the base
	/// class chain. A name exactly equal to typeName gives false. Example: class C implements I1,
	/// and interface I1 inherits I2. Asking for I2 on C misses at I1, recurses into I1 and matches
	/// I2 there.
	/// </summary>
	internal static bool ImplementsType(string typeName, int typeParameterCount, string interfaceName)
	{
		if (typeName == interfaceName)
		{
			return false;
		}

		TypeDefinition t = FindTypeDefinition(typeName, typeParameterCount);
		if (t != null)
		{
			if (t.Interfaces != null)
			{
				foreach (TypeReference implemented in t.Interfaces)
				{
					if (TypeInference.TypeNamesMatch(interfaceName, implemented.QualifiedName))
					{
						return true;
					}
					// Skips recursion into an interface reference that names the type being
					// searched, which would ask the same question again.
					if ((implemented.Name != typeName) && ImplementsType(implemented.Name, implemented.TypeParameterCount, interfaceName))
					{
						return true;
					}
				}
			}
			if ((t.BaseClass != null) && ImplementsType(t.BaseClass.Name, t.BaseClass.TypeParameterCount, interfaceName))
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Adds every interface reachable from the type, through inherited interfaces and base classes,
	/// into the caller's set. Results accumulate across calls, and repeats are kept out only as far
	/// as the set's equality for TypeReference allows.
	/// </summary>
	internal static void CollectInterfaces(string typeName, int typeParameterCount, HashSet<TypeReference> interfaces)
	{
		TypeDefinition t = FindTypeDefinition(typeName, typeParameterCount);
		if (t != null)
		{
			if (t.Interfaces != null)
			{
				foreach (TypeReference implemented in t.Interfaces)
				{
					interfaces.Add(implemented);
					if (implemented.Name != typeName)
					{
						CollectInterfaces(implemented.Name, implemented.TypeParameterCount, interfaces);
					}
				}
			}
			if (t.BaseClass != null)
			{
				CollectInterfaces(t.BaseClass.Name, t.BaseClass.TypeParameterCount, interfaces);
			}
		}
	}
	/// <summary>
	/// Walks the base class chain while the module flags line up. At every step the type's IsModule
	/// must equal isModule and its base's IsModule must equal baseIsModule, with the base's own
	/// flag passed on as isModule. The base name may match with TypeNamesMatch in either argument
	/// order. Example: A inherits B and B inherits C. Asking whether A inherits C misses at B,
	/// recurses with B and matches C. Equal names give false.
	/// </summary>
	internal static bool InheritsFrom(string typeName, int typeParameterCount, bool isModule, string baseTypeName, bool baseIsModule)
	{
		if (typeName == baseTypeName)
		{
			return false;
		}

		TypeDefinition t = FindTypeDefinition(typeName, typeParameterCount);
		if ((t != null) && (t.BaseClass != null) && (t.IsModule == isModule && t.BaseClass.IsModule == baseIsModule))
		{
			if (TypeInference.TypeNamesMatch(baseTypeName, t.BaseClass.QualifiedName) || TypeInference.TypeNamesMatch(t.BaseClass.QualifiedName, baseTypeName))
			{
				return true;
			}
			if (t.BaseClass.Name != typeName)
			{
				return InheritsFrom(t.BaseClass.Name, t.BaseClass.TypeParameterCount, t.BaseClass.IsModule, baseTypeName, baseIsModule);
			}
		}
		return false;
	}

	internal static TypeReference GetBaseClass(string typeName, int typeParameterCount)
	{
		TypeDefinition t = FindTypeDefinition(typeName, typeParameterCount);
		if (t != null)
		{
			return t.BaseClass;
		}
		return null;
	}
	/// <summary>
	/// Looks up a member's type text, then a field's. It returns "" for names starting with System.
	/// and for names that neither lookup knows.
	/// </summary>
	internal static string GetExpressionType(string expression)
	{
		if (IsSystemName(expression))
		{
			return "";
		}

		string sResult = GlobalVars.LookupMemberText(expression);
		if (sResult.Length > 0)
		{
			return sResult;
		}

		sResult = GlobalVars.GetFieldText(expression);
		if (sResult.Length > 0)
		{
			return sResult;
		}

		return "";
	}
	/// <summary>
	/// Holds names found to start with System. followed by more text. None of the Clear methods
	/// empties it, and the test below depends only on the expression text.
	/// </summary>
	private static HashSet<string> systemNames = new HashSet<string>();
	private static bool IsSystemName(string expression)
	{
		if (systemNames.Contains(expression))
		{
			return true;
		}
		// Example: "System.IO.File" has a dot, is longer than the 7 characters of "System." and
		// starts with it, so it is recorded and gives true. "System." itself is not longer, and
		// "SystemX" lacks the prefix, so both give false and are not recorded.
		if (expression.IndexOf('.') > -1 && expression.Length > "System.".Length && Extensions.StartsWithOrdinal(expression, "System."))
		{
			systemNames.Add(expression);
			return true;
		}
		return false;
	}
	/// <summary>
	/// A null value marks a System name. Lookups that fail for other names are not stored, so they
	/// are retried on each call.
	/// </summary>
	private static Dictionary<string, ExpressionTypeParts> expressionTypeCache = new Dictionary<string, ExpressionTypeParts>();
	/// <summary>
	/// Note the out mapping: arrayInfo receives the cached generic part and
	/// unplacedArraySizeSpecifier the array part. On a miss it tries GlobalVars' member types, then
	/// field types, and stores whichever succeeds.
	/// </summary>
	internal static bool TryGetCachedExpressionType(string expression, out string typeName, out string arrayInfo, out string unplacedArraySizeSpecifier)
	{
		ExpressionTypeParts t;
		if (expressionTypeCache.TryGetValue(expression, out t))
		{
			if (t == null)
			{
				typeName = "";
				arrayInfo = "";
				unplacedArraySizeSpecifier = "";
				return false;
			}

			typeName = t.TypeName;
			arrayInfo = t.GenericPart;
			unplacedArraySizeSpecifier = t.ArrayPart;
			return true;
		}
		else
		{
			if (IsSystemName(expression))
			{
				typeName = "";
				arrayInfo = "";
				unplacedArraySizeSpecifier = "";
				expressionTypeCache.Add(expression, null);
				return false;
			}

			if (GlobalVars.TryGetMemberType(expression, out typeName, out arrayInfo, out unplacedArraySizeSpecifier))
			{
				expressionTypeCache.Add(expression, new ExpressionTypeParts(typeName, arrayInfo, unplacedArraySizeSpecifier));
				return true;
			}
			else if (GlobalVars.TryGetFieldType(expression, out typeName, out arrayInfo, out unplacedArraySizeSpecifier))
			{
				expressionTypeCache.Add(expression, new ExpressionTypeParts(typeName, arrayInfo, unplacedArraySizeSpecifier));
				return true;
			}

			typeName = "";
			arrayInfo = "";
			unplacedArraySizeSpecifier = "";
			return false;
		}
	}
	/// <summary>
	/// Searches linearly, ignoring case, and returns the first match. An empty list, or a name that
	/// is not a valid identifier, gives null without searching.
	/// </summary>
	private static FunctionDefinition FindLocalFunction(string name, List<FunctionDefinition> localFunctions)
	{
		if (localFunctions.Count > 0 && IdentifierHelper.IsValidIdentifier(name))
		{
			for (int i = 0; i < localFunctions.Count; i++)
			{
				if (StringFunctions.EqualsIgnoreCase(localFunctions[i].Name, name))
				{
					return localFunctions[i];
				}
			}
		}
		return null;
	}
	internal static bool IsLocalFunction(string name, List<FunctionDefinition> localFunctions)
	{
		FunctionDefinition t = FindLocalFunction(name, localFunctions);
		if (t != null)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// True only for a matching local function whose IsIterator is set.
	/// </summary>
	internal static bool IsLocalIterator(string name, List<FunctionDefinition> localFunctions)
	{
		FunctionDefinition t = FindLocalFunction(name, localFunctions);
		return t != null && t.IsIterator;
	}
	/// <summary>
	/// After the cache check, searches only the function list filed under the current nesting key.
	/// The name as given is the cache key, and both hits and misses are stored while
	/// CachingDisabled is false. With it set, nothing is read from or written to the cache.
	/// </summary>
	private static FunctionDefinition FindClassFunction(string name, Dictionary<string, List<FunctionDefinition>> functionsByClass)
	{
		FunctionDefinition t;
		if ((!(CachingDisabled)) && (functionCache.TryGetValue(name, out t)))
		{
			return t;
		}
		if (functionsByClass.Count > 0 && IdentifierHelper.IsValidIdentifier(name))
		{
			string currentClass = PreprocessDirectiveStack.TypeAndNamespaceNesting;
			List<FunctionDefinition> functions;
			if (functionsByClass.TryGetValue(currentClass, out functions))
			{
				string sNoNamespaceInitialComponent;
				// A leading Keywords.Me or Keywords.MyClass prefix and its dot are cut before
				// comparing, so with prefix P, "P.Run" is compared as "Run". The cache key keeps
				// the prefixed text, so "P.Run" and "Run" are cached separately.
				if (Extensions.StartsWithOrdinal(name, Keywords.Me + "."))
				{
					sNoNamespaceInitialComponent = name.Substring(Keywords.Me.Length + 1);
				}
				else if (Extensions.StartsWithOrdinal(name, Keywords.MyClass + "."))
				{
					sNoNamespaceInitialComponent = name.Substring(Keywords.MyClass.Length + 1);
				}
				else
				{
					sNoNamespaceInitialComponent = name;
				}
				for (int i = 0; i < functions.Count; i++)
				{
					if (StringFunctions.EqualsIgnoreCase(functions[i].Name, sNoNamespaceInitialComponent))
					{
						if (!(CachingDisabled))
						{
							functionCache.Add(name, functions[i]);
						}
						return functions[i];
					}
				}
			}
		}
		if (!(CachingDisabled))
		{
			functionCache.Add(name, null);
		}
		return null;
	}

	/// <summary>
	/// The IsClassFunction overloads all go through FindClassFunction and share its cache. isStatic
	/// is false whenever no function is found.
	/// </summary>
	internal static bool IsClassFunction(string name, out bool isStatic, Dictionary<string, List<FunctionDefinition>> functionsByClass)
	{
		FunctionDefinition t = FindClassFunction(name, functionsByClass);
		if (t != null)
		{
			isStatic = t.IsStatic;
			return true;
		}
		isStatic = false;
		return false;
	}
	internal static bool IsClassFunction(string name, Dictionary<string, List<FunctionDefinition>> functionsByClass)
	{
		FunctionDefinition t = FindClassFunction(name, functionsByClass);
		if (t != null)
		{
			return true;
		}
		return false;
	}
	internal static bool IsClassFunction(string name, Dictionary<string, List<FunctionDefinition>> functionsByClass, out FunctionDefinition function)
	{
		function = FindClassFunction(name, functionsByClass);
		if (function != null)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Searches and caches the variables of the current nesting key the same way FindClassFunction
	/// does for functions, except that variables with _g578 set are passed over.
	/// </summary>
	private static VariableDefinition FindClassVariable(string name, Dictionary<string, List<VariableDefinition>> variablesByClass)
	{
		VariableDefinition t;
		if ((!(CachingDisabled)) && (variableCache.TryGetValue(name, out t)))
		{
			return t;
		}
		if (variablesByClass.Count > 0 && IdentifierHelper.IsValidIdentifier(name))
		{
			string currentClass = PreprocessDirectiveStack.TypeAndNamespaceNesting;
			List<VariableDefinition> variables;
			if (variablesByClass.TryGetValue(currentClass, out variables))
			{
				string sNoNamespaceInitialComponent;
				if (Extensions.StartsWithOrdinal(name, Keywords.Me + "."))
				{
					sNoNamespaceInitialComponent = name.Substring(Keywords.Me.Length + 1);
				}
				else if (Extensions.StartsWithOrdinal(name, Keywords.MyClass + "."))
				{
					sNoNamespaceInitialComponent = name.Substring(Keywords.MyClass.Length + 1);
				}
				else
				{
					sNoNamespaceInitialComponent = name;
				}
				for (int i = 0; i < variables.Count; i++)
				{
					if (!(variables[i]._g578) && StringFunctions.EqualsIgnoreCase(variables[i].Name, sNoNamespaceInitialComponent))
					{
						if (!(CachingDisabled))
						{
							variableCache.Add(name, variables[i]);
						}
						return variables[i];
					}
				}
			}
		}
		if (!(CachingDisabled))
		{
			variableCache.Add(name, null);
		}
		return null;
	}
	internal static bool IsClassVariable(string name, Dictionary<string, List<VariableDefinition>> variablesByClass)
	{
		VariableDefinition t = FindClassVariable(name, variablesByClass);
		if (t != null)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// True only for a found variable declared without a type, that is, one whose Type is null.
	/// </summary>
	internal static bool IsUntypedClassVariable(string name, Dictionary<string, List<VariableDefinition>> variablesByClass)
	{
		VariableDefinition t = FindClassVariable(name, variablesByClass);
		return t != null && (t.Type == null);
	}
	/// <summary>
	/// alias is the found variable's Alias even when HasAlias is false; the return value is
	/// HasAlias. When no variable is found, the result is NamingConflict.None and false.
	/// </summary>
	internal static bool TryGetClassVariableAlias(string name, Dictionary<string, List<VariableDefinition>> variablesByClass, out NamingConflict alias)
	{
		VariableDefinition t = FindClassVariable(name, variablesByClass);
		if (t != null)
		{
			alias = t.Alias;
			return t.HasAlias;
		}
		alias = NamingConflict.None;
		return false;
	}
	internal static bool TryGetClassFunctionAlias(string name, Dictionary<string, List<FunctionDefinition>> functionsByClass, out NamingConflict alias)
	{
		FunctionDefinition t = FindClassFunction(name, functionsByClass);
		if (t != null)
		{
			alias = t.Alias;
			return t.HasAlias;
		}
		alias = NamingConflict.None;
		return false;
	}
	/// <summary>
	/// True only when the class variable found is marked IsProperty.
	/// </summary>
	internal static bool IsClassProperty(string name, Dictionary<string, List<VariableDefinition>> variablesByClass)
	{
		VariableDefinition t = FindClassVariable(name, variablesByClass);
		return t != null && t.IsProperty;
	}
	/// <summary>
	/// Returns null, not an empty list, when the class has no entry and also when it has no
	/// non-static, non-module functions, because the list is created only when the first name is
	/// added.
	/// </summary>
	internal static List<string> GetInstanceFunctionNames(string className, Dictionary<string, List<FunctionDefinition>> functionsByClass)
	{
		List<FunctionDefinition> functions;
		if (functionsByClass.Count > 0 && functionsByClass.TryGetValue(className, out functions))
		{
			List<string> names = null;
			for (int i = 0; i < functions.Count; i++)
			{
				if (!(functions[i].IsStatic) && !(functions[i].IsModuleMember))
				{
					if (names == null)
					{
						names = new List<string>();
					}
					names.Add(functions[i].Name);
				}
			}
			return names;
		}
		return null;
	}
	/// <summary>
	/// Follows the same rule as GetInstanceFunctionNames. Static variables and those with _g578 set
	/// are left out, and null stands for none.
	/// </summary>
	internal static List<string> GetInstanceVariableNames(string className, Dictionary<string, List<VariableDefinition>> variablesByClass)
	{
		List<VariableDefinition> variables;
		if (variablesByClass.Count > 0 && variablesByClass.TryGetValue(className, out variables))
		{
			List<string> names = null;
			for (int i = 0; i < variables.Count; i++)
			{
				if (!(variables[i].IsStatic) && !(variables[i]._g578))
				{
					if (names == null)
					{
						names = new List<string>();
					}
					names.Add(variables[i].Name);
				}
			}
			return names;
		}
		return null;
	}

	/// <summary>
	/// Returns the table's own list object, so changes made to it show up in variablesByClass.
	/// </summary>
	internal static List<VariableDefinition> GetVariables(string className, Dictionary<string, List<VariableDefinition>> variablesByClass)
	{
		List<VariableDefinition> variables;
		if (variablesByClass.Count > 0 && variablesByClass.TryGetValue(className, out variables))
		{
			return variables;
		}
		return null;
	}
	/// <summary>
	/// A function reached through a type (prevExpressionIsType) or through an index does not count,
	/// even when FindFunction matched one.
	/// </summary>
	internal static bool IsFunction(string expression, List<FunctionDefinition> localFunctions, Dictionary<string, List<FunctionDefinition>> functionsByClass, Dictionary<string, List<FunctionDefinition>> functionsByName)
	{
		bool prevExpressionIsType, isIndexed;
		FunctionDefinition t = FindFunction(expression, localFunctions, functionsByClass, functionsByName, out prevExpressionIsType, out isIndexed);
		if (prevExpressionIsType || isIndexed)
		{
			return false;
		}
		if (t != null)
		{
			return true;
		}
		return false;

	}
	/// <summary>
	/// The parts (name, generic part, array part) of the type an index into a value of the given
	/// type gives: an array's element, an indexer's result or a generic collection's element. When
	/// the expression is not indexed, the type's own parts.
	/// </summary>
	private static bool TryGetIndexedType(VariableTypeInfo type, string expression, bool isIndexed, out string typeName, out string genericPart, out string arrayPart)
	{
		VariableTypeInfo result = type;
		// The order decides the result when more than one case holds. An array gives its element
		// type before any indexer, and an indexer comes before a generic collection's element.
		// When indexed, a type with none of these gives false.
		if (isIndexed)
		{
			if (type.IsArray)
			{
				result = type.ArrayElementRetriever;
			}
			else if (type.HasIndexer)
			{
				result = type.IndexerTypeRetriever;
			}
			else if (type.IsGenericCollection)
			{
				result = type.GenericElementRetriever;
			}
			else
			{
				result = null;
			}
		}
		// Empty type text counts as failure, so all three outs are set to "" and false is
		// returned.
		if (result == null || result.Text.Length == 0)
		{
			typeName = "";
			genericPart = "";
			arrayPart = "";
			return false;
		}
		typeName = result.Text;
		genericPart = result.GenericText;
		arrayPart = result._ArrayText;
		return true;
	}
	/// <summary>
	/// Tries functions before variables. When the expression went through a type and the type has
	/// an indexable array element, that element's own parts are the answer. Otherwise, for an
	/// indexable type, the answer is the parts an index gives, or the type's own parts when the
	/// expression is not indexed. If every attempt fails, the outs are "".
	/// </summary>
	internal static bool TryGetIndexedType(string expression, List<FunctionDefinition> localFunctions, Dictionary<string, List<FunctionDefinition>> functionsByClass, Dictionary<string, List<FunctionDefinition>> functionsByName, Dictionary<string, List<VariableDefinition>> variablesByClass, Dictionary<string, List<VariableDefinition>> variablesByName, out string typeName, out string arrayInfo, out string unplacedArraySizeSpecifier)
	{
		bool bPrevExpressionIsType, isIndexed;
		FunctionDefinition t = FindFunction(expression, localFunctions, functionsByClass, functionsByName, out bPrevExpressionIsType, out isIndexed);
		if (t != null)
		{
			if (bPrevExpressionIsType && t.ReturnType.ArrayElementRetriever != null && t.ReturnType.ArrayElementRetriever.IsIndexable && TryGetIndexedType(t.ReturnType.ArrayElementRetriever, "", false, out typeName, out arrayInfo, out unplacedArraySizeSpecifier))
			{
				return true;
			}
			if (t.ReturnType.IsIndexable && TryGetIndexedType(t.ReturnType, expression, isIndexed, out typeName, out arrayInfo, out unplacedArraySizeSpecifier))
			{
				return true;
			}
		}
		// FindVariable overwrites the two flags left by the function search, and a variable
		// without a Type is skipped.
		VariableDefinition t1 = FindVariable(expression, variablesByClass, variablesByName, true, out bPrevExpressionIsType, out isIndexed);
		if (t1 != null && t1.Type != null)
		{
			if (bPrevExpressionIsType && t1.Type.ArrayElementRetriever != null && t1.Type.ArrayElementRetriever.IsIndexable && TryGetIndexedType(t1.Type.ArrayElementRetriever, "", false, out typeName, out arrayInfo, out unplacedArraySizeSpecifier))
			{
				return true;
			}
			if (t1.Type.IsIndexable && TryGetIndexedType(t1.Type, expression, isIndexed, out typeName, out arrayInfo, out unplacedArraySizeSpecifier))
			{
				return true;
			}
		}

		typeName = "";
		arrayInfo = "";
		unplacedArraySizeSpecifier = "";
		return false;
	}

	internal static bool IsProperty(string expression, Dictionary<string, List<VariableDefinition>> variablesByClass, Dictionary<string, List<VariableDefinition>> variablesByName)
	{
		bool prevExpressionIsType, isIndexed;
		VariableDefinition t = FindVariable(expression, variablesByClass, variablesByName, true, out prevExpressionIsType, out isIndexed);
		if (prevExpressionIsType || isIndexed)
		{
			return false;
		}
		if (t != null && t.IsProperty)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// isIndexer comes from the variable's _g1893 and stays false whenever false is returned.
	/// </summary>
	internal static bool IsProperty(string expression, Dictionary<string, List<VariableDefinition>> variablesByClass, Dictionary<string, List<VariableDefinition>> variablesByName, out bool isIndexer)
	{
		isIndexer = false;

		bool prevExpressionIsType, isIndexed;
		VariableDefinition t = FindVariable(expression, variablesByClass, variablesByName, true, out prevExpressionIsType, out isIndexed);
		if (prevExpressionIsType || isIndexed)
		{
			return false;
		}
		if (t != null && t.IsProperty)
		{
			isIndexer = t._g1893;
			return true;
		}
		return false;
	}
	/// <summary>
	/// Applies the same filters as IsProperty but tests IsConstant instead.
	/// </summary>
	internal static bool IsConstant(string expression, Dictionary<string, List<VariableDefinition>> variablesByClass, Dictionary<string, List<VariableDefinition>> variablesByName)
	{
		bool prevExpressionIsType, isIndexed;
		VariableDefinition t = FindVariable(expression, variablesByClass, variablesByName, true, out prevExpressionIsType, out isIndexed);
		if (prevExpressionIsType || isIndexed)
		{
			return false;
		}
		if (t != null && t.IsConstant)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Takes the function type first, and the variable type only when no function matched. It then
	/// returns the type argument at position dimension of arrayInfo, which holds the type's generic
	/// text, not its array part. An empty expression gives "" without any lookup.
	/// </summary>
	internal static string FormatExpressionArrayInfo(string expression, List<FunctionDefinition> localFunctions, Dictionary<string, List<FunctionDefinition>> functionsByClass, Dictionary<string, List<FunctionDefinition>> functionsByName, Dictionary<string, List<VariableDefinition>> variablesByClass, Dictionary<string, List<VariableDefinition>> variablesByName, int dimension)
	{
		if (expression.Length == 0)
		{
			return "";
		}

		string typeName, arrayInfo, unplacedArraySizeSpecifier;
		if (TryGetFunctionType(expression, out typeName, out arrayInfo, out unplacedArraySizeSpecifier, localFunctions, functionsByClass, functionsByName) || TryGetVariableType(expression, out typeName, out arrayInfo, out unplacedArraySizeSpecifier, variablesByClass, variablesByName))
		{
			return InstantCSharp.StaticVars.GetTypeArgumentAt(arrayInfo, dimension);
		}
		else
		{
			return "";
		}
	}
	/// <summary>
	/// Uses the same lookup order as FormatExpressionArrayInfo but returns the whole generic text.
	/// </summary>
	internal static string GetExpressionArrayInfo(string expression, List<FunctionDefinition> localFunctions, Dictionary<string, List<FunctionDefinition>> functionsByClass, Dictionary<string, List<FunctionDefinition>> functionsByName, Dictionary<string, List<VariableDefinition>> variablesByClass, Dictionary<string, List<VariableDefinition>> variablesByName)
	{
		if (expression.Length == 0)
		{
			return "";
		}

		string typeName, arrayInfo, unplacedArraySizeSpecifier;
		if (TryGetFunctionType(expression, out typeName, out arrayInfo, out unplacedArraySizeSpecifier, localFunctions, functionsByClass, functionsByName) || TryGetVariableType(expression, out typeName, out arrayInfo, out unplacedArraySizeSpecifier, variablesByClass, variablesByName))
		{
			return arrayInfo;
		}
		else
		{
			return "";
		}
	}

	/// <summary>
	/// Functions take precedence over variables. isIndexedNonArray is true when the expression is
	/// indexed but the member's type is not an array. The constant, property and indexer flags are
	/// set only for variables.
	/// </summary>
	internal static bool TryGetMemberKind(string expression, List<FunctionDefinition> localFunctions, Dictionary<string, List<FunctionDefinition>> functionsByClass, Dictionary<string, List<FunctionDefinition>> functionsByName, Dictionary<string, List<VariableDefinition>> variablesByClass, Dictionary<string, List<VariableDefinition>> variablesByName, out bool isFunction, out bool isConstant, out bool isProperty, out bool isIndexer, out bool isIndexedNonArray)
	{
		isFunction = false;
		isConstant = false;
		isProperty = false;
		isIndexer = false;
		isIndexedNonArray = false;

		bool bOtherWayAround, isIndexed;
		FunctionDefinition t = FindFunction(expression, localFunctions, functionsByClass, functionsByName, out bOtherWayAround, out isIndexed);
		if (t != null)
		{
			isFunction = true;
			isIndexedNonArray = isIndexed && !(t.ReturnType.IsArray);
			return true;
		}
		else
		{
			VariableDefinition t1 = FindVariable(expression, variablesByClass, variablesByName, true, out bOtherWayAround, out isIndexed);
			if (t1 != null)
			{
				isConstant = t1.IsConstant;
				isProperty = t1.IsProperty;
				isIndexer = t1._g1893;
				// A variable declared without a type has no Type and is no array.
				isIndexedNonArray = isIndexed && !(t1.Type != null && t1.Type.IsArray);
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Reports a found variable's type. It returns true whenever a typed variable is found, even if
	/// the refinements below fail, in which case the declared parts are kept. When the expression
	/// went through a type or an index, the parts come from TryGetIndexedType. Otherwise, a type
	/// with a generic-parameter context is resolved by ResolveGenericParameterType.
	/// </summary>
	internal static bool TryGetVariableType(string expression, out string typeName, out string arrayInfo, out string unplacedArraySizeSpecifier, Dictionary<string, List<VariableDefinition>> variablesByClass, Dictionary<string, List<VariableDefinition>> variablesByName)
	{
		typeName = "";
		arrayInfo = "";
		unplacedArraySizeSpecifier = "";
		bool bPrevExpressionIsType, isIndexed;
		VariableDefinition t = FindVariable(expression, variablesByClass, variablesByName, true, out bPrevExpressionIsType, out isIndexed);
		if (t != null && t.Type != null)
		{
			typeName = t.Type.Text;
			arrayInfo = t.Type.GenericText;
			unplacedArraySizeSpecifier = t.Type._ArrayText;
			if (bPrevExpressionIsType || isIndexed)
			{
				string sNewVarType, sNewVarArrayInfo, sNewVarUnplacedArraySizeSpecifier;
				if (TryGetIndexedType(t.Type, expression, isIndexed, out sNewVarType, out sNewVarArrayInfo, out sNewVarUnplacedArraySizeSpecifier))
				{
					typeName = sNewVarType;
					arrayInfo = sNewVarArrayInfo;
					unplacedArraySizeSpecifier = sNewVarUnplacedArraySizeSpecifier;
				}
			}
			else
			{
				// The context chooses what is passed. With HasPrimary and a dotted expression, the
				// qualifier from GlobalMembers.GetQualifier goes in as the class. Otherwise, with
				// HasSecondary, a key from GetUndefinedTypesKey goes in as the file. With
				// HasPrimary but no dot and no HasSecondary, both stay "".
				if (t.Type._Context.HasSecondary || t.Type._Context.HasPrimary)
				{
					string sFile = "", sClass = "";
					if (t.Type._Context.HasPrimary && expression.IndexOf('.') > -1)
					{
						sClass = GlobalMembers.GetQualifier(expression);
					}
					else if (t.Type._Context.HasSecondary)
					{
						sFile = InstantCSharp.StaticVars.GetUndefinedTypesKey(expression);
					}

					string sNewVarType = t.Type.Text, sNewVarArrayInfo = t.Type.GenericText, sNewVarUnplacedArraySizeSpecifier = t.Type._ArrayText;
					if (InstantCSharp.StaticVars.ResolveGenericParameterType(sFile, t.Type._Context, sClass, ref sNewVarType, ref sNewVarArrayInfo, ref sNewVarUnplacedArraySizeSpecifier))
					{
						typeName = sNewVarType;
						arrayInfo = sNewVarArrayInfo;
						unplacedArraySizeSpecifier = sNewVarUnplacedArraySizeSpecifier;
					}
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Works like TryGetVariableType on a function's return type, with two differences. Only
	/// HasPrimary contexts are resolved, always with an empty file key. The result is also passed
	/// through AdjustForStringIndexing.
	/// </summary>
	internal static bool TryGetFunctionType(string expression, out string typeName, out string arrayInfo, out string unplacedArraySizeSpecifier, List<FunctionDefinition> localFunctions, Dictionary<string, List<FunctionDefinition>> functionsByClass, Dictionary<string, List<FunctionDefinition>> functionsByName)
	{
		typeName = "";
		arrayInfo = "";
		unplacedArraySizeSpecifier = "";
		bool bPrevExpressionIsType, isIndexed;
		FunctionDefinition function = FindFunction(expression, localFunctions, functionsByClass, functionsByName, out bPrevExpressionIsType, out isIndexed);
		if (function != null)
		{
			typeName = function.ReturnType.Text;
			arrayInfo = function.ReturnType.GenericText;
			unplacedArraySizeSpecifier = function.ReturnType._ArrayText;
			if (bPrevExpressionIsType || isIndexed)
			{
				string sNewVarType, sNewVarArrayInfo, sNewVarUnplacedArraySizeSpecifier;
				if (TryGetIndexedType(function.ReturnType, expression, isIndexed, out sNewVarType, out sNewVarArrayInfo, out sNewVarUnplacedArraySizeSpecifier))
				{
					typeName = sNewVarType;
					arrayInfo = sNewVarArrayInfo;
					unplacedArraySizeSpecifier = sNewVarUnplacedArraySizeSpecifier;
					// Clearing isIndexed after a successful indexed refinement keeps
					// AdjustForStringIndexing from treating the element type as an indexed string,
					// so an element type of String is not turned into a character type.
					isIndexed = false;
				}
			}
			else
			{
				if (function.ReturnType._Context.HasPrimary)
				{
					string sClass;
					if (expression.IndexOf('.') > -1)
					{
						sClass = GlobalMembers.GetQualifier(expression);
					}
					else
					{
						sClass = "";
					}

					string sNewVarType = function.ReturnType.Text, sNewVarArrayInfo = function.ReturnType.GenericText, sNewVarUnplacedArraySizeSpecifier = function.ReturnType._ArrayText;
					if (InstantCSharp.StaticVars.ResolveGenericParameterType("", function.ReturnType._Context, sClass, ref sNewVarType, ref sNewVarArrayInfo, ref sNewVarUnplacedArraySizeSpecifier))
					{
						typeName = sNewVarType;
						arrayInfo = sNewVarArrayInfo;
						unplacedArraySizeSpecifier = sNewVarUnplacedArraySizeSpecifier;
					}
				}
			}

			AdjustForStringIndexing(ref typeName, unplacedArraySizeSpecifier, expression, isIndexed, false);
			return true;
		}
		return false;
	}
	/// <summary>
	/// Turns a String type into the Char type name when the expression is indexed and no unplaced
	/// array size specifier is present, since indexing a string yields a character. Example: a
	/// function returning String, indexed, with an empty specifier gives
	/// TypeInference.GetTypeName(PrimitiveType.Char).
	/// </summary>
	private static void AdjustForStringIndexing(ref string typeName, string unplacedArraySizeSpecifier, string expression, bool isIndexed, bool useLanguageKeyword = false)
	{
		if (isIndexed && unplacedArraySizeSpecifier.Length == 0 && TypeInference.GetDataType(typeName) == PrimitiveType.String)
		{
			if (useLanguageKeyword)
			{
				if (App.TargetLanguage == CodeLanguage.VBCode)
				{
					typeName = "Char";
				}
				else if (App.TargetLanguage == CodeLanguage.CPlusCode)
				{
					typeName = "wchar_t";
				}
				else
				{
					typeName = "char";
				}
			}
			else
			{
				typeName = TypeInference.GetTypeName(PrimitiveType.Char);
			}
		}
	}
	/// <summary>
	/// Passes checkAccess as false, so the per-candidate MemberReferenceMatcher check is skipped.
	/// Unlike IsVariable, it also accepts a variable reached through a type or an index, and it is
	/// true only for a non-static match.
	/// </summary>
	internal static bool IsInstanceVariable(string expression, Dictionary<string, List<VariableDefinition>> variablesByClass, Dictionary<string, List<VariableDefinition>> variablesByName)
	{
		bool bPrevExpressionIsType, isIndexed;
		VariableDefinition t = FindVariable(expression, variablesByClass, variablesByName, false, out bPrevExpressionIsType, out isIndexed);
		return t != null && !t.IsStatic;
	}
	/// <summary>
	/// Returns the type text from TryGetVariableType, or "" when no typed variable is found.
	/// </summary>
	internal static string GetVariableType(string expression, Dictionary<string, List<VariableDefinition>> variablesByClass, Dictionary<string, List<VariableDefinition>> variablesByName)
	{
		string typeName;
		string arrayInfo;
		string unplacedArraySizeSpecifier;
		if (TryGetVariableType(expression, out typeName, out arrayInfo, out unplacedArraySizeSpecifier, variablesByClass, variablesByName))
		{
			return typeName;
		}
		else
		{
			return "";
		}
	}
	/// <summary>
	/// Returns the return type text from TryGetFunctionType after its string-indexing adjustment,
	/// or "".
	/// </summary>
	internal static string GetFunctionType(string expression, List<FunctionDefinition> localFunctions, Dictionary<string, List<FunctionDefinition>> functionsByClass, Dictionary<string, List<FunctionDefinition>> functionsByName)
	{
		string typeName;
		string arrayInfo;
		string unplacedArraySizeSpecifier;
		if (TryGetFunctionType(expression, out typeName, out arrayInfo, out unplacedArraySizeSpecifier, localFunctions, functionsByClass, functionsByName))
		{
			return typeName;
		}
		else
		{
			return "";
		}
	}
	/// <summary>
	/// checkAccess is false here, unlike in IsProperty and IsConstant, so the per-candidate
	/// MemberReferenceMatcher check is skipped.
	/// </summary>
	internal static bool IsVariable(string expression, Dictionary<string, List<VariableDefinition>> variablesByClass, Dictionary<string, List<VariableDefinition>> variablesByName)
	{
		bool prevExpressionIsType, isIndexed;
		VariableDefinition t = FindVariable(expression, variablesByClass, variablesByName, false, out prevExpressionIsType, out isIndexed);
		if (prevExpressionIsType || isIndexed)
		{
			return false;
		}
		if (t != null)
		{
			return true;
		}
		return false;
	}
	internal static bool IsVariable(string expression, Dictionary<string, List<VariableDefinition>> variablesByClass, Dictionary<string, List<VariableDefinition>> variablesByName, out VariableDefinition variable)
	{
		bool prevExpressionIsType, isIndexed;
		variable = FindVariable(expression, variablesByClass, variablesByName, false, out prevExpressionIsType, out isIndexed);
		if (prevExpressionIsType || isIndexed)
		{
			return false;
		}
		if (variable != null)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The type is one of the given enums, named in full or by its last part (as the code being
	/// converted may name it from inside its namespace).
	/// </summary>
	private static bool IsFlagsEnumType(string typeName, HashSet<string> flagsEnums)
	{
		if (typeName.Length == 0 || flagsEnums == null)
		{
			return false;
		}
		if (flagsEnums.Contains(typeName))
		{
			return true;
		}
		// Example: typeName "Opts" matches "Lib.Opts" but not "LibOpts", because the dot is part
		// of the suffix tested.
		foreach (string enumName in flagsEnums)
		{
			if (Extensions.EndsWithOrdinal(enumName, "." + typeName))
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Decides whether an expression starts with a value of one of the flags enums. The leading
	/// expression is taken first. If more text follows it, the next non-space character must be |,
	/// &amp; or ^, or the answer is false. The leading expression is then tested as a cast, then as
	/// a function, then as a variable, using the array element type when it went through a type.
	/// </summary>
	internal static bool IsFlagsExpression(string expression, Dictionary<string, List<VariableDefinition>> variablesByClass, Dictionary<string, List<VariableDefinition>> variablesByName, List<FunctionDefinition> localFunctions, Dictionary<string, List<FunctionDefinition>> functionsByClass, Dictionary<string, List<FunctionDefinition>> functionsByName, Dictionary<string, List<string>> enumsByName, HashSet<string> flagsEnums)
	{
		string sActualExpressionName = GlobalMembers.GetNextExpression(expression, -1, OperatorPrecedence.None).Trim();
		if (sActualExpressionName.Length == 0)
		{
			return false;
		}

		// Example: if the leading expression of "a | b" is "a", the character after it is '|' and
		// the test continues. For "a + b" it stops with false.
		if (sActualExpressionName.Length < expression.Length)
		{
			int nameLocAfterInitialExpressionName = sActualExpressionName.Length;
			char cOperatorEtc = StringFunctions.NextNonWhitespaceChar(expression, nameLocAfterInitialExpressionName);
			if (cOperatorEtc != '|' && cOperatorEtc != '&' && cOperatorEtc != '^')
			{
				return false;
			}
		}

		bool bPrevExpressionIsType, isIndexed;
		if (Extensions.StartsWith(sActualExpressionName, '('))
		{
			// A parenthesised start counts as a cast only when something follows the closing
			// bracket. "(Opts)x" gives the contents "Opts", which are checked as an identifier
			// naming a flags enum. "(x)" on its own ends at its last character, so it is not
			// treated as a cast.
			int end = BracketHelper.FindMatchingClose(sActualExpressionName, 0, BracketType.Round);
			if (end > -1 && end != sActualExpressionName.Length - 1)
			{
				string sCastImplicating = BracketHelper.GetBracketContents(sActualExpressionName, 0, end).Trim();
				if (IdentifierHelper.IsValidIdentifier(sCastImplicating) && IsFlagsEnumType(sCastImplicating, flagsEnums))
				{
					return true;
				}
			}
		}

		FunctionDefinition function = FindFunction(sActualExpressionName, localFunctions, functionsByClass, functionsByName, out bPrevExpressionIsType, out isIndexed);
		if (function != null)
		{
			if (bPrevExpressionIsType && function.ReturnType.ArrayElementRetriever != null)
			{
				return IsFlagsEnumType(function.ReturnType.ArrayElementRetriever.Text, flagsEnums);
			}
			return IsFlagsEnumType(function.ReturnType.Text, flagsEnums);
		}

		VariableDefinition variable = FindVariable(sActualExpressionName, variablesByClass, variablesByName, true, out bPrevExpressionIsType, out isIndexed);
		if (variable != null && variable.Type != null)
		{
			if (bPrevExpressionIsType && variable.Type.ArrayElementRetriever != null)
			{
				return IsFlagsEnumType(variable.Type.ArrayElementRetriever.Text, flagsEnums);
			}
			return IsFlagsEnumType(variable.Type.Text, flagsEnums);
		}

		return false;
	}

	/// <summary>
	/// False when the function was reached through a type or an index; otherwise true only for a
	/// found function marked IsModuleMember.
	/// </summary>
	internal static bool IsModuleFunction(string expression, List<FunctionDefinition> localFunctions, Dictionary<string, List<FunctionDefinition>> functionsByClass, Dictionary<string, List<FunctionDefinition>> functionsByName, Dictionary<string, List<string>> enumsByName, HashSet<string> flagsEnums)
	{
		bool prevExpressionIsType, isIndexed;
		FunctionDefinition t = FindFunction(expression, localFunctions, functionsByClass, functionsByName, out prevExpressionIsType, out isIndexed);
		if (prevExpressionIsType || isIndexed)
		{
			return false;
		}
		return t != null && t.IsModuleMember;
	}
	/// <summary>
	/// Chooses which search FindVariable and FindFunction run: true means the tables of the current
	/// class and its container, false means the by-name tables. Without class entries the answer is
	/// false, and when the isNameOfExpression flag is false it is true. Otherwise the qualifier
	/// decides. Me, MyClass, the current type and an outer type are accepted, and a qualifier
	/// containing ")." is refused. Any other qualifier is resolved to a type, which must be the
	/// current nesting or enclose it.
	/// </summary>
	private static bool IsAccessibleFromCurrentType(bool isNameOfExpression, string qualifier, bool hasClassMembers, ref string qualifierType)
	{
		if (hasClassMembers)
		{
			if (!isNameOfExpression)
			{
				return true;
			}
			else if (qualifier == Keywords.Me)
			{
				return true;
			}
			else if (qualifier == Keywords.MyClass)
			{
				return true;
			}
			else if (Extensions.IndexOfOrdinal(qualifier, ").") > -1)
			{
				return false;
			}
			else if (IsCurrentTypeName(qualifier))
			{
				return true;
			}
			else if (IsCurrentOuterTypeName(qualifier))
			{
				return true;
			}
			// The resolved type is kept in qualifierType so the by-name search can reuse it
			// without resolving again. An empty result is kept too, after which that search finds
			// no type match through it.
			qualifierType = TypeInference.GetExpressionTypeName(qualifier, false);
			if (qualifierType.Length == 0)
			{
				return false;
			}
			string CurrentClassBeingParsed = PreprocessDirectiveStack.TypeAndNamespaceNesting;
			if (qualifierType == CurrentClassBeingParsed)
			{
				return true;
			}
			// Example: with nesting "N.Outer.Inner" and qualifier type "N.Outer", the nesting
			// starts with "N.Outer.", so the class tables are searched.
			if (CurrentClassBeingParsed.IndexOf('.') > -1 && Extensions.StartsWithOrdinal(CurrentClassBeingParsed, qualifierType + "."))
			{
				return true;
			}
			if (TypeInference.TypeNamesMatch(qualifierType, CurrentClassBeingParsed))
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// &amp;&amp; binds tighter than ||, so this is either an exact match or a dotted suffix. With
	/// nesting "N.Outer.Inner", "Inner" and "Outer.Inner" match, while "Outer" and "nner" do not.
	/// </summary>
	private static bool IsCurrentTypeName(string name)
	{
		string currentClass = PreprocessDirectiveStack.TypeAndNamespaceNesting;
		return name == currentClass || currentClass.IndexOf('.') > -1 && Extensions.EndsWithOrdinal(currentClass, "." + name);
	}

	/// <summary>
	/// Applies the same test to PreprocessDirectiveStack.OuterType.
	/// </summary>
	private static bool IsCurrentOuterTypeName(string name)
	{
		string outerClass = PreprocessDirectiveStack.OuterType;
		return name == outerClass || outerClass.IndexOf('.') > -1 && Extensions.EndsWithOrdinal(outerClass, "." + name);
	}
	/// <summary>
	/// Discards the two flags, so unlike IsVariable this returns a variable found through a type or
	/// an index.
	/// </summary>
	internal static VariableDefinition FindVariable(string expression, Dictionary<string, List<VariableDefinition>> variablesByClass, Dictionary<string, List<VariableDefinition>> variablesByName, bool checkAccess)
	{
		bool bPrevExpressionIsType, isIndexed;
		return FindVariable(expression, variablesByClass, variablesByName, checkAccess, out bPrevExpressionIsType, out isIndexed);
	}
	/// <summary>
	/// Resolves a possibly qualified expression to a variable or property definition. The first
	/// MemberReferenceMatcher call may change expression and gives the name, the pre-dot qualifier
	/// and the flags. The second call gates the whole search and sets isIndexed. Either the current
	/// class tables or the by-name tables are then searched, as IsAccessibleFromCurrentType
	/// decides. Through a type, only untyped or Object-typed candidates pass. When indexed, only
	/// untyped, VB collection, indexable or Object-typed ones pass.
	/// </summary>
	private static VariableDefinition FindVariable(string expression, Dictionary<string, List<VariableDefinition>> variablesByClass, Dictionary<string, List<VariableDefinition>> variablesByName, bool checkAccess, out bool prevExpressionIsType, out bool isIndexed)
	{
		prevExpressionIsType = false;
		isIndexed = false;
		
		if (expression.Length == 0)
		{
			return null;
		}
		if (IsSystemName(expression))
		{
			return null;
		}

		string sExpNameOrType;
		bool bIsNameOfExpression;
		string sPreDotQualifierOrLengthOfQualifiedName;
		MemberReferenceMatcher._g591(ref expression, out sExpNameOrType, out sPreDotQualifierOrLengthOfQualifiedName, out bIsNameOfExpression, out prevExpressionIsType);
		if (sExpNameOrType.Length == 0)
		{
			return null;
		}

		bool bCheckDerivedTypes = true;
		bool bIsGetTypeOf = false;
		string sExpressionTypeQualification = null;

		if (MemberReferenceMatcher._g592(expression, MemberCategory.Fields, sExpNameOrType, -1, -1, true, out isIndexed))
		{
			if (IsAccessibleFromCurrentType(bIsNameOfExpression, sPreDotQualifierOrLengthOfQualifiedName, (variablesByClass != null && variablesByClass.Count > 0), ref sExpressionTypeQualification))
			{
				List<VariableDefinition> candidates = null;
				bool bRegionExists = false;
				// Candidates are the current nesting's variables followed by those of the
				// container. With namespace nesting N and type nesting T the container key is
				// "N.T", or just "T" at namespace level 0. The first match in this order is
				// returned, so the type's own members come before the container's.
				string classKey = PreprocessDirectiveStack.TypeAndNamespaceNesting;
				if (variablesByClass.ContainsKey(classKey))
				{
					if (candidates == null)
					{
						candidates = new List<VariableDefinition>();
					}
					candidates.AddRange(variablesByClass[classKey]);
				}
				string containerName = PreprocessDirectiveStack.TypeNesting;
				if (containerName.Length > 0)
				{
					if (PreprocessDirectiveStack.NamespaceNestingLevel == 0)
					{
						classKey = containerName;
					}
					else
					{
						classKey = PreprocessDirectiveStack.NamespaceNesting + "." + containerName;
					}
					if (variablesByClass.ContainsKey(classKey))
					{
						if (candidates == null)
						{
							candidates = new List<VariableDefinition>();
						}
						// When the current nesting has no variables of its own and the expression
						// is not indexed, only static candidates are accepted below, and all of
						// them come from the container.
						if (!isIndexed && candidates.Count == 0)
						{
							bRegionExists = true;
						}
						candidates.AddRange(variablesByClass[classKey]);
					}
				}
				if (candidates != null)
				{
					for (int i = 0; i < candidates.Count; i++)
					{
						// With checkAccess set, each candidate is run through
						// MemberReferenceMatcher with its own category and data. A refusal skips
						// the candidate, and the call also resets isIndexed for the checks that
						// follow.
						if (checkAccess)
						{
							if (!MemberReferenceMatcher._g592(expression, (candidates[i].IsProperty ? MemberCategory.Properties : MemberCategory.Fields), sExpNameOrType, candidates[i]._g582, candidates[i].Copyright_LorriVik_g2400, false, out isIndexed))
							{
								continue;
							}
						}

						if (!prevExpressionIsType || (candidates[i].Type == null || candidates[i].Type.IsObject))
						{
							if (!isIndexed || (candidates[i].Type == null || candidates[i].Type.IsVbCollection || candidates[i].Type.IsIndexable || candidates[i].Type.IsObject))
							{
								// Names are compared ignoring case, or, for an aliased candidate,
								// through the renaming token applied to its name.
								bool nameMatches = StringFunctions.EqualsIgnoreCase(candidates[i].Name, sExpNameOrType);
								if (!nameMatches)
								{
									nameMatches = candidates[i].HasAlias && ConverterSettings.ApplyRenamingToken(candidates[i].Name) == sExpNameOrType;
								}
								if (!nameMatches)
								{
									if (bIsGetTypeOf && candidates[i].IsProperty)
									{
										nameMatches = Keywords.GetPrefix + candidates[i].Name == sExpNameOrType;
										if (!nameMatches)
										{
											nameMatches = sExpNameOrType == "getItem" && candidates[i].Name == "this";
										}
									}
								}

								if (nameMatches)
								{
									if (!bRegionExists || candidates[i].IsStatic)
									{
										if (candidates[i].IsStatic)
										{
											// A static match behind a qualifier is taken only when
											// the qualifier names the current or an outer type. An
											// unqualified static match is taken as it is, and so
											// is any instance match.
											if (sPreDotQualifierOrLengthOfQualifiedName.Length > 0)
											{
												if (IsCurrentTypeName(sPreDotQualifierOrLengthOfQualifiedName) || IsCurrentOuterTypeName(sPreDotQualifierOrLengthOfQualifiedName))
												{
													return candidates[i];
												}
											}
											else
											{
												return candidates[i];
											}
										}
										else
										{
											return candidates[i];
										}
									}
								}
							}
						}
					}
				}
			}
			else
			{
				// Searches by name over the variables filed under the name. A static candidate
				// matches when the qualifier text itself matches its declaring class. Otherwise
				// the qualifier is resolved to a type once, and the candidate matches when that
				// type matches its declaring class. An empty resolved type matches nothing.
				if (variablesByName != null && variablesByName.Count > 0)
				{
					List<VariableDefinition> candidates = null;
					List<VariableDefinition> found;
					if (variablesByName.TryGetValue(sExpNameOrType, out found))
					{
						if (candidates == null)
						{
							candidates = new List<VariableDefinition>();
						}
						candidates.AddRange(found);
					}
					if (bIsGetTypeOf && Extensions.StartsWithOrdinal(sExpNameOrType, Keywords.GetPrefix))
					{
						string sGetTypeOfExpNameOrType = sExpNameOrType.Substring(Keywords.GetPrefix.Length);
						if (variablesByName.TryGetValue(sGetTypeOfExpNameOrType, out found))
						{
							if (candidates == null)
							{
								candidates = new List<VariableDefinition>();
							}
							candidates.AddRange(found);
						}
						if (sGetTypeOfExpNameOrType == "Item" && variablesByName.TryGetValue(Keywords.IndexerName, out found))
						{
							if (candidates == null)
							{
								candidates = new List<VariableDefinition>();
							}
							candidates.AddRange(found);
						}
					}
					if (candidates != null)
					{
						foreach (VariableDefinition candidate in candidates)
						{
							if (checkAccess)
							{
								if (!MemberReferenceMatcher._g592(expression, (candidate.IsProperty ? MemberCategory.Properties : MemberCategory.Fields), sExpNameOrType, candidate._g582, candidate.Copyright_LorriVik_g2400, false, out isIndexed))
								{
									continue;
								}
							}

							if (!prevExpressionIsType || (candidate.Type == null || candidate.Type.IsObject))
							{
								if (!isIndexed || (candidate.Type == null || candidate.Type.IsVbCollection || candidate.Type.IsIndexable || candidate.Type.IsObject))
								{
									bool nameMatches = StringFunctions.EqualsIgnoreCase(candidate.Name, sExpNameOrType);
									if (!nameMatches)
									{
										nameMatches = candidate.HasAlias && ConverterSettings.ApplyRenamingToken(candidate.Name) == sExpNameOrType;
									}
									if (!nameMatches)
									{
										if (bIsGetTypeOf && candidate.IsProperty)
										{
											nameMatches = Keywords.GetPrefix + candidate.Name == sExpNameOrType;
											if (!nameMatches)
											{
												nameMatches = sExpNameOrType == "getItem" && candidate.Name == "this";
											}
										}
									}

									if (nameMatches)
									{
										if (candidate.IsStatic && TypeInference.TypeNamesMatch(sPreDotQualifierOrLengthOfQualifiedName, candidate.QualifiedClassName))
										{
											return candidate;
										}
										if (!candidate.IsStatic || bCheckDerivedTypes)
										{
											if (sExpressionTypeQualification == null)
											{
												sExpressionTypeQualification = TypeInference.GetExpressionTypeName(sPreDotQualifierOrLengthOfQualifiedName, false);
											}
											if (sExpressionTypeQualification.Length > 0 && TypeInference.TypeNamesMatch(sExpressionTypeQualification, candidate.QualifiedClassName))
											{
												return candidate;
											}
										}
									}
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
	/// Returns null for functions found through a type or an index.
	/// </summary>
	internal static FunctionDefinition FindFunction(string expression, List<FunctionDefinition> localFunctions, Dictionary<string, List<FunctionDefinition>> functionsByClass, Dictionary<string, List<FunctionDefinition>> functionsByName)
	{
		bool prevExpressionIsType, isIndexed;
		FunctionDefinition t = FindFunction(expression, localFunctions, functionsByClass, functionsByName, out prevExpressionIsType, out isIndexed);
		if (prevExpressionIsType || isIndexed)
		{
			return null;
		}
		if (t != null)
		{
			return t;
		}
		return null;
	}
	/// <summary>
	/// Keyed by name text and filled by FindClassFunction; a null value is a cached miss.
	/// </summary>
	private static Dictionary<string, FunctionDefinition> functionCache = new Dictionary<string, FunctionDefinition>();
	/// <summary>
	/// Keyed by name text and filled by FindClassVariable; a null value is a cached miss.
	/// </summary>
	private static Dictionary<string, VariableDefinition> variableCache = new Dictionary<string, VariableDefinition>();
	/// <summary>
	/// Keyed by the expression text as it was before MemberReferenceMatcher rewrites it; a null
	/// value is a cached miss.
	/// </summary>
	private static Dictionary<string, FunctionLookupResult> functionLookupCache = new Dictionary<string, FunctionLookupResult>();
	/// <summary>
	/// Stores the two flags with the function so that a cache hit returns the same out values as
	/// the lookup that stored it.
	/// </summary>
	private class FunctionLookupResult
	{
		public FunctionDefinition Function;
		public bool PrevExpressionIsType;
		public bool IsIndexed;
		public FunctionLookupResult(FunctionDefinition function, bool prevExpressionIsType, bool isIndexed)
		{
			Function = function;
			PrevExpressionIsType = prevExpressionIsType;
			IsIndexed = isIndexed;
		}
	}
	/// <summary>
	/// Resolves an expression to a function definition, checking the lookup cache before any
	/// parsing. Local functions are searched first, except when the isNameOfExpression flag is set.
	/// Then come the class tables or the by-name tables, as IsAccessibleFromCurrentType decides.
	/// The type and index filters and the name matching follow FindVariable, and module members are
	/// treated like static ones.
	/// </summary>
	private static FunctionDefinition FindFunction(string expression, List<FunctionDefinition> localFunctions, Dictionary<string, List<FunctionDefinition>> functionsByClass, Dictionary<string, List<FunctionDefinition>> functionsByName, out bool prevExpressionIsType, out bool isIndexed)
	{
		prevExpressionIsType = false;
		isIndexed = false;

		if (expression.Length == 0)
		{
			return null;
		}
		if (IsSystemName(expression))
		{
			return null;
		}

		string key = expression;
		FunctionLookupResult t;
		// Misses are cached only when the MemberReferenceMatcher gate refuses the expression. An
		// empty name, or a search that ends without a match, stores nothing, so those are searched
		// again on each call.
		if (functionLookupCache.TryGetValue(key, out t))
		{
			if (t != null)
			{
				prevExpressionIsType = t.PrevExpressionIsType;
				isIndexed = t.IsIndexed;
				return t.Function;
			}
			return null;
		}

		string sExpNameOrType;
		bool bIsNameOfExpression;
		string sPreDotQualifierOrLengthOfQualifiedName;
		MemberReferenceMatcher._g591(ref expression, out sExpNameOrType, out sPreDotQualifierOrLengthOfQualifiedName, out bIsNameOfExpression, out prevExpressionIsType);
		if (sExpNameOrType.Length == 0)
		{
			return null;
		}
		if (!MemberReferenceMatcher._g592(expression, MemberCategory.Fields, sExpNameOrType, -1, -1, true, out isIndexed))
		{
			functionLookupCache.Add(key, null);
			return null;
		}

		bool bCheckDerivedTypes = true;

		// Local functions come first, so a local function is returned ahead of a class function
		// with the same name.
		if (!bIsNameOfExpression && localFunctions != null)
		{
			for (int i = 0; i < localFunctions.Count; i++)
			{
				if (!prevExpressionIsType || localFunctions[i].ReturnType.IsObject)
				{
					if (!isIndexed || localFunctions[i].ReturnType.IsVbCollection || localFunctions[i].ReturnType.IsIndexable || localFunctions[i].ReturnType.IsObject)
					{
						if (StringFunctions.EqualsIgnoreCase(localFunctions[i].Name, sExpNameOrType))
						{
							functionLookupCache.Add(key, new FunctionLookupResult(localFunctions[i], prevExpressionIsType, isIndexed));
							return localFunctions[i];
						}

						if (localFunctions[i].HasAlias && ConverterSettings.ApplyRenamingToken(localFunctions[i].Name) == sExpNameOrType)
						{
							functionLookupCache.Add(key, new FunctionLookupResult(localFunctions[i], prevExpressionIsType, isIndexed));
							return localFunctions[i];
						}
					}
				}
			}
		}

		string sQualifier = null;
		if (IsAccessibleFromCurrentType(bIsNameOfExpression, sPreDotQualifierOrLengthOfQualifiedName, (functionsByClass != null && functionsByClass.Count > 0), ref sQualifier))
		{
			List<FunctionDefinition> candidates = null;
			bool bRegionExists = false;
			// The candidate order, and the static-only rule when the current nesting has no
			// functions of its own, are the same as in FindVariable. Here IsModuleMember counts as
			// static.
			string classKey = PreprocessDirectiveStack.TypeAndNamespaceNesting;
			if (functionsByClass.ContainsKey(classKey))
			{
				if (candidates == null)
				{
					candidates = new List<FunctionDefinition>();
				}
				candidates.AddRange(functionsByClass[classKey]);
			}
			string containerName = PreprocessDirectiveStack.TypeNesting;
			if (containerName.Length > 0)
			{
				if (PreprocessDirectiveStack.NamespaceNestingLevel == 0)
				{
					classKey = containerName;
				}
				else
				{
					classKey = PreprocessDirectiveStack.NamespaceNesting + "." + containerName;
				}
				if (functionsByClass.ContainsKey(classKey))
				{
					if (candidates == null)
					{
						candidates = new List<FunctionDefinition>();
					}
					if (!isIndexed && candidates.Count == 0)
					{
						bRegionExists = true;
					}
					candidates.AddRange(functionsByClass[classKey]);
				}
			}
			if (candidates != null)
			{
				for (int i = 0; i < candidates.Count; i++)
				{
					if (!prevExpressionIsType || candidates[i].ReturnType.IsObject)
					{
						if (!isIndexed || candidates[i].ReturnType.IsVbCollection || candidates[i].ReturnType.IsIndexable || candidates[i].ReturnType.IsObject)
						{
							bool nameMatches = StringFunctions.EqualsIgnoreCase(candidates[i].Name, sExpNameOrType);
							if (!nameMatches)
							{
								nameMatches = candidates[i].HasAlias && ConverterSettings.ApplyRenamingToken(candidates[i].Name) == sExpNameOrType;
							}
							if (nameMatches)
							{
								if (!bRegionExists || candidates[i].IsStatic || candidates[i].IsModuleMember)
								{
									if (candidates[i].IsStatic || candidates[i].IsModuleMember)
									{
										if (sPreDotQualifierOrLengthOfQualifiedName.Length > 0)
										{
											if (IsCurrentTypeName(sPreDotQualifierOrLengthOfQualifiedName) || IsCurrentOuterTypeName(sPreDotQualifierOrLengthOfQualifiedName))
											{
												functionLookupCache.Add(key, new FunctionLookupResult(candidates[i], prevExpressionIsType, isIndexed));
												return candidates[i];
											}
										}
										else
										{
											functionLookupCache.Add(key, new FunctionLookupResult(candidates[i], prevExpressionIsType, isIndexed));
											return candidates[i];
										}
									}
									else
									{
										functionLookupCache.Add(key, new FunctionLookupResult(candidates[i], prevExpressionIsType, isIndexed));
										return candidates[i];
									}
								}
							}
						}
					}
				}
			}
		}
		else
		{
			// Searches by name over the functions filed under the name, without the per-candidate
			// MemberReferenceMatcher check that FindVariable can run.
			if (functionsByName != null && functionsByName.Count > 0)
			{
				List<FunctionDefinition> candidates = null;
				List<FunctionDefinition> found;
				if (functionsByName.TryGetValue(sExpNameOrType, out found))
				{
					if (candidates == null)
					{
						candidates = new List<FunctionDefinition>();
					}
					candidates.AddRange(found);
				}
				if (candidates != null)
				{
					foreach (FunctionDefinition candidate in candidates)
					{
						if (!prevExpressionIsType || candidate.ReturnType.IsObject)
						{
							if (!isIndexed || candidate.ReturnType.IsVbCollection || candidate.ReturnType.IsIndexable || candidate.ReturnType.IsObject)
							{
								bool nameMatches = StringFunctions.EqualsIgnoreCase(candidate.Name, sExpNameOrType);
								if (!nameMatches)
								{
									nameMatches = candidate.HasAlias && ConverterSettings.ApplyRenamingToken(candidate.Name) == sExpNameOrType;
								}
								if (nameMatches)
								{
									// A static function matches directly when its declaring class
									// matches the qualifier text, as in the variable search. A
									// module member needs the qualifier type to match its
									// declaring class.
									if (candidate.IsStatic && TypeInference.TypeNamesMatch(sPreDotQualifierOrLengthOfQualifiedName, candidate.QualifiedClassName) || candidate.IsModuleMember && sQualifier != null && TypeInference.TypeNamesMatch(sQualifier, candidate.QualifiedClassName))
									{
										functionLookupCache.Add(key, new FunctionLookupResult(candidate, prevExpressionIsType, isIndexed));
										return candidate;
									}
									if (!candidate.IsStatic && !candidate.IsModuleMember || bCheckDerivedTypes)
									{
										if (sQualifier == null)
										{
											// As in the variable search, the qualifier type is
											// resolved from the text before the dot.
											sQualifier = TypeInference.GetExpressionTypeName(sPreDotQualifierOrLengthOfQualifiedName, false);
										}
										if (sQualifier.Length > 0 && TypeInference.TypeNamesMatch(sQualifier, candidate.QualifiedClassName))
										{
											functionLookupCache.Add(key, new FunctionLookupResult(candidate, prevExpressionIsType, isIndexed));
											return candidate;
										}
									}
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
	/// Lists type names from the given type upward. Each registered type in the base chain comes
	/// first, followed by its interfaces. After the last registered type come the external base
	/// types, read from project type info and then assembly type info. Example: C inherits B and
	/// implements I, and B inherits an unregistered X. The list is C's name, I, B's name, then
	/// whatever AddExternalBaseTypes gives for X.
	/// </summary>
	internal static List<string> GetTypeHierarchy(string typeName, int typeParameterCount)
	{
		TypeDefinition sParentClassDef = null;
		List<string> hierarchy = new List<string>();

		foreach (BaseTypeMatch match in EnumerateBaseTypes(typeName, typeParameterCount))
		{
			hierarchy.Add(match.Type.Name);
			sParentClassDef = match.Type;

			AddInterfaces(match.Type.Interfaces, hierarchy);
		}

		// When no registered type is found at all, the external walk starts from typeName itself.
		if (sParentClassDef == null)
		{
			AddExternalBaseTypes(typeName, typeParameterCount, hierarchy);
		}
		else if (sParentClassDef.BaseClass != null)
		{
			AddExternalBaseTypes(sParentClassDef.BaseClass.QualifiedName, sParentClassDef.BaseClass.TypeParameterCount, hierarchy);
		}

		return hierarchy;
	}
	private static void AddExternalBaseTypes(string typeName, int typeParameterCount, List<string> hierarchy)
	{
		// The walk stops before System.Object only when it is spelled exactly that way; other
		// spellings are looked up like any other name.
		if (typeName == "System.Object")
		{
			return;
		}

		// Project type info is consulted before assembly type info. A class adds its _g803 text
		// and continues with its _g1921 entry. An interface adds its _g803 text without going
		// further. A name that neither source knows is added as given and ends the walk.
		Copyright_LorriVik_g1920 ctdef = FrameworkTypeInfo.ProjectTypes.GetClass(typeName, typeParameterCount) ?? FrameworkTypeInfo.AssemblyTypes.GetClass(typeName, typeParameterCount);
		if (ctdef != null)
		{
			hierarchy.Add(ctdef._g803);
			if (ctdef._g1921 != null)
			{
				AddExternalBaseTypes(ctdef._g1921._g803, ctdef._g1921._g804, hierarchy);
			}
		}
		else
		{
			_g1923 interfaceDef = FrameworkTypeInfo.ProjectTypes.GetInterface(typeName, typeParameterCount) ?? FrameworkTypeInfo.AssemblyTypes.GetInterface(typeName, typeParameterCount);
			if (interfaceDef != null)
			{
				hierarchy.Add(interfaceDef._g803);
			}
			else
			{
				hierarchy.Add(typeName);
			}
		}
	}
	/// <summary>
	/// Adds each interface's name and, for registered interfaces, their inherited interfaces. A
	/// registered interface is added under its found Name only once, and only a newly added one is
	/// expanded. An unregistered one is added under its reference name with no repeat check. A null
	/// list adds nothing.
	/// </summary>
	internal static void AddInterfaces(List<TypeReference> interfaces, List<string> hierarchy)
	{
		if (interfaces == null)
		{
			return;
		}

		string sBaseClassName;
		foreach (TypeReference reference in interfaces)
		{
			TypeDefinition type = FindTypeDefinition(reference.Name, reference.TypeParameterCount, out sBaseClassName);
			if (type != null)
			{
				if (!hierarchy.Contains(sBaseClassName))
				{
					hierarchy.Add(sBaseClassName);
					AddInterfaces(type.Interfaces, hierarchy);
				}
			}
			else
			{
				hierarchy.Add(reference.Name);
			}
		}
	}
	/// <summary>
	/// The base class of the type being parsed, by which the types nested in it are reached.
	/// </summary>
	private static List<string> CurrentBaseClasses
	{
		get
		{
			// Holds at most one name. It is empty when not inside a registered type, or when that
			// type has no base.
			List<string> baseClasses = new List<string>();
			TypeDefinition current = CurrentTypeDefinition;
			if (current != null && current.BaseClass != null)
			{
				baseClasses.Add(current.BaseClass.QualifiedName);
			}
			return baseClasses;
		}
	}
	/// <summary>
	/// The type arguments part of a type name, "(Of ...)" or "&lt;...&gt;", or "" when it has none.
	/// </summary>
	private static string GetTypeParameterText(string typeName)
	{
		// "(Of " is searched first, and "<" only if "(Of " is absent. The result runs from the
		// opening mark to the end; for example, "Dictionary(Of K, V)" gives "(Of K, V)".
		int start = StringFunctions.IndexOfInCode(typeName, "(Of ", 0, false, false, false);
		if (start == -1)
		{
			start = StringFunctions.IndexOfInCode(typeName, '<', 0);
		}
		if (start == -1)
		{
			return "";
		}
		return typeName.Substring(start).Trim();
	}
	/// <summary>
	/// The type name without its type arguments: "List(Of T)" and "List<T>" give "List".
	/// </summary>
	private static string RemoveGenericArguments(string typeName)
	{
		string typeArguments = GetTypeParameterText(typeName);
		if (typeArguments.Length == 0)
		{
			return typeName;
		}
		// Example: for "List(Of T)", which is 10 characters long, the arguments text "(Of T)" is 6
		// long, so the first 4 characters, "List", are kept.
		return typeName.Substring(0, typeName.Length - typeArguments.Length).TrimEnd();
	}
	/// <summary>
	/// Lazily yields each registered type in the base chain, starting with the type named. Each
	/// step finds the type through FindTypeInScope, using the scope recorded where the name was
	/// written. At the start that scope is the current nesting, the handled namespaces and the
	/// current base class. Later it is the base reference's own declaration scope, imports and base
	/// classes. The walk ends when a name is not registered or not found in scope, when a type has
	/// no base, or when a base was already visited.
	/// </summary>
	internal static IEnumerable<BaseTypeMatch> EnumerateBaseTypes(string typeName, int typeParameterCount)
	{
		// Because this is an iterator, the shared visitedTypes set is cleared when enumeration
		// begins, not when the method is called. An enumeration started while another is in
		// progress clears the set the first one relies on.
		visitedTypes.Clear();

		string sNextSimpleClassName = GlobalMembers.GetLastMemberName(typeName);
		string sNextPossiblyQualifiedClassName = typeName;
		int iNextTypeParams = typeParameterCount;
		string sNextActiveQualificationAtDeclaration = PreprocessDirectiveStack.TypeAndNamespaceNesting;
		List<string> oNextImportsList = NestedTypeQualifier.HandledNamespaces;
		List<string> oNextBaseClasses = CurrentBaseClasses;
		bool bNextClassExists = true;

		while (bNextClassExists)
		{
			bNextClassExists = false;

			List<TypeDefinition> oListOfTypes;
			if (typeDefinitions.TryGetValue(sNextSimpleClassName, out oListOfTypes))
			{
				TypeDefinition oFoundType = TypeInference.FindTypeInScope(sNextPossiblyQualifiedClassName, iNextTypeParams, oListOfTypes, sNextActiveQualificationAtDeclaration, oNextBaseClasses, oNextImportsList);
				if (oFoundType != null)
				{
					yield return new BaseTypeMatch(oFoundType, sNextPossiblyQualifiedClassName, sNextSimpleClassName, sNextActiveQualificationAtDeclaration, oNextImportsList, oNextBaseClasses);

					// Visited keys join the simple name and the arity, such as "Box-1" for Box(Of
					// T), so a base chain that loops back stops instead of repeating.
					visitedTypes.Add(sNextSimpleClassName + "-" + iNextTypeParams.ToString());

					if (oFoundType.BaseClass != null)
					{
						sNextSimpleClassName = oFoundType.BaseClass.SimpleName;
						iNextTypeParams = oFoundType.BaseClass.TypeParameterCount;

						if (visitedTypes.Contains(sNextSimpleClassName + "-" + iNextTypeParams.ToString()))
						{
							break;
						}
						else
						{
							bNextClassExists = true;

							sNextPossiblyQualifiedClassName = oFoundType.BaseClass.Name;

							sNextActiveQualificationAtDeclaration = oFoundType.BaseClass.QualificationAtDeclaration;
							oNextImportsList = oFoundType.BaseClass.ImportsList;
							oNextBaseClasses = oFoundType.BaseClass.BaseClasses;
						}
					}
				}
			}
		}
	}

	private static HashSet<string> visitedTypes = new HashSet<string>();
	/// <summary>
	/// Copies the inherited members of every type in baseTypeName's chain into the current type's
	/// tables. Nothing happens outside a registered type, inside an interface, or when the current
	/// type's ClassName equals className. Only the direct base gets type-parameter substitution.
	/// For example, for a class inheriting B(Of Integer) where B is declared as B(Of T), a B
	/// function returning T is copied with return type Integer. Members from B's own bases are
	/// copied unchanged.
	/// </summary>
	internal static void InheritBaseMembers(string baseTypeName, string className, string typeArguments, Dictionary<string, List<FunctionDefinition>> functionsByClass, Dictionary<string, List<FunctionDefinition>> functionsByName, Dictionary<string, List<VariableDefinition>> variablesByClass, Dictionary<string, List<VariableDefinition>> variablesByName, Dictionary<string, List<MemberDefinition>> membersByClass, List<MemberDefinition> inheritedMembers)
	{
		TypeDefinition CurrClassDef = CurrentTypeDefinition;
		if (CurrClassDef == null || CurrClassDef.Kind == TypeCategory.InterfaceType)
		{
			return;
		}
		if (CurrClassDef.ClassName == className)
		{
			return;
		}

		string namespaceName = PreprocessDirectiveStack.NamespaceNesting;
		string sActualNamespaceKeyword = PreprocessDirectiveStack.TypeNesting;

		int ctypeParams;
		List<string> typeArgumentList;
		if (typeArguments.Length > 0)
		{
			// The type arguments give the arity used to find the direct base; without them, the
			// base is looked up with 0 type parameters.
			ctypeParams = InstantCSharp.StaticVars.GetTypeArgumentCount(typeArguments);
			typeArgumentList = InstantCSharp.StaticVars.GetTypeArguments(typeArguments);
		}
		else
		{
			ctypeParams = 0;
			typeArgumentList = null;
		}

		bool bFirstIteration = true;
		List<string> typeParameters;

		foreach (BaseTypeMatch match in EnumerateBaseTypes(baseTypeName, ctypeParams))
		{
			if (bFirstIteration)
			{
				// The first match is the direct base, and its type parameters pair with the given
				// arguments by position. Deeper bases get null lists, so CopyInheritedMembers
				// finds them at any arity and substitutes nothing.
				typeParameters = match.Type.TypeParameters;
				bFirstIteration = false;
			}
			else
			{
				typeParameters = null;
				typeArgumentList = null;
			}

			CopyInheritedMembers(match.Type.Name, typeParameters, typeArgumentList, CurrClassDef.ClassName, CurrClassDef.IsModule, sActualNamespaceKeyword, namespaceName, functionsByClass, functionsByName, variablesByClass, variablesByName, membersByClass, inheritedMembers);
		}
	}
	/// <summary>
	/// Does the interface counterpart of InheritBaseMembers. It runs only inside a registered
	/// interface whose ClassName differs from className, and it needs the named interface to be
	/// registered at the given arity. Its members are copied without type-parameter substitution
	/// and without walking any further up.
	/// </summary>
	internal static void InheritInterfaceMembers(string interfaceName, string className, string typeArguments, Dictionary<string, List<FunctionDefinition>> functionsByClass, Dictionary<string, List<FunctionDefinition>> functionsByName, Dictionary<string, List<VariableDefinition>> variablesByClass, Dictionary<string, List<VariableDefinition>> variablesByName, Dictionary<string, List<MemberDefinition>> membersByClass, List<MemberDefinition> inheritedMembers)
	{
		TypeDefinition CurrClassDef = CurrentTypeDefinition;
		if (CurrClassDef == null || CurrClassDef.Kind != TypeCategory.InterfaceType)
		{
			return;
		}
		if (CurrClassDef.ClassName == className)
		{
			return;
		}

		int ctypeParams = InstantCSharp.StaticVars.GetTypeArgumentCount(typeArguments);
		TypeDefinition interfaceDefinition = FindTypeDefinition(interfaceName, ctypeParams);
		if (interfaceDefinition == null)
		{
			return;
		}

		string namespaceName = PreprocessDirectiveStack.NamespaceNesting;
		string sActualNamespaceKeyword = PreprocessDirectiveStack.TypeNesting;
		if (typeArguments.Length > 0)
		{
			InstantCSharp.StaticVars.GetTypeArguments(typeArguments);
		}

		CopyInheritedMembers(interfaceDefinition.Name, null, null, CurrClassDef.ClassName, CurrClassDef.IsModule, sActualNamespaceKeyword, namespaceName, functionsByClass, functionsByName, variablesByClass, variablesByName, membersByClass, inheritedMembers);
	}

	/// <summary>
	/// Runs only for a non-empty list, and only when both name lists are given and have equal
	/// length. The ref list is then replaced by a new one built from each entry's _g171 value. For
	/// an entry whose TypeName equals a type parameter, _g1542 is called on that value with the
	/// matching argument's namespace (passed through
	/// ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression), bounding type and name.
	/// </summary>
	private static void ReplaceLocalVariableTypeParameters(ref List<ConvertedParameter> localVariables, List<string> typeParameters, List<string> typeArguments)
	{
		if (localVariables == null || localVariables.Count == 0)
		{
			return;
		}
		if (typeParameters != null && typeArguments != null && typeParameters.Count == typeArguments.Count)
		{
			List<ConvertedParameter> sLocalVarTypes = new List<ConvertedParameter>();

			for (int v = 0; v < localVariables.Count; v++)
			{
				ConvertedParameter sCurrentLocalVarType = localVariables[v]._g171;
				sLocalVarTypes.Add(sCurrentLocalVarType);

				for (int t = 0; t < typeParameters.Count; t++)
				{
					if (localVariables[v].TypeName == typeParameters[t])
					{
						string sNamespace, sBoundingType, sTypeName;
						GlobalMembers.SplitTypeName(typeArguments[t], out sNamespace, out sBoundingType, out sTypeName);
						
						string sQualifier;
						if (sBoundingType.Length > 0)
						{
							sQualifier = sBoundingType;
						}
						else
						{
							sQualifier = "";
						}

						string sTypeParams = sTypeName;
						
						sCurrentLocalVarType._g1542(CommonConverter.ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression(sNamespace), sQualifier, sTypeParams);
						break;
					}
				}
			}

			localVariables = sLocalVarTypes;
		}
	}
	/// <summary>
	/// Replaces the type only when its Text exactly equals one of the parameters. The first equal
	/// parameter decides, and the argument at its position is split into namespace, bounding type
	/// and name, from which the new type is built. Example: parameters [K, V] with arguments
	/// [String, Integer] turn a V-typed member into Integer.
	/// </summary>
	private static void ReplaceTypeParameter(ref VariableTypeInfo type, List<string> typeParameters, List<string> typeArguments)
	{
		if (typeParameters != null && typeArguments != null && typeParameters.Count == typeArguments.Count)
		{
			for (int i = 0; i < typeParameters.Count; i++)
			{
				if (type.Text == typeParameters[i])
				{
					string sNamespace, sBoundingType, sTypeName;
					GlobalMembers.SplitTypeName(typeArguments[i], out sNamespace, out sBoundingType, out sTypeName);
					
					string sRefKeyword = CommonConverter.ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression(sNamespace);
					VariableTypeInfo.NormalizeTypeParts(ref sBoundingType, ref sTypeName);
					type = new VariableTypeInfo(sRefKeyword, sBoundingType, sTypeName, false, new IndexPairs(), false);
					return;
				}
			}
		}
	}
	/// <summary>
	/// Copies a base type's members, functions and variables into the tables of the current
	/// nesting, retargeted to className. Members and functions marked IsOverloadResolving go only
	/// into the class tables and are taken even when private. Other non-private entries also go
	/// into inheritedMembers or the by-name tables. Each copy is checked with Contains before it is
	/// added, so an equal entry already present is not added twice.
	/// </summary>
	private static void CopyInheritedMembers(string baseTypeName, List<string> typeParameters, List<string> typeArguments, string className, bool isModule, string containerName, string namespaceName, Dictionary<string, List<FunctionDefinition>> functionsByClass, Dictionary<string, List<FunctionDefinition>> functionsByName, Dictionary<string, List<VariableDefinition>> variablesByClass, Dictionary<string, List<VariableDefinition>> variablesByName, Dictionary<string, List<MemberDefinition>> membersByClass, List<MemberDefinition> inheritedMembers)
	{
		// The existence check uses the number of type parameters. Callers that pass null (no
		// substitution) look up the base at any arity.
		int ctypeParams = (typeParameters == null ? -1 : typeParameters.Count);
		if (!TypeExists(baseTypeName, ctypeParams))
		{
			return;
		}

		// Copies are filed under the current nesting key, while their QualifiedClassName joins
		// namespace, container and className with dots, leaving out empty parts. For example, "N",
		// "", "C" gives "N.C", and "", "Outer", "C" gives "Outer.C".
		string currentClass = PreprocessDirectiveStack.TypeAndNamespaceNesting;

		List<MemberDefinition> regularMembers = null;
		List<MemberDefinition> overloadResolvingParams = null;
		List<MemberDefinition> baseMembers;
		if (membersByClass.TryGetValue(baseTypeName, out baseMembers))
		{
			foreach (MemberDefinition member in baseMembers)
			{
				if (member.IsOverloadResolving)
				{
					if (overloadResolvingParams == null)
					{
						overloadResolvingParams = new List<MemberDefinition>();
					}
					overloadResolvingParams.Add(member);
				}
				else if (!member.IsPrivate)
				{
					if (regularMembers == null)
					{
						regularMembers = new List<MemberDefinition>();
					}
					regularMembers.Add(member);
				}
			}
		}

		if (overloadResolvingParams != null)
		{
			foreach (MemberDefinition source in overloadResolvingParams)
			{
				MemberDefinition copy = source.Clone;

				copy.QualifiedClassName = (namespaceName.Length > 0 ? namespaceName + "." : "") + (containerName.Length > 0 ? containerName + "." : "") + className;

				if (!membersByClass.ContainsKey(currentClass))
				{
					membersByClass.Add(currentClass, new List<MemberDefinition>());
				}
				// Whether a repeat is caught depends on the definition type's equality, since
				// Contains compares each copy with the stored entries.
				if (!membersByClass[currentClass].Contains(copy))
				{
					membersByClass[currentClass].Add(copy);
				}
			}
		}
		if (regularMembers != null)
		{
			foreach (MemberDefinition source in regularMembers)
			{
				MemberDefinition copy = source.Clone;

				copy.QualifiedClassName = (namespaceName.Length > 0 ? namespaceName + "." : "") + (containerName.Length > 0 ? containerName + "." : "") + className;

				if (!membersByClass.ContainsKey(currentClass))
				{
					membersByClass.Add(currentClass, new List<MemberDefinition>());
				}
				if (!membersByClass[currentClass].Contains(copy))
				{
					membersByClass[currentClass].Add(copy);
				}

				// Only members that are not overload-resolving are reported to the caller through
				// inheritedMembers.
				inheritedMembers.Add(copy);
			}
		}

		{
			List<FunctionDefinition> overloadResolvingFunctions = null;
			{
				List<FunctionDefinition> regularFunctions = null;
					{
					List<FunctionDefinition> baseFunctions;
					if (functionsByClass.TryGetValue(baseTypeName, out baseFunctions))
					{
						foreach (FunctionDefinition function in baseFunctions)
						{
							if (function.IsOverloadResolving)
							{
								if (overloadResolvingFunctions == null)
								{
									overloadResolvingFunctions = new List<FunctionDefinition>();
								}
								overloadResolvingFunctions.Add(function);
							}
							else if (!function.IsPrivate)
							{
								if (regularFunctions == null)
								{
									regularFunctions = new List<FunctionDefinition>();
								}
								regularFunctions.Add(function);
							}
						}
					}

					if (overloadResolvingFunctions != null)
					{
						foreach (FunctionDefinition source in overloadResolvingFunctions)
						{
							FunctionDefinition copy = source.Clone;
							copy.ClassName = className;
							copy.Namespace = namespaceName;
							copy.QualifiedClassName = (namespaceName.Length > 0 ? namespaceName + "." : "") + (containerName.Length > 0 ? containerName + "." : "") + className;
							copy.IsInModule = isModule;

							// Each copy's chain gains ";" and the base name, so a chain X becomes
							// "X;B", recording the type the copy came from.
							copy.InheritanceChain = copy.InheritanceChain + ";" + baseTypeName;

							// Only the return type is substituted. ReplaceTypeParameter does
							// nothing when the lists are null or differ in length.
							ReplaceTypeParameter(ref copy.ReturnType, typeParameters, typeArguments);

							if (!functionsByClass.ContainsKey(currentClass))
							{
								functionsByClass.Add(currentClass, new List<FunctionDefinition>());
							}
							if (!functionsByClass[currentClass].Contains(copy))
							{
								functionsByClass[currentClass].Add(copy);
							}
						}
					}
					if (regularFunctions != null)
					{
						foreach (FunctionDefinition source in regularFunctions)
						{
							FunctionDefinition copy = source.Clone;
							copy.ClassName = className;
							copy.Namespace = namespaceName;
							copy.QualifiedClassName = (namespaceName.Length > 0 ? namespaceName + "." : "") + (containerName.Length > 0 ? containerName + "." : "") + className;
							copy.IsInModule = isModule;

							copy.InheritanceChain = copy.InheritanceChain + ";" + baseTypeName;

							ReplaceTypeParameter(ref copy.ReturnType, typeParameters, typeArguments);

							if (!functionsByClass.ContainsKey(currentClass))
							{
								functionsByClass.Add(currentClass, new List<FunctionDefinition>());
							}
							if (!functionsByClass[currentClass].Contains(copy))
							{
								functionsByClass[currentClass].Add(copy);
							}

							// Only functions that are not overload-resolving are also added to
							// functionsByName, under the copy's name.
							CollectionExtensions.AddToList<FunctionDefinition>(functionsByName, copy, copy.Name);
						}
					}
				}
				{
					List<VariableDefinition> overloadResolvingVars = null;
					{
						List<VariableDefinition> regularVariables = null;
						{
							List<VariableDefinition> baseVariables;
							if (variablesByClass.TryGetValue(baseTypeName, out baseVariables))
							{
								foreach (VariableDefinition variable in baseVariables)
								{
									// Variables with _g578 set, and private ones, are never
									// copied. A variable is also skipped when the current nesting
									// already holds one with equal _g582, equal IsStatic and the
									// exact same Name, so a variable already present there takes
									// precedence over the base one.
									if (!variable._g578 && !variable.IsPrivate)
									{
										List<VariableDefinition> existingVariables;
										if (variablesByClass.TryGetValue(currentClass, out existingVariables))
										{
											bool bSkip = false;
											foreach (VariableDefinition existing in existingVariables)
											{
												if (existing._g582 == variable._g582 && existing.IsStatic == variable.IsStatic && existing.Name == variable.Name)
												{
													bSkip = true;
													break;
												}
											}
											if (bSkip)
											{
												continue;
											}
										}

										// Variables with this flag set go only into
										// variablesByClass, like the overload-resolving functions.
										// The rest are also added to variablesByName.
										if (variable.ElvaLin_g800)
										{
											if (overloadResolvingVars == null)
											{
												overloadResolvingVars = new List<VariableDefinition>();
											}
											overloadResolvingVars.Add(variable);
										}
										else if (!variable.IsPrivate)
										{
											if (regularVariables == null)
											{
												regularVariables = new List<VariableDefinition>();
											}
											regularVariables.Add(variable);
										}
									}
								}
							}

							if (overloadResolvingVars != null)
							{
								foreach (VariableDefinition source in overloadResolvingVars)
								{
									VariableDefinition copy = source.Clone;

									copy.ClassName = className;
									copy.Namespace = namespaceName;
									copy.QualifiedClassName = (namespaceName.Length > 0 ? namespaceName + "." : "") + (containerName.Length > 0 ? containerName + "." : "") + className;
									copy.IsInModule = isModule;

									copy.InheritanceChain = copy.InheritanceChain + ";" + baseTypeName;

									// An untyped variable has no Type to substitute, but its local
									// variable list is still processed.
									if (copy.Type != null)
									{
										ReplaceTypeParameter(ref copy.Type, typeParameters, typeArguments);
									}

									// _g799 is passed by ref and may be replaced with a new list
									// holding the substituted entries.
									ReplaceLocalVariableTypeParameters(ref copy._g799, typeParameters, typeArguments);

									if (!variablesByClass.ContainsKey(currentClass))
									{
										variablesByClass.Add(currentClass, new List<VariableDefinition>());
									}
									if (!variablesByClass[currentClass].Contains(copy))
									{
										variablesByClass[currentClass].Add(copy);
									}
								}
							}
							if (regularVariables != null)
							{
								foreach (VariableDefinition source in regularVariables)
								{
									VariableDefinition copy = source.Clone;

									copy.ClassName = className;
									copy.Namespace = namespaceName;
									copy.QualifiedClassName = (namespaceName.Length > 0 ? namespaceName + "." : "") + (containerName.Length > 0 ? containerName + "." : "") + className;
									copy.IsInModule = isModule;

									copy.InheritanceChain = copy.InheritanceChain + ";" + baseTypeName;
									
									if (copy.Type != null)
									{
										ReplaceTypeParameter(ref copy.Type, typeParameters, typeArguments);
									}

									ReplaceLocalVariableTypeParameters(ref copy._g799, typeParameters, typeArguments);

									if (!variablesByClass.ContainsKey(currentClass))
									{
										variablesByClass.Add(currentClass, new List<VariableDefinition>());
									}
									if (!variablesByClass[currentClass].Contains(copy))
									{
										variablesByClass[currentClass].Add(copy);
									}

									// The by-name table gains the copy under its name, which makes
									// it visible to the by-name search in FindVariable.
									CollectionExtensions.AddToList<VariableDefinition>(variablesByName, copy, copy.Name);
								}
							}
						}
					}
				}
			}
		}
	}
}
