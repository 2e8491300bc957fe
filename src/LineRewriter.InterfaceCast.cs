// The comparison cast for a variable of an interface type, moved from the twin
// Copyright_LorriVik_g1490 under this version's id.
internal static partial class LineRewriter
{
    internal static void _g1653(ref string line, string castType, string expression, ref int startIndex, ref int endIndex)
    {
        // When this global flag is set, no casts are added.
        if (LineConversion.IsOptionStrictOn)
            return;

        // If a comparison operator between the compared values in the surrounding text expression
        // is not specifically defined, then add a cast to the other compared value to the type
        // normally assigned to the compared value in the C# code being generated:
        if (ConverterOptions.StrictNumericCasts)
        {
            return;
        }

        // if there is an equals sign to the left:
        if (startIndex > 0 && StringFunctions.PreviousNonWhitespaceChar(line, startIndex - 1) == '=' &&
            !Extensions.EndsWithOrdinal(line.Substring(0, startIndex).TrimEnd(new char[0]), "==") && !Extensions.EndsWithOrdinal(line.Substring(0, startIndex).TrimEnd(new char[0]), "!="))
        {
            // If a '.' follows, the expression is a member access, so its own type is not the
            // compared value's type and no left-side cast is made.
            if (endIndex == line.Length || line[endIndex] != '.')
            {
                // the = might be an assignment to a variable rather than a comparison, so check for that:
                int equalsIndex = line.LastIndexOf('=', startIndex - 1);
                // This is the operand to the left of the '='.
                string leftValue = GlobalMembers.GetLastExpression(line, equalsIndex, OperatorPrecedence.None).Trim();
                string typeName;
                string typeSuffix;
                string remainder;
                // A cast is added only when the left side's type differs from castType and is
                // not Object, since casting to Object would add nothing.
                if (TypeInference.TryGetExpressionType(leftValue, true, out typeName, out typeSuffix, out remainder) && typeName != castType && TypeInference.GetDataType(typeName) != PrimitiveType.Object)
                {
                    // add a cast
                    string tempVar = "(" + typeName + ")";
                    line = line.Insert(startIndex, tempVar);
                    // The insertion shifts the expression right, so both indices move by the
                    // cast length, e.g. 5 for "(int)". The right-side check below depends on
                    // endIndex being accurate.
                    startIndex += tempVar.Length;
                    endIndex += tempVar.Length;
                }
            }
        }

        // if there is an equals sign to the right:
        if (endIndex < line.Length && StringFunctions.NextNonWhitespaceChar(line, endIndex) == '=')
        {
            int equalsIndex = line.IndexOf('=', endIndex);
            // The right operand is taken as the whole rest of the line, without any trailing
            // semicolons.
            string rightValue = line.Substring(equalsIndex + 1).Trim().TrimEnd(new char[] { ';' });
            string typeName;
            string typeSuffix;
            string remainder;
            if (TypeInference.TryGetExpressionType(rightValue, true, out typeName, out typeSuffix, out remainder) && typeName != castType)
            {
                int suffixKind = InstantCSharp.StaticVars.GetTypeArgumentCount(typeSuffix);

                // avoid making a redundant cast:
                if (!TypeMembers.ImplementsType(typeName, suffixKind, castType))
                {
                    // The value is searched for after the '=' so that an identical text
                    // earlier in the line is not matched.
                    int valueIndex = Extensions.IndexOfOrdinal(line, rightValue, equalsIndex + 1);
                    line = line.Insert(valueIndex, "(" + castType + ")");
                }
            }
        }
    }
}
