/*
 * Rewrites calls to the fully qualified Microsoft.VisualBasic.Strings functions inside one line of
 * code text into target-language expressions, purely by editing the string passed by reference.
 * ConvertStringFunctions runs the per-function converters in a fixed order on that same string.
 * Each converter finds a qualified call, reads its argument text through BracketHelper, and splits
 * it on top-level commas. It then picks an output form from TypeInference results,
 * App.TargetLanguage and ConverterOptions.StrictStringFunctionCalls, and splices the result in.
 * The Mid statement, StrReverse, LSet and RSet have their own internal entry points, which emit
 * helper-class calls and mark that helper as used.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// This class contains several methods to convert calls to the VB string functions to .NET.
/// </summary>
internal static class VBStringsConverter
{
    /// <summary>
    /// Entry point for expression-level conversions. Each converter below works on the text left by
    /// the ones before it, so the call order decides which patterns later converters see.
    /// </summary>
    internal static void ConvertStringFunctions(ref string code)
    {
        // Replace framework calls
        if (code.IndexOf('(') == -1)
            return;

        if (code.IndexOf('.') == -1)
            return;

        if (StringFunctions.IndexOfWordChecked(code, "Microsoft", 0, false) == -1)
            return;

        if (StringFunctions.IndexOfWordChecked(code, "Strings", 0, false) == -1)
            return;

        // The three trim functions go through the shared VisualBasic.ConvertVisualBasicFunction.
        // It is given the .NET member text to use, String as the result type, and
        // System.Convert.ToString as the conversion name.
        VisualBasic.ConvertVisualBasicFunction(ref code, "LTrim", "Strings", "TrimStart(' ')", PrimitiveType.String, "System.Convert.ToString");
        VisualBasic.ConvertVisualBasicFunction(ref code, "RTrim", "Strings", "TrimEnd(' ')", PrimitiveType.String, "System.Convert.ToString");
        VisualBasic.ConvertVisualBasicFunction(ref code, "Trim", "Strings", "Trim(' ')", PrimitiveType.String, "System.Convert.ToString");

        ConvertSpace(ref code);

        ConvertCaseFunction(ref code, "LCase");
        ConvertCaseFunction(ref code, "UCase");

        ConvertLen(ref code);

        // ChrW and Chr must run before AscW further down, because ConvertAsc recognises the
        // "(char)" and "safe_cast<Char" prefixes that ConvertChr emits. For example,
        // AscW(ChrW(65)) first becomes AscW((char)65) and then System.Convert.ToInt32((char)65).
        ConvertChr(ref code, "ChrW");
        ConvertChr(ref code, "Chr");

        // ConvertMid leaves alone any Mid call that is the target of an assignment, so the
        // statement form stays intact for ConvertMidStatement.
        ConvertMid(ref code);
        ConvertLeft(ref code);
        ConvertRight(ref code);
        ConvertStrComp(ref code);
        ConvertStrDup(ref code);
        ConvertGetChar(ref code);

        // The InStr search text ends in "(", so it never matches an InStrRev call, and both
        // converters can run in either order.
        ConvertInStr(ref code);
        ConvertInStrRev(ref code);
        ConvertSplit(ref code);

        ConvertFormat(ref code);

        ConvertJoin(ref code);

        ConvertFormatCurrency(ref code);
        ConvertFormatDateTime(ref code);
        ConvertFormatNumber(ref code);

        // ConvertReplace reports two things. Its return value says whether a three-argument call
        // was rewritten, and the ref flag says whether a four-argument call was met. The status
        // note is added only when both are true.
        bool replaceHasStartParameter = false;
        if (ConvertReplace(ref code, ref replaceHasStartParameter))
        {
            if (replaceHasStartParameter)
                StatusList.AddAStatusMessage(ConversionNote.VBNamespaceReplaceHasStartParameter);
        }

        // Only the AscW name is passed here, so Asc calls are not handled by this entry point.
        ConvertAsc(ref code, "AscW");
    }

    /// <summary>
    /// Converts LCase and UCase. A Char argument keeps the call shape and only swaps the name. Any
    /// other argument becomes a member call on the argument, wrapped or converted according to its
    /// inferred type and the strict option.
    /// </summary>
    private static void ConvertCaseFunction(ref string code, string functionName)
    {
        // LCase(Value As Char) As Char
        // LCase(Value As String) As String
        // UCase(Value As Char) As Char
        // UCase(Value As String) As String

        if (!StringFunctions.HasWordOfLength(code, functionName.Length))
            return;

        // The search text is the fully qualified name followed by "(". Unqualified calls are never
        // matched here.
        string vbName = "Microsoft.VisualBasic.Strings." + functionName;

        int startIndex = code.Length;

        // The scan runs from the end of the text toward the start. An inner nested call starts
        // later than its outer call, so it is rewritten first, and the outer call's argument
        // already holds converted text. Edits to the right of a match also never shift the
        // positions of matches still to be found on the left.
        while (startIndex > 0 && (startIndex = Extensions.LastIndexOfOrdinal(code, vbName + "(", startIndex - 1)) > -1)
        {
            int index = startIndex + vbName.Length;

            // index points at the '(' right after the name. The bracket contents are taken from
            // there, so the argument text has no enclosing parentheses.
            string argument = BracketHelper.GetBracketContents(code, index, BracketType.Round).Trim();

            // An empty argument leaves the call untouched. The next search starts one character
            // before this match, so the scan still moves left.
            if (argument.Length == 0) continue;

            // argumentIsSimple is false exactly when
            // IsArrayDeclarationWithoutPointerInitialization reports true for the argument. A
            // false value forces the parenthesised or converted forms below.
            bool argumentIsSimple;
            if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(argument))
                argumentIsSimple = false;
            else
                argumentIsSimple = true;

            // The inferred type picks the branch. Char keeps call syntax, while String or None
            // (unknown type) may be used directly as the member target.
            PrimitiveType argumentDataType = TypeInference.GetExpressionDataType(argument);
            int closeParenIndex = BracketHelper.FindMatchingClose(code, index, BracketType.Round);

            // For a Char argument only the name is replaced and the original parentheses stay. For
            // example, UCase(c) becomes Char.ToUpper(c) for C#, Char::ToUpper(c) for C++ and
            // Character.toUpperCase(c) for Java.
            if (argumentDataType == PrimitiveType.Char)
            {
                if (vbName == "Microsoft.VisualBasic.Strings.UCase")
                {
                    if (App.TargetLanguage == CodeLanguage.JavaCode)
                        StringFunctions.ReplaceAt(ref code, startIndex, vbName.Length, "Character.toUpperCase");
                    else if (App.TargetLanguage == CodeLanguage.CPlusCode)
                        StringFunctions.ReplaceAt(ref code, startIndex, vbName.Length, "Char::ToUpper");
                    else
                        StringFunctions.ReplaceAt(ref code, startIndex, vbName.Length, "Char.ToUpper");
                }
                else if (vbName == "Microsoft.VisualBasic.Strings.LCase")
                {
                    if (App.TargetLanguage == CodeLanguage.JavaCode)
                        StringFunctions.ReplaceAt(ref code, startIndex, vbName.Length, "Character.toLowerCase");
                    else if (App.TargetLanguage == CodeLanguage.CPlusCode)
                        StringFunctions.ReplaceAt(ref code, startIndex, vbName.Length, "Char::ToLower");
                    else
                        StringFunctions.ReplaceAt(ref code, startIndex, vbName.Length, "Char.ToLower");
                }
            }
            else
            {
                // caseMethod holds the member call text with its empty argument list. Java gets
                // toUpperCase()/toLowerCase(), and every other target gets ToUpper()/ToLower().
                string caseMethod;
                if (vbName == "Microsoft.VisualBasic.Strings.UCase")
                {
                    if (App.TargetLanguage == CodeLanguage.JavaCode)
                        caseMethod = "toUpperCase()";
                    else
                        caseMethod = "ToUpper()";
                }
                else if (vbName == "Microsoft.VisualBasic.Strings.LCase")
                {
                    if (App.TargetLanguage == CodeLanguage.JavaCode)
                        caseMethod = "toLowerCase()";
                    else
                        caseMethod = "ToLower()";
                }
                else
                    caseMethod = "";

                // callLength spans from the start of the qualified name through the matching ')'.
                // For "Microsoft.VisualBasic.Strings.LCase(s)" starting at 0, it is 37, the whole
                // call.
                int callLength = closeParenIndex + 1 - startIndex;

                // A simple argument that is a String or of unknown type is used directly as the
                // member target. So UCase(name) becomes name.ToUpper() unless the strict option
                // asks for null handling.
                if (argumentIsSimple && (argumentDataType == PrimitiveType.String || argumentDataType == PrimitiveType.None))
                {
                    // When VB Nothing-string semantics are emulated, the two functions use
                    // different forms. LCase emits an explicit null test; UCase passes the
                    // argument through GuardStringFunctionCall.
                    if (ConverterOptions.StrictStringFunctionCalls)
                    {
                        // With the strict option, LCase(s) becomes (s == null ? null :
                        // s.ToLower()). UCase(s) becomes the text GuardStringFunctionCall returns
                        // for s, followed by ".ToUpper()".
                        if (vbName == "Microsoft.VisualBasic.Strings.LCase")
                            StringFunctions.ReplaceAt(ref code, startIndex, callLength, "(" + argument + " == null ? null : " + argument + "." + caseMethod + ")");
                        else
                            StringFunctions.ReplaceAt(ref code, startIndex, callLength, ConverterOptions.GuardStringFunctionCall(argument) + "." + caseMethod);
                    }
                    else
                        StringFunctions.ReplaceAt(ref code, startIndex, callLength, argument + "." + caseMethod);
                }
                else if (argumentDataType == PrimitiveType.String)
                    StringFunctions.ReplaceAt(ref code, startIndex, callLength, "(" + argument + ")." + caseMethod);
                else
                    StringFunctions.ReplaceAt(ref code, startIndex, callLength, "System.Convert.ToString(" + argument + ")." + caseMethod);
            }
        }
    }

    /// <summary>
    /// Converts Join(array[, delimiter]) into the .NET static Join. .NET takes the separator first,
    /// so the two arguments change places, and a missing delimiter becomes a single space literal.
    /// </summary>
    private static bool ConvertJoin(ref string code)
    {
        // Join(Array As Object(), Optional ByVal Delimiter As Object = " ") As String

        if (!StringFunctions.HasWordOfLength(code, "Join".Length))
            return false;

        bool result = false;
        // Starting at code.Length makes the first backward search cover the whole text. The search
        // then moves left past each match, as in the other backward scans.
        int startIndex = code.Length;

        while (startIndex > 0 && (startIndex = Extensions.LastIndexOfOrdinal(code, "Microsoft.VisualBasic.Strings.Join(", startIndex - 1)) > -1)
        {
            int index = startIndex + "Microsoft.VisualBasic.Strings.Join".Length;

            // An unmatched '(' stops the whole scan, because no later position can be trusted for
            // this line.
            int closeParenIndex = BracketHelper.FindMatchingClose(code, index, BracketType.Round);
            if (closeParenIndex == -1)
                return false;

            string parameters = BracketHelper.GetBracketContents(code, index, closeParenIndex).Trim();

            if (parameters.Length == 0) continue;

            // The arguments are split only on commas outside brackets. A nested call such as
            // Join(Split(a, ","), "-") still yields two parts.
            string[] parts = StringFunctions.SplitOutsideBrackets(parameters, ',', false);

            // Only one- and two-argument calls are rewritten. Any other count leaves the VB call
            // in place.
            if (parts.Length == 1 || parts.Length == 2)
            {
                string firstParam = parts[0].Trim();

                string delimiter;
                if (parts.Length == 2)
                    delimiter = parts[1].Trim();
                else
                    delimiter = "\" \"";

                // Worked example: Join(names, ", ") yields parts "names" and "\", \"", and
                // reSwappedParams becomes "\", \", names". For C# the output is string.Join(", ",
                // names).
                string reSwappedParams = delimiter + ", " + firstParam;

                // Only C# and C++ produce output text here. For other targets the call text is not
                // changed.
                if (App.TargetLanguage == CodeLanguage.CSharpCode)
                    StringFunctions.ReplaceAt(ref code, startIndex, (closeParenIndex + 1 - startIndex), "string.Join(" + reSwappedParams + ")");
                else if (App.TargetLanguage == CodeLanguage.CPlusCode)
                    StringFunctions.ReplaceAt(ref code, startIndex, (closeParenIndex + 1 - startIndex), "String::Join(" + reSwappedParams + ")");

                result = true;
            }
        }

        return result;
    }

    /// <summary>
    /// Converts ChrW and Chr calls to a cast to char, or to safe_cast&lt;Char&gt; for C++. Chr is
    /// converted only for small integer literals.
    /// </summary>
    private static bool ConvertChr(ref string code, string functionName)
    {
        // ChrW(CharCode As Integer) As String
        // Chr(CharCode As Integer) As String

        if (!StringFunctions.HasWordOfLength(code, functionName.Length))
            return false;

        string vbName = "Microsoft.VisualBasic.Strings." + functionName;

        bool result = false;

        // Unlike most converters here, this one scans forward with IndexOfUnqualifiedWord,
        // starting one character past the previous match. A replacement always begins at
        // startIndex, so the next search moves on past it.
        int startIndex = -1;
        while (code.Length > (startIndex + 1))
        {
            startIndex = StringFunctions.IndexOfUnqualifiedWord(code, vbName + "(", startIndex + 1);
            if (startIndex == -1) break; // no more

            int index = startIndex + vbName.Length;

            int closeParenIndex = BracketHelper.FindMatchingClose(code, index, BracketType.Round);
            if (closeParenIndex == -1)
                return false;

            string parameters = BracketHelper.GetBracketContents(code, index, closeParenIndex).Trim();

            if (parameters.Length == 0) continue;

            // Chr is rewritten only when its argument is an integer literal no greater than 127.
            // Any variable, expression or larger code keeps the VB call.
            if (vbName == "Microsoft.VisualBasic.Strings.Chr")
            {
                if (!NumberUtilities.IsIntegerLiteral(parameters))
                    continue;

                ulong param;
                param = NumberUtilities.ToULong(parameters);
                if (param > 127)
                    continue;
            }

            // When a member access follows the call, the whole call is wrapped first so the cast
            // binds to the value and not to the member. ChrW(65).ToString() ends up as
            // ((char)65).ToString().
            if (code.Length > (closeParenIndex + 1) && code[closeParenIndex + 1] == '.')
            {
                // wrap the call in parentheses since a member of the result is accessed
                code = code.Insert(closeParenIndex, ")");
                code = code.Insert(startIndex, "(");
                // Inserting ")" before the call's own ')' and then "(" at startIndex shifts every
                // later position right by one. The three indexes are moved to match.
                // closeParenIndex then points at the inserted ')', and the call text before it is
                // unchanged.
                startIndex++;
                index++;
                closeParenIndex++;
            }

            // C++ replaces only the name and keeps the argument parentheses, giving
            // safe_cast<Char>(65). Other targets replace the whole call: identifiers and integer
            // literals get a bare cast, (char)x, and anything else is wrapped, (char)(a + b).
            if (App.TargetLanguage == CodeLanguage.CPlusCode)
                StringFunctions.ReplaceAt(ref code, startIndex, vbName.Length, "safe_cast<Char>");
            else if (IdentifierHelper.IsValidIdentifier(parameters) || NumberUtilities.IsIntegerLiteral(parameters))
                StringFunctions.ReplaceAt(ref code, startIndex, (closeParenIndex + 1 - startIndex), "(char)" + parameters);
            else
                StringFunctions.ReplaceAt(ref code, startIndex, (closeParenIndex + 1 - startIndex), "(char)(" + parameters + ")");

            result = true;
        }

        return result;
    }

    /// <summary>
    /// Converts AscW and Asc calls to System.Convert.ToInt32. A String argument is first reduced to
    /// a single character, so the integer conversion gets a char.
    /// </summary>
    private static bool ConvertAsc(ref string code, string functionName)
    {
        // AscW(String As String) As Integer
        // Asc(String As String) As Integer

        if (!StringFunctions.HasWordOfLength(code, functionName.Length))
            return false;

        string vbName = "Microsoft.VisualBasic.Strings." + functionName;

        // A text shorter than the qualified name cannot contain the call, so the scan is skipped.
        if (code.Length < vbName.Length)
            return false;

        // the result is an Integer
        string toIntFuncName = "System.Convert.ToInt32";

        bool result = false;
        int startIndex = code.Length;

        while (startIndex > 0 && (startIndex = Extensions.LastIndexOfOrdinal(code, vbName + "(", startIndex - 1)) > -1)
        {
            int index = startIndex + vbName.Length;

            string parameters = BracketHelper.GetBracketContents(code, index, BracketType.Round).Trim();

            if (parameters.Length == 0) continue;

            PrimitiveType paramDataType;
            bool paramIsStringValue = false;
            // Char is detected by text patterns before type inference is tried. These are a
            // leading "(char)" or C++ "safe_cast<Char", a trailing "[0]", any CChar, ToCharArray
            // or ToChar, or a final KeyChar word. Such arguments are passed through unchanged.
            if (App.TargetLanguage == CodeLanguage.CPlusCode && Extensions.StartsWithOrdinal(parameters, "safe_cast<Char"))
                paramDataType = PrimitiveType.Char;
            else if (Extensions.StartsWithOrdinal(parameters, "(char)") || Extensions.EndsWithOrdinal(parameters, "[0]") || Extensions.IndexOfIgnoreCase(parameters, "CChar", 0) > -1 || Extensions.IndexOfIgnoreCase(parameters, "ToCharArray", 0) > -1 || Extensions.IndexOfIgnoreCase(parameters, "ToChar", 0) > -1 || StringFunctions.EndsWithWord(parameters, "KeyChar"))
                paramDataType = PrimitiveType.Char;
            else if (parameters[0] == '\"' && (parameters.Length == 3 || (parameters.Length == 4 && Char.ToUpper(parameters[3]) == 'C')))
            {
                // A one-character literal, either "a" (length 3) or "a"c (length 4, with a c of
                // either case), is marked as a string value. It is later rebuilt as the char
                // literal "a"c.
                paramDataType = PrimitiveType.String;
                paramIsStringValue = true;
            }
            else
                paramDataType = TypeInference.GetExpressionDataType(parameters);

            // Only String and unknown-type arguments are reduced to a character. Char and all
            // other inferred types keep their argument text.
            if (paramDataType == PrimitiveType.String || paramDataType == PrimitiveType.None)
            {
                string prefix = "";
                bool substringIsArrayAccess = false;
                if (!paramIsStringValue)
                {
                    // Detects an argument of the form x.Substring(i, 1), which already selects a
                    // single character. It then locates the ".SUBSTRING" before the last '(' and
                    // checks that the second Substring argument is exactly 1.
                    if (Extensions.EndsWithOrdinal(parameters, ", 1)") || Extensions.EndsWithOrdinal(parameters, ",1)"))
                    {
                        int substringIndex = BracketHelper.FindMatchingOpen(parameters, parameters.Length - 1, BracketType.Round);
                        if (substringIndex > -1)
                        {
                            string substringPortionBefore = IdentifierHelper.GetTrailingIdentifier(parameters.Substring(0, substringIndex));
                            if (StringFunctions.EndsWith(substringPortionBefore, "SUBSTRING"))
                            {
                                int periodBeforeSubatring = StringFunctions.LastIndexOfInCode(parameters, ".SUBSTRING", substringIndex);
                                int openParenIndex = parameters.IndexOf('(', periodBeforeSubatring);
                                if (openParenIndex > -1)
                                {
                                    string substringParameters = BracketHelper.GetBracketContents(parameters, openParenIndex, BracketType.Round).Trim();
                                    if (substringParameters.Length > 0)
                                    {
                                        string[] substringParams = StringFunctions.SplitOutsideBrackets(substringParameters, ',', false);
                                        if (substringParams.Length == 2 && substringParams[1].Trim() == "1")
                                        {
                                            // Worked example: for "s.Substring(i, 1)",
                                            // periodBeforeSubatring is 1 and substringParams are
                                            // "i" and "1". The prefix becomes "s[i]", so the call
                                            // turns into System.Convert.ToInt32(s[i]).
                                            prefix = parameters.Substring(0, periodBeforeSubatring) + "[" + substringParams[0].Trim() + "]";
                                            substringIsArrayAccess = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Default reductions: a one-character literal becomes the char literal "a"c, a
                // known String gets [0] appended, and an argument of unknown type is used as it
                // is.
                if (!substringIsArrayAccess)
                {
                    if (paramIsStringValue)
                        prefix = "\"" + parameters[1] + "\"c";
                    else if (paramDataType == PrimitiveType.String)
                        prefix = parameters + "[0]";
                    else
                        prefix = parameters;
                }

                // Only the text between the call's parentheses is replaced, from index + 1 up to
                // the matching ')'. Untrimmed spaces inside the parentheses are replaced too.
                int closeParenIndex2 = BracketHelper.FindMatchingClose(code, index, BracketType.Round);
                StringFunctions.ReplaceAt(ref code, (index + 1), (closeParenIndex2 - index - 1), prefix);
            }

            // The name is swapped last, because it lies left of the argument edit and its position
            // does not move. AscW(s) with s a String ends as System.Convert.ToInt32(s[0]).
            StringFunctions.ReplaceAt(ref code, startIndex, vbName.Length, toIntFuncName);

            result = true;
        }

        return result;
    }

    /// <summary>
    /// Converts Len calls. A known numeric (not Decimal) or Char type becomes sizeof(type), a
    /// String or Object becomes member access to Length, and everything else gets a trailing
    /// .Length or a string cast.
    /// </summary>
    private static bool ConvertLen(ref string code)
    {
        // Len(Expression As Boolean) As Integer
        // Len(Expression As Byte) As Integer
        // Len(Expression As Char) As Integer
        // Len(Expression As Date) As Integer
        // Len(Expression As Decimal) As Integer
        // Len(Expression As Double) As Integer
        // Len(Expression As Integer) As Integer
        // Len(Expression As Long) As Integer
        // Len(Expression As Object) As Integer
        // Len(Expression As Short) As Integer
        // Len(Expression As Single) As Integer
        // Len(Expression As String) As Integer
        // Len(Expression As ValueType) As Integer
        // Len(Variable As String) As Integer
        // Len(Variable As ValueType) As Integer

        if (!StringFunctions.HasWordOfLength(code, "Len".Length))
            return false;

        bool result = false;
        int startIndex = code.Length;

        while (startIndex > 0 && (startIndex = Extensions.LastIndexOfOrdinal(code, "Microsoft.VisualBasic.Strings.Len(", startIndex - 1)) > -1)
        {
            int index = startIndex + "Microsoft.VisualBasic.Strings.Len".Length;

            int closeParenIndex = BracketHelper.FindMatchingClose(code, index, BracketType.Round);
            if (closeParenIndex == -1)
                return false;

            string arg = BracketHelper.GetBracketContents(code, index, closeParenIndex).Trim();

            if (arg.Length == 0)
                continue;

            // argIsExpression is true exactly when IsArrayDeclarationWithoutPointerInitialization
            // reports true for the argument. That case goes to the cast-and-wrap branch.
            bool argIsExpression;
            if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(arg))
                argIsExpression = true;
            else
                argIsExpression = false;

            // String literals skip type lookup and go straight to the plain .Length rewrite below.
            if (!argIsExpression)
            {
                // attempt to replace the call based on the declared type of the argument

                if (!StringFunctions.IsStringLiteral(arg))
                {
                    // The declared type name is looked up first. An empty name means it is
                    // unknown, and the code falls through to the plain .Length rewrite.
                    string dataType = TypeInference.GetExpressionTypeName(arg, true);
                    if (dataType.Length > 0)
                    {
                        PrimitiveType dataTypeConst = TypeInference.GetDataType(dataType);

                        // Numeric types other than Decimal, and Char, are replaced by sizeof of
                        // the declared type name, giving the storage size of that type. Decimal is
                        // excluded by the condition and, like Boolean or Date, reaches the bare
                        // continue, which leaves the call unconverted.
                        if (TypeInference.IsNumericType(dataTypeConst) && dataTypeConst != PrimitiveType.Decimal || dataTypeConst == PrimitiveType.Char)
                            StringFunctions.ReplaceAt(ref code, startIndex, (closeParenIndex + 1 - startIndex), "sizeof(" + dataType + ")"); // replace Len(variable) with sizeof(type)
                        else if (dataTypeConst == PrimitiveType.String || dataTypeConst == PrimitiveType.Object)
                        {
                            if (ConverterOptions.StrictStringFunctionCalls)
                                StringFunctions.ReplaceAt(ref code, startIndex, (closeParenIndex + 1 - startIndex), ConverterOptions.GuardStringFunctionCall(arg) + ".Length");
                            else
                                StringFunctions.ReplaceAt(ref code, startIndex, (closeParenIndex + 1 - startIndex), arg + ".Length"); // replace Len(variable) with variable.Length
                        }
                        else
                            continue;

                        // Only the sizeof and Length rewrites reach this point. The continue after
                        // it skips the fallback edits below, which would otherwise be applied a
                        // second time.
                        result = true;

                        continue;
                    }
                }

                // Fallback rewrite, applied from right to left so startIndex stays valid. Len(x)
                // becomes Len(x).Length, then Len(x.Length once the ')' is removed, then x.Length
                // once the name and '(' are removed.
                code = code.Insert(closeParenIndex + 1, ".Length");
                code = code.Remove(closeParenIndex, 1);

                code = code.Remove(startIndex, "Microsoft.VisualBasic.Strings.Len".Length + 1);
            }
            else
            {
                // wrap the parameter in parentheses with a cast and add a Length property at the end

                code = code.Insert(closeParenIndex + 1, ").Length");

                // For the expression branch, ").Length" is appended after the call, and then the
                // name is replaced with "((string)", giving ((string)(expr)).Length.
                StringFunctions.ReplaceAt(ref code, startIndex, "Microsoft.VisualBasic.Strings.Len".Length, "((string)");
            }

            result = true;
        }

        return result;
    }

    /// <summary>
    /// Converts GetChar(str, index) into an indexer. VB's index is 1-based, so
    /// NumberUtilities.SubtractOne adjusts it before it is placed in brackets.
    /// </summary>
    private static bool ConvertGetChar(ref string code)
    {
        // GetChar(Str As String, Index As Integer) As Char

        if (!StringFunctions.HasWordOfLength(code, "GetChar".Length))
            return false;

        bool result = false;
        int startIndex = code.Length;

        while (startIndex > 0 && (startIndex = Extensions.LastIndexOfOrdinal(code, "Microsoft.VisualBasic.Strings.GetChar(", startIndex - 1)) > -1)
        {
            int index = startIndex + "Microsoft.VisualBasic.Strings.GetChar".Length;

            int closeParenIndex = BracketHelper.FindMatchingClose(code, index, BracketType.Round);
            if (closeParenIndex == -1)
                return false;

            string arguments = BracketHelper.GetBracketContents(code, index, closeParenIndex).Trim();

            if (arguments.Length == 0) continue;

            string[] parameters = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
            if (parameters.Length == 2)
            {
                string param1 = parameters[0].Trim();
                string param2 = parameters[1].Trim();

                // SubtractOne turns the 1-based position text into a 0-based one, so GetChar(s, i)
                // becomes s[<i less one>].
                param2 = NumberUtilities.SubtractOne(param2);

                // Calls with any argument count other than two are left unchanged.
                StringFunctions.ReplaceAt(ref code, startIndex, (closeParenIndex + 1 - startIndex), param1 + "[" + param2 + "]");
                result = true;
            }
        }

        return result;
    }

    /// <summary>
    /// Converts StrDup(count, character) into a string constructor call. C++ uses "new String" and
    /// every other target uses "new string".
    /// </summary>
    private static bool ConvertStrDup(ref string code)
    {
        // StrDup(Number As Integer, Character As Char) As String
        // StrDup(Number As Integer, Character As String) As String

        if (!StringFunctions.HasWordOfLength(code, "StrDup".Length))
            return false;

        bool result = false;
        int startIndex = code.Length;

        while (startIndex > 0 && (startIndex = Extensions.LastIndexOfOrdinal(code, "Microsoft.VisualBasic.Strings.StrDup(", startIndex - 1)) > -1)
        {
            int index = startIndex + "Microsoft.VisualBasic.Strings.StrDup".Length;

            int closeParenIndex = BracketHelper.FindMatchingClose(code, index, BracketType.Round);
            if (closeParenIndex == -1)
                return false;

            string arguments = BracketHelper.GetBracketContents(code, index, closeParenIndex).Trim();

            if (arguments.Length == 0) continue;

            string[] parms = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
            if (parms.Length == 2)
            {
                // The two arguments change places: StrDup(5, "-"c) becomes new string("-"c, 5),
                // because the .NET constructor takes the character first and the count second.
                string param1 = parms[1].Trim(); // the number of repetitions comes second in .NET
                string param2 = parms[0].Trim();

                string repeater = param1 + ", " + param2;

                if (App.TargetLanguage == CodeLanguage.CPlusCode)
                {
                    StringFunctions.ReplaceAt(ref code, startIndex, (closeParenIndex + 1 - startIndex), "new String(" + repeater + ")");
                }
                else
                {
                    StringFunctions.ReplaceAt(ref code, startIndex, (closeParenIndex + 1 - startIndex), "new string(" + repeater + ")");
                }

                result = true;
            }
        }

        return result;
    }

    /// <summary>
    /// Converts StrComp to an ordinal comparison or a case-insensitive comparison. The choice comes
    /// from the explicit third argument or, when that is absent, from the line's Option Compare
    /// setting.
    /// </summary>
    private static bool ConvertStrComp(ref string code)
    {
        // StrComp(String1 As String, String2 As String, Optional Compare As Microsoft.VisualBasic.CompareMethod = Binary) As Integer
        // StrComp(String1 As String, String2 As String, Optional Compare As Integer = System.Globalization.CompareOptions.None) As Integer

        if (!StringFunctions.HasWordOfLength(code, "StrComp".Length))
            return false;

        bool result = false;
        int startIndex = code.Length;

        while (startIndex > 0 && (startIndex = Extensions.LastIndexOfOrdinal(code, "Microsoft.VisualBasic.Strings.StrComp(", startIndex - 1)) > -1)
        {
            int index = startIndex + "Microsoft.VisualBasic.Strings.StrComp".Length;

            int closeParenIndex = BracketHelper.FindMatchingClose(code, index, BracketType.Round);
            if (closeParenIndex == -1)
                return false;

            string arguments = BracketHelper.GetBracketContents(code, index, closeParenIndex).Trim();

            if (arguments.Length == 0) continue;

            string[] parms = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
            if (parms.Length == 2 || parms.Length == 3)
            {
                string param1 = parms[0].Trim();
                string param2 = parms[1].Trim();

                // A third argument must end with the word TEXT or BINARY, compared without regard
                // to case. Any other value, such as a variable, leaves the call unconverted.
                bool binaryCompare;
                if (parms.Length == 3)
                {
                    if (StringFunctions.EndsWithWord(parms[2].Trim(), "TEXT", true, false))
                        binaryCompare = false;
                    else if (StringFunctions.EndsWithWord(parms[2].Trim(), "BINARY", true, false))
                        binaryCompare = true;
                    else
                        continue;
                }
                else
                {
                    // With no compare argument, LineConversion.IsOptionCompareText selects text
                    // comparison, and otherwise binary comparison is used.
                    if (LineConversion.IsOptionCompareText)
                        binaryCompare = false;
                    else
                        binaryCompare = true;
                }

                // The binary result is passed through System.Math.Sign, so the emitted value is
                // always -1, 0 or 1, even though CompareOrdinal can return any signed difference.
                if (binaryCompare)
                    StringFunctions.ReplaceAt(ref code, startIndex, (closeParenIndex + 1 - startIndex), "System.Math.Sign(string.CompareOrdinal(" + param1 + ", " + param2 + "))");
                else
                {
                    // Text comparison maps to string.Compare(a, b, true), where the third argument
                    // makes the comparison ignore case.
                    string newParms = param1 + ", " + param2 + ", true"; // true for ignoreCase parameter
                    StringFunctions.ReplaceAt(ref code, startIndex, (closeParenIndex + 1 - startIndex), "string.Compare(" + newParms + ")");
                }

                result = true;
            }
        }

        return result;
    }

    /// <summary>
    /// Converts Space(n) by replacing only the name and its '(' with a string constructor prefix.
    /// The argument and the closing ')' stay in place, so Space(5) becomes new string(' ', 5).
    /// </summary>
    private static bool ConvertSpace(ref string code)
    {
        // Space(Number As Integer) As String

        if (!StringFunctions.HasWordOfLength(code, "Space".Length))
            return false;

        bool result = false;
        int startIndex = code.Length;

        // No argument parsing is done here. Every qualified Space call is rewritten, whatever its
        // arguments.
        while (startIndex > 0 && (startIndex = Extensions.LastIndexOfOrdinal(code, "Microsoft.VisualBasic.Strings.Space(", startIndex - 1)) > -1)
        {
            // replace "Microsoft.VisualBasic.Strings.Space(" with a string constructor that repeats a space
            if (App.TargetLanguage == CodeLanguage.CPlusCode)
                StringFunctions.ReplaceAt(ref code, startIndex, "Microsoft.VisualBasic.Strings.Space".Length + 1, "new String(' ', ");
            else
                StringFunctions.ReplaceAt(ref code, startIndex, "Microsoft.VisualBasic.Strings.Space".Length + 1, "new string(' ', ");

            result = true;
        }

        return result;
    }

    /// <summary>
    /// Converts Right(str, n) to a Substring call that starts at str.Length - n. Under the strict
    /// option it instead redirects the call to the helper class's Right.
    /// </summary>
    private static bool ConvertRight(ref string code)
    {
        // Right(Str As String, Length As Integer) As String

        if (!StringFunctions.HasWordOfLength(code, "Right".Length))
            return false;

        bool result = false;
        int startIndex = code.Length;

        while (startIndex > 0 && (startIndex = Extensions.LastIndexOfOrdinal(code, "Microsoft.VisualBasic.Strings.Right(", startIndex - 1)) > -1)
        {
            int index = startIndex + "Microsoft.VisualBasic.Strings.Right".Length;

            string arguments = BracketHelper.GetBracketContents(code, index, BracketType.Round).Trim();

            if (arguments.Length == 0) continue;

            string[] parameters = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
            if (parameters.Length == 2)
            {
                // The strict option keeps VB's argument checking by renaming the call to the
                // helper class's Right. Only the name changes, and the arguments stay as written.
                if (ConverterOptions.StrictStringFunctionCalls)
                {
                    StringFunctions.ReplaceAt(ref code, startIndex, "Microsoft.VisualBasic.Strings.Right".Length, HelperClasses.VBStringsClassName + ".Right");
                    result = true;
                }
                else
                {
                    string param1 = parameters[0].Trim();
                    string param1DataType = TypeInference.GetExpressionTypeName(param1, true);
                    bool param1IsString = TypeInference.GetDataType(param1DataType) == PrimitiveType.String;

                    string param2;
                    // A count that contains an operator is parenthesised, so that str.Length - (a
                    // + b) keeps its meaning inside the subtraction.
                    if (GlobalMembers.ContainsOperator(parameters[1].Trim()))
                        param2 = "(" + parameters[1].Trim() + ")";
                    else
                        param2 = parameters[1].Trim();

                    string startAt = "";
                    bool param1IsSimple;

                    // Non-simple first arguments (those
                    // IsArrayDeclarationWithoutPointerInitialization accepts) get parentheses or
                    // System.Convert.ToString before their length is read.
                    if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(param1))
                    {
                        param1IsSimple = false;

                        if (param1IsString)
                        {
                            if (GlobalMembers.ContainsOperator(param1))
                            {
                                if (App.TargetLanguage == CodeLanguage.JavaCode)
                                    startAt = "(" + param1 + ").length() - " + param2;
                                else
                                    startAt = "(" + param1 + ").Length - " + param2;
                            }
                            else
                            {
                                if (App.TargetLanguage == CodeLanguage.JavaCode)
                                    startAt = param1 + ".length() - " + param2;
                                else
                                    startAt = param1 + ".Length - " + param2;
                            }
                        }
                        else
                            startAt = "System.Convert.ToString(" + param1 + ").Length - " + param2;
                    }
                    else
                    {
                        param1IsSimple = true;

                        if (App.TargetLanguage == CodeLanguage.JavaCode)
                            startAt = param1 + ".length() - " + param2;
                        else
                        {
                            string param2fix = parameters[1].Trim();
                            bool addedSubstring = false;
                            // Special case for Right(s, s.Length - k). The kept part starts
                            // exactly at k, so the length arithmetic is dropped and s.Substring(k)
                            // is emitted.
                            if (Extensions.StartsWithOrdinal(param2fix, param1 + ".Length"))
                            {
                                int substrParamIndex = param1.Length + ".Length".Length;
                                string substrParam = param2fix.Substring(substrParamIndex).Trim();
                                if (Extensions.StartsWith(substrParam, '-'))
                                {
                                    // Trace: with param1 "s" and a count of "s.Length - 3",
                                    // substrParam is first "- 3". Trimming leading '-' and spaces
                                    // leaves "3", which has no operator, so startAt becomes "3". A
                                    // count like "s.Length - (a + b)" yields startAt "a + b".
                                    substrParam = substrParam.TrimStart('-', ' ');

                                    if (GlobalMembers.IsEncapsulatedByParentheses(substrParam))
                                    {
                                        startAt = substrParam.Substring(1, substrParam.Length - 2).Trim();
                                        addedSubstring = true;
                                    }
                                    else if (!GlobalMembers.ContainsOperator(substrParam))
                                    {
                                        startAt = substrParam;
                                        addedSubstring = true;
                                    }
                                }
                            }

                            // If the special case does not apply, the general form s.Length - n is
                            // used.
                            if (!addedSubstring)
                                startAt = param1 + ".Length - " + param2;
                        }
                    }

                    // The replacement is inserted just after the call and the original span is
                    // removed afterwards. The removal lies to the left of the insertion, so
                    // startIndex and closeParenIndex stay valid for both edits.
                    int closeParenIndex = BracketHelper.FindMatchingClose(code, index, BracketType.Round);
                    if (param1IsSimple)
                    {
                        if (param1IsString || param1DataType.Length == 0)
                        {
                            if (App.TargetLanguage == CodeLanguage.JavaCode)
                                code = code.Insert(closeParenIndex + 1, param1 + ".substring(" + startAt + ")");
                            else
                                code = code.Insert(closeParenIndex + 1, param1 + ".Substring(" + startAt + ")");
                        }
                        else
                        {
                            if (App.TargetLanguage == CodeLanguage.JavaCode)
                                code = code.Insert(closeParenIndex + 1, param1 + ".toString().substring(" + startAt + ")");
                            else
                                code = code.Insert(closeParenIndex + 1, param1 + ".ToString().Substring(" + startAt + ")");
                        }
                    }
                    else if (param1IsString)
                    {
                        if (App.TargetLanguage == CodeLanguage.JavaCode)
                            code = code.Insert(closeParenIndex + 1, "(" + param1 + ").substring(" + startAt + ")");
                        else
                            code = code.Insert(closeParenIndex + 1, "(" + param1 + ").Substring(" + startAt + ")");
                    }
                    else
                        code = code.Insert(closeParenIndex + 1, "System.Convert.ToString(" + param1 + ").Substring(" + startAt + ")");

                    // remove the original Microsoft.VisualBasic.Strings.Right call
                    code = code.Remove(startIndex, (closeParenIndex + 1 - startIndex));

                    result = true;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Converts Left(str, n) to Substring(0, n) on the string. Under the strict option it instead
    /// renames the call to the helper class's Left.
    /// </summary>
    private static bool ConvertLeft(ref string code)
    {
        // Left(Str As String, Length As Integer) As String

        if (!StringFunctions.HasWordOfLength(code, "Left".Length))
            return false;

        bool result = false;
        int startIndex = code.Length;

        while (startIndex > 0 && (startIndex = Extensions.LastIndexOfOrdinal(code, "Microsoft.VisualBasic.Strings.Left(", startIndex - 1)) > -1)
        {
            int index = startIndex + "Microsoft.VisualBasic.Strings.Left".Length;

            int closeParenIndex = BracketHelper.FindMatchingClose(code, index, BracketType.Round);
            if (closeParenIndex == -1)
                return false;

            string arguments = BracketHelper.GetBracketContents(code, index, closeParenIndex).Trim();

            if (arguments.Length == 0) continue;

            string[] parameters = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
            if (parameters.Length == 2)
            {
                // In strict mode only the name is replaced, and the arguments are passed to the
                // helper as written.
                if (ConverterOptions.StrictStringFunctionCalls)
                {
                    StringFunctions.ReplaceAt(ref code, startIndex, "Microsoft.VisualBasic.Strings.Left".Length, HelperClasses.VBStringsClassName + ".Left");
                    result = true;
                }
                else
                {
                    string param1 = parameters[0].Trim();
                    string param2 = parameters[1].Trim();

                    string param1dataType = TypeInference.GetExpressionTypeName(param1, true);
                    bool param1IsString = TypeInference.GetDataType(param1dataType) == PrimitiveType.String;

                    bool param1IsSimple;
                    if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(param1))
                        param1IsSimple = false;
                    else
                        param1IsSimple = true;

                    // Simple first arguments are used directly, or with ToString() when their
                    // known type is not String. Other arguments are parenthesised if they are
                    // String, and otherwise cast or converted in the form each target language
                    // needs.
                    if (param1IsSimple)
                    {
                        if (param1IsString || param1dataType.Length == 0)
                        {
                            if (App.TargetLanguage == CodeLanguage.JavaCode)
                                code = code.Insert(closeParenIndex + 1, param1 + ".substring(0, " + param2 + ")");
                            else
                                code = code.Insert(closeParenIndex + 1, param1 + ".Substring(0, " + param2 + ")");
                        }
                        else
                        {
                            if (App.TargetLanguage == CodeLanguage.JavaCode)
                                code = code.Insert(closeParenIndex + 1, param1 + ".toString().substring(0, " + param2 + ")");
                            else
                                code = code.Insert(closeParenIndex + 1, param1 + ".ToString().Substring(0, " + param2 + ")");
                        }
                    }
                    else if (param1IsString)
                    {
                        if (App.TargetLanguage == CodeLanguage.JavaCode)
                            code = code.Insert(closeParenIndex + 1, "(" + param1 + ").substring(0, " + param2 + ")");
                        else
                            code = code.Insert(closeParenIndex + 1, "(" + param1 + ").Substring(0, " + param2 + ")");
                    }
                    else if (App.TargetLanguage == CodeLanguage.JavaCode)
                        code = code.Insert(closeParenIndex + 1, "((String)(" + param1 + ")).substring(0, " + param2 + ")");
                    else if (App.TargetLanguage == CodeLanguage.CSharpCode)
                        code = code.Insert(closeParenIndex + 1, "((string)(" + param1 + ")).Substring(0, " + param2 + ")");
                    else if (App.TargetLanguage == CodeLanguage.CPlusCode)
                        code = code.Insert(closeParenIndex + 1, "Convert::ToString(" + param1 + ").Substring(0, " + param2 + ")");

                    // remove the original Microsoft.VisualBasic.Strings.Left call
                    code = code.Remove(startIndex, (closeParenIndex + 1 - startIndex));

                    result = true;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Converts Format(value, style) with a literal style into value.ToString(format). Named VB
    /// styles are mapped to .NET standard format letters, and other literals are passed through as
    /// custom format strings.
    /// </summary>
    private static bool ConvertFormat(ref string code)
    {
        // Format(Expression As Object, Optional Style As String = "") As String
        // Format(Expression As Object, Optional Style As Microsoft.VisualBasic.FormatStyle = Microsoft.VisualBasic.FormatStyle.NoFormat) As String

        if (!StringFunctions.HasWordOfLength(code, "Format".Length))
            return false;

        bool result = false;
        int startIndex = code.Length;

        while (startIndex > 0 && (startIndex = Extensions.LastIndexOfOrdinal(code, "Microsoft.VisualBasic.Strings.Format(", startIndex - 1)) > -1)
        {
            int index = startIndex + "Microsoft.VisualBasic.Strings.Format".Length;

            string arguments = BracketHelper.GetBracketContents(code, index, BracketType.Round).Trim();

            if (arguments.Length == 0) continue;

            string[] parameters = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
            if (parameters.Length == 2)
            {
                string param1 = parameters[0].Trim();
                string param2 = parameters[1].Trim();
                string formatString = "";
                // Only a string-literal style is handled. With a variable style, or with a single
                // argument, formatString stays empty and the call is left as it is.
                if (StringFunctions.IsStringLiteral(param2))
                {
                    // The literal's surrounding quotes are stripped before matching. For example,
                    // "Currency" becomes "C" and "Short Date" becomes "d".
                    switch (param2.Substring(1, param2.Length - 2))
                    {
                        case "General Number":
                            formatString = "G";
                            break;

                        case "Currency":
                            formatString = "C";
                            break;

                        case "Scientific":
                            formatString = "E2";
                            break;

                        case "Fixed":
                            formatString = "F";
                            break;

                        case "Standard":
                            formatString = "N";
                            break;

                        case "General Date":
                            formatString = "G";
                            break;

                        case "Long Date":
                            formatString = "D";
                            break;

                        case "Short Date":
                            formatString = "d";
                            break;

                        case "Long Time":
                            formatString = "T";
                            break;

                        case "Short Time":
                            formatString = "t";
                            break;

                        case "P":
                        case "p":
                        case "Percent":
                        case "Yes/No":
                        case "True/False":
                        case "On/Off":
                            // These styles are left unconverted because their formatString is
                            // empty. An empty literal "" also falls through the default case to an
                            // empty format and stays unconverted.
                            formatString = ""; // these are left unconverted
                            break;

                        default:
                            // Any other literal is taken as a .NET format string as written.
                            // Format(x, "0.00") becomes x.ToString("0.00").
                            formatString = param2.Substring(1, param2.Length - 2);
                            break;
                    }
                }

                if (formatString.Length > 0)
                {
                    bool param1IsSimple;
                    if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(param1))
                        param1IsSimple = false;
                    else
                        param1IsSimple = true;

                    // The chosen format is put back in quotes for the emitted ToString argument.
                    formatString = "\"" + formatString + "\"";

                    // The new text is inserted after the call and the original call is then
                    // removed. A value that is not simple is parenthesised, as in (a +
                    // b).ToString("N").
                    int closeParenIndex = BracketHelper.FindMatchingClose(code, index, BracketType.Round);
                    if (param1IsSimple)
                        code = code.Insert(closeParenIndex + 1, param1 + ".ToString(" + formatString + ")");
                    else
                        code = code.Insert(closeParenIndex + 1, "(" + param1 + ").ToString(" + formatString + ")");

                    // remove the original Microsoft.VisualBasic.Strings.Format call
                    code = code.Remove(startIndex, (closeParenIndex + 1 - startIndex));

                    result = true;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Converts FormatDateTime(date[, namedFormat]) into date.ToString(format). The named format is
    /// recognised from the suffix of the enum member text.
    /// </summary>
    private static void ConvertFormatDateTime(ref string code)
    {
        // FormatDateTime(Expression As DateTime, Optional NamedFormat As Microsoft.VisualBasic.DateFormat = Microsoft.VisualBasic.DateFormat.GeneralDate) As String

        if (!StringFunctions.HasWordOfLength(code, "FormatDateTime".Length))
            return;

        int startIndex = code.Length;

        while (startIndex > 0 && (startIndex = Extensions.LastIndexOfOrdinal(code, "Microsoft.VisualBasic.Strings.FormatDateTime(", startIndex - 1)) > -1)
        {
            int index = startIndex + "Microsoft.VisualBasic.Strings.FormatDateTime".Length;

            int closeParenIndex = BracketHelper.FindMatchingClose(code, index, BracketType.Round);
            if (closeParenIndex == -1)
                return;

            string arguments = BracketHelper.GetBracketContents(code, index, closeParenIndex).Trim();

            if (arguments.Length == 0) continue;

            string formatString = "";

            string[] parameters = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
            // With no named format, VB's default GeneralDate is used, which maps to "G".
            if (parameters.Length == 1)
                formatString = "G";
            else if (parameters.Length == 2)
            {
                // The second argument is matched by its trailing member name. DateFormat.ShortTime
                // maps to the custom "HH:mm" and not to "t".
                string param2 = parameters[1].Trim();
                if (Extensions.EndsWithOrdinal(param2, ".GeneralDate"))
                    formatString = "G";
                else if (Extensions.EndsWithOrdinal(param2, ".LongDate"))
                    formatString = "D";
                else if (Extensions.EndsWithOrdinal(param2, ".ShortDate"))
                    formatString = "d";
                else if (Extensions.EndsWithOrdinal(param2, ".LongTime"))
                    formatString = "T";
                else if (Extensions.EndsWithOrdinal(param2, ".ShortTime"))
                    formatString = "HH:mm";
            }
            else
                continue;

            // The first argument is placed before .ToString without parentheses. Calls with three
            // or more arguments were skipped by the continue above.
            StringFunctions.ReplaceAt(ref code, startIndex, (closeParenIndex + 1 - startIndex), parameters[0].Trim() + ".ToString(\"" + formatString + "\")");
        }
    }

    /// <summary>
    /// Converts FormatCurrency(value) to a composite format with the "{0:C}" currency specifier.
    /// Only the one-argument form is rewritten.
    /// </summary>
    private static bool ConvertFormatCurrency(ref string code)
    {
        // FormatCurrency(Expression As Object, Optional NumDigitsAfterDecimal As Integer = -1, Optional IncludeLeadingDigit As Microsoft.VisualBasic.TriState = Microsoft.VisualBasic.TriState.UseDefault, Optional UseParensForNegativeNumbers As Microsoft.VisualBasic.TriState = Microsoft.VisualBasic.TriState.UseDefault, Optional GroupDigits As Microsoft.VisualBasic.TriState = Microsoft.VisualBasic.TriState.UseDefault) As String

        if (!StringFunctions.HasWordOfLength(code, "FormatCurrency".Length))
            return false;

        bool result = false;
        int startIndex = code.Length;

        while (startIndex > 0 && (startIndex = Extensions.LastIndexOfOrdinal(code, "Microsoft.VisualBasic.Strings.FormatCurrency(", startIndex - 1)) > -1)
        {
            int index = startIndex + "Microsoft.VisualBasic.Strings.FormatCurrency".Length;

            int closeParenIndex = BracketHelper.FindMatchingClose(code, index, BracketType.Round);
            if (closeParenIndex == -1)
                return false;

            string arguments = BracketHelper.GetBracketContents(code, index, closeParenIndex).Trim();

            if (arguments.Length == 0) continue;

            string[] parameters = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
            // Any optional arguments (digits, leading digit, parentheses, grouping) leave the call
            // unconverted, because "{0:C}" cannot express them.
            if (parameters.Length == 1)
            {
                string formatArg = parameters[0].Trim();
                if (!StringFunctions.IsNullLiteral(formatArg)) // don't do this one if the expression to format is a null literal because string.Format only takes objects
                {
                    if (App.TargetLanguage == CodeLanguage.CSharpCode)
                        StringFunctions.ReplaceAt(ref code, startIndex, (closeParenIndex + 1 - startIndex), "string.Format(\"{0:C}\", " + formatArg + ")");
                    else // C++.NET
                        StringFunctions.ReplaceAt(ref code, startIndex, (closeParenIndex + 1 - startIndex), "String::Format(\"{0:C}\", " + formatArg + ")");

                    result = true;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Converts FormatNumber(value[, digits]) to a composite format with the "{0:N}" or "{0:Nd}"
    /// number specifier.
    /// </summary>
    private static bool ConvertFormatNumber(ref string code)
    {
        // FormatNumber(Expression As Object, Optional NumDigitsAfterDecimal As Integer = -1, Optional IncludeLeadingDigit As Microsoft.VisualBasic.TriState = Microsoft.VisualBasic.TriState.UseDefault, Optional UseParensForNegativeNumbers As Microsoft.VisualBasic.TriState = Microsoft.VisualBasic.TriState.UseDefault, Optional GroupDigits As Microsoft.VisualBasic.TriState = Microsoft.VisualBasic.TriState.UseDefault) As String

        if (!StringFunctions.HasWordOfLength(code, "FormatNumber".Length))
            return false;

        bool result = false;
        int startIndex = code.Length;

        while (startIndex > 0 && (startIndex = Extensions.LastIndexOfOrdinal(code, "Microsoft.VisualBasic.Strings.FormatNumber(", startIndex - 1)) > -1)
        {
            int index = startIndex + "Microsoft.VisualBasic.Strings.FormatNumber".Length;

            int closeParenIndex = BracketHelper.FindMatchingClose(code, index, BracketType.Round);
            if (closeParenIndex == -1)
                return false;

            string arguments = BracketHelper.GetBracketContents(code, index, closeParenIndex).Trim();

            if (arguments.Length == 0) continue;

            string[] parameters = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
            // At most the first two VB arguments are supported. Calls that use the tri-state
            // options stay as VB calls.
            if (parameters.Length <= 2)
            {
                string formatArg = parameters[0].Trim();
                if (!StringFunctions.IsNullLiteral(formatArg)) // don't do this one if the expression to format is a null literal because string.Format only takes objects
                {
                    string restParams;
                    if (parameters.Length == 1)
                        restParams = "\"{0:N}\"";
                    else
                    {
                        string numOfDigits = parameters[1].Trim();
                        // The digit count must be an integer literal so it can be placed inside
                        // the format specifier. FormatNumber(x, 2) becomes string.Format("{0:N2}",
                        // x) for C#, and a variable count skips the call.
                        if (NumberUtilities.IsIntegerLiteral(numOfDigits))
                            restParams = "\"{0:N" + numOfDigits + "}\"";
                        else
                            continue;
                    }

                    if (App.TargetLanguage == CodeLanguage.CSharpCode)
                        StringFunctions.ReplaceAt(ref code, startIndex, (closeParenIndex + 1 - startIndex), "string.Format(" + restParams + ", " + formatArg + ")");
                    else // C++.NET
                        StringFunctions.ReplaceAt(ref code, startIndex, (closeParenIndex + 1 - startIndex), "String::Format(" + restParams + ", " + formatArg + ")");

                    result = true;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Converts Mid(str, start[, length]) used as a value into Substring, with the start made
    /// 0-based. Under the strict option it renames the call to the helper class's Mid.
    /// </summary>
    private static bool ConvertMid(ref string code)
    {
        // Mid(Str As String, Start As Integer, Length As Integer) As String
        // Mid(Str As String, Start As Integer) As String

        if (!StringFunctions.HasWordOfLength(code, "Mid".Length))
            return false;

        bool result = false;
        int startIndex = code.Length;

        while (startIndex > 0 && (startIndex = Extensions.LastIndexOfOrdinal(code, "Microsoft.VisualBasic.Strings.Mid(", startIndex - 1)) > -1)
        {
            int index = startIndex + "Microsoft.VisualBasic.Strings.Mid".Length;

            int closeParenIndex = BracketHelper.FindMatchingClose(code, index, BracketType.Round);

            // A Mid call followed by a single '=' (but not '==') is the target of an assignment.
            // It is left for ConvertMidStatement, since rewriting it to Substring would produce an
            // assignment to a method call.
            if (closeParenIndex + 1 < code.Length && !Extensions.StartsWithOrdinal(code.Substring(closeParenIndex + 1).TrimStart(), "==") && Extensions.StartsWith(code.Substring(closeParenIndex + 1).TrimStart(), '='))
                continue;

            string arguments = BracketHelper.GetBracketContents(code, index, closeParenIndex).Trim();

            if (arguments.Length == 0) continue;

            string[] parameters = StringFunctions.SplitOutsideBrackets(arguments, ',', false); // split on commas outside of string literals
            if (parameters.Length > 1)
            {
                // Calls with only one argument are left unchanged. In strict mode only the name
                // changes, and the 1-based start is kept for the helper.
                if (ConverterOptions.StrictStringFunctionCalls)
                {
                    StringFunctions.ReplaceAt(ref code, startIndex, "Microsoft.VisualBasic.Strings.Mid".Length, HelperClasses.VBStringsClassName + ".Mid");
                    result = true;
                }
                else
                {
                    string strToMid = parameters[0].Trim();

                    string strToMidDataType = TypeInference.GetExpressionTypeName(strToMid, true);
                    bool strToMidIsString = TypeInference.GetDataType(strToMidDataType) == PrimitiveType.String;

                    bool strToMidIsSimple;
                    if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(strToMid))
                        strToMidIsSimple = false;
                    else
                        strToMidIsSimple = true;

                    // SubtractOne converts VB's 1-based start into Substring's 0-based start
                    // index.
                    string fromPosition = NumberUtilities.SubtractOne(parameters[1].Trim());

                    // remove the original Microsoft.VisualBasic.Strings.Mid call
                    code = code.Remove(startIndex, (closeParenIndex + 1 - startIndex));

                    // Here the original call is removed first and the new text is inserted at
                    // startIndex. Because both edits happen at the same position, no index has to
                    // be adjusted. Mid(s, i, n) becomes s.Substring(<i less one>, n).
                    if (parameters.Length == 3) // there is a length parameter
                    {
                        string lengthParam = parameters[2].Trim();

                        if (strToMidIsSimple)
                        {
                            // A simple argument whose known type is not String gets ToString(). A
                            // String or unknown type is used directly. Non-simple arguments are
                            // parenthesised, cast or converted according to the target language.
                            if (!strToMidIsString && strToMidDataType.Length > 0)
                            {
                                if (App.TargetLanguage == CodeLanguage.JavaCode)
                                    code = code.Insert(startIndex, strToMid + ".toString().substring(" + fromPosition + ", " + lengthParam + ")");
                                else
                                    code = code.Insert(startIndex, strToMid + ".ToString().Substring(" + fromPosition + ", " + lengthParam + ")");
                            }
                            else
                            {
                                if (App.TargetLanguage == CodeLanguage.JavaCode)
                                    code = code.Insert(startIndex, strToMid + ".substring(" + fromPosition + ", " + lengthParam + ")");
                                else
                                    code = code.Insert(startIndex, strToMid + ".Substring(" + fromPosition + ", " + lengthParam + ")");
                            }
                        }
                        else
                        {
                            if (strToMidIsString)
                            {
                                if (App.TargetLanguage == CodeLanguage.JavaCode)
                                    code = code.Insert(startIndex, "(" + strToMid + ").substring(" + fromPosition + ", " + lengthParam + ")");
                                else
                                    code = code.Insert(startIndex, "(" + strToMid + ").Substring(" + fromPosition + ", " + lengthParam + ")");
                            }
                            else if (App.TargetLanguage == CodeLanguage.JavaCode)
                                code = code.Insert(startIndex, "((String)(" + strToMid + ")).substring(" + fromPosition + ", " + lengthParam + ")");
                            else if (App.TargetLanguage == CodeLanguage.CSharpCode)
                                code = code.Insert(startIndex, "((string)(" + strToMid + ")).Substring(" + fromPosition + ", " + lengthParam + ")");
                            else if (App.TargetLanguage == CodeLanguage.CPlusCode)
                                code = code.Insert(startIndex, "Convert::ToString(" + strToMid + ").Substring(" + fromPosition + ", " + lengthParam + ")");
                        }
                    }
                    else
                    {
                        if (strToMidIsSimple)
                        {
                            if (!strToMidIsString && strToMidDataType.Length > 0)
                            {
                                if (App.TargetLanguage == CodeLanguage.JavaCode)
                                    code = code.Insert(startIndex, strToMid + ".toString().substring(" + fromPosition + ")");
                                else
                                    code = code.Insert(startIndex, strToMid + ".ToString().Substring(" + fromPosition + ")");
                            }
                            else
                            {
                                if (App.TargetLanguage == CodeLanguage.JavaCode)
                                    code = code.Insert(startIndex, strToMid + ".substring(" + fromPosition + ")");
                                else
                                    code = code.Insert(startIndex, strToMid + ".Substring(" + fromPosition + ")");
                            }
                        }
                        else
                        {
                            if (strToMidIsString)
                            {
                                if (App.TargetLanguage == CodeLanguage.JavaCode)
                                    code = code.Insert(startIndex, "(" + strToMid + ").substring(" + fromPosition + ")");
                                else
                                    code = code.Insert(startIndex, "(" + strToMid + ").Substring(" + fromPosition + ")");
                            }
                            else if (App.TargetLanguage == CodeLanguage.JavaCode)
                                code = code.Insert(startIndex, "((String)(" + strToMid + ")).substring(" + fromPosition + ")");
                            else if (App.TargetLanguage == CodeLanguage.CSharpCode)
                                code = code.Insert(startIndex, "((string)(" + strToMid + ")).Substring(" + fromPosition + ")");
                            else if (App.TargetLanguage == CodeLanguage.CPlusCode)
                                code = code.Insert(startIndex, "Convert::ToString(" + strToMid + ").Substring(" + fromPosition + ")");
                        }
                    }

                    result = true;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Converts three-argument Replace(expr, find, replacement) into a member Replace call on the
    /// expression. A four-argument call only sets hasStartParameter and is not rewritten.
    /// </summary>
    private static bool ConvertReplace(ref string code, ref bool hasStartParameter)
    {
        // Replace(Expression As String, Find As String, Replacement As String, Optional Start As Integer = 1, Optional Count As Integer = -1, Optional Compare As CompareMethod = CompareMethod.Binary) As String

        if (!StringFunctions.HasWordOfLength(code, "Replace".Length))
            return false;

        bool result = false;
        int startIndex = code.Length;

        while (startIndex > 0 && (startIndex = Extensions.LastIndexOfOrdinal(code, "Microsoft.VisualBasic.Strings.Replace(", startIndex - 1)) > -1)
        {
            int index = startIndex + "Microsoft.VisualBasic.Strings.Replace".Length;

            int closeParenIndex = BracketHelper.FindMatchingClose(code, index, BracketType.Round);
            if (closeParenIndex == -1)
                return false;

            string arguments = BracketHelper.GetBracketContents(code, index, closeParenIndex).Trim();

            if (arguments.Length == 0) continue;

            string[] parameters = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
            // A four-argument call has a start position. Calls with five or six arguments are
            // neither converted nor flagged.
            if (parameters.Length == 4)
            {
                hasStartParameter = true;
            }
            else if (parameters.Length == 3)
            {
                // In strict mode the call is renamed to the helper class's Replace with its
                // arguments unchanged.
                if (ConverterOptions.StrictStringFunctionCalls)
                {
                    StringFunctions.ReplaceAt(ref code, startIndex, "Microsoft.VisualBasic.Strings.Replace".Length, HelperClasses.VBStringsClassName + ".Replace");
                    result = true;
                }
                else
                {
                    string param1 = parameters[0].Trim();
                    string param2 = parameters[1].Trim();
                    string param3 = parameters[2].Trim();

                    string param1dataType = TypeInference.GetExpressionTypeName(param1, true);
                    bool param1IsString = TypeInference.GetDataType(param1dataType) == PrimitiveType.String;

                    bool param1IsSimple;
                    if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(param1))
                        param1IsSimple = false;
                    else
                        param1IsSimple = true;

                    // The target expression is chosen as in ConvertLeft and ConvertMid. Replace(s,
                    // "a", "b") becomes s.Replace("a", "b"), and Java uses replace or toString()
                    // for the member names.
                    if (param1IsSimple)
                    {
                        if (param1IsString || param1dataType.Length == 0)
                        {
                            if (App.TargetLanguage == CodeLanguage.JavaCode)
                                code = code.Insert(closeParenIndex + 1, param1 + ".replace(" + param2 + ", " + param3 + ")");
                            else
                                code = code.Insert(closeParenIndex + 1, param1 + ".Replace(" + param2 + ", " + param3 + ")");
                        }
                        else
                        {
                            if (App.TargetLanguage == CodeLanguage.JavaCode)
                                code = code.Insert(closeParenIndex + 1, param1 + ".toString().replace(" + param2 + ", " + param3 + ")");
                            else
                                code = code.Insert(closeParenIndex + 1, param1 + ".ToString().Replace(" + param2 + ", " + param3 + ")");
                        }
                    }
                    else if (param1IsString)
                    {
                        if (App.TargetLanguage == CodeLanguage.JavaCode)
                            code = code.Insert(closeParenIndex + 1, "(" + param1 + ").replace(" + param2 + ", " + param3 + ")");
                        else
                            code = code.Insert(closeParenIndex + 1, "(" + param1 + ").Replace(" + param2 + ", " + param3 + ")");
                    }
                    else if (App.TargetLanguage == CodeLanguage.JavaCode)
                        code = code.Insert(closeParenIndex + 1, "((String)(" + param1 + ")).replace(" + param2 + ", " + param3 + ")");
                    else if (App.TargetLanguage == CodeLanguage.CSharpCode)
                        code = code.Insert(closeParenIndex + 1, "((string)(" + param1 + ")).Replace(" + param2 + ", " + param3 + ")");
                    else if (App.TargetLanguage == CodeLanguage.CPlusCode)
                        code = code.Insert(closeParenIndex + 1, "Convert::ToString(" + param1 + ").Replace(" + param2 + ", " + param3 + ")");

                    // remove the original Microsoft.VisualBasic.Strings.Replace call
                    code = code.Remove(startIndex, (closeParenIndex + 1 - startIndex));

                    result = true;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Converts InStr into IndexOf(...) + 1, so the result matches VB's 1-based position, with 0
    /// for not found (IndexOf's -1 plus 1). The optional start argument becomes a 0-based offset,
    /// and text compare uses OrdinalIgnoreCase.
    /// </summary>
    private static bool ConvertInStr(ref string code)
    {
        // InStr(String1 As String, String2 As String, Optional Compare As Microsoft.VisualBasic.CompareMethod = Binary) As Integer
        // InStr(Start As Integer, String1 As String, String2 As String, Optional Compare As Microsoft.VisualBasic.CompareMethod = Binary) As Integer

        if (!StringFunctions.HasWordOfLength(code, "InStr".Length))
            return false;

        bool result = false;
        int startIndex = code.Length;

        while (startIndex > 0 && (startIndex = Extensions.LastIndexOfOrdinal(code, "Microsoft.VisualBasic.Strings.InStr(", startIndex - 1)) > -1)
        {
            int index = startIndex + "Microsoft.VisualBasic.Strings.InStr".Length;

            string arguments = BracketHelper.GetBracketContents(code, index, BracketType.Round).Trim();

            if (arguments.Length == 0) continue;

            string[] parameters = StringFunctions.SplitOutsideBrackets(arguments, ',', false); // split on commas outside of string literals

            string offset = "", containerString = "", toFind = "";
            bool caseInsensitive = false;

            // Only two to four arguments are handled. The cases below decide which argument is the
            // start, the container and the search text.
            if (parameters.Length >= 2 && parameters.Length <= 4)
            {
                // With two arguments, InStr(s, find) searches from the beginning, and offset "0"
                // is later omitted from the IndexOf call.
                if (parameters.Length == 2)
                {
                    offset = "0";
                    containerString = parameters[0].Trim();
                    toFind = parameters[1].Trim();
                    caseInsensitive = false;
                }
                else if (parameters.Length == 4)
                {
                    // With four arguments, the start comes first and is made 0-based. Any compare
                    // value other than Binary or vbBinaryCompare is taken as case-insensitive.
                    offset = NumberUtilities.SubtractOne(parameters[0]); // convert the 1-based start position to 0-based
                    containerString = parameters[1].Trim();
                    toFind = parameters[2].Trim();
                    if (StringFunctions.EndsWithWord(parameters[3].Trim(), "BINARY", true, false) || StringFunctions.EndsWithWord(parameters[3].Trim(), "VBBINARYCOMPARE", true, false))
                        caseInsensitive = false;
                    else
                        caseInsensitive = true;
                }
                else if (parameters.Length == 3)
                {
                    // A three-argument call is ambiguous. If the last argument ends in a
                    // compare-method word, the call is read as (string, find, compare). Otherwise
                    // it is read as (start, string, find) with binary comparison.
                    if (StringFunctions.EndsWithWord(parameters[2].Trim(), "BINARY", true, false) || StringFunctions.EndsWithWord(parameters[2].Trim(), "VBBINARYCOMPARE", true, false) || StringFunctions.EndsWithWord(parameters[2].Trim(), "TEXT", true, false) || StringFunctions.EndsWithWord(parameters[2].Trim(), "VBTEXTCOMPARE", true, false))
                    {
                        offset = "0";
                        containerString = parameters[0].Trim();
                        toFind = parameters[1].Trim();

                        if (StringFunctions.EndsWithWord(parameters[2].Trim(), "BINARY", true, false) || StringFunctions.EndsWithWord(parameters[2].Trim(), "VBBINARYCOMPARE", true, false))
                            caseInsensitive = false;
                        else
                            caseInsensitive = true;
                    }
                    else
                    {
                        offset = NumberUtilities.SubtractOne(parameters[0]); // convert the 1-based start position to 0-based
                        containerString = parameters[1].Trim();
                        toFind = parameters[2].Trim();
                        caseInsensitive = false;
                    }
                }

                // A container whose known type is not String gets ToString(), so IndexOf is called
                // on a string. An unknown type is used as it is.
                string containerStringDataType = TypeInference.GetExpressionTypeName(containerString, true);
                bool containerStringIsString = TypeInference.GetDataType(containerStringDataType) == PrimitiveType.String;
                string containerStringConversion;
                if (containerStringIsString || containerStringDataType.Length == 0)
                    containerStringConversion = containerString;
                else if (App.TargetLanguage == CodeLanguage.JavaCode)
                    containerStringConversion = containerString + ".toString()";
                else
                    containerStringConversion = containerString + ".ToString()";

                // For targets other than C#, case-insensitive search also upper-cases both the
                // container and the search text. Arguments that
                // IsArrayDeclarationWithoutPointerInitialization accepts are parenthesised first,
                // so the upper-case call applies to the whole expression.
                if (caseInsensitive && App.TargetLanguage != CodeLanguage.CSharpCode)
                {
                    string toUpperCloser;
                    if (App.TargetLanguage == CodeLanguage.JavaCode)
                        toUpperCloser = "toUpperCase()";
                    else
                        toUpperCloser = "ToUpper()";

                    if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(containerStringConversion))
                        containerStringConversion = "(" + containerStringConversion + ")." + toUpperCloser;
                    else
                        containerStringConversion += "." + toUpperCloser;

                    if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(toFind))
                        toFind = "(" + toFind + ")." + toUpperCloser;
                    else
                        toFind += "." + toUpperCloser;
                }

                int closeParenIndex = BracketHelper.FindMatchingClose(code, index, BracketType.Round);
                // NeedsParentheses decides whether the "... + 1" result must be wrapped to keep
                // its meaning among the surrounding operators.
                bool addParens = NeedsParentheses(code, startIndex, closeParenIndex);
                string newFindStr;
                // Worked example: InStr(3, s, "x") with binary compare gives s.IndexOf("x", <3
                // less one>) + 1. The offset is left out when it is "0".
                if (caseInsensitive)
                {
                    if (ConverterOptions.StrictStringFunctionCalls)
                        newFindStr = (addParens ? "(" : "") + ConverterOptions.GuardStringFunctionCall(containerStringConversion) + ".IndexOf(" + toFind + (offset == "0" ? "" : ", " + offset) + ", System.StringComparison.OrdinalIgnoreCase) + 1" + (addParens ? ")" : "");
                    else
                        newFindStr = (addParens ? "(" : "") + containerStringConversion + ".IndexOf(" + toFind + (offset == "0" ? "" : ", " + offset) + ", System.StringComparison.OrdinalIgnoreCase) + 1" + (addParens ? ")" : "");
                }
                else
                {
                    if (ConverterOptions.StrictStringFunctionCalls)
                        newFindStr = (addParens ? "(" : "") + ConverterOptions.GuardStringFunctionCall(containerStringConversion) + ".IndexOf(" + toFind + (offset == "0" ? "" : ", " + offset) + ") + 1" + (addParens ? ")" : "");
                    else
                        newFindStr = (addParens ? "(" : "") + containerStringConversion + ".IndexOf(" + toFind + (offset == "0" ? "" : ", " + offset) + ") + 1" + (addParens ? ")" : "");
                }

                StringFunctions.ReplaceAt(ref code, startIndex, (closeParenIndex + 1 - startIndex), newFindStr);

                // If the call already sat inside its own parentheses, the added pair would double
                // them. This Replace over the whole text collapses "((...))" back to one pair.
                if (addParens)
                    code = code.Replace("(" + newFindStr + ")", newFindStr);

                result = true;
            }
        }

        // A common VB idiom subtracts 1 from InStr. Removing every " + 1 - 1" turns x = InStr(s,
        // "a") - 1 into x = s.IndexOf("a").
        if (result)
            StringFunctions.ReplaceWord(ref code, " + 1 - 1", "", true, false, true);

        return result;
    }

    /// <summary>
    /// Converts InStrRev into LastIndexOf(...) + 1. A start of -1, or none, means search from the
    /// end. Any other start is made 0-based, and text compare uses OrdinalIgnoreCase.
    /// </summary>
    private static bool ConvertInStrRev(ref string code)
    {
        // InStrRev(StringCheck As String, StringMatch As String, Optional Start As Integer = -1, Optional Compare As CompareMethod = CompareMethod.Binary) As Integer

        if (!StringFunctions.HasWordOfLength(code, "InStrRev".Length))
            return false;

        bool result = false;
        int startIndex = code.Length;

        while (startIndex > 0 && (startIndex = Extensions.LastIndexOfOrdinal(code, "Microsoft.VisualBasic.Strings.InStrRev(", startIndex - 1)) > -1)
        {
            int index = startIndex + "Microsoft.VisualBasic.Strings.InStrRev".Length;

            string arguments = BracketHelper.GetBracketContents(code, index, BracketType.Round).Trim();

            if (arguments.Length == 0) continue;

            string[] parameters = StringFunctions.SplitOutsideBrackets(arguments, ',', false); // split on commas outside of string literals
            if (parameters.Length >= 2 && parameters.Length <= 4)
            {
                bool caseInsensitive = false;
                string startAt = "";

                string firstParameter = parameters[0].Trim();
                string secondParameter = parameters[1].Trim();

                // Without a start argument, startAt is set to "-1", which selects the LastIndexOf
                // overload that takes no start index.
                if (parameters.Length == 2) // no start index
                {
                    startAt = "-1";
                    caseInsensitive = false;
                }
                else if (parameters.Length >= 3) // there is a start index
                {
                    // An explicit -1 start is VB's "from the end" value and is kept as the marker.
                    // Other start values are made 0-based.
                    if (parameters[2].Trim() == "-1")
                        startAt = "-1";
                    else
                        startAt = NumberUtilities.SubtractOne(parameters[2].Trim()); // convert the 1-based start position to 0-based

                    if (parameters.Length == 4)
                    {
                        if (StringFunctions.EndsWithWord(parameters[3].Trim(), "BINARY", true, false) || StringFunctions.EndsWithWord(parameters[3].Trim(), "VBBINARYCOMPARE", true, false))
                            caseInsensitive = false;
                        else
                            caseInsensitive = true;
                    }
                    else
                        caseInsensitive = false;
                }

                string fistParamDataType = TypeInference.GetExpressionTypeName(firstParameter, true);
                bool firstParamIsString = TypeInference.GetDataType(fistParamDataType) == PrimitiveType.String;

                string firstParamConversion;
                if (firstParamIsString || fistParamDataType.Length == 0)
                    firstParamConversion = firstParameter;
                else if (App.TargetLanguage == CodeLanguage.JavaCode)
                    firstParamConversion = firstParameter + ".toString()";
                else
                    firstParamConversion = firstParameter + ".ToString()";

                // As in ConvertInStr, targets other than C# also upper-case both strings for a
                // case-insensitive search.
                string toUpperCloser;
                if (caseInsensitive && App.TargetLanguage != CodeLanguage.CSharpCode)
                {
                    if (App.TargetLanguage == CodeLanguage.JavaCode)
                        toUpperCloser = "toUpperCase()";
                    else
                        toUpperCloser = "ToUpper()";

                    if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(firstParamConversion))
                        firstParamConversion = "(" + firstParamConversion + ")." + toUpperCloser;
                    else
                        firstParamConversion += "." + toUpperCloser;

                    if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(secondParameter))
                        secondParameter = "(" + secondParameter + ")." + toUpperCloser;
                    else
                        secondParameter += "." + toUpperCloser;
                }

                int closeParenIndex = BracketHelper.FindMatchingClose(code, index, BracketType.Round);
                bool addParens = NeedsParentheses(code, startIndex, closeParenIndex);
                string newFindStr;
                // The -1 marker selects the LastIndexOf form without a start index. Otherwise the
                // 0-based start is passed, and OrdinalIgnoreCase is added when the search is
                // case-insensitive.
                if (startAt == "-1")
                {
                    if (caseInsensitive)
                    {
                        if (ConverterOptions.StrictStringFunctionCalls)
                            newFindStr = (addParens ? "(" : "") + ConverterOptions.GuardStringFunctionCall(firstParamConversion) + ".LastIndexOf(" + secondParameter + ", System.StringComparison.OrdinalIgnoreCase) + 1" + (addParens ? ")" : "");
                        else
                            newFindStr = (addParens ? "(" : "") + firstParamConversion + ".LastIndexOf(" + secondParameter + ", System.StringComparison.OrdinalIgnoreCase) + 1" + (addParens ? ")" : "");
                    }
                    else
                    {
                        if (ConverterOptions.StrictStringFunctionCalls)
                            newFindStr = (addParens ? "(" : "") + ConverterOptions.GuardStringFunctionCall(firstParamConversion) + ".LastIndexOf(" + secondParameter + ") + 1" + (addParens ? ")" : "");
                        else
                            newFindStr = (addParens ? "(" : "") + firstParamConversion + ".LastIndexOf(" + secondParameter + ") + 1" + (addParens ? ")" : "");
                    }
                }
                else if (caseInsensitive)
                {
                    if (ConverterOptions.StrictStringFunctionCalls)
                        newFindStr = (addParens ? "(" : "") + ConverterOptions.GuardStringFunctionCall(firstParamConversion) + ".LastIndexOf(" + secondParameter + ", " + startAt + ", System.StringComparison.OrdinalIgnoreCase) + 1" + (addParens ? ")" : "");
                    else
                        newFindStr = (addParens ? "(" : "") + firstParamConversion + ".LastIndexOf(" + secondParameter + ", " + startAt + ", System.StringComparison.OrdinalIgnoreCase) + 1" + (addParens ? ")" : "");
                }
                else
                {
                    if (ConverterOptions.StrictStringFunctionCalls)
                        newFindStr = (addParens ? "(" : "") + ConverterOptions.GuardStringFunctionCall(firstParamConversion) + ".LastIndexOf(" + secondParameter + ", " + startAt + ") + 1" + (addParens ? ")" : "");
                    else
                        newFindStr = (addParens ? "(" : "") + firstParamConversion + ".LastIndexOf(" + secondParameter + ", " + startAt + ") + 1" + (addParens ? ")" : "");
                }

                StringFunctions.ReplaceAt(ref code, startIndex, (closeParenIndex + 1 - startIndex), newFindStr);

                if (addParens)
                    code = code.Replace("(" + newFindStr + ")", newFindStr);

                result = true;
            }
        }

        // As in ConvertInStr, every " + 1 - 1" left by an InStrRev(...) - 1 idiom is removed.
        if (result)
            StringFunctions.ReplaceWord(ref code, " + 1 - 1", "", true, false, true);

        return result;
    }

    /// <summary>
    /// Decides whether a rewritten "IndexOf(...) + 1" must be wrapped. It returns false only when
    /// the call is at the very start of the text, or when both neighbours allow the unwrapped sum.
    /// </summary>
    private static bool NeedsParentheses(string code, int startIndex, int closeParenIndex)
    {
        // the replacement needs no parentheses when it is bounded on both sides by a delimiter or certain operators

        if (startIndex == 0)
            return false;

        // The character before the call must be one of + - < > , = ( for the unwrapped form to be
        // considered. For any other character, such as '*', the method returns true.
        switch (StringFunctions.PreviousNonWhitespaceChar(code, startIndex - 1))
        {
            case '+':
            case '-':
            case '<':
            case '>':
            case ',':
            case '=':
            case '(':
                // A call that ends the text needs no closing-side check, so it is left unwrapped.
                if (closeParenIndex == code.Length - 1)
                    return false;

                // The character after the call must be one of + - < > , = ) !. For x = InStr(a, b)
                // > 0, the '=' before and '>' after give false, so no parentheses are added.
                switch (StringFunctions.NextNonWhitespaceChar(code, closeParenIndex + 1))
                {
                    case '+':
                    case '-':
                    case '<':
                    case '>':
                    case ',':
                    case '=':
                    case ')':
                    case '!':
                        return false;
                }
                break;
        }

        // Reached when either neighbour is not in its list. For y * InStr(a, b) the result is
        // true, which yields y * (a.IndexOf(b) + 1).
        return true;
    }

    /// <summary>
    /// Converts Split to the .NET member Split on the string. The delimiter must be a single
    /// character, which is expanded to both letter cases for case-insensitive splitting, and a
    /// limit other than -1 is passed as a count.
    /// </summary>
    private static bool ConvertSplit(ref string code)
    {
        // Split(Expression As String, Optional Delimiter As String = " ") As String()
        // Split(Expression As String, Delimiter As String, Limit As Integer, Optional Compare As CompareMethod = CompareMethod.Binary) As String()

        if (!StringFunctions.HasWordOfLength(code, "Split".Length))
            return false;

        bool result = false;
        int startIndex = code.Length;

        while (startIndex > 0 && (startIndex = Extensions.LastIndexOfOrdinal(code, "Microsoft.VisualBasic.Strings.Split(", startIndex - 1)) > -1)
        {
            int index = startIndex + "Microsoft.VisualBasic.Strings.Split".Length;

            string parameters = BracketHelper.GetBracketContents(code, index, BracketType.Round).Trim();

            if (parameters.Length == 0) continue;

            string[] parameterList = StringFunctions.SplitOutsideBrackets(parameters, ',', false); // split on commas outside of string literals
            // One to four arguments are accepted. With one argument the delimiter defaults to a
            // space char literal.
            if (parameterList.Length > 0 && parameterList.Length <= 4)
            {
                string strToSplit = parameterList[0].Trim();

                bool delimiterIsLiteral = false;
                string delimiter = "";
                if (parameterList.Length > 1)
                {
                    delimiter = parameterList[1].Trim();
                    // A delimiter must be a character-style literal or an expression inferred as
                    // Char. Anything else, such as a multi-character string variable, leaves the
                    // call unconverted.
                    if (StringFunctions.IsCharStringLiteral(delimiter))
                    {
                        delimiterIsLiteral = true;
                        // A one-character string literal such as "," (length 3) gets a c appended,
                        // becoming the char literal ",", which is the element form the char-array
                        // Split overloads take.
                        if (StringFunctions.IsStringLiteral(delimiter) && delimiter.Length == 3)
                            delimiter += "c"; // convert the string literal to a character literal for a char[] array
                    }
                    else if (TypeInference.GetExpressionDataType(delimiter) != PrimitiveType.Char)
                        continue;
                }
                else
                    delimiter = "\" \"c";

                string limitStr;
                // VB's limit of -1 means no limit, which is the same as passing none. Any other
                // limit text is kept and forces the char-array overload with a count.
                if (parameterList.Length > 2)
                {
                    limitStr = parameterList[2].Trim();
                    if (limitStr == "-1") // -1 means no limit in VB
                        limitStr = "";
                }
                else
                    limitStr = "";

                bool isCaseInsensitive;
                // The compare argument counts as case-insensitive unless it ends in Binary or
                // vbBinaryCompare.
                if (parameterList.Length == 4)
                {
                    if (StringFunctions.EndsWithWord(parameterList[3].Trim(), "BINARY", true, false) || StringFunctions.EndsWithWord(parameterList[3].Trim(), "VBBINARYCOMPARE", true, false))
                        isCaseInsensitive = false;
                    else
                        isCaseInsensitive = true;
                }
                else
                    isCaseInsensitive = false;

                string stringDataType = TypeInference.GetExpressionTypeName(strToSplit, true);
                bool splitStrIsString = TypeInference.GetDataType(stringDataType) == PrimitiveType.String;

                string strToSplitExpr;
                if (splitStrIsString || stringDataType.Length == 0)
                    strToSplitExpr = strToSplit;
                else if (App.TargetLanguage == CodeLanguage.JavaCode)
                    strToSplitExpr = strToSplit + ".toString()";
                else
                    strToSplitExpr = strToSplit + ".ToString()";

                // An expression containing an operator is parenthesised so that .Split applies to
                // the whole expression.
                if (GlobalMembers.ContainsOperator(strToSplitExpr))
                    strToSplitExpr = "(" + strToSplitExpr + ")";

                string newExpression;
                if (isCaseInsensitive)
                {
                    // A literal letter delimiter is split into both cases, so "a"c becomes "a"c,
                    // "A"c. A character whose lower and upper forms are equal, such as ',', is
                    // left as one delimiter. A non-literal delimiter gets ToLower and ToUpper
                    // calls in the target's syntax.
                    if (delimiterIsLiteral)
                    {
                        char split = delimiter[1];
                        if (split.ToString().ToLower() != delimiter[1].ToString().ToUpper())
                            delimiter = "\"" + delimiter[1].ToString().ToLower() + "\"c, \"" + delimiter[1].ToString().ToUpper() + "\"c";
                    }
                    else if (App.TargetLanguage == CodeLanguage.JavaCode)
                        delimiter = "Character.toLowerCase(" + delimiter + "), Character.toUpperCase(" + delimiter + ")";
                    else if (App.TargetLanguage == CodeLanguage.CPlusCode)
                        delimiter = "Char::ToLower(" + delimiter + "), Char::ToUpper(" + delimiter + ")";
                    else
                        delimiter = "char.ToLower(" + delimiter + "), char.ToUpper(" + delimiter + ")";
                }

                // With a limit, the delimiters are wrapped in new char[] {...} to reach the
                // overload with a count. Without one, they are passed directly as the params
                // argument.
                if (ConverterOptions.StrictStringFunctionCalls)
                {
                    if (limitStr.Length > 0)
                        newExpression = ConverterOptions.GuardStringFunctionCall(strToSplitExpr) + ".Split(new char[] {" + delimiter + "}, " + limitStr + ")";
                    else
                        newExpression = ConverterOptions.GuardStringFunctionCall(strToSplitExpr) + ".Split(" + delimiter + ")";
                }
                else
                {
                    if (limitStr.Length > 0)
                        newExpression = strToSplitExpr + ".Split(new char[] {" + delimiter + "}, " + limitStr + ")";
                    else
                        newExpression = strToSplitExpr + ".Split(" + delimiter + ")";
                }

                int closeParenIndex = BracketHelper.FindMatchingClose(code, index, BracketType.Round);
                StringFunctions.ReplaceAt(ref code, startIndex, (closeParenIndex + 1 - startIndex), newExpression);

                result = true;
            }
        }

        return result;
    }

    /// <summary>
    /// Converts a Mid statement, Mid(s, start[, length]) = value, into a call to the conversion
    /// helper's MidStatement. The target string is passed by ref so the helper can update it.
    /// </summary>
    internal static void ConvertMidStatement(ref string code)
    {
        // Mid(Str As String, Start As Integer, Length As Integer) As String
        // Mid(Str As String, Start As Integer) As String

        if (code.IndexOf('(') == -1)
            return;

        // Only lines that begin with the word Mid are handled, since the statement form has Mid on
        // the left of the assignment.
        if (!StringFunctions.StartsWithWord(code.TrimStart(), "Mid")) // must be on the left side of the assigment, since this is a statement
            return;

        // The first "Mid(" is found without regard to case. Its '(' and the matching ')' bound the
        // argument list.
        int midKeywordIndex = Extensions.IndexOfIgnoreCase(code, "Mid(", 0);

        int openParenIndex = code.IndexOf('(', midKeywordIndex + "Mid".Length);
        int closeParenIndex = BracketHelper.FindMatchingClose(code, openParenIndex, BracketType.Round);

        // The first '=' after the closing parenthesis is taken as the assignment operator. If
        // there is none, IndexOf gives -1 and the line is left unchanged.
        int equalSignIndex = code.IndexOf('=', closeParenIndex + 1);

        // The '=' must lie beyond the character directly after ')'. With one space between, as in
        // "Mid(s, 1) = x", the condition holds.
        if (equalSignIndex > (closeParenIndex + 1))
        {
            string arguments = BracketHelper.GetBracketContents(code, openParenIndex, BracketType.Round).Trim();

            if (arguments.Length == 0)
                return;

            string[] parameters = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
            if (parameters.Length == 2 || parameters.Length == 3)
            {
                // Everything after the first '=' is the new value, so any further '=' stays part
                // of that expression.
                string newValue = code.Substring(equalSignIndex + 1).Trim(); // might be an expression that includes an equal sign
                string strRef = parameters[0].Trim();
                string start = parameters[1].Trim();

                // Argument order for the helper is ref target, start, new value, then the optional
                // length. Mid(s, 2, 3) = t becomes MidStatement(ref s, 2, t, 3).
                string newParams = "ref " + strRef + ", " + start + ", " + newValue;
                if (parameters.Length == 3)
                {
                    string length = parameters[2].Trim();
                    newParams += ", " + length;
                }

                // The whole line is replaced, keeping only its leading whitespace and ending with
                // ';'. The helper is then marked as used.
                code = StringFunctions.GetLeadingWhitespace(code) + HelperClasses.ConversionHelperClassName + ".MidStatement(" + newParams + ");";
                HelperDefinitions.MarkToBeUsed(HelperType.ConversionHelper);
            }
        }
    }

    /// <summary>
    /// Redirects one-argument StrReverse calls to the conversion helper's StrReverse by replacing
    /// only the qualified name. The argument and parentheses stay as written.
    /// </summary>
    internal static void ConvertStrReverse(ref string code)
    {
        // StrReverse( <expression> ) As String
        // replace Microsoft.VisualBasic.Strings.StrReverse with StrReverse from a helper class

        if (code.IndexOf('(') == -1)
            return;

        if (code.IndexOf('.') == -1)
            return;

        if (!StringFunctions.HasWordOfLength(code, "StrReverse".Length))
            return;

        int startIndex = -1;

        // This scan runs forward, and each search starts one character past the previous match.
        // The replacement starts at the same position, so the next search moves past it.
        while ((startIndex = StringFunctions.IndexOfUnqualifiedWord(code, "Microsoft.VisualBasic.Strings.StrReverse(", startIndex + 1, false, false, false)) > -1)
        {
            int index = startIndex + "Microsoft.VisualBasic.Strings.StrReverse".Length;

            string arguments = BracketHelper.GetBracketContents(code, index, BracketType.Round).Trim();

            if (arguments.Length == 0) continue;

            string[] parameters = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
            if (parameters.Length == 1)
            {
                // The helper is marked as used each time a call is redirected here.
                StringFunctions.ReplaceAt(ref code, startIndex, "Microsoft.VisualBasic.Strings.StrReverse".Length, HelperClasses.ConversionHelperClassName + ".StrReverse");

                HelperDefinitions.MarkToBeUsed(HelperType.ConversionHelper);
            }
        }
    }

    /// <summary>
    /// Redirects two-argument LSet and RSet calls to the conversion helper by replacing only the
    /// qualified names. LSet is handled in one forward scan and RSet in a second.
    /// </summary>
    internal static void ConvertLSetAndRSet(ref string code)
    {
        // LSet(StringTarget As String, StringSource As String) As String
        // RSet(StringTarget As String, StringSource As String) As String
        // replace Microsoft.VisualBasic.Strings.LSet and RSet with LSet and RSet from a helper class

        if (code.IndexOf('(') == -1)
            return;

        if (code.IndexOf('.') == -1)
            return;

        int startIndex = -1;

        // Only calls with exactly two arguments are redirected. Other argument counts are left as
        // VB calls.
        while ((startIndex = StringFunctions.IndexOfUnqualifiedWord(code, "Microsoft.VisualBasic.Strings.LSet(", startIndex + 1, false, false, false)) > -1)
        {
            int index = startIndex + "Microsoft.VisualBasic.Strings.LSet".Length;

            string arguments = BracketHelper.GetBracketContents(code, index, BracketType.Round).Trim();

            if (arguments.Length == 0) continue;

            string[] parameters = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
            if (parameters.Length == 2)
            {
                StringFunctions.ReplaceAt(ref code, startIndex, "Microsoft.VisualBasic.Strings.LSet".Length, HelperClasses.ConversionHelperClassName + ".LSet");

                HelperDefinitions.MarkToBeUsed(HelperType.ConversionHelper);
            }
        }

        // startIndex is reset so the RSet scan starts again from the beginning of the text after
        // the LSet edits.
        startIndex = -1;
        while ((startIndex = StringFunctions.IndexOfUnqualifiedWord(code, "Microsoft.VisualBasic.Strings.RSet(", startIndex + 1, false, false, false)) > -1)
        {
            int index = startIndex + "Microsoft.VisualBasic.Strings.RSet".Length;

            string arguments = BracketHelper.GetBracketContents(code, index, BracketType.Round).Trim();

            if (arguments.Length == 0) continue;

            string[] parameters = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
            if (parameters.Length == 2)
            {
                StringFunctions.ReplaceAt(ref code, startIndex, "Microsoft.VisualBasic.Strings.RSet".Length, HelperClasses.ConversionHelperClassName + ".RSet");

                HelperDefinitions.MarkToBeUsed(HelperType.ConversionHelper);
            }
        }
    }

}
