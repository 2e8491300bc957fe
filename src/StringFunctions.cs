/*
 * Text helpers for rewriting source code: whole-word search and replace that can skip string
 * literals, recognition of string and character literals, case changes, and line and indentation
 * handling. Word searches use IsWholeWord, which treats the Delimiters set as word edges, and
 * IsInsideQuotes, which counts the double quotes before a position. Each Replace method loops on
 * its matching IndexOf method and restarts the search just after the inserted replacement. The
 * checked searches first ask HasWordOfLength, which keeps its word-length cache for the most
 * recent text in static fields shared by all callers.
 */
using System;
using System.Diagnostics;

internal static class StringFunctions
{
	internal const char LineFeed = '\n';
	internal const char CarriageReturn = '\r';
	internal const string Tab = "\t";
	internal const string Quote = "\"";
	/// <summary>
	/// Characters that end a word for IsWholeWord, and that end an identifier for FirstIdentifier
	/// and LastIdentifier, which exempt '.' so dotted names stay whole.
	/// </summary>
	private const string Delimiters = "\n\r\t {}[]().=,/<>+*-;:\"~^|?'";
	/// <summary>
	/// Set to CR LF by the static constructor; CollapseSpaces uses it to find where the first line
	/// ends.
	/// </summary>
	internal static readonly string NewLine;
	/// <summary>
	/// Stands in converted text where a line is to be split later, as between the clauses of a query.
	/// </summary>
	internal const string LineBreakMarker = "LineBreakMarker";
	/// <summary>
	/// Process-wide slot behind StoredText; no method in this class reads it.
	/// </summary>
	private static string storedText = "";
	/// <summary>
	/// Lengths of the word runs found in wordLengthsSource, rebuilt by HasWordOfLength whenever it
	/// is handed different text.
	/// </summary>
	private static System.Collections.Generic.HashSet<int> wordLengths = new System.Collections.Generic.HashSet<int>();

	/// <summary>
	/// The text that wordLengths describes; it is compared by value, so a later call with equal
	/// text reuses the set without rescanning.
	/// </summary>
	private static string wordLengthsSource = "";
	static StringFunctions()
	{
		NewLine = "" + '\r' + '\n';
	}

	[System.Diagnostics.DebuggerStepThrough()]
	internal static string GetLeadingWhitespace(string text)
	{
		// Only spaces and tabs count as indentation here; any other character, including other
		// whitespace, ends the prefix.
		for (int i = 0; i < text.Length; i++)
		{
			if (text[i] != ' ' && text[i] != '\t')
				return text.Substring(0, i);
		}
		// A line made only of spaces and tabs reaches this point, so it yields an empty indent
		// rather than the whole line.
		return "";
	}
	/// <summary>
	/// Plain accessor with no checks: whatever one caller stores, every later caller reads.
	/// </summary>
	internal static string StoredText
	{
		set
		{
			storedText = value;
		}
		get
		{
			return storedText;
		}
	}
	internal static string[] SplitLines(string text)
	{
		// When any LF is present the text is split on LF alone, so CR LF text keeps a trailing
		// '\r' on each line: "a\r\nb" gives "a\r" and "b". Text with only CR is split on CR.
		if (text.IndexOf('\n') > -1)
			return text.Split('\n');
		return text.Split('\r');
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static bool DiffersOnlyInCase(string first, string second)
	{
		// True only for strings of equal length that differ ordinally but match when case is
		// ignored: "Foo" and "foo" give true, while "foo" and "foo" give false.
		return first.Length == second.Length && first != second && string.Equals(first, second, StringComparison.OrdinalIgnoreCase);
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static bool EqualsIgnoreCase(string first, string second)
	{
		// The length test rejects unequal lengths before the case-insensitive comparison runs.
		return first.Length == second.Length && string.Equals(first, second, StringComparison.OrdinalIgnoreCase);
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static bool StartsWithWord(string text, string word)
	{
		// The prefix must match ignoring case and also end at a word edge: "Dim x" starts with
		// "Dim", but "Dimension" does not, because 'e' follows and is not a delimiter.
		return text.Length >= word.Length && text.StartsWith(word, StringComparison.OrdinalIgnoreCase) && IsWholeWord(text, word, 0);
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static bool StartsWithWord(string text, string word, bool skipBoundaryCheck, bool caseSensitive)
	{
		if (text.Length >= word.Length)
			return text.StartsWith(word, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) && (skipBoundaryCheck || IsWholeWord(text, word, 0));
		return false;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static bool EndsWithWord(string text, string word)
	{
		// start is where the suffix would begin; a negative value means the word is longer than
		// the text.
		int start = text.Length - word.Length;
		if (start < 0)
			return false;
		return text.EndsWith(word, StringComparison.OrdinalIgnoreCase) && IsWholeWord(text, word, start);
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static bool EndsWithWord(string text, string word, bool skipBoundaryCheck, bool caseSensitive)
	{
		int start = text.Length - word.Length;
		if (start < 0)
			return false;
		return text.EndsWith(word, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase) && (skipBoundaryCheck || IsWholeWord(text, word, start));
	}
	/// <summary>
	/// Prefix and suffix tests that ignore case but, unlike the word forms above, do not look at
	/// the characters next to the match.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough()]
	internal static bool StartsWith(string text, string value)
	{
		// The length test returns false early when value is longer than text.
		return text.Length >= value.Length && text.StartsWith(value, StringComparison.OrdinalIgnoreCase);
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static bool EndsWith(string text, string value)
	{
		return text.Length >= value.Length && text.EndsWith(value, StringComparison.OrdinalIgnoreCase);
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static bool EndsWith(string text, char value)
	{
		// Compares one character exactly, so case counts here, unlike the string overloads; empty
		// text gives false.
		return text.Length > 0 && text[text.Length - 1] == value;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static bool EndsWith(string text, string value, bool skipBoundaryCheck, bool caseSensitive)
	{
		// Goes through EndsWithWord, so unless skipBoundaryCheck is set the suffix must also begin
		// at a word edge.
		return EndsWithWord(text, value, skipBoundaryCheck, caseSensitive);
	}
	/// <summary>
	/// Plain ordinal searches: case counts, and string literals are searched too.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough()]
	internal static int IndexOf(string text, string value)
	{
		// When value is longer than text the result is -1 without a search.
		return text.Length < value.Length ? -1 : text.IndexOf(value, StringComparison.Ordinal);
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static int IndexOf(string text, string value, int startIndex)
	{
		// A start that leaves no room for value gives -1; startIndex must not be negative.
		return text.Length < startIndex + value.Length ? -1 : text.IndexOf(value, startIndex, StringComparison.Ordinal);
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static bool IsCharLiteral(string text)
	{
		// Accepts single-quoted text of three kinds: length 3 such as 'a'; length 4 whose second
		// character is a backslash, such as '\n'; or longer text whose third character is u or U,
		// or 0 when the source language is not C#, or x when the source language is not Java. For
		// the longer form only the quotes and that third character are examined.
		if (text.Length < 2)
			return false;
		if ((text[0] == '\'' && text[text.Length - 1] == '\'') && (text.Length == 3 || (text.Length == 4 && text[1] == '\\') || (text.Length > 4 && (text[2] == 'u' || ((App.SourceLanguage != CodeLanguage.CSharpCode) && text[2] == '0') || (App.SourceLanguage != CodeLanguage.JavaCode && text[2] == 'x') || text[2] == 'U'))))
			return true;
		return false;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static bool IsCharStringLiteral(string text)
	{
		// Accepts a one-character string literal, optionally followed by a c or C suffix: a
		// literal passing IsStringLiteral in three characters, four double quotes (a doubled quote
		// inside a literal), or a quoted pair of backslashes. The text is trimmed first, so
		// surrounding blanks do not matter.
		text = text.Trim();
		if (text.Length == 0)
			return false;
		if (text.Length == 4 && (text[text.Length - 1] == 'c' || text[text.Length - 1] == 'C') && IsStringLiteral(text.Substring(0, 3)))
			return true;
		if (text.Length == 3 && IsStringLiteral(text.Substring(0, 3)))
			return true;
		if (text.Length == 5 && (text[text.Length - 1] == 'c' || text[text.Length - 1] == 'C') && text.Substring(0, 4) == "\"\"\"\"")
			return true;
		if (text.Length == 4 && text == "\"\"\"\"")
			return true;
		if (text.Length == 5 && (text[text.Length - 1] == 'c' || text[text.Length - 1] == 'C') && text.Substring(0, 4) == "\"\\\\\"")
			return true;
		if (text.Length == 4 && text == "\"\\\\\"")
			return true;
		return false;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static bool IsNullLiteral(string text)
	{
		// Both null keyword constants are compared ignoring case, so either spelling of either
		// keyword returns true.
		if (EqualsIgnoreCase(text, Keywords.Null))
			return true;
		if (EqualsIgnoreCase(text, Keywords.Nothing))
			return true;
		return false;
	}
    [DebuggerStepThrough]
    internal static bool IsSpecialKeyword(string text)
    {
        // True for either boolean keyword constant, in any letter case.
        if (EqualsIgnoreCase(text, Keywords.True))
            return true;

        if (EqualsIgnoreCase(text, Keywords.False))
            return true;

        return false;
    }
    [DebuggerStepThrough]
    internal static string RemoveCharsNotIn(string text, string allowedChars)
    {
        // Walks from the end so each Remove leaves the positions still to be visited unchanged; it
        // gives the same result as KeepOnlyChars.
        string result = text;

        for (int index = result.Length - 1; index > -1; index--)
            if (allowedChars.IndexOf(result[index]) == -1)
                result = result.Remove(index, 1);

        return result;
    }
	[System.Diagnostics.DebuggerStepThrough()]
	internal static string ToLower(string text)
	{
		// Invariant-culture lowering, so the result does not depend on the current culture.
		return text.ToLowerInvariant();
	}
	/// <summary>
	/// Trims the text and collapses runs of blanks outside string literals to one.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough()]
	internal static string RemoveExtraSpaces(string text)
	{
		// Trim removes all whitespace at both ends; CollapseSpaces then handles runs of spaces
		// within the text.
		string result = text.Trim();
		CollapseSpaces(ref result);
		return result;
	}
	/// <summary>
	/// True when the list holds more than separators and blanks, so "a, b" and "a" do and " , " does not.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough()]
	internal static bool HasListContent(string text, string separator)
	{
		// separator must not be empty, since string.Replace rejects an empty value to find.
		return text.Replace(separator, "").Trim().Length > 0;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static bool IsStringLiteral(string text)
	{
		// Empty text is not a literal; otherwise the text must start and end with a double quote.
		if (text.Length == 0)
			return false;
		if (text[0] == '"' && text[text.Length - 1] == '"')
		{
			if (text.Length > 2)
			{
				// A concatenation such as "a" + "b" splits into parts at plus signs outside
				// brackets and quotes, and each trimmed part must itself be a literal.
				string[] parts = SplitOutsideBrackets(text, '+', false);
				if (parts.Length > 1)
				{
					foreach (string part in parts)
					{
						if (!IsStringLiteral(part.Trim()))
							return false;
					}
					return true;
				}
				// Four double quotes form the literal that holds one quote, accepted without the
				// scan below.
				if (text == "\"\"\"\"")
					return true;
				// Inside the outer quotes every quote must be doubled: "a""b" passes, while "a" x
				// "b" fails because the quote after a is followed by a space.
				string inner = text.Substring(1, text.Length - 2);
				int quoteIndex = -1;
				while ((quoteIndex = inner.IndexOf('"', quoteIndex + 1)) > -1)
				{
					if (quoteIndex < inner.Length - 1)
					{
						if (inner[quoteIndex + 1] == '"')
						{
							// Steps over the second quote of a doubled pair so the next search
							// starts past it.
							quoteIndex += 1;
						}
						else
						{
							return false;
						}
					}
				}
			}
			// Text of length 1 or 2 that starts and ends with a quote reaches here without the
			// inner checks.
			return true;
		}
		return false;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static void RemoveTrailingChar(ref string text, char trailing)
	{
		// Removes at most one trailing character, and only when it equals trailing exactly.
		if (text.Length > 0 && text[text.Length - 1] == trailing)
			text = text.Remove(text.Length - 1, 1);
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static string CapitalizeFirst(string text)
	{
		// Null and empty text are returned as they are; the first character is uppercased using
		// the current culture.
		if (string.IsNullOrEmpty(text))
			return text;
		if (text.Length == 1)
			return text.ToUpper();
		return "" + char.ToUpper(text[0]) + text.Substring(1);
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static string CapitalizeWords(string text)
	{
		// Uppercases the first character and each character that follows a space or a dot:
		// "foo.bar baz" becomes "Foo.Bar Baz".
		bool afterSpace = false;
		bool afterDot = false;
		for (int i = 0; i < text.Length; i++)
		{
			if (i == 0 || afterSpace || afterDot)
			{
				// Rebuilds the string for each changed character; the loop index still matches
				// because one character is replaced by one.
				text = text.Remove(i, 1).Insert(i, "" + text[i].ToString().ToUpper());
			}
			// The flags describe the character just handled, so they decide whether the next
			// character is changed.
			afterSpace = text[i] == ' ';
			afterDot = (!afterSpace && text[i] == '.');
		}
		return text;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static string LowercaseWords(string text)
	{
		// Mirror of CapitalizeWords that lowercases instead: "Foo.Bar Baz" becomes "foo.bar baz".
		bool afterSpace = false;
		bool afterDot = false;
		for (int i = 0; i < text.Length; i++)
		{
			if (i == 0 || afterSpace || afterDot)
			{
				text = text.Remove(i, 1).Insert(i, "" + text[i].ToString().ToLower());
			}
			afterSpace = text[i] == ' ';
			afterDot = (!afterSpace && text[i] == '.');
		}
		return text;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static bool ContainsCharNotIn(string text, string allowed)
	{
		for (int i = 0; i < text.Length; i++)
		{
			// Returns on the first character missing from allowed; empty text gives false.
			if (allowed.IndexOf(text[i]) == -1)
				return true;
		}
		return false;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static string KeepOnlyChars(string text, string allowed)
	{
		string result = text;
		// Walks from the end so Remove never shifts a character that has not been checked yet.
		for (int i = result.Length - 1; i > -1; i--)
		{
			if (allowed.IndexOf(result[i]) == -1)
			{
				result = result.Remove(i, 1);
			}
		}
		return result;
	}
	internal static bool HasWordOfLength(string text, int length)
	{
		// No word can be longer than the whole text.
		if (length > text.Length)
			return false;
		// Rebuilds the cache only when the text changes, so repeated searches in the same text
		// cost one scan.
		if (text != wordLengthsSource)
		{
			wordLengths.Clear();
			wordLengthsSource = text;
			int wordLength = 0;
			for (int i = 0; i < text.Length; i++)
			{
				switch (text[i])
				{
					// Each listed character ends the current run and records its length. The
					// double quote, backquote and line-break characters are not listed, so they
					// count toward a word's length.
					case ' ':
					case '\t':
					case '!':
					case '#':
					case '$':
					case '%':
					case '&':
					case '\'':
					case '(':
					case ')':
					case '*':
					case '+':
					case ',':
					case '-':
					case '.':
					case '/':
					case ':':
					case ';':
					case '<':
					case '=':
					case '>':
					case '?':
					case '[':
					case '\\':
					case ']':
					case '^':
					case '{':
					case '|':
					case '}':
					case '~':
						if (wordLength > 0)
						{
							wordLengths.Add(wordLength);
							wordLength = 0;
						}
						break;
					// An '@' at the start of a run counts as part of that word, so "@x" records 2;
					// inside a run it ends the word without being counted, so "a@b" records 1
					// twice.
					case '@':
						if (wordLength == 0)
							wordLength = wordLength + 1;
						else
						{
							wordLengths.Add(wordLength);
							wordLength = 0;
						}
						break;
					default:
						wordLength = wordLength + 1;
						break;
				}
			}
			// The last run has no closing separator and is recorded here.
			if (wordLength > 0)
				wordLengths.Add(wordLength);
		}
		return wordLengths.Contains(length);
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static string GetLeadingLiteral(string text)
	{
		// Text not starting with a double quote yields only its first character; text must not be
		// empty.
		if (text[0] != '"')
			return text[0].ToString();
		int quoteIndex = 0;
		while ((quoteIndex = text.IndexOf('"', quoteIndex + 1)) > -1)
		{
			// A quote that is the last character, or is not followed by another quote, closes the
			// literal: "a""b" & x yields "a""b".
			if (quoteIndex >= text.Length - 1 || text[quoteIndex + 1] != '"')
			{
				return text.Substring(0, quoteIndex + 1);
			}
			// Skips the second quote of a doubled pair.
			quoteIndex += 1;
		}
		// No closing quote: the whole text is returned.
		return text;
	}
	internal static string GetCodeLine(System.Collections.Generic.List<string> lines, int index)
	{
		try
		{
			// An index past the end yields an empty string.
			if (index < lines.Count)
			{
				// Removes the '\r' that SplitLines leaves on CR LF lines before the trailing
				// comment is split off; the comment itself is discarded.
				string line = lines[index].TrimEnd('\r');
				string comment;
				GlobalMembers.SplitTrailingComment(ref line, out comment);
				return line;
			}
		}
		catch
		{
		}
		return "";
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static bool IsEscaped(string text, int index)
	{
		bool escaped = false;
		// Counts the backslashes directly before index; an odd count means the character is
		// escaped. In a\\" the quote has two before it and is not escaped; in \" it has one and
		// is.
		for (int i = index - 1; i > -1; i--)
		{
			if (text[i] != '\\')
				break;
			escaped = !escaped;
		}
		return escaped;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static string GetTrailingStringLiteral(string text)
	{
		// Returns "" when the text does not end with a double quote; text must not be empty.
		if (text[text.Length - 1] != '"')
			return "";
		int quoteIndex = text.Length - 1;
		// Walks back over quotes, treating a doubled pair as part of the literal. For x = "a""b"
		// the last quote is at 9; the quote at 7 follows one at 6, so the search moves on and
		// stops at 4, giving "a""b".
		while ((quoteIndex = text.LastIndexOf('"', quoteIndex - 1)) > -1)
		{
			if (quoteIndex > 0 && text[quoteIndex - 1] == '"')
			{
				quoteIndex -= 1;
			}
			else
			{
				return text.Substring(quoteIndex);
			}
		}
		// No opening quote is found, so the whole text is returned.
		return text;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static int IndexOfTrailingStringLiteral(string text)
	{
		// Same backward scan as GetTrailingStringLiteral but returns the opening position: 4 for x
		// = "a""b". It returns -1 when the text does not end with a quote.
		if (text[text.Length - 1] != '"')
			return -1;
		int quoteIndex = text.Length - 1;
		while ((quoteIndex = text.LastIndexOf('"', quoteIndex - 1)) > -1)
		{
			if (quoteIndex > 0 && text[quoteIndex - 1] == '"')
			{
				quoteIndex -= 1;
			}
			else
			{
				return quoteIndex;
			}
		}
		// When the scan runs out of quotes the literal is taken to start at position 0.
		return 0;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static void ReplaceAt(ref string text, int start, int length, string replacement)
	{
		// A span that runs past the end leaves text unchanged.
		if (start + length > text.Length)
			return;
		text = text.Remove(start, length).Insert(start, replacement);
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static void ReplaceWord(ref string text, string find, string replacement, bool replaceAll)
	{
		// Case-insensitive, whole words only, outside double-quoted literals.
		int index = IndexOfInCode(text, find, 0);
		if (index > -1)
		{
			if (replaceAll)
			{
				do
				{
					text = text.Remove(index, find.Length).Insert(index, replacement);
					// The next search starts after the inserted text, so a replacement that
					// contains find is not matched again. Replacing "a" with "bb" in "a + a" gives
					// "bb + a", then the search from 2 finds 5 and gives "bb + bb".
					index = IndexOfInCode(text, find, index + replacement.Length);
				} while (index > -1);
			}
			else
			{
				text = text.Remove(index, find.Length).Insert(index, replacement);
			}
		}
	}
	/// <summary>
	/// Replaces every whole-word occurrence outside string literals, case-insensitively.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough()]
	internal static void ReplaceWord(ref string text, string find, string replacement)
	{
		ReplaceWord(ref text, find, replacement, true);
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static void ReplaceWord(ref string text, string find, string replacement, bool replaceAll, bool skipBoundaryCheck, bool caseSensitive)
	{
		// Same loop as the four-argument form, with boundary and case rules chosen by the caller;
		// matches inside quotes are always skipped.
		int index = IndexOfInCode(text, find, 0, skipBoundaryCheck, caseSensitive, false);
		if (index > -1)
		{
			if (replaceAll)
			{
				do
				{
					text = text.Remove(index, find.Length).Insert(index, replacement);
					index = IndexOfInCode(text, find, index + replacement.Length, skipBoundaryCheck, caseSensitive, false);
				} while (index > -1);
			}
			else
			{
				text = text.Remove(index, find.Length).Insert(index, replacement);
			}
		}
	}
	internal static void ReplaceUnqualifiedWordChecked(ref string text, string find, string replacement, bool replaceAll, bool caseSensitive)
	{
		// Matches directly after a '.' are skipped, and HasWordOfLength can rule out the whole
		// text before any search; after each replacement the text differs, so that cache is
		// rebuilt.
		int index = IndexOfUnqualifiedWordChecked(text, find, 0, caseSensitive);
		if (index > -1)
		{
			if (replaceAll)
			{
				do
				{
					text = text.Remove(index, find.Length).Insert(index, replacement);
					index = IndexOfUnqualifiedWordChecked(text, find, index + replacement.Length, caseSensitive);
				} while (index > -1);
			}
			else
			{
				text = text.Remove(index, find.Length).Insert(index, replacement);
			}
		}
	}
	internal static void ReplaceWordChecked(ref string text, string find, string replacement, bool replaceAll, bool caseSensitive)
	{
		// Like ReplaceUnqualifiedWordChecked but member accesses after a '.' are replaced too.
		int index = IndexOfWordChecked(text, find, 0, caseSensitive);
		if (index > -1)
		{
			if (replaceAll)
			{
				do
				{
					text = text.Remove(index, find.Length).Insert(index, replacement);
					index = IndexOfWordChecked(text, find, index + replacement.Length, caseSensitive);
				} while (index > -1);
			}
			else
			{
				text = text.Remove(index, find.Length).Insert(index, replacement);
			}
		}
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static void ReplaceUnqualifiedWord(ref string text, string find, string replacement, bool replaceAll)
	{
		// Case-insensitive, whole words, outside quotes, and not directly after a '.': in "Count +
		// list.Count" only the first Count is replaced.
		int index = IndexOfUnqualifiedWord(text, find, 0);
		if (index > -1)
		{
			if (replaceAll)
			{
				do
				{
					text = text.Remove(index, find.Length).Insert(index, replacement);
					index = IndexOfUnqualifiedWord(text, find, index + replacement.Length);
				} while (index > -1);
			}
			else
			{
				text = text.Remove(index, find.Length).Insert(index, replacement);
			}
		}
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static void ReplaceUnqualifiedWord(ref string text, string find, string replacement, bool replaceAll, bool skipBoundaryCheck, bool caseSensitive)
	{
		// Caller-chosen boundary and case rules; quoted text is always skipped.
		int index = IndexOfUnqualifiedWord(text, find, 0, skipBoundaryCheck, caseSensitive, false);
		if (index > -1)
		{
			if (replaceAll)
			{
				do
				{
					text = text.Remove(index, find.Length).Insert(index, replacement);
					index = IndexOfUnqualifiedWord(text, find, index + replacement.Length, skipBoundaryCheck, caseSensitive, false);
				} while (index > -1);
			}
			else
			{
				text = text.Remove(index, find.Length).Insert(index, replacement);
			}
		}
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static void ReplaceLastUnqualifiedWord(ref string text, string find, string replacement)
	{
		// Searches back from the last character, case-sensitive and whole-word, and replaces only
		// that one match; empty text is left unchanged.
		int index = LastIndexOfUnqualifiedWord(text, find, text.Length - 1, false, true);
		if (index > -1)
		{
			text = text.Remove(index, find.Length).Insert(index, replacement);
		}
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static void ReplaceWordAnywhere(ref string text, string find, string replacement, bool replaceAll)
	{
		// Whole-word and case-insensitive, but matches inside string literals are replaced as
		// well.
		int index = IndexOfWordAnywhere(text, find, 0);
		if (index > -1)
		{
			if (replaceAll)
			{
				do
				{
					text = text.Remove(index, find.Length).Insert(index, replacement);
					index = IndexOfWordAnywhere(text, find, index + replacement.Length);
				} while (index > -1);
			}
			else
			{
				text = text.Remove(index, find.Length).Insert(index, replacement);
			}
		}
	}

	[System.Diagnostics.DebuggerStepThrough()]
	internal static void ReplaceWordAnywhere(ref string text, string find, string replacement, bool replaceAll, bool skipBoundaryCheck, bool caseSensitive)
	{
		// Caller-chosen boundary and case rules, with matches inside string literals included.
		int index = IndexOfWordAnywhere(text, find, 0, skipBoundaryCheck, caseSensitive);
		if (index > -1)
		{
			if (replaceAll)
			{
				do
				{
					text = text.Remove(index, find.Length).Insert(index, replacement);
					index = IndexOfWordAnywhere(text, find, index + replacement.Length, skipBoundaryCheck, caseSensitive);
				} while (index > -1);
			}
			else
			{
				text = text.Remove(index, find.Length).Insert(index, replacement);
			}
		}
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static string GetReplacedWord(string text, string find, string replacement, bool replaceAll, bool skipBoundaryCheck, bool caseSensitive)
	{
		// Returns a new string and leaves text as it was; only matches outside quotes are
		// replaced.
		string result = text;
		ReplaceWord(ref result, find, replacement, replaceAll, skipBoundaryCheck, caseSensitive);
		return result;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static string[] SplitOutsideBrackets(string text, char separator, bool ignoreAngleBrackets = false)
	{
		System.Collections.Generic.List<string> parts = null;
		bool hasParts = false;
		char[] stops = new char[]{'\0','<','[','{','(','"'}; 
		// The first slot is overwritten with the separator, so the search stops at it and at each
		// opening bracket or quote.
		stops[0] = separator;
		int partStart = 0;
		int index = -1;
		// The first test keeps IndexOfAny from starting past the end once the last character has
		// been passed.
		while (index + 1 < text.Length && (index = text.IndexOfAny(stops, index + 1)) > -1)
		{
			if (text[index] == '"')
			{
				// Jumps to the closing quote, which treats doubled quotes as part of the literal;
				// an unclosed literal ends the scan, and the rest of the text joins the last part.
				index = IndexOfClosingQuote(text, index);
				if (index != -1)
				{
					continue;
				}
				break;
			}
			else if (text[index] == '<')
			{
				if (!ignoreAngleBrackets)
				{
					// Two BracketHelper lookups are tried in turn; if both give -1, the '<' is
					// taken as plain text and the scan goes on after it.
					int closing = BracketHelper.FindClosingAngleBracket(text, index);
					if (closing == -1)
					{
						closing = BracketHelper.FindGenericClose(text, index);
					}
					if (closing != -1)
					{
						index = closing;
					}
				}
			}
			else if (text[index] == '(')
			{
				// An unmatched bracket ends the scan, so the text from the last separator onward
				// becomes the final part.
				index = BracketHelper.FindMatchingClose(text, index, BracketType.Round);
				if (index != -1)
				{
					continue;
				}
				break;
			}
			else if (text[index] == '[')
			{
				index = BracketHelper.FindMatchingClose(text, index, BracketType.Square);
				if (index != -1)
				{
					continue;
				}
				break;
			}
			else if (text[index] == '{')
			{
				index = BracketHelper.FindMatchingClose(text, index, BracketType.Curly);
				if (index != -1)
				{
					continue;
				}
				break;
			}
			else
			{
				// A separator at top level: the text since the previous separator becomes a part.
				string part = text.Substring(partStart, index - partStart);
				if (!hasParts)
				{
					// The list is created only when the first separator is found.
					parts = new System.Collections.Generic.List<string>();
					hasParts = true;
				}
				parts.Add(part);
				partStart = index + 1;
			}
		}
		if (hasParts)
		{
			// The text after the last separator is the final part, so "a," gives "a" and an empty
			// string.
			parts.Add(text.Substring(partStart));
			return parts.ToArray();
		}
		return new string[]{text};
	}
	internal static int IndexOfUnqualifiedWordChecked(string text, string word, int startIndex, bool caseSensitive)
	{
		// A negative start or an empty word gives -1.
		if (startIndex < 0 || word.Length == 0)
			return -1;
		if (text.Length < startIndex + word.Length)
			return -1;
		// The cached word lengths give an early -1 when the text has no run as long as the word;
		// the check covers the whole text, not only from startIndex.
		if (!HasWordOfLength(text, word.Length))
			return -1;
		int index;
		if (caseSensitive)
		{
			index = text.IndexOf(word, startIndex, StringComparison.Ordinal);
		}
		else
		{
			index = text.IndexOf(word, startIndex, StringComparison.OrdinalIgnoreCase);
		}
		if (index == -1)
			return -1;
		do
		{
			// A match directly after a '.' is a member access and is passed over.
			if (!(index > 0 && text[index - 1] == '.'))
			{
				if (IsWholeWord(text, word, index) && !IsInsideQuotes(text, index))
					return index;
			}
			if (text.Length < index + word.Length)
				return -1;
			if (caseSensitive)
			{
				// The next search starts after the rejected match, so overlapping occurrences are
				// not tried.
				index = text.IndexOf(word, index + word.Length, StringComparison.Ordinal);
			}
			else
			{
				index = text.IndexOf(word, index + word.Length, StringComparison.OrdinalIgnoreCase);
			}
		} while (index != -1);
		return -1;
	}
	internal static int IndexOfWordChecked(string text, string word, int startIndex, bool caseSensitive)
	{
		if (startIndex < 0 || word.Length == 0)
			return -1;
		if (text.Length < startIndex + word.Length)
			return -1;
		// Same early rejection as IndexOfUnqualifiedWordChecked; unlike it, matches after a '.'
		// are accepted.
		if (!HasWordOfLength(text, word.Length))
			return -1;
		int index;
		if (caseSensitive)
		{
			index = text.IndexOf(word, startIndex, StringComparison.Ordinal);
		}
		else
		{
			index = text.IndexOf(word, startIndex, StringComparison.OrdinalIgnoreCase);
		}
		if (index == -1)
			return -1;
		do
		{
			if (IsWholeWord(text, word, index) && !IsInsideQuotes(text, index))
				return index;
			if (text.Length < index + word.Length)
				return -1;
			if (caseSensitive)
			{
				index = text.IndexOf(word, index + word.Length, StringComparison.Ordinal);
			}
			else
			{
				index = text.IndexOf(word, index + word.Length, StringComparison.OrdinalIgnoreCase);
			}
		} while (index != -1);
		return -1;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static int LastIndexOfInCode(string text, char find, int startIndex)
	{
		// A negative start or the null character gives -1.
		if (startIndex < 0 || find == 0)
			return -1;
		if (text.Length < startIndex)
			return -1;
		// Finds the last occurrence at or before startIndex, then steps back past any that lie
		// inside double quotes.
		int index = text.LastIndexOf(find, startIndex);
		if (index == -1)
			return -1;
		do
		{
			if (!IsInsideQuotes(text, index))
				return index;
			if (index <= 0)
				return -1;
			index = text.LastIndexOf(find, index - 1);
		} while (index != -1);
		return -1;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static int IndexOfInCode(string text, char find)
	{
		return IndexOfInCode(text, find, 0);
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static int IndexOfInCode(string text, char find, int startIndex, bool includeQuoted = false)
	{
		// No word-boundary test applies to single characters; only the quote test, which
		// includeQuoted switches off.
		if (startIndex < 0 || find == 0)
			return -1;
		// A start at or past the end gives -1.
		if (text.Length < startIndex + 1)
			return -1;
		int index = text.IndexOf(find, startIndex);
		if (index == -1)
			return -1;
		do
		{
			if (includeQuoted || !IsInsideQuotes(text, index))
				return index;
			if (text.Length < index + 1)
				return -1;
			index = text.IndexOf(find, index + 1);
		} while (index != -1);
		return -1;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static int IndexOfInCode(string text, string find, int startIndex)
	{
		if (startIndex < 0 || find.Length == 0)
			return -1;
		if (text.Length < startIndex + find.Length)
			return -1;
		int index = text.IndexOf(find, startIndex, StringComparison.OrdinalIgnoreCase);
		if (index == -1)
			return -1;
		do
		{
			if (IsWholeWord(text, find, index) && !IsInsideQuotes(text, index))
				return index;
			if (text.Length < index + find.Length)
				return -1;
			index = text.IndexOf(find, index + find.Length, StringComparison.OrdinalIgnoreCase);
		} while (index != -1);
		return -1;
	}
	/// <summary>
	/// Case-insensitive search outside string literals; skipBoundaryCheck also finds matches inside words.
	/// </summary>
	internal static int IndexOfInCode(string text, string find, int startIndex, bool skipBoundaryCheck)
	{
		return IndexOfInCode(text, find, startIndex, skipBoundaryCheck, false);
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static int IndexOfInCode(string text, string find, int startIndex, bool skipBoundaryCheck, bool caseSensitive, bool includeQuoted = false)
	{
		if (startIndex < 0 || find.Length == 0)
			return -1;
		if (text.Length < startIndex + find.Length)
			return -1;
		int index;

		if (caseSensitive)
		{
			index = text.IndexOf(find, startIndex, StringComparison.Ordinal);
		}
		else
		{
			index = text.IndexOf(find, startIndex, StringComparison.OrdinalIgnoreCase);
		}
		if (index == -1)
			return -1;
		do
		{
			// The boundary test comes first, then the quote test unless includeQuoted is set.
			if (skipBoundaryCheck || IsWholeWord(text, find, index))
			{
				if (includeQuoted || !IsInsideQuotes(text, index))
					return index;
			}
			if (text.Length < index + find.Length)
				return -1;
			if (caseSensitive)
			{
				index = text.IndexOf(find, index + find.Length, StringComparison.Ordinal);
			}
			else
			{
				index = text.IndexOf(find, index + find.Length, StringComparison.OrdinalIgnoreCase);
			}
		} while (index != -1);
		return -1;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static int IndexOfUnqualifiedWord(string text, string word, int startIndex)
	{
		if (startIndex < 0 || word.Length == 0)
			return -1;
		if (text.Length < startIndex + word.Length)
			return -1;
		int index = text.IndexOf(word, startIndex, StringComparison.OrdinalIgnoreCase);
		if (index == -1)
			return -1;
		do
		{
			if (!(index > 0 && text[index - 1] == '.'))
			{
				if (IsWholeWord(text, word, index) && !IsInsideQuotes(text, index))
					return index;
			}
			if (text.Length < index + word.Length)
				return -1;
			index = text.IndexOf(word, index + word.Length, StringComparison.OrdinalIgnoreCase);
		} while (index != -1);
		return -1;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static int IndexOfUnqualifiedWord(string text, string word, int startIndex, bool skipBoundaryCheck, bool caseSensitive, bool includeQuoted = false)
	{
		if (startIndex < 0 || word.Length == 0)
			return -1;
		if (text.Length < startIndex + word.Length)
			return -1;
		int index;

		if (caseSensitive)
		{
			index = text.IndexOf(word, startIndex, StringComparison.Ordinal);
		}
		else
		{
			index = text.IndexOf(word, startIndex, StringComparison.OrdinalIgnoreCase);
		}
		if (index == -1)
			return -1;
		do
		{
			// Only the single character before the match is checked for a dot.
			if (!(index > 0 && text[index - 1] == '.'))
			{
				if (skipBoundaryCheck || IsWholeWord(text, word, index))
				{
					if (includeQuoted || !IsInsideQuotes(text, index))
						return index;
				}
			}
			if (text.Length < index + word.Length)
				return -1;
			if (caseSensitive)
			{
				index = text.IndexOf(word, index + word.Length, StringComparison.Ordinal);
			}
			else
			{
				index = text.IndexOf(word, index + word.Length, StringComparison.OrdinalIgnoreCase);
			}
		} while (index != -1);
		return -1;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static int IndexOfWordAnywhere(string text, string word, int startIndex)
	{
		if (startIndex < 0 || word.Length == 0)
			return -1;
		if (text.Length < startIndex + word.Length)
			return -1;
		int index = text.IndexOf(word, startIndex, StringComparison.OrdinalIgnoreCase);
		if (index == -1)
			return -1;
		do
		{
			if (IsWholeWord(text, word, index))
				return index;
			if (text.Length < index + word.Length)
				return -1;
			index = text.IndexOf(word, index + word.Length, StringComparison.OrdinalIgnoreCase);
		} while (index != -1);
		return -1;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static int IndexOfWordAnywhere(string text, string word, int startIndex, bool skipBoundaryCheck, bool caseSensitive)
	{
		if (startIndex < 0 || word.Length == 0)
			return -1;
		if (text.Length < startIndex + word.Length)
			return -1;
		int index;
		if (caseSensitive)
		{
			index = text.IndexOf(word, startIndex, StringComparison.Ordinal);
		}
		else
		{
			index = text.IndexOf(word, startIndex, StringComparison.OrdinalIgnoreCase);
		}
		if (index == -1)
			return -1;
		do
		{
			if (skipBoundaryCheck || IsWholeWord(text, word, index))
				return index;
			if (text.Length < index + word.Length)
				return -1;
			if (caseSensitive)
			{
				index = text.IndexOf(word, index + word.Length, StringComparison.Ordinal);
			}
			else
			{
				index = text.IndexOf(word, index + word.Length, StringComparison.OrdinalIgnoreCase);
			}
		} while (index != -1);
		return -1;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static void CollapseSpaces(ref string text)
	{
		// Only spaces are trimmed here; tabs and other whitespace at the end stay.
		text = text.TrimEnd(new char[] {' '});
		if (text.Length == 0)
			return;
		// index starts after the leading spaces, so indentation is kept.
		int index = text.Length - text.TrimStart(new char[] {' '}).Length;
		int lineBreak = text.IndexOf(NewLine, StringComparison.Ordinal);
		// Each removal shortens a run by one and the search resumes at the same index, so "a    b"
		// shrinks step by step to "a b".
		while ((index = text.IndexOf("  ", index, StringComparison.Ordinal)) > -1)
		{
			// The search ends once it passes the position the first CR LF held before any removal.
			if (lineBreak > -1 && index > lineBreak)
				return;
			if (IsInsideQuotes(text, index))
			{
				// A double space inside a literal is kept; stepping one character on lets the
				// search continue past it. In   a   b  "x  y" the first run outside quotes shrinks
				// to one space and the one inside the quotes stays.
				index += 1;
			}
			else
			{
				text = text.Remove(index, 1);
			}
		}
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static int LastIndexOfInCode(string text, string word, int startIndex)
	{
		if (startIndex < 0 || word.Length == 0)
			return -1;
		// startIndex is the last position a match may cover, so a word needs at least word.Length
		// characters up to and including it.
		if (startIndex < word.Length - 1)
			return -1;
		if (text.Length < startIndex)
			return -1;
		// Case-insensitive, whole-word and outside quotes, searching back from startIndex.
		int index = text.LastIndexOf(word, startIndex, StringComparison.OrdinalIgnoreCase);
		if (index == -1)
			return -1;
		do
		{
			if (IsWholeWord(text, word, index) && !IsInsideQuotes(text, index))
				return index;
			if (index <= 0)
				return -1;
			// The next match must end before the rejected one starts; this returns -1 when too few
			// characters remain.
			if (index - 1 < word.Length - 1)
				return -1;
			if (text.Length < index - 1)
				return -1;
			index = text.LastIndexOf(word, index - 1, StringComparison.OrdinalIgnoreCase);
		} while (index != -1);
		return -1;
	}

	[System.Diagnostics.DebuggerStepThrough()]
	internal static int LastIndexOfInCode(string text, string word, int startIndex, bool skipBoundaryCheck, bool caseSensitive)
	{
		if (startIndex < 0 || word.Length == 0)
			return -1;
		if (startIndex < word.Length - 1)
			return -1;
		if (text.Length < startIndex)
			return -1;
		int index;
		if (caseSensitive)
		{
			index = text.LastIndexOf(word, startIndex, StringComparison.Ordinal);
		}
		else
		{
			index = text.LastIndexOf(word, startIndex, StringComparison.OrdinalIgnoreCase);
		}
		if (index == -1)
			return -1;
		do
		{
			// Boundary test first, unless skipped, then the quote test, which always applies.
			if (skipBoundaryCheck || IsWholeWord(text, word, index))
			{
				if (!IsInsideQuotes(text, index))
					return index;
			}
			if (index <= 0)
				return -1;
			if (index - 1 < word.Length - 1)
				return -1;
			if (text.Length < index - 1)
				return -1;
			if (caseSensitive)
			{
				index = text.LastIndexOf(word, index - 1, StringComparison.Ordinal);
			}
			else
			{
				index = text.LastIndexOf(word, index - 1, StringComparison.OrdinalIgnoreCase);
			}
		} while (index != -1);
		return -1;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static int LastIndexOfUnqualifiedWord(string text, string word, int startIndex)
	{
		if (startIndex < 0 || word.Length == 0)
			return -1;
		if (startIndex < word.Length - 1)
			return -1;
		if (text.Length < startIndex)
			return -1;
		int index = text.LastIndexOf(word, startIndex, StringComparison.OrdinalIgnoreCase);
		if (index == -1)
			return -1;
		do
		{
			if (!(index > 0 && text[index - 1] == '.'))
			{
				if (IsWholeWord(text, word, index) && !IsInsideQuotes(text, index))
					return index;
			}
			if (index <= 0)
				return -1;
			if (index - 1 < word.Length - 1)
				return -1;
			if (text.Length < index - 1)
				return -1;
			index = text.LastIndexOf(word, index - 1, StringComparison.OrdinalIgnoreCase);
		} while (index != -1);
		return -1;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static int LastIndexOfUnqualifiedWord(string text, string word, int startIndex, bool skipBoundaryCheck, bool caseSensitive)
	{
		if (startIndex < 0 || word.Length == 0)
			return -1;
		if (startIndex < word.Length - 1)
			return -1;
		if (text.Length < startIndex)
			return -1;
		int index;
		if (caseSensitive)
		{
			index = text.LastIndexOf(word, startIndex, StringComparison.Ordinal);
		}
		else
		{
			index = text.LastIndexOf(word, startIndex, StringComparison.OrdinalIgnoreCase);
		}
		if (index == -1)
			return -1;
		do
		{
			if (!(index > 0 && text[index - 1] == '.'))
			{
				if (skipBoundaryCheck || IsWholeWord(text, word, index))
				{
					if (!IsInsideQuotes(text, index))
						return index;
				}
			}
			if (index <= 0)
				return -1;
			if (index - 1 < word.Length - 1)
				return -1;
			if (text.Length < index - 1)
				return -1;
			if (caseSensitive)
			{
				index = text.LastIndexOf(word, index - 1, StringComparison.Ordinal);
			}
			else
			{
				index = text.LastIndexOf(word, index - 1, StringComparison.OrdinalIgnoreCase);
			}
		} while (index != -1);
		return -1;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static bool IsInCharLiteral(string text, int index)
	{
		// Decides from the characters next to index; the first and last positions always give
		// false.
		if (index - 1 > -1 && index + 1 < text.Length)
		{
			// On a backslash after an opening quote: an escape starting with x, 0, u or U needs
			// only three more characters to follow, since the closing quote is not looked for; a
			// simple escape such as '\n' needs the closing quote two places on.
			if (text[index] == '\\')
			{
				if (text[index - 1] == '\'')
				{
					if (index + 3 < text.Length)
					{
						if (text[index + 1] == 'x' || text[index + 1] == '0' || text[index + 1] == 'u' || text[index + 1] == 'U')
							return true;
					}
					if (index + 2 < text.Length && text[index + 2] == '\'')
						return true;
				}
			}
			else if (text[index - 1] == '\\')
			{
				// On the character after a backslash that follows a quote: the same escape letters
				// need two more characters after index, and otherwise the closing quote must come
				// next.
				if (index - 2 > -1 && text[index - 2] == '\'')
				{
					if (index + 2 < text.Length)
					{
						if (text[index] == 'x' || text[index] == '0' || text[index] == 'u' || text[index] == 'U')
							return true;
					}
					if (text[index + 1] == '\'')
						return true;
				}
			}
			else if (text[index - 1] == '\'' && text[index + 1] == '\'')
			{
				return true;
			}
		}
		return false;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static bool IsInsideQuotes(string text, int index)
	{
		// Counts the double quotes before index; an odd count means inside. For x = "a b" at index
		// 6 there is one quote before, so it is inside. Each quote toggles the state regardless of
		// what precedes it, so a doubled pair cancels out, and an opening quote itself counts as
		// outside.
		if (text.IndexOf('"', 0, index) > -1)
		{
			bool inside = false;
			int quoteIndex = -1;
			while ((quoteIndex = text.IndexOf('"', quoteIndex + 1)) < index && quoteIndex > -1)
			{
				inside = !inside;
			}
			return inside;
		}
		return false;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static bool IsInsideQuotes(string text, int index, int startIndex, bool invert)
	{
		text.IndexOf('"', 0, index);
		bool inside = false;
		int quoteIndex = startIndex;
		while ((quoteIndex = text.IndexOf('"', quoteIndex + 1)) < index && quoteIndex > -1)
		{
			inside = !inside;
		}
		if (invert)
			return !inside;
		return inside;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static bool IsInsideLiteral(string text, int index)
	{
		// The character-literal test runs before the double-quote test.
		if (IsInCharLiteral(text, index))
			return true;
		if (IsInsideQuotes(text, index))
			return true;
		return false;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static int IndexOfCharLiteralStart(string text, int index)
	{
		// The last single quote before index; if that quote follows a backslash, as in '\'', the
		// search goes one quote further back to reach the opening one.
		int quoteIndex = text.LastIndexOf('\'', index - 1);
		if (quoteIndex > -1)
		{
			if (quoteIndex > 1 && text[quoteIndex - 1] == '\\')
				return text.LastIndexOf('\'', quoteIndex - 2);
			return quoteIndex;
		}
		return -1;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static int IndexOfCharLiteralEnd(string text, int index)
	{
		if (index + 1 < text.Length && text[index + 1] == '\\')
		{
			if (index + 2 < text.Length)
			{
				if (text[index + 2] == 'x' || text[index + 2] == '0' || text[index + 2] == 'u' || text[index + 2] == 'U')
					return text.IndexOf('\'', index + 2);
			}
			if (index + 3 < text.Length && text[index + 3] == '\'')
				return index + 3;
		}
		else if (index + 2 < text.Length && text[index + 2] == '\'')
			return index + 2;
		return -1;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static int IndexOfClosingQuote(string text, int openingIndex)
	{
		// Doubled quotes are skipped as part of the literal: for "a""b" c with the opening at 0
		// the result is 5.
		int index = openingIndex;
		while ((index = text.IndexOf('"', index + 1)) > -1)
		{
			if (index < text.Length - 1 && text[index + 1] == '"')
			{
				index += 1;
			}
			else
			{
				return index;
			}
		}
		return -1;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static int CountOccurrences(string text, string find, bool includeQuoted)
	{
		// Ordinal, and the search resumes one character after each match, so overlapping matches
		// count: "aa" occurs twice in "aaa".
		if (text.Length == 0)
			return 0;
		int count = 0;
		int index = -1;
		while (true)
		{
			if (text.Length < index + 1)
				return -1;
			index = text.IndexOf(find, index + 1, StringComparison.Ordinal);
			if (index <= -1)
				break;
			if (includeQuoted)
			{
				count += 1;
			}
			else
			{
				// A match inside a literal is not counted and the search jumps to the next
				// unpaired quote; if none follows, counting stops with the total so far.
				if (IsInsideQuotes(text, index))
				{
					index = IndexOfClosingQuote(text, index);
					if (index != -1)
						continue;
					break;
				}
				count += 1;
			}
		}
		return count;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static int CountOccurrences(string text, string find, bool skipBoundaryCheck, bool includeQuoted, bool caseSensitive)
	{
		if (text.Length == 0)
			return 0;
		int count = 0;
		int index = -1;
		while (true)
		{
			if (text.Length < index + 1)
				return -1;
			if (caseSensitive)
			{
				index = text.IndexOf(find, index + 1, StringComparison.Ordinal);
			}
			else
			{
				index = text.IndexOf(find, index + 1, StringComparison.OrdinalIgnoreCase);
			}
			if (index <= -1)
				break;
			// A match that is not a whole word is passed over before the quote rule is applied.
			if (!skipBoundaryCheck)
			{
				if (!IsWholeWord(text, find, index))
					continue;
			}
			if (includeQuoted)
			{
				count += 1;
			}
			else
			{
				if (IsInsideQuotes(text, index))
				{
					index = IndexOfClosingQuote(text, index);
					if (index != -1)
						continue;
					break;
				}
				count += 1;
			}
		}
		return count;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static int CountOccurrences(string text, char find, bool includeQuoted)
	{
		if (text.Length == 0)
			return 0;
		int count = 0;
		int index = -1;
		while (true)
		{
			index = text.IndexOf(find, index + 1);
			if (index <= -1)
				break;
			if (includeQuoted)
			{
				count += 1;
			}
			else
			{
				if (IsInsideQuotes(text, index))
				{
					index = IndexOfClosingQuote(text, index);
					if (index != -1)
						continue;
					break;
				}
				count += 1;
			}
		}
		return count;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static int CountRepeatedChar(string text, char find, int startIndex)
	{
		int count = 0;
		// Counts find from startIndex, letting whitespace sit between copies, and stops at the
		// first other non-whitespace character: ") ) ;" with ')' from 0 gives 2.
		for (int i = startIndex; i < text.Length; i++)
		{
			if (text[i] == find)
			{
				count += 1;
			}
			else if (!char.IsWhiteSpace(text[i]))
				break;
		}
		return count;
	}
	/// <summary>
	/// The character at index, or '\0' when index lies outside the text.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough()]
	internal static char CharAt(string text, int index)
	{
		return index > -1 && index < text.Length ? text[index] : '\0';
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static char NextNonWhitespaceChar(string text, int startIndex)
	{
		// Returns '\0' when only whitespace remains or startIndex is at or past the end.
		for (int i = startIndex; i < text.Length; i++)
		{
			if (!char.IsWhiteSpace(text[i]))
				return text[i];
		}
		return '\0';
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static int IndexOfNextNonWhitespace(string text, int startIndex)
	{
		// Returns -1 when only whitespace remains or startIndex is at or past the end.
		for (int i = startIndex; i < text.Length; i++)
		{
			if (!char.IsWhiteSpace(text[i]))
				return i;
		}
		return -1;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static char PreviousNonWhitespaceChar(string text, int startIndex)
	{
		// Scans back from startIndex inclusive, which must be inside the text; '\0' when only
		// whitespace lies before.
		for (int i = startIndex; i > -1; i--)
		{
			if (!char.IsWhiteSpace(text[i]))
				return text[i];
		}
		return '\0';
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static string FirstWord(string text)
	{
		// An empty trim set makes TrimStart remove all leading whitespace; the word ends at the
		// next whitespace character.
		text = text.TrimStart(new char[]{});
		for (int i = 0; i < text.Length; i++)
		{
			if (char.IsWhiteSpace(text[i]))
				return text.Substring(0, i);
		}
		return text;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static string LastWord(string text)
	{
		// Mirror of FirstWord: all trailing whitespace is trimmed, then the text after the last
		// whitespace character is returned.
		text = text.TrimEnd(new char[]{});
		for (int i = text.Length - 1; i > -1; i--)
		{
			if (char.IsWhiteSpace(text[i]))
				return text.Substring(i + 1);
		}
		return text;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static string FirstIdentifier(string text)
	{
		text = text.TrimStart(new char[]{});
		if (text.Length == 0)
			return "";
		int length = text.Length;
		for (int i = 0; i <= text.Length - 1; i++)
		{
			// Stops at the first delimiter other than '.', so dotted names stay together:
			// "System.Text.Encoding(x)" gives "System.Text.Encoding"; text that starts with a
			// delimiter gives "".
			if (Delimiters.IndexOf(text[i]) > -1 && text[i] != '.')
			{
				length = i;
				break;
			}
		}
		if (length == 0)
			return "";
		return text.Substring(0, length).Trim();
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static string LastIdentifier(string text)
	{
		text = text.TrimEnd(new char[]{});
		if (text.Length == 0)
			return "";
		int length = text.Length;
		for (int i = text.Length - 1; i > -1; i--)
		{
			// Backward mirror of FirstIdentifier: "x = a.b.c" meets the space at 3, so length is 9
			// - 1 - 3 = 5 and "a.b.c" is returned; text ending in a delimiter, as in "f()", gives
			// "".
			if (Delimiters.IndexOf(text[i]) > -1 && text[i] != '.')
			{
				length = text.Length - 1 - i;
				break;
			}
		}
		if (length == 0)
			return "";
		return text.Substring(text.Length - length, length).Trim();
	}

	[System.Diagnostics.DebuggerStepThrough()]
	internal static bool IsWholeWord(string text, string word, int index)
	{
		// Each side counts as a boundary when it is the edge of the text, when the word's own end
		// character is a delimiter, or when the neighbouring character is one; so a word like "+"
		// always counts as whole. word must be non-empty and index inside the text.
		if (index > 0 && Delimiters.IndexOf(word[0]) == -1 && Delimiters.IndexOf(text[index - 1]) == -1)
			return false;
		if (index + word.Length < text.Length && Delimiters.IndexOf(word[word.Length - 1]) == -1 && Delimiters.IndexOf(text[index + word.Length]) == -1)
			return false;
		return true;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static string Repeat(int count, string value)
	{
		string result = "";
		// A count of zero or less gives "".
		for (int i = 1; i <= count; i++)
		{
			result += value;
		}
		return result;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static string GetPreviousIndentation(System.Collections.Generic.List<string> lines, int index)
	{
		for (int i = index; i >= 0; i += -1)
		{
			// Walks back from index inclusive, skipping blank lines, lines equal to "ignore",
			// lines whose trimmed start is the line-comment keyword, and lines that pass the '#'
			// test via Extensions.StartsWith; the first other line supplies the indent.
			if (lines[i].Trim().Length > 0 && lines[i] != "ignore" && !lines[i].TrimStart(new char[]{}).StartsWith(Keywords.LineCommentStart, StringComparison.Ordinal) && !Extensions.StartsWith(lines[i].TrimStart(new char[]{}), '#'))
				return GetLeadingWhitespace(lines[i]);
		}
		return "";
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static string GetNextIndentation(System.Collections.Generic.List<string> lines, int index)
	{
		// Walks forward from index inclusive; only blank lines are skipped here.
		for (int i = index; i < lines.Count; i++)
		{
			if (lines[i].Trim().Length > 0)
				return GetLeadingWhitespace(lines[i]);
		}
		return "";
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static string GetIndentation(int level)
	{
		string result = "";
		// Builds level copies of SharedHelpers.Indent; zero or less gives "".
		for (int i = 1; i <= level; i++)
		{
			result += SharedHelpers.Indent;
		}
		return result;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static string ConvertIndentationToTabs(string line)
	{
		// Acts only when ConverterSettings.LeadingWhiteSpaceTabs is set and the indent unit occurs
		// somewhere in the line; each whole unit in the leading whitespace becomes a tab, leftover
		// spaces stay, and the rest of the line is untouched.
		if (ConverterSettings.LeadingWhiteSpaceTabs && line.IndexOf(SharedHelpers.Indent, StringComparison.Ordinal) > -1)
		{
			int indentLength = line.Length - line.TrimStart(new char[]{}).Length;
			if (indentLength > 0)
			{
				return line.Substring(0, indentLength).Replace(SharedHelpers.Indent, "\t") + line.Substring(indentLength);
			}
		}
		return line;
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static void ReplaceIndentation(ref string line, string oldIndent, string newIndent)
	{
		// Blank lines and lines passing the '#' test are left as they are.
		if (line.Trim().Length == 0)
			return;
		if (Extensions.StartsWith(line, '#'))
			return;
		int indentLength = GetLeadingWhitespace(line).Length;
		if (oldIndent.Length > newIndent.Length)
		{
			// Shrinking with deeper indent swaps only the old unit and keeps the extra: old 8
			// spaces, new 4, and a line with 12 becomes 4 + 4 = 8. Indent no deeper than the old
			// unit is replaced entirely by newIndent.
			if (indentLength > oldIndent.Length)
			{
				line = newIndent + line.Substring(oldIndent.Length);
				return;
			}
			line = newIndent + line.TrimStart(new char[]{});
			return;
		}
		else if (oldIndent.Length < newIndent.Length)
		{
			// Growing pads with spaces by the difference whatever the current indent: old 4, new 8
			// adds 4 spaces. Equal lengths leave the line unchanged.
			int extra = newIndent.Length - oldIndent.Length;
			line = line.PadLeft(line.Length + extra, ' ');
		}
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static string GetExtraIndentation(string baseIndent, string line)
	{
		// The whitespace beyond baseIndent, when the line starts with it: base of 4 spaces and a
		// line indented 6 gives 2 spaces; otherwise "".
		if (line.StartsWith(baseIndent, StringComparison.Ordinal))
		{
			string indent = GetLeadingWhitespace(line);
			if (indent.Length > baseIndent.Length)
			{
				return indent.Substring(baseIndent.Length);
			}
		}
		return "";
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static void RemoveLeadingBlank(ref string text, int length)
	{
		// Removes the first length characters only when all are whitespace and more text follows
		// them.
		if (text.Length > length && text.Substring(0, length).Trim().Length == 0)
			text = text.Remove(0, length);
	}
	[System.Diagnostics.DebuggerStepThrough()]
	internal static void EnsureSpaceBefore(ref string text, int index)
	{
		// Inserts a space at index unless index is 0 or a space is already at index or just before
		// it; index must be inside the text.
		if (index > 0 && text[index] != ' ' && text[index - 1] != ' ')
			text = text.Insert(index, " ");
	}
}
