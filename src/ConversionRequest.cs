/// <summary>
/// Holds one conversion request and builds its formatter once, at construction, from the flags and
/// sizes passed in.
/// </summary>
internal class ConversionRequest {
    internal string SourceText;
    internal string SourceName;
    internal string TargetName;
    internal bool IsProject;
    internal bool PrimaryOption;
    internal bool SecondaryOption;
    internal bool ExtraOption;
    internal int IndentSize;
    internal int TabSize;
    internal System.Collections.Generic.List<_g1529> Items;
    internal bool FinalOption;
    internal bool LateOption;
    internal _g577 Formatter;
    internal ConversionRequest(string sourceText, string sourceName, string targetName, bool isProject, bool primaryOption, bool secondaryOption, bool extraOption, int indentSize, int tabSize, System.Collections.Generic.List<_g1529> items, bool lateOption, bool finalOption) {
        SourceText = sourceText;
        SourceName = sourceName;
        TargetName = targetName;
        IsProject = isProject;
        PrimaryOption = primaryOption;
        SecondaryOption = secondaryOption;
        ExtraOption = extraOption;
        IndentSize = indentSize;
        TabSize = tabSize;
        // The list is stored by reference, not copied.
        Items = items;
        FinalOption = finalOption;
        LateOption = lateOption;
        // Indentation is on only when IndentSize is above zero, so 0 or a negative size turns it
        // off. The formatter reads these values now; changing the fields later does not update it.
        Formatter = new _g577(PrimaryOption, false, false, (IndentSize > 0), IndentSize, TabSize, finalOption);
    }
}
