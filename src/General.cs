/*
 * Converts source lines one at a time into C# text, and holds helpers that generate or rewrite C#
 * members. Convert hands the line to StatementInfo.ConvertStatement, then reads the Through flags
 * it leaves. From those flags it updates the shared LineConversionState and the static BlockInfo,
 * ReturnTracker and Comment trackers. It also appends extra output to sbLinesToInsert or inserts
 * lines into asLines. Several paths set ignore and replace the line with the marker text "ignore".
 * The remaining methods rewrite a single line in place, or append a Main entry point or a
 * WithEvents-style property to a StringBuilder.
 */
using System;
using System.Text;
using System.Collections.Generic;

internal static partial class General
{
    /// <summary>
    /// Every out flag is set before any return, and lineConverted comes from ConvertStatement. The
    /// flag handling below runs only when lineConverted is true. The ref flags and
    /// placeForSelectInside report the kind of enclosing block and any insertions still owed.
    /// </summary>
    private static void Convert(ref string sLine, LineConversionState state,
        out bool lineConverted, out bool ignore, StringBuilder sbLinesToInsert, List<string> asLines, int lineIndex, ref int lineNum,
        out bool throughStatement, out bool throughClass, out bool throughStructure, out bool throughInterface,
        ref bool insertSelectInside, ref bool insertLoopInside, ref bool insertTryInside, ref Place placeForSelectInside, ref bool foundCaseInSelect)
    {
        // Out parameters must be assigned before the early returns below; these defaults stand
        // whenever the statement is not converted.
        ignore = false;
        throughStatement = false;
        throughClass = false;
        throughStructure = false;
        throughInterface = false;

        // Set only for an interface while state.SkipInterfaces is on, and applied at the very end
        // by clearing lineConverted, so With qualification still runs on the skipped line first.
        bool skipLine = false;

        // A new StatementInfo for each line, so Through flags never carry over from an earlier
        // line.
        StatementInfo statementInfo = new StatementInfo();
        statementInfo.ConvertStatement(ref sLine, state.InMethodBody, out lineConverted,
            ref insertSelectInside, ref insertLoopInside, ref insertTryInside, ref state.MemberInfo.NumOfSelectsOnLine,
            state.Blocks, ref state.NumOfParensOnLine, ref state.NumOfBracketsOnLine, ref state.LineContinued);

        // A Return inside an iterator lambda, the one on top of LambdaStack, becomes "yield break"
        // with the original indentation, e.g. "    Return" gives "    yield break". The method
        // returns at once, so none of the other flags for this statement are acted on and With
        // qualification is skipped.
        if (statementInfo.ThroughReturn && state.LambdaStack.Count > 0 && state.LambdaStack.Peek().IsIterator)
        {
            sLine = CodeTags.GetIndentation(sLine) + "yield break";
            return;
        }

        if (lineConverted)
        {
            throughClass = statementInfo.ThroughClass;
            throughStructure = statementInfo.ThroughStructure;
            throughStatement = statementInfo.ThroughStatement;
            throughInterface = statementInfo.ThroughInterface;

            // A function or sub header enters the method body and resets BlockInfo. Unless the
            // member is only being collected, a comment is added from the content of the next line
            // and the member name; lineNum is passed by ref.
            if (statementInfo.ThroughFunction || statementInfo.ThroughSub)
            {
                state.InMethodBody = true;

                BlockInfo.Reset();

                if (!state.MemberInfo.IsCollecting)
                    Comment.AddComment(asLines, lineIndex, ref lineNum, CodeTags.GetLineContent(asLines, lineIndex + 1), state.MemberInfo.Name);
            }
            else if (throughStatement)
                Comment.ResetPending();
            else if (statementInfo.ThroughEndFunction || statementInfo.ThroughEndSub)
                Comment.ResetPending();

            // This is an else-if chain, so only the first matching flag is handled. For example, a
            // line flagged both throughStatement and ThroughFunction gets only the statement-end
            // handling.
            if (statementInfo.ThroughIf)
            {
                BlockInfo.Start();
                if (state.TrackingReturn)
                    ReturnTracker.EnterBlock();
            }
            else if (statementInfo.ThroughElse)
            {
                // Else starts a new block and marks it started at once, unlike If, which only
                // starts one. The return tracker is told a branch is entered.
                BlockInfo.Start();
                BlockInfo.BlockStarted();
                if (state.TrackingReturn)
                    ReturnTracker.EnterBranch(true);
            }
            else if (statementInfo.ThroughTry)
            {
                BlockInfo.Start();
                if (state.TrackingReturn)
                    ReturnTracker.EnterBlock();
                // placeForSelectInside is handed back by ref so that pending Select insertions
                // know what kind of block encloses them.
                placeForSelectInside = Place.TryBlock;
            }
            else if (statementInfo.ThroughWhile)
            {
                BlockInfo.Start();
                placeForSelectInside = Place.WhileBlock;
            }
            else if (throughStatement)
            {
                // At a statement end, the per-line paren and bracket counters restart from zero
                // for the next statement.
                PendingStatements.Clear();
                state.NumOfParensOnLine = 0;
                state.NumOfBracketsOnLine = 0;

                // The end of a statement that was already dealt with is replaced by the "ignore"
                // marker; clearing one ignore flag at a time means only one pending end is consumed.
                if (state.IgnoreStatementEnd || state.IgnoreNextStatementEnd)
                {
                    // Only one pending end is consumed per statement: IgnoreStatementEnd is
                    // cleared before IgnoreNextStatementEnd, so a second end marked by the latter
                    // is swallowed later.
                    sLine = "ignore";
                    if (state.IgnoreStatementEnd)
                        state.IgnoreStatementEnd = false;
                    else
                        state.IgnoreNextStatementEnd = false;
                    state.InMethodBody = false;
                    ignore = true;
                    return;
                }

                // The member's opening brace is emitted here, when its header statement ends. Any
                // pending comment goes first, so it stays on the header line. The brace follows at
                // the previous line's indentation, then the queued PendingLines, then a prologue
                // for non-abstract members when prologues are enabled.
                if (state.MemberInfo.NeedsOpeningBrace)
                {
                    state.MemberInfo.NeedsOpeningBrace = false;

                    if (state.PendingComment.Length > 0)
                    {
                        sbLinesToInsert.Append(" //" + state.PendingComment);
                        state.PendingComment = "";
                    }

                    sbLinesToInsert.Append(CodeTags.NewLine + CodeTags.GetLineIndentation(asLines, lineIndex - 1) + "{");
                    sbLinesToInsert.Append(state.PendingLines);
                    state.PendingLines = "";

                    if (!state.MemberInfo.IsAbstract && ConversionData.InsertMethodPrologues)
                        InsertMethodPrologue(sbLinesToInsert, state.MemberInfo.PrologueInfo);
                }

                WithBlock.Update(state);

                // While a member is being collected, FinishCollecting takes the line. Unless
                // KeepCollecting is set, a fresh MemberInfo replaces the old one and the line is
                // marked ignore.
                if (state.MemberInfo.IsCollecting)
                {
                    state.MemberInfo.FinishCollecting(sLine, asLines, ref lineNum, false);
                    state.InMethodBody = false;

                    if (!state.MemberInfo.KeepCollecting)
                    {
                        state.MemberInfo = new MemberInfo();
                        sLine = "ignore";
                        ignore = true;
                        return;
                    }
                }
            }
            else if (throughClass)
            {
                state.PendingClassStart = false;
                placeForSelectInside = Place.ClassBlock;
            }
            else if (throughStructure)
                placeForSelectInside = Place.StructureBlock;
            else if (statementInfo.ThroughEnum)
            {
                // Ending an enum clears both the pending flag and the recorded underlying type, so
                // the next enum starts clean.
                state.EnumPending = false;
                state.EnumType = VariableType.None;
            }
            else if (statementInfo.ThroughDirective)
            {
                // When no directive text is pending, the line is flagged ignore, but sLine keeps
                // its text, unlike the other ignore paths.
                string sPending = Directives.GetPending();
                if (sPending.Length == 0)
                {
                    ignore = true;
                    return;
                }
            }
            else if (statementInfo.ThroughExitSelect)
            {
                // Inside a Select that was rewritten as if statements, an Exit Select directly
                // before a Case, Case Else or End Select has nothing to leave, so it is dropped
                // through ignore. In any other position a warning is recorded and the line is
                // returned unchanged.
                if (state.SelectStack.Count > 0 && state.SelectStack.Peek().ConvertedToIfs)
                {
                    // The search starts after the current line, and -1 means no further code line
                    // exists; in that case the warning path is taken.
                    int nextLineIndex = LineSearch.NextCodeLine(asLines, lineIndex + 1);
                    if (nextLineIndex > -1)
                    {
                        if (CodeTags.StartsWithKeyword(asLines[nextLineIndex].TrimStart(), Keywords.Case) ||
                            CodeTags.StartsWithKeyword(asLines[nextLineIndex].TrimStart(), Keywords.CaseElse) ||
                            CodeTags.StartsWithKeyword(asLines[nextLineIndex].TrimStart(), Keywords.EndSelect))
                        {
                            ignore = true;
                            return;
                        }
                    }

                    Warnings.Add(WarningType.ExitSelectMustBeManuallyConverted);
                    return;
                }

                // Otherwise the exit is handed to ExitStatements; if that declines, the Exit
                // Select keyword is simply replaced with break.
                if (!ExitStatements.TryConvert(ref sLine, ref state.NumOfParensOnLine, state.Blocks, Place.SelectBlock, Keywords.ExitSelect))
                    CodeTags.ReplaceKeyword(ref sLine, Keywords.ExitSelect, Keywords.Break, false);
            }
            else if (statementInfo.ThroughFunction)
            {
                state.MemberInfo.InFunction = true;
                // The header's indentation length is recorded so the member's later lines can be
                // measured against it.
                state.MemberInfo.FunctionIndentLength = CodeTags.GetIndentation(sLine).Length;

                if (state.LineToInsertAtStart.Length > 0)
                {
                    // lineNum is advanced before inserting, so the extra line lands one position
                    // later and is indented one level. lineNum is left pointing at the inserted
                    // line.
                    lineNum++;
                    asLines.Insert(lineNum, Indentation.Single + state.LineToInsertAtStart);
                }

                int foundIndex;
                // Return tracking starts only when the FunctionResult name is not found as a local
                // reference from this line on. Without tracking, no return is inserted
                // automatically at the end.
                if (!References.Find(asLines, Keywords.FunctionResult, Scope.Local, lineIndex, false, true, out foundIndex, ""))
                {
                    state.TrackingReturn = true;
                    ReturnTracker.Begin();
                }
            }
            else if (statementInfo.ThroughSub)
            {
                state.MemberInfo.InSub = true;
                state.MemberInfo.SubIndentLength = CodeTags.GetIndentation(sLine).Length;
                // The current warnings are copied, so later additions to Warnings.Current do not
                // alter the member's snapshot.
                state.MemberInfo.Warnings = WarningList.Copy(Warnings.Current);

                // The Value keyword is registered as a variable of the current type, carrying the
                // member's return type name, parameters and modifiers, so later lines can resolve
                // it.
                ConversionData.RegisterVariable(Keywords.Value, state.CurrentType.Name, false, "",
                    state.MemberInfo.ReturnTypeName, state.MemberInfo.Parameters, state.MemberInfo.Modifiers,
                    false, false, false, false, false, false, false, false, false, false);
            }
            else if (statementInfo.ThroughEndSub)
                state.MemberInfo.InSub = false;
            else if (throughInterface)
            {
                placeForSelectInside = Place.InterfaceBlock;
                if (state.SkipInterfaces)
                    skipLine = true;
            }
            else if (statementInfo.ThroughEndSelect)
            {
                // At End Select, a non-empty Select opens a block. If the Select was not converted
                // to ifs, it requests the case and try insertions through the ref flags. The stack
                // is popped only when it holds an entry, so an unmatched end leaves it untouched.
                placeForSelectInside = Place.SelectBlock;

                if (state.SelectStack.Count > 0)
                {
                    if (!state.SelectStack.Peek().IsEmpty)
                    {
                        BlockInfo.Start();
                        if (state.TrackingReturn)
                            ReturnTracker.EnterBlock();
                    }

                    if (!state.SelectStack.Peek().ConvertedToIfs)
                    {
                        if (!state.SelectStack.Peek().IsEmpty)
                            foundCaseInSelect = true;

                        if (state.SelectStack.Peek().NeedsTry)
                            insertTryInside = true;
                    }

                    state.SelectStack.Pop();
                }
            }
            else if (statementInfo.ThroughUsing)
            {
                BlockInfo.Start();
                placeForSelectInside = Place.UsingBlock;
            }
            else if (statementInfo.ThroughOnError)
            {
                // An error-handling statement opens the method body and a started block, and
                // pushes a TryBlock onto state.Blocks, so the code that follows sits inside a try.
                state.InMethodBody = true;

                BlockInfo.BlockStarted();
                if (state.TrackingReturn)
                    ReturnTracker.BlockStarted(false);

                state.Blocks.Add(new Block(Place.TryBlock));
            }
            else if (statementInfo.ThroughErrorLabel)
            {
                BlockInfo.Start();
                BlockInfo.BlockStarted();
            }

            // Return rewriting applies only to property getters and functions, the members that
            // yield a value.
            if (state.MemberInfo.IsPropertyGetter || state.MemberInfo.InFunction)
            {
                if (statementInfo.NeedsReturnBeforeEnd)
                {
                    // If a return value is known and the previous code line does not already start
                    // with return, "return X;" is inserted at the previous line's indentation. For
                    // example, with ReturnValue "total" the inserted line is "return total;".
                    if (state.ReturnValue.Length > 0)
                    {
                        int previousLineIndex = LineSearch.PreviousCodeLine(asLines, lineIndex - 1);
                        if (!CodeTags.StartsWithKeyword(asLines[previousLineIndex].Trim(), Keywords.Return, false, false))
                        {
                            sbLinesToInsert.Append(CodeTags.NewLine + CodeTags.GetLineIndentation(asLines, lineIndex - 1) + Keywords.Return + " " + state.ReturnValue + ";");

                            if (state.TrackingReturn)
                                ReturnTracker.NeedsReturn = false;
                        }
                    }

                    // If the tracker still reports a missing return, a warning and "return
                    // <ResultVariable>;" are added, and tracking stops so this happens only once
                    // per member.
                    if (state.TrackingReturn && ReturnTracker.NeedsReturn)
                    {
                        Warnings.Append(sbLinesToInsert, WarningType.InsertedReturnStatement);

                        string sIndentation = CodeTags.GetLineIndentation(asLines, lineIndex - 1);
                        sbLinesToInsert.Append(CodeTags.NewLine + sIndentation + Keywords.Return + " " + state.MemberInfo.ResultVariable + ";");

                        state.TrackingReturn = false;
                        ReturnTracker.NeedsReturn = false;
                    }

                    // Both are cleared so the value is not reused at a later end in this or the
                    // next member.
                    state.ReturnValue = "";
                    statementInfo.NeedsReturnBeforeEnd = false;
                }
                else if (statementInfo.ThroughReturn && state.LambdaStack.Count == 0)
                {
                    if (state.MemberInfo.IsIterator)
                        sLine = CodeTags.GetIndentation(sLine) + "yield break";
                    else if (state.ReturnValue.Length > 0)
                    {
                        int previousLineIndex = LineSearch.PreviousCodeLine(asLines, lineIndex - 1);
                        if (!CodeTags.StartsWithKeyword(asLines[previousLineIndex].Trim(), Keywords.Return, false, false))
                            CodeTags.ReplaceKeyword(ref sLine, Keywords.Return, Keywords.Return + " " + state.ReturnValue, false);
                    }
                    else
                    {
                        if (state.MemberInfo.InSub)
                            CodeTags.ReplaceKeyword(ref sLine, Keywords.Return, Keywords.Return, false);
                        else
                            CodeTags.ReplaceKeyword(ref sLine, Keywords.Return, Keywords.Return + " " + state.MemberInfo.ResultVariable, false);

                        if (state.TrackingReturn)
                            ReturnTracker.NeedsReturn = false;
                    }
                }
            }

            // InFunction is cleared only after the return handling above, so the end line still
            // counts as inside the function.
            if (statementInfo.ThroughEndFunction)
                state.MemberInfo.InFunction = false;

            if (state.MemberInfo.IsCollecting)
            {
                // While collecting, member boundary lines produce no output, and any pending loop
                // insertion is cancelled.
                if (statementInfo.ThroughEndFunction || statementInfo.ThroughEndSub || statementInfo.ThroughFunction || statementInfo.ThroughSub)
                {
                    insertLoopInside = false;
                    sLine = "ignore";
                    ignore = true;
                    return;
                }
            }
        }

        // Inside With blocks, members are qualified against the innermost With, and the line is
        // indented by Settings.IndentSize times the nesting depth. For example, 4 × 2 = 8 for two
        // nested Withs.
        if (state.WithStack.Count > 0)
        {
            WithBlock.QualifyMembers(ref sLine, state.WithStack.Peek());
            CodeTags.InsertIndentation(ref sLine, Settings.IndentSize * state.WithStack.Count);
        }

        if (lineConverted)
        {
            if (skipLine)
                lineConverted = false;
        }
    }

    /// <summary>
    /// Converts the contents of the first parenthesised group to a Boolean expression. The text
    /// between the parens is replaced only when TypeConversion reports success. For example, in "if
    /// (x)" the range after "(" of length close − open − 1 is exactly "x".
    /// </summary>
    private static void ConvertConditionToBoolean(ref string sLine)
    {
        int indexOfOpenParen = StringMatch.IndexOfChar(sLine, '(');
        int indexOfCloseParen = Parens.GetCloseParenIndex(sLine, indexOfOpenParen, ParenStyle.Round);
        if (indexOfCloseParen > -1)
        {
            string sContents = Parens.GetContents(sLine, indexOfOpenParen, indexOfCloseParen).Trim();
            string sCondition = sContents.Trim();
            if (TypeConversion.ConvertToType(ref sCondition, VariableType.Boolean))
                CodeTags.ReplaceRange(ref sLine, indexOfOpenParen + 1, indexOfCloseParen - indexOfOpenParen - 1, sCondition);
        }
    }

    /// <summary>
    /// Rewrites the first string argument of a new ResourceManager(...) call so that it is rooted
    /// at the given namespace. Only the part after the base name's last dot is kept. For example,
    /// with root "App.My.Resources" and base "\"Res.Strings\"", the root becomes "App.Properties"
    /// and the argument becomes "\"App.Properties.Strings\"".
    /// </summary>
    private static void AdjustResourceManagerBaseName(ref string sLine, string sRootNamespace)
    {
        if (StringMatch.IndexOfChar(sLine, '(') == -1)
            return;

        // A cheap text check comes first, then the short and the fully qualified constructor forms
        // are tried, each searched outside string literals.
        if (StringMatch.IndexOfString(sLine, "ResourceManager") > -1)
        {
            int indexOfNew = CodeTags.IndexOfOutsideStrings(sLine, "new ResourceManager", 0);
            if (indexOfNew == -1)
                indexOfNew = CodeTags.IndexOfOutsideStrings(sLine, "new System.Resources.ResourceManager", 0);

            if (indexOfNew > -1)
            {
                int indexOfOpenParen = StringMatch.IndexOfChar(sLine, '(', indexOfNew);
                if (indexOfOpenParen > -1)
                {
                    string sArguments = Parens.GetContents(sLine, indexOfOpenParen, ParenStyle.Round);
                    string[] asArguments = CodeTags.SplitOutsideParens(sArguments, ',', false);
                    // At least two arguments are required; a call with only a base name is left as
                    // it is.
                    if (asArguments.Length > 1)
                    {
                        string sBaseName = asArguments[0].Trim();
                        // Only literal base names, those starting with a quote, are rewritten,
                        // since the text after the dot or quote is spliced back with the closing
                        // quote intact.
                        if (sBaseName.Substring(0, 1) == "\"")
                        {
                            if (StringMatch.EndsWith(sRootNamespace, "My.Resources"))
                                sRootNamespace = sRootNamespace.Substring(0, sRootNamespace.Length - "My.Resources".Length) + "Properties";

                            string sPrefix = sRootNamespace.Length > 0 ? sRootNamespace + "." : "";
                            string sNewArguments;
                            int indexOfLastDot = StringMatch.LastIndexOfChar(sBaseName, '.');
                            if (indexOfLastDot > -1)
                                sNewArguments = "\"" + sPrefix + sBaseName.Substring(indexOfLastDot + 1);
                            else
                                sNewArguments = "\"" + sPrefix + sBaseName.Substring(1);

                            // The remaining arguments are trimmed and rejoined with ", " before
                            // the whole range between the parens is replaced.
                            for (int argIndex = 1; argIndex < asArguments.Length; argIndex++)
                                sNewArguments = sNewArguments + ", " + asArguments[argIndex].Trim();

                            int indexOfCloseParen = Parens.GetCloseParenIndex(sLine, indexOfOpenParen, ParenStyle.Round);
                            CodeTags.ReplaceRange(ref sLine, indexOfOpenParen + 1, indexOfCloseParen - indexOfOpenParen - 1, sNewArguments);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Appends a Main entry point, one indentation level deeper than sIndentation, with its body
    /// one further level in. The application-framework form adds a static MyApp field and an
    /// Application property. Its Main(string[] args) creates the startup form and calls
    /// MyApp.Run(args). The simple form runs a new startup form through Application.Run.
    /// </summary>
    private static void AppendMainMethod(StringBuilder sb, string sIndentation)
    {
        sIndentation += Indentation.Single;
        string sInner = sIndentation + Indentation.Single;

        if (StartupInfo.UsesApplicationFramework)
        {
            StringBuilder sbMembers = new StringBuilder();
            sbMembers.Append(CodeTags.NewLine + CodeTags.NewLine + sIndentation + "private static " + StartupInfo.FormName + " MyApp;");
            sbMembers.Append(CodeTags.NewLine + sIndentation + "internal static " + StartupInfo.FormName + " Application");
            sbMembers.Append(CodeTags.NewLine + sIndentation + "{");
            sbMembers.Append(CodeTags.NewLine + sInner + "get");
            sbMembers.Append(CodeTags.NewLine + sInner + "{");
            sbMembers.Append(CodeTags.NewLine + sInner + Indentation.Single + "return MyApp;");
            sbMembers.Append(CodeTags.NewLine + sInner + "}");
            sbMembers.Append(CodeTags.NewLine + sIndentation + "}");
            sbMembers.Append(CodeTags.NewLine);
            sb.Append(sbMembers.ToString());

            StringBuilder sbMain = new StringBuilder();
            sbMain.Append(CodeTags.NewLine + sIndentation + "[STAThread]");
            sbMain.Append(CodeTags.NewLine + sIndentation + "static void Main(string[] args)");
            sbMain.Append(CodeTags.NewLine + sIndentation + "{");
            // In this form the text-rendering call is always emitted, fully qualified; only the
            // simple form honours SkipTextRenderingDefault.
            sbMain.Append(CodeTags.NewLine + sInner + "System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);");
            sbMain.Append(CodeTags.NewLine + sInner + "MyApp = new " + StartupInfo.FormName + "();");
            sbMain.Append(CodeTags.NewLine + sInner + "MyApp.Run(args);");
            sbMain.Append(CodeTags.NewLine + sIndentation + "}");
            sbMain.Append(CodeTags.NewLine);
            sb.Append(sbMain.ToString());
            return;
        }

        StringBuilder sbSimpleMain = new StringBuilder();
        sbSimpleMain.Append(CodeTags.NewLine + CodeTags.NewLine + sIndentation + "[STAThread]");
        sbSimpleMain.Append(CodeTags.NewLine + sIndentation + "static void Main()");
        sbSimpleMain.Append(CodeTags.NewLine + sIndentation + "{");
        if (!ProjectSettings.SkipTextRenderingDefault)
            sbSimpleMain.Append(CodeTags.NewLine + sInner + "Application.SetCompatibleTextRenderingDefault(false);");
        sbSimpleMain.Append(CodeTags.NewLine + sInner + "Application.Run(new " + StartupInfo.FormName + "());");
        sbSimpleMain.Append(CodeTags.NewLine + sIndentation + "}");
        sbSimpleMain.Append(CodeTags.NewLine);
        sb.Append(sbSimpleMain.ToString());
    }

    /// <summary>
    /// Acts only when event handlers are recorded for the field. With none, converted stays false
    /// and both sLine and sb are untouched. Otherwise it appends an AccessedThroughProperty
    /// attribute, then the field renamed to "_" + name as a private member without WithEvents. It
    /// then appends a property whose synchronized setter detaches every handler from the old value,
    /// assigns the new value and attaches them again.
    /// </summary>
    private static void ConvertWithEventsField(ref string sLine, string sFieldName, StringBuilder sb, string sAccessModifier, out bool converted)
    {
        converted = false;

        List<EventHandlerInfo> handlers;
        ConversionData.GetEventHandlers(sFieldName, out handlers);
        if (handlers != null && handlers.Count > 0)
        {
            string sOriginalLine = sLine;
            string sIndentation = CodeTags.GetIndentation(sLine);
            string sSingle = Indentation.Single;
            // Braces wrap the handler lines when there are two or more handlers, or when
            // Options.UseBracesAlways is set; a single handler line otherwise sits directly under
            // its if.
            bool useBraces = handlers.Count > 1 || Options.UseBracesAlways;

            sb.Append(CodeTags.NewLine + sIndentation + "[System.Runtime.CompilerServices.AccessedThroughProperty(\"" + sFieldName + "\")]");

            // The backing field is made private while the property keeps the original access,
            // because the header comes from sOriginalLine. "protected internal" is replaced before
            // "protected" and "internal" so that the pair collapses into a single private.
            if (sAccessModifier != CodeTags.NormalizeKeyword(Keywords.Private))
            {
                CodeTags.ReplaceWord(ref sLine, Keywords.Public, Keywords.Private, false, false, true);
                CodeTags.ReplaceWord(ref sLine, Keywords.Protected + " " + Keywords.Internal, Keywords.Private, false, false, true);
                CodeTags.ReplaceWord(ref sLine, Keywords.Protected, Keywords.Private, false, false, true);
                CodeTags.ReplaceWord(ref sLine, Keywords.Internal, Keywords.Private, false, false, true);
            }

            string sBackingField = "_" + sFieldName;
            CodeTags.ReplaceWord(ref sLine, sFieldName, sBackingField, false, false, true);
            CodeTags.ReplaceWord(ref sLine, Keywords.WithEvents + " ", "", false, false, true);
            sb.Append(CodeTags.NewLine + sLine + ";");

            string sPropertyHeader;
            // The header is the text before the first '=', so an initializer stays only on the
            // backing field line. Without one, trailing semicolons are trimmed off.
            int indexOfEquals = StringMatch.IndexOfChar(sOriginalLine, '=');
            if (indexOfEquals > -1)
                sPropertyHeader = sOriginalLine.Substring(0, indexOfEquals).TrimEnd();
            else
                sPropertyHeader = sOriginalLine.TrimEnd(';');

            sb.Append(CodeTags.NewLine + sPropertyHeader);
            sb.Append(CodeTags.NewLine + sIndentation + "{");
            sb.Append(CodeTags.NewLine + sIndentation + sSingle + "[System.Diagnostics.DebuggerNonUserCode]");
            sb.Append(CodeTags.NewLine + sIndentation + sSingle + Keywords.Get);
            sb.Append(CodeTags.NewLine + sIndentation + sSingle + "{");
            sb.Append(CodeTags.NewLine + sIndentation + sSingle + sSingle + Keywords.Return + " " + sBackingField + ";");
            sb.Append(CodeTags.NewLine + sIndentation + sSingle + "}");
            sb.Append(CodeTags.NewLine + sIndentation + sSingle + "[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized), System.Diagnostics.DebuggerNonUserCode]");
            sb.Append(CodeTags.NewLine + sIndentation + sSingle + Keywords.Set);
            sb.Append(CodeTags.NewLine + sIndentation + sSingle + "{");

            sb.Append(CodeTags.NewLine + sIndentation + sSingle + sSingle + Keywords.If + " (" + sBackingField + " != " + Keywords.Null + ")");
            if (useBraces)
                sb.Append(CodeTags.NewLine + sIndentation + sSingle + sSingle + "{");
            foreach (EventHandlerInfo handler in handlers)
                sb.Append(CodeTags.NewLine + sIndentation + sSingle + sSingle + sSingle + sBackingField + "." + handler.EventName + " -= " + handler.HandlerName + ";");
            if (useBraces)
                sb.Append(CodeTags.NewLine + sIndentation + sSingle + sSingle + "}");

            sb.Append(CodeTags.NewLine + sIndentation + sSingle + sSingle + sBackingField + " = " + Keywords.Value + ";");

            sb.Append(CodeTags.NewLine + sIndentation + sSingle + sSingle + Keywords.If + " (" + sBackingField + " != " + Keywords.Null + ")");
            if (useBraces)
                sb.Append(CodeTags.NewLine + sIndentation + sSingle + sSingle + "{");
            foreach (EventHandlerInfo handler in handlers)
                sb.Append(CodeTags.NewLine + sIndentation + sSingle + sSingle + sSingle + sBackingField + "." + handler.EventName + " += " + handler.HandlerName + ";");
            if (useBraces)
                sb.Append(CodeTags.NewLine + sIndentation + sSingle + sSingle + "}");

            sb.Append(CodeTags.NewLine + sIndentation + sSingle + "}");
            sb.Append(CodeTags.NewLine + sIndentation + "}");

            converted = true;
        }
    }

    /// <summary>
    /// A custom event is raised through its Raise-suffixed name, with no null check. For other
    /// events, an "if (Name != null)" line is appended to sb and the line is indented one level.
    /// This is skipped when the previous line, with whitespace removed, already ends in the same
    /// check, e.g. "if(Changed!=null)".
    /// </summary>
    private static void InsertNullCheckForRaiseEvent(ref string sLine, StringBuilder sb, List<string> asLines, int lineIndex)
    {
        string sEventName = RaiseEventInfo.GetEventName(sLine.Trim());
        if (CustomEvents.IsCustomEvent(sEventName))
        {
            CodeTags.ReplaceWord(ref sLine, sEventName, sEventName + "_" + Keywords.Raise, false);
            return;
        }

        string sCheck = sEventName + "!=" + Keywords.NullLiteral + ")";
        string sParenthesizedCheck = sEventName + ")!=" + Keywords.NullLiteral + ")";
        // On the first line there is no previous line to inspect, so the check is always inserted.
        if (lineIndex == 0 ||
            (!StringMatch.EndsWith(StringMatch.RemoveWhitespace(asLines[lineIndex - 1]), sCheck) &&
             !StringMatch.EndsWith(StringMatch.RemoveWhitespace(asLines[lineIndex - 1]), sParenthesizedCheck)))
        {
            string sIndentation = CodeTags.GetIndentation(sLine);
            // Each indentation unit is turned into a tab for the inserted if line; the raise line
            // itself keeps its spaces plus one extra unit.
            sIndentation = sIndentation.Replace(Indentation.Single, "\t");
            sb.Append(CodeTags.NewLine + sIndentation + "if (" + sEventName + " != " + Keywords.NullLiteral + ")");
            sLine = Indentation.Single + sLine;
        }
    }

    /// <summary>
    /// Turns each ":=" outside strings into ":" by removing the '=' after the colon. The search
    /// resumes one character past the colon, e.g. "Foo(a:=1, b:=2)" becomes "Foo(a:1, b:2)".
    /// </summary>
    private static void ConvertNamedArguments(ref string sLine)
    {
        int index = -1;
        while ((index = CodeTags.IndexOfOutsideStrings(sLine, ":=", index + 1)) > -1)
            sLine = sLine.Remove(index + 1, 1);
    }

    /// <summary>
    /// Holds one declared name with its static and readonly flags and its type name. The
    /// constructor does not set Initializer, so it stays empty until assigned.
    /// </summary>
    private class Declaration
    {
        public bool IsStatic;
        public bool IsReadOnly;
        public string Name = "";
        public string TypeName = "";
        public string Initializer = "";

        public Declaration(string name, bool isStatic, bool isReadOnly, string typeName)
        {
            Name = name;
            IsStatic = isStatic;
            IsReadOnly = isReadOnly;
            TypeName = typeName;
        }
    }

    private class LabelInfo
    {
        public string Name;
        public bool Used;

        public LabelInfo(string name)
        {
            Name = name;
            // A new label starts out marked as used.
            Used = true;
        }
    }

    private partial class StatementInfo
    {
        /// <summary>
        /// Convert reads these flags after ConvertStatement, each marking a kind of construct seen
        /// on the line. Convert also clears NeedsReturnBeforeEnd once it has inserted the return.
        /// </summary>
        public bool ThroughClass;
        public bool ThroughStructure;
        public bool ThroughModule;
        public bool ThroughEnum;
        public bool ThroughInterface;
        public bool ThroughStatement;
        public bool ThroughReturn;
        public bool NeedsReturnBeforeEnd;
        public bool ThroughFunction;
        public bool ThroughSub;
        public bool ThroughEndFunction;
        public bool ThroughEndSub;
        public bool ThroughExitSelect;
        public bool ThroughOnError;
        public bool ThroughErrorLabel;
        public bool ThroughIf;
        public bool ThroughElse;
        public bool ThroughTry;
        public bool ThroughWhile;
        public bool ThroughEndSelect;
        public bool ThroughDirective;
        public bool ThroughUsing;
    }
}
