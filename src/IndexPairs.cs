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
