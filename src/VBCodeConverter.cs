/*
 * Rewrites single lines of Visual Basic source into Java or C-family syntax, editing a string
 * buffer passed by reference and branching on App.OutputType. Character indexing (.Chars(i), a
 * string literal followed by (i), or a string-method call followed by (i)) becomes a charAt call
 * or an indexer. A For...To...Step header becomes a C-style for header, with the loop tail
 * appended. IIf calls become ?? or ?: expressions. Assignment lines are post-processed to fold
 * powers of two, Asc calls and literal narrowing casts, with castAssignment choosing the Java call
 * form or the = form. Search loops restart past each edit, because inserting or removing text
 * shifts every later index.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal static partial class VBCodeConverter
{
	/// <summary>
	/// Runs three independent passes over the buffer, in order: .Chars(i) accessors, string
	/// literals followed by (i), and listed string methods whose call is followed by (i). Java
	/// output gets .charAt( and other outputs get an indexer through
	/// IndexerConverter.convertToIndexer. In every pass, only a single non-empty argument in the
	/// indexing brackets triggers a rewrite.
	/// </summary>
	internal static void convertVisualBasicSpecificMethodsAndPropertiesToJavaEquivalents(ref string buffer)
	{
		// Every pattern handled below contains a round bracket, so a line without one is returned
		// unchanged.
		if (buffer.IndexOf('(') == -1)
			return;

		//expression.Chars(i) to expression.charAt(i) or expression[i]
		if (buffer.IndexOf('.') > -1)
		{
			int pos = -1;
			// The length guard ends the scan once pos reaches the last character, so pos + 1 never
			// starts a search beyond the buffer.
			while ((buffer.Length > (pos + 1)) && ((pos = StringHelper.IndexOf(buffer, ".Chars", pos + 1, false, false, false)) > -1))
			{
				int endBracketPos = -1;
				// The accessor must be followed directly by '('; text such as .CharsX or .Chars
				// with a space before the bracket is skipped.
				if (StringHelper.getCharAt(buffer, pos + ".Chars".Length) == '(')
				{
					// Despite its name, this holds the index of the opening '(' of the accessor's
					// argument list.
					endBracketPos = buffer.IndexOf('(', pos);
					string arg = BracketHelper.getTextBetweenBrackets(buffer, endBracketPos, EndStopType.Round).Trim();
					// A call such as s.Chars(1, 2) has two arguments after the split, so it is
					// left untouched.
					if ((arg.Length > 0) && StringHelper.split(arg, ',', false).Length == 1)
					{
						//copy left-hand (source) expression
						string leftExpression = ExpressionHelper.getLeftSideExpression(buffer, pos, ExpressionSide.None);

						if (leftExpression.Length > 0)
						{
							// The start of the source expression is found by searching backwards
							// from the accessor for the left-hand expression text.
							int start = TextSearch.lastIndexOf(buffer, leftExpression, pos);
							int end = BracketHelper.getClosingBracketIndex(buffer, endBracketPos, EndStopType.Round);
							int posBehindExpression = end + 1;
							string charType = TypeHelper.getTypeName(VariableTypeName.Char);
							// start and posBehindExpression are passed by ref, so the inline
							// conversion may rewrite that range and move both positions; pos and
							// the bracket index are therefore searched again below.
							CharConverter.convertCharObjectToTargetMethodsForInline(ref buffer, new TypeData(charType, "", ""), "", ref start, ref posBehindExpression);

							//set position of next search
							pos = TextSearch.IndexOf(buffer, ".Chars", start + leftExpression.Length);
							//set endBracketPosition of next method name to convert, so we do not have to find the position again
							endBracketPos = buffer.IndexOf('(', pos);
						}

						// In Java output only the six characters of .Chars are swapped, so
						// s.Chars(i) becomes s.charAt(i) and the brackets stay as they are.
						if (App.OutputType == OutputType.JavaCode)
						{
							//expression.Chars(i) to expression.charAt(i)
							StringHelper.replaceCharInRange(ref buffer, pos, ".Chars".Length, ".charAt");
						}
						else
						{
							//expression.Chars(i) to expression[i]
							IndexerConverter.convertToIndexer(ref buffer, endBracketPos, 1);
							// The indexer conversion runs first because the bracket lies behind
							// pos; removing .Chars first would shift the bracket six characters to
							// the left and make endBracketPos stale.
							buffer = buffer.Remove(pos, ".Chars".Length);
						}
					}
				}
			}
		}


		//"text"(i) to "text".charAt(i) or "text"[i]
		int parenQuotePos = -1;
		// Matches a closing quote directly followed by '(', for example "abc"(1). After the
		// rewrite that pair no longer appears at this position, so the scan moves forward.
		while ((parenQuotePos = TextSearch.IndexOf(buffer, "\"(", parenQuotePos + 1)) > -1)
		{
			int bracketPos = parenQuotePos + 1;
			// A '(' that still lies inside a string literal is text, not an indexing bracket, so
			// it is skipped.
			if (!StringHelper.isInString(buffer, bracketPos))
			{
				if (App.OutputType == OutputType.JavaCode)
				{
					buffer = buffer.Insert(bracketPos, ".charAt");
				}
				else
				{
					IndexerConverter.convertToIndexer(ref buffer, bracketPos, 1);
				}
			}
		}

		// Handles a parameterless method whose result is indexed, for example s.Trim()(0), which
		// becomes s.Trim().charAt(0) or s.Trim()[0].
		foreach (String methodName in TypeHelper.PARAMETERLESS_STRING_METHODS)
		{
			int objectMethodPosition = -1;
			while ((objectMethodPosition = StringHelper.IndexOf(buffer, methodName + "(", objectMethodPosition + 1)) > -1)
			{
				// Only matches that MemberResolver.isPositionNaming accepts are converted; other
				// occurrences of the name are skipped.
				if (MemberResolver.isPositionNaming(buffer, objectMethodPosition))
				{
					int endBracketPos = buffer.IndexOf('(', objectMethodPosition);

					//must not have any arguments
					if (BracketHelper.getTextBetweenBrackets(buffer, endBracketPos, EndStopType.Round).Trim().Length == 0)
					{
						//look for trailing (
						int end = BracketHelper.getClosingBracketIndex(buffer, endBracketPos, EndStopType.Round);
						// There must be a character after the closing bracket before it can be
						// checked for a second '('.
						if ((end > -1) && ((end + 1) < buffer.Length))
						{
							if (StringHelper.getCharAt(buffer, end + 1) == '(')
							{
								// Because of the check above, this is end + 1, the opening bracket
								// of the indexing argument.
								int space = buffer.IndexOf('(', end + 1);

								//must have exactly one argument
								string arg = BracketHelper.getTextBetweenBrackets(buffer, space, EndStopType.Round).Trim();
								if ((arg.Length > 0) && StringHelper.split(arg, ',', false).Length == 1)
								{
									if (App.OutputType == OutputType.JavaCode)
									{
										//expression.method().charAt(<argument>)
										buffer = buffer.Insert(space, ".charAt");
									}
									else
									{
										//expression.method()[<argument>]
										IndexerConverter.convertToIndexer(ref buffer, space, 1);
									}
								}
							}
						}
					}
				}
			}
		}

		// Same as the previous pass, but the first bracket must hold arguments; for example
		// s.Substring(2)(0) becomes s.Substring(2).charAt(0) or s.Substring(2)[0].
		foreach (String methodName in TypeHelper.STRING_METHODS_WITH_ARGUMENTS)
		{
			int objectMethodPosition = -1;
			while ((objectMethodPosition = StringHelper.IndexOf(buffer, methodName + "(", objectMethodPosition + 1)) > -1)
			{
				if (MemberResolver.isPositionNaming(buffer, objectMethodPosition))
				{
					int endBracketPos = buffer.IndexOf('(', objectMethodPosition);

					//must have one or more arguments
					if (BracketHelper.getTextBetweenBrackets(buffer, endBracketPos, EndStopType.Round).Trim().Length > 0)
					{
						//look for trailing (
						int end = BracketHelper.getClosingBracketIndex(buffer, endBracketPos, EndStopType.Round);
						if ((end > -1) && ((end + 1) < buffer.Length))
						{
							if (StringHelper.getCharAt(buffer, end + 1) == '(')
							{
								//check for exactly one argument
								int paren = buffer.IndexOf('(', end + 1);
								string arg = BracketHelper.getTextBetweenBrackets(buffer, paren, EndStopType.Round).Trim();
								if ((arg.Length > 0) && StringHelper.split(arg, ',', false).Length == 1)
								{
									if (App.OutputType == OutputType.JavaCode)
									{
										//expression.method(<arguments>).charAt(<argument>)
										buffer = buffer.Insert(paren, ".charAt");
									}
									else
									{
										//expression.method(<arguments>)[<argument>]
										IndexerConverter.convertToIndexer(ref buffer, paren, 1);
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds a For header into for (init; condition; update). The out parameter step actually
	/// receives the limit (the text after To), while vstCondStep holds the Step value. leftSide
	/// receives the declared or inferred type of the loop variable.
	/// </summary>
	internal static void convertToInitialLoopValueAssignments(ref string buffer, List<string> lines, int currLine, StringBuilder tailAdditionCheck, out string leftSide, out string step)
	{
		int @var = StringHelper.indexOfWord(buffer, ParserConstants.FOR + " ", 0);
		int equals = buffer.IndexOf('=');
		int to = StringHelper.IndexOf(buffer, " " + ParserConstants.TO + " ", 0);
		int step1 = StringHelper.IndexOf(buffer, " " + ParserConstants.STEP + " ", 0);
		// For "For i = 1 To 10 Step 2": @var is 0, equals is 6, to is 9 and step1 is 15. The text
		// from @var + 3 up to equals gives "i", from to + 3 up to step1 gives "10", and from step1
		// + 5 gives "2".
		int nextVarLength = equals - (@var + 3);
		int initalValueLength = to - (equals + 1);
		bool isCompilerDeclared;
		bool isDeclaredStepValue = false;
		string nextVar = buffer.Substring(@var + 3, nextVarLength).Trim();
		string initalValue = buffer.Substring(equals + 1, initalValueLength).Trim();
		int vst_NewVarPos = StringHelper.IndexOf(nextVar, ParserConstants.AS, 0);
		// An As clause that does not start the variable text declares the variable in the header.
		// "i As Integer" yields the converted type in leftSide, and the removal cuts the space,
		// As, the following space and the type text, leaving "i".
		if (vst_NewVarPos > 0)
		{
			leftSide = MemberResolver.convertTypeName(nextVar.Substring(vst_NewVarPos + ParserConstants.AS.Length + 1));
			nextVar = nextVar.Remove(vst_NewVarPos - 1, 2 + ParserConstants.AS.Length + nextVar.Substring(vst_NewVarPos + ParserConstants.AS.Length + 1).Length);
			isCompilerDeclared = true;

			leftSide = StringFormatter.trimEnd(leftSide);
			MethodParserStatic.parsePostfixOperators(nextVar, "", false, ParserConstants.FOR_DECLARATION_TYPE_SIGN, leftSide, "", "", false, false, false, false, false, false, false, false, false, false, false);
		}
		else
		{
			leftSide = MethodParserStatic.getExpressionDataType(nextVar);
			// When no type can be found for a plain variable (no member access), the header
			// declares it with ParserConstants.VAR.
			if ((leftSide.Length == 0) && (nextVar.IndexOf('.') == -1))
			{
				//Undetermined Type in ForBlock:
				isDeclaredStepValue = true;
			}
			isCompilerDeclared = false;
		}

		string vstCondStep;
		// Without a Step clause step1 is below to, so the whole rest of the line is the limit and
		// the update defaults to ++ with a <= condition.
		if (step1 > to)
		{
			int vstDiff = step1 - (to + 3);
			step = buffer.Substring(to + 3, vstDiff).Trim();
			vstCondStep = buffer.Substring(step1 + 5).Trim();
		}
		else
		{
			step = buffer.Substring(to + 3).Trim();
			vstCondStep = "";
		}

		string nextVarPadding = "".PadLeft(@var, ' ');
		string condSeparator;
		string stepexpression = "";
		VariableTypeName initialType;
		VariableTypeName limitType;
		// A negative step counts down, so the condition becomes >=; Step -1 yields i-- and Step -3
		// yields i -= 3.
		if (vstCondStep.Length > 0 && vstCondStep[0] == '-')
		{
			vstCondStep = vstCondStep.TrimStart('-').Trim();
			if (vstCondStep == "1")
			{
				stepexpression = nextVar + "--";
			}
			else
			{
				stepexpression = nextVar + " -= " + vstCondStep;
			}
			condSeparator = " >= ";
		}
		else
		{
			condSeparator = " <= ";
			// An explicit positive step has any leading '+' stripped; only exactly 1 becomes ++.
			if (vstCondStep.Length > 0)
			{
				vstCondStep = vstCondStep.TrimStart('+').Trim();
				if (vstCondStep == "1")
				{
					stepexpression = nextVar + "++";
				}
				else
				{
					stepexpression = nextVar + " += " + vstCondStep;
					// A step that is not an integer literal has unknown sign. The condition is
					// flipped only when both bounds are int literals and the start exceeds the
					// limit, and a conversion issue is recorded in either case.
					if (!ParserRegex.isNumericInteger(vstCondStep))
					{
						//If we have "var = 2 To 0 Step x", produce "for(var = 2; var >= 0; var += x)"
						if (ParserRegex.isNumericInteger(initalValue, out initialType) && ParserRegex.isNumericInteger(step, out limitType) && (initialType == VariableTypeName.Int) && (limitType == VariableTypeName.Int) && (ParserRegex.parseInt(initalValue) > ParserRegex.parseInt(step)))
						{
							condSeparator = " >= ";
						}
						StatementConverter.addConversionIssue(ConversionIssue.StepIncrementNotConfirmedPositive);
					}
				}
			}
			else
			{
				stepexpression = nextVar + "++";
			}
		}

		//"To n - 1" becomes "< n", "To n + 1" becomes "> n"
		if (step[step.Length - 1] == '1')
		{
			// The sign must sit directly before the final 1, so "n-1" is shortened to "i < n"
			// while "n - 1" keeps its <= comparison. LastIndexOf cuts at the last matching sign.
			if ((condSeparator == " <= ") && StringHelper.charAtOrNull(step, step.Length - 2) == '-')
			{
				int vstCond = step.LastIndexOf('-');
				if (condSeparator == " <= ")
				{
					condSeparator = " < ";
					step = step.Substring(0, vstCond).TrimEnd();
				}
			}
			else if ((condSeparator == " >= ") && StringHelper.charAtOrNull(step, step.Length - 2) == '+')
			{
				int vstCond = step.LastIndexOf('+');
				if (condSeparator == " >= ")
				{
					condSeparator = " > ";
					step = step.Substring(0, vstCond).TrimEnd();
				}
			}
		}

		step = ExpressionHelper.expandExpressions(step);
		// The header has three shapes: with the As type declared, with ParserConstants.VAR for an
		// undetermined type, or with an existing variable and no declaration.
		if (isCompilerDeclared)
		{
			buffer = nextVarPadding + ParserConstants.FOR + " (" + leftSide + " " + nextVar + " = " + initalValue + "; " + nextVar + condSeparator + step + "; " + stepexpression + ")";
		}
		else if (isDeclaredStepValue)
		{
			buffer = nextVarPadding + ParserConstants.FOR + " (" + ParserConstants.VAR + " " + nextVar + " = " + initalValue + "; " + nextVar + condSeparator + step + "; " + stepexpression + ")";
		}
		else
		{
			buffer = nextVarPadding + ParserConstants.FOR + " (" + nextVar + " = " + initalValue + "; " + nextVar + condSeparator + step + "; " + stepexpression + ")";
		}

		int vst_pos = LoopAnalyzer.findLoopEnd(lines, currLine);
		// The loop tail is appended only when LoopAnalyzer finds the end of this loop in lines.
		if (vst_pos > -1)
		{
			appendLoopTail(buffer, lines, currLine, vst_pos, tailAdditionCheck);
		}
	}

	/// <summary>
	/// First reduces Microsoft.VisualBasic.Interaction.IIf( calls with exactly three arguments to
	/// the capitalized IIf name. It then rewrites each IIf call with non-empty arguments: two
	/// arguments become a null-coalescing or null-check expression, three become a ternary, and any
	/// other count is left unchanged.
	/// </summary>
	internal static void spaceOutIIfs(ref string buffer)
	{
		//convert Microsoft.VisualBasic.Interaction.IIf to IIf
		if (buffer.IndexOf('(') == -1)
		{
			return;
		}
		// A buffer no longer than the qualified name cannot hold the name plus its bracket, so the
		// qualified pass is skipped.
		if (buffer.Length > "Microsoft.VisualBasic.Interaction.IIf".Length)
		{
			int posMs = -1;
			while ((buffer.Length > (posMs + 1)) && ((posMs = StringHelper.indexOfWord(buffer, "Microsoft.VisualBasic.Interaction.IIf(", posMs + 1)) > -1))
			{
				// The search text ends with '(', so the index right after the name is that
				// bracket.
				int openBr = posMs + "Microsoft.VisualBasic.Interaction.IIf".Length;
				string args = BracketHelper.getTextBetweenBrackets(buffer, openBr, EndStopType.Round).Trim();
				if (args.Length != 0)
				{
					string[] argArray = StringHelper.split(args, ',', false);
					if (argArray.Length == 3)
					{
						StringHelper.replaceCharInRange(ref buffer, posMs, "Microsoft.VisualBasic.Interaction.IIf".Length, StringHelper.capitalize(ParserConstants.IIF));
					}
				}
			}
		}

		//convert IIf
		if (StringHelper.IndexOf(buffer, StringHelper.capitalize(ParserConstants.IIF), 0, false, true, false) == -1)
		{
			return;
		}

		// When IIfMethodChangeRequired reports true, IIf calls are left as method calls.
		if (MethodParserStatic.IIfMethodChangeRequired(StringHelper.capitalize(ParserConstants.IIF)))
		{
			return;
		}

		int pos = -1;
		while ((buffer.Length > (pos + 1)) && ((pos = StringHelper.indexOfWord(buffer, StringHelper.capitalize(ParserConstants.IIF) + "(", pos + 1, false, true, false)) > -1))
		{
			int openBr = buffer.IndexOf('(', pos);
			string args = BracketHelper.getTextBetweenBrackets(buffer, openBr, EndStopType.Round);
			if (args.Trim().Length != 0)
			{
				int closingBr = BracketHelper.getClosingBracketIndex(buffer, openBr, EndStopType.Round);
				string[] argArray = StringHelper.split(args, ',', false);
				bool vst_ParenthesisNeeded = true;
				char vst_char;
				// The result is wrapped in parentheses unless the wrapping would be redundant, so
				// pos 0 always keeps them.
				if (pos > 0)
				{
					vst_char = StringHelper.charAtOrNull(buffer, pos - 1);
					if (vst_char == '=')
					{
						int vst_equalsPos = buffer.LastIndexOf('=', pos - 1);
						// The '=' must directly precede IIf and must not be part of == or !=.
						// "x=IIf(a,b,c);" becomes "x=a ? b : c;", while "x = IIf(...)" has a space
						// before IIf and keeps the parentheses.
						if (vst_equalsPos > 0 && buffer[vst_equalsPos - 1] != '=' && buffer[vst_equalsPos - 1] != '!')
						{
							// Trailing semicolons are trimmed first, so the IIf must end the
							// statement for the parentheses to be dropped.
							if (closingBr == buffer.TrimEnd(';').Length - 1)
							{
								vst_ParenthesisNeeded = false;
							}
						}
					}
					else if (vst_char == '(')
					{
						// In "f(IIf(a,b,c))" the bracket before IIf closes right after the IIf's
						// own closing bracket, so the result is already enclosed and becomes "f(a
						// ? b : c)".
						int vst_leftParenPos = buffer.LastIndexOf('(', pos - 1);
						if (BracketHelper.getClosingBracketIndex(buffer, vst_leftParenPos, EndStopType.Round) == closingBr + 1)
						{
							vst_ParenthesisNeeded = false;
						}
					}
				}

				switch (argArray.Length)
				{
					case 2:
							//convert IIf(A,B) to (A ?? B) or (A != null ? A : B)
						string arg;
						// C# output uses ??, so IIf(a, b) becomes (a ?? b); other outputs test the
						// first argument against ParserConstants.NULL and repeat it in the true
						// branch.
						if (App.OutputType == OutputType.CSharpCode)
						{
							arg = (vst_ParenthesisNeeded ? "(" : "") + argArray[0].Trim() + " ?? " + argArray[1].Trim() + (vst_ParenthesisNeeded ? ")" : "");
						}
						else if (ExpressionHelper.needsParentheses(argArray[0].Trim()))
						{
							arg = (vst_ParenthesisNeeded ? "(" : "") + "(" + argArray[0].Trim() + ") != " + ParserConstants.NULL + " ? " + argArray[0].Trim() + " : " + argArray[1].Trim() + (vst_ParenthesisNeeded ? ")" : "");
						}
						else
						{
							arg = (vst_ParenthesisNeeded ? "(" : "") + argArray[0].Trim() + " != " + ParserConstants.NULL + " ? " + argArray[0].Trim() + " : " + argArray[1].Trim() + (vst_ParenthesisNeeded ? ")" : "");
						}
						StringHelper.replaceCharInRange(ref buffer, pos, 1 + closingBr - pos, arg);
						break;
					case 3:
						// A ternary on its own is not a statement, so an IIf that starts the line
						// is assigned to GeneratedNames.TEST_VARIABLE. The insertion shifts the
						// call to the right, so pos, openBr and closingBr are found again.
						if (buffer.Substring(0, pos).Trim().Length == 0)
						{
							buffer = StringHelper.getLeadingWhitespace(buffer) + ParserConstants.VAR + " " + GeneratedNames.TEST_VARIABLE + " = " + buffer.TrimStart();
							//search in buffer again to set new correct pos:
							pos = StringHelper.indexOfWord(buffer, StringHelper.capitalize(ParserConstants.IIF) + "(", pos + 1, false, true, false);
							openBr = pos + ParserConstants.IIF.Length;
							closingBr = BracketHelper.getClosingBracketIndex(buffer, openBr, EndStopType.Round);
						}

						if (ExpressionHelper.needsParentheses(argArray[0].Trim()))
						{
							arg = (vst_ParenthesisNeeded ? "(" : "") + "(" + argArray[0].Trim() + ") ? " + argArray[1].Trim() + " : " + argArray[2].Trim() + (vst_ParenthesisNeeded ? ")" : "");
						}
						else
						{
							arg = (vst_ParenthesisNeeded ? "(" : "") + argArray[0].Trim() + " ? " + argArray[1].Trim() + " : " + argArray[2].Trim() + (vst_ParenthesisNeeded ? ")" : "");
						}
						StringHelper.replaceCharInRange(ref buffer, pos, 1 + closingBr - pos, arg);
						break;
				}
			}
		}
	}

	/// <summary>
	/// For Java output the value is passed as a call argument, so ("x", "(int)5") gives
	/// "x((int)5)"; other outputs give "x = (int)5".
	/// </summary>
	private static string castAssignment(string leftExpr, string value)
	{
		if (App.OutputType == OutputType.JavaCode)
		{
			return leftExpr + "(" + value + ")";
		}
		return leftExpr + " = " + value;
	}

	/// <summary>
	/// Closes the loop by replacing the line with its indentation and "}", decrementing the indent
	/// and popping one saved position. Stack.Pop throws InvalidOperationException on an empty
	/// stack, so a position must have been pushed earlier.
	/// </summary>
	internal static void getConvertedLoopToWhileCondition(ref string code, ref BlockType loopType, ref int indentCounter, Stack<string> loopToWhilePositions, List<string> nestedNextVars, ref int nestedVarsCount)
	{
		code = StringHelper.getLeadingWhitespace(code) + "}";
		loopType = BlockType.ForBlock;
		indentCounter = indentCounter - 1;
		loopToWhilePositions.Pop();
	}

	/// <summary>
	/// Post-processes a line containing '='. Three refresh steps run in a fixed order, then powers
	/// of two are folded and references and From statements are converted. Asc calls, Java call
	/// form and literal narrowing casts are then applied to the assignment. Lines without '=' skip
	/// all of this and only receive the trailing comma check.
	/// </summary>
	internal static void _parseExtraConversionCases(ref string buffer, List<string> lines, int currLine, VariableTypeName variableType)
	{
		int eqPos = buffer.IndexOf('=');
		if (eqPos > -1)
		{
			_preRefreshDoExtraConversionCases(ref buffer, false);
			_refreshExpressionDoExtraConversionCases(ref buffer);
			_postRefreshDoExtraConversionCases(ref buffer);

			int pos_2PowerBegin = -1;
			// System.Math.Pow(2, n) with an integer literal n is replaced by its value, so Pow(2,
			// 10) becomes 1024. Any exception from the conversion leaves the call in place.
			while ((pos_2PowerBegin = StringHelper.indexOfWord(buffer, "System.Math.Pow(", pos_2PowerBegin + 1, false, true, false)) > -1)
			{
				int bracketArgBegin = buffer.IndexOf('(', pos_2PowerBegin);
				int bracketArgEnd = BracketHelper.getClosingBracketIndex(buffer, bracketArgBegin, EndStopType.Round);
				if (bracketArgEnd > -1)
				{
					string arg = BracketHelper.getTextBetweenBrackets(buffer, bracketArgBegin, bracketArgEnd).Trim();
					string[] args = StringHelper.split(arg, ',', false);
					if (args.Length == 2 && args[0].Trim() == "2")
					{
						string symbol = args[1].Trim();
						if (ParserRegex.isNumericInteger(symbol))
						{
							try
							{
								long val = (long)System.Math.Pow(2, System.Convert.ToDouble(symbol));
								StringHelper.replaceCharInRange(ref buffer, pos_2PowerBegin, 1 + bracketArgEnd - pos_2PowerBegin, val.ToString());
							}
							catch
							{
							}
						}
					}
				}
			}

			_convertAllForeignAndSystemTypeReferences(ref buffer);
			AssignmentConverter.convertVBFromStatements(ref buffer);

			// The earlier rewrites may have moved the '='; Math.Max keeps Substring valid if it is
			// gone, and in that case rightExpr becomes the whole buffer.
			eqPos = buffer.IndexOf('=');
			string rightExpr = buffer.Substring(eqPos + 1).Trim();
			string leftExpr = buffer.Substring(0, Math.Max(eqPos, 0)).TrimEnd();
			if (TextSearch.contains(rightExpr, "AscW(") || TextSearch.contains(rightExpr, "Asc("))
			{
				int pos_AscBegin = rightExpr.IndexOf('(');
				int pos_AscEnd = BracketHelper.getClosingBracketIndex(rightExpr, pos_AscBegin, EndStopType.Round);
				string ascName = rightExpr.Substring(0, pos_AscBegin).Trim();
				bool isAscCall = string.Equals(ascName, "Asc", StringComparison.OrdinalIgnoreCase) || string.Equals(ascName, "AscW", StringComparison.OrdinalIgnoreCase);
				// Only a right side that is a single Asc or AscW call, matched case-insensitively
				// and ending at its closing bracket, is replaced. A string literal argument such
				// as "A" becomes the character literal 'A'.
				if (isAscCall && (pos_AscEnd > -1) && (pos_AscEnd == rightExpr.Length - 1))
				{
					string vst_VBArg = BracketHelper.getTextBetweenBrackets(rightExpr, pos_AscBegin, pos_AscEnd);
					if (StringHelper.isStringLiteral(vst_VBArg))
					{
						vst_VBArg = "'" + vst_VBArg.Substring(1, vst_VBArg.Length - 2) + "'";
					}

					if (App.OutputType == OutputType.JavaCode)
					{
						buffer = buffer.Substring(0, eqPos).TrimEnd() + "(" + vst_VBArg + ")";
					}
					else
					{
						buffer = buffer.Substring(0, eqPos).TrimEnd() + " = " + vst_VBArg;
					}
				}
			}
			else if (App.OutputType == OutputType.JavaCode)
			{
				// Java output turns any other assignment into call form, so "x = 5" becomes
				// "x(5)".
				buffer = buffer.Substring(0, eqPos).TrimEnd() + "(" + buffer.Substring(eqPos + 1).TrimStart() + ")";
			}

			// rightExpr still holds the text from before the rewrites above, and castAssignment
			// rebuilds the buffer from leftExpr, replacing any Java or Asc form produced earlier.
			if (ParserRegex.couldBeConstant(rightExpr))
			{
				eqPos = buffer.IndexOf('=');
				bool isSplitable;
				VariableTypeName rightType = ParserRegex.getLiteralType(rightExpr, OutputType.VBCode, out isSplitable);
				if (isSplitable)
				{
					// A cast is added only when the literal's type is wider than the declared
					// type: uint, long or ulong into int, long or ulong into uint, and ulong into
					// long.
					if (variableType == VariableTypeName.Int)
					{
						if ((rightType == VariableTypeName.UnsignedInt) || (rightType == VariableTypeName.Long) || (rightType == VariableTypeName.UnsignedLong))
						{
							buffer = castAssignment(leftExpr, "(int)" + rightExpr);
						}
					}
					else if (variableType == VariableTypeName.UnsignedInt)
					{
						if ((rightType == VariableTypeName.Long) || (rightType == VariableTypeName.UnsignedLong))
						{
							buffer = castAssignment(leftExpr, "(uint)" + rightExpr);
						}
					}
					else if ((variableType == VariableTypeName.Long) && (rightType == VariableTypeName.UnsignedLong))
					{
						buffer = castAssignment(leftExpr, "(long)" + rightExpr);
					}
				}
				else
				{
					AssignmentConverter.convertSimpleNumberRighthand(ref buffer);
				}
			}
		}

		int nextLine = ExpressionHelper.getNextCodeLine(lines, currLine + 1);
		// The comma is appended unless the next code line starts with the Case word; when no code
		// line follows, no comma is added.
		if (nextLine > -1 && !StringHelper.startsWithWord(lines[nextLine].Trim(), ParserConstants.CASE))
		{
			buffer = buffer + ",";
		}
	}
}
