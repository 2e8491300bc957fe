/// <summary>
/// Stores a partial flag and four strings, each starting empty; Clone returns a shallow copy.
/// </summary>
internal class TypeEntry
{
    internal bool IsPartial;
    internal string Name = "";
    internal string BaseType = "";
    internal string Interfaces = "";
    internal string Modifiers = "";

    internal TypeEntry Clone
    {
        get
        {
            TypeEntry c = (TypeEntry)MemberwiseClone();
            return c;
        }
    }
}
