/*
 * Decides whether a source line carries on implicitly into the next line. It checks the line's
 * final character first, then a trailing operator word such as Or, AndAlso or Like, and last how
 * the next code line begins. The whole line list is passed in because the method looks ahead to
 * the next code line. When it joins across skipped lines, it overwrites those entries in the
 * caller's list with "ignore". Two ref flags report side results and are only ever set to true
 * here, never cleared, so callers must reset them.
 */
using System.Collections.Generic;

internal static class LineContinuationHelper
{
    internal static bool IsImplicitLineContinuation(string line, List<string> lines, int lineIndex, ref bool queryContinuation, ref bool attributeContinuation, bool ignoreClosingBrackets)
    {
        // An empty line never continues, and this check also guards the read of its last character
        // below.
        if (line.Length == 0)
            return false;

        var strLast = line[line.Length - 1];
        int i;
        char charAfter;
        int indexAfter;
        char charBefore, charBeforeBefore;
        int trailingParensIndex;
        bool @break;
        char charStartChar;
        string lastIdentifier, nextIdentifier;
        bool isLastIdentifier;
        int indexNextID;

        switch (strLast)
        {
            case '_':

                // Because the line ends in '_', LastIndexOf finds that final character. A space
                // before it returns false. Otherwise control falls through to the keyword and
                // look-ahead checks rather than returning true, so "a_" is not joined by this case
                // alone.
                i = line.LastIndexOf('_');
                if (i > 0 && line[i - 1] == ' ') // if the space before the underscore was intended - not a line-break
                    return false;

                break;
            case ',':
            case '.':

                if (StringFunctions.ContainsCharNotIn(line.Trim(), "."))
                    return true;

                return false;
            case '(':
            case '{':

                return true; // start of new paren expression, or { from initializer
            case '+':

                // operator intended for string concatenation
                if (lineIndex + 1 < lines.Count && Extensions.StartsWith(lines[lineIndex + 1].TrimStart(), '"') && !CSharpMethods.IsBlockStart(line.Trim(), true) &&
                    !StringFunctions.StartsWithWord(line.TrimStart(), Keywords.LoopUntil) && !StringFunctions.StartsWithWord(line.TrimStart(), Keywords.LoopWhile) &&
                    !BracketHelper.IsInsideBrackets(line, line.Length - 1, BracketType.Round)) // match round paren pair
                    return false;

                // Any other trailing '+' joins the lines. The false case above needs all four
                // conditions at once: the next line opens with a quote, the line is no block start
                // or Loop Until/While, and the '+' is not inside round brackets.
                return true;
            case '&':

                // A trailing '&' counts as an operator only when the line is that single
                // character, or the '&' follows whitespace or a closing quote. An '&' glued to a
                // letter or digit, as in "n = 5&", falls through to the later checks.
                if (line.Length < 2 || char.IsWhiteSpace(line[line.Length - 2]) || line[line.Length - 2] == '"')
                {
                    // operator intended for string concatenation
                    if (lineIndex + 1 < lines.Count && Extensions.StartsWith(lines[lineIndex + 1].TrimStart(), '"') && !CSharpMethods.IsBlockStart(line.Trim(), true) &&
                        !StringFunctions.StartsWithWord(line.TrimStart(), Keywords.LoopUntil) && !StringFunctions.StartsWithWord(line.TrimStart(), Keywords.LoopWhile) &&
                        !BracketHelper.IsInsideBrackets(line, line.Length - 1, BracketType.Round)) // match round paren pair
                        return false;

                    return true;
                }

                break;
            case '*':
            case '-':
            case '/':
            case '<':
            case '\\':
            case '^':

                // These operators always continue the expression without any look-ahead; '>' and
                // '%' are handled separately below.
                return true;
            case '=':

                return true;
            case '%':

                // "x %" continues at once, while "x%" falls through to the later checks.
                if (line.Length < 2 || char.IsWhiteSpace(line[line.Length - 2])) // operator intended for MOD
                    return true;

                break;
            case '>':

                // XML attribute
                if (Extensions.StartsWith(line.TrimStart(), '<'))
                {
                    // Attribute lines that mention "Assembly:" or "Module:" skip the flag and fall
                    // through to the keyword and look-ahead checks.
                    if (StringFunctions.IndexOfInCode(line, "Assembly:", 0) == -1 && StringFunctions.IndexOfInCode(line, "Module:", 0) == -1) // the Assembly or Module attribute is handled elsewhere
                    {
                        attributeContinuation = true;

                        return true;
                    }
                }
                else if (line.Length - 2 > -1)
                {
                    // Takes the nearest non-whitespace character before the final '>'. If it is
                    // '/' or '%', the '>' closes a tag such as "/>" or "%>", so this case ends
                    // without a decision.
                    charBeforeBefore = StringFunctions.PreviousNonWhitespaceChar(line, line.Length - 2); // XML '/>' - modified for '%>' ASP tags

                    if (charBeforeBefore != '/' && charBeforeBefore != '%')
                    {
                        // Having no '<' to pair with means the trailing '>' is a comparison, so
                        // the line continues. A match at Length - 2 means the line ends in "<>".
                        trailingParensIndex = BracketHelper.FindMatchingOpen(line, line.Length - 1, BracketType.Angle);

                        if (trailingParensIndex == -1) // then there was a greater than comparison within
                            return true;
                        else if (trailingParensIndex == line.Length - 2)
                            return true; // covers cases like: 1 > 0 , the 1 > would be cut off and moved onto the next line

                        // The pair is left undecided if the character after the '<' is '%' or '/',
                        // or the character before it is '.' or '='. In "If a < b And c >", the '<'
                        // has 'a' before it and 'b' after it, so the method returns true.
                        charAfter = StringFunctions.NextNonWhitespaceChar(line, trailingParensIndex + 1);

                        if (charAfter == '%' || charAfter == '/') { }
                        else if ((charBefore = StringFunctions.PreviousNonWhitespaceChar(line, trailingParensIndex - 1)) == '.' || charBefore == '=') { }
                        else
                            return true; // at this point, don't need to check for StartAngleBracket
                    }
                }

                break;
        }

        // example: if val < 5 Or
        if (StringFunctions.EndsWithWord(line, Keywords.Or) && !StringFunctions.EndsWithWord(line, "." + Keywords.Or) ||
            (StringFunctions.EndsWithWord(line, Keywords.OrElse) && !StringFunctions.EndsWithWord(line, "." + Keywords.OrElse) ||
            (StringFunctions.EndsWithWord(line, Keywords.And) && !StringFunctions.EndsWithWord(line, "." + Keywords.And) ||
            (StringFunctions.EndsWithWord(line, Keywords.AndAlso) && !StringFunctions.EndsWithWord(line, "." + Keywords.AndAlso) ||
            (StringFunctions.EndsWithWord(line, "XOr") && !StringFunctions.EndsWithWord(line, ".Xor") ||
            (StringFunctions.EndsWithWord(line, Keywords.Is) && !StringFunctions.EndsWithWord(line, "." + Keywords.Is) ||
            (StringFunctions.EndsWithWord(line, Keywords.IsNot) && !StringFunctions.EndsWithWord(line, "." + Keywords.IsNot) ||
            (StringFunctions.EndsWithWord(line, "In") && !StringFunctions.EndsWithWord(line, ".In") ||
            (StringFunctions.EndsWithWord(line, "Mod") && !StringFunctions.EndsWithWord(line, ".Mod") ||
            StringFunctions.EndsWithWord(line, "Like") && !StringFunctions.EndsWithWord(line, ".Like"))))))))))
            return true;

        // need this condition for queries, etc.
        if (lineIndex + 1 < lines.Count && (indexAfter = GlobalMembers.GetNextCodeLineIndex(lines, lineIndex + 1)) > -1)
        {
            // Set by the look-ahead rules below; it decides whether the lines are joined.
            @break = false;

            // "For Each" converted to "foreach" needs to be on its own line
            if (Extensions.StartsWithOrdinal(line.TrimStart(), "For Each") && (lines[indexAfter].Trim() == "In" || Extensions.StartsWithOrdinal(lines[indexAfter].TrimStart(), "In ")))
            {
                @break = true;
            }
            else
            {
                // ')' always ends the expression on the next line. '>', '{' and '}' end it only
                // when ignoreClosingBrackets is false.
                charStartChar = lines[indexAfter].TrimStart()[0];

                // >, ), {, } intended as expression terminator (for initializers, etc...)
                if (charStartChar == ')' || (charStartChar == '>' && !ignoreClosingBrackets) || (charStartChar == '{' && !ignoreClosingBrackets) || charStartChar == '}' && !ignoreClosingBrackets)
                    @break = true;
                else if (StringFunctions.IndexOfUnqualifiedWord(line, Keywords.From, 0) > -1 && !StringFunctions.StartsWithWord(line.TrimStart(), Keywords.From) ||
                    StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Aggregate, 0) > -1 && !StringFunctions.StartsWithWord(line.TrimStart(), Keywords.Aggregate))
                {
                    // A line that contains From or Aggregate after its first word but ends in Then
                    // is never joined.
                    if (StringFunctions.EndsWithWord(line, Keywords.Then))
                        return false;

                    lastIdentifier = IdentifierHelper.GetTrailingQualifiedIdentifier(line);
                    // Trailing words in the exclusion list below, such as Distinct, Count or Max,
                    // can close a query, so they do not force a join. Group joins only when the
                    // next line also starts with a query keyword.
                    isLastIdentifier = lastIdentifier.Length > 0 && Copyright_LorriVik.C_Sharp_Keywords.IsVisualBasicLinqKeyword(lastIdentifier);
                    nextIdentifier = IdentifierHelper.GetLeadingQualifiedIdentifier(lines[indexAfter]);

                    // the last identifier is a query keyword that continues onto the next line
                    if (isLastIdentifier && lastIdentifier != "Distinct" && lastIdentifier != "Ascending" && lastIdentifier != "Descending" && lastIdentifier != "Count" &&
                        lastIdentifier != "Order" && lastIdentifier != "Sum" && lastIdentifier != "Average" && lastIdentifier != "Max" && lastIdentifier != "Min" &&
                        (lastIdentifier != "Group" || (nextIdentifier.Length > 0 && Copyright_LorriVik.C_Sharp_Keywords.IsVisualBasicLinqKeyword(nextIdentifier))))
                    {
                        @break = true;
                        queryContinuation = true;
                    }
                    // the next line starts with a query keyword
                    else if (nextIdentifier.Length > 0 && Copyright_LorriVik.C_Sharp_Keywords.IsVisualBasicLinqKeyword(nextIdentifier))
                    {
                        // A next line starting "Select Case" is a statement and not a query
                        // Select, so it does not join.
                        if (nextIdentifier != "Select" || !Extensions.StartsWithOrdinal(lines[indexAfter].TrimStart(), "Select Case"))
                        {
                            // 'While' only continues the query after 'Take' or 'Skip'
                            if (nextIdentifier != "While" || lastIdentifier == "Take" || lastIdentifier == "Skip")
                            {
                                @break = true;
                                queryContinuation = true;
                            }
                        }
                    }
                }
            }

            if (@break)
            {
                // Lines between this one and the next code line are replaced with "ignore" in the
                // caller's list. For example, lineIndex 4 and indexAfter 7 overwrite entries 5 and
                // 6.
                if (indexAfter > lineIndex + 1)
                    for (indexNextID = lineIndex + 1; indexNextID < indexAfter; indexNextID++)
                        lines[indexNextID] = "ignore";

                return true;
            }
        }

        // Reached when no rule fired, including an unspaced trailing '_' and every case that fell
        // through above.
        return false;
    }
}
