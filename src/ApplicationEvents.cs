internal static class ApplicationEvents
{
    internal static void Initialize()
    {
        _g257._g258();

        _g1678._g164();
        if (PreprocessDirectiveStack.useGenericTypeParametersInConversion)
            SharedHelpers.ResetUsedItems();
        _g869._g358();
        _g571._g164();
        _g856._g358();
        _g2427._g358();
        _g1817._g358();
        _g1559._g358();
        _g1193._g1204();
        _g1159._g358();
        _g361.Copyright_LorriVik_g365();
        _g2103._g2123();
        _g357._g358();
    }
    internal static void Shutdown()
    {
        _g1817.Copyright_LorriVik_g1680();
        _g1678.Copyright_LorriVik_g1680();
        _g1193.Copyright_LorriVik_g1205();
    }
    internal static void Refresh()
    {
        FrameworkTypeInfo.AssemblyTypes._g68();
        FrameworkTypeInfo.ProjectTypes._g68();
        _g869._g167();
    }
    internal static void Reset()
    {
        FrameworkTypeInfo.AssemblyTypes._g67();
        FrameworkTypeInfo.ProjectTypes._g67();
        _g869._g67();
        _g1008._g67();
        Copyright_LorriVik_g585._g67();
        _g943._g67();
    }
    internal static void Cleanup()
    {
        _g2427._g2438();
        SharedHelpers.ResetTempVarCounter();
    }
} //End of class
