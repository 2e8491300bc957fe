/// <summary>
/// Holds one located piece of a type's source: its type and namespace names, the file it came from,
/// its text and a line index.
/// </summary>
internal class PartialTypeEntry
{
    internal string typeName;
    internal string namespaceName;
    internal string fileName;
    internal string text;
    internal int lineIndex;
    internal PartialTypeEntry(string name, string namespaceText, string file, string entryText, int index)
    {
        this.typeName = name;
        this.namespaceName = namespaceText;
        this.fileName = file;
        this.text = entryText;
        this.lineIndex = index;
    }
}
