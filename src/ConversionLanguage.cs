/// <summary>
/// Describes the VB-to-C# conversion pair and turns VB declarations into C# text: parameter lists,
/// type names, access modifiers and default-value expressions. ConvertParameterList splits a VB
/// parameter list and builds each C# parameter from ParameterParser's parts. It reads Settings, and
/// it can record each parameter in DeclaredTypes. The type-kind queries check several registries in
/// a fixed order and stop at the first that answers. Declared or project types are checked before
/// FrameworkTypes.Common and FrameworkTypes.Extended, except IsDelegateType and IsEnumType, whose
/// order differs. GetDefaultValue uses IsEnumType, and HasTypeDefaultValue compares a literal
/// against GetDefaultValue's output.
/// </summary>
internal static class ConversionLanguage
{
	/// <summary>
	/// Line-comment markers: the apostrophe starts a comment in VB source, and the double slash
	/// does the same in the C# output.
	/// </summary>
	internal const string SourceComment = "'";
	internal const string TargetComment = "//";

	internal static CodeType TargetCodeType
	{
		get {
			return CodeType.CSharpCode;
		}
	}

	internal static CodeType SourceCodeType
	{
		get {
			return CodeType.VBCode;
		}
	}

	internal static string TargetLanguageName
	{
		get {
			return "C#";
		}
	}

	internal static string SourceFileExtension
	{
		get {
			return ".vb";
		}
	}

	internal static string TargetFileExtension
	{
		get {
			return ".cs";
		}
	}

	internal static string SourceProjectExtension
	{
		get {
			return ".vbproj";
		}
	}

	internal static string TargetProjectExtension
	{
		get {
			return ".csproj";
		}
	}

	internal static string SourceLanguageName
	{
		get {
			return "VB";
		}
	}

	/// <summary>
	/// Returns the C# parameter text, with parameters joined by ", ", and an empty string for empty
	/// input. hasOptional is set if any parameter is Optional. hasOptionalByRef is set if "Optional
	/// ByRef" appears anywhere in the list. Each declaration is built as attribute, modifier or
	/// params, type, genericSuffix, arraySuffix and name. For example, if the parser yields
	/// modifier "", type "int" and name "x", the result is "int x".
	/// </summary>
	internal static string ConvertParameterList(string parameterList, out bool hasOptional, out bool hasOptionalByRef, bool registerParameters, bool isLocal)
	{
		hasOptional = false;
		hasOptionalByRef = false;
		if (parameterList.Length == 0) {
			return "";
		}
		string result = "";
		string declaration, name, type, genericSuffix, modifier, arraySuffix;
		bool needsSeparator = false;
		bool isOptional;
		bool keepAttribute = false;
		string attribute = "";
		bool isParamArray;
		string[] parameters = TextSearch.SplitOutside(parameterList, ',', false);
		// This is computed once for the whole list, so a single Optional ByRef parameter stops
		// default values from being written for every parameter.
		hasOptionalByRef = TextSearch.IndexOfWord(parameterList, "Optional ByRef", 0, false, false) > -1;
		for (int index = 0; index < parameters.Length; index++) {
			parameters[index] = parameters[index].Trim();
			// An attribute on a parameter is split off and kept in the output unless TypeHelper
			// marks it as dropped. The split form is then what ParameterParser receives.
			if (CharUtils.StartsWith(parameters[index].TrimStart(), '<')) {
				keepAttribute = true;
				AttributeConverter.SplitAttribute(ref parameters[index], out attribute);
				if (TypeHelper.IsDroppedAttribute(attribute)) {
					keepAttribute = false;
				}
			} else {
				keepAttribute = false;
				attribute = "";
			}
			bool nameHasSuffix;
			string remainder;
			ParameterParser.Parse(parameters[index], out modifier, out name, out type, out arraySuffix, out isOptional, out isParamArray, out genericSuffix, out nameHasSuffix, attribute, out remainder);
			string defaultValue = "";
			if (isOptional) {
				hasOptional = true;
				// Default values are emitted inline only when optional parameters are not turned
				// into overloads. Otherwise the optional parameter is written without "= value".
				if (!Settings.OptionalParametersAsOverloads && !hasOptionalByRef) {
					int equalsPosition = CharUtils.IndexOfOutsideQuotes(parameters[index], '=');
					if (equalsPosition > -1) {
						defaultValue = parameters[index].Substring(equalsPosition + 1).TrimStart();
						// Array parameters skip expression conversion, but their default text
						// still gets string-constant conversion below.
						if (arraySuffix.Length == 0) {
							ExpressionConverter converter = new ExpressionConverter(ref type, ref genericSuffix, arraySuffix);
							bool converted;
							converter.Convert(ref defaultValue, "", false, out converted);
						}
						LocalSymbols.ConvertStringConstants(ref defaultValue, Settings.NewLineConversion == "NewLine");
						// An empty VB string literal given as the default of an Object-kind
						// parameter becomes null.
						if (defaultValue == "\"\"" && TypeClassifier.GetKind(type) == TypeKind.Object) {
							defaultValue = "null";
						}
						defaultValue = " = " + defaultValue;
					}
				}
			}
			if (needsSeparator) {
				result = result + ", ";
			}
			if (keepAttribute) {
				declaration = attribute + " ";
			} else {
				declaration = "";
			}
			string parameterName;
			// When the parser reports a suffix on the name, its last character is dropped from the
			// emitted name. DeclaredTypes below still receives the name with its suffix.
			if (nameHasSuffix) {
				parameterName = name.Substring(0, name.Length - 1);
			} else {
				parameterName = name;
			}
			if (modifier.Length == 0) {
				if (isParamArray) {
					declaration = declaration + Keywords.Params + " " + type + genericSuffix + arraySuffix + " " + parameterName;
				} else {
					declaration = declaration + type + genericSuffix + arraySuffix + " " + parameterName;
				}
			} else {
				declaration = declaration + modifier + " " + type + genericSuffix + arraySuffix + " " + parameterName;
			}
			if (isOptional && !Settings.OptionalParametersAsOverloads && !hasOptionalByRef && defaultValue.Length > 0) {
				declaration = declaration + defaultValue;
			}
			result = result + declaration;
			if (registerParameters) {
				// A parameter counts as a reference for registration if it has an array suffix or
				// its type is a reference type.
				bool isReference = arraySuffix.Length > 0 || TypeHelper.IsReferenceType(type);
				DeclaredTypes.AddVariable(name, "", false, "", type, genericSuffix, arraySuffix, false, false, isReference, false, false, false, false, isLocal, false, true);
			}
			needsSeparator = true;
		}
		return result;
	}

	/// <summary>
	/// The numeric check runs before the switch. A case listed inside the switch is reached only
	/// when IsNumeric rejects that name. treatAsReference makes any unlisted type default to null
	/// before the structure checks run. knownStructures may be null. For example, "bool" gives
	/// "false", "float" gives "0F", and an enum type gives "0".
	/// </summary>
	internal static string GetDefaultValue(string typeName, string genericArguments, bool treatAsReference, System.Collections.Generic.List<string> knownStructures)
	{
		if (TypeClassifier.IsNumeric(typeName)) {
			return "0";
		}
		switch (typeName) {
		case "string":
		case "System.String":
			return "null";
		case "bool":
		case "System.Boolean":
			return "false";
		case "double":
		case "System.Double":
			return "0";
		case "object":
		case "System.Object":
			return "null";
		case "decimal":
		case "System.Decimal":
			return "0";
		case "float":
		case "System.Single":
			return "0F";
		case "char":
		case "System.Char":
			return "'\\0'";
		case "DateTime":
		case "System.DateTime":
			return "default(" + TypeAliases.GetName(SystemType.DateTime) + ")";
		case "IntPtr":
		case "System.IntPtr":
		case "UIntPtr":
		case "System.UIntPtr":
			// For IntPtr and UIntPtr, TargetSettings chooses between a default(...) expression and
			// a parameterless constructor call.
			if (!TargetSettings.UseNewForPointers) {
				return Keywords.Default + "(" + typeName + ")";
			}
			return "new " + typeName + "()";
		default:
			if (treatAsReference) {
				return "null";
			}
			break;
		}
		// A framework structure is constructed with its generic arguments appended, but Nullable
		// is excluded and falls through to the later checks.
		if (FrameworkTypes.IsStructure(typeName) && typeName != "Nullable") {
			return "new " + typeName + genericArguments + "()";
		}
		if (IsEnumType(typeName)) {
			return "0";
		}
		if (StructureRegistry.IsStructure(typeName)) {
			return Keywords.Default + "(" + typeName + ")";
		}
		if (knownStructures != null && knownStructures.Contains(typeName)) {
			return Keywords.Default + "(" + typeName + ")";
		}
		return "null";
	}

	internal static bool HasMemberList(string typeName)
	{
		// Intrinsic types report no member list before the name is normalized.
		if (TypeClassifier.IsIntrinsic(typeName)) {
			return false;
		}
		// Normalization happens before the namespace lookup, so both the lookup and the queries
		// below use the normalized name.
		TypeNames.Normalize(ref typeName);
		string typeNamespace = NamespaceResolver.Resolve(typeName);
		if (ProjectTypes.HasMembers(typeName, typeNamespace)) {
			return true;
		}
		if (FrameworkTypes.Common.HasMembers(typeName, typeNamespace)) {
			return true;
		}
		if (FrameworkTypes.Extended.HasMembers(typeName, typeNamespace)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the first non-null list from project types, then common and then extended framework
	/// types, or null. Unlike HasMemberList, this method does no intrinsic-type check.
	/// </summary>
	internal static System.Collections.Generic.List<TypeMember> GetMemberList(string typeName)
	{
		TypeNames.Normalize(ref typeName);
		string typeNamespace = NamespaceResolver.Resolve(typeName);
		System.Collections.Generic.List<TypeMember> members = ProjectTypes.GetMembers(typeName, typeNamespace);
		if (members != null) {
			return members;
		}
		members = FrameworkTypes.Common.GetMembers(typeName, typeNamespace);
		if (members != null) {
			return members;
		}
		members = FrameworkTypes.Extended.GetMembers(typeName, typeNamespace);
		if (members != null) {
			return members;
		}
		return null;
	}

	internal static string ConvertTypeName(string typeName)
	{
		string result = "";
		// The match is case-insensitive because the name is upper-cased, so "integer" and
		// "INTEGER" both map to "int". An unmatched name is returned unchanged unless TypeHelper
		// reports it as a VB collection.
		switch (typeName.ToUpper()) {
		case "INTEGER":
			result = "int";
			break;
		case "DOUBLE":
			result = "double";
			break;
		case "STRING":
			result = "string";
			break;
		case "BOOLEAN":
			result = "bool";
			break;
		case "OBJECT":
		case "SYSTEM.OBJECT":
			result = "object";
			break;
		case "SHORT":
			result = "short";
			break;
		case "LONG":
			result = "long";
			break;
		case "DECIMAL":
			result = "decimal";
			break;
		case "SINGLE":
			result = "float";
			break;
		case "CHAR":
			result = "char";
			break;
		case "BYTE":
			result = "byte";
			break;
		case "SBYTE":
			result = "sbyte";
			break;
		case "DATE":
		case "DATETIME":
		case "SYSTEM.DATETIME":
			result = TypeAliases.GetName(SystemType.DateTime);
			break;
		case "USHORT":
			result = "ushort";
			break;
		case "UINTEGER":
			result = "uint";
			break;
		case "ULONG":
			result = "ulong";
			break;
		default:
			if (TypeHelper.IsVBCollection(typeName)) {
				result = "Collection<object>";
				// Picking Collection<object> also records the import that the output will need.
				RequiredImports.Add(ImportKind.Collection);
			} else {
				result = typeName;
			}
			break;
		}
		return result;
	}

	/// <summary>
	/// The checks go in order. A Dim field becomes public inside a structure and private elsewhere.
	/// Any declaration without a listed keyword gets public.
	/// </summary>
	internal static string ConvertAccessModifier(string declaration, bool inStructure)
	{
		if (TextSearch.StartsWithWord(declaration, Keywords.Public)) {
			return Keywords.Public;
		}
		if (TextSearch.StartsWithWord(declaration, Keywords.Dim)) {
			if (inStructure) {
				return Keywords.Public;
			}
			return Keywords.Private;
		}
		if (TextSearch.StartsWithWord(declaration, Keywords.Private)) {
			return Keywords.Private;
		}
		if (TextSearch.StartsWithWord(declaration, Keywords.Friend)) {
			return Keywords.Internal;
		}
		// This check must come before the plain Protected test, or "Protected Friend" would match
		// Protected first and lose internal.
		if (TextSearch.StartsWithWord(declaration, Keywords.Protected + " " + Keywords.Friend)) {
			return Keywords.Protected + " " + Keywords.Internal;
		}
		if (TextSearch.StartsWithWord(declaration, Keywords.Protected)) {
			return Keywords.Protected;
		}
		return Keywords.Public;
	}

	/// <summary>
	/// Returns true if the name is a delegate in DeclaredTypes or in either framework registry.
	/// Framework registries are not queried when DeclaredTypes matches. Extended is checked before
	/// Common. isFunction is the OR of the flags the registries report.
	/// </summary>
	internal static bool IsDelegateType(string typeName, out bool isFunction)
	{
		isFunction = false;
		bool declaredIsFunction;
		bool isDeclared = DeclaredTypes.IsDelegate(typeName, out declaredIsFunction);
		bool frameworkIsFunction, isFramework;
		if (isDeclared) {
			isFramework = false;
			frameworkIsFunction = false;
		} else {
			isFramework = FrameworkTypes.Extended.IsDelegate(typeName, out frameworkIsFunction);
			if (!isFramework) {
				isFramework = FrameworkTypes.Common.IsDelegate(typeName, out frameworkIsFunction);
			}
		}
		isFunction = frameworkIsFunction || declaredIsFunction;
		if (!isFramework) {
			return isDeclared;
		}
		return true;
	}

	internal static bool IsInterfaceType(string typeName)
	{
		if (DeclaredTypes.IsInterface(typeName)) {
			return true;
		}
		if (FrameworkTypes.Common.IsInterface(typeName)) {
			return true;
		}
		if (FrameworkTypes.Extended.IsInterface(typeName)) {
			return true;
		}
		// Local symbols are checked last, first as plain interfaces and then as generic
		// interfaces.
		if (LocalSymbols.IsInterface(typeName)) {
			return true;
		}
		if (LocalSymbols.IsGenericInterface(typeName)) {
			return true;
		}
		return false;
	}

	internal static bool IsClassOrInterface(string typeName)
	{
		if (DeclaredTypes.IsClassOrInterface(typeName)) {
			return true;
		}
		if (FrameworkTypes.Common.IsClassOrInterface(typeName)) {
			return true;
		}
		if (FrameworkTypes.Extended.IsClassOrInterface(typeName)) {
			return true;
		}
		if (LocalSymbols.IsClass(typeName) || LocalSymbols.IsInterface(typeName)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// ImportedTypes is checked first here, not DeclaredTypes. The underlying type from
	/// LocalSymbols is ignored, since only the yes or no answer is needed.
	/// </summary>
	internal static bool IsEnumType(string typeName)
	{
		if (ImportedTypes.IsEnum(typeName)) {
			return true;
		}
		if (FrameworkTypes.Common.IsEnum(typeName)) {
			return true;
		}
		if (FrameworkTypes.Extended.IsEnum(typeName)) {
			return true;
		}
		string underlyingType;
		if (LocalSymbols.IsEnum(typeName, out underlyingType)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns true when the parameter has no '=' outside quotes, when the value is Nothing, or
	/// when the value equals GetDefaultValue's text exactly. For example, with typeName "int" and
	/// value "0", GetDefaultValue gives "0", so the result is true.
	/// </summary>
	internal static bool HasTypeDefaultValue(string parameter, string typeName, string genericArguments)
	{
		int equalsPosition = CharUtils.IndexOfOutsideQuotes(parameter, '=');
		if (equalsPosition > -1) {
			string value = parameter.Substring(equalsPosition + 1).Trim();
			if (value == Keywords.Nothing) {
				return true;
			}
			if (GetDefaultValue(typeName, genericArguments, false, null) == value) {
				return true;
			}
			return false;
		}
		return true;
	}

	internal static bool IsOptionActive(string optionName)
	{
		// && binds tighter than ||, so the enable-all option wins. Otherwise a non-empty name must
		// appear in the option list.
		return Options.IsEnabled(OptionNames.All) || optionName.Length > 0 && Options.IsListed(optionName);
	}

	/// <summary>
	/// Unlike the SourceComment constant, this is a writable static field, so its value can be
	/// changed at run time.
	/// </summary>
	internal static string SourceCommentText = "'";
}
