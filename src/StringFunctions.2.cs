/*
 * Static text helpers for scanning and rewriting lines of source code: finding words by
 * whole-word, case and outside-string rules, recognising string and char literals, splitting on a
 * separator while stepping over bracketed and quoted spans, and adjusting indentation. Most
 * searches follow one pattern: a private IndexOf/LastIndexOf wrapper finds a candidate, filters
 * such as IsWholeWord, IsInString and a preceding-dot test accept or reject it, and the search
 * resumes past or before the candidate. The Replace methods are built on the Find methods and
 * restart the search just after each inserted replacement. Word boundaries come from the shared
 * Delimiters set, and inside-string state comes from counting double quotes from the start of the
 * text. The one mutable static, storedText, is shared by every caller through StoredText.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms; 

internal static class StringFunctions
{
    internal const char LineFeed = '\n';
    internal const char CarriageReturn = '\r';
    internal const string Tab = "\t";
    internal const string Quote = "\"";
    /// <summary>
    /// Process-wide value behind StoredText; it starts empty and every caller reads and writes the
    /// same field without any locking.
    /// </summary>
    private static string storedText = "";
    /// <summary>
    /// Characters that count as word boundaries for IsWholeWord, LeadingName and TrailingName; the
    /// set includes '.', but LeadingName and TrailingName skip it so that dotted names stay in one
    /// piece.
    /// </summary>
    private const string Delimiters = "\n\r\t {}[]().=,/<>+*-;:\"~^|?'";

    // general code
    internal static readonly string NewLine = CarriageReturn.ToString() + LineFeed.ToString();

    //***********************************
    // begin LeadingWhitespace code
    //***********************************
    [DebuggerStepThrough]
    internal static string LeadingWhitespace(string text)
    {
        // Only space and tab count as indentation, so any other character, a line break included,
        // ends the prefix.
        for (int index = 0; index < text.Length; index++)
            if (text[index] != ' ' && text[index] != '\t')
                return text.Substring(0, index);

        // Reached only when the text is empty or made only of spaces and tabs, so a blank line
        // reports no indent at all rather than its whole content.
        return "";
    }
    //***********************************

    //***********************************
    // begin StoredText code
    //***********************************
    internal static string StoredText
    {
        get { return storedText; }
        set { storedText = value; }
    }
    //***********************************

    //***********************************
    // begin SplitLines code
    //***********************************

    internal static string[] SplitLines(string text)
    {
        // When any line feed is present, the split is on line feeds alone, so text with CR LF
        // endings leaves a trailing '\r' on every piece except the last.
        if (text.IndexOf(LineFeed) > -1)
            return text.Split(LineFeed);

        // Carriage returns are used only when no line feed exists; text with neither comes back as
        // a one-element array.
        return text.Split(CarriageReturn);
    }
    //***********************************

    //***********************************
    // begin DiffersOnlyInCase code
    //***********************************
    [DebuggerStepThrough]
    internal static bool DiffersOnlyInCase(string first, string second)
    {
        // True only when the strings match under ordinal ignore-case but are not identical: "Abc"
        // against "abc" gives true, while "abc" against "abc" gives false.
        return first.Length == second.Length && first != second && string.Equals(first, second, StringComparison.OrdinalIgnoreCase);
    }

    [DebuggerStepThrough]
    internal static bool EqualsIgnoreCase(string first, string second)
    {
        // The length test is a cheap early exit before the ordinal ignore-case comparison.
        return first.Length == second.Length && string.Equals(first, second, StringComparison.OrdinalIgnoreCase);
    }
    //***********************************

    //***********************************
    // begin StartsWithWord code
    //***********************************
    [DebuggerStepThrough]
    internal static bool StartsWithWord(string text, string word)
    {
        if (text.Length < word.Length)
            return false;

        // The prefix test ignores case, and IsWholeWord at position 0 then requires a delimiter
        // right after the prefix: "return x" with "return" gives true, "returnValue" gives false.
        return text.StartsWith(word, StringComparison.OrdinalIgnoreCase) && IsWholeWord(text, word, 0);
    }

    [DebuggerStepThrough]
    internal static bool StartsWithWord(string text, string word, bool partialMatch, bool caseSensitive)
    {
        if (text.Length < word.Length)
            return false;

        // A partial match skips the boundary test, so "returnValue" starts with "return";
        // caseSensitive switches between ordinal and ordinal ignore-case.
        return text.StartsWith(word, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) && (partialMatch || IsWholeWord(text, word, 0));
    }
    //***********************************

    //***********************************
    // begin EndsWithWord code
    //***********************************
    [DebuggerStepThrough]
    internal static bool EndsWithWord(string text, string word)
    {
        // Index where the word would begin if it ended the text; a negative value means the word
        // is longer than the text.
        int position = text.Length - word.Length;

        if (position < 0)
            return false;

        // IsWholeWord at that index checks only the character before it: "x.Count" with "Count"
        // gives position 2, and the '.' there is a delimiter, so the result is true.
        return text.EndsWith(word, StringComparison.OrdinalIgnoreCase) && IsWholeWord(text, word, position);
    }

    [DebuggerStepThrough]
    internal static bool EndsWithWord(string text, string word, bool partialMatch, bool caseSensitive)
    {
        int position = text.Length - word.Length;

        if (position < 0)
            return false;

        // Same as the two-argument form, but partialMatch drops the boundary test and
        // caseSensitive chooses the comparison.
        return text.EndsWith(word, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) && (partialMatch || IsWholeWord(text, word, position));
    }
    //***********************************

    //***********************************
    // begin IsCharLiteral code
    //***********************************
    [DebuggerStepThrough]
    internal static bool IsCharLiteral(string text)
    {
        // At least an opening and a closing single quote are needed.
        if (text.Length < 2)
            return false;

        // Within single quotes, three characters such as 'a' or four with a backslash such as '\n'
        // are accepted directly; longer forms are decided by the character at index 2, with some
        // of those characters allowed only depending on _g1888._g1893.
        if (text[0] == '\'' && text[text.Length - 1] == '\'')
            if (text.Length == 3 || (text.Length == 4 && text[1] == '\\'))
                return true;
            else if (text.Length > 4 && (text[2] == 'u' || (_g1888._g1893 != Copyright_LorriVik_g1315.CSharpCode && text[2] == '0') || (_g1888._g1893 != Copyright_LorriVik_g1315.JavaCode && text[2] == 'x' || text[2] == 'U')))
                return true;

        // Anything not wrapped in single quotes, or of an unmatched shape, is not a char literal.
        return false;
    }
    //***********************************

    //***********************************
    // begin IsSingleCharString code
    //***********************************
    [DebuggerStepThrough]
    internal static bool IsSingleCharString(string text)
    {
        // Surrounding whitespace is ignored for every shape tested below.
        text = text.Trim();

        if (text.Length == 0)
            return false;

        // A three-character quoted literal followed by a c or C suffix, as in "a"c.
        if (text.Length == 4)
            if (text[text.Length - 1] == 'c' || text[text.Length - 1] == 'C')
                if (IsStringLiteral(text.Substring(0, 3)))
                    return true;

        // A plain three-character literal such as "a".
        if (text.Length == 3)
            if (IsStringLiteral(text.Substring(0, 3)))
                return true;

        // Four double quotes, the doubled-quote form of a quote character, followed by a c or C
        // suffix.
        if (text.Length == 5)
            if (text[text.Length - 1] == 'c' || text[text.Length - 1] == 'C')
                if (text.Substring(0, 4) == Quote + Quote + Quote + Quote)
                    return true;

        // The four-double-quote form without the suffix.
        if (text.Length == 4)
            if (text == Quote + Quote + Quote + Quote)
                return true;

        // A quote, two backslashes and a quote, followed by a c or C suffix.
        if (text.Length == 5)
            if (text[text.Length - 1] == 'c' || text[text.Length - 1] == 'C')
                if (text.Substring(0, 4) == Quote + @"\\" + Quote)
                    return true;

        // The quote, two backslashes and quote form without the suffix.
        if (text.Length == 4)
            if (text == Quote + @"\\" + Quote)
                return true;

        return false;
    }
    //***********************************

    //***********************************
    // begin IsSpecialKeyword code
    //***********************************
    [DebuggerStepThrough]
    internal static bool IsSpecialKeyword(string text)
    {
        // True when the text equals either _g2057._g2227 or _g2057._g2146 under ordinal
        // ignore-case.
        if (EqualsIgnoreCase(text, _g2057._g2227))
            return true;

        if (EqualsIgnoreCase(text, _g2057._g2146))
            return true;

        return false;
    }
    //***********************************

    //***********************************
    // begin IsStringLiteral code
    //***********************************
    [DebuggerStepThrough]
    internal static bool IsStringLiteral(string text)
    {
        // The empty string is rejected before text[0] is read.
        if (text.Length == 0)
            return false;

        // First and last characters must both be double quotes; a lone '"' passes, because both
        // indexes point at the same character.
        if (text[0] == Quote[0] && text[text.Length - 1] == Quote[0])
        {
            // Lengths one and two (a lone quote or "") fall to the else branch and count as
            // literals.
            if (text.Length > 2)
            {
                // Splitting on '+' outside quotes and brackets lets a concatenation such as "a" +
                // "b" be checked piece by piece, while a '+' inside a quoted part does not split.
                string[] strings = SplitOutsideBrackets(text, '+');

                // Every piece must itself be a literal after trimming: "\"a\" + \"b\"" splits into
                // "\"a\" " and " \"b\"", both true; "\"a\" + x" fails on x.
                if (strings.Length > 1)
                {
                    foreach (string part in strings)
                        if (!IsStringLiteral(part.Trim()))
                            return false;

                    return true;
                }

                // Four double quotes is the doubled-quote literal holding one quote character.
                if (text == Quote + Quote + Quote + Quote)
                    return true;

                // Otherwise no quote may appear between the outer quotes, so text such as "a" x
                // "b" is rejected.
                if (text.Substring(1, text.Length - 2).IndexOf(Quote[0]) == -1)
                    return true;
                else
                    return false;
            }
            else
                return true;
        }

        return false;
    }
    //***********************************

    //***********************************
    // begin RemoveTrailingChar code
    //***********************************
    [DebuggerStepThrough]
    internal static void RemoveTrailingChar(ref string text, char character)
    {
        // At most one trailing occurrence is removed, and an empty string is left as it is.
        if (text.Length > 0 && text[text.Length - 1] == character)
            text = text.Remove(text.Length - 1, 1);
    }
    //***********************************

    //***********************************
    // begin CapitalizeFirst code
    //***********************************
    [DebuggerStepThrough]
    internal static string CapitalizeFirst(string text)
    {
        // Null and empty inputs are returned unchanged.
        if (string.IsNullOrEmpty(text))
            return text;

        // A single character is uppercased as a string with the current culture.
        if (text.Length == 1)
            return text.ToUpper();

        // Only the first character changes; the rest is appended as it is.
        return char.ToUpper(text[0]) + text.Substring(1);
    }
    //***********************************

    //***********************************
    // begin CapitalizeWords code
    //***********************************
    [DebuggerStepThrough]
    internal static string CapitalizeWords(string text)
    {
        // These flags record whether the previous character was a space or a dot, which marks the
        // next character for uppercasing.
        bool afterSpace = false;
        bool afterDot = false;

        for (int index = 0; index < text.Length; index++)
        {
            if (index == 0 || afterSpace || afterDot)
                text = text.Remove(index, 1).Insert(index, text[index].ToString().ToUpper());

            // The flags are read from the character now at index, so "x.y z" becomes "X.Y Z"; a
            // space right after a dot is uppercased to itself and passes the flag on.
            afterSpace = text[index] == ' ';
            afterDot = !afterSpace && text[index] == '.';
        }

        return text;
    }
    //***********************************

    //***********************************
    // begin UncapitalizeWords code
    //***********************************
    [DebuggerStepThrough]
    internal static string UncapitalizeWords(string text)
    {
        // Mirror of CapitalizeWords that lowercases the first character and each character after a
        // space or dot.
        bool afterSpace = false;
        bool afterDot = false;

        for (int index = 0; index < text.Length; index++)
        {
            if (index == 0 || afterSpace || afterDot)
                text = text.Remove(index, 1).Insert(index, text[index].ToString().ToLower());

            afterSpace = text[index] == ' ';
            afterDot = !afterSpace && text[index] == '.';
        }

        return text;
    }
    //***********************************

    //***********************************
    // begin ContainsCharsNotIn code
    //***********************************
    [DebuggerStepThrough]
    internal static bool ContainsCharsNotIn(string text, string allowedChars)
    {
        // Returns true at the first character absent from allowedChars; empty text gives false.
        for (int index = 0; index < text.Length; index++)
            if (allowedChars.IndexOf(text[index]) == -1)
                return true;

        return false;
    }
    //***********************************

    //***********************************
    // begin RemoveCharsNotIn code
    //***********************************
    [DebuggerStepThrough]
    internal static string RemoveCharsNotIn(string text, string allowedChars)
    {
        string result = text;

        // Walking backwards means a removal never shifts characters that are still to be checked:
        // "a1b" with allowed "ab" removes index 1 and returns "ab".
        for (int index = result.Length - 1; index > -1; index--)
            if (allowedChars.IndexOf(result[index]) == -1)
                result = result.Remove(index, 1);

        return result;
    }
    //***********************************

    //***********************************
    // begin LeadingLiteral code
    //***********************************
    [DebuggerStepThrough]
    internal static string LeadingLiteral(string text)
    {
        // The text must be non-empty; when it does not open with a double quote, only its first
        // character is returned.
        if (text[0] != Quote[0])
            return text[0].ToString();

        int position = 0;

        // A quote followed by another quote is a doubled, escaped quote and is stepped over: in
        // "\"a\"\"b\" + x" the quote at 2 pairs with 3, and the quote at 5 closes the literal,
        // giving "\"a\"\"b\"".
        while ((position = text.IndexOf(Quote[0], position + 1)) > -1)
            if (position < text.Length - 1 && text[position + 1] == Quote[0])
                position++;
            else
                return text.Substring(0, position + 1);

        // With no closing quote, the whole text counts as the literal.
        return text;
    }
    //***********************************

    //***********************************
    // begin IsEscaped code
    //***********************************
    [DebuggerStepThrough]
    internal static bool IsEscaped(string text, int position)
    {
        // Counts the unbroken run of backslashes just before position; an odd count means escaped,
        // so one backslash gives true and two give false, and position 0 gives false.
        bool escaped = false;

        for (int index = position - 1; index > -1; index--)
        {
            if (text[index] != '\\')
                break;

            escaped = !escaped;
        }

        return escaped;
    }
    //***********************************

    //***********************************
    // begin TrailingLiteral code
    //***********************************
    [DebuggerStepThrough]
    internal static string TrailingLiteral(string text)
    {
        // The text must be non-empty; a last character other than a double quote means no trailing
        // literal.
        if (text[text.Length - 1] != Quote[0])
            return "";

        int position = text.Length - 1;

        // Searches backwards from just before the final quote, treating a pair of adjacent quotes
        // as escaped: in x = "a""b" the quotes at 7 and 6 pair up, the quote at 4 opens the
        // literal, and "\"a\"\"b\"" is returned.
        while ((position = text.LastIndexOf(Quote[0], position - 1)) > -1)
            if (position > 0 && text[position - 1] == Quote[0])
                position--;
            else
                return text.Substring(position);

        // Without an opening quote the whole text is returned.
        return text;
    }
    //***********************************

    //***********************************
    // begin TrailingLiteralStart code
    //***********************************
    [DebuggerStepThrough]
    internal static int TrailingLiteralStart(string text)
    {
        // Same backwards scan as TrailingLiteral, returning the opening quote's index instead of
        // the substring; -1 means the text does not end in a double quote.
        if (text[text.Length - 1] != Quote[0])
            return -1;

        int position = text.Length - 1;

        while ((position = text.LastIndexOf(Quote[0], position - 1)) > -1)
            if (position > 0 && text[position - 1] == Quote[0])
                position--;
            else
                return position;

        // Without a separate opening quote, the literal is taken to start at index 0.
        return 0;
    }
    //***********************************

    //***********************************
    // begin ReplaceAt code
    //***********************************
    [DebuggerStepThrough]
    internal static void ReplaceAt(ref string text, int start, int length, string replacement)
    {
        // A range running past the end leaves the text untouched without an error.
        if (start + length > text.Length)
            return;

        text = text.Remove(start, length).Insert(start, replacement);
    }
    //***********************************

    //***********************************
    // begin ReplaceWord code
    //***********************************

    [DebuggerStepThrough]
    internal static void ReplaceWord(ref string text, string find, string replacement, bool replaceAll)
    {
        // Finds the first case-insensitive whole-word match that lies outside string literals.
        int position = FindOutsideStrings(text, find, 0);

        if (position > -1)
            if (replaceAll)
                do
                {
                    // Each later search starts after the inserted replacement, so a replacement
                    // that contains find, such as "x" replaced by "x x", is not matched again and
                    // the loop ends.
                    text = text.Remove(position, find.Length).Insert(position, replacement);
                    position = FindOutsideStrings(text, find, position + replacement.Length);
                }
                while (position > -1);
            else
                text = text.Remove(position, find.Length).Insert(position, replacement);
    }

    [DebuggerStepThrough]
    internal static void ReplaceWord(ref string text, string find, string replacement, bool replaceAll, bool partialMatch, bool caseSensitive)
    {
        // Same loop as the four-argument form, with partialMatch and caseSensitive passed through
        // to every search.
        int position = FindOutsideStrings(text, find, 0, partialMatch, caseSensitive);

        if (position > -1)
            if (replaceAll)
                do
                {
                    text = text.Remove(position, find.Length).Insert(position, replacement);
                    position = FindOutsideStrings(text, find, position + replacement.Length, partialMatch, caseSensitive);
                }
                while (position > -1);
            else
                text = text.Remove(position, find.Length).Insert(position, replacement);
    }
    //***********************************

    //***********************************
    // begin ReplaceUnqualifiedWord code
    //***********************************
    [DebuggerStepThrough]
    internal static void ReplaceUnqualifiedWord(ref string text, string find, string replacement, bool replaceAll)
    {
        // FindUnqualified skips matches right after a '.', so in "Foo(); x.Foo" only the
        // standalone Foo is replaced.
        int position = FindUnqualified(text, find, 0);

        if (position > -1)
            if (replaceAll)
                do
                {
                    text = text.Remove(position, find.Length).Insert(position, replacement);
                    position = FindUnqualified(text, find, position + replacement.Length);
                }
                while (position > -1);
            else
                text = text.Remove(position, find.Length).Insert(position, replacement);
    }

    [DebuggerStepThrough]
    internal static void ReplaceUnqualifiedWord(ref string text, string find, string replacement, bool replaceAll, bool partialMatch, bool caseSensitive)
    {
        // Same as the four-argument form, with partialMatch and caseSensitive passed to every
        // FindUnqualified call.
        int position = FindUnqualified(text, find, 0, partialMatch, caseSensitive);

        if (position > -1)
            if (replaceAll)
                do
                {
                    text = text.Remove(position, find.Length).Insert(position, replacement);
                    position = FindUnqualified(text, find, position + replacement.Length, partialMatch, caseSensitive);
                }
                while (position > -1);
            else
                text = text.Remove(position, find.Length).Insert(position, replacement);
    }
    //***********************************

    //***********************************
    // begin ReplaceLastUnqualifiedWord code
    //***********************************
    [DebuggerStepThrough]
    internal static void ReplaceLastUnqualifiedWord(ref string text, string find, string replacement)
    {
        // Searches backwards from the last character with whole-word and case-sensitive matching;
        // empty text gives start -1, so nothing is found or changed.
        int position = FindLastUnqualified(text, find, text.Length - 1, false, true);

        if (position > -1)
            text = text.Remove(position, find.Length).Insert(position, replacement);
    }
    //***********************************

    //***********************************
    // begin ReplaceWordAnywhere code
    //***********************************

    [DebuggerStepThrough]
    internal static void ReplaceWordAnywhere(ref string text, string find, string replacement, bool replaceAll)
    {
        // FindWord does not check string literals, so matches inside quotes are replaced too.
        int position = FindWord(text, find, 0);

        if (position > -1)
            if (replaceAll)
                do
                {
                    text = text.Remove(position, find.Length).Insert(position, replacement);
                    position = FindWord(text, find, position + replacement.Length);
                }
                while (position > -1);
            else
                text = text.Remove(position, find.Length).Insert(position, replacement);
    }

    [DebuggerStepThrough]
    internal static void ReplaceWordAnywhere(ref string text, string find, string replacement, bool replaceAll, bool partialMatch, bool caseSensitive)
    {
        // Same as the four-argument form, with partialMatch and caseSensitive passed to every
        // FindWord call.
        int position = FindWord(text, find, 0, partialMatch, caseSensitive);

        if (position > -1)
            if (replaceAll)
                do
                {
                    text = text.Remove(position, find.Length).Insert(position, replacement);
                    position = FindWord(text, find, position + replacement.Length, partialMatch, caseSensitive);
                }
                while (position > -1);
            else
                text = text.Remove(position, find.Length).Insert(position, replacement);
    }
    //***********************************

    //***********************************
    // begin WithWordReplaced code
    //***********************************
    [DebuggerStepThrough]
    internal static string WithWordReplaced(string text, string find, string replacement, bool replaceAll, bool partialMatch, bool caseSensitive)
    {
        // text is the method's own parameter, so the caller's string is not touched; the rewritten
        // value is returned instead.
        ReplaceWord(ref text, find, replacement, replaceAll, partialMatch, caseSensitive);

        return text;
    }
    //***********************************

    //***********************************
    // begin SplitOutsideBrackets code
    //***********************************
    [DebuggerStepThrough]
    internal static string[] SplitOutsideBrackets(string text, char separator, bool ignoreAngleBrackets = false)
    {
        // The list is created only when a first separator is found; with none, the method returns
        // a one-element array holding the original text.
        List<string> list = null;

        bool hasMatch = false;

        // Characters that stop the scan; slot 0 is a placeholder overwritten by the separator just
        // below.
        char[] splitChars = new char[] { '0', '<', '[', '{', '(', '"' };

        splitChars[0] = separator;

        int startPos = 0;

        int doubleQuoteIndex, anglePos, parenthesesIndex, squareBracketIndex, curlyIndex;

        string append;

        // Each bracket or quote handler moves index to its matching close, so separators inside
        // those spans are skipped; the index + 1 < text.Length test keeps IndexOfAny from starting
        // past the end.
        for (int index = -1; index + 1 < text.Length && (index = text.IndexOfAny(splitChars, index + 1)) > -1; )
        {
            // A separator equal to one of the bracket or quote characters is caught by these
            // earlier branches first and so never splits the text.
            if (text[index] == '"')
            {
                // Jumps to the closing quote, with doubled quotes kept inside; an unterminated
                // literal stops the scan, and the rest of the text becomes the last piece.
                doubleQuoteIndex = StringLiteralEnd(text, index);

                if (doubleQuoteIndex != -1)
                    index = doubleQuoteIndex;
                else
                    break;
            }
            else if (text[index] == '<')
            {
                // Angle brackets are stepped over only when ignoreAngleBrackets is false; two
                // helpers are tried in turn to find the end.
                if (!ignoreAngleBrackets)
                {
                    anglePos = _g123._g127(text, index);

                    if (anglePos == -1)
                        anglePos = _g123.Copyright_LorriVik_g140(text, index);

                    // If neither helper finds an end, the '<' is simply passed over, unlike the
                    // other brackets, which stop the scan when unmatched.
                    if (anglePos != -1)
                        index = anglePos;
                }
            }
            else if (text[index] == '(')
            {
                // _g123._g128 with _g122.Round finds the matching close; an unmatched '(' stops
                // the scan.
                parenthesesIndex = _g123._g128(text, index, _g122.Round);

                if (parenthesesIndex != -1)
                    index = parenthesesIndex;
                else
                    break;
            }
            else if (text[index] == '[')
            {
                // Same handling for square brackets, using _g122.Square.
                squareBracketIndex = _g123._g128(text, index, _g122.Square);

                if (squareBracketIndex != -1)
                    index = squareBracketIndex;
                else
                    break;
            }
            else if (text[index] == '{')
            {
                // Same handling for curly braces, using _g122.Curly.
                curlyIndex = _g123._g128(text, index, _g122.Curly);

                if (curlyIndex != -1)
                    index = curlyIndex;
                else
                    break;
            }
            else
            {
                // The piece runs from the previous start up to, but not including, this separator:
                // "f(a,b),c" split on ',' steps over "(a,b)", splits at index 6, and yields
                // "f(a,b)" and "c".
                append = text.Substring(startPos, index - startPos);

                if (!hasMatch)
                {
                    list = new List<string>();

                    hasMatch = true;
                }

                list.Add(append);

                // The next piece begins just after the separator.
                startPos = index + 1;
            }
        }

        if (hasMatch)
        {
            // The remainder after the last separator is always added, so "a," gives "a" and an
            // empty string.
            list.Add(text.Substring(startPos));

            return list.ToArray();
        }

        return new string[] { text };
    }
    //***********************************

    //***********************************
    // begin FindLastOutsideStrings code
    //***********************************

    [DebuggerStepThrough]
    internal static int FindLastOutsideStrings(string text, char character, int start)
    {
        // A negative start or the '\0' character yields no match.
        if (start < 0 || character is char.MinValue)
            return -1;

        // A start beyond the text length yields no match.
        if (text.Length < start)
            return -1;

        int position = text.LastIndexOf(character, start);

        if (position == -1)
            return -1;

        do
        {
            // Returns the nearest occurrence at or before start that IsInString places outside a
            // literal.
            if (!IsInString(text, position))
                return position;

            // Stops at index 0 so that LastIndexOf is never called with a start of -1.
            if (position > 0)
                position = text.LastIndexOf(character, position - 1);
            else
                break;
        }
        while (position != -1);

        return -1;
    }

    [DebuggerStepThrough]
    internal static int FindOutsideStrings(string text, char character, int start)
    {
        if (start < 0 || character is char.MinValue)
            return -1;

        // start must be a valid index into the text.
        if (text.Length < start + 1)
            return -1;

        int position = text.IndexOf(character, start);

        if (position == -1)
            return -1;

        do
        {
            // Returns the first occurrence from start onward that lies outside string literals.
            if (!IsInString(text, position))
                return position;

            if (text.Length < position + 1)
                return -1;

            position = text.IndexOf(character, position + 1);
        }
        while (position != -1);

        return -1;
    }

    [DebuggerStepThrough]
    private static int IndexOfCaseSensitive(string text, string find, int start)
    {
        int findLength = find.Length;

        // Gives -1 early when too few characters remain from start to hold find, which also keeps
        // start within range for IndexOf: a text of 5 characters with find "ab" and start 4 gives
        // 5 < 6.
        if (text.Length < start + findLength)
            return -1;

        // A one-character find uses the char overload; longer ones use an ordinal comparison.
        if (findLength == 1)
            return text.IndexOf(find[0], start);
        else
            return text.IndexOf(find, start, StringComparison.Ordinal);
    }

    [DebuggerStepThrough]
    private static int IndexOfIgnoreCase(string text, string find, int start)
    {
        // Same length guard as IndexOfCaseSensitive, followed by an ordinal ignore-case search.
        if (text.Length < start + find.Length)
            return -1;

        return text.IndexOf(find, start, StringComparison.OrdinalIgnoreCase);
    }

    [DebuggerStepThrough]
    private static int LastIndexOfCaseSensitive(string text, string find, int start)
    {
        int findLength = find.Length;

        // A backward match must end at or before start, so it cannot fit when start < find.Length
        // - 1: "abc" with start 1 gives -1.
        if (start < findLength - 1)
            return -1;

        // A start past the end of the text yields no match.
        if (text.Length < start)
            return -1;

        if (findLength == 1)
            return text.LastIndexOf(find[0], start);
        else
            return text.LastIndexOf(find, start, StringComparison.Ordinal);
    }

    [DebuggerStepThrough]
    private static int LastIndexOfIgnoreCase(string text, string find, int start)
    {
        // Same guards as LastIndexOfCaseSensitive, followed by an ordinal ignore-case backward
        // search.
        if (start < find.Length - 1)
            return -1;

        if (text.Length < start)
            return -1;

        return text.LastIndexOf(find, start, StringComparison.OrdinalIgnoreCase);
    }

    [DebuggerStepThrough]
    internal static int FindOutsideStrings(string text, string find, int start)
    {
        // An empty find would advance by zero below and never end, so it is rejected here along
        // with a negative start.
        if (start < 0 || find.Length is 0)
            return -1;

        int position = IndexOfIgnoreCase(text, find, start);

        if (position == -1)
            return -1;

        do
        {
            // A candidate must be a whole word and must lie outside any string literal.
            if (IsWholeWord(text, find, position) && !IsInString(text, position))
                return position;

            // The next search starts after the rejected match, so overlapping occurrences are not
            // tried.
            position = IndexOfIgnoreCase(text, find, position + find.Length);
        }
        while (position != -1);

        return -1;
    }

    [DebuggerStepThrough]
    internal static int FindOutsideStrings(string text, string find, int start, bool partialMatch, bool caseSensitive)
    {
        if (start < 0 || find.Length is 0)
            return -1;

        int position;

        if (caseSensitive)
            position = IndexOfCaseSensitive(text, find, start);
        else
            position = IndexOfIgnoreCase(text, find, start);

        if (position == -1)
            return -1;

        do
        {
            // partialMatch drops only the boundary test; a match inside a string literal is still
            // rejected.
            if (partialMatch || IsWholeWord(text, find, position))
                if (!IsInString(text, position))
                    return position;

            if (caseSensitive)
                position = IndexOfCaseSensitive(text, find, position + find.Length);
            else
                position = IndexOfIgnoreCase(text, find, position + find.Length);
        }
        while (position != -1);

        return -1;
    }
    //***********************************

    //***********************************
    // begin FindUnqualified code
    //***********************************
    [DebuggerStepThrough]
    internal static int FindUnqualified(string text, string find, int start)
    {
        // Same guards as FindOutsideStrings.
        if (start < 0 || find.Length is 0)
            return -1;

        int position = IndexOfIgnoreCase(text, find, start);

        if (position == -1)
            return -1;

        do
        {
            // A match right after '.' is a qualified member such as the Name in obj.Name and is
            // skipped; a match at position 0 has nothing before it.
            if (position <= 0 || text[position - 1] != '.')
                if (IsWholeWord(text, find, position) && !IsInString(text, position))
                    return position;

            position = IndexOfIgnoreCase(text, find, position + find.Length);
        }
        while (position != -1);

        return -1;
    }

    [DebuggerStepThrough]
    internal static int FindUnqualified(string text, string find, int start, bool partialMatch, bool caseSensitive)
    {
        if (start < 0 || find.Length is 0)
            return -1;

        int position;

        if (caseSensitive)
            position = IndexOfCaseSensitive(text, find, start);
        else
            position = IndexOfIgnoreCase(text, find, start);

        if (position == -1)
            return -1;

        do
        {
            // The dot test is applied first, then the optional whole-word test, then the string
            // test.
            if (position <= 0 || text[position - 1] != '.')
                if (partialMatch || IsWholeWord(text, find, position))
                    if (!IsInString(text, position))
                        return position;

            if (caseSensitive)
                position = IndexOfCaseSensitive(text, find, position + find.Length);
            else
                position = IndexOfIgnoreCase(text, find, position + find.Length);
        }
        while (position != -1);

        return -1;
    }
    //***********************************

    //***********************************
    // begin FindWord code
    //***********************************
    [DebuggerStepThrough]
    internal static int FindWord(string text, string find, int start)
    {
        // Same search as FindOutsideStrings without the string-literal test.
        if (start < 0 || find.Length is 0)
            return -1;

        int position = IndexOfIgnoreCase(text, find, start);

        if (position == -1)
            return -1;

        do
        {
            if (IsWholeWord(text, find, position))
                return position;

            position = IndexOfIgnoreCase(text, find, position + find.Length);
        }
        while (position != -1);

        return -1;
    }

    [DebuggerStepThrough]
    internal static int FindWord(string text, string find, int start, bool partialMatch, bool caseSensitive)
    {
        if (start < 0 || find.Length is 0)
            return -1;

        int position;

        if (caseSensitive)
            position = IndexOfCaseSensitive(text, find, start);
        else
            position = IndexOfIgnoreCase(text, find, start);

        if (position == -1)
            return -1;

        do
        {
            // With partialMatch, the first raw occurrence is returned, inside strings or not.
            if (partialMatch || IsWholeWord(text, find, position))
                return position;

            if (caseSensitive)
                position = IndexOfCaseSensitive(text, find, position + find.Length);
            else
                position = IndexOfIgnoreCase(text, find, position + find.Length);
        }
        while (position != -1);

        return -1;
    }
    //***********************************

    //***********************************
    // begin CollapseSpaces code
    //***********************************
    [DebuggerStepThrough]
    internal static void CollapseSpaces(ref string text)
    {
        // Trailing spaces go first; a line of spaces becomes empty and is returned at once.
        text = text.TrimEnd(' ');

        if (text.Length == 0)
            return;

        // The scan begins after the leading spaces, so indentation is kept.
        int position = text.Length - text.TrimStart(' ').Length;

        // Only text before the first CR LF is collapsed.
        int newLinePosition = text.IndexOf(NewLine, StringComparison.Ordinal);

        // Each removal drops one space and searches again at the same index, so a run of any
        // length shrinks to one: "a    b" becomes "a b".
        while ((position = text.IndexOf("  ", position, StringComparison.Ordinal)) > -1)
        {
            if (newLinePosition > -1 && position > newLinePosition)
                break;

            // Double spaces inside a string literal are stepped over so the literal's content is
            // kept.
            if (IsInString(text, position))
                position++;
            else
                text = text.Remove(position, 1);
        }
    }
    //***********************************

    //***********************************
    // begin FindLastOutsideStrings code
    //***********************************
    [DebuggerStepThrough]
    internal static int FindLastOutsideStrings(string text, string find, int start)
    {
        // Backward form of FindOutsideStrings: searches from start towards index 0 for a
        // whole-word, case-insensitive match outside literals.
        if (start < 0 || find.Length is 0)
            return -1;

        int position = LastIndexOfIgnoreCase(text, find, start);

        if (position == -1)
            return -1;

        do
        {
            if (IsWholeWord(text, find, position) && !IsInString(text, position))
                return position;

            // Stops at index 0 so that the backward search is never started at -1.
            if (position > 0)
                position = LastIndexOfIgnoreCase(text, find, position - 1);
            else
                break;
        }
        while (position != -1);

        return -1;
    }

    [DebuggerStepThrough]
    internal static int FindLastOutsideStrings(string text, string find, int start, bool partialMatch, bool caseSensitive)
    {
        if (start < 0 || find.Length is 0)
            return -1;

        int position;

        if (caseSensitive)
            position = LastIndexOfCaseSensitive(text, find, start);
        else
            position = LastIndexOfIgnoreCase(text, find, start);

        if (position == -1)
            return -1;

        do
        {
            // partialMatch drops only the boundary test; the string test still applies.
            if (partialMatch || IsWholeWord(text, find, position))
                if (!IsInString(text, position))
                    return position;

            if (position > 0)
            {
                if (caseSensitive)
                    position = LastIndexOfCaseSensitive(text, find, position - 1);
                else
                    position = LastIndexOfIgnoreCase(text, find, position - 1);
            }
            else
                break;
        }
        while (position != -1);

        return -1;
    }
    //***********************************

    //***********************************
    // begin FindLastUnqualified code
    //***********************************
    [DebuggerStepThrough]
    internal static int FindLastUnqualified(string text, string find, int start)
    {
        // Backward form of FindUnqualified, with the same dot, whole-word and string tests.
        if (start < 0 || find.Length is 0)
            return -1;

        int position = LastIndexOfIgnoreCase(text, find, start);

        if (position == -1)
            return -1;

        do
        {
            // A match right after '.' is skipped as a qualified member access.
            if (position <= 0 || text[position - 1] != '.')
                if (IsWholeWord(text, find, position) && !IsInString(text, position))
                    return position;

            if (position > 0)
                position = LastIndexOfIgnoreCase(text, find, position - 1);
            else
                break;
        }
        while (position != -1);

        return -1;
    }

    [DebuggerStepThrough]
    internal static int FindLastUnqualified(string text, string find, int start, bool partialMatch, bool caseSensitive)
    {
        if (start < 0 || find.Length is 0)
            return -1;

        int position;

        if (caseSensitive)
            position = LastIndexOfCaseSensitive(text, find, start);
        else
            position = LastIndexOfIgnoreCase(text, find, start);

        if (position == -1)
            return -1;

        do
        {
            // Dot test first, then the optional whole-word test, then the string test.
            if (position <= 0 || text[position - 1] != '.')
                if (partialMatch || IsWholeWord(text, find, position))
                    if (!IsInString(text, position))
                        return position;

            if (position > 0)
            {
                if (caseSensitive)
                    position = LastIndexOfCaseSensitive(text, find, position - 1);
                else
                    position = LastIndexOfIgnoreCase(text, find, position - 1);
            }
            else
                break;
        }
        while (position != -1);

        return -1;
    }
    //***********************************

    //***********************************
    // begin IsInCharLiteral code
    //***********************************
    [DebuggerStepThrough]
    internal static bool IsInCharLiteral(string text, int position)
    {
        // Needs a character on each side of position. At a backslash after an opening quote, it is
        // an escape; at the character after such a backslash, it is the escape's letter; otherwise
        // a character with a single quote on both sides, as in 'a', is inside.
        if (position - 1 > -1 && position + 1 < text.Length)
            if (text[position] == '\\')
            {
                // x, 0, u and U escapes are accepted when at least three more characters follow; a
                // simple escape such as '\n' needs a closing quote two places on.
                if (text[position - 1] == '\'')
                {
                    if (position + 3 < text.Length)
                        if (text[position + 1] == 'x' || text[position + 1] == '0' || text[position + 1] == 'u' || text[position + 1] == 'U')
                            return true;

                    if (position + 2 < text.Length && text[position + 2] == '\'')
                        return true;
                }
            }
            else if (text[position - 1] == '\\')
            {
                // The character follows a backslash that follows an opening quote; one of the
                // variable-length escape letters is accepted at once, any other needs a closing
                // quote right after it.
                if (position - 2 > -1 && text[position - 2] == '\'')
                {
                    if (position + 2 < text.Length)
                        if (text[position] == 'x' || text[position] == '0' || text[position] == 'u' || text[position] == 'U')
                            return true;

                    if (text[position + 1] == '\'')
                        return true;
                }
            }
            else if (text[position - 1] == '\'' && text[position + 1] == '\'')
                return true;

        return false;
    }
    //***********************************

    //***********************************
    // begin IsInString code
    //***********************************
    [DebuggerStepThrough]
    internal static bool IsInString(string text, int position)
    {
        // Text with no double quote cannot contain a string literal.
        if (text.IndexOf(Quote[0]) > -1)
        {
            bool temp = false;

            int temp2 = -1;

            // Toggles once for each double quote before position, so an odd count means inside: in
            // x = "a b" + c, 'b' at 7 follows one quote and is inside, while 'c' follows two and
            // is outside. The quote at position is not counted, so an opening quote reports
            // outside and a closing one inside.
            while ((temp2 = text.IndexOf(Quote[0], temp2 + 1)) < position && temp2 > -1)
                temp = !temp;

            return temp;
        }

        return false;
    }

    [DebuggerStepThrough]
    internal static bool IsInString(string text, int position, int start, bool invert)
    {
        text.IndexOf(Quote[0]);

        bool temp = false;

        // Counting starts after start, so quotes at or before start are ignored.
        int temp2 = start;

        while ((temp2 = text.IndexOf(Quote[0], temp2 + 1)) < position && temp2 > -1)
            temp = !temp;

        // invert flips the answer so that callers can ask whether a position is outside.
        if (invert)
            return !temp;
        else
            return temp;
    }
    //***********************************

    //***********************************
    // begin IsInLiteral code
    //***********************************
    [DebuggerStepThrough]
    internal static bool IsInLiteral(string text, int position)
    {
        // A char literal is checked first, then a double-quoted string.
        if (IsInCharLiteral(text, position))
            return true;

        if (IsInString(text, position))
            return true;

        return false;
    }
    //***********************************

    //***********************************
    // begin CharLiteralStart code
    //***********************************
    [DebuggerStepThrough]
    internal static int CharLiteralStart(string text, int position)
    {
        // Finds the nearest single quote strictly before position.
        int start = text.LastIndexOf('\'', position - 1);

        if (start > -1)
        {
            // A quote with a backslash before it is an escaped quote, so _g1228._g1237 continues
            // the search from two characters further back.
            if (start > 1 && text[start - 1] == '\\')
                return _g1228._g1237(text, '\'', start - 2);
            else
                return start;
        }

        return -1;
    }
    //***********************************

    //***********************************
    // begin CharLiteralEnd code
    //***********************************
    [DebuggerStepThrough]
    internal static int CharLiteralEnd(string text, int position)
    {
        // position is the opening quote. After a backslash, an x, 0, u or U escape ends at the
        // next single quote, and a simple escape such as '\n' ends at position + 3; without a
        // backslash, 'a' ends at position + 2.
        if (position + 1 < text.Length && text[position + 1] == '\\')
            if (position + 2 < text.Length)
            {
                if (text[position + 2] == 'x' || text[position + 2] == '0' || text[position + 2] == 'u' || text[position + 2] == 'U')
                    return text.IndexOf('\'', position + 2);

                if (position + 3 < text.Length && text[position + 3] == '\'')
                    return position + 3;
            }
            else
                return -1;
        else if (position + 2 < text.Length && text[position + 2] == '\'')
            return position + 2;

        return -1;
    }
    //***********************************

    //***********************************
    // begin StringLiteralEnd code
    //***********************************
    [DebuggerStepThrough]
    internal static int StringLiteralEnd(string text, int position)
    {
        int end;

        // position is the opening quote; each doubled quote is stepped over as an escape: in
        // "a""b" x the quote at 2 pairs with 3, and the quote at 5 closes the literal, so 5 is
        // returned.
        end = position;
        while ((end = text.IndexOf(Quote[0], end + 1)) > -1)
            if (end < text.Length - 1 && text[end + 1] == Quote[0])
                end++;
            else
                return end;

        // An unterminated literal gives -1.
        return -1;
    }
    //***********************************

    //***********************************
    // begin CountOccurrences code
    //***********************************
    [DebuggerStepThrough]
    internal static int CountOccurrences(string text, string find, bool includeStrings)
    {
        // Empty text has no occurrences.
        if (text.Length == 0)
            return 0;

        int count = 0;

        int index = -1;

        // The next search starts one past the last hit, so overlapping matches count: "aa" in
        // "aaa" gives 2.
        while ((index = IndexOfCaseSensitive(text, find, index + 1)) > -1)
            if (includeStrings)
                count++;
            else
                if (IsInString(text, index))
                {
                    // A hit inside a literal jumps to the literal's closing quote so further hits
                    // in it are not counted; an unterminated literal ends the count.
                    index = StringLiteralEnd(text, index);

                    if (index == -1)
                        break;
                }
                else
                    count++;

        return count;
    }

    [DebuggerStepThrough]
    internal static int CountOccurrences(string text, string find, bool partialMatch, bool includeStrings, bool caseSensitive)
    {
        if (text.Length == 0)
            return 0;

        int count = 0;

        int index = -1;

        while (true)
        {
            if (caseSensitive)
                index = IndexOfCaseSensitive(text, find, index + 1);
            else
                index = IndexOfIgnoreCase(text, find, index + 1);

            if (index <= -1)
                break;

            // A hit that is not a whole word is skipped, and the loop searches again from index +
            // 1.
            if (!partialMatch)
                if (!IsWholeWord(text, find, index))
                    continue;

            if (includeStrings)
                count++;
            else
            if (IsInString(text, index))
            {
                index = StringLiteralEnd(text, index);

                if (index == -1)
                    break;
            }
            else
                count++;
        }

        return count;
    }

    [DebuggerStepThrough]
    internal static int CountOccurrences(string text, char character, bool includeStrings)
    {
        if (text.Length == 0)
            return 0;

        int count = 0;

        int index = -1;

        while (true)
        {
            // Same counting as the string overloads, for one character with a case-sensitive
            // match.
            index = text.IndexOf(character, index + 1);

            if (index <= -1)
                break;

            if (includeStrings)
                count++;
            else
                if (IsInString(text, index))
                {
                    // A hit inside a literal jumps to the literal's closing quote, and an
                    // unterminated literal ends the count.
                    index = StringLiteralEnd(text, index);

                    if (index == -1)
                        break;
                }
                else
                    count++;
        }

        return count;
    }
    //***********************************

    //***********************************
    // begin CountLeadingChar code
    //***********************************
    [DebuggerStepThrough]
    internal static int CountLeadingChar(string text, char character, int start)
    {
        int count = 0;

        // Counts the character from start, stepping over whitespace between copies and stopping at
        // any other character: "* * x" with '*' gives 2.
        for (int index = start; index < text.Length; index++)
            if (text[index] == character)
                count++;
            else if (!char.IsWhiteSpace(text[index]))
                break;

        return count;
    }
    //***********************************

    //***********************************
    // begin NextNonBlankChar code
    //***********************************
    [DebuggerStepThrough]
    internal static char NextNonBlankChar(string text, int start)
    {
        // Only spaces and tabs are skipped; other whitespace is returned as a character.
        for (int index = start; index < text.Length; index++)
            if (text[index] != ' ' && text[index] != '\t')
                return text[index];

        // '\0' means only spaces and tabs, or nothing, remain from start.
        return '\0';
    }
    //***********************************

    //***********************************
    // begin NextNonBlankIndex code
    //***********************************
    [DebuggerStepThrough]
    internal static int NextNonBlankIndex(string text, int start)
    {
        for (int index = start; index < text.Length; index++)
            if (text[index] != ' ' && text[index] != '\t')
                return index;

        // -1 means no non-blank character remains from start.
        return -1;
    }
    //***********************************

    //***********************************
    // begin PreviousNonBlankChar code
    //***********************************
    [DebuggerStepThrough]
    internal static char PreviousNonBlankChar(string text, int start)
    {
        // Scans backwards from start, including start itself; '\0' means only blanks lie before
        // it.
        for (int index = start; index > -1; index--)
            if (text[index] != ' ' && text[index] != '\t')
                return text[index];

        return '\0';
    }
    //***********************************

    //***********************************
    // begin FirstWord code
    //***********************************
    [DebuggerStepThrough]
    internal static string FirstWord(string text)
    {
        // All leading whitespace is trimmed, but the word ends only at a space or tab.
        text = text.TrimStart();

        for (int index = 0; index < text.Length; index++)
            if (text[index] == ' ' || text[index] == '\t')
                return text.Substring(0, index);

        return text;
    }
    //***********************************

    //***********************************
    // begin LastWord code
    //***********************************
    [DebuggerStepThrough]
    internal static string LastWord(string text)
    {
        // All trailing whitespace is trimmed, and the word starts after the last space or tab.
        text = text.TrimEnd();

        for (int index = text.Length - 1; index > -1; index--)
            if (text[index] == ' ' || text[index] == '\t')
                return text.Substring(index + 1);

        return text;
    }
    //***********************************

    //***********************************
    // begin LeadingName code
    //***********************************
    [DebuggerStepThrough]
    internal static string LeadingName(string text)
    {
        text = text.TrimStart();

        if (text.Length == 0)
            return "";

        int length = text.Length;

        // Stops at the first delimiter other than '.', so a dotted name stays whole:
        // "System.Text(x" gives "System.Text".
        for (int index = 0; index <= text.Length - 1; index++)
            if (Delimiters.IndexOf(text[index]) > -1 && text[index] != '.')
            {
                length = index;

                break;
            }

        // Text that opens with a delimiter has no leading name.
        if (length is 0)
            return "";

        return text.Substring(0, length).Trim();
    }
    //***********************************

    //***********************************
    // begin TrailingName code
    //***********************************
    [DebuggerStepThrough]
    internal static string TrailingName(string text)
    {
        text = text.TrimEnd();

        if (text.Length is 0)
            return "";

        int length = text.Length;

        // length counts the characters after the last delimiter other than '.': "a = b.c" has a
        // space at 3, length 7 - 1 - 3 = 3, giving "b.c".
        for (int index = text.Length - 1; index > -1; index--)
            if (Delimiters.IndexOf(text[index]) > -1 && text[index] != '.')
            {
                length = text.Length - 1 - index;

                break;
            }

        // Text ending in a delimiter has no trailing name; text with none is returned whole.
        if (length is 0)
            return "";

        return text.Substring(text.Length - length, length).Trim();
    }
    //***********************************

    //***********************************
    // begin IsWholeWord code
    //***********************************
    [DebuggerStepThrough]
    internal static bool IsWholeWord(string text, string word, int position)
    {
        // The left boundary is checked only when the word does not itself start with a delimiter;
        // the start of the text counts as a boundary, so "abc" at 1 in "xabc" is rejected because
        // 'x' is not a delimiter.
        if (position > 0 && Delimiters.IndexOf(word[0]) == -1 && Delimiters.IndexOf(text[position - 1]) is -1)
            return false;

        // The right boundary works the same way: the end of the text counts as a boundary, and a
        // word ending in a delimiter needs no check.
        if (position + word.Length < text.Length && Delimiters.IndexOf(word[word.Length - 1]) == -1 && Delimiters.IndexOf(text[position + word.Length]) is -1)
            return false;

        return true;
    }
    //***********************************

    //***********************************
    // begin Repeat code
    //***********************************
    [DebuggerStepThrough]
    internal static string Repeat(int count, string value)
    {
        // A count of zero or less gives an empty string.
        string text = "";

        for (int index = 1; index <= count; index++)
            text += value;

        return text;
    }
    //***********************************

    //***********************************
    // begin PreviousIndent code
    //***********************************
    [DebuggerStepThrough]
    internal static string PreviousIndent(List<string> lines, int start)
    {
        // Walks up from start and takes the indent of the first line that is not blank, not the
        // literal "ignore", does not start with _g1888._g1891 after trimming, and is not picked
        // out by the '#' check on _g1228.
        for (int index = start; index >= 0; index--)
            if (lines[index].Trim().Length > 0 && lines[index] != "ignore" && !lines[index].TrimStart().StartsWith(_g1888._g1891, StringComparison.Ordinal) && !_g1228.Copyright_LorriVik_g1230(lines[index].TrimStart(), '#'))
                return LeadingWhitespace(lines[index]);

        return "";
    }
    //***********************************

    //***********************************
    // begin NextIndent code
    //***********************************
    [DebuggerStepThrough]
    internal static string NextIndent(List<string> lines, int start)
    {
        // Walks down from start and takes the indent of the first non-blank line.
        for (int index = start; index < lines.Count; index++)
            if (lines[index].Trim().Length > 0)
                return LeadingWhitespace(lines[index]);

        return "";
    }
    //***********************************

    //***********************************
    // begin Indentation code
    //***********************************
    [DebuggerStepThrough]
    internal static string Indentation(int levels)
    {
        // Joins _g1328._g1351 levels times; zero levels give an empty string.
        string text = "";

        for (int index = 1; index <= levels; index++)
            text += _g1328._g1351;

        return text;
    }
    //***********************************

    //***********************************
    // begin IndentWithTabs code
    //***********************************
    [DebuggerStepThrough]
    internal static string IndentWithTabs(string line)
    {
        // Acts only when _g153._g163 is true and the line contains the indent unit anywhere.
        if (_g153._g163 && line.IndexOf(_g1328._g1351, StringComparison.Ordinal) > -1)
        {
            // The indent is everything before the first non-whitespace character.
            int indentLength = line.Length - line.TrimStart().Length;

            // Only the indent is rewritten, so a unit inside the code after it stays; an indent of
            // two units becomes two tabs, and any leftover smaller than a unit is kept.
            if (indentLength > 0)
                return line.Substring(0, indentLength).Replace(_g1328._g1351, Tab) + line.Substring(indentLength);
        }

        return line;
    }
    //***********************************

    //***********************************
    // begin ReplaceIndent code
    //***********************************
    [DebuggerStepThrough]
    internal static void ReplaceIndent(ref string line, string oldIndent, string newIndent)
    {
        // Blank lines are left untouched.
        if (line.Trim().Length == 0)
            return;

        // Lines picked out by the '#' check on _g1228 keep their indent.
        if (_g1228.Copyright_LorriVik_g1230(line, '#'))
            return;

        // Only the length of the current indent is used, not its characters.
        int indentLength = LeadingWhitespace(line).Length;

        // When shrinking, a line indented past the old indent keeps its extra part after
        // newIndent; otherwise its indent is replaced entirely by newIndent.
        if (oldIndent.Length > newIndent.Length)
            if (indentLength > oldIndent.Length)
                line = newIndent + line.Substring(oldIndent.Length);
            else
                line = newIndent + line.TrimStart();
        else if (oldIndent.Length < newIndent.Length)
        {
            // When growing, the line is padded with as many spaces as the indents differ in
            // length, whatever characters newIndent holds; equal lengths change nothing.
            int difference = newIndent.Length - oldIndent.Length;

            line = line.PadLeft(line.Length + difference);
        }
    }
    //***********************************
    //***********************************
    // begin ExtraIndent code
    //***********************************
    [DebuggerStepThrough]
    internal static string ExtraIndent(string baseIndent, string line)
    {
        // The line must begin with baseIndent exactly.
        if (line.StartsWith(baseIndent, StringComparison.Ordinal))
        {
            string temp2 = LeadingWhitespace(line);

            // Returns only the whitespace past the base: base "  " with line "      x" gives "
            // ".
            if (temp2.Length > baseIndent.Length)
                return temp2.Substring(baseIndent.Length);
        }

        return "";
    }
    //***********************************

    //***********************************
    // begin RemoveLeadingBlanks code
    //***********************************
    [DebuggerStepThrough]
    internal static void RemoveLeadingBlanks(ref string text, int count)
    {
        // Removes count characters only if all of them are whitespace and the text is longer than
        // count, so a blank line of exactly count characters is left as it is.
        if (text.Length > count && text.Substring(0, count).Trim().Length == 0)
            text = text.Remove(0, count);
    }
    //***********************************

    //***********************************
    // begin InsertSpace code
    //***********************************
    [DebuggerStepThrough]
    internal static void InsertSpace(ref string text, int position)
    {
        // position must be a valid index; a space goes in before it only if neither it nor the
        // character before it is already a space.
        if (position > 0 && text[position] != ' ' && text[position - 1] != ' ')
            text = text.Insert(position, " ");
    }
    //***********************************
}
