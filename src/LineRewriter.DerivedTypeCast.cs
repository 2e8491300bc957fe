// The cast of a value assigned to a variable whose type derives from the value's type, moved
// from the twin Copyright_LorriVik_g1490 under this version's id.
internal static partial class LineRewriter
{
    internal static void _g1652(ref string line, VariableTypeInfo castInfo, int position)
    {
        // A value assigned to a variable of a class type is cast when its type is that class's base:
        if (castInfo.BaseTypeName.Length > 0 && position < line.Length && StringFunctions.NextNonWhitespaceChar(line, position) == '=')
        {
            // Only the first '=' at or after position is examined.
            int equalsIndex = line.IndexOf('=', position);

            // only a single '=' is handled, not '==':
            if (StringFunctions.NextNonWhitespaceChar(line, equalsIndex + 1) != '=')
            {
                string rightValue = GlobalMembers.GetNextExpression(line, equalsIndex, OperatorPrecedence.None).Trim();
                if (rightValue.Length > 0)
                {
                    int valueIndex = Extensions.IndexOfOrdinal(line, rightValue, equalsIndex);
                    int afterIndex = valueIndex + rightValue.Length;
                    // If a keyword follows the value, the value is part of a larger construct
                    // and no cast is added.
                    if (Extensions.StartsWithOrdinal(line.Substring(afterIndex).TrimStart(new char[0]), Keywords.As + " "))
                        return;

                    string typeName;
                    string typeSuffix;
                    string remainder;
                    // The cast is added only when the whole value parses as a typed item
                    // (nothing remaining) and its type and type-argument count are the base type's.
                    if (TypeInference.TryGetExpressionType(rightValue, false, out typeName, out typeSuffix, out remainder) && remainder.Length == 0 && InstantCSharp.StaticVars.GetTypeArgumentCount(typeSuffix) == castInfo.BaseTypeGenericCount && TypeInference.TypeNamesMatch(typeName, castInfo.BaseTypeName))
                    {
                        // The cast goes directly in front of the value, e.g. "= baseItem" becomes
                        // "= (Derived)baseItem" when castInfo is Derived.
                        line = line.Insert(valueIndex, "(" + castInfo.Text + ")");
                    }
                }
            }
        }
    }
}
