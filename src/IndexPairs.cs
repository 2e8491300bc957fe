internal class IndexPairs
{
    /// <summary>
    /// A value of -1 marks an index as unset; the Has properties test for any value above -1.
    /// </summary>
    public int SecondaryStart = -1;
    public int SecondaryEnd = -1;
    public int PrimaryStart = -1;
    public int PrimaryEnd = -1;
    public IndexPairs() { }

    public IndexPairs(string startText, string endText)
    {
        // Secondary indexes are parsed only if the primary parse fails, so at most one pair is
        // filled by this constructor.
        if (IndexParser.TryParsePrimary(startText, endText, out PrimaryStart, out PrimaryEnd)) return;
        IndexParser.ParseSecondary(startText, endText, out SecondaryStart, out SecondaryEnd);
    }

    public IndexPairs(int primaryStart, int primaryEnd)
    {
        PrimaryStart = primaryStart;
        PrimaryEnd = primaryEnd;
    }

    public IndexPairs(int secondaryStart, int secondaryEnd, int primaryStart, int primaryEnd)
    {
        SecondaryStart = secondaryStart;
        SecondaryEnd = secondaryEnd;
        PrimaryStart = primaryStart;
        PrimaryEnd = primaryEnd;
    }

    /// <summary>
    /// deep copy of this object
    /// </summary>
    public IndexPairs Clone { get { var def = (IndexPairs)MemberwiseClone(); return def; } }

    internal bool HasSecondary
    {
        get { return SecondaryStart > -1 || SecondaryEnd > -1; }
    }

    internal bool HasPrimary
    {
        get { return PrimaryStart > -1 || PrimaryEnd > -1; }
    }
}

/// <summary>
/// Finds which generic type parameter in scope a type written in the source refers to, the way
/// StaticVars.GetGenericParameterMatch does for metadata types: the start index is set when the type
/// is the type parameter itself, the end index when the type parameter is the base name of its
/// generics key. At most one index is set. Primary looks in the current method's type parameters,
/// secondary in the current type's.
/// </summary>
internal static class IndexParser
{
    internal static bool TryParsePrimary(string typeName, string genericsKey, out int start, out int end)
    {
        return Parse(PreprocessDirectiveStack.GenericMethodParameters, typeName, genericsKey, out start, out end);
    }

    internal static void ParseSecondary(string typeName, string genericsKey, out int start, out int end)
    {
        Parse(PreprocessDirectiveStack.stackGenericTypeParameters, typeName, genericsKey, out start, out end);
    }

    private static bool Parse(System.Collections.Generic.List<string> typeParameters, string typeName, string genericsKey, out int start, out int end)
    {
        start = -1;
        end = -1;
        if (typeParameters == null)
            return false;
        if (genericsKey.Length == 0)
            start = typeParameters.IndexOf(typeName);
        else
            end = typeParameters.IndexOf(InstantCSharp.StaticVars.GetBaseTypeNameFromKey(genericsKey));
        return start > -1 || end > -1;
    }
}
