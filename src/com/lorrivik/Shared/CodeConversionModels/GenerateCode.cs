/*
 * Rewrites single statement strings in place toward C-style syntax: conditional and logical
 * operators, compound assignments and increments, case/default lead-ins, exit and continue
 * statements turned into labelled jumps, and casts added to assignments. Every method takes the
 * text by ref and changes it through TextParser and related helpers, so the caller sees the
 * rewritten string. ConvertExitStatement and ConvertContinueStatement share state with their
 * caller through the ref label counters and the BlockInfo objects in enclosingBlocks, which they
 * mark so that all jumps out of one block use the same label number. ConvertConditionalOperators
 * runs its passes in a fixed order: '=', Xor, And/Or, AndAlso/OrElse, Not, then the inequality and
 * equality forms.
 */
#region Using directives

using System;
using System.Collections.Generic;
using com.lorriVik.Shared.CSharpToVBasic_CodeConversions;

#endregion

namespace com.lorrivik.Shared.CodeConversionModels
{
	internal static partial class GenerateCode
	{
		/// <summary>
		/// When containsGlobalDeclaration is true the '=' pass is skipped, so a single '=' in a
		/// declaration is not widened to '=='.
		/// </summary>
		internal static void ConvertConditionalOperators(ref string text, bool containsGlobalDeclaration)
		{
			int pos, commentKey, pos2;

	// handle "="
			if ((containsGlobalDeclaration == false) && (text.IndexOf('=') > -1))
			{
				// commentKey starts at -2 so that the first search begins at pos + 2 = 0. Later
				// searches start two past the previous hit, which steps over a '==' just written
				// there: a '=' at index 5 widened to '==' fills 5 and 6, and the next search
				// starts at 7.
				commentKey = -2;
				pos2 = -1;
				do
				{
					pos = commentKey;
					commentKey = TextParser.IndexOfFromStart(text, '=', pos + 2, false);
					if (commentKey > 0)
					{
						// pos2 records the first '=' outside curly and round brackets. It is set
						// once, then passed to every later check.
						if ((pos2 == -1) && (!BracketHelper.IsInsideBrackets(text, commentKey, BracketType.Curly)) && (!BracketHelper.IsInsideBrackets(text, commentKey, BracketType.Round)))
							pos2 = commentKey;
						// A match is widened to '==' only when the helper accepts it, given that
						// first unbracketed '=' position.
						if (TextSpanIdentifier.IsInsideCharacterLiteralOrChoiceHole(text, commentKey, pos2))
							TextParser.ReplaceStart(ref text, commentKey, 1, "==");
					}
				} while (commentKey > -1);
			}

	// handle "Xor", "And" and "Or"
			TextParser.ReplaceKeyword(ref text, __OperatorConstants.Xor, "^", true);
			string s;
			int pos3;
			bool useAnd, ignoreCall;
			string p0, p1, p2, p3, p4, p5, p6, p7, p8, p9, p10;
			if (StatementConverter.ConvertOnlyBooleanVariationsToBooleanOperators)
			{
				// Two passes. With k = 1 the And keyword is handled and with k = 2 the Or keyword,
				// each choosing between the logical form (&& or ||) and the bitwise form (& or |).
				for (int k = 1; k <= 2; k++)
				{
					if (k == 1)
						s = __OperatorConstants.And;
					else
						s = __OperatorConstants.Or;

					pos3 = -1;
					while ((pos3 = TextParser.IndexOfWholeWord(text, s, pos3 + 1)) > -1)
					{
						// Lines whose trimmed text starts with '#' always get the logical form,
						// with no operand type inspection.
						if (StringMethods.StartsWithChar(text.TrimStart(new char[0]), '#'))
						{
							if (s == __OperatorConstants.And)
								TextParser.ReplaceStart(ref text, pos3, s.Length, "&&");
							else if (s == __OperatorConstants.Or)
								TextParser.ReplaceStart(ref text, pos3, s.Length, "||");
						}
						else
						{
							useAnd = false;
							ignoreCall = false;
							// The left operand decides first. If it is a value expression whose
							// inferred type passes IsBoolean, the logical form is chosen.
							p0 = TextSpanFinder.FindExpressionLeft(text, pos3, StatementSpanType.None).Trim();
							if (p0.Length > 0 && TypeExpressionUtil.IsValueExpression(p0, true, out p1, out p2, out p3) && TypeExpressionUtil.IsBoolean(p1, p2))
								useAnd = true;

							p4 = TextSpanFinder.FindExpressionRight(text, pos3 + s.Length, StatementSpanType.None);

							// A boolean right operand that still contains a math operator or
							// quotation marks cancels the logical form. It also sets ignoreCall,
							// so the next check cannot turn it back on.
							if (useAnd && TypeExpressionUtil.IsValueExpression(p4.Trim(), true, out p5, out p6, out p7) && TypeExpressionUtil.IsBoolean(p5, p6))
							{
								if (TypeIdentifierUtil.IsMathOperator(p4) || CommonMethods.QuotationMarks.IsMatch(p4) || CommonMethods.DoubleQuotationMarks.IsMatch(p4))
								{
									useAnd = false;
									ignoreCall = true;
								}
							}

							// When the left side did not choose the logical form, a boolean right
							// operand alone can choose it, subject to the same math-operator and
							// quote test. For example, if only the right operand resolves to a
							// boolean, 'x And flag' becomes 'x && flag'.
							if ((!useAnd) && (!ignoreCall) && (p4.Length > 0) && !useAnd && !useAnd && TypeExpressionUtil.IsValueExpression(p4.Trim(), true, out p8, out p9, out p10) && TypeExpressionUtil.IsBoolean(p8, p9))
							{
								if (TypeIdentifierUtil.IsMathOperator(p4) || CommonMethods.QuotationMarks.IsMatch(p4) || CommonMethods.DoubleQuotationMarks.IsMatch(p4))
									ignoreCall = true;
								else
									useAnd = true;
							}

							if (s == __OperatorConstants.And)
							{
								if (useAnd)
									TextParser.ReplaceStart(ref text, pos3, s.Length, "&&");
								else
									TextParser.ReplaceStart(ref text, pos3, s.Length, "&");
							}
							else
							{
								if (useAnd)
									TextParser.ReplaceStart(ref text, pos3, s.Length, "||");
								else
									TextParser.ReplaceStart(ref text, pos3, s.Length, "|");
							}
						}
					}
				}
			}
			else
			{
				// With the setting off, And and Or always become the bitwise & and |. Only AndAlso
				// and OrElse, just below, produce && and ||.
				TextParser.ReplaceWholeWords(ref text, __OperatorConstants.And, "&", true, false);
				TextParser.ReplaceWholeWords(ref text, __OperatorConstants.Or, "|", true, false);
			}
			TextParser.ReplaceWholeWords(ref text, __OperatorConstants.AndAlso, "&&", true, false);
			TextParser.ReplaceWholeWords(ref text, __OperatorConstants.OrElse, "||", true, false);

	// handle "~" and "!" for "not"
			bool commentHoleChanges = false;
			int startPos = -1;
			bool parseBitwiseComplementOperator;
			int commentStart;
			string expression;
			bool containsClosingParenthesis, isBlockStart, isMethodEnd;
			string trimmedExpression, firstExpression;
			// Each whole-word Not becomes either '~' (bitwise complement) or '!' (logical not).
			// The length test ends the loop once startPos has reached the end of the text.
			while ((text.Length > startPos + 1) && ((startPos = TextParser.IndexOfWholeWord(text, __OperatorConstants.Not, startPos + 1)) > -1))
			{
				parseBitwiseComplementOperator = false;
				// commentStart is one character past the keyword, where the operand is taken to
				// begin.
				commentStart = startPos + __OperatorConstants.Not.Length + 1;
				// expression is everything after the operand start with trailing ')' stripped. It
				// is compared below with the operand's first expression to tell whether the
				// operand runs to the end of the text.
				expression = text.Substring(commentStart).TrimEnd(new char[] { ')' });
				// If the text has any closing bracket and the remainder contains an assignment
				// operator, the Not becomes '!' with no type analysis.
				containsClosingParenthesis = (TextParser.IndexOfWholeWord(text, __OperatorConstants.CloseCurlyBracket, 0) > -1) || (TextParser.IndexOfWholeWord(text, __OperatorConstants.CloseRoundBracket, 0) > -1);

				if (containsClosingParenthesis && (TextParser.IndexOfWholeWord(expression, __OperatorConstants.Assignment, 0) > -1))
					TextParser.ReplaceStart(ref text, startPos, __OperatorConstants.Not.Length, "!");
				else
				{
					// Reports whether the operand opens a bracketed block, whether a method end
					// was found, and in pos where the block closes.
					TextSpanIdentifier.FindBlockParentheses(text, commentStart, out isBlockStart, out isMethodEnd, out pos);

					if (isBlockStart)
					{
						trimmedExpression = text.Substring(commentStart, pos - commentStart + 1).Trim();
						// An operand that looks like a type is wrapped in an extra pair of
						// parentheses, and the spacing around the inserted ')' is tidied. The ')'
						// goes in first at pos + 1, which lies after commentStart, so commentStart
						// still points at the operand when '(' is inserted.
						if (TextSpanFinder.LooksLikeType(trimmedExpression))
						{
							text = text.Insert(pos + 1, ") ");
							TextParser.Replace(ref text, ") )", "))", true, true, true);
							TextParser.Replace(ref text, ") ,", "),", true, true, true);
							if (text[pos] == ' ')
								text = text.Remove(pos, 1);
							text = text.Insert(commentStart, "(");
							// Marks that parentheses were added, so the cleanup after the loop
							// collapses doubled pairs.
							commentHoleChanges = true;
						}

						// Null/Nothing, decimal literals, operands the integral checks accept, and
						// BigInteger operands make the Not bitwise. Anything else falls through to
						// '!'.
						if (trimmedExpression.Length > 0)
						{
							if (ObjectUtil.IsNullOrNothing(trimmedExpression))
								parseBitwiseComplementOperator = true;
							else if (NumericConstants.IsDecimal(trimmedExpression))
								parseBitwiseComplementOperator = true;
							else if (TypeExpressionUtil.IsValueExpression(trimmedExpression, true, out p0, out p1, out p2) && (TypeExpressionUtil.IsIntegralOrIntPointer(p0, p1) || TextSpanIdentifier.IsForcedDisabledIntegralTypeOrChar(p0, p1) || (p0 == "BigInteger") || p0.EndsWith(".BigInteger", StringComparison.Ordinal)))
								parseBitwiseComplementOperator = true;
						}
					}
					else if ((App.Language == CodeLanguage.JavaCode) && text.Substring(commentStart).TrimStart(new char[0]).StartsWith("(int)", StringComparison.Ordinal))  // handle (~(int)number)
						parseBitwiseComplementOperator = true;
					else if ((App.Language != CodeLanguage.JavaCode) || !text.TrimEnd(new char[0]).EndsWith("->", StringComparison.Ordinal))
					{
						// Reached only when the operand is not a bracketed block and, for Java,
						// does not start with '(int)' and the text does not end in '->'.
						// firstExpression is the operand's leading expression.
						firstExpression = TextParser.FirstExpression(text.Substring(commentStart));
						if (isMethodEnd || firstExpression.Trim().Length > 0)
						{
							if (expression != firstExpression)
							{
								// When the operand's first expression is shorter than the rest of
								// the text, the rest is parenthesized to the end. The ')' is
								// appended before '(' is inserted, so commentStart stays valid.
								text = text + ")";
								text = text.Insert(commentStart, "(");
								commentHoleChanges = true;
								// In this wrapped case only Convert.ToInt-style calls are treated
								// as integral.
								if (expression.StartsWith("Convert.ToInt", StringComparison.Ordinal) || expression.StartsWith("System.Convert.ToInt", StringComparison.Ordinal))
									parseBitwiseComplementOperator = true;
							}
							else if (ObjectUtil.IsNullOrNothing(firstExpression))
								parseBitwiseComplementOperator = true;
							else if (NumericConstants.IsDecimal(firstExpression))
								parseBitwiseComplementOperator = true;
							else if (TypeExpressionUtil.IsValueExpression(firstExpression, true, out p6, out p7, out p8))
							{
								if (TypeExpressionUtil.IsIntegralOrIntPointer(p6, p7) || TextSpanIdentifier.IsForcedDisabledIntegralTypeOrChar(p6, p7) || (p6 == "BigInteger") || p6.EndsWith(".BigInteger", StringComparison.Ordinal))
									parseBitwiseComplementOperator = true;
							}
						}
					}

					if (parseBitwiseComplementOperator)
						TextParser.ReplaceStart(ref text, startPos, __OperatorConstants.Not.Length, "~");
					else
						TextParser.ReplaceStart(ref text, startPos, __OperatorConstants.Not.Length, "!");
				}
			}
			// At each '((', the outer bracket's closing position is compared with the inner one's.
			// If the outer closes right after the inner, as in '((x))', both outer brackets are
			// removed, giving '(x)'.
			if (commentHoleChanges)
			{
				commentKey = -1;
				while ((text.Length > commentKey + 1) && ((commentKey = TextParser.IndexOfFromStart(text, "((", commentKey + 1)) > -1))
				{
					pos = BracketHelper.FindClosingBracket(text, commentKey, BracketType.Round);
					pos2 = BracketHelper.FindClosingBracket(text, commentKey + 1, BracketType.Round);
					if (pos == pos2 + 1)
					{
						// The later index is removed first so that commentKey still points at the
						// outer '('.
						text = text.Remove(pos, 1);
						text = text.Remove(commentKey, 1);
					}
				}
			}
			ReverseSpecialOperatorRules(ref text);

	// handle "!=" and "=="
			TextParser.ReplaceWholeWords(ref text, __OperatorConstants.NotEqual, "!=", true, false);
			TextParser.ReplaceWholeWords(ref text, __OperatorConstants.Equal, "==", true, false);

	// handle "<>" and "><"
			if (text.IndexOf('<') > -1)
			{
				// The spaced forms are replaced first so their existing space is reused instead of
				// doubled: 'a <> b' becomes 'a != b', while the unspaced 'a<>b' becomes 'a !=b'.
				TextParser.Replace(ref text, " <>", " !=", true, true, false);
				TextParser.Replace(ref text, "<>", " !=", true, true, false);
				TextParser.Replace(ref text, " ><", " !=", true, true, false);
				TextParser.Replace(ref text, "><", " !=", true, true, false);
			}

	// handle ! (... == true)
			startPos = -1;
			// Finds each '! (' group whose bracketed text compares with True.
			while ((startPos = TextParser.IndexOfFromStart(text, "! (", startPos + 1)) > -1)
			{
				pos2 = startPos + 2;
				p9 = BracketHelper.GetBracketedText(text, pos2, BracketType.Round);
				if (TextParser.Contains(p9, __OperatorConstants.Equal + " " + __OperatorConstants.True, false, false) || TextParser.Contains(p9, "== " + __OperatorConstants.True, true, false))
				{
					pos = BracketHelper.FindClosingBracket(text, pos2, BracketType.Round);
					commentStart = TextParser.Find(text, __OperatorConstants.Equal + " " + __OperatorConstants.True, pos);
					if ((commentStart == -1) || (commentStart < pos2))
						commentStart = TextParser.Find(text, "== " + __OperatorConstants.True, pos, false, true);
					// expression is the text between '(' and the True comparison. The rewrite,
					// which changes the comparison to '!= True' and removes the leading '! (',
					// happens only when that text is a single word, so compound operands keep
					// their negation.
					expression = text.Substring(pos2 + 1, commentStart - (pos2 + 1));
					if (expression.Trim().IndexOf(' ') == -1)
					{
						TextParser.ReplaceStart(ref text, commentStart, 4 + __OperatorConstants.True.Length, "!= " + __OperatorConstants.True);
						text = text.Remove(startPos, 3);
					}
				}
			}
		}

		/// <summary>
		/// Folds 'x = x op y' into compound form and, when UsePostfixStatements is set, turns
		/// increments by one into ++ and decrements by one into --. pos is the first '=' that
		/// IndexOfFromStart finds; with none, the text is left unchanged.
		/// </summary>
		internal static void ConvertCompoundAssignmentOperators(ref string text)
		{
			int pos = TextParser.IndexOfFromStart(text, '=', 0, false);
			if (pos == -1)
				return;
			string p0, expr;
			char ch;
			int pos2;
			string p1, left, right;
			char ch2;
			int pos3;
			string p2;

			if (text.IndexOf('&') > -1 || text.IndexOf('|') > -1)
			{
				p0 = text.Substring(0, pos).Trim();
				expr = text.Substring(pos + 1).Trim();
				// Example: for 'flags = flags|mask;', p0 is 'flags' and expr is 'flags|mask;'. ch
				// is '|' and p1 is 'mask;', so the text ends in 'flags |= mask;'. A space after
				// the repeated name puts a space in ch, which matches no case.
				if (expr.StartsWith(p0, StringComparison.Ordinal))
				{
					ch = TextParser.Ch(expr, p0.Length);
					switch (ch)
					{
						case '&':
						case '|':
							pos2 = expr.IndexOf(ch, p0.Length);
							// The next character must differ from ch, so '&&' and '||' are not
							// folded.
							if ((pos2 + 1 < expr.Length) && (TextParser.Ch(expr, pos2 + 1) != ch))
							{
								p1 = expr.Substring(pos2 + 1).TrimStart(new char[0]);
								// An AND followed by a lower-precedence OR or XOR cannot be folded.
								if ((ch == '&') && (p1.IndexOfAny(new char[] { '|', '^' }) > -1))
									break;
								text = TextParser.FirstPart(text) + p0 + " " + ch.ToString() + "= " + p1;
								return;
							}
							break;
					}
				}
			}

			// Only text containing a '1' together with a '+' or '-' is considered.
			if (StatementConverter.UsePostfixStatements && text.IndexOf('1') > -1)
			{
				if ((text.IndexOf('+') > -1) || (text.IndexOf('-') > -1))
				{
					// Drops the space before ';' so that '1 ;' matches '1;' in the test below.
					TextParser.Replace(ref text, "1 ;", "1;", false, false, true);
					left = text.Substring(0, pos).Trim();
					right = text.Substring(pos + 1).Trim();
					if (right.StartsWith(left, StringComparison.Ordinal))
					{
						ch2 = TextParser.Ch(right, left.Length);
						switch (ch2)
						{
							case '+':
							case '-':
								// Example: in 'count = count+1;', left is 'count', ch2 is '+' and
								// p2 is '1;', so the text ends in 'count++;'.
								pos3 = TextParser.IndexOfFromStart(right, ch2, left.Length, false);
								if (pos3 > -1)
								{
									p2 = right.Substring(pos3 + 1).Trim();
									if (p2 == "1;")
									{
										text = TextParser.FirstPart(text) + left + ch2.ToString() + ch2.ToString() + ";";
									}
									return;
								}
								break;
						}
					}

					// A second form handles text already ending in '+=1;' or '-=1;'. The text is
					// cut at the last operator and closed with '++;' or '--;', so 'i+=1;' becomes
					// 'i++;'.
					if (text.EndsWith("1;", StringComparison.Ordinal))
					{
						if (TextParser.Contains(StringMethods.TrimEnd(text), "+=1;", false, true))
						{
							pos = TextParser.Find(text, "+=", text.Length - 1, false, true);
							text = text.Substring(0, pos).TrimEnd(new char[0]) + "++;";
							return;
						}
						else if (TextParser.Contains(StringMethods.TrimEnd(text), "-=1;", false, true))
						{
							pos = TextParser.Find(text, "-=", text.Length - 1, false, true);
							text = text.Substring(0, pos).TrimEnd(new char[0]) + "--;";
						}
					}
				}
			}
		}

		/// <summary>
		/// If the trimmed text starts with case, 'default :', a colon or default, tested in that
		/// order, that leading part with its trailing space is replaced by the break keyword.
		/// 'default :' is tested before plain default so the colon is replaced with it.
		/// </summary>
		internal static void AddBreakOrReturnIfNeeded(ref string text)
		{
			if (TextParser.StartsWithWholeWordWithoutModifier(text.TrimStart(new char[0]), __OperatorConstants.Case))
				TextParser.ReplaceKeyword(ref text, __OperatorConstants.Case + " ", __OperatorConstants.Break + " ", false);
			else if (TextParser.StartsWithWholeWordWithoutModifier(text.TrimStart(new char[0]), __OperatorConstants.Default + " " + __OperatorConstants.Colon))
				TextParser.ReplaceKeyword(ref text, __OperatorConstants.Default + " " + __OperatorConstants.Colon + " ", __OperatorConstants.Break + " ", false);
			else if (TextParser.StartsWithWholeWordWithoutModifier(text.TrimStart(new char[0]), __OperatorConstants.Colon))
				TextParser.ReplaceKeyword(ref text, __OperatorConstants.Colon + " ", __OperatorConstants.Break + " ", false);
			else if (TextParser.StartsWithWholeWordWithoutModifier(text.TrimStart(new char[0]), __OperatorConstants.Default))
				TextParser.ReplaceKeyword(ref text, __OperatorConstants.Default + " ", __OperatorConstants.Break + " ", false);
		}

		/// <summary>
		/// With commentTransformsComplete, the return keyword is put in front of the trimmed text.
		/// Otherwise a leading break, colon or case gets return inserted right after it, and any
		/// other text is left unchanged.
		/// </summary>
		internal static void AddContinueOrReturnPlaceholderIfNeeded(ref string text, bool commentTransformsComplete)
		{
			if (commentTransformsComplete)
				text = TextParser.FirstPart(text) + __OperatorConstants.Return + " " + text.TrimStart(new char[0]);
			else if (TextParser.StartsWithWholeWordWithoutModifier(text.TrimStart(new char[0]), __OperatorConstants.Break))
				TextParser.ReplaceKeyword(ref text, __OperatorConstants.Break + " ", __OperatorConstants.Break + " " + __OperatorConstants.Return + " ", false);
			else if (TextParser.StartsWithWholeWordWithoutModifier(text.TrimStart(new char[0]), __OperatorConstants.Colon))
				TextParser.ReplaceKeyword(ref text, __OperatorConstants.Colon + " ", __OperatorConstants.Colon + " " + __OperatorConstants.Return + " ", false);
			else if (TextParser.StartsWithWholeWordWithoutModifier(text.TrimStart(new char[0]), __OperatorConstants.Case))
				TextParser.ReplaceKeyword(ref text, __OperatorConstants.Case + " ", __OperatorConstants.Case + " " + __OperatorConstants.Return + " ", false);
		}

		/// <summary>
		/// Returns false, leaving the text unchanged, when there are no enclosing blocks or when,
		/// scanning from the innermost block, a block of blockType is reached before any other for,
		/// do, while or select block. A try block skips that scan and only adds a note. In every
		/// other case exitStatement is rewritten to a jump to an ExitLabel and the method returns
		/// true.
		/// </summary>
		internal static bool ConvertExitStatement(ref string text, ref int exitLabelCounter, List<BlockInfo> enclosingBlocks, BlockType blockType, string exitStatement)
		{
			if (enclosingBlocks.Count > 0)
			{
				int i;
				BlockInfo block;
				if (blockType == BlockType.TryBlock)
					ConversionNotes.Add(NoteType.ExitTry);
				else
				{
					for (i = enclosingBlocks.Count - 1; i >= 0; i--)
					{
						block = enclosingBlocks[i];
						if (block.Type == blockType)
							return false;
						if (block.Type == BlockType.ForBlock || block.Type == BlockType.DoBlock || block.Type == BlockType.WhileBlock || block.Type == BlockType.SelectBlock)
							break;
					}
					ConversionNotes.Add(NoteType.ExitStatementNotMatchingImmediatelyEnclosingBlock);
				}

				int labelNumber = 0;
				// The innermost block of blockType gets HasExit and, on first use, the next number
				// from exitLabelCounter. Example: with the counter at 2 and the block's number at
				// 0, the counter becomes 3 and the text gets 'ExitLabel3'; a later exit from the
				// same block reuses 3. If no such block encloses the statement, labelNumber stays
				// 0.
				for (int j = enclosingBlocks.Count - 1; j >= 0; j--)
				{
					BlockInfo matchingBlock = enclosingBlocks[j];
					if (matchingBlock.Type == blockType)
					{
						matchingBlock.HasExit = true;
						if (matchingBlock.ExitLabelNumber == 0)
						{
							exitLabelCounter = exitLabelCounter + 1;
							matchingBlock.ExitLabelNumber = exitLabelCounter;
						}
						labelNumber = matchingBlock.ExitLabelNumber;
						break;
					}
				}

				// Java targets get a labelled break; the others get goto.
				if (App.Language == CodeLanguage.JavaCode)
					TextParser.Replace(ref text, exitStatement, "break ExitLabel" + labelNumber.ToString(), false);
				else
					TextParser.Replace(ref text, exitStatement, "goto ExitLabel" + labelNumber.ToString(), false);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Follows the same steps as ConvertExitStatement, with continue labels and HasContinue.
		/// Here only for, do and while blocks stop the scan, and there is no try case.
		/// </summary>
		internal static bool ConvertContinueStatement(ref string text, ref int continueLabelCounter, List<BlockInfo> enclosingBlocks, BlockType blockType, string continueStatement)
		{
			if (enclosingBlocks.Count > 0)
			{
				int i;
				BlockInfo block;
				for (i = enclosingBlocks.Count - 1; i >= 0; i--)
				{
					block = enclosingBlocks[i];
					if (block.Type == blockType)
						return false;
					if (block.Type == BlockType.ForBlock || block.Type == BlockType.DoBlock || block.Type == BlockType.WhileBlock)
						break;
				}
				ConversionNotes.Add(NoteType.ContinueStatementNotMatchingImmediatelyEnclosingBlock);

				int labelNumber = 0;
				for (int j = enclosingBlocks.Count - 1; j >= 0; j--)
				{
					BlockInfo matchingBlock = enclosingBlocks[j];
					if (matchingBlock.Type == blockType)
					{
						matchingBlock.HasContinue = true;
						if (matchingBlock.ContinueLabelNumber == 0)
						{
							continueLabelCounter = continueLabelCounter + 1;
							matchingBlock.ContinueLabelNumber = continueLabelCounter;
						}
						labelNumber = matchingBlock.ContinueLabelNumber;
						break;
					}
				}

				if (App.Language == CodeLanguage.JavaCode)
					TextParser.Replace(ref text, continueStatement, "continue ContinueLabel" + labelNumber.ToString(), false);
				else
					TextParser.Replace(ref text, continueStatement, "goto ContinueLabel" + labelNumber.ToString(), false);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Acts only when target has a type name and the character at startPos is '='. A second '='
		/// right after it marks a comparison, which is skipped.
		/// </summary>
		internal static void AddCastForAssignment(ref string text, CastTarget target, int startPos)
		{
			if (target.TypeName.Length > 0 && startPos < text.Length && TextParser.Ch(text, startPos) == '=')
			{
				int equalsPos = text.IndexOf('=', startPos);
				if (TextParser.Ch(text, equalsPos + 1) != '=')
				{
					string right = TextSpanFinder.FindExpressionRight(text, equalsPos, StatementSpanType.None).Trim();
					if (right.Length > 0)
					{
						// The trimmed right side is searched for from the '=' onward, so the cast
						// lands right before its first character.
						int rightStart = StringMethods.IndexOf(text, right, equalsPos);
						int rightEnd = rightStart + right.Length;
						if (text.Substring(rightEnd).TrimStart(new char[0]).StartsWith(__OperatorConstants.Is + " ", StringComparison.Ordinal))
							return;

						string valueType, valueTypeSuffix, remainder;
						// Casts only a plain value expression with no remainder whose rank from
						// its suffix equals target.Rank and for which NeedsCast accepts the pair.
						// A right side followed by 'is' has already returned above.
						if (TypeExpressionUtil.IsValueExpression(right, false, out valueType, out valueTypeSuffix, out remainder) && remainder.Length == 0 && TypeNameUtil.GetRank(valueTypeSuffix) == target.Rank && TypeExpressionUtil.NeedsCast(valueType, target.TypeName))
							text = text.Insert(rightStart, "(" + target.CastType + ")");
					}
				}
			}
		}

		/// <summary>
		/// Does nothing while a script chunk or a method on the fly is being converted. Otherwise
		/// it may cast the text at startPos to the type of an assignment target on its left, and
		/// may cast a value assigned after startOfUnhandledChunk to typeName.
		/// </summary>
		internal static void ConvertStatementsInvolvingSpecialGenericMethodCalls(ref string text, string typeName, string otherTypeName, ref int startPos, ref int startOfUnhandledChunk)
		{
			if (ScriptConversion.ConvertingAScriptChunk)
				return;

			if (MethodConversion.ConvertingMethodOnTheFly)
				return;

			if (startPos > 0)
			{
				char ch = TextParser.CharAt(text, startPos - 1);

				// The character just before startPos must be a plain assignment '=', not the end
				// of '==' or '!='.
				if (ch == '=' && !text.Substring(0, startPos).TrimEnd(new char[0]).EndsWith("==", StringComparison.Ordinal) && !text.Substring(0, startPos).TrimEnd(new char[0]).EndsWith("!=", StringComparison.Ordinal))
				{
					// Skipped when the text at startOfUnhandledChunk continues with '.'.
					if ((startOfUnhandledChunk == text.Length) || (text[startOfUnhandledChunk] != '.'))
					{
						int pos = text.LastIndexOf('=', startPos - 1);
						string expr = TextSpanFinder.FindExpressionLeft(text, pos, StatementSpanType.None).Trim();
						string targetType, targetTypeSuffix, remainder;

						// The cast uses the left side's inferred type, and only when that type
						// differs from typeName and is not in the object category.
						if (TypeExpressionUtil.IsValueExpression(expr, true, out targetType, out targetTypeSuffix, out remainder) && targetType != typeName && TypeExpressionUtil.GetTypeCategory(targetType) != TypeCategory.Object)
						{
							string cast = "(" + targetType + ")";
							text = text.Insert(startPos, cast);
							// Both indexes move forward by the cast length so they point at the
							// same text as before the insert. The check below depends on
							// startOfUnhandledChunk having been shifted.
							startPos = startPos + cast.Length;
							startOfUnhandledChunk = startOfUnhandledChunk + cast.Length;
						}
					}
				}
			}

			if (startOfUnhandledChunk < text.Length && TextParser.Ch(text, startOfUnhandledChunk) == '=')
			{
				int equalsPos = text.IndexOf('=', startOfUnhandledChunk);
				string value = text.Substring(equalsPos + 1).Trim().TrimEnd(new char[] { ';' });
				string valueType, valueTypeSuffix, valueRemainder;

				// The assigned value, without a trailing ';', gets a '(typeName)' cast when its
				// type differs from typeName and TypeConversionRules finds it not implicitly
				// convertible at its rank.
				if (TypeExpressionUtil.IsValueExpression(value, true, out valueType, out valueTypeSuffix, out valueRemainder) && valueType != typeName)
				{
					int rank = TypeNameUtil.GetRank(valueTypeSuffix);
					if (!TypeConversionRules.IsImplicitlyConvertible(valueType, rank, typeName))
					{
						// The value is searched for from just after the '=', so the cast goes
						// right before it.
						int valuePos = StringMethods.IndexOf(text, value, equalsPos + 1);
						text = text.Insert(valuePos, "(" + typeName + ")");
					}
				}
			}
		}
	}
}
