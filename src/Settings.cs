/*
 * Exposes conversion options as static boolean properties backed by the TorbeLio string option
 * store, and adds a helper that rewrites a page directive's Language attribute. Each getter passes
 * its own default to GetOptionValue and parses the result with Convert.ToBoolean. That call
 * accepts true or false in any case and throws FormatException on other text. Each setter writes
 * the lowercase form of bool.ToString.
 */
using System;

/// <summary>
/// Conversion options stored as lowercase "true"/"false" strings through TorbeLio, each
/// with its own default.
/// </summary>
static class Settings
{
    /// <summary>
    /// These names are the keys in the option store. After renaming one, the getter looks up only
    /// the new key, so a value saved under the old name is no longer read.
    /// </summary>
    private const string ConvertHandlesStrictlyOptionName = "Convert Handles Strictly";
    /// <summary>
    /// Read by ApplyStrictHandlesConversionToDesignerFiles. It is a separate key from the next one,
    /// so the two designer options are stored independently.
    /// </summary>
    private const string ApplyStrictHandlesConversionToDesignerOptionName = "Apply convert handles strictly to fields initialized in InitializeComponent";
    private const string ApplyConvertHandlesStrictlyOptionToDesignerOptionName = "Apply Convert Handles Strictly to Designer Files";
    private const string IncludeProjectLevelImportsOptionName = "Include project-level imports";
    private const string SelfAssignmentPostfixOptionName = "Self Assignment Postfix";
    private const string InsertForLoopEndingConditionVariableOptionName = "Insert For Loop Ending Condition Variable";
    private const string ShortCircuitLogicalOperatorsOptionName = "Short Circuit Logical Operators";
    private const string AccessModifierOnlyOnFirstPartialPartOptionName = "Access modifier only on first part of partial types";

    public static bool ConvertHandlesStrictly
    {
        // Defaults are true here and for project-level imports, the For loop ending variable,
        // short-circuit operators and the partial-part modifier. The two designer options and the
        // self-assignment postfix default to false.
        get { return Convert.ToBoolean(TorbeLio.GetOptionValue(ConvertHandlesStrictlyOptionName, "true")); }
        set { TorbeLio.SetOptionValue(ConvertHandlesStrictlyOptionName, value.ToString().ToLower()); }
    }

    public static bool ApplyStrictHandlesConversionToDesignerFiles
    {
        get { return Convert.ToBoolean(TorbeLio.GetOptionValue(ApplyStrictHandlesConversionToDesignerOptionName, "false")); }
        set { TorbeLio.SetOptionValue(ApplyStrictHandlesConversionToDesignerOptionName, value.ToString().ToLower()); }
    }

    public static bool ApplyConvertHandlesStrictlyOptionToDesignerFiles
    {
        get { return Convert.ToBoolean(TorbeLio.GetOptionValue(ApplyConvertHandlesStrictlyOptionToDesignerOptionName, "false")); }
        set { TorbeLio.SetOptionValue(ApplyConvertHandlesStrictlyOptionToDesignerOptionName, value.ToString().ToLower()); }
    }

    public static bool IncludeProjectLevelImports
    {
        get { return Convert.ToBoolean(TorbeLio.GetOptionValue(IncludeProjectLevelImportsOptionName, "true")); }
        set { TorbeLio.SetOptionValue(IncludeProjectLevelImportsOptionName, value.ToString().ToLower()); }
    }

    public static bool UseSelfAssignmentPostfixForCSharp
    {
        get { return Convert.ToBoolean(TorbeLio.GetOptionValue(SelfAssignmentPostfixOptionName, "false")); }
        set { TorbeLio.SetOptionValue(SelfAssignmentPostfixOptionName, value.ToString().ToLower()); }
    }

    public static bool InsertForLoopEndingConditionVariable
    {
        get { return Convert.ToBoolean(TorbeLio.GetOptionValue(InsertForLoopEndingConditionVariableOptionName, "true")); }
        set { TorbeLio.SetOptionValue(InsertForLoopEndingConditionVariableOptionName, value.ToString().ToLower()); }
    }

    public static bool ShortCircuitLogicalOperators
    {
        get { return Convert.ToBoolean(TorbeLio.GetOptionValue(ShortCircuitLogicalOperatorsOptionName, "true")); }
        set { TorbeLio.SetOptionValue(ShortCircuitLogicalOperatorsOptionName, value.ToString().ToLower()); }
    }

    /// <summary>
    /// A part of a partial type that has no access modifier gets no default one, so it cannot
    /// clash with the modifier another part declares.
    /// </summary>
    public static bool AccessModifierOnlyOnFirstPartialPart
    {
        get { return Convert.ToBoolean(TorbeLio.GetOptionValue(AccessModifierOnlyOnFirstPartialPartOptionName, "true")); }
        set { TorbeLio.SetOptionValue(AccessModifierOnlyOnFirstPartialPartOptionName, value.ToString().ToLower()); }
    }

    /// <summary>
    /// Switches the Language attribute of an ASP.NET directive from Visual Basic to C#.
    /// </summary>
    internal static void ConvertPageDirectiveLanguage(ref string line)
    {
        // Quoted values are tried first, with and without spaces around '=', then unquoted ones.
        // Every variant is rewritten to the form without spaces; for example, Language = "VB"
        // becomes Language="C#".
        StringFunctions.ReplaceWord(ref line, "Language=\"VB\"", "Language=\"C#\"", true, true, false);
        StringFunctions.ReplaceWord(ref line, "Language = \"VB\"", "Language=\"C#\"", true, true, false);
        StringFunctions.ReplaceWord(ref line, "Language=VB", "Language=C#", true, false, false);
        StringFunctions.ReplaceWord(ref line, "Language = VB", "Language=C#", true, false, false);
    }
}
