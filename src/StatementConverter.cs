/*
 * Rewrites single lines of Visual Basic source into C# text. Each method handles one statement
 * kind: doc comments, generic headers, Imports, Using blocks, events, type headers, declarations,
 * Catch, For Each, Declare, directives and a set of expression forms. Every method takes the line
 * by ref and edits it in place through string helpers. Extra results such as constraints, delegate
 * lines or attributes come back through out parameters. Several methods also insert or overwrite
 * entries in the shared list of source lines, and record symbols and status notes so later lines
 * can see declared types. ConvertDeclaration is the central step: ConvertUsing sends each resource
 * through it, and the four type-header methods share AddPartialModifier and
 * ConvertGenericParameters.
 */
using System;

internal static class StatementConverter
{
    /// <summary>
    /// Turns the ''' prefix into /// and, in the first cref attribute only, rewrites each "(Of
    /// ...)" generic list into curly-brace form, so cref="List(Of T)" ends as cref="List{T}".
    /// </summary>
    internal static void ConvertDocComment(ref string line)
    {
        StringFunctions.ReplaceWord(ref line, "'''", "///", false, false, true);

        int crefIndex;
        if ((crefIndex = Extensions.IndexOfOrdinal(line, "cref=\"")) > -1) {
            int quoteIndex = Extensions.IndexOfOrdinal(line, "\"", crefIndex);
            // The search starts from the opening quote to find its partner. A cref whose quotes
            // never close keeps its text, and only the prefix changes.
            int closingQuoteIndex = StringFunctions.IndexOfClosingQuote(line, quoteIndex);

            if (closingQuoteIndex > -1) {
                bool changed = false;
                // original is the attribute value without its quotes. Its length is the span to
                // overwrite later, because converted is shorter once any "(Of " has collapsed to
                // one brace.
                string original = line.Substring((quoteIndex + 1), (closingQuoteIndex - quoteIndex - 1));
                string converted = original;
                int ofIndex = -1;
                // Each pass searches from one past the previous match. For "Dictionary(Of K,
                // List(Of V))" the outer list is rewritten first, then the search goes on from
                // index 11 and finds the inner one.
                while ((ofIndex = Extensions.IndexOfOrdinal(converted, "(Of ", (ofIndex + 1))) > -1) {
                    int closeIndex = BracketHelper.FindMatchingClose(converted, ofIndex, BracketType.Round);
                    if (closeIndex > -1) {
                        // The closing parenthesis is replaced before the "(Of " text. Replacing
                        // those four characters with one brace shifts everything after it by
                        // three, which would leave closeIndex pointing at the wrong character if
                        // the order were reversed. For "List(Of T)": ofIndex is 4, closeIndex is
                        // 9, and the result is "List{T}".
                        StringFunctions.ReplaceAt(ref converted, closeIndex, 1, "}");
                        StringFunctions.ReplaceAt(ref converted, ofIndex, "(Of ".Length, "{");
                        changed = true;
                    }
                }
                // The value is written back only when something changed, so a cref with no generic
                // list keeps its exact original text.
                if (changed) {
                    StringFunctions.ReplaceAt(ref line, (quoteIndex + 1), original.Length, converted);
                }
            }
        }
    }

    /// <summary>
    /// Rewrites the first "(Of ...)" list in a type header into angle brackets. Its constraints are
    /// collected as C# where clauses for the caller to append after the header. For "Class Box(Of T
    /// As IDisposable, U)" the header gains "&lt;T, U&gt;", and constraints becomes " where T:
    /// IDisposable".
    /// </summary>
    internal static void ConvertGenericParameters(ref string line, out string constraints)
    {
        constraints = "";
        // A line without a parenthesis cannot hold a generic list. constraints stays empty on this
        // and every other early return.
        if (line.IndexOf('(') == -1) {
            return;
        }

        int openIndex = StringFunctions.IndexOfInCode(line, ("(" + Keywords.Of), 0);
        if (openIndex == -1) {
            return;
        }
        // The (Of must open the first parenthesis on the line. If another parenthesis comes
        // earlier, the Of belongs to something later, such as a generic type inside a parameter
        // list, and the header is left alone.
        if (openIndex > line.IndexOf('(')) {
            return;
        }
        int closeIndex = BracketHelper.FindMatchingClose(line, openIndex, BracketType.Round);
        if (closeIndex == -1) {
            return;
        }

        // inner is the text between the parentheses with the Of word dropped, for example "T As
        // IComparable, U". The split ignores commas inside nested brackets, so "T As {Class, New}"
        // stays one parameter.
        string inner = BracketHelper.GetBracketContents(line, openIndex, BracketType.Round);
        StringFunctions.ReplaceWord(ref inner, (Keywords.Of + " "), "", false);
        string[] parameters = StringFunctions.SplitOutsideBrackets(inner, ',', false);
        string result = "";
        foreach (string parameter in parameters) {
            string name = parameter.Trim();
            // Only a parameter with an As clause yields a where clause. A bare name such as U goes
            // straight to the output list.
            int asIndex = StringFunctions.IndexOfUnqualifiedWord(name, Keywords.As, 0);
            if (asIndex > -1) {
                // asIndex + 2 steps over the two letters of As to reach the constraint text.
                string constraint = name.Substring((asIndex + 2)).Trim();
                // VB writes the constructor constraint as New, while C# needs parentheses after
                // it. New is widened unless it already carries them.
                if ((StringFunctions.IndexOfUnqualifiedWord(constraint, Keywords.New, 0) > -1) && (StringFunctions.IndexOfUnqualifiedWord(constraint, (Keywords.New + "()"), 0) == -1)) {
                    StringFunctions.ReplaceWord(ref constraint, Keywords.New, (Keywords.New + "()"), false);
                }
                bool isList;
                // A braced constraint is a list. Its outer braces are cut off here and its items
                // are sorted below. A single constraint such as "T As IDisposable" is used as
                // written.
                if (Extensions.StartsWith(constraint, '{')) {
                    constraint = constraint.Substring(1, (constraint.Length - 2));
                    isList = true;
                }
                else {
                    isList = false;
                }
                name = name.Substring(0, asIndex).Trim();
                StringFunctions.ReplaceWord(ref constraint, Keywords.Class, Keywords.Class, false);
                StringFunctions.ReplaceWord(ref constraint, Keywords.Structure, Keywords.Struct, false);
                // A constraint that holds its own generic arguments, such as IComparer(Of T), is
                // passed to a LineRewriter call when both a parenthesis and "(Of " appear. That
                // call's second output is not used.
                if ((constraint.IndexOf('(') > -1) && (StringFunctions.IndexOfInCode(constraint, "(Of ", 0, false, true, false) > -1)) {
                    string genericArguments;
                    LineRewriter.Copyright_LorriVik_g1625(ref constraint, out genericArguments, false, -1, -1);
                }
                // C# requires the items of a where clause in a set order: class or struct first,
                // then one base class, then interfaces, then new() last. The loop sorts the VB
                // list into those four buckets, and the joins below rebuild it in that order.
                if (isList) {
                    string kindConstraint = "";
                    string newConstraint = "";
                    string interfaces = "";
                    string baseType = "";
                    // The split again ignores commas inside brackets, so a generic interface with
                    // several arguments stays one item.
                    foreach (string item in StringFunctions.SplitOutsideBrackets(constraint, ',', false)) {
                        string part = item.Trim();
                        if ((part == "class") || (part == "struct")) {
                            kindConstraint = part;
                        }
                        else if (part == "new()") {
                            newConstraint = "new()";
                        }
                        else if ((Extensions.StartsWith(part, 'I') || (baseType.Length > 0))) {
                            if (interfaces.Length > 0) {
                                interfaces += ", ";
                            }
                            interfaces += part;
                        }
                        else {
                            baseType = part;
                        }
                    }
                    constraint = "";
                    if (kindConstraint.Length > 0) {
                        constraint = kindConstraint;
                    }
                    if (baseType.Length > 0) {
                        if (constraint.Length > 0) {
                            constraint += ", ";
                        }
                        constraint += baseType;
                    }
                    if (interfaces.Length > 0) {
                        if (constraint.Length > 0) {
                            constraint += ", ";
                        }
                        constraint += interfaces;
                    }
                    if (newConstraint.Length > 0) {
                        if (constraint.Length > 0) {
                            constraint += ", ";
                        }
                        constraint += newConstraint;
                    }
                }
                // Each constrained parameter appends its own clause. Two constrained parameters
                // give " where T: ... where U: ...", each clause starting with a space so it can
                // be appended straight to the header.
                constraints += (" where " + name + ": " + constraint);
            }
            // Out and In mark covariant and contravariant type parameters. C# spells them in lower
            // case.
            if (StringFunctions.StartsWithWord(name, "Out ")) {
                StringFunctions.ReplaceWord(ref name, "Out ", "out ", false);
            }
            else if (StringFunctions.StartsWithWord(name, "In ")) {
                StringFunctions.ReplaceWord(ref name, "In ", "in ", false);
            }
            if (result.Length == 0) {
                result = name;
            }
            else {
                result += (", " + name);
            }
        }
        // The whole span from the "(" through its matching ")" is replaced. In "Class Pair(Of K,
        // V)" only "(Of K, V)" changes, and it becomes "<K, V>".
        result = ("<" + result + ">");
        StringFunctions.ReplaceAt(ref line, openIndex, (1 + closeIndex - openIndex), result);
    }

    /// <summary>
    /// Converts an Imports statement into a using directive. Out parameters tell the caller whether
    /// to drop the line, what the import names, and an optional extra using line. Alias imports are
    /// recorded in aliases by name, and the first definition of an alias wins. The caller must
    /// check remove before emitting line.
    /// </summary>
    internal static void ConvertImports(ref string line, out bool remove, out string target, System.Collections.Generic.Dictionary<string, string> aliases, out string extraUsing)
    {
        remove = false;
        target = "";
        extraUsing = "";

        // Trimming first puts "using " at index 0. The non-alias branch relies on that when it
        // cuts the prefix off by length.
        line = line.Trim();
        StringFunctions.ReplaceWord(ref line, "Imports ", "using ", false);

        // Any = marks an alias import. "Imports IO = System.IO" gives target "System.IO" and alias
        // name IO.
        int equalsIndex = line.IndexOf('=');
        bool isAlias = (equalsIndex > -1);

        string aliasName;
        if (isAlias) {
            target = line.Substring((equalsIndex + 1)).Trim();
            aliasName = StringFunctions.LastIdentifier(line.Substring(0, equalsIndex));
            if ((aliasName.Length > 0) && !aliases.ContainsKey(aliasName)) {
                aliases.Add(aliasName, target);
            }
        }
        else {
            target = line.Substring("using ".Length).Trim();
            aliasName = "";
        }

        // This block drops imports of Microsoft.VisualBasic itself and of its child namespaces.
        // The Compatibility and Compatibility.VB6 namespaces skip the whole block and are handled
        // further down.
        if ((StringFunctions.IndexOfInCode(line, "MICROSOFT.VISUALBASIC", 0) > -1) && !StringFunctions.EndsWithWord(line, "MICROSOFT.VISUALBASIC.COMPATIBILITY") && !StringFunctions.EndsWithWord(line, "MICROSOFT.VISUALBASIC.COMPATIBILITY.VB6"))
        {
            if (StringFunctions.EndsWithWord(line, "MICROSOFT.VISUALBASIC"))
            {
                remove = true;
                return;
            }
            // ApplicationServices, Devices, FileIO and Logging fall through and are kept as
            // ordinary using directives. Any other child namespace is removed. A non-alias one is
            // first passed with its target to VisualBasic.IdentifyVbFileSystemGone.
            if (!StringFunctions.EndsWithWord(line, "MICROSOFT.VISUALBASIC.APPLICATIONSERVICES") && !StringFunctions.EndsWithWord(line, "MICROSOFT.VISUALBASIC.DEVICES") && !StringFunctions.EndsWithWord(line, "MICROSOFT.VISUALBASIC.FILEIO") && !StringFunctions.EndsWithWord(line, "MICROSOFT.VISUALBASIC.LOGGING"))
            {
                if (!isAlias)
                {
                    VisualBasic.IdentifyVbFileSystemGone(target);
                }
                remove = true;
                return;
            }
        }

        string originalTarget = target;
        bool isKnownModule;
        bool importsType;
        string containingNamespace;
        // ProcessImportedType may rewrite target. It reports whether the import names a type
        // rather than a namespace, whether that type is a known module, and the namespace that
        // contains it. originalTarget is kept so the old text can still be found in the line
        // afterwards.
        NestedTypeQualifier.ProcessImportedType(ref target, isAlias, out isKnownModule, out importsType, out containingNamespace);

        // A C# using directive without an alias or static may only name a namespace, so a type
        // import needs another form. Alias imports of a type are left as they are, because an
        // alias may name a type.
        if (importsType) {
            //only for using statements not for aliases
            if (isAlias) {
                return;
            }
            // With static usings enabled, the line becomes a using static directive. Otherwise the
            // line is commented out with a status note. For a type that is not a known module, a
            // using of its containing namespace is also returned through extraUsing.
            if (ConverterOptions.UseStaticUsing) {
                StringFunctions.ReplaceWord(ref line, "using ", "using static ", false, false, true);
            }
            else {
                if (!isKnownModule && (containingNamespace.Length > 0)) {
                    extraUsing = StringFunctions.GetLeadingWhitespace(line) + "using " + containingNamespace + ";";
                }
                line = GlobalMembers.CommentOut(StatusList.ORIGINAL_LINE_Text);
                StatusList.AddAStatusMessage(ConversionNote.CommentedLineSinceCSharpNonAliasedUsingStatementsOnlyOperateOnNamespaces);
            }
        }
        else if (isKnownModule && !isAlias) {
            remove = true;
        }
        else {
            // An import ending in the Compatibility namespace itself is removed here. Any other
            // import has its rewritten target written back over the original target text.
            if (StringFunctions.EndsWithWord(line, "MICROSOFT.VISUALBASIC.COMPATIBILITY")) {
                remove = true;
            }
            else {
                StringFunctions.ReplaceWord(ref line, originalTarget, target, false);
            }
        }
    }

    /// <summary>
    /// Rewrites a VB Using header into the C# "using (...)" form. Resources declared with the same
    /// type share one statement, since C# allows several declarators of one type. A resource of a
    /// different type, or an assignment to an undeclared name, gets its own nested Using line
    /// inserted below, with a matching End Using and the body indented one more level. Declarations
    /// go through ConvertDeclaration, so their types and initializers are converted first.
    /// </summary>
    internal static void ConvertUsing(ref string line, System.Collections.Generic.List<string> lines, ref int lineIndex, bool removeIndent)
    {
        int usingIndex = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Using, 0);
        string resources = line.Substring(usingIndex + Keywords.Using.Length).Trim();

        // The resource list is cut out of the line, leaving the keyword and indentation. The
        // rebuilt list is put back after the keyword at the end.
        StringFunctions.ReplaceWord(ref line, resources, "", false);

        string[] parts = StringFunctions.SplitOutsideBrackets(resources, ',', false);

        string combined = "";
        string firstTypeName = "";
        bool nested = false;
        int nestedCount = 0;
        // indentation is the header's own leading whitespace, with one indent removed when
        // removeIndent is set. Inserted End Using and Using lines build on it.
        string indentation = StringFunctions.GetLeadingWhitespace(line);
        if (removeIndent) {
            StringFunctions.ReplaceWord(ref indentation, SharedHelpers.Indent, "", false);
        }
        int blockEnd = -1;

        for (int i = 0; i < parts.Length; i++) {
            string part;
            bool isDeclaration = false;
            bool isUndeclared = false;
            // There are three cases. A part with As is a declaration. A part "name = value" whose
            // name is not in the symbol table is an undeclared resource and is treated as an
            // implicit declaration. Anything else, such as an existing variable, is used as
            // written.
            if (StringFunctions.IndexOfUnqualifiedWord(parts[i], Keywords.As, 0) > -1) {
                isDeclaration = true;
            }
            else {
                int equalsIndex = StringFunctions.IndexOfInCode(parts[i], '=', 0, false);
                if (equalsIndex > -1) {
                    string variableName = GlobalMembers.GetLastExpression(parts[i], equalsIndex, OperatorPrecedence.None);
                    if (variableName.Length > 0) {
                        string variableType = GlobalVars.LookupMemberText(variableName);
                        if (variableType.Length == 0) {
                            isUndeclared = true;
                        }
                    }
                }
            }

            if (isDeclaration || isUndeclared) {
                // Prefixing Dim lets ConvertDeclaration treat the resource as a local declaration.
                // Its result starts with the C# type name, which FirstIdentifier then reads.
                parts[i] = (Keywords.Dim + " " + parts[i].Trim());
                part = parts[i].Trim();
                string declaredName;
                bool isWithEvents;
                ConvertDeclaration(Keywords.Dim, ref part, false, false, false, out declaredName, "", false, false, false, out _, out isWithEvents, lines, lineIndex, null, null, false, "");
                string typeName = StringFunctions.FirstIdentifier(part);
                if (firstTypeName == "") {
                    firstTypeName = typeName;
                }
                else if ((typeName == firstTypeName) && !isUndeclared) {
                    part = part.Substring((typeName).Length).TrimStart();
                }
                else {
                    // A resource of another type cannot share the statement. On the first such
                    // case the End Using of the block is located. Each nested resource then
                    // inserts a new End Using at the block end and a new Using line just after the
                    // current line.
                    if (!nested) {
                        nested = true;
                        blockEnd = CSharpMethods.FindEndUsing(lines, lineIndex);
                    }
                    int insertIndex = blockEnd;
                    if (insertIndex > -1) {
                        nestedCount++;
                        lines.Insert(insertIndex, (indentation + Keywords.EndUsing));
                        // Inserting at blockEnd first and after the current line second keeps both
                        // positions valid, because blockEnd lies after the current line. lineIndex
                        // moves onto the new Using line, and blockEnd grows by two for the two
                        // inserted lines. Example: header at 10 and End Using at 12 become header
                        // 10, new Using 11, body 12, inner End Using 13, outer End Using 14.
                        lineIndex = (lineIndex + 1);
                        string prefix = (indentation + StringFunctions.GetIndentation(nestedCount));
                        lines.Insert((lineIndex), (prefix + "Using " + part));
                        blockEnd += 2;
                        int k = (lineIndex + 1);
                        while ((k < blockEnd)) {
                            lines[k] = (SharedHelpers.Indent + lines[k]);
                            k = (k + 1);
                        }
                        // continue keeps this part out of the combined list, because it now has
                        // its own line.
                        continue;
                    }
                }
            }
            else {
                part = parts[i].Trim();
            }
            if (i == 0) {
                combined = part;
            }
            else {
                combined += (", " + part);
            }
        }

        // The converted resources are wrapped in parentheses right after the Using keyword. If
        // every resource was moved to a nested line, the parentheses are empty.
        StringFunctions.ReplaceWord(ref line, (Keywords.Using + " "), (Keywords.Using + " (" + combined + ")"), false);
    }

    /// <summary>
    /// Converts a VB Event declaration into a C# event. With an As clause the declared delegate
    /// type is used directly. With a parameter list, a matching VB Delegate Sub line is built,
    /// converted by MethodDeclaration, and returned through delegateDeclaration for the caller to
    /// emit. The exception is an event that implements an interface member: its delegate type is
    /// looked up from that interface instead, and no delegate line is produced.
    /// </summary>
    internal static void ConvertEvent(string modifiers, ref string line, bool inInterface, out string delegateDeclaration, out string eventName, string className, bool allowExplicitImplementation)
    {
        delegateDeclaration = "";
        string csModifiers = "";
        bool isShadows = false;
        bool implementsInterface = false;
        string interfaceName = "";

        // The Implements clause is cut off the end of the line. Only the first implemented member
        // is used: for "Implements IFoo.Changed, IBar.Changed", interfaceName is "IFoo", the text
        // before the last dot.
        int implementsIndex = StringFunctions.IndexOfInCode(line, (" " + Keywords.Implements + " "), 0);
        string implementsText;
        string[] implemented;
        string firstImplemented;
        int dotIndex;
        if (implementsIndex > -1)
        {
            implementsInterface = true;
            // The offset of 2 plus the keyword length steps over the spaces on each side of
            // Implements.
            implementsText = line.Substring(implementsIndex + 2 + Keywords.Implements.Length);
            implemented = StringFunctions.SplitOutsideBrackets(implementsText, ',', false);
            firstImplemented = implemented[0].Trim();
            dotIndex = firstImplemented.LastIndexOf('.');
            if (dotIndex > -1)
            {
                interfaceName = firstImplemented.Substring(0, dotIndex);
            }
            line = line.Substring(0, implementsIndex);
        }
        StringFunctions.ReplaceWord(ref line, (Keywords.Event + " "), (Keywords.Event + " "), false);
        // Shared becomes static here. isShared is kept for the parameter-list branch, which
        // rebuilds the declaration from scratch.
        bool isShared = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Shared, 0) > -1;
        if (isShared)
        {
            StringFunctions.ReplaceWord(ref line, (Keywords.Shared + " "), (Keywords.Static + " "), false);
        }

        isShadows = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Shadows, 0) > -1;
        // Interface members take no access modifier. Elsewhere the VB modifiers are mapped to C#.
        // An event with none is given public after its indentation, and modifiers then holds
        // Public for the delegate line built later.
        if (!inInterface)
        {
            if (modifiers.Length > 0)
            {
                csModifiers = CommonConverter.GetResultTypeName(modifiers, false);
                StringFunctions.ReplaceWord(ref line, (modifiers + " "), (csModifiers + " "), false);
            }
            else
            {
                int indentLength = ((line.Length - (line.TrimStart(' ')).Length));
                csModifiers = Keywords.Public;
                modifiers = StringFunctions.CapitalizeFirst(Keywords.Public);
                line = line.Insert(indentLength, (csModifiers + " "));
            }
        }

        string handlerName;
        string declaredType;
        string genericSuffix;
        // The parse step yields the event name, a handler delegate name, any As type and that
        // type's generic suffix. Which branch runs below depends on whether an As type was found.
        LorriVik.cGeneral2.ParseEventDeclaration(line, out eventName, out handlerName, out declaredType, out genericSuffix);
        if (declaredType.Length > 0)
        {
            // When the type is generic, the line is cut at its "(Of". The generic part then lives
            // only in genericSuffix and is added back next to the type.
            if (genericSuffix.Length > 0)
            {
                int ofIndex = StringFunctions.IndexOfInCode(line, "(" + Keywords.Of + " ", 0);
                line = line.Substring(0, ofIndex);
            }
            string convertedType = CommonConverter.ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression(declaredType);
            StringFunctions.ReplaceWord(ref line, (" " + Keywords.As + " " + declaredType), "", false);
            // The type moves from the As clause to just after the event keyword, because C#
            // expects "event Type Name". Shadows becomes new in the same step.
            if (isShadows)
            {
                StringFunctions.ReplaceWord(ref line, (Keywords.Shadows + " " + Keywords.Event + " "), (Keywords.New + " " + Keywords.Event + " " + convertedType + genericSuffix + " "), false);
            }
            else
            {
                StringFunctions.ReplaceWord(ref line, (Keywords.Event + " "), (Keywords.Event + " " + convertedType + genericSuffix + " "), false);
            }
            // Explicit implementation is used only when both the caller and the option allow it.
            // The modifiers are removed, because C# forbids them on explicit interface members,
            // and the event name gets the interface prefix, for example "IFoo.Changed".
            if (implementsInterface && (allowExplicitImplementation && ConverterOptions.ExplicitInterfaceImplementation))
            {
                StringFunctions.ReplaceWord(ref line, csModifiers + " ", "", false, false, true);
                StringFunctions.ReplaceWord(ref line, eventName, interfaceName + "." + eventName, false, false, true);
            }
        }
        else
        {
            // An event without a parameter list is given an empty one, so the bracket read below
            // has something to read. parameters is then empty.
            int parenIndex = line.IndexOf('(');
            if (parenIndex == -1)
            {
                line = (line + "()");
                parenIndex = line.IndexOf('(');
            }

            string parameters = BracketHelper.GetBracketContents(line, parenIndex, BracketType.Round).Trim();
            int argumentCount;
            // For an implementing event, the delegate type comes from the interface. Its generic
            // argument count (0 for a non-generic interface) is passed with the base interface
            // name to look up the delegate type, and escape characters are then stripped from the
            // result.
            if (implementsInterface && (interfaceName.Length > 0))
            {
                string interfaceBase;
                string interfaceGenerics;
                InstantCSharp.StaticVars.SplitTypeNameAndKey(interfaceName, out interfaceBase, out interfaceGenerics);
                if (interfaceGenerics.Length > 0)
                {
                    argumentCount = InstantCSharp.StaticVars.GetTypeArgumentCount(interfaceGenerics);
                }
                else
                {
                    argumentCount = 0;
                }
                handlerName = LorriVik.cGeneral2.GetEventDelegateType(interfaceBase, argumentCount, eventName, "");
                handlerName = IdentifierHelper.StripEscapes(handlerName);
            }
            // The C# event line is rebuilt from parts rather than edited. Interface events get no
            // modifier, and Shadows adds new. An event in a class that implements an interface is
            // always public, keeping static if it was Shared.
            string declaration;
            if (inInterface)
            {
                if (isShadows)
                {
                    declaration = Keywords.New + " " + Keywords.Event + " " + handlerName + " " + eventName;
                }
                else
                {
                    declaration = Keywords.Event + " " + handlerName + " " + eventName;
                }
            }
            else
            {
                if (isShadows)
                {
                    declaration = csModifiers + " " + Keywords.New + " " + Keywords.Event + " " + handlerName + " " + eventName;
                }
                else if (implementsInterface)
                {
                    declaration = Keywords.Public + " " + (isShared ?  (Keywords.Static + " "): "") + Keywords.Event + " " + handlerName + " " + eventName;
                }
                else
                {
                    declaration = csModifiers + " " + (isShared ? (Keywords.Static + " ") : "") + Keywords.Event + " " + handlerName + " " + eventName;
                }
            }

            string indentation = StringFunctions.GetLeadingWhitespace(line);
            // Only events that implement nothing emit a delegate. It is written as a VB "Delegate
            // Sub Name(parameters)" line carrying the event's modifiers, run through the
            // method-header converter, then indented and closed with a semicolon.
            if (implementsInterface)
            {
                line = indentation + declaration;
            }
            else
            {
                if (inInterface)
                {
                    delegateDeclaration = StringFunctions.CapitalizeFirst(Keywords.Delegate) + " " + StringFunctions.CapitalizeFirst(Keywords.Sub) + " " + handlerName + "(" + parameters + ")";
                }
                else
                {
                    delegateDeclaration = modifiers + " " + (isShadows ? Keywords.New + " " : "") + StringFunctions.CapitalizeFirst(Keywords.Delegate) + " " + StringFunctions.CapitalizeFirst(Keywords.Sub) + " " + handlerName + "(" + parameters + ")";
                }
                MethodDeclaration headerConverter = new MethodDeclaration();
                headerConverter.convert(modifiers, ref delegateDeclaration, inInterface, false, false, false, false, false, className, true, false, null, null, -1);
                delegateDeclaration = indentation + delegateDeclaration + ";";
                line = indentation + declaration;
            }
        }
    }

    /// <summary>
    /// Applies several expression-level rewrites to one line: VB Global qualification, the Mod
    /// operator, Single literal suffixes inside Font constructor calls, and a note for MyClass,
    /// followed by built-in method calls and a final LineRewriter pass. globalNames returns the
    /// root name of each removed Global. qualifier, each wrapped in fixed start and end markers and
    /// listed once.
    /// </summary>
    internal static void ConvertExpressions(ref string line, out string globalNames)
    {
        globalNames = "";

        // Namespace declarations are skipped. A line without a dot cannot hold "Global.".
        if ((line.IndexOf('.') > -1) && !StringFunctions.StartsWithWord(line.TrimStart(), Keywords.Namespace))
        {
            int globalIndex = -1;
            while ((globalIndex = StringFunctions.IndexOfUnqualifiedWord(line, "Global.", (globalIndex + 1), false, true, false)) > -1)
            {
                // Inside angle brackets the qualifier becomes global::, the C# alias for the
                // global namespace. Elsewhere it is removed and its root name is recorded:
                // "Global.System.IO.File" records System.
                if (BracketHelper.IsInsideBrackets(line, globalIndex, BracketType.Angle))
                {
                    StringFunctions.ReplaceAt(ref line, globalIndex, "Global.".Length, "global::");
                }
                else
                {
                    string rootName = StringFunctions.FirstIdentifier(line.Substring((globalIndex + "Global.".Length)));
                    string marker = "DorbevoGlobalStart" + rootName + "DorbevoGlobalEnd";
                    if (!globalNames.Contains(marker)) {
                        globalNames += marker;
                    }
                    // After the removal, the next search starts one character past the old match
                    // position.
                    line = line.Remove(globalIndex, "Global.".Length);
                }
            }
        }

        // Mod must have a space on each side to match, so the keyword is not touched inside longer
        // names.
        StringFunctions.ReplaceWord(ref line, " Mod ", " % ", true);

        if (line.IndexOf('(') > -1)
        {
            // VB marks Single literals with !, and C# uses the F suffix. Inside a Font constructor
            // call such as New Font(name, 8.25!), a ! before a comma or a closing parenthesis
            // becomes F.
            if ((Extensions.IndexOfOrdinal(line, "System.Drawing.Font(") > -1) || (StringFunctions.IndexOfInCode(line, "new Font(", 0) > -1))
            {
                line = line.Replace("!,", "F,");
                line = line.Replace("!)", "F)");
            }
        }

        if ((line.IndexOf('.') > -1) && (StringFunctions.IndexOfUnqualifiedWord(line, "MyClass.", 0) > -1)) {
            StatusList.AddAStatusMessage(ConversionNote.MyClassKeyword);
        }

        // Built-in call conversion and the LineRewriter pass run last, on a line already cleared
        // of Global. and Mod.
        LineConversion.ConvertBuiltInMethodCalls(ref line);
        LineRewriter._g1647(ref line);
    }

    /// <summary>
    /// Converts a Structure header. Partial placement and access modifiers come first, then
    /// Structure becomes struct and Shadows becomes new, then any generic list becomes angle
    /// brackets, with constraints returned to the caller. A header without a modifier goes through
    /// a LineRewriter call, unless the setting limits access modifiers to the first partial part
    /// and the line is partial.
    /// </summary>
    internal static void ConvertStructureHeader(string originalLine, string modifiers, ref string line, bool isNested, out string constraints)
    {
        // AddPartialModifier may fill modifiers with the access recorded for the type. The check
        // after it therefore sees that borrowed access as well.
        AddPartialModifier(ref line, Keywords.Structure, ref modifiers);
        if (modifiers.Length > 0) {
            StringFunctions.ReplaceWord(ref line, modifiers, CommonConverter.GetResultTypeName(modifiers, false), false);
        }
        else if (!Settings.AccessModifierOnlyOnFirstPartialPart || (StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Partial, 0) <= -1))
        {
            LineRewriter._g1617(ref line, isNested);
        }

        StringFunctions.ReplaceWord(ref line, Keywords.Structure, Keywords.Struct, false);
        StringFunctions.ReplaceWord(ref line, Keywords.Shadows, Keywords.New, false);

        // Any Of in the line triggers the generic conversion. ConvertGenericParameters itself
        // checks that the (Of opens the first parenthesis.
        if (StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Of, 0) > -1)
        {
            ConvertGenericParameters(ref line, out constraints);
        }
        else
        {
            constraints = "";
        }
    }

    /// <summary>
    /// Converts a Class or Module header with the same steps as a structure header, also mapping
    /// MustInherit to abstract and NotInheritable to sealed. kind decides which keyword partial is
    /// placed in front of.
    /// </summary>
    internal static void ConvertClassHeader(string className, DeclarationType kind, string modifiers, ref string line, bool isNested, out string constraints)
    {
        AddPartialModifier(ref line, (kind == DeclarationType.ModuleHeader) ? Keywords.Module : Keywords.Class, ref modifiers);

        if (modifiers.Length > 0) {
            StringFunctions.ReplaceWord(ref line, modifiers, CommonConverter.GetResultTypeName(modifiers, false), false);
        }
        else if (!Settings.AccessModifierOnlyOnFirstPartialPart || (StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Partial, 0) <= -1))
        {
            LineRewriter._g1617(ref line, isNested);
        }

        StringFunctions.ReplaceWord(ref line, Keywords.Class, Keywords.Class, false);
        StringFunctions.ReplaceWord(ref line, Keywords.MustInherit, Keywords.Abstract, false);
        StringFunctions.ReplaceWord(ref line, Keywords.NotInheritable, Keywords.Sealed, false);
        StringFunctions.ReplaceWord(ref line, Keywords.Shadows, Keywords.New, false);

        // A Module becomes a static class, or a sealed class in a legacy project. A partial module
        // keeps partial between that new modifier and the class keyword.
        if (kind == DeclarationType.ModuleHeader)
        {
            if (StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Partial, 0, false, true, false) > -1)
            {
                if (ProjectFileUtilities.IsLegacyProject)
                {
                    StringFunctions.ReplaceWord(ref line, Keywords.Partial + " " + Keywords.Module + " ", Keywords.Sealed + " " + Keywords.Partial + " " + Keywords.Class + " ", false);
                }
                else
                {
                    StringFunctions.ReplaceWord(ref line, Keywords.Partial + " " + Keywords.Module + " ", Keywords.Static + " " + Keywords.Partial + " " + Keywords.Class + " ", false);
                }
            }
            else if (ProjectFileUtilities.IsLegacyProject)
            {
                StringFunctions.ReplaceWord(ref line, Keywords.Module + " ", Keywords.Sealed + " " + Keywords.Class + " ", false);
            }
            else
            {
                StringFunctions.ReplaceWord(ref line, Keywords.Module + " ", Keywords.Static + " " + Keywords.Class + " ", false);
            }
        }

        if (StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Of, 0) > -1)
        {
            ConvertGenericParameters(ref line, out constraints);
        }
        else
        {
            constraints = "";
        }
    }

    /// <summary>
    /// Converts an Enum header and returns its underlying type as a PrimitiveType, which is Int
    /// when there is no As clause. Unlike the other headers, it applies the LineRewriter default
    /// whenever modifiers is empty and does no partial handling.
    /// </summary>
    internal static void ConvertEnumHeader(string modifiers, ref string line, bool isNested, out PrimitiveType underlyingKind)
    {
        if (modifiers.Length > 0)
        {
            StringFunctions.ReplaceWord(ref line, modifiers, CommonConverter.GetResultTypeName(modifiers, false), false);
        }
        else
        {
            LineRewriter._g1617(ref line, isNested);
        }

        StringFunctions.ReplaceWord(ref line, Keywords.Enum, Keywords.Enum, false);
        StringFunctions.ReplaceWord(ref line, Keywords.Shadows, Keywords.New, false);

        int asIndex = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.As, 0);
        string underlyingName;
        bool hasUnderlyingType;
        if (asIndex > -1)
        {
            underlyingName = (line.Substring((asIndex + Keywords.As.Length))).Trim();
            // The As text is mapped to a PrimitiveType and back to a type name, so VB names such
            // as Integer are written in their C# form.
            underlyingKind = TypeInference.GetDataType(underlyingName);
            underlyingName = TypeInference.GetTypeName(underlyingKind);
            hasUnderlyingType = true;
        }
        else
        {
            underlyingKind = PrimitiveType.Int;
            underlyingName = "";
            hasUnderlyingType = false;
        }

        string enumName = LorriVik.cGeneral2.GetEnumHeaderEnumName(line);
        // enumIndex points at the space before the keyword. Adding 1 plus the keyword length cuts
        // the line just after Enum, keeping the indentation and modifiers before it.
        int enumIndex = Extensions.IndexOfOrdinal(line, (" " + Keywords.Enum));
        if (hasUnderlyingType && (underlyingName.Length > 0))
        {
            // The line is rebuilt as the prefix, the name and, when a type name exists, ": type".
            // Anything else after the name, such as the As clause, is dropped.
            line = line.Substring(0, (enumIndex + 1 + Keywords.Enum.Length)) + " " + enumName + ": " + underlyingName;
        }
        else
        {
            line = line.Substring(0, (enumIndex + 1 + Keywords.Enum.Length)) + " " + enumName;
        }
    }

    /// <summary>
    /// Wraps long hexadecimal literals in unchecked((int)...) when their type, read under VB rules,
    /// is unsigned int, long or unsigned long. Only literals of at least 10 characters are checked,
    /// which means 0x plus at least eight digits; seven digits always fit in int.
    /// </summary>
    internal static void ConvertHexLiterals(ref string line)
    {
        int hexIndex = -1;
        while ((hexIndex = StringFunctions.IndexOfInCode(line, "0x", (hexIndex + 1), true, true, false)) > -1) {
            int literalLength = NumberUtilities.GetCHexLiteralLength(line.Substring(hexIndex));
            if (literalLength >= 10) {
                string literal = line.Substring(hexIndex, literalLength);
                bool isInvalid;
                PrimitiveType literalKind = NumberUtilities.GetHexLiteralType(literal, CodeLanguage.VBCode, out isInvalid);

                if (!isInvalid) {
                    // The literal is forced to int. unchecked is required because a constant
                    // outside int's range does not compile with a plain cast.
                    if ((literalKind == PrimitiveType.UnsignedInt) || (literalKind == PrimitiveType.Long) || (literalKind == PrimitiveType.UnsignedLong)) {
                        StringFunctions.ReplaceAt(ref line, hexIndex, literalLength, ("unchecked((int)" + literal + ")"));
                        // hexIndex moves to where the literal now sits, so the next search starts
                        // past its "0x" and the same literal is not wrapped twice.
                        hexIndex += "unchecked((int)".Length;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Makes sure a partial type header reads "Partial keyword". When the header has no access
    /// modifier, it gives it the access recorded for the current type. A line such as "Partial
    /// Public Class A" has Partial removed and reinserted before the keyword, giving "Public
    /// Partial Class A", which matches the C# rule that partial comes right before class, struct or
    /// interface.
    /// </summary>
    private static void AddPartialModifier(ref string line, string typeKeyword, ref string modifiers)
    {
        bool isPartial;
        if (StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Partial, 0) > -1) {
            isPartial = true;
            if (StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Partial + " " + typeKeyword, 0) == -1) {
                StringFunctions.ReplaceWord(ref line, Keywords.Partial + " ", "", false);
                StringFunctions.ReplaceWord(ref line, typeKeyword, Keywords.Partial + " " + typeKeyword, false);
            }
            else {
                StringFunctions.ReplaceWord(ref line, Keywords.Partial + " ", Keywords.Partial + " ", false);
            }
        }
        else if (CodeDetailsPass.CurrentTypeIsPartial) {
            isPartial = true;
            StringFunctions.ReplaceWord(ref line, typeKeyword, Keywords.Partial + " " + typeKeyword, false);
        }
        else {
            isPartial = false;
        }

        // modifiers is passed by ref, so callers see the borrowed access and convert it with the
        // rest of the header.
        if (isPartial && (modifiers.Length == 0)) {
            string otherModifiers = CodeDetailsPass.CurrentTypeAccess;
            if (otherModifiers.Length > 0) {
                line = StringFunctions.GetLeadingWhitespace(line) + otherModifiers + " " + line.Trim();
                modifiers = otherModifiers;
            }
        }
    }

    /// <summary>
    /// Converts an Interface header with the same steps as ConvertStructureHeader, keyed on the
    /// Interface keyword.
    /// </summary>
    internal static void ConvertInterfaceHeader(string originalLine, string modifiers, ref string line, bool isNested, out string constraints)
    {
        AddPartialModifier(ref line, Keywords.Interface, ref modifiers);
        if (modifiers.Length > 0) {
            StringFunctions.ReplaceWord(ref line, modifiers, CommonConverter.GetResultTypeName(modifiers, false), false);
        }
        else if (!Settings.AccessModifierOnlyOnFirstPartialPart || (StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Partial, 0) <= -1))
        {
            LineRewriter._g1617(ref line, isNested);
        }

        StringFunctions.ReplaceWord(ref line, Keywords.Interface, Keywords.Interface, false);
        StringFunctions.ReplaceWord(ref line, Keywords.Shadows, Keywords.New, false);

        if (StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Of, 0) > -1)
        {
            ConvertGenericParameters(ref line, out constraints);
        }
        else
        {
            constraints = "";
        }
    }

    /// <summary>
    /// Works in two passes. The first finds TypeOf followed by an == or != operator and rewrites it
    /// as a C# is test, so "TypeOf obj == Foo" becomes "obj is Foo". The second turns GetType( into
    /// typeof( and changes VB array rank parentheses inside typeof into brackets.
    /// </summary>
    internal static void ConvertTypeOf(ref string line)
    {
        if (line.IndexOf('=') > -1) {
            int typeOfIndex = -1;
            // The length check stops the loop once the previous match reaches the end of the line.
            // Each search starts one past the previous match.
            while ((line.Length > (typeOfIndex + 1)) && (typeOfIndex = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.TypeOf, (typeOfIndex + 1))) > -1) {
                // A TypeOf preceded by a dot is a member name, not the operator.
                if ((typeOfIndex > 0) && (line[(typeOfIndex - 1)] == '.')) {
                    continue;
                }

                bool isParenthesized = false;
                int searchStart;
                int afterKeyword = (typeOfIndex + Keywords.TypeOf.Length);
                // For "TypeOf (x)", the search jumps past the closing parenthesis so that an ==
                // inside the operand is not taken. isParenthesized is set only when "(" comes
                // straight after the keyword with no space. An unclosed parenthesis skips this
                // occurrence.
                if (StringFunctions.NextNonWhitespaceChar(line, afterKeyword) == '(') {
                    int openIndex = StringFunctions.IndexOfInCode(line, '(', afterKeyword, false);
                    if (openIndex == afterKeyword) {
                        isParenthesized = true;
                    }
                    int closeIndex = BracketHelper.FindMatchingClose(line, openIndex, BracketType.Round);
                    if (closeIndex == -1) {
                        continue;
                    }
                    searchStart = closeIndex;
                }
                else {
                    searchStart = typeOfIndex;
                }

                // The earlier of == and != after the operand is used. For != a LineRewriter call
                // runs that may move text, and it updates both indices by ref, so the keyword end
                // is computed again.
                int equalsIndex = StringFunctions.IndexOfInCode(line, "==", searchStart);
                int notEqualsIndex = StringFunctions.IndexOfInCode(line, "!=", searchStart);
                int operatorIndex;
                if (equalsIndex > -1 && (notEqualsIndex == -1 || equalsIndex < notEqualsIndex)) {
                    operatorIndex = equalsIndex;
                }
                else if (notEqualsIndex > -1 && (equalsIndex == -1 || notEqualsIndex < equalsIndex)) {
                    operatorIndex = notEqualsIndex;
                    LineRewriter._g1624(ref line, ref typeOfIndex, ref operatorIndex);
                    afterKeyword = typeOfIndex + Keywords.TypeOf.Length;
                }
                else {
                    operatorIndex = -1;
                }

                if (operatorIndex > -1) {
                    // The type after the operator may be wrapped in parentheses, as in "== (Foo)".
                    // Those are removed when the bracketed text holds more than parentheses,
                    // spaces and commas, so an array suffix such as "()" stays.
                    string typeText = GlobalMembers.GetNextExpression(line, (operatorIndex + 1), OperatorPrecedence.None);
                    if (Extensions.EndsWith(typeText, ')')) {
                        int typeStart = Extensions.IndexOfOrdinal(line, typeText);
                        int typeEnd = typeStart + typeText.Length - 1;
                        int openIndex = BracketHelper.FindEnclosingOpenBracket(line, typeEnd, BracketType.Round);
                        if (openIndex > -1) {
                            string bracketText = line.Substring(openIndex, 1 + typeEnd - openIndex);
                            if (StringFunctions.ContainsCharNotIn(bracketText, "() ,")) {
                                GlobalMembers.RemoveParenthesesAt(ref line, openIndex);
                            }
                        }
                    }

                    // The operator is replaced before the keyword is removed. Its two characters
                    // lie after the keyword, so removing the keyword afterwards cannot shift
                    // operatorIndex. Without parentheses the keyword and its following space go;
                    // with them only the keyword goes, leaving "(x) is Foo".
                    StringFunctions.ReplaceAt(ref line, operatorIndex, 2, Keywords.Is);
                    if (isParenthesized) {
                        line = line.Remove(typeOfIndex, Keywords.TypeOf.Length);
                    }
                    else {
                        line = line.Remove(typeOfIndex, (1 + Keywords.TypeOf.Length));
                    }
                }
            }
        }

        if (line.IndexOf('(') > -1) {
            // GetType( is matched only as an unqualified word, so calls written after a dot keep
            // their name.
            StringFunctions.ReplaceUnqualifiedWord(ref line, "GetType(", "typeof(", true);
            int typeOfIndex = -1;
            while ((typeOfIndex = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.TypeOf + "(", (typeOfIndex + 1))) > -1) {
                // Each replacement swaps two characters for two, so inner keeps its length and can
                // be written back over the same span. "typeof(Integer(,))" becomes
                // "typeof(Integer[,])".
                string inner = BracketHelper.GetBracketContents(line, (typeOfIndex + Keywords.TypeOf.Length), BracketType.Round);
                StringFunctions.ReplaceWord(ref inner, "()", "[]", true);
                StringFunctions.ReplaceWord(ref inner, "(,", "[,", true);
                StringFunctions.ReplaceWord(ref inner, ",)", ",]", true);
                StringFunctions.ReplaceAt(ref line, (typeOfIndex + Keywords.TypeOf.Length + 1), inner.Length, inner);
            }
        }
    }

    /// <summary>
    /// Turns each TryCast(value, Type) into "value as Type". When a dot follows, as in TryCast(o,
    /// Foo).Bar, parentheses are added because member access binds tighter than as in C#, giving
    /// "(o as Foo).Bar". A call with other than two arguments ends the method.
    /// </summary>
    internal static void ConvertTryCast(ref string line)
    {
        if (line.IndexOf('(') == -1)
        {
            return;
        }

        int castIndex = -1;
        while ((castIndex = StringFunctions.IndexOfUnqualifiedWord(line, "TryCast(", (castIndex + 1))) > -1)
        {
            int openIndex = ((castIndex + "TryCast".Length));
            string inner = BracketHelper.GetBracketContents(line, openIndex, BracketType.Round);
            string[] arguments = StringFunctions.SplitOutsideBrackets(inner, ',', false);
            if (arguments.Length != 2)
            {
                return;
            }

            int closeIndex = BracketHelper.FindMatchingClose(line, openIndex, BracketType.Round);
            string targetType = arguments[1].Trim();
            string genericArguments;
            // The target type goes through a LineRewriter call. If it then ends in ")", the
            // parentheses enclosing its end are removed.
            LineRewriter.Copyright_LorriVik_g1625(ref targetType, out genericArguments, false, -1, -1);
            int typeOpenIndex;
            if (Extensions.EndsWith(targetType, ')'))
            {
                typeOpenIndex = BracketHelper.FindEnclosingOpenBracket(targetType, (targetType.Length - 1), BracketType.Round);
                if (typeOpenIndex > -1)
                {
                    GlobalMembers.RemoveParenthesesAt(ref targetType, typeOpenIndex);
                }
            }

            string expression = (arguments[0].Trim() + " " + Keywords.As + " " + targetType);
            if (StringFunctions.NextNonWhitespaceChar(line, (closeIndex + 1)) == '.')
            {
                StringFunctions.ReplaceAt(ref line, castIndex, (1 + closeIndex - castIndex), ("(" + expression + ")"));
            }
            else
            {
                StringFunctions.ReplaceAt(ref line, castIndex, (1 + closeIndex - castIndex), expression);
            }
        }
    }

    /// <summary>
    /// Converts a Catch line to "catch (Type name)" with an optional when filter, and a bare Catch
    /// stays bare. "Catch ex As IOException When retry" becomes a catch with "when (retry)" if
    /// exception filters are enabled. Otherwise the When part is appended as a trailing // comment
    /// with a status note. The caught variable is registered in the symbol table.
    /// </summary>
    internal static void ConvertCatch(ref string line, System.Collections.Generic.List<CatchVariable> knownVariables)
    {
        if (StringFunctions.EqualsIgnoreCase(line.Trim(), Keywords.Catch))
        {
            StringFunctions.ReplaceWord(ref line, Keywords.Catch, Keywords.Catch, false);
            return;
        }

        int catchIndex = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Catch, 0);
        // The When part is cut off before the variable and type are parsed, so it never reaches
        // the As split.
        int whenIndex = StringFunctions.IndexOfInCode(line, " When ", 0);
        string commentedFilter = "";
        string filter = "";
        string condition;
        if (whenIndex > -1)
        {
            if (ConverterOptions.UseExceptionFilters)
            {
                condition = line.Substring((whenIndex + " When".Length)).Trim();
                filter = " when (" + condition + ")";
            }
            else
            {
                commentedFilter = line.Substring(whenIndex);
                StatusList.AddAStatusMessage(ConversionNote.NoEquivalentToWhen);
            }
            line = line.Substring(0, whenIndex);
        }

        string variableName = "";
        string typeName = "";
        string genericSuffix = "";
        string arraySuffix = "";
        int asIndex = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.As, catchIndex);
        // nameStart assumes exactly one character between Catch and the variable name.
        int nameStart = catchIndex + Keywords.Catch.Length + 1;
        // With As, the type is split into base name, generic part and array part, and each is
        // converted to C# form.
        if (asIndex > -1)
        {
            string typeText;
            LorriVik.cGeneral2.SplitNameAndType(line.Substring(nameStart).Trim(), out variableName, out typeText);
            string baseType;
            string genericPart;
            string arrayPart;
            GlobalMembers.SplitVbTypeName(typeText, out baseType, out genericPart, out arrayPart);
            typeName = CommonConverter.ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression(baseType);
            genericSuffix = InstantCSharp.StaticVars.ConvertOfKeyToAngleBrackets(genericPart);
            arraySuffix = GlobalMembers.ParenthesesToBrackets(arrayPart);
        }
        else if ((line.Trim().Length) > Keywords.Catch.Length)
        {
            variableName = line.Substring(nameStart).Trim();
            bool found = false;
            int i;
            for (i = 0; i < knownVariables.Count; i++) {
                if (StringFunctions.EqualsIgnoreCase(variableName, knownVariables[i].Name)) {
                    typeName = knownVariables[i].TypeName;
                    genericSuffix = knownVariables[i].GenericPart;
                    arraySuffix = knownVariables[i].ArrayPart;
                    found = true;
                    break;
                }
            }
            if (!found) {
                typeName = Keywords.Object;
            }
        }

        string converted;
        if (variableName.Length > 0)
        {
            converted = Keywords.Catch + " (" + typeName + genericSuffix + arraySuffix + " " + variableName + ")";
            GlobalVars.AddMember(variableName, "", false, "", typeName, genericSuffix, arraySuffix, false, false, false, false, false, false, false, false, false, false);
        }
        else
        {
            converted = Keywords.Catch;
        }

        // Everything from Catch to the end of the line is replaced, which is why the When text had
        // to be removed first.
        StringFunctions.ReplaceAt(ref line, catchIndex, (line.Length - catchIndex), converted);

        if (commentedFilter.Length > 0)
        {
            line += (" //" + commentedFilter);
        }
        else {
            if (filter.Length > 0) {
                line += filter;
            }
        }
    }

    /// <summary>
    /// Converts one VB declaration (Dim, Const, a field with modifiers, or a Using resource) into
    /// the C# "Type name = value" form and records it in the symbol table. In order, it pulls a
    /// following assignment into the declaration, drops unused locals, decides whether a Const can
    /// stay const, maps field modifiers, handles = Nothing and As New, sorts out array and
    /// collection initializers, and moves field initializers that read instance members. Finally it
    /// adds default values to locals, places the C# type, and switches object to dynamic for
    /// late-bound use.
    /// </summary>
    internal static void ConvertDeclaration(string modifiers, ref string line, bool isField, bool inStructure, bool inModule, out string name, string className, bool skipDefaultValue, bool deferInitializers, bool isUsingResource, out string arraySuffix, out bool isWithEvents, System.Collections.Generic.List<string> lines, int lineIndex, System.Collections.Generic.List<NodeContext> localDeclarations, PreprocessDirectiveManager initializerContext, bool checkUnused, string usedNames)
    {
        arraySuffix = "";
        isWithEvents = false;

        name = LorriVik.cGeneral2.GetFieldOrVariableNameOnly(line);
        bool removeAsClause = false;

        // This step is for locals only. It skips "As New" declarations and those with a
        // parenthesis before As, such as array bounds, unless the parentheses are empty. For the
        // rest, it looks in lines for a later assignment to the same name.
        if (!isField && (StringFunctions.IndexOfUnqualifiedWord(line, "as new", 0) == -1) && ((StringFunctions.IndexOfUnqualifiedWord(line, ") as", 0) == -1) || (StringFunctions.IndexOfUnqualifiedWord(line, "() as", 0) > -1))) {
            int assignmentLine;
            string assignedValue;
            bool keepDeclarationOnly;
            if (LorriVik.cGeneral2.NextLineAssigns(lines, lineIndex, name, out assignmentLine, out assignedValue, out keepDeclarationOnly)) {
                int equalsIndex = line.IndexOf('=');
                bool assignsNothing = (equalsIndex > -1 && Extensions.StartsWithOrdinal(line.Substring(equalsIndex + 1).TrimStart(), "null"));
                // With the option on, a declaration with no value, or whose value starts with
                // null, takes the later assignment as its initializer. "Dim s As Stream" followed
                // by "s = File.OpenRead(p)" becomes one line, and the assignment line is
                // overwritten with "ignore". Values with nested-brace From lists, and values
                // ending in + or &, are not merged.
                if (ConverterOptions.MoveInitializationToDeclaration && ((equalsIndex == -1) || assignsNothing)) {
                    if (keepDeclarationOnly) {
                        removeAsClause = true;
                    }
                    else if (!((StringFunctions.IndexOfUnqualifiedWord(assignedValue, "From {{", 0) != -1) || (StringFunctions.IndexOfUnqualifiedWord(assignedValue, "From { {", 0) != -1) || (StringFunctions.IndexOfUnqualifiedWord(assignedValue, "From{{", 0) != -1) || (StringFunctions.IndexOfUnqualifiedWord(assignedValue, "From{ {", 0) != -1) || Extensions.EndsWith(assignedValue, '+') || Extensions.EndsWith(assignedValue, '&'))) {
                        string initializer;
                        if (!StringFunctions.StartsWithWord(assignedValue, "CreateObject") && !StringFunctions.StartsWithWord(assignedValue, "Microsoft.VisualBasic.Interaction.CreateObject")) {
                            // The value is converted on its own by putting a dummy assignment to
                            // pseudovar in front of it and running the code converter. The text
                            // after the first = is kept, minus trailing semicolons. If the prefix
                            // did not survive conversion, the raw VB value is used, as it also is
                            // for CreateObject calls.
                            string convertedLine = ("pseudovar = " + assignedValue);
                            convertedLine = CodeConverter.Copyright_LorriVik_g2030(convertedLine, true, false, null, false, true, "");
                            if (Extensions.StartsWithOrdinal(convertedLine.TrimStart(), "pseudovar = "))
                            {
                                int pseudoEquals = convertedLine.IndexOf('=');
                                string convertedValue = convertedLine.Substring((pseudoEquals + 1)).TrimStart();
                                initializer = convertedValue.TrimEnd(';');
                            }
                            else
                            {
                                initializer = assignedValue;
                            }
                        }
                        else
                        {
                            initializer = assignedValue;
                        }
                        if (equalsIndex == -1)
                        {
                            line = (line + " = " + initializer);
                        }
                        else if (assignsNothing)
                        {
                            line = (line.Substring(0, equalsIndex).TrimEnd() + " = " + initializer);
                        }
                        lines[assignmentLine] = "ignore";
                    }
                }
                else if (equalsIndex == -1)
                {
                    removeAsClause = true;
                }
                else if (assignsNothing)
                {
                    removeAsClause = true;
                    line = line.Substring(0, equalsIndex).TrimEnd();
                }
            }
        }
        // Unused-local handling is skipped in form designer files unless a current file name is
        // set. A local counts as unused when its name is not in usedNames, it is not a temporary,
        // it has no value other than a default literal (and no As New), and FindLine finds no
        // later use. It is then commented out with a note or blanked, and the method returns at
        // once.
        if (!isField)
        {
            if (checkUnused)
            {
                if (!ProjectFileUtilities.IsCurrentFileFormDesigner || ProjectConvertor.CurrentFile.Length > 0)
                {
                    if (ConverterOptions.CommentUnusedLocals || ConverterOptions.RemoveUnusedLocals)
                    {
                        if (!usedNames.Contains(name) && !Extensions.StartsWithOrdinal(name, SharedHelpers.TempVarPrefix))
                        {
                            bool hasInitializer = false;
                            int localEquals = line.IndexOf('=');
                            if (localEquals > -1)
                            {
                                string localInitializer = line.Substring((localEquals + 1)).Trim();
                                if ((localInitializer.Length > 0) && !CommonConverter.IsDefaultLiteral(localInitializer))
                                {
                                    hasInitializer = true;
                                }
                            }
                            else
                            {
                                if (StringFunctions.IndexOfUnqualifiedWord(line, "As New", 0) > -1)
                                {
                                    hasInitializer = true;
                                }
                            }

                            int usageLine;
                            if (!hasInitializer && !CSharpMethods.FindLine(lines, name, DimConversionTypes.Local, (lineIndex + 1), false, false, out usageLine, ""))
                            {
                                if (ConverterOptions.CommentUnusedLocals)
                                {
                                    StatusList.AddAStatusMessage(ConversionNote.CommentedUnusedLocalVariable);
                                    line = GlobalMembers.CommentOut(line);
                                    return;
                                }
                                else if (ConverterOptions.RemoveUnusedLocals)
                                {
                                    line = "";
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        bool isConst = false;
        string csModifiers = "";
        string defaultValue = "";
        bool isAnonymousType = false;
        bool isArray = false;
        bool hasArrayInitializer = false;
        bool hasTrailingInitializer = false;
        string trailingInitializer = "";
        bool isStatic = false;
        bool isReadOnly = false;
        string typeName = "";

        // Fields get converted modifiers, except that a Using resource declared with Dim gets
        // none. Locals never carry modifiers, and they are const only when the line starts with
        // Const.
        if (isField)
        {
            if (StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Const, 0) > -1)
            {
                isConst = true;
            }
            if (isUsingResource && StringFunctions.EqualsIgnoreCase(modifiers, Keywords.Dim))
            {
                csModifiers = "";
            }
            else {
                csModifiers = CommonConverter.GetResultTypeName(modifiers, inStructure);
            }
        }
        else {
            csModifiers = "";

            if (StringFunctions.StartsWithWord(line.TrimStart(), Keywords.Const, false, false))
            {
                isConst = true;
            }
        }

        if (isConst)
        {
            // C# const allows only built-in constant types with compile-time values, so some VB
            // constants must become readonly fields or plain locals instead. Date constants are
            // the first such case.
            bool isDateConstant = false;
            if (StringFunctions.IndexOfUnqualifiedWord(line, "As", 0, false, false, false) > -1)
            {
                if ((StringFunctions.IndexOfUnqualifiedWord(line, "As Date", 0, false, false, false) > -1) || (StringFunctions.IndexOfUnqualifiedWord(line, "As DateTime", 0, false, false, false) > -1) || (StringFunctions.IndexOfUnqualifiedWord(line, "As System.DateTime", 0, false, false, false) > -1))
                {
                    isConst = false;
                    isDateConstant = true;
                }
            }

            if (!isDateConstant)
            {
                // Any other constant's value is first CType-converted and qualified, so vbCrLf and
                // ControlChars.CrLf appear fully qualified. They can then be swapped for the
                // literal "\r\n", which keeps the constant valid.
                LineRewriter.ConvertCType(ref line);
                VisualBasic.QualifyVBMembers(ref line, true);
                VisualBasic.QualifyVBNamespacesAndTypes(ref line, "");

                if (StringFunctions.IndexOfInCode(line, "vbCrLf", 0, false, false, false) > -1)
                {
                    StringFunctions.ReplaceWord(ref line, "Microsoft.VisualBasic.Constants.vbCrLf", "\"\\r\\n\"", true);
                }
                else if (StringFunctions.IndexOfInCode(line, "Microsoft.VisualBasic.ControlChars.CrLf", 0, false, false, false) > -1)
                {
                    StringFunctions.ReplaceWord(ref line, "Microsoft.VisualBasic.ControlChars.CrLf", "\"\\r\\n\"", true);
                }
                else if (line.IndexOf('(') > -1)
                {
                    if (StringFunctions.IndexOfInCode(line, "= Convert.", 0, false, false, false) > -1 || StringFunctions.IndexOfInCode(line, "=Convert.", 0, false, false, false) > -1 || StringFunctions.IndexOfInCode(line, "ChrW(", 0, false, false, false) > -1 || StringFunctions.IndexOfInCode(line, "Chr(", 0, false, false, false) > -1 || StringFunctions.IndexOfInCode(line, "AscW(", 0, false, false, false) > -1 || StringFunctions.IndexOfInCode(line, "Asc(", 0, false, false, false) > -1 || StringFunctions.IndexOfInCode(line, ".ToString()", 0, false, false, false) > -1)
                    {
                        isConst = false;
                    }
                }
                else
                {
                    int plusIndex = line.IndexOf('+');
                    if (plusIndex > -1) {
                        string leftOperand = GlobalMembers.GetLastExpression(line, plusIndex, OperatorPrecedence.None);
                        if (TypeInference.IsStringExpression(leftOperand)) {
                            isConst = false;
                        }
                        else {
                            string rightOperand = GlobalMembers.GetNextExpression(line, plusIndex, OperatorPrecedence.None);
                            if (TypeInference.IsStringExpression(rightOperand)) {
                                isConst = false;
                            }
                        }
                    }
                }
            }

            // A demoted constant field becomes ReadOnly in a module and Shared ReadOnly elsewhere;
            // in a module, static is added later by the module rule. A demoted local becomes Dim,
            // and modifiers follows it so that the type placement step can find the keyword.
            if (!isConst)
            {
                if (isField)
                {
                    if (inModule)
                    {
                        StringFunctions.ReplaceWord(ref line, Keywords.Const, Keywords.ReadOnly, false);
                    }
                    else
                    {
                        StringFunctions.ReplaceWord(ref line, Keywords.Const, (Keywords.Shared + " " + Keywords.ReadOnly), false);
                    }
                }
                else
                {
                    StringFunctions.ReplaceWord(ref line, Keywords.Const, Keywords.Dim, false);
                    modifiers = Keywords.Dim;
                }
            }
        }

        bool registerSymbol;
        // Locals, and fields when initializers are deferred, are added to the symbol table at the
        // end. Other fields are not registered by this method.
        if (deferInitializers || !isField)
        {
            registerSymbol = true;
        }
        else
        {
            registerSymbol = false;
        }
        bool isShadows = false;
        // Field modifiers are turned into flags. Shadows is removed and later emitted as new.
        // WithEvents is removed and reported through isWithEvents. Shared becomes static, and
        // ReadOnly followed by static is reordered to static then ReadOnly.
        if (isField)
        {
            if (StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Shadows, 0) > -1)
            {
                StringFunctions.ReplaceWord(ref line, (Keywords.Shadows + " "), "", false);
                isShadows = true;
            }

            if (!isConst)
            {
                if (StringFunctions.IndexOfUnqualifiedWord(line, Keywords.WithEvents, 0) > -1)
                {
                    StringFunctions.ReplaceWord(ref line, (Keywords.WithEvents + " "), "", false);
                    isWithEvents = true;
                }
                if (StringFunctions.IndexOfUnqualifiedWord(line, (Keywords.Shared + " "), 0, false, false, false) > -1)
                {
                    isStatic = true;
                    StringFunctions.ReplaceWord(ref line, (Keywords.Shared + " "), (Keywords.Static + " "), false);
                }
                if (StringFunctions.IndexOfUnqualifiedWord(line, (Keywords.ReadOnly + " "), 0, false, false, false) > -1)
                {
                    isReadOnly = true;
                    StringFunctions.ReplaceWord(ref line, (Keywords.ReadOnly + " "), (Keywords.ReadOnly + " "), false);
                    StringFunctions.ReplaceWord(ref line, (Keywords.ReadOnly + " " + Keywords.Static), (Keywords.Static + " " + Keywords.ReadOnly), false);
                }

                // Every member of a module is static in C#. A module field that is not yet static
                // is flagged static, but the word is only inserted after a Public, Friend or
                // Private keyword.
                if (inModule && !isStatic && !inStructure)
                {
                    isStatic = true;
                    StringFunctions.ReplaceWord(ref line, (Keywords.Public + " "), (Keywords.Public + " " + Keywords.Static + " "), false);
                    StringFunctions.ReplaceWord(ref line, (Keywords.Friend + " "), (Keywords.Friend + " " + Keywords.Static + " "), false);
                    StringFunctions.ReplaceWord(ref line, (Keywords.Private + " "), (Keywords.Private + " " + Keywords.Static + " "), false);
                }
            }
        }

        // A trailing "= Nothing" that is the only = on the line is dropped and remembered. In VB,
        // Nothing means the type's default, so that default is written back later. "Dim n As
        // Integer = Nothing" therefore ends with int's default rather than null.
        bool isNothingInitializer = false;
        if (line.IndexOf('=') > -1)
        {
            line = line.Replace(("=" + Keywords.Nothing), ("= " + Keywords.Nothing));
            if (Extensions.EndsWithOrdinal(line, ("= " + Keywords.Nothing)) && line.IndexOf('=') == line.LastIndexOf('='))
            {
                line = line.Replace(("= " + Keywords.Nothing), "").TrimEnd(' ');
                isNothingInitializer = true;
            }
        }

        int equalsPosition;
        if (line.IndexOf('=') > -1)
        {
            equalsPosition = line.IndexOf('=');
        }
        else
        {
            equalsPosition = -1;
        }

        bool hasInitialization = false;
        int typeStart = 0;

        // Only an As before the = counts. An As inside the value is ignored.
        int asIndex = StringFunctions.IndexOfInCode(line, " " + Keywords.As + " ", 0);
        if ((equalsPosition > -1) && (asIndex > equalsPosition)) {
            asIndex = -1;
        }

        if (asIndex > 0) {
            // A leading "As New" is expanded by LineConversion.ExpandAsNew, which changes the
            // line, so the = position is read again.
            if (asIndex == StringFunctions.IndexOfInCode(line, " " + Keywords.As + " " + Keywords.New + " ", 0)) {
                LineConversion.ExpandAsNew(ref line, asIndex + 1);
                equalsPosition = line.IndexOf('=');
            }
        }

        string genericSuffix;
        // A LineRewriter call gets the range up to the =. It returns the generic suffix used when
        // the type is placed, and the = is located again afterwards.
        LineRewriter.Copyright_LorriVik_g1625(ref line, out genericSuffix, true, 0, equalsPosition);
        equalsPosition = line.IndexOf('=');
        string inferredType = "";
        string inferredGeneric = "";
        string inferredArray = "";
        string deferredInitializer = "";
        // Only an = above index 0 counts as an initializer.
        hasInitialization = ((equalsPosition > 0));
        if (hasInitialization)
        {
            // A value ending in } is one of three things, told apart by the word before the brace.
            // From means a collection initializer, which is left alone. With after New means an
            // anonymous type. Anything else is an array initializer.
            if (Extensions.EndsWith(line, '}'))
            {
                int openCurly = BracketHelper.FindEnclosingOpenBracket(line, (line.Length - 1), BracketType.Curly);
                if (openCurly > -1)
                {
                    string beforeCurly = GlobalMembers.GetLastExpression(line, openCurly, OperatorPrecedence.None).Trim();
                    if (!StringFunctions.EndsWithWord(beforeCurly, Keywords.From, false, false))
                    {
                        if (StringFunctions.EndsWithWord(beforeCurly, Keywords.With, false, false))
                        {
                            if (Extensions.StartsWithOrdinal(line.Substring(equalsPosition + 1).TrimStart(), Keywords.New))
                            {
                                isAnonymousType = true;
                            }
                        }
                        else
                        {
                            hasArrayInitializer = true;
                            isArray = true;
                            // This handles an array initializer written as "= New Type() {...}".
                            // For an untyped local in a non-legacy project with a New Object()
                            // value, the creation text is removed so that only the braces remain.
                            // Otherwise the whole value is set aside as a trailing initializer,
                            // appended after the type is placed, and the line is treated as having
                            // no value.
                            int newIndex = StringFunctions.IndexOfInCode(line, ("= " + Keywords.New), 0);
                            if ((newIndex > 0) && newIndex == equalsPosition) {
                                if ((asIndex == -1) && !ProjectFileUtilities.IsLegacyProject && StringFunctions.StartsWithWord(line.Substring(newIndex), ("= " + Keywords.New + " " + Keywords.Object + "()"))) {
                                    //convert to empty array initializer
                                    int newStart = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.New, newIndex);
                                    int closeParen = line.LastIndexOf(')', openCurly);
                                    line = line.Remove(newStart, (1 + closeParen - newStart));
                                    StringFunctions.CollapseSpaces(ref line);
                                }
                                else
                                {
                                    hasTrailingInitializer = true;
                                    trailingInitializer = (" " + line.Substring(newIndex));
                                    line = line.Substring(0, newIndex).TrimEnd(' ');
                                    hasInitialization = false;
                                }
                            }
                            else
                            {
                                // For braces straight after =, such as "Dim a() As Integer = {1,
                                // 2}", the array bounds are moved from the name into arraySuffix.
                                // The rank is the comma count plus one, and it is passed to
                                // ExpandEmptyBraces.
                                LineConversion.ExtractArrayBounds(ref line, out arraySuffix, "");
                                int dimensionCount = 1 + StringFunctions.CountOccurrences(arraySuffix, ',', false);
                                GlobalMembers.ExpandEmptyBraces(ref line, dimensionCount);
                            }
                        }
                    }
                }
            }
            else
            {
                // Without braces, a parenthesis before As or before the = marks an array
                // declarator such as "Dim a(2) As Integer = ...". Its value is also set aside as a
                // trailing initializer.
                StringFunctions.ReplaceWord(ref line, ")=", ") =", false);
                int parenEqualsIndex = StringFunctions.IndexOfInCode(line, ") =", 0);
                if ((StringFunctions.IndexOfInCode(line, ") " + Keywords.As, 0) > 0) || ((parenEqualsIndex > 0) && parenEqualsIndex < equalsPosition))
                {
                    isArray = true;
                    equalsPosition = line.IndexOf('=');
                    hasTrailingInitializer = true;
                    trailingInitializer = (" " + line.Substring(equalsPosition));
                    line = line.Substring(0, equalsPosition).TrimEnd(' ');
                    hasInitialization = false;
                }
            }

            if (hasInitialization)
            {
                asIndex = StringFunctions.IndexOfInCode(line, " " + Keywords.As + " ", 0);
                if (equalsPosition > -1 && asIndex > equalsPosition) {
                    asIndex = -1;
                }
                if (asIndex > 0)
                {
                    // typeStart steps past the space before As, the keyword, and the space after
                    // it. The type is the text from there up to the =.
                    typeStart = (asIndex + 2 + Keywords.As.Length);
                    equalsPosition = line.IndexOf('=');
                    typeName = line.Substring(typeStart, (equalsPosition - typeStart)).Trim();

                    // A local declared As Object can, by option, become var with its type inferred
                    // from the value, or take the value's actual type in place of Object.
                    if (!isField && (ConverterOptions.LocalObjectToActualType || ConverterOptions.LocalObjectToVar) && (TypeInference.GetDataType(typeName) == PrimitiveType.Object))
                    {
                        if (ConverterOptions.LocalObjectToVar)
                        {
                            StringFunctions.ReplaceAt(ref line, typeStart, typeName.Length, Keywords.Var);
                            equalsPosition = line.IndexOf('=');
                            typeName = Keywords.Var;
                            InferFromInitializer(line, equalsPosition, out inferredType, out inferredGeneric, out inferredArray);
                        }
                        else if (ConverterOptions.LocalObjectToActualType)
                        {
                            string valueText = line.Substring((equalsPosition + 1)).Trim();
                            string valueType;
                            string valueGeneric;
                            string valueArray;
                            if (TypeInference.TryGetExpressionType(valueText, true, out valueType, out valueGeneric, out valueArray))
                            {
                                if (valueGeneric.Length > 0)
                                {
                                    if (Extensions.StartsWithOrdinal(valueGeneric, "(Of "))
                                    {
                                        genericSuffix = InstantCSharp.StaticVars.ConvertOfKeyToAngleBrackets(valueGeneric);
                                    }
                                    else if (Extensions.StartsWith(valueGeneric, '<'))
                                    {
                                        genericSuffix = valueGeneric;
                                    }
                                    ConvertTypeNames(ref genericSuffix);
                                }
                                StringFunctions.ReplaceAt(ref line, typeStart, typeName.Length, valueType);
                                equalsPosition = line.IndexOf('=');
                                typeName = valueType;
                                arraySuffix = valueArray;
                            }
                        }
                    }
                }
                else if (isAnonymousType)
                {
                    typeName = Keywords.Var;
                }
                else
                {
                    typeName = Keywords.Object;
                    if (!LineConversion.ExpandTypeCharacter(ref line, ref typeName, out equalsPosition, ref asIndex, ref typeStart))
                    {
                        if (isConst)
                        {
                            LorriVik.cGeneral2.InferTypeFromInitializer(line, ref typeName, out equalsPosition);
                        }
                        else
                        {
                            equalsPosition = line.IndexOf('=');
                            if (!isField && (equalsPosition > -1))
                            {
                                arraySuffix = "";
                                if (LineConversion.IsOptionInferOn)
                                {
                                    typeName = Keywords.Var;
                                    InferFromInitializer(line, equalsPosition, out inferredType, out inferredGeneric, out inferredArray);
                                }
                                else if (ConverterOptions.LocalObjectToVar)
                                {
                                    typeName = Keywords.Var;
                                    InferFromInitializer(line, equalsPosition, out inferredType, out inferredGeneric, out inferredArray);
                                }
                                else if (ConverterOptions.LocalObjectToActualType)
                                {
                                    string valueText = line.Substring((equalsPosition + 1)).Trim();
                                    string valueType;
                                    string valueGeneric;
                                    string valueArray;
                                    if (TypeInference.TryGetExpressionType(valueText, true, out valueType, out valueGeneric, out valueArray))
                                    {
                                        if (valueGeneric.Length > 0)
                                        {
                                            if (Extensions.StartsWithOrdinal(valueGeneric, "(Of "))
                                            {
                                                genericSuffix = InstantCSharp.StaticVars.ConvertOfKeyToAngleBrackets(valueGeneric);
                                            }
                                            else if (Extensions.StartsWith(valueGeneric, '<'))
                                            {
                                                genericSuffix = valueGeneric;
                                            }
                                            ConvertTypeNames(ref genericSuffix);
                                        }
                                        typeName = valueType;
                                        arraySuffix = valueArray;
                                    }
                                }
                                // For such locals, a value that is a bare brace list gets a new[]
                                // creation inserted, because C# cannot declare var from braces
                                // alone.
                                InsertArrayCreation(ref line, equalsPosition + 1);
                            }
                        }
                    }
                }

                string initializerText = line.Substring((equalsPosition + 1)).Trim();
                // C# field initializers cannot read instance fields, methods, this or base. For a
                // non-static, non-readonly, non-const field in a named class, the value is checked
                // for the class's instance field names, ignoring names used only after New. A
                // match removes the initializer; when deferring, it is kept as " = value" for
                // later.
                if (isField && !isConst && (className.Length > 0) && !isStatic && !isReadOnly && (initializerText.Length > 0))
                {
                    bool usesInstanceField = false;
                    bool callsInstanceMember = false;
                    // Only the current class's instance fields are recorded here; instance methods
                    // are caught below through GetCurrentClassMemberNames.
                    System.Collections.Generic.List<string> members = GlobalVars.GetCurrentClassFieldNames();
                    if (members != null)
                    {
                        foreach (string member in members)
                        {
                            if ((StringFunctions.IndexOfUnqualifiedWord(initializerText, member, 0, false, false, false) > -1) && StringFunctions.IndexOfUnqualifiedWord(initializerText, Keywords.New + " " + member, 0, false, false, false) == -1)
                            {
                                usesInstanceField = true;
                                break;
                            }
                        }
                    }

                    if (usesInstanceField || callsInstanceMember)
                    {
                        if (deferInitializers)
                        {
                            string assignment = (" = " + initializerText);
                            deferredInitializer = assignment;
                        }
                        hasInitialization = false;

                        line = line.Substring(0, equalsPosition).TrimEnd();
                    }

                    // If no field matched, this, base or any instance member name also counts.
                    // When not deferring, the initializer is removed only if an identical line is
                    // already recorded among the initialization lines. Otherwise it stays and a
                    // note is raised.
                    if (!usesInstanceField && !callsInstanceMember)
                    {
                        bool referencesInstance = false;
                        if ((StringFunctions.IndexOfUnqualifiedWord(initializerText, Keywords.This, 0, false, true, false) > -1) || (StringFunctions.IndexOfUnqualifiedWord(initializerText, Keywords.Base, 0, false, true, false) > -1))
                        {
                            referencesInstance = true;
                        }
                        else
                        {
                            System.Collections.Generic.List<string> instanceNames = GlobalVars.GetCurrentClassMemberNames();
                            if (instanceNames != null)
                            {
                                foreach (string instanceName in instanceNames)
                                {
                                    if ((StringFunctions.IndexOfUnqualifiedWord(initializerText, instanceName, 0, false, false, false) > -1) && StringFunctions.IndexOfUnqualifiedWord(initializerText, Keywords.New + " " + instanceName, 0, false, false, false) == -1)
                                    {
                                        referencesInstance = true;
                                        break;
                                    }
                                }
                            }
                        }

                        if (referencesInstance)
                        {
                            bool canMove = true;
                            string assignment = " = " + initializerText;
                            if (deferInitializers)
                            {
                                deferredInitializer = assignment;
                            }
                            else
                            {
                                //trying to use another instance field to initialize, so initialize in constructor instead
                                string declaredName = LorriVik.cGeneral2.GetFieldOrVariableNameOnly(line);
                                if (!GlobalVars.HasInitializeComponentLine(declaredName + assignment))
                                {
                                    StatusList.AddAStatusMessage(ConversionNote.InstanceFieldsCannotBeInitializedViaOtherInstanceFields);
                                    canMove = false;
                                }
                            }

                            if (canMove)
                            {
                                hasInitialization = false;

                                line = line.Substring(0, equalsPosition).TrimEnd();
                            }
                        }
                        else if (isWithEvents && GlobalVars.HandlesClauses.ContainsKey(PreprocessDirectiveStack.TypeAndNamespaceNesting))
                        {
                            if (deferInitializers)
                            {
                                deferredInitializer = " = " + initializerText;
                            }
                            hasInitialization = false;

                            line = line.Substring(0, equalsPosition).TrimEnd();
                        }
                    }
                }

                // A string value has its VB constants such as vbCrLf mapped, with the CrLf option
                // choosing the newline form, and its concatenations converted. The line is rebuilt
                // from the = so the edited value replaces the old one.
                if (hasInitialization)
                {
                    PrimitiveType kind = TypeInference.GetDataType(typeName);
                    if (kind == PrimitiveType.String && !hasArrayInitializer && (initializerText.Length > 0))
                    {
                        VisualBasic.ConvertVBConstantsToCSharpConstants(ref initializerText, (ConverterOptions.ConvertVbCrLf == ConverterOptions.CrLfAsNewLine));
                        LineRewriter.ConvertConcatenatedStrings(ref initializerText);

                        line = (line.Substring(0, (equalsPosition + 1)) + " " + initializerText);
                    }

                    // Array initializers without a jagged suffix ("][") are trimmed of empty parts
                    // between the braces.
                    if (hasArrayInitializer && (Extensions.IndexOfOrdinal(arraySuffix, "][") == -1))
                    {
                        int braceIndex = line.IndexOf('{');
                        int closeBraceIndex = BracketHelper.FindMatchingClose(line, braceIndex, BracketType.Curly);
                        SharedHelpers.RemoveEmptyInitializerParts(ref line, CommonConverter.ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression(typeName), ComplexTypeKind.ArrayType, braceIndex, ref closeBraceIndex);
                    }
                }
            }
        }

        // This covers declarations with no value, including those whose value was set aside. A
        // parenthesis marks an array declarator. "Dim z(1)" with no As first gets "As Object" so
        // the bounds can be taken apart.
        if (!hasInitialization)
        {
            int parenIndex = line.IndexOf('(');
            isArray = parenIndex > -1;
            if (isArray)
            {
                if (asIndex == -1 && !hasTrailingInitializer && BracketHelper.FindMatchingClose(line, parenIndex, BracketType.Round) == line.Length - 1 && parenIndex - 1 > 0 && IdentifierHelper.IsIdentifierPart(StringFunctions.PreviousNonWhitespaceChar(line, parenIndex - 1)))
                {
                    line = line + " As Object";
                }
                string arrayName = LineConversion.ExtractParenthesesBeforeAs(line);
                string bounds = "";
                LineConversion.ExtractArrayBounds(ref line, out bounds, "");
                // Bounds with real sizes build the array creation ("z(1)" gives new int[2]);
                // bounds made only of brackets, spaces and commas are empty ranks, kept as the suffix.
                if (StringFunctions.ContainsCharNotIn(bounds, "[] ,"))
                {
                    LineConversion.BuildArrayCreation(line, genericSuffix, bounds, arrayName, out arraySuffix, out trailingInitializer, out hasTrailingInitializer, out hasArrayInitializer);
                }
                else
                {
                    arraySuffix = bounds;
                }
            }
            // The type is now whatever follows As. With no As, the type character or object is
            // used. A local whose set-aside value can be inferred becomes var, and new[] is
            // inserted into that value.
            asIndex = StringFunctions.IndexOfInCode(line, " " + Keywords.As + " ", 0);
            if (asIndex > 0)
            {
                typeStart = asIndex + 2 + Keywords.As.Length;
                typeName = line.Substring(typeStart).Trim();
            }
            else
            {
                typeName = Keywords.Object;
                if (!LineConversion.ExpandTypeCharacter(ref line, ref typeName, out equalsPosition, ref asIndex, ref typeStart))
                {
                    if (hasTrailingInitializer)
                    {
                        string fullLine = line + trailingInitializer;
                        int fullEquals = fullLine.IndexOf('=');
                        if (!isField && fullEquals > -1)
                        {
                            arraySuffix = "";
                            if (LineConversion.IsOptionInferOn)
                            {
                                typeName = Keywords.Var;
                                InferFromInitializer(fullLine, fullEquals, out inferredType, out inferredGeneric, out inferredArray);
                            }
                            InsertArrayCreation(ref fullLine, fullEquals + 1);
                            // trailingInitializer is cut again from the joined text, so that it
                            // contains the inserted creation.
                            trailingInitializer = fullLine.Substring(line.Length);
                        }
                    }
                }
            }
        }

        // When inferred parts exist they take priority for the symbol table. The inferred generic
        // part is in "(Of ...)" form and is converted to angle brackets here.
        string genericText;
        if (inferredGeneric.Length > 0)
        {
            genericText = InstantCSharp.StaticVars.ConvertOfKeyToAngleBrackets(inferredGeneric);
        }
        else
        {
            genericText = genericSuffix;
        }
        string csTypeName = CommonConverter.ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression(typeName);
        string declaredType;
        if (inferredType.Length > 0)
        {
            declaredType = CommonConverter.ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression(inferredType);
        }
        else
        {
            declaredType = csTypeName;
        }
        string arrayText;
        if (inferredArray.Length > 0)
        {
            arrayText = GlobalMembers.ParenthesesToBrackets(inferredArray);
            isArray = true;
        }
        else
        {
            arrayText = arraySuffix;
        }
        if (hasInitialization)
        {
            StringFunctions.ReplaceWord(ref line, Keywords.New + " " + typeName, Keywords.New + " " + typeName, false);
        }
        // "= Nothing" on an array gives Nothing back, and on anything else gives the type's
        // default. A local with no value at all also gets a default, because C# locals must be
        // assigned before use. The exceptions are skipDefaultValue and arrays that already have an
        // initializer.
        if (isNothingInitializer)
        {
            if (isArray)
            {
                defaultValue = Keywords.Nothing;
            }
            else
            {
                defaultValue = DeclarationHelpers.GetDefaultValue(declaredType, genericText, false);
            }
        }
        else if (!isField && !hasInitialization && !hasTrailingInitializer && !skipDefaultValue)
        {
            if (isArray)
            {
                if (!hasArrayInitializer)
                {
                    defaultValue = Keywords.Nothing;
                }
            }
            else
            {
                defaultValue = DeclarationHelpers.GetDefaultValue(csTypeName, genericSuffix, false);
            }
        }
        if (defaultValue.Length > 0)
        {
            defaultValue = " = " + defaultValue;
        }
        // With no As clause, the default is appended. Otherwise the As clause is replaced by the
        // default, or simply removed when removeAsClause says a later line assigns the variable.
        // The type itself is written by the steps below.
        if (typeStart == 0)
        {
            line = line + defaultValue;
        }
        else if (defaultValue.Length > 0 && (isField || !hasInitialization))
        {
            if (removeAsClause)
            {
                StringFunctions.ReplaceWord(ref line, " " + Keywords.As + " " + typeName, "", false);
            }
            else
            {
                StringFunctions.ReplaceWord(ref line, " " + Keywords.As + " " + typeName, defaultValue, false);
            }
        }
        else
        {
            StringFunctions.ReplaceWord(ref line, " " + Keywords.As + " " + typeName, "", false);
        }

        // A const keeps its keyword and gets the C# type inserted after it, with converted
        // modifiers for fields. A const field whose converted modifiers are empty gets no type
        // inserted here.
        if (isConst)
        {
            if (isField)
            {
                if (csModifiers.Length > 0)
                {
                    if (modifiers.Length > 0)
                    {
                        StringFunctions.ReplaceWord(ref line, modifiers + " " + Keywords.Const + " ", csModifiers + " " + Keywords.Const + " " + csTypeName + " ", false);
                    }
                    else
                    {
                        StringFunctions.ReplaceWord(ref line, Keywords.Const + " ", csModifiers + " " + Keywords.Const + " " + csTypeName + " ", false);
                    }
                }
            }
            else
            {
                StringFunctions.ReplaceWord(ref line, Keywords.Const + " ", Keywords.Const + " " + csTypeName + " ", false);
            }
            if (registerSymbol)
            {
                GlobalVars.AddMember(name, className, isField, csModifiers, csTypeName, "", arraySuffix, false, false, false, false, false, true, false, false, false, false);
            }
        }
        else
        {
            // For other declarations, the full C# type with generic and array parts goes where the
            // VB modifiers were. Fields place it after static and readonly and after new for
            // Shadows. A field without modifiers gets the type at the start of the line. Locals
            // swap Dim or the other modifier word for the type.
            string fullType = csTypeName + genericSuffix + arraySuffix;
            if (isField)
            {
                string oldModifiers;
                if (modifiers.Length == 0)
                {
                    oldModifiers = "";
                }
                else
                {
                    oldModifiers = modifiers + " ";
                }
                string newModifiers;
                if (csModifiers.Length > 0)
                {
                    newModifiers = csModifiers + " ";
                }
                else
                {
                    newModifiers = "";
                }
                string newKeyword;
                if (isShadows)
                {
                    newKeyword = Keywords.New + " ";
                }
                else
                {
                    newKeyword = "";
                }
                if (isStatic && isReadOnly)
                {
                    StringFunctions.ReplaceWord(ref line, oldModifiers + Keywords.Static + " " + Keywords.ReadOnly + " ", newModifiers + newKeyword + Keywords.Static + " " + Keywords.ReadOnly + " " + fullType + " ", false);
                }
                else if (isStatic)
                {
                    StringFunctions.ReplaceWord(ref line, oldModifiers + Keywords.Static + " ", newModifiers + newKeyword + Keywords.Static + " " + fullType + " ", false);
                }
                else if (isReadOnly)
                {
                    StringFunctions.ReplaceWord(ref line, oldModifiers + Keywords.ReadOnly + " ", newModifiers + newKeyword + Keywords.ReadOnly + " " + fullType + " ", false);
                }
                else if (oldModifiers.Length == 0)
                {
                    line = StringFunctions.GetLeadingWhitespace(line) + newModifiers + newKeyword + fullType + " " + line.TrimStart();
                }
                else
                {
                    StringFunctions.ReplaceWord(ref line, oldModifiers, newModifiers + newKeyword + fullType + " ", false);
                }
            }
            else
            {
                StringFunctions.ReplaceWord(ref line, modifiers + " ", fullType + " ", false);
            }
            if (registerSymbol)
            {
                // The symbol is registered with the inferred type when there is one. It is flagged
                // as an array when isArray is set or the declared type reads as a VB array, and as
                // protected when modifiers is exactly Protected.
                GlobalVars.AddMember(name, className, isField, csModifiers, declaredType, genericText, arrayText, isWithEvents, isStatic, isArray || LorriVik.cGeneral2.LineIsVBArrayDeclaration(declaredType), false, modifiers == "Protected", false, false, false, false, false);
            }
            // Name conflicts with existing members are checked only when initializers are not
            // deferred.
            if (!deferInitializers)
            {
                NamingConflict field;
                if (isField && GlobalVars.TryGetMemberConflict(name, out field))
                {
                    GlobalVars.CheckNameConflict(name, field);
                }
            }
            if (hasTrailingInitializer)
            {
                line = line + trailingInitializer;
            }
            // In non-legacy projects, a non-array var or object declaration becomes dynamic when
            // its value calls CreateObject or the variable is used late-bound. A field checks the
            // lines of its enclosing structure, module or class that mention "name.". A local
            // checks each line up to the end of its method, including later "name =
            // CreateObject(...)" assignments.
            if (!ProjectFileUtilities.IsLegacyProject && !deferInitializers && arrayText.Length == 0)
            {
                bool makeDynamic = false;
                if (!isField && csTypeName == Keywords.Var)
                {
                    if (StringFunctions.IndexOfInCode(line, "CreateObject", 0) > -1)
                    {
                        StringFunctions.ReplaceWord(ref line, Keywords.Var, Keywords.Dynamic, false, false, true);
                        makeDynamic = true;
                    }
                }
                else if (csTypeName == Keywords.Object && lines != null)
                {
                    if (isField)
                    {
                        if (StringFunctions.IndexOfInCode(line, "CreateObject", 0) > -1)
                        {
                            StringFunctions.ReplaceWord(ref line, Keywords.Object, Keywords.Dynamic, false, false, true);
                            makeDynamic = true;
                        }
                        else
                        {
                            int endIndex;
                            if (inStructure)
                            {
                                endIndex = CSharpMethods.FindEndStructure(lines, lineIndex);
                            }
                            else if (inModule)
                            {
                                endIndex = CSharpMethods.FindEndModule(lines, lineIndex);
                            }
                            else
                            {
                                endIndex = CSharpMethods.FindEndClass(lines, lineIndex);
                            }
                            if (endIndex == -1)
                            {
                                endIndex = lines.Count - 1;
                            }
                            if (endIndex > -1)
                            {
                                System.Collections.Generic.List<string> accessLines = new System.Collections.Generic.List<string>();
                                CSharpMethods.CollectMatchingLines(lines, name + ".", lineIndex + 1, endIndex, false, false, accessLines);
                                foreach (string accessLine in accessLines)
                                {
                                    if (CommonConverter.UsesLateBoundMember(accessLine, name))
                                    {
                                        StringFunctions.ReplaceWord(ref line, Keywords.Object, Keywords.Dynamic, false, false, true);
                                        makeDynamic = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else if (Extensions.StartsWithOrdinal(line.TrimStart(), Keywords.Object + " "))
                    {
                        if (StringFunctions.IndexOfInCode(line, "CreateObject", 0) > -1)
                        {
                            StringFunctions.ReplaceWord(ref line, Keywords.Object, Keywords.Dynamic, false, false, true);
                            makeDynamic = true;
                        }
                        else
                        {
                            int methodEnd = CSharpMethods.FindEndMethod(lines, lineIndex);
                            for (int index = lineIndex; index < methodEnd; index++)
                            {
                                string lineText = lines[index].Trim();
                                if (lineText.Length != 0 && !Extensions.StartsWithOrdinal(lineText, CommonConverter.CS_COMMENT))
                                {
                                    string comment;
                                    GlobalMembers.SplitTrailingComment(ref lineText, out comment);
                                    if (CommonConverter.UsesLateBoundMember(lineText, name))
                                    {
                                        StringFunctions.ReplaceWord(ref line, Keywords.Object, Keywords.Dynamic, false, false, true);
                                        makeDynamic = true;
                                        break;
                                    }
                                    if (lineText.IndexOf('(') > -1 && lineText.IndexOf('=') > -1 && StringFunctions.StartsWithWord(lineText, name) && lineText.Length > name.Length && StringFunctions.NextNonWhitespaceChar(lineText, name.Length) == '=')
                                    {
                                        int lineEquals = lineText.IndexOf('=');
                                        if (StringFunctions.StartsWithWord(lineText.Substring(lineEquals + 1).TrimStart(), "CreateObject(") || StringFunctions.StartsWithWord(lineText.Substring(lineEquals + 1).TrimStart(), "Microsoft.VisualBasic.Interaction.CreateObject("))
                                        {
                                            StringFunctions.ReplaceWord(ref line, Keywords.Object, Keywords.Dynamic, false, false, true);
                                            makeDynamic = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Using dynamic sets a shared flag. Framework 2, 3 and 3.5 targets also get a
                // note, because dynamic needs version 4.
                if (makeDynamic)
                {
                    CommonConverter.UsesDynamicParameters = true;
                    if (ProjectFileUtilities.TargetFramework == FrameworkVersion.Version2 || ProjectFileUtilities.TargetFramework == FrameworkVersion.Version3 || ProjectFileUtilities.TargetFramework == FrameworkVersion.Version3p5)
                    {
                        StatusList.AddAStatusMessage(ConversionNote.DynamicRequiresVersionFourOrHigherFramework);
                    }
                }
            }
        }
        // The deferred initializer is stored as "name = value" together with its directive
        // context, to be emitted in the initialization code.
        if (deferInitializers && deferredInitializer.Length > 0 && name.Length > 0)
        {
            GlobalVars.AddInitializeComponentLine(name + deferredInitializer, initializerContext);
        }
    }

    /// <summary>
    /// Puts "new[] " in front of brace lists that C# would not accept bare, so "Foo({1, 2})"
    /// becomes "Foo(new[] {1, 2})". Braces are skipped when they are nested in braces or square
    /// brackets, start the line, are empty, follow ], or follow From or With. For member
    /// initializers, a brace list ending the line after an = is also skipped when a [ appears
    /// before that =. An unmatched brace stops the scan.
    /// </summary>
    internal static void ConvertArrayInitializers(ref string line, bool isMemberInitializer)
    {
        int openIndex = -1;
        while ((openIndex = StringFunctions.IndexOfInCode(line, '{', openIndex + 1, false)) > -1)
        {
            int closeIndex = BracketHelper.FindMatchingClose(line, openIndex, BracketType.Curly);
            if (closeIndex == -1)
            {
                return;
            }
            if (BracketHelper.IsInsideBrackets(line, openIndex, BracketType.Curly) || BracketHelper.IsInsideBrackets(line, openIndex, BracketType.Square))
            {
                continue;
            }
            else if (line.Substring(0, openIndex).Trim().Length == 0)
            {
                continue;
            }
            else
            {
                string inner = BracketHelper.GetBracketContents(line, openIndex, closeIndex).Trim();
                if (inner.Length != 0)
                {
                    if ((openIndex > 0) && ((StringFunctions.PreviousNonWhitespaceChar(line, openIndex - 1) == ']') || (StringFunctions.EndsWithWord(line.Substring(0, openIndex).TrimEnd(), Keywords.From) || StringFunctions.EndsWithWord(line.Substring(0, openIndex).TrimEnd(), Keywords.With))))
                    {
                        continue;
                    }
                    else
                    {
                        if (isMemberInitializer && (StringFunctions.PreviousNonWhitespaceChar(line, openIndex - 1) == '=') && ((closeIndex + 1) == line.Length))
                        {
                            int equalsIndex = line.LastIndexOf('=', (openIndex - 1));
                            int bracketIndex = line.LastIndexOf('[', (equalsIndex - 1));
                            if (bracketIndex > -1)
                            {
                                continue;
                            }
                        }
                        if (((closeIndex + 1) < line.Length) && (StringFunctions.NextNonWhitespaceChar(line, closeIndex + 1) == '('))
                        {
                            //for VB object initializer right after array creation initializer
                            int parenIndex = line.IndexOf('(', (closeIndex + 1));
                            GlobalMembers.RemoveParenthesesAt(ref line, parenIndex);
                        }
                        // openIndex moves past the inserted text, so the same brace is not found
                        // again.
                        line = line.Insert(openIndex, "new[] ");
                        openIndex += "new[] ".Length;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles list creations whose From list uses nested braces, one inner pair per element. From
    /// is first removed from every "From {". With memberName set, the value is replaced by a call
    /// to a new Private Shared property named memberName plus "Initializer", whose Get builds and
    /// returns the list. Otherwise a temporary list is declared on the current line, Add lines
    /// follow it, and the original statement is added back using the temporary.
    /// </summary>
    internal static void ConvertCollectionInitializer(ref string line, System.Collections.Generic.List<string> lines, ref int lineIndex, bool removeIndent, string memberName)
    {
        if (line.IndexOf('{') == -1)
        {
            return;
        }

        StringFunctions.ReplaceWord(ref line, (Keywords.From + " {"), (Keywords.From + "{"), true);
        int fromIndex = -1;
        while ((fromIndex = StringFunctions.IndexOfUnqualifiedWord(line, (Keywords.From + "{"), (fromIndex + 1))) > -1)
        {
            line = line.Remove(fromIndex, Keywords.From.Length);
            // Only a List creation qualifies: the text before the brace must end in > or >(), and
            // the angle brackets must follow "new List" or its fully qualified name. Any other
            // From list only loses the keyword.
            if ((StringFunctions.PreviousNonWhitespaceChar(line, fromIndex - 1) == '>') || Extensions.EndsWithOrdinal(line.Substring(0, fromIndex).TrimEnd(), ">()"))
            {
                int closeAngle = line.LastIndexOf('>', fromIndex);
                int openAngle = BracketHelper.FindEnclosingOpenBracket(line, closeAngle, BracketType.Angle);
                if (openAngle > -1)
                {
                    if (Extensions.EndsWithOrdinal(line.Substring(0, openAngle).TrimEnd(), "new List") || Extensions.EndsWithOrdinal(line.Substring(0, openAngle).TrimEnd(), "new System.Collections.Generic.List"))
                    {
                        int braceIndex = line.IndexOf('{', fromIndex);
                        if (StringFunctions.NextNonWhitespaceChar(line, (braceIndex + 1)) == '{')
                        {
                            //List initializer that passes a directly created list of initialized Objects, not an list of Lists
                            string inner = BracketHelper.GetBracketContents(line, braceIndex, BracketType.Curly).Trim();
                            System.Collections.Generic.List<string> items = new System.Collections.Generic.List<string>();
                            string[] parts = StringFunctions.SplitOutsideBrackets(inner, ',', false);
                            for (int i = 0; i < parts.Length; i++) {
                                // Each item is the text inside one inner brace pair, so {{x, y},
                                // {z, w}} gives the Add arguments "x, y" and "z, w".
                                items.Add(BracketHelper.GetBracketContents(parts[i].Trim(), 0, BracketType.Curly).Trim());
                            }

                            int closeBraceIndex = BracketHelper.FindMatchingClose(line, braceIndex, BracketType.Curly);
                            if (closeBraceIndex > -1)
                            {
                                string indentation = StringFunctions.GetLeadingWhitespace(line);
                                string insertIndentation = indentation;
                                if (removeIndent)
                                {
                                    StringFunctions.ReplaceWord(ref insertIndentation, SharedHelpers.Indent, "", false);
                                }
                                int newIndex = Extensions.LastIndexOfOrdinal(line, "new", openAngle);
                                string elementType = BracketHelper.GetBracketContents(line, openAngle, BracketType.Angle).Trim();
                                // The temporary name is taken once and used in every inserted
                                // line.
                                string listName = SharedHelpers.NextTempVarName;
                                if (memberName.Length > 0)
                                {
                                    //move to property with shared variable so one-liner can be used and not make assumptions about variable name like moving to constructor
                                    string propertyName = (memberName + "Initializer");
                                    StringFunctions.ReplaceAt(ref line, newIndex, (1 + closeBraceIndex - newIndex), propertyName);


                                    // Each insertion increments lineIndex first, so the new lines
                                    // follow the current one in order and lineIndex ends on the
                                    // last inserted line. Their indentation drops one level when
                                    // removeIndent is set.
                                    lineIndex = (lineIndex + 1);
                                    lines.Insert(lineIndex, (insertIndentation + "Private Shared Property " + propertyName + "() As List(Of " + elementType + ")"));
                                    lineIndex = (lineIndex + 1);
                                    lines.Insert(lineIndex, (insertIndentation + SharedHelpers.Indent + "Get"));
                                    lineIndex = (lineIndex + 1);
                                    lines.Insert(lineIndex, (insertIndentation + SharedHelpers.Indent + SharedHelpers.Indent + "Dim " + listName + " As List(Of " + elementType + ") = new List(Of " + elementType + ")()"));
                                    foreach (string item in items)
                                    {
                                        lineIndex = (lineIndex + 1);
                                        lines.Insert(lineIndex, (insertIndentation + SharedHelpers.Indent + SharedHelpers.Indent + listName + ".Add(" + item + ")"));
                                    }
                                    lineIndex = (lineIndex + 1);
                                    lines.Insert(lineIndex, (insertIndentation + SharedHelpers.Indent + SharedHelpers.Indent + "return " + listName));
                                    lineIndex = (lineIndex + 1);
                                    lines.Insert(lineIndex, (insertIndentation + SharedHelpers.Indent + "End Get"));
                                    lineIndex = (lineIndex + 1);
                                    lines.Insert(lineIndex, (insertIndentation + "End Property"));
                                }
                                else
                                {
                                    foreach (string item in items)
                                    {
                                        lineIndex = (lineIndex + 1);
                                        lines.Insert(lineIndex, (insertIndentation + listName + ".Add(" + item + ")"));
                                    }

                                    string assignmentLine = line;
                                    StringFunctions.ReplaceAt(ref assignmentLine, newIndex, (1 + closeBraceIndex - newIndex), listName);


                                    assignmentLine = (insertIndentation + assignmentLine.TrimStart());
                                    lineIndex = (lineIndex + 1);
                                    lines.Insert(lineIndex, assignmentLine);

                                    // The current line itself becomes the C# declaration of the
                                    // temporary list, keeping its original indentation.
                                    line = (indentation + "List<" + elementType + "> " + listName + " = new List<" + elementType + ">();");
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rewrites "With {...}" member lists into C# initializer form. "New With {.Name = n, Key .Id =
    /// i}" becomes "New {Name = n, Id = i}" once With is removed: each member loses its Key prefix
    /// and leading dot. Every property of a C# anonymous type is read-only, so an anonymous type
    /// with a member not marked Key raises a note.
    /// </summary>
    internal static void ConvertAnonymousType(ref string line)
    {
        if (line.IndexOf('{') == -1)
        {
            return;
        }

        StringFunctions.ReplaceWord(ref line, (Keywords.With + " {"), (Keywords.With + "{"), true);
        int withIndex = -1;
        while ((withIndex = StringFunctions.IndexOfUnqualifiedWord(line, (Keywords.With + "{"), (withIndex + 1))) > -1)
        {
            bool isAnonymous;
            // A With is anonymous only when the identifier just before it is New. A named type's
            // object initializer gets the same rewrite but no note.
            if (StringFunctions.EqualsIgnoreCase(StringFunctions.LastIdentifier(line.Substring(0, withIndex)), Keywords.New))
            {
                isAnonymous = true;
            }
            else
            {
                isAnonymous = false;
            }

            int openIndex = line.IndexOf('{', withIndex);
            int closeIndex = BracketHelper.FindMatchingClose(line, openIndex, BracketType.Curly);
            if (closeIndex > -1)
            {
                string inner = BracketHelper.GetBracketContents(line, openIndex, BracketType.Curly);
                if (inner.Length > 0)
                {
                    string converted = "";
                    bool hasMutableField = false;
                    string[] members = StringFunctions.SplitOutsideBrackets(inner, ',', false);
                    for (int i = 0; i < members.Length; i++)
                    {
                        members[i] = members[i].Trim();

                        bool isKey;
                        if (Extensions.StartsWithOrdinal(members[i], "Key "))
                        {
                            members[i] = members[i].Substring("Key ".Length);
                            isKey = true;
                        }
                        else
                        {
                            isKey = false;
                        }

                        if (Extensions.StartsWith(members[i], '.'))
                        {
                            members[i] = members[i].TrimStart('.', ' ');
                            if (!isKey)
                            {
                                hasMutableField = true;
                            }
                        }

                        if (i > 0)
                        {
                            converted += ", ";
                        }
                        converted += members[i];
                    }

                    if (hasMutableField)
                    {
                        if (isAnonymous)
                        {
                            StatusList.AddAStatusMessage(ConversionNote.EveryFieldInCSharpAnonymousTypeInitializerIsImmutable);
                        }
                    }

                    StringFunctions.ReplaceAt(ref line, (openIndex + 1), inner.Length, converted);
                }
            }
            // With is removed whether or not the braces matched. The next search starts one past
            // that position.
            line = line.Remove(withIndex, Keywords.With.Length);

        }
    }

    internal static void ConvertDirective(ref string line)
    {
        line = StringFunctions.RemoveExtraSpaces(line);
        if (StringFunctions.StartsWithWord(line.TrimStart(), "#Disable") || StringFunctions.StartsWithWord(line.TrimStart(), "#Enable"))
        {
            StringFunctions.ReplaceWord(ref line, "#Disable Warning", "#pragma warning disable", false);
            StringFunctions.ReplaceWord(ref line, "#Enable Warning", "#pragma warning restore", false);
        }
        else
        {
            StringFunctions.ReplaceWord(ref line, "#Else If", "#ElseIf", false);
            if (StringFunctions.StartsWithWord(line.TrimStart(), "#IF", true, false))
            {
                StringFunctions.ReplaceWord(ref line, "#If", "#if", false);
                int thenIndex = StringFunctions.LastIndexOfInCode(line, " " + Keywords.Then, line.Length - 1);
                if (thenIndex > 0)
                {
                    line = line.Remove(thenIndex, (1 + Keywords.Then.Length));
                }
                GlobalMembers.ConvertLogicalOperators(ref line);
                GlobalMembers.ConvertComparisonOperators(ref line);
                GlobalMembers.ConvertBooleanLiterals(ref line);
                // C# conditional symbols carry no value, so a condition comparing with = or <>
                // raises a note. Conditions on _MyType are exempt.
                if (!line.Contains("_MyType") && (line.Contains("<>") || line.Contains("=")))
                {
                    StatusList.AddAStatusMessage(ConversionNote.CSharpCompilerConstantsCannotBeSetToExplicitValues);
                }
            }
            else if (StringFunctions.StartsWithWord(line.TrimStart(), "#ELSEIF", true, false))
            {
                StringFunctions.ReplaceWord(ref line, "#ElseIf", "#elif", false);
                int thenIndex = StringFunctions.LastIndexOfInCode(line, " " + Keywords.Then, line.Length - 1);
                if (thenIndex > 0)
                {
                    line = line.Remove(thenIndex, (1 + Keywords.Then.Length));
                }
                GlobalMembers.ConvertLogicalOperators(ref line);
                GlobalMembers.ConvertComparisonOperators(ref line);
                GlobalMembers.ConvertBooleanLiterals(ref line);
                if (!line.Contains("_MyType") && (line.Contains("<>") || line.Contains("=")))
                {
                    StatusList.AddAStatusMessage(ConversionNote.CSharpCompilerConstantsCannotBeSetToExplicitValues);
                }
            }
            else
            {
                if (StringFunctions.IndexOfInCode(line, "#Const", 0) > -1)
                {
                    // Only a True value, bare or quoted, can become #define, and Nothing becomes
                    // #undef. Any other value raises a note and the line is left as it is.
                    if (StringFunctions.EndsWithWord(line.TrimEnd(), "= TRUE", true, false) || StringFunctions.EndsWithWord(line.TrimEnd(), "=TRUE", true, false) ||
                        (StringFunctions.EndsWithWord(line.TrimEnd(), "= \"TRUE\"", true, false) || StringFunctions.EndsWithWord(line.TrimEnd(), "=\"TRUE\"", true, false)))
                    {
                        StringFunctions.ReplaceWord(ref line, "#Const", "#define", false);
                        GlobalMembers.ConvertLogicalOperators(ref line);
                        GlobalMembers.RemoveConstantValue(ref line);
                    }
                    else if (StringFunctions.EndsWithWord(line.TrimEnd(), "= Nothing", true, false))
                    {
                        StringFunctions.ReplaceWord(ref line, "#Const", "#undef", false);
                        GlobalMembers.RemoveConstantValue(ref line);
                    }
                    else {
                        StatusList.AddAStatusMessage(ConversionNote.CSharpCompilerConstantsCannotBeSetToExplicitValues);
                    }
                }
                else
                {
                    StringFunctions.ReplaceWord(ref line, "#Else", "#else", false);
                    StringFunctions.ReplaceWord(ref line, "#End If", "#endif", false);
                    StringFunctions.ReplaceWord(ref line, "#EndIf", "#endif", false);

                    if (StringFunctions.IndexOfInCode(line, "#Region", 0) > -1)
                    {
                        StringFunctions.ReplaceWord(ref line, "#Region", "#region", false);
                        // A region name loses its quotes, because C# #region takes plain text.
                        StringFunctions.ReplaceWord(ref line, "\"", "", true);
                    }

                    StringFunctions.ReplaceWord(ref line, "#End Region", "#endregion", false);
                }
            }
        }
    }

    /// <summary>
    /// Converts a For Each header to "foreach (Type name in collection)" and passes the loop block
    /// on for further processing. The loop variable's type comes from its As clause, from a
    /// matching earlier loop variable in loopVariables (reported through reusedVariable and
    /// isReadOnly), from the symbol table, or finally from var. When var is used, the element type
    /// is inferred from the collection for the symbol table.
    /// </summary>
    internal static void ConvertForEach(ref string line, System.Collections.Generic.List<string> lines, int lineIndex, System.Text.StringBuilder output, System.Collections.Generic.List<ForEachVariable> loopVariables, out string reusedVariable, out bool isReadOnly)
    {
        reusedVariable = "";
        isReadOnly = false;

        int forEachIndex = StringFunctions.IndexOfInCode(line, (Keywords.For + " " + Keywords.Each + " "), 0);
        // The variable name starts after "For Each ", that is, both keyword lengths plus two
        // spaces.
        string variableName = StringFunctions.FirstIdentifier(line.Substring((forEachIndex + Keywords.For.Length + Keywords.Each.Length + 2)));
        string typeName = "";
        string genericSuffix = "";
        string arraySuffix = "";

        int inIndex = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.In, forEachIndex);
        // A dotted loop variable such as obj.Item is not declared by the loop, so every type
        // lookup is skipped for it.
        if (variableName.IndexOf('.') == -1)
        {
            int asIndex = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.As, forEachIndex);
            if ((asIndex > forEachIndex) && (asIndex < inIndex))
            {
                // A LineRewriter call extracts the generic part of the As type. When it changed
                // the line, In is located again.
                bool extracted = LineRewriter.Copyright_LorriVik_g1625(ref line, out genericSuffix, true, asIndex, inIndex);
                if (extracted)
                {
                    inIndex = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.In, forEachIndex);
                }
                typeName = StringFunctions.FirstIdentifier(line.Substring((asIndex + Keywords.As.Length + 1)));

                bool hasArraySuffix = false;
                int typeIndex = StringFunctions.IndexOfInCode(line, typeName, asIndex + Keywords.As.Length + 1);
                // An array suffix after the type, as in "As Integer()", is moved into arraySuffix
                // in bracket form before the As clause is cut out.
                if (StringFunctions.NextNonWhitespaceChar(line, typeIndex + typeName.Length) == '(')
                {
                    hasArraySuffix = true;
                    int openIndex = line.IndexOf('(', typeIndex + typeName.Length);
                    int closeIndex = BracketHelper.FindMatchingClose(line, openIndex, BracketType.Round);
                    if (closeIndex > -1)
                    {
                        arraySuffix = GlobalMembers.ParenthesesToBrackets(line.Substring(openIndex, 1 + closeIndex - openIndex));
                        line = line.Remove(openIndex, 1 + closeIndex - openIndex);
                    }
                }
                // asIndex - 1 is the space before As. The length covers that space, As, the space
                // after it and the type name.
                line = line.Remove(asIndex - 1, 2 + Keywords.As.Length + typeName.Length);
                typeName = CommonConverter.ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression(typeName);
                inIndex = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.In, forEachIndex);
                GlobalVars.AddMember(variableName, "", false, Keywords.Dim, typeName, genericSuffix, arraySuffix, false, false, hasArraySuffix, true, false, false, false, false, false, false);
                LineConversion.CreateParameterCopy(line, lines, lineIndex, variableName, typeName, genericSuffix, arraySuffix);
            }
            else
            {
                int i;
                // Without As, a name that matches an earlier loop variable takes that loop's type
                // and read-only flag. It is registered under its name plus "WithinLoop".
                for (i = 0; i < loopVariables.Count; i++) {
                    if (StringFunctions.EqualsIgnoreCase(variableName, loopVariables[i].Name)) {
                        reusedVariable = variableName;
                        typeName = loopVariables[i].TypeName;
                        isReadOnly = loopVariables[i].KeepDeclaration;
                        genericSuffix = loopVariables[i].GenericPart;
                        arraySuffix = loopVariables[i].RankSpecifier;
                        GlobalVars.AddMember(variableName + "WithinLoop", "", false, Keywords.Dim, typeName, genericSuffix, arraySuffix, false, false, (arraySuffix.Length > 0), true, false, false, false, false, false, false);
                        break;
                    }
                }
            }

            string collection = line.Substring(inIndex + "in".Length).Trim();
            // In "If(x, {})" and "If(c, a, {})", bare empty braces have no type in C#. When the
            // other branch's type is known, TryCoerce rewrites them for that type and the
            // collection text is replaced.
            if (Extensions.StartsWithOrdinal(collection, "If(") && Extensions.EndsWith(collection, ')'))
            {
                int openIndex = collection.IndexOf('(');
                string inner = BracketHelper.GetBracketContents(collection, openIndex, (collection.Length - 1)).Trim();
                string[] arguments = StringFunctions.SplitOutsideBrackets(inner, ',', false);
                if (arguments.Length == 2)
                {
                    string firstArgument = arguments[0].Trim();
                    string secondArgument = arguments[1].Trim();
                    if ((secondArgument == "{}") && TypeInference.TryGetExpressionType(firstArgument, true, out string argumentType, out string argumentGeneric, out string argumentArray)) {
                        ConversionTarget descriptor = new ConversionTarget(argumentType, argumentGeneric, argumentArray);
                        if (descriptor.TryCoerce(ref secondArgument, "", false)) {
                            string replacement = ("If(" + firstArgument + ", " + secondArgument + ")");
                            StringFunctions.ReplaceWord(ref line, collection, replacement, false, false, true);
                        }
                    }
                }
                else if (arguments.Length == 3)
                {
                    string condition = arguments[0].Trim();
                    string trueValue = arguments[1].Trim();
                    string falseValue = arguments[2].Trim();
                    if ((falseValue == "{}") && TypeInference.TryGetExpressionType(trueValue, true, out string valueType, out string valueGeneric, out string valueArray)) {
                        ConversionTarget descriptor = new ConversionTarget(valueType, valueGeneric, valueArray);
                        if (descriptor.TryCoerce(ref falseValue, "", false)) {
                            string replacement = ("If(" + condition + ", " + trueValue + ", " + falseValue + ")");
                            StringFunctions.ReplaceWord(ref line, collection, replacement, false, false, true);
                        }
                    }
                }
            }

            // With still no type, the symbol table is tried; failing that, the variable becomes
            // var and the element type is inferred. An array gives its element type, a dictionary
            // gives KeyValuePair with the same arguments, a one-argument generic gives that
            // argument, and a string gives char. Otherwise indexing with [0] is tried, and that
            // last case also sets the declared type in place of var.
            if (typeName.Length == 0)
            {
                typeName = GlobalVars.LookupMemberText(variableName);
                if (typeName.Length == 0)
                {
                    typeName = Keywords.Var;
                    string elementType = "";
                    string elementGeneric = "";
                    string elementArray = "";
                    string collectionType;
                    string collectionGeneric;
                    string collectionArray;
                    if (TypeInference.TryGetExpressionType(collection, true, out collectionType, out collectionGeneric, out collectionArray))
                    {
                        if (collectionArray.Length > 0)
                        {
                            elementType = collectionType;
                            elementGeneric = collectionGeneric;
                        }
                        else if (collectionGeneric.Length > 0)
                        {
                            if (FrameworkTypeInfo.IsDictionaryType(collectionType))
                            {
                                elementType = "KeyValuePair";
                                elementGeneric = collectionGeneric;
                            }
                            else if (Extensions.StartsWith(collectionGeneric, '<') && Extensions.EndsWith(collectionGeneric, '>') && InstantCSharp.StaticVars.GetTypeArgumentCount(collectionGeneric) == 1)
                            {
                                string argumentText = InstantCSharp.StaticVars.GetGenericsKey(collectionGeneric);
                                string argumentType;
                                string argumentGeneric;
                                string argumentArray;
                                GlobalMembers.SplitTypeName(argumentText, out argumentType, out argumentGeneric, out argumentArray);
                                if (IdentifierHelper.IsValidIdentifier(argumentType))
                                {
                                    elementType = argumentType;
                                    elementGeneric = argumentGeneric;
                                    elementArray = argumentArray;
                                }
                            }
                        }
                        else if (TypeInference.GetDataType(collectionType) == PrimitiveType.String)
                        {
                            elementType = "char";
                        }
                        else if (TypeInference.TryGetExpressionType((collection + "[0]"), true, out string indexedType, out string indexedGeneric, out string indexedArray))
                        {
                            elementType = indexedType;
                            elementGeneric = indexedGeneric;
                            elementArray = indexedArray;
                            typeName = indexedType;
                            genericSuffix = indexedGeneric;
                            arraySuffix = indexedArray;
                        }
                    }
                    if (elementType.Length > 0)
                    {
                        GlobalVars.AddMember(variableName, "", false, Keywords.Dim, elementType, elementGeneric, elementArray, false, false, false, true, false, false, false, false, false, false);
                    }
                }
            }
        }

        if (typeName.Length > 0)
        {
            // For Each becomes one word followed by an opening parenthesis and the type, if any,
            // and the closing parenthesis is appended. A bare brace collection after in then gets
            // new[] inserted.
            StringFunctions.ReplaceWord(ref line, (Keywords.For + " " + Keywords.Each + " "), (Keywords.For + Keywords.Each + " (" + typeName + genericSuffix + arraySuffix + " "), false);
        }
        else
        {
            StringFunctions.ReplaceWord(ref line, (Keywords.For + " " + Keywords.Each + " "), (Keywords.For + Keywords.Each + " ("), false);
        }
        StringFunctions.ReplaceWord(ref line, (" " + Keywords.In + " "), (" " + Keywords.In + " "), false);
        line = line + ")";
        inIndex = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.In, forEachIndex, false, true, false);
        InsertArrayCreation(ref line, inIndex + Keywords.In.Length);

        int blockEnd;
        // The block end is found with FindNext, and the block is handed to a LineRewriter call
        // along with the output builder.
        blockEnd = CSharpMethods.FindNext(lines, lineIndex);
        if (blockEnd > -1)
        {
            LineRewriter._g1631(line, lines, lineIndex, blockEnd, output);
        }
    }

    /// <summary>
    /// Converts a VB Declare statement into a C# static extern method and returns a DllImport
    /// attribute line for the caller to place above it. Words are read by position from the text
    /// before the parameter list, after a modifier has been ensured at word 0. "Public Declare
    /// Function Beep Lib "k" Alias "B"" gives the name at 3, the library at 5 and the alias at 7. A
    /// character set word at 2 moves each later word one place right.
    /// </summary>
    internal static void ConvertDeclare(string modifiers, ref string line, out string attribute)
    {
        string indentation = StringFunctions.GetLeadingWhitespace(line);
        if (modifiers.Length == 0)
        {
            modifiers = StringFunctions.CapitalizeFirst(Keywords.Public);
            line = (indentation + modifiers + " " + line.TrimStart());
        }

        string declaration = line.Trim();
        string parameterText = "";
        int openIndex = declaration.IndexOf('(');
        int closeIndex = BracketHelper.FindMatchingClose(declaration, openIndex, BracketType.Round);
        // parameterText stays empty for "()". Otherwise the text between the brackets is converted
        // as VB parameters.
        if (openIndex != (closeIndex - 1))
        {
            parameterText = declaration.Substring((openIndex + 1), (closeIndex - openIndex - 1));
        }
        string parameters = CommonConverter.ConvertVbParameters(parameterText, out _, out _, false, false, false, null, -1);

        string returnType = "";
        string returnGeneric = "";
        string returnArray = "";
        int declareIndex = StringFunctions.IndexOfUnqualifiedWord(declaration, "DECLARE", 0);
        // When Function follows Declare, the return type is the text after As, or object when
        // nothing follows the parameters. A Sub returns void.
        if (StringFunctions.IndexOfUnqualifiedWord(declaration, "FUNCTION", declareIndex) > -1)
        {
            string returnText;
            if (closeIndex + 1 == declaration.Length)
            {
                returnText = Keywords.Object;
            }
            else
            {
                string afterParameters = declaration.Substring((closeIndex + 1));
                int asIndex = StringFunctions.IndexOfInCode(afterParameters, " " + Keywords.As + " ", 0);
                returnText = afterParameters.Substring((asIndex + " As ".Length)).Trim();
            }
            GlobalMembers.SplitVbTypeName(returnText, out string baseType, out string genericPart, out string arrayPart);
            returnType = CommonConverter.ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression(baseType);
            returnGeneric = InstantCSharp.StaticVars.ConvertOfKeyToAngleBrackets(genericPart);
            returnArray = GlobalMembers.ParenthesesToBrackets(arrayPart);
        }
        else
        {
            returnType = Keywords.Void;
        }

        string csModifiers = CommonConverter.GetResultTypeName(modifiers, false);
        string[] words = StringFunctions.SplitOutsideBrackets(declaration.Substring(0, openIndex), ' ', false);
        string charSet = "";
        bool hasCharSet = false;
        string exactSpelling;
        int aliasPosition = 0;
        // Without a character set word, Ansi with exact spelling is used. Unicode and Ansi keep
        // exact spelling, while Auto or any other word uses Auto without it. aliasPosition is the
        // number of words a line must have to include an alias.
        if (StringFunctions.EqualsIgnoreCase(words[2], Keywords.Function) || StringFunctions.EqualsIgnoreCase(words[2], Keywords.Sub))
        {
            hasCharSet = false;
            charSet = "Ansi";
            exactSpelling = "true";
            aliasPosition = 8;
        }
        else
        {
            hasCharSet = true;
            aliasPosition = 9;
            switch (words[2].ToUpper())
            {
                case "UNICODE":
                    charSet = "Unicode";
                    exactSpelling = "true";
                    break;

                case "ANSI":
                    charSet = "Ansi";
                    exactSpelling = "true";
                    break;

                case "AUTO":
                    charSet = "Auto";
                    exactSpelling = "false";
                    break;

                default:
                    charSet = "Auto";
                    exactSpelling = "false";
                    break;
            }
        }


        string functionName;
        string libraryName;
        if (hasCharSet)
        {
            functionName = words[4];
            libraryName = words[6];
        }
        else
        {
            functionName = words[3];
            libraryName = words[5];
        }


        string aliasName;
        // The alias loses its quotes because it is placed inside EntryPoint's quotes. The library
        // name keeps its own quotes as the DllImport argument. Without an alias, the function name
        // is the entry point.
        if (words.Length >= aliasPosition)
        {
            aliasName = words[(aliasPosition - 1)];
            aliasName = aliasName.Replace("\"", "");
        }
        else
        {
            aliasName = "";
        }

        if (aliasName.Length == 0)
        {
            attribute = indentation + "[System.Runtime.InteropServices.DllImport(" + libraryName + ", EntryPoint=\"" + functionName + "\", ExactSpelling=" + exactSpelling + ", CharSet=System.Runtime.InteropServices.CharSet." + charSet + ", SetLastError=true)]";
        }
        else
        {
            attribute = indentation + "[System.Runtime.InteropServices.DllImport(" + libraryName + ", EntryPoint=\"" + aliasName + "\", ExactSpelling=" + exactSpelling + ", CharSet=System.Runtime.InteropServices.CharSet." + charSet + ", SetLastError=true)]";
        }
        // The method line is rebuilt from parts: indentation, C# modifiers, static extern, the
        // return type with its generic and array parts, the name, and the converted parameters.
        // Anything else on the VB line is dropped.
        line = (indentation + csModifiers + " static extern " + returnType + returnGeneric + returnArray + " " + functionName + "(" + parameters + ")");
    }

    /// <summary>
    /// Rewrites a page directive line. The language is switched through the settings, VB content
    /// markers become C#, and every Strict and Explicit attribute in the listed spellings is
    /// removed, because C# has no such options. The result then goes through the code converter.
    /// True means a non-empty result replaced the line; false leaves the edited line in place.
    /// </summary>
    internal static bool ConvertPageDirective(ref string line, bool isPageDirective)
    {
        Settings.ConvertPageDirectiveLanguage(ref line);
        StringFunctions.ReplaceWord(ref line, "content=\"VB", "content=\"C#", true);
        StringFunctions.ReplaceWord(ref line, "content = \"VB", "content=\"C#", true);
        StringFunctions.ReplaceWord(ref line, "content=VB", "content=C#", true);
        StringFunctions.ReplaceWord(ref line, "content = VB", "content=C#", true);
        StringFunctions.ReplaceWord(ref line, "content=\"Visual Basic 7.0", "content=\"C#", true);
        StringFunctions.ReplaceWord(ref line, "content=\"Visual Basic .NET 7.1", "content=\"C#", true);
        StringFunctions.ReplaceWord(ref line, "Strict=\"true\"", "", false);
        StringFunctions.ReplaceWord(ref line, "Strict = \"true\"", "", false);
        StringFunctions.ReplaceWord(ref line, "Strict=true", "", false);
        StringFunctions.ReplaceWord(ref line, "Strict = true", "", false);
        StringFunctions.ReplaceWord(ref line, "Strict=\"false\"", "", false);
        StringFunctions.ReplaceWord(ref line, "Strict = \"false\"", "", false);
        StringFunctions.ReplaceWord(ref line, "Strict=false", "", false);
        StringFunctions.ReplaceWord(ref line, "Strict = false", "", false);
        StringFunctions.ReplaceWord(ref line, "Explicit=\"true\"", "", false);
        StringFunctions.ReplaceWord(ref line, "Explicit = \"true\"", "", false);
        StringFunctions.ReplaceWord(ref line, "Explicit=true", "", false);
        StringFunctions.ReplaceWord(ref line, "Explicit = true", "", false);
        StringFunctions.ReplaceWord(ref line, "Explicit=\"false\"", "", false);
        StringFunctions.ReplaceWord(ref line, "Explicit = \"false\"", "", false);
        StringFunctions.ReplaceWord(ref line, "Explicit=false", "", false);
        StringFunctions.ReplaceWord(ref line, "Explicit = false", "", false);

        string converted = CodeConverter.ConvertCode(line, false, true, "");
        if (converted.Length > 0) {
            line = converted;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Inserts a " new[...]" array creation at position when the next non-space character is a
    /// brace. The rank is the number of leading braces before any other non-space character: "=
    /// {{1, 2}, {3, 4}}" has two and gets " new[,]", while "= {1}" gets " new[]".
    /// </summary>
    private static void InsertArrayCreation(ref string line, int position)
    {
        if (StringFunctions.NextNonWhitespaceChar(line, position) == '{') {
            int braceCount = 0;
            for (int i = position; i < line.Length; i++) {
                if (!char.IsWhiteSpace(line[i])) {
                    if (line[i] != '{') {
                        break;
                    }
                    braceCount++;
                }
            }
            line = line.Insert(position, (" " + Keywords.New + "[" + StringFunctions.Repeat((braceCount - 1), ",") + "]"));
        }
    }

    /// <summary>
    /// Rewrites Nullable&lt;T&gt;, with or without System. or global::System. in front, into the T?
    /// shorthand, so "Nullable&lt;int&gt; x" becomes "int? x". Empty angle brackets are left alone.
    /// </summary>
    internal static void ConvertNullable(ref string line)
    {
        if (line.IndexOf('<') == -1)
        {
            return;
        }

        int nullableIndex = -1;
        StringFunctions.ReplaceWord(ref line, "global::System.Nullable<", "Nullable<", true, false, false);
        StringFunctions.ReplaceWord(ref line, "System.Nullable<", "Nullable<", true, false, false);
        while ((nullableIndex = StringFunctions.IndexOfInCode(line, "Nullable<", nullableIndex + 1, false, false, false)) > -1)
        {
            int openIndex = line.IndexOf('<', nullableIndex);
            int closeIndex = BracketHelper.FindClosingAngleBracket(line, openIndex);
            string inner = BracketHelper.GetBracketContents(line, openIndex, BracketType.Angle).Trim();
            if (inner.Length > 0)
            {
                StringFunctions.ReplaceAt(ref line, nullableIndex, 1 + closeIndex - nullableIndex, inner + "?");
            }
        }
    }

    /// <summary>
    /// Infers the type, generic and array parts from the value after the =; all three stay empty
    /// when inference fails. The generic part is returned in VB "(Of ...)" form, with angle
    /// brackets converted back. ConvertDeclaration turns it into C# form when it builds
    /// genericText.
    /// </summary>
    private static void InferFromInitializer(string line, int equalsIndex, out string typeName, out string genericSuffix, out string arraySuffix)
    {
        typeName = "";
        genericSuffix = "";
        arraySuffix = "";
        string valueText = line.Substring((equalsIndex + 1)).Trim();
        if (TypeInference.TryGetExpressionType(valueText, true, out typeName, out string valueGeneric, out arraySuffix))
        {
            if (valueGeneric.Length > 0)
            {
                if (Extensions.StartsWithOrdinal(valueGeneric, "(Of "))
                {
                    genericSuffix = valueGeneric;
                }
                else if (Extensions.StartsWith(valueGeneric, '<'))
                {
                    genericSuffix = InstantCSharp.StaticVars.ConvertAngleBracketsToOfKey(valueGeneric);
                }
                else
                {
                    genericSuffix = valueGeneric;
                }
                ConvertTypeNames(ref genericSuffix);
            }
        }
    }

    /// <summary>
    /// Replaces every VB name found in the shared name map with its C# equivalent, matching whole
    /// unqualified words only. ConvertDeclaration and InferFromInitializer use it on inferred
    /// generic suffixes.
    /// </summary>
    internal static void ConvertTypeNames(ref string text)
    {
        foreach (string vbName in CommonConverter.VBVariableNamesConvertedToCsEquivalent.Keys) {
            StringFunctions.ReplaceUnqualifiedWord(ref text, vbName, CommonConverter.VBVariableNamesConvertedToCsEquivalent[vbName], true, false, false);
        }
    }
}
