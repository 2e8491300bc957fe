/*
 * Rewrites Java-like source text so that arithmetic on small integer types keeps its type. A plain
 * shift right after the given position gets its count masked and is wrapped in a cast back to the
 * type. Otherwise, an assignment whose right side holds one of the listed operators gets a cast.
 * Callers pass the code, the Java type name, the replace text and two indexes by reference; the
 * method edits the string and moves the indexes past the change. IsZeroFillRightShift separately
 * tests whether a line begins with a byte, char, short or int keyword.
 */
using System;
using System.Collections.Generic;

internal static class SmallIntegerShiftConverter
{
    /// <summary>
    /// Operators whose presence in an assigned expression makes the assignment get a cast; only the
    /// first one found leads to an insertion.
    /// </summary>
    private readonly static List<char> bitwiseOrBitShiftingOperators = new List<char>() { '&', '|', '^', '+', '*', '/', '%' };

    internal static bool IsZeroFillRightShift(string code)
    {
        string temp = code.TrimStart(null);
        // The appended space requires the keyword to stand alone as the first word, so a longer
        // identifier that merely begins with it is not matched.
        if (StringUtility.StartsWithOrdinal(temp, TypeKeywords.Byte + " ") || StringUtility.StartsWithOrdinal(temp, TypeKeywords.Char + " ") || StringUtility.StartsWithOrdinal(temp, TypeKeywords.Short + " ") || StringUtility.StartsWithOrdinal(temp, TypeKeywords.Int + " "))
            return true;
        return false;
    }

    internal static void ConvertBitShiftingAssignment(ref string code, string javaType, string javaReplaceText, ref int intLastMethodStart, ref int intCurrentIndex)
    {
        if (intCurrentIndex < code.Length)
        {
            int intLeftShiftIndex = -1;
            // Only a plain shift operator right after intCurrentIndex is handled; compound forms
            // such as "<<=" are excluded, and the index found is the operator's position in the
            // full code string.
            if (StringUtility.StartsWithOrdinal(code.Substring(intCurrentIndex).TrimStart(null), "<<") && !StringUtility.StartsWithOrdinal(code.Substring(intCurrentIndex).TrimStart(null), "<<="))
                intLeftShiftIndex = StringUtility.IndexOfStringInIgnoredSurroundings(code, "<<", intCurrentIndex);
            else if (StringUtility.StartsWithOrdinal(code.Substring(intCurrentIndex).TrimStart(null), ">>") && !StringUtility.StartsWithOrdinal(code.Substring(intCurrentIndex).TrimStart(null), ">>="))
                intLeftShiftIndex = StringUtility.IndexOfStringInIgnoredSurroundings(code, ">>", intCurrentIndex);

            if (intLeftShiftIndex > -1)
            {
                // there is also a cast, then it's already converted
                if (StringUtility.EndsWithOrdinal(code.Substring(0, intLastMethodStart).TrimEnd(null), "(" + javaType + ")(") && StringUtility.RoundParenthesisAreEven(code.Substring(intLeftShiftIndex + 2).TrimStart(null), '('))
                    return;
                // The operand read from one past the operator start is the shift count; its text
                // is searched again from the operator to find where it starts.
                string strEncapsulatedExpression = ExpressionParser.GetEncapsulatedExpression(code, intLeftShiftIndex + 1, CharacterIntegrityPreference.None);

                if (strEncapsulatedExpression.Length > 0)
                {
                    int expStartPos = StringUtility.IndexOfStringInIgnoredSurroundings(code, strEncapsulatedExpression, intLeftShiftIndex);
                    switch (TypeHelper.GetTypeFromString(javaType))
                    {
                        case JavaTypeEnum.Byte:
                        case JavaTypeEnum.SByte:
                            // Masking with 7 keeps a byte's shift count in 0..7, and 15 keeps a
                            // short's in 0..15. The extra ")" closes the cast inserted next. Other
                            // types leave the code unchanged.
                            CodeUtility.ReplaceSubstring(ref code, expStartPos, strEncapsulatedExpression.Length, "(" + strEncapsulatedExpression + " & 7))");
                            break;
                        case JavaTypeEnum.Short:
                        case JavaTypeEnum.UnsignedShort:
                            CodeUtility.ReplaceSubstring(ref code, expStartPos, strEncapsulatedExpression.Length, "(" + strEncapsulatedExpression + " & 15))");
                            break;
                        default:
                            return;
                    }

                    // Now cast the type
                    code = code.Insert(intLastMethodStart, "(" + javaType + ")(");
                    // The insertion at intLastMethodStart moves later text, so the replace text is
                    // searched again from there and intCurrentIndex is set past it; for a byte, "x
                    // << n" ends up as "(byte)(x << (n & 7))".
                    intLastMethodStart = CodeUtility.IndexOfStringInIgnoredSurroundings(code, javaReplaceText, intLastMethodStart, false, true);
                    intCurrentIndex = intLastMethodStart + javaReplaceText.Length;
                    ConvertingMethods.Add(CodeChanges.BitShiftingOnSmallIntegerTypes);
                    return;

                }
            }
        }
        // Reached when no shift was converted: a single '=' (not '==') after intCurrentIndex marks
        // an assignment whose right side is examined.
        if (intCurrentIndex < code.Length && CodeUtility.NonIgnoredFirstCharAfterTrimStart(code, intCurrentIndex) == '=' && !StringUtility.StartsWithOrdinal(code.Substring(intCurrentIndex).TrimStart(null), "=="))
        {
            int expPos = StringUtility.IndexOfNonIgnoredSymbol(code, '=', intCurrentIndex);
            string firstExp = ExpressionParser.GetEncapsulatedExpression(code, expPos, CharacterIntegrityPreference.None).Trim();
            bool inRoundParentheses = ExpressionParser.IsEncapsulatedExpressionInRoundParentheses(firstExp);
            string exp;
            // Outer round parentheses are removed only for the operator test; the insertion still
            // locates and wraps the original firstExp.
            if (inRoundParentheses)
                exp = firstExp.Substring(1, firstExp.Length - 2);
            else
                exp = firstExp;
            foreach (char operatorChar in bitwiseOrBitShiftingOperators)
            {
                // More than one piece after splitting on the operator shows that the operator
                // occurs; the cast is then added once and the loop ends.
                if (CodeUtility.GetFormattedCodeLines(exp, operatorChar, false).Length > 1)
                {
                    int index = StringUtility.IndexOfStringInIgnoredSurroundings(code, firstExp, expPos);
                    if (inRoundParentheses)
                    {
                        code = code.Insert(index, "(" + javaType + ")");
                    }
                    else
                    {
                        int endOfExp = index + firstExp.Length;
                        // The closing parenthesis goes in first, at the end, so index still points
                        // at the expression start for the second insertion; for a short, "= a + b"
                        // becomes "= (short)(a + b)".
                        code = code.Insert(endOfExp, ")");
                        code = code.Insert(index, "(" + javaType + ")(");
                    }
                    break;
                }
            }
        }
    }
}
