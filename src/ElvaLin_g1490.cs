/*
 * Rewrites one line of source text, passed by ref, in place by inserting, removing and replacing
 * text at computed positions. The line-level rewrites are: object creations after "new " get
 * argument lists and converted type names, qualified member references are shortened, '+' operands
 * get an (int) cast, UBound/LBound calls and a keyword-led declaration list are reworked, ")("
 * indexing and 'c literals are reshaped, comparisons of a string with an operator become CompareTo
 * calls, #...# literals become DateTime expressions, and numeric suffix characters are replaced or
 * dropped. The methods share no fields; several read the static _g1888._g1892 to choose a Java,
 * C++ or default output form. Only _g1511 writes elsewhere: it inserts collected declarations,
 * grouped under #if/#endif, into a StringBuilder and then clears the list.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal static partial class ElvaLin_g1490
{

    /// <summary>
    /// Visits each "new " in the line and normalizes that creation. It skips the occurrence when it
    /// is a keyword-only prefix, a With type, or followed by _g2057.ElvaLin_g2240. Otherwise it
    /// adds "()" where no argument list follows and hands initializer braces to _g1328._g1358. It
    /// then swaps the type name for _g1888._g1902's conversion. The line grows while the loop runs,
    /// so every index is recomputed from pos on each pass.
    /// </summary>
    internal static void _g1506(ref string line)
    {
        // Starting at -1 makes the first search begin at index 0; each later search resumes just
        // after the previous "new ".
        int pos = -1;
        string typeName = "";
        string convertedType = "";
        _g1238._g1267(ref line, "){}", ") {}", true, true, true);
        while ((pos = _g1238.ElvaLin_g1275(line, "new ", pos + 1, false, true)) > -1)
        {
            // The occurrence is skipped only when the whole trimmed prefix equals one of these
            // keyword forms, or the two-word combination; any other text before "new " still gets
            // converted.
            string before = line.Substring(0, pos).Trim();
            if (before == _g2057._g2201 || before == _g2057._g2198 || before == _g2057._g2163 || before == _g2057.ElvaLin_g2200 || before == _g2057.ElvaLin_g2200 + " " + _g2057._g2163)
                continue;

            typeName = _g446.ElvaLin_g455(line.Substring(pos + "new ".Length));
            if (typeName == "With")
                continue;
            // A ThreadSafeObjectProvider creation also triggers _g429._g437, then is converted
            // like any other type.
            if (typeName == "ThreadSafeObjectProvider")
                _g429._g437(_g428.ThreadSafeObjectProvider);

            // Index just past the type name; for "x = new Foo(" with "new " at 4, afterName is 4 +
            // 4 + 3 = 11.
            int afterName = pos + "new ".Length + typeName.Length;

            // With parentheses right after the name, the matching close is found and the creation
            // is skipped when the text after it matches _g2057.ElvaLin_g2240; without parentheses
            // the same test runs on the text straight after the name.
            if (afterName < line.Length && _g1238._g1288(line, afterName) == '(')
            {
                int open = _g1228._g1236(line, '(', pos);
                int close = _g123._g139(line, open, _g122.Round);
                if (close > -1 && _g1238._g1249(_g446.ElvaLin_g455(line.Substring(close + 1)), _g2057.ElvaLin_g2240))
                    continue;
            }
            else
            {
                if (_g1238.ElvaLin_g1250(line.Substring(pos), "new " + typeName + " " + _g2057.ElvaLin_g2240))
                    continue;
            }

            bool angleGeneric = afterName < line.Length && _g1238._g1288(line, afterName) == '<';
            bool generic;
            string typeArguments = "";
            if (angleGeneric)
                generic = true;
            else
            {
                // The "(Of " form counts as generic and is first rewritten by _g1518, which
                // returns the type arguments; the block below then searches for '<' from pos, so
                // it depends on that rewrite having put angle brackets into the line.
                generic = afterName < line.Length && _g1238.ElvaLin_g1250(line.Substring(afterName).TrimStart(new Char[] { }), "(Of ");
                if (generic)
                    _g1518(ref line, out typeArguments, false, pos, -1);
            }

            char nextChar;
            int nextIndex = -1;
            if (generic)
            {
                int genericOpen = _g1238._g1274(line, '<', pos);
                int genericClose = _g123.ElvaLin_g140(line, genericOpen);
                // An unmatched '<' ends the whole method, so any later "new " on the line stays
                // unconverted.
                if (genericClose > -1)
                {
                    nextIndex = genericClose + 1;
                    nextChar = _g1238._g1288(line, nextIndex);
                    // For the angle form the arguments are cut from the line including both
                    // brackets, e.g. "<int>".
                    if (angleGeneric)
                        typeArguments = line.Substring(genericOpen, 1 + genericClose - genericOpen);
                }
                else
                    return;
            }
            else
            {
                nextIndex = afterName;
                nextChar = _g1238._g1288(line, nextIndex);
            }

            // The converted name is computed once here and only written into the line at the end,
            // after all other insertions.
            convertedType = _g1888._g1902(typeName);

            // When neither '(' nor '[' follows, "()" is inserted so the later steps always find an
            // argument list. For generics it goes after the closing '>' and only when no '(' is
            // already there; if that '>' is not found nextChar stays unchanged and the argument
            // handling below is skipped.
            if (nextChar != '(' && nextChar != '[')
            {
                if (_g1238.ElvaLin_g1250(line.Substring(nextIndex).TrimStart(new Char[] { }), _g2057.ElvaLin_g2150))
                {
                    line = line.Insert(nextIndex, "()");
                    nextChar = '(';
                }
                else if (generic || nextChar == '<')
                {
                    int angleOpen = _g1238._g1274(line, "<", pos);
                    int angleClose = _g123.ElvaLin_g140(line, angleOpen);
                    if (angleClose > -1 && _g1238._g1288(line, angleClose + 1) != '(')
                    {
                        line = line.Insert(angleClose + 1, "()");
                        nextChar = '(';
                    }
                }
                else
                {
                    line = line.Insert(nextIndex, "()");
                    nextChar = '(';
                }
            }

            if (nextChar == '(')
            {
                // Searching from afterName finds the argument '(' that follows any type arguments,
                // because the name itself contains no '('.
                int argsOpen = _g1228._g1236(line, '(', afterName);
                int argsClose = ElvaLin_g1640._g1693(line, argsOpen);
                // For a generic creation whose _g2057.ElvaLin_g2150 keyword is directly followed
                // by '{', the type arguments choose the initializer kind. One argument means a
                // list of that type. Two mean a dictionary keyed by the second argument. Any other
                // count leaves the braces untouched.
                if (_g1238.ElvaLin_g1250(line.Substring(argsClose + 1).TrimStart(new Char[] { }), _g2057.ElvaLin_g2150))
                {
                    if (generic)
                    {
                        int fromPos = _g1238.ElvaLin_g1275(line, _g2057.ElvaLin_g2150, argsClose + 1);
                        int afterFrom = fromPos + _g2057.ElvaLin_g2150.Length;
                        if (afterFrom < line.Length && _g1238._g1288(line, afterFrom) == '{')
                        {
                            int braceOpen = _g1228._g1236(line, '{', afterFrom);
                            int braceClose = _g123._g128(line, braceOpen, _g122.Curly);
                            if (braceClose > -1)
                            {
                                List<string> typeList = _g404._g413(typeArguments);
                                if (typeList.Count == 1)
                                    _g1328._g1358(ref line, typeList[0], _g1313.ListType, braceOpen, ref braceClose);
                                else if (typeList.Count == 2)
                                    _g1328._g1358(ref line, typeList[1], _g1313.DictionaryType, braceOpen, ref braceClose);
                            }
                        }
                    }
                }
                else
                {
                    // Braces right after the argument list are an array-style creation. The
                    // creation text is passed through _g1101._g1161, its suffix appended, and the
                    // original span replaced. Only then is the brace position searched, from past
                    // the new text.
                    if (_g1238._g1288(line, argsClose + 1) == '{')
                    {
                        string suffix = "";
                        string creation = line.Substring(pos, 1 + argsClose - pos);
                        int originalLength = creation.Length;
                        _g1101._g1161(ref creation, out suffix, "");
                        creation += suffix;
                        _g1238._g1266(ref line, pos, originalLength, creation);
                        int braceOpen = _g1228._g1236(line, '{', pos + creation.Length);
                        string initializer = _g123._g124(line, braceOpen, _g122.Curly);
                        // Empty initializers and suffixes containing "][" are left as they are;
                        // other initializers are converted using convertedType.
                        if (initializer.Trim().Length > 0 && _g1228._g1234(suffix, "][") == -1)
                        {
                            int braceClose = _g123._g128(line, braceOpen, _g122.Curly);
                            _g1328._g1358(ref line, convertedType, _g1313.ArrayType, braceOpen, ref braceClose);
                        }
                    }
                    else if (convertedType == "List" || convertedType == "System.Collections.Generic.List")
                    {
                        string arguments = _g123._g124(line, argsOpen, argsClose).Trim();
                        if (arguments.Length > 0 && _g1238._g1272(arguments, ',', false).Length == 1)
                        {
                            string targetType, member, rest;
                            if (_g903._g118(arguments, true, out targetType, out member, out rest))
                            {
                                if (targetType == "System.Array" || targetType == "Array")
                                {
                                    if (_g844._g886(arguments))
                                    {
                                        // The ")" is inserted before the "(" so argsOpen is still
                                        // valid; the "(" then shifts the closing paren right by
                                        // one, which argsClose++ follows.
                                        line = line.Insert(argsClose, ")");
                                        line = line.Insert(argsOpen + 1, "(");
                                        argsClose++;
                                    }
                                    line = line.Insert(argsOpen + 1, "(" + _g404._g421(typeArguments) + "[])");
                                }
                            }
                        }
                    }
                }

                // Only the "new " keyword and the original type name are replaced, so type
                // arguments, argument list and initializer stay as edited above.
                _g1238._g1266(ref line, pos, "new ".Length + typeName.Length, "new " + convertedType);

                _g1101._g1159(ref line, pos);
            }
        }
    }

    /// <summary>
    /// Drops or replaces a qualifier when a member from members follows the dot at dotIndex. The
    /// first member whose name matches and passes its checks wins: the line is edited and true is
    /// returned. It returns false when the line has no '.', the list is null or empty, no member
    /// fits, or a call's closing paren is missing.
    /// </summary>
    internal static bool _g1507(ref string line, string qualifier, string replacement, List<_g757> members, int start, int dotIndex)
    {
        int next;

        if (_g1228._g1236(line, '.') == -1)
            return false;

        if (dotIndex < line.Length && members != null && members.Count > 0)
        {
            foreach (_g757 member in members)
            {
                if (_g1238.ElvaLin_g1250(line.Substring(dotIndex), "." + member._g203))
                {
                    // next points just past the member name; with dotIndex 10 and a 3-character
                    // name it is 14.
                    next = dotIndex + 1 + member._g203.Length;
                    // Members flagged _g758 are rejected when called with parentheses. Members
                    // flagged _g501 are rejected only when those parentheses hold arguments.
                    if (member._g758)
                    {
                        if (next < line.Length && _g1238._g1288(line, next) == '(')
                            continue;
                    }
                    else if (member._g501)
                    {
                        if (next < line.Length && _g1238._g1288(line, next) == '(')
                        {
                            int open = _g1228._g1236(line, '(', next);
                            string arguments = _g123._g124(line, open, _g122.Round).Trim();
                            if (arguments.Length > 0)
                                continue;
                        }
                    }
                    else
                    {
                        string expression;
                        int argumentCount;

                        if (next < line.Length && _g1238._g1288(line, next) == '(')
                        {
                            int open = _g1228._g1236(line, '(', next);
                            expression = _g123._g124(line, open, _g122.Round).Trim();
                            int close;
                            if (expression.Length == 0)
                            {
                                // With empty parentheses, members needing at least one argument
                                // (ElvaLin_g205 > 0) are rejected; with arguments, members taking
                                // none (ElvaLin_g760 == 0) are rejected.
                                if (member.ElvaLin_g205 > 0)
                                    continue;

                                argumentCount = 0;
                            }
                            else
                            {
                                if (member.ElvaLin_g760 == 0)
                                    continue;

                                string[] arguments = _g1238._g1272(expression, ',', false);
                                argumentCount = arguments.Length;
                                // The comma-split count must lie within
                                // ElvaLin_g205..ElvaLin_g760; with bounds 1..2, three arguments
                                // reject the member and the next one is tried.
                                if (argumentCount < member.ElvaLin_g205 || argumentCount > member.ElvaLin_g760)
                                    continue;
                            }

                            close = _g123._g128(line, open, _g122.Round);
                            if (close > -1)
                                expression = line.Substring(start, 1 + close - start);
                            else
                                return false;
                        }
                        else
                        {
                            if (member.ElvaLin_g205 > 0)
                                continue;

                            expression = line.Substring(start, dotIndex - start);
                        }

                        if (_g2322._g821(expression))
                            continue;
                    }

                    // For these two qualifiers the qualifier plus the one character after it, the
                    // dot, is removed. For example, a 4-character qualifier at start loses 5
                    // characters. Any other qualifier is replaced by replacement.
                    if (qualifier == _g2057._g2246 || qualifier == _g2057.ElvaLin_g2245)
                        line = line.Remove(start, qualifier.Length + 1);
                    else
                        _g1238._g1266(ref line, start, qualifier.Length, replacement);
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Inserts "(int)" at start when the operand is joined by '+'. The text before start is tested
    /// with trailing whitespace trimmed, and the text after end with leading whitespace trimmed.
    /// The second test applies only when "(int)" is not already directly before start. It returns
    /// true when a cast was inserted.
    /// </summary>
    internal static bool _g1508(ref string line, ref int start, ref int end)
    {
        if (_g1228._g1231(line.Substring(0, start).TrimEnd(new Char[] { }), '+'))
        {
            line = line.Insert(start, "(int)");
            // Both indices move by the five inserted characters so the caller's start/end still
            // enclose the same operand.
            start = start + "(int)".Length;
            end = end + "(int)".Length;
            return true;
        }
        else if (!_g1228._g1233(line.Substring(0, start).TrimEnd(new Char[] { }), "(int)") && end < line.Length && _g1228.ElvaLin_g1230(line.Substring(end).TrimStart(new Char[] { }), '+'))
        {
            line = line.Insert(start, "(int)");
            start = start + "(int)".Length;
            end = end + "(int)".Length;
            return true;
        }
        return false;
    }

    internal static void _g1509(ref string line)
    {
        // Only leading spaces count as indent; for "    x" the keyword is inserted at index 4,
        // giving the keyword, a space, then "x".
        int indent = line.Length - line.TrimStart(new Char[] { ' ' }).Length;
        line = line.Insert(indent, _g2057._g2201 + " ");
    }

    /// <summary>
    /// Same insertion as _g1509, except useAlternative selects _g2057._g2163 instead of
    /// _g2057._g2201.
    /// </summary>
    internal static void ElvaLin_g1510(ref string line, bool useAlternative)
    {
        int indent = line.Length - line.TrimStart(new Char[] { ' ' }).Length;
        if (useAlternative)
            line = line.Insert(indent, _g2057._g2163 + " ");
        else
            line = line.Insert(indent, _g2057._g2201 + " ");
    }
	
	/// <summary>
	/// Writes the collected declarations into output at insertIndex as one block separated by
	/// _g1238._g1243, then clears the list. Nothing happens and the list is kept when insertIndex
	/// is -1 or the list is empty.
	/// </summary>
	internal static void _g1511(StringBuilder output, List<ElvaLin_g2320> declarations, int insertIndex)
    {
        if (insertIndex > -1 && declarations.Count > 0)
        {
            string text = "";
            _g521.ElvaLin_g545(ref text, ElvaLin_g520.FormerlyVBStaticLocalVariables);
            if (text.Length > 0)
                text = _g1238._g1243 + text;

            string condition = "";
            // Consecutive declarations sharing a condition share one #if group; for conditions "",
            // "A", "A", "" the block is decl1, #if A, decl2, decl3, #endif, decl4.
            for (int i = 0; i < declarations.Count; i++)
            {
                if (declarations[i]._g1448 != condition)
                {
                    if (condition.Length > 0)
                        text += _g1238._g1243 + "#endif";

                    if (declarations[i]._g1448.Length > 0)
                        text += _g1238._g1243 + "#if " + declarations[i]._g1448;
                }

                condition = declarations[i]._g1448;
                text += _g1238._g1243 + declarations[i]._g2321;
            }
            // Closes the group still open after the last declaration, so every #if emitted gets
            // its #endif.
            if (condition.Length > 0)
                text += _g1238._g1243 + "#endif";

            output.Insert(insertIndex, text + _g1238._g1243);
            declarations.Clear();
        }
    }

    internal static void _g1512(ref string line)
    {
        // Spaces after "UBound(" and "LBound(" are removed before _m3 processes those calls, so it
        // sees the compact form.
        if (_g1228._g1236(line, '(') > -1 && _g1238._g1274(line, "BOUND", 0, true, false) > -1)
        {
            _g1238._g1267(ref line, "UBound( ", "UBound(", true);
            _g1238._g1267(ref line, "LBound( ", "LBound(", true);
            _m3(ref line, "Microsoft.VisualBasic.Information.UBound");
            _m3(ref line, "Microsoft.VisualBasic.Information.LBound");
        }
        // A line led by _g2057._g2132 loses that keyword and becomes assignments of _g2057._g2244
        // to each comma-separated name.
        if (_g1238.ElvaLin_g1250(line.TrimStart(new Char[] { }), _g2057._g2132))
        {
            _g1238._g1267(ref line, _g2057._g2132 + " ", "", false);
            string[] names = _g1238._g1272(line, ',', false);
            // A single name only gets " = " and the value appended with no semicolon, and the
            // method returns; several names become one line each, every line indented like the
            // original and ended with ';'.
            if (names.Length == 1)
            {
                line += " = " + _g2057._g2244;
                return;
            }
            string indent = _g1238.ElvaLin_g1245(line);
            line = "";
            for (int i = 0; i < names.Length; i++)
            {
                if (i > 0)
                    line += _g1238._g1243;
                line += indent + names[i].Trim() + " = " + _g2057._g2244 + ";";
            }
        }
    }

    /// <summary>
    /// Handles two patterns: a parenthesized expression directly followed by '(' and calls of
    /// keyword _g2057._g2246. The first pattern gets ".ElementAtOrDefault" inserted, e.g. "f(x)(0)"
    /// becomes "f(x).ElementAtOrDefault(0)", or is passed to _g1101._g1143, depending on
    /// _g1908.ElvaLin_g1915. The second pattern goes to _g1101._g1143.
    /// </summary>
    internal static void _g1513(ref string line)
    {
        if (_g1228._g1236(line, '(') == -1)
            return;

        int pos = -1;
        while ((pos = _g1238._g1274(line, ")(", pos + 1)) > -1)
        {
            int open = _g123._g129(line, pos, _g122.Round);
            if (open > 0)
            {
                char prev = _g1238.ElvaLin_g1290(line, open - 1);
                // The pattern applies only after '}' or when the character before the matching '('
                // passes _g446._g449 or is a digit; names passing either ElvaLin_g465 check are
                // left alone.
                if (_g1238.ElvaLin_g1290(line, pos - 1) == '}' || _g446._g449(prev) || Char.IsDigit(prev))
                {
                    string name = _g446._g451(line.Substring(0, open));
                    if (!ElvaLin_g465._g477(name) && !ElvaLin_g465._g473(name))
                    {
                        if (_g1908.ElvaLin_g1915(name))
                            line = line.Insert(pos + 1, ".ElementAtOrDefault");
                        else
                            _g1101._g1143(ref line, pos + 1);
                    }
                }
            }
        }

        int keywordPos = -1;
        while ((keywordPos = _g1238.ElvaLin_g1275(line, _g2057._g2246 + "(", keywordPos + 1)) > -1)
        {
            // In Java output, a line starting with the keyword call is skipped when its first
            // paren closes at the second-to-last character. In other outputs, a call preceded by
            // ':' is skipped.
            if (_g1888._g1892 == ElvaLin_g1315.JavaCode)
            {
                if (_g1228._g1232(line.TrimStart(new Char[] { }), _g2057._g2246 + "("))
                {
                    int open = _g1228._g1236(line, '(');
                    int close = _g123._g128(line, open, _g122.Round);
                    if (close == line.Length - 2)
                        continue;
                }
            }
            else
            {
                if (_g1238.ElvaLin_g1290(line, keywordPos - 1) == ':')
                    continue;
            }

            int afterKeyword = keywordPos + _g2057._g2246.Length;
            _g1101._g1143(ref line, afterKeyword);
        }
    }

    /// <summary>
    /// Reshapes character literals in two passes. First, any quoted text followed by "c" becomes a
    /// single-quoted literal. Then one-character literals that are joined to a string with '+' get
    /// double quotes instead.
    /// </summary>
    internal static void _g1514(ref string line)
    {
        int pos;
        int start;

        pos = -1;
        // The search runs on a copy with double quotes turned into single quotes, so both quote
        // styles before 'c' are found; the copy has the same length, so positions match the real
        // line.
        while ((pos = _g1238._g1274(line.Replace("\"", "'"), "'c", pos + 1, true, false)) > -1)
        {
            if (!_g1238.ElvaLin_g1280(line, pos + 1))
            {
                start = _g1238.ElvaLin_g1265(line.Substring(0, pos + 1));
                if (start > -1)
                {
                    // length spans from the opening quote through the 'c'; for "a"c at index 0 the
                    // closing quote is at 2, length is 4 and content is "a", giving 'a'.
                    int length = 2 + pos - start;
                    string content = line.Substring(start + 1, length - 3);
                    if (content == "'")
                        content = "\\'";
                    _g1238._g1266(ref line, start, length, "'" + content + "'");
                }
            }
        }

        pos = -1;
        while ((pos = _g1238._g1274(line, '\'', pos + 1)) > -1)
        {
            int end;
            // A literal is either 'x', closing two characters on, or '\x', closing three
            // characters on.
            if (pos + 2 < line.Length && line[pos + 2] == '\'')
                end = pos + 2;
            else if (pos + 3 < line.Length && line[pos + 3] == '\'' && line[pos + 1] == '\\')
                end = pos + 3;
            else
                end = -1;

            if (end > -1)
            {
                // A literal next to "\"+" on its left or "+\"" on its right has both quotes
                // swapped for double quotes; pos then jumps past the literal.
                if (_g1228._g1233(_g1228._g1229(line.Substring(0, pos)), "\"+") || _g1228._g1232(_g1228._g1229(line.Substring(end + 1)), "+\""))
                {
                    _g1238._g1266(ref line, pos, 1, "\"");
                    _g1238._g1266(ref line, end, 1, "\"");
                }
                pos = end;
            }
            else
                return;
        }

    }

    /// <summary>
    /// Rewrites each _m1 operator that is followed by a quoted string as a CompareTo call against
    /// 0. For example, if _m1 holds "&lt;", a &lt; "b" becomes a.CompareTo("b") &lt; 0. C++ output
    /// uses -&gt;CompareTo and Java output uses .compareTo.
    /// </summary>
    internal static void ElvaLin_g1515(ref string line)
    {
        if (_g1228._g1236(line, '>') == -1 && _g1228._g1236(line, '<') == -1)
            return;

        for (int i = 0; i < _m1.Length; i++)
        {
            // Inserting a space first means both spaced and unspaced forms are found by the single
            // spaced search below.
            _g1238._g1267(ref line, _m1[i] + "\"", _m1[i] + " \"", true);

            int pos = -1;
            // The loop stops at a match at index 0 as well as at no match; "=>" is skipped for the
            // ">" entry, as is any operator preceded by a double quote.
            while ((pos = _g1238._g1274(line, _m1[i] + " \"", pos + 1)) > 0)
            {
                char prev = _g1238.ElvaLin_g1290(line, pos - 1);
                if (prev == '=' && _m1[i] == ">")
                    continue;

                if (prev.ToString() != "\"")
                {
                    string right = _g844.ElvaLin_g880(line, pos + _m1[i].Length - 1, _g843.None);
                    int rightStart = _g1228._g1234(line, right, pos);
                    int rightEnd = rightStart + right.Length;
                    string left = _g844._g879(line, pos, _g843.None).Trim();
                    // The left operand's start is searched backward from pos, and the whole span
                    // from left start to right end is replaced.
                    int leftStart = _g1228.ElvaLin_g1235(line, left, pos);
                    if (_g1888._g1892 == ElvaLin_g1315.CPlusCode)
                        _g1238._g1266(ref line, leftStart, rightEnd - leftStart, left + "->CompareTo(" + right + ") " + _m1[i] + " 0");
                    else if (_g1888._g1892 == ElvaLin_g1315.JavaCode)
                        _g1238._g1266(ref line, leftStart, rightEnd - leftStart, left + ".compareTo(" + right + ") " + _m1[i] + " 0");
                    else
                        _g1238._g1266(ref line, leftStart, rightEnd - leftStart, left + ".CompareTo(" + right + ") " + _m1[i] + " 0");
                }
            }
        }

    }

    /// <summary>
    /// First turns each #...# pair whose inner text passes ElvaLin_g1640._g1672 into a DateTime
    /// expression. It then handles the _m2 suffix characters that follow numbers or identifiers.
    /// </summary>
    internal static void _g1516(ref string line)
    {
        int pos = -1;
        while ((pos = _g1238._g1274(line, "#", pos + 1, true, true)) > -1)
        {
            int end = _g1238._g1274(line, "#", pos + 1, true, true);
            if (end > pos)
            {
                string dateText = line.Substring(pos + 1, end - pos - 1);
                if (ElvaLin_g1640._g1672(dateText))
                {
                    string[] parts;
                    // Parts are split on '-' when present, otherwise on '/'; a four-character
                    // first part means year, month, day order, otherwise month, day, year.
                    if (_g1228._g1236(dateText, '-') > -1)
                        parts = dateText.Split('-');
                    else
                        parts = dateText.Split('/');

                    bool yearFirst;
                    if (parts[0].Length == 4)
                        yearFirst = true;
                    else
                        yearFirst = false;

                    if (parts.Length == 3)
                    {
                        string month;
                        string day;
                        string year;

                        if (yearFirst)
                        {
                            year = parts[0].Trim();
                            month = parts[1].Trim();
                            day = parts[2].Trim();
                        }
                        else
                        {
                            month = parts[0].Trim();
                            day = parts[1].Trim();
                            year = parts[2].Trim();
                        }
                        // Exactly three parts become a constructor call with year, month, day
                        // arguments; any other count is kept as text and passed to ToDateTime.
                        _g1238._g1266(ref line, pos, 1 + end - pos, "new " + _g292._g299(_g291.DateTime) + "(" + year + ", " + month + ", " + day + ")");
                    }
                    else
                        _g1238._g1266(ref line, pos, 1 + end - pos, _g292._g299(_g291._g1828) + ".ToDateTime(\"" + dateText + "\")");
                }
            }
        }

        if (line.IndexOfAny(_m2) > -1)
        {
            for (int s = 0; s < _m2.Length; s++)
            {
                int index = -1;
                // Occurrences at index 0 end the search for that character, and a suffix preceded
                // by a space is left unchanged.
                while ((index = _g1238._g1274(line, _m2[s], index + 1)) > 0)
                {
                    if (line[index - 1] != ' ')
                    {
                        if (_m2[s] != '$')
                        {
                            string number = _g1238._g1294(line.Substring(0, index));
                            // After a number, '&' becomes L, '#' R, '!' F and '@' D, so "5&"
                            // becomes "5L" and "2!" becomes "2F"; any other suffix is removed. '$'
                            // never takes this path.
                            if (_g596._g597(number))
                            {
                                if (_m2[s] == '&')
                                    _g1238._g1266(ref line, index, 1, "L");
                                else if (_m2[s] == '#')
                                    _g1238._g1266(ref line, index, 1, "R");
                                else if (_m2[s] == '!')
                                    _g1238._g1266(ref line, index, 1, "F");
                                else if (_m2[s] == '@')
                                    _g1238._g1266(ref line, index, 1, "D");
                                else
                                    line = line.Remove(index, 1);
                                continue;
                            }
                            else if (_g1228._g1232(number, "0X"))
                            {
                                if (line[index] == '&')
                                    _g1238._g1266(ref line, index, 1, "L");
                                else
                                    line = line.Remove(index, 1);
                                continue;
                            }
                        }

                        // After an identifier character, digit or '_', the suffix is removed. The
                        // exception is '&' followed by a letter or digit, or by '(' with a
                        // non-empty paren pair; those are kept.
                        if (_g446._g449(line[index - 1]) || Char.IsDigit(line[index - 1]) || line[index - 1] == '_')
                        {
                            if (index + 1 < line.Length && _m2[s] == '&')
                            {
                                char next = _g1238._g1288(line, index + 1);
                                if (_g446._g447(next) || Char.IsDigit(next))
                                    continue;
                                else if (next == '(')
                                {
                                    int open = _g1228._g1236(line, '(', index + 1);
                                    if (_g1238._g1288(line, open + 1) != ')')
                                        continue;
                                }
                            }

                            line = line.Remove(index, 1);
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Turns the two-character operator at operatorPos into "==" and negates the comparison by
    /// wrapping it in "! (" ... ")". For "a &lt;&gt; b" with start 0 and operatorPos 2, the result
    /// is "! (a == b)".
    /// </summary>
    internal static void _g1517(ref string line, ref int start, ref int operatorPos)
    {
        _g1238._g1266(ref line, operatorPos, 2, "==");
        string right = _g844.ElvaLin_g880(line, operatorPos + 1, _g843.None).Trim();
        int rightStart = _g1228._g1234(line, right, operatorPos);
        int rightEnd = rightStart + right.Length;
        // The ")" goes in before "! (" because inserting at start first would shift rightEnd.
        line = line.Insert(rightEnd, ")");
        line = line.Insert(start, "! (");
        // Both indices move by the three inserted characters: start now points at the left operand
        // again, and operatorPos at the new "==", 5 in the example.
        start = start + "! (".Length;
        operatorPos = operatorPos + "! (".Length;
    }
}
