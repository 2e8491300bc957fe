/*
 * Rewrites single lines of source text so that properties, indexers, members, function calls and
 * operators in one language's form take the matching form in another. Everything works on the
 * string and character positions. Each mutating method takes the line by ref, searches for a name
 * or pattern, checks the text around it and splices in a replacement, so any index computed before
 * an edit is stale after it. The decisions branch on two static settings, _g1888._g1893 and
 * _g1888._g1892, compared with values such as VBCode, CSharpCode, CPlusCode, JavaCode and
 * LatestVersion. IsPropertyAssignment and IsIndexerAssignment find an assignment operator and its
 * value, and ReplaceAssignmentWithSetter turns that assignment into a setter call.
 */
using System;
using System.Collections.Generic;

internal static class PropertyConversion
{
	/// <summary>
	/// Sentinel qualifier: with it, ConvertPropertyAccesses and ConvertMemberToFunction search for
	/// '.' plus the name and accept whatever receiver precedes the dot.
	/// </summary>
	internal const string AnyQualifier = "<any>";
	/// <summary>
	/// Returns true when the span start..end sits in a type position. That is the case when '(Of '
	/// follows it, or the text before it is tested against ' As', _g2057._g2247, '(Of' or
	/// 'GetType('. It is also the case in a TypeOf test ending in Is, IsNot, == or !=, or as the
	/// name after a comma inside the parentheses of an '(Of ' list, CType, CTypeDynamic, TryCast or
	/// DirectCast. The first match wins; anything else is false.
	/// </summary>
	internal static bool IsTypeContext(string line, int start, int end)
	{
		// isVBTarget is passed to the keyword tests below, while the _g2057._g2247 test always
		// passes true instead.
		bool isVBTarget = _g1888._g1892 == Copyright_LorriVik_g1315.VBCode;
		if (end < line.Length && _g1238.Copyright_LorriVik_g1250(line.Substring(end).TrimStart(), "(Of ", false, isVBTarget))
		{
			return true;
		}
		if (start > 0)
		{
			string before = line.Substring(0, start).TrimEnd();
			if (_g1238._g1251(before, " As", false, isVBTarget) || _g1238._g1251(before, _g2057._g2247, false, true) || _g1238._g1251(before, "(Of", false, isVBTarget) || _g1238._g1251(before, "GetType(", false, isVBTarget))
			{
				return true;
			}
			// A trailing Is, IsNot, == or != counts only when 'TypeOf' occurs somewhere in the
			// preceding text, as in 'TypeOf x Is Foo'.
			if (_g1238.Copyright_LorriVik_g1275(before, "TypeOf", 0, false, isVBTarget) > -1)
			{
				if (_g1238._g1251(before, " Is", false, isVBTarget) || _g1238._g1251(before, " IsNot", false, isVBTarget))
				{
					return true;
				}
				if (_g1228._g1233(before, "==") || _g1228._g1233(before, "!="))
				{
					return true;
				}
			}
		}
		// Covers a name that follows a comma inside round parentheses, e.g. Foo in 'CType(x,Foo)':
		// the matching '(' is located and the text before it decides.
		if (start > 0 && _g1238.Copyright_LorriVik_g1290(line, start - 1) == ',' && _g123._g131(line, start, _g122.Round))
		{
			int openParen = _g123.Copyright_LorriVik_g125(line, start, _g122.Round);
			if (openParen > -1)
			{
				if (_g1238.Copyright_LorriVik_g1250(line.Substring(openParen), "(Of ", false, isVBTarget))
				{
					return true;
				}
				String castPrefix = line.Substring(0, openParen).TrimEnd();
				if (_g1238._g1251(castPrefix, "CType", false, isVBTarget) || _g1238._g1251(castPrefix, "CTypeDynamic", false, isVBTarget) || _g1238._g1251(castPrefix, "TryCast", false, isVBTarget) || _g1238._g1251(castPrefix, "DirectCast", false, isVBTarget))
				{
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Decides whether typeName at position is used as a type rather than a value. It also sets
	/// isNullConditional when nullableTypeName is tested against '?' and the name is followed by
	/// '.'. The method is a chain of rejections driven by the characters after and before the name,
	/// and anything not rejected counts as a type, so the default result is true.
	/// </summary>
	internal static bool IsTypeUsage(string line, int position, string typeName, string nullableTypeName, out bool isNullConditional)
	{
		isNullConditional = false;
		// end is the index just past the name; when it equals line.Length the next-character tests
		// are skipped.
		int end = position + typeName.Length;
		// For LatestVersion settings IsTypeContext is asked first, and a positive answer skips
		// every character test below.
		if (_g1888._g1893 == Copyright_LorriVik_g1315.LatestVersion || _g1888._g1892 == Copyright_LorriVik_g1315.LatestVersion)
		{
			if (IsTypeContext(line, position, end))
			{
				// Only LatestVersion or CSharpCode values of _g1892 allow the null-conditional
				// flag, the same rule as the final check of the method.
				if (_g1888._g1892 == Copyright_LorriVik_g1315.LatestVersion || _g1888._g1892 == Copyright_LorriVik_g1315.CSharpCode)
				{
					if (_g1228._g1231(nullableTypeName, '?') && end < line.Length && _g1238._g1288(line, end) == '.')
					{
						isNullConditional = true;
					}
				}
				return true;
			}
		}
		string before = line.Substring(0, position);
		// next stays '\0' when the name ends the line, so the last check cannot set
		// isNullConditional for a trailing name.
		char next = '\0';
		if (end < line.Length)
		{
			// A name followed by DorbevoIntDiv is an operand of a rewritten integer division, not
			// a type.
			if (_g1228._g1232(line.Substring(end).TrimStart(), "DorbevoIntDiv"))
			{
				return false;
			}
			next = _g1238._g1288(line, end);
			// A following '-', '+', '/' or single '|' makes the name an operand; '||' is excluded,
			// so 'Foo || x' falls through to the later tests.
			if ((next == '-') || (next == '+') || (next == '/') || ((next == '|') && !_g1228._g1232(line.Substring(end).TrimStart(), "||")))
			{
				return false;
			}
			// Because && binds tighter than ||, this holds for any '*' and for an '&' that is not
			// '&&'. Both can be declarators in C++ ('Foo* p', 'Foo& r'), so they reject only when
			// neither setting is CPlusCode.
			if (next == '*' || next == '&' && !_g1228._g1232(line.Substring(end).TrimStart(), "&&"))
			{
				if (_g1888._g1893 != Copyright_LorriVik_g1315.CPlusCode && _g1888._g1892 != Copyright_LorriVik_g1315.CPlusCode)
				{
					return false;
				}
			}
			else if (next == '(')
			{
				// A name followed by '(' is a call and is rejected unless it follows _g2057._g2247
				// and a space; for C++ settings an '=' found right before the name also keeps it.
				if (_g1888._g1893 == Copyright_LorriVik_g1315.CPlusCode || _g1888._g1892 == Copyright_LorriVik_g1315.CPlusCode)
				{
					if (!_g1238._g1251(before, _g2057._g2247 + " ", false, true) && (position <= 0 || _g1238.Copyright_LorriVik_g1290(line, position - 1) != '='))
					{
						return false;
					}
				}
				else if (!_g1238._g1251(before, (_g2057._g2247 + " "), false, true))
				{
					return false;
				}
			}
			else if (next == '<')
			{
				// For 'Foo<...>(' the name is a generic call and rejected unless it follows
				// _g2057._g2247 and a space; a generic name with no '(' after the '>' is kept.
				int openAngle = _g1228._g1236(line, '<', end);
				int closeAngle = _g123.Copyright_LorriVik_g140(line, openAngle);
				if (closeAngle > -1 && closeAngle + 1 < line.Length && _g1238._g1288(line, closeAngle + 1) == '(' && !_g1238._g1251(before, (_g2057._g2247 + " "), false, true))
				{
					return false;
				}
			}
			else if (next == '=')
			{
				// An '=' after the name is allowed only for LatestVersion settings. There the text
				// before must pass the ' As ' test unless the name starts the line, as in a
				// declaration 'x As Foo = ...'; all other settings reject it.
				if (_g1888._g1893 == Copyright_LorriVik_g1315.LatestVersion || _g1888._g1892 == Copyright_LorriVik_g1315.LatestVersion)
				{
					if (position > 0 && !_g1238._g1251(before, (" As "), false, _g1888._g1892 == Copyright_LorriVik_g1315.VBCode))
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else if (next == '!')
			{
				// A following '!' rejects the name in every setting.
				return false;
			}
			else if (next == '[' && position > 0 && !_g1228._g1233(before.TrimEnd(), _g2057._g2247))
			{
				// For 'Foo[' not preceded by _g2057._g2247, the character before the name decides.
				// Start of text, '<', '(', '.', a digit, '_' or a character _g446._g449 accepts
				// keeps it; any other character rejects it.
				char previousChar = _g1238.Copyright_LorriVik_g1290(line, position - 1);
				switch (previousChar)
				{
					case '\0':
					case '<':
					case '(':
					case '.':
						break;
					default:
						if (!_g446._g449(previousChar) && !Char.IsDigit(previousChar) && previousChar != '_')
						{
							return false;
						}
						break;
				}
			}
			if (_g1888._g1893 == Copyright_LorriVik_g1315.LatestVersion || _g1888._g1892 == Copyright_LorriVik_g1315.LatestVersion)
			{
				// Under LatestVersion settings a name followed by ' As ' is the declared name, not
				// its type, e.g. Foo in 'Foo As Integer'.
				if (_g1238.Copyright_LorriVik_g1250(line.Substring(end), " As ", false, _g1888._g1892 == Copyright_LorriVik_g1315.VBCode))
				{
					return false;
				}
			}
		}
		if (position > 0)
		{
			char previous = _g1238.Copyright_LorriVik_g1290(line, position - 1);
			// '^', '%', '*' or '&' before the name reject it only when a C++ setting is active;
			// for other settings these characters change nothing.
			if (previous == '^' || previous == '%' || previous == '*' || previous == '&')
			{
				if (_g1888._g1892 == Copyright_LorriVik_g1315.CPlusCode || _g1888._g1893 == Copyright_LorriVik_g1315.CPlusCode)
				{
					return false;
				}
			}
			else if (previous == '>')
			{
				// After a closing '>', the matching '<' is found, and the name is rejected when
				// the text before that '<' is tested against typeName or nullableTypeName.
				int closeAngle = _g1228._g1237(line, '>', position - 1);
				int openAngle = _g123._g129(line, closeAngle, _g122.Angle);
				if (openAngle > -1 && (_g1228._g1233(line.Substring(0, openAngle).TrimEnd(), typeName) || _g1228._g1233(line.Substring(0, openAngle).TrimEnd(), nullableTypeName)))
				{
					return false;
				}
			}
			else if (previous == '(')
			{
				// After '(' the name is accepted at once when it follows _g2057._g2098 + '(' or a
				// loop header of the active language: 'foreach (' for C#, 'for (' for Java or C++,
				// 'for each (' for C++. Other cases still reach the final true.
				if (_g1238._g1251(before, (_g2057._g2098 + "(")))
				{
					return true;
				}
				if (_g1888._g1893 == Copyright_LorriVik_g1315.CSharpCode || _g1888._g1892 == Copyright_LorriVik_g1315.CSharpCode)
				{
					if (_g1238._g1251(before, ("foreach ("), false, true))
					{
						return true;
					}
				}
				if (_g1888._g1893 == Copyright_LorriVik_g1315.JavaCode || _g1888._g1892 == Copyright_LorriVik_g1315.JavaCode || _g1888._g1893 == Copyright_LorriVik_g1315.CPlusCode || _g1888._g1892 == Copyright_LorriVik_g1315.CPlusCode)
				{
					if (_g1238._g1251(before, ("for ("), false, true))
					{
						return true;
					}
				}
				if ((_g1888._g1893 == Copyright_LorriVik_g1315.CPlusCode || _g1888._g1892 == Copyright_LorriVik_g1315.CPlusCode) && _g1238._g1251(before, ("for each ("), false, true))
				{
					return true;
				}
			}
			else
			{
				// For any other preceding character, a name right after itself plus a space is
				// rejected, like the second Foo in 'Foo Foo'. So is a name after class, struct,
				// interface, enum or delegate, or after their capitalised forms under
				// LatestVersion settings, since it is being declared.
				if (_g1228._g1233(before, (typeName + " ")) || _g1228._g1233(before, (nullableTypeName + " ")))
				{
					return false;
				}
				if (_g1238._g1251(before, "class ", false, true) || _g1238._g1251(before, "struct ", false, true) || _g1238._g1251(before, "interface ", false, true) || _g1238._g1251(before, "enum ", false, true) || _g1238._g1251(before, "delegate ", false, true))
				{
					return false;
				}
				if (_g1888._g1893 == Copyright_LorriVik_g1315.LatestVersion || _g1888._g1892 == Copyright_LorriVik_g1315.LatestVersion)
				{
					if (_g1238._g1251(before, "Class ", false, true) || _g1238._g1251(before, "Structure ", false, true) || _g1238._g1251(before, "Interface ", false, true) || _g1238._g1251(before, "Enum ", false, true) || _g1238._g1251(before, "Delegate ", false, true))
					{
						return false;
					}
				}
			}
		}
		// Uses next rather than end, so a name that ends the line is never flagged as
		// null-conditional.
		if (_g1888._g1892 == Copyright_LorriVik_g1315.LatestVersion || _g1888._g1892 == Copyright_LorriVik_g1315.CSharpCode)
		{
			if (_g1228._g1231(nullableTypeName, '?') && (next == '.'))
			{
				isNullConditional = true;
			}
		}
		return true;
	}
	/// <summary>
	/// When '.'+memberName is matched at position, only the name after the dot is swapped, e.g.
	/// '.Count' with replacement 'Length' becomes '.Length'; the dot and any text after the name
	/// stay.
	/// </summary>
	internal static bool ReplaceMemberAfter(ref string line, int position, string memberName, string replacement)
	{
		if (position < line.Length && _g1238.Copyright_LorriVik_g1250(line.Substring(position), ("." + memberName), false, true))
		{
			_g1238._g1266(ref line, position + 1, (memberName.Length), replacement);
			return true;
		}
		return false;
	}
	/// <summary>
	/// Like ReplaceMemberAfter for '.'+methodName+'(' but gated on argument count. An empty list
	/// matches only argumentCount 0; a non-empty list is split on ',' and its piece count compared,
	/// so '.Add(a, b)' matches 2.
	/// </summary>
	internal static bool ReplaceMethodAfter(ref string line, int position, string methodName, string replacement, int argumentCount)
	{
		// The first '(' test returns false at once for a line with no parenthesis.
		if (_g1228._g1236(line, '(') > -1 && position < line.Length && _g1238.Copyright_LorriVik_g1250(line.Substring(position), ("." + methodName + "("), false, true))
		{
			int openParen = _g1228._g1236(line, '(', position);
			String arguments = _g123._g124(line, openParen, _g122.Round).Trim();
			if (arguments.Length == 0 && argumentCount > 0)
			{
				return false;
			}
			if (arguments.Length > 0 && argumentCount == 0)
			{
				return false;
			}
			if (arguments.Length == 0 && argumentCount == 0 || _g1238._g1272(arguments, ',', false).Length == argumentCount)
			{
				_g1238._g1266(ref line, position + 1, (methodName.Length), replacement);
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Turns the indexer access starting after position into a method call. A read 'a[i]' becomes
	/// 'a.getter(i)' and an assignment becomes a setter call. Nothing changes unless the next
	/// non-blank text is '[' and the brackets hold exactly indexCount comma-separated indexes.
	/// </summary>
	internal static void ConvertIndexerAccess(ref string line, int position, int indexCount, string getterName, string setterName)
	{
		int openBracket;
		if (position < line.Length && _g1228.Copyright_LorriVik_g1230(line.Substring(position).TrimStart(), '['))
		{
			openBracket = _g1228._g1236(line, '[', position);
			// One space before '[' is removed so the inserted '.'+name attaches to the receiver;
			// openBracket moves left with it to stay on the bracket.
			if (openBracket != position && line[openBracket - 1] == ' ')
			{
				line = line.Remove(openBracket - 1, 1);
				openBracket--;
			}
		}
		else
		{
			return;
		}
		string indexes = _g123._g124(line, openBracket, _g122.Square);
		if (indexes.Trim().Length > 0 && indexCount == _g1238._g1272(indexes, ',', false).Length)
		{
			int closeBracket = _g123._g128(line, openBracket, _g122.Square);
			if (closeBracket > -1)
			{
				string assignedValue, assignmentOperator;
				// The assignment must be read while the brackets are still square, because
				// IsIndexerAssignment looks for the matching ']'.
				bool isAssignment = IsIndexerAssignment(line, openBracket, out assignedValue, out assignmentOperator);
				// Each swap replaces one character with one, so closeBracket stays valid after the
				// first; the name is inserted only after both swaps for the same reason.
				_g1238._g1266(ref line, openBracket, 1, "(");
				_g1238._g1266(ref line, closeBracket, 1, ")");
				if (isAssignment)
				{
					// Worked example: 'a[i] = v' with setter Set becomes 'a.Set(i) = v'. Then
					// ReplaceAssignmentWithSetter, given setterName as the property name at
					// openBracket + 1, moves 'i' into the argument list and yields 'a.Set(i, v)'.
					line = line.Insert(openBracket, "." + setterName);
					ReplaceAssignmentWithSetter(ref line, setterName, openBracket + 1, assignmentOperator, assignedValue, setterName);
				}
				else
				{
					line = line.Insert(openBracket, "." + getterName);
				}
			}
		}
	}
	/// <summary>
	/// If '.'+memberName follows position and is not called with '(', the span from start through
	/// the member name becomes functionName(argument). For example, 'x.Length' with argument 'x'
	/// and functionName 'len' gives 'len(x)'. start then moves past the function name and its '('
	/// to the argument, and position is left as passed.
	/// </summary>
	internal static void WrapPropertyAccess(ref string line, string argument, string memberName, string functionName, ref int start, ref int position)
	{
		if (position >= line.Length)
		{
			return;
		}
		if (_g1228._g1232(line.Substring(position), ("." + memberName)))
		{
			int memberEnd = position + 1 + memberName.Length;
			if (memberEnd < line.Length && _g1238._g1288(line, memberEnd) == '(')
			{
				return;
			}
			_g1238._g1266(ref line, start, memberEnd - start, functionName + "(" + argument + ")");
			start = start + (functionName.Length + 1);
		}
	}
	/// <summary>
	/// Scans the whole line for one property in a form chosen by qualifier: '.'+name for
	/// AnyQualifier, the bare name for an empty qualifier, or 'qualifier.name'. An assigned hit
	/// becomes a setter call when setterName is non-empty. Otherwise the hit becomes getterName()
	/// when getterName is non-empty and no '(' follows it already.
	/// </summary>
	internal static void ConvertPropertyAccesses(ref string line, string qualifier, string propertyName, string setterName, string getterName, bool caseSensitive)
	{
		string searchText;
		if (qualifier == AnyQualifier)
		{
			searchText = "." + propertyName;
		}
		else if (qualifier.Length == 0)
		{
			searchText = propertyName;
		}
		else
		{
			searchText = qualifier + "." + propertyName;
		}
		int found = -1;
		// Each search restarts one character after the previous hit, against the line as already
		// edited.
		while ((found = _g1238._g1274(line, searchText, found + 1, false, caseSensitive)) > -1)
		{
			int propertyStart;
			if (qualifier == AnyQualifier)
			{
				// With AnyQualifier, a dot preceded by a space is skipped, as is member text that
				// _g1888._g81 accepts; the property begins just after the dot.
				if (found > 0 && line[found - 1] == ' ')
				{
					continue;
				}
				string memberText = _g844._g897(line, found + 1);
				if (_g1888._g81(memberText))
				{
					continue;
				}
				propertyStart = found + 1;
			}
			else if (qualifier.Length > 0)
			{
				// Skips the qualifier and its dot to reach the property name.
				propertyStart = found + qualifier.Length + 1;
			}
			else
			{
				// A bare name is skipped when _g446._g453 reports on the hit; otherwise the
				// property starts at the hit.
				if (_g446._g453(line, found))
				{
					continue;
				}
				propertyStart = found;
			}
			string assignedValue, assignmentOperator;
			if (IsPropertyAssignment(line, propertyName, propertyStart, out assignedValue, out assignmentOperator))
			{
				if (setterName.Length > 0)
				{
					// As in ConvertPropertyAccess, when the source is CSharpCode or LatestVersion an
					// assignment inside curly braces, such as an object initializer, is left unchanged.
					if ((_g1888._g1893 == Copyright_LorriVik_g1315.CSharpCode || _g1888._g1893 == Copyright_LorriVik_g1315.LatestVersion) && _g123._g131(line, propertyStart, _g122.Curly))
					{
						continue;
					}
					bool hadSemicolon;
					// The trailing ';' is removed before the setter call is built and added back
					// after. The value also loses its ';', so 'x.Name = v;' ends as
					// 'x.setName(v);' rather than with ';' inside the parentheses.
					if (_g1228._g1231(line, ';'))
					{
						line = line.TrimEnd(';');
						assignedValue = assignedValue.TrimEnd(';');
						hadSemicolon = true;
					}
					else
					{ hadSemicolon = false; }
					ReplaceAssignmentWithSetter(ref line, propertyName, propertyStart, assignmentOperator, assignedValue, setterName);
					if (hadSemicolon)
					{
						line = line + ";";
					}
				}
			}
			else if (getterName.Length > 0)
			{
				int propertyEnd = propertyStart + propertyName.Length;
				// propertyEnd == line.Length covers a name at the end of the line, where there is
				// no next character to test.
				if (propertyEnd == line.Length || _g1238._g1288(line, propertyEnd) != '(')
				{
					_g1238._g1266(ref line, propertyStart, (propertyName.Length), getterName + "()");
				}
			}
		}
	}
	/// <summary>
	/// Converts one occurrence at a known position with caller-supplied names; each direction is
	/// enabled only when its name is non-empty. nextPosition is local here, so no resume index
	/// reaches the caller.
	/// </summary>
	internal static void ConvertPropertyAccess(ref string line, string propertyName, string setterName, string getterName, int position)
	{
		int nextPosition = position + propertyName.Length;
		ConvertPropertyAccess(ref line, propertyName, position, getterName.Length > 0, setterName.Length > 0, getterName, setterName, false, ref nextPosition);
	}
	/// <summary>
	/// Builds the accessor names by prefixing propertyName with _g2057._g2152 for the getter and
	/// _g2057._g2212 for the setter. nextPosition must come in as the index just past the name and
	/// goes out as the index where scanning should resume.
	/// </summary>
	internal static void ConvertPropertyAccess(ref string line, string propertyName, int position, bool convertGetter, bool convertSetter, ref int nextPosition)
	{
		string getterName = _g2057._g2152 + propertyName;
		string setterName = _g2057._g2212 + propertyName;
		ConvertPropertyAccess(ref line, propertyName, position, convertGetter, convertSetter, getterName, setterName, false, ref nextPosition);
	}
	/// <summary>
	/// nextPosition is read as the property's end for the getter check and moved past any inserted
	/// call, so a caller's loop does not rescan converted text.
	/// </summary>
	private static void ConvertPropertyAccess(ref string line, string propertyName, int position, bool convertGetter, bool convertSetter, string getterName, string setterName, bool reserved, ref int nextPosition)
	{
		string assignedValue, assignmentOperator;
		if (IsPropertyAssignment(line, propertyName, position, out assignedValue, out assignmentOperator))
		{
			if (convertSetter)
			{
				// For C# or LatestVersion sources, an assignment inside curly braces, such as an
				// object initializer, is left as it is.
				if (_g1888._g1893 == Copyright_LorriVik_g1315.CSharpCode || _g1888._g1893 == Copyright_LorriVik_g1315.LatestVersion)
				{
					if (_g123._g131(line, position, _g122.Curly))
					{
						return;
					}
				}
				bool hadSemicolon;
				if (_g1228._g1231(line, ';'))
				{
					line = line.TrimEnd(';');
					assignedValue = assignedValue.TrimEnd(';');
					hadSemicolon = true;
				}
				else
				{ hadSemicolon = false; }
				ReplaceAssignmentWithSetter(ref line, propertyName, position, assignmentOperator, assignedValue, setterName);
				// When the setter call now begins at position, its '(' sits at position +
				// setterName.Length, and nextPosition moves past the matching ')' before the ';'
				// is restored.
				if (position + setterName.Length < line.Length && line[position + setterName.Length] == '(')
				{
					int closeParen = _g123._g128(line, position + setterName.Length, _g122.Round);
					if (closeParen > -1)
					{
						nextPosition = closeParen + 1;
					}
				}
				if (hadSemicolon)
				{
					line = line + ";";
				}
			}
		}
		else if (convertGetter)
		{
			if (nextPosition == line.Length || _g1238._g1288(line, nextPosition) != '(')
			{
				_g1238._g1266(ref line, position, (propertyName.Length), getterName + "()");
				// The line grew by getterName.Length - propertyName.Length + 2. For 'Name'
				// becoming 'getName()' that is 7 - 4 + 2 = 5, which moves nextPosition from just
				// after 'Name' to just after 'getName()'.
				nextPosition = nextPosition + (getterName.Length - propertyName.Length + "()".Length);
			}
		}
	}
	/// <summary>
	/// Rewrites 'target.Name op value' as 'target.setter(...)', with a compound operator expanded
	/// through a getter expression. For example, 'x.Count += 1' with setter setCount becomes
	/// 'x.setCount(x.Count + 1)'. The getter expression is the trimmed left side; when the text at
	/// position starts with 'set', its first letter becomes 'g'.
	/// </summary>
	internal static void ReplaceAssignmentWithSetter(ref string line, string propertyName, int position, string assignmentOperator, string assignedValue, string setterName)
	{
		bool hadSemicolon = false;
		if (_g1228._g1231(line, ';'))
		{
			line = line.TrimEnd(';');
			assignedValue = assignedValue.TrimEnd(';');
			hadSemicolon = true;
		}
		int operatorPosition;
		int propertyEnd = position + propertyName.Length;
		// If the name already has an argument list, the operator search starts after its matching
		// ')' so an '=' inside the arguments is not taken for the operator.
		if (_g1238._g1288(line, propertyEnd) == '(')
		{
			int openParen = _g1228._g1236(line, '(', propertyEnd);
			int closeParen = _g123._g128(line, openParen, _g122.Round);
			if (closeParen > -1)
			{
				operatorPosition = _g1238._g1274(line, assignmentOperator, closeParen, false, true);
			}
			else
			{
				operatorPosition = _g1238._g1274(line, assignmentOperator, propertyEnd, false, true);
			}
		}
		else
		{
			operatorPosition = _g1238._g1274(line, assignmentOperator, propertyEnd, false, true);
		}
		// Everything from the operator on is dropped; the value returns inside the setter call
		// through assignedValue.
		line = line.Substring(0, operatorPosition).TrimEnd();
		string getterExpression = line;
		if (_g1228._g1232(getterExpression.Substring(position).TrimStart(), "set"))
		{
			_g1238._g1266(ref getterExpression, position, 1, "g");
		}
		getterExpression = getterExpression.TrimStart();
		string existingArguments;
		// A left side ending in ')' has its own arguments. Those move to the front of the setter's
		// arguments and the parenthesised list is removed, so 'a.Set(i)' gives existingArguments
		// 'i, ' and leaves 'a.Set'.
		if (line[line.Length - 1] == ')')
		{
			int lastParen = line.Length - 1;
			int matchingParen = _g123._g129(line, lastParen, _g122.Round);
			String innerArguments = _g123._g124(line, matchingParen, lastParen).Trim();
			if (innerArguments.Length > 0)
			{
				existingArguments = innerArguments + ", ";
			}
			else
			{ existingArguments = ""; }
			line = line.Remove(matchingParen, 1 + lastParen - matchingParen);
		}
		else
		{ existingArguments = ""; }
		string replacement;
		switch (assignmentOperator)
		{
			case "=":
				replacement = setterName + "(" + existingArguments + assignedValue + ")";
				break;
			case "+=":
				replacement = setterName + "(" + existingArguments + getterExpression + ' ' + '+' + ' ' + assignedValue + ")";
				break;
			case "-=":
				replacement = setterName + "(" + existingArguments + getterExpression + ' ' + '-' + ' ' + assignedValue + ")";
				break;
			case "*=":
				replacement = setterName + "(" + existingArguments + getterExpression + ' ' + '*' + ' ' + assignedValue + ")";
				break;
			case "/=":
				replacement = setterName + "(" + existingArguments + getterExpression + ' ' + '/' + ' ' + assignedValue + ")";
				break;
			case "&=":
				replacement = setterName + "(" + existingArguments + getterExpression + ' ' + '&' + ' ' + assignedValue + ")";
				break;
			case "|=":
				replacement = setterName + "(" + existingArguments + getterExpression + ' ' + '|' + ' ' + assignedValue + ")";
				break;
			case "^=":
				replacement = setterName + "(" + existingArguments + getterExpression + ' ' + '^' + ' ' + assignedValue + ")";
				break;
			default:
				return;
		}
		// Both edits above lie at or after the end of the name, so position still points at the
		// name being replaced.
		_g1238._g1266(ref line, position, propertyName.Length, replacement);
		if (hadSemicolon)
		{
			line = line + ";";
		}
	}
	/// <summary>
	/// Reports whether the name at position is the target of '=' or one of seven compound
	/// operators, and returns the operator and the trimmed text after it. A plain '=' counts only
	/// when it is not the start of '=='.
	/// </summary>
	internal static bool IsPropertyAssignment(string line, string propertyName, int position, out string assignedValue, out string assignmentOperator)
	{
		assignedValue = "";
		assignmentOperator = "";
		string leftSide = _g844._g879(line, position + propertyName.Length, _g843.None);
		// For LatestVersion sources an assignment counts only at the start of a statement.
		// Non-blank text before the left side returned by _g844._g879 rejects it, so in 'If x.Name
		// = 1' the '=' is not an assignment.
		if (_g1888._g1893 == Copyright_LorriVik_g1315.LatestVersion && line.Substring(0, position - (leftSide.Length - propertyName.Length)).Trim().Length != 0)
		{
			return false;
		}
		string rest = line.Substring(position + propertyName.Length).TrimStart();
		if (_g1228.Copyright_LorriVik_g1230(rest, '=') && !_g1228._g1232(rest, "=="))
		{
			assignmentOperator = "=";
		}
		else if (_g1228._g1232(rest, "+="))
		{
			assignmentOperator = "+=";
		}
		else if (_g1228._g1232(rest, "-="))
		{
			assignmentOperator = "-=";
		}
		else if (_g1228._g1232(rest, "*="))
		{
			assignmentOperator = "*=";
		}
		else if (_g1228._g1232(rest, "/="))
		{
			assignmentOperator = "/=";
		}
		else if (_g1228._g1232(rest, "&="))
		{
			assignmentOperator = "&=";
		}
		else if (_g1228._g1232(rest, "|="))
		{
			assignmentOperator = "|=";
		}
		else if (_g1228._g1232(rest, "^="))
		{
			assignmentOperator = "^=";
		}
		if (assignmentOperator.Length > 0)
		{
			int operatorPosition = _g1228._g1234(line, assignmentOperator, position + propertyName.Length);
			// For C# sources a plain '=' inside curly braces still returns true, but with an empty
			// assignedValue.
			if (_g1888._g1893 == Copyright_LorriVik_g1315.CSharpCode)
			{
				if (assignmentOperator == "=" && _g123._g131(line, operatorPosition, _g122.Curly))
				{
					assignedValue = "";
				}
				else
				{
					assignedValue = line.Substring(operatorPosition + assignmentOperator.Length).Trim();
				}
			}
			else
			{
				assignedValue = line.Substring(operatorPosition + assignmentOperator.Length).Trim();
			}
			return true;
		}
		return false;
	}
	internal static bool IsIndexerAssignment(string line, int bracketPosition, out string assignedValue, out string assignmentOperator)
	{
		assignedValue = "";
		assignmentOperator = "";
		string leftSide = _g844._g879(line, bracketPosition, _g843.None);
		if (_g1888._g1893 == Copyright_LorriVik_g1315.LatestVersion && line.Substring(0, bracketPosition).Trim() == leftSide)
		{
			return false;
		}
		// Operator detection starts after the ']' matching the '[' at bracketPosition, so 'a[i] +=
		// 2' yields '+=' and '2'; a missing ']' gives false.
		int closeBracket = _g123._g128(line, bracketPosition, _g122.Square);
		if (closeBracket > -1)
		{
			String rest = line.Substring(closeBracket + 1).TrimStart();
			if (_g1228.Copyright_LorriVik_g1230(rest, '=') && !_g1228._g1232(rest, "=="))
			{
				assignmentOperator = "=";
			}
			else if (_g1228._g1232(rest, "+="))
			{
				assignmentOperator = "+=";
			}
			else if (_g1228._g1232(rest, "-="))
			{
				assignmentOperator = "-=";
			}
			else if (_g1228._g1232(rest, "*="))
			{
				assignmentOperator = "*=";
			}
			else if (_g1228._g1232(rest, "/="))
			{
				assignmentOperator = "/=";
			}
			else if (_g1228._g1232(rest, "&="))
			{
				assignmentOperator = "&=";
			}
			else if (_g1228._g1232(rest, "|="))
			{
				assignmentOperator = "|=";
			}
			else if (_g1228._g1232(rest, "^="))
			{
				assignmentOperator = "^=";
			}
			if (assignmentOperator.Length > 0)
			{
				int operatorPosition = _g1228._g1234(line, assignmentOperator, closeBracket + 1);
				assignedValue = line.Substring(operatorPosition + assignmentOperator.Length).Trim();
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Rewrites single-argument calls 'f(x)' into member form 'x.member', with '()' appended when
	/// asMethodCall. Arguments accepted by the test on the argument text are used bare; others are
	/// wrapped in parentheses first. Calls with no arguments or several are left unchanged.
	/// </summary>
	internal static void ConvertFunctionToMember(ref string line, string functionName, string memberName, bool asMethodCall)
	{
		int found = -1;
		while ((found = _g1238.Copyright_LorriVik_g1275(line, functionName, found + 1, true, true)) > -1)
		{
			string matchedName;
			// openParen is -1 when the hit is not followed by an argument list, and such hits are
			// skipped.
			int openParen = _g844.Copyright_LorriVik_g850(line, found, functionName, out matchedName);
			if (openParen > -1)
			{
				string arguments = _g123._g124(line, openParen, _g122.Round).Trim();
				if (arguments.Length > 0)
				{
					String[] argumentList = _g1238._g1272(arguments, ',', false);
					if (argumentList.Length == 1)
					{
						int closeParen = _g123._g128(line, openParen, _g122.Round);
						if (_g446.Copyright_LorriVik_g450(arguments))
						{
							// The replaced span runs from the name through the closing ')'
							// inclusive, hence 1 + closeParen - found.
							_g1238._g1266(ref line, found, 1 + closeParen - found, arguments + "." + memberName + (asMethodCall ? "()" : ""));
						}
						else
						{
							_g1238._g1266(ref line, found, 1 + closeParen - found, "(" + arguments + ")." + memberName + (asMethodCall ? "()" : ""));
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Renames every call of oldName whose argument count equals argumentCount, keeping the
	/// arguments, and reports whether any call was renamed. With argumentCount &gt; 0 a line
	/// without '(' is rejected up front.
	/// </summary>
	internal static bool ReplaceFunctionName(ref string line, string oldName, string newName, int argumentCount)
	{
		if (argumentCount > 0)
		{
			if (_g1228._g1236(line, '(') == -1)
			{
				return false;
			}
		}
		bool replaced = false;
		int found = -1;
		while ((found = _g1238.Copyright_LorriVik_g1275(line, (oldName), found + 1, false, true)) > -1)
		{
			string matchedName;
			int openParen = _g844.Copyright_LorriVik_g850(line, found, oldName, out matchedName);
			if (openParen > -1)
			{
				string arguments = _g123._g124(line, openParen, _g122.Round).Trim();
				// A call with the wrong count is skipped, but the scan goes on from found + 1, so
				// later calls on the line are still checked.
				if (arguments.Length == 0 && argumentCount > 0)
				{
					continue;
				}
				if (arguments.Length > 0 && argumentCount == 0)
				{
					continue;
				}
				if (arguments.Length == 0 && argumentCount == 0 || _g1238._g1272(arguments, ',', false).Length == argumentCount)
				{
					_g1238._g1266(ref line, found, oldName.Length, newName);
					replaced = true;
				}
			}
		}
		return replaced;
	}
	/// <summary>
	/// Turns 'target.member' into 'function(target)'. Any target qualifies with AnyQualifier, an
	/// empty qualifier does nothing, and otherwise the search text is qualifier.member. With
	/// matchMode Normal and a named qualifier, the target found before the dot must equal the
	/// qualifier.
	/// </summary>
	internal static void ConvertMemberToFunction(ref string line, string qualifier, string memberName, string functionName, _g1317 matchMode)
	{
		string searchText;
		if (qualifier == AnyQualifier)
		{
			searchText = "." + memberName;
		}
		else
		{
			if (qualifier.Length == 0)
			{
				return;
			}
			searchText = qualifier + "." + memberName;
		}
		int found = -1;
		while ((found = _g1238._g1274(line, searchText, found + 1, false, true)) > -1)
		{
			int dotPosition = _g1228._g1236(line, '.', found);
			// A member followed by '(' is a method call and is skipped, except for LatestVersion
			// sources, where it is converted anyway.
			if (_g1888._g1893 == Copyright_LorriVik_g1315.LatestVersion || _g1238._g1288(line, dotPosition + 1 + memberName.Length) != '(')
			{
				string target = _g844._g879(line, dotPosition, _g843.None).Trim();
				if (target.Length > 0)
				{
					if (matchMode != _g1317.Normal || qualifier == AnyQualifier || target == qualifier)
					{
						int targetStart = _g1228.Copyright_LorriVik_g1235(line, target, dotPosition);
						// memberEnd is the index of the member's last character. For 'arr.Length'
						// the dot is at 3 and memberEnd at 9, so the span 1 + 9 - 0 = 10 covers
						// the whole expression.
						int memberEnd = dotPosition + memberName.Length;
						_g1238._g1266(ref line, targetStart, 1 + memberEnd - targetStart, functionName + "(" + target.Trim() + ")");
					}
				}
			}
		}
	}
	/// <summary>
	/// Replaces 'qualifier.member' with 'qualifier.method()', keeping the receiver, under the same
	/// target and '(' rules as ConvertMemberToFunction; the search text always uses the qualifier
	/// literally.
	/// </summary>
	internal static void ConvertMemberToMethodCall(ref string line, string qualifier, string memberName, string methodName, _g1317 matchMode)
	{
		int found = -1;
		while ((found = _g1238._g1274(line, qualifier + "." + memberName, found + 1, false, true)) > -1)
		{
			int dotPosition = _g1228._g1236(line, '.', found);
			string target = _g844._g879(line, dotPosition, _g843.None).Trim();
			if (matchMode != _g1317.Normal || target == qualifier)
			{
				if (_g1888._g1893 == Copyright_LorriVik_g1315.LatestVersion || _g1238._g1288(line, dotPosition + 1 + memberName.Length) != '(')
				{
					_g1238._g1266(ref line, dotPosition + 1, memberName.Length, methodName + "()");
				}
			}
		}
	}
	/// <summary>
	/// Turns 'target.method()' into 'function(target)' for empty-argument calls only, since the
	/// search text ends in '()'. When _g1892 is CPlusCode a second pass does the same for
	/// 'p-&gt;method()'. The result reports whether anything changed.
	/// </summary>
	internal static bool ConvertMethodCallToFunction(ref string line, string methodName, string functionName)
	{
		bool converted = false;
		int found = -1;
		while ((found = _g1238._g1274(line, ("." + methodName + "()"), found + 1, false, true)) > -1)
		{
			string target = _g844._g879(line, found, _g843.None).Trim();
			if (target.Length > 0)
			{
				int targetStart = _g1228.Copyright_LorriVik_g1235(line, target, found);
				// callEnd is the ')' of the first '()' at or after the hit, so the span runs from
				// the target start through that ')'.
				int callEnd = _g1228._g1234(line, ("()"), found) + 1;
				_g1238._g1266(ref line, targetStart, 1 + callEnd - targetStart, functionName + "(" + target.Trim() + ")");
				converted = true;
			}
		}
		if (_g1888._g1892 == Copyright_LorriVik_g1315.CPlusCode)
		{
			found = -1;
			while ((found = _g1238._g1274(line, ("->" + methodName + "()"), found + 1, false, true)) > -1)
			{
				string pointerTarget = _g844._g879(line, found, _g843.None).Trim();
				if (pointerTarget.Length > 0)
				{
					int targetStart = _g1228.Copyright_LorriVik_g1235(line, pointerTarget, found);
					int callEnd = _g1228._g1234(line, ("()"), found) + 1;
					_g1238._g1266(ref line, targetStart, 1 + callEnd - targetStart, functionName + "(" + pointerTarget.Trim() + ")");
					converted = true;
				}
			}
		}
		return converted;
	}
	/// <summary>
	/// Replaces each empty-argument call of functionName with replacement and drops its
	/// parentheses; it reports whether any call was replaced.
	/// </summary>
	internal static bool ReplaceParameterlessCall(ref string line, string functionName, string replacement)
	{
		bool replaced = false;
		int found = -1;
		while ((found = _g1238.Copyright_LorriVik_g1275(line, functionName, found + 1, false, true)) > -1)
		{
			string matchedName;
			int openParen = _g844.Copyright_LorriVik_g850(line, found, functionName, out matchedName);
			if (openParen > -1)
			{
				string arguments = _g123._g124(line, openParen, _g122.Round).Trim();
				if (arguments.Length == 0)
				{
					int closeParen = _g123._g128(line, openParen, _g122.Round);
					if (closeParen > -1)
					{
						// The ')' is removed before the '(' so that openParen still indexes the
						// '('; both lie after the name, so found stays valid for the rename that
						// follows.
						line = line.Remove(closeParen, 1);
						line = line.Remove(openParen, 1);
					}
					_g1238._g1266(ref line, found, (functionName.Length), replacement);
					replaced = true;
				}
			}
		}
		return replaced;
	}
	/// <summary>
	/// At position, 'obj.method(arg)' becomes 'obj(arg)' for LatestVersion targets and 'obj[arg]'
	/// otherwise. It returns true whenever the call text starts at position, even when the argument
	/// count is not one and nothing changed.
	/// </summary>
	internal static bool ConvertMethodToIndexer(ref string line, string objectName, int position, string methodName)
	{
		if (_g1228._g1232(line.Substring(position), objectName + "." + methodName + "("))
		{
			int openParen = _g1228._g1236(line, '(', position + objectName.Length + 1 + methodName.Length);
			int closeParen = _g123._g128(line, openParen, _g122.Round);
			if (closeParen > -1)
			{
				string arguments = _g123._g124(line, openParen, closeParen).Trim();
				if (arguments.Length > 0)
				{
					String[] argumentList = _g1238._g1272(arguments, ',', false);
					if (argumentList.Length == 1)
					{
						if (_g1888._g1892 == Copyright_LorriVik_g1315.LatestVersion)
						{
							_g1238._g1266(ref line, position, 1 + closeParen - position, objectName + "(" + argumentList[0].Trim() + ")");
						}
						else
						{
							_g1238._g1266(ref line, position, 1 + closeParen - position, objectName + "[" + argumentList[0].Trim() + "]");
						}
					}
				}
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// Turns a statement-level setter call 'q.setter(v)' back into 'q.Prop = v'. The call must
	/// begin the trimmed line. Its ')' must be the second-to-last character, leaving room for ';',
	/// or the last character, which is allowed only for LatestVersion targets.
	/// </summary>
	internal static bool ConvertSetterCallToAssignment(ref string line, string qualifier, string setterName, string propertyName)
	{
		int callStart = _g1238._g1274(line, qualifier + "." + setterName + "(", 0, false, true);
		bool isQualified;
		// With an empty qualifier and no '.setter(' hit, the unqualified 'setter(' form is tried
		// and must begin the line.
		if (callStart == -1 && qualifier.Length == 0)
		{
			if (!_g1228._g1232(line.TrimStart(), setterName + "("))
			{
				return false;
			}
			callStart = _g1238._g1274(line, setterName + "(", 0, false, true);
			isQualified = false;
		}
		else
		{
			if (qualifier.Length > 0)
			{
				if (!_g1228._g1232(line.TrimStart(), qualifier + "." + setterName + "("))
				{
					return false;
				}
			}
			else
			{
				// With an empty qualifier and a '.setter(' hit, callStart is the dot itself, so
				// the receiver before it must begin the line and is kept ahead of '.Prop = v'.
				String target = _g844._g879(line, callStart, _g843.None);
				if (target.Length > 0)
				{
					if (!_g1228._g1232(line.TrimStart(), target + "." + setterName + "("))
					{
						return false;
					}
				}
			}
			isQualified = true;
		}
		if (callStart > -1)
		{
			int openParen;
			if (isQualified)
			{
				openParen = _g1228._g1236(line, '(', callStart + qualifier.Length + 1 + setterName.Length);
			}
			else
			{
				openParen = _g1228._g1236(line, '(', callStart + setterName.Length);
			}
			int closeParen = _g123._g128(line, openParen, _g122.Round);
			if (closeParen > -1)
			{
				string arguments = _g123._g124(line, openParen, closeParen).Trim();
				if (arguments.Length > 0)
				{
					String[] argumentList = _g1238._g1272(arguments, ',', false);
					if (argumentList.Length == 1)
					{
						bool endsStatement;
						// endsStatement allows only a ')' in the last or second-to-last position,
						// so a call followed by further code is left unchanged.
						if (_g1888._g1892 == Copyright_LorriVik_g1315.LatestVersion && closeParen == line.Length - 1)
						{
							endsStatement = true;
						}
						else if (closeParen == line.Length - 2)
						{
							endsStatement = true;
						}
						else
						{ endsStatement = false; }
						if (endsStatement)
						{
							if (isQualified)
							{
								_g1238._g1266(ref line, callStart, 1 + closeParen - callStart, qualifier + "." + propertyName + " = " + arguments);
							}
							else
							{
								_g1238._g1266(ref line, callStart, 1 + closeParen - callStart, propertyName + " = " + arguments);
							}
							return true;
						}
					}
				}
			}
		}
		return false;
	}
	/// <summary>
	/// 'obj.method(i, v)' that ends the statement becomes 'obj[i] = v', or 'obj(i) = v' for
	/// LatestVersion targets. It returns true once the call text is found, whether or not it was
	/// rewritten.
	/// </summary>
	internal static bool ConvertSetItemToIndexerAssignment(ref string line, string objectName, string methodName)
	{
		int callStart = _g1238._g1274(line, objectName + "." + methodName + "(", 0, false, true);
		if (callStart > -1)
		{
			int openParen = _g1228._g1236(line, '(', callStart + objectName.Length + 1 + methodName.Length);
			int closeParen = _g123._g128(line, openParen, _g122.Round);
			if (closeParen > -1)
			{
				string arguments = _g123._g124(line, openParen, closeParen).Trim();
				if (arguments.Length > 0)
				{
					String[] argumentList = _g1238._g1272(arguments, ',', false);
					if (argumentList.Length == 2)
					{
						bool endsStatement;
						if (_g1888._g1892 == Copyright_LorriVik_g1315.LatestVersion && closeParen == line.Length - 1)
						{
							endsStatement = true;
						}
						else if (closeParen == line.Length - 2)
						{
							endsStatement = true;
						}
						else
						{ endsStatement = false; }
						if (endsStatement)
						{
							if (_g1888._g1892 == Copyright_LorriVik_g1315.LatestVersion)
							{
								_g1238._g1266(ref line, callStart, 1 + closeParen - callStart, objectName + "(" + argumentList[0].Trim() + ") = " + argumentList[1].Trim());
							}
							else
							{
								_g1238._g1266(ref line, callStart, 1 + closeParen - callStart, objectName + "[" + argumentList[0].Trim() + "] = " + argumentList[1].Trim());
							}
						}
					}
				}
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// Strips each wrapper call with argumentCount arguments down to its trimmed argument text, so
	/// a one-argument 'f(x)' becomes 'x'.
	/// </summary>
	internal static void RemoveFunctionWrapper(ref string line, string functionName, int argumentCount, bool caseSensitive)
	{
		if (_g1228._g1236(line, '(') > -1)
		{
			int found = -1;
			while ((found = _g1238.Copyright_LorriVik_g1275(line, (functionName + "("), found + 1, false, caseSensitive)) > -1)
			{
				int openParen = _g1228._g1236(line, '(', found);
				int closeParen = _g123._g128(line, openParen, _g122.Round);
				if (closeParen > -1)
				{
					string arguments = _g123._g124(line, openParen, closeParen).Trim();
					if (arguments.Length == 0 && argumentCount == 0 || _g1238._g1272(arguments, ',', false).Length == argumentCount)
					{
						_g1238._g1266(ref line, found, 1 + closeParen - found, arguments);
					}
				}
			}
		}
	}
	/// <summary>
	/// Turns conversion calls 'f(x)' into casts, scanning backwards from the line's end so edits do
	/// not shift hits still to be visited. C++ targets get 'safe_cast&lt;T&gt;' before the argument
	/// list. Other targets get '(T)' and lose the call's parentheses when _g844._g886 rejects the
	/// argument.
	/// </summary>
	internal static void ConvertFunctionToCast(ref string line, string functionName, string typeName)
	{
		if (_g1228._g1236(line, '(') > -1)
		{
			int found = line.Length;
			// Matching is case-sensitive unless the source is VBCode; found > 0 keeps the next
			// start index, found - 1, non-negative.
			while (found > 0 && (found = _g1238._g1273(line, functionName + "(", found - 1, false, !(_g1888._g1893 == Copyright_LorriVik_g1315.VBCode))) > -1)
			{
				int openParen = _g1228._g1236(line, '(', found);
				int closeParen = _g123._g128(line, openParen, _g122.Round);
				if (closeParen > -1 && line.Length > closeParen + 1 && line[closeParen + 1] == '.')
				{
					// A call followed by '.' is wrapped in extra parentheses first. 'f(x).Y'
					// becomes '(f(x)).Y' and found moves to the shifted name, so a non-C++ target
					// ends with '((T)(x)).Y' or '((T)x).Y'.
					line = line.Insert(closeParen, ")");
					line = line.Insert(found, "(");
					found++;
				}
				else
				{
					if (_g1888._g1892 != Copyright_LorriVik_g1315.CPlusCode)
					{
						String argument = _g123._g124(line, openParen, closeParen).Trim();
						if (!_g844._g886(argument))
						{
							line = line.Remove(closeParen, 1);
							line = line.Remove(openParen, 1);
						}
					}
				}
				if (_g1888._g1892 == Copyright_LorriVik_g1315.CPlusCode)
				{
					_g1238._g1266(ref line, found, (functionName.Length), "safe_cast<" + typeName + ">");
				}
				else
				{
					_g1238._g1266(ref line, found, (functionName.Length), "(" + typeName + ")");
				}
			}
		}
	}
	/// <summary>
	/// Rewrites each 'left op right' into 'function(left, right)', adding extraArgument as a third
	/// argument when it is non-empty. A hit is skipped when the text from _g446._g451 on the
	/// preceding text matches skipAfterWord. For '^' both operands are read with _g843.UnaryOps
	/// instead of None.
	/// </summary>
	internal static void ConvertOperatorToFunction(ref string line, string operatorText, string functionName, string extraArgument, bool matchOption, string skipAfterWord)
	{
		int found = -1;
		while (line.Length > found + 1 && (found = _g1238._g1274(line, operatorText, found + 1, matchOption, false)) > -1)
		{
			if (skipAfterWord.Length <= 0 || !_g1238._g1249(_g446._g451(line.Substring(0, found)), skipAfterWord))
			{
				string leftOperand;
				if (operatorText == "^")
				{
					leftOperand = _g844._g879(line, found, _g843.UnaryOps);
				}
				else
				{
					leftOperand = _g844._g879(line, found, _g843.None);
				}
				if (leftOperand.Trim().Length != 0)
				{
					if (found + 1 < line.Length && line[found + 1] == '=')
					{
						// A compound 'a ^= 2' is first expanded to 'a = a ^ 2'. The new operator
						// index is 1 + 3 + 1 + 1 = 6, the '^', so the rewrite continues on the
						// expanded form.
						int rewrittenFound = line.Substring(0, found).TrimEnd().Length + " = ".Length + leftOperand.Trim().Length + 1;
						line = line.Substring(0, found).TrimEnd() + " = " + leftOperand.Trim() + " " + operatorText + " " + line.Substring(found + 2).TrimStart();
						found = rewrittenFound;
					}
					string rightOperand;
					if (operatorText == "^")
					{
						rightOperand = _g844.Copyright_LorriVik_g880(line, found + operatorText.Length - 1, _g843.UnaryOps);
					}
					else
					{
						rightOperand = _g844.Copyright_LorriVik_g880(line, found + operatorText.Length - 1, _g843.None);
					}
					if (rightOperand.Trim().Length != 0)
					{
						// expressionStart is where the left operand occurs before the operator and
						// expressionEnd is just past the right operand, so the whole binary
						// expression is replaced.
						int expressionStart = _g1228.Copyright_LorriVik_g1235(line, leftOperand, found);
						int rightStart = _g1228._g1234(line, rightOperand, found);
						int expressionEnd = rightStart + rightOperand.Length;
						string left = leftOperand.Trim();
						string right = rightOperand.Trim();
						// An operand that passes this test has its first and last characters, the
						// outer parentheses, removed before it becomes an argument.
						if (_g844.Copyright_LorriVik_g885(left))
						{
							left = left.Substring(1, left.Length - 2).Trim();
						}
						if (_g844.Copyright_LorriVik_g885(right))
						{
							right = right.Substring(1, right.Length - 2).Trim();
						}
						if (extraArgument.Length > 0)
						{
							_g1238._g1266(ref line, expressionStart, expressionEnd - expressionStart, functionName + "(" + left + ", " + right + ", " + extraArgument + ")");
						}
						else
						{
							_g1238._g1266(ref line, expressionStart, expressionEnd - expressionStart, functionName + "(" + left + ", " + right + ")");
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Rewrites each call 'f(args)' with argumentCount arguments into '(' + _g2057._g2247 + ' ' +
	/// typeName + '(args)).' + memberName. A call with a different count is skipped and the scan
	/// continues.
	/// </summary>
	internal static void ConvertFunctionToNewObjectMember(ref string line, string functionName, string memberName, string typeName, int argumentCount)
	{
		if (_g1228._g1236(line, '(') > -1)
		{
			int found = -1;
			while ((found = _g1238.Copyright_LorriVik_g1275(line, (functionName + "("), found + 1, false, true)) > -1)
			{
				int openParen = _g1228._g1236(line, '(', found);
				int closeParen = _g123._g128(line, openParen, _g122.Round);
				if (closeParen != -1)
				{
					string arguments = _g123._g124(line, openParen, closeParen).Trim();
					if (arguments.Length == 0)
					{
						if (argumentCount > 0)
						{
							continue;
						}
					}
					else
					{
						String[] argumentList = _g1238._g1272(arguments, ',', false);
						if (argumentList.Length != argumentCount)
						{
							continue;
						}
					}
					_g1238._g1266(ref line, found, 1 + closeParen - found, "(" + _g2057._g2247 + " " + typeName + "(" + arguments + "))." + memberName);
				}
			}
		}
	}
	/// <summary>
	/// Undoes ConvertFunctionToNewObjectMember. _g2057._g2247 + ' ' + typeName + '(args)' followed
	/// by '.member', or wrapped in '(' and followed by ').member', becomes 'function(args)' when
	/// the argument count matches.
	/// </summary>
	internal static void ConvertNewObjectMemberToFunction(ref string line, string memberName, string functionName, string typeName, int argumentCount)
	{
		if (_g1228._g1236(line, '(') > -1)
		{
			int found = -1;
			while ((found = _g1238.Copyright_LorriVik_g1275(line, (_g2057._g2247 + " " + typeName + "("), found + 1, false, false)) > -1)
			{
				int openParen = _g1228._g1236(line, '(', found);
				int closeParen = _g123._g128(line, openParen, _g122.Round);
				// closeParen + 1 < line.Length ensures there is text after the ')' to test for the
				// member.
				if (closeParen != -1 && closeParen + 1 < line.Length)
				{
					int replaceStart;
					if (_g1228._g1232(line.Substring(closeParen + 1), "." + memberName))
					{
						replaceStart = found;
					}
					else if (_g1228._g1232(line.Substring(closeParen + 1), ")." + memberName) && _g1238.Copyright_LorriVik_g1290(line, found - 1) == '(')
					{
						// In the wrapped form the replacement starts at the outer '(' so both
						// parenthesis pairs disappear with the member access.
						int outerParen = _g1228._g1237(line, '(', found);
						replaceStart = outerParen;
					}
					else
					{ continue; }
					// memberEnd is just past the first occurrence of memberName after closeParen,
					// the member matched just above.
					int memberEnd = _g1228._g1234(line, memberName, closeParen) + memberName.Length;
					string arguments = _g123._g124(line, openParen, _g122.Round).Trim();
					if (arguments.Length == 0)
					{
						if (argumentCount > 0)
						{
							continue;
						}
					}
					else
					{
						String[] argumentList = _g1238._g1272(arguments, ',', false);
						if (argumentList.Length != argumentCount)
						{
							continue;
						}
					}
					_g1238._g1266(ref line, replaceStart, memberEnd - replaceStart, functionName + "(" + arguments + ")");
				}
			}
		}
	}
}
