/// <summary>
/// Records a parameter's name, type name and five flags; the constructor sets every field except
/// IsOptional.
/// </summary>
internal class ParameterEntry
{
    internal string Name;
    internal bool IsByRef;
    internal string TypeName;
    internal bool IsArray;
    internal bool IsReadOnly;
    internal bool IsParamArray;
    /// <summary>
    /// The constructor never sets this, so it stays false until assigned directly.
    /// </summary>
    internal bool IsOptional;
    internal ParameterEntry(string name, bool isByRef, string typeName, bool isArray, bool isReadOnly, bool isParamArray)
    {
        Name = name;
        IsByRef = isByRef;
        TypeName = typeName;
        IsArray = isArray;
        IsReadOnly = isReadOnly;
        IsParamArray = isParamArray;
    }
}
