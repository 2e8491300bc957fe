/*
 * Rewrites one line of Visual Basic LINQ query text, passed by reference, into C# query syntax.
 * UpdateVBNetLinq first adjusts Group By keys and Aggregate statements. It then visits each From
 * keyword, fixing the range variable, the select list, Where and Order By clauses written after
 * Select, Into aggregates and trailing query operators, before a final pass adjusts keyword
 * spelling, call parentheses and comma-joined sources. Each step edits the same string in place,
 * so every insertion or removal is followed by shifting any saved index that lies after it.
 * Separate entry points add missing parentheses to LINQ method calls and split a converted query
 * over several entries of a shared line list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Has no mutable fields; the lookup tables at the end are read-only, and the only side effect
/// beyond the edited string is registering typed range variables through GlobalVars.AddMember.
/// </summary>
internal static class LinqQueryConverter
{
	/// <summary>
	/// Exact match against newArrayList, so the argument must be a bare method name such as Where
	/// rather than a call or qualified text; null simply gives false.
	/// </summary>
	internal static bool IsVBNetLinqString(String strVB6)
	{
		return newArrayList.Contains(strVB6);
	}

	/// <summary>
	/// usesLinqToDataSets becomes true once a From or Aggregate is taken as a query keyword, and
	/// only then does the closing pass (keyword replacement, parentheses on method calls,
	/// comma-to-From) run, so text without a query is not touched by that pass.
	/// </summary>
	internal static void UpdateVBNetLinq(ref String strVB6)
	{
		bool usesLinqToDataSets = false;

		// Both rewrites run before the From loop; the Aggregate rewrite replaces Aggregate with
		// '(From', so the loop below then handles that query like any other.
		AddRangeVariableToGroupBy(ref strVB6);
		ConvertAggregateInStatementToAssignment(ref strVB6, ref usesLinqToDataSets);

		// lastFromIndex is where the next From search starts (plus one); it is moved past From
		// clauses that belong to the current query and reset by ConvertQueryOperatorsToMethods
		// after wrapping, so each query is entered once.
		int lastFromIndex = -1;
		int fromIndex = -1;

		while ((fromIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, Keywords.From, lastFromIndex + 1)) > -1)
		{
			// fromParenLevel is the query's own parenthesis depth; Select, Into and following From
			// keywords count as part of this query only at that depth, which keeps parenthesized
			// subqueries apart.
			int fromParenLevel = BracketHelper.GetParenthesisDepth(strVB6, fromIndex);
			// selectIndex is -1 when no Select exists at this depth, and much of the code below
			// branches on that.
			int selectIndex = NextSelectKeyword(strVB6, fromIndex, fromParenLevel);
			lastFromIndex = fromIndex;

			// A From at the very end has nothing after it; lastFromIndex has already moved, so the
			// next search starts beyond it.
			if (fromIndex + Keywords.From.Length >= strVB6.Length)
			{
				continue;
			}

			char nextChar = StringFunctions.NextNonWhitespaceChar(strVB6, fromIndex + Keywords.From.Length);
			// From followed by an operator character, member access or punctuation is a name or
			// a call, not a query keyword; such text is skipped and does not count as LINQ.
			if (GlobalMembers.IsOperatorChar(nextChar) || nextChar == '.' || nextChar == ',' || nextChar == '(' || nextChar == ')' || nextChar == '{' || nextChar == '}')
			{
				continue;
			}

			usesLinqToDataSets = true;

			// Insert a comma after a closing parenthesis that precedes another 'From' of the same query
			int nextFromIndex = fromIndex + 1;
			// Only From keywords before this query's Select and at its depth are considered; a
			// From directly preceded by ')' gets a comma after that parenthesis.
			while ((nextFromIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, Keywords.From, nextFromIndex + 1)) > -1 && nextFromIndex < selectIndex)
			{
				if (BracketHelper.IsAtParenthesisDepth(strVB6, nextFromIndex, fromParenLevel))
				{
					char previousChar = StringFunctions.PreviousNonWhitespaceChar(strVB6, nextFromIndex - 1);
					if (previousChar == ')')
					{
						// Only whitespace lies between the ')' found by PreviousNonWhitespaceChar
						// and the From, so searching backward from the From finds that same
						// parenthesis.
						int closeParenIndex = strVB6.LastIndexOf(')', nextFromIndex);
						string separator = ",";
						strVB6 = strVB6.Insert(closeParenIndex + 1, separator);
						// The one-character insert moved the From right by one; adding its length
						// here plus the loop's own +1 makes the next search start just after the
						// shifted keyword.
						nextFromIndex += Keywords.From.Length;
						// The same rule recurs after every edit: a saved index lying after the
						// edit point is shifted by the inserted length, or it would point into the
						// wrong text.
						if (selectIndex > closeParenIndex + 1)
						{
							selectIndex += separator.Length;
						}
					}
				}
			}

			// Record the range variable and adjust the source collection
			string rangeVariable = IdentifierHelper.GetLeadingIdentifier(strVB6.Substring(fromIndex + Keywords.From.Length));
			// rangeVariable is the first identifier after From, e.g. c in 'From c In customers'.
			int rangeVariableIndex = Extensions.IndexOfOrdinal(strVB6, rangeVariable, fromIndex + Keywords.From.Length);
			int rangeVariableEndIndex = rangeVariableIndex + rangeVariable.Length;
			// Only the 'name In source' form is handled here; in 'From x As T In ...' the name is
			// followed by As, so that form is left to the declaration pass after the loop.
			if (rangeVariableEndIndex < strVB6.Length && Extensions.StartsWithOrdinal(strVB6.Substring(rangeVariableEndIndex).TrimStart(new char[0]), "In "))
			{
				// sourceStart is the first character after ' In '; the source is read as one whole
				// expression beginning at the space before it.
				int sourceStart = Extensions.IndexOfOrdinal(strVB6, " In ", rangeVariableEndIndex) + " In ".Length;
				string source = GlobalMembers.GetNextExpression(strVB6, sourceStart - 1, OperatorPrecedence.None).Trim();
				int sourceIndex = Extensions.IndexOfOrdinal(strVB6, source, sourceStart);
				int sourceEndIndex = sourceIndex + source.Length;
				string elementType, elementTypeArguments, elementArraySuffix;
				string sourceType, sourceArraySuffix, sourceTypeExtra;
				// A source that GlobalVars can resolve makes the range variable a registered
				// member with the resolved element type, its array suffix marking it as an array.
				if (GlobalVars.TryResolve(source, out elementType, out elementTypeArguments, out elementArraySuffix))
				{
					GlobalVars.AddMember(rangeVariable, "", false, "", elementType, elementTypeArguments, elementArraySuffix, false, false, (elementArraySuffix.Length > 0), false, false, false, false, true, false, false);
				}
				else if (TypeInference.TryGetExpressionType(source, true, out sourceType, out sourceArraySuffix, out sourceTypeExtra) && sourceArraySuffix.Length == 0)
				{
					if (TypeInference.TypeNamesMatch(sourceType, "System.Collections.IList"))
					{
						strVB6 = strVB6.Insert(rangeVariableEndIndex, " As object");
						if (selectIndex > rangeVariableEndIndex)
						{
							selectIndex += " As object".Length;
						}
						// The insertion came before the source, so its position is searched for
						// again.
						sourceIndex = Extensions.IndexOfOrdinal(strVB6, source, sourceStart);
						sourceEndIndex = sourceIndex + source.Length;
					}
					else if (TypeInference.TypeNamesMatch(sourceType, "System.Data.DataTable") && sourceIndex > -1)
					{
						strVB6 = strVB6.Insert(sourceEndIndex, ".AsEnumerable()");
						if (selectIndex > sourceEndIndex)
						{
							selectIndex += ".AsEnumerable()".Length;
						}
						// source and sourceEndIndex include the appended call, so the check for a
						// directly following From looks after it.
						source += ".AsEnumerable()";
						sourceEndIndex = sourceIndex + source.Length;
					}
				}

				// A From right after the source belongs to the same query; moving lastFromIndex
				// onto it makes the outer loop's next search skip it.
				if (StringFunctions.StartsWithWord(strVB6.Substring(sourceEndIndex).TrimStart(new char[0]), Keywords.From))
				{
					lastFromIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, Keywords.From, sourceEndIndex);
				}
			}

			// Select items are read one at a time, separated by commas; a named item or more than
			// one item sets needsAnonymousType, which later wraps the list in 'new { ... }'.
			if (selectIndex > -1)
			{
				int selectListStart = selectIndex + Keywords.Select.Length;
				int selectItemStart = selectListStart;
				int selectListEnd = -1;
				bool needsAnonymousType = false;
				List<string> selectItems = new List<string>();
				string selectItem = "";
				int selectItemEnd = 0;
				// Set when the list starts with New; the existing object creation is kept and none
				// of the clause moves below run.
				bool selectsNewObject = false;

				// Each pass reads one item; the loop ends at the first item not followed by a
				// comma, or at New, and restarts on a later Select after a rewrite to Let.
				while (true)
				{
					selectItem = GlobalMembers.GetNextExpression(strVB6, selectItemStart - 1, OperatorPrecedence.None).Trim();
					if (StringFunctions.EqualsIgnoreCase(selectItem, Keywords.New))
					{
						selectsNewObject = true;
						break;
					}

					char charAfterItem;
					// The item's end is found by searching its text from the item start, so the
					// first occurrence is taken to be the item itself.
					selectItemEnd = Extensions.IndexOfOrdinal(strVB6, selectItem, selectItemStart) + selectItem.Length;
					// '\0' stands for the end of the string, so neither the '=' nor the ',' test
					// below can match.
					if (selectItemEnd == strVB6.Length)
					{
						charAfterItem = '\0';
					}
					else
					{
						charAfterItem = StringFunctions.NextNonWhitespaceChar(strVB6, selectItemEnd);
					}

					// An item followed by '=' is a named member, e.g. 'Select Total = x.A + x.B'.
					if (charAfterItem == '=')
					{
						int laterSelectIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, Keywords.Select, selectItemEnd);
						if (laterSelectIndex > -1)
						{
							int laterFromIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, Keywords.From, selectIndex);
							// The Let rewrite needs a later Select at the same depth and no From
							// after this Select (laterFromIndex is -1), or the current From not
							// lying before the later Select.
							if (laterFromIndex <= selectIndex || fromIndex >= laterSelectIndex)
							{
								if (BracketHelper.GetParenthesisDepth(strVB6, selectIndex) == BracketHelper.GetParenthesisDepth(strVB6, laterSelectIndex))
								{
									// An assigning 'Select' followed by another 'Select' acts as 'Let'
									StringFunctions.ReplaceAt(ref strVB6, selectIndex, Keywords.Select.Length, Keywords.Let);
									// Example: 'From x In xs Select y = x.A Select y' becomes
									// 'From x In xs Let y = x.A Select y', and the loop continues
									// on the later Select.
									selectIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, Keywords.Select, selectItemEnd);
									selectListStart = selectIndex + Keywords.Select.Length;
									selectItemStart = selectListStart;
									continue;
								}
							}
						}

						// Otherwise the item is kept as 'name = expression', with exactly one
						// space on each side of '='.
						needsAnonymousType = true;
						int equalsIndex = strVB6.IndexOf('=', selectItemEnd);
						string assignedExpression = GlobalMembers.GetNextExpression(strVB6, equalsIndex, OperatorPrecedence.None);
						// When the assigned value is a From subquery, GetNextExpression returns
						// only the keyword, so the whole rest of the string is taken as the value.
						if (StringFunctions.EqualsIgnoreCase(assignedExpression.Trim(), Keywords.From))
						{
							assignedExpression = strVB6.Substring(equalsIndex + 1);
						}
						string namedItem = selectItem + " = " + assignedExpression.Trim();
						selectItems.Add(namedItem);
						selectItemEnd = Extensions.IndexOfOrdinal(strVB6, assignedExpression, equalsIndex) + assignedExpression.Length;
						if (selectItemEnd == strVB6.Length)
						{
							charAfterItem = '\0';
						}
						else
						{
							charAfterItem = StringFunctions.NextNonWhitespaceChar(strVB6, selectItemEnd);
						}
					}
					else
					{
						selectItems.Add(selectItem);
					}

					if (charAfterItem != ',')
					{
						break;
					}

					// A comma always means several items and thus an anonymous type; the next item
					// starts right after the comma.
					needsAnonymousType = true;
					selectItemStart = strVB6.IndexOf(',', selectItemEnd) + 1;
				}

				if (!selectsNewObject)
				{
					// selectListEnd marks where ' }' goes if the list is wrapped; it is shifted
					// with every clause moved in front of Select below.
					selectListEnd = selectItemEnd;
					// selectItem is the last item read; a bare aggregate name such as Count ending
					// the list also forces the anonymous type.
					if (aggregateMethodNames.Contains(selectItem))
					{
						needsAnonymousType = true;
					}
					else if (Extensions.StartsWithOrdinal(strVB6.Substring(selectItemEnd).TrimStart(new char[0]), "Where"))
					{
						// Move a 'Where' that follows the 'Select' in front of it
						int whereIndex = Extensions.IndexOfOrdinal(strVB6, "Where", selectItemEnd);
						// The Where condition is rebuilt term by term in whereClause: one operand,
						// an optional comparison with its right side, then an optional joining &&,
						// &, || or |.
						int whereEnd = whereIndex + "Where".Length;
						int position = whereEnd;
						bool isEndOfWhere = false;
						bool endsAtOrderBy = false;
						bool abandoned = false;
						string whereClause = "Where ";
						// The loop ends at the string end, at ')', or at an Order By; any other
						// following text, or an empty right side, sets abandoned and leaves the
						// string unchanged.
						do
						{
							// The operand is read from a substring, so its end is found by
							// searching the operand text back in the full string from position.
							string leftOperand = GlobalMembers.GetNextExpression(strVB6.Substring(position), -1, OperatorPrecedence.None).Trim();
							string rightOperand = "";
							int leftOperandEnd = Extensions.IndexOfOrdinal(strVB6, leftOperand, position) + leftOperand.Length;
							string comparison = "";
							endsAtOrderBy = false;
							bool containsAndAlso = false;
							bool containsAnd = false;
							bool containsOrElse = false;
							bool containsOr = false;

							if (leftOperandEnd == strVB6.Length)
							{
								whereClause += leftOperand;
								position = leftOperandEnd;
								isEndOfWhere = true;
							}
							else
							{
								char operatorChar = StringFunctions.NextNonWhitespaceChar(strVB6, leftOperandEnd);
								// Two-character operators are tested before their one-character
								// prefixes, so '<=' is not read as '<'.
								if (operatorChar == '=' && Extensions.StartsWithOrdinal(strVB6.Substring(leftOperandEnd).TrimStart(new char[0]), "=="))
								{
									comparison = "==";
								}
								else if (operatorChar == '!' && Extensions.StartsWithOrdinal(strVB6.Substring(leftOperandEnd).TrimStart(new char[0]), "!="))
								{
									comparison = "!=";
								}
								else if (operatorChar == '<')
								{
									if (Extensions.StartsWithOrdinal(strVB6.Substring(leftOperandEnd).TrimStart(new char[0]), "<="))
									{
										comparison = "<=";
									}
									else
									{
										comparison = "<";
									}
								}
								else if (operatorChar == '>')
								{
									if (Extensions.StartsWithOrdinal(strVB6.Substring(leftOperandEnd).TrimStart(new char[0]), ">="))
									{
										comparison = ">=";
									}
									else
									{
										comparison = ">";
									}
								}

								// Without a comparison the operand stands alone as a boolean term.
								if (comparison.Length == 0)
								{
									position = leftOperandEnd;
								}
								else
								{
									int comparisonIndex = Extensions.IndexOfOrdinal(strVB6, comparison, leftOperandEnd);
									rightOperand = GlobalMembers.GetNextExpression(strVB6, comparisonIndex + 1, OperatorPrecedence.None).Trim();
									// An empty right side means the condition cannot be rebuilt,
									// so the move is abandoned.
									if (rightOperand.Length <= 0)
									{
										abandoned = true;
										break;
									}
									int rightOperandIndex = Extensions.IndexOfOrdinal(strVB6, rightOperand, comparisonIndex + 2);
									position = rightOperandIndex + rightOperand.Length;
								}

								if (position == strVB6.Length)
								{
									isEndOfWhere = true;
								}
								else
								{
									// The next character decides how the condition goes on: ')'
									// ends it, '&' or '|' joins another term, and an Order By ends
									// it and is moved along with it.
									char followingChar = StringFunctions.NextNonWhitespaceChar(strVB6, position);
									if (followingChar == ')')
									{
										isEndOfWhere = true;
									}
									else if (followingChar == '&')
									{
										if (Extensions.StartsWithOrdinal(strVB6.Substring(position).TrimStart(new char[0]), "&&"))
										{
											int indexOfAndAlso = Extensions.IndexOfOrdinal(strVB6, "&&", position);
											position = indexOfAndAlso + "&&".Length;
											containsAndAlso = true;
										}
										else
										{
											int indexOfAnd = strVB6.IndexOf('&', position);
											position = indexOfAnd + "&".Length;
											containsAnd = true;
										}
									}
									else if (followingChar == '|')
									{
										if (Extensions.StartsWithOrdinal(strVB6.Substring(position).TrimStart(new char[0]), "||"))
										{
											int indexOfOrElse = Extensions.IndexOfOrdinal(strVB6, "||", position);
											position = indexOfOrElse + "||".Length;
											containsOrElse = true;
										}
										else
										{
											int indexOfOr = strVB6.IndexOf('|', position);
											position = indexOfOr + "|".Length;
											containsOr = true;
										}
									}
									else
									{
										string remaining = strVB6.Substring(position).TrimStart(new char[0]);
										if (!StringFunctions.StartsWithWord(remaining, Keywords.OrderBy))
										{
											abandoned = true;
											break;
										}
										isEndOfWhere = true;
										endsAtOrderBy = true;
									}
								}

								// Use the selected expression for a reference to a selected member
								bool found = false;
								string operandText = "";
								// A select item ending in '.operand' (e.g. x.Name for operand
								// Name) supplies its expression, the part after '=' for a named
								// item, because names chosen in the select list are not in scope
								// once the Where stands before Select; the last matching item
								// wins.
								foreach (string item in selectItems)
								{
									if (Extensions.EndsWithOrdinal(item, "." + leftOperand))
									{
										int assignIndex = item.IndexOf('=');
										if (assignIndex > -1)
										{
											operandText = item.Substring(assignIndex + 1).TrimStart(new char[0]);
										}
										else
										{
											operandText = item;
										}
										found = true;
									}
								}
								if (!found)
								{
									operandText = leftOperand;
								}

								if (comparison.Length == 0)
								{
									whereClause += operandText;
								}
								else
								{
									// Example: operand Name matched by item x.Name, comparison
									// '==' and right side "a" give 'Where x.Name == "a"'.
									whereClause = whereClause + operandText + " " + comparison + " " + rightOperand;
								}

								if (containsAndAlso)
								{
									whereClause += " && ";
								}
								else if (containsAnd)
								{
									whereClause += " & ";
								}
								else if (containsOrElse)
								{
									whereClause += " || ";
								}
								else if (containsOr)
								{
									whereClause += " | ";
								}
							}
						} while (!isEndOfWhere);

						// Only a fully read condition is moved: the text from Where up to position
						// is removed, 'Where ... ' is inserted before Select, and the three select
						// indexes shift by its length; the removal lies after Select, so it needs
						// no shift.
						if (!abandoned)
						{
							// An Order By that ended the condition is moved too, placed after the
							// Where so the order Where, Order By, Select is kept.
							if (endsAtOrderBy)
							{
								int orderByIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, Keywords.OrderBy, position);
								string orderByClause = GetOrderByClause(strVB6, orderByIndex);
								position = Extensions.IndexOfOrdinal(strVB6, orderByClause, position) + orderByClause.Length;
								whereClause = whereClause + " " + orderByClause.TrimStart(new char[0]);
							}

							strVB6 = strVB6.Remove(whereIndex, position - whereIndex);
							whereClause += " ";
							strVB6 = strVB6.Insert(selectIndex, whereClause);
							selectIndex += whereClause.Length;
							selectListStart += whereClause.Length;
							selectListEnd += whereClause.Length;
						}
					}
					else if (Extensions.StartsWithOrdinal(strVB6.Substring(selectItemEnd).TrimStart(new char[0]), Keywords.OrderBy))
					{
						// Move an 'Order By' that follows the 'Select' in front of it
						int orderByIndex = Extensions.IndexOfOrdinal(strVB6, Keywords.OrderBy, selectItemEnd);
						// An Order By right after the list is measured by GetOrderByClause, cut
						// out, and reinserted with a trailing space just before Select.
						string orderByClause = GetOrderByClause(strVB6, orderByIndex);
						strVB6 = strVB6.Remove(orderByIndex, orderByClause.Length);
						orderByClause += " ";
						strVB6 = strVB6.Insert(selectIndex, orderByClause);
						selectIndex += orderByClause.Length;
						selectListStart += orderByClause.Length;
						selectListEnd += orderByClause.Length;
					}
					else if (Extensions.StartsWithOrdinal(strVB6.Substring(selectItemEnd).TrimStart(new char[0]), Keywords.GroupBy) && selectItems.Count == 1 && selectItems[0].IndexOf('.') > -1)
					{
						// 'Select x.Key Group By Key Into Count' becomes a grouping with an aggregate
						string keyName = IdentifierHelper.GetTrailingIdentifier(selectItems[0]);
						// Only these four aggregates are recognized, with or without empty
						// parentheses, and the first that matches is used.
						List<string> functions = new List<string>() { "Count", "LongCount", "Min", "Max" };
						foreach (string function in functions)
						{
							string groupByText = Keywords.GroupBy + " " + keyName + " Into " + function;
							if (StringFunctions.StartsWithWord(strVB6.Substring(selectItemEnd).TrimStart(new char[0]), groupByText) || StringFunctions.StartsWithWord(strVB6.Substring(selectItemEnd).TrimStart(new char[0]), groupByText + "()"))
							{
								bool hasParens = StringFunctions.StartsWithWord(strVB6.Substring(selectItemEnd).TrimStart(new char[0]), groupByText + "()");
								int groupByIndex = Extensions.IndexOfOrdinal(strVB6, groupByText, selectItemEnd);
								int groupByEnd = groupByIndex + groupByText.Length;
								if (hasParens)
								{
									groupByEnd += "()".Length;
								}

								string trailingText;
								if (groupByEnd < strVB6.Length)
								{
									// Text after the matched clause is cut off here and reinserted
									// together with the group clause in front of the new Select.
									trailingText = strVB6.Substring(groupByEnd) + " ";
									strVB6 = strVB6.Substring(0, groupByEnd);
								}
								else
								{
									trailingText = "";
								}

								string groupedSource = selectItems[0].Substring(0, selectItems[0].Length - ("." + keyName).Length);
								string groupClause = "Group " + groupedSource + " By " + selectItems[0] + " Into g = Group";
								// Example: 'From p In ps Select p.Cat Group By Cat Into Count'
								// yields 'From p In ps Group p By p.Cat Into g = Group Select new
								// { Cat = Cat, Count = g.Count() }'.
								string newSelectText = "Select new { " + keyName + " = " + keyName + ", " + function + " = g." + function + "() }";
								int groupByKeywordIndex = Extensions.IndexOfOrdinal(strVB6, Keywords.GroupBy, selectItemEnd);
								StringFunctions.ReplaceAt(ref strVB6, selectIndex, groupByKeywordIndex - selectIndex - 1, newSelectText);
								// The Select text was just replaced with a longer one, so the
								// Group By keyword is located again before it is removed.
								groupByKeywordIndex = Extensions.IndexOfOrdinal(strVB6, Keywords.GroupBy, selectItemEnd);
								groupClause += " ";
								if (hasParens)
								{
									strVB6 = strVB6.Remove(groupByKeywordIndex, (groupByText + "()").Length);
								}
								else
								{
									strVB6 = strVB6.Remove(groupByKeywordIndex, groupByText.Length);
								}
								strVB6 = strVB6.Insert(selectIndex, groupClause + trailingText);
								selectIndex += groupClause.Length;
								selectListStart += groupClause.Length;
								selectListEnd += groupClause.Length;
								break;
							}
						}
					}
				}

				// ' }' is inserted first so that selectListStart, which lies before it, is still
				// valid for the second insert.
				if (needsAnonymousType && selectListEnd > -1)
				{
					strVB6 = strVB6.Insert(selectListEnd, " }");
					strVB6 = strVB6.Insert(selectListStart, " new {");
				}
			}

			// Convert the 'Into' clauses of the query
			bool removedInto = false;
			// Each Into at this query's depth after the From is handled while it lies before
			// Select; with no Select the loop goes on until an Into has been removed.
			int intoIndex = fromIndex;
			while ((intoIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, Keywords.Into, intoIndex + 1)) > -1 && (intoIndex < selectIndex || selectIndex == -1 && !removedInto))
			{
				if (!BracketHelper.IsAtParenthesisDepth(strVB6, intoIndex, fromParenLevel))
				{
					continue;
				}

				int intoEndIndex;
				// Parse returns the comma-separated items and sets intoEndIndex to the clause's
				// last character.
				List<IntoItem> intoItems = IntoItem.Parse(strVB6, intoIndex, out intoEndIndex);
				string groupVariable;
				// A single aliased item names the group variable, e.g. 'Into grp = Group' gives
				// grp; in every other case it is g.
				if (intoItems.Count == 1 && intoItems[0].Alias.Length > 0)
				{
					groupVariable = intoItems[0].Alias;
				}
				else
				{
					groupVariable = "g";
				}

				// Aggregate functions used in a following 'Where' are applied to the group
				if (intoItems.Count > 0 && intoEndIndex + 1 < strVB6.Length && StringFunctions.StartsWithWord(strVB6.Substring(intoEndIndex + 1).TrimStart(new char[0]), Keywords.Where))
				{
					int whereIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, Keywords.Where, intoEndIndex + 1);
					int whereEnd = whereIndex + Keywords.Where.Length;
					string whereExpression = GlobalMembers.GetNextExpression(strVB6, whereEnd, OperatorPrecedence.None);
					if (whereExpression.Length > 0)
					{
						string newWhereExpression = whereExpression;
						for (int itemIndex = 0; itemIndex < intoItems.Count; itemIndex++)
						{
							if (intoItems[itemIndex].Lambda.Length > 0)
							{
								int functionIndex = -1;
								// Example: with item Sum(x.P), whose lambda is 'x => x.P', 'Where
								// Sum > 10' becomes 'Where g.Sum(x => x.P) > 10'; occurrences
								// already followed by '.' or '(' stay as they are.
								while ((functionIndex = StringFunctions.IndexOfUnqualifiedWord(newWhereExpression, intoItems[itemIndex].FunctionName, functionIndex + 1, false, true, false)) > -1)
								{
									char charAfterFunction = StringFunctions.NextNonWhitespaceChar(newWhereExpression, functionIndex + intoItems[itemIndex].FunctionName.Length);
									if (charAfterFunction != '.' && charAfterFunction != '(')
									{
										StringFunctions.ReplaceAt(ref newWhereExpression, functionIndex, intoItems[itemIndex].FunctionName.Length, groupVariable + "." + intoItems[itemIndex].FunctionName + "(" + intoItems[itemIndex].Lambda + ")");
									}
								}
							}
						}

						if (newWhereExpression != whereExpression)
						{
							int whereExpressionIndex = Extensions.IndexOfOrdinal(strVB6, whereExpression, whereEnd);
							StringFunctions.ReplaceAt(ref strVB6, whereExpressionIndex, whereExpression.Length, newWhereExpression);
							// The Where lies before any Select, so the Select moves by the change
							// in length.
							if (selectIndex > -1)
							{
								selectIndex += newWhereExpression.Length - whereExpression.Length;
							}
						}
					}
				}

				// Replace references to the grouping key
				string keyName = "";
				// By is searched backward from Into, and only a By after this query's From counts,
				// so the key is the text between By and Into.
				int byIndex = StringFunctions.LastIndexOfUnqualifiedWord(strVB6, Keywords.By, intoIndex);
				if (byIndex != -1 && byIndex > fromIndex)
				{
					int keyStart = byIndex + Keywords.By.Length;
					string keyText = strVB6.Substring(keyStart, intoIndex - keyStart).Trim();
					string[] keyParts = StringFunctions.SplitOutsideBrackets(keyText, ',', false);
					// A composite key 'By a, b' becomes 'By new {a, b}', and every saved index
					// after the key shifts by the change in length.
					if (keyParts.Length > 1)
					{
						// A composite key becomes an anonymous type
						string anonymousKey = "new {";
						for (int partIndex = 0; partIndex < keyParts.Length; partIndex++)
						{
							if (partIndex > 0)
							{
								anonymousKey += ", ";
							}
							anonymousKey += keyParts[partIndex];
						}
						anonymousKey += "}";
						StringFunctions.ReplaceWord(ref strVB6, keyText, anonymousKey, false);
						int lengthChange = anonymousKey.Length - keyText.Length;
						keyText = anonymousKey;
						if (intoIndex > keyStart)
						{
							intoIndex += lengthChange;
						}
						if (intoEndIndex > keyStart)
						{
							intoEndIndex += lengthChange;
						}
						if (selectIndex > -1)
						{
							selectIndex += lengthChange;
						}
					}

					string keyExpression;
					int keyEqualsIndex = strVB6.IndexOf('=', keyStart);
					// A key written 'name = expr' keeps only the expression in the text and uses
					// the name: 'By c = x.Cat Into' becomes 'By x.Cat Into' with key name c.
					if (keyEqualsIndex > -1 && keyEqualsIndex < intoIndex)
					{
						string keyAlias = strVB6.Substring(keyStart, keyEqualsIndex - keyStart).Trim();
						if (IdentifierHelper.IsValidIdentifier(keyAlias))
						{
							keyExpression = keyAlias;
							int removedLength = 1 + keyEqualsIndex - keyStart;
							strVB6 = strVB6.Remove(keyStart, removedLength);
							if (intoEndIndex > keyStart)
							{
								intoEndIndex -= removedLength;
							}
							if (intoIndex > keyStart)
							{
								intoIndex -= removedLength;
							}
							if (selectIndex > -1)
							{
								selectIndex -= removedLength;
							}
						}
						else
						{
							keyExpression = keyText;
						}
					}
					else
					{
						keyExpression = keyText;
					}

					// keyName is the last identifier of the key, e.g. Cat for x.Cat.
					keyName = IdentifierHelper.GetTrailingIdentifier(keyExpression);
					if (keyName.Length > 0)
					{
						string textAfterInto = strVB6.Substring(intoIndex);
						// From Into onward, each unqualified keyName becomes g.Key; a resulting
						// 'g.Key = ' is turned back into 'keyName = ', so 'Cat = Cat' ends up as
						// 'Cat = g.Key'.
						StringFunctions.ReplaceWord(ref textAfterInto, keyName, groupVariable + ".Key", true, false, true);
						GlobalMembers.AddSpacesAroundAssignment(ref textAfterInto, groupVariable + ".Key");
						StringFunctions.ReplaceWord(ref textAfterInto, groupVariable + ".Key = ", keyName + " = ", true, false, true);
						int keyIndex = -1;
						// A g.Key directly after '{' or ',' inside a 'select new' braces gets
						// 'keyName = ' in front, so '{ Cat, Total }' becomes '{ Cat = g.Key, Total
						// }'.
						while ((keyIndex = StringFunctions.IndexOfUnqualifiedWord(textAfterInto, groupVariable + ".Key", keyIndex + 1, false, true, false)) > -1)
						{
							char previousChar = StringFunctions.PreviousNonWhitespaceChar(textAfterInto, keyIndex - 1);
							if (previousChar == '{' || previousChar == ',')
							{
								if (BracketHelper.IsInsideBrackets(textAfterInto, keyIndex, BracketType.Curly))
								{
									int braceIndex = BracketHelper.FindEnclosingOpenBracket(textAfterInto, keyIndex, BracketType.Curly);
									if (StringFunctions.EndsWithWord(textAfterInto.Substring(0, braceIndex).TrimEnd(new char[0]), "select new"))
									{
										// Name the key member of an anonymous type after the key
										string prefix = keyName + " = ";
										StringFunctions.ReplaceAt(ref textAfterInto, keyIndex, groupVariable.Length + ".Key".Length, prefix + groupVariable + ".Key");
										keyIndex += prefix.Length;
									}
								}
							}
						}
						strVB6 = strVB6.Substring(0, intoIndex) + textAfterInto;
					}
				}

				// A lone Group item with no Select gets one right after the Into: 'select new {key
				// = g.Key, g}' when the key is known, otherwise 'select g'.
				if (selectIndex == -1 && intoItems.Count == 1 && intoItems[0].IsGroup)
				{
					if (keyName.Length > 0)
					{
						strVB6 = strVB6.Insert(intoEndIndex + 1, " select new {" + keyName + " = " + groupVariable + ".Key, " + groupVariable + "}");
					}
					else
					{
						strVB6 = strVB6.Insert(intoEndIndex + 1, " select " + groupVariable);
					}
					selectIndex = Extensions.IndexOfOrdinal(strVB6, "select", intoEndIndex + 1);
				}

				// With still no Select and an Into holding no items or only Group, the whole Into
				// clause is deleted; the loop condition then ends the Into loop.
				removedInto = selectIndex == -1 && (intoItems.Count == 0 || intoItems.Count == 1 && intoItems[0].IsGroup);
				if (removedInto)
				{
					strVB6 = strVB6.Remove(intoIndex, 1 + intoEndIndex - intoIndex);
				}
				else
				{
					// Aggregate functions used in a following 'Order By' are applied to the group
					if (intoEndIndex + 1 < strVB6.Length)
					{
						string afterInto = strVB6.Substring(intoEndIndex + 1);
						if (Extensions.StartsWithOrdinal(afterInto.TrimStart(new char[0]), Keywords.OrderBy))
						{
							// Each comma-separated ordering that is a bare function name from the
							// Into items becomes a call on the group, e.g. 'Order By Count' gives
							// 'Order By g.Count()'; names followed by '(' are skipped whole.
							int orderByIndex = Extensions.IndexOfOrdinal(strVB6, Keywords.OrderBy, intoEndIndex + 1);
							int orderByEnd = orderByIndex + Keywords.OrderBy.Length;
							if (orderByEnd < strVB6.Length)
							{
								int orderPosition = orderByEnd;
								while (true)
								{
									string name = IdentifierHelper.GetLeadingIdentifier(strVB6.Substring(orderPosition));
									if (name.Length <= 0)
									{
										break;
									}
									int nameIndex = Extensions.IndexOfOrdinal(strVB6, name, orderPosition);
									orderPosition = nameIndex + name.Length;
									char charAfterName = StringFunctions.NextNonWhitespaceChar(strVB6, orderPosition);
									if (charAfterName == '(')
									{
										int parenIndex = strVB6.IndexOf('(', orderPosition);
										int closeParenIndex = BracketHelper.FindMatchingClose(strVB6, parenIndex, BracketType.Round);
										if (closeParenIndex <= -1)
										{
											break;
										}
										orderPosition = closeParenIndex + 1;
									}
									else
									{
										foreach (IntoItem intoItem in intoItems)
										{
											if (intoItem.FunctionName == name)
											{
												StringFunctions.ReplaceAt(ref strVB6, nameIndex, name.Length, groupVariable + "." + name + "()");
												orderPosition = nameIndex + (groupVariable + ".").Length + name.Length + "()".Length;
												break;
											}
										}
									}

									if (orderPosition >= strVB6.Length || StringFunctions.NextNonWhitespaceChar(strVB6, orderPosition) != ',')
									{
										break;
									}
									orderPosition = strVB6.IndexOf(',', orderPosition) + 1;
								}
							}
						}
					}

					// Otherwise the clause shrinks to 'Into' plus the group variable; the
					// aggregated values are produced by the select instead.
					string intoText = Keywords.Into + " " + groupVariable;
					StringFunctions.ReplaceAt(ref strVB6, intoIndex, 1 + intoEndIndex - intoIndex, intoText);
				}

				if (selectIndex == -1)
				{
					if (!removedInto)
					{
						// Add a 'select' that returns the aggregated values
						string selectText;
						// Example: 'Into Sum(x.P)' with no key gives ' select Sum = g.Sum(x =>
						// x.P)'.
						if (intoItems.Count == 1 && keyName.Length == 0 && !intoItems[0].IsGroup)
						{
							if (intoItems[0].Alias.Length > 0)
							{
								selectText = " select " + intoItems[0].Alias + " = " + groupVariable + "." + intoItems[0].FunctionName + "(" + intoItems[0].Lambda + ")";
							}
							else
							{
								selectText = " select " + intoItems[0].FunctionName + " = " + groupVariable + "." + intoItems[0].FunctionName + "(" + intoItems[0].Lambda + ")";
							}
						}
						else
						{
							if (keyName.Length > 0)
							{
								selectText = " select new { " + keyName + " = " + groupVariable + ".Key";
							}
							else
							{
								selectText = " select new { ";
							}

							// Example: key c with items Count() and Total = Sum(x.P) gives '
							// select new { c = g.Key, Count = g.Count(), Total = g.Sum(x => x.P)
							// }'; Group items are left out.
							for (int itemIndex = 0; itemIndex < intoItems.Count; itemIndex++)
							{
								if (!intoItems[itemIndex].IsGroup && intoItems[itemIndex].FunctionName.Length > 0)
								{
									if (itemIndex > 0 || keyName.Length > 0)
									{
										selectText += ", ";
									}
									if (intoItems[itemIndex].Alias.Length > 0)
									{
										selectText = selectText + intoItems[itemIndex].Alias + " = " + groupVariable + "." + intoItems[itemIndex].FunctionName + "(" + intoItems[itemIndex].Lambda + ")";
									}
									else
									{
										selectText = selectText + intoItems[itemIndex].FunctionName + " = " + groupVariable + "." + intoItems[itemIndex].FunctionName + "(" + intoItems[itemIndex].Lambda + ")";
									}
								}
							}
							selectText += " }";
						}
						InsertAtEndOfQuery(ref strVB6, selectText, fromIndex, ref selectIndex);
					}
				}
				else
				{
					// The edits above may have moved the Select, so it is located again.
					selectIndex = NextSelectKeyword(strVB6, fromIndex, fromParenLevel);
					// In 'Select New {...}', each member is rewritten: Group becomes the group
					// variable, and an alias or function name that ends the member becomes 'name =
					// g.Fn(lambda)'.
					if (StringFunctions.StartsWithWord(Extensions.RemoveWhiteSpace(strVB6.Substring(selectIndex)), Keywords.Select + Keywords.New + "{"))
					{
						// Apply the aggregate functions to the group inside the anonymous type
						int braceIndex = strVB6.IndexOf('{', selectIndex);
						int closeBraceIndex = BracketHelper.FindMatchingClose(strVB6, braceIndex, BracketType.Curly);
						if (closeBraceIndex > -1)
						{
							string members = strVB6.Substring(braceIndex + 1, closeBraceIndex - braceIndex - 1);
							string newMembers = "";
							string[] memberList = StringFunctions.SplitOutsideBrackets(members, ',', false);
							for (int memberIndex = 0; memberIndex < memberList.Length; memberIndex++)
							{
								if (memberIndex > 0)
								{
									newMembers += ", ";
								}
								string member = memberList[memberIndex].Trim();
								for (int itemIndex = 0; itemIndex < intoItems.Count; itemIndex++)
								{
									if (intoItems[itemIndex].IsGroup)
									{
										StringFunctions.ReplaceWord(ref member, Keywords.Group, groupVariable, true);
									}
									else if (intoItems[itemIndex].FunctionName.Length > 0)
									{
										if (intoItems[itemIndex].Lambda.Length > 0)
										{
											if (intoItems[itemIndex].Alias.Length > 0)
											{
												int aliasIndex = -1;
												while ((aliasIndex = StringFunctions.IndexOfUnqualifiedWord(member, intoItems[itemIndex].Alias, aliasIndex + 1, false, true, false)) > -1)
												{
													if (aliasIndex + intoItems[itemIndex].Alias.Length == member.Length && StringFunctions.NextNonWhitespaceChar(member, aliasIndex + intoItems[itemIndex].Alias.Length) != '.')
													{
														if (StringFunctions.PreviousNonWhitespaceChar(member, aliasIndex - 1) == '=')
														{
															StringFunctions.ReplaceAt(ref member, aliasIndex, intoItems[itemIndex].Alias.Length, groupVariable + "." + intoItems[itemIndex].FunctionName + "(" + intoItems[itemIndex].Lambda + ")");
														}
														else
														{
															// The placeholder keeps the new member name apart
															// from later matches during the search and is
															// renamed to the alias after the loop; e.g. member
															// Total for item 'Total = Sum(x.P)' becomes 'Total =
															// g.Sum(x => x.P)'.
															StringFunctions.ReplaceAt(ref member, aliasIndex, intoItems[itemIndex].Alias.Length, "intovartemptemp = " + groupVariable + "." + intoItems[itemIndex].FunctionName + "(" + intoItems[itemIndex].Lambda + ")");
														}
													}
												}
												StringFunctions.ReplaceWord(ref member, "intovartemptemp", intoItems[itemIndex].Alias, true, false, true);
											}
											else
											{
												int functionIndex = -1;
												while ((functionIndex = StringFunctions.IndexOfUnqualifiedWord(member, intoItems[itemIndex].FunctionName, functionIndex + 1, false, true, false)) > -1)
												{
													if (functionIndex + intoItems[itemIndex].FunctionName.Length == member.Length)
													{
														char charAfterFunction = StringFunctions.NextNonWhitespaceChar(member, functionIndex + intoItems[itemIndex].FunctionName.Length);
														if (charAfterFunction != '.' && charAfterFunction != '(')
														{
															StringFunctions.ReplaceAt(ref member, functionIndex, intoItems[itemIndex].FunctionName.Length, "intovartemptemp = " + groupVariable + "." + intoItems[itemIndex].FunctionName + "(" + intoItems[itemIndex].Lambda + ")");
														}
													}
												}
												StringFunctions.ReplaceWord(ref member, "intovartemptemp", intoItems[itemIndex].FunctionName, true, false, true);
											}
										}
										else if (member == groupVariable)
										{
											// A member that is just the group variable becomes 'g
											// = g.Fn()'; in other members the function name
											// becomes a parameterless call on the group.
											member = groupVariable + " = " + groupVariable + "." + intoItems[itemIndex].FunctionName + "()";
										}
										else
										{
											StringFunctions.ReplaceWord(ref member, intoItems[itemIndex].FunctionName, groupVariable + "." + intoItems[itemIndex].FunctionName + "()", true);
										}
									}
								}

								// A member still without a name takes the called method's name:
								// 'g.Count()' becomes 'Count = g.Count()', and a member without
								// parentheses also gets '()'.
								if (member.IndexOf('=') == -1 && Extensions.StartsWithOrdinal(member, groupVariable + "."))
								{
									// Anonymous type members need a name
									string memberName;
									if (Extensions.EndsWith(member, ')'))
									{
										int openParenIndex = BracketHelper.FindMatchingOpen(member, member.Length - 1, BracketType.Round);
										memberName = IdentifierHelper.GetTrailingIdentifier(member.Substring(0, openParenIndex));
										newMembers = newMembers + memberName + " = " + member;
									}
									else
									{
										memberName = IdentifierHelper.GetTrailingIdentifier(member);
										newMembers = newMembers + memberName + " = " + member + "()";
									}
								}
								else
								{
									newMembers += member;
								}
							}
							StringFunctions.ReplaceAt(ref strVB6, braceIndex + 1, closeBraceIndex - braceIndex - 1, newMembers);
						}
					}
					else if (selectIndex > intoIndex)
					{
						// When Select follows Into without an anonymous type, Group in the text
						// between them becomes the group variable, and a select starting with an
						// Into function name gets the group prefix and '()', e.g. 'Select Count'
						// becomes 'Select g.Count()'.
						for (int itemIndex = 0; itemIndex < intoItems.Count; itemIndex++)
						{
							if (intoItems[itemIndex].IsGroup)
							{
								string intoToSelect = strVB6.Substring(intoIndex, 1 + selectIndex - intoIndex);
								StringFunctions.ReplaceWord(ref intoToSelect, Keywords.Group, groupVariable, true);
								StringFunctions.ReplaceAt(ref strVB6, intoIndex, 1 + selectIndex - intoIndex, intoToSelect);
							}
							else if (intoItems[itemIndex].FunctionName.Length > 0 && groupVariable.Length > 0 && StringFunctions.StartsWithWord(strVB6.Substring(selectIndex + Keywords.Select.Length).TrimStart(new char[0]), intoItems[itemIndex].FunctionName))
							{
								int functionIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, intoItems[itemIndex].FunctionName, selectIndex + Keywords.Select.Length);
								if (StringFunctions.StartsWithWord(strVB6.Substring(selectIndex + Keywords.Select.Length).TrimEnd(new char[0]), intoItems[itemIndex].FunctionName + "()"))
								{
									strVB6 = strVB6.Insert(functionIndex, groupVariable + ".");
								}
								else
								{
									strVB6 = strVB6.Insert(functionIndex + intoItems[itemIndex].FunctionName.Length, "()");
									strVB6 = strVB6.Insert(functionIndex, groupVariable + ".");
								}
							}
						}
					}
				}

				// Several grouped values become an anonymous type
				if (byIndex > -1 && !StringFunctions.EndsWithWord(strVB6.Substring(0, byIndex).TrimEnd(new char[0]), Keywords.Group))
				{
					int groupIndex = StringFunctions.LastIndexOfUnqualifiedWord(strVB6, Keywords.Group, byIndex);
					if (groupIndex > -1)
					{
						int groupEnd = groupIndex + Keywords.Group.Length;
						string groupedText = strVB6.Substring(groupEnd, byIndex - groupEnd).Trim();
						string[] groupedParts = StringFunctions.SplitOutsideBrackets(groupedText, ',', false);
						if (groupedParts.Length > 1)
						{
							int groupedLength = byIndex - groupEnd;
							string replacement = " new {" + groupedText + "} ";
							StringFunctions.ReplaceAt(ref strVB6, groupEnd, groupedLength, replacement);
							int lengthChange = replacement.Length - groupedLength;
							if (selectIndex > -1)
							{
								selectIndex += lengthChange;
							}
							intoIndex += lengthChange;
						}
					}
				}
			}

			// Trailing VB operators such as Take or Distinct become method calls on the wrapped
			// query; the From position, its depth and the search start are updated because the
			// query text moves.
			ConvertQueryOperatorsToMethods(ref strVB6, rangeVariable, ref fromIndex, ref fromParenLevel, ref lastFromIndex);

			if (!removedInto)
			{
				// Unless the Into was deleted, a query still without a Select at its depth gets
				// 'Select' plus the range variable at its end.
				int finalSelectIndex = NextSelectKeyword(strVB6, fromIndex, fromParenLevel);
				if (finalSelectIndex == -1 && rangeVariable.Length > 0)
				{
					// A C# query must end with a 'select'
					string selectText = " " + Keywords.Select + " " + rangeVariable;
					InsertAtEndOfQuery(ref strVB6, selectText, fromIndex, ref selectIndex);
				}
			}
		}

		// 'From x As T In ...' becomes 'from T x in ...'
		fromIndex = -1;
		while ((fromIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, Keywords.From, fromIndex + 1)) > -1)
		{
			int afterFrom = fromIndex + Keywords.From.Length;
			// The EndsWithWord test confirms a whole From word; 'From c As Customer In cs' becomes
			// 'From Customer c In cs', and c is registered with type Customer.
			if (afterFrom < strVB6.Length && StringFunctions.EndsWithWord(strVB6.Substring(0, afterFrom).TrimEnd(new char[0]), Keywords.From))
			{
				string declaredVariable = IdentifierHelper.GetLeadingIdentifier(strVB6.Substring(afterFrom));
				int declaredVariableIndex = Extensions.IndexOfOrdinal(strVB6, declaredVariable, afterFrom);
				int declaredVariableEnd = declaredVariableIndex + declaredVariable.Length;
				if (StringFunctions.StartsWithWord(strVB6.Substring(declaredVariableEnd).TrimStart(new char[0]), Keywords.As))
				{
					int asIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, Keywords.As, fromIndex);
					string declaredType = GlobalMembers.GetNextExpression(strVB6, asIndex + Keywords.As.Length, OperatorPrecedence.None).Trim();
					string declaration = declaredVariable + " " + Keywords.As + " " + declaredType;
					StringFunctions.ReplaceAt(ref strVB6, declaredVariableIndex, declaration.Length, declaredType + " " + declaredVariable);
					string typeName, typeArguments, typeArraySuffix;
					GlobalMembers.SplitVbTypeName(declaredType, out typeName, out typeArguments, out typeArraySuffix);
					GlobalVars.AddMember(declaredVariable, "", false, "", typeName, typeArguments, typeArraySuffix, false, false, (typeArraySuffix.Length > 0), false, false, false, false, true, false, false);
				}
			}
		}

		// keywordReplacements are applied only after a query keyword was found; a keyword directly
		// followed by '.' is member access and is left alone.
		if (usesLinqToDataSets)
		{
			// Query keywords in C# casing
			foreach (string vbKeyword in keywordReplacements.Keys)
			{
				int keywordIndex = -1;
				while ((keywordIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, vbKeyword, keywordIndex + 1, false, true, false)) > -1)
				{
					if (strVB6.Length > keywordIndex + vbKeyword.Length && strVB6[keywordIndex + vbKeyword.Length] != '.')
					{
						StringFunctions.ReplaceAt(ref strVB6, keywordIndex, vbKeyword.Length, keywordReplacements[vbKeyword]);
					}
				}
			}

			// 'Group Join' collapses to Join; the search uses the keyword forms written by the
			// replacement pass.
			StringFunctions.ReplaceWord(ref strVB6, Keywords.Group + " " + Keywords.Join, Keywords.Join, true, false, true);

			// Extension methods called on a query need parentheses
			foreach (FrameworkTypeInfo.ExtensionReturnType method in FrameworkTypeInfo.LinqReturnTypes)
			{
				string methodName = method.MethodName;
				int callIndex = -1;
				// Each ').Name' for a method in LinqReturnTypes gets '()' when no call follows: at
				// the string end, after an '(Of T)' list, or right after the name, e.g. '(from x
				// in xs select x).Count' gets 'Count()'.
				while ((callIndex = StringFunctions.IndexOfInCode(strVB6, ")." + methodName, callIndex + 1)) > -1)
				{
					int callEnd = callIndex + ").".Length + methodName.Length;
					if (callEnd == strVB6.Length)
					{
						strVB6 = strVB6 + "()";
					}
					else if (Extensions.StartsWithOrdinal(strVB6.Substring(callEnd).TrimStart(new char[0]), "(Of "))
					{
						int typeArgsOpen = strVB6.IndexOf('(', callEnd);
						int typeArgsClose = BracketHelper.FindMatchingClose(strVB6, typeArgsOpen, BracketType.Round);
						if (typeArgsClose > -1 && typeArgsClose + 1 < strVB6.Length && StringFunctions.NextNonWhitespaceChar(strVB6, typeArgsClose + 1) != '(')
						{
							strVB6 = strVB6.Insert(typeArgsClose + 1, "()");
						}
					}
					else if (StringFunctions.NextNonWhitespaceChar(strVB6, callEnd) != '(')
					{
						strVB6 = strVB6.Insert(callEnd, "()");
					}
				}
			}

			// 'From a In x, b In y' becomes 'from a in x from b in y'
			int commaIndex = -1;
			// A comma in code followed by 'name In' starts a new range variable; 'From a In x, b
			// In y' becomes 'From a In x From  b In y', and the final ReplaceWord reduces the
			// double space to one.
			while ((commaIndex = StringFunctions.IndexOfInCode(strVB6, ',', commaIndex + 1, false)) > -1)
			{
				string nextIdentifier = IdentifierHelper.GetLeadingIdentifier(strVB6.Substring(commaIndex + 1));
				int nextIdentifierIndex = Extensions.IndexOfOrdinal(strVB6, nextIdentifier, commaIndex);
				if (IdentifierHelper.GetLeadingIdentifier(strVB6.Substring(nextIdentifierIndex + nextIdentifier.Length)) == Keywords.In)
				{
					StringFunctions.ReplaceAt(ref strVB6, commaIndex, 1, " " + Keywords.From + " ");
				}
			}

			StringFunctions.ReplaceWord(ref strVB6, Keywords.From + "  ", Keywords.From + " ", true, false, true);
		}
	}

	/// <summary>
	/// Returns the first Select after startIndex at exactly parenLevelToCheck, or -1; Select
	/// keywords in other parentheses belong to other queries.
	/// </summary>
	private static int NextSelectKeyword(String strVB6, int startIndex, int parenLevelToCheck)
	{
		int selectIndex = startIndex;
		while ((selectIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, Keywords.Select, selectIndex + 1)) > -1)
		{
			if (BracketHelper.IsAtParenthesisDepth(strVB6, selectIndex, parenLevelToCheck))
			{
				return selectIndex;
			}
		}

		return -1;
	}

	/// <summary>
	/// Returns the raw clause text from orderByIndex on: the keyword, then expressions separated by
	/// commas, each optionally followed by Ascending or Descending, up to the first other text;
	/// callers remove it by its own length.
	/// </summary>
	private static String GetOrderByClause(String strVB6, int orderByIndex)
	{
		int currentIndex = orderByIndex + Keywords.OrderBy.Length;
		while (currentIndex < strVB6.Length)
		{
			string expression = GlobalMembers.GetNextExpression(strVB6, currentIndex, OperatorPrecedence.None);
			int expressionIndex = Extensions.IndexOfOrdinal(strVB6, expression, currentIndex);
			currentIndex = expressionIndex + expression.Length;
			if (StringFunctions.NextNonWhitespaceChar(strVB6, currentIndex) == ',')
			{
				currentIndex = strVB6.IndexOf(',', currentIndex) + 1;
			}
			else if (StringFunctions.StartsWithWord(strVB6.Substring(currentIndex).TrimStart(new char[0]), Keywords.Ascending))
			{
				currentIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, Keywords.Ascending, currentIndex) + Keywords.Ascending.Length;
			}
			else
			{
				if (!StringFunctions.StartsWithWord(strVB6.Substring(currentIndex).TrimStart(new char[0]), Keywords.Descending))
				{
					break;
				}
				currentIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, Keywords.Descending, currentIndex) + Keywords.Descending.Length;
			}
		}

		return strVB6.Substring(orderByIndex, currentIndex - orderByIndex);
	}

	/// <summary>
	/// Puts text at the end of the query and sets insertIndex to where it went; a query opened by
	/// '(' gets it before the matching ')', and if that ')' is missing nothing is inserted and
	/// insertIndex is unchanged.
	/// </summary>
	private static void InsertAtEndOfQuery(ref String strVB6, String text, int fromIndex, ref int insertIndex)
	{
		if (StringFunctions.PreviousNonWhitespaceChar(strVB6, fromIndex - 1) == '(')
		{
			int openParenIndex = strVB6.LastIndexOf('(', fromIndex);
			int closeParenIndex = BracketHelper.FindMatchingClose(strVB6, openParenIndex, BracketType.Round);
			if (closeParenIndex > -1)
			{
				strVB6 = strVB6.Insert(closeParenIndex, text);
				insertIndex = closeParenIndex;
				return;
			}
		}
		else
		{
			// Ordinal, lower-case tests: a for, while, if or else if header ending in ')' gets the
			// text inside its last parenthesis; otherwise before a final '}', or at the very end.
			if (Extensions.EndsWith(strVB6.TrimEnd(new char[0]), ')'))
			{
				if (Extensions.StartsWithOrdinal(strVB6.TrimStart(new char[0]), "for") || Extensions.StartsWithOrdinal(strVB6.TrimStart(new char[0]), "while") || Extensions.StartsWithOrdinal(strVB6.TrimStart(new char[0]), "if") || Extensions.StartsWithOrdinal(strVB6.TrimStart(new char[0]), "else if"))
				{
					int lastParenIndex = strVB6.LastIndexOf(')');
					strVB6 = strVB6.Insert(lastParenIndex, text);
					insertIndex = lastParenIndex;
					return;
				}
			}

			if (Extensions.EndsWith(strVB6.TrimEnd(new char[0]), '}'))
			{
				int lastBraceIndex = strVB6.LastIndexOf('}');
				strVB6 = strVB6.Insert(lastBraceIndex, text);
				insertIndex = lastBraceIndex;
				return;
			}

			strVB6 = strVB6 + text;
			insertIndex = Extensions.LastIndexOfOrdinal(strVB6, text);
		}
	}

	/// <summary>
	/// When a LINQ method name follows a '.' at index without a call, '()' is added after the name
	/// or after its '(Of T)' list; legacy projects are left unchanged.
	/// </summary>
	internal static void AddParensToExtensionMethodCall(ref String strVB6, int index)
	{
		if (ProjectFileUtilities.IsLegacyProject)
		{
			return;
		}

		if (index < strVB6.Length && StringFunctions.NextNonWhitespaceChar(strVB6, index) == '.')
		{
			foreach (FrameworkTypeInfo.ExtensionReturnType method in FrameworkTypeInfo.LinqReturnTypes)
			{
				string methodName = method.MethodName;
				if (StringFunctions.StartsWithWord(strVB6.Substring(index), "." + methodName))
				{
					// nameEnd assumes the dot is exactly at index, as StartsWithWord on the
					// substring requires.
					int nameEnd = index + 1 + methodName.Length;
					if (Extensions.StartsWithOrdinal(strVB6.Substring(nameEnd).TrimStart(new char[0]), "(Of "))
					{
						int typeArgsOpen = strVB6.IndexOf('(', nameEnd);
						int typeArgsClose = BracketHelper.FindMatchingClose(strVB6, typeArgsOpen, BracketType.Round);
						if (typeArgsClose > -1 && typeArgsClose + 1 < strVB6.Length && StringFunctions.NextNonWhitespaceChar(strVB6, typeArgsClose + 1) != '(')
						{
							strVB6 = strVB6.Insert(typeArgsClose + 1, "()");
						}
					}
					else if (StringFunctions.NextNonWhitespaceChar(strVB6, nameEnd) != '(')
					{
						strVB6 = strVB6.Insert(nameEnd, "()");
						// After a plain insertion the loop stops; after an '(Of' insertion it goes
						// on to the other method names.
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Adds '()' to a LINQ method name used without a call when its receiver is a call to a
	/// chainable method, e.g. 'xs.Where(f).First' becomes 'xs.Where(f).First()' if First is in
	/// LinqReturnTypes.
	/// </summary>
	internal static void AddParensToChainedExtensionMethods(ref String strVB6, List<string> lines, int lineIndex)
	{
		if (ProjectFileUtilities.IsLegacyProject)
		{
			return;
		}

		// Without both a '.' and a ')' there is no chained call to fix.
		if (strVB6.IndexOf('.') == -1 || strVB6.IndexOf(')') == -1)
		{
			return;
		}

		foreach (FrameworkTypeInfo.ExtensionReturnType method in FrameworkTypeInfo.LinqReturnTypes)
		{
			string methodName = method.MethodName;
			int dotIndex = -1;
			while ((dotIndex = StringFunctions.IndexOfInCode(strVB6, "." + methodName, dotIndex + 1)) > 0)
			{
				int nameEnd = dotIndex + 1 + methodName.Length;
				int insertIndex = -1;
				if (Extensions.StartsWithOrdinal(strVB6.Substring(nameEnd).TrimStart(new char[0]), "(Of "))
				{
					int typeArgsOpen = strVB6.IndexOf('(', nameEnd);
					int typeArgsClose = BracketHelper.FindMatchingClose(strVB6, typeArgsOpen, BracketType.Round);
					if (typeArgsClose > -1 && (typeArgsClose + 1 == strVB6.Length || StringFunctions.NextNonWhitespaceChar(strVB6, typeArgsClose + 1) != '('))
					{
						insertIndex = typeArgsClose + 1;
					}
				}
				else if (StringFunctions.NextNonWhitespaceChar(strVB6, nameEnd) != '(')
				{
					insertIndex = nameEnd;
				}

				if (insertIndex > -1 && StringFunctions.PreviousNonWhitespaceChar(strVB6, dotIndex - 1) == ')')
				{
					int closeParenIndex = strVB6.LastIndexOf(')', dotIndex - 1);
					int openParenIndex = BracketHelper.FindMatchingOpen(strVB6, closeParenIndex, BracketType.Round);
					string text = strVB6;
					// Earlier lines that are not empty, comments, preprocessor lines or the text
					// 'ignore' are put in front one at a time, trailing comments removed, until
					// the '(' matching the receiver's ')' appears; if none does, the method
					// returns.
					if (openParenIndex == -1)
					{
						// The call may start on a previous line
						for (int previousLine = lineIndex - 1; previousLine >= 0; previousLine--)
						{
							string line = lines[previousLine].TrimEnd(new char[0]);
							if (line.Length > 0 && !Extensions.StartsWithOrdinal(line.TrimStart(new char[0]), "//") && !Extensions.StartsWith(line.TrimStart(new char[0]), '#') && line != "ignore")
							{
								string comment;
								GlobalMembers.SplitTrailingComment(ref line, out comment);
								text = line + text;
								// The ')' index moves by the prepended length so it still points
								// at the same parenthesis in text.
								closeParenIndex += line.Length;
								openParenIndex = BracketHelper.FindMatchingOpen(text, closeParenIndex, BracketType.Round);
								if (openParenIndex > -1)
								{
									break;
								}
							}
						}

						if (openParenIndex == -1)
						{
							return;
						}
					}

					// For 'Name(Of T)(args)' the pair before the argument list is checked; the
					// occurrence is skipped unless that pair is an '(Of' type list.
					if (!Extensions.StartsWithOrdinal(text.Substring(openParenIndex).TrimStart(new char[0]), "(Of ") && StringFunctions.PreviousNonWhitespaceChar(text, openParenIndex - 1) == ')')
					{
						closeParenIndex = text.LastIndexOf(')', openParenIndex - 1);
						openParenIndex = BracketHelper.FindMatchingOpen(text, closeParenIndex, BracketType.Round);
						if (!Extensions.StartsWithOrdinal(text.Substring(openParenIndex).TrimStart(new char[0]), "(Of "))
						{
							continue;
						}
					}

					string callerName = IdentifierHelper.GetTrailingIdentifier(text.Substring(0, openParenIndex));
					// Parentheses are added only when the receiver call is a chainable method
					// reached by a '.'.
					if (callerName.Length > 0 && chainableMethodNames.Contains(callerName))
					{
						int callerIndex = Extensions.LastIndexOfOrdinal(text, callerName, openParenIndex);
						if (callerIndex > 0 && StringFunctions.PreviousNonWhitespaceChar(text, callerIndex - 1) == '.')
						{
							// insertIndex refers to strVB6, this line alone, not to the joined
							// text.
							if (insertIndex == strVB6.Length)
							{
								strVB6 = strVB6 + "()";
							}
							else
							{
								strVB6 = strVB6.Insert(insertIndex, "()");
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Splits a line holding a From query into several entries of lines, before From and, with
	/// BreakLinqOnKeywords, before each clause keyword; with no clause keyword found, or on any
	/// exception, strVB6 gets its original text back.
	/// </summary>
	internal static void SplitQueryOntoLines(ref String strVB6, List<string> lines, int lineIndex)
	{
		bool queryOnOwnLine = ConverterOptions.LinqOnNewLine;
		int fromIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, Keywords.From, 0, false, true, false);
		if (fromIndex > -1 && !StringFunctions.StartsWithWord(strVB6.TrimStart(new char[0]), Keywords.From, false, true))
		{
			string original = strVB6;
			try
			{
				string indentation = StringFunctions.GetLeadingWhitespace(strVB6);
				int baseDepth = BracketHelper.GetNestingDepth(strVB6, fromIndex);
				// The query moves to its own line when LinqOnNewLine is set or when From does not
				// directly follow '='.
				if (queryOnOwnLine || StringFunctions.PreviousNonWhitespaceChar(strVB6, fromIndex - 1) != '=')
				{
					strVB6 = strVB6.Substring(0, fromIndex).TrimEnd(new char[0]) + StringFunctions.LineBreakMarker + indentation + SharedHelpers.Indent + strVB6.Substring(fromIndex);
					fromIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, Keywords.From, 0, false, true, false);
				}

				bool foundClause = false;
				for (int keywordIndex = 0; keywordIndex < queryClauseKeywords.Length; keywordIndex++)
				{
					int clauseIndex = fromIndex;
					while ((clauseIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, queryClauseKeywords[keywordIndex], clauseIndex + 1, false, true, false)) > -1)
					{
						foundClause = true;
						if (ConverterOptions.BreakLinqOnKeywords)
						{
							int depth = BracketHelper.GetNestingDepth(strVB6, clauseIndex);
							string clauseIndent;
							if (queryOnOwnLine)
							{
								// Indentation grows with the clause's nesting depth above the
								// From's; one level deeper with the query on its own line gives
								// two indents.
								clauseIndent = StringFunctions.Repeat(depth + 1 - baseDepth, SharedHelpers.Indent);
							}
							else
							{
								clauseIndent = SharedHelpers.Indent + StringFunctions.Repeat(depth - baseDepth, SharedHelpers.Indent);
							}
							strVB6 = strVB6.Substring(0, clauseIndex).TrimEnd(new char[0]) + StringFunctions.LineBreakMarker + indentation + clauseIndent + strVB6.Substring(clauseIndex);
							// clauseIndex is advanced past the inserted break so the keyword just
							// handled is not matched again.
							clauseIndex += queryClauseKeywords[keywordIndex].Length + StringFunctions.LineBreakMarker.Length + 2 + indentation.Length + clauseIndent.Length;
						}
					}
				}

				if (foundClause)
				{
					int markerIndex = strVB6.Length;
					// Pieces are cut at each marker from the end backward and each is inserted at
					// lineIndex + 1, so they end up in their original order.
					while ((markerIndex = StringFunctions.LastIndexOfInCode(strVB6, StringFunctions.LineBreakMarker, markerIndex - 1, true, true)) > -1)
					{
						string clauseLine = strVB6.Substring(markerIndex + StringFunctions.LineBreakMarker.Length);
						lines.Insert(lineIndex + 1, clauseLine);
						strVB6 = strVB6.Substring(0, markerIndex);
						// lines[lineIndex + 2] is the line after the piece just inserted; a '{'
						// block there is aligned with the select's indent and its body indented
						// one step more.
						if (Extensions.StartsWithOrdinal(clauseLine.TrimStart(new char[0]), "select "))
						{
							// Indent a following block to the level of the final 'select'
							bool selectEndsCall = false;
							// A final ')' without a matching '(' in the piece closes a call begun
							// on an earlier piece, so the block is not re-indented.
							if (Extensions.EndsWith(clauseLine, ')') && BracketHelper.FindMatchingOpen(clauseLine, clauseLine.Length - 1, BracketType.Round) == -1)
							{
								selectEndsCall = true;
							}

							int closingLine;
							if (!selectEndsCall && lineIndex + 2 < lines.Count && Extensions.StartsWith(lines[lineIndex + 2].TrimStart(new char[0]), '{') && CSharpMethods.FindLine(lines, "}", DimConversionTypes.Local, lineIndex + 3, false, true, out closingLine, ""))
							{
								string lineIndent = StringFunctions.GetLeadingWhitespace(clauseLine);
								lines[lineIndex + 2] = lineIndent + lines[lineIndex + 2].TrimStart(new char[0]);
								lines[closingLine] = lineIndent + lines[closingLine].TrimStart(new char[0]);
								for (int blockLine = lineIndex + 3; blockLine < closingLine; blockLine++)
								{
									lines[blockLine] = lineIndent + SharedHelpers.Indent + lines[blockLine].TrimStart(new char[0]);
								}
							}
						}
					}
				}
				else
				{
					strVB6 = original;
				}
			}
			catch
			{
				strVB6 = original;
			}
		}
	}

	// 'Group By p.Category' gets the grouped range variable: 'Group p By p.Category'
	private static void AddRangeVariableToGroupBy(ref String strVB6)
	{
		// Example: 'Group By p.Category' becomes 'Group p By p.Category'; in 'Group By c =
		// p.Category' the name after '=' is used, and keys without a dot are left alone.
		int groupByIndex = -1;
		while ((groupByIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, Keywords.GroupBy, groupByIndex + 1)) > -1)
		{
			int keyStart = groupByIndex + Keywords.GroupBy.Length;
			string key = IdentifierHelper.GetLeadingQualifiedIdentifier(strVB6.Substring(keyStart));
			if (key.Length > 0)
			{
				int dotIndex = key.IndexOf('.');
				if (dotIndex == -1)
				{
					int keyIndex = Extensions.IndexOfOrdinal(strVB6, key, keyStart);
					int keyEnd = keyIndex + key.Length;
					if (keyEnd < strVB6.Length && StringFunctions.NextNonWhitespaceChar(strVB6, keyEnd) == '=')
					{
						int equalsIndex = strVB6.IndexOf('=', keyEnd);
						key = IdentifierHelper.GetLeadingQualifiedIdentifier(strVB6.Substring(equalsIndex + 1));
						dotIndex = key.IndexOf('.');
					}
				}

				if (dotIndex > -1)
				{
					string groupedVariable = key.Substring(0, dotIndex);
					int byIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, Keywords.By, groupByIndex);
					// The inserted name splits the Group By text, so the next search does not find
					// this clause again.
					strVB6 = strVB6.Insert(byIndex, groupedVariable + " ");
				}
			}
		}
	}

	/// <summary>
	/// Each operator in queryOperators found after the From becomes a method call: the first wraps
	/// the query, e.g. 'From x In xs Select x Distinct' gives '(From x In xs Select x).Distinct()',
	/// and later ones are appended with '.'.
	/// </summary>
	private static void ConvertQueryOperatorsToMethods(ref String strVB6, String rangeVariable, ref int fromIndex, ref int fromParenLevel, ref int searchIndex)
	{
		bool isChained = false;
		foreach (string queryOperator in queryOperators)
		{
			// Only the first occurrence of each operator is looked at; Skip While comes before
			// Skip, and once it has become SkipWhile a later search for the word Skip no longer
			// matches it.
			int operatorIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, queryOperator, fromIndex, false, true, false);
			if (operatorIndex > 0)
			{
				// Before wrapping, the operator must be at the From's depth; after wrapping the
				// From sits one level deeper than the operators.
				if (!isChained && BracketHelper.GetParenthesisDepth(strVB6, operatorIndex) == fromParenLevel || isChained && BracketHelper.GetParenthesisDepth(strVB6, operatorIndex) == fromParenLevel - 1)
				{
					// An operator preceded by '=', followed by '=', '<' or '>', or placed right
					// after Select or Where is a value, not a query operator.
					if (StringFunctions.PreviousNonWhitespaceChar(strVB6, operatorIndex - 1) != '=')
					{
						char charAfterOperator = StringFunctions.NextNonWhitespaceChar(strVB6, operatorIndex + queryOperator.Length);
						if (charAfterOperator != '=' && charAfterOperator != '<' && charAfterOperator != '>')
						{
							string textBefore = strVB6.Substring(0, operatorIndex).TrimEnd(new char[0]);
							if (!StringFunctions.EndsWithWord(textBefore, Keywords.Select) && !StringFunctions.EndsWithWord(textBefore, Keywords.Where))
							{
								if (charAfterOperator != '(')
								{
									if (queryOperator == "Skip" || queryOperator == "Skip While" || queryOperator == "Take" || queryOperator == "Take While")
									{
										// Skip and Take take the next expression as argument,
										// 'Take 5' giving 'Take(5)'; the While forms get a lambda,
										// 'Take While x.A > 0' giving 'Take While(x =>x.A > 0)'
										// and later '.TakeWhile(...)'.
										string argument = GlobalMembers.GetNextExpression("x =" + strVB6.Substring(operatorIndex + queryOperator.Length), 2, OperatorPrecedence.None);
										if (argument.Length > 0)
										{
											int argumentIndex = Extensions.IndexOfOrdinal(strVB6, argument, operatorIndex + queryOperator.Length);
											strVB6 = strVB6.Insert(argumentIndex + argument.Length, ")");
											if (queryOperator == "Skip While" || queryOperator == "Take While")
											{
												strVB6 = strVB6.Insert(argumentIndex, "(" + rangeVariable + " =>");
											}
											else
											{
												strVB6 = strVB6.Insert(argumentIndex, "(");
											}

											// Removes the space between the operator and the new
											// '('.
											if (strVB6[argumentIndex - 1] == ' ')
											{
												strVB6 = strVB6.Remove(argumentIndex - 1, 1);
											}
										}
									}
									else
									{
										strVB6 = strVB6.Insert(operatorIndex + queryOperator.Length, "()");
									}
								}

								if (isChained)
								{
									strVB6 = strVB6.Insert(operatorIndex, ".");
									StringFunctions.ReplaceWord(ref strVB6, " .", ".", false);
								}
								else
								{
									// The query is wrapped in parentheses and the operator is called on it
									isChained = true;
									strVB6 = strVB6.Insert(operatorIndex, ").");
									strVB6 = strVB6.Insert(fromIndex, "(");
									StringFunctions.ReplaceWord(ref strVB6, " ).", ").", false);
								}

								// The inserted '(' moved the From right, so its position and depth
								// are taken again and the caller's From search restarts from it.
								fromIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, Keywords.From, fromIndex);
								fromParenLevel = BracketHelper.GetParenthesisDepth(strVB6, fromIndex);
								searchIndex = fromIndex;

								if (queryOperator == "Take While")
								{
									StringFunctions.ReplaceWord(ref strVB6, ".Take While", ".TakeWhile", true, false, true);
								}
								else if (queryOperator == "Skip While")
								{
									StringFunctions.ReplaceWord(ref strVB6, ".Skip While", ".SkipWhile", true, false, true);
								}
								else if (queryOperator == "Distinct")
								{
									// An 'Order By' after 'Distinct' becomes OrderBy/ThenBy calls
									int openParenIndex = strVB6.IndexOf('(', operatorIndex);
									if (openParenIndex > -1)
									{
										int closeParenIndex = BracketHelper.FindMatchingClose(strVB6, openParenIndex, BracketType.Round);
										if (Extensions.StartsWithOrdinal(Extensions.RemoveWhiteSpace(strVB6.Substring(closeParenIndex)), ")" + Extensions.RemoveWhiteSpace(Keywords.OrderBy)))
										{
											int orderByIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, Keywords.OrderBy, closeParenIndex);
											string orderByClause = GetOrderByClause(strVB6, orderByIndex);
											string orderings = orderByClause.Substring(Keywords.OrderBy.Length).TrimStart(new char[0]);
											string[] orderingList = StringFunctions.SplitOutsideBrackets(orderings, ',', false);
											string orderByCalls = "";
											string firstOrdering = orderingList[0].Trim();
											if (StringFunctions.EndsWithWord(firstOrdering, Keywords.Descending))
											{
												string orderKey = firstOrdering.Substring(0, firstOrdering.Length - Keywords.Descending.Length - 1);
												// Example: 'Order By x.Name, x.Age Descending' after
												// Distinct() becomes '.OrderBy(x =>
												// x.Name).ThenByDescending(x => x.Age)'; each lambda
												// parameter is the key's first identifier.
												orderByCalls = ".OrderByDescending(" + IdentifierHelper.GetLeadingIdentifier(orderKey) + " => " + orderKey + ")";
											}
											else if (StringFunctions.EndsWithWord(firstOrdering, Keywords.Ascending))
											{
												string orderKey = firstOrdering.Substring(0, firstOrdering.Length - Keywords.Ascending.Length - 1);
												orderByCalls = ".OrderBy(" + IdentifierHelper.GetLeadingIdentifier(orderKey) + " => " + orderKey + ")";
											}
											else
											{
												orderByCalls = ".OrderBy(" + IdentifierHelper.GetLeadingIdentifier(firstOrdering) + " => " + firstOrdering + ")";
											}

											for (int orderingIndex = 1; orderingIndex < orderingList.Length; orderingIndex++)
											{
												string ordering = orderingList[orderingIndex].Trim();
												if (StringFunctions.EndsWithWord(ordering, Keywords.Descending))
												{
													string orderKey = ordering.Substring(0, ordering.Length - Keywords.Descending.Length - 1);
													orderByCalls = orderByCalls + ".ThenByDescending(" + IdentifierHelper.GetLeadingIdentifier(orderKey) + " => " + orderKey + ")";
												}
												else if (StringFunctions.EndsWithWord(ordering, Keywords.Ascending))
												{
													string orderKey = ordering.Substring(0, ordering.Length - Keywords.Ascending.Length - 1);
													orderByCalls = orderByCalls + ".ThenBy(" + IdentifierHelper.GetLeadingIdentifier(orderKey) + " => " + orderKey + ")";
												}
												else
												{
													orderByCalls = orderByCalls + ".ThenBy(" + IdentifierHelper.GetLeadingIdentifier(ordering) + " => " + ordering + ")";
												}
											}

											StringFunctions.ReplaceAt(ref strVB6, orderByIndex, orderByClause.Length, orderByCalls);
											if (strVB6[orderByIndex - 1] == ' ')
											{
												strVB6 = strVB6.Remove(orderByIndex - 1, 1);
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	// 'Aggregate x In xs Into Sum(x.P)' becomes '(from x in xs select x).Sum(x => x.P)'
	private static void ConvertAggregateInStatementToAssignment(ref String strVB6, ref bool usesLinqToDataSets)
	{
		// Only the first Aggregate is handled, and only when an Into at its depth is followed by
		// 'Fn(' with a matching ')'; otherwise just usesLinqToDataSets changes.
		int aggregateIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, Keywords.Aggregate, 0, false, true, false);
		if (aggregateIndex > -1)
		{
			int afterAggregate = aggregateIndex + Keywords.Aggregate.Length;
			if (afterAggregate < strVB6.Length)
			{
				char nextChar = StringFunctions.NextNonWhitespaceChar(strVB6, afterAggregate);
				// Same test as for From: Aggregate followed by an operator character or
				// punctuation is not a query keyword.
				if (!GlobalMembers.IsOperatorChar(nextChar) && nextChar != '.' && nextChar != ',' && nextChar != '(' && nextChar != ')' && nextChar != '{' && nextChar != '}')
				{
					usesLinqToDataSets = true;
					int aggregateParenLevel = BracketHelper.GetParenthesisDepth(strVB6, aggregateIndex);
					int intoIndex = -1;
					int searchIndex = aggregateIndex;
					while ((searchIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, Keywords.Into, searchIndex + 1)) > -1)
					{
						if (BracketHelper.IsAtParenthesisDepth(strVB6, searchIndex, aggregateParenLevel))
						{
							intoIndex = searchIndex;
							break;
						}
					}

					if (intoIndex > -1)
					{
						string functionName = IdentifierHelper.GetLeadingIdentifier(strVB6.Substring(intoIndex + Keywords.Into.Length));
						int functionIndex = Extensions.IndexOfOrdinal(strVB6, functionName, intoIndex + Keywords.Into.Length);
						if (StringFunctions.NextNonWhitespaceChar(strVB6, functionIndex + functionName.Length) == '(')
						{
							int openParenIndex = strVB6.IndexOf('(', functionIndex);
							int closeParenIndex = BracketHelper.FindMatchingClose(strVB6, openParenIndex, BracketType.Round);
							if (closeParenIndex > -1)
							{
								string argument = BracketHelper.GetBracketContents(strVB6, openParenIndex, BracketType.Round).Trim();
								if (argument.Length > 0)
								{
									// The lambda parameter is the first identifier of the
									// argument, or of the inner argument of a 'System.' or CType
									// call, e.g. x for 'CType(x.P, Decimal)'.
									argument = GlobalMembers.StripOuterParentheses(argument);
									string lambdaParameter = "";
									if (Extensions.EndsWith(argument, ')') && (Extensions.StartsWithOrdinal(argument, "System.") || Extensions.StartsWithOrdinal(argument, "CType(")))
									{
										int innerOpenParen = BracketHelper.FindMatchingOpen(argument, argument.Length - 1, BracketType.Round);
										if (innerOpenParen > -1)
										{
											string innerArgument = BracketHelper.GetBracketContents(argument, innerOpenParen, argument.Length - 1).Trim();
											lambdaParameter = IdentifierHelper.GetLeadingIdentifier(innerArgument);
										}
									}
									else
									{
										lambdaParameter = IdentifierHelper.GetLeadingIdentifier(argument);
									}

									if (lambdaParameter.Length > 0)
									{
										strVB6 = strVB6.Insert(openParenIndex + 1, lambdaParameter + " => ");
									}
								}

								// Replacing from one character before Into over its length plus
								// two turns ' Into ' into ').', e.g. 'xs Into Sum(x => x.P)'
								// becomes 'xs).Sum(x => x.P)'.
								StringFunctions.ReplaceAt(ref strVB6, intoIndex - 1, Keywords.Into.Length + 2, ").");
								int selectIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, Keywords.Select, aggregateIndex);
								int groupIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, Keywords.Group, aggregateIndex);
								// A Select on the range variable is placed before that ')' when
								// neither Select nor Group comes before Into.
								if (selectIndex == -1 || selectIndex > intoIndex)
								{
									if (groupIndex == -1 || groupIndex > intoIndex)
									{
										string rangeVariable = IdentifierHelper.GetLeadingIdentifier(strVB6.Substring(aggregateIndex + Keywords.Aggregate.Length));
										if (rangeVariable.Length > 0)
										{
											strVB6 = strVB6.Insert(intoIndex - 1, " Select " + rangeVariable);
										}
									}
								}

								StringFunctions.CollapseSpaces(ref strVB6);
								// Aggregate becomes '(From', completing '(From x In xs Select
								// x).Sum(x => x.P)'.
								StringFunctions.ReplaceAt(ref strVB6, aggregateIndex, Keywords.Aggregate.Length, "(" + Keywords.From);

								// afterFrom counts the inserted '('; 'x As T' becomes 'T x' and x
								// is registered with type T, as in the From pass.
								int afterFrom = aggregateIndex + 1 + Keywords.From.Length;
								string declaredVariable = IdentifierHelper.GetLeadingIdentifier(strVB6.Substring(afterFrom));
								int declaredVariableIndex = Extensions.IndexOfOrdinal(strVB6, declaredVariable, afterFrom);
								int declaredVariableEnd = declaredVariableIndex + declaredVariable.Length;
								if (StringFunctions.StartsWithWord(strVB6.Substring(declaredVariableEnd).TrimStart(new char[0]), Keywords.As))
								{
									int asIndex = StringFunctions.IndexOfUnqualifiedWord(strVB6, Keywords.As, aggregateIndex);
									string declaredType = GlobalMembers.GetNextExpression(strVB6, asIndex + Keywords.As.Length, OperatorPrecedence.None).Trim();
									string declaration = declaredVariable + " " + Keywords.As + " " + declaredType;
									StringFunctions.ReplaceAt(ref strVB6, declaredVariableIndex, declaration.Length, declaredType + " " + declaredVariable);
									string typeName, typeArguments, typeArraySuffix;
									GlobalMembers.SplitVbTypeName(declaredType, out typeName, out typeArguments, out typeArraySuffix);
									GlobalVars.AddMember(declaredVariable, "", false, "", typeName, typeArguments, typeArraySuffix, false, false, (typeArraySuffix.Length > 0), false, false, false, false, true, false, false);
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Operators looked for by ConvertQueryOperatorsToMethods, in this order, which is also the
	/// order of the resulting calls.
	/// </summary>
	private static readonly string[] queryOperators = new string[] { "Average", "Count", "Distinct", "Max", "Min", "Skip While", "Skip", "Sum", "Take While", "Take" };

	/// <summary>
	/// Maps Order By to its C# form and each capitalized keyword to its form in Keywords; used only
	/// after a query was found.
	/// </summary>
	private static readonly Dictionary<string, string> keywordReplacements = new Dictionary<string, string>()
	{
		{ Keywords.OrderBy, Keywords.CSharpOrderBy },
		{ StringFunctions.CapitalizeFirst(Keywords.Ascending), Keywords.Ascending },
		{ StringFunctions.CapitalizeFirst(Keywords.By), Keywords.By },
		{ StringFunctions.CapitalizeFirst(Keywords.Descending), Keywords.Descending },
		{ StringFunctions.CapitalizeFirst(Keywords.EqualsKeyword), Keywords.EqualsKeyword },
		{ StringFunctions.CapitalizeFirst(Keywords.From), Keywords.From },
		{ StringFunctions.CapitalizeFirst(Keywords.Group), Keywords.Group },
		{ StringFunctions.CapitalizeFirst(Keywords.In), Keywords.In },
		{ StringFunctions.CapitalizeFirst(Keywords.Into), Keywords.Into },
		{ StringFunctions.CapitalizeFirst(Keywords.Join), Keywords.Join },
		{ StringFunctions.CapitalizeFirst(Keywords.Let), Keywords.Let },
		{ StringFunctions.CapitalizeFirst(Keywords.On), Keywords.On },
		{ StringFunctions.CapitalizeFirst(Keywords.Select), Keywords.Select },
		{ StringFunctions.CapitalizeFirst(Keywords.Where), Keywords.Where }
	};

	/// <summary>
	/// Marks Into items in IntoItem.Parse, and a select list ending in one of these names is
	/// wrapped in an anonymous type.
	/// </summary>
	private static readonly List<string> aggregateMethodNames = new List<string>() { "All", "Any", "AsEnumerable", "AsParallel", "AsQueryable", "Average", "Count", "DefaultIfEmpty", "Distinct", "First", "FirstOrDefault", "Last", "LastOrDefault", "LongCount", "Max", "Min", "Reverse", "Single", "SingleOrDefault", "SkipWhile", "Sum", "TakeWhile", "ToArray", "ToList" };

	/// <summary>
	/// A '()' is added by AddParensToChainedExtensionMethods only when the receiver call is one of
	/// these names.
	/// </summary>
	private static readonly List<string> chainableMethodNames = new List<string>() { "AsEnumerable", "AsParallel", "AsQueryable", "AsReadOnly", "Cast", "Concat", "ConvertAll", "DefaultIfEmpty", "Distinct", "Except", "GroupBy", "GroupJoin", "Intersect", "Join", "OfType", "OrderBy", "OrderByDescending", "Select", "SelectMany", "Skip", "SkipWhile", "Take", "TakeWhile", "ToArray", "ToDictionary", "ToList", "ToLookup", "Union", "Where", "Zip" };

	/// <summary>
	/// Checked by IsVBNetLinqString; the same as chainableMethodNames without AsReadOnly, ToArray,
	/// ToDictionary, ToList and ToLookup.
	/// </summary>
	private static readonly List<string> newArrayList = new List<string>() { "AsEnumerable", "AsParallel", "AsQueryable", "Cast", "Concat", "ConvertAll", "DefaultIfEmpty", "Distinct", "Except", "GroupBy", "GroupJoin", "Intersect", "Join", "OfType", "OrderBy", "OrderByDescending", "Select", "SelectMany", "Skip", "SkipWhile", "Take", "TakeWhile", "Union", "Where", "Zip" };

	/// <summary>
	/// Keywords before which SplitQueryOntoLines breaks the line, each searched from the query's
	/// From on.
	/// </summary>
	private static readonly string[] queryClauseKeywords = new string[] { "where", "from", "select", "group", "join", "orderby", "let" };

	// One item of an 'Into' clause: 'Group', 'Count()' or 'Total = Sum(x.Price)'
	private class IntoItem
	{
		/// <summary>
		/// IsGroup marks 'Group' or 'alias = Group', and FunctionName is empty for those; Lambda is
		/// 'param =&gt; argument', or empty when the call has no argument or no leading identifier.
		/// </summary>
		public bool IsGroup;
		public string Alias = "";
		public string FunctionName = "";
		public string Lambda = "";

		public IntoItem(string alias, bool isGroup, string functionName, string lambda)
		{
			Alias = alias;
			IsGroup = isGroup;
			FunctionName = functionName;
			Lambda = lambda;
		}

		/// <summary>
		/// Reads items while each is followed by a comma: Group, a known aggregate with optional
		/// parentheses, or 'alias = Group' / 'alias = Fn(...)'; anything else stops parsing before
		/// that item is added.
		/// </summary>
		public static List<IntoItem> Parse(String strVB6, int intoIndex, out int endIndex)
		{
			endIndex = -1;
			List<IntoItem> items = new List<IntoItem>();
			int position = intoIndex + Keywords.Into.Length;
			do
			{
				// position + 1 skips the one character after the previous item or keyword: the
				// comma, or the space after Into.
				string identifier = IdentifierHelper.GetLeadingIdentifier(strVB6.Substring(position + 1));
				bool isGroup = false;
				string alias = "";
				string functionName = "";
				string lambda = "";
				if (StringFunctions.EqualsIgnoreCase(identifier, Keywords.Group))
				{
					isGroup = true;
					position = StringFunctions.IndexOfUnqualifiedWord(strVB6, Keywords.Group, position) + Keywords.Group.Length;
				}
				else if (aggregateMethodNames.Contains(identifier))
				{
					functionName = identifier;
					int functionEnd = Extensions.IndexOfOrdinal(strVB6, functionName, position) + functionName.Length;
					position = functionEnd;
					if (StringFunctions.NextNonWhitespaceChar(strVB6, functionEnd) == '(')
					{
						int openParenIndex = strVB6.IndexOf('(', functionEnd);
						int closeParenIndex = BracketHelper.FindMatchingClose(strVB6, openParenIndex, BracketType.Round);
						if (closeParenIndex == -1)
						{
							break;
						}

						string argument = BracketHelper.GetBracketContents(strVB6, openParenIndex, BracketType.Round).Trim();
						if (argument.Length > 0)
						{
							argument = GlobalMembers.StripOuterParentheses(argument);
							string lambdaParameter = "";
							if (Extensions.EndsWith(argument, ')') && (Extensions.StartsWithOrdinal(argument, "System.") || Extensions.StartsWithOrdinal(argument, "CType(")))
							{
								int innerOpenParen = BracketHelper.FindMatchingOpen(argument, argument.Length - 1, BracketType.Round);
								if (innerOpenParen > -1)
								{
									string innerArgument = BracketHelper.GetBracketContents(argument, innerOpenParen, argument.Length - 1).Trim();
									lambdaParameter = IdentifierHelper.GetLeadingIdentifier(innerArgument);
								}
							}
							else
							{
								lambdaParameter = IdentifierHelper.GetLeadingIdentifier(argument);
							}

							if (lambdaParameter.Length > 0)
							{
								// Example: 'Sum(x.P)' gives FunctionName Sum with Lambda 'x =>
								// x.P'; 'Count()' gives Count with an empty Lambda.
								lambda = lambdaParameter + " => " + argument;
							}
						}
						position = closeParenIndex + 1;
					}
				}
				else
				{
					alias = identifier;
					int aliasIndex = Extensions.IndexOfOrdinal(strVB6, alias, position);
					int aliasEnd = aliasIndex + alias.Length;
					// An identifier that is neither Group nor an aggregate must be an alias
					// followed by '='; 'alias = Fn' also needs parentheses, unlike a bare
					// aggregate.
					if (StringFunctions.NextNonWhitespaceChar(strVB6, aliasEnd) != '=')
					{
						break;
					}

					int equalsIndex = strVB6.IndexOf('=', aliasEnd);
					if (StringFunctions.StartsWithWord(strVB6.Substring(equalsIndex + 1).TrimStart(new char[0]), Keywords.Group))
					{
						isGroup = true;
						position = StringFunctions.IndexOfUnqualifiedWord(strVB6, Keywords.Group, equalsIndex + 1) + Keywords.Group.Length;
					}
					else
					{
						string assigned = IdentifierHelper.GetLeadingIdentifier(strVB6.Substring(equalsIndex + 1));
						if (!aggregateMethodNames.Contains(assigned))
						{
							break;
						}

						functionName = assigned;
						int functionEnd = Extensions.IndexOfOrdinal(strVB6, functionName, equalsIndex + 1) + functionName.Length;
						if (StringFunctions.NextNonWhitespaceChar(strVB6, functionEnd) != '(')
						{
							break;
						}

						int openParenIndex = strVB6.IndexOf('(', functionEnd);
						int closeParenIndex = BracketHelper.FindMatchingClose(strVB6, openParenIndex, BracketType.Round);
						if (closeParenIndex == -1)
						{
							break;
						}

						string argument = BracketHelper.GetBracketContents(strVB6, openParenIndex, BracketType.Round).Trim();
						if (argument.Length > 0)
						{
							argument = GlobalMembers.StripOuterParentheses(argument);
							string lambdaParameter = "";
							if (Extensions.EndsWith(argument, ')') && (Extensions.StartsWithOrdinal(argument, "System.") || Extensions.StartsWithOrdinal(argument, "CType(")))
							{
								int innerOpenParen = BracketHelper.FindMatchingOpen(argument, argument.Length - 1, BracketType.Round);
								if (innerOpenParen > -1)
								{
									string innerArgument = BracketHelper.GetBracketContents(argument, innerOpenParen, argument.Length - 1).Trim();
									lambdaParameter = IdentifierHelper.GetLeadingIdentifier(innerArgument);
								}
							}
							else
							{
								lambdaParameter = IdentifierHelper.GetLeadingIdentifier(argument);
							}

							if (lambdaParameter.Length > 0)
							{
								lambda = lambdaParameter + " => " + argument;
							}
						}
						position = closeParenIndex + 1;
					}
				}

				items.Add(new IntoItem(alias, isGroup, functionName, lambda));
			} while (position != strVB6.Length && StringFunctions.NextNonWhitespaceChar(strVB6, position) == ',');

			// endIndex is the clause's last character, e.g. the ')' of the last call, so callers
			// cover the clause with 1 + endIndex - intoIndex characters.
			endIndex = position - 1;
			return items;
		}
	}
}
