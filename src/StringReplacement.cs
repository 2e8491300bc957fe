/// <summary>
/// Settings record for one replacement rule: the text to find, its replacement, and flags that
/// choose the pass it runs in and how matching treats case, partial words, comments, strings and
/// regular expressions; the constructor copies each argument into the field of the same name.
/// </summary>
internal class StringReplacement {
    internal string FindText;
    internal string ReplaceText;
    internal bool Enabled;
    internal bool AfterConversion;
    internal bool MatchCase;
    internal bool MatchPartialWord;
    internal bool IncludeComments;
    internal bool IncludeStrings;
    internal bool IsRegex;
    internal StringReplacement(string findText, string replaceText, bool enabled, bool afterConversion, bool matchCase, bool matchPartialWord, bool includeComments, bool includeStrings, bool isRegex) {
        FindText = findText;
        ReplaceText = replaceText;
        Enabled = enabled;
        AfterConversion = afterConversion;
        MatchCase = matchCase;
        MatchPartialWord = matchPartialWord;
        IncludeComments = includeComments;
        IncludeStrings = includeStrings;
        IsRegex = isRegex;
    }
}
