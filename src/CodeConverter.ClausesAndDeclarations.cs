/*
 * Converts VB-style type-header clauses and member, local, case, attribute and assignment lines
 * into C# text, one source line per call. Each method takes the current line by reference together
 * with the shared ConversionState and the output StringBuilder. It rewrites the line in place,
 * appends text to the output, or sets the line to the marker "ignore" and uses its out flags to
 * tell the caller the line is finished. Inherits and Implements lines are joined onto the type
 * header already written, as " : base, interfaces". State flags record whether a colon has already
 * been emitted. The first line that is not a clause then flushes the pending header text and
 * comments and opens the brace.
 */
using System.Windows.Forms;
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using InstantCSharp;
using LorriVik;

internal static partial class CodeConverter
{
    /// <summary>
    /// Appends a guarded call to the instance-field initializer to the end of line, as the lines
    /// "if ( ! InstanceFieldsInitialized)", "{", the initializer call, the flag assignment and "}".
    /// Each piece starts with a newline, so the block follows whatever text line already holds. The
    /// braces sit two indents and the body three indents past DeclareIndentation. Because the
    /// emitted code sets the flag right after the call, the initializer runs at most once for as
    /// long as the flag stays true.
    /// </summary>
    private static void _m12(ref string line, string DeclareIndentation)
    {
        line += StringFunctions.NewLine + DeclareIndentation + SharedHelpers.Indent + SharedHelpers.Indent + "if ( ! InstanceFieldsInitialized)" + StringFunctions.NewLine + DeclareIndentation + SharedHelpers.Indent + SharedHelpers.Indent + "{" + StringFunctions.NewLine + DeclareIndentation + SharedHelpers.Indent + SharedHelpers.Indent + SharedHelpers.Indent + SharedHelpers.InitializeInstanceFieldsName + "();" + StringFunctions.NewLine + DeclareIndentation + SharedHelpers.Indent + SharedHelpers.Indent + SharedHelpers.Indent + "InstanceFieldsInitialized = true;" + StringFunctions.NewLine + DeclareIndentation + SharedHelpers.Indent + SharedHelpers.Indent + "}";
    }
    private static void _m13(ref string line, ConversionState state, StringBuilder output, List<string> lines, int lineIndex, ref string trailingComment, out bool handled)
    {
        handled = false;

        if (StringFunctions.StartsWithWord(line.TrimStart(), Keywords.Inherits, false, false))
        {
            // A blank line right after the clause is dropped so that no empty line is emitted
            // between the header and the text the clause is joined to.
            if (lineIndex + 1 < lines.Count && lines[lineIndex + 1].Trim().Length == 0)
            {
                lines[lineIndex + 1] = "ignore";
            }

            string whoMovedIt;
            // The flag is true when an earlier Inherits line has already written the colon, so
            // later bases are joined with a comma. For example, "Inherits Foo" first gives " :
            // Foo" and then ", Foo".
            if (state.Copyright_LorriVik_g2100)
            {
                whoMovedIt = ", " + StringFunctions.GetReplacedWord(line.Trim(), Keywords.Inherits + " ", "", false, false, false);
            }
            else
            {
                whoMovedIt = " " + StringFunctions.GetReplacedWord(line.Trim(), Keywords.Inherits + " ", ": ", false, false, false);
            }

            StatementConverter.ConvertTypeNames(ref whoMovedIt);
            // After a preprocessor directive line the clause is put on its own line with the
            // source indentation, so it is not appended to the directive's text.
            if (lineIndex > 0 && Extensions.StartsWith(lines[lineIndex - 1].TrimStart(), '#'))
            {
                output.Append(StringFunctions.NewLine + StringFunctions.GetLeadingWhitespace(line) + whoMovedIt);
            }
            else
            {
                output.Append(whoMovedIt);
            }

            state.Copyright_LorriVik_g2100 = true;
            line = "ignore";
            handled = true;
            return;
        }

        // Any other line ends the run of Inherits clauses, so the next type header starts again
        // with a colon.
        state.Copyright_LorriVik_g2100 = false;

        // Pending header text is flushed before the brace. It is held in _g2072, which _m16 fills
        // from ConvertInterfaceHeader.
        if (state._g2072.Length > 0)
        {
            output.Append(state._g2072);
            state._g2072 = "";
        }

        // Stored and trailing comments are written as "//" comments on the header line, ahead of
        // the brace, and then cleared so they are not emitted twice.
        if (state._g2091.Length > 0)
        {
            output.Append(" //" + state._g2091);
            state._g2091 = "";
        }

        if (trailingComment.Length > 0)
        {
            output.Append(" //" + trailingComment);
            trailingComment = "";
        }

        // Opens the type body on a new line at the indentation of the previous line. Neither line
        // nor handled is changed, so the caller keeps processing this line after the brace.
        output.Append(StringFunctions.NewLine + StringFunctions.GetPreviousIndentation(lines, lineIndex - 1) + "{");
        state._g2081 = false;
        output.Append(state.Copyright_LorriVik_g2090);
        state.Copyright_LorriVik_g2090 = "";
    }

    /// <summary>
    /// Joins an Implements line onto the current type header. An Inherits line is also handled here
    /// when _g2071 is set. Any other line first gets a default base type if one is needed, and is
    /// then passed to _m4.
    /// </summary>
    private static void _m14(ref string line, ConversionState state, StringBuilder output, List<string> lines, ref int lineIndex, ref string trailingComment, out bool handled)
    {
        handled = false;

        if (StringFunctions.StartsWithWord(line.TrimStart(), Keywords.Implements, false, false) || state._g2071 && StringFunctions.StartsWithWord(line.TrimStart(), Keywords.Inherits, false, false))
        {
            if (lineIndex + 1 < lines.Count && lines[lineIndex + 1].Trim().Length == 0)
            {
                lines[lineIndex + 1] = "ignore";
            }

            string keyWord = "";
            if (StringFunctions.StartsWithWord(line.TrimStart(), Keywords.Implements, false, false))
            {
                keyWord = Keywords.Implements;
            }
            else
            {
                keyWord = Keywords.Inherits;
            }

            string constraint;
            // Strips the keyword and its trailing space, leaving only the comma-separated type
            // list to convert.
            string newLine = StringFunctions.GetReplacedWord(line.Trim(), keyWord + " ", "", false, false, false);
            StatementConverter.ConvertTypeNames(ref newLine);

            List<string> bases;
            // Names of types nested in the current type are qualified with the name held in
            // _g1479. For example, with "Outer" containing "Inner", the list "Inner, IBar" becomes
            // "Outer.Inner, IBar".
            if (state._g2102 != null && CodeDetailsPass.GetNestedTypes(state._g2102._g1479, out bases))
            {
                foreach (string _base in bases)
                {
                    StringFunctions.ReplaceUnqualifiedWord(ref newLine, _base, state._g2102._g1479 + "." + _base, false);
                }
            }

            // _g2099 is true once any base or interface clause has been written for this header,
            // so later clauses join with a comma instead of a colon.
            if (state._g2099)
            {
                constraint = ", " + newLine;
            }
            else
            {
                constraint = " : " + newLine;
            }

            if (lineIndex > 0 && Extensions.StartsWith(lines[lineIndex - 1].TrimStart(), '#'))
            {
                output.Append(StringFunctions.NewLine + StringFunctions.GetLeadingWhitespace(line) + constraint);
            }
            else
            {
                output.Append(constraint);
            }

            // An inherited base type is recorded on the current type: its last name part, the full
            // name, and the name of a type definition matched by name and type-argument count. The
            // raw name is used when no definition matches.
            if (keyWord == Keywords.Inherits)
            {
                if (state._g2102 != null)
                {
                    string attributeString;
                    string baseType = CodeDetailsPass.GetInheritedTypeName(line, out attributeString);
                    int attributeLength = StaticVars.GetTypeArgumentCount(attributeString);
                    state._g2102._g1493 = GlobalMembers.GetLastMemberName(baseType);
                    state._g2102._g1494 = baseType;

                    TypeDefinition matchingInterface = TypeMembers.FindTypeDefinition(baseType, attributeLength);
                    if (matchingInterface != null)
                    {
                        state._g2102.Copyright_LorriVik_g1495 = matchingInterface.Name;
                    }
                    else
                    {
                        state._g2102.Copyright_LorriVik_g1495 = baseType;
                    }

                    PreprocessDirectiveStack.AppendGenericMethodParameters(baseType, attributeLength);

                    string dimensions;
                    // The type-argument text, converted to angle-bracket form, is stored with the
                    // "base" member. It is empty when the base type is not generic.
                    if (attributeString.Length > 0)
                    {
                        dimensions = StaticVars.ConvertOfKeyToAngleBrackets(attributeString);
                    }
                    else
                    {
                        dimensions = "";
                    }

                    GlobalVars.AddMember("base", state._g2102._g1479, true, "private", baseType, dimensions, "", false, false, false, false, false, false, false, false, false, false);
                }
            }
            else
            {
                List<string> typeNames = new List<string>();
                // The list is split only at top-level commas, so a generic type's own arguments
                // stay together as one entry.
                string[] parts = StringFunctions.SplitOutsideBrackets(newLine, ',', false);
                foreach (string part in parts)
                {
                    typeNames.Add(part.Trim());
                }
                PreprocessDirectiveStack.AppendConvertedGenericMethodParameters(typeNames);
            }

            state._g2099 = true;
            line = "ignore";
            handled = true;
            return;
        }

        // Only a type that has _g2073 set and has no clause of its own gets the project's
        // application base type, and only when generic type parameters are not in use.
        if (state._g2073 && !state._g2099 && !PreprocessDirectiveStack.useGenericTypeParametersInConversion)
        {
            output.Append(" : " + cGeneral2.GetApplicationBaseTypeName(ProjectConvertor.ProjectTypeValue));
        }

        _m4(output, StringFunctions.GetPreviousIndentation(lines, lineIndex - 1), lines, ref lineIndex, state, out handled);
    }

    /// <summary>
    /// Converts a method or property declaration line in place. Optional-parameter overloads are
    /// written with no static flag and no visibility parts, and a parameterized property is split
    /// into get_ and setter methods. Unlike _m17, it passes true as convert's third argument,
    /// handles no Implements clause, and replaces Shadows with New. continueProcess is set only
    /// when the line is a setter-only parameterized property, which leaves nothing to emit.
    /// </summary>
    private static void Copyright_LorriVik_m15(ref string line, ConversionState state, StringBuilder output, List<string> lines, ref int lineIndex, string DeclareIndentation, bool convertOption, bool IgnoreBlanks, string IndentString, bool parseOption, ref bool blockOpen, out bool continueProcess)
    {
        continueProcess = false;

        var property = new MethodDeclaration();
        property.addMissingParentheses(ref line, parseOption);

        // The stack's generic type parameters are set just for this one convert call and cleared
        // right after, so they do not affect later lines.
        PreprocessDirectiveStack.SetStackGenericTypeParameters(line);
        property.convert(IndentString, ref line, true, false, state._g2097, false, IgnoreBlanks, convertOption, PreprocessDirectiveStack.GetTypeName(), false, false, output, null, -1);
        PreprocessDirectiveStack.ClearStackGenericTypeParameters();

        StringFunctions.ReplaceUnqualifiedWordChecked(ref line, Keywords.Shadows, Keywords.New, false, false);
        if (property.isFunction || property.hasGetter)
        {
            if (property.ReturnTypeAttributes.Length > 0)
            {
                // The return-type attributes are emitted on a line of their own before the
                // declaration, as "[return: " followed by the attribute text minus its first
                // character.
                output.Append(StringFunctions.NewLine + StringFunctions.GetLeadingWhitespace(line) + "[return: " + property.ReturnTypeAttributes.Substring(1));
            }
        }

        // The name is taken again from the original source line, because convert has already
        // rewritten line.
        property.name = cGeneral2.GetDeclaredName(StatusList.ORIGINAL_LINE_Text);
        if (property.HasOptionalParameters)
        {
            // Overloads that stand in for optional parameters are generated only when the
            // overloaded-methods option is on or the method has a ParamArray.
            if (ConverterOptions.OverloadedMethods || property.HasParamArray)
            {
                property.writeOptionalParameterOverloads(line, StatusList.ORIGINAL_LINE_Text, output, StringFunctions.GetLeadingWhitespace(line), false, new string[0], DeclareIndentation);
            }
        }

        if (property.isProperty && ! property.isParameterizedProperty)
        {
            blockOpen = false;
        }

        if (property.isParameterizedProperty)
        {
            property.reportParameterizedPropertyConversion(ref line);
            if (property.hasGetter)
            {
                // When the declaration holds the name twice in a row, as a type and then the
                // member, only the pair is rewritten. For example, "Item Item" becomes "Item
                // get_Item", while a plain replace would rename the type as well.
                if (StringFunctions.IndexOfUnqualifiedWord(line, property.name + " " + property.name, 0, false, true, false) > -1)
                {
                    StringFunctions.ReplaceUnqualifiedWord(ref line, property.name + " " + property.name, property.name + " get_" + property.name, false, false, true);
                }
                else
                {
                    StringFunctions.ReplaceUnqualifiedWord(ref line, property.name, "get_" + property.name, false, false, true);
                }
            }

            if (property.hasSetter)
            {
                // The setter is inserted as a separate method into lines. A property that has no
                // getter then has nothing left to emit, so the line is ignored and the caller is
                // told to move on.
                property.insertSetterMethod(line, lines, ref lineIndex, true);
                if (!property.hasGetter)
                {
                    line = "ignore";
                    StatusList.InsertStatusMessageAtBeginningOfText(output);
                    continueProcess = true;
                }
            }
        }
    }

    /// <summary>
    /// Converts an interface header and pushes it onto the type and node stacks used by later
    /// lines. A nested interface only gets a status note. A top-level interface first opens the
    /// root namespace through _m18, once per file, because _m18 sets _g2094. Header text produced
    /// by the conversion is kept in _g2072, and _m13 writes it out before the opening brace.
    /// </summary>
    private static void _m16(ref string line, ConversionState state, StringBuilder output, string IndentString, string DeclareIndentation, ref bool pendingFlag, ref bool declarationHandled)
    {
        if (state._g2096)
        {
            StatusList.AddAStatusMessage(ConversionNote.InterfaceWithinInterface);
        }
        else if (!state._g2094)
        {
            _m18(ref line, state, output, DeclareIndentation, true);
        }

        declarationHandled = true;

        string className = cGeneral2.GetInterfaceHeaderInterfaceName(line);

        // The interface's type parameters are pushed first, so ConvertInterfaceHeader sees them.
        // The TypeBlock is pushed afterwards, so InGenericMethod gets the stack depth from before
        // this interface.
        StaticVars.GetVarMethodTypeParameters(line, out var extraConversions, out var baseClassAndInterfaceDictionary);
        PreprocessDirectiveStack.Push(className, extraConversions, baseClassAndInterfaceDictionary);

        StatementConverter.ConvertInterfaceHeader(className, IndentString, ref line, PreprocessDirectiveStack.InGenericMethod(state._g2061.Count), out state._g2072);

        state._g2061.Push(new TypeBlock(className, false, false, true, StringFunctions.GetLeadingWhitespace(line)));
        pendingFlag = false;
        state._g2063.Add(new NodeContext(BlockType.InterfaceBlock));
    }
    /// <summary>
    /// Converts a method or property declaration that may carry an Implements clause. The clause is
    /// removed first, giving the static flag and visibility parts that are used for overloads and
    /// interface implementation stubs. The rest matches the other declaration handler, but this one
    /// passes false as convert's third argument and does not replace Shadows.
    /// </summary>
    private static void _m17(ref string line, ConversionState state, StringBuilder output, List<string> lines, ref int lineIndex, bool IgnoreBlanks, bool convertOption, string IndentString, string DeclareIndentation, bool parseOption, ref bool blockOpen, out bool continueProcess)
    {
        continueProcess = false;

        var property = new MethodDeclaration();
        property.addMissingParentheses(ref line, parseOption);

        bool isStatic;
        string[] visibilityParts;
        property.handleImplementsClause(ref line, out isStatic, out visibilityParts);

        PreprocessDirectiveStack.SetStackGenericTypeParameters(line);
        property.convert(IndentString, ref line, false, false, state._g2097, false, IgnoreBlanks, convertOption, PreprocessDirectiveStack.GetTypeName(), false, false, output, null, -1);
        PreprocessDirectiveStack.ClearStackGenericTypeParameters();

        if (property.isFunction || property.hasGetter)
        {
            if (property.ReturnTypeAttributes.Length > 0)
            {
                output.Append(StringFunctions.NewLine + StringFunctions.GetLeadingWhitespace(line) + "[return: " + property.ReturnTypeAttributes.Substring(1));
            }
        }

        property.name = cGeneral2.GetDeclaredName(StatusList.ORIGINAL_LINE_Text);
        if (property.HasOptionalParameters)
        {
            if (ConverterOptions.OverloadedMethods || property.HasParamArray)
            {
                property.writeOptionalParameterOverloads(line, StatusList.ORIGINAL_LINE_Text, output, StringFunctions.GetLeadingWhitespace(line), isStatic, visibilityParts, DeclareIndentation);
            }
        }

        // A matching field is looked up by name and parameter list. Interface implementations are
        // written only when one is found and the clause marked the member as static.
        VariableDefinition memberInfo = GlobalVars.FindField(property.name, property.parameters);
        if (memberInfo != null)
        {
            if (isStatic)
            {
                property.writeInterfaceImplementations(ref line, visibilityParts, output, memberInfo._g582, memberInfo._g799);
            }
        }

        if (property.isProperty && ! property.isParameterizedProperty)
        {
            blockOpen = false;
        }

        if (property.isParameterizedProperty)
        {
            property.reportParameterizedPropertyConversion(ref line);
            if (property.hasGetter)
            {
                if (StringFunctions.IndexOfUnqualifiedWord(line, property.name + " " + property.name, 0, false, true, false) > -1)
                {
                    StringFunctions.ReplaceUnqualifiedWord(ref line, property.name + " " + property.name, property.name + " get_" + property.name, false, false, true);
                }
                else
                {
                    StringFunctions.ReplaceUnqualifiedWord(ref line, property.name, "get_" + property.name, false, false, true);
                }
            }

            if (property.hasSetter)
            {
                property.insertSetterMethod(line, lines, ref lineIndex, false);
                if (!property.hasGetter)
                {
                    line = "ignore";
                    StatusList.InsertStatusMessageAtBeginningOfText(output);
                    continueProcess = true;
                }
            }
        }
    }

    /// <summary>
    /// Opens the root namespace when one is configured and records that it did so. _g2094 is set in
    /// every case, so the caller does not try again. For example, with root namespace "App", a
    /// blank line, "namespace App" and "{" are appended. A newline is added first if the output
    /// does not already end with one.
    /// </summary>
    private static void _m18(ref string line, ConversionState state, StringBuilder output, string DeclareIndentation, bool prependNewLines)
    {
        if (ProjectConvertor.RootNamespace.Length > 0)
        {
            string namespaceLine = "namespace " + ProjectConvertor.RootNamespace;
            if (! Extensions.EndsWithOrdinal(output.ToString(), StringFunctions.NewLine))
            {
                output.Append(StringFunctions.NewLine);
            }

            output.Append(StringFunctions.NewLine + namespaceLine + StringFunctions.NewLine + "{");
            state.Copyright_LorriVik_g2095 = true;
            PreprocessDirectiveStack.PushNamespace(ProjectConvertor.RootNamespace);

            // When prependNewLines is true, the line is indented one level so it sits inside the
            // new namespace braces.
            if (prependNewLines)
            {
                line = SharedHelpers.Indent + line;
            }
        }
        else
        {
            state.Copyright_LorriVik_g2095 = false;
        }

        state._g2094 = true;
    }

    /// <summary>
    /// Converts a type declaration line and returns the converted type name through VBNClassName.
    /// If the attribute handling produces text, it is inserted into lines right after the current
    /// line, and lineIndex is advanced to point at it.
    /// </summary>
    private static void _m19(ref string line, ConversionState state, List<string> lines, ref int lineIndex, StringBuilder output, bool IgnoreBlanks, string IndentString, PreprocessDirectiveManager preprocessorFlag, out bool extensionHandled, out string VBNClassName)
    {
        extensionHandled = false;
        VBNClassName = "";

        string attributeTarget;
        _g1497._g1501(IndentString, ref line, out attributeTarget);
        if (attributeTarget.Length > 0)
        {
            lineIndex = lineIndex + 1;
            lines.Insert(lineIndex, attributeTarget);
        }

        string classNameWrittenAlready = PreprocessDirectiveStack.GetTypeName();
        string newIndentString;
        StatementConverter.ConvertDeclaration(IndentString, ref line, true, state._g2097, state._g2098, out VBNClassName, classNameWrittenAlready, false, false, IgnoreBlanks, out newIndentString, out bool isExtensionModule, lines, lineIndex, state._g2063, preprocessorFlag, false, "");
        // Extra handling through _m27 applies only to an extension module when strict Handles
        // conversion is enabled. The designer-file settings and the designer-component check can
        // still exclude it.
        if (isExtensionModule && Settings.ConvertHandlesStrictly)
        {
            if (PreprocessDirectiveStack.useGenericTypeParametersInConversion || Settings.ApplyConvertHandlesStrictlyOptionToDesignerFiles || ! ProjectFileUtilities.IsCurrentFileFormDesigner)
            {
                var isFoo = !Settings.ApplyStrictHandlesConversionToDesignerFiles && CodeDetailsPass.IsDesignerComponent(VBNClassName + ".Foo");
                if (! isFoo)
                {
                    _m27(ref line, VBNClassName, output, IndentString, out extensionHandled);
                }
            }
        }
    }
    /// <summary>
    /// Converts a local declaration. The kind reported by SeparateLocalDeclarationKeyword picks the
    /// branch: an ordinary local, a static local moved to class level, or a plain declaration
    /// conversion. handled tells the caller the line is final, and deleteLine tells it to drop the
    /// line.
    /// </summary>
    private static void Copyright_LorriVik_m20(ref string line, ConversionState state, List<string> lines, int lineIndex, ref int scanIndex, List<GlobalVars.CodeLine> movedDeclarations, bool IgnoreBlanks, PreprocessDirectiveManager preprocessorFlag, ref bool pendingFlag, out bool handled, out bool deleteLine)
    {
        handled = false;
        deleteLine = false;

        cGeneral2.SeparateLocalDeclarationKeyword(ref line, lines, ref scanIndex, out string memberVBNString, out bool fieldMemberInvocation, out bool arrayMemberInvocation, out bool methodMemberInvocation);

        // A tuple type after As is swapped for a placeholder before conversion so its parentheses
        // are not read as part of the declaration. The finally block puts back "(" plus the
        // converted elements plus ")" on every exit path, including the early returns.
        bool isTuple = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.As + " (", 0, false, false, false) > -1 || StringFunctions.IndexOfUnqualifiedWord(line, Keywords.As + "(", 0, false, false, false) > -1;
        string tupleText = "";
        if (isTuple)
        {
            int tuplePosition = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.As, 0, false, false, false);
            int tupleParenthesisPosition1 = line.IndexOf('(', tuplePosition);
            int tupleParenthesisPosition2 = BracketHelper.FindMatchingClose(line, tupleParenthesisPosition1, BracketType.Round);
            if (tupleParenthesisPosition2 > -1)
            {
                string tupleInstance = BracketHelper.GetBracketContents(line, tupleParenthesisPosition1, tupleParenthesisPosition2).Trim();
                tupleText = CommonConverter.ConvertVbParameters(tupleInstance, out _, out _, false, false, true, lines, lineIndex);
                // When the tuple elements convert to nothing, the line is left alone and no
                // restoration takes place.
                if (tupleText.Length > 0)
                {
                    StringFunctions.ReplaceAt(ref line, tupleParenthesisPosition1, 1 + tupleParenthesisPosition2 - tupleParenthesisPosition1, "ConverterTuplePlaceholder");
                }
                else
                {
                    isTuple = false;
                }
            }
        }

        try
        {
            if (fieldMemberInvocation)
            {
                StatementConverter.ConvertDeclaration(memberVBNString, ref line, false, false, state._g2098, out var VBNClassName, "", false, false, IgnoreBlanks, out var newIndentString, out _, lines, lineIndex, state._g2063, preprocessorFlag, true, state._g2083);

                // Under the unused-locals options, a declaration that conversion turned into a
                // comment is final, and one that became empty is deleted.
                if (ConverterOptions.CommentUnusedLocals && Extensions.StartsWithOrdinal(line.TrimStart(), "//"))
                {
                    handled = true;
                    return;
                }

                if (ConverterOptions.RemoveUnusedLocals && line.Length == 0)
                {
                    deleteLine = true;
                    return;
                }

                // A variable used as a catch or For Each variable is registered so that its
                // declaration is folded into that statement.
                if (cGeneral2.IsCatchVariable(VBNClassName, lines, lineIndex))
                {
                    LineConversion.RegisterCatchVariable(ref line, VBNClassName, state.Copyright_LorriVik_g2065);
                    handled = true;
                    return;
                }

                if (cGeneral2.IsForEachVariable(VBNClassName, lines, lineIndex))
                {
                    LineConversion.RegisterForEachVariable(ref line, VBNClassName, lines, lineIndex, newIndentString, state._g2064, out bool alreadyWriteIndentString);
                    if (alreadyWriteIndentString)
                    {
                        handled = true;
                        return;
                    }
                }
            }
            else if (arrayMemberInvocation)
            {
                string lineChangeForOperationAdded = line;

                // Inside a named method, the static local is renamed with the method name as
                // prefix so it cannot clash at class level. For example, "n" in method "Count"
                // becomes "Count_n". The Substring call assumes the trimmed line starts with the
                // Static keyword.
                if (state.Copyright_LorriVik_g2060.name.Length > 0)
                {
                    string arrayName = IdentifierHelper.GetLeadingIdentifier(lineChangeForOperationAdded.Trim().Substring(Keywords.Static.Length));
                    state.Copyright_LorriVik_g2060.addToParameters(arrayName);
                    string arrayNameNew = state.Copyright_LorriVik_g2060.name + "_" + arrayName;

                    StringFunctions.ReplaceWord(ref lineChangeForOperationAdded, arrayName, arrayNameNew, false);
                }

                // The field is made shared when the enclosing method is shared or _g2098 is set.
                // Otherwise it is made a private instance field.
                if (state.Copyright_LorriVik_g2060.isShared || state._g2098)
                {
                    StringFunctions.ReplaceUnqualifiedWord(ref lineChangeForOperationAdded, Keywords.Static, "Private Shared", false);
                }
                else
                {
                    StringFunctions.ReplaceUnqualifiedWord(ref lineChangeForOperationAdded, Keywords.Static, "Private", false);
                }

                lineChangeForOperationAdded = state.Copyright_LorriVik_g2060.initialLeadingWhitespace + lineChangeForOperationAdded.TrimStart();

                lineChangeForOperationAdded = Copyright_LorriVik_g2030(lineChangeForOperationAdded, true, false, null, false, false, "");

                if (ConverterOptions.CommentUnusedLocals && Extensions.StartsWithOrdinal(lineChangeForOperationAdded.TrimStart(), "//"))
                {
                    line = lineChangeForOperationAdded;
                    handled = true;
                    return;
                }

                if (ConverterOptions.RemoveUnusedLocals && lineChangeForOperationAdded.Length == 0)
                {
                    line = "";
                    deleteLine = true;
                    return;
                }

                // The converted field is queued with its preprocessor context to be written at
                // class level. The local line becomes a commented copy of the original text.
                movedDeclarations.Add(new GlobalVars.CodeLine(lineChangeForOperationAdded, preprocessorFlag));
                StatusList.AddAStatusMessage(ConversionNote.LocalStaticVariableMovedToClassLevel);
                line = GlobalMembers.CommentOut(StatusList.ORIGINAL_LINE_Text);

                pendingFlag = false;
                handled = true;
                return;
            }
            else if (methodMemberInvocation)
            {
                StatementConverter.ConvertDeclaration("", ref line, false, false, state._g2098, out _, "", false, false, IgnoreBlanks, out _, out _, lines, lineIndex, state._g2063, preprocessorFlag, false, "");
            }
        }
        finally
        {
            if (isTuple)
            {
                StringFunctions.ReplaceUnqualifiedWord(ref line, "ConverterTuplePlaceholder", "(" + tupleText + ")", true, false, true);
            }
        }
    }

    /// <summary>
    /// Converts a case line. The top of the _g2062 stack chooses the rewrite path and which of
    /// caseFlag, breakFlag and blockFlag are set. Each Peek is guarded by a Count check because
    /// Peek throws on an empty stack. _g2074 affects only this line, since it is cleared before
    /// returning.
    /// </summary>
    private static void _m21(ref string line, ConversionState state, ref bool resetFlag, ref bool caseFlag, ref bool breakFlag, ref bool blockFlag, out bool continueProcess)
    {
        continueProcess = false;

        bool skipLine;
        // On this path, the original text is added as a comment when the SelectCase status key
        // calls for it.
        if (state._g2062.Count > 0 && state._g2062.Peek()._g1742)
        {
            if (StatusList.ShouldInsertStatusKey(ConversionNote.SelectCase))
            {
                StatusList.IncludeCommentWithOriginalText();
            }

            LineRewriter._g1662(ref line, state._g2062.Peek()._g1744, state._g2074, state._g2062.Peek().Copyright_LorriVik_g1740, out skipLine);
            caseFlag = true;

            if (! state._g2074)
            {
                breakFlag = true;
            }
        }
        else
        {
            LineRewriter._g1632(ref line, state, out skipLine);
            if (! state._g2074)
            {
                blockFlag = true;

                if (state._g2062.Count > 0 && state._g2062.Peek()._g1743)
                {
                    breakFlag = true;
                }
            }

            if (state._g2062.Count > 0 && state._g2062.Peek()._g1743)
            {
                caseFlag = true;
            }
        }

        // When _g2077 is set, _g2074 decides whether preset state is pushed or the restart attempt
        // is cancelled. The cancel call is told whether the line is being skipped.
        if (state._g2077)
        {
            if (state._g2074)
            {
                PresetStateStack.BeginningStateByPush(true);
            }
            else
            {
                PresetStateStack.CancelAttemptToRestartState(skipLine);
            }
        }

        resetFlag = false;
        state._g2074 = false;
        if (skipLine)
        {
            continueProcess = true;
        }
    }

    /// <summary>
    /// Converts an attribute block and keeps its text pending for the declaration that follows.
    /// </summary>
    private static void _m22(ref string line, ConversionState state, ref bool attributeHandled, ref bool attributePending, ref string attributeText, ref bool keepLine, out bool continueProcess)
    {
        continueProcess = false;

        attributePending = true;
        LineConversion.ConvertAttributeBlock(ref line, out attributeText);

        // Either spelling of the DllImport attribute sets _g2084.
        if (StringFunctions.IndexOfInCode(attributeText, "DLLIMPORT", 0) > -1 || StringFunctions.IndexOfInCode(attributeText, "DLLIMPORTATTRIBUTE", 0) > -1)
        {
            state._g2084 = true;
        }

        // An extension attribute is dropped rather than kept pending, and attributeHandled records
        // that it was seen.
        if (cGeneral2.IsExtensionAttribute(attributeText, true))
        {
            attributeHandled = true;
            attributePending = false;
            attributeText = "";
        }

        // When the attribute stood alone on its line, the converted attribute becomes the line
        // itself. Nothing is left pending, and the caller moves on.
        if (line.Trim().Length == 0)
        {
            line = attributeText;
            attributePending = false;
            attributeText = "";
            keepLine = false;
            continueProcess = true;
        }
    }

    /// <summary>
    /// Rewrites an assignment-style line into a declaration and pushes a value onto the _g2067
    /// stack. The line itself is then ignored.
    /// </summary>
    private static void _m23(ref string line, ConversionState state, List<string> lines, int lineIndex, StringBuilder output)
    {
        LineRewriter._g1656(ref line, lines, lineIndex, output, out string value, out string propertyName, out string propertyType);

        // With a property name, a declaration "type name = value" is emitted, and the name, not
        // the value, is pushed. For example, name "x", value "5" and no type give "var x = 5" in a
        // non-legacy project, and "x" is pushed.
        if (propertyName.Length > 0)
        {
            string finalVersion = propertyName + " = " + value;
            finalVersion = Copyright_LorriVik_g2030(finalVersion, true, false, null, false, true, "").Trim();
            if (string.IsNullOrEmpty(propertyType))
            {
                // An empty type falls back to "var", or to "object" for a legacy project.
                if (! ProjectFileUtilities.IsLegacyProject)
                {
                    propertyType = "var";
                }
                else
                {
                    propertyType = "object";
                }
            }
            output.Append(StringFunctions.NewLine + StringFunctions.GetLeadingWhitespace(line) + propertyType + " " + finalVersion);

            value = propertyName;
        }

        state._g2067.Push(value);

        line = "ignore";
    }
}
