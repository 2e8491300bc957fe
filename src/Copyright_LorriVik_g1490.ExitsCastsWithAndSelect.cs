/*
 * Rewrites single lines of VB source text into C# or Java text. It turns Exit and Continue
 * statements into jumps to numbered labels whose ids are stored on entries of a block list, adds "
 * != 0" or " == 0" to numeric conditions, and inserts casts around comparisons, assignments and
 * values. It also rewrites op_ operator method calls as operator expressions and prepares With and
 * Select statements. Each method takes the line by ref and edits it with string inserts and
 * removals. Several also take start and end indexes by ref and shift them so the caller's span
 * keeps bracketing the same text. The Exit and Continue methods share the caller's label counters
 * and block list, so label ids keep rising across calls, and the Select method pushes onto a
 * caller's stack and may insert a line into the caller's line list.
 */
using System;
using System.Collections.Generic;
using System.Text;


    internal static partial class Copyright_LorriVik_g1490
    {
        /// <summary>
        /// Convert the "Exit" statement.
        /// </summary>
        /// <param name="line">A string variable containing the VB "Exit" statement.</param>
        /// <param name="blockType">The type of block that the Exit statement applies to.</param>
        internal static bool Copyright_LorriVik_g1545(ref string line, ref int exitLabelCount, List<_g1601> blocks, Copyright_LorriVik_g1600 blockType, string exitText)
        {
            // With an empty block list there is no enclosing block: the line is left unchanged and
            // false is returned.
            if (blocks.Count > 0)
            {
                int i;
                _g1601 exitBlock;
                // A Try exit is reported through _g521._g542 with ExitTry and skips the search
                // below, but it still gets a label further down.
                if (blockType == Copyright_LorriVik_g1600.TryBlock)
                {
                    _g521._g542(Copyright_LorriVik_g520.ExitTry);
                }
                else
                {
                    // search backwards through each succeeding parent block until
                    // we reach the parent block that the Exit statement applies to:
                    for (i = blocks.Count - 1; i >= 0; i--)
                    {
                        // Blocks are scanned from the innermost (last in the list) outward.
                        exitBlock = blocks[i];
                        // Meeting a block of the requested kind before any loop or Select means
                        // the Exit targets its innermost enclosing construct, so the line is left
                        // unchanged and false is returned.
                        if (exitBlock._g1602 == blockType)
                            // the Exit statement matches the encountered block, so search analysis is complete:
                            return false;
                        // A For, Do, While or Select block met first ends the search: the Exit
                        // must jump past that construct, so a label is needed. Example: blocks
                        // [For, Do] with blockType For; index 1 holds Do, which is not For but
                        // stops the search, so the code goes on to build a label.
                        if (exitBlock._g1602 == Copyright_LorriVik_g1600.ForBlock || exitBlock._g1602 == Copyright_LorriVik_g1600.DoBlock || exitBlock._g1602 == Copyright_LorriVik_g1600.WhileBlock ||
                            exitBlock._g1602 == Copyright_LorriVik_g1600.SelectBlock)
                            break;
                    }
                    // Also reached when the search runs through every block with no match and no
                    // stop. If no block of blockType exists at all, the labelling loop below finds
                    // nothing, labelId stays 0, and the text uses label id 0.
                    _g521._g542(Copyright_LorriVik_g520.ExitStatementNotMatchingImmediatelyEnclosingBlock);
                }
                // mark the block that the Exit statement corresponds to:
                int labelId = 0;
                // iterate backwards in the list of classified blocks until reaching a matching parent block:
                for (int index = blocks.Count - 1; index >= 0; index--)
                {
                    // This second pass finds the innermost block of blockType, which may lie
                    // outside the loop or Select that stopped the first search.
                    _g1601 currBlock = blocks[index];
                    // if this classified block is the parent of the Exit statement:
                    if (currBlock._g1602 == blockType)
                    {
                        // The flag _g1603 is set on the matched block and its id in _g1604 is
                        // reused, so several Exit statements for one block share one label.
                        currBlock._g1603 = true;
                        // if this is the first Exit statement for the block, then make a unique id for it:
                        if (currBlock._g1604 == 0)
                        {
                            // The counter is owned by the caller and passed by ref, so ids stay
                            // unique across calls. Example: with exitLabelCount 0 the first
                            // labelled block gets 1; a second Exit for that block finds _g1604
                            // already 1 and reuses it; an Exit for a different block later gets 2.
                            exitLabelCount++;
                            currBlock._g1604 = exitLabelCount;
                        }
                        labelId = currBlock._g1604;
                        break;
                    }
                }

                // Java has labeled breaks, otherwise a goto is used:
                if (_g1888._g1892 == Copyright_LorriVik_g1315.JavaCode)
                {
                    // For Java the Exit text is handed to _g1238._g1267 with "break ExitLabel"
                    // plus the id, e.g. "break ExitLabel2"; for other targets the text is "goto
                    // ExitLabel2".
                    _g1238._g1267(ref line, exitText, "break ExitLabel" + labelId, false);
                }
                else
                {
                    _g1238._g1267(ref line, exitText, "goto ExitLabel" + labelId, false);
                }

                // True tells the caller the line now holds a jump.
                return true;
            }
            return false;
        }
        /// <summary>
        /// Convert the "Continue" statement.
        /// </summary>
        /// <param name="line">A string variable containing the VB "Continue" statement.</param>
        /// <param name="blockType">The type of block that the Continue statement applies to.</param>
        internal static bool _g1546(ref string line, ref int continueLabelCount, List<_g1601> blocks, Copyright_LorriVik_g1600 blockType, string continueText)
        {
            // An empty block list leaves the line unchanged and returns false.
            if (blocks.Count > 0)
            {
                int i;
                _g1601 exitBlock;
                // search backwards through each succeeding parent block until
                // we reach the parent block that the Continue statement applies to:
                for (i = blocks.Count - 1; i >= 0; i--)
                {
                    // Scans from the innermost block outward, as the Exit method does.
                    exitBlock = blocks[i];
                    if (exitBlock._g1602 == blockType)
                        // the Continue statement matches the encountered block, so search analysis is complete:
                        return false;
                    // Unlike Exit, a Select block does not stop this search. Example: blocks [For,
                    // Select] with blockType For: Select is skipped, For matches at index 0, and
                    // false is returned with no label.
                    if (exitBlock._g1602 == Copyright_LorriVik_g1600.ForBlock || exitBlock._g1602 == Copyright_LorriVik_g1600.DoBlock || exitBlock._g1602 == Copyright_LorriVik_g1600.WhileBlock)
                        break;
                }
                // There is no Try special case here, so every mismatch is reported before the
                // label is built.
                _g521._g542(Copyright_LorriVik_g520.ContinueStatementNotMatchingImmediatelyEnclosingBlock);
                // mark the block that the Continue statement corresponds to:
                int labelId = 0;
                // iterate backwards in the list of classified blocks until reaching a matching parent block:
                for (int index = blocks.Count - 1; index >= 0; index--)
                {
                    // If no block of blockType is found, labelId stays 0.
                    _g1601 currBlock = blocks[index];
                    // if this classified block is the parent of the Continue statement:
                    if (currBlock._g1602 == blockType)
                    {
                        currBlock.Copyright_LorriVik_g1605 = true;
                        // if this is the first Continue statement for the block, then make a unique id for it:
                        if (currBlock._g1606 == 0)
                        {
                            // Counter shared by ref across calls. Example: continueLabelCount 4
                            // gives this block id 5, and later Continue statements for the same
                            // block reuse 5.
                            continueLabelCount++;
                            currBlock._g1606 = continueLabelCount;
                        }
                        labelId = currBlock._g1606;
                        break;
                    }
                }

                // Java has labeled continues, otherwise a goto is used:
                if (_g1888._g1892 == Copyright_LorriVik_g1315.JavaCode)
                {
                    // Java gets "continue ContinueLabel" plus the id, e.g. "continue
                    // ContinueLabel5"; other targets get "goto ContinueLabel5".
                    _g1238._g1267(ref line, continueText, "continue ContinueLabel" + labelId, false);
                }
                else
                {
                    _g1238._g1267(ref line, continueText, "goto ContinueLabel" + labelId, false);
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Adjust any numeric If conditions and add " != 0" when the condition
        /// is a numeric expression.
        /// </summary>
        internal static void _g1547(ref string line)
        {
            if (_g1101.Copyright_LorriVik_g1105)
                return;

            // The condition is taken to start at the first '(' on the line; a line without one is
            // left unchanged.
            int openIndex = _g1228._g1236(line, '(');
            if (openIndex == -1)
                return;

            // closeIndex is found from openIndex with the Round kind and later serves as the
            // insertion point, so inserted text lands before the character at closeIndex.
            int closeIndex = _g123._g128(line, openIndex, _g122.Round);
            string condition = _g123._g124(line, openIndex, closeIndex).Trim();

            // The trimmed condition text is classified first; any one of the three tests below is
            // enough to treat it as numeric.
            _g899 conditionType = _g903._g947(condition);
            if (_g903._g932(conditionType)|| _g903._g923(condition) || _g1888._g116(condition))
            {
                // A condition with &, | or ^ is wrapped in extra parentheses, because in C# "!="
                // binds tighter than these operators. Inserting at closeIndex before openIndex
                // keeps openIndex valid. Example: "If (a & b)" with openIndex 3 and closeIndex 9
                // becomes "If (a & b) != 0)" and then "If ((a & b) != 0)".
                if (_g1228._g1236(condition, '&') > -1 || _g1228._g1236(condition, '|') > -1 || _g1228._g1236(condition, '^') > -1)
                {
                    line = line.Insert(closeIndex, ") != 0");
                    line = line.Insert(openIndex, "(");
                }
                else
                {
                    // C# and Java require booleans, so add " != 0" when the condition is a numeric expression:
                    line = line.Insert(closeIndex, " != 0");
                }
            }
        }
        /// <summary>
        /// Inserts a cast before the value on the right of a single '=' at position, but only when
        /// the parsed type and suffix of that value match castInfo. This applies only when
        /// castInfo._g2253 is non-empty.
        /// </summary>
        internal static void _g1548(ref string line, _g2248 castInfo, int position)
        {
            // Adjust numeric comparison values when needed:
            if (castInfo._g2253.Length > 0 && position < line.Length && _g1238._g1288(line, position) == '=')
            {
                // The search for '=' starts at position, which the test above tied to an '='.
                int equalsIndex = _g1228._g1236(line, '=', position);

                // only a single '=' is handled, not '==':
                if (_g1238._g1288(line, equalsIndex + 1) != '=')
                {
                    string rightValue = _g844.Copyright_LorriVik_g880(line, equalsIndex, _g843.None).Trim();
                    if (rightValue.Length > 0)
                    {
                        // The value is located in the line at or after the '=', and afterIndex
                        // points just past it.
                        int valueIndex = _g1228._g1234(line, rightValue, equalsIndex);
                        int afterIndex = valueIndex + rightValue.Length;
                        // If the text after the value begins with the keyword in _g2057._g2082
                        // followed by a space, the line is left unchanged.
                        if (_g1228._g1232(line.Substring(afterIndex).TrimStart(new char[0]), _g2057._g2082 + " "))
                            return;

                        string typeName;
                        string typeSuffix;
                        string remainder;
                        // All four conditions must hold: the value parses, nothing is left over,
                        // its suffix code from _g404._g414 equals castInfo._g2254, and _g903._g953
                        // accepts typeName against castInfo._g2253.
                        if (_g903._g118(rightValue, false, out typeName, out typeSuffix, out remainder) && remainder.Length == 0 && _g404._g414(typeSuffix) == castInfo._g2254 && _g903._g953(typeName, castInfo._g2253))
                        {
                            // The cast goes directly in front of the value. Example: a value at
                            // index 10 and cast type X give "(X)" starting at index 10.
                            line = line.Insert(valueIndex, "(" + castInfo.Copyright_LorriVik_g1425 + ")");
                        }
                    }
                }
            }
        }
        internal static void _g1549(ref string line, string castType, string expression, ref int startIndex, ref int endIndex)
        {
            if (_g1101.Copyright_LorriVik_g1105)
                return;

            // If a comparison operator between the compared values in the surrounding text expression
            // is not specifically defined, then add a cast to the other compared value to the type
            // normally assigned to the compared value in the C# code being generated:
            if (_g1852._g1873)
            {
                return;
            }

            // if there is an equals sign to the left:
            if (startIndex > 0 && _g1238.Copyright_LorriVik_g1290(line, startIndex - 1) == '=' &&
                !_g1228._g1233(line.Substring(0, startIndex).TrimEnd(new char[0]), "==") && !_g1228._g1233(line.Substring(0, startIndex).TrimEnd(new char[0]), "!="))
            {
                // A '.' right after the span means a member access follows, and that case gets no
                // left-side cast.
                if (endIndex == line.Length || line[endIndex] != '.')
                {
                    // the = might be an assignment to a variable rather than a comparison, so check for that:
                    int equalsIndex = _g1228._g1237(line, '=', startIndex - 1);
                    // leftValue is the trimmed text read by _g844._g879 from the '=' position; it
                    // is parsed for a type.
                    string leftValue = _g844._g879(line, equalsIndex, _g843.None).Trim();
                    string typeName;
                    string typeSuffix;
                    string remainder;
                    // A cast to the left value's type is added only when parsing succeeds, the
                    // type differs from castType, and _g903._g941 does not classify the type as
                    // Object.
                    if (_g903._g118(leftValue, true, out typeName, out typeSuffix, out remainder) && typeName != castType && _g903._g941(typeName) != _g899.Object)
                    {
                        // add a cast
                        string tempVar = "(" + typeName + ")";
                        line = line.Insert(startIndex, tempVar);
                        // Both indexes move by the cast length so they still bracket the
                        // expression. Example: the cast "(long)" has 6 characters, so startIndex 8
                        // and endIndex 12 become 14 and 18.
                        startIndex += tempVar.Length;
                        endIndex += tempVar.Length;
                    }
                }
            }

            // if there is an equals sign to the right:
            if (endIndex < line.Length && _g1238._g1288(line, endIndex) == '=')
            {
                int equalsIndex = _g1228._g1236(line, '=', endIndex);
                // Everything after the '=' up to the end of the line, trimmed and with trailing
                // ';' removed, is treated as the compared value.
                string rightValue = line.Substring(equalsIndex + 1).Trim().TrimEnd(new char[] { ';' });
                string typeName;
                string typeSuffix;
                string remainder;
                if (_g903._g118(rightValue, true, out typeName, out typeSuffix, out remainder) && typeName != castType)
                {
                    int suffixKind = _g404._g414(typeSuffix);

                    // avoid making a redundant cast:
                    if (!Copyright_LorriVik_g775.Copyright_LorriVik_g790(typeName, suffixKind, castType))
                    {
                        // This cast is inserted to the right of endIndex, so the caller's
                        // startIndex and endIndex stay valid without adjustment.
                        int valueIndex = _g1228._g1234(line, rightValue, equalsIndex + 1);
                        line = line.Insert(valueIndex, "(" + castType + ")");
                    }
                }
            }
        }

        /// <summary>
        /// Adds " != 0" or " == 0" after the span from startIndex to endIndex when it sits as an
        /// operand of &amp;&amp; or || inside parentheses. Where a '~' precedes the operand, the
        /// '~' is removed.
        /// </summary>
        internal static void Copyright_LorriVik_g1550(ref string line, string identifier, ref int startIndex, ref int endIndex)
        {
            if (_g1101.Copyright_LorriVik_g1105)
                return;

            // Text must exist both before and after the span, since both sides are inspected.
            if (endIndex < line.Length && startIndex > 0)
            {
                // When ')' follows the span, the span is the last operand, so the prefix before it
                // decides the change.
                if (_g1238._g1288(line, endIndex) == ')')
                {
                    // Example: "(a && b)" with span b becomes "(a && b != 0)". A prefix ending in
                    // " && ~" ends in '~', not "&&", so it fails this test and reaches the branch
                    // below.
                    if (_g1228._g1233(line.Substring(0, startIndex).TrimEnd(new char[0]), "&&") || _g1228._g1233(line.Substring(0, startIndex).TrimEnd(new char[0]), "||"))
                    {
                        // support adding != 0 to a numeric expression when it is a condition used with && and || instead of separately
                        line = line.Insert(endIndex, " != 0");
                    }
                    else if (_g1228._g1233(line.Substring(0, startIndex).TrimEnd(new char[0]), " && ~") || _g1228._g1233(line.Substring(0, startIndex).TrimEnd(new char[0]), " || ~"))
                    {
                        // support adding == 0 when a condition used with && or || has ~ applied to it

                        // An inner condition might be specified like the following: "x && ~y".
                        // If so, a " == 0" is inserted like the following: "x && ~y == 0".
                        // Then the "~" is removed like the following: "x && y == 0".
                        line = line.Insert(endIndex, " == 0");

                        // Traced example: "(x && ~y)" with startIndex 7 and endIndex 8 becomes "(x
                        // && ~y == 0)". The '~' at index 6 is then removed, giving "(x && y == 0)"
                        // with startIndex 6 and endIndex 7.
                        int tildeIndex = _g1228._g1237(line, '~', startIndex - 1);
                        line = line.Remove(tildeIndex, 1);
                        startIndex -= 1;
                        endIndex -= 1;
                        // After the removal, index tildeIndex holds the character that followed
                        // the '~'. If that is a space, as in "~ y", it is removed too, and both
                        // indexes move back once more.
                        if (line[tildeIndex] == ' ')
                        {
                            line = line.Remove(tildeIndex, 1);
                            startIndex -= 1;
                            endIndex -= 1;
                        }
                    }
                }
                else if (_g1228._g1231(line.Substring(0, startIndex).TrimEnd(new char[0]), '('))
                {
                    if (_g1228._g1232(line.Substring(endIndex).TrimStart(new char[0]), "&&") || _g1228._g1232(line.Substring(endIndex).TrimStart(new char[0]), "||"))
                    {
                        // support adding != 0 to a numeric expression when it is a condition used with && and || instead of separately
                        line = line.Insert(endIndex, " != 0");
                    }
                }
                else // support adding == 0 when a condition used with && or || has ~ applied to it:
                    if (_g1228._g1233(line.Substring(0, startIndex).TrimEnd(new char[0]), "(~"))
                    {
                        // Only a following && or || triggers the change. Traced example: "(~x &&
                        // y)" with startIndex 2 and endIndex 3 ends as "(x == 0 && y)" with
                        // startIndex 1 and endIndex 2.
                        if (_g1228._g1232(line.Substring(endIndex).TrimStart(new char[0]), "&&") || _g1228._g1232(line.Substring(endIndex).TrimStart(new char[0]), "||"))
                        {
                            // An inner condition might be specified like the following: "(~x && y)".
                            // If so, a " == 0" is inserted like the following: "(~x == 0 && y)".
                            // Then the "~" is removed like the following: "(x == 0 && y)".
                            line = line.Insert(endIndex, " == 0");

                            int tildeIndex = _g1228._g1237(line, '~', startIndex - 1);
                            line = line.Remove(tildeIndex, 1);
                            startIndex -= 1;
                            endIndex -= 1;
                            if (line[tildeIndex] == ' ')
                            {
                                line = line.Remove(tildeIndex, 1);
                                startIndex -= 1;
                                endIndex -= 1;
                            }
                        }
                    }
            }
        }
        /// <summary>
        /// Rewrites calls of the form Type.op_Name(args) into plain operator expressions, handling
        /// each "op_" occurrence on the line in turn.
        /// </summary>
        internal static void _g1551(ref string line)
        {
            // Quick exit for lines with no '(' or no '_', since neither kind of call can appear in
            // them.
            if (_g1228._g1236(line, '(') == (-1) || _g1228._g1236(line, '_') == (-1))
                return;

            int opIndex = -1;
            // Each search starts one character past the previous hit. A continue inside the switch
            // below moves to the next iteration of this loop and leaves that call unchanged.
            while (line.Length > opIndex && (opIndex = _g1238._g1274(line, "op_", opIndex + 1, true, false)) > -1)
            {
                int parenIndex = _g1228._g1236(line, '(', opIndex);
                if (parenIndex == -1)
                    return;

                // opName is the text from "op_" up to the next '(', e.g. "op_Addition".
                string opName = line.Substring(opIndex, parenIndex - opIndex).Trim();

                // op_Explicit is only reported through _g521._g542 and is not rewritten.
                if (_g1238._g1249(opName, "op_Explicit"))
                {
                    _g521._g542(Copyright_LorriVik_g520.OpExplicit);

                    continue;
                }

                // The type name is read from the text before opIndex - 1, which drops the
                // character just before "op_", such as the '.' in "T.op_Addition"; an empty result
                // leaves the call unchanged.
                string typeName = _g446._g452(line.Substring(0, opIndex - 1));
                if (typeName.Length == 0)
                {
                    continue;
                }

                // Example: "T.op_Implicit(x)" passes "T.op_Implicit" with "(C)" to _g1238._g1267,
                // where C is the result of _g1888._g1902 for T; the argument list stays in place
                // after it.
                if (_g1238._g1249(opName, "op_Implicit"))
                {
                    string castType = _g1888._g1902(typeName);
                    _g1238._g1267(ref line, typeName + "." + opName, "(" + castType + ")", true);

                    continue;
                }

                // The text inside the round brackets starting at parenIndex is taken as the
                // argument list; calls with no arguments are skipped.
                string arguments = _g123._g124(line, parenIndex, _g122.Round);
                if (arguments.Trim().Length == 0)
                    continue;

                // The arguments are split at ',' and then counted against each operator's arity.
                string[] args = _g1238._g1272(arguments, ',', false);
                string replacement = "";

                string name = opName;

                // Every case checks the argument count first; a wrong count, or an operator name
                // not listed, leaves the call unchanged.
                switch (name)
                {
                    case "op_Addition":
                        if (args.Length != 2)
                            continue;
                        replacement = args[0].Trim() + " + " + args[1].Trim();
                        break;
                    case "op_BitwiseAnd":
                        if (args.Length != 2)
                            continue;
                        replacement = args[0].Trim() + " & " + args[1].Trim();
                        break;
                    case "op_BitwiseOr":
                        if (args.Length != 2)
                            continue;
                        replacement = args[0].Trim() + " | " + args[1].Trim();
                        break;
                    case "op_Decrement":
                        if (args.Length != 1)
                            continue;
                        replacement = args[0].Trim() + "--";
                        break;
                    case "op_Division":
                        if (args.Length != 2)
                            continue;
                        replacement = args[0].Trim() + " / " + args[1].Trim();
                        break;
                    case "op_Equality":
                        if (args.Length != 2)
                            continue;
                        replacement = args[0].Trim() + " == " + args[1].Trim();
                        break;
                    case "op_ExclusiveOr":
                        if (args.Length != 2)
                            continue;
                        replacement = args[0].Trim() + " ^ " + args[1].Trim();
                        break;
                    // op_False and op_True become comparisons with the literal false or true.
                    case "op_False":
                        if (args.Length != 1)
                            continue;
                        replacement = args[0].Trim() + " == false";
                        break;
                    case "op_GreaterThan":
                        if (args.Length != 2)
                            continue;
                        replacement = args[0].Trim() + " > " + args[1].Trim();
                        break;
                    case "op_GreaterThanOrEqual":
                        if (args.Length != 2)
                            continue;
                        replacement = args[0].Trim() + " >= " + args[1].Trim();
                        break;
                    case "op_Increment":
                        if (args.Length != 1)
                            continue;
                        replacement = args[0].Trim() + "++";
                        break;
                    case "op_Inequality":
                        if (args.Length != 2)
                            continue;
                        replacement = args[0].Trim() + " != " + args[1].Trim();
                        break;
                    case "op_LessThan":
                        if (args.Length != 2)
                            continue;
                        replacement = args[0].Trim() + " < " + args[1].Trim();
                        break;
                    case "op_LessThanOrEqual":
                        if (args.Length != 2)
                            continue;
                        replacement = args[0].Trim() + " <= " + args[1].Trim();
                        break;
                    case "op_LogicalNot":
                        if (args.Length != 1)
                            continue;
                        // Note the spaces: "op_LogicalNot(x)" yields " ! x".
                        replacement = " ! " + args[0].Trim();
                        break;
                    case "op_Modulus":
                        if (args.Length != 2)
                            continue;
                        replacement = args[0].Trim() + " % " + args[1].Trim();
                        break;
                    case "op_Multiply":
                        if (args.Length != 2)
                            continue;
                        replacement = args[0].Trim() + " * " + args[1].Trim();
                        break;
                    case "op_OnesComplement":
                        if (args.Length != 1)
                            continue;
                        replacement = "~" + args[0].Trim();
                        break;
                    case "op_Subtraction":
                        if (args.Length != 2)
                            continue;
                        replacement = args[0].Trim() + " - " + args[1].Trim();
                        break;
                    case "op_True":
                        if (args.Length != 1)
                            continue;
                        replacement = args[0].Trim() + " == true";
                        break;
                    case "op_UnaryNegation":
                        if (args.Length != 1)
                            continue;
                        replacement = "-" + args[0].Trim();
                        break;
                    case "op_UnaryPlus":
                        if (args.Length != 1)
                            continue;
                        replacement = "+" + args[0].Trim();
                        break;
                    default:
                        continue;
                }

                // The arguments are replaced first, while parenIndex still measures the unchanged
                // prefix; then the "Type.op_Name" prefix is removed. Example: "y =
                // T.op_Addition(a, b)" becomes "y = T.op_Addition(a + b)" and then "y = (a + b)".
                _g1238._g1266(ref line, parenIndex + 1, arguments.Length, replacement);

                _g1238._g1267(ref line, typeName + "." + opName, "", false);
            }
        }

        internal static void _g1552(ref string line, List<string> lines, int lineIndex, StringBuilder output, out string withExpression, out string tempVariable, out string typedExpression)
        {
            // These two out values stay empty unless the temp-variable path below sets them;
            // withExpression is set in every path.
            tempVariable = "";
            typedExpression = "";

            withExpression = line.Trim().Substring(_g2057.Copyright_LorriVik_g2240.Length).Trim();
            // An expression fully enclosed by one outer pair of parentheses is unwrapped, and the
            // line is rebuilt with its indent. Example: "With (a.b)" becomes "With a.b".
            if (_g1228.Copyright_LorriVik_g1230(withExpression, '(') && _g123._g128(withExpression, 0, _g122.Round) == withExpression.Length - 1)
            {
                withExpression = withExpression.Substring(1, withExpression.Length - 2).Trim();
                line = _g1238.Copyright_LorriVik_g1245(line) + "With " + withExpression;
            }

            // If the expression does not end in ')' and contains _g2057._g2177 outside round
            // brackets, "()" is appended to both the expression and the line.
            if (!_g1228._g1231(withExpression, ')'))
            {
                int index = _g1238.Copyright_LorriVik_g1275(withExpression, _g2057._g2177, 0, false, true);
                if (index > -1 && !_g123._g131(withExpression, index, _g122.Round))
                {
                    withExpression += "()";
                    line += "()";
                }
            }

            int endWithIndex;
            // The temp-variable logic runs only for expressions ending in ')' that have a matching
            // "End With"; endWithIndex marks that line.
            if (_g1228._g1231(withExpression, ')') && _g1728.Copyright_LorriVik_g1745(lines, "End With", _g1317.Local, lineIndex, true, false, out endWithIndex, ""))
            {
                // look for a single statement
                int statementCount = 0;
                // Counts the lines between With and End With that are non-blank and do not start
                // with "//".
                for (int i = lineIndex + 1; i < endWithIndex; i = i + 1)
                {
                    string statement = lines[i].Trim();
                    if (statement.Length > 0 && !_g1228._g1232(statement, "//"))
                        statementCount++;
                }
                // A body with exactly one statement keeps the expression as it is and gets no temp
                // variable.
                if (statementCount == 1)
                    return;

                string typeName = "";
                string typeSuffix = "";
                string remainder = "";
                bool hasDeclaration = _g2322.Copyright_LorriVik_g825(withExpression).Length > 0;
                if (!hasDeclaration && _g903._g118(withExpression, true, out typeName, out typeSuffix, out remainder))
                {
                    typedExpression = typeName + typeSuffix + remainder;
                }

                // A temp name is taken from _g1328._g1354 when a type was found or no declaration
                // exists. It is registered through _g2322._g2353 only when the type is known, with
                // a non-empty remainder passed as a flag.
                if (typeName.Length > 0 || !hasDeclaration)
                {
                    tempVariable = _g1328._g1354;

                    if (typeName.Length > 0)
                    {
                        _g2322._g2353(tempVariable, "", false, "", typeName, typeSuffix, remainder, false, false, remainder.Length > 0, false, false, false, false, false, false, false);
                    }
                }
            }
        }

        internal static void _g1553(ref string line, List<string> lines, int lineIndex, string text, Stack<string> withExpressions, ref bool pendingFlag, ref bool convertedToSwitch, Stack<_g1632> selectBlocks, ref bool selectStarted, out bool useIfStatements)
        {
            useIfStatements = false;

            // Makes sure the line starts with the two keywords _g2057._g2211 and _g2057._g2089
            // joined by a space, inserting the second one if it is missing.
            if (!_g1238.Copyright_LorriVik_g1250(line.TrimStart(new char[0]), _g2057._g2211 + " " + _g2057._g2089))
                _g1238._g1267(ref line, _g2057._g2211, _g2057._g2211 + " " + _g2057._g2089, false);

            string selectExpression;
            bool expressionFlag;
            // _g1646 supplies the tested expression and decides whether the Select becomes an if
            // chain or a switch.
            Copyright_LorriVik_g1640._g1646(line, lines, lineIndex, text, out selectExpression, out useIfStatements, out expressionFlag);
            _g1632 selectBlock = new _g1632();
            selectBlock._g1633 = useIfStatements;
            selectBlock._g1634 = expressionFlag;

            // _g1639 is set when the next line found by _g844._g872 begins with _g2057._g2122.
            int nextIndex = _g844._g872(lines, lineIndex + 1);
            if (nextIndex > -1 && _g1238.Copyright_LorriVik_g1250(lines[nextIndex].Trim(), _g2057._g2122))
            {
                selectBlock._g1639 = true;
            }
            // The block is pushed before the paths split, so both the if-chain path and the switch
            // path leave one new entry on the stack, and both clear pendingFlag and set
            // selectStarted.
            selectBlocks.Push(selectBlock);

            pendingFlag = false;
            selectStarted = true;

            if (useIfStatements)
            {
                // When inside a With, the innermost With expression is applied to the tested
                // expression through _g1101._g1142.
                if (withExpressions.Count > 0)
                    _g1101._g1142(ref selectExpression, withExpressions.Peek());

                string indent = _g1238.Copyright_LorriVik_g1245(line);

                // store the tested expression in a temporary variable when it can't be repeated safely:
                bool needsTempVariable;
                // An expression ending in "()" is always stored in a temp variable so that it is
                // evaluated once; other expressions are judged by _g2322._g814.
                if (!_g1228._g1233(selectExpression, "()"))
                {
                    needsTempVariable = _g2322._g814(selectExpression);
                }
                else
                {
                    needsTempVariable = true;
                }

                if (needsTempVariable)
                {
                    string tempVariable = _g1328._g1354;
                    string declaration = indent + "Dim " + tempVariable + " = " + selectExpression;
                    // The new declaration goes right after the Select line with the same indent,
                    // so later lines in the list move down by one. Example: indent of four spaces
                    // and a temp name t give "    Dim t = " followed by the expression.
                    lines.Insert(lineIndex + 1, declaration);
                    selectBlock.Copyright_LorriVik_g1635 = tempVariable;
                }
                else
                {
                    selectBlock.Copyright_LorriVik_g1635 = selectExpression;
                }

                selectBlock._g1631 = _g1238.Copyright_LorriVik_g1245(line);

                // align the indentation of the Case blocks with the Select statement:
                int endIndex = _g1728._g1738(lines, lineIndex);
                int caseIndex;
                if (endIndex > -1 && _g1728.Copyright_LorriVik_g1745(lines, "Case ", _g1317.Local, lineIndex + 1, false, true, out caseIndex, ""))
                {
                    string caseIndent = _g1238.Copyright_LorriVik_g1245(lines[caseIndex]);
                    // Indentation is adjusted only when Case lines sit deeper than the Select.
                    // Example: a Select at 4 spaces and a Case at 8 spaces pass both indents to
                    // _g1301 for every line up to endIndex.
                    if (caseIndent.Length > indent.Length)
                    {
                        for (int i = lineIndex + 1; i < endIndex; i++)
                        {
                            string caseLine = lines[i];
                            _g1238._g1301(ref caseLine, caseIndent, indent);
                            lines[i] = caseLine;
                        }
                    }
                }
                // The if-chain path ends here without setting convertedToSwitch.
                return;
            }

            // the switch expression must be surrounded by parentheses,
            // so add them when they are not already there:
            if (_g844.Copyright_LorriVik_g885(selectExpression))
            {
                line = _g1238.Copyright_LorriVik_g1245(line) + "switch " + selectExpression;
            }
            else
            {
                line = _g1238.Copyright_LorriVik_g1245(line) + "switch (" + selectExpression + ")";
            }

            string typeName;
            string genericPart;
            string remainder;
            if (_g903._g118(selectExpression, true, out typeName, out genericPart, out remainder))
            {
                if (_g903.Copyright_LorriVik_g925(typeName, genericPart))
                {
                    selectBlock._g1636 = typeName + genericPart;
                }
                else if (genericPart.Length > 0 && _g903._g921(typeName))
                {
                    string genericArgument = _g123._g124(genericPart, 0, _g122.Angle).Trim();
                    if (_g1888._g81(genericArgument))
                    {
                        selectBlock._g1637 = genericArgument;
                        selectBlock._g1638 = true;
                    }
                }
                else if (_g1888._g81(typeName))
                {
                    selectBlock._g1637 = typeName;
                }
            }

            // Set only on the switch path.
            convertedToSwitch = true;
        }

        /// <summary>
        /// Adds a conversion or cast around the span from startIndex to endIndex and returns
        /// whether the line changed. For C# output a "var" type, an Object value type, or the
        /// _g1852._g1873 flag each give false with no change.
        /// </summary>
        internal static bool _g1554(ref string line, string identifier, string typeName, _g899 valueType, ref int startIndex, ref int endIndex)
        {
            // never cast to "var":
            if (_g1888._g1892 == Copyright_LorriVik_g1315.CSharpCode && typeName == "var")
                return false;

            if (valueType == _g899.Object)
                return false;


            if (_g1852._g1873)
            {
                return false;
            }

            int castLength;
            // String values get "(string[])" when the type ends in ']', or ".ToString()" after the
            // span otherwise. Text inserted at endIndex lies outside the span, so endIndex is left
            // as it is in that case.
            if (valueType == _g899.String)
            {
                if (_g1228._g1231(typeName, ']'))
                {
                    string arrayCast = "(string[])";
                    line = line.Insert(startIndex, arrayCast);
                    castLength = arrayCast.Length;
                    startIndex += castLength;
                    endIndex += castLength;
                }
                else
                {
                    line = line.Insert(endIndex, ".ToString()");
                }
                return true;
            }
           
            // A conversion name from _g1101._g1138 is looked up only for types that do not end in
            // ']' or ')'; an empty result falls back to a plain cast.
            string conversion = !_g1228._g1231(typeName, ']') && !_g1228._g1231(typeName, ')')? _g1101._g1138(valueType) : "";
            if (conversion.Length > 0)
            {
                // add a closing parenthesis, so cast to a whole expression rather than just the inside value:
                line = line.Insert(endIndex, ")");
                // The ")" is inserted before the opening text so that startIndex still points at
                // the span. Example: "x = y" with span y at 4 and 5 and conversion F becomes "x =
                // y)" and then "x = F(y)".
                line = line.Insert(startIndex, conversion + "(");

                // with increased string lengths due to casts, the closing identifier index must be recalculated:
                startIndex = _g1238.Copyright_LorriVik_g1275(line, identifier, startIndex, false, true);
                endIndex = startIndex + identifier.Length;

            }
            else
            {
                // if no default conversion method is defined, then
                // cast the expression normally by surrounding it with (type):

                string cast = "(" + typeName + ")";
                line = line.Insert(startIndex, cast);
                castLength = cast.Length;
                // Both indexes shift by the cast length. Example: "(int)" is 5 characters, so a
                // span at 3 to 4 becomes 8 to 9.
                startIndex += castLength;
                endIndex += castLength;
            }

            return true;
        }
        /// <summary>
        /// Builds cast text around value and writes it over the line from startIndex through
        /// endIndex inclusive, since the replaced length is endIndex - startIndex + 1.
        /// </summary>
        private static void _m13(ref string line, string typeName, string value, int startIndex, int endIndex)
        {
            string discarded;
            // typeName is passed by ref to _g1518 and may change; the second result is not used.
            _g1518(ref typeName, out discarded, false, -1, -1);
            string baseType;
            string arrayPart;
            int parenIndex;
            // A type containing '(' is split into a base name and an array part, which _g844._g888
            // derives from the text starting at that '('.
            if (_g1228._g1236(typeName, '(') > -1)
            {
                parenIndex = _g1228._g1236(typeName, '(');
                baseType = typeName.Substring(0, parenIndex).Trim();
                arrayPart = _g844._g888(typeName.Substring(parenIndex));
            }
            else
            {
                baseType = typeName;
                arrayPart = "";
            }
            typeName = baseType;

            bool _potentialParentheses = true;
            bool valueIsLast;
            // A value ending at the last character of the line needs no outer parentheses.
            if (endIndex == line.Length - 1)
            {
                _potentialParentheses = false;
                valueIsLast = true;
            }
            else
            {
                valueIsLast = false;
                char currChar = '\0';
                currChar = _g1238._g1288(line, endIndex + 1);
                // A following ',', ')', ']', '=' or '!' also makes outer parentheses unnecessary.
                if (currChar == ',' || currChar == ')' || currChar == ']' || currChar == '=' || currChar == '!')
                    _potentialParentheses = false;
            }

            // A leading _g2057._g2077 keyword and its space are removed from the value.
            if (_g1238.Copyright_LorriVik_g1250(value, _g2057._g2077 + " "))
                value = value.Substring(_g2057._g2077.Length + 1);

            bool _keepIt = false;
            bool _startsWithWord;
            // When _g844._g886 accepts the value, it is wrapped in its own parentheses; for C#
            // with a type accepted by _g1888._g81 and a value classified as String, a ToInt32 call
            // is also added.
            if (_g844._g886(value))
            {
                if (_g1888._g1892 == Copyright_LorriVik_g1315.CSharpCode && _g1888._g81(typeName))
                {
                    string valueType = _g903._g794(value, true);
                    if (valueType.Length > 0)
                        _keepIt = _g903._g941(valueType) == _g899.String;
                }
                _startsWithWord = true;
            }
            else
                if (_g1888._g1892 == Copyright_LorriVik_g1315.CSharpCode)
                {
                    if (_g1888._g81(typeName))
                    {
                        string valueType = _g903._g794(value, true);
                        if (_g903._g941(valueType) == _g899.String)
                            _keepIt = true;
                    }
                    _startsWithWord = _keepIt;
                }
                else
                    _startsWithWord = false;
            string tempVar = "";
            if (_potentialParentheses)
                tempVar = "(";
            string prefix = tempVar;
            // Example: type T, value v, outer parentheses wanted, no ToInt32 and no wrapping give
            // "((T)v)".
            tempVar = prefix + "(" + typeName + arrayPart + ")";
            if (_keepIt)
                tempVar += _g292._g299(_g291._g1828) + ".ToInt32";
            if (_startsWithWord)
                tempVar += "(" + value + ")";
            else
                tempVar += value;
            if (_potentialParentheses)
                tempVar += ")";
            if (!valueIsLast)
            {
                // When the value is not last, the next '(' after the span may be edited through
                // _g1101._g1143 before the span is replaced, since the span's indexes lie to the
                // left of it.
                int nextParen = _g1238._g1274(line, '(', endIndex + 1);
                if (nextParen > -1)
                    if (!_g1238.Copyright_LorriVik_g1260(line.Substring(endIndex, nextParen - endIndex), " )"))
                        if (_g1888._g71(typeName) || arrayPart.Length > 0)
                            _g1101._g1143(ref line, nextParen);
            }
            // Replaces the inclusive span with the assembled cast text.
            _g1238._g1266(ref line, startIndex, endIndex - startIndex + 1, tempVar);
        }
    }
