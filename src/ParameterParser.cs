/*
 * Turns parameter lists into ConvertedParameter lists from two sources: declaration text and
 * reflected ParameterInfo arrays. For text, ParseParameters finds the parenthesised list, skipping
 * a leading "(Of ...)" group, splits it on top-level commas, and sends each piece through
 * ParseParameterList to ParseParameter. GetReflectedParameters builds the same objects from
 * reflection data. Both paths count the parameters that have no default as the required count, and
 * MarkOverloadConflicts compares those counts between same-named methods in the current overload
 * group. MemberDeclaration and MemberReference are small records for declared members and aliased
 * member names.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static class ParameterParser
{
	/// <summary>
	/// Parses each split parameter string and returns the parameters in order. requiredCount counts
	/// those without Optional, and hasParamArray becomes true if any one is a ParamArray. An empty
	/// array yields an empty list, with both outputs left at zero and false.
	/// </summary>
	private static List<ConvertedParameter> ParseParameterList(string[] parameterStrings, string containingType, out int requiredCount, out bool hasParamArray)
	{
		requiredCount = 0;
		hasParamArray = false;
		List<ConvertedParameter> parameters = new List<ConvertedParameter>();
		for (int index = 0;index < parameterStrings.Length;index++)
		{
			string attributes = "";
			// Attributes are removed through ref, so the array element itself loses its leading
			// <...> block before the '=' search further down runs on it.
			if (Extensions.StartsWith(parameterStrings[index].TrimStart(new char[0]), '<'))
			{
				AttributeParser.ExtractAttributes(ref parameterStrings[index], out attributes);
			}
			string modifier;
			string name;
			string convertedType;
			string genericArguments;
			string arraySuffix;
			bool isOptional;
			bool isParamArray;
			bool hasTypeCharacter;
			string originalType;
			// ParseParameter trims and cuts its own copy of the string, so its cut at '=' does not
			// reach parameterStrings[index], which still carries the default value read below.
			ParseParameter(parameterStrings[index], out modifier, out name, out convertedType, out arraySuffix, out isOptional, out isParamArray, out genericArguments, out hasTypeCharacter, attributes, out originalType);
			TypeDetails typeDetails = TypeResolver.ResolveTypeDetails(containingType, convertedType, genericArguments);
			if (isParamArray)
			{
				hasParamArray = true;
			}
			bool isByRef = false;
			bool isOut = false;
			// Only an exact match with Keywords.Ref or Keywords.Out sets a flag; any other
			// modifier, including an empty one, leaves both flags false.
			if (modifier == Keywords.Ref)
			{
				isByRef = true;
			}
			else if (modifier == Keywords.Out)
			{
				isOut = true;
			}
			string defaultValue = "";
			int equalsPosition;

			if (isOptional)
			{
				// The default is the trimmed text after the '=' found here; for "Optional x As
				// Integer = 5" that is "5".
				equalsPosition = Extensions.IndexOfChar(parameterStrings[index], '=');
				defaultValue = parameterStrings[index].Substring(equalsPosition + 1).Trim();
			}

			ConvertedParameter parameter = new ConvertedParameter(name, isByRef, isOut, defaultValue, convertedType, arraySuffix, genericArguments, typeDetails);
			if (isOptional)
			{
				// Array-typed optionals skip this step and keep the raw default text given to the
				// constructor. Other optionals have the literal rewritten for the parameter's
				// type, then formatted, and the result is stored back on the parameter.
				if (arraySuffix.Length == 0)
				{
					TypeDescriptor typeDescriptor = parameter.GetTypeDescriptor();
					if (typeDescriptor != null) // If Null then is Nothing
					{
						bool converted;
						// The converted flag is not read; only the in-place change to defaultValue
						// is used.
						typeDescriptor.ConvertLiteral(ref defaultValue, "", false, out converted);
					}
					ExpressionConverter.FormatExpression(ref defaultValue, Settings.LineBreakOption == "NewLine");
					parameter.DefaultValue = defaultValue;
				}
			}
			else
			{
				// A list with one optional parameter out of three gives requiredCount 2.
				requiredCount++;
			}
			parameters.Add(parameter);
		}
		return parameters;
	}

	/// <summary>
	/// Compares method with every signature stored under the current OverloadGroups key. It sets
	/// HasOverloadConflict on both sides when a same-named overload with an overlapping argument
	/// count differs from it at some parameter position. Nothing happens when method has no
	/// parameters or the key is absent.
	/// </summary>
	internal static void MarkOverloadConflicts(MethodSignature method, Dictionary<string, List<MethodSignature>> methodsByKey)
	{
		string key = OverloadGroups.CurrentKey;
		if (method.Parameters != null && method.Parameters.Count > 0 && methodsByKey.ContainsKey(key))
		{
			bool countsOverlap;
			int index;
			TypeDescriptor currentType;
			TypeDescriptor otherType;
			foreach (MethodSignature other in methodsByKey[key])
			{
				if (other.Parameters != null && other.Parameters.Count > 0)
				{
					// Two overloads can be called with the same argument count when the other's
					// total count reaches this method's required count and the other needs no more
					// arguments than this one takes. For example, with this method needing 1 of 3
					// and the other needing 2 of 2, the counts are 2 >= 1 and 2 <= 3, so they
					// overlap.
					countsOverlap = other.ParameterCount >= method.RequiredParameterCount & !(other.RequiredParameterCount > method.ParameterCount);
					if (countsOverlap && other.Name == method.Name)
					{
						// Positions are compared pairwise up to the shorter list; the index check
						// below stops the loop at the end of the other list.
						for (index = 0;index < method.Parameters.Count;index++)
						{
							if (index == other.Parameters.Count) break;
							// A ByRef or Out mismatch flags both methods but does not stop the
							// walk, so later positions are still compared.
							if (other.Parameters[index].IsByRef != method.Parameters[index].IsByRef)
							{
								other.HasOverloadConflict = true;
								method.HasOverloadConflict = true;
							}
							if (other.Parameters[index].IsOut != method.Parameters[index].IsOut)
							{
								other.HasOverloadConflict = true;
								method.HasOverloadConflict = true;
							}
							currentType = method.Parameters[index].GetTypeDescriptor();
							// A missing type descriptor on either side returns from the whole
							// method, so signatures later in the group are not compared at all.
							if (currentType == null) return;
							otherType = other.Parameters[index].GetTypeDescriptor();
							if (otherType == null) return;
							// A different type name adds each side's type to the other parameter's
							// AlternativeTypes. This check and every trait check below stop at the
							// first difference. A position that matches on all of them moves on to
							// the next index.
							if (currentType.TypeName != otherType.TypeName)
							{
								other.HasOverloadConflict = true;
								method.HasOverloadConflict = true;
								other.Parameters[index].AlternativeTypes.Add(currentType.TypeName);
								method.Parameters[index].AlternativeTypes.Add(otherType.TypeName);
								break;
							}
							if (otherType.IsArray != currentType.IsArray)
							{
								other.HasOverloadConflict = true;
								method.HasOverloadConflict = true;
								break;
							}
							if (otherType.IsInterface != currentType.IsInterface)
							{
								other.HasOverloadConflict = true;
								method.HasOverloadConflict = true;
								break;
							}
							if (otherType.IsDelegate != currentType.IsDelegate)
							{
								other.HasOverloadConflict = true;
								method.HasOverloadConflict = true;
								break;
							}
							if (otherType.IsNullable != currentType.IsNullable)
							{
								other.HasOverloadConflict = true;
								method.HasOverloadConflict = true;
								break;
							}
							if (otherType.IsValueType != currentType.IsValueType)
							{
								other.HasOverloadConflict = true;
								method.HasOverloadConflict = true;
								break;
							}
							if (otherType.IsReferenceType != currentType.IsReferenceType)
							{
								other.HasOverloadConflict = true;
								method.HasOverloadConflict = true;
								break;
							}
							if (otherType.IsGeneric != currentType.IsGeneric)
							{
								other.HasOverloadConflict = true;
								method.HasOverloadConflict = true;
								break;
							}
							if (otherType.IsEnum != currentType.IsEnum)
							{
								other.HasOverloadConflict = true;
								method.HasOverloadConflict = true;
								break;
							}
							if (otherType.ArrayRank != currentType.ArrayRank)
							{
								other.HasOverloadConflict = true;
								method.HasOverloadConflict = true;
								break;
							}
							if (otherType.IsNumeric != currentType.IsNumeric)
							{
								other.HasOverloadConflict = true;
								method.HasOverloadConflict = true;
								break;
							}
							if (otherType.IsString != currentType.IsString)
							{
								other.HasOverloadConflict = true;
								method.HasOverloadConflict = true;
								break;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds parameters from reflection data, returning null, with null lists, when there are no
	/// parameters. Otherwise complexTypeFlags and complexTypeNames run parallel to the returned
	/// list, one entry per parameter, and hasComplexTypes is true if any entry is flagged.
	/// </summary>
	internal static List<ConvertedParameter> GetReflectedParameters(System.Reflection.ParameterInfo[] reflectedParameters, Type[] typeArguments, Type[] methodTypeArguments, out int requiredCount, out List<bool> complexTypeFlags, out List<string> complexTypeNames, out bool hasComplexTypes)
	{
		requiredCount = 0;
		if (reflectedParameters == null || reflectedParameters.Length == 0)
		{
			complexTypeFlags = null;
			complexTypeNames = null;
			hasComplexTypes = false;
			return null;//early exit
		}
		complexTypeFlags = new List<bool>();
		complexTypeNames = new List<string>();
		hasComplexTypes = false;
		List<ConvertedParameter> parameters = new List<ConvertedParameter>();
		string typeName;
		string genericArguments;
		string arraySuffix;
		int typeCode;
		int arrayRank;
		int genericArity;
		int typeFlags;
		TypeDetails typeDetails;
		bool isOut;
		bool isByRef;
		string defaultValue;
		string convertedType;
		ConvertedParameter parameter;
		string complexTypeName;
		bool isComplexType;
		foreach (System.Reflection.ParameterInfo reflectedParameter in reflectedParameters)
		{
			if (!reflectedParameter.IsOptional)
			{
				requiredCount++;
			}
			ReflectionHelper.GetTypeNames(reflectedParameter.ParameterType, out typeName, out genericArguments, out arraySuffix);
			// The type arguments of both the method and the type are passed with the name pieces
			// to produce the code, rank, arity and flag values packed into TypeDetails.
			TypeResolver.ResolveParameterTypeDetails(reflectedParameter, typeName, genericArguments, arraySuffix, methodTypeArguments, typeArguments, out typeCode, out arrayRank, out genericArity, out typeFlags);
			typeDetails = new TypeDetails(typeCode, arrayRank, genericArity, typeFlags);
			ReflectionHelper.GetDirection(reflectedParameter, out isByRef, out isOut);
			// Only optional parameters get default text; required ones get an empty string, as on
			// the text path.
			if (reflectedParameter.IsOptional)
			{
				defaultValue = ReflectionHelper.GetDefaultValueText(reflectedParameter);
			}
			else
			{
				defaultValue = "";
			}
			convertedType = TypeConverter.ConvertTypeName(typeName);
			parameter = new ConvertedParameter(reflectedParameter.Name, isByRef, isOut, defaultValue, convertedType, arraySuffix, genericArguments, typeDetails);
			isComplexType = parameter.HasComplexType;
			if (isComplexType)
			{
				// The complex name uses the unconverted reflected type name plus its array suffix.
				// Non-complex entries get an empty string, so both lists stay aligned with the
				// parameters.
				complexTypeName = typeName + arraySuffix;
				hasComplexTypes = true;
			}
			else
			{
				complexTypeName = "";
			}
			complexTypeFlags.Add(isComplexType);
			complexTypeNames.Add(complexTypeName);
			parameters.Add(parameter);
		}
		return parameters;
	}

	/// <summary>
	/// Finds the parameter list in a declaration and parses it. Outputs start empty, with
	/// parameters null, and stay so when there is no '(' or the contents fail the checks below. For
	/// "Sub F(Of T)(x As T, y As Integer)" the (Of T) group is skipped, the contents "x As T, y As
	/// Integer" split into two strings, and parameterCount becomes 2.
	/// </summary>
	internal static void ParseParameters(string declaration, bool checkCallSyntax, string containingType, out bool requiresCallSyntax, out string parameterText, out int parameterCount, out int requiredCount, out List<ConvertedParameter> parameters, out bool hasParamArray)
	{
		requiresCallSyntax = false;
		parameterText = "";
		parameterCount = 0;
		requiredCount = 0;
		parameters = null;
		hasParamArray = false;
		int openParen = Extensions.IndexOfChar(declaration, '(');
		if (openParen == -1)
		{
			return; //early exit
		}
		int closeParen;
		// A list starting with "(Of " holds generic type parameters, so the real parameter list is
		// the next '(' after its matching ')'.
		if (StringFunctions.StartsWith(declaration.Substring(openParen), "(Of "))
		{
			closeParen = BracketHelper.FindMatchingClose(declaration, openParen, BracketType.Round);
			// If no '(' follows the "(Of ...)" group (nothing, or an As clause), the declaration
			// has no parameter list and the outputs keep their empty defaults.
			if (closeParen == -1 || StringFunctions.NextNonWhitespaceChar(declaration, closeParen + 1) != '(')
			{
				return; //early exit
			}
			openParen = Extensions.IndexOfChar(declaration, '(', closeParen + 1);
		}
		string text = BracketHelper.GetBracketContents(declaration, openParen, BracketType.Round);
		parameterText = text;
		if (text.Length > 0 && StringFunctions.HasListContent(text, ","))
		{
			// Commas inside brackets are not split on, so a type such as Dictionary(Of String,
			// Integer) stays within one parameter.
			string[] parameterStrings = StringFunctions.SplitOutsideBrackets(text, ',', false);
			parameterCount = parameterStrings.Length;
			// Call syntax is flagged only when requested, when the declaration has parameters, and
			// when it is not an object creation.
			if (checkCallSyntax)
			{
				if (!CodeAnalyzer.IsObjectCreation(declaration)) // Not object creation
				{
					requiresCallSyntax = true;
				}
			}
			parameters = ParseParameterList(parameterStrings, containingType, out requiredCount, out hasParamArray);
		}
	}

	/// <summary>
	/// Breaks one parameter into pieces. Optional, ParamArray, any default and the array bounds are
	/// removed, and ByVal is added when no passing keyword is present. The text is then split on
	/// spaces into keyword, name and, when typed, As and the type. For "Optional y As Integer = 5"
	/// the text becomes "ByVal y As Integer", which has four parts, so originalType is "Integer".
	/// </summary>
	internal static void ParseParameter(string parameterText, out string modifier, out string name, out string convertedType, out string arraySuffix, out bool isOptional, out bool isParamArray, out string genericArguments, out bool hasTypeCharacter, string attributes, out string originalType)
	{
		hasTypeCharacter = false;
		convertedType = "";
		parameterText = parameterText.Trim();
		GenericParser.ExtractGenericArguments(ref parameterText, out genericArguments, true, -1, -1);
		string passingKeyword;
		int equalsPosition;
		if (StringFunctions.IndexOfUnqualifiedWord(parameterText, Keywords.Optional + " ", 0, false, false) > -1)
		{
			isOptional = true;
			StringFunctions.ReplaceWord(ref parameterText, Keywords.Optional + " ", "", false);
			equalsPosition = Extensions.IndexOfChar(parameterText, '=');
			// An '=' at position 0 does not cut the text, which is then left whole.
			if (equalsPosition > 0)
			{
				parameterText = parameterText.Substring(0, equalsPosition).Trim();
			}
		}
		else
		{
			isOptional = false;
		}
		if (StringFunctions.IndexOfUnqualifiedWord(parameterText, Keywords.ParamArray, 0) > -1)
		{
			isParamArray = true;
			StringFunctions.ReplaceWord(ref parameterText, Keywords.ParamArray + " ", "", false);
		}
		else
		{
			isParamArray = false;
		}
		// Adding ByVal keeps parts[0] a passing keyword and parts[1] the name.
		if (!StringFunctions.StartsWith(parameterText, Keywords.ByRef) && !StringFunctions.StartsWith(parameterText, Keywords.ByVal))
		{
			parameterText = Keywords.ByVal + " " + parameterText;
		}
		LineConversion.ExtractArrayBounds(ref parameterText, out arraySuffix, "");
		string[] parts = StringFunctions.SplitOutsideBrackets(parameterText, ' ', false);
		passingKeyword = parts[0];
		// An out attribute takes precedence over ByRef, so the modifier is "out" even for a ByRef
		// parameter.
		if (CodeAnalyzer.HasOutAttribute(attributes))
		{
			modifier = "out";
		}
		else if (StringFunctions.EqualsIgnoreCase(passingKeyword, Keywords.ByRef))
		{
			modifier = "ref";
		}
		else
		{
			modifier = "";
		}
		name = parts[1];
		// Four parts means the "keyword name As type" form; any other count falls through to the
		// type-character and default-type handling.
		if (parts.Length == 4)
		{
			originalType = parts[3].Trim();
			convertedType = TypeConverter.ConvertTypeName(originalType);
			return; // return early
		}
		string typeName;
		// Without an As clause, the type comes from a type character on the name when one is
		// found. Otherwise it comes from the target language: C# uses Keywords.Object as the
		// converted type and its lower-cased form as the original, C++ and Java use the
		// lower-cased form for both, and any other target gets empty strings.
		if (CodeAnalyzer.TryGetTypeCharacterType(name, out typeName))
		{
			convertedType = TypeConverter.ConvertTypeName(typeName);
			originalType = typeName;
			hasTypeCharacter = true;
		}
		else
		{
			if (App.TargetLanguage == CodeLanguage.CSharpCode)
			{
				convertedType = Keywords.Object;
				originalType = StringFunctions.ToLower(Keywords.Object);
			}
			else if (App.TargetLanguage == CodeLanguage.CPlusCode)
			{
				convertedType = StringFunctions.ToLower(Keywords.Object);
				originalType = convertedType;
			}
			else if (App.TargetLanguage == CodeLanguage.JavaCode)
			{
				convertedType = StringFunctions.ToLower(Keywords.Object);
				originalType = convertedType;
			}
			else
			{
				convertedType = "";
				originalType = "";
			}
		}
	}
}

	/// <summary>
	/// Holds the parts of one member declaration; the constructor normalizes the qualified type
	/// through TypeResolver and stores the other values as given.
	/// </summary>
	internal class MemberDeclaration
	{

		internal bool IsShared = false;
		internal bool IsReadOnly = false;
		internal bool IsConstant = false;
		internal string Name = "";
		internal string TypeName = "";
		internal string InitialValue = "";
		internal string AccessModifier = "";
		internal string QualifiedType = "";
		internal MemberDeclaration(string name, string typeName, string initialValue, string accessModifier, string qualifiedType, bool isShared, bool isReadOnly, bool isConstant)
		{
			Name = name;
			TypeName = typeName;
			AccessModifier = accessModifier;
			QualifiedType = TypeResolver.NormalizeTypeName(qualifiedType);
			IsShared = isShared;
			InitialValue = initialValue;
			IsReadOnly = isReadOnly;
			IsConstant = isConstant;
		}

		/// <summary>
		/// Each read returns a new shallow copy made with MemberwiseClone. Since every field is a
		/// string or bool, changing the copy's fields leaves the original unchanged.
		/// </summary>
		internal MemberDeclaration Copy
		{
			get
			{
				MemberDeclaration copy = (MemberDeclaration)MemberwiseClone();
				return copy;
			}
		}
	}

	/// <summary>
	/// Pairs an alias with the member's FullName read once at construction, so later changes to the
	/// member are not seen here. A null member throws NullReferenceException in the constructor.
	/// </summary>
	internal class MemberReference
	{
		public string Alias;
		public string MemberName;
		public MemberReference(string alias, MemberDefinition member)
		{
			Alias = alias;
			MemberName = member.FullName;
		}
	}
