/*
 * Collects members of reflected .NET types into name-keyed lookup tables and uses those tables to
 * rewrite code text in place. AddType and AddTypeMembers are passed as callbacks to base-class
 * routines through _g724 and _g726, and they fill the tables for fields, properties, property
 * mappings, functions, simple members, method calls, constructor calls and indexers. Those two
 * entry points must run before any lookup method, because every table starts empty. Each lookup
 * method takes a name and a position, tries each candidate stored under that name and returns true
 * after the first candidate that matches and rewrites the code. ConvertArguments is shared by the
 * method-call and constructor-call lookups. The base flag _g718 switches filters throughout and
 * selects matcher mode 2 when set and mode 1 otherwise.
 */
using System;
using System.Collections.Generic;

internal class _g1818 : Copyright_LorriVik_g715
{

	#region Private Variables

	/// <summary>
	/// Public fields from AddTypeMembers, keyed by field name; fields are not added when the
	/// special type is the string type.
	/// </summary>
	private  Copyright_LorriVik_g1305<Copyright_LorriVik_g1810> _fields  = new  Copyright_LorriVik_g1305<Copyright_LorriVik_g1810>();

	/// <summary>
	/// Public properties that have an accessor, keyed by property name; like fields, they are
	/// skipped for the string special type.
	/// </summary>
	private  Copyright_LorriVik_g1305<Copyright_LorriVik_g1810> _properties  = new  Copyright_LorriVik_g1305<Copyright_LorriVik_g1810>();
	/// <summary>
	/// Filled after each type's methods are scanned, with at most one method per
	/// name-plus-parameter-count key; a key whose overloads return different types is left out.
	/// AddType also passes this table to _g733.
	/// </summary>
	private  Copyright_LorriVik_g1305<Copyright_LorriVik_g1810> _functions  = new  Copyright_LorriVik_g1305<Copyright_LorriVik_g1810>();
	/// <summary>
	/// Written only by RegisterType and read only by _g87; each class name maps to the type names
	/// registered under it, and duplicates can occur in a list.
	/// </summary>
	private  Dictionary<string, List<string>> _registeredTypesByClass = new Dictionary<string, List<string>>();
	/// <summary>
	/// Every type name registered under any class, without duplicates; _g87 checks it before it
	/// checks the per-class list.
	/// </summary>
	private  HashSet<string> _registeredTypes = new HashSet<string>();

	/// <summary>
	/// Holds one entry for each pair of public property and mapping from the shared or extra
	/// mapping tables, keyed by the property name.
	/// </summary>
	private  Copyright_LorriVik_g1305<Copyright_LorriVik_g1615> _propertyMembers  = new  Copyright_LorriVik_g1305<Copyright_LorriVik_g1615>();

	// Indexers
	private  List<Copyright_LorriVik_g1610> _indexers = new List<Copyright_LorriVik_g1610>();

	/// <summary>
	/// Names that can appear without an argument list: methods with no parameters, methods whose
	/// first parameter is optional, single-parameter extension methods, and the member names
	/// returned by _g733.
	/// </summary>
	private  Copyright_LorriVik_g1305<_g1608> _simpleMembers  = new  Copyright_LorriVik_g1305<_g1608>();

	/// <summary>
	/// Method-call entries, registered only for methods whose parameters _g1436 reports as special
	/// and that have no generic overload of the same arity.
	/// </summary>
	private  Copyright_LorriVik_g1305<_g696> _methodCalls  = new  Copyright_LorriVik_g1305<_g696>();

	/// <summary>
	/// Constructor-call entries keyed by the class name; every constructor with at least one
	/// parameter is registered unless a same-arity overload has a generic parameter.
	/// </summary>
	private  Copyright_LorriVik_g1305<_g696> _constructorCalls  = new  Copyright_LorriVik_g1305<_g696>();

	private static readonly  _g498 _defaultOptions  = new  _g498(false, false, false, false, 0, 0, false);
	private static readonly  _g498 _functionOptions  = new  _g498(true, false, false, false, 0, 0, false);
	/// <summary>
	/// Used for every property lookup in _g111; property-mapping lookups build their own options
	/// for each candidate.
	/// </summary>
	private static readonly  _g498 _propertyOptions  = new  _g498(false, false, true, false, 0, 0, false);

	#endregion

	#region Constructors

	/// <summary>
	/// Passes both strings straight to the base constructor.
	/// </summary>
	internal _g1818(string firstArgument, string secondArgument) : base(firstArgument, secondArgument)
	{
	}
	
	/// <summary>
	/// Passes the path and flag to the base constructor, which reports its outcome through result.
	/// </summary>
	internal _g1818(string path, bool flag, out bool result) : base(path, flag, out result)
	{
	}

	#endregion

	#region Auto Bindings
	
	/// <summary>
	/// Hands AddType and the simple-member table to the base routine, which calls AddType for each
	/// type it processes.
	/// </summary>
	internal void _g724()
	{
		_g724(AddType, _simpleMembers);
	}

	#endregion

	#region Manual Bindings

	/// <summary>
	/// Hands AddTypeMembers and both mapping tables to the base routine, which calls it with each
	/// type and its type info; the mappings reach AddTypeMembers unchanged.
	/// </summary>
	internal void _g726(Dictionary<string, List<_g202>> sharedMappings, Dictionary<string, List<_g202>> extraMappings)
	{
		this._g726(AddTypeMembers, sharedMappings, extraMappings);
	}

	/// <summary>
	/// Looks up the simple members registered under name and tries them in order; the first one
	/// that _g507 matches at position wins. Function-flagged candidates use the function options.
	/// </summary>
	internal bool Copyright_LorriVik_g70(ref string code, bool firstFlag, bool secondFlag, string context, string name, int position)
	{
		List<_g1608> candidates = _simpleMembers._g1309(name);
		if (candidates != null)
		{
			int start;
			int end;
			string qualifier;
			string suffix;
			foreach (_g1608 candidate in candidates)
			{
				_g498 options;
				if (candidate._g499)
					options = _functionOptions;
				else
					options = _defaultOptions;
				// The qualifier, suffix and span outputs are not used here; only the success of
				// the match decides.
				if (_g506._g507(code, candidate._g1609, position, _g1317.Global, candidate._g701, candidate._g699, candidate.Copyright_LorriVik_g700, "", false, out qualifier, out suffix, context, out start, out end, options, false, secondFlag, (Copyright_LorriVik_g505)(this._g718 ? 2 : 1)))
				{
					bool changed;
					// Adjusts the code for the matched member before the name text itself is
					// checked.
					_g1101._g1144(ref code, out changed, candidate._g1609, position, false, candidate._g499);
					// When the check at position does not return position, the text there is
					// overwritten with the registered name. The replacement has the same length as
					// the name, so later offsets stay valid. This step is skipped when
					// _g1852._g1872 is set.
					if (!_g1852._g1872 && _g1228._g1234(code, candidate._g1609, position) != position)
						_g1238._g1266(ref code, position, candidate._g1609.Length, candidate._g1609);
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Returns true and the nested type names recorded for the type with that name and generic
	/// count; returns false with a null list when _g734 finds no type info.
	/// </summary>
	internal bool _g107(string typeName, int genericCount, out List<string> nestedTypes)
	{
		_g1806 typeInfo = this._g734(typeName, genericCount);
		if (typeInfo != null)
		{
			nestedTypes = typeInfo._g756;
			return true;
		}
		nestedTypes = null;
		return false;
	}

	/// <summary>
	/// Same lookup as _g107, but it returns the static member list that AddTypeMembers fills for
	/// the type.
	/// </summary>
	internal bool _g108(string typeName, int genericCount, out List<_g757> staticMembers)
	{
		_g1806 typeInfo = this._g734(typeName, genericCount);
		if (typeInfo != null)
		{
			staticMembers = typeInfo._g753;
			return true;
		}
		staticMembers = null;
		return false;
	}

	/// <summary>
	/// Tries the property-mapping entries registered under name, building a fresh option set from
	/// each candidate's _g204 value. On the first match it rewrites the span from start to end
	/// through _g1533, using the qualified name.
	/// </summary>
	internal bool _g1819(ref string code, string context, bool flag, string name, int position)
	{
		List<Copyright_LorriVik_g1615> candidates = _propertyMembers._g1309(name);
		if (candidates != null)
		{
			int start;
			int end;
			string qualifier;
			string suffix;
			foreach (Copyright_LorriVik_g1615 candidate in candidates)
			{
				_g498 options = new _g498(true, false, true, true, candidate._g204, candidate._g204, false);
				if (_g506._g507(code, candidate._g1616, position, _g1317.Global, candidate._g1618, candidate._g1619, candidate.Copyright_LorriVik_g700, "", true, out qualifier, out suffix, context, out start, out end, options, true, flag, (Copyright_LorriVik_g505)(this._g718 ? 2 : 1)))
				{
					string qualifiedName;
					// Example: qualifier "obj" and member "Count" give "obj.Count"; with an empty
					// qualifier the bare member name is used.
					if (qualifier.Length > 0)
						qualifiedName = qualifier + "." + candidate._g1616;
					else
						qualifiedName = candidate._g1616;
					Copyright_LorriVik_g1490._g1533(ref code, qualifiedName, ref start, ref end, candidate._g204, candidate._g204, candidate._g1617, true, _g1852._g1872, candidate._g207, false);
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Property lookup: on the first candidate that matches, it restores the registered name, lets
	/// _g1146 adjust the code and move end, then has the candidate's _g1817 rewrite the span using
	/// the qualifier.
	/// </summary>
	internal bool _g111(ref string code, bool flag, string context, string name, int position)
	{
		List<Copyright_LorriVik_g1810> candidates = _properties._g1309(name);
		if (candidates != null)
		{
			int start;
			int end;
			string qualifier;
			string suffix;
			foreach (Copyright_LorriVik_g1810 candidate in candidates)
			{
				if (_g506._g507(code, candidate._g203, position, _g1317.Global, candidate._g701, candidate._g712, candidate.Copyright_LorriVik_g700, "", true, out qualifier, out suffix, context, out start, out end, _propertyOptions, candidate._g702, flag, (Copyright_LorriVik_g505)(this._g718 ? 2 : 1)))
				{
					if (!_g1852._g1872 && _g1228._g1234(code, candidate._g203, position) != position)
						_g1238._g1266(ref code, position, candidate._g203.Length, candidate._g203);
					// end is passed by reference, so _g1146 can move the end of the span before
					// the candidate's rewrite uses it.
					_g1101._g1146(ref code, candidate._g203, position, ref end);
					candidate._g1817.Copyright_LorriVik_g2280(ref code, qualifier, ref start, ref end, "", null, false);
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Field lookup: it works like the property lookup but uses _g508, which has no suffix or
	/// option-set arguments, and it does not call _g1146.
	/// </summary>
	internal bool Copyright_LorriVik_g110(ref string code, bool flag, string context, string name, int position)
	{
		List<Copyright_LorriVik_g1810> candidates = _fields._g1309(name);
		if (candidates != null)
		{
			int start;
			int end;
			string qualifier;
			foreach (Copyright_LorriVik_g1810 candidate in candidates)
			{
				if (_g506._g508(code, candidate._g203, position, _g1317.Global, candidate._g701, candidate._g712, candidate.Copyright_LorriVik_g700, "", out qualifier, context, out start, out end, candidate._g702, flag, (Copyright_LorriVik_g505)(this._g718 ? 2 : 1)))
				{
					if (!_g1852._g1872 && _g1228._g1234(code, candidate._g203, position) != position)
						_g1238._g1266(ref code, position, candidate._g203.Length, candidate._g203);
					candidate._g1817.Copyright_LorriVik_g2280(ref code, qualifier, ref start, ref end, "", null, false);
					return true;
				}
			}
		}
		return false;
	}


	#endregion

	#region Auto Functions

	/// <summary>
	/// Registers one reflected type. Enums go to _g741 and non-primitive value types go to _g739
	/// and _g736; classes and interfaces go through _g733 and, unless skipMembers is set, also get
	/// their nested types and events recorded. Primitive types such as int reach only the final
	/// _g251 check.
	/// </summary>
	private void AddType(Type type, string className, string typeName, int genericCount, bool skipMembers)
	{
		// The class name is passed to _g292 only when _g718 is false.
		if (!this._g718)
			_g292._g298(className);
		if (type.IsEnum)
		{
			_g741(typeName, className);
		}
		else if (type.IsValueType && !type.IsPrimitive)
		{
			_g739(typeName, className);
			_g736(type, className, typeName);
		}
		else if (type.IsInterface || type.IsClass)
		{
			List<string> memberNames;
			// Each name returned by _g733 becomes a value-returning, non-static simple member of
			// this type.
			_g733(this._g718, type, typeName, className, _functions, out memberNames, skipMembers);
			if (memberNames != null)
			{
				foreach (string memberName in memberNames)
				{
					_simpleMembers._g1308(new _g1608(memberName, true, typeName, type.IsGenericType, false), memberName);
				}
			}
			if (!skipMembers)
			{
				_g736(type, className, typeName);
				if (type.IsClass)
				{
					Type[] nestedTypes = type.GetNestedTypes(System.Reflection.BindingFlags.Public);
					if (nestedTypes != null)
					{
						_g1806 typeInfo;
						// Generic types are looked up with their generic count, all other types
						// with 0, so that the nested names attach to the same type info the type
						// was stored under.
						if (type.IsGenericType)
							typeInfo = this._g734(typeName, genericCount);
						else
							typeInfo = this._g734(typeName, 0);
						foreach (Type nestedType in nestedTypes)
						{
							typeInfo._g756.Add(nestedType.Name);
						}
					}
				}
				// Each event is recorded against the class with its name, the declaring type and
				// the handler type's name and extra text, which _g253 splits out.
				System.Reflection.EventInfo[] events = type.GetEvents(Copyright_LorriVik_g230._g263);
				if (events != null && events.Length > 0)
				{
					string handlerTypeName;
					string handlerTypeExtra;
					string handlerTypeGenerics;
					foreach (System.Reflection.EventInfo eventInfo in events)
					{
						Copyright_LorriVik_g230._g253(eventInfo.EventHandlerType, out handlerTypeName, out handlerTypeExtra, out handlerTypeGenerics);
						_g732(className, new _g711(eventInfo.Name, typeName, handlerTypeName, handlerTypeExtra));
					}
				}
			}
		}
		// Independent of the branches above: any type that passes _g251 is added to the class
		// through _g727.
		if (Copyright_LorriVik_g230._g251(type, className))
		{
			this._g727(className, new _g1809(typeName, genericCount));
		}
	}

	/// <summary>
	/// Scans one type by reflection in four passes: properties, then methods, then constructors and
	/// fields for non-interfaces. Each member is recorded against the class through _g730, _g731 or
	/// _g729 even when it is protected; only public members also enter the lookup tables of this
	/// class. Mapping lists, the static-member list of the type info and the special type steer
	/// which tables receive each member.
	/// </summary>
	private void AddTypeMembers(Type type, _g1806 typeInfo, string className, string typeName, Type[] genericArguments, int genericCount, _g716 specialType, Dictionary<string, List<_g202>> sharedMappings, Dictionary<string, List<_g202>> extraMappings, bool skipRecording)
	{
		if (type.IsGenericType)
		{
			if (!this._g718 || (type.FullName != "System.Collections.Generic.IEnumerable`1"))
			{
				if (Copyright_LorriVik_g230._g87(type))
				{
					this.RegisterType(typeName, className);
				}
			}
		}
		// skipRecording forces recording off; otherwise _g1069 decides whether the member names of
		// this type are recorded.
		bool recordMembers;
		if (skipRecording)
			recordMembers = false;
		else
			_g1069.Copyright_LorriVik_g1080(type, className, this._g718, out recordMembers);
		// Default members are fetched lazily, at most once per type, the first time an indexed
		// property needs them.
		System.Reflection.MemberInfo[] defaultMembers = null;
		// && binds tighter than ||, so the Item property is dropped when the mapping table for the
		// current mode has an entry for this type name: the shared table when _g718 is set, the
		// extra table when it is not.
		bool skipItem = this._g718 && sharedMappings.ContainsKey(typeName) || (!this._g718 && extraMappings.ContainsKey(typeName));
		bool skipItemOf = Copyright_LorriVik_g230._g272(typeName);
		foreach (System.Reflection.PropertyInfo property in type.GetProperties(Copyright_LorriVik_g230._g263))
		{
			if (!skipItem || property.Name != "Item")
			{
				if (!skipItemOf || property.Name != "ItemOf")
				{
					if (this._g718 || !Copyright_LorriVik_g230._g254(property.Name))
					{
						System.Reflection.MethodInfo accessor = Copyright_LorriVik_g230._g262(property);
						if (accessor != null)
						{
							string memberName;
							// Names flagged by _g477 or _g478 get the C# @ prefix, which lets a
							// keyword be used as an identifier; the prefixed name is used for all
							// later lookups.
							if (Copyright_LorriVik_g465._g477(property.Name) || Copyright_LorriVik_g465._g478(property.Name))
								memberName = "@" + property.Name;
							else
								memberName = property.Name;
							bool isStatic = accessor.IsStatic;
							bool isProtected = accessor.IsFamily;
							string propertyTypeName;
							string propertyTypeExtra;
							string propertyTypeGenerics;
							Copyright_LorriVik_g230._g253(property.PropertyType, out propertyTypeName, out propertyTypeExtra, out propertyTypeGenerics);
							int genericPosition;
							// For a property typed by a generic parameter, the parameter's
							// position is stored; for example, a property of type T in Foo<K,T>
							// gets 1, and any other property gets -1.
							if (property.PropertyType.IsGenericParameter)
							{
								genericPosition = property.PropertyType.GenericParameterPosition;
							}
							else
							{
								genericPosition = -1;
							}
							_g398 returnInfo = new _g398(-1, -1, genericPosition, -1);
							Copyright_LorriVik_g1810 propertyMember = new Copyright_LorriVik_g1810(_g1316.Properties, memberName, propertyTypeName, isProtected, isStatic, typeName, type.IsGenericType, property.CanWrite, propertyTypeExtra, propertyTypeGenerics, _g738(propertyTypeName), null, 0, returnInfo, false, this._g718);
							Copyright_LorriVik_g730(className, propertyMember, accessor.IsAbstract);
							// Protected properties stop here; they were recorded only through the
							// call above.
							if (!isProtected)
							{
								if (recordMembers)
									_g1069._g1074(memberName, className, 0, 0);
								this._g728(propertyMember);
								// Static properties are also listed in the type info so that _g108
								// can report them.
								if (isStatic)
									typeInfo._g753.Add(new _g757(memberName, false, true, false, false, 0, 0, false, propertyTypeGenerics.Length > 0));
								if (specialType != _g716.SystemString)
								{
									_properties._g1308(propertyMember, memberName);
									// Only reference-type declarers whose property type is neither
									// an array nor System.String receive mapping entries. Shared
									// mappings apply in both modes and extra mappings only when
									// _g718 is false.
									if (!property.PropertyType.IsArray && !type.IsValueType && propertyTypeName != "System.String")
									{
										if (sharedMappings != null && sharedMappings.ContainsKey(propertyTypeName))
										{
											List<_g202> mappings = sharedMappings[propertyTypeName];
											foreach (_g202 mapping in mappings)
											{
												_propertyMembers._g1308(new Copyright_LorriVik_g1615(memberName, mapping._g203, mapping._g204, propertyTypeName, isStatic, typeName, type.IsGenericType), memberName);
											}
										}
										if (!this._g718 && extraMappings != null && extraMappings.ContainsKey(propertyTypeName))
										{
											List<_g202> extraMappingList = extraMappings[propertyTypeName];
											foreach (_g202 extraMapping in extraMappingList)
											{
												_propertyMembers._g1308(new Copyright_LorriVik_g1615(memberName, extraMapping._g203, extraMapping._g204, propertyTypeName, isStatic, typeName, type.IsGenericType), memberName);
											}
										}
									}
								}
								if (!this._g718)
								{
									// Any reflection exception while inspecting index parameters
									// is swallowed, so one property cannot stop the scan of the
									// type.
									try
									{
										System.Reflection.ParameterInfo[] indexParameters = property.GetIndexParameters();
										if (indexParameters.Length > 0)
										{
											bool isDefault = false;
											if (defaultMembers == null)
												defaultMembers = type.GetDefaultMembers();
											int index;
											// The default member, for example the one named by a
											// DefaultMemberAttribute, is excluded because only
											// non-default indexers are collected. The comparison
											// uses the name with any @ prefix.
											for (index = 0; index < defaultMembers.Length; index++)
											{
												if (defaultMembers[index].Name == memberName)
												{
													isDefault = true;
													break;
												}
											}
											if (!isDefault)
											{
												string getterName = "";
												if (property.CanRead)
												{
													System.Reflection.MethodInfo getter = property.GetGetMethod();
													if (getter != null)
														getterName = getter.Name;
												}
												string setterName = "";
												if (property.CanWrite)
												{
													System.Reflection.MethodInfo setter = property.GetSetMethod();
													if (setter != null)
														setterName = setter.Name;
												}
												// An indexer is kept only if at least one accessor
												// name was found. The optional flag comes from the
												// first index parameter alone.
												if (getterName.Length > 0 || setterName.Length > 0)
												{
													Copyright_LorriVik_g1610 indexer = new Copyright_LorriVik_g1610(memberName, getterName, setterName, className, typeName, property.PropertyType.IsArray, indexParameters[0].IsOptional, isStatic);
													this._indexers.Add(indexer);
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
					}
				}
			}
		}
		// These four collections are created lazily and live only for this one type.
		Dictionary<string, Copyright_LorriVik_g1810> functionsBySignature = null;
		HashSet<string> ambiguousSignatures = null;
		Dictionary<string, _g757> staticMethods = null;
		HashSet<string> instanceSignatures = null;
		System.Reflection.MethodInfo[] methods = type.GetMethods(Copyright_LorriVik_g230._g263);
		for (int methodIndex = 0; methodIndex < methods.Length; methodIndex++)
		{
			// Methods flagged by _g267 and special-name methods, such as property accessors, event
			// accessors and operators, are skipped.
			if (!Copyright_LorriVik_g230._g267(methods[methodIndex]) && !methods[methodIndex].IsSpecialName)
			{
				// Names in the _g260 set are skipped, except ToString when the special type is the
				// Convert type.
				if (!Copyright_LorriVik_g230.Copyright_LorriVik_g260.Contains(methods[methodIndex].Name) || specialType == _g716.SystemConvert && methods[methodIndex].Name == "ToString")
				{
					if (this._g718 || !Copyright_LorriVik_g230._g254(methods[methodIndex].Name))
					{
						string methodName;
						if (Copyright_LorriVik_g465._g477(methods[methodIndex].Name) || Copyright_LorriVik_g465._g478(methods[methodIndex].Name))
							methodName = "@" + methods[methodIndex].Name;
						else
							methodName = methods[methodIndex].Name;
						// For the Math special type, names in _g911 are left out entirely.
						if (specialType != _g716.SystemMath || !_g903._g911.Contains(methodName))
						{
							bool methodIsProtected = methods[methodIndex].IsFamily;
							bool hasReturnValue = methods[methodIndex].ReturnType != typeof(void);
							string returnTypeName;
							string returnTypeExtra;
							string returnTypeGenerics;
							if (hasReturnValue)
								Copyright_LorriVik_g230._g253(methods[methodIndex].ReturnType, out returnTypeName, out returnTypeExtra, out returnTypeGenerics);
							else
							{
								returnTypeName = "";
								returnTypeExtra = "";
								returnTypeGenerics = "";
							}
							bool methodIsStatic = methods[methodIndex].IsStatic;
							System.Reflection.ParameterInfo[] parameters = methods[methodIndex].GetParameters();
							// The key joins the name and the parameter count; for example, Max(a,
							// b) gives "Max2", so overloads with the same arity share one key.
							string signature = methodName + parameters.Length.ToString();
							if (methodIsStatic)
							{
								if (staticMethods == null)
								{
									staticMethods = new Dictionary<string, _g757>();
								}
								// A static entry is added only for the first static method under a
								// key, and only if no instance method has that key yet.
								if (!staticMethods.ContainsKey(signature) && (instanceSignatures == null || !instanceSignatures.Contains(signature)))
								{
									staticMethods.Add(signature, new _g757(methodName, false, false, hasReturnValue, parameters.Length > 0, parameters.Length, parameters.Length, false, returnTypeGenerics.Length > 0));
								}
							}
							else
							{
								if (instanceSignatures == null)
								{
									instanceSignatures = new HashSet<string>();
								}
								if (!instanceSignatures.Contains(signature))
									instanceSignatures.Add(signature);
								// An instance method removes any static entry with its key. As a
								// result, the static list keeps a key only when every method under
								// it is static, whichever order the methods come in.
								if (staticMethods != null && staticMethods.ContainsKey(signature))
									staticMethods.Remove(signature);
							}
							Type[] methodGenericArguments = methods[methodIndex].GetGenericArguments();
							_g398 methodReturnInfo;
							if (hasReturnValue)
							{
								methodReturnInfo = _g404.Copyright_LorriVik_g405(genericArguments, methodGenericArguments, returnTypeName, returnTypeExtra, returnTypeGenerics);
							}
							else
								methodReturnInfo = null;
							int requiredCount;
							List<bool> parameterFlags;
							List<string> parameterTypeNames;
							bool hasSpecialParameters;
							// _g1436 returns the converted parameter list, the required count, a
							// flag for each parameter, the parameter type names, and whether any
							// parameter is special; these values drive the comparisons below.
							List<Copyright_LorriVik_g1420> methodParameters = _g1434._g1436(parameters, genericArguments, methodGenericArguments, out requiredCount, out parameterFlags, out parameterTypeNames, out hasSpecialParameters);
							Copyright_LorriVik_g1810 methodMember = new Copyright_LorriVik_g1810(_g1316.Methods, methodName, returnTypeName, methodIsProtected, methodIsStatic, typeName, type.IsGenericType, false, returnTypeExtra, returnTypeGenerics, _g738(returnTypeName), methodParameters, requiredCount, methodReturnInfo, hasReturnValue, this._g718);
							this._g731(className, methodMember, methods[methodIndex].IsAbstract);
							if (!methodIsProtected)
							{
								if (recordMembers)
								{
									_g1069._g1074(methodName, className, parameters.Length, requiredCount);
								}
								bool returnsArray;
								if (hasReturnValue)
								{
									returnsArray = methods[methodIndex].ReturnType.IsArray;
									this._g728(methodMember);
									// Parameterless methods whose names are in _g234 never enter
									// the function table.
									if (parameters.Length != 0 || !Copyright_LorriVik_g230._g234.Contains(methodName))
									{
										string overloadKey = methodName + parameters.Length.ToString();
										if (ambiguousSignatures == null || !ambiguousSignatures.Contains(overloadKey))
										{
											// ignore if another method with the same arguments and same name but different return type exists
											if (functionsBySignature == null)
											{
												functionsBySignature = new Dictionary<string, Copyright_LorriVik_g1810>();
											}
											// Example: a first "Foo1" returning int is stored. A
											// second "Foo1" returning string removes it and marks
											// the key, so a third "Foo1" is ignored. A second
											// "Foo1" that also returns int leaves the first one
											// stored.
											if (functionsBySignature.ContainsKey(overloadKey))
											{
												// another method has same arguments and same name, check return type
												Copyright_LorriVik_g1810 existing = functionsBySignature[overloadKey];
												if (existing.Copyright_LorriVik_g225 != returnTypeName)
												{
													// ignore because another method with the same arguments and same name but different return type exists
													// be sure to ignore any other methods that have the same arguments and same name from here on
													functionsBySignature.Remove(overloadKey);
													if (ambiguousSignatures == null)
													{
														ambiguousSignatures = new HashSet<string>();
													}
													ambiguousSignatures.Add(overloadKey);
												}
											}
											else
											{
												functionsBySignature.Add(overloadKey, methodMember);
											}
										}
									}
								}
								else
									returnsArray = false;
								if (parameters.Length == 0)
								{
									// A value-returning method is skipped if its name is in
									// _g1103; a void method is skipped if its name is in _g1104.
									if ((hasReturnValue && !_g1101._g1103.Contains(methodName)) || (!hasReturnValue && !_g1101._g1104.Contains(methodName)))
									{
										_simpleMembers._g1308(new _g1608(methodName, hasReturnValue, typeName, type.IsGenericType, methodIsStatic), methodName);
									}
								}
								else
								{
									if (parameters[0].IsOptional)
									{
										if ((hasReturnValue && !_g1101._g1103.Contains(methodName)) || (!hasReturnValue && !_g1101._g1104.Contains(methodName)))
										{
											_simpleMembers._g1308(new _g1608(methodName, hasReturnValue, typeName, type.IsGenericType, methodIsStatic), methodName);
										}
									}
									else if (methodIsStatic && type.IsSealed && !type.IsGenericType && !type.IsNested && parameters.Length == 1 && methods[methodIndex].IsDefined(typeof(System.Runtime.CompilerServices.ExtensionAttribute), false))
									{
										// add extension method
										string extendedTypeName; string extendedTypeExtra; string extendedTypeGenerics;
										Copyright_LorriVik_g230._g253(parameters[0].ParameterType, out extendedTypeName, out extendedTypeExtra, out extendedTypeGenerics);
										_simpleMembers._g1308(new _g1608(methodName, hasReturnValue, extendedTypeName, parameters[0].ParameterType.IsGenericType, false), methodName);
									}
									// Failures from reflection or parameter conversion are
									// swallowed, so the method simply gets no method-call entry.
									try
									{
										if (hasSpecialParameters)
										{
											// handle System.Convert specific changes
											if (specialType == _g716.SystemConvert && _g1228._g1232(methodName, "To"))
												continue;
											bool hasDifferences = false;
											bool hasGenericOverload = false;
											int otherIndex;
											// Compares against every other overload with the same
											// name and arity, parameter by parameter, but only at
											// the positions flagged for this method.
											for (otherIndex = 0; otherIndex < methods.Length; otherIndex++)
											{
												if (otherIndex != methodIndex && !Copyright_LorriVik_g230._g267(methods[otherIndex]) && methods[otherIndex].Name == methods[methodIndex].Name)
												{
													System.Reflection.ParameterInfo[] otherParameters = methods[otherIndex].GetParameters();
													if (otherParameters.Length == parameters.Length)
													{
														System.Type[] otherGenericArguments = methods[otherIndex].GetGenericArguments();
														int otherRequiredCount;
														List<bool> otherParameterFlags;
														List<string> otherParameterTypeNames;
														bool otherHasSpecialParameters;
														List<Copyright_LorriVik_g1420> otherMethodParameters = _g1434._g1436(otherParameters, genericArguments, otherGenericArguments, out otherRequiredCount, out otherParameterFlags, out otherParameterTypeNames, out otherHasSpecialParameters);
														for (int parameterIndex = 0; parameterIndex < parameters.Length; parameterIndex++)
														{
															if (parameterFlags[parameterIndex])
															{
																// A difference in either by-reference flag (_g1421
																// or _g1422) counts as a difference. A generic
																// parameter in the other overload stops the whole
																// comparison and prevents registration.
																if (methodParameters[parameterIndex]._g1422 != otherMethodParameters[parameterIndex]._g1422 || methodParameters[parameterIndex]._g1421 != otherMethodParameters[parameterIndex]._g1421)
																{
																	hasDifferences = true;
																}
																else
																{
																	if (otherParameters[parameterIndex].ParameterType.IsGenericParameter)
																	{
																		hasGenericOverload = true;
																		break;
																	}
																	else if (parameterTypeNames[parameterIndex] != otherParameterTypeNames[parameterIndex])
																	{
																		hasDifferences = true;
																		_g1022 conversion = methodParameters[parameterIndex]._g1431();
																		if (conversion != null && conversion._g1026)
																		{
																			_g899 alternativeType = _g903._g942(otherParameterTypeNames[parameterIndex]);
																			if (_g903._g919(alternativeType))
																				methodParameters[parameterIndex]._g1429.Add(alternativeType);
																		}
																	}
																}
															}
														}
														if (hasGenericOverload)
															break;
													}
												}
											}
											// hasDifferences is stored on the call entry, and it
											// makes ConvertArguments check each argument's type
											// before converting.
											if (!hasGenericOverload)
											{
												_g696 methodCall = new _g696(methodName, className, typeName, type.IsGenericType, hasReturnValue, methodIsStatic, returnsArray, parameters.Length, requiredCount, methodParameters, hasDifferences);
												_methodCalls._g1308(methodCall, methodName);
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
				}
			}
		}
		// Flushed only after the method loop, so that any static entries removed because of
		// instance methods are not added.
		if (staticMethods != null)
		{
			foreach (string staticKey in staticMethods.Keys)
			{
				typeInfo._g753.Add(staticMethods[staticKey]);
			}
		}
		if (functionsBySignature != null)
		{
			foreach (string functionKey in functionsBySignature.Keys)
			{
				// The surviving functions are keyed by the member's _g203 value, so the entries
				// for different arities of one name share a single key.
				_functions._g1308(functionsBySignature[functionKey], functionsBySignature[functionKey]._g203);
			}
		}
		// Interfaces get no constructor or field entries.
		if (!type.IsInterface)
		{
			// add constructors
			System.Reflection.ConstructorInfo[] constructors = type.GetConstructors();
			for (int constructorIndex = 0; constructorIndex < constructors.Length; constructorIndex++)
			{
				try
				{
					System.Reflection.ParameterInfo[] constructorParameters = constructors[constructorIndex].GetParameters();
					// Parameterless constructors are skipped, because they have no arguments to
					// convert.
					if (constructorParameters.Length == 0)
					{
						continue;
					}
					int constructorRequiredCount;
					List<bool> constructorParameterFlags;
					List<string> constructorParameterTypeNames;
					bool constructorHasSpecialParameters;
					List<Copyright_LorriVik_g1420> constructorMethodParameters = _g1434._g1436(constructorParameters, genericArguments, null, out constructorRequiredCount, out constructorParameterFlags, out constructorParameterTypeNames, out constructorHasSpecialParameters);
					bool constructorHasDifferences = false;
					bool constructorHasGenericOverload = false;
					if (constructorHasSpecialParameters)
					{
						// Works like the overload comparison for methods, but it passes no method
						// generic arguments and does not compare the by-reference flags.
						for (int otherConstructorIndex = 0; otherConstructorIndex < constructors.Length; otherConstructorIndex++)
						{
							if (otherConstructorIndex != constructorIndex)
							{
								System.Reflection.ParameterInfo[] otherConstructorParameters = constructors[otherConstructorIndex].GetParameters();
								if (otherConstructorParameters.Length == constructorParameters.Length)
								{
									int otherConstructorRequiredCount;
									List<bool> otherConstructorParameterFlags;
									List<string> otherConstructorParameterTypeNames;
									bool otherConstructorHasSpecialParameters;
									_g1434._g1436(otherConstructorParameters, genericArguments, null, out otherConstructorRequiredCount, out otherConstructorParameterFlags, out otherConstructorParameterTypeNames, out otherConstructorHasSpecialParameters);
									for (int constructorParameterIndex = 0; constructorParameterIndex < constructorParameters.Length; constructorParameterIndex++)
									{
										if (constructorParameterFlags[constructorParameterIndex])
										{
											if (otherConstructorParameters[constructorParameterIndex].ParameterType.IsGenericParameter)
											{
												constructorHasGenericOverload = true;
												break;
											}
											else if (constructorParameterTypeNames[constructorParameterIndex] != otherConstructorParameterTypeNames[constructorParameterIndex])
											{
												constructorHasDifferences = true;
												_g1022 constructorConversion = constructorMethodParameters[constructorParameterIndex]._g1431();
												if (constructorConversion != null && constructorConversion._g1026)
												{
													_g899 constructorAlternativeType = _g903._g942(otherConstructorParameterTypeNames[constructorParameterIndex]);
													if (_g903._g919(constructorAlternativeType))
														constructorMethodParameters[constructorParameterIndex]._g1429.Add(constructorAlternativeType);
												}
											}
										}
									}
									if (constructorHasGenericOverload)
										break;
								}
							}
						}
					}
					// Unlike methods, a constructor is registered whether or not it has special
					// parameters, as long as no generic overload was found. The class name serves
					// both as its member name and as its key.
					if (!constructorHasGenericOverload)
					{
						_g696 constructorCall = new _g696(className, className, typeName, type.IsGenericType, false, constructors[constructorIndex].IsStatic, false, constructorParameters.Length, constructorRequiredCount, constructorMethodParameters, constructorHasDifferences);
						_constructorCalls._g1308(constructorCall, className);
					}
				}
				catch
				{
				}
			}

			// add fields
			foreach (System.Reflection.FieldInfo field in type.GetFields(Copyright_LorriVik_g230._g263))
			{
				if (!field.IsSpecialName && !Copyright_LorriVik_g230._g268(field))
				{
					if (this._g718 || !Copyright_LorriVik_g230._g254(field.Name))
					{
						string fieldName;
						if (Copyright_LorriVik_g465._g477(field.Name) || Copyright_LorriVik_g465._g478(field.Name))
							fieldName = "@" + field.Name;
						else
							fieldName = field.Name;
						string fieldTypeName;
						string fieldTypeExtra;
						string fieldTypeGenerics;
						Copyright_LorriVik_g230._g253(field.FieldType, out fieldTypeName, out fieldTypeExtra, out fieldTypeGenerics);
						// Static fields are listed in the type info even when they are protected.
						if (field.IsStatic)
						{
							typeInfo._g753.Add(new _g757(fieldName, true, false, false, false, 0, 0, false, fieldTypeGenerics.Length > 0));
						}
						bool fieldIsProtected = field.IsFamily;
						int fieldGenericPosition;
						if (field.FieldType.IsGenericParameter)
						{
							fieldGenericPosition = field.FieldType.GenericParameterPosition;
						}
						else
						{
							fieldGenericPosition = -1;
						}
						_g398 fieldReturnInfo = new _g398(-1, -1, fieldGenericPosition, -1);
						Copyright_LorriVik_g1810 fieldMember = new Copyright_LorriVik_g1810(_g1316.Fields, fieldName, fieldTypeName, fieldIsProtected, field.IsStatic, typeName, type.IsGenericType, false, fieldTypeExtra, fieldTypeGenerics, _g738(fieldTypeName), null, 0, fieldReturnInfo, false, this._g718);
						this._g729(className, fieldMember);
						// Protected fields stop after _g729; public ones also enter the field
						// table, except for the string special type.
						if (!fieldIsProtected)
						{
							if (recordMembers)
							{
								_g1069.Copyright_LorriVik_g1075(fieldName, className);
							}
							this._g728(fieldMember);
							if (specialType != _g716.SystemString)
							{
								_fields._g1308(fieldMember, fieldName);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Function lookup. On the first candidate that matches, it restores the registered name, may
	/// compute a suffix, then lets the candidate's _g1817 rewrite the span with the qualifier and
	/// suffix.
	/// </summary>
	internal bool _g112(ref string code, bool flag, string context, string name, int position)
	{
		List<Copyright_LorriVik_g1810> candidates = _functions._g1309(name);
		if (candidates != null)
		{
			int start;
			int end;
			string qualifier;
			string suffix;
			foreach (Copyright_LorriVik_g1810 candidate in candidates)
			{
				if (_g506._g507(code, candidate._g203, position, _g1317.Global, candidate._g701, candidate._g712, candidate.Copyright_LorriVik_g700, "", false, out qualifier, out suffix, context, out start, out end, candidate._g707, candidate._g702, flag, (Copyright_LorriVik_g505)(this._g718 ? 2 : 1)))
				{
					if (!_g1852._g1872 && _g1228._g1234(code, candidate._g203, position) != position)
						_g1238._g1266(ref code, position, candidate._g203.Length, candidate._g203);
					// A suffix is computed by _g406 only when the options have _g499 set, the
					// match found no suffix and _g1814 is above zero; _g406 uses the code from
					// position to end and the parameter list.
					if (candidate._g707._g499 && suffix.Length == 0 && candidate._g1814 > 0)
						suffix = _g404._g406(code, position, end, candidate.Copyright_LorriVik_g705);
					candidate._g1817.Copyright_LorriVik_g2280(ref code, qualifier, ref start, ref end, suffix, null, false);
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// All indexer rewriting is delegated to _g1490, which gets the collected indexers and the mode
	/// flag.
	/// </summary>
	internal void _g98(ref string code, bool flag, string context)
	{
		Copyright_LorriVik_g1490._g98(ref code, flag, context, _indexers, this._g718);
	}

	/// <summary>
	/// Constructor lookup. A candidate qualifies when the _g2057._g2177 token, one space and a
	/// prefix that _g953 matches to the candidate's _g699 end exactly where the name ends. Its
	/// argument count must also lie between _g704 and _g703 inclusive.
	/// </summary>
	internal bool _g114(ref string code, System.Text.StringBuilder output, List<string> lines, int lineIndex, bool flag, string context, string name, int position, ref bool changed, bool option)
	{
		List<_g696> candidates = _constructorCalls._g1309(name);
		if (candidates != null)
		{
			string prefix;
			string callContext;
			foreach (_g696 candidate in candidates)
			{
				prefix = _g446._g452(code.Substring(0, position + candidate._g698.Length));
				// Example: with a prefix of length 6 and a token of length 3, the token must start
				// 10 characters before the end of the name, 3 for the token, 1 for the space and 6
				// for the prefix.
				if (_g1238._g1273(code, _g2057._g2177, position) == position + candidate._g698.Length - (prefix.Length + 1 + _g2057._g2177.Length) && _g903._g953(prefix, candidate._g699))
				{
					int openIndex = _g844.Copyright_LorriVik_g850(code, position, name, out callContext);
					// An unfound opening parenthesis ends the whole lookup, not just this
					// candidate.
					if (openIndex == -1)
						return false;
					string arguments = _g123._g124(code, openIndex, _g122.Round).Trim();
					int argumentCount;
					if (arguments.Length == 0)
						argumentCount = 0;
					else
						argumentCount = _g1238._g1272(arguments, ',', false).Length;
					bool countMatches = argumentCount <= candidate._g703 && !(argumentCount < candidate._g704);
					if (countMatches && this.ConvertArguments(ref code, position, candidate._g698, "", candidate, output, lines, lineIndex, true, ref changed, option))
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Method-call lookup: only matches that have a non-empty qualifier are passed to
	/// ConvertArguments, which can still reject the candidate.
	/// </summary>
	internal bool _g113(ref string code, System.Text.StringBuilder output, List<string> lines, int lineIndex, bool flag, string context, string name, int position, ref bool changed, bool option)
	{
		List<_g696> candidates = _methodCalls._g1309(name);
		if (candidates != null)
		{
			int start;
			int end;
			string qualifier;
			string suffix;
			foreach (_g696 candidate in candidates)
			{
				if (_g506._g507(code, candidate._g697, position, _g1317.Global, candidate._g701, candidate._g699, candidate.Copyright_LorriVik_g700, "", false, out qualifier, out suffix, context, out start, out end, candidate._g707, candidate._g702, flag, (Copyright_LorriVik_g505)(this._g718 ? 2 : 1)) && qualifier.Length != 0)
				{
					if (this.ConvertArguments(ref code, position, candidate._g697, qualifier, candidate, output, lines, lineIndex, false, ref changed, option))
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Rewrites the argument list of one call for the given call entry. It fills default values,
	/// checks argument types when overloads differ, converts each argument, adds by-reference
	/// keywords, restores named-argument order and splices the result after the opening
	/// parenthesis. It returns false when the parenthesis is missing or a type check fails;
	/// otherwise it returns true, even when nothing changed.
	/// </summary>
	private bool ConvertArguments(ref string code, int position, string memberName, string qualifier, _g696 call, System.Text.StringBuilder output, List<string> lines, int lineIndex, bool isConstructor, ref bool changed, bool option)
	{
		string callContext;
		int openIndex = _g844.Copyright_LorriVik_g850(code, position, memberName, out callContext);
		if (openIndex == -1)
			return false;
		string originalCode = code;
		string arguments = _g123._g124(code, openIndex, _g122.Round).Trim();
		// The length of the trimmed argument text is the length replaced at the end.
		int originalLength = arguments.Length;
		List<int> argumentOrder;
		// _g1176 may reorder named arguments into parameter order; the order list is used later to
		// write them back as names.
		bool reordered = _g1101._g1176(ref arguments, call._g703, call.Copyright_LorriVik_g705, out argumentOrder);
		string[] argumentList = _g1238._g1272(arguments, ',', false);
		int trimIndex;
		for (trimIndex = 0; trimIndex < argumentList.Length; trimIndex++)
		{
			argumentList[trimIndex] = argumentList[trimIndex].Trim();
		}
		// Example: "a, , c" gives one empty argument, which alone is enough to trigger default
		// filling.
		int emptyCount = 0;
		int countIndex;
		for (countIndex = 0; countIndex < argumentList.Length; countIndex++)
		{
			if (argumentList[countIndex].Length == 0)
			{
				emptyCount++;
			}
		}
		bool modified = false;
		bool defaultsAdded = false;
		if (_g1182._g1186 || emptyCount > 0)
		{
			// Example: with a maximum of 3 and the single argument "a", the list grows to ["a",
			// null, null], and parameters 2 and 3 that have defaults receive their default text.
			// The list is expanded to the maximum length only once.
			if (arguments.Length == 0 && call._g703 > 0 || (argumentList.Length < call._g703 || emptyCount > 0))
			{
				bool expanded = false;
				for (int defaultIndex = 0; defaultIndex < call.Copyright_LorriVik_g705.Count; defaultIndex++)
				{
					if (call.Copyright_LorriVik_g705[defaultIndex]._g1423)
					{
						if (!expanded)
						{
							expanded = true;
							string[] expandedList = new string[call._g703];
							if (argumentList != null)
								System.Array.Copy(argumentList, expandedList, argumentList.Length);
							argumentList = expandedList;
						}
						if (argumentList[defaultIndex] == null || argumentList[defaultIndex].Length == 0)
							argumentList[defaultIndex] = call.Copyright_LorriVik_g705[defaultIndex]._g1424;
						// modified is set for every parameter with a default, even when its slot
						// already had a value, so the list is always rejoined.
						modified = true;
						defaultsAdded = true;
					}
				}
			}
		}
		if (arguments.Length > 0 || defaultsAdded)
		{
			if (argumentList.Length <= call._g703 && argumentList.Length >= call._g704 && call.Copyright_LorriVik_g705 != null)
			{
				// When the overloads differ in parameter types, every argument must pass _g949
				// against its parameter. On failure the method returns false and leaves the code
				// as it was, so the caller moves on to its next candidate.
				if (call._g706)
				{
					for (int checkIndex = 0; checkIndex < argumentList.Length; checkIndex++)
					{
						if (!_g903._g949(argumentList[checkIndex], call.Copyright_LorriVik_g705[checkIndex]))
						{
							code = originalCode;
							return false;
						}
					}
				}
				for (int argumentIndex = 0; argumentIndex < call.Copyright_LorriVik_g705.Count; argumentIndex++)
				{
					if (call.Copyright_LorriVik_g705[argumentIndex]._g1433)
					{
						// Parameters beyond the last supplied argument end the conversion loop.
						if (argumentIndex >= argumentList.Length)
							break;
						bool converterFlag;
						_g1022 converter = call.Copyright_LorriVik_g705[argumentIndex].Copyright_LorriVik_g1430(qualifier, callContext, out converterFlag);
						// Converters apply only to parameters without either by-reference flag;
						// those parameters go to ConvertByRefArgument instead.
						if (converter != null && !call.Copyright_LorriVik_g705[argumentIndex]._g1421 && !call.Copyright_LorriVik_g705[argumentIndex]._g1422)
						{
							bool converted = false;
							converter._g1043(ref argumentList[argumentIndex], callContext, false, out converted);
							if (converted)
								modified = true;
						}
						if (call.Copyright_LorriVik_g705[argumentIndex]._g1421 || call.Copyright_LorriVik_g705[argumentIndex]._g1422)
						{
							bool insertedBefore;
							bool insertedAfter;
							this.ConvertByRefArgument(code, call.Copyright_LorriVik_g705[argumentIndex]._g203, call.Copyright_LorriVik_g705[argumentIndex].Copyright_LorriVik_g1425, call.Copyright_LorriVik_g705[argumentIndex]._g714, call.Copyright_LorriVik_g705[argumentIndex]._g1024, ref argumentList[argumentIndex], call.Copyright_LorriVik_g705[argumentIndex]._g1421, call.Copyright_LorriVik_g705[argumentIndex]._g1422, call, output, lines, lineIndex, ref modified, callContext, out insertedBefore, out insertedAfter, ref changed, option);
							// After a statement is inserted before or after, the call is found
							// again by searching for the member name from the start of the code,
							// and the parenthesis is located again.
							if (insertedBefore || insertedAfter)
							{
								position = _g1238._g1274(code, memberName, 0);
								if (position == -1)
									return false;
								string ignoredContext;
								openIndex = _g844.Copyright_LorriVik_g850(code, position, memberName, out ignoredContext);
							}
						}
					}
				}
			}
		}
		if (modified)
		{
			string newArguments = "";
			// The arguments are rejoined with ", ", so the original spacing between them is not
			// kept.
			for (int joinIndex = 0; joinIndex < argumentList.Length; joinIndex++)
			{
				newArguments += argumentList[joinIndex];
				if (joinIndex < argumentList.Length - 1)
					newArguments += ", ";
			}
			if (reordered && argumentOrder != null)
			{
				string[] parts = _g1238._g1272(newArguments, ',', false);
				newArguments = "";
				bool namedStarted = false;
				// Positions before the first order entry other than -1 are written as they are;
				// from that entry on, each one is written as "name: value". Example: the order
				// [-1, 2, 1] gives "a0, p2: a2, p1: a1".
				for (int orderIndex = 0; orderIndex < argumentOrder.Count; orderIndex++)
				{
					int originalIndex = argumentOrder[orderIndex];
					if (!namedStarted && originalIndex != -1)
					{
						namedStarted = true;
					}
					if (orderIndex > 0)
					{
						newArguments += ", ";
					}
					if (namedStarted)
					{
						newArguments = newArguments + call.Copyright_LorriVik_g705[originalIndex]._g203 + ": " + parts[originalIndex].Trim();
					}
					else
					{
						newArguments += parts[orderIndex].Trim();
					}
				}
			}
			// Replaces the original argument text, which starts just after the opening
			// parenthesis.
			_g1238._g1266(ref code, openIndex + 1, originalLength, newArguments);
			if (_g1228._g1234(code, memberName, position) != position)
			{
				if (isConstructor)
				{
					// Constructors named String or Decimal keep their text at the call position;
					// every other name is overwritten with the registered name.
					if (memberName != "String" && memberName != "Decimal")
					{
						_g1238._g1266(ref code, position, memberName.Length, memberName);
					}
				}
				else
				{
					_g1238._g1266(ref code, position, memberName.Length, memberName);
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Prepares one by-reference argument, unless it already starts with either keyword token from
	/// _g2057 followed by a space. When _g1692 says a temporary is needed, it declares one before
	/// the statement, substitutes it for the argument and can assign it back after the statement.
	/// Finally it prefixes the argument with the keyword that matches useFirstKeyword.
	/// </summary>
	private void ConvertByRefArgument(string code, string parameterName, string parameterType, string parameterTypeSuffix, string parameterGenerics, ref string argument, bool useFirstKeyword, bool useSecondKeyword, _g696 call, System.Text.StringBuilder output, List<string> lines, int lineIndex, ref bool modified, string context, out bool insertedBefore, out bool insertedAfter, ref bool changed, bool option)
	{
		insertedBefore = false;
		insertedAfter = false;
		string originalArgument = argument;
		if (_g1238.Copyright_LorriVik_g1275(argument, _g2057._g2206 + " ", 0, false, true) == -1 && _g1238.Copyright_LorriVik_g1275(argument, _g2057.Copyright_LorriVik_g2190 + " ", 0, false, true) == -1)
		{
			bool endsWithCall;
			bool needsTemporary;
			bool assignBack;
			bool argumentFlag;
			_g842 statementInfo;
			Copyright_LorriVik_g1640._g1692(code, originalArgument, out endsWithCall, out needsTemporary, out assignBack, out argumentFlag, out statementInfo, option);
			if (needsTemporary)
			{
				// When the argument ends in a call, a trailing "()" is removed before the argument
				// is used as the initial value.
				if (endsWithCall && _g1228._g1233(argument, "()"))
				{
					argument = argument.Substring(0, argument.Length - 2);
				}
				string declaration;
				string temporaryName;
				string typeText = _g404._g419(parameterTypeSuffix);
				string genericText = _g844._g887(parameterGenerics);
				// The first-keyword form passes the argument text to _g1147, which can use it as
				// the initial value of the temporary; the other form declares the temporary with
				// _g1148 without that value.
				if (useFirstKeyword)
				{
					_g1101._g1147(parameterName, parameterType, typeText, genericText, argument.Trim(), argumentFlag, out declaration, out temporaryName);
				}
				else
				{
					_g1101._g1148(parameterName, parameterType, typeText, genericText, out declaration, out temporaryName);
				}
				declaration = _g1921._g1927(declaration, true, false, null, false, true);
				argument = temporaryName;
				_g844._g893(ref code, statementInfo, output, declaration, lines, lineIndex, ref changed, ref insertedBefore, "");
				// The assignment "original = temporary" is inserted after the statement only when
				// _g1692 requested it, so the callee's result reaches the original expression.
				if (assignBack)
				{
					_g844._g894(ref code, statementInfo, lines, lineIndex, originalArgument + " = " + temporaryName, ref insertedAfter);
				}
			}
			if (useFirstKeyword)
			{
				argument = _g2057._g2206 + " " + argument.Trim();
			}
			else
			{
				argument = _g2057.Copyright_LorriVik_g2190 + " " + argument.Trim();
			}
			modified = true;
		}
	}

	/// <summary>
	/// Adds the type name to the list for the class, creating the list on first use, and to the
	/// global set. Repeated calls with the same pair append duplicates to the list but not to the
	/// set.
	/// </summary>
	private void RegisterType(string typeName, string className)
	{
		if (!_registeredTypesByClass.ContainsKey(className))
		{
			_registeredTypesByClass.Add(className, new List<string>());
		}
		_registeredTypesByClass[className].Add(typeName);
		if (!_registeredTypes.Contains(typeName))
			_registeredTypes.Add(typeName);
	}

	/// <summary>
	/// Returns false unless the class has registrations. It then returns true for any type name
	/// registered under any class, or for one that _g953 matches to a name in this class's list.
	/// </summary>
	internal bool _g87(string typeName, string className)
	{
		if (_registeredTypesByClass.ContainsKey(className))
		{
			if (_registeredTypes.Contains(typeName))
				return true;
			foreach (string registeredType in _registeredTypesByClass[className])
			{
				if (_g903._g953(typeName, registeredType))
					return true;
			}
		}
		return false;
	}

	#endregion

}
