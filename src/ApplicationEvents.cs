internal static class ApplicationEvents
{
    internal static void Initialize()
    {
        ConversionLog.DeleteProcessFile();

        VisualBasic._g164();
        if (PreprocessDirectiveStack.m_bUseGenericTypeParametersInConversion)
            SharedHelpers.ResetUsedItems();
        TypeMembers._g358();
        _g571._g164();
        NamespaceTree._g358();
        GlobalVars._g358();
        NestedTypeQualifier._g358();
        CodeDetailsPass._g358();
        LineConversion.ResetDefaultOptions();
        DefaultInstanceConverter._g358();
        _g361.Copyright_LorriVik_g365();
        _g2103._g2123();
        _g357._g358();
    }
    internal static void Shutdown()
    {
        NestedTypeQualifier.Copyright_LorriVik_g1680();
        VisualBasic.ClearUsedTrackingSets();
        LineConversion.ResetFileOptions();
    }
    internal static void Refresh()
    {
        FrameworkTypeInfo.ProjectTypes._g68();
        FrameworkTypeInfo.CloneMethodNames._g68();
        TypeMembers._g167();
    }
    internal static void Reset()
    {
        FrameworkTypeInfo.ProjectTypes._g67();
        FrameworkTypeInfo.CloneMethodNames._g67();
        TypeMembers._g67();
        TypeInference._g67();
        Copyright_LorriVik_g585._g67();
        GlobalMembers._g67();
    }
    internal static void Cleanup()
    {
        GlobalVars.ClearLocals();
        SharedHelpers.ResetTempVarCounter();
    }
} //End of class
