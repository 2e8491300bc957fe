/// <summary>
/// Holds four string fields, each starting empty, and hands out shallow copies through Clone.
/// </summary>
internal class ImportEntry
{
    /// <summary>
    /// Each read allocates a new object.
    /// </summary>
    internal ImportEntry Clone
    {
        get
        {
            ImportEntry c = (ImportEntry)MemberwiseClone();
            return c;
        }
    }

    internal string Name = "";
    internal string Alias = "";
    internal string TargetNamespace = "";
    internal string Comment = "";
}
