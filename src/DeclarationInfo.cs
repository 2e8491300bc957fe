/// <summary>
/// Describes one declaration: its name, declared type and default value, plus where it was found
/// and whether it is Optional or ByRef.
/// </summary>
internal class DeclarationInfo
{
    internal string Name, DeclaredType, DefaultValue;
    internal int StartPosition, LineNumber;
    internal bool IsOptional, IsByRef;

    /// <summary>
    /// The short form leaves the position and line number at 0 and both flags false.
    /// </summary>
    internal DeclarationInfo(string name, string declaredType, string defaultValue)
    {
        Name = name;
        DeclaredType = declaredType;
        DefaultValue = defaultValue;
    }

    internal DeclarationInfo(string name, string declaredType, string defaultValue, int startPosition, int lineNumber, bool isOptional, bool isByRef)
    {
        Name = name;
        DeclaredType = declaredType;
        DefaultValue = defaultValue;
        StartPosition = startPosition;
        LineNumber = lineNumber;
        IsOptional = isOptional;
        IsByRef = isByRef;
    }
}
