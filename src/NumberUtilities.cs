/*
 * Recognises, classifies, converts and rewrites numeric literal text written in C#, VB, C++ and
 * Java styles, covering type suffixes, VB type characters, 0x and &H/&O/&B prefixes and '_' digit
 * separators. The suffix predicates and RemoveTypeSuffix feed the classifiers IsNumber,
 * IsTypedNumber and IsIntegerLiteral. Those classifiers parse through the private
 * IsInt/IsUInt/IsLong/IsULong/IsDouble family after separators are removed, and the To...
 * converters wrap the same parsers and turn every failure into 0. Range checking builds on
 * IsIntegerLiteral and the converters, either for a single literal or, recursively, for each
 * operand of an expression. There is no mutable state, but results depend on
 * CultureInfo.CurrentCulture and on App.TargetLanguage and App.SourceLanguage, which pick the hex,
 * octal and binary forms and the Java decimal rewrite.
 */
using System;
using System.Globalization;

/// <summary>
/// All members are static; the only fields are the two read-only character arrays at the end of the
/// class.
/// </summary>
internal static class NumberUtilities
{
    /// <summary>
    /// Accepts only untyped numbers. Text that RemoveTypeSuffix would shorten is rejected, so "5"
    /// and "1.5" pass while "5L" fails, and null or empty text returns false. Hex text such as
    /// "0x1F" passes because IsDouble falls back to a hex parse, and RemoveTypeSuffix leaves F and
    /// D alone after a hex prefix.
    /// </summary>
    internal static bool IsNumber(string value)
    {
        if (value != null && value.Length > 0)
        {
            if (value.Length != RemoveTypeSuffix(value).Length)
                return false;
            return IsDouble(value);
        }
        return false;
    }

    internal static bool IsTypedNumber(string value)
    {
        PrimitiveType type;
        return IsTypedNumber(value, out type);
    }

    /// <summary>
    /// Tries the untyped case first, then each suffix in a fixed order. Each time it cuts the
    /// suffix (one or two characters, or colCharOffset) and requires the remainder to pass
    /// IsNumber. A suffix whose remainder fails ends the search with false; later suffixes are not
    /// tried. Example: for "2.5F" no earlier test matches, the Float test strips the F, and "2.5"
    /// passes, so type becomes Float.
    /// </summary>
    internal static bool IsTypedNumber(string value, out PrimitiveType type)
    {
        // True with type None therefore means the text had no suffix at all.
        type = PrimitiveType.None;
        if (IsNumber(value))
            return true;
        // The Byte, SByte and UShort suffixes are two characters long, so two characters are cut
        // before the remainder is tested.
        if (HasByteSuffix(value))
        {
            if (IsNumber(value.Substring(0, value.Length - 2)))
            {
                type = PrimitiveType.Byte;
                return true;
            }
            return false;
        }
        if (HasSByteSuffix(value))
        {
            if (IsNumber(value.Substring(0, value.Length - 2)))
            {
                type = PrimitiveType.SByte;
                return true;
            }
            return false;
        }
        if (HasShortSuffix(value))
        {
            if (IsNumber(value.Substring(0, value.Length - 1)))
            {
                type = PrimitiveType.Short;
                return true;
            }
            return false;
        }
        if (HasUShortSuffix(value))
        {
            if (IsNumber(value.Substring(0, value.Length - 2)))
            {
                type = PrimitiveType.UnsignedShort;
                return true;
            }
            return false;
        }
        if (HasIntSuffix(value))
        {
            if (IsNumber(value.Substring(0, value.Length - 1)))
            {
                type = PrimitiveType.Int;
                return true;
            }
            return false;
        }
        // colCharOffset receives the suffix length reported by the UInt, Long and ULong tests; the
        // same variable is reused across those three checks.
        int colCharOffset;
        if (HasUIntSuffix(value, out colCharOffset))
        {
            if (IsNumber(value.Substring(0, value.Length - colCharOffset)))
            {
                type = PrimitiveType.UnsignedInt;
                return true;
            }
            return false;
        }
        if (HasLongSuffix(value, out colCharOffset))
        {
            if (IsNumber(value.Substring(0, value.Length - colCharOffset)))
            {
                type = PrimitiveType.Long;
                return true;
            }
            return false;
        }
        if (HasULongSuffix(value, out colCharOffset))
        {
            if (IsNumber(value.Substring(0, value.Length - colCharOffset)))
            {
                type = PrimitiveType.UnsignedLong;
                return true;
            }
            return false;
        }
        // The floating suffixes are tried last. Each is one character: R, F or D in either case,
        // or one of the VB type characters #, ! and @.
        if (HasDoubleSuffix(value))
        {
            if (IsNumber(value.Substring(0, value.Length - 1)))
            {
                type = PrimitiveType.Double;
                return true;
            }
            return false;
        }
        if (HasFloatSuffix(value))
        {
            if (IsNumber(value.Substring(0, value.Length - 1)))
            {
                type = PrimitiveType.Float;
                return true;
            }
            return false;
        }
        if (HasDecimalSuffix(value))
        {
            if (IsNumber(value.Substring(0, value.Length - 1)))
            {
                type = PrimitiveType.Decimal;
                return true;
            }
            return false;
        }
        return false;
    }

    internal static bool IsExponentNumber(string value)
    {
        int eChar = StringFunctions.IndexOfInCode(value, 'e');
        if (eChar == -1)
        {
            eChar = StringFunctions.IndexOfInCode(value, 'E');
            if (eChar == -1)
                return false;
        }
        return IsDouble(value);
    }

    /// <summary>
    /// Forwards to the three-out overload and discards the outputs it does not need.
    /// </summary>
    internal static bool IsIntegerLiteral(string value)
    {
        PrimitiveType type;
        bool isExplicitlyTyped;
        return IsIntegerLiteral(value, out type, out isExplicitlyTyped);
    }

    internal static bool IsIntegerLiteral(string value, out PrimitiveType type)
    {
        bool isExplicitlyTyped;
        return IsIntegerLiteral(value, out type, out isExplicitlyTyped);
    }

    /// <summary>
    /// Separators are removed first, so "1_000" is read as "1000". isExplicitlyTyped is set only
    /// when a suffix decided the type, never for a plain value that was widened to fit.
    /// </summary>
    internal static bool IsIntegerLiteral(string value, out PrimitiveType type, out bool isExplicitlyTyped)
    {
        type = PrimitiveType.None;
        isExplicitlyTyped = false;
        value = RemoveSeparators(value);
        // Any '.' rules the text out, so "1.0" is not an integer literal even though its value is
        // whole.
        if (value.IndexOf('.') > -1)
            return false;
        // SByte and Byte (two-letter suffixes) are tested before the one-letter Short and Int
        // suffixes.
        if (HasSByteSuffix(value))
        {
            if (IsInt(value.Substring(0, value.Length - 2)))
            {
                type = PrimitiveType.SByte;
                isExplicitlyTyped = true;
                return true;
            }
            return false;
        }
        if (HasByteSuffix(value))
        {
            if (IsInt(value.Substring(0, value.Length - 2)))
            {
                type = PrimitiveType.Byte;
                isExplicitlyTyped = true;
                return true;
            }
            return false;
        }
        if (HasShortSuffix(value))
        {
            if (IsInt(value.Substring(0, value.Length - 1)))
            {
                type = PrimitiveType.Short;
                isExplicitlyTyped = true;
                return true;
            }
            return false;
        }
        if (HasUShortSuffix(value))
        {
            if (IsInt(value.Substring(0, value.Length - 2)))
            {
                type = PrimitiveType.UnsignedShort;
                isExplicitlyTyped = true;
                return true;
            }
            return false;
        }
        // With an I, i or % suffix the value is tried as int and then as uint. For example,
        // "3000000000I" succeeds but is reported as UnsignedInt.
        if (HasIntSuffix(value))
        {
            if (IsInt(value.Substring(0, value.Length - 1)))
            {
                type = PrimitiveType.Int;
                isExplicitlyTyped = true;
                return true;
            }
            if (IsUInt(value.Substring(0, value.Length - 1)))
            {
                type = PrimitiveType.UnsignedInt;
                isExplicitlyTyped = true;
                return true;
            }
            return false;
        }
        // Unsuffixed text takes the first of Int and UnsignedInt that parses: "100" is Int and
        // "3000000000" is UnsignedInt. "0xFFFFFFFF" skips Int because IsInt rejects its negative
        // hex reading, so it lands on UnsignedInt.
        if (IsInt(value))
        {
            type = PrimitiveType.Int;
            return true;
        }
        if (IsUInt(value))
        {
            type = PrimitiveType.UnsignedInt;
            return true;
        }
        int colCharOffset;
        if (HasUIntSuffix(value, out colCharOffset))
        {
            if (IsUInt(value.Substring(0, value.Length - colCharOffset)))
            {
                type = PrimitiveType.UnsignedInt;
                isExplicitlyTyped = true;
                return true;
            }
            return false;
        }
        // An L, l or & suffix tries long before ulong, so "10000000000000000000L", beyond long
        // range, is reported as UnsignedLong.
        if (HasLongSuffix(value, out colCharOffset))
        {
            if (IsLong(value.Substring(0, value.Length - colCharOffset)))
            {
                type = PrimitiveType.Long;
                isExplicitlyTyped = true;
                return true;
            }
            if (IsULong(value.Substring(0, value.Length - colCharOffset)))
            {
                type = PrimitiveType.UnsignedLong;
                isExplicitlyTyped = true;
                return true;
            }
            return false;
        }
        // Unsuffixed values beyond uint range are tried as long and then ulong. Text that fits
        // none of them, and has no UL suffix, returns false.
        if (IsLong(value))
        {
            type = PrimitiveType.Long;
            return true;
        }
        if (IsULong(value))
        {
            type = PrimitiveType.UnsignedLong;
            return true;
        }
        if (HasULongSuffix(value, out colCharOffset))
        {
            if (IsULong(value.Substring(0, value.Length - colCharOffset)))
            {
                type = PrimitiveType.UnsignedLong;
                isExplicitlyTyped = true;
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Reports true only when value is an integer literal whose number does not fit type.
    /// Non-literal expressions, floating values and targets not listed in a branch all give false.
    /// The literal's own type comes from IsIntegerLiteral; the matching To... method reads it, and
    /// the result is compared against the target's bounds. Example: "300" with Byte is an Int
    /// literal and 300 &gt; 255, so true; "3000000000" with Int is an UnsignedInt literal above
    /// 2147483647, so true.
    /// </summary>
    internal static bool IsOutOfRange(string value, PrimitiveType type)
    {
        // value must not be null, as Trim is called on it directly. The trimmed text goes through
        // GlobalMembers.StripOuterParentheses before it is classified.
        string value2 = GlobalMembers.StripOuterParentheses(value.Trim());
        PrimitiveType actualType;
        if (IsIntegerLiteral(value2, out actualType))
        {
            if (actualType == PrimitiveType.Int)
            {
                int intValue = ToInt(value2);
                // An Int literal is checked only against the four narrower targets: sbyte -128 to
                // 127, byte 0 to 255, short -32768 to 32767 and ushort 0 to 65535.
                if (type == PrimitiveType.SByte)
                {
                    if (intValue > 127 || intValue < -128)
                        return true;
                }
                else if (type == PrimitiveType.Byte)
                {
                    if (intValue > 255 || intValue < 0)
                        return true;
                }
                else if (type == PrimitiveType.Short)
                {
                    if (intValue > 32767 || intValue < -32768)
                        return true;
                }
                else if (type == PrimitiveType.UnsignedShort)
                {
                    if (intValue > 65535 || intValue < 0)
                        return true;
                }
            }
            else if (actualType == PrimitiveType.UnsignedInt)
            {
                // An unsigned literal cannot be negative, so only the upper bound of each target
                // is compared.
                uint uintValue = ToUInt(value2);
                if (type == PrimitiveType.SByte)
                {
                    if (uintValue > 127)
                        return true;
                }
                else if (type == PrimitiveType.Byte)
                {
                    if (uintValue > 255)
                        return true;
                }
                else if (type == PrimitiveType.Short)
                {
                    if (uintValue > 32767)
                        return true;
                }
                else if (type == PrimitiveType.UnsignedShort)
                {
                    if (uintValue > 65535)
                        return true;
                }
                else if (type == PrimitiveType.Int)
                {
                    if (uintValue > 2147483647)
                        return true;
                }
            }
            else if (actualType == PrimitiveType.Long)
            {
                // A long literal is checked against every target up to UnsignedInt by both bounds.
                // For a Long target, only a negative value that IsHexLiteral accepts is flagged,
                // and any other target returns false at once.
                long longValue = ToLong(value2);
                if (type == PrimitiveType.SByte)
                {
                    if (longValue > 127 || longValue < -128)
                        return true;
                }
                else if (type == PrimitiveType.Byte)
                {
                    if (longValue > 255 || longValue < 0)
                        return true;
                }
                else if (type == PrimitiveType.Short)
                {
                    if (longValue > 32767 || longValue < -32768)
                        return true;
                }
                else if (type == PrimitiveType.UnsignedShort)
                {
                    if (longValue > 65535 || longValue < 0)
                        return true;
                }
                else if (type == PrimitiveType.Int)
                {
                    if (longValue > 2147483647 || longValue < -2147483648)
                        return true;
                }
                else if (type == PrimitiveType.UnsignedInt)
                {
                    if (longValue > 4294967295 || longValue < 0)
                        return true;
                }
                else if (type == PrimitiveType.Long)
                {
                    if (longValue < 0 && IsHexLiteral(value2))
                        return true;
                }
                else
                    return false;
            }
            else if (actualType == PrimitiveType.UnsignedLong)
            {
                ulong ulongValue = ToULong(value2);
                if (type == PrimitiveType.SByte)
                {
                    if (ulongValue > 127)
                        return true;
                }
                else if (type == PrimitiveType.Byte)
                {
                    if (ulongValue > 255)
                        return true;
                }
                else if (type == PrimitiveType.Short)
                {
                    if (ulongValue > 32767)
                        return true;
                }
                else if (type == PrimitiveType.UnsignedShort)
                {
                    if (ulongValue > 65535)
                        return true;
                }
                else if (type == PrimitiveType.Int)
                {
                    if (ulongValue > 2147483647)
                        return true;
                }
                else if (type == PrimitiveType.UnsignedInt)
                {
                    if (ulongValue > 4294967295)
                        return true;
                }
                else if (type == PrimitiveType.Long)
                {
                    // 9223372036854775807 is long.MaxValue, so an unsigned literal above it does
                    // not fit a Long target.
                    if (ulongValue > 9223372036854775807UL)
                        return true;
                }
                else
                    return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Extends IsOutOfRange to expressions. The text is split on each character in Operators and
    /// every piece is checked again recursively, so one out-of-range literal anywhere makes the
    /// result true. Example with Byte: "100 + 300" is not itself a literal; '+' splits it into
    /// "100" and "300", and the second piece exceeds 255.
    /// </summary>
    internal static bool HasOutOfRangeValue(string value, PrimitiveType type)
    {
        if (IsOutOfRange(value, type))
            return true;
        // The operator scan uses the same trimmed text, passed through StripOuterParentheses, that
        // IsOutOfRange examined.
        string value2 = GlobalMembers.StripOuterParentheses(value.Trim());
        foreach (char @operator in Operators)
        {
            // IndexOf > 0 ignores an operator found only at index 0, so a leading sign such as in
            // "-5" does not cause a split. Recursion happens only when the split yields more than
            // one piece.
            if (value2.IndexOf(@operator) > 0)
            {
                string[] splitValue = StringFunctions.SplitOutsideBrackets(value2, @operator, false);
                if (splitValue.Length > 1)
                {
                    for (int i = 0; i < splitValue.Length; i++)
                    {
                        if (HasOutOfRangeValue(splitValue[i].Trim(), type))
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    private static bool IsInt(string value)
    {
        int outValue;
        return IsInt(value, out outValue);
    }

    /// <summary>
    /// Parses with NumberStyles.Any in the current culture. If that fails, text longer than two
    /// characters with a 0x or &amp;H prefix is parsed as hex from index 2.
    /// </summary>
    private static bool IsInt(string value, out int outValue)
    {
        outValue = 0;
        value = RemoveSeparators(value);
        // NumberStyles.Any lets the parse accept signs, thousands separators, currency symbols and
        // parentheses as the current culture defines them, so the outcome depends on the culture
        // at run time.
        if (int.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out outValue))
            return true;
        // A length above two means at least one character follows the two-character prefix.
        if (value.Length > 2)
        {
            if (HasHexPrefix(value))
            {
                // A hex parse into int accepts the full 32-bit pattern, so "FFFFFFFF" yields -1.
                // Rejecting negative results sends such values on to IsUInt when IsIntegerLiteral
                // widens.
                if (int.TryParse(value.Substring(2), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out outValue))
                {
                    if (outValue >= 0)
                        return true;
                }
            }
        }
        return false;
    }

    private static bool IsUInt(string value)
    {
        uint outValue;
        return IsUInt(value, out outValue);
    }

    /// <summary>
    /// Same steps as IsInt over the uint range, so negative text such as "-1" fails the decimal
    /// parse.
    /// </summary>
    private static bool IsUInt(string value, out uint outValue)
    {
        outValue = 0;
        value = RemoveSeparators(value);
        if (uint.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out outValue))
            return true;
        if (value.Length > 2)
        {
            if (HasHexPrefix(value))
            {
                if (uint.TryParse(value.Substring(2), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out outValue))
                {
                    if (outValue >= 0)
                        return true;
                }
            }
        }
        return false;
    }

    private static bool IsLong(string value)
    {
        long outValue;
        return IsLong(value, out outValue);
    }

    /// <summary>
    /// Same steps as IsInt over the long range. A 64-bit hex pattern with the top bit set parses as
    /// negative, is rejected here, and is left for IsULong.
    /// </summary>
    private static bool IsLong(string value, out long outValue)
    {
        outValue = 0;
        value = RemoveSeparators(value);
        if (long.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out outValue))
            return true;
        if (value.Length > 2)
        {
            if (HasHexPrefix(value))
            {
                if (long.TryParse(value.Substring(2), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out outValue))
                {
                    if (outValue >= 0)
                        return true;
                }
            }
        }
        return false;
    }

    private static bool IsULong(string value)
    {
        ulong outValue;
        return IsULong(value, out outValue);
    }

    /// <summary>
    /// Same steps as IsInt over the ulong range.
    /// </summary>
    private static bool IsULong(string value, out ulong outValue)
    {
        outValue = 0;
        value = RemoveSeparators(value);
        if (ulong.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out outValue))
            return true;
        if (value.Length > 2)
        {
            if (HasHexPrefix(value))
            {
                if (ulong.TryParse(value.Substring(2), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out outValue))
                {
                    if (outValue >= 0)
                        return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Unlike IsNumber, this accepts a trailing R, r or # double suffix. The text is tried as it
    /// stands, then with its last character cut, so "2.5R" passes here while IsNumber rejects it.
    /// </summary>
    internal static bool IsDoubleValue(string value)
    {
        if (IsDouble(value))
            return true;
        return HasDoubleSuffix(value) && IsDouble(value.Substring(0, value.Length - 1));
    }

    /// <summary>
    /// Covers both the C-style 0x/0X prefix and the VB &amp;H/&amp;h prefix. Separators are removed
    /// first, so the test sees the same text the parsers see.
    /// </summary>
    private static bool HasHexPrefix(string value)
    {
        value = RemoveSeparators(value);
        return Extensions.StartsWithOrdinal(value, "0x") || Extensions.StartsWithOrdinal(value, "0X") || Extensions.StartsWithOrdinal(value, "&H") || Extensions.StartsWithOrdinal(value, "&h");
    }

    /// <summary>
    /// Removes each '_' except one in the first or last position. Null, and text without '_', are
    /// returned unchanged. The loop bound is re-read after every removal, and i steps back so
    /// adjacent underscores are all removed: "1__0" becomes "10" and "1_000_000" becomes "1000000",
    /// while "_1_" is unchanged.
    /// </summary>
    private static string RemoveSeparators(string value)
    {
        if (value == null || value.IndexOf('_') == -1)
            return value;
        string modValue = value;
        for (int i = 1; i < modValue.Length - 1; i++)
        {
            if (modValue[i] == '_')
            {
                modValue = modValue.Remove(i, 1);
                i--;
            }
        }
        return modValue;
    }

    private static bool IsDouble(string value)
    {
        double outValue;
        return IsDouble(value, out outValue);
    }

    /// <summary>
    /// The current-culture parse is skipped for a '.' that the culture does not read as its
    /// decimal mark, and '.' is retried as ','. This lets "1.5" parse under cultures that use a
    /// comma decimal separator. Hex text after a prefix is parsed as long and widened to double.
    /// </summary>
    private static bool IsDouble(string value, out double outValue)
    {
        outValue = 0;
        value = RemoveSeparators(value);
        if ((value.IndexOf('.') == -1 || CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == ".") && double.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out outValue))
            return true;
        if (value.IndexOf('.') > -1)
        {
            if (double.TryParse(value.Replace('.', ','), NumberStyles.Any, CultureInfo.CurrentCulture, out outValue))
                return true;
        }
        long outValue2;
        if (value.Length > 2)
        {
            if (HasHexPrefix(value))
            {
                // Separators were removed at the top, so "0xFF_FF" is parsed here as "FFFF" and
                // gives 65535.
                if (long.TryParse(value.Substring(2), NumberStyles.HexNumber, CultureInfo.CurrentCulture, out outValue2))
                {
                    outValue = outValue2;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Needs at least two characters, with R, r or # last. The character before the suffix must be
    /// neither whitespace nor accepted by IdentifierHelper.IsIdentifierLetter, so the suffix has to
    /// touch the number rather than end a word.
    /// </summary>
    private static bool HasDoubleSuffix(string value)
    {
        if (value.Length > 1)
        {
            if (Extensions.EndsWith(value, 'R') || Extensions.EndsWith(value, 'r') || Extensions.EndsWith(value, '#'))
            {
                if (!char.IsWhiteSpace(value[value.Length - 2]) && !IdentifierHelper.IsIdentifierLetter(value[value.Length - 2]))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same rule as HasDoubleSuffix, with F, f or the '!' type character.
    /// </summary>
    private static bool HasFloatSuffix(string value)
    {
        if (value.Length > 1)
        {
            if (Extensions.EndsWith(value, 'F') || Extensions.EndsWith(value, 'f') || Extensions.EndsWith(value, '!'))
            {
                if (!char.IsWhiteSpace(value[value.Length - 2]) && !IdentifierHelper.IsIdentifierLetter(value[value.Length - 2]))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same rule as HasDoubleSuffix, with D, d or the '@' type character.
    /// </summary>
    internal static bool HasDecimalSuffix(string value)
    {
        if (value.Length > 1)
        {
            if (Extensions.EndsWith(value, 'D') || Extensions.EndsWith(value, 'd') || Extensions.EndsWith(value, '@'))
            {
                if (!char.IsWhiteSpace(value[value.Length - 2]) && !IdentifierHelper.IsIdentifierLetter(value[value.Length - 2]))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same rule for L, l or '&amp;', with one exception. When the character before the suffix
    /// passes IsIdentifierLetter, the suffix still counts if the whole text passes IsHexLiteral, so
    /// a hex value whose last digit is a letter, such as "0xFFL" under a non-VB target, keeps its
    /// L. colCharOffset is 1 on success and 0 otherwise.
    /// </summary>
    private static bool HasLongSuffix(string value, out int colCharOffset)
    {
        colCharOffset = 0;
        if (value.Length > 1)
        {
            if (Extensions.EndsWith(value, 'L') || Extensions.EndsWith(value, 'l') || Extensions.EndsWith(value, '&'))
            {
                if (!char.IsWhiteSpace(value[value.Length - 2]))
                {
                    if (!IdentifierHelper.IsIdentifierLetter(value[value.Length - 2]))
                    {
                        colCharOffset = 1;
                        return true;
                    }
                    else if (IsHexLiteral(value))
                    {
                        colCharOffset = 1;
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Matches "UB" or "ub" only, not mixed-case forms such as "Ub". The whitespace and
    /// IsIdentifierLetter tests look at the character at Length - 2, with IsHexLiteral as the
    /// fallback as in HasLongSuffix.
    /// </summary>
    private static bool HasByteSuffix(string value)
    {
        if (value.Length > 1)
        {
            if (Extensions.EndsWithOrdinal(value, "UB") || Extensions.EndsWithOrdinal(value, "ub"))
            {
                if (!char.IsWhiteSpace(value[value.Length - 2]))
                {
                    if (!IdentifierHelper.IsIdentifierLetter(value[value.Length - 2]))
                    {
                        return true;
                    }
                    else if (IsHexLiteral(value))
                        return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same tests as HasByteSuffix for "SB" or "sb".
    /// </summary>
    private static bool HasSByteSuffix(string value)
    {
        if (value.Length > 1)
        {
            if (Extensions.EndsWithOrdinal(value, "SB") || Extensions.EndsWithOrdinal(value, "sb"))
            {
                if (!char.IsWhiteSpace(value[value.Length - 2]))
                {
                    if (!IdentifierHelper.IsIdentifierLetter(value[value.Length - 2]))
                    {
                        return true;
                    }
                    else if (IsHexLiteral(value))
                        return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// One-character S or s, tested like HasLongSuffix including the IsHexLiteral fallback, but
    /// with no out parameter because the length is always 1.
    /// </summary>
    private static bool HasShortSuffix(string value)
    {
        if (value.Length > 1)
        {
            if (Extensions.EndsWith(value, 'S') || Extensions.EndsWith(value, 's'))
            {
                if (!char.IsWhiteSpace(value[value.Length - 2]))
                {
                    if (!IdentifierHelper.IsIdentifierLetter(value[value.Length - 2]))
                    {
                        return true;
                    }
                    else if (IsHexLiteral(value))
                        return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// I, i or the '%' type character, tested like HasShortSuffix.
    /// </summary>
    private static bool HasIntSuffix(string value)
    {
        if (value.Length > 1)
        {
            if (Extensions.EndsWith(value, 'I') || Extensions.EndsWith(value, 'i') || Extensions.EndsWith(value, '%'))
            {
                if (!char.IsWhiteSpace(value[value.Length - 2]))
                {
                    if (!IdentifierHelper.IsIdentifierLetter(value[value.Length - 2]))
                    {
                        return true;
                    }
                    else if (IsHexLiteral(value))
                        return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Needs more than two characters so that something precedes the two-letter "UI" or "ui". The
    /// character before the suffix, at Length - 3, is tested, and there is no hex fallback.
    /// colCharOffset is 2 on success.
    /// </summary>
    private static bool HasUIntSuffix(string value, out int colCharOffset)
    {
        colCharOffset = 0;
        if (value.Length > 2)
        {
            if (Extensions.EndsWithOrdinal(value, "UI") || Extensions.EndsWithOrdinal(value, "ui"))
            {
                if (!char.IsWhiteSpace(value[value.Length - 3]))
                {
                    if (!IdentifierHelper.IsIdentifierLetter(value[value.Length - 3]))
                    {
                        colCharOffset = 2;
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same tests as HasUIntSuffix for "UL" or "ul".
    /// </summary>
    private static bool HasULongSuffix(string value, out int colCharOffset)
    {
        colCharOffset = 0;
        if (value.Length > 2)
        {
            if (Extensions.EndsWithOrdinal(value, "UL") || Extensions.EndsWithOrdinal(value, "ul"))
            {
                if (!char.IsWhiteSpace(value[value.Length - 3]))
                {
                    if (!IdentifierHelper.IsIdentifierLetter(value[value.Length - 3]))
                    {
                        colCharOffset = 2;
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same tests as HasUIntSuffix for "US" or "us", with no out parameter.
    /// </summary>
    private static bool HasUShortSuffix(string value)
    {
        if (value.Length > 2)
        {
            if (Extensions.EndsWithOrdinal(value, "US") || Extensions.EndsWithOrdinal(value, "us"))
            {
                if (!char.IsWhiteSpace(value[value.Length - 3]))
                {
                    if (!IdentifierHelper.IsIdentifierLetter(value[value.Length - 3]))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    [System.Diagnostics.DebuggerHidden]
    internal static int ToInt(string value)
    {
        try
        {
            if (value == null)
                return 0;
            // Trimming comes before suffix removal because the suffix tests look at the last
            // characters, and a trailing space would hide the suffix.
            value = value.Trim();
            value = RemoveTypeSuffix(value);
            if (value.Length == 0)
            {
                return 0;
            }
            int outValue;
            if (IsInt(value, out outValue))
            {
                return outValue;
            }
            return 0;
        }
        catch
        {
            return 0;
        }
    }

    [System.Diagnostics.DebuggerHidden]
    internal static uint ToUInt(string value)
    {
        try
        {
            if (value == null)
                return 0;
            value = value.Trim();
            value = RemoveTypeSuffix(value);
            if (value.Length == 0)
            {
                return 0;
            }
            uint outValue;
            if (IsUInt(value, out outValue))
            {
                return outValue;
            }
            return 0;
        }
        catch
        {
            return 0;
        }
    }

    [System.Diagnostics.DebuggerHidden]
    internal static long ToLong(string value)
    {
        try
        {
            if (value == null)
                return 0;
            value = value.Trim();
            value = RemoveTypeSuffix(value);
            if (value.Length == 0)
            {
                return 0;
            }
            long outValue;
            if (IsLong(value, out outValue))
            {
                return outValue;
            }
            return 0;
        }
        catch
        {
            return 0;
        }
    }

    [System.Diagnostics.DebuggerHidden]
    internal static ulong ToULong(string value)
    {
        try
        {
            if (value == null)
                return 0;
            value = value.Trim();
            value = RemoveTypeSuffix(value);
            if (value.Length == 0)
            {
                return 0;
            }
            ulong outValue;
            if (IsULong(value, out outValue))
            {
                return outValue;
            }
            return 0;
        }
        catch
        {
            return 0;
        }
    }

    [System.Diagnostics.DebuggerHidden]
    internal static double ToDouble(string value)
    {
        try
        {
            if (value == null)
                return 0;
            value = value.Trim();
            value = RemoveTypeSuffix(value);
            if (value.Length == 0)
            {
                return 0;
            }
            double outValue;
            if (IsDouble(value, out outValue))
            {
                return outValue;
            }
            return 0;
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// Cuts at most one suffix. Two-character forms are tested before the single letters they end
    /// with: UShort before Short, UInt before Int, ULong before Long. Text without a recognised
    /// suffix is returned as it stands; value must not be null.
    /// </summary>
    private static string RemoveTypeSuffix(string value)
    {
        if (HasByteSuffix(value))
            return value.Substring(0, value.Length - 2);
        if (HasSByteSuffix(value))
            return value.Substring(0, value.Length - 2);
        if (HasUShortSuffix(value))
            return value.Substring(0, value.Length - 2);
        if (HasShortSuffix(value))
            return value.Substring(0, value.Length - 1);

        int colCharOffset;
        if (HasUIntSuffix(value, out colCharOffset))
            return value.Substring(0, value.Length - colCharOffset);

        if (HasIntSuffix(value))
            return value.Substring(0, value.Length - 1);
        if (HasULongSuffix(value, out colCharOffset))
            return value.Substring(0, value.Length - colCharOffset);
        if (HasLongSuffix(value, out colCharOffset))
            return value.Substring(0, value.Length - colCharOffset);

        // Float, Double and Decimal suffixes are not looked for after a hex prefix, since F and D
        // are also hex digits. "0x1F" keeps its F, while "1.5F" becomes "1.5".
        if (!HasHexPrefix(value))
        {
            if (HasFloatSuffix(value))
                return value.Substring(0, value.Length - 1);

            if (HasDoubleSuffix(value))
                return value.Substring(0, value.Length - 1);

            if (HasDecimalSuffix(value))
                return value.Substring(0, value.Length - 1);
        }

        return value;
    }

    /// <summary>
    /// Finds each occurrence of stringToCheck directly after a digit or hex letter in text and
    /// checks, from the number in front of it, whether it really is a literal suffix. If so, it
    /// removes it (empty replacement) or writes replacement in its place; text is changed through
    /// ref. Example with "M" and "": "x = 1.5M;" becomes "x = 1.5;", as the number "1.5" starts
    /// after a space.
    /// </summary>
    internal static void ReplaceLiteralSuffix(ref string text, string stringToCheck, string replacement)
    {
        // Each character of LiteralDigits is tried as the one directly before stringToCheck. The
        // IndexOf pre-check skips the search when neither the character nor its uppercase form
        // occurs in text, which matters only for a to f.
        foreach (char digit in LiteralDigits)
        {
            if (text.IndexOf(digit) != -1 || text.IndexOf(char.ToUpper(digit)) != -1)
            {
                string digitAndStringValueToCheck = digit + stringToCheck;
                int i = -1;
                // The search restarts at i + 1 after each hit, so later occurrences are still
                // found after text has been shortened or rewritten.
                while ((i = StringFunctions.IndexOfInCode(text, digitAndStringValueToCheck, i + 1, true)) > -1)
                {
                    // GetTrailingNumber reads back from the digit at i to the start of its number,
                    // and endIndex is where that number begins. For "x = 1.5M;" the digit is at 6,
                    // the number is "1.5", and endIndex is 4.
                    string strippedTextBeforeIndex = GetTrailingNumber(text.Substring(0, i + 1));
                    int endIndex = (i + 1) - strippedTextBeforeIndex.Length;
                    if (endIndex >= 0)
                    {
                        // A number preceded by '_' is part of an identifier or a separated
                        // literal, so its suffix is left alone. A number at the start of the text
                        // has nothing before it; there, text that starts like an identifier (such
                        // as "ab12", read back over its hex letters) counts as following one.
                        if (endIndex == 0 || text[endIndex - 1] != '_')
                        {
                            // preCharIsSpace holds the identifier test described above. When it is
                            // true the match is left alone, unless the number is 0x hex or begins
                            // with a sign.
                            bool preCharIsSpace = endIndex > 0 ? IdentifierHelper.IsIdentifierLetter(text[endIndex - 1]) : IdentifierHelper.IsIdentifierStart(text[0]);
                            bool is0x = (Extensions.StartsWithOrdinal(strippedTextBeforeIndex, "0x") || Extensions.StartsWithOrdinal(strippedTextBeforeIndex, "0X"));
                            // Inside a 0x number, a suffix whose first character is itself a hex
                            // digit, such as D, would be part of the value, so it is not touched.
                            if (!is0x || Hex.IndexOf(stringToCheck[0]) <= -1)
                            {
                                if (is0x || !preCharIsSpace || text[endIndex] == '-' || text[endIndex] == '+')
                                {
                                    // An empty replacement deletes the suffix. Otherwise
                                    // replacement is written over exactly stringToCheck.Length
                                    // characters after the digit.
                                    if (replacement.Length == 0)
                                    {
                                        if (App.TargetLanguage == CodeLanguage.JavaCode)
                                        {
                                            // For a Java target, the C# M or VB D decimal suffix
                                            // turns 0, 1 and 10 (the last two also with ".0") into
                                            // BigDecimal constants. The replaced length 2 + i -
                                            // endIndex covers the number plus a one-character
                                            // suffix, so "10M" is replaced whole.
                                            if ((App.SourceLanguage == CodeLanguage.CSharpCode && stringToCheck == "M") || (App.SourceLanguage == CodeLanguage.VBCode && stringToCheck == "D"))
                                            {
                                                // beforeDecimal is the number text from endIndex
                                                // through the digit at i, without the suffix.
                                                string beforeDecimal = text.Substring(endIndex, 1 + i - endIndex);
                                                if (beforeDecimal == "0")
                                                {
                                                    StringFunctions.ReplaceAt(ref text, endIndex, 2 + i - endIndex, "java.math.BigDecimal.ZERO");
                                                    continue;
                                                }
                                                else if (beforeDecimal == "1" || beforeDecimal == "1.0")
                                                {
                                                    StringFunctions.ReplaceAt(ref text, endIndex, 2 + i - endIndex, "java.math.BigDecimal.ONE");
                                                    continue;
                                                }
                                                else if (beforeDecimal == "10" || beforeDecimal == "10.0")
                                                {
                                                    StringFunctions.ReplaceAt(ref text, endIndex, 2 + i - endIndex, "java.math.BigDecimal.TEN");
                                                    continue;
                                                }
                                                else
                                                {
                                                    // A decimal that is not one of the three constants
                                                    // keeps its digits and loses only its suffix.
                                                    text = text.Remove(i + 1, stringToCheck.Length);
                                                    continue;
                                                }
                                            }
                                        }
                                        text = text.Remove(i + 1, stringToCheck.Length);
                                    }
                                    else
                                        StringFunctions.ReplaceAt(ref text, i + 1, stringToCheck.Length, replacement);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Produces text for value minus one, folding the step into the text where it can. An integer
    /// literal is computed; the result is written in plain decimal with no suffix or prefix, so
    /// "10" gives "9" and "0x10" gives "15". Otherwise a trailing minus or plus term with a
    /// positive int is adjusted, and as a last resort " - 1" is appended.
    /// </summary>
    internal static string SubtractOne(string value)
    {
        value = value.Trim();
        PrimitiveType type;
        if (IsIntegerLiteral(value, out type))
        {
            if (type == PrimitiveType.Int)
            {
                int tempValue = ToInt(value) - 1;
                return tempValue.ToString();
            }
            else if (type == PrimitiveType.UnsignedInt)
            {
                uint tempValue = ToUInt(value) - 1;
                return tempValue.ToString();
            }
            else if (type == PrimitiveType.Long)
            {
                long tempValue = ToLong(value) - 1;
                return tempValue.ToString();
            }
            else if (type == PrimitiveType.UnsignedLong)
            {
                ulong tempValue = ToULong(value) - 1;
                return tempValue.ToString();
            }
            else
            {
                int tempValue = ToInt(value) - 1;
                return tempValue.ToString();
            }
        }

        // The last '-' is used. In "a - 1 + 2" the text after it, "1 + 2", is not an int, ToInt
        // gives 0, and the plus branch below then yields "a - 1 + 1".
        int minusIndex = value.LastIndexOf('-');
        if (minusIndex > -1 && minusIndex != value.Length - 1)
        {
            string minusValue = value.Substring(minusIndex + 1).Trim();
            int minusValueInt = ToInt(minusValue);
            // Only a positive int after the minus is merged, so "n - 2" becomes "n - 3"; a zero or
            // non-numeric term falls through.
            if (minusValueInt > 0)
                return value.Substring(0, minusIndex).TrimEnd() + " - " + (minusValueInt + 1).ToString();
        }
        int plusIndex = value.LastIndexOf('+');
        if (plusIndex > -1 && plusIndex != value.Length - 1)
        {
            string plusValue = value.Substring(plusIndex + 1).Trim();
            int plusValueInt = ToInt(plusValue);
            if (plusValueInt > 0)
            {
                // Taking one from a "+ 1" term removes the term entirely, so "n + 1" becomes "n",
                // while "n + 3" becomes "n + 2".
                if (plusValueInt == 1)
                    return value.Substring(0, plusIndex).TrimEnd();
                else
                    return value.Substring(0, plusIndex).TrimEnd() + " + " + (plusValueInt - 1).ToString();
            }
        }

        // Parentheses are added only when GlobalMembers.IsArrayDeclarationWithoutPointerInitialization reports that the value needs them, so the
        // appended "- 1" keeps its meaning.
        if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(value))
            return "(" + value + ") - 1";
        else
            return value + " - 1";
    }

    /// <summary>
    /// Mirror of SubtractOne. Literals are incremented ("9" gives "10"), "n - 1" collapses to "n",
    /// "n - 3" becomes "n - 2" and "n + 2" becomes "n + 3". Otherwise " + 1" is appended, in
    /// parentheses under the same GlobalMembers test.
    /// </summary>
    internal static string AddOne(string value)
    {
        value = value.Trim();
        PrimitiveType type;
        if (IsIntegerLiteral(value, out type))
        {
            if (type == PrimitiveType.Int)
            {
                int tempValue = ToInt(value) + 1;
                return tempValue.ToString();
            }
            else if (type == PrimitiveType.UnsignedInt)
            {
                uint tempValue = ToUInt(value) + 1;
                return tempValue.ToString();
            }
            else if (type == PrimitiveType.Long)
            {
                long tempValue = ToLong(value) + 1;
                return tempValue.ToString();
            }
            else if (type == PrimitiveType.UnsignedLong)
            {
                ulong tempValue = ToULong(value) + 1;
                return tempValue.ToString();
            }
            else
            {
                int tempValue = ToInt(value) + 1;
                return tempValue.ToString();
            }
        }

        int minusIndex = value.LastIndexOf('-');
        if (minusIndex > -1 && minusIndex != value.Length - 1)
        {
            string minusValue = value.Substring(minusIndex + 1).Trim();
            int minusValueInt = ToInt(minusValue);
            if (minusValueInt > 0)
            {
                if (minusValueInt == 1)
                    return value.Substring(0, minusIndex).TrimEnd();
                else
                    return value.Substring(0, minusIndex).TrimEnd() + " - " + (minusValueInt - 1).ToString();
            }
        }
        int plusIndex = value.LastIndexOf('+');
        if (plusIndex > -1 && plusIndex != value.Length - 1)
        {
            string plusValue = value.Substring(plusIndex + 1).Trim();
            int plusValueInt = ToInt(plusValue);
            if (plusValueInt > 0)
                return value.Substring(0, plusIndex).TrimEnd() + " + " + (plusValueInt + 1).ToString();
        }

        if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(value))
            return "(" + value + ") + 1";
        else
            return value + " + 1";
    }

    /// <summary>
    /// The accepted prefix follows App.TargetLanguage, not the text: a VB target recognises only
    /// the &amp;H form, and every other target only the 0x form.
    /// </summary>
    internal static bool IsHexLiteral(string value)
    {
        if (App.TargetLanguage == CodeLanguage.VBCode)
            return IsVBHexLiteral(value);
        else
            return IsCHexLiteral(value);
    }

    /// <summary>
    /// VB targets use the &amp;O form, C# targets always get false because C# has no octal literal,
    /// and other targets use the C leading-zero form.
    /// </summary>
    internal static bool IsOctalLiteral(string value)
    {
        if (App.TargetLanguage == CodeLanguage.VBCode)
            return IsVBOctalLiteral(value);
        else if (App.TargetLanguage == CodeLanguage.CSharpCode)
            return false;
        else
            return IsCOctalLiteral(value);
    }

    /// <summary>
    /// VB targets use the &amp;B form; every other target uses IsCBinaryLiteral.
    /// </summary>
    internal static bool IsBinaryLiteral(string value)
    {
        if (App.TargetLanguage == CodeLanguage.VBCode)
            return IsVBBinaryLiteral(value);
        else
            return IsCBinaryLiteral(value);
    }

    /// <summary>
    /// Longer suffixes are checked first so that "ULL" is not cut as "L". The end match ignores case
    /// and needs no word boundary, as the suffix follows the digits directly.
    /// </summary>
    internal static void RemoveIntegerSuffix(ref string value)
    {
        // Only the first match in this chain is removed, so one call strips a single suffix:
        // "0xFFUL" becomes "0xFF", and text with no listed ending is left as it is.
        if (StringFunctions.EndsWithWord(value, "ULL", true, false))
            value = value.Remove(value.Length - 3);
        else if (StringFunctions.EndsWithWord(value, "LU", true, false))
            value = value.Remove(value.Length - 2);
        else if (StringFunctions.EndsWithWord(value, "UL", true, false))
            value = value.Remove(value.Length - 2);
        else if (StringFunctions.EndsWithWord(value, "UI", true, false))
            value = value.Remove(value.Length - 2);
        else if (StringFunctions.EndsWithWord(value, "US", true, false))
            value = value.Remove(value.Length - 2);
        else if (StringFunctions.EndsWithWord(value, "UB", true, false))
            value = value.Remove(value.Length - 2);
        else if (StringFunctions.EndsWithWord(value, "SB", true, false))
            value = value.Remove(value.Length - 2);
        else if (StringFunctions.EndsWithWord(value, "LL", true, false))
            value = value.Remove(value.Length - 2);
        else if (StringFunctions.EndsWithWord(value, "L", true, false))
            value = value.Remove(value.Length - 1);
        else if (StringFunctions.EndsWithWord(value, "U", true, false))
            value = value.Remove(value.Length - 1);
        else if (StringFunctions.EndsWithWord(value, "I", true, false))
            value = value.Remove(value.Length - 1);
    }

    /// <summary>
    /// Lists both cases of a to f, so the IndexOf and ContainsCharNotIn checks accept mixed-case
    /// hex digits.
    /// </summary>
    internal static string Hex
    {
        get { return "0123456789abcdefABCDEF"; }
    }

    /// <summary>
    /// Digit set for the octal checks and GetVBOctalLiteralLength.
    /// </summary>
    internal static string Oct
    {
        get { return "01234567"; }
    }

    /// <summary>
    /// Digit set for the binary literal checks.
    /// </summary>
    internal static string Binary
    {
        get { return "01"; }
    }

    /// <summary>
    /// Converts octal digits to uppercase hex by way of binary. Each digit becomes three bits,
    /// leading zeros are trimmed, the bits are left-padded to a multiple of four, and each four-bit
    /// group becomes one hex digit; characters other than 0 to 7 add no bits. Example: "17" gives
    /// "001111", trimmed to "1111", which is "F". "777" gives nine 1 bits, padded to
    /// "000111111111", which is "1FF". Empty input gives "".
    /// </summary>
    internal static string OctalToHex(string value)
    {
        if (value.Length == 0)
            return "";
        string binString = "";
        for (int i = 0; i < value.Length; i++)
        {
            switch (value[i])
            {
                case '0':
                    binString += "000";
                    break;

                case '1':
                    binString += "001";
                    break;

                case '2':
                    binString += "010";
                    break;

                case '3':
                    binString += "011";
                    break;

                case '4':
                    binString += "100";
                    break;

                case '5':
                    binString += "101";
                    break;

                case '6':
                    binString += "110";
                    break;

                case '7':
                    binString += "111";
                    break;
            }
        }
        // Leading zero digits add only zero bits and are trimmed here, so "017" gives the same "F"
        // as "17", and all-zero input becomes "0".
        binString = binString.TrimStart(new char[] { '0' });
        if (binString.Length == 0)
            return "0";
        else
        {
            // Padding on the left keeps the value while aligning the four-bit groups from the
            // right; 9 bits get 3 zeros.
            int remainder = binString.Length % 4;
            if (remainder != 0)
            {
                int numberToAdd = 4 - remainder;
                binString = StringFunctions.Repeat(numberToAdd, "0") + binString;
                if (binString.Length % 4 != 0)
                    return value;
            }
            string hexString = "";
            for (int i = 0; i < binString.Length; i += 4)
            {
                string bin = binString.Substring(i, 4);
                switch (bin)
                {
                    case "0000":
                        hexString += "0";
                        break;

                    case "0001":
                        hexString += "1";
                        break;

                    case "0010":
                        hexString += "2";
                        break;

                    case "0011":
                        hexString += "3";
                        break;

                    case "0100":
                        hexString += "4";
                        break;

                    case "0101":
                        hexString += "5";
                        break;

                    case "0110":
                        hexString += "6";
                        break;

                    case "0111":
                        hexString += "7";
                        break;

                    case "1000":
                        hexString += "8";
                        break;

                    case "1001":
                        hexString += "9";
                        break;

                    case "1010":
                        hexString += "A";
                        break;

                    case "1011":
                        hexString += "B";
                        break;

                    case "1100":
                        hexString += "C";
                        break;

                    case "1101":
                        hexString += "D";
                        break;

                    case "1110":
                        hexString += "E";
                        break;

                    case "1111":
                        hexString += "F";
                        break;
                }
            }
            return hexString;
        }
    }

    /// <summary>
    /// Returns the run of 0 to 7 digits starting at startIndex, stopping at the first 8, 9 or
    /// non-digit. ("0755;", 1) gives "755", and a startIndex equal to the length gives "".
    /// </summary>
    internal static string GetOctalDigits(string value, int startIndex)
    {
        for (int i = startIndex; i < value.Length; i++)
        {
            if (char.IsDigit(value[i]))
            {
                if (value[i] == '8' || value[i] == '9')//these two characters are not present in octal
                    return value.Substring(startIndex, i - startIndex);
            }
            else
                return value.Substring(startIndex, i - startIndex);
        }
        return value.Substring(startIndex);
    }

    /// <summary>
    /// Built on char.IsDigit, which counts the decimal digits of every Unicode script, then
    /// excludes 8 and 9.
    /// </summary>
    internal static bool IsOctalDigit(char value)
    {
        return char.IsDigit(value) && value != '8' && value != '9';
    }

    /// <summary>
    /// Decides whether a number begins at currentIndex. The next character must be a digit, and the
    /// character before must not be '.', '_', a digit or an IsIdentifierLetter character.
    /// currentIndex must be at least 1 and below Length - 1, as both neighbours are read.
    /// </summary>
    internal static bool IsNumberStart(string value, int currentIndex)
    {
        if (currentIndex < value.Length - 1)
        {
            if (value[currentIndex - 1] != '.' && value[currentIndex - 1] != '_' && char.IsDigit(value[currentIndex + 1]) && !char.IsDigit(value[currentIndex - 1]) && !IdentifierHelper.IsIdentifierLetter(value[currentIndex - 1]))
            {
                // When the nearest non-whitespace character before is '+' or '-', the position
                // counts only if the trimmed text before it does not end in e+, E+, e- or E-. This
                // keeps the digits after an exponent sign from being taken as a new number.
                char charBeforeCurrentChar = StringFunctions.PreviousNonWhitespaceChar(value, currentIndex - 1);
                if (charBeforeCurrentChar == '+' || charBeforeCurrentChar == '-')
                {
                    string textBeforeCurrentChar = value.Substring(0, currentIndex).TrimEnd();
                    if (!Extensions.EndsWithOrdinal(textBeforeCurrentChar, "e+") && !Extensions.EndsWithOrdinal(textBeforeCurrentChar, "E+") && !Extensions.EndsWithOrdinal(textBeforeCurrentChar, "e-") && !Extensions.EndsWithOrdinal(textBeforeCurrentChar, "E-"))
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Needs more than two characters and an &amp;H prefix. The integer suffix and then the
    /// separators are removed, and every character after the prefix must be in Hex. Example:
    /// "&amp;HFF_FFL" reduces to "&amp;HFFFF" and passes.
    /// </summary>
    internal static bool IsVBHexLiteral(string value)
    {
        if (value.Length > 2)
        {
            if (Extensions.StartsWithOrdinal(value, "&h") || Extensions.StartsWithOrdinal(value, "&H"))
            {
                RemoveIntegerSuffix(ref value);
                value = RemoveSeparators(value);
                if (StringFunctions.ContainsCharNotIn(value.Substring(2), Hex))
                    return false;
                else
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same steps as IsVBHexLiteral, with the &amp;O prefix and the Oct digit set.
    /// </summary>
    internal static bool IsVBOctalLiteral(string value)
    {
        if (value.Length > 2)
        {
            if (Extensions.StartsWithOrdinal(value, "&o") || Extensions.StartsWithOrdinal(value, "&O"))
            {
                RemoveIntegerSuffix(ref value);
                value = RemoveSeparators(value);
                if (StringFunctions.ContainsCharNotIn(value.Substring(2), Oct))
                    return false;
                else
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same steps as IsVBHexLiteral, with the &amp;B prefix and the Binary digit set.
    /// </summary>
    internal static bool IsVBBinaryLiteral(string value)
    {
        if (value.Length > 2)
        {
            if (Extensions.StartsWithOrdinal(value, "&b") || Extensions.StartsWithOrdinal(value, "&B"))
            {
                RemoveIntegerSuffix(ref value);
                value = RemoveSeparators(value);
                if (StringFunctions.ContainsCharNotIn(value.Substring(2), Binary))
                    return false;
                else
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same steps as IsVBHexLiteral, with the 0x or 0X prefix: "0x1F" and "0xFFUL" pass and "0x1G"
    /// fails.
    /// </summary>
    internal static bool IsCHexLiteral(string value)
    {
        if (value.Length > 2)
        {
            if (Extensions.StartsWithOrdinal(value, "0x") || Extensions.StartsWithOrdinal(value, "0X"))
            {
                RemoveIntegerSuffix(ref value);
                value = RemoveSeparators(value);
                if (StringFunctions.ContainsCharNotIn(value.Substring(2), Hex))
                    return false;
                else
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// C-style octal is checked for its leading 0 prefix and digit set, at any length. A value
    /// equal to "0" is rejected.
    /// </summary>
    internal static bool IsCOctalLiteral(string value)
    {
        if (value.Length > 0)
        {
            // The suffix is removed before the "0" test, so "0L" is rejected as well. "00" and
            // "0755" pass, and "089" fails on its 8.
            RemoveIntegerSuffix(ref value);
            if (value.Length == 0)
                return false;
            if (value == "0")
                return false;

            value = RemoveSeparators(value);
            if (value[0] != '0')
                return false;
            if (StringFunctions.ContainsCharNotIn(value, Oct))
                return false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks only the digit set after suffix and separator removal; no prefix is looked for. "101"
    /// and "1" pass, "12" fails, and "0" and "" are rejected.
    /// </summary>
    internal static bool IsCBinaryLiteral(string value)
    {
        if (value.Length > 0)
        {
            RemoveIntegerSuffix(ref value);
            if (value.Length == 0)
                return false;
            if (value == "0")
                return false;

            value = RemoveSeparators(value);
            if (StringFunctions.ContainsCharNotIn(value, Binary))
                return false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Counts the hex digits and underscores that follow startIndex, up to the first other
    /// character; startIndex itself, such as the x of a prefix, is not counted. ("0x1F;", 1) gives
    /// 2, and a startIndex at the last character gives 0.
    /// </summary>
    internal static int GetHexDigitCount(string value, int startIndex)
    {
        for (int i = startIndex + 1; i < value.Length; i++)
        {
            if (Hex.IndexOf(value[i]) == -1 && value[i] != '_')
                return i - startIndex - 1;
        }
        return value.Length - startIndex - 1;
    }

    /// <summary>
    /// An explicit suffix decides the type first, with rules per source language. For C++, "L" maps
    /// to Int and "U" or "UL" to UnsignedInt; VB's '&amp;' type character maps to Long. Otherwise
    /// values of at least 10 characters are parsed as hex, digit separators removed, and widened
    /// past int as needed. Shorter values, or those that fail to parse, default to Int.
    /// </summary>
    internal static PrimitiveType GetHexLiteralType(string value, CodeLanguage language, out bool isExplicitlyTyped)
    {
        isExplicitlyTyped = false;
        // Within each language the longer suffixes are tested first, so C++ "ULL" is seen before
        // "LL" and "L", and C# "UL" or "LU" before "L" and "U".
        if (language == CodeLanguage.CPlusCode)
        {
            if (StringFunctions.EndsWithWord(value, "ULL", true, false))
            {
                isExplicitlyTyped = true;
                return PrimitiveType.UnsignedLong;
            }
            else if (StringFunctions.EndsWithWord(value, "LL", true, false))
            {
                isExplicitlyTyped = true;
                return PrimitiveType.Long;
            }
            else if (StringFunctions.EndsWithWord(value, "UL", true, false) || StringFunctions.EndsWithWord(value, "LU", true, false) || StringFunctions.EndsWithWord(value, "U", true, false))
            {
                isExplicitlyTyped = true;
                return PrimitiveType.UnsignedInt;
            }
            else if (StringFunctions.EndsWithWord(value, "L", true, false))
            {
                isExplicitlyTyped = true;
                return PrimitiveType.Int;
            }
        }
        else if (language == CodeLanguage.CSharpCode)
        {
            if (StringFunctions.EndsWithWord(value, "UL", true, false) || StringFunctions.EndsWithWord(value, "LU", true, false))
            {
                isExplicitlyTyped = true;
                return PrimitiveType.UnsignedLong;
            }
            else if (StringFunctions.EndsWithWord(value, "L", true, false))
            {
                isExplicitlyTyped = true;
                return PrimitiveType.Long;
            }
            else if (StringFunctions.EndsWithWord(value, "U", true, false))
            {
                isExplicitlyTyped = true;
                return PrimitiveType.UnsignedInt;
            }
        }
        else if (language == CodeLanguage.VBCode)
        {
            if (StringFunctions.EndsWithWord(value, "UB", true, false))
            {
                isExplicitlyTyped = true;
                return PrimitiveType.Byte;
            }
            else if (StringFunctions.EndsWithWord(value, "SB", true, false))
            {
                isExplicitlyTyped = true;
                return PrimitiveType.SByte;
            }
            else if (StringFunctions.EndsWithWord(value, "UL", true, false))
            {
                isExplicitlyTyped = true;
                return PrimitiveType.UnsignedLong;
            }
            else if (StringFunctions.EndsWithWord(value, "L", true, false) || Extensions.EndsWith(value, '&'))
            {
                isExplicitlyTyped = true;
                return PrimitiveType.Long;
            }
            else if (StringFunctions.EndsWithWord(value, "UI", true, false))
            {
                isExplicitlyTyped = true;
                return PrimitiveType.UnsignedInt;
            }
            else if (StringFunctions.EndsWithWord(value, "I", true, false))
            {
                isExplicitlyTyped = true;
                return PrimitiveType.Int;
            }
        }
        else if (language == CodeLanguage.JavaCode)
        {
            if (StringFunctions.EndsWithWord(value, "L", true, false))
            {
                isExplicitlyTyped = true;
                return PrimitiveType.Long;
            }
        }

        try
        {
            // The length counts the prefix, so "0xFFFFFFFF" (10 characters) is parsed: 4294967295
            // exceeds int.MaxValue but fits uint, giving UnsignedInt. "0x7FFFFFFF" is parsed too
            // but stays Int. Text still carrying a suffix that no branch above took makes
            // Convert.ToUInt64 throw, and the catch leaves the Int default.
            if (value.Length >= 10)
            {
                if (Extensions.StartsWithOrdinal(value, "0x") || Extensions.StartsWithOrdinal(value, "0X") || Extensions.StartsWithOrdinal(value, "&H") || Extensions.StartsWithOrdinal(value, "&h"))
                    value = value.Substring(2);
                ulong tempUInt64 = System.Convert.ToUInt64(RemoveSeparators(value), 16);
                if (tempUInt64 > int.MaxValue)
                {
                    if (tempUInt64 <= uint.MaxValue)
                        return PrimitiveType.UnsignedInt;
                    else if (tempUInt64 <= long.MaxValue)
                        return PrimitiveType.Long;
                    else if (tempUInt64 <= ulong.MaxValue)
                        return PrimitiveType.UnsignedLong;
                }
            }
        }
        catch { }
        return PrimitiveType.Int;
    }

    /// <summary>
    /// Measures a 0x literal at the start of value and returns 0 when that prefix is missing. Hex
    /// digits and underscores are scanned from index 2. At the first other character, the following
    /// run of IsIdentifierLetter characters, such as a UL suffix, is counted in too. "0x1FUL + 2"
    /// gives 6, and text that is all hex gives its full length.
    /// </summary>
    internal static int GetCHexLiteralLength(string value)
    {
        if (!Extensions.StartsWithOrdinal(value, "0X") && !Extensions.StartsWithOrdinal(value, "0x"))
        {
            return 0;
        }

        for (int i = 2; i < value.Length; i++)
        {
            if (Hex.IndexOf(value[i]) == -1 && value[i] != '_')
            {
                int spacesToIgnore = 0;
                for (int j = i; j < value.Length; j++)
                {
                    if (!IdentifierHelper.IsIdentifierLetter(value[j]))
                        break;
                    spacesToIgnore++;
                }
                return i + spacesToIgnore;
            }
        }

        return value.Length;
    }

    /// <summary>
    /// Same scan for &amp;H literals, except that a '&amp;' type character directly after the
    /// digits counts as one more character: "&amp;HFF&amp; + 1" gives 5.
    /// </summary>
    internal static int GetVBHexLiteralLength(string value)
    {
        if (!Extensions.StartsWithOrdinal(value, "&H") && !Extensions.StartsWithOrdinal(value, "&h"))
        {
            return 0;
        }

        for (int i = 2; i < value.Length; i++)
        {
            if (Hex.IndexOf(value[i]) == -1 && value[i] != '_')
            {
                if (value[i] == '&')
                    return i + 1;
                else
                {
                    int spacesToIgnore = 0;
                    for (int j = i; j < value.Length; j++)
                    {
                        if (!IdentifierHelper.IsIdentifierLetter(value[j]))
                            break;
                        spacesToIgnore++;
                    }
                    return i + spacesToIgnore;
                }
            }
        }

        return value.Length;
    }

    /// <summary>
    /// Same scan as GetVBHexLiteralLength for &amp;O literals, using the Oct digit set.
    /// </summary>
    internal static int GetVBOctalLiteralLength(string value)
    {
        if (!Extensions.StartsWithOrdinal(value, "&O") && !Extensions.StartsWithOrdinal(value, "&o"))
        {
            return 0;
        }

        for (int i = 2; i < value.Length; i++)
        {
            if (Oct.IndexOf(value[i]) == -1 && value[i] != '_')
            {
                if (value[i] == '&')
                    return i + 1;
                else
                {
                    int spacesToIgnore = 0;
                    for (int j = i; j < value.Length; j++)
                    {
                        if (!IdentifierHelper.IsIdentifierLetter(value[j]))
                            break;
                        spacesToIgnore++;
                    }
                    return i + spacesToIgnore;
                }
            }
        }

        return value.Length;
    }

    /// <summary>
    /// Same scan as GetVBHexLiteralLength for &amp;B literals, with 0 and 1 as the only digits.
    /// </summary>
    internal static int GetVBBinaryLiteralLength(string value)
    {
        if (!Extensions.StartsWithOrdinal(value, "&B") && !Extensions.StartsWithOrdinal(value, "&b"))
        {
            return 0;
        }

        for (int i = 2; i < value.Length; i++)
        {
            if (value[i] != '0' && value[i] != '1' && value[i] != '_')
            {
                if (value[i] == '&')
                    return i + 1;
                else
                {
                    int spacesToIgnore = 0;
                    for (int j = i; j < value.Length; j++)
                    {
                        if (!IdentifierHelper.IsIdentifierLetter(value[j]))
                            break;
                        spacesToIgnore++;
                    }
                    return i + spacesToIgnore;
                }
            }
        }

        return value.Length;
    }

    /// <summary>
    /// True for anything char.IsDigit accepts, or for a to f in either case.
    /// </summary>
    internal static bool IsHexDigit(char value)
    {
        if (char.IsDigit(value))
            return true;
        return IsHexLetter(value);
    }

    internal static bool IsHexLetter(char value)
    {
        switch (value)
        {
            case 'A':
            case 'a':
            case 'B':
            case 'b':
            case 'C':
            case 'c':
            case 'D':
            case 'd':
            case 'E':
            case 'e':
            case 'F':
            case 'f': return true;
            default: return false;
        }
    }

    /// <summary>
    /// Returns the number at the start of value, together with any letters that directly follow it
    /// as a suffix. It returns "" when the first character is not a digit, '.' or '-', and value
    /// itself when no character ends the number. Examples: "123abc def" gives "123abc", "-5 + x"
    /// gives "-5", and "x1" gives "".
    /// </summary>
    internal static string GetLeadingNumber(string value)
    {
        bool negativeNumber;
        // negativeNumber lets a leading '-', and one space directly after it, belong to the
        // number.
        if (value.Length > 0)
        {
            if (value[0] == '-')
                negativeNumber = true;
            else
                negativeNumber = false;
        }
        else
            negativeNumber = false;

        // Digits and points never stop the loop; the result is always a prefix of value cut at the
        // first character that ends the number.
        for (int i = 0; i < value.Length; i++)
        {
            if (!char.IsDigit(value[i]) && value[i] != '.')
            {
                if (i != 0 || !negativeNumber)
                {
                    if (i != 1 || !negativeNumber || value[1] != ' ')
                    {
                        if (i == 0)
                            return "";
                        // An underscore is a digit separator and is stepped over.
                        if (value[i] != '_')
                        {
                            if (IdentifierHelper.IsIdentifierLetter(value[i]))
                            {
                                if (i + 1 < value.Length)
                                {
                                    // An uppercase E followed by a sign is an exponent marker. The
                                    // sign is skipped with it, and scanning resumes on the
                                    // exponent digits, so "1.5E+3)" gives "1.5E+3".
                                    if (value[i + 1] == '+' || value[i + 1] == '-')
                                    {
                                        if (value[i] == 'E')
                                        {
                                            i++;//make sure E is followed by the next character after the + or -
                                            continue;
                                        }
                                    }
                                }
                                // A letter right after '.' is a member access, so the number ends
                                // before the point: "5.ToString()" gives "5".
                                if (value[i - 1] == '.')
                                {
                                    return value.Substring(0, i - 1);
                                }
                                // Otherwise the letter starts a suffix and the whole run of
                                // letters is kept: "5UL)" gives "5UL".
                                int spacesToIgnore = 1;
                                for (int j = i + 1; j < value.Length; j++)
                                {
                                    if (!IdentifierHelper.IsIdentifierLetter(value[j]))
                                        break;
                                    spacesToIgnore++;
                                }
                                return value.Substring(0, i + spacesToIgnore);
                            }
                            else
                            {
                                return value.Substring(0, i);
                            }
                        }
                    }
                }
            }
        }
        return value;
    }

    /// <summary>
    /// Reads backward from the end of value and returns the number the text ends with, or "" when
    /// the last character cannot end a number. Digits, '.', '-' and an E-plus-sign pair are stepped
    /// over, and a 0x or 0b prefix in front of the digits is included. Hex letters are kept when
    /// the scan reaches a 0x prefix or the start of value, and dropped when another character comes
    /// first: "0x1F" is returned whole, "name1" gives "1".
    /// </summary>
    internal static string GetTrailingNumber(string value)
    {
        // hexDigitsFound switches the scan into hex mode at the first a to f letter met from the
        // right; hexDigitLastIndex keeps that letter's position for the fallback result.
        bool hexDigitsFound = false;
        int hexDigitLastIndex = 0;
        for (int i = value.Length - 1; i > -1; i--)
        {
            if (i > 0)
            {
                // An E followed by a sign is stepped over as a pair: i moves onto the E here, and
                // the loop step moves past it.
                if (value[i - 1] == 'E')
                {
                    if (value[i] == '+' || value[i] == '-')
                    {
                        i--;
                        continue;//to handle the # E + # numeral literal standard
                    }
                }
            }
            if (!char.IsDigit(value[i]) && value[i] != '.' && value[i] != '-')//Minus is for exponent numbers.
            {
                if (i == 0 || value.Substring(i - 1, 2) != "- ")//Make sure minus isn't being returned.
                {
                    // An underscore before the last character is a digit separator and is stepped
                    // over; a trailing underscore ends the scan with "".
                    if (i < value.Length - 1)
                    {
                        if (value[i] == '_')
                        {
                            continue;
                        }
                    }
                    // In hex mode the scan runs on over hex digits, looking for a 0x prefix. The
                    // first non-hex character returns only the part after the rightmost hex letter
                    // seen.
                    if (hexDigitsFound == true)
                    {
                        //Make sure consecutive hex digits are going to be returned with the 0x so that the caller receives the 0x part too.
                        if (value[i] == 'X' || value[i] == 'x')
                        {
                            if (i > 0 && value[i - 1] == '0')
                                return value.Substring(i - 1);
                        }
                        else if (!IsHexDigit(value[i]))
                            return value.Substring(hexDigitLastIndex + 1);
                    }
                    else
                    {
                        if (i != value.Length - 1)
                        {
                            // A b or B with binary digits after it and a 0 before it, where the 0
                            // starts value or follows a non-hex character, marks a 0b literal,
                            // returned from the 0: "x = 0b101" gives "0b101". This runs before the
                            // hex-letter test because b is also a hex digit.
                            if (value[i] == 'b' || value[i] == 'B')
                            {
                                if (value[i + 1] == '0' || value[i + 1] == '1')//no other chars besides zero and one are currently used for binary
                                {
                                    if (i > 0)
                                    {
                                        if (value[i - 1] == '0')//the current index must be preceded by zero
                                        {
                                            if (i - 1 == 0 || !IsHexDigit(value[i - 2]))//character preceding the zero mustn't be a digit
                                                return value.Substring(i - 1);
                                        }
                                    }
                                }
                            }
                        }
                        if (IsHexLetter(value[i]))
                        {
                            hexDigitsFound = true;
                            hexDigitLastIndex = i;//last A-F character is being remembered for easier access later if needed
                        }
                        else if (value[i] == 'X' || value[i] == 'x')
                        {
                            if (i > 0 && value[i - 1] == '0')
                                return value.Substring(i - 1);
                        }
                    }
                    // Without hex letters, the first character outside the number ends the scan,
                    // and the text after it is returned.
                    if (!hexDigitsFound)
                    {
                        if (i == value.Length - 1)
                            return "";
                        else
                            return value.Substring(i + 1);
                    }
                }
            }
        }
        return value;
    }

    /// <summary>
    /// Split characters tried, in this order, by HasOutOfRangeValue.
    /// </summary>
    private static readonly char[] Operators = new char[] { '-', '+', '/', '*', '|', '&' };
    /// <summary>
    /// Characters ReplaceLiteralSuffix accepts directly before a suffix: decimal digits and
    /// lowercase hex letters. The pre-check there also looks for their uppercase forms.
    /// </summary>
    private static readonly char[] LiteralDigits = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f' };
}
