/*
 * Provides string search and test helpers that fix ordinal or ordinal-ignore-case comparison and
 * check lengths first. When a search cannot succeed, they return -1 or false without calling the
 * framework method. The index helpers keep the string.IndexOf and LastIndexOf convention, where -1
 * means not found. Every helper reads from the receiver, so a null string throws
 * NullReferenceException.
 */
using System;
using System.Diagnostics;

internal static class Extensions
{
	#region String Methods
		
	/// <summary>
	/// Trim drops leading and trailing whitespace of every kind, but Replace then removes only
	/// interior space characters, so interior tabs survive: " a\tb c " becomes "a\tbc".
	/// </summary>
	[System.Diagnostics.DebuggerStepThroughAttribute]
	internal static string RemoveWhiteSpace(this string thisString)
	{
		return thisString.Trim().Replace(" ", "");
	}

	/// <summary>
	/// Both char tests return false on an empty string; the length check keeps the index at 0 or
	/// Length - 1 from throwing.
	/// </summary>
	[System.Diagnostics.DebuggerStepThroughAttribute]
	internal static bool StartsWith(this string thisString, char needChar)
	{
		return thisString.Length > 0 && thisString[0] == needChar;
	}

	[System.Diagnostics.DebuggerStepThroughAttribute]
	internal static bool EndsWith(this string thisString, char needChar)
	{
		return thisString.Length > 0 && thisString[thisString.Length - 1] == needChar;
	}

	/// <summary>
	/// The length precheck only short-circuits; an empty needString still matches any text, as with
	/// string.StartsWith.
	/// </summary>
	[System.Diagnostics.DebuggerStepThroughAttribute]
	internal static bool StartsWithOrdinal(this string thisString, string needString)
	{
		return thisString.Length >= needString.Length && thisString.StartsWith(needString, StringComparison.Ordinal);
	}

	[System.Diagnostics.DebuggerStepThroughAttribute]
	internal static bool EndsWithOrdinal(this string thisString, string needString)
	{
		return thisString.Length >= needString.Length && thisString.EndsWith(needString, StringComparison.Ordinal);
	}

	/// <summary>
	/// Returns -1 at once when the needle is longer than the text; otherwise case is ignored
	/// ordinally, so no culture rules apply.
	/// </summary>
	[System.Diagnostics.DebuggerStepThroughAttribute]
	internal static int IndexOfIgnoreCase(this string thisString, string needString)
	{
		return thisString.Length < needString.Length ? -1 : thisString.IndexOf(needString, StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>
	/// Returns -1 when the text cannot hold the needle at or after start, which also covers any
	/// start past the end that string.IndexOf would reject with an exception.
	/// </summary>
	[System.Diagnostics.DebuggerStepThroughAttribute]
	internal static int IndexOfIgnoreCase(this string thisString, string needString, int start)
	{
		return thisString.Length < start + needString.Length ? -1 : thisString.IndexOf(needString, start, StringComparison.OrdinalIgnoreCase);
	}

	[System.Diagnostics.DebuggerStepThroughAttribute]
	internal static string Trim(this string thisString)
	{
		return thisString.Trim();
	}

	[System.Diagnostics.DebuggerStepThroughAttribute]
	internal static int IndexOfOrdinal(this string thisString, string needString)
	{
		return thisString.Length < needString.Length ? -1 : thisString.IndexOf(needString, StringComparison.Ordinal);
	}

	/// <summary>
	/// Same guard as the ignore-case overload: "abcd" searched for "cd" from start 3 gives 4 &lt;
	/// 5, so -1 without searching.
	/// </summary>
	[System.Diagnostics.DebuggerStepThroughAttribute]
	internal static int IndexOfOrdinal(this string thisString, string needString, int start)
	{
		return thisString.Length < start + needString.Length ? -1 : thisString.IndexOf(needString, start, StringComparison.Ordinal);
	}

	/// <summary>
	/// The guard checks start and needle length only; count is passed through, so string.IndexOf
	/// still validates that start plus count stays inside the text.
	/// </summary>
	[System.Diagnostics.DebuggerStepThroughAttribute]
	internal static int IndexOfOrdinal(this string thisString, string needString, int start, int count)
	{
		return thisString.Length < start + needString.Length ? -1 : thisString.IndexOf(needString, start, count, StringComparison.Ordinal);
	}

	/// <summary>
	/// Only an empty text is short-circuited; an empty needString on non-empty text is left to
	/// string.LastIndexOf.
	/// </summary>
	[System.Diagnostics.DebuggerStepThroughAttribute]
	internal static int LastIndexOfOrdinal(this string thisString, string needString)
	{
		return thisString.Length == 0 ? -1 : thisString.LastIndexOf(needString, StringComparison.Ordinal);
	}

	/// <summary>
	/// A match found searching backward from start must end at or before start, which needs start
	/// &gt;= needle length - 1, so "ab" from start 0 gives -1 at once; start may equal the text
	/// length but not exceed it.
	/// </summary>
	[System.Diagnostics.DebuggerStepThroughAttribute]
	internal static int LastIndexOfOrdinal(this string thisString, string needString, int start)
	{
		return start < needString.Length - 1 ? -1 : thisString.Length < start ? -1 : thisString.LastIndexOf(needString, start, StringComparison.Ordinal);
	}

    [DebuggerStepThrough()]
    internal static int IndexOfChar(this string text, char value) {
        if (text.Length == 0) {
            return -1;
        }
        return text.IndexOf(value);
    }
    /// <summary>
    /// Returns -1 unless at least one character sits at or after startIndex: "ab" with startIndex 2
    /// gives -1.
    /// </summary>
    [DebuggerStepThrough()]
    internal static int IndexOfChar(this string text, char value, int startIndex) {
        if (text.Length < startIndex + 1) {
            return -1;
        }
        return text.IndexOf(value, startIndex);
    }
    /// <summary>
    /// As above, the guard does not consider count, which string.IndexOf checks.
    /// </summary>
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
    /// <summary>
    /// startIndex may equal the text length, meaning search from the end: "abc" with 3 searches
    /// backward from index 2, while a larger startIndex returns -1.
    /// </summary>
    [DebuggerStepThrough()]
    internal static int LastIndexOfChar(this string text, char value, int startIndex) {
        if (text.Length < startIndex) {
            return -1;
        }
        return text.LastIndexOf(value, startIndex == text.Length ? startIndex - 1 : startIndex);
    }

	#endregion
}
