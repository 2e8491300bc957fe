/// <summary>
/// Clears the converter's shared static state in five groups, each method calling a fixed list of
/// reset methods on other static classes. Initialize does the widest reset, starting with the
/// process log file, while Shutdown, Refresh, Reset and Cleanup each clear a narrower set of type,
/// cache or local-variable state.
/// </summary>
internal static class ApplicationEvents
{
    internal static void Initialize()
    {
        ConversionLog.DeleteProcessFile();

        VisualBasic.ResetVbFileSystemGone();
        // SharedHelpers.ResetUsedItems runs only while this PreprocessDirectiveStack flag is set;
        // otherwise those used items survive Initialize.
        if (PreprocessDirectiveStack.useGenericTypeParametersInConversion)
            SharedHelpers.ResetUsedItems();
        TypeMembers.ClearTypes();
        DorbevoLambdaDeclarationCollector.initialize();
        NamespaceTree.Reset();
        GlobalVars.Clear();
        NestedTypeQualifier.ResetToSystemNamespaces();
        CodeDetailsPass.Reset();
        LineConversion.ResetDefaultOptions();
        DefaultInstanceConverter.Reset();
        InstantCSharp.SystemTypeQualifier.ResetUsage();
        ProjectConvertor.ResetConversionHistory();
        InstantCSharp.Dir.ClearRecursiveCache();
    }
    internal static void Shutdown()
    {
        NestedTypeQualifier.ClearTypeState();
        VisualBasic.ClearUsedTrackingSets();
        LineConversion.ResetFileOptions();
    }
    internal static void Refresh()
    {
        FrameworkTypeInfo.AssemblyTypes._g68();
        FrameworkTypeInfo.ProjectTypes._g68();
        TypeMembers.ClearLookupCaches();
    }
    internal static void Reset()
    {
        FrameworkTypeInfo.AssemblyTypes._g67();
        FrameworkTypeInfo.ProjectTypes._g67();
        TypeMembers.ClearMemberCaches();
        TypeInference.ClearCache();
        MemberReferenceMatcher._g67();
        GlobalMembers.ClearCache();
    }
    internal static void Cleanup()
    {
        GlobalVars.ClearLocals();
        SharedHelpers.ResetTempVarCounter();
    }
} //End of class
