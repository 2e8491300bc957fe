/*
 * Holds the code-formatting options and applies them to converted code, one line at a time. Each
 * option is stored through TorbeLio.GetOptionValue and SetOptionValue as a lowercase "true" or
 * "false" string and is parsed again on every read. PlaceBraces and IndentBraceLine work on a list
 * of lines at a given index. They merge following lines into the current one and overwrite each
 * absorbed line with the text "ignore". ApplySpacing rewrites a single line in a fixed order:
 * keyword spacing, unary operators, bracket padding, then binary operators, using PadEnclosure and
 * SpaceOperator.
 */
using System;
using System.Collections.Generic;

internal static class FormatOptions
{
	/// <summary>
	/// Each option follows the same pattern: Convert.ToBoolean parses the stored string, falling
	/// back to the default given here ("true" for this one). The setter writes the lowercase form
	/// of the bool.
	/// </summary>
	const string WhileOnClosingBraceLineKey = "Place while on same line as closing brace";
	internal static bool WhileOnClosingBraceLine 
	{
		get
		{
			return Convert.ToBoolean(TorbeLio.GetOptionValue(WhileOnClosingBraceLineKey, "true"));
		}
		set
		{
			TorbeLio.SetOptionValue(WhileOnClosingBraceLineKey, value.ToString().ToLower());
		}
	}

	const string IndentBracesKey = "Indent Braces";
	internal static bool IndentBraces 
	{
		get 
		{ 
			return Convert.ToBoolean(TorbeLio.GetOptionValue(IndentBracesKey, "false")); 
		}
		set 
		{ 
			TorbeLio.SetOptionValue(IndentBracesKey, value.ToString().ToLower()); 
		}
	}

	const string OpeningBraceOnStatementLineKey = "Opening Braces on Statement Line";
	internal static bool OpeningBraceOnStatementLine 
	{
		get 
		{ 
			return Convert.ToBoolean(TorbeLio.GetOptionValue(OpeningBraceOnStatementLineKey, "false")); 
		}
		set 
		{ 
			TorbeLio.SetOptionValue(OpeningBraceOnStatementLineKey, value.ToString().ToLower()); 
		}
	}

	const string IncludeBracesOnSingleStatementBlocksKey = "Include Braces on Single Statement Blocks";
	internal static bool IncludeBracesOnSingleStatementBlocks 
	{
		get 
		{ 
			return Convert.ToBoolean(TorbeLio.GetOptionValue(IncludeBracesOnSingleStatementBlocksKey, "true")); 
		}
		set 
		{ 
			TorbeLio.SetOptionValue(IncludeBracesOnSingleStatementBlocksKey, value.ToString().ToLower()); 
		}
	}

	const string CommentsAsStatementsKey = "Regard comments as statements for braces on single statement block option";
	internal static bool CommentsAsStatements 
	{
		get 
		{ 
			return Convert.ToBoolean(TorbeLio.GetOptionValue(CommentsAsStatementsKey, "false")); 
		}
		set 
		{ 
			TorbeLio.SetOptionValue(CommentsAsStatementsKey, value.ToString().ToLower()); 
		}
	}

	const string ElseCatchOnClosingBraceLineKey = "Place else and catch on same line as closing brace";
	internal static bool ElseCatchOnClosingBraceLine 
	{
		get 
		{ 
			return Convert.ToBoolean(TorbeLio.GetOptionValue(ElseCatchOnClosingBraceLineKey, "false")); 
		}
		set 
		{ 
			TorbeLio.SetOptionValue(ElseCatchOnClosingBraceLineKey, value.ToString().ToLower()); 
		}
	}

	/// <summary>
	/// Builds the preview text for the brace options from the arguments, not the stored values. For
	/// example, with indentBraces true and the other two false, it returns "if (test)", "\t{",
	/// "\t..." and "\t}" on separate lines. The else suffix includes " {" only when the opening
	/// brace is also on the statement line.
	/// </summary>
	internal static string BraceSample(bool indentBraces, bool openingBraceOnStatementLine, bool elseOnClosingBraceLine) 
	{
		if (indentBraces)
		{
			if (openingBraceOnStatementLine)
				return "if (test) {" + StringFunctions.NewLine + "\t..." + StringFunctions.NewLine + "\t}" + (elseOnClosingBraceLine ? " else {" : "");
			else
				return "if (test)" + StringFunctions.NewLine + "\t{" + StringFunctions.NewLine + "\t..." + StringFunctions.NewLine + "\t}" + (elseOnClosingBraceLine ? " else" : "");
		}
		else
		{
			if (openingBraceOnStatementLine)
				return "if (test) {" + StringFunctions.NewLine + "\t..." + StringFunctions.NewLine + "}" + (elseOnClosingBraceLine ? " else {" : "");
			else
				return "if (test)" + StringFunctions.NewLine + "{" + StringFunctions.NewLine + "\t..." + StringFunctions.NewLine + "}" + (elseOnClosingBraceLine ? " else" : "");
		}

	}

	/// <summary>
	/// The first line (index 0) is skipped unless force is set. When IndentBraces is on,
	/// SharedHelpers.Indent is prefixed to a line that is just "{" or whose first non-whitespace
	/// character is '}'. The lines list is not used.
	/// </summary>
	internal static void IndentBraceLine(ref string line, System.Collections.Generic.List<string> lines, int index, bool force) 
	{
		if (index == 0 && !force)
			return;

		if (IndentBraces)
		{
            //put the '{' on its own line
            if (line.Trim() == "{" ||
				Extensions.StartsWith(line.TrimStart(new char[0]), '}')
				)
				line = SharedHelpers.Indent + line;
		}
	}

	/// <summary>
	/// Merges the current line with the lines after it according to the brace options. Absorbed
	/// lines become "ignore". When an else, catch or finally is merged, reprocess is set so the
	/// caller knows index has been moved.
	/// </summary>
	internal static void PlaceBraces(ref string line, System.Collections.Generic.List<string> lines, ref int index, out bool reprocess) 
	{
		reprocess = false;

		if (WhileOnClosingBraceLine)
		{
			// Only when the source language is not C#: a lone "}" followed by a "while ...;" line
			// is joined. For example, "}" and "   while (x);" become "} while (x);", with a
			// trailing '\r' stripped from the while line.
			if (App.SourceLanguage != CodeLanguage.CSharpCode && 
				index + 1 < lines.Count && 
				line.Trim() == "}" && 
				StringFunctions.StartsWithWord(lines[index + 1].TrimStart(new char[0]), Keywords.While, false, true) &&
				Extensions.EndsWith(lines[index + 1].TrimEnd(new char[0]), ';'))
			{
				line += " " + lines[index + 1].TrimStart(new char[0]).TrimEnd(new char[] { '\r' });
				lines[index + 1] = "ignore";
			}
		}
		else
		{
			// With the option off, the reverse happens: "} while" is split so the while starts a
			// new line with the current line's leading whitespace.
			StringFunctions.ReplaceWord(ref line, "} " + Keywords.While, "}" + StringFunctions.NewLine + StringFunctions.GetLeadingWhitespace(line) + Keywords.While, false, false, true);
		}

        // Everything after this needs at least one of these two options.
        if (!OpeningBraceOnStatementLine && !ElseCatchOnClosingBraceLine)
			return;

		// Blank lines, preprocessor lines, comment lines and attribute lines are left as they are.
		// The blank test comes first, so indexing [0] never sees an empty string.
		if (line.Trim().Length == 0 || 
			line.TrimStart(new char[0])[0] == '#' ||
			Extensions.StartsWithOrdinal(line.TrimStart(new char[0]), "//") ||
			line.TrimStart(new char[0])[0] == '[')
			return;

		if (OpeningBraceOnStatementLine)
		{
			if (index + 1 < lines.Count)
			{
				// A next line holding only "{" is pulled up onto this statement line.
				if (lines[index + 1].Trim() == "{")
				{
					// force makes the indenting apply even at index 0. It only changes a line that
					// starts with '}'.
					IndentBraceLine(ref line, lines, index, true);

					line += " {";
					lines[index + 1] = "ignore";
				}
			}
		}

		if (ElseCatchOnClosingBraceLine)
		{
			// The trimmed-start line must be exactly "}", so a closing brace with trailing spaces
			// or a comment is not merged.
			if (line.TrimStart(new char[0]) == "}")
			{
				if (index + 1 < lines.Count)
				{
					string s = lines[index + 1].Trim();

					// Accepts "else", "else if ...", "catch", "catch (...", "catch(..." and
					// "finally". Other text is not merged, such as "else" followed by a comment.
					if (s == "else" || Extensions.StartsWithOrdinal(s, "else if") || s == "catch" || Extensions.StartsWithOrdinal(s, "catch (") || Extensions.StartsWithOrdinal(s, "catch(") || s == "finally" 

						)
					{
						string comment;
						// The trailing comment is split off so that a brace pulled from the
						// following line can go before it. The comment is then re-appended at the
						// end.
						GlobalMembers.SplitTrailingComment(ref s, out comment);
						// This writes to lines[index], not to the ref parameter line.
						lines[index] = lines[index].TrimEnd(new char[0]) + " " + s;
						lines[index + 1] = "ignore";

						// If the line after the else/catch is a lone "{", it is absorbed too. For
						// example, "}", "catch (E e)", "{" become "} catch (E e) {".
						if (OpeningBraceOnStatementLine && index + 2 < lines.Count && lines[index + 2].Trim() == "{")
						{
							lines[index] += " {";
							lines[index + 2] = "ignore";
						}

						if (comment.Length > 0)
						{
							lines[index] += " //" + comment;
						}

						// Steps index back one and flags reprocess, so a caller that then advances
						// index returns to the merged line.
						index--;
						reprocess = true;
					}
				}
			}
		}
	}

	const string PadParenthesesKey = "Pad parenthesis contents";
	internal static bool PadParentheses 
	{
		get 
		{ 
			return Convert.ToBoolean(TorbeLio.GetOptionValue(PadParenthesesKey, "false")); 
		}
		set 
		{ 
			TorbeLio.SetOptionValue(PadParenthesesKey, value.ToString().ToLower()); 
		}
	}

	const string PadBraceInitializersKey = "Pad brace initializers";
	internal static bool PadBraceInitializers 
	{
		get 
		{ 
			return Convert.ToBoolean(TorbeLio.GetOptionValue(PadBraceInitializersKey, "false")); 
		}
		set 
		{ 
			TorbeLio.SetOptionValue(PadBraceInitializersKey, value.ToString().ToLower()); 
		}
	}

	const string PadBracketsKey = "Pad bracket contents";
	internal static bool PadBrackets 
	{
		get 
		{ 
			return Convert.ToBoolean(TorbeLio.GetOptionValue(PadBracketsKey, "false")); 
		}
		set 
		{ 
			TorbeLio.SetOptionValue(PadBracketsKey, value.ToString().ToLower()); 
		}
	}

	const string UnarySpacesKey = "Use spaces around unary operators";
	internal static bool SpacesAroundUnaryOperators 
	{
		get 
		{ 
			return Convert.ToBoolean(TorbeLio.GetOptionValue(UnarySpacesKey, "false")); 
		}
		set 
		{ 
			TorbeLio.SetOptionValue(UnarySpacesKey, value.ToString().ToLower()); 
		}
	}

	const string BinarySpacesKey = "Use spaces around binary operators";
	internal static bool SpacesAroundBinaryOperators 
	{
		get 
		{ 
			return Convert.ToBoolean(TorbeLio.GetOptionValue(BinarySpacesKey, "true")); 
		}
		set 
		{ 
			TorbeLio.SetOptionValue(BinarySpacesKey, value.ToString().ToLower()); 
		}
	}

	const string ControlFlowSpacesKey = "Use spaces after control flow keywords";
	internal static bool SpaceAfterControlFlowKeywords 
	{
		get 
		{ 
			return Convert.ToBoolean(TorbeLio.GetOptionValue(ControlFlowSpacesKey, "true")); 
		}
		set 
		{ 
			TorbeLio.SetOptionValue(ControlFlowSpacesKey, value.ToString().ToLower()); 
		}
	}

	/// <summary>
	/// Builds the spacing preview from the arguments. For example, binarySpaces true and the rest
	/// false give "i = ~i + local[0];". unarySpaces true with binarySpaces false gives "i= ~
	/// i+local[0];", because the space before '~' is only added when binary spacing does not
	/// already add one.
	/// </summary>
	internal static string SpacingSample(bool padParentheses, bool padBraceInitializers, bool padBrackets, bool unarySpaces, bool binarySpaces, bool controlFlowSpaces) 
	{
		return "void SomeMethod(" + (padParentheses ? " " : "") + "int param" + (padParentheses ? " " : "") + ")" + StringFunctions.NewLine +
			"{" + StringFunctions.NewLine +
			"\tint[] local" + (binarySpaces ? " " : "") + "=" + (binarySpaces ? " " : "") + "{" + (padBraceInitializers ? " " : "") + "1, 2, 3" + (padBraceInitializers ? " " : "") + "};" + StringFunctions.NewLine +
			"\tif" + (controlFlowSpaces ? " " : "") + "(" + (padParentheses ? " " : "") + "test" + (padParentheses ? " " : "") + ")" + StringFunctions.NewLine +
			"\t\ti" + (binarySpaces ? " " : "") + "=" + (binarySpaces ? " " : "") + (unarySpaces && !binarySpaces ? " " : "") + "~" + (unarySpaces ? " " : "") + "i" + (binarySpaces ? " " : "") + "+" + (binarySpaces ? " " : "") + "local[" + (padBrackets ? " " : "") + "0" + (padBrackets ? " " : "") + "];" + StringFunctions.NewLine +
			"}";
	}

	/// <summary>
	/// Rewrites one line in place. Blank, preprocessor, comment and attribute lines are skipped, as
	/// in PlaceBraces.
	/// </summary>
	internal static void ApplySpacing(ref string line) 
	{
		if (line.Trim().Length == 0 || 
			line.TrimStart(new char[0])[0] == '#' ||
			Extensions.StartsWithOrdinal(line.TrimStart(new char[0]), "//") ||
			line.TrimStart(new char[0])[0] == '[')
			return;

        // The keyword replacements all involve '(', so lines without one skip them.
        if (line.IndexOf('(') > -1)
		{
			//replace 'if(' with 'if (', 'for(' with 'for (' etc., or the reverse
			if (SpaceAfterControlFlowKeywords)
			{
				StringFunctions.ReplaceUnqualifiedWord(ref line, "if(", "if (", true, false, true);
				StringFunctions.ReplaceUnqualifiedWord(ref line, "for(", "for (", true, false, true);
				StringFunctions.ReplaceUnqualifiedWord(ref line, "while(", "while (", true, false, true);
				StringFunctions.ReplaceUnqualifiedWord(ref line, "catch(", "catch (", true, false, true);
				StringFunctions.ReplaceUnqualifiedWord(ref line, "switch(", "switch (", true, false, true);

				// Keywords specific to the target language are handled only for that language: C#
				// gets foreach/using/lock, Java gets try/synchronized, C++ gets "for each".
				if (App.TargetLanguage == CodeLanguage.CSharpCode)
				{
					StringFunctions.ReplaceUnqualifiedWord(ref line, "foreach(", "foreach (", true, false, true);
					StringFunctions.ReplaceUnqualifiedWord(ref line, "using(", "using (", true, false, true);
					StringFunctions.ReplaceUnqualifiedWord(ref line, "lock(", "lock (", true, false, true);
				}
				else if (App.TargetLanguage == CodeLanguage.JavaCode)
				{
					StringFunctions.ReplaceUnqualifiedWord(ref line, "try(", "try (", true, false, true);
					StringFunctions.ReplaceUnqualifiedWord(ref line, "synchronized(", "synchronized (", true, false, true);
				}
				else if (App.TargetLanguage == CodeLanguage.CPlusCode)
				{
					StringFunctions.ReplaceUnqualifiedWord(ref line, "for each(", "for each (", true, false, true);
				}

			}
			else
			{
				StringFunctions.ReplaceUnqualifiedWord(ref line, "if (", "if(", true, false, true);
				StringFunctions.ReplaceUnqualifiedWord(ref line, "for (", "for(", true, false, true);
				StringFunctions.ReplaceUnqualifiedWord(ref line, "while (", "while(", true, false, true);
				StringFunctions.ReplaceUnqualifiedWord(ref line, "catch (", "catch(", true, false, true);
				StringFunctions.ReplaceUnqualifiedWord(ref line, "switch (", "switch(", true, false, true);

				if (App.TargetLanguage == CodeLanguage.CSharpCode)
				{
					StringFunctions.ReplaceUnqualifiedWord(ref line, "foreach (", "foreach(", true, false, true);
					StringFunctions.ReplaceUnqualifiedWord(ref line, "using (", "using(", true, false, true);
					StringFunctions.ReplaceUnqualifiedWord(ref line, "lock (", "lock(", true, false, true);
				}
				else if (App.TargetLanguage == CodeLanguage.JavaCode)
				{
					StringFunctions.ReplaceUnqualifiedWord(ref line, "try (", "try(", true, false, true);
					StringFunctions.ReplaceUnqualifiedWord(ref line, "synchronized (", "synchronized(", true, false, true);
				}
				else if (App.TargetLanguage == CodeLanguage.CPlusCode)
				{
					StringFunctions.ReplaceUnqualifiedWord(ref line, "for each (", "for each(", true, false, true);
				}
			}
		}

		bool _f;

		_f = SpacesAroundUnaryOperators;
		SpaceOperator(ref line, "!", false, _f);
		SpaceOperator(ref line, "~", false, _f);
		SpaceOperator(ref line, "++", false, _f);
		SpaceOperator(ref line, "--", false, _f);

		// Padding runs after the unary pass and before the binary pass.
		PadEnclosure(ref line, '(', BracketType.Round, PadParentheses);
		PadEnclosure(ref line, '[', BracketType.Square, PadBrackets);
		PadEnclosure(ref line, '{', BracketType.Curly, PadBraceInitializers);

		_f = SpacesAroundBinaryOperators;
		SpaceOperator(ref line, "*", true, _f);
		SpaceOperator(ref line, "&", true, _f);
		SpaceOperator(ref line, "^", true, _f);
		SpaceOperator(ref line, "%", true, _f);
		SpaceOperator(ref line, "+", true, _f);
		SpaceOperator(ref line, "+=", true, _f);
		SpaceOperator(ref line, "-", true, _f);
		SpaceOperator(ref line, "-=", true, _f);
		SpaceOperator(ref line, "*=", true, _f);
		SpaceOperator(ref line, "/", true, _f);
		SpaceOperator(ref line, "/=", true, _f);
		SpaceOperator(ref line, "&&", true, _f);
		SpaceOperator(ref line, "&=", true, _f);
		SpaceOperator(ref line, "|", true, _f);
		SpaceOperator(ref line, "||", true, _f);
		SpaceOperator(ref line, "|=", true, _f);
		SpaceOperator(ref line, ">", true, _f);
		SpaceOperator(ref line, ">=", true, _f);
		SpaceOperator(ref line, ">>", true, _f);
		SpaceOperator(ref line, ">>=", true, _f);
		SpaceOperator(ref line, "<", true, _f);
		SpaceOperator(ref line, "<=", true, _f);
		SpaceOperator(ref line, "<<", true, _f);
		SpaceOperator(ref line, "<<=", true, _f);
		SpaceOperator(ref line, "!=", true, _f);
		SpaceOperator(ref line, "%=", true, _f);
		SpaceOperator(ref line, "^=", true, _f);
		SpaceOperator(ref line, "=>", true, _f);

		// '=' runs after the compound assignments, and "==" runs last. The '=' pass skips an '='
		// that follows an operator character or is followed by '=', so "==" is left for its own
		// pass.
		SpaceOperator(ref line, "=", true, _f);
		SpaceOperator(ref line, "==", true, _f);
	}

	/// <summary>
	/// Adds or removes one space inside each non-empty bracket pair that opens with the given
	/// character. Lines under three non-blank characters are skipped. If an opener has no match,
	/// the rest of the line is left unchanged.
	/// </summary>
	static void PadEnclosure(ref string line, char opening, BracketType kind, bool pad) 
	{
		if (line.Trim().Length < 3)
			return;

		int p = -1;

		// The search restarts at p + 1, so a space just inserted after the opener is passed over,
		// and the next opener is still found.
		while ((p = StringFunctions.IndexOfInCode(line, opening, p + 1, false)) > -1)
		{
			//open parenthesis is not the last character of the string
			if (p < line.Length - 1)
			{
				int p2 = BracketHelper.FindMatchingClose(line, p, kind);
				if (p2 == -1)
					return;

				// If the first non-space character after the opener is the closer, the pair is
				// empty and is skipped. For example, "()" and "( )" are not padded.
				if (StringFunctions.IndexOfNextNonWhitespace(line, p + 1) == p2)
					continue;

				// The closer side is changed first, because inserting or removing at p + 1 first
				// would shift p2. For example, "(a)" becomes "(a )" and then "( a )"; unpadding
				// reverses this.
				if (pad)
				{
					// No space is added next to a comma, so "[,]" stays as it is rather than
					// becoming "[ , ]".
					if (line[p2 - 1] != ' ' && line[p2 - 1] != ',')
						line = line.Insert(p2, " ");
					if (line[p + 1] != ' ' && line[p + 1] != ',')
						line = line.Insert(p + 1, " ");
				}
				else
				{
					if (line[p2 - 1] == ' ')
						line = line.Remove(p2 - 1, 1);
					if (line[p + 1] == ' ')
						line = line.Remove(p + 1, 1);
				}
			}
		}
	}

	/// <summary>
	/// Adds or removes spaces around each occurrence of op found by IndexOfInCode. binary enables
	/// the checks that tell binary use from unary use.
	/// </summary>
	static void SpaceOperator(ref string line, string op, bool binary, bool addSpaces) 
	{
		int p = -1;
		// Requiring a match beyond index 0 keeps line[p - 1] in range, but a match at index 0 ends
		// the scan.
		while (p < line.Length - 1 && (p = StringFunctions.IndexOfInCode(line, op, p + 1, false, true, false)) > 0)
		{
			int lp1 = op.Length;

			// An operator at the very end of the line stops the scan; there is nothing after it to
			// space.
			if (p + lp1 == line.Length)
				return;

			// An operator inside a character literal such as '+' is skipped.
			if (line[p - 1] == '\'' && 
				line[p + lp1] == '\'')
				continue;

			// An operator character just before the match means it is part of a longer operator.
			// For example, the second '+' of "++" is skipped when op is "+". Similarly, '>' after
			// '>', '=' or '-' is part of ">>", "=>" or "->".
			if (GlobalMembers.IsOperatorChar(line[p - 1]))
			{
				if (op == "=")
					continue;

				switch(op)
				{
					case "+":
						if (line[p - 1] == '+')
							continue;
						break;
					case "-":
						if (line[p - 1] == '-')
							continue;
						break;
					case "&":
						if (line[p - 1] == '&')
							continue;
						break;
					case "|":
						if (line[p - 1] == '|')
							continue;
						break;
					case "<":
						if (line[p - 1] == '<')
							continue;
						break;
					case ">":
						if (line[p - 1] == '>' ||
							line[p - 1] == '=' ||
							line[p - 1] == '-')
							continue;
						break;
				}
			}

			// Followed by '=' means a compound operator such as "+=" or "<=", which has its own
			// pass. "=>" and "->" are skipped here too.
			if (GlobalMembers.IsOperatorChar(line[p + lp1]))
			{
				if (line[p + lp1] == '=' || 
					(op == "=" && line[p + lp1] == '>') ||
					(op == "-" && line[p + lp1] == '>')
					)
					continue;

				switch(op)
				{
					case "+":
						if (line[p + lp1] == '+')
							continue;
						break;
					case "-":
						if (line[p + lp1] == '-')
							continue;
						break;
					case "&":
						if (line[p + lp1] == '&')
							continue;
						break;
					case "|":
						if (line[p + lp1] == '|')
							continue;
						break;
					case "<":
						if (line[p + lp1] == '<')
							continue;
						break;
					case ">":
						if (line[p + lp1] == '>')
							continue;
						break;
				}
			}

			char c;

			// Before a closer or comma, or after an opener, comma, '.', '?', ':' or another
			// operator, the operator is treated as unary and skipped. Examples are "(-1)", "x, -1"
			// and "a ? -b : c".
			if (binary)
			{
				c = StringFunctions.NextNonWhitespaceChar(line, p + lp1);

				switch (c)
				{
					case ')':
					case ']':
					case '}':
					case ',':
						continue;
				}

				c = StringFunctions.PreviousNonWhitespaceChar(line, p - 1);

				switch (c)
				{
					case '(':
					case '[':
					case '{':
					case ',':
					case '.':
					case '?':
					case ':':
						continue;
				}

				// An exponent sign such as the '-' in "1e-5" is skipped: the previous non-space
				// character is 'e' and a digit follows the operator.
				if (GlobalMembers.IsOperatorChar(c) || 
					((op == "-" || op == "+") && ((c == 'e' || c == 'E') && Char.IsDigit(line[p + 1])))
					)
					continue;

				string s = line.Substring(0, p).Trim();
				// A minus after an integer cast such as "(int)-1", at the start of the line, or
				// after "return" is unary and left alone.
				if (op == "-" && c == ')' && (Extensions.EndsWithOrdinal(s, "(byte)") || Extensions.EndsWithOrdinal(s, "(sbyte)") || Extensions.EndsWithOrdinal(s, "(int)") || Extensions.EndsWithOrdinal(s, "(uint)") || Extensions.EndsWithOrdinal(s, "(short)") || Extensions.EndsWithOrdinal(s, "(ushort)") || Extensions.EndsWithOrdinal(s, "(long)") || Extensions.EndsWithOrdinal(s, "(ulong)")) ||
					s.Length == 0 || IdentifierHelper.GetTrailingQualifiedIdentifier(s) == "return"
					)
					continue;
			}

			//less than and right shift operators and the preceding operand are in an open type argument list
			if (op == "<" || op == "<<")
			{
				if (BracketHelper.FindGenericClose(line, p) > -1)
					continue;
			}
			else if ((op == ">" || op == ">>") && BracketHelper.FindMatchingOpen(line, p, BracketType.Angle) > -1)
			{
				continue;
			}

			// The space after is inserted first so p still points at the operator. p++ then moves
			// p with the operator when the space before is inserted. For example, in "a+b" with
			// p=1, this gives "a+ b" and then "a + b" with p=2.
			if (addSpaces)
			{
				if (line[p + lp1] != ' ')
					line = line.Insert(p + lp1, " ");
				if (line[p - 1] != ' ')
					line = line.Insert(p++, " ");
			}
			else
			{
				// The space after "++" or "--" is kept when the next non-space character is an
				// operator character.
				if (line[p + lp1] == ' ')
				{
					if (op == "++" || op == "--")
					{
						c = StringFunctions.NextNonWhitespaceChar(line, p + lp1);
						if (GlobalMembers.IsOperatorChar(c))		//unary postfix
							continue;
					}
					line = line.Remove(p + lp1, 1);
				}

				// The space before is kept after ',', ';' or an operator character. It is also
				// kept when nothing precedes the operator or when it follows "return" or
				// "operator". Otherwise it is removed, and p is shifted back to stay on the
				// operator.
				if (line[p - 1] == ' ')
				{
					if (!(p - 2 > -1 && (line[p - 2] == ',' || line[p - 2] == ';' || GlobalMembers.IsOperatorChar(line[p - 2]))))
					{
						string s = line.Substring(0, p).Trim();
						if (!(s.Length == 0 || IdentifierHelper.GetTrailingQualifiedIdentifier(s) == "return" || Extensions.EndsWithOrdinal(s, "operator")))
						{
							line = line.Remove(p - 1, 1);
							p--;
						}
					}
				}
			}

			// Moves p to the operator's last character, so the next search starts right after it.
			p += lp1 - 1;
		}
	}
}
