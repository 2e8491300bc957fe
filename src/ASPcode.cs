/*
 * Reshapes ASP.NET page text so the VB code embedded in it can go through a line-by-line
 * converter. SeparateCodeSections moves the opening and closing markers of `<% ... %>` code blocks
 * onto lines of their own. CaptureMultiLineJSPcode and ClearTempValue are called as a pair around
 * the conversion of each line and share a JspSection. The first swaps an inline `<%=`, `<%:` or
 * `<%#` expression for a temporary assignment and saves the original line. The second splices the
 * converted expression back into the saved line and, when another expression follows on it, sets
 * SearchStart so the same line is processed again. The remaining methods read a page's declared
 * language, rewrite Import directives, swap the .vb extension for .cs and recognize ASP.NET file
 * types and page base classes.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Per-page state carried from CaptureMultiLineJSPcode to ClearTempValue: whether a multi-line
/// `&lt;%` block or a server-side script block is open and, for an inline expression, the original
/// line plus the positions of its opening marker and its closing '&gt;'.
/// </summary>
internal class JspSection
{
	/// <summary>
	/// Set when a line is exactly `&lt;%` and the next non-blank line does not start a directive or
	/// expression; cleared by a line that is exactly `%&gt;`.
	/// </summary>
	public bool InCodeBlock;
	/// <summary>
	/// Set by a `&lt;script ` line that has a runat attribute, cleared by the `&lt;/script` line.
	/// </summary>
	public bool InServerScript;
	/// <summary>
	/// The line as it was before its expression was replaced; ClearTempValue rebuilds the result
	/// from it.
	/// </summary>
	public string SavedLine = "";
	/// <summary>
	/// Index of the '&lt;' of the pending expression marker, or -1 when none is pending.
	/// </summary>
	public int ExpressionStart = -1;
	/// <summary>
	/// Index of the '&gt;' of the `%&gt;` that closes the pending expression (the '%' index plus
	/// one), or -1.
	/// </summary>
	public int ExpressionEnd = -1;
	/// <summary>
	/// Index of the expression already handled on the current line; the next scan starts one past
	/// it, and -1 scans from the start.
	/// </summary>
	public int SearchStart = -1;

	public JspSection()
	{
	}
}

internal static class ASPcode
{
	/// <summary>
	/// Settings key under which InsertForNewLineStart is kept.
	/// </summary>
	private const string IO_KeyName = "Last ASP Insert File Dir";

	#region InsertForNewLineStart

	/// <summary>
	/// Read from and written to the user settings on each access; the default is empty.
	/// </summary>
	internal static string InsertForNewLineStart
	{
		get
		{
			return TorbeLio.GetUserValue(IO_KeyName, "");
		}
		set { TorbeLio.SetUserValue(IO_KeyName, value); }
	}

	#endregion

	#region SeparateCodeSections

	/// <summary>
	/// Walks the page line by line and inserts new lines directly after the current one, so each
	/// piece split off is visited and split again on a later pass. Lines are appended with a
	/// leading newline, so a non-empty result starts with one. For example, while a block is open,
	/// `  x = 1 %&gt;` becomes `  x = 1` followed by `  %&gt;`. Outside a block, `&lt;p&gt;&lt;% x
	/// = 1` becomes `&lt;p&gt;`, `&lt;%` and `x = 1`, each carrying the original indentation.
	/// </summary>
	internal static string SeparateCodeSections(string fileContents)
	{
		List<string> codeCollection = new List<string>();
		codeCollection.AddRange((StringFunctions.SplitLines(fileContents)));
		StringBuilder code = new StringBuilder();
		// True while a `<%` opened on an earlier line has not yet been closed.
		bool inCodeSection = false;

		// walk through a file
		int idx = -1;
		string line = "";
		// Count is read on every pass, so lines inserted after idx are also walked.
		while (idx < codeCollection.Count - 1)
		{
			// When no web check is running and the form timer is being processed, the walk stops
			// and an empty string is returned.
			if (!AppUI.WebCheckInProgress)
			{
				if (App.ProcessingFormTimer)
				{
					return "";
				}
			}
			idx++;
			// Insertion point; it moves forward with each insert so the pieces stay in their
			// original order right after the current line.
			int tmpIdx = idx;
			// Only trailing carriage returns are stripped; leading whitespace is kept because it
			// is copied onto every inserted line.
			line = codeCollection[idx].TrimEnd(new char[] {'\r'});

			// NOTES: this algo to close unclosed JSP section doesn't distinguish if <% in embedded string

			if (line.Trim() == "<%")
			{
				inCodeSection = true;
			}
			else if (line.Trim() == "%>")
			{
				inCodeSection = false;
			}
			else if (line.Trim().Length > 2)
			{
				// inside open
				if (inCodeSection)
				{
					// find close
					int closePos = StringFunctions.IndexOfInCode(line, "%>", 0, true, true, false);

					// The closer goes on its own line; any text after it goes on a further line;
					// the current line keeps only the code before it.
					if (closePos > -1)
					{
						inCodeSection = false;

						// close found at end of line
						if (closePos + "%>".Length == line.Length)
						{
							tmpIdx++;
							codeCollection.Insert(tmpIdx, StringFunctions.GetLeadingWhitespace(line) + "%>");
							// An empty char array makes TrimEnd remove trailing white space.
							line = line.Substring(0, closePos).TrimEnd(new char[]{});
						}
						else
						{
							tmpIdx++;
							codeCollection.Insert(tmpIdx, StringFunctions.GetLeadingWhitespace(line) + "%>");
							tmpIdx++;
							// Text that followed `%>`, indented like the current line.
							codeCollection.Insert(tmpIdx, StringFunctions.GetLeadingWhitespace(line) + line.Substring(closePos + 2).TrimStart(new char[]{}));
							line = line.Substring(0, closePos).TrimEnd(new char[]{});
						}
					}
				}
				// not in JSP block, look for one
				else
				{
					bool firstMatch = true;
					int idxJSP = -1;
					// Each pass resumes one past the previous match, so successive openers on the
					// line are examined in order.
					while ((idxJSP = StringFunctions.IndexOfInCode(line, "<%", idxJSP + 1, true, true, false)) > -1)
					{
						char x = StringFunctions.CharAt(line, idxJSP + 2);
						// `<%` followed by one of these characters (comment, directive, expression
						// or binding forms) does not open a code block and is left in place.
						if (x != '-' && x != '#' && x != '@' && x != '=' && x != ':' && x != '$')
						{
							inCodeSection = true;
							// put the JSP on a new line
							if (firstMatch && line.TrimStart().StartsWith("<%"))
							{
								tmpIdx++;
								codeCollection.Insert(tmpIdx, StringFunctions.GetLeadingWhitespace(line) + line.Substring(idxJSP + 2).TrimStart(new char[] {}));
								line = StringFunctions.GetLeadingWhitespace(line) + "<%";
							}
							// file the JSP stmnt on its own line
							else
							{
								// Opener in mid-line: the text before it stays, and `<%` and the
								// code after it move onto the following lines.
								string jsp = line.Substring(idxJSP);
								// push this line
								if (jsp.Trim() == "<%")
								{
									tmpIdx++;
									codeCollection.Insert(tmpIdx, StringFunctions.GetLeadingWhitespace(line) + jsp);
								}
								else
								{
									// push general code
									tmpIdx++;
									codeCollection.Insert(tmpIdx, StringFunctions.GetLeadingWhitespace(line) + "<%");

									// and push JSP
									tmpIdx++;
									codeCollection.Insert(tmpIdx, StringFunctions.GetLeadingWhitespace(line) + jsp.Substring("<%".Length).TrimStart(new char[] {}));
								}
								line = line.Substring(0, idxJSP).TrimEnd(new char[] {});
								// Only one mid-line opener is split per line; the moved text is
								// rescanned when the walk reaches it.
								break;
							}
						}
						// Any match, including a skipped directive, clears firstMatch, so a later
						// opener on the same line takes the mid-line branch.
						firstMatch = false;
					}
				}
			}

			code.Append(Environment.NewLine + line);
		}

		return code.ToString();
	}

	#endregion

	#region ImportToCode

	/// <summary>
	/// Requires `=` straight after "Import namespace" and a quote straight after that, with no
	/// spaces. If the quoted value holds an `=`, the line is left alone. If the value ends with ';'
	/// and the directive is the only thing in its `&lt;%@ ... %&gt;` tag, the whole tag is cut from
	/// the line. Otherwise a value containing a period is rewritten to its bare name, so `"using
	/// System.Data"` becomes `"System.Data"`.
	/// </summary>
	internal static void ImportToCode(ref string oneLine)
	{
		const string myIdentifier = "Import namespace";
		int start1 = StringFunctions.IndexOfInCode(oneLine, myIdentifier, 0, false, true, false);
		if (start1 > -1)
		{
			// advance to any "="
			int start2 = start1 + myIdentifier.Length;
			if (start2 < oneLine.Length && StringFunctions.CharAt(oneLine, start2) == '=')
			{
				int start3 = oneLine.IndexOf('=', start2);

				if (start3 + 1 < oneLine.Length && StringFunctions.CharAt(oneLine, start3 + 1) == '"')
				{
					// advance to open quote
					int start4 = oneLine.IndexOf('"', start3 + 1);
					string retainEndToPreserveCaseSensitivity = StringFunctions.GetLeadingLiteral(oneLine.Substring(start4));
					// The literal includes both quotes; the Substring below drops them.
					if (retainEndToPreserveCaseSensitivity.Length > 2) // has a closing quote
					{
						// start with text including close quote
						// remove close quote
						string taken = retainEndToPreserveCaseSensitivity;
						retainEndToPreserveCaseSensitivity = retainEndToPreserveCaseSensitivity.Substring(1, retainEndToPreserveCaseSensitivity.Length - 2);

						// assignment, bail
						if (retainEndToPreserveCaseSensitivity.IndexOf('=') > -1)
						{
							return;
						}

						// deal with ';'
						bool hasSemicolonSoStripSemicolonAndInsertUsing;
						bool hasPeriodSoPlaceInQuotes;
						string stripSemicolon;
						StripMultipleUsings(ref retainEndToPreserveCaseSensitivity, false, out hasSemicolonSoStripSemicolonAndInsertUsing, out hasPeriodSoPlaceInQuotes, out stripSemicolon);
						if (hasSemicolonSoStripSemicolonAndInsertUsing)
						{
							// Index just past the closing quote of the value.
							int endTagCnt = start4 + taken.Length;

							// this one lonely statement is in a <%@  %> block all by itself
							if (oneLine.Substring(0, start1).TrimEnd(new char[] {}).EndsWith("<%@") && oneLine.Substring(endTagCnt).TrimStart(new char[] {}).StartsWith("%>"))
							{
								// get the start
								int startOfTag = Extensions.LastIndexOfOrdinal(oneLine, "<%@", start1);
								// get the end
								int endOfTagStart = Extensions.IndexOfOrdinal(oneLine, "%>", endTagCnt);
								int endOfTag = endOfTagStart + "%>".Length;

								// remove the whole tag from the line
								oneLine = oneLine.Remove(startOfTag, endOfTag - startOfTag);
								return;
							}
						}
						else if (hasPeriodSoPlaceInQuotes && stripSemicolon.Length > 0)
						{
							StringFunctions.ReplaceAt(ref oneLine, start4, taken.Length, "\"" + stripSemicolon + "\"");
						}
					}
				}
			}
		}
	}

	#endregion

	#region CaptureMultiLineJSPcode

	/// <summary>
	/// Runs once per line in one of three states: no block open, inside a `&lt;%` block, or inside
	/// a server script. Example: for `&lt;p&gt;&lt;%= Name %&gt;&lt;/p&gt;`, ExpressionStart is 3,
	/// the closer is at 12, so ExpressionEnd is 13. The text between offsets 6 and 12 is trimmed to
	/// "Name", and the line becomes the temporary assignment of Name. deleteLine marks a
	/// server-script start line; outputCodeNow marks its end.
	/// </summary>
	internal static void CaptureMultiLineJSPcode(ref string oneLine, List<string> nextLines, ref int idx, bool itQualifies, JspSection jsp, ref bool jspStartFound_StoredHere, ref bool multiLineCapture, out bool deleteLine, out bool outputCodeNow)
	{
		deleteLine = false;
		outputCodeNow = false;
		if (!jsp.InCodeBlock && !jsp.InServerScript)
		{
			multiLineCapture = true;

			// handle embedded multi-line embedded script segment
			if (StringFunctions.StartsWithWord(oneLine.TrimStart(new char[] {}), "<script ", false, false) && StringFunctions.IndexOfInCode(Extensions.Trim(oneLine), "runat=", 0, true, false, false) > -1)
			{
				jsp.InServerScript = true;
				jspStartFound_StoredHere = false;
				deleteLine = true;
			}

			// Expression capture is skipped while a server script has just been opened on this
			// line.
			if (!jsp.InServerScript)
			{
				if (jsp.ExpressionStart == -1)
				{
					// A start point past the end of the line means a fresh line, so scanning
					// restarts from its beginning.
					if (jsp.SearchStart >= oneLine.Length)
					{
						jsp.SearchStart = -1;
					}
					// SearchStart lets a line with several expressions be scanned again past the
					// previous one; a start beyond the line resets it. The earliest of the three
					// markers is taken, so none before it is skipped by the next scan.
					jsp.ExpressionStart = Extensions.IndexOfOrdinal(oneLine, "<%=", jsp.SearchStart + 1);
					int colonStart = Extensions.IndexOfOrdinal(oneLine, "<%:", jsp.SearchStart + 1);
					if (colonStart > -1 && (jsp.ExpressionStart == -1 || colonStart < jsp.ExpressionStart))
					{
						jsp.ExpressionStart = colonStart;
					}
					int bindStart = Extensions.IndexOfOrdinal(oneLine, "<%#", jsp.SearchStart + 1);
					if (bindStart > -1 && (jsp.ExpressionStart == -1 || bindStart < jsp.ExpressionStart))
					{
						jsp.ExpressionStart = bindStart;
					}
				}

				// store
				if (jsp.ExpressionStart > -1)
				{
					jspStartFound_StoredHere = true;
					multiLineCapture = false;
					// The closer must be on the same line as the marker; the expression text lies
					// between the three-character marker and the '%'.
					int end = Extensions.IndexOfOrdinal(oneLine, "%>", jsp.ExpressionStart);
					if (end > -1)
					{
						jsp.ExpressionEnd = 1 + end;
						int len = jsp.ExpressionStart + 3;
						jsp.SavedLine = oneLine;
						oneLine = "DorbevoTempFlag_ = " + oneLine.Substring(len, jsp.ExpressionEnd - 1 - len).Trim();
					}
					else
					{
						// No closer on this line: the line stays markup and no start is left for
						// the next lines.
						jsp.ExpressionStart = -1;
						jsp.ExpressionEnd = -1;
						multiLineCapture = true;
					}
				}

				else
				{
					// A rescan of the same line that finds no further expression clears
					// multiLineCapture.
					if (jsp.SearchStart > -1)
					{
						multiLineCapture = false;
					}
					// A line that is exactly `<%` may be the first half of a split directive or
					// expression: if the next non-blank line starts with one of the marker
					// characters at column 0, that line is joined on and it, along with any blank
					// lines between, is set to "ignore".
					if (Extensions.StartsWithOrdinal(oneLine.TrimStart(new char[] {}), "<%") && oneLine.Trim() == "<%")
					{
						// multi-line code segment
						bool jspMultiLine = false;
						if (idx + 1 < nextLines.Count)
						{
							int nextIdx = SkipEmptyElements(nextLines, idx + 1);
							if (nextIdx > -1)
							{
								string z = nextLines[nextIdx];
								char x = StringFunctions.CharAt(z, 0);
								if (x == '-' || x == '#' || x == '@' || x == '=' || x == ':' || x == '$')
								{
									oneLine += z.Trim();
									for (int ii = idx + 1; ii <= nextIdx; ii++)
									{
										nextLines[ii] = "ignore";
									}
									jspMultiLine = true;
								}
							}
						}

						// Otherwise a real multi-line code block starts here.
						if (!jspMultiLine)
						{
							jsp.InCodeBlock = true;
							jspStartFound_StoredHere = true;
							return;
						}
					}
				}
			}
		}

		else if (jsp.InCodeBlock)
		{
			// look for the end
			if (Extensions.EndsWithOrdinal(oneLine.TrimEnd(new char[] {}), "%>") && oneLine.Trim() == "%>")
			{
				multiLineCapture = true;
				jsp.InCodeBlock = false;
				return;
			}
		}

		else if (jsp.InServerScript)
		{
			// The closing script tag ends the server script and asks the caller to output the
			// collected code.
			if (StringFunctions.StartsWithWord(Extensions.Trim(oneLine), "</script", false, false))
			{
				multiLineCapture = true;
				jsp.InServerScript = false;
				outputCodeNow = true;
				return;
			}
		}
	}

	#endregion

	#region ContainsJSPVBCode

	/// <summary>
	/// Checks each "language" attribute in turn and looks at up to ten characters after it,
	/// upper-cased and trimmed. `language="vb"` gives `="VB"` and returns true. The first VB or C#
	/// value decides the result; with neither, the result is false. A space before `=` is tolerated
	/// by the trim, but a space after it is not.
	/// </summary>
	internal static bool ContainsJSPVBCode(string oneLine)
	{
		// VB code for <% %> and <script runat="server">
		// because different pages in a app can use different code one must look in each and every
		// case to see if it is wrong. You can't test assume the language once and apply it once for all files.
		int z = -1;
		while ((z = StringFunctions.IndexOfInCode(oneLine, "language", z + 1, false, false, false)) > -1)
		{
			string tmp;
			// The ten-character window is capped at the end of the line so Substring stays in
			// range.
			if (oneLine.Length > z + "language".Length + 10)
			{
				tmp = oneLine.Substring(z + "language".Length, 10).ToUpper();
			}
			else
			{
				tmp = oneLine.Substring(z + "language".Length).ToUpper();
			}
			if (Extensions.StartsWithOrdinal(Extensions.Trim(tmp), "=\"VB\"") || Extensions.StartsWithOrdinal(Extensions.Trim(tmp), "=VB"))
			{
				return true;
			}
			else if (Extensions.StartsWithOrdinal(Extensions.Trim(tmp), "=\"C#\"") || Extensions.StartsWithOrdinal(Extensions.Trim(tmp), "=C#"))
			{
				return false;
			}
		}
		return false;
	}

	#endregion

	#region ContainsJSPCSharpCode

	/// <summary>
	/// Mirrors ContainsJSPVBCode with the answers swapped. When no VB or C# attribute value decides
	/// the matter, a ';' or '[' found in the line is taken as C#.
	/// </summary>
	internal static bool ContainsJSPCSharpCode(string oneLine)
	{
		int z = -1;
		while ((z = StringFunctions.IndexOfInCode(oneLine, "language", z + 1, false, false, false)) > -1)
		{
			string tmp;
			if (oneLine.Length > z + "language".Length + 10)
			{
				tmp = oneLine.Substring(z + "language".Length, 10).ToUpper();
			}
			else
			{
				tmp = oneLine.Substring(z + "language".Length).ToUpper();
			}
			if (Extensions.StartsWithOrdinal(Extensions.Trim(tmp), "=\"C#\"") || Extensions.StartsWithOrdinal(Extensions.Trim(tmp), "=C#"))
			{
				return true;
			}
			else if (Extensions.StartsWithOrdinal(Extensions.Trim(tmp), "=\"VB\"") || Extensions.StartsWithOrdinal(Extensions.Trim(tmp), "=VB"))
			{
				return false;
			}
		}

		// found blank language
		if (StringFunctions.IndexOfInCode(oneLine, ';', 0, false) > -1 || StringFunctions.IndexOfInCode(oneLine, '[', 0, false) > -1)
		{
			return true;
		}

		return false;
	}

	#endregion

	#region ClearTempValue

	/// <summary>
	/// SearchStart is reset on every call and set again only when another expression follows. For
	/// `&lt;p&gt;&lt;%= Name %&gt;&lt;/p&gt;` converted to the assignment of Name, the join point
	/// is 6. The result is `&lt;p&gt;&lt;%=` + "Name" + `%&gt;&lt;/p&gt;`, so the spaces inside the
	/// markers are dropped. A further marker after the current one sets resetLine and keeps
	/// SavedLine and ExpressionEnd for the next pass.
	/// </summary>
	internal static void ClearTempValue(ref string oneLine, JspSection jsp, out bool resetLine)
	{
		resetLine = false;
		jsp.SearchStart = -1;

		// temps found
		if (jsp.ExpressionStart > -1 && jsp.ExpressionEnd > -1)
		{
			// The temporary prefix and any trailing semicolons are removed, leaving only the
			// converted expression.
			oneLine = oneLine.Replace("DorbevoTempFlag_ = ", "").TrimEnd(new char[] {';'});
			// put back jsp
			int joinPoint = jsp.ExpressionStart + 3;
			oneLine = jsp.SavedLine.Substring(0, joinPoint) + oneLine + jsp.SavedLine.Substring(jsp.ExpressionEnd - 1);
			if (Extensions.IndexOfOrdinal(oneLine, "<%=", jsp.ExpressionStart + 1) > -1 || Extensions.IndexOfOrdinal(oneLine, "<%:", jsp.ExpressionStart + 1) > -1 || Extensions.IndexOfOrdinal(oneLine, "<%#", jsp.ExpressionStart + 1) > -1)
			{
				resetLine = true;
				jsp.SearchStart = jsp.ExpressionStart;
				jsp.ExpressionStart = -1;
			}
			else
			{
				jsp.ExpressionStart = -1;
				jsp.ExpressionEnd = -1;
				jsp.SavedLine = "";
			}
		}
	}

	#endregion

	#region ProtectExtensionTargetedPhraseInPage

	/// <summary>
	/// Replaces each ".vb" that is not followed by an identifier character with ".cs".
	/// `Default.aspx.vb` becomes `Default.aspx.cs`, while `.vbproj` is left alone. The two strings
	/// have the same length, so resuming at start + 1 stays aligned.
	/// </summary>
	internal static void ProtectExtensionTargetedPhraseInPage(ref string content)
	{
		int start = -1;
		int protect = App.VBNETFileExtension.Length;
		while ((start = Extensions.IndexOfOrdinal(content, App.VBNETFileExtension, start + 1)) > -1)
		{
			if (content.Length <= start + protect || !IdentifierHelper.IsIdentifierPart(content[start + protect]))
			{
				StringFunctions.ReplaceAt(ref content, start, protect, App.CSharpFileExtension);
			}
		}
	}

	#endregion

	#region IsASPFile

	/// <summary>
	/// Matches a page extension followed by a further dot, as in a code-behind name such as
	/// `Default.aspx.vb`; an empty name is false.
	/// </summary>
	internal static bool IsASPFile(string file)
	{
		if (file.Length == 0)
		{
			return false;
		}

		// found
		if (StringFunctions.IndexOfInCode(file, ".aspx.", 0, false, false, false) > -1)
		{
			return true;
		}
		if (StringFunctions.IndexOfInCode(file, ".asax.", 0, false, false, false) > -1)
		{
			return true;
		}
		if (StringFunctions.IndexOfInCode(file, ".ashx.", 0, false, false, false) > -1)
		{
			return true;
		}
		if (StringFunctions.IndexOfInCode(file, ".asmx.", 0, false, false, false) > -1)
		{
			return true;
		}
		if (StringFunctions.IndexOfInCode(file, ".ascx.", 0, false, false, false) > -1)
		{
			return true;
		}
		if (StringFunctions.IndexOfInCode(file, ".master.", 0, false, false, false) > -1)
		{
			return true;
		}
		return false;
	}

	#endregion

	#region LookForAspType

	/// <summary>
	/// Returns the lower-case type of the first matching ending, for example "aspx" for
	/// `Home.aspx`, and an empty string when none matches.
	/// </summary>
	internal static string LookForAspType(string fileName)
	{
		if (StringFunctions.EndsWithWord(fileName, ".ASPX", true, false))
		{
			return "aspx";
		}
		if (StringFunctions.EndsWithWord(fileName, ".ASAX", true, false))
		{
			return "asax";
		}
		if (StringFunctions.EndsWithWord(fileName, ".ASHX", true, false))
		{
			return "ashx";
		}
		if (StringFunctions.EndsWithWord(fileName, ".ASMX", true, false))
		{
			return "asmx";
		}
		if (StringFunctions.EndsWithWord(fileName, ".ASCX", true, false))
		{
			return "ascx";
		}
		if (StringFunctions.EndsWithWord(fileName, ".MASTER", true, false))
		{
			return "master";
		}

		return "";
	}

	#endregion

	#region TallyAspFiles

	/// <summary>
	/// Adds files matching five page patterns to tmp, one pattern after another, so the list is
	/// grouped by extension.
	/// </summary>
	internal static void TallyAspFiles(string dirPath, List<string> tmp)
	{
		FileUtility.GetAllFiles(dirPath, "*.aspx", tmp);
		FileUtility.GetAllFiles(dirPath, "*.asax", tmp);
		FileUtility.GetAllFiles(dirPath, "*.ashx", tmp);
		FileUtility.GetAllFiles(dirPath, "*.asmx", tmp);
		FileUtility.GetAllFiles(dirPath, "*.ascx", tmp);
	}

	#endregion

	#region MarkForTempLateStaticScriptCode

	/// <summary>
	/// Every language attribute whose value reads VB has the first "VB" at or after the attribute
	/// replaced with "C#"; the equal length keeps later indexes valid.
	/// </summary>
	internal static void MarkForTempLateStaticScriptCode(ref string oneLine)
	{
		int z = -1;
		while ((z = StringFunctions.IndexOfInCode(oneLine, "language", z + 1, false, false, false)) > -1)
		{
			string tmp;
			if (oneLine.Length > z + "language".Length + 10)
			{
				tmp = oneLine.Substring(z + "language".Length, 10).ToUpper();
			}
			else
			{
				tmp = oneLine.Substring(z + "language".Length).ToUpper();
			}
			if (Extensions.StartsWithOrdinal(Extensions.Trim(tmp), "=\"VB\"") || Extensions.StartsWithOrdinal(Extensions.Trim(tmp), "=VB"))
			{
				int vbStart = StringFunctions.IndexOfInCode(oneLine, "VB", z);
				if (vbStart > -1)
				{
					StringFunctions.ReplaceAt(ref oneLine, vbStart, 2, "C#");
				}
			}
		}
	}

	#endregion

	#region FoundIdentifiedPageCode

	/// <summary>
	/// True when the text starts with one of the identifiers or ends with one, for example
	/// `System.Web.UI.Page` through its ending ".Page"; empty text is false.
	/// </summary>
	internal static bool FoundIdentifiedPageCode(string content)
	{
		if (content.Length == 0)
		{
			return false;
		}

		foreach (string t in aspCodeIdentifiers)
		{
			if (StringFunctions.StartsWith(content, t) || StringFunctions.EndsWithWord(content, "." + t, false, false))
			{
				return true;
			}
			if (StringFunctions.EndsWithWord(content, t, false, false))
			{
				return true;
			}
		}
		return false;
	}

	#endregion

	#region ValidIdentifers

	/// <summary>
	/// Base-class names that mark code as ASP.NET page code.
	/// </summary>
	private static readonly List<string> aspCodeIdentifiers = new List<string>()
	{
		"Page",
		"MasterPage",
		"DataBoundLiteralControl",
		"DataSourceControl",
		"UI.Control",
		"UI.UserControl"
	};

	#endregion

	#region Small helpers

	/// <summary>
	/// The index of the first line at or after start that is not blank, or -1 when there is none.
	/// </summary>
	private static int SkipEmptyElements(List<string> lines, int start)
	{
		for (int index = start; index < lines.Count; index++)
		{
			if (lines[index].Trim().Length > 0)
			{
				return index;
			}
		}
		return -1;
	}

	/// <summary>
	/// Takes an imported namespace as the line conversion left it, such as "using System.Data;",
	/// and gives the bare name: a trailing semicolon and, unless keepUsing is set, a leading
	/// "using" are stripped.
	/// </summary>
	private static void StripMultipleUsings(ref string text, bool keepUsing, out bool hasSemicolon, out bool hasPeriod, out string stripped)
	{
		stripped = text.Trim();
		// The semicolon is noted before it is trimmed: "using System.Data;" gives hasSemicolon
		// true, stripped "System.Data" and hasPeriod true.
		hasSemicolon = stripped.EndsWith(";");
		stripped = stripped.TrimEnd(';').Trim();
		if (!keepUsing && StringFunctions.StartsWithWord(stripped, "using"))
		{
			stripped = stripped.Substring("using".Length).Trim();
		}
		hasPeriod = stripped.IndexOf('.') > -1;
	}

	#endregion

}
