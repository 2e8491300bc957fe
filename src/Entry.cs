/// <summary>
/// Pairs a string key with its EntryValue and a skip flag, all set once by the constructor.
/// </summary>
internal class Entry
{
    internal string key;
    internal EntryValue value;
    internal bool m_bSkip;

    internal Entry(string oKey, EntryValue oValue, bool bSkip)
    {
        key = oKey;
        value = oValue;
        m_bSkip = bSkip;
    }
}
