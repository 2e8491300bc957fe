/*
 * Static helpers for processing code text. Three tables of known collection types (.NET, Java,
 * C++) back the type queries, and the static constructor fills them before any query runs.
 * NextTempVarName and ResetTempVarCounter share tempVarCounter. The two Convert methods edit a
 * code string passed by ref and update the positions they are given. Small string and number
 * utilities fill out the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;

internal static class CSTextHelper
{
	/// <summary>
	/// Built in the static constructor as _g153._g162 spaces; Indent reads it and can replace it.
	/// </summary>
	private static string indent;

	internal const string IgnoreFlag = "ignore";
	/// <summary>
	/// Each entry pairs a full type name with a derived short name and three flags. Entries are
	/// searched in list order, so the first matching entry decides the answer.
	/// </summary>
	private static readonly List<TypeEntry> dotNetTypes;
	private static readonly List<TypeEntry> javaTypes;
	private static readonly List<TypeEntry> cppTypes;

	/// <summary>
	/// Only dotNetTypes is searched, and a full-name or short-name match both count; the ambiguity
	/// flag is ignored. For example, "System.Collections.Generic.HashSet" gives false because its
	/// entry has no indexer.
	/// </summary>
	internal static bool IsIndexedType(string typeName)
	{
		foreach (TypeEntry item in dotNetTypes) {
			if (item.HasIndexer) {
				if (item.ShortName == typeName || item.FullName == typeName)
					return true;
			}
		}

		return false;
	}

	/// <summary>
	/// A full-name match on a generic entry returns true. A short-name match returns false if that
	/// entry is flagged ambiguous, and this ends the search, so later entries with the same short
	/// name are never checked. Non-generic entries are skipped, so "System.Collections.ArrayList"
	/// gives false.
	/// </summary>
	internal static bool IsGenericCollection(string typeName)
	{
		foreach (TypeEntry item in dotNetTypes) {
			if (item.IsGeneric) {
				if (item.FullName == typeName)
					return true;
				else if (item.ShortName == typeName) {
					if (item.IsShortNameAmbiguous)
						return false;

                    return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Same search as IsGenericCollection, restricted to entries that are both generic and indexed.
	/// "System.Collections.Generic.Dictionary" gives true; "System.Collections.Generic.Queue" gives
	/// false because it has no indexer.
	/// </summary>
	internal static bool IsGenericIndexedCollection(string typeName)
	{
		foreach (TypeEntry item in dotNetTypes) {
			if (item.IsGeneric && item.HasIndexer) {
				if (item.FullName == typeName)
					return true;
				else if (item.ShortName == typeName) {
					if (item.IsShortNameAmbiguous)
						return false;

                    return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Searches javaTypes the same way. No Java entry is flagged ambiguous, so any short-name match
	/// returns true. "java.util.HashMap" qualifies; "java.util.Stack" does not, because it has no
	/// indexer.
	/// </summary>
	internal static bool IsJavaGenericIndexedCollection(string typeName)
	{
		foreach (TypeEntry item in javaTypes) {
			if (item.IsGeneric && item.HasIndexer) {
				if (item.FullName == typeName)
					return true;
				else if (item.ShortName == typeName) {
					if (item.IsShortNameAmbiguous)
						return false;

                    return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Same search over cppTypes: std::vector and std::map qualify, while std::deque and the other
	/// entries without an indexer do not.
	/// </summary>
	internal static bool IsCppGenericIndexedCollection(string typeName)
	{
		foreach (TypeEntry item in cppTypes) {
			if (item.IsGeneric && item.HasIndexer) {
				if (item.FullName == typeName)
					return true;
				else if (item.ShortName == typeName) {
					if (item.IsShortNameAmbiguous)
						return false;

                    return true;
				}
			}
		}

		return false;
	}

	internal static string InitializeInstanceFieldsName {
		get { return "InitializeInstanceFields"; }
	}

	/// <summary>
	/// Maps each character to one digit: 'o' to 1, '.' to 5, 'b' to 2, anything else to 0. So
	/// "o.bx" becomes "1520"; the output has the input's length.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	internal static string ToDigitPattern(string text)
	{
		string result = "";

		char[] aChars = text.ToCharArray(0, text.Length);
		for (int i = 0; i < aChars.Length; i++) {
			if (aChars[i] == 'o')
				result += "1";
			else if (aChars[i] == '.')
				result += "5";
			else if (aChars[i] == 'b')
				result += "2";
			else
				result += "0";
		}

		return result;
	}

	/// <summary>
	/// Returns the characters in reverse order, for example "abc" becomes "cba".
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	private static string ReverseString(string text)
	{
		char[] charArray = text.ToCharArray(0, text.Length);

		string result = "";

		Array.Reverse(charArray);
		for (int i = 0; i < charArray.Length; i++)
			result += charArray[i].ToString();

		return result;
	}

	/// <summary>
	/// Trims from each end as many characters as _g521.ElvaLin_g555 is long, keeps every other
	/// character of the middle, then reverses the result. With a length of 2, "xxa1b2c3yy" trims to
	/// "a1b2c3", alternates to "abc" and returns "cba". Substring throws if the text is shorter
	/// than twice that length.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	internal static string UnscrambleString(string text)
	{
        int nn1 = _g521.ElvaLin_g555.Length;
		return ReverseString(TakeAlternateChars(text.Substring(nn1, text.Length - (nn1 + nn1))));
	}

	/// <summary>
	/// useChar flips before each character, so indices 0, 2, 4 and so on are kept: "abcde" gives
	/// "ace".
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	internal static string TakeAlternateChars(string text)
	{
		string result = "";

		bool useChar = false;

		for (int i = 0; i < text.Length; i++) {
			useChar = !useChar;

			if (useChar)
				result += text[i].ToString();
		}

		return result;
	}

	/// <summary>
	/// Trial division by each integer from 2 up to the square root; a quotient with no fractional
	/// part marks a divisor. For 9, the divisor 3 gives 3.0, so the result is false. For 7, no
	/// divisor up to 2.64 exists, so the result is true.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	internal static bool IsPrime(int number)
	{
		double sqrt = Math.Sqrt(number);

		for (int i = 2; i <= sqrt; i++) {
			double div = (double)number / (double)i;

			if (Math.Floor(div) == div)
				return false;
		}

		return true;
	}

	internal const string DocCommentEnd = "Dorbevo_doc_comment_end";
	internal const string DocCommentStart = "Dorbevo_doc_comment_start";
	internal const string DocCommentBody = "Dorbevo_doc_comment_body";
	internal const string BypassConversionFlag = "DorbevoBypassFurtherConversion";
	internal const string TempFlagPrefix = "DorbevoTempFlag_";
	internal static string Indent { get { return indent; } set { indent = value;  } }

	/// <summary>
	/// Trims the input, then returns true as soon as any one of the checks below accepts it, and
	/// false only when all of them reject it.
	/// </summary>
	internal static bool IsConstantExpression(string expression)
	{
		expression = expression.Trim();

		if (_g1238._g1254(expression))
			return true;

		if (expression == _g2057._g2244)
			return true;

		if (!_g1238.ElvaLin_g1260(expression, ".0123456789 +-*/()"))
			return true;

		if (_g1238.ElvaLin_g1255(expression))
			return true;

		if (_g1238._g1252(expression))
			return true;

		if (_g1238._g1253(expression))
			return true;

		if (_g596._g598(expression))
			return true;

		if (_g596._g614(expression))
			return true;

		if (_g596.ElvaLin_g615(expression))
			return true;

		if (_g596._g616(expression))
			return true;

		// These three names are accepted only outside JavaCode mode, and only when _g1228._g1236
		// returns an index for '.'.
		if (_g1888._g1893 != ElvaLin_g1315.JavaCode && _g1228._g1236(expression, '.') > -1) {
			if (_g1228._g1233(expression, "Missing.Value") || _g1228._g1233(expression, "Type.Missing") || _g1228._g1233(expression, "IntPtr.Zero"))
				return true;
		}

		if (_g1888.ElvaLin_g1905(expression))
			return true;

		return false;
	}

	/// <summary>
	/// Runs once, before the class is first used. Each entry's flags are, in order: generic, short
	/// name ambiguous, has indexer. Eleven .NET entries are marked ambiguous.
	/// </summary>
	static CSTextHelper()
	{
        dotNetTypes = new List<TypeEntry>() { 
		    new TypeEntry("System.Collections.Generic.List", true, false, true),
		    new TypeEntry("System.Collections.Generic.IList", true, true, true),
		    new TypeEntry("System.Collections.Generic.Dictionary", true, false, true),
		    new TypeEntry("System.Collections.Generic.IDictionary", true, true, true),
		    new TypeEntry("System.Collections.Generic.SortedDictionary", true, false, true),
		    new TypeEntry("System.Collections.ObjectModel.Collection", true, false, true),
		    new TypeEntry("System.Collections.Generic.HashSet", true, false, false),
		    new TypeEntry("System.Collections.Generic.ICollection", true, true, false),
		    new TypeEntry("System.Collections.Generic.LinkedList", true, false, false),
		    new TypeEntry("System.Collections.Generic.Queue", true, true, false),
		    new TypeEntry("System.Collections.Generic.Stack", true, true, false),
		    new TypeEntry("System.Collections.Generic.IComparer", true, true, false),
		    new TypeEntry("System.Collections.Generic.IEnumerable", true, true, false),
		    new TypeEntry("System.Collections.Generic.IEnumerator", true, true, false),
			new TypeEntry("System.Collections.ArrayList", false, true, true),
		    new TypeEntry("System.Collections.Hashtable", false, true, true),
		    new TypeEntry("System.Text.StringBuilder", false, true, true) };
        // Every Java entry is generic and unambiguous; only the first ten carry an indexer.
        javaTypes = new List<TypeEntry>() { 
		    new TypeEntry("java.util.AbstractList", true, false, true),
		    new TypeEntry("java.util.ArrayList", true, false, true),
		    new TypeEntry("java.util.List", true, false, true),
		    new TypeEntry("java.util.Vector", true, false, true),
		    new TypeEntry("java.util.Collection", true, false, true),
		    new TypeEntry("java.util.Map", true, false, true),
		    new TypeEntry("java.util.HashMap", true, false, true),
		    new TypeEntry("java.util.Hashtable", true, false, true),
		    new TypeEntry("java.util.EnumMap", true, false, true),
		    new TypeEntry("java.util.TreeMap", true, false, true),
		    new TypeEntry("java.util.HashSet", true, false, false),
		    new TypeEntry("java.util.Stack", true, false, false),
		    new TypeEntry("java.util.LinkedList", true, false, false),
		    new TypeEntry("java.util.Iterable", true, false, false),
		    new TypeEntry("java.util.Iterator", true, false, false),
		    new TypeEntry("java.util.Comparator", true, false, false),
		    new TypeEntry("java.lang.StringBuilder", true, false, false) };
        // Only std::map, std::unordered_map and std::vector are marked as indexed.
        cppTypes = new List<TypeEntry>() { 
		    new TypeEntry("std::map", true, false, true),
		    new TypeEntry("std::unordered_map", true, false, true),
		    new TypeEntry("std::vector", true, false, true),
		    new TypeEntry("std::stack", true, false, false),
		    new TypeEntry("std::queue", true, false, false),
		    new TypeEntry("std::deque", true, false, false),
		    new TypeEntry("std::list", true, false, false) };

        // TempVarName is set here so that it exists before NextTempVarName is first read.
        TempVarName = "tempVar";
		indent = "".PadLeft(_g153._g162, ' ');
	}

	/// <summary>
	/// Base for generated names; NextTempVarName appends a number from the second name onward.
	/// </summary>
	internal static string TempVarName;
	/// <summary>
	/// ShortName is derived from FullName by _g844._g863 once, at construction.
	/// </summary>
	private class TypeEntry
	{
		public string FullName;
		public string ShortName;
		public bool IsGeneric;
		public bool IsShortNameAmbiguous;
		public bool HasIndexer;

		public TypeEntry(string fullName, bool isGeneric, bool isShortNameAmbiguous, bool hasIndexer)
		{
			FullName = fullName;
			ShortName = _g844._g863(FullName);
			IsGeneric = isGeneric;
			IsShortNameAmbiguous = isShortNameAmbiguous;
			HasIndexer = hasIndexer;
		}
	}


	/// <summary>
	/// Number of the last name handed out since the most recent ResetTempVarCounter; starts at 0.
	/// </summary>
	private static int tempVarCounter;
	/// <summary>
	/// Each read advances the counter, and keeps advancing while _g2322.ElvaLin_g795 accepts the
	/// candidate. After a reset the first read tries "tempVar", then "tempVar2", "tempVar3" and so
	/// on. The counter stays at the number used, so the next read starts one past it.
	/// </summary>
	internal static string NextTempVarName {
		get {
			tempVarCounter++;

			string value;
			while (_g2322.ElvaLin_g795(value = TempVarName + (tempVarCounter > 1 ? tempVarCounter.ToString() : "")))
				tempVarCounter++;

			return value;
		}
	}

	/// <summary>
	/// Makes the next NextTempVarName read start again at "tempVar".
	/// </summary>
	internal static void ResetTempVarCounter()
	{
		tempVarCounter = 0;
	}

	/// <summary>
	/// Both curly double quotes are first passed to _g1238._g1267 with the placeholder
	/// "DorbevoWeirdChar"; then every placeholder is replaced with a straight double quote.
	/// </summary>
	internal static void ReplaceSmartQuotes(ref string code)
	{
		_g1238._g1267(ref code, "”", "DorbevoWeirdChar", true, true, true);
		_g1238._g1267(ref code, "“", "DorbevoWeirdChar", true, true, true);

		code = code.Replace("DorbevoWeirdChar", "\"");
	}

	/// <summary>
	/// Covers 1 to 15 only; any other value, including 0, yields an empty string.
	/// </summary>
	internal static string OrdinalWord(int i)
	{
		switch (i) {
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
			default:
				return "";
		}
	}

	/// <summary>
	/// Runs each element of the text that _g123._g124 returns for openBracePos through a _g1022
	/// handler built from context. The result is written back only if no element failed and the
	/// text changed, and closeBracePos is then recomputed from the edited code. An empty context
	/// returns before anything is read.
	/// </summary>
	internal static void ConvertInitializerValues(ref string code, string context, _g1313 initializerKind, int openBracePos, ref int closeBracePos)
	{
		if (context.Length == 0)
			return;

		string one = _g123._g124(code, openBracePos, _g122.Curly).Trim();
		if (one.Length > 0) {
			string tempDict = "";
			string tempStmts = "";
			_g1022 tempStmtHandler = new _g1022(ref context, ref tempDict, tempStmts);

			// Elements are trimmed and rejoined with ", ", so a change in spacing alone still
			// counts as a change at the final check.
			string[] allValues = _g1238._g1272(one, ',', false);
			string allNewValues = "";
			bool failed = false;

			for (int i = 0; i < allValues.Length; i++) {
				if (i > 0)
					allNewValues += ", ";

				string thisKeyOrValue = allValues[i].Trim();

				// A nested brace group in an array is converted by a recursive call that treats
				// the element itself as the code, with start 0 and end Length - 1.
				if (initializerKind == _g1313.ArrayType && _g1228.ElvaLin_g1230(thisKeyOrValue, '{') && _g1228._g1231(thisKeyOrValue, '}')) {
					int nn1 = thisKeyOrValue.Length - 1;
					ConvertInitializerValues(ref thisKeyOrValue, context, initializerKind, 0, ref nn1);
					allNewValues += thisKeyOrValue;
				} else {
					if (initializerKind == _g1313.ListType && _g1228.ElvaLin_g1230(thisKeyOrValue, '{')) {
						failed = true;
						break;
					} else if (initializerKind == _g1313.DictionaryType) {
						if (!_g1228.ElvaLin_g1230(thisKeyOrValue, '{') || !_g1228._g1231(thisKeyOrValue, '}')) {
							failed = true;
							break;
						}
					}

					// parts stays null for lists and arrays; only the dictionary branch reads it,
					// and there it always has two items.
					string newValue = "";
                    string[] parts = null;

                    if (initializerKind == _g1313.ListType || initializerKind == _g1313.ArrayType) {
						newValue = thisKeyOrValue;
					} else {
                        string curlyContent = _g123._g124(thisKeyOrValue, 0, thisKeyOrValue.Length - 1);
						if (curlyContent.Length > 0) {
							parts = _g1238._g1272(curlyContent, ',', false);

							// A dictionary element such as "{k, v}" splits into two parts, and
							// only v is converted. Any other part count, or empty braces, abandons
							// the whole initializer.
							if (parts.Length == 2)
								newValue = parts[1].Trim();
							else {
								failed = true;
								break;
							}
						} else {
							failed = true;
							break;
						}
					}

					bool cantConvertStatementToString;
					tempStmtHandler._g1043(ref newValue, "", false, out cantConvertStatementToString);

					if (initializerKind == _g1313.ListType || initializerKind == _g1313.ArrayType) {
						allNewValues += newValue;
					} else
						allNewValues += "{" + parts[0].Trim() + ", " + newValue + "}";
				}
			}

			// On failure, code is left untouched and closeBracePos keeps its incoming value.
			if (!failed && allNewValues != one) {
				_g1238._g1266(ref code, openBracePos + 1, closeBracePos - openBracePos - 1, allNewValues);
                closeBracePos = _g123._g128(code, openBracePos, _g122.Curly);
			}
		}
	}

	/// <summary>
	/// Finds each occurrence of _g2057._g2247 that is followed by a type name and an argument list,
	/// then builds a _g2248 for that type (with generic arguments if present) and lets it rewrite
	/// code using scopeNames. Occurrences at the end of the text, before '(' or '=', or with no
	/// later '(' are skipped.
	/// </summary>
	internal static void ConvertTypedDeclarations(ref string code, List<string> scopeNames)
	{
		int field_pos = -1;
		// code and field_pos are passed by ref below, so each search restarts one past wherever
		// those calls leave field_pos.
		while ((field_pos = _g1238.ElvaLin_g1275(code, _g2057._g2247, field_pos + 1, false, true)) > -1) {
			int nowPos = field_pos + _g2057._g2247.Length;

			if (nowPos == code.Length)
				continue;

			char nextChar = _g1238._g1288(code, nowPos);
			switch (nextChar) {
				case '(':
				case '=':
					continue;
			}

			string newDeclaration = _g446.ElvaLin_g455(code.Substring(nowPos + 1));
			if (newDeclaration.Length == 0)
				continue;

			int parentPos = _g1228._g1236(code, '(', field_pos);
			if (parentPos == -1)
				continue;

			string generic = "";
			int classPos = _g1228._g1234(code, newDeclaration, nowPos + 1);
            char nextChar2 = _g1238._g1288(code, classPos + newDeclaration.Length);
			// For a generic type, the '(' must follow the closing '>'. parentPos then moves to
			// that '(', and generic keeps the text from '<' to '>' inclusive, for example "<int,
			// string>".
			if (nextChar2 == '<') {	//Generic
				int genericStart = _g1228._g1236(code, '<', classPos + newDeclaration.Length);
				int genericEnd = _g123.ElvaLin_g140(code, genericStart);

				if (_g1238._g1288(code, genericEnd + 1) != '(')
					continue;

				parentPos = _g1228._g1236(code, '(', genericEnd + 1);
				generic = code.Substring(genericStart, 1 + genericEnd - genericStart);
			} else if (nextChar2 != '(')
				continue;

			int val3, val4;
			if (_g844.ElvaLin_g875(ref code, ref field_pos, ref parentPos, out val3, out val4)) {
                string ifNameFirstChar = _g1888._g1902(newDeclaration);
                _g2248 newField = new _g2248(ifNameFirstChar, generic, "", false, new _g398(), false);

				int closeParenPos = val4 + 1;
				_g446.ElvaLin_g455(code.Substring(closeParenPos + 1));

				newField.ElvaLin_g2280(ref code, "", ref val3, ref closeParenPos, "", scopeNames, false);
			}
		}
	}

	/// <summary>
	/// Conditional("DEBUG") removes calls to this from builds without that symbol; the body is
	/// empty either way.
	/// </summary>
	[Conditional("DEBUG")]
	internal static void DebugCode()
	{
	}

	[Conditional("DEBUG")]
	internal static void DebugCodeRange(bool showRange)
	{
	}

	/// <summary>
	/// A null list equals null or an empty list. Otherwise both lists must have the same count and
	/// equal items at each index, so order matters.
	/// </summary>
	internal static bool ListsEqual<T>(List<T> first, List<T> second)
	{
		if (first == null && second == null)
			return true;

		if (first == null && second.Count == 0)
			return true;
		if (second == null && first.Count == 0)
			return true;

		if (first == null || second == null)
			return false;

		if (first.Count == second.Count) {
			for (int i = 0; i < first.Count; i++) {
				if (!first[i].Equals(second[i]))
					return false;
			}

			return true;
		} else
			return false;
	}

	internal static string ClassNamePlaceholder { get { return "<class name>"; } }
}
