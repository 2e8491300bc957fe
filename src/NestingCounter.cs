/// <summary>
/// Keeps one shared nesting depth; Decrement clears the current level's locals before lowering it.
/// </summary>
internal static class NestingCounter
{
    private static int depth;
    internal static int Depth {get {return depth;}}
    internal static void Reset()
    {
        depth = 0;
    }
    internal static void Increment()
    {
        depth++;
    }
    internal static void Decrement()
    {
        // At zero this does nothing, so the depth never goes negative.
        if (depth > 0)
        {
            // This must run before the decrement so that the level being left is the one cleared.
            GlobalVars.RemoveLocalsFromLevel(depth);
            depth--;
        }
    }
}
