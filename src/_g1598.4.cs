using System;
using System.Collections.Generic;
using System.Linq;

internal static partial class _g1598
{
	/// <summary>
	/// Splits the expression on '+' and rewrites each quoted literal segment so it is rebuilt with
	/// plain double quotes around its inner text, keeping whatever leading text precedes the
	/// literal; segments are rejoined with '+' so the part count is preserved.
	/// </summary>
	internal static void ConvertConcatenatedStrings(ref string code)
	{
		string[] parts = _g1332.Copyright_LorriVik_g1370(code, '+', false);
		string result = "";
		for (int i = 0; i < parts.Length; i++)
		{
			if (_g1332._g1346(parts[i].Trim()))
			{
				// The inner text is taken by dropping the first and last character of the trimmed
				// segment, so a segment judged a literal must be at least two characters long.
				parts[i] = _g1332._g1339(parts[i]) + "\"" + parts[i].Trim().Substring(1, parts[i].Trim().Length - 2) + "\"";
			}
			if (i > 0)
			{
				result += "+";
			}
			result += parts[i];
		}
		code = result;
	}

	internal static void ConvertIntegerDivision(ref string code)
	{
		int position = -1;
		// The loop condition requires a position greater than zero, so a backslash at the very
		// start of the code is never converted.
		while ((position = code.IndexOf('\\', position + 1)) > 0)
		{
			if (!_g1332.Copyright_LorriVik_g1380(code, position))
			{
				// When the text before the backslash refers to an overloaded operator context,
				// integer division has no equivalent; the message is reported once and scanning
				// stops.
				if (_g1332._g1343(_g526._g531(code.Substring(0, position)), Copyright_LorriVik_g2160._g2288))
				{
					_g602._g618(_g599.NoEquivalentToOverloadingIntegerDivision);
					break;
				}
				// The single backslash is replaced by a marker token padded with spaces; the
				// following call then rewrites the marker, which is why the search continues from
				// the old position rather than skipping past the inserted text.
				_g1332._g1362(ref code, position, 1, " DorbevoIntDiv ");
				_g1332._g1377(ref code);
			}
		}
	}

	/// <summary>
	/// Rewrites VB conversion functions such as CInt(x) or CStr(x) into casts, ToString calls or
	/// helper calls, chosen by the inferred type of the argument.
	/// </summary>
	internal static void ConvertCastFunctions(ref string code)
	{
		// Quick exits: every conversion function needs an opening parenthesis and starts with the
		// letter C, so code lacking either cannot contain one.
		if (code.IndexOf('(') == -1)
		{
			return;
		}
		if (code.IndexOf('C') == -1 && code.IndexOf('c') == -1)
		{
			return;
		}
		string[] castFunctions = _m7;
		foreach (string castFunction in castFunctions)
		{
			int position = -1;
			while ((position = _g1332.Copyright_LorriVik_g1375(code, castFunction + "(", position + 1, false, false, false)) > -1)
			{
				int openIndex = code.IndexOf('(', position);
				int closeIndex = _g144._g149(code, openIndex, _g143.Round);
				// An unbalanced call leaves the rest of the line unparseable, so the whole method
				// stops rather than moving to the next function.
				if (closeIndex == -1)
				{
					return;
				}
				string argument = _g144.Copyright_LorriVik_g145(code, openIndex, closeIndex).Trim();
				if (argument.Length == 0)
				{
					continue;
				}
				// When the argument is the VB null keyword, the call becomes the target language's
				// default value for the mapped type instead of a cast.
				if (argument == Copyright_LorriVik_g2160._g2346)
				{
					string vbType = Copyright_LorriVik_g1840._g1867(castFunction);
					if (vbType.Length > 0)
					{
						string targetType = _g1999.Copyright_LorriVik_g2005(vbType);
						_g1332._g1362(ref code, position, 1 + closeIndex - position, Copyright_LorriVik_g230._g233(targetType, "", true));
						continue;
					}
				}
				_g1004 argumentType;
				string replacement;
				if (_g1008.Copyright_LorriVik_g125(argument, true, out var expressionType, out var rankSuffix, out var indexSuffix))
				{
					argumentType = _g1008._g1048(expressionType);
				}
				else
				{
					argumentType = _g1004.None;
				}
				switch (castFunction)
				{
				case "CSByte":
				case "CByte":
				case "CShort":
				case "CUShort":
				case "CInt":
				case "CUInt":
				case "CLng":
				case "CULng":
				case "CDec":
				case "CDbl":
				case "CSng":
					// The direct cast paths apply only to plain values; an argument with an array
					// rank or index suffix falls through to the general conversion below.
					if (rankSuffix.Length == 0 && indexSuffix.Length == 0)
					{
						if (_g1008._g1024(argumentType))
						{
							string castType = Copyright_LorriVik_g1840._g1867(castFunction);
							replacement = _g1999.Copyright_LorriVik_g2005(castType);
							if (_g943._g989(argument))
							{
								_g1332._g1362(ref code, position, 1 + closeIndex - position, "(" + replacement + ")(" + argument + ")");
							}
							else
							{
								_g1332._g1362(ref code, position, 1 + closeIndex - position, "(" + replacement + ")" + argument);
							}
							continue;
						}
						// Floating-point arguments cast directly only to floating-point targets;
						// for integer targets only the function name is replaced, because a plain
						// cast would truncate where the VB function rounds.
						if (argumentType == _g1004.Double || argumentType == _g1004.Float || argumentType == _g1004.Decimal)
						{
							if (castFunction == "CDbl" || castFunction == "CSng" || castFunction == "CDec")
							{
								string castType = Copyright_LorriVik_g1840._g1867(castFunction);
								replacement = _g1999.Copyright_LorriVik_g2005(castType);
								if (_g943._g989(argument))
								{
									_g1332._g1362(ref code, position, 1 + closeIndex - position, "(" + replacement + ")(" + argument + ")");
								}
								else
								{
									_g1332._g1362(ref code, position, 1 + closeIndex - position, "(" + replacement + ")" + argument);
								}
							}
							else
							{
								_g1332._g1362(ref code, position, castFunction.Length, _g1193._g1234(castFunction));
							}
							continue;
						}
					}
					break;
				}
				// VB True converts to -1 for signed and floating-point targets and to the type's
				// maximum value for unsigned targets, so each case becomes a conditional
				// expression and the behavioural difference is reported.
				if (rankSuffix.Length == 0 && indexSuffix.Length == 0 && argumentType == _g1004.Boolean)
				{
					if (castFunction == "CShort" || castFunction == "CInt" || castFunction == "CLng" || castFunction == "CDec" || castFunction == "CSByte" || castFunction == "CDbl" || castFunction == "CSng")
					{
						_g1332._g1362(ref code, position, 1 + closeIndex - position, "(" + argument + " ? -1 : 0)");
						_g602._g618(_g599.CastOfBooleanToSignedIntegerOrFloatingPoint);
						continue;
					}
					if (castFunction == "CUShort")
					{
						_g1332._g1362(ref code, position, 1 + closeIndex - position, "(" + argument + " ? ushort.MaxValue : 0)");
						_g602._g618(_g599.CastOfBooleanToUnsignedInteger);
						continue;
					}
					if (castFunction == "CUInt")
					{
						_g1332._g1362(ref code, position, 1 + closeIndex - position, "(" + argument + " ? uint.MaxValue : 0)");
						_g602._g618(_g599.CastOfBooleanToUnsignedInteger);
						continue;
					}
					if (castFunction == "CULng")
					{
						_g1332._g1362(ref code, position, 1 + closeIndex - position, "(" + argument + " ? ulong.MaxValue : 0)");
						_g602._g618(_g599.CastOfBooleanToUnsignedInteger);
						continue;
					}
					if (castFunction == "CByte")
					{
						_g1332._g1362(ref code, position, 1 + closeIndex - position, "(" + argument + " ? byte.MaxValue : 0)");
						_g602._g618(_g599.CastOfBooleanToUnsignedInteger);
						continue;
					}
				}
				// CStr of an argument whose type passes this check becomes a ToString call, with
				// parentheses kept around compound arguments so the member access binds to the
				// whole expression.
				if (castFunction == "CStr" && rankSuffix.Length == 0 && indexSuffix.Length == 0 && _g1008._g1039(argumentType))
				{
					if (_g943._g989(argument))
					{
						_g1332._g1362(ref code, position, 1 + closeIndex - position, "(" + argument + ").ToString()");
					}
					else
					{
						_g1332._g1362(ref code, position, 1 + closeIndex - position, argument + ".ToString()");
					}
					continue;
				}
				replacement = "";
				// When this setting is on, numeric conversions go through the generated VB casting
				// helper class rather than a library conversion.
				if (_g1961._g1987)
				{
					if (castFunction == "CDbl" || castFunction == "CSng" || castFunction == "CByte" || castFunction == "CSByte" || castFunction == "CInt" || castFunction == "CLng" || castFunction == "CShort" || castFunction == "CUInt" || castFunction == "CULng" || castFunction == "CUShort")
					{
						replacement = HelperClasses.VBCastingClassName + "." + castFunction;
					}
				}
				if (replacement.Length == 0)
				{
					if (castFunction != "CStr" && _g1008._g1019(argument))
					{
						replacement = _g1193._g1233(castFunction);
					}
					else
					{
						replacement = _g1193._g1234(castFunction);
					}
				}
				// With no mapping at all the call is left untouched.
				if (replacement.Length == 0)
				{
					continue;
				}
				// CChar of a string literal becomes the literal itself with the char suffix,
				// appended only when the literal does not already end with it.
				if (castFunction == "CChar")
				{
					if (_g1332._g1347(argument))
					{
						if (_g1332.Copyright_LorriVik_g1345(argument, "c"))
						{
							_g1332._g1362(ref code, position, 1 + closeIndex - position, argument);
						}
						else
						{
							_g1332._g1362(ref code, position, 1 + closeIndex - position, argument + "c");
						}
						continue;
					}
				}
				else if (replacement == "Convert.ToString" || replacement == "System.Convert.ToString")
				{
					// String conversions are first given a temporary name so that
					// FinishStringConversions can later decide per argument between a
					// cast-and-ToString form and the library call.
					_g1332._g1362(ref code, position, castFunction.Length, Copyright_LorriVik_m0);
					continue;
				}
				_g1332._g1362(ref code, position, castFunction.Length, replacement);
			}
		}
	}

	/// <summary>
	/// Reduces System.Convert calls: the call is dropped when the argument already fits the target,
	/// or kept with a mapped method name otherwise.
	/// </summary>
	private static void ConvertSystemConvertCalls(ref string code)
	{
		if (code.IndexOf('(') == -1)
		{
			return;
		}
		string[] convertMethods = _m8;
		foreach (string convertMethod in convertMethods)
		{
			string qualifiedName = "System.Convert." + convertMethod;
			int position = -1;
			while ((position = _g1332.Copyright_LorriVik_g1375(code, qualifiedName + "(", position + 1)) > -1)
			{
				string replacement = _g1193.Copyright_LorriVik_g1235(convertMethod);
				if (replacement.Length <= 0)
				{
					continue;
				}
				// The opening parenthesis sits directly after the qualified name, because the
				// search matched the name followed by '('.
				int openIndex = position + qualifiedName.Length;
				int closeIndex = _g144._g149(code, openIndex, _g143.Round);
				if (closeIndex <= -1)
				{
					continue;
				}
				string argument = _g144.Copyright_LorriVik_g145(code, openIndex, closeIndex).Trim();
				if (_g526.Copyright_LorriVik_g530(argument))
				{
					// The closing parenthesis is removed before the name, since removing the name
					// first would shift closeIndex.
					code = code.Remove(closeIndex, 1);
					_g1332._g1362(ref code, position, qualifiedName.Length + 1, replacement);
				}
				else if (_g673._g677(argument))
				{
					code = code.Remove(closeIndex, 1);
					code = code.Remove(position, qualifiedName.Length + 1);
				}
				else
				{
					_g1332._g1362(ref code, position, qualifiedName.Length + 1, replacement + "(");
				}
			}
		}
	}

	/// <summary>
	/// Resolves the temporary string conversion names left by ConvertCastFunctions, and turns
	/// character-array functions applied to indexed char values into string constructors.
	/// </summary>
	internal static void FinishStringConversions(ref string code)
	{
		if (code.IndexOf('(') == -1 || code.IndexOf('.') == -1)
		{
			return;
		}
		int position = -1;
		while ((position = _g1332.Copyright_LorriVik_g1375(code, "Convert.ToStringTemp(", position + 1, false, true, false)) > -1)
		{
			int openIndex = code.IndexOf('(', position);
			int closeIndex = _g144._g149(code, openIndex, _g143.Round);
			if (closeIndex <= -1)
			{
				continue;
			}
			string argument = _g144.Copyright_LorriVik_g145(code, openIndex, closeIndex).Trim();
			// Arguments passing this check are cast to int before ToString so the numeric value is
			// printed.
			if (_g1999._g123(argument))
			{
				_g1332._g1362(ref code, position, 1 + closeIndex - position, "((int)" + argument + ").ToString()");
			}
			else
			{
				_g1332._g1362(ref code, position, Copyright_LorriVik_m0.Length, "System.Convert.ToString");
			}
		}
		foreach (string functionName in Copyright_LorriVik_m10)
		{
			int start = -1;
			while ((start = _g1332.Copyright_LorriVik_g1375(code, functionName + "(", start + 1, false, true, false)) > -1)
			{
				int argumentOpen = code.IndexOf('(', start);
				int argumentClose = _g144._g149(code, argumentOpen, _g143.Round);
				if (argumentClose <= -1)
				{
					continue;
				}
				string argumentText = _g144.Copyright_LorriVik_g145(code, argumentOpen, argumentClose).Trim();
				// Only arguments inferred as char with an index suffix are rewritten to a string
				// constructor; everything else is left as is.
				if (!_g1008.Copyright_LorriVik_g125(argumentText, true, out var expressionType, out var rankSuffix, out var indexSuffix) || _g1008._g1048(expressionType) != _g1004.Char || indexSuffix.Length <= 0)
				{
					continue;
				}
				if (App.Copyright_LorriVik_g35 == Copyright_LorriVik_g0.CSharpCode)
				{
					_g1332._g1362(ref code, start, functionName.Length, "new string");
				}
				else
				{
					_g1332._g1362(ref code, start, functionName.Length, "new String");
				}
			}
		}
	}

	/// <summary>
	/// Rewrites CType(expression, type) into a conversion function, a default value or a cast.
	/// </summary>
	internal static void ConvertCType(ref string code)
	{
		if (code.IndexOf('(') == -1)
		{
			return;
		}
		int position = -1;
		while ((position = _g1332.Copyright_LorriVik_g1375(code, "CType(", position + 1)) > -1)
		{
			int nameEnd = position + "CType".Length;
			int closeIndex = _g144._g149(code, nameEnd, _g143.Round);
			string arguments = _g144.Copyright_LorriVik_g145(code, nameEnd, closeIndex);
			if (arguments.Trim().Length == 0)
			{
				continue;
			}
			string[] parts = _g1332.Copyright_LorriVik_g1370(arguments, ',', false);
			// Anything other than exactly two top-level arguments is not a CType form this method
			// understands and is skipped.
			if (parts.Length != 2)
			{
				continue;
			}
			string expression = parts[0].Trim();
			string targetType = parts[1].Trim();
			_g472 typeInfo = new _g472(targetType, "");
			// Generic type parameters are reported because the cast may not behave the same in the
			// target language, but conversion still proceeds.
			if (typeInfo._g273 > -1 || typeInfo._g473 > -1)
			{
				_g602._g618(_g599.CTypeTargetIsGenericTypeParameter);
			}
			if (expression == Copyright_LorriVik_g2160._g2346)
			{
				int ofIndex = _g1332._g1374(targetType, "(Of ", 0, false, true, false);
				string typeArguments;
				string typeName;
				if (ofIndex > -1)
				{
					typeArguments = targetType.Substring(ofIndex);
					typeName = targetType.Substring(0, ofIndex).TrimEnd(new char[0]);
				}
				else
				{
					typeArguments = "";
					typeName = targetType;
				}
				_g1332._g1362(ref code, position, 1 + closeIndex - position, Copyright_LorriVik_g230._g233(typeName, typeArguments, false));
				continue;
			}
			string vbType = targetType;
			string conversionFunction = _g1193._g1232(vbType);
			if (conversionFunction.Length > 0)
			{
				// The argument list is reduced to the expression before the name is swapped, so
				// the earlier indexes stay valid for the second replacement.
				_g1332._g1362(ref code, nameEnd + 1, closeIndex - nameEnd - 1, expression);
				_g1332._g1362(ref code, position, "CType".Length, conversionFunction);
			}
			else
			{
				// When a cast to Object is immediately followed by a member access on a name not
				// in the known set, a dynamic cast is used so the member can still be called.
				if (closeIndex + 2 < code.Length && code[closeIndex + 1] == '.' && _g1008._g1048(targetType) == _g1004.Object)
				{
					string memberName = _g526.Copyright_LorriVik_g535(code.Substring(closeIndex + 2));
					if (memberName.Length > 0 && !Copyright_LorriVik_g295._g324.Contains(memberName))
					{
						_m13(ref code, "dynamic", expression, position, closeIndex);
						continue;
					}
				}
				_m13(ref code, targetType, expression, position, closeIndex);
			}
		}
	}

	/// <summary>
	/// DirectCast maps straight to a cast; calls without exactly two top-level arguments are left
	/// unchanged.
	/// </summary>
	internal static void ConvertDirectCast(ref string code)
	{
		if (code.IndexOf('(') == -1)
		{
			return;
		}
		int position = -1;
		while ((position = _g1332.Copyright_LorriVik_g1375(code, "DirectCast(", position + 1)) > -1)
		{
			int nameEnd = position + "DirectCast".Length;
			int closeIndex = _g144._g149(code, nameEnd, _g143.Round);
			string arguments = _g144.Copyright_LorriVik_g145(code, nameEnd, closeIndex);
			if (arguments.Trim().Length == 0)
			{
				continue;
			}
			string[] parts = _g1332.Copyright_LorriVik_g1370(arguments, ',', false);
			if (parts.Length == 2)
			{
				string expression = parts[0].Trim();
				string targetType = parts[1].Trim();
				_m13(ref code, targetType, expression, position, closeIndex);
			}
		}
	}

	internal static void ConvertCTypeDynamic(ref string code)
	{
		if (code.IndexOf('(') == -1)
		{
			return;
		}
		int position = -1;
		while ((position = _g1332.Copyright_LorriVik_g1375(code, "Microsoft.VisualBasic.Conversion.CTypeDynamic", position + 1)) > -1)
		{
			// Stops when the name is not followed by a call, since no later occurrence is then
			// processed either.
			if (_g1332._g1388(code, position + "Microsoft.VisualBasic.Conversion.CTypeDynamic".Length) != '(')
			{
				break;
			}
			int openIndex = code.IndexOf('(', position + "Microsoft.VisualBasic.Conversion.CTypeDynamic".Length);
			// The generic form CTypeDynamic(Of T)(value) takes the type from the first
			// parenthesised group and the value from the second.
			if (_g1332._g1344(code.Substring(openIndex + 1).TrimStart(new char[0]), "Of "))
			{
				int typeClose = _g144._g149(code, openIndex, _g143.Round);
				if (typeClose <= -1 || _g1332._g1388(code, typeClose + 1) != '(')
				{
					continue;
				}
				int argumentOpen = code.IndexOf('(', typeClose + 1);
				string argument = _g144.Copyright_LorriVik_g145(code, argumentOpen, _g143.Round).Trim();
				if (argument.Length <= 0)
				{
					continue;
				}
				string genericType = _g144.Copyright_LorriVik_g145(code, openIndex, _g143.Round).Trim().Substring("Of ".Length);
				string genericCast = ((!_g943._g989(argument)) ? ("(" + genericType + ")" + argument) : ("(" + genericType + ")(" + argument + ")"));
				int argumentClose = _g144._g149(code, argumentOpen, _g143.Round);
				_g1332._g1362(ref code, position, 1 + argumentClose - position, genericCast);
				continue;
			}
			string arguments = _g144.Copyright_LorriVik_g145(code, openIndex, _g143.Round).Trim();
			if (arguments.Length <= 0)
			{
				continue;
			}
			string[] parts = _g1332.Copyright_LorriVik_g1370(arguments, ',', false);
			if (parts.Length != 2)
			{
				continue;
			}
			string typeExpression = parts[1].Trim();
			// The non-generic form converts only when the second argument is a GetType expression,
			// taking the type name from inside it.
			if (_g1323._g1327(typeExpression, "GetType("))
			{
				string value = parts[0].Trim();
				int typeOpen = typeExpression.IndexOf('(');
				string typeName = _g144.Copyright_LorriVik_g145(typeExpression, typeOpen, _g143.Round).Trim();
				string cast = ((!_g943._g989(value)) ? ("(" + typeName + ")" + value) : ("(" + typeName + ")(" + value + ")"));
				int closeIndex = _g144._g149(code, openIndex, _g143.Round);
				_g1332._g1362(ref code, position, 1 + closeIndex - position, cast);
			}
		}
	}

	/// <summary>
	/// Comparisons of a string operand with the VB null keyword become comparisons with an empty
	/// string, since VB treats null and empty strings as equal in such comparisons.
	/// </summary>
	private static void ConvertNothingStringComparisons(ref string code)
	{
		if (code.IndexOf('=') > -1 || code.IndexOf('<') > -1)
		{
			List<string> comparisonOperators = _m11;
			foreach (string comparisonOperator in comparisonOperators)
			{
				// Inserts a space after each operator first so one search pattern matches both
				// spacings; the replacement offset of three assumes a two-character operator plus
				// that space.
				_g1332._g1363(ref code, comparisonOperator + Copyright_LorriVik_g2160._g2346, comparisonOperator + " " + Copyright_LorriVik_g2160._g2346, true);
				int position = -1;
				while ((position = _g1332._g1374(code, comparisonOperator + " " + Copyright_LorriVik_g2160._g2346, position + 1)) > -1)
				{
					string operand = _g943._g981(code, position, Copyright_LorriVik_g940.None);
					if (operand.Length > 0)
					{
						string operandType = _g1008._g887(operand, true);
						if (operandType.Length > 0 && _g1008._g1048(operandType) == _g1004.String)
						{
							_g1332._g1362(ref code, position + 3, Copyright_LorriVik_g2160._g2346.Length, "\"\"");
						}
					}
					else if (_g1323._g1326(code.Substring(0, position).TrimEnd(new char[0]), '$'))
					{
						_g1332._g1362(ref code, position + 3, Copyright_LorriVik_g2160._g2346.Length, "\"\"");
					}
				}
			}
		}
	}

	/// <summary>
	/// Converts parenthesised access on name into target-language indexing; for Java it uses an
	/// accessor member, otherwise square brackets, optionally adding or removing the member name.
	/// </summary>
	internal static void ConvertArrayAccess(ref string code, string name, ref int start, ref int end, int maxArguments, int minArguments, string memberName, bool checkKeyword, bool preserveCase, bool adjustName, bool allowMoreArguments, bool appendMember)
	{
		if (name == "base" && end < code.Length && _g1332._g1388(code, end) == '(')
		{
			return;
		}
		if (checkKeyword && _g1332._g1343(name, Copyright_LorriVik_g2160._g2201) && _g1323._g1327(code.Substring(start), Copyright_LorriVik_g2160._g2201))
		{
			return;
		}
		// Access directly preceded by this keyword is left alone.
		if (_g1323._g1328(code.Substring(0, start).TrimEnd(new char[0]), Copyright_LorriVik_g2160._g2349))
		{
			return;
		}
		int memberIndex = -1;
		int openIndex = -1;
		if (_g1332._g1374(code, name + "." + memberName, start, false, false, false) == start)
		{
			memberIndex = start + name.Length;
			if (memberIndex > 0)
			{
				int afterMember = end + 1 + memberName.Length;
				if (_g1332._g1344(code.Substring(afterMember).TrimStart(new char[0]), "(Of "))
				{
					int typeArgumentsOpen = code.IndexOf('(', afterMember);
					int typeArgumentsClose = _g144._g149(code, typeArgumentsOpen, _g143.Round);
					if (typeArgumentsClose > -1 && _g1332._g1388(code, typeArgumentsClose + 1) == '(')
					{
						openIndex = code.IndexOf('(', typeArgumentsClose + 1);
					}
				}
				else
				{
					openIndex = code.IndexOf('(', memberIndex);
				}
			}
		}
		else if (_g1332._g1344(code.Substring(end).TrimStart(new char[0]), "(Of "))
		{
			int typeArgumentsOpen = code.IndexOf('(', end);
			int typeArgumentsClose = _g144._g149(code, typeArgumentsOpen, _g143.Round);
			if (typeArgumentsClose > -1 && _g1332._g1388(code, typeArgumentsClose + 1) == '(')
			{
				openIndex = code.IndexOf('(', typeArgumentsClose + 1);
			}
		}
		else if (_g1332._g1388(code, start + name.Length) == '(')
		{
			openIndex = code.IndexOf('(', start + name.Length);
		}
		if (openIndex == -1)
		{
			return;
		}
		if (start > 0)
		{
			string precedingText = code.Substring(0, start - 1);
			// ReDim and Preserve targets are array declarations rather than element accesses, so
			// they are skipped.
			if (_g1332.Copyright_LorriVik_g1345(precedingText, "redim ") || _g1332.Copyright_LorriVik_g1345(precedingText, "preserve "))
			{
				return;
			}
		}
		string arguments = _g144.Copyright_LorriVik_g145(code, openIndex, _g143.Round).Trim();
		if (arguments.Trim().Length <= 0 || _g1332._g1344(arguments, Copyright_LorriVik_g2160._g2287 + " "))
		{
			return;
		}
		// Accesses outside the minimum and maximum argument counts are not treated as array
		// access, unless more arguments are explicitly allowed.
		int argumentCount = _g1332.Copyright_LorriVik_g1370(arguments, ',', false).Length;
		if (argumentCount < minArguments)
		{
			return;
		}
		if (argumentCount > maxArguments && !allowMoreArguments)
		{
			return;
		}
		if (adjustName)
		{
			int closeIndex = _g144._g149(code, openIndex, _g143.Round);
			if (closeIndex > -1)
			{
				int afterClose = closeIndex + 1;
				int originalStart = start;
				_g1667(ref code, name, ref start, ref afterClose);
				// Adjusting the name can change its length; every stored index after it moves by
				// the same shift so later edits land in the right place.
				if (start != originalStart)
				{
					int shift = start - originalStart;
					end += shift;
					openIndex += shift;
					if (memberIndex > -1)
					{
						memberIndex += shift;
					}
				}
			}
		}
		if (App.Copyright_LorriVik_g35 == Copyright_LorriVik_g0.JavaCode)
		{
			if (memberIndex == -1)
			{
				// For Java the member name is inserted before the parenthesis when absent, and the
				// indexes are moved past it.
				code = code.Insert(openIndex, "." + memberName);
				memberIndex = openIndex;
				openIndex = memberIndex + 1 + memberName.Length;
			}
			if (_g1749._g1796(code, memberName, memberIndex + 1, out var target, out var remainder))
			{
				_g636._g646(ref code, memberName, memberIndex + 1, remainder, target, Copyright_LorriVik_g2160._g2314 + memberName);
			}
			else
			{
				code = code.Insert(memberIndex + 1, Copyright_LorriVik_g2160.Copyright_LorriVik_g2255);
				_g1332._g1363(ref code, Copyright_LorriVik_g2160.Copyright_LorriVik_g2255 + memberName, Copyright_LorriVik_g2160.Copyright_LorriVik_g2255 + memberName, true);
			}
		}
		else
		{
			_g1193._g1237(ref code, openIndex, 1);
			int bracketClose = _g144._g149(code, openIndex, _g143.Square);
			// Chained accesses such as a(1)(2) are converted one bracket group at a time,
			// continuing only while the inferred type of the text so far says another index
			// applies.
			while (bracketClose + 1 < code.Length && _g1332._g1388(code, bracketClose + 1) == '(')
			{
				int nextOpen = code.IndexOf('(', bracketClose + 1);
				string accessed = code.Substring(start, 1 + bracketClose - start);
				if (!_g1008.Copyright_LorriVik_g125(accessed, true, out var elementType, out var rankSuffix, out var indexSuffix))
				{
					break;
				}
				if (indexSuffix.Length > 0)
				{
					int parenthesisCount = 1 + _g1332._g1386(indexSuffix, ")(", false);
					_g1193._g1237(ref code, nextOpen, parenthesisCount);
					bracketClose = _g144._g149(code, nextOpen, _g143.Square);
				}
				else
				{
					if (!_g1999._g76(elementType))
					{
						break;
					}
					_g1193._g1237(ref code, nextOpen, 1);
					bracketClose = _g144._g149(code, nextOpen, _g143.Square);
				}
			}
			if (appendMember)
			{
				if (memberIndex == -1)
				{
					code = code.Insert(openIndex, "." + memberName);
				}
			}
			else if (memberIndex > 0)
			{
				code = code.Remove(memberIndex, memberName.Length + 1);
			}
		}
		// Restores the given casing of name when the code spells it differently, unless case
		// preservation was requested.
		if (!preserveCase && start < code.Length && !_g1323._g1327(code.Substring(start), name) && _g1332._g1344(code.Substring(start), name))
		{
			_g1332._g1362(ref code, start, name.Length, name);
		}
	}
}
