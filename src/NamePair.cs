/// <summary>
/// Pairs an original string with its replacement and can return shallow copies of itself.
/// </summary>
internal class NamePair
{
    internal string Original;
    internal string Replacement;
    internal NamePair(string original, string replacement)
    {
        Original = original;
        Replacement = replacement;
    }

    /// <summary>
    /// Each read allocates a fresh copy.
    /// </summary>
    internal NamePair Clone
    {
        get
        {
            NamePair c = (NamePair)MemberwiseClone();
            return c;
        }
    }
}
