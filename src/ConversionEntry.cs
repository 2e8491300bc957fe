/// <summary>
/// Bundles a text value with its PrimitiveType and a flag; all three fields stay writable after
/// construction.
/// </summary>
internal class ConversionEntry
{
    internal string Text;
    internal PrimitiveType Kind;
    internal bool IsSet;
    internal ConversionEntry(string text, PrimitiveType kind, bool isSet)
    {
        Text = text;
        Kind = kind;
        IsSet = isSet;
    }
}
