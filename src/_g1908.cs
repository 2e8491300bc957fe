/// <summary>
/// Rewrites query-expression text held in one string, in place, into a method-and-lambda form.
/// _g1916 is the main pass: it handles a keyword pair with a dotted name, then a leading-keyword
/// form, then every occurrence of the query-start keyword. For each one it rewrites select lists,
/// Where and ordering clauses, grouping operations and spaced operators such as "Take While",
/// producing text like "select new { ... }", "name =&gt; expr" lambdas and ".TakeWhile(...)".
/// QueryOperation.Parse turns the item list after the grouping keyword into records that drive the
/// generated select, and the private helpers locate positions within that pass. Every insertion
/// shifts later indexes, so positions are either adjusted by the inserted length or searched again.
/// _g1917 and _g1918 separately append "()" to listed member names that follow a dot and have no
/// argument list.
/// </summary>
internal static class _g1908
{
	/// <summary>
	/// Names searched for after each query start. The Skip and Take forms have the expression that
	/// follows them wrapped in parentheses, and the others get "()". The two-word "Skip While" and
	/// "Take While" come before "Skip" and "Take" in iteration order, so they are handled and
	/// renamed before the shorter word is searched.
	/// </summary>
	private static readonly string[] materializingFunctions = new string[]{"Average", "Count", "Distinct", "Max", "Min", "Skip While", "Skip", "Sum", "Take While", "Take"};

	/// <summary>
	/// Maps the form that _g1238._g1257 gives each keyword constant to the spelling written back
	/// into the line. It is applied only after a query was rewritten, and a match directly followed
	/// by '.' is left alone. The first pair is the exception: it maps _g2074 to a different
	/// constant, _g2073.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<string, string> keywordCasing = new System.Collections.Generic.Dictionary<string, string>() {{ _g2057._g2074, _g2057._g2073 }, { _g1238._g1257(_g2057._g2059), _g2057._g2059 }, { _g1238._g1257(_g2057._g2061), _g2057._g2061 }, { _g1238._g1257(_g2057._g2063), _g2057._g2063 }, { _g1238._g1257(_g2057.Copyright_LorriVik_g2065), _g2057.Copyright_LorriVik_g2065 }, { _g1238._g1257(_g2057.Copyright_LorriVik_g2150), _g2057.Copyright_LorriVik_g2150 }, { _g1238._g1257(_g2057._g2066), _g2057._g2066 }, { _g1238._g1257(_g2057._g2157), _g2057._g2157 }, { _g1238._g1257(_g2057._g2067), _g2057._g2067 }, { _g1238._g1257(_g2057._g2068), _g2057._g2068 }, { _g1238._g1257(_g2057._g2069), _g2057._g2069 }, { _g1238._g1257(_g2057._g2072), _g2057._g2072 }, { _g1238._g1257(_g2057._g2211), _g2057._g2211 }, { _g1238._g1257(_g2057._g2236), _g2057._g2236 }};

	/// <summary>
	/// Operation names that QueryOperation.Parse accepts as a grouping item, either bare or after
	/// "name =". The test is an exact, case-sensitive List.Contains, so "skipwhile" or the spaced
	/// "Skip While" would not match.
	/// </summary>
	private static readonly System.Collections.Generic.List<string> aggregateOperations = new System.Collections.Generic.List<string>() {"All", "Any", "AsEnumerable", "AsParallel", "AsQueryable", "Average", "Count", "DefaultIfEmpty", "Distinct", "First", "FirstOrDefault", "Last", "LastOrDefault", "LongCount", "Max", "Min", "Reverse", "Single", "SingleOrDefault", "SkipWhile", "Sum", "TakeWhile", "ToArray", "ToList"};

	/// <summary>
	/// In _g1918, "()" is added after a listed member only when the parenthesised call just before
	/// it is one of these method names.
	/// </summary>
	private static readonly System.Collections.Generic.List<string> enumerableMethods = new System.Collections.Generic.List<string>() {"AsEnumerable", "AsParallel", "AsQueryable", "AsReadOnly", "Cast", "Concat", "ConvertAll", "DefaultIfEmpty", "Distinct", "Except", "GroupBy", "GroupJoin", "Intersect", "Join", "OfType", "OrderBy", "OrderByDescending", "Select", "SelectMany", "Skip", "SkipWhile", "Take", "TakeWhile", "ToArray", "ToDictionary", "ToList", "ToLookup", "Union", "Where", "Zip"};

	/// <summary>
	/// Read only by the one-line membership test below, which uses an exact, case-sensitive match.
	/// </summary>
	private static readonly System.Collections.Generic.List<string> queryMethods = new System.Collections.Generic.List<string>() {"AsEnumerable", "AsParallel", "AsQueryable", "Cast", "Concat", "ConvertAll", "DefaultIfEmpty", "Distinct", "Except", "GroupBy", "GroupJoin", "Intersect", "Join", "OfType", "OrderBy", "OrderByDescending", "Select", "SelectMany", "Skip", "SkipWhile", "Take", "TakeWhile", "Union", "Where", "Zip"};

	/// <summary>
	/// One comma-separated item after the grouping keyword. It is either the group keyword itself
	/// (IsMaterialized, optionally aliased) or an operation name with an optional alias and a
	/// synthesized lambda. Fields default to "" so callers test Length instead of null.
	/// </summary>
	private class QueryOperation
	{
		public bool IsMaterialized = false;
		public string VariableName = "";
		public string OperationName = "";
		public string Lambda = "";

		public QueryOperation(string variableName, bool isMaterialized, string operationName, string lambda)
		{
			VariableName = variableName;
			IsMaterialized = isMaterialized;
			OperationName = operationName;
			Lambda = lambda;
		}

		/// <summary>
		/// Reads items starting just after the keyword at startPos until the character at i is not
		/// a comma or the line ends. An item that fails a check stops the loop and is not added,
		/// but earlier items are kept. endPos is always set to i - 1, the last index consumed, and
		/// callers use it to remove or replace 1 + endPos - startPos characters.
		/// </summary>
		public static System.Collections.Generic.List<_g1908.QueryOperation> Parse(string line, int startPos, out int endPos)
		{
			endPos = -1;
			System.Collections.Generic.List<_g1908.QueryOperation> L = new System.Collections.Generic.List<_g1908.QueryOperation>();

			// i points just past the keyword, and each item's token is read from i + 1, skipping
			// the one separator character there. After an item, i is left on the character that
			// may be the next comma.
			int i = startPos + _g2057._g2067.Length;
			do
			{
				// The token after i chooses one of three forms: the group keyword itself, a bare
				// aggregate name, or an alias followed by '='.
				string part = _g446.Copyright_LorriVik_g455(line.Substring(i + 1));
				bool materialized = false;
				string newVarname = "";
				string opName = "";
				string lambda = "";

				// The group keyword used as an item marks the record as materialized and moves i
				// past the keyword.
				if (_g1238._g1249(part, _g2057._g2066))
				{
					materialized = true;
					i = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2066, i) + _g2057._g2066.Length;
				}
				else if (_g1908.aggregateOperations.Contains(part))
				{
					opName = part;
					int pos = _g1228._g1234(line, opName, i) + opName.Length;
					i = pos;
					if (_g1238._g1288(line, pos) == '(')
					{
						int startParenPos = _g1228._g1236(line, '(', pos);
						int endParenPos = _g123._g128(line, startParenPos, _g122.Round);
						// An unbalanced '(' ends parsing here, and this aggregate is not recorded.
						if (endParenPos == -1)
						{
							break;
						}

						string newOp = _g123._g124(line, startParenPos, _g122.Round).Trim();
						if (newOp.Length > 0)
						{
							string firstChar = _g446._g454(newOp);
							lambda = firstChar + " => " + newOp;
						}

						// Continue just after ')', where the next comma is expected.
						i = endParenPos + 1;
					}
				}
				else
				{
					// Any other token is taken as an alias, and it must be followed by '='.
					// Otherwise parsing stops and the token is not recorded.
					newVarname = part;
					int pos = _g1228._g1234(line, newVarname, i);
					int lastPos = pos + newVarname.Length;
					if (_g1238._g1288(line, lastPos) != '=')
					{
						break;
					}

					int eq = _g1228._g1236(line, '=', lastPos);
					// "alias = <group keyword>" is recorded as materialized and keeps the alias,
					// so a later select can refer to the group under that name.
					if (_g1238.Copyright_LorriVik_g1250(line.Substring(eq + 1).TrimStart(new char[0]), _g2057._g2066))
					{
						materialized = true;
						i = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2066, eq + 1) + _g2057._g2066.Length;
					}
					else
					{
						string thisPart = _g446.Copyright_LorriVik_g455(line.Substring(eq + 1));
						// An alias assigned anything other than a listed aggregate ends parsing.
						if (!_g1908.aggregateOperations.Contains(thisPart))
						{
							break;
						}

						opName = thisPart;
						int pos2 = _g1228._g1234(line, opName, eq + 1) + opName.Length;
						// Unlike the bare form, an aliased aggregate must have parentheses. For
						// example, "Total = Count" without "()" stops the parse and is not
						// recorded.
						if (_g1238._g1288(line, pos2) != '(')
						{
							break;
						}

						int startParenPos = _g1228._g1236(line, '(', pos2);
						int endParenPos = _g123._g128(line, startParenPos, _g122.Round);
						if (endParenPos == -1)
						{
							break;
						}

						string newOp = _g123._g124(line, startParenPos, _g122.Round).Trim();
						if (newOp.Length > 0)
						{
							string firstChar = _g446._g454(newOp);
							lambda = firstChar + " => " + newOp;
						}

						i = endParenPos + 1;
					}
				}

				// Only items that reach this point are recorded; every failed check above leaves
				// the loop through break first.
				QueryOperation foundItem = new QueryOperation(newVarname, materialized, opName, lambda);
				L.Add(foundItem);

			} while (i != line.Length && _g1238._g1288(line, i) == ',');

			// endPos is one before i, so it is the index of the last character belonging to the
			// parsed items (or to the keyword if none parsed).
			endPos = i - 1;
			return L;
		}
	}

	/// <summary>
	/// Membership test against queryMethods, exact and case-sensitive.
	/// </summary>
	internal static bool Copyright_LorriVik_g1915(string methodName)
	{
		return queryMethods.Contains(methodName);
	}

	/// <summary>
	/// Rewrites the query text in line in place. found becomes true when either rewrite branch
	/// runs, and only then does the closing cleanup run: keyword spelling, "()" after listed
	/// members, and turning certain commas into query-start keywords.
	/// </summary>
	internal static void _g1916(ref string line)
	{
		bool found = false;

		int pos = -1;
		// Finds each occurrence of the pair "_g2066 _g2061" joined by a space. When the token
		// after it holds a dot, the part before the dot is inserted ahead of the second keyword.
		// For example, a pair followed by "c.Name" gets "c " placed between the two keywords. The
		// pair is then no longer adjacent, so the next search from pos + 1 does not match it
		// again.
		while ((pos = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2066 + " " + _g2057._g2061, pos + 1)) > -1)
		{
			int startPos = pos + _g2057._g2066.Length + 1 + _g2057._g2061.Length;
			string foundAlias = _g446.Copyright_LorriVik_g455(line.Substring(startPos));
			if (foundAlias.Length > 0)
			{
				int dotPos = _g1228._g1236(foundAlias, '.');
				if (dotPos > -1)
				{
					string prefix = foundAlias.Substring(0, dotPos);
					int colonPos = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2061, pos);
					line = line.Insert(colonPos, prefix + " ");
				}
			}
		}

		// Looks for _g2058 from the start of the line; only the first occurrence is handled.
		int fromPos = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2058, 0, false, true);
		if (fromPos > -1)
		{
			int afterFromPos = fromPos + _g2057._g2058.Length;
			if (afterFromPos < line.Length)
			{
				char postFromChar = _g1238._g1288(line, afterFromPos);
				// The word counts as a clause only when the next character is not '=', '.' or '(',
				// which would mark it as an assignment target, member access or call.
				if (postFromChar != '=' && postFromChar != '.' && postFromChar != '(' || postFromChar == '{')
				{
					found = true;

					// fromEndPos bounds this query, and a _g2067 keyword is used only when
					// _g123._g136 accepts its position against that bound.
					int fromEndPos = _g123.Copyright_LorriVik_g135(line, fromPos);
					int wherePos = -1;
					int searchPos = fromPos;
					while ((searchPos = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2067, searchPos + 1)) > -1)
					{
						if (_g123._g136(line, searchPos, fromEndPos))
						{
							wherePos = searchPos;
							break;
						}
					}

					if (wherePos > -1)
					{
						// The name after the keyword must be directly followed by '(' for the
						// rewrite to go on; otherwise the line is left unchanged here.
						string varname = _g446._g454(line.Substring(wherePos + _g2057._g2067.Length));
						int varnamePos = _g1228._g1234(line, varname, wherePos + _g2057._g2067.Length);
						if (_g1238._g1288(line, varnamePos + varname.Length) == '(')
						{
							int openPos = _g1228._g1236(line, '(', varnamePos);
							int closePos = _g123._g128(line, openPos, _g122.Round);
							if (closePos > -1)
							{
								string innerVarname = _g123._g124(line, openPos, _g122.Round).Trim();
								string firstChar = _g446._g454(innerVarname);
								if (firstChar.Length > 0)
								{
									// Turns the argument into a lambda. For example, "(x.Total)"
									// becomes "(<n> => x.Total)". This insert is after wherePos,
									// so wherePos stays valid for the next steps.
									line = line.Insert(openPos + 1, firstChar + " => ");
								}

								// Replaces the keyword together with one character on each side
								// with ")." so that it closes the "(" placed at fromPos two steps
								// later.
								_g1238._g1266(ref line, wherePos - 1, _g2057._g2067.Length + 2, ").");

								int whereBPos = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2211, fromPos);
								int patternPos = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2066, fromPos);

								// When neither the select keyword nor _g2066 appears between
								// fromPos and the operation, " Select <first source>" is inserted
								// before it so the chain has a projection.
								if (whereBPos == -1 || whereBPos > wherePos)
								{
									if (patternPos == -1 || patternPos > wherePos)
									{
										string firstTable = _g446.Copyright_LorriVik_g455(line.Substring(fromPos + _g2057._g2058.Length));
										if (firstTable.Length > 0)
										{
											line = line.Insert(wherePos - 1, " Select " + firstTable);
										}
									}
								}

								_g1238._g1277(ref line);
								// The leading keyword becomes "(" plus the query-start keyword,
								// giving "(<start> ... ).<op>(...)". This must follow the earlier
								// edits, because they use positions after fromPos that this
								// replacement would shift.
								_g1238._g1266(ref line, fromPos, _g2057._g2058.Length, "(" + _g2057.Copyright_LorriVik_g2150);

								int newOpBegin = fromPos + 1 + _g2057.Copyright_LorriVik_g2150.Length;

								string newFrom = _g446.Copyright_LorriVik_g455(line.Substring(newOpBegin));
								int newFromPos = _g1228._g1234(line, newFrom, newOpBegin);
								int positionAfterFrom = newFromPos + newFrom.Length;

								// When the source is followed by _g2082, "source _g2082 alias" is
								// rewritten as "alias source". The table parts that _g844._g852
								// splits from the alias go to _g2322._g2353, with one flag set
								// when the table function has parameters.
								if (_g1238.Copyright_LorriVik_g1250(line.Substring(positionAfterFrom).TrimStart(new char[0]), _g2057._g2082))
								{
									int aliasVarPos = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2082, fromPos);
									int aliasVarnamePos = aliasVarPos + _g2057._g2082.Length;
									string aliasVarname = _g844.Copyright_LorriVik_g880(line, aliasVarnamePos, _g843.None).Trim();

									string unaliaswTableVarname = newFrom + " " + _g2057._g2082 + " " + aliasVarname;
									_g1238._g1266(ref line, newFromPos, unaliaswTableVarname.Length, aliasVarname + " " + newFrom);

									string tableName, tableFunction, tableFunctionParams;
									_g844._g852(aliasVarname, out tableName, out tableFunction, out tableFunctionParams);
									_g2322._g2353(newFrom, "", false, "", tableName, tableFunction, tableFunctionParams, false, false, tableFunctionParams.Length > 0, false, false, false, false, true, false, false);
								}
							}
						}
					}
				}
			}
		}

		int searchStart = -1;
		int queryPos = -1;
		// Visits each query-start keyword. searchStart moves to this query's select, or to the
		// keyword itself, so the next search starts past it. After a wrap further down,
		// searchStart is reset from the re-found keyword.
		while ((queryPos = _g1238.Copyright_LorriVik_g1275(line, _g2057.Copyright_LorriVik_g2150, searchStart + 1)) > -1)
		{
			int queryEndPos = _g123.Copyright_LorriVik_g135(line, queryPos);
			int selectPos = FindSelect(line, queryPos, queryEndPos);
			if (selectPos > -1)
			{
				searchStart = selectPos;
			}
			else
			{
				searchStart = queryPos;
			}

			if (queryPos + _g2057.Copyright_LorriVik_g2150.Length < line.Length)
			{
				char postQueryChar = _g1238._g1288(line, queryPos + _g2057.Copyright_LorriVik_g2150.Length);
				// Skipped when the keyword is followed by '=', '.', '(' or '{', since it is then
				// not the start of a clause.
				if (postQueryChar != '=' && postQueryChar != '.' && postQueryChar != '(' && postQueryChar != '{')
				{
					found = true;

					int nestedPos = queryPos + 1;
					// Nested starts before the select that _g123._g136 accepts, and that follow a
					// ')', get a comma inserted right after that ')'. selectPos is shifted by one
					// when it lies beyond the insertion.
					while ((nestedPos = _g1238.Copyright_LorriVik_g1275(line, _g2057.Copyright_LorriVik_g2150, nestedPos + 1)) > -1 && nestedPos < selectPos)
					{
						if (_g123._g136(line, nestedPos, queryEndPos))
						{
							char preChar = _g1238.Copyright_LorriVik_g1290(line, nestedPos - 1);
							if (preChar == ')')
							{
								int closePos = _g1228._g1237(line, ')', nestedPos);
								string separator = ",";
								line = line.Insert(closePos + 1, separator);
								nestedPos += _g2057.Copyright_LorriVik_g2150.Length;
								if (selectPos > closePos + 1)
								{
									selectPos += separator.Length;
								}
							}
						}
					}

					// rangeVar is the token after the query start. It is reused later as the Skip
					// While/Take While lambda parameter and as the default select target.
					string rangeVar = _g446.Copyright_LorriVik_g455(line.Substring(queryPos + _g2057.Copyright_LorriVik_g2150.Length));
					int rangeVarPos = _g1228._g1234(line, rangeVar, queryPos + _g2057.Copyright_LorriVik_g2150.Length);
					int afterRangeVarPos = rangeVarPos + rangeVar.Length;
					// Handles an " In " source. A recognized table source registers the range
					// variable. Otherwise, when _g903._g118 resolves a non-generic type, an IList
					// source gets " As object" after the range variable and a DataTable source
					// gets ".AsEnumerable()" appended. In each case selectPos is shifted when it
					// lies after the inserted text.
					if (afterRangeVarPos < line.Length && _g1228._g1232(line.Substring(afterRangeVarPos).TrimStart(new char[0]), "In "))
					{
						int sourcePos = _g1228._g1234(line, " In ", afterRangeVarPos) + " In ".Length;
						string source = _g844.Copyright_LorriVik_g880(line, sourcePos - 1, _g843.None).Trim();

						string tableName, tableFunction, tableFunctionParams;
						string sourceType, sourceGenerics, sourceRemainder;
						if (_g2322._g812(source, out tableName, out tableFunction, out tableFunctionParams))
						{
							_g2322._g2353(rangeVar, "", false, "", tableName, tableFunction, tableFunctionParams, false, false, tableFunctionParams.Length > 0, false, false, false, false, true, false, false);
						}
						else if (_g903._g118(source, true, out sourceType, out sourceGenerics, out sourceRemainder) && sourceGenerics.Length == 0)
						{
							if (_g903._g953(sourceType, "System.Collections.IList"))
							{
								line = line.Insert(afterRangeVarPos, " As object");
								if (selectPos > afterRangeVarPos)
								{
									selectPos += " As object".Length;
								}
							}
							else if (_g903._g953(sourceType, "System.Data.DataTable"))
							{
								int sourceStartPos = _g1228._g1234(line, source, sourcePos);
								if (sourceStartPos > -1)
								{
									int sourceEndPos = sourceStartPos + source.Length;
									line = line.Insert(sourceEndPos, ".AsEnumerable()");
									if (selectPos > sourceEndPos)
									{
										selectPos += ".AsEnumerable()".Length;
									}
								}
							}
						}
					}

					if (selectPos > -1)
					{
						// Splits the select list into propNames. A "name = expr" item is stored as
						// "name = expr". alias becomes true on any '=' or on a second item, so
						// "Select a, b" is later wrapped as "select new { a, b }".
						int selectBodyPos = selectPos + _g2057._g2211.Length;
						int itemPos = selectBodyPos;
						int whereClausePos = -1;
						bool alias = false;
						bool aborted = false;
						int itemEndPos = -1;

						System.Collections.Generic.List<string> propNames = new System.Collections.Generic.List<string>();

						while (true)
						{
							string item = _g844.Copyright_LorriVik_g880(line, itemPos - 1, _g843.None).Trim();
							// An item beginning with _g2177 stops processing of the list.
							// whereClausePos then stays -1, so no Where or ordering move and no
							// wrapping happens for this query.
							if (_g1238._g1249(item, _g2057._g2177))
							{
								aborted = true;
								break;
							}

							// itemEndPos is the index just past the item. At end of line, '\0'
							// stands in for the next character so the comma test below fails.
							itemEndPos = _g1228._g1234(line, item, itemPos) + item.Length;
							char firstChar;
							if (itemEndPos == line.Length)
							{
								firstChar = '\0';
							}
							else
							{
								firstChar = _g1238._g1288(line, itemEndPos);
							}

							if (firstChar == '=')
							{
								alias = true;

								int equalPos = _g1228._g1236(line, '=', itemEndPos);
								string nextItem = _g844.Copyright_LorriVik_g880(line, equalPos, _g843.None);
								string joinedItem = item + " = " + nextItem.Trim();
								propNames.Add(joinedItem);

								itemEndPos = _g1228._g1234(line, nextItem, equalPos) + nextItem.Length;
								if (itemEndPos == line.Length)
								{
									firstChar = '\0';
								}
								else
								{
									firstChar = _g1238._g1288(line, itemEndPos);
								}
							}
							else
							{
								propNames.Add(item);
							}

							if (firstChar != ',')
							{
								break;
							}

							// Continue after the comma; itemEndPos from the last item becomes
							// whereClausePos.
							alias = true;
							itemPos = _g1228._g1236(line, ',', itemEndPos) + 1;
						}

						if (!aborted)
						{
							whereClausePos = itemEndPos;
							// A Where after the select list is rebuilt term by term and moved
							// before the select. Each term is an operand, an optional comparison
							// and right operand, and an optional joiner (&&, &, ||, |). The scan
							// stops at end of line, at ')', or at an ordering clause. Any other
							// text aborts the move and leaves the line as it was here.
							if (_g1228._g1232(line.Substring(itemEndPos).TrimStart(new char[0]), "Where"))
							{
								int whereKeywordPos = _g1228._g1234(line, "Where", itemEndPos);
								int afterWherePos = whereKeywordPos + "Where".Length;
								int j = afterWherePos;

								bool isComplex = false;
								bool hasOrderBy = false;
								string expression = "Where ";
								do
								{
									string varname = _g844.Copyright_LorriVik_g880(line.Substring(j), -1, _g843.None).Trim();

									string nextVarname = "";
									int varnamePos = _g1228._g1234(line, varname, j) + varname.Length;
									string op = "";
									bool hasAndAnd = false;
									bool hasAndAlp = false;
									bool hasBarBar = false;
									bool hasBarAlp = false;

									// An operand that reaches the end of the line closes the
									// expression; isComplex is the loop's stop flag.
									if (varnamePos == line.Length)
									{
										expression = expression + varname;
										j = varnamePos;
										isComplex = true;
										break;
									}
									else
									{
										char opChar = _g1238._g1288(line, varnamePos);
										// Comparison detection: "==" and "!=" need both
										// characters, while '<' and '>' alone are accepted. A
										// single '=' leaves op empty, so the operand is appended
										// without a right side.
										if (opChar == '=' && _g1228._g1232(line.Substring(varnamePos).TrimStart(new char[0]), "=="))
										{
											op = "==";
										}
										else if (opChar == '!' && _g1228._g1232(line.Substring(varnamePos).TrimStart(new char[0]), "!="))
										{
											op = "!=";
										}
										else if (opChar == '<')
										{
											if (_g1228._g1232(line.Substring(varnamePos).TrimStart(new char[0]), "<="))
											{
												op = "<=";
											}
											else
											{
												op = "<";
											}
										}
										else if (opChar == '>')
										{
											if (_g1228._g1232(line.Substring(varnamePos).TrimStart(new char[0]), ">="))
											{
												op = ">=";
											}
											else
											{
												op = ">";
											}
										}

										if (op.Length == 0)
										{
											j = varnamePos;
										}
										else
										{
											int opPos = _g1228._g1234(line, op, varnamePos);
											nextVarname = _g844.Copyright_LorriVik_g880(line, opPos + 1, _g843.None).Trim();

											// An operator with nothing after it aborts the whole
											// Where move.
											if (nextVarname.Length <= 0)
											{
												aborted = true;
												break;
											}

											int nextPos = _g1228._g1234(line, nextVarname, opPos + 2);
											j = nextPos + nextVarname.Length;
										}

										if (j == line.Length)
										{
											isComplex = true;
										}
										else
										{
											char charAfterNextVarname = _g1238._g1288(line, j);
											if (charAfterNextVarname == ')')
											{
												isComplex = true;
											}
											else if (charAfterNextVarname == '&')
											{
												if (_g1228._g1232(line.Substring(j).TrimStart(new char[0]), "&&"))
												{
													int andPos = _g1228._g1234(line, "&&", j);
													j = andPos + "&&".Length;
													hasAndAnd = true;
												}
												else
												{
													int andPos = _g1228._g1236(line, '&', j);
													j = andPos + "&".Length;
													hasAndAlp = true;
												}
											}
											else if (charAfterNextVarname == '|')
											{
												if (_g1228._g1232(line.Substring(j).TrimStart(new char[0]), "||"))
												{
													int barPos = _g1228._g1234(line, "||", j);
													j = barPos + "||".Length;
													hasBarBar = true;
												}
												else
												{
													int barPos = _g1228._g1236(line, '|', j);
													j = barPos + "|".Length;
													hasBarAlp = true;
												}
											}
											else
											{
												// Text that is neither ')' nor a joiner must begin
												// with _g2074, the ordering keyword, and that clause
												// is appended after the loop. Anything else aborts.
												string str = line.Substring(j).TrimStart(new char[0]);
												if (!_g1238.Copyright_LorriVik_g1250(str, _g2057._g2074))
												{
													aborted = true;
													break;
												}

												isComplex = true;
												hasOrderBy = true;
											}
										}

										bool foundPropMatch = false;
										string newVarname = "";
										// Operands are resolved through select-list aliases. When
										// an entry matches "." + operand, the operand is replaced
										// by that entry's text after '=', or by the whole entry if
										// it has none. Because the loop does not break, the last
										// matching entry wins.
										foreach (string propName in propNames)
										{
											if (_g1228._g1233(propName, "." + varname))
											{
												int equalPos2 = _g1228._g1236(propName, '=');
												if (equalPos2 > -1)
												{
													newVarname = propName.Substring(equalPos2 + 1).TrimStart(new char[0]);
												}
												else
												{
													newVarname = propName;
												}

												foundPropMatch = true;
											}
										}

										if (!foundPropMatch)
										{
											newVarname = varname;
										}

										if (op.Length == 0)
										{
											expression = expression + newVarname;
										}
										else
										{
											expression = expression + newVarname + " " + op + " " + nextVarname;
										}

										if (hasAndAnd)
										{
											expression = expression + " && ";
										}
										else if (hasAndAlp)
										{
											expression = expression + " & ";
										}
										else if (hasBarBar)
										{
											expression = expression + " || ";
										}
										else if (hasBarAlp)
										{
											expression = expression + " | ";
										}
									}
								} while (!isComplex);

								if (!aborted)
								{
									if (hasOrderBy)
									{
										int orderByPos = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2074, j);
										string newVarnames = GetOrderByClause(line, orderByPos);
										j = _g1228._g1234(line, newVarnames, j) + newVarnames.Length;
										expression = expression + " " + newVarnames.TrimStart(new char[0]);
									}

									// The removed span starts at the Where keyword and lies after
									// selectPos, so removing it first does not move the select
									// positions. The rebuilt expression is then inserted before
									// the select, and every stored position after it shifts by its
									// length.
									line = line.Remove(whereKeywordPos, j - whereKeywordPos);

									expression = expression + " ";
									line = line.Insert(selectPos, expression);
									selectPos += expression.Length;
									selectBodyPos += expression.Length;
									whereClausePos += expression.Length;
								}
							}
							else if (_g1228._g1232(line.Substring(itemEndPos).TrimStart(new char[0]), _g2057._g2074))
							{
								int orderByPos = _g1228._g1234(line, _g2057._g2074, itemEndPos);
								string newVarnames = GetOrderByClause(line, orderByPos);
								line = line.Remove(orderByPos, newVarnames.Length);

								newVarnames = newVarnames + " ";
								line = line.Insert(selectPos, newVarnames);
								selectPos += newVarnames.Length;
								selectBodyPos += newVarnames.Length;
								whereClausePos += newVarnames.Length;
							}
						}

						// " }" goes in at the end before " new {" goes in at the body start.
						// Inserting at the earlier position first would make whereClausePos point
						// to the wrong place.
						if (alias && whereClausePos > -1)
						{
							line = line.Insert(whereClausePos, " }");
							line = line.Insert(selectBodyPos, " new {");
						}
					}

					bool groupRemoved = false;
					int intoPos = queryPos;
					// Visits grouping keywords before the select. When there is no select, it
					// keeps going only until one grouping segment has been removed.
					while ((intoPos = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2067, intoPos + 1)) > -1 && (intoPos < selectPos || selectPos == -1 && !groupRemoved))
					{
						if (_g123._g136(line, intoPos, queryEndPos))
						{
							int operationsEndPos;
							System.Collections.Generic.List<_g1908.QueryOperation> operations = _g1908.QueryOperation.Parse(line, intoPos, out operationsEndPos);
							string groupVarname;
							// One aliased item names the group variable, and any other case uses
							// "g". For example, "Total = Sum(...), Count" gets "g".
							if (operations.Count == 1 && operations[0].VariableName.Length > 0)
							{
								groupVarname = operations[0].VariableName;
							}
							else
							{
								groupVarname = "g";
							}

							string keyName = "";
							// The key is the text between the _g2061 keyword located by
							// _g1238._g1278 and the grouping keyword, used only when that keyword
							// lies after queryPos. For "K = expr", a K accepted by _g446 becomes
							// the key source, and "K =" is removed while later positions shift by
							// the removed length.
							int byPos = _g1238._g1278(line, _g2057._g2061, intoPos);
							if (byPos != -1 && byPos > queryPos)
							{
								int keyPos = byPos + _g2057._g2061.Length;
								string keyExpression = line.Substring(keyPos, intoPos - keyPos).Trim();
								string keySource;
								int keyEqualPos = _g1228._g1236(line, '=', keyPos);
								if (keyEqualPos > -1 && keyEqualPos < intoPos)
								{
									string keyAlias = line.Substring(keyPos, keyEqualPos - keyPos).Trim();
									if (_g446.Copyright_LorriVik_g450(keyAlias))
									{
										keySource = keyAlias;
										int removedLength = 1 + keyEqualPos - keyPos;
										line = line.Remove(keyPos, removedLength);
										if (operationsEndPos > keyPos)
										{
											operationsEndPos -= removedLength;
										}
										if (intoPos > keyPos)
										{
											intoPos -= removedLength;
										}
									}
									else
									{
										keySource = keyExpression;
									}
								}
								else
								{
									keySource = keyExpression;
								}

								keyName = _g446._g451(keySource);
								if (keyName.Length > 0)
								{
									// Only text from the grouping keyword onward is rewritten. The
									// key name becomes "<g>.Key", and an assignment to "<g>.Key"
									// is turned back to use the key name. Inside a "select new {"
									// block, a bare "<g>.Key" after '{' or ',' gets a name: "{
									// g.Key, ... }" becomes "{ K = g.Key, ... }".
									string rest = line.Substring(intoPos);
									_g1238._g1268(ref rest, keyName, groupVarname + ".Key", true, false, true);
									_g844.Copyright_LorriVik_g860(ref rest, groupVarname + ".Key");
									_g1238._g1268(ref rest, groupVarname + ".Key = ", keyName + " = ", true, false, true);

									int keyRefPos = -1;
									while ((keyRefPos = _g1238.Copyright_LorriVik_g1275(rest, groupVarname + ".Key", keyRefPos + 1, false, true)) > -1)
									{
										char preKeyChar = _g1238.Copyright_LorriVik_g1290(rest, keyRefPos - 1);
										if (preKeyChar == '{' || preKeyChar == ',')
										{
											if (_g123._g131(rest, keyRefPos, _g122.Curly))
											{
												int curlyPos = _g123.Copyright_LorriVik_g125(rest, keyRefPos, _g122.Curly);
												if (_g1238._g1251(rest.Substring(0, curlyPos).TrimEnd(new char[0]), "select new"))
												{
													string keyAssignment = keyName + " = ";
													_g1238._g1266(ref rest, keyRefPos, groupVarname.Length + ".Key".Length, keyAssignment + groupVarname + ".Key");
													// Skips past the inserted assignment so the same
													// reference is not prefixed again.
													keyRefPos += keyAssignment.Length;
												}
											}
										}
									}

									line = line.Substring(0, intoPos) + rest;
								}
							}

							// With no select, a grouping that has no items or only one
							// materialized item is dropped completely. Otherwise the segment is
							// replaced by the keyword and the group variable.
							groupRemoved = selectPos == -1 && (operations.Count == 0 || operations.Count == 1 && operations[0].IsMaterialized);
							if (groupRemoved)
							{
								line = line.Remove(intoPos, 1 + operationsEndPos - intoPos);
							}
							else
							{
								string vName = _g2057._g2067 + " " + groupVarname;
								_g1238._g1266(ref line, intoPos, 1 + operationsEndPos - intoPos, vName);
							}

							if (selectPos == -1)
							{
								if (!groupRemoved)
								{
									// Builds the missing select from the items, skipping
									// materialized items and items without an operation. For
									// example, "Count, Total = Sum(p.Price)" with group "g" and
									// key K gives " select new { K = g.Key, Count = g.Count(),
									// Total = g.Sum(<n> => p.Price) }".
									string nvString = " select new { " + keyName + " = " + groupVarname + ".Key";

									for (int j = 0; j < operations.Count; j++)
									{
										if (!operations[j].IsMaterialized && operations[j].OperationName.Length > 0)
										{
											nvString = nvString + ", ";

											if (operations[j].VariableName.Length > 0)
											{
												nvString = nvString + operations[j].VariableName + " = " + groupVarname + "." + operations[j].OperationName + "(" + (operations[j].Lambda.Length > 0 ? operations[j].Lambda : "") + ")";
											}
											else
											{
												nvString = nvString + operations[j].OperationName + " = " + groupVarname + "." + operations[j].OperationName + "(" + (operations[j].Lambda.Length > 0 ? operations[j].Lambda : "") + ")";
											}
										}
									}

									nvString = nvString + " }";
									InsertSelectClause(ref line, nvString, queryPos, ref selectPos);
								}
							}
							else
							{
								// Earlier edits moved the select, so its position is found again.
								selectPos = FindSelect(line, queryPos, queryEndPos);

								// When the select builds an anonymous object, each entry inside
								// the braces is rewritten against the parsed items. The group
								// keyword becomes the group variable, and operation names or
								// aliases become calls on the group.
								if (_g1238.Copyright_LorriVik_g1250(_g1228._g1229(line.Substring(selectPos)), _g2057._g2211 + _g2057._g2177 + "{"))
								{
									int openCurlyPos = _g1228._g1236(line, '{', selectPos);
									int closeCurlyPos = _g123._g128(line, openCurlyPos, _g122.Curly);
									if (closeCurlyPos > -1)
									{
										string insideCurlies = line.Substring(openCurlyPos + 1, closeCurlyPos - openCurlyPos - 1);

										string newCurly = "";
										string[] substrs = _g1238._g1272(insideCurlies, ',', false);
										for (int k = 0; k < substrs.Length; k++)
										{
											if (k > 0)
											{
												newCurly = newCurly + ", ";
											}

											string val = substrs[k].Trim();
											for (int j = 0; j < operations.Count; j++)
											{
												if (operations[j].IsMaterialized)
												{
													_g1238._g1268(ref val, _g2057._g2066, groupVarname, true);
												}
												else if (operations[j].OperationName.Length > 0)
												{
													if (operations[j].Lambda.Length > 0)
													{
														if (operations[j].VariableName.Length > 0)
														{
															int idx = -1;
															while ((idx = _g1238.Copyright_LorriVik_g1275(val, operations[j].VariableName, idx + 1, false, true)) > -1)
															{
																if (idx + operations[j].VariableName.Length == val.Length)
																{
																	if (_g1238._g1288(val, idx + operations[j].VariableName.Length) != '.')
																	{
																		// The placeholder "intovartemptemp" keeps the search
																		// loop from finding the alias again in text it has
																		// just written. Once the loop ends, the placeholder
																		// is renamed to the alias.
																		_g1238._g1266(ref val, idx, operations[j].VariableName.Length, "intovartemptemp = " + groupVarname + "." + operations[j].OperationName + "(" + operations[j].Lambda + ")");
																	}
																}
															}

															_g1238._g1268(ref val, "intovartemptemp", operations[j].VariableName, true, false, true);
														}
														else
														{
															int idx = -1;
															while ((idx = _g1238.Copyright_LorriVik_g1275(val, operations[j].OperationName, idx + 1, false, true)) > -1)
															{
																if (idx + operations[j].OperationName.Length == val.Length)
																{
																	char postChar = _g1238._g1288(val, idx + operations[j].OperationName.Length);
																	if (postChar != '.' && postChar != '(')
																	{
																		_g1238._g1266(ref val, idx, operations[j].OperationName.Length, "intovartemptemp = " + groupVarname + "." + operations[j].OperationName + "(" + operations[j].Lambda + ")");
																	}
																}
															}

															_g1238._g1268(ref val, "intovartemptemp", operations[j].OperationName, true, false, true);
														}
													}
													else
													{
														// An operation without a lambda has its name
														// replaced by "<g>.<op>()".
														_g1238._g1268(ref val, operations[j].OperationName, groupVarname + "." + operations[j].OperationName + "()", true);
													}
												}
											}

											// An entry without '=' that starts with the group
											// variable gets a property name from _g446._g451. Text
											// ending in ')' is read up to its matching '(', while
											// other text also gets "()" appended, so "g.Count"
											// becomes "<name> = g.Count()".
											if (_g1228._g1236(val, '=') == -1 && _g1228._g1232(val, groupVarname + "."))
											{
												if (_g1228._g1231(val, ')'))
												{
													int parenOpenPos = _g123._g129(val, val.Length - 1, _g122.Round);
													string prop = _g446._g451(val.Substring(0, parenOpenPos));
													newCurly = newCurly + prop + " = " + val;
												}
												else
												{
													string prop = _g446._g451(val);
													newCurly = newCurly + prop + " = " + val + "()";
												}
											}
											else
											{
												newCurly = newCurly + val;
											}
										}

										_g1238._g1266(ref line, openCurlyPos + 1, closeCurlyPos - openCurlyPos - 1, newCurly);
										closeCurlyPos = _g123._g128(line, openCurlyPos, _g122.Curly);
									}
								}
								else if (selectPos > intoPos)
								{
									// A select without braces that comes after the grouping
									// keyword is rewritten directly. The group keyword in the
									// segment becomes the group variable. An operation name right
									// after the select gets the "<g>." prefix, and "()" when it
									// has none; the "()" is inserted first so propPos stays valid
									// for the prefix.
									for (int j = 0; j < operations.Count; j++)
									{
										if (operations[j].IsMaterialized)
										{
											string prop = line.Substring(intoPos, 1 + selectPos - intoPos);
											_g1238._g1268(ref prop, _g2057._g2066, groupVarname, true);
											_g1238._g1266(ref line, intoPos, 1 + selectPos - intoPos, prop);
										}
										else if (operations[j].OperationName.Length > 0 && groupVarname.Length > 0)
										{
											if (_g1238.Copyright_LorriVik_g1250(line.Substring(selectPos + _g2057._g2211.Length).TrimStart(new char[0]), operations[j].OperationName))
											{
												int propPos = _g1238.Copyright_LorriVik_g1275(line, operations[j].OperationName, selectPos + _g2057._g2211.Length);
												if (_g1238.Copyright_LorriVik_g1250(line.Substring(selectPos + _g2057._g2211.Length).TrimEnd(new char[0]), operations[j].OperationName + "()"))
												{
													line = line.Insert(propPos, groupVarname + ".");
												}
												else
												{
													line = line.Insert(propPos + operations[j].OperationName.Length, "()");
													line = line.Insert(propPos, groupVarname + ".");
												}
											}
										}
									}
								}
							}

							// When the text before the _g2061 keyword does not end in _g2066, the
							// list between the nearest earlier _g2066 and _g2061 is checked. If it
							// has more than one comma-separated part, "a, b" becomes " new {a, b}
							// ".
							if (byPos > -1 && !_g1238._g1251(line.Substring(0, byPos).TrimEnd(new char[0]), _g2057._g2066))
							{
								int start2Pos = _g1238._g1278(line, _g2057._g2066, byPos);
								if (start2Pos > -1)
								{
									int firstVarPos = start2Pos + _g2057._g2066.Length;

									string letStr = line.Substring(firstVarPos, byPos - firstVarPos).Trim();
									string[] vars = _g1238._g1272(letStr, ',', false);

									if (vars.Length > 1)
									{
										_g1238._g1266(ref line, firstVarPos, byPos - firstVarPos, " new {" + letStr + "} ");
									}
								}
							}
						}
					}

					// some functions need an empty () parameter
					foreach (string materialFn in materializingFunctions)
					{
						// pos2 must be above 0. A match touching '=' on either side is an alias
						// assignment such as "Count = ...", and one that follows the select
						// keyword is a projection, so neither is converted.
						int pos2 = _g1238.Copyright_LorriVik_g1275(line, materialFn, queryPos, false, true);
						if (pos2 > 0)
						{
							if (_g1238.Copyright_LorriVik_g1290(line, pos2 - 1) != '=' && _g1238._g1288(line, pos2 + materialFn.Length) != '=')
							{
								if (!_g1238._g1251(line.Substring(0, pos2).TrimEnd(new char[0]), _g2057._g2211))
								{
									int pos3 = FindEnclosingQueryStart(line, pos2);
									if (pos3 > -1)
									{
										if (_g1238._g1288(line, pos2 + materialFn.Length) != '(')
										{
											if (materialFn == "Skip" || materialFn == "Skip While" || materialFn == "Take" || materialFn == "Take While")
											{
												// The text after the name is prefixed with "x =" so
												// the _g844 reader picks up the expression as the
												// right side read from offset 2. That expression is
												// then wrapped in parentheses, and the While forms
												// also get the range variable as lambda parameter:
												// "Take While v > 3" becomes "Take While(r => v >
												// 3)".
												string paramString = _g844.Copyright_LorriVik_g880("x =" + line.Substring(pos2 + materialFn.Length), 2, _g843.None);
												if (paramString.Length > 0)
												{
													int endExprPos = _g1228._g1234(line, paramString, pos2 + materialFn.Length);
													line = line.Insert(endExprPos + paramString.Length, ")");
													if (materialFn == "Skip While" || materialFn == "Take While")
													{
														line = line.Insert(endExprPos, "(" + rangeVar + " =>");
													}
													else
													{
														// Skip or Take
														line = line.Insert(endExprPos, "(");
													}

													// Drops the space left in front of the inserted '('
													// so the operator name and its argument are
													// adjacent.
													if (line[endExprPos - 1] == ' ')
													{
														line = line.Remove(endExprPos - 1, 1);
													}
												}
											}
											else
											{
												line = line.Insert(pos2 + materialFn.Length, "()");
											}
										}

										int selectPos2 = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2211, queryPos);
										int patternPos2 = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2066, queryPos);

										// A projection is needed before the operator can be
										// chained, so " Select <first source>" is inserted when no
										// select or _g2066 precedes it, and pos2 is searched
										// again.
										if (selectPos2 == -1 || selectPos2 > pos2)
										{
											if (patternPos2 == -1 || patternPos2 > pos2)
											{
												string firstTable = _g446.Copyright_LorriVik_g455(line.Substring(queryPos + _g2057.Copyright_LorriVik_g2150.Length));
												if (firstTable.Length > 0)
												{
													line = line.Insert(pos2 - 1, " Select " + firstTable);

													pos2 = _g1238.Copyright_LorriVik_g1275(line, materialFn, queryPos, false, true);
												}
											}
										}

										// ")." goes in at pos2 before "(" goes in at pos3, because
										// pos3 lies earlier and would shift pos2. The result is
										// "(<query>).<op>...", and a " )." left over is tightened
										// to ").".
										line = line.Insert(pos2, ").");
										line = line.Insert(pos3, "(");
										_g1238._g1267(ref line, " ).", ").", false);

										// The query is wrapped at pos3, so queryPos is found again
										// from there.
										queryPos = _g1238.Copyright_LorriVik_g1275(line, _g2057.Copyright_LorriVik_g2150, pos3);
										searchStart = queryPos;
									}

									if (materialFn == "Take While")
									{
										_g1238._g1267(ref line, ".Take While", ".TakeWhile", true, false, true);
									}
									else if (materialFn == "Skip While")
									{
										_g1238._g1267(ref line, ".Skip While", ".SkipWhile", true, false, true);
									}
									else if (materialFn == "Distinct")
									{
										int distinctOpenPos = _g1228._g1236(line, '(', pos2);
										if (distinctOpenPos > -1)
										{
											int distinctClosePos = _g123._g128(line, distinctOpenPos, _g122.Round);
											if (_g1228._g1232(_g1228._g1229(line.Substring(distinctClosePos)), ")" + _g1228._g1229(_g2057._g2074)))
											{
												int afterDistinctPos = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2074, distinctClosePos);
												string newVarnames = GetOrderByClause(line, afterDistinctPos);
												string newVarnames2 = newVarnames.Substring(_g2057._g2074.Length).TrimStart(new char[0]);
												string[] distinctVars = _g1238._g1272(newVarnames2, ',', false);

												string orderByVariations = "";
												string firstVarname = distinctVars[0].Trim();
												if (_g1238._g1251(firstVarname, _g2057._g2063))
												{
													string firstVarname2 = firstVarname.Substring(0, firstVarname.Length - _g2057._g2063.Length - 1);
													orderByVariations = ".OrderByDescending(" + _g446._g454(firstVarname2) + " => " + firstVarname2 + ")";
												}
												else if (_g1238._g1251(firstVarname, _g2057._g2059))
												{
													string firstVarname2 = firstVarname.Substring(0, firstVarname.Length - _g2057._g2059.Length - 1);
													orderByVariations = ".OrderBy(" + _g446._g454(firstVarname2) + " => " + firstVarname2 + ")";
												}
												else
												{
													orderByVariations = ".OrderBy(" + _g446._g454(firstVarname) + " => " + firstVarname + ")";
												}

												for (int j = 1; j < distinctVars.Length; j++)
												{
													string varname2 = distinctVars[j].Trim();
													if (_g1238._g1251(varname2, _g2057._g2063))
													{
														string varname3 = varname2.Substring(0, varname2.Length - _g2057._g2063.Length - 1);
														orderByVariations = orderByVariations + ".ThenByDescending(" + _g446._g454(varname3) + " => " + varname3 + ")";
													}
													else if (_g1238._g1251(varname2, _g2057._g2059))
													{
														string varname3 = varname2.Substring(0, varname2.Length - _g2057._g2059.Length - 1);
														orderByVariations = orderByVariations + ".ThenBy(" + _g446._g454(varname3) + " => " + varname3 + ")";
													}
													else
													{
														orderByVariations = orderByVariations + ".ThenBy(" + _g446._g454(varname2) + " => " + varname2 + ")";
													}
												}

												_g1238._g1266(ref line, afterDistinctPos, newVarnames.Length, orderByVariations);
												if (line[afterDistinctPos - 1] == ' ')
												{
													line = line.Remove(afterDistinctPos - 1, 1);
												}
											}
										}
									}
								}
							}
						}
					}

					// A query that still has no select, and whose grouping was not dropped, gets "
					// <select> <rangeVar>" through InsertSelectClause.
					if (!groupRemoved && _g1238.Copyright_LorriVik_g1275(line, _g2057._g2211, queryPos) == -1 && rangeVar.Length > 0)
					{
						string sl = " " + _g2057._g2211 + " " + rangeVar;
						InsertSelectClause(ref line, sl, queryPos, ref selectPos);
					}

					int startFromPos2 = queryPos + _g2057.Copyright_LorriVik_g2150.Length;
					if (startFromPos2 < line.Length && _g1238._g1251(line.Substring(0, startFromPos2).TrimEnd(new char[0]), _g2057.Copyright_LorriVik_g2150))
					{
						string newFrom = _g446.Copyright_LorriVik_g455(line.Substring(startFromPos2));
						int newFromPos = _g1228._g1234(line, newFrom, startFromPos2);
						int positionAfterFrom = newFromPos + newFrom.Length;

						// Applies the same "source _g2082 alias" to "alias source" swap and
						// registration as the leading-keyword branch, this time for the
						// query-start source.
						if (_g1238.Copyright_LorriVik_g1250(line.Substring(positionAfterFrom).TrimStart(new char[0]), _g2057._g2082))
						{
							int aliasVarPos = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2082, queryPos);
							int aliasVarnamePos = aliasVarPos + _g2057._g2082.Length;
							string aliasVarname = _g844.Copyright_LorriVik_g880(line, aliasVarnamePos, _g843.None).Trim();

							string unaliaswTableVarname = newFrom + " " + _g2057._g2082 + " " + aliasVarname;
							_g1238._g1266(ref line, newFromPos, unaliaswTableVarname.Length, aliasVarname + " " + newFrom);

							string tableName, tableFunction, tableFunctionParams;
							_g844._g852(aliasVarname, out tableName, out tableFunction, out tableFunctionParams);
							_g2322._g2353(newFrom, "", false, "", tableName, tableFunction, tableFunctionParams, false, false, tableFunctionParams.Length > 0, false, false, false, false, true, false, false);
						}
					}
				}
			}
		}

		if (found)
		{
			// Spelling pass over every key. It rescans from one past each hit, and a match at the
			// very end of the line is not rewritten.
			foreach (string key in keywordCasing.Keys)
			{
				int pos2 = -1;
				while ((pos2 = _g1238.Copyright_LorriVik_g1275(line, key, pos2 + 1, false, true)) > -1)
				{
					if (line.Length > pos2 + key.Length)
					{
						if (line[pos2 + key.Length] != '.')
						{
							_g1238._g1266(ref line, pos2, key.Length, keywordCasing[key]);
						}
					}
				}
			}

			_g1238._g1268(ref line, _g2057._g2066 + " " + _g2057._g2068, _g2057._g2068, true, false, true);

			// Members from the _g238 collection that follow ")." get "()" when no '(' follows.
			// After "(Of ...)" the "()" goes after that closing paren, unless the paren is last on
			// the line.
			foreach (_g224 itemPair in Copyright_LorriVik_g230._g238)
			{
				string itemStr = itemPair._g203;
				int pos2 = -1;
				while ((pos2 = _g1238._g1274(line, ")." + itemStr, pos2 + 1)) > -1)
				{
					int af = pos2 + ").".Length + itemStr.Length;
					if (af == line.Length)
					{
						line = line + "()";
					}
					else if (_g1228._g1232(line.Substring(af).TrimStart(new char[0]), "(Of "))
					{
						int parenPos = _g1228._g1236(line, '(', af);
						int closePos = _g123._g128(line, parenPos, _g122.Round);
						if (closePos > -1 && closePos + 1 < line.Length)
						{
							if (_g1238._g1288(line, closePos + 1) != '(')
							{
								line = line.Insert(closePos + 1, "()");
							}
						}
					}
					else if (_g1238._g1288(line, af) != '(')
					{
						line = line.Insert(af, "()");
					}
				}
			}

			// A comma whose following name is followed by _g2157 is replaced by the query-start
			// keyword with a space on each side. For example, ", y <_g2157>" becomes " <start> y
			// <_g2157>". Then a double space after that keyword is collapsed.
			int htPos = -1;
			while ((htPos = _g1238._g1274(line, ',', htPos + 1)) > -1)
			{
				string varname = _g446.Copyright_LorriVik_g455(line.Substring(htPos + 1));
				int varnamePos = _g1228._g1234(line, varname, htPos);
				if (_g446.Copyright_LorriVik_g455(line.Substring(varnamePos + varname.Length)) == _g2057._g2157)
				{
					_g1238._g1266(ref line, htPos, 1, " " + _g2057.Copyright_LorriVik_g2150 + " ");
				}
			}
			_g1238._g1268(ref line, _g2057.Copyright_LorriVik_g2150 + "  ", _g2057.Copyright_LorriVik_g2150 + " ", true, false, true);
		}
	}

	/// <summary>
	/// Returns the first select keyword after startPos that _g123._g136 accepts against endPos, or
	/// -1. Keywords that are rejected are skipped rather than ending the search.
	/// </summary>
	private static int FindSelect(string line, int startPos, int endPos)
	{
		int selectPos = startPos;
		while ((selectPos = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2211, selectPos + 1)) > -1)
		{
			if (_g123._g136(line, selectPos, endPos))
			{
				return selectPos;
			}
		}

		return -1;
	}

	/// <summary>
	/// Returns the ordering clause starting at orderByPos, including the keyword. It reads
	/// expressions joined by commas or followed by the _g2059 or _g2063 markers and stops at
	/// anything else. For example, "&lt;K&gt; a, b &lt;desc&gt; Where ..." yields "&lt;K&gt; a, b
	/// &lt;desc&gt;".
	/// </summary>
	private static string GetOrderByClause(string line, int orderByPos)
	{
		int startPos = orderByPos + _g2057._g2074.Length;

		while (startPos < line.Length)
		{
			string exprString = _g844.Copyright_LorriVik_g880(line, startPos, _g843.None);
			int exprPos = _g1228._g1234(line, exprString, startPos);
			startPos = exprPos + exprString.Length;

			if (_g1238._g1288(line, startPos) == ',')
			{
				startPos = _g1228._g1236(line, ',', startPos) + 1;
			}
			else if (_g1238.Copyright_LorriVik_g1250(line.Substring(startPos).TrimStart(new char[0]), _g2057._g2059))
			{
				startPos = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2059, startPos) + _g2057._g2059.Length;
			}
			else if (_g1238.Copyright_LorriVik_g1250(line.Substring(startPos).TrimStart(new char[0]), _g2057._g2063))
			{
				startPos = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2063, startPos) + _g2057._g2063.Length;
			}
			else
			{
				break;
			}
		}

		return line.Substring(orderByPos, startPos - orderByPos);
	}

	/// <summary>
	/// Places a generated select. If the query start follows '(', it goes just before the matching
	/// ')', and nothing is inserted when that ')' is missing. If the line starts with for, while,
	/// if or else if and ends in ')', it goes before the last ')'. Otherwise it is appended.
	/// selectPos is then reset by searching for " select new ".
	/// </summary>
	private static void InsertSelectClause(ref string line, string selectClause, int queryPos, ref int selectPos)
	{
		if (_g1238.Copyright_LorriVik_g1290(line, queryPos - 1) == '(')
		{
			int openPos = _g1228._g1237(line, '(', queryPos);

			int closePos = _g123._g128(line, openPos, _g122.Round);
			if (closePos > -1)
			{
				line = line.Insert(closePos, selectClause);
				selectPos = _g1228._g1234(line, " select new ", closePos);
				return;
			}
		}
		else
		{
			if (_g1228._g1231(line.TrimEnd(new char[0]), ')'))
			{
				if (_g1228._g1232(line.TrimStart(new char[0]), "for") || _g1228._g1232(line.TrimStart(new char[0]), "while") || _g1228._g1232(line.TrimStart(new char[0]), "if") || _g1228._g1232(line.TrimStart(new char[0]), "else if"))
				{
					int closePos = _g1228._g1237(line, ')');
					line = line.Insert(closePos, selectClause);
					selectPos = _g1228._g1234(line, " select new ", closePos);
					return;
				}
			}

			line = line + selectClause;
			selectPos = _g1228.Copyright_LorriVik_g1235(line, " select new ");
		}
	}

	/// <summary>
	/// Looks for the query start that encloses pos. It begins at the nearest start keyword that
	/// _g1238._g1278 finds from pos and steps back to earlier ones while _g123._g134 reports a
	/// larger value for the current one than for pos. It returns the last one reached, or -1 when
	/// none exists.
	/// </summary>
	private static int FindEnclosingQueryStart(string line, int pos)
	{
		int openPos = _g123._g134(line, pos);

		int selectPos = _g1238._g1278(line, _g2057.Copyright_LorriVik_g2150, pos);
		int bestMatch;
		if (selectPos > -1)
		{
			bestMatch = selectPos;
		}
		else
		{
			bestMatch = -1;
		}

		bool found = false;
		do
		{
			int testPos = _g123._g134(line, selectPos);
			found = testPos > openPos;

			if (found)
			{
				selectPos = _g1238._g1278(line, _g2057.Copyright_LorriVik_g2150, selectPos - 1);
				if (selectPos > -1)
				{
					bestMatch = selectPos;
				}
			}
		} while (found);

		if (selectPos > -1)
		{
			return selectPos;
		}

		return bestMatch;
	}

	/// <summary>
	/// Does nothing while _g1182._g1186 is set. When a listed member follows a '.' at position
	/// without an argument list, "()" is added. Only that branch stops the scan, so a "(Of ...)"
	/// match lets later members be checked too.
	/// </summary>
	internal static void _g1917(ref string line, int position)
	{
		if (_g1182._g1186)
		{
			return;
		}

		if (position < line.Length)
		{
			if (_g1238._g1288(line, position) == '.')
			{
				foreach (_g224 itemPair in Copyright_LorriVik_g230._g238)
				{
					string itemStr = itemPair._g203;
					if (_g1238.Copyright_LorriVik_g1250(line.Substring(position), "." + itemStr))
					{
						int af = position + 1 + itemStr.Length;
						if (_g1228._g1232(line.Substring(af).TrimStart(new char[0]), "(Of "))
						{
							int parenPos = _g1228._g1236(line, '(', af);
							int closePos = _g123._g128(line, parenPos, _g122.Round);
							if (closePos > -1 && closePos + 1 < line.Length)
							{
								if (_g1238._g1288(line, closePos + 1) != '(')
								{
									line = line.Insert(closePos + 1, "()");
								}
							}
						}
						else if (_g1238._g1288(line, af) != '(')
						{
							line = line.Insert(af, "()");
							break;
						}
					}
				}
			}
		}
	}

	internal static void _g1918(ref string line, System.Collections.Generic.List<string> previousLines, int lineIndex)
	{
		if (_g1182._g1186)
		{
			return;
		}

		// Both '.' and ')' are needed for the pattern ").<member>", so other lines return at once.
		if (_g1228._g1236(line, '.') == -1 || _g1228._g1236(line, ')') == -1)
		{
			return;
		}

		foreach (_g224 itemPair in Copyright_LorriVik_g230._g238)
		{
			string itemStr = itemPair._g203;
			int endPos = -1;
			// The loop condition requires a result above 0, so a member at index 0 is never
			// considered. newPos is where "()" would go, either right after the name or after a
			// "(Of ...)" list, and it stays -1 when an argument list is already present.
			while ((endPos = _g1238._g1274(line, "." + itemStr, endPos + 1)) > 0)
			{
				int af = endPos + 1 + itemStr.Length;

				int newPos = -1;
				if (_g1228._g1232(line.Substring(af).TrimStart(new char[0]), "(Of "))
				{
					int parenPos = _g1228._g1236(line, '(', af);
					int rEnd = _g123._g128(line, parenPos, _g122.Round);
					if (rEnd > -1)
					{
						if (rEnd + 1 == line.Length || _g1238._g1288(line, rEnd + 1) != '(')
						{
							newPos = rEnd + 1;
						}
					}
				}
				else if (_g1238._g1288(line, af) != '(')
				{
					newPos = af;
				}

				if (newPos > -1)
				{
					if (_g1238.Copyright_LorriVik_g1290(line, endPos - 1) == ')')
					{
						int rEnd = _g1228._g1237(line, ')', endPos - 1);
						int rStart = _g123._g129(line, rEnd, _g122.Round);

						string s = line;
						if (rStart == -1)
						{
							// When the '(' matching this ')' is not on this line, earlier lines
							// are prepended one at a time, skipping blank lines, "//" lines, '#'
							// lines and the literal "ignore", until it is found. If none matches,
							// the method returns. The joined text is used only for matching, and
							// edits are made to line alone.
							for (int i = lineIndex - 1; i >= 0; i--)
							{
								string preConvertLine = previousLines[i].TrimEnd(new char[0]);

								if (preConvertLine.Length > 0 && !_g1228._g1232(preConvertLine.TrimStart(new char[0]), "//") && !_g1228.Copyright_LorriVik_g1230(preConvertLine.TrimStart(new char[0]), '#') && preConvertLine != "ignore")
								{
									string dummy;
									_g844._g866(ref preConvertLine, out dummy);
									s = preConvertLine + s;
									rEnd = rEnd + preConvertLine.Length;
									rStart = _g123._g129(s, rEnd, _g122.Round);
									if (rStart > -1)
									{
										break;
									}
								}
							}

							if (rStart == -1)
							{
								return;
							}
						}

						// When the group before the member is not a "(Of" list but itself follows
						// ')', the code steps back one more group. This handles "Name(Of T)(args)"
						// and skips the member when that earlier group is not "(Of".
						if (!_g1228._g1232(s.Substring(rStart).TrimStart(new char[0]), "(Of "))
						{
							if (_g1238.Copyright_LorriVik_g1290(s, rStart - 1) == ')')
							{
								rEnd = _g1228._g1237(s, ')', rStart - 1);
								rStart = _g123._g129(s, rEnd, _g122.Round);

								if (!_g1228._g1232(s.Substring(rStart).TrimStart(new char[0]), "(Of "))
								{
									continue;
								}
							}
						}

						string symbol = _g446._g451(s.Substring(0, rStart));
						if (symbol.Length > 0)
						{
							// "()" is added only when the name before the parentheses is in
							// enumerableMethods and is reached through '.'. For example,
							// "list.Where(p).<member>" becomes "list.Where(p).<member>()".
							if (enumerableMethods.Contains(symbol))
							{
								int idx = _g1228.Copyright_LorriVik_g1235(s, symbol, rStart);
								if (idx > 0)
								{
									if (_g1238.Copyright_LorriVik_g1290(s, idx - 1) == '.')
									{
										if (newPos == line.Length)
										{
											line = line + "()";
										}
										else
										{
											line = line.Insert(newPos, "()");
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
