/*
 * Rewrites single lines of converted code so that member accesses and operands get the form or
 * type the target language needs. ConvertKnownMemberAccesses finds members from three
 * TypeInference lists, cuts out the span from the qualifier to the member's end and hands it to
 * _g1664, which may rewrite line and move the span bounds. TryConvertComparisonOperand infers the
 * type of whatever the span is compared with or assigned to and passes both to _g1658;
 * ConvertAssignedMemberComparisons feeds it member references found in lines with '='. Every
 * method takes line by ref, and the span indexes passed between them are positions in the current,
 * possibly already rewritten, text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using LorriVik;

    internal static partial class LineRewriter
    {
        /// <summary>
        /// Rewrites member accesses from three member lists in TypeInference by passing each qualified
        /// span to _g1664. The line is rewritten in place, so indexes are re-found on every pass of
        /// each loop.
        /// </summary>
        internal static void ConvertKnownMemberAccesses(ref string line, bool firstFlag, bool secondFlag)
        {
            // A line without any '.' cannot hold a qualified member access, so all three scans are
            // skipped.
            if (line.IndexOf('.') == -1)
                return;

            int n;
            int currentIndex;
            int endIndex;
            string name;
            string memberAccess;

            foreach (string item in TypeInference.StringParameterlessMethods)
            {
                n = -1;
                // n is set one past the found '.', so it indexes the member name itself; a miss
                // (-1) yields 0 and ends the loop, and searching again from n + 1 skips the match
                // just handled.
                while ((n = 1 + StringFunctions.IndexOfInCode(line, "." + item, n + 1)) > 0)
                {
                    // Members from StringParameterlessMethods are taken only when not called:
                    // either the member ends the line or the next non-space character after it is
                    // not '('.
                    if (n + item.Length == line.Length || StringFunctions.NextNonWhitespaceChar(line, n + item.Length) != '(')
                    {
                        // name is the operand before the dot, and the span runs from its last
                        // occurrence before n to the member's end; enum types are skipped.
                        // Example: for 'x = s.Length', if Length were listed, n is 6 and endIndex
                        // 12, and if name is 's' then currentIndex is 4 and memberAccess is
                        // 's.Length'.
                        name = GlobalMembers.GetIncrementOperand(line, n);
                        if (name.Length > 0 && !CommonConverter.IsEnumType(name))
                        {
                            currentIndex = Extensions.LastIndexOfOrdinal(line, name, n);
                            endIndex = n + item.Length;
                            memberAccess = line.Substring(currentIndex, endIndex - currentIndex);

                            _g1664(ref line, memberAccess, ref currentIndex, ref endIndex, firstFlag, secondFlag);
                        }
                    }
                }
            }

            foreach (string item in TypeInference.BooleanPropertyNames)
            {
                n = -1;
                while ((n = 1 + StringFunctions.IndexOfInCode(line, "." + item, n + 1)) > 0)
                {
                    // Members from BooleanPropertyNames are taken only when a non-empty
                    // parenthesized argument list follows; the span then includes the closing
                    // parenthesis.
                    if (n + item.Length < line.Length && StringFunctions.NextNonWhitespaceChar(line, n + item.Length) == '(')
                    {
                        int openParen = line.IndexOf('(', n + item.Length);
                        int closeParen = BracketHelper.FindMatchingClose(line, openParen, BracketType.Round);
                        // An unbalanced '(' ends the whole method, so the third list is not
                        // scanned for this line either.
                        if (closeParen == -1)
                            return;

                        string str = BracketHelper.GetBracketContents(line, openParen, closeParen).Trim();
                        if (str.Length > 0)
                        {
                            name = GlobalMembers.GetIncrementOperand(line, n);
                            if (name.Length > 0)
                            {
                                currentIndex = Extensions.LastIndexOfOrdinal(line, name, n);
                                // endIndex is one past ')'. _g1664 may move currentIndex and
                                // endIndex to fit its rewrite, and the parenthesis check below
                                // uses those updated bounds.
                                endIndex = closeParen + 1;
                                string value = line.Substring(currentIndex, endIndex - currentIndex);
                                _g1664(ref line, value, ref currentIndex, ref endIndex, firstFlag, secondFlag);
                                // When GlobalMembers.IsEnclosedByRedundantParentheses holds for the rewritten span, the span is
                                // widened by one character on each side and converted again.
                                if (GlobalMembers.IsEnclosedByRedundantParentheses(line, currentIndex, endIndex))
                                {
                                    endIndex++;
                                    currentIndex--;
                                    value = line.Substring(currentIndex, endIndex - currentIndex);
                                    _g1664(ref line, value, ref currentIndex, ref endIndex, firstFlag, secondFlag);
                                }
                            }
                        }
                    }
                }
            }

            int startIndex;
            string str2;
            foreach (string item in TypeInference.StringMethodsWithArguments)
            {
                startIndex = -1;
                n = -1;
                // Members from StringMethodsWithArguments are taken either with an empty argument
                // list or with no call at all. Only the call form is checked against enum types.
                while ((n = 1 + StringFunctions.IndexOfInCode(line, "." + item, n + 1)) > 0)
                {
                    if (n + item.Length < line.Length && StringFunctions.NextNonWhitespaceChar(line, n + item.Length) == '(')
                    {
                        int openParen = line.IndexOf('(', n + item.Length);
                        int closeParen = BracketHelper.FindMatchingClose(line, openParen, BracketType.Round);
                        if (closeParen == -1)
                            return;

                        // Only an empty pair, where ')' directly follows '(', is converted; a call
                        // such as 'a.M(x)' is skipped.
                        if (closeParen != openParen + 1)
                            continue;

                        name = GlobalMembers.GetIncrementOperand(line, n);
                        if (name.Length > 0 && !CommonConverter.IsEnumType(name))
                        {
                            startIndex = Extensions.LastIndexOfOrdinal(line, name, n);
                            endIndex = closeParen + 1;
                            str2 = line.Substring(startIndex, endIndex - startIndex);
                        }
                        else
                            continue;
                    }
                    else
                    {
                        // Without a following '(' the span ends at the member name, as in the
                        // first list.
                        name = GlobalMembers.GetIncrementOperand(line, n);
                        if (name.Length > 0)
                        {
                            startIndex = Extensions.LastIndexOfOrdinal(line, name, n);
                            endIndex = n + item.Length;
                            str2 = line.Substring(startIndex, endIndex - startIndex);
                        }
                        else
                            continue;
                    }

                    // Both branches reach this point with str2, startIndex and endIndex set; every
                    // other case has already left the pass through continue or return.
                    _g1664(ref line, str2, ref startIndex, ref endIndex, firstFlag, secondFlag);
                    if (GlobalMembers.IsEnclosedByRedundantParentheses(line, startIndex, endIndex))
                    {
                        endIndex++;
                        startIndex--;
                        str2 = line.Substring(startIndex, endIndex - startIndex);
                        _g1664(ref line, str2, ref startIndex, ref endIndex, firstFlag, secondFlag);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a ToString() call (toString() for Java) after the span startIndex..endIndex when it
        /// is joined by '+' to a string literal. Nothing is added when LineConversion.IsOptionStrictOn is set.
        /// </summary>
        internal static void AppendToStringForConcatenation(ref string line, int startIndex, int endIndex)
        {
            if (LineConversion.IsOptionStrictOn)
                return;

            // First case: the span is preceded by '+', and the character before that '+' is '"',
            // so a string literal stands on the left.
            if (startIndex > 0 && StringFunctions.PreviousNonWhitespaceChar(line, startIndex - 1) == '+')
            {
                int index = StringFunctions.LastIndexOfInCode(line, '+', startIndex);
                if (StringFunctions.PreviousNonWhitespaceChar(line, index - 1) == '"')
                {
                    // No call is added when the span is directly followed by '.', because the
                    // member access continues there. Example: '"n=" + x', with x as the span at
                    // the end, becomes '"n=" + x.ToString()'.
                    if (endIndex >= line.Length || line[endIndex] != '.')
                    {
                        if (App.TargetLanguage == CodeLanguage.JavaCode)
                            line = line.Insert(endIndex, ".toString()");
                        else
                            line = line.Insert(endIndex, ".ToString()");
                    }
                }
            }
            else if (endIndex < line.Length && StringFunctions.NextNonWhitespaceChar(line, endIndex) == '+')
            {
                // Second case: the span is followed by '+' and then a literal, as in 'x + "!"';
                // the call is inserted at endIndex, before the '+'.
                int plusIndex = StringFunctions.IndexOfInCode(line, '+', endIndex, false);
                if (StringFunctions.NextNonWhitespaceChar(line, plusIndex + 1) == '"')
                {
                    if (App.TargetLanguage == CodeLanguage.JavaCode)
                        line = line.Insert(endIndex, ".toString()");
                    else
                        line = line.Insert(endIndex, ".ToString()");
                }
            }
        }

        private static readonly string[] _comparisonOperators = new string[] { "<=", ">=", "<", ">" };
        private static readonly char[] _typeCharacters = new char[] { '%', '&', '#', '!', '@', '$' };

        /// <summary>
        /// Tries to hand the span startIndex..endIndex, holding expression, to _g1658 together with
        /// the type of what it is compared or assigned to. The right operand of a following
        /// operator is tried first, then the left side of a preceding '='. Returns true only when
        /// _g1658 reports success.
        /// </summary>
        internal static bool TryConvertComparisonOperand(ref string line, string expression, ref int startIndex, ref int endIndex)
        {
            if (LineConversion.IsOptionStrictOn)
                return false;

            if (ConverterOptions.SuppressCasting)
                return false;

            if (endIndex < line.Length)
            {
                char ch = StringFunctions.NextNonWhitespaceChar(line, endIndex);

                // The span is left alone when it continues as a call, an index or a member access,
                // in C++ when ':' or '-' follows (as in '::' or '->'), and in C# when 'as'
                // follows.
                if (ch == '(' || ch == '[' || ch == '.')
                    return false;

                if (App.TargetLanguage == CodeLanguage.CPlusCode)
                {
                    if (ch == ':' || ch == '-')
                        return false;
                }
                else if (App.TargetLanguage == CodeLanguage.CSharpCode && Extensions.StartsWithOrdinal(line.Substring(endIndex).TrimStart(), "as "))
                    return false;

                // A ')' right before the span rejects it for both attempts, because this return
                // ends the method.
                if (startIndex > 0 && StringFunctions.PreviousNonWhitespaceChar(line, startIndex - 1) == ')')
                    return false;

                string op;
                // Two-character operators are checked before their one-character prefixes. A '='
                // or '!' that is not followed by '=' gives an empty op, so only the second attempt
                // can apply.
                if (ch == '=' && Extensions.StartsWithOrdinal(line.Substring(endIndex).TrimStart(), "=="))
                    op = "==";
                else if (ch == '!' && Extensions.StartsWithOrdinal(line.Substring(endIndex).TrimStart(), "!="))
                    op = "!=";
                else if (ch == '<' && Extensions.StartsWithOrdinal(line.Substring(endIndex).TrimStart(), "<="))
                    op = "<=";
                else if (ch == '<')
                    op = "<";
                else if (ch == '>' && Extensions.StartsWithOrdinal(line.Substring(endIndex).TrimStart(), ">="))
                    op = ">=";
                else if (ch == '>')
                    op = ">";
                else
                    op = "";

                if (op.Length > 0)
                {
                    // operatorIndex is the first ch after the span, and adding op.Length - 1
                    // reaches the operator's last character. Example: for 'a.Count >= n' endIndex
                    // is 7, ch is '>' at 8, op is '>=', and GetNextExpression gets index 9.
                    int operatorIndex = line.IndexOf(ch, endIndex);

                    string str = GlobalMembers.GetNextExpression(line, operatorIndex + op.Length - 1, OperatorPrecedence.None).Trim();
                    string typeName, text2, text3;
                    if (TypeInference.TryGetExpressionType(str, false, out typeName, out text2, out text3))
                    {
                        PrimitiveType typeKind = TypeInference.GetDataType(typeName);
                        // Only a right operand whose type maps to a PrimitiveType is used;
                        // typeName, text2 and text3 are joined into one type string for _g1658.
                        if (typeKind != PrimitiveType.None)
                        {
                            if (_g1658(ref line, expression, typeName + text2 + text3, typeKind, ref startIndex, ref endIndex))
                                return true;
                        }
                    }
                }
            }

            if (startIndex > 0)
            {
                bool isAssignment = false;
                int operatorIndex = -1;
                char ch = StringFunctions.PreviousNonWhitespaceChar(line, startIndex - 1);
                // Second attempt: the span follows '='. A '=' preceded by '=' or '!' is the
                // comparison '==' or '!=', and operatorIndex moves to its first character; any
                // other '=' is taken alone, with isAssignment set.
                if (ch == '=')
                {
                    int equalsIndex = line.LastIndexOf('=', startIndex - 1);
                    if (line[equalsIndex - 1] == '=' || line[equalsIndex - 1] == '!')
                    {
                        operatorIndex = equalsIndex - 1;
                        isAssignment = false;
                    }
                    else
                    {
                        operatorIndex = equalsIndex;
                        isAssignment = true;
                    }
                }

                if (operatorIndex > -1)
                {
                    // If the span is itself followed by '=', '!', '<' or '>', the left side is not
                    // used.
                    ch = StringFunctions.NextNonWhitespaceChar(line, endIndex);
                    if (ch == '=' || ch == '!' || ch == '<' || ch == '>')
                        return false;

                    string str = GlobalMembers.GetLastExpression(line, operatorIndex, OperatorPrecedence.None).Trim();
                    string typeName, text2, text3;
                    if (TypeInference.TryGetExpressionType(str, false, out typeName, out text2, out text3))
                    {
                        PrimitiveType typeKind = TypeInference.GetDataType(typeName);
                        // For an assignment the left side's type is used whatever its kind; for a
                        // comparison it must be primitive and not String. Example: in 'y =
                        // obj.Size' the span follows a lone '=', so GetLastExpression yields 'y'
                        // and its inferred type is passed on.
                        if (isAssignment || (typeKind != PrimitiveType.None && typeKind != PrimitiveType.String))
                        {
                            if (_g1658(ref line, expression, typeName + text2 + text3, typeKind, ref startIndex, ref endIndex))
                                return true;
                        }
                    }
                }
            }

            return false;
        }

        internal static void ConvertParenthesizedContent(ref string line)
        {
            // Only the first '(' in the line and its matching ')' are considered. The trimmed
            // contents go to TryCoerceToBoolean and then to TryCompareNullableBoolean, and the
            // first that succeeds replaces everything between the parentheses. Example: for '(ab)'
            // with parentheses at 0 and 3, ReplaceAt gets start 1 and length 2.
            int openParen = line.IndexOf('(');
            int closeParen = BracketHelper.FindMatchingClose(line, openParen, BracketType.Round);
            if (closeParen > -1)
            {
                string str = BracketHelper.GetBracketContents(line, openParen, closeParen).Trim();
                string text = str;
                if (ConversionTarget.TryCoerceToBoolean(ref text))
                    StringFunctions.ReplaceAt(ref line, openParen + 1, closeParen - openParen - 1, text);
                else if (ConversionTarget.TryCompareNullableBoolean(ref text))
                    StringFunctions.ReplaceAt(ref line, openParen + 1, closeParen - openParen - 1, text);
            }
        }

        internal static void ConvertAssignedMemberComparisons(ref string line, bool lookupFlag)
        {
            // Only lines containing '=' are scanned. Each in-code occurrence of a
            // FrameworkTypeInfo.CloneMethodNames name that is preceded by a dot is a candidate,
            // spanning from its qualifier to the end that cGeneral2.GetMemberReferenceEnd finds.
            if (line.IndexOf('=') > -1)
            {
                int i = -1;
                string qualifier;
                int startIndex;
                string memberText;
                int endIndex, previousStart;
                foreach (string item in FrameworkTypeInfo.CloneMethodNames)
                {
                    i = -1;
                    while ((i = StringFunctions.IndexOfInCode(line, item, i + 1)) > -1)
                    {
                        // MemberReferenceMatcher.ElvaLin_g590 decides whether the match at i is taken; members the lookup
                        // recognizes for the system assembly are skipped.
                        if (IdentifierHelper.IsPrecededByDot(line, i))
                        {
                            qualifier = GlobalMembers.GetIncrementOperand(line, i);
                            if (!MemberReferenceMatcher.ElvaLin_g590(line, i, item, qualifier, false, false, lookupFlag, CodeOrigin.SystemAssemblyCode, DimConversionTypes.Global, _memberLookupOptions, false, false))
                            {
                                startIndex = Extensions.LastIndexOfOrdinal(line, qualifier, i);
                                endIndex = cGeneral2.GetMemberReferenceEnd(line, item, i, false, out memberText);
                                // A negative end means no reference end was found, and the
                                // occurrence is skipped.
                                if (endIndex > -1)
                                {
                                    // TryConvertComparisonOperand may shift startIndex while
                                    // rewriting. i moves by the same amount, so the next search
                                    // continues relative to the changed text.
                                    previousStart = startIndex;
                                    TryConvertComparisonOperand(ref line, qualifier + "." + item, ref startIndex, ref endIndex);
                                    i += (startIndex - previousStart);
                                }
                            }
                        }
                    }
                }
            }
        }

        private static readonly string[] _vbConversionFunctions = new string[] { "CBool", "CByte", "CChar", "CDate", "CDbl", "CDec", "CInt", "CLng", "CSByte", "CShort", "CSng", "CStr", "CUInt", "CULng", "CUShort" };
        private static readonly string[] _integerConversionMethods = new string[] { "ToByte", "ToInt32", "ToInt64", "ToSByte", "ToInt16", "ToUInt32", "ToUInt64", "ToUInt16" };
        private static readonly List<string> _convertToStringMethods = new List<string> { "Convert.ToString", "System.Convert.ToString" };
        private static readonly System.Collections.Generic.List<string> _equalityOperators = new System.Collections.Generic.List<string> { "==", "<>" };
        private static readonly string[] _specialKeywords = new string[] { Keywords.Function, Keywords.Sub };
        /// <summary>
        /// Passed as the lookup options to MemberReferenceMatcher.ElvaLin_g590 in
        /// ConvertAssignedMemberComparisons.
        /// </summary>
        private static LanguageMapTable _memberLookupOptions = new LanguageMapTable(true, false, false, false, 0, 0, false);
    }

