using System.Collections.Generic;

/// <summary>
/// One replacement that a class takes on when it inherits a given base type
/// (FrameworkTypeInfo.RegisterReplacements). When ArgumentIndex names a type argument of the
/// base type, that argument's text is the replacement id instead of ReplacementId.
/// </summary>
internal class ReplacementEntry
{
    internal MemberCategory Category;
    internal string Scope = "";
    internal string Name = "";
    internal string ReplacementId = "";
    internal int ArgumentIndex = -1;
    internal string Options = "";
}

/// <summary>
/// The replacement entries known for each base type name.
/// </summary>
internal static class ReplacementData
{
    private static readonly Dictionary<string, List<ReplacementEntry>> EntriesByBaseType = new Dictionary<string, List<ReplacementEntry>>(System.StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Returns null when the base type has no entries.
    /// </summary>
    internal static List<ReplacementEntry> GetReplacements(string baseTypeName)
    {
        List<ReplacementEntry> entries;
        return EntriesByBaseType.TryGetValue(baseTypeName, out entries) ? entries : null;
    }
}

/// <summary>
/// The replacements registered for the classes of the current conversion.
/// </summary>
internal static class Replacements
{
    internal static readonly List<ReplacementEntry> Registered = new List<ReplacementEntry>();

    internal static void Add(MemberCategory category, string scope, string name, string replacementId, string options)
    {
        Registered.Add(new ReplacementEntry { Category = category, Scope = scope, Name = name, ReplacementId = replacementId, Options = options });
    }
}

/// <summary>
/// Splits a VB type-argument list such as "(Of String, List(Of Integer))" into its arguments.
/// </summary>
internal static class ArgumentList
{
    internal static List<string> Split(string arguments)
    {
        string inner = arguments.Trim();
        if (inner.StartsWith("(") && inner.EndsWith(")"))
            inner = inner.Substring(1, inner.Length - 2).Trim();
        if (inner.StartsWith("Of ", System.StringComparison.OrdinalIgnoreCase))
            inner = inner.Substring(3);
        List<string> result = new List<string>();
        foreach (string part in StringFunctions.SplitOutsideBrackets(inner, ',', false))
            result.Add(part.Trim());
        return result;
    }
}
