internal static partial class Copyright_LorriVik_g1490
{
	/// <summary>
	/// Rewrites every call of boundFunction(array) or boundFunction(array, dimension) in the line
	/// into array.GetUpperBound(dimension) or array.GetLowerBound(dimension). Only the exact name
	/// "Microsoft.VisualBasic.Information.UBound" selects GetUpperBound, and any other
	/// boundFunction gets GetLowerBound. A call with more than two comma-separated arguments is
	/// left unchanged.
	/// </summary>
	private static void _m3(ref string line, string boundFunction)
	{
		// A line without any round bracket cannot hold a call, so the scan is skipped.
		if (_g1228._g1236(line, '(') == -1)
		{
			return;
		}
		if (_g1238._g1274(line, boundFunction, 0) == -1)
		{
			return;
		}
		int start = -1;
		// Each search resumes one past the previous match. The length guard stops start + 1 from
		// running past the end of the line after an edit shortens it.
		while (line.Length > start + 1 && (start = _g1238.Copyright_LorriVik_g1275(line, boundFunction + "(", start + 1)) > -1)
		{
			// open is the index of the call's opening bracket, because the search matched the name
			// followed directly by "(".
			int open = start + boundFunction.Length;
			int close = _g123._g128(line, open, _g122.Round);
			string inner = _g123._g124(line, open, close).Trim();
			string[] parts = _g1238._g1272(inner, ',', false);
			string arrayName = parts[0].Trim();
			string dimension;
			if (parts.Length == 1)
			{
				// With no dimension argument, the first dimension, 0, is used.
				dimension = "0";
			}
			else
			{
				if (parts.Length != 2)
				{
					continue;
				}
				dimension = parts[1].Trim();
				dimension = _g596._g612(dimension);
				// With two arguments, the text between the brackets becomes just the array name,
				// dropping ", dimension". Trace "F(a, 2)": open 1 and close 6, so the four
				// characters "a, 2" at index 2 become "a", giving "F(a)".
				_g1238._g1266(ref line, open + 1, close - open - 1, parts[0].Trim());
			}
			string method;
			if (boundFunction == "Microsoft.VisualBasic.Information.UBound")
			{
				method = "GetUpperBound";
			}
			else
			{
				method = "GetLowerBound";
			}
			_g1238._g1266(ref line, open + 1, arrayName.Length, arrayName + "." + method + "(" + dimension);
			line = line.Remove(start, boundFunction.Length + "(".Length);
			// Tidies the spacing left inside brackets by the rewrite.
			_g1238._g1267(ref line, " )", ")", true, true, true);
			_g1238._g1267(ref line, "( ", "(", true, true, true);
		}
	}
	internal static bool _g1518(ref string line, out string typeArguments, bool removeOnly, int minIndex, int maxIndex)
	{
		typeArguments = "";
		if (_g1228._g1236(line, '(') == -1)
		{
			return false;
		}
		int ofIndex = _g1238._g1274(line, "(" + _g2057.Copyright_LorriVik_g2185, 0);
		if (ofIndex > -1)
		{
			if (minIndex == -1 || ofIndex >= minIndex)
			{
				if (maxIndex == -1 || ofIndex <= maxIndex)
				{
					// length spans from the marker's bracket to its matching closing bracket,
					// inclusive.
					int closeIndex = _g123._g128(line, ofIndex, _g122.Round);
					int length = 1 + closeIndex - ofIndex;
					// A span shorter than six characters has nothing after the marker, so it
					// becomes an empty "<>".
					if (length < 6)
					{
						typeArguments = "<>";
					}
					else
					{
						// inner skips the four characters starting at the bracket and drops the
						// closing bracket. For example, with ofIndex 10 and closeIndex 20, length
						// is 11 and inner is the six characters at 14 to 19.
						string inner = line.Substring(ofIndex + 4, length - 5);
						string memberName = "";
						// A ".Member" right after the list is cut from the line and re-attached
						// after the angle brackets, so it travels with the type arguments.
						if (line.Length > closeIndex + 1 && line[closeIndex + 1] == '.')
						{
							memberName = _g446.Copyright_LorriVik_g455(line.Substring(closeIndex + 2));
							if (memberName.Length > 0)
							{
								line = line.Remove(closeIndex + 1, 1 + memberName.Length);
							}
						}
						string[] typeParts = _g1238._g1272(inner, ',', false);
						string joined = "";
						for (int index = 0; index < typeParts.Length; index++)
						{
							if (index > 0)
							{
								joined += ", ";
							}
							string part = typeParts[index].Trim();
							string nestedArguments;
							// Each argument is processed recursively so that nested lists are
							// converted too. The nested out value is not used because part itself
							// is rewritten in place.
							_g1518(ref part, out nestedArguments, false, -1, -1);
							joined += part;
						}
						typeArguments = "<" + joined + ">";
						if (memberName.Length > 0)
						{
							typeArguments = typeArguments + "." + memberName;
						}
						// Round brackets that remain inside the converted arguments are turned
						// into square brackets.
						_g1238._g1267(ref typeArguments, "(", "[", true);
						_g1238._g1267(ref typeArguments, ")", "]", true);
						// An extra pass by _g1826 runs only when the output language is C#.
						if (_g1888._g1892 == Copyright_LorriVik_g1315.CSharpCode)
						{
							Copyright_LorriVik_g1820._g1826(ref typeArguments);
						}
					}
					line = line.Remove(ofIndex, length);
					if (!removeOnly)
					{
						line = line.Insert(ofIndex, typeArguments);
					}
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// After normalising the line, makes sure the text following the keyword _g2057._g2154 is
	/// wrapped in round brackets. The trimmed line must start with that keyword, since Substring
	/// throws if it is shorter than the keyword.
	/// </summary>
	internal static void _g1519(ref string line)
	{
		_g1101._g1131(ref line);
		if (_g844.Copyright_LorriVik_g885(line.Trim().Substring(_g2057._g2154.Length)))
		{
			// The condition is already bracketed, so the keyword is written back over itself and
			// nothing is appended.
			_g1238._g1267(ref line, _g2057._g2154, _g2057._g2154, false);
			return;
		}
		if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2154 + " "))
		{
			// Inserts an opening bracket after the keyword, which the ")" appended at the end of
			// the method closes.
			_g1238._g1267(ref line, _g2057._g2154 + " ", _g2057._g2154 + " (", false);
		}
		else
		{
			if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2154 + "("))
			{
				_g1238._g1267(ref line, _g2057._g2154, _g2057._g2154 + " (", false);
			}
		}
		line = line + ")";
	}
	/// <summary>
	/// Same bracketing as _g1519, but for the keyword _g2107. A line that does not start with that
	/// keyword is only normalised and gets no added brackets.
	/// </summary>
	internal static void Copyright_LorriVik_g1520(ref string line)
	{
		_g1101._g1131(ref line);
		if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2107))
		{
			if (_g844.Copyright_LorriVik_g885(line.Trim().Substring(_g2057._g2107.Length)))
			{
				_g1238._g1267(ref line, _g2057._g2107, _g2057._g2107, false);
				return;
			}
			if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2107 + " "))
			{
				_g1238._g1267(ref line, _g2057._g2107 + " ", _g2057._g2107 + " (", false);
			}
			else
			{
				if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2107 + "("))
				{
					_g1238._g1267(ref line, _g2057._g2107, _g2057._g2107 + " (", false);
				}
			}
			line = line + ")";
		}
	}
	internal static void _g1521(ref string line)
	{
		string condition = line.Trim().Substring(_g2057.Copyright_LorriVik_g2170.Length);
		if (_g844.Copyright_LorriVik_g885(condition))
		{
			// Both the spaced form and the directly bracketed form are tried, and the existing
			// bracket then sits inside "( Not (".
			_g1238._g1267(ref line, _g2057.Copyright_LorriVik_g2170 + " ", "} " + _g2057._g2237 + " ( Not ", false);
			_g1238._g1267(ref line, _g2057.Copyright_LorriVik_g2170 + "(", "} " + _g2057._g2237 + " ( Not (", false);
			line = line + ")";
			return;
		}
		if (_g844._g886(condition))
		{
			// When _g886 holds for the condition, it gets its own bracket inside the negation, so
			// two closing brackets are appended.
			_g1238._g1267(ref line, _g2057.Copyright_LorriVik_g2170 + " ", "} " + _g2057._g2237 + " ( Not (", false);
			line = line + "))";
		}
		else
		{
			_g1238._g1267(ref line, _g2057.Copyright_LorriVik_g2170 + " ", "} " + _g2057._g2237 + " ( Not ", false);
			line = line + ")";
		}
	}
	/// <summary>
	/// Like _g1521 but without negation: the keyword _g2171 becomes "} " plus _g2237, and an
	/// unbracketed condition is wrapped in round brackets.
	/// </summary>
	internal static void _g1522(ref string line)
	{
		if (_g844.Copyright_LorriVik_g885(line.Trim().Substring(_g2057._g2171.Length)))
		{
			_g1238._g1267(ref line, _g2057._g2171 + " ", "} " + _g2057._g2237 + " ", false);
			_g1238._g1267(ref line, _g2057._g2171 + "(", "} " + _g2057._g2237 + "(", false);
			return;
		}
		_g1238._g1267(ref line, _g2057._g2171 + " ", "} " + _g2057._g2237 + " (", false);
		line = line + ")";
	}
	/// <summary>
	/// Normalises a loop header that starts with _g2103, _g2237 or _g2102 into a _g2237 header with
	/// a bracketed condition. The _g2102 form gets a negated condition. It then hands the loop body
	/// to _g1524 when _g1728 finds the end of the loop.
	/// </summary>
	internal static void _g1523(ref string line, System.Collections.Generic.List<string> lines, int lineIndex, System.Text.StringBuilder output)
	{
		bool hasParentheses = false;
		string condition;
		if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2103))
		{
			hasParentheses = _g844.Copyright_LorriVik_g885(line.Trim().Substring(_g2057._g2103.Length));
			if (hasParentheses)
			{
				_g1238._g1267(ref line, _g2057._g2103, _g2057._g2237, false);
			}
			else
			{
				_g1238._g1267(ref line, _g2057._g2103 + " ", _g2057._g2237 + " (", false);
			}
		}
		else
		{
			if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2237))
			{
				hasParentheses = _g844.Copyright_LorriVik_g885(line.Trim().Substring(_g2057._g2237.Length));
				if (hasParentheses)
				{
					_g1238._g1267(ref line, _g2057._g2237, _g2057._g2237, false);
				}
				else
				{
					_g1238._g1267(ref line, _g2057._g2237 + " ", _g2057._g2237 + " (", false);
				}
			}
			else
			{
				if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2102))
				{
					condition = line.Trim().Substring(_g2057._g2102.Length).TrimStart();
					hasParentheses = _g844.Copyright_LorriVik_g885(condition);
					if (hasParentheses)
					{
						_g1238._g1267(ref line, _g2057._g2102 + " ", _g2057._g2237 + " ( Not ", false);
						_g1238._g1267(ref line, _g2057._g2102 + "(", _g2057._g2237 + " ( Not (", false);
						line = line + ")";
					}
					else
					{
						if (_g844._g886(condition))
						{
							_g1238._g1267(ref line, _g2057._g2102 + " ", _g2057._g2237 + " ( Not (", false);
							line = line + ")";
						}
						else
						{
							_g1238._g1267(ref line, _g2057._g2102 + " ", _g2057._g2237 + " ( Not ", false);
						}
					}
				}
			}
		}
		// In every branch where the original condition had no brackets, the bracket opened by the
		// rewrite is closed here.
		if (!hasParentheses)
		{
			line = line + ")";
		}
		int loopEndIndex = _g1728.Copyright_LorriVik_g1740(lines, lineIndex);
		if (loopEndIndex > -1)
		{
			_g1524(line, lines, lineIndex, loopEndIndex, output);
		}
	}
	/// <summary>
	/// Scans the lines strictly between the loop header and its end. Each declaration chosen by _m4
	/// is converted, preceded by a note, and written to output with the header line's indentation.
	/// The body line is then overwritten in the caller's list with the result of _g844._g857.
	/// </summary>
	internal static void _g1524(string line, System.Collections.Generic.List<string> lines, int startIndex, int endIndex, System.Text.StringBuilder output)
	{
		for (int index = startIndex + 1; index < endIndex; index++)
		{
			string current = lines[index].Trim();
			if (_m4(current, lines, index))
			{
				string converted = _g1921._g1927(current, true, false, null, false, true).Trim();
				_g521._g543(output, Copyright_LorriVik_g520.NoEquivalentToVBImplicitOnceOnlyVariableInitializationWithinLoops);
				output.Append(_g1238._g1243 + _g1238.Copyright_LorriVik_g1245(line) + converted);
				lines[index] = _g844._g857(lines[index]);
			}
		}
	}
	/// <summary>
	/// Decides whether a loop-body declaration must be emitted separately. It applies only to a
	/// "Dim " line with no "=", no "(" and no "As New", which is a declaration without an
	/// initialiser. Returns false when no later local use of the variable is found.
	/// </summary>
	private static bool _m4(string line, System.Collections.Generic.List<string> lines, int lineIndex)
	{
		if (_g1228._g1236(line, '=') == -1 && _g1228._g1236(line, '(') == -1 && _g1238.Copyright_LorriVik_g1250(line, "Dim ") && _g1238.Copyright_LorriVik_g1275(line, "As New", 0) == -1)
		{
			string variableName = Copyright_LorriVik_g1640._g1641(line);
			if (variableName.Length > 0)
			{
				int foundIndex;
				if (_g1728.Copyright_LorriVik_g1745(lines, variableName, _g1317.Local, lineIndex + 1, false, false, out foundIndex, ""))
				{
					string foundLine = lines[foundIndex].TrimStart();
					// When the first later use assigns the variable, the result is true only if
					// the name appears again on that line. "x = x + 1" reads the old value, so it
					// is true, while "x = 5" is false.
					if (_g1228._g1232(foundLine, variableName + " =") || _g1228._g1232(foundLine, variableName + "="))
					{
						// The backward search from the last character and the forward search from
						// 0 give different positions only when the name occurs at least twice.
						if (_g1238._g1278(foundLine, variableName, foundLine.Length - 1) != _g1238.Copyright_LorriVik_g1275(foundLine, variableName, 0))
						{
							return true;
						}
						return false;
					}
					// A first use that starts with keyword _g2148 and the variable, optionally
					// with _g2105 between them, also returns false. Any other first use returns
					// true.
					if (_g1238.Copyright_LorriVik_g1250(foundLine, _g2057._g2148 + " " + variableName))
					{
						return false;
					}
					if (_g1238.Copyright_LorriVik_g1250(foundLine, _g2057._g2148 + " " + _g2057.Copyright_LorriVik_g2105 + " " + variableName))
					{
						return false;
					}
					return true;
				}
				return false;
			}
		}
		return false;
	}
	/// <summary>
	/// Converts a case-label line. The keyword _g2088 alone becomes _g2098 with a colon and sets
	/// isDefault. Otherwise each comma-separated value after _g2089 becomes its own label line, for
	/// example "K 1, 2" becomes "K 1:" and "K 2:". These are joined by _g1238._g1243 and all keep
	/// the original indentation.
	/// </summary>
	internal static void Copyright_LorriVik_g1525(ref string line, _g1956 context, out bool isDefault)
	{
		if (_g1238._g1249(line.Trim(), _g2057._g2088))
		{
			isDefault = true;
			_g1238._g1267(ref line, _g2057._g2088, _g2057._g2098, false);
			line = line + ":";
			return;
		}
		isDefault = false;
		// The "Is =" form is stripped only when there is a single value, because a line with any
		// comma is excluded.
		if (_g1228._g1236(line, '=') > -1 && _g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2089 + " IS =", true, false) && _g1228._g1236(line, ',') == -1)
		{
			_g1238._g1267(ref line, " Is = ", " ", false);
			_g1238._g1267(ref line, " Is =", " ", false);
		}
		string indent = _g1238.Copyright_LorriVik_g1245(line);
		int caseIndex = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2089, 0);
		string values = line.Substring(caseIndex + _g2057._g2089.Length).Trim();
		string[] parts = _g1238._g1272(values, ',', true);
		if (parts.Length == 1)
		{
			Copyright_LorriVik_m5(ref values, context);
			line = indent + _g2057._g2089 + " " + values + ":";
			return;
		}
		line = "";
		for (int index = 0; index < parts.Length; index++)
		{
			string value = parts[index].Trim();
			Copyright_LorriVik_m5(ref value, context);
			line = line + indent + _g2057._g2089 + " " + value + ":";
			if (index < parts.Length - 1)
			{
				line = line + _g1238._g1243;
			}
		}
	}
	/// <summary>
	/// Adjusts one case value using the innermost entry of context._g1959. If the stack is empty,
	/// the value is unchanged.
	/// </summary>
	private static void Copyright_LorriVik_m5(ref string value, _g1956 context)
	{
		if (context._g1959.Count > 0)
		{
			// If the entry has a cast type, the value gets a "(castType)" prefix, but only when it
			// passes _g450 and the part before the dot found by _g1237 passes _g1888._g81.
			string castType = context._g1959.Peek()._g1636;
			if (castType.Length > 0)
			{
				if (_g446.Copyright_LorriVik_g450(value))
				{
					int dotIndex = _g1228._g1237(value, '.');
					if (dotIndex > -1)
					{
						string qualifier = value.Substring(0, dotIndex);
						if (_g1888._g81(qualifier))
						{
							value = "(" + castType + ")" + value;
							return;
						}
					}
				}
			}
			else
			{
				// If there is no cast type but a selector type, the value is converted against
				// that type through _g1009._g1013. Whether the conversion happened is ignored.
				string selectorType = context._g1959.Peek()._g1637;
				if (selectorType.Length > 0)
				{
					bool converted;
					_g1009._g1013(ref value, selectorType, context._g1959.Peek()._g1638, out converted);
				}
			}
		}
	}
	/// <summary>
	/// Splits the line on '+' and rewrites each part for which _g1252 holds. The first and last
	/// characters of the trimmed part become double quotes, its leading whitespace is kept and its
	/// trailing whitespace is dropped. The parts are joined again with a bare "+".
	/// </summary>
	internal static void _g1526(ref string line)
	{
		string[] parts = _g1238._g1272(line, '+', false);
		string result = "";
		for (int index = 0; index < parts.Length; index++)
		{
			if (_g1238._g1252(parts[index].Trim()))
			{
				parts[index] = _g1238.Copyright_LorriVik_g1245(parts[index]) + "\"" + parts[index].Trim().Substring(1, parts[index].Trim().Length - 2) + "\"";
			}
			if (index > 0)
			{
				result += "+";
			}
			result += parts[index];
		}
		line = result;
	}
	/// <summary>
	/// Replaces each backslash not excluded by _g1280 with the integer-division placeholder. If the
	/// text before a backslash matches keyword _g2186, it instead reports that integer-division
	/// overloading has no equivalent and stops.
	/// </summary>
	internal static void _g1527(ref string line)
	{
		int index = -1;
		// The placeholder is longer than the single backslash, so resuming at index + 1 lands
		// inside the inserted text, past the replaced character.
		while ((index = _g1228._g1236(line, '\\', index + 1)) > 0)
		{
			if (!_g1238.Copyright_LorriVik_g1280(line, index))
			{
				if (_g1238._g1249(_g446._g451(line.Substring(0, index)), _g2057._g2186))
				{
					_g521._g542(Copyright_LorriVik_g520.NoEquivalentToOverloadingIntegerDivision);
					return;
				}
				// The "DorbevoIntDiv" placeholder is handled by a later pass.
				_g1238._g1266(ref line, index, 1, " DorbevoIntDiv ");
				_g1238._g1277(ref line);
			}
		}
	}
	/// <summary>
	/// For each conversion function name in _m6, rewrites its calls in the line. The second early
	/// exit skips any line that contains no C in either case.
	/// </summary>
	internal static void _g1528(ref string line)
	{
		if (_g1228._g1236(line, '(') == -1)
		{
			return;
		}
		if (_g1228._g1236(line, 'C') == -1 && _g1228._g1236(line, 'c') == -1)
		{
			return;
		}
		foreach (string function in _m6)
		{
			int start = -1;
			while ((start = _g1238.Copyright_LorriVik_g1275(line, function + "(", start + 1, false, false)) > -1)
			{
				int open = _g1228._g1236(line, '(', start);
				int close = _g123._g128(line, open, _g122.Round);
				// An unmatched bracket ends the whole method, including the functions not yet
				// visited.
				if (close == -1)
				{
					return;
				}
				string argument = _g123._g124(line, open, close).Trim();
				if (argument.Length == 0)
				{
					continue;
				}
				// When the argument is the keyword _g2057._g2244, the whole call is replaced by
				// the value _g1888._g1901 builds for the converted target type of the function.
				if (argument == _g2057._g2244)
				{
					string typeName = _g1728._g1751(function);
					if (typeName.Length > 0)
					{
						string convertedType = _g1888._g1902(typeName);
						_g1238._g1266(ref line, start, 1 + close - start, _g1888._g1901(convertedType, "", true, null));
						continue;
					}
				}
				// CStr of an argument whose resolved type has no type arguments or array rank and
				// passes _g932 becomes a ".ToString()" call. The argument is bracketed first when
				// _g886 holds.
				if (function == "CStr" && _g903._g118(argument, true, out string argumentType, out string typeArguments, out string arrayRank) && typeArguments.Length == 0 && arrayRank.Length == 0 && _g903._g932(argumentType))
				{
					if (_g844._g886(argument))
					{
						_g1238._g1266(ref line, start, 1 + close - start, "(" + argument + ").ToString()");
					}
					else
					{
						_g1238._g1266(ref line, start, 1 + close - start, argument + ".ToString()");
					}
					continue;
				}
				string replacement = "";
				// When _g1852._g1877 is set, the numeric conversions are routed to the helper
				// class's method of the same name.
				if (_g1852._g1877)
				{
					switch (function)
					{
						case "CDbl":
						case "CSng":
						case "CByte":
						case "CSByte":
						case "CInt":
						case "CLng":
						case "CShort":
						case "CUInt":
						case "CULng":
						case "CUShort":
							replacement = HelperClasses.SimulateClassName + "." + function;
							break;
					}
				}
				if (replacement.Length == 0)
				{
					if (function != "CStr" && _g903._g914(argument))
					{
						replacement = _g1101._g1139(function);
					}
					else
					{
						replacement = _g1101.Copyright_LorriVik_g1140(function);
					}
				}
				if (replacement.Length == 0)
				{
					continue;
				}
				// CChar of an argument for which _g1253 holds becomes a char literal: a "c" suffix
				// is added only when one is not already present.
				if (function == "CChar")
				{
					if (_g1238._g1253(argument))
					{
						if (_g1238._g1251(argument, "c"))
						{
							_g1238._g1266(ref line, start, 1 + close - start, argument);
						}
						else
						{
							_g1238._g1266(ref line, start, 1 + close - start, argument + "c");
						}
					}
					else
					{
						_g1238._g1266(ref line, start, function.Length, replacement);
					}
				}
				else
				{
					if (replacement == "Convert.ToString" || replacement == "System.Convert.ToString")
					{
						_g1238._g1266(ref line, start, function.Length, Copyright_LorriVik_m0);
					}
					else
					{
						_g1238._g1266(ref line, start, function.Length, replacement);
					}
				}
			}
		}
	}
	/// <summary>
	/// For each name in _m7, rewrites calls qualified by _g292._g299(_g291._g1828) using the
	/// replacement from _g1141.
	/// </summary>
	private static void _m8(ref string line)
	{
		if (_g1228._g1236(line, '(') == -1)
		{
			return;
		}
		string qualifiedName;
		int start;
		string replacement;
		int open;
		int close;
		string argument;
		foreach (string function in _m7)
		{
			qualifiedName = _g292._g299(_g291._g1828) + "." + function;
			start = -1;
			while ((start = _g1238.Copyright_LorriVik_g1275(line, qualifiedName + "(", start + 1)) > -1)
			{
				replacement = _g1101._g1141(function);
				if (replacement.Length > 0)
				{
					open = start + qualifiedName.Length;
					close = _g123._g128(line, open, _g122.Round);
					if (close > -1)
					{
						argument = _g123._g124(line, open, close).Trim();
						if (_g446.Copyright_LorriVik_g450(argument))
						{
							// The closing bracket is removed before the text at start is edited.
							// Since close lies after start, its index is still valid at this
							// point.
							line = line.Remove(close, 1);
							_g1238._g1266(ref line, start, qualifiedName.Length + 1, replacement);
						}
						else
						{
							// When _g600 holds for the argument, the call is removed entirely and
							// only the bare argument is left.
							if (_g596.Copyright_LorriVik_g600(argument))
							{
								line = line.Remove(close, 1);
								line = line.Remove(start, qualifiedName.Length + 1);
							}
							else
							{
								_g1238._g1266(ref line, start, qualifiedName.Length + 1, replacement + "(");
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Rewrites the calls left by _g1528 under the "Convert.ToStringTemp(" name. It then turns each
	/// _m9 function applied to a char array into a string construction.
	/// </summary>
	internal static void _g1529(ref string line)
	{
		if (_g1228._g1236(line, '(') == -1 || _g1228._g1236(line, '.') == -1)
		{
			return;
		}
		int start = -1;
		int open;
		int close;
		string argument;
		while ((start = _g1238.Copyright_LorriVik_g1275(line, "Convert.ToStringTemp(", start + 1, false, true)) > -1)
		{
			open = _g1228._g1236(line, '(', start);
			close = _g123._g128(line, open, _g122.Round);
			if (close > -1)
			{
				argument = _g123._g124(line, open, close).Trim();
				// When _g116 holds for the argument, it is cast to int before ToString. Otherwise
				// only the function name is renamed to the qualified ToString form.
				if (_g1888._g116(argument))
				{
					_g1238._g1266(ref line, start, 1 + close - start, "((int)" + argument + ").ToString()");
				}
				else
				{
					_g1238._g1266(ref line, start, Copyright_LorriVik_m0.Length, _g292._g299(_g291._g1828) + ".ToString");
				}
			}
		}
		int functionStart, functionOpen, functionClose;
		string functionArgument, argumentType, typeArguments, arrayRank;
		foreach (string function in _m9)
		{
			functionStart = -1;
			while ((functionStart = _g1238.Copyright_LorriVik_g1275(line, function + "(", functionStart + 1, false, true)) > -1)
			{
				functionOpen = _g1228._g1236(line, '(', functionStart);
				functionClose = _g123._g128(line, functionOpen, _g122.Round);
				if (functionClose > -1)
				{
					functionArgument = _g123._g124(line, functionOpen, functionClose).Trim();
					// Only an argument that resolves to Char with a non-empty array rank
					// qualifies. "F(chars)" becomes "new string(chars)" for C# and "new
					// String(chars)" otherwise.
					if (_g903._g118(functionArgument, true, out argumentType, out typeArguments, out arrayRank) && _g903._g941(argumentType) == _g899.Char && arrayRank.Length > 0)
					{
						if (_g1888._g1892 == Copyright_LorriVik_g1315.CSharpCode)
						{
							_g1238._g1266(ref line, functionStart, function.Length, "new string");
						}
						else
						{
							_g1238._g1266(ref line, functionStart, function.Length, "new String");
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Rewrites every two-argument CType(expression, type) call; empty calls and calls with any
	/// other argument count are skipped. A generic-parameter target, known to _g656 or listed in
	/// genericParameters (which may be null), is reported but still converted.
	/// </summary>
	internal static void Copyright_LorriVik_g1530(ref string line, System.Collections.Generic.List<string> genericParameters)
	{
		if (_g1228._g1236(line, '(') == -1)
		{
			return;
		}
		int start = -1;
		while ((start = _g1238.Copyright_LorriVik_g1275(line, "CType(", start + 1)) > -1)
		{
			int open = start + "CType".Length;
			int close = _g123._g128(line, open, _g122.Round);
			string inner = _g123._g124(line, open, close);
			if (inner.Trim().Length == 0)
			{
				continue;
			}
			string[] parts = _g1238._g1272(inner, ',', false);
			if (parts.Length != 2)
			{
				continue;
			}
			string expression = parts[0].Trim();
			string targetType = parts[1].Trim();
			if (_g642._g656(targetType) || genericParameters != null && genericParameters.Contains(targetType))
			{
				_g521._g542(Copyright_LorriVik_g520.CTypeTargetIsGenericTypeParameter);
			}
			// When the expression is keyword _g2244, the target is split at "(Of " into its base
			// type and type arguments, and the whole call becomes _g1888._g1901's result.
			if (expression == _g2057._g2244)
			{
				int ofIndex = _g1238._g1274(targetType, @"(Of ", 0, false, true);
				string typeArguments;
				string baseType;
				if (ofIndex > -1)
				{
					typeArguments = targetType.Substring(ofIndex);
					baseType = targetType.Substring(0, ofIndex).TrimEnd();
				}
				else
				{
					typeArguments = "";
					baseType = targetType;
				}
				_g1238._g1266(ref line, start, 1 + close - start, _g1888._g1901(baseType, typeArguments, false, null));
				continue;
			}
			string typeName = targetType;
			string conversion = _g1101._g1138(typeName);
			if (conversion.Length > 0)
			{
				// The inner text is replaced by the expression before "CType" is renamed. Renaming
				// first would shift open and close.
				_g1238._g1266(ref line, open + 1, close - open - 1, expression);
				_g1238._g1266(ref line, start, "CType".Length, conversion);
			}
			else
			{
				if (close + 2 < line.Length && line[close + 1] == '.' && _g903._g941(targetType) == _g899.Object)
				{
					string memberName = _g446.Copyright_LorriVik_g455(line.Substring(close + 2));
					if (memberName.Length > 0 && !Copyright_LorriVik_g230.Copyright_LorriVik_g260.Contains(memberName))
					{
						_m13(ref line, "dynamic", expression, start, close);
						continue;
					}
				}
				_m13(ref line, targetType, expression, start, close);
			}
		}
	}
}
