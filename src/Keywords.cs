/// <summary>
/// Holds the fixed keyword and symbol texts of VB.NET and C# as static readonly strings, plus a few
/// properties that hand out some of those same strings under second names. Most values are single
/// lowercase words. Multi-word entries such as end sub or redim preserve keep exactly one space
/// between words, and many entries begin with the full text of a shorter entry. The properties read
/// their fields on each call, so they see the initialized values wherever those fields are
/// declared.
/// </summary>
internal static class Keywords
{
    /// <summary>
    /// These getters return fields declared further down. Static field initializers run in textual
    /// order, so turning a getter into a static readonly field initialized from Null, Base or This
    /// would capture null. The getter form reads the field only after every initializer has run.
    /// </summary>
    internal static string NullLiteral { get { return Null; } }
    internal static string BaseReference { get { return Base; } }
    internal static string ThisReference { get { return This; } }
    internal static string NewKeyword { get { return New; } }
    /// <summary>
    /// The statement texts that the ReDim, AddressOf, generic "(Of" and char constant rewrites
    /// look for and write.
    /// </summary>
    internal static string GetText { get { return ReDim; } }
    /// <summary>
    /// ApplyText returns redim preserve and GetText returns redim. The first begins with the
    /// second, so a test of whether text starts with GetText also succeeds on a ReDim Preserve
    /// statement.
    /// </summary>
    internal static string ApplyText { get { return ReDimPreserve; } }
    /// <summary>
    /// RefText is the same ref string as the Ref field.
    /// </summary>
    internal static string RefText { get { return Ref; } }
    internal static string AddressOfText { get { return AddressOf; } }
    /// <summary>
    /// AsText returns the New field, the same text new that NewKeyword returns, rather than as, so
    /// editing New changes both properties.
    /// </summary>
    internal static string AsText { get { return New; } }
    /// <summary>
    /// ArgsText is only the two letters of, with no opening parenthesis and no surrounding space.
    /// </summary>
    internal static string ArgsText { get { return Of; } }
    /// <summary>
    /// ReadCharArrayText and CharArrayText return the Const and Static fields, giving the texts
    /// const and static.
    /// </summary>
    internal static string ReadCharArrayText { get { return Const; } }
    internal static string CharArrayText { get { return Static; } }
    /// <summary>
    /// Unlike most entries, Me, MyBase and MyClass keep capitals, as do Dim, Aggregate, RaiseEvent,
    /// Group By and Order By. An ordinal comparison is case-sensitive, so text in another casing
    /// matches none of them.
    /// </summary>
    internal static readonly string Me = "Me";
    internal static readonly string MyBase = "MyBase";
    internal static readonly string MyClass = "MyClass";
    internal static readonly string Global = "global";
    internal static readonly string Async = "async";
    internal static readonly string Imports = "imports";
    internal static readonly string Preserve = "preserve";
    internal static readonly string SizeOf = "sizeof";
    /// <summary>
    /// EmptyString holds two double-quote characters (length 2). That is the source text of an
    /// empty string literal, not an empty string itself.
    /// </summary>
    internal static readonly string EmptyString = "\"\"";
    /// <summary>
    /// get_ and set_ are the prefixes .NET gives the compiled accessor methods of a property, so a
    /// property Name has accessors get_Name and set_Name.
    /// </summary>
    internal static readonly string GetPrefix = "get_";
    internal static readonly string SetPrefix = "set_";
    /// <summary>
    /// IndexerName holds the same text this as This and ThisReference.
    /// </summary>
    internal static readonly string IndexerName = "this";
    /// <summary>
    /// The C# line comment marker: two slashes with nothing after them.
    /// </summary>
    internal static readonly string LineCommentStart = "//";
    internal static readonly string Aggregate = "Aggregate";
    internal static readonly string Ascending = "ascending";
    internal static readonly string By = "by";
    internal static readonly string Count = "count";
    internal static readonly string Descending = "descending";
    internal static readonly string Distinct = "distinct";
    internal static readonly string EqualsKeyword = "equals";
    internal static readonly string Group = "group";
    /// <summary>
    /// GroupBy and OrderBy hold two capitalized words separated by one space, whereas CSharpOrderBy
    /// is the single lowercase word orderby.
    /// </summary>
    internal static readonly string GroupBy = "Group By";
    internal static readonly string Into = "into";
    internal static readonly string Join = "join";
    internal static readonly string Let = "let";
    internal static readonly string Max = "max";
    internal static readonly string Min = "min";
    internal static readonly string On = "on";
    internal static readonly string CSharpOrderBy = "orderby";
    internal static readonly string OrderBy = "Order By";
    internal static readonly string Sum = "sum";
    internal static readonly string Abstract = "abstract";
    internal static readonly string AddressOf = "addressof";
    internal static readonly string Add = "add";
    internal static readonly string AddHandler = "addhandler";
    internal static readonly string And = "and";
    internal static readonly string AndAlso = "andalso";
    internal static readonly string As = "as";
    internal static readonly string Base = "base";
    internal static readonly string Break = "break";
    internal static readonly string ByRef = "byref";
    internal static readonly string Byte = "byte";
    internal static readonly string ByVal = "byval";
    /// <summary>
    /// CaseElse starts with the text of Case, so a prefix test for Case is also true for case else.
    /// The same holds for Continue and the continue forms, Do and the do forms, End and every end
    /// entry, and Loop and the loop forms.
    /// </summary>
    internal static readonly string CaseElse = "case else";
    internal static readonly string Case = "case";
    internal static readonly string Catch = "catch";
    internal static readonly string Class = "class";
    internal static readonly string Const = "const";
    internal static readonly string Continue = "continue";
    internal static readonly string ContinueDo = "continue do";
    internal static readonly string ContinueFor = "continue for";
    internal static readonly string ContinueWhile = "continue while";
    internal static readonly string Custom = "custom";
    internal static readonly string Default = "default";
    internal static readonly string Delegate = "delegate";
    /// <summary>
    /// Dim is capitalized while ReDim below is lowercase, so the two cannot be matched by one
    /// case-sensitive rule.
    /// </summary>
    internal static readonly string Dim = "Dim";
    internal static readonly string Do = "do";
    internal static readonly string DoUntil = "do until";
    internal static readonly string DoWhile = "do while";
    internal static readonly string Dynamic = "dynamic";
    internal static readonly string Each = "each";
    internal static readonly string Else = "else";
    /// <summary>
    /// CSharpElseIf has a space between its words and ElseIf has none, so each matches only its own
    /// spelling.
    /// </summary>
    internal static readonly string CSharpElseIf = "else if";
    internal static readonly string ElseIf = "elseif";
    internal static readonly string EndAddHandler = "end addhandler";
    internal static readonly string EndClass = "end class";
    internal static readonly string EndEnum = "end enum";
    internal static readonly string EndEvent = "end event";
    internal static readonly string EndFunction = "end function";
    internal static readonly string EndGet = "end get";
    internal static readonly string EndIf = "end if";
    internal static readonly string EndInterface = "end interface";
    internal static readonly string EndModule = "end module";
    internal static readonly string EndNamespace = "end namespace";
    internal static readonly string EndOperator = "end operator";
    internal static readonly string EndProperty = "end property";
    internal static readonly string EndRemoveHandler = "end removehandler";
    internal static readonly string EndSelect = "end select";
    internal static readonly string EndSet = "end set";
    internal static readonly string End = "end";
    internal static readonly string EndSub = "end sub";
    internal static readonly string EndStructure = "end structure";
    internal static readonly string EndTry = "end try";
    internal static readonly string EndUsing = "end using";
    internal static readonly string EndWhile = "end while";
    internal static readonly string EndWith = "end with";
    internal static readonly string Enum = "enum";
    internal static readonly string Erase = "erase";
    internal static readonly string EventArgs = "eventargs";
    internal static readonly string Event = "event";
    internal static readonly string EventHandler = "eventhandler";
    internal static readonly string ExitDo = "exit do";
    internal static readonly string ExitFor = "exit for";
    internal static readonly string ExitFunction = "exit function";
    internal static readonly string ExitOperator = "exit operator";
    internal static readonly string ExitProperty = "exit property";
    internal static readonly string ExitSelect = "exit select";
    internal static readonly string ExitSub = "exit sub";
    internal static readonly string ExitTry = "exit try";
    internal static readonly string ExitWhile = "exit while";
    internal static readonly string Explicit = "explicit";
    internal static readonly string False = "false";
    internal static readonly string Finally = "finally";
    internal static readonly string For = "for";
    internal static readonly string Friend = "friend";
    internal static readonly string From = "from";
    internal static readonly string Function = "function";
    internal static readonly string Get = "get";
    internal static readonly string Handles = "handles";
    internal static readonly string If = "if";
    internal static readonly string Implements = "implements";
    internal static readonly string Implicit = "implicit";
    internal static readonly string In = "in";
    internal static readonly string Inherits = "inherits";
    internal static readonly string InStr = "instr";
    /// <summary>
    /// Int is a prefix of Interface and Internal, and Is is a prefix of IsNot, so a prefix check on
    /// either shorter word also accepts the longer ones.
    /// </summary>
    internal static readonly string Int = "int";
    internal static readonly string Interface = "interface";
    internal static readonly string Internal = "internal";
    internal static readonly string IsNot = "isnot";
    internal static readonly string Is = "is";
    internal static readonly string Item = "item";
    internal static readonly string Iterator = "iterator";
    internal static readonly string Long = "long";
    internal static readonly string Loop = "loop";
    internal static readonly string LoopUntil = "loop until";
    internal static readonly string LoopWhile = "loop while";
    internal static readonly string Module = "module";
    internal static readonly string MustInherit = "mustinherit";
    internal static readonly string MustOverride = "mustoverride";
    internal static readonly string Namespace = "namespace";
    internal static readonly string Narrowing = "narrowing";
    internal static readonly string New = "new";
    internal static readonly string Next = "next";
    internal static readonly string Not = "not";
    internal static readonly string Nothing = "nothing";
    internal static readonly string NotInheritable = "notinheritable";
    internal static readonly string NotOverridable = "notoverridable";
    /// <summary>
    /// Null is the same string that NullLiteral returns.
    /// </summary>
    internal static readonly string Null = "null";
    internal static readonly string Object = "object";
    internal static readonly string Of = "of";
    internal static readonly string Operator = "operator";
    internal static readonly string Optional = "optional";
    internal static readonly string Or = "or";
    internal static readonly string OrElse = "orelse";
    internal static readonly string Out = "out";
    internal static readonly string Overloads = "overloads";
    internal static readonly string Overridable = "overridable";
    internal static readonly string Override = "override";
    internal static readonly string Overrides = "overrides";
    internal static readonly string ParamArray = "paramarray";
    internal static readonly string Params = "params";
    internal static readonly string Partial = "partial";
    internal static readonly string Private = "private";
    internal static readonly string Property = "property";
    internal static readonly string Protected = "protected";
    internal static readonly string Public = "public";
    /// <summary>
    /// RaiseEvent keeps its capitals, while AddHandler and RemoveHandler are lowercase.
    /// </summary>
    internal static readonly string RaiseEvent = "RaiseEvent";
    internal static readonly string ReadOnly = "readonly";
    internal static readonly string ReDim = "redim";
    internal static readonly string ReDimPreserve = "redim preserve";
    internal static readonly string Ref = "ref";
    internal static readonly string RemoveHandler = "removehandler";
    internal static readonly string Remove = "remove";
    internal static readonly string Return = "return";
    internal static readonly string Sealed = "sealed";
    internal static readonly string Select = "select";
    internal static readonly string Set = "set";
    internal static readonly string Shadows = "shadows";
    internal static readonly string Shared = "shared";
    internal static readonly string Short = "short";
    internal static readonly string Static = "static";
    internal static readonly string Step = "step";
    internal static readonly string Stop = "stop";
    internal static readonly string Struct = "struct";
    internal static readonly string Structure = "structure";
    internal static readonly string Sub = "sub";
    internal static readonly string Switch = "switch";
    internal static readonly string This = "this";
    internal static readonly string Then = "then";
    internal static readonly string Throw = "throw";
    internal static readonly string To = "to";
    internal static readonly string True = "true";
    internal static readonly string Try = "try";
    internal static readonly string TypeOf = "typeof";
    internal static readonly string UInt = "uint";
    internal static readonly string Using = "using";
    internal static readonly string Value = "value";
    internal static readonly string Var = "var";
    internal static readonly string Virtual = "virtual";
    internal static readonly string Void = "void";
    internal static readonly string Where = "where";
    internal static readonly string While = "while";
    internal static readonly string Widening = "widening";
    /// <summary>
    /// With is a prefix of WithEvents, so a check of leading text against With also accepts
    /// withevents.
    /// </summary>
    internal static readonly string WithEvents = "withevents";
    internal static readonly string With = "with";
    internal static readonly string WriteOnly = "writeonly";
    internal static readonly string Xor = "xor";
    internal static readonly string Yield = "yield";
}
