/*
 * Builds lookup tables from one assembly's exported types and members and answers name-based
 * queries against them. A standard instance knows only names until RegisterAssembly supplies the
 * Assembly, while the other constructor loads the assembly from a file location. Two Extract
 * passes walk the exported types and hand each one to a delegate: the type pass records a TypeMap
 * per type, and the member pass looks up that map. The member pass therefore gets a non-null map
 * only after the type pass has run. The delegates fill the protected AddTo tables, and the
 * internal query methods later search those tables by member or type name. The static flags are
 * shared by every instance, so System.String, Convert and Math are each flagged as special only
 * once per process.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

class DotNetSourceReferences
{
	/// <summary>
	/// Set only by the name-based constructor. It lets RegisterAssembly take effect, bypasses
	/// dead-type filtering and silences extraction error messages.
	/// </summary>
	private bool _isStandard = false;
	private bool _assemblyRegistered = false;
	private Assembly _assemblyReference = null;
	private string _assemblyFullName = "";
	private string _assemblyName = "";
	private bool _allowInherited = false;
	/// <summary>
	/// These static flags are never reset here, so across all instances only the first type named
	/// System.String, Convert or Math gets its special flag.
	/// </summary>
	private static bool _isStringFound;
	private static bool _isStringStaticsFound;
	private static bool _isConvertStaticsFound;
	private static bool _isMathStaticsFound;
	/// <summary>
	/// Entries are added under the short type name, but lookups derive the key with
	/// DataStore.GetParentPartOfFullName from the full name, so both must produce the same string
	/// for a type to be found. Each list can hold several full names sharing one key, told apart by
	/// full name and generic count.
	/// </summary>
	private Dictionary<string, List<TypeMap>> _typeMaps = new Dictionary<string, List<TypeMap>>();
	private Dictionary<string, List<ExtendedTypeMap>> _extendedTypes = new Dictionary<string, List<ExtendedTypeMap>>();
	/// <summary>
	/// Keyed by map name; the lists keep duplicates because additions only append.
	/// </summary>
	private Dictionary<string, List<string>> _referencedTypes = new Dictionary<string, List<string>>();
	private Dictionary<string, List<string>> _referencedModels = new Dictionary<string, List<string>>();
	/// <summary>
	/// Keyed by full type name. _defaultPropertyTypes indexes the same full names by short type
	/// name so HasDefaultProperty can check inheritance per map name.
	/// </summary>
	private Dictionary<string, List<MemberSignature>> _defaultProperties = new Dictionary<string, List<MemberSignature>>();
	private Dictionary<string, List<string>> _defaultPropertyTypes = new Dictionary<string, List<string>>();
	/// <summary>
	/// Keyed by member name and appended to, so one name can carry many maps. FindReferencedMethod
	/// returns the first qualifying map in insertion order.
	/// </summary>
	private Dictionary<string, List<MethodMap>> _methodReferences = new Dictionary<string, List<MethodMap>>();
	/// <summary>
	/// These three tables and _objectReferences are keyed by type name, then by member name. The
	/// first map added for a member name is kept and later ones are silently ignored.
	/// </summary>
	private Dictionary<string, Dictionary<string, MethodMap>> _generalReferences = new Dictionary<string, Dictionary<string, MethodMap>>();
	private Dictionary<string, Dictionary<string, MethodMap>> _typeMethodReferences = new Dictionary<string, Dictionary<string, MethodMap>>();
	private Dictionary<string, Dictionary<string, MethodMap>> _extensionReferences = new Dictionary<string, Dictionary<string, MethodMap>>();
	private Dictionary<string, Dictionary<string, ObjectMap>> _objectReferences = new Dictionary<string, Dictionary<string, ObjectMap>>();

	/// <summary>
	/// Holds only names; _assemblyReference stays null until RegisterAssembly, so both Extract
	/// passes return immediately before then.
	/// </summary>
	internal DotNetSourceReferences(string assemblyName, string assemblyFullName)
	{
		_isStandard = true;
		_assemblyName = assemblyName;
		_assemblyFullName = assemblyFullName;
	}

	/// <summary>
	/// When the assembly is not found, isFound is false, the names stay empty, allowInherited is
	/// not stored and both Extract passes do nothing.
	/// </summary>
	internal DotNetSourceReferences(string sourceFile, bool allowInherited, out bool isFound)
	{
		_isStandard = false;
		_assemblyReference = DataCache.GetAssemblyByLocation(sourceFile);
		if (_assemblyReference != null)
		{
			_assemblyFullName = _assemblyReference.FullName;
			_assemblyName = _assemblyReference.GetName().Name;
			_allowInherited = allowInherited;
			isFound = true;
		}
		else
			isFound = false;
	}

	/// <summary>
	/// Has no effect on instances built from a file, which already hold their assembly.
	/// </summary>
	internal void RegisterAssembly(Assembly currentAssemblyRef)
	{
		if (_isStandard)
		{
			_assemblyReference = currentAssemblyRef;
			_assemblyRegistered = true;
		}
	}

	protected bool IsStandard
	{
		get
		{
			return _isStandard;
		}
	}

	internal bool AssemblyRegistered
	{
		get
		{
			return _assemblyRegistered;
		}
	}

	internal string AssemblyName
	{
		get
		{
			return _assemblyName;
		}
	}

	internal string AssemblyFullName
	{
		get
		{
			return _assemblyFullName;
		}
	}

	protected bool AllowInherited
	{
		get
		{
			return _allowInherited;
		}
	}

	/// <summary>
	/// Picked by the member pass for the first System.Math, System.String and System.Convert types
	/// seen in the process. All other types get None.
	/// </summary>
	internal enum SpecialCaseStringComponent : int
	{
		None = 0,
		SystemMath = 1,
		SystemString = 2,
		SystemConvert = 3,
	}

	protected delegate void ExtractionMethod(Type type, string typeName, string typeFullName, int totalGenericArguments, bool isString);

	/// <summary>
	/// Type pass. For each exported type it records a TypeMap, runs the delegate and adds the
	/// namespace entry. A failure on one type is caught per type, so the remaining types are still
	/// processed. App.CriticalStop ends the walk early and leaves the tables partly filled.
	/// </summary>
	protected void Extract(ExtractionMethod extractionMethod, TaskRange<ComponentTask> included)
	{
		try
		{
			if (_assemblyReference == null)
				return;
			// The built-in native type names are registered once, and only for the standard
			// mscorlib instance, before its real types are walked.
			if (_isStandard && (_assemblyName == "mscorlib"))
			{
				foreach (string v in ApplicationData.NativeObjectTypes)
					included.Register(new ComponentTask(v, true, "", false, false), v);
				foreach (string v in ApplicationData.NativeValueTypes)
					included.Register(new ComponentTask(v, false, "", false, false), v);
			}
			foreach (Type type in _assemblyReference.GetExportedTypes())
			{
				if (App.CriticalStop)
					return;
				try
				{
					// Dead-type filtering applies only to non-standard assemblies, so standard
					// assemblies keep every exported type.
					if (!_isStandard && DataCache.TypeIsDead(type.Name))
						continue;
					string typeName;
					string typeFullName;
					DataCache.ExtractedTypeName(type, out typeName, out typeFullName);
					// An empty full name from ExtractedTypeName marks a type to skip.
					if (typeFullName.Length == 0)
						continue;
					bool isString;
					// Because the flag is static, only the first System.String seen by any
					// instance is passed to the delegate with isString true.
					if (!_isStringFound && typeFullName == "System.String")
					{
						isString = true;
						_isStringFound = true;
					}
					else
						isString = false;

					int totalGenericArguments;
					if (type.IsGenericType)
						totalGenericArguments = type.GetGenericArguments().Length;
					else
						totalGenericArguments = 0;

					// The TypeMap is recorded before the delegate runs, so the delegate can
					// already look this type up. Enums pass null interfaces and get no interface
					// keys.
					ExtractComponentType(typeFullName, typeName, totalGenericArguments, type.BaseType, (type.IsEnum ? null : type.GetInterfaces()));

					extractionMethod(type, typeName, typeFullName, totalGenericArguments, isString);
					string typeNamespace;
					string typeNameNoSpace;
					// The namespace plus its dot is cut off the full name. For example, namespace
					// "System" (length 6) and full name "System.String" give Substring(7) =
					// "String". This assumes the full name begins with the namespace.
					if ((type.Namespace != null) && (type.Namespace.Length > 0))
					{
						typeNamespace = type.Namespace;
						typeNameNoSpace = typeFullName.Substring(typeNamespace.Length + 1);
					}
					else
					{
						typeNamespace = "";
						typeNameNoSpace = typeFullName;
					}
					Controller.AddToExtraNamespacesDataSource(typeNamespace, typeNameNoSpace, _assemblyFullName);
				}
				catch (Exception error)
				{
					string errorMessage = "Could not extract types for " + _assemblyFullName + " / Type Failed: " + type.FullName + " / Exception: " + error.Message;
					// Errors are shown only for non-standard assemblies and only when extraction
					// is not limited to standard assembly methods; otherwise they are dropped.
					if (!_isStandard && !DataCache.ExtractStandardAssemblyMethodsOnly)
						AppUI.DisplayToMessageBoxOrConsole(errorMessage);
				}
			}
		}
		catch (Exception error)
		{
			string errorMessage = "Could not extract types for " + _assemblyFullName + ".  Exception: " + error.Message;
			if (!_isStandard && !DataCache.ExtractStandardAssemblyMethodsOnly)
				AppUI.DisplayToMessageBoxOrConsole(errorMessage);
		}
	}

	protected delegate void ExtractionMethodMembers(Type type, TypeMap typeMap, string typeName, string typeFullName, Type[] totalGenericArguments, int totalGenericArgumentsCount, SpecialCaseStringComponent specialCaseComponent, Dictionary<string, List<MemberSignature>> inheritedExtensionLinks, Dictionary<string, List<MemberSignature>> inheritedLinks, bool isInterface);

	/// <summary>
	/// Member pass, meant to run after the type pass because typeMap comes from an exact lookup of
	/// the maps that pass recorded. Each type can call the delegate several times: once under the
	/// interface-style name when inherited lookups are allowed, once under its own name, and, for
	/// interfaces, once per inherited interface.
	/// </summary>
	protected void Extract(ExtractionMethodMembers extractionMethodMembers, Dictionary<string, List<MemberSignature>> inheritedExtensionLinks, Dictionary<string, List<MemberSignature>> inheritedLinks)
	{
		try
		{
			if (_assemblyReference == null)
				return;
			string typeName;
			string typeFullName;
			SpecialCaseStringComponent specialCaseComponent;
			Type[] totalGenArgs;
			int totalGenArgsLength;
			TypeMap typeMap;
			string typeNameInterface;
			string typeFullNameInterface;
			foreach (Type type in _assemblyReference.GetExportedTypes())
			{
				if (App.CriticalStop)
					return;
				try
				{
					if (!_isStandard && DataCache.TypeIsDead(type.Name))
						continue;

					DataCache.ExtractedTypeName(type, out typeName, out typeFullName);
					if (typeFullName.Length == 0)
						continue;

					// Each special case is claimed at most once per process through the static
					// flags, so a second assembly defining System.Math gets None.
					if (!_isStringStaticsFound && typeFullName == "System.String")
					{
						specialCaseComponent = SpecialCaseStringComponent.SystemString;
						_isStringStaticsFound = true;
					}
					else if (!_isConvertStaticsFound && typeFullName == "System.Convert")
					{
						specialCaseComponent = SpecialCaseStringComponent.SystemConvert;
						_isConvertStaticsFound = true;
					}
					else if (!_isMathStaticsFound && typeFullName == "System.Math")
					{
						specialCaseComponent = SpecialCaseStringComponent.SystemMath;
						_isMathStaticsFound = true;
					}
					else
						specialCaseComponent = SpecialCaseStringComponent.None;

					// totalGenArgs is reset on every type so a non-generic type never passes on
					// the previous type's arguments.
					totalGenArgs = null;
					if (type.IsGenericType)
					{
						totalGenArgs = type.GetGenericArguments();
						totalGenArgsLength = totalGenArgs.Length;
					}
					else
						totalGenArgsLength = 0;

					// Null when the type pass did not run or did not record this exact full name
					// and generic count; the delegates receive that null as is.
					typeMap = ExtractMappedComponent(typeFullName, totalGenArgsLength);

					// The interface-style name gets its own TypeMap, with no base or interfaces,
					// and a delegate call. That call still passes the original type's typeMap.
					if (_allowInherited && DataCache.ExtractedTypeNameForInterface(type, typeName, typeFullName, out typeNameInterface, out typeFullNameInterface))
					{
						if (type.IsGenericType)
							ExtractComponentType(typeFullNameInterface, typeNameInterface, type.GetGenericArguments().Length, null, null);
						else
							ExtractComponentType(typeFullNameInterface, typeNameInterface, 0, null, null);

						extractionMethodMembers(type, typeMap, typeNameInterface, typeFullNameInterface, totalGenArgs, totalGenArgsLength, specialCaseComponent, inheritedExtensionLinks, inheritedLinks, false);
					}

					extractionMethodMembers(type, typeMap, typeName, typeFullName, totalGenArgs, totalGenArgsLength, specialCaseComponent, inheritedExtensionLinks, inheritedLinks, false);
					// Inherited interfaces are walked under the derived interface's names with
					// isInterface true and no special case, so their members are filed as members
					// of the derived interface.
					if (type.IsInterface)
						foreach (Type s in type.GetInterfaces())
							extractionMethodMembers(s, typeMap, typeName, typeFullName, totalGenArgs, totalGenArgsLength, SpecialCaseStringComponent.None, inheritedExtensionLinks, inheritedLinks, true);
				}
				catch (Exception error)
				{
					string errorMessage = "Could not extract members for " + _assemblyFullName + " / Type Failed: " + type.FullName + " / Exception: " + error.Message;
					if (!_isStandard && !DataCache.ExtractStandardAssemblyMethodsOnly)
						AppUI.DisplayToMessageBoxOrConsole(errorMessage);
				}
			}
		}
		catch (Exception error)
		{
			string errorMessage = "Could not extract members for " + _assemblyFullName + ".  Exception: " + error.Message;
			if (!_isStandard && !DataCache.ExtractStandardAssemblyMethodsOnly)
				AppUI.DisplayToMessageBoxOrConsole(errorMessage);
		}
	}

	/// <summary>
	/// Appends without checking for duplicates, so the same map can be listed twice under one name.
	/// </summary>
	internal void AddToExtendedTypes(string typeName, ExtendedTypeMap map)
	{
		if (!_extendedTypes.ContainsKey(typeName))
			_extendedTypes.Add(typeName, new List<ExtendedTypeMap>());
		_extendedTypes[typeName].Add(map);
	}

	/// <summary>
	/// Returns the first map in insertion order whose generic count equals genericsCount exactly
	/// and whose full name matches directly or through TypeMatching.IsInheritedType; null
	/// otherwise.
	/// </summary>
	internal ExtendedTypeMap FindExtendedType(string typeFullName, int genericsCount)
	{
		string parentPartOfInputName = DataStore.GetParentPartOfFullName(typeFullName);

		if (_extendedTypes.ContainsKey(parentPartOfInputName))
		{
			foreach (ExtendedTypeMap m in _extendedTypes[parentPartOfInputName])
			{
				if (m._genericCount == genericsCount && (m._fullName == typeFullName || TypeMatching.IsInheritedType(typeFullName, m._fullName)))
					return m;
			}
		}
		return null;
	}

	internal bool ExtendedTypeExists(string typeFullName, int genericsCount)
	{
		string matchedFullName;
		return ExtendedTypeExists(typeFullName, genericsCount, out matchedFullName);
	}

	/// <summary>
	/// A genericsCount of -1 accepts any generic count. On failure matchedFullName is "" rather
	/// than null.
	/// </summary>
	internal bool ExtendedTypeExists(string typeFullName, int genericsCount, out string matchedFullName)
	{
		string parentPartOfInputName = DataStore.GetParentPartOfFullName(typeFullName);
		if (_extendedTypes.ContainsKey(parentPartOfInputName))
		{
			foreach (ExtendedTypeMap m in _extendedTypes[parentPartOfInputName])
			{
				if (genericsCount == -1 || m._genericCount == genericsCount)
				{
					if (m._fullName == typeFullName || TypeMatching.IsInheritedType(typeFullName, m._fullName))
					{
						matchedFullName = m._fullName;
						return true;
					}
				}
			}
		}
		matchedFullName = "";
		return false;
	}

	protected void AddToReferencedMethods(MethodMap method)
	{
		if (!_methodReferences.ContainsKey(method._name))
			_methodReferences.Add(method._name, new List<MethodMap>());
		_methodReferences[method._name].Add(method);
	}

	protected void AddToGeneralReferences(string typeName, MethodMap method)
	{
		if (!_generalReferences.ContainsKey(typeName))
			_generalReferences.Add(typeName, new Dictionary<string, MethodMap>());
		if (!_generalReferences[typeName].ContainsKey(method._name))
			_generalReferences[typeName].Add(method._name, method);
	}

	protected void AddToTypeMethodReferences(string typeName, MethodMap method, bool skip)
	{
		if (!skip)
		{
			if (!_typeMethodReferences.ContainsKey(typeName))
				_typeMethodReferences.Add(typeName, new Dictionary<string, MethodMap>());
			if (!_typeMethodReferences[typeName].ContainsKey(method._name))
				_typeMethodReferences[typeName].Add(method._name, method);
		}
	}

	protected void AddToExtensionReferences(string typeName, MethodMap method, bool skip)
	{
		if (!skip)
		{
			if (!_extensionReferences.ContainsKey(typeName))
				_extensionReferences.Add(typeName, new Dictionary<string, MethodMap>());
			if (!_extensionReferences[typeName].ContainsKey(method._name))
				_extensionReferences[typeName].Add(method._name, method);
		}
	}

	protected void AddToObjectReferences(string typeName, ObjectMap objectMap)
	{
		if (!_objectReferences.ContainsKey(typeName))
			_objectReferences.Add(typeName, new Dictionary<string, ObjectMap>());
		if (!_objectReferences[typeName].ContainsKey(objectMap._name))
			_objectReferences[typeName].Add(objectMap._name, objectMap);
	}

	/// <summary>
	/// An exact match makes this return false, so only a non-exact match counts as referenced.
	/// </summary>
	internal bool IsMethodReferenced(string input, string objectType, ref string objectSignature, string memberName)
	{
		bool isExact;
		MethodMap map = FindReferencedMethod(input, MemberCategory.Methods, objectType, ref objectSignature, memberName, false, out isExact);
		if (isExact)
			return false;
		return map != null;
	}

	/// <summary>
	/// Like IsMethodReferenced but limited to properties, and it also reports the matched map's
	/// getter and setter retention flag.
	/// </summary>
	internal bool IsPropertyReferenced(string input, string objectType, ref string objectSignature, string memberName, out bool retainGetterAndSetter)
	{
		retainGetterAndSetter = false;
		bool isExact;
		MethodMap map = FindReferencedMethod(input, MemberCategory.Properties, objectType, ref objectSignature, memberName, false, out isExact);
		if (isExact)
			return false;
		if (map != null)
		{
			retainGetterAndSetter = map._retainGetterAndSetter;
			return true;
		}
		return false;
	}

	internal bool HasTypeMethod(string methodName, string mapName)
	{
		return _typeMethodReferences.ContainsKey(mapName) && _typeMethodReferences[mapName].ContainsKey(methodName);
	}

	/// <summary>
	/// With compileUpdateOnly and base data present, the static flag comes from the base data
	/// instead of the map's own original data.
	/// </summary>
	internal bool IsStaticReference(string input, string objectType, string memberName, ref string objectSignature, bool compileUpdateOnly)
	{
		bool isExact;
		MethodMap map = FindReferencedMethod(input, MemberCategory.None, objectType, ref objectSignature, memberName, compileUpdateOnly, out isExact);
		if (map != null && map._originalData != null)
		{
			if (compileUpdateOnly && map._originalData._baseData != null)
				return map._originalData._baseData._isStatic;
			return map._originalData._isStatic;
		}
		return false;
	}

	/// <summary>
	/// Adds the shared enumerable extension members for a type. The IEnumerable interface itself
	/// qualifies only when registerLinq is set. Strings, generic collections and other generic
	/// enumerables qualify as enumerable. Count is added only for the interface itself or for
	/// enumerables that are not collections and have no Count of their own. For example, a string
	/// gives includeCount true, while a generic collection skips Count. addedNames stays null when
	/// the type does not qualify.
	/// </summary>
	protected void AddEnumerableExtensions(bool registerLinq, Type type, string typeFullName, string typeName, TaskRange<MethodMap> included, out List<string> addedNames, bool isString)
	{
		addedNames = null;
		bool isEnumerableInterface = registerLinq && !isString && type.IsGenericType && typeFullName == "System.Collections.Generic.IEnumerable";
		bool isCollection = !isString && !isEnumerableInterface && type.IsGenericType && DataCache.ImplementsGenericCollection(type);
		bool isEnumerable = isString || (!isEnumerableInterface && (isCollection || (type.IsGenericType && DataCache.ImplementsGenericEnumerable(type))));
		if (!isEnumerableInterface && !isEnumerable)
			return;
		// The !isString term forces hasCount false for strings without calling HasCountMember, so
		// strings always receive the Count extension.
		bool hasCount = !isString && !isEnumerableInterface && !isCollection && DataCache.HasCountMember(type);
		bool includeCount = isEnumerableInterface || (isEnumerable && !isCollection && !hasCount);
		if (!_extensionReferences.ContainsKey(typeName))
			_extensionReferences.Add(typeName, new Dictionary<string, MethodMap>());

		addedNames = new List<string>();
		SourceTermination termination;
		MethodMap map;
		foreach (ExtensionMember member in DataCache.EnumerableMembers)
		{
			if (includeCount || member._name != "Count")
			{
				addedNames.Add(member._name);
				termination = new SourceTermination(-1, -1, member._terminationOffset, -1);
				map = new MethodMap(MemberCategory.Methods, member._name, member._sourceCode_SubMethod, false, false, typeFullName, type.IsGenericType, false, member._sourceCode_Crosser, member._sourceCode_BaseType, "", null, 0, termination, true, registerLinq);
				// Each map goes into three places: the per-type extension table (first one wins),
				// the member-name list (always appended) and the included range.
				if (!_extensionReferences[typeName].ContainsKey(member._name))
					_extensionReferences[typeName].Add(member._name, map);
				if (!_methodReferences.ContainsKey(member._name))
					_methodReferences.Add(member._name, new List<MethodMap>());
				_methodReferences[member._name].Add(map);
				included.Register(map, member._name);
			}
		}
	}

	/// <summary>
	/// Appends a TypeMap under typeName. Interface keys are null when there are no interfaces,
	/// otherwise one key per full name and generic-argument count. The base type is recorded one
	/// level deep, with no base or interfaces of its own. Calling this twice for the same type
	/// stores two entries.
	/// </summary>
	private void ExtractComponentType(string typeFullName, string typeName, int genericCount, Type baseType, Type[] interfaces)
	{
		if (!_typeMaps.ContainsKey(typeName))
			_typeMaps.Add(typeName, new List<TypeMap>());

		HashSet<TypeKey> interfaceKeys;
		if (interfaces == null || interfaces.Length == 0)
			interfaceKeys = null;
		else
		{
			interfaceKeys = new HashSet<TypeKey>();
			int interfaceGenericCount;
			string interfaceName;
			string interfaceFullName;
			foreach (Type interfaceType in interfaces)
			{
				if (interfaceType.IsGenericType)
					interfaceGenericCount = interfaceType.GetGenericArguments().Length;
				else
					interfaceGenericCount = 0;
				DataCache.ExtractedTypeName(interfaceType, out interfaceName, out interfaceFullName);
				interfaceKeys.Add(new TypeKey(interfaceFullName, interfaceGenericCount));
			}
		}

		TypeMap baseTypeMap;
		if (baseType == null)
			baseTypeMap = null;
		else
		{
			int baseGenericCount;
			if (baseType.IsGenericType)
				baseGenericCount = baseType.GetGenericArguments().Length;
			else
				baseGenericCount = 0;
			string baseName;
			string baseFullName;
			DataCache.ExtractedTypeName(baseType, out baseName, out baseFullName);
			baseTypeMap = new TypeMap(baseFullName, baseGenericCount, null, null);
		}
		_typeMaps[typeName].Add(new TypeMap(typeFullName, genericCount, baseTypeMap, interfaceKeys));
	}

	/// <summary>
	/// Uses the matching lookup, not the exact one, so it can return the interfaces of an inherited
	/// match; null when nothing matches.
	/// </summary>
	internal HashSet<TypeKey> GetInterfaces(string typeFullName, int genericCount)
	{
		TypeMap map = FindTypeMap(typeFullName, genericCount);
		if (map != null)
			return map._interfaces;
		return null;
	}

	/// <summary>
	/// Requires an equal generic count and an identical full name. FindTypeMap defers instead to
	/// TypeMatching.FindMatch, which can accept other candidates.
	/// </summary>
	private TypeMap FindExactTypeMap(string typeFullName, int genericCount)
	{
		string parentName = DataStore.GetParentPartOfFullName(typeFullName);
		List<TypeMap> maps;
		if (_typeMaps.TryGetValue(parentName, out maps))
		{
			foreach (TypeMap map in maps)
			{
				if (map._genericCount == genericCount && map._fullName == typeFullName)
					return map;
			}
		}
		return null;
	}

	private TypeMap FindTypeMap(string typeFullName, int genericCount)
	{
		string parentName = DataStore.GetParentPartOfFullName(typeFullName);
		List<TypeMap> maps;
		if (_typeMaps.TryGetValue(parentName, out maps))
			return TypeMatching.FindMatch<TypeMap>(typeFullName, genericCount, maps);
		return null;
	}

	protected TypeMap ExtractMappedComponent(string typeFullName, int genericCount)
	{
		return FindExactTypeMap(typeFullName, genericCount);
	}

	internal TypeMap GetTypeMap(string typeFullName, int genericCount)
	{
		return FindTypeMap(typeFullName, genericCount);
	}

	/// <summary>
	/// Returns the stored full name of the matched map, which can differ from the input when the
	/// match is not exact; "" when none is found.
	/// </summary>
	internal string GetTypeFullName(string typeFullName, int genericCount)
	{
		TypeMap map = FindTypeMap(typeFullName, genericCount);
		if (map != null)
			return map._fullName;
		return "";
	}

	internal bool HasTypesFor(string typeName)
	{
		return _typeMaps.ContainsKey(typeName);
	}

	internal bool TypeExists(string typeFullName, int genericCount)
	{
		return FindTypeMap(typeFullName, genericCount) != null;
	}

	internal bool TypeExists(string typeFullName, int genericCount, out string matchedFullName)
	{
		TypeMap map = FindTypeMap(typeFullName, genericCount);
		if (map != null)
		{
			matchedFullName = map._fullName;
			return true;
		}
		matchedFullName = "";
		return false;
	}

	/// <summary>
	/// When an interface-style name exists and inherited lookups are allowed, the properties are
	/// filed only under that name, unlike the member pass, which uses both names. Interfaces also
	/// contribute the indexers of the interfaces they inherit.
	/// </summary>
	protected void RegisterDefaultProperties(Type type, string typeName, string typeFullName)
	{
		string typeNameInterface;
		string typeFullNameInterface;
		if (_allowInherited && DataCache.ExtractedTypeNameForInterface(type, typeName, typeFullName, out typeNameInterface, out typeFullNameInterface))
		{
			typeName = typeNameInterface;
			typeFullName = typeFullNameInterface;
		}
		ExtractDefaultProperties(type, typeName, typeFullName, _allowInherited);
		if (type.IsInterface)
		{
			foreach (Type s in type.GetInterfaces())
				ExtractDefaultProperties(s, typeName, typeFullName, _allowInherited);
		}
	}

	/// <summary>
	/// Records the indexers, meaning properties with a public getter and at least one index
	/// parameter, for types that declare default members. The return type text follows
	/// Options.TypeNameFormat, and a ParamArray attribute on the last index parameter marks a
	/// params indexer. The first indexer stored for a full name also adds that full name to
	/// _defaultPropertyTypes under typeName.
	/// </summary>
	protected void ExtractDefaultProperties(Type type, string typeName, string typeFullName, bool allowInherited)
	{
		MemberInfo[] defaultMembers = type.GetDefaultMembers();
		if (defaultMembers == null || defaultMembers.Length == 0)
			return;

		MethodInfo getter;
		ParameterInfo[] indexParameters;
		string prefix, typeArguments, suffix, returnType;
		bool hasParamArray;
		foreach (PropertyInfo property in type.GetProperties(DataCache.PropertyBindingFlags))
		{
			getter = DataCache.GetPublicGetter(property);
			if (getter != null)
			{
				indexParameters = property.GetIndexParameters();
				if (indexParameters != null && indexParameters.Length > 0)
				{
					DataCache.SplitTypeName(property.PropertyType, out prefix, out typeArguments, out suffix);
					if (Options.TypeNameFormat == TypeNameFormat.Converted)
						returnType = prefix + SignatureHelper.FormatTypeArguments(typeArguments) + DataStore.FormatTypeSuffix(suffix);
					else
						returnType = prefix + typeArguments + suffix;
					hasParamArray = Attribute.IsDefined(indexParameters[indexParameters.Length - 1], typeof(ParamArrayAttribute));
					if (!_defaultProperties.ContainsKey(typeFullName))
					{
						_defaultProperties.Add(typeFullName, new List<MemberSignature>());
						if (!_defaultPropertyTypes.ContainsKey(typeName))
							_defaultPropertyTypes.Add(typeName, new List<string>());
						_defaultPropertyTypes[typeName].Add(typeFullName);
					}
					// Minimum and maximum parameter counts are both the index count. A generic
					// return type records its generic parameter position, otherwise -1.
					_defaultProperties[typeFullName].Add(new MemberSignature(property.Name, indexParameters.Length, indexParameters.Length, returnType, property.PropertyType.IsGenericParameter ? property.PropertyType.GenericParameterPosition : -1, hasParamArray));
					// The count covers the whole list for typeFullName, including entries from
					// earlier calls for the same name. The early stop happens only when the count
					// equals the number of default members exactly and inherited lookups are off.
					if (_defaultProperties[typeFullName].Count == defaultMembers.Length && !allowInherited)
						break;
				}
			}
		}
	}

	/// <summary>
	/// The map name must have default-property types. Then an exact full-name entry anywhere in
	/// _defaultProperties succeeds, or else an inherited match against the full names listed for
	/// that map name.
	/// </summary>
	internal bool HasDefaultProperty(string typeFullName, string mapName)
	{
		if (_defaultPropertyTypes.ContainsKey(mapName))
		{
			if (_defaultProperties.ContainsKey(typeFullName))
				return true;
			foreach (string s in _defaultPropertyTypes[mapName])
			{
				if (TypeMatching.IsInheritedType(typeFullName, s))
					return true;
			}
		}
		return false;
	}

	internal List<MemberSignature> FindDefaultProperties(string typeFullName, string mapName)
	{
		if (!_defaultPropertyTypes.ContainsKey(mapName))
			return null;
		// After the map-name gate, the match runs over every full name in _defaultProperties, not
		// only those listed under mapName.
		return TypeMatching.FindMatch<List<MemberSignature>>(typeFullName, _defaultProperties);
	}

	internal List<MemberSignature> GetDefaultProperties(string typeFullName)
	{
		List<MemberSignature> list;
		if (_defaultProperties.TryGetValue(typeFullName, out list))
			return list;
		return null;
	}

	protected string GetDefaultPropertyTypeName(string typeFullName)
	{
		List<MemberSignature> list;
		if (_defaultProperties.TryGetValue(typeFullName, out list))
			return list[0]._typeName;
		return "";
	}

	internal Dictionary<string, List<MemberSignature>> DefaultProperties
	{
		get
		{
			return _defaultProperties;
		}
	}

	protected void AddToReferencedTypes(string word_sourceCode_Type, string mapName)
	{
		if (!_referencedTypes.ContainsKey(mapName))
			_referencedTypes.Add(mapName, new List<string>());
		_referencedTypes[mapName].Add(word_sourceCode_Type);
	}

	internal bool HasReferencedTypes(string mapName)
	{
		return _referencedTypes.ContainsKey(mapName);
	}

	/// <summary>
	/// Entries are tried in insertion order, and each is accepted on string equality or an
	/// inherited match.
	/// </summary>
	internal bool TypeIsReferenced(string search, string mapName)
	{
		List<string> list;
		if (_referencedTypes.TryGetValue(mapName, out list))
		{
			foreach (string s in list)
			{
				if (search == s)
					return true;
				if (TypeMatching.IsInheritedType(search, s))
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Looks in the bucket derived from the search's own parent part and accepts only an exact
	/// string match, with no inheritance check.
	/// </summary>
	internal bool TypeIsReferencedInParent(string search)
	{
		string parentName = DataStore.GetParentPartOfFullName(search);
		List<string> list;
		return _referencedTypes.TryGetValue(parentName, out list) && list.Contains(search);
	}

	protected void AddToReferencedModels(string word_sourceCode_Type, string mapName)
	{
		if (!_referencedModels.ContainsKey(mapName))
			_referencedModels.Add(mapName, new List<string>());
		_referencedModels[mapName].Add(word_sourceCode_Type);
	}

	internal bool HasReferencedModels(string mapName)
	{
		return _referencedModels.ContainsKey(mapName);
	}

	internal bool ModelIsReferenced(string search, string mapName)
	{
		List<string> list;
		if (_referencedModels.TryGetValue(mapName, out list))
		{
			foreach (string s in list)
			{
				if (search == s)
					return true;
				if (TypeMatching.IsInheritedType(search, s))
					return true;
			}
		}
		return false;
	}

	internal bool ModelIsReferencedInParent(string search)
	{
		string parentName = DataStore.GetParentPartOfFullName(search);
		List<string> list;
		return _referencedModels.TryGetValue(parentName, out list) && list.Contains(search);
	}

	/// <summary>
	/// Scans the extension, type-method, general and object tables for mapName in that order,
	/// keeping entries whose signature contains methodName. The first such entry whose signature
	/// methodName inherits from fixes properType. After that, only entries with exactly that
	/// signature are added as candidates. Scan order therefore decides which signature wins, and
	/// the result is true once any signature is fixed.
	/// </summary>
	internal bool CheckForLiteralMethod(string methodName, string mapName, string context)
	{
		string properType = "";

		if (_extensionReferences.ContainsKey(mapName))
		{
			Dictionary<string, MethodMap> methods = _extensionReferences[mapName];
			foreach (MethodMap map in methods.Values)
			{
				if (MemberSearch.DoesMemberContain(map._signature, methodName) > -1)
				{
					if (properType.Length > 0)
					{
						if (map._signature != properType)
							continue;
					}
					else if (TypeMatching.IsInheritedType(methodName, map._signature))
						properType = map._signature;
					else
						continue;
					MemberCandidates.AddExtension(map, context, _isStandard);
				}
			}
		}
		if (_typeMethodReferences.ContainsKey(mapName))
		{
			Dictionary<string, MethodMap> methods2 = _typeMethodReferences[mapName];
			foreach (MethodMap map in methods2.Values)
			{
				if (MemberSearch.DoesMemberContain(map._signature, methodName) > -1)
				{
					if (properType.Length > 0)
					{
						if (map._signature != properType)
							continue;
					}
					else if (TypeMatching.IsInheritedType(methodName, map._signature))
						properType = map._signature;
					else
						continue;
					MemberCandidates.AddMethod(map, context, _isStandard);
				}
			}
		}
		if (_generalReferences.ContainsKey(mapName))
		{
			Dictionary<string, MethodMap> methods3 = _generalReferences[mapName];
			foreach (MethodMap map in methods3.Values)
			{
				if (MemberSearch.DoesMemberContain(map._signature, methodName) > -1)
				{
					if (properType.Length > 0)
					{
						if (map._signature != properType)
							continue;
					}
					else if (TypeMatching.IsInheritedType(methodName, map._signature))
						properType = map._signature;
					else
						continue;
					MemberCandidates.AddGeneral(map, context, _isStandard);
				}
			}
		}
		if (_objectReferences.ContainsKey(mapName))
		{
			Dictionary<string, ObjectMap> methods4 = _objectReferences[mapName];
			foreach (ObjectMap map in methods4.Values)
			{
				if (MemberSearch.DoesMemberContain(map._signature, methodName) > -1)
				{
					if (properType.Length > 0)
					{
						if (map._signature != properType)
							continue;
					}
					else if (TypeMatching.IsInheritedType(methodName, map._signature))
						properType = map._signature;
					else
						continue;
					MemberCandidates.AddObject(map, context);
				}
			}
		}
		return properType.Length > 0;
	}

	internal string HasReferencedObject(string typeName, string bridgeName)
	{
		// The whole per-type table is chosen by TypeMatching.FindMatch on typeName. The result
		// joins the bridge entry's environment and accessor, or is "" when either lookup fails.
		Dictionary<string, ObjectMap> namer = TypeMatching.FindMatch<Dictionary<string, ObjectMap>>(typeName, _objectReferences);
		if (namer != null)
		{
			if (namer.ContainsKey(bridgeName))
				return namer[bridgeName]._environment + namer[bridgeName]._accessor;
			else
				return "";
		}
		else
			return "";
	}

	/// <summary>
	/// Resolves the source-code parts for a referenced member. An exact match, or
	/// compileUpdateOnly, first tries MapMethodSignature. A match using method generics, or type
	/// generics with a known object signature, applies generic arguments. If those steps are not
	/// taken or fail, the parts come straight from the map's original data. Returns false for empty
	/// input or when no map matches.
	/// </summary>
	internal bool IsThisReferenced(string input, string objectType, ref string objectSignature, string memberName, out string sourceCode_SubEndMethod, out string sourceCode_Crosser, out string sourceCode_BaseType, bool compileUpdateOnly)
	{
		sourceCode_SubEndMethod = "";
		sourceCode_Crosser = "";
		sourceCode_BaseType = "";

		if (input.Length == 0)
			return false;
		bool isExact;
		MethodMap map = FindReferencedMethod(input, MemberCategory.None, objectType, ref objectSignature, memberName, compileUpdateOnly, out isExact);
		if (map != null)
		{
			if (compileUpdateOnly || isExact)
			{
				string a;
				string b;
				string c;
				if (MapMethodSignature(map, out a, out b, out c))
				{
					sourceCode_SubEndMethod = a;
					sourceCode_Crosser = b;
					sourceCode_BaseType = c;
					return true;
				}
			}
			else if (map._originalData._genericInfo._usesMethodGenerics || (map._originalData._genericInfo._usesTypeGenerics && objectSignature != null && objectSignature.Length > 0))
			{
				string genericArguments;
				// Method generic arguments are read from the input text. Type-only generics pass
				// an empty argument string and rely on objectType.
				if (map._originalData._genericInfo._usesMethodGenerics)
					genericArguments = SignatureHelper.GetGenericArguments(input);
				else
					genericArguments = "";
				string subEndMethod = map._originalData._sourceCode_SubMethod;
				string crosser = map._originalData._sourceCode_Crosser;
				string baseType = map._originalData._sourceCode_BaseType;
				if (SignatureHelper.ApplyGenericArguments(genericArguments, map._originalData._genericInfo, objectType, ref subEndMethod, ref crosser, ref baseType))
				{
					sourceCode_SubEndMethod = subEndMethod;
					sourceCode_Crosser = crosser;
					sourceCode_BaseType = baseType;
					return true;
				}
			}
			sourceCode_SubEndMethod = map._originalData._sourceCode_SubMethod;
			sourceCode_Crosser = map._originalData._sourceCode_Crosser;
			sourceCode_BaseType = map._originalData._sourceCode_BaseType;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Sets one category flag from the matched map; other categories leave all three false.
	/// throwCommon is true only for an exact match whose map is not marked to keep the original.
	/// </summary>
	internal bool LookForLinguisticConstraints(string input, string objectType, ref string objectSignature, string memberName, bool compileUpdateOnly, out bool isField, out bool isMethod, out bool isProperty, out bool retainGetterAndSetter, out bool throwCommon)
	{
		isField = false;
		isMethod = false;
		isProperty = false;
		retainGetterAndSetter = false;
		throwCommon = false;

		bool isExact;
		MethodMap map = FindReferencedMethod(input, MemberCategory.None, objectType, ref objectSignature, memberName, compileUpdateOnly, out isExact);
		if (map != null)
		{
			switch (map._memberType)
			{
				case MemberCategory.Fields:
					isField = true;
					break;
				case MemberCategory.Methods:
					isMethod = true;
					break;
				case MemberCategory.Properties:
					isProperty = true;
					retainGetterAndSetter = map._retainGetterAndSetter;
					break;
			}
			throwCommon = isExact && !map._keepOriginal;
			return true;
		}
		else
			return false;
	}

	/// <summary>
	/// Searches the maps listed under memberName in insertion order, filtered by category, where
	/// None accepts any. A candidate must pass CodeUnit.ExactCheck and, with compileUpdateOnly,
	/// must signal compile updates. An exact match counts only for inherited extensions or
	/// compile-update maps. The object type must then match the map's signature, either directly
	/// when _matchObjectType is set or through the object signature.
	/// </summary>
	private MethodMap FindReferencedMethod(string input, MemberCategory memberType, string objectType, ref string objectSignature, string memberName, bool compileUpdateOnly, out bool isExact)
	{
		isExact = false;
		if (_methodReferences == null || _methodReferences.Count == 0)
			return null;
		if (input.Length == 0)
			return null;
		List<MethodMap> methodMapList;
		if (_methodReferences.ContainsKey(memberName))
			methodMapList = _methodReferences[memberName];
		else
			return null;
		for (int i = 0; i < methodMapList.Count; i++)
		{
			if (memberType == MemberCategory.None || memberType == methodMapList[i]._memberType)
			{
				bool exact;
				// Both the minimum and maximum generic count passed are the map's own count, so
				// only that exact count passes.
				if (CodeUnit.ExactCheck(input, methodMapList[i]._memberType, memberName, methodMapList[i]._genericCount, methodMapList[i]._genericCount, true, out exact))
				{
					if (!compileUpdateOnly || methodMapList[i]._originalData._signalsCompileUpdate)
					{
						if (!exact || methodMapList[i]._originalData._isInheritedExtension || methodMapList[i]._originalData._signalsCompileUpdate)
						{
							if (methodMapList[i]._matchObjectType && TypeMatching.IsInheritedType(objectType, methodMapList[i]._signature))
							{
								isExact = exact;
								return methodMapList[i];
							}
							// The signature is built once and written back through the ref
							// parameter, so later calls and lookups with the same variable reuse
							// it. An empty result skips this check.
							if (objectSignature == null)
								objectSignature = TypeMatching.MakeSignature(objectType, true);
							if (objectSignature.Length > 0 && TypeMatching.IsInheritedType(objectSignature, methodMapList[i]._signature))
							{
								isExact = exact;
								return methodMapList[i];
							}
						}
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// A non-empty base type returns only the sub-method text. Otherwise a crosser is resolved to
	/// its target and that target's sub-method structure is loaded. With no crosser, the alternate
	/// name is used. A crosser whose target comes back empty returns false without trying the
	/// alternate name.
	/// </summary>
	private bool MapMethodSignature(MethodMap map, out string sourceCode_SubEndMethod, out string sourceCode_Crosser, out string sourceCode_BaseType)
	{
		sourceCode_SubEndMethod = "";
		sourceCode_Crosser = "";
		sourceCode_BaseType = "";

		string sourceCode_SubEndInputMethod = map._originalData._sourceCode_SubMethod;
		string sourceCode_CrosserInput = map._originalData._sourceCode_Crosser;
		string sourceCode_BaseTypeInput = map._originalData._sourceCode_BaseType;

		if (sourceCode_BaseTypeInput.Length > 0)
		{
			sourceCode_SubEndMethod = sourceCode_SubEndInputMethod;
			return true;
		}

		if (sourceCode_CrosserInput.Length > 0)
		{
			string bridgeSubMethodExtractor = SignatureHelper.ExtractCrosserTarget(sourceCode_CrosserInput);
			if (bridgeSubMethodExtractor.Length > 0)
			{
				DataStore.GetSubMethodStructure(bridgeSubMethodExtractor, out sourceCode_SubEndMethod, out sourceCode_Crosser, out sourceCode_BaseType);
				return true;
			}
		}
		else if (map._alternateName.Length > 0)
		{
			sourceCode_SubEndMethod = map._alternateName;
			return true;
		}

		return false;
	}

	protected delegate void ExtractionMethodMembersCallback();
}
