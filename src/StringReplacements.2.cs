/*
 * Loads replacement rules from a settings dictionary into a shared static list, then applies them
 * in four passes: single-line and multi-line, each before or after conversion. The single-line
 * passes take rules whose find text holds neither a newline nor a typed backslash-n; the
 * multi-line passes take rules whose find text contains a newline once unescaped. In every pass,
 * rules run in list order, each seeing the result of those before it. A regular expression that
 * throws is reported in a message box and skipped. The static constructor fills the list, and
 * calling LoadReplacements again refills it.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

internal static class StringReplacements {
    /// <summary>
    /// Stands in for '@' inside stored replacement text, because '@' separates the stored fields;
    /// LoadReplacements turns it back into '@', in the replace text only.
    /// </summary>
    internal const string TempAmpersand = "DorbevoTempAmpersand";
    internal static List<StringReplacement> Replacements;
    /// <summary>
    /// Runs once before the class is first used, so the list is filled before any Apply method
    /// reads it.
    /// </summary>
    static StringReplacements() {
        Replacements = new List<StringReplacement>();
        LoadReplacements();
    }
    internal static void LoadReplacements() {
        // Clearing first means a reload replaces the rules rather than adding duplicates.
        Replacements.Clear();
        string findText;
        string[] parts;
        string replaceText;
        // Each entry's key is the find text, and its value is the replace text followed by
        // '@'-separated flags.
        foreach (KeyValuePair<string, string> entry in TorbeLio.StringReplacementsList) {
            findText = entry.Key;
            parts = entry.Value.Split('@');
            // Only 7 or 8 parts produce a rule; 6 parts, or more than 8, pass this test but add
            // nothing.
            if (parts.Length >= 6) {
                replaceText = parts[0].Replace(TempAmpersand, "@");
                if (parts.Length == 8) {
                    // The eight parts are replace, enabled, after conversion, match case, partial
                    // word, comments, strings and regex; Convert.ToBoolean throws a
                    // FormatException on anything but a true or false string.
                    Replacements.Add(new StringReplacement(findText, replaceText, Convert.ToBoolean(parts[1]), Convert.ToBoolean(parts[2]), Convert.ToBoolean(parts[3]), Convert.ToBoolean(parts[4]), Convert.ToBoolean(parts[5]), Convert.ToBoolean(parts[6]), Convert.ToBoolean(parts[7])));
                } else if (parts.Length == 7) {
                    // Seven parts lack the after-conversion flag, so such a rule runs after
                    // conversion.
                    Replacements.Add(new StringReplacement(findText, replaceText, Convert.ToBoolean(parts[1]), true, Convert.ToBoolean(parts[2]), Convert.ToBoolean(parts[3]), Convert.ToBoolean(parts[4]), Convert.ToBoolean(parts[5]), Convert.ToBoolean(parts[6])));
                }
            }
        }
    }
    /// <summary>
    /// Applies the before-conversion single-line rules to one line and returns true only when the
    /// final line differs from the input.
    /// </summary>
    internal static bool ApplyBeforeConversionLine(ref string line) {
        string original = line;
        for (int index = 0; index < Replacements.Count; index++) {
            // Rules meant for the after pass or for multi-line matching are skipped here, whether
            // their newline is typed as backslash-n or is a real one.
            if (!Replacements[index].AfterConversion && Replacements[index].FindText.IndexOfOrdinal("\\n") == -1 && Replacements[index].FindText.IndexOfOrdinal("\n") == -1) {
                StringReplacement replacement = Replacements[index];
                string replaceText = UnescapeSpecialChars(replacement.ReplaceText);
                if (replacement.FindText.Length > 0 && replacement.Enabled) {
                    // TrimStart with an empty array trims leading whitespace, so an indented line
                    // starting with CommonConverter.VB_COMMENT still counts as a comment and is
                    // skipped unless the rule includes comments.
                    if (!line.TrimStart(new char[0]).StartsWithOrdinal(CommonConverter.VB_COMMENT) || replacement.IncludeComments) {
                        if (replacement.IsRegex) {
                            try {
                                // With MatchCase off the match ignores case; the find text is the
                                // pattern, and the unescaped replace text is the replacement.
                                line = Regex.Replace(line, replacement.FindText, replaceText, replacement.MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
                            } catch {
                                // The exception is swallowed after the message, so this rule
                                // leaves the line unchanged and the loop goes on.
                                AppUI.DisplayMessageBox("The regex expression " + replacement.FindText + " caused an exception.");
                            }
                        } else if (replacement.IncludeStrings) {
                            // When strings are included, ReplaceWordAnywhere is used, otherwise
                            // ReplaceWord; the word-match argument is the inverse of
                            // MatchPartialWord.
                            StringFunctions.ReplaceWordAnywhere(ref line, replacement.FindText, replaceText, true, !replacement.MatchPartialWord, replacement.MatchCase);
                        } else {
                            StringFunctions.ReplaceWord(ref line, replacement.FindText, replaceText, true, !replacement.MatchPartialWord, replacement.MatchCase);
                        }
                    }
                }
            }
        }
        return original != line;
    }
    /// <summary>
    /// Turns the typed pairs \n, \r and \t into newline, carriage return and tab, so a stored rule
    /// can hold control characters.
    /// </summary>
    private static string UnescapeSpecialChars(string text) {
        StringFunctions.ReplaceWordAnywhere(ref text, "\\n", "\n", true, true, true);
        StringFunctions.ReplaceWordAnywhere(ref text, "\\r", "\r", true, true, true);
        StringFunctions.ReplaceWordAnywhere(ref text, "\\t", "\t", true, true, true);
        return text;
    }
    /// <summary>
    /// Applies before-conversion rules whose find text contains a newline to the whole code at
    /// once.
    /// </summary>
    internal static void ApplyBeforeConversionMultiLine(ref string code) {
        if (Replacements.Count > 0) {
            // Whenever the list holds any rule, even a disabled one, the code is reduced to LF
            // line endings and leaves the method that way, so the normalized find texts below can
            // match across lines.
            code = code.Replace("\r\n", "\n");
        }
        for (int index = 0; index < Replacements.Count; index++) {
            StringReplacement replacement = Replacements[index];
            if (!replacement.AfterConversion) {
                string findText = UnescapeSpecialChars(replacement.FindText);
                string replaceText = UnescapeSpecialChars(replacement.ReplaceText);
                // A find typed as \r\n becomes CR LF on unescaping, then LF on the next line,
                // matching the normalized code.
                if (findText.IndexOfOrdinal("\n") > -1) {
                    findText = findText.Replace("\r\n", "\n");
                    if (findText.Length > 0 && replacement.Enabled) {
                        if (replacement.IsRegex) {
                            try {
                                code = Regex.Replace(code, findText, replaceText, replacement.MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
                            } catch {
                                AppUI.DisplayMessageBox("The regex expression " + findText + " caused an exception.");
                            }
                        } else if (replacement.IncludeStrings) {
                            StringFunctions.ReplaceWordAnywhere(ref code, findText, replaceText, true, !replacement.MatchPartialWord, replacement.MatchCase);
                        } else {
                            StringFunctions.ReplaceWord(ref code, findText, replaceText, true, !replacement.MatchPartialWord, replacement.MatchCase);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Applies the after-conversion single-line rules to a line and, for rules that include
    /// comments, also to its separate comment text.
    /// </summary>
    internal static void ApplyAfterConversionLine(ref string line, ref string comment) {
        for (int index = 0; index < Replacements.Count; index++) {
            if (Replacements[index].AfterConversion && Replacements[index].FindText.IndexOfOrdinal("\\n") == -1 && Replacements[index].FindText.IndexOfOrdinal("\n") == -1) {
                StringReplacement replacement = Replacements[index];
                string replaceText = UnescapeSpecialChars(replacement.ReplaceText);
                if (replacement.FindText.Length > 0 && replacement.Enabled) {
                    // The comment test here uses Keywords.LineCommentStart rather than the VB
                    // marker used in the before pass.
                    if (!line.TrimStart(new char[0]).StartsWithOrdinal(Keywords.LineCommentStart) || replacement.IncludeComments) {
                        if (replacement.IsRegex) {
                            try {
                                line = Regex.Replace(line, replacement.FindText, replaceText, replacement.MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
                            } catch {
                                AppUI.DisplayMessageBox("The regex expression " + replacement.FindText + " caused an exception.");
                            }
                        } else if (replacement.IncludeStrings) {
                            StringFunctions.ReplaceWordAnywhere(ref line, replacement.FindText, replaceText, true, !replacement.MatchPartialWord, replacement.MatchCase);
                        } else {
                            StringFunctions.ReplaceWord(ref line, replacement.FindText, replaceText, true, !replacement.MatchPartialWord, replacement.MatchCase);
                        }
                        // The comment is edited only when the rule includes comments and the
                        // comment is not empty.
                        if (replacement.IncludeComments && comment.Length > 0) {
                            if (replacement.IsRegex) {
                                try {
                                    comment = Regex.Replace(comment, replacement.FindText, replaceText, replacement.MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
                                } catch {
                                    AppUI.DisplayMessageBox("The regex expression " + replacement.FindText + " caused an exception.");
                                }
                            } else {
                                // A non-regex rule on a comment uses ReplaceWord even when
                                // IncludeStrings is set.
                                StringFunctions.ReplaceWord(ref comment, replacement.FindText, replaceText, true, !replacement.MatchPartialWord, replacement.MatchCase);
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Applies after-conversion rules whose unescaped find text contains a newline to the whole
    /// code.
    /// </summary>
    internal static void ApplyAfterConversionMultiLine(ref string code) {
        for (int index = 0; index < Replacements.Count; index++) {
            StringReplacement replacement = Replacements[index];
            if (replacement.AfterConversion) {
                string findText = UnescapeSpecialChars(replacement.FindText);
                string replaceText = UnescapeSpecialChars(replacement.ReplaceText);
                // Unlike the before pass, no line endings are rewritten here, so a find text with
                // CR LF matches only code that still has CR LF.
                if (findText.IndexOfOrdinal("\n") > -1 && findText.Length > 0 && replacement.Enabled) {
                    if (replacement.IsRegex) {
                        try {
                            code = Regex.Replace(code, findText, replaceText, replacement.MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
                        } catch {
                            AppUI.DisplayMessageBox("The regex expression " + findText + " caused an exception.");
                        }
                    } else if (replacement.IncludeStrings) {
                        StringFunctions.ReplaceWordAnywhere(ref code, findText, replaceText, true, !replacement.MatchPartialWord, replacement.MatchCase);
                    } else {
                        StringFunctions.ReplaceWord(ref code, findText, replaceText, true, !replacement.MatchPartialWord, replacement.MatchCase);
                    }
                }
            }
        }
    }
}
