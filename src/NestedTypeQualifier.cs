/*
 * Keeps a registry of type names by namespace and uses it to rewrite converted code after Imports
 * statements are read. AddType fills the registry before any lookup. ProcessImportedType then
 * sorts each import into one of two kinds. For a type, it records a QualifiedTypeReference listing
 * that type's nested type names and members. For a namespace, it records TypeRelationship pairs
 * for the namespaces below it. The rewriting passes read those lists afterwards:
 * QualifyTypeReferences and UnqualifyTypeReferences add or strip the containing type in front of
 * nested names, and ReplaceTypeCodes expands partial namespace prefixes. All state is static and
 * shared across these calls.
 */
using System;
using System.Collections.Generic;

internal static class NestedTypeQualifier
{
	/// <summary>
	/// Empties the per-import bookkeeping but keeps the namespace registry, so registered types
	/// survive while the check that each import is handled once starts over.
	/// </summary>
	internal static void ClearTypeState()
	{
		typeRelationships.Clear();
		handledNamespaces.Clear();
		qualifiedTypeReferences.Clear();
		processedNamespaces.Clear();
	}

	/// <summary>
	/// Replaces the global types and drops every registered namespace except those starting with
	/// the word System, Microsoft.Win32, Microsoft.VisualBasic or Microsoft.SqlServer.
	/// </summary>
	internal static void ResetToSystemNamespaces()
	{
		globalTypes = new NamespaceTypes();
		if (typesByNamespace.Count > 0)
		{
			// Keys to drop are gathered first, because removing from a Dictionary while
			// enumerating its Keys throws InvalidOperationException.
			System.Collections.Generic.HashSet<string> hashSet = new System.Collections.Generic.HashSet<string>();
			foreach (string subKey in typesByNamespace.Keys)
			{
				if (!StringFunctions.StartsWithWord(subKey, "System") && !StringFunctions.StartsWithWord(subKey, "Microsoft.Win32") && !StringFunctions.StartsWithWord(subKey, "Microsoft.VisualBasic") && !StringFunctions.StartsWithWord(subKey, "Microsoft.SqlServer"))
				{
					hashSet.Add(subKey);
				}
			}
			foreach (string item in hashSet)
			{
				typesByNamespace.Remove(item);
			}
		}
	}

	/// <summary>
	/// Also tries the name with "System." in front, so "IO" is found when "System.IO" is
	/// registered.
	/// </summary>
	internal static bool ContainsNamespace(string typeName)
	{
		return typesByNamespace.ContainsKey(typeName) || typesByNamespace.ContainsKey("System." + typeName);
	}

	/// <summary>
	/// A linear scan: "Collections.Generic" matches itself or a key such as
	/// "System.Collections.Generic" that ends with it after a period.
	/// </summary>
	internal static bool ContainsNamespaceEnding(string String_namespace)
	{
		foreach (string key in typesByNamespace.Keys)
		{
			if (key == String_namespace || StringFunctions.EndsWithWord(key, "." + String_namespace))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A null or empty namespace sends only the plain name to the global types, without its generic
	/// form; otherwise the namespace entry is created on first use. Case-only duplicates are
	/// ignored by NamespaceTypes.AddType.
	/// </summary>
	internal static void AddType(string @namespace, string identifierWithoutGenericTypeParameters, string identifierWithGenericTypeParameters)
	{
		if (@namespace == null || @namespace.Length == 0)
		{
			globalTypes.AddType(identifierWithoutGenericTypeParameters);
			return;
		}
		NamespaceTypes typeRelationshipsForNamespace;
		if (typesByNamespace.TryGetValue(@namespace, out typeRelationshipsForNamespace))
		{
			typeRelationshipsForNamespace.AddType(identifierWithoutGenericTypeParameters);
			typeRelationshipsForNamespace.AddGenericType(identifierWithGenericTypeParameters);
		}
		else
		{
			NamespaceTypes namespaceTypes = new NamespaceTypes();
			namespaceTypes.AddType(identifierWithoutGenericTypeParameters);
			namespaceTypes.AddGenericType(identifierWithGenericTypeParameters);
			typesByNamespace.Add(@namespace, namespaceTypes);
		}
	}

	/// <summary>
	/// True when a registered namespace equal to typeCode, ignoring case, declares typeName or
	/// typeName + "Attribute". That way an attribute written without its suffix still counts.
	/// NamespaceTypes.Contains also ignores case.
	/// </summary>
	private static bool typeWithCodeValueExists(string typeName, string typeCode)
	{
		foreach (string key in typesByNamespace.Keys)
		{
			if (StringFunctions.EqualsIgnoreCase(key, typeCode))
			{
				if (typesByNamespace[key].Contains(typeName) || typesByNamespace[key].Contains(typeName + "Attribute"))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Returns what follows partialNamespace + "." in each matching key: for "Foo" with keys
	/// "Foo.Bar" and "Foo.Bar.Baz" it gives "Bar" and "Bar.Baz". Returns null rather than an empty
	/// list when nothing matches.
	/// </summary>
	private static List<string> typesContainedInNamespace(string partialNamespace)
	{
		List<string> typesWithPartialNamespace = null;
		foreach (string key in typesByNamespace.Keys)
		{
			if (StringFunctions.StartsWithWord(key, partialNamespace + ".", true, false))
			{
				if (typesWithPartialNamespace == null)
				{
					typesWithPartialNamespace = new List<string>();
				}
				typesWithPartialNamespace.Add(key.Substring(partialNamespace.Length + 1));
			}
		}
		return typesWithPartialNamespace;
	}

	/// <summary>
	/// Example: the pair ("Bar", "Foo.Bar") and the code "Bar.Widget". The identifier after the
	/// period is "Widget". Because namespace "Foo.Bar" declares Widget, "Bar" becomes "Foo.Bar".
	/// Without that check, other identifiers that happen to be followed by "Bar." would be
	/// rewritten too.
	/// </summary>
	private static void ReplaceTypeCode(ref string code, TypeRelationship typeRelationship)
	{
		int nextSearchIndex = -1;
		while ((nextSearchIndex = StringFunctions.IndexOfInCode(code, typeRelationship.typeCode + ".", nextSearchIndex + 1)) > -1)
		{
			// A pair whose typeCode is a basic type name or a keyword is never replaced, though
			// its occurrences are still walked.
			if (TypeInference.IsBasicType(typeRelationship.typeCode) || Copyright_LorriVik.C_Sharp_Keywords.IsVisualBasicKeyword(typeRelationship.typeCode))
			{
				continue;
			}
			int typeCodeEnd = nextSearchIndex + typeRelationship.typeCode.Length;
			// The +1 skips the period that ends the search pattern.
			string replacedType = IdentifierHelper.GetLeadingIdentifier(code.Substring(typeCodeEnd + 1));
			// Only the first segment after the prefix is checked, so "Bar.Widget.Inner" tests
			// "Widget".
			int periodIndex = replacedType.IndexOf('.');
			if (periodIndex > -1)
			{
				replacedType = replacedType.Substring(0, periodIndex);
			}
			if (typeWithCodeValueExists(replacedType, typeRelationship.replacement))
			{
				StringFunctions.ReplaceAt(ref code, nextSearchIndex, typeRelationship.typeCode.Length, typeRelationship.replacement);
			}
		}
	}

	/// <summary>
	/// Gives "." and the index of the next period in code at or after nextSearchIndex; when none is
	/// found, period is empty and the index is negative.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	private static void FindPeriod(string code, int nextSearchIndex, out string period, out int usingStatementIndex)
	{
		usingStatementIndex = StringFunctions.IndexOfInCode(code, '.', nextSearchIndex, false);
		if (usingStatementIndex > -1)
		{
			period = ".";
			return;
		}
		period = "";
	}

	/// <summary>
	/// For each reference not marked skip, runs two passes over the code. The first passes are over
	/// nested type names, which get the namespace, type and generic part in front. The second is
	/// over member entries, which get only the type and generic part. Example: namespace "N", type
	/// "Outer", no generic part and nested name "Inner" turn "Inner" into "N.Outer.Inner".
	/// </summary>
	internal static void QualifyTypeReferences(ref string code, bool usingAlreadyStarted)
	{
		for (int i = 0; i < qualifiedTypeReferences.Count; i++)
		{
			if (!qualifiedTypeReferences[i].skip)
			{
				string typeName = qualifiedTypeReferences[i].typeName;
				List<string> typesWithPartialNamespace = qualifiedTypeReferences[i].nestedTypeNames;
				if (typesWithPartialNamespace != null)
				{
					string universalNamespace = qualifiedTypeReferences[i].namespaceName;
					string partialNamespace = qualifiedTypeReferences[i].genericTypeParameters;
					for (int j = 0; j < typesWithPartialNamespace.Count; j++)
					{
						int nextSearchIndex = -1;
						while ((nextSearchIndex = StringFunctions.IndexOfUnqualifiedWordChecked(code, typesWithPartialNamespace[j], nextSearchIndex + 1, true)) > -1)
						{
							string typePeriodSpace = (universalNamespace.Length > 0 ? universalNamespace + "." : "") + typeName + partialNamespace + "." + typesWithPartialNamespace[j];
							bool removedQuestionMark;

							// The occurrence is rewritten only when this check accepts it;
							// removedQuestionMark asks for a trailing '?' to be trimmed from the
							// inserted name.
							if (DorbevoObjectConversionAssistant.IsConvertibleOperation(code, nextSearchIndex, typesWithPartialNamespace[j], typePeriodSpace, out removedQuestionMark))
							{
								StringFunctions.ReplaceAt(ref code, nextSearchIndex, typesWithPartialNamespace[j].Length, removedQuestionMark ? typePeriodSpace.TrimEnd(new char[] {'?'}) : typePeriodSpace);
							}
							// The search start moves ahead by the length of typeName, the generic
							// part and one period, whether or not the occurrence was replaced.
							nextSearchIndex += typeName.Length + partialNamespace.Length + 1;
						}
					}
				}

				List<_g851> typesOfPartialNamespace = qualifiedTypeReferences[i].nestedTypes;
				if (typesOfPartialNamespace != null)
				{
				string partialNamespace = qualifiedTypeReferences[i].genericTypeParameters;
					for (int j = 0; j < typesOfPartialNamespace.Count; j++)
					{
						int nextSearchIndex = -1;
						while ((nextSearchIndex = StringFunctions.IndexOfUnqualifiedWordChecked(code, typesOfPartialNamespace[j]._g267, nextSearchIndex + 1, true)) > -1)
						{
							LanguageMapTable typeArgumentContext;
							// When _g852 is set, no LanguageMapTable is built and null is passed
							// on; otherwise one is built from the entry's fields.
							if (typesOfPartialNamespace[j]._g852)
							{
								typeArgumentContext = null;
							}
							else
							{
								typeArgumentContext = new LanguageMapTable(typesOfPartialNamespace[j]._g578, false, typesOfPartialNamespace[j].Copyright_LorriVik_g580, typesOfPartialNamespace[j]._g853, typesOfPartialNamespace[j]._g854, typesOfPartialNamespace[j]._g269, false);
							}
							// Only occurrences for which this call returns false are rewritten.
							if (!MemberReferenceMatcher.ElvaLin_g590(code, nextSearchIndex, typesOfPartialNamespace[j]._g267, "", typesOfPartialNamespace[j]._g852, typesOfPartialNamespace[j].Copyright_LorriVik_g855, usingAlreadyStarted, CodeOrigin.SystemAssemblyCode, DimConversionTypes.Global, typeArgumentContext, false, false))
							{
								// A keyword, or a name currently declared as a generic type
								// parameter, ends the search for this entry; the loop moves on to
								// the next entry.
								if (Copyright_LorriVik.C_Sharp_Keywords.IsVisualBasicKeyword(typesOfPartialNamespace[j]._g267) || PreprocessDirectiveStack.DoesGenericTypeParameterExist(typesOfPartialNamespace[j]._g267))
								{
									break;
								}
								// Depending on the entry's flags, empty parentheses after the name
								// are removed, added when _g852 is false and _g269 is zero, or
								// left alone.
								if (typesOfPartialNamespace[j].Copyright_LorriVik_g580)
								{
									LineConversion.RemoveEmptyParentheses(ref code, typesOfPartialNamespace[j]._g267, nextSearchIndex);
								}
								else if (!typesOfPartialNamespace[j]._g852 && typesOfPartialNamespace[j]._g269 == 0)
								{
									bool replacedType;
									LineConversion.AddEmptyParentheses(ref code, out replacedType, typesOfPartialNamespace[j]._g267, nextSearchIndex, false, typesOfPartialNamespace[j]._g578, typesOfPartialNamespace[j]._g854 > 0 && typesOfPartialNamespace[j]._g269 == 0);
								}
								// Unlike the nested-name pass, no namespace is put in front, only
								// Type(Of ...) and a period.
								StringFunctions.ReplaceAt(ref code, nextSearchIndex, typesOfPartialNamespace[j]._g267.Length, typeName + partialNamespace + "." + typesOfPartialNamespace[j]._g267);
								nextSearchIndex += typeName.Length + partialNamespace.Length + 1;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Undoes QualifyTypeReferences. It finds each fully qualified text it would have produced and
	/// puts back the bare name. Each search restarts just after the match, since the replacement is
	/// shorter.
	/// </summary>
	internal static void UnqualifyTypeReferences(ref string code)
	{
		for (int i = 0; i < qualifiedTypeReferences.Count; i++)
		{
			if (!qualifiedTypeReferences[i].skip)
			{
				string typeName = qualifiedTypeReferences[i].typeName;
				List<string> typesWithPartialNamespace = qualifiedTypeReferences[i].nestedTypeNames;
				if (typesWithPartialNamespace != null)
				{
					string universalNamespace = qualifiedTypeReferences[i].namespaceName;
					string partialNamespace = qualifiedTypeReferences[i].genericTypeParameters;
					for (int j = 0; j < typesWithPartialNamespace.Count; j++)
					{
						string typePeriodSpace = (universalNamespace.Length > 0 ? universalNamespace + "." : "") + typeName + partialNamespace + "." + typesWithPartialNamespace[j];
						int nextSearchIndex = -1;
						while ((nextSearchIndex = StringFunctions.IndexOfInCode(code, typePeriodSpace, nextSearchIndex + 1, false, true, false)) > -1)
						{
							bool removedQuestionMark;
							if (DorbevoObjectConversionAssistant.IsConvertibleOperation(code, nextSearchIndex, typePeriodSpace, typesWithPartialNamespace[j], out removedQuestionMark))
							{
								StringFunctions.ReplaceAt(ref code, nextSearchIndex, typePeriodSpace.Length, removedQuestionMark ? typesWithPartialNamespace[j].TrimEnd(new char[] {'?'}) : typesWithPartialNamespace[j]);
							}
						}
					}
				}
				// Member entries are matched without the namespace, the same form the qualifying
				// pass wrote.
				List<_g851> typesOfPartialNamespace = qualifiedTypeReferences[i].nestedTypes;
				if (typesOfPartialNamespace != null)
				{
				string partialNamespace = qualifiedTypeReferences[i].genericTypeParameters;
					for (int j = 0; j < typesOfPartialNamespace.Count; j++)
					{
						int nextSearchIndex = -1;
						while ((nextSearchIndex = StringFunctions.IndexOfInCode(code, typeName + partialNamespace + "." + typesOfPartialNamespace[j]._g267, nextSearchIndex + 1, false, true, false)) > -1)
						{
							StringFunctions.ReplaceAt(ref code, nextSearchIndex, (typeName + partialNamespace + "." + typesOfPartialNamespace[j]._g267).Length, typesOfPartialNamespace[j]._g267);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the registry's own list, so changes by the caller alter it; an unknown namespace
	/// gives a new empty list.
	/// </summary>
	internal static List<string> GetTypesInNamespace(string @namespace)
	{
		NamespaceTypes namespaceTypes;
		if (typesByNamespace.TryGetValue(@namespace, out namespaceTypes))
		{
			return namespaceTypes.TypeNames;
		}
		return new List<string>();
	}

	/// <summary>
	/// Tries three sources in order and returns the first list found; null when none of them knows
	/// the type.
	/// </summary>
	private static List<string> GetNestedTypeNames(string @namespace, int lineNum, string typeName)
	{
		List<string> potentialMatches;
	// An empty namespace leaves just the type name, with no leading period.
	string fullTypeCode = (@namespace.Length > 0 ? @namespace + "." : "") + typeName;

		if (CodeDetailsPass.GetNestedTypes(fullTypeCode, out potentialMatches))
		{
			return potentialMatches;
		}
		if (FrameworkTypeInfo.ProjectTypes.TryGetParameterNames(fullTypeCode, lineNum, out potentialMatches))
		{
			return potentialMatches;
		}
		if (FrameworkTypeInfo.AssemblyTypes.TryGetParameterNames(fullTypeCode, lineNum, out potentialMatches))
		{
			return potentialMatches;
		}
		return null;
	}

	/// <summary>
	/// Replaces typeName with a registered key's spelling when they match ignoring case, or with
	/// that key minus escapes when that form matches. The first matching key in dictionary order
	/// wins; with no match typeName is unchanged.
	/// </summary>
	private static void NormalizeNamespaceCase(ref string typeName)
	{
		foreach (string namespaceName in typesByNamespace.Keys)
		{
			if (StringFunctions.EqualsIgnoreCase(namespaceName, typeName))
			{
				typeName = namespaceName;
				return;
			}
			if (StringFunctions.EqualsIgnoreCase(IdentifierHelper.StripEscapes(namespaceName), typeName))
			{
				typeName = IdentifierHelper.StripEscapes(namespaceName);
				return;
			}
		}
	}

	/// <summary>
	/// typeName comes back in registered spelling. The namespace output is set only when the import
	/// names a type. When addIfTypeNotFound is true, only the lookup runs: nothing is recorded and
	/// alreadyHandled stays false.
	/// </summary>
	internal static void ProcessImportedType(ref string typeName, bool addIfTypeNotFound, out bool alreadyHandled, out bool handledWithGenericTypeParameter, out string @namespace)
	{
		alreadyHandled = false;
		handledWithGenericTypeParameter = false;
		@namespace = "";

		NormalizeNamespaceCase(ref typeName);
		string typeWithoutGenericTypeParameters;
		string genericTypeParameters;
		// Splits off the generic part: "Foo.Bar(Of T)" gives "Foo.Bar" and "(Of T)". TrimEnd with
		// an empty array trims whitespace.
		int openTypeIndex = StringFunctions.IndexOfInCode(typeName, "(Of ", 0, false, true, false);
		if (openTypeIndex > -1)
		{
			genericTypeParameters = typeName.Substring(openTypeIndex);
			typeWithoutGenericTypeParameters = typeName.Substring(0, openTypeIndex).TrimEnd(new char[]{});
		}
		else
		{
			genericTypeParameters = "";
			typeWithoutGenericTypeParameters = typeName;
		}
		handledWithGenericTypeParameter = preProcessTypeWithoutGenericType(typeWithoutGenericTypeParameters, genericTypeParameters, addIfTypeNotFound, out @namespace);

		if (!addIfTypeNotFound)
		{
			// Imported type: its containing namespace is recorded the first time, or reported as
			// already handled later; an empty namespace is never recorded.
			if (handledWithGenericTypeParameter)
			{
				if (handledNamespaces.Contains(@namespace))
				{
					alreadyHandled = true;
				}
				else if (@namespace.Length > 0)
				{
					handledNamespaces.Add(@namespace);
					processedNamespaces.Add(@namespace);
				}
			}
			else
			{
				// A namespace already reached as the container of an imported type counts as
				// handled unless project-level imports are included.
				if (processedNamespaces.Contains(typeName))
				{
			        if (!ConverterOptions.IncludeProjectLevelImports)
			        {
						alreadyHandled = true;
			        }
				}
				else
				{
					if (handledNamespaces.Contains(typeName))
					{
						alreadyHandled = true;
					}
					else
					{
						// First import of a namespace: each registered namespace below it yields a
						// pair such as ("Bar", "Foo.Bar") for ReplaceTypeCodes.
						handledNamespaces.Add(typeName);
						string typeNameWithPartialNamespace;
						List<string> typesWithPartialNamespace = typesContainedInNamespace(typeName);
						if (typesWithPartialNamespace != null)
						{
							for (int i = 0; i < typesWithPartialNamespace.Count; i++)
							{
								typeNameWithPartialNamespace = typeName + "." + typesWithPartialNamespace[i];
								TypeRelationship typeRelationship = new TypeRelationship(typesWithPartialNamespace[i], typeNameWithPartialNamespace);
								typeRelationships.Add(typeRelationship);
							}
						}
					}
				}
			}
		}
	}

	internal static bool IsNamespaceHandled(string @namespace)
	{
		return handledNamespaces.Contains(@namespace);
	}

	/// <summary>
	/// The live list, shared with the import bookkeeping; HandledNamespacesCopy gives a snapshot
	/// instead.
	/// </summary>
	internal static List<string> HandledNamespaces
	{
		get
		{
			return handledNamespaces;
		}
	}

	internal static List<string> HandledNamespacesCopy
	{
		get
		{
			if (handledNamespaces == null)
			{
				return null;
			}
			return new List<string>(handledNamespaces);
		}
	}

	/// <summary>
	/// Returns true when the name resolves to a type rather than a namespace. A name that is itself
	/// a registered namespace skips all lookups and returns false.
	/// </summary>
	private static bool preProcessTypeWithoutGenericType(string typeWithoutGenericTypeParameters, string genericTypeParameters, bool addIfTypeNotFound, out string @namespace)
	{
		@namespace = "";
		bool foundNonSystemNamespace = false;
		if (!typesByNamespace.ContainsKey(typeWithoutGenericTypeParameters))
		{
			bool foundPartialMatch = false;
			int lastPeriodIndex = typeWithoutGenericTypeParameters.Length;
			// Tries prefixes from the right: "A.B.C" checks namespace "A.B" with type "C", then
			// "A" with type "B.C".
			while ((lastPeriodIndex = typeWithoutGenericTypeParameters.LastIndexOf('.', lastPeriodIndex - 1)) > -1)
			{
				string namespaceWithPartialMatch = typeWithoutGenericTypeParameters.Substring(0, lastPeriodIndex);
				string typeNameWithPartialMatch;
				NormalizeNamespaceCase(ref namespaceWithPartialMatch);
				NamespaceTypes uniqueTypeRelationshipsForNamespace;
				if (typesByNamespace.TryGetValue(namespaceWithPartialMatch, out uniqueTypeRelationshipsForNamespace))
				{
					// Finding the namespace is enough to block the fallback below, even when the
					// namespace does not declare the type and the loop goes on to shorter
					// prefixes.
					foundPartialMatch = true;
					typeNameWithPartialMatch = typeWithoutGenericTypeParameters.Substring(lastPeriodIndex + 1);
					if (uniqueTypeRelationshipsForNamespace.Contains(typeNameWithPartialMatch))
					{
						foundNonSystemNamespace = true;
						@namespace = namespaceWithPartialMatch;
						typeNameWithPartialMatch = uniqueTypeRelationshipsForNamespace.GetTypeName(typeNameWithPartialMatch);
						int typeArity = InstantCSharp.StaticVars.GetTypeArgumentCount(genericTypeParameters);
						QualifiedTypeReference q = new QualifiedTypeReference(typeNameWithPartialMatch, genericTypeParameters, addIfTypeNotFound, NamespaceTree.FindNamespaces(namespaceWithPartialMatch, typeArity, typeNameWithPartialMatch), GetNestedTypeNames(namespaceWithPartialMatch, typeArity, typeNameWithPartialMatch), namespaceWithPartialMatch);
						// A type with no nested types or names is not stored, but the search still
						// ends and the import still counts as a type.
						if (q.nestedTypes == null && q.nestedTypeNames == null)
						{
							break;
						}
						qualifiedTypeReferences.Add(q);
						break;
					}
				}
			}


			// Fallback when no prefix is a registered namespace: a known type whose name does not
			// start with the word System is treated as a type with an empty namespace.
			if (!foundPartialMatch && !StringFunctions.StartsWithWord(typeWithoutGenericTypeParameters, "System") && TypeMembers.TypeExists(typeWithoutGenericTypeParameters))
			{
				foundNonSystemNamespace = true;
				int typeArity = InstantCSharp.StaticVars.GetTypeArgumentCount(genericTypeParameters);
				QualifiedTypeReference q = new QualifiedTypeReference(typeWithoutGenericTypeParameters, genericTypeParameters, addIfTypeNotFound, NamespaceTree.FindNamespaces("", typeArity, typeWithoutGenericTypeParameters), GetNestedTypeNames("", typeArity, typeWithoutGenericTypeParameters), "");
				if (q.nestedTypes != null || q.nestedTypeNames != null)
				{
					qualifiedTypeReferences.Add(q);
				}
			}
		}
		return foundNonSystemNamespace;
	}

	internal static void ReplaceTypeCodes(ref string code)
	{
		// Every pattern searched ends in a period, so code without one cannot match.
		if (code.IndexOf('.') == -1)
		{
			return;
		}
		for (int index = 0; index < typeRelationships.Count; index++)
		{
			ReplaceTypeCode(ref code, typeRelationships[index]);
		}
	}

	#region Fields
	/// <summary>
	/// The namespace registry; it survives ClearTypeState and is pruned by ResetToSystemNamespaces.
	/// </summary>
	private static Dictionary<string, NamespaceTypes> typesByNamespace = new Dictionary<string, NamespaceTypes>();
	private static NamespaceTypes globalTypes = new NamespaceTypes();
	/// <summary>
	/// Holds both imported namespaces and the containing namespaces of imported types;
	/// processedNamespaces holds only the latter.
	/// </summary>
	private static List<string> handledNamespaces = new List<string>();
	/// <summary>
	/// Filled during import processing and read by the qualifying and unqualifying passes.
	/// </summary>
	private static List<QualifiedTypeReference> qualifiedTypeReferences = new List<QualifiedTypeReference>();
	private static List<string> processedNamespaces = new List<string>();
	/// <summary>
	/// Pairs read in insertion order by ReplaceTypeCodes.
	/// </summary>
	private static List<TypeRelationship> typeRelationships = new List<TypeRelationship>();
	#endregion

	/// <summary>
	/// typeCode is the trailing part of a namespace below an imported one; replacement is that
	/// namespace in full.
	/// </summary>
	private class TypeRelationship
	{
		internal string typeCode;
		internal string replacement;

		internal TypeRelationship(string typeCode, string replacement)
		{
			this.typeCode = typeCode;
			this.replacement = replacement;
		}
	}
}

/// <summary>
/// The type names one namespace declares, as the code-details pass and the assembly reader add
/// them. Visual Basic names match in any case; GetTypeName gives the name as it was declared.
/// </summary>
internal class NamespaceTypes
{
	/// <summary>
	/// Keeps the first spelling of each name, in the order added.
	/// </summary>
	private List<string> typeNames = new List<string>();
	/// <summary>
	/// Maps a name in any case to its first spelling, so a later name that differs only by case is
	/// dropped by AddType.
	/// </summary>
	private Dictionary<string, string> declaredNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
	private HashSet<string> genericTypeNames = new HashSet<string>();

	internal void AddType(string typeName)
	{
		if (!declaredNames.ContainsKey(typeName))
		{
			declaredNames.Add(typeName, typeName);
			typeNames.Add(typeName);
		}
	}

	/// <summary>
	/// The type's name with its generic type parameters; an empty name is not kept.
	/// </summary>
	internal void AddGenericType(string typeName)
	{
		if (!string.IsNullOrEmpty(typeName))
			genericTypeNames.Add(typeName);
	}

	internal bool Contains(string typeName)
	{
		return declaredNames.ContainsKey(typeName);
	}

	internal string GetTypeName(string typeName)
	{
		string declaredName;
		// An unknown name is returned unchanged.
		return declaredNames.TryGetValue(typeName, out declaredName) ? declaredName : typeName;
	}

	/// <summary>
	/// The live list, not a copy.
	/// </summary>
	internal List<string> TypeNames
	{
		get
		{
			return typeNames;
		}
	}
}

/// <summary>
/// An imported type whose nested types (nestedTypeNames) and shared members (nestedTypes) are
/// written qualified by the type in the converted code. A reference made with skip set (an import
/// only looked up, not converted) is left out of the qualifying passes.
/// </summary>
internal class QualifiedTypeReference
{
	internal string typeName;
	/// <summary>
	/// The "(Of ...)" text including its opening, or empty; the qualifying passes append it
	/// directly after typeName.
	/// </summary>
	internal string genericTypeParameters;
	internal bool skip;
	internal List<_g851> nestedTypes;
	internal List<string> nestedTypeNames;
	/// <summary>
	/// Empty for a type found without a registered containing namespace.
	/// </summary>
	internal string namespaceName;

	internal QualifiedTypeReference(string typeName, string genericTypeParameters, bool skip, List<_g851> nestedTypes, List<string> nestedTypeNames, string namespaceName)
	{
		this.typeName = typeName;
		this.genericTypeParameters = genericTypeParameters;
		this.skip = skip;
		this.nestedTypes = nestedTypes;
		this.nestedTypeNames = nestedTypeNames;
		this.namespaceName = namespaceName;
	}
}
