using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;

internal static class _g1497
{
	internal const string _g1498 = "DorbevoTempSpecialIfOperator";

	private const string QuotePlaceholder = "Dorbevo_temp_quote";

	private const string QuotePairPlaceholder = "Dorbevo_temp_quote_pair";

	private const string CDataKeyPrefix = "XML Verbatim";

	private static int cDataCounter = 0;

	private static Dictionary<string, string> cDataLiterals = new Dictionary<string, string>();

	private static HashSet<string> escapableKeywords = new HashSet<string>();

	private static readonly List<string> vb6Statements = new List<string>() {
	"Set",
	"Let",
	"Kill",
	"Close",
	"Open"
};

	private const string ColonPlaceholder = "Dorbevo_temp_colon";

	private const string DashPlaceholder = "Dorbevo_temp_dash";

	private const string MultilinePlaceholder = "DorbevoTempMultiline";

	private const string MultilineOpenTag = "DorbevoTempMultilineOpenTag";

	private const string MultilineCloseTag = "DorbevoTempMultilineCloseTag";

	private const string MultilineSlashRSlashN = "DorbevoTempMultilineSlashRSlashN";

	private const string MultilineDoubleQuote = "DorbevoTempMultilineDoubleQuote";

	private const string MultilineLineJoin = "DorbevoTempMultilineStringLiteralLineJoin";

	/// <summary>
	/// The escapable keywords are those in _g548._g562 that are not in _g548._g564. Those in _g564
	/// are only escaped after a dot.
	/// </summary>
	static _g1497()
	{
		foreach (string _loopVar0 in _g548._g562)
		{
			string innerCSharpKeyword = _loopVar0;
			if (!_g548._g564.Contains(innerCSharpKeyword))
				escapableKeywords.Add(innerCSharpKeyword);
		}
	}

	private enum XmlLiteralState
	{
		VersionState,
		CommentState,
		HierarchyState,
		NoState
	}
	/// <summary>
	/// True when the word matches an escapable keyword only in lower case, so it differs from it
	/// only in case.
	/// </summary>
	internal static bool Copyright_LorriVik_g1500(string word)
	{
		if (escapableKeywords.Contains(word.ToLower()) && !escapableKeywords.Contains(word))
			return true;
		return false;
	}

	private static void EscapeKeywordIdentifiers(ref string line)
	{
		int bracketIndex = -1;
		while ((bracketIndex = _g1332._g1374(line, '[', bracketIndex + 1, false)) > -1)
		{
			int i = _g144._g149(line, bracketIndex, _g143.Square);
			if (i > -1)
			{
				string attrib = line.Substring(bracketIndex + 1, i - bracketIndex - 1);
				if (_g526.Copyright_LorriVik_g530(attrib))
				{
					if (bracketIndex > 0)
					{
						if (attrib == "Delegate" || attrib == "Enum")
						{
							var beforeBracket = line.Substring(0, bracketIndex).TrimEnd();
							if (_g1332.Copyright_LorriVik_g1345(beforeBracket, Copyright_LorriVik_g2160.Copyright_LorriVik_g2185) || _g1332.Copyright_LorriVik_g1345(beforeBracket, Copyright_LorriVik_g2160._g2267) || _g1332.Copyright_LorriVik_g1345(beforeBracket, Copyright_LorriVik_g2160._g2279) || _g1332.Copyright_LorriVik_g1345(beforeBracket, Copyright_LorriVik_g2160._g2287))
							{
								if (attrib == "Delegate")
									_g1332._g1362(ref line, bracketIndex, 1 + i - bracketIndex, "System.Delegate");
								else if (attrib == "Enum")
									_g1332._g1362(ref line, bracketIndex, 1 + i - bracketIndex, "System.Enum");
								continue;
							}
						}
					}
					// The closing bracket is removed first, so bracketIndex stays valid for the
					// second removal.
					line = line.Remove(i, 1);
					line = line.Remove(bracketIndex, 1);
					if (_g548.Copyright_LorriVik_g560(attrib))
						line = line.Substring(0, bracketIndex) + "@" + line.Substring(bracketIndex).TrimStart();
					else if (_g548._g551(attrib))
					{
						if (!_g1008._g1042(attrib) && attrib != "Enum" || (i - 1 >= line.Length || line[i - 1] != '.' || !char.IsUpper(attrib[0])) && !_g1332.Copyright_LorriVik_g1345(line.Substring(0, bracketIndex), " As ") && !_g1332.Copyright_LorriVik_g1345(line.Substring(0, bracketIndex), " New "))
							line = line.Substring(0, bracketIndex) + "@" + line.Substring(bracketIndex).TrimStart();
					}
				}
			}
		}

		// Every remaining escapable keyword used as an identifier gets an '@' prefix.
		foreach (string keyword in escapableKeywords)
			_g1332._g1363(ref line, keyword, "@" + keyword, true, false, true);
		if (line.IndexOf('.') > -1)
		{
			foreach (string keyword in _g548._g564)
			{
				int index = -1;
				while ((index = _g1332._g1374(line, "." + keyword, index + 1, false, false, false)) > -1)
				{
					// A dotted member named like a keyword in _g564 gets '@' unless it follows
					// System or System.Reflection. A dotted "new" is left alone after Me, MyBase
					// or MyClass, and "gettype" is never escaped.
					if (keyword != "gettype")
					{
						string beforePart = line.Substring(0, index);
						if (!_g1332.Copyright_LorriVik_g1345(beforePart, "System") && !_g1332.Copyright_LorriVik_g1345(beforePart, "System.Reflection") && !(keyword == "new" && (_g1332.Copyright_LorriVik_g1345(beforePart, "Me") || _g1332.Copyright_LorriVik_g1345(beforePart, "MyBase") || _g1332.Copyright_LorriVik_g1345(beforePart, "MyClass"))))
						{
							string afterPart = line.Substring(index + 1, keyword.Length);
							_g1332._g1362(ref line, index + 1, keyword.Length, "@" + afterPart);
							// The index is advanced once more for the inserted '@'.
							index++;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// A line starting with REM is a comment unless REM is followed by a letter, digit or
	/// underscore, as in an identifier such as "Remove".
	/// </summary>
	private static bool IsRemComment(string line)
	{
		if (_g1332._g1344(line.TrimStart(), "REM", false, false))
		{
			string trimLine = line.Trim();
			if (trimLine.Length == 3)
				return true;
			else if (char.IsWhiteSpace(trimLine[3]))
				return true;
			else if (_g526._g529(trimLine[3]) || char.IsDigit(trimLine[3]) || trimLine[3] == '_')
				return false;
			else
				return true;
		}
		return false;
	}

	/// <summary>
	/// Splits a declaration with several declarators. The current line keeps the first one.
	/// extraLine gets the keyword and modifiers followed by the rest, so that it can be processed
	/// as its own declaration.
	/// </summary>
	internal static void _g1501(string declarationKeyword, ref string line, out string extraLine)
	{
		extraLine = "";
		if (line.IndexOf('=') > -1)
		{
			if (_g1332.Copyright_LorriVik_g1375(_g1323._g1324(line), "=" + Copyright_LorriVik_g2160._g2253, 0, true, false, false) > -1 || _g1332.Copyright_LorriVik_g1375(_g1323._g1324(line), "=" + Copyright_LorriVik_g2160._g2161, 0, true, false, false) > -1)
				return;
		}
		int commaIndex = FindTopLevelComma(line);
		if (commaIndex > 0)
		{
			string leftExpr = "", pattern = declarationKeyword;
			int index = _g1332._g1374(line, pattern, 0);
			while (true)
			{
				int patternEnd = index + pattern.Length;
				pattern = _g1332._g1393(line.Substring(patternEnd));
				if (pattern.Length == 0)
				{
					leftExpr = declarationKeyword;
					break;
				}
				else if (_g1332._g1343(pattern, Copyright_LorriVik_g2160.Copyright_LorriVik_g2315) || _g1332._g1343(pattern, Copyright_LorriVik_g2160.Copyright_LorriVik_g2305) || _g1332._g1343(pattern, Copyright_LorriVik_g2160.Copyright_LorriVik_g2195) || _g1332._g1343(pattern, Copyright_LorriVik_g2160._g2316) || _g1332._g1343(pattern, Copyright_LorriVik_g2160._g2341))
					index = _g1332._g1374(line, pattern, patternEnd);
				else
				{
					index = _g1332._g1374(line, pattern, patternEnd);
					leftExpr = line.Substring(0, index).Trim();
					break;
				}
			}
			string rightExpr = line.Substring(commaIndex + 1).Trim();
			line = line.Substring(0, commaIndex).TrimEnd(' ');
			int compoundAssignOpIndex = _g1332._g1374(line, " " + Copyright_LorriVik_g2160.Copyright_LorriVik_g2185 + " ", 0);
			if (compoundAssignOpIndex == -1)
			{
				var simpleAssignOpIndex = _g1332._g1374(rightExpr, " " + Copyright_LorriVik_g2160.Copyright_LorriVik_g2185 + " ", 0);
				if (simpleAssignOpIndex > -1)
				{
					var rightPart = rightExpr.Substring(simpleAssignOpIndex);
					var altExprs = _g1332.Copyright_LorriVik_g1370(rightPart, ',', false);
					var extraLeft = altExprs[0];
					line = line + extraLeft;
				}
			}
			// The extra line repeats the leading text found before the first name, so the
			// split-off declarators keep their modifiers.
			extraLine = _g1332.Copyright_LorriVik_g1340 + leftExpr + " " + rightExpr;
		}
	}

	/// <summary>
	/// Splits a multi-variable statement that starts with one of the two keywords. The rest goes on
	/// an inserted line, and lineIndex is advanced to it.
	/// </summary>
	internal static void _g1502(ref string line, List<string> lines, ref int lineIndex)
	{
		if (line.IndexOf(',') == -1)
			return;
		if (!_g1332._g1344(line.TrimStart(), Copyright_LorriVik_g2160._g2306, false, false))
			return;
		if (_g1332._g1344(line.TrimStart(), Copyright_LorriVik_g2160._g2307, false, false) || _g1332._g1344(line.TrimStart(), Copyright_LorriVik_g2160._g2306, false, false))
		{
			int commaIndex = FindTopLevelComma(line);
			if (commaIndex > 0)
			{
				string varLetKeyword = "";
				if (_g1332._g1344(line.TrimStart(), Copyright_LorriVik_g2160._g2307, false, false))
					varLetKeyword = Copyright_LorriVik_g2160._g2307;
				else if (_g1332._g1344(line.TrimStart(), Copyright_LorriVik_g2160._g2306, false, false))
					varLetKeyword = Copyright_LorriVik_g2160._g2306;
				string remainder = line.Substring(commaIndex + 1).Trim();
				line = line.Substring(0, commaIndex).TrimEnd(' ');
				string lead = _g1332.Copyright_LorriVik_g1340;
				lineIndex += 1;
				lines.Insert(lineIndex, lead + varLetKeyword + " " + remainder);
			}
		}
	}

	private static int FindTopLevelComma(string line)
	{
		int commaIndex = 0;
		while ((commaIndex = line.IndexOf(',', commaIndex + 1)) > 0)
		{
			if (!_g144._g152(line, commaIndex, _g143.Round) && !_g144._g152(line, commaIndex, _g143.Curly) && !_g1332.Copyright_LorriVik_g1380(line, commaIndex))
				return commaIndex;
		}
		return -1;
	}

	internal static string _g1503(string code, out int lineCount, bool isFragment, bool handleCommentBlocks, bool unusedOption, string fileName)
	{
		_g719._g728 = isFragment;
		int startTime = Environment.TickCount;
		_g719._g727 = false;
		lineCount = 0;
		_g1314.Copyright_LorriVik_g1320(ref code);
		var lines = new List<string>();
		lines.AddRange(_g1332._g1341(code));
		var targCode = new StringBuilder();
		string quickLine = "";
		string singleLineComment = "";
		bool multiLineContinuation = false;
		string lineBeforeMultiLineSplit = "";
		int i = -1;
		int emptyLines = 0;
		int emptyCommentLines = 0;
		bool getBlockOpen = false;
		bool joinedIsVersion = false;
		bool joinedNonGluedTag = false;
		bool importsHandled = false;
		bool webHandler = false;
		_g43 commentReplacementState = handleCommentBlocks ? new _g43() : null;
		while (i < lines.Count - 1)
		{
			// Conversion stops with an empty result when the application signals it, even if
			// output was already collected.
			if (!AppUI._g1069 && App._g18)
				return "";
			_g602._g611();
			try
			{
				i++;
				int begIndex = i;
				string line = lines[i];
				quickLine = line.TrimEnd('\r');
				// "ignore" marks a line whose text was already merged into an earlier line. That
				// happens for CDATA, XML literal and multiline string joining. Such a line must
				// produce no output of its own.
				if (quickLine == "ignore")
					continue;
				// A carriage return left inside a list entry means two physical lines. The tail is
				// inserted as the next entry and handled on its own pass.
				int crIndex = quickLine.IndexOf('\r');
				if (crIndex > -1)
				{
					begIndex++;
					lines.Insert(begIndex, quickLine.Substring(crIndex + 1));
					quickLine = quickLine.Substring(0, crIndex);
				}
				_g602._g622 = quickLine;
				_g257._g264(quickLine, "CleanupPass", fileName, false);
				// Project-level imports are written once, just before the first line that is not
				// blank, a preprocessor line, an Option statement or a plain comment. A doc
				// comment line ("'''") counts as a first line.
				if (!multiLineContinuation && Copyright_LorriVik_g1520._g1524 && !isFragment && !importsHandled && quickLine.Length > 0 && !_g1323.Copyright_LorriVik_g1325(quickLine.TrimStart(), '#') && (_g1323._g1327(quickLine, "'''") || !_g1323._g1327(quickLine.TrimStart(), "'")) && !_g1332._g1344(quickLine.TrimStart(), "Option "))
				{
					importsHandled = true;
					var prevLineNotBlank = i > 0 && lines[i - 1].Trim().Length > 0;
					var topLevelImports = _g2103._g2129;
					bool initialized = false;
					if (topLevelImports.Count > 0)
					{
						foreach (string importsVal in topLevelImports)
						{
							var imp = "Imports " + importsVal;
							// An import the source already contains, followed by a carriage
							// return, is not added again. The header note is written only before
							// the first import that is actually added.
							if (_g1323.Copyright_LorriVik_g1330(code, imp + '\r') == -1)
							{
								if (!initialized)
								{
									if (prevLineNotBlank)
										targCode.Append(_g1332._g1337);
									_g602._g619(targCode, _g599.FormerlyVBProjectLevelImports);
								}
								targCode.Append(_g1332._g1337 + imp);
								initialized = true;
							}
						}
					}
					if (_g2103.Copyright_LorriVik_g2130.Count > 0)
					{
						foreach (string importsVal in _g2103.Copyright_LorriVik_g2130)
						{
							// Imports present in both lists are emitted only once, under the first
							// header.
							if (!_g2103._g2129.Contains(importsVal))
							{
								var imp = "Imports " + importsVal;
								if (_g1323.Copyright_LorriVik_g1330(code, imp + '\r') == -1)
								{
									if (!initialized)
									{
										if (prevLineNotBlank)
											targCode.Append(_g1332._g1337);
										_g602._g619(targCode, _g599.FormerlyVBWebConfigImports);
									}
									targCode.Append(_g1332._g1337 + imp);
									initialized = true;
								}
							}
						}
					}
					if (initialized)
					{
						// A blank line separates the added imports from the code unless the next
						// source line is already blank.
						if (i + 1 >= lines.Count || lines[i + 1].Trim().Length != 0)
							targCode.Append(_g1332._g1337);
					}
				}
				if (!multiLineContinuation && quickLine.Length > 0)
				{
					if (_g1323._g1327(quickLine.TrimStart(), "Imports <") || _g1323._g1327(quickLine.TrimStart(), "Imports<"))
					{
						_g602._g618(_g599.TargetLanguageDoesNotAllowImportingXMLNamespaces);
						quickLine = _g943._g959(quickLine);
						// XML namespace imports have no target equivalent. The line is reported
						// and rewritten by _g943._g959, and skips all further processing.
						goto EndLineEvaluation;
					}
					else if (_g1332._g1344(quickLine.TrimStart(), "Imports ") && quickLine.IndexOf(',') > -1)
					{
						var importsIndex = _g1332._g1374(quickLine, "Imports ", 0);
						var importsVal = quickLine.Substring(importsIndex + "Imports ".Length).Trim();
						// "Imports A, B" is split into one Imports line per name, inserted after
						// the current line. The loop continues without output, so only the
						// inserted lines appear.
						var imports = _g1332.Copyright_LorriVik_g1370(importsVal, ',', false);
						if (imports.Length > 1)
						{
							var lead = _g1332._g1339(quickLine);
							for (int j = 0; j < imports.Length; j++)
							{
								begIndex++;
								lines.Insert(begIndex, lead + "Imports " + imports[j].Trim());
							}
							continue;
						}
					}
				}
				if (!multiLineContinuation && quickLine.Length > 0 && quickLine.IndexOf('<') > -1 && quickLine.IndexOf('%') > -1 && _g1323._g1327(_g1323._g1324(quickLine), "<%@WebHandler"))
				{
					// Once a WebHandler directive is seen, comment-block handling is disabled for
					// the rest of the file.
					webHandler = true;
				}
				else
				{
					bool lineContDone;
					if (multiLineContinuation)
					{
						lineContDone = true;
						_g1332._g1377(ref quickLine);
						_g1332._g1363(ref quickLine, "\t", _g1421.Copyright_LorriVik_g1450, true, false, true);
						// Joining a continued line: after '.' or '(' the pieces are glued with no
						// space. A next line that starts with '.' is glued to the previous one
						// unless that one ends in ',' or '{'. The trailing space is kept only when
						// the previous line ends with a word that _g548._g551 accepts. In all
						// other cases the original spacing is kept.
						if (_g1323._g1326(lineBeforeMultiLineSplit.TrimEnd(), '.') || _g1323._g1326(lineBeforeMultiLineSplit.TrimEnd(), '('))
							quickLine = lineBeforeMultiLineSplit.TrimEnd() + quickLine.Trim();
						else if (_g1323.Copyright_LorriVik_g1325(quickLine.TrimStart(), '.') && !_g1323._g1326(lineBeforeMultiLineSplit.TrimEnd(), ',') && !_g1323._g1326(lineBeforeMultiLineSplit.TrimEnd(), '{'))
						{
							string letter = _g526._g532(lineBeforeMultiLineSplit.TrimEnd());
							if (letter.Length > 0 && _g548._g551(letter))
								quickLine = lineBeforeMultiLineSplit + quickLine.Trim();
							else
								quickLine = lineBeforeMultiLineSplit.TrimEnd() + quickLine.Trim();
						}
						else
							quickLine = lineBeforeMultiLineSplit + quickLine.Trim();
						// The continuation is consumed here. lineContDone then skips the comment,
						// Rem, tab and blank-line handling that already ran on the first piece.
						multiLineContinuation = false;
					}
					else
						lineContDone = false;
					if (handleCommentBlocks && !webHandler && quickLine.Trim().Length > 0)
					{
						bool done = false;
						bool delimiter = false;
						Copyright_LorriVik_g50._g54(ref quickLine, lines, ref begIndex, false, commentReplacementState, ref delimiter, ref done, out var skipTo, out var columnStart);
						if (done)
							goto EndLineEvaluation;
					}
					if (!lineContDone && quickLine.Length > 0)
					{
						// In comment lines only the leading tabs are replaced, so tabs inside the
						// comment text survive.
						if (_g1323._g1327(quickLine.TrimStart(), "'"))
						{
							if (_g1323.Copyright_LorriVik_g1330(quickLine, "\t") > -1)
							{
								var firstCharIndex = quickLine.Length - quickLine.TrimStart().Length;
								quickLine = quickLine.Substring(0, firstCharIndex).Replace("\t", _g1421.Copyright_LorriVik_g1450) + quickLine.Substring(firstCharIndex);
							}
						}
						else
							_g1332._g1363(ref quickLine, "\t", _g1421.Copyright_LorriVik_g1450, true, false, true);
					}
					singleLineComment = "";
					if (!lineContDone && _g1323._g1327(quickLine.TrimStart(), "'"))
					{
						// Doc comments are "'''" but not "''''". Four or more apostrophes are
						// treated as an ordinary comment.
						if (_g1323._g1327(quickLine.TrimStart(), "'''") && !_g1323._g1327(quickLine.TrimStart(), "''''"))
						{
							if (App.Copyright_LorriVik_g35 == Copyright_LorriVik_g0.JavaCode)
							{
								var trimmedLine = quickLine.Trim();
								// For Java, a closing summary tag that is the last doc comment
								// line is dropped.
								if (trimmedLine.TrimStart('\'').Trim() == "</summary>" && i + 1 < lines.Count && !_g1323._g1327(lines[i + 1].TrimStart(), "'''"))
									continue; // remove redundant '</summary>'
							}
							_g1936._g1937(ref quickLine);
						}
						else
						{
							_g1314._g1319(ref quickLine);
							// A comment that becomes empty after _g1314._g1319 produces no output
							// line at all.
							if (quickLine.Trim().Length == 0)
								continue;
							emptyCommentLines += 1;
							// Only the first apostrophe is replaced, so "' it's" becomes "//
							// it's".
							_g1332._g1363(ref quickLine, "'", "//", false, false, true);
						}
						goto EndLineEvaluation;
					}
					if (!lineContDone && IsRemComment(quickLine))
					{
						// The search is case-insensitive, so "REM" and "rem" are both turned into
						// "//". One following whitespace character is dropped.
						int remIndex = _g1332.Copyright_LorriVik_g1375(quickLine, "Rem", 0, true, false, false);
						if (remIndex > -1)
						{
							_g1332._g1362(ref quickLine, remIndex, 3, "//");
							if (remIndex + "//".Length < quickLine.Length && char.IsWhiteSpace(quickLine[remIndex + "//".Length]))
								quickLine = quickLine.Remove(remIndex + "//".Length, 1);
							emptyCommentLines += 1;
							goto EndLineEvaluation;
						}
					}
					if (!lineContDone)
						_g1332._g1377(ref quickLine);
					if (quickLine.Length > 0)
					{
						_g943._g968(ref quickLine, out singleLineComment);
						_g773._g774(quickLine, lines, i, out var multiLineHandled);
						if (multiLineHandled)
							continue;
						_g773.Copyright_LorriVik_g775(quickLine, lines, i, out multiLineHandled);
						if (multiLineHandled)
							continue;
						// Must run after the comment split above. A quote inside a trailing
						// comment would otherwise look like an open string literal.
						MarkMultilineStringLiterals(ref quickLine, lines, i, out var literalSpansLines, out var openStringLiteral);
						// The literal was never closed before the end of the input. The joined
						// text is commented out, and all markers are removed except the line
						// joins, which become real line breaks.
						if (openStringLiteral)
						{
							_g602._g618(_g599.StringLiteralCloseNotFound);
							quickLine = quickLine
								.Replace(MultilineOpenTag, "")
								.Replace(MultilineCloseTag, "")
								.Replace(MultilineSlashRSlashN, "")
								.Replace(MultilineDoubleQuote, "")
								.Replace(MultilineLineJoin, _g1332._g1337);
							quickLine = "//" + quickLine;
							goto EndLineEvaluation;
						}
					}
					bool xmlLiteralJoined = false;
					bool stringConcatJoined = false;
					// A trailing underscore marks an explicit continuation. There are four cases,
					// checked in order: a line that is only "_" becomes empty; a comment on the
					// next line cancels the join; a string concatenation whose next line starts
					// with or continues a string is not joined; everything else is held back and
					// joined with the next line.
					if (_g1323._g1326(quickLine.TrimEnd(), '_'))
					{
						// explicit line continuation
						if (quickLine.Trim() == "_")
							quickLine = "";
						else if (_g1323._g1328(quickLine.TrimEnd(), " _"))
						{
							// VB allows a comment after a continued line. Joining would turn the
							// code of the next line into part of a comment, so the underscore is
							// just dropped.
							if (i + 1 < lines.Count && (_g1323._g1327(lines[i + 1].TrimStart(), "'") || IsRemComment(lines[i + 1])))
								quickLine = quickLine.TrimEnd(' ', '_');
							else if ((_g1323._g1328(quickLine.TrimEnd(), "= _") || _g1323._g1328(quickLine.TrimEnd(), "+ _") || _g1323._g1328(quickLine.TrimEnd(), "& _")) && i + 1 < lines.Count && _g1323.Copyright_LorriVik_g1325(lines[i + 1].TrimStart(), '"') && !Copyright_LorriVik_g1840.Copyright_LorriVik_g1865(quickLine.Trim(), true) && !_g1332._g1344(quickLine.TrimStart(), Copyright_LorriVik_g2160._g2272) && !_g1332._g1344(quickLine.TrimStart(), Copyright_LorriVik_g2160._g2273) && !_g144._g152(quickLine, quickLine.Length - 1, _g143.Round))
							{
								// The two lines stay separate. The flag prevents the glued-tag
								// join at the end of this line's processing.
								stringConcatJoined = true;
								quickLine = quickLine.TrimEnd(' ', '_');
							}
							else if (_g1323._g1328(quickLine.TrimEnd(), "\" _") && i + 1 < lines.Count && (_g1323.Copyright_LorriVik_g1325(lines[i + 1].TrimStart(), '+') || _g1323.Copyright_LorriVik_g1325(lines[i + 1].TrimStart(), '&')) && !Copyright_LorriVik_g1840.Copyright_LorriVik_g1865(quickLine.Trim(), true) && !_g1332._g1344(quickLine.TrimStart(), Copyright_LorriVik_g2160._g2272) && !_g1332._g1344(quickLine.TrimStart(), Copyright_LorriVik_g2160._g2273) && !_g144._g152(quickLine, quickLine.Length - 1, _g143.Round))
							{
								stringConcatJoined = true;
								quickLine = quickLine.TrimEnd(' ', '_');
							}
							else
							{
								multiLineContinuation = true;
								// Held text excludes the trailing spaces and underscore. The next
								// iteration prepends it to the following line.
								lineBeforeMultiLineSplit = quickLine.TrimEnd(' ').TrimEnd('_');
								continue;
							}
						}
					}
					else if (!_g1323.Copyright_LorriVik_g1325(quickLine.TrimStart(), '<'))
					{
						int ltIndex = _g1332._g1374(quickLine, '<', 0, false);
						if (ltIndex > 0)
						{
							if (_g1323._g1327(quickLine.Substring(ltIndex).TrimStart(), "<![CDATA["))
							{
								// openQuoteIndex points at the last '[' of "<![CDATA[", so the
								// content starts one position later.
								int openQuoteIndex = ltIndex + "<![CDATA[".Length - 1;
								int closeQuoteIndex = _g1323.Copyright_LorriVik_g1330(quickLine, "]]>", openQuoteIndex);
								if (closeQuoteIndex > -1)
								{
									// closeQuoteIndex + 2 is the index of the final '>' of "]]>".
									int fulfilledIndex = closeQuoteIndex + 2;
									// A CDATA section on a single line becomes a normal string
									// argument. Its content is not escaped here.
									string backString3 = "\"" + quickLine.Substring(openQuoteIndex + 1, closeQuoteIndex - openQuoteIndex - 1) + "\"";
									_g1332._g1362(ref quickLine, ltIndex, fulfilledIndex - ltIndex + 1, "new System.Xml.XmlDocument().CreateCDataSection(" + backString3 + ")");
								}
								else
								{
									// the CDATA section continues on the following lines
									string cDataString = "@\"" + quickLine.Substring(openQuoteIndex + 1);
									for (int j = i + 1; j < lines.Count; j++)
									{
										var cDataLine = lines[j].TrimEnd();
										closeQuoteIndex = _g1323.Copyright_LorriVik_g1330(cDataLine, "]]>", 0);
										if (closeQuoteIndex > -1)
										{
											int fulfilledIndex = closeQuoteIndex + 2;
											cDataString = cDataString + _g1332._g1337 + cDataLine.Substring(0, closeQuoteIndex) + "\"";
											cDataCounter += 1;
											string key = CDataKeyPrefix + cDataCounter.ToString();
											// cDataCounter only grows. Keys stay unique for the
											// life of the process, even though cDataLiterals
											// entries are removed once they are used.
											cDataLiterals.Add(key, cDataString);
											quickLine = quickLine.Substring(0, ltIndex) + "new System.Xml.XmlDocument().CreateCDataSection(" + key + ")";
											// Text after "]]>" on the closing line is kept after
											// the call.
											if (fulfilledIndex < cDataLine.Length - 1)
												quickLine += cDataLine.Substring(fulfilledIndex + 1);
											lines[j] = "ignore";
											break;
										}
										cDataString = cDataString + _g1332._g1337 + cDataLine;
										lines[j] = "ignore";
									}
								}
							}
							else
							{
								char prevChar = _g1332.Copyright_LorriVik_g1390(quickLine, ltIndex - 1);
								bool isInside = _g144._g152(quickLine, ltIndex, _g143.Round);
								// An XML literal is recognised after '=', after "Select" or
								// "Return", or as an argument after '(' or ','. The argument case
								// is excluded when the line contains any of the listed keywords.
								bool isBoundary = prevChar != '=' && isInside != false && (prevChar == '(' || prevChar == ',') && (_g1332._g1371(quickLine, Copyright_LorriVik_g2160._g2254, 0, false) == -1 && _g1332._g1371(quickLine, Copyright_LorriVik_g2160._g2323, 0, false) == -1 && _g1332._g1371(quickLine, Copyright_LorriVik_g2160._g2301, 0, false) == -1 && _g1332._g1371(quickLine, Copyright_LorriVik_g2160._g2288, 0, false) == -1 && _g1332._g1371(quickLine, Copyright_LorriVik_g2160._g2202, 0, false) == -1) && _g1332._g1371(quickLine, Copyright_LorriVik_g2160._g2237, 0, false) == -1;
								if (prevChar == '=' || isBoundary || _g1332.Copyright_LorriVik_g1345(quickLine.Substring(0, ltIndex).TrimEnd(), "Select") || _g1332.Copyright_LorriVik_g1345(quickLine.Substring(0, ltIndex).TrimEnd(), "Return"))
								{
									// join all lines of the XML literal into this line
									XmlLiteralState xmlProcessingState = XmlLiteralState.NoState;
									bool isEmptyXMLHierarchy = false;
									int stateIndex = 0;
									bool embeddedExpressionTag = false;
									string tagName = "";
									xmlLiteralJoined = true;
									bool complexXMLLiteral = false;
									// Colons and dashes are hidden during joining so that the tag
									// and comment searches below do not stop on them. The finally
									// block restores them even if an exception occurs.
									ProtectXmlPunctuation(ref quickLine);
									try
									{
										for (int j = i; j < lines.Count; j++)
										{
											if (j > i)
											{
												// A continuation underscore inside the literal is
												// removed. A space is inserted instead so the tags
												// stay apart.
												bool continuedGluedTag = _g1323._g1326(quickLine.TrimEnd(), '_');
												if (continuedGluedTag)
													quickLine = quickLine.TrimEnd('_', ' ');
												bool blankLine = false;
												if (!_g1323.Copyright_LorriVik_g1325(lines[j].TrimStart(), '<'))
												{
													quickLine += " ";
													blankLine = true;
												}
												bool isVersion = false;
												bool nonGluedLookingTag = false;
												bool gluedTag;
												if (continuedGluedTag)
													gluedTag = false;
												else if (_g1323._g1326(quickLine, '>'))
													gluedTag = false;
												else
													gluedTag = _g1182._g1183(quickLine, lines, j, ref isVersion, ref nonGluedLookingTag, handleCommentBlocks);

												if (!blankLine)
												{
													if (continuedGluedTag || gluedTag)
														quickLine += " ";
												}
												quickLine += lines[j].Trim();
												ProtectXmlPunctuation(ref quickLine);
												// Each joined line is marked so that the main loop
												// skips it later.
												lines[j] = "ignore";
											}
											if (stateIndex < quickLine.Length)
											{
												if (ltIndex == -1 || stateIndex > 0)
													ltIndex = _g1332._g1374(quickLine, '<', stateIndex, false);
											}
											// The state machine classifies the first '<' of each
											// part as a declaration ("<?"), a comment ("<!--") or
											// an element. Declarations and comments are skipped to
											// their end; an element is followed until its
											// hierarchy is complete.
											if (xmlProcessingState == XmlLiteralState.NoState)
											{
												if (ltIndex < quickLine.Length - 1)
												{
													if (quickLine[ltIndex + 1] == '?')
														xmlProcessingState = XmlLiteralState.VersionState;
													else if (_g1323._g1327(quickLine.Substring(ltIndex + 1).TrimStart(), "!--"))
														xmlProcessingState = XmlLiteralState.CommentState;
													else
														xmlProcessingState = XmlLiteralState.HierarchyState;
												}
												else
													xmlProcessingState = XmlLiteralState.NoState;
												if (xmlProcessingState == XmlLiteralState.HierarchyState)
												{
													// A root that is an embedded expression ("<<%=" or
													// "<<%:") has no tag name. It ends at the first line
													// that closes with "/>" and is not followed by
													// another tag.
													if (_g1323._g1327(quickLine.Substring(ltIndex).TrimStart(), "<<%=") || _g1323._g1327(quickLine.Substring(ltIndex).TrimStart(), "<<%:"))
														embeddedExpressionTag = true;
													else
													{
														tagName = _g526.Copyright_LorriVik_g535(quickLine.Substring(ltIndex + 1));
														int closeIndex = _g1323.Copyright_LorriVik_g1330(quickLine, tagName, ltIndex + 1) + tagName.Length;
														if (_g1323._g1327(quickLine.Substring(closeIndex).TrimStart(), "/>"))
															isEmptyXMLHierarchy = true;
														else
														{
															int closeTagBracket = quickLine.IndexOf('>', closeIndex);
															int emptyTagEndPartIndex = _g1323.Copyright_LorriVik_g1330(quickLine, "/>", closeIndex);
															// The opening tag is not closed on this line, or it
															// contains a "/>" before its '>'. Later lines may
															// then end the literal with a single "/>".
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
												int structAt = _g1332._g1374(quickLine, xmlStruct, ltIndex);
												if (structAt > -1)
												{
													stateIndex = structAt;
													xmlProcessingState = XmlLiteralState.NoState;
													if (structAt + xmlStruct.Length < quickLine.Length)
													{
														// After a declaration or comment, a following '<'
														// starts the next part. Any other character ends the
														// literal.
														if (_g1332._g1388(quickLine, structAt + xmlStruct.Length) == '<')
															ltIndex = _g1332._g1374(quickLine, '<', structAt, false);
														else
															isEmptyXMLHierarchy = true;
													}
													else
													{
														// A declaration or comment that ends the line ends
														// the literal, unless the next non-blank line starts
														// with '<'.
														var nextHierarchyIndex = _g943._g971(lines, j + 1);
														if (nextHierarchyIndex > -1)
														{
															if (!_g1323.Copyright_LorriVik_g1325(lines[nextHierarchyIndex].TrimStart(), '<'))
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
													if (_g1323._g1328(quickLine, "/>"))
													{
														int nextNonBlankIndexB = _g943._g971(lines, j + 1);
														if (nextNonBlankIndexB <= -1 || !_g1323.Copyright_LorriVik_g1325(lines[nextNonBlankIndexB].TrimStart(), '<'))
															isEmptyXMLHierarchy = true;
													}
												}
												else
												{
													// Occurrences preceded by '.' are axis properties,
													// not tags, so they are subtracted. The element is
													// complete once the start tags, with or without
													// attributes, equal the end tags. Example:
													// "<a><a></a></a>" gives 2 = 2.
													var endTagCount = _g1332._g1386(quickLine, "</" + tagName + ">", false, false, true);
													int startTagCount = 0;
													if (endTagCount > 0)
													{
														startTagCount = _g1332._g1386(quickLine, "<" + tagName + ">", false, false, true);
														startTagCount -= _g1332._g1386(quickLine, ".<" + tagName + ">", false, false, true);
													}
													int attributedStartTagCount = _g1332._g1386(quickLine, "<" + tagName + " ", false, false, true);
													attributedStartTagCount -= _g1332._g1386(quickLine, ".<" + tagName + " ", false, false, true);
													// A single self-closing element such as "<a x="1"/>"
													// counts as complete when the matching '<' of its
													// final "/>" is the root start.
													if (attributedStartTagCount == 1 && endTagCount == 0 && _g1323._g1328(quickLine.TrimEnd(), "/>") && ltIndex == _g144.Copyright_LorriVik_g150(quickLine, _g1323._g1331(quickLine, "/>") + 1, _g143.Angle))
														isEmptyXMLHierarchy = true;
													else if (attributedStartTagCount == 1 && endTagCount == 1 && startTagCount == 0)
														isEmptyXMLHierarchy = true;
													else if (endTagCount > 0 && startTagCount + attributedStartTagCount == endTagCount)
														isEmptyXMLHierarchy = true;
													else if (complexXMLLiteral && quickLine.IndexOf('<', ltIndex + 1) == -1 && _g1323._g1328(quickLine, "/>") && _g1323.Copyright_LorriVik_g1330(quickLine, "/>", ltIndex) == _g1323._g1331(quickLine, "/>"))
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
						// A line that became empty (for example a lone "_") is counted as empty
						// and emitted as such.
						if (quickLine.Trim().Length == 0)
						{
							emptyLines++;
							goto EndLineEvaluation;
						}
						string trimStartLine = quickLine.Trim();
						// A line made only of NUL characters is treated as empty.
						if (trimStartLine.Trim('\0').Length == 0)
						{
							quickLine = "";
							emptyLines++;
							goto EndLineEvaluation;
						}
					}
					// Where _g1182._g1183 reports an unfinished construct, the line is held back
					// and joined with the next one. String concatenations joined above are
					// excluded.
					if (!stringConcatJoined && _g1182._g1183(quickLine, lines, i, ref joinedIsVersion, ref joinedNonGluedTag, handleCommentBlocks))
					{
						multiLineContinuation = true;
						lineBeforeMultiLineSplit = quickLine + " ";
						continue;
					}
					_g602._g622 = quickLine;
					_g1314._g1319(ref quickLine);
					// A line that becomes empty after _g1314._g1319 produces no output line.
					if (quickLine.Trim().Length == 0)
						continue;

					_g1421.Copyright_LorriVik_g1455(ref quickLine);

					if (!isFragment || !_g943._g993(ref quickLine))
					{
						_g1332._g1366(ref quickLine, "Assembly :", "Assembly:", false);

						// spacing around '=' comparisons:
						if (quickLine.IndexOf('=') > -1)
						{
							if (_g1332._g1371(quickLine, "True", 0, false) > -1)
							{
								// Replacements within each group run in order. For example, ": =
								// True" is restored to ":=True" after "=True" was spaced, so named
								// arguments keep their ":=".
								_g1332._g1363(ref quickLine, "=True", " = True", true, true, false);
								_g1332._g1363(ref quickLine, ": = True", ":=True", true, true, false);
								_g1332._g1363(ref quickLine, "  = True", " = True", true, true, false);
								_g1332._g1363(ref quickLine, " =True", " = True", true, true, false);
							}
							if (_g1332._g1371(quickLine, "False", 0, false) > -1)
							{
								_g1332._g1363(ref quickLine, "=False", " = False", true, true, false);
								_g1332._g1363(ref quickLine, ": = False", ":=False", true, true, false);
								_g1332._g1363(ref quickLine, "  = False", " = False", true, true, false);
								_g1332._g1363(ref quickLine, " =False", " = False", true, true, false);
							}
							if (_g1332._g1371(quickLine, "Nothing", 0, false) > -1)
							{
								_g1332._g1363(ref quickLine, "=Nothing", " = Nothing", true, true, false);
								_g1332._g1363(ref quickLine, ": = Nothing", ":=Nothing", true, true, false);
								_g1332._g1363(ref quickLine, "  = Nothing", " = Nothing", true, true, false);
								_g1332._g1363(ref quickLine, " =Nothing", " = Nothing", true, true, false);
							}
							if (quickLine.IndexOf('0') > -1)
							{
								if (_g1332._g1372(quickLine, "Count", 0, false) > -1)
								{
									_g1332._g1363(ref quickLine, "Count=0", "Count = 0", true, true, false);
									_g1332._g1363(ref quickLine, "Count =0", "Count = 0", true, true, false);
									_g1332._g1363(ref quickLine, "Count= 0", "Count = 0", true, true, false);
								}
								if (_g1332._g1372(quickLine, "Length", 0, false) > -1)
								{
									_g1332._g1363(ref quickLine, "Length=0", "Length = 0", true, true, false);
									_g1332._g1363(ref quickLine, "Length =0", "Length = 0", true, true, false);
									_g1332._g1363(ref quickLine, "Length= 0", "Length = 0", true, true, false);
								}
							}
						}
						if (quickLine.IndexOf('>') > -1)
						{
							if (_g1332._g1371(quickLine, "True", 0, false) > -1)
							{
								_g1332._g1363(ref quickLine, "<>True", " <> True", true, true, false);
								_g1332._g1363(ref quickLine, "  <> True", " <> True", true, true, false);
								_g1332._g1363(ref quickLine, " <>True", " <> True", true, true, false);
							}
							if (_g1332._g1371(quickLine, "False", 0, false) > -1)
							{
								_g1332._g1363(ref quickLine, "<>False", " <> False", true, true, false);
								_g1332._g1363(ref quickLine, "  <> False", " <> False", true, true, false);
								_g1332._g1363(ref quickLine, " <>False", " <> False", true, true, false);
							}
							if (_g1332._g1371(quickLine, "Nothing", 0, false) > -1)
							{
								_g1332._g1363(ref quickLine, "<>Nothing", " <> Nothing", true, true, false);
								_g1332._g1363(ref quickLine, "  <> Nothing", " <> Nothing", true, true, false);
								_g1332._g1363(ref quickLine, " <>Nothing", " <> Nothing", true, true, false);
							}
							if (quickLine.IndexOf('0') > -1)
							{
								if (_g1332._g1372(quickLine, "Count", 0, false) > -1)
								{
									_g1332._g1363(ref quickLine, "Count<>0", "Count <> 0", true, true, false);
									_g1332._g1363(ref quickLine, "Count <>0", "Count <> 0", true, true, false);
									_g1332._g1363(ref quickLine, "Count<> 0", "Count <> 0", true, true, false);
									_g1332._g1363(ref quickLine, "Count>0", "Count > 0", true, true, false);
									_g1332._g1363(ref quickLine, "Count >0", "Count > 0", true, true, false);
									_g1332._g1363(ref quickLine, "Count> 0", "Count > 0", true, true, false);
								}
								if (_g1332._g1372(quickLine, "Length", 0, false) > -1)
								{
									_g1332._g1363(ref quickLine, "Length<>0", "Length <> 0", true, true, false);
									_g1332._g1363(ref quickLine, "Length <>0", "Length <> 0", true, true, false);
									_g1332._g1363(ref quickLine, "Length<> 0", "Length <> 0", true, true, false);
									_g1332._g1363(ref quickLine, "Length>0", "Length > 0", true, true, false);
									_g1332._g1363(ref quickLine, "Length >0", "Length > 0", true, true, false);
									_g1332._g1363(ref quickLine, "Length> 0", "Length > 0", true, true, false);
								}
							}
						}
						_g943.Copyright_LorriVik_g955(ref quickLine);
						if (App.Copyright_LorriVik_g35 != Copyright_LorriVik_g0.JavaCode)
							_g1332._g1366(ref quickLine, Copyright_LorriVik_g2160._g2194 + " MySettings", Copyright_LorriVik_g2160._g2194 + " Settings", false);

						// property modifiers:
						if (_g1332._g1371(quickLine, Copyright_LorriVik_g2160._g2203, 0, false) > -1)
						{
							_g1332._g1366(ref quickLine, Copyright_LorriVik_g2160.Copyright_LorriVik_g2300 + " " + Copyright_LorriVik_g2160._g2203, Copyright_LorriVik_g2160.Copyright_LorriVik_g2300, false);
							_g1332._g1366(ref quickLine, Copyright_LorriVik_g2160._g2203 + " " + Copyright_LorriVik_g2160.Copyright_LorriVik_g2300, Copyright_LorriVik_g2160.Copyright_LorriVik_g2300, false);
							_g1332._g1366(ref quickLine, Copyright_LorriVik_g2160._g2303 + " " + Copyright_LorriVik_g2160._g2203, Copyright_LorriVik_g2160._g2303, false);
							_g1332._g1366(ref quickLine, Copyright_LorriVik_g2160._g2203 + " " + Copyright_LorriVik_g2160._g2303, Copyright_LorriVik_g2160._g2303, false);
							_g1332._g1366(ref quickLine, Copyright_LorriVik_g2160._g2252 + " " + Copyright_LorriVik_g2160._g2203, Copyright_LorriVik_g2160._g2252, false);
							_g1332._g1366(ref quickLine, Copyright_LorriVik_g2160._g2203 + " " + Copyright_LorriVik_g2160._g2252, Copyright_LorriVik_g2160._g2252, false);
							_g1332._g1366(ref quickLine, Copyright_LorriVik_g2160._g2302 + " " + Copyright_LorriVik_g2160._g2203, Copyright_LorriVik_g2160._g2302, false);
							_g1332._g1366(ref quickLine, Copyright_LorriVik_g2160._g2203 + " " + Copyright_LorriVik_g2160._g2302, Copyright_LorriVik_g2160._g2302, false);
							_g1332._g1366(ref quickLine, Copyright_LorriVik_g2160._g2316 + " " + Copyright_LorriVik_g2160._g2203, Copyright_LorriVik_g2160._g2316, false);
							_g1332._g1366(ref quickLine, Copyright_LorriVik_g2160._g2203 + " " + Copyright_LorriVik_g2160._g2316, Copyright_LorriVik_g2160._g2316, false);
							_g1332._g1366(ref quickLine, Copyright_LorriVik_g2160._g2341 + " " + Copyright_LorriVik_g2160._g2203, Copyright_LorriVik_g2160._g2341, false);
							_g1332._g1366(ref quickLine, Copyright_LorriVik_g2160._g2203 + " " + Copyright_LorriVik_g2160._g2341, Copyright_LorriVik_g2160._g2341, false);
							_g1332._g1366(ref quickLine, Copyright_LorriVik_g2160.Copyright_LorriVik_g2305 + " " + Copyright_LorriVik_g2160._g2203, Copyright_LorriVik_g2160.Copyright_LorriVik_g2305, false);
							_g1332._g1366(ref quickLine, Copyright_LorriVik_g2160._g2203 + " " + Copyright_LorriVik_g2160.Copyright_LorriVik_g2305, Copyright_LorriVik_g2160.Copyright_LorriVik_g2305, false);
							_g1332._g1366(ref quickLine, Copyright_LorriVik_g2160.Copyright_LorriVik_g2315 + " " + Copyright_LorriVik_g2160._g2203, Copyright_LorriVik_g2160.Copyright_LorriVik_g2315, false);
							_g1332._g1366(ref quickLine, Copyright_LorriVik_g2160._g2203 + " " + Copyright_LorriVik_g2160.Copyright_LorriVik_g2315, Copyright_LorriVik_g2160.Copyright_LorriVik_g2315, false);
						}
						if (!getBlockOpen && _g1749.Copyright_LorriVik_g1760(quickLine))
						{
							int indexOfGetAccessor = _g1332.Copyright_LorriVik_g1375(quickLine, Copyright_LorriVik_g2160._g2234, 0, false, false, false);
							string accessorModifier = quickLine.Substring(0, indexOfGetAccessor).Trim();
							if (accessorModifier.Length == 0 || _g1332._g1343(accessorModifier, Copyright_LorriVik_g2160._g2303) || _g1332._g1343(accessorModifier, Copyright_LorriVik_g2160.Copyright_LorriVik_g2300) || _g1332._g1343(accessorModifier, Copyright_LorriVik_g2160._g2252) || _g1332._g1343(accessorModifier, Copyright_LorriVik_g2160._g2302) || _g1332._g1343(accessorModifier, Copyright_LorriVik_g2160._g2302 + " " + Copyright_LorriVik_g2160._g2252))
								getBlockOpen = true;
						}
						else if (getBlockOpen && _g1332._g1343(quickLine.Trim(), Copyright_LorriVik_g2160._g2214))
						{
							getBlockOpen = false;
						}

						_g1332._g1363(ref quickLine, "( " + Copyright_LorriVik_g2160._g2287, "(" + Copyright_LorriVik_g2160._g2287, true);
						if (_g1323.Copyright_LorriVik_g1325(quickLine.TrimStart(), '#'))
						{
							_g1936.Copyright_LorriVik_g1955(ref quickLine);
							if (quickLine.Length == 0)
								continue;
							else if (App.Copyright_LorriVik_g35 == Copyright_LorriVik_g0.CSharpCode || App.Copyright_LorriVik_g35 == Copyright_LorriVik_g0.CPlusCode)
							{
								if (_g1323._g1327(quickLine.TrimStart(), "#pragma warning") || _g1323._g1327(quickLine.TrimStart(), "#pragma warning"))
									goto EndLineEvaluation;
								else if (App.Copyright_LorriVik_g35 == Copyright_LorriVik_g0.CSharpCode)
								{
									if (_g1323._g1327(quickLine.TrimStart(), "#region"))
										goto EndLineEvaluation;
									else if (_g1323._g1327(quickLine.TrimStart(), "#endregion"))
										goto EndLineEvaluation;
								}
								else if (App.Copyright_LorriVik_g35 == Copyright_LorriVik_g0.CPlusCode)
								{
									if (_g1323._g1327(quickLine.TrimStart(), "#pragma region") || _g1323._g1327(quickLine.TrimStart(), "#pragma endregion"))
										goto EndLineEvaluation;
								}
							}
						}
						// A joined XML literal can contain keywords that would look like a
						// single-line If, so splitting is skipped for it.
						if (!xmlLiteralJoined)
							SplitSingleLineIf(ref quickLine, ref begIndex, lines);

						// statements separated by colons:
						Copyright_LorriVik_g295._g346(ref quickLine);
						var colonIndex = _g1332._g1374(quickLine, ':', 0, false);
						if (colonIndex > 0 && !xmlLiteralJoined && !_g144._g152(quickLine, colonIndex, _g143.Angle))
						{
							// A trailing colon after an identifier that is not a keyword and not
							// rejected by _g673._g677 is a label and is kept. In all other cases
							// it is removed.
							if (colonIndex == quickLine.Length - 1)
							{
								var labelVal = quickLine.Substring(0, colonIndex).Trim();
								if ((!_g526.Copyright_LorriVik_g530(labelVal) || _g548._g551(labelVal)) && !_g673._g677(labelVal))
									quickLine = quickLine.TrimEnd(':').TrimEnd();
							}
							else if (_g1332._g1374(quickLine, "Assembly:", 0) == -1 && _g1332._g1388(quickLine, colonIndex + 1) != '=' && !_g1749.Copyright_LorriVik_g1780(quickLine, colonIndex))
							{
								bool cont = false;
								string afterColon = quickLine.Substring(colonIndex + 1).Trim();
								var prevPart = quickLine.Substring(0, colonIndex).TrimEnd();
								// In a one-line property, a second accessor after the colon that
								// starts with "accessor=" is merged into the first part. The colon
								// is then searched for again on the shortened line.
								if (_g1332._g1344(quickLine.TrimStart(), Copyright_LorriVik_g2160._g2203, false, false) && prevPart.IndexOf('=') == -1)
								{
									int getValIndex = _g1332.Copyright_LorriVik_g1375(quickLine, Copyright_LorriVik_g2160._g2203, 0, false, false, false);
									string accessor = _g526._g534(quickLine.Substring(getValIndex + Copyright_LorriVik_g2160._g2203.Length));
									if (_g1323._g1327(_g1323._g1324(afterColon), accessor + "="))
									{
										int accessorIndex = _g1323.Copyright_LorriVik_g1330(quickLine, accessor, colonIndex);
										quickLine = quickLine.Remove(accessorIndex, accessor.Length);
										quickLine = quickLine.Remove(colonIndex, 1);
										_g1332._g1377(ref quickLine);
										colonIndex = _g1332._g1374(quickLine, ':', 0, false);
										if (colonIndex > -1 && _g1332._g1388(quickLine, colonIndex + 1) != '=' && !_g1749.Copyright_LorriVik_g1780(quickLine, colonIndex))
											afterColon = quickLine.Substring(colonIndex + 1).Trim();
										else
											cont = true;
									}
								}
								if (!cont)
								{
									// A single identifier before the colon is a label, so the
									// colon stays and the rest goes on a new line.
									if (_g526.Copyright_LorriVik_g530(prevPart.Trim()) && !_g548._g551(prevPart.Trim()))
										quickLine = quickLine.Substring(0, colonIndex + 1);
									else
										quickLine = quickLine.Substring(0, colonIndex).TrimEnd(' ');
									string addedLine = _g1332._g1339(quickLine) + afterColon;
									// The added line for this keyword loses one indentation unit,
									// so it lines up with the statement it closes.
									if (afterColon == Copyright_LorriVik_g2160._g2218 && _g1323._g1327(addedLine, _g1421.Copyright_LorriVik_g1450))
										addedLine = addedLine.Substring(_g1421.Copyright_LorriVik_g1450.Length);
									begIndex++;
									lines.Insert(begIndex, addedLine);
								}
							}
						}
						MoveModifiersToFront(ref quickLine);
						ConvertXmlAxisProperties(ref quickLine);
						// Must come after the colon and If splitting so that each statement is
						// escaped on its own.
						EscapeKeywordIdentifiers(ref quickLine);

						// hexadecimal, octal and binary literals:
						if (quickLine.IndexOf('&') > -1)
						{
							if (_g1332._g1374(quickLine, "&H", 0, true, false, false) > -1)
							{
								_g1332._g1363(ref quickLine, "&H", "0x", true, true, false);

								// remove VB type characters such as in 0x0001I and 0x0001S
								int hexIndex = -1;
								while ((hexIndex = _g1332._g1374(quickLine, "0x", hexIndex + 1, true, true, false)) > -1)
								{
									int hexLen = _g673._g711(quickLine.Substring(hexIndex));
									if (quickLine.Length > hexIndex + hexLen)
									{
										var hexEnd = hexIndex + hexLen;
										var mark = quickLine[hexEnd].ToString().ToUpper();
										if (mark == "I" || mark == "S")
											quickLine = quickLine.Remove(hexEnd, 1);
									}
								}
							}
							if (_g1332._g1374(quickLine, "&O", 0, true, false, false) > -1)
							{
								int octalIndex = -1;
								// Each octal literal "&O17" is replaced by the hex text that
								// _g673._g698 produces for its digits.
								while ((octalIndex = _g1332._g1374(quickLine, "&O", octalIndex + 1, true, false, false)) > 0)
								{
									var exSt = _g673._g699(quickLine, octalIndex + 2);
									_g1332._g1362(ref quickLine, octalIndex, "&O".Length + exSt.Length, "0x" + _g673._g698(exSt));
								}
							}
							if (_g1332._g1374(quickLine, "&B", 0, true, false, false) > -1)
							{
								// Binary literals are only rewritten where the first digit is 0 or
								// 1 directly after "&B".
								_g1332._g1363(ref quickLine, "&B0", "0b0", true, true, false);
								_g1332._g1363(ref quickLine, "&B1", "0b1", true, true, false);
							}
							// "&" used as a string concatenation operator without spaces, as in "a"&b&c
							if (quickLine.IndexOf('&') > -1)
							{
								int ampIndex = -1;
								while ((ampIndex = _g1332._g1374(quickLine, '&', ampIndex + 1, false)) > -1)
								{
									if (ampIndex < quickLine.Length - 1)
									{
										if (_g526._g527(quickLine[ampIndex + 1]) || char.IsDigit(quickLine[ampIndex + 1]))
										{
											// "&" directly before a letter or digit gets a space
											// after it, so "a"&b reads as concatenation. 'O' and
											// 'o' are excluded so that octal prefixes are not
											// split.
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
							if (App.Copyright_LorriVik_g35 == Copyright_LorriVik_g0.CPlusCode || App.Copyright_LorriVik_g35 == Copyright_LorriVik_g0.JavaCode)
							{
								// For C++ and Java the "Global." qualifier is removed. "Namespace
								// Global." is protected by a temporary name and put back
								// afterwards.
								_g1332._g1366(ref quickLine, "Global .", "Global.", true);
								_g1332._g1366(ref quickLine, "Namespace Global.", "Namespace xGlobal.", false);
								_g1332._g1366(ref quickLine, "Global.", "", true);
								_g1332._g1366(ref quickLine, "Namespace xGlobal.", "Namespace Global.", false);
							}
							_g1332._g1363(ref quickLine, "Global.Microsoft.VisualBasic.", "Microsoft.VisualBasic.", true, true, false);
						}

						// integer division assignment:
						if (quickLine.IndexOf('\\') > -1)
						{
							int opIndex = _g1332._g1374(quickLine, "\\=", 0, false, true, false);
							// Compound integer division is expanded. For example, "a \= b" becomes
							// "a = a \ b". This is skipped on operator overload lines.
							if (opIndex > -1 && _g1332._g1374(quickLine, Copyright_LorriVik_g2160._g2288 + " \\", 0) == -1 && _g1332._g1374(quickLine, Copyright_LorriVik_g2160._g2288 + "\\", 0) == -1)
							{
								string rightPart2 = _g943._g981(quickLine, opIndex, Copyright_LorriVik_g940.None).Trim();
								_g1332._g1362(ref quickLine, opIndex, "\\=".Length, " = " + rightPart2 + " \\ ");
								_g1332._g1377(ref quickLine);
							}
						}

						// exponentiation:
						if (quickLine.IndexOf('^') > -1)
						{
							bool setStatement = _g1332._g1374(quickLine, Copyright_LorriVik_g2160._g2288 + " ^", 0) > -1 || _g1332._g1374(quickLine, Copyright_LorriVik_g2160._g2288 + "^", 0) > -1;
							if (!setStatement)
							{
								// Same as above for "^=": "a ^= 2" becomes "a = a ^ 2", and then
								// '^' becomes a System.Math.Pow call.
								int opIndex = _g1332._g1374(quickLine, "^=", 0, false, true, false);
								if (opIndex > -1)
								{
									string rightPart = _g943._g981(quickLine, opIndex, Copyright_LorriVik_g940.None).Trim();
									_g1332._g1362(ref quickLine, opIndex, "^=".Length, " = " + rightPart + " ^ ");
									_g1332._g1377(ref quickLine);
								}
								_g636._g663(ref quickLine, "^", "System.Math.Pow", "", true, Copyright_LorriVik_g2160._g2288);
							}
							// An overloaded "^" operator has no target equivalent; it is only
							// reported.
							if (setStatement)
							{
								_g602._g618(_g599.NoEquivalentToOverloadingExponentiationOperator);
							}
						}

						if (getBlockOpen)
						{
							// Inside an open get block only CType calls and enclosed comments are
							// handled.
							ConvertCTypeToConversionFunctions(ref quickLine);
							if (_g1323.Copyright_LorriVik_g1325(quickLine.TrimStart(), '<'))
							{
								_g1936._g1942(ref quickLine, out var enclosedComment);
								if (enclosedComment.Length > 0)
									singleLineComment += enclosedComment;
							}
						}
						else
						{
							// conversions of True to numeric types:
							if (quickLine.IndexOf('(') > -1 && _g1332._g1371(quickLine, "True", 0, false) > -1)
							{
								// VB converts True to -1 for signed numbers and to the maximum
								// value for unsigned ones, so these casts are replaced by the
								// constant.
								_g1332._g1366(ref quickLine, "CShort(True)", "-1", true);
								_g1332._g1366(ref quickLine, "CInt(True)", "-1", true);
								_g1332._g1366(ref quickLine, "CLng(True)", "-1", true);
								_g1332._g1366(ref quickLine, "CSByte(True)", "-1", true);
								_g1332._g1366(ref quickLine, "CDec(True)", "-1", true);
								_g1332._g1366(ref quickLine, "CDbl(True)", "-1", true);
								_g1332._g1366(ref quickLine, "CSng(True)", "-1", true);
								_g1332._g1366(ref quickLine, "CUShort(True)", "UShort.MaxValue", true);
								_g1332._g1366(ref quickLine, "CUInt(True)", "UInteger.MaxValue", true);
								_g1332._g1366(ref quickLine, "CULng(True)", "ULong.MaxValue", true);
								_g1332._g1366(ref quickLine, "CByte(True)", "Byte.MaxValue", true);

								if (_g1332._g1371(quickLine, "CType", 0, false) > -1)
								{
									_g1332._g1366(ref quickLine, "CType(True, Short)", "-1", true);
									_g1332._g1366(ref quickLine, "CType(True, Int16)", "-1", true);
									_g1332._g1366(ref quickLine, "CType(True, System.Int16)", "-1", true);
									_g1332._g1366(ref quickLine, "CType(True, Integer)", "-1", true);
									_g1332._g1366(ref quickLine, "CType(True, Int32)", "-1", true);
									_g1332._g1366(ref quickLine, "CType(True, System.Int32)", "-1", true);
									_g1332._g1366(ref quickLine, "CType(True, Long)", "-1", true);
									_g1332._g1366(ref quickLine, "CType(True, Int64)", "-1", true);
									_g1332._g1366(ref quickLine, "CType(True, System.Int64)", "-1", true);
									_g1332._g1366(ref quickLine, "CType(True, SByte)", "-1", true);
									_g1332._g1366(ref quickLine, "CType(True, System.SByte)", "-1", true);
									_g1332._g1366(ref quickLine, "CType(True, Decimal)", "-1", true);
									_g1332._g1366(ref quickLine, "CType(True, System.Decimal)", "-1", true);
									_g1332._g1366(ref quickLine, "CType(True, Double)", "-1", true);
									_g1332._g1366(ref quickLine, "CType(True, System.Double)", "-1", true);
									_g1332._g1366(ref quickLine, "CType(True, Single)", "-1", true);
									_g1332._g1366(ref quickLine, "CType(True, System.Single)", "-1", true);
									_g1332._g1366(ref quickLine, "CType(True, UShort)", "UShort.MaxValue", true);
									_g1332._g1366(ref quickLine, "CType(True, UInt16)", "UShort.MaxValue", true);
									_g1332._g1366(ref quickLine, "CType(True, System.UInt16)", "UShort.MaxValue", true);
									_g1332._g1366(ref quickLine, "CType(True, UInteger)", "UInteger.MaxValue", true);
									_g1332._g1366(ref quickLine, "CType(True, UInt32)", "UInteger.MaxValue", true);
									_g1332._g1366(ref quickLine, "CType(True, System.UInt32)", "UInteger.MaxValue", true);
									_g1332._g1366(ref quickLine, "CType(True, ULong)", "ULong.MaxValue", true);
									_g1332._g1366(ref quickLine, "CType(True, UInt64)", "ULong.MaxValue", true);
									_g1332._g1366(ref quickLine, "CType(True, System.UInt64)", "ULong.MaxValue", true);
									_g1332._g1366(ref quickLine, "CType(True, Byte)", "Byte.MaxValue", true);
									_g1332._g1366(ref quickLine, "CType(True, System.Byte)", "Byte.MaxValue", true);
								}
							}

							// conversions of False to numeric types:
							if (quickLine.IndexOf('(') > -1 && _g1332._g1371(quickLine, "False", 0, false) > -1)
							{
								_g1332._g1366(ref quickLine, "CShort(False)", "0", true);
								_g1332._g1366(ref quickLine, "CUShort(False)", "0", true);
								_g1332._g1366(ref quickLine, "CInt(False)", "0", true);
								_g1332._g1366(ref quickLine, "CUInt(False)", "0", true);
								_g1332._g1366(ref quickLine, "CLng(False)", "0", true);
								_g1332._g1366(ref quickLine, "CULng(False)", "0", true);
								_g1332._g1366(ref quickLine, "CSByte(False)", "0", true);
								_g1332._g1366(ref quickLine, "CByte(False)", "0", true);
								_g1332._g1366(ref quickLine, "CDec(False)", "0", true);
								_g1332._g1366(ref quickLine, "CDbl(False)", "0", true);
								_g1332._g1366(ref quickLine, "CSng(False)", "0", true);

								if (_g1332._g1371(quickLine, "CType", 0, false) > -1)
								{
									_g1332._g1366(ref quickLine, "CType(False, Short)", "0", true);
									_g1332._g1366(ref quickLine, "CType(False, UShort)", "0", true);
									_g1332._g1366(ref quickLine, "CType(False, Int16)", "0", true);
									_g1332._g1366(ref quickLine, "CType(False, System.Int16)", "0", true);
									_g1332._g1366(ref quickLine, "CType(False, UInt16)", "0", true);
									_g1332._g1366(ref quickLine, "CType(False, System.UInt16)", "0", true);
									_g1332._g1366(ref quickLine, "CType(False, Integer)", "0", true);
									_g1332._g1366(ref quickLine, "CType(False, UInteger)", "0", true);
									_g1332._g1366(ref quickLine, "CType(False, Int32)", "0", true);
									_g1332._g1366(ref quickLine, "CType(False, System.Int32)", "0", true);
									_g1332._g1366(ref quickLine, "CType(False, UInt32)", "0", true);
									_g1332._g1366(ref quickLine, "CType(False, System.UInt32)", "0", true);
									_g1332._g1366(ref quickLine, "CType(False, Long)", "0", true);
									_g1332._g1366(ref quickLine, "CType(False, ULong)", "0", true);
									_g1332._g1366(ref quickLine, "CType(False, Int64)", "0", true);
									_g1332._g1366(ref quickLine, "CType(False, System.Int64)", "0", true);
									_g1332._g1366(ref quickLine, "CType(False, UInt64)", "0", true);
									_g1332._g1366(ref quickLine, "CType(False, System.UInt64)", "0", true);
									_g1332._g1366(ref quickLine, "CType(False, SByte)", "0", true);
									_g1332._g1366(ref quickLine, "CType(False, System.SByte)", "0", true);
									_g1332._g1366(ref quickLine, "CType(False, Byte)", "0", true);
									_g1332._g1366(ref quickLine, "CType(False, System.Byte)", "0", true);
									_g1332._g1366(ref quickLine, "CType(False, Decimal)", "0", true);
									_g1332._g1366(ref quickLine, "CType(False, System.Decimal)", "0", true);
									_g1332._g1366(ref quickLine, "CType(False, Double)", "0", true);
									_g1332._g1366(ref quickLine, "CType(False, System.Double)", "0", true);
									_g1332._g1366(ref quickLine, "CType(False, Single)", "0", true);
									_g1332._g1366(ref quickLine, "CType(False, System.Single)", "0", true);
								}
							}
							if (IsVB6Statement(quickLine))
								_g602._g618(_g599.AppConvertsFromVBDotNetNotVB6);
							_g1936._g1942(ref quickLine, out var enclosedComment);
							if (enclosedComment.Length > 0)
								singleLineComment += enclosedComment;

							if (App.Copyright_LorriVik_g35 == Copyright_LorriVik_g0.JavaCode)
								_g636._g662(ref quickLine, "CObj", "Object");
							else if (App.Copyright_LorriVik_g35 == Copyright_LorriVik_g0.CSharpCode)
								_g636._g662(ref quickLine, "CObj", "object");
							else if (App.Copyright_LorriVik_g35 == Copyright_LorriVik_g0.CPlusCode)
								_g636._g662(ref quickLine, "CObj", "Object^");

							ConvertDictionaryAccess(ref quickLine);
							ConvertNullableTypes(ref quickLine);
							ConvertNullConditionalOperators(ref quickLine);
							_g1504(ref quickLine);

							// XML literals:
							if (App.Copyright_LorriVik_g35 != Copyright_LorriVik_g0.JavaCode && !_g1323.Copyright_LorriVik_g1325(quickLine.TrimStart(), '<'))
							{
								try
								{
									ConvertXmlLiterals(ref quickLine);
								} finally
								{
									// The pair placeholder must be restored before the single one,
									// because QuotePlaceholder is a prefix of
									// QuotePairPlaceholder. Restoring the single one first would
									// leave "_pair" text behind.
									quickLine = quickLine.Replace(QuotePairPlaceholder, "\"\"");
									quickLine = quickLine.Replace(QuotePlaceholder, "\"");
								}
							}

							// whitespace fixing:
							_g1332._g1363(ref quickLine, "{ }", "{}", true, false, true);
							if (quickLine.IndexOf('(') > -1)
							{
								_g1332._g1363(ref quickLine, "(of ", "(Of ", true, false, true);
							}
							_g1332._g1363(ref quickLine, "< >", "<>", true, false, true);
							if (quickLine.IndexOf('=') > -1)
							{
								// "=<" is corrected to "<=". The next line reverts the damage this
								// does to an embedded expression start "=<%".
								_g1332._g1363(ref quickLine, "=<", "<=", true, false, true);
								_g1332._g1363(ref quickLine, "<=%", "=<%", true, false, true);
								_g1332._g1363(ref quickLine, "=>", ">=", true, false, true);
								_g1332._g1363(ref quickLine, "< =", "<=", true, false, true);
								_g1332._g1363(ref quickLine, "> =", ">=", true, false, true);
								_g1332._g1363(ref quickLine, ": =", ":=", true, false, true);
							}
							_g1332._g1363(ref quickLine, ") (", ")(", true, false, true);
							_g1332._g1363(ref quickLine, "( ", "(", true, false, true);
							_g1332._g1363(ref quickLine, " )", ")", true, false, true);
							_g1332._g1363(ref quickLine, " ,", ",", true, false, true);
							_g1332._g1363(ref quickLine, ")" + Copyright_LorriVik_g2160.Copyright_LorriVik_g2185, ") " + Copyright_LorriVik_g2160.Copyright_LorriVik_g2185, true);

							// casing of well-known names:
							if (quickLine.IndexOf('.') > -1)
							{
								_g1332._g1366(ref quickLine, "System.EventArgs", "System.EventArgs", false);
								_g1332._g1366(ref quickLine, "String.Empty", "String.Empty", true);
								_g1332._g1366(ref quickLine, "Boolean.FalseString", "Boolean.FalseString", true);
								_g1332._g1366(ref quickLine, "Boolean.TrueString", "Boolean.TrueString", true);
								if (_g1332._g1372(quickLine, "Convert", 0, false) > -1)
								{
									_g1332._g1363(ref quickLine, "Convert.ToInt16", "Convert.ToInt16", true);
									_g1332._g1363(ref quickLine, "Convert.ToInt32", "Convert.ToInt32", true);
									_g1332._g1363(ref quickLine, "Convert.ToInt64", "Convert.ToInt64", true);
									_g1332._g1363(ref quickLine, "Convert.ToUInt16", "Convert.ToUInt16", true);
									_g1332._g1363(ref quickLine, "Convert.ToUInt32", "Convert.ToUInt32", true);
									_g1332._g1363(ref quickLine, "Convert.ToUInt64", "Convert.ToUInt64", true);
									_g1332._g1363(ref quickLine, "Convert.ToString", "Convert.ToString", true);
									_g1332._g1363(ref quickLine, "Convert.ToDecimal", "Convert.ToDecimal", true);
									_g1332._g1363(ref quickLine, "Convert.ToBoolean", "Convert.ToBoolean", true);
									_g1332._g1363(ref quickLine, "Convert.ToDouble", "Convert.ToDouble", true);
									_g1332._g1363(ref quickLine, "Convert.ToSingle", "Convert.ToSingle", true);
									_g1332._g1363(ref quickLine, "Convert.ToByte", "Convert.ToByte", true);
									_g1332._g1363(ref quickLine, "Convert.ToSByte", "Convert.ToSByte", true);
									_g1332._g1363(ref quickLine, "Convert.ToChar", "Convert.ToChar", true);
									_g1332._g1363(ref quickLine, "Convert.ToDateTime", "Convert.ToDateTime", true);
								}
								_g1332._g1363(ref quickLine, "console.", "Console.", true);
								_g1332._g1363(ref quickLine, ".writeline(", ".WriteLine(", true);
								_g1332._g1363(ref quickLine, ".readline()", ".ReadLine()", true);
								if (_g1332._g1371(quickLine, "System", 0, false) > -1)
								{
									_g1332._g1363(ref quickLine, "System.", "System.", true);
									_g1332._g1363(ref quickLine, "System.CodeDom", "System.CodeDom", true);
									_g1332._g1363(ref quickLine, "System.Collections", "System.Collections", true);
									_g1332._g1363(ref quickLine, "System.Collections.Generic", "System.Collections.Generic", true);
									_g1332._g1363(ref quickLine, "System.ComponentModel", "System.ComponentModel", true);
									_g1332._g1363(ref quickLine, "System.Configuration", "System.Configuration", true);
									_g1332._g1363(ref quickLine, "System.Data", "System.Data", true);
									_g1332._g1363(ref quickLine, "System.Design", "System.Design", true);
									_g1332._g1363(ref quickLine, "System.Diagnostics", "System.Diagnostics", true);
									_g1332._g1363(ref quickLine, "System.DirectoryServices", "System.DirectoryServices", true);
									_g1332._g1363(ref quickLine, "System.Drawing", "System.Drawing", true);
									_g1332._g1363(ref quickLine, "System.EnterpriseServices", "System.EnterpriseServices", true);
									_g1332._g1363(ref quickLine, "System.Globalization", "System.Globalization", true);
									_g1332._g1363(ref quickLine, "System.IO", "System.IO", true);
									_g1332._g1363(ref quickLine, "System.Linq", "System.Linq", true);
									_g1332._g1363(ref quickLine, "System.Management", "System.Management", true);
									_g1332._g1363(ref quickLine, "System.Messaging", "System.Messaging", true);
									_g1332._g1363(ref quickLine, "System.Net", "System.Net", true);
									_g1332._g1363(ref quickLine, "System.Reflection", "System.Reflection", true);
									_g1332._g1363(ref quickLine, "System.Resources", "System.Resources", true);
									_g1332._g1363(ref quickLine, "System.Runtime", "System.Runtime", true);
									_g1332._g1363(ref quickLine, "System.Runtime.InteropServices", "System.Runtime.InteropServices", true);
									_g1332._g1363(ref quickLine, "System.Runtime.Remoting", "System.Runtime.Remoting", true);
									_g1332._g1363(ref quickLine, "System.Runtime.Serialization", "System.Runtime.Serialization", true);
									_g1332._g1363(ref quickLine, "System.Security", "System.Security", true);
									_g1332._g1363(ref quickLine, "System.ServiceProcess", "System.ServiceProcess", true);
									_g1332._g1363(ref quickLine, "System.Text", "System.Text", true);
									_g1332._g1363(ref quickLine, "System.Threading", "System.Threading", true);
									_g1332._g1363(ref quickLine, "System.Threading.Tasks", "System.Threading.Tasks", true);
									_g1332._g1363(ref quickLine, "System.Timers", "System.Timers", true);
									_g1332._g1363(ref quickLine, "System.Web", "System.Web", true);
									_g1332._g1363(ref quickLine, "System.Web.Services", "System.Web.Services", true);
									_g1332._g1363(ref quickLine, "System.Web.UI", "System.Web.UI", true);
									_g1332._g1363(ref quickLine, "System.Windows", "System.Windows", true);
									_g1332._g1363(ref quickLine, "System.Windows.Forms", "System.Windows.Forms", true);
									_g1332._g1363(ref quickLine, "System.Xml", "System.Xml", true);
								}
							}

							// spacing after operator overload keyword:
							if (_g1332._g1371(quickLine, Copyright_LorriVik_g2160._g2288, 0, false) > -1)
							{
								_g1332._g1366(ref quickLine, Copyright_LorriVik_g2160._g2288 + "&", Copyright_LorriVik_g2160._g2288 + " &", false);
								_g1332._g1366(ref quickLine, Copyright_LorriVik_g2160._g2288 + "^", Copyright_LorriVik_g2160._g2288 + " ^", false);
								_g1332._g1366(ref quickLine, Copyright_LorriVik_g2160._g2288 + "+", Copyright_LorriVik_g2160._g2288 + " +", false);
								_g1332._g1366(ref quickLine, Copyright_LorriVik_g2160._g2288 + "-", Copyright_LorriVik_g2160._g2288 + " -", false);
								_g1332._g1366(ref quickLine, Copyright_LorriVik_g2160._g2288 + "*", Copyright_LorriVik_g2160._g2288 + " *", false);
								_g1332._g1366(ref quickLine, Copyright_LorriVik_g2160._g2288 + "/", Copyright_LorriVik_g2160._g2288 + " /", false);
								_g1332._g1366(ref quickLine, Copyright_LorriVik_g2160._g2288 + "\\", Copyright_LorriVik_g2160._g2288 + " \\", false);
								_g1332._g1366(ref quickLine, Copyright_LorriVik_g2160._g2288 + "=", Copyright_LorriVik_g2160._g2288 + " =", false);
								_g1332._g1366(ref quickLine, Copyright_LorriVik_g2160._g2288 + "<", Copyright_LorriVik_g2160._g2288 + " <", false);
								_g1332._g1366(ref quickLine, Copyright_LorriVik_g2160._g2288 + ">", Copyright_LorriVik_g2160._g2288 + " >", false);
							}

							// conversions of an empty string to a character:
							if (quickLine.IndexOf('(') > -1)
							{
								if (_g1323.Copyright_LorriVik_g1330(quickLine, "\"") > -1)
								{
									_g1332._g1366(ref quickLine, "CChar(\"\")", "vbNullChar", true, false, false);
									_g1332._g1366(ref quickLine, "System.Convert.ToChar(\"\")", "vbNullChar", true, false, false);
									_g1332._g1366(ref quickLine, "Convert.ToChar(\"\")", "vbNullChar", true, false, false);

									if (_g1332._g1371(quickLine, "CType", 0, false) > -1)
									{
										_g1332._g1366(ref quickLine, "CType(\"\", Char)", "vbNullChar", true, false, false);
										_g1332._g1366(ref quickLine, "CType(\"\",Char)", "vbNullChar", true, false, false);
										_g1332._g1366(ref quickLine, "CType(\"\", System.Char)", "vbNullChar", true, false, false);
										_g1332._g1366(ref quickLine, "CType(\"\",System.Char)", "vbNullChar", true, false, false);
									}
								}

								ConvertCTypeToConversionFunctions(ref quickLine);
							}
							if (_g1332._g1344(quickLine.TrimStart(), Copyright_LorriVik_g2160.Copyright_LorriVik_g2280) && !_g1332._g1343(quickLine.Trim(), Copyright_LorriVik_g2160.Copyright_LorriVik_g2280))
							{
								int methodPost = _g1332.Copyright_LorriVik_g1375(quickLine, Copyright_LorriVik_g2160.Copyright_LorriVik_g2280, 0, false, false, false);
								int argStart = methodPost + Copyright_LorriVik_g2160.Copyright_LorriVik_g2280.Length;
								string postArgs = quickLine.Substring(argStart).Trim();
								int comCount = _g1332._g1386(postArgs, ',', false);
								if (comCount > 0)
								{
									for (int j = 1; j <= comCount; j++)
									{
										begIndex++;
										lines.Insert(begIndex, _g1332._g1339(quickLine) + Copyright_LorriVik_g2160.Copyright_LorriVik_g2280);
									}
								}
							}
						}
					}
				}
			// Every branch that finishes a line jumps here, so a line always passes through
			// comment-block restoration and appending. The lines that continue instead are
			// dropped, or are handled again through the lines list.
			EndLineEvaluation:
				if (commentReplacementState != null)
				{
					Copyright_LorriVik_g50._g57(ref quickLine, commentReplacementState, out var cont);
					if (cont)
					{
						lines[i] = quickLine;
						// When comment-block handling asks for another pass, the modified text is
						// written back to lines[i]. i is decremented so that the loop increments
						// it and evaluates the same slot again.
						i--;
						continue;
					}
				}
				// The first emitted line gets no leading line break, so the output never starts
				// with an empty line.
				_g602._g612(targCode);
				if (targCode.Length == 0)
					targCode.Append(quickLine);
				else
					targCode.Append(_g1332._g1337 + quickLine);

				if (singleLineComment.Length > 0)
				{
					_g1314._g1319(ref singleLineComment);
					if (singleLineComment.Length > 0)
					{
						targCode.Append(" //" + singleLineComment);
						singleLineComment = "";
					}
				}
			} catch
			{
				_g602._g609 = false;
				_g602._g619(targCode, _g594.ToDo, "The following line could not be converted:");
				targCode.Append(_g1332._g1337 + _g602._g622);
			}
		}

		// The input ended while a continuation was still pending. The collected text is flushed so
		// that it is not lost.
		if (multiLineContinuation)
		{
			_g602._g612(targCode);
			targCode.Append(_g1332._g1337 + lineBeforeMultiLineSplit + quickLine.Trim());
		}
		// lines includes every line inserted by splitting: combined statements, imports,
		// single-line If and so on. Only empty lines and comment lines are subtracted. Lines
		// marked "ignore" stay in the count.
		lineCount = lines.Count - (emptyLines + emptyCommentLines);
		_g257._g263(fileName.Length > 0 ? fileName : "snippet", Environment.TickCount - startTime, "CP");
		return targCode.ToString();
	}

	internal static void _g1504(ref string line)
	{
		int backSlash = -2;
		while ((backSlash = line.IndexOf('\\', backSlash + 2)) > 0)
		{
			if (_g1332.Copyright_LorriVik_g1380(line, backSlash))
			{
				var quotePos = _g1332._g1361(line);
				if (!Copyright_LorriVik_g1505(line, quotePos))
					_g1332._g1362(ref line, backSlash, 1, "\\\\");
			}
		}
	}

	/// <summary>
	/// True when a marked multiline literal starts right after the quote at quoteIndex.
	/// </summary>
	internal static bool Copyright_LorriVik_g1505(string line, int quoteIndex)
	{
		return quoteIndex > -1 && _g1323._g1327(line.Substring(quoteIndex + 1), MultilineOpenTag);
	}

	/// <summary>
	/// Turns CType with a known primitive target into the matching VB conversion function, for
	/// example "CType(x, Long)" into "CLng(x)". Type names are compared in lower case. Calls with
	/// any other target or argument count are left as they are.
	/// </summary>
	private static void ConvertCTypeToConversionFunctions(ref string line)
	{
		if (line.IndexOf('(') > -1)
		{
			int ctIndex = -1;
			while ((ctIndex = _g1332.Copyright_LorriVik_g1375(line, "CType(", ctIndex + 1, false, false, false)) > -1)
			{
				int openIndex = line.IndexOf('(', ctIndex);
				int closeIndex = _g144._g149(line, openIndex, _g143.Round);
				if (closeIndex > -1)
				{
					string content = _g144.Copyright_LorriVik_g145(line, openIndex, closeIndex).Trim();
					var ctArgs = _g1332.Copyright_LorriVik_g1370(content, ',', false);
					if (ctArgs.Length == 2)
					{
						var targetType = ctArgs[1].Trim().ToLower();
						switch (targetType)
						{
							case "integer":
							case "int32":
							case "system.int32":
								_g1332._g1362(ref line, ctIndex, 1 + closeIndex - ctIndex, "CInt(" + ctArgs[0].Trim() + ")");
								break;
							case "long":
							case "int64":
							case "system.int64":
								_g1332._g1362(ref line, ctIndex, 1 + closeIndex - ctIndex, "CLng(" + ctArgs[0].Trim() + ")");
								break;
							case "short":
							case "int16":
							case "system.int16":
								_g1332._g1362(ref line, ctIndex, 1 + closeIndex - ctIndex, "CShort(" + ctArgs[0].Trim() + ")");
								break;
							case "uinteger":
							case "uint32":
							case "system.uint32":
								_g1332._g1362(ref line, ctIndex, 1 + closeIndex - ctIndex, "CUInt(" + ctArgs[0].Trim() + ")");
								break;
							case "ulong":
							case "uint64":
							case "system.uint64":
								_g1332._g1362(ref line, ctIndex, 1 + closeIndex - ctIndex, "CULng(" + ctArgs[0].Trim() + ")");
								break;
							case "ushort":
							case "uint16":
							case "system.uint16":
								_g1332._g1362(ref line, ctIndex, 1 + closeIndex - ctIndex, "CUShort(" + ctArgs[0].Trim() + ")");
								break;
							case "double":
							case "system.double":
								_g1332._g1362(ref line, ctIndex, 1 + closeIndex - ctIndex, "CDbl(" + ctArgs[0].Trim() + ")");
								break;
							case "single":
							case "system.single":
								_g1332._g1362(ref line, ctIndex, 1 + closeIndex - ctIndex, "CSng(" + ctArgs[0].Trim() + ")");
								break;
							case "byte":
							case "system.byte":
								_g1332._g1362(ref line, ctIndex, 1 + closeIndex - ctIndex, "CByte(" + ctArgs[0].Trim() + ")");
								break;
							case "sbyte":
							case "system.sbyte":
								_g1332._g1362(ref line, ctIndex, 1 + closeIndex - ctIndex, "CSByte(" + ctArgs[0].Trim() + ")");
								break;
							case "string":
							case "system.string":
								_g1332._g1362(ref line, ctIndex, 1 + closeIndex - ctIndex, "CStr(" + ctArgs[0].Trim() + ")");
								break;
							case "boolean":
							case "system.boolean":
								_g1332._g1362(ref line, ctIndex, 1 + closeIndex - ctIndex, "CBool(" + ctArgs[0].Trim() + ")");
								break;
							case "char":
							case "system.char":
								_g1332._g1362(ref line, ctIndex, 1 + closeIndex - ctIndex, "CChar(" + ctArgs[0].Trim() + ")");
								break;
							case "date":
							case "datetime":
							case "system.datetime":
								_g1332._g1362(ref line, ctIndex, 1 + closeIndex - ctIndex, "CDate(" + ctArgs[0].Trim() + ")");
								break;
							case "decimal":
							case "system.decimal":
								_g1332._g1362(ref line, ctIndex, 1 + closeIndex - ctIndex, "CDec(" + ctArgs[0].Trim() + ")");
								break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Detects statements written for VB6 rather than VB.NET, so that a warning is reported. The
	/// rule is a listed keyword followed by a space and a letter, "BEGIN", "Unload Me", or "VERSION
	/// " followed by a digit.
	/// </summary>
	private static bool IsVB6Statement(string line)
	{
		foreach (string statement in vb6Statements)
		{
			if (_g1323._g1327(line.TrimStart(), statement + " "))
			{
				int stateIndex = _g1323.Copyright_LorriVik_g1330(line, statement);
				char nextCharAfterword = _g1332._g1388(line, stateIndex + statement.Length);
				if (_g526._g527(nextCharAfterword))
					return true;
			}
		}
		if (line.Trim() == "BEGIN")
			return true;
		if (line.Trim() == "Unload Me")
			return true;
		if (_g1323._g1327(line, "VERSION "))
		{
			int verIndex = _g1323.Copyright_LorriVik_g1330(line, "VERSION ");
			char nextCharAfterword = _g1332._g1388(line, verIndex + "VERSION ".Length);
			if (char.IsDigit(nextCharAfterword))
				return true;
		}
		return false;
	}

	/// <summary>
	/// Rewrites '+' and '&amp;' concatenation into '+'. Numeric operands get ".ToString()", or have
	/// the character suffix c removed where _g1347 applies. Arithmetic next to a concatenation is
	/// put in parentheses first.
	/// </summary>
	internal static void _g1506(ref string line)
	{
		int plusAmpIndex = -1;
		while ((plusAmpIndex = line.IndexOfAny(new char[2] { '+', '&'}, plusAmpIndex + 1)) > -1)
		{
			if (_g1332._g1381(line, plusAmpIndex))
				continue;
			if (plusAmpIndex > 0 && plusAmpIndex < line.Length - 1)
			{
				string rightPart = _g943._g982(line, plusAmpIndex + 1, Copyright_LorriVik_g940.None).Trim();
				int rightIndPos = _g1323.Copyright_LorriVik_g1330(line, rightPart, plusAmpIndex + 1);
				bool rightHandNum = rightPart.Length > 0 && _g1008._g1018(rightPart);
				// With "&=" and a numeric right side, only the right side is converted. For
				// example, "s &= 5" becomes "s &= 5.ToString()".
				if (rightHandNum && _g1332._g1388(line, plusAmpIndex + 1) == '=')
				{
					if (_g1332._g1347(rightPart))
						_g1332._g1362(ref line, rightIndPos, rightPart.Length, rightPart.TrimEnd('c', 'C'));
					else
						_g1332._g1362(ref line, rightIndPos, rightPart.Length, rightPart + ".ToString()");
					if (line[plusAmpIndex] == '+')
						_g1332._g1362(ref line, plusAmpIndex, 1, "&");
				}
				else
				{
					string leftPart;
					bool leftHandNum;
					int leftIndPos;
					if (rightHandNum)
					{
						leftPart = _g943._g981(line, plusAmpIndex, Copyright_LorriVik_g940.None).Trim();
						leftIndPos = _g1323._g1331(line, leftPart, plusAmpIndex - 1);
						// A left operand preceded by '&' is already part of a concatenation. Only
						// a '+' is turned into '&'.
						if (leftIndPos > 0 && _g1332.Copyright_LorriVik_g1390(line, leftIndPos - 1) == '&')
						{
							if (line[plusAmpIndex] != '+')
								continue;
							_g1332._g1362(ref line, plusAmpIndex, 1, "&");
							continue;
						}
						leftHandNum = leftPart.Length > 0 && _g1008._g1018(leftPart);
					}
					else
					{
						leftPart = "";
						leftIndPos = -1;
						leftHandNum = false;
					}
					if (leftHandNum || rightHandNum)
					{
						if (line[plusAmpIndex] == '+')
							_g1332._g1362(ref line, plusAmpIndex, 1, "&");
					}
					if (leftHandNum)
					{
						if (rightHandNum)
						{
							if (_g1332._g1347(rightPart))
								_g1332._g1362(ref line, rightIndPos, rightPart.Length, rightPart.TrimEnd('c', 'C'));
							else
							{
								_g1332._g1362(ref line, rightIndPos, rightPart.Length, rightPart + ".ToString()");
								// The index moves past the inserted text so that the same operator
								// is not found again.
								plusAmpIndex += ".ToString()".Length;
							}
							if (_g1332._g1347(leftPart))
								_g1332._g1362(ref line, leftIndPos, leftPart.Length, leftPart.TrimEnd('c', 'C'));
							else
							{
								_g1332._g1362(ref line, leftIndPos, leftPart.Length, leftPart + ".ToString()");
								plusAmpIndex += ".ToString()".Length;
							}
						}
					}
				}
			}
		}

		// Without '&' there is no concatenation to rewrite.
		if (_g1332._g1374(line, '&', 0, false) == -1)
			return;

		// enclose arithmetic operands next to a concatenation in parentheses:
		if (_g1332._g1374(line, '+', 0, false) > -1)
		{
			int ampIndex = -1;
			while ((ampIndex = _g1332._g1374(line, '&', ampIndex + 1, false)) > -1)
			{
				if (ampIndex == line.Length - 1)
					break;
				if (line[ampIndex + 1] == '=')
					continue;
				if (_g1332._g1373(line, '+', ampIndex) > -1)
				{
					// Wraps arithmetic left of '&'. For example, "a + b & c" becomes "(a + b) &
					// c". A string operand stops the wrapping, because then '+' is already
					// concatenation.
					if (line[ampIndex - 1] != ' ')
					{
						line = line.Insert(ampIndex, " ");
						ampIndex++;
					}
					bool wrapLeft = false;
					int wrapStart = -1;
					int scanIndex = ampIndex;
					while (true)
					{
						string operand = _g943._g981(line, scanIndex - 1, Copyright_LorriVik_g940.None).Trim();
						if (operand.Length == 0)
							break;
						if (_g1323._g1327(operand, "\"") || _g1323._g1328(operand, "\""))
						{
							wrapLeft = false;
							break;
						}
						int operandStart = _g1323._g1331(line, operand, scanIndex);
						char before = _g1332.Copyright_LorriVik_g1390(line, operandStart - 1);
						if (operandStart - 1 <= 0 || (before != '+' && before != '-' && before != '*' && before != '/'))
						{
							if (wrapLeft)
								wrapStart = operandStart;
							break;
						}
						wrapLeft = true;
						scanIndex = _g1332._g1373(line, before, operandStart);
					}
					if (wrapLeft)
					{
						line = line.Insert(ampIndex - 1, ")");
						line = line.Insert(wrapStart, "(");
					}
				}
				if (_g1332._g1374(line, '+', ampIndex, false) > -1)
				{
					if (line[ampIndex + 1] != ' ')
						line = line.Insert(ampIndex + 1, " ");
					bool wrapRight = false;
					int wrapEnd = -1;
					int scanIndex = ampIndex;
					while (true)
					{
						string operand = _g943._g982(line.Substring(scanIndex + 1), -1, Copyright_LorriVik_g940.None).Trim();
						if (operand.Length == 0)
							break;
						if (_g1323._g1327(operand, "\"") || _g1323._g1328(operand, "\""))
						{
							wrapRight = false;
							break;
						}
						int operandStart = _g1332._g1374(line, operand, scanIndex);
						char after = _g1332._g1388(line, operandStart + operand.Length);
						if (operandStart - 1 <= 0 || (after != '+' && after != '-' && after != '*' && after != '/'))
						{
							if (wrapRight)
								wrapEnd = operandStart + operand.Length;
							break;
						}
						wrapRight = true;
						scanIndex = _g1332._g1374(line, after, operandStart + operand.Length, false);
					}
					// Wraps arithmetic right of '&'. For example, "c & a + b" becomes "c & (a +
					// b)". The wrap is only done when it spans more than the space after '&'.
					if (wrapRight && wrapEnd > ampIndex + 2)
					{
						line = line.Insert(wrapEnd, ")");
						line = line.Insert(ampIndex + 2, "(");
					}
				}
			}
		}

		int cPlusIndex = -1;
		while ((cPlusIndex = _g1332._g1374(line, '&', cPlusIndex + 1, false)) > -1)
		{
			if (cPlusIndex == line.Length - 1)
				break;

			if (cPlusIndex < line.Length - 1)
			{
				char rightChar = _g1332._g1388(line, cPlusIndex + 1);
				if (char.IsDigit(rightChar))
				{
					string rightNum = _g943._g982(line, cPlusIndex, Copyright_LorriVik_g940.None).Trim();
					if (rightNum.Length > 0 && _g673.Copyright_LorriVik_g675(rightNum))
					{
						int rightPos = _g1323.Copyright_LorriVik_g1330(line, rightNum, cPlusIndex + 1);
						if (rightPos == cPlusIndex + 2)
						{
							int rightEnd = rightPos + rightNum.Length;
							if (rightEnd < line.Length)
							{
								char rightAfter = _g1332._g1388(line, rightEnd);
								switch (rightAfter)
								{
									case '*':
									case '+':
									case '-':
									case '/':
										// A number that is an operand of the neighbouring
										// arithmetic is not converted.
										continue;
								}
							}
							// A number right after "& " becomes a string, so "x & 5" becomes "x &
							// 5.ToString()".
							line = line.Insert(rightPos + rightNum.Length, ".ToString()");
						}
					}
				}
			}
			if (cPlusIndex > 0)
			{
				// a number constant that is part of an arithmetic operation is left alone:
				char leftChar = _g1332.Copyright_LorriVik_g1390(line, cPlusIndex - 1);
				if (char.IsDigit(leftChar))
				{
					int leftPos = line.LastIndexOf(leftChar, cPlusIndex - 1);
					if (leftPos == cPlusIndex - 2)
					{
						string leftNum = _g943._g981(line, cPlusIndex, Copyright_LorriVik_g940.None).Trim();
						if (leftNum.Length > 0 && _g673.Copyright_LorriVik_g675(leftNum))
						{
							int leftStart = _g1323._g1331(line, leftNum, cPlusIndex);
							if (leftStart > 0)
							{
								char leftBefore = _g1332.Copyright_LorriVik_g1390(line, leftStart - 1);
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
							// The index moves past the inserted text so that the same '&' is not
							// found again.
							cPlusIndex += ".ToString()".Length;
						}
					}
				}
			}
		}
		// Every remaining concatenation operator becomes '+'.
		_g1332._g1363(ref line, "&", "+", true, false, true);
	}

	/// <summary>
	/// Moves one of the recognised modifiers to the front of the statement, after any leading
	/// generic part in angle brackets. The listed pair is normalised to a single order first.
	/// </summary>
	private static void MoveModifiersToFront(ref string statement)
	{
		_g1332._g1363(ref statement, Copyright_LorriVik_g2160._g2252 + " " + Copyright_LorriVik_g2160._g2302, Copyright_LorriVik_g2160._g2302 + " " + Copyright_LorriVik_g2160._g2252, false);
		string line = statement.Trim();
		string attribution;
		bool isGeneric = _g1193._g1209(statement);
		if (isGeneric)
		{
			int indexOfGeneric = statement.IndexOf('<');
			int closingIndexOfGeneric = _g1749._g1812(statement, indexOfGeneric);
			attribution = statement.Substring(indexOfGeneric, 1 + closingIndexOfGeneric - indexOfGeneric);
			line = statement.Substring(closingIndexOfGeneric + 1).Trim();
			// Nothing follows the angle-bracket part, so there is nothing to reorder.
			if (line.Length == 0)
				return;
		}
		else
			attribution = "";
		string storedKeyword;
		if (_g1332._g1374(line, " " + Copyright_LorriVik_g2160._g2303 + " ", 0) > -1)
			storedKeyword = Copyright_LorriVik_g2160._g2303 + " ";
		else if (_g1332._g1374(line, " " + Copyright_LorriVik_g2160.Copyright_LorriVik_g2300 + " ", 0) > -1)
			storedKeyword = Copyright_LorriVik_g2160.Copyright_LorriVik_g2300 + " ";
		else if (_g1332._g1374(line, " " + Copyright_LorriVik_g2160._g2302 + " " + Copyright_LorriVik_g2160._g2252 + " ", 0) > -1)
			storedKeyword = Copyright_LorriVik_g2160._g2302 + " " + Copyright_LorriVik_g2160._g2252 + " ";
		else if (_g1332._g1374(line, " " + Copyright_LorriVik_g2160._g2252 + " ", 0) > -1)
		{
			if (_g1332._g1374(line, Copyright_LorriVik_g2160._g2302 + " " + Copyright_LorriVik_g2160._g2252, 0) == -1)
				storedKeyword = Copyright_LorriVik_g2160._g2252 + " ";
			else
				storedKeyword = "";
		}
		else if (_g1332._g1374(line, " " + Copyright_LorriVik_g2160._g2302 + " ", 0) > -1)
		{
			if (_g1332._g1374(line, Copyright_LorriVik_g2160._g2302 + " " + Copyright_LorriVik_g2160._g2252, 0) == -1)
				storedKeyword = Copyright_LorriVik_g2160._g2302 + " ";
			else
				storedKeyword = "";
		}
		else
			storedKeyword = "";
		if (storedKeyword.Length > 0)
		{
			if (isGeneric)
			{
				_g1332._g1363(ref line, storedKeyword, "", false);
				statement = _g1332._g1339(statement) + attribution + " " + storedKeyword + line;
			}
			else
			{
				_g1332._g1363(ref statement, storedKeyword, "", false);
				statement = _g1332._g1339(statement) + storedKeyword + statement.Trim();
			}
		}
	}

	/// <summary>
	/// Splits single-line If statements and lambdas into block form. The body goes on the next line
	/// with one extra indentation unit. A closing line is added when the body does not already end
	/// with the keyword in _g2218, and an Else part gets its own line.
	/// </summary>
	private static void SplitSingleLineIf(ref string line, ref int insertIndex, List<string> lines)
	{
		_g1332._g1366(ref line, Copyright_LorriVik_g2160._g2211, Copyright_LorriVik_g2160.Copyright_LorriVik_g2210, true);
		int thenIndex = _g1332._g1371(line, Copyright_LorriVik_g2160._g2326, 0, false);
		string lambdaKind;
		int lambdaIndex = _g1332.Copyright_LorriVik_g1375(line, Copyright_LorriVik_g2160._g2254 + "(", 0);
		if (lambdaIndex > -1)
			lambdaKind = "Function";
		else
		{
			lambdaIndex = _g1332.Copyright_LorriVik_g1375(line, Copyright_LorriVik_g2160._g2323 + "(", 0);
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
			int parenClosePos = _g144._g149(line, parenthPos, _g143.Round);
			if (parenClosePos > -1 && parenClosePos + 1 < line.Length)
			{
				string parenBackTail = line.Substring(parenClosePos + 1).TrimStart();
				if (_g1332._g1344(parenBackTail, Copyright_LorriVik_g2160._g2257))
				{
					line = line.Substring(0, parenClosePos + 1);
					int closingParens = 0;
					// Closing parentheses that belong to an enclosing call are moved after the
					// inserted End line. For example, "f(Sub() If a Then b)" keeps its ")" on a
					// separate line.
					while (_g1323._g1326(parenBackTail, ')'))
					{
						int mainParenPos = _g144.Copyright_LorriVik_g150(parenBackTail, parenBackTail.Length - 1, _g143.Round);
						if (mainParenPos != -1)
							break;
						parenBackTail = parenBackTail.Substring(0, parenBackTail.Length - 1).TrimEnd();
						closingParens++;
					}
					string lead = _g1332._g1339(line);
					insertIndex += 1;
					lines.Insert(insertIndex, lead + _g1421.Copyright_LorriVik_g1450 + parenBackTail);
					insertIndex += 1;
					lines.Insert(insertIndex, lead + "End " + lambdaKind);
					if (closingParens > 0)
					{
						insertIndex += 1;
						lines.Insert(insertIndex, lead + _g1332._g1396(closingParens, ")"));
					}
				}
			}
		}
		string tempStr;
		bool addSubStatement;
		if (_g1332._g1344(line.TrimStart(), Copyright_LorriVik_g2160._g2257) || _g1332._g1344(line.TrimStart(), Copyright_LorriVik_g2160.Copyright_LorriVik_g2210))
		{
			if (thenIndex == -1)
				line += " " + Copyright_LorriVik_g2160._g2326;
			else if (!_g1332.Copyright_LorriVik_g1345(line.TrimEnd(), Copyright_LorriVik_g2160._g2326))
			{
				tempStr = line.Substring(thenIndex + Copyright_LorriVik_g2160._g2326.Length).Trim();
				line = line.Substring(0, thenIndex + Copyright_LorriVik_g2160._g2326.Length).TrimEnd();
				// A colon right after the keyword means the rest is an ordinary statement, so no
				// closing line is added for it.
				if (_g1323.Copyright_LorriVik_g1325(tempStr, ':'))
				{
					tempStr = tempStr.Substring(1).TrimStart();
					addSubStatement = false;
				}
				else
					addSubStatement = true;
				string lead = _g1332._g1339(line);
				string back = lead + _g1421.Copyright_LorriVik_g1450 + tempStr;
				string afterDefStatement = "";
				if (addSubStatement)
				{
					int ifEnd = _g1332._g1386(back, Copyright_LorriVik_g2160._g2326, false, false, false);
					int elseIfEnd = _g1332._g1386(back, Copyright_LorriVik_g2160._g2209, false, false, false);
					// When more of the _g2209 keywords than _g2326 keywords follow, the final
					// _g2209 part is moved to its own line.
					if (elseIfEnd > ifEnd)
					{
						int backOne = _g1332._g1378(back, Copyright_LorriVik_g2160._g2209, back.Length - 1, false, false);
						afterDefStatement = _g1332._g1339(line) + back.Substring(backOne);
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
				if (addSubStatement && _g1332._g1344(line.TrimStart(), Copyright_LorriVik_g2160._g2257) && !_g1332.Copyright_LorriVik_g1345(back.TrimEnd(), Copyright_LorriVik_g2160._g2218))
				{
					insertIndex += 1;
					lines.Insert(insertIndex, _g1332._g1339(line) + Copyright_LorriVik_g2160._g2218);
				}
			}
		}
		int elseIfIndex = _g1332._g1371(line, Copyright_LorriVik_g2160._g2209, 0, false);
		if (elseIfIndex > -1 && !_g1332._g1344(line.TrimStart(), Copyright_LorriVik_g2160._g2191) && !_g144._g152(line, elseIfIndex, _g143.Square))
		{
			string attributeStatement, statementToBase;
			if (_g1332._g1344(line.TrimStart(), Copyright_LorriVik_g2160._g2209) && !_g1332._g1343(line.Trim(), Copyright_LorriVik_g2160._g2209) && !_g1332._g1344(line.TrimStart(), Copyright_LorriVik_g2160.Copyright_LorriVik_g2210))
			{
				attributeStatement = line.Substring(elseIfIndex + Copyright_LorriVik_g2160._g2209.Length).Trim();
				line = line.Substring(0, elseIfIndex + Copyright_LorriVik_g2160._g2209.Length).TrimEnd();
				if (_g1323.Copyright_LorriVik_g1325(attributeStatement, ':'))
					attributeStatement = attributeStatement.Substring(1);
				statementToBase = _g1332._g1339(line) + _g1421.Copyright_LorriVik_g1450 + attributeStatement;
				insertIndex += 1;
				lines.Insert(insertIndex, statementToBase);
				return;
			}
			else
			{
				int nonWhite = line.Length - line.TrimStart().Length;
				elseIfIndex = _g1332._g1371(line, Copyright_LorriVik_g2160._g2209, nonWhite + 1, false);
				int firstColon = _g1332._g1374(line, ':', 0, false);
				if (elseIfIndex > -1)
				{
					// An Else part is split off only when no colon comes before it. Otherwise the
					// colon split has already separated it.
					if (firstColon == -1 || firstColon > elseIfIndex)
					{
						// move the Else part to its own line:
						string leftOvers = line.Substring(elseIfIndex).Trim();
						line = line.Substring(0, elseIfIndex).TrimEnd();
						string alsoAdd = _g1332._g1339(line) + leftOvers;
						if (_g1323._g1327(alsoAdd, _g1421.Copyright_LorriVik_g1450))
							alsoAdd = alsoAdd.Substring(_g1421.Copyright_LorriVik_g1450.Length);
						insertIndex += 1;
						lines.Insert(insertIndex, alsoAdd);
					}
				}
			}
		}
	}

	/// <summary>
	/// Converts XML axis properties into LINQ to XML calls. ".@a" and ".@&lt;a&gt;" become
	/// ".Attribute("a").Value", "...&lt;a&gt;" becomes ".Descendants("a")" and ".&lt;a&gt;" becomes
	/// ".Elements("a")". An index that follows, as in "(0)", is turned into
	/// ".ElementAtOrDefault(0)".
	/// </summary>
	private static void ConvertXmlAxisProperties(ref string line)
	{
		int indRcg = -1;
		string tagStr;
		while ((indRcg = _g1332._g1374(line, ".@", indRcg + 1, true, true, false)) > -1)
		{
			if (_g1332._g1388(line, indRcg + ".@".Length) == '<')
			{
				int bOpen = line.IndexOf('<', indRcg);
				int bClose = _g144._g148(line, bOpen);
				tagStr = _g144.Copyright_LorriVik_g145(line, bOpen, bClose).Trim();
				if (tagStr.Length != 0 && _g1323._g1327(line.Substring(indRcg).TrimStart(), ".@<" + tagStr + ">"))
					_g1332._g1362(ref line, indRcg + 1, bClose - indRcg, "Attribute(\"" + tagStr + "\").Value");
			}
			else
			{
				tagStr = _g526.Copyright_LorriVik_g535(line.Substring(indRcg + 2));
				if (tagStr.Length != 0 && _g1323._g1327(line.Substring(indRcg).TrimStart(), ".@" + tagStr))
					_g1332._g1362(ref line, indRcg + 1, 1 + tagStr.Length, "Attribute(\"" + tagStr + "\").Value");
			}
		}
		int indRcc = -1;
		// Descendants is handled before Elements, because ".<" also matches inside "...<".
		while ((indRcc = _g1332._g1374(line, "...<", indRcc + 1, true, true, false)) > -1)
		{
			int bOStart = indRcc + 3;
			int bOEnd = _g144._g148(line, bOStart);
			if (bOEnd > -1)
			{
				string descTag = _g144.Copyright_LorriVik_g145(line, bOStart, bOEnd).Trim();
				if (descTag.Length > 0)
					_g1332._g1362(ref line, indRcc + 1, bOEnd - indRcc, "Descendants(\"" + descTag + "\")");
			}
		}

		int msDot = -1;
		while ((msDot = _g1332._g1374(line, "Descendants(", msDot + 1, false, true, false)) > -1)
		{
			int parenthStart = line.IndexOf('(', msDot);
			int parentClose = _g144._g149(line, parenthStart, _g143.Round);
			if (parentClose > -1 && parentClose + 1 < line.Length && _g1332._g1388(line, parentClose + 1) == '(')
				line = line.Insert(parentClose + 1, ".ElementAtOrDefault");
		}
		int indRcs = -1;
		while ((indRcs = _g1332._g1374(line, ".<", indRcs + 1, true, true, false)) > -1)
		{
			int belOStart = indRcs + 1;
			int belOEnd = _g144._g148(line, belOStart);
			if (belOEnd > -1)
			{
				string belOTag = _g144.Copyright_LorriVik_g145(line, belOStart, belOEnd).Trim();
				if (belOTag.Length > 0)
					_g1332._g1362(ref line, indRcs + 1, belOEnd - indRcs, "Elements(\"" + belOTag + "\")");
			}
		}
		int msDott = -1;
		while ((msDott = _g1332._g1374(line, "Elements(", msDott + 1, false, true, false)) > -1)
		{
			int parenthTart = line.IndexOf('(', msDott);
			int parentClosed = _g144._g149(line, parenthTart, _g143.Round);
			if (parentClosed > -1 && parentClosed + 1 < line.Length && _g1332._g1388(line, parentClosed + 1) == '(')
				line = line.Insert(parentClosed + 1, ".ElementAtOrDefault");
		}
	}

	/// <summary>
	/// Hides ':' and '-' behind placeholders so that XML names like "a:b" and "x-y" stay intact.
	/// "%:" and the comment delimiters "&lt;!--" and "--&gt;" are put back at once so that they
	/// remain detectable. The first replacement must run before those restores.
	/// </summary>
	private static void ProtectXmlPunctuation(ref string line)
	{
		line = line.Replace(":", ColonPlaceholder);
		line = line.Replace("-", DashPlaceholder);
		line = line.Replace("%" + ColonPlaceholder, "%:");
		line = line.Replace("!" + DashPlaceholder + DashPlaceholder, "!--");
		line = line.Replace(DashPlaceholder + DashPlaceholder + ">", "-->");
	}

	private static void RestoreXmlPunctuation(ref string line)
	{
		line = line.Replace(ColonPlaceholder, ":");
		line = line.Replace(DashPlaceholder, "-");
	}

	/// <summary>
	/// Replaces each XML literal in the line with an XElement.Parse call on a string of its text.
	/// Embedded expressions are spliced in with '+'. Java output is not handled here.
	/// </summary>
	private static void ConvertXmlLiterals(ref string line)
	{
		ProtectXmlPunctuation(ref line);

		try
		{
			string frontString = ""; // text of XML declarations and comments preceding the element
			int ind = -1;
			while ((ind = _g1332._g1374(line, '<', ind + 1, false)) > -1)
			{
				// '<' followed by '/' is an end tag, so no element starts there. This assumes that
				// a '<' is never the last character.
				if (line[ind + 1] != '/')
				{
					int closeInd = -1;
					if (_g1323._g1327(line.Substring(ind + 1).TrimStart(), "<%=") || _g1323._g1327(line.Substring(ind + 1).TrimStart(), "<%:"))
					{
						// For a root that is an embedded expression, the literal runs to the last
						// "/>" of the line. Without one, the rest of the line is left unconverted.
						int str = _g1332._g1373(line, "/>", line.Length - 1, false, true);
						if (str > -1)
							closeInd = ("/>".Length - 1) + str;
						else
							return;
					}
					else
					{
						if (_g1323._g1327(line.Substring(ind + 1).TrimStart(), "!--"))
						{
							int closeCommentInd = _g1332._g1374(line, "-->", ind);
							if (closeCommentInd > -1)
							{
								int commentFulfilledInd = ("-->".Length - 1) + closeCommentInd;
								int commentLen = 1 + commentFulfilledInd - ind;
								// Comments and declarations in front of the element are removed
								// from the line. They are kept in front of the element text inside
								// the parsed string.
								frontString += line.Substring(ind, commentLen);
								line = line.Remove(ind, commentLen);
								ind--;
								continue;
							}
							// An unclosed comment or declaration stops the conversion of the rest
							// of the line.
							return;
						}
						else if (_g1323.Copyright_LorriVik_g1325(line.Substring(ind + 1), '?'))
						{
							int versionTagClose = _g1332._g1374(line, "?>", ind);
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
							string intag = _g526.Copyright_LorriVik_g535(line.Substring(ind + 1));
							if (intag.Length > 0)
							{
								int startOfInTag = _g1323.Copyright_LorriVik_g1330(line, intag, ind + 1);
								int tagEnding = startOfInTag + intag.Length;
								if (_g1323._g1327(line.Substring(tagEnding).TrimStart(), "/>"))
									closeInd = line.IndexOf('>', tagEnding);
								else if (!_g1323.Copyright_LorriVik_g1325(line.Substring(tagEnding).TrimStart(), '>') && line.IndexOf('<', tagEnding) == -1 && _g1323._g1328(line, "/>") && _g1323.Copyright_LorriVik_g1330(line, "/>", tagEnding) == _g1323._g1331(line, "/>"))
									closeInd = line.LastIndexOf('>');
								else
								{
									// remove spaces inside the end tag
									_g1332._g1363(ref line, "</ " + intag, "</" + intag, false);
									_g1332._g1363(ref line, intag + " >", intag + ">", false);
									// The last matching end tag closes the element, so nested
									// elements with the same name are included.
									int endTagClose = _g1332._g1373(line, "</" + intag + ">", line.Length - 1, false, true);
									if (endTagClose > -1)
										closeInd = endTagClose + "</".Length + intag.Length;
									else if (_g1323._g1328(line.TrimEnd(), "/>"))
										closeInd = _g1323._g1331(line, "/>") + 1;
									else
										closeInd = -1;
								}
							}
						}
					}
					if (closeInd != -1)
					{
						string xmlOriginalCode = line.Substring(ind, 1 + closeInd - ind);
						// The string starts and ends with QuotePlaceholder. Quotes inside it
						// become QuotePairPlaceholder, and the caller turns these into '"' and
						// '""'.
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
						while ((pOsBw = _g1332._g1374(pbCr, "<%=", pOsBw + 1)) > -1)
						{
							weBl = _g144._g148(pbCr, pOsBw);
							if (weBl > -1)
							{
								feZd = pOsBw + "<%=".Length;
								pEocD = weBl - "%>".Length;
								// The expression between "<%=" and "%>" is converted recursively.
								// It is then spliced out of the string as "text" + expr + "text",
								// and its doubled quotes become single ones again because it is
								// code, not literal text.
								lrQmB = pbCr.Substring(feZd, 1 + pEocD - feZd);
								ConvertXmlLiterals(ref lrQmB);
								lrQmB = QuotePlaceholder + " + " + lrQmB + " + " + QuotePlaceholder;
								lrQmB = lrQmB.Replace(QuotePairPlaceholder, "\"");
								_g1332._g1362(ref pbCr, pOsBw, 1 + weBl - pOsBw, lrQmB);
							}
						}
						pOsBw = -1;
						int weBlo, feZdo, pEocDo;
						string lrQmBo;
						while ((pOsBw = _g1332._g1374(pbCr, "<%:", pOsBw + 1)) > -1)
						{
							weBlo = _g144._g148(pbCr, pOsBw);
							if (weBlo > -1)
							{
								feZdo = pOsBw + "<%:".Length;
								pEocDo = weBlo - "%>".Length;
								lrQmBo = pbCr.Substring(feZdo, 1 + pEocDo - feZdo);
								ConvertXmlLiterals(ref lrQmBo);
								lrQmBo = QuotePlaceholder + " + " + lrQmBo + " + " + QuotePlaceholder;
								lrQmBo = lrQmBo.Replace(QuotePairPlaceholder, "\"");
								_g1332._g1362(ref pbCr, pOsBw, 1 + weBlo - pOsBw, lrQmBo);
							}
						}
						_g1332._g1377(ref pbCr);

						int orgLen = line.Length;
						if (App.Copyright_LorriVik_g35 == Copyright_LorriVik_g0.CSharpCode)
							_g1332._g1362(ref line, ind, 1 + closeInd - ind, "System.Xml.Linq.XElement.Parse(" + pbCr + ")");
						else if (App.Copyright_LorriVik_g35 == Copyright_LorriVik_g0.CPlusCode)
							_g1332._g1362(ref line, ind, 1 + closeInd - ind, "System::Xml::Linq::XElement::Parse(" + pbCr + ")");
						// The scan continues after the replacement; the index is shifted by the
						// change in line length.
						ind = closeInd + (line.Length - orgLen);
					}
				}
			}
		} finally
		{
			RestoreXmlPunctuation(ref line);
		}
	}

	/// <summary>
	/// Where the assigned variable or the return type is XDocument, the generated XElement.Parse is
	/// changed to XDocument.Parse.
	/// </summary>
	internal static void _g1507(ref string line, string returnType)
	{
		if (line.IndexOf('.') == -1 || line.IndexOf('(') == -1)
			return;
		int indParse = _g1332._g1374(line, "= System.Xml.Linq.XElement.Parse", 0);
		if (indParse > -1)
		{
			var chkty = line.Substring(0, indParse).TrimEnd();
			if (_g526.Copyright_LorriVik_g530(chkty))
			{
				string typ = _g1008._g887(chkty, true);
				if (typ == "System.Xml.Linq.XDocument" || typ == "XDocument")
				{
					_g1332._g1363(ref line, "System.Xml.Linq.XElement.Parse(", "System.Xml.Linq.XDocument.Parse(", false);
					return;
				}
			}
		}
		if (returnType.Length > 0 && _g1323._g1327(line.TrimStart(), "return System.Xml.Linq.XElement.Parse("))
		{
			if (returnType == "System.Xml.Linq.XDocument" || returnType == "XDocument")
				_g1332._g1363(ref line, "System.Xml.Linq.XElement.Parse(", "System.Xml.Linq.XDocument.Parse(", false);
		}
	}

	/// <summary>
	/// Converts dictionary access "a!key" into "a["key"]". A '!' is skipped when it is the last
	/// character, or when the text before it is empty or numeric, unless it follows '?'.
	/// </summary>
	private static void ConvertDictionaryAccess(ref string line)
	{
		// preprocessor lines are left alone
		if (_g1323.Copyright_LorriVik_g1325(line.TrimStart(), '#'))
			return;
		int indRep = -1;
		while ((indRep = _g1332._g1374(line, '!', indRep + 1, false)) > -1)
		{
			if (indRep + 1 == line.Length)
				return;
			if (indRep <= 0 || _g1332.Copyright_LorriVik_g1390(line, indRep - 1) != '?')
			{
				string fOls = _g943._g981(line, indRep, Copyright_LorriVik_g940.None).Trim();
				if (fOls.Length > 0 && _g673.Copyright_LorriVik_g675(fOls) || fOls.Length == 0)
					continue;
			}
			string qBd = _g526._g534(line.Substring(indRep + 1));
			if (qBd.Length > 0)
			{
				if (line[indRep + 1] == ' ')
					line = line.Remove(indRep + 1, 1);
				_g1332._g1362(ref line, indRep, 1 + qBd.Length, "[\"" + qBd + "\"]");
			}
		}
	}

	/// <summary>
	/// Converts nullable type markers into Nullable(Of T). "x? As T" becomes "x As Nullable(Of T)"
	/// and "T?" becomes "Nullable(Of T)". '?.' and '?[' are left for the null-conditional pass.
	/// </summary>
	private static void ConvertNullableTypes(ref string line)
	{
		int indRec = -1;
		while ((indRec = _g1332._g1374(line, '?', indRec + 1, false)) > -1)
		{
			if (indRec + 1 < line.Length)
			{
				char chVal = _g1332._g1388(line, indRec + 1);
				switch (chVal)
				{
					case '.':
					case '[':
						continue;
					case '(':
						bool varGenCall = false;
						int parenAtBegin = line.IndexOf('(', indRec + 1);
						int parenAtEnd = _g144.Copyright_LorriVik_g160(line, parenAtBegin, _g143.Round);
						if (parenAtEnd > -1)
						{
							if (parenAtEnd + 1 < line.Length && _g1332._g1344(line.Substring(parenAtEnd + 1).TrimStart(), Copyright_LorriVik_g2160.Copyright_LorriVik_g2185))
								varGenCall = true;
							else
							{
								string symbol = _g526._g532(line.Substring(0, indRec));
								if (symbol.Length > 0)
								{
									int symbolAt = _g1323._g1331(line, symbol, indRec);
									string pre = _g526._g532(line.Substring(0, symbolAt).TrimEnd());
									if (pre.Length > 0)
									{
										if (_g1332._g1343(pre, Copyright_LorriVik_g2160._g2349) || _g1332._g1343(pre, Copyright_LorriVik_g2160.Copyright_LorriVik_g2185))
											varGenCall = true;
										else if (_g1332._g1343(pre, Copyright_LorriVik_g2160._g2203) || _g1332._g1343(pre, Copyright_LorriVik_g2160._g2303) || _g1332._g1343(pre, Copyright_LorriVik_g2160.Copyright_LorriVik_g2300) || _g1332._g1343(pre, Copyright_LorriVik_g2160._g2302) || _g1332._g1343(pre, Copyright_LorriVik_g2160._g2252) || _g1332._g1343(pre, Copyright_LorriVik_g2160._g2316) || _g1332._g1343(pre, Copyright_LorriVik_g2160.Copyright_LorriVik_g2305))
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
			// A '?' inside angle brackets is not touched.
			if (!_g144._g152(line, indRec, _g143.Angle))
			{
				bool successClosure = false;
				if (indRec + 1 < line.Length)
				{
					int rel = indRec + 1;
					if (_g1332._g1388(line, indRec + 1) == '(')
					{
						int intOp = line.IndexOf('(', indRec);
						int atRnd = _g144._g149(line, intOp, _g143.Round);
						if (atRnd > -1 && atRnd + 1 < line.Length)
							rel = atRnd + 1;
					}
					if (_g1332._g1344(line.Substring(rel).TrimStart(), Copyright_LorriVik_g2160.Copyright_LorriVik_g2185))
					{
						int indAs = _g1332._g1374(line, Copyright_LorriVik_g2160.Copyright_LorriVik_g2185, rel);
						string obtype = _g943._g982(line, indAs + Copyright_LorriVik_g2160.Copyright_LorriVik_g2185.Length, Copyright_LorriVik_g940.None);
						int obInd = _g1323.Copyright_LorriVik_g1330(line, obtype, indAs + Copyright_LorriVik_g2160.Copyright_LorriVik_g2185.Length);
						_g1332._g1362(ref line, obInd, obtype.Length, "Nullable(Of " + obtype + ")");
						line = line.Remove(indRec, 1);
						successClosure = true;
					}
				}
				if (!successClosure)
				{
					string symbol = _g526._g532(line.Substring(0, indRec));
					if (symbol.Length > 0)
					{
						_g1332._g1363(ref line, symbol + "?", "Nullable(Of " + symbol + ")", false);
						_g1332._g1363(ref line, symbol + " ?", "Nullable(Of " + symbol + ")", false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Puts each stored multiline CDATA text back in place of its key and removes the entry, so
	/// each key is used only once.
	/// </summary>
	internal static void _g1509(ref string line)
	{
		if (line.Length == 0)
			return;
		int indRcd = -1;
		string wnRqt;
		while ((indRcd = _g1332._g1374(line, "CreateCDataSection(", indRcd + 1, false, true, false)) > -1)
		{
			int openInd = line.IndexOf('(', indRcd);
			wnRqt = _g144.Copyright_LorriVik_g145(line, openInd, _g143.Round).Trim();
			if (_g1323._g1327(wnRqt, CDataKeyPrefix) && cDataLiterals.ContainsKey(wnRqt))
			{
				int closeInd = _g144._g149(line, openInd, _g143.Round);
				_g1332._g1362(ref line, openInd + 1, closeInd - openInd - 1, cDataLiterals[wnRqt]);
				cDataLiterals.Remove(wnRqt);
			}
		}
	}

	/// <summary>
	/// Marks string literals that continue over later lines. The later lines are appended with
	/// MultilineLineJoin and marked "ignore". The open and close positions are tagged, so that
	/// _g1513 can later emit them as a verbatim string.
	/// </summary>
	private static void MarkMultilineStringLiterals(ref string line, List<string> lines, int lineIndex, out bool spansLines, out bool unterminated)
	{
		spansLines = unterminated = false;
		int originalInVal = lineIndex + 1;
		int scanSearchCloseIndex = -1;
		int indexLiteralOpen = -1;
		while ((indexLiteralOpen = _g1332._g1374(line, "\"", scanSearchCloseIndex + 1, false, true, false)) > -1)
		{
			scanSearchCloseIndex = _g1332.Copyright_LorriVik_g1385(line, indexLiteralOpen);
			if (scanSearchCloseIndex <= indexLiteralOpen)
			{
				// the string literal is not closed on this line:
				line = line.Insert(indexLiteralOpen + 1, MultilineOpenTag);
				int i, lineCrator;
				string quickQlCrd;
				for (i = originalInVal; i < lines.Count; i++)
				{
					lineCrator = line.Length - 1;
					quickQlCrd = lines[i].TrimEnd('\r');
					line = line + MultilineLineJoin + quickQlCrd;
					spansLines = true;
					lines[i] = "ignore";
					if (quickQlCrd.Length > 0)
					{
						// The search for the closing quote starts at the appended text, so quotes
						// before the join are not matched again.
						scanSearchCloseIndex = _g1332.Copyright_LorriVik_g1385(line, lineCrator + 1 + MultilineLineJoin.Length);
						if (scanSearchCloseIndex > -1)
						{
							originalInVal = i + 1;
							break;
						}
					}
				}
				if (scanSearchCloseIndex == -1)
				{
					// end of file reached:
					unterminated = true;
					break;
				}
				line = line.Insert(scanSearchCloseIndex, MultilineCloseTag);
				scanSearchCloseIndex += MultilineCloseTag.Length;

				int quotFix = -1;
				while ((quotFix = _g1332._g1374(line, "+ \"\" +", quotFix + 1, false, true, false)) > -1)
				{
					_g1332._g1362(ref line, quotFix, "+ \"\" +".Length, "+");
					// Removing "+ "" +" shortens the line. The close index is moved back by the
					// same amount.
					scanSearchCloseIndex -= ("+ \"\" +".Length - "+".Length);
				}
				quotFix = -1;
				while ((quotFix = _g1332._g1374(line, "& \"\" &", quotFix + 1, false, true, false)) > -1)
				{
					_g1332._g1362(ref line, quotFix, "& \"\" &".Length, "&");
					scanSearchCloseIndex -= ("& \"\" &".Length - "&".Length);
				}

				// escaped double quotes inside the literal:
				int indexReverse = indexLiteralOpen;
				// Doubled quotes before the close tag are escaped quotes inside the literal. They
				// are hidden so that _g1513 can restore them as "" in the verbatim string.
				while (indexReverse + 2 < line.Length && (indexReverse = _g1323.Copyright_LorriVik_g1330(line, "\"\"", indexReverse + 2)) > -1)
				{
					if (indexReverse + 1 >= scanSearchCloseIndex)
						break;
					_g1332._g1362(ref line, indexReverse, 2, MultilineDoubleQuote);
					scanSearchCloseIndex += MultilineDoubleQuote.Length - 2;
				}
			}
		}
	}

	/// <summary>
	/// Turns each marked multiline literal into a verbatim @"..." string. Markers are turned back
	/// into "" and line breaks. An unmatched marker stops processing and leaves the rest of the
	/// code as it is.
	/// </summary>
	internal static void _g1513(ref string code)
	{
		int seekingOpen = -1;
		while ((seekingOpen = _g1323.Copyright_LorriVik_g1330(code, "\"" + MultilineOpenTag, seekingOpen + 1)) > -1)
		{
			int seekingClose = _g1323.Copyright_LorriVik_g1330(code, MultilineCloseTag, seekingOpen + MultilineOpenTag.Length);
			if (seekingClose == -1)
				return;
			int msgObtain = seekingOpen + "\"".Length + MultilineOpenTag.Length;
			string frontIn = code.Substring(msgObtain, seekingClose - msgObtain);
			frontIn = frontIn.Replace(MultilineDoubleQuote, "\"\"");
			frontIn = frontIn.Replace(MultilineLineJoin, _g1332._g1337);
			int seekingCloseQuote = _g1323.Copyright_LorriVik_g1330(code, "\"", seekingClose);
			if (seekingCloseQuote == -1)
				return;
			_g1332._g1362(ref code, seekingOpen, 1 + seekingCloseQuote - seekingOpen, "@\"" + frontIn + "\"");
		}
	}

	/// <summary>
	/// Rewrites null-conditional access into a placeholder call that a later stage resolves. For
	/// example, "a?.b.c" becomes "DorbevoTempSpecialIfOperator(a Is null, null, a.b.c)". The
	/// placeholder name is the value of _g1498.
	/// </summary>
	private static void ConvertNullConditionalOperators(ref string line)
	{
		int indQM = -1;
		while ((indQM = _g1332._g1374(line, '?', indQM + 1, false)) > -1)
		{
			if (indQM + 1 > line.Length - 1)
				return;
			if (line[indQM + 1] == '.' || line[indQM + 1] == '(' || line[indQM + 1] == '[')
			{
				int indOper = FindNullConditionalChainEnd(line, indQM);
				if (indOper > -1)
				{
					string ibLeft = _g943._g981(line, indQM, Copyright_LorriVik_g940.None);
					if (ibLeft.Length == 0)
						return;
					int ibAt = _g1323._g1331(line, ibLeft, indQM);
					line = line.Remove(indQM, 1);
					// The '?' was just removed, so the chain end found before the removal moves
					// one position left.
					indOper--;
					int len = 1 + indOper - ibAt;
					string whole = line.Substring(ibAt, len);
					// The third argument is the whole chain without the '?'. Each pass leaves one
					// '?' fewer, so the loop ends; a later '?' in the same chain is handled on a
					// later pass, against the rewritten text.
					_g1332._g1362(ref line, ibAt, len, "DorbevoTempSpecialIfOperator(" + ibLeft + " Is null, null, " + whole + ")");
				}
			}
		}
	}

	/// <summary>
	/// Returns the index of the last character of the chain that follows the '?'. That is the end
	/// of the last member name or of the last closing parenthesis. The walk stops at any character
	/// other than '.', '(' or '?'.
	/// </summary>
	private static int FindNullConditionalChainEnd(string line, int questionIndex)
	{
		int idAfter = questionIndex;
		int idPrior = idAfter;
		char chrDs = _g1332._g1388(line, questionIndex + 1);

		// walk along member accesses, calls and further '?' until something else follows
		while (true)
		{
			if (chrDs == '.')
			{
				// The search starts after idAfter, so each step moves past the part already
				// consumed.
				int indMethod = line.IndexOf(chrDs, idAfter + 1);
				string sndSymbol = _g526.Copyright_LorriVik_g535(line.Substring(indMethod + 1));
				// A dot followed by no identifier ends the chain at the last complete part.
				if (sndSymbol.Length == 0)
					return idPrior;
				idAfter = indMethod + sndSymbol.Length;
				// The chain reaches the end of the line, so nothing follows it.
				if (idAfter == line.Length - 1)
					return idAfter;
				idPrior = idAfter;
				chrDs = _g1332._g1388(line, idAfter + 1);
				// "(Of ...)" type arguments are skipped as a unit before any argument list, so
				// "x?.M(Of T)(y)" includes both groups.
				if (chrDs == '(' && _g1323._g1327(line.Substring(idAfter + 1).TrimStart(), "(Of "))
				{
					// generic type arguments of a method call
					int indDG = line.IndexOf(chrDs, idAfter + 1);
					int indGC = _g144._g149(line, indDG, _g143.Round);
					// An unmatched parenthesis ends the chain just before it.
					if (indGC == -1)
						return idAfter;
					idAfter = indGC;
					if (idAfter == line.Length - 1)
						return idAfter;
					idPrior = indGC;
					chrDs = _g1332._g1388(line, indGC + 1);
				}
				if (chrDs == '(')
				{
					int indPs = line.IndexOf(chrDs, idAfter + 1);
					int indPC = _g144._g149(line, indPs, _g143.Round);
					if (indPC == -1)
						return idAfter;
					idAfter = indPC;
					if (idAfter == line.Length - 1)
						return idAfter;
					idPrior = indPC;
					chrDs = _g1332._g1388(line, indPC + 1);
				}
			}
			else if (chrDs == '(')
			{
				int indParenth = line.IndexOf(chrDs, idAfter + 1);
				int indParenthClose = _g144._g149(line, indParenth, _g143.Round);
				if (indParenthClose == -1)
					return idAfter;
				idAfter = indParenthClose;
				if (idAfter == line.Length - 1)
					return idAfter;
				idPrior = indParenthClose;
				chrDs = _g1332._g1388(line, indParenthClose + 1);
			}
			else if (chrDs == '?')
			{
				// A further '?' inside the chain is passed over so that the chain continues, as in
				// "a?.b?.c".
				idAfter = line.IndexOf(chrDs, idAfter + 1);
				if (idAfter == line.Length - 1)
					return idAfter;
				idPrior = idAfter;
				chrDs = _g1332._g1388(line, idAfter + 1);
			}
			else
				break;
		}
		return idPrior;
	}
}
