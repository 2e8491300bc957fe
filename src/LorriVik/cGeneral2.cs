/*
 * Helpers that read single lines of Visual Basic source text, given as strings or as a
 * List<string> plus an index, to classify them, extract names and types, and decide how a
 * construct must be rewritten for the target language. Most methods find keywords with
 * StringFunctions searches, slice the line with Substring, and pass the pieces to
 * IdentifierHelper, BracketHelper or TypeInference. IdentifyStatementType tries the LineIs…
 * predicates in a fixed order, and IsMethodBodySnippet builds on it. A few methods look ahead in
 * the shared line list, and SeparateLocalDeclarationKeyword inserts into it and moves the caller's
 * index. There is no instance state; the two fields are a fallback delegate type name and the stop
 * characters of NotInStringFindNext.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace LorriVik
{
    internal static class cGeneral2
    {
        /// <summary>
        /// Fallback delegate type returned by GetEventDelegateType and GetEventHandlerType when no
        /// more specific handler type is found. GetEventHandlerType also compares against this
        /// value to tell whether its Handles-clause lookup succeeded, so changing it affects both
        /// methods.
        /// </summary>
        private const string DELEGATE_KEYWORD = "System.EventHandler";

        //name will be sometimes followed by a field initializer or array bounds
        internal static string GetFieldOrVariableNameOnly(string lineText)
        {
            // parenPos holds the position of the As keyword, not of a parenthesis. It and the
            // first '=' in code are compared below, so the name part is cut at whichever of the
            // two comes first.
            int parenPos = StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.As, 0, false, false, false);
            int equalPos = StringFunctions.IndexOfInCode(lineText, '=', 0, false);
            string fieldName;

            // Example: in 'x(5) As Integer = 3', As is at 5 and '=' is at 16, so the text before
            // As, 'x(5)', is kept. In 'y = 2' there is no As, so the line is cut at '='.
            if (parenPos > -1 && (equalPos == -1 || parenPos < equalPos))
            {  //variable
                fieldName = lineText.Substring(0, parenPos).TrimEnd();
            }
            else if (equalPos > -1)
                fieldName = lineText.Substring(0, equalPos).TrimEnd();
            else
                fieldName = lineText;

            // A trailing round-bracket group, such as array bounds, is dropped and the identifier
            // before its opening bracket is returned, so 'x(5)' gives 'x'. If
            // FindMatchingOpenOfChain finds no opening bracket, the result is an empty string.
            if (fieldName.EndsWith(")", StringComparison.Ordinal))
            {
                int pp = BracketHelper.FindMatchingOpenOfChain(fieldName, fieldName.Length - 1, BracketType.Round);
                if (pp > -1)
                    return StringFunctions.LastIdentifier(fieldName.Substring(0, pp));
                else
                    return "";
            }

            // The last identifier of the name part is the name, so leading words before it are not
            // returned.
            return StringFunctions.LastIdentifier(fieldName);
        }

        /// <summary>
        /// True when the trimmed line begins with the word Dim, Static or Const.
        /// SeparateLocalDeclarationKeyword strips the same three keywords.
        /// </summary>
        internal static bool LineStartsLocalDeclaration(string lineText)
        {
            return StringFunctions.StartsWithWord(lineText.TrimStart(), Keywords.Dim, false, false) || StringFunctions.StartsWithWord(lineText.TrimStart(), Keywords.Static, false, false) || StringFunctions.StartsWithWord(lineText.TrimStart(), Keywords.Const, false, false);
        }

        /// <summary>
        /// Classifies a line by running the checks in a fixed order and returning the first match,
        /// so earlier checks win. A MustOverride or Delegate line is reported before it could be
        /// seen as a method header, a shorthand property before a property header, and a Custom
        /// Event before a plain event. When headersOnly is true, the abstract-method, Declare,
        /// shorthand-property and custom-event checks and the trailing fallback block are skipped,
        /// so those lines fall through to the header checks or to Other.
        /// </summary>
        internal static DeclarationType IdentifyStatementType(string lineText, string accessModifier, List<string> lines, int index, bool headersOnly)
        {
            if (!headersOnly && LineIsAbstractMethodDeclaration(lineText))
                return DeclarationType.AbstractMethodHeader;
            else if (LineIsDelegateDeclaration(lineText))
                return DeclarationType.DelegateDeclaration;
            else if (!headersOnly && LineIsDeclareStatement(lineText))
                return DeclarationType.OlderStyleAPIDeclaration;
            else if (!headersOnly && LineIsShorthandProperty(lineText, lines, index))
                return DeclarationType.ShorthandProperty;
            else if (LineIsMethodHeader(lineText))
                return DeclarationType.MethodHeader;
            else if (LineIsClassDeclaration(lineText))
                return DeclarationType.ClassHeader;
            else if (LineIsModuleDeclaration(lineText))
                return DeclarationType.ModuleHeader;
            else if (LineIsStructureDeclaration(lineText))
                return DeclarationType.StructureHeader;
            else if (LineIsInterfaceDeclaration(lineText))
                return DeclarationType.InterfaceHeader;
            else if (LineIsEnumDeclaration(lineText))
                return DeclarationType.EnumHeader;
            else if (!headersOnly && LineIsCustomEventDeclaration(lineText))
                return DeclarationType.CustomEvent;
            else if (LineIsEventDeclaration(lineText))
                return DeclarationType.EventDeclaration;
            else if (!headersOnly)
            {
                // Lines reaching this point matched no header. Any non-empty access modifier makes
                // the line a field declaration before the Imports, Namespace and
                // string-continuation checks run; GetAccessModifier also returns Dim, so Dim lines
                // land here too.
                if (accessModifier.Length > 0)
                    return DeclarationType.FieldDeclaration;
                else if (StringFunctions.StartsWith(lineText.TrimStart(), "IMPORTS"))
                    return DeclarationType.ImportsStatement;
                else if (StringFunctions.StartsWith(lineText.TrimStart(), Keywords.Namespace))
                    return DeclarationType.NamespaceStatement;
                else if (Extensions.StartsWith(lineText.TrimStart(), '"') || Extensions.StartsWith(lineText.TrimStart(), '+'))
                    return DeclarationType.PreservedMultilineStringFieldInitializer;
            }
            // Reached for unmatched lines and, when headersOnly is true, for every line that is
            // not a delegate, method, type or event header.
            return DeclarationType.Other;
        }

        /// <summary>
        /// Decides whether a Property line is a single-line property or the head of a Get/Set
        /// block, by examining the next statement line.
        /// </summary>
        internal static bool LineIsShorthandProperty(string lineText, List<string> lines, int index)
        {
            // Only lines containing the word Property qualify, and 'Property As' is excluded,
            // matching the same exclusion in LineIsMethodHeader.
            if (StringFunctions.IndexOfWordChecked(lineText, Keywords.Property, 0, false) > -1 && StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Property + " " + Keywords.As, 0) == -1)
            {
                // If no further statement exists, the property counts as shorthand.
                int iLine = GlobalMembers.GetNextStatementIndex(lines, index + 1);
                if (iLine > -1)
                {
                    string nextLine = lines[iLine].Trim();
                    string tempvar;
                    GlobalMembers.SplitTrailingComment(ref nextLine, out tempvar);
                    // A next line containing Get decides by its form: a bare 'Get', a line ending
                    // in Get, or a line with an access modifier opens an accessor block, so the
                    // result is false. Any other line containing Get leaves the result true.
                    if (StringFunctions.IndexOfUnqualifiedWord(nextLine, Keywords.Get, 0) > -1)
                    {
                        string tempvar2;
                        GlobalMembers.SplitTrailingComment(ref nextLine, out tempvar2);
                        if (StringFunctions.EqualsIgnoreCase(nextLine, Keywords.Get) || StringFunctions.EndsWith(nextLine, Keywords.Get))
                            return false;    //these will have a block of statements
                        // An access modifier, as in 'Private Get', also marks an accessor block.
                        if (GetAccessModifier(nextLine).Length > 0)
                            return false;
                        return true;
                    }
                    else if (StringFunctions.IndexOfUnqualifiedWord(nextLine, Keywords.Set, 0) > -1)
                        return false;
                    // Any other next statement, such as a following member, means this property
                    // had no accessor block.
                    return true;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Detects whether a local declaration starts with Dim, Static or Const, reports which one
        /// through keyword and the out flags, and strips that keyword from lineText. 'Static Dim'
        /// and 'Dim Static' are first collapsed to 'Static', so a combined form is reported as
        /// Static only. When none of the keywords leads the line, keyword is empty, all flags are
        /// false and no line is inserted.
        /// </summary>
        internal static void SeparateLocalDeclarationKeyword(ref string lineText, List<string> lines, ref int index, out string keyword, out bool isDim, out bool isStatic, out bool isConst)
        {
            StringFunctions.ReplaceWord(ref lineText, Keywords.Static + " " + Keywords.Dim, Keywords.Static, false);
            StringFunctions.ReplaceWord(ref lineText, Keywords.Dim + " " + Keywords.Static, Keywords.Static, false);
            // isStatic and isConst are computed only when the earlier checks fail, so at most one
            // of the three flags is true.
            isDim = StringFunctions.StartsWith(lineText.TrimStart(), Keywords.Dim);

            isStatic = false;
            isConst = false;
            if (isDim)
                keyword = Keywords.Dim;
            else
            {
                isStatic = StringFunctions.StartsWith(lineText.TrimStart(), Keywords.Static);
                if (isStatic)
                    keyword = Keywords.Static;
                else
                {
                    isConst = StringFunctions.StartsWith(lineText.TrimStart(), Keywords.Const);
                    if (isConst)
                        keyword = Keywords.Const;
                    else
                    {
                        keyword = "";
                        return;
                    }
                }
            }
            string tempvar;
            _g1497._g1501(keyword, ref lineText, out tempvar);   //strip the Dim, Static, or Const
            // Text split off by the stripping call becomes a new line directly after the current
            // one. index is incremented first, so it points at the inserted line.
            if (tempvar.Length > 0)
            {
                index += 1;
                lines.Insert(index, tempvar);
            }
        }

        /// <summary>
        /// True when the expression's inferred type, or the inner type of a nullable, is Double,
        /// Float or Date; AnalyzeSelectCase then rules out a switch. An expression whose type
        /// cannot be inferred gives false.
        /// </summary>
        private static bool IsNonSwitchableType(string expression)
        {
            string typeName, typeArguments, extra;
            if (TypeInference.TryGetExpressionType(expression, true, out typeName, out typeArguments, out extra))
            {
                string checkedTypeName;
                // For a nullable type, the angle-bracket contents of the type arguments are
                // checked instead, so a nullable Double is treated like Double.
                if (typeArguments.Length > 0 && TypeInference.IsNullableTypeName(typeName))
                {
                    string temp = BracketHelper.GetBracketContents(typeArguments, 0, BracketType.Angle).Trim();
                    checkedTypeName = temp;
                }
                else
                    checkedTypeName = typeName;

                PrimitiveType tempVariable = TypeInference.GetDataType(checkedTypeName);
                switch (tempVariable)
                {
                    case PrimitiveType.Double:
                    case PrimitiveType.Float:
                    case PrimitiveType.Date:
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Decides how a Select Case at lines[index] can be converted. It extracts the select
        /// expression, then scans forward to the matching End Select, checks each top-level Case's
        /// values, and records the names declared with Dim at that level. cannotUseSwitch is set
        /// when the expression type or any case value rules out a switch.
        /// duplicateLocalDeclarations is set when a name is declared twice. For a String or Object
        /// selector whose values are all numbers in int range, selectExpression is wrapped in
        /// System.Convert.ToInt32.
        /// </summary>
        internal static void AnalyzeSelectCase(string lineText, List<string> lines, int index, string moduleName, out string selectExpression, out bool cannotUseSwitch, out bool duplicateLocalDeclarations)
        {
            cannotUseSwitch = false;
            duplicateLocalDeclarations = false;

            int selectPos = StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Select + " " + Keywords.Case, 0);
            // The expression starts after 'Select', one space and 'Case'. For 'Select Case (x +
            // 1)' it is '(x + 1)'.
            selectExpression = lineText.Substring(selectPos + Keywords.Select.Length + 1 + Keywords.Case.Length).Trim();

            // An expression that this helper classifies as an array declaration is wrapped in
            // parentheses before it is inspected.
            if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(selectExpression))
            {
                selectExpression = "(" + selectExpression + ")";
            }

            string expression;
            // Outer parentheses are looked through only for type inference; selectExpression
            // itself keeps them.
            if (Extensions.StartsWith(selectExpression, '('))
                expression = BracketHelper.GetBracketContents(selectExpression, 0, BracketType.Round).Trim();
            else
                expression = selectExpression;

            // Floating-point and Date selectors end the analysis at once, without scanning the
            // cases, so duplicateLocalDeclarations stays false.
            if (IsNonSwitchableType(expression))
            {
                cannotUseSwitch = true;
                return;
            }

            bool allIntegerCases = true;
            PrimitiveType expressionType = TypeInference.GetExpressionDataType(expression);
            // Only String and Object selectors can receive the Convert.ToInt32 rewrite that is
            // applied at End Select.
            bool isStringOrObject = expressionType == PrimitiveType.String || expressionType == PrimitiveType.Object;
            List<string> localNames = null;

            // selectLevel counts open Select blocks, so nested Select Case blocks are passed over.
            // Only lines at level 1 are examined, and the scan ends at the End Select that brings
            // the level to 0. If the list runs out first, the method returns without the rewrite.
            int selectLevel = 1;
            for (int i = index + 1; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                // Blank lines and lines starting with the CS_COMMENT marker are ignored.
                if (line.Length != 0 && !Extensions.StartsWithOrdinal(line, CommonConverter.CS_COMMENT))
                {
                    if (StringFunctions.StartsWithWord(line, Keywords.EndSelect))
                    {
                        selectLevel -= 1;
                        if (selectLevel == 0)
                        {
                            if (isStringOrObject)
                            {
                                if (allIntegerCases && !cannotUseSwitch)
                                    selectExpression = "System.Convert.ToInt32(" + GlobalMembers.StripOuterParentheses(selectExpression) + ")";
                            }
                            return;
                        }
                    }
                    else if (StringFunctions.StartsWithWord(line, Keywords.Select))
                        ++selectLevel;
                    else if (selectLevel <= 1)
                    {
                        if (StringFunctions.StartsWithWord(line, Keywords.Case))
                        {
                            // Case Else has no values to check.
                            if (!StringFunctions.StartsWithWord(line, Keywords.CaseElse))
                            {
                                // The case line goes through three reference-adjusting calls
                                // before its values are inspected, so the checks below see the
                                // adjusted text.
                                CodeDetailsPass.AdjustModuleTypeReferences(ref line, moduleName, false, true);
                                FrameworkTypeInfo.ProjectTypes.Copyright_LorriVik_g105(ref line, moduleName, false, true);
                                FrameworkTypeInfo.AssemblyTypes.Copyright_LorriVik_g105(ref line, moduleName, false, true);

                                // A single-value 'Case Is = x' with no comma is reduced to 'Case
                                // x', so the value is checked like a plain constant. The two
                                // replacements handle 'Is =' with and without a following space.
                                if (line.IndexOf('=') > -1 && StringFunctions.StartsWithWord(line, Keywords.Case + " IS =", true, false) && line.IndexOf(',') == -1)
                                {
                                    StringFunctions.ReplaceWord(ref line, " Is = ", " ", false);
                                    StringFunctions.ReplaceWord(ref line, " Is =", " ", false);
                                }

                                // Once a switch is ruled out, later case values are not examined,
                                // but the scan still tracks nesting and Dim names.
                                if (!cannotUseSwitch)
                                {
                                    string lineNumber;
                                    // The trailing comment is split off so it is not read as part
                                    // of the values.
                                    GlobalMembers.SplitTrailingComment(ref line, out lineNumber);

                                    int casePos = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Case, 0);
                                    // The values start after the Case keyword. Outer parentheses
                                    // are stripped and the rest is split on commas outside
                                    // brackets, so 'Case 1, 2, F(3, 4)' yields '1', '2' and 'F(3,
                                    // 4)'.
                                    string caseValues = line.Substring(casePos + Keywords.Case.Length).Trim();
                                    caseValues = GlobalMembers.StripOuterParentheses(caseValues);

                                    foreach (string caseValue in StringFunctions.SplitOutsideBrackets(caseValues, ',', true))
                                    {
                                        string value = caseValue.Trim();
                                        // Numeric values keep a switch possible. For a String or
                                        // Object selector, a number outside int range cancels the
                                        // Convert.ToInt32 rewrite.
                                        if (NumberUtilities.IsNumber(value))
                                        {
                                            if (isStringOrObject && NumberUtilities.IsOutOfRange(value, PrimitiveType.Int))
                                                allIntegerCases = false;
                                        }
                                        else
                                        {
                                            // A bare identifier whose type cannot be inferred is
                                            // skipped and the next value is checked. An identifier
                                            // with an inferred type, and any value that is neither
                                            // a number nor an identifier, rules out the switch and
                                            // ends the value loop.
                                            if (IdentifierHelper.IsValidIdentifier(value))
                                            {
                                                string typeName, typeArguments, extra;
                                                if (!TypeInference.TryGetExpressionType(value, true, out typeName, out typeArguments, out extra))
                                                    continue;
                                                cannotUseSwitch = true;
                                                allIntegerCases = false;
                                                break;
                                            }
                                            cannotUseSwitch = true;
                                            allIntegerCases = false;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        else if (!duplicateLocalDeclarations && StringFunctions.StartsWithWord(line, Keywords.Dim))
                        {
                            int dimPos = StringFunctions.IndexOfInCode(line, Keywords.Dim, 0);
                            // The name is the first word after Dim, so 'Dim x As Integer' records
                            // 'x'.
                            string localName = StringFunctions.FirstWord(line.Substring(dimPos + Keywords.Dim.Length));
                            // The list is created only when the first Dim is seen.
                            if (localNames == null)
                                localNames = new List<string>();
                            if (localNames.Contains(localName))
                                duplicateLocalDeclarations = true;
                            else
                                localNames.Add(localName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when the code text contains both '.Init' and 'Page_Init', in either order.
        /// </summary>
        internal static bool LineIsPageInitHandler(string lineText)
        {
            return StringFunctions.IndexOfInCode(lineText, ".Init", 0) > -1 && StringFunctions.IndexOfInCode(lineText, "Page_Init", 0) > -1;
        }

        /// <summary>
        /// Each keyword check from here to LineIsDelegateDeclaration searches for its keyword
        /// followed by a space, using the same search flags. A match anywhere in the line counts,
        /// not only at its start.
        /// </summary>
        internal static bool LineIsClassDeclaration(string lineText)
        {
            if (StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Class + " ", 0, false, false, false) > -1)
                return true;
            return false;
        }

        internal static bool LineIsModuleDeclaration(string lineText)
        {
            if (StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Module + " ", 0, false, false, false) > -1)
                return true;
            return false;
        }

        internal static bool LineIsStructureDeclaration(string lineText)
        {
            if (StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Structure + " ", 0, false, false, false) > -1)
                return true;
            return false;
        }

        internal static bool LineIsEnumDeclaration(string lineText)
        {
            if (StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Enum + " ", 0, false, false, false) > -1)
                return true;
            return false;
        }

        internal static bool LineIsInterfaceDeclaration(string lineText)
        {
            if (StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Interface + " ", 0, false, false, false) > -1)
                return true;
            return false;
        }

        internal static bool LineIsOperatorDeclaration(string lineText)
        {
            if (StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Operator + " ", 0, false, false, false) > -1)
                return true;
            return false;
        }

        /// <summary>
        /// IdentifyStatementType tests this check first, so a MustOverride line is reported as an
        /// abstract method header even though it also contains Sub or Function.
        /// </summary>
        private static bool LineIsAbstractMethodDeclaration(string lineText)
        {
            if (StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.MustOverride + " ", 0, false, false, false) > -1)
                return true;
            return false;
        }

        internal static bool LineIsDelegateDeclaration(string lineText)
        {
            if (StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Delegate + " ", 0, false, false, false) > -1)
                return true;
            return false;
        }

        /// <summary>
        /// The name is the leading identifier found one space after the keyword, so 'Public
        /// Structure Point(Of T)' gives 'Point'. The Interface, Class, Module and Enum name getters
        /// work the same way; only the Structure and Interface versions trim the text before taking
        /// the identifier.
        /// </summary>
        internal static string GetStructureHeaderStructureName(string lineText)
        {
            int ret = StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Structure, 0, false, false, false) + Keywords.Structure.Length + 1;
            return IdentifierHelper.GetLeadingIdentifier(lineText.Substring(ret).Trim());
        }

        internal static string GetInterfaceHeaderInterfaceName(string lineText)
        {
            int ret = StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Interface, 0, false, false, false) + Keywords.Interface.Length + 1;
            return IdentifierHelper.GetLeadingIdentifier(lineText.Substring(ret).Trim());
        }

        internal static bool LineContainsDefault(string lineText)
        {
            if (StringFunctions.IndexOfWordChecked(lineText, Keywords.Default, 0, false) > -1)
                return true;
            return false;
        }

        /// <summary>
        /// True when the trimmed line begins with Property or contains 'Property '. Unlike
        /// LineIsMethodHeader, this check does not exclude 'Property As'.
        /// </summary>
        internal static bool LineIsPropertyDeclaration(string lineText)
        {
            if (StringFunctions.StartsWith(lineText.Trim(), Keywords.Property))
                return true;
            if (StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Property + " ", 0) > -1)
                return true;
            return false;
        }

        internal static bool LineContainsFunction(string lineText)
        {
            if (StringFunctions.IndexOfWordChecked(lineText, Keywords.Function, 0, false) > -1)
                return true;
            return false;
        }

        /// <summary>
        /// Returns the declared name with leading attributes, generic parameters, a parameter list
        /// and any As clause removed, and the last name before them. For "&lt;A&gt; Sub F(Of T)(x)" it gives
        /// "F". An unmatched generic bracket gives an empty string.
        /// </summary>
        internal static string GetDeclaredName(string lineText)
        {
            int attributeStart, attributeEnd;
            // Leading attribute blocks are cut off first, including several consecutive blocks, at
            // the closing position reported by ClosingPosAfterAttributes.
            if (Extensions.StartsWith(lineText.TrimStart(), '<'))
            {
                attributeStart = lineText.IndexOf('<');
                attributeEnd = ClosingPosAfterAttributes(lineText, attributeStart);
                if (attributeEnd > -1)
                    lineText = lineText.Substring(attributeEnd + 1);
            }

            // parenPos starts at the first '('. If a '>' directly precedes it, parenPos moves back
            // to the '<' that opens the generic list, so the name is taken from before the generic
            // parameters.
            int parenPos = lineText.IndexOf('(');
            int genericEnd;
            if (StringFunctions.PreviousNonWhitespaceChar(lineText, parenPos - 1) == '>')
            {
                genericEnd = lineText.LastIndexOf('>', parenPos);
                parenPos = BracketHelper.FindMatchingOpen(lineText, genericEnd, BracketType.Angle);
                if (parenPos == -1)
                    return "";
            }

            // With an As clause, the name ends at As or at the bracket position, whichever comes
            // first. 'x As Integer' gives 'x'; 'F(a As Integer) As Long' gives 'F', because '(' at
            // 1 comes before the first As at 4.
            int asPos = StringFunctions.IndexOfWordChecked(lineText, Keywords.As, 0, false);
            if (asPos > -1)
            {
                if (parenPos == -1 || parenPos > asPos)
                    return StringFunctions.LastIdentifier(lineText.Substring(0, asPos));
                return StringFunctions.LastIdentifier(lineText.Substring(0, parenPos));
            }
            if (parenPos == -1)
                return StringFunctions.LastIdentifier(lineText);
            return StringFunctions.LastIdentifier(lineText.Substring(0, parenPos));
        }

        /// <summary>
        /// True when an As clause shows an array or a list-like type: bounds on the name, as in
        /// 'a() As Integer'; brackets on the type, as in 'As Integer()'; or a type starting with
        /// List(Of, ArrayList or Collection.
        /// </summary>
        internal static bool LineDeclaresArrayOrCollection(string lineText)
        {
            int asPos = StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.As, 0, false, false, false);
            if (asPos > -1)
            {
                // For 'a(10) As Integer', the character before As is ')', so the line declares an
                // array.
                if (StringFunctions.PreviousNonWhitespaceChar(lineText, asPos - 1) == ')')
                    return true;

                string typeName = GlobalMembers.GetNextExpression(lineText, asPos + Keywords.As.Length, OperatorPrecedence.None).Trim();
                // A type ending in ')' counts when that bracket group is not an '(Of ...)' list
                // and the type is not a 'New ...' expression. 'Integer()' qualifies;
                // 'Dictionary(Of K, V)' does not.
                if (Extensions.EndsWith(typeName, ')') && !StringFunctions.StartsWith(typeName, "New "))
                {
                    int openPos = BracketHelper.FindMatchingOpen(typeName, typeName.Length - 1, BracketType.Round);
                    if (openPos > -1 && !StringFunctions.StartsWith(typeName.Substring(openPos), "(Of "))
                        return true;
                }

                // These prefix tests are ordinal and case-sensitive, and the last two also accept
                // longer names that begin with those words.
                if (Extensions.StartsWithOrdinal(typeName, "List(Of ") || Extensions.StartsWithOrdinal(typeName, "System.Collections.Generic.List(Of ") || Extensions.StartsWithOrdinal(typeName, "ArrayList") || Extensions.StartsWithOrdinal(typeName, "Collection"))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Finds the return type in a method header. It uses the text after the last ') As' outside
        /// brackets; failing that, a type character on methodName; failing that, an ' As ' that
        /// comes before any '('. isParenthesized reports a type wrapped entirely in one bracket
        /// pair. An empty string means no return type was found.
        /// </summary>
        internal static string GetReturnType(string lineText, string methodName, out bool fromTypeCharacter, out bool isParenthesized)
        {
            fromTypeCharacter = false;
            isParenthesized = false;

            int asPos = StringFunctions.LastIndexOfInCode(lineText, ") " + Keywords.As, lineText.Length - 1);
            // An ') As' inside brackets belongs to a parameter list, not to the return clause, so
            // it is discarded.
            if (BracketHelper.IsInsideBrackets(lineText, asPos, BracketType.Round))
                asPos = -1;

            if (asPos == -1)
            {
                if (methodName.Length > 0)
                {
                    string typeName = "";
                    // For 'Function Total$()' there is no As clause; the trailing '$' yields
                    // String and sets fromTypeCharacter.
                    fromTypeCharacter = methodName.Length > 0 && TryGetTypeFromTypeCharacter(methodName, out typeName);
                    if (fromTypeCharacter)
                        return typeName;
                }

                // A plain ' As ' counts only when it comes before the first '(', as in 'Property P
                // As Integer'. An As after '(' belongs to a parameter.
                int parenPos = StringFunctions.IndexOfInCode(lineText, '(', 0, false);
                asPos = StringFunctions.IndexOfInCode(lineText, " " + Keywords.As + " ", 0);
                if (parenPos > -1 && asPos > parenPos)
                    asPos = -1;
            }

            if (asPos > -1)
            {
                // For ') As Long', the offset of 2 plus the length of As skips ')', the space and
                // 'As', leaving 'Long'. For ' As ', the same offset skips the leading space and
                // 'As', and Trim removes the rest.
                string returnType = lineText.Substring(asPos + 2 + Keywords.As.Length).Trim();

                // Implements and Handles clauses after the type are cut off, so 'Integer
                // Implements I.F' becomes 'Integer'.
                int implementsPos = StringFunctions.IndexOfWordChecked(returnType, Keywords.Implements, 0, false);
                if (implementsPos > -1)
                    returnType = returnType.Substring(0, implementsPos).TrimEnd();

                int handlesPos = StringFunctions.IndexOfUnqualifiedWord(returnType, Keywords.Handles, 0);
                if (handlesPos > -1)
                    returnType = returnType.Substring(0, handlesPos).TrimEnd();

                // Set only when the first '(' closes at the last character, so '(A)' counts but
                // '(A) + (B)' does not.
                if (Extensions.StartsWith(returnType, '(') && Extensions.EndsWith(returnType, ')') && BracketHelper.FindMatchingClose(returnType, 0, BracketType.Round) == returnType.Length - 1)
                    isParenthesized = true;

                return returnType;
            }
            return "";
        }

        /// <summary>
        /// Returns the qualified identifier that ends just before the first '(', so 'x =
        /// Foo.Bar(1)' gives 'Foo.Bar'. With no '(', the result is empty.
        /// </summary>
        internal static string GetNameBeforeParenthesis(string lineText)
        {
            int parenPos = lineText.IndexOf('(');
            if (parenPos > -1)
                return IdentifierHelper.GetTrailingQualifiedIdentifier(lineText.Substring(0, parenPos));
            return "";
        }

        /// <summary>
        /// Returns the first '(Of ...)' group including its brackets, such as '(Of T, U)' from
        /// 'Class C(Of T, U)'. The result is empty when there is no such group or it is unclosed.
        /// </summary>
        internal static string GetGenericParameterList(string lineText)
        {
            int ofPos = StringFunctions.IndexOfInCode(lineText, "(Of ", 0, false, true, false);
            if (ofPos > -1)
            {
                int closePos = BracketHelper.FindMatchingClose(lineText, ofPos, BracketType.Round);
                if (closePos > -1)
                    return lineText.Substring(ofPos, 1 + closePos - ofPos);
            }
            return "";
        }

        /// <summary>
        /// A Custom Event line also matches here, which is why IdentifyStatementType checks
        /// LineIsCustomEventDeclaration first.
        /// </summary>
        internal static bool LineIsEventDeclaration(string lineText)
        {
            if (StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Event + " ", 0, false, false, false) > -1)
                return true;
            return false;
        }

        internal static bool LineIsCustomEventDeclaration(string lineText)
        {
            if (StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Custom + " " + Keywords.Event + " ", 0) > -1)
                return true;
            return false;
        }

        /// <summary>
        /// Splits the trimmed text before the first '(' on spaces and returns the word after the
        /// first Function or Sub found at zero-based positions 1 to 3; otherwise it returns the
        /// word at position 5. 'Public Function Calc(x)' splits into 'Public', 'Function' and
        /// 'Calc', so the result is 'Calc'.
        /// </summary>
        internal static string GetMethodName(string lineText)
        {
            int parenPos = lineText.Trim().IndexOf('(');
            if (parenPos > -1)
            {
                string[] split = StringFunctions.SplitOutsideBrackets(lineText.Trim().Substring(0, parenPos), ' ', false);
                if (StringFunctions.EqualsIgnoreCase(split[1], Keywords.Function) || StringFunctions.EqualsIgnoreCase(split[1], Keywords.Sub))
                    return split[2];
                else if (StringFunctions.EqualsIgnoreCase(split[2], Keywords.Function) || StringFunctions.EqualsIgnoreCase(split[2], Keywords.Sub))
                    return split[3];
                else if (StringFunctions.EqualsIgnoreCase(split[3], Keywords.Function) || StringFunctions.EqualsIgnoreCase(split[3], Keywords.Sub))
                    return split[4];
                return split[5];
            }
            return "";
        }

        /// <summary>
        /// A Declare statement is recognised by the word DECLARE followed later by FUNCTION or SUB.
        /// IdentifyStatementType checks this before LineIsMethodHeader, so such a line is reported
        /// as an older-style API declaration rather than as a method header.
        /// </summary>
        private static bool LineIsDeclareStatement(string lineText)
        {
            int declarePos = StringFunctions.IndexOfWordChecked(lineText, "DECLARE", 0, false);
            if (declarePos > -1)
            {
                if (StringFunctions.IndexOfWordChecked(lineText, "FUNCTION", declarePos, false) > -1)
                    return true;
                if (StringFunctions.IndexOfWordChecked(lineText, "SUB", declarePos, false) > -1)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A method header contains Function, Sub, Property or Operator followed by a space, unless
        /// that keyword is followed by ' As'. 'Public Sub Run()' matches; 'Property As String' does
        /// not.
        /// </summary>
        internal static bool LineIsMethodHeader(string lineText)
        {
            if (StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Function + " ", 0) > -1 && StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Function + " " + Keywords.As, 0) == -1)
                return true;
            if (StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Sub + " ", 0) > -1 && StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Sub + " " + Keywords.As, 0) == -1)
                return true;
            if (StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Property + " ", 0) > -1 && StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Property + " " + Keywords.As, 0) == -1)
                return true;
            if (StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Operator + " ", 0) > -1 && StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Operator + " " + Keywords.As, 0) == -1)
                return true;
            return false;
        }

        /// <summary>
        /// Recognises a Set accessor line: 'Set' alone, 'Set(' or 'Set (' at the start, or Set
        /// preceded by Private, Friend, Protected or Protected Friend. A line that only contains
        /// the word Set elsewhere fails these start tests.
        /// </summary>
        internal static bool LineIsSetAccessor(string lineText)
        {
            if (StringFunctions.IndexOfWordChecked(lineText, Keywords.Set, 0, false) > -1)
            {
                string trimmed = lineText.Trim();
                if (StringFunctions.EqualsIgnoreCase(trimmed, Keywords.Set) || StringFunctions.StartsWithWord(trimmed, Keywords.Set + "(", true, false) || StringFunctions.StartsWithWord(trimmed, Keywords.Set + " (", true, false) || StringFunctions.StartsWith(trimmed, Keywords.Private + " " + Keywords.Set) || StringFunctions.StartsWith(trimmed, Keywords.Friend + " " + Keywords.Set) || StringFunctions.StartsWith(trimmed, Keywords.Protected + " " + Keywords.Set) || StringFunctions.StartsWith(trimmed, Keywords.Protected + " " + Keywords.Friend + " " + Keywords.Set))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Decides whether name is used as a plain value on the line. With skipQueries, any line
        /// containing From or Aggregate returns false at once. Each occurrence is examined in turn.
        /// Occurrences followed by '(' or '[' are skipped, and so are member accesses, cast
        /// targets, and names after New, Return, Of, As, Is or IsNot. The first remaining
        /// occurrence makes the result true.
        /// </summary>
        internal static bool LineReferencesName(string lineText, string name, bool skipQueries)
        {
            if (skipQueries)
            {
                if (StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.From, 0, false, false, false) > -1 || StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Aggregate, 0, false, false, false) > -1)
                    return false;
            }

            int namePos = -1;
            while ((namePos = StringFunctions.IndexOfUnqualifiedWord(lineText, name, namePos + 1, false, false, false)) > -1)
            {
                int afterName = namePos + name.Length;
                // An occurrence that ends exactly at the end of the line has nothing after it, so
                // it counts as a reference.
                if (lineText.Length > afterName)
                {
                    char nextChar = StringFunctions.NextNonWhitespaceChar(lineText, namePos + name.Length);
                    if (nextChar == '(')
                    {
                        // When only 'ReDim' or 'ReDim Preserve' precedes the name, the occurrence
                        // counts as a reference even though '(' follows it.
                        string before = lineText.Substring(0, namePos).Trim();
                        if (StringFunctions.EqualsIgnoreCase(before, "ReDim") || StringFunctions.EqualsIgnoreCase(before, "ReDim Preserve"))
                            return true;
                    }

                    if (nextChar == '(' || nextChar == '[')
                        continue;

                    if (nextChar != '.' && !CSharpMethods.IsCastTargetType(lineText, name, namePos))
                    {
                        string previousWord = StringFunctions.LastWord(lineText.Substring(0, namePos));
                        // An occurrence at the start of the line counts without the previous-word
                        // test.
                        if (namePos <= 0 || !StringFunctions.EqualsIgnoreCase(previousWord, Keywords.New) && !StringFunctions.EqualsIgnoreCase(previousWord, Keywords.Return) && !StringFunctions.EqualsIgnoreCase(previousWord, Keywords.Of) && !StringFunctions.EqualsIgnoreCase(previousWord, Keywords.As) && !StringFunctions.EqualsIgnoreCase(previousWord, Keywords.IsNot) && !StringFunctions.EqualsIgnoreCase(previousWord, Keywords.Is))
                            return true;
                    }
                }
                else
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when the line starts with name and, once all whitespace is removed, name is
        /// followed directly by '=', '+=', '-=', '/=', '*=' or '&amp;='. 'x  +=  1' becomes 'x+=1'
        /// and qualifies. For name 'x', 'xy = 1' does not qualify, because 'xy=1' does not start
        /// with 'x='.
        /// </summary>
        internal static bool LineAssignsName(string lineText, string name)
        {
            if (lineText.IndexOf('=') == -1)
                return false;

            if (StringFunctions.StartsWith(lineText.TrimStart(), name))
            {
                string compact = Extensions.RemoveWhiteSpace(lineText);
                if (StringFunctions.StartsWith(compact, name + "=") || StringFunctions.StartsWith(compact, name + "+=") || StringFunctions.StartsWith(compact, name + "-=") || StringFunctions.StartsWith(compact, name + "/=") || StringFunctions.StartsWith(compact, name + "*=") || StringFunctions.StartsWith(compact, name + "&="))
                    return true;
            }
            return false;
        }

        internal static bool LineIsShared(string lineText)
        {
            return StringFunctions.IndexOfWordChecked(lineText, Keywords.Shared, 0, false) > -1;
        }

        /// <summary>
        /// Decides whether a type name means the VB Collection type. This is true for a bare
        /// 'Collection', unless that name matches the System.Collections.ObjectModel type or a type
        /// named Collection exists. It is also true for names ending in 'VisualBasic.Collection' or
        /// 'VB6.Collection', and for exactly 'Collection&lt;object&gt;'.
        /// </summary>
        internal static bool TypeIsVBCollection(string typeName)
        {
            if (StringFunctions.EndsWithWord(typeName, "Collection", true, false))
            {
                if (typeName.IndexOf('.') == -1 && StringFunctions.EqualsIgnoreCase(typeName, "Collection"))
                {
                    if (TypeInference.TypeNamesMatch("Collection", "System.Collections.ObjectModel.Collection"))
                        return false;
                    if (TypeMembers.TypeExists("Collection"))
                        return false;
                    return true;
                }
                if (StringFunctions.EndsWithWord(typeName, "VisualBasic.Collection", true, false) || StringFunctions.EndsWithWord(typeName, "VB6.Collection", true, false))
                    return true;
            }
            if (typeName == "Collection<object>")
                return true;
            return false;
        }

        /// <summary>
        /// Looks backward from pos for a '#', then forward for the next '#'. pos is inside a date
        /// literal when the text between them contains only digits, spaces, '-', '/', ':' and the
        /// letters a, p and m in either case.
        /// </summary>
        internal static bool PositionIsInsideDateLiteral(string lineText, int pos)
        {
            int startPos = lineText.LastIndexOf('#', pos);
            if (startPos > -1)
            {
                int endPos = lineText.IndexOf('#', startPos + 1);
                if (endPos > startPos && IsDateLiteralText(lineText.Substring(startPos + 1, endPos - startPos - 1)))
                    return true;
            }
            return false;
        }

        internal static bool IsDateLiteralText(string text)
        {
            return !StringFunctions.ContainsCharNotIn(text, "0123456789 -/:aApPmM");
        }

        /// <summary>
        /// Splits an event declaration into its name and either a handler type or a delegate type.
        /// When there is no As clause, or As appears only inside the parameter list,
        /// handlerTypeName is the name plus 'EventHandler', so 'Event Changed(x As Integer)' gives
        /// 'ChangedEventHandler'. For 'Event E As EventHandler(Of T)', delegateTypeName is
        /// 'EventHandler' and typeArguments is '(Of T)'.
        /// </summary>
        internal static void ParseEventDeclaration(string lineText, out string eventName, out string handlerTypeName, out string delegateTypeName, out string typeArguments)
        {
            int parenPos = lineText.IndexOf('(');
            int asPos = StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.As, 0, false, false, false);
            if (parenPos > -1 && asPos > parenPos)
                asPos = -1;

            if (asPos == -1)
            {
                int eventPos = StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Event, 0, false, false, false);
                // The name starts one space after Event and runs to '(' or to the end of the line.
                int nameStart = eventPos + Keywords.Event.Length + 1;
                if (parenPos == -1)
                    eventName = lineText.Substring(nameStart).Trim();
                else
                    eventName = lineText.Substring(nameStart, parenPos - nameStart).Trim();
                handlerTypeName = eventName + "EventHandler";
                delegateTypeName = "";
                typeArguments = "";
                return;
            }

            handlerTypeName = "";
            int typeStart = asPos + Keywords.As.Length;
            delegateTypeName = IdentifierHelper.GetLeadingQualifiedIdentifier(lineText.Substring(typeStart).Trim());
            // The event name is the last word before As.
            eventName = StringFunctions.LastWord(lineText.Substring(0, asPos)).Trim();
            // The delegate type is located again after As to find where it ends, so that a
            // following '(Of ...)' group can be taken as its type arguments.
            int typePos = Extensions.IndexOfOrdinal(lineText, delegateTypeName, typeStart);
            int afterType = typePos + delegateTypeName.Length;
            if (afterType < lineText.Length && StringFunctions.StartsWith(lineText.Substring(afterType).TrimStart(), "(Of "))
            {
                int openPos = lineText.IndexOf('(', afterType);
                int closePos = BracketHelper.FindMatchingClose(lineText, openPos, BracketType.Round);
                typeArguments = lineText.Substring(openPos, 1 + closePos - openPos);
                return;
            }
            typeArguments = "";
        }

        /// <summary>
        /// Returns the parameter name that ParameterListParser reports for the contents of the
        /// first round-bracket pair, or an empty string when the line has no '('.
        /// </summary>
        internal static string GetFirstParameterName(string lineText)
        {
            int parenPos = lineText.IndexOf('(');
            if (parenPos > -1)
            {
                string modifiers, parameterName, typeName, defaultValue, attributes;
                bool isByRef, isOptional, isParamArray;
                string extra;
                ParameterListParser.ParseParameter(BracketHelper.GetBracketContents(lineText, parenPos, BracketType.Round), false, out modifiers, out parameterName, out typeName, out defaultValue, out isByRef, out isOptional, out attributes, out isParamArray, "", out extra);
                return parameterName;
            }
            return "";
        }

        internal static bool LineIsConstructor(string lineText)
        {
            return StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Sub + " " + Keywords.New, 0) > -1;
        }

        /// <summary>
        /// Returns the loop variable of 'For Each x In items'. The result is empty when the
        /// variable is declared with As before In, as in 'For Each x As Integer In items'.
        /// </summary>
        internal static string GetForEachVariableName(string lineText)
        {
            int forEachPos = StringFunctions.IndexOfInCode(lineText, Keywords.For + " " + Keywords.Each + " ", 0);
            // The offset skips 'For', 'Each' and the two spaces after them.
            string variableName = IdentifierHelper.GetLeadingIdentifier(lineText.Substring(forEachPos + Keywords.For.Length + Keywords.Each.Length + 2));
            int inPos = StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.In, forEachPos, false, false, false);
            int asPos = StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.As, forEachPos, false, false, false);
            if (asPos > forEachPos && asPos < inPos)
                return "";
            return variableName;
        }

        /// <summary>
        /// Tests for the leading modifier in a fixed order. Protected Friend must be tested before
        /// Protected, or it would be reported as Protected alone. Dim is returned as the keyword
        /// itself and the others are capitalised. A line with no modifier gives an empty string.
        /// </summary>
        internal static string GetAccessModifier(string lineText)
        {
            string trimmed = lineText.Trim();
            if (StringFunctions.StartsWith(trimmed, Keywords.Dim))
                return Keywords.Dim;
            if (StringFunctions.StartsWith(trimmed, Keywords.Private))
                return StringFunctions.CapitalizeFirst(Keywords.Private);
            if (StringFunctions.StartsWith(trimmed, Keywords.Public))
                return StringFunctions.CapitalizeFirst(Keywords.Public);
            if (StringFunctions.StartsWith(trimmed, Keywords.Friend))
                return StringFunctions.CapitalizeFirst(Keywords.Friend);
            if (StringFunctions.StartsWith(trimmed, Keywords.Protected + " " + Keywords.Friend))
                return StringFunctions.CapitalizeFirst(Keywords.Protected) + " " + StringFunctions.CapitalizeFirst(Keywords.Friend);
            if (StringFunctions.StartsWith(trimmed, Keywords.Protected))
                return StringFunctions.CapitalizeFirst(Keywords.Protected);
            return "";
        }

        /// <summary>
        /// Matches an Out attribute written as '[OUT]' or '[OUT()]' (compared ignoring case), or
        /// text ending in 'INTEROPSERVICES.OUT]' or 'INTEROPSERVICES.OUT()]'.
        /// </summary>
        internal static bool IsOutAttribute(string attributeText)
        {
            if (attributeText.Length > 0 && StringFunctions.IndexOfInCode(attributeText, "OUT", 0, true, false, false) > -1)
            {
                if (StringFunctions.EqualsIgnoreCase(attributeText, "[OUT()]") || StringFunctions.EqualsIgnoreCase(attributeText, "[OUT]") || StringFunctions.EndsWithWord(attributeText, "INTEROPSERVICES.OUT()]", true, false) || StringFunctions.EndsWithWord(attributeText, "INTEROPSERVICES.OUT]", true, false))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True for the five type-header kinds that IdentifyStatementType returns for Class,
        /// Structure, Module, Interface and Enum lines.
        /// </summary>
        internal static bool IsTypeHeader(DeclarationType statementType)
        {
            DeclarationType localp0 = statementType;
            switch (localp0)
            {
                case DeclarationType.ClassHeader:
                case DeclarationType.StructureHeader:
                case DeclarationType.ModuleHeader:
                case DeclarationType.InterfaceHeader:
                case DeclarationType.EnumHeader:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Recognises control-array types by their last member name; only the listed names count.
        /// The ordinal 'Array' suffix test skips the lookup for every other name.
        /// </summary>
        internal static bool LineIsVBArrayDeclaration(string typeName)
        {
            if (Extensions.EndsWithOrdinal(typeName, "Array"))
            {
                typeName = GlobalMembers.GetLastMemberName(typeName);
                string temp = typeName;
                switch (temp)
                {
                    case "ButtonArray":
                    case "CheckBoxArray":
                    case "CheckedListBoxArray":
                    case "ComboBoxArray":
                    case "DirListBoxArray":
                    case "DriveListBoxArray":
                    case "FileListBoxArray":
                    case "GroupBoxArray":
                    case "HScrollBarArray":
                    case "LabelArray":
                    case "ListBoxArray":
                    case "MenuItemArray":
                    case "PanelArray":
                    case "PictureBoxArray":
                    case "RadioButtonArray":
                    case "TabControlArray":
                    case "TextBoxArray":
                    case "TimerArray":
                    case "VScrollBarArray":
                        return true;
                }
            }
            return false;
        }

        internal static string GetClassHeaderClassName(string lineText)
        {
            int ret = StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Class, 0, false, false, false) + Keywords.Class.Length + 1;
            return IdentifierHelper.GetLeadingIdentifier(lineText.Substring(ret));
        }

        internal static string GetModuleHeaderModuleName(string lineText)
        {
            int ret = StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Module, 0, false, false, false) + Keywords.Module.Length + 1;
            return IdentifierHelper.GetLeadingIdentifier(lineText.Substring(ret));
        }

        /// <summary>
        /// This check and IsForEachVariable search from the line after index through
        /// CSharpMethods.FindLine, for 'Catch name' and 'For Each name' respectively.
        /// </summary>
        internal static bool IsCatchVariable(string name, List<string> lines, int index)
        {
            int foundIndex;
            return CSharpMethods.FindLine(lines, Keywords.Catch + " " + name, DimConversionTypes.Local, index + 1, false, true, out foundIndex, Keywords.Catch + " " + name + " " + Keywords.As);
        }

        internal static bool IsForEachVariable(string name, List<string> lines, int index)
        {
            int foundIndex;
            return CSharpMethods.FindLine(lines, Keywords.For + " " + Keywords.Each + " " + name, DimConversionTypes.Local, index + 1, false, false, out foundIndex, "");
        }

        /// <summary>
        /// Decides whether a code fragment is a bare method body rather than a set of members or
        /// types, walking its lines until one decides. Blank lines, comment lines and directives
        /// other than #define are passed over. An attribute, a non-Dim access modifier, a Shared,
        /// ReadOnly or Shadows field, or any declaration or header returns false. A block start or
        /// a string continuation returns true, and a fragment with no deciding line also counts as
        /// a body.
        /// </summary>
        internal static bool IsMethodBodySnippet(string code)
        {
            List<string> lines = new List<string>();
            lines.AddRange(StringFunctions.SplitLines(code));
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].TrimEnd('\r').Trim();
                if (line.Length != 0)
                {
                    if (line[0] == '#')
                    {
                        if (Extensions.StartsWithOrdinal(line, "#define"))
                            return false;
                    }
                    else
                    {
                        // A line starting with '<' is an attribute, so the fragment is not treated
                        // as a body.
                        if (line[0] == '<')
                            return false;

                        if (!Extensions.StartsWithOrdinal(line, "//"))
                        {
                            string accessModifier = GetAccessModifier(line);
                            // GetAccessModifier also returns Dim, but a Dim line can appear inside
                            // a body, so only the other modifiers reject the fragment.
                            if (accessModifier.Length > 0 && !StringFunctions.EqualsIgnoreCase(accessModifier, Keywords.Dim))
                                return false;

                            // The block-start test runs before classification, so the first line
                            // that opens a block makes the whole fragment a body, whatever later
                            // lines contain.
                            if (CSharpMethods.IsBlockStart(line, true))
                                return true;

                            string lineNumber;
                            GlobalMembers.SplitTrailingComment(ref line, out lineNumber);
                            // accessModifier is passed through, so a Dim line that matches no
                            // header is classified as FieldDeclaration and then checked for
                            // Shared, ReadOnly and Shadows.
                            DeclarationType statementType = IdentifyStatementType(line, accessModifier, lines, i, false);
                            if (statementType == DeclarationType.FieldDeclaration)
                            {
                                if (StringFunctions.IndexOfWordChecked(line, Keywords.Shared, 0, false) > -1)
                                    return false;
                                if (StringFunctions.IndexOfWordChecked(line, Keywords.ReadOnly, 0, false) > -1)
                                    return false;
                                if (StringFunctions.IndexOfWordChecked(line, Keywords.Shadows, 0, false) > -1)
                                    return false;
                            }
                            else
                            {
                                if (statementType == DeclarationType.PreservedMultilineStringFieldInitializer)
                                    return true;
                                // Any other recognised statement kind, such as a header, Namespace
                                // or Imports line, means the fragment holds declarations.
                                if (statementType != DeclarationType.Other)
                                    return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        internal static string GetEnumHeaderEnumName(string lineText)
        {
            int ret = StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Enum, 0, false, false, false) + Keywords.Enum.Length + 1;
            return IdentifierHelper.GetLeadingIdentifier(lineText.Substring(ret));
        }

        /// <summary>
        /// Detects an assignment to an indexed element, such as 'a(i) = 5' or 'a(i) += 5', where
        /// name stands at namePos. The qualified expression ending at the name must start the line.
        /// The bracket group after the name is then found, and the operator right after its closing
        /// bracket decides the result.
        /// </summary>
        internal static bool TryGetIndexerAssignment(string lineText, string name, int namePos, out string value, out string assignmentOperator)
        {
            value = "";
            assignmentOperator = "";
            if (lineText.IndexOf('=') == -1)
                return false;

            string qualifiedName = GlobalMembers.GetLastExpression(lineText, namePos + name.Length, OperatorPrecedence.None);
            // namePos minus the length of the extra qualifier is where the qualified expression
            // starts; only whitespace may come before that point.
            if (lineText.Substring(0, namePos - (qualifiedName.Length - name.Length)).Trim().Length == 0)
            {
                string ignored;
                int openPos = GlobalMembers.GetInitializerStartIndex(lineText, namePos, name, out ignored);
                if (openPos == -1)
                    return false;

                int closePos = BracketHelper.FindMatchingClose(lineText, openPos, BracketType.Round);
                if (closePos > -1)
                {
                    string rest = lineText.Substring(closePos + 1).TrimStart();
                    // '=' is tested first, so a plain '=' directly after the bracket is chosen
                    // over the compound forms.
                    if (Extensions.StartsWith(rest, '='))
                        assignmentOperator = "=";
                    else if (Extensions.StartsWithOrdinal(rest, "+="))
                        assignmentOperator = "+=";
                    else if (Extensions.StartsWithOrdinal(rest, "-="))
                        assignmentOperator = "-=";
                    else if (Extensions.StartsWithOrdinal(rest, "*="))
                        assignmentOperator = "*=";
                    else if (Extensions.StartsWithOrdinal(rest, "/="))
                        assignmentOperator = "/=";

                    if (assignmentOperator.Length > 0)
                    {
                        // The operator is searched for again after the bracket to find where the
                        // value starts, so for 'a(i) += 5' the value is '5'.
                        int operatorPos = Extensions.IndexOfOrdinal(lineText, assignmentOperator, closePos + 1);
                        value = lineText.Substring(operatorPos + assignmentOperator.Length).Trim();
                        return true;
                    }
                }
            }
            return false;
        }

        //returns the end of the expression starting at the given position
        internal static void NotInStringFindNext(string lineText, int startPos, out bool foundEnd, out bool followedByIsNot, out int endPos)
        {
            followedByIsNot = false;
            foundEnd = false;
            endPos = -1;
            // Scans from startPos for characters in startArray, ignoring any inside quotes. A '('
            // or '[' is skipped to its matching close, and any other listed character ends the
            // expression just before it. If a skipped group closes at the last character, that
            // character is the end. An unmatched bracket returns with foundEnd false.
            int startingPos = startPos - 1;
            int lastPos = startingPos;

            // The loop stops when no listed character remains, leaving foundEnd false and endPos
            // -1. For example, starting at 0 in 'f(a, b) & c', the group '(a, b)' is skipped and
            // '&' at 8 gives endPos 7.
            while (lineText.Length > lastPos + 1 && (startingPos = lineText.IndexOfAny(startArray, lastPos + 1)) > lastPos)
            {
                if (StringFunctions.IsInsideQuotes(lineText, startingPos))
                {
                    lastPos = startingPos;
                }
                else
                {
                    //usually matching parens, brackets
                    char found_ch = lineText[startingPos];
                    switch (found_ch)
                    {
                        case '(':
                        case '[':
                            {
                                if (found_ch == '(')
                                {
                                    startingPos = BracketHelper.FindMatchingClose(lineText, startingPos, BracketType.Round);
                                    if (startingPos == -1)
                                        return;
                                    // followedByIsNot is set when IsNot follows any skipped round
                                    // group, and it stays set even if later groups are not
                                    // followed by IsNot.
                                    if (StringFunctions.StartsWith(lineText.Substring(startingPos + 1).Trim(), Keywords.IsNot))
                                        followedByIsNot = true;
                                }
                                else if (found_ch == '[')
                                {
                                    startingPos = BracketHelper.FindMatchingClose(lineText, startingPos, BracketType.Square);
                                    if (startingPos == -1)
                                        return;
                                }
                                if (startingPos == lineText.Length - 1)
                                {
                                    foundEnd = true;
                                    endPos = startingPos;
                                    return;
                                }
                                lastPos = startingPos;
                                break;
                            }
                        default:
                            {
                                foundEnd = true;
                                endPos = startingPos - 1;
                                return;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Translates a VB MsgBox style value into argument text for MessageBox.Show. '|' is turned
        /// into '+' and the flags are split on '+'. Each part is reduced to its last dotted segment
        /// and sorted into buttons, icon, default-button and options parts; any unknown part makes
        /// the whole result empty. Buttons default to MessageBoxButtons.OK.
        /// </summary>
        internal static string GetResultForMessageBoxType(string flags)
        {
            string fixedPart = "";
            string optButtonPart = "";
            string defaultPart = "";
            string modalPart = "";

            StringFunctions.ReplaceWord(ref flags, "|", "+", true);
            // 'MsgBoxStyle.YesNo | MsgBoxStyle.Question' becomes two parts whose last segments,
            // YESNO and QUESTION after ToUpper, fill the buttons part and the icon part.
            string[] max = StringFunctions.SplitOutsideBrackets(flags, '+', false);

            for (int i = 0; i <= max.Length - 1; i++)
            {
                int idxlast = max[i].LastIndexOf('.');
                string lastword;
                if (idxlast == -1)
                    lastword = max[i].Trim();
                else
                    lastword = max[i].Substring(idxlast + 1).Trim();

                // Each name is accepted with or without the 'VB' prefix, and matching ignores case
                // because of ToUpper.
                switch (lastword.ToUpper())
                {
                    //buttons
                    case "ABORTRETRYIGNORE":
                    case "VBABORTRETRYIGNORE":
                        fixedPart += "MessageBoxButtons.AbortRetryIgnore + ";
                        break;
                    case "OKONLY":
                    case "VBOKONLY":
                        fixedPart += "MessageBoxButtons.OK + ";
                        break;
                    case "OKCANCEL":
                    case "VBOKCANCEL":
                        fixedPart += "MessageBoxButtons.OKCancel + ";
                        break;
                    case "YESNO":
                    case "VBYESNO":
                        fixedPart += "MessageBoxButtons.YesNo + ";
                        break;
                    case "YESNOCANCEL":
                    case "VBYESNOCANCEL":
                        fixedPart += "MessageBoxButtons.YesNoCancel + ";
                        break;
                    case "RETRYCANCEL":
                    case "VBRETRYCANCEL":
                        fixedPart += "MessageBoxButtons.RetryCancel + ";
                        break;
                    //icons
                    case "CRITICAL":
                    case "VBCRITICAL":
                        optButtonPart += "MessageBoxIcon.Error + ";
                        break;
                    case "QUESTION":
                    case "VBQUESTION":
                        optButtonPart += "MessageBoxIcon.Question + ";
                        break;
                    case "EXCLAMATION":
                    case "VBEXCLAMATION":
                        optButtonPart += "MessageBoxIcon.Exclamation + ";
                        break;
                    case "INFORMATION":
                    case "VBINFORMATION":
                        optButtonPart += "MessageBoxIcon.Information + ";
                        break;
                    //defaultbuttons
                    case "DEFAULTBUTTON1":
                    case "VBDEFAULTBUTTON1":
                        defaultPart += "MessageBoxDefaultButton.Button1 + ";
                        break;
                    case "DEFAULTBUTTON2":
                    case "VBDEFAULTBUTTON2":
                        defaultPart += "MessageBoxDefaultButton.Button2 + ";
                        break;
                    case "DEFAULTBUTTON3":
                    case "VBDEFAULTBUTTON3":
                        defaultPart += "MessageBoxDefaultButton.Button3 + ";
                        break;
                    //modals
                    case "MSGBOXRTLREADING":
                    case "VBMSGBOXRTLREADING":
                        modalPart += "MessageBoxOptions.RtlReading + ";
                        break;
                    case "MSGBOXRIGHT":
                    case "VBMSGBOXRIGHT":
                        modalPart += "MessageBoxOptions.RightAlign + ";
                        break;
                    default:
                        // A part that is not a known style name, including a bare number, stops
                        // the translation with an empty result.
                        return "";
                }
            }
            // Each part collects names joined by ' + ', and TrimEnd removes the trailing
            // separator. YesNo with Question gives 'MessageBoxButtons.YesNo,
            // MessageBoxIcon.Question'.
            string result = fixedPart.TrimEnd(new char[] { ' ', '+' });
            if (result.Length == 0)
            {
                result = "MessageBoxButtons.OK";
            }
            if (optButtonPart.Length > 0)
            {
                result = result + ", " + optButtonPart.TrimEnd(new char[] { ' ', '+' });
            }
            if (defaultPart.Length > 0)
            {
                // MessageBox.Show takes the default button after the icon, so a placeholder icon
                // keeps the arguments in position. DefaultButton2 alone gives
                // 'MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button2'.
                if (optButtonPart.Length == 0)
                    result += ", MessageBoxIcon.None";
                result = result + ", " + defaultPart.TrimEnd(new char[] { ' ', '+' });
            }

            if (modalPart.Length > 0)
                result = result + ", " + modalPart.TrimEnd(new char[] { ' ', '+' });

            return result;
        }

        /// <summary>
        /// Decides whether the '=' at idx is an assignment. Lines starting with '#' always count.
        /// An '=' that is part of a multi-character operator does not, nor does one that names a
        /// query range variable, an initializer member or a lambda target. Inside round brackets an
        /// '=' counts, except within the outer brackets of a For or Using line. Otherwise a Return
        /// line, or any idx other than firstEqualsPos, gives true.
        /// </summary>
        internal static bool EqualsSignIsAssignment(string lineText, int idx, int firstEqualsPos)
        {
            if (Extensions.StartsWith(lineText.TrimStart(), '#'))
                return true;

            if (idx + 1 < lineText.Length)
            {
                // An '=' followed by '>', '=' or '<' is part of a two-character operator.
                if (lineText[idx + 1] == '>') return false;
                if (lineText[idx + 1] == '=') return false;
                if (lineText[idx + 1] == '<') return false;
            }

            if (idx - 1 > -1)
            {
                char op1 = lineText[idx - 1];
                // An '=' preceded by one of these characters belongs to an operator such as '<=',
                // '+=' or ':='.
                switch (op1)
                {
                    case '!':
                    case '<':
                    case '>':
                    case '+':
                    case '-':
                    case '*':
                    case '/':
                    case '^':
                    case '%':
                    case ':':
                        return false;
                }
                // An '=' written between two single quotes is not an operator.
                if (idx - 1 == Extensions.IndexOfOrdinal(lineText, "'='", idx - 1))
                    return false;
            }

            //query expressions
            if (StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.From, 0) > -1 || StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Aggregate, 0) > -1)
            {
                // In query lines, the '=' in 'Into g = Group' is not an assignment.
                if (IdentifierHelper.GetLeadingQualifiedIdentifier(lineText.Substring(idx + 1)) == "Group")
                    return false;

                string rangeVariable = IdentifierHelper.GetTrailingQualifiedIdentifier(lineText.Substring(0, idx));
                if (rangeVariable.Length > 0)
                {
                    int rangeVariablePos = Extensions.LastIndexOfOrdinal(lineText, rangeVariable, idx);
                    if (rangeVariablePos > -1)
                    {
                        // A name preceded by ',' or by Let, By, Select or Into is a range
                        // variable, as in 'Let total = x * 2', so its '=' is not an assignment.
                        if (Extensions.EndsWith(lineText.Substring(0, rangeVariablePos).TrimEnd(), ','))
                            return false;

                        string queryKeyword = IdentifierHelper.GetTrailingQualifiedIdentifier(lineText.Substring(0, rangeVariablePos));
                        if (StringFunctions.EqualsIgnoreCase(queryKeyword, "Let") || StringFunctions.EqualsIgnoreCase(queryKeyword, "By") || StringFunctions.EqualsIgnoreCase(queryKeyword, "Select") || StringFunctions.EqualsIgnoreCase(queryKeyword, "Into"))
                            return false;
                    }
                }
            }

            //object initializers: {.x = 10, .y = 20}
            if (BracketHelper.IsInsideBrackets(lineText, idx, BracketType.Curly))
            {
                // The '.member' must follow '{', ',' or Key, as in '{Key .Id = 1}', for its '=' to
                // be treated as an initializer and not an assignment.
                string memberName = IdentifierHelper.GetTrailingQualifiedIdentifier(lineText.Substring(0, idx));
                if (memberName.Length > 0 && memberName[0] == '.')
                {
                    int memberPos = Extensions.LastIndexOfOrdinal(lineText, memberName, idx);
                    if (memberPos > 0)
                    {
                        char before = StringFunctions.PreviousNonWhitespaceChar(lineText, memberPos - 1);
                        if (before == '{' || before == ',')
                            return false;
                        if (StringFunctions.EndsWith(lineText.Substring(0, memberPos).TrimEnd(), "Key"))
                            return false;
                    }
                }
            }

            // If the identifier before the '=' is directly preceded by '=>', the '=' is not an
            // assignment.
            string target = IdentifierHelper.GetTrailingQualifiedIdentifier(lineText.Substring(0, idx));
            if (target.Length > 0)
            {
                int targetPos = Extensions.LastIndexOfOrdinal(lineText, target, idx);
                if (Extensions.EndsWithOrdinal(lineText.Substring(0, targetPos).TrimEnd(), "=>"))
                    return false;
            }

            if (BracketHelper.IsInsideBrackets(lineText, idx, BracketType.Round))
            {
                // For a For or Using line, the first round-bracket pair is removed and the test is
                // repeated at idx - 1, which is the '=' position in the shortened text. An '='
                // inside only that outer pair is not an assignment; one in a nested pair goes on
                // to the checks below.
                if (StringFunctions.StartsWith(lineText.TrimStart(), Keywords.For) || StringFunctions.StartsWith(lineText.TrimStart(), Keywords.Using))
                {
                    int openPos = lineText.IndexOf('(');
                    int closePos = BracketHelper.FindMatchingClose(lineText, openPos, BracketType.Round);
                    string withoutParens = lineText.Remove(closePos, 1);
                    withoutParens = withoutParens.Remove(openPos, 1);
                    int adjustedPos = idx - 1;
                    if (!BracketHelper.IsInsideBrackets(withoutParens, adjustedPos, BracketType.Round))
                        return false;
                }
                else
                    return true;
            }

            if (StringFunctions.StartsWith(lineText.TrimStart(), Keywords.Return + " "))
                return true;

            // Any '=' other than the one at firstEqualsPos is an assignment; the one at
            // firstEqualsPos falls through to false.
            if (idx != firstEqualsPos)
                return true;

            return false;
        }

        /// <summary>
        /// Looks for MyBase.New, then Me.New, then MyClass.New, and stops at the first form found.
        /// Only the out position for the found form holds a match; forms not searched keep -1, and
        /// all three are -1 when the result is false.
        /// </summary>
        internal static bool LineCallsConstructor(string lineText, out int myBasePos, out int mePos, out int myClassPos)
        {
            myBasePos = -1;
            mePos = -1;
            myClassPos = -1;
            if ((myBasePos = StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.MyBase + "." + Keywords.New, 0)) <= -1)
            {
                if ((mePos = StringFunctions.IndexOfUnqualifiedWord(lineText, Keywords.Me + "." + Keywords.New, 0)) <= -1)
                {
                    return (myClassPos = StringFunctions.IndexOfUnqualifiedWord(lineText, "MyClass." + Keywords.New, 0)) > -1;
                }
            }

            return true;
        }

        /// <summary>
        /// Overload for callers that need only the yes-or-no answer.
        /// </summary>
        internal static bool LineCallsConstructor(string lineText)
        {
            int myBasePos, mePos, myClassPos;
            return LineCallsConstructor(lineText, out myBasePos, out mePos, out myClassPos);
        }

        /// <summary>
        /// Classifies an argument passed to a ByRef parameter to decide whether the call needs a
        /// temporary variable. Literals, constants, base references, Array and AddressOf
        /// expressions, function calls, casts, indexed elements and non-variable members are all
        /// flagged. Outside Do While and switch blocks, a flagged argument gets needsTemporary.
        /// Inside those blocks a warning or note is logged instead.
        /// </summary>
        internal static void AnalyzeRefArgument(string lineText, string argument, out bool isMember, out bool needsTemporary, out bool needsWriteBack, out bool isArrayArgument, out ControlBlock blockType, bool includeConditions)
        {
            isMember = false;
            needsTemporary = false;
            needsWriteBack = false;
            isArrayArgument = false;
            bool isLiteral = false;
            bool isProperty = false;
            bool isFunctionCall = false;
            bool isConstant = false;
            bool isIndexed = false;
            bool isBaseReference = false;
            bool isAddressOf = false;

            blockType = GlobalMembers.GetBlockType(lineText, includeConditions);
            // An argument is a literal when it is a number or a value that SharedHelpers
            // recognises.
            isLiteral = NumberUtilities.IsNumber(argument) || SharedHelpers.IsValueRecognized(argument);

            if (!isLiteral)
            {
                if (IdentifierHelper.IsValidIdentifier(argument))
                {
                    // For a name GlobalVars knows as a variable, LocalExists sets isConstant and
                    // MyBase or base sets isBaseReference. Any other variable name gets no flag,
                    // so needsTemporary stays false.
                    if (GlobalVars.IsVariable(argument))
                    {
                        if (GlobalVars.LocalExists(argument))
                            isConstant = true;
                        else if (argument == Keywords.MyBase || argument == Keywords.Base)
                            isBaseReference = true;
                    }
                    else
                        isMember = CommonConverter.IsVbNamespaceMethodCall(argument, out isProperty);
                }
                else if (StringFunctions.StartsWithWord(argument, Keywords.AddressOf, false, true))
                    isAddressOf = true;
                else if (StringFunctions.StartsWith(argument, "Array"))
                    isArrayArgument = true;
                else if (argument.Length > 0 && argument[argument.Length - 1] == ')')
                {
                    // For an argument ending in ')', the text before the matching '(' is the
                    // callee. A group starting at position 0, such as '(x)', sets needsTemporary
                    // directly.
                    int openPos = BracketHelper.FindMatchingOpen(argument, argument.Length - 1, BracketType.Round);
                    if (openPos > -1)
                    {
                        if (openPos == 0)
                            needsTemporary = true;
                        else
                        {
                            string callee = argument.Substring(0, openPos);
                            // ToString, Convert.To… and the cast operators mark a function call;
                            // '.Item' marks an indexed element.
                            if (Extensions.EndsWithOrdinal(callee, ".ToString"))
                                isFunctionCall = true;
                            else if (Extensions.IndexOfOrdinal(callee, "Convert.To") > -1)
                                isFunctionCall = true;
                            else if (Extensions.EndsWithOrdinal(callee, ".Item"))
                                isIndexed = true;
                            else
                            {
                                foreach (string suffix in CSharpMethods.CastOperators)
                                {
                                    if (Extensions.EndsWithOrdinal(callee, suffix))
                                    {
                                        isFunctionCall = true;
                                        break;
                                    }
                                }

                                // Otherwise GlobalVars classifies the argument. For a dotted name
                                // not found there, the assembly types and then the project types
                                // are asked, and each of them can set all four flags.
                                if (!isFunctionCall)
                                {
                                    bool isKnown;
                                    bool found = GlobalVars.Classify(argument, out isKnown, out isFunctionCall, out isMember, out isProperty, out isIndexed);
                                    if (!found && argument.IndexOf('.') > -1)
                                    {
                                        found = FrameworkTypeInfo.AssemblyTypes.TryGetMemberInfo(argument, out isKnown, out isFunctionCall, out isMember, out isProperty, out isIndexed);
                                        if (!found)
                                            FrameworkTypeInfo.ProjectTypes.TryGetMemberInfo(argument, out isKnown, out isFunctionCall, out isMember, out isProperty, out isIndexed);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (isLiteral || isMember || isFunctionCall || isConstant || isIndexed || isBaseReference || isArrayArgument || isAddressOf)
            {
                // Inside a Do While or switch block no temporary is introduced; the message
                // depends on whether the argument is a property, an indexed element or something
                // else.
                if (blockType == ControlBlock.DoWhileBlock || blockType == ControlBlock.SwitchBlock)
                {
                    if (isProperty)
                        StatusList.AddAStatusMessage(ConversionErrorLogger.LogType.Warning, "In VB, the following line changed the value of the property " + argument + " as a side effect. It will need to be recoded since " + App.TargetLanguage + " does not allow passing properties as 'ref' arguments:");
                    else if (isIndexed)
                        StatusList.AddAStatusMessage(ConversionErrorLogger.LogType.Warning, "In VB, the following line changed the value of the indexed element " + argument + " as a side effect. It will need to be recoded since " + App.TargetLanguage + " does not allow passing indexed elements as 'ref' arguments:");
                    else
                        StatusList.AddAStatusMessage(ConversionNote.PassingConstantFunctionCallOrPropertyCallAsRefArg);
                }
                else
                    needsTemporary = true;

                // Write-back is needed only for properties and indexed elements, whose new value
                // must be stored back after the call through the temporary.
                if (needsTemporary)
                    needsWriteBack = isProperty || isIndexed;
            }
        }

        /// <summary>
        /// Returns the position of the ')' that closes the argument list opened at parenPos,
        /// extending over directly chained groups. For 'f(1)(2)' with parenPos 1, the result is 6.
        /// -1 is returned when parenPos is -1.
        /// </summary>
        internal static int EvaluateEndOfFunctionCallToSkipOver(string lineText, int parenPos)
        {
            if (parenPos == -1)
            {
                return -1;    //none found
            }

            int endOfArgsPos = BracketHelper.FindMatchingClose(lineText, parenPos, BracketType.Round);
            bool otherCase = true;
            while (otherCase)
            {
                if (lineText.Length > endOfArgsPos + 1)
                {
                    if (lineText[endOfArgsPos + 1] == '(')
                    {
                        endOfArgsPos = BracketHelper.FindMatchingClose(lineText, endOfArgsPos + 1, BracketType.Round);
                    }
                    else
                    {
                        otherCase = false;
                    }
                }
                else
                {
                    otherCase = false;
                }
            }
            return endOfArgsPos;
        }

        /// <summary>
        /// The six VB type characters. TryGetTypeFromTypeCharacter maps the same set to type names.
        /// </summary>
        internal static bool IsTypeCharacter(char c)
        {
            switch (c)
            {
                case '!':
                case '#':
                case '$':
                case '%':
                case '&':
                case '@':
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Only the last character is read, so 'count%' gives Integer. An empty name gives false
        /// and an empty type.
        /// </summary>
        internal static bool TryGetTypeFromTypeCharacter(string name, out string typeName)
        {
            if (name.Length == 0)
            {
                typeName = "";
                return false;
            }

            switch (name[name.Length - 1])
            {
                case '$':
                    typeName = "String";
                    return true;
                case '%':
                    typeName = "Integer";
                    return true;
                case '&':
                    typeName = "Long";
                    return true;
                case '#':
                    typeName = "Double";
                    return true;
                case '!':
                    typeName = "Single";
                    return true;
                case '@':
                    typeName = "Decimal";
                    return true;
                default:
                    typeName = "";
                    return false;
            }
        }

        /// <summary>
        /// Splits 'name As Type' on spaces outside brackets and takes the third piece as the type,
        /// so 'items As List(Of String)' gives 'items' and 'List(Of String)'. A lone name gets the
        /// type Object.
        /// </summary>
        internal static void SplitNameAndType(string declaration, out string name, out string typeName)
        {
            string[] split = StringFunctions.SplitOutsideBrackets(declaration, ' ', false);
            name = split[0].Trim();
            if (split.Length == 1)
            {
                typeName = StringFunctions.CapitalizeFirst(Keywords.Object);
                return;
            }
            typeName = split[2].Trim();
        }

        /// <summary>
        /// Maps the application kind to a Microsoft.VisualBasic.ApplicationServices base class; any
        /// kind other than the two listed falls back to ApplicationBase.
        /// </summary>
        internal static string GetApplicationBaseTypeName(BaseClassKind applicationType)
        {
            string result;
            switch (applicationType)
            {
                case BaseClassKind.WindowsFormBase:
                    result = "Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase";
                    break;
                case BaseClassKind.ConsoleBase:
                    result = "Microsoft.VisualBasic.ApplicationServices.ConsoleApplicationBase";
                    break;
                default:
                    result = "Microsoft.VisualBasic.ApplicationServices.ApplicationBase";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Expects the trimmed line to start with the Namespace keyword and returns the rest, so
        /// 'Namespace A.B' gives 'A.B'.
        /// </summary>
        internal static string GetNamespaceName(string lineText)
        {
            return lineText.Trim().Substring(Keywords.Namespace.Length).Trim();
        }

        /// <summary>
        /// Finds the delegate type of an event by trying these sources in order:
        /// CodeDetailsPass.GetEventHandlerType, the assembly types, the project types, a delegate
        /// matching the handler name, and finally System.EventHandler. The assembly and project
        /// lookups run only when typeName is known. An empty string from any lookup means not
        /// found.
        /// </summary>
        internal static string GetEventDelegateType(string typeName, int typeArgumentCount, string eventName, string handlerName)
        {
            string delegateType = CodeDetailsPass.GetEventHandlerType(typeName, typeArgumentCount, eventName);
            if (delegateType.Length > 0)
                return delegateType;

            if (typeName.Length > 0)
            {
                delegateType = FrameworkTypeInfo.AssemblyTypes.GetEventDelegateType(typeName, eventName);
                if (delegateType.Length > 0)
                    return delegateType;

                delegateType = FrameworkTypeInfo.ProjectTypes.GetEventDelegateType(typeName, eventName);
                if (delegateType.Length > 0)
                    return delegateType;
            }

            delegateType = CodeDetailsPass.FindMemberDelegateName(handlerName);
            if (delegateType.Length > 0)
                return delegateType;

            return DELEGATE_KEYWORD;
        }

        /// <summary>
        /// Works out the delegate type for an event handler. A Handles clause 'obj.Event' is tried
        /// first: obj's type is inferred (left empty for MyBase or base) and passed to
        /// GetEventDelegateType, and any result other than the fallback is returned. Otherwise the
        /// type is built from the last EventArgs type in the signature by replacing EventArgs with
        /// EventHandler, keeping the prefix and any '(Of ...)' arguments.
        /// </summary>
        internal static string GetEventHandlerType(bool fromParameterList, string signature, string handlerName, string handlesClause)
        {
            if (handlesClause.Length > 0)
            {
                int dotPos = handlesClause.LastIndexOf('.');
                if (dotPos > -1)
                {
                    string handledTypeArguments = "";
                    string eventName = handlesClause.Substring(dotPos + 1).Trim();
                    string objectName = handlesClause.Substring(0, dotPos);
                    string typeName;
                    if (objectName == Keywords.MyBase || objectName == Keywords.Base)
                        typeName = "";
                    else
                    {
                        string extra;
                        TypeInference.TryGetExpressionType(objectName, true, out typeName, out handledTypeArguments, out extra);
                    }

                    string delegateType = GetEventDelegateType(typeName, InstantCSharp.StaticVars.GetTypeArgumentCount(handledTypeArguments), eventName, handlerName);
                    if (delegateType != DELEGATE_KEYWORD)
                        return delegateType;
                }
            }

            int argsPos = -1;
            if (fromParameterList)
                argsPos = StringFunctions.LastIndexOfInCode(signature, Keywords.EventArgs + " ", signature.Length - 1, true, false);
            else
                argsPos = StringFunctions.LastIndexOfInCode(signature, Keywords.EventArgs, signature.Length - 1, true, false);

            if (argsPos == -1)
                return DELEGATE_KEYWORD;

            string prefix = "";
            string genericArguments = "";
            if (fromParameterList)
            {
                // With no comma before EventArgs, the prefix stays empty and the fallback is
                // returned.
                int commaPos = signature.LastIndexOf(',', argsPos);
                if (commaPos > 0)
                    prefix = signature.Substring(commaPos + 1, argsPos - commaPos - 1).Trim();
            }
            else
            {
                int spacePos = Extensions.LastIndexOfOrdinal(signature, " ", argsPos);
                if (spacePos > 0)
                {
                    // An '(Of T)' right after EventArgs is carried over, so 'e As DataEventArgs(Of
                    // T)' gives 'DataEventHandler(Of T)'.
                    if (Extensions.StartsWithOrdinal(signature.Substring(argsPos + Keywords.EventArgs.Length).TrimStart(), "(Of "))
                    {
                        int ofPos = Extensions.IndexOfOrdinal(signature, "(Of ", argsPos);
                        int closePos = BracketHelper.FindMatchingClose(signature, ofPos, BracketType.Round);
                        if (closePos > -1)
                            genericArguments = signature.Substring(ofPos, 1 + closePos - ofPos);
                    }
                    // The prefix is the text between the last space and EventArgs, so 'e As
                    // MouseEventArgs' gives 'MouseEventHandler'.
                    prefix = signature.Substring(spacePos + 1, argsPos - spacePos - 1).Trim();
                }
            }

            if (prefix.Length == 0)
                return DELEGATE_KEYWORD;

            return prefix + "EventHandler" + genericArguments;
        }

        /// <summary>
        /// True only when CommonConverter.IsEnumType accepts the type. For a nullable type, the
        /// angle-bracket argument is checked instead.
        /// </summary>
        internal static bool TypeIsValueType(string typeName, string typeArguments)
        {
            if (typeArguments.Length > 0 && TypeInference.IsNullableTypeName(typeName))
            {
                string innerType = BracketHelper.GetBracketContents(typeArguments, 0, BracketType.Angle).Trim();
                return CommonConverter.IsEnumType(innerType);
            }
            return CommonConverter.IsEnumType(typeName);
        }

        /// <summary>
        /// A primitive type other than String and Object, or a structure or enum of the converted
        /// code.
        /// </summary>
        internal static bool IsValueTypeName(string typeName)
        {
            // A primitive data type decides the result directly; only names that are not
            // primitives are looked up as structures or enums.
            PrimitiveType dataType = TypeInference.GetDataType(typeName);
            if (dataType != PrimitiveType.None)
                return dataType != PrimitiveType.String && dataType != PrimitiveType.Object;
            return CodeDetailsPass.IsStructure(typeName) || CodeDetailsPass.IsEnum(typeName);
        }

        /// <summary>
        /// True when the position is code: not inside a string or char literal and not at or after
        /// the line's comment marker.
        /// </summary>
        internal static bool IsOutsideOfStringOrComment(string lineText, int pos)
        {
            if (StringFunctions.IsInsideLiteral(lineText, pos))
                return false;
            int commentPos = GlobalMembers.GetCommentIndex(lineText);
            return commentPos == -1 || pos < commentPos;
        }

        /// <summary>
        /// Decides whether 'Await' at awaitPos is used as an operator. It must be followed by an
        /// identifier character, or by '(' whose contents start with 'new '. At the end of the
        /// line, or before any other symbol, it is not an operator.
        /// </summary>
        internal static bool IsAwaitOperator(string lineText, int awaitPos)
        {
            int afterAwait = awaitPos + "Await".Length;
            if (afterAwait < lineText.Length)
            {
                char nextChar = StringFunctions.NextNonWhitespaceChar(lineText, afterAwait);
                if (nextChar == '(')
                {
                    int parenPos = lineText.IndexOf('(', afterAwait);
                    if (parenPos + 1 < lineText.Length && Extensions.StartsWithOrdinal(lineText.Substring(parenPos + 1).TrimStart(), "new "))
                        return true;
                }
                else if (IdentifierHelper.IsIdentifierPart(nextChar))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the closing '&gt;' of the attribute block at openPos, continuing across further
        /// blocks that follow after whitespace. For '&lt;A&gt; &lt;B&gt; Sub F()' the result is 6,
        /// the '&gt;' of '&lt;B&gt;'. -1 means openPos was -1 or a block is unclosed.
        /// </summary>
        internal static int ClosingPosAfterAttributes(string lineText, int openPos)
        {
            if (openPos == -1)
                return -1;

            int closePos = BracketHelper.FindClosingAngleBracket(lineText, openPos);
            bool otherCase = true;
            while (otherCase)
            {
                if (closePos == -1)
                    return -1;

                if (lineText.Length > closePos + 1)
                {
                    if (StringFunctions.NextNonWhitespaceChar(lineText, closePos + 1) == '<')
                    {
                        int nextOpenPos = lineText.IndexOf('<', closePos + 1);
                        closePos = BracketHelper.FindClosingAngleBracket(lineText, nextOpenPos);
                    }
                    else
                    {
                        otherCase = false;
                    }
                }
                else
                {
                    otherCase = false;
                }
            }
            return closePos;
        }

        /// <summary>
        /// Shorter form that discards the line index, the value and the flag.
        /// </summary>
        internal static bool NextLineAssigns(List<string> lines, int index, string name)
        {
            int lineIndex;
            string value;
            bool hasBlankLinesBetween;

            return NextLineAssigns(lines, index, name, out lineIndex, out value, out hasBlankLinesBetween);
        }

        /// <summary>
        /// True when the next code line after index has the form 'name = value' and value does not
        /// itself refer to name. 'x = 5' gives value '5'; 'x = x + 1' fails. hasBlankLinesBetween
        /// is true when GetNextNonEmptyLineIndex from index + 1 returns an index earlier than that
        /// code line.
        /// </summary>
        internal static bool NextLineAssigns(List<string> lines, int index, string name, out int lineIndex, out string value, out bool hasBlankLinesBetween)
        {
            int nextIndex = GlobalMembers.GetNextCodeLineIndex(lines, index + 1);
            if (nextIndex > -1)
            {
                string nextLine = lines[nextIndex].Trim();
                // The prefix test is ordinal, so case must match. A longer name passes it, as 'xy
                // = 1' does for 'x', but then fails because the next non-space character is 'y',
                // not '='.
                if (Extensions.StartsWithOrdinal(nextLine, name))
                {
                    int nameLength = name.Length;
                    if (StringFunctions.NextNonWhitespaceChar(nextLine, nameLength) == '=')
                    {
                        int equalsPos = nextLine.IndexOf('=', nameLength);
                        string assignedValue = nextLine.Substring(equalsPos + 1);
                        string lineNumber;
                        // The trailing comment is split off before the self-reference test and is
                        // not included in value.
                        GlobalMembers.SplitTrailingComment(ref assignedValue, out lineNumber);
                        if (StringFunctions.IndexOfUnqualifiedWord(assignedValue, name, 0) == -1)
                        {
                            lineIndex = nextIndex;
                            value = assignedValue.Trim();
                            hasBlankLinesBetween = GlobalMembers.GetNextNonEmptyLineIndex(lines, index + 1) < nextIndex;
                            return true;
                        }
                    }
                }
            }

            lineIndex = -1;
            value = "";
            hasBlankLinesBetween = false;
            return false;
        }

        /// <summary>
        /// When the line contains '=', typeName is replaced by the initializer's inferred type
        /// name, or by Integer when none can be inferred. Without '=', typeName is left unchanged
        /// and equalsPos is -1.
        /// </summary>
        internal static void InferTypeFromInitializer(string lineText, ref string typeName, out int equalsPos)
        {
            equalsPos = lineText.IndexOf('=');
            if (equalsPos > -1)
            {
                string initializer = lineText.Substring(equalsPos + 1).Trim();
                typeName = TypeInference.GetExpressionTypeName(initializer, false);
                if (typeName.Length == 0)
                    typeName = "Integer";
            }
        }

        /// <summary>
        /// Recognises the Extension attribute. Any text containing CompilerServices.Extension
        /// matches. Otherwise, with whitespace removed, the block must be exactly Extension, start
        /// with 'Extension(' or 'Extension,', or end with 'Extension()' or ',Extension'.
        /// squareBrackets chooses between '[...]' and '&lt;...&gt;' delimiters, so
        /// '&lt;MyExtension&gt;' does not match.
        /// </summary>
        internal static bool IsExtensionAttribute(string attributeText, bool squareBrackets)
        {
            if (attributeText.Contains("CompilerServices.Extension"))
                return true;

            if (attributeText.Contains("Extension"))
            {
                string compact = Extensions.RemoveWhiteSpace(attributeText);
                if (squareBrackets)
                    return compact == "[Extension]" || Extensions.StartsWithOrdinal(compact, "[Extension()") || Extensions.StartsWithOrdinal(compact, "[Extension,") || Extensions.EndsWithOrdinal(compact, "Extension()]") || Extensions.EndsWithOrdinal(compact, ",Extension]");
                return compact == "<Extension>" || Extensions.StartsWithOrdinal(compact, "<Extension()") || Extensions.StartsWithOrdinal(compact, "<Extension,") || Extensions.EndsWithOrdinal(compact, "Extension()>") || Extensions.EndsWithOrdinal(compact, ",Extension>");
            }
            return false;
        }

        /// <summary>
        /// Returns the index just past a member reference at namePos, including generic arguments
        /// and a following argument list, and reports the generic arguments in typeArguments. With
        /// nameOnly, only the end of the name is returned. 'F(Of T)(x)' and 'F&lt;T&gt;(x)' end
        /// after '(x)'; 'F(Of T)' ends after its ')'; an unclosed generic list ends right after the
        /// name.
        /// </summary>
        internal static int GetMemberReferenceEnd(string lineText, string name, int namePos, bool nameOnly, out string typeArguments)
        {
            typeArguments = "";
            if (nameOnly)
                return namePos + name.Length;

            int afterName = namePos + name.Length;
            if (afterName < lineText.Length)
            {
                char nextChar = StringFunctions.NextNonWhitespaceChar(lineText, afterName);
                if (nextChar == '(')
                {
                    int openPos = lineText.IndexOf('(', afterName);
                    if (StringFunctions.StartsWithWord(lineText.Substring(openPos), "(Of ", false, true))
                    {
                        int closePos = BracketHelper.FindMatchingClose(lineText, openPos, BracketType.Round);
                        if (closePos == -1)
                            return afterName;

                        typeArguments = lineText.Substring(openPos, 1 + closePos - openPos);
                        if (closePos + 1 < lineText.Length && StringFunctions.NextNonWhitespaceChar(lineText, closePos + 1) == '(')
                            openPos = lineText.IndexOf('(', closePos + 1);
                        else
                            return closePos + 1;
                    }
                    // A plain '(...)' after the name, or the argument list that follows '(Of
                    // ...)', is included in the reference.
                    return 1 + BracketHelper.FindMatchingClose(lineText, openPos, BracketType.Round);
                }

                if (nextChar == '<')
                {
                    int angleOpenPos = lineText.IndexOf('<', afterName);
                    int angleClosePos = BracketHelper.FindGenericClose(lineText, angleOpenPos);
                    if (angleClosePos == -1)
                        return afterName;

                    typeArguments = lineText.Substring(angleOpenPos, 1 + angleClosePos - angleOpenPos);
                    int argumentsOpenPos;
                    if (angleClosePos + 1 < lineText.Length && StringFunctions.NextNonWhitespaceChar(lineText, angleClosePos + 1) == '(')
                        argumentsOpenPos = lineText.IndexOf('(', angleClosePos + 1);
                    else
                        return angleClosePos + 1;

                    return 1 + BracketHelper.FindMatchingClose(lineText, argumentsOpenPos, BracketType.Round);
                }
                return afterName;
            }
            return afterName;
        }

        /// <summary>
        /// Stop characters for NotInStringFindNext: '(' and '[' are skipped to their matching
        /// close, and every other character here ends the expression.
        /// </summary>
        private static readonly char[] startArray = new char[] { '[', '(', '{', ']', ')', '}', '&', '|', '^', ',', ':' };
    }

}
