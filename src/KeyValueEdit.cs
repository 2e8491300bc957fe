/// <summary>
/// Holds one key's old and new string values within a named section, stored exactly as passed to
/// the constructor.
/// </summary>
internal class KeyValueEdit {
    public string Key;
    public string Section;
    public string OldValue;
    public string NewValue;
    public KeyValueEdit(string key, string section, string oldValue, string newValue) {
        Key = key;
        Section = section;
        OldValue = oldValue;
        NewValue = newValue;
    }
}
