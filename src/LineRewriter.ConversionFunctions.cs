/*
 * Rewrites one line of Visual Basic source text, passed by reference, into C# or Java syntax. Each
 * method scans for one construct: '+' concatenation, the backslash integer-division operator, VB
 * cast functions such as CInt, System.Convert calls, CType, DirectCast, CTypeDynamic, comparisons
 * against the null literal, and parenthesised indexing. It finds the matching bracket with
 * BracketHelper, infers the operand type with TypeInference, and splices replacement text in with
 * StringFunctions.ReplaceAt. ConvertCastFunctions can leave a temporary Convert.ToString marker
 * that only FinishStringConversions resolves, so that method has to run afterwards. Constructs
 * with no direct equivalent add a note to StatusList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorriVik;

internal static partial class LineRewriter
{
	/// <summary>
	/// Splits on '+' outside brackets, rewrites every operand that IsCharLiteral accepts as a
	/// double-quoted string, and joins the operands again with '+'.
	/// </summary>
	internal static void ConvertConcatenatedStrings(ref string code)
	{
		string[] parts = StringFunctions.SplitOutsideBrackets(code, '+', false);
		string result = "";
		for (int i = 0; i < parts.Length; i++)
		{
			if (StringFunctions.IsCharLiteral(parts[i].Trim()))
			{
				// Drops the first and last character of the trimmed operand and puts the rest
				// between double quotes, so a trimmed three-character literal becomes its middle
				// character in quotes. Leading whitespace is kept, but trailing whitespace on that
				// operand is lost.
				parts[i] = StringFunctions.GetLeadingWhitespace(parts[i]) + "\"" + parts[i].Trim().Substring(1, parts[i].Trim().Length - 2) + "\"";
			}
			// Puts back exactly one '+' between neighbouring parts, so n parts produce n-1
			// separators.
			if (i > 0)
			{
				result += "+";
			}
			result += parts[i];
		}
		code = result;
	}

	/// <summary>
	/// Replaces each backslash outside quotes with the DorbevoIntDiv marker word. If the identifier
	/// just before a backslash is the Operator keyword, it records that overloading has no
	/// equivalent and stops.
	/// </summary>
	internal static void ConvertIntegerDivision(ref string code)
	{
		int position = -1;
		// The search restarts one character after the last hit. The inserted marker contains no
		// backslash, so text that has already been replaced is never matched again.
		while ((position = code.IndexOf('\\', position + 1)) > 0)
		{
			if (!StringFunctions.IsInsideQuotes(code, position))
			{
				if (StringFunctions.EqualsIgnoreCase(IdentifierHelper.GetTrailingIdentifier(code.Substring(0, position)), Keywords.Operator))
				{
					StatusList.AddAStatusMessage(ConversionNote.NoEquivalentToOverloadingIntegerDivision);
					break;
				}
				// The spaces around the marker keep it a separate word even in compact text like
				// a\b. CollapseSpaces is applied after every replacement.
				StringFunctions.ReplaceAt(ref code, position, 1, " DorbevoIntDiv ");
				StringFunctions.CollapseSpaces(ref code);
			}
		}
	}

	/// <summary>
	/// For each VB conversion function called in the line, it picks a rewrite in a fixed order. A
	/// null literal becomes a default value; numeric-to-numeric becomes a C-style cast; Boolean
	/// becomes a conditional; CStr of a number becomes ToString(). Otherwise it uses a strict
	/// helper, a Parse method or a Convert method.
	/// </summary>
	internal static void ConvertCastFunctions(ref string code)
	{
		// These early exits assume every name in _vbConversionFunctions is followed by '(' and
		// contains a 'C' or 'c'.
		if (code.IndexOf('(') == -1)
		{
			return;
		}
		if (code.IndexOf('C') == -1 && code.IndexOf('c') == -1)
		{
			return;
		}
		string[] castFunctions = _vbConversionFunctions;
		foreach (string castFunction in castFunctions)
		{
			int position = -1;
			// The search resumes after the previous match's start, so the text of a replaced call
			// is scanned again from its second character onward.
			while ((position = StringFunctions.IndexOfUnqualifiedWord(code, castFunction + "(", position + 1, false, false, false)) > -1)
			{
				int openIndex = code.IndexOf('(', position);
				int closeIndex = BracketHelper.FindMatchingClose(code, openIndex, BracketType.Round);
				// An unbalanced parenthesis stops the whole method, including any cast names not
				// yet processed.
				if (closeIndex == -1)
				{
					return;
				}
				string argument = BracketHelper.GetBracketContents(code, openIndex, closeIndex).Trim();
				if (argument.Length == 0)
				{
					continue;
				}
				// A null-literal argument becomes the default value of the converted target type,
				// so the cast call disappears entirely.
				if (argument == Keywords.NullLiteral)
				{
					string vbType = CSharpMethods.ConversionFunctionType(castFunction);
					if (vbType.Length > 0)
					{
						string targetType = CommonConverter.ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression(vbType);
						StringFunctions.ReplaceAt(ref code, position, 1 + closeIndex - position, DeclarationHelpers.GetDefaultValue(targetType, "", true));
						continue;
					}
				}
				PrimitiveType argumentType;
				string replacement;
				// The out variables are assigned even when inference fails. In that case
				// argumentType becomes None and the later type checks fail.
				if (TypeInference.TryGetExpressionType(argument, true, out var expressionType, out var rankSuffix, out var indexSuffix))
				{
					argumentType = TypeInference.GetDataType(expressionType);
				}
				else
				{
					argumentType = PrimitiveType.None;
				}
				// Only the numeric cast names get direct casts. Any case that does not continue
				// reaches break and goes on to the Boolean, CStr and Convert rules below.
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
					// A non-empty rank or index suffix means the argument is an array or an
					// indexing expression, which is never cast directly.
					if (rankSuffix.Length == 0 && indexSuffix.Length == 0)
					{
						if (TypeInference.IsIntegralType(argumentType))
						{
							string castType = CSharpMethods.ConversionFunctionType(castFunction);
							replacement = CommonConverter.ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression(castType);
							// Arguments flagged by IsArrayDeclarationWithoutPointerInitialization
							// are wrapped in parentheses so the cast covers the whole expression,
							// e.g. CInt(x) with integral x becomes "(T)x", where T is the
							// converted ConversionFunctionType.
							if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(argument))
							{
								StringFunctions.ReplaceAt(ref code, position, 1 + closeIndex - position, "(" + replacement + ")(" + argument + ")");
							}
							else
							{
								StringFunctions.ReplaceAt(ref code, position, 1 + closeIndex - position, "(" + replacement + ")" + argument);
							}
							continue;
						}
						// A floating-point or Decimal argument is cast directly only by CDbl, CSng
						// and CDec. The integer casts instead keep their argument and parentheses
						// and only swap the function name for a Convert method.
						if (argumentType == PrimitiveType.Double || argumentType == PrimitiveType.Float || argumentType == PrimitiveType.Decimal)
						{
							if (castFunction == "CDbl" || castFunction == "CSng" || castFunction == "CDec")
							{
								string castType = CSharpMethods.ConversionFunctionType(castFunction);
								replacement = CommonConverter.ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression(castType);
								if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(argument))
								{
									StringFunctions.ReplaceAt(ref code, position, 1 + closeIndex - position, "(" + replacement + ")(" + argument + ")");
								}
								else
								{
									StringFunctions.ReplaceAt(ref code, position, 1 + closeIndex - position, "(" + replacement + ")" + argument);
								}
							}
							else
							{
								StringFunctions.ReplaceAt(ref code, position, castFunction.Length, LineConversion.GetConvertMethodForCast(castFunction));
							}
							continue;
						}
					}
					break;
				}
				// VB converts True to -1, so CInt(flag) becomes "(flag ? -1 : 0)". The unsigned
				// targets use the type's MaxValue instead. Each such rewrite is noted in
				// StatusList.
				if (rankSuffix.Length == 0 && indexSuffix.Length == 0 && argumentType == PrimitiveType.Boolean)
				{
					if (castFunction == "CShort" || castFunction == "CInt" || castFunction == "CLng" || castFunction == "CDec" || castFunction == "CSByte" || castFunction == "CDbl" || castFunction == "CSng")
					{
						StringFunctions.ReplaceAt(ref code, position, 1 + closeIndex - position, "(" + argument + " ? -1 : 0)");
						StatusList.AddAStatusMessage(ConversionNote.CastOfBooleanToSignedIntegerOrFloatingPoint);
						continue;
					}
					if (castFunction == "CUShort")
					{
						StringFunctions.ReplaceAt(ref code, position, 1 + closeIndex - position, "(" + argument + " ? ushort.MaxValue : 0)");
						StatusList.AddAStatusMessage(ConversionNote.CastOfBooleanToUnsignedInteger);
						continue;
					}
					if (castFunction == "CUInt")
					{
						StringFunctions.ReplaceAt(ref code, position, 1 + closeIndex - position, "(" + argument + " ? uint.MaxValue : 0)");
						StatusList.AddAStatusMessage(ConversionNote.CastOfBooleanToUnsignedInteger);
						continue;
					}
					if (castFunction == "CULng")
					{
						StringFunctions.ReplaceAt(ref code, position, 1 + closeIndex - position, "(" + argument + " ? ulong.MaxValue : 0)");
						StatusList.AddAStatusMessage(ConversionNote.CastOfBooleanToUnsignedInteger);
						continue;
					}
					if (castFunction == "CByte")
					{
						StringFunctions.ReplaceAt(ref code, position, 1 + closeIndex - position, "(" + argument + " ? byte.MaxValue : 0)");
						StatusList.AddAStatusMessage(ConversionNote.CastOfBooleanToUnsignedInteger);
						continue;
					}
				}
				// CStr of a numeric, non-array argument becomes "argument.ToString()". The
				// argument is parenthesised when needed so ToString binds to the whole expression.
				if (castFunction == "CStr" && rankSuffix.Length == 0 && indexSuffix.Length == 0 && TypeInference.IsNumericType(argumentType))
				{
					if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(argument))
					{
						StringFunctions.ReplaceAt(ref code, position, 1 + closeIndex - position, "(" + argument + ").ToString()");
					}
					else
					{
						StringFunctions.ReplaceAt(ref code, position, 1 + closeIndex - position, argument + ".ToString()");
					}
					continue;
				}
				replacement = "";
				// With StrictNumericCasts, the listed names keep their VB spelling and are
				// qualified with the helper class name, e.g. CInt(s) becomes "<helper>.CInt(s)".
				// CDec, CStr and CChar are not in this list.
				if (ConverterOptions.StrictNumericCasts)
				{
					if (castFunction == "CDbl" || castFunction == "CSng" || castFunction == "CByte" || castFunction == "CSByte" || castFunction == "CInt" || castFunction == "CLng" || castFunction == "CShort" || castFunction == "CUInt" || castFunction == "CULng" || castFunction == "CUShort")
					{
						replacement = HelperClasses.VBCastingClassName + "." + castFunction;
					}
				}
				if (replacement.Length == 0)
				{
					// A string argument gets a Parse method, except under CStr. Every other case
					// gets the Convert method mapped to the cast name.
					if (castFunction != "CStr" && TypeInference.IsStringExpression(argument))
					{
						replacement = LineConversion.GetParseMethod(castFunction);
					}
					else
					{
						replacement = LineConversion.GetConvertMethodForCast(castFunction);
					}
				}
				// An empty replacement means no mapping exists, and the call is left as written.
				if (replacement.Length == 0)
				{
					continue;
				}
				// CChar of a char-string literal becomes the literal itself, with "c" appended
				// unless it already ends in that word.
				if (castFunction == "CChar")
				{
					if (StringFunctions.IsCharStringLiteral(argument))
					{
						if (StringFunctions.EndsWithWord(argument, "c"))
						{
							StringFunctions.ReplaceAt(ref code, position, 1 + closeIndex - position, argument);
						}
						else
						{
							StringFunctions.ReplaceAt(ref code, position, 1 + closeIndex - position, argument + "c");
						}
						continue;
					}
				}
				else if (replacement == "Convert.ToString" || replacement == "System.Convert.ToString")
				{
					// Convert.ToString is parked under the temporary marker so that
					// FinishStringConversions can later choose between an enum-to-int ToString and
					// System.Convert.ToString.
					StringFunctions.ReplaceAt(ref code, position, castFunction.Length, ConvertToStringTempText);
					continue;
				}
				// In the general case only the function name is swapped, and the argument list
				// stays as it is.
				StringFunctions.ReplaceAt(ref code, position, castFunction.Length, replacement);
			}
		}
	}

	/// <summary>
	/// Rewrites System.Convert calls named in _integerConversionMethods as casts from
	/// GetCastForConvertMethod. An identifier argument loses its parentheses, an integer literal
	/// loses the whole call, and any other argument stays parenthesised after the cast.
	/// </summary>
	private static void ConvertSystemConvertCalls(ref string code)
	{
		if (code.IndexOf('(') == -1)
		{
			return;
		}
		string[] convertMethods = _integerConversionMethods;
		foreach (string convertMethod in convertMethods)
		{
			string qualifiedName = "System.Convert." + convertMethod;
			int position = -1;
			while ((position = StringFunctions.IndexOfUnqualifiedWord(code, qualifiedName + "(", position + 1)) > -1)
			{
				string replacement = LineConversion.GetCastForConvertMethod(convertMethod);
				// A method with no cast mapping is skipped, and the search moves on from the next
				// character.
				if (replacement.Length <= 0)
				{
					continue;
				}
				// The search pattern ends in '(', so the open parenthesis sits right after the
				// qualified name.
				int openIndex = position + qualifiedName.Length;
				int closeIndex = BracketHelper.FindMatchingClose(code, openIndex, BracketType.Round);
				if (closeIndex <= -1)
				{
					continue;
				}
				string argument = BracketHelper.GetBracketContents(code, openIndex, closeIndex).Trim();
				if (IdentifierHelper.IsValidIdentifier(argument))
				{
					// The close parenthesis is removed first. It lies to the right of position, so
					// removing it does not shift the name's index used by the next step.
					code = code.Remove(closeIndex, 1);
					StringFunctions.ReplaceAt(ref code, position, qualifiedName.Length + 1, replacement);
				}
				else if (NumberUtilities.IsIntegerLiteral(argument))
				{
					code = code.Remove(closeIndex, 1);
					// An integer literal needs no cast, so System.Convert.X(5) becomes just 5.
					code = code.Remove(position, qualifiedName.Length + 1);
				}
				else
				{
					// For a complex argument, only "System.Convert.X(" is swapped for the cast
					// followed by '(', which keeps the argument grouped.
					StringFunctions.ReplaceAt(ref code, position, qualifiedName.Length + 1, replacement + "(");
				}
			}
		}
	}

	/// <summary>
	/// Runs after ConvertCastFunctions. The first pass resolves the temporary ToString marker; the
	/// second rewrites some string-conversion calls over char arrays as string constructors.
	/// </summary>
	internal static void FinishStringConversions(ref string code)
	{
		// Both patterns searched below contain '(' and '.', so a line without either cannot match.
		if (code.IndexOf('(') == -1 || code.IndexOf('.') == -1)
		{
			return;
		}
		int position = -1;
		while ((position = StringFunctions.IndexOfUnqualifiedWord(code, "Convert.ToStringTemp(", position + 1, false, true, false)) > -1)
		{
			int openIndex = code.IndexOf('(', position);
			int closeIndex = BracketHelper.FindMatchingClose(code, openIndex, BracketType.Round);
			if (closeIndex <= -1)
			{
				continue;
			}
			string argument = BracketHelper.GetBracketContents(code, openIndex, closeIndex).Trim();
			if (CommonConverter.IsEnumExpression(argument))
			{
				// An enum argument is cast to int before ToString, so the text holds its numeric
				// value.
				StringFunctions.ReplaceAt(ref code, position, 1 + closeIndex - position, "((int)" + argument + ").ToString()");
			}
			else
			{
				// Otherwise only the marker name changes to System.Convert.ToString, and the
				// argument list is kept.
				StringFunctions.ReplaceAt(ref code, position, ConvertToStringTempText.Length, "System.Convert.ToString");
			}
		}
		foreach (string functionName in _convertToStringMethods)
		{
			int start = -1;
			while ((start = StringFunctions.IndexOfUnqualifiedWord(code, functionName + "(", start + 1, false, true, false)) > -1)
			{
				int argumentOpen = code.IndexOf('(', start);
				int argumentClose = BracketHelper.FindMatchingClose(code, argumentOpen, BracketType.Round);
				if (argumentClose <= -1)
				{
					continue;
				}
				string argumentText = BracketHelper.GetBracketContents(code, argumentOpen, argumentClose).Trim();
				// Only a Char-typed expression with a non-empty index suffix qualifies. Any other
				// argument keeps its call.
				if (!TypeInference.TryGetExpressionType(argumentText, true, out var expressionType, out var rankSuffix, out var indexSuffix) || TypeInference.GetDataType(expressionType) != PrimitiveType.Char || indexSuffix.Length <= 0)
				{
					continue;
				}
				// Only the function name is replaced, so the parenthesised argument is passed to
				// the constructor, e.g. "new string(chars)".
				if (App.TargetLanguage == CodeLanguage.CSharpCode)
				{
					StringFunctions.ReplaceAt(ref code, start, functionName.Length, "new string");
				}
				else
				{
					StringFunctions.ReplaceAt(ref code, start, functionName.Length, "new String");
				}
			}
		}
	}

	/// <summary>
	/// Converts CType(expression, Type) calls with exactly two top-level arguments. A null literal
	/// becomes the type's default value. A type with a Convert method keeps its call form. Anything
	/// else goes to _m13, using the target type, or dynamic when an Object cast is followed by a
	/// non-Object member.
	/// </summary>
	internal static void ConvertCType(ref string code)
	{
		if (code.IndexOf('(') == -1)
		{
			return;
		}
		int position = -1;
		while ((position = StringFunctions.IndexOfUnqualifiedWord(code, "CType(", position + 1)) > -1)
		{
			int nameEnd = position + "CType".Length;
			// Because the pattern ends in '(', nameEnd is the index of the open parenthesis.
			int closeIndex = BracketHelper.FindMatchingClose(code, nameEnd, BracketType.Round);
			string arguments = BracketHelper.GetBracketContents(code, nameEnd, closeIndex);
			if (arguments.Trim().Length == 0)
			{
				continue;
			}
			string[] parts = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
			if (parts.Length != 2)
			{
				continue;
			}
			string expression = parts[0].Trim();
			string targetType = parts[1].Trim();
			IndexPairs typeInfo = new IndexPairs(targetType, "");
			// A secondary range that IndexPairs finds in the target type only adds a status note;
			// conversion still continues.
			if (typeInfo.SecondaryEnd > -1 || typeInfo.SecondaryStart > -1)
			{
				StatusList.AddAStatusMessage(ConversionNote.CTypeTargetIsGenericTypeParameter);
			}
			if (expression == Keywords.NullLiteral)
			{
				// Splits a generic target so that "List(Of Integer)" gives typeName "List" and
				// typeArguments "(Of Integer)" for GetDefaultValue.
				int ofIndex = StringFunctions.IndexOfInCode(targetType, "(Of ", 0, false, true, false);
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
				StringFunctions.ReplaceAt(ref code, position, 1 + closeIndex - position, DeclarationHelpers.GetDefaultValue(typeName, typeArguments, false));
				continue;
			}
			string vbType = targetType;
			string conversionFunction = LineConversion.GetConvertMethod(vbType);
			if (conversionFunction.Length > 0)
			{
				// The argument list is rewritten before the name. That edit lies to the right of
				// position, so the name's index stays valid: CType(x, T) becomes ConvertMethod(x).
				StringFunctions.ReplaceAt(ref code, nameEnd + 1, closeIndex - nameEnd - 1, expression);
				StringFunctions.ReplaceAt(ref code, position, "CType".Length, conversionFunction);
			}
			else
			{
				// When an Object cast is followed by '.', a member that is not one of Object's
				// method names makes the target dynamic, so the member access still compiles. The
				// length check guarantees at least one character after the dot.
				if (closeIndex + 2 < code.Length && code[closeIndex + 1] == '.' && TypeInference.GetDataType(targetType) == PrimitiveType.Object)
				{
					string memberName = IdentifierHelper.GetLeadingQualifiedIdentifier(code.Substring(closeIndex + 2));
					if (memberName.Length > 0 && !FrameworkTypeInfo.ObjectMethodNames.Contains(memberName))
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
	/// Sends every two-argument DirectCast call to _m13 with its expression and target type. Calls
	/// with any other argument count stay unchanged.
	/// </summary>
	internal static void ConvertDirectCast(ref string code)
	{
		if (code.IndexOf('(') == -1)
		{
			return;
		}
		int position = -1;
		while ((position = StringFunctions.IndexOfUnqualifiedWord(code, "DirectCast(", position + 1)) > -1)
		{
			int nameEnd = position + "DirectCast".Length;
			int closeIndex = BracketHelper.FindMatchingClose(code, nameEnd, BracketType.Round);
			string arguments = BracketHelper.GetBracketContents(code, nameEnd, closeIndex);
			if (arguments.Trim().Length == 0)
			{
				continue;
			}
			string[] parts = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
			if (parts.Length == 2)
			{
				string expression = parts[0].Trim();
				string targetType = parts[1].Trim();
				_m13(ref code, targetType, expression, position, closeIndex);
			}
		}
	}

	/// <summary>
	/// Handles two forms: CTypeDynamic(Of T)(arg) becomes "(T)arg", and CTypeDynamic(value,
	/// GetType(T)) becomes "(T)value". If the name is not followed by '(', scanning stops for the
	/// rest of the line.
	/// </summary>
	internal static void ConvertCTypeDynamic(ref string code)
	{
		if (code.IndexOf('(') == -1)
		{
			return;
		}
		int position = -1;
		while ((position = StringFunctions.IndexOfUnqualifiedWord(code, "Microsoft.VisualBasic.Conversion.CTypeDynamic", position + 1)) > -1)
		{
			if (StringFunctions.NextNonWhitespaceChar(code, position + "Microsoft.VisualBasic.Conversion.CTypeDynamic".Length) != '(')
			{
				break;
			}
			int openIndex = code.IndexOf('(', position + "Microsoft.VisualBasic.Conversion.CTypeDynamic".Length);
			// "Of " right after the open parenthesis marks a type-argument list, so the value is
			// in a second pair of parentheses.
			if (StringFunctions.StartsWithWord(code.Substring(openIndex + 1).TrimStart(new char[0]), "Of "))
			{
				int typeClose = BracketHelper.FindMatchingClose(code, openIndex, BracketType.Round);
				if (typeClose <= -1 || StringFunctions.NextNonWhitespaceChar(code, typeClose + 1) != '(')
				{
					continue;
				}
				int argumentOpen = code.IndexOf('(', typeClose + 1);
				string argument = BracketHelper.GetBracketContents(code, argumentOpen, BracketType.Round).Trim();
				if (argument.Length <= 0)
				{
					continue;
				}
				// The leading "Of " is cut from the trimmed list, so "(Of Foo)(bar)" yields
				// genericType "Foo" and the result "(Foo)bar".
				string genericType = BracketHelper.GetBracketContents(code, openIndex, BracketType.Round).Trim().Substring("Of ".Length);
				string genericCast = ((!GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(argument)) ? ("(" + genericType + ")" + argument) : ("(" + genericType + ")(" + argument + ")"));
				int argumentClose = BracketHelper.FindMatchingClose(code, argumentOpen, BracketType.Round);
				StringFunctions.ReplaceAt(ref code, position, 1 + argumentClose - position, genericCast);
				continue;
			}
			string arguments = BracketHelper.GetBracketContents(code, openIndex, BracketType.Round).Trim();
			if (arguments.Length <= 0)
			{
				continue;
			}
			string[] parts = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
			if (parts.Length != 2)
			{
				continue;
			}
			string typeExpression = parts[1].Trim();
			// Only a second argument that starts with exactly "GetType(" is converted. Other type
			// expressions are left as they are.
			if (Extensions.StartsWithOrdinal(typeExpression, "GetType("))
			{
				string value = parts[0].Trim();
				int typeOpen = typeExpression.IndexOf('(');
				string typeName = BracketHelper.GetBracketContents(typeExpression, typeOpen, BracketType.Round).Trim();
				string cast = ((!GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(value)) ? ("(" + typeName + ")" + value) : ("(" + typeName + ")(" + value + ")"));
				int closeIndex = BracketHelper.FindMatchingClose(code, openIndex, BracketType.Round);
				StringFunctions.ReplaceAt(ref code, position, 1 + closeIndex - position, cast);
			}
		}
	}

	/// <summary>
	/// For each operator in _equalityOperators, it first puts a space between the operator and an
	/// adjacent null literal. Then it replaces that null literal with "" when the left operand is a
	/// String.
	/// </summary>
	private static void ConvertNothingStringComparisons(ref string code)
	{
		if (code.IndexOf('=') > -1 || code.IndexOf('<') > -1)
		{
			List<string> comparisonOperators = _equalityOperators;
			foreach (string comparisonOperator in comparisonOperators)
			{
				StringFunctions.ReplaceWord(ref code, comparisonOperator + Keywords.NullLiteral, comparisonOperator + " " + Keywords.NullLiteral, true);
				int position = -1;
				while ((position = StringFunctions.IndexOfInCode(code, comparisonOperator + " " + Keywords.NullLiteral, position + 1)) > -1)
				{
					// The left operand is taken as the last expression ending at the operator.
					string operand = GlobalMembers.GetLastExpression(code, position, OperatorPrecedence.None);
					if (operand.Length > 0)
					{
						string operandType = TypeInference.GetExpressionTypeName(operand, true);
						if (operandType.Length > 0 && TypeInference.GetDataType(operandType) == PrimitiveType.String)
						{
							StringFunctions.ReplaceAt(ref code, position + 3, Keywords.NullLiteral.Length, "\"\"");
						}
					}
					else if (Extensions.EndsWith(code.Substring(0, position).TrimEnd(new char[0]), '$'))
					{
						StringFunctions.ReplaceAt(ref code, position + 3, Keywords.NullLiteral.Length, "\"\"");
					}
				}
			}
		}
	}

	/// <summary>
	/// Turns a parenthesised access on name into an indexer access. The open parenthesis is found
	/// right after the name, after a "(Of ...)" type-argument list, or after an explicit
	/// name.memberName. Java targets get a get or set call; other targets get square brackets,
	/// chained indexing, and the member name added or removed.
	/// </summary>
	internal static void ConvertArrayAccess(ref string code, string name, ref int start, ref int end, int maxArguments, int minArguments, string memberName, bool checkKeyword, bool preserveCase, bool adjustName, bool allowMoreArguments, bool appendMember)
	{
		// base followed by '(' is a base call, not an index, and is left alone.
		if (name == "base" && end < code.Length && StringFunctions.NextNonWhitespaceChar(code, end) == '(')
		{
			return;
		}
		if (checkKeyword && StringFunctions.EqualsIgnoreCase(name, Keywords.Default) && Extensions.StartsWithOrdinal(code.Substring(start), Keywords.Default))
		{
			return;
		}
		// Text preceded by the New keyword is a constructor call.
		if (Extensions.EndsWithOrdinal(code.Substring(0, start).TrimEnd(new char[0]), Keywords.NewKeyword))
		{
			return;
		}
		int memberIndex = -1;
		int openIndex = -1;
		if (StringFunctions.IndexOfInCode(code, name + "." + memberName, start, false, false, false) == start)
		{
			// With an explicit "name.memberName", memberIndex is the index of the dot.
			memberIndex = start + name.Length;
			if (memberIndex > 0)
			{
				int afterMember = end + 1 + memberName.Length;
				if (StringFunctions.StartsWithWord(code.Substring(afterMember).TrimStart(new char[0]), "(Of "))
				{
					int typeArgumentsOpen = code.IndexOf('(', afterMember);
					int typeArgumentsClose = BracketHelper.FindMatchingClose(code, typeArgumentsOpen, BracketType.Round);
					if (typeArgumentsClose > -1 && StringFunctions.NextNonWhitespaceChar(code, typeArgumentsClose + 1) == '(')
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
		else if (StringFunctions.StartsWithWord(code.Substring(end).TrimStart(new char[0]), "(Of "))
		{
			int typeArgumentsOpen = code.IndexOf('(', end);
			int typeArgumentsClose = BracketHelper.FindMatchingClose(code, typeArgumentsOpen, BracketType.Round);
			if (typeArgumentsClose > -1 && StringFunctions.NextNonWhitespaceChar(code, typeArgumentsClose + 1) == '(')
			{
				openIndex = code.IndexOf('(', typeArgumentsClose + 1);
			}
		}
		else if (StringFunctions.NextNonWhitespaceChar(code, start + name.Length) == '(')
		{
			openIndex = code.IndexOf('(', start + name.Length);
		}
		if (openIndex == -1)
		{
			return;
		}
		if (start > 0)
		{
			string precedingText = code.Substring(0, start);
			if (StringFunctions.EndsWithWord(precedingText, "redim ") || StringFunctions.EndsWithWord(precedingText, "preserve "))
			{
				return;
			}
		}
		string arguments = BracketHelper.GetBracketContents(code, openIndex, BracketType.Round).Trim();
		// Empty arguments, or arguments starting with "Of ", form a type-argument list rather than
		// an index.
		if (arguments.Trim().Length <= 0 || StringFunctions.StartsWithWord(arguments, Keywords.Of + " "))
		{
			return;
		}
		// Only top-level commas count, so "i, j(k, l)" is two arguments.
		int argumentCount = StringFunctions.SplitOutsideBrackets(arguments, ',', false).Length;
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
			int closeIndex = BracketHelper.FindMatchingClose(code, openIndex, BracketType.Round);
			if (closeIndex > -1)
			{
				int afterClose = closeIndex + 1;
				int originalStart = start;
				// TryConvertComparisonOperand may rewrite the text before the name. If start
				// moves, e.g. from 10 to 14, every saved index shifts by the same 4.
				TryConvertComparisonOperand(ref code, name, ref start, ref afterClose);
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
		if (App.TargetLanguage == CodeLanguage.JavaCode)
		{
			// Java has no indexer, so a missing ".memberName" is inserted before '('. memberIndex
			// then points at the new dot and openIndex moves past the member name.
			if (memberIndex == -1)
			{
				code = code.Insert(openIndex, "." + memberName);
				memberIndex = openIndex;
				openIndex = memberIndex + 1 + memberName.Length;
			}
			// An indexer used as an assignment target becomes a setter call named Set plus
			// memberName. Any other use gets Get inserted in front of the member name.
			if (cGeneral2.TryGetIndexerAssignment(code, memberName, memberIndex + 1, out var target, out var remainder))
			{
				DorbevoObjectConversionAssistant.ConvertToSetterCall(ref code, memberName, memberIndex + 1, remainder, target, Keywords.Set + memberName);
			}
			else
			{
				code = code.Insert(memberIndex + 1, Keywords.Get);
				StringFunctions.ReplaceWord(ref code, Keywords.Get + memberName, Keywords.Get + memberName, true);
			}
		}
		else
		{
			// Turns only the first parenthesis pair into square brackets.
			LineConversion.ConvertParenthesesToBrackets(ref code, openIndex, 1);
			int bracketClose = BracketHelper.FindMatchingClose(code, openIndex, BracketType.Square);
			// Chained groups such as a(1)(2) also become brackets while the expression so far has
			// an index suffix, or its type is indexable. A suffix converts one pair plus one for
			// each ")(" in it.
			while (bracketClose + 1 < code.Length && StringFunctions.NextNonWhitespaceChar(code, bracketClose + 1) == '(')
			{
				int nextOpen = code.IndexOf('(', bracketClose + 1);
				string accessed = code.Substring(start, 1 + bracketClose - start);
				if (!TypeInference.TryGetExpressionType(accessed, true, out var elementType, out var rankSuffix, out var indexSuffix))
				{
					break;
				}
				if (indexSuffix.Length > 0)
				{
					int parenthesisCount = 1 + StringFunctions.CountOccurrences(indexSuffix, ")(", false);
					LineConversion.ConvertParenthesesToBrackets(ref code, nextOpen, parenthesisCount);
					bracketClose = BracketHelper.FindMatchingClose(code, nextOpen, BracketType.Square);
				}
				else
				{
					if (!CommonConverter.IsIndexableType(elementType))
					{
						break;
					}
					LineConversion.ConvertParenthesesToBrackets(ref code, nextOpen, 1);
					bracketClose = BracketHelper.FindMatchingClose(code, nextOpen, BracketType.Square);
				}
			}
			// appendMember inserts ".memberName" before '[' when it is missing. Otherwise an
			// explicit member is removed, so "name.member[...]" becomes "name[...]".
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
		// If the text at start matches name only when case is ignored, it is rewritten in name's
		// exact casing.
		if (!preserveCase && start < code.Length && !Extensions.StartsWithOrdinal(code.Substring(start), name) && StringFunctions.StartsWithWord(code.Substring(start), name))
		{
			StringFunctions.ReplaceAt(ref code, start, name.Length, name);
		}
	}
}
