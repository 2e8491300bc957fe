/*
 * Shared helpers that turn Visual Basic declarations and expressions into C# text.
 * ConvertVbParameters takes a parameter list one parameter at a time: it converts any attribute,
 * parses the parameter, writes a default value when allowed, retypes an Object parameter as
 * dynamic when the method body calls members on it, and can register each parameter with
 * GlobalVars. It also sets the shared UsesDynamicParameters flag. The other methods are
 * independent lookups and predicates: access keyword mapping, identifier rewriting through
 * VBVariableNamesConvertedToCsEquivalent, and tests for default initializers, enums, indexable
 * types and VB namespace members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorriVik;

#pragma warning disable 109
#pragma warning disable 1591

    internal static partial class CommonConverter
    {
        /// <summary>
        /// Same text as VbComment below; that field, not this constant, is what ConvertVbParameters
        /// uses to skip comment lines.
        /// </summary>
        internal const string VB_COMMENT = "'";
        internal static string CS_COMMENT = "//";

        /// <summary>
        /// Returns the C# parameter list without parentheses. An empty input returns "" with both
        /// out flags false. vbCodeLines and beginMethodDeclarationIndex are used only to scan the
        /// method body for late-bound use; a null vbCodeLines skips that scan.
        /// </summary>
        internal static string ConvertVbParameters(string vbParameters, out bool hasOptionalParameters, out bool hasByRefParameters, bool registerParameters, bool inInterfaceImplementation, bool isBaseMethodCall, List<string> vbCodeLines, int beginMethodDeclarationIndex)
        {
            hasOptionalParameters = false;
            hasByRefParameters = false;
            if (vbParameters.Length == 0)
            {
                return "";
            }

            string csParameters = "";
            string csParameter, parameterName, csType, typeSuffix, parameterModifier, arraySpecifier;
            bool addComma = false;
            bool isOptional;
            bool hasAttribute = false;
            string attribute = "";
            bool isParamArray;
            string[] parameterList = StringFunctions.SplitOutsideBrackets(vbParameters, ',', false);
            // The flag comes from one search of the whole list for "Optional ByRef". While it is
            // true, no parameter in the list gets a C# default value.
            hasByRefParameters = StringFunctions.IndexOfUnqualifiedWord(vbParameters, "Optional ByRef", 0, false, false, false) > -1;
            bool usesDynamic = false;
            for (int i = 0; i < parameterList.Length; i++)
            {
                // Each entry of the split list is one parameter's text, trimmed before the
                // attribute test and parsing.
                parameterList[i] = parameterList[i].Trim();
                if (Extensions.StartsWith(parameterList[i].TrimStart(), '<'))
                {
                    hasAttribute = true;
                    LineConversion.ConvertAttributeBlock(ref parameterList[i], out attribute);
                    // An out attribute is still passed to ParseParameter below, but is not written
                    // in front of the parameter.
                    if (cGeneral2.IsOutAttribute(attribute))
                    {
                        hasAttribute = false;
                    }
                }
                else
                {
                    hasAttribute = false;
                    // attribute is declared outside the loop, so it must be cleared here;
                    // otherwise the previous parameter's attribute would reach ParseParameter.
                    attribute = "";
                }

                bool nameHasTrailingCharacter;
                string defaultValue;
                ParameterListParser.ParseParameter(parameterList[i], isBaseMethodCall, out parameterModifier, out parameterName, out csType, out arraySpecifier, out isOptional, out isParamArray, out typeSuffix, out nameHasTrailingCharacter, attribute, out defaultValue);

                string csDefaultValue = "";
                if (isOptional)
                {
                    hasOptionalParameters = true;
                    // With OverloadedMethods set, or when "Optional ByRef" was found,
                    // csDefaultValue stays "" and no default is written.
                    if (!ConverterOptions.OverloadedMethods && !hasByRefParameters)
                    {
                        int equalsIndex = parameterList[i].IndexOf('=');
                        if (equalsIndex > -1)
                        {
                            // The default is the text after the first '=', for example "Optional n
                            // As Integer = 5" gives "5".
                            csDefaultValue = parameterList[i].Substring(equalsIndex + 1).TrimStart();

                            // Coercion to the declared type is applied only to non-array
                            // parameters.
                            if (arraySpecifier.Length == 0)
                            {
                                ConversionTarget typeInfo = new ConversionTarget(csType, typeSuffix, arraySpecifier);
                                typeInfo.TryCoerce(ref csDefaultValue, "", false);
                            }

                            VisualBasic.ConvertVBConstantsToCSharpConstants(ref csDefaultValue, ConverterOptions.ConvertVbCrLf == ConverterOptions.CrLfAsNewLine);
                            // A VB empty string given as the default of an Object parameter
                            // becomes null in C#.
                            if (csDefaultValue == "\"\"" && TypeInference.GetDataType(csType) == PrimitiveType.Object)
                            {
                                csDefaultValue = "null";
                            }

                            csDefaultValue = " = " + csDefaultValue;
                        }
                    }
                }

                // addComma is false only for the first parameter, so "int a" and "string b" join
                // as "int a, string b".
                if (addComma)
                {
                    csParameters += ", ";
                }

                if (hasAttribute)
                {
                    csParameter = attribute + " ";
                }
                else
                {
                    csParameter = "";
                }

                string csParameterName;
                if (nameHasTrailingCharacter)
                {
                    // The trailing character is removed from the emitted name only; a name of five
                    // characters keeps its first four.
                    csParameterName = parameterName.Substring(0, parameterName.Length - 1);
                }
                else
                {
                    csParameterName = parameterName;
                }

                if (isParamArray)
                {
                    csParameter = csParameter + Keywords.Params + " " + csType + typeSuffix + arraySpecifier + " " + csParameterName;
                }
                else if (isBaseMethodCall && csParameterName.Length == 0)
                {
                    csParameter = csParameter + csType + typeSuffix + arraySpecifier;
                }
                else
                {
                    // Only a scalar Object parameter is checked. The method body is scanned from
                    // the line after the declaration up to the end line, and the first late-bound
                    // use switches the type to dynamic.
                    if (csType == Keywords.Object && vbCodeLines != null && arraySpecifier.Length == 0)
                    {
                        int methodEndIndex = CSharpMethods.FindEndMethod(vbCodeLines, beginMethodDeclarationIndex);
                        if (methodEndIndex > -1)
                        {
                            for (int j = beginMethodDeclarationIndex + 1; j < methodEndIndex; j++)
                            {
                                string nextLineOfCode = vbCodeLines[j];
                                // Empty lines and lines that begin with a VB comment are skipped.
                                // A trailing comment is split off first, so a name mentioned only
                                // inside it does not count.
                                if (nextLineOfCode.Length != 0 && !Extensions.StartsWithOrdinal(nextLineOfCode, VbComment))
                                {
                                    string trailingComment;
                                    GlobalMembers.SplitTrailingComment(ref nextLineOfCode, out trailingComment);
                                    if (UsesLateBoundMember(nextLineOfCode, csParameterName))
                                    {
                                        csType = Keywords.Dynamic;
                                        usesDynamic = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if (parameterModifier.Length > 0)
                    {
                        csParameter = csParameter + parameterModifier + " " + csType + typeSuffix + arraySpecifier + " " + csParameterName;
                    }
                    else
                    {
                        csParameter = csParameter + csType + typeSuffix + arraySpecifier + " " + csParameterName;
                    }
                }

                // The same conditions as in the block above, plus a non-empty default, so a
                // parameter with no '=' gets nothing appended.
                if (isOptional && !ConverterOptions.OverloadedMethods && !hasByRefParameters && csDefaultValue.Length > 0)
                {
                    csParameter = csParameter + csDefaultValue;
                }

                csParameters = csParameters + csParameter;

                if (registerParameters)
                {
                    // A parameter is registered as a reference type when it is an array or its C#
                    // type is not a value type name. It is registered under the parsed name,
                    // before the trailing character is removed.
                    bool isReferenceType = arraySpecifier.Length > 0 || !cGeneral2.IsValueTypeName(csType);
                    GlobalVars.AddMember(parameterName, "", false, "", csType, typeSuffix, arraySpecifier, false, false, isReferenceType, false, false, false, false, inInterfaceImplementation, false, true);
                }

                addComma = true;
            }

            if (usesDynamic)
            {
                // This static flag is only ever set here, never cleared, so it stays true for
                // later calls.
                UsesDynamicParameters = true;
                // The status note is added only when the target framework is unknown, 3 or 3.5.
                if (ProjectFileUtilities.TargetFramework == FrameworkVersion.None || ProjectFileUtilities.TargetFramework == FrameworkVersion.Version3 || ProjectFileUtilities.TargetFramework == FrameworkVersion.Version3p5)
                {
                    StatusList.AddAStatusMessage(ConversionNote.DynamicRequiresVersionFourOrHigherFramework);
                }
            }

            return csParameters;
        }

        /// <summary>
        /// Rewrites a VB type or identifier expression as C#. Known primitive names map through the
        /// dictionary, a VB collection type becomes "Collection&lt;object&gt;" and marks that
        /// helper as used, and any other text passes through unchanged.
        /// </summary>
        internal static string ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression(string vbExpression)
        {
            // The text is returned as is only when one pair of parentheses encloses all of it. For
            // "(a)(b)" the match of the first '(' is at index 2, not the last index, so conversion
            // goes on.
            if (Extensions.StartsWith(vbExpression, '(') && Extensions.EndsWith(vbExpression, ')') && BracketHelper.FindMatchingClose(vbExpression, 0, BracketType.Round) == vbExpression.Length - 1)
            {
                return vbExpression;
            }

            string csExpression = "";
            string vbx;
            // The lookup upper-cases the input, so "Integer", "INTEGER" and "integer" all map to
            // "int".
            if (VBVariableNamesConvertedToCsEquivalent.TryGetValue(vbExpression.ToUpperInvariant(), out vbx))
            {
                csExpression = vbx;
            }
            else
            {
                if (cGeneral2.TypeIsVBCollection(vbExpression))
                {
                    csExpression = "Collection<object>";
                    HelperDefinitions.MarkToBeUsed(HelperType.Collection);
                }
                else if (vbExpression == "Properties.Settings.Default")
                {
                    csExpression = "Properties.Settings";
                }
                else
                {
                    csExpression = vbExpression;
                }

                // Names found in the dictionary return before this point and are never recorded as
                // used items.
                if (csExpression.Length > 0 && PreprocessDirectiveStack.useGenericTypeParametersInConversion)
                {
                    SharedHelpers.AddUsedItem(csExpression);
                }
            }

            return csExpression;
        }

        /// <summary>
        /// Maps a VB access word to its C# keyword, ignoring case. Dim gives public when
        /// useDefaultType is set and private otherwise, Friend gives internal, and any unrecognised
        /// word gives public.
        /// </summary>
        internal static string GetResultTypeName(string typeName, bool useDefaultType)
        {
            // The length test is a cheap filter before the case-insensitive compare. Because whole
            // strings are compared, "Protected Friend" never matches the single-word Protected
            // test.
            if (typeName.Length == Keywords.Public.Length && StringFunctions.EqualsIgnoreCase(typeName, Keywords.Public))
            {
                return Keywords.Public;
            }

            if (typeName.Length == Keywords.Dim.Length && StringFunctions.EqualsIgnoreCase(typeName, Keywords.Dim))
            {
                if (useDefaultType)
                {
                    return Keywords.Public;
                }

                return Keywords.Private;
            }

            if (typeName.Length == Keywords.Private.Length && StringFunctions.EqualsIgnoreCase(typeName, Keywords.Private))
            {
                return Keywords.Private;
            }

            if (typeName.Length == Keywords.Friend.Length && StringFunctions.EqualsIgnoreCase(typeName, Keywords.Friend))
            {
                return Keywords.Internal;
            }

            if (typeName.Length == (Keywords.Protected + " " + Keywords.Friend).Length && StringFunctions.EqualsIgnoreCase(typeName, Keywords.Protected + " " + Keywords.Friend))
            {
                return Keywords.Protected + " " + Keywords.Internal;
            }

            if (typeName.Length == Keywords.Protected.Length && StringFunctions.EqualsIgnoreCase(typeName, Keywords.Protected))
            {
                return Keywords.Protected;
            }

            return Keywords.Public;
        }

        /// <summary>
        /// A match among fields and locals takes priority. In that case the framework type lookups
        /// are not run, and the converter flag stays false.
        /// </summary>
        internal static bool IsVbNamespaceMethodCall(string expression, out bool requiresHelper)
        {
            requiresHelper = false;
            bool coreRequiresHelper;
            bool isCoreCall = GlobalVars.IsFieldOrLocal(expression, out coreRequiresHelper);
            bool converterRequiresHelper, isConverterCall;
            if (isCoreCall)
            {
                isConverterCall = false;
                converterRequiresHelper = false;
            }
            else
            {
                // Project types are checked before assembly types, and the assembly lookup runs
                // only when the project lookup finds nothing.
                isConverterCall = FrameworkTypeInfo.ProjectTypes.IsIndexedPropertyAccess(expression, out converterRequiresHelper);
                if (!isConverterCall)
                {
                    isConverterCall = FrameworkTypeInfo.AssemblyTypes.IsIndexedPropertyAccess(expression, out converterRequiresHelper);
                }
            }

            // A helper is required when either lookup that ran asked for one.
            requiresHelper = converterRequiresHelper || coreRequiresHelper;
            return isConverterCall || isCoreCall;
        }

        /// <summary>
        /// True as soon as any of five checks matches, in this order: VB constant, assembly type
        /// access, project type access, VB enum value, conversion function.
        /// </summary>
        internal static bool IsVbNamespaceMember(string expression)
        {
            if (VisualBasic.WordIsAVBConstant(expression))
            {
                return true;
            }

            if (FrameworkTypeInfo.AssemblyTypes.IsQualifiedTypeAccess(expression))
            {
                return true;
            }

            if (FrameworkTypeInfo.ProjectTypes.IsQualifiedTypeAccess(expression))
            {
                return true;
            }

            if (VisualBasic.WordIndicatesAVBEnumValue(expression))
            {
                return true;
            }

            if (CSharpMethods.IsConversionFunction(expression))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A declaration with no '=' counts as default-initialized. Otherwise the trimmed text
        /// after the first '=' must equal the null literal or, as exact text, the default value
        /// DeclarationHelpers gives for the type.
        /// </summary>
        internal static bool IsDefaultInitialization(string declaration, string typeName, string typeModifier)
        {
            int equalsIndex = declaration.IndexOf('=');
            if (equalsIndex > -1)
            {
                string initializer = declaration.Substring(equalsIndex + 1).Trim();
                if (initializer == Keywords.NullLiteral)
                {
                    return true;
                }

                if (DeclarationHelpers.GetDefaultValue(typeName, typeModifier, false) == initializer)
                {
                    return true;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// True for a literal that only restates a default value: Nothing/null, False, or a numeric
        /// zero with or without a type character, such as "0", "0.0", "0D" or "0!".
        /// </summary>
        internal static bool IsDefaultLiteral(string initializer)
        {
            // A literal that trims to empty returns false, since digits is then empty.
            string text = initializer.Trim();
            if (StringFunctions.IsNullLiteral(text) || StringFunctions.EqualsIgnoreCase(text, Keywords.False))
            {
                return true;
            }

            // TrimEnd strips any run of the listed type characters, so "0UL" becomes "0". "0.00"
            // keeps only '0' and '.', which trim away to nothing and give true. "10" trims to "1"
            // and gives false. "-0" and ".5" fail because the first character is not a digit.
            string digits = text.TrimEnd('D', 'd', 'F', 'f', 'R', 'r', 'L', 'l', 'I', 'i', 'S', 's', 'U', 'u', 'M', 'm', '!', '#', '@', '%', '&');
            return digits.Length > 0 && char.IsDigit(digits[0]) && digits.Trim('0', '.').Length == 0;
        }

        /// <summary>
        /// In the return, &amp;&amp; binds tighter than ||, so a bare "Page" or "MasterPage"
        /// matches on its own, while the three suffix tests apply only to names that start with
        /// "System.Web.UI.".
        /// </summary>
        internal static bool IsExcludedFromConversion(string name)
        {
            // Both callers ask whether the base type names an ASP.NET web form (Page_Init/OnInit).
            // A short UserControl may be a Windows Forms one, so it counts only when qualified.
            return name == "Page" || name == "MasterPage" || name.StartsWith("System.Web.UI.") && (name.EndsWith(".Page") || name.EndsWith(".MasterPage") || name.EndsWith(".UserControl"));
        }

        /// <summary>
        /// Each occurrence of the variable name followed by '.' is checked in turn, with each
        /// search starting one character past the previous match. For "obj.Foo()" the member is
        /// "Foo". The first member not in ObjectMethodNames makes the call late-bound and returns
        /// true.
        /// </summary>
        internal static bool UsesLateBoundMember(string codeLine, string variableName)
        {
            int index = -1;
            while ((index = StringFunctions.IndexOf(codeLine, variableName + ".", index + 1)) > -1)
            {
                string memberName = IdentifierHelper.GetLeadingIdentifier(codeLine.Substring(index + variableName.Length + 1));
                if (!FrameworkTypeInfo.ObjectMethodNames.Contains(memberName))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True when the type name is an enum declared in the converted code, whose values the
        /// converter writes as 0 by default and casts where an integer is needed.
        /// </summary>
        internal static bool IsEnumType(string typeName)
        {
            return CodeDetailsPass.IsEnum(typeName);
        }

        /// <summary>
        /// True when the expression's inferred type is such an enum, for example a variable
        /// declared "As Color" where Color is an Enum of the converted code.
        /// </summary>
        internal static bool IsEnumExpression(string expression)
        {
            string typeName = TypeInference.GetExpressionTypeName(expression, true);
            // An empty inferred type name returns false without the enum lookup.
            return typeName.Length > 0 && IsEnumType(typeName);
        }

        /// <summary>
        /// True when a value of the type takes an index, so a following "(...)" is an index and
        /// becomes "[...]": the framework collections that have an indexer, generic or not.
        /// </summary>
        internal static bool IsIndexableType(string typeName)
        {
            return SharedHelpers.IsIndexedCollection(typeName) || SharedHelpers.IsIndexedGenericCollection(typeName);
        }

        /// <summary>
        /// ConvertVbParameters uses this value to skip full-line VB comments in the method body.
        /// </summary>
        internal static string VbComment = "'";

        /// <summary>
        /// Set once a parameter list is converted with an Object parameter turned dynamic.
        /// </summary>
        internal static bool UsesDynamicParameters;

        /// <summary>
        /// Keys are upper case because lookups upper-case the input first. Both DATE and DATETIME
        /// map to System.DateTime.
        /// </summary>
        internal static Dictionary<string, string> VBVariableNamesConvertedToCsEquivalent = new Dictionary<string, string> { { "INTEGER", "int" }, { "DOUBLE", "double" }, { "STRING", "string" }, { "BOOLEAN", "bool" }, { "OBJECT", "object" }, { "SHORT", "short" }, { "LONG", "long" }, { "DECIMAL", "decimal" }, { "SINGLE", "float" }, { "CHAR", "char" }, { "BYTE", "byte" }, { "SBYTE", "sbyte" }, { "USHORT", "ushort" }, { "UINTEGER", "uint" }, { "ULONG", "ulong" }, { "DATE", "System.DateTime" }, { "DATETIME", "System.DateTime" } };
    }
