/*
 * Carries one parsed argument as four string forms (target, replaceable, direct and original) and
 * an integer ID, all set once by the constructor and exposed as plain fields.
 */
namespace InstantCSharp
{
    internal class ParsedArgumentResult
    {
        internal string TargetArg;
        internal string ReplaceableArg;
        internal string DirectArg;
        internal string OriginalArg;
        internal int ID;

        internal ParsedArgumentResult(string targetArg, string replaceableArg, string directArg, string originalArg, int id)
        {
            TargetArg = targetArg;
            ReplaceableArg = replaceableArg;
            DirectArg = directArg;
            OriginalArg = originalArg;
            ID = id;
        }
    }

}
