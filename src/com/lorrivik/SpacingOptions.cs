/*
 * Exposes spacing settings as boolean properties in TorbeLio's option store and applies them to
 * one line at a time. ApplySpacing first adds or removes the space between control-flow keywords
 * and '(', with extra keywords chosen by the language value in _g1888._g1892. It then spaces unary
 * operators, pads or unpads the contents of parentheses, brackets and braces, and finally spaces
 * binary operators. The helpers edit the ref line in place while scanning forward from a moving
 * index, so each insertion or removal must shift the positions they track. GetSpacingSample builds
 * a preview from flags passed in.
 */
using System;
using System.Collections.Generic;

namespace Com.LorriVik
{
    //------------------------------------------------------------------------------------------------------------------------
    // This class provides general purpose options.
    //------------------------------------------------------------------------------------------------------------------------
    internal static class SpacingOptions
    {
        /// <summary>
        /// Each property rereads its stored string on every access. When nothing is stored,
        /// binary-operator and keyword spacing default to on and all padding defaults to off.
        /// </summary>
        internal static bool NeedsSpacedParentheses
        {
            get => Convert.ToBoolean(TorbeLio.GetOptionValue("Pad parenthesis contents", "false"));
            set => TorbeLio.SetOptionValue("Pad parenthesis contents", value.ToString().ToLower());
        }
        internal static bool NeedsSpacedBraces
        {
            get => Convert.ToBoolean(TorbeLio.GetOptionValue("Pad brace initializers", "false"));
            set => TorbeLio.SetOptionValue("Pad brace initializers", value.ToString().ToLower());
        }
        internal static bool NeedsSpacedBrackets
        {
            get => Convert.ToBoolean(TorbeLio.GetOptionValue("Pad bracket contents", "false"));
            set => TorbeLio.SetOptionValue("Pad bracket contents", value.ToString().ToLower());
        }
        internal static bool NeedsSpacedUnaryOperators
        {
            get => Convert.ToBoolean(TorbeLio.GetOptionValue("Use spaces around unary operators", "false"));
            set => TorbeLio.SetOptionValue("Use spaces around unary operators", value.ToString().ToLower());
        }
        internal static bool NeedsSpacedBinaryOperators
        {
            get => Convert.ToBoolean(TorbeLio.GetOptionValue("Use spaces around binary operators", "true"));
            set => TorbeLio.SetOptionValue("Use spaces around binary operators", value.ToString().ToLower());
        }
        internal static bool NeedsSpacedControlFlowKeywords
        {
            get => Convert.ToBoolean(TorbeLio.GetOptionValue("Use spaces after control flow keywords", "true"));
            set => TorbeLio.SetOptionValue("Use spaces after control flow keywords", value.ToString().ToLower());
        }

        /// <summary>
        /// Each flag adds or omits one space at its spot. With only spaceUnary set, the assignment
        /// reads "i= ~ i+local[0];", because the extra space before '~' is added only when binary
        /// spacing is off. With both set, it reads "i = ~ i + local[0];".
        /// </summary>
        internal static string GetSpacingSample(bool padParentheses, bool padBraces, bool padBrackets, bool spaceUnary, bool spaceBinary, bool spaceAfterKeywords)
        {
            return "void SomeMethod(" + (padParentheses ? " " : "") + "int param" + (padParentheses ? " " : "") + ")" + _g1238._g1243 + "{" + _g1238._g1243 + "\tint[] local" + (spaceBinary ? " " : "") + "=" + (spaceBinary ? " " : "") + "{" + (padBraces ? " " : "") + "1, 2, 3" + (padBraces ? " " : "") + "};" +
                    _g1238._g1243 + "\tif" + (spaceAfterKeywords ? " " : "") + "(" + (padParentheses ? " " : "") + "test" + (padParentheses ? " " : "") + ")" + _g1238._g1243 + "\t\ti" + (spaceBinary ? " " : "") + "=" + (spaceBinary ? " " : "") + (spaceUnary && !spaceBinary ? " " : "") + "~" + (spaceUnary ? " " : "") + "i" + (spaceBinary ? " " : "") + "+" + (spaceBinary ? " " : "") + "local[" + (padBrackets ? " " : "") + "0" + (padBrackets ? " " : "") + "];" + _g1238._g1243 + "}";
        }
        //----------------------------------------------------------------------------------------------------------------
        internal static void ApplySpacing(ref string line)
        {
            // These are the same skips as in the brace pass. The blank test must come first, since
            // the later tests index character [0].
            if (line.Trim().Length == 0 || line.TrimStart()[0] == '#' || _g1228._g1232(line.TrimStart(), "//") ||
                    line.TrimStart()[0] == '[')
                return;

            // Keyword spacing is attempted only when _g1228._g1236 gives a non-negative result for
            // '('.
            if (_g1228._g1236(line, '(') > -1)
            {
                if (SpacingOptions.NeedsSpacedControlFlowKeywords)
                {
                    // Both branches rewrite the same keywords with the same trailing flags, so
                    // turning the option on changes "if(" to "if (" and turning it off changes it
                    // back.
                    _g1238._g1268(ref line, "if(", "if (", true, false, true);
                    _g1238._g1268(ref line, "for(", "for (", true, false, true);
                    _g1238._g1268(ref line, "while(", "while (", true, false, true);
                    _g1238._g1268(ref line, "catch(", "catch (", true, false, true);
                    _g1238._g1268(ref line, "switch(", "switch (", true, false, true);
                    // C#, Java and C++ each add their own keywords; any other language value gets
                    // only the five common ones.
                    if (_g1888._g1892 == Copyright_LorriVik_g1315.CSharpCode)
                    {
                        _g1238._g1268(ref line, "foreach(", "foreach (", true, false, true);
                        _g1238._g1268(ref line, "using(", "using (", true, false, true);
                        _g1238._g1268(ref line, "lock(", "lock (", true, false, true);
                    }
                    else if (_g1888._g1892 == Copyright_LorriVik_g1315.JavaCode)
                    {
                        _g1238._g1268(ref line, "try(", "try (", true, false, true);
                        _g1238._g1268(ref line, "synchronized(", "synchronized (", true, false, true);
                    }
                    else if (_g1888._g1892 == Copyright_LorriVik_g1315.CPlusCode)
                        _g1238._g1268(ref line, "for each(", "for each (", true, false, true);
                }
                else
                {
                    // This mirrors the list above in reverse, removing the single space after each
                    // keyword.
                    _g1238._g1268(ref line, "if (", "if(", true, false, true);
                    _g1238._g1268(ref line, "for (", "for(", true, false, true);
                    _g1238._g1268(ref line, "while (", "while(", true, false, true);
                    _g1238._g1268(ref line, "catch (", "catch(", true, false, true);
                    _g1238._g1268(ref line, "switch (", "switch(", true, false, true);
                    if (_g1888._g1892 == Copyright_LorriVik_g1315.CSharpCode)
                    {
                        _g1238._g1268(ref line, "foreach (", "foreach(", true, false, true);
                        _g1238._g1268(ref line, "using (", "using(", true, false, true);
                        _g1238._g1268(ref line, "lock (", "lock(", true, false, true);
                    }
                    else if (_g1888._g1892 == Copyright_LorriVik_g1315.JavaCode)
                    {
                        _g1238._g1268(ref line, "try (", "try(", true, false, true);
                        _g1238._g1268(ref line, "synchronized (", "synchronized(", true, false, true);
                    }
                    else if (_g1888._g1892 == Copyright_LorriVik_g1315.CPlusCode)
                        _g1238._g1268(ref line, "for each (", "for each(", true, false, true);
                }
            }

            // Unary operators are handled before enclosures and binary operators, with binaryOnly
            // false so none of the operand checks apply.
            bool spaceUnary = SpacingOptions.NeedsSpacedUnaryOperators;
            LocalSpacedOperator(ref line, "!", false, spaceUnary);
            LocalSpacedOperator(ref line, "~", false, spaceUnary);
            LocalSpacedOperator(ref line, "++", false, spaceUnary);
            LocalSpacedOperator(ref line, "--", false, spaceUnary);

            // Enclosure padding runs between the unary and binary passes, each call scanning for
            // its own opening character and matching with its own enclosure kind.
            LocalSpacedEnclosedContents(ref line, '(', _g122.Round, SpacingOptions.NeedsSpacedParentheses);
            LocalSpacedEnclosedContents(ref line, '[', _g122.Square, SpacingOptions.NeedsSpacedBrackets);
            LocalSpacedEnclosedContents(ref line, '{', _g122.Curly, SpacingOptions.NeedsSpacedBraces);

            // Each pass skips matches that are part of a longer operator. For example, the "+"
            // pass leaves "+=" and "++" alone, and the "=" pass leaves "==", "+=" and "=>" alone,
            // so every compound operator is spaced only by its own pass.
            bool spaceBinary = SpacingOptions.NeedsSpacedBinaryOperators;
            LocalSpacedOperator(ref line, "*", true, spaceBinary);
            LocalSpacedOperator(ref line, "&", true, spaceBinary);
            LocalSpacedOperator(ref line, "^", true, spaceBinary);
            LocalSpacedOperator(ref line, "%", true, spaceBinary);
            LocalSpacedOperator(ref line, "+", true, spaceBinary);
            LocalSpacedOperator(ref line, "+=", true, spaceBinary);
            LocalSpacedOperator(ref line, "-", true, spaceBinary);
            LocalSpacedOperator(ref line, "-=", true, spaceBinary);
            LocalSpacedOperator(ref line, "*=", true, spaceBinary);
            LocalSpacedOperator(ref line, "/", true, spaceBinary);
            LocalSpacedOperator(ref line, "/=", true, spaceBinary);
            LocalSpacedOperator(ref line, "&&", true, spaceBinary);
            LocalSpacedOperator(ref line, "&=", true, spaceBinary);
            LocalSpacedOperator(ref line, "|", true, spaceBinary);
            LocalSpacedOperator(ref line, "||", true, spaceBinary);
            LocalSpacedOperator(ref line, "|=", true, spaceBinary);
            LocalSpacedOperator(ref line, ">", true, spaceBinary);
            LocalSpacedOperator(ref line, ">=", true, spaceBinary);
            LocalSpacedOperator(ref line, ">>", true, spaceBinary);
            LocalSpacedOperator(ref line, ">>=", true, spaceBinary);
            LocalSpacedOperator(ref line, "<", true, spaceBinary);
            LocalSpacedOperator(ref line, "<=", true, spaceBinary);
            LocalSpacedOperator(ref line, "<<", true, spaceBinary);
            LocalSpacedOperator(ref line, "<<=", true, spaceBinary);
            LocalSpacedOperator(ref line, "!=", true, spaceBinary);
            LocalSpacedOperator(ref line, "%=", true, spaceBinary);
            LocalSpacedOperator(ref line, "^=", true, spaceBinary);
            LocalSpacedOperator(ref line, "=>", true, spaceBinary);
            LocalSpacedOperator(ref line, "=", true, spaceBinary);
            LocalSpacedOperator(ref line, "==", true, spaceBinary);
        }
        //----------------------------------------------------------------------------------------------------------------
        private static void LocalSpacedEnclosedContents(ref string line, char opening, _g122 enclosure, bool pad)
        {
            // A trimmed line shorter than three characters cannot hold an opening, some content
            // and a closing, so it is left alone.
            if (line.Trim().Length < 3)
                return;

            // Find each opening element, if any.
            int openIndex = -1;
            // Each search starts just past the last opening found, so outer enclosures are handled
            // before the ones nested in them. Every edit touches only positions after openIndex,
            // so the next starting point stays valid.
            while ((openIndex = _g1238._g1274(line, opening, openIndex + 1)) > -1)
            {
                // Skip an opening element at the end of the line.
                if (openIndex < line.Length - 1)
                {
                    // The matching closing position for this enclosure kind comes from
                    // _g123._g128; -1 ends the whole scan, not just this opening.
                    int closeIndex = _g123._g128(line, openIndex, enclosure);
                    if (closeIndex == -1)
                        break; // Unmatched.

                    // If the enclosure is empty, then skip it.
                    if (_g1238._g1289(line, openIndex + 1) == closeIndex)
                        continue;

                    // The closing side is edited first so that an insert at closeIndex does not
                    // move openIndex + 1. For example, "f(a)" becomes "f(a )" and then "f( a )". A
                    // space or comma already beside the bracket is kept, so "{1, 2,}" gets no
                    // space before '}'.
                    if (pad)
                    {
                        if (line[closeIndex - 1] != ' ' && line[closeIndex - 1] != ',')
                            line = line.Insert(closeIndex, " ");

                        if (line[openIndex + 1] != ' ' && line[openIndex + 1] != ',')
                            line = line.Insert(openIndex + 1, " ");
                    }
                    else
                    {
                        // At most one space is removed on each side per enclosure, so "(  a  )"
                        // becomes "( a )".
                        if (line[closeIndex - 1] == ' ')
                            line = line.Remove(closeIndex - 1, 1);

                        if (line[openIndex + 1] == ' ')
                            line = line.Remove(openIndex + 1, 1);
                    }
                }
            }
        }
        //----------------------------------------------------------------------------------------------------------------
        private static void LocalSpacedOperator(ref string line, string op, bool binaryOnly, bool addSpaces)
        {
            // Find the first operator, if any.
            int position = -1;
            // position starts at -1, and each search begins just after the previous match. The > 0
            // test also ends the loop for a match at index 0, which keeps every position - 1
            // lookup below in range.
            while (position < line.Length - 1 && (position = _g1238._g1274(line, op, position + 1, false, true)) > 0)
            {
                // An operator that ends the line stops the loop, so position + length is a valid
                // index in the checks that follow. Those checks skip character literals such as
                // '+', and any piece of a longer operator, such as the '-' in "->" or the '>' in
                // "=>" and "->".
                int length = op.Length;

                // Stop at an operator that ends the line.
                if (position + length == line.Length)
                    break;

                // Skip operators inside character literals.
                if (line[position - 1] == '\'' && line[position + length] == '\'')
                    continue;

                // Make sure that it's not part of a larger operator.
                else if (LocalIsLikeOperator(line[position - 1]) && op == "=")
                    continue;
                else if (LocalIsLikeOperator(line[position - 1]) && (op == "+" && line[position - 1] == '+' || op == "-" && line[position - 1] == '-' || op == "&" && 
                        line[position - 1] == '&' || op == "|" && line[position - 1] == '|' || op == "<" && line[position - 1] == '<' || op == ">" && (line[position - 1] == '>' || line[position - 1] == '=' || line[position - 1] == '-')))
                        continue;
                else if (LocalIsLikeOperator(line[position + length]) && (line[position + length] == '=' || op == "=" && line[position + length] == '>' || op == "-" && line[position + length] == '>'))
                    continue;
                else if (LocalIsLikeOperator(line[position + length]) && (op == "+" && line[position + length] == '+' || op == "-" && line[position + length] == '-' || op == "&" && line[position + length] == '&' || op == "|" && 
                        line[position + length] == '|' || op == "<" && line[position + length] == '<' || op == ">" && line[position + length] == '>'))
                    continue;

                // These checks rule out unary uses. An operator followed by ')', ']', '}' or ',',
                // or preceded by an opening bracket, ',', '.', '?', ':' or another operator
                // character, is left untouched; in "f(-x)" the '(' makes the minus unary.
                if (binaryOnly)
                {
                    // Skip operators that are not used between two operands.
                    char nextChar = _g1238._g1288(line, position + length);
                    switch (nextChar)
                    {
                        case ')':
                        case ']':
                        case '}':
                        case ',':
                            continue;
                    }

                    char previousChar = _g1238.Copyright_LorriVik_g1290(line, position - 1);
                    switch (previousChar)
                    {
                        case '(':
                        case '[':
                        case '{':
                        case ',':
                        case '.':
                        case '?':
                            continue;
                    }
                    // An exponent sign is also skipped, so "1e-5" stays together: the '-' follows
                    // 'e' and is followed by a digit.
                    if (previousChar == ':' || LocalIsLikeOperator(previousChar) || (op == "-" || op == "+") && (previousChar == 'e' || previousChar == 'E') && char.IsDigit(line[position + 1]))
                        continue;

                    string before = line.Substring(0, position).Trim();
                    // A minus right after an integer cast, as in "(int)-1", is treated as a sign;
                    // the trimmed text before it is checked with _g1228._g1233 against each listed
                    // cast.
                    if (op == "-" && previousChar == ')' && (_g1228._g1233(before, "(byte)") || _g1228._g1233(before, "(sbyte)") || _g1228._g1233(before, "(int)") || _g1228._g1233(before, "(uint)") || _g1228._g1233(before, "(short)") || _g1228._g1233(before, "(ushort)") || _g1228._g1233(before, "(long)") || _g1228._g1233(before, "(ulong)")))
                        continue;

                    // An operator at the very start of the text, or after text for which
                    // _g446._g452 gives "return", is a sign, as in "return -1".
                    if (before.Length == 0 || _g446._g452(before) == "return")
                        continue;
                }

                // Since we don't know which ">" or "<" are operators, exclude generic phrases.
                if (op == "<" || op == "<<")
                {
                    if (_g123.Copyright_LorriVik_g140(line, position) > -1)
                        continue;
                }
                else if ((op == ">" || op == ">>") && _g123._g129(line, position, _g122.Angle) > -1)
                    continue;

                // The right side is spaced first, so the insert at position + length leaves
                // position in place. Then, after a left insert, position moves up one to stay on
                // the operator. For example, "a+b" with '+' at 1 becomes "a+ b", then "a + b",
                // with position now 2.
                if (addSpaces)
                {
                    if (line[position + length] != ' ')
                        line = line.Insert(position + length, " ");

                    if (line[position - 1] != ' ')
                    {
                        line = line.Insert(position, " ");
                        ++position;
                    }
                }
                else
                {
                    // One space after the operator is removed. For "++" and "--", the removal is
                    // skipped when _g1238._g1288 at that spot yields an operator character; the
                    // continue then also skips the left side and the position advance.
                    if (line[position + length] == ' ')
                    {
                        if (op == "++" || op == "--")
                        {
                            char followingChar = _g1238._g1288(line, position + length);
                            if (LocalIsLikeOperator(followingChar))
                                continue;
                        }
                        line = line.Remove(position + length, 1);
                    }

                    if (line[position - 1] == ' ')
                    {
                        // A space before the operator is kept after ',', ';' or an operator
                        // character. In "x = !y", the '=' two places before '!' keeps the space.
                        // When position is 1, the short-circuit reaches the empty-preceding test
                        // and nothing is removed.
                        if (position - 2 <= -1 || line[position - 2] != ',' && line[position - 2] != ';' && !LocalIsLikeOperator(line[position - 2]))
                        {
                            // The space is also kept when nothing precedes it, when _g446._g452
                            // gives "return", or when the text passes the _g1228._g1233 check for
                            // "operator".
                            string preceding = line.Substring(0, position).Trim();

                            // Don't do this for statements like: return -1.
                            if (preceding.Length > 0 && _g446._g452(preceding) != "return" && !_g1228._g1233(preceding, "operator"))
                            {
                                // position is decremented together with the removal so it still
                                // points at the operator.
                                line = line.Remove(position - 1, 1);
                                --position;
                            }
                        }
                    }
                }

                // This moves past all but the last operator character, so the next search starts
                // right after the operator; ">>=" at 4 leaves position at 6, and the search
                // resumes at 7.
                position += (length - 1);
            }
        }
        //----------------------------------------------------------------------------------------------------------------
        private static bool LocalIsLikeOperator(char character)
        {
            // These are the characters that can form part of an operator. They are used to tell a
            // lone operator from a piece of a longer one, or from one that directly follows
            // another operator.
            switch (character)
            {
                case '!':
                case '%':
                case '&':
                case '*':
                case '+':
                case '-':
                case '/':
                case '<':
                case '=':
                case '>':
                case '^':
                case '|':
                case '~':
                    return true;
            }
            return false;
        }
    }
}
