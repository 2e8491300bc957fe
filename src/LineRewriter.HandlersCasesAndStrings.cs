/*
 * Rewrites single lines of Visual Basic style source text into C-family syntax by editing strings
 * passed by reference. One method turns an event-handler statement into a `+=` or `-=`
 * subscription, sometimes wrapping the handler in an explicit delegate construction. Another turns
 * one Case line of a Select block into an if or else-if condition over the selected expression. A
 * third replaces comparisons against an empty string literal with `string.IsNullOrEmpty` calls.
 * The last adjusts the text that follows a field reference, covering indexing, `Replace`
 * arguments, assignment and relational operators. Whether a rewrite applies is decided through
 * type inference helpers and global settings such as target language, option flags and project
 * kind.
 */
using InstantCSharp;
using LorriVik;
internal static partial class LineRewriter {
	/// <summary>
	/// Turns a statement that starts with `keyword`, followed by `event, handler`, into `event +=
	/// handler` when keyword equals Keywords.AddHandler, and into `-=` otherwise. It returns false
	/// and leaves the statement untouched when no event expression follows the keyword or no comma
	/// follows the event.
	/// </summary>
	internal static bool _g1661(ref string statement, string keyword, int keywordIndex, bool option) {
		// Index of the keyword's last character; for a keyword of length 10 at index 0 this is 9,
		// and expression scanning starts just after it.
		int keywordEnd = keywordIndex + keyword.Length - 1;
		string eventText = GlobalMembers.GetNextExpression(statement, keywordEnd, OperatorPrecedence.None);
		if (eventText.Length == 0) {
			return false;
		}

		// The comma search begins after the event text, so commas inside the event expression
		// itself are not taken as the separator.
		int searchIndex = Extensions.IndexOfOrdinal(statement, eventText, keywordEnd) + eventText.Length;
		int commaIndex = statement.IndexOf(',', searchIndex);
		if (commaIndex == -1) {
			return false;
		}

		// A handler that already begins with `New ` is an explicit delegate construction, so only
		// the comma has to become the operator.
		string handlerText = GlobalMembers.GetNextExpression(statement, commaIndex, OperatorPrecedence.None).Trim();
		bool hasHandlerPrefix = Extensions.StartsWithOrdinal(handlerText, Keywords.New + " ");

		// Dropping the single space after the comma lets the `,New ` pattern below match, and
		// keeps `ReplaceAt` from leaving a doubled space around the operator text.
		if (commaIndex + 1 < statement.Length && statement[commaIndex + 1] == ' ') {
			statement = statement.Remove(commaIndex + 1, 1);
		}

		// After this removal and the space removal below, the event expression starts at
		// keywordIndex.
		statement = statement.Remove(keywordIndex, keyword.Length);
		if (statement[keywordIndex] == ' ') {
			statement = statement.Remove(keywordIndex, 1);
		}

		if (hasHandlerPrefix) {
			if (keyword == Keywords.AddHandler) {
				StringFunctions.ReplaceWord(ref statement, "," + Keywords.New + " ", " += " + Keywords.New + " ", false, true, false);
			} else {
				StringFunctions.ReplaceWord(ref statement, "," + Keywords.New + " ", " -= " + Keywords.New + " ", false, true, false);
			}

		} else {
			string qualifierType;
			string qualifierTypeName = "";
			string eventName;
			// The keyword has been removed, so the event is read again from just before
			// keywordIndex. It is then split at its last dot; for example `obj.Changed` yields
			// qualifier `obj` and event name `Changed`.
			string eventExpression = GlobalMembers.GetNextExpression(statement, keywordIndex - 1, OperatorPrecedence.None).Trim();
			int dotIndex = eventExpression.LastIndexOf('.');
			if (dotIndex > -1) {
				string qualifier = GlobalMembers.GetLastExpression(eventExpression, dotIndex, OperatorPrecedence.None).Trim();
				// A Keywords.This qualifier is treated like an unqualified event, with an empty
				// type.
				if (qualifier == Keywords.This) {
					qualifierType = "";
				} else {
					string unusedText;
					TypeInference.TryGetExpressionType(qualifier, true, out qualifierType, out qualifierTypeName, out unusedText);
					// When the qualifier's type can't be inferred but the scope has delegates for
					// it, the qualifier text itself is used as the type.
					if (qualifierType.Length == 0 && CodeDetailsPass.ScopeHasDelegates(qualifier)) {
						qualifierType = qualifier;
					}
				}
				eventName = eventExpression.Substring(dotIndex + 1);
			} else {
				qualifierType = "";
				eventName = eventExpression;
			}

			string operatorText;
			if (keyword == Keywords.AddHandler) {
				operatorText = " += ";
			} else {
				operatorText = " -= ";
			}

			// With an AddressOf handler, the separator is the last comma before AddressOf.
			// Otherwise it is the first comma after the event text.
			int handlerIndex = StringFunctions.IndexOfUnqualifiedWord(statement, Keywords.AddressOf + " ", 0);
			int replaceIndex;
			if (handlerIndex > -1) {
				replaceIndex = statement.LastIndexOf(',', handlerIndex);
			} else {
				searchIndex = Extensions.IndexOfOrdinal(statement, eventText, 0) + eventText.Length;
				replaceIndex = statement.IndexOf(',', searchIndex);
			}

			if (handlerIndex > -1) {
				string handlerName;
				string delegateName = "";
				handlerName = IdentifierHelper.GetLeadingQualifiedIdentifier(statement.Substring(handlerIndex + Keywords.AddressOf.Length + 1));
				// `AddressOf New` leaves nothing to wrap, so only the operator is substituted.
				if (handlerName == Keywords.New) {
					StringFunctions.ReplaceAt(ref statement, replaceIndex, 1, operatorText);
				} else if (StringFunctions.EqualsIgnoreCase(eventName, "Shutdown") && StringFunctions.EndsWithWord(handlerName, "AutoSaveSettings") && StringFunctions.EqualsIgnoreCase(PreprocessDirectiveStack.GetTypeName(), "Settings")) {
					delegateName = "Microsoft.VisualBasic.ApplicationServices.ShutdownEventHandler";
				} else {
					// Outside legacy projects the handler is attached bare. Only legacy projects
					// look up a delegate type from the qualifier type, its type argument count,
					// the event name and the handler name.
					if (!ProjectFileUtilities.IsLegacyProject) {
						StringFunctions.ReplaceAt(ref statement, replaceIndex, 1, operatorText);
					} else {
						delegateName = cGeneral2.GetEventDelegateType(qualifierType, StaticVars.GetTypeArgumentCount(qualifierTypeName), eventName, handlerName);
					}
				}

				// Trace: `Click,AddressOf OnClick` becomes `Click += new D(AddressOf OnClick)`,
				// and the removal at the end of the method turns it into `Click += new
				// D(OnClick)`.
				if (delegateName.Length > 0) {
					StringFunctions.ReplaceAt(ref statement, replaceIndex, 1, operatorText + Keywords.New + " " + delegateName + "(");
					statement = statement + ")";
				}
			} else {
				StringFunctions.ReplaceAt(ref statement, replaceIndex, 1, operatorText);
			}
		}

		// Every remaining `AddressOf ` is removed, on every path, including those that only
		// replaced the comma.
		StringFunctions.ReplaceWord(ref statement, Keywords.AddressOf + " ", "", false);
		return true;
	}

	/// <summary>
	/// Rewrites one Case line in place into a condition that tests selectExpression, with prefix
	/// placed in front. The first case opens an If and later cases an else-if. Case Else is
	/// recognised only when isFirstCase is false; it becomes a plain Else and sets isCaseElse.
	/// </summary>
	internal static void _g1662(ref string caseLine, string selectExpression, bool isFirstCase, string prefix, out bool isCaseElse) {
		string condition = "";
		// Comma-separated clauses are OR-ed together, and each is wrapped in its own parentheses
		// when there is more than one. For select `x` and `Case 1 To 5, 7`, the result ends in
		// `((x >= 1 && x <= 5) || (x == 7))`.
		string[] clauses = StringFunctions.SplitOutsideBrackets(caseLine, ',', true);
		isCaseElse = false;
		if (isFirstCase) {
			condition = prefix + Keywords.If + " (";
		} else {
			// This check runs only for later cases, so a first case that is Case Else still goes
			// through clause conversion.
			if (StringFunctions.EqualsIgnoreCase(caseLine.Trim(), Keywords.CaseElse)) {
				isCaseElse = true;
				caseLine = prefix + Keywords.Else;
				return;
			}

			condition = prefix + Keywords.CSharpElseIf + " (";
		}

		for (int i = 0; i < clauses.Length; i++) {
			string clause = clauses[i];
			if (i == 0) {
				// Only the first clause carries the Case keyword, written either with a space or
				// directly followed by a parenthesis.
				StringFunctions.ReplaceWord(ref clause, Keywords.Case + " ", "", false);
				StringFunctions.ReplaceWord(ref clause, Keywords.Case + "(", "(", false);
			}

			clause = clause.Trim();
			if (i > 0) {
				condition += " || ";
			}

			if (clauses.Length > 1) {
				condition += "(";
			}

			// The space-delimited `To` marks a range. Requiring an index above zero means a lower
			// bound must come before it.
			int rangeIndex = StringFunctions.IndexOfInCode(clause, " " + Keywords.To + " ", 0);

			string lowerBound;
			string upperBound;
			if (rangeIndex > 0) {
				lowerBound = clause.Substring(0, rangeIndex).Trim();
				// The offset skips the keyword and its trailing space; the leading space of the
				// separator is removed by Trim.
				upperBound = clause.Substring(rangeIndex + Keywords.To.Length + 1).Trim();
				string current = condition;
				condition = current + selectExpression + " >= " + lowerBound + " && " + selectExpression + " <= " + upperBound;
			} else if (StringFunctions.StartsWithWord(clause, Keywords.Is)) {
				string comparisonOperator;
				// Two-character operators are tested before their one-character prefixes, so `<=`
				// is not read as `<`, and `=` is tested last. With no operator found, `Is` itself
				// becomes the operator.
				if (Extensions.IndexOfOrdinal(clause, "<>") > -1) {
					comparisonOperator = "<>";
				} else if (Extensions.IndexOfOrdinal(clause, "<=") > -1) {
					comparisonOperator = "<=";
				} else if (clause.IndexOf('<') > -1) {
					comparisonOperator = "<";
				} else if (Extensions.IndexOfOrdinal(clause, ">=") > -1) {
					comparisonOperator = ">=";
				} else if (clause.IndexOf('>') > -1) {
					comparisonOperator = ">";
				} else if (clause.IndexOf('=') > -1) {
					comparisonOperator = "=";
				} else {
					comparisonOperator = "";
				}

				string comparedValue;
				if (comparisonOperator.Length == 0) {
					// The offset assumes a single character between `Is` and the value. For `Is >
					// 3`, Substring(4) gives ` 3`, and Trim leaves `3`.
					comparedValue = clause.Substring(1 + Keywords.Is.Length).Trim();
					comparisonOperator = "Is";
				} else {
					comparedValue = clause.Substring(1 + Keywords.Is.Length + comparisonOperator.Length).Trim();
				}

				string current = condition;
				condition = current + selectExpression + " " + comparisonOperator + " " + comparedValue;
			} else if (StringFunctions.IndexOfInCode(clause, '=', 0, false) > -1 || StringFunctions.IndexOfInCode(clause, '<', 0, false) > -1 || StringFunctions.IndexOfInCode(clause, '>', 0, false) > -1 || StringFunctions.IndexOfUnqualifiedWord(clause, "IsNot", 0, false, true, false) > -1 || StringFunctions.IndexOfUnqualifiedWord(clause, "Is", 0, false, true, false) > -1) {
				condition = condition + selectExpression + " == (" + clause + ")";
			} else {
				if (!Extensions.StartsWith(clause, '(')) {
					// An unbracketed clause using And, Or or Xor is parenthesised, so the equality
					// covers the whole clause rather than only its first operand.
					if (StringFunctions.IndexOfUnqualifiedWord(clause, Keywords.And, 0) > -1 || StringFunctions.IndexOfUnqualifiedWord(clause, Keywords.Or, 0) > -1 || StringFunctions.IndexOfUnqualifiedWord(clause, Keywords.Xor, 0) > -1) {
						clause = "(" + clause + ")";
					}
				}

				condition = condition + selectExpression + " == " + clause;
			}

			if (clauses.Length > 1) {
				condition += ")";
			}
		}

		// The closing parenthesis matches the one opened after If or else-if.
		caseLine = condition + ")";
	}

	/// <summary>
	/// Replaces `operand == ""` and `operand != ""` with `string.IsNullOrEmpty` calls, but only
	/// when the operand's inferred type is String. Lines without any `=` return unchanged.
	/// </summary>
	internal static void _g1663(ref string line) {
		if (line.IndexOf('=') == -1) {
			return;
		}

		// The String.Empty and Equals forms are normalised to `== ""` or `!= ""` only when the
		// line contains a dot, so the loops below can handle them.
		if (line.IndexOf('.') > -1) {
			StringFunctions.ReplaceWord(ref line, "System.String.Empty", "String.Empty", true, false, false);
			StringFunctions.ReplaceWord(ref line, "== String.Empty", "== \"\"", true, false, false);
			StringFunctions.ReplaceWord(ref line, "==String.Empty", "== \"\"", true, false, false);
			StringFunctions.ReplaceWord(ref line, "!= String.Empty", "!= \"\"", true, false, false);
			StringFunctions.ReplaceWord(ref line, "!=String.Empty", "!= \"\"", true, false, false);
			StringFunctions.ReplaceWord(ref line, ".Equals(\"\")", " == \"\"", true, false, false);
			StringFunctions.ReplaceWord(ref line, ".Equals(String.Empty)", " == \"\"", true, false, false);
		}

		StringFunctions.ReplaceWord(ref line, "==\"\"", "== \"\"", true);

		int index = -1;
		string operand, operandType, comparisonText;
		int operandIndex;
		string replacement;
		// Each search restarts one past the previous match, so later matches are still found after
		// earlier text has been replaced.
		while ((index = StringFunctions.IndexOfInCode(line, "== \"\"", index + 1)) > -1) {
			// The match is skipped whenever `==` followed by three quotes appears at or after this
			// position.
			if (Extensions.IndexOfOrdinal(line, "== \"\"\"", index) > -1) {
				continue;
			}

			operand = GlobalMembers.GetLastExpression(line, index, OperatorPrecedence.None).Trim();
			if (operand.Length > 0) {
				operandType = TypeInference.GetExpressionTypeName(operand, true);
				if (operandType.Length > 0 && TypeInference.GetDataType(operandType) == PrimitiveType.String) {
					// A space is inserted when missing so that comparisonText, written with one
					// space before `==`, matches the line. The index is shifted to stay on the
					// operator.
					if (line[index - 1] != ' ') {
						line = line.Insert(index, " ");
						index++;
					}

					comparisonText = operand + " == \"\"";
					// Searching backwards from the operator finds the operand occurrence directly
					// before it. For example `If s == "" Then` becomes `If string.IsNullOrEmpty(s)
					// Then`.
					operandIndex = Extensions.LastIndexOfOrdinal(line, operand, index);
					replacement = "string.IsNullOrEmpty(" + operand + ")";
					StringFunctions.ReplaceAt(ref line, operandIndex, comparisonText.Length, replacement);
				}
			}
		}

		StringFunctions.ReplaceWord(ref line, "!=\"\"", "!= \"\"", true, true, false);

		int notEqualIndex = -1;
		while ((notEqualIndex = StringFunctions.IndexOfInCode(line, "!= \"\"", notEqualIndex + 1, true, false, false)) > -1) {
			if (Extensions.IndexOfOrdinal(line, "!= \"\"\"", notEqualIndex) > -1) {
				continue;
			}

			string notEqualOperand = GlobalMembers.GetLastExpression(line, notEqualIndex, OperatorPrecedence.None).Trim();
			if (notEqualOperand.Length > 0) {
				string notEqualType = TypeInference.GetExpressionTypeName(notEqualOperand, true);
				if (notEqualType.Length > 0 && TypeInference.GetDataType(notEqualType) == PrimitiveType.String) {
					if (line[notEqualIndex - 1] != ' ') {
						line = line.Insert(notEqualIndex, " ");
						notEqualIndex++;
					}

					string notEqualText = notEqualOperand + " != \"\"";
					int notEqualOperandIndex = Extensions.LastIndexOfOrdinal(line, notEqualOperand, notEqualIndex);
					// The replacement begins with a space and the negation sign. CollapseSpaces
					// then merges any doubled spaces this leaves.
					string notEqualReplacement = " ! string.IsNullOrEmpty(" + notEqualOperand + ")";
					StringFunctions.ReplaceAt(ref line, notEqualOperandIndex, notEqualText.Length, notEqualReplacement);
					StringFunctions.CollapseSpaces(ref line);
				}
			}
		}
	}

	/// <summary>
	/// Adjusts the code that follows fieldName, which spans startIndex to endIndex in the line,
	/// according to the next non-whitespace character after it. Some paths move startIndex and
	/// endIndex so the caller can keep tracking the field.
	/// </summary>
	internal static void _g1664(ref string line, string fieldName, ref int startIndex, ref int endIndex, bool option, bool convertComparisons) {
		char nextChar = StringFunctions.NextNonWhitespaceChar(line, endIndex);
		// A call-style index such as `s(0)` becomes `s.Chars(0)`, so it is handled by the Chars
		// branch below and ends up as `s[0]`.
		if (nextChar == '(') {
			int parenIndex = line.IndexOf('(', endIndex);
			line = line.Insert(parenIndex, ".Chars");
			nextChar = '.';
		}

		if (nextChar == '.') {
			// A Replace call with one String argument and one Char argument has the Char argument
			// turned into a string, so both arguments are strings. Other argument shapes fall
			// through unchanged.
			if (endIndex < line.Length && Extensions.StartsWithOrdinal(line.Substring(endIndex).TrimStart(null), ".Replace(")) {
				int openIndex = line.IndexOf('(', endIndex);
				int closeIndex = BracketHelper.FindMatchingClose(line, openIndex, BracketType.Round);
				if (closeIndex > -1) {
					string arguments = BracketHelper.GetBracketContents(line, openIndex, closeIndex).Trim();
					if (arguments.Length > 0) {
						string[] argumentList = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
						if (argumentList.Length == 2) {
							string firstArgument = argumentList[0].Trim();
							string secondArgument = argumentList[1].Trim();
							PrimitiveType firstType = TypeInference.GetExpressionDataType(firstArgument);
							PrimitiveType secondType = TypeInference.GetExpressionDataType(secondArgument);
							if (firstType == PrimitiveType.String && secondType == PrimitiveType.Char) {
								string newArguments;
								if (StringFunctions.IsCharLiteral(secondArgument)) {
									// A char literal keeps its text between the first and last
									// characters, wrapped in double quotes.
									newArguments = firstArgument + ", \"" + secondArgument.Substring(1, secondArgument.Length - 2) + "\"";
								//Java has no string constructor with char argument
								} else if (App.TargetLanguage == CodeLanguage.JavaCode) {
									newArguments = firstArgument + ", String.valueOf(" + secondArgument + ")";
								} else if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(secondArgument)) {
									// An array-declaration argument is bracketed before ToString
									// so the call applies to the whole expression.
									newArguments = firstArgument + ", (" + secondArgument + ").ToString()";
								} else {
									newArguments = firstArgument + ", " + secondArgument + ".ToString()";
								}
								StringFunctions.ReplaceAt(ref line, openIndex + 1, closeIndex - openIndex - 1, newArguments);
								return;
							}

							if (firstType == PrimitiveType.Char && secondType == PrimitiveType.String) {
								string reorderedArguments;
								if (StringFunctions.IsCharLiteral(firstArgument)) {
									reorderedArguments = "\"" + firstArgument.Substring(1, firstArgument.Length - 2) + "\", " + secondArgument;
								//Java has no string constructor with char argument
								} else if (App.TargetLanguage == CodeLanguage.JavaCode) {
									reorderedArguments = "String.valueOf(" + firstArgument + "), " + secondArgument;
								} else if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(firstArgument)) {
									reorderedArguments = "(" + firstArgument + ").ToString(), " + secondArgument;
								} else {
									reorderedArguments = firstArgument + ".ToString(), " + secondArgument;
								}
								StringFunctions.ReplaceAt(ref line, openIndex + 1, closeIndex - openIndex - 1, reorderedArguments);
								return;
							}
						}
					}
				}
			} else if (endIndex < line.Length && Extensions.StartsWithOrdinal(line.Substring(endIndex).TrimStart(null), ".Chars(")) {
				int charsOpen = line.IndexOf('(', endIndex);
				int charsClose = BracketHelper.FindMatchingClose(line, charsOpen, BracketType.Round);

				if (charsClose > -1) {
					int afterClose = charsClose + 1;
					string charTypeName = TypeInference.GetTypeName(PrimitiveType.Char);
					// Char comparison conversion can rewrite text around the field. That is why
					// endIndex and both parentheses are found again afterwards, measured from the
					// possibly moved startIndex.
					BinarySearchExpression.ConvertComparisonOperands(ref line, new ConversionTarget(charTypeName, "", ""), "", ref startIndex, ref afterClose);
					endIndex = startIndex + fieldName.Length;
					charsOpen = line.IndexOf('(', endIndex);
					charsClose = BracketHelper.FindMatchingClose(line, charsOpen, BracketType.Round);

					//a character joined to text becomes a string
					if (charsClose + 1 < line.Length && Extensions.StartsWith(line.Substring(charsClose + 1).TrimStart(null), '+')) {
						if (!Extensions.StartsWithOrdinal(line.Substring(charsClose + 1), ".ToString")) {
							line = line.Insert(charsClose + 1, ".ToString()");
						}
					} else if (startIndex > 0) {
						char charBeforeField = StringFunctions.PreviousNonWhitespaceChar(line, startIndex - 1);
						if (charBeforeField == '+' && !Extensions.StartsWithOrdinal(line.Substring(charsClose + 1), ".ToString")) {
							line = line.Insert(charsClose + 1, ".ToString()");
						}
					}

					// The closing parenthesis is replaced first. Replacing the seven-character
					// `.Chars(` with one character first would shift charsClose.
					StringFunctions.ReplaceAt(ref line, charsClose, 1, "]");
					StringFunctions.ReplaceAt(ref line, endIndex, ".Chars(".Length, "[");
					return;
				}
			}
		} else if (nextChar == '/' || nextChar == '*') {
			// A following `/` or `*` wraps the field in a conversion to a single-precision number.
			StringFunctions.ReplaceAt(ref line, startIndex, fieldName.Length, "System.Convert.ToSingle(" + fieldName + ")");
			return;

		// ==, !=, +=, + or = operators
		} else if (nextChar == '=' || nextChar == '+' || nextChar == '!') {
			// The two-character forms `!=`, `==` and `+=` are checked before `=` and `+`. A lone
			// `!` leaves operatorText empty, and no branch below acts on it.
			int operatorIndex = line.IndexOf(nextChar, endIndex);
			string operatorText = "";

			if (operatorIndex + 1 < line.Length && line[operatorIndex + 1] == '=') {
				if (nextChar == '!') {
					operatorText = "!=";
				} else if (nextChar == '=') {
					operatorText = "==";
				} else if (nextChar == '+') {
					operatorText = "+=";
				}
			} else if (nextChar == '=') {
				operatorText = "=";
			} else if (nextChar == '+') {
				operatorText = "+";
			}

			if (operatorText == "==" || operatorText == "!=") {
				string rightOperand = GlobalMembers.GetNextExpression(line, operatorIndex + operatorText.Length - 1, OperatorPrecedence.None).Trim();

				if (rightOperand.Length > 0) {
					if (TypeInference.GetExpressionDataType(rightOperand) == PrimitiveType.Boolean) {
						// Against a Boolean operand with Option Strict off, the field is wrapped
						// in a Boolean conversion. startIndex and endIndex are then moved onto the
						// field name inside the wrapper.
						if (!LineConversion.IsOptionStrictOn) {
							string converted = "System.Convert.ToBoolean(" + fieldName + ")";
							StringFunctions.ReplaceAt(ref line, startIndex, endIndex - startIndex, converted);
							startIndex = StringFunctions.IndexOfUnqualifiedWord(line, fieldName, startIndex);
							endIndex = startIndex + fieldName.Length;
							return;
						}
					} else {
						int operandIndex = Extensions.IndexOfOrdinal(line, rightOperand, operatorIndex + operatorText.Length);
						string operandText = rightOperand;

						// If the right operand can be coerced to a string, that replacement alone
						// is made.
						if (ConversionTarget.TryCoerceToString(ref operandText, false, false)) {
							StringFunctions.ReplaceAt(ref line, operandIndex, rightOperand.Length, operandText);
							return;
						}

						// Under strict string comparisons, both sides are guarded unless either is
						// a Boolean member or the operand is null or an empty literal. The operand
						// is replaced before the field because it lies further right, so editing
						// it leaves startIndex valid.
						if (ConverterOptions.StrictStringComparisons && !TypeInference.IsBooleanMember(fieldName) && !TypeInference.IsBooleanMember(operandText) && operandText != "null" && operandText != "\"\"") {
							if (!StringFunctions.IsStringLiteral(operandText)) {
								StringFunctions.ReplaceAt(ref line, operandIndex, operandText.Length, ConverterOptions.GuardStringFunctionCall(operandText));
							}
							StringFunctions.ReplaceAt(ref line, startIndex, fieldName.Length, ConverterOptions.GuardStringFunctionCall(fieldName));
						}
					}
				}
			} else if (operatorText == "=" || operatorText == "+" || operatorText == "+=") {
				string rightSide = line.Substring(operatorIndex + operatorText.Length);

				// For assignment and concatenation, only the text after the operator is converted
				// for constants and string concatenation, then attached again.
				VisualBasic.ConvertVBConstantsToCSharpConstants(ref rightSide, option);

				ConvertConcatenatedStrings(ref rightSide);

				line = line.Substring(0, operatorIndex + operatorText.Length) + rightSide;
			}

			if (operatorText == "=" || operatorText == "+=") {
				string assignedText = GlobalMembers.GetNextExpression(line, operatorIndex + operatorText.Length - 1, OperatorPrecedence.None).Trim();

				int assignedIndex;
				if (assignedText.Length > 0) {
					assignedIndex = Extensions.IndexOfOrdinal(line, assignedText, operatorIndex + operatorText.Length);
					int assignedEnd = assignedIndex + assignedText.Length;
					// String coercion is skipped when the assigned expression ends in `]` or is
					// followed by `as ` or `?`. The two flags tell the coercion whether this is a
					// plain assignment or an append.
					if (assignedText[assignedText.Length - 1] != ']' && (assignedEnd >= line.Length || !Extensions.StartsWithOrdinal(line.Substring(assignedEnd).TrimStart(null), "as ")) && (assignedEnd >= line.Length || !Extensions.StartsWith(line.Substring(assignedEnd).TrimStart(null), '?'))) {
						string convertedText = assignedText;
						if (ConversionTarget.TryCoerceToString(ref convertedText, operatorText == "=", operatorText == "+=")) {
							StringFunctions.ReplaceAt(ref line, assignedIndex, assignedText.Length, convertedText);
							return;
						}
					}
				}

				bool isCharArray = false;
				string assignedValue = line.Substring(operatorIndex + operatorText.Length);

				// A char-array value is wrapped in a string construction. C++ output looks for
				// `new array<Char>`, and other targets look for `new char[]` or `new
				// System.Char[]`. Only C# gets the lowercase `string`.
				if (App.TargetLanguage == CodeLanguage.CPlusCode) {
					if (Extensions.StartsWithOrdinal(assignedValue.TrimStart(null), "new array<Char>")) {
						isCharArray = true;
					}
				} else if (Extensions.StartsWithOrdinal(assignedValue.TrimStart(null), "new char[]") || Extensions.StartsWithOrdinal(assignedValue.TrimStart(null), "new System.Char[]")) {
					isCharArray = true;
				}

				if (isCharArray) {
					if (App.TargetLanguage == CodeLanguage.CSharpCode) {
						line = line.Substring(0, operatorIndex + operatorText.Length) + " new string(" + assignedValue.Trim() + ")";
					} else {
						line = line.Substring(0, operatorIndex + operatorText.Length) + " new String(" + assignedValue.Trim() + ")";
					}
				}
			}

		} else if (convertComparisons) {
			string comparison = "";

			// Relational comparisons on the field are rewritten into compare calls measured
			// against 0. For example `a < b` becomes `string.CompareOrdinal(a, b) < 0`, or
			// `a.CompareTo(b) < 0` when Option Compare Text is on.
			if (nextChar == '<') {
				StringFunctions.ReplaceWord(ref line, fieldName + "<", fieldName + " <", false);

				if (StringFunctions.IndexOfInCode(line, fieldName + " <=", startIndex) == startIndex) {
					comparison = "<=";
				} else if (StringFunctions.IndexOfInCode(line, fieldName + " <", startIndex) == startIndex) {
					comparison = "<";
				}
			} else if (nextChar == '>') {
				char charBefore;
				if (startIndex > 0) {
					charBefore = StringFunctions.PreviousNonWhitespaceChar(line, startIndex - 1);
				} else {
					charBefore = (char)0;
				}

				// A preceding `<` or `,` suggests the `>` closes a type argument list, so no
				// comparison is made.
				if (charBefore != '<' && charBefore != ',') {
					StringFunctions.ReplaceWord(ref line, fieldName + ">", fieldName + " >", false);

					if (StringFunctions.IndexOfInCode(line, fieldName + " >=", startIndex) == startIndex) {
						comparison = ">=";
					} else if (StringFunctions.IndexOfInCode(line, fieldName + " >", startIndex) == startIndex) {
						comparison = ">";
					}
				}
			}

			if (comparison.Length > 0) {
				// The position just after the operator, assuming one space between field and
				// operator. A space is added there when missing.
				int spaceIndex = startIndex + fieldName.Length + 1 + comparison.Length;
				if (line[spaceIndex] != ' ') {
					line = line.Insert(spaceIndex, " ");
				}

				int comparisonIndex = Extensions.IndexOfOrdinal(line, comparison, endIndex);
				string comparedText = GlobalMembers.GetNextExpression(line, comparisonIndex + comparison.Length - 1, OperatorPrecedence.None);

				//don't do this to Nothing since it can be compared to a string unlike numeric types
				if (comparedText.Trim() != Keywords.NullLiteral) {
					int comparedIndex = Extensions.IndexOfOrdinal(line, comparedText, comparisonIndex);
					int comparedEnd = comparedIndex + comparedText.Length;
					comparedText = comparedText.Trim();

					// The success result is ignored; comparedText is used whether or not it was
					// coerced.
					ConversionTarget.TryCoerceToString(ref comparedText, false, false);

					if (LineConversion.IsOptionCompareText) {
						StringFunctions.ReplaceAt(ref line, startIndex, comparedEnd - startIndex, fieldName + ".CompareTo(" + comparedText + ") " + comparison + " 0");
					} else {
						StringFunctions.ReplaceAt(ref line, startIndex, comparedEnd - startIndex, "string.CompareOrdinal(" + fieldName + ", " + comparedText + ") " + comparison + " 0");
					}
				}
			}
		}
	}
}
