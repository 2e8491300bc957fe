/*
 * Recognizes, classifies, converts and rewrites numeric literal text for several source languages.
 * The Is* checks remove digit separators and type suffixes, then try a culture-aware TryParse and,
 * for text with a hex prefix, a hex parse. IsIntegral and IsOutOfRange build on those checks to
 * find the narrowest integral type and to test a value against a target type. The To* converters
 * trim and strip a suffix before the same parsers, and return 0 when the text is null, blank or
 * unparseable, or when an exception is thrown. The language-dependent helpers read _g1888._g1892,
 * and ReplaceNumberSuffix also reads _g1893, so their results depend on that shared state being
 * set before the call.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Holds no instance state. Its own fields are the two read-only character tables below; the
/// language selection it reads lives in _g1888.
/// </summary>
internal static class NumericLiterals
{
    #region Number Recognition

    /// <summary>
    /// IsExpressionOutOfRange splits an expression at each of these characters in this order and
    /// range-checks the pieces.
    /// </summary>
    private static readonly char[] OperatorSymbols = { '-', '+', '/', '*', '|', '&' };
    /// <summary>
    /// Lowercase only: ReplaceNumberSuffix also looks for char.ToUpper of each entry, so both cases
    /// of each hex digit are tried as the character before a suffix.
    /// </summary>
    private static readonly char[] HexDigitChars = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'a', 'b', 'c', 'd', 'e', 'f' };

    /// <summary>
    /// Plain numbers only. If RemoveTypeSuffix shortens the text, a suffix was found and the value
    /// is rejected here; IsNumericWithSuffix is the variant that accepts those.
    /// </summary>
    internal static bool IsNumeric(string value)
    {
        if (value != null && value.Length > 0)
        {
            if (value.Length != RemoveTypeSuffix(value).Length)
                return false;
            // IsDouble accepts more than integers: decimal points, exponents, culture-formatted
            // text under NumberStyles.Any, and hex-prefixed text through its last-resort long
            // parse.
            return IsDouble(value);      // Allow for exponents.
        }
        return false;
    }

    /// <summary>
    /// Convenience overload that discards the detected type.
    /// </summary>
    internal static bool IsNumericWithSuffix(string value)
    {
        _g899 returnType;
        return IsNumericWithSuffix(value, out returnType);
    }

    /// <summary>
    /// The bare form is tried first and leaves returnType as None. Each suffix detector is then
    /// tried in a fixed order, and the first that matches decides the result: if the text left
    /// after cutting that suffix is not numeric, false is returned without trying later suffixes.
    /// The cut length is the suffix length: 2 for UB, SB and US, 1 for the single-character
    /// suffixes, and the reported count for UI, L and UL.
    /// </summary>
    internal static bool IsNumericWithSuffix(string value, out _g899 returnType)
    {
        // None is also what callers see on a false result, because no branch sets a type before
        // its numeric test succeeds.
        returnType = _g899.None;

        // A value that IsNumeric accepts carries no suffix, since IsNumeric rejects any text that
        // RemoveTypeSuffix shortens.
        if (IsNumeric(value))
            return true;
        if (HasUnsignedByteSuffix(value))
        {
            if (IsNumeric(value.Substring(0, value.Length - 2)))
            {
                returnType = _g899.Byte;
                return true;
            }
            else
                return false;
        }
        if (HasSignedByteSuffix(value))
        {
            if (IsNumeric(value.Substring(0, value.Length - 2)))
            {
                returnType = _g899.SByte;
                return true;
            }
            else
                return false;
        }
        // HasShortSuffix runs before HasUnsignedShortSuffix, so a value ending in "US" reaches the
        // unsigned-short branch only when HasShortSuffix rejects it through its test of the
        // character before the final 'S'.
        if (HasShortSuffix(value))
        {
            if (IsNumeric(value.Substring(0, value.Length - 1)))
            {
                returnType = _g899.Short;
                return true;
            }
            else
                return false;
        }
        if (HasUnsignedShortSuffix(value))
        {
            if (IsNumeric(value.Substring(0, value.Length - 2)))
            {
                returnType = _g899.UnsignedShort;
                return true;
            }
            else
                return false;
        }
        if (HasIntSuffix(value))
        {
            if (IsNumeric(value.Substring(0, value.Length - 1)))
            {
                returnType = _g899.Int;
                return true;
            }
            else
                return false;
        }
        // count is shared by the three detectors that report their own suffix length, and each of
        // them resets it to 0 before testing.
        int count;
        if (HasUnsignedIntSuffix(value, out count))
        {
            if (IsNumeric(value.Substring(0, value.Length - count)))
            {
                returnType = _g899.UnsignedInt;
                return true;
            }
            else
                return false;
        }
        if (HasLongSuffix(value, out count))
        {
            if (IsNumeric(value.Substring(0, value.Length - count)))
            {
                returnType = _g899.Long;
                return true;
            }
            else
                return false;
        }
        // HasLongSuffix ran first, so a value ending in "UL" gets here only when HasLongSuffix
        // rejected it through its check of the character before the final 'L'.
        if (HasUnsignedLongSuffix(value, out count))
        {
            if (IsNumeric(value.Substring(0, value.Length - count)))
            {
                returnType = _g899.UnsignedLong;
                return true;
            }
            else
                return false;
        }   
        // The floating-point suffixes are single characters, so only the last character and the
        // one before it decide these three branches.
        if (HasDoubleSuffix(value))
        {
            if (IsNumeric(value.Substring(0, value.Length - 1)))
            {
                returnType = _g899.Double;
                return true;
            }
            else
                return false;
        }
        if (HasFloatSuffix(value))
        {
            if (IsNumeric(value.Substring(0, value.Length - 1)))
            {
                returnType = _g899.Float;
                return true;
            }
            else
                return false;
        }
        if (HasDecimalSuffix(value))
        {
            if (IsNumeric(value.Substring(0, value.Length - 1)))
            {
                returnType = _g899.Decimal;
                return true;
            }
            else
                return false;
        }
        // Reached when no suffix detector matched and the bare text was not numeric either, for
        // example an identifier.
        return false;
    }

    /// <summary>
    /// Both tests are needed. The letter search alone would accept identifiers, and IsDouble alone
    /// would accept numbers without an exponent.
    /// </summary>
    internal static bool IsExponentNumber(string value)
    {
        int index = _g1238._g1274(value, 'e', 0);
        if (index == -1)
        {
            index = _g1238._g1274(value, 'E', 0);
            if (index == -1)
                return false;
        }
        return IsDouble(value);
    }

    /// <summary>
    /// Overload for callers that need only the yes or no answer.
    /// </summary>
    internal static bool IsIntegral(string value)
    {
        _g899 returnType;
        bool negativeOnly;
        return IsIntegral(value, out returnType, out negativeOnly);
    }

    internal static bool IsIntegral(string value, out _g899 returnType)
    {
        bool negativeOnly;
        return IsIntegral(value, out returnType, out negativeOnly);
    }

    /// <summary>
    /// After separator removal and the '.' test, suffixed forms are tried first: SB, UB, S, US and
    /// I. Unsuffixed int and uint come next, then UI, then L, then unsuffixed long and ulong, and
    /// UL last. The narrowest fitting type therefore wins. For example, "3000000000" fails IsInt,
    /// passes IsUInt and yields UnsignedInt. negativeOnly is set true only in the suffixed
    /// branches; the four unsuffixed branches leave it false.
    /// </summary>
    internal static bool IsIntegral(string value, out _g899 returnType, out bool negativeOnly)
    {
        returnType = _g899.None;
        negativeOnly = false;

        // Separators are removed before the '.' test and the suffix checks, so "1_000" is tested
        // as "1000".
        value = RemoveDigitSeparators(value);

        // Any '.' means the value is not integral, so "1.0" returns false with type None even
        // though it parses as a number.
        if (_g1228._g1236(value, '.') > -1)
            return false;

        // The body of a byte- or short-suffixed value is parsed only as int here; whether it fits
        // the narrower type is left to IsOutOfRange.
        if (HasSignedByteSuffix(value))
        {
            if (IsInt(value.Substring(0, value.Length - 2)))
            {
                returnType = _g899.SByte;
                negativeOnly = true;
                return true;
            }
            else
                return false;
        }
        if (HasUnsignedByteSuffix(value))
        {
            if (IsInt(value.Substring(0, value.Length - 2)))
            {
                returnType = _g899.Byte;
                negativeOnly = true;
                return true;
            }
            else
                return false;
        }
        if (HasShortSuffix(value))
        {
            if (IsInt(value.Substring(0, value.Length - 1)))
            {
                returnType = _g899.Short;
                negativeOnly = true;
                return true;
            }
            else
                return false;
        }
        if (HasUnsignedShortSuffix(value))
        {
            if (IsInt(value.Substring(0, value.Length - 2)))
            {
                returnType = _g899.UnsignedShort;
                negativeOnly = true;
                return true;
            }
            else
                return false;
        }
        // If the I-suffixed body overflows int but fits uint, the result falls back to UnsignedInt
        // rather than failing.
        if (HasIntSuffix(value))
        {
            if (IsInt(value.Substring(0, value.Length - 1)))
            {
                returnType = _g899.Int;
                negativeOnly = true;
                return true;
            }
            else if (IsUInt(value.Substring(0, value.Length - 1)))
            {
                returnType = _g899.UnsignedInt;
                negativeOnly = true;
                return true;
            }
            else
                return false;
        }
        // IsInt parses with NumberStyles.Any in the current culture, so group separators, a
        // leading or trailing sign, surrounding whitespace and currency symbols are accepted. In a
        // culture whose group separator is ',', "1,000" counts as the int 1000.
        if (IsInt(value))
        {
            returnType = _g899.Int;
            return true;
        }
        if (IsUInt(value))
        {
            returnType = _g899.UnsignedInt;
            return true;
        }
        // Reached only for text that is too large for uint or that carries a suffix, because plain
        // int and uint values returned above.
        int count;
        if (HasUnsignedIntSuffix(value, out count))
        {
            if (IsUInt(value.Substring(0, value.Length - count)))
            {
                returnType = _g899.UnsignedInt;
                negativeOnly = true;
                return true;
            }
            else
                return false;
        }
        // An L-suffixed body too large for long but within ulong becomes UnsignedLong.
        if (HasLongSuffix(value, out count))
        {
            if (IsLong(value.Substring(0, value.Length - count)))
            {
                returnType = _g899.Long;
                negativeOnly = true;
                return true;
            }
            else if (IsULong(value.Substring(0, value.Length - count)))
            {
                returnType = _g899.UnsignedLong;
                negativeOnly = true;
                return true;
            }
            else
                return false;
        }
        // Unsuffixed values beyond uint land here and below: long first, then ulong.
        if (IsLong(value))
        {
            returnType = _g899.Long;
            return true;
        }
        if (IsULong(value))
        {
            returnType = _g899.UnsignedLong;
            return true;
        }
        // UL is tested after the unsuffixed ulong parse, so it matters only when the bare text
        // does not parse by itself.
        if (HasUnsignedLongSuffix(value, out count))
        {
            if (IsULong(value.Substring(0, value.Length - count)))
            {
                returnType = _g899.UnsignedLong;
                negativeOnly = true;
                return true;
            }
            else
                return false;
        }
        // Non-numeric text, or suffixed text whose body fails every parse, ends with None.
        return false;
    }

    /// <summary>
    /// Only integral literals can be reported out of range. Decimals, expressions and unparseable
    /// text fall through to false, and so do target types that a branch does not list. For example,
    /// "300" against SByte classifies as Int, ToInt gives 300, and 300 &gt; 127 returns true.
    /// </summary>
    internal static bool IsOutOfRange(string value, _g899 dataType)
    {
        string adjustedValue;
        // When _g844.ElvaLin_g885 accepts the value, its first and last characters are dropped
        // before trimming; otherwise the text is only trimmed.
        if (_g844.ElvaLin_g885(value))
            adjustedValue = value.Substring(1, value.Length - 2).Trim();
        else
            adjustedValue = value.Trim();

        _g899 integralDataType;
        // The detected type selects which To* converter reads the text, so the comparison always
        // runs on a value that was parsed without overflow.
        if (IsIntegral(adjustedValue, out integralDataType))
        {
            if (integralDataType == _g899.Int)
            {
                int intValue = ToInt(adjustedValue);
                if (dataType == _g899.SByte)
                {
                    // -128 is SByte.MinValue, written out as a literal.
                    if (intValue > SByte.MaxValue || intValue < -128)
                        return true;
                }
                else if (dataType == _g899.Byte)
                {
                    if (intValue > Byte.MaxValue || intValue < 0)
                        return true;
                }
                else if (dataType == _g899.Short)
                {
                    if (intValue > Int16.MaxValue || intValue < Int16.MinValue)
                        return true;
                }
                else if (dataType == _g899.UnsignedShort)
                {
                    if (intValue > UInt16.MaxValue || intValue < 0)
                        return true;
                }
            }
            else if (integralDataType == _g899.UnsignedInt)
            {
                // Unsuffixed text reaches this branch only when it failed IsInt, so the value is
                // never negative. Only upper bounds are checked, and an UnsignedInt target is
                // never out of range here.
                uint uintValue = ToUInt(adjustedValue);
                if (dataType == _g899.SByte)
                {
                    if (uintValue > SByte.MaxValue)
                        return true;
                }
                else if (dataType == _g899.Byte)
                {
                    if (uintValue > Byte.MaxValue)
                        return true;
                }
                else if (dataType == _g899.Short)
                {
                    if (uintValue > Int16.MaxValue)
                        return true;
                }
                else if (dataType == _g899.UnsignedShort)
                {
                    if (uintValue > UInt16.MaxValue)
                        return true;
                }
                else if (dataType == _g899.Int)
                {
                    if (uintValue > Int32.MaxValue)
                        return true;
                }
            }
            else if (integralDataType == _g899.Long)
            {
                // This branch checks each target against both its maximum and its minimum, because
                // a long can hold values below the minimum of every narrower type.
                long longValue = ToLong(adjustedValue);
                if (dataType == _g899.SByte)
                {
                    if (longValue > SByte.MaxValue || longValue < SByte.MinValue)
                        return true;
                }
                else if (dataType == _g899.Byte)
                {
                    if (longValue > Byte.MaxValue || longValue < Byte.MinValue)
                        return true;
                }
                else if (dataType == _g899.Short)
                {
                    if (longValue > Int16.MaxValue || longValue < Int16.MinValue)
                        return true;
                }
                else if (dataType == _g899.UnsignedShort)
                {
                    if (longValue > UInt16.MaxValue || longValue < UInt16.MinValue)
                        return true;
                }
                else if (dataType == _g899.Int)
                {
                    if (longValue > Int32.MaxValue || longValue < Int32.MinValue)
                        return true;
                }
                else if (dataType == _g899.UnsignedInt)
                {
                    if (longValue > UInt32.MaxValue || longValue < UInt32.MinValue)
                        return true;
                }
                else if (dataType == _g899.Long)
                {
                    // For a Long target, only negative values are examined, and among them only
                    // text that IsHexLiteral accepts for the current language counts as out of
                    // range.
                    if (longValue < 0)
                    {
                        if (IsHexLiteral(adjustedValue))
                            return true;
                    }
                }
                else
                    return false;
            }
            else if (integralDataType == _g899.UnsignedLong)
            {
                // The values in this branch are unsigned, so only upper bounds apply.
                ulong ulongValue = ToULong(adjustedValue);
                if (dataType == _g899.SByte)
                {
                    // The signed MaxValue constants are cast to ulong because C# does not allow a
                    // ulong to be compared directly with a signed integer. The unsigned constants
                    // convert implicitly and need no cast.
                    if (ulongValue > (ulong)SByte.MaxValue)
                        return true;
                }
                else if (dataType == _g899.Byte)
                {
                    if (ulongValue > Byte.MaxValue)
                        return true;
                }
                else if (dataType == _g899.Short)
                {
                    if (ulongValue > (ulong)Int16.MaxValue)
                        return true;
                }
                else if (dataType == _g899.UnsignedShort)
                {
                    if (ulongValue > UInt16.MaxValue)
                        return true;
                }
                else if (dataType == _g899.Int)
                {
                    if (ulongValue > (ulong)Int32.MaxValue)
                        return true;
                }
                else if (dataType == _g899.UnsignedInt)
                {
                    if (ulongValue > UInt32.MaxValue)
                        return true;
                }
                else if (dataType == _g899.Long)
                {
                    if (ulongValue > (ulong)Int64.MaxValue)
                        return true;
                }
                else
                    return false;
            }
        }

        return false;
    }

    /// <summary>
    /// Range-checks the whole value first, then each operand. For example, "100 + 200" against
    /// SByte is not integral as a whole, but the '+' split yields "100" and "200", and 200 &gt; 127
    /// returns true. Recursion ends because an operand is checked further only when the split
    /// produced more than one piece, and each piece is shorter than its source.
    /// </summary>
    internal static bool IsExpressionOutOfRange(string value, _g899 dataType)
    {
        // An out-of-range whole value short-circuits the operand split.
        if (IsOutOfRange(value, dataType))
            return true;

        string adjustedValue;
        if (_g844.ElvaLin_g885(value))
            adjustedValue = value.Substring(1, value.Length - 2).Trim();
        else
            adjustedValue = value.Trim();

        string[] operands;
        int i;
        foreach (char symbol in OperatorSymbols)
        {
            // The symbol must be found at a position after index 0, so a leading sign such as the
            // '-' in "-5" does not trigger a split.
            if (_g1228._g1236(adjustedValue, symbol) > 0)
            {
                // Every operator symbol is tried in turn, so "1 + 2 * 300" is split at '+' and
                // recursion then splits "2 * 300" at '*'.
                operands = _g1238._g1272(adjustedValue, symbol, false);
                if (operands.Length > 1)
                {
                    for (i = 0; i < operands.Length; i++)
                    {
                        if (IsExpressionOutOfRange(operands[i].Trim(), dataType))
                            return true;
                    }
                }
            }
        }
        return false;
    }

    private static bool IsInt(string value)
    {
        int returnValue;
        return IsInt(value, out returnValue);
    }

    /// <summary>
    /// The culture-aware decimal parse is tried first. If it fails and the text is longer than 2
    /// characters with a hex prefix (0x, 0X, &amp;H or &amp;h), the text after the two-character
    /// prefix is parsed as hex. The TryParse default of 0 is returned on failure.
    /// </summary>
    private static bool IsInt(string value, out int returnValue)
    {
        returnValue = 0;

        // The hex parse below rejects underscores, so separators must be removed first.
        value = RemoveDigitSeparators(value);

        if (Int32.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out returnValue))
            return true;
        // The length test ensures at least one digit follows the two-character prefix.
        if (value.Length > 2)
        {
            if (HasHexPrefix(value))
            {
                if (Int32.TryParse(value.Substring(2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out returnValue))
                {
                    // A HexNumber parse into int reads values above 0x7FFFFFFF as negative, so
                    // "0xFFFFFFFF" gives -1 and is rejected. IsIntegral then tries IsUInt for that
                    // text, which gives 4294967295.
                    if (returnValue >= 0) // Not too big.
                        return true;
                }
            }
        }

        return false;
    }

    private static bool IsUInt(string value)
    {
        uint returnValue;
        return IsUInt(value, out returnValue);
    }

    /// <summary>
    /// Same two-stage parse as the int version, into uint. Negative text such as "-1" does not fit
    /// uint and fails the first parse.
    /// </summary>
    private static bool IsUInt(string value, out uint returnValue)
    {
        returnValue = 0;

        value = RemoveDigitSeparators(value);

        // NumberStyles.Any with the current culture allows group separators, whitespace and
        // currency symbols, as in the int version.
        if (uint.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out returnValue))
            return true;
        if (value.Length > 2)
        {
            if (HasHexPrefix(value))
            {
                if (uint.TryParse(value.Substring(2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out returnValue))
                {
                    if (returnValue >= 0) // Not too big.
                        return true;
                }
            }
        }

        return false;
    }

    private static bool IsLong(string value)
    {
        long returnValue;
        return IsLong(value, out returnValue);
    }

    /// <summary>
    /// Same two-stage parse into long. The &gt;= 0 test below rejects hex text of 16 digits whose
    /// top bit is set, such as "0xFFFFFFFFFFFFFFFF", leaving it to IsULong.
    /// </summary>
    private static bool IsLong(string value, out long returnValue)
    {
        returnValue = 0;

        value = RemoveDigitSeparators(value);

        if (long.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out returnValue))
            return true;
        if (value.Length > 2)
        {
            if (HasHexPrefix(value))
            {
                if (long.TryParse(value.Substring(2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out returnValue))
                {
                    if (returnValue >= 0) // Not too big.
                        return true;
                }
            }
        }

        return false;
    }

    private static bool IsULong(string value)
    {
        ulong returnValue;
        return IsULong(value, out returnValue);
    }

    /// <summary>
    /// Same two-stage parse into ulong. This is the widest integral test that IsIntegral tries.
    /// </summary>
    private static bool IsULong(string value, out ulong returnValue)
    {
        returnValue = 0;        

        value = RemoveDigitSeparators(value);

        if (ulong.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out returnValue))
            return true;
        if (value.Length > 2)
        {
            if (HasHexPrefix(value))
            {
                if (ulong.TryParse(value.Substring(2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out returnValue))
                {
                    if (returnValue >= 0) // Not too big.
                        return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Accepts a plain double, or a double followed by one R, r or # suffix. The float and decimal
    /// suffixes are not considered here.
    /// </summary>
    internal static bool IsFloatingPoint(string value)
    {
        if (IsDouble(value))
            return true;
        // The suffix is cut as a single character, and IsDouble must then accept what remains.
        if (HasDoubleSuffix(value))
        {
            if (IsDouble(value.Substring(0, value.Length - 1)))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Separators are removed first, so "0_x1F" has the prefix "0x" once the underscore is dropped.
    /// </summary>
    private static bool HasHexPrefix(string value)
    {
        value = RemoveDigitSeparators(value);

        return (_g1228._g1232(value, "0x") || _g1228._g1232(value, "0X") || _g1228._g1232(value, "&H") || _g1228._g1232(value, "&h"));
    }

    /// <summary>
    /// Removes '_' only between the first and last characters; a leading or trailing underscore is
    /// kept. For example, "_1_000_" becomes "_1000_". Null is returned unchanged.
    /// </summary>
    private static string RemoveDigitSeparators(string value)
    {
        // Text without any underscore is returned as the same string, with no copy made.
        if (value == null || _g1228._g1236(value, '_') == -1)
            return value;

        string resultValue = value;
        for (int index = 1; index < (resultValue.Length - 1); index++)
        {
            if (resultValue[index] == '_')
            {
                resultValue = resultValue.Remove(index, 1);
                // Stepping back re-examines the character that shifted into this slot, so runs
                // such as "1__0" collapse to "10".
                index--;
            }
        }

        return resultValue;
    }

    private static bool IsDouble(string value)
    {
        double returnValue;
        return IsDouble(value, out returnValue);
    }

    /// <summary>
    /// Three attempts are made in order: a culture parse, a culture parse with '.' turned into ',',
    /// and a hex long parse. Each attempt works on separator-free text, and returnValue stays 0
    /// when all three fail.
    /// </summary>
    private static bool IsDouble(string value, out double returnValue)
    {
        returnValue = 0;

        value = RemoveDigitSeparators(value);

        // The culture's own parse is tried first, unless the value holds a '.' that the culture
        // does not read as its decimal mark. If that fails, '.' is swapped for ',' so a
        // dot-decimal literal can still parse in a comma-decimal culture.
        if ((_g1228._g1236(value, '.') == -1 || System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == ".") && double.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out returnValue))
            return true;
        if (_g1228._g1236(value, '.') > -1)    // Locale-safe.
        {
            // In a culture whose decimal mark is ',', "1.5" becomes "1,5" and parses as 1.5.
            if (double.TryParse(value.Replace('.', ','), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out returnValue))
                return true;
        }
        // The last resort reads hex-prefixed text as a long and widens it to double, so "0xFF"
        // gives 255.
        long tempLong;
        if (value.Length > 2)
        {
            if (HasHexPrefix(value))
            {
                if (long.TryParse(value.Substring(2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out tempLong))
                {
                    returnValue = tempLong;
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Needs at least two characters, so a lone suffix character is never a number. The character
    /// before the suffix must not be whitespace and must not be accepted by _g446._g449. The float
    /// and decimal detectors follow the same pattern.
    /// </summary>
    private static bool HasDoubleSuffix(string value)
    {
        if (value.Length > 1)
        {
            if (_g1228._g1231(value, 'R') || _g1228._g1231(value, 'r') || _g1228._g1231(value, '#'))
            {
                // Index Length - 2 is the character just before the one-character suffix.
                if (!char.IsWhiteSpace(value[value.Length - 2]) && !_g446._g449(value[value.Length - 2]))
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same shape as HasDoubleSuffix, for F, f or !.
    /// </summary>
    private static bool HasFloatSuffix(string value)
    {
        if (value.Length > 1)
        {
            if (_g1228._g1231(value, 'F') || _g1228._g1231(value, 'f') || _g1228._g1231(value, '!'))
            {
                if (!char.IsWhiteSpace(value[value.Length - 2]) && !_g446._g449(value[value.Length - 2]))
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same shape as HasDoubleSuffix, for D, d or @. RemoveTypeSuffix skips this test for
    /// hex-prefixed text, where 'D' and 'd' are digits.
    /// </summary>
    internal static bool HasDecimalSuffix(string value)
    {
        if (value.Length > 1)
        {
            if (_g1228._g1231(value, 'D') || _g1228._g1231(value, 'd') || _g1228._g1231(value, '@'))
            {
                if (!char.IsWhiteSpace(value[value.Length - 2]) && !_g446._g449(value[value.Length - 2]))
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Unlike the floating-point detectors, a preceding character accepted by _g446._g449 is still
    /// allowed when the whole value passes IsHexLiteral. That test depends on the language in
    /// _g1888._g1892. count is 1 on success and 0 otherwise.
    /// </summary>
    private static bool HasLongSuffix(string value, out int count)
    {
        count = 0;
        if (value.Length > 1)
        {
            if (_g1228._g1231(value, 'L') || _g1228._g1231(value, 'l') || _g1228._g1231(value, '&'))
            {
                if (!char.IsWhiteSpace(value[value.Length - 2]))
                {
                    // The first branch covers a preceding character that _g446._g449 rejects; the
                    // else-if lets a hex literal through even when that test would block it.
                    if (!_g446._g449(value[value.Length - 2]))
                    {
                        count = 1;
                        return true;
                    }
                    else if (IsHexLiteral(value))
                    {
                        count = 1;
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Two-character suffix "UB" or "ub". Both the whitespace test and the _g446._g449 test read
    /// the character at Length - 2, with the IsHexLiteral fallback used in HasLongSuffix.
    /// </summary>
    private static bool HasUnsignedByteSuffix(string value)
    {
        if (value.Length > 1)
        {
            if (_g1228._g1233(value, "UB") || _g1228._g1233(value, "ub"))
            {
                if (!char.IsWhiteSpace(value[value.Length - 2]))
                {
                    if (!_g446._g449(value[value.Length - 2]))
                        return true;
                    else if (IsHexLiteral(value))
                        return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same pattern as HasUnsignedByteSuffix, for "SB" or "sb".
    /// </summary>
    private static bool HasSignedByteSuffix(string value)
    {
        if (value.Length > 1)
        {
            if (_g1228._g1233(value, "SB") || _g1228._g1233(value, "sb"))
            {
                if (!char.IsWhiteSpace(value[value.Length - 2]))
                {
                    if (!_g446._g449(value[value.Length - 2]))
                        return true;
                    else if (IsHexLiteral(value))
                        return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// One-character S or s, with the same preceding-character test and hex fallback as
    /// HasLongSuffix.
    /// </summary>
    private static bool HasShortSuffix(string value)
    {
        if (value.Length > 1)
        {
            if (_g1228._g1231(value, 'S') || _g1228._g1231(value, 's'))
            {
                if (!char.IsWhiteSpace(value[value.Length - 2]))
                {
                    if (!_g446._g449(value[value.Length - 2]))
                        return true;
                    else if (IsHexLiteral(value))
                        return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// One-character I, i or %, with the same preceding-character test and hex fallback.
    /// </summary>
    private static bool HasIntSuffix(string value)
    {
        if (value.Length > 1)
        {
            if (_g1228._g1231(value, 'I') || _g1228._g1231(value, 'i') || _g1228._g1231(value, '%'))
            {
                if (!char.IsWhiteSpace(value[value.Length - 2]))
                {
                    if (!_g446._g449(value[value.Length - 2]))
                        return true;
                    else if (IsHexLiteral(value))
                        return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Two-character "UI" or "ui". Length above 2 guarantees a character before the suffix, and
    /// that character at Length - 3 is the one tested. There is no hex fallback here, unlike the
    /// single-character integral detectors. count is 2 on success and 0 otherwise.
    /// </summary>
    private static bool HasUnsignedIntSuffix(string value, out int count)
    {
        count = 0;
        if (value.Length > 2)
        {
            if (_g1228._g1233(value, "UI") || _g1228._g1233(value, "ui"))
            {
                if (!char.IsWhiteSpace(value[value.Length - 3]))
                {
                    if (!_g446._g449(value[value.Length - 3]))
                    {
                        count = 2;
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same shape as HasUnsignedIntSuffix, for "UL" or "ul". count is 2 on success and 0 otherwise.
    /// </summary>
    private static bool HasUnsignedLongSuffix(string value, out int count)
    {
        count = 0;
        if (value.Length > 2)
        {
            if (_g1228._g1233(value, "UL") || _g1228._g1233(value, "ul"))
            {
                if (!char.IsWhiteSpace(value[value.Length - 3]))
                {
                    if (!_g446._g449(value[value.Length - 3]))
                    {
                        count = 2;
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Same shape as HasUnsignedIntSuffix, for "US" or "us", but it reports no count.
    /// </summary>
    private static bool HasUnsignedShortSuffix(string value)
    {
        if (value.Length > 2)
        {
            if (_g1228._g1233(value, "US") || _g1228._g1233(value, "us"))
            {
                if (!char.IsWhiteSpace(value[value.Length - 3]))
                {
                    if (!_g446._g449(value[value.Length - 3]))
                        return true;
                }
            }
        }
        return false;
    }

    #endregion

    #region Conversion

    /// <summary>
    /// DebuggerHidden keeps the debugger from stepping into this method. Null, blank or unparseable
    /// text yields 0, the same result as a real zero, so callers that must tell them apart check
    /// with IsIntegral first, as IsOutOfRange and Decrement do.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    internal static int ToInt(string value)
    {
        try
        {
            if (value == null)
                return 0;
            string adjustedValue = value.Trim();
            // The suffix is removed before parsing, since IsInt itself does not strip suffixes.
            adjustedValue = RemoveTypeSuffix(adjustedValue);
            if (adjustedValue.Length == 0)
                return 0;

            int tempInt;
            if (IsInt(adjustedValue, out tempInt))
                return tempInt;
            else
                return 0;
        }
        catch
        {
            // Any exception raised while detecting the suffix or parsing is swallowed and reported
            // as 0.
            return 0;
        }
    }

    /// <summary>
    /// Same steps as ToInt, through IsUInt. Failure gives 0.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    internal static uint ToUInt(string value)
    {
        try
        {
            if (value == null)
                return 0;
            string adjustedValue = value.Trim();
            adjustedValue = RemoveTypeSuffix(adjustedValue);
            if (adjustedValue.Length == 0)
                return 0;

            uint tempUint;
            if (IsUInt(adjustedValue, out tempUint))
                return tempUint;
            else
                return 0;
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// Same steps as ToInt, through IsLong. Failure gives 0.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    internal static long ToLong(string value)
    {
        try
        {
            if (value == null)
                return 0;
            string adjustedValue = value.Trim();
            adjustedValue = RemoveTypeSuffix(adjustedValue);
            if (adjustedValue.Length == 0)
                return 0;

            long tempLong;
            if (IsLong(adjustedValue, out tempLong))
                return tempLong;
            else
                return 0;
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// Same steps as ToInt, through IsULong. Failure gives 0.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    internal static ulong ToULong(string value)
    {
        try
        {
            if (value == null)
                return 0;
            string adjustedValue = value.Trim();
            adjustedValue = RemoveTypeSuffix(adjustedValue);
            if (adjustedValue.Length == 0)
                return 0;

            ulong tempUlong;
            if (IsULong(adjustedValue, out tempUlong))
                return tempUlong;
            else
                return 0;
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// Same steps as ToInt, through IsDouble, so hex-prefixed and culture-formatted text convert
    /// too. Failure gives 0.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    internal static double ToDouble(string value)
    {
        try
        {
            if (value == null)
                return 0;
            string adjustedValue = value.Trim();
            adjustedValue = RemoveTypeSuffix(adjustedValue);
            if (adjustedValue.Length == 0)
                return 0;

            double tempDouble;
            if (IsDouble(adjustedValue, out tempDouble))
                return tempDouble;
            else
                return 0;
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// Strips at most one suffix. Within each group, the two-character form is tested before the
    /// one-character form that shares its last letter: US before S, UI before I, UL before L. The
    /// text is returned unchanged when nothing matches.
    /// </summary>
    private static string RemoveTypeSuffix(string value)
    {
        if (HasUnsignedByteSuffix(value))
            return value.Substring(0, value.Length - 2);
        else if (HasSignedByteSuffix(value))
            return value.Substring(0, value.Length - 2);
        else if (HasUnsignedShortSuffix(value))
            return value.Substring(0, value.Length - 2);
        else if (HasShortSuffix(value))
            return value.Substring(0, value.Length - 1);
        else
        {
            int count;
            if (HasUnsignedIntSuffix(value, out count))
                return value.Substring(0, value.Length - count);
            else if (HasIntSuffix(value))
                return value.Substring(0, value.Length - 1);
            else
            {
                if (HasUnsignedLongSuffix(value, out count))
                    return value.Substring(0, value.Length - count);
                else if (HasLongSuffix(value, out count))
                    return value.Substring(0, value.Length - count);
                else
                {
                    // The float, double and decimal suffix letters are skipped for hex-prefixed
                    // text because 'F', 'D' and 'd' are hex digits, so "0x1F" keeps its F.
                    if (!HasHexPrefix(value))    // Not Hex form.
                    {
                        if (HasFloatSuffix(value))
                            return value.Substring(0, value.Length - 1);
                        else if (HasDoubleSuffix(value))
                            return value.Substring(0, value.Length - 1);
                        else if (HasDecimalSuffix(value))
                            return value.Substring(0, value.Length - 1);
                    }

                    return value;
                }
            }
        }
    }

    /// <summary>
    /// Finds each occurrence of a hex digit followed by oldString, takes the number that ends at
    /// that digit, and either removes oldString or replaces it with newString through
    /// _g1238._g1266. A hex number is skipped when oldString begins with a hex digit, since the
    /// suffix could then be part of the number. For example, with value "x = 5M" and oldString "M",
    /// the match "5M" is at index 4 and GetTrailingNumber("x = 5") returns "5", so the number
    /// starts at index 4.
    /// </summary>
    internal static void ReplaceNumberSuffix(ref string value, string oldString, string newString)
    {
        string numberString;
        int currDelimiterIndex;
        string localValue;
        int startDelimiterIndex;
        bool numberPreceeding;
        bool isHex;
        string tempString;

        // Only digits that occur in the value, in either case, start a search. This avoids a scan
        // for each of the 16 entries.
        foreach (char delimiter in HexDigitChars)
        {
            if (_g1228._g1236(value, delimiter) != -1 || _g1228._g1236(value, char.ToUpper(delimiter)) != -1)
            {
                // The pattern joins the lowercase digit with oldString; the extra arguments passed
                // to _g1238._g1274 govern how it is matched.
                numberString = delimiter + oldString;
                currDelimiterIndex = -1;

                // Each search resumes one past the previous match, so the loop walks forward
                // through the value as edits change its length.
                while ((currDelimiterIndex = _g1238._g1274(value, numberString, currDelimiterIndex + 1, true, false)) > -1)
                {
                    // Only the text up to and including the digit is passed, so GetTrailingNumber
                    // returns the number that ends at that digit.
                    localValue = GetTrailingNumber(value.Substring(0, currDelimiterIndex + 1));
                    startDelimiterIndex = currDelimiterIndex + 1 - localValue.Length;
                    // A match that follows an underscore is left alone. A match at the start of
                    // the string has nothing before it; there, text that starts like an
                    // identifier (such as "ab12", read back over its hex letters) counts as
                    // following one.
                    if (startDelimiterIndex == 0 || value[startDelimiterIndex - 1] != '_')
                    {
                        // numberPreceeding is what decides, two checks below, whether a non-hex
                        // number is rewritten.
                        numberPreceeding = startDelimiterIndex > 0 ? _g446._g449(value[startDelimiterIndex - 1]) : IdentifierHelper.IsIdentifierStart(value[0]);
                        // Only the 0x and 0X forms count as hex here.
                        isHex = _g1228._g1232(localValue, "0x") || _g1228._g1232(localValue, "0X");
                        if (!isHex || _g1228._g1236(HexDigits, oldString[0]) <= -1)
                        {
                            // A hex number, a number with nothing counted as preceding it, or a
                            // number that begins with a sign is rewritten. Other matches are left
                            // as they stand.
                            if (isHex || !numberPreceeding || value[startDelimiterIndex] == '-' || value[startDelimiterIndex] == '+')
                            {
                                if (newString.Length == 0)
                                {
                                    // With _g1888._g1892 set to JavaCode, and either _g1893 set to
                                    // CSharpCode with oldString "M" or _g1893 set to
                                    // VisualBasicCode with oldString "D", the values 0, 1 or 1.0,
                                    // and 10 or 10.0 become named BigDecimal constants. Any other
                                    // number just loses its suffix.
                                    if (_g1888._g1892 == ElvaLin_g1315.JavaCode && (_g1888._g1893 == ElvaLin_g1315.CSharpCode && oldString == "M" || _g1888._g1893 == ElvaLin_g1315.VisualBasicCode && oldString == "D"))
                                    {
                                        // tempString is the bare number text, from its start
                                        // through the matched digit.
                                        tempString = value.Substring(startDelimiterIndex, (currDelimiterIndex + 1) - startDelimiterIndex);
                                        if (tempString == "0")
                                        {
                                            // The span passed covers the number and one character
                                            // after it, so a single-character suffix is consumed
                                            // with the number. For "1.0M" the match is at index 2,
                                            // the number starts at 0, and the span is index 0,
                                            // length 4.
                                            _g1238._g1266(ref value, startDelimiterIndex, ((currDelimiterIndex + 2) - startDelimiterIndex), "java.math.BigDecimal.ZERO");
                                            continue;
                                        }
                                        else if (tempString == "1" || tempString == "1.0")
                                        {
                                            _g1238._g1266(ref value, startDelimiterIndex, ((currDelimiterIndex + 2) - startDelimiterIndex), "java.math.BigDecimal.ONE");
                                            continue;
                                        }
                                        else if (tempString == "10" || tempString == "10.0")
                                        {
                                            _g1238._g1266(ref value, startDelimiterIndex, ((currDelimiterIndex + 2) - startDelimiterIndex), "java.math.BigDecimal.TEN");
                                            continue;
                                        }
                                        else
                                        {
                                            // The continue skips the general removal below, which
                                            // would otherwise run a second time on this match.
                                            value = value.Remove((currDelimiterIndex + 1), oldString.Length);
                                            continue;
                                        }
                                    }
                                    // With an empty newString, only the suffix characters right
                                    // after the digit are removed.
                                    value = value.Remove((currDelimiterIndex + 1), oldString.Length);
                                }
                                else
                                    _g1238._g1266(ref value, (currDelimiterIndex + 1), oldString.Length, newString);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Integral text is parsed, decremented and returned without its suffix or original formatting,
    /// for example "5" becomes "4". Types other than the four handled explicitly go through ToInt.
    /// Other text is rewritten as an expression: a trailing "+ 1" or "+1" is removed, so "i + 1"
    /// becomes "i"; a trailing "- 1" or "-1" becomes " - 2", so "n - 1" becomes "n - 2"; anything
    /// else gets " - 1" appended.
    /// </summary>
    internal static string Decrement(string value)  // Without decrement operator.
    {
        value = value.Trim();
        _g899 returnType;
        // IsIntegral decides whether numeric arithmetic is possible. Text with a '.' or a
        // non-integral suffix takes the textual path.
        if (IsIntegral(value, out returnType))
        {
            if (returnType == _g899.Int)
            {
                int intValue = ToInt(value);
                intValue--;
                return intValue.ToString();
            }
            else if (returnType == _g899.UnsignedInt)
            {
                uint uintValue = ToUInt(value);
                uintValue--;
                return uintValue.ToString();
            }
            else if (returnType == _g899.Long)
            {
                long longValue = ToLong(value);
                longValue--;
                return longValue.ToString();
            }
            else if (returnType == _g899.UnsignedLong)
            {
                ulong ulongValue = ToULong(value);
                ulongValue--;
                return ulongValue.ToString();
            }
            else
            {
                // Byte, SByte, Short and UnsignedShort results are all computed as int.
                int otherValue = ToInt(value);
                otherValue--;
                return otherValue.ToString();
            }
        }
        else
        {
            // "+ 1" with a space is tested before "+1", and either match cuts the text at the sign
            // found by _g1228._g1237 and trims the trailing space.
            if (_g1228._g1233(value, "+ 1") || _g1228._g1233(value, "+1"))
            {
                int signIndex = _g1228._g1237(value, '+');
                return value.Substring(0, signIndex).TrimEnd();
            }
            else if (_g1228._g1233(value, "- 1") || _g1228._g1233(value, "-1"))
            {
                // Subtracting one more from "x - 1" gives "x - 2"; the text before the sign is
                // kept and " - 2" is added.
                int signIndex = _g1228._g1237(value, '-');
                return value.Substring(0, signIndex).TrimEnd() + " - 2";
            }
            // When _g844._g886 accepts the value, it is wrapped in parentheses before " - 1" is
            // appended; otherwise the suffix is appended to the bare text.
            if (_g844._g886(value))
                return "(" + value + ") - 1";
            else
                return value + " - 1";
        }
    }

    /// <summary>
    /// Mirror image of Decrement. A trailing "- 1" is removed, so "i - 1" becomes "i"; a trailing
    /// "+ 1" becomes " + 2"; integral text is incremented numerically, so "5" becomes "6".
    /// </summary>
    internal static string Increment(string value)  // Without increment operator.
    {
        value = value.Trim();
        _g899 returnType;
        if (IsIntegral(value, out returnType))
        {
            if (returnType == _g899.Int)
            {
                int intValue = ToInt(value);
                intValue++;
                return intValue.ToString();
            }
            else if (returnType == _g899.UnsignedInt)
            {
                uint uintValue = ToUInt(value);
                uintValue++;
                return uintValue.ToString();
            }
            else if (returnType == _g899.Long)
            {
                long longValue = ToLong(value);
                longValue++;
                return longValue.ToString();
            }
            else if (returnType == _g899.UnsignedLong)
            {
                ulong ulongValue = ToULong(value);
                ulongValue++;
                return ulongValue.ToString();
            }
            else
            {
                int otherValue = ToInt(value);
                otherValue++;
                return otherValue.ToString();
            }
        }
        else
        {
            // The '-' cases are tested first here, the reverse of Decrement, because they are the
            // ones an increment cancels.
            if (_g1228._g1233(value, "- 1") || _g1228._g1233(value, "-1"))
            {
                int signIndex = _g1228._g1237(value, '-');
                return value.Substring(0, signIndex).TrimEnd();
            }
            else if (_g1228._g1233(value, "+ 1") || _g1228._g1233(value, "+1"))
            {
                int signIndex = _g1228._g1237(value, '+');
                return value.Substring(0, signIndex).TrimEnd() + " + 2";
            }
            // The same _g844._g886 test as in Decrement decides whether the value is
            // parenthesized.
            if (_g844._g886(value))
                return "(" + value + ") + 1";
            else
                return value + " + 1";
        }
    }

    #endregion

    #region Literal Conversion

    /// <summary>
    /// Visual Basic uses the &amp;H form; every other language uses the 0x form.
    /// </summary>
    internal static bool IsHexLiteral(string value)
    {
        if (_g1888._g1892 == ElvaLin_g1315.VisualBasicCode)
            return IsVisualBasicHexLiteral(value);
        else
            return IsCStyleHexLiteral(value);
    }

    /// <summary>
    /// C# has no octal literal, so the answer for C# is always false. Languages other than C# and
    /// Visual Basic use the leading-zero form.
    /// </summary>
    internal static bool IsOctalLiteral(string value)
    {
        if (_g1888._g1892 == ElvaLin_g1315.VisualBasicCode)
            return IsVisualBasicOctalLiteral(value);
        else if (_g1888._g1892 == ElvaLin_g1315.CSharpCode)
            return false;
        else
            return IsCStyleOctalLiteral(value);
    }

    /// <summary>
    /// Visual Basic uses the &amp;B form; every other language goes to IsCStyleBinaryLiteral.
    /// </summary>
    internal static bool IsBinaryLiteral(string value)
    {
        if (_g1888._g1892 == ElvaLin_g1315.VisualBasicCode)
            return IsVisualBasicBinaryLiteral(value);
        else
            return IsCStyleBinaryLiteral(value);
    }

    /// <summary>
    /// Removes at most one suffix: the first that _g1238._g1251 matches in this order. The
    /// three-letter "ULL" comes before the "LL" and "L" it ends with, and "LU" and "UL" come before
    /// the lone "L" and "U", so "10ULL" loses all three letters in one call.
    /// </summary>
    internal static void RemoveIntegerSuffix(ref string value)
    {
        if (_g1238._g1251(value, "ULL", true, false))
            value = value.Remove(value.Length - 3);
        else if (_g1238._g1251(value, "LU", true, false))
            value = value.Remove(value.Length - 2);
        else if (_g1238._g1251(value, "UL", true, false))
            value = value.Remove(value.Length - 2);
        else if (_g1238._g1251(value, "UI", true, false))
            value = value.Remove(value.Length - 2);
        else if (_g1238._g1251(value, "US", true, false))
            value = value.Remove(value.Length - 2);
        else if (_g1238._g1251(value, "UB", true, false))
            value = value.Remove(value.Length - 2);
        else if (_g1238._g1251(value, "SB", true, false))
            value = value.Remove(value.Length - 2);
        else if (_g1238._g1251(value, "LL", true, false))
            value = value.Remove(value.Length - 2);
        else if (_g1238._g1251(value, "L", true, false))
            value = value.Remove(value.Length - 1);
        else if (_g1238._g1251(value, "U", true, false))
            value = value.Remove(value.Length - 1);
        else if (_g1238._g1251(value, "I", true, false))
            value = value.Remove(value.Length - 1);
    }

    /// <summary>
    /// Both cases are present, so a single lookup accepts "0xff" and "0xFF". ReplaceNumberSuffix,
    /// GetHexDigitCount and the hex length and literal checks use this set.
    /// </summary>
    internal static string HexDigits
    {
        get
        {
            return "0123456789abcdefABCDEF";
        }
    }

    /// <summary>
    /// Digit set used by the octal checks and GetVisualBasicOctalLiteralLength.
    /// </summary>
    internal static string OctalDigits
    {
        get
        {
            return "01234567";
        }
    }

    /// <summary>
    /// Digit set used by the binary literal checks.
    /// </summary>
    internal static string BinaryDigits
    {
        get
        {
            return "01";
        }
    }

    /// <summary>
    /// Each octal digit becomes three bits, and the bit string is regrouped into four-bit nibbles
    /// from the right. For example, "17" gives bits "001111", trimmed to "1111", which is "F".
    /// "777" gives nine bits, padded by three zeros to twelve, which is "1FF". Empty input returns
    /// "", and all-zero input returns "0".
    /// </summary>
    internal static string OctalToHex(string value)
    {
        if (value.Length == 0)
            return "";

        string binaryString = "";
        // Characters other than 0 to 7 hit the empty default case and are skipped, so "1_7"
        // converts like "17".
        for (int index = 0; index < value.Length; index++)
        {
            switch (value[index])
            {
                case '0':
                    binaryString += "000";
                    break;
                case '1':
                    binaryString += "001";
                    break;
                case '2':
                    binaryString += "010";
                    break;
                case '3':
                    binaryString += "011";
                    break;
                case '4':
                    binaryString += "100";
                    break;
                case '5':
                    binaryString += "101";
                    break;
                case '6':
                    binaryString += "110";
                    break;
                case '7':
                    binaryString += "111";
                    break;
                default:
                    break;
            }
        }

        binaryString = binaryString.TrimStart('0');      // Leading zeros become a problem.
        if (binaryString.Length == 0)
            return "0";

        // The count of leading zeros needed to reach a multiple of four is 4 - (length % 4), so
        // nine bits get three.
        int difference = binaryString.Length % 4;
        if (difference != 0)
        {
            difference = 4 - difference;

            binaryString = _g1238._g1296(difference, "0") + binaryString;

            // If the padded string is still not a multiple of four, the original octal text is
            // returned unchanged, not a hex result.
            if (binaryString.Length % 4 != 0)
                return value;    // An error happened.
        }

        string hexValue = "";
        string nibble;
        // Nibbles are read left to right, so the most significant hex digit comes first, and
        // letters are uppercase.
        for (int index = 0; index < binaryString.Length; index += 4)
        {
            nibble = binaryString.Substring(index, 4);
            switch (nibble)
            {
                case "0000":
                    hexValue += "0";
                    break;
                case "0001":
                    hexValue += "1";
                    break;
                case "0010":
                    hexValue += "2";
                    break;
                case "0011":
                    hexValue += "3";
                    break;
                case "0100":
                    hexValue += "4";
                    break;
                case "0101":
                    hexValue += "5";
                    break;
                case "0110":
                    hexValue += "6";
                    break;
                case "0111":
                    hexValue += "7";
                    break;
                case "1000":
                    hexValue += "8";
                    break;
                case "1001":
                    hexValue += "9";
                    break;
                case "1010":
                    hexValue += "A";
                    break;
                case "1011":
                    hexValue += "B";
                    break;
                case "1100":
                    hexValue += "C";
                    break;
                case "1101":
                    hexValue += "D";
                    break;
                case "1110":
                    hexValue += "E";
                    break;
                case "1111":
                    hexValue += "F";
                    break;
                default:
                    break;
            }
        }
        
        return hexValue;
    }

    /// <summary>
    /// Returns the run of octal digits that starts at index, ending before the first '8', '9' or
    /// non-digit. For example, ("x=0178", 2) returns "017". An index at the end of the string gives
    /// "".
    /// </summary>
    internal static string GetOctalDigits(string value, int index)
    {
        for (int count = index; count < value.Length; count++)
        {
            if (char.IsDigit(value[count]))
            {
                if (value[count] == '8' || value[count] == '9')
                    return value.Substring(index, count - index);
            }
            else
                return value.Substring(index, count - index);
        }

        return value.Substring(index);
    }

    /// <summary>
    /// char.IsDigit also accepts non-ASCII decimal digits, and only '8' and '9' are excluded.
    /// </summary>
    internal static bool IsOctalDigit(char value)
    {
        return (char.IsDigit(value) && value != '8' && value != '9');
    }

    /// <summary>
    /// The character at index is itself never tested. A digit must follow it, and the character
    /// before it must not be a digit, '.', '_', or a character that _g446._g449 accepts. The text
    /// before index must also not end in "e+" or "e-" after trimming, so for "1e+55" at index 3 the
    /// result is false. When a digit follows, value[index - 1] is read, so index must then be at
    /// least 1.
    /// </summary>
    internal static bool IsStartOfNumber(string value, int index)
    {
        if (index < (value.Length - 1))
        {
            if (char.IsDigit(value[index + 1]))
            {
                // The exponent test trims only trailing whitespace, so "1e+ 5" at the '5' still
                // counts as an exponent and returns false.
                if (!_g446._g449(value[index - 1]) && !char.IsDigit(value[index - 1]) && value[index - 1] != '.' && value[index - 1] != '_' && !_g1228._g1233(value.Substring(0, index).TrimEnd(), "e+") && !_g1228._g1233(value.Substring(0, index).TrimEnd(), "e-"))
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Requires the &amp;h or &amp;H prefix and at least one more character. Integer suffixes and
    /// separators are then removed, and the remaining text after the prefix is tested against
    /// HexDigits.
    /// </summary>
    internal static bool IsVisualBasicHexLiteral(string value)
    {
        if (value.Length > 2)
        {
            if (_g1228._g1232(value, "&h") || _g1228._g1232(value, "&H"))
            {
                RemoveIntegerSuffix(ref value);
                value = RemoveDigitSeparators(value);

                // The test runs only on the text after the two-character prefix, so the '&' and
                // 'H' never reach the digit check.
                if (_g1238.ElvaLin_g1260(value.Substring(2), HexDigits))
                    return false;
                else
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same steps as the Visual Basic hex check, with the &amp;o or &amp;O prefix and OctalDigits.
    /// </summary>
    internal static bool IsVisualBasicOctalLiteral(string value)
    {
        if (value.Length > 2)
        {
            if (_g1228._g1232(value, "&o") || _g1228._g1232(value, "&O"))
            {
                RemoveIntegerSuffix(ref value);
                value = RemoveDigitSeparators(value);

                if (_g1238.ElvaLin_g1260(value.Substring(2), OctalDigits))
                    return false;
                else
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same steps as the Visual Basic hex check, with the &amp;b or &amp;B prefix and BinaryDigits.
    /// </summary>
    internal static bool IsVisualBasicBinaryLiteral(string value)
    {
        if (value.Length > 2)
        {
            if (_g1228._g1232(value, "&b") || _g1228._g1232(value, "&B"))
            {
                RemoveIntegerSuffix(ref value);
                value = RemoveDigitSeparators(value);

                if (_g1238.ElvaLin_g1260(value.Substring(2), BinaryDigits))
                    return false;
                else
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same steps as the Visual Basic hex check, with the 0x or 0X prefix.
    /// </summary>
    internal static bool IsCStyleHexLiteral(string value)
    {
        if (value.Length > 2)
        {
            if (_g1228._g1232(value, "0x") || _g1228._g1232(value, "0X"))
            {
                RemoveIntegerSuffix(ref value);
                value = RemoveDigitSeparators(value);

                if (_g1238.ElvaLin_g1260(value.Substring(2), HexDigits))
                    return false;
                else
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Rejects "0" alone. Any length is allowed: "017" and "0177" both pass.
    /// </summary>
    internal static bool IsCStyleOctalLiteral(string value)
    {
        if (value.Length > 0)
        {
            // The suffix is removed before the "0" test, so "0L" and "0U" are also rejected once
            // they reduce to "0". An input that is only a suffix reduces to empty and fails.
            RemoveIntegerSuffix(ref value);
            if (value.Length == 0)
                return false;

            if (value == "0")
                return false;
            value = RemoveDigitSeparators(value);

            // A leading zero is required, so "17" is never octal.
            if (value[0] != '0')
                return false;

            if (_g1238.ElvaLin_g1260(value, OctalDigits))
                return false;
            else
                return true;
        }

        return false;
    }

    /// <summary>
    /// No prefix is checked. Only the "0" rejection, the suffix removal and the digit test against
    /// BinaryDigits decide the result.
    /// </summary>
    internal static bool IsCStyleBinaryLiteral(string value)
    {
        if (value.Length > 0)
        {
            RemoveIntegerSuffix(ref value);
            if (value.Length == 0)
                return false;

            if (value == "0")
                return false;
            value = RemoveDigitSeparators(value);

            if (_g1238.ElvaLin_g1260(value, BinaryDigits))
                return false;
            else
                return true;
        }

        return false;
    }

    /// <summary>
    /// Counts hex digits and underscores after index. When the run reaches the end of the string,
    /// the count is value.Length - index - 1.
    /// </summary>
    internal static int GetHexDigitCount(string value, int index)
    {
        // The loop starts one past index, so the character at index itself, such as the 'x' of a
        // prefix, is never tested.
        for (int count = index + 1; count < value.Length; count++)
        {
            if (_g1228._g1236(HexDigits, value[count]) == -1 && value[count] != '_')
                return count - index - 1;
        }

        return value.Length - index - 1;
    }

    /// <summary>
    /// Suffix rules depend on the language. For example, C++ "L" maps to Int and "U" or "UL" to
    /// UnsignedInt, while C# "L" and Visual Basic '&amp;' map to Long. Unsuffixed values of ten or
    /// more characters, digit separators removed, are read
    /// as hex when they carry a hex prefix, else as decimal, to find the smallest type above int:
    /// "0xFFFFFFFF" gives UnsignedInt. Convert throws
    /// on non-hex text, and that exception is swallowed, giving Int.
    /// </summary>
    internal static _g899 GetLiteralType(string value, ElvaLin_g1315 language, out bool isConstant)
    {
        // isConstant is true only when an explicit suffix decided the type; the size-based
        // fallback below leaves it false.
        isConstant = false;

        if (language == ElvaLin_g1315.CPlusCode)
        {
            // In the C++ chain, "ULL" is tested before "LL", and the U forms before the lone "L",
            // so a longer suffix is never read as its shorter tail.
            if (_g1238._g1251(value, "ULL", true, false))
            {
                isConstant = true;
                return _g899.UnsignedLong;
            }
            else if (_g1238._g1251(value, "LL", true, false))
            {
                isConstant = true;
                return _g899.Long;
            }
            else if (_g1238._g1251(value, "UL", true, false) || _g1238._g1251(value, "LU", true, false) || value.EndsWith("U", StringComparison.OrdinalIgnoreCase))
            {
                isConstant = true;
                return _g899.UnsignedInt;
            }
            else if (_g1238._g1251(value, "L", true, false))
            {
                isConstant = true;
                return _g899.Int;
            }
        }
        else if (language == ElvaLin_g1315.CSharpCode)
        {
            // In C#, the two-letter unsigned forms are tested before the lone "L" and "U".
            if (_g1238._g1251(value, "UL", true, false) || _g1238._g1251(value, "LU", true, false))
            {
                isConstant = true;
                return _g899.UnsignedLong;
            }
            else if (_g1238._g1251(value, "L", true, false))
            {
                isConstant = true;
                return _g899.Long;
            }
            else if (_g1238._g1251(value, "U", true, false))
            {
                isConstant = true;
                return _g899.UnsignedInt;
            }
        }
        else if (language == ElvaLin_g1315.VisualBasicCode)
        {
            // Visual Basic has no Short or UnsignedShort case here, so S and US suffixes fall
            // through to the size-based check.
            if (_g1238._g1251(value, "UB", true, false))
            {
                isConstant = true;
                return _g899.Byte;
            }
            else if (_g1238._g1251(value, "SB", true, false))
            {
                isConstant = true;
                return _g899.SByte;
            }
            else if (_g1238._g1251(value, "UL", true, false))
            {
                isConstant = true;
                return _g899.UnsignedLong;
            }
            else if (_g1238._g1251(value, "L", true, false) || value.EndsWith("&", StringComparison.Ordinal))
            {
                isConstant = true;
                return _g899.Long;
            }
            else if (_g1238._g1251(value, "UI", true, false))
            {
                isConstant = true;
                return _g899.UnsignedInt;
            }
            else if (_g1238._g1251(value, "I", true, false))
            {
                isConstant = true;
                return _g899.Int;
            }
        }
        else if (language == ElvaLin_g1315.JavaCode)
        {
            // Java has only the L suffix; every other Java literal is sized by value.
            if (_g1238._g1251(value, "L", true, false))
            {
                isConstant = true;
                return _g899.Long;
            }
        }

        try
        {
            // Text under ten characters is always Int: nine decimal digits reach at most
            // 999999999, and a two-character prefix leaves at most seven hex digits, 0xFFFFFFF,
            // both within int.
            if (value.Length >= 10)
            {
                int fromBase = 10;
                // Only the 0x and &H prefixes switch to base 16; any other text is parsed as base
                // 10.
                if (_g1228._g1232(value, "0x") || _g1228._g1232(value, "0X") || _g1228._g1232(value, "&H") || _g1228._g1232(value, "&h"))
                {
                    value = value.Substring(2);
                    fromBase = 16;
                }

                // Convert.ToUInt64 throws on negative or malformed text, and the empty catch below
                // then leaves the result as Int.
                ulong intValue = Convert.ToUInt64(RemoveDigitSeparators(value), fromBase);
                if (intValue > Int32.MaxValue)
                {
                    if (intValue <= UInt32.MaxValue)
                        return _g899.UnsignedInt;
                    if (intValue <= Int64.MaxValue)
                        return _g899.Long;
                    if (intValue <= UInt64.MaxValue)
                        return _g899.UnsignedLong;
                }
            }
        }
        catch
        {
        }

        return _g899.Int;
    }

    /// <summary>
    /// Returns 0 without a 0x or 0X prefix. Otherwise it scans hex digits and underscores after the
    /// prefix, then at the first other character counts the run that _g446._g449 accepts and
    /// returns index plus that run. With no terminator, such as "0x1F", the length is the whole
    /// string, 4.
    /// </summary>
    internal static int GetCStyleHexLiteralLength(string value)
    {
        if (!_g1228._g1232(value, "0X") && !_g1228._g1232(value, "0x"))
            return 0;

        int index;
        int tempCount;
        for (index = 2; index < value.Length; index++)
        {
            // A hex digit can never end the literal, so suffix letters that are also hex digits
            // are counted as digits.
            if (_g1228._g1236(HexDigits, value[index]) == -1 && value[index] != '_')
            {
                tempCount = 0;
                for (int count = index; count < value.Length; count++)
                {
                    if (!_g446._g449(value[count]))
                        break;
                    tempCount++;
                }
                return (index + tempCount);
            }
        }

        return value.Length;    // No suffix or terminator.
    }

    /// <summary>
    /// Same scan for the &amp;H form. A '&amp;' right after the digits is taken as part of the
    /// literal, so "&amp;HFF&amp;" gives 5.
    /// </summary>
    internal static int GetVisualBasicHexLiteralLength(string value)
    {
        if (!_g1228._g1232(value, "&H") && !_g1228._g1232(value, "&h"))
            return 0;

        int index;
        int tempCount;
        for (index = 2; index < value.Length; index++)
        {
            if (_g1228._g1236(HexDigits, value[index]) == -1 && value[index] != '_')
            {
                // The '&' is counted and scanning stops, so nothing after the '&' is included.
                if (value[index] == '&')
                    return index + 1;
                tempCount = 0;
                for (int count = index; count < value.Length; count++)
                {
                    if (!_g446._g449(value[count]))
                        break;
                    tempCount++;
                }
                return (index + tempCount);
            }
        }

        return value.Length;    // No suffix or terminator.
    }

    /// <summary>
    /// Same scan for the &amp;O form, where digits 8 and 9 end the run. For example,
    /// "&amp;O17&amp;" gives 5.
    /// </summary>
    internal static int GetVisualBasicOctalLiteralLength(string value)
    {
        if (!_g1228._g1232(value, "&O") && !_g1228._g1232(value, "&o"))
            return 0;

        int index;
        int tempCount;
        for (index = 2; index < value.Length; index++)
        {
            if (_g1228._g1236(OctalDigits, value[index]) == -1 && value[index] != '_')
            {
                if (value[index] == '&')
                    return index + 1;
                tempCount = 0;
                for (int count = index; count < value.Length; count++)
                {
                    if (!_g446._g449(value[count]))
                        break;
                    tempCount++;
                }
                return (index + tempCount);
            }
        }

        return value.Length;    // No suffix or terminator.
    }

    /// <summary>
    /// Same scan for the &amp;B form, where only '0', '1' and '_' continue the run. For example,
    /// "&amp;B101&amp;" gives 6.
    /// </summary>
    internal static int GetVisualBasicBinaryLiteralLength(string value)
    {
        if (!_g1228._g1232(value, "&B") && !_g1228._g1232(value, "&b"))
            return 0;

        int index;
        int tempCount;
        for (index = 2; index < value.Length; index++)
        {
            if (value[index] != '0' && value[index] != '1' && value[index] != '_')
            {
                if (value[index] == '&')
                    return index + 1;
                tempCount = 0;
                for (int count = index; count < value.Length; count++)
                {
                    if (!_g446._g449(value[count]))
                        break;
                    tempCount++;
                }
                return (index + tempCount);
            }
        }

        return value.Length;    // No suffix or terminator.
    }

    /// <summary>
    /// char.IsDigit also accepts non-ASCII decimal digits, so this test is wider than the HexDigits
    /// lookup.
    /// </summary>
    internal static bool IsHexDigit(char value)
    {
        if (char.IsDigit(value))
            return true;
        return IsHexLetter(value);
    }

    /// <summary>
    /// Only the six ASCII letters in each case count.
    /// </summary>
    internal static bool IsHexLetter(char value)
    {
        switch (value)
        {
            case 'A':
            case 'B':
            case 'C':
            case 'D':
            case 'E':
            case 'F':
            case 'a':
            case 'b':
            case 'c':
            case 'd':
            case 'e':
            case 'f':
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Returns the number at the start of value. Digits and '.' continue the run, and underscores
    /// are passed over. A '-' at index 0, and a space at index 1 right after it, are also passed
    /// over, so "- 5" is returned whole. A non-digit at index 0 that is not a leading '-' gives "",
    /// as for "abc". A run that reaches the end returns the whole string.
    /// </summary>
    internal static string GetLeadingNumber(string value)
    {
        bool isNegative;
        if (value.Length > 0 && value[0] == '-')
            isNegative = true;
        else
            isNegative = false;

        for (int index = 0; index < value.Length; index++)
        {
            // Digits and '.' need no further test; every other character goes through the checks
            // below.
            if (!char.IsDigit(value[index]) && value[index] != '.')
            {
                if (index != 0 || !isNegative)
                {
                    if (index != 1 || !isNegative || value[1] != ' ')
                    {
                        // A first character that is neither a digit, '.', nor a leading '-' means
                        // there is no leading number.
                        if (index == 0)
                            return "";

                        // An underscore after the first character is skipped, keeping "1_000" in
                        // one piece.
                        if (value[index] != '_')
                        {
                            if (_g446._g449(value[index]))
                            {
                                // When _g446._g449 accepts an 'E' and a sign follows it, both are
                                // stepped over so the exponent stays in the run. Only uppercase
                                // 'E' is handled this way.
                                if (((index + 1) < value.Length) && (value[index + 1] == '+' || value[index + 1] == '-') && value[index] == 'E')
                                {
                                    index++;
                                    continue;
                                }
                                else if (value[index - 1] == '.')
                                    return value.Substring(0, index - 1);
                                else
                                {
                                    // tempCount starts at 1 to include the accepted character
                                    // itself, then grows for each following character that
                                    // _g446._g449 also accepts. A suffix such as a type letter is
                                    // kept with the number.
                                    int tempCount = 1;
                                    for (int count = index + 1; count < value.Length; count++)
                                    {
                                        if (!_g446._g449(value[count]))
                                            break;
                                        tempCount++;
                                    }
                                    return value.Substring(0, index + tempCount); // More digits, include them.
                                }
                            }
                            else
                                return value.Substring(0, index);  // No more digits.
                        }
                    }
                }
            }
        }
        return value;  // End of string.
    }

    /// <summary>
    /// Walks backward from the end and returns the number that ends the string, for example "x = 5"
    /// returns "5". Digits, '.' and '-' always continue the run. A 0x or 0b prefix is kept when its
    /// leading '0' is reached. Without a prefix, only the digits after the last hex letter are
    /// kept, so "=12AB34" returns "34". If the last character ends the run, the result is "".
    /// </summary>
    internal static string GetTrailingNumber(string value)
    {
        bool wasHex = false;
        int hexStart = 0;
        // The whole string is returned when the backward walk reaches index 0 without finding a
        // stopping character, as with "ab12".
        for (int index = value.Length - 1; index > -1; index--)
        {
            // Check for exponent.
            if (index > 0 && value[index - 1] == 'E')
            {
                // A sign right after 'E' is stepped over together with the 'E', so "1E+5" returns
                // whole.
                if (value[index] == '+' || value[index] == '-')
                {
                    index--;
                    continue;
                }
            }

            // '-' is treated like a digit, so a minus anywhere in the run stays inside it.
            if (!char.IsDigit(value[index]) && value[index] != '.' && value[index] != '-')
            {
                // A space directly after '-' is passed over, so "x=- 5" returns "- 5".
                if (index == 0 || value.Substring(index - 1, 2) != "- ")
                {
                    // An underscore inside the run is skipped, but one in the last position stops
                    // the walk, so "12_" returns "" while "1_2" returns whole.
                    if (index >= value.Length - 1 || value[index] != '_')
                    {
                        // Once a hex letter has been seen, only more hex digits continue the run.
                        // An 'x' right after a '0' returns the text from that '0', so "y=0x1F"
                        // returns "0x1F". Any other character cuts the result to what follows the
                        // first hex letter found from the end.
                        if (wasHex)
                        {
                            if (value[index] == 'X' || value[index] == 'x')
                            {
                                if (index > 0 && value[index - 1] == '0')   // Add '0' so that it is treated as hexadecimal.
                                    return value.Substring(index - 1);
                            }
                            else if (!IsHexDigit(value[index]))
                                return value.Substring(hexStart + 1);
                        }
                        else
                        {
                            // The binary test needs a character after the 'b', so it is skipped
                            // for the last position.
                            if ((index != (value.Length - 1)))
                            {
                                // The binary test runs before the hex-letter test because 'b' is
                                // also a hex letter. A '0' before the 'b' with no hex digit before
                                // that '0' makes "0b101" return whole.
                                if ((value[index] == 'b' || value[index] == 'B') && (value[index + 1] == '0' || value[index + 1] == '1'))
                                {
                                    if (index > 0 && value[index - 1] == '0')   // Add '0' so that it is treated as binary based on Java rules.
                                    {
                                        if (index - 1 == 0 || !IsHexDigit(value[index - 2]))
                                            return value.Substring(index - 1);
                                    }
                                }
                            }

                            // The first hex letter met from the end starts the hex state, and
                            // hexStart keeps its position for the cut made later.
                            if (IsHexLetter(value[index]))
                            {
                                wasHex = true;
                                hexStart = index;
                            }
                            else if (value[index] == 'X' || value[index] == 'x')
                            {
                                if (index > 0 && value[index - 1] == '0')   // Add '0' so that it is treated as hexadecimal.
                                    return value.Substring(index - 1);
                            }
                        }

                        if (!wasHex)
                        {
                            // A non-digit in the last position means the string does not end in a
                            // number.
                            if (index == (value.Length - 1))
                                return "";      // Last character and is not a digit - mask with empty string.
                            else
                                return value.Substring(index + 1);
                        }
                    }
                }
            }
        }
        return value;
    }

    #endregion
}
