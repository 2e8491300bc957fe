/// <summary>
/// Describes one declaration inside a module: its name, the module (Namespace) and the module's namespace
/// (RootNamespace); for a method also its required (ArrayRank) and total (GenericParameterCount) parameter
/// counts and whether it is a Function (Kind) or a Property (IsNested).
/// </summary>
internal class DeclarationInfo
{
    internal string Name, Namespace, RootNamespace;
    internal int ArrayRank, GenericParameterCount;
    internal bool Kind, IsNested;

    /// <summary>
    /// The short form (types and fields) leaves both counts at 0 and both flags false.
    /// </summary>
    internal DeclarationInfo(string name, string declaredType, string defaultValue)
    {
        Name = name;
        Namespace = declaredType;
        RootNamespace = defaultValue;
    }

    internal DeclarationInfo(string name, string declaredType, string defaultValue, int startPosition, int lineNumber, bool isOptional, bool isByRef)
    {
        Name = name;
        Namespace = declaredType;
        RootNamespace = defaultValue;
        ArrayRank = startPosition;
        GenericParameterCount = lineNumber;
        Kind = isOptional;
        IsNested = isByRef;
    }
}
