/// <summary>
/// Locates matching brackets in a line of source text by counting nesting depth, in most searches
/// skipping string literals so that brackets inside quotes don't count. The private
/// FindMatchingClose is the core forward scanner, and the public close finders, chain walkers,
/// group counters and IsInsideBrackets build on it. FindMatchingOpen walks backward through
/// StringFunctions.LastIndexOfInCode instead. Chains are runs of adjacent groups such as a[1][2].
/// Index lookups that find no match return -1 rather than a position, and FindGenericClose and
/// FindGenericOpen accept an angle pair only when IsGenericArgumentList approves its contents.
/// </summary>
internal static class BracketHelper
{
    /// <summary>
    /// Returns the text strictly between the bracket at openIndex and its match, or an empty string
    /// when no match is found. Angle brackets go straight to the private character-based scanner
    /// because the BracketType overload of FindMatchingClose has no Angle case. Example: text
    /// "f(a,b)" with openIndex 1 and Round finds the close at 5 and returns Substring(2, 3), which
    /// is "a,b".
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static string GetBracketContents(string text, int openIndex, BracketType bracketType)
    {
        int closeIndex;
        if (BracketType.Angle.Equals(bracketType))
        {
            closeIndex = FindMatchingClose(text, openIndex, '<', '>');
        }
        else
        {
            closeIndex = FindMatchingClose(text, openIndex, bracketType);
        }
        if (closeIndex > -1)
            return text.Substring(openIndex + 1, closeIndex - openIndex - 1);
        return "";
    }
    /// <summary>
    /// Same extraction when the caller already knows the close position. A negative closeIndex
    /// yields an empty string, and any other closeIndex must be greater than openIndex or Substring
    /// gets a negative length and throws.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static string GetBracketContents(string text, int openIndex, int closeIndex)
    {
        if (closeIndex > -1)
            return text.Substring(openIndex + 1, closeIndex - openIndex - 1);
        return "";
    }
    /// <summary>
    /// Walks backward from just before index to find the innermost unclosed opener of the given
    /// kind that contains index. Each closer passed raises closeCount, and an opener returns only
    /// when the counts are equal, meaning every closer passed so far is already paired; otherwise
    /// the opener pairs one of them. Quotes are not skipped here. Example: "f(a(b)c" with index 6
    /// passes ')' at 5, pairs '(' at 3 and returns 1.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static int FindEnclosingOpenBracket(string text, int index, BracketType bracketType)
    {
        // No character lies before index 0, so there is nothing to search.
        if (index < 1)
            return -1;

        int openCount = 0;
        int closeCount = 0;


        if (BracketType.Round.Equals(bracketType))
        {
            for (int position = index - 1; position >= 0; position--)
            {
                if (text[position] == '(')
                {
                    if (openCount == closeCount)
                        return position;
                    openCount += 1;
                }
                else if (text[position] == ')')
                {
                    closeCount += 1;
                }
            }
        }
        else if (BracketType.Curly.Equals(bracketType))
        {
            for (int position = index - 1; position >= 0; position--)
            {
                if (text[position] == '{')
                {
                    if (openCount == closeCount)
                        return position;
                    openCount += 1;
                }
                else if (text[position] == '}')
                {
                    closeCount += 1;
                }
            }
        }
        else if (BracketType.Square.Equals(bracketType))
        {
            for (int position = index - 1; position >= 0; position--)
            {
                if (text[position] == '[')
                {
                    if (openCount == closeCount)
                        return position;
                    openCount += 1;
                }
                else if (text[position] == ']')
                {
                    closeCount += 1;
                }
            }
        }
        else if (BracketType.Angle.Equals(bracketType))
        {
            for (int position = index - 1; position >= 0; position--)
            {
                if (text[position] == '<')
                {
                    if (openCount == closeCount)
                        return position;
                    openCount += 1;
                }
                else if (text[position] == '>')
                {
                    closeCount += 1;
                }
            }
        }
        return -1;
    }
    /// <summary>
    /// Scans forward from index + 1 for the ')' that balances the bracket at index, without
    /// checking that index holds '('. String and char literals are jumped over whole, and a literal
    /// with no end makes the result -1.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static int FindClosingParenthesis(string text, int index)
    {
        // Index -1 or the last character leaves nothing to scan after it.
        if (index == -1 || index == text.Length - 1)
            return -1;

        int openCount = 0;
        int closeCount = 0;
        for (int position = index + 1; position < text.Length; position++)
        {
            if (text[position] == '\"')
            {
                // Jumps to the end of the string literal, so the loop's increment resumes just
                // past it. An unclosed literal holds the rest of the text, so no closer is found.
                if ((position = StringFunctions.IndexOfClosingQuote(text, position)) == -1)
                    return -1;
            }
            else if (text[position] == '\'')
            {
                if ((position = StringFunctions.IndexOfCharLiteralEnd(text, position)) == -1)
                    return -1;
            }
            else if (text[position] == ')')
            {
                // Equal counts mean every '(' met after index has been closed, so this ')' closes
                // the one at index.
                if (closeCount == openCount)
                    return position;
                closeCount += 1;
            }
            else if (text[position] == '(')
            {
                openCount += 1;
            }
        }
        return -1;
    }
    /// <summary>
    /// Matches nested '&lt;' and '&gt;' while skipping string literals; it does not check whether
    /// the contents form a generic argument list.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static int FindClosingAngleBracket(string text, int openIndex)
    {
        return FindMatchingClose(text, openIndex, '<', '>');
    }
    /// <summary>
    /// Depth starts at 1 for the opener at openIndex, and IndexOfAny jumps straight between opener,
    /// closer and double-quote characters. Example: "&lt;List&lt;int&gt;&gt;" from 0 raises depth
    /// to 2 at 5, drops it to 1 at 9 and returns 10. A string literal with no closing quote ends
    /// the search with -1.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    private static int FindMatchingClose(string text, int openIndex, char openChar, char closeChar)
    {
        char[] searchChars = new char[]
        {
            openChar,
            closeChar,
            '"'
        };
        int depth = 1;
        int position = openIndex;
        // The length test ends the loop once position is the last character, leaving nothing
        // further to search.
        while (position + 1 < text.Length && (position = text.IndexOfAny(searchChars, position + 1)) > -1)
        {
            if (text[position] == '"')
            {
                int quoteEnd = StringFunctions.IndexOfClosingQuote(text, position);
                if (quoteEnd > -1)
                    position = quoteEnd;
                else
                    return -1;
            }
            else if (text[position] == openChar)
                depth += 1;
            else if (text[position] == closeChar)
            {
                depth -= 1;
                if (depth == 0)
                    return position;
            }
        }
        return -1;
    }
    /// <summary>
    /// Maps the bracket kind to its character pair; Angle falls to the default and returns -1, so
    /// angle matching goes through FindClosingAngleBracket instead.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static int FindMatchingClose(string text, int openIndex, BracketType bracketType)
    {
        BracketType type = bracketType;
        switch (type)
        {
            case BracketType.Curly:
                return FindMatchingClose(text, openIndex, '{', '}');
            case BracketType.Round:
                return FindMatchingClose(text, openIndex, '(', ')');
            case BracketType.Square:
                return FindMatchingClose(text, openIndex, '[', ']');
            default:
                return -1;
        }
    }
    /// <summary>
    /// Walks backward from the closer at closeIndex, each step looking up the nearest opener and
    /// nearest closer before the current position through StringFunctions.LastIndexOfInCode. A
    /// closer nearer than the opener starts a nested group, so depth rises and the walk continues
    /// from that closer; otherwise the opener pairs off one level. Example: "(a(b)c)" from 6 sees
    /// ')' at 4 after '(' at 2, giving depth 2; from 4 the '(' at 2 drops it to 1; from 2 the '('
    /// at 0 drops it to 0 and 0 is returned.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static int FindMatchingOpen(string text, int closeIndex, BracketType bracketType)
    {
        bool found = false;
        int depth = 1;
        int lastClose = -1;
        int lastOpen = -1;
        int position = closeIndex;
        // Nothing precedes index 0, so no opener can exist.
        if (closeIndex == 0)
            return -1;
        do
        {
            BracketType type = bracketType;
            switch (type)
            {
                case BracketType.Round:
                    lastOpen = StringFunctions.LastIndexOfInCode(text, '(', position - 1);
                    if (lastOpen == -1)
                        return -1;
                    lastClose = StringFunctions.LastIndexOfInCode(text, ')', position - 1);
                    break;
                case BracketType.Square:
                    lastOpen = StringFunctions.LastIndexOfInCode(text, '[', position - 1);
                    if (lastOpen == -1)
                        return -1;
                    lastClose = StringFunctions.LastIndexOfInCode(text, ']', position - 1);
                    break;
                case BracketType.Curly:
                    lastOpen = StringFunctions.LastIndexOfInCode(text, '{', position - 1);
                    if (lastOpen == -1)
                        return -1;
                    lastClose = StringFunctions.LastIndexOfInCode(text, '}', position - 1);
                    break;
                case BracketType.Angle:
                    lastOpen = StringFunctions.LastIndexOfInCode(text, '<', position - 1);
                    if (lastOpen == -1)
                        return -1;
                    lastClose = StringFunctions.LastIndexOfInCode(text, '>', position - 1);
                    break;
                default:
                    return -1;
            }
            if ((lastClose > -1) && (lastClose > lastOpen))
            {
                depth += 1;
                position = lastClose;
            }
            else
            {
                depth -= 1;
                if (depth == 0)
                {
                    found = true;
                }
                else
                {
                    // Depth is still positive, but an opener at 0 is the first character, so no
                    // earlier opener can finish the match.
                    if (lastOpen == 0)
                        return -1;
                    position = lastOpen;
                }
            }
        } while (!found);
        return lastOpen;
    }
    /// <summary>
    /// Finds the opener of the first group in a run of directly adjacent groups ending at
    /// closeIndex. Example: "x[1][2]" with closeIndex 6 matches the '[' at 4, which is preceded by
    /// ']', so the walk repeats from 3 and stops at 1 because 'x' precedes it. Unlike
    /// FindMatchingCloseOfChain, no whitespace may separate the groups, and Curly returns the
    /// single match.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static int FindMatchingOpenOfChain(string text, int closeIndex, BracketType bracketType)
    {
        if (closeIndex == -1)
            return -1;
        int openIndex = FindMatchingOpen(text, closeIndex, bracketType);
        char closeChar = default(char);
        BracketType type = bracketType;
        switch (type)
        {
            case BracketType.Round:
                closeChar = ')';
                break;
            case BracketType.Square:
                closeChar = ']';
                break;
            case BracketType.Angle:
                closeChar = '>';
                break;
            default:
                return openIndex;
        }
        bool searching = true;
        while (searching)
        {
            // A -1 from a failed match, or an opener at 0, ends the walk, so -1 reaches the caller
            // unchanged.
            if (openIndex > 0)
            {
                if (text[openIndex - 1] == closeChar)
                    openIndex = FindMatchingOpen(text, openIndex - 1, bracketType);
                else
                    searching = false;
            }
            else
                searching = false;
        }
        return openIndex;
    }
    /// <summary>
    /// Checks each opener of the kind before index, nearest first, and returns true as soon as
    /// one's match lies after index or is missing altogether, so an unbalanced opener counts as
    /// enclosing. Openers that close before index are passed over. Example: "f(a) + g(b" with index
    /// 9 finds '(' at 8, which has no match, and returns true.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static bool IsInsideBrackets(string text, int index, BracketType bracketType)
    {
        if (index < 1)
            return false;
        BracketType type = bracketType;
        switch (type)
        {
            case BracketType.Round:
                int roundOpen = index;
                while (roundOpen > 0 && (roundOpen = StringFunctions.LastIndexOfInCode(text, '(', roundOpen - 1)) > -1)
                {
                    int roundClose = FindMatchingClose(text, roundOpen, BracketType.Round);
                    if (roundClose > index || (roundClose == -1))
                        return true;
                }
                return false;
            case BracketType.Square:
                int squareOpen = index;
                while (squareOpen > 0 && (squareOpen = StringFunctions.LastIndexOfInCode(text, '[', squareOpen - 1)) > -1)
                {
                    int squareClose = FindMatchingClose(text, squareOpen, BracketType.Square);
                    if (squareClose > index || (squareClose == -1))
                        return true;
                }
                return false;
            case BracketType.Curly:
                int curlyOpen = index;
                while (curlyOpen > 0 && (curlyOpen = StringFunctions.LastIndexOfInCode(text, '{', curlyOpen - 1)) > -1)
                {
                    int curlyClose = FindMatchingClose(text, curlyOpen, BracketType.Curly);
                    if (curlyClose > index || (curlyClose == -1))
                        return true;
                }
                return false;
            // For angle brackets an opener without a match does not count as enclosing, since
            // angleClose stays -1 and fails the comparison.
            case BracketType.Angle:
                int angleOpen = index;
                while (angleOpen > 0 && (angleOpen = StringFunctions.LastIndexOfInCode(text, '<', angleOpen - 1)) > -1)
                {
                    int angleClose = FindClosingAngleBracket(text, angleOpen);
                    if (angleClose == -1)
                        angleClose = FindGenericClose(text, angleOpen);
                    if (angleClose > index)
                        return true;
                }
                return false;
            default:
                return false;
        }
    }
    /// <summary>
    /// Counts the groups in the chain starting at openIndex by cutting out the text from that
    /// opener to the chain's last closer. Example: "a[1][2] = b" with openIndex 1 cuts "[1][2]" and
    /// returns 2; an unmatched opener gives 0.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static int CountBracketGroups(string text, int openIndex, BracketType bracketType)
    {
        int closeIndex = FindMatchingCloseOfChain(text, openIndex, bracketType);
        if (closeIndex > -1)
        {
            string groups = text.Substring(openIndex, 1 + closeIndex - openIndex);
            return CountBracketGroups(groups, bracketType);
        }
        return 0;
    }
    /// <summary>
    /// Counts top-level Round or Square groups in the text. After each match the search resumes
    /// past its closer, so nested groups are not counted, and counting stops at the first unmatched
    /// opener. Other kinds return 0.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static int CountBracketGroups(string groups, BracketType bracketType)
    {
        int count = 0;
        int openIndex = -1;
        char openChar = default(char);
        BracketType type = bracketType;
        switch (type)
        {
            case BracketType.Round:
                openChar = '(';
                break;
            case BracketType.Square:
                openChar = '[';
                break;
            default:
                return 0;
        }
        while ((openIndex = groups.IndexOf(openChar, openIndex + 1)) > -1)
        {
            int closeIndex = FindMatchingClose(groups, openIndex, bracketType);
            if (closeIndex == -1)
                break;
            count += 1;
            openIndex = closeIndex;
        }
        return count;
    }
    /// <summary>
    /// Same walk as the counting overload, but collects each top-level group with its brackets, so
    /// "(a)(b(c))" gives "(a)" and "(b(c))". Kinds other than Round and Square return null rather
    /// than an empty list.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static System.Collections.Generic.List<string> GetBracketGroups(string text, BracketType bracketType)
    {
        char openChar = default(char);
        BracketType type = bracketType;
        switch (type)
        {
            case BracketType.Round:
                openChar = '(';
                break;
            case BracketType.Square:
                openChar = '[';
                break;
            default:
                return null;
        }
        System.Collections.Generic.List<string> groups = new System.Collections.Generic.List<string>();
        int openIndex = -1;
        while ((openIndex = text.IndexOf(openChar, openIndex + 1)) > -1)
        {
            int closeIndex = FindMatchingClose(text, openIndex, bracketType);
            if (closeIndex == -1)
                break;
            groups.Add(text.Substring(openIndex, 1 + closeIndex - openIndex));
            openIndex = closeIndex;
        }
        return groups;
    }
    /// <summary>
    /// Counts how many round, curly and square brackets are open before index, treating all three
    /// kinds alike and skipping string and char literals. Example: "f(a[b" with index 5 gives 2. A
    /// surplus of closers is clamped to 0, and an unclosed literal stops the count at its start.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static int GetNestingDepth(string text, int index)
    {
        int depth = 0;
        for (int position = 0; position < index; position++)
        {
            if (text[position] == '\"')
            {
                // An unclosed literal holds the rest of the text, so no bracket after it counts.
                if ((position = StringFunctions.IndexOfClosingQuote(text, position)) == -1)
                    break;
            }
            else if (text[position] == '\'')
            {
                if ((position = StringFunctions.IndexOfCharLiteralEnd(text, position)) == -1)
                    break;
            }
            else if (text[position] == '(' || text[position] == '{' || text[position] == '[')
                depth += 1;
            else if (text[position] == ')' || text[position] == '}' || text[position] == ']')
                depth -= 1;
        }
        if (depth < 0)
            return 0;
        return depth;
    }
    /// <summary>
    /// Same count restricted to parentheses, so "a[(b" with index 4 gives 1.
    /// </summary>
    internal static int GetParenthesisDepth(string text, int index)
    {
        int depth = 0;
        for (int position = 0; position < index; position++)
        {
            if (text[position] == '\"')
            {
                // An unclosed literal holds the rest of the text, so no bracket after it counts.
                if ((position = StringFunctions.IndexOfClosingQuote(text, position)) == -1)
                    break;
            }
            else if (text[position] == '\'')
            {
                if ((position = StringFunctions.IndexOfCharLiteralEnd(text, position)) == -1)
                    break;
            }
            else if (text[position] == '(')
                depth += 1;
            else if (text[position] == ')')
                depth -= 1;
        }
        if (depth < 0)
            return 0;
        return depth;
    }
    /// <summary>
    /// Depth 0 also covers positions with more ')' than '(' before them, because
    /// GetParenthesisDepth clamps negatives to 0.
    /// </summary>
    internal static bool IsAtParenthesisDepth(string text, int index, int depth)
    {
        return GetParenthesisDepth(text, index) == depth;
    }
    /// <summary>
    /// Scans from the start of the text for the closeCount-th closer of any kind that has no opener
    /// inside the text. Groups opened in the text are jumped over through their matching close and
    /// literals are skipped, so only stray closers decrement closeCount. Example: "a(b)c)d" with
    /// closeCount 1 skips "(b)" and returns 5. An unmatched opener or unclosed literal ends the
    /// scan with -1, and a closeCount below 1 never reaches zero.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static int FindUnmatchedClose(string text, int closeCount)
    {
        int position = -1;
        while (position < text.Length - 1 && (position = text.IndexOfAny(BracketAndQuoteChars, position + 1)) > -1)
        {
            if (text[position] == ')' || text[position] == ']' || text[position] == '}')
            {
                closeCount -= 1;
                if (closeCount == 0)
                    return position;
            }
            else if (text[position] == '\"')
            {
                if ((position = StringFunctions.IndexOfClosingQuote(text, position)) == -1)
                    break;
            }
            else if (text[position] == '\'')
            {
                if ((position = StringFunctions.IndexOfCharLiteralEnd(text, position)) == -1)
                    break;
            }
            else if (text[position] == '(')
            {
                if ((position = FindMatchingClose(text, position, BracketType.Round)) == -1)
                    break;
            }
            else if (text[position] == '{')
            {
                if ((position = FindMatchingClose(text, position, BracketType.Curly)) == -1)
                    break;
            }
            else if (text[position] == '[')
            {
                // Square brackets skip the whole chain of adjacent groups in one step.
                if ((position = FindMatchingCloseOfChain(text, position, BracketType.Square)) == -1)
                    break;
            }
        }
        return -1;
    }
    /// <summary>
    /// Follows up to maxGroups consecutive groups, which may be separated by whitespace, and
    /// returns the closer of the last one taken, with groupCount set to how many were taken.
    /// Example: "m(a) (b)(c)" with openIndex 1 and maxGroups 2 takes "(a)", finds '(' next and
    /// returns 7 with groupCount 2, leaving "(c)" unvisited. A maxGroups below 1 returns -1 with
    /// groupCount still -1.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static int FindChainedClose(string text, int openIndex, BracketType bracketType, int maxGroups, out int groupCount)
    {
        groupCount = -1;
        if (openIndex == -1)
            return -1;
        char openChar = default(char);
        BracketType type = bracketType;
        switch (type)
        {
            case BracketType.Round:
                openChar = '(';
                break;
            case BracketType.Square:
                openChar = '[';
                break;
        }
        int groupOpen = openIndex;
        for (int group = 1; group <= maxGroups; group++)
        {
            int groupClose = FindMatchingClose(text, groupOpen, bracketType);
            if (group == maxGroups)
            {
                groupCount = group;
                return groupClose;
            }
            if (text.Length > groupClose + 1)
            {
                if (StringFunctions.NextNonWhitespaceChar(text, groupClose + 1) == openChar)
                {
                    groupOpen = text.IndexOf(openChar, groupClose + 1);
                }
                else
                {
                    groupCount = group;
                    return groupClose;
                }
            }
            else
            {
                groupCount = group;
                return groupClose;
            }
        }
        return -1;
    }
    /// <summary>
    /// Returns the closer of the last group in a chain starting at openIndex, allowing whitespace
    /// between groups, so "[1] [2]" from 0 returns 6. Any unmatched group in the chain makes the
    /// result -1, and Curly returns the single match without following a chain.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static int FindMatchingCloseOfChain(string text, int openIndex, BracketType bracketType)
    {
        if (openIndex == -1)
            return -1;
        int closeIndex = FindMatchingClose(text, openIndex, bracketType);
        char openChar = default(char);
        BracketType type = bracketType;
        switch (type)
        {
            case BracketType.Round:
                openChar = '(';
                break;
            case BracketType.Square:
                openChar = '[';
                break;
            case BracketType.Angle:
                openChar = '<';
                break;
            default:
                return closeIndex;
        }
        bool searching = true;
        while (searching)
        {
            if (closeIndex == -1)
                return -1;
            if (text.Length > closeIndex + 1)
            {
                if (StringFunctions.NextNonWhitespaceChar(text, closeIndex + 1) == openChar)
                {
                    // The next non-whitespace character is the opener, so IndexOf from just past
                    // the closer lands on that same character.
                    int nextOpen = text.IndexOf(openChar, closeIndex + 1);
                    closeIndex = FindMatchingClose(text, nextOpen, bracketType);
                }
                else
                    searching = false;
            }
            else
                searching = false;
        }
        return closeIndex;
    }
    /// <summary>
    /// Returns the '&gt;' matching the '&lt;' at openIndex only when the span between them passes
    /// IsGenericArgumentList, so "List&lt;int&gt;" qualifies while "a &lt; b + c &gt; d" fails on
    /// '+'. An index out of range or not on '&lt;' returns -1.
    /// </summary>
    internal static int FindGenericClose(string text, int openIndex)
    {
        if (openIndex < 0 || openIndex >= text.Length || text[openIndex] != '<')
            return -1;
        int closeIndex = FindClosingAngleBracket(text, openIndex);
        if (closeIndex == -1)
            return -1;
        string argumentList = text.Substring(openIndex, 1 + closeIndex - openIndex);
        if (IsGenericArgumentList(argumentList))
            return closeIndex;
        return -1;
    }
    /// <summary>
    /// Finds the opener for the '&gt;' at closeIndex through FindMatchingOpen and applies the same
    /// contents test as FindGenericClose.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static int FindGenericOpen(string text, int closeIndex)
    {
        if (closeIndex < 1 || closeIndex >= text.Length || text[closeIndex] != '>')
            return -1;
        int openIndex = FindMatchingOpen(text, closeIndex, BracketType.Angle);
        if (openIndex == -1)
            return -1;
        string argumentList = text.Substring(openIndex, 1 + closeIndex - openIndex);
        if (IsGenericArgumentList(argumentList))
            return openIndex;
        return -1;
    }
    /// <summary>
    /// Takes the span including both angle brackets, so it needs at least two characters, and drops
    /// them before trimming. Contents recognized by NumberUtilities.IsTypedNumber are rejected and
    /// a lone '?' is accepted; otherwise every character must be whitespace, an identifier letter,
    /// a digit or one of _ &lt; &gt; . , [ ] @ ( ). Example: "&lt;Dictionary&lt;string,
    /// int[]&gt;&gt;" passes, while "&lt;x - 1&gt;" fails on '-'.
    /// </summary>
    private static bool IsGenericArgumentList(string text)
    {
        text = text.Substring(1, text.Length - 2).Trim();
        if (NumberUtilities.IsTypedNumber(text))
            return false;
        if (text == "?")
            return true;
        for (int position = 0; position < text.Length; position++)
        {
            if (!char.IsWhiteSpace(text[position]) 
                && !IdentifierHelper.IsIdentifierLetter(text[position]) 
                && !char.IsDigit(text[position]) 
                && (text[position] != '_') 
                && (text[position] != '<') 
                && (text[position] != '>') 
                && (text[position] != '.') 
                && (text[position] != ',') 
                && (text[position] != '[') 
                && (text[position] != ']') 
                && (text[position] != '@') 
                && (text[position] != '(') 
                && (text[position] != ')')
                )
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// The characters FindUnmatchedClose stops on: both quote kinds plus every opener and closer it
    /// must skip or count.
    /// </summary>
    private static readonly char[] BracketAndQuoteChars = new char[] { '"', '\'', '}', ']', ')', '{', '[', '(' };
}
