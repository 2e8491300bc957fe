/*
 * Rewrites one line of converted source text at a time, mostly in place through a ref string. The
 * largest method walks each object creation after "new": it skips anonymous and With-initialized
 * forms, adds missing "()" and converts the type name, then tidies From, array or List
 * initializers. The other methods shorten qualified member accesses, insert "(int)" casts next to
 * integer operators, prefix access keywords, emit collected declarations inside #if blocks, and
 * rewrite bound calls, Erase statements, call-style indexing and character literals. Because every
 * insert lengthens the line, these methods either make edits to the right of indexes they still
 * need or shift stored indexes by the inserted length. They share no state of their own, but they
 * update global lists and markers through helper calls.
 */
using Copyright_LorriVik;
using InstantCSharp;
using LorriVik;
internal static partial class LineRewriter
{
	/// <summary>
	/// Scans the line for every unqualified "new " and normalizes each object creation. Edits are
	/// made at or after the current match, so pos stays valid and the search resumes at pos + 1.
	/// The type-name replacement at the end is done last so that afterName and the bracket indexes
	/// found earlier still point at the original text.
	/// </summary>
	internal static void _g1613(ref string line)
	{
		StringFunctions.ReplaceWord(ref line, "){}", ") {}", true, true, true);
		int pos = -1;
		while ((pos = StringFunctions.IndexOfUnqualifiedWord(line, "new ", pos + 1, false, true, false)) > -1)
		{
			// When everything before "new" is a declaration modifier, "new" is itself a modifier
			// (as in a shadowing member) rather than an object creation, so it is left alone.
			if (DeclarationHelpers.IsDeclarationModifier(line.Substring(0, pos).Trim()))
			{
				continue;
			}

			string word = IdentifierHelper.GetLeadingQualifiedIdentifier(line.Substring(pos + "new ".Length));
			// "new With" is an anonymous object initializer with no type name, so there is nothing
			// to convert.
			if (word == "With")
			{
				continue;
			}

			string typeName = word;
			if (typeName == "ThreadSafeObjectProvider")
			{
				HelperDefinitions.MarkToBeUsed(HelperType.ThreadSafeObjectProvider);
			}

			int afterName = pos + "new ".Length + typeName.Length;
			int openParen;
			int closeParen;
			// A type followed by "(" may still carry a With initializer after its argument list;
			// that case and the bare "new T With" below only record the converted type as used and
			// then move to the next match.
			if (afterName < line.Length && StringFunctions.NextNonWhitespaceChar(line, afterName) == '(')
			{
				openParen = line.IndexOf('(', pos);
				closeParen = BracketHelper.FindMatchingCloseOfChain(line, openParen, BracketType.Round);
				if (closeParen > -1 && StringFunctions.EqualsIgnoreCase(IdentifierHelper.GetLeadingQualifiedIdentifier(line.Substring(closeParen + 1)), Keywords.With))
				{
					if (typeName.Length > 0 && PreprocessDirectiveStack.useGenericTypeParametersInConversion)
					{
						SharedHelpers.AddUsedItem(CommonConverter.ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression(typeName));
					}

					continue;
				}
			}
			else if (StringFunctions.StartsWithWord(line.Substring(pos), "new " + typeName + " " + Keywords.With))
			{
				if (typeName.Length > 0 && PreprocessDirectiveStack.useGenericTypeParametersInConversion)
				{
					SharedHelpers.AddUsedItem(CommonConverter.ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression(typeName));
				}

				continue;
			}

			// hasAngle means the type arguments are already written in angle brackets; the other
			// generic form is the "(Of " spelling checked next.
			bool hasAngle = afterName < line.Length && StringFunctions.NextNonWhitespaceChar(line, afterName) == '<';

			bool isGeneric;
			string typeArguments = "";
			if (hasAngle == true)
			{
				isGeneric = true;
			}
			else
			{
				// For the "(Of " form the line is handed on by ref and typeArguments is filled as
				// an out value; the code below then looks for a '<' from pos.
				isGeneric = afterName < line.Length && StringFunctions.StartsWithWord(line.Substring(afterName).TrimStart(new char[] {}), "(Of ");
				if (isGeneric)
				{
					Copyright_LorriVik_g1625(ref line, out typeArguments, false, pos, -1);
				}
			}

			char nextChar;
			int nextIndex = -1;
			int angleOpen, angleClose;
			if (isGeneric)
			{
				// When the generic bracket has no matching close, the method returns and leaves
				// any later "new" on the line unprocessed.
				angleOpen = StringFunctions.IndexOfInCode(line, '<', pos, false);
				angleClose = BracketHelper.FindGenericClose(line, angleOpen);
				if (angleClose > -1)
				{
					nextIndex = angleClose + 1;
					nextChar = StringFunctions.NextNonWhitespaceChar(line, nextIndex);
					if (hasAngle)
					{
						// typeArguments keeps the brackets, e.g. "<int, string>" taken from "new
						// Dictionary<int, string>(...)".
						typeArguments = line.Substring(angleOpen, 1 + angleClose - angleOpen);
					}
				}
				else
				{
					return;
				}
			}
			else
			{
				nextIndex = afterName;
				nextChar = StringFunctions.NextNonWhitespaceChar(line, nextIndex);
			}

			string convertedName = CommonConverter.ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression(typeName);
			if (convertedName.Length > 0 && PreprocessDirectiveStack.useGenericTypeParametersInConversion)
			{
				SharedHelpers.AddUsedItem(convertedName);
			}

			// Creations already followed by "(" or "[" are kept; every other shape gets an empty
			// argument list so the later steps can rely on a '(' being there.
			switch (nextChar)
			{
				case '(':
				case '[':
					break;
				default:
				{
					// "new List<int> From {1, 2}" becomes "new List<int>() From {1, 2}", because
					// nextIndex sits just after the closing '>' or the name.
					if (StringFunctions.StartsWithWord(line.Substring(nextIndex).TrimStart(new char[] {}), Keywords.From))
					{
						line = line.Insert(nextIndex, "()");
						nextChar = '(';
					}
					else if (isGeneric || nextChar == '<')
					{
						int lessThan = StringFunctions.IndexOfInCode(line, "<", pos);
						int greaterThan = BracketHelper.FindGenericClose(line, lessThan);
						if (greaterThan > -1 && StringFunctions.NextNonWhitespaceChar(line, greaterThan + 1) != '(')
						{
							line = line.Insert(greaterThan + 1, "()");
							nextChar = '(';
						}
					}
					else
					{
						// "x = new Foo" becomes "x = new Foo()".
						line = line.Insert(nextIndex, "()");
						nextChar = '(';
					}

					break;
				}
			}

			if (nextChar == '(')
			{
				// Searching from afterName skips the name, so for a generic type this finds the
				// argument list after the angle brackets.
				int argsOpen = line.IndexOf('(', afterName);
				int argsClose = cGeneral2.EvaluateEndOfFunctionCallToSkipOver(line, argsOpen);
				// For a From initializer, one type argument is treated as a list element type and
				// two as a dictionary whose value type (the second argument) is passed on,
				// together with the brace span, for empty parts to be removed.
				if (StringFunctions.StartsWithWord(line.Substring(argsClose + 1).TrimStart(new char[] {}), Keywords.From))
				{
					if (isGeneric)
					{
						int fromIndex = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.From, argsClose + 1);
						int afterFrom = fromIndex + Keywords.From.Length;
						if (afterFrom < line.Length && StringFunctions.NextNonWhitespaceChar(line, afterFrom) == '{')
						{
							int braceOpen = line.IndexOf('{', afterFrom);
							int braceClose = BracketHelper.FindMatchingClose(line, braceOpen, BracketType.Curly);
							if (braceClose > -1)
							{
								System.Collections.Generic.List<string> typeArgumentList = StaticVars.GetTypeArguments(typeArguments);
								if (typeArgumentList.Count == 1)
								{
									SharedHelpers.RemoveEmptyInitializerParts(ref line, typeArgumentList[0], ComplexTypeKind.ListType, braceOpen, ref braceClose);
								}
								else if (typeArgumentList.Count == 2)
								{
									SharedHelpers.RemoveEmptyInitializerParts(ref line, typeArgumentList[1], ComplexTypeKind.DictionaryType, braceOpen, ref braceClose);
								}
							}
						}
					}
				}
				else if (StringFunctions.NextNonWhitespaceChar(line, argsClose + 1) == '{')
				{
					string suffix = "";
					string creation = line.Substring(pos, 1 + argsClose - pos);
					int creationLength = creation.Length;
					LineConversion.ExtractArrayBounds(ref creation, out suffix, "");
					creation += suffix;
					StringFunctions.ReplaceAt(ref line, pos, creationLength, creation);
					int initOpen = line.IndexOf('{', pos + creation.Length);
					string initContents = BracketHelper.GetBracketContents(line, initOpen, BracketType.Curly);
					// Empty initializers, and suffixes containing "][", are left as they are.
					if (initContents.Trim().Length > 0 && Extensions.IndexOfOrdinal(suffix, "][") == -1)
					{
						int initClose = BracketHelper.FindMatchingClose(line, initOpen, BracketType.Curly);
						SharedHelpers.RemoveEmptyInitializerParts(ref line, convertedName, ComplexTypeKind.ArrayType, initOpen, ref initClose);
					}
				}
				else if (convertedName == "List" || convertedName == "System.Collections.Generic.List")
				{
					string argument = BracketHelper.GetBracketContents(line, argsOpen, argsClose).Trim();
					string argumentType, argumentDetail, argumentRest;
					if (argument.Length > 0 && StringFunctions.SplitOutsideBrackets(argument, ',', false).Length == 1 && convertedName != "System.Array" && convertedName != "Array" && TypeInference.TryGetExpressionType(argument, true, out argumentType, out argumentDetail, out argumentRest))
					{
						if (argumentType == "System.Array" || argumentType == "Array")
						{
							if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(argument))
							{
								// The ")" is inserted at the later index first so that argsOpen
								// stays correct for the "(" insert. argsClose is then bumped by
								// one for the added character.
								line = line.Insert(argsClose, ")");
								line = line.Insert(argsOpen + 1, "(");
								argsClose++;
							}

							line = line.Insert(argsOpen + 1, "(" + StaticVars.GetBaseTypeNameFromKey(typeArguments) + "[])");
						}
					}
				}

				// Swaps the original "new Type" text, measured with the unconverted typeName
				// length, for the converted name.
				StringFunctions.ReplaceAt(ref line, pos, ("new ").Length + typeName.Length, "new " + convertedName);
				LineConversion.RemoveArrayInitializer(ref line, pos);
			}

		}
	}

	/// <summary>
	/// Tries to drop or replace the qualifier before dotIndex when the word after the dot names one
	/// of the given members. It returns true after the first edit and false otherwise. start is
	/// where the qualifier begins, and the expression checked by IsFieldNameVariant runs from start
	/// to the closing paren, or up to the dot when there are no arguments.
	/// </summary>
	internal static bool _g1614(ref string line, string qualifier, string replacement, System.Collections.Generic.List<_g851> members, int start, int dotIndex)
	{
		if (line.IndexOf('.') == -1)
		{
			return false;
		}

		// dotIndex must be inside the line because Substring(dotIndex) is taken for each member.
		if (dotIndex < line.Length && members != null && members.Count > 0)
		{
			foreach (_g851 member in members)
			{
				if (StringFunctions.StartsWithWord(line.Substring(dotIndex), "." + member._g267))
				{
					int afterMember = dotIndex + 1 + member._g267.Length;
					if (member._g852)
					{
						if (afterMember < line.Length && StringFunctions.NextNonWhitespaceChar(line, afterMember) == '(')
						{
							continue;
						}
					}
					else if (member.Copyright_LorriVik_g580)
					{
						if (afterMember < line.Length && StringFunctions.NextNonWhitespaceChar(line, afterMember) == '(')
						{
							int openParen = line.IndexOf('(', afterMember);
							if (BracketHelper.GetBracketContents(line, openParen, BracketType.Round).Trim().Length > 0)
							{
								continue;
							}
						}
					}
					else
					{
						string expression;
						if (afterMember < line.Length && StringFunctions.NextNonWhitespaceChar(line, afterMember) == '(')
						{
							int argsOpen = line.IndexOf('(', afterMember);
							string arguments = BracketHelper.GetBracketContents(line, argsOpen, BracketType.Round).Trim();
							int argumentCount;
							// An empty "()" fails when member._g269 is above zero, and any
							// arguments fail when member._g854 is zero. Otherwise the number of
							// top-level comma parts must lie between _g269 and _g854 inclusive;
							// for example "a, f(b, c)" counts as 2.
							if (arguments.Length == 0)
							{
								if (member._g269 > 0)
								{
									continue;
								}

								argumentCount = 0;
							}
							else
							{
								if (member._g854 == 0)
								{
									continue;
								}

								string[] argumentParts = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
								argumentCount = argumentParts.Length;
								if (argumentCount < member._g269 || argumentCount > member._g854)
								{
									continue;
								}
							}

							int argsClose = BracketHelper.FindMatchingClose(line, argsOpen, BracketType.Round);
							if (argsClose > -1)
							{
								expression = line.Substring(start, 1 + argsClose - start);
							}
							else
							{
								// An unclosed argument list stops the whole search and returns
								// false, even if other members remain to be checked.
								return false;
							}
						}
						else
						{
							if (member._g269 > 0)
							{
								continue;
							}

							expression = line.Substring(start, dotIndex - start);
						}

						if (GlobalVars.IsFieldNameVariant(expression))
						{
							continue;
						}
					}

					// For this/base the qualifier and its dot are removed, e.g. "this.Foo()"
					// becomes "Foo()". Any other qualifier is replaced by replacement and the dot
					// is kept.
					if (qualifier == Keywords.ThisReference || qualifier == Keywords.BaseReference)
					{
						line = line.Remove(start, qualifier.Length + 1);
					}
					else
					{
						StringFunctions.ReplaceAt(ref line, start, qualifier.Length, replacement);
					}

					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Decides whether the operand spanning start..end should get a "(int)" cast, based on the
	/// operator before it or after it, and returns true when one is inserted. start and end are
	/// shifted by the five inserted characters so the caller's span still covers the same operand.
	/// </summary>
	internal static bool Copyright_LorriVik_g1615(ref string line, ref int start, ref int end)
	{
		// An operand followed directly by '.' is the head of a member access and is never cast.
		if (end < line.Length && line[end] == '.')
		{
			return false;
		}

		if (start > 0)
		{
			char before = StringFunctions.PreviousNonWhitespaceChar(line, start - 1);
			bool bitwiseBefore = false;
			bool comparisonBefore = false;
			int castIndex = -1;
			// When the operand is the first thing inside parentheses and ')' or an operator
			// follows it, the operator before the nearest '(' is tested instead, and the cast goes
			// in front of that parenthesized group.
			if (before == '(' && end < line.Length)
			{
				char next = StringFunctions.NextNonWhitespaceChar(line, end);
				if (next == ')' || next == '|' || next == '&' || next == '^' || next == '+' || next == '-')
				{
					int outerOpen = line.LastIndexOf('(', start - 1);
					if (outerOpen > 0)
					{
						before = StringFunctions.PreviousNonWhitespaceChar(line, outerOpen - 1);
						int outerClose = BracketHelper.FindMatchingClose(line, outerOpen, BracketType.Round);
						if (outerClose > -1)
						{
							castIndex = outerOpen;
						}
					}
				}
			}

			// A single '|' or '&' is bitwise only when the operand to its left is integral; "||"
			// and "&&" are excluded by checking how the trimmed text ends.
			if (before == '|' && Extensions.EndsWithOrdinal(line.Substring(0, start).TrimEnd(new char[] {}), "||") == false)
			{
				int operatorIndex = line.LastIndexOf('|', start - 1);
				string operand = GlobalMembers.GetLastExpression(line, operatorIndex, OperatorPrecedence.None).Trim();
				bitwiseBefore = TypeInference.IsIntegralExpression(operand);
			}
			else if (before == '&' && Extensions.EndsWithOrdinal(line.Substring(0, start).TrimEnd(new char[] {}), "&&") == false)
			{
				int operatorIndex = line.LastIndexOf('&', start - 1);
				string operand = GlobalMembers.GetLastExpression(line, operatorIndex, OperatorPrecedence.None).Trim();
				bitwiseBefore = TypeInference.IsIntegralExpression(operand);
			}
			else if (before == '^')
			{
				int operatorIndex = line.LastIndexOf('^', start - 1);
				string operand = GlobalMembers.GetLastExpression(line, operatorIndex, OperatorPrecedence.None).Trim();
				bitwiseBefore = TypeInference.IsIntegralExpression(operand);
			}
			else if (before == '~')
			{
				// For '~', any '(' and spaces before it are skipped so "a & (~x" tests "a &". The
				// left operand must be integral for that '&', '|' or '^'.
				int operatorIndex = line.LastIndexOf('~', start - 1);
				string preceding = line.Substring(0, operatorIndex).TrimEnd(new char[] {});
				if (Extensions.EndsWith(preceding, '('))
				{
					preceding = preceding.TrimEnd(new char[] {'(', ' '});
				}

				if (preceding[preceding.Length - 1] == '&' || preceding[preceding.Length - 1] == '|' || preceding[preceding.Length - 1] == '^')
				{
					string operand = GlobalMembers.GetLastExpression(preceding, preceding.Length - 1, OperatorPrecedence.None).Trim();
					bitwiseBefore = TypeInference.IsIntegralExpression(operand);
				}
			}
			else if (before == '=')
			{
				string preceding = line.Substring(0, start).TrimEnd(new char[] {});
				if (Extensions.EndsWithOrdinal(preceding, "==") || Extensions.EndsWithOrdinal(preceding, "!="))
				{
					// The last '=' minus one lands on the first operator character of "==" or
					// "!=", so GetLastExpression reads the left-hand operand.
					int operatorIndex = line.LastIndexOf('=', start - 1) - 1;
					string operand = GlobalMembers.GetLastExpression(line, operatorIndex, OperatorPrecedence.None).Trim();
					comparisonBefore = TypeInference.IsIntegralExpression(operand);
					// A left operand that is not known to be integral still counts when, after its
					// outer parentheses are stripped, it holds a top-level '+' or '-'.
					if (comparisonBefore == false)
					{
						operand = GlobalMembers.StripOuterParentheses(operand);
						if (StringFunctions.SplitOutsideBrackets(operand, '+', false).Length > 1 || StringFunctions.SplitOutsideBrackets(operand, '-', false).Length > 1)
						{
							comparisonBefore = true;
						}
					}
				}
			}

			// '+', '-', '/' and the DorbevoIntegerDivision text trigger the cast without any type
			// check.
			if (bitwiseBefore || comparisonBefore || before == '+' || before == '-' || before == '/' || Extensions.EndsWithOrdinal(line.Substring(0, start).TrimEnd(new char[] {}), DorbevoIntegerDivision))
			{
				if (castIndex > -1)
				{
					line = line.Insert(castIndex, "(int)");
				}
				else
				{
					line = line.Insert(start, "(int)");
				}

				start = start + "(int)".Length;
				end = end + "(int)".Length;
				return true;
			}

		}

		// Same tests on the operator after the operand, looking forward with GetNextExpression.
		// Here the cast always goes at start.
		if (end < line.Length)
		{
			char after = StringFunctions.NextNonWhitespaceChar(line, end);
			bool bitwiseAfter = false;
			bool comparisonAfter = false;
			if (after == '|' && Extensions.StartsWithOrdinal(line.Substring(end).TrimStart(new char[] {}), "||") == false)
			{
				int operatorIndex = line.IndexOf('|', end);
				string operand = GlobalMembers.GetNextExpression(line, operatorIndex, OperatorPrecedence.None).Trim();
				bitwiseAfter = TypeInference.IsIntegralExpression(operand);
			}
			else if (after == '&' && Extensions.StartsWithOrdinal(line.Substring(end).TrimStart(new char[] {}), "&&") == false)
			{
				int operatorIndex = line.IndexOf('&', end);
				string operand = GlobalMembers.GetNextExpression(line, operatorIndex, OperatorPrecedence.None).Trim();
				bitwiseAfter = TypeInference.IsIntegralExpression(operand);
			}
			else if (after == '^')
			{
				int operatorIndex = line.IndexOf('^', end);
				string operand = GlobalMembers.GetNextExpression(line, operatorIndex, OperatorPrecedence.None).Trim();
				bitwiseAfter = TypeInference.IsIntegralExpression(operand);
			}
			else if (after == '=')
			{
				string following = line.Substring(end).TrimStart(new char[] {});
				if (Extensions.StartsWithOrdinal(following, "==") || Extensions.StartsWithOrdinal(following, "!="))
				{
					int operatorIndex = line.IndexOf('=', end) + 1;
					string operand = GlobalMembers.GetNextExpression(line, operatorIndex, OperatorPrecedence.None).Trim();
					comparisonAfter = TypeInference.IsIntegralExpression(operand);
					if (comparisonAfter == false)
					{
						operand = GlobalMembers.StripOuterParentheses(operand);
						if (StringFunctions.SplitOutsideBrackets(operand, '+', false).Length > 1 || StringFunctions.SplitOutsideBrackets(operand, '-', false).Length > 1)
						{
							comparisonAfter = true;
						}
					}
				}
			}

			if (bitwiseAfter || comparisonAfter || after == '+' || after == '-' || after == '/' || Extensions.StartsWithOrdinal(line.Substring(end).TrimStart(new char[] {}), DorbevoIntegerDivision))
			{
				// No cast is added when the operand already follows "(int)", so a second pass does
				// not stack casts.
				if (start <= 0 || Extensions.EndsWithOrdinal(line.Substring(0, start).TrimEnd(new char[] {}), "(int)") == false)
				{
					line = line.Insert(start, "(int)");
					start = start + "(int)".Length;
					end = end + "(int)".Length;
					return true;
				}
			}

		}

		return false;
	}

	/// <summary>
	/// Inserts the Public keyword after the leading spaces. Only spaces count as indentation, so a
	/// tab-indented line gets the keyword before its tabs.
	/// </summary>
	internal static void _g1616(ref string line)
	{
		int indent = line.Length - line.TrimStart(new char[] {' '}).Length;
		line = line.Insert(indent, Keywords.Public + " ");
	}

	/// <summary>
	/// Same as above, but alternate chooses the Internal keyword instead of Public.
	/// </summary>
	internal static void _g1617(ref string line, bool alternate)
	{
		int indent = line.Length - line.TrimStart(new char[] {' '}).Length;
		if (alternate)
		{
			line = line.Insert(indent, Keywords.Internal + " ");
		}
		else
		{
			line = line.Insert(indent, Keywords.Public + " ");
		}

	}

	/// <summary>
	/// Writes the collected declarations into output at insertIndex as one block, with the status
	/// note first when one is produced. Nothing happens when insertIndex is -1 or the list is
	/// empty; otherwise the list is cleared so the same lines cannot be emitted twice.
	/// </summary>
	internal static void _g1618(System.Text.StringBuilder output, System.Collections.Generic.List<GlobalVars.CodeLine> declarations, int insertIndex)
	{
		if (insertIndex > -1 && declarations.Count > 0)
		{
			string block = "";
			StatusList.AddTheStatusMessage(ref block, ConversionNote.FormerlyVBStaticLocalVariables);
			if (block.Length > 0)
			{
				block = StringFunctions.NewLine + block;
			}

			string currentCondition = "";
			for(int index = 0; index < declarations.Count; index++)
			{
				var declaration = declarations[index];
				if (declaration.IfDirective != currentCondition)
				{
					if (currentCondition.Length > 0)
					{
						block += StringFunctions.NewLine + "#endif";
					}

					if (declaration.IfDirective.Length > 0)
					{
						block += StringFunctions.NewLine + "#if " + declaration.IfDirective;
					}

				}

				currentCondition = declaration.IfDirective;
				block += StringFunctions.NewLine + declaration.Text;
			}

			// Closes the group left open by the last declaration.
			if (currentCondition.Length > 0)
			{
				block += StringFunctions.NewLine + "#endif";
			}

			output.Insert(insertIndex, block + StringFunctions.NewLine);
			declarations.Clear();
		}

	}

	/// <summary>
	/// Handles the UBound/LBound call forms and Erase statements.
	/// </summary>
	internal static void _g1619(ref string line)
	{
		if (line.IndexOf('(') > -1)
		{
			// The space after "UBound(" and "LBound(" is removed before the two calls that receive
			// the fully qualified Information.UBound and LBound names.
			StringFunctions.ReplaceWord(ref line, "UBound( ", "UBound(", true);
			StringFunctions.ReplaceWord(ref line, "LBound( ", "LBound(", true);
			_m4(ref line, "Microsoft.VisualBasic.Information.UBound");
			_m4(ref line, "Microsoft.VisualBasic.Information.LBound");
		}

		// "Erase a" becomes "a = " plus the null literal with no semicolon added. "Erase a, b"
		// becomes one line per name, each indented like the original and ending in ";".
		if (StringFunctions.StartsWithWord(line.TrimStart(new char[] {}), Keywords.Erase))
		{
			StringFunctions.ReplaceWord(ref line, Keywords.Erase + " ", "", false);
			string[] names = StringFunctions.SplitOutsideBrackets(line, ',', false);
			if (names.Length == 1)
			{
				line = line + " = " + Keywords.NullLiteral;
				return ;
			}

			string indent = StringFunctions.GetLeadingWhitespace(line);
			line = "";
			for(int index = 0; index < names.Length; index++)
			{
				if (index > 0)
				{
					line = line + StringFunctions.NewLine;
				}

				line = line + indent + names[index].Trim() + " = " + Keywords.NullLiteral + ";";
			}

		}

	}

	/// <summary>
	/// Turns call-style indexing into brackets. A second "(...)" directly after a group that
	/// follows an identifier, a digit or '}' becomes "[...]", e.g. "f(1)(2)" becomes "f(1)[2]". A
	/// group preceded by a keyword is skipped.
	/// </summary>
	internal static void Copyright_LorriVik_g1620(ref string line)
	{
		if (line.IndexOf('(') == -1)
		{
			return ;
		}

		int pos = -1;
		while ((pos = StringFunctions.IndexOfInCode(line, ")(", pos + 1)) > -1)
		{
			int openIndex = BracketHelper.FindMatchingOpen(line, pos, BracketType.Round);
			if (openIndex > 0)
			{
				char beforeOpen = StringFunctions.PreviousNonWhitespaceChar(line, openIndex - 1);
				if (StringFunctions.PreviousNonWhitespaceChar(line, pos - 1) == '}' || IdentifierHelper.IsIdentifierLetter(beforeOpen) || char.IsDigit(beforeOpen))
				{
					string word = IdentifierHelper.GetTrailingIdentifier(line.Substring(0, openIndex));
					if (C_Sharp_Keywords.IsConvertedCodeKeyword(word) || C_Sharp_Keywords.IsCSharpKeywordInViewersOnlyCase(word))
					{
						continue;
					}

					// For a name that IsVBNetLinqString recognizes, ".ElementAtOrDefault" is
					// inserted between the groups instead, giving "q(x).ElementAtOrDefault(0)".
					if (LinqQueryConverter.IsVBNetLinqString(word))
					{
						line = line.Insert(pos + 1, ".ElementAtOrDefault");
					}
					else
					{
						LineConversion.ConvertParenthesesToBrackets(ref line, pos + 1, 1);
					}

				}

			}

		}

		pos = -1;
		// "this(" is also treated as an indexer and turned into brackets. The exceptions are a ':'
		// before it in non-Java output, and, for Java, a line that starts with "this(" and ends
		// one character after the matching ')'.
		while ((pos = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.ThisReference + "(", pos + 1)) > -1)
		{
			if (App.TargetLanguage == CodeLanguage.JavaCode)
			{
				if (Extensions.StartsWithOrdinal(line.TrimStart(new char[] {}), Keywords.ThisReference + "("))
				{
					int firstOpen = line.IndexOf('(');
					int firstClose = BracketHelper.FindMatchingClose(line, firstOpen, BracketType.Round);
					if (firstClose == line.Length - 2)
					{
						continue;
					}

				}

			}
			else
			{
				if (StringFunctions.PreviousNonWhitespaceChar(line, pos - 1) == ':')
				{
					continue;
				}
			}

			int parenIndex = pos + Keywords.ThisReference.Length;
			LineConversion.ConvertParenthesesToBrackets(ref line, parenIndex, 1);

		}

	}

	/// <summary>
	/// Converts character literals to single-quoted form and then back to strings where they take
	/// part in string concatenation.
	/// </summary>
	internal static void _g1621(ref string line)
	{
		int pos = -1;
		// The search runs on a copy where '"' is shown as '\'', so the closing quote of a "x"c
		// literal shows up as "'c". Matches that lie inside quotes in the real line are skipped.
		while ((pos = StringFunctions.IndexOfInCode(line.Replace("\"", "'"), "'c", pos + 1, true, false, false)) > -1)
		{
			if (StringFunctions.IsInsideQuotes(line, pos + 1))
			{
				continue;
			}

			int openQuote = StringFunctions.IndexOfTrailingStringLiteral(line.Substring(0, pos + 1));
			if (openQuote > -1)
			{
				// For `a = "x"c` the closing quote is at 6 and the opening one at 4, so
				// literalLength = 2 + 6 - 4 = 4 covers `"x"c` and the content is "x". The result
				// is 'x', and a quote or backslash as the content is escaped.
				int literalLength = 2 + pos - openQuote;
				string content = line.Substring(openQuote + 1, literalLength - 3);
				if (content == "'")
				{
					content = "\\'";
				}
				else if (content == "\\")
				{
					content = "\\\\";
				}

				StringFunctions.ReplaceAt(ref line, openQuote, literalLength, "'" + content + "'");
			}

		}

		pos = -1;
		// Each 'x' or '\x' literal that sits next to "+ before it or +" after it becomes a
		// one-character string, e.g. `"ab" + 'c'` becomes `"ab" + "c"`.
		while ((pos = StringFunctions.IndexOfInCode(line, '\'', pos + 1, false)) > -1)
		{
			int closeQuote;
			if (pos + 2 < line.Length && line[pos + 2] == '\'' && line[pos + 1] != '\\')
			{
				closeQuote = pos + 2;
			}
			else if (pos + 3 < line.Length && line[pos + 3] == '\'' && line[pos + 1] == '\\')
			{
				closeQuote = pos + 3;
			}
			else
			{
				closeQuote = -1;
			}

			if (closeQuote > -1)
			{
				if (Extensions.EndsWithOrdinal(Extensions.RemoveWhiteSpace(line.Substring(0, pos)), "\"+") || Extensions.StartsWithOrdinal(Extensions.RemoveWhiteSpace(line.Substring(closeQuote + 1)), "+\""))
				{
					StringFunctions.ReplaceAt(ref line, pos, 1, "\"");
					StringFunctions.ReplaceAt(ref line, closeQuote, 1, "\"");
				}

				pos = closeQuote;
			}
			else
			{
				// A single quote that does not start a one-character literal of either shape ends
				// the method, leaving any later quotes unchanged.
				return ;
			}

		}

	}

}
