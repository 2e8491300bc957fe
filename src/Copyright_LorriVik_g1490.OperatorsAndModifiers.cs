/*
 * Rewrites VB-style source lines, one at a time and in place, into C-family syntax, either C# or
 * Java as chosen by _g1888._g1892. _g1539 handles one line from a list of entries. It runs the
 * operator rewriting of the second method below and several other passes, folds powers of two, and
 * reduces Asc/AscW calls to their argument. It then switches to Java setter form where needed,
 * casts literals wider than the target type, and appends a separating comma. The operator method
 * turns word operators into &, &&, |, ||, !, ~, == and != by testing the operands. The remaining
 * methods are separate per-line passes: compound assignments and ++/--, swapping or inserting
 * leading keywords, and adjusting arguments of String methods.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

internal static partial class Copyright_LorriVik_g1490
{
    /// <summary>
    /// Rewrites one entry line in place, given its index in lines and the declared type targetType
    /// that literals are checked against. When the line has no '=', all expression rewriting is
    /// skipped, but the trailing comma logic at the end still runs.
    /// </summary>
    internal static void _g1539(ref string line, List<string> lines, int lineIndex, _g899 targetType)
    {
        int equalsPos = _g1228._g1236(line, '=');
        if (equalsPos > -1)
        {
            // Operators are converted first, with '=' comparison handling enabled, so the later
            // passes see C-style operators.
            Copyright_LorriVik_g1540(ref line, false);
            Copyright_LorriVik_g1530(ref line, null);
            _g1531(ref line);
            int powPos = -1;
            // Each search starts one past the previous match. When a call is folded, the line
            // shortens, but the next search still starts just after the folded position, so later
            // calls are still found.
            while ((powPos = _g1238.Copyright_LorriVik_g1275(line, "System.Math.Pow(",
                powPos + 1, false, true)) > -1)
            {
                int openPos = _g1228._g1236(line, '(', powPos);
                int closePos = _g123._g128(line, openPos, _g122.Round);
                if (closePos > -1)
                {
                    string args = _g123._g124(line, openPos, closePos).Trim();
                    string[] argParts = _g1238._g1272(args, ',', false);
                    // Only base-2 powers with an exponent accepted by _g600 are folded:
                    // System.Math.Pow(2, 10) becomes 1024. Calls with other bases are left as they
                    // are.
                    if (argParts.Length == 2 && argParts[0].Trim() == "2")
                    {
                        string exponent = argParts[1].Trim();
                        if (_g596.Copyright_LorriVik_g600(exponent))
                        {
                            try
                            {
                                // If the conversion throws, the empty catch swallows it and the
                                // call stays as written.
                                long power = (long) Math.Pow(2, Convert.ToDouble(exponent));
                                _g1238._g1266(ref line, powPos, (1 + closePos - powPos), power.ToString());
                            }
                            catch { }
                        }
                    }
                }
            }
            _m8(ref line);
            Copyright_LorriVik_g1820._g1826(ref line);
            // The passes above may have moved or altered text, so the '=' position is looked up
            // again before the line is split.
            equalsPos = _g1228._g1236(line, '=');
            string rightSide = line.Substring(equalsPos + 1).Trim();
            // A right side that is a single Asc or AscW call, closing at the very end of the line,
            // is reduced to its argument. An argument accepted by _g1255 has its first and last
            // characters replaced by single quotes, so "A" becomes 'A'.
            if (_g1228._g1232(rightSide, "AscW(") || _g1228._g1232(rightSide, "Asc("))
            {
                int ascOpen = _g1228._g1236(rightSide, '(');
                int ascClose = _g123._g128(rightSide, ascOpen, _g122.Round);
                if (ascClose > -1 && ascClose == rightSide.Length - 1)
                {
                    string ascArg = _g123._g124(rightSide, ascOpen, ascClose);
                    if (_g1238.Copyright_LorriVik_g1255(ascArg))
                        ascArg = "'" + ascArg.Substring(1, ascArg.Length - 2) + "'";
                    // In Java, 'x = Asc("A")' becomes "x('A')", a setter-style call; otherwise it
                    // becomes "x = 'A'".
                    if (_g1888._g1892 == Copyright_LorriVik_g1315.JavaCode)
                        line = line.Substring(0, equalsPos).TrimEnd() + "(" + ascArg + ")";
                    else
                        line = line.Substring(0, equalsPos).TrimEnd() + " = " + ascArg;
                }
            }
            else if (_g1888._g1892 == Copyright_LorriVik_g1315.JavaCode)
                line = line.Substring(0, equalsPos).TrimEnd() + "(" +
                    line.Substring(equalsPos + 1).TrimStart() + ")";
            // rightSide still holds the value text captured before the Java rewrite, and _m13 uses
            // it to find the value inside 'x(value)'. A literal wider than targetType gets a
            // narrowing cast: with targetType Int, a Long literal 5000000000 becomes
            // '(int)5000000000'.
            if (_g596._g629(rightSide))
            {
                // After the Java rewrite the '=' is gone, so unless the value itself contains one,
                // equalsPos is -1 and _m13 takes its parenthesis path.
                equalsPos = _g1228._g1236(line, '=');
                _g899 literalType = _g596._g633(rightSide, Copyright_LorriVik_g1315.VBCode, out bool isLiteral);
                if (isLiteral)
                {
                    if (targetType == _g899.Int)
                    {
                        if (literalType == _g899.UnsignedInt || literalType == _g899.Long || literalType == _g899.UnsignedLong)
                            line = _m13(line, equalsPos, "(int)", rightSide);
                    }
                    else if (targetType == _g899.UnsignedInt)
                    {
                        if (literalType == _g899.Long || literalType == _g899.UnsignedLong)
                            line = _m13(line, equalsPos, "(uint)", rightSide);
                    }
                    else if (targetType == _g899.Long && literalType == _g899.UnsignedLong)
                        line = _m13(line, equalsPos, "(long)", rightSide);
                }
                else
                    _g1828._g1838(ref line);
            }
        }
        // Runs for every line, with or without '='. When a further line is found from lineIndex +
        // 1 and it does not pass the keyword test against _g2057._g2111, a comma is appended so
        // consecutive entries are separated. The last entry, or one followed by that keyword, gets
        // no comma.
        int nextLine = _g844._g872(lines, lineIndex + 1);
        if (nextLine > -1 && !_g1238.Copyright_LorriVik_g1250(lines[nextLine].Trim(), _g2057._g2111))
            line = line + ",";
    }
    /// <summary>
    /// Inserts cast in front of the value and returns the new line. With an '=' present, everything
    /// after it is rebuilt as ' = ' + cast + rightSide.
    /// </summary>
    private static string _m13(string line, int equalsPos, string cast, string rightSide)
    {
        if (equalsPos > -1)
            return line.Substring(0, equalsPos).TrimEnd() + " = " + cast + rightSide;
        // Java setter form "x(value)": the cast goes right after the opening parenthesis.
        int valuePos = line.LastIndexOf("(" + rightSide);
        // If the value is not found after a '(', the line is returned unchanged.
        if (valuePos == -1)
            return line;
        // 'x(5000000000)' with '(int)' becomes 'x((int)5000000000)'. LastIndexOf picks the value's
        // own parenthesis even when the same text appears earlier in the line.
        return line.Insert(valuePos + 1, cast);
    }
    /// <summary>
    /// Converts the word operators of one line in a fixed order. It handles the _g2080 and _g2188
    /// keywords first, then the short-circuit keywords, the negation keyword, redundant
    /// parentheses, '=' comparisons, and finally the equality keywords and '&lt;&gt;'. With
    /// skipEquality true, single '=' characters are never turned into '=='.
    /// </summary>
    internal static void Copyright_LorriVik_g1540(ref string line, bool skipEquality)
    {
        // _g2242 is replaced by '^' everywhere before any other rewriting.
        _g1238._g1268(ref line, _g2057._g2242, "^", true);
        // When _g1413._g1417 is set, each occurrence is classified as logical or bitwise by
        // testing its operands; otherwise every occurrence becomes the bitwise symbol.
        if (_g1413._g1417)
        {
            // Pass 1 handles _g2080 (to && or &), and pass 2 handles _g2188 (to || or |). After
            // each replacement the search continues one past the replaced position.
            for (int pass = 1; pass <= 2; pass++)
            {
                string keyword;
                if (pass == 1)
                    keyword = _g2057.Copyright_LorriVik_g2080;
                else
                    keyword = _g2057._g2188;
                int pos = -1;
                while ((pos = _g1238.Copyright_LorriVik_g1275(line, keyword, pos + 1)) > -1)
                {
                    bool isLogical = false, isBitwise = false;
                    // First test: a left operand ending in ')' that contains a comparison
                    // character, or either equality keyword (_g2165 or _g2164, which later become
                    // == and !=), is a condition, so the operator is logical.
                    string leftOperand = _g844._g879(line, pos, _g843.None).Trim();
                    if (leftOperand.Length > 0)
                    {
                        if (leftOperand[leftOperand.Length - 1] == ')')
                        {
                            if (_g1228._g1236(leftOperand, '=') > -1 || _g1228._g1236(leftOperand, '<') > -1 || _g1228._g1236(leftOperand, '>') > -1)
                                isLogical = true;
                            else if (_g1238.Copyright_LorriVik_g1275(leftOperand, _g2057.Copyright_LorriVik_g2165, 0) > -1 || _g1238.Copyright_LorriVik_g1275(leftOperand, _g2057._g2164, 0) > -1)
                                isLogical = true;
                        }
                        if (isLogical == false)
                        {
                            // Otherwise, what precedes the left operand decides. An '=' directly
                            // preceded by '=' or '!' keeps the operator non-logical. Any other '='
                            // counts as logical when it lies after the first '=' of the line (the
                            // assignment), or when _g1749 accepts the trimmed line. A preceding
                            // '<' or '>', or the word Is or IsNot, also makes it logical.
                            int leftPos = _g1228.Copyright_LorriVik_g1235(line, leftOperand, pos);
                            if (leftPos > 0)
                            {
                                char prevChar = _g1238.Copyright_LorriVik_g1290(line, leftPos - 1);
                                if (prevChar == '=')
                                {
                                    int prevEquals = _g1228._g1237(line, '=', leftPos - 1);
                                    if (prevEquals > 0 && (line[prevEquals - 1] == '=' || line[prevEquals - 1] == '!'))
                                        isLogical = false;
                                    else if (prevEquals > _g1228._g1236(line, '=') || _g1728._g1749(line.Trim(), true))
                                        isLogical = true;
                                }
                                else if (prevChar == '>' || prevChar == '<')
                                    isLogical = true;
                                else
                                {
                                    string prevWord = _g446._g452(line.Substring(0, leftPos));
                                    if (prevWord.Length > 0)
                                    {
                                        switch (prevWord)
                                        {
                                            case "Is":
                                            case "IsNot":
                                                isLogical = true;
                                                break;
                                        }
                                    }
                                }
                            }
                            // Last check on the left side: a member access that _g116 does not
                            // match and that passes _g926 makes the operator logical.
                            if (isLogical == false && !_g1888._g116(leftOperand) && _g903._g118(leftOperand, true, out string leftObject, out string leftMember, out string leftArgs) && _g903._g926(leftObject, leftMember))
                                isLogical = true;
                        }
                    }
                    // The right operand is read starting right after the keyword.
                    string rightOperand = _g844.Copyright_LorriVik_g880(line, pos + keyword.Length, _g843.None);
                    // A logical verdict is reversed when the right operand is a member passing
                    // _g926 that also matches _g814 or either _g230 check; the bitwise symbol is
                    // then used.
                    if (isLogical && _g903._g118(rightOperand.Trim(), true, out string rightObject, out string rightMember, out string rightArgs) && _g903._g926(rightObject, rightMember))
                    {
                        if (_g2322._g814(rightOperand) || Copyright_LorriVik_g230._g233._g103(rightOperand) || Copyright_LorriVik_g230._g232._g103(rightOperand))
                        {
                            isLogical = false;
                            isBitwise = true;
                        }
                    }
                    // The right-side tests run only when neither verdict is set yet, and they
                    // mirror the left-side ones.
                    if (isLogical == false && isBitwise == false && rightOperand.Length > 0)
                    {
                        if (rightOperand[0] == '(' && rightOperand[rightOperand.Length - 1] == ')')
                        {
                            if (_g1228._g1236(rightOperand, '=') > -1 || _g1228._g1236(rightOperand, '<') > -1 || _g1228._g1236(rightOperand, '>') > -1)
                                isLogical = true;
                            else if (_g1238.Copyright_LorriVik_g1275(rightOperand, _g2057.Copyright_LorriVik_g2165, 0) > -1 || _g1238.Copyright_LorriVik_g1275(rightOperand, _g2057._g2164, 0) > -1)
                                isLogical = true;
                        }
                        if (isLogical == false)
                        {
                            // A comparison character, or an equality keyword, right after the
                            // right operand means that operand is being compared, so the result is
                            // a condition. For example, in 'a And b = c' the operator becomes
                            // logical.
                            int rightPos = _g1228._g1234(line, rightOperand, pos + keyword.Length);
                            if (rightPos + rightOperand.Length < line.Length)
                            {
                                bool atEnd = false;
                                // When the right operand starts with the negation keyword _g2179,
                                // the operand after it is read instead. If that operand reaches
                                // the end of the line, there is nothing after it to test.
                                if (_g1238._g1249(rightOperand, _g2057._g2179))
                                {
                                    rightOperand = _g844.Copyright_LorriVik_g880(line, rightPos + rightOperand.Length, _g843.None);
                                    rightPos = _g1228._g1234(line, rightOperand, rightPos + _g2057._g2179.Length);
                                    if (rightPos + rightOperand.Length == line.Length)
                                        atEnd = true;
                                }
                                if (atEnd == false)
                                {
                                    char nextChar = _g1238._g1288(line, rightPos + rightOperand.Length);
                                    if (nextChar == '=' || nextChar == '<' || nextChar == '>')
                                        isLogical = true;
                                    else if (_g1238.Copyright_LorriVik_g1250(line.Substring(rightPos + rightOperand.Length).TrimStart(), 
                                        _g2057.Copyright_LorriVik_g2165) || _g1238.Copyright_LorriVik_g1250(
                                        line.Substring(rightPos + rightOperand.Length).TrimStart(), _g2057._g2164))
                                        isLogical = true;
                                }
                            }
                            // A member right operand passing _g926 settles the case: bitwise when
                            // it matches _g814 or either _g230 check, logical otherwise.
                            if (isLogical == false && !_g1888._g116(rightOperand) && _g903._g118(rightOperand.Trim(), true, out string nextObject, out string nextMember, out string nextArgs) && _g903._g926(nextObject, nextMember))
                            {
                                if (_g2322._g814(rightOperand) || Copyright_LorriVik_g230._g233._g103(rightOperand) || Copyright_LorriVik_g230._g232._g103(rightOperand))
                                    isBitwise = true;
                                else
                                    isLogical = true;
                            }
                        }
                    }
                    // Cases with no verdict fall to the bitwise symbol.
                    if (keyword == _g2057.Copyright_LorriVik_g2080)
                    {
                        if (isLogical)
                            _g1238._g1266(ref line, pos, keyword.Length, "&&");
                        else
                            _g1238._g1266(ref line, pos, keyword.Length, "&");
                    }
                    else if (isLogical)
                        _g1238._g1266(ref line, pos, keyword.Length, "||");
                    else
                        _g1238._g1266(ref line, pos, keyword.Length, "|");
                }
            }
        }
        else
        {
            // Without _g1413._g1417 no operand analysis is done.
            _g1238._g1268(ref line, _g2057.Copyright_LorriVik_g2080, "&", true);
            _g1238._g1268(ref line, _g2057._g2188, "|", true);
        }
        // _g2081 and _g2189 always become && and ||, whatever the flag.
        _g1238._g1268(ref line, _g2057._g2081, "&&", true);
        _g1238._g1268(ref line, _g2057._g2189, "||", true);
        bool addedParens = false;
        int notPos = -1;
        // Negation loop: each _g2179 keyword becomes '!' or '~'. The Length check stops the search
        // once the start index would pass the end of the line.
        while (line.Length > notPos + 1 && (notPos = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2179, notPos + 1)) > -1)
        {
            bool useComplement = false;
            // The operand is taken to start one character after the keyword, which assumes a
            // single separating space.
            int operandStart = notPos + _g2057._g2179.Length + 1;
            // Trim ')' to simplify case: !(combined)
            string operandText = line.Substring(operandStart).TrimEnd(')');
            bool hasShortCircuit = _g1238.Copyright_LorriVik_g1275(line, _g2057.Copyright_LorriVik_g2150, 0) > -1 ||
                _g1238.Copyright_LorriVik_g1275(line, _g2057._g2058, 0) > -1;
            if (hasShortCircuit && _g1238.Copyright_LorriVik_g1275(operandText, _g2057._g2211, 0) > -1)
            {
                // C# short-circuits in usages like: !QueryClosed() && !QueryClosing(), so actually keep the ! before the second one
                _g1238._g1266(ref line, notPos, _g2057._g2179.Length, "!");
                continue;
            }
            // _g1688 reports whether a bounded operand was found, its last index, and whether it
            // runs to the end of the line.
            Copyright_LorriVik_g1640._g1688(line, operandStart, out bool foundOperand, out bool extendsToEnd, out int operandEnd);
            if (foundOperand)
            {
                string operand = line.Substring(operandStart, operandEnd - operandStart + 1).Trim();
                // When _g886 accepts the operand, it is wrapped in parentheses. The ')' is
                // inserted first, at the higher index, so operandStart is still valid for the '('
                // insert. The spaces this leaves before ')' or ',' are then removed.
                if (_g844._g886(operand))
                {
                    line = line.Insert(operandEnd + 1, ") ");
                    _g1238._g1267(ref line, ") )", "))", true, true, true);
                    _g1238._g1267(ref line, ") ,", "),", true, true, true);
                    if (line[operandEnd] == ' ')
                        line = line.Remove(operandEnd, 1);
                    line = line.Insert(operandStart, "(");
                    addedParens = true;
                }
                // Operands accepted by _g598 or _g116, or members passing _g925 or _g1701, get
                // '~'; any other operand keeps '!'.
                if (operand.Length > 0)
                {
                    if (_g596._g598(operand))
                        useComplement = true;
                    else if (_g1888._g116(operand))
                        useComplement = true;
                    else if (_g903._g118(operand, true, out string operandObject, out string operandMember, out string operandArgs) && (_g903.Copyright_LorriVik_g925(operandObject, operandMember)
                        || Copyright_LorriVik_g1640._g1701(operandObject, operandMember)))
                        useComplement = true;
                }
            }
            else if (_g1888._g1892 == Copyright_LorriVik_g1315.JavaCode && _g1228._g1232(
                line.Substring(operandStart).TrimStart(), "(int)"))
                useComplement = true;
            else
            {
                // With no bounded operand, a Java remainder starting with '(int)' is complemented.
                // Otherwise the rest of the line is examined, unless it is a Java line ending in
                // '->'.
                if (_g1888._g1892 != Copyright_LorriVik_g1315.JavaCode || !_g1228._g1233(
                    line.TrimEnd(), "->"))
                {
                    string remainder = _g1238._g1293(line.Substring(operandStart));
                    if (extendsToEnd || remainder.Trim().Length > 0)
                    {
                        // If the operand text with its closing ')' trimmed differs from the
                        // remainder returned by _g1293, the whole rest of the line is wrapped in
                        // parentheses. A Convert.ToInt call there is then complemented.
                        if (operandText != remainder)
                        {
                            line = line + ")";
                            line = line.Insert(operandStart, "(");
                            addedParens = true;
                            if (_g1228._g1232(operandText, "Convert.ToInt") || _g1228._g1232(operandText, "System.Convert.ToInt"))
                                useComplement = true;
                        }
                        else if (_g596._g598(remainder))
                            useComplement = true;
                        else if (_g1888._g116(remainder))
                            useComplement = true;
                        else if (_g903._g118(remainder, true, out string remainderObject, out string remainderMember, out string remainderArgs) && (
                            _g903.Copyright_LorriVik_g925(remainderObject, remainderMember) || Copyright_LorriVik_g1640._g1701(remainderObject, remainderMember)))
                            useComplement = true;
                    }
                }
            }
            // The replacement changes the keyword's length, and the next search starts one past
            // notPos.
            if (useComplement)
                _g1238._g1266(ref line, notPos, _g2057._g2179.Length, "~");
            else
                _g1238._g1266(ref line, notPos, _g2057._g2179.Length, "!");
        }
        // Wrapping can produce doubled parentheses. A '((' whose outer ')' comes right after the
        // inner one is collapsed, so '((a))' becomes '(a)'. The outer ')' is removed first so that
        // parenPos stays valid.
        if (addedParens)
        {
            int parenPos = -1;
            while (line.Length > parenPos + 1 && (parenPos = _g1238._g1274(line, "((", parenPos + 1)) > -1)
            {
                int outerClose = _g123._g128(line, parenPos, _g122.Round);
                int innerClose = _g123._g128(line, parenPos + 1, _g122.Round);
                if (outerClose == innerClose + 1)
                {
                    line = line.Remove(outerClose, 1);
                    line = line.Remove(parenPos, 1);
                }
            }
        }
        if (skipEquality == false && _g1228._g1236(line, '=') > -1)
        {
            // equalsPos starts at -2 so that the first search begins at index 0. Each later search
            // starts two past the previous '=', which also steps over a just-written '=='; an '='
            // at index 0 is never changed.
            int equalsPos = -2, firstEquals = -1;
            do
            {
                int previous = equalsPos;
                equalsPos = _g1238._g1274(line, '=', previous + 2);
                if (equalsPos > 0)
                {
                    // firstEquals records the first '=' outside round and curly brackets, which is
                    // taken as the assignment. The check below receives it to decide whether each
                    // '=' becomes '=='.
                    if (firstEquals == -1 && !_g123._g131(line, equalsPos, _g122.Curly) && !_g123._g131(line, equalsPos, _g122.Round))
                        firstEquals = equalsPos;
                    if (Copyright_LorriVik_g1640.Copyright_LorriVik_g1690(
                        line, equalsPos, firstEquals))
                        _g1238._g1266(ref line, equalsPos, 1, "==");
                }
            }
            while (equalsPos > -1);
        }
        _m11(ref line);
        // Final fixes
        _g1238._g1267(ref line, _g2057._g2164, "!=", true);
        // Together with the line above, the two equality keywords become != and ==.
        _g1238._g1268(ref line, _g2057.Copyright_LorriVik_g2165, "==", true);
        // Both '<>' and '><' become ' !='. The spaced forms are replaced first so an existing
        // space is not doubled: 'a <> b' gives 'a != b', while 'a<>b' gives 'a !=b'.
        if (_g1228._g1236(line, '<') > -1)
        {
            _g1238._g1267(ref line, " <>", " !=", true, true, false);
            _g1238._g1267(ref line, "<>", " !=", true, true, false);
            _g1238._g1267(ref line, " ><", " !=", true, true, false);
            _g1238._g1267(ref line, "><", " !=", true, true, false);
        }
        int notParenPos = -1;
        // '! (x == K)', where K is _g2244, becomes 'x != K' when x is a single token. The replaced
        // span of 4 plus K's length covers '== K)', including the closing parenthesis, and then
        // the leading '! (' is removed.
        while ((notParenPos = _g1238._g1274(line, "! (", notParenPos + 1)) > -1)
        {
            int openPos = notParenPos + 2;
            string inner = _g123._g124(line, openPos, _g122.Round);
            if (_g1238._g1251(inner, _g2057.Copyright_LorriVik_g2165 + " " + _g2057._g2244, false, false) || _g1238._g1251(inner, "== " + _g2057._g2244, true, false))
            {
                int closePos = _g123._g128(line, openPos, _g122.Round);
                int comparePos = _g1238._g1273(line, _g2057.Copyright_LorriVik_g2165 + " " +
                    _g2057._g2244, closePos);
                // When the backward search for the keyword form misses, or lands before the '(',
                // the '== ' form is looked for instead.
                if (comparePos == -1 || comparePos < openPos)
                    comparePos = _g1238._g1273(line, "== " + _g2057._g2244, closePos, false, true);
                string subject = line.Substring(openPos + 1, comparePos - (openPos + 1));
                // Subjects that contain a space are left as they are.
                if (_g1228._g1236(subject.Trim(), ' ') == -1)
                {
                    _g1238._g1266(ref line, comparePos, (4 + _g2057._g2244.Length), "!= " + _g2057._g2244);
                    line = line.Remove(notParenPos, 3);
                }
            }
        }
    }
    /// <summary>
    /// Shortens self-referencing assignments. 'flags = flags | MASK;' becomes 'flags |= MASK;',
    /// keeping the prefix returned by the _g1238 helper. When the second _g1413 flag is set, 'i = i
    /// + 1;' and 'i += 1;' become 'i++;', and likewise for minus.
    /// </summary>
    internal static void _g1541(ref string line)
    {
        int equalsPos = _g1238._g1274(line, '=', 0);
        if (equalsPos == -1)
            return;
        if (_g1228._g1236(line, '&') > -1 || _g1228._g1236(line, '|') > -1)
        {
            string target = line.Substring(0, equalsPos).Trim();
            string value = line.Substring(equalsPos + 1).Trim();
            if (_g1228._g1232(value, target))
            {
                char op = _g1238._g1288(value, target.Length);
                switch (op)
                {
                    case '&':
                    case '|':
                        int opPos = _g1228._g1236(value, op, target.Length);
                        // A doubled operator ('&&' or '||') is a logical operation and is left
                        // alone.
                        if (opPos + 1 < value.Length && _g1238._g1288(value, opPos + 1) != op)
                        {
                            string operand = value.Substring(opPos + 1).TrimStart();
                            line = _g1238.Copyright_LorriVik_g1245(
                                line) + target + " " + op + "= " + operand;
                            return;
                        }
                        break;
                }
            }
        }
        if (_g1413.Copyright_LorriVik_g1415 && _g1228._g1236(line, '1') > -1 && (_g1228._g1236(line, '+') > -1 ||
            _g1228._g1236(line, '-') > -1))
        {
            // Folding '1 ;' into '1;' happens after the '=', so equalsPos stays valid.
            _g1238._g1267(ref line, "1 ;", "1;", false, false, true);
            string variable = line.Substring(0, equalsPos).Trim();
            string expression = line.Substring(equalsPos + 1).Trim();
            if (_g1228._g1232(expression, variable))
            {
                char sign = _g1238._g1288(expression, variable.Length);
                switch (sign)
                {
                    case '+':
                    case '-':
                        // Once the sign is found the method returns, whether or not the rest is
                        // exactly '1;'. So 'i = i + 2;' stays as written, and the '+=' handling
                        // below is never reached for it.
                        int signPos = _g1238._g1274(expression, sign, variable.Length);
                        if (signPos > -1)
                        {
                            string rest = expression.Substring(signPos + 1).Trim();
                            if (rest == "1;")
                                line = _g1238.Copyright_LorriVik_g1245(line) + variable + sign + sign + ";";
                            return;
                        }
                        break;
                }
            }
            // Here the left side was not repeated on the right, as in 'count += 1;'. The test runs
            // on the copy of the line returned by _g1229, while '+=' is searched backward in the
            // real line; 'count += 1;' becomes 'count++;'.
            if (_g1228._g1233(line, "1;"))
            {
                if (_g1238._g1251(_g1228._g1229(line), "+=1;", false, true))
                {
                    int plusPos = _g1238._g1273(line, "+=", (line.Length - 1), false, true);
                    line = line.Substring(0, plusPos).TrimEnd() + "++;";
                }
                else if (_g1238._g1251(_g1228._g1229(line), "-=1;", false, true))
                {
                    int minusPos = _g1238._g1273(line, "-=", (line.Length - 1), false, true);
                    line = line.Substring(0, minusPos).TrimEnd() + "--;";
                }
            }
        }
    }
    /// <summary>
    /// Replaces a leading keyword with _g2201. This applies to a line starting with _g2198, with
    /// the pair _g2200 _g2163, with _g2163 alone, or with _g2200 alone. The pair is tested before
    /// _g2200 alone, so it collapses into one keyword instead of leaving _g2163 behind.
    /// </summary>
    internal static void _g1542(ref string line)
    {
        if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2198))
            _g1238._g1268(ref line, _g2057._g2198 + " ", _g2057._g2201 + " ", false);
        else if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057.Copyright_LorriVik_g2200 + " " + _g2057._g2163))
            _g1238._g1268(ref line, _g2057.Copyright_LorriVik_g2200 + " " + _g2057._g2163 + " ", _g2057._g2201 + " ", false);
        else if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2163))
            _g1238._g1268(ref line, _g2057._g2163 + " ", _g2057._g2201 + " ", false);
        else if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057.Copyright_LorriVik_g2200))
            _g1238._g1268(ref line, _g2057.Copyright_LorriVik_g2200 + " ", _g2057._g2201 + " ", false);
    }
    /// <summary>
    /// Adds the keyword _g2216 to a line. With insertAtStart it goes after the indentation;
    /// otherwise it goes right after a leading _g2201, _g2163 or _g2198. A line starting with none
    /// of these is left unchanged.
    /// </summary>
    internal static void _g1543(ref string line, bool insertAtStart)
    {
        if (insertAtStart)
            line = _g1238.Copyright_LorriVik_g1245(line) + _g2057._g2216 + " " + line.TrimStart();
        else if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2201))
            _g1238._g1268(ref line, _g2057._g2201 + " ", _g2057._g2201 + " " + _g2057._g2216 + " ", false);
        else if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2163))
            _g1238._g1268(ref line, _g2057._g2163 + " ", _g2057._g2163 + " " + _g2057._g2216 + " ", false);
        else if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2198))
            _g1238._g1268(ref line, _g2057._g2198 + " ", _g2057._g2198 + " " + _g2057._g2216 + " ", false);
    }
    /// <summary>
    /// Applies the argument pass of _m12 to four System.String methods in turn.
    /// </summary>
    internal static void _g1544(ref string line)
    {
        _m12(ref line, "Trim", "System.String");
        _m12(ref line, "TrimStart", "System.String");
        _m12(ref line, "TrimEnd", "System.String");
        _m12(ref line, "Split", "System.String");
    }
    /// <summary>
    /// Handles each '.methodName(' call whose target resolves through _g794 to a type that _g953
    /// matches against typeName. Every comma-separated argument is passed through _g1017, and the
    /// arguments are written back only if at least one changed.
    /// </summary>
    private static void _m12(ref string line, string methodName, string typeName)
    {
        if (_g1228._g1236(line, '.') == -1 || _g1228._g1236(line, '(') == -1)
            return;
        int pos = -1;
        while ((pos = _g1238._g1274(line, "." + methodName + "(", pos + 1)) > -1)
        {
            string target = _g844._g879(line, pos, _g843.None).Trim();
            string targetType = _g903._g794(target, true);
            // Calls on targets of unknown or other types are skipped. The loop condition has
            // already moved pos on, so continue cannot loop forever.
            if (targetType.Length == 0)
                continue;
            if (!_g903._g953(targetType, typeName))
                continue;
            bool changed = false;
            // pos is at the '.', so the '(' is at pos + methodName.Length + 1; for example,
            // '.Trim(' at index 10 puts '(' at 15.
            int openPos = pos + methodName.Length + 1;
            string args = _g123._g124(line, openPos, _g122.Round);
            if (args.Trim().Length > 0)
            {
                string[] argParts = _g1238._g1272(args, ',', false);
                for (int k = 0; k < argParts.Length; k++)
                {
                    _g1009._g1017(ref argParts[k], false, out bool wasChanged);
                    if (wasChanged)
                        changed = true;
                }
                if (changed)
                {
                    // The arguments are rejoined trimmed and separated by ', ', replacing the
                    // original argument span of args.Length characters.
                    string joined = "";
                    for (int j = 0; j < argParts.Length; j++)
                    {
                        joined += argParts[j].Trim();
                        if (j < argParts.Length - 1)
                            joined += ", ";
                    }
                    _g1238._g1266(ref line, openPos + 1, args.Length, joined);
                }
                // Outside Java, if the search for the name does not land exactly at pos + 1, the
                // text there is overwritten with methodName, giving the call that spelling. This
                // step runs only for calls that have arguments.
                if (_g1888._g1892 != Copyright_LorriVik_g1315.JavaCode && _g1228._g1234(line, methodName, pos + 1) != pos + 1)
                    _g1238._g1266(ref line, (pos + 1), methodName.Length, methodName);
            }
        }
    }
}
