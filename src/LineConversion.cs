/*
 * Rewrites single Visual Basic source lines into target-language text during conversion, using
 * index searches and string splicing on plain strings. Most methods take the current line by ref
 * and change it in place. Several also take the full list of source lines and the current index,
 * so they can look ahead, insert lines, or overwrite later lines with the marker "ignore"; some
 * append straight to the output StringBuilder. The Option Strict, Infer and Compare settings live
 * in static nullable fields, where a file-level value wins over a default, so ResetFileOptions
 * must run between files. The remaining helpers map cast and conversion names to System.Convert,
 * Parse or cast text, rewrite My namespace references, and build attribute, array-bound and
 * temporary-variable text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Copyright_LorriVik;
using InstantCSharp;
using LorriVik;
/// <summary>
/// Holds no instance state, and every option field below is static, so all conversions in the
/// process share the same option values.
/// </summary>
static class LineConversion
{
/// <summary>
/// AppendWithinLoopSuffix appends this suffix to renamed loop variables, and PushLoopCopyVariable
/// writes the same text as a literal, so the two must change together.
/// </summary>
internal const string WithinLoopSuffix = "WithinLoop";
/// <summary>
/// ConvertAttribute puts this prefix in front of the attribute text before the CodeConverter call,
/// then strips it again only if the result still starts with it; any change must keep that round
/// trip working.
/// </summary>
internal const string DummyNewPrefix = "foo = new ";
/// <summary>
/// The default values hold null until a SetDefault method runs, and null means "not set" rather
/// than false, which matters for the Infer fallback.
/// </summary>
private static bool? defaultOptionStrict;
private static bool? defaultOptionInfer;
private static bool? defaultOptionCompareText;
/// <summary>
/// The file-level values are written only by ProcessOptionStatement when an Option line is read,
/// and they take precedence over the defaults in all three properties.
/// </summary>
private static bool? fileOptionStrict;
private static bool? fileOptionInfer;
private static bool? fileOptionCompareText;
internal static bool IsOptionStrictOn
{
    get
    {
        // A file Option Strict line wins over any default.
        if(fileOptionStrict!=null)
        {
                return fileOptionStrict.Value;
        }
        else
        {
                // With neither a file nor a default value, Option Strict counts as off.
                return defaultOptionStrict!=null && defaultOptionStrict.Value;
        }
    }
}
internal static bool IsOptionInferOn
{
    get
    {
        // The file value is checked first, then the default value.
        if(fileOptionInfer!=null)
        {
                return fileOptionInfer.Value;
        }
        else
            if(defaultOptionInfer != null)
            {
                    return defaultOptionInfer.Value;
            }
            else
                if(PreprocessDirectiveStack.useGenericTypeParametersInConversion)
                {
                        return true;
                }
                else
                {
                        return false;
                }
    }
}
internal static bool IsOptionCompareText
{
    get
    {
        if(fileOptionCompareText!=null)
        {
                return fileOptionCompareText.Value;
        }
        else
        {
                // With neither value set, comparison is binary, so CompareMethodExpression yields
                // the Binary member.
                return defaultOptionCompareText!=null && defaultOptionCompareText.Value;
        }
    }
}
/// <summary>
/// The default is used only while no file-level Option Strict line has been read, because
/// IsOptionStrictOn checks fileOptionStrict first.
/// </summary>
internal static void SetDefaultOptionStrict(bool value)
{
    defaultOptionStrict = value;
}
internal static void SetDefaultOptionInfer(bool value)
{
    defaultOptionInfer = value;
}
internal static void SetDefaultOptionCompareText(bool value)
{
    defaultOptionCompareText = value;
}
/// <summary>
/// Returns the fully qualified CompareMethod member name as text: Text when Option Compare Text is
/// in effect, Binary otherwise, including when no option has been set at all.
/// </summary>
internal static string CompareMethodExpression
{
    get
    {
        if(IsOptionCompareText)
        {
                return "Microsoft.VisualBasic.CompareMethod.Text";
        }
        else
        {
                return "Microsoft.VisualBasic.CompareMethod.Binary";
        }
    }
}
/// <summary>
/// Sets the defaults back to null rather than false, so afterwards IsOptionInferOn again falls back
/// to the preprocessor flag.
/// </summary>
internal static void ResetDefaultOptions()
{
    defaultOptionStrict = null;
    defaultOptionInfer = null;
    defaultOptionCompareText = null;
}
/// <summary>
/// The fields are static, so without this call an Option line read in one file would still apply to
/// the next file converted.
/// </summary>
internal static void ResetFileOptions()
{
    fileOptionStrict = null;
    fileOptionInfer = null;
    fileOptionCompareText = null;
}
/// <summary>
/// The set uses the default case-sensitive string comparer, so a lookup must match the spelling
/// here exactly.
/// </summary>
internal static readonly HashSet<string> ParameterlessObjectMethods = new HashSet<string>()
{
"GetEnumerator",
"GetHashCode",
"MemberwiseClone",
"GetType",
"GetTypeCode",
"ToString"
};
/// <summary>
/// Case-sensitive like the set above, so "clear" would not match "Clear".
/// </summary>
internal static readonly HashSet<string> ClearAndFinalizeMethods = new HashSet<string>()
{
"Clear",
"Finalize"
};
/// <summary>
/// InsertAccessModifier tests these in list order against the start of the trimmed line and acts
/// only on the first match.
/// </summary>
private static readonly List<string> declarationKeywords = new List<string>()
{
"Const",
"WithEvents",
"ReadOnly",
"Shared",
"Shadows"
};
/// <summary>
/// Maps each VB keyword, written with a capital first letter, to its target spelling: for example
/// Nothing to Keywords.Null, Me to this, and MyBase to base. ReplaceVbKeywords applies it key to
/// value and RestoreVbKeywords value to key. The initializer throws during type initialization if
/// two computed keys come out equal.
/// </summary>
private static readonly Dictionary<string, string> keywordReplacements = new Dictionary<string, string>()
{
{
StringFunctions.CapitalizeFirst(Keywords.Nothing),
Keywords.Null
},
{
"Me",
"this"
},
{
"MyBase",
"base"
},
{
StringFunctions.CapitalizeFirst(Keywords.New),
Keywords.New
},
{
StringFunctions.CapitalizeFirst(Keywords.True),
Keywords.True
},
{
StringFunctions.CapitalizeFirst(Keywords.False),
Keywords.False
},
{
StringFunctions.CapitalizeFirst(Keywords.Return),
Keywords.Return
}
};
/// <summary>
/// Finds the first unqualified As and, if the last non-blank character before it is ')', returns
/// the text from the opening bracket found by BracketHelper.FindMatchingOpenOfChain through that
/// ')'. For example, "Dim a(5) As Integer" gives "(5)". Returns empty when there is no As, when As
/// is at index 0, or when As is preceded by anything other than ')'.
/// </summary>
internal static string ExtractParenthesesBeforeAs(string line)
{
    int i = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.As, 0, false, false, false);
    if(i > 0)
    {
        if(StringFunctions.PreviousNonWhitespaceChar(line, i - 1) == ')')
        {
            // Searching back from i - 1 finds the same ')' that PreviousNonWhitespaceChar saw,
            // because only whitespace lies between it and As.
            int closeParen = line.LastIndexOf(')', i - 1);
            int openParen = BracketHelper.FindMatchingOpenOfChain(line, closeParen, BracketType.Round);
            return line.Substring(openParen, 1 + closeParen - openParen);
        }
    }
    return "";
}
/// <summary>
/// Builds an empty array-creation initializer only when the line has an As and the caller supplied
/// dimensions. Otherwise all four outputs are empty or false, so callers can test isArray alone.
/// </summary>
internal static void BuildArrayCreation(string line, string typeArguments, string arrayBounds, string dimensions, out string rankSpecifier, out string initializer, out bool isArray, out bool hasInitializer)
{
    int asIndex = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.As, 0, false, false, false);
    if(asIndex > -1 && dimensions.Length > 0)
    {
        isArray = true;
        // Everything after As is taken as the type name, so any text trailing the type on this
        // line ends up inside the generated initializer as well.
        string typeName = line.Substring(asIndex + Keywords.As.Length).TrimStart();
        // For example, "x As Integer" with typeArguments "" and dimensions "[3]" gives " = new
        // Integer[3]{}".
        initializer = " = new " + typeName + typeArguments + dimensions + "{}";
        rankSpecifier = GetRankSpecifier(arrayBounds);
        hasInitializer = true;
    }
    else
    {
        isArray = false;
        initializer = "";
        rankSpecifier = "";
        hasInitializer = false;
    }
}
/// <summary>
/// Adds an explicit access modifier to a declaration and reports the chosen modifier back through
/// accessModifier. Shared constructors are left alone, Dim is swapped for Public or Private, and a
/// line that starts with one of declarationKeywords gets the modifier put in front of that keyword.
/// A line with neither is not changed, and accessModifier is then left as it was.
/// </summary>
internal static void InsertAccessModifier(ref string line, ref string accessModifier, bool isPublic)
{
    if(StringFunctions.IndexOfUnqualifiedWord(line, "Shared Sub New", 0) > -1)
    {
        return;
    }
    string modifier;
    if(StringFunctions.EqualsIgnoreCase(accessModifier, Keywords.Dim))
    {
        if(isPublic)
        {
            modifier = StringFunctions.CapitalizeFirst(Keywords.Public);
        }
        else
        {
            modifier = StringFunctions.CapitalizeFirst(Keywords.Private);
        }
        // The pattern and the replacement both keep the trailing space, so the spacing after the
        // keyword does not change.
        StringFunctions.ReplaceWord(ref line, Keywords.Dim + " ", modifier + " ", false);
        accessModifier = modifier;
        return;
    }
    foreach(string keyword in declarationKeywords)
    {
        if(StringFunctions.StartsWithWord(line.TrimStart(), keyword))
        {
            // Public is chosen when the caller asks for it, and also for ReadOnly properties and
            // for Shared or Shadows methods and events; all other matches, such as a plain Shared
            // field, get Private.
            if(isPublic ||
keyword == "ReadOnly" && cGeneral2.LineIsPropertyDeclaration(line) ||
 keyword == "Shared" &&
(cGeneral2.LineIsMethodHeader(line) ||
cGeneral2.LineIsEventDeclaration(line)) ||
keyword == "Shadows" &&
(cGeneral2.LineIsMethodHeader(line) ||
cGeneral2.LineIsEventDeclaration(line)))
            {
                modifier = StringFunctions.CapitalizeFirst(Keywords.Public);
            }
            else
            {
                modifier = StringFunctions.CapitalizeFirst(Keywords.Private);
            }
            // The original keyword stays after the inserted modifier, so "Shared Sub Foo()"
            // becomes "Public Shared Sub Foo()".
            StringFunctions.ReplaceWord(ref line, keyword, modifier + " " + keyword, false);
            accessModifier = modifier;
            // Only the first matching keyword in list order gets a modifier, so "ReadOnly Shared
            // x" is judged by ReadOnly alone.
            break;
        }
    }
}
/// <summary>
/// Looks only at the first non-blank character: "&lt;root&gt;" counts, while "&lt;/root&gt;" and
/// "&lt;%= x %&gt;" do not. Any other line starting with '&lt;' also counts.
/// </summary>
internal static bool IsXmlLiteralLine(string line)
{
    return line.IndexOf('<') > -1 && Extensions.StartsWith(line.TrimStart(), '<') && !Extensions.StartsWithOrdinal(line.TrimStart(), "<%") && !Extensions.StartsWithOrdinal(line.TrimStart(), "</");
}
/// <summary>
/// Rewrites "As New T(...)" into "As T = New T(...)" so that the declared type is explicit. asIndex
/// must point at the As, with exactly one character between As and New, because the expression is
/// cut at asIndex plus the length of As plus one. For example, "Dim x As New List(Of Integer)()"
/// becomes "Dim x As List(Of Integer) = New List(Of Integer)()".
/// </summary>
internal static void ExpandAsNew(ref string line, int asIndex)
{
    string newExpression = line.Substring(asIndex + Keywords.As.Length + 1);
    string typeName = IdentifierHelper.GetLeadingQualifiedIdentifier(newExpression.Substring(Keywords.New.Length));
    int typeIndex = Extensions.IndexOfOrdinal(newExpression, typeName);
    string typeText;
    // The type counts as generic only when "(Of " directly follows the type name (after any
    // whitespace); then the whole "(Of ...)" group becomes part of the declared type.
    if(newExpression.IndexOf('(') > -1 && StringFunctions.StartsWithWord(newExpression.Substring(typeIndex + typeName.Length).TrimStart(), "(Of "))
    {
        int ofIndex = StringFunctions.IndexOfInCode(newExpression, "(Of ", typeIndex);
        int closeIndex = BracketHelper.FindMatchingClose(newExpression, ofIndex, BracketType.Round);
        // Cuts from the start of the type name through the ')' that closes the "(Of" group,
        // leaving out any constructor arguments after it.
        typeText = newExpression.Substring(typeIndex, 1 + closeIndex - typeIndex);
    }
    else
    {
        typeText = typeName;
    }
    line = line.Substring(0, asIndex + Keywords.As.Length) + " " + typeText + " = " + newExpression;
}
/// <summary>
/// Search text and replacement text are the same spelling from FrameworkTypeInfo.ObjectMethodNames,
/// so any change to the line comes from how the word is matched. With afterDot set, only ".Name("
/// member calls are touched; otherwise only unqualified "Name(" calls.
/// </summary>
internal static void NormalizeObjectMethodCase(ref string line, bool afterDot)
{
    foreach(string methodName in FrameworkTypeInfo.ObjectMethodNames)
    {
        if(afterDot)
        {
            StringFunctions.ReplaceWord(ref line, '.' + methodName + '(', '.' + methodName + '(', false);
        }
        else
        {
            StringFunctions.ReplaceUnqualifiedWord(ref line, methodName + '(', methodName + '(', false);
        }
    }
}
/// <summary>
/// Adds the hiding modifier "new" to a method header whose name matches an Object method name,
/// ignoring case. Equals qualifies only with one or two parameters, and every other listed name
/// only with an empty parameter list. C# output puts "new" before the header, C++ output after it,
/// and other targets are left unchanged.
/// </summary>
internal static void AddNewModifier(ref string line, string methodName)
{
    bool isThisAMethod = false;
    foreach(string objectMethod in FrameworkTypeInfo.ObjectMethodNames)
    {
        if(StringFunctions.EqualsIgnoreCase(methodName, objectMethod))
        {
            isThisAMethod = true;
            break;
        }
    }
    int i;
    string parameterText;
    string[] parameters;
    // Lines that already contain override or new are skipped, so the modifier is never added twice
    // and real overrides stay as they are.
    if(isThisAMethod &&
StringFunctions.IndexOfUnqualifiedWordChecked(line, "override", 0, false) == -1 && StringFunctions.IndexOfUnqualifiedWordChecked(line, Keywords.New, 0, false) == -1)
    {
        // The first '(' on the line is taken as the start of the parameter list, so the line must
        // be a header with no earlier parenthesis.
        i = line.IndexOf('(');
        if(i > -1)
        {
            parameterText = BracketHelper.GetBracketContents(line, i, BracketType.Round).Trim();
            if(StringFunctions.EqualsIgnoreCase(methodName, "Equals"))
            {
                if(parameterText.Length > 0)
                {
                    parameters = StringFunctions.SplitOutsideBrackets(parameterText, ',', false);
                    if(parameters.Length == 1 || parameters.Length == 2)
                    {
                        if(App.TargetLanguage == CodeLanguage.CSharpCode)
                        {
                            // For example, "public bool Equals(object o)" becomes "new public bool
                            // Equals(object o)", with the original indentation kept.
                            line = StringFunctions.GetLeadingWhitespace(line) + Keywords.New + " " + line.Trim();
                        }
                        else
                            if(App.TargetLanguage == CodeLanguage.CPlusCode)
                            {
                                line = line.TrimEnd() + " " + Keywords.New;
                            }
                        // Equals is done once it qualifies; the empty-parameter branch below
                        // applies only to the other method names.
                        return;
                    }
                }
            }
            else
                if(parameterText.Length == 0)
                {
                    if(App.TargetLanguage == CodeLanguage.CSharpCode)
                    {
                        line = StringFunctions.GetLeadingWhitespace(line) + Keywords.New + " " + line.Trim();
                    }
                    else
                        if(App.TargetLanguage == CodeLanguage.CPlusCode)
                        {
                            line = line.TrimEnd() + " " + Keywords.New;
                        }
                }
        }
    }
}
/// <summary>
/// Wraps a class named Settings that sits in no namespace, or in the root namespace, inside a
/// Properties namespace. The opening text goes straight to the output, the namespace is pushed on
/// PreprocessDirectiveStack, and "End Namespace" is put into the source list after the matching End
/// Class, so the closing brace comes out when that line is reached. If no End Class is found, the
/// namespace is still opened and pushed, but no closing line is inserted.
/// </summary>
internal static void OpenPropertiesNamespace(ref string line, string className, string namespaceName, string rootNamespace, StringBuilder output, bool indented, List<string> lines, int lineIndex)
{
    if(className == "Settings")
    {
        if(namespaceName.Length == 0 || namespaceName == rootNamespace)
        {
            if(indented)
            {
                output.Append(StringFunctions.NewLine + SharedHelpers.Indent + "namespace Properties" + StringFunctions.NewLine + SharedHelpers.Indent + '{');
            }
            else
            {
                output.Append(StringFunctions.NewLine + "namespace Properties" + StringFunctions.NewLine + '{');
            }
            PreprocessDirectiveStack.PushNamespace("Properties");
            int endIndex;
            if(CSharpMethods.FindLine(lines, Keywords.EndClass, DimConversionTypes.Global, lineIndex + 1, true, false, out endIndex, ""))
            {
                // Inserting after endIndex leaves lineIndex through endIndex pointing at the same
                // lines for the indentation loop below.
                lines.Insert(endIndex + 1, "End Namespace");
                if(indented)
                {
                    // line is the caller's working copy of the current line, so it is indented
                    // separately; the loop also indents the stored lines[lineIndex].
                    line = SharedHelpers.Indent + line;
                    for(int i = lineIndex;i <= endIndex;i++)
                    {
                        lines[i] = SharedHelpers.Indent + lines[i];
                    }
                }
            }
        }
    }
}
/// <summary>
/// Handles a declaration of a variable that is used as a catch variable. The line is commented out
/// and recorded only when GlobalVars.TryGetMemberType knows the variable's type, because the type
/// name, generic part and array part are all needed later. If the lookup fails, the line is left as
/// it is and nothing is recorded.
/// </summary>
internal static void RegisterCatchVariable(ref string line, string variableName, List<CatchVariable> catchVariables)
{
    CatchVariable catchVariable = new CatchVariable();
    catchVariable.Name = variableName;
    string part1;
    string part2;
    string part3;
    if(GlobalVars.TryGetMemberType(variableName, out part1, out part2, out part3))
    {
        catchVariable.TypeName = part1;
        catchVariable.GenericPart = part2;
        catchVariable.ArrayPart = part3;
    }
    else
    {
        return;
    }
    line = GlobalMembers.CommentOut(line);
    StatusList.AddAStatusMessage(ConversionNote.ExceptionVariablesOnlyDeclaredInCatch);
    catchVariables.Add(catchVariable);
}
/// <summary>
/// Records a declaration of a variable that a For Each loop uses, taking the type from the line's
/// leading identifier and any generic part that follows it directly. If the variable is referenced
/// outside its loops later, the declaration stays and is recorded with KeepDeclaration true.
/// Otherwise the declaration is commented out, a note is logged, and declarationRemoved tells the
/// caller.
/// </summary>
internal static void RegisterForEachVariable(ref string line, string variableName, List<string> lines, int lineIndex, string rankSpecifier, List<ForEachVariable> forEachVariables, out bool declarationRemoved)
{
    declarationRemoved = false;
    ForEachVariable loopVariable = new ForEachVariable();
    loopVariable.Name = variableName;
    loopVariable.TypeName = IdentifierHelper.GetLeadingQualifiedIdentifier(line.Trim());
    loopVariable.RankSpecifier = rankSpecifier;
    // The type name was measured on the trimmed line, so this check runs on the trimmed line too;
    // line.IndexOf('<') on the untrimmed line then finds the same '<' as long as no earlier '<'
    // exists.
    if(StringFunctions.NextNonWhitespaceChar(line.TrimStart(), loopVariable.TypeName.Length) == '<')
    {
        int openIndex = line.IndexOf('<');
        int closeIndex = BracketHelper.FindGenericClose(line, openIndex);
        if(closeIndex > -1)
        {
            loopVariable.GenericPart = line.Substring(openIndex, 1 + closeIndex - openIndex);
        }
    }
    else
    {
        loopVariable.GenericPart = "";
    }
    // Entries kept here are added without removing an earlier entry of the same name; the
    // de-duplication below applies only to declarations that are removed.
    if(IsVariableReferencedLater(lines, variableName, lineIndex))
    {
        loopVariable.KeepDeclaration = true;
        forEachVariables.Add(loopVariable);
        return;
    }
    // An earlier entry with the same name, compared ignoring case, is dropped, so the list holds
    // the newest removed declaration for each name.
    for(int i = 0;i < forEachVariables.Count;i++)
    {
        if(StringFunctions.EqualsIgnoreCase(variableName, forEachVariables[i].Name))
        {
            forEachVariables.RemoveAt(i);
            break;
        }
    }
    loopVariable.KeepDeclaration = false;
    line = GlobalMembers.CommentOut(line);
    StatusList.AddAStatusMessage(ConversionNote.ForEachVariablesOnlyDeclaredInHeader);
    forEachVariables.Add(loopVariable);
    declarationRemoved = true;
}
/// <summary>
/// Scans forward from the line after startIndex until the enclosing method or type ends, and
/// reports whether variableName is used outside a For Each that declares it. Uses inside such a
/// loop belong to the loop and are skipped until the matching Next. A "Dim name " line means a new
/// variable, so the scan stops there with false. For example, "For Each item ... Next" followed by
/// "Print(item)" returns true.
/// </summary>
private static bool IsVariableReferencedLater(List<string> lines, string variableName, int startIndex)
{
    bool scanningForDeclaration = true;
    int loopLevel = 0;
    int timesDeclaredInThisScope = 0;
    Stack<string> methodLocalStack = null;
    for(int i = startIndex + 1;i < lines.Count;i++)
    {
        string s = lines[i].Trim();
        // Blank lines and lines starting with the converter's comment marker cannot hold a
        // reference.
        if(s.Length == 0 || Extensions.StartsWithOrdinal(s, CommonConverter.CS_COMMENT))
        {
            continue;
        }
        string comment;
        // The trailing comment is split off so that a name mentioned in a comment does not count
        // as a use.
        GlobalMembers.SplitTrailingComment(ref s, out comment);
        // The method-end check runs before TrackMethodFrames sees this line, so it uses the frame
        // state left by earlier lines.
        if(CSharpMethods.IsMethodEnd(s, methodLocalStack != null))
        {
            return false;
        }
        bool firstMethodLocal;
        CSharpMethods.TrackMethodFrames(s, ref methodLocalStack, out firstMethodLocal);
        if(CSharpMethods.IsTypeEnd(s))
        {
            return false;
        }
        if(StringFunctions.StartsWithWord(s, Keywords.For + " " + Keywords.Each))
        {
            loopLevel++;
            // The level of this For Each is saved so that its own Next, and not an inner loop's
            // Next, turns scanning back on.
            timesDeclaredInThisScope = loopLevel;
            if(StringFunctions.EqualsIgnoreCase(cGeneral2.GetForEachVariableName(s), variableName))
            {
                // Inside a loop that declares the same name, references are to the loop's own
                // variable, so matching stops until its Next.
                scanningForDeclaration = false;
            }
        }
        else
            if(StringFunctions.StartsWithWord(s, Keywords.For))
            {
                // A plain For raises the level too, so its Next is not mistaken for the Next of a
                // tracked For Each.
                loopLevel++;
            }
            else
                if(loopLevel > 0 && StringFunctions.StartsWithWord(s, Keywords.Next))
                {
                    if(loopLevel == timesDeclaredInThisScope)
                    {
                        scanningForDeclaration = true;
                        timesDeclaredInThisScope = 0;
                    }
                    loopLevel--;
                }
                else
                    if(StringFunctions.StartsWithWord(s, Keywords.Dim + " " + variableName + " "))
                    {
                        // A fresh Dim of the same name starts a different variable, so later uses
                        // cannot refer to the loop variable.
                        return false;
                    }
                    else
                        if(scanningForDeclaration && StringFunctions.IndexOfInCode(s, variableName, 0) > -1)
                        {
                            return true;
                        }
    }
    return false;
}
/// <summary>
/// When Settings.InsertForLoopEndingConditionVariable is on and the For loop's end condition may
/// change inside the body, stores the condition in a temporary before the loop and uses the
/// temporary in the For line. The temporary's type comes from loopVariableType, which becomes Int
/// when empty and is passed back to the caller.
/// </summary>
internal static void HoistLoopEndCondition(ref string line, ConversionState state, string endCondition, ref string loopVariableType, List<string> lines, int lineIndex, StringBuilder output)
{
    if(!Settings.InsertForLoopEndingConditionVariable)
    {
        return;
    }
    if(IsModifiedInLoop(lines, endCondition, lineIndex))
    {
        StatusList.AddAStatusMessage(output, ConversionNote.ForLoopEndingConditionTempVarCreated, endCondition);
        string expression;
        // An end condition that starts with the word If is sent through the CodeConverter call as
        // "x = condition", and the text after the first '=' of the result is kept afterwards.
        bool flag = StringFunctions.StartsWithWord(endCondition, Keywords.If);
        if(flag)
        {
            expression = "x = " + endCondition;
        }
        else
        {
            expression = endCondition;
        }
        string s = CodeConverter.Copyright_LorriVik_g2030(expression, true, false, state, false, true, "");
        int equalsIndex;
        if(flag)
        {
            equalsIndex = s.IndexOf('=');
            s = s.Substring(equalsIndex + 1).TrimStart();
        }
        // The temporary's name is read once and reused in both the For line and the declaration,
        // so the two always match.
        string tempName = SharedHelpers.NextTempVarName;
        if(loopVariableType.Length == 0)
        {
            loopVariableType = Keywords.Int;
        }
        StringFunctions.ReplaceWord(ref line, endCondition, tempName, true);
        string[] statements = StringFunctions.SplitLines(s.Trim());
        for(int i = 0;i < statements.Length;i++)
        {
            string statement = statements[i].Trim();
            string outputLine;
            // The temporary's declaration goes on the second line of the converted text when there
            // are several lines, or on the only line. With lines "a" and "b", "a" is emitted as is
            // and "b" becomes "T tmp = b"; with three lines, only the middle one is the
            // declaration.
            if(i == 1 || i == 0 && statements.Length == 1)
            {
                outputLine = StringFunctions.GetLeadingWhitespace(line) + loopVariableType + " " + tempName + " = " + statement;
            }
            else
            {
                outputLine = StringFunctions.GetLeadingWhitespace(line) + statement;
            }
            output.Append(StringFunctions.NewLine + outputLine);
        }
    }
}
/// <summary>
/// Rewrites references to the VB My namespace into framework or generated-helper equivalents, using
/// "::" and "-&gt;" separators when the target is C++. Method headers only get MySettings renamed
/// inside the Settings class. Other lines and field declarations go through settings,
/// My.Application, My.Resources, My.Computer and My.User mappings, and mark helper classes to be
/// emitted where no direct mapping exists. Lines of any other declaration type are returned
/// unchanged.
/// </summary>
internal static void ConvertMyReferences(ref string line, DeclarationType lineType, string className, bool fixShutdownStyle, bool myApplicationDefined, string rootNamespace)
{
    bool isC = App.TargetLanguage == CodeLanguage.CPlusCode;
    if(lineType == DeclarationType.MethodHeader)
    {
        if(className == "Settings")
        {
            StringFunctions.ReplaceUnqualifiedWord(ref line, "MySettings", "Settings", true);
        }
        return;
    }
    if(lineType == DeclarationType.Other || lineType == DeclarationType.FieldDeclaration)
    {
        if(fixShutdownStyle)
        {
            StringFunctions.ReplaceWord(ref line, "ShutDownStyle", "ShutdownStyle", true);
        }
        // Every My pattern below contains a dot, so a line without one only needed the
        // ShutDownStyle fix.
        if(line.IndexOf('.') == -1)
        {
            return;
        }
        // A cheap ordinal pre-check for either spelling before the many word replacements.
        if(Extensions.IndexOfOrdinal(line, "Settings") > -1 || Extensions.IndexOfOrdinal(line, "settings") > -1)
        {
            if(className == "Settings")
            {
                // Inside the Settings class itself, references to its own instance become
                // defaultInstance. The longer qualified forms are replaced first so that the bare
                // "MySettings." rule cannot split them; for example, "x = My.Settings.Color"
                // becomes "x = defaultInstance.Color".
                StringFunctions.ReplaceWord(ref line, "My.MySettingsProperty.Settings.", isC ? "defaultInstance::" : "defaultInstance.", true);
                StringFunctions.ReplaceWord(ref line, "My.Settings.", isC ? "defaultInstance::" : "defaultInstance.", true);
                StringFunctions.ReplaceWord(ref line, "My.MySettings.", isC ? "defaultInstance::" : "defaultInstance.", true);
                StringFunctions.ReplaceUnqualifiedWord(ref line, "MySettings.", isC ? "defaultInstance::" : "defaultInstance.", true);
                StringFunctions.ReplaceUnqualifiedWord(ref line, "MySettings", "Settings", true);
            }
            else
            {
                // Indexer access on My.Settings.PropertyValues is converted into Item-style access
                // before the prefix is renamed, while the original text can still be found; each
                // search restarts one past the last hit.
                int index = -1;
                while((index = StringFunctions.IndexOfUnqualifiedWord(line, "My.Settings.PropertyValues", index + 1, false, false, false)) > -1)
                {
                    int endIndex = index + "My.Settings.PropertyValues".Length;
                    LineRewriter.ConvertArrayAccess(ref line, "My.Settings.PropertyValues", ref index, ref endIndex, 1, 1, "Item", false, false, false, false, false);
                }
                // Outside the Settings class, all qualified forms lead to
                // Properties.Settings.Default, longest first: "My.Settings.Color" becomes
                // "Properties.Settings.Default.Color".
                StringFunctions.ReplaceWord(ref line, "My.MySettingsProperty.Settings.", isC ? "Properties::Settings::Default::" : "Properties.Settings.Default.", true);
                StringFunctions.ReplaceWord(ref line, "My.Settings", isC ? "Properties::Settings::Default" : "Properties.Settings.Default", true);
                StringFunctions.ReplaceWord(ref line, "My.MySettings.@Default", isC ? "Properties::Settings::Default" : "Properties.Settings.Default", true);
                StringFunctions.ReplaceWord(ref line, "My.MySettings", isC ? "Properties::Settings::Default" : "Properties.Settings.Default", true);
                // A local variable named MySettings is left alone; only the unqualified type-style
                // name is redirected.
                if(!GlobalVars.IsLocal("MySettings"))
                {
                    StringFunctions.ReplaceWord(ref line, "MySettings.@Default", isC ? "Properties::Settings::Default" : "Properties.Settings.Default", true);
                    StringFunctions.ReplaceWord(ref line, "MySettings", isC ? "Properties::Settings::Default" : "Properties.Settings.Default", true, false, true);
                }
                // Cleans up text built from an "@Default" source that now repeats Default, for
                // example "Properties.Settings.Default.@Default.", reducing it to a single
                // Default.
                if(isC)
                {
                    if(Extensions.IndexOfOrdinal(line, "Properties::Settings::Default::@Default") > -1)
                    {
                        StringFunctions.ReplaceWord(ref line, "Properties::Settings::Default::@Default", "Properties::Settings::Default", true);
                    }
                }
                else if(Extensions.IndexOfOrdinal(line, "Properties.Settings.Default.@Default.") > -1)
                {
                    StringFunctions.ReplaceWord(ref line, "Properties.Settings.Default.@Default.", "Properties.Settings.Default.", true);
                }
                // Direct "Settings.@Default" and "MySettings.@Default" forms are mapped as well,
                // and when a root namespace is known, its qualified forms get Properties inserted
                // after the root namespace.
                if(isC)
                {
                    StringFunctions.ReplaceUnqualifiedWord(ref line, "Settings::@Default", "Properties::Settings::Default", true);
                    if(rootNamespace.Length > 0)
                    {
                        StringFunctions.ReplaceUnqualifiedWord(ref line, rootNamespace + ".Settings::@Default", rootNamespace + "::Properties::Settings::Default", true);
                    }
                    StringFunctions.ReplaceUnqualifiedWord(ref line, "MySettings::@Default", "Properties::Settings::Default", true);
                    if(rootNamespace.Length > 0)
                    {
                        StringFunctions.ReplaceUnqualifiedWord(ref line, rootNamespace + ".MySettings::@Default", rootNamespace + "::Properties::Settings::Default", true);
                    }
                }
                else
                {
                    StringFunctions.ReplaceUnqualifiedWord(ref line, "Settings.@Default", "Properties.Settings.Default", true);
                    if(rootNamespace.Length > 0)
                    {
                        StringFunctions.ReplaceUnqualifiedWord(ref line, rootNamespace + ".Settings.@Default", rootNamespace + ".Properties.Settings.Default", true);
                    }
                    StringFunctions.ReplaceUnqualifiedWord(ref line, "MySettings.@Default", "Properties.Settings.Default", true);
                    if(rootNamespace.Length > 0)
                    {
                        StringFunctions.ReplaceUnqualifiedWord(ref line, rootNamespace + ".MySettings.@Default", rootNamespace + ".Properties.Settings.Default", true);
                    }
                }
            }
        }
        if(StringFunctions.IndexOfInCode(line, "My.", 0) > -1)
        {
            if(StringFunctions.IndexOfInCode(line, "My.Application.", 0) > -1)
            {
                // CommandLineArgs goes to a property of the conversion helper class, which is
                // marked to be emitted, and every later index on it is converted to Item access,
                // restarting one past each hit.
                if(StringFunctions.IndexOfUnqualifiedWord(line, "My.Application.CommandLineArgs", 0) > -1)
                {
                    HelperDefinitions.MarkToBeUsed(HelperType.ConversionHelper);
                    string argsRef = HelperClasses.ConversionHelperClassName + ".CommandLineArgs";
                    StringFunctions.ReplaceWord(ref line, "My.Application.CommandLineArgs", argsRef, true);
                    int i = -1;
                    while((i = StringFunctions.IndexOfUnqualifiedWord(line, argsRef, i + 1, false, true, false)) > -1)
                    {
                        int startIndex = i + argsRef.Length;
                        LineRewriter.ConvertArrayAccess(ref line, argsRef, ref i, ref startIndex, 1, 1, "Item", false, false, false, false, false);
                    }
                }
                // ChangeCulture turns into an assignment whose argument list becomes the
                // CultureInfo constructor arguments: My.Application.ChangeCulture("fr-FR") becomes
                // System.Threading.Thread.CurrentThread.CurrentCulture = new
                // System.Globalization.CultureInfo("fr-FR").
                StringFunctions.ReplaceWord(ref line, "My.Application.ChangeCulture", isC ? "System::Threading::Thread::CurrentThread->CurrentCulture = new System::Globalization::CultureInfo" : "System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo", true);
                StringFunctions.ReplaceWord(ref line, "My.Application.ChangeUICulture", isC ? "System::Threading::Thread::CurrentThread->CurrentUICulture = new System::Globalization::CultureInfo" : "System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo", true);
                StringFunctions.ReplaceWord(ref line, "My.Application.Culture", isC ? "System::Threading::Thread::CurrentThread->CurrentCulture" : "System.Threading.Thread.CurrentThread.CurrentCulture", true);
                StringFunctions.ReplaceWord(ref line, "My.Application.Deployment", isC ? "System::Deployment::Application::ApplicationDeployment->CurrentDeployment" : "System.Deployment.Application.ApplicationDeployment.CurrentDeployment", true);
                StringFunctions.ReplaceWord(ref line, "My.Application.DoEvents", isC ? "System::Windows::Forms::Application::DoEvents" : "System.Windows.Forms.Application.DoEvents", true);
                StringFunctions.ReplaceWord(ref line, "My.Application.Info.StackTrace", isC ? "System::Environment::StackTrace" : "System.Environment.StackTrace", true);
                StringFunctions.ReplaceWord(ref line, "My.Application.Info.WorkingSet", isC ? "System::Environment::WorkingSet" : "System.Environment.WorkingSet", true);
                StringFunctions.ReplaceWord(ref line, "My.Application.IsNetworkDeployed", isC ? "System::Deployment::Application::ApplicationDeployment::IsNetworkDeployed" : "System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed", true);
                StringFunctions.ReplaceWord(ref line, "My.Application.OpenForms", isC ? "System::Windows::Forms::Application::OpenForms" : "System.Windows.Forms.Application.OpenForms", true);
                StringFunctions.ReplaceWord(ref line, "My.Application.UICulture", isC ? "System::Threading::Thread::CurrentThread->CurrentUICulture" : "System.Threading.Thread.CurrentThread.CurrentUICulture", true);
                // Any My.Application member without a direct mapping needs a generated
                // MyApplication helper, the partial form when a My.MyApplication type already
                // exists. It is requested only when the generic-parameter flag is set or no My
                // application is defined, and the prefix is renamed either way.
                if(StringFunctions.IndexOfInCode(line, "My.Application.", 0) > -1)
                {
                    if(PreprocessDirectiveStack.useGenericTypeParametersInConversion || !myApplicationDefined)
                    {
                        if(TypeMembers.TypeExists("My.MyApplication"))
                        {
                            HelperDefinitions.MarkToBeUsed(HelperType.MyApplicationPartial);
                        }
                        else
                        {
                            HelperDefinitions.MarkToBeUsed(HelperType.MyApplication);
                        }
                    }
                }
                StringFunctions.ReplaceWord(ref line, "My.Application.", isC ? "My::MyApplication::Application::" : "My.MyApplication.Application.", true);
            }
            if(StringFunctions.IndexOfInCode(line, "My.Resources.", 0) > -1)
            {
                // "My.Resources.Resources." is collapsed first, then each resource name known to
                // CodeDetailsPass gets the Properties.Resources qualifier, and any remaining
                // "My.Resources." becomes just "Properties.". For example, a known Logo gives
                // "Properties.Resources.Logo".
                StringFunctions.ReplaceWord(ref line, "My.Resources.Resources.", isC ? "Properties::Resources::" : "Properties.Resources.", true);
                foreach(string resourceName in CodeDetailsPass.ResourceMembers)
                {
                    StringFunctions.ReplaceWord(ref line, "My.Resources." + resourceName, isC ? "Properties::Resources::" + resourceName : "Properties.Resources." + resourceName, true);
                }
                StringFunctions.ReplaceWord(ref line, "My.Resources.", isC ? "Properties::" : "Properties.", true);
            }
            if(StringFunctions.IndexOfInCode(line, "My.Computer.", 0) > -1)
            {
                // The Clipboard class depends on whether WPF is referenced.
                if(FrameworkTypeInfo.IsWpfReferenced)
                {
                    StringFunctions.ReplaceWord(ref line, "My.Computer.Clipboard.", isC ? "System::Windows::Clipboard::" : "System.Windows.Clipboard.", true);
                }
                else
                {
                    StringFunctions.ReplaceWord(ref line, "My.Computer.Clipboard.", isC ? "System::Windows::Forms::Clipboard::" : "System.Windows.Forms.Clipboard.", true);
                }
                // The Clock and FileSystem mappings use the same dotted text for both targets,
                // unlike the entries around them.
                StringFunctions.ReplaceWord(ref line, "My.Computer.Clock.LocalTime", "System.DateTime.Now", true);
                StringFunctions.ReplaceWord(ref line, "My.Computer.Clock.GmtTime", "System.DateTime.UtcNow", true);
                StringFunctions.ReplaceWord(ref line, "My.Computer.Clock.TickCount", isC ? "System::Environment::TickCount" : "System.Environment.TickCount", true);
                StringFunctions.ReplaceWord(ref line, "My.Computer.Info.OSPlatform", isC ? "System::Environment::OSVersion::Platform->ToString()" : "System.Environment.OSVersion.Platform.ToString()", true);
                StringFunctions.ReplaceWord(ref line, "My.Computer.Info.OSVersion", isC ? "System::Environment::OSVersion::Version->ToString()" : "System.Environment.OSVersion.Version.ToString()", true);
                StringFunctions.ReplaceWord(ref line, "My.Computer.Name", isC ? "System::Environment::MachineName" : "System.Environment.MachineName", true);
                StringFunctions.ReplaceWord(ref line, "My.Computer.Ports.OpenSerialPort", isC ? "new System::IO::Ports::SerialPort" : "new System.IO.Ports.SerialPort", true);
                StringFunctions.ReplaceWord(ref line, "My.Computer.Registry.", isC ? "Microsoft::Win32::Registry::" : "Microsoft.Win32.Registry.", true);
                StringFunctions.ReplaceWord(ref line, "My.Computer.Screen", isC ? "System::Windows::Forms::Screen::PrimaryScreen" : "System.Windows.Forms.Screen.PrimaryScreen", true);
                StringFunctions.ReplaceWord(ref line, "My.Computer.FileSystem.SpecialDirectories", "Microsoft.VisualBasic.FileIO.SpecialDirectories", true);
                StringFunctions.ReplaceWord(ref line, "My.Computer.FileSystem.", "Microsoft.VisualBasic.FileIO.FileSystem.", true);
                // PlaySystemSound with a single argument becomes a Play call on the matching
                // SystemSounds member, keeping any text after the call. For example,
                // "My.Computer.Audio.PlaySystemSound(System.Media.SystemSounds.Beep)" becomes
                // "System.Media.SystemSounds.Beep.Play()".
                if(Extensions.StartsWithOrdinal(line.TrimStart(), "My.Computer.Audio.PlaySystemSound("))
                {
                    int openParen = line.IndexOf('(');
                    int closeParen = BracketHelper.FindMatchingClose(line, openParen, BracketType.Round);
                    if(closeParen > -1)
                    {
                        string argument = BracketHelper.GetBracketContents(line, openParen, closeParen).Trim();
                        if(argument.Length > 0 && StringFunctions.SplitOutsideBrackets(argument, ',', false).Length == 1)
                        {
                            string remainder;
                            if(closeParen == line.Length - 1)
                            {
                                remainder = "";
                            }
                            else
                            {
                                remainder = line.Substring(closeParen + 1);
                            }
                            string soundName = IdentifierHelper.GetTrailingIdentifier(argument);
                            line = StringFunctions.GetLeadingWhitespace(line) + "System.Media.SystemSounds." + soundName + ".Play()" + remainder;
                        }
                    }
                }
                // Any My.Computer member still left after the direct mappings needs the generated
                // MyComputer helper.
                if(StringFunctions.IndexOfInCode(line, "My.Computer.", 0) > -1)
                {
                    HelperDefinitions.MarkToBeUsed(HelperType.MyComputer);
                }
            }
            if(StringFunctions.IndexOfInCode(line, "My.User.", 0) > -1)
            {
                StringFunctions.ReplaceWord(ref line, "My.User.CurrentPrincipal", isC ? "System::Threading::Thread::CurrentPrincipal" : "System.Threading.Thread.CurrentPrincipal", true);
                StringFunctions.ReplaceWord(ref line, "My.User.IsAuthenticated", isC ? "System::Threading::Thread::CurrentPrincipal->Identity->IsAuthenticated" : "System.Threading.Thread.CurrentPrincipal.Identity.IsAuthenticated", true);
                StringFunctions.ReplaceWord(ref line, "My.User.IsInRole", isC ? "System::Threading::Thread::CurrentPrincipal->IsInRole" : "System.Threading.Thread.CurrentPrincipal.IsInRole", true);
                StringFunctions.ReplaceWord(ref line, "My.User.Name", isC ? "System::Threading::Thread::CurrentPrincipal->Identity->Name" : "System.Threading.Thread.CurrentPrincipal.Identity.Name", true);
            }
            // These two run for any line containing "My.", independent of the blocks above.
            StringFunctions.ReplaceWord(ref line, "My.Request", isC ? "System::Web::HttpContext::Current.Request" : "System.Web.HttpContext.Current.Request", true);
            StringFunctions.ReplaceWord(ref line, "My.Response", isC ? "System::Web::HttpContext::Current.Response" : "System.Web.HttpContext.Current.Response", true);
            // My.Forms and My.WebServices have no mapping; the text is left as is and only a
            // conversion note is logged.
            if(StringFunctions.IndexOfUnqualifiedWord(line, "My.Forms", 0) > -1)
            {
                StatusList.AddAStatusMessage(ConversionNote.ReferenceToVBMyForms);
            }
            if(StringFunctions.IndexOfUnqualifiedWord(line, "My.WebServices", 0) > -1)
            {
                StatusList.AddAStatusMessage(ConversionNote.ReferenceToVBMyWebServices);
            }
        }
    }
}
/// <summary>
/// Handles a Namespace My line. If the next code line declares Class Settings, the namespace is
/// renamed to Properties. If the next code line mentions MySettingsProperty and an End Namespace is
/// found, the whole block goes out commented, with ".@" turned into ".", each source line is set to
/// "ignore", lineIndex moves to the End Namespace so the caller continues after it, and
/// blockSkipped reports this. A namespace name containing My.Resources is renamed to Properties.
/// </summary>
internal static void ConvertMyNamespace(ref string line, ref string namespaceName, List<string> lines, ref int lineIndex, StringBuilder output, out bool blockSkipped)
{
    blockSkipped = false;
    if(namespaceName == "My")
    {
        int i = GlobalMembers.GetNextCodeLineIndex(lines, lineIndex + 1);
        if(StringFunctions.IndexOfInCode(lines[i], "Class Settings", 0) > -1)
        {
            // Both the tracked namespace name and the emitted line are renamed, so later
            // Properties-based references line up with this namespace.
            StringFunctions.ReplaceWord(ref namespaceName, "My", "Properties", false);
            StringFunctions.ReplaceWord(ref line, "My", "Properties", false);
            return;
        }
        int endIndex;
        if(StringFunctions.IndexOfInCode(lines[i], "MySettingsProperty", 0) > -1 && CSharpMethods.FindLine(lines, "End Namespace", DimConversionTypes.Global, lineIndex, true, false, out endIndex, ""))
        {
            StatusList.AddAStatusMessage(output, ConversionNote.BlockWasOnlyRequiredToSupportMySettings);
            for(int j = lineIndex;j <= endIndex;j++)
            {
                string blockLine = lines[j].Replace(".@", ".");
                lines[j] = "ignore";
                output.Append(StringFunctions.NewLine + GlobalMembers.CommentOut(blockLine));
            }
            blockSkipped = true;
            lineIndex = endIndex;
            return; //We don't want to output this.
        }
    }
    else if(StringFunctions.IndexOfInCode(namespaceName, "My.Resources", 0) > -1)
    {
        StringFunctions.ReplaceWord(ref namespaceName, "My.Resources", "Properties", false);
        StringFunctions.ReplaceWord(ref line, "My.Resources", "Properties", false);
    }
}
/// <summary>
/// Comments out an entire module through its End Module line and returns true so the caller drops
/// it. The header line is rebuilt from StatusList.ORIGINAL_LINE_Text with one indent level removed
/// when indented, and the module tracking state is reset so following lines are not treated as
/// module members. Returns false and changes nothing if End Module is not found.
/// </summary>
internal static bool ConvertMySettingsModule(ref string line, List<string> lines, int lineIndex, bool indented, ref bool inModule, ref bool isStandardModule, ref string moduleName)
{
    int endIndex;
    if(CSharpMethods.FindLine(lines, "End Module", DimConversionTypes.Global, lineIndex, true, false, out endIndex, ""))
    {
        StatusList.AddAStatusMessage(ConversionNote.BlockWasOnlyRequiredToSupportMySettings);
        line = StatusList.ORIGINAL_LINE_Text;
        if(indented)
        {
            StringFunctions.ReplaceWord(ref line, SharedHelpers.Indent, "", false);
        }
        line = GlobalMembers.CommentOut(line);
        // The lines are commented out in place rather than set to "ignore", so they still reach
        // the output as comments when the caller gets to them.
        for(int j = lineIndex;j <= endIndex;j++)
        {
            string blockLine = lines[j];
            blockLine = blockLine.Replace(".@", ".");
            blockLine = GlobalMembers.CommentOut(blockLine);
            lines[j] = blockLine;
        }
        inModule = false;
        isStandardModule = false;
        if(moduleName.Length > 0)
        {
            moduleName = "";
        }
        return true; //We don't want to output this at all because C# doesn't have this type of module (a standard module that remains even if you remove some things from it).
    }
    return false;
}
/// <summary>
/// Clears four collections and one counter on the state in a single call; callers must not expect
/// any of them to survive a block reset.
/// </summary>
internal static void ClearBlockState(ConversionState state)
{
    state.Copyright_LorriVik_g2065.Clear();
    state._g2068.Clear();
    state._g2092 = 0;
    state._g2064.Clear();
    state._g2066.Clear();
}
/// <summary>
/// Tightens the spacing around parentheses so that later pattern matches see one layout. Blanks
/// next to commas inside brackets are removed only when the line has a comma, for example "a(, )"
/// becomes "a(,)". A space before '(' is then dropped, and "=(" and "As(" get their space back
/// because that step glued them. RemoveZeroLowerBounds always runs, even on lines without '('.
/// </summary>
internal static void NormalizeParenthesisSpacing(ref string line)
{
    if(line.IndexOf('(') > -1)
    {
        if(line.IndexOf(',') > -1)
        {
            StringFunctions.ReplaceWord(ref line, "(, ", "(,", true, true, true);
            StringFunctions.ReplaceWord(ref line, "( ,", "(,", true, true, true);
            StringFunctions.ReplaceWord(ref line, ", )", ",)", true, true, true);
            StringFunctions.ReplaceWord(ref line, " ,)", ",)", true, true, true);
            StringFunctions.ReplaceWord(ref line, ", ,", ",,", true, true, true);
        }
        StringFunctions.ReplaceWord(ref line, " (", "(", true, true, true);
        // Restores the space after '=' that the previous replacement removed: "x = (a)" becomes "x
        // =(a)" and then "x = (a)" again.
        StringFunctions.ReplaceWord(ref line, "=(", "= (", true, true, true);
        StringFunctions.ReplaceWord(ref line, "As(", "As (", true, false, true);
    }
    RemoveZeroLowerBounds(ref line);
}
/// <summary>
/// Drops VB zero lower bounds from array dimensions, including the integer-suffixed 0I form: "Dim
/// a(0 To 5)" becomes "Dim a(5)" and "0 To(n)" becomes "(n)". The line is skipped unless it has a
/// '0' and some two-letter word, the length of To.
/// </summary>
internal static void RemoveZeroLowerBounds(ref string line)
{
    if(line.IndexOf('0') > -1)
    {
        if(!StringFunctions.HasWordOfLength(line, "To".Length))
        {
            return;
        }
        StringFunctions.ReplaceWord(ref line, "0 To ", "", true);
        StringFunctions.ReplaceWord(ref line, "0 To(", "(", true);
        StringFunctions.ReplaceWord(ref line, "0I To ", "", true);
        StringFunctions.ReplaceWord(ref line, "0I To(", "(", true);
    }
}
/// <summary>
/// Converts VB's doubled quote inside string literals into a backslash-escaped quote, scanning
/// pairs from the end of the line toward the start.
/// </summary>
internal static void EscapeDoubledQuotes(ref string line)
{
    int x = line.Length - 1;
    while((x = Extensions.LastIndexOfOrdinal(line, "\"\"", x)) > 0)
    {
        // A pair directly between single quotes, as in '""', is converted as well, even when
        // IsInsideQuotes would not count it.
        bool isCharLiteral = x + 2 < line.Length && line[x - 1] == '\'' && line[x + 2] == '\'';
        if(isCharLiteral || StringFunctions.IsInsideQuotes(line, x))
        {
            StringFunctions.ReplaceAt(ref line, x, 2, "\\\"");
        }
    }
}
/// <summary>
/// When the declared name ends in a VB type character, adds an explicit "As T" clause and
/// recomputes the three indexes for the caller. The type character stays on the name here. For
/// example, "Dim n% = 5" with type T becomes "Dim n% As T = 5". Returns false and leaves everything
/// unchanged when the name has no type character.
/// </summary>
internal static bool ExpandTypeCharacter(ref string line, ref string typeName, out int equalsIndex, ref int asIndex, ref int typeIndex)
{
    equalsIndex = line.IndexOf('=');
    string declaredName;
    if(equalsIndex > -1)
    {
        // The name is the last identifier before '=' when there is an initializer, or else the
        // last identifier on the line.
        declaredName = StringFunctions.LastIdentifier(line.Substring(0, equalsIndex));
    }
    else
    {
        declaredName = StringFunctions.LastIdentifier(line);
    }
    string result;
    if(cGeneral2.TryGetTypeFromTypeCharacter(declaredName, out result))
    {
        typeName = result;
        if(equalsIndex > -1)
        {
            // With no space before '=', an extra leading space is added: "n%=5" becomes "n% As T
            // =5".
            if(line[equalsIndex - 1] == ' ')
            {
                line = line.Insert(equalsIndex, Keywords.As + " " + typeName + " ");
            }
            else
            {
                line = line.Insert(equalsIndex, " " + Keywords.As + " " + typeName + " ");
            }
            // The inserted text shifts '=', so its index is found again rather than adjusted.
            equalsIndex = line.IndexOf('=');
        }
        else
        {
            line = line + " " + Keywords.As + " " + typeName;
        }
        asIndex = StringFunctions.IndexOfInCode(line, " " + Keywords.As + " ", 0);
        if(asIndex > 0)
        {
            // asIndex points at the space before As, so the type starts two characters plus the
            // length of As later: the space, A, s, the space, then T.
            typeIndex = asIndex + 2 + Keywords.As.Length;
        }
        return true;
    }
    return false;
}
/// <summary>
/// Drops a trailing Then from an If header: "If x &gt; 1 Then" becomes "If x &gt; 1", and
/// "If(x)Then" becomes "If(x)".
/// </summary>
internal static void RemoveTrailingKeyword(ref string line)
{
    if(StringFunctions.EndsWithWord(line, " " + Keywords.Then))
    {
        StringFunctions.ReplaceWord(ref line, " " + Keywords.Then, "", false);
    }
    else if(StringFunctions.EndsWithWord(line, ")" + Keywords.Then))
    {
        StringFunctions.ReplaceWord(ref line, ")" + Keywords.Then, ")", false);
    }
}
/// <summary>
/// Removes "= True" comparisons, and the string form = "TRUE", in every spacing. The forms with
/// more spaces are tried first so their spaces go too: "If flag = True" becomes "If flag".
/// </summary>
internal static void RemoveEqualsTrue(ref string line)
{
    if(line.IndexOf('=') == -1)
    {
        return;
    }
    StringFunctions.ReplaceWord(ref line, " = True", "", true);
    StringFunctions.ReplaceWord(ref line, "= True", "", true);
    StringFunctions.ReplaceWord(ref line, " =True", "", true);
    StringFunctions.ReplaceWord(ref line, "=True", "", true);
    StringFunctions.ReplaceWord(ref line, " = \"TRUE\"", "", true);
    StringFunctions.ReplaceWord(ref line, "= \"TRUE\"", "", true);
    StringFunctions.ReplaceWord(ref line, " =\"TRUE\"", "", true);
    StringFunctions.ReplaceWord(ref line, "=\"TRUE\"", "", true);
}
/// <summary>
/// Turns "operand &lt;&gt; True", and the string form &lt;&gt; "TRUE", into a negation "! operand",
/// where operand is the qualified identifier just before the operator. When no identifier precedes
/// the operator, for example after ')', that occurrence is left as is and the search moves past it.
/// For example, "If obj.Done &lt;&gt; True" becomes "If ! obj.Done".
/// </summary>
internal static void ConvertNotEqualsTrue(ref string line)
{
    if(line.IndexOf('<') == -1)
    {
        return;
    }
    // The spacing is normalized first so that a single pattern finds every occurrence.
    StringFunctions.ReplaceWord(ref line, "<>True", "<> True", true);
    int i = -1;
    while((i = StringFunctions.IndexOfInCode(line, "<> True", i + 1)) > -1)
    {
        string operand = IdentifierHelper.GetTrailingQualifiedIdentifier(line.Substring(0, i));
        if(operand.Length > 0)
        {
            // The operand is located by searching back from the operator; the operator is removed
            // before "! " is inserted, which is safe because the operand lies before it and its
            // index does not shift.
            int operandIndex = Extensions.LastIndexOfOrdinal(line, operand, i);
            line = line.Remove(i, "<> True".Length);
            line = line.Insert(operandIndex, "! ");
        }
    }
    StringFunctions.ReplaceWord(ref line, "<>\"TRUE\"", "<> \"TRUE\"", true);
    i = -1;
    while((i = StringFunctions.IndexOfInCode(line, "<> \"TRUE\"", i + 1)) > -1)
    {
        string operand = IdentifierHelper.GetTrailingQualifiedIdentifier(line.Substring(0, i));
        if(operand.Length > 0)
        {
            int operandIndex = Extensions.LastIndexOfOrdinal(line, operand, i);
            line = line.Remove(i, "<> \"TRUE\"".Length);
            line = line.Insert(operandIndex, "! ");
        }
    }
    // Removing an operator at the end leaves a trailing space, which is trimmed.
    line = line.TrimEnd();
}
/// <summary>
/// Same approach as ConvertNotEqualsTrue for "= False" and the string form = "FALSE": "If done =
/// False" becomes "If ! done".
/// </summary>
internal static void ConvertEqualsFalse(ref string line)
{
    if(line.IndexOf('=') == -1)
    {
        return;
    }
    StringFunctions.ReplaceWord(ref line, "=False", "= False", true);
    int i = -1;
    while((i = StringFunctions.IndexOfInCode(line, "= False", i + 1)) > -1)
    {
        string operand = IdentifierHelper.GetTrailingQualifiedIdentifier(line.Substring(0, i));
        if(operand.Length > 0)
        {
            int operandIndex = Extensions.LastIndexOfOrdinal(line, operand, i);
            line = line.Remove(i, "= False".Length);
            line = line.Insert(operandIndex, "! ");
        }
    }
    StringFunctions.ReplaceWord(ref line, "=\"FALSE\"", "= \"FALSE\"", true);
    i = -1;
    while((i = StringFunctions.IndexOfInCode(line, "= \"FALSE\"", i + 1)) > -1)
    {
        string operand = IdentifierHelper.GetTrailingQualifiedIdentifier(line.Substring(0, i));
        if(operand.Length > 0)
        {
            int operandIndex = Extensions.LastIndexOfOrdinal(line, operand, i);
            line = line.Remove(i, "= \"FALSE\"".Length);
            line = line.Insert(operandIndex, "! ");
        }
    }
    line = line.TrimEnd();
}
/// <summary>
/// Removes "= Nothing" in any spacing, for example "Dim x As Object = Nothing" becomes "Dim x As
/// Object".
/// </summary>
internal static void RemoveEqualsNothing(ref string line)
{
    if(line.IndexOf('=') == -1)
    {
        return;
    }
    StringFunctions.ReplaceWord(ref line, " = Nothing", "", true);
    StringFunctions.ReplaceWord(ref line, "= Nothing", "", true);
    StringFunctions.ReplaceWord(ref line, " =Nothing", "", true);
    StringFunctions.ReplaceWord(ref line, "=Nothing", "", true);
}
/// <summary>
/// Applies every keywordReplacements pair as an unqualified word replacement, removes the Overloads
/// modifier, and puts single spaces around '=' before New. The spacing step runs only when the line
/// has '=' and a word as long as New.
/// </summary>
internal static void ReplaceVbKeywords(ref string line)
{
    foreach(string keyword in keywordReplacements.Keys)
    {
        StringFunctions.ReplaceUnqualifiedWordChecked(ref line, keyword, keywordReplacements[keyword], true, false);
    }
    StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.Overloads + " ", "", false);
    if(line.IndexOf('=') > -1 && StringFunctions.HasWordOfLength(line, Keywords.New.Length))
    {
        StringFunctions.ReplaceWord(ref line, " =" + Keywords.New + " ", " = " + Keywords.New + " ", true, false, true);
        StringFunctions.ReplaceWord(ref line, "=" + Keywords.New + " ", " = " + Keywords.New + " ", true, false, true);
    }
}
/// <summary>
/// The reverse of ReplaceVbKeywords: each target spelling goes back to its VB keyword, for example
/// this becomes Me.
/// </summary>
internal static void RestoreVbKeywords(ref string line)
{
    foreach(KeyValuePair<string, string> pair in keywordReplacements)
    {
        StringFunctions.ReplaceUnqualifiedWord(ref line, pair.Value, pair.Key, true, false, true);
    }
}
/// <summary>
/// Converts the comma-separated arguments between the brackets at openIndex and closeIndex to int
/// where needed. Arguments already integral are kept; the others go through
/// ConversionTarget.TryCoerceToIntegral. The line is rewritten only when at least one argument was
/// coerced, and closeIndex is then found again so that it still marks the closing bracket for the
/// caller.
/// </summary>
internal static void ConvertIndexesToInt(ref string line, int openIndex, ref int closeIndex)
{
    string arguments = BracketHelper.GetBracketContents(line, openIndex, closeIndex).Trim();
    if(arguments.Length == 0)
    {
        return;
    }
    bool foundInt32 = false;
    string result = "";
    string[] argumentList = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
    foreach(string s in argumentList)
    {
        string t = s.Trim();
        if(result.Length > 0)
        {
            result += ", ";
        }
        if(TypeInference.IsIntegralExpression(t))
        {
            result += t;
            continue;
        }
        if(ConversionTarget.TryCoerceToIntegral(ref t, "int", PrimitiveType.Int, false, false, false))
        {
            foundInt32 = true;
        }
        result += t;
    }
    if(foundInt32)
    {
        // The length closeIndex - openIndex - 1 covers exactly the contents between the brackets.
        // The rejoined text uses ", " separators, so spacing changes only when the line is
        // rewritten.
        StringFunctions.ReplaceAt(ref line, openIndex + 1, closeIndex - openIndex - 1, result);
        closeIndex = BracketHelper.FindMatchingClose(line, openIndex, BracketType.Square);
    }
}
/// <summary>
/// Maps a primitive type to its System.Convert method; Date maps to ToDateTime and Float to
/// ToSingle. Returns empty for types with no entry, so callers must check for an empty result.
/// </summary>
internal static string GetConvertMethod(PrimitiveType type)
{
    string result;
    switch(type)
    {
        case PrimitiveType.Boolean:
            result = "System.Convert.ToBoolean";
            break;
        case PrimitiveType.String:
            result = "System.Convert.ToString";
            break;
        case PrimitiveType.Char:
            result = "System.Convert.ToChar";
            break;
        case PrimitiveType.Date:
            result = "System.Convert.ToDateTime";
            break;
        case PrimitiveType.Decimal:
            result = "System.Convert.ToDecimal";
            break;
        case PrimitiveType.Double:
            result = "System.Convert.ToDouble";
            break;
        case PrimitiveType.Float:
            result = "System.Convert.ToSingle";
            break;
        case PrimitiveType.Long:
            result = "System.Convert.ToInt64";
            break;
        case PrimitiveType.Int:
            result = "System.Convert.ToInt32";
            break;
        case PrimitiveType.Short:
            result = "System.Convert.ToInt16";
            break;
        case PrimitiveType.Byte:
            result = "System.Convert.ToByte";
            break;
        case PrimitiveType.SByte:
            result = "System.Convert.ToSByte";
            break;
        case PrimitiveType.UnsignedLong:
            result = "System.Convert.ToUInt64";
            break;
        case PrimitiveType.UnsignedInt:
            result = "System.Convert.ToUInt32";
            break;
        case PrimitiveType.UnsignedShort:
            result = "System.Convert.ToUInt16";
            break;
        default:
            result = "";
            break;
    }
    return result;
}
/// <summary>
/// Resolves the type name through TypeInference.GetDataType first. The numeric types use the VB
/// casting helper class's C-style methods when ConverterOptions.StrictNumericCasts is set, while
/// Boolean, String, Char, Date and Decimal always use System.Convert. Returns empty for any other
/// type.
/// </summary>
internal static string GetConvertMethod(string typeName)
{
    string result;
    switch(TypeInference.GetDataType(typeName))
    {
        case PrimitiveType.Boolean:
            result = "System.Convert.ToBoolean";
            break;
        case PrimitiveType.String:
            result = "System.Convert.ToString";
            break;
        case PrimitiveType.Char:
            result = "System.Convert.ToChar";
            break;
        case PrimitiveType.Date:
            result = "System.Convert.ToDateTime";
            break;
        case PrimitiveType.Decimal:
            result = "System.Convert.ToDecimal";
            break;
        case PrimitiveType.Double:
            if(ConverterOptions.StrictNumericCasts)
            {
                result = HelperClasses.VBCastingClassName + ".CDbl";
            }
            else
            {
                result = "System.Convert.ToDouble";
            }
            break;
        case PrimitiveType.Float:
            if(ConverterOptions.StrictNumericCasts)
            {
                result = HelperClasses.VBCastingClassName + ".CSng";
            }
            else
            {
                result = "System.Convert.ToSingle";
            }
            break;
        case PrimitiveType.Long:
            if(ConverterOptions.StrictNumericCasts)
            {
                result = HelperClasses.VBCastingClassName + ".CLng";
            }
            else
            {
                result = "System.Convert.ToInt64";
            }
            break;
        case PrimitiveType.Int:
            if(ConverterOptions.StrictNumericCasts)
            {
                result = HelperClasses.VBCastingClassName + ".CInt";
            }
            else
            {
                result = "System.Convert.ToInt32";
            }
            break;
        case PrimitiveType.Short:
            if(ConverterOptions.StrictNumericCasts)
            {
                result = HelperClasses.VBCastingClassName + ".CShort";
            }
            else
            {
                result = "System.Convert.ToInt16";
            }
            break;
        case PrimitiveType.Byte:
            if(ConverterOptions.StrictNumericCasts)
            {
                result = HelperClasses.VBCastingClassName + ".CByte";
            }
            else
            {
                result = "System.Convert.ToByte";
            }
            break;
        case PrimitiveType.SByte:
            if(ConverterOptions.StrictNumericCasts)
            {
                result = HelperClasses.VBCastingClassName + ".CSByte";
            }
            else
            {
                result = "System.Convert.ToSByte";
            }
            break;
        case PrimitiveType.UnsignedLong:
            if(ConverterOptions.StrictNumericCasts)
            {
                result = HelperClasses.VBCastingClassName + ".CULng";
            }
            else
            {
                result = "System.Convert.ToUInt64";
            }
            break;
        case PrimitiveType.UnsignedInt:
            if(ConverterOptions.StrictNumericCasts)
            {
                result = HelperClasses.VBCastingClassName + ".CUInt";
            }
            else
            {
                result = "System.Convert.ToUInt32";
            }
            break;
        case PrimitiveType.UnsignedShort:
            if(ConverterOptions.StrictNumericCasts)
            {
                result = HelperClasses.VBCastingClassName + ".CUShort";
            }
            else
            {
                result = "System.Convert.ToUInt16";
            }
            break;
        default:
            result = "";
            break;
    }
    return result;
}
/// <summary>
/// Maps a VB cast function name, matched case-sensitively, to a Parse call. Some entries use VB
/// type names (Integer, Long, Short, UInteger, ULong, UShort) and others use framework names. CStr
/// and unknown names give empty.
/// </summary>
internal static string GetParseMethod(string castName)
{
    switch(castName)
    {
        case "CBool":
            return "Boolean.Parse";
        case "CChar":
            return "Char.Parse";
        case "CDate":
            return "System.DateTime.Parse";
        case "CDec":
            return "Decimal.Parse";
        case "CDbl":
            return "Double.Parse";
        case "CSng":
            return "Single.Parse";
        case "CByte":
            return "Byte.Parse";
        case "CSByte":
            return "SByte.Parse";
        case "CInt":
            return "Integer.Parse";
        case "CLng":
            return "Long.Parse";
        case "CShort":
            return "Short.Parse";
        case "CUInt":
            return "UInteger.Parse";
        case "CULng":
            return "ULong.Parse";
        case "CUShort":
            return "UShort.Parse";
    }
    return "";
}
/// <summary>
/// Like GetParseMethod but to System.Convert methods, and CStr is included; matching is
/// case-sensitive and unknown names give empty.
/// </summary>
internal static string GetConvertMethodForCast(string castName)
{
    switch(castName)
    {
        case "CBool":
            return "System.Convert.ToBoolean";
        case "CStr":
            return "System.Convert.ToString";
        case "CChar":
            return "System.Convert.ToChar";
        case "CDate":
            return "System.Convert.ToDateTime";
        case "CDec":
            return "System.Convert.ToDecimal";
        case "CDbl":
            return "System.Convert.ToDouble";
        case "CSng":
            return "System.Convert.ToSingle";
        case "CByte":
            return "System.Convert.ToByte";
        case "CSByte":
            return "System.Convert.ToSByte";
        case "CInt":
            return "System.Convert.ToInt32";
        case "CLng":
            return "System.Convert.ToInt64";
        case "CShort":
            return "System.Convert.ToInt16";
        case "CUInt":
            return "System.Convert.ToUInt32";
        case "CULng":
            return "System.Convert.ToUInt64";
        case "CUShort":
            return "System.Convert.ToUInt16";
    }
    return "";
}
internal static string GetCastForConvertMethod(string methodName)
{
    switch(methodName)
    {
        case "ToByte":
            return "(byte)";
        case "ToInt32":
            return "(int)";
        case "ToInt64":
            return "(long)";
        case "ToSByte":
            if(App.TargetLanguage == CodeLanguage.JavaCode)
            {
                return "(byte)";
            }
            return "(sbyte)";
        case "ToInt16":
            return "(short)";
        case "ToUInt32":
            if(App.TargetLanguage == CodeLanguage.JavaCode)
            {
                return "(int)";
            }
            return "(uint)";
        case "ToUInt64":
            if(App.TargetLanguage == CodeLanguage.JavaCode)
            {
                return "(long)";
            }
            return "(ulong)";
        case "ToUInt16":
            if(App.TargetLanguage == CodeLanguage.JavaCode)
            {
                return "(short)";
            }
            return "(ushort)";
    }
    return "";
}
/// <summary>
/// Inside a With block, puts withTarget in front of each member access that starts with a bare dot,
/// and in front of each string-indexer access ["..."] that has no expression before it. For
/// example, with target "obj", ".Name = .Other" becomes "obj.Name = obj.Other". A dot directly
/// after an identifier, as in "a.b", is left alone.
/// </summary>
internal static void InsertWithTarget(ref string line, string withTarget)
{
    bool fixBeginning = false;
    if(Extensions.StartsWith(line, '.'))
    {
        // The search below only looks at dots after index 0, so a leading dot gets a temporary
        // space in front; that space also passes the preceding-character test and is removed at
        // the end.
        line = " " + line;
        fixBeginning = true;
    }
    // Tells IndexOfInCode whether the line has no quote character at all.
    bool isOutsideQuotes = line.IndexOf('"') == -1;
    int x = -1;
    while((x = StringFunctions.IndexOfInCode(line, '.', x + 1, isOutsideQuotes)) > 0)
    {
        // A dot followed by a digit is a decimal point, as in 1.5, not a member access.
        if(x + 1 < line.Length && char.IsDigit(line[x + 1]))
        {
            continue;
        }
        bool isDotInContractionStatement = false;
        if(BracketHelper.IsInsideBrackets(line, x, BracketType.Curly))
        {
            int s1 = BracketHelper.FindEnclosingOpenBracket(line, x, BracketType.Curly);
            // Dots inside an object initializer "With { ... }" belong to that initializer, so the
            // scan jumps to its closing brace.
            if(s1 > -1 && StringFunctions.EndsWithWord(line.Substring(0, s1).TrimEnd(), Keywords.With))
            {
                int s2 = BracketHelper.FindMatchingClose(line, s1, BracketType.Curly);
                if(s2 > -1)
                {
                    isDotInContractionStatement = true;
                    x = s2;
                }
            }
        }
        if(isDotInContractionStatement)
        {
            continue;
        }
        // The target is added only when the dot follows a space, an operator or an opening
        // bracket, which means it begins an expression.
        char c = line[x - 1];
        switch(c)
        {
            case ' ':
            case '!':
            case '&':
            case '(':
            case '*':
            case '+':
            case ',':
            case '-':
            case '/':
            case '<':
            case '=':
            case '>':
            case '[':
            case '^':
            case '{':
            case '|':
            case '~':
                line = line.Insert(x, withTarget);
                // The scan continues past the inserted text so the same dot is not processed
                // twice.
                x += withTarget.Length;
                break;
            default:
                break;
        }
    }
    if(line.IndexOf('[') > -1)
    {
        int s1 = -1;
        while((s1 = StringFunctions.IndexOfInCode(line, "[\"", s1 + 1)) > -1)
        {
            char t = StringFunctions.PreviousNonWhitespaceChar(line, s1 - 1);
            // A string indexer with no identifier, digit or underscore before it has no object of
            // its own, so it refers to the With target.
            if(!IdentifierHelper.IsIdentifierLetter(t) && !char.IsDigit(t) && t != '_')
            {
                line = line.Insert(s1, withTarget);
                s1 += withTarget.Length;
            }
        }
    }
    if(fixBeginning)
    {
        line = line.Substring(1);
    }
}
/// <summary>
/// Turns the round brackets at openIndex, and every directly following round-bracket group, into
/// square brackets: "a(1)(2)" becomes "a[1][2]". Each replacement swaps one character for one
/// character, so indexes stay valid. The line is unchanged if openIndex is -1 or has no matching
/// close.
/// </summary>
internal static void ConvertParenthesesToBrackets(ref string line, int openIndex)
{
    if(openIndex == -1)
    {
        return;
    }
    int i1 = BracketHelper.FindMatchingClose(line, openIndex, BracketType.Round);
    if(i1 == -1)
    {
        return;
    }
    StringFunctions.ReplaceAt(ref line, openIndex, 1, "[");
    StringFunctions.ReplaceAt(ref line, i1, 1, "]");
    while(true)
    {
        if(line.Length > i1 + 1 && StringFunctions.NextNonWhitespaceChar(line, i1 + 1) == '(')
        {
            int i2 = line.IndexOf('(', i1 + 1);
            i1 = BracketHelper.FindMatchingClose(line, i2, BracketType.Round);
            StringFunctions.ReplaceAt(ref line, i2, 1, "[");
            StringFunctions.ReplaceAt(ref line, i1, 1, "]");
        }
        else
        {
            break;
        }
    }
}
/// <summary>
/// Like the overload above, but stops after maximumCount groups; a count of 1 or less converts only
/// the first, so "a(1)(2)" becomes "a[1](2)".
/// </summary>
internal static void ConvertParenthesesToBrackets(ref string line, int openIndex, int maximumCount)
{
    if(openIndex == -1)
    {
        return;
    }
    int i1 = BracketHelper.FindMatchingClose(line, openIndex, BracketType.Round);
    StringFunctions.ReplaceAt(ref line, openIndex, 1, "[");
    StringFunctions.ReplaceAt(ref line, i1, 1, "]");
    int i = 1;
    if(maximumCount > 1)
    {
        while(true)
        {
            if(line.Length > i1 + 1 && StringFunctions.NextNonWhitespaceChar(line, i1 + 1) == '(')
            {
                int i2 = line.IndexOf('(', i1 + 1);
                i1 = BracketHelper.FindMatchingClose(line, i2, BracketType.Round);
                StringFunctions.ReplaceAt(ref line, i2, 1, "[");
                StringFunctions.ReplaceAt(ref line, i1, 1, "]");
                i++;
            }
            else
            {
                break;
            }
            if(i == maximumCount)
            {
                break;
            }
        }
    }
}
/// <summary>
/// Decides whether the name at nameIndex needs "()" after it, skipping any generic argument list,
/// and sets added. "()" is appended when the name or its generic list ends the line, or inserted
/// after them when something other than '(' follows. When '(' follows, "()" goes in front of it
/// only with checkArgument set, isIndexer clear and a single integral or string argument. Insertion
/// inside the line also needs allowInsert, so added can be true with the line unchanged.
/// </summary>
internal static void AddEmptyParentheses(ref string line, out bool added, string name, int nameIndex, bool checkArgument, bool allowInsert, bool isIndexer)
{
    added = false;
    int i = -1;
    int i1 = nameIndex + name.Length;
    if(i1 == line.Length)
    {
        added = true;
        i = line.Length;
    }
    else
    {
        char c = StringFunctions.NextNonWhitespaceChar(line, i1);
        char c2 = '\0';
        int i2 = -1;
        if(c == '<')
        {
            int i3 = line.IndexOf('<', i1);
            int i4 = BracketHelper.FindGenericClose(line, i3);
            if(i4 == -1)
            {
                // With no matching generic close, the '<' is not treated as a type argument list,
                // and "()" goes directly after the name if insertion is allowed.
                if(allowInsert)
                {
                    added = true;
                    i = i1;
                }
                else
                {
                    return;
                }
            }
            else if(i4 == line.Length - 1)
            {
                added = true;
                i = line.Length;
            }
            else
            {
                c2 = StringFunctions.NextNonWhitespaceChar(line, i4 + 1);
                i2 = line.IndexOf(c2, i4 + 1);
            }
        }
        else if(c == '(')
        {
            // A VB "(Of ...)" directly after the name is a generic argument list, so the decision
            // moves to the character after its ')'.
            if(StringFunctions.StartsWithWord(line.Substring(i1).TrimStart(), "(Of "))
            {
                int i3 = line.IndexOf('(', i1);
                int i4 = BracketHelper.FindMatchingClose(line, i3, BracketType.Round);
                if(i4 == -1)
                {
                    return;
                }
                if(i4 == line.Length - 1)
                {
                    added = true;
                    i = line.Length;
                }
                else
                {
                    c2 = StringFunctions.NextNonWhitespaceChar(line, i4 + 1);
                    i2 = line.IndexOf(c2, i4 + 1);
                }
            }
            else
            {
                c2 = c;
                i2 = line.IndexOf(c, i1);
            }
        }
        else
        {
            // Any other following character, such as '.', ' ' or ',', means the name has no
            // argument list of its own.
            added = true;
            i = i1;
        }
        if(c2 == '(')
        {
            // For example, with name Items and text "Items(0)", a single integral argument makes
            // "Items()(0)", so the argument becomes an index on the result of the call.
            if(checkArgument && !isIndexer && i2 + 1 < line.Length && StringFunctions.NextNonWhitespaceChar(line, i2 + 1) != ')')
            {
                string s1 = BracketHelper.GetBracketContents(line, i2, BracketType.Round).Trim();
                if(s1.Length > 0)
                {
                    string[] arguments = StringFunctions.SplitOutsideBrackets(s1, ',', false);
                    if(arguments.Length == 1)
                    {
                        PrimitiveType argumentType = TypeInference.GetExpressionDataType(arguments[0].Trim());
                        if(TypeInference.IsIntegralType(argumentType) || argumentType == PrimitiveType.String)
                        {
                            added = true;
                            i = i2;
                        }
                    }
                }
                else
                {
                    // An argument list holding only blanks needs nothing, so the method stops
                    // without setting added.
                    return;
                }
            }
        }
        else if(!added)
        {
            // Reached after a generic argument list that is followed by something other than '(':
            // "()" goes at that next character, so "Foo(Of T).Bar" becomes "Foo(Of T)().Bar".
            added = true;
            i = i2;
        }
    }
    if(added)
    {
        if(i == line.Length)
        {
            line = line + "()";
        }
        else
        {
            if(allowInsert)
            {
                line = line.Insert(i, "()");
            }
        }
    }
}
/// <summary>
/// Flags a name clash between members by comparing names with ordinal equality. When member._g582
/// is 0, it sets member._g1717 on finding another entry with that name whose _g582 is positive,
/// unless member._g1717 is already set. Otherwise it sets _g1717 on the first entry with that name
/// whose _g582 is 0. If the member is itself in the list, it never matches itself: in the first
/// case its own _g582 of 0 is skipped, in the second its non-zero _g582 fails the test.
/// </summary>
internal static void MarkOverloadedMember(List<VariableDefinition> members, VariableDefinition member)
{
    foreach(VariableDefinition other in members)
    {
        if(member._g582 == 0)
        {
            if(member._g1717 || other._g582 <= 0)
            {
                continue;
            }
            if(other.Name == member.Name)
            {
                member._g1717 = true;
                break;
            }
        }
        else
        {
            if(other._g582 == 0 && other.Name == member.Name)
            {
                other._g1717 = true;
                break;
            }
        }
    }
}
/// <summary>
/// Converts VB's assignment to the function name into target form. When the next code line ends the
/// method or Get, or exits it, "Name = value" becomes a return statement, and an exit line after it
/// is set to "ignore". Remaining uses of the name are renamed to returnVariable when one is given.
/// For example, "Foo = 5" followed by "End Function" becomes "Return 5".
/// </summary>
internal static void ConvertFunctionNameAssignment(List<string> lines, ref string line, int lineIndex, string functionName, string returnVariable, bool inMethodLocal)
{
    if(C_Sharp_Keywords.IsVisualBasicLinqKeyword(functionName))
    {
        // When the function's name is also a VB LINQ keyword, a line containing From or Aggregate
        // uses the name as query syntax, so it is left alone.
        if(StringFunctions.IndexOfUnqualifiedWordChecked(line, Keywords.From, 0, false) > -1 || StringFunctions.IndexOfUnqualifiedWordChecked(line, Keywords.Aggregate, 0, false) > -1)
        {
            return;
        }
    }
    int nameIndex = StringFunctions.IndexOfUnqualifiedWordChecked(line, functionName, 0, false);
    if(nameIndex > -1)
    {
        if(line.IndexOf('=') > -1)
        {
            int nextLevelUp = GlobalMembers.GetNextNonDirectiveIndex(lines, lineIndex + 1);
            // With no later code line there is no method end to check, so the name is simply
            // renamed.
            if(nextLevelUp == -1)
            {
                StringFunctions.ReplaceUnqualifiedWord(ref line, functionName, returnVariable, true);
                return;
            }
            // A name right after New is a constructor call for a type of the same name, not an
            // assignment to the result.
            if(nameIndex > 0 && StringFunctions.EqualsIgnoreCase(IdentifierHelper.GetTrailingIdentifier(line.Substring(0, nameIndex)), Keywords.New))
            {
                return;
            }
            string s2 = lines[nextLevelUp].Trim();
            if(CSharpMethods.IsMethodEnd(s2, inMethodLocal) || StringFunctions.StartsWithWord(s2, Keywords.EndGet))
            {
                TryConvertToReturn(ref line, functionName);
            }
            else if(StringFunctions.StartsWithWord(s2, Keywords.ExitFunction) || StringFunctions.StartsWithWord(s2, Keywords.ExitProperty) || StringFunctions.StartsWithWord(s2, Keywords.Return + " " + functionName))
            {
                if(TryConvertToReturn(ref line, functionName))
                {
                    // The new return statement already leaves the method, so the following Exit
                    // line, or a "Return Name", would be redundant.
                    lines[nextLevelUp] = "ignore";
                }
            }
        }
        if(returnVariable.Length > 0)
        {
            // Uses that are still present, including a right-hand side such as "Foo + 1" left
            // after a return conversion, now refer to the return variable.
            StringFunctions.ReplaceUnqualifiedWord(ref line, functionName, returnVariable, true);
            if(line.IndexOf('(') > -1)
            {
                string s2 = line.Substring(0, nameIndex).Trim();
                // A name followed by '(' is changed back to the function name, because that use is
                // a call such as recursion; ReDim lines keep the renamed form because they resize
                // the return variable.
                if(!StringFunctions.EqualsIgnoreCase(s2, "ReDim") && !StringFunctions.EqualsIgnoreCase(s2, "ReDim Preserve"))
                {
                    StringFunctions.ReplaceWord(ref line, returnVariable + "(", functionName + "(", true);
                }
            }
        }
    }
}
/// <summary>
/// Makes sure '=' has spaces around it, then replaces "Name = " with the return keyword when the
/// trimmed line starts with the assignment. Returns true only when the conversion happened.
/// </summary>
private static bool TryConvertToReturn(ref string line, string functionName)
{
    if(line.IndexOf('=') > -1)
    {
        GlobalMembers.AddSpacesAroundAssignment(ref line, functionName);
        if(Extensions.StartsWithOrdinal(line.TrimStart(), functionName + " ="))
        {
            line = line.Replace(functionName + " = ", Keywords.Return + " ");
            return true;
        }
    }
    return false;
}
/// <summary>
/// Removes an empty argument list after the name, with blanks allowed inside: "x.Count()" with name
/// Count becomes "x.Count". Non-empty argument lists are kept.
/// </summary>
internal static void RemoveEmptyParentheses(ref string line, string name, int nameIndex)
{
    int nextChar = nameIndex + name.Length;
    if(nextChar < line.Length && StringFunctions.NextNonWhitespaceChar(line, nextChar) == '(')
    {
        int i = line.IndexOf('(', nextChar);
        if(StringFunctions.NextNonWhitespaceChar(line, i + 1) == ')')
        {
            int closeIndex = line.IndexOf(')', i + 1);
            line = line.Remove(nextChar, 1 + closeIndex - nextChar);
        }
    }
}
/// <summary>
/// Same as the overload above, but also moves endIndex to just past the name, because the text
/// after it has shifted left.
/// </summary>
internal static void RemoveEmptyParentheses(ref string line, string name, int nameIndex, ref int endIndex)
{
    int nextChar = nameIndex + name.Length;
    if(nextChar < line.Length && StringFunctions.NextNonWhitespaceChar(line, nextChar) == '(')
    {
        int i = line.IndexOf('(', nextChar);
        if(StringFunctions.NextNonWhitespaceChar(line, i + 1) == ')')
        {
            int i1 = line.IndexOf(')', i + 1);
            line = line.Remove(nextChar, 1 + i1 - nextChar);
            endIndex = nextChar;
        }
    }
}
/// <summary>
/// Builds a VB declaration of a new temporary initialized to initialValue. A null literal becomes a
/// new instance for a structure type and "0" for an enum type. Outer parentheses are removed from
/// the value. useTypeDefault writes the fully qualified type; otherwise, when a type or array
/// suffix is present, the type is left off and the declaration becomes "Dim tmp = value".
/// </summary>
internal static void CreateTempDeclaration(string line, string typeName, string typeSuffix, string arraySuffix, string initialValue, bool useTypeDefault, out string declaration, out string tempName)
{
    if(initialValue == Keywords.NullLiteral)
    {
        if(CodeDetailsPass.IsStructure(typeName))
        {
            initialValue = Keywords.New + " " + typeName + typeSuffix + arraySuffix + "()";
        }
        else if(CommonConverter.IsEnumType(typeName))
        {
            initialValue = "0";
        }
    }
    // The name is read once and returned through tempName, so the caller refers to the same
    // temporary that is declared.
    tempName = SharedHelpers.NextTempVarName;
    initialValue = GlobalMembers.StripOuterParentheses(initialValue);
    if(useTypeDefault)
    {
        declaration = Keywords.Dim + " " + tempName + arraySuffix + " " + Keywords.As + " " + TypeInference.GetFullTypeName(typeName, 0) + typeSuffix + " = " + initialValue;
    }
    else
    {
        if(typeSuffix.Length > 0 || arraySuffix.Length > 0)
        {
            declaration = Keywords.Dim + " " + tempName + " = " + initialValue;
        }
        else
        {
            declaration = Keywords.Dim + " " + tempName + arraySuffix + " " + Keywords.As + " " + typeName + typeSuffix + " = " + initialValue;
        }
    }
}
/// <summary>
/// Builds a declaration with no initializer, for a temporary the caller assigns later.
/// </summary>
internal static void CreateTempDeclaration(string line, string typeName, string typeSuffix, string arraySuffix, out string declaration, out string tempName)
{
    tempName = SharedHelpers.NextTempVarName;
    declaration = Keywords.Dim + " " + tempName + arraySuffix + " " + Keywords.As + " " + typeName + typeSuffix;
}
/// <summary>
/// Rewrites calls to the methods in TypeInference.IntReturningMethods, and reads of the properties
/// in TypeInference.IntPropertyNames after a dot, by passing the full qualified text and its start
/// and end to LineRewriter._g1654. Does nothing under Option Strict. Each search resumes after the
/// next occurrence of the same text past the rewritten start and stops when there is none.
/// </summary>
internal static void ConvertBuiltInMethodCalls(ref string line)
{
    if(IsOptionStrictOn)
    {
        return;
    }
    if(line.IndexOf('(') > -1)
    {
        foreach(MethodReturnType method in TypeInference.IntReturningMethods)
        {
            int i = -1;
            while((i = StringFunctions.IndexOfWordChecked(line, method.Name, i + 1, false)) > -1)
            {
                // A name at the very end of the line cannot have an argument list.
                if(i + method.Name.Length == line.Length)
                {
                    continue;
                }
                if(StringFunctions.NextNonWhitespaceChar(line, i + method.Name.Length) == '(')
                {
                    if(method.Name.IndexOf('.') > -1)
                    {
                        string lastPart = IdentifierHelper.GetTrailingIdentifier(method.Name);
                        // For a dotted name, i is moved to its last segment, so the check for a
                        // preceding dot and the qualifier extraction work from that segment.
                        i = 1 + Extensions.IndexOfOrdinal(line, '.' + lastPart, i);
                    }
                    string dot;
                    string qualifier;
                    int qualifierEnd;
                    if(IdentifierHelper.IsPrecededByDot(line, i))
                    {
                        dot = ".";
                        qualifierEnd = i - 1;
                        qualifier = GlobalMembers.GetLastExpression(line, qualifierEnd, OperatorPrecedence.None);
                    }
                    else if(method.QualifiedOnly)
                    {
                        // Methods marked QualifiedOnly are matched only when called on an
                        // expression, so bare calls with that name are skipped.
                        continue;
                    }
                    else
                    {
                        dot = "";
                        qualifierEnd = -1;
                        qualifier = "";
                    }
                    int iLeftParen = line.IndexOf('(', i);
                    int iRightParen = BracketHelper.FindMatchingClose(line, iLeftParen, BracketType.Round);
                    string call;
                    call = qualifier + dot + line.Substring(i, 1 + iRightParen - i);
                    int startIndex;
                    if(qualifierEnd > -1)
                    {
                        // The qualifier's start is found by searching back from the dot, so the
                        // rewritten span covers "qualifier.Method(args)".
                        startIndex = Extensions.LastIndexOfOrdinal(line, qualifier, qualifierEnd);
                    }
                    else
                    {
                        startIndex = i;
                    }
                    int endIndex = iRightParen + 1;
                    LineRewriter._g1654(ref line, call, ref startIndex, ref endIndex);
                    i = StringFunctions.IndexOfInCode(line, call, startIndex + 1);
                    if(i == -1)
                    {
                        break;
                    }
                }
            }
        }
    }
    if(line.IndexOf('.') == -1)
    {
        return;
    }
    foreach(string memberName in TypeInference.IntPropertyNames)
    {
        int i = -1;
        while((i = StringFunctions.IndexOfWordChecked(line, memberName, i + 1, false)) > -1)
        {
            if(IdentifierHelper.IsPrecededByDot(line, i))
            {
                string dot = ".";
                int qualifierEnd = i - 1;
                string qualifier = GlobalMembers.GetLastExpression(line, qualifierEnd, OperatorPrecedence.None);
                int startIndex = Extensions.LastIndexOfOrdinal(line, qualifier, qualifierEnd);
                int endIndex = i + memberName.Length;
                string reference = qualifier + dot + memberName;
                LineRewriter._g1654(ref line, reference, ref startIndex, ref endIndex);
                i = StringFunctions.IndexOfInCode(line, reference, startIndex + 1);
                if(i == -1)
                {
                    break;
                }
            }
        }
    }
}
/// <summary>
/// Filters a line inside a property according to the state's member context. In the generic case
/// (except End Set), the line is re-indented, prefixed with StringFunctions.StoredText for Java,
/// passed to addToOverloads and replaced by "ignore". In the overloaded case (except End Get) it is
/// only re-indented. Lines of a property without a getter are dropped unless they are a Set
/// accessor or End Property. ignored tells the caller whether the line was dropped.
/// </summary>
internal static void FilterPropertyAccessorLine(ref string line, ConversionState state, out bool ignored)
{
    ignored = false;
    if(state.Copyright_LorriVik_g2060.isGeneric && !StringFunctions.StartsWithWord(line.TrimStart(), Keywords.EndSet))
    {
        if(App.TargetLanguage == CodeLanguage.JavaCode)
        {
            line = StringFunctions.StoredText + line.TrimStart();
        }
        // Re-indenting cuts the leading blanks by overloadCount - startIndex when there are more
        // blanks than that: with 12 blanks, overloadCount 8 and startIndex 4, the line keeps 8
        // blanks.
        if(state.Copyright_LorriVik_g2060.overloadCount > state.Copyright_LorriVik_g2060.startIndex)
        {
            int storedCount = line.Length - line.TrimStart().Length;
            int actualCount = state.Copyright_LorriVik_g2060.overloadCount - state.Copyright_LorriVik_g2060.startIndex;
            if(storedCount > actualCount)
            {
                int spaces = storedCount - actualCount;
                line = new string(' ', spaces) + line.TrimStart();
            }
        }
        state.Copyright_LorriVik_g2060.addToOverloads(line);
        line = "ignore";
        ignored = true;
    }
    else if(state.Copyright_LorriVik_g2060.overloaded && !StringFunctions.EqualsIgnoreCase(line.Trim(), Keywords.EndGet))
    {
        // The same arithmetic as above, but using endIndex - startIndex as the amount removed.
        if(state.Copyright_LorriVik_g2060.endIndex > state.Copyright_LorriVik_g2060.startIndex)
        {
            int storedCount = line.Length - line.TrimStart().Length;
            int actualCount = state.Copyright_LorriVik_g2060.endIndex - state.Copyright_LorriVik_g2060.startIndex;
            if(storedCount > actualCount)
            {
                int spaces = storedCount - actualCount;
                line = new string(' ', spaces) + line.TrimStart();
            }
        }
    }
    else if(!state.Copyright_LorriVik_g2060.isGeneric &&
!cGeneral2.LineIsSetAccessor(line) && !state.Copyright_LorriVik_g2060.hasGetter &&
!StringFunctions.EqualsIgnoreCase(line.Trim(), Keywords.EndProperty))
    {
        line = "ignore";
        ignored = true;
    }
}
/// <summary>
/// Reads VB Option lines into the file-level options and replaces each one with "ignore". Strict
/// and Infer are on only when the trimmed line equals "OPTION ... ON" ignoring case, so "Option
/// Strict" alone sets false. Compare is Text when TEXT appears on the line. Option Explicit is
/// dropped without storing anything.
/// </summary>
internal static void ProcessOptionStatement(ref string line, ref bool foundCode, out bool handled)
{
    handled = false;
    if(StringFunctions.StartsWithWord(line.TrimStart(), "OPTION"))
    {
        if(StringFunctions.StartsWithWord(line.TrimStart(), "OPTION STRICT"))
        {
            if(StringFunctions.EqualsIgnoreCase(line.Trim(), "OPTION STRICT ON"))
            {
                fileOptionStrict = true;
            }
            else
            {
                fileOptionStrict = false;
            }
            line = "ignore";
            handled = true;
        }
        else if(StringFunctions.StartsWithWord(line.TrimStart(), "OPTION INFER"))
        {
            if(StringFunctions.EqualsIgnoreCase(line.Trim(), "OPTION INFER ON"))
            {
                fileOptionInfer = true;
            }
            else
            {
                fileOptionInfer = false;
            }
            line = "ignore";
            handled = true;
        }
        else if(StringFunctions.StartsWithWord(line.TrimStart(), "OPTION EXPLICIT") || StringFunctions.StartsWithWord(line.TrimStart(), "OPTION INFER"))
        {
            line = "ignore";
            handled = true;
        }
        else if(StringFunctions.StartsWithWord(line.TrimStart(), "OPTION COMPARE"))
        {
            if(StringFunctions.IndexOfInCode(line, "TEXT", 0) > -1)
            {
                fileOptionCompareText = true;
            }
            else
            {
                fileOptionCompareText = false;
            }
            line = "ignore";
            handled = true;
        }

    }
    else if(line.Trim().Length > 0 && !Extensions.StartsWith(line.TrimStart(), '#'))
    {
        // Any other non-blank line that is not a preprocessor directive marks that real code has
        // been seen; this method never resets foundCode to false.
        foundCode = true;
    }
}
/// <summary>
/// Writes the label text stored for a loop when it closes, then a "ContinueLabelN:" label when one
/// is pending, with N taken from Level. For example, Level 2 gives "ContinueLabel2:". Stored text
/// that begins with a newline goes out as is; otherwise it is indented one tab deeper than the
/// line.
/// </summary>
internal static void AppendLoopEndLabels(string line, StringBuilder output, BlockType loopType, NodeContext loopInfo)
{
    if(loopInfo.Node == loopType)
    {
        if(loopInfo.Text != null && loopInfo.Text.Length > 0)
        {
            if(Extensions.StartsWithOrdinal(loopInfo.Text, StringFunctions.NewLine))
            {
                output.Append(loopInfo.Text);
            }
            else
            {
                output.Append(StringFunctions.NewLine + StringFunctions.GetLeadingWhitespace(line) + "\t" + loopInfo.Text);
            }
        }
        if(loopInfo.IsPending)
        {
            output.Append(StringFunctions.NewLine + StringFunctions.GetLeadingWhitespace(line) + "\tContinueLabel" + loopInfo.Level.ToString() + ":");
        }
    }
}
/// <summary>
/// Writes "ExitLabelN:" for the innermost loop, using its Depth, when it is active and matches
/// loopType. The list must not be empty, because its last entry is read directly.
/// </summary>
internal static void AppendExitLabel(string line, StringBuilder output, BlockType loopType, List<NodeContext> loops)
{
    if(loops[loops.Count - 1].Node == loopType)
    {
        if(loops[loops.Count - 1].IsActive)
        {
            output.Append(StringFunctions.NewLine + StringFunctions.GetLeadingWhitespace(line) + "ExitLabel" + loops[loops.Count - 1].Depth.ToString() + ":");
        }
    }
}
/// <summary>
/// A line that is itself only "}" gets the new brace indented one level deeper; otherwise the brace
/// takes the line's own indentation.
/// </summary>
internal static void AppendClosingBrace(string line, StringBuilder output)
{
    if(line.Trim() == "}")
    {
        output.Append(StringFunctions.NewLine + StringFunctions.GetLeadingWhitespace(line) + SharedHelpers.Indent + "}");
    }
    else
    {
        output.Append(StringFunctions.NewLine + StringFunctions.GetLeadingWhitespace(line) + "}");
    }
}
/// <summary>
/// Ends a case section with "break;" unless the previous code line already jumps away with break,
/// return, continue, throw or goto. Nothing is written when there is no previous code line.
/// </summary>
internal static void AppendBreakIfNeeded(StringBuilder output, List<string> lines, int lineIndex)
{
    int previousIndex = GlobalMembers.GetPreviousCodeLineIndex(lines, lineIndex - 1);
    if(previousIndex > -1 && !StringFunctions.StartsWithWord(lines[previousIndex].Trim(), Keywords.Break) && !StringFunctions.StartsWithWord(lines[previousIndex].Trim(), Keywords.Return) && !StringFunctions.StartsWithWord(lines[previousIndex].Trim(), Keywords.Continue) && !StringFunctions.StartsWithWord(lines[previousIndex].Trim(), Keywords.Throw) && !StringFunctions.StartsWithWord(lines[previousIndex].Trim(), "goto"))
    {
        output.Append(StringFunctions.NewLine + StringFunctions.GetPreviousIndentation(lines, lineIndex - 1) + Keywords.Break + ";");
    }
}
/// <summary>
/// Removes an empty "{}" initializer from an array creation, so the bounds alone give the size.
/// Braces used as a value, meaning after '=', ',', '(' or '[', or inside parentheses opened after
/// startIndex, are kept. Braces containing anything other than blanks are kept too. Empty or
/// comma-only bounds before the braces are filled with zeros first: "New Integer(){}" becomes "New
/// Integer(0)" and "(,)" becomes "(0, 0)".
/// </summary>
internal static void RemoveArrayInitializer(ref string line, int startIndex)
{
    int iLeftCurly = StringFunctions.IndexOfInCode(line, '{', startIndex, false);
    if(iLeftCurly == -1)
    {
        return;
    }
    int iLeftParen = line.IndexOf('(', startIndex);
    // A '{' inside a parenthesized argument is part of that argument, not this array's
    // initializer.
    if(iLeftParen > -1 && iLeftParen < iLeftCurly)
    {
        int iRightParen = BracketHelper.FindMatchingClose(line, iLeftParen, BracketType.Round);
        if(iRightParen > -1 && iRightParen > iLeftCurly)
        {
            return;
        }
    }
    char c = StringFunctions.PreviousNonWhitespaceChar(line, iLeftCurly - 1);
    if(c == '=' || c == ',' || c == '(' || c == '[')
    {
        return;
    }
    int iRightCurly = BracketHelper.FindMatchingClose(line, iLeftCurly, BracketType.Curly);
    if(iRightCurly == -1)
    {
        return;
    }
    string initializer = line.Substring(iLeftCurly, 1 + iRightCurly - iLeftCurly);
    if(StringFunctions.ContainsCharNotIn(initializer, "{} "))
    {
        return;
    }
    if(c == ')' || c == ']')
    {
        int iPreviousClosed;
        int iPreviousOpen;
        if(c == ')')
        {
            iPreviousClosed = line.LastIndexOf(')', iLeftCurly);
            iPreviousOpen = BracketHelper.FindMatchingOpen(line, iPreviousClosed, BracketType.Round);
        }
        else
        {
            iPreviousClosed = line.LastIndexOf(']', iLeftCurly);
            iPreviousOpen = BracketHelper.FindMatchingOpen(line, iPreviousClosed, BracketType.Square);
        }
        if(iPreviousOpen > -1)
        {
            string bounds = Extensions.RemoveWhiteSpace(BracketHelper.GetBracketContents(line, iPreviousOpen, iPreviousClosed));
            if(bounds.Length == 0 || !StringFunctions.ContainsCharNotIn(bounds, ","))
            {
                char c1 = StringFunctions.PreviousNonWhitespaceChar(line, iPreviousOpen - 1);
                if(c1 == ']')
                {
                    int bracketOpen = BracketHelper.FindMatchingOpenOfChain(line, iPreviousClosed, BracketType.Square);
                    int bracketClose = BracketHelper.FindMatchingClose(line, bracketOpen, BracketType.Square);
                    string t = BracketHelper.GetBracketContents(line, bracketOpen, bracketClose).Trim();
                    if(t.Length == 0)
                    {
                        //Don't change it if it is an array of empty arrays.
                        return;
                    }
                }
                else if(c1 == ')')
                {
                    int parenOpen = BracketHelper.FindMatchingOpenOfChain(line, iPreviousClosed, BracketType.Round);
                    int parenClose = BracketHelper.FindMatchingClose(line, parenOpen, BracketType.Round);
                    string t = BracketHelper.GetBracketContents(line, parenOpen, parenClose).Trim();
                    if(t.Length == 0)
                    {
                        //Don't change it if it is a method invocation that doesn't require parameters.
                        return;
                    }
                }
                else
                {
                    // One more dimension than there are commas: "," gives 2 dimensions and the
                    // zeros "0, 0".
                    int dimensionCount = 1 + StringFunctions.CountOccurrences(bounds, ',', false);
                    string zeros;
                    if(dimensionCount > 1)
                    {
                        zeros = StringFunctions.Repeat(dimensionCount - 1, "0, ");
                        zeros += "0";
                    }
                    else
                    {
                        zeros = "0";
                    }
                    StringFunctions.ReplaceAt(ref line, iPreviousOpen + 1, iPreviousClosed - iPreviousOpen - 1, zeros);
                    // Filling in the zeros moved the brace, so its index is found again before
                    // removal.
                    iLeftCurly = StringFunctions.IndexOfInCode(line, '{', iPreviousOpen, false);
                }
            }
        }
    }
    // initializer.Length is the text between the braces inclusive, and one blank directly before
    // it is removed as well.
    line = line.Remove(iLeftCurly, initializer.Length);
    if(line[iLeftCurly - 1] == ' ') //Removing the space before the removed initializer.
    {
        line = line.Remove(iLeftCurly - 1, 1);
    }
}
/// <summary>
/// Keeps only square brackets and commas that are not inside round brackets, turning bounds into a
/// rank specifier: "[5, 3]" becomes "[,]" and "[a(1,2)]" becomes "[]". The loop runs from right to
/// left so each removal leaves the indexes still to be visited unchanged.
/// </summary>
internal static string GetRankSpecifier(string arrayBounds)
{
    string result = arrayBounds;
    for(int i = result.Length - 1;i > -1;i--)
    {
        if(result[i] == '[' || result[i] == ']')
        {
            continue;
        }
        if(result[i] == ',' && !BracketHelper.IsInsideBrackets(result, i, BracketType.Round))
        {
            continue;
        }
        result = result.Remove(i, 1);
    }
    return result;
}
/// <summary>
/// Removes the trailing parenthesized bounds from a declaration and returns them in square
/// brackets, each bound passed through NumberUtilities.AddOne and cast to int when it is an enum
/// expression. For example, "Dim a(5, 2) As Integer" leaves "Dim a As Integer", and bounds holds
/// "[" + AddOne(5) + ", " + AddOne(2) + "]". Bounds with no sizes, such as "()" or "(,)", are
/// returned only converted to brackets.
/// </summary>
internal static void ExtractArrayBounds(ref string line, out string bounds, string variableName)
{
    if(line.IndexOf('(') == -1)
    {
        bounds = "";
        return;
    }
    NormalizeParenthesisSpacing(ref line);
    RemoveArrayInitializer(ref line, 0);
    string s1;
    bool hasInitializer;
    int i1, i2, i3;
    // Once RemoveArrayInitializer has run, a closing '}' means the initializer has contents; they
    // are cut out here so that parentheses inside them are not mistaken for bounds, and put back
    // at the end.
    if(Extensions.EndsWith(line, '}'))
    {
        hasInitializer = true;
        i1 = line.Length - 1;
        i2 = BracketHelper.FindMatchingOpen(line, i1, BracketType.Curly);
        i3 = i1 - (i2 + 1);
        s1 = line.Substring(i2 + 1, i3);
        line = line.Remove(i2 + 1, i3);
    }
    else
    {
        hasInitializer = false;
        s1 = "";
    }
    int nameIndex = 0;
    if(variableName.Length > 0)
    {
        nameIndex = StringFunctions.IndexOfInCode(line, variableName, 0);
    }
    int iLastParen = line.LastIndexOf(')');
    // A ')' that is missing or lies before the variable name cannot be this variable's bounds.
    if(iLastParen == -1 || iLastParen < nameIndex)
    {
        bounds = "";
    }
    else
    {
        int iFirstParen = -1;
        int i = iLastParen;
        bool keepGoing = true;
        // Walks left over adjacent groups, so "a(2)(3)" gives all of "(2)(3)".
        while(keepGoing)
        {
            iFirstParen = BracketHelper.FindMatchingOpen(line, i, BracketType.Round);
            if(line[iFirstParen - 1] == ')')
            {
                i = iFirstParen - 1;
            }
            else
            {
                keepGoing = false;
            }
        }
        bounds = line.Substring(iFirstParen, 1 + iLastParen - iFirstParen); //We store the whitespace if there is any here, so we don't worry about it.
        line = line.Remove(iFirstParen, bounds.Length);
        ConvertParenthesesToBrackets(ref bounds, 0);
        // True when the bounds contain something other than brackets, blanks and commas, which
        // means actual sizes are given.
        bool isBracketList = StringFunctions.ContainsCharNotIn(bounds, "[] ,");
        if(isBracketList)
        {
            List<string> dimensionGroups = BracketHelper.GetBracketGroups(bounds, BracketType.Square);
            bounds = "";
            for(int i4 = 0;i4 < dimensionGroups.Count;i4++)
            {
                bounds += "[";
                string group = dimensionGroups[i4].Trim();
                string content = group.Substring(1, group.Length - 2).Trim();
                if(content.Length > 0)
                {
                    string[] dimensions = StringFunctions.SplitOutsideBrackets(content, ',', false);
                    if(dimensions.Length == 1)
                    {
                        string size = NumberUtilities.AddOne(content);
                        if(CommonConverter.IsEnumExpression(size))
                        {
                            // An enum-valued size cannot be used directly as an array length, so
                            // it gets an explicit int cast.
                            size = "(int)" + size;
                        }
                        bounds += size;
                    }
                    else
                    {
                        for(int i5 = 0;i5 < dimensions.Length;i5++)
                        {
                            if(i5 > 0)
                            {
                                bounds += ",";
                            }
                            string dimension = dimensions[i5].Trim();
                            if(dimension.Length > 0)
                            {
                                if(i5 > 0)
                                {
                                    bounds += " ";
                                }
                                string size = NumberUtilities.AddOne(dimension);
                                if(CommonConverter.IsEnumExpression(size))
                                {
                                    size = "(int)" + size;
                                }
                                bounds += size;
                            }
                        }
                    }
                }
                bounds += "]";
            }
        }
    }
    if(hasInitializer)
    {
        line = line.Replace("{}", "{" + s1 + "}");
    }
}
/// <summary>
/// While one of the state flags _g2078, _g2081 or _g2071 is set, or while inside a constructor,
/// consumes comment and blank lines. Each one is appended to a state string, behind a newline, and
/// the line is replaced with "ignore". Returns true when the line was consumed.
/// </summary>
internal static bool CollectPendingComment(ConversionState state, ref string line)
{
    if(state._g2078 ||
state._g2081 ||
state._g2071 ||
state.Copyright_LorriVik_g2060.isConstructor)
    {
        if(Extensions.StartsWithOrdinal(line.TrimStart(), "//"))
        {
            state.Copyright_LorriVik_g2090 = state.Copyright_LorriVik_g2090 + StringFunctions.NewLine + line;
            line = "ignore";
            return true;
        }
        else if(line.Trim().Length == 0)
        {
            state.Copyright_LorriVik_g2090 = state.Copyright_LorriVik_g2090 + StringFunctions.NewLine;
            line = "ignore";
            return true;
        }
    }
    return false;
}
/// <summary>
/// Runs while one of the state flags _g2071, _g2078 or _g2081 is set and the line is not #endif,
/// #else or #elif. An opening brace is emitted, or left pending, only once the next non-directive
/// line is not Implements or Inherits, because those lines still belong to the type header. For
/// _g2081 the brace is written here at the previous line's indentation and two flags are cleared;
/// otherwise pending tells the caller to open it.
/// </summary>
internal static void OpenPendingBlock(string line, StringBuilder output, List<string> lines, int lineIndex, ConversionState state, out bool pending)
{
    pending = false;
    if(state._g2071 || state._g2078 || state._g2081)
    {
        if(!Extensions.StartsWithOrdinal(line, "#endif") && !Extensions.StartsWithOrdinal(line, "#else") && !Extensions.StartsWithOrdinal(line, "#elif"))
        {
            int nextIndex = GlobalMembers.GetNextNonDirectiveIndex(lines, lineIndex);
            if(nextIndex > -1 &&
!StringFunctions.StartsWithWord(lines[nextIndex].Trim(), Keywords.Implements) &&
!StringFunctions.StartsWithWord(lines[nextIndex].Trim(), Keywords.Inherits))
            {
                if(state._g2081)
                {
                    output.Append(StringFunctions.NewLine + StringFunctions.GetPreviousIndentation(lines, lineIndex - 1) + "{");
                    state._g2081 = false;
                    state.Copyright_LorriVik_g2100 = false;
                }
                else
                {
                    pending = true;
                }
            }
        }
    }
}
/// <summary>
/// Turns a test on _MyType into a test on a plain symbol: '#if _MyType == "WindowsForms"' becomes
/// "#if WINDOWSFORMS", and the != form becomes "#if !WINDOWSFORMS". The line must start with
/// exactly that spacing, and any text after the closing quote is dropped. Returns true when
/// rewritten.
/// </summary>
internal static bool ConvertMyTypeDirective(ref string line, List<string> lines, int lineIndex, BaseClassKind method)
{
    bool hasEqualText = Extensions.StartsWithOrdinal(line.TrimStart(), "#if _MyType == \"");
    bool hasNotEqual = !hasEqualText && Extensions.StartsWithOrdinal(line.TrimStart(), "#if _MyType != \"");
    if(hasEqualText || hasNotEqual)
    {
        int i = Extensions.IndexOfOrdinal(line, "\"");
        int closeQuote = StringFunctions.IndexOfClosingQuote(line, i);
        string s = line.Substring(i + 1, closeQuote - i - 1);
        int myTypeIndex = Extensions.IndexOfOrdinal(line, "_MyType");
        if(hasEqualText)
        {
            // ToUpper uses the current culture when it converts the symbol name.
            line = line.Substring(0, myTypeIndex).TrimEnd() + " " + s.ToUpper();
        }
        else if(hasNotEqual)
        {
            line = line.Substring(0, myTypeIndex).TrimEnd() + " !" + s.ToUpper();
        }
        return true;
    }
    return false;
}
/// <summary>
/// Renames every loop variable in the stack to its WithinLoop copy as an unqualified word. Blank
/// entries and the "ignore" placeholders pushed by PushLoopCopyVariable are skipped.
/// </summary>
internal static void AppendWithinLoopSuffix(ref string line, Stack<string> loopVariables)
{
    if(loopVariables.Count > 0)
    {
        foreach(string variableName in loopVariables)
        {
            if(variableName.Trim().Length > 0 && variableName != "ignore")
            {
                StringFunctions.ReplaceUnqualifiedWord(ref line, variableName, variableName + WithinLoopSuffix, true, false, true);
            }
        }
    }
}
/// <summary>
/// A bare "Return Name", where Name is the current function's own name, becomes "Return default;"
/// using the member's DefaultReturnValue. Otherwise, in functions, properties and operators, the
/// text after the first occurrence of the return keyword is passed to the return type's TryCoerce,
/// and the line is rebuilt only when that succeeds.
/// </summary>
internal static void ConvertReturnStatement(ref string line, ConversionState state, string unused)
{
    if(state.Copyright_LorriVik_g2060 != null)
    {
        if(state.Copyright_LorriVik_g2060.isFunction || state.Copyright_LorriVik_g2060.overloaded)
        {
            if(StringFunctions.EqualsIgnoreCase(line.Trim(), Keywords.Return + " " + state.Copyright_LorriVik_g2060.name))
            {
                line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Return + " " + state.Copyright_LorriVik_g2060.DefaultReturnValue + ";";
                return;
            }
        }
        if(state.Copyright_LorriVik_g2060.isFunction || state.Copyright_LorriVik_g2060.isProperty || state.Copyright_LorriVik_g2060.isOperator)
        {
            int returnIndex = Extensions.IndexOfOrdinal(line, Keywords.Return);
            if(returnIndex > -1)
            {
                string returnValue = line.Substring(returnIndex + Keywords.Return.Length).Trim();
                ConversionTarget returnType = state.Copyright_LorriVik_g2060.getVariableType();
                if(returnType != null && returnType.TryCoerce(ref returnValue, "", false))
                {
                    line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Return + " " + returnValue;
                }
            }
        }
    }
}
/// <summary>
/// Scans a method body from lineIndex and reports whether the function's own name is used like a
/// variable. An assignment to the name directly before the end of the method (or of a getter) ends
/// the scan with false, because it can become a return. An assignment directly before an Exit
/// statement or "Return Name" lets the scan go on. Any other reference returns true. For example,
/// "If x Then / Foo = 1 / Exit Function / End If / Foo = 2 / End Function" gives false.
/// </summary>
internal static bool IsFunctionNameUsedAsVariable(List<string> lines, string functionName, int lineIndex, bool isPropertyGetter)
{
    bool isSpecial = false;
    bool inANestedIf = false;
    Stack<string> methodLocalStack = null;
    bool isStandardTypeForVB = C_Sharp_Keywords.IsVisualBasicLinqKeyword(functionName);
    for(int i = lineIndex;i < lines.Count;i++)
    {
        string s = lines[i].Trim();
        if(s.Length == 0 || Extensions.StartsWithOrdinal(s, CommonConverter.CS_COMMENT))
        {
            continue;
        }
        string comment;
        GlobalMembers.SplitTrailingComment(ref s, out comment);
        if(CSharpMethods.IsMethodEnd(s, methodLocalStack != null))
        {
            break;
        }
        bool firstMethodLocal;
        CSharpMethods.TrackMethodFrames(s, ref methodLocalStack, out firstMethodLocal);
        if(isPropertyGetter)
        {
            // In a property getter, lines of a Set accessor are skipped until the next Get, so
            // names used in the setter do not count.
            if(inANestedIf)
            {
                if(!StringFunctions.StartsWithWord(s, Keywords.Get))
                {
                    continue;
                }
                inANestedIf = false;
                continue;
            }
            else if(StringFunctions.StartsWithWord(s, Keywords.Set))
            {
                inANestedIf = true;
                continue;
            }
            else if(StringFunctions.StartsWithWord(s, Keywords.EndGet))
            {
                break;
            }
        }
        if(cGeneral2.LineReferencesName(s, functionName, isStandardTypeForVB))
        {
            int nextIndex = GlobalMembers.GetNextNonDirectiveIndex(lines, i + 1);
            if(nextIndex == -1)
            {
                // A reference with no code line after it cannot be followed by an exit, so the
                // scan stops with false.
                break;
            }
            string s2 = lines[nextIndex].Trim();
            if(CSharpMethods.IsMethodEnd(s2, methodLocalStack != null) ||
isPropertyGetter && StringFunctions.StartsWithWord(s2, Keywords.EndGet))
            {
                if(cGeneral2.LineAssignsName(s, functionName))
                {
                    isSpecial = false;
                    break;
                }
            }
            if(StringFunctions.StartsWithWord(s2, Keywords.ExitFunction) ||
StringFunctions.StartsWithWord(s2, Keywords.ExitProperty) ||
StringFunctions.StartsWithWord(s2, Keywords.ExitOperator) ||
StringFunctions.EqualsIgnoreCase(s2, Keywords.Return + " " + functionName))
            {
                if(cGeneral2.LineAssignsName(s, functionName))
                {
                    continue;
                }
                isSpecial = true;
                break;
            }
            // Any other reference, including a plain read of the name, counts as variable use.
            isSpecial = true;
            break;
        }
    }
    return isSpecial;
}
/// <summary>
/// Moves a custom event's RaiseEvent accessor out into its own Public Sub placed after End Event.
/// The header gets RaiseEvent replaced by "On" plus the event name, the body lines are copied (one
/// indent level removed when the header is indented), each original is set to "ignore", and End Sub
/// is added. For example, "RaiseEvent(ByVal e As EventArgs)" for Changed becomes "Public Sub
/// OnChanged(ByVal e As EventArgs)". Returns false when End RaiseEvent or End Event cannot be
/// found.
/// </summary>
internal static bool ExtractRaiseEventBlock(string line, List<string> lines, int lineIndex, string eventName)
{
    int endIndex;
    if(CSharpMethods.FindLine(lines, "End RaiseEvent", DimConversionTypes.ClassLevel, lineIndex + 1, true, false, out endIndex, "") && endIndex > -1)
    {
        int insertIndex = CSharpMethods.FindEndEvent(lines, lineIndex);
        if(insertIndex > -1)
        {
            int offset = 0;
            offset++;
            if(eventName.Length > 0)
            {
                StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.RaiseEvent, "On" + eventName, false);
                lines.Insert(insertIndex + 1, StringFunctions.GetLeadingWhitespace(lines[insertIndex]) + Keywords.Public + " " + Keywords.Sub + " " + line.Trim());
            }
            else
            {
                lines.Insert(insertIndex + 1, StringFunctions.GetLeadingWhitespace(lines[insertIndex]) + Keywords.Public + " " + Keywords.Sub + " " + (eventName.Length > 0 ? eventName + "_" : "") + line.Trim());
            }
            bool isIndented = Extensions.StartsWithOrdinal(line, SharedHelpers.Indent);
            for(int i = lineIndex + 1;i < endIndex;i++)
            {
                string s = lines[i];
                if(isIndented)
                {
                    StringFunctions.RemoveLeadingBlank(ref s, SharedHelpers.Indent.Length);
                }
                offset++;
                // offset counts the lines inserted so far, so each body line lands after the
                // header and after the body lines inserted before it.
                lines.Insert(insertIndex + offset, s);
                lines[i] = "ignore";
            }
            offset++;
            lines.Insert(insertIndex + offset, StringFunctions.GetLeadingWhitespace(lines[insertIndex]) + Keywords.EndSub);
            lines[endIndex] = "ignore";
            return true;
        }
    }
    return false;
}
/// <summary>
/// Pushes one entry per loop so that the stack stays in step with loop nesting: the variable name
/// when a copy is needed, else the placeholder "ignore". When copying, the line becomes an
/// assignment back from the loop copy at the next line's indentation; for i this is "i =
/// iWithinLoop;".
/// </summary>
internal static void PushLoopCopyVariable(bool needsCopy, string variableName, List<string> lines, int lineIndex, ConversionState state, ref string line)
{
    if(needsCopy && variableName.Length > 0)
    {
        state._g2066.Push(variableName);
        line = StringFunctions.GetNextIndentation(lines, lineIndex + 1) + variableName + " = " + variableName + "WithinLoop;";
    }
    else
    {
        state._g2066.Push("ignore");
    }
}
/// <summary>
/// Removes the Iterator modifier from a header: "Public Iterator Function Items()" becomes "Public
/// Function Items()". The word is kept when it appears after the first '(' (a parameter), when it
/// is followed by '(' (a call), or when it follows As (a type named Iterator).
/// </summary>
internal static bool RemoveLeadingKeyword(ref string line)
{
    int keywordIndex = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Iterator + " ", 0);
    if(keywordIndex > -1)
    {
        int i = line.IndexOf('(');
        if(i > -1)
        {
            if(keywordIndex > i)
            {
                return false;
            }
            if(StringFunctions.NextNonWhitespaceChar(line, keywordIndex + Keywords.Iterator.Length) == '(')
            {
                return false;
            }
        }
        if(keywordIndex > 0 && StringFunctions.EndsWithWord(line.Substring(0, keywordIndex).TrimEnd(), Keywords.As))
        {
            return false;
        }
        line = line.Remove(keywordIndex, Keywords.Iterator.Length + " ".Length);
        return true;
    }
    return false;
}
/// <summary>
/// Splits a Handles clause off a method header: "Sub X() Handles btn.Click" leaves "Sub X()" with
/// handledEvent "btn.Click". Handles at index 0 is ignored. When the parameter list is empty and
/// the event's last identifier is one of the listed common events, compared case-sensitively, the
/// standard sender and e parameters are inserted.
/// </summary>
internal static void ExtractHandlesClause(ref string line, out bool hasHandles, out string handledEvent)
{
    int i = StringFunctions.IndexOfUnqualifiedWordChecked(line, Keywords.Handles, 0, false);
    if(i > 0)
    {
        handledEvent = line.Substring(i + Keywords.Handles.Length).TrimStart();
        // Only spaces are trimmed before Handles, not tabs.
        line = line.Substring(0, i).TrimEnd(new char[]
        {
' '
        });
        hasHandles = true;
        if(Extensions.EndsWith(line, ')'))
        {
            int i1 = BracketHelper.FindMatchingOpen(line, line.Length - 1, BracketType.Round);
            if(i1 > -1 && BracketHelper.GetBracketContents(line, i1, BracketType.Round).Trim().Length == 0)
            {
                string name = IdentifierHelper.GetTrailingIdentifier(handledEvent);
                switch(name)
                {
                    case "Click":
                    case "DoubleClick":
                    case "Enter":
                    case "Load":
                    case "CheckedChanged":
                    case "SelectedIndexChanged":
                    case "SelectedValueChanged":
                        line = line.Insert(i1 + 1, "ByVal sender As Object, ByVal e As EventArgs");
                        break;
                }
            }
        }
    }
    else
    {
        hasHandles = false;
        handledEvent = "";
    }
}
/// <summary>
/// Reports whether a For loop's end condition may change inside the loop body, scanning until the
/// Next that closes it. The variable is taken from before .Count, .Length, .GetUpperBound or
/// .GetLength, from UBound's first argument, or from the whole condition. A change means a line
/// starting "name." (a member call), the name passed alone as an argument to something other than a
/// conversion function or cast, or an assignment with =, +=, -=, *= or /=. For example, "For i = 0
/// To list.Count - 1" with "list.Add(x)" in the body gives true.
/// </summary>
private static bool IsModifiedInLoop(List<string> lines, string endCondition, int lineIndex)
{
    if(SharedHelpers.IsValueRecognized(endCondition))
    {
        // Values that SharedHelpers.IsValueRecognized accepts cannot change, so no scan is needed.
        return false;
    }
    int memberIndex = StringFunctions.IndexOfInCode(endCondition, ".Count", 0, false, true, false);
    if(memberIndex == -1)
    {
        memberIndex = StringFunctions.IndexOfInCode(endCondition, ".Length", 0, false, true, false);
    }
    if(memberIndex == -1)
    {
        memberIndex = StringFunctions.IndexOfInCode(endCondition, ".GetUpperBound", 0, false, true, false);
    }
    if(memberIndex == -1)
    {
        memberIndex = StringFunctions.IndexOfInCode(endCondition, ".GetLength", 0, false, true, false);
    }
    string variableName = "";
    if(memberIndex > -1)
    {
        variableName = GlobalMembers.GetLastExpression(endCondition, memberIndex, OperatorPrecedence.None).Trim();
    }
    else if(Extensions.StartsWithOrdinal(endCondition, "UBound("))
    {
        int i = endCondition.IndexOf('(');
        string arguments = BracketHelper.GetBracketContents(endCondition, i, BracketType.Round).Trim();
        if(arguments.Length > 0)
        {
            string[] argumentList = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
            variableName = argumentList[0].Trim();
        }
        else
        {
            variableName = endCondition;
        }
    }
    else
    {
        variableName = endCondition;
    }
    if(!IdentifierHelper.IsValidIdentifier(variableName))
    {
        // When the condition does not reduce to a single identifier, it cannot be tracked, so it
        // is assumed to change.
        return true;
    }
    Stack<string> methodLocalStack = null;
    int loopLevel = 1;
    for(int i = lineIndex + 1;i < lines.Count;i++)
    {
        string s = lines[i].Trim();
        if(s.Length == 0 || Extensions.StartsWithOrdinal(s, CommonConverter.CS_COMMENT))
        {
            continue;
        }
        // Nested For loops raise the level so their Next does not end the scan early.
        if(StringFunctions.StartsWithWord(s, Keywords.For))
        {
            loopLevel++;
        }
        else if(StringFunctions.StartsWithWord(s, Keywords.Next))
        {
            loopLevel--;
            if(loopLevel == 0)
            {
                return false;
            }
        }
        string comment;
        GlobalMembers.SplitTrailingComment(ref s, out comment);
        if(CSharpMethods.IsMethodEnd(s, methodLocalStack != null))
        {
            break;
        }
        bool firstMethodLocal;
        CSharpMethods.TrackMethodFrames(s, ref methodLocalStack, out firstMethodLocal);
        int index = StringFunctions.IndexOfUnqualifiedWord(s, variableName, 0, false, true, false);
        if(index > -1)
        {
            if(Extensions.StartsWithOrdinal(s, variableName + "."))
            {
                return true;
            }
            if(BracketHelper.IsInsideBrackets(s, index, BracketType.Round))
            {
                char c1 = StringFunctions.PreviousNonWhitespaceChar(s, index - 1);
                if(c1 == '(' || c1 == ',')
                {
                    char c2 = StringFunctions.NextNonWhitespaceChar(s, index + variableName.Length);
                    if(c2 == ',' || c2 == ')')
                    {
                        int s2 = BracketHelper.FindEnclosingOpenBracket(s, index, BracketType.Round);
                        if(s2 > -1)
                        {
                            string s3 = IdentifierHelper.GetTrailingQualifiedIdentifier(s.Substring(0, s2));
                            if(s3.Length > 0 && !CSharpMethods.IsConversionFunction(s3) && !CSharpMethods.IsCastOperator(s3))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            else if(s.IndexOf('=') > -1)
            {
                // Blanks are removed so that "n  += 1" matches the "n+=" pattern.
                string compact = Extensions.RemoveWhiteSpace(s);
                if(StringFunctions.StartsWithWord(compact, variableName + "=", false, true) || StringFunctions.StartsWithWord(compact, variableName + "+=", false, true) || StringFunctions.StartsWithWord(compact, variableName + "-=", false, true) || StringFunctions.StartsWithWord(compact, variableName + "*=", false, true) || StringFunctions.StartsWithWord(compact, variableName + "/=", false, true))
                {
                    return true;
                }
            }
        }
    }
    return false;
}
/// <summary>
/// When a parameter is assigned later in the method, creates a local copy so that the parameter
/// itself is never written. Every unqualified use between the header and the index from
/// CSharpMethods.FindNext (or the end of the list) is renamed to nameCopy, then "Dim nameCopy As T
/// = name" is inserted after the header, with generic and array text converted to VB syntax. For
/// example, count As Integer gives "Dim countCopy As Integer = count".
/// </summary>
internal static void CreateParameterCopy(string line, List<string> lines, int lineIndex, string parameterName, string typeName, string typeArguments, string arraySuffix)
{
    int assignmentIndex;
    if(CSharpMethods.FindLine(lines, parameterName + " =", DimConversionTypes.Local, lineIndex + 1, false, true, out assignmentIndex, "") ||
CSharpMethods.FindLine(lines, parameterName + "=", DimConversionTypes.Local, lineIndex + 1, false, true, out assignmentIndex, ""))
    {
        int endIndex = CSharpMethods.FindNext(lines, lineIndex);
        if(endIndex == -1)
        {
            endIndex = lines.Count - 1;
        }
        string s2 = parameterName + "Copy";
        // The renaming runs before the insertion, so the indexes still refer to the original
        // lines.
        for(int i = lineIndex + 1;i < endIndex;i++)
        {
            string s = lines[i];
            StringFunctions.ReplaceUnqualifiedWord(ref s, parameterName, s2, true, false, false);
            lines[i] = s;
        }
        lines.Insert(lineIndex + 1, StringFunctions.GetLeadingWhitespace(line) + SharedHelpers.Indent + "Dim " + s2 + " As " + typeName + StaticVars.ConvertAngleBracketsToOfKey(typeArguments) + GlobalMembers.BracketsToParentheses(arraySuffix) + " = " + parameterName);
    }
}
/// <summary>
/// Reorders VB named arguments ("name:=value") into parameter order, comparing each name with the
/// parameter's _g267 text while ignoring case. argumentPositions records the matched parameter
/// index for each argument, or -1 for a positional one. For each parameter, the output takes its
/// named value, else the positional argument at the same index, else the default value when _g1532
/// is set and _g1533 is non-empty, else it stops. For example, parameters (a, b) with "b:=2, a:=1"
/// give "1, 2". Returns false when the text has no ":=" or a name matches no parameter.
/// </summary>
internal static bool ReorderNamedArguments(ref string arguments, int parameterCount, List<ConvertedParameter> parameters, out List<int> argumentPositions)
{
    argumentPositions = null;
    if(Extensions.IndexOfOrdinal(arguments, ":=") > -1)
    {
        // Tightening " :=" to ":=" lets the "name:=" prefix test below match regardless of
        // spacing.
        arguments = arguments.Replace(" :=", ":=");
        string[] argumentList = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
        arguments = "";
        argumentPositions = new List<int>();
        int i1, i2;
        string t;
        bool foundIt;
        int i3;
        for(i1 = 0;i1 < argumentList.Length;i1++)
        {
            argumentList[i1] = argumentList[i1].Trim();
            i2 = Extensions.IndexOfOrdinal(argumentList[i1], ":=");
            if(i2 > -1)
            {
                t = argumentList[i1].Substring(0, i2).Trim();
                foundIt = false;
                for(i3 = 0;i3 < parameterCount;i3++)
                {
                    if(StringFunctions.EqualsIgnoreCase(parameters[i3]._g267, t))
                    {
                        foundIt = true;
                        argumentPositions.Add(i3);
                        break;
                    }
                }
                if(!foundIt)
                {
                    return false;
                }
            }
            else
            {
                argumentPositions.Add(-1);
            }
        }
        // found is reset for each parameter, so the positional and default fallbacks run whenever
        // no named argument matches that parameter.
        bool found = false;
        for(int i = 0;i < parameterCount;i++)
        {
            found = false;
            string s = parameters[i]._g267;
            for(int j = 0;j < argumentList.Length;j++)
            {
                if(StringFunctions.StartsWithWord(argumentList[j], s + ":=", true, false))
                {
                    arguments = arguments + argumentList[j].Substring(s.Length + ":=".Length).Trim();
                    found = true;
                    break;
                }
            }
            if(!found)
            {
                if(argumentList.Length > i)
                {
                    if(StringFunctions.IndexOfInCode(argumentList[i], ":=", 0) == -1)
                    {
                        arguments = arguments + argumentList[i]; //We'll let the compiler take care of out-of-bounds issues which won't be a problem for most things.
                    }
                }
                else
                {
                    if(parameters[i]._g1532 && parameters[i]._g1533.Length > 0)
                    {
                        arguments = arguments + parameters[i]._g1533;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            arguments = arguments + ", ";
        }
        // Every slot was followed by ", ", so the trailing separator is trimmed.
        arguments = arguments.TrimEnd(new char[]
        {
',',
' '
        });
        return true;
    }
    return false;
}
/// <summary>
/// Turns a VB attribute list into target form, with the attribute text supplied through t by
/// CSharpMethods.RemoveTypeParameters. The assembly target and GUID casing are fixed, the list is
/// split at top-level commas, and HideModuleName and My.MySettingsProperty.get_Settings entries are
/// dropped (compared ignoring case). Target:= entries are redirected from My settings and resources
/// to Properties. Each entry is converted when the output is not C#, and the rest are joined inside
/// square brackets; attributes stays empty when nothing is left.
/// </summary>
internal static void ConvertAttributeBlock(ref string line, out string attributes)
{
    attributes = "";
    string t;
    CSharpMethods.RemoveTypeParameters(ref line, out t);
    StringFunctions.ReplaceUnqualifiedWord(ref t, "assembly: GUID", "assembly: Guid", false);
    StringFunctions.ReplaceUnqualifiedWord(ref t, "Assembly:", "assembly:", false);
    StringFunctions.ReplaceUnqualifiedWord(ref t, "Assembly:", "", true, false, true);
    StringFunctions.ReplaceUnqualifiedWord(ref t, "DebuggerHidden()", "System.Diagnostics.DebuggerHidden()", false);
    string[] parts = StringFunctions.SplitOutsideBrackets(t, ',', false);
    for(int i = 0;i < parts.Length;i++)
    {
        if(Extensions.IndexOfOrdinal(parts[i].ToUpper(), "HideModuleName".ToUpper()) <= -1 && Extensions.IndexOfOrdinal(parts[i].ToUpper(), "My.MySettingsProperty.get_Settings".ToUpper()) <= -1)
        {
            string s = parts[i].Trim();
            if(Extensions.IndexOfOrdinal(Extensions.RemoveWhiteSpace(s).ToUpper(), "Target:=".ToUpper()) > -1)
            {
                s = s.Replace(".Settings", ".Properties.Settings");
                s = s.Replace(".MySettings", ".Properties.Settings");
                s = s.Replace("My.Resources.Resources", "Properties.Resources");
            }
            if(!PreprocessDirectiveStack.isCSharpOutputLanguage)
            {
                ConvertAttribute(ref s);
            }
            if(attributes.Length > 0)
            {
                attributes = attributes + ", ";
            }
            attributes = attributes + s;
        }
    }
    if(attributes.Length > 0)
    {
        attributes = "[" + attributes + "]";
    }
}
/// <summary>
/// Converts one attribute. Positional arguments before the first ":=" stay in place; that argument
/// and every one after it are collected as named arguments with "=". The target prefix and global::
/// are removed, "Attribute" is appended so the name goes through the CodeConverter call with the
/// DummyNewPrefix, and the appended suffix is removed again afterwards. The named arguments are
/// then added inside the final parentheses. For example, Obsolete("old", IsError:=True) keeps "old"
/// positional and appends the converted IsError argument after it.
/// </summary>
internal static void ConvertAttribute(ref string attribute)
{
    //Get any parameters in before looking for 'Attribute'.
    string namedArguments = "";
    int parenIndex = attribute.IndexOf('(');
    if(parenIndex > -1)
    {
        int closeParen = BracketHelper.FindMatchingClose(attribute, parenIndex, BracketType.Round);
        if(closeParen > -1)
        {
            string arguments = BracketHelper.GetBracketContents(attribute, parenIndex, closeParen).Trim();
            if(arguments.Length > 0)
            {
                string[] argumentList = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
                attribute = attribute.Substring(0, parenIndex);
                string regularParams = "";
                bool afterFirstVBStyleParam = false;
                for(int i1 = 0;i1 < argumentList.Length;i1++)
                {
                    string argument = argumentList[i1].Trim();
                    // Once one named argument is seen, all later arguments are treated as named
                    // too.
                    if(afterFirstVBStyleParam || StringFunctions.IndexOfInCode(argument, ":=", 0) > -1)
                    {
                        if(namedArguments.Length > 0)
                        {
                            namedArguments += ", ";
                        }
                        StringFunctions.ReplaceWord(ref argument, ":=", "=", false, false, true);
                        int equalsIndex = argument.IndexOf('=');
                        string argumentName = argument.Substring(0, equalsIndex);
                        if(C_Sharp_Keywords.IsVisualBasicKeyword(argumentName))
                        {
                            argument = "@" + argument; //This works in the VB and the C# for this special case, so this simplifies things.
                        }
                        argument = CodeConverter.Copyright_LorriVik_g2030(argument, true, false, null, false, false, "").TrimEnd(new char[]
                        {
';'
                        });
                        namedArguments += argument; //We'll put this back on at the end.
                        afterFirstVBStyleParam = true;
                    }
                    else
                    {
                        if(regularParams.Length > 0)
                        {
                            regularParams += ", ";
                        }
                        regularParams += argument;
                    }
                }
                attribute = attribute + "(" + regularParams + ")";
            }
        }
        else
        {
            // Without a matching ')' the attribute is returned unchanged.
            return; //error in code.
        }
    }
    string name;
    int i;
    // An assembly: or return: target is held in name and put back in front at the end, with a
    // space after the colon.
    if(Extensions.StartsWithOrdinal(attribute, "assembly:") || Extensions.StartsWithOrdinal(attribute, "return:"))
    {
        i = attribute.IndexOf(':');
        name = attribute.Substring(0, i);
        attribute = attribute.Substring(i + 1).TrimStart();
    }
    else
    {
        name = "";
    }
    bool isGlobal;
    if(Extensions.StartsWithOrdinal(attribute, "global::"))
    {
        isGlobal = true;
        attribute = attribute.Substring("global::".Length);
    }
    else
    {
        isGlobal = false;
    }
    bool addedAttribute = false;
    parenIndex = attribute.IndexOf('(');
    bool noParams;
    if(parenIndex == -1)
    {
        noParams = true;
        if(!Extensions.EndsWithOrdinal(attribute, "Attribute"))
        {
            addedAttribute = true;
            attribute = attribute + "Attribute";
        }
    }
    else
    {
        noParams = false;
        string s2 = attribute.Substring(0, parenIndex).TrimEnd();
        if(!Extensions.EndsWithOrdinal(s2, "Attribute"))
        {
            addedAttribute = true;
            attribute = s2 + "Attribute" + attribute.Substring(parenIndex);
        }
    }
    attribute = CodeConverter.Copyright_LorriVik_g2030(DummyNewPrefix + attribute, true, false, null, false, false, "").TrimEnd(new char[]
    {
';'
    });
    if(Extensions.StartsWithOrdinal(attribute, DummyNewPrefix))
    {
        attribute = attribute.Substring(DummyNewPrefix.Length);
    }
    //Put the params back on if it's an attribute since we need them to retain the behavior.
    parenIndex = attribute.IndexOf('(');
    if(parenIndex > -1)
    {
        if(addedAttribute)
        {
            string s2 = attribute.Substring(0, parenIndex).TrimEnd();
            if(Extensions.EndsWithOrdinal(s2, "Attribute"))
            {
                attribute = s2.Substring(0, s2.Length - "Attribute".Length) + attribute.Substring(parenIndex);
            }
        }
        // A bare attribute such as Serializable must stay without an argument list, so a "()"
        // added by the conversion is removed.
        if(noParams && Extensions.EndsWithOrdinal(attribute, "()"))
        {
            attribute = attribute.Substring(0, attribute.Length - "()".Length);
        }
        if(isGlobal)
        {
            attribute = "global::" + attribute;
        }
        if(namedArguments.Length > 0)
        {
            parenIndex = attribute.IndexOf('(');
            int closeParen = BracketHelper.FindMatchingClose(attribute, parenIndex, BracketType.Round);
            if(closeParen > -1)
            {
                // Inside empty parentheses the named arguments go in without a leading comma.
                if(StringFunctions.PreviousNonWhitespaceChar(attribute, closeParen - 1) == '(')
                {
                    attribute = attribute.Insert(closeParen, namedArguments);
                }
                else
                {
                    //There are already parameters.
                    attribute = attribute.Insert(closeParen, ", " + namedArguments);
                }
            }
        }
    }
    attribute = (name.Length > 0 ? name + ": " : "") + attribute;
}
}
