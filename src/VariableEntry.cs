/// <summary>
/// Holds a variable's name, value, index, comment and three flags, all taken from the constructor.
/// </summary>
internal class VariableEntry
{
    internal string Name;
    /// <summary>
    /// The value is kept as a string whatever the variable's kind.
    /// </summary>
    internal string Value;
    internal int Index;
    internal bool IsConstant;
    internal bool IsImplicit;
    internal string Comment;
    internal bool IsArray;
    internal VariableEntry(string name, string value, int index, bool isConstant, bool isImplicit, string comment, bool isArray)
    {
        Name = name;
        Value = value;
        Index = index;
        IsConstant = isConstant;
        IsImplicit = isImplicit;
        Comment = comment;
        IsArray = isArray;
    }
}
