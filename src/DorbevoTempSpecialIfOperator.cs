/*
 * Rewrites Visual Basic source, one line at a time, into a normalized form, and CleanupLines
 * drives the whole pass. It splits the source into a mutable list of lines and walks it with an
 * index. Helpers may insert new lines just after the current one, or overwrite lines they have
 * absorbed with the text "ignore" so the walk skips them. Each remaining line goes into a
 * StringBuilder, followed by a // comment when one was split off it. Some rewrites leave markers
 * or keys in the text: multiline string tags, CDATA keys held in the static xmlVerbatimLiterals
 * dictionary, and XML quote markers. RestoreCDataSections, RestoreMultilineStrings and the finally
 * block inside CleanupLines turn these back into real text. The static counter and dictionary
 * persist across calls.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal static class DorbevoTempSpecialIfOperator
{
    /// <summary>
    /// Equal to the class's own name; ConvertNullConditional writes its calls under this name, so
    /// any code that looks for those calls has to match this exact text.
    /// </summary>
    internal const string SpecialIfOperatorName = "DorbevoTempSpecialIfOperator";
    /// <summary>
    /// QuoteMarker takes the place of a real double quote around the string that ConvertXmlLiterals
    /// builds from an XML literal, and QuotePairMarker takes the place of an escaped quote pair
    /// inside it. The text of QuoteMarker is the start of QuotePairMarker's text, so the pair
    /// marker has to be replaced first.
    /// </summary>
    private const string QuoteMarker = "Dorbevo_temp_quote";
    private const string QuotePairMarker = "Dorbevo_temp_quote_pair";
    /// <summary>
    /// Prefix for the keys under which CleanupLines stores multi-line CDATA text, for example the
    /// prefix followed by 3 for the third section. RestoreCDataSections only accepts arguments that
    /// start with it.
    /// </summary>
    private const string XmlVerbatimPrefix = "XML Verbatim";
    /// <summary>
    /// Markers that HideXmlPunctuation puts in place of ':' and '-' while an XML literal is being
    /// gathered or converted; RestoreXmlPunctuation swaps them back.
    /// </summary>
    private const string ColonMarker = "Dorbevo_temp_colon";
    private const string DashMarker = "Dorbevo_temp_dash";
    private const string MultilineMarker = "DorbevoTempMultiline";
    /// <summary>
    /// Markers that JoinMultilineStringLiteral writes into a string literal spanning several source
    /// lines. The open and close tags bracket its content, the join marker separates the joined
    /// source lines, and the double-quote marker holds each escaped quote pair.
    /// RestoreMultilineStrings reads all four to rebuild one verbatim string.
    /// </summary>
    private const string MultilineOpenTag = "DorbevoTempMultilineOpenTag";
    private const string MultilineCloseTag = "DorbevoTempMultilineCloseTag";
    private const string MultilineLineBreak = "DorbevoTempMultilineSlashRSlashN";
    private const string MultilineDoubleQuote = "DorbevoTempMultilineDoubleQuote";
    private const string MultilineLineJoin = "DorbevoTempMultilineStringLiteralLineJoin";
    /// <summary>
    /// The counter and the store are shared by every call in the process. The counter only grows,
    /// so each CDATA key is unique. Each entry stays until RestoreCDataSections puts it back into a
    /// line and removes it, and CleanupLines never clears either of them.
    /// </summary>
    private static int xmlVerbatimCount = 0;
    private static Dictionary<string, string> xmlVerbatimLiterals = new Dictionary<string, string>();

    /// <summary>
    /// Phase of the XML literal scan in CleanupLines: VersionState after "&lt;?" until "?&gt;",
    /// CommentState after "&lt;!--" until "--&gt;", HierarchyState inside an element whose end is
    /// found by counting tags, and NoState while the next '&lt;' is still to be classified.
    /// </summary>
    private enum XmlLiteralState
    {
        VersionState,
        CommentState,
        HierarchyState,
        NoState
    }

    /// <summary>
    /// Words that EscapeKeywords prefixes with '@' wherever they occur. The static constructor
    /// fills the set once, and IsMiscasedKeyword also reads it.
    /// </summary>
    private static HashSet<string> keywordsToEscape = new HashSet<string>();
    /// <summary>
    /// Leading words that make LooksLikeVb6 report a line when a space and a qualifying character
    /// follow them.
    /// </summary>
    private static readonly List<string> vb6Statements = new List<string>() { "Set", "Let", "Kill", "Close", "Open" };

    /// <summary>
    /// Runs once before first use and copies each word of _g479 into keywordsToEscape unless _g481
    /// also holds it. Words in _g481 are handled only after a '.', by the last pass of
    /// EscapeKeywords, so they are not escaped everywhere.
    /// </summary>
    static DorbevoTempSpecialIfOperator()
    {
        foreach (string item in Copyright_LorriVik_g465._g479)
        {
            if (!Copyright_LorriVik_g465._g481.Contains(item))
                keywordsToEscape.Add(item);
        }
    }

    /// <summary>
    /// Reports a word whose lower-case form is in keywordsToEscape while the word as written is
    /// not. The set uses the default case-sensitive comparer, so if it held only "x", then "X"
    /// would return true and "x" false.
    /// </summary>
    internal static bool IsMiscasedKeyword(string word)
    {
        if (keywordsToEscape.Contains(word.ToLower()) && !keywordsToEscape.Contains(word))
            return true;
        return false;
    }

    /// <summary>
    /// Applies three passes in order. First, bracketed identifiers lose their brackets and may gain
    /// '@' or a System qualifier. Second, every word of keywordsToEscape gains '@'. Third, words of
    /// _g481 that follow a '.' gain '@'.
    /// </summary>
    private static void EscapeKeywords(ref string line)
    {
        int index = -1;
        // Each turn looks for the next '[' starting one past the previous hit. After a Delegate or
        // Enum replacement the search restarts at index + 1 of the changed text, which holds no
        // '['.
        while ((index = _g1238._g1274(line, '[', index + 1)) > -1)
        {
            // The matching ']' comes from _g123._g128 with the Square kind; a '[' without a match
            // is skipped.
            int end = _g123._g128(line, index, _g122.Square);
            if (end > -1)
            {
                string sub = line.Substring(index + 1, end - index - 1);
                // Only bracket contents accepted by _g446's check are rewritten; anything else
                // keeps its brackets.
                if (_g446.Copyright_LorriVik_g450(sub))
                {
                    if (index > 0)
                    {
                        // A bracketed Delegate or Enum is replaced, brackets included, by the
                        // System-qualified name when _g1238._g1251 matches the text before it
                        // against one of four keyword constants. In that case the '@' handling
                        // below is skipped.
                        if (sub == "Delegate" || sub == "Enum")
                        {
                            string before = line.Substring(0, index).TrimEnd();
                            if (_g1238._g1251(before, _g2057._g2082) || _g1238._g1251(before, _g2057.Copyright_LorriVik_g2165) || _g1238._g1251(before, _g2057._g2177) || _g1238._g1251(before, _g2057.Copyright_LorriVik_g2185))
                            {
                                if (sub.Equals("Delegate"))
                                {
                                    _g1238._g1266(ref line, index, 1 + end - index, "System.Delegate");
                                    continue;
                                }
                                else if (sub.Equals("Enum"))
                                {
                                    _g1238._g1266(ref line, index, 1 + end - index, "System.Enum");
                                    continue;
                                }
                            }
                        }
                    }
                    // The closing bracket is removed first, because that leaves index unchanged.
                    // Removing '[' first would shift ']' one place left, and the second Remove
                    // would hit the wrong character. Afterwards the name runs from index to end -
                    // 2.
                    line = line.Remove(end, 1);
                    line = line.Remove(index, 1);
                    // Words in the _g477 list always get '@'; words in the _g468 list get it only
                    // under the test below.
                    if (Copyright_LorriVik_g465._g477(sub))
                        line = line.Substring(0, index) + "@" + line.Substring(index).TrimStart();
                    else if (Copyright_LorriVik_g465._g468(sub))
                    {
                        // After both removals, end - 1 is the first character after the name. For
                        // example, "[Enum].X" has index 0 and end 5, becomes "Enum.X", and has its
                        // '.' at 4. The '@' is added in two cases: when the name fails the _g903
                        // check and is not Enum, or when no '.' follows it and _g1251 does not
                        // match the text before it against " As " or " New ".
                        if ((!_g903.Copyright_LorriVik_g935(sub) && !(sub.Equals("Enum"))) ||
                            ((end - 1 >= line.Length || line[end - 1] != '.') &&
                            !_g1238._g1251(line.Substring(0, index), " As ") && !_g1238._g1251(line.Substring(0, index), " New ")))
                            line = line.Substring(0, index) + "@" + line.Substring(index).TrimStart();
                    }
                }
            }
        }
        // Second pass: every entry of keywordsToEscape is replaced, through _g1267 with the flags
        // shown, by the same word preceded by '@'.
        foreach (string item in keywordsToEscape)
        {
            _g1238._g1267(ref line, item, "@" + item, true, false, true);
        }
        int memberIndex;
        // Third pass, run only when the line has a '.': each _g481 word written straight after a
        // '.' gets '@'. Exceptions are gettype, words after text that _g1251 matches against
        // System or System.Reflection, and "new" after Me, MyBase or MyClass.
        if ((_g1228._g1236(line, '.')) > -1)
        {
            foreach (string item in Copyright_LorriVik_g465._g481)
            {
                memberIndex = -1;
                while ((memberIndex = _g1238._g1274(line, "." + item, memberIndex + 1, false, false)) > -1)
                {
                    if (item == "gettype")
                        continue;
                    string before = line.Substring(0, memberIndex);
                    if (_g1238._g1251(before, "System") || _g1238._g1251(before, "System.Reflection"))
                        continue;
                    if (item == "new" && (_g1238._g1251(before, "Me") || _g1238._g1251(before, "MyBase") || _g1238._g1251(before, "MyClass")))
                        continue;
                    // The value of after is taken from the line, so the word keeps its written
                    // case. Moving memberIndex one place on makes the next search start past the
                    // dot, so the match just rewritten (now preceded by '@') is not found again.
                    string after = line.Substring(memberIndex + 1, item.Length);
                    _g1238._g1266(ref line, memberIndex + 1, item.Length, "@" + after);
                    memberIndex++;
                }
            }
        }
    }

    /// <summary>
    /// Recognizes a REM comment from the first three non-blank characters, matched with the flags
    /// shown. The word counts as a comment when nothing follows it, when whitespace follows it, or
    /// when the fourth character is not accepted by _g446._g449 and is not a digit or '_'. So "Rem1
    /// = 2" and "Rem_x = 2" are statements, while a bare "REM" is a comment.
    /// </summary>
    private static bool IsRemComment(string line)
    {
        if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), "REM", false, false))
        {
            string trim = line.Trim();
            if (trim.Length == 3)
                return true;
            if (char.IsWhiteSpace(trim[3]))
                return true;
            if (_g446._g449(trim[3]) || char.IsDigit(trim[3]) || trim[3] == '_')
                return false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Splits a declaration at its first top-level comma: line keeps the first declarator and
    /// extraLine receives the rest, behind the same leading words. Nothing is split when the line,
    /// after _g1228._g1229, holds '=' followed by either of two keyword constants; extraLine then
    /// stays empty.
    /// </summary>
    internal static void SplitDeclaration(string name, ref string line, out string extraLine)
    {
        extraLine = "";
        if (_g1228._g1236(line, '=') > -1)
        {
            if (_g1238.Copyright_LorriVik_g1275(_g1228._g1229(line), "=" + _g2057.Copyright_LorriVik_g2150, 0, true, false) > -1 || _g1238.Copyright_LorriVik_g1275(_g1228._g1229(line), "=" + _g2057._g2058, 0, true, false) > -1)
                return;
        }
        // Commas inside round or curly brackets, and those flagged by _g1280, are never split
        // points.
        int commaIndex = FindTopLevelComma(line);
        if (commaIndex > 0)
        {
            string prefix = "";
            string word = name;
            int position = _g1238._g1274(line, word, 0);
            bool searching = true;
            // Walks forward word by word from name, passing over words that match any of five
            // modifier constants. The first other word marks where the declarators begin, and
            // everything before it becomes prefix; if no word follows at all, prefix is just name.
            do
            {
                int afterWord = position + word.Length;
                word = _g1238._g1293(line.Substring(afterWord));
                if (word.Length == 0)
                {
                    prefix = name;
                    searching = false;
                }
                else if (_g1238._g1249(word, _g2057._g2213) || _g1238._g1249(word, _g2057._g2203) || _g1238._g1249(word, _g2057._g2092) || _g1238._g1249(word, _g2057._g2214) || _g1238._g1249(word, _g2057._g2239))
                    position = _g1238._g1274(line, word, afterWord);
                else
                {
                    position = _g1238._g1274(line, word, afterWord);
                    prefix = line.Substring(0, position).Trim();
                    searching = false;
                }
            }
            while (searching);
            string rest = line.Substring(commaIndex + 1).Trim();
            line = line.Substring(0, commaIndex).TrimEnd(' ');
            // If the first declarator lacks a clause built from the _g2082 word but the rest has
            // one, the clause up to its next comma is copied onto line. With W for that word,
            // "name a, b W T, c" gives line "name a W T" and extraLine holding "name b W T, c".
            int asIndex = _g1238._g1274(line, " " + _g2057._g2082 + " ", 0);
            if (asIndex == -1)
            {
                int restAsIndex = _g1238._g1274(rest, " " + _g2057._g2082 + " ", 0);
                if (restAsIndex > -1)
                {
                    string asClause = rest.Substring(restAsIndex);
                    string[] parts = _g1238._g1272(asClause, ',', false);
                    string value = parts[0];
                    line += value;
                }
            }
            // extraLine is handed back to the caller and can still hold more commas.
            extraLine = _g1238._g1246 + prefix + " " + rest;
        }
    }

    /// <summary>
    /// Splits a line that starts with _g2204 and contains a comma at its first top-level comma. The
    /// remainder, behind the keyword found below, goes in as a new line straight after
    /// lines[index], and index is moved to that new line.
    /// </summary>
    internal static void SplitMultipleDeclarators(ref string line, List<string> lines, ref int index)
    {
        if (_g1228._g1236(line, ',') == -1)
            return;
        if (!_g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2204, false, false))
            return;
        if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057.Copyright_LorriVik_g2205, false, false) || _g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2204, false, false))
        {
            int commaIndex = FindTopLevelComma(line);
            if (commaIndex > 0)
            {
                // Checks the _g2205 keyword first and then _g2204. The new line is _g1238._g1246
                // followed by the keyword and the remainder.
                string keyword = "";
                if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057.Copyright_LorriVik_g2205, false, false))
                    keyword = _g2057.Copyright_LorriVik_g2205;
                else if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2204, false, false))
                    keyword = _g2057._g2204;
                string rest = line.Substring(commaIndex + 1).Trim();
                line = line.Substring(0, commaIndex).TrimEnd(' ');
                string indent = _g1238._g1246;
                index++;
                lines.Insert(index, indent + keyword + " " + rest);
            }
        }
    }

    /// <summary>
    /// Returns the first comma outside round and curly brackets that _g1280 does not flag, or -1 if
    /// there is none. The search starts at position 1, so a comma at position 0 is never returned.
    /// </summary>
    private static int FindTopLevelComma(string line)
    {
        int index = 0;
        while ((index = _g1228._g1236(line, ',', index + 1)) > 0)
        {
            if (!_g123._g131(line, index, _g122.Round) && !_g123._g131(line, index, _g122.Curly) && !_g1238.Copyright_LorriVik_g1280(line, index))
                return index;
        }
        return -1;
    }

    /// <summary>
    /// The loop re-reads lines.Count on every turn, so lines inserted after the current one are
    /// processed in their turn, and lines set to "ignore" by earlier steps are passed over. The
    /// result joins the lines with _g1238._g1243. It is empty when the fragment check fails or the
    /// run is cancelled.
    /// </summary>
    internal static string CleanupLines(string source, out int lineCount, bool isFragment, bool useBlockHandlers, bool bypassCheck, string sourceName)
    {
        // Stored on _g642 before any line is touched; the values remain set after this method
        // returns.
        _g642.Copyright_LorriVik_g650 = isFragment;
        _g642._g649 = false;
        lineCount = 0;
        // _g1219 rewrites the whole source once, before it is split into lines.
        _g1219.Copyright_LorriVik_g1225(ref source);
        List<string> lines = new List<string>();
        lines.AddRange(_g1238._g1247(source));
        // When App._g12 is set, a fragment that App._g23 rejects produces empty output, unless
        // bypassCheck is true.
        if (App._g12)
        {
            if (isFragment && !bypassCheck && !App._g23(lines))
                return "";
        }
        StringBuilder output = new StringBuilder();
        string line = "";
        string trailingComment = "";
        // continuing and pendingText carry an unfinished statement into the next line.
        // continuationA and continuationB are passed by reference to every _g1067._g1068 call, so
        // that call's state carries from line to line.
        bool continuing = false;
        string pendingText = "";
        int index = -1;
        int blankCount = 0;
        bool inDeclarationBlock = false;
        bool continuationA = false;
        bool continuationB = false;
        // importsAdded lets the imports block be written at most once. isWebHandler, once a
        // WebHandler directive sets it, turns off the block handlers for every later line.
        bool importsAdded = false;
        bool isWebHandler = false;
        // blockState is shared by all _g39 calls for the file and exists only when
        // useBlockHandlers is true.
        _g32 blockState = useBlockHandlers ? new _g32() : null;
        // index starts at -1 and is incremented first inside the try, so every continue and every
        // caught exception still moves the walk on to the next line.
        while (index < lines.Count - 1)
        {
            // Returns empty output, discarding everything built so far, when these two flags call
            // for cancelling.
            if (!AppUI.Copyright_LorriVik_g955 && App.Copyright_LorriVik_g15)
                return "";
            _g521._g536();
            try
            {
                index++;
                // Steps that add lines advance insertIndex. Several insertions from one line
                // therefore keep their order right after it instead of landing in front of one
                // another.
                int insertIndex = index;
                line = lines[index];
                line = line.TrimEnd('\r');
                // "ignore" marks a line already folded into an earlier one (CDATA text, an XML
                // literal or a multiline string); it produces no output.
                if (line == "ignore")
                    continue;
                // A carriage return inside the line splits it. The text after the return is
                // inserted as the next line and handled on a later turn.
                int crIndex = _g1228._g1236(line, '\r');
                if (crIndex > -1)
                {
                    insertIndex++;
                    lines.Insert(insertIndex, line.Substring(crIndex + 1));
                    line = line.Substring(0, crIndex);
                }
                // _g521._g546 holds the line as received. The catch block writes this value out if
                // a later step throws, and it is updated again once the line has been joined and
                // normalized.
                _g521._g546 = line;
                _g199.Copyright_LorriVik_g200(line, "CleanupPass", sourceName, false);
                // Project-level and web configuration imports are written once, just before the
                // first line that is not empty, not a '#' directive, not an Option line, and not a
                // plain comment (''' lines do qualify).
                if (_g1413._g1414 && !isFragment && !importsAdded &&
                    line.Length > 0 && !_g1228.Copyright_LorriVik_g1230(line.TrimStart(), '#') && (_g1228._g1232(line, "'''") || !_g1228._g1232(line.TrimStart(), "'")) &&
                    !_g1238.Copyright_LorriVik_g1250(line.TrimStart(), "Option "))
                {
                    importsAdded = true;
                    // When the previous line is not blank, a blank line goes ahead of the heading
                    // so the block stands apart.
                    bool previousNotBlank = index > 0 && lines[index - 1].Trim().Length > 0;
                    List<string> projectImports = _g2001._g2027;
                    bool anyAdded = false;
                    if (projectImports.Count > 0)
                    {
                        foreach (string item in projectImports)
                        {
                            string importLine = "Imports " + item;
                            // An import is skipped when the source already holds "Imports X"
                            // followed by '\r'. The first import written is preceded by a heading
                            // comment from _g521._g543.
                            if (_g1228._g1234(source, importLine + '\r') == -1)
                            {
                                if (!anyAdded)
                                {
                                    if (previousNotBlank)
                                        output.Append(_g1238._g1243);
                                    _g521._g543(output, Copyright_LorriVik_g520.FormerlyVBProjectLevelImports);
                                }
                                output.Append(_g1238._g1243 + importLine);
                                anyAdded = true;
                            }
                        }
                    }
                    if (_g2001._g2028.Count > 0)
                    {
                        foreach (string item2 in _g2001._g2028)
                        {
                            // Web configuration imports that are already in the project list are
                            // skipped, so no import appears twice.
                            if (!_g2001._g2027.Contains(item2))
                            {
                                string importLine2 = "Imports " + item2;
                                if (_g1228._g1234(source, importLine2 + '\r') == -1)
                                {
                                    if (!anyAdded)
                                    {
                                        if (previousNotBlank)
                                            output.Append(_g1238._g1243);
                                        _g521._g543(output, Copyright_LorriVik_g520.FormerlyVBWebConfigImports);
                                    }
                                    output.Append(_g1238._g1243 + importLine2);
                                    anyAdded = true;
                                }
                            }
                        }
                    }
                    // A closing blank line follows the block, unless the current line is the last
                    // one or the next line is already blank.
                    if (anyAdded && (index + 1 >= lines.Count || lines[index + 1].Trim().Length != 0))
                        output.Append(_g1238._g1243);
                }
                bool skipToSave = false;
                if (line.Length > 0)
                {
                    // XML namespace imports get a warning and are rewritten by _g844._g857; all
                    // other steps are skipped for them.
                    if (_g1228._g1232(line.TrimStart(), "Imports <") || _g1228._g1232(line.TrimStart(), "Imports<"))
                    {
                        _g521._g542(Copyright_LorriVik_g520.TargetLanguageDoesNotAllowImportingXMLNamespaces);
                        line = _g844._g857(line);
                        skipToSave = true;
                    }
                    else if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), "Imports ") && _g1228._g1236(line, ',') > -1)
                    {
                        int importsIndex = _g1238._g1274(line, "Imports ", 0);
                        string importList = line.Substring(importsIndex + "Imports ".Length).Trim();
                        string[] imports = _g1238._g1272(importList, ',', false);
                        if (imports.Length > 1)
                        {
                            string indent = _g1238.Copyright_LorriVik_g1245(line);
                            for (int i = 0; i < imports.Length; i++)
                            {
                                insertIndex++;
                                lines.Insert(insertIndex, indent + "Imports " + imports[i].Trim());
                            }
                            continue;
                        }
                    }
                }
                if (!skipToSave && line.Length > 0)
                {
                    _g1219._g1224(ref line);
                    _g1328._g1356(ref line);
                    // A WebHandler directive is written out unchanged and sets isWebHandler for
                    // the rest of the file.
                    if (_g1228._g1236(line, '<') > -1 && _g1228._g1236(line, '%') > -1 && _g1228._g1232(_g1228._g1229(line), "<%@WebHandler"))
                    {
                        isWebHandler = true;
                        skipToSave = true;
                    }
                }
                if (!skipToSave)
                {
                    // Joins the pending text of a continued statement with this line. After a
                    // trailing '.' or '(', the two parts are glued with no space. A line starting
                    // with '.' is also glued, unless the pending text ends in a word that _g468
                    // accepts, in which case the space is kept. Otherwise the pending text, with
                    // whatever space it ends in, is followed by the trimmed line. For example, "x
                    // = a." and "  b" give "x = a.b".
                    if (continuing)
                    {
                        if (_g1228._g1231(pendingText.TrimEnd(), '.') || _g1228._g1231(pendingText.TrimEnd(), '('))
                            line = pendingText.TrimEnd() + line.Trim();
                        else if (_g1228.Copyright_LorriVik_g1230(line.TrimStart(), '.') && !_g1228._g1231(pendingText.TrimEnd(), ',') && !_g1228._g1231(pendingText.TrimEnd(), '{'))
                        {
                            string lastWord = _g446._g452(pendingText.TrimEnd());
                            if (lastWord.Length > 0 && Copyright_LorriVik_g465._g468(lastWord))
                                line = pendingText + line.Trim();
                            else
                                line = pendingText.TrimEnd() + line.Trim();
                        }
                        else
                            line = pendingText + line.Trim();
                        continuing = false;
                    }
                    // The block handler receives lines and insertIndex by reference and may take
                    // over the line. When it reports handled, the text it leaves is written out
                    // without the conversions below.
                    if (useBlockHandlers && !isWebHandler && line.Trim().Length > 0)
                    {
                        bool handled = false;
                        bool blockFlag = false;
                        bool blockResultA;
                        bool blockResultB;
                        _g39._g42(ref line, lines, ref insertIndex, false, blockState, ref blockFlag, ref handled, out blockResultA, out blockResultB);
                        if (handled)
                            skipToSave = true;
                    }
                }
                if (!skipToSave)
                {
                    // In comment lines only the leading tabs become _g1328._g1351, so tabs inside
                    // the comment text survive; in code lines every tab is replaced.
                    if (line.Length > 0)
                    {
                        if (_g1228._g1232(line.TrimStart(), "'"))
                        {
                            if (_g1228._g1234(line, "\t") > -1)
                            {
                                int indentLength = line.Length - line.TrimStart().Length;
                                line = line.Substring(0, indentLength).Replace("\t", _g1328._g1351) + line.Substring(indentLength);
                            }
                        }
                        else
                        {
                            _g1238._g1267(ref line, "\t", _g1328._g1351, true, false, true);
                        }
                    }
                    trailingComment = "";
                    if (_g1228._g1232(line.TrimStart(), "'"))
                    {
                        // Documentation lines with three quotes, but not four or more, go to
                        // _g1828._g1829, and other comment lines have their quote turned into //
                        // by _g1267. For Java output, a </summary> line is dropped entirely when
                        // the next line is not another documentation line.
                        if (_g1228._g1232(line.TrimStart(), "'''") && !_g1228._g1232(line.TrimStart(), "''''"))
                        {
                            if (_g1888._g1892 == Copyright_LorriVik_g1315.JavaCode && line.Trim().TrimStart('\'').Trim() == "</summary>" && index + 1 < lines.Count)
                            {
                                if (!_g1228._g1232(lines[index + 1].TrimStart(), "'''"))
                                    continue;
                            }
                            _g1828._g1829(ref line);
                        }
                        else
                            _g1238._g1267(ref line, "'", "//", false, false, true);
                    }
                    else
                    {
                        // A REM comment becomes // and loses one following whitespace character.
                        // For "  Rem note", remIndex is 2; the line turns into "  // note", and
                        // the space at 4 is then dropped to give "  //note". The line skips every
                        // code conversion after this.
                        if (IsRemComment(line))
                        {
                            int remIndex = _g1238.Copyright_LorriVik_g1275(line, "Rem", 0, true, false);
                            if (remIndex > -1)
                            {
                                _g1238._g1266(ref line, remIndex, 3, "//");
                                if (remIndex + "//".Length < line.Length && char.IsWhiteSpace(line[remIndex + "//".Length]))
                                    line = line.Remove(remIndex + "//".Length, 1);
                                skipToSave = true;
                            }
                        }
                        if (!skipToSave)
                        {
                            // For code lines, _g1238._g1277 runs first and "Assembly :" loses its
                            // space. Then _g844._g866 moves an end-of-line comment into
                            // trailingComment, and a string literal left open at the end of the
                            // line absorbs the following lines.
                            _g1238._g1277(ref line);
                            if (line.Length > 0)
                            {
                                bool joinedMultiline;
                                _g1238._g1268(ref line, "Assembly :", "Assembly:", false);
                                _g844._g866(ref line, out trailingComment);
                                JoinMultilineStringLiteral(ref line, lines, index, out joinedMultiline);
                            }
                            // For fragments, _g844's _g890 check can take over the line; the line
                            // is then written as it stands and none of the conversions below run.
                            if (!isFragment || !_g844.Copyright_LorriVik_g890(ref line))
                            {
                                bool isXmlLiteral = false;
                                // Explicit continuation. A line that is only "_" becomes empty. A
                                // line ending in " _" is held in pendingText without the
                                // underscore and is not written yet; but if the next line is a
                                // comment, the underscore is simply dropped and the line stands
                                // alone. A line ending in '_' with no space before it is left as
                                // written and skips the XML test below.
                                if (_g1228._g1231(line.TrimEnd(), '_'))
                                {
                                    if (line.Trim() == "_")
                                        line = "";
                                    else if (_g1228._g1233(line.TrimEnd(), " _"))
                                    {
                                        if (index + 1 < lines.Count - 1 && (_g1228._g1232(lines[index + 1].TrimStart(), "'") || IsRemComment(lines[index + 1])))
                                            line = line.TrimEnd(' ', '_');
                                        else
                                        {
                                            continuing = true;
                                            pendingText = line.TrimEnd(' ').TrimEnd('_');
                                            continue;
                                        }
                                    }
                                }
                                else if (!_g1228.Copyright_LorriVik_g1230(line.TrimStart(), '<'))
                                {
                                    int tagStart = _g1238._g1274(line, '<', 0);
                                    if (tagStart > 0)
                                    {
                                        // A CDATA section closed on the same line becomes an
                                        // XmlDocument CreateCDataSection call on a quoted copy of
                                        // its text. For "x = <![CDATA[abc]]>", tagStart is 4,
                                        // dataStart is 12 (the last '[' of the opener), dataEnd is
                                        // 16 and sectionEnd is 18. The 15 characters from position
                                        // 4 are replaced, giving a call on "abc".
                                        if (_g1228._g1232(line.Substring(tagStart).TrimStart(), "<![CDATA["))
                                        {
                                            int dataStart = tagStart + "<![CDATA[".Length - 1;
                                            int dataEnd = _g1228._g1234(line, "]]>", dataStart);
                                            if (dataEnd > -1)
                                            {
                                                int sectionEnd = dataEnd + 2;
                                                string value = "\"" + line.Substring(dataStart + 1, dataEnd - dataStart - 1) + "\"";
                                                _g1238._g1266(ref line, tagStart, sectionEnd - tagStart + 1, "new System.Xml.XmlDocument().CreateCDataSection(" + value + ")");
                                            }
                                            else
                                            {
                                                // An unclosed CDATA section gathers the following
                                                // lines, joined with _g1238._g1243 and each marked
                                                // "ignore", into an @-prefixed literal until a line
                                                // holds "]]>". The literal is stored under a fresh
                                                // key, the line receives a CreateCDataSection call
                                                // on that key, and any text after "]]>" is appended.
                                                // RestoreCDataSections is the method that swaps the
                                                // key back for the literal.
                                                string verbatim = "@\"" + line.Substring(dataStart + 1);
                                                for (int i = index + 1; i < lines.Count; i++)
                                                {
                                                    string nextLine = lines[i].TrimEnd();
                                                    dataEnd = _g1228._g1234(nextLine, "]]>", 0);
                                                    if (dataEnd > -1)
                                                    {
                                                        int sectionEnd = dataEnd + 2;
                                                        verbatim = verbatim + _g1238._g1243 + nextLine.Substring(0, dataEnd) + "\"";
                                                        xmlVerbatimCount++;
                                                        string key = XmlVerbatimPrefix + xmlVerbatimCount.ToString();
                                                        xmlVerbatimLiterals.Add(key, verbatim);
                                                        line = line.Substring(0, tagStart) + "new System.Xml.XmlDocument().CreateCDataSection(" + key + ")";
                                                        // Only text after the closing '>' is carried over;
                                                        // when '>' is the line's last character, nothing is
                                                        // appended.
                                                        if (sectionEnd < nextLine.Length - 1)
                                                            line += nextLine.Substring(sectionEnd + 1);
                                                        lines[i] = "ignore";
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        verbatim = verbatim + _g1238._g1243 + nextLine;
                                                        lines[i] = "ignore";
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A '<' starts an XML literal in three cases: the
                                            // character reported before it is '='; _g1251 matches
                                            // the text before it against Select or Return; or it
                                            // is a call argument, meaning it sits inside round
                                            // brackets after '(' or ',' on a line containing none
                                            // of six keyword constants.
                                            char before = _g1238.Copyright_LorriVik_g1290(line, tagStart - 1);
                                            bool inParentheses = _g123._g131(line, tagStart, _g122.Round);
                                            bool isArgument = before != '=' && inParentheses && (before == '(' || before == ',') && (_g1238.Copyright_LorriVik_g1275(line, _g2057._g2151, 0) == -1 && _g1238.Copyright_LorriVik_g1275(line, _g2057._g2221, 0) == -1 && _g1238.Copyright_LorriVik_g1275(line, _g2057._g2199, 0) == -1 && _g1238.Copyright_LorriVik_g1275(line, _g2057._g2186, 0) == -1 && _g1238.Copyright_LorriVik_g1275(line, _g2057._g2099, 0) == -1) && _g1238.Copyright_LorriVik_g1275(line, _g2057._g2134, 0) == -1;
                                            if (before == '=' || isArgument || _g1238._g1251(line.Substring(0, tagStart).TrimEnd(), "Select") || _g1238._g1251(line.Substring(0, tagStart).TrimEnd(), "Return"))
                                            {
                                                // Scan state for the literal. complete ends the
                                                // gathering loop; scanFrom marks where to look for
                                                // the next '<' after a prolog or comment.
                                                // embeddedRoot means the root tag is itself an
                                                // embedded expression, and openTagUnclosed means the
                                                // root's '>' was not found before a "/>".
                                                XmlLiteralState state = XmlLiteralState.NoState;
                                                bool complete = false;
                                                int scanFrom = 0;
                                                bool embeddedRoot = false;
                                                string elementName = "";
                                                isXmlLiteral = true;
                                                bool openTagUnclosed = false;
                                                // ':' and '-' are hidden before lines are joined,
                                                // and again on each appended line. The markers stay
                                                // in place during the counting below and are swapped
                                                // back after the loop.
                                                HideXmlPunctuation(ref line);
                                                // The first turn works on the current line alone.
                                                // Each later turn appends lines[j] and marks it
                                                // "ignore", until a completion rule below fires or
                                                // the list runs out.
                                                for (int j = index; j < lines.Count; j++)
                                                {
                                                    if (j > index)
                                                    {
                                                        // A trailing '_' is dropped. A space separates the
                                                        // parts when the next line does not start with '<',
                                                        // when the text ended in '_', or when _g1067._g1068
                                                        // reports a continuation; text already ending in '>'
                                                        // is not tested for continuation.
                                                        bool endsWithUnderscore = _g1228._g1231(line.TrimEnd(), '_');
                                                        if (endsWithUnderscore)
                                                            line = line.TrimEnd('_', ' ');
                                                        bool spaceAdded = false;
                                                        if (!_g1228.Copyright_LorriVik_g1230(lines[j].TrimStart(), '<'))
                                                        {
                                                            line += " ";
                                                            spaceAdded = true;
                                                        }
                                                        bool joinA = false;
                                                        bool joinB = false;
                                                        bool continues = !endsWithUnderscore && (_g1228._g1231(line, '>') ? false : _g1067._g1068(line, lines, j, ref joinA, ref joinB, useBlockHandlers));
                                                        if (!spaceAdded && (endsWithUnderscore || continues))
                                                            line += " ";
                                                        line += lines[j].Trim();
                                                        HideXmlPunctuation(ref line);
                                                        lines[j] = "ignore";
                                                    }
                                                    // tagStart is looked up again from scanFrom once a
                                                    // prolog or comment has ended, or when no '<' had
                                                    // been found yet.
                                                    if (scanFrom < line.Length && (tagStart == -1 || scanFrom > 0))
                                                        tagStart = _g1238._g1274(line, '<', scanFrom);
                                                    // The character after '<' picks the state: '?' gives
                                                    // a declaration, "!--" a comment, and anything else
                                                    // an element. A '<' at the very end of the text
                                                    // leaves NoState.
                                                    if (state == XmlLiteralState.NoState)
                                                    {
                                                        if (tagStart < line.Length - 1)
                                                        {
                                                            if (line[tagStart + 1] == '?')
                                                                state = XmlLiteralState.VersionState;
                                                            else if (_g1228._g1232(line.Substring(tagStart + 1).TrimStart(), "!--"))
                                                                state = XmlLiteralState.CommentState;
                                                            else
                                                                state = XmlLiteralState.HierarchyState;
                                                        }
                                                        else
                                                            state = XmlLiteralState.NoState;
                                                        if (state == XmlLiteralState.HierarchyState)
                                                        {
                                                            // A root written as "<<%=" or "<<%:" is an embedded
                                                            // expression and has no name to count. Otherwise the
                                                            // element name is read, and a name followed by "/>"
                                                            // completes the literal at once.
                                                            if (_g1228._g1232(line.Substring(tagStart).TrimStart(), "<<%=") || _g1228._g1232(line.Substring(tagStart).TrimStart(), "<<%:"))
                                                                embeddedRoot = true;
                                                            else
                                                            {
                                                                elementName = _g446.Copyright_LorriVik_g455(line.Substring(tagStart + 1));
                                                                int nameEnd = _g1228._g1234(line, elementName, tagStart + 1) + elementName.Length;
                                                                if (_g1228._g1232(line.Substring(nameEnd).TrimStart(), "/>"))
                                                                    complete = true;
                                                                else
                                                                {
                                                                    int closeBracket = _g1228._g1236(line, '>', nameEnd);
                                                                    int selfCloseIndex = _g1228._g1234(line, "/>", nameEnd);
                                                                    if (closeBracket == -1 || (selfCloseIndex > -1 && selfCloseIndex < closeBracket))
                                                                        openTagUnclosed = true;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    // A declaration or comment ends at "?>" or "-->". If
                                                    // more text follows, a '<' right after it starts
                                                    // another part of the literal, while anything else
                                                    // completes it. At the end of the text, the line
                                                    // that _g844._g869 returns from j + 1 decides: the
                                                    // literal goes on only if that line starts with '<'.
                                                    if (state == XmlLiteralState.VersionState || state == XmlLiteralState.CommentState)
                                                    {
                                                        string terminator = state == XmlLiteralState.VersionState ? "?>" : "-->";
                                                        int terminatorIndex = _g1238._g1274(line, terminator, tagStart);
                                                        if (terminatorIndex > -1)
                                                        {
                                                            scanFrom = terminatorIndex;
                                                            state = XmlLiteralState.NoState;
                                                            if (terminatorIndex + terminator.Length < line.Length)
                                                            {
                                                                if (_g1238._g1288(line, terminatorIndex + terminator.Length) == '<')
                                                                    tagStart = _g1238._g1274(line, '<', terminatorIndex);
                                                                else
                                                                    complete = true;
                                                            }
                                                            else
                                                            {
                                                                int nextLineIndex = _g844._g869(lines, j + 1);
                                                                if (nextLineIndex > -1)
                                                                {
                                                                    if (!_g1228.Copyright_LorriVik_g1230(lines[nextLineIndex].TrimStart(), '<'))
                                                                        complete = true;
                                                                }
                                                                else
                                                                    complete = true;
                                                            }
                                                        }
                                                    }
                                                    if (state == XmlLiteralState.HierarchyState)
                                                    {
                                                        // An embedded root is complete when the text ends in
                                                        // "/>" and the next line found does not start with
                                                        // '<', or when there is no next line.
                                                        if (embeddedRoot)
                                                        {
                                                            if (_g1228._g1233(line, "/>"))
                                                            {
                                                                int nextLineIndex = _g844._g869(lines, j + 1);
                                                                if (nextLineIndex <= -1 || !_g1228.Copyright_LorriVik_g1230(lines[nextLineIndex].TrimStart(), '<'))
                                                                    complete = true;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Uses _g1238._g1286 to count closing tags of the
                                                            // root name, plain openings "<name>" and attributed
                                                            // openings "<name ". Openings written after a '.'
                                                            // are subtracted, since ConvertXmlAxisProperties
                                                            // treats those as axis properties. For
                                                            // "<a><a>x</a></a>" there are two closings and two
                                                            // plain openings, so the literal is complete; "<a>x"
                                                            // alone has no closing, so the next line is
                                                            // appended.
                                                            int closingCount = _g1238._g1286(line, "</" + elementName + ">", false, false, true);
                                                            int openingPlainCount = 0;
                                                            if (closingCount > 0)
                                                            {
                                                                openingPlainCount = _g1238._g1286(line, "<" + elementName + ">", false, false, true);
                                                                openingPlainCount -= _g1238._g1286(line, ".<" + elementName + ">", false, false, true);
                                                            }
                                                            int openingAttributeCount = _g1238._g1286(line, "<" + elementName + " ", false, false, true);
                                                            openingAttributeCount -= _g1238._g1286(line, ".<" + elementName + " ", false, false, true);
                                                            // Four completion rules. First: one attributed
                                                            // opening, no closing, and a final "/>" whose
                                                            // matching '<' (from _g123._g129 with the Angle
                                                            // kind) is the root. Second: one attributed opening
                                                            // with one closing and no plain opening. Third:
                                                            // equal opening and closing counts. Fourth: an
                                                            // unclosed open tag with no later '<', whose first
                                                            // "/>" after the root is also the last one.
                                                            if (openingAttributeCount == 1 && closingCount == 0 && _g1228._g1233(line.TrimEnd(), "/>") && tagStart == _g123._g129(line, _g1228.Copyright_LorriVik_g1235(line, "/>") + 1, _g122.Angle))
                                                                complete = true;
                                                            else if (openingAttributeCount == 1 && closingCount == 1 && openingPlainCount == 0)
                                                                complete = true;
                                                            else if (closingCount > 0 && openingPlainCount + openingAttributeCount == closingCount)
                                                                complete = true;
                                                            else if (openTagUnclosed && _g1228._g1236(line, '<', tagStart + 1) == -1 && _g1228._g1233(line, "/>") && _g1228._g1234(line, "/>", tagStart) == _g1228.Copyright_LorriVik_g1235(line, "/>"))
                                                                complete = true;
                                                        }
                                                    }
                                                    if (complete)
                                                        break;
                                                }
                                                RestoreXmlPunctuation(ref line);
                                            }
                                        }
                                    }
                                }
                                // Blank lines, including lines made only of '\0' characters, are
                                // counted so that lineCount can leave them out; a '\0' line is
                                // emptied.
                                if (line.Trim().Length == 0)
                                    blankCount++;
                                else if (line.Trim().Trim('\0').Length == 0)
                                {
                                    line = "";
                                    blankCount++;
                                }
                                else
                                {
                                    // When _g1067._g1068 reports an implicit continuation, the
                                    // line plus a space is held in pendingText and nothing is
                                    // written yet.
                                    if (_g1067._g1068(line, lines, index, ref continuationA, ref continuationB, useBlockHandlers))
                                    {
                                        continuing = true;
                                        pendingText = line + " ";
                                        continue;
                                    }
                                    // From here on, the catch block writes out the joined and
                                    // partly normalized text rather than the raw line.
                                    _g521._g546 = line;
                                    if (_g1228._g1236(line, '=') > -1)
                                    {
                                        // Puts spaces around '=' before True, False and Nothing,
                                        // and around Count or Length compared with 0. The order
                                        // matters. "x:=True" first becomes "x: = True", and the
                                        // next rule turns it back into "x:=True", so named
                                        // arguments keep ":=". "x =True" becomes "x  = True", and
                                        // the doubled space is then folded to one.
                                        _g1238._g1267(ref line, "=True", " = True", true, true, false);
                                        _g1238._g1267(ref line, ": = True", ":=True", true, true, false);
                                        _g1238._g1267(ref line, "  = True", " = True", true, true, false);
                                        _g1238._g1267(ref line, " =True", " = True", true, true, false);
                                        _g1238._g1267(ref line, "=False", " = False", true, true, false);
                                        _g1238._g1267(ref line, ": = False", ":=False", true, true, false);
                                        _g1238._g1267(ref line, "  = False", " = False", true, true, false);
                                        _g1238._g1267(ref line, " =False", " = False", true, true, false);
                                        _g1238._g1267(ref line, "=Nothing", " = Nothing", true, true, false);
                                        _g1238._g1267(ref line, ": = Nothing", ":=Nothing", true, true, false);
                                        _g1238._g1267(ref line, "  = Nothing", " = Nothing", true, true, false);
                                        _g1238._g1267(ref line, " =Nothing", " = Nothing", true, true, false);
                                        _g1238._g1267(ref line, "Count=0", "Count = 0", true, true, false);
                                        _g1238._g1267(ref line, "Count =0", "Count = 0", true, true, false);
                                        _g1238._g1267(ref line, "Count= 0", "Count = 0", true, true, false);
                                        _g1238._g1267(ref line, "Length=0", "Length = 0", true, true, false);
                                        _g1238._g1267(ref line, "Length =0", "Length = 0", true, true, false);
                                        _g1238._g1267(ref line, "Length= 0", "Length = 0", true, true, false);
                                    }
                                    // Applies the same spacing to "<>" before True, False and
                                    // Nothing, and to "<>" and ">" between Count or Length and 0;
                                    // for example, "Count>0" becomes "Count > 0".
                                    if (_g1228._g1236(line, '>') > -1)
                                    {
                                        _g1238._g1267(ref line, "<>True", " <> True", true, true, false);
                                        _g1238._g1267(ref line, "  <> True", " <> True", true, true, false);
                                        _g1238._g1267(ref line, " <>True", " <> True", true, true, false);
                                        _g1238._g1267(ref line, "<>False", " <> False", true, true, false);
                                        _g1238._g1267(ref line, "  <> False", " <> False", true, true, false);
                                        _g1238._g1267(ref line, " <>False", " <> False", true, true, false);
                                        _g1238._g1267(ref line, "<>Nothing", " <> Nothing", true, true, false);
                                        _g1238._g1267(ref line, "  <> Nothing", " <> Nothing", true, true, false);
                                        _g1238._g1267(ref line, " <>Nothing", " <> Nothing", true, true, false);
                                        _g1238._g1267(ref line, "Count<>0", "Count <> 0", true, true, false);
                                        _g1238._g1267(ref line, "Count <>0", "Count <> 0", true, true, false);
                                        _g1238._g1267(ref line, "Count<> 0", "Count <> 0", true, true, false);
                                        _g1238._g1267(ref line, "Count>0", "Count > 0", true, true, false);
                                        _g1238._g1267(ref line, "Count >0", "Count > 0", true, true, false);
                                        _g1238._g1267(ref line, "Count> 0", "Count > 0", true, true, false);
                                        _g1238._g1267(ref line, "Length<>0", "Length <> 0", true, true, false);
                                        _g1238._g1267(ref line, "Length <>0", "Length <> 0", true, true, false);
                                        _g1238._g1267(ref line, "Length<> 0", "Length <> 0", true, true, false);
                                        _g1238._g1267(ref line, "Length>0", "Length > 0", true, true, false);
                                        _g1238._g1267(ref line, "Length >0", "Length > 0", true, true, false);
                                        _g1238._g1267(ref line, "Length> 0", "Length > 0", true, true, false);
                                    }
                                    _g844._g853(ref line);
                                    // For every target except Java, MySettings after the _g2091
                                    // word is renamed Settings.
                                    if (_g1888._g1892 != Copyright_LorriVik_g1315.JavaCode)
                                        _g1238._g1268(ref line, _g2057._g2091 + " MySettings", _g2057._g2091 + " Settings", false);
                                    // When the _g2100 word appears, it is removed wherever it
                                    // stands directly next to one of seven other keyword
                                    // constants, in either order, leaving only the other word.
                                    if (_g1238.Copyright_LorriVik_g1275(line, _g2057.Copyright_LorriVik_g2100, 0) > -1)
                                    {
                                        _g1238._g1268(ref line, _g2057._g2198 + " " + _g2057.Copyright_LorriVik_g2100, _g2057._g2198, false);
                                        _g1238._g1268(ref line, _g2057.Copyright_LorriVik_g2100 + " " + _g2057._g2198, _g2057._g2198, false);
                                        _g1238._g1268(ref line, _g2057._g2201 + " " + _g2057.Copyright_LorriVik_g2100, _g2057._g2201, false);
                                        _g1238._g1268(ref line, _g2057.Copyright_LorriVik_g2100 + " " + _g2057._g2201, _g2057._g2201, false);
                                        _g1238._g1268(ref line, _g2057._g2149 + " " + _g2057.Copyright_LorriVik_g2100, _g2057._g2149, false);
                                        _g1238._g1268(ref line, _g2057.Copyright_LorriVik_g2100 + " " + _g2057._g2149, _g2057._g2149, false);
                                        _g1238._g1268(ref line, _g2057.Copyright_LorriVik_g2200 + " " + _g2057.Copyright_LorriVik_g2100, _g2057.Copyright_LorriVik_g2200, false);
                                        _g1238._g1268(ref line, _g2057.Copyright_LorriVik_g2100 + " " + _g2057.Copyright_LorriVik_g2200, _g2057.Copyright_LorriVik_g2200, false);
                                        _g1238._g1268(ref line, _g2057._g2214 + " " + _g2057.Copyright_LorriVik_g2100, _g2057._g2214, false);
                                        _g1238._g1268(ref line, _g2057.Copyright_LorriVik_g2100 + " " + _g2057._g2214, _g2057._g2214, false);
                                        _g1238._g1268(ref line, _g2057._g2239 + " " + _g2057.Copyright_LorriVik_g2100, _g2057._g2239, false);
                                        _g1238._g1268(ref line, _g2057.Copyright_LorriVik_g2100 + " " + _g2057._g2239, _g2057._g2239, false);
                                        _g1238._g1268(ref line, _g2057._g2203 + " " + _g2057.Copyright_LorriVik_g2100, _g2057._g2203, false);
                                        _g1238._g1268(ref line, _g2057.Copyright_LorriVik_g2100 + " " + _g2057._g2203, _g2057._g2203, false);
                                        _g1238._g1268(ref line, _g2057._g2213 + " " + _g2057.Copyright_LorriVik_g2100, _g2057._g2213, false);
                                        _g1238._g1268(ref line, _g2057.Copyright_LorriVik_g2100 + " " + _g2057._g2213, _g2057._g2213, false);
                                    }
                                    // inDeclarationBlock is set when _g1651 accepts the line and
                                    // the text before the _g2131 word is empty or one of five
                                    // accepted modifier forms. It is cleared when the trimmed line
                                    // matches the _g2111 word. While it is set, the tail of this
                                    // pipeline runs only cast and attribute handling.
                                    if (!inDeclarationBlock && Copyright_LorriVik_g1640._g1651(line))
                                    {
                                        int keywordIndex = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2131, 0);
                                        string modifiers = line.Substring(0, keywordIndex).Trim();
                                        if (modifiers.Length == 0 || _g1238._g1249(modifiers, _g2057._g2201) || _g1238._g1249(modifiers, _g2057._g2198) || _g1238._g1249(modifiers, _g2057._g2149) || _g1238._g1249(modifiers, _g2057.Copyright_LorriVik_g2200) || _g1238._g1249(modifiers, _g2057.Copyright_LorriVik_g2200 + " " + _g2057._g2149))
                                            inDeclarationBlock = true;
                                    }
                                    else if (inDeclarationBlock && _g1238._g1249(line.Trim(), _g2057._g2111))
                                        inDeclarationBlock = false;
                                    // Drops the space after '(' when the _g2185 word follows it.
                                    _g1238._g1267(ref line, "( " + _g2057.Copyright_LorriVik_g2185, "(" + _g2057.Copyright_LorriVik_g2185, true);
                                    bool skipRest = false;
                                    if (_g1228.Copyright_LorriVik_g1230(line.TrimStart(), '#'))
                                    {
                                        _g1828._g1847(ref line);
                                        if (line.Length == 0)
                                            continue;
                                        if (_g1888._g1892 == Copyright_LorriVik_g1315.CSharpCode || _g1888._g1892 == Copyright_LorriVik_g1315.CPlusCode)
                                        {
                                            if (_g1228._g1232(line.TrimStart(), "#pragma warning") || _g1228._g1232(line.TrimStart(), "#pragma warning"))
                                                skipRest = true;
                                            else if (_g1888._g1892 == Copyright_LorriVik_g1315.CSharpCode)
                                            {
                                                if (_g1228._g1232(line.TrimStart(), "#region"))
                                                    skipRest = true;
                                                else if (_g1228._g1232(line.TrimStart(), "#endregion"))
                                                    skipRest = true;
                                            }
                                            else if (_g1888._g1892 == Copyright_LorriVik_g1315.CPlusCode && (_g1228._g1232(line.TrimStart(), "#pragma region") || _g1228._g1232(line.TrimStart(), "#pragma endregion")))
                                                skipRest = true;
                                        }
                                    }
                                    if (!skipRest)
                                    {
                                        if (!isXmlLiteral)
                                            SplitSingleLineIf(ref line, ref insertIndex, lines);
                                        // A colon outside angle brackets, on a line that is not an
                                        // XML literal, separates statements. A colon ending the
                                        // line marks a label. It is kept when the text before it
                                        // is an identifier by _g446's check and not a _g468 word,
                                        // or when _g596 accepts it; otherwise it is removed.
                                        int colonIndex = _g1238._g1274(line, ':', 0);
                                        if (colonIndex > 0 && !isXmlLiteral)
                                        {
                                            if (!_g123._g131(line, colonIndex, _g122.Angle))
                                            {
                                                if (colonIndex == line.Length - 1)
                                                {
                                                    string label = line.Substring(0, colonIndex).Trim();
                                                    if ((!_g446.Copyright_LorriVik_g450(label) || Copyright_LorriVik_g465._g468(label)) && !_g596.Copyright_LorriVik_g600(label))
                                                        line = line.TrimEnd(':').TrimEnd();
                                                }
                                                else if (_g1238._g1274(line, "Assembly:", 0) == -1 &&
                                                    _g1238._g1288(line, colonIndex + 1) != '=' &&
                                                    !Copyright_LorriVik_g1640._g1671(line, colonIndex))
                                                {
                                                    // Otherwise the text after the colon moves to a new
                                                    // line inserted after this one. This does not happen
                                                    // when the line holds "Assembly:", when the colon
                                                    // belongs to ":=", or when _g1671 rejects the split.
                                                    bool keepLine = false;
                                                    string afterColon = line.Substring(colonIndex + 1).Trim();
                                                    string beforeColon = line.Substring(0, colonIndex).TrimEnd();
                                                    // A special case merges two statements. The line
                                                    // starts with the _g2100 word, has no '=' before the
                                                    // colon, and is followed by an assignment to the
                                                    // same name. With K for that word, "K v T: v=5"
                                                    // loses the second v and then the colon, giving "K v
                                                    // T =5". The name is removed before the colon so
                                                    // that colonIndex stays valid. If no further colon
                                                    // needs splitting, keepLine stops the split.
                                                    if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057.Copyright_LorriVik_g2100, false, false) &&
                                                        _g1228._g1236(beforeColon, '=') == -1)
                                                    {
                                                        int keywordIndex = _g1238.Copyright_LorriVik_g1275(line, _g2057.Copyright_LorriVik_g2100, 0);
                                                        string variableName = _g446._g454(line.Substring(keywordIndex + _g2057.Copyright_LorriVik_g2100.Length));
                                                        if (_g1228._g1232(_g1228._g1229(afterColon), variableName + "="))
                                                        {
                                                            int nameIndex = _g1228._g1234(line, variableName, colonIndex);
                                                            line = line.Remove(nameIndex, variableName.Length);
                                                            line = line.Remove(colonIndex, 1);
                                                            _g1238._g1277(ref line);
                                                            colonIndex = _g1238._g1274(line, ':', 0);
                                                            if (colonIndex > -1 && _g1238._g1288(line, colonIndex + 1) != '=' && !Copyright_LorriVik_g1640._g1671(line, colonIndex))
                                                                afterColon = line.Substring(colonIndex + 1).Trim();
                                                            else
                                                                keepLine = true;
                                                        }
                                                    }
                                                    // A label before the colon keeps the colon on this
                                                    // line; otherwise the colon is dropped. The
                                                    // statement after it gets this line's indent, minus
                                                    // one _g1328._g1351 when it is the _g2115 word. It
                                                    // is processed on its own turn, where its own colons
                                                    // can split again.
                                                    if (!keepLine)
                                                    {
                                                        if (_g446.Copyright_LorriVik_g450(beforeColon.Trim()) && !Copyright_LorriVik_g465._g468(beforeColon.Trim()))
                                                            line = line.Substring(0, colonIndex + 1);
                                                        else
                                                            line = line.Substring(0, colonIndex).TrimEnd(' ');
                                                        string newLine = _g1238.Copyright_LorriVik_g1245(line) + afterColon;
                                                        if (afterColon.Equals(_g2057.Copyright_LorriVik_g2115) && _g1228._g1232(newLine, _g1328._g1351))
                                                            newLine = newLine.Substring(_g1328._g1351.Length);
                                                        insertIndex++;
                                                        lines.Insert(insertIndex, newLine);
                                                    }
                                                }
                                            }
                                        }
                                        // These three run on every remaining line in this order:
                                        // modifiers are moved to the front, XML axis properties
                                        // become method calls, and keywords are escaped.
                                        MoveModifierToFront(ref line);
                                        ConvertXmlAxisProperties(ref line);
                                        EscapeKeywords(ref line);
                                        if (_g1228._g1236(line, '&') > -1)
                                        {
                                            if (_g1238._g1274(line, "&H", 0, true, false) > -1)
                                            {
                                                _g1238._g1267(ref line, "&H", "0x", true, true, false);
                                                int hexIndex = -1;
                                                while ((hexIndex = _g1238._g1274(line, "0x", hexIndex + 1, true, true)) > -1)
                                                {
                                                    int hexLength = _g596._g634(line.Substring(hexIndex));
                                                    if (line.Length > hexIndex + hexLength)
                                                    {
                                                        int suffixIndex = hexIndex + hexLength;
                                                        string suffix = line[suffixIndex].ToString().ToUpper();
                                                        if (suffix == "I" || suffix == "S")
                                                            line = line.Remove(suffixIndex, 1);
                                                    }
                                                }
                                            }
                                            // Octal literals: each "&O" and its digits, read by
                                            // _g596._g622, are replaced by "0x" and the text
                                            // _g596._g621 returns for those digits.
                                            if (_g1238._g1274(line, "&O", 0, true, false) > -1)
                                            {
                                                int octalIndex = -1;
                                                while ((octalIndex = _g1238._g1274(line, "&O", octalIndex + 1, true, false)) > 0)
                                                {
                                                    string octalDigits = _g596._g622(line, octalIndex + 2);
                                                    _g1238._g1266(ref line, octalIndex, "&O".Length + octalDigits.Length, "0x" + _g596._g621(octalDigits));
                                                }
                                            }
                                            // Binary literals: "&B0" and "&B1" become "0b0" and
                                            // "0b1".
                                            if (_g1238._g1274(line, "&B", 0, true, false) > -1)
                                            {
                                                _g1238._g1267(ref line, "&B0", "0b0", true, true, false);
                                                _g1238._g1267(ref line, "&B1", "0b1", true, true, false);
                                            }
                                            // Any '&' still followed by a digit or by a character
                                            // that _g446._g447 accepts, other than O or o, gets a
                                            // space after it, so "a&b" becomes "a& b".
                                            if (_g1228._g1236(line, '&') > -1)
                                            {
                                                int ampIndex = -1;
                                                while ((ampIndex = _g1238._g1274(line, '&', ampIndex + 1)) > -1)
                                                {
                                                    if (ampIndex < line.Length - 1 && (_g446._g447(line[ampIndex + 1]) || char.IsDigit(line[ampIndex + 1])) && (line[ampIndex + 1] != 'O' && line[ampIndex + 1] != 'o'))
                                                        line = line.Insert(ampIndex + 1, " ");
                                                }
                                            }
                                        }
                                        // C++ and Java output drop the Global. prefix entirely;
                                        // for every target, Global.Microsoft.VisualBasic. is
                                        // shortened to Microsoft.VisualBasic.
                                        if (_g1228._g1236(line, '.') > -1)
                                        {
                                            if (_g1888._g1892 == Copyright_LorriVik_g1315.CPlusCode || _g1888._g1892 == Copyright_LorriVik_g1315.JavaCode)
                                            {
                                                _g1238._g1268(ref line, "Global.", "", true);
                                                _g1238._g1268(ref line, "Global .", "", true);
                                            }
                                            _g1238._g1267(ref line, "Global.Microsoft.VisualBasic.", "Microsoft.VisualBasic.", true, true, false);
                                        }
                                        ConvertConcatenation(ref line);
                                        if (_g1228._g1236(line, '\\') > -1)
                                        {
                                            // "x \\= y + 1" becomes "x = x \\ (y + 1)". This is skipped for
                                            // operator overloads of '\\'.
                                            int operatorIndex = _g1238._g1274(line, "\\=", 0, false, true);
                                            if (operatorIndex > -1)
                                            {
                                                if (_g1238._g1274(line, _g2057._g2186 + " \\", 0) == -1 && _g1238._g1274(line, _g2057._g2186 + "\\", 0) == -1)
                                                {
                                                    string target = _g844._g879(line, operatorIndex, _g843.None).Trim();
                                                    _g1238._g1266(ref line, operatorIndex, line.Length - operatorIndex, " = " + target + " \\ (" + line.Substring(operatorIndex + 2).Trim() + ")");
                                                    _g1238._g1277(ref line);
                                                }
                                            }
                                        }
                                        if (_g1228._g1236(line, '^') > -1)
                                        {
                                            // Exponentiation: "x ^= 2" first becomes "x = x ^
                                            // (2)", and _g559._g586 then rewrites '^' as a
                                            // System.Math.Pow call. When the line declares an
                                            // operator for '^' (the _g2186 word before it), only a
                                            // warning is recorded.
                                            bool isOperatorOverload = _g1238._g1274(line, _g2057._g2186 + " ^", 0) > -1 || _g1238._g1274(line, _g2057._g2186 + "^", 0) > -1;
                                            if (!isOperatorOverload)
                                            {
                                                int operatorIndex = _g1238._g1274(line, "^=", 0, false, true);
                                                if (operatorIndex > -1)
                                                {
                                                    string target = _g844._g879(line, operatorIndex, _g843.None).Trim();
                                                    _g1238._g1266(ref line, operatorIndex, line.Length - operatorIndex, " = " + target + " ^ (" + line.Substring(operatorIndex + 2).Trim() + ")");
                                                    _g1238._g1277(ref line);
                                                }
                                                _g559._g586(ref line, "^", "System.Math.Pow", "", true, _g2057._g2186);
                                            }
                                            if (isOperatorOverload)
                                                _g521._g542(Copyright_LorriVik_g520.NoEquivalentToOverloadingExponentiationOperator);
                                        }
                                        // Inside a declaration block, only CType casts are
                                        // converted, and attribute lines starting with '<' go
                                        // through _g1828._g1834, whose comment is added to
                                        // trailingComment.
                                        if (inDeclarationBlock)
                                        {
                                            ConvertCTypeToCasts(ref line);
                                            if (_g1228.Copyright_LorriVik_g1230(line.TrimStart(), '<'))
                                            {
                                                string declarationComment;
                                                _g1828._g1834(ref line, out declarationComment);
                                                if (declarationComment.Length > 0)
                                                    trailingComment += declarationComment;
                                            }
                                        }
                                        else
                                        {
                                            // In Visual Basic, CShort, CInt, CLng, CSByte and
                                            // CType of True to a signed integer type give -1, so a
                                            // warning is recorded unless _g1852._g1877 is set.
                                            if (_g1888._g1892 != Copyright_LorriVik_g1315.JavaCode && _g1228._g1236(line, '(') > -1 && line.Contains("(True"))
                                            {
                                                if (_g1228._g1234(line, "CShort(True)") > -1 ||
                                                    _g1228._g1234(line, "CInt(True)") > -1 ||
                                                    _g1228._g1234(line, "CLng(True)") > -1 ||
                                                    _g1228._g1234(line, "CSByte(True)") > -1 ||
                                                    _g1228._g1234(line, "CType(True, Short)") > -1 ||
                                                    _g1228._g1234(line, "CType(True, Int16)") > -1 ||
                                                    _g1228._g1234(line, "CType(True, Integer)") > -1 ||
                                                    _g1228._g1234(line, "CType(True, Int32)") > -1 ||
                                                    _g1228._g1234(line, "CType(True, Long)") > -1 ||
                                                    _g1228._g1234(line, "CType(True, Int64)") > -1 ||
                                                    _g1228._g1234(line, "CType(True, SByte)") > -1)
                                                {
                                                    if (!_g1852._g1877)
                                                        _g521._g542(Copyright_LorriVik_g520.VBIntegerCastsConvertTrueToNegativeOne);
                                                }
                                            }
                                            // Lines that look like VB6 code get a warning but are
                                            // still converted.
                                            if (LooksLikeVb6(line))
                                                _g521._g542(Copyright_LorriVik_g520.AppConvertsFromVBDotNetNotVB6);
                                            string castComment;
                                            _g1828._g1834(ref line, out castComment);
                                            if (castComment.Length > 0)
                                                trailingComment += castComment;
                                            // CObj is rewritten by _g559's _g585 into the object
                                            // type of the target language.
                                            if (_g1888._g1892 == Copyright_LorriVik_g1315.JavaCode)
                                                _g559.Copyright_LorriVik_g585(ref line, "CObj", "Object");
                                            else if (_g1888._g1892 == Copyright_LorriVik_g1315.CSharpCode)
                                                _g559.Copyright_LorriVik_g585(ref line, "CObj", "object");
                                            else if (_g1888._g1892 == Copyright_LorriVik_g1315.CPlusCode)
                                                _g559.Copyright_LorriVik_g585(ref line, "CObj", "Object^");
                                            // The order matters. ConvertNullableMarks leaves '?'
                                            // before '.' or '[', and any '?(' it does not treat as
                                            // a type suffix, so ConvertNullConditional can still
                                            // find them.
                                            ConvertBangOperator(ref line);
                                            ConvertNullableMarks(ref line);
                                            ConvertNullConditional(ref line);
                                            // Backslashes at positions that _g1280 flags are
                                            // doubled. The search starts at 0 and resumes two
                                            // places on, just past an inserted pair; a backslash
                                            // at position 0 ends the loop.
                                            int backslashIndex = -2;
                                            while ((backslashIndex = _g1228._g1236(line, '\\', backslashIndex + 2)) > 0)
                                            {
                                                if (_g1238.Copyright_LorriVik_g1280(line, backslashIndex))
                                                    _g1238._g1266(ref line, backslashIndex, 1, "\\\\");
                                            }
                                            // For non-Java targets, lines not starting with '<'
                                            // have their XML literals turned into Parse calls. The
                                            // finally block turns the quote markers back into real
                                            // quotes even if the conversion throws, pair marker
                                            // first.
                                            if (_g1888._g1892 != Copyright_LorriVik_g1315.JavaCode && !_g1228.Copyright_LorriVik_g1230(line.TrimStart(), '<'))
                                            {
                                                try
                                                {
                                                    ConvertXmlLiterals(ref line);
                                                }
                                                finally
                                                {
                                                    line = line.Replace(QuotePairMarker, "\"\"");
                                                    line = line.Replace(QuoteMarker, "\"");
                                                }
                                            }
                                            // Spacing clean-up. "=<" becomes "<=" and "=>" becomes
                                            // ">=". Because the first rule also turns "=<%" into
                                            // "<=%", the next rule turns that back.
                                            _g1238._g1267(ref line, "{ }", "{}", true, false, true);
                                            if (_g1228._g1236(line, '(') > -1)
                                                _g1238._g1267(ref line, "(of ", "(Of ", true, false, true);
                                            _g1238._g1267(ref line, "< >", "<>", true, false, true);
                                            if (_g1228._g1236(line, '=') > -1)
                                            {
                                                _g1238._g1267(ref line, "=<", "<=", true, false, true);
                                                _g1238._g1267(ref line, "<=%", "=<%", true, false, true);
                                                _g1238._g1267(ref line, "=>", ">=", true, false, true);
                                                _g1238._g1267(ref line, "< =", "<=", true, false, true);
                                                _g1238._g1267(ref line, "> =", ">=", true, false, true);
                                                _g1238._g1267(ref line, ": =", ":=", true, false, true);
                                            }
                                            // Removes spaces inside brackets and before commas,
                                            // and puts a space between ')' and the _g2082 word.
                                            _g1238._g1267(ref line, ") (", ")(", true, false, true);
                                            _g1238._g1267(ref line, "( ", "(", true, false, true);
                                            _g1238._g1267(ref line, " )", ")", true, false, true);
                                            _g1238._g1267(ref line, " ,", ",", true, false, true);
                                            _g1238._g1267(ref line, ")" + _g2057._g2082, ") " + _g2057._g2082, true);
                                            if (_g1228._g1236(line, '.') > -1)
                                            {
                                                _g1238._g1268(ref line, "System.EventArgs", "System.EventArgs", false);
                                                _g1238._g1268(ref line, "String.Empty", "String.Empty", true);
                                                _g1238._g1268(ref line, "Boolean.FalseString", "Boolean.FalseString", true);
                                                _g1238._g1268(ref line, "Boolean.TrueString", "Boolean.TrueString", true);
                                                if (_g1238._g1274(line, "Convert.", 0) > -1)
                                                {
                                                    _g1238._g1267(ref line, "Convert.ToInt16", "Convert.ToInt16", true);
                                                    _g1238._g1267(ref line, "Convert.ToInt32", "Convert.ToInt32", true);
                                                    _g1238._g1267(ref line, "Convert.ToInt64", "Convert.ToInt64", true);
                                                    _g1238._g1267(ref line, "Convert.ToUInt16", "Convert.ToUInt16", true);
                                                    _g1238._g1267(ref line, "Convert.ToUInt32", "Convert.ToUInt32", true);
                                                    _g1238._g1267(ref line, "Convert.ToUInt64", "Convert.ToUInt64", true);
                                                    _g1238._g1267(ref line, "Convert.ToString", "Convert.ToString", true);
                                                    _g1238._g1267(ref line, "Convert.ToDecimal", "Convert.ToDecimal", true);
                                                    _g1238._g1267(ref line, "Convert.ToBoolean", "Convert.ToBoolean", true);
                                                    _g1238._g1267(ref line, "Convert.ToDouble", "Convert.ToDouble", true);
                                                    _g1238._g1267(ref line, "Convert.ToSingle", "Convert.ToSingle", true);
                                                    _g1238._g1267(ref line, "Convert.ToByte", "Convert.ToByte", true);
                                                    _g1238._g1267(ref line, "Convert.ToSByte", "Convert.ToSByte", true);
                                                    _g1238._g1267(ref line, "Convert.ToChar", "Convert.ToChar", true);
                                                    _g1238._g1267(ref line, "Convert.ToDateTime", "Convert.ToDateTime", true);
                                                }
                                                // Lower-case console calls take the casing of the
                                                // Console members.
                                                _g1238._g1267(ref line, "console.", "Console.", true);
                                                _g1238._g1267(ref line, ".writeline(", ".WriteLine(", true);
                                                _g1238._g1267(ref line, ".readline()", ".ReadLine()", true);
                                                if (_g1238._g1274(line, "System.", 0) > -1)
                                                {
                                                    _g1238._g1267(ref line, "System.", "System.", true);
                                                    _g1238._g1267(ref line, "System.CodeDom", "System.CodeDom", true);
                                                    _g1238._g1267(ref line, "System.Collections", "System.Collections", true);
                                                    _g1238._g1267(ref line, "System.ComponentModel", "System.ComponentModel", true);
                                                    _g1238._g1267(ref line, "System.Configuration", "System.Configuration", true);
                                                    _g1238._g1267(ref line, "System.Data", "System.Data", true);
                                                    _g1238._g1267(ref line, "System.Design", "System.Design", true);
                                                    _g1238._g1267(ref line, "System.Diagnostics", "System.Diagnostics", true);
                                                    _g1238._g1267(ref line, "System.DirectoryServices", "System.DirectoryServices", true);
                                                    _g1238._g1267(ref line, "System.Drawing", "System.Drawing", true);
                                                    _g1238._g1267(ref line, "System.EnterpriseServices", "System.EnterpriseServices", true);
                                                    _g1238._g1267(ref line, "System.Globalization", "System.Globalization", true);
                                                    _g1238._g1267(ref line, "System.IO", "System.IO", true);
                                                    _g1238._g1267(ref line, "System.Management", "System.Management", true);
                                                    _g1238._g1267(ref line, "System.Messaging", "System.Messaging", true);
                                                    _g1238._g1267(ref line, "System.Net", "System.Net", true);
                                                    _g1238._g1267(ref line, "System.Reflection", "System.Reflection", true);
                                                    _g1238._g1267(ref line, "System.Resources", "System.Resources", true);
                                                    _g1238._g1267(ref line, "System.Runtime", "System.Runtime", true);
                                                    _g1238._g1267(ref line, "System.Runtime.InteropServices", "System.Runtime.InteropServices", true);
                                                    _g1238._g1267(ref line, "System.Runtime.Remoting", "System.Runtime.Remoting", true);
                                                    _g1238._g1267(ref line, "System.Runtime.Serialization", "System.Runtime.Serialization", true);
                                                    _g1238._g1267(ref line, "System.Security", "System.Security", true);
                                                    _g1238._g1267(ref line, "System.ServiceProcess", "System.ServiceProcess", true);
                                                    _g1238._g1267(ref line, "System.Text", "System.Text", true);
                                                    _g1238._g1267(ref line, "System.Threading", "System.Threading", true);
                                                    _g1238._g1267(ref line, "System.Timers", "System.Timers", true);
                                                    _g1238._g1267(ref line, "System.Web", "System.Web", true);
                                                    _g1238._g1267(ref line, "System.Web.Services", "System.Web.Services", true);
                                                    _g1238._g1267(ref line, "System.Web.UI", "System.Web.UI", true);
                                                    _g1238._g1267(ref line, "System.Windows", "System.Windows", true);
                                                    _g1238._g1267(ref line, "System.Windows.Forms", "System.Windows.Forms", true);
                                                    _g1238._g1267(ref line, "System.Xml", "System.Xml", true);
                                                }
                                            }
                                            // After the _g2186 word, an operator symbol is
                                            // separated from it by a space; with W for the word,
                                            // "W+" becomes "W +".
                                            if (_g1238.Copyright_LorriVik_g1275(line, _g2057._g2186, 0, true, false) > -1)
                                            {
                                                _g1238._g1268(ref line, _g2057._g2186 + "&", _g2057._g2186 + " &", false);
                                                _g1238._g1268(ref line, _g2057._g2186 + "^", _g2057._g2186 + " ^", false);
                                                _g1238._g1268(ref line, _g2057._g2186 + "+", _g2057._g2186 + " +", false);
                                                _g1238._g1268(ref line, _g2057._g2186 + "-", _g2057._g2186 + " -", false);
                                                _g1238._g1268(ref line, _g2057._g2186 + "*", _g2057._g2186 + " *", false);
                                                _g1238._g1268(ref line, _g2057._g2186 + "/", _g2057._g2186 + " /", false);
                                                _g1238._g1268(ref line, _g2057._g2186 + "\\", _g2057._g2186 + " \\", false);
                                                _g1238._g1268(ref line, _g2057._g2186 + "=", _g2057._g2186 + " =", false);
                                                _g1238._g1268(ref line, _g2057._g2186 + "<", _g2057._g2186 + " <", false);
                                                _g1238._g1268(ref line, _g2057._g2186 + ">", _g2057._g2186 + " >", false);
                                            }
                                            if (_g1228._g1236(line, '(') > -1)
                                            {
                                                // CChar and its equivalents applied to an empty
                                                // string literal become vbNullChar; then CType calls
                                                // with a simple target type become conversion
                                                // functions.
                                                if (_g1228._g1234(line, "\"") > -1)
                                                {
                                                    _g1238._g1268(ref line, "CChar(\"\")", "vbNullChar", true, false, false);
                                                    _g1238._g1268(ref line, "System.Convert.ToChar(\"\")", "vbNullChar", true, false, false);
                                                    _g1238._g1268(ref line, "Convert.ToChar(\"\")", "vbNullChar", true, false, false);
                                                    _g1238._g1268(ref line, "CType(\"\", Char)", "vbNullChar", true, false, false);
                                                    _g1238._g1268(ref line, "CType(\"\",Char)", "vbNullChar", true, false, false);
                                                    _g1238._g1268(ref line, "CType(\"\", System.Char)", "vbNullChar", true, false, false);
                                                    _g1238._g1268(ref line, "CType(\"\",System.Char)", "vbNullChar", true, false, false);
                                                }
                                                ConvertCTypeToCasts(ref line);
                                            }
                                            // A line starting with the _g2178 word and more text
                                            // gets one extra line holding only that word for each
                                            // comma _g1238._g1286 counts after it. With W for the
                                            // word, "W a, b, c" gets two lines "W" after it, and
                                            // the line itself is unchanged.
                                            if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2178) && !_g1238._g1249(line.Trim(), _g2057._g2178))
                                            {
                                                int keywordIndex = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2178, 0, false, false);
                                                int afterKeyword = keywordIndex + _g2057._g2178.Length;
                                                string rest = line.Substring(afterKeyword).Trim();
                                                int commaCount = _g1238._g1286(rest, ',', false);
                                                if (commaCount > 0)
                                                {
                                                    for (int j = 1; j <= commaCount; j++)
                                                    {
                                                        insertIndex++;
                                                        lines.Insert(insertIndex, _g1238.Copyright_LorriVik_g1245(line) + _g2057._g2178);
                                                    }
                                                }
                                            }
                                            Copyright_LorriVik_g230._g282(ref line);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The block handler gets the final text. If it asks for a repeat, the text is
                // stored back into lines[index] and index is moved back one, so the loop's index++
                // reads the same entry again and nothing is written on this turn.
                if (useBlockHandlers)
                {
                    bool repeatLine = false;
                    _g39.Copyright_LorriVik_g45(ref line, blockState, out repeatLine);
                    if (repeatLine)
                    {
                        lines[index] = line;
                        index--;
                        continue;
                    }
                }

                // _g521._g537 receives the builder before the line is appended; lines are joined
                // with _g1238._g1243, with no separator before the first.
                _g521._g537(output);
                if (output.Length == 0)
                    output.Append(line);
                else
                    output.Append(_g1238._g1243 + line);
                // A comment taken off the line is appended after " //" and then cleared, so it is
                // written only once.
                if (trailingComment.Length > 0)
                {
                    output.Append(" //" + trailingComment);
                    trailingComment = "";
                }
            }
            catch
            {
                // A line that fails to convert is copied unchanged, preceded by a note.
                _g521._g534 = false;
                _g521._g543(output, Copyright_LorriVik_g515.ToDo, "The following line could not be converted:");
                output.Append(_g1238._g1243 + _g521._g546);
            }
        }

        // If the input ends while a statement is still pending, the pending text and the last line
        // read are written out together.
        if (continuing)
        {
            _g521._g537(output);
            output.Append(_g1238._g1243 + pendingText + line.Trim());
        }

        // lines.Count includes inserted lines and entries marked "ignore", so lineCount is the
        // list size minus blank lines, not the count of source lines.
        lineCount = lines.Count - blankCount;
        return output.ToString();
    }

    /// <summary>
    /// Turns CType(expr, T) into the matching conversion function when T, compared in lower case,
    /// is a known primitive name with or without "System."; "CType(x, Integer)" becomes "CInt(x)".
    /// Only calls with a matching ')' that _g1238._g1272 splits into exactly two parts are changed;
    /// all others are left, and the search moves on.
    /// </summary>
    private static void ConvertCTypeToCasts(ref string line)
    {
        if (_g1228._g1236(line, '(') > -1)
        {
            int startIndex = -1;
            while ((startIndex = _g1238.Copyright_LorriVik_g1275(line, "CType(", startIndex + 1, false, false)) > -1)
            {
                int openIndex = _g1228._g1236(line, '(', startIndex);
                int closeIndex = _g123._g128(line, openIndex, _g122.Round);
                if (closeIndex > -1)
                {
                    string arguments = _g123._g124(line, openIndex, closeIndex).Trim();
                    string[] parts = _g1238._g1272(arguments, ',', false);
                    if (parts.Length == 2)
                    {
                        string typeName = parts[1].Trim().ToLower();

                        switch (typeName)
                        {
                            case "integer":
                            case "int32":
                            case "system.int32":
                                // Every case replaces the text from startIndex through the closing
                                // bracket and goes on. The new text starts with 'C' at startIndex,
                                // so the next search, starting at startIndex + 1, does not find
                                // the same call again.
                                _g1238._g1266(ref line, startIndex, 1 + closeIndex - startIndex, "CInt(" + parts[0].Trim() + ")");
                                continue;
                            case "long":
                            case "int64":
                            case "system.int64":
                                _g1238._g1266(ref line, startIndex, 1 + closeIndex - startIndex, "CLng(" + parts[0].Trim() + ")");
                                continue;
                            case "short":
                            case "int16":
                            case "system.int16":
                                _g1238._g1266(ref line, startIndex, 1 + closeIndex - startIndex, "CShort(" + parts[0].Trim() + ")");
                                continue;
                            case "uinteger":
                            case "uint32":
                            case "system.uint32":
                                _g1238._g1266(ref line, startIndex, 1 + closeIndex - startIndex, "CUInt(" + parts[0].Trim() + ")");
                                continue;
                            case "ulong":
                            case "uint64":
                            case "system.uint64":
                                _g1238._g1266(ref line, startIndex, 1 + closeIndex - startIndex, "CULng(" + parts[0].Trim() + ")");
                                continue;
                            case "ushort":
                            case "uint16":
                            case "system.uint16":
                                _g1238._g1266(ref line, startIndex, 1 + closeIndex - startIndex, "CUShort(" + parts[0].Trim() + ")");
                                continue;
                            case "double":
                            case "system.double":
                                _g1238._g1266(ref line, startIndex, 1 + closeIndex - startIndex, "CDbl(" + parts[0].Trim() + ")");
                                continue;
                            case "single":
                            case "system.single":
                                _g1238._g1266(ref line, startIndex, 1 + closeIndex - startIndex, "CSng(" + parts[0].Trim() + ")");
                                continue;
                            case "byte":
                            case "system.byte":
                                _g1238._g1266(ref line, startIndex, 1 + closeIndex - startIndex, "CByte(" + parts[0].Trim() + ")");
                                continue;
                            case "sbyte":
                            case "system.sbyte":
                                _g1238._g1266(ref line, startIndex, 1 + closeIndex - startIndex, "CSByte(" + parts[0].Trim() + ")");
                                continue;
                            case "string":
                            case "system.string":
                                _g1238._g1266(ref line, startIndex, 1 + closeIndex - startIndex, "CStr(" + parts[0].Trim() + ")");
                                continue;
                            case "boolean":
                            case "system.boolean":
                                _g1238._g1266(ref line, startIndex, 1 + closeIndex - startIndex, "CBool(" + parts[0].Trim() + ")");
                                continue;
                            case "char":
                            case "system.char":
                                _g1238._g1266(ref line, startIndex, 1 + closeIndex - startIndex, "CChar(" + parts[0].Trim() + ")");
                                continue;
                            case "date":
                            case "datetime":
                            case "system.datetime":
                                _g1238._g1266(ref line, startIndex, 1 + closeIndex - startIndex, "CDate(" + parts[0].Trim() + ")");
                                continue;
                            case "decimal":
                            case "system.decimal":
                                _g1238._g1266(ref line, startIndex, 1 + closeIndex - startIndex, "CDec(" + parts[0].Trim() + ")");
                                continue;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Flags VB6-style lines. These are: Set, Let, Kill, Close or Open at the start, followed by a
    /// space, when the character _g1238._g1288 reports after the word is accepted by _g446._g447; a
    /// bare BEGIN; "Unload Me"; or "VERSION " followed by a digit.
    /// </summary>
    private static bool LooksLikeVb6(string line)
    {
        foreach (string item in vb6Statements)
        {
            if (_g1228._g1232(line.TrimStart(), item + " "))
            {
                int statementIndex = _g1228._g1234(line, item);
                char c = _g1238._g1288(line, statementIndex + item.Length);
                if (_g446._g447(c))
                    return true;
            }
        }
        if (line.Trim() == "BEGIN")
            return true;
        if (line.Trim().Equals("Unload Me"))
            return true;
        if (_g1228._g1232(line, "VERSION "))
        {
            int versionIndex = _g1228._g1234(line, "VERSION ");
            char c2 = _g1238._g1288(line, versionIndex + "VERSION ".Length);
            if (char.IsDigit(c2))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Rewrites concatenation with '&amp;' as '+' in three steps. First, around each '+', a 'c'
    /// char-literal suffix next to a string literal is dropped. Next, when the line has both
    /// '&amp;' and '+', runs of arithmetic touching an '&amp;' are put in brackets, so "a + b &amp;
    /// s" becomes "(a + b) &amp; s". Last, each '&amp;' loses neighbouring 'c' suffixes and numeric
    /// operands gain .ToString(), and then every '&amp;' becomes '+'.
    /// </summary>
    private static void ConvertConcatenation(ref string line)
    {
        int plusIndex = -1;
        while ((plusIndex = _g1238._g1274(line, '+', plusIndex + 1)) > -1)
        {
            if (plusIndex > 0)
            {
                char previous = _g1238.Copyright_LorriVik_g1290(line, plusIndex - 1);
                // A 'c' just before the '+' is removed only when the character before it is a
                // quote, so an identifier ending in c is kept.
                if (previous == 'c' || previous == 'C')
                {
                    int suffixIndex = _g1228._g1237(line, previous, plusIndex - 1);
                    if (_g1238.Copyright_LorriVik_g1290(line, suffixIndex - 1) == '"')
                        line = line.Remove(suffixIndex, 1);
                }
            }
            if (plusIndex < line.Length - 1)
            {
                char next = _g1238._g1288(line, plusIndex + 1);
                // After the '+', a string literal read by _g1238._g1262 and accepted by _g1253
                // loses a following 'c', unless a '.' comes right after that 'c'.
                if (next == '"')
                {
                    int quoteIndex = _g1228._g1236(line, '"', plusIndex + 1);
                    string literal = _g1238._g1262(line.Substring(quoteIndex));
                    if (_g1238._g1253(literal))
                    {
                        int literalEnd = quoteIndex + literal.Length;
                        if (literalEnd < line.Length && (line[literalEnd] == 'c' || line[literalEnd] == 'C') && (literalEnd + 1 >= line.Length || line[literalEnd + 1] != '.'))
                            line = line.Remove(literalEnd, 1);
                    }
                }
                else if (next == '=' && _g1238._g1288(line, plusIndex + 2) == '"')
                {
                    int quoteIndex = _g1228._g1236(line, '"', plusIndex + 2);
                    string literal = _g1238._g1262(line.Substring(quoteIndex));
                    if (_g1238._g1253(literal))
                    {
                        int literalEnd = quoteIndex + literal.Length;
                        if (literalEnd < line.Length && (line[literalEnd] == 'c' || line[literalEnd] == 'C') && (literalEnd + 1 >= line.Length || line[literalEnd + 1] != '.'))
                            line = line.Remove(literalEnd, 1);
                    }
                }
            }
        }
        // Without any '&', nothing else changes.
        if (_g1238._g1274(line, '&', 0) == -1)
            return;
        if (_g1238._g1274(line, '+', 0) > -1)
        {
            int ampIndex = -1;
            while ((ampIndex = _g1238._g1274(line, '&', ampIndex + 1)) > -1)
            {
                // An '&' at the very end stops the bracket step, and "&=" is skipped.
                if (ampIndex == line.Length - 1)
                    break;
                if (ampIndex + 1 < line.Length && line[ampIndex + 1] == '=')
                    continue;
                // A '+' before the '&' starts the left wrap. Operands are walked leftwards across
                // +, -, * and / until one has no operator before it; '(' goes at that operand's
                // start and ')' just before the '&'. Meeting a string literal cancels the wrap.
                // Afterwards ampIndex moves two on, past both inserted brackets.
                if (_g1238._g1273(line, '+', ampIndex) > -1)
                {
                    if (line[ampIndex - 1] != ' ')
                    {
                        line = line.Insert(ampIndex, " ");
                        ampIndex++;
                    }
                    bool wrapLeft = false;
                    int openIndex = -1;
                    int searchIndex = ampIndex;
                    while (true)
                    {
                        string operand = _g844._g879(line, searchIndex - 1, _g843.None).Trim();
                        if (operand.Length == 0)
                            break;
                        if (_g1228._g1232(operand, "\"") || _g1228._g1233(operand, "\""))
                        {
                            wrapLeft = false;
                            break;
                        }
                        int operandStart = _g1228.Copyright_LorriVik_g1235(line, operand, searchIndex);
                        char op = _g1238.Copyright_LorriVik_g1290(line, operandStart - 1);
                        if (operandStart - 1 <= 0 || (op != '+' && op != '-' && op != '*' && op != '/'))
                        {
                            if (wrapLeft)
                                openIndex = operandStart;
                            break;
                        }
                        wrapLeft = true;
                        searchIndex = _g1238._g1273(line, op, operandStart);
                    }
                    if (wrapLeft)
                    {
                        line = line.Insert(ampIndex - 1, ")");
                        line = line.Insert(openIndex, "(");
                        ampIndex += 2;
                    }
                }
                // A '+' after the '&' starts the same walk rightwards. ')' goes after the last
                // operand and '(' after the space that follows '&', so "s & a + b" becomes "s & (a
                // + b)".
                if (_g1238._g1274(line, '+', ampIndex) > -1)
                {
                    if (line[ampIndex + 1] != ' ')
                        line = line.Insert(ampIndex + 1, " ");
                    bool wrapRight = false;
                    int closeIndex = -1;
                    int searchIndex = ampIndex;
                    while (true)
                    {
                        string operand = _g844.Copyright_LorriVik_g880(line.Substring(searchIndex + 1), -1, _g843.None).Trim();
                        if (operand.Length == 0)
                            break;
                        if (_g1228._g1232(operand, "\"") || _g1228._g1233(operand, "\""))
                        {
                            wrapRight = false;
                            break;
                        }
                        int operandStart = _g1238._g1274(line, operand, searchIndex);
                        char op = _g1238._g1288(line, operandStart + operand.Length);
                        if (operandStart - 1 <= 0 || (op != '+' && op != '-' && op != '*' && op != '/'))
                        {
                            if (wrapRight)
                                closeIndex = operandStart + operand.Length;
                            break;
                        }
                        wrapRight = true;
                        searchIndex = _g1238._g1274(line, op, operandStart + operand.Length);
                    }
                    if (wrapRight)
                    {
                        line = line.Insert(closeIndex, ")");
                        line = line.Insert(ampIndex + 2, "(");
                    }
                }
            }
        }
        int concatIndex = -1;
        while ((concatIndex = _g1238._g1274(line, '&', concatIndex + 1)) > -1)
        {
            if (concatIndex == line.Length - 1)
                break;
            // suffixRemoved records that a 'c' was stripped next to this '&'; in that case the
            // left operand is not checked for a number.
            bool suffixRemoved = false;
            if (concatIndex > 0)
            {
                char previous = _g1238.Copyright_LorriVik_g1290(line, concatIndex - 1);
                if (previous == 'c' || previous == 'C')
                {
                    int suffixIndex = _g1228._g1237(line, previous, concatIndex - 1);
                    if (_g1238.Copyright_LorriVik_g1290(line, suffixIndex - 1) == '"')
                    {
                        line = line.Remove(suffixIndex, 1);
                        suffixRemoved = true;
                    }
                }
            }
            if (concatIndex < line.Length - 1)
            {
                char next = _g1238._g1288(line, concatIndex + 1);
                if (next == '"')
                {
                    int quoteIndex = _g1228._g1236(line, '"', concatIndex + 1);
                    string literal = _g1238._g1262(line.Substring(quoteIndex));
                    if (_g1238._g1253(literal))
                    {
                        int literalEnd = quoteIndex + literal.Length;
                        if (literalEnd < line.Length && (line[literalEnd] == 'c' || line[literalEnd] == 'C') && (literalEnd + 1 >= line.Length || line[literalEnd + 1] != '.'))
                        {
                            line = line.Remove(literalEnd, 1);
                            suffixRemoved = true;
                        }
                    }
                }
                else if (next == '=')
                {
                    if (_g1238._g1288(line, concatIndex + 2) == '"')
                    {
                        int quoteIndex = _g1228._g1236(line, '"', concatIndex + 2);
                        string literal = _g1238._g1262(line.Substring(quoteIndex));
                        if (_g1238._g1253(literal))
                        {
                            int literalEnd = quoteIndex + literal.Length;
                            if (literalEnd < line.Length && (line[literalEnd] == 'c' || line[literalEnd] == 'C') && (literalEnd + 1 >= line.Length || line[literalEnd + 1] != '.'))
                            {
                                line = line.Remove(literalEnd, 1);
                                suffixRemoved = true;
                            }
                        }
                    }
                }
                else if (char.IsDigit(next))
                {
                    // A number placed right after "& " (numberStart equal to concatIndex + 2) gets
                    // .ToString() appended, unless an arithmetic operator follows it. So "s & 5"
                    // becomes "s & 5.ToString()", while "s & 5*2" is left alone.
                    string number = _g844.Copyright_LorriVik_g880(line, concatIndex, _g843.None).Trim();
                    if (number.Length > 0 && _g596._g598(number))
                    {
                        int numberStart = _g1228._g1234(line, number, concatIndex + 1);
                        if (numberStart == concatIndex + 2)
                        {
                            int numberEnd = numberStart + number.Length;
                            if (numberEnd < line.Length)
                            {
                                char following = _g1238._g1288(line, numberEnd);
                                if (following == '*' || following == '+' || following == '-' || following == '/')
                                    continue;
                            }
                            line = line.Insert(numberStart + number.Length, ".ToString()");
                        }
                    }
                }
            }
            // A digit two places before the '&', as in "5 & s", starts the same test on the left
            // side. The number gets .ToString() unless an arithmetic operator comes before it, and
            // concatIndex moves past the inserted text.
            if (!suffixRemoved && concatIndex > 0)
            {
                char previous = _g1238.Copyright_LorriVik_g1290(line, concatIndex - 1);
                if (char.IsDigit(previous))
                {
                    int digitIndex = _g1228._g1237(line, previous, concatIndex - 1);
                    if (digitIndex == concatIndex - 2)
                    {
                        string number = _g844._g879(line, concatIndex, _g843.None).Trim();
                        if (number.Length > 0 && _g596._g598(number))
                        {
                            int numberStart = _g1228.Copyright_LorriVik_g1235(line, number, concatIndex);
                            if (numberStart > 0)
                            {
                                char preceding = _g1238.Copyright_LorriVik_g1290(line, numberStart - 1);
                                if (preceding == '*' || preceding == '+' || preceding == '-' || preceding == '/')
                                    continue;
                            }
                            line = line.Insert(digitIndex + 1, ".ToString()");
                            concatIndex += ".ToString()".Length;
                        }
                    }
                }
            }
        }
        // Finally, every '&' becomes '+' through _g1267 with the flags shown.
        _g1238._g1267(ref line, "&", "+", true, false, true);
    }

    /// <summary>
    /// Moves one modifier word from the middle of a line to its front, after the indent and any
    /// leading attribute block. It first reorders the _g2149 _g2200 pair to _g2200 _g2149.
    /// Candidates are checked in a fixed order and need a space on each side. _g2149 or _g2200
    /// alone is not moved when the combined pair is present. With M for the modifier, "  A M B"
    /// becomes "  M A B".
    /// </summary>
    private static void MoveModifierToFront(ref string line)
    {
        _g1238._g1267(ref line, _g2057._g2149 + " " + _g2057.Copyright_LorriVik_g2200, _g2057.Copyright_LorriVik_g2200 + " " + _g2057._g2149, false);
        string text = line.Trim();
        string attributes;
        bool hasAttributes = _g1101._g1114(line);
        // With a leading attribute block, its end comes from _g1703 and the modifier is placed
        // after the block; a line holding only attributes is left as it is.
        if (hasAttributes)
        {
            int attributeStart = _g1228._g1236(line, '<');
            int attributeEnd = Copyright_LorriVik_g1640._g1703(line, attributeStart);
            attributes = line.Substring(attributeStart, 1 + attributeEnd - attributeStart);
            text = line.Substring(attributeEnd + 1).Trim();
            if (text.Length == 0)
                return;
        }
        else
            attributes = "";
        string modifier;
        if (_g1238._g1274(text, " " + _g2057._g2201 + " ", 0) > -1)
            modifier = _g2057._g2201 + " ";
        else if (_g1238._g1274(text, " " + _g2057._g2198 + " ", 0) > -1)
            modifier = _g2057._g2198 + " ";
        else if (_g1238._g1274(text, " " + _g2057.Copyright_LorriVik_g2200 + " " + _g2057._g2149 + " ", 0) > -1)
            modifier = _g2057.Copyright_LorriVik_g2200 + " " + _g2057._g2149 + " ";
        else if (_g1238._g1274(text, " " + _g2057._g2149 + " ", 0) > -1)
        {
            if (_g1238._g1274(text, _g2057.Copyright_LorriVik_g2200 + " " + _g2057._g2149, 0) == -1)
                modifier = _g2057._g2149 + " ";
            else
                modifier = "";
        }
        else if (_g1238._g1274(text, " " + _g2057.Copyright_LorriVik_g2200 + " ", 0) > -1)
        {
            if (_g1238._g1274(text, _g2057.Copyright_LorriVik_g2200 + " " + _g2057._g2149, 0) == -1)
                modifier = _g2057.Copyright_LorriVik_g2200 + " ";
            else
                modifier = "";
        }
        else
            modifier = "";
        if (modifier.Length > 0)
        {
            if (hasAttributes)
            {
                _g1238._g1267(ref text, modifier, "", false);
                line = _g1238.Copyright_LorriVik_g1245(line) + attributes + " " + modifier + text;
                return;
            }
            _g1238._g1267(ref line, modifier, "", false);
            line = _g1238.Copyright_LorriVik_g1245(line) + modifier + line.Trim();
        }
    }

    /// <summary>
    /// Breaks a single-line conditional into block form by inserting lines after the current one.
    /// Below, S is _g2154, R is _g2107 (which also replaces every _g2108), T is _g2224, E is _g2106
    /// and N is _g2115. For example, "S c T x" becomes "S c T", then an indented "x", then "N".
    /// </summary>
    private static void SplitSingleLineIf(ref string line, ref int insertIndex, List<string> lines)
    {
        _g1238._g1268(ref line, _g2057._g2108, _g2057._g2107, true);
        int thenIndex = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2224, 0);
        // When there is no T, a line containing the _g2151 or _g2221 word directly followed by '('
        // is left untouched.
        if (thenIndex == -1)
        {
            if (_g1238.Copyright_LorriVik_g1275(line, _g2057._g2151 + "(", 0) > -1 || _g1238.Copyright_LorriVik_g1275(line, _g2057._g2221 + "(", 0) > -1)
                return;
        }
        if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2154) || _g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2107))
        {
            // A leading S or R line without T gets T appended; one with text after T keeps only
            // the part up to T, and the text moves below.
            if (thenIndex == -1)
                line = line + " " + _g2057._g2224;
            else if (!_g1238._g1251(line.TrimEnd(), _g2057._g2224))
            {
                string statement = line.Substring(thenIndex + _g2057._g2224.Length).Trim();
                line = line.Substring(0, thenIndex + _g2057._g2224.Length).TrimEnd();
                bool addEnd;
                // A statement written after "T:" loses its colon and gets no closing N line.
                if (_g1228.Copyright_LorriVik_g1230(statement, ':'))
                {
                    statement = statement.Substring(1).TrimStart();
                    addEnd = false;
                }
                else
                    addEnd = true;
                string bodyLine = _g1238.Copyright_LorriVik_g1245(line) + _g1328._g1351 + statement;
                string elseLine = "";
                if (addEnd)
                {
                    // When the body holds more E words than T words, the last E and what follows
                    // it move to their own line at the outer indent. So "S c T x E y" gives the
                    // body "x" and a line "E y", and that line is split again on its own turn.
                    int thenCount = _g1238._g1286(bodyLine, _g2057._g2224, false, false, false);
                    int elseCount = _g1238._g1286(bodyLine, _g2057._g2106, false, false, false);
                    if (elseCount > thenCount)
                    {
                        int elseIndex = _g1238._g1278(bodyLine, _g2057._g2106, bodyLine.Length - 1, false, false);
                        elseLine = _g1238.Copyright_LorriVik_g1245(line) + bodyLine.Substring(elseIndex);
                        bodyLine = bodyLine.Substring(0, elseIndex).TrimEnd();
                    }
                }
                insertIndex++;
                lines.Insert(insertIndex, bodyLine);
                if (elseLine.Length > 0)
                {
                    insertIndex++;
                    lines.Insert(insertIndex, elseLine);
                }
                // The N line is added only for S lines, not R lines, and not when the body already
                // ends with N.
                if (addEnd && _g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2154) && !_g1238._g1251(bodyLine.TrimEnd(), _g2057.Copyright_LorriVik_g2115))
                {
                    insertIndex++;
                    lines.Insert(insertIndex, _g1238.Copyright_LorriVik_g1245(line) + _g2057.Copyright_LorriVik_g2115);
                }
            }
        }
        // There is nothing more to do when there is no E, when the line starts with _g2088, or
        // when the E sits inside square brackets.
        int elseKeywordIndex = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2106, 0);
        if (elseKeywordIndex <= -1 || _g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2088) || _g123._g131(line, elseKeywordIndex, _g122.Square))
            return;
        // A line starting with E plus a statement (and not an R line) keeps just E, and the
        // statement, without a leading ':', moves to an indented line below.
        if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2106) && !_g1238._g1249(line.Trim(), _g2057._g2106) && !_g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2107))
        {
            string statement = line.Substring(elseKeywordIndex + _g2057._g2106.Length).Trim();
            line = line.Substring(0, elseKeywordIndex + _g2057._g2106.Length).TrimEnd();
            if (_g1228.Copyright_LorriVik_g1230(statement, ':'))
                statement = statement.Substring(1);
            string bodyLine = _g1238.Copyright_LorriVik_g1245(line) + _g1328._g1351 + statement;
            insertIndex++;
            lines.Insert(insertIndex, bodyLine);
            return;
        }
        // Otherwise, an E later in the line moves to its own line, but only when no ':' comes
        // before it. The search starts one past the indent so that a leading E is not the match,
        // and one _g1328._g1351 is removed from the start of the new line.
        int laterElseIndex = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2106, line.Length - line.TrimStart().Length + 1);
        int colonIndex = _g1238._g1274(line, ':', 0);
        if (laterElseIndex <= -1 || (colonIndex != -1 && colonIndex <= laterElseIndex))
            return;
        string elsePart = line.Substring(laterElseIndex).Trim();
        line = line.Substring(0, laterElseIndex).TrimEnd();
        string elsePartLine = _g1238.Copyright_LorriVik_g1245(line) + elsePart;
        if (_g1228._g1232(elsePartLine, _g1328._g1351))
        {
            elsePartLine = elsePartLine.Substring(_g1328._g1351.Length);
        }
        insertIndex++;
        lines.Insert(insertIndex, elsePartLine);
    }

    /// <summary>
    /// Turns XML axis properties into LINQ to XML calls. ".@name" and ".@&lt;name&gt;" become
    /// ".Attribute("name").Value", "...&lt;name&gt;" becomes ".Descendants("name")" and
    /// ".&lt;name&gt;" becomes ".Elements("name")". A Descendants or Elements call directly
    /// followed by '(' gets ".ElementAtOrDefault" in between, so "x.&lt;a&gt;(0)" ends as
    /// "x.Elements("a").ElementAtOrDefault(0)".
    /// </summary>
    private static void ConvertXmlAxisProperties(ref string line)
    {
        int startIndex = -1;
        // For "x.@id", startIndex is 1 and the name is "id"; the three characters "@id" from
        // position 2 are replaced, giving "x.Attribute("id").Value".
        while ((startIndex = _g1238._g1274(line, ".@", startIndex + 1, true, true)) > -1)
        {
            if (_g1238._g1288(line, startIndex + ".@".Length) == '<')
            {
                int openIndex = _g1228._g1236(line, '<', startIndex);
                int closeIndex = _g123._g127(line, openIndex);
                string name = _g123._g124(line, openIndex, closeIndex).Trim();
                if (name.Length != 0)
                {
                    if (_g1228._g1232(line.Substring(startIndex).TrimStart(), ".@<" + name + ">"))
                        _g1238._g1266(ref line, startIndex + 1, closeIndex - startIndex, "Attribute(\"" + name + "\").Value");
                }
            }
            else
            {
                string name = _g446.Copyright_LorriVik_g455(line.Substring(startIndex + 2));
                if (name.Length != 0)
                {
                    if (_g1228._g1232(line.Substring(startIndex).TrimStart(), ".@" + name))
                        _g1238._g1266(ref line, startIndex + 1, 1 + name.Length, "Attribute(\"" + name + "\").Value");
                }
            }
        }
        // Descendants are converted before elements because every "...<" also contains ".<" at its
        // last dot. For "x...<a>", descendantIndex is 1 and the angle brackets are at 4 and 6; the
        // five characters from position 2 are replaced, leaving "x.Descendants("a")".
        int descendantIndex = -1;
        while ((descendantIndex = _g1238._g1274(line, "...<", descendantIndex + 1, true, true)) > -1)
        {
            int openIndex = descendantIndex + 3;
            int closeIndex = _g123._g127(line, openIndex);
            if (closeIndex > -1)
            {
                string name = _g123._g124(line, openIndex, closeIndex).Trim();
                if (name.Length > 0)
                    _g1238._g1266(ref line, descendantIndex + 1, closeIndex - descendantIndex, "Descendants(\"" + name + "\")");
            }
        }
        // This search covers Descendants calls already in the source as well as those just
        // written.
        int descendantsCall = -1;
        while ((descendantsCall = _g1238._g1274(line, "Descendants(", descendantsCall + 1, false, true)) > -1)
        {
            int openIndex = _g1228._g1236(line, '(', descendantsCall);
            int closeIndex = _g123._g128(line, openIndex, _g122.Round);
            if (closeIndex > -1 && closeIndex + 1 < line.Length && _g1238._g1288(line, closeIndex + 1) == '(')
                line = line.Insert(closeIndex + 1, ".ElementAtOrDefault");
        }

        int elementIndex = -1;
        while ((elementIndex = _g1238._g1274(line, ".<", elementIndex + 1, true, true)) > -1)
        {
            int openIndex = elementIndex + 1;
            int closeIndex = _g123._g127(line, openIndex);
            if (closeIndex > -1)
            {
                string name = _g123._g124(line, openIndex, closeIndex).Trim();
                if (name.Length > 0)
                    _g1238._g1266(ref line, elementIndex + 1, closeIndex - elementIndex, "Elements(\"" + name + "\")");
            }
        }
        int elementsCall = -1;
        while ((elementsCall = _g1238._g1274(line, "Elements(", elementsCall + 1, false, true)) > -1)
        {
            int openIndex = _g1228._g1236(line, '(', elementsCall);
            int closeIndex = _g123._g128(line, openIndex, _g122.Round);
            if (closeIndex > -1 && closeIndex + 1 < line.Length && _g1238._g1288(line, closeIndex + 1) == '(')
                line = line.Insert(closeIndex + 1, ".ElementAtOrDefault");
        }
    }

    /// <summary>
    /// Hides every ':' and '-' behind ColonMarker and DashMarker, then undoes the change for "%:",
    /// "!--" and "--&gt;". Embedded-expression openers and XML comment delimiters thus keep their
    /// real characters, while all other colons and dashes stay hidden.
    /// </summary>
    private static void HideXmlPunctuation(ref string line)
    {
        line = line.Replace(":", ColonMarker);
        line = line.Replace("-", DashMarker);
        line = line.Replace("%Dorbevo_temp_colon", "%:");
        line = line.Replace("!Dorbevo_temp_dashDorbevo_temp_dash", "!--");
        line = line.Replace("Dorbevo_temp_dashDorbevo_temp_dash>", "-->");
    }

    /// <summary>
    /// Reverses HideXmlPunctuation. The "%:", "!--" and "--&gt;" sequences were never marked, so
    /// they pass through unchanged.
    /// </summary>
    private static void RestoreXmlPunctuation(ref string line)
    {
        line = line.Replace(ColonMarker, ":");
        line = line.Replace(DashMarker, "-");
    }

    /// <summary>
    /// Replaces each XML element literal on the line with an XElement.Parse call, in C# or C++
    /// syntax, on a string built from the element. XML comments and "&lt;?...?&gt;" declarations
    /// are cut out into prolog and placed in front of the next element's string. ':' and '-' are
    /// hidden throughout and restored on every exit. A declaration, comment or embedded root
    /// without its terminator ends the method early, leaving any elements already converted.
    /// </summary>
    private static void ConvertXmlLiterals(ref string line)
    {
        HideXmlPunctuation(ref line);
        string prolog = "";
        int tagStart = -1;
        while ((tagStart = _g1238._g1274(line, '<', tagStart + 1)) > -1)
        {
            // Closing tags are passed over; each element's end is found from its opening tag.
            if (line[tagStart + 1] != '/')
            {
                int tagEnd = -1;
                // A root that is itself an embedded expression runs to the last "/>" on the line.
                if (_g1228._g1232(line.Substring(tagStart + 1).TrimStart(), "<%=") ||
                    _g1228._g1232(line.Substring(tagStart + 1).TrimStart(), "<%:"))
                {
                    int selfClose = _g1238._g1273(line, "/>", line.Length - 1, false, true);
                    if (selfClose <= -1)
                    {
                        RestoreXmlPunctuation(ref line);
                        return;
                    }
                    tagEnd = "/>".Length - 1 + selfClose;
                }
                else if (_g1228._g1232(line.Substring(tagStart + 1).TrimStart(), "!--"))
                {
                    int commentEnd = _g1238._g1274(line, "-->", tagStart);
                    if (commentEnd <= -1)
                    {
                        RestoreXmlPunctuation(ref line);
                        return;
                    }
                    int lastIndex = "-->".Length - 1 + commentEnd;
                    int length = 1 + lastIndex - tagStart;
                    prolog += line.Substring(tagStart, length);
                    line = line.Remove(tagStart, length);
                    // The cut text started at tagStart, so the search steps back one place to look
                    // at that position again.
                    tagStart--;
                    continue;
                }
                else if (_g1228.Copyright_LorriVik_g1230(line.Substring(tagStart + 1), '?'))
                {
                    int declarationEnd = _g1238._g1274(line, "?>", tagStart);
                    if (declarationEnd <= -1)
                    {
                        RestoreXmlPunctuation(ref line);
                        return;
                    }
                    int lastIndex = "?>".Length - 1 + declarationEnd;
                    int length = 1 + lastIndex - tagStart;
                    prolog += line.Substring(tagStart, length);
                    line = line.Remove(tagStart, length);
                    tagStart--;
                    continue;
                }
                else
                {
                    string name = _g446.Copyright_LorriVik_g455(line.Substring(tagStart + 1));
                    if (name.Length > 0)
                    {
                        int nameIndex = _g1228._g1234(line, name, tagStart + 1);
                        int nameEnd = nameIndex + name.Length;
                        // There are three ways to find the element's end. "<a/>" ends at its '>'.
                        // A tag with attributes and a single final "/>" ends at the last '>'.
                        // Otherwise, after "</ a" and "a >" are normalized, it ends at the '>' of
                        // the last "</a>" (for "<a>x</a>", closeTag is 4 and tagEnd is 4 + 2 + 1 =
                        // 7), falling back to a final "/>".
                        if (_g1228._g1232(line.Substring(nameEnd).TrimStart(), "/>"))
                            tagEnd = _g1228._g1236(line, '>', nameEnd);
                        else if (!_g1228.Copyright_LorriVik_g1230(line.Substring(nameEnd).TrimStart(), '>') &&
                            _g1228._g1236(line, '<', nameEnd) == -1 &&
                            _g1228._g1233(line, "/>") &&
                            _g1228._g1234(line, "/>", nameEnd) == _g1228.Copyright_LorriVik_g1235(line, "/>"))
                            tagEnd = _g1228._g1237(line, '>');
                        else
                        {
                            _g1238._g1267(ref line, "</ " + name, "</" + name, false);
                            _g1238._g1267(ref line, name + " >", name + ">", false);
                            int closeTag = _g1238._g1273(line, "</" + name + ">", line.Length - 1, false, true);
                            if (closeTag > -1)
                                tagEnd = closeTag + "</".Length + name.Length;
                            else if (_g1228._g1233(line.TrimEnd(), "/>"))
                                tagEnd = _g1228.Copyright_LorriVik_g1235(line, "/>") + 1;
                        }
                    }
                }
                // If no end was found, the '<' stays as text and the search moves on.
                if (tagEnd != -1)
                {
                    string element = line.Substring(tagStart, 1 + tagEnd - tagStart);
                    // The string is QuoteMarker, then the prolog, then the element with each quote
                    // turned into QuotePairMarker, then QuoteMarker again. Once the markers are
                    // restored, <a b="1"/> reads as the literal "<a b=""1""/>".
                    string literal = QuoteMarker;
                    if (prolog.Length > 0)
                    {
                        prolog = prolog.Replace("\"", QuotePairMarker);
                        literal += prolog;
                        prolog = "";
                    }
                    literal += element.Replace("\"", QuotePairMarker);
                    literal += QuoteMarker;
                    int embedStart = -1;
                    // Each <%= %> hole, found with _g123._g127, closes the string, concatenates
                    // the expression and reopens the string, so "<a><%= n %></a>" becomes "<a>" +
                    // n + "</a>". The expression is converted recursively first. Its pair markers
                    // become plain quotes, since it is code rather than string content.
                    while ((embedStart = _g1238._g1274(literal, "<%=", embedStart + 1)) > -1)
                    {
                        int embedEnd = _g123._g127(literal, embedStart);
                        if (embedEnd > -1)
                        {
                            int expressionStart = embedStart + "<%=".Length;
                            int expressionEnd = embedEnd - "%>".Length;
                            string expression = literal.Substring(expressionStart, 1 + expressionEnd - expressionStart);
                            ConvertXmlLiterals(ref expression);
                            expression = "Dorbevo_temp_quote + " + expression + " + Dorbevo_temp_quote";
                            expression = expression.Replace(QuotePairMarker, "\"");
                            _g1238._g1266(ref literal, embedStart, 1 + embedEnd - embedStart, expression);
                        }
                    }
                    // <%: %> holes are handled in the same way.
                    embedStart = -1;
                    while ((embedStart = _g1238._g1274(literal, "<%:", embedStart + 1)) > -1)
                    {
                        int embedEnd = _g123._g127(literal, embedStart);
                        if (embedEnd > -1)
                        {
                            int expressionStart = embedStart + "<%:".Length;
                            int expressionEnd = embedEnd - "%>".Length;
                            string expression = literal.Substring(expressionStart, 1 + expressionEnd - expressionStart);
                            ConvertXmlLiterals(ref expression);
                            expression = "Dorbevo_temp_quote + " + expression + " + Dorbevo_temp_quote";
                            expression = expression.Replace(QuotePairMarker, "\"");
                            _g1238._g1266(ref literal, embedStart, 1 + embedEnd - embedStart, expression);
                        }
                    }
                    _g1238._g1277(ref literal);
                    // tagStart moves to the end of the replacement, adjusted by how much the line
                    // grew, so the search resumes after the call just written.
                    int length = line.Length;
                    if (_g1888._g1892 == Copyright_LorriVik_g1315.CSharpCode)
                        _g1238._g1266(ref line, tagStart, 1 + tagEnd - tagStart, "System.Xml.Linq.XElement.Parse(" + literal + ")");
                    else if (_g1888._g1892 == Copyright_LorriVik_g1315.CPlusCode)
                        _g1238._g1266(ref line, tagStart, 1 + tagEnd - tagStart, "System::Xml::Linq::XElement::Parse(" + literal + ")");
                    tagStart = tagEnd + (line.Length - length);
                }
            }
        }
        RestoreXmlPunctuation(ref line);
    }

    /// <summary>
    /// Switches an XElement.Parse call to XDocument.Parse when the result goes to an XDocument.
    /// That is the case for an assignment to an identifier whose type _g903._g794 reports as
    /// XDocument, or for a return statement when returnType is XDocument. Lines without both '.'
    /// and '(' are skipped.
    /// </summary>
    internal static void AdjustXDocumentParse(ref string line, string returnType)
    {
        if (_g1228._g1236(line, '.') == -1 || _g1228._g1236(line, '(') == -1)
            return;
        int assignIndex = _g1238._g1274(line, "= System.Xml.Linq.XElement.Parse", 0);
        if (assignIndex > -1)
        {
            string target = line.Substring(0, assignIndex).TrimEnd();
            if (_g446.Copyright_LorriVik_g450(target))
            {
                string targetType = _g903._g794(target, true);
                if (targetType == "System.Xml.Linq.XDocument" || targetType == "XDocument")
                {
                    _g1238._g1267(ref line, "System.Xml.Linq.XElement.Parse(", "System.Xml.Linq.XDocument.Parse(", false);
                    return;
                }
            }
        }
        if (returnType.Length > 0 &&
            _g1228._g1232(line.TrimStart(), "return System.Xml.Linq.XElement.Parse(") &&
            (returnType == "System.Xml.Linq.XDocument" || returnType == "XDocument"))
            _g1238._g1267(ref line, "System.Xml.Linq.XElement.Parse(", "System.Xml.Linq.XDocument.Parse(", false);
    }

    /// <summary>
    /// Rewrites dictionary access "x!key" as an indexer: for "d!Name", bangIndex is 1 and the key
    /// is "Name", and the five characters from position 1 become ["Name"]. Directive lines are
    /// skipped, a '!' at the very end stops the scan, and a space after '!' is removed first.
    /// </summary>
    private static void ConvertBangOperator(ref string line)
    {
        if (_g1228.Copyright_LorriVik_g1230(line.TrimStart(), '#'))
            return;
        int bangIndex = -1;
        while ((bangIndex = _g1238._g1274(line, '!', bangIndex + 1)) > -1)
        {
            if (bangIndex + 1 == line.Length)
                return;
            // Unless the '!' follows '?', the expression before it must be non-empty and not a
            // number by _g596._g598; otherwise the '!' is left alone.
            if (bangIndex <= 0 || _g1238.Copyright_LorriVik_g1290(line, bangIndex - 1) != '?')
            {
                string target = _g844._g879(line, bangIndex, _g843.None).Trim();
                if ((target.Length > 0 && _g596._g598(target)) || target.Length == 0)
                    continue;
            }
            string key = _g446._g454(line.Substring(bangIndex + 1));
            if (key.Length > 0)
            {
                if (line[bangIndex + 1] == ' ')
                    line = line.Remove(bangIndex + 1, 1);
                _g1238._g1266(ref line, bangIndex, 1 + key.Length, "[\"" + key + "\"]");
            }
        }
    }

    /// <summary>
    /// Resolves '?' marks that make a type nullable. A '?' before '.' or '[' is left for
    /// ConvertNullConditional. A '?(' counts as a type suffix when the _g2082 word follows the
    /// closing bracket, or when the word before the name is _g2247 or _g2082. When that earlier
    /// word is one of seven declaration keywords, the '?' is simply deleted and the method returns.
    /// Any other '?(' is left alone.
    /// </summary>
    private static void ConvertNullableMarks(ref string line)
    {
        int markIndex = -1;
        while ((markIndex = _g1238._g1274(line, '?', markIndex + 1)) > -1)
        {
            if (markIndex + 1 < line.Length)
            {
                char next = _g1238._g1288(line, markIndex + 1);
                if (next == '.' || next == '[')
                    continue;
                if (next == '(')
                {
                    bool isTypeSuffix = false;
                    int openIndex = _g1228._g1236(line, '(', markIndex + 1);
                    int closeIndex = _g123._g139(line, openIndex, _g122.Round);
                    if (closeIndex > -1)
                    {
                        if (closeIndex + 1 < line.Length && _g1238.Copyright_LorriVik_g1250(line.Substring(closeIndex + 1).TrimStart(), _g2057._g2082))
                            isTypeSuffix = true;
                        else
                        {
                            string word = _g446._g452(line.Substring(0, markIndex));
                            if (word.Length > 0)
                            {
                                int wordIndex = _g1228.Copyright_LorriVik_g1235(line, word, markIndex);
                                string previousWord = _g446._g452(line.Substring(0, wordIndex).TrimEnd());
                                if (previousWord.Length > 0)
                                {
                                    if (_g1238._g1249(previousWord, _g2057._g2247) ||
                                        _g1238._g1249(previousWord, _g2057._g2082))
                                        isTypeSuffix = true;
                                    else if (_g1238._g1249(previousWord, _g2057.Copyright_LorriVik_g2100) ||
                                        _g1238._g1249(previousWord, _g2057._g2201) ||
                                        _g1238._g1249(previousWord, _g2057._g2198) ||
                                        _g1238._g1249(previousWord, _g2057.Copyright_LorriVik_g2200) ||
                                        _g1238._g1249(previousWord, _g2057._g2149) ||
                                        _g1238._g1249(previousWord, _g2057._g2214) ||
                                        _g1238._g1249(previousWord, _g2057._g2203))
                                    {
                                        line = line.Remove(markIndex, 1);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    if (!isTypeSuffix)
                        continue;
                }
            }
            // Outside angle brackets, a '?' followed (after an optional bracket group) by the
            // _g2082 word wraps the type named after that word in Nullable(Of T). The type is
            // replaced before the '?' is deleted, which keeps markIndex valid. With A for the
            // word, "x? A T" becomes "x A Nullable(Of T)".
            if (!_g123._g131(line, markIndex, _g122.Angle))
            {
                bool converted = false;
                if (markIndex + 1 < line.Length)
                {
                    int afterIndex = markIndex + 1;
                    if (_g1238._g1288(line, markIndex + 1) == '(')
                    {
                        int openIndex = _g1228._g1236(line, '(', markIndex);
                        int closeIndex = _g123._g128(line, openIndex, _g122.Round);
                        if (closeIndex > -1 && closeIndex + 1 < line.Length)
                            afterIndex = closeIndex + 1;
                    }
                    if (_g1238.Copyright_LorriVik_g1250(line.Substring(afterIndex).TrimStart(), _g2057._g2082))
                    {
                        int asIndex = _g1238._g1274(line, _g2057._g2082, afterIndex);
                        string typeName = _g844.Copyright_LorriVik_g880(line, asIndex + _g2057._g2082.Length, _g843.None);
                        int typeIndex = _g1228._g1234(line, typeName, asIndex + _g2057._g2082.Length);
                        _g1238._g1266(ref line, typeIndex, typeName.Length, "Nullable(Of " + typeName + ")");
                        line = line.Remove(markIndex, 1);
                        converted = true;
                    }
                }
                // Otherwise the word before the '?' is the type, and every "T?" and "T ?" on the
                // line becomes Nullable(Of T), so "A T?" becomes "A Nullable(Of T)".
                if (!converted)
                {
                    string typeName = _g446._g452(line.Substring(0, markIndex));
                    if (typeName.Length > 0)
                    {
                        _g1238._g1267(ref line, typeName + "?", "Nullable(Of " + typeName + ")", false);
                        _g1238._g1267(ref line, typeName + " ?", "Nullable(Of " + typeName + ")", false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Puts multi-line CDATA text back. Each CreateCDataSection call whose argument starts with
    /// XmlVerbatimPrefix and is a stored key receives the stored literal as its argument. The entry
    /// is then removed, so each key is restored at most once.
    /// </summary>
    internal static void RestoreCDataSections(ref string line)
    {
        if (line.Length == 0)
            return;
        int callIndex = -1;
        while ((callIndex = _g1238._g1274(line, "CreateCDataSection(", callIndex + 1, false, true)) > -1)
        {
            int openIndex = _g1228._g1236(line, '(', callIndex);
            string key = _g123._g124(line, openIndex, _g122.Round).Trim();
            if (_g1228._g1232(key, XmlVerbatimPrefix) &&
                xmlVerbatimLiterals.ContainsKey(key))
            {
                int closeIndex = _g123._g128(line, openIndex, _g122.Round);
                _g1238._g1266(ref line, openIndex + 1, closeIndex - openIndex - 1, xmlVerbatimLiterals[key]);
                xmlVerbatimLiterals.Remove(key);
            }
        }
    }

    /// <summary>
    /// Finds a string literal left open at the end of the line and pulls the following lines into
    /// it. For an opening quote that the closing-quote lookup (_g1285) cannot close,
    /// MultilineOpenTag goes after the quote. Later lines are then appended behind
    /// MultilineLineJoin and marked "ignore" until one closes the literal, and MultilineCloseTag
    /// goes before the closing quote. joined reports whether any line was pulled in.
    /// </summary>
    private static void JoinMultilineStringLiteral(ref string line, List<string> lines, int index, out bool joined)
    {
        joined = false;
        int nextLineIndex = index + 1;
        int quoteIndex = -1;
        while ((quoteIndex = _g1238._g1274(line, "\"", quoteIndex + 1, false, true)) > -1)
        {
            int closingQuote = _g1238.Copyright_LorriVik_g1285(line, quoteIndex);
            if (closingQuote > quoteIndex)
                quoteIndex = closingQuote;
            else
            {
                line = line.Insert(quoteIndex + 1, MultilineOpenTag);
                for (int i = nextLineIndex; i < lines.Count; i++)
                {
                    int previousEnd = line.Length - 1;
                    string text = lines[i].TrimEnd('\r');
                    line = line + MultilineLineJoin + text;
                    joined = true;
                    lines[i] = "ignore";
                    // The lookup runs only on non-empty appended text, starting just past the join
                    // marker.
                    if (text.Length > 0)
                    {
                        closingQuote = _g1238.Copyright_LorriVik_g1285(line, 1 + previousEnd + MultilineLineJoin.Length);
                        if (closingQuote > -1)
                        {
                            // nextLineIndex moves past the consumed lines, so a second open
                            // literal on the joined line continues from the following line.
                            nextLineIndex = i + 1;
                            break;
                        }
                    }
                }
                if (closingQuote > -1)
                {
                    line = line.Insert(closingQuote, MultilineCloseTag);
                    closingQuote += MultilineCloseTag.Length;
                    // Concatenations with an empty string in the middle, "+ "" +" and "& "" &",
                    // collapse to a single operator, and closingQuote moves back by the number of
                    // characters removed.
                    int plusIndex = -1;
                    while ((plusIndex = _g1238._g1274(line, "+ \"\" +", plusIndex + 1, false, true)) > -1)
                    {
                        _g1238._g1266(ref line, plusIndex, "+ \"\" +".Length, "+");
                        closingQuote -= "+ \"\" +".Length - "+".Length;
                    }
                    int ampIndex = -1;
                    while ((ampIndex = _g1238._g1274(line, "& \"\" &", ampIndex + 1, false, true)) > -1)
                    {
                        _g1238._g1266(ref line, ampIndex, "& \"\" &".Length, "&");
                        closingQuote -= "& \"\" &".Length - "&".Length;
                    }
                    // Doubled quotes inside the literal, up to its closing quote, become
                    // MultilineDoubleQuote, which RestoreMultilineStrings turns back into "". Each
                    // swap shifts closingQuote by the difference in length.
                    int pairIndex = quoteIndex;
                    while (pairIndex + 2 < line.Length && (pairIndex = _g1228._g1234(line, "\"\"", pairIndex + 2)) > -1)
                    {
                        if (pairIndex + 1 >= closingQuote)
                            break;
                        _g1238._g1266(ref line, pairIndex, 2, MultilineDoubleQuote);
                        closingQuote += MultilineDoubleQuote.Length - 2;
                    }
                    // Scanning resumes after the closing quote.
                    quoteIndex = closingQuote;
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds each marked literal as one verbatim string. The text between MultilineOpenTag and
    /// MultilineCloseTag has its quote markers turned into "" and its join markers into
    /// _g1238._g1243. Everything from the opening quote to the first quote after the close tag is
    /// then replaced by @"...". A missing close tag or closing quote ends the method.
    /// </summary>
    internal static void RestoreMultilineStrings(ref string line)
    {
        int openIndex = -1;
        while ((openIndex = _g1228._g1234(line, "\"DorbevoTempMultilineOpenTag", openIndex + 1)) > -1)
        {
            int closeIndex = _g1228._g1234(line, MultilineCloseTag, openIndex + MultilineOpenTag.Length);
            if (closeIndex == -1)
                return;
            int contentStart = openIndex + "\"".Length + MultilineOpenTag.Length;
            string content = line.Substring(contentStart, closeIndex - contentStart);
            content = content.Replace(MultilineDoubleQuote, "\"\"");
            content = content.Replace(MultilineLineJoin, _g1238._g1243);
            int quoteIndex = _g1228._g1234(line, "\"", closeIndex);
            if (quoteIndex == -1)
                return;
            _g1238._g1266(ref line, openIndex, 1 + quoteIndex - openIndex, "@\"" + content + "\"");
        }
    }

    /// <summary>
    /// Rewrites "x?.y" style access into a DorbevoTempSpecialIfOperator(x Is null, null, x.y)
    /// call. Later passes look for that name (see SpecialIfOperatorName). The '?' is removed before
    /// the expression is copied, so the third argument is the plain member access. Because the line
    /// grows after each rewrite, the scan resumes just past the old mark. Text inserted there
    /// starts with the target, so the scan continues through it.
    /// </summary>
    private static void ConvertNullConditional(ref string line)
    {
        int markIndex = -1;
        while ((markIndex = _g1238._g1274(line, '?', markIndex + 1)) > -1)
        {
            // A '?' as the last character ends the scan.
            if (markIndex + 1 > line.Length - 1)
                break;
            if (line[markIndex + 1] == '.' || line[markIndex + 1] == '(' || line[markIndex + 1] == '[')
            {
                // end is the last index of the access chain after the '?', as found by
                // FindNullConditionalEnd.
                int end = FindNullConditionalEnd(line, markIndex);
                if (end > -1)
                {
                    string target = _g844._g879(line, markIndex, _g843.None);
                    // When nothing stands before the '?', the whole scan stops.
                    if (target.Length == 0)
                        break;
                    int targetStart = _g1228.Copyright_LorriVik_g1235(line, target, markIndex);
                    line = line.Remove(markIndex, 1);
                    // end moves one left because the '?' before it has been removed.
                    end--;
                    int length = 1 + end - targetStart;
                    string expression = line.Substring(targetStart, length);
                    _g1238._g1266(ref line, targetStart, length, "DorbevoTempSpecialIfOperator(" + target + " Is null, null, " + expression + ")");
                }
            }
        }
    }

    /// <summary>
    /// Walks the access chain that starts at the '?' at start and returns the index of its last
    /// character. The chain can hold member names after '.', an (Of ...) list, call brackets and
    /// further '?' marks, in any order. The walk returns early at the end of the line or at an
    /// unmatched bracket, and otherwise returns the last good position when it meets any other
    /// character. For "a?.b.c(1) + d", start is 1 and the result is 8, the ')', so the caller wraps
    /// "a.b.c(1)" and leaves " + d" after it.
    /// </summary>
    private static int FindNullConditionalEnd(string line, int start)
    {
        int end = start;
        int lastGood = start;
        char next = _g1238._g1288(line, start + 1);
        while (true)
        {
            if (next == '.')
            {
                int dotIndex = _g1228._g1236(line, next, end + 1);
                string member = _g446.Copyright_LorriVik_g455(line.Substring(dotIndex + 1));
                // A '.' with no name after it ends the chain just before the dot.
                if (member.Length == 0)
                    return lastGood;
                end = dotIndex + member.Length;
                if (end == line.Length - 1)
                    return end;
                lastGood = end;
                next = _g1238._g1288(line, end + 1);
                if (next == '(' && _g1228._g1232(line.Substring(end + 1).TrimStart(), "(Of "))
                {
                    int openIndex = _g1228._g1236(line, next, end + 1);
                    int closeIndex = _g123._g128(line, openIndex, _g122.Round);
                    if (closeIndex == -1)
                        return end;
                    end = closeIndex;
                    if (end == line.Length - 1)
                        return end;
                    lastGood = closeIndex;
                    next = _g1238._g1288(line, closeIndex + 1);
                }
                if (next == '(')
                {
                    int openIndex = _g1228._g1236(line, next, end + 1);
                    int closeIndex = _g123._g128(line, openIndex, _g122.Round);
                    if (closeIndex == -1)
                        return end;
                    end = closeIndex;
                    if (end == line.Length - 1)
                        return end;
                    lastGood = closeIndex;
                    next = _g1238._g1288(line, closeIndex + 1);
                }
            }
            else if (next == '(')
            {
                int openIndex = _g1228._g1236(line, next, end + 1);
                int closeIndex = _g123._g128(line, openIndex, _g122.Round);
                if (closeIndex == -1)
                    return end;
                end = closeIndex;
                if (end == line.Length - 1)
                    return end;
                lastGood = closeIndex;
                next = _g1238._g1288(line, closeIndex + 1);
            }
            else
            {
                if (next != '?')
                    break;
                // A further '?' becomes part of the chain, and the walk continues from the
                // character after it.
                end = _g1228._g1236(line, next, end + 1);
                if (end == line.Length - 1)
                    return end;
                lastGood = end;
                next = _g1238._g1288(line, end + 1);
            }
        }
        return lastGood;
    }
}
