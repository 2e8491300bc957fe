using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using Copyright_LorriVik;
using LorriVik;

internal static partial class CodeConverter
{

    /// <summary>
    /// Returns the finished text and also sets two out values. codeStartPosition is the offset in
    /// the built output where the first code line, or the first late-added comment, begins.
    /// usesMessageBox tells whether any MessageBox.Show call was shortened. When preprocess is
    /// true, lines go through the ASPcode capture and cleanup steps. Each input line is handled
    /// inside its own try block, so an exception on one line is reported and the loop moves on to
    /// the next line.
    /// </summary>
    internal static string FinalPass(string code, out int codeStartPosition, bool preprocess, string fileName, out bool usesMessageBox)
    {
        usesMessageBox = false;
        bool needsUsingSystem = false;
        // Start time for the step duration that is logged under "FP" at the end of the method.
        int startTicks = System.Environment.TickCount;
        StringBuilder output = new StringBuilder();
        codeStartPosition = 0;
        bool codeStartFound = false;
        bool isWebHandler = false;
        // Holds the capture state that ASPcode carries from one line to the next. It exists only
        // when preprocess is true and is null otherwise.
        JspSection preprocessState = preprocess ? new JspSection() : null;
        // Collects the condition text of each #if and #elif seen so far. A later #define or #undef
        // is checked against these conditions.
        List<string> conditionSymbols = new List<string>();
        // Top-level #define and #undef lines taken out of the body. They are written back, without
        // duplicates, ahead of all other output.
        List<string> defineLines = new List<string>();
        // Nesting depth of #if blocks. A #define or #undef is only moved while this is zero.
        int ifDepth = 0;
        List<string> lines = new List<string>();
        lines.AddRange(StringFunctions.SplitLines(code));
        string line = "";
        // Starts at -1 because the loop increments it before reading a line. A reprocessed line
        // can step it back by one, so the same line is read again.
        int lineIndex = -1;

        while (lineIndex < lines.Count - 1)
        {
            // Cancellation only ends the pass when the console UI is not shown. The partial output
            // is dropped and an empty string is returned.
            if (!AppUI.ShowConsoleUI && App.CancelRequested)
                return "";

            lineIndex = lineIndex + 1;
            int lineRef = lineIndex;
            line = lines[lineIndex].TrimEnd('\r');
            // Lines that consist only of the word ignore are dropped from the output.
            if (line == "ignore")
                continue;

            ConversionLog.RecordLine(line, "FinalPass", fileName, false);
            StatusList.ResetTheStatusList();
            string comment = "";
            try
            {
                bool isComment = false;
                bool skipped = false;
                // Lines shorter than two characters after trimming skip all rewriting. They are
                // still indented and appended further down.
                if (line.Trim().Length >= 2)
                {
                    if (Extensions.StartsWithOrdinal(line.TrimStart(), "//"))
                    {
                        if (line.TrimStart() == "//temp_closing_brace")
                        {
                            // The placeholder comment becomes a real closing brace and keeps the
                            // original indentation.
                            line = StringFunctions.GetLeadingWhitespace(line) + "}";
                        }
                        else
                        {
                            int globalStart;
                            // Strips every DorbevoGlobalStart…DorbevoGlobalEnd span from a
                            // comment line. An unmatched start ends the loop, so a line without
                            // its end marker is left as it is rather than looping forever.
                            while ((globalStart = Extensions.IndexOfOrdinal(line, "DorbevoGlobalStart", 0)) > -1)
                            {
                                int globalEnd = Extensions.IndexOfOrdinal(line, "DorbevoGlobalEnd", globalStart);
                                if (globalEnd <= -1)
                                    break;

                                int afterGlobalEnd = globalEnd + "DorbevoGlobalEnd".Length;
                                line = line.Remove(globalStart, afterGlobalEnd - globalStart);
                                // Once a span is removed, a comment can be left with nothing but
                                // its slashes. In that case the trailing slashes and spaces are
                                // trimmed away, so "    // " ends up empty.
                                if (Extensions.EndsWithOrdinal(line.TrimEnd(), "//"))
                                    line = line.TrimEnd('/', ' ');
                            }

                            // A late-added comment can mark where the code starts, just as the
                            // first code line can.
                            if (!codeStartFound && StatusList.IsALateAddedComment(line, lines, lineIndex))
                            {
                                if (output.Length == 0)
                                    codeStartPosition = 0;
                                else
                                    codeStartPosition = output.Length + StringFunctions.NewLine.Length;
                                codeStartFound = true;
                            }
                            isComment = true;
                        }
                    }

                    if (!isComment)
                    {
                        // Spaces are removed before the prefix test, so "<% @ WebHandler" also
                        // matches. Once a handler directive is seen, preprocessing stays off for
                        // the rest of the file.
                        if (line.IndexOf('<') > -1 && line.IndexOf('%') > -1 && Extensions.StartsWithOrdinal(Extensions.RemoveWhiteSpace(line), "<%@WebHandler"))
                        {
                            isWebHandler = true;
                        }
                        else
                        {
                            if (preprocess && !isWebHandler)
                            {
                                bool preprocessFlag = false;
                                bool preprocessOut1;
                                bool preprocessOut2;
                                // Can set skipped, and passes lineRef by reference. When a line is
                                // skipped, it gets no conversion and no trailing comment.
                                ASPcode.CaptureMultiLineJSPcode(ref line, lines, ref lineRef, true, preprocessState, ref preprocessFlag, ref skipped, out preprocessOut1, out preprocessOut2);
                            }

                            if (!skipped)
                            {
                                StatusList.ORIGINAL_LINE_Text = line;
                                if (line.IndexOf('#') > -1 && Extensions.StartsWith(line.TrimStart(), '#'))
                                {
                                    bool isDefine = Extensions.StartsWithOrdinal(line.TrimStart(), "#define ");
                                    bool isUndef = !isDefine && Extensions.StartsWithOrdinal(line.TrimStart(), "#undef ");
                                    if (isDefine || isUndef)
                                    {
                                        // Directives inside an #if block stay where they are, so
                                        // they keep applying only under that condition.
                                        if (ifDepth == 0)
                                        {
                                            bool usedBeforeDefine = false;
                                            string symbol;
                                            if (isDefine)
                                                symbol = IdentifierHelper.GetLeadingIdentifier(line.TrimStart().Substring("#define ".Length));
                                            else
                                                symbol = IdentifierHelper.GetLeadingIdentifier(line.TrimStart().Substring("#undef ".Length));

                                            // If the symbol already appears as a whole word in an
                                            // earlier #if or #elif condition, moving its
                                            // definition to the top would change what that test
                                            // sees.
                                            foreach (string condition in conditionSymbols)
                                            {
                                                if (StringFunctions.IndexOfUnqualifiedWord(condition, symbol, 0, false, true, false) > -1)
                                                {
                                                    usedBeforeDefine = true;
                                                    break;
                                                }
                                            }

                                            if (usedBeforeDefine)
                                            {
                                                // In that case the line is kept in place and a
                                                // status note is added ahead of it.
                                                StatusList.AddAStatusMessage(ConversionNote.TestForThisDefineOccursBeforeTheDefine);
                                            }
                                            else
                                            {
                                                if (!defineLines.Contains(line.TrimStart()))
                                                    defineLines.Add(line.TrimStart());
                                                // Drops the line here. defineLines gives it back at
                                                // the top of the result.
                                                continue;
                                            }
                                        }
                                    }
                                    else if (Extensions.StartsWithOrdinal(line.TrimStart(), "#if ") || Extensions.StartsWithOrdinal(line.TrimStart(), "#elif "))
                                    {
                                        int spacePos = line.TrimStart().IndexOf(' ');
                                        // Takes the text after the first space, so "#if DEBUG &&
                                        // TRACE" records "DEBUG && TRACE".
                                        string condition = line.TrimStart().Substring(spacePos + 1).Trim();
                                        conditionSymbols.Add(condition);
                                        // Only #if opens a new level. #elif continues the current
                                        // one.
                                        if (Extensions.StartsWithOrdinal(line.TrimStart(), "#if "))
                                            ifDepth = ifDepth + 1;
                                    }
                                    else if (Extensions.StartsWithOrdinal(line.TrimStart(), "#endif") && ifDepth > 0)
                                    {
                                        ifDepth = ifDepth - 1;
                                    }
                                }
                                else
                                {
                                    // Scans backward from the end of the line. A replacement then
                                    // only changes text to the right of positions that have not
                                    // been visited yet.
                                    int operatorPos = line.Length;
                                    while ((operatorPos = StringFunctions.LastIndexOfUnqualifiedWord(line, "DorbevoTempSpecialIfOperator(", operatorPos - 1, false, true)) > -1)
                                    {
                                        int openParen = line.IndexOf('(', operatorPos);
                                        int closeParen = BracketHelper.FindMatchingClose(line, openParen, BracketType.Round);
                                        if (closeParen > -1)
                                        {
                                            string arguments = BracketHelper.GetBracketContents(line, openParen, closeParen).Trim();
                                            string[] parts = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
                                            // Only calls with exactly three top-level arguments
                                            // are rewritten. Of these, the first and third
                                            // arguments are read.
                                            if (parts.Length == 3)
                                            {
                                                string condition = parts[0].Trim();
                                                if (Extensions.EndsWithOrdinal(condition, "== null"))
                                                {
                                                    string testedExpression = condition.Substring(0, condition.Length - "== null".Length).TrimEnd();
                                                    testedExpression = GlobalMembers.StripOuterParentheses(testedExpression);
                                                    string falsePart = parts[2].Trim();
                                                    // The third argument must begin with the expression
                                                    // tested against null. Leading parentheses are
                                                    // ignored on both sides for this check.
                                                    if (Extensions.StartsWithOrdinal(falsePart.TrimStart('('), testedExpression.TrimStart('(')))
                                                    {
                                                        string memberAccess;
                                                        if (Extensions.StartsWith(falsePart, '('))
                                                        {
                                                            // With a parenthesized third argument such as
                                                            // "(a.b).Length", the text after the matching
                                                            // parenthesis becomes the member access. The tested
                                                            // expression is wrapped in parentheses, which gives
                                                            // "(a.b)?.Length".
                                                            int closing = BracketHelper.FindMatchingClose(falsePart, 0, BracketType.Round);
                                                            if (closing > -1 && closing + 1 < falsePart.Length)
                                                            {
                                                                memberAccess = falsePart.Substring(closing + 1);
                                                                if (!GlobalMembers.IsEncapsulatedByParentheses(testedExpression))
                                                                    testedExpression = "(" + testedExpression + ")";
                                                            }
                                                            else
                                                            {
                                                                memberAccess = falsePart.Substring(testedExpression.Length);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            memberAccess = falsePart.Substring(testedExpression.Length);
                                                        }
                                                        // Example: a first argument of "a.b == null" and a
                                                        // third of "a.b.Length" give tested "a.b" and member
                                                        // access ".Length", so the whole call becomes
                                                        // "a.b?.Length".
                                                        string replacement = testedExpression + "?" + memberAccess;
                                                        StringFunctions.ReplaceAt(ref line, operatorPos, 1 + closeParen - operatorPos, replacement);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    if (!codeStartFound)
                                    {
                                        if (output.Length == 0)
                                            codeStartPosition = 0;
                                        else
                                            codeStartPosition = output.Length + StringFunctions.NewLine.Length;
                                        codeStartFound = true;
                                    }

                                    // Splits off the trailing comment, so markers and flags in it
                                    // can be acted on apart from the code.
                                    GlobalMembers.SplitTrailingComment(ref line, out comment);
                                    if (comment.Length > 0)
                                    {
                                        int globalStart;
                                        while ((globalStart = Extensions.IndexOfOrdinal(comment, "DorbevoGlobalStart", 0)) > -1)
                                        {
                                            int globalEnd = Extensions.IndexOfOrdinal(comment, "DorbevoGlobalEnd", globalStart);
                                            if (globalEnd <= -1)
                                                break;

                                            int nameStart = globalStart + "DorbevoGlobalStart".Length;
                                            string globalName = comment.Substring(nameStart, globalEnd - nameStart);
                                            // Each name found between the global markers in the
                                            // comment gets a global:: prefix in the code. The
                                            // second replacement collapses a prefix that was
                                            // already there. Then the marker span is taken out of
                                            // the comment.
                                            StringFunctions.ReplaceUnqualifiedWord(ref line, globalName, "global::" + globalName, true, false, true);
                                            StringFunctions.ReplaceUnqualifiedWord(ref line, "global::global::", "global::", true, false, true);
                                            int afterGlobalEnd = globalEnd + "DorbevoGlobalEnd".Length;
                                            comment = comment.Remove(globalStart, afterGlobalEnd - globalStart);
                                        }

                                        HandlesConverter.ProcessFlags(line, output, ref comment);
                                        // This token line is dropped after its flags are
                                        // processed. The check only runs when the line had a
                                        // comment.
                                        if (line.Trim() == "oninit_token;")
                                            continue;
                                    }

                                    // When this returns true, the line is not appended at this
                                    // point.
                                    if (GlobalMembers.SplitInitializerList(line, lines, ref lineRef, comment))
                                        continue;

                                    LinqQueryConverter.SplitQueryOntoLines(ref line, lines, lineIndex);
                                    // Only lines that contain a lambda arrow have the whole word
                                    // Async changed to async.
                                    if (Extensions.IndexOfOrdinal(line, "=>") > -1)
                                        StringFunctions.ReplaceUnqualifiedWord(ref line, "Async", "async", false, false, true);

                                    LineRewriter.ExpandConvertToStringTemp(ref line);
                                    LineRewriter._g1603(ref line);
                                    LineRewriter.RemoveRedundantArgsBrackets(ref line);
                                    LineRewriter.Copyright_LorriVik_g1620(ref line);
                                    LineRewriter._g1622(ref line);
                                    LineRewriter.ExpandConvertBaseFinalize(ref line);
                                    LineRewriter.ExpandConvertCharForTrimSearchString(ref line);
                                    LineRewriter.ExpandConvertAddressOf(ref line);
                                    StringFunctions.ReplaceUnqualifiedWord(ref line, "Microsoft.VisualBasic.MsgBoxResult", "DialogResult", true, false, false);
                                    // The order of these suffix rewrites matters. D becomes M
                                    // before R becomes D, so a literal such as 1.5R ends up as
                                    // 1.5D and is not turned into a decimal afterward.
                                    NumberUtilities.ReplaceLiteralSuffix(ref line, "SB", "");
                                    NumberUtilities.ReplaceLiteralSuffix(ref line, "UB", "");
                                    NumberUtilities.ReplaceLiteralSuffix(ref line, "D", "M");
                                    NumberUtilities.ReplaceLiteralSuffix(ref line, "R", "D");
                                    NumberUtilities.ReplaceLiteralSuffix(ref line, "S", "");
                                    NumberUtilities.ReplaceLiteralSuffix(ref line, "I", "");
                                    NumberUtilities.ReplaceLiteralSuffix(ref line, "UI", "U");
                                    NumberUtilities.ReplaceLiteralSuffix(ref line, "US", "");

                                    // In C#, a label must be followed by a statement. A label
                                    // directly before a closing brace therefore gets an empty
                                    // statement, so "done:" becomes "done: ;".
                                    if (Extensions.EndsWith(line, ':'))
                                    {
                                        int nextIndex = GlobalMembers.GetNextCodeLineIndex(lines, lineIndex + 1);
                                        if (nextIndex > -1 && Extensions.StartsWith(lines[nextIndex].TrimStart(), '}'))
                                            line = line + " ;";
                                    }

                                    LineRewriter._g1647(ref line);
                                    C_Sharp_Keywords.ConvertVisualBasicCrossReferencePointers(ref line);
                                    if (!preprocess)
                                    {
                                        // A shortened type only asks for a using System directive
                                        // when the generic-type-parameter flag is set, since
                                        // usings are only added under that same flag.
                                        if (InstantCSharp.SystemTypeQualifier.ShortenSystemTypes(ref line) && PreprocessDirectiveStack.useGenericTypeParametersInConversion)
                                            needsUsingSystem = true;

                                        // Shortens the fully qualified call and records the use. A
                                        // using System.Windows.Forms directive may then be added
                                        // at the end.
                                        if (StringFunctions.IndexOfUnqualifiedWord(line, "System.Windows.Forms.MessageBox.Show", 0, false, true, false) > -1)
                                        {
                                            StringFunctions.ReplaceUnqualifiedWord(ref line, "System.Windows.Forms.MessageBox.Show", "MessageBox.Show", false, false, true);
                                            usesMessageBox = true;
                                        }
                                    }

                                    FormatOptions.ApplySpacing(ref line);
                                    FrameworkTypeInfo.RestoreInterpolatedStrings(ref line);
                                    ConverterSettings.BreakLongLine(ref line, lines, lineIndex);

                                    if (ConverterOptions.UseVerbatimStrings)
                                    {
                                        int quoteStart = -1;
                                        // Walks the string literals left to right. The search
                                        // resumes after each literal's closing quote, or after the
                                        // new closing quote when a literal was rewritten.
                                        while ((quoteStart = StringFunctions.IndexOfInCode(line, '"', quoteStart + 1, false)) > -1)
                                        {
                                            int quoteEnd = StringFunctions.IndexOfClosingQuote(line, quoteStart);
                                            if (quoteEnd <= -1)
                                                break;

                                            // A literal followed directly by c or C is left as it
                                            // is.
                                            if (quoteEnd >= line.Length - 1 || (line[quoteEnd + 1] != 'c' && line[quoteEnd + 1] != 'C'))
                                            {
                                                if (!_g1497.Copyright_LorriVik_g1505(line, quoteStart))
                                                {
                                                    bool makeVerbatim = false;
                                                    string literal = line.Substring(quoteStart + 1, quoteEnd - quoteStart - 1);
                                                    // Doubled backslashes are collapsed to single ones
                                                    // and the literal is marked as verbatim. For
                                                    // example, "C:\\temp" becomes @"C:\temp".
                                                    if (Extensions.IndexOfOrdinal(literal, "\\\\") > -1)
                                                    {
                                                        makeVerbatim = true;
                                                        literal = literal.Replace("\\\\", "\\");
                                                    }
                                                    // Doubled quotes already mean a single quote inside
                                                    // a verbatim string, so their presence alone is
                                                    // enough to add the @ prefix.
                                                    if (Extensions.IndexOfOrdinal(literal, "\"\"") > -1)
                                                        makeVerbatim = true;

                                                    if (makeVerbatim)
                                                    {
                                                        // The two branches avoid reading past the end of the
                                                        // line when the literal closes the line.
                                                        if (quoteEnd == line.Length - 1)
                                                            line = line.Substring(0, quoteStart) + "@\"" + literal + "\"";
                                                        else
                                                            line = string.Concat(line.Substring(0, quoteStart), "@\"", literal, "\"", line.Substring(quoteEnd + 1));

                                                        // Searches from quoteStart + 1, which is the opening
                                                        // quote after the inserted @. This finds the
                                                        // literal's new closing quote, and the outer loop
                                                        // continues from there.
                                                        quoteStart = StringFunctions.IndexOfClosingQuote(line, quoteStart + 1);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    LineRewriter._g1621(ref line);
                                    // Doubled quotes are escaped only when verbatim strings are
                                    // off. With verbatim strings on, they were left for the @
                                    // form.
                                    if (!ConverterOptions.UseVerbatimStrings)
                                        LineConversion.EscapeDoubledQuotes(ref line);
                                    if (ConverterOptions.NullableShortSyntax)
                                        StatementConverter.ConvertNullable(ref line);
                                    _g1497._g1513(ref line);
                                }
                            }
                        }
                    }
                }

                // Pending status messages for this line go into the output ahead of the line
                // itself.
                StatusList.InsertStatusMessageAtBeginningOfText(output);
                if (preprocess)
                {
                    bool reprocess;
                    ASPcode.ClearTempValue(ref line, preprocessState, out reprocess);
                    if (reprocess)
                    {
                        // The cleaned line is written back, and the index is stepped back. The
                        // loop's increment then hands the same line through the whole pass again.
                        lines[lineIndex] = line;
                        lineIndex = lineIndex - 1;
                        continue;
                    }
                }

                if (!skipped)
                {
                    if (!isComment)
                        FormatOptions.IndentBraceLine(ref line, lines, lineIndex, false);
                    // Comment lines get token removal instead of brace indentation.
                    if (isComment)
                        PreprocessDirectivesMarker.TryToFindCopyWithoutConversionTokenAndRemoveIt(ref line, ref comment);
                    line = StringFunctions.ConvertIndentationToTabs(line);
                    if (!isComment && !FormatOptions.IncludeBracesOnSingleStatementBlocks)
                        GlobalMembers.RemoveRedundantBraces(line, lines, lineIndex);
                }

                StringReplacements.ApplyAfterConversionLine(ref line, ref comment);
                // Directive lines, comments and skipped lines bypass brace placement. PlaceBraces
                // may move lineIndex, or ask for the line not to be written.
                if (!isComment && !skipped && !Extensions.StartsWith(line.TrimStart(), '#'))
                {
                    bool skipLine;
                    _g1497._g1509(ref line);
                    FormatOptions.PlaceBraces(ref line, lines, ref lineIndex, out skipLine);
                    if (skipLine)
                        continue;
                }

                // The first appended line gets no leading newline. This matches the offset rule
                // used for codeStartPosition.
                if (output.Length == 0)
                    output.Append(line);
                else
                    output.Append(StringFunctions.NewLine + line);

                // The trailing comment split off earlier is put back after the converted code.
                if (comment.Length > 0 && !skipped)
                    output.Append(" //" + comment);
            }
            catch
            {
                // Errors are handled per line. The output built so far is kept, and the loop goes
                // on with the next line.
                StatusList.HandleParseErrorThatIsDisplayed(output);
            }
        }

        // Removes every remaining temporary flag prefix from the whole output at once.
        output.Replace("DorbevoTempFlag_", "");
        string result = "";
        // Moved #define and #undef lines come first, followed by one blank line, ahead of the
        // converted body.
        if (defineLines.Count > 0)
        {
            foreach (string defineLine in defineLines)
                result = result + defineLine + StringFunctions.NewLine;
            result = result + StringFunctions.NewLine;
        }
        result = result + output.ToString();
        StringReplacements.ApplyAfterConversionMultiLine(ref result);

        if (PreprocessDirectiveStack.useGenericTypeParametersInConversion)
        {
            // The check is a plain text search of the whole result. The Forms using is added
            // before the System using, so using System ends up on top.
            if (usesMessageBox && !result.Contains("using System.Windows.Forms;"))
            {
                // If the result already starts with using directives, the new one joins them
                // without a blank line. Otherwise a blank line separates it from the code.
                if (Extensions.StartsWithOrdinal(result.TrimStart(), "using "))
                    result = "using System.Windows.Forms;" + StringFunctions.NewLine + result;
                else
                    result = "using System.Windows.Forms;" + StringFunctions.NewLine + StringFunctions.NewLine + result;
            }
            if (needsUsingSystem && !result.Contains("using System;"))
            {
                if (Extensions.StartsWithOrdinal(result.TrimStart(), "using "))
                    result = "using System;" + StringFunctions.NewLine + result;
                else
                    result = "using System;" + StringFunctions.NewLine + StringFunctions.NewLine + result;
            }
        }

        // An empty file name is logged as snippet.
        string logName = fileName.Length <= 0 ? "snippet" : fileName;
        ConversionLog.RecordStep(logName, System.Environment.TickCount - startTicks, "FP");
        // The App.ConversionCommentNotice text is prepended only when App.IsFreemium is set and
        // PreprocessDirectiveStack.useGenericTypeParametersInConversion is clear, after
        // the usings are added, so it ends up first.
        if (App.IsFreemium && !PreprocessDirectiveStack.useGenericTypeParametersInConversion)
            result = App.ConversionCommentNotice + StringFunctions.NewLine + StringFunctions.NewLine + result;

        return result;
    }

    /// <summary>
    /// Runs one ConversionJob through the whole pipeline and stores the final text in job._g2028.
    /// On cancellation it returns early after any stage, and job._g2028 is then left unset by this
    /// method.
    /// </summary>
    private static void ConvertWorker_DoWork(object sender, DoWorkEventArgs e)
    {
        ConversionJob job = e.Argument as ConversionJob;
        // The comment marker is switched for the first conversion call and restored right after
        // it. Its value is shared static state that later stages read.
        CommonConverter.CS_COMMENT = "'"; //so that convert to vb will comment unknowns correctly
        // job._g2027 is the value this method passes where FinalPass takes preprocess. When it is
        // set, the code sections are separated first.
        if (job._g2027)
        {
            job.ElvaLin_g2025 = ASPcode.SeparateCodeSections(job.ElvaLin_g2025);
            if (App.CancelRequested)
                return;

        }
        string converted;
        int codeStart;
        // First conversion of the job's input. codeStart is returned here but not used afterward.
        converted = _g1497._g1503(job.ElvaLin_g2025, out codeStart, true, job._g2027, job._g2026, job._g512);
        if (App.CancelRequested)
            return;

        CommonConverter.CS_COMMENT = "//"; //let it convert back to cs
        HelperDefinitions.RemoveAllMarks();
        // An empty result from the first conversion skips every later stage.
        if (converted.Length > 0)
        {
            bool detected;
            // Snippet detection only runs without preprocessing. Its result is stored in
            // PreprocessDirectiveStack.useSpecializations and passed to each details stage.
            if (job._g2027)
            {
                detected = false;
                PreprocessDirectiveStack.useSpecializations = false;
            }
            else
            {
                detected = cGeneral2.IsMethodBodySnippet(converted);
                PreprocessDirectiveStack.useSpecializations = detected;
            }
            // Each stage gets a fresh list split from the same converted text, so changes one
            // stage makes to its list do not carry into the next. The stages run in order: types,
            // indexers, statics and assembly base class members, then base classes, members,
            // fields and user base class members.
            System.Collections.Generic.List<string> convertedLines = new System.Collections.Generic.List<string>();
            convertedLines.AddRange(StringFunctions.SplitLines(converted));
            CodeDetailsPass.AcquireCodeDetails(convertedLines, ReferenceLoadStage.TypesIndexersStaticsAndAssemblyBaseClassMembers, job._g2027, detected, job._g512);
            if (App.CancelRequested)
                return;

            convertedLines = new System.Collections.Generic.List<string>();
            convertedLines.AddRange(StringFunctions.SplitLines(converted));
            CodeDetailsPass.AcquireCodeDetails(convertedLines, ReferenceLoadStage.BaseClasses, job._g2027, detected, job._g512);
            if (App.CancelRequested)
                return;

            convertedLines = new System.Collections.Generic.List<string>();
            convertedLines.AddRange(StringFunctions.SplitLines(converted));
            CodeDetailsPass.AcquireCodeDetails(convertedLines, ReferenceLoadStage.Members, job._g2027, detected, job._g512);
            if (App.CancelRequested)
                return;

            convertedLines = new System.Collections.Generic.List<string>();
            convertedLines.AddRange(StringFunctions.SplitLines(converted));
            CodeDetailsPass.AcquireCodeDetails(convertedLines, ReferenceLoadStage.Fields, job._g2027, detected, job._g512);
            if (App.CancelRequested)
                return;

            convertedLines = new System.Collections.Generic.List<string>();
            convertedLines.AddRange(StringFunctions.SplitLines(converted));
            CodeDetailsPass.AcquireCodeDetails(convertedLines, ReferenceLoadStage.UserBaseClassMembers, job._g2027, detected, job._g512);
            if (App.CancelRequested)
                return;

            // Runs after all details stages, so it can use what they gathered.
            converted = Copyright_LorriVik_g2030(converted, false, false, null, job._g2027, detected, job._g512);
            if (App.CancelRequested)
                return;

            int finalCodeStart;
            bool usesMessageBox;
            // Leading newlines and trailing whitespace are trimmed from the final text.
            // finalCodeStart and usesMessageBox are not used after this call.
            string finalCode = FinalPass(converted, out finalCodeStart, job._g2027, job._g512, out usesMessageBox).TrimStart(new char[] { '\n', '\r' }).TrimEnd();
            if (App.CancelRequested)
                return;

            // Project compile includes are only applied when the preprocess value is not set.
            if (!job._g2027)
                HelperDefinitions.GetProjectCompileIncludes(ref finalCode);

            job._g2028 = finalCode;
        }

    }
    
    /// <summary>
    /// Entry point that converts code text and returns the result. It returns an empty string when
    /// the freemium length check rejects the input.
    /// </summary>
    internal static string ConvertCode(string code, bool skipDemoCheck, bool preprocess, string fileName)
    {

        // Marks work as in progress. The finally block clears this mark on every exit, including
        // the early return.
        App.WorkingInProgressAlert = true;
        // Framework and project-type detection runs on the raw input before any conversion.
        FrameworkTypeInfo.DetectWpfReference(code);
        FrameworkTypeInfo.ProjectTypes._g142(code);
        try
        {
            
            // When App.IsFreemium is set and the demo check fails, conversion is skipped and an empty
            // string is returned.
            if (App.IsFreemium && !skipDemoCheck && !App.ValidateSnippetLength(code))
                return "";

            ConversionJob job = new ConversionJob(code, skipDemoCheck, preprocess, fileName);

            // With the console UI, the worker runs on the calling thread. Otherwise the job goes
            // to _m3.RunWorkerAsync, and events are pumped until _m3.IsBusy turns false, so the
            // result is ready before it is read below.
            if (AppUI.ShowConsoleUI)
                ConvertWorker_DoWork(null, new DoWorkEventArgs(job));
            else
            {
                _m3.RunWorkerAsync(job);
                while (_m3.IsBusy)
                    AppUI.DoEvents();
            }

            // Holds whatever the worker stored. It is not set when the worker stopped early
            // because of cancellation or an empty first conversion.
            return job._g2028;

        }
        finally
        {
            // Clears a cancel request, so it does not carry over into the next conversion.
            App.CancelRequested = false;
            App.WorkingInProgressAlert = false;
        }

    }

}
