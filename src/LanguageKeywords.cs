/*
 * Builds keyword, query keyword, intrinsic function and preprocessor directive tables for C#, VB,
 * C++ and Java, then answers membership questions against them. The static constructor runs once,
 * before first use. It reads the current source and target languages from _TBasicApplication, so
 * only the intrinsic function set depends on which languages were chosen at that moment; every
 * other table is filled unconditionally. VB words go through AddKeyword into a case-preserving set
 * and a lowercase set, and VB keyword lookups lower the word first, while the other languages
 * match exactly. The source and target properties route through GetKeywords and GetDirectives, and
 * the two '@' helpers use these tables to rewrite '@'-prefixed words in expression text.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Holds the keyword and preprocessor directive lists of the supported code types.
/// </summary>
internal static class LanguageKeywords
{
    #region Private Fields

    #region Code Type Generic Definitions

    /// <summary>
    /// Lowercase copy of every VB keyword; this is the set actually searched, so "DIM", "dim" and
    /// "Dim" all match.
    /// </summary>
    private static HashSet<string> _vbKeywordsLower = new HashSet<string>();
    /// <summary>
    /// The same VB keywords in the casing given to AddKeyword, exposed through VBKeywords for
    /// callers that need the written form.
    /// </summary>
    private static HashSet<string> _vbKeywords = new HashSet<string>();
    /// <summary>
    /// Directive tables are ordered lists rather than sets, and some entries hold two words, such
    /// as "#End If".
    /// </summary>
    private static List<string> _vbDirectives = new List<string>();
    /// <summary>
    /// Unlike the VB keyword sets, this set keeps the given casing, and IsVBQueryKeyword matches it
    /// exactly.
    /// </summary>
    private static HashSet<string> _vbQueryKeywords = new HashSet<string>();
    private static HashSet<string> _csharpKeywords = new HashSet<string>();
    private static List<string> _csharpDirectives = new List<string>();
    private static HashSet<string> _csharpQueryKeywords = new HashSet<string>();
    private static HashSet<string> _cppKeywords = new HashSet<string>();
    private static List<string> _cppDirectives = new List<string>();
    private static HashSet<string> _javaKeywords = new HashSet<string>();
    /// <summary>
    /// Filled only for the languages in use when the static constructor runs, so a language
    /// selected later finds no entries here.
    /// </summary>
    private static HashSet<string> _intrinsicFunctions = new HashSet<string>();

    #endregion

    #endregion

    #region Static Constructor

    // Immediately sets all the fields.
    static LanguageKeywords()
    {
        #region Set Generic Type Definitions

        // "sizeof" is also added in the C# branch below; when both C++ and C# are involved the
        // second Add is ignored by the HashSet.
        if ((_TBasicApplication._SourceLanguage == CodeType.CPlusCode) || (_TBasicApplication._TargetLanguage == CodeType.CPlusCode))
            _intrinsicFunctions.Add("sizeof");

        if ((_TBasicApplication._SourceLanguage == CodeType.CSharpCode) || (_TBasicApplication._TargetLanguage == CodeType.CSharpCode))
        {
            _intrinsicFunctions.Add("typeof");
            _intrinsicFunctions.Add("sizeof");
        }

        // The VB conversion operators listed here are also added to the VB keyword sets further
        // down, so a word such as CInt counts as both keyword and intrinsic function.
        if (_TBasicApplication._SourceLanguage == CodeType.VB || _TBasicApplication._TargetLanguage == CodeType.VB)
        {
            _intrinsicFunctions.Add("GetType");
            _intrinsicFunctions.Add("CType");
            _intrinsicFunctions.Add("DirectCast");
            _intrinsicFunctions.Add("TryCast");
            _intrinsicFunctions.Add("CBool");
            _intrinsicFunctions.Add("CByte");
            _intrinsicFunctions.Add("CChar");
            _intrinsicFunctions.Add("CDate");
            _intrinsicFunctions.Add("CDec");
            _intrinsicFunctions.Add("CDbl");
            _intrinsicFunctions.Add("CInt");
            _intrinsicFunctions.Add("CLng");
            _intrinsicFunctions.Add("CObj");
            _intrinsicFunctions.Add("CSByte");
            _intrinsicFunctions.Add("CShort");
            _intrinsicFunctions.Add("CSng");
            _intrinsicFunctions.Add("CStr");
            _intrinsicFunctions.Add("CUInt");
            _intrinsicFunctions.Add("CULng");
            _intrinsicFunctions.Add("CUShort");
        }

        // C# directives are stored with a lowercase '#' prefix and no trailing space.
        _csharpDirectives.Add("#if");
        _csharpDirectives.Add("#else");
        _csharpDirectives.Add("#elif");
        _csharpDirectives.Add("#endif");
        _csharpDirectives.Add("#define");
        _csharpDirectives.Add("#line");
        _csharpDirectives.Add("#undef");
        _csharpDirectives.Add("#error");
        _csharpDirectives.Add("#warning");
        _csharpDirectives.Add("#region");
        _csharpDirectives.Add("#endregion");

        // VB directives keep VB casing and include the spaced two-word forms "#End If" and "#End
        // Region".
        _vbDirectives.Add("#If");
        _vbDirectives.Add("#Else");
        _vbDirectives.Add("#ElseIf");
        _vbDirectives.Add("#End If");
        _vbDirectives.Add("#Const");
        _vbDirectives.Add("#Region");
        _vbDirectives.Add("#End Region");

        _cppDirectives.Add("#if");
        _cppDirectives.Add("#ifdef");
        _cppDirectives.Add("#ifndef");
        _cppDirectives.Add("#else");
        _cppDirectives.Add("#elif");
        _cppDirectives.Add("#endif");
        _cppDirectives.Add("#include");
        _cppDirectives.Add("#define");
        _cppDirectives.Add("#undef");
        _cppDirectives.Add("#pragma once");
        _cppDirectives.Add("#pragma region");
        _cppDirectives.Add("#pragma endregion");

        #region C# Query Keywords

        // Contextual query words, kept apart from the main C# keyword set; for example "from" and
        // "select" are only here, while "in" is in both sets.
        _csharpQueryKeywords.Add("ascending");
        _csharpQueryKeywords.Add("by");
        _csharpQueryKeywords.Add("descending");
        _csharpQueryKeywords.Add("equals");
        _csharpQueryKeywords.Add("from");
        _csharpQueryKeywords.Add("group");
        _csharpQueryKeywords.Add("in");
        _csharpQueryKeywords.Add("into");
        _csharpQueryKeywords.Add("join");
        _csharpQueryKeywords.Add("let");
        _csharpQueryKeywords.Add("on");
        _csharpQueryKeywords.Add("orderby");
        _csharpQueryKeywords.Add("select");
        _csharpQueryKeywords.Add("where");

        #endregion

        #region VB Query Keywords

        // Aggregate functions such as Avg, Count and Sum appear here alongside the clause words.
        _vbQueryKeywords.Add("Aggregate");
        _vbQueryKeywords.Add("Ascending");
        _vbQueryKeywords.Add("Avg");
        _vbQueryKeywords.Add("By");
        _vbQueryKeywords.Add("Count");
        _vbQueryKeywords.Add("Descending");
        _vbQueryKeywords.Add("Distinct");
        _vbQueryKeywords.Add("Equals");
        _vbQueryKeywords.Add("From");
        _vbQueryKeywords.Add("Group");
        _vbQueryKeywords.Add("In");
        _vbQueryKeywords.Add("Into");
        _vbQueryKeywords.Add("Join");
        _vbQueryKeywords.Add("Let");
        _vbQueryKeywords.Add("Max");
        _vbQueryKeywords.Add("Min");
        _vbQueryKeywords.Add("On");
        _vbQueryKeywords.Add("Order");
        _vbQueryKeywords.Add("Select");
        _vbQueryKeywords.Add("Skip");
        _vbQueryKeywords.Add("Sum");
        _vbQueryKeywords.Add("Take");
        _vbQueryKeywords.Add("Where");
        _vbQueryKeywords.Add("While");

        #endregion

        #region Java Keywords

        // Java keywords are matched case-sensitively through IsJavaKeyword and GetKeywords.
        _javaKeywords.Add("abstract");
        _javaKeywords.Add("assert");
        _javaKeywords.Add("boolean");
        _javaKeywords.Add("break");
        _javaKeywords.Add("byte");
        _javaKeywords.Add("case");
        _javaKeywords.Add("catch");
        _javaKeywords.Add("char");
        _javaKeywords.Add("class");
        _javaKeywords.Add("const");
        _javaKeywords.Add("continue");
        _javaKeywords.Add("default");
        _javaKeywords.Add("do");
        _javaKeywords.Add("double");
        _javaKeywords.Add("else");
        _javaKeywords.Add("enum");
        _javaKeywords.Add("extends");
        _javaKeywords.Add("false");
        _javaKeywords.Add("final");
        _javaKeywords.Add("finally");
        _javaKeywords.Add("float");
        _javaKeywords.Add("for");
        _javaKeywords.Add("goto");
        _javaKeywords.Add("if");
        _javaKeywords.Add("implements");
        _javaKeywords.Add("import");
        _javaKeywords.Add("instanceof");
        _javaKeywords.Add("int");
        _javaKeywords.Add("interface");
        _javaKeywords.Add("long");
        _javaKeywords.Add("native");
        _javaKeywords.Add("new");
        _javaKeywords.Add("null");
        _javaKeywords.Add("package");
        _javaKeywords.Add("private");
        _javaKeywords.Add("protected");
        _javaKeywords.Add("public");
        _javaKeywords.Add("return");
        _javaKeywords.Add("short");
        _javaKeywords.Add("static");
        _javaKeywords.Add("strictfp");
        _javaKeywords.Add("super");
        _javaKeywords.Add("switch");
        _javaKeywords.Add("synchronized");
        _javaKeywords.Add("this");
        _javaKeywords.Add("throw");
        _javaKeywords.Add("throws");
        _javaKeywords.Add("true");
        _javaKeywords.Add("transient");
        _javaKeywords.Add("try");
        _javaKeywords.Add("void");
        _javaKeywords.Add("volatile");
        _javaKeywords.Add("while");

        #endregion

        #region C# Keywords

        // Includes "string" and "object" as well as "var", so all of these count as C# keywords in
        // lookups.
        _csharpKeywords.Add("abstract");
        _csharpKeywords.Add("as");
        _csharpKeywords.Add("base");
        _csharpKeywords.Add("bool");
        _csharpKeywords.Add("break");
        _csharpKeywords.Add("byte");
        _csharpKeywords.Add("case");
        _csharpKeywords.Add("catch");
        _csharpKeywords.Add("char");
        _csharpKeywords.Add("checked");
        _csharpKeywords.Add("class");
        _csharpKeywords.Add("const");
        _csharpKeywords.Add("continue");
        _csharpKeywords.Add("decimal");
        _csharpKeywords.Add("default");
        _csharpKeywords.Add("delegate");
        _csharpKeywords.Add("do");
        _csharpKeywords.Add("double");
        _csharpKeywords.Add("else");
        _csharpKeywords.Add("enum");
        _csharpKeywords.Add("event");
        _csharpKeywords.Add("explicit");
        _csharpKeywords.Add("extern");
        _csharpKeywords.Add("false");
        _csharpKeywords.Add("finally");
        _csharpKeywords.Add("fixed");
        _csharpKeywords.Add("float");
        _csharpKeywords.Add("for");
        _csharpKeywords.Add("foreach");
        _csharpKeywords.Add("goto");
        _csharpKeywords.Add("if");
        _csharpKeywords.Add("implicit");
        _csharpKeywords.Add("in");
        _csharpKeywords.Add("int");
        _csharpKeywords.Add("interface");
        _csharpKeywords.Add("internal");
        _csharpKeywords.Add("is");
        _csharpKeywords.Add("lock");
        _csharpKeywords.Add("long");
        _csharpKeywords.Add("namespace");
        _csharpKeywords.Add("new");
        _csharpKeywords.Add("null");
        _csharpKeywords.Add("object");
        _csharpKeywords.Add("operator");
        _csharpKeywords.Add("out");
        _csharpKeywords.Add("override");
        _csharpKeywords.Add("params");
        _csharpKeywords.Add("private");
        _csharpKeywords.Add("protected");
        _csharpKeywords.Add("public");
        _csharpKeywords.Add("readonly");
        _csharpKeywords.Add("ref");
        _csharpKeywords.Add("return");
        _csharpKeywords.Add("sbyte");
        _csharpKeywords.Add("sealed");
        _csharpKeywords.Add("short");
        _csharpKeywords.Add("sizeof");
        _csharpKeywords.Add("stackalloc");
        _csharpKeywords.Add("static");
        _csharpKeywords.Add("string");
        _csharpKeywords.Add("struct");
        _csharpKeywords.Add("switch");
        _csharpKeywords.Add("this");
        _csharpKeywords.Add("throw");
        _csharpKeywords.Add("true");
        _csharpKeywords.Add("try");
        _csharpKeywords.Add("typeof");
        _csharpKeywords.Add("uint");
        _csharpKeywords.Add("ulong");
        _csharpKeywords.Add("unchecked");
        _csharpKeywords.Add("unsafe");
        _csharpKeywords.Add("ushort");
        _csharpKeywords.Add("using");
        _csharpKeywords.Add("var");
        _csharpKeywords.Add("virtual");
        _csharpKeywords.Add("void");
        _csharpKeywords.Add("volatile");
        _csharpKeywords.Add("while");

        #endregion

        #region VB Keywords

        // VB keywords are checked case-insensitively.
        AddKeyword("AddHandler");
        AddKeyword("AddressOf");
        AddKeyword("Alias");
        AddKeyword("And");
        AddKeyword("AndAlso");
        AddKeyword("As");
        AddKeyword("Boolean");
        AddKeyword("ByRef");
        AddKeyword("Byte");
        AddKeyword("ByVal");
        AddKeyword("Call");
        AddKeyword("Case");
        AddKeyword("Catch");
        AddKeyword("CBool");
        AddKeyword("CByte");
        AddKeyword("CChar");
        AddKeyword("CDate");
        AddKeyword("CDec");
        AddKeyword("CDbl");
        AddKeyword("Char");
        AddKeyword("CInt");
        AddKeyword("Class");
        AddKeyword("CLng");
        AddKeyword("CObj");
        AddKeyword("Const");
        AddKeyword("Continue");
        AddKeyword("CSByte");
        AddKeyword("CShort");
        AddKeyword("CSng");
        AddKeyword("CStr");
        AddKeyword("CType");
        AddKeyword("CUInt");
        AddKeyword("CULng");
        AddKeyword("CUShort");
        AddKeyword("Date");
        AddKeyword("Decimal");
        AddKeyword("Declare");
        AddKeyword("Default");
        AddKeyword("Delegate");
        AddKeyword("Dim");
        AddKeyword("DirectCast");
        AddKeyword("Do");
        AddKeyword("Double");
        AddKeyword("Each");
        AddKeyword("Else");
        AddKeyword("ElseIf");
        AddKeyword("End");
        AddKeyword("EndIf");
        AddKeyword("Enum");
        AddKeyword("Erase");
        AddKeyword("Error");
        AddKeyword("Event");
        AddKeyword("Exit");
        AddKeyword("False");
        AddKeyword("Finally");
        AddKeyword("For");
        AddKeyword("Friend");
        AddKeyword("Function");
        AddKeyword("Get");
        AddKeyword("GetType");
        AddKeyword("Global");
        AddKeyword("GoSub");
        AddKeyword("GoTo");
        AddKeyword("Handles");
        AddKeyword("If");
        AddKeyword("Implements");
        AddKeyword("Imports");
        AddKeyword("In");
        AddKeyword("Inherits");
        AddKeyword("Integer");
        AddKeyword("Interface");
        AddKeyword("Is");
        AddKeyword("IsNot");
        AddKeyword("Let");
        AddKeyword("Lib");
        AddKeyword("Like");
        AddKeyword("Long");
        AddKeyword("Loop");
        AddKeyword("Me");
        AddKeyword("Mod");
        AddKeyword("Module");
        AddKeyword("MustInherit");
        AddKeyword("MustOverride");
        AddKeyword("MyBase");
        AddKeyword("MyClass");
        AddKeyword("Namespace");
        AddKeyword("Narrowing");
        AddKeyword("New");
        AddKeyword("Next");
        AddKeyword("Not");
        AddKeyword("Nothing");
        AddKeyword("NotInheritable");
        AddKeyword("NotOverridable");
        AddKeyword("Object");
        AddKeyword("Of");
        AddKeyword("On");
        AddKeyword("Operator");
        AddKeyword("Option");
        AddKeyword("Optional");
        AddKeyword("Or");
        AddKeyword("OrElse");
        AddKeyword("Overloads");
        AddKeyword("Overridable");
        AddKeyword("Overrides");
        AddKeyword("ParamArray");
        AddKeyword("Partial");
        AddKeyword("Private");
        AddKeyword("Property");
        AddKeyword("Protected");
        AddKeyword("Public");
        AddKeyword("RaiseEvent");
        AddKeyword("ReadOnly");
        AddKeyword("ReDim");
        AddKeyword("REM");
        AddKeyword("RemoveHandler");
        AddKeyword("Resume");
        AddKeyword("Return");
        AddKeyword("SByte");
        AddKeyword("Select");
        AddKeyword("Set");
        AddKeyword("Shadows");
        AddKeyword("Shared");
        AddKeyword("Short");
        AddKeyword("Single");
        AddKeyword("Static");
        AddKeyword("Step");
        AddKeyword("Stop");
        AddKeyword("String");
        AddKeyword("Structure");
        AddKeyword("Sub");
        AddKeyword("SyncLock");
        AddKeyword("Then");
        AddKeyword("Throw");
        AddKeyword("To");
        AddKeyword("True");
        AddKeyword("Try");
        AddKeyword("TryCast");
        AddKeyword("TypeOf");
        AddKeyword("UInteger");
        AddKeyword("ULong");
        AddKeyword("UShort");
        AddKeyword("Using");
        AddKeyword("Variant");
        AddKeyword("Wend");
        AddKeyword("When");
        AddKeyword("While");
        AddKeyword("Widening");
        AddKeyword("With");
        AddKeyword("WithEvents");
        AddKeyword("WriteOnly");
        AddKeyword("Xor");

        #endregion

        #region C++ Keywords

        // The set mixes standard C++ words with C++/CLI ones such as gcnew and initonly, and C
        // ones such as _Bool and restrict.
        _cppKeywords.Add("abstract");
        _cppKeywords.Add("array");
        _cppKeywords.Add("asm");
        _cppKeywords.Add("auto");
        _cppKeywords.Add("bool");
        _cppKeywords.Add("_Bool");
        _cppKeywords.Add("break");
        _cppKeywords.Add("case");
        _cppKeywords.Add("catch");
        _cppKeywords.Add("char");
        _cppKeywords.Add("class");
        _cppKeywords.Add("_Complex");
        _cppKeywords.Add("const");
        _cppKeywords.Add("const_cast");
        _cppKeywords.Add("constexpr");
        _cppKeywords.Add("continue");
        _cppKeywords.Add("decltype");
        _cppKeywords.Add("default");
        _cppKeywords.Add("delegate");
        _cppKeywords.Add("delete");
        _cppKeywords.Add("do");
        _cppKeywords.Add("double");
        _cppKeywords.Add("dynamic_cast");
        _cppKeywords.Add("each");
        _cppKeywords.Add("else");
        _cppKeywords.Add("enum");
        _cppKeywords.Add("event");
        _cppKeywords.Add("explicit");
        _cppKeywords.Add("export");
        _cppKeywords.Add("extern");
        _cppKeywords.Add("false");
        _cppKeywords.Add("final");
        _cppKeywords.Add("finally");
        _cppKeywords.Add("float");
        _cppKeywords.Add("for");
        _cppKeywords.Add("friend");
        _cppKeywords.Add("gcnew");
        _cppKeywords.Add("generic");
        _cppKeywords.Add("goto");
        _cppKeywords.Add("if");
        _cppKeywords.Add("_Imaginary");
        _cppKeywords.Add("in");
        _cppKeywords.Add("initonly");
        _cppKeywords.Add("inline");
        _cppKeywords.Add("int");
        _cppKeywords.Add("interface");
        _cppKeywords.Add("internal");
        _cppKeywords.Add("literal");
        _cppKeywords.Add("long");
        _cppKeywords.Add("mutable");
        _cppKeywords.Add("namespace");
        _cppKeywords.Add("new");
        _cppKeywords.Add("nullptr");
        _cppKeywords.Add("operator");
        _cppKeywords.Add("override");
        _cppKeywords.Add("partial");
        _cppKeywords.Add("private");
        _cppKeywords.Add("property");
        _cppKeywords.Add("protected");
        _cppKeywords.Add("public");
        _cppKeywords.Add("register");
        _cppKeywords.Add("reinterpret_cast");
        _cppKeywords.Add("restrict");
        _cppKeywords.Add("return");
        _cppKeywords.Add("safe_cast");
        _cppKeywords.Add("sealed");
        _cppKeywords.Add("short");
        _cppKeywords.Add("signed");
        _cppKeywords.Add("sizeof");
        _cppKeywords.Add("static");
        _cppKeywords.Add("static_cast");
        _cppKeywords.Add("struct");
        _cppKeywords.Add("switch");
        _cppKeywords.Add("template");
        _cppKeywords.Add("this");
        _cppKeywords.Add("throw");
        _cppKeywords.Add("true");
        _cppKeywords.Add("try");
        _cppKeywords.Add("__try_cast");
        _cppKeywords.Add("typedef");
        _cppKeywords.Add("typeid");
        _cppKeywords.Add("typename");
        _cppKeywords.Add("__typeof");
        _cppKeywords.Add("union");
        _cppKeywords.Add("unsigned");
        _cppKeywords.Add("using");
        _cppKeywords.Add("virtual");
        _cppKeywords.Add("void");
        _cppKeywords.Add("volatile");
        _cppKeywords.Add("wchar_t");
        _cppKeywords.Add("while");

        #endregion

        #endregion
    }

    #endregion

    #region Private Static Methods

    /// <summary>
    /// Every VB keyword must be registered through here so the lowercase set and the
    /// case-preserving set stay in step; adding directly to one set would make IsVBKeyword and
    /// VBKeywords disagree.
    /// </summary>
    private static void AddKeyword(string keyword)
    {
        // For example "AndAlso" is stored as "andalso" here and unchanged in _vbKeywords.
        _vbKeywordsLower.Add(keyword.ToLower());                // The lower case set is used for case-insensitive checks.
        _vbKeywords.Add(keyword);
    }

    #endregion

    #region Internal Static Methods

    #region Is Word Methods

    // The following methods check whether a word can be found in the specified language definition.

    internal static bool IsJavaKeyword( string word)
    {
        // Exact, case-sensitive match: "class" is a Java keyword, "Class" is not.
        return _javaKeywords.Contains( word);
    }

    internal static bool IsVBKeyword( string word)
    {
        // Lowers the word before lookup, so "END" matches the stored "end".
        return _vbKeywordsLower.Contains( word.ToLower());
    }

    internal static bool IsVBQueryKeyword( string word)
    {
        // No lowering happens here, so "select" does not match the stored "Select".
        return _vbQueryKeywords.Contains( word);
    }

    internal static bool IsCSharpKeyword( string word)
    {
        // Exact match; "Int" is not a C# keyword.
        return _csharpKeywords.Contains( word);
    }

    internal static bool IsMiscasedCSharpKeyword( string word)
    {
        // True only when the lowercase form is a keyword but the word as written is not. "Int"
        // gives true ("int" is present, "Int" is not), "int" gives false, and "Foo" gives false.
        return _csharpKeywords.Contains( word.ToLower()) && !_csharpKeywords.Contains( word);
    }

    internal static bool IsCSharpQueryKeyword( string word)
    {
        // Exact, case-sensitive match against the contextual query words.
        return _csharpQueryKeywords.Contains( word);
    }

    internal static bool IsCPlusKeyword( string word)
    {
        // Exact match, including underscore forms such as "_Bool" and "__typeof".
        return _cppKeywords.Contains( word);
    }

    internal static bool IsIntrinsicFunction( string word)
    {
        // The answer depends on the languages set when the class was first used; for example
        // "typeof" is found only if C# was source or target then.
        return _intrinsicFunctions.Contains( word);
    }

    // Checks a word against the keywords of the specified code type.
    private static bool IsKeyword( string word, CodeType codeType)
    {
        // VB is handled here rather than through GetKeywords so the word is lowered before looking
        // in the lowercase set; GetKeywords yields null for code types other than the four listed.
        if ( codeType == CodeType.VB)
            return _vbKeywordsLower.Contains( word.ToLower());
        else
            return GetKeywords( codeType).Contains( word);
    }

    /// <summary>
    /// For VB this returns the lowercase set, so callers that enumerate the result get lowercase VB
    /// words such as "andalso".
    /// </summary>
    private static HashSet<string> GetKeywords( CodeType codeType)
    {
        if ( codeType == CodeType.CPlusCode)
            return _cppKeywords;
        else if ( codeType == CodeType.CSharpCode)
            return _csharpKeywords;
        else if ( codeType == CodeType.JavaCode)
            return _javaKeywords;
        else if ( codeType == CodeType.VB)
            return _vbKeywordsLower;

        // Any code type other than C++, C#, Java or VB reaches this point.
        return null;
    }

    /// <summary>
    /// Returns the live list, not a copy, so additions by a caller change the shared table.
    /// </summary>
    private static List<string> GetDirectives( CodeType codeType)
    {
        if ( codeType == CodeType.CPlusCode)
            return _cppDirectives;
        else if ( codeType == CodeType.CSharpCode)
            return _csharpDirectives;
        else if ( codeType == CodeType.VB)
            return _vbDirectives;
        else if ( codeType == CodeType.JavaCode)
        {
            // Java has no directive list, so it returns null just like an unrecognised code type.
            return null;
        }

        return null;
    }

    internal static bool IsSourceKeyword( string word)
    {
        // SourceKeywords would hand back the lowercase VB set, so the word is lowered here to
        // match it.
        if (_TBasicApplication._SourceLanguage == CodeType.VB)
            return _vbKeywordsLower.Contains( word.ToLower());
        else
            return SourceKeywords.Contains( word);
    }

    /// <summary>
    /// Mirrors IsSourceKeyword but follows the target language; VB words are lowered to match the
    /// lowercase set.
    /// </summary>
    internal static bool IsTargetKeyword( string word)
    {
        if (_TBasicApplication._TargetLanguage == CodeType.VB)
            return _vbKeywordsLower.Contains( word.ToLower());
        else
            return TargetKeywords.Contains( word);
    }

    #endregion

    #region Keyword And Directive Properties

    // Gets Source Language Keywords.
    internal static HashSet<string> SourceKeywords
    {
        // Evaluated on every read, so it follows the current _TBasicApplication._SourceLanguage
        // rather than the value seen at construction.
        get { return GetKeywords( _TBasicApplication._SourceLanguage); }
    }

    // Gets VB Keywords In Their Original Case.
    internal static HashSet<string> VBKeywords
    {
        // Unlike SourceKeywords or TargetKeywords for VB, this returns the words as written, such
        // as "AndAlso".
        get { return _vbKeywords; }
    }

    // Gets Target Language Keywords.
    internal static HashSet<string> TargetKeywords
    {
        // Re-read on each access; for VB this is the lowercase set, which
        // ConvertAtPrefixedIdentifiers iterates.
        get { return GetKeywords( _TBasicApplication._TargetLanguage); }
    }

    // Gets Source Language Preprocessor Directives List.
    internal static List<string> SourceDirectives
    {
        // Null when the source language is Java or has no table.
        get { return GetDirectives( _TBasicApplication._SourceLanguage); }
    }

    // Gets Target Language Preprocessor Directives List.
    internal static List<string> TargetDirectives
    {
        // Null when the target language is Java or has no table.
        get { return GetDirectives( _TBasicApplication._TargetLanguage); }
    }

    #endregion

    internal static void RemoveUnneededAtPrefixes( ref string usesOnlyCommand)
    {
        int i = -1;
        // Each search starts one past the last '@' found. After a removal the identifier shifts
        // into position i, and skipping it does no harm because it holds no '@'.
        while ( (i = _TSearching.IndexOf( usesOnlyCommand, '@', i + 1)) > -1)
        {
            // An '@' at the end of the string, or one followed by a non-identifier character, is
            // left untouched.
            if (i + 1 < usesOnlyCommand.Length && _TStringMethods.IsIdentifierCharacter( usesOnlyCommand[i + 1]))
            {
                // Only the leading identifier counts, so in "@item.Name" just "item" is tested.
                string following = _TStringMethods.GetLeadingIdentifier( usesOnlyCommand.Substring( i + 1));
                // Uses the source language, so for VB the test ignores case through the lowercase
                // set.
                if ( !IsKeyword( following, _TBasicApplication._SourceLanguage))
                    usesOnlyCommand = usesOnlyCommand.Remove( i, 1);
            }
        }
    }

    /// <summary>
    /// Strips '@' from in front of target-language keywords, then from in front of source-language
    /// keywords if any '@' remains, and finally hands the text to _TIdentifierCleanup in every
    /// case, even when no '@' was present.
    /// </summary>
    internal static void ConvertAtPrefixedIdentifiers( ref string expressString)
    {
        // Both keyword passes are skipped when the text has no '@' at all, which avoids walking
        // every keyword set for plain text.
        if ( _TCharSearching.IndexOf( expressString, '@') > -1)
        {
            // The target-keyword pass runs only for non-C# targets; with a C# target, escaped
            // keywords are left for the source-keyword pass below.
            if (_TBasicApplication._TargetLanguage != CodeType.CSharpCode)
            {
                // VB gets an index-by-index loop because its keyword set is lowercase.
                if (_TBasicApplication._TargetLanguage == CodeType.VB)
                {
                    foreach ( string identifier in TargetKeywords)
                    {
                        int i = -1;
                        // Resumes one past the match; the replacement is one character shorter, so
                        // position i + 1 is already past the start of the rewritten word.
                        while ( (i = _TSearching.IndexOf( expressString, "@" + identifier, i + 1, true, false)) > -1)
                        {
                            // The word is copied out of the text rather than taken from
                            // identifier, so the casing in the expression is kept. For example,
                            // "@Class" matched by "class" is replaced by "Class", dropping just
                            // the '@'.
                            string name = expressString.Substring( i + 1, identifier.Length);
                            _TSearching.ReplaceRange( ref expressString, i, 1 + identifier.Length, name);
                        }
                    }
                }
                else
                {
                    // Non-VB, non-C# targets replace "@word" with the keyword itself through
                    // _TSearching.Replace.
                    foreach ( string identifier in TargetKeywords)
                        _TSearching.Replace( ref expressString, "@" + identifier, identifier, true, true, true);
                }
            }

            // Checked again because the target pass may have removed every '@'.
            if ( _TCharSearching.IndexOf( expressString, '@') > -1)
            {
                // The loop form is used whenever VB is on either side, since SourceKeywords may
                // then be the lowercase VB set and the copied text keeps its casing.
                if (_TBasicApplication._TargetLanguage == CodeType.VB || _TBasicApplication._SourceLanguage == CodeType.VB)
                {
                    foreach ( string identifier in SourceKeywords)
                    {
                        int i = -1;
                        while ( (i = _TSearching.IndexOf( expressString, "@" + identifier, i + 1, true, false)) > -1)
                        {
                            string name = expressString.Substring( i + 1, identifier.Length);
                            _TSearching.ReplaceRange( ref expressString, i, 1 + identifier.Length, name);
                        }
                    }
                }
                else
                {
                    // Here neither side is VB, so the keyword string itself can serve as the
                    // replacement.
                    foreach ( string identifier in SourceKeywords)
                        _TSearching.Replace( ref expressString, "@" + identifier, identifier, true, true, true);
                }

                // Applied after the keyword passes, only for a Java target, and only when an '@'
                // survived the first pass.
                if (_TBasicApplication._TargetLanguage == CodeType.JavaCode)
                    _TSearching.Replace( ref expressString, "@@", "@", true, true, true);
            }
        }

        // Runs regardless of the branches above, so it also sees text that never contained '@'.
        _TIdentifierCleanup.ConvertAtPrefixedIdentifiers( ref expressString);
    }

    #endregion
}

/// <summary>
/// Wraps a single bool in a reference type so every holder of the same instance shares one value,
/// and a change made through one holder is seen by all.
/// </summary>
internal class BoolReference
{
    /// <summary>
    /// Public field rather than a property, so it can be read and written directly.
    /// </summary>
    public bool Value;
    public BoolReference(bool val) { Value = val; }
}
