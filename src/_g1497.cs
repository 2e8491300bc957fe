/*
 * Rewrites Visual Basic source text line by line into a normalised text that still uses Visual
 * Basic forms such as Nullable(Of T) and CInt(...), mixed with '//' comments and System.Xml.Linq
 * calls. Continued lines, multi-line XML literals, CDATA sections and string literals are joined.
 * Imports lists, colon-separated statements and single-line If, Else and lambda bodies are split
 * onto inserted lines. Many expression forms are rewritten, from hex literals and CType calls to
 * bang access, nullable shorthand and null-conditional chains. The entry point _g1503 edits its
 * List of lines while walking it, inserting pieces after the current line and overwriting consumed
 * lines with "ignore". Static state is shared between calls: cDataCounter and cDataLiterals park
 * CDATA text under keys that _g1509 replaces and removes, and _g1513 turns literals marked by
 * MarkMultilineStringLiterals into verbatim strings.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using Copyright_LorriVik;
using LorriVik;

internal static class _g1497
{
	/// <summary>
	/// Holds the same call name that ConvertNullConditionalOperators writes as a literal string;
	/// being internal it is visible to the rest of the assembly, and the constant and that literal
	/// have to change together.
	/// </summary>
	internal const string _g1498 = "DorbevoTempSpecialIfOperator";

	/// <summary>
	/// Marks a real double quote that opens or closes the string argument built by
	/// ConvertXmlLiterals. Its text is a prefix of QuotePairPlaceholder's text, which is why the
	/// main loop replaces the pair marker first and this one second; the reverse order would split
	/// every pair marker.
	/// </summary>
	private const string QuotePlaceholder = "Dorbevo_temp_quote";

	/// <summary>
	/// Marks a doubled quote inside XML literal text: ConvertXmlLiterals swaps each quote of the
	/// XML for it, and the main loop turns it into two quote characters once the literal is built,
	/// so attribute values keep their quotes inside the generated string.
	/// </summary>
	private const string QuotePairPlaceholder = "Dorbevo_temp_quote_pair";

	/// <summary>
	/// Prefix of the keys under which multi-line CDATA text is parked: the first such section gets
	/// this prefix followed by 1, the next by 2, and so on. _g1509 only substitutes arguments that
	/// start with this prefix and are present in cDataLiterals.
	/// </summary>
	private const string CDataKeyPrefix = "XML Verbatim";

	/// <summary>
	/// Only ever incremented and static, so keys stay distinct across every file converted in the
	/// same process, which keeps Dictionary.Add below from meeting a duplicate key.
	/// </summary>
	private static int cDataCounter = 0;

	/// <summary>
	/// Maps a generated key to the verbatim string text of a CDATA section that spanned several
	/// lines. The main loop writes only the key into CreateCDataSection(...) and stores the text
	/// here; _g1509 puts the text back in place of the key and removes the entry.
	/// </summary>
	private static Dictionary<string, string> cDataLiterals = new Dictionary<string, string>();

	/// <summary>
	/// Filled once by the static constructor and only read afterwards; holds the keywords that
	/// EscapeKeywordIdentifiers prefixes with '@' wherever they occur as words.
	/// </summary>
	private static HashSet<string> escapableKeywords = new HashSet<string>();

	/// <summary>
	/// Words that IsVB6Statement looks for at the start of a line; a match only counts when a space
	/// and then an identifier follow, so "Open" alone or "Set = 1" does not count.
	/// </summary>
	private static readonly List<string> vb6Statements = new List<string>() {
	"Set",
	"Let",
	"Kill",
	"Close",
	"Open"
};

	/// <summary>
	/// ColonPlaceholder and DashPlaceholder replace ':' and '-' while XML text is scanned. Both
	/// consist of letters and underscores, so a tag name such as ns:item or my-tag reads as one
	/// identifier to GetLeadingQualifiedIdentifier and to the tag counting in _g1503;
	/// RestoreXmlPunctuation undoes both.
	/// </summary>
	private const string ColonPlaceholder = "Dorbevo_temp_colon";

	private const string DashPlaceholder = "Dorbevo_temp_dash";

	private const string MultilinePlaceholder = "DorbevoTempMultiline";

	private const string MultilineOpenTag = "DorbevoTempMultilineOpenTag";

	private const string MultilineCloseTag = "DorbevoTempMultilineCloseTag";

	private const string MultilineSlashRSlashN = "DorbevoTempMultilineSlashRSlashN";

	/// <summary>
	/// Replaces each doubled quote inside a multi-line literal once its close has been found;
	/// _g1513 turns it back into two quotes, which is also how a C# verbatim string escapes a
	/// quote, and the unterminated-literal path drops it.
	/// </summary>
	private const string MultilineDoubleQuote = "DorbevoTempMultilineDoubleQuote";

	/// <summary>
	/// Joins the lines of a multi-line literal into one line of text; _g1513 and the
	/// unterminated-literal path both turn it into StringFunctions.NewLine.
	/// </summary>
	private const string MultilineLineJoin = "DorbevoTempMultilineStringLiteralLineJoin";

	/// <summary>
	/// The escapable keywords are those in C_Sharp_Keywords.ConvertedCodeKeywords that are not in C_Sharp_Keywords.OriginalCodeKeywords. Those in _g564
	/// are only escaped after a dot.
	/// </summary>
	static _g1497()
	{
		// Runs once before the class is first used, so every method sees the complete set.
		foreach (string _loopVar0 in C_Sharp_Keywords.ConvertedCodeKeywords)
		{
			string innerCSharpKeyword = _loopVar0;
			if (!C_Sharp_Keywords.OriginalCodeKeywords.Contains(innerCSharpKeyword))
				escapableKeywords.Add(innerCSharpKeyword);
		}
	}

	/// <summary>
	/// Tracks what _g1503 is scanning inside an XML literal that it joins across lines: NoState
	/// means the next '&lt;' must be classified, VersionState waits for '?&gt;', CommentState waits
	/// for '--&gt;', and HierarchyState counts element tags until the element closes.
	/// </summary>
	private enum XmlLiteralState
	{
		VersionState,
		CommentState,
		HierarchyState,
		NoState
	}
	/// <summary>
	/// Returns true only when the word is a keyword of escapableKeywords in a different letter
	/// case: ToLower() of the word must be in the set while the word as written must not be. For an
	/// entry written in lower case, a capitalised spelling gives true and the exact spelling false;
	/// an entry with upper-case letters is never matched through ToLower().
	/// </summary>
	internal static bool Copyright_LorriVik_g1500(string word)
	{
		if (escapableKeywords.Contains(word.ToLower()) && !escapableKeywords.Contains(word))
			return true;
		return false;
	}

	private static void EscapeKeywordIdentifiers(ref string line)
	{
		// Works in three passes: identifiers written in square brackets are unwrapped and
		// re-escaped with '@' where needed, then every escapableKeywords word gets '@', and
		// finally keywords from OriginalCodeKeywords are escaped only where they follow a dot.
		int bracketIndex = -1;
		// Each search starts one past the last '[' found; a '[' whose matching ']' is not found,
		// or whose content is not a valid identifier, is passed over unchanged.
		while ((bracketIndex = StringFunctions.IndexOfInCode(line, '[', bracketIndex + 1, false)) > -1)
		{
			int i = BracketHelper.FindMatchingClose(line, bracketIndex, BracketType.Square);
			if (i > -1)
			{
				string attrib = line.Substring(bracketIndex + 1, i - bracketIndex - 1);
				if (IdentifierHelper.IsValidIdentifier(attrib))
				{
					if (bracketIndex > 0)
					{
						if (attrib == "Delegate" || attrib == "Enum")
						{
							var beforeBracket = line.Substring(0, bracketIndex).TrimEnd();
							// [Delegate] and [Enum] after As, Is, New or Of name a type, so they
							// become System.Delegate or System.Enum instead of an '@' identifier;
							// continue skips the bracket removal below because the whole bracketed
							// text has already been replaced.
							if (StringFunctions.EndsWithWord(beforeBracket, Keywords.As) || StringFunctions.EndsWithWord(beforeBracket, Keywords.Is) || StringFunctions.EndsWithWord(beforeBracket, Keywords.New) || StringFunctions.EndsWithWord(beforeBracket, Keywords.Of))
							{
								if (attrib == "Delegate")
									StringFunctions.ReplaceAt(ref line, bracketIndex, 1 + i - bracketIndex, "System.Delegate");
								else if (attrib == "Enum")
									StringFunctions.ReplaceAt(ref line, bracketIndex, 1 + i - bracketIndex, "System.Enum");
								continue;
							}
						}
					}
					// The closing bracket is removed first because removing the opening one first
					// would shift it left by one and leave i pointing past it. After both removals
					// the identifier starts at bracketIndex and the character that followed ']'
					// now sits at i - 1.
					line = line.Remove(i, 1);
					line = line.Remove(bracketIndex, 1);
					// A keyword of the converted language is kept as '@name', so [class] becomes
					// @class if class is such a keyword; TrimStart drops any space left between
					// the '@' and the name.
					if (C_Sharp_Keywords.IsConvertedCodeKeyword(attrib))
						line = line.Substring(0, bracketIndex) + "@" + line.Substring(bracketIndex).TrimStart();
					else if (C_Sharp_Keywords.IsVisualBasicKeyword(attrib))
					{
						// A Visual Basic keyword is escaped unless it is an unsigned type name or
						// Enum and, in addition, either the character after it is '.' with the
						// name starting in upper case, or the text before ends with " As " or "
						// New ". So [UInteger].MaxValue, if IsUnsignedType accepts UInteger, ends
						// up as UInteger.MaxValue without '@'.
						if (!TypeInference.IsUnsignedType(attrib) && attrib != "Enum" || (i - 1 >= line.Length || line[i - 1] != '.' || !char.IsUpper(attrib[0])) && !StringFunctions.EndsWithWord(line.Substring(0, bracketIndex), " As ") && !StringFunctions.EndsWithWord(line.Substring(0, bracketIndex), " New "))
							line = line.Substring(0, bracketIndex) + "@" + line.Substring(bracketIndex).TrimStart();
					}
				}
			}
		}

		// Every escapableKeywords entry that ReplaceWord finds as a word gets an '@' prefix,
		// regardless of where it stands.
		foreach (string keyword in escapableKeywords)
			StringFunctions.ReplaceWord(ref line, keyword, "@" + keyword, true, false, true);
		// Skipped when the line has no dot, since this pass only escapes a keyword written as a
		// member name, as in obj.keyword.
		if (line.IndexOf('.') > -1)
		{
			foreach (string keyword in C_Sharp_Keywords.OriginalCodeKeywords)
			{
				int index = -1;
				while ((index = StringFunctions.IndexOfInCode(line, "." + keyword, index + 1, false, false, false)) > -1)
				{
					// gettype after a dot is never escaped, and neither is any keyword after
					// System or System.Reflection, nor new after Me, MyBase or MyClass.
					if (keyword != "gettype")
					{
						string beforePart = line.Substring(0, index);
						if (!StringFunctions.EndsWithWord(beforePart, "System") && !StringFunctions.EndsWithWord(beforePart, "System.Reflection") && !(keyword == "new" && (StringFunctions.EndsWithWord(beforePart, "Me") || StringFunctions.EndsWithWord(beforePart, "MyBase") || StringFunctions.EndsWithWord(beforePart, "MyClass"))))
						{
							string afterPart = line.Substring(index + 1, keyword.Length);
							StringFunctions.ReplaceAt(ref line, index + 1, keyword.Length, "@" + afterPart);
							// The '@' went in after the dot; moving index on means the next search
							// starts beyond this occurrence and cannot match it again.
							index++;
						}
					}
				}
			}
		}
	}

	private static bool IsRemComment(string line)
	{
		// Decides whether a line is a REM comment: "REM" alone, or REM followed by whitespace or
		// by a character that is neither an identifier letter, a digit nor '_', gives true, so
		// "REM:" counts; REMARK or REM2 give false because the word continues.
		if (StringFunctions.StartsWithWord(line.TrimStart(), "REM", false, false))
		{
			string trimLine = line.Trim();
			if (trimLine.Length == 3)
				return true;
			else if (char.IsWhiteSpace(trimLine[3]))
				return true;
			else if (IdentifierHelper.IsIdentifierLetter(trimLine[3]) || char.IsDigit(trimLine[3]) || trimLine[3] == '_')
				return false;
			else
				return true;
		}
		return false;
	}

	internal static void _g1501(string declarationKeyword, ref string line, out string extraLine)
	{
		// Splits a declaration with several declarators at its first top-level comma: line keeps
		// the first declarator and extraLine receives the leading modifiers plus the rest, or
		// stays empty when nothing is split.
		extraLine = "";
		if (line.IndexOf('=') > -1)
		{
			// A query initialiser such as x = From ... or x = Aggregate ... is left whole;
			// whitespace is removed before the search so that x= From and x =From match "=From" as
			// well.
			if (StringFunctions.IndexOfUnqualifiedWord(Extensions.RemoveWhiteSpace(line), "=" + Keywords.From, 0, true, false, false) > -1 || StringFunctions.IndexOfUnqualifiedWord(Extensions.RemoveWhiteSpace(line), "=" + Keywords.Aggregate, 0, true, false, false) > -1)
				return;
		}
		int commaIndex = FindTopLevelComma(line);
		if (commaIndex > 0)
		{
			string leftExpr = "", pattern = declarationKeyword;
			int index = StringFunctions.IndexOfInCode(line, pattern, 0);
			// Walks the words after declarationKeyword: Shadows, ReadOnly, Const, Shared and
			// WithEvents are skipped, and the first other word marks where the first variable name
			// starts. leftExpr becomes all text before that name, so it keeps every modifier; with
			// no further word it is just declarationKeyword.
			while (true)
			{
				int patternEnd = index + pattern.Length;
				pattern = StringFunctions.FirstIdentifier(line.Substring(patternEnd));
				if (pattern.Length == 0)
				{
					leftExpr = declarationKeyword;
					break;
				}
				else if (StringFunctions.EqualsIgnoreCase(pattern, Keywords.Shadows) || StringFunctions.EqualsIgnoreCase(pattern, Keywords.ReadOnly) || StringFunctions.EqualsIgnoreCase(pattern, Keywords.Const) || StringFunctions.EqualsIgnoreCase(pattern, Keywords.Shared) || StringFunctions.EqualsIgnoreCase(pattern, Keywords.WithEvents))
					index = StringFunctions.IndexOfInCode(line, pattern, patternEnd);
				else
				{
					index = StringFunctions.IndexOfInCode(line, pattern, patternEnd);
					leftExpr = line.Substring(0, index).Trim();
					break;
				}
			}
			string rightExpr = line.Substring(commaIndex + 1).Trim();
			line = line.Substring(0, commaIndex).TrimEnd(' ');
			// When the first declarator has no As clause but the rest has one, the type part of
			// the rest, up to its first top-level comma, is copied onto the first. For Dim and "
			// Dim a, b As Integer", line becomes "    Dim a As Integer" and extraLine ends with
			// "Dim b As Integer".
			int compoundAssignOpIndex = StringFunctions.IndexOfInCode(line, " " + Keywords.As + " ", 0);
			if (compoundAssignOpIndex == -1)
			{
				var simpleAssignOpIndex = StringFunctions.IndexOfInCode(rightExpr, " " + Keywords.As + " ", 0);
				if (simpleAssignOpIndex > -1)
				{
					var rightPart = rightExpr.Substring(simpleAssignOpIndex);
					var altExprs = StringFunctions.SplitOutsideBrackets(rightPart, ',', false);
					var extraLeft = altExprs[0];
					line = line + extraLeft;
				}
			}
			// The split-off declaration is prefixed with StringFunctions.StoredText as read at
			// this moment, followed by leftExpr and the remaining declarators.
			extraLine = StringFunctions.StoredText + leftExpr + " " + rightExpr;
		}
	}

	internal static void _g1502(ref string line, List<string> lines, ref int lineIndex)
	{
		// Splits a ReDim with several arrays into one ReDim per line: the first stays in line, and
		// the rest is inserted as a new line after lineIndex, which is advanced so the caller
		// moves past it. Lines without a comma or not starting with ReDim return at once.
		if (line.IndexOf(',') == -1)
			return;
		if (!StringFunctions.StartsWithWord(line.TrimStart(), Keywords.ReDim, false, false))
			return;
		if (StringFunctions.StartsWithWord(line.TrimStart(), Keywords.ReDimPreserve, false, false) || StringFunctions.StartsWithWord(line.TrimStart(), Keywords.ReDim, false, false))
		{
			int commaIndex = FindTopLevelComma(line);
			if (commaIndex > 0)
			{
				string varLetKeyword = "";
				// ReDim Preserve is tested before plain ReDim because a line starting with ReDim
				// Preserve also starts with ReDim; the other order would write the new line
				// without Preserve. For "ReDim Preserve a(5), b(9)" the inserted line is the
				// stored lead text, then ReDim Preserve b(9).
				if (StringFunctions.StartsWithWord(line.TrimStart(), Keywords.ReDimPreserve, false, false))
					varLetKeyword = Keywords.ReDimPreserve;
				else if (StringFunctions.StartsWithWord(line.TrimStart(), Keywords.ReDim, false, false))
					varLetKeyword = Keywords.ReDim;
				string remainder = line.Substring(commaIndex + 1).Trim();
				line = line.Substring(0, commaIndex).TrimEnd(' ');
				string lead = StringFunctions.StoredText;
				lineIndex += 1;
				lines.Insert(lineIndex, lead + varLetKeyword + " " + remainder);
			}
		}
	}

	private static int FindTopLevelComma(string line)
	{
		// Starts at 0 and searches from commaIndex + 1, so a comma at position 0 is never
		// returned. A comma counts only outside round and curly brackets and outside quotes, so
		// for "Dim a(1, 2), b" the comma after the closing parenthesis is returned; -1 means none.
		int commaIndex = 0;
		while ((commaIndex = line.IndexOf(',', commaIndex + 1)) > 0)
		{
			if (!BracketHelper.IsInsideBrackets(line, commaIndex, BracketType.Round) && !BracketHelper.IsInsideBrackets(line, commaIndex, BracketType.Curly) && !StringFunctions.IsInsideQuotes(line, commaIndex))
				return commaIndex;
		}
		return -1;
	}

	internal static string _g1503(string code, out int lineCount, bool isFragment, bool handleCommentBlocks, bool unusedOption, string fileName)
	{
		// The flags set here are static and stay set after the method returns.
		PreprocessDirectiveStack.useGenericTypeParametersInConversion = isFragment;
		// Tick count in milliseconds, used only for the step time recorded at the end.
		int startTime = Environment.TickCount;
		PreprocessDirectiveStack.useSpecializations = false;
		lineCount = 0;
		StringReplacements.ApplyBeforeConversionMultiLine(ref code);
		var lines = new List<string>();
		// lines is edited while it is walked: split-off pieces are inserted after the current
		// index and lines consumed by a join are overwritten with "ignore". The loop bound reads
		// lines.Count on every pass, so inserted lines are processed in turn like any other.
		lines.AddRange(StringFunctions.SplitLines(code));
		var targCode = new StringBuilder();
		// Declared outside the loop because, after it, a continuation left open at the end of the
		// input is written out with the last value of quickLine.
		string quickLine = "";
		string singleLineComment = "";
		// multiLineContinuation and lineBeforeMultiLineSplit carry a line across iterations: when
		// a line continues, its text is stored and the loop moves on, and the next line is glued
		// to it at the top of the next pass.
		bool multiLineContinuation = false;
		string lineBeforeMultiLineSplit = "";
		// i starts at -1 and is incremented first inside the try, so every continue and every
		// exception still advances to the next line.
		int i = -1;
		// Counts of blank lines and ordinary comment lines, subtracted from lines.Count to give
		// lineCount.
		int emptyLines = 0;
		int emptyCommentLines = 0;
		// True from an Enum declaration, with no modifier or only an access modifier, up to End
		// Enum; while it is true most rewrites below are skipped and only CType shortening and
		// expression conversion of lines starting with '<' run.
		bool getBlockOpen = false;
		bool joinedIsVersion = false;
		bool joinedNonGluedTag = false;
		// Ensures the project imports block is written at most once per call.
		bool importsHandled = false;
		// Set once a <%@WebHandler directive is seen and never cleared, so comment block capture
		// is skipped for every later line.
		bool webHandler = false;
		// Null unless handleCommentBlocks is set; the end of each line checks it for null before
		// clearing temporary values.
		JspSection commentReplacementState = handleCommentBlocks ? new JspSection() : null;
		while (i < lines.Count - 1)
		{
			// Returns an empty string, dropping all output gathered so far, when a cancel is
			// requested and no console UI is shown.
			if (!AppUI.ShowConsoleUI && App.CancelRequested)
				return "";
			// Status messages are gathered per line and written into targCode when that line is
			// emitted.
			StatusList.ResetTheStatusList();
			try
			{
				i++;
				// begIndex is where split-off lines are inserted; it is advanced before each
				// insert so several inserted lines keep their order right after the current one.
				int begIndex = i;
				string line = lines[i];
				quickLine = line.TrimEnd('\r');
				// "ignore" marks a line already consumed by a join; it produces no output.
				if (quickLine == "ignore")
					continue;
				// A carriage return inside the line splits it: the part after it is inserted as
				// the next line and only the part before it is processed now.
				int crIndex = quickLine.IndexOf('\r');
				if (crIndex > -1)
				{
					begIndex++;
					lines.Insert(begIndex, quickLine.Substring(crIndex + 1));
					quickLine = quickLine.Substring(0, crIndex);
				}
				// Kept so the catch block can emit the unconverted text if this line throws.
				StatusList.ORIGINAL_LINE_Text = quickLine;
				ConversionLog.RecordLine(quickLine, "CleanupPass", fileName, false);
				// Guard for the one-time imports block: it needs the project setting, a whole file
				// rather than a fragment, and a line that is not inside a continuation, not empty,
				// not a directive, not an ordinary comment and not an Option statement; ''' doc
				// comment lines do qualify.
				if (!multiLineContinuation && Settings.IncludeProjectLevelImports && !isFragment && !importsHandled && quickLine.Length > 0 && !Extensions.StartsWith(quickLine.TrimStart(), '#') && (Extensions.StartsWithOrdinal(quickLine, "'''") || !Extensions.StartsWithOrdinal(quickLine.TrimStart(), "'")) && !StringFunctions.StartsWithWord(quickLine.TrimStart(), "Option "))
				{
					importsHandled = true;
					// Used to put one empty line between preceding text and the imports block.
					var prevLineNotBlank = i > 0 && lines[i - 1].Trim().Length > 0;
					var topLevelImports = ProjectConvertor.ProjectImports;
					bool initialized = false;
					if (topLevelImports.Count > 0)
					{
						foreach (string importsVal in topLevelImports)
						{
							var imp = "Imports " + importsVal;
							// An import is skipped when the source already has the same Imports
							// line; it counts as present only when a carriage return follows it in
							// the text.
							if (Extensions.IndexOfOrdinal(code, imp + '\r') == -1)
							{
								if (!initialized)
								{
									if (prevLineNotBlank)
										targCode.Append(StringFunctions.NewLine);
									// The status message precedes the first written import only;
									// initialized then stays true for the WebConfigNamespaces list
									// too, so that list gets its own message only when no project
									// import was written.
									StatusList.AddAStatusMessage(targCode, ConversionNote.FormerlyVBProjectLevelImports);
								}
								targCode.Append(StringFunctions.NewLine + imp);
								initialized = true;
							}
						}
					}
					if (ProjectConvertor.WebConfigNamespaces.Count > 0)
					{
						foreach (string importsVal in ProjectConvertor.WebConfigNamespaces)
						{
							// Namespaces already in ProjectImports are skipped here, since the
							// loop above handled them.
							if (!ProjectConvertor.ProjectImports.Contains(importsVal))
							{
								var imp = "Imports " + importsVal;
								if (Extensions.IndexOfOrdinal(code, imp + '\r') == -1)
								{
									if (!initialized)
									{
										if (prevLineNotBlank)
											targCode.Append(StringFunctions.NewLine);
										StatusList.AddAStatusMessage(targCode, ConversionNote.FormerlyVBWebConfigImports);
									}
									targCode.Append(StringFunctions.NewLine + imp);
									initialized = true;
								}
							}
						}
					}
					if (initialized)
					{
						// A blank line follows the block unless the next line is already blank; at
						// the end of the input one is always added.
						if (i + 1 >= lines.Count || lines[i + 1].Trim().Length != 0)
							targCode.Append(StringFunctions.NewLine);
					}
				}
				if (!multiLineContinuation && quickLine.Length > 0)
				{
					// XML namespace imports are matched with or without a space before '<'.
					if (Extensions.StartsWithOrdinal(quickLine.TrimStart(), "Imports <") || Extensions.StartsWithOrdinal(quickLine.TrimStart(), "Imports<"))
					{
						StatusList.AddAStatusMessage(ConversionNote.TargetLanguageDoesNotAllowImportingXMLNamespaces);
						quickLine = GlobalMembers.CommentOut(quickLine);
						// XML namespace imports have no target equivalent. The line is reported
						// and rewritten by GlobalMembers.CommentOut, and skips all further processing.
						goto EndLineEvaluation;
					}
					else if (StringFunctions.StartsWithWord(quickLine.TrimStart(), "Imports ") && quickLine.IndexOf(',') > -1)
					{
						var importsIndex = StringFunctions.IndexOfInCode(quickLine, "Imports ", 0);
						var importsVal = quickLine.Substring(importsIndex + "Imports ".Length).Trim();
						var imports = StringFunctions.SplitOutsideBrackets(importsVal, ',', false);
						if (imports.Length > 1)
						{
							var lead = StringFunctions.GetLeadingWhitespace(quickLine);
							for (int j = 0; j < imports.Length; j++)
							{
								begIndex++;
								lines.Insert(begIndex, lead + "Imports " + imports[j].Trim());
							}
							continue;
						}
					}
				}
				// A <%@ WebHandler directive, with any spacing, only sets webHandler; the line
				// itself goes to the output unchanged.
				if (!multiLineContinuation && quickLine.Length > 0 && quickLine.IndexOf('<') > -1 && quickLine.IndexOf('%') > -1 && Extensions.StartsWithOrdinal(Extensions.RemoveWhiteSpace(quickLine), "<%@WebHandler"))
				{
					webHandler = true;
				}
				else
				{
					// lineContDone is true when quickLine is a continuation glued to stored text;
					// the comment, tab and space handling below is then skipped, since the stored
					// part already went through it.
					bool lineContDone;
					if (multiLineContinuation)
					{
						lineContDone = true;
						// The new piece has its spaces collapsed and tabs replaced before joining;
						// the stored part had the same done when it was first read.
						StringFunctions.CollapseSpaces(ref quickLine);
						StringFunctions.ReplaceWord(ref quickLine, "\t", SharedHelpers.Indent, true, false, true);
						// Joining a continued line: after '.' or '(' the pieces are glued with no
						// space. A next line that starts with '.' is glued to the previous one
						// unless that one ends in ',' or '{'. The trailing space is kept only when
						// the previous line ends with a word that C_Sharp_Keywords.IsVisualBasicKeyword accepts. In all
						// other cases the original spacing is kept.
						if (Extensions.EndsWith(lineBeforeMultiLineSplit.TrimEnd(), '.') || Extensions.EndsWith(lineBeforeMultiLineSplit.TrimEnd(), '('))
							quickLine = lineBeforeMultiLineSplit.TrimEnd() + quickLine.Trim();
						else if (Extensions.StartsWith(quickLine.TrimStart(), '.') && !Extensions.EndsWith(lineBeforeMultiLineSplit.TrimEnd(), ',') && !Extensions.EndsWith(lineBeforeMultiLineSplit.TrimEnd(), '{'))
						{
							string letter = IdentifierHelper.GetTrailingQualifiedIdentifier(lineBeforeMultiLineSplit.TrimEnd());
							if (letter.Length > 0 && C_Sharp_Keywords.IsVisualBasicKeyword(letter))
								quickLine = lineBeforeMultiLineSplit + quickLine.Trim();
							else
								quickLine = lineBeforeMultiLineSplit.TrimEnd() + quickLine.Trim();
						}
						else
							quickLine = lineBeforeMultiLineSplit + quickLine.Trim();
						multiLineContinuation = false;
					}
					else
						lineContDone = false;
					// Comment blocks spanning lines are captured here; when done is set, the
					// captured text is emitted with none of the rewriting below.
					if (handleCommentBlocks && !webHandler && quickLine.Trim().Length > 0)
					{
						bool done = false;
						bool delimiter = false;
						ASPcode.CaptureMultiLineJSPcode(ref quickLine, lines, ref begIndex, false, commentReplacementState, ref delimiter, ref done, out var skipTo, out var columnStart);
						if (done)
							goto EndLineEvaluation;
					}
					if (!lineContDone && quickLine.Length > 0)
					{
						// In a comment only tabs of the leading indentation are replaced, so tabs
						// inside the comment text stay; in code every tab is replaced.
						if (Extensions.StartsWithOrdinal(quickLine.TrimStart(), "'"))
						{
							if (Extensions.IndexOfOrdinal(quickLine, "\t") > -1)
							{
								var firstCharIndex = quickLine.Length - quickLine.TrimStart().Length;
								quickLine = quickLine.Substring(0, firstCharIndex).Replace("\t", SharedHelpers.Indent) + quickLine.Substring(firstCharIndex);
							}
						}
						else
							StringFunctions.ReplaceWord(ref quickLine, "\t", SharedHelpers.Indent, true, false, true);
					}
					singleLineComment = "";
					if (!lineContDone && Extensions.StartsWithOrdinal(quickLine.TrimStart(), "'"))
					{
						// ''' doc comments go to ConvertDocComment, while '''' is an ordinary
						// comment. For Java, a doc comment line holding only </summary> is dropped
						// when the next line is not a doc comment.
						if (Extensions.StartsWithOrdinal(quickLine.TrimStart(), "'''") && !Extensions.StartsWithOrdinal(quickLine.TrimStart(), "''''"))
						{
							if (App.TargetLanguage == CodeLanguage.JavaCode)
							{
								var trimmedLine = quickLine.Trim();
								if (trimmedLine.TrimStart('\'').Trim() == "</summary>" && i + 1 < lines.Count && !Extensions.StartsWithOrdinal(lines[i + 1].TrimStart(), "'''"))
									continue; // remove redundant '</summary>'
							}
							StatementConverter.ConvertDocComment(ref quickLine);
						}
						else
						{
							StringReplacements.ApplyBeforeConversionLine(ref quickLine);
							// A comment that becomes empty after StringReplacements.ApplyBeforeConversionLine produces no output
							// line at all.
							if (quickLine.Trim().Length == 0)
								continue;
							// Only ordinary comment lines add to emptyCommentLines; doc comment
							// lines are not counted.
							emptyCommentLines += 1;
							StringFunctions.ReplaceWord(ref quickLine, "'", "//", false, false, true);
						}
						goto EndLineEvaluation;
					}
					if (!lineContDone && IsRemComment(quickLine))
					{
						// REM is replaced by '//' and one whitespace character after it is
						// dropped, so "REM note" becomes "//note".
						int remIndex = StringFunctions.IndexOfUnqualifiedWord(quickLine, "Rem", 0, true, false, false);
						if (remIndex > -1)
						{
							StringFunctions.ReplaceAt(ref quickLine, remIndex, 3, "//");
							if (remIndex + "//".Length < quickLine.Length && char.IsWhiteSpace(quickLine[remIndex + "//".Length]))
								quickLine = quickLine.Remove(remIndex + "//".Length, 1);
							emptyCommentLines += 1;
							goto EndLineEvaluation;
						}
					}
					// Runs of spaces are collapsed only for a fresh line; a continuation piece was
					// collapsed when it was joined.
					if (!lineContDone)
						StringFunctions.CollapseSpaces(ref quickLine);
					if (quickLine.Length > 0)
					{
						// A trailing comment is cut off into singleLineComment so the rewrites
						// below see only code; it is appended again after the line is emitted.
						GlobalMembers.SplitTrailingComment(ref quickLine, out singleLineComment);
						// Conditional directives that these calls handle across several lines
						// report it through multiLineHandled; the line then produces no output of
						// its own.
						PreprocessDirectivesMarker.ProcessCSharpConditionalDirective(quickLine, lines, i, out var multiLineHandled);
						if (multiLineHandled)
							continue;
						PreprocessDirectivesMarker.ProcessVBConditionalDirective(quickLine, lines, i, out multiLineHandled);
						if (multiLineHandled)
							continue;
						// Literals that run past this line absorb the following lines here, before
						// any continuation or XML handling looks at the text.
						MarkMultilineStringLiterals(ref quickLine, lines, i, out var literalSpansLines, out var openStringLiteral);
						if (openStringLiteral)
						{
							StatusList.AddAStatusMessage(ConversionNote.StringLiteralCloseNotFound);
							// With no closing quote before the end of input, all literal markers
							// are taken out, joins become real line breaks, and the result is
							// prefixed with '//' and emitted without further rewriting.
							quickLine = quickLine
								.Replace(MultilineOpenTag, "")
								.Replace(MultilineCloseTag, "")
								.Replace(MultilineSlashRSlashN, "")
								.Replace(MultilineDoubleQuote, "")
								.Replace(MultilineLineJoin, StringFunctions.NewLine);
							quickLine = "//" + quickLine;
							goto EndLineEvaluation;
						}
					}
					bool xmlLiteralJoined = false;
					bool stringConcatJoined = false;
					// Explicit continuation: a lone "_" becomes an empty line, and only " _" with
					// a space before the underscore is handled, so an identifier ending in '_' is
					// not taken as a continuation.
					if (Extensions.EndsWith(quickLine.TrimEnd(), '_'))
					{
						// explicit line continuation
						if (quickLine.Trim() == "_")
							quickLine = "";
						else if (Extensions.EndsWithOrdinal(quickLine.TrimEnd(), " _"))
						{
							// If the next line is a comment, the continuation mark is dropped and
							// nothing is joined, so the comment keeps its own line.
							if (i + 1 < lines.Count && (Extensions.StartsWithOrdinal(lines[i + 1].TrimStart(), "'") || IsRemComment(lines[i + 1])))
								quickLine = quickLine.TrimEnd(' ', '_');
							else if ((Extensions.EndsWithOrdinal(quickLine.TrimEnd(), "= _") || Extensions.EndsWithOrdinal(quickLine.TrimEnd(), "+ _") || Extensions.EndsWithOrdinal(quickLine.TrimEnd(), "& _")) && i + 1 < lines.Count && Extensions.StartsWith(lines[i + 1].TrimStart(), '"') && !CSharpMethods.IsBlockStart(quickLine.Trim(), true) && !StringFunctions.StartsWithWord(quickLine.TrimStart(), Keywords.LoopUntil) && !StringFunctions.StartsWithWord(quickLine.TrimStart(), Keywords.LoopWhile) && !BracketHelper.IsInsideBrackets(quickLine, quickLine.Length - 1, BracketType.Round))
							{
								stringConcatJoined = true;
								quickLine = quickLine.TrimEnd(' ', '_');
							}
							else if (Extensions.EndsWithOrdinal(quickLine.TrimEnd(), "\" _") && i + 1 < lines.Count && (Extensions.StartsWith(lines[i + 1].TrimStart(), '+') || Extensions.StartsWith(lines[i + 1].TrimStart(), '&')) && !CSharpMethods.IsBlockStart(quickLine.Trim(), true) && !StringFunctions.StartsWithWord(quickLine.TrimStart(), Keywords.LoopUntil) && !StringFunctions.StartsWithWord(quickLine.TrimStart(), Keywords.LoopWhile) && !BracketHelper.IsInsideBrackets(quickLine, quickLine.Length - 1, BracketType.Round))
							{
								stringConcatJoined = true;
								quickLine = quickLine.TrimEnd(' ', '_');
							}
							else
							{
								// Any other continuation: the text without " _" is stored and the
								// next pass glues the following line onto it.
								multiLineContinuation = true;
								lineBeforeMultiLineSplit = quickLine.TrimEnd(' ').TrimEnd('_');
								continue;
							}
						}
					}
					else if (!Extensions.StartsWith(quickLine.TrimStart(), '<'))
					{
						// A '<' inside code after the first position marks a CDATA section or an
						// XML literal; lines starting with '<', such as attribute lines, are not
						// examined here.
						int ltIndex = StringFunctions.IndexOfInCode(quickLine, '<', 0, false);
						if (ltIndex > 0)
						{
							if (Extensions.StartsWithOrdinal(quickLine.Substring(ltIndex).TrimStart(), "<![CDATA["))
							{
								// A CDATA section closed on the same line becomes a
								// CreateCDataSection call. For "x = <![CDATA[abc]]>", ltIndex is
								// 4, openQuoteIndex 12 (the last '['), closeQuoteIndex 16 and
								// fulfilledIndex 18, so the 15 characters from '<' to '>' are
								// replaced, giving a call with argument "abc".
								int openQuoteIndex = ltIndex + "<![CDATA[".Length - 1;
								int closeQuoteIndex = Extensions.IndexOfOrdinal(quickLine, "]]>", openQuoteIndex);
								if (closeQuoteIndex > -1)
								{
									int fulfilledIndex = closeQuoteIndex + 2;
									string backString3 = "\"" + quickLine.Substring(openQuoteIndex + 1, closeQuoteIndex - openQuoteIndex - 1) + "\"";
									StringFunctions.ReplaceAt(ref quickLine, ltIndex, fulfilledIndex - ltIndex + 1, "new System.Xml.XmlDocument().CreateCDataSection(" + backString3 + ")");
								}
								else
								{
									// the CDATA section continues on the following lines
									string cDataString = "@\"" + quickLine.Substring(openQuoteIndex + 1);
									for (int j = i + 1; j < lines.Count; j++)
									{
										var cDataLine = lines[j].TrimEnd();
										closeQuoteIndex = Extensions.IndexOfOrdinal(cDataLine, "]]>", 0);
										if (closeQuoteIndex > -1)
										{
											int fulfilledIndex = closeQuoteIndex + 2;
											cDataString = cDataString + StringFunctions.NewLine + cDataLine.Substring(0, closeQuoteIndex) + "\"";
											cDataCounter += 1;
											string key = CDataKeyPrefix + cDataCounter.ToString();
											cDataLiterals.Add(key, cDataString);
											quickLine = quickLine.Substring(0, ltIndex) + "new System.Xml.XmlDocument().CreateCDataSection(" + key + ")";
											if (fulfilledIndex < cDataLine.Length - 1)
												quickLine += cDataLine.Substring(fulfilledIndex + 1);
											lines[j] = "ignore";
											break;
										}
										cDataString = cDataString + StringFunctions.NewLine + cDataLine;
										lines[j] = "ignore";
									}
								}
							}
							else
							{
								char prevChar = StringFunctions.PreviousNonWhitespaceChar(quickLine, ltIndex - 1);
								bool isInside = BracketHelper.IsInsideBrackets(quickLine, ltIndex, BracketType.Round);
								// '<' starts an XML literal when it follows '=', Select or Return,
								// or when it follows '(' or ',' inside parentheses on a line that
								// declares no Function, Sub, Property, Operator, Delegate or
								// Event.
								bool isBoundary = prevChar != '=' && isInside != false && (prevChar == '(' || prevChar == ',') && (StringFunctions.IndexOfUnqualifiedWordChecked(quickLine, Keywords.Function, 0, false) == -1 && StringFunctions.IndexOfUnqualifiedWordChecked(quickLine, Keywords.Sub, 0, false) == -1 && StringFunctions.IndexOfUnqualifiedWordChecked(quickLine, Keywords.Property, 0, false) == -1 && StringFunctions.IndexOfUnqualifiedWordChecked(quickLine, Keywords.Operator, 0, false) == -1 && StringFunctions.IndexOfUnqualifiedWordChecked(quickLine, Keywords.Delegate, 0, false) == -1) && StringFunctions.IndexOfUnqualifiedWordChecked(quickLine, Keywords.Event, 0, false) == -1;
								if (prevChar == '=' || isBoundary || StringFunctions.EndsWithWord(quickLine.Substring(0, ltIndex).TrimEnd(), "Select") || StringFunctions.EndsWithWord(quickLine.Substring(0, ltIndex).TrimEnd(), "Return"))
								{
									// join all lines of the XML literal into this line
									XmlLiteralState xmlProcessingState = XmlLiteralState.NoState;
									bool isEmptyXMLHierarchy = false;
									int stateIndex = 0;
									bool embeddedExpressionTag = false;
									string tagName = "";
									xmlLiteralJoined = true;
									bool complexXMLLiteral = false;
									// Colons and dashes are masked while the literal is gathered
									// and scanned, and the finally block unmasks them even if a
									// scan throws.
									ProtectXmlPunctuation(ref quickLine);
									try
									{
										// j starts at i, so the first pass classifies the literal
										// on the current line alone; each later pass appends line
										// j and checks whether the literal has closed, stopping as
										// soon as isEmptyXMLHierarchy is set.
										for (int j = i; j < lines.Count; j++)
										{
											if (j > i)
											{
												bool continuedGluedTag = Extensions.EndsWith(quickLine.TrimEnd(), '_');
												if (continuedGluedTag)
													quickLine = quickLine.TrimEnd('_', ' ');
												bool blankLine = false;
												// A next line not starting with '<' is separated by
												// one space. A line starting with '<' is glued
												// directly unless the text so far ended in '_' or
												// IsImplicitLineContinuation reports a glued tag, in
												// which case a space is added; the appended line is
												// trimmed and marked "ignore".
												if (!Extensions.StartsWith(lines[j].TrimStart(), '<'))
												{
													quickLine += " ";
													blankLine = true;
												}
												bool isVersion = false;
												bool nonGluedLookingTag = false;
												bool gluedTag;
												if (continuedGluedTag)
													gluedTag = false;
												else if (Extensions.EndsWith(quickLine, '>'))
													gluedTag = false;
												else
													gluedTag = LineContinuationHelper.IsImplicitLineContinuation(quickLine, lines, j, ref isVersion, ref nonGluedLookingTag, handleCommentBlocks);

												if (!blankLine)
												{
													if (continuedGluedTag || gluedTag)
														quickLine += " ";
												}
												quickLine += lines[j].Trim();
												// Masking is repeated on the whole line so the
												// appended text is covered; markers already present
												// contain neither ':' nor '-' and are left as they
												// are.
												ProtectXmlPunctuation(ref quickLine);
												lines[j] = "ignore";
											}
											// After a declaration or comment has closed,
											// stateIndex points into it and the next '<' is
											// searched from there; on the first pass the ltIndex
											// from the outer search is kept.
											if (stateIndex < quickLine.Length)
											{
												if (ltIndex == -1 || stateIndex > 0)
													ltIndex = StringFunctions.IndexOfInCode(quickLine, '<', stateIndex, false);
											}
											// In NoState the construct at ltIndex is classified:
											// '<?' opens a declaration, '<!--' a comment and
											// anything else an element.
											if (xmlProcessingState == XmlLiteralState.NoState)
											{
												if (ltIndex < quickLine.Length - 1)
												{
													if (quickLine[ltIndex + 1] == '?')
														xmlProcessingState = XmlLiteralState.VersionState;
													else if (Extensions.StartsWithOrdinal(quickLine.Substring(ltIndex + 1).TrimStart(), "!--"))
														xmlProcessingState = XmlLiteralState.CommentState;
													else
														xmlProcessingState = XmlLiteralState.HierarchyState;
												}
												else
													xmlProcessingState = XmlLiteralState.NoState;
												if (xmlProcessingState == XmlLiteralState.HierarchyState)
												{
													// '<<%=' or '<<%:' marks an embedded expression as
													// the root. Otherwise the tag name is read: '/>'
													// right after it ends the literal at once, and
													// complexXMLLiteral records an open tag with no '>'
													// yet or with '/>' before its first '>'.
													if (Extensions.StartsWithOrdinal(quickLine.Substring(ltIndex).TrimStart(), "<<%=") || Extensions.StartsWithOrdinal(quickLine.Substring(ltIndex).TrimStart(), "<<%:"))
														embeddedExpressionTag = true;
													else
													{
														tagName = IdentifierHelper.GetLeadingQualifiedIdentifier(quickLine.Substring(ltIndex + 1));
														int closeIndex = Extensions.IndexOfOrdinal(quickLine, tagName, ltIndex + 1) + tagName.Length;
														if (Extensions.StartsWithOrdinal(quickLine.Substring(closeIndex).TrimStart(), "/>"))
															isEmptyXMLHierarchy = true;
														else
														{
															int closeTagBracket = quickLine.IndexOf('>', closeIndex);
															int emptyTagEndPartIndex = Extensions.IndexOfOrdinal(quickLine, "/>", closeIndex);
															if (closeTagBracket == -1 || emptyTagEndPartIndex > -1 && emptyTagEndPartIndex < closeTagBracket)
																complexXMLLiteral = true;
														}
													}
												}
											}

											if (xmlProcessingState == XmlLiteralState.VersionState || xmlProcessingState == XmlLiteralState.CommentState)
											{
												string xmlStruct;
												if (xmlProcessingState == XmlLiteralState.VersionState)
													xmlStruct = "?>";
												else
													xmlStruct = "-->";
												// Once '?>' or '-->' is found, scanning resumes from
												// it. If more text follows and its next non-blank
												// character is '<', that element is classified next;
												// any other text, or no following code line starting
												// with '<', ends the literal.
												int structAt = StringFunctions.IndexOfInCode(quickLine, xmlStruct, ltIndex);
												if (structAt > -1)
												{
													stateIndex = structAt;
													xmlProcessingState = XmlLiteralState.NoState;
													if (structAt + xmlStruct.Length < quickLine.Length)
													{
														if (StringFunctions.NextNonWhitespaceChar(quickLine, structAt + xmlStruct.Length) == '<')
															ltIndex = StringFunctions.IndexOfInCode(quickLine, '<', structAt, false);
														else
															isEmptyXMLHierarchy = true;
													}
													else
													{
														var nextHierarchyIndex = GlobalMembers.GetNextCodeLineIndex(lines, j + 1);
														if (nextHierarchyIndex > -1)
														{
															if (!Extensions.StartsWith(lines[nextHierarchyIndex].TrimStart(), '<'))
																isEmptyXMLHierarchy = true;
														}
														else
															isEmptyXMLHierarchy = true;
													}
												}
											}
											if (xmlProcessingState == XmlLiteralState.HierarchyState)
											{
												if (embeddedExpressionTag)
												{
													if (Extensions.EndsWithOrdinal(quickLine, "/>"))
													{
														int nextNonBlankIndexB = GlobalMembers.GetNextCodeLineIndex(lines, j + 1);
														if (nextNonBlankIndexB <= -1 || !Extensions.StartsWith(lines[nextNonBlankIndexB].TrimStart(), '<'))
															isEmptyXMLHierarchy = true;
													}
												}
												else
												{
													// The element closes when its tags balance. For "x =
													// <a><b/></a>" with tagName a, endTagCount is 1,
													// startTagCount 1 and attributedStartTagCount 0, so
													// 1 + 0 == 1 ends the literal. Occurrences preceded
													// by '.' are axis properties, not tags, and are
													// subtracted.
													var endTagCount = StringFunctions.CountOccurrences(quickLine, "</" + tagName + ">", false, false, true);
													int startTagCount = 0;
													if (endTagCount > 0)
													{
														startTagCount = StringFunctions.CountOccurrences(quickLine, "<" + tagName + ">", false, false, true);
														startTagCount -= StringFunctions.CountOccurrences(quickLine, ".<" + tagName + ">", false, false, true);
													}
													int attributedStartTagCount = StringFunctions.CountOccurrences(quickLine, "<" + tagName + " ", false, false, true);
													attributedStartTagCount -= StringFunctions.CountOccurrences(quickLine, ".<" + tagName + " ", false, false, true);
													// Other endings: one start tag with attributes and a
													// final '/>' whose matching '<' is at ltIndex; one
													// attributed start tag with one end tag and no plain
													// start tag; or a complex literal whose only '/>' is
													// at the end with no further '<'.
													if (attributedStartTagCount == 1 && endTagCount == 0 && Extensions.EndsWithOrdinal(quickLine.TrimEnd(), "/>") && ltIndex == BracketHelper.FindMatchingOpen(quickLine, Extensions.LastIndexOfOrdinal(quickLine, "/>") + 1, BracketType.Angle))
														isEmptyXMLHierarchy = true;
													else if (attributedStartTagCount == 1 && endTagCount == 1 && startTagCount == 0)
														isEmptyXMLHierarchy = true;
													else if (endTagCount > 0 && startTagCount + attributedStartTagCount == endTagCount)
														isEmptyXMLHierarchy = true;
													else if (complexXMLLiteral && quickLine.IndexOf('<', ltIndex + 1) == -1 && Extensions.EndsWithOrdinal(quickLine, "/>") && Extensions.IndexOfOrdinal(quickLine, "/>", ltIndex) == Extensions.LastIndexOfOrdinal(quickLine, "/>"))
														isEmptyXMLHierarchy = true;
												}
											}
											if (isEmptyXMLHierarchy)
												break;
										}
									} finally
									{
										RestoreXmlPunctuation(ref quickLine);
									}
								}
							}
						}
					}

					if (!lineContDone)
					{
						// A blank line, or one holding only NUL characters, is counted in
						// emptyLines and emitted as an empty line.
						if (quickLine.Trim().Length == 0)
						{
							emptyLines++;
							goto EndLineEvaluation;
						}
						string trimStartLine = quickLine.Trim();
						if (trimStartLine.Trim('\0').Length == 0)
						{
							quickLine = "";
							emptyLines++;
							goto EndLineEvaluation;
						}
					}
					// A line that continues implicitly, by the rules of
					// IsImplicitLineContinuation, is stored with a trailing space and joined to
					// the next line on the next pass; lines that stringConcatJoined left unjoined
					// above skip this check.
					if (!stringConcatJoined && LineContinuationHelper.IsImplicitLineContinuation(quickLine, lines, i, ref joinedIsVersion, ref joinedNonGluedTag, handleCommentBlocks))
					{
						multiLineContinuation = true;
						lineBeforeMultiLineSplit = quickLine + " ";
						continue;
					}
					// Updated so the catch block emits the joined line rather than only its first
					// piece.
					StatusList.ORIGINAL_LINE_Text = quickLine;
					StringReplacements.ApplyBeforeConversionLine(ref quickLine);
					// A line that becomes empty after StringReplacements.ApplyBeforeConversionLine produces no output line.
					if (quickLine.Trim().Length == 0)
						continue;

					SharedHelpers.NormalizeQuotes(ref quickLine);

					// Fragments pass through CommentOutIfNotCode, and when it returns true the
					// rewrites are skipped; whole files are always rewritten.
					if (!isFragment || !GlobalMembers.CommentOutIfNotCode(ref quickLine))
					{
						// "Assembly :" is joined into "Assembly:" so the colon split below
						// recognises assembly attribute targets.
						StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "Assembly :", "Assembly:", false);

						// spacing around '=' comparisons:
						if (quickLine.IndexOf('=') > -1)
						{
							if (StringFunctions.IndexOfUnqualifiedWordChecked(quickLine, "True", 0, false) > -1)
							{
								StringFunctions.ReplaceWord(ref quickLine, "=True", " = True", true, true, false);
								StringFunctions.ReplaceWord(ref quickLine, ": = True", ":=True", true, true, false);
								StringFunctions.ReplaceWord(ref quickLine, "  = True", " = True", true, true, false);
								StringFunctions.ReplaceWord(ref quickLine, " =True", " = True", true, true, false);
							}
							if (StringFunctions.IndexOfUnqualifiedWordChecked(quickLine, "False", 0, false) > -1)
							{
								StringFunctions.ReplaceWord(ref quickLine, "=False", " = False", true, true, false);
								StringFunctions.ReplaceWord(ref quickLine, ": = False", ":=False", true, true, false);
								StringFunctions.ReplaceWord(ref quickLine, "  = False", " = False", true, true, false);
								StringFunctions.ReplaceWord(ref quickLine, " =False", " = False", true, true, false);
							}
							if (StringFunctions.IndexOfUnqualifiedWordChecked(quickLine, "Nothing", 0, false) > -1)
							{
								StringFunctions.ReplaceWord(ref quickLine, "=Nothing", " = Nothing", true, true, false);
								StringFunctions.ReplaceWord(ref quickLine, ": = Nothing", ":=Nothing", true, true, false);
								StringFunctions.ReplaceWord(ref quickLine, "  = Nothing", " = Nothing", true, true, false);
								StringFunctions.ReplaceWord(ref quickLine, " =Nothing", " = Nothing", true, true, false);
							}
							// Count and Length compared with 0 get single spaces around the
							// operator.
							if (quickLine.IndexOf('0') > -1)
							{
								if (StringFunctions.IndexOfWordChecked(quickLine, "Count", 0, false) > -1)
								{
									StringFunctions.ReplaceWord(ref quickLine, "Count=0", "Count = 0", true, true, false);
									StringFunctions.ReplaceWord(ref quickLine, "Count =0", "Count = 0", true, true, false);
									StringFunctions.ReplaceWord(ref quickLine, "Count= 0", "Count = 0", true, true, false);
								}
								if (StringFunctions.IndexOfWordChecked(quickLine, "Length", 0, false) > -1)
								{
									StringFunctions.ReplaceWord(ref quickLine, "Length=0", "Length = 0", true, true, false);
									StringFunctions.ReplaceWord(ref quickLine, "Length =0", "Length = 0", true, true, false);
									StringFunctions.ReplaceWord(ref quickLine, "Length= 0", "Length = 0", true, true, false);
								}
							}
						}
						// The same spacing for '<>' before True, False and Nothing, and for '<>'
						// and '>' before 0.
						if (quickLine.IndexOf('>') > -1)
						{
							if (StringFunctions.IndexOfUnqualifiedWordChecked(quickLine, "True", 0, false) > -1)
							{
								StringFunctions.ReplaceWord(ref quickLine, "<>True", " <> True", true, true, false);
								StringFunctions.ReplaceWord(ref quickLine, "  <> True", " <> True", true, true, false);
								StringFunctions.ReplaceWord(ref quickLine, " <>True", " <> True", true, true, false);
							}
							if (StringFunctions.IndexOfUnqualifiedWordChecked(quickLine, "False", 0, false) > -1)
							{
								StringFunctions.ReplaceWord(ref quickLine, "<>False", " <> False", true, true, false);
								StringFunctions.ReplaceWord(ref quickLine, "  <> False", " <> False", true, true, false);
								StringFunctions.ReplaceWord(ref quickLine, " <>False", " <> False", true, true, false);
							}
							if (StringFunctions.IndexOfUnqualifiedWordChecked(quickLine, "Nothing", 0, false) > -1)
							{
								StringFunctions.ReplaceWord(ref quickLine, "<>Nothing", " <> Nothing", true, true, false);
								StringFunctions.ReplaceWord(ref quickLine, "  <> Nothing", " <> Nothing", true, true, false);
								StringFunctions.ReplaceWord(ref quickLine, " <>Nothing", " <> Nothing", true, true, false);
							}
							if (quickLine.IndexOf('0') > -1)
							{
								if (StringFunctions.IndexOfWordChecked(quickLine, "Count", 0, false) > -1)
								{
									StringFunctions.ReplaceWord(ref quickLine, "Count<>0", "Count <> 0", true, true, false);
									StringFunctions.ReplaceWord(ref quickLine, "Count <>0", "Count <> 0", true, true, false);
									StringFunctions.ReplaceWord(ref quickLine, "Count<> 0", "Count <> 0", true, true, false);
									StringFunctions.ReplaceWord(ref quickLine, "Count>0", "Count > 0", true, true, false);
									StringFunctions.ReplaceWord(ref quickLine, "Count >0", "Count > 0", true, true, false);
									StringFunctions.ReplaceWord(ref quickLine, "Count> 0", "Count > 0", true, true, false);
								}
								if (StringFunctions.IndexOfWordChecked(quickLine, "Length", 0, false) > -1)
								{
									StringFunctions.ReplaceWord(ref quickLine, "Length<>0", "Length <> 0", true, true, false);
									StringFunctions.ReplaceWord(ref quickLine, "Length <>0", "Length <> 0", true, true, false);
									StringFunctions.ReplaceWord(ref quickLine, "Length<> 0", "Length <> 0", true, true, false);
									StringFunctions.ReplaceWord(ref quickLine, "Length>0", "Length > 0", true, true, false);
									StringFunctions.ReplaceWord(ref quickLine, "Length >0", "Length > 0", true, true, false);
									StringFunctions.ReplaceWord(ref quickLine, "Length> 0", "Length > 0", true, true, false);
								}
							}
						}
						GlobalMembers.RemoveSpacesBeforeParentheses(ref quickLine);
						if (App.TargetLanguage != CodeLanguage.JavaCode)
							StringFunctions.ReplaceUnqualifiedWord(ref quickLine, Keywords.Class + " MySettings", Keywords.Class + " Settings", false);

						// property modifiers:
						if (StringFunctions.IndexOfUnqualifiedWordChecked(quickLine, Keywords.Dim, 0, false) > -1)
						{
							StringFunctions.ReplaceUnqualifiedWord(ref quickLine, Keywords.Private + " " + Keywords.Dim, Keywords.Private, false);
							StringFunctions.ReplaceUnqualifiedWord(ref quickLine, Keywords.Dim + " " + Keywords.Private, Keywords.Private, false);
							StringFunctions.ReplaceUnqualifiedWord(ref quickLine, Keywords.Public + " " + Keywords.Dim, Keywords.Public, false);
							StringFunctions.ReplaceUnqualifiedWord(ref quickLine, Keywords.Dim + " " + Keywords.Public, Keywords.Public, false);
							StringFunctions.ReplaceUnqualifiedWord(ref quickLine, Keywords.Friend + " " + Keywords.Dim, Keywords.Friend, false);
							StringFunctions.ReplaceUnqualifiedWord(ref quickLine, Keywords.Dim + " " + Keywords.Friend, Keywords.Friend, false);
							StringFunctions.ReplaceUnqualifiedWord(ref quickLine, Keywords.Protected + " " + Keywords.Dim, Keywords.Protected, false);
							StringFunctions.ReplaceUnqualifiedWord(ref quickLine, Keywords.Dim + " " + Keywords.Protected, Keywords.Protected, false);
							StringFunctions.ReplaceUnqualifiedWord(ref quickLine, Keywords.Shared + " " + Keywords.Dim, Keywords.Shared, false);
							StringFunctions.ReplaceUnqualifiedWord(ref quickLine, Keywords.Dim + " " + Keywords.Shared, Keywords.Shared, false);
							StringFunctions.ReplaceUnqualifiedWord(ref quickLine, Keywords.WithEvents + " " + Keywords.Dim, Keywords.WithEvents, false);
							StringFunctions.ReplaceUnqualifiedWord(ref quickLine, Keywords.Dim + " " + Keywords.WithEvents, Keywords.WithEvents, false);
							StringFunctions.ReplaceUnqualifiedWord(ref quickLine, Keywords.ReadOnly + " " + Keywords.Dim, Keywords.ReadOnly, false);
							StringFunctions.ReplaceUnqualifiedWord(ref quickLine, Keywords.Dim + " " + Keywords.ReadOnly, Keywords.ReadOnly, false);
							StringFunctions.ReplaceUnqualifiedWord(ref quickLine, Keywords.Shadows + " " + Keywords.Dim, Keywords.Shadows, false);
							StringFunctions.ReplaceUnqualifiedWord(ref quickLine, Keywords.Dim + " " + Keywords.Shadows, Keywords.Shadows, false);
						}
						if (!getBlockOpen && cGeneral2.LineIsEnumDeclaration(quickLine))
						{
							// An Enum with nothing before the keyword, or with Public, Private,
							// Friend, Protected or Protected Friend, opens the block; any other
							// prefix leaves getBlockOpen false. The block ends at a line that is
							// exactly End Enum, compared without regard to case.
							int indexOfGetAccessor = StringFunctions.IndexOfUnqualifiedWord(quickLine, Keywords.Enum, 0, false, false, false);
							string accessorModifier = quickLine.Substring(0, indexOfGetAccessor).Trim();
							if (accessorModifier.Length == 0 || StringFunctions.EqualsIgnoreCase(accessorModifier, Keywords.Public) || StringFunctions.EqualsIgnoreCase(accessorModifier, Keywords.Private) || StringFunctions.EqualsIgnoreCase(accessorModifier, Keywords.Friend) || StringFunctions.EqualsIgnoreCase(accessorModifier, Keywords.Protected) || StringFunctions.EqualsIgnoreCase(accessorModifier, Keywords.Protected + " " + Keywords.Friend))
								getBlockOpen = true;
						}
						else if (getBlockOpen && StringFunctions.EqualsIgnoreCase(quickLine.Trim(), Keywords.EndEnum))
						{
							getBlockOpen = false;
						}

						StringFunctions.ReplaceWord(ref quickLine, "( " + Keywords.Of, "(" + Keywords.Of, true);
						if (Extensions.StartsWith(quickLine.TrimStart(), '#'))
						{
							StatementConverter.ConvertDirective(ref quickLine);
							if (quickLine.Length == 0)
								continue;
							else if (App.TargetLanguage == CodeLanguage.CSharpCode || App.TargetLanguage == CodeLanguage.CPlusCode)
							{
								if (Extensions.StartsWithOrdinal(quickLine.TrimStart(), "#pragma warning") || Extensions.StartsWithOrdinal(quickLine.TrimStart(), "#pragma warning"))
									goto EndLineEvaluation;
								else if (App.TargetLanguage == CodeLanguage.CSharpCode)
								{
									if (Extensions.StartsWithOrdinal(quickLine.TrimStart(), "#region"))
										goto EndLineEvaluation;
									else if (Extensions.StartsWithOrdinal(quickLine.TrimStart(), "#endregion"))
										goto EndLineEvaluation;
								}
								else if (App.TargetLanguage == CodeLanguage.CPlusCode)
								{
									if (Extensions.StartsWithOrdinal(quickLine.TrimStart(), "#pragma region") || Extensions.StartsWithOrdinal(quickLine.TrimStart(), "#pragma endregion"))
										goto EndLineEvaluation;
								}
							}
						}
						// Not done on joined XML literals, whose text may contain the words If,
						// Then and Else.
						if (!xmlLiteralJoined)
							SplitSingleLineIf(ref quickLine, ref begIndex, lines);

						// statements separated by colons:
						FrameworkTypeInfo.ConvertInterpolatedStrings(ref quickLine);
						// A colon inside angle brackets, such as an attribute target, is not
						// treated as a statement separator.
						var colonIndex = StringFunctions.IndexOfInCode(quickLine, ':', 0, false);
						if (colonIndex > 0 && !xmlLiteralJoined && !BracketHelper.IsInsideBrackets(quickLine, colonIndex, BracketType.Angle))
						{
							// A trailing colon after an identifier that is not a keyword and not
							// rejected by NumberUtilities.IsIntegerLiteral is a label and is kept. In all other cases
							// it is removed.
							if (colonIndex == quickLine.Length - 1)
							{
								var labelVal = quickLine.Substring(0, colonIndex).Trim();
								if ((!IdentifierHelper.IsValidIdentifier(labelVal) || C_Sharp_Keywords.IsVisualBasicKeyword(labelVal)) && !NumberUtilities.IsIntegerLiteral(labelVal))
									quickLine = quickLine.TrimEnd(':').TrimEnd();
							}
							else if (StringFunctions.IndexOfInCode(quickLine, "Assembly:", 0) == -1 && StringFunctions.NextNonWhitespaceChar(quickLine, colonIndex + 1) != '=' && !cGeneral2.PositionIsInsideDateLiteral(quickLine, colonIndex))
							{
								bool cont = false;
								string afterColon = quickLine.Substring(colonIndex + 1).Trim();
								var prevPart = quickLine.Substring(0, colonIndex).TrimEnd();
								// A Dim whose statement after the colon assigns the declared name
								// is merged: "Dim x As Integer : x = 5" loses the second x and the
								// colon and, after CollapseSpaces, reads "Dim x As Integer = 5".
								// When no separating colon is left, cont stops the split below.
								if (StringFunctions.StartsWithWord(quickLine.TrimStart(), Keywords.Dim, false, false) && prevPart.IndexOf('=') == -1)
								{
									int getValIndex = StringFunctions.IndexOfUnqualifiedWord(quickLine, Keywords.Dim, 0, false, false, false);
									string accessor = IdentifierHelper.GetLeadingIdentifier(quickLine.Substring(getValIndex + Keywords.Dim.Length));
									if (Extensions.StartsWithOrdinal(Extensions.RemoveWhiteSpace(afterColon), accessor + "="))
									{
										int accessorIndex = Extensions.IndexOfOrdinal(quickLine, accessor, colonIndex);
										quickLine = quickLine.Remove(accessorIndex, accessor.Length);
										quickLine = quickLine.Remove(colonIndex, 1);
										StringFunctions.CollapseSpaces(ref quickLine);
										colonIndex = StringFunctions.IndexOfInCode(quickLine, ':', 0, false);
										if (colonIndex > -1 && StringFunctions.NextNonWhitespaceChar(quickLine, colonIndex + 1) != '=' && !cGeneral2.PositionIsInsideDateLiteral(quickLine, colonIndex))
											afterColon = quickLine.Substring(colonIndex + 1).Trim();
										else
											cont = true;
									}
								}
								if (!cont)
								{
									// Otherwise the statement is split: a valid non-keyword
									// identifier before the colon is a label and keeps its colon,
									// so "Start: x = 1" becomes "Start:" and "x = 1"; else the
									// colon is dropped. The rest is inserted as the next line with
									// the same indentation, and an End If loses one indent level.
									if (IdentifierHelper.IsValidIdentifier(prevPart.Trim()) && !C_Sharp_Keywords.IsVisualBasicKeyword(prevPart.Trim()))
										quickLine = quickLine.Substring(0, colonIndex + 1);
									else
										quickLine = quickLine.Substring(0, colonIndex).TrimEnd(' ');
									string addedLine = StringFunctions.GetLeadingWhitespace(quickLine) + afterColon;
									if (afterColon == Keywords.EndIf && Extensions.StartsWithOrdinal(addedLine, SharedHelpers.Indent))
										addedLine = addedLine.Substring(SharedHelpers.Indent.Length);
									begIndex++;
									lines.Insert(begIndex, addedLine);
								}
							}
						}
						// Modifiers are moved, XML axis properties rewritten and keywords escaped
						// in this order, so keyword escaping sees Attribute(...), Elements(...)
						// and Descendants(...) rather than the .@ and .< forms.
						MoveModifiersToFront(ref quickLine);
						ConvertXmlAxisProperties(ref quickLine);
						EscapeKeywordIdentifiers(ref quickLine);

						// hexadecimal, octal and binary literals:
						if (quickLine.IndexOf('&') > -1)
						{
							if (StringFunctions.IndexOfInCode(quickLine, "&H", 0, true, false, false) > -1)
							{
								StringFunctions.ReplaceWord(ref quickLine, "&H", "0x", true, true, false);

								// remove VB type characters such as in 0x0001I and 0x0001S
								int hexIndex = -1;
								while ((hexIndex = StringFunctions.IndexOfInCode(quickLine, "0x", hexIndex + 1, true, true, false)) > -1)
								{
									int hexLen = NumberUtilities.GetCHexLiteralLength(quickLine.Substring(hexIndex));
									if (quickLine.Length > hexIndex + hexLen)
									{
										var hexEnd = hexIndex + hexLen;
										var mark = quickLine[hexEnd].ToString().ToUpper();
										if (mark == "I" || mark == "S")
											quickLine = quickLine.Remove(hexEnd, 1);
									}
								}
							}
							if (StringFunctions.IndexOfInCode(quickLine, "&O", 0, true, false, false) > -1)
							{
								int octalIndex = -1;
								// Each octal literal "&O17" is replaced by the hex text that
								// NumberUtilities.OctalToHex produces for its digits.
								while ((octalIndex = StringFunctions.IndexOfInCode(quickLine, "&O", octalIndex + 1, true, false, false)) > 0)
								{
									var exSt = NumberUtilities.GetOctalDigits(quickLine, octalIndex + 2);
									StringFunctions.ReplaceAt(ref quickLine, octalIndex, "&O".Length + exSt.Length, "0x" + NumberUtilities.OctalToHex(exSt));
								}
							}
							if (StringFunctions.IndexOfInCode(quickLine, "&B", 0, true, false, false) > -1)
							{
								// Only the first binary digit is part of the match, so the rest of
								// the literal follows unchanged after "0b0" or "0b1".
								StringFunctions.ReplaceWord(ref quickLine, "&B0", "0b0", true, true, false);
								StringFunctions.ReplaceWord(ref quickLine, "&B1", "0b1", true, true, false);
							}
							// "&" used as a string concatenation operator without spaces, as in "a"&b&c
							if (quickLine.IndexOf('&') > -1)
							{
								// A space is put after every '&' directly followed by an
								// identifier start or a digit, so "a"&b becomes "a"& b; 'O' and
								// 'o' are excluded so an &O literal not rewritten above keeps its
								// form.
								int ampIndex = -1;
								while ((ampIndex = StringFunctions.IndexOfInCode(quickLine, '&', ampIndex + 1, false)) > -1)
								{
									if (ampIndex < quickLine.Length - 1)
									{
										if (IdentifierHelper.IsIdentifierStart(quickLine[ampIndex + 1]) || char.IsDigit(quickLine[ampIndex + 1]))
										{
											if (quickLine[ampIndex + 1] != 'O' && quickLine[ampIndex + 1] != 'o')
												quickLine = quickLine.Insert(ampIndex + 1, " ");
										}
									}
								}
							}
						}

						// Global qualification:
						if (quickLine.IndexOf('.') > -1)
						{
							// For C++ and Java every Global. qualifier is removed, except in a
							// Namespace Global. statement: that one is renamed to xGlobal. during
							// the removal and renamed back afterwards.
							if (App.TargetLanguage == CodeLanguage.CPlusCode || App.TargetLanguage == CodeLanguage.JavaCode)
							{
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "Global .", "Global.", true);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "Namespace Global.", "Namespace xGlobal.", false);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "Global.", "", true);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "Namespace xGlobal.", "Namespace Global.", false);
							}
							// For all targets, Global. in front of Microsoft.VisualBasic. is
							// dropped.
							StringFunctions.ReplaceWord(ref quickLine, "Global.Microsoft.VisualBasic.", "Microsoft.VisualBasic.", true, true, false);
						}

						// integer division assignment:
						if (quickLine.IndexOf('\\') > -1)
						{
							int opIndex = StringFunctions.IndexOfInCode(quickLine, "\\=", 0, false, true, false);
							// Compound integer division is expanded. For example, "a \= b + 1" becomes
							// "a = a \ (b + 1)". This is skipped on operator overload lines.
							if (opIndex > -1 && StringFunctions.IndexOfInCode(quickLine, Keywords.Operator + " \\", 0) == -1 && StringFunctions.IndexOfInCode(quickLine, Keywords.Operator + "\\", 0) == -1)
							{
								// GetLastExpression gives the target left of the operator; the
								// right side is wrapped in parentheses unless it is a simple
								// identifier or a number, so a \= 2 becomes a = a \ 2 without
								// them.
								string rightPart2 = GlobalMembers.GetLastExpression(quickLine, opIndex, OperatorPrecedence.None).Trim();
								string divisor = quickLine.Substring(opIndex + "\\=".Length).Trim();
								StringFunctions.ReplaceAt(ref quickLine, opIndex, quickLine.Length - opIndex, " = " + rightPart2 + " \\ " + (IdentifierHelper.IsSimpleIdentifier(divisor) || NumberUtilities.IsNumber(divisor) ? divisor : "(" + divisor + ")"));
								StringFunctions.CollapseSpaces(ref quickLine);
							}
						}

						// exponentiation:
						if (quickLine.IndexOf('^') > -1)
						{
							// On an operator overload line for '^' nothing is rewritten and a
							// status message reports that overloading exponentiation has no
							// equivalent.
							bool setStatement = StringFunctions.IndexOfInCode(quickLine, Keywords.Operator + " ^", 0) > -1 || StringFunctions.IndexOfInCode(quickLine, Keywords.Operator + "^", 0) > -1;
							if (!setStatement)
							{
								// Same as above for "^=": "a ^= b + 1" becomes "a = a ^ (b + 1)", and then
								// '^' becomes a System.Math.Pow call.
								int opIndex = StringFunctions.IndexOfInCode(quickLine, "^=", 0, false, true, false);
								if (opIndex > -1)
								{
									string rightPart = GlobalMembers.GetLastExpression(quickLine, opIndex, OperatorPrecedence.None).Trim();
									string exponent = quickLine.Substring(opIndex + "^=".Length).Trim();
									StringFunctions.ReplaceAt(ref quickLine, opIndex, quickLine.Length - opIndex, " = " + rightPart + " ^ " + (IdentifierHelper.IsSimpleIdentifier(exponent) || NumberUtilities.IsNumber(exponent) ? exponent : "(" + exponent + ")"));
									StringFunctions.CollapseSpaces(ref quickLine);
								}
								DorbevoObjectConversionAssistant.ConvertOperatorToCall(ref quickLine, "^", "System.Math.Pow", "", true, Keywords.Operator);
							}
							if (setStatement)
							{
								StatusList.AddAStatusMessage(ConversionNote.NoEquivalentToOverloadingExponentiationOperator);
							}
						}

						if (getBlockOpen)
						{
							// Inside an Enum block only CType calls are shortened, and a line
							// starting with '<' is passed to ConvertExpressions, whose enclosed
							// comment joins the trailing comment.
							ConvertCTypeToConversionFunctions(ref quickLine);
							if (Extensions.StartsWith(quickLine.TrimStart(), '<'))
							{
								StatementConverter.ConvertExpressions(ref quickLine, out var enclosedComment);
								if (enclosedComment.Length > 0)
									singleLineComment += enclosedComment;
							}
						}
						else
						{
							// conversions of True to numeric types:
							if (quickLine.IndexOf('(') > -1 && StringFunctions.IndexOfUnqualifiedWordChecked(quickLine, "True", 0, false) > -1)
							{
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CShort(True)", "-1", true);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CInt(True)", "-1", true);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CLng(True)", "-1", true);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CSByte(True)", "-1", true);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CDec(True)", "-1", true);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CDbl(True)", "-1", true);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CSng(True)", "-1", true);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CUShort(True)", "UShort.MaxValue", true);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CUInt(True)", "UInteger.MaxValue", true);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CULng(True)", "ULong.MaxValue", true);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CByte(True)", "Byte.MaxValue", true);

								if (StringFunctions.IndexOfUnqualifiedWordChecked(quickLine, "CType", 0, false) > -1)
								{
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(True, Short)", "-1", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(True, Int16)", "-1", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(True, System.Int16)", "-1", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(True, Integer)", "-1", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(True, Int32)", "-1", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(True, System.Int32)", "-1", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(True, Long)", "-1", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(True, Int64)", "-1", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(True, System.Int64)", "-1", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(True, SByte)", "-1", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(True, System.SByte)", "-1", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(True, Decimal)", "-1", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(True, System.Decimal)", "-1", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(True, Double)", "-1", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(True, System.Double)", "-1", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(True, Single)", "-1", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(True, System.Single)", "-1", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(True, UShort)", "UShort.MaxValue", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(True, UInt16)", "UShort.MaxValue", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(True, System.UInt16)", "UShort.MaxValue", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(True, UInteger)", "UInteger.MaxValue", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(True, UInt32)", "UInteger.MaxValue", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(True, System.UInt32)", "UInteger.MaxValue", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(True, ULong)", "ULong.MaxValue", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(True, UInt64)", "ULong.MaxValue", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(True, System.UInt64)", "ULong.MaxValue", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(True, Byte)", "Byte.MaxValue", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(True, System.Byte)", "Byte.MaxValue", true);
								}
							}

							// conversions of False to numeric types:
							if (quickLine.IndexOf('(') > -1 && StringFunctions.IndexOfUnqualifiedWordChecked(quickLine, "False", 0, false) > -1)
							{
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CShort(False)", "0", true);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CUShort(False)", "0", true);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CInt(False)", "0", true);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CUInt(False)", "0", true);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CLng(False)", "0", true);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CULng(False)", "0", true);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CSByte(False)", "0", true);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CByte(False)", "0", true);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CDec(False)", "0", true);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CDbl(False)", "0", true);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CSng(False)", "0", true);

								if (StringFunctions.IndexOfUnqualifiedWordChecked(quickLine, "CType", 0, false) > -1)
								{
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(False, Short)", "0", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(False, UShort)", "0", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(False, Int16)", "0", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(False, System.Int16)", "0", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(False, UInt16)", "0", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(False, System.UInt16)", "0", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(False, Integer)", "0", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(False, UInteger)", "0", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(False, Int32)", "0", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(False, System.Int32)", "0", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(False, UInt32)", "0", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(False, System.UInt32)", "0", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(False, Long)", "0", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(False, ULong)", "0", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(False, Int64)", "0", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(False, System.Int64)", "0", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(False, UInt64)", "0", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(False, System.UInt64)", "0", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(False, SByte)", "0", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(False, System.SByte)", "0", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(False, Byte)", "0", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(False, System.Byte)", "0", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(False, Decimal)", "0", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(False, System.Decimal)", "0", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(False, Double)", "0", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(False, System.Double)", "0", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(False, Single)", "0", true);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(False, System.Single)", "0", true);
								}
							}
							// Only a status message is added; the line is still converted.
							if (IsVB6Statement(quickLine))
								StatusList.AddAStatusMessage(ConversionNote.AppConvertsFromVBDotNetNotVB6);
							// The comment text ConvertExpressions returns is added to the line's
							// trailing comment.
							StatementConverter.ConvertExpressions(ref quickLine, out var enclosedComment);
							if (enclosedComment.Length > 0)
								singleLineComment += enclosedComment;

							// CObj becomes a cast to the target's object type: Object for Java,
							// object for C#, Object^ for C++.
							if (App.TargetLanguage == CodeLanguage.JavaCode)
								DorbevoObjectConversionAssistant.ConvertFunctionToCast(ref quickLine, "CObj", "Object");
							else if (App.TargetLanguage == CodeLanguage.CSharpCode)
								DorbevoObjectConversionAssistant.ConvertFunctionToCast(ref quickLine, "CObj", "object");
							else if (App.TargetLanguage == CodeLanguage.CPlusCode)
								DorbevoObjectConversionAssistant.ConvertFunctionToCast(ref quickLine, "CObj", "Object^");

							// Order matters: ConvertDictionaryAccess turns a?!b into a?["b"]
							// before ConvertNullConditionalOperators looks at '?' before '[', and
							// ConvertNullableTypes leaves '?.' and '?[' alone for that later call.
							ConvertDictionaryAccess(ref quickLine);
							ConvertNullableTypes(ref quickLine);
							ConvertNullConditionalOperators(ref quickLine);
							// Runs last in this group and doubles backslashes inside string
							// literals.
							_g1504(ref quickLine);

							// XML literals:
							if (App.TargetLanguage != CodeLanguage.JavaCode && !Extensions.StartsWith(quickLine.TrimStart(), '<'))
							{
								try
								{
									ConvertXmlLiterals(ref quickLine);
								} finally
								{
									quickLine = quickLine.Replace(QuotePairPlaceholder, "\"\"");
									quickLine = quickLine.Replace(QuotePlaceholder, "\"");
								}
							}

							// whitespace fixing:
							StringFunctions.ReplaceWord(ref quickLine, "{ }", "{}", true, false, true);
							if (quickLine.IndexOf('(') > -1)
							{
								StringFunctions.ReplaceWord(ref quickLine, "(of ", "(Of ", true, false, true);
							}
							StringFunctions.ReplaceWord(ref quickLine, "< >", "<>", true, false, true);
							if (quickLine.IndexOf('=') > -1)
							{
								// =< and => become <= and >=; the next step puts back =<% so that
								// an embedded expression survives: x =<%= y %> first becomes x
								// <=%= y %> and is then restored.
								StringFunctions.ReplaceWord(ref quickLine, "=<", "<=", true, false, true);
								StringFunctions.ReplaceWord(ref quickLine, "<=%", "=<%", true, false, true);
								StringFunctions.ReplaceWord(ref quickLine, "=>", ">=", true, false, true);
								StringFunctions.ReplaceWord(ref quickLine, "< =", "<=", true, false, true);
								StringFunctions.ReplaceWord(ref quickLine, "> =", ">=", true, false, true);
								StringFunctions.ReplaceWord(ref quickLine, ": =", ":=", true, false, true);
							}
							// Spaces inside parentheses and before commas are removed, and a space
							// is put back between ')' and As.
							StringFunctions.ReplaceWord(ref quickLine, ") (", ")(", true, false, true);
							StringFunctions.ReplaceWord(ref quickLine, "( ", "(", true, false, true);
							StringFunctions.ReplaceWord(ref quickLine, " )", ")", true, false, true);
							StringFunctions.ReplaceWord(ref quickLine, " ,", ",", true, false, true);
							StringFunctions.ReplaceWord(ref quickLine, ")" + Keywords.As, ") " + Keywords.As, true);

							// casing of well-known names:
							if (quickLine.IndexOf('.') > -1)
							{
								// Find and replace texts are identical, so these calls can only
								// change a match whose letter case differs from the given text.
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "System.EventArgs", "System.EventArgs", false);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "String.Empty", "String.Empty", true);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "Boolean.FalseString", "Boolean.FalseString", true);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "Boolean.TrueString", "Boolean.TrueString", true);
								if (StringFunctions.IndexOfWordChecked(quickLine, "Convert", 0, false) > -1)
								{
									StringFunctions.ReplaceWord(ref quickLine, "Convert.ToInt16", "Convert.ToInt16", true);
									StringFunctions.ReplaceWord(ref quickLine, "Convert.ToInt32", "Convert.ToInt32", true);
									StringFunctions.ReplaceWord(ref quickLine, "Convert.ToInt64", "Convert.ToInt64", true);
									StringFunctions.ReplaceWord(ref quickLine, "Convert.ToUInt16", "Convert.ToUInt16", true);
									StringFunctions.ReplaceWord(ref quickLine, "Convert.ToUInt32", "Convert.ToUInt32", true);
									StringFunctions.ReplaceWord(ref quickLine, "Convert.ToUInt64", "Convert.ToUInt64", true);
									StringFunctions.ReplaceWord(ref quickLine, "Convert.ToString", "Convert.ToString", true);
									StringFunctions.ReplaceWord(ref quickLine, "Convert.ToDecimal", "Convert.ToDecimal", true);
									StringFunctions.ReplaceWord(ref quickLine, "Convert.ToBoolean", "Convert.ToBoolean", true);
									StringFunctions.ReplaceWord(ref quickLine, "Convert.ToDouble", "Convert.ToDouble", true);
									StringFunctions.ReplaceWord(ref quickLine, "Convert.ToSingle", "Convert.ToSingle", true);
									StringFunctions.ReplaceWord(ref quickLine, "Convert.ToByte", "Convert.ToByte", true);
									StringFunctions.ReplaceWord(ref quickLine, "Convert.ToSByte", "Convert.ToSByte", true);
									StringFunctions.ReplaceWord(ref quickLine, "Convert.ToChar", "Convert.ToChar", true);
									StringFunctions.ReplaceWord(ref quickLine, "Convert.ToDateTime", "Convert.ToDateTime", true);
								}
								StringFunctions.ReplaceWord(ref quickLine, "console.", "Console.", true);
								StringFunctions.ReplaceWord(ref quickLine, ".writeline(", ".WriteLine(", true);
								StringFunctions.ReplaceWord(ref quickLine, ".readline()", ".ReadLine()", true);
								if (StringFunctions.IndexOfUnqualifiedWordChecked(quickLine, "System", 0, false) > -1)
								{
									StringFunctions.ReplaceWord(ref quickLine, "System.", "System.", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.CodeDom", "System.CodeDom", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Collections", "System.Collections", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Collections.Generic", "System.Collections.Generic", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.ComponentModel", "System.ComponentModel", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Configuration", "System.Configuration", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Data", "System.Data", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Design", "System.Design", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Diagnostics", "System.Diagnostics", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.DirectoryServices", "System.DirectoryServices", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Drawing", "System.Drawing", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.EnterpriseServices", "System.EnterpriseServices", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Globalization", "System.Globalization", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.IO", "System.IO", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Linq", "System.Linq", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Management", "System.Management", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Messaging", "System.Messaging", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Net", "System.Net", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Reflection", "System.Reflection", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Resources", "System.Resources", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Runtime", "System.Runtime", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Runtime.InteropServices", "System.Runtime.InteropServices", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Runtime.Remoting", "System.Runtime.Remoting", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Runtime.Serialization", "System.Runtime.Serialization", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Security", "System.Security", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.ServiceProcess", "System.ServiceProcess", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Text", "System.Text", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Threading", "System.Threading", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Threading.Tasks", "System.Threading.Tasks", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Timers", "System.Timers", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Web", "System.Web", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Web.Services", "System.Web.Services", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Web.UI", "System.Web.UI", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Windows", "System.Windows", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Windows.Forms", "System.Windows.Forms", true);
									StringFunctions.ReplaceWord(ref quickLine, "System.Xml", "System.Xml", true);
								}
							}

							// spacing after operator overload keyword:
							if (StringFunctions.IndexOfUnqualifiedWordChecked(quickLine, Keywords.Operator, 0, false) > -1)
							{
								// A space is put between the Operator keyword and the symbol of an
								// overloaded operator.
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, Keywords.Operator + "&", Keywords.Operator + " &", false);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, Keywords.Operator + "^", Keywords.Operator + " ^", false);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, Keywords.Operator + "+", Keywords.Operator + " +", false);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, Keywords.Operator + "-", Keywords.Operator + " -", false);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, Keywords.Operator + "*", Keywords.Operator + " *", false);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, Keywords.Operator + "/", Keywords.Operator + " /", false);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, Keywords.Operator + "\\", Keywords.Operator + " \\", false);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, Keywords.Operator + "=", Keywords.Operator + " =", false);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, Keywords.Operator + "<", Keywords.Operator + " <", false);
								StringFunctions.ReplaceUnqualifiedWord(ref quickLine, Keywords.Operator + ">", Keywords.Operator + " >", false);
							}

							// conversions of an empty string to a character:
							if (quickLine.IndexOf('(') > -1)
							{
								if (Extensions.IndexOfOrdinal(quickLine, "\"") > -1)
								{
									// CChar, Convert.ToChar and CType to Char of an empty string
									// become vbNullChar.
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CChar(\"\")", "vbNullChar", true, false, false);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "System.Convert.ToChar(\"\")", "vbNullChar", true, false, false);
									StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "Convert.ToChar(\"\")", "vbNullChar", true, false, false);

									if (StringFunctions.IndexOfUnqualifiedWordChecked(quickLine, "CType", 0, false) > -1)
									{
										StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(\"\", Char)", "vbNullChar", true, false, false);
										StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(\"\",Char)", "vbNullChar", true, false, false);
										StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(\"\", System.Char)", "vbNullChar", true, false, false);
										StringFunctions.ReplaceUnqualifiedWord(ref quickLine, "CType(\"\",System.Char)", "vbNullChar", true, false, false);
									}
								}

								// Remaining two-argument CType calls to common types become the
								// short conversion functions.
								ConvertCTypeToConversionFunctions(ref quickLine);
							}
							// A Next with several counters gets one bare Next line per comma
							// inserted after it, with the same indentation; the line itself is
							// left as it is, so "Next j, i" is followed by one extra "Next".
							if (StringFunctions.StartsWithWord(quickLine.TrimStart(), Keywords.Next) && !StringFunctions.EqualsIgnoreCase(quickLine.Trim(), Keywords.Next))
							{
								int methodPost = StringFunctions.IndexOfUnqualifiedWord(quickLine, Keywords.Next, 0, false, false, false);
								int argStart = methodPost + Keywords.Next.Length;
								string postArgs = quickLine.Substring(argStart).Trim();
								int comCount = StringFunctions.CountOccurrences(postArgs, ',', false);
								if (comCount > 0)
								{
									for (int j = 1; j <= comCount; j++)
									{
										begIndex++;
										lines.Insert(begIndex, StringFunctions.GetLeadingWhitespace(quickLine) + Keywords.Next);
									}
								}
							}
						}
					}
				}
			// Every path that finishes a line meets here. ClearTempValue may ask for the line to
			// run again: the text replaces lines[i] and i is decremented, so the next pass
			// reprocesses it and nothing is emitted now.
			EndLineEvaluation:
				if (commentReplacementState != null)
				{
					ASPcode.ClearTempValue(ref quickLine, commentReplacementState, out var cont);
					if (cont)
					{
						lines[i] = quickLine;
						i--;
						continue;
					}
				}
				// Messages gathered for this line go into targCode before the line itself; the
				// very first line is appended without a leading line break.
				StatusList.InsertStatusMessageAtBeginningOfText(targCode);
				if (targCode.Length == 0)
					targCode.Append(quickLine);
				else
					targCode.Append(StringFunctions.NewLine + quickLine);

				// The trailing comment cut off earlier is appended after " //" unless
				// ApplyBeforeConversionLine leaves it empty.
				if (singleLineComment.Length > 0)
				{
					StringReplacements.ApplyBeforeConversionLine(ref singleLineComment);
					if (singleLineComment.Length > 0)
					{
						targCode.Append(" //" + singleLineComment);
						singleLineComment = "";
					}
				}
			} catch
			{
				StatusList.FilterMessagesFlag = false;
				StatusList.AddAStatusMessage(targCode, ConversionErrorLogger.LogType.ToDo, "The following line could not be converted:");
				targCode.Append(StringFunctions.NewLine + StatusList.ORIGINAL_LINE_Text);
			}
		}

		// A continuation still open at the end of the input is written out as the stored text plus
		// the last line read.
		if (multiLineContinuation)
		{
			StatusList.InsertStatusMessageAtBeginningOfText(targCode);
			targCode.Append(StringFunctions.NewLine + lineBeforeMultiLineSplit + quickLine.Trim());
		}
		// lines.Count includes inserted lines and "ignore" lines; only blank and ordinary comment
		// lines are subtracted.
		lineCount = lines.Count - (emptyLines + emptyCommentLines);
		// The step is logged under "snippet" when no file name is given.
		ConversionLog.RecordStep(fileName.Length > 0 ? fileName : "snippet", Environment.TickCount - startTime, "CP");
		return targCode.ToString();
	}

	internal static void _g1504(ref string line)
	{
		// Doubles each backslash inside a string literal: starting at -2 makes the first search
		// begin at 0, and stepping by 2 skips the backslash just inserted. Nothing is doubled when
		// the line's last literal, as IndexOfTrailingStringLiteral finds it, is a marked
		// multi-line literal, which becomes a verbatim string where backslash is no escape.
		int backSlash = -2;
		while ((backSlash = line.IndexOf('\\', backSlash + 2)) > 0)
		{
			if (StringFunctions.IsInsideQuotes(line, backSlash))
			{
				var quotePos = StringFunctions.IndexOfTrailingStringLiteral(line);
				if (!Copyright_LorriVik_g1505(line, quotePos))
					StringFunctions.ReplaceAt(ref line, backSlash, 1, "\\\\");
			}
		}
	}

	internal static bool Copyright_LorriVik_g1505(string line, int quoteIndex)
	{
		// True when the text right after the quote at quoteIndex starts with MultilineOpenTag, the
		// mark put after the opening quote of a literal that spans lines; a negative quoteIndex
		// gives false.
		return quoteIndex > -1 && Extensions.StartsWithOrdinal(line.Substring(quoteIndex + 1), MultilineOpenTag);
	}

	private static void ConvertCTypeToConversionFunctions(ref string line)
	{
		// Replaces a two-argument CType to a common type, matched by lower-cased type name, with
		// the matching short function; other types and argument counts are left. The search
		// resumes just after the rewritten call's start, so CType(CType(a, Long), Integer) becomes
		// CInt(CType(a, Long)) and then CInt(CLng(a)).
		if (line.IndexOf('(') > -1)
		{
			int ctIndex = -1;
			while ((ctIndex = StringFunctions.IndexOfUnqualifiedWord(line, "CType(", ctIndex + 1, false, false, false)) > -1)
			{
				int openIndex = line.IndexOf('(', ctIndex);
				int closeIndex = BracketHelper.FindMatchingClose(line, openIndex, BracketType.Round);
				if (closeIndex > -1)
				{
					string content = BracketHelper.GetBracketContents(line, openIndex, closeIndex).Trim();
					var ctArgs = StringFunctions.SplitOutsideBrackets(content, ',', false);
					if (ctArgs.Length == 2)
					{
						var targetType = ctArgs[1].Trim().ToLower();
						switch (targetType)
						{
							case "integer":
							case "int32":
							case "system.int32":
								StringFunctions.ReplaceAt(ref line, ctIndex, 1 + closeIndex - ctIndex, "CInt(" + ctArgs[0].Trim() + ")");
								break;
							case "long":
							case "int64":
							case "system.int64":
								StringFunctions.ReplaceAt(ref line, ctIndex, 1 + closeIndex - ctIndex, "CLng(" + ctArgs[0].Trim() + ")");
								break;
							case "short":
							case "int16":
							case "system.int16":
								StringFunctions.ReplaceAt(ref line, ctIndex, 1 + closeIndex - ctIndex, "CShort(" + ctArgs[0].Trim() + ")");
								break;
							case "uinteger":
							case "uint32":
							case "system.uint32":
								StringFunctions.ReplaceAt(ref line, ctIndex, 1 + closeIndex - ctIndex, "CUInt(" + ctArgs[0].Trim() + ")");
								break;
							case "ulong":
							case "uint64":
							case "system.uint64":
								StringFunctions.ReplaceAt(ref line, ctIndex, 1 + closeIndex - ctIndex, "CULng(" + ctArgs[0].Trim() + ")");
								break;
							case "ushort":
							case "uint16":
							case "system.uint16":
								StringFunctions.ReplaceAt(ref line, ctIndex, 1 + closeIndex - ctIndex, "CUShort(" + ctArgs[0].Trim() + ")");
								break;
							case "double":
							case "system.double":
								StringFunctions.ReplaceAt(ref line, ctIndex, 1 + closeIndex - ctIndex, "CDbl(" + ctArgs[0].Trim() + ")");
								break;
							case "single":
							case "system.single":
								StringFunctions.ReplaceAt(ref line, ctIndex, 1 + closeIndex - ctIndex, "CSng(" + ctArgs[0].Trim() + ")");
								break;
							case "byte":
							case "system.byte":
								StringFunctions.ReplaceAt(ref line, ctIndex, 1 + closeIndex - ctIndex, "CByte(" + ctArgs[0].Trim() + ")");
								break;
							case "sbyte":
							case "system.sbyte":
								StringFunctions.ReplaceAt(ref line, ctIndex, 1 + closeIndex - ctIndex, "CSByte(" + ctArgs[0].Trim() + ")");
								break;
							case "string":
							case "system.string":
								StringFunctions.ReplaceAt(ref line, ctIndex, 1 + closeIndex - ctIndex, "CStr(" + ctArgs[0].Trim() + ")");
								break;
							case "boolean":
							case "system.boolean":
								StringFunctions.ReplaceAt(ref line, ctIndex, 1 + closeIndex - ctIndex, "CBool(" + ctArgs[0].Trim() + ")");
								break;
							case "char":
							case "system.char":
								StringFunctions.ReplaceAt(ref line, ctIndex, 1 + closeIndex - ctIndex, "CChar(" + ctArgs[0].Trim() + ")");
								break;
							case "date":
							case "datetime":
							case "system.datetime":
								StringFunctions.ReplaceAt(ref line, ctIndex, 1 + closeIndex - ctIndex, "CDate(" + ctArgs[0].Trim() + ")");
								break;
							case "decimal":
							case "system.decimal":
								StringFunctions.ReplaceAt(ref line, ctIndex, 1 + closeIndex - ctIndex, "CDec(" + ctArgs[0].Trim() + ")");
								break;
						}
					}
				}
			}
		}
	}

	private static bool IsVB6Statement(string line)
	{
		// Flags a statement from vb6Statements followed by an identifier, the lines BEGIN or
		// Unload Me, or VERSION at the very start of the untrimmed line followed by a digit.
		foreach (string statement in vb6Statements)
		{
			if (Extensions.StartsWithOrdinal(line.TrimStart(), statement + " "))
			{
				// The trimmed line starts with the word, so IndexOfOrdinal on the whole line finds
				// that same first occurrence.
				int stateIndex = Extensions.IndexOfOrdinal(line, statement);
				char nextCharAfterword = StringFunctions.NextNonWhitespaceChar(line, stateIndex + statement.Length);
				if (IdentifierHelper.IsIdentifierStart(nextCharAfterword))
					return true;
			}
		}
		if (line.Trim() == "BEGIN")
			return true;
		if (line.Trim() == "Unload Me")
			return true;
		if (Extensions.StartsWithOrdinal(line, "VERSION "))
		{
			int verIndex = Extensions.IndexOfOrdinal(line, "VERSION ");
			char nextCharAfterword = StringFunctions.NextNonWhitespaceChar(line, verIndex + "VERSION ".Length);
			if (char.IsDigit(nextCharAfterword))
				return true;
		}
		return false;
	}

	internal static void _g1506(ref string line)
	{
		// Rewrites concatenation for the target: character operands become strings, arithmetic
		// next to '&' is grouped in parentheses, numbers concatenated with '&' get ToString(), and
		// at the end every '&' becomes '+'. This first loop looks at each '+' and '&' outside
		// literals.
		int plusAmpIndex = -1;
		while ((plusAmpIndex = line.IndexOfAny(new char[2] { '+', '&'}, plusAmpIndex + 1)) > -1)
		{
			if (StringFunctions.IsInsideLiteral(line, plusAmpIndex))
				continue;
			if (plusAmpIndex > 0 && plusAmpIndex < line.Length - 1)
			{
				string rightPart = GlobalMembers.GetNextExpression(line, plusAmpIndex + 1, OperatorPrecedence.None).Trim();
				int rightIndPos = Extensions.IndexOfOrdinal(line, rightPart, plusAmpIndex + 1);
				bool rightHandNum = rightPart.Length > 0 && TypeInference.IsCharExpression(rightPart);
				// For a compound assignment, where '=' follows the operator, a character right
				// operand is made a string: a character literal loses its c suffix, "a"c becoming
				// "a", anything else gets .ToString(), and '+' becomes '&'.
				if (rightHandNum && StringFunctions.NextNonWhitespaceChar(line, plusAmpIndex + 1) == '=')
				{
					if (StringFunctions.IsCharStringLiteral(rightPart))
						StringFunctions.ReplaceAt(ref line, rightIndPos, rightPart.Length, rightPart.TrimEnd('c', 'C'));
					else
						StringFunctions.ReplaceAt(ref line, rightIndPos, rightPart.Length, rightPart + ".ToString()");
					if (line[plusAmpIndex] == '+')
						StringFunctions.ReplaceAt(ref line, plusAmpIndex, 1, "&");
				}
				else
				{
					string leftPart;
					bool leftHandNum;
					int leftIndPos;
					if (rightHandNum)
					{
						// When the right operand is a character, the left one is checked; if '&'
						// precedes it, it already belongs to a concatenation, so only '+' is
						// turned into '&'.
						leftPart = GlobalMembers.GetLastExpression(line, plusAmpIndex, OperatorPrecedence.None).Trim();
						leftIndPos = Extensions.LastIndexOfOrdinal(line, leftPart, plusAmpIndex - 1);
						if (leftIndPos > 0 && StringFunctions.PreviousNonWhitespaceChar(line, leftIndPos - 1) == '&')
						{
							if (line[plusAmpIndex] != '+')
								continue;
							StringFunctions.ReplaceAt(ref line, plusAmpIndex, 1, "&");
							continue;
						}
						leftHandNum = leftPart.Length > 0 && TypeInference.IsCharExpression(leftPart);
					}
					else
					{
						leftPart = "";
						leftIndPos = -1;
						leftHandNum = false;
					}
					// If either side is a character the operator becomes '&'; both sides are
					// converted to strings only when both are characters, right side first so
					// leftIndPos stays valid. plusAmpIndex grows by each inserted .ToString() so
					// the scan moves past text already handled.
					if (leftHandNum || rightHandNum)
					{
						if (line[plusAmpIndex] == '+')
							StringFunctions.ReplaceAt(ref line, plusAmpIndex, 1, "&");
					}
					if (leftHandNum)
					{
						if (rightHandNum)
						{
							if (StringFunctions.IsCharStringLiteral(rightPart))
								StringFunctions.ReplaceAt(ref line, rightIndPos, rightPart.Length, rightPart.TrimEnd('c', 'C'));
							else
							{
								StringFunctions.ReplaceAt(ref line, rightIndPos, rightPart.Length, rightPart + ".ToString()");
								plusAmpIndex += ".ToString()".Length;
							}
							if (StringFunctions.IsCharStringLiteral(leftPart))
								StringFunctions.ReplaceAt(ref line, leftIndPos, leftPart.Length, leftPart.TrimEnd('c', 'C'));
							else
							{
								StringFunctions.ReplaceAt(ref line, leftIndPos, leftPart.Length, leftPart + ".ToString()");
								plusAmpIndex += ".ToString()".Length;
							}
						}
					}
				}
			}
		}

		// Nothing more to do when no '&' remains in code.
		if (StringFunctions.IndexOfInCode(line, '&', 0, false) == -1)
			return;

		// enclose arithmetic operands next to a concatenation in parentheses:
		if (StringFunctions.IndexOfInCode(line, '+', 0, false) > -1)
		{
			int ampIndex = -1;
			while ((ampIndex = StringFunctions.IndexOfInCode(line, '&', ampIndex + 1, false)) > -1)
			{
				if (ampIndex == line.Length - 1)
					break;
				if (line[ampIndex + 1] == '=')
					continue;
				if (StringFunctions.LastIndexOfInCode(line, '+', ampIndex) > -1)
				{
					// A space is inserted before '&' if missing, and ampIndex moves with it.
					if (line[ampIndex - 1] != ' ')
					{
						line = line.Insert(ampIndex, " ");
						ampIndex++;
					}
					bool wrapLeft = false;
					int wrapStart = -1;
					int scanIndex = ampIndex;
					// Walks left operand by operand while the character before each one is +, -, *
					// or /; wrapStart ends at the first operand of the run.
					while (true)
					{
						string operand = GlobalMembers.GetLastExpression(line, scanIndex - 1, OperatorPrecedence.None).Trim();
						if (operand.Length == 0)
							break;
						if (Extensions.StartsWithOrdinal(operand, "\"") || Extensions.EndsWithOrdinal(operand, "\""))
						{
							wrapLeft = false;
							break;
						}
						int operandStart = Extensions.LastIndexOfOrdinal(line, operand, scanIndex);
						char before = StringFunctions.PreviousNonWhitespaceChar(line, operandStart - 1);
						if (operandStart - 1 <= 0 || (before != '+' && before != '-' && before != '*' && before != '/'))
						{
							if (wrapLeft)
								wrapStart = operandStart;
							break;
						}
						wrapLeft = true;
						scanIndex = StringFunctions.LastIndexOfInCode(line, before, operandStart);
					}
					if (wrapLeft)
					{
						line = line.Insert(ampIndex - 1, ")");
						line = line.Insert(wrapStart, "(");
						ampIndex += 2;
					}
				}
				if (StringFunctions.IndexOfInCode(line, '+', ampIndex, false) > -1)
				{
					if (line[ampIndex + 1] != ' ')
						line = line.Insert(ampIndex + 1, " ");
					bool wrapRight = false;
					int wrapEnd = -1;
					int scanIndex = ampIndex;
					// The same walk to the right; the wrap is made only when the run ends beyond
					// the operand right after "& ".
					while (true)
					{
						string operand = GlobalMembers.GetNextExpression(line.Substring(scanIndex + 1), -1, OperatorPrecedence.None).Trim();
						if (operand.Length == 0)
							break;
						if (Extensions.StartsWithOrdinal(operand, "\"") || Extensions.EndsWithOrdinal(operand, "\""))
						{
							wrapRight = false;
							break;
						}
						int operandStart = StringFunctions.IndexOfInCode(line, operand, scanIndex);
						char after = StringFunctions.NextNonWhitespaceChar(line, operandStart + operand.Length);
						if (operandStart - 1 <= 0 || (after != '+' && after != '-' && after != '*' && after != '/'))
						{
							if (wrapRight)
								wrapEnd = operandStart + operand.Length;
							break;
						}
						wrapRight = true;
						scanIndex = StringFunctions.IndexOfInCode(line, after, operandStart + operand.Length, false);
					}
					if (wrapRight && wrapEnd > ampIndex + 2)
					{
						line = line.Insert(wrapEnd, ")");
						line = line.Insert(ampIndex + 2, "(");
					}
				}
			}
		}

		// A number that IsTypedNumber accepts, standing right after "& " with one space or right
		// before " &", gets .ToString(), unless it is part of arithmetic with *, +, - or /.
		int cPlusIndex = -1;
		while ((cPlusIndex = StringFunctions.IndexOfInCode(line, '&', cPlusIndex + 1, false)) > -1)
		{
			if (cPlusIndex == line.Length - 1)
				break;

			if (cPlusIndex < line.Length - 1)
			{
				char rightChar = StringFunctions.NextNonWhitespaceChar(line, cPlusIndex + 1);
				if (char.IsDigit(rightChar))
				{
					string rightNum = GlobalMembers.GetNextExpression(line, cPlusIndex, OperatorPrecedence.None).Trim();
					if (rightNum.Length > 0 && NumberUtilities.IsTypedNumber(rightNum))
					{
						int rightPos = Extensions.IndexOfOrdinal(line, rightNum, cPlusIndex + 1);
						if (rightPos == cPlusIndex + 2)
						{
							int rightEnd = rightPos + rightNum.Length;
							if (rightEnd < line.Length)
							{
								char rightAfter = StringFunctions.NextNonWhitespaceChar(line, rightEnd);
								switch (rightAfter)
								{
									case '*':
									case '+':
									case '-':
									case '/':
										continue;
								}
							}
							line = line.Insert(rightPos + rightNum.Length, ".ToString()");
						}
					}
				}
			}
			if (cPlusIndex > 0)
			{
				// a number constant that is part of an arithmetic operation is left alone:
				char leftChar = StringFunctions.PreviousNonWhitespaceChar(line, cPlusIndex - 1);
				if (char.IsDigit(leftChar))
				{
					int leftPos = line.LastIndexOf(leftChar, cPlusIndex - 1);
					if (leftPos == cPlusIndex - 2)
					{
						string leftNum = GlobalMembers.GetLastExpression(line, cPlusIndex, OperatorPrecedence.None).Trim();
						if (leftNum.Length > 0 && NumberUtilities.IsTypedNumber(leftNum))
						{
							int leftStart = Extensions.LastIndexOfOrdinal(line, leftNum, cPlusIndex);
							if (leftStart > 0)
							{
								char leftBefore = StringFunctions.PreviousNonWhitespaceChar(line, leftStart - 1);
								switch (leftBefore)
								{
									case '*':
									case '+':
									case '-':
									case '/':
										continue;
								}
							}
							line = line.Insert(leftPos + 1, ".ToString()");
							cPlusIndex += ".ToString()".Length;
						}
					}
				}
			}
		}
		// Every remaining '&' becomes '+', which also turns &= into +=.
		StringFunctions.ReplaceWord(ref line, "&", "+", true, false, true);
	}

	private static void MoveModifiersToFront(ref string statement)
	{
		// Friend Protected is first written as Protected Friend, so the checks below see one
		// spelling.
		StringFunctions.ReplaceWord(ref statement, Keywords.Friend + " " + Keywords.Protected, Keywords.Protected + " " + Keywords.Friend, false);
		string line = statement.Trim();
		string attribution;
		// If the line starts with attributes, as LineConversion.IsXmlLiteralLine decides,
		// attribution holds them up to ClosingPosAfterAttributes and only the rest is examined; a
		// line holding only attributes is left unchanged.
		bool isGeneric = LineConversion.IsXmlLiteralLine(statement);
		if (isGeneric)
		{
			int indexOfGeneric = statement.IndexOf('<');
			int closingIndexOfGeneric = cGeneral2.ClosingPosAfterAttributes(statement, indexOfGeneric);
			attribution = statement.Substring(indexOfGeneric, 1 + closingIndexOfGeneric - indexOfGeneric);
			line = statement.Substring(closingIndexOfGeneric + 1).Trim();
			if (line.Length == 0)
				return;
		}
		else
			attribution = "";
		string storedKeyword;
		// An access modifier found after the first word, with spaces on both sides, is moved to
		// the front. Protected Friend is tested before Friend and Protected, and a lone Friend or
		// Protected is not moved when Protected Friend occurs. A modifier already first has no
		// space before it in the trimmed text and is not matched.
		if (StringFunctions.IndexOfInCode(line, " " + Keywords.Public + " ", 0) > -1)
			storedKeyword = Keywords.Public + " ";
		else if (StringFunctions.IndexOfInCode(line, " " + Keywords.Private + " ", 0) > -1)
			storedKeyword = Keywords.Private + " ";
		else if (StringFunctions.IndexOfInCode(line, " " + Keywords.Protected + " " + Keywords.Friend + " ", 0) > -1)
			storedKeyword = Keywords.Protected + " " + Keywords.Friend + " ";
		else if (StringFunctions.IndexOfInCode(line, " " + Keywords.Friend + " ", 0) > -1)
		{
			if (StringFunctions.IndexOfInCode(line, Keywords.Protected + " " + Keywords.Friend, 0) == -1)
				storedKeyword = Keywords.Friend + " ";
			else
				storedKeyword = "";
		}
		else if (StringFunctions.IndexOfInCode(line, " " + Keywords.Protected + " ", 0) > -1)
		{
			if (StringFunctions.IndexOfInCode(line, Keywords.Protected + " " + Keywords.Friend, 0) == -1)
				storedKeyword = Keywords.Protected + " ";
			else
				storedKeyword = "";
		}
		else
			storedKeyword = "";
		if (storedKeyword.Length > 0)
		{
			if (isGeneric)
			{
				// With attributes the modifier goes between them and the declaration; otherwise
				// right after the leading whitespace, so "Shared Public Sub F()" becomes "Public
				// Shared Sub F()".
				StringFunctions.ReplaceWord(ref line, storedKeyword, "", false);
				statement = StringFunctions.GetLeadingWhitespace(statement) + attribution + " " + storedKeyword + line;
			}
			else
			{
				StringFunctions.ReplaceWord(ref statement, storedKeyword, "", false);
				statement = StringFunctions.GetLeadingWhitespace(statement) + storedKeyword + statement.Trim();
			}
		}
	}

	private static void SplitSingleLineIf(ref string line, ref int insertIndex, List<string> lines)
	{
		// Turns single-line If, ElseIf and Else forms into block form by inserting pieces after
		// insertIndex; the main loop processes those inserted lines later. ElseIf is first renamed
		// to Keywords.CSharpElseIf.
		StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.ElseIf, Keywords.CSharpElseIf, true);
		int thenIndex = StringFunctions.IndexOfUnqualifiedWordChecked(line, Keywords.Then, 0, false);
		string lambdaKind;
		// A single-line lambda whose body is an If with Then is split: the If body goes on its own
		// indented line, followed by End Function or End Sub; a line with a lambda but no Then is
		// left unchanged.
		int lambdaIndex = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Function + "(", 0);
		if (lambdaIndex > -1)
			lambdaKind = "Function";
		else
		{
			lambdaIndex = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Sub + "(", 0);
			if (lambdaIndex > -1)
				lambdaKind = "Sub";
			else
				lambdaKind = "";
		}
		if (lambdaIndex > -1)
		{
			if (thenIndex == -1)
				return;
			int parenthPos = line.IndexOf('(', lambdaIndex);
			int parenClosePos = BracketHelper.FindMatchingClose(line, parenthPos, BracketType.Round);
			if (parenClosePos > -1 && parenClosePos + 1 < line.Length)
			{
				string parenBackTail = line.Substring(parenClosePos + 1).TrimStart();
				if (StringFunctions.StartsWithWord(parenBackTail, Keywords.If))
				{
					line = line.Substring(0, parenClosePos + 1);
					int closingParens = 0;
					// Trailing ')' whose match does not lie inside the tail close an outer call;
					// they are stripped, counted and written on a line of their own. For
					// "Call(Sub(x) If x Then y())", line becomes "Call(Sub(x)", followed by an
					// indented "If x Then y()", End Sub and ")".
					while (Extensions.EndsWith(parenBackTail, ')'))
					{
						int mainParenPos = BracketHelper.FindMatchingOpen(parenBackTail, parenBackTail.Length - 1, BracketType.Round);
						if (mainParenPos != -1)
							break;
						parenBackTail = parenBackTail.Substring(0, parenBackTail.Length - 1).TrimEnd();
						closingParens++;
					}
					string lead = StringFunctions.GetLeadingWhitespace(line);
					insertIndex += 1;
					lines.Insert(insertIndex, lead + SharedHelpers.Indent + parenBackTail);
					insertIndex += 1;
					lines.Insert(insertIndex, lead + "End " + lambdaKind);
					if (closingParens > 0)
					{
						insertIndex += 1;
						lines.Insert(insertIndex, lead + StringFunctions.Repeat(closingParens, ")"));
					}
				}
			}
		}
		string tempStr;
		bool addSubStatement;
		if (StringFunctions.StartsWithWord(line.TrimStart(), Keywords.If) || StringFunctions.StartsWithWord(line.TrimStart(), Keywords.CSharpElseIf))
		{
			// An If or ElseIf without Then gets one appended. With a statement after Then, that
			// statement moves to an indented line of its own; a ':' right after Then is dropped,
			// and then neither an Else split nor an End If is added.
			if (thenIndex == -1)
				line += " " + Keywords.Then;
			else if (!StringFunctions.EndsWithWord(line.TrimEnd(), Keywords.Then))
			{
				tempStr = line.Substring(thenIndex + Keywords.Then.Length).Trim();
				line = line.Substring(0, thenIndex + Keywords.Then.Length).TrimEnd();
				if (Extensions.StartsWith(tempStr, ':'))
				{
					tempStr = tempStr.Substring(1).TrimStart();
					addSubStatement = false;
				}
				else
					addSubStatement = true;
				string lead = StringFunctions.GetLeadingWhitespace(line);
				string back = lead + SharedHelpers.Indent + tempStr;
				string afterDefStatement = "";
				if (addSubStatement)
				{
					// More Else than Then words in the body means the Else belongs to this If, so
					// it goes on its own line: "If a Then b = 1 Else b = 2" yields If a Then, an
					// indented b = 1, Else b = 2 and End If, and the Else line is split again when
					// the loop reaches it.
					int ifEnd = StringFunctions.CountOccurrences(back, Keywords.Then, false, false, false);
					int elseIfEnd = StringFunctions.CountOccurrences(back, Keywords.Else, false, false, false);
					if (elseIfEnd > ifEnd)
					{
						int backOne = StringFunctions.LastIndexOfUnqualifiedWord(back, Keywords.Else, back.Length - 1, false, false);
						afterDefStatement = StringFunctions.GetLeadingWhitespace(line) + back.Substring(backOne);
						back = back.Substring(0, backOne).TrimEnd();
					}
				}
				insertIndex += 1;
				lines.Insert(insertIndex, back);
				if (afterDefStatement.Length > 0)
				{
					insertIndex += 1;
					lines.Insert(insertIndex, afterDefStatement);
				}
				// End If is added only for If, not for ElseIf, and not when the body already ends
				// with End If.
				if (addSubStatement && StringFunctions.StartsWithWord(line.TrimStart(), Keywords.If) && !StringFunctions.EndsWithWord(back.TrimEnd(), Keywords.EndIf))
				{
					insertIndex += 1;
					lines.Insert(insertIndex, StringFunctions.GetLeadingWhitespace(line) + Keywords.EndIf);
				}
			}
		}
		int elseIfIndex = StringFunctions.IndexOfUnqualifiedWordChecked(line, Keywords.Else, 0, false);
		// An Else inside square brackets, in Case Else, or forming a bare Else line is not split.
		if (elseIfIndex > -1 && !StringFunctions.StartsWithWord(line.TrimStart(), Keywords.CaseElse) && !BracketHelper.IsInsideBrackets(line, elseIfIndex, BracketType.Square))
		{
			string attributeStatement, statementToBase;
			// "Else stmt" keeps Else and moves stmt, minus a leading ':', to an indented line;
			// return skips the rest.
			if (StringFunctions.StartsWithWord(line.TrimStart(), Keywords.Else) && !StringFunctions.EqualsIgnoreCase(line.Trim(), Keywords.Else) && !StringFunctions.StartsWithWord(line.TrimStart(), Keywords.CSharpElseIf))
			{
				attributeStatement = line.Substring(elseIfIndex + Keywords.Else.Length).Trim();
				line = line.Substring(0, elseIfIndex + Keywords.Else.Length).TrimEnd();
				if (Extensions.StartsWith(attributeStatement, ':'))
					attributeStatement = attributeStatement.Substring(1);
				statementToBase = StringFunctions.GetLeadingWhitespace(line) + SharedHelpers.Indent + attributeStatement;
				insertIndex += 1;
				lines.Insert(insertIndex, statementToBase);
				return;
			}
			else
			{
				// Otherwise an Else after the first word moves to its own line, one indent level
				// less, unless a ':' comes before it.
				int nonWhite = line.Length - line.TrimStart().Length;
				elseIfIndex = StringFunctions.IndexOfUnqualifiedWordChecked(line, Keywords.Else, nonWhite + 1, false);
				int firstColon = StringFunctions.IndexOfInCode(line, ':', 0, false);
				if (elseIfIndex > -1)
				{
					if (firstColon == -1 || firstColon > elseIfIndex)
					{
						// move the Else part to its own line:
						string leftOvers = line.Substring(elseIfIndex).Trim();
						line = line.Substring(0, elseIfIndex).TrimEnd();
						string alsoAdd = StringFunctions.GetLeadingWhitespace(line) + leftOvers;
						if (Extensions.StartsWithOrdinal(alsoAdd, SharedHelpers.Indent))
							alsoAdd = alsoAdd.Substring(SharedHelpers.Indent.Length);
						insertIndex += 1;
						lines.Insert(insertIndex, alsoAdd);
					}
				}
			}
		}
	}

	private static void ConvertXmlAxisProperties(ref string line)
	{
		// Rewrites XML axis properties into method calls: .@name and .@<name> become
		// .Attribute("name").Value, ...<name> becomes .Descendants("name"), .<name> becomes
		// .Elements("name"), and an index in parentheses after either call gets
		// .ElementAtOrDefault.
		int indRcg = -1;
		string tagStr;
		while ((indRcg = StringFunctions.IndexOfInCode(line, ".@", indRcg + 1, true, true, false)) > -1)
		{
			if (StringFunctions.NextNonWhitespaceChar(line, indRcg + ".@".Length) == '<')
			{
				int bOpen = line.IndexOf('<', indRcg);
				int bClose = BracketHelper.FindClosingAngleBracket(line, bOpen);
				tagStr = BracketHelper.GetBracketContents(line, bOpen, bClose).Trim();
				// The .@<name> form needs '>' right after the name; the replacement starts after
				// the dot and runs through '>'.
				if (tagStr.Length != 0 && Extensions.StartsWithOrdinal(line.Substring(indRcg).TrimStart(), ".@<" + tagStr + ">"))
					StringFunctions.ReplaceAt(ref line, indRcg + 1, bClose - indRcg, "Attribute(\"" + tagStr + "\").Value");
			}
			else
			{
				tagStr = IdentifierHelper.GetLeadingQualifiedIdentifier(line.Substring(indRcg + 2));
				if (tagStr.Length != 0 && Extensions.StartsWithOrdinal(line.Substring(indRcg).TrimStart(), ".@" + tagStr))
					StringFunctions.ReplaceAt(ref line, indRcg + 1, 1 + tagStr.Length, "Attribute(\"" + tagStr + "\").Value");
			}
		}
		int indRcc = -1;
		// Descendants are handled before child elements because "...<" also contains ".<", which
		// the later loop would otherwise take.
		while ((indRcc = StringFunctions.IndexOfInCode(line, "...<", indRcc + 1, true, true, false)) > -1)
		{
			int bOStart = indRcc + 3;
			int bOEnd = BracketHelper.FindClosingAngleBracket(line, bOStart);
			if (bOEnd > -1)
			{
				string descTag = BracketHelper.GetBracketContents(line, bOStart, bOEnd).Trim();
				if (descTag.Length > 0)
					StringFunctions.ReplaceAt(ref line, indRcc + 1, bOEnd - indRcc, "Descendants(\"" + descTag + "\")");
			}
		}

		int msDot = -1;
		// An index right after a Descendants(...) call becomes ElementAtOrDefault, so
		// x...<item>(0) ends as x.Descendants("item").ElementAtOrDefault(0).
		while ((msDot = StringFunctions.IndexOfInCode(line, "Descendants(", msDot + 1, false, true, false)) > -1)
		{
			int parenthStart = line.IndexOf('(', msDot);
			int parentClose = BracketHelper.FindMatchingClose(line, parenthStart, BracketType.Round);
			if (parentClose > -1 && parentClose + 1 < line.Length && StringFunctions.NextNonWhitespaceChar(line, parentClose + 1) == '(')
				line = line.Insert(parentClose + 1, ".ElementAtOrDefault");
		}
		int indRcs = -1;
		while ((indRcs = StringFunctions.IndexOfInCode(line, ".<", indRcs + 1, true, true, false)) > -1)
		{
			int belOStart = indRcs + 1;
			int belOEnd = BracketHelper.FindClosingAngleBracket(line, belOStart);
			if (belOEnd > -1)
			{
				string belOTag = BracketHelper.GetBracketContents(line, belOStart, belOEnd).Trim();
				if (belOTag.Length > 0)
					StringFunctions.ReplaceAt(ref line, indRcs + 1, belOEnd - indRcs, "Elements(\"" + belOTag + "\")");
			}
		}
		int msDott = -1;
		while ((msDott = StringFunctions.IndexOfInCode(line, "Elements(", msDott + 1, false, true, false)) > -1)
		{
			int parenthTart = line.IndexOf('(', msDott);
			int parentClosed = BracketHelper.FindMatchingClose(line, parenthTart, BracketType.Round);
			if (parentClosed > -1 && parentClosed + 1 < line.Length && StringFunctions.NextNonWhitespaceChar(line, parentClosed + 1) == '(')
				line = line.Insert(parentClosed + 1, ".ElementAtOrDefault");
		}
	}

	private static void ProtectXmlPunctuation(ref string line)
	{
		// Every ':' and '-' is masked, then the masks are undone where they form '%:' of an
		// embedded expression, '!--' opening a comment or '-->' closing it, so the scans still
		// find those delimiters.
		line = line.Replace(":", ColonPlaceholder);
		line = line.Replace("-", DashPlaceholder);
		line = line.Replace("%" + ColonPlaceholder, "%:");
		line = line.Replace("!" + DashPlaceholder + DashPlaceholder, "!--");
		line = line.Replace(DashPlaceholder + DashPlaceholder + ">", "-->");
	}

	private static void RestoreXmlPunctuation(ref string line)
	{
		// Works on the whole line, so masked text anywhere on it is restored.
		line = line.Replace(ColonPlaceholder, ":");
		line = line.Replace(DashPlaceholder, "-");
	}

	private static void ConvertXmlLiterals(ref string line)
	{
		// Turns each XML literal on the line into a call that parses it from a string,
		// XElement.Parse in C# or C++ syntax; for other targets nothing is replaced. The finally
		// block undoes the masking on every exit, including the early returns.
		ProtectXmlPunctuation(ref line);

		try
		{
			string frontString = ""; // text of XML declarations and comments preceding the element
			int ind = -1;
			while ((ind = StringFunctions.IndexOfInCode(line, '<', ind + 1, false)) > -1)
			{
				// Closing tags are skipped; for each opening '<', closeInd becomes the index of
				// the literal's last '>'.
				if (line[ind + 1] != '/')
				{
					int closeInd = -1;
					// An embedded expression as root ends at the last '/>' on the line; without
					// one the method stops.
					if (Extensions.StartsWithOrdinal(line.Substring(ind + 1).TrimStart(), "<%=") || Extensions.StartsWithOrdinal(line.Substring(ind + 1).TrimStart(), "<%:"))
					{
						int str = StringFunctions.LastIndexOfInCode(line, "/>", line.Length - 1, false, true);
						if (str > -1)
							closeInd = ("/>".Length - 1) + str;
						else
							return;
					}
					else
					{
						// A comment or <? ?> declaration is cut from the line into frontString and
						// put in front of the next element's text; ind-- restarts the search at
						// the same place. Without its end marker the method stops.
						if (Extensions.StartsWithOrdinal(line.Substring(ind + 1).TrimStart(), "!--"))
						{
							int closeCommentInd = StringFunctions.IndexOfInCode(line, "-->", ind);
							if (closeCommentInd > -1)
							{
								int commentFulfilledInd = ("-->".Length - 1) + closeCommentInd;
								int commentLen = 1 + commentFulfilledInd - ind;
								frontString += line.Substring(ind, commentLen);
								line = line.Remove(ind, commentLen);
								ind--;
								continue;
							}
							return;
						}
						else if (Extensions.StartsWith(line.Substring(ind + 1), '?'))
						{
							int versionTagClose = StringFunctions.IndexOfInCode(line, "?>", ind);
							if (versionTagClose > -1)
							{
								int versionFulfilledInd = ("?>".Length - 1) + versionTagClose;
								int versionLen = 1 + versionFulfilledInd - ind;
								frontString += line.Substring(ind, versionLen);
								line = line.Remove(ind, versionLen);
								ind--;
								continue;
							}
							return;
						}
						else
						{
							// For an element: '/>' right after the name ends it there; attributes
							// ending in the only '/>' with no further '<' end it at the last '>';
							// otherwise spaces in its end tag are removed and the last </name>
							// closes it, or a final '/>'. With none of these, closeInd stays -1
							// and the literal is left.
							string intag = IdentifierHelper.GetLeadingQualifiedIdentifier(line.Substring(ind + 1));
							if (intag.Length > 0)
							{
								int startOfInTag = Extensions.IndexOfOrdinal(line, intag, ind + 1);
								int tagEnding = startOfInTag + intag.Length;
								if (Extensions.StartsWithOrdinal(line.Substring(tagEnding).TrimStart(), "/>"))
									closeInd = line.IndexOf('>', tagEnding);
								else if (!Extensions.StartsWith(line.Substring(tagEnding).TrimStart(), '>') && line.IndexOf('<', tagEnding) == -1 && Extensions.EndsWithOrdinal(line, "/>") && Extensions.IndexOfOrdinal(line, "/>", tagEnding) == Extensions.LastIndexOfOrdinal(line, "/>"))
									closeInd = line.LastIndexOf('>');
								else
								{
									// remove spaces inside the end tag
									StringFunctions.ReplaceWord(ref line, "</ " + intag, "</" + intag, false);
									StringFunctions.ReplaceWord(ref line, intag + " >", intag + ">", false);
									int endTagClose = StringFunctions.LastIndexOfInCode(line, "</" + intag + ">", line.Length - 1, false, true);
									if (endTagClose > -1)
										closeInd = endTagClose + "</".Length + intag.Length;
									else if (Extensions.EndsWithOrdinal(line.TrimEnd(), "/>"))
										closeInd = Extensions.LastIndexOfOrdinal(line, "/>") + 1;
									else
										closeInd = -1;
								}
							}
						}
					}
					if (closeInd != -1)
					{
						string xmlOriginalCode = line.Substring(ind, 1 + closeInd - ind);
						// The literal text is wrapped in quote markers, with each quote inside
						// turned into a pair marker. Once the main loop restores the markers, x =
						// <a href="u">t</a> reads x = System.Xml.Linq.XElement.Parse("<a
						// href=""u"">t</a>").
						string pbCr = QuotePlaceholder;
						if (frontString.Length > 0)
						{
							frontString = frontString.Replace("\"", QuotePairPlaceholder);
							pbCr = pbCr + frontString;
							frontString = "";
						}
						pbCr = pbCr + xmlOriginalCode.Replace("\"", QuotePairPlaceholder);
						pbCr = pbCr + QuotePlaceholder;

						// embedded expressions:
						int pOsBw = -1;
						int weBl, feZd, pEocD;
						string lrQmB;
						// Each <%= expr %>, and each <%: expr %> below, is cut out, converted
						// recursively and spliced back as a closing quote, + expr +, and an
						// opening quote, so the string becomes a concatenation; pair markers
						// inside the expression return to plain quotes because they are code
						// there.
						while ((pOsBw = StringFunctions.IndexOfInCode(pbCr, "<%=", pOsBw + 1)) > -1)
						{
							weBl = BracketHelper.FindClosingAngleBracket(pbCr, pOsBw);
							if (weBl > -1)
							{
								feZd = pOsBw + "<%=".Length;
								// pEocD is the last character before '%>', so the substring is
								// exactly the text between the delimiters.
								pEocD = weBl - "%>".Length;
								lrQmB = pbCr.Substring(feZd, 1 + pEocD - feZd);
								ConvertXmlLiterals(ref lrQmB);
								lrQmB = QuotePlaceholder + " + " + lrQmB + " + " + QuotePlaceholder;
								lrQmB = lrQmB.Replace(QuotePairPlaceholder, "\"");
								StringFunctions.ReplaceAt(ref pbCr, pOsBw, 1 + weBl - pOsBw, lrQmB);
							}
						}
						pOsBw = -1;
						int weBlo, feZdo, pEocDo;
						string lrQmBo;
						while ((pOsBw = StringFunctions.IndexOfInCode(pbCr, "<%:", pOsBw + 1)) > -1)
						{
							weBlo = BracketHelper.FindClosingAngleBracket(pbCr, pOsBw);
							if (weBlo > -1)
							{
								feZdo = pOsBw + "<%:".Length;
								pEocDo = weBlo - "%>".Length;
								lrQmBo = pbCr.Substring(feZdo, 1 + pEocDo - feZdo);
								ConvertXmlLiterals(ref lrQmBo);
								lrQmBo = QuotePlaceholder + " + " + lrQmBo + " + " + QuotePlaceholder;
								lrQmBo = lrQmBo.Replace(QuotePairPlaceholder, "\"");
								StringFunctions.ReplaceAt(ref pbCr, pOsBw, 1 + weBlo - pOsBw, lrQmBo);
							}
						}
						// Runs of spaces inside the built string are collapsed, which includes the
						// XML text itself.
						StringFunctions.CollapseSpaces(ref pbCr);

						int orgLen = line.Length;
						if (App.TargetLanguage == CodeLanguage.CSharpCode)
							StringFunctions.ReplaceAt(ref line, ind, 1 + closeInd - ind, "System.Xml.Linq.XElement.Parse(" + pbCr + ")");
						else if (App.TargetLanguage == CodeLanguage.CPlusCode)
							StringFunctions.ReplaceAt(ref line, ind, 1 + closeInd - ind, "System::Xml::Linq::XElement::Parse(" + pbCr + ")");
						// ind moves past the inserted call, adjusted by the change in line length.
						ind = closeInd + (line.Length - orgLen);
					}
				}
			}
		} finally
		{
			RestoreXmlPunctuation(ref line);
		}
	}

	internal static void _g1507(ref string line, string returnType)
	{
		// Swaps XElement.Parse for XDocument.Parse where the result is an XDocument: in an
		// assignment to an identifier whose type TypeInference reports as XDocument, or in a
		// return statement when returnType is XDocument.
		if (line.IndexOf('.') == -1 || line.IndexOf('(') == -1)
			return;
		int indParse = StringFunctions.IndexOfInCode(line, "= System.Xml.Linq.XElement.Parse", 0);
		if (indParse > -1)
		{
			var chkty = line.Substring(0, indParse).TrimEnd();
			// The text before '=' must be a valid identifier on its own for the type lookup to
			// run.
			if (IdentifierHelper.IsValidIdentifier(chkty))
			{
				string typ = TypeInference.GetExpressionTypeName(chkty, true);
				if (typ == "System.Xml.Linq.XDocument" || typ == "XDocument")
				{
					StringFunctions.ReplaceWord(ref line, "System.Xml.Linq.XElement.Parse(", "System.Xml.Linq.XDocument.Parse(", false);
					return;
				}
			}
		}
		if (returnType.Length > 0 && Extensions.StartsWithOrdinal(line.TrimStart(), "return System.Xml.Linq.XElement.Parse("))
		{
			if (returnType == "System.Xml.Linq.XDocument" || returnType == "XDocument")
				StringFunctions.ReplaceWord(ref line, "System.Xml.Linq.XElement.Parse(", "System.Xml.Linq.XDocument.Parse(", false);
		}
	}

	private static void ConvertDictionaryAccess(ref string line)
	{
		// preprocessor lines are left alone
		if (Extensions.StartsWith(line.TrimStart(), '#'))
			return;
		// Rewrites bang access a!key into a["key"]. A '!' at the end of the line stops the method.
		int indRep = -1;
		while ((indRep = StringFunctions.IndexOfInCode(line, '!', indRep + 1, false)) > -1)
		{
			if (indRep + 1 == line.Length)
				return;
			// Unless '?' precedes it, a '!' with nothing before it, or after a number that
			// IsTypedNumber accepts, is not dictionary access and is skipped.
			if (indRep <= 0 || StringFunctions.PreviousNonWhitespaceChar(line, indRep - 1) != '?')
			{
				string fOls = GlobalMembers.GetLastExpression(line, indRep, OperatorPrecedence.None).Trim();
				if (fOls.Length > 0 && NumberUtilities.IsTypedNumber(fOls) || fOls.Length == 0)
					continue;
			}
			string qBd = IdentifierHelper.GetLeadingIdentifier(line.Substring(indRep + 1));
			if (qBd.Length > 0)
			{
				// A space after '!' is removed first, so a! key gives the same result as a!key.
				if (line[indRep + 1] == ' ')
					line = line.Remove(indRep + 1, 1);
				StringFunctions.ReplaceAt(ref line, indRep, 1 + qBd.Length, "[\"" + qBd + "\"]");
			}
		}
	}

	private static void ConvertNullableTypes(ref string line)
	{
		// Rewrites nullable shorthand into Nullable(Of T). A '?' followed by '.' or '[' is left
		// for ConvertNullConditionalOperators, and a '?' inside angle brackets is skipped.
		int indRec = -1;
		while ((indRec = StringFunctions.IndexOfInCode(line, '?', indRec + 1, false)) > -1)
		{
			if (indRec + 1 < line.Length)
			{
				char chVal = StringFunctions.NextNonWhitespaceChar(line, indRec + 1);
				switch (chVal)
				{
					case '.':
					case '[':
						continue;
					// For '?(' the context decides: followed by As, or with the name after New or
					// As, it is a type and handled below; after Dim or another modifier it is a
					// method name whose '?' is dropped before returning; otherwise it is a
					// conditional call and is left.
					case '(':
						bool varGenCall = false;
						int parenAtBegin = line.IndexOf('(', indRec + 1);
						int parenAtEnd = BracketHelper.FindMatchingCloseOfChain(line, parenAtBegin, BracketType.Round);
						if (parenAtEnd > -1)
						{
							if (parenAtEnd + 1 < line.Length && StringFunctions.StartsWithWord(line.Substring(parenAtEnd + 1).TrimStart(), Keywords.As))
								varGenCall = true;
							else
							{
								string symbol = IdentifierHelper.GetTrailingQualifiedIdentifier(line.Substring(0, indRec));
								if (symbol.Length > 0)
								{
									int symbolAt = Extensions.LastIndexOfOrdinal(line, symbol, indRec);
									string pre = IdentifierHelper.GetTrailingQualifiedIdentifier(line.Substring(0, symbolAt).TrimEnd());
									if (pre.Length > 0)
									{
										if (StringFunctions.EqualsIgnoreCase(pre, Keywords.NewKeyword) || StringFunctions.EqualsIgnoreCase(pre, Keywords.As))
											varGenCall = true;
										else if (StringFunctions.EqualsIgnoreCase(pre, Keywords.Dim) || StringFunctions.EqualsIgnoreCase(pre, Keywords.Public) || StringFunctions.EqualsIgnoreCase(pre, Keywords.Private) || StringFunctions.EqualsIgnoreCase(pre, Keywords.Protected) || StringFunctions.EqualsIgnoreCase(pre, Keywords.Friend) || StringFunctions.EqualsIgnoreCase(pre, Keywords.Shared) || StringFunctions.EqualsIgnoreCase(pre, Keywords.ReadOnly))
										{
											// nullable return type on a method name, as in: Function PickSize?(ByVal A As Integer) As Integer
											line = line.Remove(indRec, 1);
											return;
										}
									}
								}
							}
						}
						if (!varGenCall)
							continue;
						break;
				}
			}
			if (!BracketHelper.IsInsideBrackets(line, indRec, BracketType.Angle))
			{
				bool successClosure = false;
				if (indRec + 1 < line.Length)
				{
					int rel = indRec + 1;
					if (StringFunctions.NextNonWhitespaceChar(line, indRec + 1) == '(')
					{
						int intOp = line.IndexOf('(', indRec);
						int atRnd = BracketHelper.FindMatchingClose(line, intOp, BracketType.Round);
						if (atRnd > -1 && atRnd + 1 < line.Length)
							rel = atRnd + 1;
					}
					// x? As T, possibly with array bounds between, becomes x As Nullable(Of T):
					// the type is wrapped first and the '?' removed afterwards, so indRec still
					// points at it.
					if (StringFunctions.StartsWithWord(line.Substring(rel).TrimStart(), Keywords.As))
					{
						int indAs = StringFunctions.IndexOfInCode(line, Keywords.As, rel);
						string obtype = GlobalMembers.GetNextExpression(line, indAs + Keywords.As.Length, OperatorPrecedence.None);
						int obInd = Extensions.IndexOfOrdinal(line, obtype, indAs + Keywords.As.Length);
						StringFunctions.ReplaceAt(ref line, obInd, obtype.Length, "Nullable(Of " + obtype + ")");
						line = line.Remove(indRec, 1);
						successClosure = true;
					}
				}
				if (!successClosure)
				{
					// Otherwise T? after a name, with or without a space before '?', becomes
					// Nullable(Of T), as Dim x As Integer? becoming Dim x As Nullable(Of Integer).
					string symbol = IdentifierHelper.GetTrailingQualifiedIdentifier(line.Substring(0, indRec));
					if (symbol.Length > 0)
					{
						StringFunctions.ReplaceWord(ref line, symbol + "?", "Nullable(Of " + symbol + ")", false);
						StringFunctions.ReplaceWord(ref line, symbol + " ?", "Nullable(Of " + symbol + ")", false);
					}
				}
			}
		}
	}

	internal static void _g1509(ref string line)
	{
		// Puts parked CDATA text back: a CreateCDataSection argument that starts with
		// CDataKeyPrefix and is a key in cDataLiterals is replaced by its verbatim string, and the
		// entry is removed, so each key is used at most once.
		if (line.Length == 0)
			return;
		int indRcd = -1;
		string wnRqt;
		while ((indRcd = StringFunctions.IndexOfInCode(line, "CreateCDataSection(", indRcd + 1, false, true, false)) > -1)
		{
			int openInd = line.IndexOf('(', indRcd);
			wnRqt = BracketHelper.GetBracketContents(line, openInd, BracketType.Round).Trim();
			if (Extensions.StartsWithOrdinal(wnRqt, CDataKeyPrefix) && cDataLiterals.ContainsKey(wnRqt))
			{
				int closeInd = BracketHelper.FindMatchingClose(line, openInd, BracketType.Round);
				StringFunctions.ReplaceAt(ref line, openInd + 1, closeInd - openInd - 1, cDataLiterals[wnRqt]);
				cDataLiterals.Remove(wnRqt);
			}
		}
	}

	private static void MarkMultilineStringLiterals(ref string line, List<string> lines, int lineIndex, out bool spansLines, out bool unterminated)
	{
		// Finds literals that open on this line but do not close on it and pulls the following
		// lines in until the closing quote appears. originalInVal is the next line to take, so a
		// second unclosed literal on the same line continues where the first stopped.
		spansLines = unterminated = false;
		int originalInVal = lineIndex + 1;
		int scanSearchCloseIndex = -1;
		int indexLiteralOpen = -1;
		while ((indexLiteralOpen = StringFunctions.IndexOfInCode(line, "\"", scanSearchCloseIndex + 1, false, true, false)) > -1)
		{
			// A closing index not after the opening one means the literal is not closed on this
			// line.
			scanSearchCloseIndex = StringFunctions.IndexOfClosingQuote(line, indexLiteralOpen);
			if (scanSearchCloseIndex <= indexLiteralOpen)
			{
				// the string literal is not closed on this line:
				line = line.Insert(indexLiteralOpen + 1, MultilineOpenTag);
				int i, lineCrator;
				string quickQlCrd;
				for (i = originalInVal; i < lines.Count; i++)
				{
					// lineCrator marks the old end, so the closing-quote search starts at the
					// first character of the appended line, past the join marker. Each taken line
					// is marked "ignore"; empty lines are taken without a search, so the literal
					// runs on through them.
					lineCrator = line.Length - 1;
					quickQlCrd = lines[i].TrimEnd('\r');
					line = line + MultilineLineJoin + quickQlCrd;
					spansLines = true;
					lines[i] = "ignore";
					if (quickQlCrd.Length > 0)
					{
						scanSearchCloseIndex = StringFunctions.IndexOfClosingQuote(line, lineCrator + 1 + MultilineLineJoin.Length);
						if (scanSearchCloseIndex > -1)
						{
							originalInVal = i + 1;
							break;
						}
					}
				}
				// No closing quote before the last line: unterminated is set and the text stays
				// joined with its markers.
				if (scanSearchCloseIndex == -1)
				{
					// end of file reached:
					unterminated = true;
					break;
				}
				// The close marker goes before the closing quote, and scanSearchCloseIndex moves
				// past it so the outer search resumes after this literal.
				line = line.Insert(scanSearchCloseIndex, MultilineCloseTag);
				scanSearchCloseIndex += MultilineCloseTag.Length;

				int quotFix = -1;
				// Empty literals between two operators, + "" + or & "" &, collapse to one operator
				// anywhere on the line, and the close index shrinks by the removed length each
				// time.
				while ((quotFix = StringFunctions.IndexOfInCode(line, "+ \"\" +", quotFix + 1, false, true, false)) > -1)
				{
					StringFunctions.ReplaceAt(ref line, quotFix, "+ \"\" +".Length, "+");
					scanSearchCloseIndex -= ("+ \"\" +".Length - "+".Length);
				}
				quotFix = -1;
				while ((quotFix = StringFunctions.IndexOfInCode(line, "& \"\" &", quotFix + 1, false, true, false)) > -1)
				{
					StringFunctions.ReplaceAt(ref line, quotFix, "& \"\" &".Length, "&");
					scanSearchCloseIndex -= ("& \"\" &".Length - "&".Length);
				}

				// escaped double quotes inside the literal:
				int indexReverse = indexLiteralOpen;
				while (indexReverse + 2 < line.Length && (indexReverse = Extensions.IndexOfOrdinal(line, "\"\"", indexReverse + 2)) > -1)
				{
					if (indexReverse + 1 >= scanSearchCloseIndex)
						break;
					StringFunctions.ReplaceAt(ref line, indexReverse, 2, MultilineDoubleQuote);
					scanSearchCloseIndex += MultilineDoubleQuote.Length - 2;
				}
			}
		}
	}

	internal static void _g1513(ref string code)
	{
		// Turns each marked literal in the text into a C# verbatim string: from the quote before
		// MultilineOpenTag to the first quote after MultilineCloseTag, the span becomes @" plus
		// the inner text, with join markers as line breaks and quote markers as doubled quotes,
		// plus the closing quote. A missing close marker or quote stops the method.
		int seekingOpen = -1;
		while ((seekingOpen = Extensions.IndexOfOrdinal(code, "\"" + MultilineOpenTag, seekingOpen + 1)) > -1)
		{
			int seekingClose = Extensions.IndexOfOrdinal(code, MultilineCloseTag, seekingOpen + MultilineOpenTag.Length);
			if (seekingClose == -1)
				return;
			int msgObtain = seekingOpen + "\"".Length + MultilineOpenTag.Length;
			string frontIn = code.Substring(msgObtain, seekingClose - msgObtain);
			frontIn = frontIn.Replace(MultilineDoubleQuote, "\"\"");
			frontIn = frontIn.Replace(MultilineLineJoin, StringFunctions.NewLine);
			// The replaced span ends at the real closing quote, so the close marker and anything
			// between it and that quote are dropped.
			int seekingCloseQuote = Extensions.IndexOfOrdinal(code, "\"", seekingClose);
			if (seekingCloseQuote == -1)
				return;
			StringFunctions.ReplaceAt(ref code, seekingOpen, 1 + seekingCloseQuote - seekingOpen, "@\"" + frontIn + "\"");
		}
	}

	/// <summary>
	/// Rewrites null-conditional access into a placeholder call that a later stage resolves. For
	/// example, "a?.b.c" becomes "DorbevoTempSpecialIfOperator(a Is null, null, a.b.c)". The
	/// placeholder name is the value of _g1498.
	/// </summary>
	private static void ConvertNullConditionalOperators(ref string line)
	{
		// Only a '?' directly followed by '.', '(' or '[' is handled; ConvertNullableTypes has
		// already removed type '?'. A '?' at the end of the line, or one with no left operand,
		// stops the method.
		int indQM = -1;
		while ((indQM = StringFunctions.IndexOfInCode(line, '?', indQM + 1, false)) > -1)
		{
			if (indQM + 1 > line.Length - 1)
				return;
			if (line[indQM + 1] == '.' || line[indQM + 1] == '(' || line[indQM + 1] == '[')
			{
				int indOper = FindNullConditionalChainEnd(line, indQM);
				if (indOper > -1)
				{
					string ibLeft = GlobalMembers.GetLastExpression(line, indQM, OperatorPrecedence.None);
					if (ibLeft.Length == 0)
						return;
					int ibAt = Extensions.LastIndexOfOrdinal(line, ibLeft, indQM);
					// The '?' is removed before the span is cut, so indOper is decremented to keep
					// pointing at the chain's last character. A later '?' of the same chain lies
					// inside the inserted text and is found again by this loop.
					line = line.Remove(indQM, 1);
					indOper--;
					int len = 1 + indOper - ibAt;
					string whole = line.Substring(ibAt, len);
					StringFunctions.ReplaceAt(ref line, ibAt, len, "DorbevoTempSpecialIfOperator(" + ibLeft + " Is null, null, " + whole + ")");
				}
			}
		}
	}

	private static int FindNullConditionalChainEnd(string line, int questionIndex)
	{
		// Returns the index of the last character of the chain after questionIndex, walking .name,
		// (Of ...) type arguments, argument lists and further '?'. idPrior is returned when
		// something else follows; the line end or an unmatched '(' returns idAfter. For "a?.b(1).c
		// + d" it walks b, (1) and c and returns 8, the index of c.
		int idAfter = questionIndex;
		int idPrior = idAfter;
		char chrDs = StringFunctions.NextNonWhitespaceChar(line, questionIndex + 1);

		// walk along member accesses, calls and further '?' until something else follows
		while (true)
		{
			if (chrDs == '.')
			{
				int indMethod = line.IndexOf(chrDs, idAfter + 1);
				string sndSymbol = IdentifierHelper.GetLeadingQualifiedIdentifier(line.Substring(indMethod + 1));
				if (sndSymbol.Length == 0)
					return idPrior;
				// The name starts right after the dot, so its last character sits at indMethod
				// plus its length.
				idAfter = indMethod + sndSymbol.Length;
				if (idAfter == line.Length - 1)
					return idAfter;
				idPrior = idAfter;
				chrDs = StringFunctions.NextNonWhitespaceChar(line, idAfter + 1);
				if (chrDs == '(' && Extensions.StartsWithOrdinal(line.Substring(idAfter + 1).TrimStart(), "(Of "))
				{
					// generic type arguments of a method call
					int indDG = line.IndexOf(chrDs, idAfter + 1);
					int indGC = BracketHelper.FindMatchingClose(line, indDG, BracketType.Round);
					if (indGC == -1)
						return idAfter;
					idAfter = indGC;
					if (idAfter == line.Length - 1)
						return idAfter;
					idPrior = indGC;
					chrDs = StringFunctions.NextNonWhitespaceChar(line, indGC + 1);
				}
				if (chrDs == '(')
				{
					int indPs = line.IndexOf(chrDs, idAfter + 1);
					int indPC = BracketHelper.FindMatchingClose(line, indPs, BracketType.Round);
					if (indPC == -1)
						return idAfter;
					idAfter = indPC;
					if (idAfter == line.Length - 1)
						return idAfter;
					idPrior = indPC;
					chrDs = StringFunctions.NextNonWhitespaceChar(line, indPC + 1);
				}
			}
			else if (chrDs == '(')
			{
				int indParenth = line.IndexOf(chrDs, idAfter + 1);
				int indParenthClose = BracketHelper.FindMatchingClose(line, indParenth, BracketType.Round);
				if (indParenthClose == -1)
					return idAfter;
				idAfter = indParenthClose;
				if (idAfter == line.Length - 1)
					return idAfter;
				idPrior = indParenthClose;
				chrDs = StringFunctions.NextNonWhitespaceChar(line, indParenthClose + 1);
			}
			else if (chrDs == '?')
			{
				// A further '?' is stepped over and the walk continues after it.
				idAfter = line.IndexOf(chrDs, idAfter + 1);
				if (idAfter == line.Length - 1)
					return idAfter;
				idPrior = idAfter;
				chrDs = StringFunctions.NextNonWhitespaceChar(line, idAfter + 1);
			}
			else
				break;
		}
		return idPrior;
	}
}
