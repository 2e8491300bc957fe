using System;
using System.Collections.Generic;

static class LineContinuation
{
	/// <summary>
	/// Decides whether a Visual Basic line carries on to the next line from its last character, a
	/// trailing operator word, or the start of the next non-blank line. May set queryContinues or
	/// isAttribute as a side effect.
	/// </summary>
	internal static bool ContinuesOnNextLine(string line, List<string> lines, int lineIndex, ref bool queryContinues, ref bool isAttribute, bool inXmlLiteral)
	{
		// An empty line never continues.
		if (line.Length == 0)
		{
			return false;
		}

		switch (line[line.Length - 1])
		{
			case '_':
			{
				// this is a continuation character
				int underscoreIndex = OrdinalString.LastIndexOf(line, '_');
				if (underscoreIndex > 0 && line[underscoreIndex - 1] == ' ')
				{
					return false;
				}
				break;
			}
			case ',':
			// A trailing dot continues, as in a member-access chain split across lines. A trailing
			// comma does not.
			case '.':
			{
				if (StringHelper.EndsWithText(line.Trim(), "."))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			case '(':
			case '*':
			case '+':
			case '-':
			case '/':
			case '<':
			case '=':
			case '\\':
			case '^':
			case '{':
			{
				return true;
			}
			case '%':
			case '&':
			{
				// These characters only count as operators when preceded by whitespace. For
				// example, "a &" continues but a type suffix like "x%" does not.
				if (line.Length > 1 && char.IsWhiteSpace(line[line.Length - 2]))
				{
					return true;
				}
				break;
			}
			case '>':
			{
				// A line starting with "<" and ending with ">" is an attribute, except assembly or
				// module attributes, which stand alone.
				if (OrdinalString.StartsWithChar(line.TrimStart(new char[0]), '<'))
				{
					// this is an attribute or XML literal declaration
					if (StringHelper.IndexOfIgnoreCase(line, "Assembly:", 0) == -1 && StringHelper.IndexOfIgnoreCase(line, "Module:", 0) == -1)
					{
						isAttribute = true;
						return true;
					}
				}
				else
				{
					// need to see if the > could be a comparison operator and not a closing type argument
					// if the previous char Is a "/", "<", or "%" then it's from an XML create
					// examples:
					// Dim create_XML = < person >
					// < % = create_people_element % >
					// <Entity Property=%>
					if (line.Length - 2 > -1)
					{
						char previousChar = StringHelper.CharBefore(line, line.Length - 2);
						// account for the instruction -> %>
						// account for the ending tag -> </person>
						if (previousChar != '/' && previousChar != '%')
						{
							// A ">" with no opening "<" on the line is treated as a comparison
							// operator, so the expression continues.
							int openIndex = Brackets.FindMatchingOpen(line, line.Length - 1, BracketKind.Angle);
							// no starting <
							if (openIndex == -1)
							{
								return true;
							}
							// terse check to see if > is followed by a % or / as in the examples above
							// could have a situation of only two chars
							if (openIndex == line.Length - 2)
							{
								return true;
							}
							// during an XML create or Transform the > could be followed by a % or / due to a previous conversion to XElement
							char charAfterOpen = StringHelper.CharAfter(line, openIndex + 1);
							switch (charAfterOpen)
							{
								case '%':
								case '/':
								{
									break;
								}
								default:
								{
									// don't want to catch >= operator
									char charBeforeOpen = StringHelper.CharBefore(line, openIndex - 1);
									switch (charBeforeOpen)
									{
										case '.':
										case '=':
										{
											// if so, the '<' is a comparison operator
											break;
										}
										default:
										{
											return true;
										}
									}
									break;
								}
							}
						}
					}
				}
				break;
			}
		}

		// Each trailing operator word continues the line. A preceding dot means it is a member
		// name, such as ".And", and not an operator.
		if (StringHelper.EndsWithWord(line, Keywords.OperatorAnd) && !StringHelper.EndsWithWord(line, "." + Keywords.OperatorAnd))
		{
			return true;
		}
		if (StringHelper.EndsWithWord(line, Keywords.OperatorOr) && !StringHelper.EndsWithWord(line, "." + Keywords.OperatorOr))
		{
			return true;
		}
		if (StringHelper.EndsWithWord(line, Keywords.OperatorAndAlso) && !StringHelper.EndsWithWord(line, "." + Keywords.OperatorAndAlso))
		{
			return true;
		}
		if (StringHelper.EndsWithWord(line, Keywords.OperatorOrElse) && !StringHelper.EndsWithWord(line, "." + Keywords.OperatorOrElse))
		{
			return true;
		}
		if (StringHelper.EndsWithWord(line, "XOr") && !StringHelper.EndsWithWord(line, ".Xor"))
		{
			return true;
		}
		if (StringHelper.EndsWithWord(line, Keywords.OperatorIsNot) && !StringHelper.EndsWithWord(line, "." + Keywords.OperatorIsNot))
		{
			return true;
		}
		if (StringHelper.EndsWithWord(line, Keywords.OperatorIs) && !StringHelper.EndsWithWord(line, "." + Keywords.OperatorIs))
		{
			return true;
		}
		if (StringHelper.EndsWithWord(line, "In") && !StringHelper.EndsWithWord(line, ".In"))
		{
			return true;
		}
		if (StringHelper.EndsWithWord(line, "Mod") && !StringHelper.EndsWithWord(line, ".Mod"))
		{
			// can't just look for % because it could be the << %> for XML literals
			return true;
		}
		if (StringHelper.EndsWithWord(line, "Like") && !StringHelper.EndsWithWord(line, ".Like"))
		{
			return true;
		}


		if (lineIndex + 1 < lines.Count)
		{
			int nextIndex = CodeLines.NextNonBlankLine(lines, lineIndex + 1);
			if (nextIndex > -1)
			{
				bool continues = false;

				// "For Each x" followed by a line starting with "In" is one statement.
				if (OrdinalString.StartsWith(line.TrimStart(new char[0]), "For Each") && (lines[nextIndex].Trim() == "In" || OrdinalString.StartsWith(lines[nextIndex].TrimStart(new char[0]), "In ")))
				{
					continues = true;
				}
				else
				{
					char firstChar = lines[nextIndex].TrimStart(new char[0])[0];
					// A closing parenthesis, or outside XML literals a ">", "{" or "}", at the
					// start of the next line joins it to this one.
					if (firstChar == ')' || ((firstChar == '>' || firstChar == '{' || firstChar == '}') && inXmlLiteral == false))
					{
						continues = true;
					}
					else if (StringHelper.IndexOfWord(line, Keywords.From, 0) > -1 && !StringHelper.StartsWithWord(line.TrimStart(new char[0]), Keywords.From) || StringHelper.IndexOfWord(line, Keywords.Aggregate, 0) > -1 && !StringHelper.StartsWithWord(line.TrimStart(new char[0]), Keywords.Aggregate))
					{
						// start of LINQ Ad-hoc statement
						string lastWord = Words.LastWord(line);
						bool isKeyword = lastWord.Length > 0 && VbKeywords.IsKeyword(lastWord); // keyword?
						string nextFirstWord = Words.FirstWord(lines[nextIndex]);
						// Keywords such as Distinct or Ascending can end a query clause, so they
						// do not force continuation. Group continues only when the next line
						// starts with a keyword.
						if (isKeyword && lastWord != "Distinct" && lastWord != "Ascending" && lastWord != "Descending" && lastWord != "Count" && lastWord != "Order" && (lastWord != "Group" || (nextFirstWord.Length > 0 && VbKeywords.IsKeyword(nextFirstWord))))
						{
							// these keywords are single-term and can only be associated with a new adhoc
							continues = true;
							queryContinues = true;
						}
						else if (nextFirstWord.Length > 0 && VbKeywords.IsKeyword(nextFirstWord) && !(nextFirstWord == "Select" && OrdinalString.StartsWith(lines[nextIndex].TrimStart(new char[0]), "Select Case")) && !(nextFirstWord == "While" && lastWord != "Take" && lastWord != "Skip"))
						{
							// a Select Case in the initialization of the variable such as:  var o = Cond = Select Case A and continuing on the next line Case 1 "" is not a continuation
							continues = true;
							queryContinues = true;
						}
					}
				}

				if (continues)
				{
					// Blank lines skipped between the two parts are overwritten with "ignore" so
					// later passes do not treat them as statements.
					if (nextIndex > lineIndex + 1)
					{
						for (int i = lineIndex + 1; i < nextIndex; i++)
						{
							// mark these for ignoring since the plus minus has been added by our conversion and we need to ignore the operator starting that new statement
							lines[i] = "ignore";
						}
					}
					return true;
				}
			}
		}
		return false;
	}
}
