/*
 * Text-level helpers for a code converter that holds code as strings, either one line at a time or
 * as a list of lines. They locate operands, conditional parts, declarations, trailing comments,
 * preprocessor branches and block ends, and they rewrite spacing, brackets, braces and
 * initializers in place. GetLastExpression and GetNextExpression read an operand backward or
 * forward from an operator, absorbing only operators from the cumulative precedence lists that the
 * static constructor builds and GetOperators hands out. Backward results are memoized in
 * ExpressionCache until ClearCache runs. The line-index searches treat a line equal to "ignore" as
 * deleted, and results depend on App's source and target languages and on
 * CommonConverter.CS_COMMENT.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Copyright_LorriVik;
using InstantCSharp;

internal static class GlobalMembers
{
    /// <summary>
    /// Marker text that WrapInElseBlock puts after the comment marker on the line it inserts below
    /// the wrapped block. That method writes "else" and "{" to the output but no "}", so this line
    /// marks where the opened block ends.
    /// </summary>
    internal const string TempClosingBrace = "temp_closing_brace";

    /// <summary>
    /// Cumulative operator sets, one per precedence level: each list holds its own operators plus
    /// every tighter-binding one, so GetOperators(level) yields exactly the operators an operand
    /// may contain at that level. For example, AdditiveOrHigherOperators ends up with 11 entries:
    /// the 4 unary, the 5 multiplicative, and "+" and "-". The static constructor fills them once.
    /// </summary>
    private static readonly List<string> UnaryOperators = new List<string>();
    private static readonly List<string> MultiplicativeOrHigherOperators = new List<string>();
    private static readonly List<string> AdditiveOrHigherOperators = new List<string>();
    private static readonly List<string> BitShiftsOrHigherOperators = new List<string>();
    private static readonly List<string> RelationalOrHigherOperators = new List<string>();
    private static readonly List<string> EqualityOrHigherOperators = new List<string>();
    private static readonly List<string> BitwiseOrHigherOperators = new List<string>();
    private static readonly List<string> LogicalOrHigherOperators = new List<string>();

    /// <summary>
    /// Characters whose presence makes ContainsOperator report an operator. Unlike IsOperatorChar,
    /// this set includes the backslash and '?' and leaves out '%'.
    /// </summary>
    private static readonly char[] OperatorChars = new char[] { '=', '/', '<', '>', '+', '*', '-', '^', '~', '&', '|', '\\', '?', '!' };

    /// <summary>
    /// Memo table used only by GetLastExpression, keyed by the expression text, the index and the
    /// numeric level concatenated. Entries stay until ClearCache runs, so the table grows with
    /// every distinct call.
    /// </summary>
    private static Dictionary<string, string> ExpressionCache = new Dictionary<string, string>();

    /// <summary>
    /// Each list copies the previous list as it stands at that moment and then adds its own level,
    /// so the lists must be built from tightest to loosest; moving a step earlier would leave that
    /// list without the tighter operators. Within a list the tighter operators come first, and
    /// IsFollowedByOperator tries them in that order. That is why it must pass over "!" when the
    /// text reads "!=", so the later "!=" entry can match.
    /// </summary>
    static GlobalMembers()
    {
        UnaryOperators.AddRange(new string[] { "!", "~", "++", "--" });
        MultiplicativeOrHigherOperators.AddRange(UnaryOperators);
        MultiplicativeOrHigherOperators.AddRange(new string[] { "*", "/", "\\", "%", "DorbevoIntDiv" });
        AdditiveOrHigherOperators.AddRange(MultiplicativeOrHigherOperators);
        AdditiveOrHigherOperators.AddRange(new string[] { "+", "-" });
        BitShiftsOrHigherOperators.AddRange(AdditiveOrHigherOperators);
        BitShiftsOrHigherOperators.AddRange(new string[] { "<<", ">>", ">>>" });
        RelationalOrHigherOperators.AddRange(BitShiftsOrHigherOperators);
        RelationalOrHigherOperators.AddRange(new string[] { "<", "<=", ">", ">=" });
        EqualityOrHigherOperators.AddRange(RelationalOrHigherOperators);
        EqualityOrHigherOperators.AddRange(new string[] { "==", "!=", "<>", "Is", "IsNot" });
        BitwiseOrHigherOperators.AddRange(EqualityOrHigherOperators);
        BitwiseOrHigherOperators.AddRange(new string[] { "&", "|", "^", "And", "Or", "Xor" });
        LogicalOrHigherOperators.AddRange(BitwiseOrHigherOperators);
        LogicalOrHigherOperators.AddRange(new string[] { "&&", "||", "AndAlso", "OrElse" });
    }

    /// <summary>
    /// Removes the inclusive range startIndex..endIndex by deleting at startIndex again and again,
    /// because each RemoveAt shifts the later items down one place. With startIndex 2 and endIndex
    /// 4 it removes three items: those first at 2, 3 and 4. An endIndex below startIndex removes
    /// nothing.
    /// </summary>
    internal static void RemoveRange(List<string> list, int startIndex, int endIndex)
    {
        for (int i = startIndex; i <= endIndex; i++)
            list.RemoveAt(startIndex);
    }

    /// <summary>
    /// Decides whether the '?' at questionIndex opens a conditional expression. The text after it
    /// must parse as an operand at LogicalOrHigher level, and the next non-whitespace character
    /// after that operand must be ':'. An empty operand, or one that reaches the end of the line,
    /// gives false.
    /// </summary>
    internal static bool IsTernaryOperator(string line, int questionIndex)
    {
        string trueExpression = GetNextExpression(line, questionIndex, OperatorPrecedence.LogicalOrHigher);
        if (trueExpression.Length > 0)
        {
            // GetNextExpression returns text, not a position, so its start is found again by
            // searching from just after the '?'. The returned text keeps its leading whitespace,
            // so the match is normally at questionIndex + 1.
            int expressionIndex = Extensions.IndexOfOrdinal(line, trueExpression, questionIndex + 1);
            int afterExpression = expressionIndex + trueExpression.Length;
            // The length test keeps NextNonWhitespaceChar from starting past the end of the line.
            if (afterExpression < line.Length && StringFunctions.NextNonWhitespaceChar(line, afterExpression) == ':')
                return true;
        }
        return false;
    }

    /// <summary>
    /// Splits a line of the form "condition ? whenTrue : whenFalse" into the true and false parts
    /// and their start indexes in line, using the first '?' found in code. The condition is read
    /// backward from the '?' at LogicalOrHigher level and must begin the trimmed line, so any text
    /// in front of the condition, such as an assignment target, makes the method fail. A line
    /// without '?' also fails, because the condition search then returns empty. On failure both
    /// indexes are -1 and both texts are empty.
    /// </summary>
    internal static bool GetTernaryParts(string line, out int trueIndex, out string trueExpression, out int falseIndex, out string falseExpression)
    {
        int questionIndex = StringFunctions.IndexOfInCode(line, '?', 0, false);
        string condition = GetLastExpression(line, questionIndex, OperatorPrecedence.LogicalOrHigher).Trim();
        if (condition.Length > 0 && Extensions.StartsWithOrdinal(line.TrimStart(), condition))
        {
            string whenTrue = GetNextExpression(line, questionIndex, OperatorPrecedence.LogicalOrHigher).Trim();
            if (whenTrue.Length > 0)
            {
                // The trimmed part is searched for from just after the '?', so the index points at
                // its first non-blank character.
                int whenTrueIndex = Extensions.IndexOfOrdinal(line, whenTrue, questionIndex + 1);
                int afterWhenTrue = whenTrueIndex + whenTrue.Length;
                if (afterWhenTrue < line.Length && StringFunctions.NextNonWhitespaceChar(line, afterWhenTrue) == ':')
                {
                    // The ':' must exist here, because the previous test found it as the next
                    // non-whitespace character.
                    int colonIndex = line.IndexOf(':', afterWhenTrue);
                    string whenFalse = GetNextExpression(line, colonIndex, OperatorPrecedence.LogicalOrHigher).Trim();
                    if (whenFalse.Length > 0)
                    {
                        trueIndex = whenTrueIndex;
                        trueExpression = whenTrue;
                        // falseIndex is searched for from after the colon, so identical text
                        // earlier in the line is not matched.
                        falseIndex = Extensions.IndexOfOrdinal(line, whenFalse, colonIndex + 1);
                        falseExpression = whenFalse;
                        return true;
                    }
                }
            }
        }
        trueIndex = -1;
        trueExpression = "";
        falseIndex = -1;
        falseExpression = "";
        return false;
    }

    /// <summary>
    /// True when the range from startIndex (inclusive) to endIndex (exclusive) is wrapped directly
    /// by '(' and ')' that do not belong to a call, index or generic argument list. That holds when
    /// the '(' is the first character of the line, or when the non-whitespace character before it
    /// is not an identifier character, ')' or '&gt;'. For "x = (a + b)" with the range on "a + b",
    /// the character before '(' is '=', so the result is true; in "f(a)" it is 'f', so false.
    /// </summary>
    internal static bool IsEnclosedByRedundantParentheses(string line, int startIndex, int endIndex)
    {
        if (startIndex - 1 >= 0 && line[startIndex - 1] == '(' && endIndex < line.Length && line[endIndex] == ')')
        {
            if (startIndex - 1 == 0)
                return true;
            else
            {
                char ch = StringFunctions.PreviousNonWhitespaceChar(line, startIndex - 2);
                if (!IdentifierHelper.IsIdentifierPart(ch) && ch != ')' && ch != '>')
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when the range from startIndex (inclusive) to endIndex (exclusive) is an operand
    /// standing on its own. One case is a range between one of '(', '[' or ',' and one of ',', ')'
    /// or ']', as a whole argument or index is. The other is a range running to the end of the line
    /// right after a lone '=' that is not part of "==" or "!=". A range starting at index 0 never
    /// qualifies. In "f(a, b)" the range "a" (2 to 3) is preceded by '(' and followed by ',',
    /// giving true.
    /// </summary>
    internal static bool IsCompleteOperand(string line, int startIndex, int endIndex)
    {
        if (startIndex == 0)
            return false;
        char previous = StringFunctions.PreviousNonWhitespaceChar(line, startIndex - 1);
        if (endIndex < line.Length)
        {
            switch (previous)
            {
                case '(':
                case '[':
                case ',':
                    {
                        char next = StringFunctions.NextNonWhitespaceChar(line, endIndex);
                        if (next == ',' || next == ')' || next == ']')
                            return true;
                        break;
                    }
            }
        }
        else
        {
            if (previous == '=')
            {
                int equalsIndex = line.LastIndexOf('=', startIndex - 1);
                // The '=' must have at least two characters before it, so its predecessor can be
                // checked for the '=' of "==" or the '!' of "!=".
                if (equalsIndex - 1 > 0)
                {
                    if (line[equalsIndex - 1] != '=' && line[equalsIndex - 1] != '!')
                        return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Rewrites comma-separated square-bracket indexes into chained brackets, so "a[i, j]" becomes
    /// "a[i][j]". Each '[' found in code is handled once. The search restarts just after the
    /// current '[', so brackets nested inside a rewritten group are visited too. A group whose
    /// split yields a single part is left unchanged.
    /// </summary>
    internal static void SplitMultidimensionalIndexes(ref string line)
    {
        int openIndex = -1;
        while ((openIndex = StringFunctions.IndexOfInCode(line, '[', openIndex + 1, false)) > -1)
        {
            int closeIndex = BracketHelper.FindMatchingClose(line, openIndex, BracketType.Square);
            // A quick check for a comma before the matching ']', made before the costlier split. A
            // comma beyond that bracket is ignored here.
            int commaIndex = line.IndexOf(',', openIndex);
            if (commaIndex > openIndex && commaIndex < closeIndex)
            {
                string contents = BracketHelper.GetBracketContents(line, openIndex, closeIndex);

                string[] ranges = StringFunctions.SplitOutsideBrackets(contents, ',', false);
                if (ranges.Length > 1)
                {
                    string replacement = "";
                    for (int i = 0; i < ranges.Length; i++)
                    {
                        if (i > 0)
                            replacement += "][";
                        replacement += ranges[i].Trim();
                    }

                    // Only the text between the brackets is replaced. The outer '[' and ']' stay,
                    // and "][" joins the trimmed parts.
                    StringFunctions.ReplaceAt(ref line, openIndex + 1, closeIndex - openIndex - 1, replacement);
                }
            }
        }
    }

    /// <summary>
    /// True when the operand after the operator at operatorIndex is all that remains of the line
    /// apart from trailing semicolons and spaces, or when the operator already stands at that
    /// trimmed end; -1 gives false. The operand is read with level None, so GetNextExpression
    /// derives the level from the operator itself, and trimmed lengths are compared. For "x = a +
    /// b;" at the '+', the operand "b" matches the rest "b" in length, so the result is true.
    /// </summary>
    internal static bool IsLastExpression(string line, int operatorIndex)
    {
        if (operatorIndex == -1)
            return false;
        else if (operatorIndex == line.TrimEnd(';', ' ').Length)
            return true;

        if (GetNextExpression(line, operatorIndex, OperatorPrecedence.None).Trim().Length == line.Substring(operatorIndex + 1).TrimStart().TrimEnd(';', ' ').Length)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Returns the index of the '(' that opens the argument list after the keyword at keywordIndex.
    /// Type arguments written as "&lt;...&gt;" or as a VB "(Of ...)" group are skipped and copied
    /// into typeArguments. The result is -1 if the keyword is not followed, after whitespace,
    /// directly by '&lt;' or '(', if a generic close is missing or ends the line, or if an "(Of
    /// ...)" group is not followed by another '('. For "List&lt;int&gt;(5)" with keyword "List" at
    /// 0, typeArguments is "&lt;int&gt;" and the result is 9; for "List(Of Integer)(5)" they are
    /// "(Of Integer)" and 16.
    /// </summary>
    internal static int GetInitializerStartIndex(string line, int keywordIndex, string keyword, out string typeArguments)
    {
        typeArguments = "";
        int afterKeyword = keywordIndex + keyword.Length;
        if (afterKeyword < line.Length)
        {
            char ch = StringFunctions.NextNonWhitespaceChar(line, afterKeyword);
            if (ch == '<')
            {
                int openAngle = line.IndexOf('<', afterKeyword);
                int closeAngle = BracketHelper.FindGenericClose(line, openAngle);
                if (closeAngle == -1)
                    return -1;
                // A generic close at the very end of the line leaves no room for an argument list.
                if (closeAngle == line.Length - 1)
                    return -1;
                typeArguments = line.Substring(openAngle, 1 + closeAngle - openAngle);
                ch = StringFunctions.NextNonWhitespaceChar(line, closeAngle + 1);
            }
            if (ch == '(')
            {
                int openParen = line.IndexOf('(', afterKeyword);
                if (StringFunctions.StartsWithWord(line.Substring(openParen), "(Of ", false, true))
                {
                    int closeParen = BracketHelper.FindMatchingClose(line, openParen, BracketType.Round);
                    if (closeParen == -1)
                        return -1;
                    if (closeParen + 1 < line.Length && StringFunctions.NextNonWhitespaceChar(line, closeParen + 1) == '(')
                    {
                        typeArguments = line.Substring(openParen, 1 + closeParen - openParen);
                        openParen = line.IndexOf('(', closeParen + 1);
                    }
                    else
                        return -1;
                }
                return openParen;
            }
            else
                return -1;
        }
        return -1;
    }

    /// <summary>
    /// Rewrites the trailing comment of each line in the inclusive range with "//" as the marker.
    /// SplitTrailingComment separates code from comment text, and the comment is appended back
    /// after one space. Lines starting with "//" are left alone, and a line whose code part is
    /// exactly "ignore" ends up with no comment.
    /// </summary>
    private static void ReattachTrailingComments(List<string> lines, int startIndex, int endIndex, string enumeratorName, bool option1, bool option2, bool option3, bool option4, FunctionDefinition loopContext)
    {
        for (int i = startIndex; i <= endIndex; i++)
        {
            if (!Extensions.StartsWithOrdinal(lines[i].TrimStart(), "//"))
            {
                string line = lines[i];
                string comment;
                SplitTrailingComment(ref line, out comment);
                if (comment.Length > 0 && line != "ignore")
                    line = line + " //" + comment;
                lines[i] = line;
            }
        }
    }

    /// <summary>
    /// Splits C-style type text into three parts: the base name; a generic part running from the
    /// '&lt;' that matches the last '&gt;' to the end; and an array part made of the final
    /// square-bracket chain. The array part is cut off first, because the generic search looks for
    /// the last '&gt;' in what remains. For "Dictionary&lt;string, int&gt;[]" the parts are
    /// "Dictionary", "&lt;string, int&gt;" and "[]". Text with neither part comes back whole as
    /// typeName.
    /// </summary>
    internal static void SplitTypeName(string typeText, out string typeName, out string genericPart, out string arrayPart)
    {
        genericPart = "";
        arrayPart = "";
        string text;
        if (typeText.Length > 0 && typeText[typeText.Length - 1] == ']')
        {
            int bracketIndex = BracketHelper.FindMatchingOpenOfChain(typeText, typeText.Length - 1, BracketType.Square);
            if (bracketIndex > -1)
            {
                arrayPart = typeText.Substring(bracketIndex);
                text = typeText.Substring(0, bracketIndex).TrimEnd();
            }
            else
                text = typeText;
        }
        else
            text = typeText;

        int closeAngle = text.LastIndexOf('>');
        // A '>' at index 0 cannot close a generic list with a name in front of it, hence the test
        // for greater than zero.
        if (closeAngle > 0)
        {
            int openAngle = BracketHelper.FindMatchingOpen(text, closeAngle, BracketType.Angle);
            if (openAngle > -1)
            {
                genericPart = text.Substring(openAngle);
                typeName = text.Substring(0, openAngle).TrimEnd();
                return;
            }
        }
        typeName = text;
    }

    /// <summary>
    /// The VB form of SplitTypeName, where both the generic part and the array part use
    /// parentheses. The opening parenthesis found from the last ')' decides the case. If that group
    /// starts with "(Of ", it is the generic part, and any parenthesized text after it is the array
    /// part; otherwise the group is the array part. For "Integer(,)" the parts are "Integer", ""
    /// and "(,)"; for "List(Of Integer)" they are "List", "(Of Integer)" and "".
    /// </summary>
    internal static void SplitVbTypeName(string typeText, out string typeName, out string genericPart, out string arrayPart)
    {
        genericPart = "";
        arrayPart = "";
        typeText = typeText.Trim();
        if (typeText.Length > 0 && typeText[typeText.Length - 1] == ')')
        {
            int openIndex = BracketHelper.FindMatchingOpenOfChain(typeText, typeText.Length - 1, BracketType.Round);
            if (openIndex > -1)
            {
                // Parentheses at the very start leave no name in front, so the whole text is
                // returned as typeName.
                if (openIndex == 0)
                {
                    typeName = typeText;
                    return;
                }
                typeName = typeText.Substring(0, openIndex).TrimEnd();
                if (Extensions.StartsWithOrdinal(typeText.Substring(openIndex).TrimStart(), "(Of "))
                {
                    int closeIndex = BracketHelper.FindMatchingClose(typeText, openIndex, BracketType.Round);
                    genericPart = typeText.Substring(openIndex, 1 + closeIndex - openIndex);
                    if (closeIndex < typeText.Length - 1 && StringFunctions.NextNonWhitespaceChar(typeText, closeIndex + 1) == '(')
                        arrayPart = typeText.Substring(closeIndex + 1).TrimStart();
                }
                else
                    arrayPart = typeText.Substring(openIndex);
            }
            else
                typeName = typeText;
        }
        else
            typeName = typeText;
    }

    /// <summary>
    /// Deletes a single space between a name or number and the following '(', so "Foo (x)" becomes
    /// "Foo(x)". It also inserts a space after the word "Of", so "Of(" becomes "Of (". The space is
    /// kept when the whole text before it is a statement keyword, as in "While (x)", or when that
    /// text ends with an operator or query word, as in "a And (b)".
    /// </summary>
    internal static void RemoveSpacesBeforeParentheses(ref string line)
    {
        int parenIndex = -1;
        // The checks read two characters back from the '(', so the loop ends at the first '('
        // found at index 0 or 1.
        while ((parenIndex = StringFunctions.IndexOfInCode(line, '(', parenIndex + 1, false)) > 1)
        {
            if (line[parenIndex - 1] != ' ')
            {
                string before = line.Substring(0, parenIndex);
                if (StringFunctions.EndsWithWord(before, "Of"))
                {
                    line = line.Insert(parenIndex, " ");
                    // The insertion moved this '(' one place to the right; the increment keeps the
                    // next search starting after it.
                    parenIndex++;
                }
            }
            else if (IdentifierHelper.IsIdentifierLetter(line[parenIndex - 2]) || char.IsDigit(line[parenIndex - 2]) || line[parenIndex - 2] == '_')
            {
                string before = line.Substring(0, parenIndex).Trim();
                // When the character before the space is '$', the keyword checks are skipped and
                // the space is removed regardless of the preceding text.
                if (line[parenIndex - 2] != '$')
                {
                    // before is the whole trimmed line up to the '(', so these cases match only
                    // when the keyword is all that precedes the parenthesis.
                    switch (before)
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
                            // This continue applies to the enclosing while loop, so the space
                            // stays in place.
                            continue;
                    }
                    if (StringFunctions.EndsWithWord(before, "In") || StringFunctions.EndsWithWord(before, "To") || StringFunctions.EndsWithWord(before, "Step") || StringFunctions.EndsWithWord(before, "Not") || StringFunctions.EndsWithWord(before, "Is") || StringFunctions.EndsWithWord(before, "IsNot") || StringFunctions.EndsWithWord(before, "TypeOf") || StringFunctions.EndsWithWord(before, "As") || StringFunctions.EndsWithWord(before, "And") || StringFunctions.EndsWithWord(before, "AndAlso") || StringFunctions.EndsWithWord(before, "Or") || StringFunctions.EndsWithWord(before, "OrElse") || StringFunctions.EndsWithWord(before, "Xor") || StringFunctions.EndsWithWord(before, "Mod") || StringFunctions.EndsWithWord(before, "Where") || StringFunctions.EndsWithWord(before, "Select") || StringFunctions.EndsWithWord(before, "Group") || StringFunctions.EndsWithWord(before, "By") || StringFunctions.EndsWithWord(before, "On") || StringFunctions.EndsWithWord(before, "Equals") || StringFunctions.EndsWithWord(before, "As") || StringFunctions.EndsWithWord(before, "Of"))
                        continue;
                }
                // parenIndex moves back with the removed space, so the next search starts just
                // after this same '('.
                line = line.Remove(parenIndex - 1, 1);
                parenIndex--;
            }
        }
    }

    /// <summary>
    /// Turns a compound assignment into its long form when the text from startIndex, after
    /// whitespace, begins with op followed by '='. For line "x += 1", target "x", op "+" and
    /// startIndex 1, the two characters "+=" at index 2 become "= x + ", giving "x = x +  1". The
    /// second step then collapses the doubled space to "x = x + 1". When the operator is not there,
    /// the result is false and the line is unchanged.
    /// </summary>
    internal static bool ExpandCompoundAssignment(ref string line, string target, string op, int startIndex)
    {
        if (Extensions.StartsWithOrdinal(line.Substring(startIndex).TrimStart(), op + "="))
        {
            // The first occurrence of op from startIndex is taken as the operator to replace,
            // which is the one just checked.
            int opIndex = Extensions.IndexOfOrdinal(line, op, startIndex);
            StringFunctions.ReplaceAt(ref line, opIndex, op.Length + 1, "= " + target + " " + op + " ");
            StringFunctions.ReplaceWord(ref line, " " + op + "  ", " " + op + " ", false, false, true);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Puts "//" at column 0, before the original indentation converted to tabs, so the indentation
    /// is kept inside the comment.
    /// </summary>
    internal static string CommentOut(string line)
    {
        return "//" + StringFunctions.ConvertIndentationToTabs(line);
    }

    /// <summary>
    /// Breaks a one-line initializer with nested braces, such as "{ {1, 2}, {3, 4} }", into one
    /// line per brace and item, indenting each level from the line's own leading whitespace. The
    /// new lines are inserted after lineIndex, lineIndex ends on the last of them, and the trailing
    /// comment goes on that last line. The original line at lineIndex stays in the list. Returns
    /// false without changes when the line holds an empty "{}" or "{ }", has no "}}" or "} }" at
    /// all, or gained no line breaks.
    /// </summary>
    private static bool SplitNestedInitializer(string line, List<string> lines, ref int lineIndex, string comment)
    {
        bool hasEmptyBraces = StringFunctions.IndexOfInCode(line, "{}", 0, false, true, false) > -1 || StringFunctions.IndexOfInCode(line, "{ }", 0, false, true, false) > -1;
        if (hasEmptyBraces)
            return false;

        bool hasNestedBraces = StringFunctions.IndexOfInCode(line, '{', 0, false) > -1 && (StringFunctions.IndexOfInCode(line, "}}", 0, false, true, false) > -1 || StringFunctions.IndexOfInCode(line, "} }", 0, false, true, false) > -1);
        if (hasNestedBraces)
        {
            string originalLine = line;
            List<int> insertedIndexes = new List<int>();
            try
            {
                string indent = StringFunctions.GetLeadingWhitespace(line);
                int braceIndex = -1;
                int depth = 0;
                int lastBraceIndex = -1;
                while ((braceIndex = line.IndexOfAny(new char[] { '{', '}' }, braceIndex + 1)) > -1)
                {
                    // A brace with only whitespace before it in the string is the first thing on
                    // the line and keeps its place. Braces inside literals are not structure and
                    // are skipped.
                    if (line.Substring(0, braceIndex).TrimStart().Length == 0 || StringFunctions.IsInsideLiteral(line, braceIndex))
                        continue;

                    if (line[braceIndex] == '{')
                    {
                        // Looks ahead to the next brace outside literals. If it is a '}', the
                        // current '{' opens a leaf group like "{1, 2}" with nothing nested, and
                        // that group stays on one line.
                        bool isEmptyBlock = false;
                        int nextBraceIndex = braceIndex;
                        while ((nextBraceIndex = line.IndexOfAny(new char[] { '{', '}' }, nextBraceIndex + 1)) > -1)
                        {
                            if (!StringFunctions.IsInsideLiteral(line, nextBraceIndex))
                            {
                                if (line[nextBraceIndex] == '}')
                                    isEmptyBlock = true;
                                break;
                            }
                        }

                        string currentIndent = StringFunctions.GetIndentation(depth);
                        if (isEmptyBlock)
                        {
                            // The scan jumps past the leaf's closing brace. When a comma follows,
                            // the text after the comma moves to a new line at the current depth,
                            // so each leaf sits on its own line.
                            braceIndex = nextBraceIndex;
                            lastBraceIndex = nextBraceIndex;
                            if (nextBraceIndex + 1 < line.Length && StringFunctions.NextNonWhitespaceChar(line, nextBraceIndex + 1) == ',')
                            {
                                int commaIndex = line.IndexOf(',', nextBraceIndex + 1);
                                if (commaIndex + 1 < line.Length)
                                    line = line.Substring(0, commaIndex + 1) + StringFunctions.NewLine + indent + currentIndent + line.Substring(commaIndex + 1).TrimStart();
                            }
                            continue;
                        }

                        // A '{' with nested content goes on its own line at the outer depth, and
                        // its contents continue on a new line one level deeper.
                        depth++;
                        string innerIndent = StringFunctions.GetIndentation(depth);
                        line = line.Substring(0, braceIndex).TrimEnd() + StringFunctions.NewLine + indent + currentIndent + "{" + StringFunctions.NewLine + indent + innerIndent + line.Substring(braceIndex + 1).TrimStart();
                        // The rewrite changed the string before this point, so the '{' just placed
                        // is found again, searching from the previous brace position, and the scan
                        // resumes after it.
                        braceIndex = StringFunctions.IndexOfInCode(line, '{', lastBraceIndex + 1, false);
                    }
                    else
                    {
                        // A '}' followed by ';', ')' or the end of the text closes the outermost
                        // group. It goes on its own line one level out, and the scan stops.
                        depth--;
                        char nextChar;
                        if (braceIndex + 1 < line.Length)
                            nextChar = StringFunctions.NextNonWhitespaceChar(line, braceIndex + 1);
                        else
                            nextChar = '\0';

                        string closingIndent;
                        if (nextChar == ';' || nextChar == ')' || nextChar == '\0')
                        {
                            closingIndent = StringFunctions.GetIndentation(depth - 1);
                            line = line.Substring(0, braceIndex).TrimEnd() + StringFunctions.NewLine + indent + closingIndent + line.Substring(braceIndex);
                            break;
                        }

                        closingIndent = StringFunctions.GetIndentation(depth);
                        // A '}' followed by a comma keeps the comma with it as "}," and the
                        // remaining text moves to the next line. Otherwise the '}' gets its own
                        // line, and any text after it moves to a further line.
                        if (nextChar == ',')
                        {
                            int commaIndex = line.IndexOf(',', braceIndex + 1);
                            if (commaIndex == line.Length - 1)
                                line = line.Substring(0, braceIndex).TrimEnd() + StringFunctions.NewLine + indent + closingIndent + "},";
                            else
                                line = line.Substring(0, braceIndex).TrimEnd() + StringFunctions.NewLine + indent + closingIndent + "}," + StringFunctions.NewLine + indent + closingIndent + line.Substring(commaIndex + 1).TrimStart();
                        }
                        else if (braceIndex == line.Length - 1)
                            line = line.Substring(0, braceIndex).TrimEnd() + StringFunctions.NewLine + indent + closingIndent + "}";
                        else
                            line = line.Substring(0, braceIndex).TrimEnd() + StringFunctions.NewLine + indent + closingIndent + "}" + StringFunctions.NewLine + indent + closingIndent + line.Substring(braceIndex + 1).TrimStart();

                        // As with '{', the '}' just placed is located again in the changed string
                        // before the scan continues.
                        braceIndex = StringFunctions.IndexOfInCode(line, '}', lastBraceIndex + 1, false);
                    }
                    lastBraceIndex = braceIndex;
                }

                // An unchanged length means no line breaks were added, so there is nothing to
                // insert.
                if (line.Length != originalLine.Length)
                {
                    string[] newLines = StringFunctions.SplitLines(line);
                    for (int i = 0; i < newLines.Length; i++)
                    {
                        lineIndex++;
                        if (i == newLines.Length - 1)
                        {
                            if (comment.Length > 0)
                                lines.Insert(lineIndex, newLines[i] + " //" + comment);
                            else
                                lines.Insert(lineIndex, newLines[i]);
                        }
                        else
                            lines.Insert(lineIndex, newLines[i]);
                        insertedIndexes.Add(lineIndex);
                    }
                    return true;
                }
            }
            catch
            {
                // An exception while splitting removes the lines recorded as inserted, and the
                // method falls through to return false.
                foreach (int insertedIndex in insertedIndexes)
                    lines.RemoveAt(insertedIndex);
            }
        }
        return false;
    }

    /// <summary>
    /// Splits a flat initializer list such as "var p = new P { A = 1, B = 2 };" into several lines:
    /// the text before the '{', a "{" line, one item per line one Indent deeper with commas
    /// between, and a last line holding the '}' and whatever follows it. The lines are inserted
    /// after lineIndex, which ends on the last one. The flat split applies only when there are at
    /// least two top-level items and the first starts with Keywords.NewKeyword and a space or
    /// contains '='. Any other line goes to SplitNestedInitializer.
    /// </summary>
    internal static bool SplitInitializerList(string line, List<string> lines, ref int lineIndex, string comment)
    {
        int openIndex = StringFunctions.IndexOfInCode(line, '{', 0, false);
        if (openIndex > -1)
        {
            int closeIndex = BracketHelper.FindMatchingClose(line, openIndex, BracketType.Curly);
            if (closeIndex > -1)
            {
                string contents = BracketHelper.GetBracketContents(line, openIndex, BracketType.Curly).Trim();
                string[] items = StringFunctions.SplitOutsideBrackets(contents, ',', false);
                if (items.Length > 1)
                {
                    if (Extensions.StartsWithOrdinal(items[0].TrimStart(), Keywords.NewKeyword + " ") || StringFunctions.IndexOfInCode(items[0], '=', 0, false) > -1)
                    {
                        // Everything from the closing brace onward, such as "};", becomes the
                        // final inserted line at the original indentation.
                        string afterInitializer = line.Substring(closeIndex).TrimStart();
                        lineIndex++;
                        lines.Insert(lineIndex, line.Substring(0, openIndex).TrimEnd());
                        string indent = StringFunctions.GetLeadingWhitespace(line);
                        lineIndex++;
                        lines.Insert(lineIndex, indent + "{");
                        for (int i = 0; i < items.Length; i++)
                        {
                            lineIndex++;
                            if (i < items.Length - 1)
                                lines.Insert(lineIndex, indent + SharedHelpers.Indent + items[i].Trim() + ",");
                            else
                                lines.Insert(lineIndex, indent + SharedHelpers.Indent + items[i].Trim());
                        }
                        lineIndex++;
                        lines.Insert(lineIndex, indent + afterInitializer);
                        return true;
                    }
                }
            }
        }
        return SplitNestedInitializer(line, lines, ref lineIndex, comment);
    }

    /// <summary>
    /// Finds the first line from startIndex whose code matches text, looking at no more than
    /// maxLines lines; blank and comment lines are skipped but still count toward maxLines.
    /// exactMatch compares whole trimmed lines ignoring case and takes priority over startMatch,
    /// which needs the line to start with text as a word. With neither flag, text may appear
    /// anywhere in code. foundIndex gets the matching index, or -1 with a false result.
    /// </summary>
    internal static bool FindLine(List<string> lines, string text, int startIndex, int maxLines, bool exactMatch, bool startMatch, out int foundIndex)
    {
        int checkedLines = 0;
        for (int i = startIndex; i < lines.Count; i++)
        {
            string line = lines[i].Trim();
            checkedLines++;
            if (checkedLines > maxLines)
                break;

            if (line.Length != 0 && !Extensions.StartsWithOrdinal(line, CommonConverter.CS_COMMENT))
            {
                // Trailing comments are dropped only in the exact and contains modes.
                if (!startMatch)
                {
                    string comment;
                    SplitTrailingComment(ref line, out comment);
                }
                if (App.SourceLanguage == CodeLanguage.CSharpCode || App.SourceLanguage == CodeLanguage.CPlusCode)
                {
                    if (exactMatch || startMatch)
                    {
                        // For C# and C++ sources in the exact and start modes, a leading "[...]"
                        // group (an attribute in those languages) is cut off unless text itself
                        // begins with '['. A line holding nothing but that group is skipped.
                        if (Extensions.StartsWith(line, '[') && !Extensions.StartsWith(text, '['))
                        {
                            int openIndex = line.IndexOf('[');
                            int closeIndex = BracketHelper.FindMatchingClose(line, openIndex, BracketType.Square);
                            if (closeIndex > -1)
                            {
                                if (closeIndex == line.Length - 1)
                                    continue;
                                line = line.Substring(closeIndex + 1);
                            }
                        }
                    }
                }

                if (exactMatch)
                {
                    if (StringFunctions.EqualsIgnoreCase(line, text))
                    {
                        foundIndex = i;
                        return true;
                    }
                }
                else if (startMatch)
                {
                    if (StringFunctions.StartsWithWord(line, text, false, App.SourceLanguage != CodeLanguage.VBCode))
                    {
                        foundIndex = i;
                        return true;
                    }
                }
                else if (StringFunctions.IndexOfInCode(line, text, 0, false, App.SourceLanguage != CodeLanguage.VBCode, false) > -1)
                {
                    foundIndex = i;
                    return true;
                }
            }
        }
        foundIndex = -1;
        return false;
    }

    /// <summary>
    /// Normalizes the spacing after name to "name = value". The steps run in order. First "name ="
    /// and "name=" become "name = ", and a doubled space is collapsed. Then "name = =" and "name =
    /// &gt;", which the earlier steps can produce from "==" and "=&gt;", are joined back. Finally
    /// "==" gets a space after it. Lines without '=', or without name in code, are left as they
    /// are.
    /// </summary>
    internal static void AddSpacesAroundAssignment(ref string line, string name)
    {
        if (line.IndexOf('=') > -1 && StringFunctions.IndexOfInCode(line, name, 0, false, true, false) > -1)
        {
            StringFunctions.ReplaceWord(ref line, name + " =", name + " = ", true, false, true);
            StringFunctions.ReplaceWord(ref line, name + "=", name + " = ", true, false, true);
            StringFunctions.ReplaceWord(ref line, name + " =  ", name + " = ", true, false, true);
            StringFunctions.ReplaceWord(ref line, name + " = =", name + " ==", true, false, true);
            StringFunctions.ReplaceWord(ref line, name + " = >", name + " =>", true, false, true);
            StringFunctions.ReplaceWord(ref line, name + " ==", name + " == ", true, false, true);
            StringFunctions.ReplaceWord(ref line, name + " ==  ", name + " == ", true, false, true);
        }
    }

    /// <summary>
    /// The reverse of AddSpacesAroundAssignment: "name = value" becomes "name=value". The two-sided
    /// form is replaced first, then any one-sided remainder.
    /// </summary>
    internal static void RemoveSpacesAroundAssignment(ref string line, string name)
    {
        if (line.IndexOf('=') > -1 && StringFunctions.IndexOfInCode(line, name, 0, false, true, false) > -1)
        {
            StringFunctions.ReplaceWord(ref line, name + " = ", name + "=", true, false, true);
            StringFunctions.ReplaceWord(ref line, name + " =", name + "=", true, false, true);
            StringFunctions.ReplaceWord(ref line, name + "= ", name + "=", true, false, true);
        }
    }

    /// <summary>
    /// Removes the braces around a single statement after a block header line (do, if, else, for,
    /// while, and foreach when the target is C#). When the next code lines are "{", exactly one
    /// statement and "}", both brace lines are set to "ignore". Nothing changes when lineIndex is
    /// the last line, when the block is empty, or when the statement is a simple declaration, which
    /// C# does not accept as the only embedded statement of such a header.
    /// </summary>
    internal static void RemoveRedundantBraces(string line, List<string> lines, int lineIndex)
    {
        if (lineIndex + 1 == lines.Count)
            return;

        string trimmed = line.Trim();
        bool isDo = StringFunctions.StartsWithWord(trimmed, "do", false, true);
        bool isBlockStatement;
        if (isDo || StringFunctions.StartsWithWord(trimmed, "if", false, true) || StringFunctions.StartsWithWord(trimmed, "else", false, true) || StringFunctions.StartsWithWord(trimmed, "for", false, true) || StringFunctions.StartsWithWord(trimmed, "while", false, true))
            isBlockStatement = true;
        else if (App.TargetLanguage == CodeLanguage.CSharpCode && StringFunctions.StartsWithWord(trimmed, "foreach", false, true))
            isBlockStatement = true;
        else
            isBlockStatement = false;

        if (isBlockStatement)
        {
            int nextIndex = GetNextCodeLineIndex(lines, lineIndex + 1);
            // The "+ 1 < Count" checks require at least one line after the found "{" and after the
            // statement, so a block reaching the last line is left alone.
            if (nextIndex > -1 && nextIndex + 1 < lines.Count && Extensions.StartsWith(lines[nextIndex].TrimStart(), '{'))
            {
                int openBraceIndex = nextIndex;
                nextIndex = GetNextCodeLineIndex(lines, nextIndex + 1);
                if (nextIndex > -1 && nextIndex + 1 < lines.Count)
                {
                    // A "}" right after "{" is an empty block, which keeps its braces.
                    if (Extensions.StartsWith(lines[nextIndex].TrimStart(), '}'))
                        return;

                    // When FormatOptions.CommentsAsStatements is set, a comment line between "{" and the statement keeps
                    // the braces.
                    if (FormatOptions.CommentsAsStatements && nextIndex > openBraceIndex + 1)
                    {
                        for (int i = openBraceIndex + 1; i < nextIndex; i++)
                        {
                            if (Extensions.StartsWithOrdinal(lines[i].TrimStart(), "//"))
                                return;
                        }
                    }

                    int statementIndex = nextIndex;
                    nextIndex = GetNextCodeLineIndex(lines, nextIndex + 1);
                    if (nextIndex > -1 && Extensions.StartsWith(lines[nextIndex].TrimStart(), '}'))
                    {
                        bool isParenthesizedDeclarator;
                        if (IsSimpleDeclaration(lines[statementIndex], out isParenthesizedDeclarator))
                            return;

                        // For a do loop, the closing line reads like "} while (...)". The brace is
                        // cut off, keeping the indentation and the text from the while keyword
                        // onward; a closing line without while leaves everything unchanged.
                        if (isDo)
                        {
                            int whileIndex = StringFunctions.IndexOfUnqualifiedWord(lines[nextIndex], Keywords.While, 0, false, true, false);
                            if (whileIndex == -1)
                                return;
                            lines[nextIndex] = StringFunctions.GetLeadingWhitespace(lines[nextIndex]) + lines[nextIndex].Substring(whileIndex);
                        }
                        else
                            lines[nextIndex] = "ignore";

                        // The "{" line is cleared last, only once the whole pattern has matched.
                        lines[openBraceIndex] = "ignore";
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the last member name of an expression. A trailing "(...)" argument list or
    /// "&lt;...&gt;" generic list is dropped, then the text after the last '.' is returned. For
    /// "a.b.Foo(x)" the result is "Foo"; an expression without a dot comes back whole, apart from
    /// the removed trailing group.
    /// </summary>
    internal static string GetLastMemberName(string expression)
    {
        if (Extensions.EndsWith(expression, ')'))
        {
            int openParen = BracketHelper.FindMatchingOpen(expression, expression.Length - 1, BracketType.Round);
            if (openParen > -1)
                expression = expression.Substring(0, openParen).TrimEnd();
        }
        else if (Extensions.EndsWith(expression, '>'))
        {
            int openAngle = BracketHelper.FindMatchingOpen(expression, expression.Length - 1, BracketType.Angle);
            if (openAngle > -1)
                expression = expression.Substring(0, openAngle).TrimEnd();
        }

        int dotIndex = expression.LastIndexOf('.');
        if (dotIndex > -1)
            return expression.Substring(dotIndex + 1);
        return expression;
    }

    /// <summary>
    /// True when the statement starts with a valid, possibly qualified name followed by a single
    /// '=' rather than "=="; one leading '(' is ignored. "x.y = 3" gives true, "x == 3" gives
    /// false, and "x += 1" gives false because '+' follows the name. A '=' at the very end of the
    /// statement also counts.
    /// </summary>
    internal static bool IsAssignment(string statement)
    {
        if (statement.Length > 0 && statement[0] == '(')
            statement = statement.Substring(1).TrimStart();

        string name = IdentifierHelper.GetLeadingQualifiedIdentifier(statement);
        if (IdentifierHelper.IsValidIdentifier(name))
        {
            int nameIndex = Extensions.IndexOfOrdinal(statement, name);
            int afterName = nameIndex + name.Length;
            if (Extensions.StartsWith(statement.Substring(afterName).TrimStart(), '='))
            {
                int equalsIndex = statement.IndexOf('=', afterName);
                if (equalsIndex + 1 >= statement.Length || statement[equalsIndex + 1] != '=')
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the index of the first comment marker not inside quotes, or -1. A marker found
    /// inside quotes is passed over, and the search continues after it. With the VB marker "'", a
    /// quote inside angle brackets gets one more test: the quotes up to the next '&gt;' in code are
    /// counted. An odd count makes this quote the comment start; an even count ends the search with
    /// -1 for the whole line.
    /// </summary>
    internal static int GetCommentIndex(string line)
    {
        int commentIndex = -1;
        while ((commentIndex = Extensions.IndexOfOrdinal(line, CommonConverter.CS_COMMENT, commentIndex + 1)) > -1)
        {
            if (!StringFunctions.IsInsideQuotes(line, commentIndex))
            {
                if (CommonConverter.CS_COMMENT != "'" || !BracketHelper.IsInsideBrackets(line, commentIndex, BracketType.Angle))
                    break;

                int closeAngle = StringFunctions.IndexOfInCode(line, '>', commentIndex, false);
                if (StringFunctions.CountOccurrences(line.Substring(0, closeAngle + 1), "'", true, true, true) % 2 != 0)
                    break;

                return -1;
            }
        }
        return commentIndex;
    }

    /// <summary>
    /// Splits off a trailing comment. line keeps the code with trailing spaces removed, and comment
    /// receives the text after the marker, without the marker and with trailing whitespace trimmed.
    /// For "x = 1 // note" with marker "//", the results are "x = 1" and " note", so callers that
    /// append " //" + comment restore "x = 1 // note". A line without the marker is unchanged, with
    /// an empty comment.
    /// </summary>
    internal static void SplitTrailingComment(ref string line, out string comment)
    {
        comment = "";
        // With the VB marker, a " REM " word outside quotes is taken first as the comment start.
        // The surrounding spaces mean a REM at the start of the line is not caught here.
        if (CommonConverter.CS_COMMENT == "'")
        {
            int remIndex = -1;
            while ((remIndex = StringFunctions.IndexOfUnqualifiedWord(line, " REM ", remIndex + 1, false, false, false)) > -1)
            {
                if (!StringFunctions.IsInsideQuotes(line, remIndex))
                {
                    comment = line.Substring(remIndex + " REM ".Length);
                    line = line.Substring(0, remIndex).TrimEnd(' ');
                    return;
                }
            }
        }

        if (Extensions.IndexOfOrdinal(line, CommonConverter.CS_COMMENT) == -1)
            return;
        // A C++ source line that is wholly a comment is not split; it stays as it is, with an
        // empty comment.
        if (App.SourceLanguage == CodeLanguage.CPlusCode && Extensions.StartsWithOrdinal(line.TrimStart(), CommonConverter.CS_COMMENT))
            return;

        int commentIndex = GetCommentIndex(line);
        if (commentIndex > -1)
        {
            comment = line.Substring(commentIndex + CommonConverter.CS_COMMENT.Length).TrimEnd();
            line = line.Substring(0, commentIndex).TrimEnd(' ');
        }
    }

    /// <summary>
    /// Marks the unbroken run of "//" comment lines directly above lineIndex as "ignore", walking
    /// upward until the first line that is not such a comment; a blank line also stops it.
    /// </summary>
    internal static void IgnorePrecedingComments(List<string> lines, int lineIndex)
    {
        for (int i = lineIndex - 1; i > -1; i--)
        {
            if (!Extensions.StartsWithOrdinal(lines[i].TrimStart(), "//"))
                break;
            lines[i] = "ignore";
        }
    }

    /// <summary>
    /// Looks from startIndex for an #else or #elif of the current conditional, counting nested #if
    /// blocks so their branches are skipped. Reaching the matching #endif, or the end of the list,
    /// gives false. startIndex must come after the opening #if: starting on the #if itself raises
    /// the depth to one and hides its own #else. For a VB target, both VB and C# spellings are
    /// recognized on trimmed lines; otherwise all whitespace is removed first, so "# else" also
    /// matches.
    /// </summary>
    internal static bool HasElseDirective(List<string> lines, int startIndex)
    {
        int depth = 0;
        if (App.TargetLanguage == CodeLanguage.VBCode)
        {
            for (int i = startIndex; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (Extensions.StartsWith(line, '#'))
                {
                    if (Extensions.StartsWithOrdinal(line, "#If") || Extensions.StartsWithOrdinal(line, "#if"))
                        depth++;
                    else if (Extensions.StartsWithOrdinal(line, "#End If") || Extensions.StartsWithOrdinal(line, "#endif"))
                    {
                        if (depth == 0)
                            return false;
                        depth--;
                    }
                    else if (depth == 0)
                    {
                        if (Extensions.StartsWithOrdinal(line, "#Else") || Extensions.StartsWithOrdinal(line, "#else") || Extensions.StartsWithOrdinal(line, "#elif"))
                            return true;
                    }
                }
            }
        }
        else
        {
            for (int i = startIndex; i < lines.Count; i++)
            {
                string line = Extensions.RemoveWhiteSpace(lines[i]);
                if (Extensions.StartsWith(line, '#'))
                {
                    if (Extensions.StartsWithOrdinal(line, "#if"))
                        depth++;
                    else if (Extensions.StartsWithOrdinal(line, "#endif"))
                    {
                        if (depth == 0)
                            return false;
                        depth--;
                    }
                    else if (depth == 0)
                    {
                        if (Extensions.StartsWithOrdinal(line, "#else") || Extensions.StartsWithOrdinal(line, "#elif"))
                            return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same scan as the overload above, but it also reports where the branch was found: elseIndex
    /// for #else or elifIndex for #elif, with the other left at -1.
    /// </summary>
    internal static bool HasElseDirective(List<string> lines, int startIndex, out int elseIndex, out int elifIndex)
    {
        elseIndex = -1;
        elifIndex = -1;
        int depth = 0;
        if (App.TargetLanguage == CodeLanguage.VBCode)
        {
            for (int i = startIndex; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (Extensions.StartsWith(line, '#'))
                {
                    if (Extensions.StartsWithOrdinal(line, "#If") || Extensions.StartsWithOrdinal(line, "#if"))
                        depth++;
                    else if (Extensions.StartsWithOrdinal(line, "#End If") || Extensions.StartsWithOrdinal(line, "#endif"))
                    {
                        if (depth == 0)
                            return false;
                        depth--;
                    }
                    else if (depth == 0)
                    {
                        if (Extensions.StartsWithOrdinal(line, "#Else") || Extensions.StartsWithOrdinal(line, "#else"))
                        {
                            elseIndex = i;
                            return true;
                        }
                        if (Extensions.StartsWithOrdinal(line, "#elif"))
                        {
                            elifIndex = i;
                            return true;
                        }
                    }
                }
            }
        }
        else
        {
            for (int i = startIndex; i < lines.Count; i++)
            {
                string line = Extensions.RemoveWhiteSpace(lines[i]);
                if (Extensions.StartsWith(line, '#'))
                {
                    if (Extensions.StartsWithOrdinal(line, "#if"))
                        depth++;
                    else if (Extensions.StartsWithOrdinal(line, "#endif"))
                    {
                        if (depth == 0)
                            return false;
                        depth--;
                    }
                    else if (depth == 0)
                    {
                        if (Extensions.StartsWithOrdinal(line, "#else"))
                        {
                            elseIndex = i;
                            return true;
                        }
                        if (Extensions.StartsWithOrdinal(line, "#elif"))
                        {
                            elifIndex = i;
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the index of the first line from startIndex that is not blank, not a comment and not
    /// "ignore", or -1. The "ignore" test is on the untrimmed line.
    /// </summary>
    internal static int GetNextCodeLineIndex(List<string> lines, int startIndex)
    {
        for (int i = startIndex; i < lines.Count; i++)
        {
            if (lines[i].Trim().Length > 0 && !Extensions.StartsWithOrdinal(lines[i].TrimStart(), CommonConverter.CS_COMMENT) && lines[i] != "ignore")
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Like GetNextCodeLineIndex, except that comment lines count as found lines.
    /// </summary>
    internal static int GetNextNonEmptyLineIndex(List<string> lines, int startIndex)
    {
        for (int i = startIndex; i < lines.Count; i++)
        {
            if (lines[i].Trim().Length > 0 && lines[i] != "ignore")
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Returns the index of the next statement line from startIndex, skipping blank, comment,
    /// "ignore", "&lt;%" and "%&gt;" lines and preprocessor directives. On an #else or #elif, the
    /// rest of that conditional up to its matching #endif is skipped as well, so only code from the
    /// first branch is returned. For the lines "#if A", "x;", "#else", "y;", "#endif", "z;" and
    /// startIndex 2, the skip ends on the #endif and the result is 5.
    /// </summary>
    internal static int GetNextStatementIndex(List<string> lines, int startIndex)
    {
        for (int i = startIndex; i < lines.Count; i++)
        {
            string line = lines[i].Trim();
            if (line.Length > 0 && !Extensions.StartsWithOrdinal(line, CommonConverter.CS_COMMENT) && lines[i] != "ignore" && !Extensions.StartsWithOrdinal(line, "%>") && !Extensions.StartsWithOrdinal(line, "<%"))
            {
                if (line[0] != '#')
                    return i;

                if (App.TargetLanguage == CodeLanguage.VBCode)
                {
                    if (Extensions.StartsWithOrdinal(line, "#Else") || Extensions.StartsWithOrdinal(line, "#else") || Extensions.StartsWithOrdinal(line, "#elif"))
                    {
                        // The inner loop advances i itself. When it stops on the matching #endif,
                        // the for loop's increment moves past that line.
                        int depth = 0;
                        while (i + 1 < lines.Count)
                        {
                            i++;
                            if (Extensions.StartsWithOrdinal(lines[i].TrimStart(), "#If") || Extensions.StartsWithOrdinal(lines[i].TrimStart(), "#if"))
                                depth++;
                            if (Extensions.StartsWithOrdinal(lines[i].TrimStart(), "#End If") || Extensions.StartsWithOrdinal(lines[i].TrimStart(), "#endif"))
                            {
                                if (depth == 0)
                                    break;
                                depth--;
                            }
                        }
                    }
                }
                else if (Extensions.StartsWithOrdinal(Extensions.RemoveWhiteSpace(line), "#else") || Extensions.StartsWithOrdinal(Extensions.RemoveWhiteSpace(line), "#elif"))
                {
                    int depth = 0;
                    while (i + 1 < lines.Count)
                    {
                        i++;
                        if (Extensions.StartsWithOrdinal(Extensions.RemoveWhiteSpace(lines[i]), "#if"))
                            depth++;
                        else if (Extensions.StartsWithOrdinal(Extensions.RemoveWhiteSpace(lines[i]), "#endif"))
                        {
                            if (depth == 0)
                                break;
                            depth--;
                        }
                    }
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Same as GetNextStatementIndex, except that "&lt;%" and "%&gt;" lines can be returned.
    /// </summary>
    internal static int GetNextNonDirectiveIndex(List<string> lines, int startIndex)
    {
        for (int i = startIndex; i < lines.Count; i++)
        {
            string line = lines[i].Trim();
            if (line.Length > 0 && !Extensions.StartsWithOrdinal(line, CommonConverter.CS_COMMENT) && lines[i] != "ignore")
            {
                if (line[0] != '#')
                    return i;

                if (App.TargetLanguage == CodeLanguage.VBCode)
                {
                    if (Extensions.StartsWithOrdinal(line, "#Else") || Extensions.StartsWithOrdinal(line, "#else") || Extensions.StartsWithOrdinal(line, "#elif"))
                    {
                        int depth = 0;
                        while (i + 1 < lines.Count)
                        {
                            i++;
                            if (Extensions.StartsWithOrdinal(lines[i].TrimStart(), "#If") || Extensions.StartsWithOrdinal(lines[i].TrimStart(), "#if"))
                                depth++;
                            if (Extensions.StartsWithOrdinal(lines[i].TrimStart(), "#End If") || Extensions.StartsWithOrdinal(lines[i].TrimStart(), "#endif"))
                            {
                                if (depth == 0)
                                    break;
                                depth--;
                            }
                        }
                    }
                }
                else if (Extensions.StartsWithOrdinal(Extensions.RemoveWhiteSpace(line), "#else") || Extensions.StartsWithOrdinal(Extensions.RemoveWhiteSpace(line), "#elif"))
                {
                    int depth = 0;
                    while (i + 1 < lines.Count)
                    {
                        i++;
                        if (Extensions.StartsWithOrdinal(Extensions.RemoveWhiteSpace(lines[i]), "#if"))
                            depth++;
                        else if (Extensions.StartsWithOrdinal(Extensions.RemoveWhiteSpace(lines[i]), "#endif"))
                        {
                            if (depth == 0)
                                break;
                            depth--;
                        }
                    }
                }
            }
        }
        return -1;
    }

    internal static int GetPreviousCodeLineIndex(List<string> lines, int startIndex)
    {
        for (int i = startIndex; i > -1; i--)
        {
            string line = lines[i].Trim();
            if (line.Length > 0 && !Extensions.StartsWithOrdinal(line, CommonConverter.CS_COMMENT) && lines[i] != "ignore")
            {
                if (App.SourceLanguage != CodeLanguage.VBCode && Extensions.EndsWithOrdinal(line, "*/"))
                    return -1;
                return i;
            }
        }
        return -1;
    }

    internal static int GetPreviousStatementIndex(List<string> lines, int startIndex)
    {
        for (int i = startIndex; i > -1; i--)
        {
            string line = lines[i].Trim();
            if (line.Length > 0 && !Extensions.StartsWithOrdinal(line, CommonConverter.CS_COMMENT) && lines[i] != "ignore")
            {
                if (App.SourceLanguage != CodeLanguage.VBCode && Extensions.EndsWithOrdinal(line, "*/"))
                    return -1;
                if (line[0] != '#')
                    return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// When a call's closing ')' is followed directly by '.', wraps the expression from
    /// expressionStart through that call in an extra pair of parentheses, so the member access
    /// applies to the whole. parenthesisIndex must point at the call's '('. For "new Foo(1).Bar()"
    /// with expressionStart 0 and parenthesisIndex 7, the line becomes "(new Foo(1)).Bar()",
    /// openIndex is 0, closeIndex is 11, and both ref indexes move up by one. Returns false when
    /// the ')' has no match, ends the line, or is not followed by '.'.
    /// </summary>
    internal static bool ParenthesizeBeforeMemberAccess(ref string line, ref int expressionStart, ref int parenthesisIndex, out int openIndex, out int closeIndex)
    {
        openIndex = -1;
        closeIndex = -1;
        int closeParen = BracketHelper.FindMatchingClose(line, parenthesisIndex, BracketType.Round);
        if (closeParen == -1 || closeParen == line.Length - 1)
            return false;

        // When the expression already sits inside parentheses that close just after the call and
        // are followed by '.', those existing parentheses are reported and the line is left
        // unchanged.
        if (expressionStart > 0 && StringFunctions.PreviousNonWhitespaceChar(line, expressionStart - 1) == '(')
        {
            if (StringFunctions.NextNonWhitespaceChar(line, closeParen + 1) == ')')
            {
                // The first ')' after the call's close is taken as the outer one. Only a '.'
                // directly after it makes the existing pair usable.
                int outerClose = line.IndexOf(')', closeParen + 1);
                if (outerClose < line.Length - 1 && line[outerClose + 1] == '.')
                {
                    openIndex = line.LastIndexOf('(', expressionStart - 1);
                    closeIndex = outerClose;
                    return true;
                }
                return false;
            }
            if (line[closeParen + 1] == '.')
            {
                // The new ')' is inserted at the later position first, so expressionStart is still
                // valid when the '(' goes in. Since both characters at the call's end are ')', the
                // text reads the same, and closeIndex ends on the ')' just before the '.'.
                line = line.Insert(closeParen, ")");
                line = line.Insert(expressionStart, "(");
                openIndex = expressionStart;
                closeIndex = closeParen + 2;
                expressionStart++;
                parenthesisIndex++;
                return true;
            }
            return false;
        }

        if (line[closeParen + 1] == '.')
        {
            line = line.Insert(closeParen, ")");
            line = line.Insert(expressionStart, "(");
            openIndex = expressionStart;
            closeIndex = closeParen + 2;
            expressionStart++;
            parenthesisIndex++;
            return true;
        }
        return false;
    }

    /// <summary>
    /// For indentLevel above 1, replaces a trailing "{}" (spaces allowed, optional ';') with
    /// indentLevel opening braces followed by indentLevel closing braces. With indentLevel 2,
    /// "int[,] a = {};" becomes "int[,] a = {{}};". Other lines, and levels of 1 or less, are left
    /// as they are.
    /// </summary>
    internal static void ExpandEmptyBraces(ref string line, int indentLevel)
    {
        if (indentLevel > 1)
        {
            bool hasSemicolon = Extensions.EndsWith(line.TrimEnd(), ';');
            if (Extensions.EndsWithOrdinal(Extensions.RemoveWhiteSpace(line), "{}" + (hasSemicolon ? ";" : "")))
            {
                int braceIndex = line.LastIndexOf('{');
                line = line.Substring(0, braceIndex) + StringFunctions.Repeat(indentLevel, "{") + StringFunctions.Repeat(indentLevel, "}") + (hasSemicolon ? ";" : "");
            }
        }
    }

    /// <summary>
    /// True when any OperatorChars character remains after StaticVars.RemoveAngleBracketKeys has
    /// processed the text. The test is per character, so "a-b" gives true, while "a.b" gives false,
    /// and so does "a % b", since '%' is not in the set.
    /// </summary>
    internal static bool ContainsOperator(string expression)
    {
        StaticVars.RemoveAngleBracketKeys(ref expression);

        if (expression.Trim().IndexOfAny(OperatorChars) > -1)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Removes the spaces between a leading '#' and the directive name, one replacement per pass,
    /// until the trimmed line no longer starts with "# ".
    /// </summary>
    internal static string RemoveSpaceAfterHash(string line)
    {
        while (Extensions.StartsWithOrdinal(line.TrimStart(), "# "))
        {
            StringFunctions.ReplaceWord(ref line, "# ", "#", false, false, true);
        }
        return line;
    }

    internal static void ClearCache()
    {
        // Clear all cached instances.
        ExpressionCache.Clear();
    }

    /// <summary>
    /// Returns the operand that ends just before index, read backward. Operators in the list for
    /// level are absorbed and the scan continues past them; anything else ends the operand. With
    /// level None, the level comes from the operator at index, so the result is exactly that
    /// operator's left operand. In "a + b * c" at the '*' the result is "b "; in "a * b + c" at the
    /// '+' it is "a * b ", since '*' is in AdditiveOrHigher. Callers trim the trailing space.
    /// </summary>
    internal static string GetLastExpression(string expression, int index, OperatorPrecedence level = OperatorPrecedence.None)
    {
        // Nothing precedes index 0, and a negative index has no operator to read.
        if (index <= 0)
            return "";

        // The key uses the level as passed, before it is derived, so identical calls hit the same
        // entry.
        string cacheKey = expression + index + (int)level;
        string cached;
        if (ExpressionCache.TryGetValue(cacheKey, out cached))
            return cached;

        // Maps the operator at index to a level. '*', '/', '%' and backslash are multiplicative; a
        // single '+' or '-' is additive; "&&" and "||" are logical; single '&', '|' and '^' are
        // bitwise; "==" and "!=" are equality; a lone '=' is logical, so an assignment takes its
        // whole left side. "<>" is equality, "<<" and ">>" are shifts, other '<' and '>' are
        // relational; the words And and Or are bitwise, AndAlso and OrElse logical. An index past
        // the end means unary, and any other character leaves None, so no operator is absorbed.
        if (level == OperatorPrecedence.None)
        {
            if (index >= expression.Length)
                level = OperatorPrecedence.UnaryOps;
            else if (expression[index] == '*' || expression[index] == '/' || expression[index] == '%' || expression[index] == '\\')
                level = OperatorPrecedence.MultiplicativeOrHigher;
            else if (expression[index] == '+' && (index + 1 >= expression.Length || expression[index + 1] != '+'))
                level = OperatorPrecedence.AdditiveOrHigher;
            else if (expression[index] == '-' && (index + 1 >= expression.Length || expression[index + 1] != '-'))
                level = OperatorPrecedence.AdditiveOrHigher;
            else if (expression[index] == '&' && index + 1 < expression.Length)
            {
                if (expression[index + 1] == '&')
                    level = OperatorPrecedence.LogicalOrHigher;
                else
                    level = OperatorPrecedence.BitwiseOrHigher;
            }
            else if (expression[index] == '|' && index + 1 < expression.Length)
            {
                if (expression[index + 1] == '|')
                    level = OperatorPrecedence.LogicalOrHigher;
                else
                    level = OperatorPrecedence.BitwiseOrHigher;
            }
            else if (expression[index] == '^' && (index + 1 >= expression.Length || expression[index + 1] != '^'))
                level = OperatorPrecedence.BitwiseOrHigher;
            else if (expression[index] == '=' && index + 1 < expression.Length)
            {
                if (expression[index + 1] == '=')
                    level = OperatorPrecedence.EqualityOrHigher;
                else
                    level = OperatorPrecedence.LogicalOrHigher;
            }
            else if (expression[index] == '!' && index + 1 < expression.Length && expression[index + 1] == '=')
                level = OperatorPrecedence.EqualityOrHigher;
            else if (expression[index] == '<' && index + 1 < expression.Length)
            {
                if (expression[index + 1] == '>')
                    level = OperatorPrecedence.EqualityOrHigher;
                else if (expression[index + 1] == '<')
                    level = OperatorPrecedence.BitShiftsOrHigher;
                else
                    level = OperatorPrecedence.RelationalOrHigher;
            }
            else if (expression[index] == '>' && index + 1 < expression.Length)
            {
                if (expression[index + 1] == '>')
                    level = OperatorPrecedence.BitShiftsOrHigher;
                else
                    level = OperatorPrecedence.RelationalOrHigher;
            }
            else
            {
                string rest = expression.Substring(index);
                if (StringFunctions.StartsWithWord(rest, Keywords.And))
                    level = OperatorPrecedence.BitwiseOrHigher;
                else if (StringFunctions.StartsWithWord(rest, Keywords.Or))
                    level = OperatorPrecedence.BitwiseOrHigher;
                else if (StringFunctions.StartsWithWord(rest, Keywords.AndAlso))
                    level = OperatorPrecedence.LogicalOrHigher;
                else if (StringFunctions.StartsWithWord(rest, Keywords.OrElse))
                    level = OperatorPrecedence.LogicalOrHigher;
            }
        }

        // The character before the operator must be able to end an operand: a closing bracket,
        // digit, quote, identifier character or generic '>'. Anything else, such as another
        // operator, gives "".
        char ch = StringFunctions.PreviousNonWhitespaceChar(expression, index - 1);
        if (ch != ')' && ch != ']' && ch != '}' && !char.IsDigit(ch) && ch != '"' && ch != '\'' && !IdentifierHelper.IsIdentifierLetter(ch) && ch != '_' && ch != '>')
            return "";

        // afterIdentifier is set after a name that was not joined to what precedes it by an
        // operator; a second name just before it, separated only by whitespace, then starts the
        // operand. previous records the kind of token last passed, such as '.' or '(', which
        // decides whether a keyword ends the scan.
        bool afterIdentifier = false;
        int position = index;
        int startIndex = -1;
        char previous = '\0';

        while (true)
        {
            // Moves position to the character found by PreviousNonWhitespaceChar, so whitespace
            // between tokens is skipped.
            position = expression.LastIndexOf(ch, position - 1);
            if (ch == ')')
            {
                // A ')' is jumped back to its '(', so a call or parenthesized group is taken
                // whole. An absorbable operator before it continues the scan, and a negative
                // position means the scan reached the start.
                position = BracketHelper.FindMatchingOpen(expression, position, BracketType.Round);
                if (position == -1)
                    return "";
                previous = '(';

                if (IsPrecededByOperator(expression, level, true, ref position))
                {
                    if (position < 0)
                    {
                        startIndex = 0;
                        break;
                    }
                    previous = expression[position];
                }
            }
            else if (ch == ']')
            {
                // A chain of index brackets such as "a[1][2]" is jumped as one unit.
                position = BracketHelper.FindMatchingOpenOfChain(expression, position, BracketType.Square);
                if (position == -1)
                    return "";
                previous = '[';
            }
            else if (ch == '}')
            {
                position = BracketHelper.FindMatchingOpen(expression, position, BracketType.Curly);
                if (position == -1)
                    return "";
                previous = '{';
            }
            else if (ch == '.')
            {
                // A member-access dot adds nothing itself. previous becomes '.', so the name
                // before it is read as a qualifier and not tested as a keyword.
                previous = ch;
            }
            else if (ch == '>')
            {
                // A '>' can be the end of "<>", which ends the operand after it; the close of
                // generic arguments, which are jumped back to their '<'; or a comparison or shift,
                // which also ends the operand after it.
                if (position - 1 > -1 && expression[position - 1] == '<')
                {
                    startIndex = position + 1;
                    break;
                }

                int openAngle = BracketHelper.FindGenericOpen(expression, position);
                if (openAngle > -1)
                {
                    position = openAngle;
                    previous = '<';
                }
                else
                {
                    startIndex = position + 1;
                    break;
                }
            }
            else if (IdentifierHelper.IsIdentifierLetter(ch) || ch == '_' || char.IsDigit(ch))
            {
                // A digit run is read as a number rather than an identifier, so a literal such as
                // "12" is taken whole.
                string word = IdentifierHelper.GetTrailingQualifiedIdentifier(expression.Substring(0, position + 1));
                if (char.IsDigit(ch) && word.Length > 0 && char.IsDigit(word[0]))
                    word = NumberUtilities.GetTrailingNumber(expression.Substring(0, position + 1));
                else if (previous != '.' && previous != '\0' && previous != '[' && C_Sharp_Keywords.IsConvertedCodeKeyword(word) && word != Keywords.ThisReference && word != Keywords.BaseReference && !C_Sharp_Keywords.IsIrregularKeyword(word))
                {
                    // A keyword of the converted language, met after another token (not after '.'
                    // or '[', and not as the first token), ends the operand; this, base and words
                    // IsIrregularKeyword accepts do not. position still sits on the keyword's last
                    // character, so position + 2 steps over that character and one space.
                    startIndex = position + 2;
                    break;
                }

                // Moves position to the first character of the word.
                position -= word.Length - 1;
                if (IsPrecededByOperator(expression, level, true, ref position))
                {
                    if (position < 0)
                    {
                        startIndex = 0;
                        break;
                    }
                }
                else
                {
                    afterIdentifier = true;
                    previous = expression[position];
                }

                // A word beginning with '.' continues a member access, so the token before it is
                // not treated as a separate name.
                if (word.Length > 0 && word[0] == '.')
                    afterIdentifier = false;
            }
            else if (ch == '"')
            {
                // A string literal is jumped back to its opening quote. Unless an absorbable
                // operator precedes it, the operand starts at the literal.
                string literal = StringFunctions.GetTrailingStringLiteral(expression.Substring(0, position + 1));

                position -= literal.Length - 1;
                if (IsPrecededByOperator(expression, level, true, ref position))
                {
                    if (position > expression.Length - 1)
                    {
                        startIndex = expression.Length - 1;
                        break;
                    }
                }
                else
                {
                    startIndex = position;
                    break;
                }
            }
            else if (ch == '\'')
            {
                // A character literal is handled the same way, from its opening quote.
                int quoteIndex = StringFunctions.IndexOfCharLiteralStart(expression, position);
                if (quoteIndex > -1)
                {
                    position = quoteIndex;

                    if (IsPrecededByOperator(expression, level, true, ref position))
                    {
                        if (position > expression.Length - 1)
                        {
                            startIndex = expression.Length - 1;
                            break;
                        }
                    }
                    else
                    {
                        startIndex = quoteIndex;
                        break;
                    }
                }
            }
            else
            {
                // Any other character, such as a comma, '(' or an operator not absorbed at this
                // level, ends the operand just after it, skipping one space.
                startIndex = position + 1;
                if (expression[startIndex] == ' ')
                    startIndex++;
                break;
            }

            // Reaching index 0, or finding only whitespace further left, makes the current
            // position the start.
            if (position == 0)
            {
                startIndex = position;
                break;
            }

            ch = StringFunctions.PreviousNonWhitespaceChar(expression, position - 1);
            if (ch == '\0')
            {
                startIndex = position;
                break;
            }

            // Two adjacent names mark the start: the operand begins at the later one, except that
            // a "new " directly before it is included. In "x = new Foo() + 1" at the '+', the scan
            // passes "Foo()" and then finds "new", so the result is "new Foo() ".
            if (afterIdentifier)
            {
                if (IdentifierHelper.IsIdentifierLetter(ch) || ch == '_')
                {
                    if (ch == 'w' && Extensions.EndsWithOrdinal(expression.Substring(0, position).TrimEnd(), Keywords.NewKeyword))
                        startIndex = position - 1 - Keywords.NewKeyword.Length;
                    else
                        startIndex = position;
                    break;
                }

                // A ']', '}' or '>' just before a name, as in "int[] x", also makes that name the
                // start of the operand.
                if (ch == ']' || ch == '}' || ch == '>')
                {
                    startIndex = position;
                    break;
                }
                afterIdentifier = false;
            }
        }

        if (startIndex > -1)
        {
            // When no level could be derived and the operand starts with a parenthesized group
            // followed by more text other than '.', '[' or '(', the group is read as a cast and
            // only the text after it is returned: "(int)x" gives "x".
            if (expression[startIndex] == '(' && level == OperatorPrecedence.None)
            {
                string candidate = expression.Substring(startIndex, index - startIndex);
                int closeParen = BracketHelper.FindMatchingClose(candidate, 0, BracketType.Round);
                if (closeParen > -1 && closeParen < candidate.TrimEnd().Length - 1 && candidate[closeParen + 1] != '.' && candidate[closeParen + 1] != '[' && candidate[closeParen + 1] != '(')
                {
                    string castOperand = candidate.Substring(closeParen + 1);
                    ExpressionCache.Add(cacheKey, castOperand);
                    return castOperand;
                }
            }

            string result = expression.Substring(startIndex, index - startIndex);
            ExpressionCache.Add(cacheKey, result);
            return result;
        }

        return "";
    }

    /// <summary>
    /// Returns the operand that starts just after index, read forward, keeping its leading
    /// whitespace and leaving out a trailing ';'. Operators in the list for level are absorbed;
    /// anything else ends the operand. An index of -1 reads the leading operand of the whole text.
    /// In "x = a + b * c;" the result from the '=' is " a + b * c", from the '+' " b * c", and from
    /// the '*' " c". An index on the last character gives "".
    /// </summary>
    internal static string GetNextExpression(string expression, int index, OperatorPrecedence level = OperatorPrecedence.None)
    {
        if (index == expression.Length - 1)
            return "";

        // The level is derived from the operator ending at index, so two-character operators are
        // recognized by their second character. "==" and "!=" are equality, "<=" and ">="
        // relational, "&&" and "||" logical, "<>" equality, and "<<" and ">>" shifts. '!' and '~'
        // are unary, and the words And, Or, AndAlso and OrElse are found in the text before index.
        // A lone '=' is logical and a negative index unary; any other character leaves None, which
        // absorbs no operator.
        if (level == OperatorPrecedence.None)
        {
            if (index < 0)
                level = OperatorPrecedence.UnaryOps;
            else if (expression[index] == '!' || expression[index] == '~')
                level = OperatorPrecedence.UnaryOps;
            else if (expression[index] == '*' || expression[index] == '/' || expression[index] == '%' || expression[index] == '\\')
                level = OperatorPrecedence.MultiplicativeOrHigher;
            else if (expression[index] == '+' && (index <= 0 || expression[index - 1] != '+'))
                level = OperatorPrecedence.AdditiveOrHigher;
            else if (expression[index] == '-' && (index <= 0 || expression[index - 1] != '-'))
                level = OperatorPrecedence.AdditiveOrHigher;
            else if (expression[index] == '&' && index > 0)
            {
                if (expression[index - 1] == '&')
                    level = OperatorPrecedence.LogicalOrHigher;
                else
                    level = OperatorPrecedence.BitwiseOrHigher;
            }
            else if (expression[index] == '|' && index > 0)
            {
                if (expression[index - 1] == '|')
                    level = OperatorPrecedence.LogicalOrHigher;
                else
                    level = OperatorPrecedence.BitwiseOrHigher;
            }
            else if (expression[index] == '^' && (index <= 0 || expression[index - 1] != '^'))
                level = OperatorPrecedence.BitwiseOrHigher;
            else if (expression[index] == '=' && index > 0)
            {
                if (expression[index - 1] == '<' || expression[index - 1] == '>')
                    level = OperatorPrecedence.RelationalOrHigher;
                else if (expression[index - 1] == '=' || expression[index - 1] == '!')
                    level = OperatorPrecedence.EqualityOrHigher;
                else
                    level = OperatorPrecedence.LogicalOrHigher;
            }
            else if (expression[index] == '<' && index > 0)
            {
                if (expression[index - 1] == '<')
                    level = OperatorPrecedence.BitShiftsOrHigher;
                else
                    level = OperatorPrecedence.RelationalOrHigher;
            }
            else if (expression[index] == '>')
            {
                if (index > 0 && expression[index - 1] == '<')
                    level = OperatorPrecedence.EqualityOrHigher;
                else if (index > 0 && expression[index - 1] == '>')
                    level = OperatorPrecedence.BitShiftsOrHigher;
                else
                    level = OperatorPrecedence.RelationalOrHigher;
            }
            else
            {
                string before = expression.Substring(0, index).TrimEnd();
                if (StringFunctions.EndsWithWord(before, Keywords.And))
                    level = OperatorPrecedence.BitwiseOrHigher;
                else if (StringFunctions.EndsWithWord(before, Keywords.Or))
                    level = OperatorPrecedence.BitwiseOrHigher;
                else if (StringFunctions.EndsWithWord(before, Keywords.AndAlso))
                    level = OperatorPrecedence.LogicalOrHigher;
                else if (StringFunctions.EndsWithWord(before, Keywords.OrElse))
                    level = OperatorPrecedence.LogicalOrHigher;
            }
        }

        char ch = StringFunctions.NextNonWhitespaceChar(expression, index + 1);
        int ternaryDepth = 0;
        // A VB literal beginning "&H", "&O" or "&B" is returned as the whole operand, including
        // the whitespace before it. If the helper reports no valid length, the result is "".
        if (ch == '&' && index + 1 < expression.Length - 1)
        {
            int ampersandIndex = expression.IndexOf('&', index + 1);
            if (char.ToUpper(expression[ampersandIndex + 1]) == 'H')
            {
                int length = NumberUtilities.GetVBHexLiteralLength(expression.Substring(ampersandIndex));
                if (length > 0)
                    return expression.Substring(index + 1, length + (ampersandIndex - (index + 1)));
                return "";
            }
            if (char.ToUpper(expression[ampersandIndex + 1]) == 'O')
            {
                int length = NumberUtilities.GetVBOctalLiteralLength(expression.Substring(ampersandIndex));
                if (length > 0)
                    return expression.Substring(index + 1, length + (ampersandIndex - (index + 1)));
                return "";
            }
            if (char.ToUpper(expression[ampersandIndex + 1]) == 'B')
            {
                int length = NumberUtilities.GetVBBinaryLiteralLength(expression.Substring(ampersandIndex));
                if (length > 0)
                    return expression.Substring(index + 1, length + (ampersandIndex - (index + 1)));
                return "";
            }
        }

        // The first character must be able to begin an operand; otherwise the result is "".
        if (ch != '(' && ch != '[' && ch != '{' && !char.IsDigit(ch) && ch != '-' && ch != '!' && ch != '~' && ch != '"' && ch != '\'' && !IdentifierHelper.IsIdentifierLetter(ch) && ch != '@' && ch != '_')
            return "";

        // ternaryDepth counts the '?' absorbed at LogicalOrHigher, so the matching ':' is absorbed
        // too. afterGenericArguments marks that the last group was a VB "(Of ...)" list, after
        // which a name ends the operand.
        bool afterIdentifier = false;
        int position = index;
        int endIndex = -1;
        char previous = '\0';
        bool afterGenericArguments = false;

        while (true)
        {
            bool isGenericArguments = false;
            // Moves position to the character found by NextNonWhitespaceChar, skipping whitespace.
            position = expression.IndexOf(ch, position + 1);
            if (ch == '(')
            {
                // A "(Of " group holds VB generic arguments; the group itself is jumped like any
                // other parenthesized group.
                if (Extensions.StartsWithOrdinal(expression.Substring(position).TrimStart(), "(Of "))
                {
                    afterGenericArguments = true;
                    isGenericArguments = true;
                }
                // Bracketed groups are jumped to their matching close. An absorbable operator
                // after the close continues the scan, and a position beyond the end means the text
                // ran out.
                position = BracketHelper.FindMatchingClose(expression, position, BracketType.Round);
                if (position == -1)
                    return "";
                previous = ')';
                if (IsFollowedByOperator(expression, level, true, ref position))
                {
                    if (position > expression.Length - 1)
                    {
                        endIndex = expression.Length - 1;
                        break;
                    }
                    previous = expression[position];
                }
            }
            else if (ch == '[')
            {
                position = BracketHelper.FindMatchingCloseOfChain(expression, position, BracketType.Square);
                if (position == -1)
                    return "";
                previous = ']';
                if (IsFollowedByOperator(expression, level, true, ref position))
                {
                    if (position > expression.Length - 1)
                    {
                        endIndex = expression.Length - 1;
                        break;
                    }
                    previous = expression[position];
                }
            }
            else if (ch == '{')
            {
                position = BracketHelper.FindMatchingClose(expression, position, BracketType.Curly);
                if (position == -1)
                    return "";
                previous = '}';
                if (IsFollowedByOperator(expression, level, true, ref position))
                {
                    if (position > expression.Length - 1)
                    {
                        endIndex = expression.Length - 1;
                        break;
                    }
                    previous = expression[position];
                }
            }
            else
            {
                int closeAngle;
                // A '<' that opens generic arguments is jumped to its '>'. A '.' continues a
                // member access, and a sign, '!' or '~' is absorbed only as the first token.
                if (ch == '<' && (closeAngle = BracketHelper.FindGenericClose(expression, position)) > -1)
                {
                    position = closeAngle;
                    previous = '>';
                }
                else if (ch == '.')
                    previous = ch;
                else if (previous == '\0' && (ch == '-' || ch == '+'))
                    previous = ch;
                else if (previous == '\0' && (ch == '!' || ch == '~'))
                    previous = ch;
                else if (IdentifierHelper.IsIdentifierLetter(ch) || ch == '_' || ch == '@' && previous == '\0')
                {
                    // '@' is accepted only as the first token, because the && binds tighter than
                    // the || operators around it.
                    string rest = expression.Substring(position);
                    // A leading "new " is stepped over, so the type name after it is read as the
                    // word. "From {" ends the operand at the matching '}', and "AddressOf " is
                    // stepped over. A name right after ']', '>' or a VB "(Of ...)" group ends the
                    // operand before that name.
                    if (Extensions.StartsWithOrdinal(rest, Keywords.NewKeyword + " "))
                        position += (Keywords.NewKeyword + " ").Length;
                    else if (rest[0] == 'F' && (Extensions.StartsWithOrdinal(rest, "From {") || Extensions.StartsWithOrdinal(rest, "From{")))
                    {
                        int openBrace = expression.IndexOf('{', position);
                        int closeBrace = BracketHelper.FindMatchingClose(expression, openBrace, BracketType.Curly);
                        if (closeBrace > -1)
                        {
                            endIndex = closeBrace;
                            break;
                        }
                    }
                    else if (rest[0] == 'A' && Extensions.StartsWithOrdinal(rest, "AddressOf "))
                        position += "AddressOf ".Length;
                    else if (previous == ']' || previous == '>' || afterGenericArguments && previous == ')')
                    {
                        endIndex = position - 1;
                        if (expression[endIndex] == ' ')
                            endIndex--;
                        break;
                    }

                    string word = IdentifierHelper.GetLeadingQualifiedIdentifier(expression.Substring(position));
                    // After a ')', a keyword other than null, this and base ends the operand. When
                    // the word "from" appears earlier in the text, a VB query keyword, "Order By",
                    // or a word that IsCSharpKeywordInViewersOnlyCase accepts ends it as well.
                    if (previous == ')')
                    {
                        if (C_Sharp_Keywords.IsConvertedCodeKeyword(word) && word != Keywords.NullLiteral && word != Keywords.ThisReference && word != Keywords.BaseReference)
                        {
                            endIndex = position - 1;
                            if (expression[endIndex] == ' ')
                                endIndex--;
                            break;
                        }

                        int fromIndex = StringFunctions.IndexOfUnqualifiedWord(expression, "from", 0, false, false, false);
                        if (fromIndex > -1 && fromIndex < position)
                        {
                            if ((word[0] == 'o' || word[0] == 'O') && StringFunctions.StartsWithWord(expression.Substring(position).TrimStart(), "Order By", false, false) || C_Sharp_Keywords.IsVisualBasicLinqKeyword(word) || C_Sharp_Keywords.IsCSharpKeywordInViewersOnlyCase(word))
                            {
                                endIndex = position - 1;
                                if (expression[endIndex] == ' ')
                                    endIndex--;
                                break;
                            }
                        }
                    }

                    // Moves position to the last character of the name.
                    position += word.Length - 1;
                    if (position + 1 < expression.Length)
                    {
                        // A name followed by an empty "<>" ends there; otherwise its generic
                        // arguments are jumped to their '>'.
                        if (StringFunctions.NextNonWhitespaceChar(expression, position + 1) == '<')
                        {
                            int openAngle = expression.IndexOf('<', position + 1);
                            if (openAngle + 1 < expression.Length && StringFunctions.NextNonWhitespaceChar(expression, openAngle + 1) == '>')
                            {
                                endIndex = position;
                                break;
                            }
                            closeAngle = BracketHelper.FindGenericClose(expression, openAngle);
                            if (closeAngle > -1)
                            {
                                position = closeAngle;
                                previous = '>';
                            }
                        }
                        else if (Extensions.StartsWithOrdinal(expression.Substring(position + 1), " as "))
                        {
                            // A lowercase " as " with single spaces, together with the name after
                            // it, is taken into the operand.
                            position += " as ".Length;
                            word = IdentifierHelper.GetLeadingQualifiedIdentifier(expression.Substring(position));
                            if (word.Length > 0)
                                position += word.Length;
                        }
                    }

                    if (IsFollowedByOperator(expression, level, true, ref position))
                    {
                        if (position > expression.Length - 1)
                        {
                            endIndex = expression.Length - 1;
                            break;
                        }
                    }
                    else
                    {
                        // A name not followed by an absorbable operator sets afterIdentifier, so a
                        // following name ends the operand.
                        afterIdentifier = true;
                        previous = expression[position];
                    }
                }
                else if (ch == '0' && position < expression.Length - 1 && char.ToUpper(expression[position + 1]) == 'X')
                {
                    // A "0x" hex literal right after ')' or ']' ends the operand before it;
                    // otherwise the literal is jumped. Scanning then goes on without an operator
                    // check inside a conditional, or when a '?' follows at LogicalOrHigher.
                    // Otherwise an absorbable operator continues the operand, and anything else
                    // ends it at the literal.
                    if (previous == ')' || previous == ']')
                    {
                        endIndex = position - 1;
                        if (expression[endIndex] == ' ')
                            endIndex--;
                        break;
                    }

                    position += NumberUtilities.GetCHexLiteralLength(expression.Substring(position)) - 1;
                    if (!(position + 1 < expression.Length && (ternaryDepth > 0 || level == OperatorPrecedence.LogicalOrHigher && StringFunctions.NextNonWhitespaceChar(expression, position + 1) == '?')))
                    {
                        if (IsFollowedByOperator(expression, level, true, ref position))
                        {
                            if (position > expression.Length - 1)
                            {
                                endIndex = expression.Length - 1;
                                break;
                            }
                        }
                        else
                        {
                            endIndex = position;
                            break;
                        }
                    }
                }
                else if (char.IsDigit(ch) || previous == '\0' && ch == '-' && char.IsDigit(StringFunctions.NextNonWhitespaceChar(expression, position + 1)))
                {
                    // Numbers, including a leading negative one, are jumped the same way as hex
                    // literals. A '.' right after the number also lets the scan continue.
                    position += NumberUtilities.GetLeadingNumber(expression.Substring(position)).Length - 1;
                    if (!(position + 1 < expression.Length && (expression[position + 1] == '.' || ternaryDepth > 0 || level == OperatorPrecedence.LogicalOrHigher && StringFunctions.NextNonWhitespaceChar(expression, position + 1) == '?')))
                    {
                        if (IsFollowedByOperator(expression, level, true, ref position))
                        {
                            if (position > expression.Length - 1)
                            {
                                endIndex = expression.Length - 1;
                                break;
                            }
                        }
                        else
                        {
                            endIndex = position;
                            break;
                        }
                    }
                }
                else if (ch == '"')
                {
                    // A string literal is jumped whole, with a following VB 'c' or 'C' suffix
                    // included. It continues the operand when '.', '(' or '[' follows directly,
                    // inside a conditional, or when a '?' follows at LogicalOrHigher. Otherwise
                    // only an absorbable operator continues it.
                    position += StringFunctions.GetLeadingLiteral(expression.Substring(position)).Length - 1;
                    bool continues = false;
                    if (position + 1 < expression.Length)
                    {
                        if (char.ToUpper(expression[position + 1]) == 'C')
                            position++;
                        if (position + 1 < expression.Length)
                        {
                            if (expression[position + 1] == '.')
                                continues = true;
                            else if (expression[position + 1] == '(')
                                continues = true;
                            else if (expression[position + 1] == '[')
                                continues = true;
                            else if (ternaryDepth > 0)
                                continues = true;
                            else if (level == OperatorPrecedence.LogicalOrHigher && StringFunctions.NextNonWhitespaceChar(expression, position + 1) == '?')
                                continues = true;
                            else
                                continues = IsFollowedByOperator(expression, level, true, ref position);
                        }
                    }

                    if (continues)
                    {
                        if (position > expression.Length - 1)
                        {
                            endIndex = expression.Length - 1;
                            break;
                        }
                    }
                    else
                    {
                        endIndex = position;
                        break;
                    }
                }
                else if (ch == '\'')
                {
                    // A character literal ends the operand at its closing quote, unless a '.'
                    // follows or the conditional rules above apply.
                    int closeQuote = StringFunctions.IndexOfCharLiteralEnd(expression, position);
                    if (closeQuote > -1)
                    {
                        position = closeQuote;
                        if (!(position + 1 < expression.Length && (expression[position + 1] == '.' || ternaryDepth > 0 || level == OperatorPrecedence.LogicalOrHigher && StringFunctions.NextNonWhitespaceChar(expression, position + 1) == '?')))
                        {
                            endIndex = position;
                            break;
                        }
                    }
                }
                else if (ch == '?' && level == OperatorPrecedence.LogicalOrHigher)
                {
                    // At LogicalOrHigher, a '?' opens a conditional whose parts are absorbed; the
                    // ':' that matches it lowers the count again.
                    ternaryDepth++;
                    position = expression.IndexOf('?', position);
                }
                else if (ch == ':' && ternaryDepth > 0)
                {
                    ternaryDepth--;
                    position = expression.IndexOf(':', position);
                }
                else
                {
                    // Any other character ends the operand just before it, dropping one space.
                    endIndex = position - 1;
                    if (expression[endIndex] == ' ')
                        endIndex--;
                    break;
                }
            }

            // afterGenericArguments lasts for one token only.
            if (!isGenericArguments)
                afterGenericArguments = false;

            if (position == expression.Length - 1)
            {
                endIndex = position;
                break;
            }

            ch = StringFunctions.NextNonWhitespaceChar(expression, position + 1);
            if (ch == '\0')
            {
                endIndex = position;
                break;
            }

            // A name or literal followed by whitespace and another identifier start ends the
            // operand. In "If x = a Then", the result from the '=' is " a", stopping before
            // "Then".
            if (afterIdentifier)
            {
                if (IdentifierHelper.IsIdentifierStart(ch))
                {
                    endIndex = position;
                    break;
                }
                afterIdentifier = false;
            }
        }

        // The result runs from just after index through endIndex inclusive.
        if (endIndex > -1)
            return expression.Substring(index + 1, endIndex - index);

        return "";
    }

    /// <summary>
    /// If the text after position, with whitespace skipped, starts with an operator from the list
    /// for level, moves position to that operator's last character and returns true. A listed
    /// operator is passed over when the text actually holds a compound assignment or a longer
    /// operator that begins with it, such as "+=" or "++" for "+", or "&lt;&lt;", "&lt;=" and
    /// "&lt;&gt;" for "&lt;". So at AdditiveOrHigher, "a + b" continues past the '+' but "a += b"
    /// does not. Level None always gives false.
    /// </summary>
    private static bool IsFollowedByOperator(string expression, OperatorPrecedence level, bool allowIntegerDivision, ref int position)
    {
        if (level == OperatorPrecedence.None)
            return false;

        if (position + 1 < expression.Length)
        {
            List<string> operators = GetOperators(level);
            if (operators != null)
            {
                string rest = expression.Substring(position + 1).TrimStart();
                foreach (string op in operators)
                {
                    if (StringFunctions.StartsWithWord(rest, op))
                    {
                        if (op == "!" && Extensions.StartsWithOrdinal(rest, "!="))
                            continue;
                        if (op == "*" && Extensions.StartsWithOrdinal(rest, "*="))
                            continue;
                        if (op == "/" && Extensions.StartsWithOrdinal(rest, "/="))
                            continue;
                        if (allowIntegerDivision && op == "\\" && Extensions.StartsWithOrdinal(rest, "\\="))
                            continue;
                        if (op == "%" && Extensions.StartsWithOrdinal(rest, "%="))
                            continue;
                        if (op == "+" && (Extensions.StartsWithOrdinal(rest, "++") || Extensions.StartsWithOrdinal(rest, "+=")))
                            continue;
                        if (op == "-" && (Extensions.StartsWithOrdinal(rest, "--") || Extensions.StartsWithOrdinal(rest, "-=")))
                            continue;
                        if (op == "<" && (Extensions.StartsWithOrdinal(rest, "<<") || Extensions.StartsWithOrdinal(rest, "<=")))
                            continue;
                        if (op == "<" && Extensions.StartsWithOrdinal(rest, "<>"))
                            continue;
                        if (op == ">" && (Extensions.StartsWithOrdinal(rest, ">>") || Extensions.StartsWithOrdinal(rest, ">=")))
                            continue;
                        if (op == "&" && (Extensions.StartsWithOrdinal(rest, "&=") || Extensions.StartsWithOrdinal(rest, "&&")))
                            continue;
                        if (op == "|" && (Extensions.StartsWithOrdinal(rest, "|=") || Extensions.StartsWithOrdinal(rest, "||")))
                            continue;
                        if (op == "^" && Extensions.StartsWithOrdinal(rest, "^="))
                            continue;
                        if (op == "=" && Extensions.StartsWithOrdinal(rest, "=="))
                            continue;

                        // The first occurrence of op after position is the one just matched, since
                        // only whitespace lies between.
                        int operatorIndex = Extensions.IndexOfOrdinal(expression, op, position + 1);
                        position = operatorIndex + op.Length - 1;
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The backward twin of IsFollowedByOperator. If the text before position, with trailing
    /// whitespace removed, ends with an operator from the list for level, position moves to that
    /// operator's first character and the result is true. The same longer-operator cases are passed
    /// over, and so is a '&gt;' that closes generic arguments, so "List&lt;int&gt;" is not read as
    /// a comparison. A position of 0 or less gives false.
    /// </summary>
    private static bool IsPrecededByOperator(string expression, OperatorPrecedence level, bool allowIntegerDivision, ref int position)
    {
        if (level == OperatorPrecedence.None)
            return false;

        if (position > 0)
        {
            List<string> operators = GetOperators(level);
            if (operators != null)
            {
                string before = expression.Substring(0, position).TrimEnd();
                foreach (string op in operators)
                {
                    if (StringFunctions.EndsWithWord(before, op))
                    {
                        if (op == "=")
                        {
                            if (Extensions.EndsWithOrdinal(before, "!=") || Extensions.EndsWithOrdinal(before, "+=") || Extensions.EndsWithOrdinal(before, "-=") || Extensions.EndsWithOrdinal(before, "*=") || Extensions.EndsWithOrdinal(before, "/=") || allowIntegerDivision && Extensions.EndsWithOrdinal(before, "\\=") || Extensions.EndsWithOrdinal(before, "&=") || Extensions.EndsWithOrdinal(before, "|=") || Extensions.EndsWithOrdinal(before, "^=") || Extensions.EndsWithOrdinal(before, "<=") || Extensions.EndsWithOrdinal(before, ">=") || Extensions.EndsWithOrdinal(before, "%="))
                                continue;
                        }
                        else if ((op == "+" && Extensions.EndsWithOrdinal(before, "++")) || (op == "-" && Extensions.EndsWithOrdinal(before, "--")) || (op == "<" && Extensions.EndsWithOrdinal(before, "<<")) || (op == ">" && Extensions.EndsWithOrdinal(before, ">>")) || (op == ">" && Extensions.EndsWithOrdinal(before, "<>")) || (op == ">" && BracketHelper.FindGenericOpen(before, before.Length - 1) > -1) || (op == "&" && Extensions.EndsWithOrdinal(before, "&&")) || (op == "|" && Extensions.EndsWithOrdinal(before, "||")))
                            continue;

                        // The last occurrence of op before position is the one just matched.
                        position = Extensions.LastIndexOfOrdinal(expression, op, position);
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// None, or any level without a list, gives null, which the two operator checks treat as having
    /// no absorbable operator.
    /// </summary>
    private static List<string> GetOperators(OperatorPrecedence level)
    {
        switch (level)
        {
            case OperatorPrecedence.UnaryOps: return UnaryOperators;
            case OperatorPrecedence.MultiplicativeOrHigher: return MultiplicativeOrHigherOperators;
            case OperatorPrecedence.AdditiveOrHigher: return AdditiveOrHigherOperators;
            case OperatorPrecedence.BitShiftsOrHigher: return BitShiftsOrHigherOperators;
            case OperatorPrecedence.RelationalOrHigher: return RelationalOrHigherOperators;
            case OperatorPrecedence.EqualityOrHigher: return EqualityOrHigherOperators;
            case OperatorPrecedence.BitwiseOrHigher: return BitwiseOrHigherOperators;
            case OperatorPrecedence.LogicalOrHigher: return LogicalOrHigherOperators;
            default: return null;
        }
    }

    /// <summary>
    /// True for text shaped like "Type name", "Type name = ..." or "Type name, ...", where Type is
    /// a qualified name, optionally followed by array brackets, with exactly one space before the
    /// name. return, throw, break and continue statements, and delete for a C++ target, are
    /// rejected. Leading "transient" and "final" are dropped, and the text is cut at the first '='
    /// outside parentheses. "int[] values = new int[3];" gives true; "x = 5;" gives false, since
    /// nothing follows the name "x".
    /// </summary>
    internal static bool IsDeclaration(string statement)
    {
        statement = statement.Trim().TrimEnd(';', ' ');

        if (StringFunctions.StartsWithWord(statement, Keywords.Return, false, false) || StringFunctions.StartsWithWord(statement, Keywords.Throw, false, false) || Extensions.StartsWithOrdinal(statement, Keywords.Break + " ") || Extensions.StartsWithOrdinal(statement, Keywords.Continue + " ") || (App.TargetLanguage == CodeLanguage.CPlusCode && StringFunctions.StartsWithWord(statement.TrimStart(), "delete", false, true)))
            return false;

        StaticVars.RemoveAngleBracketKeys(ref statement);

        // The word and the one character after it are removed, which assumes a single space.
        if (StringFunctions.IndexOfUnqualifiedWord(statement, "transient", 0, false, true, false) == 0)
            statement = statement.Substring("transient".Length + 1);

        if (StringFunctions.IndexOfUnqualifiedWord(statement, "final", 0, false, true, false) == 0)
            statement = statement.Substring("final".Length + 1);

        int equalsIndex = StringFunctions.IndexOfInCode(statement, '=', 0, false);
        if (equalsIndex > -1 && !BracketHelper.IsInsideBrackets(statement, equalsIndex, BracketType.Round))
            statement = statement.Substring(0, equalsIndex).TrimEnd();

        bool hasTrailingBrackets;
        string trailingBrackets;
        // Brackets after the name move onto the type, so "int a[]" is checked as "int[] a".
        if (Extensions.EndsWith(statement, ']'))
        {
            int bracketIndex = BracketHelper.FindMatchingOpenOfChain(statement, statement.Length - 1, BracketType.Square);
            hasTrailingBrackets = true;
            trailingBrackets = statement.Substring(bracketIndex).Trim();
            statement = statement.Substring(0, bracketIndex).TrimEnd();
        }
        else
        {
            hasTrailingBrackets = false;
            trailingBrackets = "";
        }

        int spaceIndex;
        string typeText;
        string firstWord = IdentifierHelper.GetLeadingQualifiedIdentifier(statement);

        if (firstWord.Length == 0)
            return false;
        else if (hasTrailingBrackets)
        {
            typeText = firstWord + trailingBrackets;
            StringFunctions.ReplaceWord(ref statement, firstWord, typeText, false, false, true);
            spaceIndex = StringFunctions.IndexOfInCode(statement, ' ', 0, false);
        }
        else if (StringFunctions.NextNonWhitespaceChar(statement, firstWord.Length) == '[')
        {
            int openIndex = statement.IndexOf('[');
            int closeIndex = BracketHelper.FindMatchingCloseOfChain(statement, openIndex, BracketType.Square);
            if (closeIndex > -1)
            {
                typeText = statement.Substring(0, closeIndex + 1);
                spaceIndex = StringFunctions.IndexOfInCode(statement, ' ', closeIndex, false);
            }
            else
                return false;
        }
        else
        {
            typeText = firstWord;
            spaceIndex = StringFunctions.IndexOfInCode(statement, ' ', 0, false);
        }

        // The first space in code must come right after the type text.
        if (spaceIndex != typeText.Length)
            return false;

        // With no second space, the text must be exactly "Type name" or start with "Type name,".
        // Otherwise it must start with "Type name =" or "Type name,", with or without a space
        // before the comma.
        int secondSpaceIndex = StringFunctions.IndexOfInCode(statement, ' ', spaceIndex + 1, false);
        if (secondSpaceIndex == -1)
        {
            string name = IdentifierHelper.GetLeadingIdentifier(statement.Substring(spaceIndex + 1));
            if (statement == typeText + " " + name)
                return true;
            else if (Extensions.StartsWithOrdinal(statement, typeText + " " + name + ","))
                return true;
            else
                return false;
        }
        else
        {
            string name = IdentifierHelper.GetLeadingIdentifier(statement.Substring(spaceIndex + 1));
            if (Extensions.StartsWithOrdinal(statement, typeText + " " + name + " ="))
                return true;
            else if (Extensions.StartsWithOrdinal(statement, typeText + " " + name + ",") || Extensions.StartsWithOrdinal(statement, typeText + " " + name + " ,"))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Recognizes a C or C++ style local declaration with pointers, references, handles, lambdas,
    /// decltype or member pointers. isRvalueReference is set for a declarator starting with
    /// "&amp;&amp;" and isMemberPointer for one containing "::*", both with a true result. "int* p
    /// = nullptr;" gets a space after the type, its declarator "p" is followed by '=', and the
    /// result is true. "Foo(1);" is a single expression and gives false.
    /// </summary>
    internal static bool IsLocalDeclaration(string statement, out bool isMemberPointer, out bool isRvalueReference)
    {
        isMemberPointer = false;
        isRvalueReference = false;
        statement = statement.Trim();

        // Without a trailing ';', only a lambda assigned with "=[" and ending in ')', ']' or
        // ")mutable", or containing ")->", is accepted here. Text ending in '+' or '"' skips this
        // test and goes on to the general checks.
        if (!Extensions.EndsWith(statement, ';'))
        {
            string compact = Extensions.RemoveWhiteSpace(statement);
            if (!Extensions.EndsWith(compact, '+') && !Extensions.EndsWith(compact, '"'))
            {
                if (StringFunctions.IndexOfInCode(compact, "=[", 0, false, true, false) > -1)
                {
                    if (Extensions.EndsWith(statement, ')') || Extensions.EndsWith(statement, ']') || Extensions.EndsWithOrdinal(compact, ")mutable") || Extensions.IndexOfOrdinal(compact, ")->") > -1)
                        return true;
                }
                return false;
            }
        }
        else
        {
            if (Extensions.StartsWithOrdinal(statement, Keywords.Return + " "))
                return false;
            else if (statement == Keywords.Return)
                return false;
        }

        if (Extensions.StartsWithOrdinal(statement, "goto ") || Extensions.StartsWithOrdinal(statement, Keywords.Throw + " ") || Extensions.StartsWithOrdinal(statement, Keywords.Else + " "))
            return false;
        if (StringFunctions.StartsWithWord(statement, Keywords.For, false, true))
            return false;
        if (StringFunctions.StartsWithWord(statement, "delete", false, true))
            return false;
        StaticVars.RemoveAngleBracketKeys(ref statement);
        if (Extensions.StartsWithOrdinal(statement.TrimStart(), "decltype("))
            return true;
        // A statement that is one whole expression from its start, such as a call, is not a
        // declaration.
        if (statement.TrimEnd(';') == GetNextExpression(statement, -1, OperatorPrecedence.None))
            return false;

        if (App.TargetLanguage != CodeLanguage.VBCode && Extensions.StartsWithOrdinal(statement.TrimStart(), Keywords.Static + " "))
            statement = statement.Substring(Keywords.Static.Length).TrimStart();

        // "const" followed by a single name and '=' counts as a declaration.
        if (StringFunctions.StartsWithWord(statement, Keywords.Const, false, true))
        {
            string typeName = IdentifierHelper.GetLeadingQualifiedIdentifier(statement.Substring(Keywords.Const.Length));
            if (Extensions.StartsWithOrdinal(Extensions.RemoveWhiteSpace(statement), Keywords.Const + typeName + "="))
                return true;
        }

        // Text starting with '*' or '&' gives false, as does text starting with void.
        if (Extensions.StartsWith(statement, '*') || Extensions.StartsWith(statement, '&'))
            return false;

        if (StringFunctions.StartsWithWord(statement, Keywords.Void, false, true))
            return false;

        StringFunctions.ReplaceUnqualifiedWord(ref statement, "volatile ", "", false, false, true);
        StringFunctions.ReplaceUnqualifiedWord(ref statement, "extern ", "", false, false, true);
        StringFunctions.ReplaceUnqualifiedWord(ref statement, "constexpr ", "", false, false, true);

        if (App.TargetLanguage == CodeLanguage.VBCode)
            StringFunctions.ReplaceUnqualifiedWord(ref statement, Keywords.Static + " ", "", false, false, true);

        int spaceIndex;
        string typeText;
        string firstWord = IdentifierHelper.GetLeadingQualifiedIdentifier(statement);
        if (firstWord == "decltype" && StringFunctions.NextNonWhitespaceChar(statement, firstWord.Length) == '(')
            return true;
        else if (StringFunctions.NextNonWhitespaceChar(statement, firstWord.Length) == '[' || Extensions.StartsWithOrdinal(Extensions.RemoveWhiteSpace(statement.Substring(firstWord.Length)), "^[") || Extensions.StartsWithOrdinal(Extensions.RemoveWhiteSpace(statement.Substring(firstWord.Length)), "*["))
        {
            // A type followed by brackets, or by "^[" or "*[", must have a name right after the
            // closing bracket.
            int openIndex = statement.IndexOf('[');
            int closeIndex = BracketHelper.FindMatchingCloseOfChain(statement, openIndex, BracketType.Square);
            if (closeIndex > -1)
            {
                char ch = StringFunctions.NextNonWhitespaceChar(statement, closeIndex + 1);
                if (!IdentifierHelper.IsIdentifierStart(ch))
                    return false;
                spaceIndex = StringFunctions.IndexOfInCode(statement, ' ', closeIndex, false);
                typeText = firstWord;
            }
            else
                return false;
        }
        else
        {
            if (firstWord.Length + 1 < statement.Length)
            {
                // A '^', '&' or '*' glued to the type is separated by a space, so "int* p" is read
                // as type "int" with declarator "* p".
                if (statement[firstWord.Length] == '^' || statement[firstWord.Length] == '&' || statement[firstWord.Length] == '*')
                    statement = statement.Insert(firstWord.Length, " ");
            }
            spaceIndex = StringFunctions.IndexOfInCode(statement, ' ', 0, false);
            typeText = firstWord;
            if (spaceIndex != typeText.Length)
                return false;
        }

        string declarator = statement.Substring(spaceIndex + 1).Trim();

        if (Extensions.StartsWithOrdinal(declarator, "&&"))
        {
            isRvalueReference = true;
            return true;
        }
        else if (Extensions.IndexOfOrdinal(declarator, "::*") > -1)
        {
            isMemberPointer = true;
            return true;
        }

        // Pointer, reference and handle marks are stripped before the name is read. The character
        // after the name must be '=', ',', '(' or '[', or else ';' for non-VB targets or the end
        // of the text for VB.
        declarator = declarator.TrimStart('*', '&', '^', '%', ' ');
        string name = IdentifierHelper.GetLeadingIdentifier(declarator);

        if (name.Length == 0)
            return false;

        char afterName = StringFunctions.NextNonWhitespaceChar(declarator, name.Length);
        if (afterName == '=' || (App.TargetLanguage != CodeLanguage.VBCode && afterName == ';') || (App.TargetLanguage == CodeLanguage.VBCode && afterName == '\0') || afterName == ',' || afterName == '(' || afterName == '[')
            return true;

        return false;
    }

    /// <summary>
    /// Like IsDeclaration, but it does not cut the text at '=' first, and it also accepts a
    /// parenthesized type such as "(T) name" or "(T) name = ...", setting
    /// isParenthesizedDeclarator. goto, throw, return and yield, and delete for a C++ target, are
    /// rejected, and a leading "const " is dropped. "int x=1;" becomes "int x =1;" and gives true.
    /// </summary>
    internal static bool IsSimpleDeclaration(string statement, out bool isParenthesizedDeclarator)
    {
        isParenthesizedDeclarator = false;
        statement = statement.Trim();
        if (StringFunctions.StartsWithWord(statement, "goto", false, true) || StringFunctions.StartsWithWord(statement, Keywords.Throw, false, true) || StringFunctions.StartsWithWord(statement, Keywords.Return, false, false) || StringFunctions.StartsWithWord(statement, "yield", false, true) || (App.TargetLanguage == CodeLanguage.CPlusCode && StringFunctions.StartsWithWord(statement, "delete", false, true)))
            return false;
        StaticVars.RemoveAngleBracketKeys(ref statement);
        if (StringFunctions.IndexOfUnqualifiedWord(statement, Keywords.Const, 0, false, true, false) == 0)
            statement = statement.Substring(Keywords.Const.Length + 1);

        if (Extensions.StartsWith(statement, '('))
        {
            int openIndex = statement.IndexOf('(');
            int closeIndex = BracketHelper.FindMatchingClose(statement, openIndex, BracketType.Round);
            if (closeIndex > -1 && closeIndex + 1 < statement.Length)
            {
                // A '=' straight after the parenthesized part makes that part an assignment
                // target, not a declaration.
                if (StringFunctions.NextNonWhitespaceChar(statement, closeIndex + 1) == '=')
                    return false;
                string name = IdentifierHelper.GetLeadingQualifiedIdentifier(statement.Substring(closeIndex + 1));
                if (name.Length > 0)
                {
                    int nameIndex = Extensions.IndexOfOrdinal(statement, name, closeIndex + 1);
                    int afterName = nameIndex + name.Length;
                    // The name must be followed by '=' or by exactly one final character, such as
                    // ';'.
                    if (afterName + 1 == statement.Length || StringFunctions.NextNonWhitespaceChar(statement, afterName) == '=')
                    {
                        isParenthesizedDeclarator = true;
                        return true;
                    }
                }
                return false;
            }
        }

        int spaceIndex;
        string typeText;
        string firstWord = IdentifierHelper.GetLeadingQualifiedIdentifier(statement);
        if (StringFunctions.NextNonWhitespaceChar(statement, firstWord.Length) == '[')
        {
            int openIndex = statement.IndexOf('[');
            int closeIndex = BracketHelper.FindMatchingCloseOfChain(statement, openIndex, BracketType.Square);
            if (closeIndex > -1)
            {
                typeText = statement.Substring(0, closeIndex + 1);
                spaceIndex = StringFunctions.IndexOfInCode(statement, ' ', closeIndex, false);
            }
            else
                return false;
        }
        else
        {
            typeText = firstWord;
            spaceIndex = StringFunctions.IndexOfInCode(statement, ' ', 0, false);
        }

        if (spaceIndex != typeText.Length)
            return false;

        int equalsIndex = StringFunctions.IndexOfInCode(statement, '=', spaceIndex, false);
        // A space is inserted before a '=' that lacks one, so the checks below can match "Type
        // name =".
        if (equalsIndex > -1 && statement[equalsIndex - 1] != ' ')
            statement = statement.Insert(equalsIndex, " ");

        int secondSpaceIndex = StringFunctions.IndexOfInCode(statement, ' ', spaceIndex + 1, false);
        if (secondSpaceIndex == -1)
        {
            string name = IdentifierHelper.GetLeadingIdentifier(statement.Substring(spaceIndex + 1));
            if (statement.TrimEnd(';') == typeText + " " + name)
                return true;
            else if (Extensions.StartsWithOrdinal(statement, typeText + " " + name + ","))
                return true;
            else
                return false;
        }
        else
        {
            string name = IdentifierHelper.GetLeadingIdentifier(statement.Substring(spaceIndex + 1));
            if (Extensions.StartsWithOrdinal(statement, typeText + " " + name + " ="))
                return true;
            else if (Extensions.StartsWithOrdinal(statement, typeText + " " + name + ",") || Extensions.StartsWithOrdinal(statement, typeText + " " + name + " ,"))
                return true;
        }

        return false;
    }

    /// <summary>
    /// True when the statement ends in a call whose method name starts with "Set" or "set" or is
    /// one of the listed names. The prefix test is on the text only, so any method name beginning
    /// with those letters counts. A statement not ending in ')' gives false.
    /// </summary>
    internal static bool IsMutatingCall(string statement)
    {
        if (Extensions.EndsWith(statement, ')'))
        {
            int openIndex = BracketHelper.FindMatchingOpen(statement, statement.Length - 1, BracketType.Round);
            if (openIndex > -1)
            {
                string methodName = IdentifierHelper.GetTrailingIdentifier(statement.Substring(0, openIndex).TrimEnd());
                if (methodName.Length == 0)
                    return false;
                if (Extensions.StartsWithOrdinal(methodName, "Set") || Extensions.StartsWithOrdinal(methodName, "set"))
                    return true;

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
                    case "Process":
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
    /// True only when the first '(' closes at the last character: "(a + b)" gives true, while "(a)
    /// + (b)" gives false, since the first '(' closes at index 2. DebuggerStepThrough makes the
    /// debugger step over these small helpers.
    /// </summary>
    [DebuggerStepThrough]
    internal static bool IsEncapsulatedByParentheses(string expression)
    {
        if (expression.Length > 1 && expression[0] == '(' && BracketHelper.FindMatchingClose(expression, 0, BracketType.Round) == expression.Length - 1)
            return true;

        return false;
    }

    /// <summary>
    /// Removes one layer only, so "((x))" becomes "(x)". Other text is returned unchanged.
    /// </summary>
    [DebuggerStepThrough]
    internal static string StripOuterParentheses(string expression)
    {
        if (IsEncapsulatedByParentheses(expression))
            return expression.Substring(1, expression.Length - 2);

        return expression;
    }

    /// <summary>
    /// False for simple operands: a valid identifier, a typed number, a string or character
    /// literal, a fully parenthesized expression, or a call or index on a plain identifier such as
    /// "f(x)" or "a[1]". Everything else gives true, for example "a + b".
    /// </summary>
    internal static bool IsArrayDeclarationWithoutPointerInitialization(string expression)
    {
        if (IdentifierHelper.IsValidIdentifier(expression) || NumberUtilities.IsTypedNumber(expression) || StringFunctions.IsCharStringLiteral(expression) || StringFunctions.IsCharLiteral(expression))
            return false;

        if (IsEncapsulatedByParentheses(expression.Trim()))
            return false;

        if (Extensions.EndsWith(expression, ')'))
        {
            int openIndex = BracketHelper.FindMatchingOpenOfChain(expression, expression.Length - 1, BracketType.Round);
            if (openIndex > -1)
            {
                string before = expression.Substring(0, openIndex).TrimEnd();
                if (IdentifierHelper.IsValidIdentifier(before))
                    return false;
            }
        }
        else if (Extensions.EndsWith(expression, ']'))
        {
            int openIndex = BracketHelper.FindMatchingOpenOfChain(expression, expression.Length - 1, BracketType.Square);
            if (openIndex > -1)
            {
                string before = expression.Substring(0, openIndex).TrimEnd();
                if (IdentifierHelper.IsValidIdentifier(before))
                    return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Plain character replacement of every '[' and ']', including those inside string literals;
    /// ParenthesesToBrackets below does the reverse.
    /// </summary>
    internal static string BracketsToParentheses(string text)
    {
        if (text.Length > 0)
            return text.Replace('[', '(').Replace(']', ')');
        return text;
    }

    internal static string ParenthesesToBrackets(string text)
    {
        if (text.Length > 0)
            return text.Replace('(', '[').Replace(')', ']');
        return text;
    }

    /// <summary>
    /// Comments out a line that starts with ".." after its indentation, or one made only of dots
    /// and spaces, keeping the indentation: "  ..." becomes "  //...". Returns true when the line
    /// was changed.
    /// </summary>
    internal static bool CommentOutIfNotCode(ref string line)
    {
        if (line.Length > 0)
        {
            if (Extensions.StartsWithOrdinal(line.TrimStart(), "..") || !StringFunctions.ContainsCharNotIn(line.Trim(), ". "))
            {
                line = StringFunctions.GetLeadingWhitespace(line) + "//" + line.TrimStart();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Writes "else" and "{" lines to output at indent and shifts the lines from startIndex through
    /// the end found by CSharpMethods.FindEndIf one Indent deeper. It then inserts after them a
    /// line made of indent, the comment marker and TempClosingBrace. Nothing is written or changed
    /// when no end is found.
    /// </summary>
    internal static void WrapInElseBlock(StringBuilder output, List<string> lines, int startIndex, string indent)
    {
        int blockEnd = CSharpMethods.FindEndIf(lines, startIndex);
        if (blockEnd == -1)
            return;

        output.Append(StringFunctions.NewLine + indent + Keywords.Else);
        output.Append(StringFunctions.NewLine + indent + "{");

        for (int i = startIndex; i <= blockEnd; i++)
            lines[i] = SharedHelpers.Indent + lines[i];

        lines.Insert(blockEnd + 1, indent + CommonConverter.CS_COMMENT + TempClosingBrace);
    }

    /// <summary>
    /// Turns the else-if line at lineIndex into an else line followed by a nested if. "else" is
    /// removed from the line, a new else line is inserted before it, and the if and its body move
    /// one Indent deeper, with an EndIf keyword line after them.
    /// </summary>
    private static void SplitElseIf(List<string> lines, int lineIndex, string indent)
    {
        int blockEnd = CSharpMethods.FindEndIf(lines, lineIndex);
        if (blockEnd == -1)
            return;

        lines[lineIndex] = indent + lines[lineIndex].TrimStart().Substring(Keywords.Else.Length).TrimStart();
        lines.Insert(lineIndex, indent + Keywords.Else);

        // blockEnd was found before the else line was inserted, which shifted every later line
        // down by one.
        blockEnd++;

        for (int i = lineIndex + 1; i <= blockEnd; i++)
            lines[i] = SharedHelpers.Indent + lines[i];

        lines.Insert(blockEnd + 1, indent + Keywords.EndIf);
    }

    /// <summary>
    /// Classifies a line by its first word: if, else if, for, while, a "}" followed directly by
    /// while (the tail of a do loop, tested with whitespace removed), or switch. Other lines give
    /// NoBlock when allowNoBlock is set, and OtherBlock otherwise.
    /// </summary>
    internal static ControlBlock GetBlockType(string line, bool allowNoBlock)
    {
        string trimmed = line.TrimStart();

        if (StringFunctions.StartsWithWord(trimmed, Keywords.If, false, true))
            return ControlBlock.IfBlock;
        else if (StringFunctions.StartsWithWord(trimmed, Keywords.CSharpElseIf, false, true))
            return ControlBlock.ElseIfBlock;
        else if (StringFunctions.StartsWithWord(trimmed, Keywords.For, false, true))
            return ControlBlock.ForBlock;
        else if (StringFunctions.StartsWithWord(trimmed, Keywords.While, false, true))
            return ControlBlock.WhileBlock;
        else if (StringFunctions.StartsWithWord(Extensions.RemoveWhiteSpace(trimmed), "}" + Keywords.While, false, true))
            return ControlBlock.DoWhileBlock;
        else if (StringFunctions.StartsWithWord(trimmed, Keywords.Switch, false, true))
            return ControlBlock.SwitchBlock;
        else if (allowNoBlock)
            return ControlBlock.NoBlock;

        return ControlBlock.OtherBlock;
    }

    /// <summary>
    /// Appends body to output on a new line at the line's indentation, one Indent deeper for
    /// else-if and do-while blocks. For an else-if with lines given, a pending closing brace is
    /// written first, the rest of the chain is wrapped in an else block, "else" is cut from line so
    /// the if moves one Indent in, and wrappedInElse is set. For while and for blocks with an
    /// extraLine, that line is inserted one Indent deeper at the index that
    /// CSharpMethods.FindEndWhileLoop or FindNext returns.
    /// </summary>
    internal static void AppendBlockBody(ref string line, ControlBlock blockType, StringBuilder output, string body, List<string> lines, int lineIndex, ref bool pendingOutput, ref bool wrappedInElse, string extraLine = "")
    {
        string indent = StringFunctions.GetLeadingWhitespace(line);

        if (blockType == ControlBlock.ElseIfBlock && lines != null)
        {
            // The closing brace must reach output before WrapInElseBlock writes "else" and "{".
            if (pendingOutput)
            {
                pendingOutput = false;
                LineConversion.AppendClosingBrace(line, output);
            }

            WrapInElseBlock(output, lines, lineIndex, indent);

            line = indent + SharedHelpers.Indent + line.TrimStart().Substring(Keywords.Else.Length).TrimStart();

            wrappedInElse = true;
        }
        else if (blockType == ControlBlock.WhileBlock && extraLine.Length > 0 && lines != null)
        {
            int insertIndex = CSharpMethods.FindEndWhileLoop(lines, lineIndex);
            if (insertIndex > -1)
                lines.Insert(insertIndex, indent + SharedHelpers.Indent + extraLine);
        }
        else if (blockType == ControlBlock.ForBlock && extraLine.Length > 0 && lines != null)
        {
            int insertIndex = CSharpMethods.FindNext(lines, lineIndex);
            if (insertIndex > -1)
                lines.Insert(insertIndex, indent + SharedHelpers.Indent + extraLine);
        }

        output.Append(StringFunctions.NewLine + indent + ((blockType == ControlBlock.ElseIfBlock || blockType == ControlBlock.DoWhileBlock) ? SharedHelpers.Indent : "") + body);
    }

    /// <summary>
    /// Inserts newLine right after line, one Indent deeper under if, else-if, while and for
    /// headers. A return line becomes a Keywords.Var temp declaration holding the value, followed
    /// by newLine and then a return of the temp (with ';' unless the source is VB), so newLine runs
    /// after the value is computed but before returning; usedTempVariable is then set. While and
    /// for loops also get newLine after the loop end, one Indent shallower. If blocks also get it
    /// at the start of their else branch, and one is added when missing if handleElse is set.
    /// </summary>
    internal static void InsertAfterBlock(ref string line, ControlBlock blockType, List<string> lines, int lineIndex, string newLine, ref bool usedTempVariable, bool handleElse = true)
    {
        string trimmed = line.TrimStart();

        bool isReturn = blockType == ControlBlock.OtherBlock && StringFunctions.StartsWithWord(trimmed, Keywords.Return, false, true);

        string indent = StringFunctions.GetLeadingWhitespace(line);
        newLine = indent + (blockType == ControlBlock.IfBlock || blockType == ControlBlock.ElseIfBlock || blockType == ControlBlock.WhileBlock || blockType == ControlBlock.ForBlock ? SharedHelpers.Indent : "") + newLine;

        int insertIndex = lineIndex + 1;

        lines.Insert(insertIndex, newLine);

        if (isReturn)
        {
            string tempName = SharedHelpers.NextTempVarName;
            line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Var + " " + tempName + " = " + trimmed.Substring(Keywords.Return.Length).TrimStart();
            string returnLine = indent + Keywords.Return + " " + tempName;
            if (App.SourceLanguage != CodeLanguage.VBCode)
                returnLine += ";";
            insertIndex++;
            lines.Insert(insertIndex, returnLine);
            usedTempVariable = true;
        }
        else if (blockType == ControlBlock.WhileBlock)
        {
            // The loop end is found after the first insertion, so the search covers the line just
            // added.
            int blockEnd = CSharpMethods.FindEndWhileLoop(lines, lineIndex);
            if (blockEnd > -1)
            {
                StringFunctions.RemoveLeadingBlank(ref newLine, SharedHelpers.Indent.Length);
                lines.Insert(blockEnd + 1, newLine);
                return;
            }
        }
        else if (blockType == ControlBlock.ForBlock)
        {
            int blockEnd = CSharpMethods.FindNext(lines, lineIndex);
            if (blockEnd > -1)
            {
                StringFunctions.RemoveLeadingBlank(ref newLine, SharedHelpers.Indent.Length);
                lines.Insert(blockEnd + 1, newLine);
                return;
            }
        }
        else if (blockType == ControlBlock.IfBlock || blockType == ControlBlock.ElseIfBlock)
        {
            int blockEnd = CSharpMethods.FindEndIf(lines, lineIndex);
            if (blockEnd > -1)
            {
                bool inserted = false;
                // Nested if blocks are skipped whole, so only this block's else or else-if is
                // found. Every insertion is followed by a break, so blockEnd is not used after the
                // list has grown.
                for (int i = lineIndex + 1; i < blockEnd; i++)
                {
                    string current = lines[i].Trim();
                    string comment;
                    SplitTrailingComment(ref current, out comment);

                    if (StringFunctions.StartsWithWord(current, Keywords.If))
                    {
                        int nestedEnd = CSharpMethods.FindEndIf(lines, i);
                        if (nestedEnd <= -1)
                            break;
                        i = nestedEnd;
                        continue;
                    }
                    else if (handleElse && StringFunctions.StartsWithWord(current, Keywords.CSharpElseIf))
                    {
                        // SplitElseIf leaves "else" at index i, so inserting at i + 1 puts newLine
                        // first in the else branch, ahead of the nested if.
                        SplitElseIf(lines, i, StringFunctions.GetLeadingWhitespace(lines[i]));
                        lines.Insert(i + 1, newLine);
                        inserted = true;
                        break;
                    }
                    else if (handleElse && StringFunctions.EqualsIgnoreCase(current, Keywords.Else))
                    {
                        lines.Insert(i + 1, newLine);
                        inserted = true;
                        break;
                    }
                }

                if (handleElse && !inserted)
                {
                    // Without an else branch, one holding newLine is added just before the block
                    // end.
                    lines.Insert(blockEnd, indent + Keywords.Else);
                    lines.Insert(blockEnd + 1, newLine);
                }
            }
        }
    }

    /// <summary>
    /// Joins a stack of names from bottom to top with dots. Stack.CopyTo writes the top item first,
    /// so the array is read from its end: pushing "A" and then "B" gives "A.B". Empty names are
    /// skipped, and a null or empty stack gives "".
    /// </summary>
    internal static string JoinNamespaceStack(Stack<string> names)
    {
        if (names != null && names.Count > 0)
        {
            string[] items = new string[names.Count];
            names.CopyTo(items, 0);
            string result = "";
            for (int i = items.Length - 1; i > -1; i--)
            {
                if (result.Length == 0)
                    result = items[i];
                else if (items[i].Length > 0)
                    result = result + "." + items[i];
            }
            return result;
        }

        return "";
    }

    /// <summary>
    /// Returns the text before the last '.' that is not inside parentheses or square brackets,
    /// trimmed at the start: "a.b(c.d).e" gives "a.b(c.d)". Text without such a dot, or with it at
    /// index 0, gives "".
    /// </summary>
    internal static string GetQualifier(string expression)
    {
        int dotIndex = expression.Length;
        do
        {
            dotIndex = expression.LastIndexOf('.', dotIndex - 1);
            if (dotIndex == -1)
                return "";
        } while (BracketHelper.IsInsideBrackets(expression, dotIndex, BracketType.Round) || BracketHelper.IsInsideBrackets(expression, dotIndex, BracketType.Square));

        if (dotIndex > 0)
            return expression.Substring(0, dotIndex).TrimStart();
        return "";
    }

    /// <summary>
    /// Returns the operand of a postfix "++" or "--". operatorIndex - 1 is passed as the end, so
    /// operatorIndex must point at the operator's second character: for "i++;" that is 2, and the
    /// operand is "i". No level is derived for a '+' followed by '+', so GetLastExpression may
    /// already have stripped a leading cast.
    /// </summary>
    internal static string GetIncrementOperand(string line, int operatorIndex)
    {
        string operand = GetLastExpression(line, operatorIndex - 1, OperatorPrecedence.None).Trim();

        // A leading parenthesized group is kept when it is the whole operand or is followed by
        // '.'. Otherwise it is read as a cast and dropped: "(int)x" gives "x".
        if (Extensions.StartsWith(operand, '('))
        {
            int closeIndex = BracketHelper.FindMatchingClose(operand, 0, BracketType.Round);
            if (closeIndex == operand.Length - 1)
                return operand;
            if (operand[closeIndex + 1] == '.')
                return operand;
            return operand.Substring(closeIndex + 1).TrimStart();
        }

        // A leading "new " is removed, so only the created expression remains.
        if (Extensions.StartsWithOrdinal(operand, Keywords.NewKeyword + " "))
            operand = operand.Substring(Keywords.NewKeyword.Length + 1);

        return operand;
    }

    /// <summary>
    /// Single-character operator test. It differs from OperatorChars by including '%' and leaving
    /// out '?' and the backslash.
    /// </summary>
    internal static bool IsOperatorChar(char ch)
    {
        switch (ch)
        {
            case '!':
            case '%':
            case '&':
            case '*':
            case '+':
            case '-':
            case '/':
            case '<':
            case '=':
            case '>':
            case '^':
            case '|':
            case '~':
                return true;

            default:
                return false;
        }
    }

    /// <summary>
    /// Splits the type of a value into name, generic part and array part, using the type text and
    /// any indexing at the end of expression. If _g1536 is set, Text and GenericText are used as
    /// they are. With GenericText, the base type text is split with the VB or C-style splitter,
    /// after one level is peeled off per extra index group. Otherwise, when useIndexerTypes is set
    /// and the type has an indexer, the indexer's type is used. When none of this applies, the
    /// result is false with empty parts.
    /// </summary>
    internal static bool GetDataTypeParts(VariableTypeInfo dataType, string expression, bool useIndexerTypes, out string typeName, out string genericPart, out string arrayPart)
    {
        if (dataType._g1536)
        {
            typeName = dataType.Text;
            genericPart = dataType.GenericText;
            arrayPart = "";
            return true;
        }

        if (dataType.GenericText.Length > 0)
        {
            string typeText = StaticVars.GetBaseTypeNameFromKey(dataType.GenericText);
            if (typeText.Length > 0)
            {
                try
                {
                    // Counts consecutive index groups at the end of expression: "a[0][1]" contains
                    // one "][" and gives 2, while "a[0, 1]" gives 1.
                    int indexCount = 1;
                    if (Extensions.EndsWith(expression, ']'))
                    {
                        int bracketIndex = BracketHelper.FindMatchingOpenOfChain(expression, expression.Length - 1, BracketType.Square);
                        if (bracketIndex > -1)
                        {
                            string indexers = expression.Substring(bracketIndex);
                            indexCount = 1 + StringFunctions.CountOccurrences(indexers, "][", false);
                        }
                    }

                    if (indexCount == 1)
                    {
                        if (App.TargetLanguage == CodeLanguage.VBCode)
                            SplitVbTypeName(typeText, out typeName, out genericPart, out arrayPart);
                        else
                            SplitTypeName(typeText, out typeName, out genericPart, out arrayPart);
                    }
                    else
                    {
                        typeName = "";
                        genericPart = "";
                        arrayPart = "";

                        string currentType = typeText;
                        // Each pass before the last moves one level in: an array part is dropped,
                        // keeping name and generic part, or else the generic part's base type is
                        // taken. For "int[][]" with two index groups, the first pass gives "int"
                        // with "[][]", and the second leaves "int" with no array part. A type with
                        // neither part ends the loop early.
                        for (int i = 1; i <= indexCount; i++)
                        {
                            if (App.TargetLanguage == CodeLanguage.VBCode)
                                SplitVbTypeName(currentType, out typeName, out genericPart, out arrayPart);
                            else
                                SplitTypeName(currentType, out typeName, out genericPart, out arrayPart);

                            if (i < indexCount)
                            {
                                if (arrayPart.Length > 0)
                                    currentType = typeName + genericPart;
                                else
                                {
                                    if (genericPart.Length <= 0)
                                        break;
                                    currentType = StaticVars.GetBaseTypeNameFromKey(genericPart);
                                }
                            }
                        }
                    }
                    return true;
                }
                catch
                {
                    // Any exception from the splitting falls back to the whole base type text as
                    // the name, still with a true result.
                    typeName = typeText;
                    genericPart = "";
                    arrayPart = "";
                    return true;
                }
            }
        }
        else if (useIndexerTypes && dataType.HasIndexer)
        {
            string arguments;
            // Indexer arguments come from a trailing "[...]" or "(...)". When an
            // IndexerTypeRetriever is set, it decides the type; otherwise the first indexer record
            // whose MinArguments equals the number of top-level arguments supplies the return
            // type.
            if (expression[expression.Length - 1] == ']')
            {
                int openIndex = BracketHelper.FindMatchingOpen(expression, expression.Length - 1, BracketType.Square);
                arguments = BracketHelper.GetBracketContents(expression, openIndex, BracketType.Square).Trim();
            }
            else if (expression[expression.Length - 1] == ')')
            {
                int openIndex = BracketHelper.FindMatchingOpen(expression, expression.Length - 1, BracketType.Round);
                arguments = BracketHelper.GetBracketContents(expression, openIndex, BracketType.Round).Trim();
            }
            else
                arguments = "";

            if (arguments.Length > 0)
            {
                if (dataType.IndexerTypeRetriever != null)
                {
                    typeName = dataType.IndexerTypeRetriever.Text;
                    genericPart = dataType.IndexerTypeRetriever.GenericText;
                    arrayPart = "";
                    return true;
                }
                else
                {
                    string[] ranges = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
                    if (dataType.Indexers != null)
                    {
                        foreach (IndexerRecord indexer in dataType.Indexers)
                        {
                            if (indexer.MinArguments == ranges.Length)
                            {
                                typeName = indexer.ReturnType;
                                genericPart = "";
                                arrayPart = "";
                                return true;
                            }
                        }
                    }
                }
            }
        }

        typeName = "";
        genericPart = "";
        arrayPart = "";
        return false;
    }
    /// <summary>
    /// The logical operators of a preprocessor condition (#if, #elif, #define): a directive holds
    /// only symbols, so And/AndAlso become &amp;&amp;, Or/OrElse ||, Xor ^ and Not !.
    /// </summary>
    internal static void ConvertLogicalOperators(ref string line)
    {
        StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.AndAlso, "&&", true);
        StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.OrElse, "||", true);
        StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.And, "&&", true);
        StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.Or, "||", true);
        StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.Xor, "^", true);
        StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.Not, "!", true);
    }

    /// <summary>
    /// The comparisons of a preprocessor condition: "&lt;&gt;" becomes "!=" and a lone "=" becomes "==".
    /// </summary>
    internal static void ConvertComparisonOperators(ref string line)
    {
        // "<>" is replaced first, so the loop below sees '!' before that '=' and leaves it alone.
        line = line.Replace("<>", "!=");
        // A '=' with '!', '<', '>' or '=' before it, or '=' after it, already belongs to a
        // two-character operator; any other '=' gets a second one, so "X = 1" becomes "X == 1".
        // The index then steps over the inserted character, and the search continues after the
        // pair.
        for (int i = line.IndexOf('='); i > -1; i = line.IndexOf('=', i + 1))
        {
            char before = i > 0 ? line[i - 1] : ' ';
            char after = i + 1 < line.Length ? line[i + 1] : ' ';
            if (before == '!' || before == '<' || before == '>' || before == '=' || after == '=')
                continue;
            line = line.Insert(i, "=");
            i++;
        }
    }

    /// <summary>
    /// True and False in a preprocessor condition become the C# literals.
    /// </summary>
    internal static void ConvertBooleanLiterals(ref string line)
    {
        StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.True, "true", true);
        StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.False, "false", true);
    }

    /// <summary>
    /// Drops the value of a constant directive: "#undef DEBUG = Nothing" becomes "#undef DEBUG".
    /// </summary>
    internal static void RemoveConstantValue(ref string line)
    {
        // Everything from the first '=' in code onward is dropped and trailing spaces are trimmed.
        // A line without '=' is unchanged.
        int equalsPos = StringFunctions.IndexOfInCode(line, '=', 0);
        if (equalsPos > -1)
            line = line.Substring(0, equalsPos).TrimEnd();
    }
    /// <summary>
    /// Removes the parenthesis at openIndex and its matching close, keeping what they enclose:
    /// "(Foo)" becomes "Foo".
    /// </summary>
    internal static void RemoveParenthesesAt(ref string line, int openIndex)
    {
        // The closing parenthesis is removed first, so openIndex still points at the opening one;
        // removing the '(' first would shift the ')' one place left. An unmatched '(' leaves the
        // line unchanged.
        int closeIndex = BracketHelper.FindMatchingClose(line, openIndex, BracketType.Round);
        if (closeIndex > -1)
            line = line.Remove(closeIndex, 1).Remove(openIndex, 1);
    }
}
