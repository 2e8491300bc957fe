/// <summary>
/// Colors source text inside a RichTextBox by selecting character ranges and setting
/// SelectionColor. SetText puts the text into the box and walks it one line at a time. Whole-line
/// and block comments get the comment color. Other lines go through SetTypes for keywords and
/// preprocessor terms, then a trailing-comment check, then SetKeywords for string literals and
/// SetMods for type names, so on overlapping ranges the later call's color wins. Every box position
/// is lineStart + 1 + a column in the line, where lineStart is the index of the newline before the
/// line, or -1 for the first line, and SetKeywords can move it forward by ref.
/// </summary>
internal static class SyntaxHighlighter
{
	/// <summary>
	/// Win32 call that stops a window from repainting until it is called again with 0, which the
	/// finally block in SetText does.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("user32.dll")]
	private static extern int LockWindowUpdate(int hWnd);
	internal static void SetText(System.Windows.Forms.RichTextBox box, string output, System.Collections.Generic.HashSet<string> types, System.Collections.Generic.List<string> preMods, string term, bool checkStrings, CodeLanguage lastType)
	{
		// DllNotFoundException and EntryPointNotFoundException derive from TypeLoadException, so
		// where user32 cannot be bound the text is still colored, only without the repaint lock.
		try { LockWindowUpdate(box.Handle.ToInt32()); } catch (System.TypeLoadException) { }
		box.Clear();
		// Reading Text back after setting it makes output hold the text exactly as the box stores
		// it, line breaks included, so indexes into output match box positions; the added newline
		// makes the last line end in '\n' as well.
		box.Text = output + StringFunctions.NewLine;
		output = box.Text;

		try
		{
			// isVB turns off the block-comment search below; the other three flags only steer how
			// SetKeywords finds the end of a string literal.
			bool isVB = App.SourceLanguage == CodeLanguage.VBCode;
			bool isCSharpOrVB = App.TargetLanguage == CodeLanguage.CSharpCode || App.TargetLanguage == CodeLanguage.VBCode;
			bool isVBOrJava = App.TargetLanguage == CodeLanguage.JavaCode || App.SourceLanguage == CodeLanguage.JavaCode;
			bool convertingToCPlus = App.TargetLanguage == CodeLanguage.CPlusCode;

			if (checkStrings)
			{
				// escaped double quotes are masked so that they never start or end a string in the coloring
				// they are only changed for coloring purposes
				int quoteFind = -1;
				// Each \" inside a literal becomes ** in this local copy only; the length stays 2,
				// so every later index still matches the box, and the masked quote can no longer
				// end the literal in SetKeywords.
				while ((quoteFind = Extensions.IndexOfOrdinal(output, "\\\"", quoteFind + 1)) > -1)
				{
					if (StringFunctions.IsInsideLiteral(output, quoteFind + 1))
					{
						StringFunctions.ReplaceAt(ref output, quoteFind, 2, "**");
					}
				}
			}

			bool isBlockComment = false;

			int lineStart = -1;
			do
			{
				// Example for output "ab\ncd\n": lineStart -1 gives lineEnd 2 and line "ab";
				// lineStart 2 gives lineEnd 5 and line "cd"; lineStart 5 gives lineEnd -1 and an
				// empty last line, after which the loop stops.
				int lineEnd = output.IndexOf('\n', lineStart + 1);
				string line;
				if (lineEnd == -1)
				{
					line = output.Substring(lineStart + 1);
				}
				else
				{
					line = output.Substring(lineStart + 1, lineEnd - lineStart - 1);
				}

				// Empty lines get no color, but lineStart still moves on below.
				if (line.Length > 0)
				{
					int preprocessorSpaces = -1;

					bool isCommentStart = false;
					if (checkStrings && !isBlockComment && !isVB)
					{
						preprocessorSpaces = StringFunctions.IndexOfUnqualifiedWord(line, "/*", 0, false, true, false);
						isBlockComment = preprocessorSpaces > -1 && !(preprocessorSpaces - 1 > -1 && line[preprocessorSpaces - 1] == '/');

						if (isBlockComment)
						{
							isCommentStart = Extensions.StartsWithOrdinal(line.TrimStart(), "/*");
						}
					}

					// term is the line-comment marker; a line starting with it after indentation
					// is a whole-line comment.
					bool isCommentSingleLine = !isCommentStart && Extensions.StartsWithOrdinal(line.TrimStart(), term);

					if (isBlockComment || isCommentSingleLine)
					{
						int comEndInd;
						if (isBlockComment)
						{
							if (!isCommentStart && preprocessorSpaces > -1)
							{
								SetTypes(types, box, line, term, checkStrings, lineStart, preMods, lastType);
								SetKeywords(box, output, ref line, preprocessorSpaces, checkStrings, isCSharpOrVB, isVBOrJava, convertingToCPlus, ref lineStart, ref lineEnd);
								SetMods(types, box, line, term, checkStrings, lineStart);
							}

							comEndInd = Extensions.IndexOfOrdinal(line, "*/");
							// additional check to see if there is a new block comment after the end of the previous one
							if (comEndInd > -1 && comEndInd + 2 < line.Length && Extensions.StartsWithOrdinal(line.Substring(comEndInd + 2).TrimStart(), "/*"))
							{
								comEndInd = Extensions.IndexOfOrdinal(line, "*/", comEndInd + 2);
							}
						}
						else
						{
							// make compiler happy
							comEndInd = -1;
						}

						if (isCommentSingleLine || isCommentStart)
						{
							if (comEndInd == -1)
							{
								box.Select(lineStart + 1, line.Length);
							}
							else
							{
								box.Select(lineStart + 1, comEndInd + "*/".Length);
							}
						}
						else if (isBlockComment)
						{
							if (comEndInd == -1)
							{
								box.Select(lineStart + 1 + preprocessorSpaces, line.Length - preprocessorSpaces);
							}
							else
							{
								box.Select(lineStart + 1 + preprocessorSpaces, comEndInd + "*/".Length - preprocessorSpaces);
							}
						}

						box.SelectionColor = ItemColor(box, SnippetColorItem.CommentItems);

						if (isBlockComment && comEndInd > -1)
						{
							// The block closed on this line, so the next line is handled as code
							// again.
							isBlockComment = false;
						}
					}
					else
					{
						// Ordinary line: keywords first, then a trailing comment from the term
						// column to the line end, then string literals before that column, then
						// type names.
						SetTypes(types, box, line, term, checkStrings, lineStart, preMods, lastType);

						int termSpacesChars = StringFunctions.IndexOfUnqualifiedWord(line, term, 0, true, true, false);
						if (termSpacesChars > -1)
						{
							box.Select(termSpacesChars + lineStart + 1, line.Length - termSpacesChars);
							box.SelectionColor = ItemColor(box, SnippetColorItem.CommentItems);
						}

						// SetKeywords may replace line and advance lineStart and lineEnd when a
						// literal continues past this line; SetMods then colors types in that last
						// line, and the outer loop resumes after it.
						SetKeywords(box, output, ref line, termSpacesChars, checkStrings, isCSharpOrVB, isVBOrJava, convertingToCPlus, ref lineStart, ref lineEnd);
						SetMods(types, box, line, term, checkStrings, lineStart);
					}
				}

				// The loop ends when no newline follows or once lineStart exceeds 100000, so text
				// past that point keeps its default color.
				lineStart = lineEnd;
			} while (lineStart <= 100000 && lineStart > -1);

			// Collapses the selection to the text start so no colored range is left selected.
			box.Select(0, 0);
		}
		finally
		{
			try { LockWindowUpdate(0); } catch (System.TypeLoadException) { }
		}
	}

	/// <summary>
	/// Colors string literals in one line, scanning quote by quote from the left and stopping at
	/// termSpaceChars when it is not -1. When converting to C++ or when Java is on either side, a
	/// literal ends at the next quote. Otherwise, for C# or VB targets a doubled quote inside the
	/// literal is stepped over, and for other targets the next quote ends it. A literal with no
	/// closing quote is colored to the end of the line and on through following lines, moving line,
	/// lineStart and lineEnd by ref.
	/// </summary>
	private static void SetKeywords(System.Windows.Forms.RichTextBox box, string output, ref string line, int termSpaceChars, bool checkStrings, bool isCSharpOrVB, bool isVBOrJava, bool convertingToCPlus, ref int lineStart, ref int lineEnd)
	{
		int strBeg = -1;
		while (strBeg < line.Length - 1)
		{
			strBeg = Extensions.IndexOfOrdinal(line, "\"", strBeg + 1);
			if (strBeg == -1 || (termSpaceChars != -1 && strBeg >= termSpaceChars))
			{
				break;
			}

			// Example: in '"' the quote sits between two apostrophes and is skipped.
			if (checkStrings && strBeg > 0 && strBeg + 1 < line.Length && line[strBeg - 1] == '\'' && line[strBeg + 1] == '\'')
			{
				// this is a quote character escape that shouldn't begin or end a string in coloring
			}
			else
			{
				int terminatorDoubleQuote = -1;
				if (isVBOrJava || convertingToCPlus)
				{
					terminatorDoubleQuote = Extensions.IndexOfOrdinal(line, "\"", strBeg + 1);
				}
				else
				{
					bool startcomment = false;
					int termDoubleQuoteOther = strBeg;
					// Trace for the C# line x = "a""b"; : the literal opens at 4, the quote at 6
					// is followed by another quote so the search resumes after 7, finds 9 followed
					// by ';', and columns 4 to 9 are colored.
					while (true)
					{
						termDoubleQuoteOther = Extensions.IndexOfOrdinal(line, "\"", termDoubleQuoteOther + 1);
						if (termDoubleQuoteOther == -1)
						{
							startcomment = true;
							box.Select(strBeg + lineStart + 1, line.Length - strBeg);
							box.SelectionColor = ItemColor(box, SnippetColorItem.StringLiteralItems);

							// there is no terminating double quote on this line
							// keep coloring the following lines as a string until the next double quote is found
							while (lineEnd > -1)
							{
								lineStart = lineEnd;
								lineEnd = output.IndexOf('\n', lineStart + 1);
								if (lineEnd == -1)
								{
									line = output.Substring(lineStart + 1);
								}
								else
								{
									line = output.Substring(lineStart + 1, lineEnd - lineStart - 1);
								}
								// Doubled quotes on continued lines become ** with the same
								// length, so only a single quote closes the literal.
								line = line.Replace("\"\"", "**");

								termDoubleQuoteOther = Extensions.IndexOfOrdinal(line, "\"", 0);
								if (termDoubleQuoteOther > -1)
								{
									box.Select(lineStart + 1, termDoubleQuoteOther + 1);
									box.SelectionColor = ItemColor(box, SnippetColorItem.StringLiteralItems);
									// Scanning of this new line resumes after its closing quote.
									strBeg = termDoubleQuoteOther;
									terminatorDoubleQuote = strBeg;
									break;
								}
								else
								{
									// No quote on this line either, so the whole line belongs to
									// the literal.
									box.Select(lineStart + 1, line.Length);
									box.SelectionColor = ItemColor(box, SnippetColorItem.StringLiteralItems);
								}
							}
							break;
						}
						else
						{
							if (!startcomment)
							{
								if (!isCSharpOrVB)
								{
									terminatorDoubleQuote = termDoubleQuoteOther;
									break;
								}
								else
								{
									if (termDoubleQuoteOther + 1 == line.Length)
									{
										terminatorDoubleQuote = termDoubleQuoteOther;
										break;
									}
									else if (line[termDoubleQuoteOther + 1] != '"')
									{
										terminatorDoubleQuote = termDoubleQuoteOther;
										break;
									}

									termDoubleQuoteOther++;
								}
							}
						}
					}

					if (startcomment)
					{
						// Coloring for this literal is done, so the outer loop goes on from strBeg
						// in the current line, which may now be a later line.
						continue;
					}
				}
				if (terminatorDoubleQuote > -1)
				{
					box.Select(strBeg + lineStart + 1, 1 + terminatorDoubleQuote - strBeg);
					box.SelectionColor = ItemColor(box, SnippetColorItem.StringLiteralItems);
					// Scanning resumes after the closing quote, so the next quote opens a new
					// literal.
					strBeg = terminatorDoubleQuote;
				}
			}
		}
	}

	/// <summary>
	/// Gives the keyword color to every entry of types, then to contextual words for the language
	/// in lastType, many of them only when a companion word on the line shows the context, as with
	/// "from" only on lines containing "in ". Lines that begin with '#' also get the preprocessor
	/// color on the first entry of preTerms that starts them.
	/// </summary>
	private static void SetTypes(System.Collections.Generic.HashSet<string> types, System.Windows.Forms.RichTextBox box, string line, string term, bool checkStrings, int lineStart, System.Collections.Generic.List<string> preTerms, CodeLanguage lastType)
	{
		System.Collections.Generic.HashSet<string>.Enumerator en = types.GetEnumerator();
		{
			while (en.MoveNext())
			{
				string type = en.Current;
				CheckAndApplyTypes(box, line, type, term, checkStrings, lineStart);
			}
		}
		if (lastType == CodeLanguage.VBCode)
		{
			CheckAndApplyTypes(box, line, "Async Function", term, checkStrings, lineStart);
			CheckAndApplyTypes(box, line, "Async Sub", term, checkStrings, lineStart);
			CheckAndApplyTypes(box, line, "Iterator Function", term, checkStrings, lineStart);
			CheckAndApplyTypes(box, line, "Iterator Property", term, checkStrings, lineStart);

			if (line.Contains("Key ."))
			{
				CheckAndApplyTypes(box, line, "Key", term, checkStrings, lineStart);
			}

			{
				// Exact match, so an indented or differently spaced line is not colored.
				if (line == "Option Strict Off")
				{
					CheckAndApplyTypes(box, line, line, term, checkStrings, lineStart);
				}
			}
			if (line.Contains("In "))
			{
				CheckAndApplyTypes(box, line, "From", term, checkStrings, lineStart);
			}

			CheckAndApplyTypes(box, line, "Where", term, checkStrings, lineStart);

			if (line.Contains("Order By"))
			{
				CheckAndApplyTypes(box, line, "Order By", term, checkStrings, lineStart);
				CheckAndApplyTypes(box, line, "Ascending", term, checkStrings, lineStart);
				CheckAndApplyTypes(box, line, "Descending", term, checkStrings, lineStart);
			}
			if (line.Contains("Group ") && line.Contains("By "))
			{
				CheckAndApplyTypes(box, line, "Group", term, checkStrings, lineStart);
				CheckAndApplyTypes(box, line, "By", term, checkStrings, lineStart);
				CheckAndApplyTypes(box, line, "Into", term, checkStrings, lineStart);
			}
			if (line.Contains("Join ") && line.Contains("On "))
			{
				CheckAndApplyTypes(box, line, "Join", term, checkStrings, lineStart);
				CheckAndApplyTypes(box, line, "Group", term, checkStrings, lineStart);
				CheckAndApplyTypes(box, line, "By", term, checkStrings, lineStart);
				CheckAndApplyTypes(box, line, "Into", term, checkStrings, lineStart);
				CheckAndApplyTypes(box, line, "Equals", term, checkStrings, lineStart);
			}

			if (line == "Option Infer On")
			{
				CheckAndApplyTypes(box, line, line, term, checkStrings, lineStart);
			}

			if (line.Contains("From {"))
			{
				CheckAndApplyTypes(box, line, "From", term, checkStrings, lineStart);
			}
		}

		if (lastType == CodeLanguage.CSharpCode)
		{
			// async is colored only on lines that begin with an access modifier.
			if (Extensions.StartsWithOrdinal(line.TrimStart(), "public") || Extensions.StartsWithOrdinal(line.TrimStart(), "private") || Extensions.StartsWithOrdinal(line.TrimStart(), "internal") || Extensions.StartsWithOrdinal(line.TrimStart(), "protected"))
			{
				CheckAndApplyTypes(box, line, "async", term, checkStrings, lineStart);
			}
			CheckAndApplyTypes(box, line, "yield break", term, checkStrings, lineStart);
			CheckAndApplyTypes(box, line, "yield return", term, checkStrings, lineStart);

			if (line.Contains("in "))
			{
				CheckAndApplyTypes(box, line, "from", term, checkStrings, lineStart);
			}
			CheckAndApplyTypes(box, line, "where", term, checkStrings, lineStart);
			CheckAndApplyTypes(box, line, "select", term, checkStrings, lineStart);
			CheckAndApplyTypes(box, line, "let", term, checkStrings, lineStart);
			if (line.Contains("orderby"))
			{
				CheckAndApplyTypes(box, line, "orderby", term, checkStrings, lineStart);
				CheckAndApplyTypes(box, line, "ascending", term, checkStrings, lineStart);
				CheckAndApplyTypes(box, line, "descending", term, checkStrings, lineStart);
			}
			if (line.Contains("group ") && line.Contains("by "))
			{
				CheckAndApplyTypes(box, line, "group", term, checkStrings, lineStart);
				CheckAndApplyTypes(box, line, "by", term, checkStrings, lineStart);
				CheckAndApplyTypes(box, line, "into", term, checkStrings, lineStart);
			}
			if (line.Contains("join ") && line.Contains("on "))
			{
				CheckAndApplyTypes(box, line, "join", term, checkStrings, lineStart);
				CheckAndApplyTypes(box, line, "on", term, checkStrings, lineStart);
				CheckAndApplyTypes(box, line, "group", term, checkStrings, lineStart);
				CheckAndApplyTypes(box, line, "by", term, checkStrings, lineStart);
				CheckAndApplyTypes(box, line, "into", term, checkStrings, lineStart);
				CheckAndApplyTypes(box, line, "equals", term, checkStrings, lineStart);
			}

			if (Extensions.StartsWithOrdinal(line.TrimStart(), "catch"))
			{
				CheckAndApplyTypes(box, line, "when", term, checkStrings, lineStart);
			}

			CheckAndApplyTypes(box, line, "private get", term, checkStrings, lineStart);
			CheckAndApplyTypes(box, line, "public get", term, checkStrings, lineStart);
			CheckAndApplyTypes(box, line, "internal get", term, checkStrings, lineStart);
			CheckAndApplyTypes(box, line, "protected get", term, checkStrings, lineStart);
			CheckAndApplyTypes(box, line, "private set", term, checkStrings, lineStart);
			CheckAndApplyTypes(box, line, "public set", term, checkStrings, lineStart);
			CheckAndApplyTypes(box, line, "internal set", term, checkStrings, lineStart);
			CheckAndApplyTypes(box, line, "protected set", term, checkStrings, lineStart);

			// A bare get or set is colored only when it stands alone on its line;
			// modifier-prefixed accessors are handled just above.
			if (line.Trim() == "get")
			{
				CheckAndApplyTypes(box, line, "get", term, checkStrings, lineStart);
			}
			else if (line.Trim() == "set")
			{
				CheckAndApplyTypes(box, line, "set", term, checkStrings, lineStart);
			}
			else if (line.Contains("partial "))
			{
				// partial is colored only on lines that also declare a class, struct or interface.
				if (line.Contains("class ") || line.Contains("struct ") || line.Contains("interface "))
				{
					CheckAndApplyTypes(box, line, "partial", term, checkStrings, lineStart);
				}
			}
		}

		if (preTerms != null && Extensions.StartsWith(line.TrimStart(), '#'))
		{
			foreach (string preTerm in preTerms)
			{
				// Only the first matching entry is used; the loop breaks after it either way.
				if (StringFunctions.StartsWithWord(line.TrimStart(), preTerm, false, true))
				{
					// The first occurrence is the directive itself, since the trimmed line starts
					// with it.
					int termIndex = Extensions.IndexOfOrdinal(line, preTerm);

					box.Select(termIndex + lineStart + 1, preTerm.Length);
					box.SelectionColor = ItemColor(box, SnippetColorItem.PreprocessorTermItems);
					// With checkStrings false, a line containing " Then" also has its last "Then"
					// colored, as in a VB "#If ... Then" line.
					if (checkStrings || !line.Contains(" Then"))
					{
						break;
					}
					else
					{
						int thenIndex = Extensions.LastIndexOfOrdinal(line, "Then");
						box.Select(thenIndex + lineStart + 1, 4);
						box.SelectionColor = ItemColor(box, SnippetColorItem.PreprocessorTermItems);
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Gives the type color to every name in TypeMembers.TypeNames found in the line, through
	/// ReplaceMods.
	/// </summary>
	private static void SetMods(System.Collections.Generic.HashSet<string> types, System.Windows.Forms.RichTextBox box, string line, string term, bool checkStrings, int lineStart)
	{
		foreach (string type in TypeMembers.TypeNames)
		{
			ReplaceMods(box, line, type, term, checkStrings, lineStart);
		}
	}

	/// <summary>
	/// Colors each occurrence of type that IndexOfUnqualifiedWord reports, skipping matches right
	/// after '[' when checkStrings is false.
	/// </summary>
	private static void ReplaceMods(System.Windows.Forms.RichTextBox box, string line, string type, string term, bool checkStrings, int lineStart)
	{
		int index = 0;
		while ((index = StringFunctions.IndexOfUnqualifiedWord(line, type, index, false, true, false)) > -1)
		{
			if (!checkStrings && index > 0 && line[index - 1] == '[')
			{
				index += type.Length;
				continue;
			}

			// in C#, if the type is preceded only by an access modifier and followed by a parenthesis, then it is most likely a constructor in the form of "internal Test()" and not a type
			if (checkStrings)
			{
				// A name directly followed by '(' is skipped if it starts the line, if the text
				// before it contains '~', or if that text is only an access modifier; internal and
				// protected internal count only when the target is C#. Example: "public Test()" is
				// skipped, while "new Test()" is colored.
				int endInd = index + type.Length;
				if (endInd < line.Length && line[endInd] == '(')
				{
					// this must also be checked: ~Test()
					if (index == 0)
					{
						index += type.Length;
						continue;
					}

					string terms = line.Substring(0, index).Trim();
					if (terms.IndexOf('~') > -1)
					{
						index += type.Length;
						continue;
					}

					if (terms == "public" || terms == "private" || terms == "protected" || App.TargetLanguage == CodeLanguage.CSharpCode && (terms == "internal" || terms == "protected internal"))
					{
						index += type.Length;
						continue;
					}
				}
			}

			// index moves past the match, so the search continues after it.
			box.Select(index + lineStart + 1, type.Length);
			box.SelectionColor = ItemColor(box, SnippetColorItem.TypeItems);
			index += type.Length;
		}

	}

	/// <summary>
	/// The colour "None" is stored as a transparent colour, which Mono draws invisibly (Windows
	/// drops the alpha); text given it keeps the box's own text colour.
	/// </summary>
	private static System.Drawing.Color ItemColor(System.Windows.Forms.RichTextBox box, SnippetColorItem item)
	{
		System.Drawing.Color color = TorbeLio.GetSnippetColor(item);
		return color.A == 0 ? box.ForeColor : color;
	}

	private static void CheckAndApplyTypes(System.Windows.Forms.RichTextBox box, string line, string type, string term, bool checkStrings, int lineStart)
	{
		int termIndex = 0;
		while ((termIndex = StringFunctions.IndexOfUnqualifiedWord(line, type, termIndex, false, true, false)) > -1)
		{
			// With checkStrings false, a match right after '[' is not colored but is still stepped
			// over.
			if (checkStrings || !(termIndex > 0 && line[termIndex - 1] == '['))
			{
				box.Select(termIndex + lineStart + 1, type.Length);
				box.SelectionColor = ItemColor(box, SnippetColorItem.KeywordItems);
			}
			termIndex += type.Length;
		}
	}
}
