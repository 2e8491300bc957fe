/*
 * Rewrites single lines of VB-style source into C# or Java text in place: each method takes the
 * line by ref and picks its output form from App.TargetLanguage. Character indexing through
 * .Chars, through string literals and through string-method results becomes brackets or .charAt,
 * and AddCharLiteralSuffix marks one-character literals compared against the result. For headers
 * become three-part loops that are handed with their block to _g1631, and If(...) calls become ??
 * or ?: expressions. Operator words, compound assignments, access modifiers and enum members are
 * rewritten by separate passes that read Settings and GlobalVars and add notes through StatusList.
 * Exit and Continue become labeled jumps whose numbers are stored on the NodeContext blocks and in
 * counters passed by ref.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LorriVik;

// The members for For/Next, character indexing, inline If, enum members,
// operators, compound assignments, Exit and Continue, moved from the twin
// Copyright_LorriVik_g1490 under this version's ids.
internal static partial class LineRewriter {
    /// <summary>
    /// Finds an == or != right after the closing parenthesis at parenCloseIndex and, when a
    /// one-character string literal follows it, puts a 'c' after that literal. For example,
    /// s.Chars(i) == "a" becomes s.Chars(i) == "a"c. A line with no '=' returns at once, because
    /// both operators contain one.
    /// </summary>
    private static void AddCharLiteralSuffix(ref string line, int parenCloseIndex) {
        if (line.IndexOf('=') == -1)
            return;

        if (parenCloseIndex < line.Length + 1) {
            // rest is the text after the closing parenthesis with leading whitespace removed, so
            // the operator test ignores spaces such as ") ==".
            string rest = line.Substring(parenCloseIndex + 1).TrimStart(new char[0]);
            int operatorIndex;
            // operatorIndex stays -1 unless == or != comes first after the parenthesis; an index
            // used any other way is left alone.
            if (Extensions.StartsWithOrdinal(rest, "=="))
                operatorIndex = Extensions.IndexOfOrdinal(line, "==", parenCloseIndex + 1);
            else if (Extensions.StartsWithOrdinal(rest, "!="))
                operatorIndex = Extensions.IndexOfOrdinal(line, "!=", parenCloseIndex + 1);
            else
                operatorIndex = -1;

            if (operatorIndex > -1) {
                // Skips the two characters of the operator, so valueIndex points just past "==" or
                // "!=".
                int valueIndex = operatorIndex + 1 + 1;
                // Only a literal that comes directly after the operator, apart from whitespace, is
                // considered; a comparison with a variable or call is not changed.
                if (StringFunctions.NextNonWhitespaceChar(line, valueIndex) == '"') {
                    int quoteIndex = line.IndexOf('"', valueIndex);
                    // GetLeadingLiteral reads the literal that starts at the quote, and
                    // IsCharStringLiteral then decides whether it holds exactly one character.
                    string literal = StringFunctions.GetLeadingLiteral(line.Substring(quoteIndex));
                    if (StringFunctions.IsCharStringLiteral(literal)) {
                        // The search starts at valueIndex, so it finds this literal and not an
                        // identical one earlier in the line.
                        int literalIndex = Extensions.IndexOfOrdinal(line, literal, valueIndex);
                        int literalEndIndex = literalIndex + literal.Length;
                        // A literal at the very end gets the suffix appended. Otherwise the suffix
                        // is inserted unless a 'c' or 'C' already follows, so running the pass
                        // twice does not give "a"cc.
                        if (literalEndIndex == line.Length) {
                            line = line + "c";
                            return;
                        } else if (Char.ToUpper(line[literalEndIndex]) != 'C')
                            line = line.Insert(literalEndIndex, "c");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rewrites four kinds of character indexing: x.Chars(i), a literal followed by (i), a
    /// parameterless string method followed by (i), and a string method with arguments followed by
    /// (i). For C# the index parentheses become brackets, so s.Chars(i) turns into s[i]; for Java
    /// the result is s.charAt(i). A line without '(' has none of these forms and returns at once.
    /// </summary>
    internal static void _g1641(ref string line) {
        if (line.IndexOf('(') == -1)
            return;

        // The .Chars pass needs a dot; the other passes run whether or not the line has one.
        if (line.IndexOf('.') > -1) {
            int charsIndex = -1;
            // Each search starts one past the last match, and the length check stops the loop when
            // the previous index reaches the end of the line.
            while (line.Length > (charsIndex + 1) && (charsIndex = StringFunctions.IndexOfInCode(line, ".Chars", charsIndex + 1, false, false)) > -1) {
                int parenOpenIndex = -1;
                // parenOpenIndex stays -1 unless the next non-space character after ".Chars" is
                // '(', so a .Chars without an argument list is skipped.
                if (StringFunctions.NextNonWhitespaceChar(line, charsIndex + ".Chars".Length) == '(')
                    parenOpenIndex = line.IndexOf('(', charsIndex);

                if (parenOpenIndex > 0) {
                    string argument = BracketHelper.GetBracketContents(line, parenOpenIndex, BracketType.Round).Trim();
                    // Only one non-empty argument counts as an index; a comma outside brackets
                    // means a list of arguments, and that text is left unchanged.
                    if (argument.Length > 0 && StringFunctions.SplitOutsideBrackets(argument, ',', false).Length == 1) {
                        // The suffix is added while the parentheses are still round, because
                        // FindMatchingClose looks for a round closing bracket.
                        AddCharLiteralSuffix(ref line, BracketHelper.FindMatchingClose(line, parenOpenIndex, BracketType.Round));
                        if (App.TargetLanguage == CodeLanguage.JavaCode)
                            StringFunctions.ReplaceAt(ref line, charsIndex, ".Chars".Length, ".charAt");
                        else {
                            // The brackets are converted before ".Chars" is removed. Removing the
                            // text first would move the '(' six places left, and parenOpenIndex
                            // would then be stale.
                            LineConversion.ConvertParenthesesToBrackets(ref line, parenOpenIndex);
                            line = line.Remove(charsIndex, ".Chars".Length);
                        }
                    }
                }
            }
        }

        // Literal indexing: "abc"(1) becomes "abc"[1], or "abc".charAt(1) for Java. After either
        // rewrite the quote is no longer directly followed by '(', so the search from
        // quoteParenIndex + 1 cannot match the same spot again.
        int quoteParenIndex = -1;
        while ((quoteParenIndex = Extensions.IndexOfOrdinal(line, "\"(", quoteParenIndex + 1)) > -1) {
            int parenIndex = quoteParenIndex + 1;
            // A quote followed by '(' counts as indexing only when IsInCharLiteral fails at that
            // position.
            if (!StringFunctions.IsInCharLiteral(line, parenIndex)) {
                if (App.TargetLanguage == CodeLanguage.JavaCode)
                    line = line.Insert(parenIndex, ".charAt");
                else
                    LineConversion.ConvertParenthesesToBrackets(ref line, parenIndex);
            }
        }

        // Handles parameterless string methods whose result is indexed. For example, s.Trim()(0)
        // becomes s.Trim()[0]: only the second pair of parentheses changes and the call's own
        // empty pair stays.
        foreach (string functionName in TypeInference.StringParameterlessMethods) {
            int matchIndex = -1;
            while ((matchIndex = StringFunctions.IndexOfInCode(line, functionName + "(", matchIndex + 1)) > -1) {
                // The name must be preceded by a dot, so only a member call on a value is handled
                // and a standalone function with the same name is not.
                if (IdentifierHelper.IsPrecededByDot(line, matchIndex)) {
                    int parenOpenIndex = line.IndexOf('(', matchIndex);
                    // Only an empty argument list qualifies here; calls with arguments are handled
                    // by the next loop.
                    if (BracketHelper.GetBracketContents(line, parenOpenIndex, BracketType.Round).Trim().Length == 0) {
                        int parenCloseIndex = BracketHelper.FindMatchingClose(line, parenOpenIndex, BracketType.Round);
                        // The bounds check makes sure text follows the call before
                        // NextNonWhitespaceChar looks for the index's '('.
                        if (parenCloseIndex > -1 && parenCloseIndex + 1 < line.Length && StringFunctions.NextNonWhitespaceChar(line, parenCloseIndex + 1) == '(') {
                            int indexOpenIndex = line.IndexOf('(', parenCloseIndex + 1);
                            string indexArgument = BracketHelper.GetBracketContents(line, indexOpenIndex, BracketType.Round).Trim();
                            // As with .Chars, the index must be a single non-empty argument.
                            if (indexArgument.Length > 0 && StringFunctions.SplitOutsideBrackets(indexArgument, ',', false).Length == 1) {
                                if (App.TargetLanguage == CodeLanguage.JavaCode)
                                    line = line.Insert(indexOpenIndex, ".charAt");
                                else
                                    LineConversion.ConvertParenthesesToBrackets(ref line, indexOpenIndex);
                            }
                        }
                    }
                }
            }
        }

        // The same rewrite for string methods that take arguments: s.Substring(1)(0) becomes
        // s.Substring(1)[0]. A non-empty first argument list is required, so the two method lists
        // never handle the same call.
        foreach (string functionName in TypeInference.StringMethodsWithArguments) {
            int matchIndex = -1;
            while ((matchIndex = StringFunctions.IndexOfInCode(line, functionName + "(", matchIndex + 1)) > -1) {
                if (IdentifierHelper.IsPrecededByDot(line, matchIndex)) {
                    int parenOpenIndex = line.IndexOf('(', matchIndex);
                    if (BracketHelper.GetBracketContents(line, parenOpenIndex, BracketType.Round).Trim().Length > 0) {
                        int parenCloseIndex = BracketHelper.FindMatchingClose(line, parenOpenIndex, BracketType.Round);
                        if (parenCloseIndex > -1 && parenCloseIndex + 1 < line.Length && StringFunctions.NextNonWhitespaceChar(line, parenCloseIndex + 1) == '(') {
                            int indexOpenIndex = line.IndexOf('(', parenCloseIndex + 1);
                            string indexArgument = BracketHelper.GetBracketContents(line, indexOpenIndex, BracketType.Round).Trim();
                            if (indexArgument.Length > 0 && StringFunctions.SplitOutsideBrackets(indexArgument, ',', false).Length == 1) {
                                if (App.TargetLanguage == CodeLanguage.JavaCode)
                                    line = line.Insert(indexOpenIndex, ".charAt");
                                else
                                    LineConversion.ConvertParenthesesToBrackets(ref line, indexOpenIndex);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns a For ... To ... [Step ...] header into a three-part loop header and hands it to
    /// _g1631 along with the lines and output. It expects the For keyword, an '=' and " To " in
    /// that order; the offsets below assume the keyword takes three characters. For example, For i
    /// = 1 To n - 1 gives the parts i = 1; i &lt; n; i++.
    /// </summary>
    internal static void _g1642(ref string line, List<string> lines, int lineIndex, StringBuilder output, out string counterType, out string upperBound) {
        int forIndex = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.For + " ", 0);
        int equalIndex = line.IndexOf('=');
        int toIndex = StringFunctions.IndexOfInCode(line, " " + Keywords.To + " ", 0);
        int stepIndex = StringFunctions.IndexOfInCode(line, " " + Keywords.Step + " ", 0);

        // delta is the length of the counter text between the For keyword and '=', and _end is the
        // length of the start value between '=' and " To ".
        int delta = equalIndex - (forIndex + 3);
        int _end = toIndex - (equalIndex + 1);
        bool hasAsClause;
        bool declareCounter = false;

        string _counterName = line.Substring(forIndex + 3, delta).Trim();
        string _start = line.Substring(equalIndex + 1, _end).Trim();

        // colonIndex is the position of As inside the counter text. When it is found, the counter
        // is declared with its type and registered through GlobalVars.AddMember, so that later
        // lines can look up its type.
        int colonIndex = StringFunctions.IndexOfInCode(_counterName, Keywords.As, 0);
        if (colonIndex > 0) {
            counterType = IdentifierHelper.GetLeadingQualifiedIdentifier(_counterName.Substring(colonIndex + Keywords.As.Length + 1));
            // The type text is removed before it is converted, because the removed length must
            // match the original text. For "i As Integer" this removes 1 + 2 + 1 + 7 = 11
            // characters from index 1, which leaves "i".
            _counterName = _counterName.Remove(colonIndex - 1, 2 + Keywords.As.Length + counterType.Length);
            hasAsClause = true;
            counterType = CommonConverter.ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression(counterType);
            GlobalVars.AddMember(_counterName, "", false, Keywords.Dim, counterType, "", "", false, false, false, false, false, false, false, false, false, false);
        } else {
            // Without an As clause the type comes from GlobalVars. An unknown simple name is
            // declared with var, while a dotted name such as obj.Index is only assigned, never
            // declared.
            counterType = GlobalVars.LookupMemberText(_counterName);

            if (counterType.Length == 0 && _counterName.IndexOf('.') == -1)
                declareCounter = true;

            hasAsClause = false;
        }

        string _stepAmount;
        string _variance;
        int count;

        // A Step is used only when it comes after To. toIndex + 3 skips " To" and stepIndex + 5
        // skips " Step", and the substrings are trimmed.
        if (stepIndex > toIndex) {
            count = stepIndex - (toIndex + 3);
            _variance = line.Substring(toIndex + 3, count).Trim();
            _stepAmount = line.Substring(stepIndex + 5).Trim();
        } else {
            _variance = line.Substring(toIndex + 3).Trim();
            _stepAmount = "";
        }

        // The indent is forIndex spaces, so a tab before For turns into one space.
        string _indent = "".PadLeft(forIndex, ' ');
        string _counterDecl;
        string _counterIncr = "";

        // A negative step is stripped of its sign and counts down with >=: Step -1 gives i-- and
        // Step -2 gives i -= 2.
        if (_stepAmount.Length > 0 && _stepAmount[0] == '-') {
            _stepAmount = _stepAmount.TrimStart(new char[] { '-' }).Trim();
            if (_stepAmount == "1")
                _counterIncr = _counterName + "--";
            else
                _counterIncr = _counterName + " -= " + _stepAmount;

            _counterDecl = " >= ";
        } else {
            // With no step, or a positive one, the test is <= and the counter counts up. A leading
            // '+' is dropped, so Step +1 gives i++.
            _counterDecl = " <= ";
            if (_stepAmount.Length > 0) {
                _stepAmount = _stepAmount.TrimStart(new char[] { '+' }).Trim();
                if (_stepAmount == "1")
                    _counterIncr = _counterName + "++";
                else {
                    _counterIncr = _counterName + " += " + _stepAmount;

                    // A step that is not an integer literal, such as a variable s, has no known
                    // sign, so the test stays <=. The exception is when the start and end are both
                    // int literals with start above end: For i = 10 To 1 Step s gets i >= 1. The
                    // status note is added in either case.
                    if (!NumberUtilities.IsIntegerLiteral(_stepAmount)) {
                        PrimitiveType startType;
                        PrimitiveType endType;

                        if (NumberUtilities.IsIntegerLiteral(_start, out startType) && NumberUtilities.IsIntegerLiteral(_variance, out endType) && startType == PrimitiveType.Int && endType == PrimitiveType.Int) {
                            if (NumberUtilities.ToInt(_start) > NumberUtilities.ToInt(_variance))
                                _counterDecl = " >= ";
                        }

                        StatusList.AddAStatusMessage(ConversionNote.StepIncrementNotConfirmedPositive);
                    }
                }
            } else
                _counterIncr = _counterName + "++";
        }

        // A bound that ends in "- 1" under <= becomes a strict test without it: n - 1 gives i < n.
        // Likewise "+ 1" under >= gives >, so lo + 1 gives i > lo. Only the last '-' or '+' is
        // cut, so n - 2 - 1 gives i < n - 2.
        if (_variance[_variance.Length - 1] == '1') {
            int minusIndex;
            int plusIndex;

            if (_counterDecl == " <= " && StringFunctions.PreviousNonWhitespaceChar(_variance, _variance.Length - 2) == '-') {
                minusIndex = _variance.LastIndexOf('-');
                if (_counterDecl == " <= ") {
                    _counterDecl = " < ";
                    _variance = _variance.Substring(0, minusIndex).TrimEnd(new char[0]);
                }
            } else if (_counterDecl == " >= " && StringFunctions.PreviousNonWhitespaceChar(_variance, _variance.Length - 2) == '+') {
                plusIndex = _variance.LastIndexOf('+');
                if (_counterDecl == " >= ") {
                    _counterDecl = " > ";
                    _variance = _variance.Substring(0, plusIndex).TrimEnd(new char[0]);
                }
            }
        }

        // One pair of outer parentheses is removed only when the first '(' closes at the last
        // character: (n) becomes n, but (a) + (b) is kept.
        if (Extensions.StartsWith(_variance, '(') && Extensions.EndsWith(_variance, ')') && BracketHelper.FindMatchingClose(_variance, 0, BracketType.Round) == (_variance.Length - 1))
            _variance = _variance.Substring(1, _variance.Length - 2);

        // upperBound is set only when InsertForLoopEndingConditionVariable is on and IsValueRecognized rejects the bound.
        // In every other case it is empty.
        if (Settings.InsertForLoopEndingConditionVariable) {
            // upperBound receives the bound after the parenthesis stripping and the -1/+1 folding
            // above, so it matches the text in the new header.
            if (!SharedHelpers.IsValueRecognized(_variance))
                upperBound = _variance;
            else
                upperBound = "";
        } else
            upperBound = "";

        // There are three header forms: a typed declaration when As was given, a var declaration
        // for an unknown simple counter, and a plain assignment to a counter that already exists.
        if (hasAsClause)
            line = _indent + Keywords.For + " (" + counterType + " " + _counterName + " = " + _start + "; " + _counterName + _counterDecl + _variance + "; " + _counterIncr + ")";
        else if (declareCounter)
            line = _indent + Keywords.For + " (" + Keywords.Var + " " + _counterName + " = " + _start + "; " + _counterName + _counterDecl + _variance + "; " + _counterIncr + ")";
        else
            line = _indent + Keywords.For + " (" + _counterName + " = " + _start + "; " + _counterName + _counterDecl + _variance + "; " + _counterIncr + ")";

        // _g1631 receives the rewritten header, the lines, the start index, the block-end index
        // from CSharpMethods.FindNext and output. When FindNext returns -1, that call is skipped
        // and only line changes.
        int blockEndIndex = CSharpMethods.FindNext(lines, lineIndex);
        if (blockEndIndex > -1) {
            _g1631(line, lines, lineIndex, blockEndIndex, output);
        }
    }

    /// <summary>
    /// Rewrites inline If calls. If(a, b) becomes (a ?? b) for C# and (a != null-literal ? a : b)
    /// otherwise, and If(c, x, y) becomes (c ? x : y). A call with any other argument count, or
    /// with empty parentheses, is left as it is.
    /// </summary>
    internal static void _g1643(ref string line) {
        if (line.IndexOf('(') == -1)
            return;

        if (StringFunctions.IndexOfInCode(line, StringFunctions.CapitalizeFirst(Keywords.If), 0, false, true) == -1)
            return;

        // The whole rewrite is skipped when GlobalVars.IsField holds for the If name.
        if (GlobalVars.IsField(StringFunctions.CapitalizeFirst(Keywords.If)))
            return;

        int matchIndex = -1;

        // The search restarts one past the last match. A rewritten call no longer contains "If(",
        // so it is not found again.
        while (line.Length > (matchIndex + 1) && (matchIndex = StringFunctions.IndexOfUnqualifiedWord(line, StringFunctions.CapitalizeFirst(Keywords.If) + "(", matchIndex + 1, false, true)) > -1) {
            int parenOpenIndex = line.IndexOf('(', matchIndex);
            string arguments = BracketHelper.GetBracketContents(line, parenOpenIndex, BracketType.Round);
            if (arguments.Trim().Length == 0)
                continue;

            int parenCloseIndex = BracketHelper.FindMatchingClose(line, parenOpenIndex, BracketType.Round);

            // Arguments are split only on commas outside brackets, so If(f(a, b), c) has two
            // parts.
            var parts = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
            string replacement;
            bool addParentheses = true;
            // The outer parentheses are dropped only when the call is the whole right side of a
            // plain assignment. The '=' before it must not be part of == or !=, and the closing
            // parenthesis must be the last character apart from trailing semicolons. So x = If(a,
            // b, c); gives x = a ? b : c;, while x = If(a, b, c) + 1 keeps the parentheses.
            if (matchIndex > 0) {
                char previousChar = StringFunctions.PreviousNonWhitespaceChar(line, matchIndex - 1);
                if (previousChar == '=') {
                    int assignIndex = line.LastIndexOf('=', matchIndex - 1);
                    if (assignIndex > 0 && line[assignIndex - 1] != '=' && line[assignIndex - 1] != '!') {
                        if (parenCloseIndex == line.TrimEnd(new char[] { ';' }).Length - 1)
                            addParentheses = false;
                    }
                }
            }

            switch (parts.Length) {
                case 2:
                    if (App.TargetLanguage == CodeLanguage.CSharpCode)
                        replacement = (addParentheses ? "(" : "") + parts[0].Trim() + " ?? " + parts[1].Trim() + (addParentheses ? ")" : "");
                    else {
                        // When IsArrayDeclarationWithoutPointerInitialization holds for the first
                        // argument, that argument gets its own parentheses before the null test.
                        if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(parts[0].Trim()))
                            replacement = (addParentheses ? "(" : "") + "(" + parts[0].Trim() + ") != " + Keywords.NullLiteral + " ? " + parts[0].Trim() + " : " + parts[1].Trim() + (addParentheses ? ")" : "");
                        else
                            replacement = (addParentheses ? "(" : "") + parts[0].Trim() + " != " + Keywords.NullLiteral + " ? " + parts[0].Trim() + " : " + parts[1].Trim() + (addParentheses ? ")" : "");
                    }

                    // The replacement covers everything from the If through its closing
                    // parenthesis. With If at 4 and ')' at 11, 1 + 11 - 4 = 8 characters are
                    // replaced.
                    StringFunctions.ReplaceAt(ref line, matchIndex, 1 + parenCloseIndex - matchIndex, replacement);
                    break;

                case 3:
                    if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(parts[0].Trim()))
                        replacement = (addParentheses ? "(" : "") + "(" + parts[0].Trim() + ") ? " + parts[1].Trim() + " : " + parts[2].Trim() + (addParentheses ? ")" : "");
                    else
                        replacement = (addParentheses ? "(" : "") + parts[0].Trim() + " ? " + parts[1].Trim() + " : " + parts[2].Trim() + (addParentheses ? ")" : "");

                    // The three-argument form is replaced over the same span, from the If through
                    // the matching ')'.
                    StringFunctions.ReplaceAt(ref line, matchIndex, 1 + parenCloseIndex - matchIndex, replacement);
                    break;
            }
        }
    }

    /// <summary>
    /// Closes a For block: the line becomes "}" with its original leading whitespace, the indent
    /// level drops by one and the top of blockStack is popped. The stack must hold an entry, or Pop
    /// throws InvalidOperationException.
    /// </summary>
    internal static void _g1644(ref string line, ref BlockType blockType, ref int indentLevel, Stack<string> blockStack, List<string> lines, ref int lineIndex) {
        line = StringFunctions.GetLeadingWhitespace(line) + "}";
        blockType = BlockType.ForBlock;

        indentLevel = indentLevel - 1;

        blockStack.Pop();
    }
    /// <summary>
    /// Converts an enum member line. When it has a value, the value goes through the operator,
    /// cast, Pow, Convert and type-name passes, then the Asc and hex-literal handling below. In
    /// every case, a comma is added unless the next non-directive line is End Enum.
    /// </summary>
    internal static void Copyright_LorriVik_g1645(ref string line, List<string> lines, int lineIndex, PrimitiveType targetType)
    {
        int equalsPos = line.IndexOf('=');
        if (equalsPos > -1)
        {
            // The false argument lets _g1646 run its pass that turns '=' into ==.
            _g1646(ref line, false);
            ConvertCType(ref line);
            ConvertDirectCast(ref line);
            int powPos = -1;
            // System.Math.Pow(2, n) with an integer literal n is folded to a number:
            // System.Math.Pow(2, 10) becomes 1024. Any other Pow call stays, and the search moves
            // past it.
            while ((powPos = StringFunctions.IndexOfUnqualifiedWord(line, "System.Math.Pow(",
                powPos + 1, false, true)) > -1)
            {
                int openPos = line.IndexOf('(', powPos);
                int closePos = BracketHelper.FindMatchingClose(line, openPos, BracketType.Round);
                if (closePos > -1)
                {
                    string args = BracketHelper.GetBracketContents(line, openPos, closePos).Trim();
                    string[] argParts = StringFunctions.SplitOutsideBrackets(args, ',', false);
                    if (argParts.Length == 2 && argParts[0].Trim() == "2")
                    {
                        string exponent = argParts[1].Trim();
                        if (NumberUtilities.IsIntegerLiteral(exponent))
                        {
                            try
                            {
                                long power = (long) Math.Pow(2, Convert.ToDouble(exponent));
                                StringFunctions.ReplaceAt(ref line, powPos, (1 + closePos - powPos), power.ToString());
                            }
                            catch { }
                        }
                    }
                }
            }
            ConvertSystemConvertCalls(ref line);
            StatementConverter.ConvertTypeNames(ref line);
            // The position of '=' is found again because the passes above change the length of the
            // line.
            equalsPos = line.IndexOf('=');
            string rightSide = line.Substring(equalsPos + 1).Trim();
            // An Asc or AscW call that covers the whole right side becomes a char value. For
            // example, A = AscW("x") gives A = 'x' for C# and A('x') for Java. An argument that is
            // not a string literal is kept as written.
            if (Extensions.StartsWithOrdinal(rightSide, "AscW(") || Extensions.StartsWithOrdinal(rightSide, "Asc("))
            {
                int ascOpen = rightSide.IndexOf('(');
                int ascClose = BracketHelper.FindMatchingClose(rightSide, ascOpen, BracketType.Round);
                if (ascClose > -1 && ascClose == rightSide.Length - 1)
                {
                    string ascArg = BracketHelper.GetBracketContents(rightSide, ascOpen, ascClose);
                    // Only the outer quotes of the literal are replaced with single quotes; the
                    // inner text is kept as written.
                    if (StringFunctions.IsStringLiteral(ascArg))
                        ascArg = "'" + ascArg.Substring(1, ascArg.Length - 2) + "'";
                    if (App.TargetLanguage == CodeLanguage.JavaCode)
                        line = line.Substring(0, equalsPos).TrimEnd() + "(" + ascArg + ")";
                    else
                        line = line.Substring(0, equalsPos).TrimEnd() + " = " + ascArg;
                }
            }
            else if (App.TargetLanguage == CodeLanguage.JavaCode)
                line = line.Substring(0, equalsPos).TrimEnd() + "(" +
                    line.Substring(equalsPos + 1).TrimStart() + ")";
            // rightSide is the value as read before the Asc or Java rewrite. A hex value that is
            // wider than the target type gets a cast: an int member with a uint, long or ulong
            // literal gets (int).
            if (NumberUtilities.IsCHexLiteral(rightSide))
            {
                equalsPos = line.IndexOf('=');
                PrimitiveType literalType = NumberUtilities.GetHexLiteralType(rightSide, CodeLanguage.VBCode, out bool isLiteral);
                // When GetHexLiteralType sets isLiteral to false, the text goes to
                // ConvertHexLiterals instead of being cast.
                if (isLiteral)
                {
                    if (targetType == PrimitiveType.Int)
                    {
                        if (literalType == PrimitiveType.UnsignedInt || literalType == PrimitiveType.Long || literalType == PrimitiveType.UnsignedLong)
                            line = line.Substring(0, equalsPos).TrimEnd() + " = (int)" + rightSide;
                    }
                    else if (targetType == PrimitiveType.UnsignedInt)
                    {
                        if (literalType == PrimitiveType.Long || literalType == PrimitiveType.UnsignedLong)
                            line = line.Substring(0, equalsPos).TrimEnd() + " = (uint)" + rightSide;
                    }
                    else if (targetType == PrimitiveType.Long && literalType == PrimitiveType.UnsignedLong)
                        line = line.Substring(0, equalsPos).TrimEnd() + " = (long)" + rightSide;
                }
                else
                    StatementConverter.ConvertHexLiterals(ref line);
            }
        }
        // Directive lines are skipped when looking for the next member, so a #If line before End
        // Enum does not cause an extra comma. This step runs even when the member has no value.
        int nextLine = GlobalMembers.GetNextNonDirectiveIndex(lines, lineIndex + 1);
        if (nextLine > -1 && !StringFunctions.StartsWithWord(lines[nextLine].Trim(), Keywords.EndEnum))
            line = line + ",";
    }
    /// <summary>
    /// Rewrites operator words. Xor becomes ^, And and Or become &amp;&amp; / || or &amp; / | (see
    /// below), and AndAlso and OrElse become &amp;&amp; and ||. Not becomes ~ or !, '=' becomes ==
    /// where cGeneral2.EqualsSignIsAssignment says so, and Is, IsNot, &lt;&gt;, and ! (x == null)
    /// become comparison operators. skipEquality set to true turns off only the '=' pass.
    /// </summary>
    internal static void _g1646(ref string line, bool skipEquality)
    {
        // Xor is replaced first and in every case, before the And/Or decision below.
        StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.Xor, "^", true);
        if (Settings.ShortCircuitLogicalOperators)
        {
            // Pass 1 handles And and pass 2 handles Or. Each occurrence becomes logical (&&, ||)
            // or bitwise (&, |) depending on what surrounds its operands.
            for (int pass = 1; pass <= 2; pass++)
            {
                string keyword;
                if (pass == 1)
                    keyword = Keywords.And;
                else
                    keyword = Keywords.Or;
                int pos = -1;
                while ((pos = StringFunctions.IndexOfUnqualifiedWord(line, keyword, pos + 1)) > -1)
                {
                    bool isLogical = false, isBitwise = false;
                    // leftOperand is the whole expression before the keyword, found by
                    // GetLastExpression with the lowest precedence.
                    string leftOperand = GlobalMembers.GetLastExpression(line, pos, OperatorPrecedence.None).Trim();
                    if (leftOperand.Length > 0)
                    {
                        // A left operand ending in ')' that contains =, <, > or Is/IsNot is
                        // treated as a condition: (a > 0) And b gives &&.
                        if (leftOperand[leftOperand.Length - 1] == ')')
                        {
                            if (leftOperand.IndexOf('=') > -1 || leftOperand.IndexOf('<') > -1 || leftOperand.IndexOf('>') > -1)
                                isLogical = true;
                            else if (StringFunctions.IndexOfUnqualifiedWord(leftOperand, Keywords.Is, 0) > -1 || StringFunctions.IndexOfUnqualifiedWord(leftOperand, Keywords.IsNot, 0) > -1)
                                isLogical = true;
                        }
                        if (isLogical == false)
                        {
                            // The text just before the left operand decides next. An '=' counts as
                            // logical only if it is not part of == or !=, and it is either a later
                            // '=' than the line's first or the line is a block start. A '<' or
                            // '>', or a preceding Is or IsNot word, also counts as logical.
                            int leftPos = Extensions.LastIndexOfOrdinal(line, leftOperand, pos);
                            if (leftPos > 0)
                            {
                                char prevChar = StringFunctions.PreviousNonWhitespaceChar(line, leftPos - 1);
                                if (prevChar == '=')
                                {
                                    int prevEquals = line.LastIndexOf('=', leftPos - 1);
                                    if (prevEquals > 0 && (line[prevEquals - 1] == '=' || line[prevEquals - 1] == '!'))
                                        isLogical = false;
                                    else if (prevEquals > line.IndexOf('=') || CSharpMethods.IsBlockStart(line.Trim(), true))
                                        isLogical = true;
                                }
                                else if (prevChar == '>' || prevChar == '<')
                                    isLogical = true;
                                else
                                {
                                    string prevWord = IdentifierHelper.GetTrailingQualifiedIdentifier(line.Substring(0, leftPos));
                                    if (prevWord.Length > 0)
                                    {
                                        switch (prevWord)
                                        {
                                            case "Is":
                                            case "IsNot":
                                                isLogical = true;
                                                break;
                                        }
                                    }
                                }
                            }
                            // Otherwise a left operand whose inferred type is Boolean or nullable
                            // Boolean counts as logical, unless it is an enum expression.
                            if (isLogical == false && !CommonConverter.IsEnumExpression(leftOperand) && TypeInference.TryGetExpressionType(leftOperand, true, out string leftObject, out string leftMember, out string leftArgs) && TypeInference.IsBooleanOrNullableBoolean(leftObject, leftMember))
                                isLogical = true;
                        }
                    }
                    string rightOperand = GlobalMembers.GetNextExpression(line, pos + keyword.Length, OperatorPrecedence.None);
                    // A logical choice is reversed to the bitwise operator when the right operand
                    // is Boolean and is a field or a property access, as GlobalVars and
                    // FrameworkTypeInfo report.
                    if (isLogical && TypeInference.TryGetExpressionType(rightOperand.Trim(), true, out string rightObject, out string rightMember, out string rightArgs) && TypeInference.IsBooleanOrNullableBoolean(rightObject, rightMember))
                    {
                        if (GlobalVars.IsFieldByName(rightOperand) || FrameworkTypeInfo.AssemblyTypes.IsPropertyAccess(rightOperand) || FrameworkTypeInfo.ProjectTypes.IsPropertyAccess(rightOperand))
                        {
                            isLogical = false;
                            isBitwise = true;
                        }
                    }
                    if (isLogical == false && isBitwise == false && rightOperand.Length > 0)
                    {
                        // When the left side did not decide, the right operand is checked the same
                        // way: a parenthesized comparison, then what follows it (=, <, > or
                        // Is/IsNot), then its inferred type.
                        if (rightOperand[0] == '(' && rightOperand[rightOperand.Length - 1] == ')')
                        {
                            if (rightOperand.IndexOf('=') > -1 || rightOperand.IndexOf('<') > -1 || rightOperand.IndexOf('>') > -1)
                                isLogical = true;
                            else if (StringFunctions.IndexOfUnqualifiedWord(rightOperand, Keywords.Is, 0) > -1 || StringFunctions.IndexOfUnqualifiedWord(rightOperand, Keywords.IsNot, 0) > -1)
                                isLogical = true;
                        }
                        if (isLogical == false)
                        {
                            int rightPos = Extensions.IndexOfOrdinal(line, rightOperand, pos + keyword.Length);
                            if (rightPos + rightOperand.Length < line.Length)
                            {
                                bool atEnd = false;
                                // A bare Not on the right is replaced by the expression after it.
                                // When that expression ends the line, there is nothing after it to
                                // test.
                                if (StringFunctions.EqualsIgnoreCase(rightOperand, Keywords.Not))
                                {
                                    rightOperand = GlobalMembers.GetNextExpression(line, rightPos + rightOperand.Length, OperatorPrecedence.None);
                                    rightPos = Extensions.IndexOfOrdinal(line, rightOperand, rightPos + Keywords.Not.Length);
                                    if (rightPos + rightOperand.Length == line.Length)
                                        atEnd = true;
                                }
                                if (atEnd == false)
                                {
                                    char nextChar = StringFunctions.NextNonWhitespaceChar(line, rightPos + rightOperand.Length);
                                    if (nextChar == '=' || nextChar == '<' || nextChar == '>')
                                        isLogical = true;
                                    else if (StringFunctions.StartsWithWord(line.Substring(rightPos + rightOperand.Length).TrimStart(), 
                                        Keywords.Is) || StringFunctions.StartsWithWord(
                                        line.Substring(rightPos + rightOperand.Length).TrimStart(), Keywords.IsNot))
                                        isLogical = true;
                                }
                            }
                            // A Boolean right operand gives & or | when it is a field or property
                            // access, and && or || otherwise.
                            if (isLogical == false && !CommonConverter.IsEnumExpression(rightOperand) && TypeInference.TryGetExpressionType(rightOperand.Trim(), true, out string nextObject, out string nextMember, out string nextArgs) && TypeInference.IsBooleanOrNullableBoolean(nextObject, nextMember))
                            {
                                if (GlobalVars.IsFieldByName(rightOperand) || FrameworkTypeInfo.AssemblyTypes.IsPropertyAccess(rightOperand) || FrameworkTypeInfo.ProjectTypes.IsPropertyAccess(rightOperand))
                                    isBitwise = true;
                                else
                                    isLogical = true;
                            }
                        }
                    }
                    // With no evidence either way, the operator becomes bitwise, so flags And 4
                    // gives flags & 4.
                    if (keyword == Keywords.And)
                    {
                        if (isLogical)
                            StringFunctions.ReplaceAt(ref line, pos, keyword.Length, "&&");
                        else
                            StringFunctions.ReplaceAt(ref line, pos, keyword.Length, "&");
                    }
                    else if (isLogical)
                        StringFunctions.ReplaceAt(ref line, pos, keyword.Length, "||");
                    else
                        StringFunctions.ReplaceAt(ref line, pos, keyword.Length, "|");
                }
            }
        }
        else
        {
            // With ShortCircuitLogicalOperators off, And and Or are always bitwise.
            StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.And, "&", true);
            StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.Or, "|", true);
        }
        StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.AndAlso, "&&", true);
        StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.OrElse, "||", true);
        bool addedParens = false;
        int notPos = -1;
        // Each Not becomes ~ (bitwise complement) when its operand is a typed number, an enum, or
        // an integral or value type, and ! otherwise. The search continues from one past the last
        // Not.
        while (line.Length > notPos + 1 && (notPos = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Not, notPos + 1)) > -1)
        {
            bool useComplement = false;
            int operandStart = notPos + Keywords.Not.Length + 1;
            // Trim ')' to simplify case: !(combined)
            string operandText = line.Substring(operandStart).TrimEnd(')');
            // In a line with From or Aggregate, a Not whose following text contains Select becomes
            // ! directly.
            bool hasShortCircuit = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.From, 0) > -1 ||
                StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Aggregate, 0) > -1;
            if (hasShortCircuit && StringFunctions.IndexOfUnqualifiedWord(operandText, Keywords.Select, 0) > -1)
            {
                // C# short-circuits in usages like: !QueryClosed() && !QueryClosing(), so actually keep the ! before the second one
                StringFunctions.ReplaceAt(ref line, notPos, Keywords.Not.Length, "!");
                continue;
            }
            // NotInStringFindNext reports whether an operand was found, where it ends, and whether
            // the rest of the line is the operand.
            cGeneral2.NotInStringFindNext(line, operandStart, out bool foundOperand, out bool extendsToEnd, out int operandEnd);
            if (foundOperand)
            {
                string operand = line.Substring(operandStart, operandEnd - operandStart + 1).Trim();
                // An operand for which IsArrayDeclarationWithoutPointerInitialization holds is
                // wrapped in parentheses. The cleanup calls join ") )" and ") ," produced by the
                // inserted ") ".
                if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(operand))
                {
                    line = line.Insert(operandEnd + 1, ") ");
                    StringFunctions.ReplaceWord(ref line, ") )", "))", true, true, true);
                    StringFunctions.ReplaceWord(ref line, ") ,", "),", true, true, true);
                    if (line[operandEnd] == ' ')
                        line = line.Remove(operandEnd, 1);
                    line = line.Insert(operandStart, "(");
                    addedParens = true;
                }
                if (operand.Length > 0)
                {
                    if (NumberUtilities.IsTypedNumber(operand))
                        useComplement = true;
                    else if (CommonConverter.IsEnumExpression(operand))
                        useComplement = true;
                    else if (TypeInference.TryGetExpressionType(operand, true, out string operandObject, out string operandMember, out string operandArgs) && (TypeInference.IsIntegralOrNullableIntegral(operandObject, operandMember)
                        || cGeneral2.TypeIsValueType(operandObject, operandMember)))
                        useComplement = true;
                }
            }
            else if (App.TargetLanguage == CodeLanguage.JavaCode && Extensions.StartsWithOrdinal(
                line.Substring(operandStart).TrimStart(), "(int)"))
                useComplement = true;
            else
            {
                // For a Java line ending in "->" this branch is skipped, and the Not becomes !.
                if (App.TargetLanguage != CodeLanguage.JavaCode || !Extensions.EndsWithOrdinal(
                    line.TrimEnd(), "->"))
                {
                    string remainder = StringFunctions.FirstIdentifier(line.Substring(operandStart));
                    if (extendsToEnd || remainder.Trim().Length > 0)
                    {
                        // When the text after Not is longer than its first identifier, the rest of
                        // the line is wrapped in parentheses, so Not x.Y(1) gives !(x.Y(1)). A
                        // Convert.ToInt... call there takes ~ instead.
                        if (operandText != remainder)
                        {
                            line = line + ")";
                            line = line.Insert(operandStart, "(");
                            addedParens = true;
                            if (Extensions.StartsWithOrdinal(operandText, "Convert.ToInt") || Extensions.StartsWithOrdinal(operandText, "System.Convert.ToInt"))
                                useComplement = true;
                        }
                        else if (NumberUtilities.IsTypedNumber(remainder))
                            useComplement = true;
                        else if (CommonConverter.IsEnumExpression(remainder))
                            useComplement = true;
                        else if (TypeInference.TryGetExpressionType(remainder, true, out string remainderObject, out string remainderMember, out string remainderArgs) && (
                            TypeInference.IsIntegralOrNullableIntegral(remainderObject, remainderMember) || cGeneral2.TypeIsValueType(remainderObject, remainderMember)))
                            useComplement = true;
                    }
                }
            }
            if (useComplement)
                StringFunctions.ReplaceAt(ref line, notPos, Keywords.Not.Length, "~");
            else
                StringFunctions.ReplaceAt(ref line, notPos, Keywords.Not.Length, "!");
        }
        // The parentheses added above can double up. A pair is dropped when an inner pair closes
        // just before the outer one, so ((a)) becomes (a).
        if (addedParens)
        {
            int parenPos = -1;
            while (line.Length > parenPos + 1 && (parenPos = StringFunctions.IndexOfInCode(line, "((", parenPos + 1)) > -1)
            {
                int outerClose = BracketHelper.FindMatchingClose(line, parenPos, BracketType.Round);
                int innerClose = BracketHelper.FindMatchingClose(line, parenPos + 1, BracketType.Round);
                if (outerClose == innerClose + 1)
                {
                    line = line.Remove(outerClose, 1);
                    line = line.Remove(parenPos, 1);
                }
            }
        }
        // equalsPos starts at -2 so the first search starts at 0. Each later search starts two
        // past the last '=', which skips the second character of a newly written or existing ==.
        // firstEquals is the first '=' outside round and curly brackets, and is passed to
        // EqualsSignIsAssignment.
        if (skipEquality == false && line.IndexOf('=') > -1)
        {
            int equalsPos = -2, firstEquals = -1;
            do
            {
                int previous = equalsPos;
                equalsPos = StringFunctions.IndexOfInCode(line, '=', previous + 2);
                if (equalsPos > 0)
                {
                    if (firstEquals == -1 && !BracketHelper.IsInsideBrackets(line, equalsPos, BracketType.Curly) && !BracketHelper.IsInsideBrackets(line, equalsPos, BracketType.Round))
                        firstEquals = equalsPos;
                    if (cGeneral2.EqualsSignIsAssignment(
                        line, equalsPos, firstEquals))
                        StringFunctions.ReplaceAt(ref line, equalsPos, 1, "==");
                }
            }
            while (equalsPos > -1);
        }
        ConvertNothingStringComparisons(ref line);
        // Final fixes
        StringFunctions.ReplaceWord(ref line, Keywords.IsNot, "!=", true);
        // Word replacement is whole-word, so Is does not match inside IsNot.
        StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.Is, "==", true);
        // Both <> and >< become !=. The forms with a leading space are replaced first, so " <>"
        // gives " !=" without a doubled space.
        if (line.IndexOf('<') > -1)
        {
            StringFunctions.ReplaceWord(ref line, " <>", " !=", true, true, false);
            StringFunctions.ReplaceWord(ref line, "<>", " !=", true, true, false);
            StringFunctions.ReplaceWord(ref line, " ><", " !=", true, true, false);
            StringFunctions.ReplaceWord(ref line, "><", " !=", true, true, false);
        }
        int notParenPos = -1;
        // openPos points at the '(' of "! (". The match is only rewritten when the parenthesized
        // text is a comparison against the null literal.
        while ((notParenPos = StringFunctions.IndexOfInCode(line, "! (", notParenPos + 1)) > -1)
        {
            // openPos is notParenPos + 2, which skips "! ".
            int openPos = notParenPos + 2;
            string inner = BracketHelper.GetBracketContents(line, openPos, BracketType.Round);
            if (StringFunctions.EndsWithWord(inner, Keywords.Is + " " + Keywords.NullLiteral, false, false) || StringFunctions.EndsWithWord(inner, "== " + Keywords.NullLiteral, true, false))
            {
                int closePos = BracketHelper.FindMatchingClose(line, openPos, BracketType.Round);
                // The Is form is preferred, and the == form is used when no Is comparison lies
                // inside the parentheses.
                int comparePos = StringFunctions.LastIndexOfInCode(line, Keywords.Is + " " +
                    Keywords.NullLiteral, closePos);
                if (comparePos == -1 || comparePos < openPos)
                    comparePos = StringFunctions.LastIndexOfInCode(line, "== " + Keywords.NullLiteral, closePos, false, true);
                string subject = line.Substring(openPos + 1, comparePos - (openPos + 1));
                // Only a one-word subject is rewritten. Replacing 4 + null-literal length
                // characters also removes the ')' after the literal, and removing three characters
                // deletes "! (". So ! (x == null) becomes x != null.
                if (subject.Trim().IndexOf(' ') == -1)
                {
                    StringFunctions.ReplaceAt(ref line, comparePos, (4 + Keywords.NullLiteral.Length), "!= " + Keywords.NullLiteral);
                    line = line.Remove(notParenPos, 3);
                }
            }
        }
    }
    /// <summary>
    /// Shortens self-assignments. x = x &amp; y gives x &amp;= y and x = x | y gives x |= y. When
    /// UseSelfAssignmentPostfixForCSharp is on, x = x + 1; gives x++; and x += 1; gives x++;, with
    /// the - forms handled the same way. A line with no '=' outside strings returns unchanged.
    /// </summary>
    internal static void _g1647(ref string line)
    {
        int equalsPos = StringFunctions.IndexOfInCode(line, '=', 0);
        if (equalsPos == -1)
            return;
        if (line.IndexOf('&') > -1 || line.IndexOf('|') > -1)
        {
            string target = line.Substring(0, equalsPos).Trim();
            string value = line.Substring(equalsPos + 1).Trim();
            // The value must start with the target text, and the first non-space character after
            // it must be the operator.
            if (Extensions.StartsWithOrdinal(value, target))
            {
                char op = StringFunctions.NextNonWhitespaceChar(value, target.Length);
                switch (op)
                {
                    case '&':
                    case '|':
                        int opPos = value.IndexOf(op, target.Length);
                        // A doubled operator (&& or ||) fails the test, so logical operators are
                        // never folded.
                        if (opPos + 1 < value.Length && StringFunctions.NextNonWhitespaceChar(value, opPos + 1) != op)
                        {
                            string operand = value.Substring(opPos + 1).TrimStart();
                            // An AND followed by a lower-precedence OR or XOR cannot be folded.
                            if (op == '&' && operand.IndexOfAny(new char[] { '|', '^' }) > -1)
                                break;
                            // The operand keeps everything after the operator, including any
                            // semicolon, and the line keeps its leading whitespace.
                            line = StringFunctions.GetLeadingWhitespace(
                                line) + target + " " + op + "= " + operand;
                            return;
                        }
                        break;
                }
            }
        }
        if (Settings.UseSelfAssignmentPostfixForCSharp && line.IndexOf('1') > -1 && (line.IndexOf('+') > -1 ||
            line.IndexOf('-') > -1))
        {
            // "1 ;" is normalized to "1;" so that the checks for the literal 1 below match.
            StringFunctions.ReplaceWord(ref line, "1 ;", "1;", false, false, true);
            // In x += 1; the first '=' belongs to "+=", so variable is "x +". The value does not
            // start with that, and the line falls through to the "+=1;" check.
            string variable = line.Substring(0, equalsPos).Trim();
            string expression = line.Substring(equalsPos + 1).Trim();
            if (Extensions.StartsWithOrdinal(expression, variable))
            {
                char sign = StringFunctions.NextNonWhitespaceChar(expression, variable.Length);
                switch (sign)
                {
                    case '+':
                    case '-':
                        int signPos = StringFunctions.IndexOfInCode(expression, sign, variable.Length);
                        if (signPos > -1)
                        {
                            string rest = expression.Substring(signPos + 1).Trim();
                            // Only a step of exactly 1 becomes ++ or --. Any other x = x + ...
                            // line returns here unchanged, so x = x + 2; stays as written.
                            if (rest == "1;")
                                line = StringFunctions.GetLeadingWhitespace(line) + variable + sign + sign + ";";
                            return;
                        }
                        break;
                }
            }
            if (Extensions.EndsWithOrdinal(line, "1;"))
            {
                // Whitespace is removed before the test, so count += 1; and count+=1; both give
                // count++;.
                if (StringFunctions.EndsWithWord(Extensions.RemoveWhiteSpace(line), "+=1;", false, true))
                {
                    int plusPos = StringFunctions.LastIndexOfInCode(line, "+=", (line.Length - 1), false, true);
                    line = line.Substring(0, plusPos).TrimEnd() + "++;";
                }
                else if (StringFunctions.EndsWithWord(Extensions.RemoveWhiteSpace(line), "-=1;", false, true))
                {
                    int minusPos = StringFunctions.LastIndexOfInCode(line, "-=", (line.Length - 1), false, true);
                    line = line.Substring(0, minusPos).TrimEnd() + "--;";
                }
            }
        }
    }
    /// <summary>
    /// Replaces a leading access modifier with public. Protected Internal is checked before
    /// Internal and Protected, so the two-word form becomes one public instead of a word being left
    /// over. Only the first matching form is changed.
    /// </summary>
    internal static void _g1648(ref string line)
    {
        if (StringFunctions.StartsWithWord(line.TrimStart(), Keywords.Private))
            StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.Private + " ", Keywords.Public + " ", false);
        else if (StringFunctions.StartsWithWord(line.TrimStart(), Keywords.Protected + " " + Keywords.Internal))
            StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.Protected + " " + Keywords.Internal + " ", Keywords.Public + " ", false);
        else if (StringFunctions.StartsWithWord(line.TrimStart(), Keywords.Internal))
            StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.Internal + " ", Keywords.Public + " ", false);
        else if (StringFunctions.StartsWithWord(line.TrimStart(), Keywords.Protected))
            StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.Protected + " ", Keywords.Public + " ", false);
    }
    /// <summary>
    /// Adds static after the leading access modifier, so public int X becomes public static int X.
    /// With insertAtStart set, static goes before the first word instead. A line with none of these
    /// modifiers is left unchanged.
    /// </summary>
    internal static void _g1649(ref string line, bool insertAtStart)
    {
        if (insertAtStart)
            line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Static + " " + line.TrimStart();
        else if (StringFunctions.StartsWithWord(line.TrimStart(), Keywords.Public))
            StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.Public + " ", Keywords.Public + " " + Keywords.Static + " ", false);
        else if (StringFunctions.StartsWithWord(line.TrimStart(), Keywords.Internal))
            StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.Internal + " ", Keywords.Internal + " " + Keywords.Static + " ", false);
        else if (StringFunctions.StartsWithWord(line.TrimStart(), Keywords.Private))
            StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.Private + " ", Keywords.Private + " " + Keywords.Static + " ", false);
    }
        /// <summary>
        /// Convert the "Exit" statement.
        /// </summary>
        /// <param name="line">A string variable containing the VB "Exit" statement.</param>
        /// <param name="blockType">The type of block that the Exit statement applies to.</param>
        internal static bool Copyright_LorriVik_g1650(ref string line, ref int exitLabelCount, List<NodeContext> blocks, BlockType blockType, string exitText)
        {
            // With no enclosing blocks nothing is rewritten and the method returns false. blocks
            // is searched from the end, so the last entry is the innermost block.
            if (blocks.Count > 0)
            {
                int i;
                NodeContext exitBlock;
                // Exit Try gets only a status note; no search is made for an intervening loop.
                if (blockType == BlockType.TryBlock)
                {
                    StatusList.AddAStatusMessage(ConversionNote.ExitTry);
                }
                else
                {
                    // search backwards through each succeeding parent block until
                    // we reach the parent block that the Exit statement applies to:
                    for (i = blocks.Count - 1; i >= 0; i--)
                    {
                        exitBlock = blocks[i];
                        // When the target kind is reached before any other For, Do, While or
                        // Select block, the method returns false and the line is left unchanged.
                        // For example, Exit For inside an If inside a For returns false.
                        if (exitBlock.Node == blockType)
                            // the Exit statement matches the encountered block, so search analysis is complete:
                            return false;
                        if (exitBlock.Node == BlockType.ForBlock || exitBlock.Node == BlockType.DoBlock || exitBlock.Node == BlockType.WhileBlock ||
                            exitBlock.Node == BlockType.SelectBlock)
                            break;
                    }
                    // Reaching an intervening loop or Select adds a note, and the statement
                    // becomes a labeled jump to the target block.
                    StatusList.AddAStatusMessage(ConversionNote.ExitStatementNotMatchingImmediatelyEnclosingBlock);
                }
                // mark the block that the Exit statement corresponds to:
                int labelId = 0;
                // iterate backwards in the list of classified blocks until reaching a matching parent block:
                for (int index = blocks.Count - 1; index >= 0; index--)
                {
                    // The nearest block of the target kind is marked with IsActive.
                    NodeContext currBlock = blocks[index];
                    // if this classified block is the parent of the Exit statement:
                    if (currBlock.Node == blockType)
                    {
                        currBlock.IsActive = true;
                        // if this is the first Exit statement for the block, then make a unique id for it:
                        if (currBlock.Depth == 0)
                        {
                            // Depth holds the block's exit label number, with 0 meaning none yet.
                            // The first Exit gets the next count, so two exits from the same block
                            // share ExitLabel1, and the next block that needs a label gets
                            // ExitLabel2.
                            exitLabelCount++;
                            currBlock.Depth = exitLabelCount;
                        }
                        // If no block of the target kind is found, labelId stays 0 and the text
                        // names ExitLabel0.
                        labelId = currBlock.Depth;
                        break;
                    }
                }

                // Java has labeled breaks, otherwise a goto is used:
                if (App.TargetLanguage == CodeLanguage.JavaCode)
                {
                    // Java uses break with the label, and the other targets use goto. Only the
                    // exitText words are replaced, and the rest of the line is kept.
                    StringFunctions.ReplaceWord(ref line, exitText, "break ExitLabel" + labelId, false);
                }
                else
                {
                    StringFunctions.ReplaceWord(ref line, exitText, "goto ExitLabel" + labelId, false);
                }

                // true tells the caller that the line now holds a labeled jump.
                return true;
            }
            return false;
        }
        /// <summary>
        /// Convert the "Continue" statement.
        /// </summary>
        /// <param name="line">A string variable containing the VB "Continue" statement.</param>
        /// <param name="blockType">The type of block that the Continue statement applies to.</param>
        internal static bool _g1651(ref string line, ref int continueLabelCount, List<NodeContext> blocks, BlockType blockType, string continueText)
        {
            // Works like the Exit conversion, with separate counters and fields. Select is not in
            // the stop list here, so a Select between the Continue and its loop is passed over.
            if (blocks.Count > 0)
            {
                int i;
                NodeContext exitBlock;
                // search backwards through each succeeding parent block until
                // we reach the parent block that the Continue statement applies to:
                for (i = blocks.Count - 1; i >= 0; i--)
                {
                    exitBlock = blocks[i];
                    // The nearest matching loop, with no other loop in between, leaves the line
                    // unchanged and returns false.
                    if (exitBlock.Node == blockType)
                        // the Continue statement matches the encountered block, so search analysis is complete:
                        return false;
                    if (exitBlock.Node == BlockType.ForBlock || exitBlock.Node == BlockType.DoBlock || exitBlock.Node == BlockType.WhileBlock)
                        break;
                }
                // Otherwise the note is added and the matching loop receives a continue label.
                StatusList.AddAStatusMessage(ConversionNote.ContinueStatementNotMatchingImmediatelyEnclosingBlock);
                // mark the block that the Continue statement corresponds to:
                int labelId = 0;
                // iterate backwards in the list of classified blocks until reaching a matching parent block:
                for (int index = blocks.Count - 1; index >= 0; index--)
                {
                    NodeContext currBlock = blocks[index];
                    // if this classified block is the parent of the Continue statement:
                    if (currBlock.Node == blockType)
                    {
                        // The loop is marked with IsPending, and Level holds its continue label
                        // number, 0 meaning not yet assigned.
                        currBlock.IsPending = true;
                        // if this is the first Continue statement for the block, then make a unique id for it:
                        if (currBlock.Level == 0)
                        {
                            // The shared continueLabelCount makes each labeled loop's number
                            // unique, and later Continue statements for the same loop reuse it.
                            continueLabelCount++;
                            currBlock.Level = continueLabelCount;
                        }
                        labelId = currBlock.Level;
                        break;
                    }
                }

                // Java has labeled continues, otherwise a goto is used:
                if (App.TargetLanguage == CodeLanguage.JavaCode)
                {
                    // Java uses continue with the label, and the other targets use goto
                    // ContinueLabelN.
                    StringFunctions.ReplaceWord(ref line, continueText, "continue ContinueLabel" + labelId, false);
                }
                else
                {
                    StringFunctions.ReplaceWord(ref line, continueText, "goto ContinueLabel" + labelId, false);
                }

                return true;
            }
            return false;
        }
}
