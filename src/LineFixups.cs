/*
 * Static helpers that each take one converted line by reference and rewrite Visual Basic forms
 * left in it into C#, returning nothing except ConvertReDim, which reports whether it handled the
 * line. They cover Nothing comparisons, ReDim and ReDim Preserve, integer and floating division,
 * Await, GoTo, AddressOf, MDI and ARGB casing, character comparisons after ToCharArray, Finalize
 * calls and "(Of" type arguments. The helpers share no state apart from the marker constant and
 * the status messages some of them add. Integer division is handled in two passes:
 * ConvertIntegerDivision wraps operands around each marker, and RestoreIntegerDivision later turns
 * every marker into "/".
 */
using System;
using System.Collections.Generic;

internal static partial class LineFixups
{
	/// <summary>
	/// Token placed in the line where an integer division stands; ConvertIntegerDivision and
	/// RestoreIntegerDivision both search for it.
	/// </summary>
	internal const string IntDivMarker = "DorbevoIntDiv";
	private const string ConvertToStringTemp = "Convert.ToStringTemp";

	internal static void RestoreIntegerDivision(ref string line)
	{
		StringFunctions.ReplaceWord(ref line, IntDivMarker, "/", true, false, true);
		// The marker may be followed by a spaced "=", as in "x DorbevoIntDiv = y", which becomes
		// "x / = y"; this second pass joins it into "x /= y".
		StringFunctions.ReplaceWord(ref line, "/ =", "/=", true, false, true);
	}
	
	/// <summary>
	/// Looks only at the text from startIndex on, with leading whitespace skipped, and replaces the
	/// first matching "==", "!=" or "=" followed by a single space and Keywords.Nothing with the
	/// same operator and the type's default value from DeclarationHelpers.GetDefaultValue.
	/// </summary>
	internal static void ReplaceNothingComparison(ref string line, int startIndex, TypeDescriptor typeInfo, List<string> importedNamespaces)
	{
		if (startIndex < line.Length)
		{
			string defaultValue = DeclarationHelpers.GetDefaultValue(typeInfo.Qualifier + typeInfo.Name, "", true);

			if (StringFunctions.StartsWith(line.Substring(startIndex).TrimStart(), "== " + Keywords.Nothing))
			{
				// The remaining text starts with the operator, so the first '=' at or after
				// startIndex is that operator, and the span replaced is the operator, its space
				// and the Nothing keyword.
				int operatorIndex = Extensions.IndexOfChar(line, '=', startIndex);
				StringFunctions.ReplaceAt(ref line, operatorIndex, "== ".Length + Keywords.Nothing.Length, "== " + defaultValue);
				return;
			}

			if (Extensions.StartsWithOrdinal(line.Substring(startIndex).TrimStart(), "!= " + Keywords.Nothing))
			{
				int operatorIndex = Extensions.IndexOfChar(line, '!', startIndex);
				StringFunctions.ReplaceAt(ref line, operatorIndex, "!= ".Length + Keywords.Nothing.Length, "!= " + defaultValue);
				return;
			}

			if (StringFunctions.StartsWith(line.Substring(startIndex).TrimStart(), "= " + Keywords.Nothing))
			{
				int operatorIndex = Extensions.IndexOfChar(line, '=', startIndex);
				StringFunctions.ReplaceAt(ref line, operatorIndex, "= ".Length + Keywords.Nothing.Length, "= " + defaultValue);
			}
		}
	}
	
	/// <summary>
	/// Same matching as ReplaceNothingComparison, but Nothing becomes a parameterless constructor
	/// call on the qualified type name.
	/// </summary>
	internal static void ReplaceNothingWithNewInstance(ref string line, int startIndex, TypeDescriptor typeInfo)
	{
		if (startIndex < line.Length)
		{
			if (Extensions.StartsWithOrdinal(line.Substring(startIndex).TrimStart(), "== " + Keywords.Nothing))
			{
				int operatorIndex = Extensions.IndexOfChar(line, '=', startIndex);
				StringFunctions.ReplaceAt(ref line, operatorIndex, "== ".Length + Keywords.Nothing.Length, "== new " + typeInfo.Qualifier + typeInfo.Name + "()");
			}
			else
				if (Extensions.StartsWithOrdinal(line.Substring(startIndex).TrimStart(), "!= " + Keywords.Nothing))
				{
					int operatorIndex = Extensions.IndexOfChar(line, '!', startIndex);
					StringFunctions.ReplaceAt(ref line, operatorIndex, "!= ".Length + Keywords.Nothing.Length, "!= new " + typeInfo.Qualifier + typeInfo.Name + "()");
				}
				else
					if (Extensions.StartsWithOrdinal(line.Substring(startIndex).TrimStart(), "= " + Keywords.Nothing))
					{
						int operatorIndex = Extensions.IndexOfChar(line, '=', startIndex);
						StringFunctions.ReplaceAt(ref line, operatorIndex, "= ".Length + Keywords.Nothing.Length, "= new " + typeInfo.Qualifier + typeInfo.Name + "()");
					}

			// A DateTime target would produce "new DateTime()", which is rewritten to
			// "default(DateTime)" anywhere in the line.
			if (typeInfo.IsDateTime)
				StringFunctions.ReplaceWord(ref line, "new DateTime()", "default(DateTime)", true, false, true);
		}
	}

	/// <summary>
	/// Returns true only when the line starts with ReDim and, once its bounds are taken out, ends
	/// with arrayName as a word. Otherwise the line is put back unchanged and false is returned.
	/// bounds is appended straight after the element type, so it carries its own brackets.
	/// </summary>
	internal static bool ConvertReDim(ref string line, string arrayName, int nameIndex, string qualifier, string elementType)
	{
		if (StringFunctions.StartsWith(line.TrimStart(), Keywords.ReDim))
		{
			bool hasIndexer = false;
			string indexer = "";
			int lastParen = Extensions.LastIndexOfChar(line, ')');
			if (lastParen > -1)
			{
				string originalLine = line;
				string bounds;
				int lastDot = Extensions.LastIndexOfChar(line, '.');
				int indexerStart;
				// The indexer search starts after the last dot when that dot lies past the array
				// name, so member paths such as "obj.arr(i)(n)" are searched from the final
				// member.
				if (lastDot > nameIndex)
					indexerStart = Extensions.IndexOfChar(line, '(', lastDot);
				else
					indexerStart = Extensions.IndexOfChar(line, '(', nameIndex);
				// The last ')' closes the bounds. Any '(' found before their opening bracket
				// starts an indexer, which is cut out here and put back after the name in the
				// output.
				int boundsStart = BracketHelper.FindMatchingOpen(line, lastParen, BracketType.Round);
				if (indexerStart > -1 && indexerStart < boundsStart)
				{
					hasIndexer = true;
					indexer = line.Substring(indexerStart, boundsStart - indexerStart);
					line = line.Substring(0, indexerStart) + line.Substring(boundsStart);
				}
				LineConversion.ExtractArrayBounds(ref line, out bounds, arrayName);

				if (StringFunctions.EndsWithWord(line.TrimEnd(), arrayName, true, false))
				{
					if (StringFunctions.StartsWith(line.TrimStart(), Keywords.Preserve))
					{
						int preserveIndex = Extensions.IndexOfIgnoreCase(line, Keywords.Preserve + " ", 0);
						// The target is everything after "Preserve " (the +1 covers the space),
						// including any qualifier before the array name.
						int targetStart = preserveIndex + 1 + Keywords.Preserve.Length;
						string target = line.Substring(targetStart);
						if (hasIndexer)
							target += indexer;
						string indent = StringFunctions.GetLeadingWhitespace(line);
						string rankSpecifier = LineConversion.GetRankSpecifier(bounds);

						int rank;
						// Arrays with one dimension and no indexer, outside legacy projects, use
						// Array.Resize. Stripping the first and last characters of bounds gives
						// the size, e.g. "[11]" yields "System.Array.Resize(ref arr, 11)".
						if (Extensions.IndexOfChar(rankSpecifier, ',') == -1 && !hasIndexer && !ProjectFileUtilities.IsLegacyProject)
						{
							line = indent + "System.Array" + ".Resize(" + Keywords.Ref + " " + target + ", " + bounds.Substring(1, bounds.Length - 2) + ")";
						}
						else
						{
							string tempName = SharedHelpers.NextTempVarName;

							StatusList.AddAStatusMessage(ConversionNote.BlockReproducesReDimPreserve);
							// Otherwise a temporary array of the new size is declared and the old
							// contents are copied into it when the old array is not null.
							line = indent + qualifier + elementType + rankSpecifier + " " + tempName + " = new " + qualifier + elementType + bounds + ";";

							line += StringFunctions.NewLine + indent + "if (" + target + " != null)";
							// The rank is one more than the number of commas in the rank
							// specifier, e.g. "[,]" gives 2.
							rank = 1 + StringFunctions.CountOccurrences(rankSpecifier, ',', false);
							if (rank == 1)
							{
								// With one dimension there is no brace after the if, so the single
								// Copy statement is its body, limited to the shorter of the two
								// lengths.
								line += StringFunctions.NewLine + indent + SharedHelpers.Indent + "System.Array" + ".Copy(" + target + ", " + tempName + ", " + "System.Math" + ".Min(" + target + ".Length, " + tempName + ".Length));";
							}
							else
							{
								line += StringFunctions.NewLine + indent + "{";
								string indexList = "[";
								string loopIndent = indent;
								// Emits one nested for loop per dimension. Only the innermost loop
								// is clamped by CopyLength, the smaller of the old and new lengths
								// in the last dimension. For rank 2 the body becomes
								// "temp[Dimension0, Dimension1] = arr[Dimension0, Dimension1];".
								for (int dimension = 0; dimension < rank; dimension ++)
								{
									loopIndent += SharedHelpers.Indent;
									if (dimension == 0)
									{
										indexList += "Dimension" + dimension;
									}
									else
									{
										indexList += ", Dimension" + dimension;
									}

									if (dimension == rank - 1)
									{
										line += StringFunctions.NewLine + loopIndent + "int CopyLength = " + "System.Math" + ".Min(" + target + ".GetLength(" + dimension + "), " + tempName + ".GetLength(" + dimension + "));";
										line += StringFunctions.NewLine + loopIndent + "for (int Dimension" + dimension + " = 0; Dimension" + dimension + " < CopyLength; Dimension" + dimension + "++)";
										line += StringFunctions.NewLine + loopIndent + "{";
										indexList += "]";
										loopIndent += SharedHelpers.Indent;
										line += StringFunctions.NewLine + loopIndent + tempName + indexList + " = " + target + indexList + ";";
									}
									else
									{
										line += StringFunctions.NewLine + loopIndent + "for (int Dimension" + dimension + " = 0; Dimension" + dimension + " < " + target + ".GetLength(" + dimension + "); Dimension" + dimension + "++)";
										line += StringFunctions.NewLine + loopIndent + "{";
									}
								}
								// Closes the rank loops, removing one indent level before each
								// brace so that each brace lines up with its for. The last brace
								// then closes the if block at the original indent.
								for (int dimension = rank - 1; dimension >= 0; dimension --)
								{
									if (loopIndent.Length - SharedHelpers.Indent.Length > 0)
									{
										loopIndent = loopIndent.Substring(0, loopIndent.Length - SharedHelpers.Indent.Length);
									}
									else
									{
										loopIndent = "";
									}
									line += StringFunctions.NewLine + loopIndent + "}";
								}
								line += StringFunctions.NewLine + indent + "}";
							}
							// The temporary array replaces the original; no semicolon is added
							// here, as with the Resize line.
							line += StringFunctions.NewLine + indent + target + " = " + tempName;
						}
					}
					else
					{
						// Plain ReDim: the keyword is removed and the name becomes an assignment
						// of a new array, e.g. "ReDim arr" with bounds "[5]" becomes "arr = <New>
						// <qualifier><elementType>[5]".
						StringFunctions.ReplaceWord(ref line, Keywords.ReDim + " ", "", false);
						if (hasIndexer)
						{
							StringFunctions.ReplaceWord(ref line, arrayName, arrayName + indexer + " = " + Keywords.New + " " + qualifier + elementType, false);
						}
						else
						{
							StringFunctions.ReplaceWord(ref line, arrayName, arrayName + " = " + Keywords.New + " " + qualifier + elementType, false);
						}
						line = line + bounds;
					}
					return true;
				}
				line = originalLine;
			}
		}
		return false;
	}
	
	/// <summary>
	/// For each ".ToString()" in code, scans back over the digits before it; if a '-' comes right
	/// before them, the negative literal is wrapped, e.g. "-5.ToString()" becomes
	/// "(-5).ToString()". A '.' or any other non-digit stops the scan, and position 0 is never
	/// checked.
	/// </summary>
	internal static void ParenthesizeNegativeLiteralToString(ref string line)
	{
		if (Extensions.IndexOfChar(line, '-') > -1)
		{
			int index = - 1;
			while ((index = StringFunctions.IndexOfInCode(line, ".ToString()", index + 1, false, true)) > -1)
			{
				bool foundDigit = false;
				for (int position = index - 1; position > 0; position --)
				{
					if (foundDigit && line[position] == '-')
					{
						line = line.Insert(index, ")");
						line = line.Insert(position, "(");
						// Two characters were inserted before the match, so the index moves past
						// them and the next search starts after this ToString call.
						index += 2;
						break;
					}
					if (!char.IsDigit(line[position]))
					{
						break;
					}
					else
					{
						foundDigit = true;
					}
				}
			}
		}
	}

	internal static void ConvertAwait(ref string line, DeclarationType mode)
	{
		// Rewrites "Await" only for VB source, and only where cGeneral2 judges it to be the
		// keyword.
		if (mode != DeclarationType.VB)
			return;

		int index = -1;
		while ((index = Extensions.IndexOfIgnoreCase(line, "Await", index + 1)) > -1)
		{
			if (LorriVik.cGeneral2.IsAwaitOperator(line, index))
			{
				// The replacement has the same length, so the scan index stays valid for the next
				// search.
				StringFunctions.ReplaceAt(ref line, index, "Await".Length, "await");
			}
		}
	}

	/// <summary>
	/// Only operands that are not both integers are wrapped in Math.Truncate, so that "a
	/// DorbevoIntDiv b" keeps integer semantics. Integer pairs stay as they are because C# "/"
	/// already truncates them.
	/// </summary>
	internal static void ConvertIntegerDivision(ref string line)
	{
		int index = -1;
		while ((index = StringFunctions.IndexOfInCode(line, IntDivMarker, index + 1, false, true)) > -1)
		{
			// A marker followed by '=' is the compound form. It is skipped here and left for
			// RestoreIntegerDivision.
			if (!(index + IntDivMarker.Length < line.Length && StringFunctions.NextNonWhitespaceChar(line, index + IntDivMarker.Length) == '='))
			{
				string leftOperand = GlobalMembers.GetLastExpression(line, index, OperatorPrecedence.None).Trim();
				if (leftOperand.Length > 0)
				{
					string rightOperand = GlobalMembers.GetNextExpression(line, index + IntDivMarker.Length, OperatorPrecedence.None).Trim();
					if (rightOperand.Length > 0)
					{
						if (!TypeInference.IsIntegralExpression(leftOperand) || !TypeInference.IsIntegralExpression(rightOperand))
						{
							// The operand text is found again by searching backward from the
							// marker and forward from its end, and these positions mark where the
							// wrapper goes.
							int leftStart = Extensions.LastIndexOfOrdinal(line, leftOperand, index - 1);
							int rightStart = Extensions.IndexOfOrdinal(line, rightOperand, index + IntDivMarker.Length);
							int rightEnd = rightStart + rightOperand.Length;
							// The ")" goes in first because it lies after leftStart, so leftStart
							// does not move. Example: "x = a DorbevoIntDiv 2.5" becomes "x =
							// System.Math.Truncate(a DorbevoIntDiv 2.5)".
							line = line.Insert(rightEnd, ")");
							line = line.Insert(leftStart, "System.Math" + ".Truncate(");
							// Moves the index past the inserted prefix so the search continues
							// after this same marker.
							index += "System.Math".Length + ".Truncate(".Length;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Makes a division of two integral expressions produce a floating result, unless the line
	/// assigns it to a target whose inferred type is integral. extractTarget chooses whether the
	/// target is the trailing identifier before "=" or all the text before it.
	/// </summary>
	internal static void ConvertFloatingDivision(ref string line, bool extractTarget)
	{
		int index = -1;
		while ((index = StringFunctions.IndexOfInCode(line, '/', index + 1)) > -1)
		{
			// A '/' followed directly by '=' is a compound assignment and is skipped.
			if (!(index + 1 < line.Length && line[index + 1] == '='))
			{
				if (LorriVik.cGeneral2.IsOutsideOfStringOrComment(line, index))
				{
					string leftOperand = GlobalMembers.GetLastExpression(line, index, OperatorPrecedence.None).Trim();
					if (leftOperand.Length > 0 && TypeInference.IsIntegralExpression(leftOperand))
					{
						string rightOperand = GlobalMembers.GetNextExpression(line, index, OperatorPrecedence.None).Trim();
						if (TypeInference.IsIntegralExpression(rightOperand))
						{
							int leftStart = Extensions.LastIndexOfOrdinal(line, leftOperand, index);

							// The character before the left operand, skipping one unary minus,
							// decides whether the division is the right side of an assignment.
							char ch = StringFunctions.CharAt(line, leftStart - 1);
							if (ch == '-')
							{
								int minusIndex = Extensions.LastIndexOfChar(line, '-', leftStart - 1);
								ch = StringFunctions.CharAt(line, minusIndex - 1);
							}

							PrimitiveType targetKind = PrimitiveType.None;
							if (ch == '=')
							{
								int assignIndex = Extensions.LastIndexOfChar(line, '=', leftStart);

								if (extractTarget)
								{
									string target = IdentifierHelper.GetTrailingIdentifier(line.Substring(0, assignIndex));
									targetKind = TypeInference.GetExpressionDataType(target);
								}
								else
									targetKind = TypeInference.GetExpressionDataType(line.Substring(0, assignIndex).Trim());

								if (TypeInference.IsIntegralType(targetKind))
									continue;
							}

							// A whole-number literal divisor gets a suffix, e.g. "a / 2" becomes
							// "a / 2.0", or "a / 2F" for a float target. A literal that already
							// has a '.' is left as it is.
							if (NumberUtilities.IsNumber(rightOperand))
							{
								if (Extensions.IndexOfChar(rightOperand, '.') == -1)
								{
									int rightStart = Extensions.IndexOfOrdinal(line, rightOperand, index);
									if (targetKind == PrimitiveType.Float)
									{
										line = line.Insert(rightStart + rightOperand.Length, "F");
									}
									else
									{
										line = line.Insert(rightStart + rightOperand.Length, ".0");
									}
								}
							}
							else
								if (targetKind == PrimitiveType.Float)
								{
									// A non-literal divisor gets a cast, "a / b" becoming "a /
									// (float)b". The ReplaceWord call removes the space after the
									// inserted cast, and it acts on the whole line.
									line = line.Insert(index + 1, " (float)");
									StringFunctions.ReplaceWord(ref line, " (float) ", " (float)", true, false, true);
								}
								else
								{
									line = line.Insert(index + 1, " (double)");
									StringFunctions.ReplaceWord(ref line, " (double) ", " (double)", true, false, true);
								}
						}
					}
				}
			}
		}
	}

	internal static void ConvertGoTo(ref string line)
	{
		StringFunctions.ReplaceWord(ref line, "GoTo", "goto", false, false, true);
	}
	
	internal static void FixMdiCasing(ref string line)
	{
		// The MDI renames only run when the line contains "MDI" (case-sensitive); FromARGB is
		// always checked because it does not contain that text.
		if (Extensions.IndexOfOrdinal(line, "MDI") > -1)
		{
			StringFunctions.ReplaceWord(ref line, "MDIParent", "MdiParent", true);
			StringFunctions.ReplaceWord(ref line, "ActiveMDIChild", "ActiveMdiChild", true);
			StringFunctions.ReplaceWord(ref line, "MDIList", "MdiList", true);
			StringFunctions.ReplaceWord(ref line, "IsMDIContainer", "IsMdiContainer", true);
		}
		StringFunctions.ReplaceWord(ref line, "FromARGB", "FromArgb", true);
	}
	
	internal static void ConvertAddressOf(ref string line)
	{
		if (StringFunctions.IndexOfInCode(line, Keywords.AddressOf, 0) > -1)
		{
			// On lines that create a MenuItem, each AddressOf and the handler text after it become
			// a new System.EventHandler wrapping the handler. On other lines only "AddressOf " is
			// removed.
			if (StringFunctions.IndexOfInCode(line, Keywords.New + " MenuItem(", 0) > -1 || StringFunctions.IndexOfInCode(line, Keywords.New + " System.Windows.Forms.MenuItem(", 0) > -1)
			{
				int index = -1;
				while (line.Length > index + 1 && (index = Extensions.IndexOfIgnoreCase(line, Keywords.AddressOf, index + 1)) > -1)
				{
					string handlerName = IdentifierHelper.ReplaceVisualBasicToCSharpEquivalents(line.Substring(index + Keywords.AddressOf.Length));
					// The span replaced is the keyword, one space and the handler's length as
					// returned by the converter.
					StringFunctions.ReplaceAt(ref line, index, Keywords.AddressOf.Length + 1 + handlerName.Length, Keywords.New + " System.EventHandler(" + handlerName + ")");
				}
			}
			else
			{
				StringFunctions.ReplaceWord(ref line, Keywords.AddressOf + " ", "", true);
			}
		}
	}
	
	/// <summary>
	/// Looks for "s.ToCharArray(...)[i] == "x"" and adds a 'c' after a one-character string
	/// literal, giving "x"c. Whitespace around "==" is ignored when matching.
	/// </summary>
	internal static void FixCharComparison(ref string line)
	{
		if (Extensions.IndexOfChar(line, '(') == -1 || Extensions.IndexOfChar(line, '.') == -1)
			return;

		int index = -1;
		while ((index = StringFunctions.IndexOfInCode(line, ".ToCharArray(", index + 1, true, false)) > -1)
		{
			int argumentsEnd;
			int indexerEnd;
			argumentsEnd = BracketHelper.FindMatchingClose(line, index + ".ToCharArray".Length, BracketType.Round);
			if (argumentsEnd != -1 && line.Length > argumentsEnd + 1 && line[argumentsEnd + 1] == '[')
			{
				indexerEnd = BracketHelper.FindMatchingClose(line, argumentsEnd + 1, BracketType.Square);
				if (line.Length > indexerEnd + 1 && Extensions.StartsWithOrdinal(Extensions.RemoveWhiteSpace(line.Substring(indexerEnd + 1)), "==\""))
				{
					int quoteIndex = Extensions.IndexOfOrdinal(line, "\"", indexerEnd);
					// == "\""
					if (quoteIndex + 3 < line.Length && line[quoteIndex + 2] + "" == "\"" && line[quoteIndex + 3] != 'c')
					{
						line = line.Insert(quoteIndex + 3, "c");
					}
				}
			}
		}
	}
	
	internal static void CommentOutFinalize(ref string line)
	{
		// Only a bare Finalize or base.Finalize call, with or without parentheses and in any
		// letter case, matches. The call is commented out in place, keeping its indentation, and a
		// status note is added.
		if (StringFunctions.EqualsIgnoreCase(line.Trim(), "base.Finalize;") || StringFunctions.EqualsIgnoreCase(line.Trim(), "Finalize;") || StringFunctions.EqualsIgnoreCase(line.Trim(), "base.Finalize();") || StringFunctions.EqualsIgnoreCase(line.Trim(), "Finalize();"))
		{
			StatusList.AddAStatusMessage(ConversionNote.BaseClassFinalize);
			line = StringFunctions.GetLeadingWhitespace(line) + "//" + line.Trim();
		}
	}
	
	internal static void ConvertGenericTypeArguments(ref string line)
	{
		if (Extensions.IndexOfChar(line, '(') > -1)
		{
			int index = -1;
			while ((index = StringFunctions.IndexOfInCode(line, "(" + Keywords.Of, index + 1)) > -1)
			{
				int closingIndex = BracketHelper.FindMatchingClose(line, index, BracketType.Round);
				if (closingIndex > - 1)
				{
					string typeArguments;
					LineRewriter.Copyright_LorriVik_g1625(ref line, out typeArguments, false, -1, -1);
				}
			}
		}
	}
}
