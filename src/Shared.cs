/*
 * Holds shared state and helpers for code conversion: a handler that shows thread exception
 * messages, two holders of source-line text, and the static SharedHelpers class. SharedHelpers
 * keeps process-wide mutable state (the indent string, a set of used non-base item names and a
 * temp-variable counter), and callers clear it between runs through ResetUsedItems and
 * ResetTempVarCounter. Its collection tables answer whether a .NET, Java or C++ type name is
 * generic and indexable. Other helpers rewrite initializer and new-expressions in place through
 * ref strings, classify literal values, track conditional-compilation blocks, and encode, decode
 * and check flag strings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Copyright_LorriVik;
using InstantCSharp;
using System.Diagnostics;
using System.Threading;

internal class ThreadExceptionHandler
{
	/// <summary>
	/// DebuggerHidden keeps the debugger from stepping into or stopping inside this handler.
	/// </summary>
	[DebuggerHidden]
	internal void OnThreadException(object sender, ThreadExceptionEventArgs t)
	{
		// Calls BusyCursor.Reset only while AppUI.EnvIsBatchConversion is false, before the message is shown.
		if (!AppUI.EnvIsBatchConversion)
		{
			BusyCursor.Reset();
		}
		Exception c = t.Exception;

		// Only the exception's Message is shown, after "Exception:", a newline and a tab; the
		// stack trace and any inner exception are not included.
		string e = "Exception:" + '\n' + "\t" + c.Message;

		AppUI.DisplayApplicationErrorMessageBox(e);
	}
}

// Code that represents a source line
internal class CodeLine
{
	/// <summary>
	/// The three fields are stored exactly as passed, and nothing checks that the trimmed and
	/// code-only forms agree with Line.
	/// </summary>
	internal string Line;
	internal string TrimmedLine; // just the trimmed version, no indents
	internal string CodeOnly; // no indents, no continuations

	internal CodeLine(string line, string trimmedLine, string codeOnly)
	{
		Line = line;
		TrimmedLine = trimmedLine;
		CodeOnly = codeOnly;
	}
}

// a copy of a source line so it can be passed around
internal class SourceLineSnapshot
{
	internal string Line;
	internal string TrimmedLine;
	internal string CodeOnly;
	internal string Comment; // empty string if there is no comment
	internal bool HasComment;
	internal int CommentPosition;
	internal string Constructors;
	internal List<string> MoreComments;
	internal List<string> SavedLines;

	/// <summary>
	/// Besides the line texts, the snapshot records values of static converter state as they are at
	/// construction time. The comment must not be null, since its Length is read.
	/// </summary>
	internal SourceLineSnapshot(string line, string trimmedLine, string codeOnly, string comment)
	{
		Line = line;
		TrimmedLine = trimmedLine;
		CodeOnly = codeOnly;
		HasComment = (comment.Length > 0);
		CommentPosition = StaticVars.GetTypeArgumentCount(comment);
		Comment = comment;
		Constructors = PreprocessDirectiveStack.TypeAndNamespaceNesting;
		// MoreComments takes what HandledNamespaces yields without building a new list, unlike
		// SavedLines below.
		MoreComments = NestedTypeQualifier.HandledNamespaces;
		if (PreprocessDirectiveStack.GenericMethodParameters == null)
		{
			SavedLines = null;
		}
		else
		{
			// A new list is built, so later changes to GenericMethodParameters do not show in this
			// snapshot.
			SavedLines = new List<string>(PreprocessDirectiveStack.GenericMethodParameters);
		}
	}
}

internal static class SharedHelpers
{
	internal const string IgnoreFlag = "ignore";
	internal const string TempFlagPrefix = "DorbevoTempFlag_";
	internal const string BypassFurtherConversion = "DorbevoBypassFurtherConversion";
	internal const string DocCommentStart = "Dorbevo_doc_comment_start";
	internal const string DocCommentBody = "Dorbevo_doc_comment_body";
	internal const string DocCommentEnd = "Dorbevo_doc_comment_end";

	/// <summary>
	/// Set to TabSize spaces by the static constructor and replaceable through the Indent property.
	/// </summary>
	private static string indent;
	// keeps track of items that are used that are not part of the base language
	private static HashSet<string> usedNonBaseItems = new HashSet<string>();

	/// <summary>
	/// Each entry is (full name, generic, short name ambiguous, has indexer). The generic lookups
	/// scan in list order and return at the first generic entry whose short name matches, so the
	/// order of entries matters.
	/// </summary>
	private static readonly List<CollectionType> dotNetCollectionTypes = new List<CollectionType>() {new CollectionType("System.Collections.Generic.List", true, false, true), new CollectionType("System.Collections.Generic.IList", true, true, true), new CollectionType("System.Collections.Generic.Dictionary", true, false, true), new CollectionType("System.Collections.Generic.IDictionary", true, true, true), new CollectionType("System.Collections.Generic.SortedDictionary", true, false, true), new CollectionType("System.Collections.ObjectModel.Collection", true, false, true), new CollectionType("System.Collections.Generic.HashSet", true, false, false), new CollectionType("System.Collections.Generic.ICollection", true, true, false), new CollectionType("System.Collections.Generic.LinkedList", true, false, false), new CollectionType("System.Collections.Generic.Queue", true, true, false), new CollectionType("System.Collections.Generic.Stack", true, true, false), new CollectionType("System.Collections.Generic.IComparer", true, true, false), new CollectionType("System.Collections.Generic.IEnumerable", true, true, false), new CollectionType("System.Collections.Generic.IEnumerator", true, true, false), new CollectionType("System.Collections.ArrayList", false, true, true), new CollectionType("System.Collections.Hashtable", false, true, true), new CollectionType("System.Text.StringBuilder", false, true, true)};
	private static readonly List<CollectionType> javaCollectionTypes = new List<CollectionType>() {new CollectionType("java.util.AbstractList", true, false, true), new CollectionType("java.util.ArrayList", true, false, true), new CollectionType("java.util.List", true, false, true), new CollectionType("java.util.Vector", true, false, true), new CollectionType("java.util.Collection", true, false, true), new CollectionType("java.util.Map", true, false, true), new CollectionType("java.util.HashMap", true, false, true), new CollectionType("java.util.Hashtable", true, false, true), new CollectionType("java.util.EnumMap", true, false, true), new CollectionType("java.util.TreeMap", true, false, true), new CollectionType("java.util.HashSet", true, false, false), new CollectionType("java.util.Stack", true, false, false), new CollectionType("java.util.LinkedList", true, false, false), new CollectionType("java.util.Iterable", true, false, false), new CollectionType("java.util.Iterator", true, false, false), new CollectionType("java.util.Comparator", true, false, false), new CollectionType("java.lang.StringBuilder", true, false, false)};
	private static readonly List<CollectionType> cppCollectionTypes = new List<CollectionType>() {new CollectionType("std::map", true, false, true), new CollectionType("std::unordered_map", true, false, true), new CollectionType("std::vector", true, false, true), new CollectionType("std::stack", true, false, false), new CollectionType("std::queue", true, false, false), new CollectionType("std::deque", true, false, false), new CollectionType("std::list", true, false, false)};
	internal static string TempVarPrefix = "tempVar";
	private static int tempVarCounter = 0;

	/// <summary>
	/// Describes one known collection type; ShortName is derived from FullName once, in the
	/// constructor.
	/// </summary>
	private class CollectionType
	{
		public string FullName;
		public string ShortName;
		public bool IsGeneric;
		public bool ShortNameAmbiguous;
		public bool HasIndexer;

		public CollectionType(string fullName, bool isGeneric, bool shortNameAmbiguous, bool hasIndexer)
		{
			FullName = fullName;
			ShortName = GlobalMembers.GetLastMemberName(FullName);
			IsGeneric = isGeneric;
			ShortNameAmbiguous = shortNameAmbiguous;
			HasIndexer = hasIndexer;
		}
	}

	static SharedHelpers()
	{
		// With a TabSize of 4 this gives four spaces.
		indent = "".PadLeft(ConverterSettings.TabSize, ' ');
		ResetNamespaces();
	}

	private static void ResetNamespaces()
	{
	}

	internal static HashSet<string> UsedNonBaseItems
	{
		get
		{
			return usedNonBaseItems;
		}
	}

	/// <summary>
	/// Clears the recorded names, whether or not recording is switched on.
	/// </summary>
	internal static void ResetUsedItems()
	{
		usedNonBaseItems.Clear();
		if (PreprocessDirectiveStack.useGenericTypeParametersInConversion)
		{
			ResetNamespaces();
		}
	}

	internal static void AddUsedItem(string item)
	{
		// Recording happens only while useGenericTypeParametersInConversion is set; otherwise
		// every item is ignored.
		if (!PreprocessDirectiveStack.useGenericTypeParametersInConversion)
		{
			return;
		}

		if (item.Length > 0)
		{
			// Only the last member name is kept, and it is added only when it is non-empty and not
			// a converted-code keyword; the set already drops duplicates.
			string c = GlobalMembers.GetLastMemberName(item);

			// see if its a standard namespace, or has an identifier
			if (c.Length > 0 && !usedNonBaseItems.Contains(c) && !C_Sharp_Keywords.IsConvertedCodeKeyword(c))
			{
				usedNonBaseItems.Add(c);
			}
		}
	}

	internal static bool IsIndexedCollection(string typeName)
	{
		// Matches either the short or the full name among entries that have an indexer, and
		// ignores the ambiguity flag, so a short name shared by several types still counts.
		foreach (CollectionType c in dotNetCollectionTypes)
		{
			if (c.HasIndexer)
			{
				if (c.ShortName == typeName || c.FullName == typeName)
				{
					return true;
				}
			}
		}
		return false;
	}

	internal static bool IsGenericCollection(string typeName)
	{
		// A full-name match returns true. A short-name match returns the inverse of the ambiguity
		// flag, so the IList entry's short name gives false while its full name gives true.
		foreach (CollectionType c in dotNetCollectionTypes)
		{
			if (c.IsGeneric)
			{
				if (c.FullName == typeName)
				{
					return true;
				}

				if (c.ShortName == typeName)
				{
					return !c.ShortNameAmbiguous;
				}
			}
		}
		return false;
	}

	internal static bool IsIndexedGenericCollection(string typeName)
	{
		// Same as IsGenericCollection, but only entries that are both generic and indexed are
		// considered.
		foreach (CollectionType c in dotNetCollectionTypes)
		{
			if (c.IsGeneric && c.HasIndexer)
			{
				if (c.FullName == typeName)
				{
					return true;
				}

				if (c.ShortName == typeName)
				{
					return !c.ShortNameAmbiguous;
				}
			}
		}
		return false;
	}

	internal static bool IsIndexedGenericJavaCollection(string typeName)
	{
		// Same rule applied to the Java table, whose entries are all marked unambiguous, so a
		// short-name match of an indexed generic entry returns true.
		foreach (CollectionType c in javaCollectionTypes)
		{
			if (c.IsGeneric && c.HasIndexer)
			{
				if (c.FullName == typeName)
				{
					return true;
				}

				if (c.ShortName == typeName)
				{
					return !c.ShortNameAmbiguous;
				}
			}
		}
		return false;
	}

	internal static bool IsIndexedGenericCppCollection(string typeName)
	{
		// Same rule applied to the C++ table.
		foreach (CollectionType c in cppCollectionTypes)
		{
			if (c.IsGeneric && c.HasIndexer)
			{
				if (c.FullName == typeName)
				{
					return true;
				}

				if (c.ShortName == typeName)
				{
					return !c.ShortNameAmbiguous;
				}
			}
		}
		return false;
	}

	internal static string InitializeInstanceFieldsName
	{
		get
		{
			return "InitializeInstanceFields";
		}
	}

	/// <summary>
	/// Maps each character to one digit: 'o' to 1, '.' to 5, 'b' to 2 and anything else to 0, so
	/// the output has the same length as the input; "bob." becomes "2125".
	/// </summary>
	[DebuggerHidden]
	internal static string EncodeFlagChars(string text)
	{
		string c = "";
		char[] e = text.ToCharArray(0, text.Length);

		for (int i = 0; i < e.Length; i++)
		{
			if (e[i] == 'o')
			{
				c += "1";
			}
			else if (e[i] == '.')
			{
				c += "5";
			}
			else if (e[i] == 'b')
			{
				c += "2";
			}
			else
			{
				c += "0";
			}
		}

		return c;
	}

	/// <summary>
	/// Reverses the characters, so "abc" becomes "cba" and an empty string stays empty.
	/// </summary>
	[DebuggerHidden]
	private static string Reverse(string text)
	{
		char[] c = text.ToCharArray(0, text.Length);
		string e = "";

		Array.Reverse(c);

		for (int i = 0; i < c.Length; i++)
		{
			e += c[i].ToString();
		}

		return e;
	}

	/// <summary>
	/// Drops n characters from each end, where n is the length of StatusList.GetEllipsis(), then
	/// keeps every other character and reverses the result. With n of 3, "xxxa1b2c3yyy" gives
	/// "a1b2c3", then "abc", then "cba". A flag shorter than 2n makes Substring throw
	/// ArgumentOutOfRangeException.
	/// </summary>
	[DebuggerHidden]
	internal static string DecodeFlag(string flag)
	{
		int cDorbevoFlagLength = StatusList.GetEllipsis().Length;
		string c = Reverse(EveryOtherChar(flag.Substring(cDorbevoFlagLength, flag.Length - (cDorbevoFlagLength + cDorbevoFlagLength))));

		return c;
	}

	/// <summary>
	/// Keeps the characters at even indexes, because the toggle flips before the test and so keeps
	/// the first one; "abcde" gives "ace".
	/// </summary>
	[DebuggerHidden]
	internal static string EveryOtherChar(string text)
	{
		string c = "";
		bool e = false;

		for (var i = 0; i < text.Length; i++)
		{
			e = !e;
			if (e)
			{
				c += text[i];
			}
		}

		return c;
	}

	// prime numbers
	[DebuggerHidden]
	internal static bool IsPrime(int number)
	{
		// Trial division from 2 up to the square root. For 9 the root is 3, and 9 / 3 has no
		// fraction, so the result is false; for 7 the root is about 2.65, and 7 / 2 = 3.5, so the
		// result is true. For 0 to 3 the loop never runs, so they return true, and a negative
		// input gives NaN, so it also returns true.
		double j = Math.Sqrt(number);
		for (int i = 2; i <= j; i++)
		{
			double num2 = (double)number / i;
			if (Math.Floor(num2) == num2)
			{
				return false;
			}
		}
		return true;
	}

	internal static string Indent
	{
		get
		{
			return indent;
		}
		set
		{
			indent = value;
		}
	}

	// after converting to C#, the string is either C# or pseudo-C#
	// the order is important, since a boolean is numeric if 1 or 0.
	internal static bool IsValueRecognized(string value)
	{
		// The checks run in order and the first match wins. Any value made only of digits, dots,
		// spaces, parentheses and + - * / | & is accepted, so "(1 + 2) * 3" returns true before
		// any literal checks run.
		value = value.Trim();

		// a generated name is an unknown
		if (StringFunctions.IsNullLiteral(value))
		{
			return true; // by default
		}

		// unknown is definitely unknown
		if (value == Keywords.NullLiteral)
		{
			return true;
		}

		// one of these operators, no combination of them, no spaces in the variable name
		if (!StringFunctions.ContainsCharNotIn(value, ".0123456789 +-*/()|&"))
		{
			return true;
		}

		// types will have a parens off the end
		if (StringFunctions.IsStringLiteral(value))
		{
			return true;
		}

		// generated anonymous types
		if (StringFunctions.IsCharLiteral(value))
		{
			return true;
		}

		// generated types
		if (StringFunctions.IsCharStringLiteral(value))
		{
			return true;
		}

		if (NumberUtilities.IsTypedNumber(value))
		{
			return true;
		}

		if (NumberUtilities.IsHexLiteral(value))
		{
			return true;
		}

		if (NumberUtilities.IsOctalLiteral(value))
		{
			return true;
		}

		if (NumberUtilities.IsBinaryLiteral(value))
		{
			return true;
		}

		// Missing.Value
		if (App.SourceLanguage != CodeLanguage.JavaCode && value.IndexOf('.') > -1)
		{
			// Java sources skip this check, so these three endings are accepted only for other
			// source languages.
			if (Extensions.EndsWithOrdinal(value, "Missing.Value") || Extensions.EndsWithOrdinal(value, "Type.Missing") || Extensions.EndsWithOrdinal(value, "IntPtr.Zero"))
			{
				return true;
			}
		}

		// Each unqualified Keywords.Or word becomes '|', so an Or-chain and a '|'-chain are judged
		// the same way below.
		StringFunctions.ReplaceUnqualifiedWord(ref value, Keywords.Or, "|", true);

		// treat an alternative as a series
		if (value.IndexOf('|') > -1)
		{
			// Splitting happens only outside brackets. Every part must be a VB namespace member; a
			// single part that fails makes the whole value unrecognized.
			string[] c = StringFunctions.SplitOutsideBrackets(value, '|');
			foreach (string e in c)
			{
				if (!CommonConverter.IsVbNamespaceMember(e.Trim()))
				{
					return false;
				}
			}
			return true;
		}

		if (CommonConverter.IsVbNamespaceMember(value))
		{
			return true;
		}

		return false;
	}

	// generate a new temp variable
	internal static string NextTempVarName
	{
		get
		{
			// Reading this property changes state: it advances the counter first and skips names
			// that are already locals. After a reset the first read gives the bare prefix
			// "tempVar"; if that name is local, the counter moves to 2 and "tempVar2" is returned.
			tempVarCounter++;
			string c;
			while (GlobalVars.IsLocal(c = TempVarPrefix + (tempVarCounter > 1 ? tempVarCounter.ToString() : "")))
			{
				tempVarCounter++;
			}
			return c;
		}
	}

	internal static void ResetTempVarCounter()
	{
		// After this, the next NextTempVarName read returns the prefix without a number.
		tempVarCounter = 0;
	}

	// this replaces certain weird quotes with a standard one
	internal static void NormalizeQuotes(ref string text)
	{
		// Both curly quote characters are first turned into one marker, and the marker is then
		// replaced with a plain double quote.
		StringFunctions.ReplaceWord(ref text, "”", "WeirdCharMarker");
		StringFunctions.ReplaceWord(ref text, "“", "WeirdCharMarker");
		text = text.Replace("WeirdCharMarker", "\"");
	}

	// ordinal word for 1 to 15
	internal static string OrdinalWord(int i)
	{
		// Values outside 1 to 15, including 0 and negatives, fall through to an empty string.
		int cc = i;
		switch (cc)
		{
			case 1:
				return "First";
			case 2:
				return "Second";
			case 3:
				return "Third";
			case 4:
				return "Fourth";
			case 5:
				return "Fifth";
			case 6:
				return "Sixth";
			case 7:
				return "Seventh";
			case 8:
				return "Eighth";
			case 9:
				return "Ninth";
			case 10:
				return "Tenth";
			case 11:
				return "Eleventh";
			case 12:
				return "Twelfth";
			case 13:
				return "Thirteenth";
			case 14:
				return "Fourteenth";
			case 15:
				return "Fifteenth";
		}

		return "";
	}

	// remove empty parts of dictionaries in a statement
	internal static void RemoveEmptyInitializerParts(ref string code, string name, ComplexTypeKind kind, int openPos, ref int closePos)
	{
		// Rewrites the text between the curly at openPos and the one at closePos, which must be
		// its matching close, and updates closePos. An empty name leaves the code untouched.
		if (name.Length == 0)
		{
			return;
		}

		// get curlies
		string cCurliesVar = BracketHelper.GetBracketContents(code, openPos, BracketType.Curly).Trim();

		// if it's not empty
		if (cCurliesVar.Length > 0)
		{
			string cEmptyResult = "";

			// The ConversionTarget built from the name is used only to try coercing each element
			// value.
			ConversionTarget cRename = new ConversionTarget(name, cEmptyResult, "");

			// split the argument, resulting string
			string[] cSplit = StringFunctions.SplitOutsideBrackets(cCurliesVar, ',');
			// The elements are rebuilt into cOut joined by ", ". If any check below sets
			// bNeverRemove, cOut is discarded and the code is left as it was.
			string cOut = "";
			bool bNeverRemove = false;
			for (int j = 0; j < cSplit.Length; j++)
			{
				if (j > 0)
				{
					cOut += ", ";
				}
				string cTempVar = cSplit[j].Trim();

				// A nested {...} element of an array is handled by recursion on its own text, with
				// 0 and its last index as the curly positions, and the rewritten text is appended.
				if (kind == ComplexTypeKind.ArrayType && Extensions.StartsWith(cTempVar, '{') && Extensions.EndsWith(cTempVar, '}'))
				{
					int intLocal = cTempVar.Length - 1;
					RemoveEmptyInitializerParts(ref cTempVar, name, kind, 0, ref intLocal);
					cOut += cTempVar;
					continue;
				}

				// if it is not a comma separated value, stop
				if (kind == 0 && Extensions.StartsWith(cTempVar, '{'))
				{
					bNeverRemove = true;
					break;
				}

				// if it is not a curly initializer, stop
				if (kind == ComplexTypeKind.DictionaryType)
				{
					if (!Extensions.StartsWith(cTempVar, '{') || !Extensions.EndsWith(cTempVar, '}'))
					{
						bNeverRemove = true;
						break;
					}
				}

				// split apart the initial {} for the comma separated values into a string pair
				string[] cSplit2 = null;
				string cTempVar2;
				// Array elements and elements of kind zero are coerced whole; dictionary elements
				// must be {key, value} with exactly two parts, and only the value is coerced.
				if (kind == 0 || kind == ComplexTypeKind.ArrayType)
				{
					cTempVar2 = cTempVar;
				}
				else
				{
					// remove the curley (pretty lax, doesn't have to be balanced)
					string cInterior = BracketHelper.GetBracketContents(cTempVar, 0, cTempVar.Length - 1);
					if (cInterior.Length > 0)
					{
						cSplit2 = StringFunctions.SplitOutsideBrackets(cInterior, ',');
						if (cSplit2.Length == 2)
						{
							cTempVar2 = cSplit2[1].Trim();
						}
						else
						{
							bNeverRemove = true;
							break;
						}
					}
					else
					{
						bNeverRemove = true;
						break;
					}
				}

				cRename.TryCoerce(ref cTempVar2, "", false);

				if (kind == 0 || kind == ComplexTypeKind.ArrayType)
				{
					cOut += cTempVar2;
				}
				else
				{
					// The key is kept trimmed as it was, and the pair is rebuilt as "{key,
					// value}".
					cOut += ("{" + cSplit2[0].Trim() + ", " + cTempVar2 + "}");
				}
			}

			// This compares against the trimmed original, so a change in spacing alone also causes
			// a rewrite: "1,2" becomes "1, 2". After replacing the text, closePos is found again
			// because the length may have changed.
			if (!bNeverRemove && cOut != cCurliesVar)
			{
				StringFunctions.ReplaceAt(ref code, openPos + 1, closePos - openPos - 1, cOut);
				closePos = BracketHelper.FindMatchingClose(code, openPos, BracketType.Curly);
			}
		}
	}

	// remove unnecessary usages of the dictionary
	internal static void RemoveUnnecessaryDictionaryUsages(ref string code)
	{
		// Scans each unqualified Keywords.NewKeyword. Inside the switch, continue moves on to the
		// next match of the while loop, not to the next case.
		int i = -1;
		while ((i = StringFunctions.IndexOfUnqualifiedWord(code, Keywords.NewKeyword, i + 1, false, true)) > -1)
		{
			int j = i + Keywords.NewKeyword.Length;
			if (j == code.Length)
			{
				continue;
			}
			// property get 
			char cChar = StringFunctions.NextNonWhitespaceChar(code, j);
			// A '(' or '=' right after the keyword means the text is not a named member access, so
			// that match is skipped.
			switch (cChar)
			{
				case '(':
					// it's a function get or set
					continue;
				case '=':
					// it's a dictionary set
					continue;
				default:
					{
						// Reading starts one character past the keyword, so the gap after it,
						// usually a space, is skipped.
						string cMethodName = IdentifierHelper.GetLeadingQualifiedIdentifier(code.Substring(j + 1));
						if (cMethodName.Length == 0)
						{
							continue;
						}
						int cParen = code.IndexOf('(', i);
						if (cParen == -1)
						{
							continue;
						}
						// re go across the name
						int cParam = Extensions.IndexOfOrdinal(code, cMethodName, j + 1);
						// the name must be followed by a generic or an opening paren
						char c2 = StringFunctions.NextNonWhitespaceChar(code, cParam + cMethodName.Length);
						string cGenericVar;
						int opening;
						// Generic arguments are kept with their angle brackets, and a '(' must
						// follow the closing '>'; otherwise the match is skipped.
						if (c2 == '<')
						{
							// it's a generic
							int openAngle = code.IndexOf('<', cParam + cMethodName.Length);
							int closeAngle = BracketHelper.FindGenericClose(code, openAngle);
							if (StringFunctions.NextNonWhitespaceChar(code, closeAngle + 1) != '(')
							{
								continue;
							}
							opening = code.IndexOf('(', closeAngle + 1);
							cGenericVar = code.Substring(openAngle, 1 + closeAngle - openAngle);
						}
						else if (c2 == '(')
						{
							opening = cParen;
							cGenericVar = "";
						}
						else
						{
							continue;
						}

						int cOpeningCurly, cclose;
						// This may rewrite the code and move i and opening through ref. Only when
						// it returns true are the curly positions from its out values used to
						// convert the usage that follows.
						if (GlobalMembers.ParenthesizeBeforeMemberAccess(ref code, ref i, ref opening, out cOpeningCurly, out cclose))
						{
							string cMethodAlone = CommonConverter.ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression(cMethodName);
							VariableTypeInfo cUpdate = new VariableTypeInfo(cMethodAlone, cGenericVar, "", false, new IndexPairs(), false);
							int k = cclose + 1;

							// should be one curly to the right
							string cTempVar = IdentifierHelper.GetLeadingQualifiedIdentifier(code.Substring(k + 1));

							cUpdate.ConvertUsage(ref code, "", ref cOpeningCurly, ref k, "");
						}
					}
					break;
			}
		}
	}

	// debugging purposes only
	[Conditional("DEBUG")]
	internal static void DebugCheck()
	{
	}

	/// <summary>
	/// Because of Conditional("DEBUG"), calls to this overload and the one above, including
	/// evaluation of their arguments, are removed from builds without the DEBUG symbol.
	/// </summary>
	[Conditional("DEBUG")]
	internal static void DebugCheck(bool condition)
	{
	}

	// null and empty lists compare equal
	internal static bool ListsEqual<T>(List<T> first, List<T> second)
	{
		// both null
		if (first == null && second == null)
		{
			return true;
		}

		// if one is null, the other must be empty
		if (first == null && second.Count == 0)
		{
			return true;
		}

		if (second == null && first.Count == 0)
		{
			return true;
		}

		// Reached only when exactly one list is null and the other has items.
		if (first == null || second == null)
		{
			return false;
		}

		// both not null
		if (first.Count == second.Count)
		{
			// Compares the items in order using Equals, so [1, 2] against [2, 1] gives false; a
			// null list against an empty one gives true through the earlier checks.
			for (int i = 0; i < first.Count; i++)
			{
				if (!(first[i].Equals(second[i]) == true))
				{
					return false;
				}
			}
			return true;
		}
		return false;
	}

	internal static string ClassNamePlaceholder
	{
		get
		{
			return "<class name>";
		}
	}

	// a list of what lines to treat as comments
	internal static void TrackConditionalDirective(string line, List<string> lines, int index, Stack<ConversionState> blocks, ref ConversionState current)
	{
		// A VB target also accepts the capitalized forms. Because matching is by prefix, any
		// directive that starts with "#if" is handled here.
		if (Extensions.StartsWithOrdinal(line, "#if") || (App.TargetLanguage == CodeLanguage.VBCode && Extensions.StartsWithOrdinal(line, "#If")))
		{
			// When an else branch follows, current._g171 is pushed so that the else branch can
			// restore from it; otherwise null is pushed to keep the nesting depth.
			if (GlobalMembers.HasElseDirective(lines, index + 1))
			{
				blocks.Push(current._g171);
				return;
			}

			blocks.Push(null);
		}
		else if (Extensions.StartsWithOrdinal(line, "#else") || Extensions.StartsWithOrdinal(line, "#elif") || (App.TargetLanguage == CodeLanguage.VBCode && Extensions.StartsWithOrdinal(line, "#Else")))
		{
			if (blocks.Count > 0 && blocks.Peek() != null)
			{
				// Only a non-null top entry, one pushed for an #if that has an else, changes
				// current; the stack itself is not popped here.
				current = blocks.Peek()._g171;

			}
		}
		else if (Extensions.StartsWithOrdinal(line, "#endif") || (App.TargetLanguage == CodeLanguage.VBCode && Extensions.StartsWithOrdinal(line, "#End If")))
		{
			// An #endif that has no matching entry on the stack is ignored.
			if (blocks.Count > 0)
			{
				blocks.Pop();
			}
		}
	}

	// check if the string is a valid flag ID as opposed to just a coincidence
	[DebuggerHidden]
	internal static bool IsValidFlagId(string id)
	{
		// Requires exactly 15 characters. Positions 0 to 2 must be digits in strictly decreasing
		// order, positions 3 and 4 a two-digit prime, 5 and 6 identifier letters, 7 and 8 a
		// two-digit prime, 9 an even value, 10 to 12 identifier letters, and 13 below 14.
		// Characters 0 and 14 together must also form a prime, for example '1' and '3' give 13.
		if (id.Length == 15 && Char.IsDigit(id[0]) && Char.IsDigit(id[1]) && Char.IsDigit(id[2]))
		{
			// each of the first three digits is greater than the next
			if (NumberUtilities.ToInt(id[0].ToString()) > NumberUtilities.ToInt(id[1].ToString()))
			{
				if (NumberUtilities.ToInt(id[1].ToString()) > NumberUtilities.ToInt(id[2].ToString()))
				{
					if (Char.IsDigit(id[3]))
					{
						if (Char.IsDigit(id[4]))
						{
							// the digits 3-4 and 7-8 are prime numbers
							string c345 = id.Substring(3, 2);

							// A leading zero is read as a one-digit number, so "07" is tested as
							// 7. Because IsPrime accepts 0 and 1, "00" and "01" also pass.
							if (IsPrime(NumberUtilities.ToInt(c345)))
							{
								if (IdentifierHelper.IsIdentifierLetter(id[5]))
								{
									if (IdentifierHelper.IsIdentifierLetter(id[6]))
									{
										if (Char.IsDigit(id[7]))
										{
											if (Char.IsDigit(id[8]))
											{
												string c8910 = id.Substring(7, 2);

												if (IsPrime(NumberUtilities.ToInt(c8910)))
												{
													// char 9 is even
													if (NumberUtilities.ToInt(id[9].ToString()) % 2 == 0)
													{
														if (IdentifierHelper.IsIdentifierLetter(id[10]))
														{
															if (IdentifierHelper.IsIdentifierLetter(id[11]))
															{
																if (IdentifierHelper.IsIdentifierLetter(id[12]))
																{
																	// char 13 is less than char 14
																	if (NumberUtilities.ToInt(id[13].ToString()) < NumberUtilities.ToInt(id[14].ToString()))
																	{
																		// first and last digit together are a prime number
																		string czeber = id[0].ToString() + id[14].ToString();
																		if (IsPrime(NumberUtilities.ToInt(czeber)))
																		{
																			return true;
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		return false;
	}
}
