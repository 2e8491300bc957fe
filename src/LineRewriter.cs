/*
 * Rewrites single lines of converted source text in place: each method takes the statement by ref
 * and edits it with string searches, most of which skip text inside strings and comments. Integer
 * division is carried as the marker word DorbevoIntDiv. ExpandIntegerDivision wraps any operand
 * that is not integral in System.Convert.ToInt32 and leaves the marker in place.
 * ExpandConvertToStringTemp later turns the marker back into "/". Because the marker is a word,
 * DeclareFloatsAndDoubles, which adds floating-point casts to "/" between integral operands, does
 * not touch it. Most other methods each handle one Visual Basic construct: array resizing,
 * AddressOf, GoTo, Await, Finalize calls, MDI member casing and char comparisons.
 */
using System;
using System.Collections.Generic;
using LorriVik;

internal static partial class LineRewriter
{
	/// <summary>
	/// Marker that stands for integer division between ExpandIntegerDivision and
	/// ExpandConvertToStringTemp; since it contains no '/', the '/' scan in DeclareFloatsAndDoubles
	/// skips it.
	/// </summary>
	internal const string DorbevoIntegerDivision = "DorbevoIntDiv";
	private const string ConvertToStringTempText = "Convert.ToStringTemp";
	/// <summary>
	/// Restores the marker to "/". The second replacement joins a compound assignment that the
	/// first one splits: "x DorbevoIntDiv = 2" becomes "x / = 2" and then "x /= 2".
	/// </summary>
	internal static void ExpandConvertToStringTemp(ref string statement)
	{
		StringFunctions.ReplaceWord(ref statement, LineRewriter.DorbevoIntegerDivision, "/", true, false, true);
		StringFunctions.ReplaceWord(ref statement, "/ =", "/=", true, false, true);
	}
	/// <summary>
	/// Fully qualified call name that _g1601 looks for after extensionIndex.
	/// </summary>
	private static string ConvertToCharText
	{
		get
		{
			return "System.Convert.ToChar";
		}
	}
	/// <summary>
	/// Acts only when System.Convert.ToChar occurs at or after extensionIndex and the text before
	/// indexOfConvertToChar ends with ReadCharArrayText followed by the char type name. On return,
	/// indexOfConvertToChar still points at the same text, and extensionIndex points just past
	/// searchString, so the caller's search resumes after this match.
	/// </summary>
	internal static void _g1601(ref string statement, string searchString, ref int indexOfConvertToChar, ref int extensionIndex)
	{
		if (Extensions.IndexOfOrdinal(statement, LineRewriter.ConvertToCharText, extensionIndex) > -1 && indexOfConvertToChar > 0 && StringFunctions.EndsWith(statement.Substring(0, indexOfConvertToChar).TrimEnd(), Keywords.ReadCharArrayText + " " + TypeInference.GetTypeName(PrimitiveType.Char)))
		{
			int indexOfInsert = Extensions.LastIndexOfOrdinal(statement, Keywords.ReadCharArrayText, indexOfConvertToChar);
			// If the keyword opens the statement, it is deleted together with its following space.
			// The index is then shifted left by that many characters.
			if (indexOfInsert == 0 || statement.Substring(0, indexOfInsert).Trim().Length == 0)
			{
				statement = statement.Remove(indexOfInsert, Keywords.ReadCharArrayText.Length + 1);
				indexOfConvertToChar = indexOfConvertToChar - (Keywords.ReadCharArrayText.Length + 1);
				extensionIndex = indexOfConvertToChar + searchString.Length;
			}
			else
			{
				// Otherwise the keyword is swapped for CharArrayText; the +1 shift keeps the index
				// correct only when CharArrayText is one character longer than ReadCharArrayText.
				StringFunctions.ReplaceAt(ref statement, indexOfInsert, Keywords.ReadCharArrayText.Length, Keywords.CharArrayText);
				indexOfConvertToChar = indexOfConvertToChar + 1;
				extensionIndex = indexOfConvertToChar + searchString.Length;
			}
		}
	}
	/// <summary>
	/// Handles statements that start with GetText. It returns true once a ')' exists and, after the
	/// bounds are pulled out, the statement still ends with searchString. Otherwise it returns
	/// false; where bounds were already extracted, the original text is restored first.
	/// </summary>
	internal static bool _g1602(ref string statement, string searchString, int searchStringIndex, string objectBrackets, string blanksReplacement)
	{
		if (StringFunctions.StartsWith(statement.TrimStart(), Keywords.GetText))
		{
			bool replaceApplyIndex = false;
			string applyArguments = "";
			int closingBracketIndex = statement.LastIndexOf(')');
			if (closingBracketIndex > -1)
			{
				string originalStatement = statement;
				string statementGetRemoved;
				int lastPeriodIndex = statement.LastIndexOf('.');
				int openingBracketIndex;
				if (lastPeriodIndex > searchStringIndex)
					openingBracketIndex = statement.IndexOf('(', lastPeriodIndex);
				else
					openingBracketIndex = statement.IndexOf('(', searchStringIndex);
				// This is the '(' that matches the statement's last ')'. For "Get arr(i)(10)" with
				// searchString "arr", the earlier "(i)" is cut out as applyArguments and the
				// statement becomes "Get arr(10)".
				int closingBlanksBracketIndex = BracketHelper.FindMatchingOpen(statement, closingBracketIndex, BracketType.Round);
				if (openingBracketIndex > -1 && openingBracketIndex < closingBlanksBracketIndex)
				{
					replaceApplyIndex = true;
					applyArguments = statement.Substring(openingBracketIndex, closingBlanksBracketIndex - openingBracketIndex);
					statement = statement.Substring(0, openingBracketIndex) + statement.Substring(closingBlanksBracketIndex);
				}
				// Moves the bounds text into statementGetRemoved. The ends-with test below
				// confirms that only bounds followed the array name.
				LineConversion.ExtractArrayBounds(ref statement, out statementGetRemoved, searchString);
				if (!StringFunctions.EndsWith(statement.TrimEnd(), searchString, true, false))
				{
					statement = originalStatement;
					return false;
				}
				// Apply form: the array is resized keeping its contents. secondParameter is
				// everything after the ApplyText word and one space, plus any cut-out arguments.
				if (StringFunctions.StartsWith(statement.TrimStart(), Keywords.ApplyText))
				{
					int getIndex = StringFunctions.IndexOfUnqualifiedWord(statement, Keywords.ApplyText + " ", 0);
					int applyIndex = getIndex + 1 + Keywords.ApplyText.Length;
					string secondParameter = statement.Substring(applyIndex);
					if (replaceApplyIndex)
						secondParameter = secondParameter + applyArguments;
					string startOfStatement = StringFunctions.GetLeadingWhitespace(statement);
					string statementGetRemovedBrackets = LineConversion.GetRankSpecifier(statementGetRemoved);
					//The commas in between the brackets are there because of Visual Basic multi-dimensional arrays declared in syntax, like this:  Dim myMultiDimensionalArray(,,) As String.
					if (statementGetRemovedBrackets.IndexOf(',') == -1 && !replaceApplyIndex && !ProjectFileUtilities.IsLegacyProject)
					{
						// Single-rank, non-legacy case with no extra arguments. The outer
						// characters of the bounds are stripped, so "[n + 1]" gives
						// "System.Array.Resize(ref arr, n + 1)".
						statement = startOfStatement + "System.Array.Resize(" + Keywords.RefText + " " + secondParameter + ", " + statementGetRemoved.Substring(1, statementGetRemoved.Length - 2) + ")";
					}
					else
					{
						// Otherwise a temporary array of the new size is declared. The old
						// contents are copied into it when the old array is not null, and it is
						// then assigned back to the original name.
						string tempArrayName = SharedHelpers.NextTempVarName;
						StatusList.AddAStatusMessage(ConversionNote.BlockReproducesReDimPreserve);
						statement = startOfStatement + objectBrackets + blanksReplacement + statementGetRemovedBrackets + " " + tempArrayName + " = new " + objectBrackets + blanksReplacement + statementGetRemoved + ";";
						statement = statement + StringFunctions.NewLine + startOfStatement + "if (" + secondParameter + " != null)";
						// One more than the commas in the rank specifier: "[]" gives 1 and "[,]"
						// gives 2.
						int dimensionCount = StringFunctions.CountOccurrences(statementGetRemovedBrackets, ',', false) + 1;
						if (dimensionCount == 1)
						{
							// Copying only the shorter of the two lengths keeps Array.Copy within
							// both arrays when the new size is smaller.
							statement = statement + StringFunctions.NewLine + startOfStatement + SharedHelpers.Indent + "System.Array.Copy(" + secondParameter + ", " + tempArrayName + ", System.Math.Min(" + secondParameter + ".Length, " + tempArrayName + ".Length));";
						}
						else
						{
							// Builds one nested loop per dimension with counters Dimension0,
							// Dimension1 and so on. The outer loops run over the old array's full
							// extent. Only the innermost loop is bounded by CopyLength, the
							// smaller extent of the last dimension. For two dimensions the result
							// is temp[Dimension0, Dimension1] = old[Dimension0, Dimension1] inside
							// both loops.
							statement = statement + StringFunctions.NewLine + startOfStatement + "{";
							string brackets = "[";
							string appendText = startOfStatement;
							// appendText gains one indent per nesting level; the innermost
							// assignment gets one extra level.
							for (int dimensionIndex = 0; dimensionIndex < dimensionCount; dimensionIndex++)
							{
								appendText = appendText + SharedHelpers.Indent;
								if (dimensionIndex == 0)
									brackets = brackets + "Dimension" + dimensionIndex.ToString();
								else
									brackets = brackets + ", Dimension" + dimensionIndex.ToString();
								if (dimensionIndex == dimensionCount - 1)
								{
									statement = statement + StringFunctions.NewLine + appendText + "int CopyLength = System.Math.Min(" + secondParameter + ".GetLength(" + dimensionIndex.ToString() + "), " + tempArrayName + ".GetLength(" + dimensionIndex.ToString() + "));";
									statement = statement + StringFunctions.NewLine + appendText + "for (int Dimension" + dimensionIndex.ToString() + " = 0; Dimension" + dimensionIndex.ToString() + " < CopyLength; Dimension" + dimensionIndex.ToString() + "++)";
									statement = statement + StringFunctions.NewLine + appendText + "{";
									brackets = brackets + "]";
									appendText = appendText + SharedHelpers.Indent;
									statement = statement + StringFunctions.NewLine + appendText + tempArrayName + brackets + " = " + secondParameter + brackets + ";";
								}
								else
								{
									statement = statement + StringFunctions.NewLine + appendText + "for (int Dimension" + dimensionIndex.ToString() + " = 0; Dimension" + dimensionIndex.ToString() + " < " + secondParameter + ".GetLength(" + dimensionIndex.ToString() + "); Dimension" + dimensionIndex.ToString() + "++)";
									statement = statement + StringFunctions.NewLine + appendText + "{";
								}
							}
							// Emits one closing brace per loop, removing one indent each time and
							// never going below an empty prefix.
							for (int dimensionIndex = dimensionCount - 1; dimensionIndex >= 0; dimensionIndex--)
							{
								if (appendText.Length - SharedHelpers.Indent.Length > 0)
									appendText = appendText.Substring(0, appendText.Length - SharedHelpers.Indent.Length);
								else
									appendText = "";
								statement = statement + StringFunctions.NewLine + appendText + "}";
							}
							// Closes the brace opened after the null check.
							statement = statement + StringFunctions.NewLine + startOfStatement + "}";
						}
						// The assignment back to the original name has no semicolon added here,
						// unlike the declaration built above.
						statement = statement + StringFunctions.NewLine + startOfStatement + secondParameter + " = " + tempArrayName;
					}
				}
				else
				{
					// Declaration form: the GetText word is dropped and "name" becomes "name =
					// <AsText> <objectBrackets><blanksReplacement>". Any cut-out arguments stay
					// after the name, and the extracted bounds are appended at the end.
					StringFunctions.ReplaceWord(ref statement, Keywords.GetText + " ", "", false);
					if (replaceApplyIndex)
						StringFunctions.ReplaceWord(ref statement, searchString, searchString + applyArguments + " = " + Keywords.AsText + " " + objectBrackets + blanksReplacement, false);
					else
						StringFunctions.ReplaceWord(ref statement, searchString, searchString + " = " + Keywords.AsText + " " + objectBrackets + blanksReplacement, false);
					statement = statement + statementGetRemoved;
				}
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Wraps a negative integer literal that calls ToString in parentheses: "x = -5.ToString()"
	/// becomes "x = (-5).ToString()".
	/// </summary>
	internal static void _g1603(ref string statement)
	{
		// Without a '-' there is nothing to wrap, so the scan is skipped.
		if (statement.IndexOf('-') > -1)
		{
			int toStringIndex = -1;
			while ((toStringIndex = StringFunctions.IndexOfInCode(statement, ".ToString()", toStringIndex + 1, false, true, false)) > -1)
			{
				bool addedBrackets = false;
				// Walks left over digits from the '.'. A '-' counts only after at least one digit
				// has been seen; any other character ends the walk unchanged.
				for (int i = toStringIndex - 1; i > 0; i--)
				{
					if (addedBrackets && statement[i] == '-')
					{
						statement = statement.Insert(toStringIndex, ")");
						statement = statement.Insert(i, "(");
						// Two characters were inserted before this match, so the index moves by 2
						// and the next search starts after this ".ToString()".
						toStringIndex = toStringIndex + 2;
						break;
					}
					else if (!Char.IsDigit(statement[i]))
						break;
					else
						addedBrackets = true;
				}
			}
		}
	}

	/// <summary>
	/// Applies only to Visual Basic input. It lowercases each unqualified Await outside strings and
	/// comments; the replacement has the same length, so the search positions stay valid.
	/// </summary>
	internal static void ExpandConvertAsync(ref string statement, DeclarationType language)
	{
		if (language != DeclarationType.VB)
			return;
		int searchIndex = -1;
		while ((searchIndex = StringFunctions.IndexOfUnqualifiedWord(statement, "Await", searchIndex + 1)) > -1)
		{
			if (cGeneral2.IsOutsideOfStringOrComment(statement, searchIndex))
				StringFunctions.ReplaceAt(ref statement, searchIndex, "Await".Length, "await");
		}
	}
	/// <summary>
	/// For each marker that is not followed by '=', the operands on either side are found. Operands
	/// that are floating-point, decimal or of unknown type are wrapped in System.Convert.ToInt32.
	/// For example, "a DorbevoIntDiv (d)" with d a double becomes "a DorbevoIntDiv
	/// System.Convert.ToInt32(d)".
	/// </summary>
	internal static void ExpandIntegerDivision(ref string statement)
	{
		int indexOfTatIntegerDiv = -1;
		while ((indexOfTatIntegerDiv = StringFunctions.IndexOfInCode(statement, LineRewriter.DorbevoIntegerDivision, indexOfTatIntegerDiv + 1, false, true, false)) > -1)
		{
			// A marker at the very end of the statement, or followed by '=', is left as written.
			if (indexOfTatIntegerDiv + LineRewriter.DorbevoIntegerDivision.Length >= statement.Length || StringFunctions.NextNonWhitespaceChar(statement, indexOfTatIntegerDiv + LineRewriter.DorbevoIntegerDivision.Length) != '=')
			{
				string leftOperand = GlobalMembers.GetLastExpression(statement, indexOfTatIntegerDiv, OperatorPrecedence.None).Trim();
				if (leftOperand.Length > 0)
				{
					string rightOperand = GlobalMembers.GetNextExpression(statement, indexOfTatIntegerDiv + LineRewriter.DorbevoIntegerDivision.Length, OperatorPrecedence.None).Trim();
					if (rightOperand.Length > 0)
					{
						string leftType;
						string leftTypePart2;
						string leftTypePart3;
						bool leftIsConvertible = TypeInference.TryGetExpressionType(leftOperand, true, out leftType, out leftTypePart2, out leftTypePart3);
						PrimitiveType originalLeftType;
						if (leftType.Length > 0)
							originalLeftType = TypeInference.GetDataType(leftType);
						else
							originalLeftType = PrimitiveType.None;
						string rightType;
						string rightTypePart2;
						string rightTypePart3;
						bool rightIsConvertible = TypeInference.TryGetExpressionType(rightOperand, true, out rightType, out rightTypePart2, out rightTypePart3);
						PrimitiveType originalRightType;
						if (rightType.Length > 0)
							originalRightType = TypeInference.GetDataType(rightType);
						else
							originalRightType = PrimitiveType.None;
						// An operand whose type cannot be inferred counts as non-integral, so it
						// is converted as well.
						bool leftIsDecimalOrFloatingPoint = !leftIsConvertible || originalLeftType == PrimitiveType.Double || originalLeftType == PrimitiveType.Float || originalLeftType == PrimitiveType.Decimal;
						bool rightIsDecimalOrFloatingPoint = !rightIsConvertible || originalRightType == PrimitiveType.Double || originalRightType == PrimitiveType.Float || originalRightType == PrimitiveType.Decimal;
						if (leftIsDecimalOrFloatingPoint || rightIsDecimalOrFloatingPoint)
						{
							// The span replaced runs from the last copy of the left operand before
							// the marker to the end of the first copy of the right operand after
							// it.
							int start = Extensions.LastIndexOfOrdinal(statement, leftOperand, indexOfTatIntegerDiv - 1);
							int stop = Extensions.IndexOfOrdinal(statement, rightOperand, indexOfTatIntegerDiv + LineRewriter.DorbevoIntegerDivision.Length);
							int end = stop + rightOperand.Length;
							string leftReplacement = leftIsDecimalOrFloatingPoint ? "System.Convert.ToInt32(" + GlobalMembers.StripOuterParentheses(leftOperand) + ")" : leftOperand;
							string replacement = leftReplacement + " " + LineRewriter.DorbevoIntegerDivision + " " + (rightIsDecimalOrFloatingPoint ? "System.Convert.ToInt32(" + GlobalMembers.StripOuterParentheses(rightOperand) + ")" : rightOperand);

							StringFunctions.ReplaceAt(ref statement, start, end - start, replacement);
							// The replacement may move this marker, so the loop's next search starts
							// just past the marker's new place.
							indexOfTatIntegerDiv = start + leftReplacement.Length + 1;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// For each '/' in code that is not "/=" and not inside a date literal, forces floating-point
	/// division when both operands are integral. If the assignment target is integral, the division
	/// is left as integer division. "double r = a / 2;" becomes "double r = a / 2.0;", and "float f
	/// = a / b;" becomes "float f = a / (float)b;".
	/// </summary>
	internal static void DeclareFloatsAndDoubles(ref string statement, bool visualStudioOnly)
	{
		int indexOfForwardSlash = -1;
		while ((indexOfForwardSlash = StringFunctions.IndexOfInCode(statement, '/', indexOfForwardSlash + 1, false)) > -1)
		{
			if (indexOfForwardSlash + 1 >= statement.Length || statement[indexOfForwardSlash + 1] != '=')
			{
				if (!cGeneral2.PositionIsInsideDateLiteral(statement, indexOfForwardSlash))
				{
					string leftOperand = GlobalMembers.GetLastExpression(statement, indexOfForwardSlash, OperatorPrecedence.None).Trim();
					if (leftOperand.Length > 0 && TypeInference.IsIntegralExpression(leftOperand))
					{
						string rightOperand = GlobalMembers.GetNextExpression(statement, indexOfForwardSlash, OperatorPrecedence.None).Trim();
						if (TypeInference.IsIntegralExpression(rightOperand))
						{
							int indexOfLeftMost = Extensions.LastIndexOfOrdinal(statement, leftOperand, indexOfForwardSlash);
							char beforeOperand = StringFunctions.PreviousNonWhitespaceChar(statement, indexOfLeftMost - 1);
							int beforeIndexOfMinus;
							// A unary minus before the left operand is skipped so that the
							// character before it decides whether this is an assignment.
							if (beforeOperand == '-')
							{
								beforeIndexOfMinus = statement.LastIndexOf('-', indexOfLeftMost - 1);
								beforeOperand = StringFunctions.PreviousNonWhitespaceChar(statement, beforeIndexOfMinus - 1);
							}
							PrimitiveType leftType = PrimitiveType.None;
							// With visualStudioOnly set, only the trailing identifier before '='
							// is used to infer the target type; otherwise the whole trimmed text
							// before it is used.
							if (beforeOperand == '=')
							{
								int beforeIndexOfEquals = statement.LastIndexOf('=', indexOfLeftMost);
								if (visualStudioOnly)
								{
									string statementVisualStudio = IdentifierHelper.GetTrailingIdentifier(statement.Substring(0, beforeIndexOfEquals));
									leftType = TypeInference.GetExpressionDataType(statementVisualStudio);
								}
								else
									leftType = TypeInference.GetExpressionDataType(statement.Substring(0, beforeIndexOfEquals).Trim());
								if (TypeInference.IsIntegralType(leftType))
									continue;
							}
							// Decimal literals without a '.' get a suffix: "F" for a float target,
							// ".0" otherwise. Hex literals and literals that already contain '.'
							// fall through to the cast branches.
							if (NumberUtilities.IsNumber(rightOperand) && !NumberUtilities.IsCHexLiteral(rightOperand))
							{
								if (rightOperand.IndexOf('.') == -1)
								{
									int indexOfNumberText = Extensions.IndexOfOrdinal(statement, rightOperand, indexOfForwardSlash);
									if (leftType == PrimitiveType.Float)
										statement = statement.Insert(indexOfNumberText + rightOperand.Length, "F");
									else
										statement = statement.Insert(indexOfNumberText + rightOperand.Length, ".0");
								}
							}
							else if (leftType == PrimitiveType.Float)
							{
								// The cast is inserted right after '/', which gives "/ (float) b".
								// The replacement then removes the space after the cast.
								statement = statement.Insert(indexOfForwardSlash + 1, " (float)");
								StringFunctions.ReplaceWord(ref statement, " (float) ", " (float)", true, false, true);
							}
							else
							{
								statement = statement.Insert(indexOfForwardSlash + 1, " (double)");
								StringFunctions.ReplaceWord(ref statement, " (double) ", " (double)", true, false, true);
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Lowercases the GoTo keyword wherever it appears as an unqualified word.
	/// </summary>
	internal static void ExpandConvertGoTo(ref string statement)
	{
		StringFunctions.ReplaceUnqualifiedWord(ref statement, "GoTo", "goto", false, false, true);
	}
	/// <summary>
	/// Corrects the casing of MDI member names; the check for "MDI" avoids four searches on most
	/// lines. FromARGB is corrected whatever the check finds.
	/// </summary>
	internal static void ReplaceMDI(ref string statement)
	{
		if (Extensions.IndexOfOrdinal(statement, "MDI") > -1)
		{
			StringFunctions.ReplaceWord(ref statement, "MDIParent", "MdiParent", true);
			StringFunctions.ReplaceWord(ref statement, "ActiveMDIChild", "ActiveMdiChild", true);
			StringFunctions.ReplaceWord(ref statement, "MDIList", "MdiList", true);
			StringFunctions.ReplaceWord(ref statement, "IsMDIContainer", "IsMdiContainer", true);
		}
		StringFunctions.ReplaceWord(ref statement, "FromARGB", "FromArgb", true);
	}
	/// <summary>
	/// When the line creates a MenuItem, each AddressOf target is wrapped as "&lt;AsText&gt;
	/// System.EventHandler(target)". Otherwise the AddressOf word and its following space are
	/// simply removed.
	/// </summary>
	internal static void ExpandConvertAddressOf(ref string statement)
	{
		if (StringFunctions.IndexOfInCode(statement, Keywords.AddressOfText, 0) > -1)
		{
			if (StringFunctions.IndexOfInCode(statement, Keywords.AsText + " MenuItem(", 0) > -1 || StringFunctions.IndexOfInCode(statement, Keywords.AsText + " System.Windows.Forms.MenuItem(", 0) > -1)
			{
				int startIndex = -1;
				while (statement.Length > startIndex + 1 && (startIndex = StringFunctions.IndexOfUnqualifiedWord(statement, Keywords.AddressOfText, startIndex + 1)) > -1)
				{
					// The replaced span covers the keyword, one space and the converted remainder.
					// Its length therefore depends on what the helper returns for the text after
					// the keyword.
					string eventHandler = IdentifierHelper.ReplaceVisualBasicToCSharpEquivalents(statement.Substring(startIndex + Keywords.AddressOfText.Length));
					StringFunctions.ReplaceAt(ref statement, startIndex, Keywords.AddressOfText.Length + 1 + eventHandler.Length, Keywords.AsText + " System.EventHandler(" + eventHandler + ")");
				}
			}
			else
				StringFunctions.ReplaceWord(ref statement, Keywords.AddressOfText + " ", "", true);
		}
	}
	/// <summary>
	/// Adds the char suffix to a one-character string compared with an indexed ToCharArray result:
	/// s.ToCharArray()[0]=="a" becomes s.ToCharArray()[0]=="a"c. The "==" must directly precede the
	/// quote, and at least one character must follow the closing quote.
	/// </summary>
	internal static void ExpandConvertCharForTrimSearchString(ref string statement)
	{
		if (statement.IndexOf('(') == -1 || statement.IndexOf('.') == -1)
			return;
		int toCharArrayIndex = -1;
		while ((toCharArrayIndex = StringFunctions.IndexOfInCode(statement, ".ToCharArray(", toCharArrayIndex + 1, true, false, false)) > -1)
		{
			// Despite its name, this index is the ')' that closes ToCharArray's argument list; an
			// index '[' must follow it immediately.
			int openBracketIndex = BracketHelper.FindMatchingClose(statement, toCharArrayIndex + ".ToCharArray".Length, BracketType.Round);
			if (openBracketIndex != -1 && statement.Length > openBracketIndex + 1 && statement[openBracketIndex + 1] == '[')
			{
				int closeBracketIndex = BracketHelper.FindMatchingClose(statement, openBracketIndex + 1, BracketType.Square);
				if (statement.Length > closeBracketIndex + 1 && Extensions.StartsWithOrdinal(Extensions.Trim(statement.Substring(closeBracketIndex + 1)), "==\""))
				{
					int forIndexOfString = Extensions.IndexOfOrdinal(statement, "\"", closeBracketIndex);
					if (statement[forIndexOfString + 2].ToString() == "\"" && forIndexOfString + 3 < statement.Length && statement[forIndexOfString + 3] != 'c')
						statement = statement.Insert(forIndexOfString + 3, "c");
				}
			}
		}
	}
	/// <summary>
	/// A bare Finalize or base.Finalize call, in any letter case and with or without "()", is
	/// turned into a comment that keeps its indentation, and a status note is added.
	/// </summary>
	internal static void ExpandConvertBaseFinalize(ref string statement)
	{
		if (StringFunctions.EqualsIgnoreCase(statement.Trim(), "base.Finalize;") || StringFunctions.EqualsIgnoreCase(statement.Trim(), "Finalize;") || StringFunctions.EqualsIgnoreCase(statement.Trim(), "base.Finalize();") || StringFunctions.EqualsIgnoreCase(statement.Trim(), "Finalize();"))
		{
			StatusList.AddAStatusMessage(ConversionNote.BaseClassFinalize);
			statement = StringFunctions.GetLeadingWhitespace(statement) + "//" + statement.Trim();
		}
	}
	internal static void RemoveRedundantArgsBrackets(ref string statement)
	{
		if (statement.IndexOf('(') > -1)
		{
			int dotArgsIndex = -1;
			while ((dotArgsIndex = StringFunctions.IndexOfInCode(statement, "(" + Keywords.ArgsText, dotArgsIndex + 1)) > -1)
			{
				int closingBracketIndex = BracketHelper.FindMatchingClose(statement, dotArgsIndex, BracketType.Round);
				if (closingBracketIndex > -1)
				{
					string statementGetRemoved;
					Copyright_LorriVik_g1625(ref statement, out statementGetRemoved, false, -1, -1);
				}
			}
		}
	}
}
