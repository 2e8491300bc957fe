/*
 * Rewrites single lines of VB source text in place into C# forms. Lambda headers become arrow
 * lambdas, and mapped names are swapped for their targets. AddHandler and RemoveHandler become +=
 * and -= subscriptions, a Case clause becomes an if or else-if condition, and empty-string
 * comparisons on strings become string.IsNullOrEmpty calls. The two lambda methods share the
 * LambdaKeywords table and the same scan: keyword, directly following '(', matching close bracket.
 */
using System;
using System.Collections.Generic;

internal static class ExpressionConverter
{
	#region Functions
	/// <summary>
	/// Strips an 'As Type' clause after a lambda's parameter list, e.g. 'Function(x As Integer) As
	/// Long' becomes 'Function(x As Integer)'. The parameter's own As stays because only text after
	/// the matching close bracket is checked. The removed span runs from As through the end of the
	/// type that GetNextExpression returns, and trailing spaces are then trimmed.
	/// </summary>
	internal static void RemoveLambdaReturnTypes(ref string line)
	{
		if (Extensions.IndexOfChar(line, '(') == -1)
		{
			return;
		}

		foreach (string keyword in LambdaKeywords)
		{
			int keywordPos = -1;
			// Each pass restarts one past the previous keyword. The keyword only counts when '('
			// follows it with no space between.
			while ((keywordPos = StringFunctions.IndexOfUnqualifiedWord(line, keyword, keywordPos + 1)) > -1)
			{
				if (StringFunctions.CharAt(line, keywordPos + keyword.Length) == '(')
				{
					int openPos = Extensions.IndexOfChar(line, '(', keywordPos);
					int closePos = BracketHelper.FindMatchingClose(line, openPos, BracketType.Round);
					if (closePos > -1 && closePos < line.Length - 1 && StringFunctions.StartsWithWord(line.Substring(closePos + 1).TrimStart(), Keywords.As + " "))
					{
						int asPos = StringFunctions.IndexOfInCode(line, Keywords.As, closePos);
						string typeName = GlobalMembers.GetNextExpression(line, asPos + Keywords.As.Length, OperatorPrecedence.None);
						int typePos = Extensions.IndexOfOrdinal(line, typeName, asPos + Keywords.As.Length);
						int typeEnd = typePos + typeName.Length - 1;
						line = line.Remove(asPos, 1 + typeEnd - asPos).TrimEnd();
					}
				}
			}
		}
	}

	/// <summary>
	/// Replaces the text from Function or Sub through the closing bracket with '(params) =&gt; '.
	/// In a Function body, a '=' glued right after the first word becomes '==', so 'Function(a)
	/// a=b' ends as '(a) =&gt; a==b'.
	/// </summary>
	internal static void ConvertLambdas(ref string line, List<string> lines, int lineIndex, ConversionState state)
	{
		if (Extensions.IndexOfChar(line, '(') == -1)
		{
			return;
		}

		foreach (string keyword in LambdaKeywords)
		{
			int keywordPos = -1;
			while ((keywordPos = StringFunctions.IndexOfUnqualifiedWord(line, keyword, keywordPos + 1)) > -1)
			{
				if (StringFunctions.CharAt(line, keywordPos + keyword.Length) == '(')
				{
					int openPos = Extensions.IndexOfChar(line, '(', keywordPos);
					int closePos = BracketHelper.FindMatchingClose(line, openPos, BracketType.Round);
					if (closePos > -1)
					{
						// For 'Async Function', only the Async word's characters are cut. All
						// three saved positions shift left by that length so that later Substring
						// and ReplaceAt calls still line up.
						bool isAsync = StringFunctions.EndsWithWord(line.Substring(0, openPos).TrimEnd(), Keywords.Async + " " + Keywords.Function);
						if (isAsync)
						{
							int asyncPos = StringFunctions.LastIndexOfInCode(line, Keywords.Async, openPos);
							line = line.Remove(asyncPos, Keywords.Async.Length);
							keywordPos -= Keywords.Async.Length;
							openPos -= Keywords.Async.Length;
							closePos -= Keywords.Async.Length;
						}

						string parameters = BracketHelper.GetBracketContents(line, openPos, BracketType.Round).Trim();

						string[] parameterParts = StringFunctions.SplitOutsideBrackets(parameters, ',', false);
						// The list is converted to typed C# parameters only when the first
						// parameter holds a space, as in 'x As Integer'. Bare names such as 'x, y'
						// are kept verbatim, and the type flags the conversion reports are
						// discarded.
						if (parameterParts[0].Contains(" "))
						{
							parameters = LanguageConverter.ConvertParameterList(parameters, out bool NeedsStrType, out bool NeedsObjType, true, true);
						}

						// One span of 1 + closePos - keywordPos characters is replaced. The next
						// search starts after keywordPos, which now points at the new '('.
						StringFunctions.ReplaceAt(ref line, keywordPos, 1 + closePos - keywordPos, "(" + parameters + ") => ");
						StringFunctions.CollapseSpaces(ref line);

						if (keyword == Keywords.Function)
						{
							int arrowPos = Extensions.IndexOfOrdinal(line, "=>", keywordPos);
							int bodyStart = arrowPos + "=>".Length;
							string firstWord = StringFunctions.FirstWord(line.Substring(bodyStart));
							if (firstWord.Length > 0)
							{
								int afterWord = Extensions.IndexOfOrdinal(line, firstWord, bodyStart) + firstWord.Length;
								// Only an '=' directly after the word counts. In 'a = b', CharAt
								// sees the space and the body stays unchanged.
								if (StringFunctions.CharAt(line, afterWord) == '=')
								{
									int equalsPos = Extensions.IndexOfChar(line, '=', afterWord);
									StringFunctions.ReplaceAt(ref line, equalsPos, 1, "==");
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// A cheap code search first skips mappings whose source name never occurs. Every identifier
	/// occurrence is then checked: excluded owners are skipped, and property assignments go to
	/// SetterName when it is non-empty. Other uses are renamed to TargetName unless they resolve to
	/// a user-defined member. An empty SetterName or TargetName leaves the matching use untouched.
	/// </summary>
	internal static void ConvertFunctionCalls(ref string line, bool checkLocals, string typeContext, List<FunctionMapping> mappings, bool exactMatch)
	{
		for (int index = 0; index < mappings.Count; index++)
		{
			if (StringFunctions.IndexOfInCode(line, mappings[index].SourceName, 0) != -1)
			{
				FunctionMapping mapping = mappings[index];
				int position = -1;
				while ((position = StringFunctions.IndexOfInCode(line, mapping.SourceName, position + 1)) > -1)
				{
					if (IdentifierHelper.IsIdentifierAt(line, position))
					{
						string qualifier = ExpressionExtraction.GetQualifierBefore(line, position);

						if (ConversionFilter.IsExcluded(MemberScope.Global, mapping.OwnerType, false, "", false, qualifier, typeContext, exactMatch ? MatchMode.Exact : MatchMode.Normal, ""))
						{
							continue;
						}

						string assignedValue, arguments;
						if (MemberLookup.IsPropertyAssignment(line, mapping.SourceName, position, out assignedValue, out arguments))
						{
							if (mapping.SetterName.Length > 0)
							{
								AssignmentConverter.ConvertPropertyAssignment(ref line, mapping.SourceName, position, arguments, assignedValue, mapping.SetterName);
							}
						}
						else
						{
							if (mapping.TargetName.Length > 0)
							{
								if (!ConversionFilter.IsUserDefinedMember(line, position, mapping.SourceName, qualifier, false, mapping.RequiredNamespace, checkLocals, exactMatch ? MatchMode.Exact : MatchMode.Normal, MemberScope.Global, new MemberMatchOptions(true, false, false, true, -1, -1, false), mapping.Parameters))
								{
									// A ConvertsFormat mapping then has its format string
									// rewritten from the same position; the reported culture flag
									// is unused.
									StringFunctions.ReplaceAt(ref line, position, mapping.SourceName.Length, mapping.TargetName);

									if (mapping.ConvertsFormat)
									{
										FormatStringConverter.ConvertFormatCall(ref line, out bool UsingCurrentCultureFormat, mapping.TargetName, position, mapping.RequiredNamespace, true);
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
	/// Removes the keyword and the space after the comma, so 'AddHandler btn.Click, AddressOf
	/// OnClick' becomes 'btn.Click,AddressOf OnClick'. The comma is then replaced by the operator,
	/// possibly with 'New T(' plus a ')' appended at line end. Every 'AddressOf ' is deleted last,
	/// giving 'btn.Click += OnClick'.
	/// </summary>
	internal static void ConvertHandlerStatement(ref string line, string keyword, int keywordPos, bool isStatement)
	{
		int commaPos = Extensions.IndexOfChar(line, ',', keywordPos);
		string handler = GlobalMembers.GetNextExpression(line, commaPos, OperatorPrecedence.None).Trim();
		bool isNewDelegate = Extensions.StartsWithOrdinal(handler, Keywords.New + " ");
		if (commaPos + 1 < line.Length && line[commaPos + 1] == ' ')
		{
			line = line.Remove(commaPos + 1, 1);
		}
		// After this removal, keywordPos is where the event expression starts, which is why it is
		// read from keywordPos - 1 below.
		line = line.Remove(keywordPos, keyword.Length + 1);

		if (isNewDelegate)
		{
			if (keyword == Keywords.AddHandler)
			{
				StringFunctions.ReplaceWord(ref line, "," + Keywords.New + " ", " += " + Keywords.New + " ", false, true, false);
			}
			else
			{
				StringFunctions.ReplaceWord(ref line, "," + Keywords.New + " ", " -= " + Keywords.New + " ", false, true, false);
			}
		}
		else
		{
			string ownerType;
			string ownerNamespace = "";

			string eventName;
			// The expression is split at its last dot. 'Me' or an undotted name gives an empty
			// ownerType, and an owner the resolver cannot type falls back to its own text when it
			// is a known framework type.
			string eventExpression = GlobalMembers.GetNextExpression(line, keywordPos - 1, OperatorPrecedence.None).Trim();
			int dotPos = Extensions.LastIndexOfChar(eventExpression, '.');
			if (dotPos > -1)
			{
				string owner = GlobalMembers.GetLastExpression(eventExpression, dotPos, OperatorPrecedence.None).Trim();
				if (owner == Keywords.Me)
				{
					ownerType = "";
				}
				else
				{
					TypeResolver.ResolveMemberType(owner, true, out ownerType, out ownerNamespace, out string memberName);
					if (ownerType.Length == 0 && FrameworkTypeInfo.IsKnownType(owner))
					{
						ownerType = owner;
					}
				}

				eventName = eventExpression.Substring(dotPos + 1);
			}
			else
			{
				ownerType = "";
				eventName = eventExpression;
			}

			string assignOperator;

			if (keyword == Keywords.AddHandler)
			{
				assignOperator = " += ";
			}
			else
			{
				assignOperator = " -= ";
			}

			// With AddressOf present, the separator is the last comma before it, so commas inside
			// the event expression are not taken for it.
			int addressOfPos = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.AddressOf + " ", 0);
			int separatorPos;
			if (addressOfPos > -1)
			{
				separatorPos = Extensions.LastIndexOfChar(line, ',', addressOfPos);
			}
			else
			{
				separatorPos = Extensions.IndexOfChar(line, ',', keywordPos);
			}

			if (addressOfPos > -1)
			{
				string handlerName;
				string delegateType = "";

				handlerName = StringFunctions.FirstWord(line.Substring(addressOfPos + Keywords.AddressOf.Length + 1));

				if (handlerName == Keywords.New)
				{
					StringFunctions.ReplaceAt(ref line, separatorPos, 1, assignOperator);
				}
				else
				{
					// This pairing always gets ShutdownEventHandler, whatever
					// ExplicitDelegateCreation says.
					if (StringFunctions.EqualsIgnoreCase(eventName, "Shutdown") && StringFunctions.EndsWithWord(handlerName, "AutoSaveSettings") && StringFunctions.EqualsIgnoreCase(ConversionContext.CurrentTypeName(), "Settings"))
					{
						delegateType = "Microsoft.VisualBasic.ApplicationServices.ShutdownEventHandler";
					}
					else if (!ConversionOptions.ExplicitDelegateCreation)
					{
						StringFunctions.ReplaceAt(ref line, separatorPos, 1, assignOperator);
					}
					else
					{
						// An empty lookup result falls back to a bare operator.
						delegateType = MemberLookup.GetDelegateTypeName(ownerType, TypeNameHelper.Normalize(ownerNamespace), eventName, handlerName);
						if (delegateType.Length == 0)
						{
							StringFunctions.ReplaceAt(ref line, separatorPos, 1, assignOperator);
						}
					}

					if (delegateType.Length > 0)
					{
						StringFunctions.ReplaceAt(ref line, separatorPos, 1, assignOperator + Keywords.New + " " + delegateType + "(");
						line = line + ")";
					}
				}
			}
			else
			{
				StringFunctions.ReplaceAt(ref line, separatorPos, 1, assignOperator);
			}
		}
		StringFunctions.ReplaceWord(ref line, Keywords.AddressOf + " ", "", false);
	}

	/// <summary>
	/// Values are split at top-level commas; when there are several, each is bracketed and joined
	/// with ' || '. Example: clause 'Case 1, 3 To 5', selector 'x', first case gives 'If ((x == 1)
	/// || (x &gt;= 3 &amp;&amp; x &lt;= 5))'. A non-first clause that is exactly Else sets isElse.
	/// </summary>
	internal static void ConvertCaseClause(ref string clause, string selector, bool isFirstCase, string indentation, out bool isElse)
	{
		string condition = "";
		string[] values = StringFunctions.SplitOutsideBrackets(clause, ',', false);
		isElse = false;

		if (isFirstCase)
		{
			condition = indentation + Keywords.If + " (";
		}
		else
		{
			if (StringFunctions.EqualsIgnoreCase(clause.Trim(), Keywords.Else))
			{
				isElse = true;
				clause = indentation + Keywords.Else;
				return;
			}
			condition = indentation + Keywords.CSharpElseIf + " (";
		}

		for (int index = 0; index < values.Length; index++)
		{
			string value = values[index];
			if (index == 0)
			{
				// Only the first value carries Case; both the 'Case ' and 'Case(' forms are
				// stripped.
				StringFunctions.ReplaceWord(ref value, Keywords.Case + " ", "", false);
				StringFunctions.ReplaceWord(ref value, Keywords.Case + "(", "(", false);
			}
			value = value.Trim();

			if (index > 0)
			{
				condition += " || ";
			}

			if (values.Length > 1)
			{
				condition += "(";
			}

			int toPos = StringFunctions.IndexOfInCode(value, " " + Keywords.To + " ", 0);

			if (toPos > 0)
			{
				string lowerBound = value.Substring(0, toPos).Trim();
				string upperBound = value.Substring(toPos + Keywords.To.Length + 1).Trim();
				condition += selector + " >= " + lowerBound + " && " + selector + " <= " + upperBound;
			}
			else if (StringFunctions.StartsWithWord(value, Keywords.Is))
			{
				string comparisonOperator;
				// Operators are tested longest first so that '<>' and '<=' are not read as '<'.
				// The operand starts after 'Is', a space and the operator: 'Is <= 5' skips 1 + 2 +
				// 2 characters, leaving '5', and gives 'x <= 5'. With no operator, 'Is' itself is
				// used.
				if (Extensions.IndexOfOrdinal(value, "<>") > -1)
				{
					comparisonOperator = "<>";
				}
				else if (Extensions.IndexOfOrdinal(value, "<=") > -1)
				{
					comparisonOperator = "<=";
				}
				else if (Extensions.IndexOfChar(value, '<') > -1)
				{
					comparisonOperator = "<";
				}
				else if (Extensions.IndexOfOrdinal(value, ">=") > -1)
				{
					comparisonOperator = ">=";
				}
				else if (Extensions.IndexOfChar(value, '>') > -1)
				{
					comparisonOperator = ">";
				}
				else if (Extensions.IndexOfChar(value, '=') > -1)
				{
					comparisonOperator = "=";
				}
				else
				{
					comparisonOperator = "";
				}

				string operand;
				if (comparisonOperator.Length == 0)
				{
					operand = value.Substring(1 + Keywords.Is.Length).Trim();
					comparisonOperator = "Is";
				}
				else
				{
					operand = value.Substring(1 + Keywords.Is.Length + comparisonOperator.Length).Trim();
				}
				condition += selector + " " + comparisonOperator + " " + operand;
			}
			else if (StringFunctions.IndexOfInCode(value, '=', 0) > -1 || StringFunctions.IndexOfInCode(value, '<', 0) > -1 || StringFunctions.IndexOfInCode(value, '>', 0) > -1 || StringFunctions.IndexOfUnqualifiedWord(value, "IsNot", 0, false, true) > -1 || StringFunctions.IndexOfUnqualifiedWord(value, "Is", 0, false, true) > -1)
			{
				// A value that already holds a comparison, Is or IsNot is bracketed whole.
				condition = condition + selector + " == (" + value + ")";
			}
			else
			{
				if (!Extensions.StartsWith(value, '('))
				{
					// Unbracketed And, Or or Xor values are wrapped so the == covers the whole
					// value.
					if (StringFunctions.IndexOfUnqualifiedWord(value, Keywords.And, 0) > -1 || StringFunctions.IndexOfUnqualifiedWord(value, Keywords.Or, 0) > -1 || StringFunctions.IndexOfUnqualifiedWord(value, Keywords.Xor, 0) > -1)
					{
						value = "(" + value + ")";
					}
				}
				condition = condition + selector + " == " + value;
			}

			if (values.Length > 1)
			{
				condition += ")";
			}
		}

		clause = condition + ")";
	}

	/// <summary>
	/// String.Empty and .Equals forms are first normalized to '== ""'. Each '== ""' or '!= ""'
	/// whose left operand infers as String is then replaced, e.g. 'name == ""' becomes
	/// 'string.IsNullOrEmpty(name)'. Operands of other or unknown type stay unchanged.
	/// </summary>
	internal static void ConvertEmptyStringComparisons(ref string line)
	{
		if (Extensions.IndexOfChar(line, '=') == -1)
		{
			return;
		}

		if (Extensions.IndexOfChar(line, '.') > -1)
		{
			StringFunctions.ReplaceWord(ref line, "System.String.Empty", "String.Empty", true, false, false);
			StringFunctions.ReplaceWord(ref line, "== String.Empty", "== \"\"", true, false, false);
			StringFunctions.ReplaceWord(ref line, "==String.Empty", "== \"\"", true, false, false);
			StringFunctions.ReplaceWord(ref line, "!= String.Empty", "!= \"\"", true, false, false);
			StringFunctions.ReplaceWord(ref line, "!=String.Empty", "!= \"\"", true, false, false);
			StringFunctions.ReplaceWord(ref line, ".Equals(\"\")", " == \"\"", true, false, false);
			StringFunctions.ReplaceWord(ref line, ".Equals(String.Empty)", " == \"\"", true, false, false);
		}

		StringFunctions.ReplaceWord(ref line, "==\"\"", "== \"\"", true);

		int equalPos = -1;
		while ((equalPos = StringFunctions.IndexOfInCode(line, "== \"\"", equalPos + 1)) > -1)
		{
			// A match is skipped whenever '== """' occurs from it onward.
			if (Extensions.IndexOfOrdinal(line, "== \"\"\"", equalPos) <= -1)
			{
				string leftSide = GlobalMembers.GetLastExpression(line, equalPos, OperatorPrecedence.None).Trim();
				if (leftSide.Length > 0)
				{
					string leftType = TypeInference.GetExpressionTypeName(leftSide, true);
					if (leftType.Length > 0 && TypeInference.GetDataType(leftType) == PrimitiveType.String)
					{
						// A missing space is inserted so that the text matches 'left == ""'
						// exactly; equalPos moves along to keep pointing at ==.
						if (line[equalPos - 1] != ' ')
						{
							line = line.Insert(equalPos, " ");
							equalPos++;
						}

						string comparison = leftSide + " == \"\"";
						string replacement = "string.IsNullOrEmpty(" + leftSide + ")";
						StringFunctions.ReplaceWord(ref line, comparison, replacement, true);
					}
				}
			}
		}

		StringFunctions.ReplaceWord(ref line, "!=\"\"", "!= \"\"", true, true, false);

		int notEqualPos = -1;
		while ((notEqualPos = StringFunctions.IndexOfInCode(line, "!= \"\"", notEqualPos + 1, true, false)) > -1)
		{
			if (Extensions.IndexOfOrdinal(line, "!= \"\"\"", notEqualPos) <= -1)
			{
				string leftSide = GlobalMembers.GetLastExpression(line, notEqualPos, OperatorPrecedence.None).Trim();
				if (leftSide.Length > 0)
				{
					string leftType = TypeInference.GetExpressionTypeName(leftSide, true);
					if (leftType.Length > 0 && TypeInference.GetDataType(leftType) == PrimitiveType.String)
					{
						if (line[notEqualPos - 1] != ' ')
						{
							line = line.Insert(notEqualPos, " ");
							notEqualPos++;
						}

						string comparison = leftSide + " != \"\"";
						string replacement = " ! string.IsNullOrEmpty(" + leftSide + ")";
						StringFunctions.ReplaceWord(ref line, comparison, replacement, true);
						StringFunctions.CollapseSpaces(ref line);
					}
				}
			}
		}
	}
	#endregion

	#region Data
	private readonly static string[] RelationalOperators = new string[] {"<=", ">=", "<", ">"};
	private readonly static string[] ConversionFunctions = new string[] {"CBool", "CByte", "CChar", "CDate", "CDbl", "CDec", "CInt", "CLng", "CSByte", "CShort", "CSng", "CStr", "CUInt", "CULng", "CUShort"};
	private readonly static string[] IntegerConvertMethods = new string[] {"ToByte", "ToInt32", "ToInt64", "ToSByte", "ToInt16", "ToUInt32", "ToUInt64", "ToUInt16"};
	private readonly static List<string> ConvertToStringFunctions = new List<string> {"Convert.ToString", "System.Convert.ToString"};
	private readonly static List<string> EqualityOperators = new List<string> {"==", "<>"};
	private readonly static string[] LambdaKeywords = new string[] {Keywords.Function, Keywords.Sub};
	private readonly static char[] TypeCharacters = new char[] {'%', '&', '#', '!', '@', '$'};
	#endregion
}
