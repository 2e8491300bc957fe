using System;
using Copyright_LorriVik;
using LorriVik;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

internal class TypeCatalog : TypeCatalogBase
{
	/// <summary>
	/// Name to member lists, compared with OrdinalIgnoreCase so a differently cased identifier
	/// still finds its entries. Properties and fields are added by AddTypeMembers, and functions by
	/// AddTypeMembers and by the base _g827 call in AddType. _g118, _g117 and _g119 read them.
	/// </summary>
	private Dictionary<string, List<AssemblyMember>> _fieldsByName = new Dictionary<string, List<AssemblyMember>>(StringComparer.OrdinalIgnoreCase);
	private Dictionary<string, List<AssemblyMember>> _propertiesByName = new Dictionary<string, List<AssemblyMember>>(StringComparer.OrdinalIgnoreCase);
	private Dictionary<string, List<AssemblyMember>> _functionsByName = new Dictionary<string, List<AssemblyMember>>(StringComparer.OrdinalIgnoreCase);

	/// <summary>
	/// Short type name to every full name registered with it. The default comparer makes this
	/// case-sensitive, unlike the member maps. The set beside it gives _g92 a quick exact full-name
	/// hit.
	/// </summary>
	private Dictionary<string, List<string>> _enumerableTypesByName = new Dictionary<string, List<string>>();
	private HashSet<string> _enumerableTypeNames = new HashSet<string>();

	private Dictionary<string, List<_g1723>> _propertyConversions = new Dictionary<string, List<_g1723>>(StringComparer.OrdinalIgnoreCase);
	/// <summary>
	/// Indexed properties that are not the type's default member and have at least one public
	/// accessor. Only filled when _g812 is false, and handed whole to LineRewriter in _g103.
	/// </summary>
	private List<_g1718> _indexedProperties = new List<_g1718>();
	private Dictionary<string, List<ParameterlessMember>> _parameterlessMembers = new Dictionary<string, List<ParameterlessMember>>(StringComparer.OrdinalIgnoreCase);
	/// <summary>
	/// Only methods that have optional parameters and no generic same-count overload are listed
	/// here. Constructors in the next map are keyed by the type's short name, not by a member name.
	/// </summary>
	private Dictionary<string, List<Copyright_LorriVik_g790>> _methodOverloads = new Dictionary<string, List<Copyright_LorriVik_g790>>(StringComparer.OrdinalIgnoreCase);
	private Dictionary<string, List<Copyright_LorriVik_g790>> _constructorOverloads = new Dictionary<string, List<Copyright_LorriVik_g790>>(StringComparer.OrdinalIgnoreCase);

	/// <summary>
	/// Shared condition tables that differ only in the first or third flag. _functionConditions
	/// serves parameterless entries with _g578 set, and _propertyConditions serves every lookup in
	/// _g118.
	/// </summary>
	private static readonly LanguageMapTable _defaultConditions = new LanguageMapTable(false, false, false, false, 0, 0, false);
	private static readonly LanguageMapTable _functionConditions = new LanguageMapTable(true, false, false, false, 0, 0, false);
	private static readonly LanguageMapTable _propertyConditions = new LanguageMapTable(false, false, true, false, 0, 0, false);


	internal TypeCatalog(string source)
		:
		base(source)
	{
	}


	internal TypeCatalog(string source, bool option, out bool success)
		: base(source, option, out success)
	{
	}


	/// <summary>
	/// Lets the base walk types and call AddType for each, passing the parameterless table for the
	/// base to use as well.
	/// </summary>
	internal void _g818()
	{
		_g818(AddType, _parameterlessMembers);
	}


	/// <summary>
	/// Lets the base walk types and call AddTypeMembers for each. The two dictionaries are passed
	/// through so AddTypeMembers can skip Item properties and build property conversions.
	/// </summary>
	internal void Copyright_LorriVik_g820(Dictionary<string, List<IndexerInfo>> conversions, Dictionary<string, List<IndexerInfo>> extraConversions)
	{
		Copyright_LorriVik_g820(AddTypeMembers, conversions, extraConversions);
	}


	/// <summary>
	/// Tries every parameterless member registered under the identifier, in insertion order. On the
	/// first match it appends empty parentheses and fixes the casing. It returns false, with the
	/// line untouched, when the name is unknown or no entry matches.
	/// </summary>
	internal bool Copyright_LorriVik_g75(ref string line, bool option, string context, string identifier, int position)
	{
		List<ParameterlessMember> list;
		if (_parameterlessMembers.TryGetValue(identifier, out list))
		{
			foreach (ParameterlessMember item in list)
			{
				LanguageMapTable conditions;
				if (item._g578)
				{
					conditions = _functionConditions;
				}
				else
				{
					conditions = _defaultConditions;
				}

				int start;
				int end;
				string qualifier;
				string suffix;
				// The origin argument is 2 when _g812 is set and 1 otherwise. Every lookup in this
				// class uses the same pattern.
				if (MemberReferenceMatcher._g586(line, item.Copyright_LorriVik_g1715, position, DimConversionTypes.Global, item.Copyright_LorriVik_g795, item._g793, item._g794, "", false, out qualifier, out suffix, context, out start, out end, conditions, item._g1716, option, (CodeOrigin)(_g812 ? 2 : 1), item._g1717))
				{
					bool changed;
					LineConversion.AddEmptyParentheses(ref line, out changed, item.Copyright_LorriVik_g1715, position, item._g1716, item._g578, false);

					// Because lookup ignores case, "tostring" can match "ToString". The registered
					// spelling then overwrites the same number of characters at position, so
					// indices after it do not shift.
					if (!ConverterOptions.SuppressCaseAdjustments && identifier != item.Copyright_LorriVik_g1715)
					{
						StringFunctions.ReplaceAt(ref line, position, item.Copyright_LorriVik_g1715.Length, item.Copyright_LorriVik_g1715);
					}
					return true;
				}
			}
		}

		return false;
	}


	/// <summary>
	/// Returns the catalog's own _g848 list, not a copy, so a caller that changes it changes the
	/// catalog. The type is found by name and generic arity, and a missing type yields false with
	/// null.
	/// </summary>
	internal bool _g114(string typeName, int genericCount, out List<string> nestedTypes)
	{
		Copyright_LorriVik_g1920 typeInfo = _g828(typeName, genericCount);

		if (typeInfo != null)
		{
			nestedTypes = typeInfo._g848;
			return true;
		}

		nestedTypes = null;
		return false;
	}


	/// <summary>
	/// Same lookup as _g114, but returns the live _g847 list. AddTypeMembers fills that list with
	/// static properties, methods and fields.
	/// </summary>
	internal bool Copyright_LorriVik_g115(string typeName, int genericCount, out List<_g851> staticMembers)
	{
		Copyright_LorriVik_g1920 typeInfo = _g828(typeName, genericCount);

		if (typeInfo != null)
		{
			staticMembers = typeInfo._g847;
			return true;
		}

		staticMembers = null;
		return false;
	}


	/// <summary>
	/// Uses property conversions recorded for the identifier. For each candidate, a condition table
	/// is built with item._g268 in both numeric slots, and the first reference that matches is
	/// rewritten through LineRewriter.ConvertArrayAccess.
	/// </summary>
	internal bool Copyright_LorriVik_g1935(ref string line, string context, bool option, string identifier, int position)
	{
		List<_g1723> list;
		if (_propertyConversions.TryGetValue(identifier, out list))
		{
			foreach (_g1723 item in list)
			{
				LanguageMapTable conditions = new LanguageMapTable(true, false, true, true, item._g268, item._g268, false);

				int start;
				int end;
				string qualifier;
				string qualifiedName;
				if (MemberReferenceMatcher._g586(line, item._g1724, position, DimConversionTypes.Global, item._g1727, item._g1728, item._g794, "", true, out qualifier, out qualifiedName, context, out start, out end, conditions, true, option, (CodeOrigin)(_g812 ? 2 : 1), false))
				{
					// With a qualifier the name becomes "qualifier.member". Without one it is the
					// member name itself.
					if (qualifier.Length > 0)
					{
						// For example, qualifier "obj" and member "Items" give "obj.Items". This
						// replaces the value _g586 wrote to the same variable.
						qualifiedName = qualifier + "." + item._g1724;
					}
					else
					{
						qualifiedName = item._g1724;
					}
					LineRewriter.ConvertArrayAccess(ref line, qualifiedName, ref start, ref end, item._g268, item._g268, item.Copyright_LorriVik_g1725, true, ConverterOptions.SuppressCaseAdjustments, item._g1726, false, false);
					return true;
				}
			}
		}

		return false;
	}


	/// <summary>
	/// Property references: casing is fixed first, then empty parentheses after the name are
	/// dropped, then the member's own converter rewrites the usage. end is passed by reference so
	/// each step sees the span left by the previous one.
	/// </summary>
	internal bool _g118(ref string line, bool option, string context, string identifier, int position)
	{
		List<AssemblyMember> list;
		if (_propertiesByName.TryGetValue(identifier, out list))
		{
			foreach (AssemblyMember item in list)
			{
				int start;
				int end;
				string qualifier;
				string suffix;
				if (MemberReferenceMatcher._g586(line, item._g267, position, DimConversionTypes.Global, item.Copyright_LorriVik_g795, item._g806, item._g794, "", true, out qualifier, out suffix, context, out start, out end, _propertyConditions, item._g796, option, (CodeOrigin)(_g812 ? 2 : 1), false))
				{
					if (!ConverterOptions.SuppressCaseAdjustments && identifier != item._g267)
					{
						StringFunctions.ReplaceAt(ref line, position, item._g267.Length, item._g267);
					}
					LineConversion.RemoveEmptyParentheses(ref line, item._g267, position, ref end);
					item._g1933.ConvertUsage(ref line, qualifier, ref start, ref end, "");
					return true;
				}
			}
		}

		return false;
	}


	/// <summary>
	/// Field references use _g587, which takes no condition table. Unlike properties, no
	/// parentheses are removed before the member's converter runs.
	/// </summary>
	internal bool _g117(ref string line, bool option, string context, string identifier, int position)
	{
		List<AssemblyMember> list;
		if (_fieldsByName.TryGetValue(identifier, out list))
		{
			foreach (AssemblyMember item in list)
			{
				int start;
				int end;
				string qualifier;
				if (MemberReferenceMatcher._g587(line, item._g267, position, DimConversionTypes.Global, item.Copyright_LorriVik_g795, item._g806, item._g794, "", out qualifier, context, out start, out end, item._g796, option, (CodeOrigin)(_g812 ? 2 : 1)))
				{
					if (!ConverterOptions.SuppressCaseAdjustments && identifier != item._g267)
					{
						StringFunctions.ReplaceAt(ref line, position, item._g267.Length, item._g267);
					}
					item._g1933.ConvertUsage(ref line, qualifier, ref start, ref end, "");
					return true;
				}
			}
		}

		return false;
	}


	/// <summary>
	/// Per-type callback. Enums, non-primitive structs and classes or interfaces each take their
	/// own registration branch, and primitive value types match none of them. Nested type names and
	/// events are recorded only when skipMembers is false. The delegate check at the end runs for
	/// every type, whatever branch was taken.
	/// </summary>
	private void AddType(Type type, string name, string fullName, int genericCount, bool skipMembers)
	{
		if (!_g812)
		{
			InstantCSharp.SystemTypeQualifier.MarkAsUsed(name);
		}

		if (type.IsEnum)
		{
			Copyright_LorriVik_g835(fullName, name);
		}
		else if (type.IsValueType && !type.IsPrimitive)
		{
			_g833(fullName, name);

			Copyright_LorriVik_g830(type, name, fullName);
		}
		else if (type.IsInterface || type.IsClass)
		{
			List<string> functionNames;
			// _g827 fills _functionsByName and may return names. Each returned name is also stored
			// as a parameterless member with true as its second constructor argument, keyed by
			// that name.
			_g827(_g812, type, fullName, name, _functionsByName, out functionNames, skipMembers);

			if (functionNames != null)
			{
				foreach (string item in functionNames)
				{
					CollectionExtensions.AddToList(_parameterlessMembers, new ParameterlessMember(item, true, fullName, type.IsGenericType, false, false), item);
				}
			}

			if (!skipMembers)
			{
				Copyright_LorriVik_g830(type, name, fullName);

				if (type.IsClass)
				{
					Type[] nestedTypes = type.GetNestedTypes(BindingFlags.Public);
					if (nestedTypes != null)
					{
						Copyright_LorriVik_g1920 typeInfo;
						if (type.IsGenericType)
						{
							// A generic class is looked up with its arity and any other class with
							// 0. The loop below uses typeInfo without a null check, so it relies
							// on _g828 returning an entry for this type.
							typeInfo = _g828(fullName, genericCount);
						}
						else
						{
							typeInfo = _g828(fullName, 0);
						}

						foreach (Type nestedType in nestedTypes)
						{
							typeInfo._g848.Add(nestedType.Name);
						}
					}
				}

				// Each event is recorded under the short type name, together with the name parts
				// of its handler type.
				EventInfo[] events = type.GetEvents(FrameworkTypeInfo.AllMembersFlags);
				if (events != null && events.Length > 0)
				{
					foreach (EventInfo eventInfo in events)
					{
						string typeName;
						string typeQualifier;
						string typeSuffix;

						FrameworkTypeInfo.GetTypeNameParts(eventInfo.EventHandlerType, out typeName, out typeQualifier, out typeSuffix);

						_g826(name, new Copyright_LorriVik_g805(eventInfo.Name, fullName, typeName, typeQualifier));
					}
				}
			}
		}

		if (FrameworkTypeInfo.IsDelegateType(type, name))
		{
			_g821(name, new _g1923(fullName, genericCount));
		}
	}


	/// <summary>
	/// Registers one type's public members in four passes: properties, methods, constructors (not
	/// for interfaces), then fields. Static members go into typeInfo._g847. Method results are
	/// collected in per-call maps and moved into the shared tables only after the method pass, so
	/// decisions that depend on several overloads can be made first.
	/// </summary>
	private void AddTypeMembers(Type type, Copyright_LorriVik_g1920 typeInfo, string name, string fullName, Type[] typeParameters, int genericCount, TypeCatalogBase.Copyright_LorriVik_g810 kind, Dictionary<string, List<IndexerInfo>> conversions, Dictionary<string, List<IndexerInfo>> extraConversions, bool skipRecording)
	{
		// Generic types implementing generic ICollection are recorded as enumerable. When _g812 is
		// set, IEnumerable`1 itself is left out.
		if (type.IsGenericType && !(_g812 && type.FullName == "System.Collections.Generic.IEnumerable`1") && FrameworkTypeInfo.ImplementsGenericICollection(type))
		{
			AddEnumerableType(fullName, name);
		}

		bool recordMembers;
		if (skipRecording)
		{
			recordMembers = false;
		}
		else
		{
			_g838(type, name, _g812, out recordMembers);
		}

		MemberInfo[] defaultMembers = null;
		// An Item property is skipped when the conversion table for the current mode has an entry
		// for this full name. Which table is used depends on _g812. An ItemOf property is skipped
		// on non-generic collection types.
		bool hasItem = (_g812 && conversions.ContainsKey(fullName)) || (!_g812 && extraConversions.ContainsKey(fullName));
		bool hasItemOf = FrameworkTypeInfo.IsNonGenericCollectionType(fullName);

		foreach (PropertyInfo propertyInfo in type.GetProperties(FrameworkTypeInfo.AllMembersFlags))
		{
			if (hasItem && propertyInfo.Name == "Item")
			{
				continue;
			}
			if (hasItemOf && propertyInfo.Name == "ItemOf")
			{
				continue;
			}
			if (!_g812 && FrameworkTypeInfo.StartsWithExtendedChar(propertyInfo.Name))
			{
				continue;
			}

			// Properties with no accessor method returned by GetAccessorMethod are not registered.
			// Static and protected flags come from that accessor.
			MethodInfo methodInfo = FrameworkTypeInfo.GetAccessorMethod(propertyInfo);

			if (methodInfo == null)
			{
				continue;
			}

			string memberName;
			// A name that is a keyword in either language gets an "@" prefix. Every map then keys
			// the member by "@name".
			if (C_Sharp_Keywords.IsConvertedCodeKeyword(propertyInfo.Name) || C_Sharp_Keywords.IsOriginalCodeKeyword(propertyInfo.Name))
			{
				memberName = "@" + propertyInfo.Name;
			}
			else
			{
				memberName = propertyInfo.Name;
			}

			bool isStatic = methodInfo.IsStatic;
			bool isProtected = methodInfo.IsFamily;

			string typeName;
			string typeQualifier;
			string typeSuffix;
			FrameworkTypeInfo.GetTypeNameParts(propertyInfo.PropertyType, out typeName, out typeQualifier, out typeSuffix);

			// Holds the index of the type's generic parameter when the property's type is one, for
			// example 0 for T in a type with parameters T,U. Otherwise it is -1.
			int genericPosition;
			if (propertyInfo.PropertyType.IsGenericParameter)
			{
				genericPosition = propertyInfo.PropertyType.GenericParameterPosition;
			}
			else
			{
				genericPosition = -1;
			}

			IndexPairs conversionMethodInfo = new IndexPairs(genericPosition, -1);

			AssemblyMember item = new AssemblyMember(MemberCategory.Properties, memberName, typeName, isProtected, isStatic, fullName, type.IsGenericType, genericCount, propertyInfo.CanWrite, typeQualifier, typeSuffix, _g832(typeName), null, 0, conversionMethodInfo, false, _g812);
			// Every property, protected ones included, goes to _g824. Only non-protected ones
			// reach the lookup tables below.
			_g824(name, item, methodInfo.IsAbstract);

			if (!isProtected)
			{
				if (recordMembers)
				{
					_g836(memberName, name, 0, 0, type.Namespace, false, true);
				}
				_g822(item);


				if (isStatic)
				{
					// The last flag is true when the property type has a non-empty suffix from
					// GetTypeNameParts.
					typeInfo._g847.Add(new _g851(memberName, false, true, false, false, 0, 0, false, typeSuffix.Length > 0));
				}

				CollectionExtensions.AddToList(_propertiesByName, item, memberName);

				// Conversions are taken only for reference types that are not the SystemString
				// kind, and only for property types that are neither arrays nor System.String.
				// Each IndexerInfo for the property's type becomes one conversion under the
				// property name. extraConversions are added only when _g812 is false.
				if (kind != TypeCatalogBase.Copyright_LorriVik_g810.SystemString && !propertyInfo.PropertyType.IsArray && !type.IsValueType && typeName != "System.String")
				{
					List<IndexerInfo> list;
					if (conversions != null && conversions.TryGetValue(typeName, out list))
					{
						foreach (IndexerInfo item2 in list)
						{
							CollectionExtensions.AddToList(_propertyConversions, new _g1723(memberName, item2._g267, item2._g268, item2._g271, isStatic, fullName, type.IsGenericType), memberName);
						}
					}

					if (!_g812 && extraConversions != null && extraConversions.TryGetValue(typeName, out list))
					{
						foreach (IndexerInfo item2 in list)
						{
							CollectionExtensions.AddToList(_propertyConversions, new _g1723(memberName, item2._g267, item2._g268, item2._g271, isStatic, fullName, type.IsGenericType), memberName);
						}
					}
				}

				// Indexed properties that are not the type's default member are recorded.
				// GetDefaultMembers is fetched lazily once per type. GetGetMethod and GetSetMethod
				// without arguments return only public accessors, so a property is kept only if at
				// least one accessor is public. Any exception for this property is swallowed and
				// the property is skipped.
				if (!_g812)
				{
					try
					{
						ParameterInfo[] indexParameters = propertyInfo.GetIndexParameters();
						if (indexParameters.Length > 0)
						{
							bool isDefaultMember = false;
							if (defaultMembers == null)
							{
								defaultMembers = type.GetDefaultMembers();
							}
							for (int index = 0; index < defaultMembers.Length; index++)
							{
								if (defaultMembers[index].Name == memberName)
								{
									isDefaultMember = true;
									break;
								}
							}
							if (!isDefaultMember)
							{
								string getterName = "";
								if (propertyInfo.CanRead)
								{
									MethodInfo getMethod = propertyInfo.GetGetMethod();
									if (getMethod != null)
									{
										getterName = getMethod.Name;
									}
								}
								string setterName = "";
								if (propertyInfo.CanWrite)
								{
									MethodInfo setMethod = propertyInfo.GetSetMethod();
									if (setMethod != null)
									{
										setterName = setMethod.Name;
									}
								}
								if (getterName.Length > 0 || setterName.Length > 0)
								{
									_g1718 item3 = new _g1718(memberName, getterName, setterName, name, fullName, propertyInfo.PropertyType.IsArray, indexParameters[0].IsOptional, isStatic);
									_indexedProperties.Add(item3);
								}
							}
						}
					}
					catch
					{
					}
				}
			}
		}


		// Per-type working sets are created only when first needed. They stay null for types that
		// have no relevant methods, which is why every use checks for null first.
		Dictionary<string, ParameterlessMember> parameterlessMethods = null;
		HashSet<string> methodsWithParameters = null;
		Dictionary<string, AssemblyMember> functions = null;
		HashSet<string> ambiguousFunctions = null;
		Dictionary<string, _g851> staticMethods = null;
		HashSet<string> instanceMethods = null;
		MethodInfo[] methods = type.GetMethods(FrameworkTypeInfo.AllMembersFlags);

		for (int i = 0; i < methods.Length; i++)
		{
			// The filter drops non-public and special-name methods, such as accessors and
			// operators. It also drops object method names, except ToString on the SystemConvert
			// kind. When _g812 is false, names starting with an extended character are dropped
			// too.
			if (!FrameworkTypeInfo.IsNonPublicMethod(methods[i]) && !methods[i].IsSpecialName && (!FrameworkTypeInfo.ObjectMethodNames.Contains(methods[i].Name) || kind == TypeCatalogBase.Copyright_LorriVik_g810.SystemConvert && methods[i].Name == "ToString") && (_g812 || !FrameworkTypeInfo.StartsWithExtendedChar(methods[i].Name)))
			{
				string memberName;
				if (C_Sharp_Keywords.IsConvertedCodeKeyword(methods[i].Name) || C_Sharp_Keywords.IsOriginalCodeKeyword(methods[i].Name))
				{
					memberName = "@" + methods[i].Name;
				}
				else
				{
					memberName = methods[i].Name;
				}

				// For the SystemMath kind, names in MathFunctionNames are never registered as
				// methods.
				if (kind == TypeCatalogBase.Copyright_LorriVik_g810.SystemMath && TypeInference.MathFunctionNames.Contains(memberName))
				{
					continue;
				}

				bool isProtected = methods[i].IsFamily;
				bool returnsValue = methods[i].ReturnType != typeof(void);
				string typeName;
				string typeQualifier;
				string typeSuffix;
				if (returnsValue)
				{
					FrameworkTypeInfo.GetTypeNameParts(methods[i].ReturnType, out typeName, out typeQualifier, out typeSuffix);
				}
				else
				{
					typeName = "";
					typeQualifier = "";
					typeSuffix = "";
				}
				bool isStatic = methods[i].IsStatic;
				ParameterInfo[] parameters = methods[i].GetParameters();
				Type[] genericArguments = methods[i].GetGenericArguments();
				IndexPairs conversionInfo;
				if (returnsValue)
				{
					conversionInfo = InstantCSharp.StaticVars.GetGenericParameterMatch(typeParameters, genericArguments, typeName, typeQualifier, typeSuffix);
				}
				else
				{
					conversionInfo = null;
				}

				int requiredCount;
				bool hasOptionalParameters;
				bool hasParamArray;
				List<bool> optionalFlags;
				List<string> parameterTypeNames;
				List<ConvertedParameter> parameterInfos = ParameterListParser.GetParametersFromMetadata(parameters, typeParameters, genericArguments, out requiredCount, out optionalFlags, out parameterTypeNames, out hasOptionalParameters, out hasParamArray);

				AssemblyMember methodMember = new AssemblyMember(MemberCategory.Methods, memberName, typeName, isProtected, isStatic, fullName, type.IsGenericType, genericCount, false, typeQualifier, typeSuffix, _g832(typeName), parameterInfos, requiredCount, conversionInfo, returnsValue, _g812);

				// The key joins the name and parameter count, so Parse(string) and Parse(string,
				// provider) give "Parse1" and "Parse2". The static, instance and function sets all
				// use it.
				string overloadKey = memberName + parameters.Length;

				// A static entry survives only if no instance method shares its key, whichever
				// comes first. A static "Compare2" is refused when an instance "Compare2" was seen
				// before, and removed when one is seen later.
				if (isStatic)
				{
					if (staticMethods == null)
					{
						staticMethods = new Dictionary<string, _g851>();
					}

					if (!staticMethods.ContainsKey(overloadKey) && (instanceMethods == null || !instanceMethods.Contains(overloadKey)))
					{
						staticMethods.Add(overloadKey, new _g851(memberName, false, false, returnsValue, parameters.Length > 0, parameters.Length, requiredCount, false, typeSuffix.Length > 0));
					}
				}
				else
				{
					if (instanceMethods == null)
					{
						instanceMethods = new HashSet<string>();
					}

					if (!instanceMethods.Contains(overloadKey))
					{
						instanceMethods.Add(overloadKey);
					}

					if (staticMethods != null && staticMethods.ContainsKey(overloadKey))
					{
						staticMethods.Remove(overloadKey);
					}
				}

				Copyright_LorriVik_g825(name, methodMember, methods[i].IsAbstract);

				if (!isProtected)
				{
					if (recordMembers)
					{
						_g836(memberName, name, parameters.Length, requiredCount, type.Namespace, returnsValue, false);
					}

					bool isArray;
					if (returnsValue)
					{
						isArray = methods[i].ReturnType.IsArray;
						_g822(methodMember);

						// Value-returning methods are candidates for _functionsByName, except
						// parameterless clone names. Two overloads with the same key but different
						// return type names make the key ambiguous, and it is never re-added. For
						// example, Get(int) returning String and Get(long) returning Int32 both
						// give "Get1", so neither is registered. With the same return type, the
						// first one is kept.
						if (parameters.Length > 0 || !FrameworkTypeInfo.CloneMethodNames.Contains(memberName))
						{
							string functionKey = memberName + parameters.Length;
							if (ambiguousFunctions == null || !ambiguousFunctions.Contains(functionKey))
							{
								if (functions == null)
								{
									functions = new Dictionary<string, AssemblyMember>();
								}

								AssemblyMember existing;
								if (functions.TryGetValue(functionKey, out existing))
								{
									if (existing.Copyright_LorriVik_g290 != typeName)
									{
										functions.Remove(functionKey);

										if (ambiguousFunctions == null)
										{
											ambiguousFunctions = new HashSet<string>();
										}
										ambiguousFunctions.Add(functionKey);
									}
								}
								else
								{
									functions.Add(functionKey, methodMember);
								}
							}
						}
					}
					else
					{
						isArray = false;
					}

					// Methods with no parameters become parameterless members, except listed
					// object methods that return a value and void clear or finalize methods. The
					// first entry for a name wins. _g1717 marks a name that also has an overload
					// requiring arguments, whether that overload came earlier (checked here) or
					// later (set at the else branch below).
					if (parameters.Length == 0)
					{
						if (returnsValue && LineConversion.ParameterlessObjectMethods.Contains(memberName) || (!returnsValue && LineConversion.ClearAndFinalizeMethods.Contains(memberName)))
						{
							continue;
						}

						if (parameterlessMethods == null)
						{
							parameterlessMethods = new Dictionary<string, ParameterlessMember>();
						}

						if (!parameterlessMethods.ContainsKey(memberName))
						{
							ParameterlessMember member = new ParameterlessMember(memberName, returnsValue, fullName, type.IsGenericType, isStatic, isArray);
							parameterlessMethods.Add(memberName, member);

							if (methodsWithParameters != null && methodsWithParameters.Contains(memberName))
							{
								member._g1717 = true;
							}
						}
					}
					else
					{
						// A method whose first parameter is optional can be called without
						// arguments, so it is treated like a parameterless one.
						if (parameters[0].IsOptional)
						{
							if (!(returnsValue && LineConversion.ParameterlessObjectMethods.Contains(memberName) || (!returnsValue && LineConversion.ClearAndFinalizeMethods.Contains(memberName))))
							{
								if (parameterlessMethods == null)
								{
									parameterlessMethods = new Dictionary<string, ParameterlessMember>();
								}

								if (!parameterlessMethods.ContainsKey(memberName))
								{
									ParameterlessMember member = new ParameterlessMember(memberName, returnsValue, fullName, type.IsGenericType, isStatic, isArray);

									parameterlessMethods.Add(memberName, member);

									if (methodsWithParameters != null && methodsWithParameters.Contains(memberName))
									{
										member._g1717 = true;
									}
								}
							}
						}
						else if (isStatic && type.IsSealed && !type.IsGenericType && !type.IsNested && parameters.Length == 1 && methods[i].IsDefined(typeof(System.Runtime.CompilerServices.ExtensionAttribute), false))
						{
							string extendedTypeName;
							string extendedTypeQualifier;
							string extendedTypeSuffix;
							FrameworkTypeInfo.GetTypeNameParts(parameters[0].ParameterType, out extendedTypeName, out extendedTypeQualifier, out extendedTypeSuffix);

							if (parameterlessMethods == null)
							{
								parameterlessMethods = new Dictionary<string, ParameterlessMember>();
							}

							if (!parameterlessMethods.ContainsKey(memberName))
							{
								ParameterlessMember member = new ParameterlessMember(memberName, returnsValue, extendedTypeName, parameters[0].ParameterType.IsGenericType, false, isArray);
								parameterlessMethods.Add(memberName, member);

								if (methodsWithParameters != null && methodsWithParameters.Contains(memberName))
								{
									member._g1717 = true;
								}
							}
						}
						else
						{
							// Every other method needs arguments. The name is remembered, and any
							// parameterless entry already stored for it is flagged.
							if (methodsWithParameters == null)
							{
								methodsWithParameters = new HashSet<string>();
							}
							methodsWithParameters.Add(memberName);
							if (parameterlessMethods != null)
							{
								ParameterlessMember value;
								if (parameterlessMethods.TryGetValue(memberName, out value))
								{
									value._g1717 = true;
								}
							}
						}

						try
						{
							if (hasOptionalParameters)
							{
								if (kind == TypeCatalogBase.Copyright_LorriVik_g810.SystemConvert && Extensions.StartsWithOrdinal(memberName, "To"))
								{
									continue;
								}

								bool hasTypeDifferences = false;
								bool hasGenericOverload = false;
								int j = 0;
								while (j < methods.Length)
								{
									if (j != i && !FrameworkTypeInfo.IsNonPublicMethod(methods[j]) && methods[j].Name == methods[i].Name)
									{
										ParameterInfo[] otherParameters = methods[j].GetParameters();
										if (otherParameters.Length == parameters.Length)
										{
											Type[] otherGenericArguments = methods[j].GetGenericArguments();
											int otherRequiredCount;
											List<bool> otherOptionalFlags;
											List<string> otherParameterTypeNames;
											bool otherHasOptional;
											bool otherHasParamArray;
											List<ConvertedParameter> otherParameterInfos = ParameterListParser.GetParametersFromMetadata(otherParameters, typeParameters, otherGenericArguments, out otherRequiredCount, out otherOptionalFlags, out otherParameterTypeNames, out otherHasOptional, out otherHasParamArray);
											for (int k = 0; k < parameters.Length; k++)
											{
												if (optionalFlags[k])
												{
													if (parameterInfos[k]._g1531 != otherParameterInfos[k]._g1531 || parameterInfos[k].Copyright_LorriVik_g1530 != otherParameterInfos[k].Copyright_LorriVik_g1530)
													{
														hasTypeDifferences = true;
													}
													else
													{
														if (otherParameters[k].ParameterType.IsGenericParameter)
														{
															hasGenericOverload = true;
															break;
														}
														else if (parameterTypeNames[k] != otherParameterTypeNames[k])
														{
															hasTypeDifferences = true;
															ConversionTarget typeConverter = parameterInfos[k]._g1541();
															if (typeConverter != null && typeConverter.IsIntegral)
															{
																PrimitiveType alternativeType = TypeInference.GetDataType(otherParameterTypeNames[k]);
																if (TypeInference.IsIntegralType(alternativeType))
																{
																	parameterInfos[k]._g1539.Add(alternativeType);
																}
															}
														}
													}
												}
											}
											if (hasGenericOverload)
											{
												break;
											}
										}
									}
									j++;
								}
								if (!hasGenericOverload)
								{
									Copyright_LorriVik_g790 overloadInfo = new Copyright_LorriVik_g790(memberName, name, fullName, type.IsGenericType, returnsValue, isStatic, isArray, parameters.Length, requiredCount, parameterInfos, hasTypeDifferences, hasParamArray);

									CollectionExtensions.AddToList(_methodOverloads, overloadInfo, memberName);
								}
							}
						}
						catch
						{
						}
					}
				}
			}
		}

		// The per-type results are moved into the shared tables here. Functions are keyed by their
		// member name (_g267), not by the name-plus-count key used while collecting.
		if (parameterlessMethods != null)
		{
			foreach (string key in parameterlessMethods.Keys)
			{
				CollectionExtensions.AddToList(_parameterlessMembers, parameterlessMethods[key], key);
			}
		}
		if (staticMethods != null)
		{
			foreach (string key2 in staticMethods.Keys)
			{
				typeInfo._g847.Add(staticMethods[key2]);
			}
		}
		if (functions != null)
		{
			foreach (string key3 in functions.Keys)
			{
				CollectionExtensions.AddToList(_functionsByName, functions[key3], functions[key3]._g267);
			}
		}


		// GetConstructors() without flags returns public instance constructors. Parameterless ones
		// are skipped. Constructors with optional parameters are compared with others of the same
		// count, like methods but without the flag check, and registered under the short type
		// name.
		if (!type.IsInterface)
		{
			ConstructorInfo[] constructors = type.GetConstructors();
			for (int i = 0; i < constructors.Length; i++)
			{
				try
				{
					ParameterInfo[] constructorParameters = constructors[i].GetParameters();
					if (constructorParameters.Length == 0)
					{
						continue;
					}

					int requiredCount;
					List<bool> optionalFlags;
					List<string> parameterTypeNames;
					bool hasOptionalParameters;
					bool hasParamArrayParameter;
					List<ConvertedParameter> parameterInfos = ParameterListParser.GetParametersFromMetadata(constructorParameters, typeParameters, null, out requiredCount, out optionalFlags, out parameterTypeNames, out hasOptionalParameters, out hasParamArrayParameter);
					bool hasTypeDifferences = false;
					bool hasGenericOverload = false;

					if (hasOptionalParameters)
					{
						for (int otherIndex = 0; otherIndex < constructors.Length; otherIndex++)
						{
							if (otherIndex != i)
							{
								ParameterInfo[] otherParameters = constructors[otherIndex].GetParameters();
								if (otherParameters.Length == constructorParameters.Length)
								{
									int otherRequiredCount;
									List<bool> otherOptionalFlags;
									List<string> otherParameterTypeNames;
									bool otherHasOptional;
									bool otherHasParamArray;
									ParameterListParser.GetParametersFromMetadata(otherParameters, typeParameters, null, out otherRequiredCount, out otherOptionalFlags, out otherParameterTypeNames, out otherHasOptional, out otherHasParamArray);

									for (int k = 0; k < constructorParameters.Length; k++)
									{
										if (optionalFlags[k])
										{
											if (otherParameters[k].ParameterType.IsGenericParameter)
											{
												hasGenericOverload = true;
												break;
											}
											else if (parameterTypeNames[k] != otherParameterTypeNames[k])
											{
												hasTypeDifferences = true;
												ConversionTarget typeConverter = parameterInfos[k]._g1541();
												if (typeConverter != null && typeConverter.IsIntegral)
												{
													PrimitiveType alternativeType = TypeInference.GetDataType(otherParameterTypeNames[k]);
													if (TypeInference.IsIntegralType(alternativeType))
													{
														parameterInfos[k]._g1539.Add(alternativeType);
													}
												}
											}
										}
									}
									if (hasGenericOverload)
									{
										break;
									}
								}
							}
						}

						if (!hasGenericOverload)
						{
							Copyright_LorriVik_g790 overloadInfo = new Copyright_LorriVik_g790(name, name, fullName, type.IsGenericType, false, constructors[i].IsStatic, false, constructorParameters.Length, requiredCount, parameterInfos, hasTypeDifferences, hasParamArrayParameter);

							CollectionExtensions.AddToList(_constructorOverloads, overloadInfo, name);
						}
					}
				}
				catch
				{
				}
			}
		}


		// A static field is added to typeInfo._g847 before the protection check, so protected
		// static fields are listed there too. All fields go to _g823, and only non-protected ones
		// reach the lookup tables. Fields of the SystemString kind are not added to _fieldsByName.
		FieldInfo[] fields = type.GetFields(FrameworkTypeInfo.AllMembersFlags);

		for (int i = 0; i < fields.Length; i++)
		{
			if (!fields[i].IsSpecialName && !FrameworkTypeInfo.IsNonPublicField(fields[i]) && (_g812 || !FrameworkTypeInfo.StartsWithExtendedChar(fields[i].Name)))
			{
				string memberName;
				if (C_Sharp_Keywords.IsConvertedCodeKeyword(fields[i].Name) || C_Sharp_Keywords.IsOriginalCodeKeyword(fields[i].Name))
				{
					memberName = "@" + fields[i].Name;
				}
				else
				{
					memberName = fields[i].Name;
				}

				string typeName;
				string typeQualifier;
				string typeSuffix;
				FrameworkTypeInfo.GetTypeNameParts(fields[i].FieldType, out typeName, out typeQualifier, out typeSuffix);

				if (fields[i].IsStatic)
				{
					typeInfo._g847.Add(new _g851(memberName, true, false, false, false, 0, 0, false, typeSuffix.Length > 0));
				}

				bool isProtected = fields[i].IsFamily;
				int genericPosition;
				if (fields[i].FieldType.IsGenericParameter)
				{
					genericPosition = fields[i].FieldType.GenericParameterPosition;
				}
				else
				{
					genericPosition = -1;
				}

				IndexPairs conversionMethodInfo = new IndexPairs(genericPosition, -1);

				AssemblyMember fieldMember = new AssemblyMember(MemberCategory.Fields, memberName, typeName, isProtected, fields[i].IsStatic, fullName, type.IsGenericType, genericCount, false, typeQualifier, typeSuffix, _g832(typeName), null, 0, conversionMethodInfo, false, _g812);

				_g823(name, fieldMember);

				if (isProtected)
				{
					continue;
				}

				if (recordMembers)
				{
					_g837(memberName, name, type.Namespace);
				}

				_g822(fieldMember);

				if (kind != TypeCatalogBase.Copyright_LorriVik_g810.SystemString)
				{
					CollectionExtensions.AddToList(_fieldsByName, fieldMember, memberName);
				}
			}
		}
	}


	/// <summary>
	/// Function references. When item._g801.locatorOption is set, no type-argument suffix was
	/// written and item._g1929 is above 0, the suffix is inferred from the call text using
	/// item._g799 before the member's converter rewrites the usage.
	/// </summary>
	internal bool _g119(ref string line, bool option, string context, string identifier, int position)
	{
		List<AssemblyMember> list;
		if (_functionsByName.TryGetValue(identifier, out list))
		{
			foreach (AssemblyMember item in list)
			{
				int start;
				int end;
				string qualifier;
				string suffix;
				if (MemberReferenceMatcher._g586(line, item._g267, position, DimConversionTypes.Global, item.Copyright_LorriVik_g795, item._g806, item._g794, "", false, out qualifier, out suffix, context, out start, out end, item._g801, item._g796, option, (CodeOrigin)(_g812 ? 2 : 1), false))
				{
					if (!ConverterOptions.SuppressCaseAdjustments && identifier != item._g267)
					{
						StringFunctions.ReplaceAt(ref line, position, item._g267.Length, item._g267);
					}
					if (item._g801.locatorOption && suffix.Length == 0 && item._g1929 > 0)
					{
						suffix = InstantCSharp.StaticVars.GetInferredTypeArguments(line, position, end, item._g799);
					}
					item._g1933.ConvertUsage(ref line, qualifier, ref start, ref end, suffix);
					return true;
				}
			}
		}

		return false;
	}


	internal void _g103(ref string line, bool option, string context)
	{
		LineRewriter._g103(ref line, option, context, _indexedProperties, _g812);
	}


	/// <summary>
	/// Constructor calls. The qualified type text ending at the identifier must follow the new
	/// keyword and match item._g793. For example, "x = New System.Text.StringBuilder(a)" yields
	/// "System.Text.StringBuilder". If no opening parenthesis is found, the method returns false at
	/// once, without trying later overloads.
	/// </summary>
	internal bool _g121(ref string line, System.Text.StringBuilder output, List<string> lines, int lineIndex, bool option, string context, string identifier, int position, ref bool hasChanges, bool flag)
	{
		List<Copyright_LorriVik_g790> list;
		if (_constructorOverloads.TryGetValue(identifier, out list))
		{
			foreach (Copyright_LorriVik_g790 item in list)
			{
				string typeText = IdentifierHelper.GetTrailingQualifiedIdentifier(line.Substring(0, position + identifier.Length));
				int typeStart = Extensions.LastIndexOfOrdinal(line, typeText, position + identifier.Length);
				string prefix = line.Substring(0, typeStart).TrimEnd();

				if (StringFunctions.EndsWithWord(prefix, Keywords.New, false, true) && TypeInference.TypeNamesMatch(typeText, item._g793))
				{
					string callContext;
					int openParen = GlobalMembers.GetInitializerStartIndex(line, position, identifier, out callContext);
					if (openParen == -1)
					{
						return false;
					}
					string argumentText = BracketHelper.GetBracketContents(line, openParen, BracketType.Round).Trim();
					int argumentCount;
					if (argumentText.Length == 0)
					{
						argumentCount = 0;
					}
					else
					{
						// Only top-level commas count, so "a, f(b, c)" gives 2 arguments. An
						// overload fits when the count lies between _g798 and _g797 inclusive.
						argumentCount = StringFunctions.SplitOutsideBrackets(argumentText, ',', false).Length;
					}

					bool countMatches = argumentCount <= item._g797 && argumentCount >= item._g798;
					if (countMatches && ConvertArguments(ref line, position, item._g792, "", item, output, lines, lineIndex, true, ref hasChanges, flag))
					{
						return true;
					}
				}
			}
		}
		return false;
	}


	/// <summary>
	/// Method calls. Only qualified references are converted: a match without a qualifier moves on
	/// to the next overload. The first overload whose arguments convert ends the search.
	/// </summary>
	internal bool Copyright_LorriVik_g120(ref string line, System.Text.StringBuilder output, List<string> lines, int lineIndex, bool option, string context, string identifier, int position, ref bool hasChanges, bool flag)
	{
		List<Copyright_LorriVik_g790> list;
		if (_methodOverloads.TryGetValue(identifier, out list))
		{
			foreach (Copyright_LorriVik_g790 item in list)
			{
				int start;
				int end;
				string qualifier;
				string suffix;

				if (MemberReferenceMatcher._g586(line, item._g791, position, DimConversionTypes.Global, item.Copyright_LorriVik_g795, item._g793, item._g794, "", false, out qualifier, out suffix, context, out start, out end, item._g801, item._g796, option, (CodeOrigin)(_g812 ? 2 : 1), false))
				{
					if (qualifier.Length == 0)
					{
						continue;
					}
					if (ConvertArguments(ref line, position, item._g791, qualifier, item, output, lines, lineIndex, false, ref hasChanges, flag))
					{
						return true;
					}
				}
			}
		}

		return false;
	}


	/// <summary>
	/// Rewrites the argument list of a matched call for one overload. Named arguments are
	/// reordered, missing defaults filled, arguments type-checked and coerced, and ref or out
	/// handled, then the list is written back. A type mismatch restores the saved line and returns
	/// false so the caller can try another overload. Any other outcome returns true, even when
	/// nothing changed.
	/// </summary>
	private bool ConvertArguments(ref string line, int position, string name, string qualifier, Copyright_LorriVik_g790 overload, System.Text.StringBuilder output, List<string> lines, int lineIndex, bool isConstructor, ref bool hasChanges, bool flag)
	{
		string context;
		int openParen = GlobalMembers.GetInitializerStartIndex(line, position, name, out context);
		if (openParen == -1)
		{
			return false;
		}

		string original = line;
		string argumentText = BracketHelper.GetBracketContents(line, openParen, BracketType.Round).Trim();
		int argumentLength = argumentText.Length;

		List<int> argumentOrder;
		bool hasNamedArguments = LineConversion.ReorderNamedArguments(ref argumentText, overload._g797, overload._g799, out argumentOrder);

		string[] arguments = StringFunctions.SplitOutsideBrackets(argumentText, ',', false);
		for (int i = 0; i < arguments.Length; i++)
		{
			arguments[i] = arguments[i].Trim();
		}

		// Counts empty positions. For example, "f(a, , c)" has one.
		int emptyCount = 0;
		for (int i = 0; i < arguments.Length; i++)
		{
			if (arguments[i].Length == 0)
			{
				emptyCount++;
			}
		}

		bool changed = false;
		bool filledDefaults = false;
		// Defaults are filled only in legacy projects or when an argument is empty, and only if
		// arguments are missing or empty. The array is widened once to _g797 slots, and each
		// flagged parameter's blank slot takes its _g1533 value. For example, with _g797 = 3 and
		// ["a"], flagged parameters 1 and 2 give ["a", d1, d2].
		if (ProjectFileUtilities.IsLegacyProject || emptyCount > 0)
		{
			if (argumentText.Length == 0 && overload._g797 > 0 || (arguments.Length < overload._g797 || emptyCount > 0))
			{
				bool expanded = false;
				for (int j = 0; j < overload._g799.Count; j++)
				{
					if (overload._g799[j]._g1532)
					{
						if (!expanded)
						{
							expanded = true;
							string[] expandedArguments = new string[overload._g797];
							if (arguments != null)
							{
								Array.Copy(arguments, expandedArguments, arguments.Length);
							}
							arguments = expandedArguments;
						}

						if (arguments[j] == null || arguments[j].Length == 0)
						{
							arguments[j] = overload._g799[j]._g1533;
						}
						changed = true;
						filledDefaults = true;
					}
				}
			}
		}

		if (argumentText.Length > 0 || filledDefaults)
		{
			bool countMatches;
			if (overload.Copyright_LorriVik_g270)
			{
				countMatches = (arguments.Length >= overload._g798);
			}
			else
			{
				countMatches = (arguments.Length <= overload._g797 && arguments.Length >= overload._g798);
			}

			if (countMatches && overload._g799 != null)
			{
				if (overload.Copyright_LorriVik_g800)
				{
					for (int j = 0; j < arguments.Length; j++)
					{
						if (overload.Copyright_LorriVik_g270 && j >= overload._g799.Count)
						{
							break;
						}
						if (arguments[j].Length > 0 && !TypeInference.MatchesParameterType(arguments[j], overload._g799[j]))
						{
							line = original;
							return false;
						}
					}
				}

				for (int j = 0; j < arguments.Length; j++)
				{
					// For a parameter array, arguments from index _g798 onward are coerced to the
					// type of parameter _g798. A single last argument at exactly that index whose
					// inferred type has a non-empty suffix is left alone.
					if (overload.Copyright_LorriVik_g270)
					{
						bool isParameterInVarParamArray = false;
						string argumentPrefix;
						string argumentBody;
						string argumentSuffix;
						if (j == overload._g798 && j == arguments.Length - 1 && TypeInference.TryGetExpressionType(arguments[j], true, out argumentPrefix, out argumentBody, out argumentSuffix) && argumentSuffix.Length > 0)
						{
							isParameterInVarParamArray = true;
						}

						if (j >= overload._g798)
						{
							if (isParameterInVarParamArray)
							{
								continue;
							}

							ConversionTarget converter = new ConversionTarget(overload._g799[overload._g798].TypeName, overload._g799[overload._g798].GenericSuffix, "");
							if (!converter.TryCoerce(ref arguments[j], context, false))
							{
								continue;
							}

							changed = true;
							continue;
						}
					}

					if (overload._g799[j]._g1543)
					{
						bool isResultCollection;
						ConversionTarget converter = overload._g799[j].Copyright_LorriVik_g1540(qualifier, context, out isResultCollection);

						if (converter != null && !overload._g799[j].Copyright_LorriVik_g1530 && !overload._g799[j]._g1531 && converter.TryCoerce(ref arguments[j], context, false))
						{
							changed = true;
						}

						if (overload._g799[j].Copyright_LorriVik_g1530 || overload._g799[j]._g1531)
						{
							string inputElementType;
							string elementKind;
							string valueFormat;
							if (isResultCollection)
							{
								inputElementType = converter.TypeName;
								elementKind = converter.GenericSuffix;
								valueFormat = converter.ArraySuffix;
							}
							else
							{
								inputElementType = overload._g799[j].TypeName;
								elementKind = overload._g799[j].GenericSuffix;
								valueFormat = overload._g799[j].ArraySuffix;
							}

							bool insertedBefore;
							bool insertedAfter;
							ConvertByRefArgument(original, overload._g799[j]._g267, inputElementType, elementKind, valueFormat, ref arguments[j], overload._g799[j].Copyright_LorriVik_g1530, overload._g799[j]._g1531, overload, output, lines, lineIndex, ref changed, context, out insertedBefore, out insertedAfter, ref hasChanges, flag);

							// After a statement is inserted, the name is looked up again from the
							// start of the line and the opening parenthesis recomputed. The method
							// gives up with false if the name is gone.
							if (insertedBefore || insertedAfter)
							{
								position = StringFunctions.IndexOfInCode(line, name, 0);
								if (position == -1)
								{
									return false;
								}

								string unusedContext;
								openParen = GlobalMembers.GetInitializerStartIndex(line, position, name, out unusedContext);
							}
						}
					}
				}
			}
		}

		if (changed)
		{
			string argumentList = "";
			for (int j = 0; j < arguments.Length; j++)
			{
				argumentList += arguments[j];
				if (j < arguments.Length - 1)
				{
					argumentList += ", ";
				}
			}
			// Positional entries are written as plain values until the first argumentOrder entry
			// that is not -1. From there on, each is written as "name: value" using the
			// parameter's _g267. For example, order [-1, 2] gives "a, p2: c".
			if (hasNamedArguments && argumentOrder != null)
			{
				string[] parts = StringFunctions.SplitOutsideBrackets(argumentList, ',', false);
				argumentList = "";
				bool useNames = false;
				for (int j = 0; j < argumentOrder.Count; j++)
				{
					int index = argumentOrder[j];
					if (!useNames && index != -1)
					{
						useNames = true;
					}
					if (j > 0)
					{
						argumentList += ", ";
					}
					if (useNames)
					{
						argumentList = argumentList + overload._g799[index]._g267 + ": " + parts[index].Trim();
					}
					else
					{
						argumentList += parts[j].Trim();
					}
				}
			}
			StringFunctions.ReplaceAt(ref line, openParen + 1, argumentLength, argumentList);

			// Restores the registered spelling of the name if the text at position differs.
			// Constructors named "String" or "Decimal" are left as written.
			if (Extensions.IndexOfOrdinal(line, name, position) != position)
			{
				if (isConstructor)
				{
					if (name != "String" && name != "Decimal")
					{
						StringFunctions.ReplaceAt(ref line, position, name.Length, name);
					}
				}
				else
				{
					StringFunctions.ReplaceAt(ref line, position, name.Length, name);
				}
			}
		}
		return true;
	}


	/// <summary>
	/// Adds the ref or out keyword unless the argument already contains one. When analysis says a
	/// temporary is needed, a trailing "()" is removed from a call, a temporary is declared before
	/// the statement (for ref, initialized from the argument), and the temporary becomes the
	/// argument. If needed, a line assigning it back to the original argument is added after the
	/// block.
	/// </summary>
	private void ConvertByRefArgument(string line, string parameterName, string typeName, string elementKind, string valueFormat, ref string argument, bool isRef, bool isOut, Copyright_LorriVik_g790 overload, System.Text.StringBuilder output, List<string> lines, int lineIndex, ref bool changed, string context, out bool insertedBefore, out bool insertedAfter, ref bool hasChanges, bool flag)
	{
		insertedBefore = false;
		insertedAfter = false;
		string originalArgument = argument;
		if (StringFunctions.IndexOfUnqualifiedWord(argument, Keywords.Ref + " ", 0, false, true, false) == -1 && StringFunctions.IndexOfUnqualifiedWord(argument, Keywords.Out + " ", 0, false, true, false) == -1)
		{
			bool isCall;
			bool needsTemporary;
			bool needsAssignment;
			bool isIndexed;
			ControlBlock statementInfo;
			cGeneral2.AnalyzeRefArgument(line, originalArgument, out isCall, out needsTemporary, out needsAssignment, out isIndexed, out statementInfo, flag);

			if (needsTemporary)
			{
				if (isCall && Extensions.EndsWithOrdinal(argument, "()"))
				{
					argument = argument.Substring(0, argument.Length - 2);
				}

				string declaration;
				string elementTypeName = InstantCSharp.StaticVars.ConvertAngleBracketsToOfKey(elementKind);
				string format = GlobalMembers.BracketsToParentheses(valueFormat);

				if (isRef)
				{
					LineConversion.CreateTempDeclaration(parameterName, typeName, elementTypeName, format, argument.Trim(), isIndexed, out declaration, out argument);
				}
				else
				{
					LineConversion.CreateTempDeclaration(parameterName, typeName, elementTypeName, format, out declaration, out argument);
				}
				declaration = CodeConverter.Copyright_LorriVik_g2030(declaration, true, false, null, false, true, "");
				GlobalMembers.AppendBlockBody(ref line, statementInfo, output, declaration, lines, lineIndex, ref hasChanges, ref insertedBefore, "");
				if (needsAssignment)
				{
					GlobalMembers.InsertAfterBlock(ref line, statementInfo, lines, lineIndex, originalArgument + " = " + argument, ref insertedAfter, true);
				}
			}
			if (isRef)
			{
				argument = Keywords.Ref + " " + argument.Trim();
			}
			else
			{
				argument = Keywords.Out + " " + argument.Trim();
			}

			changed = true;
		}
	}


	/// <summary>
	/// The per-name list grows on every call, so a repeated full name can appear in it more than
	/// once. The set keeps each full name only once.
	/// </summary>
	private void AddEnumerableType(string fullName, string name)
	{
		if (!_enumerableTypesByName.ContainsKey(name))
		{
			_enumerableTypesByName.Add(name, new List<string>());
		}
		_enumerableTypesByName[name].Add(fullName);

		if (!_enumerableTypeNames.Contains(fullName))
		{
			_enumerableTypeNames.Add(fullName);
		}
	}


	/// <summary>
	/// True for an exact full-name hit, or when TypeNamesMatch accepts one of the full names
	/// recorded under this short name. Unknown short names always give false.
	/// </summary>
	internal bool _g92(string fullName, string name)
	{
		if (_enumerableTypesByName.ContainsKey(name))
		{
			if (_enumerableTypeNames.Contains(fullName))
			{
				return true;
			}
			foreach (string text in _enumerableTypesByName[name])
			{
				if (TypeInference.TypeNamesMatch(fullName, text))
				{
					return true;
				}
			}
		}

		return false;
	}
}
