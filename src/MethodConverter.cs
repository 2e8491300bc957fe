class MethodConverter
{
    /// <summary>
    /// Initial value of compareMethod in ConvertToCSharp. An Option Compare line containing TEXT
    /// swaps it for the Text member, and the chosen value is passed to the Like rewrite and to
    /// ApplyCompareMethod at the end of that method.
    /// </summary>
    private const string CompareBinaryEnumValue = "Microsoft.VisualBasic.CompareMethod.Binary";
    /// <summary>
    /// Expected value of CodeConverter.DemoLinesLimitation. When the demo check in ConvertSnippet
    /// finds that the two differ, it reports a problem and returns an empty result instead of
    /// converting anything.
    /// </summary>
    private const int DemoLinesLimitation = 100;
    /// <summary>
    /// Name of the class that gets a generated Main method when it closes in ConvertToCSharp,
    /// unless PublicizeActiveClassMembers is set. Every use first checks Length &gt; 0, so an empty
    /// value turns the feature off; nothing in this class assigns it.
    /// </summary>
    internal static string ActiveClass = "";
    /// <summary>
    /// Becomes true when ConvertToCSharp meets a Main method with a body directly inside
    /// ActiveClass and not inside a structure, and it then suppresses InsertMainMethod. This class
    /// only ever sets it to true.
    /// </summary>
    internal static bool PublicizeActiveClassMembers = false;
    /// <summary>
    /// Sticky flag: each ConvertSnippet call ORs in whether its output contains the text VBCasts,
    /// so once true it stays true for every later call.
    /// </summary>
    internal static bool ActiveClassHasChildren = false;

    //Returns the indentation of the closest preceding line that holds code
    private static string PreviousLineIndent(string[] lines, int startLine)
    {
        // Walks backward and includes startLine itself, so callers pass lineIndex - 1 to leave out
        // the line being converted. With startLine -1 the loop never runs and the method returns
        // an empty indent.
        for (int lineIndex = startLine; lineIndex >= 0; lineIndex--)
        {
            // Skips blank lines, the ignore placeholder that the conversion loops write back over
            // consumed lines, and lines already turned into // comments. A brace opened for a
            // header therefore lines up with the header, not with a comment in between. The
            // placeholder test is exact and untrimmed.
            if (lines[lineIndex].Trim().Length > 0 && lines[lineIndex] != "ignore" && !lines[lineIndex].Trim().StartsWith("//"))
            {
                return StringLogicHelper.IndentSpace(lines[lineIndex]);
            }
        }
        // When no qualifying line exists, the brace goes at column zero.
        return "";
    }

    //Removes the innermost Do loop and tells whether the loop now innermost is a plain Do
    private static bool PopDoLoop(System.Collections.Stack doLoopIsPlain)
    {
        // Guards the empty stack, so a Loop with no recorded Do does not throw.
        if (doLoopIsPlain.Count > 0)
        {
            doLoopIsPlain.Pop();
        }
        // The result becomes the new inDoLoop value. Example: plain Do, then Do While, then two
        // Loop lines. The stack holds true and false; the first Loop pops false and leaves true on
        // top, so the method returns true and the outer Loop is written as an endless do-while.
        return doLoopIsPlain.Count > 0 && (bool)doLoopIsPlain.Peek();
    }

    internal static string ConvertSnippet(string realBeforeText, out int realLineCount, bool alertForDemoLimits)
    {
        // Counts lines that are blank once continuation handling is done; the total is subtracted
        // from the line count at the end.
        int ignoredLines = 0;
        System.Text.StringBuilder realAfterText = new System.Text.StringBuilder();
        string inlineComment = "";
        string realLineText = "";
        int realLineNumber = -1;
        // Queue of statements split off at ':' separators. They are consumed before the next real
        // line, and both indexes only ever move forward.
        System.Collections.ArrayList additionalText = new System.Collections.ArrayList();
        // These two record whether realLineText came from additionalText and at which index, so
        // the write-back at the top of the next iteration stores the text in the right array.
        bool additionalTextIsActive = false;
        int additionalTextLineNumber = -1;
        bool skipStructureCheck = false;
        string accessModifier = "";
        // Set by a line ending in ' _'. lastPart holds that line without its trailing underscores
        // and is prefixed to the next code line.
        bool combineWithNext = false;
        string lastPart = "";
        realLineCount = 0;

        //Remove tabs
        System.Text.StringBuilder BeforeBuilder = new System.Text.StringBuilder(realBeforeText);
        // Tabs become CodeConverter.TabMarker before any other step. This method never turns the
        // marker back into tabs.
        BeforeBuilder = BeforeBuilder.Replace("\t", CodeConverter.TabMarker);

        // Each keyword from My.NameResources is passed to NormalizeStringRepresentation over the
        // whole text before it is split into lines, so the later per-line checks see whatever form
        // that call produces.
        TypeConverter.NormalizeStringRepresentation(BeforeBuilder, My.NameResources.MustInherit);
        TypeConverter.NormalizeStringRepresentation(BeforeBuilder, My.NameResources.NotInheritable);

        //Normalize VB declaration keywords
        int ti;
        // The same set of keyword passes runs twice (ti is 1, then 2). Within each round the
        // two-word Overrides/NotOverridable pairs go before the single keywords they contain.
        for (ti = 1; ti <= 2; ti++)
        {
            TypeConverter.NormalizeStringRepresentation(BeforeBuilder, My.NameResources.Overrides + " " + My.NameResources.NotOverridable);
            TypeConverter.NormalizeStringRepresentation(BeforeBuilder, My.NameResources.NotOverridable + " " + My.NameResources.Overrides);

            TypeConverter.NormalizeStringRepresentation(BeforeBuilder, My.NameResources.Overrides);
            TypeConverter.NormalizeStringRepresentation(BeforeBuilder, My.NameResources.Overridable);
            TypeConverter.NormalizeStringRepresentation(BeforeBuilder, My.NameResources.MustOverride);
            TypeConverter.NormalizeStringRepresentation(BeforeBuilder, My.NameResources.NotOverridable);

            TypeConverter.NormalizeStringRepresentation(BeforeBuilder, My.NameResources.Shadows);
            TypeConverter.NormalizeStringRepresentation(BeforeBuilder, My.NameResources.Shared);
            TypeConverter.NormalizeStringRepresentation(BeforeBuilder, My.NameResources.ReadOnly);

            TypeConverter.NormalizeStringRepresentation(BeforeBuilder, My.NameResources.WriteOnly);
            TypeConverter.NormalizeStringRepresentation(BeforeBuilder, My.NameResources.Custom);
        }
        // Split is on '\n' only. The '\r' of CRLF text stays on each line and is trimmed per line
        // after the placeholder check.
        realBeforeText = BeforeBuilder.ToString();

        //Split before lines
        string[] BeforeLines = realBeforeText.Split('\n');

        //BEGIN CONVERSION
        if (alertForDemoLimits && StatementConverter.EditionType == ProgramEdition.Demo)
        {
            // The constant here and CodeConverter's value must match. Any mismatch stops
            // conversion with a reported problem and an empty result.
            if (CodeConverter.DemoLinesLimitation != DemoLinesLimitation)
            {
                My.NameResources.DemoProblemEncountered(My.NameResources.DemoLimitationEdition);
                return "";
            }

            // The limit counts raw split lines, including blanks, comments and continued lines. A
            // 100-line text that ends with '\n' splits into 101 pieces and is refused; the same
            // text without the final newline gives exactly 100 pieces and passes.
            if (BeforeLines.Length > CodeConverter.DemoLinesLimitation)
            {
                // The notice object is created and not kept, and conversion stops with an empty
                // result.
                new NoticeForm("The Demo Edition of Instant C# doesn't allow conversion of snippets with more than " + CodeConverter.DemoLinesLimitation + " lines at a time.");
                return "";
            }
        }

        // Runs while real lines or queued lines remain. Queued lines always go first, so a
        // statement split off at ':' is converted right after its source line and before the next
        // real line. A queued line that holds another ':' queues its own remainder the same way.
        while (realLineNumber < BeforeLines.Length - 1 || additionalTextLineNumber < additionalText.Count - 1)
        {
            StatementTracker.CheckForPreemptiveErrorOpportunity();
            try
            {
                //Store the previous line back where it came from
                if (realLineNumber > -1)
                {
                    // Writes the previous iteration's final text back into its source array. This
                    // also runs after a continue, which is how a continued line is replaced by the
                    // ignore placeholder.
                    if (additionalTextIsActive)
                    {
                        additionalText[additionalTextLineNumber] = realLineText;
                    }
                    else
                    {
                        BeforeLines[realLineNumber] = realLineText;
                    }
                }

                if (additionalTextLineNumber < additionalText.Count - 1)
                {
                    additionalTextIsActive = true;
                    additionalTextLineNumber += 1;
                    realLineText = additionalText[additionalTextLineNumber].ToString();
                }
                else
                {
                    additionalTextIsActive = false;
                    realLineNumber += 1;
                    realLineText = BeforeLines[realLineNumber];
                }

                // Placeholders produce no output and are not counted as blank lines.
                if (realLineText == "ignore")
                {
                    continue;
                }

                realLineText = realLineText.TrimEnd('\r');
                // OldStatement is what the catch block writes out if this line fails. It is
                // refreshed again once continuation joining is done.
                StatementTracker.OldStatement = realLineText;

                skipStructureCheck = false;

                // VB comment lines (a leading apostrophe, or REM plus a space in any case) go to
                // CommentComment and skip the declaration scan. They leave combineWithNext
                // untouched, so a comment between a continued line and its next line keeps the
                // join pending: the next code line is still appended to lastPart.
                if (realLineText.Trim().StartsWith("'") || realLineText.Trim().ToUpper().StartsWith("REM "))
                {
                    TypeConverter.CommentComment(ref realLineText);
                    skipStructureCheck = true;
                }
                else
                {
                    if (combineWithNext)
                    {
                        // Joins the pending part with the trimmed current line. Example: '    x =
                        // a + _' followed by '        b' gives lastPart '    x = a + ' and the
                        // joined line '    x = a + b', which keeps the first line's indent.
                        realLineText = lastPart + realLineText.Trim();
                        combineWithNext = false;
                    }

                    // Comparison normalizing runs on the joined text, before the continuation
                    // test.
                    StringLogicHelper.NormalizeComparison(ref realLineText);

                    if (realLineText.Trim().EndsWith("_"))
                    {
                        // Only a space before the underscore marks a continuation, so an
                        // identifier that merely ends in '_' is left alone.
                        if (realLineText.Trim().EndsWith(" _"))
                        {
                            combineWithNext = true;
                            lastPart = realLineText.TrimEnd('_');
                            // The placeholder replaces this line in BeforeLines at the next
                            // write-back, and continue skips all output for it. Its text reappears
                            // joined to the next line.
                            realLineText = "ignore";
                            continue;
                        }
                        if (realLineText.Trim() == "_")
                        {
                            // A lone underscore becomes an empty line and is then counted as
                            // blank.
                            realLineText = "";
                        }
                    }

                    StatementTracker.OldStatement = realLineText;

                    // Blank lines are still written out as empty lines below, but they are left
                    // out of realLineCount.
                    if (realLineText.Trim().Length == 0)
                    {
                        skipStructureCheck = true;
                        ignoredLines++;
                    }
                    else
                    {
                        // The end-of-line comment is removed before the ':' scan, so a colon
                        // inside it cannot split the statement. It is re-appended after the line
                        // as ' //' plus its text.
                        CodeConverter.ExtractEndOfLineComment(ref realLineText, out inlineComment);

                        // Finds the first ':' that is not inside a string literal.
                        int wrongDecAssignPos = StringLogicHelper.IndexOfFirstNotInString(realLineText, ":", 0);
                        // Splits only when the colon is past the first character, the line does
                        // not end with ':' (a label), no Assembly: attribute target is present,
                        // and the next chunk after the colon is not '=' (a named argument written
                        // with :=). Example: '    x = 1 : y = 2' becomes '    x = 1' and queues '
                        // y = 2', while 'f(a:=1)' is untouched.
                        if (wrongDecAssignPos > 0 && !realLineText.Trim().EndsWith(":") && StringLogicHelper.IndexOfFirstNotInString(realLineText, "Assembly:", 0) == -1 && StringLogicHelper.IndexOfFirstNotInString(realLineText, "Assembly :", 0) == -1 && StringLogicHelper.NextCharChunk(realLineText, wrongDecAssignPos + 1) != "=")
                        { //Move the statement following a ':' separator to a line of its own
                            string tempAssign = realLineText.Substring(wrongDecAssignPos + 1).Trim();
                            realLineText = realLineText.Substring(0, wrongDecAssignPos).TrimEnd(' ');
                            // The queued remainder takes the indent of the first part.
                            additionalText.Add(StringLogicHelper.IndentSpace(realLineText) + tempAssign);
                        }

                        // Lines starting with '<' are attributes and lines starting with '#' are
                        // directives. Neither goes through the declaration scan, and only other
                        // code lines reach CatchOperatorsWithExceptions.
                        if (realLineText.Trim().StartsWith("<"))
                        {
                            skipStructureCheck = true;
                        }
                        else if (realLineText.Trim().StartsWith("#"))
                        {
                            TypeConverter.CatchDirectiveComment(ref realLineText);
                            skipStructureCheck = true;
                        }
                        else
                        {
                            TypeConverter.CatchOperatorsWithExceptions(ref realLineText);
                        }
                    }
                }

                // Registers the names of non-private structures, delegates and enums in
                // ClassTracker, comparing the access modifier in upper case against the Private
                // keyword. Private declarations and classes are not recorded.
                if (!skipStructureCheck)
                {
                    //Record the names of non-private types declared in the snippet
                    accessModifier = StatementConverter.ExtractAccessModifier(realLineText);
                    if (StatementConverter.IsStructureDeclaration(accessModifier, realLineText.Trim().ToUpper()))
                    {
                        if (accessModifier.ToUpper() != My.NameResources.Private.ToUpper())
                        {
                            ClassTracker.AddStructure(StatementConverter.ExtractStructureName(realLineText));
                        }
                    }
                    else if (StatementConverter.IsDelegateDeclaration(accessModifier, realLineText.Trim().ToUpper()))
                    {
                        if (accessModifier.ToUpper() != My.NameResources.Private.ToUpper())
                        {
                            ClassTracker.AddDelegate(StatementConverter.ExtractDelegateName(realLineText));
                        }
                    }
                    else if (StatementConverter.IsEnumDeclaration(accessModifier, realLineText.Trim().ToUpper()) && accessModifier.ToUpper() != My.NameResources.Private.ToUpper())
                    {
                        ClassTracker.AddEnum(StatementConverter.ExtractEnumName(realLineText));
                    }
                }

                // Pending notes are written before the line they refer to.
                StatementTracker.AppendPendingNotes(realAfterText);
                // Every line, blank or not, gets a leading line break, so the result starts with
                // one.
                realAfterText.Append(StringLogicHelper.LineBreak + realLineText);

                if (!string.IsNullOrEmpty(inlineComment))
                {
                    realAfterText.Append(" //" + inlineComment);
                    inlineComment = "";
                }
            }
            catch
            {
                //Line cannot be converted at all
                realAfterText.Append(StringLogicHelper.LineBreak + "//INSTANT C# TODO TASK: The following line could not be converted:");
                StatementTracker.RecordIssue(StatementTracker.WarnLevel.ToDo);
                realAfterText.Append(StringLogicHelper.LineBreak + StatementTracker.OldStatement);
            }
        }

        //Escape backslashes within strings
        int pos = -2;
        // Visits each backslash from left to right. A backslash is doubled when IsStartOfString is
        // true and IsEndOfString false at its position, because Visual Basic literals have no
        // escape sequences while C# ones do; for example the literal "C:\dir" becomes "C:\\dir".
        // The search resumes two characters past the match, stepping over the inserted pair.
        while (pos + 2 <= realAfterText.Length && (pos = realAfterText.ToString().IndexOf(@"\", pos + 2)) > 0)
        {
            if (StringLogicHelper.IsStartOfString(realAfterText.ToString(), pos) && !StringLogicHelper.IsEndOfString(realAfterText.ToString(), pos))
            {
                StringLogicHelper.ReplaceRange(realAfterText, pos, 1, @"\\");
            }
        }

        // Every Exit For, Exit Do, Exit While and Exit Try form becomes break. The replacement
        // works on the whole joined text after the line pass.
        StringLogicHelper.ReplaceCS(realAfterText, My.NameResources.ExitFor, My.NameResources.Break, false);
        StringLogicHelper.ReplaceCS(realAfterText, My.NameResources.ExitDo, My.NameResources.Break, false);
        StringLogicHelper.ReplaceCS(realAfterText, My.NameResources.ExitWhile, My.NameResources.Break, false);
        StringLogicHelper.ReplaceCS(realAfterText, My.NameResources.ExitTry, My.NameResources.Break, false);

        // The proper-case spellings of New, True, False and Return are replaced by the resource
        // spellings, and Nothing by the Null resource, as whole words.
        StringLogicHelper.ReplaceWord(realAfterText, StringLogicHelper.ProperCase(My.NameResources.New), My.NameResources.New, true);
        StringLogicHelper.ReplaceWord(realAfterText, StringLogicHelper.ProperCase(My.NameResources.True), My.NameResources.True, true);
        StringLogicHelper.ReplaceWord(realAfterText, StringLogicHelper.ProperCase(My.NameResources.False), My.NameResources.False, true);
        StringLogicHelper.ReplaceWord(realAfterText, My.NameResources.Nothing, My.NameResources.Null, false);
        StringLogicHelper.ReplaceWord(realAfterText, StringLogicHelper.ProperCase(My.NameResources.Return), My.NameResources.Return, true);

        // Normalizes reversed or spaced relational operators, for example 'a =< b' to 'a <= b' and
        // 'a > = b' to 'a >= b', then tightens the spacing around parentheses and commas.
        StringLogicHelper.ReplaceCS(realAfterText, "=<", "<=", true);
        StringLogicHelper.ReplaceCS(realAfterText, "=>", ">=", true);
        StringLogicHelper.ReplaceCS(realAfterText, "< =", "<=", true);
        StringLogicHelper.ReplaceCS(realAfterText, "> =", ">=", true);
        StringLogicHelper.ReplaceCS(realAfterText, ") (", ")(", true);
        StringLogicHelper.ReplaceCS(realAfterText, "( ", "(", true);
        StringLogicHelper.ReplaceCS(realAfterText, " )", ")", true);
        StringLogicHelper.ReplaceCS(realAfterText, " ,", ",", true);
        // Overloads followed by a space is dropped, and Me and MyBase become this and base as
        // whole words.
        StringLogicHelper.ReplaceWord(realAfterText, My.NameResources.Overloads + " ", "", false);
        StringLogicHelper.ReplaceWord(realAfterText, "Me", "this", false);
        StringLogicHelper.ReplaceWord(realAfterText, "MyBase", "base", false);
        // The ' =New ' form is fixed before the bare '=New ' form, and both end up as ' = New '.
        StringLogicHelper.ReplaceCS(realAfterText, " =" + My.NameResources.New + " ", " = " + My.NameResources.New + " ", false);
        StringLogicHelper.ReplaceCS(realAfterText, "=" + My.NameResources.New + " ", " = " + My.NameResources.New + " ", false);
        // These two rules make sure a space follows '=' before the Value resource.
        StringLogicHelper.ReplaceCS(realAfterText, "= " + My.NameResources.Value, "= " + My.NameResources.Value, false);
        StringLogicHelper.ReplaceCS(realAfterText, "=" + My.NameResources.Value, "= " + My.NameResources.Value, false);
        // The form with parentheses must come first. 'New Collection()' becomes 'New
        // Microsoft.VisualBasic.Collection()', which no longer contains 'New Collection', so the
        // second rule only qualifies the bare 'New Collection' form and adds its parentheses.
        StringLogicHelper.ReplaceCS(realAfterText, My.NameResources.New + " Collection()", My.NameResources.New + " Microsoft.VisualBasic.Collection()", false);
        StringLogicHelper.ReplaceCS(realAfterText, My.NameResources.New + " Collection", My.NameResources.New + " Microsoft.VisualBasic.Collection()", false);

        //Change all casts in the required finalized way
        TypeConverter.FinalizeCasts(realAfterText);

        // FinalizeCasts runs first. Then each Visual Basic conversion function is passed to
        // ConvertCastFunction by name, one call per function.
        TypeConverter.ConvertCastFunction(realAfterText, "CLng");
        TypeConverter.ConvertCastFunction(realAfterText, "CInt");
        TypeConverter.ConvertCastFunction(realAfterText, "CShort");
        TypeConverter.ConvertCastFunction(realAfterText, "CStr");
        TypeConverter.ConvertCastFunction(realAfterText, "CBool");
        TypeConverter.ConvertCastFunction(realAfterText, "CDbl");
        TypeConverter.ConvertCastFunction(realAfterText, "CDec");
        TypeConverter.ConvertCastFunction(realAfterText, "CSng");
        TypeConverter.ConvertCastFunction(realAfterText, "CChar");
        TypeConverter.ConvertCastFunction(realAfterText, "CDate");
        TypeConverter.ConvertCastFunction(realAfterText, "CByte");

        string tempString = realAfterText.ToString();
        // Checked on the fully rewritten text, after the cast conversions.
        ActiveClassHasChildren = ActiveClassHasChildren || tempString.IndexOf("VBCasts") >= 0;
        // The ^ operator is rewritten as a System.Math.Pow call on the finished string.
        TypeConverter.PromoteSimpleOperatorPrecedence(ref tempString, "^", "System.Math.Pow", "", true);

        // Example: 12 split pieces with 3 blank lines give realLineCount 9. Continued lines and
        // comment lines still count.
        realLineCount = BeforeLines.Length - ignoredLines;
        return tempString;
    }

    /// <summary>
    /// Converts a whole document in one forward pass over its lines and returns the C# text. Each
    /// line is classified in a fixed order: comments, Option statements, blanks, attributes,
    /// directives, block statements from ConvertBlockStatement, then declarations and statements.
    /// It is rewritten in place and appended to newCode with braces, a semicolon or a break, as the
    /// flags set along the way require. Converted text is written back into lines, so look-behind
    /// helpers see C# for earlier lines while later lines are still unconverted.
    /// </summary>
    internal static string ConvertToCSharp(string oldFullDocParam)
    {
        System.Text.StringBuilder newCode = new System.Text.StringBuilder();
        bool attributeFound = false;
        string attributeText = "";
        // Event subscriptions built from Handles clauses. They are inserted when a class closes,
        // or after the loop if a member position is still open.
        System.Collections.ArrayList handlerWireups = new System.Collections.ArrayList();
        // Position in newCode just past the end of an InitializeComponent method, or -1. It is
        // passed to InsertHandlerWireups and reset when a class closes.
        int initializeComponentEnd = -1;
        // True between a Select line and its first Case, so the first Case gets neither a
        // preceding break nor a closing brace.
        bool firstCase = false;
        // selectIsIfElse gets one entry per open Select. selectExpressions and selectIndents get
        // entries only for Selects converted to if-else, so the three stacks are not always the
        // same height.
        System.Collections.Stack selectIsIfElse = new System.Collections.Stack();
        System.Collections.Stack selectExpressions = new System.Collections.Stack();
        System.Collections.Stack selectIndents = new System.Collections.Stack();
        string line = "";
        int lineIndex = -1;
        // Queue of generated lines: split declarations, split statements, single-line If bodies,
        // handler setup and return-variable declarations. They are consumed before the next source
        // line.
        System.Collections.ArrayList additionalLines = new System.Collections.ArrayList();
        bool readingAdditional = false;
        int additionalLineIndex = -1;
        // Per-line output flags. openBrace adds '{' after the line at its indent;
        // openBraceAtPreviousIndent and closeBrace add a brace before it; needsSemicolon adds ';';
        // needsBreak adds a break before it. Each flag is cleared once its text is written.
        bool openBrace = false;
        bool openBraceAtPreviousIndent = false;
        bool closeBrace = false;
        bool needsSemicolon = false;
        bool needsBreak = false;
        // Stack of class and structure names. The top names constructors and destructors and is
        // the owner used for module member registration; interfaces and enums are not pushed.
        System.Collections.Stack typeNames = new System.Collections.Stack();
        // The *Started flags mark the declaration line itself. After that line is written they
        // turn into the matching header or body state, so header handling begins with the next
        // line.
        bool classStarted = false;
        bool inClassHeader = false;
        bool isModule = false;
        bool structureStarted = false;
        bool inStructureHeader = false;
        bool inStructure = false;
        bool enumStarted = false;
        bool inEnum = false;
        bool interfaceStarted = false;
        bool inInterfaceHeader = false;
        bool inInterface = false;
        string methodName = "";
        // Return handling for the current Function: whether it returns a value, its type, whether
        // the function name was assigned as a variable, and the temporary variable's name and
        // declaration text.
        bool hasReturnValue = false;
        string returnType = "";
        bool returnVariableUsed = false;
        string returnVariableName = "";
        string returnVariableDeclaration = "";
        bool hasOptionalParameters = false;
        bool isDllImport = false;
        // Error-handler state: whether the current method uses On Error handling, whether the
        // catch block has been opened at the first handler label, and the labels named by On Error
        // GoTo.
        bool usesErrorHandler = false;
        bool errorHandlerBlockOpened = false;
        System.Collections.ArrayList errorHandlerLabels = new System.Collections.ArrayList();
        string accessModifier = "";
        bool classEnded = false;
        bool otherTypeEnded = false;
        bool interfaceEnded = false;
        // Stack of With targets. The top one is applied to every line inside the block.
        System.Collections.Stack withTargets = new System.Collections.Stack();
        bool baseListStarted = false;
        bool interfaceInheritsStarted = false;
        bool inMethod = false;
        // Set after a constructor header. The opening brace, plus any comment or blank lines, is
        // held back until the first body line shows whether a base or this constructor call
        // follows.
        bool constructorPending = false;
        string pendingHeaderText = "";
        string inlineComment = "";
        bool handled = false;
        // Count of open For and For Each loops. A Next line is treated as a loop end only while
        // the count is above zero.
        int forLoopDepth = 0;
        bool methodEnded = false;
        System.Collections.ArrayList staticLocalDeclarations = new System.Collections.ArrayList();
        // Position in newCode where the first method-body line of the current type begins, or -1.
        // Static locals, handler wire-ups and a generated Main are inserted relative to it.
        int firstMemberPosition = -1;
        string declaredVariableName = "";
        bool inDoLoop = false;
        // One entry per open Do: true for a plain Do, false for Do While or Do Until. inDoLoop
        // mirrors the top entry.
        System.Collections.Stack doLoopIsPlain = new System.Collections.Stack();
        string compareMethod = CompareBinaryEnumValue;
        // Alias given to the Visual Basic runtime namespace by an Imports line. It is passed to
        // every function and constant conversion.
        string vbNamespaceAlias = "";
        // Option statements are recognized only until the first other non-blank code line.
        bool optionsChecked = false;
        bool functionsConverted;
        bool statementConverted, exitFunction, endFunction, needsReturnVariable, exitSelect;

        // Resets file and local tracking and the temporary-variable counter for a fresh document.
        // It then collects methods from all lines before any line is converted, ahead of the
        // FindMethod lookups in the loop.
        ClassTracker.Clear(ClassTracker.Scope.File);
        ClassTracker.Clear(ClassTracker.Scope.Local);
        ClassTracker.TempVariableCounter = 0;

        string fullDoc = oldFullDocParam;
        string[] lines = fullDoc.Split('\n');
        ClassTracker.CollectMethods(lines);

        // Same queue order as ConvertSnippet: queued lines first, then the next source line.
        while (lineIndex < lines.Length - 1 || additionalLineIndex < additionalLines.Count - 1)
        {
            StatementTracker.CheckForPreemptiveErrorOpportunity();
            // Reset for each line, so ConvertFunctions runs at most once on it.
            functionsConverted = false;
            try
            {
                //Store the previous line back where it came from
                if (lineIndex > -1)
                {
                    // Writes the finished text of the previous line back. Later look-behind calls
                    // such as PreviousCodeLine and PreviousLineIndent read these converted lines,
                    // which is why the return check below compares against the C# return keyword.
                    if (readingAdditional)
                    {
                        additionalLines[additionalLineIndex] = line;
                    }
                    else
                    {
                        lines[lineIndex] = line;
                    }
                }

                if (additionalLineIndex < additionalLines.Count - 1)
                {
                    readingAdditional = true;
                    additionalLineIndex++;
                    line = additionalLines[additionalLineIndex].ToString();
                }
                else
                {
                    readingAdditional = false;
                    lineIndex++;
                    line = lines[lineIndex];
                }

                // Placeholder lines are skipped and produce no output.
                if (line == "ignore")
                {
                    continue;
                }

                line = line.TrimEnd('\r');
                StatementTracker.OldStatement = line;
                handled = false;
                attributeFound = false;
                attributeText = "";

                if (line.Trim().StartsWith("//"))
                {
                    // While a type header or constructor is still open, comments are held in
                    // pendingHeaderText. Base-list text is appended straight onto the end of
                    // newCode and must stay on the header line, so the held text is written only
                    // once the header closes.
                    if (inClassHeader || inStructureHeader || inInterfaceHeader || constructorPending)
                    {
                        pendingHeaderText = pendingHeaderText + StringLogicHelper.LineBreak + line;
                        line = "ignore";
                        continue;
                    }
                    handled = true;
                }
                else
                {
                    if (!optionsChecked)
                    {
                        // Explicit and Strict lines are dropped. Compare lines are dropped too,
                        // after choosing Text when the line contains TEXT; otherwise the binary
                        // default stays. Other Option lines fall through to normal conversion.
                        if (line.Trim().ToUpper().StartsWith("OPTION "))
                        {
                            if (line.Trim().ToUpper().StartsWith("OPTION EXPLICIT") || line.Trim().ToUpper().StartsWith("OPTION STRICT"))
                            {
                                line = "ignore";
                                continue;
                            }
                            if (line.Trim().ToUpper().StartsWith("OPTION COMPARE"))
                            {
                                if (line.ToUpper().IndexOf("TEXT") >= 0)
                                {
                                    compareMethod = "Microsoft.VisualBasic.CompareMethod.Text";
                                }
                                line = "ignore";
                                continue;
                            }
                        }
                        else if (line.Trim().Length > 0)
                        {
                            // The first non-blank line that is not an Option statement ends the
                            // Option check. Comment lines never reach here, so they do not end it.
                            optionsChecked = true;
                        }
                    }

                    // Enum members are separated by commas added later, not ended by semicolons.
                    if (inEnum)
                    {
                        needsSemicolon = false;
                    }
                    else
                    {
                        needsSemicolon = true;
                    }

                    if (line.Trim().Length == 0)
                    {
                        // Blank lines inside an open header are held as line breaks, for the same
                        // reason as comments.
                        if (inClassHeader || inStructureHeader || inInterfaceHeader || constructorPending)
                        {
                            pendingHeaderText += StringLogicHelper.LineBreak;
                            line = "ignore";
                            continue;
                        }
                        needsSemicolon = false;
                        handled = true;
                    }
                    else
                    {
                        CodeConverter.ExtractTrailingComment(ref line, out inlineComment);
                        CodeConverter.NormalizeSymbols(ref line);
                        TypeConverter.CommentHandleClause(ref line);

                        // The attribute text is removed from the line and written on its own line
                        // before the statement. DllImport found anywhere past the first character
                        // marks the coming method as external. If nothing remains, the attribute
                        // itself becomes the line and needs no semicolon.
                        if (line.Trim().StartsWith("<"))
                        {
                            attributeFound = true;
                            CodeConverter.ExtractAttributes(ref line, ref attributeText);
                            if (attributeText.ToUpper().IndexOf("DLLIMPORT") > 0)
                            {
                                isDllImport = true;
                            }
                            if (line.Length == 0)
                            {
                                line = attributeText;
                                attributeFound = false;
                                attributeText = "";
                                handled = true;
                                needsSemicolon = false;
                            }
                            StatementTracker.OldStatement = line;
                        }

                        if (!handled)
                        {
                            // Directive lines get no semicolon. A directive inside an open class
                            // header ends that header: held text is flushed and the brace is
                            // placed at the previous code line's indent.
                            if (line.Trim().StartsWith("#"))
                            {
                                needsSemicolon = false;
                                handled = true;
                                if (inClassHeader)
                                {
                                    inClassHeader = false;
                                    baseListStarted = false;
                                    openBraceAtPreviousIndent = true;
                                    newCode.Append(pendingHeaderText);
                                    pendingHeaderText = "";
                                }
                            }
                            else
                            {
                                // Every flag passed by ref is cleared first, so only the ones
                                // ConvertBlockStatement sets for this line take effect.
                                statementConverted = false;
                                methodEnded = false;
                                classEnded = false;
                                otherTypeEnded = false;
                                interfaceEnded = false;
                                exitFunction = false;
                                endFunction = false;
                                needsReturnVariable = false;
                                exitSelect = false;
                                TypeConverter.ConvertBlockStatement(ref line, ref statementConverted, ref inStructure, ref inEnum, ref inInterface, ref classEnded, ref otherTypeEnded, ref methodEnded, ref endFunction, ref needsSemicolon, ref openBrace, ref closeBrace, ref exitFunction, ref needsReturnVariable, ref exitSelect, ref interfaceEnded);

                                if (statementConverted)
                                {
                                    handled = true;
                                    if (exitSelect)
                                    {
                                        if ((bool)selectIsIfElse.Peek())
                                        {
                                            StatementTracker.AddNote(StatementTracker.WarnLevel.ToDo, "The following 'Exit Select' statement must be manually converted since the original 'Select' statement was not converted to a C# 'switch' statement");
                                        }
                                        else
                                        {
                                            StringLogicHelper.ReplaceInstructed(ref line, My.NameResources.ExitSelect, My.NameResources.Break, false);
                                        }
                                    }
                                    else if (needsReturnVariable && returnVariableDeclaration.Length > 0)
                                    {
                                        // When a block statement asks for the return variable and
                                        // a declaration exists, the declaration is queued as the
                                        // next line to convert.
                                        additionalLines.Add(CodeConverter.TabMarker + returnVariableDeclaration);
                                    }
                                    else if (methodEnded)
                                    {
                                        // Method end clears local tracking. An external method has
                                        // no body, so its end line is dropped and its flags are
                                        // reset.
                                        ClassTracker.Clear(ClassTracker.Scope.Local);
                                        if (isDllImport)
                                        {
                                            line = "ignore";
                                            isDllImport = false;
                                            inMethod = false;
                                            methodEnded = false;
                                            continue;
                                        }
                                        if (constructorPending)
                                        {
                                            // A constructor whose body had no lines still needs
                                            // its held text and opening brace before the closing
                                            // one.
                                            constructorPending = false;
                                            openBraceAtPreviousIndent = true;
                                            newCode.Append(pendingHeaderText);
                                            pendingHeaderText = "";
                                        }
                                        if (usesErrorHandler && errorHandlerBlockOpened)
                                        {
                                            // Prepends two closing braces, one for the current
                                            // handler's if block and one for the catch block
                                            // opened at the first handler label, ahead of the
                                            // method's own closing line. With the queued Try, the
                                            // method ends up shaped as try { body } catch { if
                                            // (ActiveErrorHandler == "L") { handler } }.
                                            line = "}" + StringLogicHelper.LineBreak + "}" + StringLogicHelper.LineBreak + line;
                                            usesErrorHandler = false;
                                            errorHandlerBlockOpened = false;
                                        }
                                    }
                                    else if (interfaceEnded)
                                    {
                                        // If the interface ends while still in its header, the
                                        // line is left unhandled so the header-finishing branch
                                        // below runs.
                                        if (inInterfaceHeader)
                                        {
                                            handled = false;
                                        }
                                    }

                                    if (hasReturnValue)
                                    {
                                        // End Function when the function name was used as a
                                        // variable: 'return Name_temp;' is inserted before the
                                        // closing brace, unless the previous converted line
                                        // already starts with the return keyword. Return state is
                                        // then cleared for the next method.
                                        if (endFunction)
                                        {
                                            if (returnVariableUsed)
                                            {
                                                int previousLine = StatementConverter.PreviousCodeLine(lines, lineIndex - 1);
                                                if (!lines[previousLine].Trim().StartsWith(My.NameResources.Return))
                                                {
                                                    string returnStatement = CodeConverter.TabMarker + My.NameResources.Return + " " + returnVariableName + ";" + StringLogicHelper.LineBreak + line;
                                                    StringLogicHelper.ReplaceInstructed(ref line, "}", returnStatement, false);
                                                }
                                                returnVariableUsed = false;
                                            }
                                            returnVariableName = "";
                                            hasReturnValue = false;
                                            returnType = "";
                                            endFunction = false;
                                        }
                                        else if (exitFunction)
                                        {
                                            // Exit Function gains a value: the temporary variable
                                            // when it is in use, otherwise DefaultValueOf the
                                            // return type.
                                            if (returnVariableUsed)
                                            {
                                                int previousLine = StatementConverter.PreviousCodeLine(lines, lineIndex - 1);
                                                if (!lines[previousLine].Trim().StartsWith(My.NameResources.Return))
                                                {
                                                    StringLogicHelper.ReplaceInstructed(ref line, My.NameResources.Return, My.NameResources.Return + " " + returnVariableName, false);
                                                }
                                            }
                                            else
                                            {
                                                string defaultValue = StatementConverter.DefaultValueOf(returnType);
                                                StringLogicHelper.ReplaceInstructed(ref line, My.NameResources.Return, My.NameResources.Return + " " + defaultValue, false);
                                            }
                                        }
                                    }
                                }
                                else if (line.Trim().ToUpper() == My.NameResources.EndSelect.ToUpper())
                                {
                                    // End Select closes the block. For an if-else Select the
                                    // expression and indent entries are popped; for a switch,
                                    // needsBreak puts a break before this closing brace so the
                                    // last case ends.
                                    handled = true;
                                    StringLogicHelper.ReplaceInstructed(ref line, My.NameResources.EndSelect, "}", false);
                                    needsSemicolon = false;
                                    if (selectIsIfElse.Count > 0)
                                    {
                                        if ((bool)selectIsIfElse.Peek())
                                        {
                                            if (selectExpressions.Count > 0)
                                            {
                                                selectExpressions.Pop();
                                            }
                                            if (selectIndents.Count > 0)
                                            {
                                                selectIndents.Pop();
                                            }
                                        }
                                        else
                                        {
                                            needsBreak = true;
                                        }
                                        selectIsIfElse.Pop();
                                    }
                                }

                                if (withTargets.Count > 0)
                                {
                                    CodeConverter.ApplyWithTarget(ref line, withTargets.Peek().ToString());
                                    if (line.Substring(0, Options.TabSize * withTargets.Count).Trim().Length == 0)
                                    {
                                        line = line.Remove(0, Options.TabSize * withTargets.Count);
                                    }
                                }
                            }
                        }
                    }
                }

                if (!handled)
                {
                    // Extracted once for all the declaration checks below.
                    accessModifier = StatementConverter.ExtractAccessModifier(line);

                    if (constructorPending)
                    {
                        //Finish constructor declarations that call another constructor
                        constructorPending = false;
                        openBraceAtPreviousIndent = true;
                        // The first body line after a constructor header decides the initializer.
                        // A Base.New call becomes ' : base(...)' appended to the header, with '()'
                        // added when the call had no argument list, and the call line is dropped.
                        // Because continue skips the brace step, openBraceAtPreviousIndent stays
                        // set and the next line writes '{' at the header's indent.
                        if (StringLogicHelper.IndexOfFirstNotInString(line, My.NameResources.Base + "." + My.NameResources.New, 0) >= 0)
                        {
                            string baseCall = StringLogicHelper.CSMidTrim(line.Trim(), My.NameResources.Base + "." + My.NameResources.New, My.NameResources.Base, false);
                            if (!baseCall.EndsWith(")"))
                            {
                                baseCall += "()";
                            }
                            newCode.Append(" : " + baseCall);
                            newCode.Append(pendingHeaderText);
                            pendingHeaderText = "";
                            line = "ignore";
                            continue;
                        }
                        // A This.New call is turned into a ' : this(...)' initializer the same
                        // way.
                        if (StringLogicHelper.IndexOfFirstNotInString(line, My.NameResources.This + "." + My.NameResources.New, 0) >= 0)
                        {
                            string thisCall = StringLogicHelper.CSMidTrim(line.Trim(), My.NameResources.This + "." + My.NameResources.New, My.NameResources.This, false);
                            if (!thisCall.EndsWith(")"))
                            {
                                thisCall += "()";
                            }
                            newCode.Append(" : " + thisCall);
                            newCode.Append(pendingHeaderText);
                            pendingHeaderText = "";
                            line = "ignore";
                            continue;
                        }
                        // No initializer: the held text is written and the brace goes before this
                        // line.
                        newCode.Append(pendingHeaderText);
                        pendingHeaderText = "";
                    }
                    else if (inInterfaceHeader)
                    {
                        //Finish interface declarations
                        if (line.Trim().ToUpper().StartsWith(My.NameResources.Inherits.ToUpper() + " "))
                        {
                            // Each Inherits line extends the interface's base list on the header
                            // line. The first opens the list with ':' and later ones add ', ' and
                            // their name, so two Inherits lines end as one list.
                            if (interfaceInheritsStarted)
                            {
                                newCode.Append(", " + StringLogicHelper.CSMidTrim(line.Trim(), My.NameResources.Inherits + " ", "", false));
                            }
                            else
                            {
                                newCode.Append(" " + StringLogicHelper.CSMidTrim(line.Trim(), My.NameResources.Inherits + " ", ": ", false));
                            }
                            interfaceInheritsStarted = true;
                            line = "ignore";
                            continue;
                        }
                        // Any other line closes the header. The interface body starts unless the
                        // interface also ended on this line.
                        inInterfaceHeader = false;
                        openBraceAtPreviousIndent = true;
                        if (!interfaceEnded)
                        {
                            inInterface = true;
                            interfaceInheritsStarted = false;
                        }
                        newCode.Append(pendingHeaderText);
                        pendingHeaderText = "";
                    }
                    else if (inClassHeader || inStructureHeader)
                    {
                        //Finish class and structure declarations
                        if (line.Trim().ToUpper().StartsWith(My.NameResources.Implements.ToUpper() + " ") || line.Trim().ToUpper().StartsWith(My.NameResources.Inherits.ToUpper() + " "))
                        {
                            string catchToken = "";
                            if (line.Trim().ToUpper().StartsWith(My.NameResources.Implements.ToUpper() + " "))
                            {
                                catchToken = My.NameResources.Implements;
                            }
                            else
                            {
                                catchToken = My.NameResources.Inherits;
                            }

                            if (baseListStarted)
                            {
                                newCode.Append(", " + StringLogicHelper.CSMidTrim(line.Trim(), catchToken + " ", "", false));
                            }
                            else
                            {
                                newCode.Append(" " + StringLogicHelper.CSMidTrim(line.Trim(), catchToken + " ", ": ", false));
                            }
                            baseListStarted = true;
                            line = "ignore";
                            continue;
                        }
                        inClassHeader = false;
                        inStructureHeader = false;
                        baseListStarted = false;
                        openBraceAtPreviousIndent = true;
                        newCode.Append(pendingHeaderText);
                        pendingHeaderText = "";
                    }

                    if (StatementConverter.IsMustOverrideDeclaration(line))
                    {
                        // MustOverride members get a signature only. A property line holding
                        // 'get;' or 'set;' and no parenthesis gets no extra semicolon, and return
                        // state is cleared because there is no body.
                        hasReturnValue = false;
                        returnType = "";
                        string returnAttributes = "";
                        hasOptionalParameters = false;
                        TypeConverter.ConvertMethodSignature(accessModifier, ref line, false, ref hasReturnValue, ref returnType, ref returnAttributes, false, inStructure, ref hasOptionalParameters);
                        if (line.IndexOf(My.NameResources.Get + ";") != -1 || line.IndexOf(My.NameResources.Set + ";") != -1)
                        {
                            int parenthesisPos = line.IndexOf("(");
                            if (parenthesisPos == -1)
                            {
                                needsSemicolon = false;
                            }
                        }
                        hasReturnValue = false;
                        returnType = "";
                        hasOptionalParameters = false;
                    }
                    else if (StatementConverter.IsDelegateDeclaration(accessModifier, line.Trim().ToUpper()))
                    {
                        // Delegate signatures are converted like methods and keep their semicolon;
                        // return state is cleared afterwards.
                        hasReturnValue = false;
                        returnType = "";
                        string returnAttributes = "";
                        hasOptionalParameters = false;
                        TypeConverter.ConvertMethodSignature(accessModifier, ref line, false, ref hasReturnValue, ref returnType, ref returnAttributes, false, inStructure, ref hasOptionalParameters);
                        hasReturnValue = false;
                        returnType = "";
                        hasOptionalParameters = false;
                    }
                    else if (inInterface)
                    {
                        // Interface members use the interface form of the signature conversion,
                        // with the same accessor rule as MustOverride members.
                        hasReturnValue = false;
                        returnType = "";
                        string returnAttributes = "";
                        hasOptionalParameters = false;
                        TypeConverter.ConvertMethodSignature(accessModifier, ref line, true, ref hasReturnValue, ref returnType, ref returnAttributes, false, inStructure, ref hasOptionalParameters);
                        if (line.IndexOf(My.NameResources.Get + ";") != -1 || line.IndexOf(My.NameResources.Set + ";") != -1)
                        {
                            int parenthesisPos = line.IndexOf("(");
                            if (parenthesisPos == -1)
                            {
                                needsSemicolon = false;
                            }
                        }
                        hasReturnValue = false;
                        returnType = "";
                        hasOptionalParameters = false;
                    }
                    else if (StatementConverter.IsDeclareStatement(line.Trim().ToUpper()))
                    {
                        string declaredName = "";
                        // Declare statements become external declarations. Non-private ones in a
                        // module and outside a structure are also registered as module methods
                        // under the module name, and every one is recorded as a declared method.
                        TypeConverter.ConvertDeclareStatement(accessModifier, ref line, ref declaredName);
                        if (isModule && typeNames.Peek().ToString().Length > 0 && accessModifier.ToUpper() != My.NameResources.Private.ToUpper() && !inStructure && declaredName.Length > 0)
                        {
                            ClassTracker.AddModuleMethod(declaredName, typeNames.Peek().ToString());
                        }
                        ClassTracker.AddDeclaredMethod(accessModifier, declaredName, StatementTracker.OldStatement);
                    }
                    else if (StatementConverter.IsMethodDeclaration(accessModifier, line.Trim().ToUpper()))
                    {
                        inMethod = true;
                        // Looks ahead in the lines to see whether this method uses On Error
                        // handling. If so, a handler variable declaration and a Try line are
                        // queued so they are converted as the first body lines.
                        usesErrorHandler = StatementConverter.UsesErrorHandler(lines, lineIndex);
                        if (usesErrorHandler)
                        {
                            errorHandlerLabels.Clear();
                            errorHandlerBlockOpened = false;
                            string handlerDeclaration = CodeConverter.TabMarker + My.NameResources.Dim + " ActiveErrorHandler " + My.NameResources.As + " string";
                            additionalLines.Add(handlerDeclaration);
                            additionalLines.Add(My.NameResources.Try);
                        }

                        // External methods end with ';' because they have no body; others open a
                        // brace instead.
                        if (isDllImport)
                        {
                            needsSemicolon = true;
                        }
                        else
                        {
                            needsSemicolon = false;
                        }

                        //Add empty parentheses to methods declared without a parameter list
                        int asPos = line.ToUpper().IndexOf(" " + My.NameResources.As.ToUpper() + " ");
                        // Methods declared without a parameter list get '()' before ' As ' or at
                        // the end. OldStatement gets the same change so that name extraction and
                        // overload creation agree. Example: 'Function Count As Integer' becomes
                        // 'Function Count() As Integer'.
                        if (line.IndexOf("(") == -1 || asPos != -1 && asPos < line.IndexOf("("))
                        {
                            if (asPos != -1)
                            {
                                line = line.Insert(asPos, "()");
                                StatementTracker.OldStatement = StatementTracker.OldStatement.Insert(asPos, "()");
                            }
                            else
                            {
                                line += "()";
                                StatementTracker.OldStatement += "()";
                            }
                        }

                        int implementsPos = 0;
                        // An Implements clause is cut off and access is widened to public, because
                        // C# implicit interface members must be public. Protected Friend is tested
                        // before Friend and Protected so the two-word modifier is replaced whole.
                        // Example: 'Private Sub Run() Implements IJob.Run' becomes 'Public Sub
                        // Run()'.
                        if ((implementsPos = StringLogicHelper.IndexOfFirstNotInString(line, My.NameResources.Implements + " ", 0)) > 0)
                        {
                            if (Options.NoteInterfaceImplementations)
                            {
                                StatementTracker.AddNote(StatementTracker.WarnLevel.Note, "This method implements an interface method");
                            }
                            StatementTracker.CommitNotes();
                            line = line.Substring(0, implementsPos).TrimEnd(' ');
                            if (line.Trim().ToUpper().StartsWith(My.NameResources.Private.ToUpper() + " "))
                            {
                                StringLogicHelper.ReplaceInstructed(ref line, My.NameResources.Private + " ", My.NameResources.Public + " ", false);
                            }
                            else if (line.Trim().ToUpper().StartsWith(My.NameResources.Protected.ToUpper() + " " + My.NameResources.Friend.ToUpper() + " "))
                            {
                                StringLogicHelper.ReplaceInstructed(ref line, My.NameResources.Protected + " " + My.NameResources.Friend + " ", My.NameResources.Public + " ", false);
                            }
                            else if (line.Trim().ToUpper().StartsWith(My.NameResources.Friend.ToUpper() + " "))
                            {
                                StringLogicHelper.ReplaceInstructed(ref line, My.NameResources.Friend + " ", My.NameResources.Public + " ", false);
                            }
                            else if (line.Trim().ToUpper().StartsWith(My.NameResources.Protected.ToUpper() + " "))
                            {
                                StringLogicHelper.ReplaceInstructed(ref line, My.NameResources.Protected + " ", My.NameResources.Public + " ", false);
                            }
                        }

                        bool hasHandles = false;
                        string handledEvents = "";
                        int handlesPos = 0;
                        // A Handles clause is removed and its event list kept; skipping
                        // Handles.Length + 2 covers the spaces on both sides. Example: '...
                        // Handles B.Click, C.Click' leaves 'B.Click, C.Click'.
                        if ((handlesPos = StringLogicHelper.IndexOfFirstNotInString(line, " " + My.NameResources.Handles + " ", 0)) > 0)
                        {
                            handledEvents = line.Substring(handlesPos + My.NameResources.Handles.Length + 2).Trim();
                            line = line.Substring(0, handlesPos).TrimEnd(' ');
                            hasHandles = true;
                        }

                        string finalizeDeclaration = My.NameResources.Protected + " overrides sub finalize";
                        int finalizePos = StringLogicHelper.IndexOfFirstNotInString(line, finalizeDeclaration, 0);
                        if (finalizePos >= 0)
                        {
                            if (typeNames.Count > 0)
                            {
                                StringLogicHelper.ReplaceInstructed(ref line, finalizeDeclaration, "~" + typeNames.Peek().ToString(), false);
                            }
                            else
                            {
                                StringLogicHelper.ReplaceInstructed(ref line, finalizeDeclaration, "~ <class name>", false);
                                StatementTracker.AddNote(StatementTracker.WarnLevel.ToDo, "This method is a destructor, but no class name was found");
                            }
                        }
                        else
                        {
                            returnType = "";
                            string returnAttributes = "";
                            hasReturnValue = false;
                            hasOptionalParameters = false;
                            // Every other method gets a full signature conversion. Return
                            // attributes are written on the line above behind a '[return: '
                            // prefix, with their first character dropped.
                            TypeConverter.ConvertMethodSignature(accessModifier, ref line, false, ref hasReturnValue, ref returnType, ref returnAttributes, isModule, inStructure, ref hasOptionalParameters);
                            if (hasReturnValue && returnAttributes.Length > 0)
                            {
                                newCode.Append(StringLogicHelper.LineBreak + StringLogicHelper.IndentSpace(line) + "[return: " + returnAttributes.Substring(1));
                            }
                            if (hasOptionalParameters)
                            {
                                StatementTracker.AddNote(StatementTracker.WarnLevel.Note, "C# does not support optional parameters. Overloaded method(s) are created above.");
                                StatementTracker.CommitNotes();
                            }
                        }

                        // After signature conversion a Sub New reads as a void method called New.
                        // It is renamed to the enclosing type and its brace is held back until the
                        // first body line is seen. Other non-external methods open their brace
                        // right after the header.
                        if (StringLogicHelper.IndexOfFirstNotInString(line, " " + My.NameResources.Void + " " + My.NameResources.New, 0) >= 0)
                        {
                            constructorPending = true;
                            if (typeNames.Count == 0)
                            {
                                StringLogicHelper.ReplaceInstructed(ref line, " " + My.NameResources.Void + " " + My.NameResources.New, " <class name>", false);
                                StatementTracker.AddNote(StatementTracker.WarnLevel.ToDo, "This method is a constructor, but no class name was found");
                            }
                            else
                            {
                                StringLogicHelper.ReplaceInstructed(ref line, " " + My.NameResources.Void + " " + My.NameResources.New, " " + typeNames.Peek().ToString(), false);
                            }
                        }
                        else
                        {
                            constructorPending = false;
                            if (!isDllImport)
                            {
                                openBrace = true;
                            }
                        }

                        StringLogicHelper.ReplaceInstructed(ref line, My.NameResources.Shadows + " ", My.NameResources.New + " ", false);
                        // The name comes from the source statement, not the converted line. A Main
                        // with a body directly in ActiveClass means the class already has an entry
                        // point.
                        methodName = StatementConverter.ExtractMethodName(StatementTracker.OldStatement);
                        bool hasNoBody = StatementConverter.IsBodylessMethod(StatementTracker.OldStatement);
                        if (!hasNoBody && ActiveClass.Length > 0 && typeNames.Count > 0 && ActiveClass == typeNames.Peek().ToString() && methodName.ToUpper() == My.NameResources.Main.ToUpper() && !inStructure)
                        {
                            PublicizeActiveClassMembers = true;
                        }

                        returnVariableUsed = false;
                        returnVariableDeclaration = "";
                        if (hasReturnValue)
                        {
                            // Example: a Function Total gets the variable Total_temp. It is
                            // declared, with an initializer when DefaultValueOf returns one, only
                            // when the function name is used as a variable in the body; bodiless
                            // methods keep the text but queue nothing.
                            returnVariableName = methodName + "_temp";
                            if (StatementConverter.UsesFunctionNameAsVariable(lines, methodName, lineIndex))
                            {
                                string initialValue = StatementConverter.DefaultValueOf(returnType);
                                if (initialValue.Length > 0)
                                {
                                    initialValue = " = " + initialValue;
                                }
                                returnVariableDeclaration = CodeConverter.TabMarker + returnType + " " + returnVariableName + initialValue;
                                if (!hasNoBody)
                                {
                                    additionalLines.Add(returnVariableDeclaration);
                                }
                            }
                        }

                        if (hasHandles)
                        {
                            string handlerType = StatementConverter.EventHandlerType(true, line);
                            string wireup = "";
                            string[] events = handledEvents.Split(',');
                            // Page_Init becomes an OnInit override. With exactly two parameters
                            // the first is removed, a base.OnInit(e) call is queued as the first
                            // body line, and no subscriptions are created.
                            if (methodName.ToUpper() == "PAGE_INIT")
                            {
                                methodName = "OnInit";
                                StringLogicHelper.ReplaceInstructed(ref line, "private void Page_Init", "override protected void OnInit", false);
                                int parenthesisPos = line.IndexOf("(");
                                string parameters = StringLogicHelper.ContentsWithinParentheses(line, parenthesisPos);
                                string[] parameterList = StringLogicHelper.SplitNotInString(parameters, ',');
                                if (parameterList.Length == 2)
                                {
                                    StringLogicHelper.ReplaceInstructed(ref line, parameterList[0], "", false);
                                    line = line.Replace("(,", "(");
                                    line = line.Replace("( ", "(");
                                }
                                additionalLines.Add(CodeConverter.TabMarker + "base.OnInit(e)");
                            }
                            else
                            {
                                // Each non-empty event name yields 'event += new T(method);',
                                // where T is the handler type, and a Page_Load handling base.Load
                                // subscribes to this.Load instead. Example: B.Click with handler
                                // B_Click gives 'B.Click += new T(B_Click);'.
                                for (int eventIndex = 0; eventIndex < events.Length; eventIndex++)
                                {
                                    if (events[eventIndex].Trim().Length > 0)
                                    {
                                        if (methodName.ToUpper() == "PAGE_LOAD" && events[eventIndex].Trim().ToUpper() == "BASE.LOAD")
                                        {
                                            events[eventIndex] = "this.Load";
                                        }
                                        wireup = events[eventIndex].Trim() + " += " + My.NameResources.New + " " + handlerType + "(" + methodName + ");";
                                        handlerWireups.Add(wireup);
                                    }
                                }
                                if (Options.NoteEventHandlers)
                                {
                                    StatementTracker.AddNote(StatementTracker.WarnLevel.Note, "This method is an event handler");
                                }
                            }
                            StatementTracker.CommitNotes();
                        }

                        // When the recorded signature has fewer required parameters than total
                        // ones, overloads are written into newCode before this header; 1 required
                        // of 3 triggers it, equal counts do not. Constructors are skipped here.
                        if (methodName.Length > 0 && !constructorPending)
                        {
                            ClassTracker.MethodSignature signature = ClassTracker.FindMethod(methodName);
                            if (signature.RequiredParameterCount < signature.ParameterCount)
                            {
                                CodeConverter.CreateOverloads(line, StatementTracker.OldStatement, signature, newCode, StringLogicHelper.IndentSpace(line));
                            }
                        }

                        // Non-private methods of a module, outside a structure, are registered
                        // under the module name in ClassTracker.
                        if (isModule && typeNames.Peek().ToString().Length > 0 && accessModifier.ToUpper() != My.NameResources.Private.ToUpper() && !inStructure && methodName.Length > 0)
                        {
                            ClassTracker.AddModuleMethod(methodName, typeNames.Peek().ToString());
                        }

                        if (isDllImport)
                        {
                            // extern goes after the first word, so a line starting with public
                            // becomes 'public extern ...'.
                            string firstWord = StringLogicHelper.WordAt(line, 0);
                            StringLogicHelper.ReplaceInstructed(ref line, firstWord, firstWord + " extern", false);
                        }
                    }
                    else if (StatementConverter.IsClassDeclaration(accessModifier, line.Trim().ToUpper()))
                    {
                        // The class name is pushed before the declaration is converted. isModule
                        // is set through the ref argument, and the inline comment is discarded.
                        classStarted = true;
                        inMethod = false;
                        inlineComment = "";
                        typeNames.Push(StatementConverter.ExtractClassName(line));
                        TypeConverter.ConvertClassDeclaration(accessModifier, ref line, ref isModule);
                        needsSemicolon = false;
                    }
                    else if (StatementConverter.IsStructureDeclaration(accessModifier, line.Trim().ToUpper()))
                    {
                        structureStarted = true;
                        inMethod = false;
                        inlineComment = "";
                        // The structure name is pushed only after the module check, so Peek there
                        // still returns the enclosing type.
                        string structureName = StatementConverter.ExtractStructureName(line);
                        TypeConverter.ConvertStructureDeclaration(accessModifier, ref line);
                        needsSemicolon = false;
                        if (isModule && typeNames.Peek().ToString().Length > 0 && accessModifier.ToUpper() != My.NameResources.Private.ToUpper() && !inStructure && structureName.Length > 0)
                        {
                            ClassTracker.AddModuleStructure(structureName, typeNames.Peek().ToString());
                        }
                        typeNames.Push(structureName);
                    }
                    else if (inEnum && line.Trim().Length > 0)
                    {
                        // Enum members get a comma unless the next code line, taken from the
                        // source lines, is End Enum. Example: members A and B followed by End Enum
                        // give 'A,' and 'B'.
                        int nextCodeLine = StatementConverter.NextCodeLine(lines, lineIndex + 1);
                        if (nextCodeLine != -1 && !lines[nextCodeLine].Trim().ToUpper().StartsWith(My.NameResources.EndEnum.ToUpper()))
                        {
                            line += ",";
                        }
                    }
                    else if (StatementConverter.IsInterfaceDeclaration(accessModifier, line.Trim().ToUpper()))
                    {
                        interfaceStarted = true;
                        inlineComment = "";
                        TypeConverter.ConvertInterfaceDeclaration(accessModifier, ref line);
                        needsSemicolon = false;
                    }
                    else if (StatementConverter.IsEnumDeclaration(accessModifier, line.Trim().ToUpper()))
                    {
                        enumStarted = true;
                        string enumName = StatementConverter.ExtractEnumName(line);
                        TypeConverter.ConvertEnumDeclaration(accessModifier, ref line);
                        // Enums open their brace at once, unlike classes, structures and
                        // interfaces, which wait for their header to close.
                        openBrace = true;
                        needsSemicolon = false;
                        if (isModule && typeNames.Peek().ToString().Length > 0 && accessModifier.ToUpper() != My.NameResources.Private.ToUpper() && !inStructure && enumName.Length > 0)
                        {
                            ClassTracker.AddModuleEnum(enumName, typeNames.Peek().ToString());
                        }
                    }
                    else if (StatementConverter.IsEventDeclaration(accessModifier, line.Trim().ToUpper()))
                    {
                        TypeConverter.ConvertEventDeclaration(accessModifier, ref line);
                    }
                    else if (!inMethod && (accessModifier.Length > 0 || line.Trim().ToUpper().StartsWith(My.NameResources.Shadows.ToUpper()) || line.Trim().ToUpper().StartsWith(My.NameResources.Shared.ToUpper()) || line.Trim().ToUpper().StartsWith(My.NameResources.ReadOnly.ToUpper())))
                    {
                        //Field declarations
                        CodeConverter.SplitMultipleDeclarations(accessModifier, ref line, additionalLines);
                        // Field declarations: several names on one line are first split into
                        // queued lines. A non-private field of a module outside a structure is
                        // registered under the module name.
                        string typeName;
                        if (typeNames.Count > 0)
                        {
                            typeName = typeNames.Peek().ToString();
                        }
                        else
                        {
                            typeName = "";
                        }
                        TypeConverter.ConvertVariableDeclaration(accessModifier, ref line, true, inStructure, isModule, ref declaredVariableName, lines, lineIndex, typeName, false);
                        if (isModule && typeName.Length > 0 && accessModifier.ToUpper() != My.NameResources.Private.ToUpper() && !inStructure && declaredVariableName.Length > 0)
                        {
                            ClassTracker.AddModuleField(declaredVariableName, typeName);
                        }
                    }
                    else if (line.Trim().ToUpper().StartsWith("IMPORTS "))
                    {
                        // Imports becomes using. An import of the Visual Basic runtime namespace
                        // is dropped; when it has an alias such as 'VB = ...', the word before '='
                        // is kept as vbNamespaceAlias.
                        line = line.Trim();
                        StringLogicHelper.ReplaceInstructed(ref line, "Imports ", "using ", false);
                        if (line.ToUpper().EndsWith("MICROSOFT.VISUALBASIC"))
                        {
                            int equalsPos = line.IndexOf("=");
                            if (equalsPos > -1)
                            {
                                vbNamespaceAlias = StringLogicHelper.PreviousWord(line, equalsPos - 1);
                            }
                            line = "ignore";
                            continue;
                        }
                    }
                    else if (line.Trim().ToUpper().StartsWith("NAMESPACE "))
                    {
                        // Namespace opens a brace and ends without a semicolon.
                        StringLogicHelper.ReplaceInstructed(ref line, "Namespace ", "namespace ", false);
                        openBrace = true;
                        needsSemicolon = false;
                    }
                    else
                    {
                        // Any other line is taken as a statement inside a method body.
                        inMethod = true;
                        bool isLocalDeclaration = false;
                        // Dim lines are split and converted as locals. A variable that serves as
                        // the loop variable of a later For Each is commented out, since foreach
                        // declares it in its header.
                        if (line.Trim().ToUpper().StartsWith(My.NameResources.Dim.ToUpper() + " "))
                        {
                            isLocalDeclaration = true;
                            CodeConverter.SplitMultipleDeclarations(accessModifier, ref line, additionalLines);
                            TypeConverter.ConvertVariableDeclaration(accessModifier, ref line, false, false, isModule, ref declaredVariableName, lines, lineIndex, "", false);
                            if (StatementConverter.IsForEachVariable(declaredVariableName, lines, lineIndex))
                            {
                                line = "//" + line;
                                StatementTracker.AddNote(StatementTracker.WarnLevel.Note, "Commented this declaration since looping variables in 'foreach' loops are declared in the 'foreach' header in C#");
                            }
                        }

                        if (!isLocalDeclaration)
                        {
                            if (line.Trim().ToUpper().StartsWith(My.NameResources.Const.ToUpper() + " "))
                            {
                                TypeConverter.ConvertVariableDeclaration(accessModifier, ref line, false, false, isModule, ref declaredVariableName, lines, lineIndex, "", false);
                            }
                            else
                            {
                                // Several statements on one line are split into queued lines. In a
                                // Function, assignments to the function name become assignments to
                                // the return variable.
                                CodeConverter.SplitStatements(ref line, additionalLines);
                                if (hasReturnValue && methodName.Length > 0)
                                {
                                    CodeConverter.ReplaceFunctionNameAssignment(lines, ref line, lineIndex, methodName, returnVariableName, ref returnVariableUsed);
                                }
                                if (StringLogicHelper.IndexOfFirstNotInString(line, My.NameResources.New + " ", 0) > 0)
                                {
                                    TypeConverter.ConvertObjectCreation(ref line);
                                }

                                if (line.Trim().ToUpper().StartsWith("CALL "))
                                {
                                    StringLogicHelper.ReplaceInstructed(ref line, "Call ", "", false);
                                }
                                else if (line.Trim().ToUpper().StartsWith("SYNCLOCK "))
                                {
                                    // The lock target is cut from the line and then placed into
                                    // the keyword: '    SyncLock obj' becomes '    SyncLock ' and
                                    // then '    lock(obj)', followed by an opened brace.
                                    int syncLockPos = line.ToUpper().IndexOf("SYNCLOCK");
                                    string lockTarget = line.Substring(syncLockPos + "SYNCLOCK".Length).Trim();
                                    StringLogicHelper.ReplaceInstructed(ref line, lockTarget, "", false);
                                    StringLogicHelper.ReplaceInstructed(ref line, "SyncLock ", "lock(" + lockTarget + ")", false);
                                    openBrace = true;
                                    needsSemicolon = false;
                                }
                                else if (line.Trim().ToUpper().StartsWith("END SYNCLOCK"))
                                {
                                    StringLogicHelper.ReplaceInstructed(ref line, "End SyncLock", "}", false);
                                    needsSemicolon = false;
                                }
                                else if (line.Trim().ToUpper().StartsWith(My.NameResources.If.ToUpper() + " ") || line.Trim().ToUpper().StartsWith(My.NameResources.ElseSpaceIf.ToUpper() + " ") || line.Trim().ToUpper().StartsWith(My.NameResources.ElseIf.ToUpper() + " "))
                                {
                                    int thenPos = 0;
                                    string singleLineStatement = "";
                                    // An If without Then gets one appended. A single-line If is
                                    // split: the statement after Then is queued one tab deeper and
                                    // followed by a queued End If, so 'If x Then y = 1' becomes
                                    // 'If x Then' plus queued lines for 'y = 1' and 'End If'. An
                                    // ElseIf also closes the previous branch's brace first.
                                    if (StringLogicHelper.IndexOfFirstNotInString(line, My.NameResources.Then, 0) == -1)
                                    {
                                        line = line + " " + My.NameResources.Then;
                                    }
                                    else if (!line.Trim().ToUpper().EndsWith(" " + My.NameResources.Then.ToUpper()))
                                    {
                                        //Split single-line If statements into a block
                                        thenPos = StringLogicHelper.IndexOfFirstNotInString(line, " " + My.NameResources.Then, 0);
                                        // thenPos points at the space before Then, so the
                                        // statement starts after that space, the keyword and one
                                        // more space.
                                        singleLineStatement = line.Substring(thenPos + 2 + My.NameResources.Then.Length).Trim();
                                        line = line.Substring(0, thenPos + 1 + My.NameResources.Then.Length);
                                        string indent = StringLogicHelper.IndentSpace(line);
                                        additionalLines.Add(indent + CodeConverter.TabMarker + singleLineStatement);
                                        additionalLines.Add(indent + My.NameResources.EndIf);
                                    }

                                    if (line.Trim().ToUpper().StartsWith(My.NameResources.If.ToUpper() + " "))
                                    {
                                        TypeConverter.ConvertIf(ref line);
                                    }
                                    else
                                    {
                                        TypeConverter.ConvertElseIf(ref line);
                                        closeBrace = true;
                                    }
                                    openBrace = true;
                                    needsSemicolon = false;
                                }
                                else if (line.Trim().ToUpper().StartsWith(My.NameResources.For.ToUpper() + " " + My.NameResources.Each.ToUpper() + " "))
                                {
                                    // forLoopDepth counts open loops so that Next is recognized
                                    // only inside one.
                                    forLoopDepth++;
                                    TypeConverter.ConvertForEach(lines, lineIndex, ref line);
                                    openBrace = true;
                                    needsSemicolon = false;
                                }
                                else if (line.Trim().ToUpper().StartsWith(My.NameResources.For.ToUpper() + " "))
                                {
                                    forLoopDepth++;
                                    string counterType = "";
                                    string endExpression = "";
                                    // When ConvertFor reports an end expression E, a temporary is
                                    // declared on the line above and every whole-word E in the
                                    // header is replaced by it, because a VB For reads its limit
                                    // only once. Example: with E = n and counter 1, 'int ForTemp1
                                    // = n;' is written and the header uses ForTemp1; the type
                                    // falls back to the Int resource.
                                    TypeConverter.ConvertFor(ref line, ref counterType, ref endExpression);
                                    if (endExpression.Length > 0)
                                    {
                                        StatementTracker.AddNote(StatementTracker.WarnLevel.Note, "The ending condition of VB 'For' loops is tested only on entry to the loop. Instant C# has created a temporary variable in order to use the initial value of " + endExpression + " for every iteration:");
                                        ClassTracker.TempVariableCounter++;
                                        string tempName = StringLogicHelper.ProperCase(My.NameResources.For) + "Temp" + ClassTracker.TempVariableCounter.ToString();
                                        if (counterType.Length == 0)
                                        {
                                            counterType = My.NameResources.Int;
                                        }
                                        string tempDeclaration = StringLogicHelper.LineBreak + StringLogicHelper.IndentSpace(line) + counterType + " " + tempName + " = " + endExpression + ";";
                                        line = System.Text.RegularExpressions.Regex.Replace(line, @"(?<!\w)" + System.Text.RegularExpressions.Regex.Escape(endExpression) + @"(?!\w)", tempName);
                                        newCode.Append(tempDeclaration);
                                    }
                                    openBrace = true;
                                    needsSemicolon = false;
                                }
                                else if (forLoopDepth > 0 && (line.Trim().ToUpper().StartsWith(My.NameResources.Next.ToUpper() + " ") || line.Trim().ToUpper() == My.NameResources.Next.ToUpper()))
                                {
                                    // 'Next' and 'Next i' both become '}'. Anything after the
                                    // brace is cut, so the loop variable disappears.
                                    if (line.Trim().ToUpper() == My.NameResources.Next.ToUpper())
                                    {
                                        StringLogicHelper.ReplaceInstructed(ref line, My.NameResources.Next, "}", false);
                                    }
                                    else
                                    {
                                        StringLogicHelper.ReplaceInstructed(ref line, My.NameResources.Next, "}", false);
                                        int bracePos = line.IndexOf("}");
                                        line = line.Substring(0, bracePos + 1);
                                    }
                                    forLoopDepth--;
                                    needsSemicolon = false;
                                }
                                else if (line.Trim().ToUpper().StartsWith(My.NameResources.DoWhile.ToUpper()) || line.Trim().ToUpper().StartsWith(My.NameResources.While.ToUpper() + " ") || line.Trim().ToUpper().StartsWith(My.NameResources.DoUntil.ToUpper()))
                                {
                                    // Do While and Do Until push a non-plain entry. A While...End
                                    // While line also reaches this branch but pushes nothing,
                                    // since its end is not a Loop line.
                                    if (!line.Trim().ToUpper().StartsWith(My.NameResources.While.ToUpper() + " "))
                                    {
                                        doLoopIsPlain.Push(false);
                                        inDoLoop = false;
                                    }
                                    TypeConverter.ConvertWhileLoop(ref line);
                                    openBrace = true;
                                    needsSemicolon = false;
                                }
                                else if (line.Trim().ToUpper() == My.NameResources.Do.ToUpper())
                                {
                                    StringLogicHelper.ReplaceInstructed(ref line, My.NameResources.Do, My.NameResources.Do, false);
                                    openBrace = true;
                                    needsSemicolon = false;
                                    // A plain Do pushes true, so its Loop becomes an endless
                                    // do-while.
                                    doLoopIsPlain.Push(true);
                                    inDoLoop = true;
                                }
                                else if (line.Trim().ToUpper() == My.NameResources.Loop.ToUpper())
                                {
                                    // A Loop closing a plain Do becomes '} while (true);',
                                    // otherwise a bare '}'. PopDoLoop then restores inDoLoop for
                                    // the enclosing Do.
                                    if (inDoLoop)
                                    {
                                        string endlessLoopEnd = "} " + My.NameResources.While + " (" + My.NameResources.True + ");";
                                        StringLogicHelper.ReplaceInstructed(ref line, My.NameResources.Loop, endlessLoopEnd, false);
                                        inDoLoop = false;
                                    }
                                    else
                                    {
                                        StringLogicHelper.ReplaceInstructed(ref line, My.NameResources.Loop, "}", false);
                                    }
                                    needsSemicolon = false;
                                    inDoLoop = PopDoLoop(doLoopIsPlain);
                                }
                                else if (line.Trim().ToUpper().StartsWith(My.NameResources.LoopUntil.ToUpper()))
                                {
                                    // Loop Until and Loop While end a Do, and its entry is popped
                                    // the same way.
                                    TypeConverter.ConvertLoopUntil(ref line);
                                    inDoLoop = PopDoLoop(doLoopIsPlain);
                                }
                                else if (line.Trim().ToUpper().StartsWith(My.NameResources.LoopWhile.ToUpper()))
                                {
                                    TypeConverter.ConvertLoopWhile(ref line);
                                    inDoLoop = PopDoLoop(doLoopIsPlain);
                                }
                                else if (line.Trim().ToUpper().StartsWith(My.NameResources.Select.ToUpper() + " "))
                                {
                                    string selectExpression = "";
                                    // SelectNeedsIfElse decides from the following lines whether
                                    // the Select can become a switch. As if-else, the expression
                                    // (with the With target applied) and the indent are pushed and
                                    // the Select line is commented out; otherwise it becomes a
                                    // switch with a brace.
                                    bool asIfElse = StatementConverter.SelectNeedsIfElse(line, lines, lineIndex, out selectExpression);
                                    selectIsIfElse.Push(asIfElse);
                                    if (asIfElse)
                                    {
                                        if (withTargets.Count > 0)
                                        {
                                            CodeConverter.ApplyWithTarget(ref selectExpression, withTargets.Peek().ToString());
                                        }
                                        selectExpressions.Push(selectExpression);
                                        selectIndents.Push(StringLogicHelper.IndentSpace(line));
                                        if (Options.NoteSelectConversions)
                                        {
                                            StatementTracker.AddNote(StatementTracker.WarnLevel.Note, "The following VB 'Select Case' included range-type or non-constant 'Case' expressions and was converted to C# 'if-else' logic:");
                                        }
                                        line = "//" + StatementTracker.OldStatement;
                                    }
                                    else
                                    {
                                        TypeConverter.ConvertSelect(ref line);
                                        openBrace = true;
                                    }
                                    needsSemicolon = false;
                                    firstCase = true;
                                }
                                else if (line.Trim().ToUpper().StartsWith(My.NameResources.Case.ToUpper() + " "))
                                {
                                    // In if-else mode each Case becomes an if or else-if on the
                                    // saved expression, and every Case after the first closes the
                                    // previous block. In switch mode each Case after the first
                                    // gets a break before it.
                                    if ((bool)selectIsIfElse.Peek())
                                    {
                                        StatementTracker.CommitNotes();
                                        TypeConverter.ConvertCaseToIf(ref line, selectExpressions.Peek().ToString(), firstCase, selectIndents.Peek().ToString());
                                        openBrace = true;
                                        if (!firstCase)
                                        {
                                            closeBrace = true;
                                        }
                                    }
                                    else
                                    {
                                        TypeConverter.ConvertCase(ref line);
                                        if (!firstCase)
                                        {
                                            needsBreak = true;
                                        }
                                    }
                                    needsSemicolon = false;
                                    firstCase = false;
                                }
                                else if (line.Trim().ToUpper().StartsWith(My.NameResources.Catch.ToUpper() + " ") || line.Trim().ToUpper() == My.NameResources.Catch.ToUpper())
                                {
                                    // Catch closes the try block and opens its own.
                                    TypeConverter.ConvertCatch(ref line);
                                    closeBrace = true;
                                    openBrace = true;
                                    needsSemicolon = false;
                                }
                                else if (line.Trim().ToUpper().StartsWith(My.NameResources.Throw.ToUpper() + " ") || line.Trim().ToUpper() == My.NameResources.Throw.ToUpper())
                                {
                                    StringLogicHelper.ReplaceInstructed(ref line, My.NameResources.Throw, My.NameResources.Throw, false);
                                }
                                else if (line.Trim().ToUpper().StartsWith("WHEN "))
                                {
                                    StatementTracker.AddNote(StatementTracker.WarnLevel.ToDo, "No C# equivalent to 'When'");
                                    line = "//" + StatementTracker.OldStatement;
                                    needsSemicolon = false;
                                }
                                else if (line.Trim().ToUpper().StartsWith(My.NameResources.With.ToUpper() + " "))
                                {
                                    // With and End With lines are dropped; Substring(5) skips
                                    // 'With ' to reach the target.
                                    withTargets.Push(line.Trim().Substring(5).Trim());
                                    line = "ignore";
                                    continue;
                                }
                                else if (line.Trim().ToUpper().StartsWith(My.NameResources.EndWith.ToUpper()))
                                {
                                    if (withTargets.Count > 0)
                                    {
                                        withTargets.Pop();
                                    }
                                    line = "ignore";
                                    continue;
                                }
                                else if (line.Trim().ToUpper().StartsWith(My.NameResources.Static.ToUpper() + " "))
                                {
                                    // Static locals move to class level as private fields. Each
                                    // distinct converted text is stored once and inserted at
                                    // firstMemberPosition when the type closes, and the source
                                    // line stays as a comment.
                                    CodeConverter.SplitMultipleDeclarations(My.NameResources.Static, ref line, additionalLines);
                                    string classLevelDeclaration = StringLogicHelper.CSMidTrim(line.Trim(), My.NameResources.Static, My.NameResources.Private, false);
                                    TypeConverter.ConvertVariableDeclaration(My.NameResources.Private, ref classLevelDeclaration, true, false, isModule, ref declaredVariableName, lines, lineIndex, "", true);
                                    if (staticLocalDeclarations.IndexOf(classLevelDeclaration + ";") == -1)
                                    {
                                        staticLocalDeclarations.Add(classLevelDeclaration + ";");
                                    }
                                    StatementTracker.AddNote(StatementTracker.WarnLevel.Note, "VB local static variable moved to class level");
                                    line = "//" + StatementTracker.OldStatement;
                                    needsSemicolon = false;
                                }
                                else if (line.Trim().ToUpper() == "RESUME")
                                {
                                    StatementTracker.AddNote(StatementTracker.WarnLevel.ToDo, "The simple 'Resume' statement is not converted by Instant C#:");
                                    needsSemicolon = false;
                                    handled = true;
                                }
                                else if (line.Trim().ToUpper() == "RESUME NEXT")
                                {
                                    StatementTracker.AddNote(StatementTracker.WarnLevel.ToDo, "The 'Resume Next' statement is not converted by Instant C#:");
                                    needsSemicolon = false;
                                    handled = true;
                                }
                                else if (line.Trim().ToUpper() == "ON ERROR RESUME NEXT")
                                {
                                    StatementTracker.AddNote(StatementTracker.WarnLevel.ToDo, "The 'On Error Resume Next' statement is not converted by Instant C#:");
                                    needsSemicolon = false;
                                    handled = true;
                                }
                                else if (line.Trim().ToUpper() == "ON ERROR GOTO -1")
                                {
                                    StatementTracker.AddNote(StatementTracker.WarnLevel.ToDo, "The 'On Error GoTo -1' statement is not converted by Instant C#:");
                                    needsSemicolon = false;
                                    handled = true;
                                }
                                else if (line.Trim().ToUpper().StartsWith("RESUME "))
                                {
                                    // Resume with a label becomes a goto to that label.
                                    StringLogicHelper.ReplaceInstructed(ref line, "resume ", "goto ", false);
                                }
                                else if (line.Trim().ToUpper().StartsWith("ON ERROR GOTO"))
                                {
                                    // The last word is the handler label. GoTo 0 clears
                                    // ActiveErrorHandler; any other label sets it and is
                                    // remembered for the label lines below. The source statement
                                    // stays as a comment.
                                    string handlerLabel = StringLogicHelper.PreviousWord(line, line.Length - 1);
                                    if (handlerLabel == "0")
                                    {
                                        line = "//" + line + StringLogicHelper.LineBreak + StringLogicHelper.IndentSpace(line) + "ActiveErrorHandler = \"\";";
                                    }
                                    else if (handlerLabel != "")
                                    {
                                        line = "//" + line + StringLogicHelper.LineBreak + StringLogicHelper.IndentSpace(line) + "ActiveErrorHandler = \"" + handlerLabel + "\";";
                                        errorHandlerLabels.Add(handlerLabel);
                                    }
                                    needsSemicolon = false;
                                    handled = true;
                                }
                                else if (line.Trim().EndsWith(":"))
                                {
                                    // A label named by On Error GoTo starts a handler branch. The
                                    // first such label closes the try block and opens catch plus
                                    // an if on ActiveErrorHandler; later ones close the previous
                                    // branch and open an else-if. Other labels pass unchanged,
                                    // without a semicolon.
                                    if (usesErrorHandler)
                                    {
                                        string label = line.Trim().TrimEnd(':');
                                        for (int labelIndex = 0; labelIndex < errorHandlerLabels.Count; labelIndex++)
                                        {
                                            if (label == errorHandlerLabels[labelIndex].ToString())
                                            {
                                                if (!errorHandlerBlockOpened)
                                                {
                                                    line = "}" + StringLogicHelper.LineBreak + StringLogicHelper.LineBreak + My.NameResources.Catch + StringLogicHelper.LineBreak + "{" + StringLogicHelper.LineBreak + "if (ActiveErrorHandler == \"" + label + "\")" + StringLogicHelper.LineBreak + "{";
                                                    errorHandlerBlockOpened = true;
                                                    break;
                                                }
                                                line = "}" + StringLogicHelper.LineBreak + "else if (ActiveErrorHandler == \"" + label + "\")" + StringLogicHelper.LineBreak + "{";
                                                break;
                                            }
                                        }
                                    }
                                    needsSemicolon = false;
                                    handled = true;
                                }
                                else if (line.Trim().ToUpper().StartsWith(My.NameResources.AddHandler.ToUpper() + " ") || line.Trim().ToUpper().StartsWith(My.NameResources.RemoveHandler.ToUpper() + " "))
                                {
                                    TypeConverter.ConvertHandlerStatement(ref line);
                                }
                                else if (line.Trim().ToUpper().EndsWith(My.NameResources.This.ToUpper()) && typeNames.Count > 0 && line.Trim().ToUpper().StartsWith(typeNames.Peek().ToString().ToUpper() + " = " + My.NameResources.This.ToUpper()))
                                {
                                    // A statement 'TypeName = this' would give a member the type's
                                    // own name, so it is commented out with a warning.
                                    StatementTracker.AddNote(StatementTracker.WarnLevel.Warning, "Member names cannot be the same as their enclosing type:");
                                    line = "//" + line;
                                    needsSemicolon = false;
                                    handled = true;
                                }

                                // Every statement line gets the string and math function rewrites;
                                // the string-method rewrite runs only when its option is on.
                                if (Options.UseStringMethods)
                                {
                                    VbFunctionConverter.ConvertStringMethods(ref line, vbNamespaceAlias);
                                }
                                VbFunctionConverter.ConvertMathFunctions(ref line);
                                TypeConverter.ConvertStringFunctions(ref line, vbNamespaceAlias);
                            }
                        }

                        if (!handled)
                        {
                            // Unhandled statement lines get the function, late-binding and
                            // qualification passes. functionsConverted stops the second
                            // ConvertFunctions call below.
                            TypeConverter.ConvertFunctions(ref line, vbNamespaceAlias);
                            functionsConverted = true;
                            CodeConverter.ConvertLateBinding(ref line, vbNamespaceAlias);
                            ClassTracker.QualifyModuleMembers(ref line);
                            ClassTracker.QualifyEnums(ref line);
                            ClassTracker.QualifyMethodCalls(ClassTracker.MethodGroup.PrivateMethods, ref line, newCode);
                        }
                    }

                    // Every unhandled line outside an enum, declarations included, gets
                    // ConvertFunctions if it has not run yet, then operator conversion.
                    if (!inEnum && !handled)
                    {
                        if (!functionsConverted)
                        {
                            TypeConverter.ConvertFunctions(ref line, vbNamespaceAlias);
                        }
                        TypeConverter.ConvertOperators(ref line);
                    }
                }

                // Adds ';' unless the line already ends with one.
                if (needsSemicolon)
                {
                    needsSemicolon = false;
                    if (!line.EndsWith(";"))
                    {
                        line += ";";
                    }
                }

                // At most one of these three is written per line, in this order. A flag that is
                // not reached stays set and is written on a later line.
                if (closeBrace)
                {
                    newCode.Append(StringLogicHelper.LineBreak + StringLogicHelper.IndentSpace(line) + "}");
                    closeBrace = false;
                }
                else if (openBraceAtPreviousIndent)
                {
                    // The brace uses the indent of the closest earlier code line, normally the
                    // held header, not the current line.
                    newCode.Append(StringLogicHelper.LineBreak + PreviousLineIndent(lines, lineIndex - 1) + "{");
                    openBraceAtPreviousIndent = false;
                }
                else if (needsBreak)
                {
                    newCode.Append(StringLogicHelper.LineBreak + StringLogicHelper.IndentSpace(line) + CodeConverter.TabMarker + My.NameResources.Break + ";");
                    needsBreak = false;
                }

                // Records where the first method-body line of the current type starts in newCode,
                // before its notes, attribute and text are appended.
                if (inMethod && firstMemberPosition == -1)
                {
                    firstMemberPosition = newCode.Length;
                }

                StatementTracker.AppendPendingNotes(newCode);

                if (attributeFound)
                {
                    // The attribute goes on its own line above the statement, at the statement's
                    // indent.
                    newCode.Append(StringLogicHelper.LineBreak + StringLogicHelper.IndentSpace(line) + attributeText);
                }

                // When a type ends, its end line is not written here; the closing brace is added
                // below. The inline comment on the last line of InitializeComponent is dropped.
                if (!classEnded && !otherTypeEnded)
                {
                    newCode.Append(StringLogicHelper.LineBreak + line);
                    if (inlineComment.Length > 0)
                    {
                        if (!methodEnded || methodName.ToUpper() != My.NameResources.InitializeComponent.ToUpper())
                        {
                            newCode.Append(" //" + inlineComment);
                        }
                    }
                    inlineComment = "";
                }

                if (openBrace)
                {
                    // The opening brace follows on its own line at the same indent.
                    newCode.Append(StringLogicHelper.LineBreak + StringLogicHelper.IndentSpace(line) + "{");
                    openBrace = false;
                }
            }
            catch
            {
                //Line cannot be converted at all
                newCode.Append(StringLogicHelper.LineBreak + "//INSTANT C# TODO TASK: The following line could not be converted:");
                StatementTracker.RecordIssue(StatementTracker.WarnLevel.ToDo);
                newCode.Append(StringLogicHelper.LineBreak + StatementTracker.OldStatement);
            }

            if (classEnded || otherTypeEnded)
            {
                inMethod = false;
                // A type that ends while its header is still open had no body lines, so the held
                // text is flushed and its opening brace written before the closing one.
                if (inClassHeader || inStructureHeader)
                {
                    inClassHeader = false;
                    inStructureHeader = false;
                    baseListStarted = false;
                    newCode.Append(pendingHeaderText);
                    pendingHeaderText = "";
                    newCode.Append(StringLogicHelper.LineBreak + PreviousLineIndent(lines, lineIndex - 1) + "{");
                }
                newCode.Append(StringLogicHelper.LineBreak + StringLogicHelper.IndentSpace(line) + "}");
                // Static locals are inserted at the type's first member position before the
                // wire-ups, whose added length is measured on its own.
                CodeConverter.InsertStaticLocals(newCode, staticLocalDeclarations, firstMemberPosition);
                if (classEnded)
                {
                    int lengthBeforeWireups = newCode.Length;
                    // Wire-ups lengthen newCode, so the Main insertion point is shifted by the
                    // length they added. With no method lines, the closing brace just written is
                    // removed, Main is appended and the brace put back.
                    CodeConverter.InsertHandlerWireups(newCode, handlerWireups, firstMemberPosition, initializeComponentEnd);
                    initializeComponentEnd = -1;
                    if (ActiveClass.Length > 0 && typeNames.Count > 0 && ActiveClass == typeNames.Peek().ToString() && !PublicizeActiveClassMembers)
                    {
                        if (firstMemberPosition == -1)
                        {
                            newCode.Remove(newCode.Length - 1, 1);
                            TypeConverter.InsertMainMethod(newCode, newCode.Length);
                            newCode.Append("}");
                        }
                        else
                        {
                            int insertedLength = newCode.Length - lengthBeforeWireups;
                            TypeConverter.InsertMainMethod(newCode, firstMemberPosition + insertedLength);
                        }
                    }
                }
                // Per-type state is reset and the type's name popped.
                firstMemberPosition = -1;
                ClassTracker.TempVariableCounter = 0;
                classEnded = false;
                otherTypeEnded = false;
                if (typeNames.Count > 0)
                {
                    typeNames.Pop();
                }
            }
            else if (methodEnded)
            {
                inMethod = false;
                methodEnded = false;
                ClassTracker.TempVariableCounter = 0;
                // The end of InitializeComponent is remembered for the wire-ups, and
                // firstMemberPosition is reset so the next member's position falls after it.
                if (methodName.ToUpper() == My.NameResources.InitializeComponent.ToUpper())
                {
                    initializeComponentEnd = newCode.Length - 1;
                    firstMemberPosition = -1;
                }
            }
            else if (enumStarted)
            {
                // Declaration flags become the matching state only after the declaration line is
                // written, and at most one applies per line. An interface body starts only when
                // its header closes.
                inEnum = true;
                enumStarted = false;
            }
            else if (classStarted)
            {
                inClassHeader = true;
                classStarted = false;
            }
            else if (structureStarted)
            {
                inStructureHeader = true;
                inStructure = true;
                structureStarted = false;
            }
            else if (interfaceStarted)
            {
                inInterfaceHeader = true;
                inInterface = false;
                interfaceStarted = false;
            }
        }

        // Members after the last closed type still get their static locals and wire-ups.
        if (firstMemberPosition >= 0)
        {
            CodeConverter.InsertStaticLocals(newCode, staticLocalDeclarations, firstMemberPosition);
            CodeConverter.InsertHandlerWireups(newCode, handlerWireups, firstMemberPosition, initializeComponentEnd);
        }

        // Whole-text passes follow the line loop: using directives, indentation and statement
        // finishing, then GoTo to goto.
        CodeConverter.AddUsingDirectives(newCode);
        TypeConverter.FinalizeIndentation(newCode);
        TypeConverter.FinalizeStatements(newCode);
        StringLogicHelper.ReplaceWord(newCode, "GoTo", "goto", true);

        string result = newCode.ToString();
        // String passes: module references are finished, and Now and the newline constants become
        // .NET members. Like becomes a StrLike call with the chosen compare method, and array
        // brackets and the remaining Visual Basic constants, functions and keywords are converted.
        ClassTracker.FinalizeModuleReferences(ref result);
        TypeConverter.ReplaceQualifiedMember(ref result, "Now", "DateAndTime", "System.DateTime.Now", vbNamespaceAlias);
        TypeConverter.ReplaceQualifiedMember(ref result, "vbCrLf", "Constants", "System.Environment.NewLine", vbNamespaceAlias);
        TypeConverter.ReplaceQualifiedMember(ref result, "vbNewLine", "Constants", "System.Environment.NewLine", vbNamespaceAlias);
        TypeConverter.PromoteSimpleOperatorPrecedence(ref result, "Like", "Microsoft.VisualBasic.CompilerServices.StringType.StrLike", compareMethod, false);
        CodeConverter.ConvertArrayBrackets(ref result);
        CodeConverter.ConvertVisualBasicConstants(ref result, vbNamespaceAlias);
        CodeConverter.ConvertVisualBasicFunctions(ref result, vbNamespaceAlias);
        CodeConverter.ConvertVisualBasicKeywords(ref result, vbNamespaceAlias);
        CodeConverter.ApplyCompareMethod(ref result, compareMethod);
        return result;
    }

    /// <summary>Qualifies global references in converted code and finishes string escapes</summary>
    /// <param name="convertedCode">C# code produced by the first conversion pass</param>
    /// <returns>Completed C# code</returns>
    internal static string CompleteConversion(string convertedCode)
    {
        // Output starts with a line break, since each line is prefixed with one.
        System.Text.StringBuilder newCode = new System.Text.StringBuilder();
        string inlineComment = "";
        // Works on the '\n'-split text; '\r' is trimmed per line.
        string[] lines = convertedCode.Split('\n');

        for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
        {
            string line = lines[lineIndex].TrimEnd('\r');
            StatementTracker.OldStatement = line;
            StatementTracker.CheckForPreemptiveErrorOpportunity();
            try
            {
                // Lines of one character or less and // comment lines are copied unchanged. Others
                // have their trailing comment removed before qualification and re-added after it.
                if (line.Trim().Length > 1 && !line.Trim().StartsWith("//"))
                {
                    CodeConverter.ExtractTrailingComment(ref line, out inlineComment);
                    // Structures and delegates recorded in ClassTracker, and global and .NET
                    // method calls, are qualified here, after the first pass has finished.
                    ClassTracker.QualifyStructures(ref line);
                    ClassTracker.QualifyDelegates(ref line);
                    ClassTracker.QualifyMethodCalls(ClassTracker.MethodGroup.GlobalMethods, ref line, newCode);
                    ClassTracker.QualifyMethodCalls(ClassTracker.MethodGroup.DotNetMethods, ref line, newCode);
                    CodeConverter.ConvertMiscellaneous(ref line);
                    StatementTracker.AppendPendingNotes(newCode);
                }
                newCode.Append(StringLogicHelper.LineBreak + line);
                if (inlineComment.Length > 0)
                {
                    newCode.Append(" //" + inlineComment);
                    inlineComment = "";
                }
            }
            catch
            {
                //Line cannot be converted at all
                newCode.Append(StringLogicHelper.LineBreak + "//INSTANT C# TODO TASK: The following line could not be converted:");
                StatementTracker.RecordIssue(StatementTracker.WarnLevel.ToDo);
                newCode.Append(StringLogicHelper.LineBreak + StatementTracker.OldStatement);
            }
        }

        // The temporary flag prefix is deleted everywhere in the text.
        newCode.Replace("InstantC#TempFlag_", "");

        //Escape doubled quotes within strings
        int quotePos = newCode.Length;
        // Scans backward for doubled quotes. A pair for which IsStartOfString is true and
        // IsEndOfString false becomes an escaped quote, since VB writes a quote inside a literal
        // as two quotes; the literal "say ""hi""" becomes "say \"hi\"". The loop stops when
        // LastIndexOf returns -1 or 0.
        while ((quotePos = newCode.ToString().LastIndexOf("\"\"", quotePos)) > 0)
        {
            if (StringLogicHelper.IsStartOfString(newCode.ToString(), quotePos) && !StringLogicHelper.IsEndOfString(newCode.ToString(), quotePos))
            {
                StringLogicHelper.ReplaceRange(newCode, quotePos, 2, "\\\"");
            }
        }

        // The tab marker set by the snippet pass becomes a real tab here.
        StringLogicHelper.ReplaceWord(newCode, CodeConverter.TabMarker, "\t", true);
        string result = newCode.ToString();
        // Type references are finished as the last step on the completed string.
        ClassTracker.FinalizeTypeReferences(ref result);
        return result;
    }
}
