/*
 * Holds one signature record of five strings and three flags. The constructor runs the type text
 * through StaticVars.ConvertOfKeyToAngleBrackets before storing it as ResolvedTypeName. Copy gives
 * an independent duplicate for callers that change one entry.
 */
using InstantCSharp;
internal class SignatureEntry
{
    #region Fields
    internal bool FlagA, FlagB, FlagC;
    internal string Name = "", TypeName = "", Extra = "", Detail = "", ResolvedTypeName = "";
    #endregion

    #region Constructors
    internal SignatureEntry(string name, string typeName, string extra, string detail, string typeText, bool flagA, bool flagB, bool flagC)
    {
        Name = name;
        TypeName = typeName;
        Detail = detail;
        ResolvedTypeName = StaticVars.ConvertOfKeyToAngleBrackets(typeText);
        FlagA = flagA;
        Extra = extra;
        FlagB = flagB;
        FlagC = flagC;
    }
    #endregion

    #region Properties
    internal SignatureEntry Copy
    {
        get
        {
            // All fields are bools or immutable strings, so this member-wise clone shares nothing
            // that a change to either object could affect.
            SignatureEntry copy = (SignatureEntry)MemberwiseClone();
            return copy;
        }
    }
    #endregion
}
