/*
 * Holds the user-defined replacement rules and applies them to source text in four passes, split
 * by whether a rule is marked for end of line and whether its pattern spans a line break. The
 * static constructor loads the rules from TorbeLio.StringReplacementsList, and InitReplacements
 * reloads them after clearing the list. Each pass walks the shared StringReplacements list in
 * order, so an earlier rule's output becomes the input to later rules. On the main text, a rule
 * runs through Regex.Replace when flagged for regex, else through
 * Transformations.ReplaceAllowSpacing or ReplaceExact. A regex that throws is reported in a
 * message box, and the text stays as it was for that rule.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One replacement rule, with its fields set by the constructor in the same order as the serialized
/// flags parsed by InitReplacements.
/// </summary>
internal class StringReplacement
{
	internal string _matchPattern;
	internal string _replacePattern;
	internal bool _enable;
	/// <summary>
	/// Routes the rule to the StringsTransformDangerously passes instead of
	/// StringsTransformSingleLine and StringsTransformMultiLine.
	/// </summary>
	internal bool _replaceAtEndOfLine;
	internal bool _matchCase;
	/// <summary>
	/// Passed negated to Transformations; the regex path never reads it, and Regex.Replace replaces
	/// every match.
	/// </summary>
	internal bool _onlyFirstMatch;
	/// <summary>
	/// Lets the rule run on lines whose trimmed start is ReservedWords.TObject, which the
	/// line-based passes otherwise skip. It also enables the second-text replacement in the
	/// two-argument StringsTransformDangerously.
	/// </summary>
	internal bool _portIfCommentsRemain;
	/// <summary>
	/// Selects ReplaceAllowSpacing over ReplaceExact when _regexSupport is off; it is not read for
	/// the second text.
	/// </summary>
	internal bool _allSpacesOptional;
	internal bool _regexSupport;

    internal StringReplacement(string matchPattern, string replacePattern, bool enable, bool replaceAtEndOfLine, bool matchCase, bool onlyFirstMatch, bool portIfCommentsRemain, bool allSpacesOptional, bool regexSupport)
	{
		_matchPattern = matchPattern;
		_replacePattern = replacePattern;
		_enable = enable;
		_replaceAtEndOfLine = replaceAtEndOfLine;
		_matchCase = matchCase;
		_onlyFirstMatch = onlyFirstMatch;
		_portIfCommentsRemain = portIfCommentsRemain;
		_allSpacesOptional = allSpacesOptional;
		_regexSupport = regexSupport;
	}
}

internal static class UserStringReplacements
{
	/// <summary>
	/// '@' separates the serialized fields, so an '@' inside the replacement text is stored as this
	/// marker and restored in InitReplacements.
	/// </summary>
	internal const string AmpersandMarker = "DorbevoTempAmpersand";

	static UserStringReplacements()
	{
		StringReplacements = new List<StringReplacement>();
		InitReplacements();
	}

	internal static List<StringReplacement> StringReplacements;

	internal static void InitReplacements()
	{
		StringReplacements.Clear();
		foreach (KeyValuePair<string, string> pair in TorbeLio.StringReplacementsList)
		{
			string keyPattern = pair.Key;
			// Each value holds the replacement text followed by seven flags in constructor order,
			// e.g. "x@True@False@True@False@False@False@False" yields replacement "x" with enable
			// and matchCase set. Entries with any other field count are dropped silently,
			// including those with six or seven fields that pass the outer check.
			string[] replacedValues = pair.Value.Split('@');
			if (replacedValues.Length >= 6)
			{
				string adjustedValue = replacedValues[0].Replace(AmpersandMarker, "@");
				if (replacedValues.Length == 8)
				{
					// Convert.ToBoolean accepts only true or false in any letter case. Other text
					// throws FormatException, which is not caught here; raised during the static
					// constructor, it surfaces as TypeInitializationException.
					StringReplacements.Add(new StringReplacement(keyPattern, adjustedValue,
						Convert.ToBoolean(replacedValues[1]), Convert.ToBoolean(replacedValues[2]), Convert.ToBoolean(replacedValues[3]),
						Convert.ToBoolean(replacedValues[4]), Convert.ToBoolean(replacedValues[5]), Convert.ToBoolean(replacedValues[6]), Convert.ToBoolean(replacedValues[7])));
				}
			}
		}
	}

	/// <summary>
	/// Applies rules not marked for end of line whose raw pattern has neither a newline nor the
	/// two-character sequence backslash-n. Returns true only if the text differs by value from what
	/// it was on entry.
	/// </summary>
	internal static bool StringsTransformSingleLine(ref string text)
	{
		string textOld = text;
		for (int counter = 0; counter < StringReplacements.Count; ++counter)
		{
			if (!StringReplacements[counter]._replaceAtEndOfLine
				&& StringReplacements[counter]._matchPattern.IndexOfOrdinal("\\n") == -1 && StringReplacements[counter]._matchPattern.IndexOfOrdinal("\n") == -1)
			{
				StringReplacement repl = StringReplacements[counter];
				string replaceValue = MakeSpecialCharacters(repl._replacePattern); // transform possible "\n" and "\t" sequences
				if (repl._matchPattern.Length > 0 && repl._enable)
				{
					// A line whose trimmed start is ReservedWords.TObject is left alone unless the
					// rule has _portIfCommentsRemain.
					if (!text.TrimStart().StartsWithOrdinal(ReservedWords.TObject) || repl._portIfCommentsRemain)
					{
						// Regex.Replace replaces every match, so _onlyFirstMatch and
						// _allSpacesOptional have no effect on regex rules.
						if (repl._regexSupport)
						{
							try
							{
								text = System.Text.RegularExpressions.Regex.Replace(text, repl._matchPattern, replaceValue, repl._matchCase ? System.Text.RegularExpressions.RegexOptions.None : System.Text.RegularExpressions.RegexOptions.IgnoreCase);
							}
							catch
							{
								AppUI.DisplayMessageBox("The regex expression " + repl._matchPattern + " caused an exception.");
							}
						}
						else if (repl._allSpacesOptional)
						{
							Transformations.ReplaceAllowSpacing(ref text, repl._matchPattern, replaceValue, true, !repl._onlyFirstMatch, repl._matchCase);
						}
						else
						{
							Transformations.ReplaceExact(ref text, repl._matchPattern, replaceValue, true, !repl._onlyFirstMatch, repl._matchCase);
						}
					}
				}
			}
		}
		return textOld != text;
	}

	/// <summary>
	/// Passes the two-character sequences backslash-n, backslash-r and backslash-t through
	/// Transformations.Replace to turn them into newline, carriage return and tab.
	/// </summary>
	private static string MakeSpecialCharacters(string text)
	{
		Transformations.Replace(ref text, "\\n", "\n", true, true, true);
		Transformations.Replace(ref text, "\\r", "\r", true, true, true);
		Transformations.Replace(ref text, "\\t", "\t", true, true, true);
		return text;
	}

	/// <summary>
	/// Applies rules not marked for end of line whose pattern, after escape conversion, contains a
	/// newline, across the whole text at once; this complements the filter in
	/// StringsTransformSingleLine. No ReservedWords.TObject check is made here.
	/// </summary>
	internal static void StringsTransformMultiLine(ref string text)
	{
		if (StringReplacements.Count > 0)
		{
			// With any rule present, the text becomes LF-only and stays so on return, so a pattern
			// written with \n can match lines that ended in CRLF; replacement text is not
			// normalized.
			text = text.Replace("\r\n", "\n");
		}
		for (int counter = 0; counter < StringReplacements.Count; ++counter)
		{
			StringReplacement repl = StringReplacements[counter];
			if (!repl._replaceAtEndOfLine)
			{
				string matchValue = MakeSpecialCharacters(repl._matchPattern);
				string replaceValue = MakeSpecialCharacters(repl._replacePattern);
				if (matchValue.IndexOfOrdinal("\n") > -1)
				{
					// The pattern gets the same CRLF-to-LF normalization as the text so that both
					// sides agree.
					matchValue = matchValue.Replace("\r\n", "\n");
					if (matchValue.Length > 0 && repl._enable)
					{
						if (repl._regexSupport)
						{
							try
							{
								text = System.Text.RegularExpressions.Regex.Replace(text, matchValue, replaceValue, repl._matchCase ? System.Text.RegularExpressions.RegexOptions.None : System.Text.RegularExpressions.RegexOptions.IgnoreCase);
							}
							catch
							{
								AppUI.DisplayMessageBox("The regex expression " + matchValue + " caused an exception.");
							}
						}
						else if (repl._allSpacesOptional)
						{
							Transformations.ReplaceAllowSpacing(ref text, matchValue, replaceValue, true, !repl._onlyFirstMatch, repl._matchCase);
						}
						else
						{
							Transformations.ReplaceExact(ref text, matchValue, replaceValue, true, !repl._onlyFirstMatch, repl._matchCase);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Applies end-of-line rules whose raw pattern contains no newline to text, with the same
	/// ReservedWords.TObject gate as the single-line pass. When a rule also has
	/// _portIfCommentsRemain and text2 is not empty, it is applied to text2 as well. There the
	/// non-regex path always uses ReplaceExact, even with _allSpacesOptional set.
	/// </summary>
	internal static void StringsTransformDangerously(ref string text, ref string text2)
	{
		for (int counter = 0; counter < StringReplacements.Count; ++counter)
		{
			if (StringReplacements[counter]._replaceAtEndOfLine && StringReplacements[counter]._matchPattern.IndexOfOrdinal("\\n") == -1 && StringReplacements[counter]._matchPattern.IndexOfOrdinal("\n") == -1)
			{
				StringReplacement repl = StringReplacements[counter];
				string replaceValue = MakeSpecialCharacters(repl._replacePattern);
				if (repl._matchPattern.Length > 0 && repl._enable)
				{
					if (!text.TrimStart().StartsWithOrdinal(ReservedWords.TObject) || repl._portIfCommentsRemain)
					{
						if (repl._regexSupport)
						{
							try
							{
								text = System.Text.RegularExpressions.Regex.Replace(text, repl._matchPattern, replaceValue, repl._matchCase ? System.Text.RegularExpressions.RegexOptions.None : System.Text.RegularExpressions.RegexOptions.IgnoreCase);
							}
							catch
							{
								AppUI.DisplayMessageBox("The regex expression " + repl._matchPattern + " caused an exception.");
							}
						}
						else if (repl._allSpacesOptional)
						{
							Transformations.ReplaceAllowSpacing(ref text, repl._matchPattern, replaceValue, true, !repl._onlyFirstMatch, repl._matchCase);
						}
						else
						{
							Transformations.ReplaceExact(ref text, repl._matchPattern, replaceValue, true, !repl._onlyFirstMatch, repl._matchCase);
						}
						if (repl._portIfCommentsRemain && text2.Length > 0)
						{
							if (repl._regexSupport)
							{
								try
								{
									text2 = System.Text.RegularExpressions.Regex.Replace(text2, repl._matchPattern, replaceValue, repl._matchCase ? System.Text.RegularExpressions.RegexOptions.None : System.Text.RegularExpressions.RegexOptions.IgnoreCase);
								}
								catch
								{
									AppUI.DisplayMessageBox("The regex expression " + repl._matchPattern + " caused an exception.");
								}
							}
							else
							{
								Transformations.ReplaceExact(ref text2, repl._matchPattern, replaceValue, true, !repl._onlyFirstMatch, repl._matchCase);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Applies end-of-line rules whose converted pattern contains a newline to the whole text.
	/// Unlike StringsTransformMultiLine, it does not normalize CRLF, so a pattern such as a\nb does
	/// not match text whose line ends in CRLF.
	/// </summary>
	internal static void StringsTransformDangerously(ref string text)
	{
		for (int counter = 0; counter < StringReplacements.Count; ++counter)
		{
			StringReplacement repl = StringReplacements[counter];
			if (repl._replaceAtEndOfLine)
			{
				string matchValue = MakeSpecialCharacters(repl._matchPattern);
				string replaceValue = MakeSpecialCharacters(repl._replacePattern);
				if (matchValue.IndexOfOrdinal("\n") > -1 && matchValue.Length > 0 && repl._enable)
				{
					if (repl._regexSupport)
					{
						try
						{
							text = System.Text.RegularExpressions.Regex.Replace(text, matchValue, replaceValue, repl._matchCase ? System.Text.RegularExpressions.RegexOptions.None : System.Text.RegularExpressions.RegexOptions.IgnoreCase);
						}
						catch
						{
							AppUI.DisplayMessageBox("The regex expression " + matchValue + " caused an exception.");
						}
					}
					else if (repl._allSpacesOptional)
					{
						Transformations.ReplaceAllowSpacing(ref text, matchValue, replaceValue, true, !repl._onlyFirstMatch, repl._matchCase);
					}
					else
					{
						Transformations.ReplaceExact(ref text, matchValue, replaceValue, true, !repl._onlyFirstMatch, repl._matchCase);
					}
				}
			}
		}
	}
}
