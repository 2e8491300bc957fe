/// <summary>
/// Holds one conversion request and builds its formatter once, at construction, from the flags and
/// sizes passed in.
/// </summary>
internal class Copyright_LorriVik_g790 {
    internal string _g791;
    internal string _g792;
    internal string _g793;
    internal bool _g794;
    internal bool _g796;
    internal bool Copyright_LorriVik_g795;
    internal bool IsArray;
    internal int _g797;
    internal int _g798;
    internal System.Collections.Generic.List<ConvertedParameter> _g799;
    internal bool Copyright_LorriVik_g270;
    internal bool Copyright_LorriVik_g800;
    internal LanguageMapTable _g801;
    internal Copyright_LorriVik_g790(string sourceText, string sourceName, string targetName, bool isProject, bool primaryOption, bool secondaryOption, bool extraOption, int indentSize, int tabSize, System.Collections.Generic.List<ConvertedParameter> items, bool lateOption, bool finalOption) {
        _g791 = sourceText;
        _g792 = sourceName;
        _g793 = targetName;
        _g794 = isProject;
        _g796 = primaryOption;
        Copyright_LorriVik_g795 = secondaryOption;
        IsArray = extraOption;
        _g797 = indentSize;
        _g798 = tabSize;
        // The list is stored by reference, not copied.
        _g799 = items;
        Copyright_LorriVik_g270 = finalOption;
        Copyright_LorriVik_g800 = lateOption;
        // Indentation is on only when IndentSize is above zero, so 0 or a negative size turns it
        // off. The formatter reads these values now; changing the fields later does not update it.
        _g801 = new LanguageMapTable(_g796, false, false, (_g797 > 0), _g797, _g798, finalOption);
    }
}
