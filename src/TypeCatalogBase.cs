/*
 * Builds lookup tables of types, members, indexers and class names for one assembly by reflecting
 * over its exported types, then answers name-based queries from the translator. A catalog is
 * either a project catalog, which gets its Assembly later through _g811, or a third-party catalog,
 * which loads its assembly in the constructor. Subclasses run _g818 first to register types, then
 * the member pass, which looks each type up again with the exact finder and so needs that earlier
 * registration. Both passes call back into subclass handlers, which fill the protected
 * registration methods' namespace- and name-keyed dictionaries that the internal query methods
 * read. The special-type flags and the module-entry lists are static, so every catalog in the
 * process shares them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Permissions;
using System.Reflection;
using System.Collections;

using Microsoft.Win32;
using System.Windows.Forms;

internal class TypeCatalogBase
{
	/// <summary>
	/// Callback that _g818 invokes once per registered exported type; isString is true only for the
	/// first System.String seen by any catalog in the process.
	/// </summary>
	protected delegate void _g817(Type type, string namespaceName, string typeName, int genericParameterCount, bool isString);

	/// <summary>
	/// The static module lists below are appended to by _g838, _g836 and _g837 and are shared by
	/// every catalog instance; nothing in this class clears them. This one holds public delegate
	/// types nested in Visual Basic standard modules.
	/// </summary>
	private static System.Collections.Generic.List<DeclarationInfo> moduleNestedOtherTypes = new System.Collections.Generic.List<DeclarationInfo>();
	/// <summary>
	/// Public enums nested in Visual Basic standard modules, recorded by _g838.
	/// </summary>
	private static System.Collections.Generic.List<DeclarationInfo> moduleNestedEnums = new System.Collections.Generic.List<DeclarationInfo>();
	/// <summary>
	/// Public non-primitive value types (structs) nested in Visual Basic standard modules, recorded
	/// by _g838.
	/// </summary>
	private static System.Collections.Generic.List<DeclarationInfo> moduleNestedStructs = new System.Collections.Generic.List<DeclarationInfo>();
	/// <summary>
	/// Public classes nested in Visual Basic standard modules that are neither enums, structs nor
	/// delegates.
	/// </summary>
	private static System.Collections.Generic.List<DeclarationInfo> moduleNestedClasses = new System.Collections.Generic.List<DeclarationInfo>();
	/// <summary>
	/// Entries with minimum and maximum counts and two option flags, added through _g836 and handed
	/// to the line qualifier in _g104.
	/// </summary>
	private static System.Collections.Generic.List<DeclarationInfo> detailedModuleEntries = new System.Collections.Generic.List<DeclarationInfo>();
	/// <summary>
	/// Entries with only names and namespaces, added through _g837 and also handed to the line
	/// qualifier in _g104.
	/// </summary>
	private static System.Collections.Generic.List<DeclarationInfo> simpleModuleEntries = new System.Collections.Generic.List<DeclarationInfo>();

	/// <summary>
	/// Type records from RegisterType, listed under the namespace they were registered with;
	/// duplicates are not checked, and lookups return the first match in list order.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Copyright_LorriVik_g1920>> typesByNamespace = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Copyright_LorriVik_g1920>>(); // namespace of type key, 

	/// <summary>
	/// Type-name records supplied from outside through _g821; _g93 and _g94 search them by arity
	/// and name.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<_g1923>> typeNamesByKey = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<_g1923>>(); // Type Names

	/// <summary>
	/// Class names per namespace added by _g833 with no duplicate check; queried by _g834, _g89 and
	/// the exact-name check that follows _g89.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> primaryClassNames = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();
	/// <summary>
	/// Same shape as primaryClassNames, filled by the second class-name registration method and
	/// queried by _g86, _g87 and the namespace check before them.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> secondaryClassNames = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();

	/// <summary>
	/// Indexers keyed by type name alone, not by namespace, so two namespaces holding a type with
	/// the same name key share one list.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<IndexerInfo>> indexersByType = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<IndexerInfo>>();
	/// <summary>
	/// Type names that own an indexer list, per namespace; a name is added only when its list in
	/// indexersByType is first created, so each appears once.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> indexedTypesByNamespace = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();
	/// <summary>
	/// Every member signature by simple name, overloads appended in registration order; FindMember
	/// scans these lists and returns the first match.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<AssemblyMember>> membersByName = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<AssemblyMember>>();

	/// <summary>
	/// Fields per namespace keyed by field name; because the inner key is only the field name, the
	/// first field of a given name in a namespace wins, even across different declaring types.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, AssemblyMember>> fieldsByNamespace = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, AssemblyMember>>();
	/// <summary>
	/// Enum members per namespace, first registration per name wins, as with fieldsByNamespace.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, AssemblyMember>> enumMembersByNamespace = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, AssemblyMember>>();
	/// <summary>
	/// Type members per namespace kept as a list, so duplicates are kept; _g827 also appends its
	/// LINQ methods here.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<AssemblyMember>> typeMembersByNamespace = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<AssemblyMember>>();
	/// <summary>
	/// Property fields per namespace keyed by name, first registration wins.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, Copyright_LorriVik_g805>> propertyFieldsByNamespace = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, Copyright_LorriVik_g805>>();

	/// <summary>
	/// Process-wide flags set once when a catalog first meets the matching type; since this class
	/// never resets them, only that first occurrence is flagged as special.
	/// </summary>
	private static bool stringTypeFound = false;
	private static bool stringMembersFound = false;
	private static bool convertMembersFound = false;
	private static bool mathMembersFound = false;

	private bool isProjectAssembly; // Set to true if the assembly is for the current project under translation. Set to false if it is a .NET 3rd-party assembly.

	private bool hasAssemblyReference; // Keeps track of if this was given an assembly reference for a project assembly.

	/// <summary>
	/// Set only at the end of _g818 for project catalogs; an early return from that method (no
	/// assembly, or a cancel) leaves it false.
	/// </summary>
	private bool typesExtracted; // Keeps track of if types have been extracted for this assembly.

	private Assembly assembly; // Stores either an assembly, once one is given, or is null.
	private string assemblyName; // Keeps track of either an assembly name, with or without version, or is empty string.
	private bool lowerCaseMemberNames; // Stores a bool that indicates whether the names of 3rd-party members have had the first character lower-cased or not.

	/// <summary>
	/// Tags which of the three special types the member pass is handing to its callback; None is
	/// passed for every other type and for all inherited-interface calls.
	/// </summary>
	internal enum Copyright_LorriVik_g810
	{ 
		None,
		SystemMath,
		SystemString,
		SystemConvert
	}

	//<summary> The constructor for project assemblies </summary>
	//<param name="projectAssemblyName"> The name of the project's assembly. </param>
	internal TypeCatalogBase(string projectAssemblyName)
	{
		// assembly stays null until _g811 supplies it, so both extraction passes return at once
		// before then.
		isProjectAssembly = true;
		assemblyName = projectAssemblyName;
	}

	//<summary> The constructor for 3rd-party assemblies </summary>
	//<param name="assemblyReference"> The reference used to load the 3rd-party assembly. </param>
	//<param name="lowerCaseNames"> A "set only" value indicating whether the names of the assembly's members should begin with a lower case character. </param>
	//<param name="found"> A return value indicating whether the assembly was successfully found. </param>
	internal TypeCatalogBase(string assemblyReference, bool lowerCaseNames, out bool found)
	{
		isProjectAssembly = false;
		// When loading fails, assemblyName and lowerCaseMemberNames keep their default values and
		// found is false; later passes then return at once because assembly is null.
		assembly = FrameworkTypeInfo.LoadAssembly(assemblyReference);

		if (assembly != null)
		{
			assemblyName = assembly.GetName().Name;
			lowerCaseMemberNames = lowerCaseNames;
			found = true;
		}
		else
			found = false;
	}

	/// <summary>
	/// The assembly's short name (or the name it was created with, until the assembly is given).
	/// </summary>
	internal string AssemblyName
	{
		get
		{
			// Returns the field as it stands, so for a failed third-party load this is the field's
			// default value.
			return assemblyName;
		}
	}

	/// <summary>
	/// The assembly has been given to this catalog through _g811.
	/// </summary>
	internal bool HasAssembly
	{
		get
		{
			// Reads the same field as _g813.
			return hasAssemblyReference;
		}
	}

	//<summary> Stores the assembly of the current project. </summary>
	internal void _g811(Assembly projectAssembly)
	{
		// Third-party catalogs ignore this call and keep the assembly loaded by their constructor.
		if (isProjectAssembly)
		{
			assembly = projectAssembly;
			hasAssemblyReference = true;
		}
	}

	//<summary> Get-only property that indicates whether this is a project assembly </summary>
	protected bool _g812
	{
		get
		{
			return isProjectAssembly;
		}
	}

	//<summary> Get-only property used to track if this was given an assembly object reference. </summary>
	internal bool _g813
	{
		get
		{
			return hasAssemblyReference;
		}
	}

	//<summary> Get-only property used to track whether we've extracted our types yet. </summary>
	internal bool _g814
	{
		get
		{
			return typesExtracted;
		}
	}

	/// <summary>
	/// Returns the same field as AssemblyName.
	/// </summary>
	internal string Copyright_LorriVik_g815
	{
		get
		{
			return assemblyName;
		}
	}

	//<summary> Get-only property that returns a bool that indicates whether the names of 3rd-party members have had the first character lower-cased or not. </summary>
	protected bool _g816
	{
		get
		{
			return lowerCaseMemberNames;
		}
	}

	//<summary> Registers every exported type of the assembly and passes each one to the given handler. </summary>
	//<param name="typeHandler"> A method that will be executed on each type of the assembly </param>
	protected void _g818(_g817 typeHandler, Dictionary<string, List<ParameterlessMember>> members)
	{
		try
		{
			// Returning here skips the final step, so typesExtracted stays false.
			if (assembly == null) return;

			// A project catalog named mscorlib first seeds the caller's members dictionary with
			// the parameterless object methods; ToString is built with its last constructor flag
			// set and _g1717 set, the rest with both clear.
			if(isProjectAssembly && assemblyName == "mscorlib")
			{
				foreach(string name in LineConversion.ParameterlessObjectMethods)
				{
					ParameterlessMember reference;
					if(name == "ToString")
					{
						reference = new ParameterlessMember(name, true, "", false, false, true);
						reference._g1717 = true;
					}
					else
						reference = new ParameterlessMember(name, true, "", false, false, false);
					CollectionExtensions.AddToList(members, reference, name);
				}

				// The clear and finalize method names are added with the second constructor flag
				// false, unlike the object methods above.
				foreach(string name in LineConversion.ClearAndFinalizeMethods)
					CollectionExtensions.AddToList(members, new ParameterlessMember(name, false, "", false, false, false), name);
			}

			// An exception from GetExportedTypes itself lands in the outer catch and ends the
			// whole pass.
			foreach (Type t in assembly.GetExportedTypes())
			{
				// Halt if the user canceled translation:
				if (App.CancelRequested == true) return;

				try
				{
					// Third-party types whose names start with an extended character are skipped
					// entirely; project types are never skipped by this test.
					if (isProjectAssembly == false && FrameworkTypeInfo.StartsWithExtendedChar(t.Name) == true) continue;

					string namespaceName;
					string typeName;
					FrameworkTypeInfo.GetTypeNames(t, out namespaceName, out typeName);
					// Types for which GetTypeNames yields an empty name are neither registered nor
					// passed to the handler.
					if (typeName.Length == 0) continue;

					// Flag the first System.String found:
					bool isString;
					// Because stringTypeFound is static, a second assembly that also exports
					// System.String passes false here.
					if(stringTypeFound == false && typeName == "System.String")
					{
						isString = true;
						stringTypeFound = true;
					}
					else
						isString = false;

					// Arity comes from the generic argument count; for example a type declared
					// with two type parameters gives 2, and a non-generic type gives 0.
					int genericTypeParameters;
					if (t.IsGenericType)
						genericTypeParameters = t.GetGenericArguments().Length;
					else
						genericTypeParameters = 0;

					// Registration happens before the handler runs so the handler can already find
					// this type; enums pass null interfaces, so their record has no interface set.
					RegisterType(typeName, namespaceName, genericTypeParameters, t.BaseType, (t.IsEnum) ? null : t.GetInterfaces());

					typeHandler(t, namespaceName, typeName, genericTypeParameters, isString);

					string shortNamespace;
					string shortTypeName;
					// The short name cuts the namespace plus one separator off the full name; for
					// namespace "A.B" and type name "A.B.C" this gives "C", which relies on
					// typeName beginning with the namespace.
					if (t.Namespace != null && t.Namespace.Length > 0)
					{
						shortNamespace = t.Namespace;
						shortTypeName = typeName.Substring(shortNamespace.Length + 1);
					}
					else
					{
						shortNamespace = "";
						shortTypeName = typeName;
					}
					// Types with no namespace are added with an empty namespace and their full
					// name as the short name.
					NestedTypeQualifier.AddType(shortNamespace, shortTypeName, assemblyName);
				}
				catch (Exception ex)
				{
					// A failure in one type is reported only for third-party catalogs when dialogs
					// are not bypassed; project failures are silent, and the loop continues with
					// the next type either way.
					String mesg = "Could not extract types for " + assemblyName + " / Type Failed: " + t.FullName + " / Exception: " + ex.Message;
					if ((isProjectAssembly == false) && (FrameworkTypeInfo.BypassAssemblyResolutionDialogs == false))
						AppUI.DisplayToMessageBoxOrConsole(mesg);
				}
			}
		}
		catch (Exception ex)
		{
			// Reached when the failure is outside the per-type handling, for example while
			// enumerating exported types; the same reporting rule applies.
			String mesg = "Could not extract types for " + assemblyName + ".  Exception: " + ex.Message;
			if ((isProjectAssembly == false) && (FrameworkTypeInfo.BypassAssemblyResolutionDialogs == false))
				AppUI.DisplayToMessageBoxOrConsole(mesg);
		}

		// Set even after caught exceptions, so "extracted" means the pass finished, not that every
		// type succeeded.
		if (isProjectAssembly)
			typesExtracted = true;
	}

	/// <summary>
	/// Callback for the member pass; fromBaseInterface is true when it is called for an inherited
	/// interface, while still carrying the deriving interface's names and type record.
	/// </summary>
	protected delegate void _g819(Type type, Copyright_LorriVik_g1920 typeInfo, string namespaceName, string typeName, Type[] typeParameters, int genericParameterCount, Copyright_LorriVik_g810 specialType, Dictionary<string, List<IndexerInfo>> firstIndexers, Dictionary<string, List<IndexerInfo>> secondIndexers, bool fromBaseInterface);

	/// <summary>
	/// Walks the exported types a second time with the same skip rules as _g818 and hands each one
	/// to the member handler. It looks up the type record that _g818 registered; if that pass has
	/// not run, the handler receives null. Indexer dictionaries from the caller are passed through
	/// unchanged.
	/// </summary>
	protected void Copyright_LorriVik_g820(_g819 memberHandler, Dictionary<string, List<IndexerInfo>> firstIndexers, Dictionary<string, List<IndexerInfo>> secondIndexers)
	{
		try
		{
			if (assembly == null) return;

			foreach (Type t in assembly.GetExportedTypes())
			{
				// Halt if the user canceled translation:
				if (App.CancelRequested == true) return;

				try
				{
					if (isProjectAssembly == false && FrameworkTypeInfo.StartsWithExtendedChar(t.Name) == true)
						continue;

					string namespaceName;
					string typeName;
					FrameworkTypeInfo.GetTypeNames(t, out namespaceName, out typeName);
					if (typeName.Length == 0) continue;

					// Set flag if we find System.String
					// Set flag if we find System.Convert
					// Set flag if we find System.Math
					Copyright_LorriVik_g810 stringsConvertsOrMath;
					// Each static flag is claimed by the first catalog that meets the type, so
					// only one call in the process is tagged for each of System.String,
					// System.Convert and System.Math.
					if (stringMembersFound == false && typeName == "System.String")
					{
						stringsConvertsOrMath = Copyright_LorriVik_g810.SystemString;
						stringMembersFound = true;
					}
					else if (convertMembersFound == false && typeName == "System.Convert")
					{
						stringsConvertsOrMath = Copyright_LorriVik_g810.SystemConvert;
						convertMembersFound = true;
					}
					else if (mathMembersFound == false && typeName == "System.Math")
					{
						stringsConvertsOrMath = Copyright_LorriVik_g810.SystemMath;
						mathMembersFound = true;
					}
					else
						stringsConvertsOrMath = Copyright_LorriVik_g810.None;

					// typeParameters stays null for non-generic types; handlers must allow for
					// that.
					Type[] typeParameters = null;
					int genericTypeParameters;
					if (t.IsGenericType)
					{
						typeParameters = t.GetGenericArguments();
						genericTypeParameters = typeParameters.Length;
					}
					else
						genericTypeParameters = 0;

					// Exact lookup by name and arity, matching how RegisterType stored the record.
					Copyright_LorriVik_g1920 typeResults = _g828(typeName, genericTypeParameters);

					// With lower-cased names, an interface that IsUnderscoredInterface maps to
					// other names is also registered under those names, with no base or
					// interfaces. The handler runs for that alias first, but with the type record
					// found under the original name.
					if (lowerCaseMemberNames == true && FrameworkTypeInfo.IsUnderscoredInterface(t, namespaceName, typeName, out var new_namespace, out var new_type) == true)
					{
						if (t.IsGenericType)
							RegisterType(new_type, new_namespace, t.GetGenericArguments().Length, null, null);
						else
							RegisterType(new_type, new_namespace, 0, null, null);

						memberHandler(t, typeResults, new_namespace, new_type, typeParameters, genericTypeParameters, stringsConvertsOrMath, firstIndexers, secondIndexers, false);
					}

					// The normal call always runs, whether or not an alias call ran above.
					memberHandler(t, typeResults, namespaceName, typeName, typeParameters, genericTypeParameters, stringsConvertsOrMath, firstIndexers, secondIndexers, false);

					// For interfaces, reflection's GetInterfaces returns every inherited
					// interface, including indirect ones, and each is passed with the deriving
					// interface's names, type None and the inherited flag true.
					if (t.IsInterface)
					{
						// Also register the members of the interfaces this interface inherits:
						Type[] implementedInterfaces = t.GetInterfaces();
						foreach (Type baseInterface in implementedInterfaces)
							memberHandler(baseInterface, typeResults, namespaceName, typeName, typeParameters, genericTypeParameters, Copyright_LorriVik_g810.None, firstIndexers, secondIndexers, true);
					}
				}
				catch (Exception ex)
				{
					// Same reporting rule as in _g818: only third-party failures are shown, and
					// only when dialogs are not bypassed.
					String mesg = "Could not extract members for " + assemblyName + " / Type Failed: " + t.FullName + " / Exception: " + ex.Message;
					if ((isProjectAssembly == false) && (FrameworkTypeInfo.BypassAssemblyResolutionDialogs == false))
						AppUI.DisplayToMessageBoxOrConsole(mesg);
				}
			}
		}
		catch (Exception ex)
		{
			String mesg = "Could not extract members for " + assemblyName + ".  Exception: " + ex.Message;
			if ((isProjectAssembly == false) && (FrameworkTypeInfo.BypassAssemblyResolutionDialogs == false))
				AppUI.DisplayToMessageBoxOrConsole(mesg);
		}
	}

	/// <summary>
	/// Appends under the given key without a duplicate check, so a record added twice is found
	/// twice.
	/// </summary>
	internal void _g821(string namespaceName, _g1923 typeInfo)
	{
		if (!typeNamesByKey.ContainsKey(namespaceName))
			typeNamesByKey.Add(namespaceName, new List<_g1923>());

		typeNamesByKey[namespaceName].Add(typeInfo);
	}

	/// <summary>
	/// The key comes from GlobalMembers.GetLastMemberName on the full name, so it must equal the
	/// key used in _g821. The first record with equal arity whose name matches exactly or through
	/// TypeNamesMatch wins; otherwise null.
	/// </summary>
	internal _g1923 _g93(string typeName, int genericParameterCount)
	{
		var typeCaseInsensitive = GlobalMembers.GetLastMemberName(typeName);
		if (typeNamesByKey.ContainsKey(typeCaseInsensitive) == true)
		{
			foreach (var typeInfo in typeNamesByKey[typeCaseInsensitive])
				if (typeInfo._g804 == genericParameterCount)
					if (typeInfo._g803 == typeName || TypeInference.TypeNamesMatch(typeName, typeInfo._g803) == true)
						return typeInfo;
		}
		return null;
	}

	/// <summary>
	/// Convenience overload that drops the found name.
	/// </summary>
	internal bool _g94(string typeName, int genericParameterCount)
	{
		string foundName;
		return _g94(typeName, genericParameterCount, out foundName);
	}

	/// <summary>
	/// An arity of -1 accepts any arity. On success foundName is the stored spelling, which can
	/// differ from the query when only TypeNamesMatch succeeded; on failure it is "".
	/// </summary>
	internal bool _g94(string typeName, int genericParameterCount, out string foundName)
	{
		var typeCaseInsensitive = GlobalMembers.GetLastMemberName(typeName);
		if (typeNamesByKey.ContainsKey(typeCaseInsensitive) == true)
		{
			foreach (_g1923 typeInfo in typeNamesByKey[typeCaseInsensitive])
			{
				if (genericParameterCount == -1 || typeInfo._g804 == genericParameterCount)
					if (typeInfo._g803 == typeName || TypeInference.TypeNamesMatch(typeName, typeInfo._g803) == true)
					{
						foundName = typeInfo._g803;
						return true;
					}
			}
		}
		foundName = "";
		return false;
	}

	/// <summary>
	/// Overloads accumulate in one list per name, in call order, which fixes FindMember's search
	/// order.
	/// </summary>
	protected void _g822(AssemblyMember member)
	{
		List<AssemblyMember> signaturesForName;
		if (membersByName.TryGetValue(member._g267, out signaturesForName))
			signaturesForName.Add(member);
		else
			membersByName.Add(member._g267, new List<AssemblyMember>(new[] { member }));
	}

	/// <summary>
	/// First registration per field name wins; for example, if two types in one namespace both
	/// declare Count, only the first is kept.
	/// </summary>
	protected void _g823(string namespaceName, AssemblyMember field)
	{
		if (fieldsByNamespace.ContainsKey(namespaceName) == false)
			fieldsByNamespace.Add(namespaceName, new Dictionary<string, AssemblyMember>());
		if (fieldsByNamespace[namespaceName].ContainsKey(field._g267) == false)
			fieldsByNamespace[namespaceName][field._g267] = field;
	}

	/// <summary>
	/// skip true drops the member; otherwise the first enum member per name in the namespace wins.
	/// </summary>
	protected void _g824(string namespaceName, AssemblyMember enumMember, bool skip)
	{
		if (skip == false)
		{
			if (enumMembersByNamespace.ContainsKey(namespaceName) == false)
				enumMembersByNamespace.Add(namespaceName, new Dictionary<string, AssemblyMember>());
			if (enumMembersByNamespace[namespaceName].ContainsKey(enumMember._g267) == false)
				enumMembersByNamespace[namespaceName][enumMember._g267] = enumMember;
		}
	}

	/// <summary>
	/// skip true drops the member; otherwise it is appended, duplicates included.
	/// </summary>
	protected void Copyright_LorriVik_g825(string namespaceName, AssemblyMember member, bool skip)
	{
		if (skip == false)
		{
			List<AssemblyMember> properties;
			if (typeMembersByNamespace.TryGetValue(namespaceName, out properties))
				properties.Add(member);
			else
				typeMembersByNamespace.Add(namespaceName, new List<AssemblyMember>(new[] { member }));
		}
	}

	/// <summary>
	/// First property field per name in the namespace wins; later ones are ignored.
	/// </summary>
	protected void _g826(string namespaceName, Copyright_LorriVik_g805 propertyField)
	{
		if (propertyFieldsByNamespace.ContainsKey(namespaceName) == false)
			propertyFieldsByNamespace.Add(namespaceName, new Dictionary<string, Copyright_LorriVik_g805>());
		if (propertyFieldsByNamespace[namespaceName].ContainsKey(propertyField._g267) == false)
			propertyFieldsByNamespace[namespaceName][propertyField._g267] = propertyField;
	}

	/// <summary>
	/// True only for a case-sensitive method match; a match that FindMember made case-insensitively
	/// counts as not found.
	/// </summary>
	internal bool Copyright_LorriVik_g110(string text, string qualifier, ref string trimmedQualifier, string memberName)
	{
		bool wasCaseInsensitive;
		AssemblyMember method = FindMember(text, MemberCategory.Methods, qualifier, ref trimmedQualifier, memberName, false, out wasCaseInsensitive);
		if (wasCaseInsensitive)
			return false;
		return method != null;
	}

	/// <summary>
	/// Same rule for properties; on success propertyFlag carries the member's _g1928.
	/// </summary>
	internal bool _g111(string text, string qualifier, ref string trimmedQualifier, string memberName, out bool propertyFlag)
	{
		propertyFlag = false;

		bool wasCaseInsensitive;
		AssemblyMember property = FindMember(text, MemberCategory.Properties, qualifier, ref trimmedQualifier, memberName, false, out wasCaseInsensitive);
		if (wasCaseInsensitive)
			return false;
		if (property != null)
		{
			propertyFlag = property._g1928;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Exact, case-sensitive lookup of the member name under the exact namespace key.
	/// </summary>
	internal bool _g72(string memberName, string namespaceName)
	{
		return enumMembersByNamespace.ContainsKey(namespaceName) == true && enumMembersByNamespace[namespaceName].ContainsKey(memberName) == true;
	}

	internal bool _g123(string text, string qualifier, string memberName, ref string trimmedQualifier, bool enumOnly)
	{
		// Searches all member kinds, not only fields. When enumOnly is set and GenericElementRetriever is present,
		// that inner flag is returned instead.
		AssemblyMember field = FindMember(text, MemberCategory.None, qualifier, ref trimmedQualifier, memberName, enumOnly, out bool _);
		// Only members with _g1932 set reach the IsEnum checks; any other match returns false.
		if (field != null && field._g1932)
		{
			if (enumOnly == true && field._g1933.GenericElementRetriever != null)
				return field._g1933.GenericElementRetriever.IsEnum;
			return field._g1933.IsEnum;
		}
		return false;
	}

	/// <summary>
	/// Adds the LINQ extension methods from FrameworkTypeInfo.LinqReturnTypes to a type seen as
	/// enumerable, in three stores: typeMembersByNamespace, membersByName and the caller's members.
	/// The four flags classify the type as the generic IEnumerable interface, a generic IEnumerable
	/// implementer, a class (forced by treatAsClass or a generic ICollection implementer), or an
	/// ICollection implementer; the earlier flags exclude the later ones. addedMethodNames stays
	/// null when the type fits none of them.
	/// </summary>
	protected void _g827(bool enumerableFlag, Type type, string typeName, string namespaceName, Dictionary<string, List<AssemblyMember>> members, out List<string> addedMethodNames, bool treatAsClass)
	{
		addedMethodNames = null;

		bool isIEnumerableInterface = (enumerableFlag && treatAsClass == false && type.IsGenericType && typeName == "System.Collections.Generic.IEnumerable");
		bool isEnumerableClass = (treatAsClass == false && isIEnumerableInterface == false && type.IsGenericType && FrameworkTypeInfo.ImplementsGenericIEnumerable(type));
		bool isClass = treatAsClass || (isIEnumerableInterface == false && (isEnumerableClass || type.IsGenericType && FrameworkTypeInfo.ImplementsGenericICollection(type)));
		bool isInterface = (treatAsClass == false && isIEnumerableInterface == false && isEnumerableClass == false && FrameworkTypeInfo.ImplementsICollection(type));

		if (isIEnumerableInterface == false && isEnumerableClass == false && isClass == false && isInterface == false)
			return;

		// Count is added for the generic IEnumerable interface and for class-like types that are
		// neither enumerable classes nor ICollection interfaces; with treatAsClass both of those
		// flags are false, so Count is always added then.
		bool includeCountMethodForIEnumerable = (isIEnumerableInterface || (isClass && isEnumerableClass == false && isInterface == false));

		if (typeMembersByNamespace.ContainsKey(namespaceName) == false)
			typeMembersByNamespace[namespaceName] = new List<AssemblyMember>();

		addedMethodNames = new List<string>();
		foreach (FrameworkTypeInfo.ExtensionReturnType methodFullInfo in FrameworkTypeInfo.LinqReturnTypes)
		{
			if (includeCountMethodForIEnumerable == false && methodFullInfo.MethodName == "Count")
				continue;

			addedMethodNames.Add(methodFullInfo.MethodName);

			// The return type is tied to the method's type-argument index; the second index is -1.
			IndexPairs returnValueHandling = new IndexPairs(methodFullInfo.TypeArgumentIndex, -1);

			Type[] typeArguments = null;
			int typeArgumentsCount;
			// Arity is recomputed for each method, though it depends only on the type.
			if (type.IsGenericType)
			{
				typeArguments = type.GetGenericArguments();
				typeArgumentsCount = typeArguments.Length;
			}
			else
				typeArgumentsCount = 0;

			// Built as a method on typeName; the trailing flags mark it as added here and carry
			// enumerableFlag through.
			AssemblyMember method = new AssemblyMember(MemberCategory.Methods, methodFullInfo.MethodName, methodFullInfo.ReturnType, false, false, typeName, type.IsGenericType, typeArgumentsCount, false, methodFullInfo.TypeParameters, methodFullInfo.ArraySuffix, "", null, 0, returnValueHandling, true, enumerableFlag);
			typeMembersByNamespace[namespaceName].Add(method);
			if (!membersByName.ContainsKey(methodFullInfo.MethodName))
				membersByName.Add(methodFullInfo.MethodName, new List<AssemblyMember>());
			membersByName[methodFullInfo.MethodName].Add(method);
			CollectionExtensions.AddToList<AssemblyMember>(members, method, methodFullInfo.MethodName);
		}
	}

	/// <summary>
	/// Records a type under its namespace, with its direct base type as a one-level record (name
	/// and arity only, no further base or interfaces) and its interfaces as name-and-arity symbols.
	/// The interface set is null when there are none, rather than empty.
	/// </summary>
	private void RegisterType(string typeName, string namespaceName, int genericParameterCount, Type baseType, Type[] interfaces)
	{
		if (typesByNamespace.ContainsKey(namespaceName) == false)
			typesByNamespace.Add(namespaceName, new List<Copyright_LorriVik_g1920>());

		HashSet<External_Symbol> implementedOrDerivedFrom;
		if (interfaces == null || interfaces.Length == 0)
			implementedOrDerivedFrom = null;
		else
		{
			implementedOrDerivedFrom = new HashSet<External_Symbol>();
			foreach (Type j in interfaces)
			{
				int genericTypeParameters;
				if (j.IsGenericType)
					genericTypeParameters = j.GetGenericArguments().Length;
				else
					genericTypeParameters = 0;

				// Only the interface's name is kept; its namespace output is not used.
				FrameworkTypeInfo.GetTypeNames(j, out string declaredNamespace, out string interfaceName);

				implementedOrDerivedFrom.Add(new External_Symbol(interfaceName, genericTypeParameters));
			}
		}

		Copyright_LorriVik_g1920 derivedFromType;
		if (baseType == null)
			derivedFromType = null;
		else
		{
			int genericTypeParameters;
			if (baseType.IsGenericType)
				genericTypeParameters = baseType.GetGenericArguments().Length;
			else
				genericTypeParameters = 0;

			FrameworkTypeInfo.GetTypeNames(baseType, out string _, out string baseTypeName);

			derivedFromType = new Copyright_LorriVik_g1920(baseTypeName, genericTypeParameters, null, null);
		}

		typesByNamespace[namespaceName].Add(new Copyright_LorriVik_g1920(typeName, genericParameterCount, derivedFromType, implementedOrDerivedFrom));
	}

	/// <summary>
	/// Uses the tolerant finder; returns null when the type is not found or was registered without
	/// interfaces.
	/// </summary>
	internal HashSet<External_Symbol> _g91(string typeName, int genericParameterCount)
	{
		var info = FindType(typeName, genericParameterCount);
		return info?._g1922;
	}

	/// <summary>
	/// Ordinal, case-sensitive comparison of the stored name, plus equal arity; the first hit in
	/// registration order is returned.
	/// </summary>
	private Copyright_LorriVik_g1920 FindTypeExact(string typeName, int genericParameterCount)
	{
		string namespaceCaseInsensitive = GlobalMembers.GetLastMemberName(typeName);
		if (typesByNamespace.TryGetValue(namespaceCaseInsensitive, out List<Copyright_LorriVik_g1920> typesInNamespace))
		{
			foreach (Copyright_LorriVik_g1920 t in typesInNamespace)
				if (t._g804 == genericParameterCount && t._g803 == typeName)
					return t;
		}
		return null;
	}

	/// <summary>
	/// Picks the namespace list by the key derived from the type name, then leaves the name
	/// matching inside it to TypeInference.FindType.
	/// </summary>
	private Copyright_LorriVik_g1920 FindType(string typeName, int genericParameterCount)
	{
		string namespaceCaseInsensitive = GlobalMembers.GetLastMemberName(typeName);
		if (typesByNamespace.TryGetValue(namespaceCaseInsensitive, out List<Copyright_LorriVik_g1920> typesInNamespace))
			return TypeInference.FindType(typeName, genericParameterCount, typesInNamespace);
		return null;
	}

	/// <summary>
	/// Exact finder used by the member pass so it gets back the very record _g818 registered.
	/// </summary>
	protected Copyright_LorriVik_g1920 _g828(string typeName, int genericParameterCount)
	{
		return FindTypeExact(typeName, genericParameterCount);
	}

	/// <summary>
	/// Tolerant finder for outside callers.
	/// </summary>
	internal Copyright_LorriVik_g1920 _g128(string typeName, int genericParameterCount)
	{
		return FindType(typeName, genericParameterCount);
	}

	/// <summary>
	/// Returns the stored spelling of the matched type, or "" when nothing matches.
	/// </summary>
	internal string _g113(string typeName, int genericParameterCount)
	{
		Copyright_LorriVik_g1920 info = FindType(typeName, genericParameterCount);
		return info != null ? info._g803 : "";
	}

	/// <summary>
	/// True when at least one type was registered under this exact namespace key.
	/// </summary>
	internal bool _g829(string namespaceName)
	{
		return typesByNamespace.ContainsKey(namespaceName) == true;
	}

	internal bool _g127(string typeName, int genericParameterCount)
	{
		return FindType(typeName, genericParameterCount) != null;
	}

	/// <summary>
	/// Same as the overload above but also gives the stored name, or "" on failure.
	/// </summary>
	internal bool _g127(string typeName, int genericParameterCount, out string foundName)
	{
		Copyright_LorriVik_g1920 info = FindType(typeName, genericParameterCount);
		if (info != null)
		{
			foundName = info._g803;
			return true;
		}
		else
		{
			foundName = "";
			return false;
		}
	}

	/// <summary>
	/// Indexer pass for one type: applies the same lower-case alias renaming as the member pass,
	/// then records indexers of the type and of every inherited interface, all under the final type
	/// name. Unlike the member pass, only the alias names are used once they apply.
	/// </summary>
	protected void Copyright_LorriVik_g830(Type type, string namespaceName, string typeName)
	{
		if (lowerCaseMemberNames == true && FrameworkTypeInfo.IsUnderscoredInterface(type, namespaceName, typeName, out var new_namespace, out var new_type) == true)
		{
			namespaceName = new_namespace;
			typeName = new_type;
		}
		_g831(type, namespaceName, typeName, lowerCaseMemberNames);

		if (type.IsInterface)
		{
			// Also register the indexers of the interfaces this interface inherits:
			Type[] implementedInterfaces = type.GetInterfaces();
			foreach (Type baseInterface in implementedInterfaces)
			{
				_g831(baseInterface, namespaceName, typeName, lowerCaseMemberNames);
			}
		}
	}

	/// <summary>
	/// Records a type's indexed properties as indexer entries under typeName. With lowerCaseNames
	/// it can also record a parameterless default property as a one-parameter entry.
	/// </summary>
	protected void _g831(Type type, string namespaceName, string typeName, bool lowerCaseNames)
	{
		// Only types with a default member are of interest:
		var defaultMembers = type.GetDefaultMembers();
		// GetDefaultMembers returns the members named by the type's DefaultMemberAttribute, so
		// types without one are skipped.
		if (defaultMembers == null || defaultMembers.Length == 0) return;

		var indexerProperties = type.GetProperties(FrameworkTypeInfo.InstanceMembersFlags);
		foreach (var indexProperty in indexerProperties)
		{
			// Properties for which GetAccessorMethod finds no accessor are skipped.
			MethodInfo indexPropertyMethodInfo = FrameworkTypeInfo.GetAccessorMethod(indexProperty);
			if (indexPropertyMethodInfo == null) continue;

			var parameters = indexProperty.GetIndexParameters();
			if (parameters != null)
			{
				if (parameters.Length > 0)
				{
					FrameworkTypeInfo.GetTypeNameParts(indexProperty.PropertyType, out var typeNamespace, out var propertyTypeName, out var typeParamsList);

					string normalizedType;

					// For Visual Basic sources the recorded type uses the Of-key form and
					// parentheses instead of angle brackets and square brackets; otherwise the
					// name parts are concatenated as they are.
					if (App.SourceLanguage == CodeLanguage.VBCode)
						normalizedType = typeNamespace + InstantCSharp.StaticVars.ConvertAngleBracketsToOfKey(propertyTypeName) + GlobalMembers.BracketsToParentheses(typeParamsList);
					else
						normalizedType = typeNamespace + propertyTypeName + typeParamsList;

					// The last parameter can have the params attribute:
					var lastParamHasParamsAttribute = Attribute.IsDefined(parameters[parameters.Length - 1], typeof(ParamArrayAttribute));

					// The first indexer for a type name creates its list and records the name
					// under its namespace exactly once.
					if (!indexersByType.ContainsKey(typeName))
					{
						indexersByType.Add(typeName, new List<IndexerInfo>());

						if (!indexedTypesByNamespace.ContainsKey(namespaceName))
							indexedTypesByNamespace.Add(namespaceName, new List<string>());

						indexedTypesByNamespace[namespaceName].Add(typeName);
					}

					// Minimum and maximum parameter counts are both the index parameter count; a
					// generic-parameter property type stores its position, any other type -1.
					indexersByType[typeName].Add(new IndexerInfo(indexProperty.Name, parameters.Length, parameters.Length, normalizedType, indexProperty.PropertyType.IsGenericParameter ? indexProperty.PropertyType.GenericParameterPosition : -1, lastParamHasParamsAttribute, false));

					// Stop once there are as many indexers as default members,
					// unless member names are lower-cased:
					if (indexersByType[typeName].Count == defaultMembers.Length && lowerCaseNames == false)
						break;
				}
				else
				{
					// A parameterless default property:
					if (lowerCaseNames == true && defaultMembers != null && defaultMembers.Length == 1 && indexProperty.Name == defaultMembers[0].Name)
					{
						// Reached only with lower-cased names and exactly one default member named
						// like this property; it is recorded with parameter counts of 1, no params
						// flag and the last flag set, and the loop then stops.
						FrameworkTypeInfo.GetTypeNameParts(indexProperty.PropertyType, out var typeNamespace, out var propertyTypeName, out var typeParamsList);

						string normalizedType;
						if (App.SourceLanguage == CodeLanguage.VBCode)
							normalizedType = typeNamespace + InstantCSharp.StaticVars.ConvertAngleBracketsToOfKey(propertyTypeName) + GlobalMembers.BracketsToParentheses(typeParamsList);
						else
							normalizedType = typeNamespace + propertyTypeName + typeParamsList;

						if (!indexersByType.ContainsKey(typeName))
						{
							indexersByType.Add(typeName, new List<IndexerInfo>());

							if (!indexedTypesByNamespace.ContainsKey(namespaceName))
								indexedTypesByNamespace.Add(namespaceName, new List<string>());

							indexedTypesByNamespace[namespaceName].Add(typeName);
						}

						indexersByType[typeName].Add(new IndexerInfo(indexProperty.Name, 1, 1, normalizedType, indexProperty.PropertyType.IsGenericParameter ? indexProperty.PropertyType.GenericParameterPosition : -1, false, true));
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Requires the namespace to have indexed types, then accepts an exact key anywhere in
	/// indexersByType, whatever its namespace, or a TypeNamesMatch against that namespace's
	/// recorded names.
	/// </summary>
	internal bool _g76(string typeName, string namespaceName)
	{
		if (indexedTypesByNamespace.TryGetValue(namespaceName, out var typeNames))
		{
			if (indexersByType.ContainsKey(typeName))
				return true;
			foreach (string indexedTypeName in typeNames)
			{
				if (TypeInference.TypeNamesMatch(typeName, indexedTypeName))
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The namespace only gates the search; TypeInference.FindType then searches the whole
	/// type-keyed dictionary. Returns null when the namespace has no indexed types.
	/// </summary>
	internal List<IndexerInfo> _g77(string typeName, string namespaceName)
	{
		if (indexedTypesByNamespace.ContainsKey(namespaceName) == false)
			return null;

		return TypeInference.FindType(typeName, indexersByType);
	}

	/// <summary>
	/// The indexers found in this assembly, keyed by type name; the catalogs of a cache pass them
	/// to one another when they link inherited members.
	/// </summary>
	internal Dictionary<string, List<IndexerInfo>> IndexersByType
	{
		get
		{
			return indexersByType;
		}
	}

	/// <summary>
	/// Exact type-name lookup with no namespace gate; null when absent.
	/// </summary>
	internal List<IndexerInfo> _g78(string typeName)
	{
		if (indexersByType.TryGetValue(typeName, out List<IndexerInfo> value) == true)
		{
			return value;
		}
		return null;
	}

	/// <summary>
	/// Returns the first recorded indexer's _g272; lists are created only just before an entry is
	/// added, so a found list is not empty. Returns "" when the type has no indexers.
	/// </summary>
	protected string _g832(string typeName)
	{
		if (indexersByType.TryGetValue(typeName, out List<IndexerInfo> value) == true)
		{
			return value[0]._g272;
		}
		return "";
	}

	/// <summary>
	/// Exposes the same live dictionary as IndexersByType, so callers' changes are seen here.
	/// </summary>
	internal Dictionary<string, List<IndexerInfo>> _g69 => indexersByType;

	/// <summary>
	/// Appends without a duplicate check.
	/// </summary>
	protected void _g833(string className, string namespaceName)
	{
		if (primaryClassNames.TryGetValue(namespaceName, out List<string> classNames))
			classNames.Add(className);
		else
			primaryClassNames.Add(namespaceName, new List<string>(new[] { className }));
	}

	internal bool _g834(string namespaceName)
	{
		return primaryClassNames.ContainsKey(namespaceName);
	}

	/// <summary>
	/// For each name, exact equality first, then TypeNamesMatch; the first name that passes returns
	/// true.
	/// </summary>
	internal bool _g89(string typeName, string namespaceName)
	{
		if (primaryClassNames.TryGetValue(namespaceName, out List<string> classNames))
			foreach (string className in classNames)
			{
				if (typeName == className)
					return true;
				if (TypeInference.TypeNamesMatch(typeName, className))
					return true;
			}
		return false;
	}

	/// <summary>
	/// Exact Contains under the key derived from the full type name, with no tolerant matching.
	/// </summary>
	internal bool Copyright_LorriVik_g90(string typeName)
	{
		string namespaceCaseInsensitive = GlobalMembers.GetLastMemberName(typeName);
		if (primaryClassNames.TryGetValue(namespaceCaseInsensitive, out List<string> classNames))
			return classNames.Contains(typeName);
		return false;
	}

	/// <summary>
	/// Same append rule as _g833, but into secondaryClassNames.
	/// </summary>
	protected void Copyright_LorriVik_g835(string className, string namespaceName)
	{
		if (secondaryClassNames.TryGetValue(namespaceName, out List<string> classNames))
			classNames.Add(className);
		else
			secondaryClassNames.Add(namespaceName, new List<string>(new[] { className }));
	}

	/// <summary>
	/// True when any secondary class name was registered under this exact namespace.
	/// </summary>
	internal bool Copyright_LorriVik_g85(string namespaceName)
	{
		return secondaryClassNames.ContainsKey(namespaceName);
	}

	/// <summary>
	/// Same matching as _g89, against secondaryClassNames.
	/// </summary>
	internal bool _g86(string typeName, string namespaceName)
	{
		if (secondaryClassNames.TryGetValue(namespaceName, out List<string> classNames))
			foreach (string className in classNames)
			{
				if (typeName == className)
					return true;
				if (TypeInference.TypeNamesMatch(typeName, className))
					return true;
			}
		return false;
	}

	/// <summary>
	/// Exact Contains under the derived key, against secondaryClassNames.
	/// </summary>
	internal bool _g87(string typeName)
	{
		string namespaceCaseInsensitive = GlobalMembers.GetLastMemberName(typeName);
		if (secondaryClassNames.TryGetValue(namespaceCaseInsensitive, out List<string> classNames))
			return classNames.Contains(typeName);
		return false;
	}

	/// <summary>
	/// Appends to a static list, so the entry is seen by every catalog's _g104.
	/// </summary>
	internal void _g836(string name, string namespaceName, int minimumCount, int maximumCount, string containingNamespace, bool firstOption, bool secondOption)
	{
		detailedModuleEntries.Add(new DeclarationInfo(name, namespaceName, containingNamespace, minimumCount, maximumCount, firstOption, secondOption));
	}

	/// <summary>
	/// Same as _g836 but without counts or option flags.
	/// </summary>
	internal void _g837(string name, string namespaceName, string containingNamespace)
	{
		simpleModuleEntries.Add(new DeclarationInfo(name, namespaceName, containingNamespace));
	}

	/// <summary>
	/// Standard modules are recognised as sealed types carrying the Visual Basic
	/// StandardModuleAttribute, matched through the attribute object's ToString text. In the first
	/// pass only the "Support" namespace is checked. Their public nested types are sorted into the
	/// static lists.
	/// </summary>
	internal void _g838(Type type, string namespaceName, bool firstPass, out bool isStandardModule)
	{
		isStandardModule = false;

		if (type.IsSealed == true)
			if (firstPass == false || namespaceName == "Support")
				foreach (object customAttribute in type.GetCustomAttributes(true))
					if (customAttribute.ToString() == "Microsoft.VisualBasic.CompilerServices.StandardModuleAttribute")
					{
						isStandardModule = true;
						Type[] nestedTypes = type.GetNestedTypes(BindingFlags.Public);
						foreach (Type nestedType in nestedTypes)
						{
							// Enums are tested first because they are also value types; delegates
							// are tested before IsClass because delegates are classes; nested
							// interfaces land in no list.
							if (nestedType.IsEnum == true)
								moduleNestedEnums.Add(new DeclarationInfo(nestedType.Name, namespaceName, type.Namespace));
							else if (nestedType.IsValueType == true && nestedType.IsPrimitive == false)
								moduleNestedStructs.Add(new DeclarationInfo(nestedType.Name, namespaceName, type.Namespace));
							else if (FrameworkTypeInfo.IsDelegateType(nestedType, namespaceName) == true)
								moduleNestedOtherTypes.Add(new DeclarationInfo(nestedType.Name, namespaceName, type.Namespace));
							else if (nestedType.IsClass == true)
								moduleNestedClasses.Add(new DeclarationInfo(nestedType.Name, namespaceName, type.Namespace));
						}
					}
	}

	/// <summary>
	/// Does nothing while both entry lists are empty; optionB and optionA reach the qualifier in
	/// that order.
	/// </summary>
	internal void _g104(ref string text, bool optionA, bool optionB, bool optionC)
	{
		if (detailedModuleEntries.Count > 0 || simpleModuleEntries.Count > 0)
			VBConverter.TypeNameQualifier.QualifyTypeNamesInLine(detailedModuleEntries, simpleModuleEntries, ref text, "", optionB, optionA, optionC);
	}

	/// <summary>
	/// Qualifies names of types nested in modules only when at least one of the four static lists
	/// has entries.
	/// </summary>
	internal void Copyright_LorriVik_g105(ref string text, string context, bool firstOption, bool secondOption)
	{
		if (moduleNestedClasses.Count > 0 || moduleNestedStructs.Count > 0 || moduleNestedEnums.Count > 0 || moduleNestedOtherTypes.Count > 0)
			VBConverter.TypeNameQualifier.QualifyTypeNames(moduleNestedClasses, moduleNestedStructs, moduleNestedEnums, moduleNestedOtherTypes, ref text, context, firstOption, secondOption);
	}

	/// <summary>
	/// Copies into target the members of one type, searching this namespace's type members, enum
	/// members, fields and property fields in that order. The first member whose declaring type
	/// contains typeName and passes TypeNamesMatch fixes projectDefinedType, and later members must
	/// then equal it exactly. For example, once "NS.Foo" is fixed, members of "NS.FooBar" are
	/// skipped. Returns true when any member matched.
	/// </summary>
	internal bool _g124(string typeName, string namespaceName, string target, int genericParameterCount)
	{
		string projectDefinedType;
		projectDefinedType = "";

		if (typeMembersByNamespace.TryGetValue(namespaceName, out List<AssemblyMember> members))
		{
			foreach (AssemblyMember member in members)
			{
				if (Extensions.IndexOfOrdinal(member._g806, typeName) > -1 && member._g1927 == genericParameterCount)
				{
					bool added;
					if (projectDefinedType.Length > 0)
					{
						if (member._g806 == projectDefinedType)
							added = true;
						else
							added = false;
					}
					else
					{
						if (TypeInference.TypeNamesMatch(typeName, member._g806))
						{
							added = true;
							projectDefinedType = member._g806;
						}
						else
							added = false;
					}

					if (added)
					{
						GlobalVars.AddFieldFromDeclaration(member, target, isProjectAssembly);
					}
				}
			}
		}

		if (enumMembersByNamespace.TryGetValue(namespaceName, out Dictionary<string, AssemblyMember> enumMembers))
		{
			foreach (string enumMemberName in enumMembers.Keys)
			{
				if (Extensions.IndexOfOrdinal(enumMembers[enumMemberName]._g806, typeName) > -1 && enumMembers[enumMemberName]._g1927 == genericParameterCount)
				{
					bool added;
					if (projectDefinedType.Length > 0)
					{
						if (enumMembers[enumMemberName]._g806 == projectDefinedType)
							added = true;
						else
							added = false;
					}
					else
					{
						if (TypeInference.TypeNamesMatch(typeName, enumMembers[enumMemberName]._g806))
						{
							added = true;
							projectDefinedType = enumMembers[enumMemberName]._g806;
						}
						else
							added = false;
					}

					if (added == true)
					{
						GlobalVars.AddSimpleFieldFromDeclaration(enumMembers[enumMemberName], target, isProjectAssembly);
					}
				}
			}
		}

		if (fieldsByNamespace.TryGetValue(namespaceName, out Dictionary<string, AssemblyMember> fields))
		{
			foreach (string fieldName in fields.Keys)
			{
				if (Extensions.IndexOfOrdinal(fields[fieldName]._g806, typeName) > -1 && fields[fieldName]._g1927 == genericParameterCount)
				{
					bool added;
					if (projectDefinedType.Length > 0)
					{
						if (fields[fieldName]._g806 == projectDefinedType)
							added = true;
						else
							added = false;
					}
					else
					{
						if (TypeInference.TypeNamesMatch(typeName, fields[fieldName]._g806))
						{
							added = true;
							projectDefinedType = fields[fieldName]._g806;
						}
						else
							added = false;
					}

					if (added == true)
					{
						GlobalVars.AddPropertyFromDeclaration(fields[fieldName], target, isProjectAssembly);
					}
				}
			}
		}

		// Property fields are matched without the arity test that the three stores above apply.
		if (propertyFieldsByNamespace.TryGetValue(namespaceName, out Dictionary<string, Copyright_LorriVik_g805> propertyFields))
		{
			foreach (string fieldName in propertyFields.Keys)
			{
				if (Extensions.IndexOfOrdinal(propertyFields[fieldName]._g806, typeName) > -1)
				{
					bool added;
					if (projectDefinedType.Length > 0)
					{
						if (propertyFields[fieldName]._g806 == projectDefinedType)
							added = true;
						else
							added = false;
					}
					else
					{
						if (TypeInference.TypeNamesMatch(typeName, propertyFields[fieldName]._g806))
						{
							added = true;
							projectDefinedType = propertyFields[fieldName]._g806;
						}
						else
							added = false;
					}

					if (added == true)
					{
						GlobalVars.RegisterMember(propertyFields[fieldName], target);
					}
				}
			}
		}

		return projectDefinedType.Length > 0;
	}

	/// <summary>
	/// Returns the two stored parts of the property's type joined, when the property exists under
	/// the key derived from the type name and its declaring type matches; otherwise "".
	/// </summary>
	internal string Copyright_LorriVik_g95(string typeName, string propertyName)
	{
		string namespaceCaseInsensitive = GlobalMembers.GetLastMemberName(typeName);
		if (propertyFieldsByNamespace.ContainsKey(namespaceCaseInsensitive))
		{
			Dictionary<string, Copyright_LorriVik_g805> propertyFields = propertyFieldsByNamespace[namespaceCaseInsensitive];
			if (propertyFields.ContainsKey(propertyName))
			{
				if (TypeInference.TypeNamesMatch(typeName, propertyFields[propertyName]._g806))
				{
					return propertyFields[propertyName]._g807 + propertyFields[propertyName]._g808;
				}
			}
		}
		return "";
	}

	/// <summary>
	/// Resolves the namespace, type and array-suffix parts of a member's data type. Outputs stay ""
	/// and the result is false for empty text, for no match, or for a match without _g1932.
	/// </summary>
	internal bool Copyright_LorriVik_g125(string text, string qualifier, ref string trimmedQualifier, string memberName, out string resultNamespace, out string resultType, out string resultParamsList, bool enumOnly)
	{
		resultNamespace = "";
		resultType = "";
		resultParamsList = "";

		if (text.Length == 0) return false;

		AssemblyMember field = FindMember(text, MemberCategory.None, qualifier, ref trimmedQualifier, memberName, enumOnly, out var wasCaseInsensitive);

		if (field != null && field._g1932)
		{
			// Enum-only searches and case-insensitive matches take their parts from
			// GlobalMembers.GetDataTypeParts, and its failure returns false.
			if (enumOnly == true || wasCaseInsensitive == true)
			{
				if(GlobalMembers.GetDataTypeParts(field._g1933, text, wasCaseInsensitive, out var fieldNamespace, out var fieldType, out var fieldParamsList) == true)
				{
					resultNamespace = fieldNamespace;
					resultType = fieldType;
					resultParamsList = fieldParamsList;
					return true;
				}
				return false;
			}
			else
			{
				// Generic resolution is tried when the context has a secondary part, or a primary
				// part with a non-empty trimmed qualifier; the search key is the undefined-types
				// key for a secondary context and "" otherwise.
				if (field._g1933._Context.HasSecondary == true || (field._g1933._Context.HasPrimary == true && trimmedQualifier != null && trimmedQualifier.Length > 0))
				{
					string namepaceOfSearch;
					if (field._g1933._Context.HasSecondary == true)
						namepaceOfSearch = InstantCSharp.StaticVars.GetUndefinedTypesKey(text);
					else
						namepaceOfSearch = "";
					string namespaceForReference = field._g1933.Text;
					string typeForReference = field._g1933.GenericText;
					string paramsListForReference = field._g1933._ArrayText;
					if (InstantCSharp.StaticVars.ResolveGenericParameterType(namepaceOfSearch, field._g1933._Context, qualifier, ref namespaceForReference, ref typeForReference, ref paramsListForReference) == true)
					{
						resultNamespace = namespaceForReference;
						resultType = typeForReference;
						resultParamsList = paramsListForReference;
						return true;
					}
				}
				// When resolution is skipped or fails, the member's stored parts are returned
				// unchanged and the result is still true.
				resultNamespace = field._g1933.Text;
				resultType = field._g1933.GenericText;
				resultParamsList = field._g1933._ArrayText;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Classifies the found member; a member of any other category still returns true with all kind
	/// flags false.
	/// </summary>
	internal bool _g126(string text, string qualifier, ref string trimmedQualifier, string memberName, bool enumOnly, out bool isField, out bool isMethod, out bool isProperty, out bool propertyFlag, out bool matchedByCaseOnly)
	{
		isField = false;
		isMethod = false;
		isProperty = false;
		propertyFlag = false;
		matchedByCaseOnly = false;

		AssemblyMember member = FindMember(text, MemberCategory.None, qualifier, ref trimmedQualifier, memberName, enumOnly, out var wasCaseInsensitive);

		if (member != null)
		{
			switch (member.Copyright_LorriVik_g1925)
			{
				case MemberCategory.Fields:
					isField = true;
					break;

				case MemberCategory.Methods:
					isMethod = true;
					break;

				case MemberCategory.Properties:
					isProperty = true;
					propertyFlag = member._g1928;
					break;
			}
			// True only when the match ignored case and the member's _g796 is clear.
			matchedByCaseOnly = wasCaseInsensitive && !member._g796;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Looks a member up by exact, case-sensitive name and returns the first overload that passes
	/// every test in list order. Each candidate must match the category (None accepts all) and the
	/// text check in MemberReferenceMatcher._g592, and enumOnly admits only members with _g1932 and
	/// an enumerable type. Finally its declaring type must match the raw qualifier or the trimmed
	/// one.
	/// </summary>
	private AssemblyMember FindMember(string text, MemberCategory memberKind, string qualifier, ref string trimmedQualifier, string memberName, bool enumOnly, out bool caseInsensitiveMatch)
	{
		caseInsensitiveMatch = false;

		if (membersByName == null || membersByName.Count == 0) return null;

		// Empty text never matches, whatever the name.
		if (text.Length == 0) return null;

		List<AssemblyMember> signaturesForName;
		if (membersByName.ContainsKey(memberName))
			signaturesForName = membersByName[memberName];
		else
			return null;

		for (int i = 0; i < signaturesForName.Count; i++)
		{
			if (memberKind == MemberCategory.None || memberKind == signaturesForName[i].Copyright_LorriVik_g1925)
			{
				if (MemberReferenceMatcher._g592(text, signaturesForName[i].Copyright_LorriVik_g1925, memberName, signaturesForName[i]._g1929, signaturesForName[i]._g1929, true, out var wasCaseInsensitive))
				{
					if (enumOnly == false || (signaturesForName[i]._g1932 == true && signaturesForName[i]._g1933.IsEnumerable == true))
					{
						// A case-insensitive match is accepted only for a member with _g1932 and
						// IsIndexable set and IsEnumerable clear.
						if (wasCaseInsensitive == false || (signaturesForName[i]._g1932 == true && signaturesForName[i]._g1933.IsIndexable == true && signaturesForName[i]._g1933.IsEnumerable == false))
						{
							// When this flag on the member is set, the raw qualifier is compared
							// with the declaring type before any trimming.
							if (signaturesForName[i].Copyright_LorriVik_g795 && TypeInference.TypeNamesMatch(qualifier, signaturesForName[i]._g806))
							{
								caseInsensitiveMatch = wasCaseInsensitive;
								return signaturesForName[i];
							}
							// The trimmed qualifier is computed once, on first need, and returned
							// through ref so later calls reuse it; null means not yet computed.
							if (trimmedQualifier == null)
								trimmedQualifier = TypeInference.GetExpressionTypeName(qualifier, true);
							// An empty trimmed qualifier never matches here, so only the
							// raw-qualifier test above can succeed then.
							if (trimmedQualifier.Length > 0 && TypeInference.TypeNamesMatch(trimmedQualifier, signaturesForName[i]._g806))
							{
								caseInsensitiveMatch = wasCaseInsensitive;
								return signaturesForName[i];
							}
						}
					}
				}
			}
		}
		return null;
	}
}
