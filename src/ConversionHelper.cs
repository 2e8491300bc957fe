/*
 * Provides static text helpers for converting source code between the languages named by CodeType
 * (C#, VB and C++ all appear), working on single lines of text and on the list of lines being
 * converted. The line-level helpers find the operand on either side of an operator, recognise
 * declarations, fix spacing and split or join brackets and initializers. The list-level helpers
 * search forward or backward for code lines, find #else or #elif branches and insert extra lines
 * such as an else block or a copied statement. GetLeftOperand and GetRightOperand widen an operand
 * across tighter-binding operators by calling SkipPrecedingOperator and SkipFollowingOperator with
 * a list from GetOperators, which the static constructor builds once. List-based methods treat a
 * line that is exactly "ignore" as removed, and methods that insert lines move the caller's ref
 * index or shift later indexes.
 */
using System.Collections.Generic;

internal static class ConversionHelper
{
    /// <summary>
    /// The eight lists are cumulative precedence tiers. Each later list holds every entry of the
    /// list before it plus its own operators, so UnaryOperators has 4 entries and LogicalOperators
    /// has 24. Entry order matters: the skip helpers take the first entry that matches, so the
    /// short forms ("&lt;", "&amp;", "+") come before or are guarded against their longer forms.
    /// </summary>
    private static readonly List<string> UnaryOperators = new List<string>();
    private static readonly List<string> MultiplicativeOperators = new List<string>();
    private static readonly List<string> AdditiveOperators = new List<string>();
    private static readonly List<string> ShiftOperators = new List<string>();
    private static readonly List<string> RelationalOperators = new List<string>();
    private static readonly List<string> EqualityOperators = new List<string>();
    private static readonly List<string> BitwiseOperators = new List<string>();
    private static readonly List<string> LogicalOperators = new List<string>();
    /// <summary>
    /// ContainsOperator tests for these characters after masking literals. Any one of them anywhere
    /// in the expression counts as an operator.
    /// </summary>
    private static readonly char[] OperatorChars = new char[] { '=', '/', '<', '>', '+', '*', '-', '^', '~', '&', '|', '\\', '?', '!' };
    /// <summary>
    /// OpenElseBlock writes this text after Settings.CommentToken as a placeholder line just after
    /// the block it re-indents.
    /// </summary>
    internal const string TempClosingBrace = "temp_closing_brace";

    /// <summary>
    /// Each tier is filled by copying the previous tier first and then adding its own operators.
    /// The order of these statements therefore fixes both which operators each tier contains and
    /// the order in which SkipFollowingOperator and SkipPrecedingOperator try them.
    /// </summary>
    static ConversionHelper()
    {
        UnaryOperators.AddRange(new List<string>() { "!", "~", "++", "--" });
        // MultiplicativeOperators starts as a copy of the unary tier, so a multiplicative scan
        // also crosses "!", "~", "++" and "--".
        MultiplicativeOperators.AddRange(UnaryOperators);
        MultiplicativeOperators.AddRange(new List<string>() { "*", "/", @"\", "%" });
        AdditiveOperators.AddRange(MultiplicativeOperators);
        AdditiveOperators.AddRange(new List<string>() { "+", "-" });
        ShiftOperators.AddRange(AdditiveOperators);
        ShiftOperators.AddRange(new List<string>() { "<<", ">>", ">>>" });
        RelationalOperators.AddRange(ShiftOperators);
        RelationalOperators.AddRange(new List<string>() { "<", "<=", ">", ">=" });
        EqualityOperators.AddRange(RelationalOperators);
        EqualityOperators.AddRange(new List<string>() { "==", "!=" });
        BitwiseOperators.AddRange(EqualityOperators);
        BitwiseOperators.AddRange(new List<string>() { "&", "|", "^" });
        LogicalOperators.AddRange(BitwiseOperators);
        LogicalOperators.AddRange(new List<string>() { "&&", "||" });
    }

    /// <summary>
    /// Checks whether the span [start, end) has '(' right before it and ')' at end, and whether
    /// those parentheses only group the span rather than forming a call or a generic invocation.
    /// For "x = (a+b)" with the span "a+b", the character before '(' is '=', so the result is true.
    /// For "f(a)" it is 'f', an identifier character, so the result is false.
    /// </summary>
    internal static bool IsEnclosedInParentheses(string line, int start, int end)
    {
        if (start - 1 >= 0 && line[start - 1] == '(' && end < line.Length && line[end] == ')')
        {
            // A '(' at index 0 has nothing before it, so it cannot belong to a call.
            if (start - 1 == 0)
                return true;
            // The search starts at start - 2, one character before the '('. A ')' or '>' there
            // means a call on an expression or on generic type arguments, so those cases return
            // false.
            char previous = StringUtil.GetPreviousNonSpaceChar(line, start - 2);
            if (!Identifiers.IsIdentifierChar(previous) && previous != ')' && previous != '>')
                return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true when the span [start, end) is a whole argument or index item. This holds when
    /// the span comes after '(', '[' or ',' and the next non-space character after it is ',', ')'
    /// or ']'. It also holds when the span runs to the end of the line and follows the '=' of a
    /// plain assignment. For "f(a, b)" with the span "b", the previous character is ',' and the
    /// next is ')', so the result is true.
    /// </summary>
    internal static bool IsStandaloneArgument(string line, int start, int end)
    {
        // A span at index 0 has no preceding character to test.
        if (start == 0)
            return false;
        char previous = StringUtil.GetPreviousNonSpaceChar(line, start - 1);
        // The argument test runs only when text follows the span. A span that reaches the end of
        // the line can only qualify as the right side of an assignment.
        if (end < line.Length)
        {
            switch (previous)
            {
                case '(':
                case '[':
                case ',':
                    char next = StringUtil.GetNextNonSpaceChar(line, end);
                    if (next == ',' || next == ')' || next == ']')
                        return true;
                    break;
            }
        }
        else if (previous == '=')
        {
            // The character before the '=' decides the result. For "a = b" the '=' is at 2 and
            // line[1] is a space, so the result is true. For "a == b" the matched '=' is at 3 and
            // line[2] is '=', so the result is false. An '=' at index 0 or 1 never qualifies,
            // because equalsPos - 1 must be greater than 0.
            int equalsPos = TextUtil.LastIndexOfChar(line, '=', start - 1);
            if (equalsPos - 1 > 0 && line[equalsPos - 1] != '=' && line[equalsPos - 1] != '!')
                return true;
        }
        return false;
    }

    /// <summary>
    /// Rewrites comma-separated indexes inside square brackets into chained single indexes. For
    /// "a[i, j]": open is 1, close is 6, the contents "i, j" split into "i" and " j", which join as
    /// "i][j". That text replaces the 4 characters between the brackets, giving "a[i][j]".
    /// </summary>
    internal static void SplitMultiDimensionalIndexes(ref string line)
    {
        int open = -1;
        // The search resumes at open + 1 on the rewritten line, so it also visits the newly
        // inserted '[' characters. Those hold no comma and are left alone.
        while ((open = StringUtil.IndexOfCode(line, '[', open + 1)) > -1)
        {
            int close = Brackets.FindClosing(line, open, BracketKind.Square);
            // The comma search runs to the end of the line, so the comparison with close is what
            // proves the comma lies inside this bracket pair.
            int comma = TextUtil.IndexOfChar(line, ',', open);
            if (comma > open && comma < close)
            {
                string contents = Brackets.GetContents(line, open, close);
                // Whether nested commas count as separators depends on SplitCode. A result with
                // fewer than two items leaves the text unchanged.
                string[] indexes = StringUtil.SplitCode(contents, ',', false);
                if (indexes.Length > 1)
                {
                    string joined = "";
                    for (int x = 0; x < indexes.Length; x++)
                    {
                        if (x > 0)
                            joined += "][";
                        joined += indexes[x].Trim();
                    }
                    // The replaced range excludes both brackets, so only the inner text changes.
                    // Positions after close shift by the difference in length.
                    StringUtil.ReplaceRange(ref line, open + 1, close - open - 1, joined);
                }
            }
        }
    }

    /// <summary>
    /// Tells whether nothing but the operand follows the operator, apart from a trailing ';' and
    /// spaces. A position of -1 is rejected.
    /// </summary>
    internal static bool IsFinalOperand(string line, int operatorPos)
    {
        if (operatorPos == -1)
            return false;
        // An operator at the end of the trimmed statement has no right operand at all and counts
        // as final.
        if (operatorPos == line.TrimEnd(new char[] { ';', ' ' }).Length)
            return true;
        // Compares the length of the right operand with the length of the rest of the line. In "a
        // + b;" with '+' at 2, the operand trims to "b" (1 character) and the rest " b;" becomes
        // "b" after trimming, so the result is true. An empty char array passed to TrimStart trims
        // whitespace.
        if (GetRightOperand(line, operatorPos, OperatorPrecedence.None).Trim().Length == line.Substring(operatorPos + 1).TrimStart(new char[0]).TrimEnd(new char[] { ';', ' ' }).Length)
            return true;
        return false;
    }

    /// <summary>
    /// Finds the index of the '(' that opens an argument list after keyword. It skips C#-style
    /// "&lt;...&gt;" or VB-style "(Of ...)" type arguments and returns them in typeArguments. For
    /// "Foo&lt;int&gt;(1)" with keyword "Foo" at 0, typeArguments is "&lt;int&gt;" and the result
    /// is 8. The result is -1 when no '(' follows, when the angle brackets are unmatched or close
    /// the line, or when an "(Of ...)" group has no argument list after it.
    /// </summary>
    internal static int FindArgumentListStart(string line, int keywordPos, string keyword, out string typeArguments)
    {
        typeArguments = "";
        int afterKeyword = keywordPos + keyword.Length;
        if (afterKeyword < line.Length)
        {
            char next = StringUtil.GetNextNonSpaceChar(line, afterKeyword);
            // When type arguments are present, next is moved past the closing '>' so the '(' test
            // below checks what follows them.
            if (next == '<')
            {
                int angleOpen = TextUtil.IndexOfChar(line, '<', afterKeyword);
                int angleClose = Brackets.FindClosingAngle(line, angleOpen);
                if (angleClose == -1)
                    return -1;
                // A '>' at the very end of the line leaves no room for an argument list.
                if (angleClose == line.Length - 1)
                    return -1;
                typeArguments = line.Substring(angleOpen, 1 + angleClose - angleOpen);
                next = StringUtil.GetNextNonSpaceChar(line, angleClose + 1);
            }
            // The first '(' found after the keyword is either the argument list or a VB "(Of ...)"
            // type-argument group. The StartsWithWord check below tells the two apart.
            if (next == '(')
            {
                int parenOpen = TextUtil.IndexOfChar(line, '(', afterKeyword);
                // For "Foo(Of T)(x)", the group "(Of T)" becomes typeArguments and the index of
                // the second '(' is returned. An "(Of ...)" group with no second '(' returns -1.
                if (StringUtil.StartsWithWord(line.Substring(parenOpen), "(Of ", false, true))
                {
                    int parenClose = Brackets.FindClosing(line, parenOpen, BracketKind.Round);
                    if (parenClose == -1)
                        return -1;
                    if (parenClose + 1 < line.Length && StringUtil.GetNextNonSpaceChar(line, parenClose + 1) == '(')
                    {
                        typeArguments = line.Substring(parenOpen, 1 + parenClose - parenOpen);
                        return TextUtil.IndexOfChar(line, '(', parenClose + 1);
                    }
                    return -1;
                }
                return parenOpen;
            }
            return -1;
        }
        return -1;
    }

    /// <summary>
    /// Splits a type text into its base name, generic type arguments and trailing array brackets.
    /// For "List&lt;int&gt;[]": arraySuffix becomes "[]", typeArguments becomes "&lt;int&gt;" and
    /// name becomes "List". Each part that is absent stays empty, and name receives whatever text
    /// remains.
    /// </summary>
    internal static void SplitArrayType(string text, out string name, out string typeArguments, out string arraySuffix)
    {
        typeArguments = "";
        arraySuffix = "";
        string typeName;
        int bracketPos;
        // The array suffix is taken only from a trailing ']' whose opening bracket
        // FindOpeningFromEnd locates. Otherwise the whole text goes on to the angle-bracket step.
        if (text.Length > 0 && text[text.Length - 1] == ']')
        {
            bracketPos = Brackets.FindOpeningFromEnd(text, text.Length - 1, BracketKind.Square);
            if (bracketPos > -1)
            {
                arraySuffix = text.Substring(bracketPos);
                typeName = text.Substring(0, bracketPos).TrimEnd(new char[0]);
            }
            else
                typeName = text;
        }
        else
            typeName = text;

        // angleClose must be above 0, so a '>' at index 0 is never treated as closing type
        // arguments. The name keeps the text before the matching '<', trimmed at its end.
        int angleClose = TextUtil.LastIndexOfChar(typeName, '>');
        if (angleClose > 0)
        {
            int angleOpen = Brackets.FindOpening(typeName, angleClose, BracketKind.Angle);
            if (angleOpen > -1)
            {
                typeArguments = typeName.Substring(angleOpen);
                name = typeName.Substring(0, angleOpen).TrimEnd(new char[0]);
            }
            else
                name = typeName;
        }
        else
            name = typeName;
    }

    /// <summary>
    /// Splits a call text into name, VB "(Of ...)" type arguments and the argument list, working
    /// back from the last ')'. For "Bar(x, y)": name is "Bar" and arguments is "(x, y)". For
    /// "Foo(Of T)": name is "Foo", typeArguments is "(Of T)" and arguments stays empty. Text that
    /// does not end in ')', or whose bracket cannot be matched, all goes into name.
    /// </summary>
    internal static void SplitGenericInvocation(string text, out string name, out string typeArguments, out string arguments)
    {
        typeArguments = "";
        arguments = "";
        text = text.Trim();
        // Trimming first means a trailing space after ')' does not stop the call from being
        // recognised.
        if (text.Length > 0 && text[text.Length - 1] == ')')
        {
            int parenOpen = Brackets.FindOpeningFromEnd(text, text.Length - 1, BracketKind.Round);
            if (parenOpen > -1)
            {
                name = text.Substring(0, parenOpen).TrimEnd(new char[0]);
                // Only the group that FindOpeningFromEnd locates from the final ')' is tested for
                // "(Of ". The argument list is taken only when another '(' follows that
                // type-argument group.
                if (TextUtil.StartsWith(text.Substring(parenOpen).TrimStart(new char[0]), "(Of "))
                {
                    int parenClose = Brackets.FindClosing(text, parenOpen, BracketKind.Round);
                    typeArguments = text.Substring(parenOpen, 1 + parenClose - parenOpen);
                    if (parenClose < text.Length - 1 && StringUtil.GetNextNonSpaceChar(text, parenClose + 1) == '(')
                        arguments = text.Substring(parenClose + 1).TrimStart(new char[0]);
                }
                else
                {
                    // The located group, parentheses included, becomes arguments, and the text
                    // before it becomes name.
                    name = text.Substring(0, parenOpen).TrimEnd(new char[0]);
                    arguments = text.Substring(parenOpen);
                }
            }
            else
                name = text;
        }
        else
            name = text;
    }

    /// <summary>
    /// Removes the single space between a letter, digit or '_' and a following '(' in code, so "Foo
    /// (x)" becomes "Foo(x)". The space is kept after the listed statement keywords and after
    /// trailing operator or query words. The loop needs parenPos - 2 to exist, so a '(' at index 0
    /// or 1 also ends the scan.
    /// </summary>
    internal static void RemoveSpaceBeforeParenthesis(ref string line)
    {
        int parenPos = -1;
        // After a removal the next search starts one past the old position. That skips only the
        // character right after the shifted '(', which lies inside its argument list.
        while ((parenPos = StringUtil.IndexOfCode(line, '(', parenPos + 1)) > 1)
        {
            if (line[parenPos - 1] == ' ')
            {
                if (Identifiers.IsLetter(line[parenPos - 2]) || char.IsDigit(line[parenPos - 2]) || line[parenPos - 2] == '_')
                {
                    // prefix is the whole trimmed text before the '('. The keyword cases below
                    // therefore match only when the keyword is all that precedes the parenthesis,
                    // as in "If (x)", and not when it appears later in the line.
                    string prefix = line.Substring(0, parenPos).Trim();
                    if (line[parenPos - 2] != '$')
                    {
                        // A matching statement keyword keeps the space and moves on to the next
                        // '('.
                        switch (prefix)
                        {
                            case "If":
                            case "if":
                            case "ElseIf":
                            case "elseif":
                            case "Do While":
                            case "do while":
                            case "While":
                            case "while":
                            case "Do Until":
                            case "do until":
                            case "Loop Until":
                            case "loop until":
                            case "Loop While":
                            case "loop while":
                            case "Using":
                            case "using":
                            case "For":
                            case "for":
                            case "For Each":
                            case "for each":
                            case "Select Case":
                            case "select case":
                            case "Select":
                            case "select":
                            case "Case":
                            case "case":
                            case "Return":
                            case "return":
                            case "Throw":
                            case "throw":
                            case "Yield":
                            case "yield":
                                continue;
                        }

                        // Text ending in one of these words means the parenthesis starts an
                        // operand rather than a call, as in "x And (y)", so the space is kept.
                        if (StringUtil.EndsWithWord(prefix, "In") || StringUtil.EndsWithWord(prefix, "To") || StringUtil.EndsWithWord(prefix, "Step") || StringUtil.EndsWithWord(prefix, "Not") || StringUtil.EndsWithWord(prefix, "Is") || StringUtil.EndsWithWord(prefix, "IsNot") || StringUtil.EndsWithWord(prefix, "TypeOf") || StringUtil.EndsWithWord(prefix, "And") || StringUtil.EndsWithWord(prefix, "AndAlso") || StringUtil.EndsWithWord(prefix, "Or") || StringUtil.EndsWithWord(prefix, "OrElse") || StringUtil.EndsWithWord(prefix, "Xor") || StringUtil.EndsWithWord(prefix, "Mod") || StringUtil.EndsWithWord(prefix, "Where") || StringUtil.EndsWithWord(prefix, "Select") || StringUtil.EndsWithWord(prefix, "Group") || StringUtil.EndsWithWord(prefix, "By") || StringUtil.EndsWithWord(prefix, "On") || StringUtil.EndsWithWord(prefix, "Equals"))
                            continue;
                    }
                    // Exactly one space is removed. With two spaces the character at parenPos - 2
                    // is a space, which fails the identifier test, and nothing is removed.
                    line = line.Remove(parenPos - 1, 1);
                }
            }
        }
    }

    /// <summary>
    /// Expands a compound assignment whose operator comes at or after start into a plain
    /// assignment. For "x += 1" with target "x", op "+" and start 1: opPos is 2, the two characters
    /// "+=" become "= x + ", giving "x = x +  1", and the doubled space is then collapsed to "x = x
    /// + 1". Returns false and leaves the line alone when the text after start does not begin with
    /// op followed by "=".
    /// </summary>
    internal static bool ExpandCompoundAssignment(ref string line, string target, string op, int start)
    {
        if (TextUtil.StartsWith(line.Substring(start).TrimStart(new char[0]), op + "="))
        {
            int opPos = TextUtil.IndexOf(line, op, start);
            // opPos is the first occurrence of op at or after start. The replaced length op.Length
            // + 1 covers the operator and its '='.
            StringUtil.ReplaceRange(ref line, opPos, op.Length + 1, "= " + target + " " + op + " ");
            // The inserted text ends with a space, so an existing space after "=" would give two.
            // This call collapses them back to one.
            StringUtil.ReplaceCode(ref line, " " + op + "  ", " " + op + " ", false, false, true);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Always prefixes "//", whatever Settings.CommentToken holds, after ToSingleLine has processed
    /// the text.
    /// </summary>
    internal static string ToComment(string line)
    {
        return "//" + StringUtil.ToSingleLine(line);
    }

    /// <summary>
    /// Breaks one line holding nested brace initializers into several lines, with one brace level
    /// per line indented by depth. The new lines go into lines after index, and index ends on the
    /// last one inserted. The line at index itself is not removed. The trailing comment, if any, is
    /// appended to the last new line. Returns false with nothing changed when the line has empty
    /// braces, shows no nested closing braces, or produces no split.
    /// </summary>
    private static bool SplitNestedInitializers(string line, List<string> lines, ref int index, string comment)
    {
        // Any "{}" or "{ }" in code disables the split entirely.
        bool hasEmptyBraces = StringUtil.IndexOfCode(line, "{}", 0, false, true) > -1 || StringUtil.IndexOfCode(line, "{ }", 0, false, true) > -1;
        if (hasEmptyBraces)
            return false;

        // Nesting is recognised only by two closing braces in a row ("}}" or "} }") in code.
        bool hasNestedBraces = StringUtil.IndexOfCode(line, '{', 0) > -1 && (StringUtil.IndexOfCode(line, "}}", 0, false, true) > -1 || StringUtil.IndexOfCode(line, "} }", 0, false, true) > -1);
        if (hasNestedBraces)
        {
            string original = line;
            List<int> insertedLines = new List<int>();
            try
            {
                // indent is the original line's leading whitespace, and every new line starts with
                // it. depth adds GetIndentation(depth) on top for each open brace level.
                string indent = StringUtil.GetIndent(line);
                int pos = -1;
                int depth = 0;
                int lastPos = -1;
                // The line is rebuilt in place, so pos and lastPos refer to the current text.
                // After each rewrite, the brace just handled is found again from lastPos + 1.
                while ((pos = line.IndexOfAny(new char[] { '{', '}' }, pos + 1)) > -1)
                {
                    // Braces with only whitespace before them are skipped, and so are braces
                    // inside literals. A brace that already starts the line needs no split before
                    // it.
                    if (line.Substring(0, pos).TrimStart(new char[0]).Length > 0 && !StringUtil.IsInsideLiteral(line, pos))
                    {
                        if (line[pos] == '{')
                        {
                            // Looks ahead to the next brace outside literals. If it is '}', this
                            // '{' opens an innermost group such as "{1, 2}", which stays on one
                            // line.
                            bool closesImmediately = false;
                            int nextBrace = pos;
                            while ((nextBrace = line.IndexOfAny(new char[] { '{', '}' }, nextBrace + 1)) > -1)
                            {
                                if (!StringUtil.IsInsideLiteral(line, nextBrace))
                                {
                                    closesImmediately = line[nextBrace] == '}';
                                    break;
                                }
                            }
                            string currentIndent = StringUtil.GetIndentation(depth);
                            // For an innermost group, the scan jumps to its '}'. If a comma
                            // follows, the text after the comma moves to a new line at the current
                            // depth.
                            if (closesImmediately)
                            {
                                pos = nextBrace;
                                lastPos = nextBrace;
                                if (nextBrace + 1 < line.Length && StringUtil.GetNextNonSpaceChar(line, nextBrace + 1) == ',')
                                {
                                    int commaPos = TextUtil.IndexOfChar(line, ',', nextBrace + 1);
                                    if (commaPos + 1 < line.Length)
                                        line = line.Substring(0, commaPos + 1) + StringUtil.NewLine + indent + currentIndent + line.Substring(commaPos + 1).TrimStart(new char[0]);
                                }
                            }
                            else
                            {
                                // A '{' that opens a nested level ends the current line. The brace
                                // goes on its own line at the current depth, and the rest follows
                                // on a new line one level deeper.
                                depth++;
                                string innerIndent = StringUtil.GetIndentation(depth);
                                line = line.Substring(0, pos).TrimEnd(new char[0]) + StringUtil.NewLine + indent + currentIndent + '{' + StringUtil.NewLine + indent + innerIndent + line.Substring(pos + 1).TrimStart(new char[0]);
                                // Finds the moved '{' again so that lastPos records where it now
                                // sits.
                                pos = StringUtil.IndexOfCode(line, '{', lastPos + 1);
                            }
                        }
                        else
                        {
                            // A '}' closes one level. The characters after it decide whether this
                            // is the outermost closing.
                            depth--;
                            char next = pos + 1 < line.Length ? StringUtil.GetNextNonSpaceChar(line, pos + 1) : '\0';
                            string currentIndent;
                            // A '}' followed by ';', ')' or nothing closes the whole initializer.
                            // It moves to its own line, the text after it stays attached, and the
                            // scan stops.
                            if (next == ';' || next == ')' || next == '\0')
                            {
                                currentIndent = StringUtil.GetIndentation(depth - 1);
                                line = line.Substring(0, pos).TrimEnd(new char[0]) + StringUtil.NewLine + indent + currentIndent + line.Substring(pos);
                                break;
                            }
                            currentIndent = StringUtil.GetIndentation(depth);
                            // "}," stays together. Any text after the comma starts a new line at
                            // the same depth, and the remaining cases give '}' its own line.
                            if (next == ',')
                            {
                                int commaPos = TextUtil.IndexOfChar(line, ',', pos + 1);
                                if (commaPos == line.Length - 1)
                                    line = line.Substring(0, pos).TrimEnd(new char[0]) + StringUtil.NewLine + indent + currentIndent + "},";
                                else
                                    line = line.Substring(0, pos).TrimEnd(new char[0]) + StringUtil.NewLine + indent + currentIndent + "}," + StringUtil.NewLine + indent + currentIndent + line.Substring(commaPos + 1).TrimStart(new char[0]);
                            }
                            else if (pos == line.Length - 1)
                                line = line.Substring(0, pos).TrimEnd(new char[0]) + StringUtil.NewLine + indent + currentIndent + "}";
                            else
                                line = line.Substring(0, pos).TrimEnd(new char[0]) + StringUtil.NewLine + indent + currentIndent + "}" + StringUtil.NewLine + indent + currentIndent + line.Substring(pos + 1).TrimStart(new char[0]);

                            // Finds the moved '}' again after the rewrite, as for '{' above.
                            pos = StringUtil.IndexOfCode(line, '}', lastPos + 1);
                        }
                        lastPos = pos;
                    }
                }
                // The length changes only when newlines or indentation were inserted. An unchanged
                // length means nothing was split.
                if (line.Length != original.Length)
                {
                    string[] newLines = StringUtil.SplitLines(line);
                    for (int x = 0; x < newLines.Length; x++)
                    {
                        // Each new line goes just after the previous one. index is advanced first,
                        // so the caller's index ends on the last inserted line.
                        index = index + 1;
                        if (x == newLines.Length - 1 && comment.Length > 0)
                            lines.Insert(index, newLines[x] + " //" + comment);
                        else
                            lines.Insert(index, newLines[x]);
                        insertedLines.Add(index);
                    }
                    return true;
                }
            }
            catch
            {
                // Any exception during the split undoes the insertions recorded so far and falls
                // through to return false.
                if (insertedLines.Count > 0)
                {
                    foreach (int inserted in insertedLines)
                        lines.RemoveAt(inserted);
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Rewrites a one-line initializer with two or more items so that the text before '{', the '{',
    /// each item and the closing text each sit on their own line after index. Items get one extra
    /// indent unit, and every item except the last keeps its comma. For "var p = new P { A = 1, B =
    /// 2 };" the new lines are "var p = new P", "{", "A = 1,", "B = 2", "};". Other lines go to
    /// SplitNestedInitializers.
    /// </summary>
    internal static bool SplitInitializer(string line, List<string> lines, ref int index, string comment)
    {
        int braceOpen = StringUtil.IndexOfCode(line, '{', 0);
        if (braceOpen > -1)
        {
            int braceClose = Brackets.FindClosing(line, braceOpen, BracketKind.Curly);
            if (braceClose > -1)
            {
                string contents = Brackets.GetContents(line, braceOpen, BracketKind.Curly).Trim();
                string[] items = StringUtil.SplitCode(contents, ',', false);
                // A single item gives nothing to split, so that case also goes to the
                // nested-initializer path.
                if (items.Length > 1)
                {
                    // The items must look like member assignments or object creations: the first
                    // item starts with the New token or contains '=' in code.
                    if (TextUtil.StartsWith(items[0].TrimStart(new char[0]), Tokens.New + " ") || StringUtil.IndexOfCode(items[0], '=', 0) > -1)
                    {
                        string suffix = "";
                        // closing keeps everything from '}' onward, such as "};" or "})", so
                        // trailing code survives on the last line.
                        string closing = line.Substring(braceClose).TrimStart(new char[0]);
                        index = index + 1;
                        lines.Insert(index, line.Substring(0, braceOpen).TrimEnd(new char[0]));
                        string indent = StringUtil.GetIndent(line);
                        index = index + 1;
                        lines.Insert(index, indent + "{");
                        // index is advanced before each Insert, so the lines appear in order after
                        // the original and the caller's index ends on the closing line.
                        for (int j = 0; j < items.Length; j++)
                        {
                            index = index + 1;
                            if (j < items.Length - 1)
                                lines.Insert(index, indent + Formatting.IndentUnit + items[j].Trim() + "," + suffix);
                            else
                                lines.Insert(index, indent + Formatting.IndentUnit + items[j].Trim() + suffix);
                        }
                        index = index + 1;
                        lines.Insert(index, indent + closing);
                        return true;
                    }
                }
            }
        }
        return SplitNestedInitializers(line, lines, ref index, comment);
    }

    /// <summary>
    /// Searches at most maxLines lines from start for text and returns its index in foundIndex, or
    /// -1 with false. matchWhole needs the whole line to match as words, matchStart needs the line
    /// to start with the word, and otherwise the text may appear anywhere in code. Blank lines and
    /// lines starting with the comment token are skipped but still count toward maxLines.
    /// </summary>
    internal static bool FindLineContaining(List<string> lines, string text, int start, int maxLines, bool matchWhole, bool matchStart, out int foundIndex)
    {
        int count = 0;
        for (int lineIndex = start; lineIndex < lines.Count; lineIndex++)
        {
            string current = lines[lineIndex].Trim();
            count++;
            // count is raised before the check, so exactly maxLines lines are looked at. A
            // maxLines of 0 looks at none.
            if (count > maxLines)
                break;

            // A line that starts with the comment token never matches, even when the text is
            // inside it.
            if (current.Length > 0 && !TextUtil.StartsWith(current, Settings.CommentToken))
            {
                // Trailing comments are stripped only for whole-line and substring matching. A
                // prefix match is unaffected by what ends the line.
                if (!matchStart)
                    SplitTrailingComment(ref current, out _);

                if (Settings.CurrentLanguage == CodeType.CSharpCode || Settings.CurrentLanguage == CodeType.CPlusCode)
                {
                    if (matchWhole || matchStart)
                    {
                        // In C# or C++, a leading [attribute] is skipped before whole or prefix
                        // matching unless the searched text itself starts with '['. A line holding
                        // only an attribute is passed over.
                        if (TextUtil.StartsWithChar(current, '[') && !TextUtil.StartsWithChar(text, '['))
                        {
                            int attributeOpen = TextUtil.IndexOfChar(current, '[');
                            int attributeClose = Brackets.FindClosing(current, attributeOpen, BracketKind.Square);
                            if (attributeClose > -1)
                            {
                                // Blanking current and continuing moves on to the next line. That
                                // line still counts toward maxLines.
                                if (attributeClose == current.Length - 1)
                                {
                                    current = "";
                                    continue;
                                }
                                current = current.Substring(attributeClose + 1);
                            }
                        }
                    }
                }

                // The final flag passed to the matching helpers is true for every language except
                // VB.
                if (matchWhole)
                {
                    if (StringUtil.MatchesWord(current, text))
                    {
                        foundIndex = lineIndex;
                        return true;
                    }
                }
                else if (matchStart)
                {
                    // StartsWithWord here receives false, then the language flag, matching the
                    // pattern used elsewhere in the class.
                    if (StringUtil.StartsWithWord(current, text, false, (Settings.CurrentLanguage != CodeType.VBCode)))
                    {
                        foundIndex = lineIndex;
                        return true;
                    }
                }
                else
                {
                    if (StringUtil.IndexOfCode(current, text, 0, false, (Settings.CurrentLanguage != CodeType.VBCode)) > -1)
                    {
                        foundIndex = lineIndex;
                        return true;
                    }
                }
            }
        }
        foundIndex = -1;
        return false;
    }

    /// <summary>
    /// Normalises spacing around an assignment or equality after name. The order of the seven
    /// replacements matters. "x=1" becomes "x = 1" at the second step. "x == 1" is first broken
    /// into "x = = 1", rejoined as "x ==" at the fourth step, widened to "x ==  1" and collapsed to
    /// "x == 1". "x=&gt;y" becomes "x = &gt;y" and then "x =&gt;y".
    /// </summary>
    internal static void NormalizeAssignmentSpacing(ref string line, string name)
    {
        if (TextUtil.IndexOfChar(line, '=') > -1 && StringUtil.IndexOfCode(line, name, 0, false, true) > -1)
        {
            // This step turns "x = 1" into "x =  1", and the third step removes the doubled space.
            StringUtil.ReplaceCode(ref line, name + " =", name + " = ", true, false, true);
            StringUtil.ReplaceCode(ref line, name + "=", name + " = ", true, false, true);
            StringUtil.ReplaceCode(ref line, name + " =  ", name + " = ", true, false, true);
            // Earlier steps split "==" and "=>" apart, and these two rejoin them.
            StringUtil.ReplaceCode(ref line, name + " = =", name + " ==", true, false, true);
            StringUtil.ReplaceCode(ref line, name + " = >", name + " =>", true, false, true);
            // Adds the space after "==" and then collapses a doubled one, giving exactly one space
            // on each side.
            StringUtil.ReplaceCode(ref line, name + " ==", name + " == ", true, false, true);
            StringUtil.ReplaceCode(ref line, name + " ==  ", name + " == ", true, false, true);
        }
    }

    /// <summary>
    /// Removes the spaces around an assignment after name, so "x = 1", "x =1" and "x= 1" all become
    /// "x=1". It runs only when the line has '=' and name appears in code.
    /// </summary>
    internal static void RemoveAssignmentSpacing(ref string line, string name)
    {
        if (TextUtil.IndexOfChar(line, '=') > -1 && StringUtil.IndexOfCode(line, name, 0, false, true) > -1)
        {
            StringUtil.ReplaceCode(ref line, name + " = ", name + "=", true, false, true);
            StringUtil.ReplaceCode(ref line, name + " =", name + "=", true, false, true);
            StringUtil.ReplaceCode(ref line, name + "= ", name + "=", true, false, true);
        }
    }

    /// <summary>
    /// Removes braces around a single statement after a do, if, else, for or while line, or a
    /// foreach line when the input is C#. The brace lines are marked "ignore" rather than deleted,
    /// so indexes stay valid. For do, the closing line keeps its "while ..." part. Nothing changes
    /// when the block is empty, holds more than one statement, or holds a simple declaration, since
    /// C# does not allow a bare declaration as an embedded statement.
    /// </summary>
    internal static void RemoveSingleStatementBraces(string line, List<string> lines, int index)
    {
        // When index is the last line, no block can follow.
        if (index + 1 == lines.Count)
            return;

        string trimmed = line.Trim();
        bool isDo = StringUtil.StartsWithWord(trimmed, "do", false, true);
        // isDo is kept apart because the closing line of a do loop carries the while condition,
        // which must survive.
        bool isBlock = isDo || StringUtil.StartsWithWord(trimmed, "if", false, true) || StringUtil.StartsWithWord(trimmed, "else", false, true) || StringUtil.StartsWithWord(trimmed, "for", false, true) || StringUtil.StartsWithWord(trimmed, "while", false, true) || Settings.InputLanguage == CodeType.CSharpCode && StringUtil.StartsWithWord(trimmed, "foreach", false, true);
        if (isBlock)
        {
            int next = FindNextCodeLine(lines, index + 1);
            if (next > -1 && next + 1 < lines.Count)
            {
                // The first code line after the header must start with '{'. Comment, blank and
                // "ignore" lines between them are skipped by FindNextCodeLine.
                if (TextUtil.StartsWithChar(lines[next].TrimStart(new char[0]), '{'))
                {
                    int openLine = next;
                    next = FindNextCodeLine(lines, next + 1);
                    if (next > -1 && next + 1 < lines.Count)
                    {
                        // A '}' right after '{' is an empty block, which is left as it is.
                        if (TextUtil.StartsWithChar(lines[next].TrimStart(new char[0]), '}'))
                            return;

                        int statementLine = next;
                        next = FindNextCodeLine(lines, next + 1);
                        if (next > -1 && TextUtil.StartsWithChar(lines[next].TrimStart(new char[0]), '}'))
                        {
                            // The braces stay when the only statement is a declaration.
                            if (IsSimpleDeclaration(lines[statementLine]))
                                return;

                            // For a do loop, only the text from the While token onward is kept,
                            // with the line's indent. If no While word is found, the braces are
                            // not touched.
                            if (isDo)
                            {
                                int whilePos = StringUtil.IndexOfWord(lines[next], Tokens.While, 0, false, true);
                                if (whilePos == -1)
                                    return;
                                lines[next] = StringUtil.GetIndent(lines[next]) + lines[next].Substring(whilePos);
                            }
                            else
                                lines[next] = "ignore";

                            // The opening brace line is blanked last, after the closing line has
                            // been handled.
                            lines[openLine] = "ignore";
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the last dotted part of a name after dropping one trailing "(...)" or "&lt;...&gt;"
    /// group. "a.b.Foo(x)" gives "Foo", and "System.Collections.List&lt;int&gt;" gives "List". A
    /// name with no dot is returned after that trimming only.
    /// </summary>
    internal static string GetUnqualifiedName(string name)
    {
        int openPos;
        // Only one trailing group is removed, so for "a.b(Of T)(x)" only "(x)" goes before the dot
        // search.
        if (TextUtil.EndsWithChar(name, ')'))
        {
            openPos = Brackets.FindOpening(name, name.Length - 1, BracketKind.Round);
            if (openPos > -1)
                name = name.Substring(0, openPos).TrimEnd(new char[0]);
        }
        else if (TextUtil.EndsWithChar(name, '>'))
        {
            int anglePos = Brackets.FindOpening(name, name.Length - 1, BracketKind.Angle);
            if (anglePos > -1)
                name = name.Substring(0, anglePos).TrimEnd(new char[0]);
        }

        // Dots inside a removed group no longer count, but dots inside any earlier brackets still
        // do.
        int dotPos = TextUtil.LastIndexOfChar(name, '.');
        if (dotPos > -1)
            return name.Substring(dotPos + 1);
        return name;
    }

    /// <summary>
    /// Returns true when the line starts with an identifier followed by a single '=', as in "x =
    /// 1". "x == 1" and "x += 1" return false, since the character after the identifier must be '='
    /// and must not be followed by another '='.
    /// </summary>
    internal static bool IsAssignment(string line)
    {
        // One leading '(' is dropped so that "(x = 1" is tested on its identifier.
        if (line.Length > 0 && line[0] == '(')
            line = line.Substring(1).TrimStart(new char[0]);

        string word = Identifiers.GetLeadingWord(line);
        if (Identifiers.IsIdentifier(word))
        {
            int wordPos = TextUtil.IndexOf(line, word);
            int afterWord = wordPos + word.Length;
            // Only whitespace may come between the identifier and '='. wordPos is the first
            // occurrence of the word in the line.
            if (TextUtil.StartsWithChar(line.Substring(afterWord).TrimStart(new char[0]), '='))
            {
                int equalsPos = TextUtil.IndexOfChar(line, '=', afterWord);
                // An '=' at the very end of the line also counts as an assignment.
                if (equalsPos + 1 >= line.Length || line[equalsPos + 1] != '=')
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the index of the first comment token that is not inside a string, or -1. With the VB
    /// "'" token inside angle brackets, the apostrophes are counted up to the next '&gt;'. An odd
    /// count takes the position as a comment start, and an even count returns -1.
    /// </summary>
    internal static int FindCommentStart(string line)
    {
        int commentPos = -1;
        while ((commentPos = TextUtil.IndexOf(line, Settings.CommentToken, commentPos + 1)) > -1)
        {
            // A token inside a string is ignored, and the search continues from the next
            // character.
            if (!StringUtil.IsInsideString(line, commentPos))
            {
                // Apostrophes inside angle brackets may be attribute values rather than comments,
                // hence the parity check instead of an immediate match.
                if (Settings.CommentToken == "'" && Brackets.IsInside(line, commentPos, BracketKind.Angle))
                {
                    int angleClose = StringUtil.IndexOfCode(line, '>', commentPos);
                    // If no '>' follows, angleClose is -1 and the counted text is empty, giving an
                    // even count and a result of -1.
                    if (StringUtil.CountOccurrences(line.Substring(0, angleClose + 1), "'", true, true, true) % 2 != 0)
                        break;
                    return -1;
                }
                break;
            }
        }
        return commentPos;
    }

    /// <summary>
    /// Splits a trailing comment off the line. comment receives the text after the token with
    /// trailing whitespace removed, and the line loses trailing spaces. For "x = 1 // set" with
    /// "//", line becomes "x = 1" and comment becomes " set", with its leading space kept. Lines
    /// without the token are left unchanged with an empty comment.
    /// </summary>
    internal static void SplitTrailingComment(ref string line, out string comment)
    {
        comment = "";
        int commentPos;
        // With the VB apostrophe token, a " REM " word outside strings is checked first and takes
        // priority over an apostrophe.
        if (Settings.CommentToken == "'")
        {
            commentPos = -1;
            while ((commentPos = StringUtil.IndexOfWord(line, " REM ", commentPos + 1, false, false)) > -1)
            {
                if (!StringUtil.IsInsideString(line, commentPos))
                {
                    comment = line.Substring(commentPos + " REM ".Length);
                    line = line.Substring(0, commentPos).TrimEnd(new char[] { ' ' });
                    return;
                }
            }
        }

        // Exits early when the token does not appear anywhere. FindCommentStart runs only when it
        // might succeed.
        if (TextUtil.IndexOf(line, Settings.CommentToken) == -1)
            return;

        // In C++, a line that starts with the comment token is left whole, so a full-line comment
        // is not split.
        if (Settings.CurrentLanguage == CodeType.CPlusCode && TextUtil.StartsWith(line.TrimStart(new char[0]), Settings.CommentToken))
            return;

        commentPos = FindCommentStart(line);
        if (commentPos > -1)
        {
            // Text after the token, without the token itself, becomes comment. Trailing whitespace
            // is trimmed, leading whitespace is kept.
            comment = line.Substring(commentPos + Settings.CommentToken.Length).TrimEnd(new char[0]);
            line = line.Substring(0, commentPos).TrimEnd(new char[] { ' ' });
        }
    }

    /// <summary>
    /// Marks the run of "//" lines directly above index as "ignore", walking upward until the first
    /// line that does not start with "//". A blank line also ends the run.
    /// </summary>
    internal static void IgnorePrecedingComments(List<string> lines, int index)
    {
        for (int lineIndex = index - 1; lineIndex > -1; lineIndex--)
        {
            if (!TextUtil.StartsWith(lines[lineIndex].TrimStart(new char[0]), "//"))
                break;

            lines[lineIndex] = "ignore";
        }
    }

    /// <summary>
    /// Scans forward from start, the line after an #if, and returns true when an #else or #elif
    /// belongs to that #if. Nested #if blocks raise depth so their branches are skipped, and an
    /// #endif at depth 0 ends the search with false. With lines ["#if B", "#else", "#endif",
    /// "#else"] and start 0, the first #else is at depth 1, the #endif returns depth to 0, and the
    /// last #else returns true.
    /// </summary>
    internal static bool HasElseDirective(List<string> lines, int start)
    {
        int depth = 0;
        // VB input is matched on trimmed text in both casings and with "#End If". Other languages
        // have all spaces removed first, so "# else" also matches. A VB "#ElseIf" begins with
        // "#Else" and counts as an else.
        switch (Settings.InputLanguage)
        {
            case CodeType.VBCode:
                for (int lineIndex = start; lineIndex < lines.Count; lineIndex++)
                {
                    string trimmed = lines[lineIndex].Trim();
                    if (TextUtil.StartsWithChar(trimmed, '#'))
                    {
                        if (TextUtil.StartsWith(trimmed, "#If") || TextUtil.StartsWith(trimmed, "#if"))
                            depth++;
                        else if (TextUtil.StartsWith(trimmed, "#End If") || TextUtil.StartsWith(trimmed, "#endif"))
                        {
                            if (depth == 0)
                                return false;
                            depth--;
                        }
                        else if (depth == 0)
                        {
                            if (TextUtil.StartsWith(trimmed, "#Else") || TextUtil.StartsWith(trimmed, "#else") || TextUtil.StartsWith(trimmed, "#elif"))
                                return true;
                        }
                    }
                }
                break;
            default:
                for (int lineIndex = start; lineIndex < lines.Count; lineIndex++)
                {
                    // Removing spaces also turns "#if" and "#ifdef" into strings that start with
                    // "#if", so both raise depth.
                    string compact = TextUtil.RemoveSpaces(lines[lineIndex]);
                    if (TextUtil.StartsWithChar(compact, '#'))
                    {
                        if (TextUtil.StartsWith(compact, "#if"))
                            depth++;
                        else if (TextUtil.StartsWith(compact, "#endif"))
                        {
                            if (depth == 0)
                                return false;
                            depth--;
                        }
                        else if (depth == 0)
                        {
                            if (TextUtil.StartsWith(compact, "#else") || TextUtil.StartsWith(compact, "#elif"))
                                return true;
                        }
                    }
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Same scan as the other overload, but it reports where the branch is. elseLine gets an #else
    /// line and elifLine gets an #elif line, and the one not found stays -1. Both stay -1 when the
    /// result is false.
    /// </summary>
    internal static bool HasElseDirective(List<string> lines, int start, out int elseLine, out int elifLine)
    {
        elseLine = -1;
        elifLine = -1;
        int depth = 0;
        switch (Settings.InputLanguage)
        {
            case CodeType.VBCode:
                for (int lineIndex = start; lineIndex < lines.Count; lineIndex++)
                {
                    string trimmed = lines[lineIndex].Trim();
                    if (TextUtil.StartsWithChar(trimmed, '#'))
                    {
                        if (TextUtil.StartsWith(trimmed, "#If") || TextUtil.StartsWith(trimmed, "#if"))
                            depth++;
                        else if (TextUtil.StartsWith(trimmed, "#End If") || TextUtil.StartsWith(trimmed, "#endif"))
                        {
                            if (depth == 0)
                                return false;
                            depth--;
                        }
                        else if (depth == 0)
                        {
                            // "#Else" is tested first, so a VB "#ElseIf" lands in elseLine, not
                            // elifLine.
                            if (TextUtil.StartsWith(trimmed, "#Else") || TextUtil.StartsWith(trimmed, "#else"))
                            {
                                elseLine = lineIndex;
                                return true;
                            }
                            else if (TextUtil.StartsWith(trimmed, "#elif"))
                            {
                                elifLine = lineIndex;
                                return true;
                            }
                        }
                    }
                }
                break;
            default:
                for (int lineIndex = start; lineIndex < lines.Count; lineIndex++)
                {
                    string compact = TextUtil.RemoveSpaces(lines[lineIndex]);
                    if (TextUtil.StartsWithChar(compact, '#'))
                    {
                        if (TextUtil.StartsWith(compact, "#if"))
                            depth++;
                        else if (TextUtil.StartsWith(compact, "#endif"))
                        {
                            if (depth == 0)
                                return false;
                            depth--;
                        }
                        else if (depth == 0)
                        {
                            if (TextUtil.StartsWith(compact, "#else"))
                            {
                                elseLine = lineIndex;
                                return true;
                            }
                            else if (TextUtil.StartsWith(compact, "#elif"))
                            {
                                elifLine = lineIndex;
                                return true;
                            }
                        }
                    }
                }
                break;
        }
        return false;
    }

    /// <summary>
    /// Returns the first index from start whose line is not blank, does not start with the comment
    /// token and is not exactly "ignore". Returns -1 when none is found or start is past the end.
    /// </summary>
    internal static int FindNextCodeLine(List<string> lines, int start)
    {
        for (int lineIndex = start; lineIndex < lines.Count; lineIndex++)
        {
            if (lines[lineIndex].Trim().Length > 0 && !TextUtil.StartsWith(lines[lineIndex].TrimStart(new char[0]), Settings.CommentToken) && lines[lineIndex] != "ignore")
                return lineIndex;
        }
        return -1;
    }

    /// <summary>
    /// Like FindNextCodeLine, but comment lines count as non-empty and can be returned.
    /// </summary>
    internal static int FindNextNonEmptyLine(List<string> lines, int start)
    {
        for (int lineIndex = start; lineIndex < lines.Count; lineIndex++)
        {
            if (lines[lineIndex].Trim().Length > 0 && lines[lineIndex] != "ignore")
                return lineIndex;
        }
        return -1;
    }

    /// <summary>
    /// Returns the next statement line from start. Blank, comment, "ignore" and "&lt;%" or "%&gt;"
    /// lines are skipped, and so is every preprocessor line. On an #else or #elif, the lines up to
    /// the matching #endif are skipped as well. For ["#if A", "x();", "#else", "y();", "#endif",
    /// "z();"], starting at 0 gives 1, and starting at 2 gives 5. The result is -1 when no such
    /// line exists.
    /// </summary>
    internal static int FindNextStatementLine(List<string> lines, int start)
    {
        for (int lineIndex = start; lineIndex < lines.Count; lineIndex++)
        {
            string trimmed = lines[lineIndex].Trim();
            if (trimmed.Length > 0 && !TextUtil.StartsWith(trimmed, Settings.CommentToken) && lines[lineIndex] != "ignore" && !TextUtil.StartsWith(trimmed, "%>") && !TextUtil.StartsWith(trimmed, "<%"))
            {
                // #if, #endif and other directives are skipped one at a time. Only #else and #elif
                // start a multi-line skip.
                if (trimmed[0] != '#')
                    return lineIndex;

                switch (Settings.InputLanguage)
                {
                    case CodeType.VBCode:
                        // The inner loop leaves lineIndex on the matching #endif, or on the last
                        // line if there is none, and the for loop's increment then steps past it.
                        if (TextUtil.StartsWith(trimmed, "#Else") || TextUtil.StartsWith(trimmed, "#else") || TextUtil.StartsWith(trimmed, "#elif"))
                        {
                            int depth = 0;
                            // depth counts #if lines nested inside the skipped branch, so only the
                            // #endif at depth 0 stops the skip.
                            while (lineIndex + 1 < lines.Count)
                            {
                                lineIndex++;
                                if (TextUtil.StartsWith(lines[lineIndex].TrimStart(new char[0]), "#If") || TextUtil.StartsWith(lines[lineIndex].TrimStart(new char[0]), "#if"))
                                    depth++;

                                if (TextUtil.StartsWith(lines[lineIndex].TrimStart(new char[0]), "#End If") || TextUtil.StartsWith(lines[lineIndex].TrimStart(new char[0]), "#endif"))
                                {
                                    if (depth == 0)
                                        break;

                                    depth--;
                                }
                            }
                        }
                        break;
                    default:
                        if (TextUtil.StartsWith(TextUtil.RemoveSpaces(trimmed), "#else") || TextUtil.StartsWith(TextUtil.RemoveSpaces(trimmed), "#elif"))
                        {
                            int depth = 0;
                            while (lineIndex + 1 < lines.Count)
                            {
                                lineIndex++;
                                if (TextUtil.StartsWith(TextUtil.RemoveSpaces(lines[lineIndex]), "#if"))
                                    depth++;
                                else if (TextUtil.StartsWith(TextUtil.RemoveSpaces(lines[lineIndex]), "#endif"))
                                {
                                    if (depth == 0)
                                        break;

                                    depth--;
                                }
                            }
                        }
                        break;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Same walk as FindNextStatementLine, except that lines starting with "&lt;%" or "%&gt;" are
    /// not skipped and may be returned as code.
    /// </summary>
    internal static int FindNextCodeLineSkippingDirectives(List<string> lines, int start)
    {
        for (int lineIndex = start; lineIndex < lines.Count; lineIndex++)
        {
            string trimmed = lines[lineIndex].Trim();
            if (trimmed.Length > 0 && !TextUtil.StartsWith(trimmed, Settings.CommentToken) && lines[lineIndex] != "ignore")
            {
                if (trimmed[0] != '#')
                    return lineIndex;

                switch (Settings.InputLanguage)
                {
                    case CodeType.VBCode:
                        if (TextUtil.StartsWith(trimmed, "#Else") || TextUtil.StartsWith(trimmed, "#else") || TextUtil.StartsWith(trimmed, "#elif"))
                        {
                            int depth = 0;
                            while (lineIndex + 1 < lines.Count)
                            {
                                lineIndex++;
                                if (TextUtil.StartsWith(lines[lineIndex].TrimStart(new char[0]), "#If") || TextUtil.StartsWith(lines[lineIndex].TrimStart(new char[0]), "#if"))
                                    depth++;

                                if (TextUtil.StartsWith(lines[lineIndex].TrimStart(new char[0]), "#End If") || TextUtil.StartsWith(lines[lineIndex].TrimStart(new char[0]), "#endif"))
                                {
                                    if (depth == 0)
                                        break;

                                    depth--;
                                }
                            }
                        }
                        break;
                    default:
                        if (TextUtil.StartsWith(TextUtil.RemoveSpaces(trimmed), "#else") || TextUtil.StartsWith(TextUtil.RemoveSpaces(trimmed), "#elif"))
                        {
                            int depth = 0;
                            while (lineIndex + 1 < lines.Count)
                            {
                                lineIndex++;
                                if (TextUtil.StartsWith(TextUtil.RemoveSpaces(lines[lineIndex]), "#if"))
                                    depth++;
                                else if (TextUtil.StartsWith(TextUtil.RemoveSpaces(lines[lineIndex]), "#endif"))
                                {
                                    if (depth == 0)
                                        break;

                                    depth--;
                                }
                            }
                        }
                        break;
                }
            }
        }
        return -1;
    }

    internal static int FindPreviousCodeLine(List<string> lines, int start)
    {
        for (int lineIndex = start; lineIndex > -1; lineIndex--)
        {
            string trimmed = lines[lineIndex].Trim();
            if (trimmed.Length > 0 && !TextUtil.StartsWith(trimmed, Settings.CommentToken) && lines[lineIndex] != "ignore")
            {
                if (Settings.CurrentLanguage != CodeType.VBCode)
                {
                    if (TextUtil.EndsWith(trimmed, "*/"))
                        return -1;
                }
                return lineIndex;
            }
        }
        return -1;
    }

    /// <summary>
    /// Like FindPreviousCodeLine, but preprocessor lines are passed over, so the result is the
    /// nearest earlier line that does not start with '#'.
    /// </summary>
    internal static int FindPreviousStatementLine(List<string> lines, int start)
    {
        for (int lineIndex = start; lineIndex > -1; lineIndex--)
        {
            string trimmed = lines[lineIndex].Trim();
            if (trimmed.Length > 0 && !TextUtil.StartsWith(trimmed, Settings.CommentToken) && lines[lineIndex] != "ignore")
            {
                if (Settings.CurrentLanguage != CodeType.VBCode)
                {
                    if (TextUtil.EndsWith(trimmed, "*/"))
                        return -1;
                }

                if (trimmed[0] != '#')
                    return lineIndex;
            }
        }
        return -1;
    }

    /// <summary>
    /// When the call whose '(' is at openParen is followed by '.', wraps the expression from start
    /// through that call in parentheses. For "new Foo(1).Bar" with start 0 and openParen 7, the
    /// line becomes "(new Foo(1)).Bar", groupStart is 0, groupEnd is 11, start becomes 1 and
    /// openParen becomes 8, so both still point at the same characters. If the expression is
    /// already wrapped and followed by '.', only the existing group is reported. Otherwise returns
    /// false with both bounds at -1.
    /// </summary>
    internal static bool ParenthesizeBeforeMemberAccess(ref string line, ref int start, ref int openParen, out int groupStart, out int groupEnd)
    {
        groupStart = -1;
        groupEnd = -1;
        int closeParen = Brackets.FindClosing(line, openParen, BracketKind.Round);
        // An unmatched '(' fails the check, and so does a ')' at the very end, since no member
        // access can follow it.
        if (closeParen == -1 || closeParen == line.Length - 1)
            return false;

        // A '(' just before start means the expression may already be wrapped. The other character
        // checked is what follows the call's ')'.
        if (start > 0 && StringUtil.GetPreviousNonSpaceChar(line, start - 1) == '(')
        {
            if (StringUtil.GetNextNonSpaceChar(line, closeParen + 1) == ')')
            {
                int outerClose = TextUtil.IndexOfChar(line, ')', closeParen + 1);
                // The outer ')' must be followed directly by '.', with no space, for the existing
                // group to be reported.
                if (outerClose < line.Length - 1 && line[outerClose + 1] == '.')
                {
                    groupStart = TextUtil.LastIndexOfChar(line, '(', start - 1);
                    groupEnd = outerClose;
                    return true;
                }
            }
            else if (line[closeParen + 1] == '.')
            {
                // ')' goes in first, at the higher index, so inserting '(' at start afterwards
                // does not move the place where ')' was put.
                line = line.Insert(closeParen, ")");
                line = line.Insert(start, "(");
                groupStart = start;
                groupEnd = closeParen + 2;
                start = start + 1;
                openParen = openParen + 1;
                return true;
            }
        }
        else
        {
            // When no '(' precedes start, the same wrapping applies if '.' follows the call
            // immediately.
            if (line[closeParen + 1] == '.')
            {
                line = line.Insert(closeParen, ")");
                line = line.Insert(start, "(");
                groupStart = start;
                groupEnd = closeParen + 2;
                start = start + 1;
                openParen = openParen + 1;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// When the line ends with "{}", ignoring spaces and optionally followed by ';', replaces that
    /// pair with count opening braces followed by count closing braces. With count 2, "int[][] a =
    /// {};" becomes "int[][] a = {{}};". A count of 1 or less changes nothing.
    /// </summary>
    internal static void ExpandEmptyBraces(ref string line, int count)
    {
        if (count > 1)
        {
            bool hasSemicolon = TextUtil.EndsWithChar(line.TrimEnd(new char[0]), ';');
            // The ';' is added to the expected ending only when the trimmed line has one, so lines
            // with and without it are handled the same way.
            if (TextUtil.EndsWith(TextUtil.RemoveSpaces(line), "{}" + (hasSemicolon ? ";" : "")))
            {
                // Everything from the last '{' onward is rebuilt, so spaces inside "{ }" and any
                // spaces before ';' are dropped.
                int bracePos = TextUtil.LastIndexOfChar(line, '{');
                line = line.Substring(0, bracePos) + StringUtil.Repeat(count, "{") + StringUtil.Repeat(count, "}") + (hasSemicolon ? ";" : "");
            }
        }
    }

    /// <summary>
    /// Returns true when any character from OperatorChars occurs in the expression after literals
    /// are masked.
    /// </summary>
    internal static bool ContainsOperator(string expression)
    {
        // Masking stops characters inside strings or character literals from counting as
        // operators. The caller's string is untouched because the parameter is a local copy.
        LiteralMasker.MaskLiterals(ref expression);
        if (expression.Trim().IndexOfAny(OperatorChars) > -1)
            return true;

        return false;
    }

    /// <summary>
    /// Removes spaces between a leading '#' and the directive name, so "#  if X" becomes "#if X".
    /// Each pass runs ReplaceCode on "# ", and the loop repeats while the trimmed line still starts
    /// with "# ".
    /// </summary>
    internal static string RemoveSpaceAfterHash(string line)
    {
        while (TextUtil.StartsWith(line.TrimStart(new char[0]), "# "))
        {
            StringUtil.ReplaceCode(ref line, "# ", "#", false, false, true);
        }

        return line;
    }

    /// <summary>
    /// Returns the operand that ends just before operatorPos, found by scanning backward. The
    /// result keeps any space before the operator. precedence sets which tighter-binding operators
    /// the operand may span. For "a * b + c" with '+' at 6, the tier is AdditiveOrHigher, "*" is
    /// crossed, and the result is "a * b ". The result is "" when operatorPos is at most 0, when
    /// the character before it cannot end an operand, or when a bracket has no match.
    /// </summary>
    internal static string GetLeftOperand(string line, int operatorPos, OperatorPrecedence precedence = OperatorPrecedence.None)
    {
        if (operatorPos <= 0)
            return "";

        // With no precedence given, the tier is chosen from the operator character and the one
        // after it. For example, "&&" gives LogicalOrHigher, "&" gives BitwiseOrHigher, "<>" gives
        // EqualityOrHigher, "<<" gives BitShiftsOrHigher and a plain "=" gives LogicalOrHigher. If
        // no rule matches, precedence stays None and no operators are crossed.
        if (precedence == OperatorPrecedence.None)
        {
            if (operatorPos >= line.Length)
                precedence = OperatorPrecedence.UnaryOps;
            else if (line[operatorPos] == '*' || line[operatorPos] == '/' || line[operatorPos] == '%' || line[operatorPos] == '\\')
                precedence = OperatorPrecedence.MultiplicativeOrHigher;
            else if (line[operatorPos] == '+' && (operatorPos + 1 >= line.Length || line[operatorPos + 1] != '+') || line[operatorPos] == '-' && (operatorPos + 1 >= line.Length || line[operatorPos + 1] != '-'))
                precedence = OperatorPrecedence.AdditiveOrHigher;
            else if (line[operatorPos] == '&' && operatorPos + 1 < line.Length && line[operatorPos + 1] == '&')
                precedence = OperatorPrecedence.LogicalOrHigher;
            else if (line[operatorPos] == '&' && operatorPos + 1 < line.Length && line[operatorPos + 1] != '&')
                precedence = OperatorPrecedence.BitwiseOrHigher;
            else if (line[operatorPos] == '|' && operatorPos + 1 < line.Length && line[operatorPos + 1] == '|')
                precedence = OperatorPrecedence.LogicalOrHigher;
            else if (line[operatorPos] == '|' && operatorPos + 1 < line.Length && line[operatorPos + 1] != '|')
                precedence = OperatorPrecedence.BitwiseOrHigher;
            else if (line[operatorPos] == '^' && (operatorPos + 1 >= line.Length || line[operatorPos + 1] != '^'))
                precedence = OperatorPrecedence.BitwiseOrHigher;
            else if (line[operatorPos] == '=' && operatorPos + 1 < line.Length && (line[operatorPos + 1] == '=' || line[operatorPos + 1] == '!'))
                precedence = OperatorPrecedence.EqualityOrHigher;
            else if (line[operatorPos] == '=' && operatorPos + 1 < line.Length && line[operatorPos + 1] != '=')
                precedence = OperatorPrecedence.LogicalOrHigher;
            else if (line[operatorPos] == '<' && operatorPos + 1 < line.Length && line[operatorPos + 1] == '>')
                precedence = OperatorPrecedence.EqualityOrHigher;
            else if (line[operatorPos] == '<' && operatorPos + 1 < line.Length && line[operatorPos + 1] == '<')
                precedence = OperatorPrecedence.BitShiftsOrHigher;
            else if (line[operatorPos] == '<' && operatorPos + 1 < line.Length && line[operatorPos + 1] != '<')
                precedence = OperatorPrecedence.RelationalOrHigher;
            else if (line[operatorPos] == '>' && operatorPos + 1 < line.Length && line[operatorPos + 1] == '>')
                precedence = OperatorPrecedence.BitShiftsOrHigher;
            else if (line[operatorPos] == '>' && operatorPos + 1 < line.Length && line[operatorPos + 1] != '>')
                precedence = OperatorPrecedence.RelationalOrHigher;
        }

        // The nearest non-space character must be able to end an operand: a closing bracket, a
        // quote, '_', '>', a digit or a letter. Anything else, such as '(' or ',', means no left
        // operand.
        char c = StringUtil.GetPreviousNonSpaceChar(line, operatorPos - 1);
        switch (c)
        {
            case ')':
            case ']':
            case '"':
            case '\'':
            case '_':
            case '>':
                break;

            default:
                if (!char.IsDigit(c) && !Identifiers.IsLetter(c))
                    return "";
                break;
        }

        // isWord marks that the last step read a word, so the next character decides whether the
        // operand starts there. nextChar records the last token kind read, and start is set once
        // the operand's first index is known.
        bool isWord = false;
        int pos = operatorPos;
        int start = -1;
        char nextChar = '\0';
        while (true)
        {
            // c was found by skipping spaces. This finds its actual position before pos, and pos
            // then walks leftward one token at a time.
            pos = TextUtil.LastIndexOfChar(line, c, pos - 1);

            // A closing bracket jumps pos to its matching opener, so a whole call or index group
            // counts as one token. An unmatched bracket gives "".
            if (c == ')')
            {
                pos = Brackets.FindOpening(line, pos, BracketKind.Round);
                if (pos == -1)
                    return "";

                nextChar = '(';
            }
            else if (c == ']')
            {
                pos = Brackets.FindOpeningFromEnd(line, pos, BracketKind.Square);
                if (pos == -1)
                    return "";

                nextChar = '[';
            }
            else if (c == '.')
                nextChar = c;
            else if (c == '>')
            {
                // "<>" is classed as an operator above, so a '>' right after '<' starts the
                // operand just after it.
                if (pos - 1 > -1 && line[pos - 1] == '<')
                {
                    start = pos + 1;
                    break;
                }

                // Any other '>' is taken as the end of generic type arguments when a matching '<'
                // exists. Without one it is a comparison, and the operand starts after it.
                int angleOpen = Brackets.FindOpeningAngle(line, pos);
                if (angleOpen == -1)
                {
                    start = pos + 1;
                    break;
                }

                pos = angleOpen;
                nextChar = '<';
            }
            else if (Identifiers.IsLetter(c) || c == '_' || char.IsDigit(c))
            {
                // The word ending at pos is read whole. When the word starts with a digit, it is
                // re-read as a number.
                string word = Identifiers.GetTrailingWord(line.Substring(0, pos + 1));
                if (char.IsDigit(c) && word.Length > 0 && char.IsDigit(word[0]))
                    word = Numbers.GetTrailingNumber(line.Substring(0, pos + 1));
                else if (nextChar != '.' && nextChar != 0 && nextChar != '[' && Keywords.IsKeyword(word) && word != Tokens.Me && word != Tokens.MyBase && !Keywords.IsTypeKeyword(word))
                {
                    // A keyword reached after a call, cast or similar token ends the operand,
                    // which starts two characters after the keyword's last letter, allowing one
                    // space. The first word read, member names after '.', index targets before
                    // '[', type keywords, Me and MyBase never end the operand this way.
                    start = pos + 2;
                    break;
                }

                // pos moves to the word's first character, so the next step looks at what comes
                // before the word.
                pos = pos - (word.Length - 1);
                // An operator of the current tier before the word extends the operand past it,
                // with pos on the operator's first character. A negative pos ends the operand at
                // index 0.
                if (SkipPrecedingOperator(line, precedence, true, ref pos))
                {
                    if (pos < 0)
                    {
                        start = 0;
                        break;
                    }
                }
                else
                {
                    isWord = true;
                    nextChar = line[pos];
                }

                // A word beginning with '.' is a member access, so the scan continues to the
                // object on its left.
                if (word.Length > 0 && word[0] == '.')
                    isWord = false;
            }
            else if (c == '"')
            {
                // A string literal is always the leftmost token taken: start moves to its opening
                // quote and the scan stops.
                string literal = StringUtil.GetTrailingStringLiteral(line.Substring(0, pos + 1));
                pos = pos - (literal.Length - 1);
                start = pos;
                break;
            }
            else if (c == '\'')
            {
                // A character literal whose start is found ends the scan there. Otherwise the loop
                // continues with the character before pos.
                int literalStart = StringUtil.FindCharLiteralStart(line, pos);
                if (literalStart > -1)
                {
                    start = literalStart;
                    break;
                }
            }
            else
            {
                // Any other character, such as '(', ',' or '=', ends the operand, which starts
                // after it, with at most one space skipped.
                start = pos + 1;
                if (line[start] == ' ')
                    start++;

                break;
            }

            // Reaching index 0 or running out of characters makes the current position the
            // operand's start.
            if (pos == 0)
            {
                start = pos;
                break;
            }

            // The next token to the left is examined. '\0' from GetPreviousNonSpaceChar means only
            // spaces remain.
            c = StringUtil.GetPreviousNonSpaceChar(line, pos - 1);
            if (c == 0)
            {
                start = pos;
                break;
            }

            // After a word, another letter or '_' to the left means two adjacent words. The
            // operand starts at the current word, except after the New token, which is included as
            // in "new Foo". A ']', '}' or '>' before a word also starts the operand at the word.
            if (isWord)
            {
                if (Identifiers.IsLetter(c) || c == '_')
                {
                    // The start is placed one character before "new", on the assumption of a
                    // single space. For "new Foo" with 'F' at 4, start is 4 - 1 - 3 = 0.
                    if (c == 'w' && TextUtil.EndsWith(line.Substring(0, pos).TrimEnd(new char[0]), Tokens.New))
                    {
                        start = pos - 1 - Tokens.New.Length;
                        break;
                    }

                    start = pos;
                    break;
                }
                else if (c == ']' || c == '}' || c == '>')
                {
                    start = pos;
                    break;
                }
                else
                    isWord = false;
            }
        }

        // start stays -1 only when the loop breaks without setting it, and then "" is returned.
        if (start > -1)
        {
            // When no precedence was chosen and the operand starts with a parenthesized group
            // followed by more text, the group is treated as a cast and only the text after it is
            // returned. "(int)x" gives "x". A group followed by '.', '[' or '(' stays part of the
            // operand.
            if (line[start] == '(' && precedence == OperatorPrecedence.None)
            {
                string operand = line.Substring(start, operatorPos - start);
                int closeParen = Brackets.FindClosing(operand, 0, BracketKind.Round);
                if (closeParen > -1 && closeParen < operand.TrimEnd(new char[0]).Length - 1 && operand[closeParen + 1] != '.' && operand[closeParen + 1] != '[' && operand[closeParen + 1] != '(')
                    return operand.Substring(closeParen + 1);
            }
            return line.Substring(start, operatorPos - start);
        }

        return "";
    }

    /// <summary>
    /// Returns the operand that starts just after operatorPos, scanning forward. The result keeps
    /// the spaces after the operator. For "x = a * b + c" with '=' at 2, the tier is
    /// LogicalOrHigher, "*" and "+" are crossed, and the result is " a * b + c". An operatorPos of
    /// -1 scans from the start of the line, which IsLocalDeclaration relies on. The result is ""
    /// when the operator ends the line, when no operand can start after it, or when a bracket has
    /// no match.
    /// </summary>
    internal static string GetRightOperand(string line, int operatorPos, OperatorPrecedence precedence = OperatorPrecedence.None)
    {
        if (operatorPos == line.Length - 1)
            return "";

        // operatorPos points at the last character of a multi-character operator, so the tier is
        // chosen from that character and the one before it. "==" gives EqualityOrHigher, "<="
        // gives RelationalOrHigher, "<<" gives BitShiftsOrHigher, and "!" or "~" give UnaryOps.
        if (precedence == OperatorPrecedence.None)
        {
            if (operatorPos < 0)
                precedence = OperatorPrecedence.UnaryOps;
            else if (line[operatorPos] == '!' || line[operatorPos] == '~')
                precedence = OperatorPrecedence.UnaryOps;
            else if (line[operatorPos] == '*' || line[operatorPos] == '/' || line[operatorPos] == '%' || line[operatorPos] == '\\')
                precedence = OperatorPrecedence.MultiplicativeOrHigher;
            else if (line[operatorPos] == '+' && (operatorPos <= 0 || line[operatorPos - 1] != '+') || line[operatorPos] == '-' && (operatorPos <= 0 || line[operatorPos - 1] != '-'))
                precedence = OperatorPrecedence.AdditiveOrHigher;
            else if (line[operatorPos] == '&' && operatorPos > 0 && line[operatorPos - 1] == '&')
                precedence = OperatorPrecedence.LogicalOrHigher;
            else if (line[operatorPos] == '&' && operatorPos > 0 && line[operatorPos - 1] != '&')
                precedence = OperatorPrecedence.BitwiseOrHigher;
            else if (line[operatorPos] == '|' && operatorPos > 0 && line[operatorPos - 1] == '|')
                precedence = OperatorPrecedence.LogicalOrHigher;
            else if (line[operatorPos] == '|' && operatorPos > 0 && line[operatorPos - 1] != '|')
                precedence = OperatorPrecedence.BitwiseOrHigher;
            else if (line[operatorPos] == '^' && (operatorPos <= 0 || line[operatorPos - 1] != '^'))
                precedence = OperatorPrecedence.BitwiseOrHigher;
            else if (line[operatorPos] == '=' && operatorPos > 0 && (line[operatorPos - 1] == '<' || line[operatorPos - 1] == '>'))
                precedence = OperatorPrecedence.RelationalOrHigher;
            else if (line[operatorPos] == '=' && operatorPos > 0 && (line[operatorPos - 1] == '=' || line[operatorPos - 1] == '!'))
                precedence = OperatorPrecedence.EqualityOrHigher;
            else if (line[operatorPos] == '=' && operatorPos > 0 && (line[operatorPos - 1] != '=' && line[operatorPos - 1] != '<' && line[operatorPos - 1] != '>'))
                precedence = OperatorPrecedence.LogicalOrHigher;
            else if (line[operatorPos] == '<' && operatorPos > 0 && (line[operatorPos - 1] == '<'))
                precedence = OperatorPrecedence.BitShiftsOrHigher;
            else if (line[operatorPos] == '<' && operatorPos > 0 && (line[operatorPos - 1] != '<'))
                precedence = OperatorPrecedence.RelationalOrHigher;
            else if (line[operatorPos] == '>' && operatorPos > 0 && (line[operatorPos - 1] == '<'))
                precedence = OperatorPrecedence.EqualityOrHigher;
            else if (line[operatorPos] == '>' && operatorPos > 0 && (line[operatorPos - 1] == '>'))
                precedence = OperatorPrecedence.BitShiftsOrHigher;
            else if (line[operatorPos] == '>')
                precedence = OperatorPrecedence.RelationalOrHigher;
        }

        // c is the first non-space character of the operand and decides which branch below reads
        // the first token.
        char c = StringUtil.GetNextNonSpaceChar(line, operatorPos + 1);
        // VB-style literals beginning "&H", "&O" or "&B" are measured by the Numbers helpers. The
        // returned text covers the spaces before '&' and the literal, and a zero length gives "".
        if (c == '&' && operatorPos + 1 < line.Length - 1)
        {
            int ampersandPos = TextUtil.IndexOfChar(line, '&', operatorPos + 1);
            if (char.ToUpper(line[ampersandPos + 1]) == 'H')
            {
                int length = Numbers.GetVbHexLength(line.Substring(ampersandPos));
                if (length > 0)
                    return line.Substring(operatorPos + 1, length + (ampersandPos - (operatorPos + 1)));
                else
                    return "";
            }
            else if (char.ToUpper(line[ampersandPos + 1]) == 'O')
            {
                int length = Numbers.GetVbOctalLength(line.Substring(ampersandPos));
                if (length > 0)
                    return line.Substring(operatorPos + 1, length + (ampersandPos - (operatorPos + 1)));
                else
                    return "";
            }
            else if (char.ToUpper(line[ampersandPos + 1]) == 'B')
            {
                int length = Numbers.GetVbBinaryLength(line.Substring(ampersandPos));
                if (length > 0)
                    return line.Substring(operatorPos + 1, length + (ampersandPos - (operatorPos + 1)));
                else
                    return "";
            }
        }

        // The operand must start with '(', a digit, '-', '!', '~', a quote, an apostrophe, a
        // letter, '@' or '_'. Any other first character gives "".
        if (c == '(' || char.IsDigit(c) || c == '-' || c == '!' || c == '~' || c == '"' || c == '\'' || Identifiers.IsLetter(c) || c == '@' || c == '_')
        {
            bool isWord = false;
            int pos = operatorPos;
            int end = -1;
            char nextChar = '\0';
            bool isVbCast = false;
            while (true)
            {
                // startsVbCast is true only for the token read in this pass, while isVbCast
                // carries the "(Of ...)" marker to the next pass.
                bool startsVbCast = false;
                int angleEnd;
                pos = TextUtil.IndexOfChar(line, c, pos + 1);

                if (c == '(')
                {
                    // A group starting "(Of " holds VB type arguments. A word that directly
                    // follows it ends the operand, as handled below.
                    if (TextUtil.StartsWith(line.Substring(pos).TrimStart(new char[0]), "(Of "))
                    {
                        isVbCast = true;
                        startsVbCast = true;
                    }

                    pos = Brackets.FindClosing(line, pos, BracketKind.Round);
                    if (pos == -1)
                        return "";

                    nextChar = ')';

                    // After a bracket group, an operator of the current tier extends the operand.
                    // If the operator is the last thing on the line, the operand runs to the end.
                    if (SkipFollowingOperator(line, precedence, true, ref pos))
                    {
                        if (pos > line.Length - 1)
                        {
                            end = line.Length - 1;
                            break;
                        }
                        else
                            nextChar = line[pos];
                    }
                }
                else if (c == '[')
                {
                    pos = Brackets.FindClosingBracket(line, pos, BracketKind.Square);
                    if (pos == -1)
                        return "";

                    nextChar = ']';

                    if (SkipFollowingOperator(line, precedence, true, ref pos))
                    {
                        if (pos > line.Length - 1)
                        {
                            end = line.Length - 1;
                            break;
                        }
                        else
                            nextChar = line[pos];
                    }
                }
                else if (c == '<' && (angleEnd = Brackets.FindClosingAngle(line, pos)) > -1)
                {
                    // A '<' with a matching '>' is taken as generic type arguments and skipped
                    // whole.
                    pos = angleEnd;
                    nextChar = '>';
                }
                else if (c == '.')
                {
                    nextChar = c;
                }
                else if (nextChar == 0 && (c == '-' || c == '+'))
                {
                    // A leading sign or '!' or '~' is accepted only as the operand's first token,
                    // while nextChar is still 0.
                    nextChar = c;
                }
                else if (nextChar == 0 && (c == '!' || c == '~'))
                {
                    nextChar = c;
                }
                else if (Identifiers.IsLetter(c) || c == '_' || c == '@' && nextChar == 0)
                {
                    // In this test && binds tighter than ||, so '@' counts only as the first
                    // token, while letters and '_' are always accepted.
                    string rest = line.Substring(pos);
                    // "New " is stepped over so the type that follows is read as part of the same
                    // operand, assuming a single space.
                    if (TextUtil.StartsWith(rest, Tokens.New + " "))
                        pos = pos + 1 + Tokens.New.Length;
                    else
                    {
                        // A "From {...}" initializer ends the operand at its matching '}'.
                        if (TextUtil.StartsWith(rest, "From {") || TextUtil.StartsWith(rest, "From{"))
                        {
                            int braceOpen = TextUtil.IndexOfChar(line, '{', pos);
                            int braceClose = Brackets.FindClosing(line, braceOpen, BracketKind.Curly);
                            if (braceClose > -1)
                            {
                                end = braceClose;
                                break;
                            }
                        }

                        // "AddressOf " is stepped over in the same way as New.
                        if (StringUtil.IndexOfWord(rest, "AddressOf ", 0, false, true) == 0)
                            pos = pos + "AddressOf ".Length;
                        else if (nextChar == ']' || nextChar == '>' || (isVbCast && nextChar == ')'))
                        {
                            // A word directly after ']', '>' or a VB "(Of ...)" group is not part
                            // of the operand, which ends before it, with one space trimmed.
                            end = pos - 1;
                            if (line[end] == ' ')
                                end--;
                            break;
                        }
                    }

                    string word = Identifiers.GetLeadingWord(line.Substring(pos));
                    // After a ')', a keyword other than MyClass, Me or MyBase ends the operand. If
                    // the word "from" appears earlier in the line, "Order By", query keywords and
                    // query operators end it too.
                    if (nextChar == ')')
                    {
                        if (Keywords.IsKeyword(word) && word != Tokens.MyClass && word != Tokens.Me && word != Tokens.MyBase)
                        {
                            end = pos - 1;
                            if (line[end] == ' ')
                                end--;
                            break;
                        }
                        else
                        {
                            // The match for "from" passes false as its last flag, unlike most word
                            // searches in this method.
                            int fromPos = StringUtil.IndexOfWord(line, "from", 0, false, false);
                            if (fromPos > -1 && fromPos < pos && ((word == "Order" || word == "order") && StringUtil.StartsWithWord(line.Substring(pos).TrimStart(new char[0]), "Order By", false, false) || Keywords.IsQueryKeyword(word) || Keywords.IsQueryOperator(word)))
                            {
                                end = pos - 1;
                                if (line[end] == ' ')
                                    end--;
                                break;
                            }
                        }
                    }

                    // pos moves to the word's last character, so the lookahead below starts right
                    // after it.
                    pos = pos + (word.Length - 1);

                    // "<>" after a word ends the operand at the word, because "<>" is an operator.
                    // Any other matched "<...>" is skipped as type arguments.
                    if (pos + 1 < line.Length && StringUtil.GetNextNonSpaceChar(line, pos + 1) == '<')
                    {
                        int angleOpen = TextUtil.IndexOfChar(line, '<', pos + 1);
                        if (angleOpen + 1 < line.Length && StringUtil.GetNextNonSpaceChar(line, angleOpen + 1) == '>')
                        {
                            end = pos;
                            break;
                        }

                        int typeArgumentsEnd = Brackets.FindClosingAngle(line, angleOpen);
                        if (typeArgumentsEnd > -1)
                        {
                            pos = typeArgumentsEnd;
                            nextChar = '>';
                        }
                    }

                    // As for brackets, an operator of the tier extends the operand. Otherwise
                    // isWord is set so that an adjacent word can end it.
                    if (SkipFollowingOperator(line, precedence, true, ref pos))
                    {
                        if (pos > line.Length - 1)
                        {
                            end = line.Length - 1;
                            break;
                        }
                    }
                    else
                    {
                        isWord = true;
                        nextChar = line[pos];
                    }
                }
                else if (c == '0' && pos < line.Length - 1 && char.ToUpper(line[pos + 1]) == 'X')
                {
                    // A "0x" literal directly after ')' or ']' ends the operand before it.
                    // Otherwise the literal is skipped by its hex length, and the operand ends
                    // there unless an operator of the tier follows.
                    if (nextChar == ')' || nextChar == ']')
                    {
                        end = pos - 1;
                        if (line[end] == ' ')
                            end--;
                        break;
                    }

                    pos += Numbers.GetHexLength(line.Substring(pos)) - 1;

                    if (SkipFollowingOperator(line, precedence, true, ref pos))
                    {
                        if (pos > line.Length - 1)
                        {
                            end = line.Length - 1;
                            break;
                        }
                    }
                    else
                    {
                        end = pos;
                        break;
                    }
                }
                else if (char.IsDigit(c) || (nextChar == 0 && c == '-' && char.IsDigit(StringUtil.GetNextNonSpaceChar(line, pos + 1))))
                {
                    // pos moves to the last character of the leading number. That also covers a
                    // '-' followed by a digit, but only as the first token.
                    pos += Numbers.GetLeadingNumber(line.Substring(pos)).Length - 1;

                    // A number directly followed by '.' is not closed here, so the next pass reads
                    // the '.' and continues.
                    if (!(pos + 1 < line.Length && line[pos + 1] == '.'))
                    {
                        if (SkipFollowingOperator(line, precedence, true, ref pos))
                        {
                            if (pos > line.Length - 1)
                            {
                                end = line.Length - 1;
                                break;
                            }
                        }
                        else
                        {
                            end = pos;
                            break;
                        }
                    }
                }
                else if (c == '"')
                {
                    // pos moves to the closing quote of the leading string literal.
                    pos += StringUtil.GetLeadingStringLiteral(line.Substring(pos)).Length - 1;

                    bool continues = false;
                    if (pos + 1 < line.Length)
                    {
                        // A 'C' or 'c' right after the closing quote is the VB character-literal
                        // suffix and becomes part of the operand.
                        if (char.ToUpper(line[pos + 1]) == 'C')
                            pos++;

                        if (pos + 1 < line.Length)
                        {
                            if (line[pos + 1] == '.')
                                continues = true;
                            else if (line[pos + 1] == '(')
                                continues = true;
                            else if (line[pos + 1] == '[')
                                continues = true;
                            else
                                continues = SkipFollowingOperator(line, precedence, true, ref pos);
                        }
                    }
                    // A literal followed by '.', '(', '[' or an operator of the tier continues the
                    // operand. Anything else ends it at the literal.
                    if (continues)
                    {
                        if (pos > line.Length - 1)
                        {
                            end = line.Length - 1;
                            break;
                        }
                    }
                    else
                    {
                        end = pos;
                        break;
                    }
                }
                else if (c == '\'')
                {
                    bool found;
                    // A character literal ends the operand unless '.' follows it. If its end
                    // cannot be found, the loop moves on to the next character.
                    int literalEnd = StringUtil.FindCharLiteralEnd(line, pos);
                    if (literalEnd > -1)
                    {
                        found = true;
                        pos = literalEnd;
                    }
                    else
                        found = false;

                    if (found && (pos + 1 >= line.Length || line[pos + 1] != '.'))
                    {
                        end = pos;
                        break;
                    }
                }
                else
                {
                    // Any other character ends the operand just before it, with one space trimmed.
                    end = pos - 1;
                    if (line[end] == ' ')
                        end--;

                    break;
                }

                // The "(Of ...)" marker applies only to the token right after that group.
                if (!startsVbCast)
                    isVbCast = false;

                // Reaching the last character, or finding only spaces after pos, ends the operand
                // at pos.
                if (pos == line.Length - 1)
                {
                    end = pos;
                    break;
                }

                // c becomes the first character of the next token for the following pass.
                c = StringUtil.GetNextNonSpaceChar(line, pos + 1);
                if (c == 0)
                {
                    end = pos;
                    break;
                }

                // A word followed, after spaces, by another word character ends the operand at the
                // first word. So in "a b" only "a" is taken.
                if (isWord)
                {
                    if (Identifiers.IsWordChar(c))
                    {
                        end = pos;
                        break;
                    }
                    isWord = false;
                }
            }

            if (end > -1)
            {
                // The result runs from just after the operator through end inclusive, so the
                // spaces after the operator are kept.
                return line.Substring(operatorPos + 1, end - operatorPos);
            }
        }

        return "";
    }

    /// <summary>
    /// If an operator from the precedence tier follows pos, after whitespace, pos moves to that
    /// operator's last character and the result is true. Operators are tried in list order, and
    /// matches that are really part of a compound assignment or a longer operator ("+=", "++",
    /// "&lt;=", "&amp;&amp;" and so on) are skipped. A None tier, or a pos at the end of the line,
    /// returns false without moving pos.
    /// </summary>
    private static bool SkipFollowingOperator(string line, OperatorPrecedence precedence, bool allowBackslash, ref int pos)
    {
        if (precedence == OperatorPrecedence.None)
            return false;

        if (pos + 1 < line.Length)
        {
            // GetOperators returns the shared static list itself, so it must not be modified here
            // or by any caller.
            List<string> ops = GetOperators(precedence);
            if (ops != null)
            {
                string rest = line.Substring(pos + 1).TrimStart(new char[0]);
                foreach (string op in ops)
                {
                    if (TextUtil.StartsWith(rest, op))
                    {
                        // Each guard rejects a short operator whose match is really the start of a
                        // longer token. "!=", "<=" and the like are then matched by their own
                        // later entry when it is in the tier, or they end the operand.
                        if (op == "!" && TextUtil.StartsWith(rest, "!="))
                            continue;

                        if (op == "*" && TextUtil.StartsWith(rest, "*="))
                            continue;

                        if (op == "/" && TextUtil.StartsWith(rest, "/="))
                            continue;

                        if (allowBackslash && op == @"\" && TextUtil.StartsWith(rest, @"\="))
                            continue;

                        if (op == "%" && TextUtil.StartsWith(rest, "%="))
                            continue;

                        if (op == "+" && (TextUtil.StartsWith(rest, "++") || TextUtil.StartsWith(rest, "+=")))
                            continue;

                        if (op == "-" && (TextUtil.StartsWith(rest, "--") || TextUtil.StartsWith(rest, "-=")))
                            continue;

                        if (op == "<" && (TextUtil.StartsWith(rest, "<<") || TextUtil.StartsWith(rest, "<=")))
                            continue;

                        if (op == ">" && (TextUtil.StartsWith(rest, ">>") || TextUtil.StartsWith(rest, ">=")))
                            continue;

                        if (op == "&" && (TextUtil.StartsWith(rest, "&=") || TextUtil.StartsWith(rest, "&&")))
                            continue;

                        if (op == "|" && (TextUtil.StartsWith(rest, "|=") || TextUtil.StartsWith(rest, "||")))
                            continue;

                        if (op == "^" && TextUtil.StartsWith(rest, "^="))
                            continue;

                        // The operator is found again in the full line from pos + 1, because the
                        // match was made on trimmed text.
                        int index = TextUtil.IndexOf(line, op, pos + 1);
                        pos = index + op.Length - 1;
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Mirror of SkipFollowingOperator for scanning left. If the text before pos, trimmed at its
    /// end, ends with an operator from the tier, pos moves to that operator's first character and
    /// the result is true. Guards skip short operators that are the tail of a longer one, such as
    /// "+" in "++" or "&amp;" in "&amp;&amp;".
    /// </summary>
    private static bool SkipPrecedingOperator(string line, OperatorPrecedence precedence, bool allowBackslash, ref int pos)
    {
        if (precedence == OperatorPrecedence.None)
            return false;

        if (pos > 0)
        {
            List<string> ops = GetOperators(precedence);
            if (ops != null)
            {
                // The suffix test uses the text before pos with its trailing whitespace removed,
                // so spaces between operator and operand do not matter.
                string before = line.Substring(0, pos).TrimEnd(new char[0]);
                foreach (string op in ops)
                {
                    if (TextUtil.EndsWith(before, op))
                    {
                        if (op == "=")
                        {
                            if (TextUtil.EndsWith(before, "!=") || TextUtil.EndsWith(before, "+=") || TextUtil.EndsWith(before, "-=") || TextUtil.EndsWith(before, "*=") || TextUtil.EndsWith(before, "/=") || (allowBackslash && TextUtil.EndsWith(before, @"\=")) || TextUtil.EndsWith(before, "%=") || TextUtil.EndsWith(before, "&=") || TextUtil.EndsWith(before, "|=") || TextUtil.EndsWith(before, "^=") || TextUtil.EndsWith(before, "<=") || TextUtil.EndsWith(before, ">="))
                                continue;
                        }
                        else
                        {
                            if (op == "+" && TextUtil.EndsWith(before, "++"))
                                continue;

                            if (op == "-" && TextUtil.EndsWith(before, "--"))
                                continue;

                            if (op == "<" && TextUtil.EndsWith(before, "<<"))
                                continue;

                            // A '>' that closes a "<...>" group is part of a generic type, not an
                            // operator, so it is skipped.
                            if (op == ">" && (TextUtil.EndsWith(before, ">>") || Brackets.FindOpeningAngle(before, before.Length - 1) > -1))
                                continue;

                            if (op == "&" && TextUtil.EndsWith(before, "&&"))
                                continue;

                            if (op == "|" && TextUtil.EndsWith(before, "||"))
                                continue;
                        }

                        // The last occurrence of the operator at or before pos gives its start
                        // position.
                        int index = TextUtil.LastIndexOf(line, op, pos);
                        pos = index;
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Maps a precedence tier to its operator list. None, and any value not listed, give null,
    /// which the skip helpers treat as having no operators to cross.
    /// </summary>
    private static List<string> GetOperators(OperatorPrecedence precedence)
    {
        switch (precedence)
        {
            case OperatorPrecedence.UnaryOps:
                return UnaryOperators;

            case OperatorPrecedence.MultiplicativeOrHigher:
                return MultiplicativeOperators;

            case OperatorPrecedence.AdditiveOrHigher:
                return AdditiveOperators;

            case OperatorPrecedence.BitShiftsOrHigher:
                return ShiftOperators;

            case OperatorPrecedence.RelationalOrHigher:
                return RelationalOperators;

            case OperatorPrecedence.EqualityOrHigher:
                return EqualityOperators;

            case OperatorPrecedence.BitwiseOrHigher:
                return BitwiseOperators;

            case OperatorPrecedence.LogicalOrHigher:
                return LogicalOperators;
        }

        return null;
    }

    /// <summary>
    /// Tells whether a line has the shape of a field declaration: a type, one name, and then an
    /// optional initializer or a comma. Array brackets may follow the type or the name, and
    /// "transient" or "final" may lead. "int count = 5;" and "int a[10];" both return true. Lines
    /// starting with return, throw, case or default, and C++ delete lines, return false.
    /// </summary>
    internal static bool IsFieldDeclaration(string line)
    {
        line = line.Trim().TrimEnd(new char[] { ';', ' ' });

        // Statement keywords are rejected before masking, while the literal text still holds the
        // real keywords.
        if (StringUtil.StartsWithWord(line, Tokens.Return, false, false) || StringUtil.StartsWithWord(line, Tokens.Throw, false, false) || TextUtil.StartsWith(line, Tokens.Case + " ") || TextUtil.StartsWith(line, Tokens.Default + " ") || Settings.InputLanguage == CodeType.CPlusCode && StringUtil.StartsWithWord(line.TrimStart(new char[0]), "delete", false, true))
            return false;

        // Masking literals stops '=', ']', spaces or commas inside strings from changing the shape
        // checks below.
        LiteralMasker.MaskLiterals(ref line);

        // Each modifier is dropped once, and only at the very start. "transient" must come before
        // "final" for both to be removed.
        if (StringUtil.IndexOfWord(line, "transient", 0, false, true) == 0)
            line = line.Substring("transient".Length + 1);
        if (StringUtil.IndexOfWord(line, "final", 0, false, true) == 0)
            line = line.Substring("final".Length + 1);

        // Everything from the first '=' outside parentheses onward is cut off, leaving only the
        // type and name part.
        int equalsPos = StringUtil.IndexOfCode(line, '=', 0);
        if (equalsPos > -1 && !Brackets.IsInside(line, equalsPos, BracketKind.Round))
            line = line.Substring(0, equalsPos).TrimEnd(new char[0]);

        bool hasArraySuffix;
        string arraySuffix;
        int bracketPos;
        // A trailing array group on the name, as in "int a[10]", is moved onto the type. Here
        // "int[10] a" is formed so that the one shape check below covers both placements.
        if (TextUtil.EndsWithChar(line, ']'))
        {
            bracketPos = Brackets.FindOpeningFromEnd(line, line.Length - 1, BracketKind.Square);
            hasArraySuffix = true;
            arraySuffix = line.Substring(bracketPos).Trim();
            line = line.Substring(0, bracketPos).TrimEnd(new char[0]);
        }
        else
        {
            hasArraySuffix = false;
            arraySuffix = "";
        }

        string word = Identifiers.GetLeadingWord(line);
        if (word.Length == 0)
            return false;

        int spacePos;
        string typeName;
        // When the type is followed by "[...]", as in "int[] a", the whole bracketed type is the
        // type name and the space after the bracket is used.
        if (hasArraySuffix)
        {
            typeName = word + arraySuffix;
            StringUtil.ReplaceCode(ref line, word, typeName, false, false, true);
            spacePos = StringUtil.IndexOfCode(line, ' ', 0);
        }
        else if (StringUtil.GetNextNonSpaceChar(line, word.Length) == '[')
        {
            int open = TextUtil.IndexOfChar(line, '[');
            int close = Brackets.FindClosingBracket(line, open, BracketKind.Square);
            if (close > -1)
            {
                typeName = line.Substring(0, 1 + close);
                spacePos = StringUtil.IndexOfCode(line, ' ', close);
            }
            else
                return false;
        }
        else
        {
            typeName = word;
            spacePos = StringUtil.IndexOfCode(line, ' ', 0);
        }

        // The first space must come right after the type name. A longer lead such as "a.b c" or a
        // generic type fails here unless the helpers return it as one word.
        if (spacePos != typeName.Length)
            return false;

        // With one word after the type, the rest must be exactly the name or the name and a comma.
        // With more, it must be the name followed by " =" or by a comma.
        int secondSpace = StringUtil.IndexOfCode(line, ' ', spacePos + 1);
        if (secondSpace == -1)
        {
            string name = Identifiers.GetLeadingIdentifier(line.Substring(spacePos + 1));
            if (line == (typeName + " " + name))
                return true;
            else if (TextUtil.StartsWith(line, typeName + " " + name + ","))
                return true;
        }
        else
        {
            string name = Identifiers.GetLeadingIdentifier(line.Substring(spacePos + 1));
            if (TextUtil.StartsWith(line, typeName + " " + name + " ="))
                return true;
            else if (TextUtil.StartsWith(line, typeName + " " + name + ",") || TextUtil.StartsWith(line, typeName + " " + name + " ,"))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Tells whether a statement declares a local variable, and sets isMemberPointer when the
    /// declarator contains "::*". Lines not ending in ';' count only as a C++ lambda assigned with
    /// "=[". Jump, for, delete, using and dereferencing statements return false, and so does a line
    /// that is one whole expression.
    /// </summary>
    internal static bool IsLocalDeclaration(string line, out bool isMemberPointer)
    {
        isMemberPointer = false;
        line = line.Trim();

        string compact;
        // Without ';', the spaceless text must contain "=[" and end in ')', ']' or ")mutable", or
        // contain ")->". For example, "auto f = [x](int y)" returns true.
        if (!TextUtil.EndsWithChar(line, ';'))
        {
            compact = TextUtil.RemoveSpaces(line);
            if (StringUtil.IndexOfCode(compact, "=[", 0, false, true) > -1)
            {
                if (TextUtil.EndsWithChar(line, ')') || TextUtil.EndsWithChar(line, ']') || TextUtil.EndsWith(compact, ")mutable") || TextUtil.IndexOf(compact, ")->") > -1)
                    return true;
            }

            return false;
        }

        // Statements starting with these keywords cannot be declarations, so they are ruled out
        // before any parsing.
        if (TextUtil.StartsWith(line, Tokens.Return + " "))
            return false;
        if (line == Tokens.Return)
            return false;
        if (TextUtil.StartsWith(line, "goto ") || TextUtil.StartsWith(line, Tokens.Throw + " ") || TextUtil.StartsWith(line, Tokens.Else + " "))
            return false;
        if (StringUtil.StartsWithWord(line, Tokens.For, false, true))
            return false;
        if (StringUtil.StartsWithWord(line, "delete", false, true))
            return false;

        // Masking happens after the keyword checks and before the operand and shape tests, so
        // literal text cannot pass as types, names or operators.
        LiteralMasker.MaskLiterals(ref line);
        if (TextUtil.StartsWith(line.TrimStart(new char[0]), "decltype("))
            return true;
        // The whole line is read as one operand from the start. If that operand is the entire
        // statement, it is an expression such as a call. For "Foo(x);" the operand is "Foo(x)",
        // which equals the line without ';', so the result is false.
        if (line.TrimEnd(new char[] { ';' }) == GetRightOperand(line, -1, OperatorPrecedence.None))
            return false;

        if (Settings.InputLanguage != CodeType.VBCode && TextUtil.StartsWith(line.TrimStart(new char[0]), Tokens.Static + " "))
            line = line.Substring(Tokens.Static.Length).TrimStart(new char[0]);

        string autoName;
        // "auto name =" is accepted at once, since only the name and '=' are checked.
        if (StringUtil.StartsWithWord(line, Tokens.Auto, false, true))
        {
            autoName = Identifiers.GetLeadingWord(line.Substring(Tokens.Auto.Length));
            if (TextUtil.StartsWith(TextUtil.RemoveSpaces(line), Tokens.Auto + autoName + "="))
                return true;
        }

        // A leading '*' or '&' marks an expression through a pointer or address, not a
        // declaration.
        if (TextUtil.StartsWithChar(line, '*') || TextUtil.StartsWithChar(line, '&'))
            return false;
        if (StringUtil.StartsWithWord(line, Tokens.Using, false, true))
            return false;

        // These qualifiers are removed wherever they appear as words, so the type becomes the
        // first word. VB also drops Static here, since only other languages stripped it above.
        StringUtil.ReplaceWord(ref line, "volatile ", "", false, false, true);
        StringUtil.ReplaceWord(ref line, "extern ", "", false, false, true);
        StringUtil.ReplaceWord(ref line, "constexpr ", "", false, false, true);
        if (Settings.InputLanguage == CodeType.VBCode)
            StringUtil.ReplaceWord(ref line, Tokens.Static + " ", "", false, false, true);

        int spacePos;

        string typeName = Identifiers.GetLeadingWord(line);
        if (typeName == "decltype" && StringUtil.GetNextNonSpaceChar(line, typeName.Length) == '(')
            return true;

        int open, close;
        char afterBracket;
        // A '[' right after the type name, or "^[" or "*[", means an array type. The token after
        // the closing bracket must be a word character, the start of the variable name.
        if (StringUtil.GetNextNonSpaceChar(line, typeName.Length) == '[' || TextUtil.StartsWith(TextUtil.RemoveSpaces(line.Substring(typeName.Length)), "^[") || TextUtil.StartsWith(TextUtil.RemoveSpaces(line.Substring(typeName.Length)), "*["))
        {
            open = TextUtil.IndexOfChar(line, '[');
            close = Brackets.FindClosingBracket(line, open, BracketKind.Square);
            if (close > -1)
            {
                afterBracket = StringUtil.GetNextNonSpaceChar(line, close + 1);
                if (!Identifiers.IsWordChar(afterBracket))
                    return false;

                spacePos = StringUtil.IndexOfCode(line, ' ', close);
            }
            else
                return false;
        }
        else
        {
            // '^', '&' or '*' attached to the type gets a space before it. So "int* p;" becomes
            // "int * p;", its first space sits at the type length, and the declarator "p" is found
            // after the symbols are trimmed.
            if (typeName.Length + 1 < line.Length)
            {
                if (line[typeName.Length] == '^' || line[typeName.Length] == '&' || line[typeName.Length] == '*')
                    line = line.Insert(typeName.Length, " ");
            }

            spacePos = StringUtil.IndexOfCode(line, ' ', 0);
            if (spacePos != typeName.Length)
                return false;
        }

        string rest = line.Substring(spacePos + 1).Trim();
        // A declarator that starts with "&&" is rejected. One that contains "::*" is accepted and
        // flagged as a member pointer.
        if (TextUtil.StartsWith(rest, "&&"))
            return false;
        else if (TextUtil.IndexOf(rest, "::*") > -1)
        {
            isMemberPointer = true;
            return true;
        }

        // Pointer, reference, '^' and '%' marks before the name are stripped so that the
        // identifier can be read.
        rest = rest.TrimStart(new char[] { '*', '&', '^', '%', ' ' });
        string name = Identifiers.GetLeadingIdentifier(rest);
        if (name.Length == 0)
            return false;

        char afterName = StringUtil.GetNextNonSpaceChar(rest, name.Length);
        // After the name, '=', ',', '(' or '[' mark a declaration in any language. ';' counts
        // outside VB, and the end of the line counts in VB.
        if (afterName == '=' || (Settings.InputLanguage != CodeType.VBCode && afterName == ';' || (Settings.InputLanguage == CodeType.VBCode && afterName == 0) || afterName == ',' || afterName == '(' || afterName == '['))
            return true;

        return false;
    }

    /// <summary>
    /// Tells whether a statement is a single declaration of the form "Type name", "Type name = ..."
    /// or "Type name, ...", optionally with a leading auto or a bracketed type such as "int[]".
    /// goto, throw, return and yield lines return false, and so do C++ delete lines. For "int x=1;"
    /// a space is put before '=', giving "int x =1;", which matches "int x =" and returns true.
    /// </summary>
    internal static bool IsSimpleDeclaration(string line)
    {
        line = line.Trim();

        // Jump and yield statements are rejected before literals are masked.
        if (StringUtil.StartsWithWord(line, "goto", false, true) || StringUtil.StartsWithWord(line, Tokens.Throw, false, true) || StringUtil.StartsWithWord(line, Tokens.Return, false, false) || StringUtil.StartsWithWord(line, "yield", false, true) || Settings.InputLanguage == CodeType.CPlusCode && StringUtil.StartsWithWord(line, "delete", false, true))
            return false;

        LiteralMasker.MaskLiterals(ref line);
        // A leading auto is removed so that the next word is treated as the type. Its removal
        // assumes exactly one space after auto.
        if (StringUtil.IndexOfWord(line, Tokens.Auto, 0, false, true) == 0)
            line = line.Substring(Tokens.Auto.Length + 1);

        int spacePos;
        string typeName;
        string word = Identifiers.GetLeadingWord(line);
        if (StringUtil.GetNextNonSpaceChar(line, word.Length) == '[')
        {
            int open = TextUtil.IndexOfChar(line, '[');
            int close = Brackets.FindClosingBracket(line, open, BracketKind.Square);
            if (close > -1)
            {
                typeName = line.Substring(0, 1 + close);
                spacePos = StringUtil.IndexOfCode(line, ' ', close);
            }
            else
                return false;
        }
        else
        {
            typeName = word;
            spacePos = StringUtil.IndexOfCode(line, ' ', 0);
        }

        if (spacePos != typeName.Length)
            return false;

        // Only an '=' after the first space can be the initializer. Without a space before it,
        // name and '=' would read as one token in the checks below.
        int equalsPos = StringUtil.IndexOfCode(line, '=', spacePos);

        if (equalsPos > -1 && line[equalsPos - 1] != ' ')
            line = line.Insert(equalsPos, " ");

        // secondSpace is measured on the text after a space may have been put before '='. That is
        // what lets "int x=1" reach the initializer branch.
        int secondSpace = StringUtil.IndexOfCode(line, ' ', spacePos + 1);
        if (secondSpace == -1)
        {
            string name = Identifiers.GetLeadingIdentifier(line.Substring(spacePos + 1));
            if (line.TrimEnd(new char[] { ';' }) == (typeName + " " + name))
                return true;
            else if (TextUtil.StartsWith(line, typeName + " " + name + ","))
                return true;
        }
        else
        {
            string name = Identifiers.GetLeadingIdentifier(line.Substring(spacePos + 1));
            if (TextUtil.StartsWith(line, typeName + " " + name + " ="))
                return true;
            else if (TextUtil.StartsWith(line, typeName + " " + name + ",") || TextUtil.StartsWith(line, typeName + " " + name + " ,"))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Returns true when the expression ends in a call whose method name starts with "Set" or
    /// "set", or is one of the listed collection methods in either casing. "list.Add(x)" and
    /// "obj.SetValue(1)" return true. Because only the prefix is checked, any name beginning "Set"
    /// also matches.
    /// </summary>
    internal static bool IsCollectionModifyingCall(string expression)
    {
        if (TextUtil.EndsWithChar(expression, ')'))
        {
            int openPos = Brackets.FindOpening(expression, expression.Length - 1, BracketKind.Round);
            if (openPos > -1)
            {
                string methodName = Identifiers.GetTrailingIdentifier(expression.Substring(0, openPos).TrimEnd(new char[0]));
                if (methodName.Length == 0)
                    return false;

                // The method name is the identifier just before the final call's '('. An empty
                // name returns false before this test.
                if (TextUtil.StartsWith(methodName, "Set") || TextUtil.StartsWith(methodName, "set"))
                    return true;

                // Only the exact names listed, in lower or upper camel case, match here.
                switch (methodName)
                {
                    case "add":
                    case "Add":
                    case "addRange":
                    case "AddRange":
                    case "clear":
                    case "Clear":
                    case "copyTo":
                    case "CopyTo":
                    case "insert":
                    case "Insert":
                    case "insertRange":
                    case "InsertRange":
                    case "sort":
                    case "Sort":
                    case "removeAt":
                    case "RemoveAt":
                        return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true when the trimmed expression has at least two characters and its first '('
    /// closes at its last character. "(a + b)" gives true. "(a) + (b)" gives false, because the
    /// first group closes at index 2.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static bool IsFullyParenthesized(string expression)
    {
        if (expression.Trim().Length > 1 && expression.TrimStart(new char[0])[0] == '(' && Brackets.FindClosing(expression.Trim(), 0, BracketKind.Round) == expression.Trim().Length - 1)
            return true;
        return false;
    }

    /// <summary>
    /// Returns false for simple expressions: an identifier, a number, a character or string
    /// literal, a fully parenthesized expression, or an identifier followed by one call or index
    /// group, such as "Foo(x)" or "arr[i]". Everything else, such as "a + b", returns true.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static bool IsComplexExpression(string expression)
    {
        if (Identifiers.IsIdentifier(expression) || Numbers.IsNumber(expression) || StringUtil.IsCharLiteral(expression) || StringUtil.IsStringLiteral(expression))
            return false;

        if (IsFullyParenthesized(expression))
            return false;

        // Only the last bracket group is examined. The text before it must be a single identifier,
        // as IsIdentifier judges it, for the expression to count as simple.
        if (TextUtil.EndsWithChar(expression, ')'))
        {
            int openPos = Brackets.FindOpening(expression, expression.Length - 1, BracketKind.Round);
            if (openPos > -1)
            {
                string prefix = expression.Substring(0, openPos).TrimEnd(new char[0]);
                if (Identifiers.IsIdentifier(prefix))
                    return false;
            }
        }
        else if (TextUtil.EndsWithChar(expression, ']'))
        {
            int openPos = Brackets.FindOpening(expression, expression.Length - 1, BracketKind.Square);
            if (openPos > -1)
            {
                string prefix = expression.Substring(0, openPos).TrimEnd(new char[0]);
                if (Identifiers.IsIdentifier(prefix))
                    return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Replaces every square bracket with a round one, including nested ones and those inside
    /// literals. "a[b[1]]" becomes "a(b(1))".
    /// </summary>
    internal static string SquareToRoundBrackets(string text)
    {
        if (text.Length > 0)
            return text.Replace('[', '(').Replace(']', ')');

        return text;
    }

    /// <summary>
    /// Replaces every round bracket with a square one, including nested ones and those inside
    /// literals.
    /// </summary>
    internal static string RoundToSquareBrackets(string text)
    {
        if (text.Length > 0)
            return text.Replace('(', '[').Replace(')', ']');

        return text;
    }

    /// <summary>
    /// Turns the line into a "//" comment while keeping its indent, and returns true when it does.
    /// A line starting with ".." is always commented out. Any other non-empty line is commented out
    /// unless ". " occurs in its code. Empty lines are left unchanged.
    /// </summary>
    internal static bool CommentOutInvalidLine(ref string line)
    {
        if (line.Length > 0)
        {
            if (TextUtil.StartsWith(line.TrimStart(new char[0]), ".."))
            {
                line = StringUtil.GetIndent(line) + @"//" + line.TrimStart(new char[0]);
                return true;
            }
            else if (!StringUtil.ContainsCode(line.Trim(), ". "))
            {
                // Any line whose trimmed code has no ". " sequence is commented out the same way.
                line = StringUtil.GetIndent(line) + @"//" + line.TrimStart(new char[0]);
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Appends "else" and "{" to output at indent. It then indents lines index through the end of
    /// their block by one unit and adds the placeholder line after them. If BlockFinder finds no
    /// block end, neither output nor lines changes.
    /// </summary>
    internal static void OpenElseBlock(System.Text.StringBuilder output, List<string> lines, int index, string indent)
    {
        int blockEnd = BlockFinder.FindBlockEnd(lines, index);
        if (blockEnd == -1)
            return;
        output.Append(StringUtil.NewLine + indent + Tokens.Else);
        output.Append(StringUtil.NewLine + indent + "{");
        // The bounds are inclusive, so the block's closing line is also indented.
        for (int lineIndex = index; lineIndex <= blockEnd; lineIndex++)
            lines[lineIndex] = Formatting.IndentUnit + lines[lineIndex];
        // The placeholder line is inserted after the re-indented block, so every later index in
        // lines shifts by one.
        lines.Insert(blockEnd + 1, indent + Settings.CommentToken + TempClosingBrace);
    }

    /// <summary>
    /// Turns an "else if" line into an "else" line followed by the "if" part and its block, each
    /// indented one level deeper, with a Tokens.BlockEnd line after them. The line at index must
    /// start with the Else token, which is cut off by its length.
    /// </summary>
    private static void SplitElseIf(List<string> lines, int index, string indent)
    {
        int blockEnd = BlockFinder.FindBlockEnd(lines, index);
        if (blockEnd == -1)
            return;
        // The line at index keeps its indent but loses the leading Else token. The "else" line is
        // then inserted above it, pushing it down by one.
        lines[index] = indent + lines[index].TrimStart(new char[0]).Substring(Tokens.Else.Length).TrimStart(new char[0]);
        lines.Insert(index, indent + Tokens.Else);
        // The insertion above moved the block down by one line, so blockEnd is adjusted before the
        // re-indent loop.
        blockEnd++;
        for (int lineIndex = index + 1; lineIndex <= blockEnd; lineIndex++)
            lines[lineIndex] = Formatting.IndentUnit + lines[lineIndex];
        lines.Insert(blockEnd + 1, indent + Tokens.BlockEnd);
    }

    internal static BlockType GetBlockType(string line, bool isSimpleStatement)
    {
        string trimmed = line.TrimStart(new char[0]);
        // The tests run in a fixed order and the first match wins. A line starting with '}'
        // followed by the While token, spaces ignored, is the end of a do-while loop.
        // isSimpleStatement only decides between NoBlock and OtherBlock when no keyword matches.
        if (StringUtil.StartsWithWord(trimmed, Tokens.If, false, true))
            return BlockType.IfBlock;
        else if (StringUtil.StartsWithWord(trimmed, Tokens.ElseIf, false, true))
            return BlockType.ElseIfBlock;
        else if (StringUtil.StartsWithWord(trimmed, Tokens.For, false, true))
            return BlockType.ForBlock;
        else if (StringUtil.StartsWithWord(trimmed, Tokens.While, false, true))
            return BlockType.WhileBlock;
        else if (StringUtil.StartsWithWord(TextUtil.RemoveSpaces(trimmed), "}" + Tokens.While, false, true))
            return BlockType.DoWhileBlock;
        else if (StringUtil.StartsWithWord(trimmed, Tokens.Switch, false, true))
            return BlockType.SwitchBlock;
        else if (isSimpleStatement)
            return BlockType.NoBlock;
        else
            return BlockType.OtherBlock;
    }

    /// <summary>
    /// Appends header to output for the block at index, first doing the list changes the block type
    /// needs. An else-if opens an else block through OpenElseBlock, and the Else token is removed
    /// from line. A while or for with a loopStatement gets that statement inserted at the end of
    /// its body. Passing null for lines skips all list changes.
    /// </summary>
    internal static void WriteBlockHeader(ref string line, BlockType blockType, System.Text.StringBuilder output, string header, List<string> lines, int index, ref bool hasPendingComments, ref bool elseBlockOpened, string loopStatement = "")
    {
        string indent = StringUtil.GetIndent(line);

        if (blockType == BlockType.ElseIfBlock && lines != null)
        {
            // Pending comments are written before the else block opens, so they appear ahead of
            // "else" in output.
            if (hasPendingComments)
            {
                hasPendingComments = false;
                PendingComments.Write(line, output);
            }
            OpenElseBlock(output, lines, index, indent);
            line = indent + Formatting.IndentUnit + line.TrimStart(new char[0]).Substring(Tokens.Else.Length).TrimStart(new char[0]);
            elseBlockOpened = true;
        }
        else if (blockType == BlockType.WhileBlock && loopStatement.Length > 0 && lines != null)
        {
            // The statement goes where BlockFinder places the end of the body, one indent unit
            // deeper than the header. If no end is found, nothing is inserted.
            int insertPos = BlockFinder.FindWhileBodyEnd(lines, index);
            if (insertPos > -1)
                lines.Insert(insertPos, indent + Formatting.IndentUnit + loopStatement);
        }
        else if (blockType == BlockType.ForBlock && loopStatement.Length > 0 && lines != null)
        {
            int insertPos = BlockFinder.FindForBodyEnd(lines, index);
            if (insertPos > -1)
                lines.Insert(insertPos, indent + Formatting.IndentUnit + loopStatement);
        }

        // Else-if and do-while headers get one more indent unit. For else-if, that places it
        // inside the new else block.
        output.Append(StringUtil.NewLine + indent + (blockType == BlockType.ElseIfBlock || blockType == BlockType.DoWhileBlock ? Formatting.IndentUnit : "") + header);
    }

    /// <summary>
    /// Inserts statement just after the line at index, and adds copies so that it runs on each path
    /// out of the line. For "return expr" outside a block, the return is split: line becomes "var
    /// temp = expr", the statement follows, and "return temp" comes after it, with returnRewritten
    /// set. While and for loops get a second, unindented copy after the body. If and else-if get a
    /// copy in the else branch, and an else is created when there is none.
    /// </summary>
    internal static void InsertAfterStatement(ref string line, BlockType blockType, List<string> lines, int index, string statement, ref bool returnRewritten)
    {
        string trimmed = line.TrimStart(new char[0]);
        bool isReturn;
        // Only a plain statement line can be a return to rewrite. Block headers are never
        // rewritten.
        if (blockType == BlockType.NoBlock)
            isReturn = StringUtil.StartsWithWord(trimmed, Tokens.Return, false, true);
        else
            isReturn = false;

        string indent = StringUtil.GetIndent(line);

        // For if, else-if, while and for headers, the statement is indented one level so that it
        // falls inside the body.
        statement = indent + (blockType == BlockType.IfBlock || blockType == BlockType.ElseIfBlock || blockType == BlockType.WhileBlock || blockType == BlockType.ForBlock ? Formatting.IndentUnit : "") + statement;
        int insertPos = index + 1;
        lines.Insert(insertPos, statement);

        // The return expression keeps its original ending, so "return Foo();" becomes a temp
        // assignment ending in "Foo();". Outside VB, the new return line gets ';'.
        if (isReturn)
        {
            string tempName = Formatting.TempVariableName;
            line = StringUtil.GetIndent(line) + Tokens.Var + " " + tempName + " = " + trimmed.Substring(Tokens.Return.Length).TrimStart(new char[0]);
            string returnLine = indent + Tokens.Return + " " + tempName;
            if (Settings.CurrentLanguage != CodeType.VBCode)
                returnLine += ";";
            insertPos++;
            lines.Insert(insertPos, returnLine);
            returnRewritten = true;
        }
        else if (blockType == BlockType.WhileBlock)
        {
            // The second copy goes after the body end that BlockFinder finds, with one indent unit
            // removed, so the statement also runs after the loop.
            int bodyEnd = BlockFinder.FindWhileBodyEnd(lines, index);
            if (bodyEnd > -1)
            {
                StringUtil.RemoveIndent(ref statement, Formatting.IndentUnit.Length);
                lines.Insert(bodyEnd + 1, statement);
                return;
            }
        }
        else if (blockType == BlockType.ForBlock)
        {
            int bodyEnd = BlockFinder.FindForBodyEnd(lines, index);
            if (bodyEnd > -1)
            {
                StringUtil.RemoveIndent(ref statement, Formatting.IndentUnit.Length);
                lines.Insert(bodyEnd + 1, statement);
                return;
            }
        }
        else if (blockType == BlockType.IfBlock || blockType == BlockType.ElseIfBlock)
        {
            // The statement must also run when the condition is false. The scan looks for this
            // if's else or else-if, skipping nested if blocks by jumping to their end.
            int blockEnd = BlockFinder.FindBlockEnd(lines, index);
            if (blockEnd > -1)
            {
                bool inserted = false;
                // The loop stops before blockEnd, so only lines inside the block are examined.
                // Trailing comments are removed first so that keyword matching sees code only.
                for (int lineIndex = index + 1; lineIndex < blockEnd; lineIndex++)
                {
                    string current = lines[lineIndex].Trim();
                    string comment;
                    SplitTrailingComment(ref current, out comment);
                    // A nested if is skipped whole. If its end cannot be found, the scan stops and
                    // the fallback below adds an else.
                    if (StringUtil.StartsWithWord(current, Tokens.If))
                    {
                        int nestedEnd = BlockFinder.FindBlockEnd(lines, lineIndex);
                        if (nestedEnd <= -1)
                            break;
                        else
                            lineIndex = nestedEnd;
                    }
                    else if (StringUtil.StartsWithWord(current, Tokens.ElseIf))
                    {
                        // An else-if is split into else plus if. The statement goes right after
                        // the new "else" line, before the nested if.
                        SplitElseIf(lines, lineIndex, StringUtil.GetIndent(lines[lineIndex]));
                        lines.Insert(lineIndex + 1, statement);
                        inserted = true;
                        break;
                    }
                    else if (StringUtil.MatchesWord(current, Tokens.Else))
                    {
                        lines.Insert(lineIndex + 1, statement);
                        inserted = true;
                        break;
                    }
                }
                // With no else branch found, an "else" line and the statement are inserted at
                // blockEnd, ahead of the line found as the block end.
                if (!inserted)
                {
                    lines.Insert(blockEnd, indent + Tokens.Else);
                    lines.Insert(blockEnd + 1, statement);
                }
            }
        }
    }

    /// <summary>
    /// Joins the namespaces on the stack from outermost to innermost with '.', skipping empty
    /// entries. If "A", "B" and "C" were pushed in that order, the result is "A.B.C". A null or
    /// empty stack gives "".
    /// </summary>
    internal static string JoinNamespaces(System.Collections.Generic.Stack<string> namespaces)
    {
        if (namespaces != null && namespaces.Count > 0)
        {
            string[] parts = new string[namespaces.Count];
            // Stack<T>.CopyTo writes the top of the stack first, so the loop reads the array from
            // its end to start with the outermost namespace.
            namespaces.CopyTo(parts, 0);
            string joined = "";
            for (int i = parts.Length - 1; i > -1; i--)
            {
                if (joined.Length == 0)
                    joined = parts[i];
                else if (parts[i].Length > 0)
                    joined += "." + parts[i];
            }
            return joined;
        }
        return "";
    }

    /// <summary>
    /// Returns the text before the last '.' that lies outside round and square brackets, with
    /// leading whitespace trimmed. For "a.b(c.d).e" the dot at 8 is used, giving "a.b(c.d)". A name
    /// with no such dot, or one whose dot is at index 0, gives "".
    /// </summary>
    internal static string GetQualifier(string name)
    {
        int dotPos = name.Length;
        do
        {
            dotPos = TextUtil.LastIndexOfChar(name, '.', dotPos - 1);
            if (dotPos == -1)
                return "";
        } while (Brackets.IsInside(name, dotPos, BracketKind.Round) || Brackets.IsInside(name, dotPos, BracketKind.Square));
        // The do-while loop moves left past dots inside brackets, so dots within call arguments or
        // indexes do not split the name.
        if (dotPos > 0)
            return name.Substring(0, dotPos).TrimStart(new char[0]);
        return "";
    }

    /// <summary>
    /// Gets the left operand with GetLeftOperand at operatorPos - 1 and drops a leading
    /// parenthesized group that acts as a cast. "(int)x" gives "x". A fully parenthesized operand,
    /// or a group followed by '.', as in "(obj).Name", is returned unchanged.
    /// </summary>
    internal static string GetLeftOperandWithoutCast(string line, int operatorPos)
    {
        // Passing None lets GetLeftOperand choose the tier from the character at operatorPos - 1.
        // The result is trimmed, so the space before the operator is gone.
        string operand = GetLeftOperand(line, operatorPos - 1, OperatorPrecedence.None).Trim();
        // Only an operand beginning with '(' can start with a cast. What follows the closing
        // parenthesis decides whether that group is a cast or part of the operand.
        if (TextUtil.StartsWithChar(operand, '('))
        {
            int closeParen = Brackets.FindClosing(operand, 0, BracketKind.Round);
            if (closeParen == operand.Length - 1)
                return operand;
            if (operand[closeParen + 1] == '.')
                return operand;
            return operand.Substring(closeParen + 1).TrimStart(new char[0]);
        }
        return operand;
    }
}
