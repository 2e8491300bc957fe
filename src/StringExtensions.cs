/*
 * Extension methods on string that wrap the framework's search calls. The text searches use
 * ordinal comparison, and the methods add length and start checks that return -1 or false early
 * when no match can fit, without calling the framework in those cases. The char overloads use the
 * framework's own single-character search. Each method is marked so the debugger steps over it.
 */
using System;
using System.Diagnostics;

internal static class StringExtensions {
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over each marked method rather than into it.
    /// </summary>
    [DebuggerStepThrough()]
    internal static string RemoveSpaces(this string text) {
        // Trim strips leading and trailing whitespace, but Replace removes only the space
        // character, so inner tabs stay: " a\tb c " gives "a\tbc".
        return text.Trim().Replace(" ", "");
    }
    [DebuggerStepThrough()]
    internal static bool StartsWithChar(this string text, char value) {
        // The length test keeps an empty string from indexing position 0, which would throw.
        return text.Length > 0 && text[0] == value;
    }
    [DebuggerStepThrough()]
    internal static bool EndsWithChar(this string text, char value) {
        return text.Length > 0 && text[text.Length - 1] == value;
    }
    [DebuggerStepThrough()]
    internal static bool StartsWithOrdinal(this string text, string value) {
        // Returns false early when value is longer than text; the comparison is ordinal, so
        // culture rules do not apply.
        return text.Length >= value.Length && text.StartsWith(value, System.StringComparison.Ordinal);
    }
    [DebuggerStepThrough()]
    internal static bool EndsWithOrdinal(this string text, string value) {
        return text.Length >= value.Length && text.EndsWith(value, System.StringComparison.Ordinal);
    }
    [DebuggerStepThrough()]
    internal static int IndexOfOrdinal(this string text, string value) {
        if (text.Length < value.Length) {
            return -1;
        }
        return text.IndexOf(value, System.StringComparison.Ordinal);
    }
    [DebuggerStepThrough()]
    internal static int IndexOfOrdinal(this string text, string value, int startIndex) {
        // Returns -1 when no match can fit after startIndex: text of length 5, start 3 and a value
        // of length 3 need 6 characters, and 5 < 6.
        if (text.Length < startIndex + value.Length) {
            return -1;
        }
        return text.IndexOf(value, startIndex, System.StringComparison.Ordinal);
    }
    [DebuggerStepThrough()]
    internal static int IndexOfOrdinal(this string text, string value, int startIndex, int count) {
        // The guard uses only startIndex and the value's length; count is left to the framework's
        // own argument checks.
        if (text.Length < startIndex + value.Length) {
            return -1;
        }
        return text.IndexOf(value, startIndex, count, System.StringComparison.Ordinal);
    }
    [DebuggerStepThrough()]
    internal static int LastIndexOfOrdinal(this string text, string value) {
        // Empty text returns -1 without calling the framework.
        if (text.Length == 0) {
            return -1;
        }
        return text.LastIndexOf(value, System.StringComparison.Ordinal);
    }
    [DebuggerStepThrough()]
    internal static int LastIndexOfOrdinal(this string text, string value, int startIndex) {
        // A match ending at startIndex needs startIndex to be at least value.Length - 1: for
        // "abc", a start of 1 returns -1 because 1 < 2.
        if (startIndex < value.Length - 1) {
            return -1;
        }
        // A start past the length returns -1; a start equal to the length goes to the framework as
        // is.
        if (text.Length < startIndex) {
            return -1;
        }
        return text.LastIndexOf(value, startIndex, System.StringComparison.Ordinal);
    }
    [DebuggerStepThrough()]
    internal static int IndexOfChar(this string text, char value) {
        if (text.Length == 0) {
            return -1;
        }
        return text.IndexOf(value);
    }
    [DebuggerStepThrough()]
    internal static int IndexOfChar(this string text, char value, int startIndex) {
        // A start at or beyond the length returns -1, so for "ab" only starts 0 and 1 reach the
        // search.
        if (text.Length < startIndex + 1) {
            return -1;
        }
        return text.IndexOf(value, startIndex);
    }
    [DebuggerStepThrough()]
    internal static int IndexOfChar(this string text, char value, int startIndex, int count) {
        if (text.Length < startIndex + 1) {
            return -1;
        }
        return text.IndexOf(value, startIndex, count);
    }
    [DebuggerStepThrough()]
    internal static int LastIndexOfChar(this string text, char value) {
        if (text.Length == 0) {
            return -1;
        }
        return text.LastIndexOf(value);
    }
    [DebuggerStepThrough()]
    internal static int LastIndexOfChar(this string text, char value, int startIndex) {
        // A start equal to the length, which the framework's LastIndexOf rejects with an
        // exception for non-empty text, searches from the last character.
        if (text.Length < startIndex) {
            return -1;
        }
        // For "abc", a start of 3 becomes 2, so the search covers the whole string; a start of 4
        // has already returned -1 above.
        return text.LastIndexOf(value, startIndex == text.Length ? startIndex - 1 : startIndex);
    }
}
