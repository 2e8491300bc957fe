/*
 * Keeps the symbol tables for one conversion run and rewrites references in a line of source text
 * against them. Fields, members, locals, Handles clauses, recorded names and several kinds of
 * initializer lines are stored in static collections. Most are keyed by
 * PreprocessDirectiveStack.TypeAndNamespaceNesting, so entries go to whichever type is being
 * processed when they are added, while locals sit in one flat list. The Add*, Record* and Map*
 * methods fill the tables, and the query methods pass them to TypeMembers or CodeDetailsPass. The
 * Replace* methods then find references through MemberReferenceMatcher and edit the text in place,
 * adding parentheses, ref/out arguments, temporaries, accessor prefixes and this/class qualifiers.
 * Nothing is reset between files until Clear is called, so registration must run before the
 * Replace* passes that depend on it.
 */
using System;
using System.Text;
using System.Collections.Generic;
using InstantCSharp;
using LorriVik;

internal static class GlobalVars
{
    /// <summary>
    /// Pairs a line of text with the preprocessor condition that was current when it was recorded.
    /// InsertInitializeComponentLines reads that condition back to wrap the line in #if/#endif.
    /// </summary>
    internal class CodeLine
    {
        public string Text;
        public string IfDirective;

        public CodeLine (string line, PreprocessDirectiveManager directive)
        {
            Text = line;
            // The condition is read once, at construction, so later changes to the directive
            // manager do not affect lines already stored. An empty condition makes
            // InsertInitializeComponentLines emit the line outside any #if block.
            IfDirective = directive.CurrentCondition;
        }
    }

    /// <summary>
    /// Set only for the duration of AddPrivateMember. While it is true, AddMember keys
    /// membersByClass by the className argument instead of the current nesting string.
    /// </summary>
    private static bool useGivenClassName;

    /// <summary>
    /// Lines for the generated instance-initialization method, keyed by class nesting.
    /// InsertInitializeComponentLines consumes them.
    /// </summary>
    private static Dictionary<string, List<CodeLine>> initializeComponentLines = new Dictionary<string, List<CodeLine>>();
    /// <summary>
    /// Classes whose initialization method has already been inserted. The
    /// InitializeComponentInserted property reads it for the current class.
    /// </summary>
    private static HashSet<string> classesWithInsertedInitializeComponent = new HashSet<string>();
    /// <summary>
    /// Filled together with initializeComponentLines by AddInitializeComponentLine. It answers
    /// HasInitializeComponentLines without looking at the line lists.
    /// </summary>
    private static HashSet<string> classesWithInitializeComponentLines = new HashSet<string>();
    /// <summary>
    /// Per-class name sets written by RecordName and read by HasRecordedName and
    /// HasRecordedNameInClass.
    /// </summary>
    private static Dictionary<string, HashSet<string>> recordedNamesByClass = new Dictionary<string, HashSet<string>>();
    /// <summary>
    /// Initializer lines for non-shared fields. AddFieldInitializer chooses between this table and
    /// staticInitializers using its isShared argument.
    /// </summary>
    private static Dictionary<string, List<CodeLine>> instanceInitializers = new Dictionary<string, List<CodeLine>>();
    /// <summary>
    /// The four initializer tables share one shape: class nesting mapped to an ordered list of
    /// CodeLine. Each has its own Add and Get method.
    /// </summary>
    private static Dictionary<string, List<CodeLine>> otherInitializers = new Dictionary<string, List<CodeLine>>();
    private static Dictionary<string, List<CodeLine>> lateInitializers = new Dictionary<string, List<CodeLine>>();
    private static Dictionary<string, List<CodeLine>> staticInitializers = new Dictionary<string, List<CodeLine>>();
    /// <summary>
    /// One flat list for the locals of the method being converted, not keyed by class. Parameters
    /// and temporaries live here as well, and they are told apart only by flags on each entry.
    /// Entries leave through ClearLocals, RemoveLocalsFromLevel or RemoveTemporaryLocals.
    /// </summary>
    private static List<FunctionDefinition> localVariables = new List<FunctionDefinition>();
    /// <summary>
    /// Every class-level member added through AddMember, keyed by the class nesting (or by the
    /// given class name while useGivenClassName is set).
    /// </summary>
    private static Dictionary<string, List<FunctionDefinition>> membersByClass = new Dictionary<string, List<FunctionDefinition>>();
    /// <summary>
    /// Case-insensitive index from member name to definitions. AddMember puts only members that are
    /// neither private nor protected here, and AddGlobalMember adds entries that never appear in
    /// membersByClass.
    /// </summary>
    private static Dictionary<string, List<FunctionDefinition>> membersByName = new Dictionary<string, List<FunctionDefinition>> (StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Every registered field, keyed by class nesting. ReplaceCurrentClassFields and
    /// ReplaceOuterClassFields walk these lists.
    /// </summary>
    private static Dictionary<string, List<VariableDefinition>> fieldsByClass = new Dictionary<string, List<VariableDefinition>>();
    /// <summary>
    /// Case-insensitive name index over fields, used by the qualified-reference passes. Private
    /// fields and fields flagged _g1554 are left out.
    /// </summary>
    private static Dictionary<string, List<VariableDefinition>> fieldsByName = new Dictionary<string, List<VariableDefinition>> (StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Handles clauses per class. AddHandlesClauses adds to it and TakeHandlersForField marks
    /// entries as consumed.
    /// </summary>
    private static Dictionary<string, List<HandlesClause>> handlesClausesByClass = new Dictionary<string, List<HandlesClause>>();

    /// <summary>
    /// Returns the live dictionary itself, so a caller that changes it changes the state shared by
    /// every method here.
    /// </summary>
    internal static Dictionary<string, List<HandlesClause>> HandlesClauses
    {
        get
        {
            return handlesClausesByClass;
        }
    }

    /// <summary>
    /// This method and the thin wrappers around it pass the relevant tables to TypeMembers; the
    /// matching rules belong to the callee, and these methods only choose which tables to search.
    /// </summary>
    internal static bool IsField (string name)
    {
        return TypeMembers.IsClassVariable (name, fieldsByClass);
    }
    internal static bool IsFieldVariant (string name)
    {
        return TypeMembers.IsClassProperty (name, fieldsByClass);
    }
    internal static bool IsFieldOrLocal (string name, out bool result)
    {
        return TypeMembers.IsProperty (name, fieldsByClass, fieldsByName, out result);
    }
    internal static bool IsFieldByName (string name)
    {
        return TypeMembers.IsConstant (name, fieldsByClass, fieldsByName);
    }
    internal static bool IsLocal (string name)
    {
        return TypeMembers.IsLocalFunction (name, localVariables);
    }
    /// <summary>
    /// Looks only at locals without the _g2384 flag and compares names ignoring case, so it is the
    /// complement of IsParameter over the same list. An empty list gives false.
    /// </summary>
    internal static bool MatchesLocal (string text)
    {
        for (int i = 0; i < localVariables.Count; i++)
        {
            if (!localVariables[i]._g2384 && StringFunctions.EqualsIgnoreCase (text, localVariables[i].Name))
                return true;
        }
        return false;
    }
    /// <summary>
    /// Parameters are registered as locals flagged _g2384 (CommonConverter.ConvertVbParameters).
    /// </summary>
    internal static bool IsParameter (string name)
    {
        for (int i = 0; i < localVariables.Count; i++)
        {
            if (localVariables[i]._g2384 && StringFunctions.EqualsIgnoreCase (name, localVariables[i].Name))
                return true;
        }
        return false;
    }
    internal static bool LocalExists (string name)
    {
        return TypeMembers.IsLocalIterator (name, localVariables);
    }
    internal static string LookupMemberText (string name)
    {
        return TypeMembers.GetFunctionType (name, localVariables, membersByClass, membersByName);
    }
    /// <summary>
    /// The answer comes from CodeDetailsPass, not from any table in this class.
    /// </summary>
    internal static bool IsSpecialName (string name)
    {
        return CodeDetailsPass.IsScopedEvent (name);
    }
    internal static bool IsVariable (string name)
    {
        return TypeMembers.IsFunction (name, localVariables, membersByClass, membersByName);
    }
    internal static bool IsClassMember (string name)
    {
        return TypeMembers.IsClassFunction (name, membersByClass);
    }
    internal static bool IsClassMember (string name, out bool isShared)
    {
        return TypeMembers.IsClassFunction (name, out isShared, membersByClass);
    }
    /// <summary>
    /// The current nesting string selects the class, so the result changes as
    /// PreprocessDirectiveStack moves between types.
    /// </summary>
    internal static List<string> GetCurrentClassMemberNames()
    {
        return TypeMembers.GetInstanceFunctionNames (PreprocessDirectiveStack.TypeAndNamespaceNesting, membersByClass);
    }
    internal static List<string> GetCurrentClassFieldNames()
    {
        return TypeMembers.GetInstanceVariableNames (PreprocessDirectiveStack.TypeAndNamespaceNesting, fieldsByClass);
    }
    internal static List<VariableDefinition> GetCurrentClassFields()
    {
        return TypeMembers.GetVariables (PreprocessDirectiveStack.TypeAndNamespaceNesting, fieldsByClass);
    }
    /// <summary>
    /// Besides the local, member and field tables, this also passes the private-enum and enum-name
    /// tables held by CodeDetailsPass.
    /// </summary>
    internal static bool IsVariableOrMember (string name)
    {
        return TypeMembers.IsFlagsExpression (name, fieldsByClass, fieldsByName, localVariables, membersByClass, membersByName, CodeDetailsPass.PrivateEnumsByScope, CodeDetailsPass.EnumFullNames);
    }

    /// <summary>
    /// For each field of the current class, asks ReplaceField to rewrite matching occurrences in
    /// text. All outputs (text, sb, errors, inserted) are passed through by reference or shared
    /// object. HasWordOfLength is a cheap pre-filter: ReplaceField runs only when the text holds
    /// some word as long as the name being searched.
    /// </summary>
    internal static void ReplaceCurrentClassFields (ref string text, bool inConstructor, StringBuilder sb, string className, List<string> errors, int errorCount, bool option, ref bool inserted, bool flag)
    {
        // No fields have been registered anywhere, so there is nothing to match.
        if (fieldsByClass.Count == 0)
            return;

        List<VariableDefinition> fields;
        if (fieldsByClass.TryGetValue (PreprocessDirectiveStack.TypeAndNamespaceNesting, out fields))
        {
            foreach (VariableDefinition field in fields)
            {
                // For a field flagged _g579, the search is not for its own name. It searches for
                // the Keywords.This token, and only when the field is named exactly like className
                // and className itself does not appear in the code part of text.
                if (field._g579)
                {
                    if (StringFunctions.HasWordOfLength (text, Keywords.This.Length) && field.Name == className && StringFunctions.IndexOfInCode (text, className, 0) == -1)
                        ReplaceField (ref text, inConstructor, field, Keywords.This, DimConversionTypes.ClassLevel,
                            className, option, sb, errors, errorCount, false, ref inserted, flag, -1);
                }
                else
                {
                    // For an ordinary field the declared name is searched at class level, with
                    // className as the owning class.
                    if (StringFunctions.HasWordOfLength (text, field.Name.Length))
                        ReplaceField (ref text, inConstructor, field, field.Name, DimConversionTypes.ClassLevel,
                            className, option, sb, errors, errorCount, false, ref inserted, flag, -1);

                    // Fields flagged _g2397 are also searched with a leading underscore, with
                    // isUnderscoreVariant true. For example, a field Count makes the method look
                    // for "_Count", pre-filtered on words of length 6.
                    if (field._g2397 && StringFunctions.HasWordOfLength (text, ("_" + field.Name).Length))
                        ReplaceField (ref text, inConstructor, field, "_" + field.Name, DimConversionTypes.ClassLevel,
                            className, option, sb, errors, errorCount, true, ref inserted, flag, -1);
                }
            }
        }
    }

    /// <summary>
    /// Applies only inside a nested type. Both nesting strings must contain a dot, so a type that
    /// sits only inside a namespace is skipped. For example, nesting "App.Outer.Inner" with type
    /// nesting "Outer.Inner" makes the outer class "App.Outer".
    /// </summary>
    internal static void ReplaceOuterClassFields (ref string text, bool inConstructor, StringBuilder sb, string className, List<string> errors, int errorCount, bool option, ref bool inserted, bool flag)
    {
        if (fieldsByClass.Count == 0)
            return;

        string currentClass = PreprocessDirectiveStack.TypeAndNamespaceNesting;
        if (currentClass.IndexOf ('.') > -1 && PreprocessDirectiveStack.TypeNesting.IndexOf ('.') > -1)
        {
            int pos = currentClass.LastIndexOf ('.');
            string outerClass = currentClass.Substring (0, pos);

            List<VariableDefinition> fields;
            if (fieldsByClass.TryGetValue (outerClass, out fields))
            {
                foreach (VariableDefinition field in fields)
                {
                    // Outer fields flagged _g579 are never rewritten here.
                    if (!field._g579)
                    {
                        // Static outer fields are matched at class level with the outer class as
                        // owner. Instance outer fields are matched globally with the current
                        // className, and only when either of the two flags tested on the next
                        // branch is set.
                        if (field.IsStatic)
                        {
                            if (StringFunctions.HasWordOfLength (text, field.Name.Length))
                                ReplaceField (ref text, inConstructor, field, field.Name, DimConversionTypes.ClassLevel,
                                    outerClass, option, sb, errors, errorCount, false, ref inserted, flag, -1);
                        }
                        else if (field.Copyright_LorriVik_g855 || field._g1554)
                        {
                            if (StringFunctions.HasWordOfLength (text, field.Name.Length))
                                ReplaceField (ref text, inConstructor, field, field.Name, DimConversionTypes.Global,
                                    className, option, sb, errors, errorCount, false, ref inserted, flag, -1);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Makes three passes over text. First, a Keywords.Base call that stands for a field named by
    /// qualifier. Second, a type name that follows Keywords.New. Third, every member name that
    /// follows a dot in code. Each pass looks fields up by name in fieldsByName, which ignores
    /// case.
    /// </summary>
    internal static void ReplaceQualifiedFields (ref string text, bool inConstructor, StringBuilder sb, string qualifier, string typeName, string className, List<string> errors, int errorCount, bool option, ref bool inserted, bool flag)
    {
        if (fieldsByName.Count == 0)
            return;

        List<VariableDefinition> candidates;
        // The base pass needs all of these: a non-empty qualifier that names a field, an
        // unqualified Keywords.Base followed by "(" in text, and no occurrence of the qualifier
        // itself in the code part of text.
        if (qualifier.Length > 0 && fieldsByName.TryGetValue (qualifier, out candidates)
            && StringFunctions.IndexOfUnqualifiedWord (text, Keywords.Base + "(", 0, false, true, false) > -1
            && StringFunctions.IndexOfInCode (text, qualifier, 0) == -1)
        {
            foreach (VariableDefinition field in candidates)
            {
                // Only _g579 fields whose QualifiedClassName equals typeName stand behind the base
                // call. Every candidate that meets this gets its own ReplaceField call.
                if (field._g579 && field.QualifiedClassName == typeName)
                    ReplaceField (ref text, inConstructor, field, Keywords.Base, DimConversionTypes.ClassLevel,
                        className, option, sb, errors, errorCount, false, ref inserted, flag, -1);
            }
        }

        int keywordPos = -1;
        // Each loop step starts one character after the previous Keywords.New, so every occurrence
        // is visited even after the text has been rewritten.
        while ((keywordPos = StringFunctions.IndexOfUnqualifiedWord (text, Keywords.New, keywordPos + 1, false, true, false)) > -1)
        {
            int posAfterKeyword = keywordPos + Keywords.New.Length;
            // The identifier right after the keyword is taken with its qualifiers, and only its
            // last segment is looked up. For example, "New A.B(1)" gives expression "A.B" and
            // lookup name "B".
            string expression = IdentifierHelper.GetLeadingQualifiedIdentifier (text.Substring (posAfterKeyword));
            if (expression.Length > 0)
            {
                string name = GlobalMembers.GetLastMemberName (expression);
                List<VariableDefinition> matches;
                if (fieldsByName.TryGetValue (name, out matches))
                {
                    foreach (VariableDefinition field in matches)
                    {
                        if (field._g579 && field.ClassName.Length > 0)
                        {
                            // The match position comes from Extensions.LastIndexOfOrdinal, bounded
                            // by the end of the qualified expression. This aims ReplaceField at
                            // that one occurrence rather than a scan of the whole line.
                            int matchPos = Extensions.LastIndexOfOrdinal (text, name, posAfterKeyword + expression.Length);
                            // The first successful replacement ends the candidate loop for this
                            // keyword, so two same-named fields never both edit the same spot.
                            if (ReplaceField (ref text, inConstructor, field, name, DimConversionTypes.ClassLevel,
                                className, option, sb, errors, errorCount, false, ref inserted, flag, matchPos))
                                break;
                        }
                    }
                }
            }
        }

        // Computed once from the text as it is before the loop and passed to every IndexOfInCode
        // call in the loop.
        bool noQuotes = text.IndexOf ('"') == -1;
        int dotPos = -1;
        while ((dotPos = StringFunctions.IndexOfInCode (text, '.', dotPos + 1, noQuotes)) > -1)
        {
            // A dot as the last character has nothing after it to match. Since this is the last
            // pass, returning is the same as leaving the loop.
            if (dotPos == text.Length - 1)
                return;

            int posAfterDot = dotPos + 1;
            string memberName = IdentifierHelper.GetLeadingIdentifier (text.Substring (posAfterDot));
            if (memberName.Length == 0)
                continue;

            // Reads as: no word of length 4 in text at all, or the text before the dot ends with
            // neither the Keywords.This nor the Keywords.Base word. Members reached through those
            // two keywords are left to the current-class passes.
            if (!StringFunctions.HasWordOfLength (text, 4)
                || !StringFunctions.EndsWithWord (text.Substring (0, dotPos), Keywords.This, false, true)
                && !StringFunctions.EndsWithWord (text.Substring (0, dotPos), Keywords.Base, false, true))
            {
                List<VariableDefinition> fields;
                if (fieldsByName.TryGetValue (memberName, out fields))
                {
                    foreach (VariableDefinition field in fields)
                    {
                        // Only fields without _g579 and with a known ClassName are tried, each at
                        // the position right after the dot. The loop stops at the first success,
                        // except when the field is a property whose type is indexable; then the
                        // remaining same-named fields are tried too.
                        if (!field._g579 && field.ClassName.Length > 0
                            && ReplaceField (ref text, inConstructor, field, field.Name, DimConversionTypes.Global,
                                className, option, sb, errors, errorCount, false, ref inserted, flag, posAfterDot)
                            && (!field.IsProperty || !field.Type.IsIndexable))
                            break;
                    }
                }
                // Moves the scan past the member name, measured before any rewrite. For example,
                // dot at 5 and "Value" puts dotPos at 9, and the next search starts at 10, the
                // name's last character. The step is skipped for names reached through this or
                // base, where the scan moves on by one character.
                dotPos += memberName.Length - 1;
            }
        }
    }

    /// <summary>
    /// Searches text repeatedly for name through MemberReferenceMatcher._g588, passing the field's
    /// flags, and hands each hit to ProcessFieldMatch. It returns true when at least one hit was
    /// counted and not rolled back. A startingSearchMatchPos of -1 scans the whole line; any other
    /// value limits the call to the first hit found from there.
    /// </summary>
    private static bool ReplaceField (ref string text, bool inConstructor, VariableDefinition field, string name, DimConversionTypes scope,
        string className, bool option, StringBuilder sb, List<string> errors, int errorCount, bool isUnderscoreVariant, ref bool inserted, bool flag, int startingSearchMatchPos = -1)
    {
        // Fields flagged _g2396 are never rewritten, and the caller sees this as no replacement.
        if (field._g2396)
            return false;

        int replacements = 0;
        int pos;
        // The search pointer starts one before the requested position, which matches the -1 used
        // for a full scan.
        if (startingSearchMatchPos > -1)
            pos = startingSearchMatchPos - 1;
        else
            pos = -1;

        int cursor, endPos;
        string qualifier, suffix;
        while ((pos = MemberReferenceMatcher._g588 (text, name, scope, pos, field.IsStatic, field.QualifiedClassName, field._g794,
            field.InheritanceChain, field.IsProperty && !field._g1893, out qualifier, out suffix, className, out cursor, out endPos,
            field._g801, field.Type != null && field.Type.IsIndexable, option, CodeOrigin.UserCode, field._g1717)) > -1)
        {
            // The hit is counted before deciding whether to process it, so a skipped For Each hit
            // still makes the method return true.
            replacements++;

            // A hit is left as it is only when all of these hold: the field has _g2399, there is
            // no qualifier, the text at the hit starts with Keywords.For joined to Keywords.Each,
            // and only whitespace (or nothing) comes before it. Every other hit is processed.
            if (!field._g2399 || qualifier.Length != 0
                || !Extensions.StartsWithOrdinal (text.Substring (pos), Keywords.For + Keywords.Each)
                || pos != 0 && text.Substring (0, pos).Trim().Length != 0)
            {
                bool abort;
                ProcessFieldMatch (ref text, ref cursor, ref pos, ref endPos, name, field, qualifier, suffix, sb, errors, errorCount, ref inserted, flag, out abort);
                // When ProcessFieldMatch aborts, the count is undone. A full scan goes on to the
                // next hit, while a targeted call gives up.
                if (abort)
                {
                    replacements--;
                    if (startingSearchMatchPos <= -1)
                        continue;
                    break;
                }

                // Turns an underscore-prefixed hit into a qualified reference to the field itself.
                // For example, static field Count in class Foo turns "_Count = 5" into "Foo.Count
                // = 5" and moves pos and endPos by 4. An instance field gets "this." instead, and
                // an existing qualifier prevents any prefix.
                if (isUnderscoreVariant && pos < text.Length - 1 && Extensions.StartsWithOrdinal (text.Substring (pos), name) && Extensions.StartsWith (name, '_'))
                {
                    // An assignment to the underscore form outside a constructor, on a field
                    // without a setter, adds a status note; the text is still rewritten.
                    if (!inConstructor && !field.hasSetter && Extensions.StartsWithOrdinal (Extensions.RemoveWhiteSpace (text), name + "="))
                        StatusList.AddAStatusMessage (ConversionNote.CantAssignToReadOnlyPropertyOutsideOfConstructors);

                    text = text.Remove (pos, 1);
                    if (qualifier.Length == 0)
                    {
                        if (field.IsStatic)
                        {
                            text = text.Insert (pos, className + ".");
                            pos += className.Length + 1;
                            endPos += className.Length + 1;
                        }
                        else
                        {
                            text = text.Insert (pos, "this.");
                            pos += "this.".Length;
                            endPos += "this.".Length;
                        }
                    }
                }

                // A targeted call handles exactly one processed hit.
                if (startingSearchMatchPos > -1)
                    break;
            }
        }

        return replacements > 0;
    }

    /// <summary>
    /// Rewrites one occurrence of a field at pos, in this order. First the spelling and the empty
    /// parentheses are fixed. Then, for fields that take arguments, the argument list is converted
    /// and defaults or accessor prefixes are added. Finally the type's own usage conversion and
    /// alias renaming are applied. pos, endPos and cursor are updated after every edit so later
    /// steps still point at the name. abort is set only by ConvertInitializerArguments through its
    /// typeMismatch output.
    /// </summary>
    private static void ProcessFieldMatch (ref string text, ref int cursor, ref int pos, ref int endPos, string name, VariableDefinition field, string qualifier, string suffix,
        StringBuilder sb, List<string> errors, int errorCount, ref bool inserted, bool flag, out bool abort)
    {
        abort = false;
        // Restores the declared spelling of the name when the occurrence differs only by case.
        // This step is skipped while ConverterOptions.SuppressCaseAdjustments is set.
        if (!ConverterOptions.SuppressCaseAdjustments && !Extensions.StartsWithOrdinal (text.Substring (pos), name) && StringFunctions.StartsWithWord (text.Substring (pos), name))
            StringFunctions.ReplaceAt (ref text, pos, name.Length, name);

        // Properties without _g1893 lose the empty parentheses after the name, and endPos is
        // shortened by the callee. Other non-_g579 fields whose required-argument count is zero
        // may get "()" added; when shifted is reported, endPos grows by the 2 characters.
        if (field.IsProperty && !field._g1893)
        {
            LineConversion.RemoveEmptyParentheses (ref text, name, pos, ref endPos);
        }
        else if (!field._g579 && field.Copyright_LorriVik_g2400 == 0)
        {
            bool hasInitializer = field.Type != null && (field.Type._g1536 || field.Type.HasIndexer);
            bool hasArguments = field._g582 > 0 && field.Copyright_LorriVik_g2400 == 0;
            bool shifted;
            LineConversion.AddEmptyParentheses (ref text, out shifted, name, pos, hasInitializer, field._g578, hasArguments);
            if (shifted)
                endPos += 2;
        }

        // _g582 is the count passed to ConvertInitializerArguments as argumentCount, so this whole
        // block runs only for fields that take arguments.
        if (field._g582 > 0)
        {
            int lengthBefore = text.Length;
            string removedText = "";
            // endPos is adjusted by the net length change from LineRewriter, whether text grew or
            // shrank.
            if (LineRewriter.Copyright_LorriVik_g1625 (ref text, out removedText, false, pos, pos + name.Length + 1))
                endPos += text.Length - lengthBefore;

            // Indexer-like fields (_g1893) with no required arguments get "()" added here too,
            // after the rewrite above.
            if (field._g1893 && field.Copyright_LorriVik_g2400 == 0)
            {
                bool shifted;
                LineConversion.AddEmptyParentheses (ref text, out shifted, name, pos, field.Type._g1536 || field.Type.HasIndexer, true, true);
                if (shifted)
                    endPos += 2;
            }

            string callName;
            int openParenPos = GlobalMembers.GetInitializerStartIndex (text, pos, name, out callName);
            // No argument list was found after the name. The method returns without the usage
            // conversion or alias steps that follow.
            if (openParenPos == -1)
                return;

            string arguments = BracketHelper.GetBracketContents (text, openParenPos, BracketType.Round);
            if (arguments.Length > 0)
            {
                int oldLength = arguments.Length;
                bool movedByDeclaration, movedByAssignment;
                string converted = ConvertInitializerArguments (ref text, arguments, field._g582, field.Copyright_LorriVik_g2400, field._g801.defaultInstanceAtRuntime,
                    name, field._g799, sb, errors, errorCount, qualifier, suffix, field.ElvaLin_g800,
                    out abort, out movedByDeclaration, out movedByAssignment, ref inserted, flag);
                // An empty result means the argument counts did not fit or a type check failed.
                // The text keeps its original arguments, and a type failure also reaches the
                // caller as abort.
                if (converted.Length == 0 || abort)
                    return;

                // Declarations or assignments were inserted into text, so every saved offset is
                // stale. The name is found again as its first code occurrence, and the bracket
                // bounds are measured again.
                if (movedByDeclaration || movedByAssignment)
                {
                    pos = StringFunctions.IndexOfInCode (text, name, 0);
                    if (pos == -1)
                        return;
                    openParenPos = GlobalMembers.GetInitializerStartIndex (text, pos, name, out callName);
                    endPos = BracketHelper.FindMatchingClose (text, openParenPos, BracketType.Round) + 1;
                }
                // Replaces the old argument text in place. For example, oldLength 4 for "a, b" and
                // converted "ref a, b" (8 characters) moves endPos forward by 4.
                StringFunctions.ReplaceAt (ref text, openParenPos + 1, oldLength, converted);
                endPos += converted.Length - oldLength;
            }

            if (field._g1893)
            {
                string initFunction, initParameters;
                if (cGeneral2.TryGetIndexerAssignment (text, name, pos, out initFunction, out initParameters))
                {
                    if (field.hasSetter)
                    {
                        // When the field has more parameters than are required, any missing
                        // trailing arguments are filled with each parameter's default text
                        // (_g1533). This happens only if the call already supplies at least the
                        // required number.
                        if (field._g582 > field.Copyright_LorriVik_g2400)
                        {
                            int closeParenPos = BracketHelper.FindMatchingClose (text, openParenPos, BracketType.Round);
                            if (closeParenPos > -1)
                            {
                                string inner = BracketHelper.GetBracketContents (text, openParenPos, closeParenPos).Trim();
                                int givenCount;
                                if (inner.Length == 0)
                                    givenCount = 0;
                                else
                                    givenCount = StringFunctions.SplitOutsideBrackets (inner, ',', false).Length;

                                if (givenCount >= field.Copyright_LorriVik_g2400)
                                {
                                    // For example, 3 parameters with 1 required and the call "(x)"
                                    // gives givenCount 1. The loop then inserts ", " plus the
                                    // default for parameters 2 and 3 before the closing
                                    // parenthesis. endPos grows only by the lengths of the default
                                    // values.
                                    for (int argNumber = givenCount + 1; argNumber <= field._g582; argNumber++)
                                    {
                                        if (argNumber > 1)
                                        {
                                            text = text.Insert (closeParenPos, ", ");
                                            closeParenPos += ", ".Length;
                                        }
                                        string defaultValue = field._g799[argNumber - 1]._g1533;
                                        text = text.Insert (closeParenPos, defaultValue);
                                        closeParenPos += defaultValue.Length;
                                        endPos += defaultValue.Length;
                                    }
                                }
                            }
                        }

                        // The call name gets a _g2314 prefix through DorbevoObjectConversionAssistant.ConvertToSetterCall. pos is not
                        // moved; openParenPos, name and endPos are shifted by the prefix length.
                        string prefix = Keywords.Set + "_";
                        DorbevoObjectConversionAssistant.ConvertToSetterCall (ref text, name, pos, initParameters, initFunction, prefix + name);
                        openParenPos += prefix.Length;
                        name = prefix + name;
                        endPos += prefix.Length;
                    }
                }
                else if (field.hasGetter)
                {
                    // With no indexer assignment found, a field that has a getter is read through
                    // an accessor. Keywords.Get plus an underscore is inserted before the name,
                    // and openParenPos, name and endPos move by its length while pos stays on the
                    // prefix.
                    string prefix = Keywords.Get + "_";
                    text = text.Insert (pos, prefix);
                    openParenPos += prefix.Length;
                    name = prefix + name;
                    endPos += prefix.Length;
                }
            }

            // For generic fields (_g578) with no explicit suffix, type arguments are inferred from
            // the original argument text and the parameter list.
            if (field._g578 && suffix.Length == 0 && arguments.Length > 0)
                suffix = StaticVars.GetInferredTypeArguments (arguments, field._g799);
        }

        // The type's usage conversion runs only if the name still starts at pos after the edits
        // above. pos then moves by however far the conversion moved cursor.
        if (field._g578 || field.IsProperty && field.hasGetter)
        {
            if (pos < text.Length && StringFunctions.StartsWithWord (text.Substring (pos), name))
            {
                int cursorBefore = cursor;
                field.Type.ConvertUsage (ref text, qualifier, ref cursor, ref endPos, suffix);
                pos += cursor - cursorBefore;
            }
        }

        // Alias renaming is the last edit, so everything earlier still searches for the declared
        // name.
        if (field.HasAlias && !field._g579 && pos < text.Length && StringFunctions.StartsWithWord (text.Substring (pos), name))
            StringFunctions.ReplaceAt (ref text, pos, name.Length, ConverterSettings.ApplyRenamingToken (name));
    }

    /// <summary>
    /// Converts the argument list of one field call and returns the new text, or an empty string to
    /// refuse. Refusal happens on a count mismatch, or on a type mismatch when checkTypes is set.
    /// It splits the arguments outside brackets, reorders named arguments, type-checks, fills
    /// omitted arguments and converts each one. Arguments to ref/out parameters may get temporaries
    /// declared before the statement and assigned back after it. Finally the named-argument form is
    /// rebuilt.
    /// </summary>
    private static string ConvertInitializerArguments (ref string text, string arguments, int argumentCount, int requiredCount, bool isInitializer, string fieldName, List<ConvertedParameter> parameters,
        StringBuilder sb, List<string> errors, int errorCount, string qualifier, string suffix, bool checkTypes,
        out bool typeMismatch, out bool movedByDeclaration, out bool movedByAssignment, ref bool inserted, bool flag)
    {
        typeMismatch = false;
        movedByDeclaration = false;
        movedByAssignment = false;

        string[] args = StringFunctions.SplitOutsideBrackets (arguments, ',', false);
        // An initializer call only needs the required count; any other call must also stay within
        // argumentCount. For example, with 3 parameters and 1 required, 0 arguments is always
        // refused, and 4 arguments is refused unless isInitializer is set.
        if (isInitializer)
        {
            if (args.Length < requiredCount)
                return "";
        }
        else if (args.Length > argumentCount || args.Length < requiredCount)
            return "";

        bool reordered;
        List<int> argumentOrder;
        // When named arguments were reordered, the list is split again so that positions line up
        // with parameters. argumentOrder is kept for the rebuild at the end.
        if (LineConversion.ReorderNamedArguments (ref arguments, argumentCount, parameters, out argumentOrder))
        {
            reordered = true;
            args = StringFunctions.SplitOutsideBrackets (arguments, ',', false);
        }
        else
            reordered = false;

        if (checkTypes)
        {
            for (int i = 0; i < args.Length; i++)
            {
                // In an initializer call, arguments past the end of the parameter list are not
                // type-checked.
                if (isInitializer && i >= parameters.Count)
                    break;

                string trimmedArgument = args[i].Trim();
                // Blank arguments are not checked. The first argument whose text fails the
                // parameter's type check rejects the whole call.
                if (trimmedArgument.Length > 0 && !TypeInference.MatchesParameterType (trimmedArgument, parameters[i]))
                {
                    typeMismatch = true;
                    return "";
                }
            }
        }

        string result = "";
        // An omitted argument (empty after trimming) becomes its parameter's default text
        // (_g1533), but only when some parameters are optional. For example, "a, , c" becomes "a,
        // <default of parameter 1>, c".
        bool fillDefaults = argumentCount > requiredCount;
        for (int index = 0; index < args.Length; index++)
        {
            if (index > 0)
                result += ", ";

            args[index] = args[index].Trim();

            if (isInitializer)
            {
                bool keepAsIs = false;
                string leftPart, rightPart, trailingExpression;
                // A lone trailing argument in the optional position is kept unchanged when TypeInference
                // splits it and finds a trailing expression.
                if (index == requiredCount && index == args.Length - 1
                    && TypeInference.TryGetExpressionType (args[index], true, out leftPart, out rightPart, out trailingExpression) && trailingExpression.Length > 0)
                    keepAsIs = true;

                if (index >= requiredCount)
                {
                    if (!keepAsIs)
                    {
                        ConversionTarget argumentConverter = new ConversionTarget (parameters[requiredCount].TypeName, parameters[requiredCount].GenericSuffix, "");
                        argumentConverter.TryCoerce (ref args[index], suffix, false);
                    }
                    result += args[index];
                    continue;
                }
            }
            else if (fillDefaults && args[index].Length == 0)
                args[index] = parameters[index]._g1533;

            string originalArgument = args[index];
            bool useConverterType;
            // The converter for this parameter decides where the type modifier and array suffix
            // come from. When useConverterType is set they come from the converter, rewritten into
            // of-key and parenthesis form; otherwise they come from the parameter's stored text.
            ConversionTarget converter = parameters[index].Copyright_LorriVik_g1540 (qualifier, suffix, out useConverterType);
            if (converter != null)
                _ = converter.IsNullable;

            string typeModifier, typeSuffix;
            if (useConverterType)
            {
                typeModifier = StaticVars.ConvertAngleBracketsToOfKey (converter.GenericSuffix);
                typeSuffix = GlobalMembers.BracketsToParentheses (converter.ArraySuffix);
            }
            else
            {
                typeModifier = parameters[index].Copyright_LorriVik_g1535;
                typeSuffix = parameters[index]._g1534;
            }

            if (converter != null)
            {
                // These two flags later choose between Keywords.Ref (first) and Keywords.Out
                // (second). A plain variable passed to such a parameter may need a temporary when
                // coercion changes its text.
                if (parameters[index].Copyright_LorriVik_g1530 || parameters[index]._g1531)
                {
                    string argument = args[index];
                    if (IsVariable (argument))
                    {
                        ControlBlock blockKind = GlobalMembers.GetBlockType (text, flag);
                        // Do-while and switch blocks are excluded, so no declaration or
                        // assign-back is ever placed around them.
                        if (blockKind != ControlBlock.DoWhileBlock && blockKind != ControlBlock.SwitchBlock)
                        {
                            string argumentBefore = argument;
                            // Only when TryCoerce reports a change does the argument get its own
                            // temporary. The temporary is declared with the coerced value before
                            // the block, and the original variable is assigned back from it after
                            // the block.
                            if (converter.TryCoerce (ref argument, suffix, false))
                            {
                                string tempName = SharedHelpers.NextTempVarName;
                                string declaration = parameters[index].TypeName + parameters[index].GenericSuffix + parameters[index].ArraySuffix + " " + tempName + " = " + argument + ";";
                                args[index] = tempName;
                                GlobalMembers.AppendBlockBody (ref text, blockKind, sb, declaration, errors, errorCount, ref inserted, ref movedByDeclaration, "");
                                string assignBack = argumentBefore + " = " + tempName;
                                GlobalMembers.InsertAfterBlock (ref text, blockKind, errors, errorCount, assignBack, ref movedByAssignment, true);

                                // For if, else-if and while blocks the nesting counter is lowered
                                // by one while the temporary is registered as a local. The finally
                                // block restores it even if AddMember throws.
                                bool inConditionBlock = blockKind == ControlBlock.IfBlock || blockKind == ControlBlock.ElseIfBlock || blockKind == ControlBlock.WhileBlock;
                                if (inConditionBlock)
                                    NestingCounter.Decrement();
                                try
                                {
                                    AddMember (tempName, "", false, "", parameters[index].TypeName, parameters[index].GenericSuffix, parameters[index].ArraySuffix,
                                        false, false, parameters[index].ArraySuffix.Length > 0, false, false, false, false, false, false, false);
                                }
                                finally
                                {
                                    if (inConditionBlock)
                                        NestingCounter.Increment();
                                }
                            }
                        }
                    }
                }
                else
                    converter.TryCoerce (ref args[index], suffix, false);
            }

            if (parameters[index].Copyright_LorriVik_g1530 || parameters[index]._g1531)
            {
                // Arguments that already carry a ref or out word are left alone. This also keeps
                // the prefix from being added twice when a temporary was made above.
                if (StringFunctions.IndexOfUnqualifiedWord (args[index], Keywords.Ref + " ", 0, false, true, false) == -1
                    && StringFunctions.IndexOfUnqualifiedWord (args[index], Keywords.Out + " ", 0, false, true, false) == -1)
                {
                    // Base and this calls never get the temporaries computed below, but their
                    // arguments still get the ref/out prefix.
                    if (fieldName != Keywords.Base && fieldName != Keywords.This)
                    {
                        bool endsWithEmptyCall, needsTemporary, needsAssignBack, extraFlag;
                        ControlBlock statementBlock;
                        // Analysis uses originalArgument, the text before any coercion, so the
                        // assign-back statement targets the caller's own expression.
                        cGeneral2.AnalyzeRefArgument (text, originalArgument, out endsWithEmptyCall, out needsTemporary, out needsAssignBack, out extraFlag, out statementBlock, flag);
                        if (needsTemporary)
                        {
                            // When cGeneral2 reports an empty call, a trailing "()" is removed before
                            // the argument goes into the temporary.
                            if (endsWithEmptyCall && Extensions.EndsWithOrdinal (args[index], "()"))
                                args[index] = args[index].Substring (0, args[index].Length - 2);

                            string tempReference, tempDeclaration;
                            if (parameters[index].Copyright_LorriVik_g1530)
                                LineConversion.CreateTempDeclaration (parameters[index]._g267, converter.TypeName, typeModifier, typeSuffix, args[index], extraFlag, out tempDeclaration, out tempReference);
                            else
                                LineConversion.CreateTempDeclaration (parameters[index]._g267, converter.TypeName, typeModifier, typeSuffix, out tempDeclaration, out tempReference);

                            // The generated declaration goes through one more CodeConverter call
                            // before it is placed in the block body, and the argument becomes the
                            // temporary's reference.
                            tempDeclaration = CodeConverter.Copyright_LorriVik_g2030 (tempDeclaration, true, false, null, false, true, "");
                            args[index] = tempReference;
                            GlobalMembers.AppendBlockBody (ref text, statementBlock, sb, tempDeclaration, errors, errorCount, ref inserted, ref movedByDeclaration, "");
                            if (needsAssignBack)
                                GlobalMembers.InsertAfterBlock (ref text, statementBlock, errors, errorCount, originalArgument + " = " + tempReference, ref movedByAssignment, true);
                        }
                    }

                    if (parameters[index].Copyright_LorriVik_g1530)
                        args[index] = Keywords.Ref + " " + args[index];
                    else
                        args[index] = Keywords.Out + " " + args[index];
                }
            }

            result += args[index];
        }

        // Rebuilds the list from the converted pieces. Entries before the first index other than
        // -1 in argumentOrder stay positional; that entry and all after it are written as "name:
        // value". For example, order [-1, 2, 1] over converted "a, b, c" gives "a, p2: c, p1: b",
        // where p1 and p2 are the parameter names.
        if (reordered && argumentOrder != null)
        {
            string[] convertedArgs = StringFunctions.SplitOutsideBrackets (result, ',', false);
            result = "";
            bool atNamedArgument = false;
            for (int i = 0; i < argumentOrder.Count; i++)
            {
                int whichArg = argumentOrder[i];
                if (!atNamedArgument && whichArg != -1)
                    atNamedArgument = true;

                if (i > 0)
                    result += ", ";
                if (atNamedArgument)
                    result += parameters[whichArg]._g267 + ": " + convertedArgs[whichArg].Trim();
                else
                    result += convertedArgs[i].Trim();
            }
        }

        return result;
    }

    internal static void ClearLocals()
    {
        localVariables.Clear();
    }

    /// <summary>
    /// Removes every local whose _g2389 level is at or below the given depth number (that is, level
    /// &gt;= given value). The i-- after RemoveAt keeps the index on the element that shifted down,
    /// so adjacent matches are not skipped.
    /// </summary>
    internal static void RemoveLocalsFromLevel (int level)
    {
        for (int i = 0; i < localVariables.Count; i++)
        {
            if (localVariables[i]._g2389 >= level)
            {
                localVariables.RemoveAt (i);
                i--;
            }
        }
    }

    /// <summary>
    /// Removes every local carrying the temporary flag that is tested here, with the same index
    /// correction as RemoveLocalsFromLevel.
    /// </summary>
    internal static void RemoveTemporaryLocals()
    {
        for (int i = 0; i < localVariables.Count; i++)
        {
            if (localVariables[i].Copyright_LorriVik_g2390)
            {
                localVariables.RemoveAt (i);
                i--;
            }
        }
    }

    /// <summary>
    /// Files the line under the current class, in the static or instance table depending on
    /// isShared, creating the list on first use. Each line keeps the directive condition that is
    /// current at the moment it is added.
    /// </summary>
    internal static void AddFieldInitializer (string code, bool isShared, PreprocessDirectiveManager directive)
    {
        string currentClass = PreprocessDirectiveStack.TypeAndNamespaceNesting;
        if (isShared)
        {
            if (!staticInitializers.ContainsKey (currentClass))
                staticInitializers.Add (currentClass, new List<CodeLine>());
            staticInitializers[currentClass].Add (new CodeLine (code, directive));
            return;
        }

        if (!instanceInitializers.ContainsKey (currentClass))
            instanceInitializers.Add (currentClass, new List<CodeLine>());
        instanceInitializers[currentClass].Add (new CodeLine (code, directive));
    }

    internal static void AddOtherInitializer (string code, PreprocessDirectiveManager directive)
    {
        string currentClass = PreprocessDirectiveStack.TypeAndNamespaceNesting;
        if (!otherInitializers.ContainsKey (currentClass))
            otherInitializers.Add (currentClass, new List<CodeLine>());
        otherInitializers[currentClass].Add (new CodeLine (code, directive));
    }

    internal static void AddLateInitializer (string code, PreprocessDirectiveManager directive)
    {
        string currentClass = PreprocessDirectiveStack.TypeAndNamespaceNesting;
        if (!lateInitializers.ContainsKey (currentClass))
            lateInitializers.Add (currentClass, new List<CodeLine>());
        lateInitializers[currentClass].Add (new CodeLine (code, directive));
    }

    /// <summary>
    /// Returns the stored list itself when one exists. A missing class gets a new empty list that
    /// is not stored, so adding to it registers nothing.
    /// </summary>
    internal static List<CodeLine> GetInstanceInitializers (string className)
    {
        if (instanceInitializers.ContainsKey (className))
            return instanceInitializers[className];

        return new List<CodeLine>();
    }

    internal static List<CodeLine> GetOtherInitializers (string className)
    {
        if (otherInitializers.ContainsKey (className))
            return otherInitializers[className];

        return new List<CodeLine>();
    }

    internal static List<CodeLine> GetLateInitializers (string className)
    {
        if (lateInitializers.ContainsKey (className))
            return lateInitializers[className];

        return new List<CodeLine>();
    }

    internal static List<CodeLine> GetStaticInitializers (string className)
    {
        if (staticInitializers.ContainsKey (className))
            return staticInitializers[className];

        return new List<CodeLine>();
    }

    /// <summary>
    /// Empties every one of the fourteen collections. useGivenClassName is not touched here;
    /// AddPrivateMember resets it.
    /// </summary>
    internal static void Clear()
    {
        instanceInitializers.Clear();
        otherInitializers.Clear();
        lateInitializers.Clear();
        staticInitializers.Clear();
        handlesClausesByClass.Clear();
        recordedNamesByClass.Clear();
        membersByName.Clear();
        membersByClass.Clear();
        localVariables.Clear();
        fieldsByName.Clear();
        fieldsByClass.Clear();
        initializeComponentLines.Clear();
        classesWithInsertedInitializeComponent.Clear();
        classesWithInitializeComponentLines.Clear();
    }

    internal static VariableDefinition FindField (string className, string name)		// Note:  Returned var can be null.
    {
        return CodeDetailsPass.FindMatchingMember (className, name, fieldsByClass);
    }

    internal static VariableDefinition FindFieldVariant (string className, string name)		// Note:  Returned var can be null.
    {
        return CodeDetailsPass.FindMatchingMemberIgnoringModifier (className, name, fieldsByClass);
    }

    /// <summary>
    /// Registers a field built from an assembly member description. The type is resolved first: a
    /// generic type-parameter reference is looked up on PreprocessDirectiveStack, and when that
    /// succeeds flag is turned off. Each parameter's _g171 gets the same resolution. The field is
    /// stored under the current nesting, not under className.
    /// </summary>
    internal static void AddFieldFromDeclaration (AssemblyMember declaration, string className, bool flag)
    {
        string name = declaration._g267;
        string typeName, typeModifier, arraySuffix;
        // Members without _g578 are stored with empty type, modifier and array suffix.
        if (declaration._g578)
        {
            if (declaration._g1538.SecondaryStart > -1)
            {
                string resolvedType = PreprocessDirectiveStack.GetGenericTypeParameterConverted (declaration._g1538.SecondaryStart);
                if (resolvedType.Length > 0)
                {
                    GlobalMembers.SplitVbTypeName (resolvedType, out typeName, out typeModifier, out arraySuffix);
                    flag = false;
                }
                else
                {
                    typeName = declaration._g1933.Text;
                    typeModifier = "";
                    arraySuffix = "";
                }
            }
            else
            {
                typeName = declaration._g1933.Text;
                typeModifier = declaration._g1933.GenericText;
                arraySuffix = declaration._g1933._ArrayText;
            }
        }
        else
        {
            typeName = "";
            typeModifier = "";
            arraySuffix = "";
        }

        List<ConvertedParameter> parameters;
        // A declaration without a parameter list stores null parameters rather than an empty list.
        if (declaration._g799 == null)
            parameters = null;
        else
        {
            parameters = new List<ConvertedParameter>();
            foreach (ConvertedParameter parameter in declaration._g799)
            {
                ConvertedParameter copy = parameter._g171;
                if (copy._g1538.SecondaryStart > -1)
                {
                    string resolvedParameterType = PreprocessDirectiveStack.GetGenericTypeParameterConverted (copy._g1538.SecondaryStart);
                    if (resolvedParameterType.Length > 0)
                    {
                        string parameterType, parameterModifier, parameterSuffix;
                        GlobalMembers.SplitVbTypeName (resolvedParameterType, out parameterType, out parameterModifier, out parameterSuffix);
                        copy._g1542 (parameterType, StaticVars.ConvertOfKeyToAngleBrackets (parameterModifier), GlobalMembers.ParenthesesToBrackets (parameterSuffix));
                    }
                }
                parameters.Add (copy);
            }
        }

        // Before storing, the modifier is rewritten to angle-bracket form and the array suffix to
        // bracket form.
        VariableDefinition field = new VariableDefinition (name, className, typeName, StaticVars.ConvertOfKeyToAngleBrackets (typeModifier), GlobalMembers.ParenthesesToBrackets (arraySuffix),
            false, declaration._g1926, false, declaration._g578, false, declaration.Copyright_LorriVik_g795, false, NamingConflict.None,
            false, false, false, false, false, false, false, false, "", declaration._g1929, declaration._g798, parameters, false, flag, new IndexPairs(), false);

        string currentClass = PreprocessDirectiveStack.TypeAndNamespaceNesting;
        // MarkOverloadedMember runs only when the class already had fields, so the first field of
        // a class is never compared.
        if (!fieldsByClass.ContainsKey (currentClass))
            fieldsByClass.Add (currentClass, new List<VariableDefinition>());
        else
            LineConversion.MarkOverloadedMember (fieldsByClass[currentClass], field);
        fieldsByClass[currentClass].Add (field);

        // _g1554 fields and fields whose type is a WinForms control type are kept out of the
        // by-name index, so qualified passes never see them.
        if (!field._g1554 && !FrameworkTypeInfo.IsWinFormsControlType (declaration._g806))
            CollectionExtensions.AddToList<VariableDefinition> (fieldsByName, field, name);

        List<_g851> handlerTargets;
        // The flag tested first here is the one AddPropertyFromDeclaration passes to AddMember as
        // isShared. Only such members, of non-control type, are appended to the list that
        // NamespaceTree returns for className.
        if (declaration.Copyright_LorriVik_g795 && !FrameworkTypeInfo.IsWinFormsControlType (declaration._g806) && NamespaceTree.TryGetNamespaces (className, out handlerTargets))
            handlerTargets.Add (new _g851 (name, false, false, declaration._g578, declaration._g1929 > 0, declaration._g1929, declaration._g798, false,
                declaration._g578 ? declaration._g1933.IsIndexable : false));
    }

    /// <summary>
    /// Follows AddFieldFromDeclaration with these differences: the type is always resolved, there
    /// are no parameters, the modifier and suffix are stored without conversion, and no overload
    /// marking takes place.
    /// </summary>
    internal static void AddSimpleFieldFromDeclaration (AssemblyMember declaration, string className, bool flag)
    {
        string name = declaration._g267;
        string typeName, typeModifier, arraySuffix;
        if (declaration._g1538.SecondaryStart > -1)
        {
            string resolvedType = PreprocessDirectiveStack.GetGenericTypeParameterConverted (declaration._g1538.SecondaryStart);
            if (resolvedType.Length > 0)
            {
                GlobalMembers.SplitVbTypeName (resolvedType, out typeName, out typeModifier, out arraySuffix);
                flag = false;
            }
            else
            {
                typeName = declaration._g1933.Text;
                typeModifier = "";
                arraySuffix = "";
            }
        }
        else
        {
            typeName = declaration._g1933.Text;
            typeModifier = declaration._g1933.GenericText;
            arraySuffix = declaration._g1933._ArrayText;
        }

        VariableDefinition field = new VariableDefinition (name, className, typeName, typeModifier, arraySuffix,
            false, declaration._g1926, true, false, false, declaration.Copyright_LorriVik_g795, false, NamingConflict.None,
            false, false, false, !declaration._g1928, false, false, false, false, "", 0, 0, null, false, flag, new IndexPairs(), false);

        string currentClass = PreprocessDirectiveStack.TypeAndNamespaceNesting;
        List<VariableDefinition> fields;
        if (fieldsByClass.TryGetValue (currentClass, out fields))
            fields.Add (field);
        else
            fieldsByClass.Add (currentClass, new List<VariableDefinition>() { field });

        if (!field._g1554 && !FrameworkTypeInfo.IsWinFormsControlType (declaration._g806))
            CollectionExtensions.AddToList<VariableDefinition> (fieldsByName, field, name);

        List<_g851> handlerTargets;
        if (declaration.Copyright_LorriVik_g795 && !FrameworkTypeInfo.IsWinFormsControlType (declaration._g806) && NamespaceTree.TryGetNamespaces (className, out handlerTargets))
            handlerTargets.Add (new _g851 (name, false, true, false, false, 0, 0, false, declaration._g1933.IsIndexable));
    }

    /// <summary>
    /// Registers a property as a class member through AddMember rather than as a field. Access is
    /// "protected" when _g1926 is set and "public" otherwise, and the array flag is true whenever a
    /// non-empty array suffix remains.
    /// </summary>
    internal static void AddPropertyFromDeclaration (AssemblyMember declaration, string className, bool flag)
    {
        string name = declaration._g267;
        string typeName, typeModifier, arraySuffix;
        if (declaration._g1538.SecondaryStart > -1)
        {
            string resolvedType = PreprocessDirectiveStack.GetGenericTypeParameterConverted (declaration._g1538.SecondaryStart);
            if (resolvedType.Length > 0)
            {
                GlobalMembers.SplitVbTypeName (resolvedType, out typeName, out typeModifier, out arraySuffix);
                flag = false;
            }
            else
            {
                typeName = declaration._g1933.Text;
                typeModifier = "";
                arraySuffix = "";
            }
        }
        else
        {
            typeName = declaration._g1933.Text;
            typeModifier = declaration._g1933.GenericText;
            arraySuffix = declaration._g1933._ArrayText;
        }

        AddMember (name, className, true, declaration._g1926 ? "protected" : "public", typeName, typeModifier, arraySuffix, false, declaration.Copyright_LorriVik_g795,
            arraySuffix.Length > 0, false, declaration._g1926, false, false, false, flag, false);

        List<_g851> handlerTargets;
        if (declaration.Copyright_LorriVik_g795 && NamespaceTree.TryGetNamespaces (className, out handlerTargets))
            handlerTargets.Add (new _g851 (name, true, false, false, false, 0, 0, false, declaration._g1933.IsIndexable));
    }

    /// <summary>
    /// Always adds a scoped event for the current nesting. The plain event entry is skipped when
    /// the member's type is a WinForms control type.
    /// </summary>
    internal static void RegisterMember (Copyright_LorriVik_g805 member, string declaredType)
    {
        CodeDetailsPass.AddScopedEvent (member._g267, declaredType, PreprocessDirectiveStack.TypeAndNamespaceNesting, member._g807, member._g808, false, false, false);
        if (!FrameworkTypeInfo.IsWinFormsControlType (member._g806))
            CodeDetailsPass.AddEvent (member._g267, declaredType, PreprocessDirectiveStack.TypeAndNamespaceNesting, member._g807, member._g808, false, false);
    }

    /// <summary>
    /// This method and MapMembersVariant hand all four member and field tables to TypeMembers,
    /// which fills them from the given base or interface member lists.
    /// </summary>
    internal static void MapMembers (string typeName, string otherTypeName, string context, Dictionary<string, List<MemberDefinition>> membersByType, List<MemberDefinition> members)
    {
        TypeMembers.InheritBaseMembers (typeName, otherTypeName, context, membersByClass, membersByName, fieldsByClass, fieldsByName, membersByType, members);
    }

    internal static void MapMembersVariant (string typeName, string otherTypeName, string context, Dictionary<string, List<MemberDefinition>> membersByType, List<MemberDefinition> members)
    {
        TypeMembers.InheritInterfaceMembers (typeName, otherTypeName, context, membersByClass, membersByName, fieldsByClass, fieldsByName, membersByType, members);
    }

    /// <summary>
    /// Parses the event list after " Handles " in line and records one clause per event on another
    /// object. References through Keywords.Base, or through Keywords.This with exactly one dot, are
    /// left unrecorded. When the line has no Handles list, a method whose line contains
    /// Keywords.EventArgs gets one clause with empty object and event.
    /// </summary>
    internal static void AddHandlesClauses (string line, string methodName, string methodText)
    {
        string handledEvents = "";
        int keywordPos = StringFunctions.IndexOfInCode (line, " " + Keywords.Handles + " ", 0);
        // The text after the keyword and its two surrounding spaces is the comma list of events.
        if (keywordPos > 0)
            handledEvents = line.Substring (keywordPos + Keywords.Handles.Length + 2).Trim();

        if (handledEvents.Length > 0)
        {
            foreach (string item in StringFunctions.SplitOutsideBrackets (handledEvents, ',', false))
            {
                string eventReference = item.Trim();
                if (eventReference.Length == 0)
                    continue;

                string handler = cGeneral2.GetEventHandlerType (false, line, methodName, eventReference);
                // References for which cGeneral2 finds no handler type are skipped, and so are
                // blank entries.
                if (handler.Length == 0)
                    continue;

                string currentClass = PreprocessDirectiveStack.TypeAndNamespaceNesting;
                if (!handlesClausesByClass.ContainsKey (currentClass))
                    handlesClausesByClass.Add (currentClass, new List<HandlesClause>());

                bool onOtherObject;
                // For example, Keywords.This + ".Button1.Click" has two dots, so it is recorded
                // with object name "Button1". "Button1.Click" also gives "Button1", and a
                // reference without a dot gets an empty object name.
                if (Extensions.StartsWithOrdinal (eventReference, Keywords.Base + "."))
                    onOtherObject = false;
                else if (Extensions.StartsWithOrdinal (eventReference, Keywords.This + ".") && StringFunctions.CountOccurrences (eventReference, '.', false) == 1)
                    onOtherObject = false;
                else
                    onOtherObject = true;

                if (onOtherObject)
                {
                    string objectName;
                    int lastDot = eventReference.LastIndexOf ('.');
                    if (lastDot == -1)
                        objectName = "";
                    else
                        objectName = IdentifierHelper.GetTrailingIdentifier (eventReference.Substring (0, lastDot));

                    handlesClausesByClass[currentClass].Add (new HandlesClause (methodName, methodText, handler, objectName, eventReference));
                }
            }
            // Returns even when nothing was recorded, so the EventArgs fallback applies only to
            // lines that have no Handles list.
            return;
        }

        int otherKeywordPos = StringFunctions.IndexOfInCode (line, Keywords.EventArgs, 0, true, false, false);
        if (otherKeywordPos > 0)
        {
            string handler = cGeneral2.GetEventHandlerType (false, line, methodName, "");
            if (handler.Length > 0)
            {
                string currentClass = PreprocessDirectiveStack.TypeAndNamespaceNesting;
                if (!handlesClausesByClass.ContainsKey (currentClass))
                    handlesClausesByClass.Add (currentClass, new List<HandlesClause>());
                handlesClausesByClass[currentClass].Add (new HandlesClause (methodName, methodText, handler, "", ""));
            }
        }
    }

    /// <summary>
    /// Collects, for the current class, every clause on the given object name (ignoring case) that
    /// has not yet been taken, and marks each one taken (_g2424). A second call for the same name
    /// finds none. handlers stays null when the class has no clauses at all, and is an empty list
    /// when it has clauses but none match.
    /// </summary>
    internal static void TakeHandlersForField (string fieldName, out List<WithEventsHandler> handlers)
    {
        handlers = null;
        string currentClass = PreprocessDirectiveStack.TypeAndNamespaceNesting;
        if (handlesClausesByClass.ContainsKey (currentClass))
        {
            List<HandlesClause> clauses = handlesClausesByClass[currentClass];
            handlers = new List<WithEventsHandler>();
            for (int i = 0; i < clauses.Count; i++)
            {
                if (!clauses[i]._g2424 && StringFunctions.EqualsIgnoreCase (clauses[i]._g2423, fieldName))
                {
                    string eventName;
                    // The event name is the text after the last dot of the stored reference, or
                    // the whole reference when there is no dot.
                    int lastDot = clauses[i].Copyright_LorriVik_g2420.LastIndexOf ('.');
                    if (lastDot > -1)
                        eventName = clauses[i].Copyright_LorriVik_g2420.Substring (lastDot + 1);
                    else
                        eventName = clauses[i].Copyright_LorriVik_g2420;

                    handlers.Add (new WithEventsHandler (eventName, clauses[i].Copyright_LorriVik_g1715));
                    clauses[i]._g2424 = true;
                }
            }
        }
    }

    /// <summary>
    /// Drops the last dotted segment and looks the rest up as a local or member. For example,
    /// "a.b.c" looks up "a.b". It returns false when there is no dot or no definition is found.
    /// </summary>
    internal static bool QualifierIsFlagged (string name)
    {
        int lastDot = name.LastIndexOf ('.');
        if (lastDot > -1)
        {
            string qualifier = name.Substring (0, lastDot);
            FunctionDefinition member = TypeMembers.FindFunction (qualifier, localVariables, membersByClass, membersByName);
            if (member != null)
                return member._g2387;
        }
        return false;
    }

    /// <summary>
    /// True only when the qualifier is a class member flagged _g2386 whose InheritanceChain is
    /// empty.
    /// </summary>
    internal static bool QualifierIsPlainProperty (string name)
    {
        int lastDot = name.LastIndexOf ('.');
        if (lastDot > -1)
        {
            string qualifier = name.Substring (0, lastDot);
            FunctionDefinition member;
            return TypeMembers.IsClassFunction (qualifier, membersByClass, out member) && member._g2386 && member.InheritanceChain.Length == 0;
        }
        return false;
    }

    /// <summary>
    /// The try/finally makes sure useGivenClassName is switched off again even if AddMember throws.
    /// Otherwise later members would be keyed by a stale class name.
    /// </summary>
    internal static void AddPrivateMember (string name, string className, string typeName)
    {
        useGivenClassName = true;
        try
        {
            AddMember (name, className, true, "private", typeName, "", "", false, false, false, false, false, false, false, false, false, false);
        }
        finally
        {
            useGivenClassName = false;
        }
    }

    /// <summary>
    /// Adds a class member or a local, depending on isClassMember. An empty name is ignored, and a
    /// trailing type character is stripped first. A name that equals className exactly
    /// (case-sensitive) is marked with the MemberSameNameAsEnclosingType conflict.
    /// </summary>
    internal static void AddMember (string name, string className, bool isClassMember, string modifiers, string typeName, string typeModifier, string arraySuffix,
        bool isProperty, bool isShared, bool isArray, bool flagA, bool isProtected, bool flagB, bool flagC, bool isTemporary, bool flagD, bool isExcluded)
    {
        if (name.Length == 0)
            return;

        if (cGeneral2.IsTypeCharacter (name[name.Length - 1]))
            name = name.Substring (0, name.Length - 1);

        bool isPrivate = StringFunctions.EqualsIgnoreCase (modifiers, Keywords.Private);
        bool sameNameAsType = false;
        NamingConflict conflict = NamingConflict.None;
        if (name == className)
        {
            sameNameAsType = true;
            conflict = NamingConflict.MemberSameNameAsEnclosingType;
        }

        FunctionDefinition member = new FunctionDefinition (name, className, isPrivate, typeName, typeModifier, arraySuffix, isProperty, isShared, isArray, flagA, isProtected, flagB, flagC,
            isClassMember, isTemporary, flagD, false, sameNameAsType, conflict, isExcluded);

        if (isClassMember)
        {
            string key;
            if (useGivenClassName)
                key = className;
            else
                key = PreprocessDirectiveStack.TypeAndNamespaceNesting;

            List<FunctionDefinition> members;
            if (membersByClass.TryGetValue (key, out members))
                members.Add (member);
            else
                membersByClass.Add (key, new List<FunctionDefinition>() { member });

            // A member reaches the name index only if it is neither private nor protected, and is
            // not a property whose modifiers start with Keywords.Protected.
            if (!isPrivate && !isProtected && (!isProperty || !Extensions.StartsWithOrdinal (modifiers, Keywords.Protected)))
                CollectionExtensions.AddToList<FunctionDefinition> (membersByName, member, name);
        }
        else
        {
            // Only the local path reports the conflict as a status note; class members just keep
            // it on their definition.
            if (sameNameAsType)
                CheckNameConflict (name, conflict);
            // A local already found by IsLocal is removed through CodeDetailsPass.RemoveByName
            // before the new entry is appended.
            if (IsLocal (name))
                CodeDetailsPass.RemoveByName (name, localVariables);
            localVariables.Add (member);
        }
    }

    /// <summary>
    /// Global members go only into the name index, never into membersByClass, with className used
    /// both as the owning class and as the type name.
    /// </summary>
    internal static void AddGlobalMember (string name, string className)
    {
        if (name.Length == 0)
            return;

        FunctionDefinition member = new FunctionDefinition (name, className, false, className, "", "", false, true, false, false, false, true, false, true, false, false, true, false, NamingConflict.None, false);
        CollectionExtensions.AddToList<FunctionDefinition> (membersByName, member, name);
    }

    /// <summary>
    /// Registers a field, property or function-like member from its declaration line. It works out
    /// access, read/write keywords, the return type and the parameter list. The field is filed
    /// under the current nesting, or under className while a default-instance property is being
    /// added, unless typeFromFirstParameter is set. In that case it goes only into the name index.
    /// </summary>
    internal static void AddField (string modifiers, string name, string className, string declaration, bool isInherited, bool flagA, bool flagB, bool flagC, bool checkConstruction, bool typeFromFirstParameter)
    {
        if (name.Length == 0)
            return;

        bool typeFlag = cGeneral2.LineIsShared (declaration);
        // Inherited members that the line marks as shared are not registered at all.
        if (isInherited)
        {
            if (typeFlag)
                return;
        }

        bool isPrivate = StringFunctions.EqualsIgnoreCase (modifiers, Keywords.Private);
        // Protected needs the exact text "Protected", while private is matched ignoring case.
        bool isProtected = !isPrivate && modifiers == "Protected";
        bool isNewDeclaration = cGeneral2.LineIsPropertyDeclaration (declaration);
        bool declarationFlag = cGeneral2.LineContainsDefault (declaration);
        bool isOtherDeclaration = !isNewDeclaration && cGeneral2.LineContainsFunction (declaration);
        bool sameNameAsType = false;
        NamingConflict conflict = NamingConflict.None;
        if (!isInherited && name == className)
        {
            sameNameAsType = true;
            conflict = NamingConflict.MemberSameNameAsEnclosingType;
        }

        bool hasFirstKeyword, hasSecondKeyword;
        // The ReadOnly and WriteOnly keywords are looked for only in property declarations, and
        // are false otherwise.
        if (isNewDeclaration)
        {
            hasFirstKeyword = StringFunctions.IndexOfUnqualifiedWord (declaration, Keywords.ReadOnly, 0) > -1;
            hasSecondKeyword = StringFunctions.IndexOfUnqualifiedWord (declaration, Keywords.WriteOnly, 0) > -1;
        }
        else
        {
            hasFirstKeyword = false;
            hasSecondKeyword = false;
        }

        string initialType;
        bool trimLastChar = false;
        string removedText = "";
        string constructorArguments = "";
        if (isOtherDeclaration || isNewDeclaration)
        {
            bool stop;
            string expression = cGeneral2.GetReturnType (declaration, name, out trimLastChar, out stop);
            // When cGeneral2 reports stop, the field is not recorded.
            if (stop)
                return;

            // A declaration without a return type falls back to Keywords.Object. Otherwise the
            // text is rewritten by LineRewriter, and a trailing ")" has its bounds moved into
            // constructorArguments before the rest becomes a valid identifier expression.
            if (expression.Length == 0)
                initialType = Keywords.Object;
            else
            {
                LineRewriter.Copyright_LorriVik_g1625 (ref expression, out removedText, true, -1, -1);
                if (Extensions.EndsWith (expression, ')'))
                    LineConversion.ExtractArrayBounds (ref expression, out constructorArguments, "");
                initialType = CommonConverter.ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression (expression);
            }
        }
        else
            initialType = "";

        string ownerName = className;
        string signature = "";
        bool hasSignature = false;
        int parameterCount = 0;
        int requiredCount = 0;
        List<ConvertedParameter> parameters = null;
        string firstArraySuffix = "";
        string firstTypeModifier = "";
        bool signatureFlag = false;
        if (declaration.Length > 0)
        {
            ParameterListParser.GetParameterList (declaration, isNewDeclaration, out hasSignature, out signature, out parameterCount, out requiredCount, out parameters, out signatureFlag);
            // The owner type is taken from the first parameter, which is then removed, and both
            // counts drop by one. This requires a parameter list with at least one entry.
            if (typeFromFirstParameter)
            {
                ownerName = parameters[0].TypeName;
                firstArraySuffix = parameters[0].ArraySuffix;
                firstTypeModifier = parameters[0].GenericSuffix;
                typeFlag = false;
                parameters.RemoveAt (0);
                parameterCount--;
                requiredCount--;
            }
        }

        // The name is trimmed only after the parameter list has been parsed from the full
        // declaration.
        if (trimLastChar)
            name = name.Substring (0, name.Length - 1);

        bool constructionChecked = checkConstruction && CommonConverter.IsDefaultInitialization (declaration, initialType, removedText);
        IndexPairs initializer = new IndexPairs (initialType, removedText);
        VariableDefinition field = new VariableDefinition (name, ownerName, initialType, removedText, constructorArguments,
            isPrivate, isProtected, isNewDeclaration, isOtherDeclaration, isInherited, typeFlag, sameNameAsType, conflict, flagA, flagB, flagC,
            hasFirstKeyword, hasSecondKeyword, hasSignature, declarationFlag, constructionChecked, signature, parameterCount, requiredCount, parameters, signatureFlag,
            false, initializer, typeFromFirstParameter);
        if (typeFromFirstParameter)
        {
            field._g801.converterPluginVersion = firstArraySuffix;
            field._g794 = firstTypeModifier.Length > 0;
        }

        // Overloaded calls are marked against all registered fields before this one is added.
        ParameterListParser.MarkOverloadedCalls (field, fieldsByClass);

        if (!typeFromFirstParameter)
        {
            string key;
            if (DefaultInstanceConverter.AddingDefaultInstanceProperty)
                key = className;
            else
                key = PreprocessDirectiveStack.TypeAndNamespaceNesting;

            List<VariableDefinition> fields;
            if (fieldsByClass.TryGetValue (key, out fields))
            {
                LineConversion.MarkOverloadedMember (fieldsByClass[key], field);
                fields.Add (field);
            }
            else
                fieldsByClass.Add (key, new List<VariableDefinition>() { field });
        }

        // Private fields and fields flagged _g1554 stay out of the name index.
        if (!isPrivate && !field._g1554)
            CollectionExtensions.AddToList<VariableDefinition> (fieldsByName, field, name);
    }

    /// <summary>
    /// Adds the name to the current class's set, creating the set on first use. A duplicate is
    /// ignored.
    /// </summary>
    internal static void RecordName (string name)
    {
        if (!recordedNamesByClass.ContainsKey (PreprocessDirectiveStack.TypeAndNamespaceNesting))
            recordedNamesByClass.Add (PreprocessDirectiveStack.TypeAndNamespaceNesting, new HashSet<string>());

        if (!recordedNamesByClass[PreprocessDirectiveStack.TypeAndNamespaceNesting].Contains (name))
            recordedNamesByClass[PreprocessDirectiveStack.TypeAndNamespaceNesting].Add (name);
    }

    internal static bool HasRecordedName (string name)
    {
        HashSet<string> names;
        if (recordedNamesByClass.TryGetValue (PreprocessDirectiveStack.TypeAndNamespaceNesting, out names) && names.Contains (name))
            return true;
        return false;
    }

    /// <summary>
    /// Tries the exact class key first. Failing that, the first key that
    /// TypeInference.TypeNamesMatch accepts decides the result, even when that answer is false, and
    /// no further keys are tried.
    /// </summary>
    internal static bool HasRecordedNameInClass (string className, string name)
    {
        HashSet<string> names;
        if (recordedNamesByClass.TryGetValue (className, out names) && names.Contains (name))
            return true;

        foreach (string key in recordedNamesByClass.Keys)
        {
            if (TypeInference.TypeNamesMatch (className, key))
                return recordedNamesByClass[key].Contains (name);
        }
        return false;
    }

    /// <summary>
    /// The member counterpart of ReplaceCurrentClassFields, using the same length pre-filter. Every
    /// member of the current class is tried at class level.
    /// </summary>
    internal static void ReplaceCurrentClassMembers (ref string text, string className, StringBuilder sb, List<string> errors, int errorCount, bool option)
    {
        if (membersByClass.Count == 0)
            return;

        List<FunctionDefinition> members;
        if (membersByClass.TryGetValue (PreprocessDirectiveStack.TypeAndNamespaceNesting, out members))
        {
            foreach (FunctionDefinition member in members)
            {
                if (StringFunctions.HasWordOfLength (text, member.Name.Length))
                    ReplaceMember (ref text, member, DimConversionTypes.ClassLevel, sb, errors, errorCount, className, option, -1);
            }
        }
    }

    /// <summary>
    /// Uses the same nested-type test and outer-class derivation as ReplaceOuterClassFields. Static
    /// members are owned by the outer class, and instance members are matched globally only when
    /// either flag tested is set.
    /// </summary>
    internal static void ReplaceOuterClassMembers (ref string text, string className, StringBuilder sb, List<string> errors, int errorCount, bool option)
    {
        if (membersByClass.Count == 0)
            return;

        string currentClass = PreprocessDirectiveStack.TypeAndNamespaceNesting;
        if (currentClass.IndexOf ('.') > -1 && PreprocessDirectiveStack.TypeNesting.IndexOf ('.') > -1)
        {
            int pos = currentClass.LastIndexOf ('.');
            string outerClass = currentClass.Substring (0, pos);

            List<FunctionDefinition> members;
            if (membersByClass.TryGetValue (outerClass, out members))
            {
                foreach (FunctionDefinition member in members)
                {
                    if (member.IsStatic)
                    {
                        if (StringFunctions.HasWordOfLength (text, member.Name.Length))
                            ReplaceMember (ref text, member, DimConversionTypes.ClassLevel, sb, errors, errorCount, outerClass, option, -1);
                    }
                    else if (member.Copyright_LorriVik_g855 || member._g1554)
                    {
                        if (StringFunctions.HasWordOfLength (text, member.Name.Length))
                            ReplaceMember (ref text, member, DimConversionTypes.Global, sb, errors, errorCount, className, option, -1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Every local, including parameters and temporaries, is matched with local scope.
    /// </summary>
    internal static void ReplaceLocals (ref string text, string className, StringBuilder sb, List<string> errors, int errorCount, bool option)
    {
        foreach (FunctionDefinition local in localVariables)
        {
            if (StringFunctions.HasWordOfLength (text, local.Name.Length))
                ReplaceMember (ref text, local, DimConversionTypes.Local, sb, errors, errorCount, className, option, -1);
        }
    }

    /// <summary>
    /// Mirrors the dot pass of ReplaceQualifiedFields over membersByName. Members reached through
    /// this or base are skipped, and the scan skips past each name it examines.
    /// </summary>
    internal static void ReplaceQualifiedMembers (ref string text, string className, StringBuilder sb, List<string> errors, int errorCount, bool option)
    {
        if (membersByName.Count == 0)
            return;

        bool noQuotes = text.IndexOf ('"') == -1;
        int dotPos = -1;
        while ((dotPos = StringFunctions.IndexOfInCode (text, '.', dotPos + 1, noQuotes)) > -1)
        {
            if (dotPos == text.Length - 1)
                return;

            int posAfterDot = dotPos + 1;
            string memberName = IdentifierHelper.GetLeadingIdentifier (text.Substring (posAfterDot));
            if (memberName.Length == 0)
                continue;

            if (!StringFunctions.HasWordOfLength (text, 4)
                || !StringFunctions.EndsWithWord (text.Substring (0, dotPos), Keywords.This, false, true)
                && !StringFunctions.EndsWithWord (text.Substring (0, dotPos), Keywords.Base, false, true))
            {
                List<FunctionDefinition> members;
                if (membersByName.TryGetValue (memberName, out members))
                {
                    foreach (FunctionDefinition member in members)
                    {
                        if (member.ClassName.Length > 0 && ReplaceMember (ref text, member, DimConversionTypes.Global, sb, errors, errorCount, className, option, posAfterDot))
                            break;		// Insert positions could get out of step if another member with the same name were replaced too.
                    }
                }
                dotPos += memberName.Length - 1;
            }
        }
    }

    /// <summary>
    /// Rewrites the occurrences of one member. For members with _g2386 that are not also fields, a
    /// following "()" is stripped first. Then each hit from MemberReferenceMatcher._g589 gets its
    /// spelling restored, the return type's usage conversion, and alias renaming. A member with a
    /// _g2393 field also gets field rewriting. It returns true when at least one hit was found.
    /// </summary>
    private static bool ReplaceMember (ref string text, FunctionDefinition member, DimConversionTypes scope, StringBuilder sb, List<string> errors, int errorCount, string className, bool option,
        int startingSearchMatchPos = -1)
    {
        int replacements = 0;
        int pos;
        if (startingSearchMatchPos > -1)
            pos = startingSearchMatchPos - 1;
        else
            pos = -1;

        // For example, "x = Total() + 1" becomes "x = Total + 1". A call preceded by the
        // Keywords.New word keeps its parentheses.
        if (member._g2386 && !IsField (member.Name))
        {
            int callPos = -1;
            while ((callPos = StringFunctions.IndexOfUnqualifiedWord (text, member.Name + "()", callPos + 1, false, false, false)) > -1)
            {
                string precedingWord = IdentifierHelper.GetTrailingIdentifier (text.Substring (0, callPos));
                if (!StringFunctions.EqualsIgnoreCase (precedingWord, Keywords.New))
                    text = text.Remove (callPos + member.Name.Length, 2);
            }
        }

        int cursor, endPos;
        string qualifier;
        while ((pos = MemberReferenceMatcher._g589 (text, member.Name, scope, pos, member.IsStatic, member.QualifiedClassName,
            member._g794, member.InheritanceChain, out qualifier, className, out cursor, out endPos, member.ReturnType.IsIndexable, option, CodeOrigin.UserCode)) > -1)
        {
            replacements++;

            if (!ConverterOptions.SuppressCaseAdjustments && !Extensions.StartsWithOrdinal (text.Substring (pos), member.Name) && StringFunctions.StartsWithWord (text.Substring (pos), member.Name))
            {
                // The declared spelling is restored only when ProjectFileUtilities.IsLegacyProject is set, or the match
                // is not inside a _g143.Curly bracket region according to _g144._g152.
                if (ProjectFileUtilities.IsLegacyProject || !BracketHelper.IsInsideBrackets (text, pos, BracketType.Curly))
                    StringFunctions.ReplaceAt (ref text, pos, member.Name.Length, member.Name);
            }

            int cursorBefore = cursor;
            // pos follows the usage conversion by the distance cursor moved, so the alias check
            // below still lands on the name.
            member.ReturnType.ConvertUsage (ref text, qualifier, ref cursor, ref endPos, "");
            pos += cursor - cursorBefore;

            if (member.HasAlias && pos < text.Length && StringFunctions.StartsWithWord (text.Substring (pos), member.Name))
                StringFunctions.ReplaceAt (ref text, pos, member.Name.Length, ConverterSettings.ApplyRenamingToken (member.Name));

            if (startingSearchMatchPos > -1)
                break;
        }

        // The _g2393 field is run through ReplaceField twice, first for the name followed by
        // ".Invoke" and then for the bare name, with its own inserted flag that the caller never
        // sees.
        if (member._g2393 != null)
        {
            bool inserted = false;
            ReplaceField (ref text, false, member._g2393, member.Name + ".Invoke", scope, className, option, sb, errors, errorCount, false, ref inserted, true, -1);
            ReplaceField (ref text, false, member._g2393, member.Name, scope, className, option, sb, errors, errorCount, false, ref inserted, true, -1);
        }

        return replacements > 0;
    }

    /// <summary>
    /// Looks only in the current class and compares names case-sensitively. It returns true for the
    /// first field with that name flagged _g2398.
    /// </summary>
    internal static bool IsFlaggedField (string name)
    {
        if (fieldsByClass.Count > 0)
        {
            string currentClass = PreprocessDirectiveStack.TypeAndNamespaceNesting;
            List<VariableDefinition> fields;
            if (fieldsByClass.TryGetValue (currentClass, out fields))
            {
                for (int i = 0; i < fields.Count; i++)
                {
                    if (fields[i].Name == name && fields[i]._g2398)
                        return true;
                }
            }
        }
        return false;
    }

    internal static string GetFieldText (string name)
    {
        return TypeMembers.GetVariableType (name, fieldsByClass, fieldsByName);
    }
    internal static VariableDefinition FindFieldByName (string name)
    {
        return TypeMembers.FindVariable (name, fieldsByClass, fieldsByName, true);
    }
    internal static bool IsFieldNameVariant (string name)
    {
        return TypeMembers.IsInstanceVariable (name, fieldsByClass, fieldsByName);
    }
    internal static string ResolveName (string name, int position)
    {
        return TypeMembers.FormatExpressionArrayInfo (name, localVariables, membersByClass, membersByName, fieldsByClass, fieldsByName, position);
    }
    internal static bool TryGetMemberType (string name, out string typeName, out string typeModifier, out string arraySuffix)
    {
        return TypeMembers.TryGetFunctionType (name, out typeName, out typeModifier, out arraySuffix, localVariables, membersByClass, membersByName);
    }
    internal static bool TryGetFieldType (string name, out string typeName, out string typeModifier, out string arraySuffix)
    {
        return TypeMembers.TryGetVariableType (name, out typeName, out typeModifier, out arraySuffix, fieldsByClass, fieldsByName);
    }
    internal static bool Classify (string name, out bool first, out bool second, out bool third, out bool fourth, out bool fifth)
    {
        return TypeMembers.TryGetMemberKind (name, localVariables, membersByClass, membersByName, fieldsByClass, fieldsByName, out first, out second, out third, out fourth, out fifth);
    }
    internal static bool IsKnownName (string name)
    {
        return TypeMembers.IsModuleFunction (name, localVariables, membersByClass, membersByName, CodeDetailsPass.PrivateEnumsByScope, CodeDetailsPass.EnumFullNames);
    }
    internal static bool TryResolve (string name, out string first, out string second, out string third)
    {
        return TypeMembers.TryGetIndexedType (name, localVariables, membersByClass, membersByName, fieldsByClass, fieldsByName, out first, out second, out third);
    }

    /// <summary>
    /// Inserts a complete method into lines at insertionIndex when the current class has recorded
    /// lines. The block is a "Private Sub" header named by SharedHelpers, each line indented one
    /// level deeper, #if/#endif around runs of lines that share a condition, "End Sub" and a blank
    /// line. index always points at the last line inserted.
    /// </summary>
    internal static void InsertInitializeComponentLines (List<string> lines, int insertionIndex, string indent)
    {
        string currentClass = PreprocessDirectiveStack.TypeAndNamespaceNesting;
        if (initializeComponentLines.ContainsKey (currentClass))
        {
            string lineIndent = indent + SharedHelpers.Indent;
            int index = insertionIndex;
            lines.Insert (index, lineIndent + "Private Sub " + SharedHelpers.InitializeInstanceFieldsName + "()");

            string lastAddedIfDirective = "";
            foreach (CodeLine codeLine in initializeComponentLines[currentClass])
            {
                // A change of condition closes the open #if and opens a new one when the new
                // condition is not empty. For example, conditions "", "A", "A", "" yield: line1,
                // "#if A", line2, line3, "#endif", line4.
                if (codeLine.IfDirective != lastAddedIfDirective)
                {
                    if (lastAddedIfDirective.Length > 0)
                    {
                        index++;
                        lines.Insert (index, "#endif");
                    }
                    if (codeLine.IfDirective.Length > 0)
                    {
                        index++;
                        lines.Insert (index, "#if " + codeLine.IfDirective);
                    }
                }
                lastAddedIfDirective = codeLine.IfDirective;

                index++;
                lines.Insert (index, lineIndent + SharedHelpers.Indent + codeLine.Text);
            }

            // A block whose last line still had a condition is closed before "End Sub".
            if (lastAddedIfDirective.Length > 0)
            {
                index++;
                lines.Insert (index, "#endif");
            }

            index++;
            lines.Insert (index, lineIndent + "End Sub");
            index++;
            lines.Insert (index, "");

            // Recorded so that InitializeComponentInserted reports true for this class from now
            // on.
            if (!classesWithInsertedInitializeComponent.Contains (currentClass))
                classesWithInsertedInitializeComponent.Add (currentClass);
        }
    }

    internal static bool InitializeComponentInserted
    {
        get
        {
            if (classesWithInsertedInitializeComponent.Contains (PreprocessDirectiveStack.TypeAndNamespaceNesting))
                return true;
            return false;
        }
    }

    /// <summary>
    /// Lines are stored trimmed, so HasInitializeComponentLine only matches trimmed input.
    /// </summary>
    internal static void AddInitializeComponentLine (string line, PreprocessDirectiveManager directive)
    {
        string currentClass = PreprocessDirectiveStack.TypeAndNamespaceNesting;
        if (!initializeComponentLines.ContainsKey (currentClass))
            initializeComponentLines.Add (currentClass, new List<CodeLine>());
        initializeComponentLines[currentClass].Add (new CodeLine (line.Trim(), directive));

        if (!classesWithInitializeComponentLines.Contains (currentClass))
            classesWithInitializeComponentLines.Add (currentClass);
    }

    internal static bool HasInitializeComponentLine (string line)
    {
        string currentClass = PreprocessDirectiveStack.TypeAndNamespaceNesting;
        List<CodeLine> codeLines;
        if (initializeComponentLines.TryGetValue (currentClass, out codeLines))
        {
            foreach (CodeLine codeLine in codeLines)
            {
                // Ordinal, case-sensitive comparison against the trimmed stored text.
                if (codeLine.Text == line)
                    return true;
            }
        }
        return false;
    }

    internal static bool HasInitializeComponentLines
    {
        get
        {
            // An empty nesting string (code outside any type) always answers false.
            return PreprocessDirectiveStack.TypeAndNamespaceNesting.Length > 0 && classesWithInitializeComponentLines.Contains (PreprocessDirectiveStack.TypeAndNamespaceNesting);
        }
    }

    internal static bool TryGetMemberConflict (string name, out NamingConflict conflict)
    {
        return TypeMembers.TryGetClassFunctionAlias (name, membersByClass, out conflict);
    }

    internal static bool TryGetFieldConflict (string name, out NamingConflict conflict)
    {
        return TypeMembers.TryGetClassVariableAlias (name, fieldsByClass, out conflict);
    }

    /// <summary>
    /// Only the MemberSameNameAsEnclosingType conflict produces a status note, and each call adds
    /// one.
    /// </summary>
    internal static void CheckNameConflict (string name, NamingConflict conflict)
    {
        if (conflict != NamingConflict.MemberSameNameAsEnclosingType)
            return;

        StatusList.AddAStatusMessage (ConversionNote.MembersCannotBeNamedSameAsEnclosingType);
    }
}
