using System;
using System.Collections.Generic;
using System.Text;

internal static partial class Copyright_LorriVik_g1490 {

    private static void Copyright_LorriVik_m11(ref string line) {
        // Only lines holding '=' or '<' can contain the comparisons this method rewrites, so other
        // lines return untouched.
        if (Copyright_LorriVik_g1228.Copyright_LorriVik_g1236(line, '=') > -1 || Copyright_LorriVik_g1228.Copyright_LorriVik_g1236(line, '<') > -1) {
            foreach (string typeName in Copyright_LorriVik_m10) {
                Copyright_LorriVik_g1238.Copyright_LorriVik_g1267(ref line, typeName + Copyright_LorriVik_g2057.Copyright_LorriVik_g2244, typeName + " " + Copyright_LorriVik_g2057.Copyright_LorriVik_g2244, true);

                int matchIndex = -1;
                // Each pass resumes one past the last match, and the replacement length at that
                // point does not move earlier text, so the indices found before it stay valid.
                while ((matchIndex = Copyright_LorriVik_g1238.Copyright_LorriVik_g1274(line, typeName + " " + Copyright_LorriVik_g2057.Copyright_LorriVik_g2244, matchIndex + 1)) > -1) {
                    // Takes the operand text to the left of the match; an empty result sends
                    // control to the '$' check below instead of the type check.
                    var leftOperand = Copyright_LorriVik_g844.Copyright_LorriVik_g879(line, matchIndex, Copyright_LorriVik_g843.None);
                    if (leftOperand.Length > 0) {
                        string leftType = Copyright_LorriVik_g903.Copyright_LorriVik_g794(leftOperand, true);
                        // The rewrite to "" happens only when the left operand has a known type
                        // that classifies as String; unknown or other types leave the line as it
                        // is.
                        if (leftType.Length > 0 && Copyright_LorriVik_g903.Copyright_LorriVik_g941(leftType) == Copyright_LorriVik_g899.String) {
                            Copyright_LorriVik_g1238.Copyright_LorriVik_g1266(ref line, matchIndex + 3, Copyright_LorriVik_g2057.Copyright_LorriVik_g2244.Length, "\"\"");
                        }
                    } else {
                        // With no usable left operand, the text before the match, with trailing
                        // whitespace trimmed, must end in '$' before the value is replaced with
                        // "".
                        if (Copyright_LorriVik_g1228.Copyright_LorriVik_g1231(line.Substring(0, matchIndex).TrimEnd(new char[0]), '$')) {
                            Copyright_LorriVik_g1238.Copyright_LorriVik_g1266(ref line, matchIndex + 3, Copyright_LorriVik_g2057.Copyright_LorriVik_g2244.Length, "\"\"");
                        }
                    }
                }
            }
        }
    }

    internal static void Copyright_LorriVik_g1531(ref string line) {
        // A line with no '(' cannot hold the call, so the scan is skipped.
        if (Copyright_LorriVik_g1228.Copyright_LorriVik_g1236(line, '(') == -1)
            return;

        int matchIndex = -1;
        while ((matchIndex = Copyright_LorriVik_g1238.Copyright_LorriVik_g1275(line, "DirectCast(", matchIndex + 1)) > -1) {
            // Because the search pattern ends in "(", adding the length of "DirectCast" to the
            // match start gives the index of that opening parenthesis.
            int parenOpenIndex = matchIndex + "DirectCast".Length;
            int parenCloseIndex = Copyright_LorriVik_g123.Copyright_LorriVik_g128(line, parenOpenIndex, Copyright_LorriVik_g122.Round);
            string arguments = Copyright_LorriVik_g123.Copyright_LorriVik_g124(line, parenOpenIndex, parenCloseIndex);
            if (arguments.Trim().Length != 0) {
                // Calls with anything other than exactly two parts after splitting on ',' are left
                // as they are, as are calls with blank arguments.
                var parts = Copyright_LorriVik_g1238.Copyright_LorriVik_g1272(arguments, ',', false);
                if (parts.Length == 2) {
                    string expression = parts[0].Trim();
                    string targetType = parts[1].Trim();

                    Copyright_LorriVik_m13(ref line, targetType, expression, matchIndex, parenCloseIndex);
                }
            }
        }
    }

    /// <summary>
    /// Rewrites Microsoft.VisualBasic.Conversion.CTypeDynamic calls into C-style casts, in both the
    /// generic form CTypeDynamic(Of T)(expr) and the two-argument form CTypeDynamic(expr,
    /// GetType(T)).
    /// </summary>
    internal static void Copyright_LorriVik_g1532(ref string line) {
        if (Copyright_LorriVik_g1228.Copyright_LorriVik_g1236(line, '(') == -1)
            return;

        // A line shorter than the qualified name cannot contain it, so the search is skipped.
        if (line.Length < "Microsoft.VisualBasic.Conversion.CTypeDynamic".Length)
            return;

        int matchIndex = -1;
        while ((matchIndex = Copyright_LorriVik_g1238.Copyright_LorriVik_g1275(line, "Microsoft.VisualBasic.Conversion.CTypeDynamic", matchIndex + 1)) > -1) {
            // If the character read after the name is not '(', the method returns, which also
            // stops any later occurrences on the same line from being rewritten.
            if (Copyright_LorriVik_g1238.Copyright_LorriVik_g1288(line, matchIndex + "Microsoft.VisualBasic.Conversion.CTypeDynamic".Length) != '(')
                return;

            int parenOpenIndex = Copyright_LorriVik_g1228.Copyright_LorriVik_g1236(line, '(', matchIndex + "Microsoft.VisualBasic.Conversion.CTypeDynamic".Length);
            // Text after the opening parenthesis that starts with "Of " marks the generic form,
            // whose type sits in the first parenthesis pair and whose argument sits in the second.
            if (Copyright_LorriVik_g1238.Copyright_LorriVik_g1250(line.Substring(parenOpenIndex + 1).TrimStart(new char[0]), "Of ")) {
                int parenCloseIndex1 = Copyright_LorriVik_g123.Copyright_LorriVik_g128(line, parenOpenIndex, Copyright_LorriVik_g122.Round);
                // The generic form is rewritten only when its type list closes and another
                // parenthesis pair follows directly.
                if (parenCloseIndex1 > -1 && Copyright_LorriVik_g1238.Copyright_LorriVik_g1288(line, parenCloseIndex1 + 1) == '(') {
                    int argsOpenIndex = Copyright_LorriVik_g1228.Copyright_LorriVik_g1236(line, '(', parenCloseIndex1 + 1);
                    string expression = Copyright_LorriVik_g123.Copyright_LorriVik_g124(line, argsOpenIndex, Copyright_LorriVik_g122.Round).Trim();
                    if (expression.Length > 0) {
                        // The type is the first pair's trimmed content minus the leading "Of ", so
                        // (Of Integer) yields Integer.
                        string targetType = Copyright_LorriVik_g123.Copyright_LorriVik_g124(line, parenOpenIndex, Copyright_LorriVik_g122.Round).Trim().Substring("Of ".Length);
                        string castExpression;
                        if (Copyright_LorriVik_g844.Copyright_LorriVik_g886(expression))
                            castExpression = "(" + targetType + ")(" + expression + ")";
                        else
                            castExpression = "(" + targetType + ")" + expression;
                        int parenCloseIndex2 = Copyright_LorriVik_g123.Copyright_LorriVik_g128(line, argsOpenIndex, Copyright_LorriVik_g122.Round);
                        // Replaces everything from the start of the qualified name through the
                        // argument list's closing parenthesis; a match at 0 that closes at 40
                        // replaces 41 characters.
                        Copyright_LorriVik_g1238.Copyright_LorriVik_g1266(ref line, matchIndex, 1 + parenCloseIndex2 - matchIndex, castExpression);
                    }
                }
            } else {
                // The non-generic form must split into exactly two arguments, and the second must
                // start with GetType( for any change to be made.
                string arguments = Copyright_LorriVik_g123.Copyright_LorriVik_g124(line, parenOpenIndex, Copyright_LorriVik_g122.Round).Trim();
                if (arguments.Length > 0) {
                    var parts = Copyright_LorriVik_g1238.Copyright_LorriVik_g1272(arguments, ',', false);
                    if (parts.Length == 2) {
                        string typeArgument = parts[1].Trim();
                        if (Copyright_LorriVik_g1228.Copyright_LorriVik_g1232(typeArgument, "GetType(")) {
                            string expression = parts[0].Trim();
                            int typeParenIndex = Copyright_LorriVik_g1228.Copyright_LorriVik_g1236(typeArgument, '(');
                            // The target type is the trimmed content of the GetType parentheses.
                            string targetType = Copyright_LorriVik_g123.Copyright_LorriVik_g124(typeArgument, typeParenIndex, Copyright_LorriVik_g122.Round).Trim();
                            string castExpression;
                            if (Copyright_LorriVik_g844.Copyright_LorriVik_g886(expression))
                                castExpression = "(" + targetType + ")(" + expression + ")";
                            else
                                castExpression = "(" + targetType + ")" + expression;
                            // Here the replaced span ends at the closing parenthesis of the outer
                            // call, since this form has only one argument list.
                            int parenCloseIndex = Copyright_LorriVik_g123.Copyright_LorriVik_g128(line, parenOpenIndex, Copyright_LorriVik_g122.Round);
                            Copyright_LorriVik_g1238.Copyright_LorriVik_g1266(ref line, matchIndex, 1 + parenCloseIndex - matchIndex, castExpression);
                        }
                    }
                }
            }
        }
    }

    internal static void Copyright_LorriVik_g1533(ref string line, string name, ref int startIndex, ref int endIndex, int maxArguments, int minArguments, string memberName, bool checkPrefix, bool keepOriginalName, bool adjustArguments, bool allowExtraArguments) {
        // A base( call, with '(' right at endIndex, is left untouched.
        if (name == "base" && endIndex < line.Length && Copyright_LorriVik_g1238.Copyright_LorriVik_g1288(line, endIndex) == '(')
            return;

        if (checkPrefix && Copyright_LorriVik_g1238.Copyright_LorriVik_g1249(name, Copyright_LorriVik_g2057.Copyright_LorriVik_g2098) && Copyright_LorriVik_g1228.Copyright_LorriVik_g1232(line.Substring(startIndex), Copyright_LorriVik_g2057.Copyright_LorriVik_g2098))
            return;

        if (Copyright_LorriVik_g1228.Copyright_LorriVik_g1233(line.Substring(0, startIndex).TrimEnd(new char[0]), Copyright_LorriVik_g2057.Copyright_LorriVik_g2247))
            return;

        int memberDotIndex = -1;
        int parenOpenIndex = -1;

        // The member path is taken only when name.memberName begins exactly at startIndex;
        // memberDotIndex then points at the dot right after the name.
        if (Copyright_LorriVik_g1238.Copyright_LorriVik_g1274(line, name + "." + memberName, startIndex, false, false) == startIndex) {
            memberDotIndex = startIndex + name.Length;
            if (memberDotIndex > 0) {
                // Assumes endIndex marks the dot after the name: with name "s" at 0, endIndex 1
                // and memberName "Len", the text after the member starts at 5.
                int afterMemberIndex = endIndex + 1 + memberName.Length;
                // A generic member call such as s.Len(Of T)(x) has its type list first, so the
                // argument list is the parenthesis pair that directly follows the type list.
                bool hasTypeArguments = Copyright_LorriVik_g1238.Copyright_LorriVik_g1250(line.Substring(afterMemberIndex).TrimStart(new char[0]), "(Of ");
                if (hasTypeArguments) {
                    int typeArgsOpenIndex = Copyright_LorriVik_g1228.Copyright_LorriVik_g1236(line, '(', afterMemberIndex);
                    int typeArgsCloseIndex = Copyright_LorriVik_g123.Copyright_LorriVik_g128(line, typeArgsOpenIndex, Copyright_LorriVik_g122.Round);
                    if (typeArgsCloseIndex > -1 && Copyright_LorriVik_g1238.Copyright_LorriVik_g1288(line, typeArgsCloseIndex + 1) == '(')
                        parenOpenIndex = Copyright_LorriVik_g1228.Copyright_LorriVik_g1236(line, '(', typeArgsCloseIndex + 1);
                } else {
                    parenOpenIndex = Copyright_LorriVik_g1228.Copyright_LorriVik_g1236(line, '(', memberDotIndex);
                }
            }
        } else {
            // Without a member, the same generic check runs from endIndex; otherwise the argument
            // list must open right after the name.
            bool hasTypeArguments = Copyright_LorriVik_g1238.Copyright_LorriVik_g1250(line.Substring(endIndex).TrimStart(new char[0]), "(Of ");
            if (hasTypeArguments) {
                int typeArgsOpenIndex = Copyright_LorriVik_g1228.Copyright_LorriVik_g1236(line, '(', endIndex);
                int typeArgsCloseIndex = Copyright_LorriVik_g123.Copyright_LorriVik_g128(line, typeArgsOpenIndex, Copyright_LorriVik_g122.Round);
                if (typeArgsCloseIndex > -1 && Copyright_LorriVik_g1238.Copyright_LorriVik_g1288(line, typeArgsCloseIndex + 1) == '(')
                    parenOpenIndex = Copyright_LorriVik_g1228.Copyright_LorriVik_g1236(line, '(', typeArgsCloseIndex + 1);
            } else if (Copyright_LorriVik_g1238.Copyright_LorriVik_g1288(line, startIndex + name.Length) == '(')
                parenOpenIndex = Copyright_LorriVik_g1228.Copyright_LorriVik_g1236(line, '(', startIndex + name.Length);
        }

        // No argument list was found, so there is nothing to rewrite.
        if (parenOpenIndex == -1)
            return;

        if (startIndex > 0) {
            // The text before the name, minus the character just before it, ending in "redim " or
            // "preserve " marks a ReDim statement, which is left alone.
            string precedingText = line.Substring(0, startIndex - 1);
            if (Copyright_LorriVik_g1238.Copyright_LorriVik_g1251(precedingText, "redim ") || Copyright_LorriVik_g1238.Copyright_LorriVik_g1251(precedingText, "preserve "))
                return;
        }

        string arguments = Copyright_LorriVik_g123.Copyright_LorriVik_g124(line, parenOpenIndex, Copyright_LorriVik_g122.Round).Trim();
        if (arguments.Trim().Length > 0 && !Copyright_LorriVik_g1238.Copyright_LorriVik_g1250(arguments, Copyright_LorriVik_g2057.Copyright_LorriVik_g2185 + " ")) {
            var argumentList = Copyright_LorriVik_g1238.Copyright_LorriVik_g1272(arguments, ',', false);
            int argumentCount = argumentList.Length;

            if (argumentCount < minArguments)
                return;

            // allowExtraArguments lifts only the upper limit; too few arguments still skip the
            // call.
            if (argumentCount > maxArguments && !allowExtraArguments)
                return;

            if (adjustArguments) {
                int parenCloseIndex = Copyright_LorriVik_g123.Copyright_LorriVik_g128(line, parenOpenIndex, Copyright_LorriVik_g122.Round);
                if (parenCloseIndex > -1) {
                    int afterCloseIndex = parenCloseIndex + 1;
                    int originalStartIndex = startIndex;
                    Copyright_LorriVik_g1083.Copyright_LorriVik_g1093(ref line, name, ref startIndex, ref afterCloseIndex);
                    if (startIndex != originalStartIndex) {
                        int shift = startIndex - originalStartIndex;
                        endIndex = endIndex + shift;
                        parenOpenIndex = parenOpenIndex + shift;
                        if (memberDotIndex > -1)
                            memberDotIndex = memberDotIndex + shift;
                    }
                }
            }

            if (Copyright_LorriVik_g1888.Copyright_LorriVik_g1892 == Copyright_LorriVik_g1315.JavaCode) {
                // For Java, a call with no member text gets ".memberName" inserted before its
                // parenthesis: "f(x)" at 0 with member "Len" becomes "f.Len(x)", with the dot at 1
                // and the parenthesis at 1 + 1 + 3 = 5.
                if (memberDotIndex == -1) {
                    line = line.Insert(parenOpenIndex, "." + memberName);
                    memberDotIndex = parenOpenIndex;
                    parenOpenIndex = memberDotIndex + 1 + memberName.Length;
                }

                string firstResult;
                string secondResult;
                if (Copyright_LorriVik_g1640.Copyright_LorriVik_g1687(line, memberName, memberDotIndex + 1, out firstResult, out secondResult))
                    Copyright_LorriVik_g559.Copyright_LorriVik_g569(ref line, memberName, memberDotIndex + 1, secondResult, firstResult, Copyright_LorriVik_g2057.Copyright_LorriVik_g2212 + memberName);
                else {
                    line = line.Insert(memberDotIndex + 1, Copyright_LorriVik_g2057.Copyright_LorriVik_g2152);
                    Copyright_LorriVik_g1238.Copyright_LorriVik_g1267(ref line, Copyright_LorriVik_g2057.Copyright_LorriVik_g2152 + memberName, Copyright_LorriVik_g2057.Copyright_LorriVik_g2152 + memberName, true);
                }
            } else {
                // The parenthesis edit runs before the ".memberName" removal because that removal
                // lies before parenOpenIndex and would shift it.
                Copyright_LorriVik_g1101.Copyright_LorriVik_g1143(ref line, parenOpenIndex);
                if (memberDotIndex > 0)
                    line = line.Remove(memberDotIndex, memberName.Length + 1);
            }

            // Unless keepOriginalName is set, the characters at startIndex are overwritten with
            // name exactly as passed in.
            if (!keepOriginalName)
                line = line.Remove(startIndex, name.Length).Insert(startIndex, name);
        }
    }

    /// <summary>
    /// After an indexing call that closes at parenCloseIndex, a following == or != compared against
    /// a string literal gets a c suffix, Visual Basic's character-literal marker.
    /// </summary>
    internal static void Copyright_LorriVik_g1534(ref string line, int parenCloseIndex) {
        // Without '=' the line cannot hold == or !=, so it is skipped.
        if (Copyright_LorriVik_g1228.Copyright_LorriVik_g1236(line, '=') == -1)
            return;

        if (parenCloseIndex < line.Length + 1) {
            string rest = line.Substring(parenCloseIndex + 1).TrimStart(new char[0]);
            int operatorIndex;
            // The operator must be the first non-space text after the closing parenthesis; its
            // position is then found in the full line from that point.
            if (Copyright_LorriVik_g1228.Copyright_LorriVik_g1232(rest, "=="))
                operatorIndex = Copyright_LorriVik_g1228.Copyright_LorriVik_g1234(line, "==", parenCloseIndex + 1);
            else if (Copyright_LorriVik_g1228.Copyright_LorriVik_g1232(rest, "!="))
                operatorIndex = Copyright_LorriVik_g1228.Copyright_LorriVik_g1234(line, "!=", parenCloseIndex + 1);
            else
                operatorIndex = -1;

            if (operatorIndex > -1) {
                // The operator is two characters long, so the value is read starting right after
                // it.
                int valueIndex = operatorIndex + 1 + 1;
                if (Copyright_LorriVik_g1238.Copyright_LorriVik_g1288(line, valueIndex) == '"') {
                    int quoteIndex = Copyright_LorriVik_g1228.Copyright_LorriVik_g1236(line, '"', valueIndex);
                    string literal = Copyright_LorriVik_g1238.Copyright_LorriVik_g1262(line.Substring(quoteIndex));
                    if (Copyright_LorriVik_g1238.Copyright_LorriVik_g1253(literal)) {
                        int literalIndex = Copyright_LorriVik_g1228.Copyright_LorriVik_g1234(line, literal, valueIndex);
                        int literalEndIndex = literalIndex + literal.Length;
                        // A literal ending the line takes the suffix at the end; otherwise it is
                        // inserted unless a c or C already follows, which keeps repeated calls
                        // from doubling it.
                        if (literalEndIndex == line.Length) {
                            line = line + "c";
                            return;
                        } else if (Char.ToUpper(line[literalEndIndex]) != 'C')
                            line = line.Insert(literalEndIndex, "c");
                    }
                }
            }
        }
    }

    internal static void Copyright_LorriVik_g1535(ref string line) {
        if (Copyright_LorriVik_g1228.Copyright_LorriVik_g1236(line, '(') == -1)
            return;

        if (Copyright_LorriVik_g1228.Copyright_LorriVik_g1236(line, '.') > -1) {
            int charsIndex = -1;
            // The length guard stops the loop once the previous match sits at the last character,
            // where resuming one past it would start outside the line.
            while (line.Length > (charsIndex + 1) && (charsIndex = Copyright_LorriVik_g1238.Copyright_LorriVik_g1274(line, ".Chars", charsIndex + 1, false, false)) > -1) {
                int parenOpenIndex = -1;
                if (Copyright_LorriVik_g1238.Copyright_LorriVik_g1288(line, charsIndex + ".Chars".Length) == '(')
                    parenOpenIndex = Copyright_LorriVik_g1228.Copyright_LorriVik_g1236(line, '(', charsIndex);

                if (parenOpenIndex > 0) {
                    string argument = Copyright_LorriVik_g123.Copyright_LorriVik_g124(line, parenOpenIndex, Copyright_LorriVik_g122.Round).Trim();
                    // Only a single, non-empty index argument is treated as character indexing.
                    if (argument.Length > 0 && Copyright_LorriVik_g1238.Copyright_LorriVik_g1272(argument, ',', false).Length == 1) {
                        // The comparison-literal fix runs before the text changes, while the
                        // closing-parenthesis index it receives is still correct.
                        Copyright_LorriVik_g1534(ref line, Copyright_LorriVik_g123.Copyright_LorriVik_g128(line, parenOpenIndex, Copyright_LorriVik_g122.Round));
                        if (Copyright_LorriVik_g1888.Copyright_LorriVik_g1892 == Copyright_LorriVik_g1315.JavaCode)
                            Copyright_LorriVik_g1238.Copyright_LorriVik_g1266(ref line, charsIndex, ".Chars".Length, ".charAt");
                        else {
                            // The parenthesis at parenOpenIndex is rewritten before ".Chars" is
                            // removed, because that removal lies before it and would shift it.
                            Copyright_LorriVik_g1101.Copyright_LorriVik_g1143(ref line, parenOpenIndex);
                            line = line.Remove(charsIndex, ".Chars".Length);
                        }
                    }
                }
            }
        }

        // A quote directly followed by '(' marks a literal being indexed: "abc"(1) becomes
        // "abc".charAt(1) in Java.
        int quoteParenIndex = -1;
        while ((quoteParenIndex = Copyright_LorriVik_g1228.Copyright_LorriVik_g1234(line, "\"(", quoteParenIndex + 1)) > -1) {
            int parenIndex = quoteParenIndex + 1;
            if (!Copyright_LorriVik_g1238.Copyright_LorriVik_g1280(line, parenIndex)) {
                if (Copyright_LorriVik_g1888.Copyright_LorriVik_g1892 == Copyright_LorriVik_g1315.JavaCode)
                    line = line.Insert(parenIndex, ".charAt");
                else
                    Copyright_LorriVik_g1101.Copyright_LorriVik_g1143(ref line, parenIndex);
            }
        }

        foreach (string functionName in Copyright_LorriVik_g903.Copyright_LorriVik_g907) {
            int matchIndex = -1;
            while ((matchIndex = Copyright_LorriVik_g1238.Copyright_LorriVik_g1274(line, functionName + "(", matchIndex + 1)) > -1) {
                if (Copyright_LorriVik_g446.Copyright_LorriVik_g453(line, matchIndex)) {
                    int parenOpenIndex = Copyright_LorriVik_g1228.Copyright_LorriVik_g1236(line, '(', matchIndex);
                    if (Copyright_LorriVik_g123.Copyright_LorriVik_g124(line, parenOpenIndex, Copyright_LorriVik_g122.Round).Trim().Length == 0) {
                        int parenCloseIndex = Copyright_LorriVik_g123.Copyright_LorriVik_g128(line, parenOpenIndex, Copyright_LorriVik_g122.Round);
                        if (parenCloseIndex > -1 && parenCloseIndex + 1 < line.Length && Copyright_LorriVik_g1238.Copyright_LorriVik_g1288(line, parenCloseIndex + 1) == '(') {
                            int indexOpenIndex = Copyright_LorriVik_g1228.Copyright_LorriVik_g1236(line, '(', parenCloseIndex + 1);
                            string indexArgument = Copyright_LorriVik_g123.Copyright_LorriVik_g124(line, indexOpenIndex, Copyright_LorriVik_g122.Round).Trim();
                            if (indexArgument.Length > 0 && Copyright_LorriVik_g1238.Copyright_LorriVik_g1272(indexArgument, ',', false).Length == 1) {
                                if (Copyright_LorriVik_g1888.Copyright_LorriVik_g1892 == Copyright_LorriVik_g1315.JavaCode)
                                    line = line.Insert(indexOpenIndex, ".charAt");
                                else
                                    Copyright_LorriVik_g1101.Copyright_LorriVik_g1143(ref line, indexOpenIndex);
                            }
                        }
                    }
                }
            }
        }

        foreach (string functionName in Copyright_LorriVik_g903.Copyright_LorriVik_g908) {
            int matchIndex = -1;
            while ((matchIndex = Copyright_LorriVik_g1238.Copyright_LorriVik_g1274(line, functionName + "(", matchIndex + 1)) > -1) {
                if (Copyright_LorriVik_g446.Copyright_LorriVik_g453(line, matchIndex)) {
                    int parenOpenIndex = Copyright_LorriVik_g1228.Copyright_LorriVik_g1236(line, '(', matchIndex);
                    if (Copyright_LorriVik_g123.Copyright_LorriVik_g124(line, parenOpenIndex, Copyright_LorriVik_g122.Round).Trim().Length > 0) {
                        int parenCloseIndex = Copyright_LorriVik_g123.Copyright_LorriVik_g128(line, parenOpenIndex, Copyright_LorriVik_g122.Round);
                        if (parenCloseIndex > -1 && parenCloseIndex + 1 < line.Length && Copyright_LorriVik_g1238.Copyright_LorriVik_g1288(line, parenCloseIndex + 1) == '(') {
                            int indexOpenIndex = Copyright_LorriVik_g1228.Copyright_LorriVik_g1236(line, '(', parenCloseIndex + 1);
                            string indexArgument = Copyright_LorriVik_g123.Copyright_LorriVik_g124(line, indexOpenIndex, Copyright_LorriVik_g122.Round).Trim();
                            if (indexArgument.Length > 0 && Copyright_LorriVik_g1238.Copyright_LorriVik_g1272(indexArgument, ',', false).Length == 1) {
                                if (Copyright_LorriVik_g1888.Copyright_LorriVik_g1892 == Copyright_LorriVik_g1315.JavaCode)
                                    line = line.Insert(indexOpenIndex, ".charAt");
                                else
                                    Copyright_LorriVik_g1101.Copyright_LorriVik_g1143(ref line, indexOpenIndex);
                            }
                        }
                    }
                }
            }
        }
    }

    internal static void Copyright_LorriVik_g1536(ref string line, List<string> lines, int lineIndex, StringBuilder output, out string counterType, out string upperBound) {
        int forIndex = Copyright_LorriVik_g1238.Copyright_LorriVik_g1275(line, Copyright_LorriVik_g2057.Copyright_LorriVik_g2148 + " ", 0);
        int equalIndex = Copyright_LorriVik_g1228.Copyright_LorriVik_g1236(line, '=');
        int toIndex = Copyright_LorriVik_g1238.Copyright_LorriVik_g1274(line, " " + Copyright_LorriVik_g2057.Copyright_LorriVik_g2226 + " ", 0);
        int stepIndex = Copyright_LorriVik_g1238.Copyright_LorriVik_g1274(line, " " + Copyright_LorriVik_g2057.Copyright_LorriVik_g2217 + " ", 0);

        // The fixed offsets assume keyword lengths: forIndex + 3 skips a three-character For
        // keyword, and toIndex + 3 and stepIndex + 5 skip their space-led keywords.
        int delta = equalIndex - (forIndex + 3);
        int _end = toIndex - (equalIndex + 1);
        bool hasAsClause;
        bool declareCounter = false;

        string _counterName = line.Substring(forIndex + 3, delta).Trim();
        string _start = line.Substring(equalIndex + 1, _end).Trim();

        int colonIndex = Copyright_LorriVik_g1238.Copyright_LorriVik_g1274(_counterName, Copyright_LorriVik_g2057.Copyright_LorriVik_g2082, 0);
        if (colonIndex > 0) {
            counterType = Copyright_LorriVik_g446.Copyright_LorriVik_g455(_counterName.Substring(colonIndex + Copyright_LorriVik_g2057.Copyright_LorriVik_g2082.Length + 1));
            _counterName = _counterName.Remove(colonIndex - 1, 2 + Copyright_LorriVik_g2057.Copyright_LorriVik_g2082.Length + counterType.Length);
            hasAsClause = true;
            counterType = Copyright_LorriVik_g1888.Copyright_LorriVik_g1902(counterType);
            Copyright_LorriVik_g2322.Copyright_LorriVik_g2353(_counterName, "", false, Copyright_LorriVik_g2057.Copyright_LorriVik_g2100, counterType, "", "", false, false, false, false, false, false, false, false, false, false);
        } else {
            counterType = Copyright_LorriVik_g2322.Copyright_LorriVik_g825(_counterName);

            // An untyped counter is declared in the loop only when no type is known for it and it
            // contains no '.', so member counters such as obj.i are assigned as they are.
            if (counterType.Length == 0 && Copyright_LorriVik_g1228.Copyright_LorriVik_g1236(_counterName, '.') == -1)
                declareCounter = true;

            hasAsClause = false;
        }

        string _stepAmount;
        string _variance;
        int count;

        // With a step clause, the limit lies between the two keywords and the step follows;
        // without one, the limit runs to the end of the line.
        if (stepIndex > toIndex) {
            count = stepIndex - (toIndex + 3);
            _variance = line.Substring(toIndex + 3, count).Trim();
            _stepAmount = line.Substring(stepIndex + 5).Trim();
        } else {
            _variance = line.Substring(toIndex + 3).Trim();
            _stepAmount = "";
        }

        string _indent = "".PadLeft(forIndex, ' ');
        string _counterDecl;
        string _counterIncr = "";

        // A negative step counts down with a >= test: Step -1 gives i-- and Step -2 gives i -= 2.
        if (_stepAmount.Length > 0 && _stepAmount[0] == '-') {
            _stepAmount = _stepAmount.TrimStart(new char[] { '-' }).Trim();
            if (_stepAmount == "1")
                _counterIncr = _counterName + "--";
            else
                _counterIncr = _counterName + " -= " + _stepAmount;

            _counterDecl = " >= ";
        } else {
            _counterDecl = " <= ";
            if (_stepAmount.Length > 0) {
                _stepAmount = _stepAmount.TrimStart(new char[] { '+' }).Trim();
                if (_stepAmount == "1")
                    _counterIncr = _counterName + "++";
                else {
                    _counterIncr = _counterName + " += " + _stepAmount;

                    if (!Copyright_LorriVik_g596.Copyright_LorriVik_g600(_stepAmount)) {
                        Copyright_LorriVik_g899 startType;
                        Copyright_LorriVik_g899 endType;

                        if (Copyright_LorriVik_g596.Copyright_LorriVik_g600(_start, out startType) && Copyright_LorriVik_g596.Copyright_LorriVik_g600(_variance, out endType) && startType == Copyright_LorriVik_g899.Int && endType == Copyright_LorriVik_g899.Int) {
                            if (Copyright_LorriVik_g596.Copyright_LorriVik_g605(_start) > Copyright_LorriVik_g596.Copyright_LorriVik_g605(_variance))
                                _counterDecl = " >= ";
                        }

                        Copyright_LorriVik_g521.Copyright_LorriVik_g542(Copyright_LorriVik_g520.StepIncrementNotConfirmedPositive);
                    }
                }
            } else
                _counterIncr = _counterName + "++";
        }

        // A limit that ends in "- 1" on an upward loop becomes a strict < test on the shorter
        // limit, so i <= n-1 becomes i < n; the downward case turns "+ 1" into >.
        if (_variance[_variance.Length - 1] == '1') {
            int minusIndex;
            int plusIndex;

            if (_counterDecl == " <= " && Copyright_LorriVik_g1238.Copyright_LorriVik_g1290(_variance, _variance.Length - 2) == '-') {
                minusIndex = Copyright_LorriVik_g1228.Copyright_LorriVik_g1237(_variance, '-');
                if (_counterDecl == " <= ") {
                    _counterDecl = " < ";
                    _variance = _variance.Substring(0, minusIndex).TrimEnd(new char[0]);
                }
            } else if (_counterDecl == " >= " && Copyright_LorriVik_g1238.Copyright_LorriVik_g1290(_variance, _variance.Length - 2) == '+') {
                plusIndex = Copyright_LorriVik_g1228.Copyright_LorriVik_g1237(_variance, '+');
                if (_counterDecl == " >= ") {
                    _counterDecl = " > ";
                    _variance = _variance.Substring(0, plusIndex).TrimEnd(new char[0]);
                }
            }
        }

        // One pair of outer parentheses is stripped only when the one at index 0 closes at the
        // last character, so (n) becomes n while (a)+(b) is kept.
        if (Copyright_LorriVik_g1228.Copyright_LorriVik_g1230(_variance, '(') && Copyright_LorriVik_g1228.Copyright_LorriVik_g1231(_variance, ')') && Copyright_LorriVik_g123.Copyright_LorriVik_g128(_variance, 0, Copyright_LorriVik_g122.Round) == (_variance.Length - 1))
            _variance = _variance.Substring(1, _variance.Length - 2);

        if (Copyright_LorriVik_g1413.Copyright_LorriVik_g1416) {
            if (!Copyright_LorriVik_g1328.Copyright_LorriVik_g1352(_variance))
                upperBound = _variance;
            else
                upperBound = "";
        } else
            upperBound = "";

        if (hasAsClause)
            line = _indent + Copyright_LorriVik_g2057.Copyright_LorriVik_g2148 + " (" + counterType + " " + _counterName + " = " + _start + "; " + _counterName + _counterDecl + _variance + "; " + _counterIncr + ")";
        else if (declareCounter)
            line = _indent + Copyright_LorriVik_g2057.Copyright_LorriVik_g2148 + " (" + Copyright_LorriVik_g2057.Copyright_LorriVik_g2233 + " " + _counterName + " = " + _start + "; " + _counterName + _counterDecl + _variance + "; " + _counterIncr + ")";
        else
            line = _indent + Copyright_LorriVik_g2057.Copyright_LorriVik_g2148 + " (" + _counterName + " = " + _start + "; " + _counterName + _counterDecl + _variance + "; " + _counterIncr + ")";

        // Only a For whose block end is found has its body written; a header with no end found
        // only changes the line.
        int blockEndIndex = Copyright_LorriVik_g1728.Copyright_LorriVik_g1741(lines, lineIndex);
        if (blockEndIndex > -1) {
            Copyright_LorriVik_g1524(line, lines, lineIndex, blockEndIndex, output);
        }
    }

    internal static void Copyright_LorriVik_g1537(ref string line) {
        if (Copyright_LorriVik_g1228.Copyright_LorriVik_g1236(line, '(') == -1)
            return;

        if (Copyright_LorriVik_g1238.Copyright_LorriVik_g1274(line, Copyright_LorriVik_g1238.Copyright_LorriVik_g1257(Copyright_LorriVik_g2057.Copyright_LorriVik_g2154), 0, false, true) == -1)
            return;

        if (Copyright_LorriVik_g2322.Copyright_LorriVik_g798(Copyright_LorriVik_g1238.Copyright_LorriVik_g1257(Copyright_LorriVik_g2057.Copyright_LorriVik_g2154)))
            return;

        int matchIndex = -1;

        while (line.Length > (matchIndex + 1) && (matchIndex = Copyright_LorriVik_g1238.Copyright_LorriVik_g1275(line, Copyright_LorriVik_g1238.Copyright_LorriVik_g1257(Copyright_LorriVik_g2057.Copyright_LorriVik_g2154) + "(", matchIndex + 1, false, true)) > -1) {
            int parenOpenIndex = Copyright_LorriVik_g1228.Copyright_LorriVik_g1236(line, '(', matchIndex);
            string arguments = Copyright_LorriVik_g123.Copyright_LorriVik_g124(line, parenOpenIndex, Copyright_LorriVik_g122.Round);
            // Calls with empty arguments are skipped, and the search resumes one character further
            // on.
            if (arguments.Trim().Length == 0)
                continue;

            int parenCloseIndex = Copyright_LorriVik_g123.Copyright_LorriVik_g128(line, parenOpenIndex, Copyright_LorriVik_g122.Round);

            var parts = Copyright_LorriVik_g1238.Copyright_LorriVik_g1272(arguments, ',', false);
            string replacement;
            bool addParentheses = true;
            // Outer parentheses are dropped only when the call is the whole right side of a plain
            // assignment: "x = F(a, b);" trims to length 11 with the call closing at 10, giving "x
            // = a ?? b;".
            if (matchIndex > 0) {
                char previousChar = Copyright_LorriVik_g1238.Copyright_LorriVik_g1290(line, matchIndex - 1);
                if (previousChar == '=') {
                    int assignIndex = Copyright_LorriVik_g1228.Copyright_LorriVik_g1237(line, '=', matchIndex - 1);
                    // An '=' preceded by '=' or '!' belongs to a comparison, so the parentheses
                    // are kept there.
                    if (assignIndex > 0 && line[assignIndex - 1] != '=' && line[assignIndex - 1] != '!') {
                        if (parenCloseIndex == line.TrimEnd(new char[] { ';' }).Length - 1)
                            addParentheses = false;
                    }
                }
            }

            // Argument counts other than two or three leave the call unchanged.
            switch (parts.Length) {
                case 2:
                    if (Copyright_LorriVik_g1888.Copyright_LorriVik_g1892 == Copyright_LorriVik_g1315.CSharpCode)
                        replacement = (addParentheses ? "(" : "") + parts[0].Trim() + " ?? " + parts[1].Trim() + (addParentheses ? ")" : "");
                    else {
                        if (Copyright_LorriVik_g844.Copyright_LorriVik_g886(parts[0].Trim()))
                            replacement = (addParentheses ? "(" : "") + "(" + parts[0].Trim() + ") != " + Copyright_LorriVik_g2057.Copyright_LorriVik_g2244 + " ? " + parts[0].Trim() + " : " + parts[1].Trim() + (addParentheses ? ")" : "");
                        else
                            replacement = (addParentheses ? "(" : "") + parts[0].Trim() + " != " + Copyright_LorriVik_g2057.Copyright_LorriVik_g2244 + " ? " + parts[0].Trim() + " : " + parts[1].Trim() + (addParentheses ? ")" : "");
                    }

                    Copyright_LorriVik_g1238.Copyright_LorriVik_g1266(ref line, matchIndex, 1 + parenCloseIndex - matchIndex, replacement);
                    break;

                case 3:
                    if (Copyright_LorriVik_g844.Copyright_LorriVik_g886(parts[0].Trim()))
                        replacement = (addParentheses ? "(" : "") + "(" + parts[0].Trim() + ") ? " + parts[1].Trim() + " : " + parts[2].Trim() + (addParentheses ? ")" : "");
                    else
                        replacement = (addParentheses ? "(" : "") + parts[0].Trim() + " ? " + parts[1].Trim() + " : " + parts[2].Trim() + (addParentheses ? ")" : "");

                    Copyright_LorriVik_g1238.Copyright_LorriVik_g1266(ref line, matchIndex, 1 + parenCloseIndex - matchIndex, replacement);
                    break;
            }
        }
    }

    internal static void Copyright_LorriVik_g1538(ref string line, ref Copyright_LorriVik_g1600 blockType, ref int indentLevel, Stack<string> blockStack, List<string> lines, ref int lineIndex) {
        line = Copyright_LorriVik_g1238.Copyright_LorriVik_g1245(line) + "}";
        blockType = Copyright_LorriVik_g1600.ForBlock;

        indentLevel = indentLevel - 1;

        blockStack.Pop();
    }

}
