/// <summary>
/// Holds one find-and-replace pair with a flag for whether it is selected.
/// </summary>
internal class ReplacementItem {
    internal bool IsSelected;
    internal string FindText = "";
    internal string ReplaceText = "";
    public ReplacementItem() {
    }
}
