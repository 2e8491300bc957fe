/*
 * Rewrites string member accesses, and the operators around them, inside one expression string,
 * for the target language set in ApplicationSettings. ConvertStringMembers scans the text for
 * known string properties and methods, finds each access's object name and span, and passes that
 * span to ConvertStringMemberUsage. That method picks a rewrite from the character after the
 * access: indexer syntax, Replace argument conversion, Convert calls, CompareTo, null coalescing,
 * or wrapping a char array in a string constructor. The other methods edit the text through ref
 * parameters and shift the item positions where they insert text before the item, so callers still
 * point at the same item. Most of them pass one operand to a MethodRules rule and splice the
 * result back only when it reports hasReplacement.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

	/// <summary>
	/// Holds no state of its own. Every method works on the expression passed by ref and reads
	/// global switches from ApplicationSettings, ConversionOptions and ConversionAssistance, so the
	/// same input can convert differently under different settings.
	/// </summary>
	internal static class StringMemberConversion
	{
		/// <summary>
		/// itemValue is the whole expression and itemValueWithoutObjects is the access text.
		/// itemValuePosInOriginalValue is where the access starts and startingPositionInResult is
		/// just past it. The branch is chosen by the first non-space character after the access,
		/// and most branches return right after their single edit.
		/// </summary>
		internal static void ConvertStringMemberUsage(ref string itemValue, string itemValueWithoutObjects, ref int itemValuePosInOriginalValue, ref int startingPositionInResult, bool sourceIsDotNetCode, bool considerMethodArgs)
		{
			// Only the character is kept here; each branch finds the real position of its operator
			// again, because spaces may separate it from the access.
			char nextChar = itemValue.ExtIndexOfFirstNonSpaceCharOnOrAfter(startingPositionInResult);
			if (nextChar == '(')
			{
				// A call-style index such as "s(3)" becomes "s.Chars(3)". nextChar is then forced
				// to '.' so the Chars branch below converts it to an indexer in this same call.
				int startParenPos = itemValue.ExtIndexOfFirstCharMatch('(', startingPositionInResult);
				itemValue = itemValue.Insert(startParenPos, ".Chars");
				nextChar = '.';
			}
			if (nextChar == '.')
			{
				// The length check keeps Substring from starting past the end of the text. Replace
				// is tested before Chars, and each branch needs its own prefix after leading
				// spaces.
				if (startingPositionInResult < itemValue.Length && itemValue.Substring(startingPositionInResult).TrimStart().ExtStartsWith(".Replace("))
				{
					int parenPos = itemValue.ExtIndexOfFirstCharMatch('(', startingPositionInResult);
					// A result of -1 means the parentheses are unbalanced, and the call is then
					// left untouched.
					int endParenPos = ExpressionElement.IndexOfClosingParen(itemValue, parenPos, ParenOption.Round);
					if (endParenPos > -1)
					{
						string arg = ExpressionElement.GetInnerText(itemValue, parenPos, endParenPos).Trim();
						if (arg.Length > 0)
						{
							// Splits the inner text on top-level commas. Only an exact
							// two-argument Replace is rewritten; any other count falls through
							// without change.
							string[] args = StringExtensions.SplitPrintOperands(arg, ',', false);
							if (args.Length == 2)
							{
								string arg0 = args[0].Trim();
								string arg1 = args[1].Trim();
								// The types come only from the argument names through TypeHelper.
								// A pair of two strings or two chars is left alone, because only a
								// mixed string/char pair is changed.
								VarType arg0Type = TypeHelper.InferTypeFromVariableName(arg0);
								VarType arg1Type = TypeHelper.InferTypeFromVariableName(arg1);
								// The char argument is turned into a string so both arguments have
								// the same type. For example, with arg0 a String and arg1 a Char,
								// "a, b" becomes "a, b.ToString()", or "a, String.valueOf(b)" for
								// Java.
								if (arg0Type == VarType.String && arg1Type == VarType.Char)
								{
									string newChars;
									if (ApplicationSettings.TargetLanguage == LanguageId.JavaCode)
										newChars = arg0 + ", String.valueOf(" + arg1 + ")";
									else
										newChars = arg0 + ", " + arg1 + ".ToString()";

									// Only the text between the parentheses is replaced. For "(a,
									// b)" with parenPos 10 and endParenPos 15, the length is 15 -
									// 10 - 1 = 4, which covers "a, b" and keeps both parentheses.
									StringExtensions.ReplaceAt(ref itemValue, parenPos + 1, endParenPos - parenPos - 1, newChars);
									return;
								}
								else if (arg0Type == VarType.Char && arg1Type == VarType.String)
								{
									string newChars;
									if (ApplicationSettings.TargetLanguage == LanguageId.JavaCode)
										newChars = "String.valueOf(" + arg0 + "), " + arg1;
									else
										newChars = arg0 + ".ToString(), " + arg1;

									StringExtensions.ReplaceAt(ref itemValue, parenPos + 1, endParenPos - parenPos - 1, newChars);
									return;
								}
							}
						}
					}
				}
				else if (startingPositionInResult < itemValue.Length && itemValue.Substring(startingPositionInResult).TrimStart().ExtStartsWith(".Chars("))
				{
					// Converts ".Chars(i)" member syntax into "[i]" indexer syntax, adding
					// .ToString() when the character takes part in a concatenation.
					int parenPos = itemValue.ExtIndexOfFirstCharMatch('(', startingPositionInResult);
					int endParenPos = ExpressionElement.IndexOfClosingParen(itemValue, parenPos, ParenOption.Round);
					if (endParenPos > -1)
					{
						// Runs before the span below is measured, so any cast adjustment is
						// already in the text that NullCharComparisonHandling sees.
						ExpressionStatement.CastCharExpressionAsChar(ref itemValue, endParenPos);

						// The span runs from the item start through the closing parenthesis,
						// inclusive. For "s.Chars(3)" at 0 with ')' at 9, the length is 1 + 9 - 0
						// = 10, which gives the whole access.
						string originalItemValue = itemValue.Substring(itemValuePosInOriginalValue, 1 + endParenPos - itemValuePosInOriginalValue);
						// A copy of the end position is passed, so edits
						// NullCharComparisonHandling makes to it do not move
						// startingPositionInResult. That position is still needed below to find
						// ".Chars(". The item start is passed by ref and can move.
						int newStartingPositionInResult = endParenPos + 1;
						NullCharComparisonHandling(ref itemValue, originalItemValue, ref itemValuePosInOriginalValue, ref newStartingPositionInResult);

						// A '+' after the indexed character means it is joined to other text.
						// .ToString() goes after the ')' so the joined value is a string, not a
						// char value.
						if (endParenPos + 1 < itemValue.Length && itemValue.Substring(endParenPos + 1).TrimStart().ExtStartsWithChar('+'))
							itemValue = itemValue.Insert(endParenPos + 1, ".ToString()");
						else if (itemValuePosInOriginalValue > 0)
						{
							// The same applies when a '+' comes right before the item. At position
							// 0 there is nothing before it, so this check is skipped.
							char prevChar = itemValue.ExtIndexOfFirstNonSpaceCharOnOrBefore(itemValuePosInOriginalValue - 1);
							if (prevChar == '+')
								itemValue = itemValue.Insert(endParenPos + 1, ".ToString()");
						}

						// The order matters. The ')' is replaced first because it lies after
						// ".Chars(". Shrinking those 7 characters to "[" first would move the
						// closing parenthesis 6 places left, and endParenPos would then be wrong.
						// "s.Chars(3)" becomes "s.Chars(3]" and then "s[3]".
						StringExtensions.ReplaceAt(ref itemValue, endParenPos, 1, "]");
						StringExtensions.ReplaceAt(ref itemValue, startingPositionInResult, ".Chars(".Length, "[");
						return;
					}
				}
			}
			else if (nextChar == '/' || nextChar == '*')
			{
				// Multiplication or division wraps the whole access in a ToSingle call on the
				// resolved Convert type name. For example, "x.Text * 2" becomes
				// "Convert.ToSingle(x.Text) * 2" when the name resolves to Convert.
				StringExtensions.ReplaceAt(ref itemValue, itemValuePosInOriginalValue, itemValueWithoutObjects.Length, TypeNameResolver.GetTypeName(KnownType.Convert) + ".ToSingle(" + itemValueWithoutObjects + ")");
				return;
			}
			else if (nextChar == '=' || nextChar == '+' || nextChar == '!')
			{
				// Finds the operator itself. The character after it decides between the single
				// form and the "=" compound form. A '!' not followed by '=' leaves opString empty,
				// so nothing below matches.
				int equalsPos = itemValue.ExtIndexOfFirstCharMatch(nextChar, startingPositionInResult);
				string opString = "";
				if (itemValue[equalsPos + 1] == '=')
				{
					if (nextChar == '!')
						opString = "!=";
					else if (nextChar == '=')
						opString = "==";
					else if (nextChar == '+')
						opString = "+=";
				}
				else if (nextChar == '=')
					opString = "=";
				else if (nextChar == '+')
					opString = "+";

				// For equality tests, the right operand's type, guessed from its name, decides the
				// rewrite.
				if (opString == "==" || opString == "!=")
				{
					// The operand search starts at the last character of the operator, which is
					// how GetNextOperand is used throughout this class.
					string nextOperand = OperandHelper.GetNextOperand(itemValue, equalsPos + opString.Length - 1, OperandOption.None).Trim();
					if (nextOperand.Length > 0)
					{
						if (TypeHelper.InferTypeFromVariableName(nextOperand) == VarType.Boolean)
						{
							// When variables are converted to another type, the boolean case is
							// left as written and control falls to the later assignment checks,
							// which do not apply to "==" or "!=".
							if (!ConversionOptions.ConvertVariablesToAnotherType)
							{
								string expString = TypeNameResolver.GetTypeName(KnownType.Convert) + ".ToBoolean(" + itemValueWithoutObjects + ")";
								// Replaces the access, from its start up to
								// startingPositionInResult, with a ToBoolean call around the
								// access text.
								StringExtensions.ReplaceAt(ref itemValue, itemValuePosInOriginalValue, startingPositionInResult - itemValuePosInOriginalValue, expString);
								// Both positions are found again inside the new call. For "a.Text
								// == flag", the result is "Convert.ToBoolean(a.Text) == flag". The
								// item start moves from 0 to 18, the length of
								// "Convert.ToBoolean(", and the end moves to 24.
								itemValuePosInOriginalValue = itemValue.ExtFindFirstCharMatch(itemValueWithoutObjects, itemValuePosInOriginalValue);
								startingPositionInResult = itemValuePosInOriginalValue + itemValueWithoutObjects.Length;
								return;
							}
						}
						else
						{
							// The start of the right operand is located before the rename, because
							// arg1Result keeps its original length for the splice.
							int arg1StartPos = itemValue.ExtIndexOfFirstMatch(nextOperand, equalsPos + opString.Length);
							string arg1Result = nextOperand;
							// A rename of a method call in the right operand wins and ends the
							// call. Otherwise the null-coalescing step below may apply.
							MethodRules.ConvertMethodName(ref nextOperand, false, false, out bool hasReplacement);
							if (hasReplacement)
							{
								StringExtensions.ReplaceAt(ref itemValue, arg1StartPos, arg1Result.Length, nextOperand);
								return;
							}
							// Applies only when every LINQ variable is treated as a string,
							// neither side carries a type identifier, and the right side is
							// neither null nor "".
							if (ConversionAssistance.AllLinqVariablesConvertedToString && !TypeHelper.HasCSharpVariableTypeIdentifier(itemValueWithoutObjects) && !TypeHelper.HasCSharpVariableTypeIdentifier(nextOperand) && nextOperand != "null" && nextOperand != "\"\"")
							{
								// The right side is replaced first because it lies later in the
								// text, so the left side's position is still valid. "a.Text == b"
								// becomes "(a.Text ?? string.Empty) == (b ?? string.Empty)".
								StringExtensions.ReplaceAt(ref itemValue, arg1StartPos, nextOperand.Length, "(" + nextOperand + " ?? string.Empty)");
								StringExtensions.ReplaceAt(ref itemValue, itemValuePosInOriginalValue, itemValueWithoutObjects.Length, "(" + itemValueWithoutObjects + " ?? string.Empty)");
							}
						}
					}
				}
				else if (opString == "=" || opString == "+" || opString == "+=")
				{
					// Everything after the operator, not just the next operand, gets its string
					// literals converted and its char casts removed. The text up to and including
					// the operator is kept as it was.
					string restOfValue = itemValue.Substring(equalsPos + opString.Length);
					StringLiteralHelper.ConvertStringLiterals(ref restOfValue, sourceIsDotNetCode);
					ExpressionStatement.RemoveCharCast(ref restOfValue);
					itemValue = itemValue.Substring(0, equalsPos + opString.Length) + restOfValue;
				}

				// Only a plain assignment or an append looks for a method rename or a char array
				// value.
				if (opString == "=" || opString == "+=")
				{
					string assignedValue = OperandHelper.GetNextOperand(itemValue, equalsPos + opString.Length - 1, OperandOption.None).Trim();
					if (assignedValue.Length > 0)
					{
						int assignedValueStartPos = itemValue.ExtIndexOfFirstMatch(assignedValue, equalsPos + opString.Length);
						int assignedValueEndPos = assignedValueStartPos + assignedValue.Length;
						// Skips a value that ends in ']' (an indexed element) and a value followed
						// by "as ", since such values are not passed to the rename rule.
						if (assignedValue[assignedValue.Length - 1] != ']' && (assignedValueEndPos >= itemValue.Length || !itemValue.Substring(assignedValueEndPos).TrimStart().ExtStartsWith("as ")))
						{
							string convertedValue = assignedValue;
							// The flags tell the rule whether this is an assignment or an append.
							// Any rename ends the call before the char array check runs.
							MethodRules.ConvertMethodName(ref convertedValue, opString == "=", opString == "+=", out bool hasReplacement);
							if (hasReplacement)
							{
								StringExtensions.ReplaceAt(ref itemValue, assignedValueStartPos, assignedValue.Length, convertedValue);
								return;
							}
						}
					}

					// The char array pattern depends on the target. C++ expects "new array<Char>";
					// every other target expects "new char[]" or "new System.Char[]".
					bool assigningCharArray = false;
					string restOfValue = itemValue.Substring(equalsPos + opString.Length);
					if (ApplicationSettings.TargetLanguage == LanguageId.CPlusCode)
					{
						if (restOfValue.TrimStart().ExtStartsWith("new array<Char>"))
							assigningCharArray = true;
					}
					else
					{
						if (restOfValue.TrimStart().ExtStartsWith("new char[]") || restOfValue.TrimStart().ExtStartsWith("new System.Char[]"))
							assigningCharArray = true;
					}

					if (assigningCharArray)
					{
						// Wraps the whole trimmed remainder in a string constructor: lower case
						// for C#, "String" for other targets. "s = new char[] {'a'}" becomes "s =
						// new string(new char[] {'a'})".
						if (ApplicationSettings.TargetLanguage == LanguageId.CSharpCode)
							itemValue = itemValue.Substring(0, equalsPos + opString.Length) + " new string(" + restOfValue.Trim() + ")";
						else
							itemValue = itemValue.Substring(0, equalsPos + opString.Length) + " new String(" + restOfValue.Trim() + ")";
					}
				}
				// This operator branch always ends the call, whether or not anything was changed.
				return;
			}
			else if (considerMethodArgs)
			{
				// Relational operators are turned into CompareTo calls only when the caller asks
				// for method arguments to be considered.
				string condOp = "";
				if (nextChar == '<')
				{
					// Puts a space before every '<' that follows the access text, so " <=" and "
					// <" can be matched exactly at the item start.
					StringExtensions.ReplaceAllOccurrences(ref itemValue, itemValueWithoutObjects + "<", itemValueWithoutObjects + " <", false);
					if (itemValue.ExtIndexOfOccurrence(itemValueWithoutObjects + " <=", itemValuePosInOriginalValue) == itemValuePosInOriginalValue)
						condOp = "<=";
					else if (itemValue.ExtIndexOfOccurrence(itemValueWithoutObjects + " <", itemValuePosInOriginalValue) == itemValuePosInOriginalValue)
						condOp = "<";
				}
				else if (nextChar == '>')
				{
					char prevChar = itemValuePosInOriginalValue > 0 ? itemValue.ExtIndexOfFirstNonSpaceCharOnOrBefore(itemValuePosInOriginalValue - 1) : '\u0000';
					if (prevChar != '<' && prevChar != ',')
					{
						StringExtensions.ReplaceAllOccurrences(ref itemValue, itemValueWithoutObjects + ">", itemValueWithoutObjects + " >", false);
						if (itemValue.ExtIndexOfOccurrence(itemValueWithoutObjects + " >=", itemValuePosInOriginalValue) == itemValuePosInOriginalValue)
							condOp = ">=";
						else if (itemValue.ExtIndexOfOccurrence(itemValueWithoutObjects + " >", itemValuePosInOriginalValue) == itemValuePosInOriginalValue)
							condOp = ">";
					}
				}

				if (condOp.Length > 0)
				{
					// Points just past the operator: start + access length + 1 for the inserted
					// space + operator length. For "a.Text <b" at 0, that is 0 + 6 + 1 + 1 = 8,
					// where 'b' gets a space inserted before it.
					int opPos = itemValuePosInOriginalValue + itemValueWithoutObjects.Length + 1 + condOp.Length;
					if (itemValue[opPos] != ' ')
						itemValue = itemValue.Insert(opPos, " ");
					// startingPositionInResult was not moved by the inserted spaces, but the
					// search runs forward, so it still finds the operator.
					int condOpPos = itemValue.ExtIndexOfFirstMatch(condOp, startingPositionInResult);
					string val2 = OperandHelper.GetNextOperand(itemValue, condOpPos + condOp.Length - 1, OperandOption.None);
					// A comparison with the null constant stays as a relational operator and is
					// not turned into CompareTo.
					if (val2.Trim() != ConversionConstants.Null)
					{
						// The end is measured on the untrimmed operand, so the splice below also
						// takes in any spaces that GetNextOperand returned.
						int startVal2Pos = itemValue.ExtIndexOfFirstMatch(val2, condOpPos);
						int endVal2Pos = startVal2Pos + val2.Length;
						val2 = val2.Trim();
						MethodRules.ConvertMethodName(ref val2, false, false, out bool hasReplacement);
						// Replaces everything from the item start through the right operand. For
						// example, "a.Text < b" becomes "a.Text.CompareTo(b) < 0", with val2 first
						// passed through the rename rule.
						StringExtensions.ReplaceAt(ref itemValue, itemValuePosInOriginalValue, endVal2Pos - itemValuePosInOriginalValue, itemValueWithoutObjects + ".CompareTo(" + val2 + ") " + condOp + " 0");
					}
				}
			}
		}

        /// <summary>
        /// Appends " == true" only when the value is a single element access with a non-empty index
        /// and nothing after it, on a known array. Returns whether the text was changed.
        /// </summary>
        internal static bool AddEqualsTrueIfNeeded(ref string itemValue, VarType itemValueType)
        {
            if (itemValueType == VarType.NotAVar)
                return false;

            // Leading '!' and spaces are stripped only for this test. The appended comparison
            // therefore follows the whole original value, including any '!'.
            if (TypeHelper.IsArrayIndexAccess(itemValue.TrimStart('!', ' '), true, out string varName, out string indexString, out string remainder) && indexString.Length > 0 && remainder.Length == 0)
            {
                // Compares the type found for the index's variable name, not the array's type,
                // with itemValueType.
                if (TypeHelper.IsKnownArrayVariable(varName) && TypeHelper.GetTypeFromVariableName(indexString.GetVarNameFromObject()) == itemValueType)
                {
                    itemValue = itemValue + " == true";
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Finds the comparison or assignment operator after the isolated argument and lets
        /// MethodRules.ConvertComparedMethodName rewrite the right operand in place. This method
        /// mirrors CompareToPropertyHandling, so any change should be made to both.
        /// </summary>
        internal static void CompareToHandling(ref string itemValue1, string itemValueWithoutObjects, bool shouldFormat, string opStart, ref int lastPos, ref int opPos)
        {
            StringExtensions.ReplaceAllOccurrences(ref itemValue1, opStart + "!=", opStart + " !=", false); //cleanup for arg isolation

			OperandHelper.PrepareForOperator(ref itemValue1, opStart);
			// A '.' at opPos after preparation means the item continues with another member
			// access, so there is no operator to handle.
			if (opPos < itemValue1.Length && itemValue1[opPos] == '.')
				return;

			// Isolation may change the text and both positions, so the operator scan below uses
			// the updated opPos.
			ExpressionStatement.IsolateLastArg(ref itemValue1, opStart, ref lastPos, ref opPos);

            string opString = "";
            char nextChar = itemValue1.ExtIndexOfFirstNonSpaceCharOnOrAfter(opPos);
            // A single '=' is collected along with the comparisons, so assigned values also go
            // through the rename rule.
            if (nextChar == '=')
            {
                if (itemValue1.Substring(opPos).TrimStart().ExtStartsWith("=="))
                    opString = "==";
                else if (itemValue1.Substring(opPos).TrimStart().ExtStartsWithChar('='))
                    opString = "=";
            }
            else if (nextChar == '!')
            {
                if (itemValue1.Substring(opPos).TrimStart().ExtStartsWith("!="))
                    opString = "!=";
            }
            else if (nextChar == '<')
            {
                if (itemValue1.Substring(opPos).TrimStart().ExtStartsWith("<="))
                    opString = "<=";
                else
                    opString = "<";
            }
            else if (nextChar == '>')
            {
                if (itemValue1.Substring(opPos).TrimStart().ExtStartsWith(">="))
                    opString = ">=";
                else
                    opString = ">";
            }

			if (opString.Length > 0)
            {
                // val2Result keeps the operand as found. It sets both the search text and the
                // splice length, because val2 is rewritten by ref.
                int opStrPos = itemValue1.ExtIndexOfFirstMatch(opString, opPos);
                string val2 = OperandHelper.GetNextOperand(itemValue1, opStrPos + opString.Length - 1, OperandOption.None).Trim();
                if (val2.Length == 0)
                    return;
                string val2Result = val2;
                int val2StartPos = itemValue1.ExtIndexOfFirstMatch(val2Result, opStrPos + opString.Length);
                MethodRules.ConvertComparedMethodName(ref val2, shouldFormat, out bool hasReplacement);
				if (hasReplacement)
					StringExtensions.ReplaceAt(ref itemValue1, val2StartPos, val2Result.Length, val2);
			}
        }

        /// <summary>
        /// Works the same way as CompareToHandling, except that the right operand goes through
        /// MethodRules.ConvertComparedPropertyName.
        /// </summary>
        internal static void CompareToPropertyHandling(ref string itemValue1, string itemValueWithoutObjects, bool shouldFormat, string opStart, ref int lastPos, ref int opPos)
        {
            StringExtensions.ReplaceAllOccurrences(ref itemValue1, opStart + "!=", opStart + " !=", false); //cleanup for arg isolation

			OperandHelper.PrepareForOperator(ref itemValue1, opStart);
			if (opPos < itemValue1.Length && itemValue1[opPos] == '.')
				return;

			ExpressionStatement.IsolateLastArg(ref itemValue1, opStart, ref lastPos, ref opPos);

            string opString = "";
            char nextChar = itemValue1.ExtIndexOfFirstNonSpaceCharOnOrAfter(opPos);
            if (nextChar == '=')
            {
                if (itemValue1.Substring(opPos).TrimStart().ExtStartsWith("=="))
                    opString = "==";
                else if (itemValue1.Substring(opPos).TrimStart().ExtStartsWithChar('='))
                    opString = "=";
            }
            else if (nextChar == '!')
            {
                if (itemValue1.Substring(opPos).TrimStart().ExtStartsWith("!="))
                    opString = "!=";
            }
            else if (nextChar == '<')
            {
                if (itemValue1.Substring(opPos).TrimStart().ExtStartsWith("<="))
                    opString = "<=";
                else
                    opString = "<";
            }
            else if (nextChar == '>')
            {
                if (itemValue1.Substring(opPos).TrimStart().ExtStartsWith(">="))
                    opString = ">=";
                else
                    opString = ">";
            }

			if (opString.Length > 0)
            {
                int opStrPos = itemValue1.ExtIndexOfFirstMatch(opString, opPos);
                string val2 = OperandHelper.GetNextOperand(itemValue1, opStrPos + opString.Length - 1, OperandOption.None).Trim();
                if (val2.Length == 0)
                    return;
                string val2Result = val2;
                int val2StartPos = itemValue1.ExtIndexOfFirstMatch(val2Result, opStrPos + opString.Length);
                MethodRules.ConvertComparedPropertyName(ref val2, shouldFormat, out bool hasReplacement);
				if (hasReplacement)
					StringExtensions.ReplaceAt(ref itemValue1, val2StartPos, val2Result.Length, val2);
			}
        }

        /// <summary>
        /// Handles only '=', '==' and '!=' right at the item position. The positions are taken by
        /// value, so the caller's positions are never moved here.
        /// </summary>
        internal static void AssignmentComparisonHandling(ref string itemValue, string opStart, int lastPos, int itemValuePosInOriginalValue)
        {
            if (itemValuePosInOriginalValue < itemValue.Length && itemValue[itemValuePosInOriginalValue] == '.')
                return;

            // Without any '=' in the text, no supported operator can follow, so the preparation
            // step is skipped as well.
            if (itemValue.ExtIndexOfFirstCharMatch('=') > -1)
            {
                StringExtensions.ReplaceAllOccurrences(ref itemValue, opStart + "!=", opStart + " !=", false); //cleanup for arg isolation
                OperandHelper.PrepareForOperator(ref itemValue, opStart);
                // When variables are converted to another type, the preparation edits made above
                // stay in the text, but no operand is rewritten.
                if (ConversionOptions.ConvertVariablesToAnotherType)
                    return;

                string opString = "";
                char nextChar = itemValue.ExtIndexOfFirstNonSpaceCharOnOrAfter(itemValuePosInOriginalValue);
                if (nextChar == '=')
                {
                    if (itemValue.Substring(itemValuePosInOriginalValue).TrimStart().ExtStartsWith("=="))
                        opString = "==";
                    else if (itemValue.Substring(itemValuePosInOriginalValue).TrimStart().ExtStartsWithChar('='))
                        opString = "=";
                }
                else if (nextChar == '!' && itemValue.Substring(itemValuePosInOriginalValue).TrimStart().ExtStartsWith("!="))
                    opString = "!=";

                if (opString.Length > 0)
                {
                    int opPos = itemValue.ExtIndexOfFirstMatch(opString, itemValuePosInOriginalValue);
                    string nextOperand = OperandHelper.GetNextOperand(itemValue, opPos + opString.Length - 1, OperandOption.None).Trim();
                    if (nextOperand.Length == 0)
                        return;
                    string arg1Result = nextOperand;
                    int arg1StartPos = itemValue.ExtIndexOfFirstMatch(arg1Result, opPos + opString.Length);
                    // The right operand goes to MethodRules.ConvertAssignedValue and is spliced
                    // back using its original length.
                    MethodRules.ConvertAssignedValue(ref nextOperand, out bool hasReplacement);
                    if (hasReplacement)
                        StringExtensions.ReplaceAt(ref itemValue, arg1StartPos, arg1Result.Length, nextOperand);
                }
            }
        }

        /// <summary>
        /// First looks for an operator after the item and rewrites the right operand. If none is
        /// found, it looks for an operator before the item and rewrites the left operand, then
        /// moves lastPos and the item start to match the new text. Both sides are skipped when the
        /// text before lastPos ends in ')'.
        /// </summary>
        internal static void ConvertStringAccessPropertyIfNeeded(ref string itemValue, string itemValueWithoutObjects, string itemValueWithoutLength, bool shouldFormat, string opStart, bool considerMethodArgs, ref int lastPos, ref int itemValuePosInOriginalValue)
        {
            StringExtensions.ReplaceAllOccurrences(ref itemValue, opStart + "!=", opStart + " !=", false); //cleanup for arg isolation

			OperandHelper.PrepareForOperator(ref itemValue, opStart);
			if (itemValuePosInOriginalValue < itemValue.Length && itemValue[itemValuePosInOriginalValue] == '.')
				return;

			ExpressionStatement.IsolateLastArg(ref itemValue, opStart, ref lastPos, ref itemValuePosInOriginalValue);

			if (itemValuePosInOriginalValue < itemValue.Length)
			{
				// lastPos at 0 or below means no argument comes before the item, so the ')' test
				// is skipped.
				if (lastPos <= 0 || itemValue.ExtIndexOfFirstNonSpaceCharOnOrBefore(lastPos - 1) != ')')
				{
					string nextOp = itemValue.Substring(itemValuePosInOriginalValue).TrimStart();
					if (nextOp.Length > 0)
					{
						string opString = "";
						bool isComparison = true;
						// Two-character operators are tested before their one-character prefixes,
						// so "<=" is not read as '<'. "=" and "+=" are marked as non-comparisons
						// for the rule.
						if (nextOp.ExtStartsWith("=="))
							opString = "==";
						else if (nextOp.ExtStartsWith("<="))
							opString = "<=";
						else if (nextOp.ExtStartsWithChar('<'))
							opString = "<";
						else if (nextOp.ExtStartsWith(">="))
							opString = ">=";
						else if (nextOp.ExtStartsWithChar('>'))
							opString = ">";
						else if (nextOp.ExtStartsWith("!="))
							opString = "!=";
						else if (nextOp.ExtStartsWithChar('='))
						{
							opString = "=";
							isComparison = false;
						}
						else if (nextOp.ExtStartsWith("+="))
						{
							opString = "+=";
							isComparison = false;
						}

						if (opString.Length > 0)
						{
							int opPos = itemValue.ExtIndexOfFirstMatch(opString, itemValuePosInOriginalValue);
							string nextOperand = OperandHelper.GetNextOperand(itemValue, opPos + opString.Length - 1, OperandOption.None).Trim();
							if (nextOperand.Length == 0)
								return;
							string arg1Result = nextOperand;
							int arg1StartPos = itemValue.ExtIndexOfFirstMatch(arg1Result, opPos + opString.Length);
							MethodRules.ConvertLengthComparisonOperand(ref nextOperand, itemValueWithoutObjects, isComparison, considerMethodArgs, shouldFormat, out bool hasReplacement);
							if (hasReplacement)
								StringExtensions.ReplaceAt(ref itemValue, arg1StartPos, arg1Result.Length, nextOperand);
							// Returns whenever an operator follows the item, even with no
							// replacement, so the left side is then never examined.
							return;
						}
					}
				}
			}

			// Handles the left side only when no operator followed the item, and only when the
			// text before lastPos does not end in ')'.
			if (lastPos > 0 && itemValue.ExtIndexOfFirstNonSpaceCharOnOrBefore(lastPos - 1) != ')')
			{
				string prevOp = itemValue.Substring(0, lastPos).TrimEnd();
				if (prevOp.Length > 0)
				{
					string opString = "";
					bool isComparison = true;
					// "<=" and ">=" are tested before '<' and '>', so a two-character operator is
					// not cut short.
					if (prevOp.ExtEndsWith("=="))
						opString = "==";
					else if (prevOp.ExtEndsWith("<="))
						opString = "<=";
					else if (prevOp.ExtEndsWithChar('<'))
						opString = "<";
					else if (prevOp.ExtEndsWith(">="))
						opString = ">=";
					else if (prevOp.ExtEndsWithChar('>'))
						opString = ">";
					else if (prevOp.ExtEndsWith("!="))
						opString = "!=";

					if (opString.Length > 0)
					{
						// Takes the last match of the operator at or before lastPos - 1, which is
						// the one nearest the item.
						int opPos = itemValue.ExtLastIndexOfMatch(opString, lastPos - 1);
						string prevOperand = OperandHelper.GetPreviousOperand(itemValue, opPos, OperandOption.None).Trim();
						if (prevOperand.Length == 0)
							return;
						string arg0Result = prevOperand;
						int arg0StartPos = itemValue.ExtLastIndexOfMatch(arg0Result, opPos);
						MethodRules.ConvertLengthComparisonOperand(ref prevOperand, itemValueWithoutObjects, isComparison, considerMethodArgs, shouldFormat, out bool hasReplacement);
						if (hasReplacement)
						{
							StringExtensions.ReplaceAt(ref itemValue, arg0StartPos, arg0Result.Length, prevOperand);
							// The left operand may change length. lastPos is found again by
							// searching for opStart from the operand start, and the item is taken
							// to begin right after opStart.
							lastPos = itemValue.ExtFindFirstCharMatch(opStart, arg0StartPos, false, true);
							itemValuePosInOriginalValue = lastPos + opStart.Length;
						}
					}
				}
			}
        }

        /// <summary>
        /// When the item is not followed by '.', ReverseStringTypeAsPriorityIfNeeded gets the first
        /// chance, and if it handles the text nothing else happens. Otherwise, a comparison or
        /// assignment after the item has its right operand rewritten by
        /// MethodRules.ConvertStringAccessOperand.
        /// </summary>
        internal static void ConvertStringAccessOperandIfNeeded(ref string itemValue, string itemValueWithoutObjects, string itemValueWithoutLength, bool shouldFormat, string opStart, ref int lastPos, ref int itemValuePosInOriginalValue)
        {
            if (itemValuePosInOriginalValue >= itemValue.Length || itemValue[itemValuePosInOriginalValue] != '.')
            {
				if (ExpressionStatement.ReverseStringTypeAsPriorityIfNeeded(ref itemValue, ref lastPos, ref itemValuePosInOriginalValue))
					return;
            }

			// Requires at least one character after the item position before isolating the
			// argument and scanning for an operator.
			if (itemValuePosInOriginalValue < itemValue.Length - 1)
            {
                string opString = "";
                ExpressionStatement.IsolateLastArg(ref itemValue, opStart, ref lastPos, ref itemValuePosInOriginalValue);
                char nextChar = itemValue.ExtIndexOfFirstNonSpaceCharOnOrAfter(itemValuePosInOriginalValue);
                if (nextChar == '=')
                {
                    if (itemValue.Substring(itemValuePosInOriginalValue).TrimStart().ExtStartsWith("=="))
                        opString = "==";
                    else if (itemValue.Substring(itemValuePosInOriginalValue).TrimStart().ExtStartsWithChar('='))
                        opString = "=";
                }
                else if (nextChar == '!')
                {
                    if (itemValue.Substring(itemValuePosInOriginalValue).TrimStart().ExtStartsWith("!="))
                        opString = "!=";
                }
                else if (nextChar == '<')
                {
                    if (itemValue.Substring(itemValuePosInOriginalValue).TrimStart().ExtStartsWith("<="))
                        opString = "<=";
                    else
                        opString = "<";
                }
                else if (nextChar == '>')
                {
                    if (itemValue.Substring(itemValuePosInOriginalValue).TrimStart().ExtStartsWith(">="))
                        opString = ">=";
                    else
                        opString = ">";
                }

                if (opString.Length > 0)
                {
                    int opPos = itemValue.ExtIndexOfFirstMatch(opString, itemValuePosInOriginalValue);
                    string nextOperand = OperandHelper.GetNextOperand(itemValue, opPos + opString.Length - 1, OperandOption.None).Trim();
                    if (nextOperand.Length == 0)
                        return;
                    string arg1Result = nextOperand;
                    int arg1StartPos = itemValue.ExtIndexOfFirstMatch(nextOperand, opPos + opString.Length);
                    MethodRules.ConvertStringAccessOperand(ref nextOperand, itemValueWithoutObjects, shouldFormat, out bool hasReplacement);
					if (hasReplacement)
                        StringExtensions.ReplaceAt(ref itemValue, arg1StartPos, arg1Result.Length, nextOperand);
                }
            }
        }

        /// <summary>
        /// Has three stages. First, an arithmetic operator before the item with a Double or Float
        /// left operand puts a cast in front of the item. Second, a comparison or assignment after
        /// the item passes the right operand to ConvertArithmeticOperand. Third, an arithmetic
        /// operator after the item lets the right operand's type choose the cast.
        /// </summary>
        internal static void AddNumericCastIfNeeded(ref string itemValue, string itemValueWithoutObjects, bool shouldFormat, ref int itemValuePosInOriginalValue, ref int startingPositionInResult)
        {
			// An item followed by '.' is part of a longer member chain, so none of the stages
			// apply.
			if (startingPositionInResult < itemValue.Length && itemValue[startingPositionInResult] == '.')
                return;

			if (itemValuePosInOriginalValue > 0)
			{
				char prevChar = itemValue.ExtIndexOfFirstNonSpaceCharOnOrBefore(itemValuePosInOriginalValue - 1);
				if (prevChar == '*' || prevChar == '/' || prevChar == '+' || prevChar == '-')
				{
					int prevCharPos = itemValue.ExtLastIndexOfCharMatch(prevChar, itemValuePosInOriginalValue - 1);
					string arg0 = OperandHelper.GetPreviousOperand(itemValue, prevCharPos, OperandOption.None).Trim();
					// Literals are skipped, because the type is taken only from variable names.
					if (!LiteralHelper.IsLiteral(arg0))
					{
						VarType itemType = TypeHelper.InferTypeFromVariableName(arg0);
						if (itemType == VarType.Double)
						{
							// For "total * x" with x at 8 and total taken as Double, the result is
							// "total * (double)x". The item start moves to 16, and its end to 16
							// plus the access length.
							itemValue = itemValue.Insert(itemValuePosInOriginalValue, "(double)");
							itemValuePosInOriginalValue += "(double)".Length;
							startingPositionInResult = itemValuePosInOriginalValue + itemValueWithoutObjects.Length;
							return;
						}
						else if (itemType == VarType.Float)
						{
							itemValue = itemValue.Insert(itemValuePosInOriginalValue, "(float)");
							itemValuePosInOriginalValue += "(float)".Length;
							startingPositionInResult = itemValuePosInOriginalValue + itemValueWithoutObjects.Length;
							return;
						}
					}
				}
			}

			if (startingPositionInResult < itemValue.Length)
            {
                string nextOp = itemValue.Substring(startingPositionInResult).TrimStart();
                string opString = "";
                if (nextOp.Length > 0)
                {
                    bool done = false;
                    // "<>" is tested before '<', and "==" before '=', so each operator is matched
                    // in full.
                    if (nextOp.ExtStartsWith("<>"))
                    {
                        opString = "<>";
                        done = true;
                    }
                    else if (nextOp.ExtStartsWith("<="))
                    {
                        opString = "<=";
                        done = true;
                    }
                    else if (nextOp.ExtStartsWithChar('<'))
                    {
                        opString = "<";
                        done = true;
                    }
                    else if (nextOp.ExtStartsWith(">="))
                    {
                        opString = ">=";
                        done = true;
                    }
                    else if (nextOp.ExtStartsWithChar('>'))
                    {
                        opString = ">";
                        done = true;
                    }
                    else if (nextOp.ExtStartsWith("!="))
                    {
                        opString = "!=";
                        done = true;
                    }
                    else if (nextOp.ExtStartsWith("=="))
                    {
                        opString = "==";
                        done = true;
                    }
                    else if (nextOp.ExtStartsWithChar('='))
                    {
                        opString = "=";
                        done = true;
                    }

                    if (done)
                    {
                        int opPos = itemValue.ExtIndexOfFirstMatch(opString, startingPositionInResult);
                        string nextOperand = OperandHelper.GetNextOperand(itemValue, opPos + opString.Length - 1, OperandOption.None).Trim();
                        if (nextOperand.Length == 0)
                            return;
                        // The operand is searched from the last character of the operator. The
                        // rewrite is spliced using the operand's original length.
                        int arg1StartPos = itemValue.ExtIndexOfFirstMatch(nextOperand, opPos + opString.Length - 1);
                        string arg1Result = nextOperand;
                        MethodRules.ConvertArithmeticOperand(ref nextOperand, shouldFormat, out bool hasReplacement);
						if (hasReplacement)
							StringExtensions.ReplaceAt(ref itemValue, arg1StartPos, arg1Result.Length, nextOperand);
						return;
					}

                    char nextChar = itemValue.ExtIndexOfFirstNonSpaceCharOnOrAfter(startingPositionInResult);
                    if (nextChar == '*' || nextChar == '/' || nextChar == '+' || nextChar == '-')
                    {
                        int nextCharPos = itemValue.ExtIndexOfFirstCharMatch(nextChar, startingPositionInResult);
                        // An operator followed by '=' is a compound assignment such as "+=", so no
                        // cast is added.
                        if (itemValue.ExtIndexOfFirstNonSpaceCharOnOrAfter(nextCharPos + 1) != '=')
                        {
                            string arg1 = OperandHelper.GetNextOperand(itemValue, nextCharPos, OperandOption.None).Trim();
                            if (!LiteralHelper.IsLiteral(arg1))
                            {
                                VarType itemType = TypeHelper.InferTypeFromVariableName(arg1);
                                if (itemType == VarType.Double)
                                {
                                    itemValue = itemValue.Insert(itemValuePosInOriginalValue, "(double)");
                                    itemValuePosInOriginalValue += "(double)".Length;
                                    startingPositionInResult = itemValuePosInOriginalValue + itemValueWithoutObjects.Length;
                                    return;
                                }
                                else if (itemType == VarType.Float)
                                {
                                    itemValue = itemValue.Insert(itemValuePosInOriginalValue, "(float)");
                                    itemValuePosInOriginalValue += "(float)".Length;
                                    startingPositionInResult = itemValuePosInOriginalValue + itemValueWithoutObjects.Length;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the value on the right of a comparison or assignment after the item. A
        /// single-character string literal gets a 'c' suffix. vbNullChar or "" becomes '\0'. Other
        /// operands have their string literals converted and are wrapped in ToChar when they are
        /// char expressions. An AlreadyCast marker before the item is then removed or replaced, and
        /// the positions are moved to match.
        /// </summary>
        internal static void NullCharComparisonHandling(ref string itemValue, string itemValueWithoutObjects, ref int itemValuePosInOriginalValue, ref int startingPositionInResult)
        {
            if (startingPositionInResult < itemValue.Length && itemValue[startingPositionInResult] == '.')
                return;

            int equalsPos, op2Pos;
            string opString = "";
            string nextOp;
            char op2;
            // Finds the operator, the first non-space character after it, and that character's
            // position op2Pos. Any other text after the item ends the call.
            if (startingPositionInResult < itemValue.Length)
            {
                nextOp = itemValue.Substring(startingPositionInResult).TrimStart();
                if (nextOp.ExtStartsWith("<>"))
                    opString = "<>";
                else if (nextOp.ExtStartsWith("<="))
                    opString = "<=";
                else if (nextOp.ExtStartsWithChar('<'))
                    opString = "<";
                else if (nextOp.ExtStartsWith(">="))
                    opString = ">=";
                else if (nextOp.ExtStartsWithChar('>'))
                    opString = ">";
                else if (nextOp.ExtStartsWith("!="))
                    opString = "!=";
                else if (nextOp.ExtStartsWith("=="))
                    opString = "==";
                else if (nextOp.ExtStartsWithChar('='))
                    opString = "=";
                else
                    return;

                equalsPos = itemValue.ExtIndexOfFirstMatch(opString, startingPositionInResult);
                op2 = itemValue.ExtIndexOfFirstNonSpaceCharOnOrAfter(equalsPos + opString.Length);
                op2Pos = itemValue.ExtIndexOfFirstCharMatch(op2, equalsPos + opString.Length);
            }
            else
                return;

            // At least three characters from op2Pos are needed for the shortest literal, such as
            // "a".
            if (itemValue.Length > op2Pos + 2)
            {
                string replacement = "";
                bool done = false;
                // Each literal form is skipped when a 'C' already follows it, so the suffix is not
                // added twice.
                if (!itemValue.Substring(op2Pos).ExtHasPrefix("\"\"\"\"C"))
                {
                    // The four-character literals are a doubled-quote literal and an
                    // escaped-backslash literal. Both get "c" appended so they read as character
                    // literals.
                    if (itemValue.Substring(op2Pos).TrimStart().ExtStartsWith("\"\"\"\""))
                    {
                        replacement = itemValue.Substring(op2Pos, 4);
                        done = true;
                    }
                    else if (!itemValue.Substring(op2Pos).ExtHasPrefix("\"\\\\\"C"))
                    {
                        if (itemValue.Substring(op2Pos).TrimStart().ExtStartsWith("\"\\\\\""))
                        {
                            replacement = itemValue.Substring(op2Pos, 4);
                            done = true;
                        }
                        else if (itemValue.Substring(op2Pos, 1) == "\"" && itemValue.Substring(op2Pos + 2, 1) == "\"")
                        {
                            // Handles a three-character literal such as "a". The suffix is skipped
                            // when a 'c' or 'C' already follows, so "a" becomes "a"c only once.
                            if (itemValue.Length <= op2Pos + 3 || char.ToUpper(itemValue[op2Pos + 3]) != 'C')
                            {
                                replacement = itemValue.Substring(op2Pos, 3);
                                done = true;
                            }
                        }
                    }
                }

                if (done)
                {
                    StringExtensions.ReplaceAt(ref itemValue, op2Pos, replacement.Length, replacement + "c");
                    return;
                }
            }

            // These literal checks assume exactly one space before the operator, because the
            // replaced length counts that space. "c == Microsoft.VisualBasic.Constants.vbNullChar"
            // becomes "c == '\0'".
            if (itemValue.ExtIndexOfFirstCharMatch('=') > -1)
            {
                if (itemValue.ExtIndexOfOccurrence("vbNullChar", 0) > -1)
                {
                    if (itemValue.Substring(startingPositionInResult).TrimStart().ExtStartsWith("== Microsoft.VisualBasic.Constants.vbNullChar"))
                    {
                        StringExtensions.ReplaceAt(ref itemValue, startingPositionInResult, " == Microsoft.VisualBasic.Constants.vbNullChar".Length, " == '\\0'");
                        return;
                    }
                    else if (itemValue.Substring(startingPositionInResult).TrimStart().ExtStartsWith("= Microsoft.VisualBasic.Constants.vbNullChar"))
                    {
                        StringExtensions.ReplaceAt(ref itemValue, startingPositionInResult, " = Microsoft.VisualBasic.Constants.vbNullChar".Length, " = '\\0'");
                        return;
                    }
                }

                // An empty string becomes the null character. The four-quote literal is excluded
                // because it also starts with "".
                if (itemValue.Substring(startingPositionInResult).TrimStart().ExtStartsWith("== \"\"") && !itemValue.Substring(startingPositionInResult).TrimStart().ExtStartsWith("== \"\"\"\""))
                {
                    StringExtensions.ReplaceAt(ref itemValue, startingPositionInResult, " == \"\"".Length, " == '\\0'");
                    return;
                }
                else if (itemValue.Substring(startingPositionInResult).TrimStart().ExtStartsWith("= \"\"") && !itemValue.Substring(startingPositionInResult).TrimStart().ExtStartsWith("= \"\"\"\""))
                {
                    StringExtensions.ReplaceAt(ref itemValue, startingPositionInResult, " = \"\"".Length, " = '\\0'");
                    return;
                }
            }

            // equalsPos is always set by this point, since the other path returned earlier.
            string nextOperand = OperandHelper.GetNextOperand(itemValue, equalsPos + opString.Length - 1, OperandOption.None).Trim();
            if (nextOperand.Length == 0)
                return;
			int nextOperandStartPos = itemValue.ExtIndexOfFirstMatch(nextOperand, equalsPos + opString.Length - 1);
            string arg1Result = nextOperand;
            // The line-break option is passed as a flag: true only when it is "NewLine".
            StringLiteralHelper.ConvertStringLiterals(ref nextOperand, ConversionAssistance.LineBreakOption == "NewLine");
            if (nextOperand != arg1Result)
            {
                StringExtensions.ReplaceAt(ref itemValue, nextOperandStartPos, arg1Result.Length, nextOperand);
                nextOperandStartPos = itemValue.ExtIndexOfFirstMatch(nextOperand, equalsPos + opString.Length - 1);
            }

            if (TypeHelper.IsCharExpression(nextOperand))
            {
				// The closing ')' is inserted before the prefix, so nextOperandStartPos still
				// points at the operand when the prefix goes in.
				itemValue = itemValue.Insert(nextOperandStartPos + nextOperand.Length, ")");
				string toChar = TypeNameResolver.GetTypeName(KnownType.Convert) + ".ToChar";
				itemValue = itemValue.Insert(nextOperandStartPos, toChar + "(");

				// Looks for the AlreadyCast marker, followed by a space and the char type name,
				// right before the item.
				if (itemValuePosInOriginalValue > 0 && itemValue.Substring(0, itemValuePosInOriginalValue).TrimEnd().ExtEnds(ConversionConstants.AlreadyCast + " " + TypeHelper.VarTypeToString(VarType.Char)))
                {
                    int alCastPos = itemValue.ExtLastIndexOfMatch(ConversionConstants.AlreadyCast, itemValuePosInOriginalValue);
                    // When only whitespace comes before the marker, the marker and its space are
                    // removed, and both positions shift left by the marker length + 1.
                    if (alCastPos == 0 || itemValue.Substring(0, alCastPos).Trim().Length == 0)
                    {
                        itemValue = itemValue.Remove(alCastPos, ConversionConstants.AlreadyCast.Length + 1);
                        itemValuePosInOriginalValue -= ConversionConstants.AlreadyCast.Length + 1;
                        startingPositionInResult = itemValuePosInOriginalValue + itemValueWithoutObjects.Length;
                        return;
                    }
                    else
                    {
                        // Otherwise the marker is replaced with DoubleParens, and the item start
                        // moves one place right.
                        StringExtensions.ReplaceAt(ref itemValue, alCastPos, ConversionConstants.AlreadyCast.Length, ConversionConstants.DoubleParens);
                        itemValuePosInOriginalValue++;
                        startingPositionInResult = itemValuePosInOriginalValue + itemValueWithoutObjects.Length;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when ExpressionStatement.ConvertTypedComparison rewrote the text. It
        /// first checks an array element compared after the item with "==" or "!=", then one
        /// compared before the item.
        /// </summary>
        internal static bool TypedComparisonHandling(ref string itemValue, string itemValueWithoutObjects, ref int itemValuePosInOriginalValue, ref int startingPositionInResult)
        {
            if (ConversionOptions.ConvertVariablesToAnotherType)
                return false;
            if (ConversionAssistance.SuppressComparisonConversion)
                return false;

            if (startingPositionInResult < itemValue.Length)
            {
                char nextChar = itemValue.ExtIndexOfFirstNonSpaceCharOnOrAfter(startingPositionInResult);
                // A '.', '[' or '(' after the item means the expression continues, so there is no
                // plain comparison. For C++, ':' and '-' stop it too, and for C# an "as " cast
                // does.
                if (nextChar == '.' || nextChar == '[' || nextChar == '(')
                    return false;

                if (ApplicationSettings.TargetLanguage == LanguageId.CPlusCode)
                {
                    if (nextChar == ':' || nextChar == '-')
                        return false;
                }
                else if (ApplicationSettings.TargetLanguage == LanguageId.CSharpCode && itemValue.Substring(startingPositionInResult).TrimStart().ExtStartsWith("as "))
                    return false;

                if ((nextChar == '=' && itemValue.Substring(startingPositionInResult).TrimStart().ExtStartsWith("==")) || (nextChar == '!' && itemValue.Substring(startingPositionInResult).TrimStart().ExtStartsWith("!=")))
                {
                    int opPos = itemValue.ExtIndexOfFirstCharMatch(nextChar, startingPositionInResult);
                    // The operand search starts at the second character of "==" or "!=".
                    string nextOperand = OperandHelper.GetNextOperand(itemValue, opPos + 1, OperandOption.None).Trim();
                    if (TypeHelper.IsArrayIndexAccess(nextOperand, false, out string varName, out string indexString, out string remainder))
                    {
                        VarType operandType = TypeHelper.GetTypeFromVariableName(varName);
                        // The element's type comes from the array's variable name. It is passed
                        // with the rebuilt element text so the comparison can be converted.
                        if (ExpressionStatement.ConvertTypedComparison(ref itemValue, itemValueWithoutObjects, varName + indexString + remainder, operandType, ref itemValuePosInOriginalValue, ref startingPositionInResult))
                            return true;
                    }
                }
            }

            if (itemValuePosInOriginalValue > 0 && itemValue.ExtIndexOfFirstNonSpaceCharOnOrBefore(itemValuePosInOriginalValue - 1) == '=')
            {
                int equalsPos = itemValue.ExtLastIndexOfCharMatch('=', itemValuePosInOriginalValue - 1);
                int prevOperandPos;
                if (itemValue[equalsPos - 1] != '=' || itemValue[equalsPos - 1] != '!')
                    prevOperandPos = equalsPos - 1;
                else
                    prevOperandPos = equalsPos;

                // The left operand is taken from the '=' found before the item and tested the same
                // way as the right side.
                string prevOperand = OperandHelper.GetPreviousOperand(itemValue, prevOperandPos, OperandOption.None).Trim();
                if (TypeHelper.IsArrayIndexAccess(prevOperand, false, out string varName, out string indexString, out string remainder))
                {
                    VarType operandType = TypeHelper.GetTypeFromVariableName(varName);
                    if (ExpressionStatement.ConvertTypedComparison(ref itemValue, itemValueWithoutObjects, varName + indexString + remainder, operandType, ref itemValuePosInOriginalValue, ref startingPositionInResult))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Makes three passes over the name lists: properties not followed by '(', methods with a
        /// non-empty argument list, and members with empty or no parentheses. Each pass rescans the
        /// edited text, and each match found goes through ConvertStringMemberUsage.
        /// </summary>
        internal static void ConvertStringMembers(ref string itemValue, bool sourceIsDotNetCode, bool considerMethodArgs)
        {
            if (itemValue.ExtIndexOfFirstCharMatch('.') == -1)
                return;

            foreach (string propertyName in TypeHelper.StringPropertyNames)
            {
                int namePos = -1;
                // namePos is the index of the ".name" match plus 1, so it points at the name
                // itself. The next search starts after it, and a miss gives -1 + 1 = 0, which ends
                // the loop. In "a.Length + b.Length", namePos is 2, then 13, then 0.
                while ((namePos = 1 + itemValue.ExtIndexOfOccurrence("." + propertyName, namePos + 1)) > 0)
                {
                    // A '(' after the name means it is a call, not a property read, so it is
                    // skipped.
                    if (namePos + propertyName.Length == itemValue.Length || itemValue.ExtIndexOfFirstNonSpaceCharOnOrAfter(namePos + propertyName.Length) != '(')
                    {
                        string objectName = OperandHelper.GetObjectNameBefore(itemValue, namePos);
                        // Accesses whose object is a type name are not converted.
                        if (objectName.Length > 0 && !ApplicationSettings.IsTypeName(objectName))
                        {
                            // The span runs from the nearest object name at or before the member
                            // through the end of the name. The positions that come back are local
                            // and are discarded.
                            int startPos = itemValue.ExtLastIndexOfMatch(objectName, namePos);
                            int endPos = namePos + propertyName.Length;
                            string memberAccess = itemValue.Substring(startPos, endPos - startPos);
                            ConvertStringMemberUsage(ref itemValue, memberAccess, ref startPos, ref endPos, sourceIsDotNetCode, considerMethodArgs);
                        }
                    }
                }
            }

            foreach (string methodName in TypeHelper.StringMethodsWithArgs)
            {
                int namePos = -1;
                while ((namePos = 1 + itemValue.ExtIndexOfOccurrence("." + methodName, namePos + 1)) > 0)
                {
                    if (namePos + methodName.Length < itemValue.Length && itemValue.ExtIndexOfFirstNonSpaceCharOnOrAfter(namePos + methodName.Length) == '(')
                    {
                        int parenPos = itemValue.ExtIndexOfFirstCharMatch('(', namePos + methodName.Length);
                        int endParenPos = ExpressionElement.IndexOfClosingParen(itemValue, parenPos, ParenOption.Round);
                        // Unbalanced parentheses stop the whole method, not just this name.
                        if (endParenPos == -1)
                            return;

                        string args = ExpressionElement.GetInnerText(itemValue, parenPos, endParenPos).Trim();
                        // A call with empty arguments is left to the third pass.
                        if (args.Length > 0)
                        {
                            string objectName = OperandHelper.GetObjectNameBefore(itemValue, namePos);
                            if (objectName.Length > 0)
                            {
                                int startPos = itemValue.ExtLastIndexOfMatch(objectName, namePos);
                                int endPos = endParenPos + 1;
                                string memberAccess = itemValue.Substring(startPos, endPos - startPos);
                                ConvertStringMemberUsage(ref itemValue, memberAccess, ref startPos, ref endPos, sourceIsDotNetCode, considerMethodArgs);
                                // When the access sits in parentheses, the span is widened by one
                                // on each side and converted again, so an operator outside the
                                // parentheses is also handled.
                                if (OperandHelper.IsEnclosedInParens(itemValue, startPos, endPos))
                                {
                                    endPos++;
                                    startPos--;
                                    memberAccess = itemValue.Substring(startPos, endPos - startPos);
                                    ConvertStringMemberUsage(ref itemValue, memberAccess, ref startPos, ref endPos, sourceIsDotNetCode, considerMethodArgs);
                                }
                            }
                        }
                    }
                }
            }

            foreach (string memberName in TypeHelper.StringMethodsWithoutArgs)
            {
                int namePos = -1;
                while ((namePos = 1 + itemValue.ExtIndexOfOccurrence("." + memberName, namePos + 1)) > 0)
                {
                    int startPos, endPos;
                    string memberAccess;
                    if (namePos + memberName.Length < itemValue.Length && itemValue.ExtIndexOfFirstNonSpaceCharOnOrAfter(namePos + memberName.Length) == '(')
                    {
                        int parenPos = itemValue.ExtIndexOfFirstCharMatch('(', namePos + memberName.Length);
                        int endParenPos = ExpressionElement.IndexOfClosingParen(itemValue, parenPos, ParenOption.Round);
                        if (endParenPos == -1)
                            return;
                        // Parentheses with arguments inside are skipped; only an empty "()" is
                        // accepted here.
                        if (endParenPos != parenPos + 1)
                            continue;

                        string objectName = OperandHelper.GetObjectNameBefore(itemValue, namePos);
                        if (objectName.Length <= 0 || ApplicationSettings.IsTypeName(objectName))
                            continue;

                        startPos = itemValue.ExtLastIndexOfMatch(objectName, namePos);
                        endPos = endParenPos + 1;
                        memberAccess = itemValue.Substring(startPos, endPos - startPos);
                    }
                    else
                    {
                        // In the form without parentheses, a type name as the object is not
                        // excluded.
                        string objectName = OperandHelper.GetObjectNameBefore(itemValue, namePos);
                        if (objectName.Length <= 0)
                            continue;

                        startPos = itemValue.ExtLastIndexOfMatch(objectName, namePos);
                        endPos = namePos + memberName.Length;
                        memberAccess = itemValue.Substring(startPos, endPos - startPos);
                    }

                    // Both forms end at the same conversion. The parenthesised case is then
                    // widened and run again, as in the previous pass.
                    ConvertStringMemberUsage(ref itemValue, memberAccess, ref startPos, ref endPos, sourceIsDotNetCode, considerMethodArgs);
                    if (OperandHelper.IsEnclosedInParens(itemValue, startPos, endPos))
                    {
                        endPos++;
                        startPos--;
                        memberAccess = itemValue.Substring(startPos, endPos - startPos);
                        ConvertStringMemberUsage(ref itemValue, memberAccess, ref startPos, ref endPos, sourceIsDotNetCode, considerMethodArgs);
                    }
                }
            }
        }

        /// <summary>
        /// Appends ".ToString()" (".toString()" for Java) after the item when a '+' joins it to a
        /// string literal. Nothing is added when variables are converted to another type.
        /// </summary>
        internal static void AddToStringIfConcatenated(ref string itemValue, int itemValuePosInOriginalValue, int startingPositionInResult)
        {
            if (ConversionOptions.ConvertVariablesToAnotherType)
                return;

            // A '+' before the item is handled first. This branch always returns, so a '+' after
            // the item is then never examined.
            if (itemValuePosInOriginalValue > 0 && itemValue.ExtIndexOfFirstNonSpaceCharOnOrBefore(itemValuePosInOriginalValue - 1) == '+')
            {
                int plusPos = itemValue.ExtLastIndexOfOccurrence('+', itemValuePosInOriginalValue);
                if (itemValue.ExtIndexOfFirstNonSpaceCharOnOrBefore(plusPos - 1) == '"')
                {
                    // An item followed by '.' is still part of a member chain, so the call is not
                    // added there.
                    if (startingPositionInResult >= itemValue.Length || itemValue[startingPositionInResult] != '.')
                    {
                        if (ApplicationSettings.TargetLanguage == LanguageId.JavaCode)
                            itemValue = itemValue.Insert(startingPositionInResult, ".toString()");
                        else
                            itemValue = itemValue.Insert(startingPositionInResult, ".ToString()");
                    }
                }
                return;
            }

            // With no '+' before the item, a '+' after it followed by a string literal gets the
            // same call, added right at the item's end.
            if (startingPositionInResult < itemValue.Length && itemValue.ExtIndexOfFirstNonSpaceCharOnOrAfter(startingPositionInResult) == '+')
            {
                int plusPos = itemValue.ExtIndexOfOccurrence('+', startingPositionInResult);
                if (itemValue.ExtIndexOfFirstNonSpaceCharOnOrAfter(plusPos + 1) == '"')
                {
                    if (ApplicationSettings.TargetLanguage == LanguageId.JavaCode)
                        itemValue = itemValue.Insert(startingPositionInResult, ".toString()");
                    else
                        itemValue = itemValue.Insert(startingPositionInResult, ".ToString()");
                }
            }
        }
    }
