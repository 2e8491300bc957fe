/*
 * Two helpers that rewrite one source line during type-aware conversion, working on the line text
 * with positions passed by ref. ResolveIndexedType reads an index bracket that follows a variable,
 * appends it to the running type text and moves the position past it. It then returns the type
 * info of the indexed element along with the indexer kind. ConvertComparisonOperands finds an
 * operator right after, then right before, an operand, lets the operand coerce the expression on
 * the other side and splices the result into the line. Because the line changes length, callers
 * must continue from the updated ref positions.
 */
using System;

internal static class BinarySearchExpression
{

    /// <summary>
    /// Branches are tried in the order array, generic collection, then any type with an indexer
    /// retriever, and only the first that applies runs. Each needs '[' exactly at index, so cStart
    /// always equals index. When nothing matches, null is returned and index and typeText are left
    /// as they were, apart from the array case noted below.
    /// </summary>
    internal static VariableTypeInfo ResolveIndexedType(VariableTypeInfo item, ref string text, ref string typeText, ref int index, out IndexerKind indexerKind)
    {
        indexerKind = IndexerKind.None;

        if (item.IsArray)
            {
                    if (index < text.Length && StringFunctions.CharAt(text, index) == '[')
                    {
                        int cStart = text.IndexOf('[', index);

                        if (StringFunctions.CharAt(text, cStart + 1) != ']') // an empty array - leave as is
                        {
                            int squareCloseIndex;
                            // The out value must equal the array level for the element type to be
                            // returned.
                            int rCloseIndex = BracketHelper.FindChainedClose(text, cStart, BracketType.Square, item._ArrayLevel, out squareCloseIndex);
                            if (rCloseIndex > -1)
                            {
                                // Indexes are converted and index is advanced even when the levels
                                // then differ; in that case typeText is not extended and null is
                                // returned. rCloseIndex is read only after this call, which may
                                // change it.
                                LineConversion.ConvertIndexesToInt(ref text, cStart, ref rCloseIndex);

                                index = rCloseIndex + 1;

                                if (squareCloseIndex == item._ArrayLevel)
                                {
                                    typeText += text.Substring(cStart, (1 + rCloseIndex) - cStart);

                                    if (item.ArrayElementRetriever != null)
                                    {
                                        indexerKind = IndexerKind.ArrayTypeTraits;
                                        return item.ArrayElementRetriever;
                                    }
                                    else
                                        return null;
                                }
                            }
                        }
                    }
                }
                else if (item.IsGenericCollection)
                {
                    // Without an element retriever this branch returns null before looking at the
                    // text, and the indexer branch is not tried.
                    if (item.GenericElementRetriever == null)
                        return null;

                    if (index < text.Length && StringFunctions.CharAt(text, index) == '[')
                    {
                        int cStart = text.IndexOf('[', index); // can be [,], [,,], [,,,], etc.

                        int sIndex = BracketHelper.FindMatchingClose(text, cStart, BracketType.Square);

                        // Unlike the other branches, an empty "[]" is consumed here like any
                        // index. Example: text "list[i].Count" with index 4 gives sIndex 6,
                        // appends "[i]" to typeText and leaves index at 7, on the '.'.
                        if (sIndex > -1)
                        {
                            typeText += text.Substring(index, (1 + sIndex) - index);
                           
                            index = sIndex + 1;

                            indexerKind = IndexerKind.GenericTypeWithIndexer;
                            return item.GenericElementRetriever;
                        }
                    }
                }
                else if (item.IndexerTypeRetriever != null)
                {
                    if (index < text.Length && StringFunctions.CharAt(text, index) == '[')
                    {
                        int cStart = text.IndexOf('[', index); // can be [,], [,,], [,,,], etc.

                        if (StringFunctions.CharAt(text, cStart + 1) != ']') // an empty array - leave as is
                        {
                            int sIndex = BracketHelper.FindMatchingClose(text, cStart, BracketType.Square);

                            if (sIndex > -1)
                            {
                                typeText += text.Substring(index, (1 + sIndex) - index);
                              
                                index = sIndex + 1;

                                indexerKind = IndexerKind.NonGenericTypeWithIndexer;
                                return item.IndexerTypeRetriever; // type synth has done its work the list returned is the actual type
                            }
                        }
                    }
                }
        
        // Reached when no '[' follows, the brackets do not close or the array levels differ.
        return null;
    }


    /// <summary>
    /// operandEnd is the first character after the operand. The right-hand pass runs first and may
    /// rewrite the line; the left-hand pass then works on the result. When the character before the
    /// operand is ')', nothing is rewritten.
    /// </summary>
    internal static void ConvertComparisonOperands(ref string line, ConversionTarget operand, string typeName, ref int operandStart, ref int operandEnd)
    {
        if (operandStart > 0 && StringFunctions.CharAt(line, operandStart - 1) == ')')
            return;

        // cThis is the character exactly at operandEnd, so a right-hand operator is recognised
        // only when it begins there; a space before it leaves valOper empty.
        char cThis = StringFunctions.CharAt(line, operandEnd);

        if (operandEnd < line.Length)
        {
            string right = line.Substring(operandEnd).TrimStart();

            string valOper = "";
            if (cThis == '=')
            {
                int iIndex = line.IndexOf('=', operandEnd);
                int sIndex = iIndex + 1;
                char sStr = StringFunctions.CharAt(line, sIndex);
                if (sStr == '=')
                {
                    // verbatim X == Y should not be converted to X.Equals(Y) since X may be null
                    valOper = "==";
                }
                else
                    valOper = "="; 
            }
            else if (cThis == '!' && Extensions.StartsWithOrdinal(right, "!="))
                valOper = "!=";
            else if (cThis == '<')
            {
                // "<<" leaves valOper empty, as ">>" does below, so shift operators are not
                // treated as comparisons.
                int iIndex = line.IndexOf('<', operandEnd);
                int sIndex = iIndex + 1;
                char sStr = StringFunctions.CharAt(line, sIndex);
                if (sStr == '=')
                    valOper = "<=";
                else if (sStr == '>')
                    valOper = "<>";
                else if (sStr != '<')
                    valOper = "<";
            }
            else if (cThis == '>')
            {
                int iIndex = line.IndexOf('>', operandEnd);
                int sIndex = iIndex + 1;
                char sStr = StringFunctions.CharAt(line, sIndex);
                if (sStr == '=')
                    valOper = ">=";
                else if (sStr != '>')
                    valOper = ">";
            }
            else if (operand.IsString && cThis == '+' && Extensions.StartsWithOrdinal(right, "+="))
                valOper = "+="; // String ONLY
            else if (!operand.ExcludeCompoundAssignment && TypeInference.IsNumericType(operand.TypeKind))
            {
                // Compound arithmetic assignments are matched only for numeric operands that do
                // not exclude them; for strings only += is matched above.
                if (cThis == '+' && Extensions.StartsWithOrdinal(right, "+="))
                    valOper = "+=";
                else if (cThis == '-' && Extensions.StartsWithOrdinal(right, "-="))
                    valOper = "-=";
                else if (cThis == '*' && Extensions.StartsWithOrdinal(right, "*="))
                    valOper = "*=";
                else if (cThis == '/' && Extensions.StartsWithOrdinal(right, "/="))
                    valOper = "/=";
            }

            if (valOper.Length > 0)
            {
                int operIndex = Extensions.IndexOfOrdinal(line, valOper, operandEnd);
                int operEndIndex = operIndex + valOper.Length;

                // Starting at the operator's last character makes GetNextExpression read the
                // expression that follows the operator.
                string valRight = GlobalMembers.GetNextExpression(line, operEndIndex - 1, OperatorPrecedence.None).Trim();

                if (valRight == "{}" && line.LastIndexOf('[', operIndex) > -1)
                    return; // don't pick up array init statements - i.e. no: int[,] arr = {{1, 2}, {3, 4}};

                int valRightLen = valRight.Length;
                if (valRightLen == 0)
                    return;

                // The first occurrence of that text after the operator is where the coerced value
                // will be written.
                int valRightIndex = Extensions.IndexOfOrdinal(line, valRight, operEndIndex);

                int valPartMoverIndex;
                // In the "=>" case valRight grows to the rest of the line while valRightIndex
                // stays, so the replacement runs to the end of the line.
                if (Extensions.EndsWith(valRight, ')') && valOper == "=")
                {
                    valPartMoverIndex = valRightIndex + valRight.Length;
                    if (valPartMoverIndex < line.Length && StringFunctions.CharAt(line, valPartMoverIndex) == '=' && Extensions.StartsWithOrdinal(line.Substring(valPartMoverIndex).TrimStart(), "=>"))
                    { // e.g. (byte) 'N' => 2, // (byte) is a cast and the '=>' is a map to element indicator - e.g. assign default enum value
                        valRight = line.Substring(operEndIndex).TrimStart();
                        valRightLen = valRight.Length;
                    }
                }

                // Comparisons pass true to TryCoerce; plain and compound assignments pass false.
                bool isEquals = valOper == "==" || valOper == "!=" || valOper == "<>" || valOper == "<=" || valOper == ">=" || valOper == "<" || valOper == ">";

                if (operand.TryCoerce(ref valRight, typeName, isEquals))
                {
                    // This edit lies after operandEnd, so operandStart and operandEnd stay valid.
                    StringFunctions.ReplaceAt(ref line, valRightIndex, valRightLen, valRight);
                    
                    if (Extensions.StartsWithOrdinal(valRight, "default("))
                    {
                        // right is rebuilt because the line changed, and the match needs exactly
                        // one space after the operator. Example: "x== default(Foo)" with
                        // operandEnd 1 finds '(' at 11 and its close at 15, so positions 1 to 15
                        // become ".Equals(default(Foo))", giving "x.Equals(default(Foo))".
                        right = line.Substring(operandEnd).TrimStart();

                        if (Extensions.StartsWithOrdinal(right, "== default("))
                        {
                            int parenIndex = line.IndexOf('(', operandEnd); // the index of the most left paren following the operand
                            int lastParenIndex = BracketHelper.FindMatchingClose(line, parenIndex, BracketType.Round); // find the matching last paren of this paren
                            if (lastParenIndex > -1)
                            {
                                StringFunctions.ReplaceAt(ref line, operandEnd, 1 + lastParenIndex - operandEnd, ".Equals(" + valRight + ")"); // to accommodate negative number default values
                            }
                        }
                        else if(Extensions.StartsWithOrdinal(right, "!= default("))
                        {
                            int parenIndex = line.IndexOf('(', operandEnd); // the index of the most left paren following the operand
                            int lastParenIndex = BracketHelper.FindMatchingClose(line, parenIndex, BracketType.Round); // find the matching last paren of this paren
                            if (lastParenIndex > -1)
                            {
                                // The != form is built the same way and then negated: with
                                // operandStart 0, "x!= default(Foo)" becomes " !
                                // x.Equals(default(Foo))".
                                StringFunctions.ReplaceAt(ref line, operandEnd, 1 + lastParenIndex - operandEnd, ".Equals(" + valRight + ")"); // to accommodate negative number default values

                                // Inserting " ! " adds three characters, so the operand indexes
                                // are shifted by three.
                                line = line.Insert(operandStart, " ! ");
                                operandStart = operandStart + 3;
                                operandEnd = operandEnd + 3;
                            }
                        }
                    }
                }
            }
        }

        // cThis still holds the character read before any right-hand edits.
        if (operandStart > 0)
        {
            if (operandEnd < line.Length && cThis == '.')
                return; // lhs operands create invalid bindable statements for conversion

            // Only comparison operators are matched on the left, so TryCoerce is told it is a
            // comparison. Two-character operators are tested before their one-character endings,
            // so "<=" and "<>" are not read as '<' or '>'.
            string left = line.Substring(0, operandStart).TrimEnd();
            if (left.Length > 0)
            {
                string valOper = "";
                if (Extensions.EndsWithOrdinal(left, "=="))
                    valOper = "==";
                else if (Extensions.EndsWithOrdinal(left, "<="))
                    valOper = "<=";
                else if (Extensions.EndsWith(left, '<'))
                    valOper = "<";
                else if (Extensions.EndsWithOrdinal(left, ">="))
                    valOper = ">=";
                else if (Extensions.EndsWithOrdinal(left, "<>"))
                    valOper = "<>";
                else if (Extensions.EndsWith(left, '>'))
                {
                    // A trailing '>' counts as greater-than only when FindGenericOpen returns -1
                    // for it, so the closing '>' of a generic type argument list is not taken as a
                    // comparison.
                    if (BracketHelper.FindGenericOpen(line, line.LastIndexOf('>', operandStart - 1)) == -1)
                        valOper = ">";
                }
                else if (Extensions.EndsWithOrdinal(left, "!="))
                    valOper = "!=";

                if (valOper.Length > 0)
                {
                    // The last occurrence of the operator before the operand is used, and
                    // GetLastExpression reads the expression that ends there.
                    int operIndex = Extensions.LastIndexOfOrdinal(line, valOper, operandStart - 1);

                    string valLeft = GlobalMembers.GetLastExpression(line, operIndex, OperatorPrecedence.None).Trim();
                    int valLeftLen = valLeft.Length;
                    if (valLeftLen == 0)
                        return;

                    // The last occurrence of that text at or before the operator is where the
                    // coerced value is written.
                    int valLeftIndex = Extensions.LastIndexOfOrdinal(line, valLeft, operIndex);

                    if (operand.TryCoerce(ref valLeft, typeName, true))
                    {
                        StringFunctions.ReplaceAt(ref line, valLeftIndex, valLeftLen, valLeft);

                        // The replacement lies before the operand, so both positions move by the
                        // change in length: a 1-character value coerced to 9 characters shifts
                        // them by 8.
                        operandStart = operandStart + (valLeft.Length - valLeftLen);
                        operandEnd = operandEnd + (valLeft.Length - valLeftLen);
                    }
                }
            }
        }
    }
}
