/// <summary>
/// Holds a pattern, a replacement and option flags, copied shallowly through Clone.
/// </summary>
internal class ReplacementRule
{
    internal string Pattern = "";
    internal bool IsRegex;
    internal bool IsCaseSensitive;
    /// <summary>
    /// Pattern and Scope start empty, while Description and Replacement start null.
    /// </summary>
    internal string Description;
    internal string Scope = "";
    internal string Replacement;
    internal bool IsEnabled;
    internal bool IsWholeWord;

    internal ReplacementRule Clone
    {
        get
        {
            ReplacementRule c = (ReplacementRule)MemberwiseClone();
            return c;
        }
    }
}
