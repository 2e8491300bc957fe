using InstantCSharp;
using LorriVik;
internal static partial class CodeConverter
{
    /// <summary>
    /// When handled comes back true, output already holds everything for this header and the caller
    /// should not emit line again; line may also be set to the "ignore" sentinel. isInstanceMethod
    /// is only ever set to true here, so resetting it is the caller's job.
    /// </summary>
    private static void _m7(ref string line, ConversionState state, DeclarationType lineKind,
        System.Text.StringBuilder output,
        System.Collections.Generic.List<string> lines, int lineIndex,
        ref int currentIndex, bool headerOption, bool parentOption, string containerName, string attributeText, bool memberOption,
        ref bool isStaticMember, ref bool isInstanceMethod, PreprocessDirectiveManager eventContext, out bool handled)
    {
        handled = false;
        NestingCounter.Reset();

        var isShorthandProperty = lineKind == DeclarationType.ShorthandProperty;

        // Holds the converted initializer text for a shorthand property, such as " = 5"; an empty
        // string means the property has none.
        var initializer = "";
        if (isShorthandProperty)
        {
            int equalsIndex = line.IndexOf('=');
            // The first '=' counts as the property's initializer only when it lies outside curly
            // braces; otherwise the line is checked for the "As New" form instead.
            if (equalsIndex > -1 && !BracketHelper.IsInsideBrackets(line, equalsIndex, BracketType.Curly))
            {
                string assignmentText = line.Substring(equalsIndex);

                // An Implements clause after the initializer is kept on the header, for example
                // "Property P As Integer = 5 Implements I.P" gives initializer " = 5" and line
                // "Property P As Integer Implements I.P".
                int suffixIndex = StringFunctions.IndexOfUnqualifiedWord(assignmentText, Keywords.Implements, 0);
                if (suffixIndex > -1)
                {
                    string suffix = " " + assignmentText.Substring(suffixIndex).Trim();
                    initializer = " " + assignmentText.Substring(0, suffixIndex).Trim();

                    line = line.Substring(0, equalsIndex).TrimEnd (null) + suffix;
                }
                else
                {
                    // The initializer keeps its '=' so it can be appended to the C# declaration as
                    // it stands.
                    initializer = " " + line.Substring(equalsIndex);
                    line = line.Substring(0, equalsIndex).TrimEnd (null);
                }
            }
            else
            {
                int asNewIndex = StringFunctions.IndexOfInCode(line, " as new ", 0);

                if (asNewIndex > -1)
                {
                    // Any Implements clause is cut off here so it does not become part of the type
                    // text read below.
                    int suffixIndex = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Implements, asNewIndex);
                    if (suffixIndex > -1)
                    {
                        line = line.Substring(0, suffixIndex).TrimEnd (null);
                    }

                    // For "Property P As New List(Of Integer)", typeText is "List(Of Integer)" and
                    // initializer becomes " = New List(Of Integer)".
                    string typeText = line.Substring(asNewIndex + " as new ".Length).Trim();
                    initializer = " = " + line.Substring(asNewIndex + " as ".Length);

                    string typeName = IdentifierHelper.GetLeadingQualifiedIdentifier(typeText);

                    int typeNameIndex = Extensions.IndexOfOrdinal(typeText, typeName);
                    int typeNameEnd = typeNameIndex + typeName.Length;

                    string typeArguments = "";
                    if (typeNameEnd < line.Length)
                    {
                        // A generic type written with "(Of ...)" keeps its full argument list. If
                        // the initializer ends with exactly that list, "()" is added so the New
                        // expression has a constructor call, giving " = New List(Of Integer)()".
                        if (Extensions.StartsWithOrdinal(typeText.Substring(typeNameEnd).TrimStart(), "(Of "))
                        {
                            int openIndex = typeText.IndexOf('(', typeNameEnd);

                            int closeIndex = BracketHelper.FindMatchingClose(typeText, openIndex, BracketType.Round);

                            if (closeIndex > -1)
                            {
                                typeArguments = typeText.Substring(openIndex, 1 + closeIndex - openIndex);

                                if (Extensions.EndsWithOrdinal(initializer, typeArguments))
                                {
                                    initializer += "()";
                                }
                            }
                        }
                    }

                    // The header is rebuilt as a plain typed property, e.g. "Property P As List(Of
                    // Integer)", and the New part lives only in initializer.
                    line = line.Substring(0, asNewIndex) + " As " + typeName + typeArguments;
                }
            }

            if (initializer.Length > 0)
            {
                // The initializer cannot be converted alone, so it is prefixed with a placeholder
                // name to form a full assignment. Everything after the placeholder in the
                // converted result is kept, so "foo = 5" yields the converted text following
                // "foo".
                string placeholder = "foo";
                string expression = placeholder + initializer;

                string converted = Copyright_LorriVik_g2030(expression, true, false, null, false, state._g2086,
                    "").Trim();

                int placeholderIndex = Extensions.IndexOfOrdinal(converted, placeholder);
                initializer = converted.Substring(placeholderIndex + placeholder.Length);
            }
        }
        else
        {
            // For full members, the flag later passed to expression conversion is set, and block
            // tracking is cleared before the new member's body is read.
            state._g2086 = true;

            LineConversion.ClearBlockState(state);
        }

        state.Copyright_LorriVik_g2060 = new MethodDeclaration();

        bool addedModifier = false;
        if (!isShorthandProperty)
        {
            // "Partial" must appear as a word but not as "Partial(", which would be a call rather
            // than the modifier.
            if (StringFunctions.IndexOfUnqualifiedWordChecked(line, Keywords.Partial, 0, false) > -1 && StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Partial + "(", 0) == -1)
            {
                state.Copyright_LorriVik_g2085 = true;
            }
            else
            {
                state.Copyright_LorriVik_g2085 = false;
                if (GlobalVars.IsFlaggedField(cGeneral2.GetDeclaredName(StatusList.ORIGINAL_LINE_Text)))
                {
                    // A member whose declared name is flagged gets "Partial" inserted after its
                    // indentation. addedModifier makes the later cleanup strip "private" and
                    // lower-case the keyword, the same as for a written Partial.
                    line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Partial + " " + line.TrimStart(null);
                    addedModifier = true;
                }
            }
        }

        // The static result follows the same flag that adds "extern" further down, and the partial
        // flag.
        if (state._g2084 || state.Copyright_LorriVik_g2085)
        {
            isStaticMember = true;
        }
        else
        {
            isStaticMember = false;
        }

        state.Copyright_LorriVik_g2060.addMissingParentheses(ref line, headerOption);

        bool hasParameterInfo;
        string[] parameterInfo;
        // The Implements clause leaves the line here; its parameter details are kept for writing
        // interface implementations once the member is found in GlobalVars.
        state.Copyright_LorriVik_g2060.handleImplementsClause(ref line, out hasParameterInfo, out parameterInfo);

        bool hasHandlesClause;
        string handledEvent;
        LineConversion.ExtractHandlesClause(ref line, out hasHandlesClause, out handledEvent);
        // Keyword replacement turns the event name into its C# form, so it can be compared with
        // "base.Initialized" and "this.Initialized" below.
        LineConversion.ReplaceVbKeywords(ref handledEvent);

        string finalizerSignature = Keywords.Protected + " overrides sub finalize";

        int finalizerIndex = StringFunctions.IndexOfInCode(line, finalizerSignature, 0);

        // A "Protected Overrides Sub Finalize" header becomes a destructor named after the current
        // type, and the normal header conversion is skipped.
        if (finalizerIndex > -1)
        {
            state.Copyright_LorriVik_g2060.convertDestructorName(ref line, finalizerSignature, PreprocessDirectiveStack.GetTypeName());
        }
        else
        {
            if (!ConverterOptions.SuppressCaseAdjustments)
            {
                LineConversion.NormalizeObjectMethodCase(ref line, false);
            }
            PreprocessDirectiveStack.SetStackGenericTypeParameters(line);
            // A generic method's own type parameter list becomes "<T>" before the header is read,
            // and its constraints follow the converted header.
            string constraints;
            StatementConverter.ConvertGenericParameters(ref line, out constraints);
            state.Copyright_LorriVik_g2060.convert(containerName, ref line, false, state._g2098, state._g2097,
                true, parentOption, memberOption, PreprocessDirectiveStack.GetTypeName(), false, isShorthandProperty, output, lines, lineIndex);
            // Constraints taken out by ConvertGenericParameters are appended only after the header
            // has been converted, so they end up after the parameter list.
            line += constraints;

            state.Copyright_LorriVik_g2060.startIndex = StringFunctions.GetLeadingWhitespace(line).Length;

            if (state.Copyright_LorriVik_g2060.isFunction || state.Copyright_LorriVik_g2060.hasGetter)
            {
                if (state.Copyright_LorriVik_g2060.ReturnTypeAttributes.Length > 0)
                {
                    // Return-type attributes go on their own line before the header, at the
                    // header's indentation; their first character is dropped before "[return: " is
                    // prefixed.
                    output.Append(StringFunctions.NewLine + StringFunctions.GetLeadingWhitespace(line) + "[return: " + state.Copyright_LorriVik_g2060.ReturnTypeAttributes.Substring(1));
                }
            }

            int existingIndex;
            // A function is treated this way only when FindLine finds no Yield starting from this
            // line; an iterator keeps the current preset stack.
            if (state.Copyright_LorriVik_g2060.isFunction && !CSharpMethods.FindLine(lines, Keywords.Yield, DimConversionTypes.Local, lineIndex, false, true, out existingIndex, ""))
            {
                state._g2077 = true;

                PresetStateStack.ClearStack();
            }
        }

        bool headerResolved = false;
        if (state.Copyright_LorriVik_g2060.isConstructor)
        {
            // headerResolved from the constructor rename later suppresses the optional-parameter
            // overloads.
            state.Copyright_LorriVik_g2060.convertConstructorName(ref line, PreprocessDirectiveStack.GetTypeName(), out headerResolved);
        }
        else
        {
            StringFunctions.ReplaceUnqualifiedWordChecked(ref line, Keywords.Shadows, Keywords.New, false, false);

            // The name comes from the original source line, not the rewritten one, so earlier
            // edits to line cannot change it.
            state.Copyright_LorriVik_g2060.name = cGeneral2.GetDeclaredName(StatusList.ORIGINAL_LINE_Text);

            // Instance status requires not extern-flagged, not partial and not a shorthand
            // property.
            if (!state._g2084 && !state.Copyright_LorriVik_g2085 && !isShorthandProperty)
            {
                isInstanceMethod = true;
            }

            LineConversion.AddNewModifier(ref line, state.Copyright_LorriVik_g2060.name);
        }

        // Marks the extra assembly reference only for a non-property member named Main, compared
        // without case, in the type set as the project's startup object, and only while _g2097 is
        // false.
        if (!state.Copyright_LorriVik_g2060.isProperty && ProjectConvertor.StartupObject.Length > 0 && state._g2102 != null && ProjectConvertor.StartupObject == state._g2102._g1479 && StringFunctions.EqualsIgnoreCase(state.Copyright_LorriVik_g2060.name, "main") && !state._g2097)
        {
            ProjectConvertor.MicrosoftVBAssemblyReferenced = true;
        }

        if ((state.Copyright_LorriVik_g2060.isFunction || state.Copyright_LorriVik_g2060.hasGetter) && !isShorthandProperty)
        {
            // Return-type handling may look ahead at the body lines and move currentIndex past
            // lines it consumes.
            state.Copyright_LorriVik_g2060.handleReturnType(lines, lineIndex, ref currentIndex, StringFunctions.GetNextIndentation(lines, lineIndex + 1), state);
        }
        else
        {
            state._g2083 = "";
        }

        // Error-handling setup runs for every non-property, and for a parameterized property only
        // when it has a getter.
        if (!state.Copyright_LorriVik_g2060.isProperty || (state.Copyright_LorriVik_g2060.isParameterizedProperty && state.Copyright_LorriVik_g2060.hasGetter))
        {
            OnErrorGotoConverter.BeginErrorHandling(lines, lineIndex, ref currentIndex, StringFunctions.GetNextIndentation(lines, lineIndex + 1), state.Copyright_LorriVik_g2060.isProperty);
        }

        if (hasHandlesClause)
        {
            if (handledEvent == "base.Initialized" || handledEvent == "this.Initialized")
            {
                // On a WPF window or control, an Initialized handler becomes an override of
                // OnInitialized with protected access instead of an event subscription.
                if (FrameworkTypeInfo.IsWpfWindowOrControl(state._g2102._g1493))
                {
                    line = line.Replace("void " + state.Copyright_LorriVik_g2060.name, "override void OnInitialized");
                    StringFunctions.ReplaceUnqualifiedWord(ref line, "public", "protected", false, false, true);
                    StringFunctions.ReplaceUnqualifiedWord(ref line, "private", "protected", false, false, true);

                    // The base call is inserted into lines just after the header, so it is
                    // converted later as the first statement of the body.
                    lines.Insert(lineIndex + 1, StringFunctions.GetLeadingWhitespace(line) + SharedHelpers.Indent + "base.OnInitialized(e);");
                }
                else
                {
                    HandlesConverter.ConvertHandles(line, state.Copyright_LorriVik_g2060.name, state.Copyright_LorriVik_g2060.isShared,
                        handledEvent, lines, ref currentIndex, PreprocessDirectiveStack.NamespaceNesting, PreprocessDirectiveStack.GetTypeName(), state._g2102 == null ? "" : state._g2102._g1493, eventContext);
                }
            }
            else
            {
                HandlesConverter.ConvertHandles(line, state.Copyright_LorriVik_g2060.name, state.Copyright_LorriVik_g2060.isShared,
                    handledEvent, lines, ref currentIndex, PreprocessDirectiveStack.NamespaceNesting, PreprocessDirectiveStack.GetTypeName(), state._g2102 == null ? "" : state._g2102._g1493, eventContext);
            }
        }

        // Overloads standing in for optional parameters are written only when the option asks for
        // them or a ParamArray is present, and never after a constructor header was resolved.
        if (state.Copyright_LorriVik_g2060.HasOptionalParameters && !headerResolved)
        {
            if (ConverterOptions.OverloadedMethods || state.Copyright_LorriVik_g2060.HasParamArray)
            {
                state.Copyright_LorriVik_g2060.writeOptionalParameterOverloads(line, StatusList.ORIGINAL_LINE_Text, output, StringFunctions.GetLeadingWhitespace(line), hasParameterInfo, parameterInfo,
                    attributeText);
            }
        }

        // The parameterized-property flag is read here, before interface implementations are
        // written, and that value decides whether the conversion is reported.
        bool wasProperty = state.Copyright_LorriVik_g2060.isParameterizedProperty;

        if (!state.Copyright_LorriVik_g2060.isConstructor && !state.Copyright_LorriVik_g2060.isOperator)
        {
            VariableDefinition symbol = GlobalVars.FindField(state.Copyright_LorriVik_g2060.name, state.Copyright_LorriVik_g2060.parameters);

            if (symbol != null)
            {
                if (hasParameterInfo)
                {
                    // Interface implementations are written only when the member is found in
                    // GlobalVars by name and parameters and the Implements clause supplied
                    // parameter info.
                    state.Copyright_LorriVik_g2060.writeInterfaceImplementations(ref line, parameterInfo, output, symbol._g582, symbol._g799);
                }
            }
        }

        if (state._g2084)
        {
            string modifierText = CommonConverter.GetResultTypeName(containerName, false);

            // "extern" is placed right after the result-type text from GetResultTypeName.
            StringFunctions.ReplaceWord(ref line, modifierText, modifierText + " extern", false);
        }

        if (state.Copyright_LorriVik_g2085 || addedModifier)
        {
            // Partial headers lose "private " and keep the modifier in lower case.
            StringFunctions.ReplaceUnqualifiedWord(ref line, Keywords.Private + " ", "", false);
            StringFunctions.ReplaceUnqualifiedWord(ref line, StringFunctions.CapitalizeFirst(Keywords.Partial), Keywords.Partial, false, false, true);
        }

        if (state.Copyright_LorriVik_g2060.isParameterizedProperty)
        {
            if (wasProperty)
            {
                state.Copyright_LorriVik_g2060.reportParameterizedPropertyConversion(ref line);
            }

            if (state.Copyright_LorriVik_g2060.hasGetter)
            {
                // When the return type has the property's own name, as in "Item Item(int i)", only
                // the second word becomes "get_Item". Otherwise every unqualified occurrence of
                // the name is replaced.
                if (StringFunctions.IndexOfUnqualifiedWord(line, state.Copyright_LorriVik_g2060.name + " " + state.Copyright_LorriVik_g2060.name,
                    0, false, true, false) > -1)
                {
                    StringFunctions.ReplaceUnqualifiedWord(ref line, state.Copyright_LorriVik_g2060.name + " " + state.Copyright_LorriVik_g2060.name,
                        state.Copyright_LorriVik_g2060.name + " get_" + state.Copyright_LorriVik_g2060.name, false, false, true);
                }
                else
                {
                    StringFunctions.ReplaceUnqualifiedWord(ref line, state.Copyright_LorriVik_g2060.name, "get_" + state.Copyright_LorriVik_g2060.name,
                        false, false, true);
                }
            }
            else if (state.Copyright_LorriVik_g2060.hasSetter)
            {
                // A setter-only parameterized property produces no header: the line becomes the
                // "ignore" sentinel and only the status message is written.
                line = "ignore";

                StatusList.InsertStatusMessageAtBeginningOfText(output);

                handled = true;

                return;
            }
        }

        if (isShorthandProperty && initializer.Length > 0)
        {
            if (ConverterOptions.UseAutoPropertyEnhancements)
            {
                // With auto-property enhancements the initializer simply follows the property
                // declaration.
                line = line + initializer;
            }
            else
            {
                // Without enhancements, a default-value initializer is dropped and the line stays
                // a plain auto-property. Any other initializer forces an expansion with a backing
                // field.
                if (!CommonConverter.IsDefaultInitialization(initializer.TrimEnd(';', ' '), state.Copyright_LorriVik_g2060.ConvertedReturnType, state.Copyright_LorriVik_g2060.ConvertedTypeArguments))
                {
                    int braceStart = line.IndexOf('{');

                    int braceEnd = BracketHelper.FindMatchingClose(line, braceStart, BracketType.Curly);

                    if (braceEnd > -1)
                    {
                        // The auto-accessor braces, such as "{ get; set; }", are removed so the
                        // header can be followed by full accessors.
                        line = line.Remove(braceStart, 1 + braceEnd - braceStart);

                        StringFunctions.CollapseSpaces(ref line);
                    }

                    string indent = StringFunctions.GetLeadingWhitespace(line);
                    // For a property named Count with initializer " = 5", this writes "private int
                    // _Count = 5" (with "static" for shared members), then the property with a
                    // getter returning _Count and a setter assigning value.
                    string backingField = "_" + state.Copyright_LorriVik_g2060.name;

                    output.Append(StringFunctions.NewLine + indent + Keywords.Private + " " + (state.Copyright_LorriVik_g2060.isShared ? Keywords.Static + " " : "") + state.Copyright_LorriVik_g2060.ConvertedReturnType +
                               state.Copyright_LorriVik_g2060.ConvertedTypeArguments + " " + backingField + initializer);

                    if (attributeText.Length > 0)
                    {
                        // Attribute text goes between the field and the property so it applies to
                        // the property.
                        output.Append(StringFunctions.NewLine + indent + attributeText.TrimStart());
                    }

                    output.Append(StringFunctions.NewLine + line);
                    output.Append(StringFunctions.NewLine + indent + "{");

                    if (state.Copyright_LorriVik_g2060.hasGetter)
                    {
                        output.Append(StringFunctions.NewLine + indent + SharedHelpers.Indent + Keywords.Get);
                        output.Append(StringFunctions.NewLine + indent + SharedHelpers.Indent + "{");
                        output.Append(StringFunctions.NewLine + indent + SharedHelpers.Indent + SharedHelpers.Indent + Keywords.Return + " " + backingField + ";");
                        output.Append(StringFunctions.NewLine + indent + SharedHelpers.Indent + "}");
                    }

                    if (state.Copyright_LorriVik_g2060.hasSetter)
                    {
                        output.Append(StringFunctions.NewLine + indent + SharedHelpers.Indent + Keywords.Set);
                        output.Append(StringFunctions.NewLine + indent + SharedHelpers.Indent + "{");
                        output.Append(StringFunctions.NewLine + indent + SharedHelpers.Indent + SharedHelpers.Indent + backingField + " = " + Keywords.Value + ";");

                        output.Append(StringFunctions.NewLine + indent + SharedHelpers.Indent + "}");
                    }

                    output.Append(StringFunctions.NewLine + indent + "}");

                    // The whole property is already in output, so the caller must not emit line.
                    handled = true;
                }
            }
        }
    }

    /// <summary>
    /// Opens a class or module block; inside an interface it only records a status note.
    /// </summary>
    private static void _m8(ref string line, DeclarationType lineKind, ConversionState state,
        System.Text.StringBuilder output,
        System.Collections.Generic.List<string> lines, int lineIndex, string leadingText,
        string containerName, ref bool expectMember, ref string settingsText, ref bool inTypeBlock)
    {
        if (state._g2096)
        {
            StatusList.AddAStatusMessage(ConversionNote.ClassesWithinInterface);
        }
        else if (!state._g2094)
        {
            _m18(ref line, state, output, leadingText, true);
        }

        inTypeBlock = true;

        string typeName;
        if (lineKind == DeclarationType.ClassHeader)
        {
            // Class and module names are read by different helpers because their headers differ.
            typeName = cGeneral2.GetClassHeaderClassName(line);
        }
        else
        {
            typeName = cGeneral2.GetModuleHeaderModuleName(line);
        }

        bool isSettingsDesigner = StringFunctions.StartsWithWord(ProjectConvertor.CurrentFile, "Settings.Designer.");
        // The Settings designer file gets its properties namespace opened here, except while
        // generic type parameters are in use for conversion.
        if (isSettingsDesigner && !PreprocessDirectiveStack.useGenericTypeParametersInConversion)
        {
            LineConversion.OpenPropertiesNamespace(ref line, typeName, PreprocessDirectiveStack.NamespaceNesting, ProjectConvertor.RootNamespace, output, state.Copyright_LorriVik_g2095, lines, lineIndex);
        }

        // MySettingsProperty is never pushed onto the directive stack, since its module can be
        // consumed by ConvertMySettingsModule below.
        if (typeName != "MySettingsProperty")
        {
            System.Collections.Generic.List<string> typeParameters;

            System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> typeConstraints;

            StaticVars.GetVarMethodTypeParameters(line, out typeParameters, out typeConstraints);

            PreprocessDirectiveStack.Push(typeName, typeParameters, typeConstraints);
        }

        // out state._g2072 receives the header conversion's extra result, overwriting any earlier
        // value.
        StatementConverter.ConvertClassHeader(typeName, lineKind, containerName, ref line, PreprocessDirectiveStack.InGenericMethod(state._g2061.Count), out state._g2072);

        if (lineKind == DeclarationType.ClassHeader)
        {
            // Only class headers register "this" as a member of the type; module headers register
            // nothing.
            GlobalVars.AddMember("this", typeName, true, "private", typeName, "", "", false, false, false, false, false, false, false, false, false, false);
        }

        if (typeName == "MySettingsProperty")
        {
            // When the MySettings module is consumed here, the method returns before any type
            // block or node context is recorded.
            if (LineConversion.ConvertMySettingsModule(ref line, lines, lineIndex, state.Copyright_LorriVik_g2095, ref expectMember, ref inTypeBlock, ref settingsText))
            {
                return;
            }
        }

        // The type block stores whether it is a module and the header's indentation.
        state._g2061.Push(new TypeBlock(typeName, false, lineKind == DeclarationType.ModuleHeader, false, StringFunctions.GetLeadingWhitespace(line)));
        //ClassBlock
        state._g2073 = typeName == "MyApplication";

        // For a partial type that has InitializeComponent, the current file's namespace is set to
        // the type's name.
        if (!PreprocessDirectiveStack.useGenericTypeParametersInConversion && CodeDetailsPass.CurrentTypeIsPartial && CodeDetailsPass.CurrentTypeHasInitializeComponent)
        {
            ProjectConvertor.CurrentFileNamespace = typeName;
        }

        expectMember = false;

        state._g2063.Add(new NodeContext(BlockType.ClassBlock));
    }

    /// <summary>
    /// Opens a structure block along the same path as _m8, but always pushes onto the directive
    /// stack and registers "this".
    /// </summary>
    private static void _m9(ref string line, ConversionState state,
        System.Text.StringBuilder output, string leadingText, string containerName, ref bool inTypeBlock,
        ref bool expectMember)
    {
        if (state._g2096)
        {
            StatusList.AddAStatusMessage(ConversionNote.StructuresWithinInterface);
        }
        else if (!state._g2094)
        {
            _m18(ref line, state, output, leadingText, true);
        }

        inTypeBlock = true;

        string structureName = cGeneral2.GetStructureHeaderStructureName(line);

        System.Collections.Generic.List<string> typeParameters;

        System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> typeConstraints;

        StaticVars.GetVarMethodTypeParameters(line, out typeParameters, out typeConstraints);

        PreprocessDirectiveStack.Push(structureName, typeParameters, typeConstraints);

        // Structure headers go through their own converter, and the generic check uses the
        // type-block count before this structure is pushed.
        StatementConverter.ConvertStructureHeader(structureName, containerName, ref line, PreprocessDirectiveStack.InGenericMethod(state._g2061.Count), out state._g2072);

        expectMember = false;

        GlobalVars.AddMember("this", structureName, true, "private", structureName, "", "", false, false, false, false, false, false, false, false, false, false);

        // The second argument marks this type block as a structure, unlike class and module
        // blocks.
        state._g2061.Push(new TypeBlock(structureName, true, false, false, StringFunctions.GetLeadingWhitespace(line)));
        //StructureBlock
        state._g2063.Add(new NodeContext(BlockType.StructureBlock));
    }

    /// <summary>
    /// Finishes a constructor header. If line starts the body with a chained constructor call, that
    /// call becomes a C# initializer after the header and line is consumed; otherwise only the
    /// brace and pending comments are written and line is left for normal conversion.
    /// </summary>
    private static void Copyright_LorriVik_m10(ref string line, ConversionState state,
        System.Collections.Generic.List<string> lines, int lineIndex, System.Text.StringBuilder output,
        ref string trailingComment, out bool handled)
    {
        handled = false;

        // isConstructor is cleared here and set again only when a directive follows the chaining
        // call.
        state.Copyright_LorriVik_g2060.isConstructor = false;

        int baseCallIndex = -1;
        int selfCallIndex = -1;
        int classCallIndex = -1;

        if (cGeneral2.LineCallsConstructor(line, out baseCallIndex, out selfCallIndex, out classCallIndex))
        {
            string constructorCall = "";

            if (baseCallIndex > -1)
            {
                // Only the call word changes: the base keyword followed by ".New" becomes the base
                // keyword alone, so a call with arguments keeps its argument list, e.g. "(a, b)".
                constructorCall = StringFunctions.GetReplacedWord(line.Trim(), Keywords.Base + "." + Keywords.New,
                                        Keywords.Base, false, false, false);
            }
            else if (selfCallIndex > -1)
            {
                constructorCall = StringFunctions.GetReplacedWord(line.Trim(),
                                        Keywords.This + "." + Keywords.New, Keywords.This,
                                        false, false, false);
            }
            else if (classCallIndex > -1)
            {
                // A MyClass call chains to the same class, so it becomes "this".
                constructorCall = StringFunctions.GetReplacedWord(line.Trim(), "MyClass." + Keywords.New,
                                        Keywords.This, false, false, false);
            }

            // A call written without parentheses gets an empty argument list, e.g. the base
            // keyword alone becomes its form followed by "()".
            if (!Extensions.EndsWith(constructorCall, ')'))
            {
                constructorCall += "()";
            }

            if (!Extensions.EndsWithOrdinal(constructorCall, "()"))
            {
                // A call with arguments is converted as an expression, and the statement
                // terminator is trimmed so it fits after the colon.
                constructorCall = Copyright_LorriVik_g2030(constructorCall, true, false, state, false, false, "");

                constructorCall = constructorCall.Trim().TrimEnd(';');
            }

            if (constructorCall.IndexOf('[') > -1 && Extensions.StartsWithOrdinal(constructorCall.TrimStart(), Keywords.This + "["))
            {
                // If conversion turned the argument list into an indexer, "this[...]" becomes
                // "this(...)". Index 4 is the character right after "this", and the matching ']'
                // is found from there.
                StringFunctions.ReplaceAt(ref constructorCall, 4, 1, "(");
                StringFunctions.ReplaceAt(ref constructorCall, BracketHelper.FindMatchingClose(constructorCall, 4, BracketType.Square), 1, ")");
            }

            if (lineIndex > 0 && Extensions.StartsWith(lines[lineIndex - 1].TrimStart(), '#'))
            {
                // After a preprocessor directive, the initializer is written on its own line
                // instead of being appended to the header.
                output.Append(StringFunctions.NewLine + StringFunctions.GetLeadingWhitespace(line) + " : " + constructorCall);
            }
            else
            {
                output.Append(" : " + constructorCall);
            }

            if (state._g2091.Length > 0)
            {
                // The pending comment and the trailing comment are written after the initializer
                // and cleared so they are not emitted twice.
                output.Append(" //" + state._g2091);
                state._g2091 = "";
            }

            if (trailingComment.Length > 0)
            {
                output.Append(" //" + trailingComment);
                trailingComment = "";
            }

            int nextLineIndex = GlobalMembers.GetNextCodeLineIndex(lines, lineIndex + 1);

            // When the next code line is a directive, the opening brace is not written here and
            // isConstructor is set to true instead.
            if (nextLineIndex > -1 && Extensions.StartsWith(lines[nextLineIndex].TrimStart(), '#'))
            {
                state.Copyright_LorriVik_g2060.isConstructor = true;
            }
            else
            {
                output.Append(StringFunctions.NewLine + StringFunctions.GetPreviousIndentation(lines, lineIndex - 1) + "{");
            }

            output.Append(state.Copyright_LorriVik_g2090);
            // Text pending in the state is written after the brace and cleared.
            state.Copyright_LorriVik_g2090 = "";

            // The chaining call is fully represented by the initializer, so the source line itself
            // is dropped.
            line = "ignore";

            handled = true;
        }
        else
        {
            if (state._g2097)
            {
                // Without a chaining call, _g2097 still adds a call to the parameterless
                // constructor.
                output.Append(" : this()");
            }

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

            output.Append(StringFunctions.NewLine + StringFunctions.GetPreviousIndentation(lines, lineIndex - 1) + "{");
            output.Append(state.Copyright_LorriVik_g2090);
            state.Copyright_LorriVik_g2090 = "";
        }

        // Only non-shared constructors get the initialization guard, and only when
        // InitializeComponent lines were recorded.
        if (!state.Copyright_LorriVik_g2060.isShared && GlobalVars.HasInitializeComponentLines)
        {
            _m11(output, state.Copyright_LorriVik_g2060.initialLeadingWhitespace);
        }
    }

    /// <summary>
    /// Writes, one indent deeper than indent, a block that runs the method named by
    /// SharedHelpers.InitializeInstanceFieldsName only while InstanceFieldsInitialized is false and
    /// then sets it to true, so the fields are initialized once per instance whichever constructor
    /// runs.
    /// </summary>
    private static void _m11(System.Text.StringBuilder output, string indent)
    {
        output.Append(StringFunctions.NewLine + indent + SharedHelpers.Indent + "if ( ! InstanceFieldsInitialized)");
        output.Append(StringFunctions.NewLine + indent + SharedHelpers.Indent + "{");
        output.Append(StringFunctions.NewLine + indent + SharedHelpers.Indent + SharedHelpers.Indent + SharedHelpers.InitializeInstanceFieldsName + "();");
        output.Append(StringFunctions.NewLine + indent + SharedHelpers.Indent + SharedHelpers.Indent + "InstanceFieldsInitialized = true;");
        output.Append(StringFunctions.NewLine + indent + SharedHelpers.Indent + "}");
    }
}
