/// <summary>
/// Bundles five strings and three flags for one member; the constructor assigns each field from the
/// argument of the same position.
/// </summary>
internal class MemberEntry
{
    internal string Name;
    internal string ContainingType;
    internal string Signature;
    internal string Kind;
    internal string TypeName;
    internal bool IsStatic;
    internal bool IsOverride;
    internal bool IsReadOnly;
    /// <summary>
    /// Arguments are stored exactly as passed, so null strings remain null here.
    /// </summary>
    internal MemberEntry(string name, string containingType, string signature, string kind, string typeName, bool isStatic, bool isOverride, bool isReadOnly)
    {
        Name = name;
        ContainingType = containingType;
        Signature = signature;
        Kind = kind;
        TypeName = typeName;
        IsStatic = isStatic;
        IsOverride = isOverride;
        IsReadOnly = isReadOnly;
    }
}
