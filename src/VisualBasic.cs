/*
 * Rewrites lines of converted code that use Microsoft.VisualBasic members into target-language
 * equivalents, working on one code string passed by reference through many small passes. The
 * static constructor fills lists of known functions, constants, control-character and date
 * properties, and enum names. The Qualify methods expand bare or partly qualified uses to their
 * full Microsoft.VisualBasic path, and the Convert methods then look for those full paths and
 * replace them with System, System.IO, System.Windows.Forms or helper-class code. The lookup
 * methods remember their answers in static sets and a dictionary, and ClearUsedTrackingSets
 * empties only the sets of rejected words. The VbFileSystemGone flag, set by
 * IdentifyVbFileSystemGone and cleared by ResetVbFileSystemGone, decides whether unqualified
 * FileIO.FileSystem member names are converted as well.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// Converts Microsoft.VisualBasic functions and constants.
/// </summary>
internal static class VisualBasic
{
    /// <summary>
    /// Whether the Microsoft.VisualBasic.FileIO.FileSystem class is imported, so that its members may be used unqualified.
    /// </summary>
    private static bool VbFileSystemGone;

    /// <summary>
    /// The Microsoft.VisualBasic functions.
    /// </summary>
    private static List<VBMember> vbFunctions;

    /// <summary>
    /// The constants of the Microsoft.VisualBasic.Constants class.
    /// </summary>
    private static List<VBMember> vbConstants;

    /// <summary>
    /// The constant-like properties of the Microsoft.VisualBasic.ControlChars and Microsoft.VisualBasic.DateAndTime classes.
    /// </summary>
    private static List<VBMember> vbProperties;

    /// <summary>
    /// These are types under Microsoft.VisualBasic that are qualified with the full namespace.
    /// </summary>
    private static List<string> EnumsPassedFullyQualified;

    /// <summary>
    /// These are namespaces under Microsoft.VisualBasic that we qualify with the full namespace.
    /// </summary>
    private static List<string> NamespacesNotToReplace;

    /// <summary>
    /// These are Enums under Microsoft.VisualBasic that are used for passing optional data to some of the translated functions.
    /// </summary>
    private static List<string> EnumsUsedForOptionalData;

    /// <summary>
    /// These are Enums under Microsoft.VisualBasic.FileIO.
    /// </summary>
    private static List<string> FileIOEnums;

    /// <summary>
    /// These are Enums under Microsoft.VisualBasic.ApplicationServices.
    /// </summary>
    private static List<string> ApplicationServicesEnums;

    /// <summary>
    /// These are Enums under Microsoft.VisualBasic.Logging.
    /// </summary>
    private static List<string> LoggingEnums;

    /// <summary>
    /// A HashSet of all the words found to be Microsoft.VisualBasic constants.
    /// This allows for more efficient searching of constants.
    /// </summary>
    private static HashSet<string> HashedVBConstants;

    /// <summary>
    /// A HashSet of all the words that aren't Microsoft.VisualBasic Constants.
    /// This allows for more efficient searching of constants.
    /// </summary>
    private static HashSet<string> HashedWordsNotVBConstants;

    /// <summary>
    /// A HashSet of all the words found to be Microsoft.VisualBasic enum values.
    /// </summary>
    private static HashSet<string> HashedVBEnumValues;

    /// <summary>
    /// A HashSet of all the words that aren't Microsoft.VisualBasic enum values.
    /// </summary>
    private static HashSet<string> HashedWordsNotVBEnumValues;

    /// <summary>
    /// A Dictionary of all the words that have been researched for their Microsoft.VisualBasic item type.
    /// This allows for a more efficient lookup of the item type if it's been found before.
    /// </summary>
    private static Dictionary<string, string> AllChecksAndFoundTypes;

    /// <summary>
    /// A HashSet of all the words that have been researched for their Microsoft.VisualBasic item type, but weren't found.
    /// This allows for a more efficient lookup, preventing future research.
    /// </summary>
    private static HashSet<string> AllChecksWithoutTheTypeBeingFound;

    /// <summary>
    /// Sets the shared flag only when the namespace text matches the full FileIO.FileSystem path
    /// exactly and case-sensitively. Any other name leaves the flag as it was, so once it is set it
    /// stays set until ResetVbFileSystemGone runs.
    /// </summary>
    internal static void IdentifyVbFileSystemGone(string namespaceName)
    {
        if (namespaceName == "Microsoft.VisualBasic.FileIO.FileSystem")
        {
            VbFileSystemGone = true;
        }
    }

    /// <summary>
    /// After this call, bare FileIO.FileSystem member names such as CopyFile, CurrentDirectory or
    /// OpenTextFileReader are no longer converted. ConvertVBFileSystemFunctions and
    /// ConvertFileIOFileSystemMember still convert the qualified and imported forms.
    /// </summary>
    internal static void ResetVbFileSystemGone()
    {
        VbFileSystemGone = false;
    }

    /// <summary>
    /// Runs once, before the class is first used. Every collection is created before Initialize
    /// runs, because Initialize and its Add helpers write straight into vbFunctions, vbConstants,
    /// vbProperties and the name lists.
    /// </summary>
    static VisualBasic()
    {
        VbFileSystemGone = false;
        vbFunctions = new List<VBMember>();
        vbConstants = new List<VBMember>();
        vbProperties = new List<VBMember>();
        EnumsPassedFullyQualified = new List<string>();
        NamespacesNotToReplace = new List<string>();
        EnumsUsedForOptionalData = new List<string>();
        FileIOEnums = new List<string>();
        ApplicationServicesEnums = new List<string>();
        LoggingEnums = new List<string>();
        // The four sets and the dictionary below start empty and are filled lazily by the lookup
        // methods as words are checked.
        HashedVBConstants = new HashSet<string>();
        HashedWordsNotVBConstants = new HashSet<string>();
        HashedVBEnumValues = new HashSet<string>();
        HashedWordsNotVBEnumValues = new HashSet<string>();
        AllChecksAndFoundTypes = new Dictionary<string, string>();
        AllChecksWithoutTheTypeBeingFound = new HashSet<string>();

        // Initialize has to come last, after all the lists it appends to exist.
        Initialize();
    }

    /// <summary>
    /// Clears the sets of words that were researched without being found.
    /// </summary>
    internal static void ClearUsedTrackingSets()
    {
        // Only the sets of rejected words are emptied. Words already confirmed as constants stay
        // in HashedVBConstants, confirmed enum values in HashedVBEnumValues, and found enum types
        // in AllChecksAndFoundTypes. After a clear, a rejected word is searched again on its next
        // lookup, so an answer that depends on IdentifierOrType state, as in
        // WordIndicatesAVBEnumValue, can come out differently.
        HashedWordsNotVBConstants.Clear();
        AllChecksWithoutTheTypeBeingFound.Clear();
        HashedWordsNotVBEnumValues.Clear();
    }

    /// <summary>
    /// Checks to see if a word is a member of Microsoft.VisualBasic.Constants, either bare or qualified.
    /// </summary>
    /// <param name="wordToCheck">The word to check.</param>
    /// <returns>A boolean for whether the word is a Microsoft.VisualBasic constant.</returns>
    internal static bool WordIsAVBConstant(string wordToCheck)
    {
        // The rejected-word set is tested first. A word recorded there returns false without
        // scanning the constants list.
        if (HashedWordsNotVBConstants.Contains(wordToCheck))
        {
            return false;
        }

        if (HashedVBConstants.Contains(wordToCheck))
        {
            return true;
        }

        // Linear scan over every registered constant. The bare-name test is case-sensitive, so
        // "VBCRLF" does not match the entry "vbCrLf".
        foreach (VBMember vbConstant in vbConstants)
        {
            if (vbConstant.Name == wordToCheck)
            {
                HashedVBConstants.Add(wordToCheck);
                return true;
            }

            // A word that contains a dot matches when it equals the full path or is a
            // dot-separated tail of it. For "Constants.vbCr", the path
            // "Microsoft.VisualBasic.Constants.vbCr" ends with ".Constants.vbCr", so it matches.
            // "Foo.vbCr" matches nothing, because ".Foo.vbCr" is not the tail of any entry.
            if (wordToCheck.IndexOf('.') > -1)
            {
                string qualifiedName = vbConstant.FullNamespace + "." + vbConstant.Name;
                if (qualifiedName == wordToCheck || StringFunctions.EndsWith(qualifiedName, "." + wordToCheck))
                {
                    HashedVBConstants.Add(wordToCheck);
                    return true;
                }
            }
        }

        // The word is recorded as a non-constant only after every entry has been tried. Later
        // calls then skip the scan until ClearUsedTrackingSets empties the set.
        HashedWordsNotVBConstants.Add(wordToCheck);
        return false;
    }

    /// <summary>
    /// Checks to see if a qualified word holds the value of a Microsoft.VisualBasic enum.
    /// </summary>
    /// <param name="wordToCheck">A word that we're checking to see if it's a Microsoft.VisualBasic enum value.</param>
    /// <returns>A boolean for whether the word is a Microsoft.VisualBasic enum value.</returns>
    internal static bool WordIndicatesAVBEnumValue(string wordToCheck)
    {
        // An enum value is written as EnumName.Member, so a word without a dot is rejected before
        // either cache is consulted, and it is not cached.
        if (wordToCheck.IndexOf('.') == -1)
        {
            return false;
        }

        if (HashedWordsNotVBEnumValues.Contains(wordToCheck))
        {
            return false;
        }

        if (HashedVBEnumValues.Contains(wordToCheck))
        {
            return true;
        }

        // The enum lists are searched only when
        // IdentifierOrType.HasNamespaceOrFieldUserTypeOrClassName returns true for the word.
        // Otherwise the word falls through and is cached as not being an enum value.
        if (IdentifierOrType.HasNamespaceOrFieldUserTypeOrClassName(wordToCheck))
        {
            // The four enum lists are searched in order. The test is a substring search for the
            // enum name followed by a dot, anywhere in the word. So
            // "Microsoft.VisualBasic.TriState.True" and "TriState.UseDefault" both match through
            // the "TriState." entry.
            foreach (List<string> enumList in new List<string>[] { EnumsUsedForOptionalData, FileIOEnums, ApplicationServicesEnums, LoggingEnums })
            {
                for (int i = 0; i < enumList.Count; i++)
                {
                    if (StringFunctions.IndexOf(wordToCheck, enumList[i] + ".", 0) > -1)
                    {
                        HashedVBEnumValues.Add(wordToCheck);
                        return true;
                    }
                }
            }
        }

        // The rejection is cached, and it lasts until ClearUsedTrackingSets runs, even if the
        // IdentifierOrType check would later answer differently.
        HashedWordsNotVBEnumValues.Add(wordToCheck);
        return false;
    }

    /// <summary>
    /// Checks to see if a word is a Microsoft.VisualBasic constant whose value belongs to an enum type
    /// (variant types, string conversions, file attributes, compare methods or tri-state values).
    /// </summary>
    /// <param name="wordToCheck">The constant, bare or qualified.</param>
    /// <returns>A boolean for whether the constant has an enum type.</returns>
    internal static bool ConstantHasEnumType(string wordToCheck)
    {
        // Every name in the switch below contains "vb", so a word in which StringFunctions.IndexOf
        // finds no "vb" returns false at once.
        if (StringFunctions.IndexOf(wordToCheck, "vb") == -1)
        {
            return false;
        }

        string constantName = wordToCheck;
        // Only two prefixes are stripped: the full "Microsoft.VisualBasic.Constants." and a bare
        // "Constants.". Any other prefix stays on and the switch falls to its default. For
        // example, "Constants.vbTrue" is reduced to "vbTrue" and returns true, while
        // "VisualBasic.Constants.vbTrue" returns false.
        if (constantName.StartsWith("Microsoft.VisualBasic.Constants.", StringComparison.Ordinal))
        {
            constantName = constantName.Substring("Microsoft.VisualBasic.Constants.".Length);
        }
        else if (constantName.StartsWith("Constants.", StringComparison.Ordinal))
        {
            constantName = constantName.Substring("Constants.".Length);
        }

        // The cases cover the variant-type, string-conversion, file-attribute, compare-method and
        // tri-state constants. Constants outside these groups, such as vbOK, vbMonday or vbCrLf,
        // return false. The match is exact and case-sensitive.
        switch (constantName)
        {
            case "vbArray":
            case "vbBoolean":
            case "vbByte":
            case "vbCurrency":
            case "vbDate":
            case "vbDecimal":
            case "vbDouble":
            case "vbEmpty":
            case "vbInteger":
            case "vbLong":
            case "vbNull":
            case "vbObject":
            case "vbSingle":
            case "vbString":
            case "vbUserDefinedType":
            case "vbVariant":
            case "vbHiragana":
            case "vbKatakana":
            case "vbLinguisticCasing":
            case "vbNarrow":
            case "vbLowerCase":
            case "vbProperCase":
            case "vbSimplifiedChinese":
            case "vbTraditionalChinese":
            case "vbUpperCase":
            case "vbWide":
            case "vbArchive":
            case "vbDirectory":
            case "vbHidden":
            case "vbNormal":
            case "vbReadOnly":
            case "vbSystem":
            case "vbVolume":
            case "vbBinaryCompare":
            case "vbTextCompare":
            case "vbFalse":
            case "vbTrue":
            case "vbUseDefault":
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Checks whether the word is a Microsoft.VisualBasic enum, bare or qualified with Microsoft.VisualBasic.
    /// If it's not found, the outResult is equal to an empty string.
    /// </summary>
    /// <param name="wordToLookFor">The word to look for.</param>
    /// <param name="outResult">The name of the enum that was found.</param>
    /// <return>A boolean for whether the word is a Microsoft.VisualBasic enum.</return>
    internal static bool WordIsAVBEnum(string wordToLookFor, out string outResult)
    {
        // Words already known not to be enums return at once with an empty outResult.
        if (AllChecksWithoutTheTypeBeingFound.Contains(wordToLookFor))
        {
            outResult = "";
            return false;
        }

        string type;
        // A word found earlier returns the enum name cached for it, in the list's own spelling.
        if (AllChecksAndFoundTypes.TryGetValue(wordToLookFor, out type))
        {
            outResult = type;
            return true;
        }

        // Comparison ignores case. The only qualified form tried is "Microsoft.VisualBasic." plus
        // the enum name. For "microsoft.visualbasic.tristate" the second test matches and
        // outResult is "TriState". "Microsoft.VisualBasic.FileIO.SearchOption" passes neither
        // test, so it ends as not found.
        foreach (List<string> enumList in new List<string>[] { EnumsUsedForOptionalData, FileIOEnums, ApplicationServicesEnums, LoggingEnums })
        {
            for (int i = 0; i < enumList.Count; i++)
            {
                if (StringFunctions.EqualsIgnoreCase(enumList[i], wordToLookFor) ||
                    (wordToLookFor.IndexOf('.') > -1 && StringFunctions.EqualsIgnoreCase("Microsoft.VisualBasic." + enumList[i], wordToLookFor)))
                {
                    outResult = enumList[i];
                    // Add cannot meet a duplicate key here, because a word already in the
                    // dictionary returned at the TryGetValue check above.
                    AllChecksAndFoundTypes.Add(wordToLookFor, outResult);
                    return true;
                }
            }
        }

        // The miss is cached, so the four lists are not scanned again for this word until
        // ClearUsedTrackingSets runs.
        AllChecksWithoutTheTypeBeingFound.Add(wordToLookFor);
        outResult = "";
        return false;
    }

    /// <summary>
    /// Fills the lists of Microsoft.VisualBasic functions, constants, namespaces and enums.
    /// </summary>
    private static void Initialize()
    {
        // Each AddFunction call passes the name, its class under Microsoft.VisualBasic, the
        // maximum argument count and then the minimum. For Filter, 5 and 2 mean two required and
        // three optional arguments. Choose, FileClose, Print, PrintLine, Write and WriteLine
        // record 10 as their maximum.
        AddFunction("Asc", "Strings", 1, 1);
        AddFunction("AscW", "Strings", 1, 1);
        AddFunction("Chr", "Strings", 1, 1);
        AddFunction("ChrW", "Strings", 1, 1);
        AddFunction("Filter", "Strings", 5, 2);
        AddFunction("Format", "Strings", 2, 1);
        AddFunction("FormatCurrency", "Strings", 5, 1);
        AddFunction("FormatDateTime", "Strings", 2, 1);
        AddFunction("FormatNumber", "Strings", 5, 1);
        AddFunction("FormatPercent", "Strings", 5, 1);
        AddFunction("GetChar", "Strings", 2, 2);
        AddFunction("InStr", "Strings", 4, 2);
        AddFunction("InStrRev", "Strings", 4, 2);
        AddFunction("Join", "Strings", 2, 1);
        AddFunction("LCase", "Strings", 1, 1);
        AddFunction("Left", "Strings", 2, 2);
        AddFunction("Len", "Strings", 1, 1);
        AddFunction("LSet", "Strings", 2, 2);
        AddFunction("LTrim", "Strings", 1, 1);
        AddFunction("Mid", "Strings", 3, 2);
        AddFunction("Replace", "Strings", 6, 3);
        AddFunction("Right", "Strings", 2, 2);
        AddFunction("RSet", "Strings", 2, 2);
        AddFunction("RTrim", "Strings", 1, 1);
        AddFunction("Space", "Strings", 1, 1);
        AddFunction("Split", "Strings", 4, 1);
        AddFunction("StrComp", "Strings", 3, 2);
        AddFunction("StrConv", "Strings", 3, 2);
        AddFunction("StrDup", "Strings", 2, 2);
        AddFunction("StrReverse", "Strings", 1, 1);
        AddFunction("Trim", "Strings", 1, 1);
        AddFunction("UCase", "Strings", 1, 1);
        // Calls that pass a final false set customCode to false for that function. All other
        // functions get the default of true, which goes into their Signature.
        AddFunction("AppActivate", "Interaction", 1, 1, false);
        AddFunction("Beep", "Interaction", 0, 0, false);
        AddFunction("DeleteSetting", "Interaction", 3, 1, false);
        AddFunction("SaveSetting", "Interaction", 4, 4, false);
        AddFunction("CallByName", "Interaction", 4, 4);
        AddFunction("Choose", "Interaction", 10, 2);
        AddFunction("Command", "Interaction", 0, 0);
        AddFunction("CreateObject", "Interaction", 2, 1);
        AddFunction("Environ", "Interaction", 1, 1);
        AddFunction("GetAllSettings", "Interaction", 2, 2);
        // GetObject has a minimum of 0, so it is registered as callable with no arguments at all.
        // CurDir, Dir, TAB, ErrorToString, Randomize and Rnd share that minimum.
        AddFunction("GetObject", "Interaction", 2, 0);
        AddFunction("GetSetting", "Interaction", 4, 3);
        AddFunction("IIf", "Interaction", 3, 3);
        AddFunction("InputBox", "Interaction", 5, 1);
        AddFunction("MsgBox", "Interaction", 3, 1);
        AddFunction("Partition", "Interaction", 4, 4);
        AddFunction("Shell", "Interaction", 4, 1);
        AddFunction("Err", "Information", 0, 0);
        AddFunction("IsArray", "Information", 1, 1);
        AddFunction("IsDate", "Information", 1, 1);
        AddFunction("IsError", "Information", 1, 1);
        AddFunction("IsNumeric", "Information", 1, 1);
        AddFunction("IsReference", "Information", 1, 1);
        AddFunction("QBColor", "Information", 1, 1);
        AddFunction("RGB", "Information", 3, 3);
        AddFunction("SystemTypeName", "Information", 1, 1);
        AddFunction("TypeName", "Information", 1, 1);
        AddFunction("VarType", "Information", 1, 1);
        AddFunction("VbTypeName", "Information", 1, 1);
        AddFunction("UBound", "Information", 2, 1);
        AddFunction("LBound", "Information", 2, 1);
        AddFunction("IsNothing", "Information", 1, 1);
        AddFunction("IsDBNull", "Information", 1, 1);
        AddFunction("DDB", "Financial", 5, 4);
        AddFunction("FV", "Financial", 5, 3);
        AddFunction("IPmt", "Financial", 6, 4);
        AddFunction("IRR", "Financial", 2, 1);
        AddFunction("MIRR", "Financial", 3, 3);
        AddFunction("NPer", "Financial", 5, 3);
        AddFunction("NPV", "Financial", 2, 2);
        AddFunction("Pmt", "Financial", 5, 3);
        AddFunction("PPmt", "Financial", 6, 4);
        AddFunction("PV", "Financial", 5, 3);
        AddFunction("Rate", "Financial", 6, 3);
        AddFunction("SLN", "Financial", 3, 3);
        AddFunction("SYD", "Financial", 4, 4);
        AddFunction("ChDir", "FileSystem", 1, 1, false);
        AddFunction("ChDrive", "FileSystem", 1, 1, false);
        AddFunction("CurDir", "FileSystem", 1, 0);
        AddFunction("Dir", "FileSystem", 2, 0);
        AddFunction("EOF", "FileSystem", 1, 1);
        AddFunction("FileAttr", "FileSystem", 1, 1);
        AddFunction("FileClose", "FileSystem", 10, 0, false);
        AddFunction("FileCopy", "FileSystem", 2, 2, false);
        AddFunction("FileDateTime", "FileSystem", 1, 1);
        AddFunction("FileGet", "FileSystem", 3, 2, false);
        AddFunction("FileGetObject", "FileSystem", 3, 2, false);
        AddFunction("FileLen", "FileSystem", 1, 1);
        AddFunction("FileOpen", "FileSystem", 6, 3, false);
        AddFunction("FilePut", "FileSystem", 3, 2, false);
        AddFunction("FilePutObject", "FileSystem", 3, 2, false);
        AddFunction("FileWidth", "FileSystem", 2, 2, false);
        AddFunction("FreeFile", "FileSystem", 0, 0);
        AddFunction("GetAttr", "FileSystem", 1, 1);
        AddFunction("InputString", "FileSystem", 2, 2);
        AddFunction("LineInput", "FileSystem", 1, 1);
        AddFunction("Loc", "FileSystem", 1, 1);
        AddFunction("LOF", "FileSystem", 1, 1);
        AddFunction("Input", "FileSystem", 2, 2, false);
        AddFunction("Kill", "FileSystem", 1, 1, false);
        AddFunction("MkDir", "FileSystem", 1, 1, false);
        AddFunction("Print", "FileSystem", 10, 1, false);
        AddFunction("PrintLine", "FileSystem", 10, 1, false);
        AddFunction("Rename", "FileSystem", 2, 2, false);
        AddFunction("Reset", "FileSystem", 0, 0, false);
        AddFunction("RmDir", "FileSystem", 1, 1, false);
        AddFunction("Seek", "FileSystem", 1, 1);
        AddFunction("SetAttr", "FileSystem", 2, 2, false);
        AddFunction("SPC", "FileSystem", 1, 1);
        AddFunction("TAB", "FileSystem", 1, 0);
        AddFunction("Unlock", "FileSystem", 3, 1, false);
        AddFunction("Write", "FileSystem", 10, 1, false);
        AddFunction("WriteLine", "FileSystem", 10, 1, false);
        // The DateAndTime entries let QualifyVBFunctions expand bare calls such as Year(d).
        // ConvertVBDateAndTimeFunctions and the DateAdd, DatePart and DateDiff converters then
        // work on the expanded text.
        AddFunction("DateAdd", "DateAndTime", 3, 3);
        AddFunction("DateDiff", "DateAndTime", 5, 3);
        AddFunction("DatePart", "DateAndTime", 4, 2);
        AddFunction("DateSerial", "DateAndTime", 3, 3);
        AddFunction("DateValue", "DateAndTime", 1, 1);
        AddFunction("Day", "DateAndTime", 1, 1);
        AddFunction("Hour", "DateAndTime", 1, 1);
        AddFunction("Minute", "DateAndTime", 1, 1);
        AddFunction("Month", "DateAndTime", 1, 1);
        AddFunction("MonthName", "DateAndTime", 2, 1);
        AddFunction("Second", "DateAndTime", 1, 1);
        AddFunction("TimeSerial", "DateAndTime", 3, 3);
        AddFunction("TimeValue", "DateAndTime", 1, 1);
        AddFunction("Weekday", "DateAndTime", 2, 1);
        AddFunction("WeekdayName", "DateAndTime", 3, 1);
        AddFunction("Year", "DateAndTime", 1, 1);
        AddFunction("ErrorToString", "Conversion", 1, 0);
        AddFunction("Val", "Conversion", 1, 1);
        AddFunction("Hex", "Conversion", 1, 1);
        AddFunction("Oct", "Conversion", 1, 1);
        AddFunction("Str", "Conversion", 1, 1);
        AddFunction("Int", "Conversion", 1, 1);
        AddFunction("Fix", "Conversion", 1, 1);
        AddFunction("CTypeDynamic", "Conversion", 2, 1);
        AddFunction("Randomize", "VBMath", 1, 0, false);
        AddFunction("Rnd", "VBMath", 1, 0);
        // The ControlChars and DateAndTime entries go into vbProperties with zero argument counts.
        // QualifyVBProperties expands them, and ConvertVBConstantsToCSharpConstants and
        // ConvertVBDateAndTimeFunctions replace the expanded forms.
        AddProperty("Tab", "ControlChars");
        AddProperty("VerticalTab", "ControlChars");
        AddProperty("FormFeed", "ControlChars");
        AddProperty("Back", "ControlChars");
        AddProperty("NullChar", "ControlChars");
        AddProperty("Cr", "ControlChars");
        AddProperty("Lf", "ControlChars");
        AddProperty("Quote", "ControlChars");
        AddProperty("NewLine", "ControlChars");
        AddProperty("CrLf", "ControlChars");
        AddProperty("DateString", "DateAndTime");
        AddProperty("Now", "DateAndTime");
        AddProperty("TimeOfDay", "DateAndTime");
        AddProperty("TimeString", "DateAndTime");
        AddProperty("Today", "DateAndTime");
        // Every constant is registered under the Constants class, so each one's FullNamespace is
        // "Microsoft.VisualBasic.Constants". These entries use the two-argument VBMember
        // constructor and get no Signature.
        AddConstant("vbAbort", "Constants");
        AddConstant("vbAbortRetryIgnore", "Constants");
        AddConstant("vbApplicationModal", "Constants");
        AddConstant("vbArchive", "Constants");
        AddConstant("vbArray", "Constants");
        AddConstant("vbBinaryCompare", "Constants");
        AddConstant("vbBoolean", "Constants");
        AddConstant("vbByte", "Constants");
        AddConstant("vbCancel", "Constants");
        AddConstant("vbCritical", "Constants");
        AddConstant("vbCurrency", "Constants");
        AddConstant("vbDate", "Constants");
        AddConstant("vbDecimal", "Constants");
        AddConstant("vbDefaultButton1", "Constants");
        AddConstant("vbDefaultButton2", "Constants");
        AddConstant("vbDefaultButton3", "Constants");
        AddConstant("vbDirectory", "Constants");
        AddConstant("vbDouble", "Constants");
        AddConstant("vbEmpty", "Constants");
        AddConstant("vbExclamation", "Constants");
        AddConstant("vbFalse", "Constants");
        AddConstant("vbFirstFourDays", "Constants");
        AddConstant("vbFirstFullWeek", "Constants");
        AddConstant("vbFirstJan1", "Constants");
        AddConstant("vbFriday", "Constants");
        AddConstant("vbGeneralDate", "Constants");
        AddConstant("vbGet", "Constants");
        AddConstant("vbHidden", "Constants");
        AddConstant("vbHide", "Constants");
        AddConstant("vbHiragana", "Constants");
        AddConstant("vbIgnore", "Constants");
        AddConstant("vbInformation", "Constants");
        AddConstant("vbInteger", "Constants");
        AddConstant("vbKatakana", "Constants");
        AddConstant("vbLet", "Constants");
        AddConstant("vbLinguisticCasing", "Constants");
        AddConstant("vbLong", "Constants");
        AddConstant("vbLongDate", "Constants");
        AddConstant("vbLongTime", "Constants");
        AddConstant("vbLowerCase", "Constants");
        AddConstant("vbMaximizedFocus", "Constants");
        AddConstant("vbMethod", "Constants");
        AddConstant("vbMinimizedFocus", "Constants");
        AddConstant("vbMinimizedNoFocus", "Constants");
        AddConstant("vbMonday", "Constants");
        AddConstant("vbMsgBoxHelp", "Constants");
        AddConstant("vbMsgBoxRight", "Constants");
        AddConstant("vbMsgBoxRtlReading", "Constants");
        AddConstant("vbMsgBoxSetForeground", "Constants");
        AddConstant("vbNarrow", "Constants");
        AddConstant("vbNo", "Constants");
        AddConstant("vbNormal", "Constants");
        AddConstant("vbNormalFocus", "Constants");
        AddConstant("vbNormalNoFocus", "Constants");
        AddConstant("vbNull", "Constants");
        AddConstant("vbNullString", "Constants");
        AddConstant("vbObject", "Constants");
        AddConstant("vbObjectError", "Constants");
        AddConstant("vbOK", "Constants");
        AddConstant("vbOKCancel", "Constants");
        AddConstant("vbOKOnly", "Constants");
        AddConstant("vbProperCase", "Constants");
        AddConstant("vbQuestion", "Constants");
        AddConstant("vbReadOnly", "Constants");
        AddConstant("vbRetry", "Constants");
        AddConstant("vbRetryCancel", "Constants");
        AddConstant("vbSaturday", "Constants");
        AddConstant("vbSet", "Constants");
        AddConstant("vbShortDate", "Constants");
        AddConstant("vbShortTime", "Constants");
        AddConstant("vbSimplifiedChinese", "Constants");
        AddConstant("vbSingle", "Constants");
        AddConstant("vbString", "Constants");
        AddConstant("vbSunday", "Constants");
        AddConstant("vbSystem", "Constants");
        AddConstant("vbSystemModal", "Constants");
        AddConstant("vbTextCompare", "Constants");
        AddConstant("vbThursday", "Constants");
        AddConstant("vbTraditionalChinese", "Constants");
        AddConstant("vbTrue", "Constants");
        AddConstant("vbTuesday", "Constants");
        AddConstant("vbUpperCase", "Constants");
        AddConstant("vbUseDefault", "Constants");
        AddConstant("vbUserDefinedType", "Constants");
        AddConstant("vbUseSystem", "Constants");
        AddConstant("vbUseSystemDayOfWeek", "Constants");
        AddConstant("vbVariant", "Constants");
        AddConstant("vbVolume", "Constants");
        AddConstant("vbWednesday", "Constants");
        AddConstant("vbWide", "Constants");
        AddConstant("vbYes", "Constants");
        AddConstant("vbYesNo", "Constants");
        AddConstant("vbYesNoCancel", "Constants");
        // The character and new line constants at the end are the ones
        // ConvertVBConstantsToCSharpConstants turns into escape-sequence literals or
        // Environment.NewLine.
        AddConstant("vbTab", "Constants");
        AddConstant("vbVerticalTab", "Constants");
        AddConstant("vbFormFeed", "Constants");
        AddConstant("vbBack", "Constants");
        AddConstant("vbNullChar", "Constants");
        AddConstant("vbCr", "Constants");
        AddConstant("vbLf", "Constants");
        AddConstant("vbNewLine", "Constants");
        AddConstant("vbCrLf", "Constants");

        // QualifyVBNamespaces prefixes each of these sub-namespace names with
        // "Microsoft.VisualBasic." wherever the name is followed by a dot. The name a caller
        // passes as namespaceToSkip is the exception.
        NamespacesNotToReplace.Add("Devices");
        NamespacesNotToReplace.Add("ApplicationServices");
        NamespacesNotToReplace.Add("FileIO");
        NamespacesNotToReplace.Add("Logging");

        // QualifyFullyQualifiedTypes prefixes every name in this list. The attribute classes
        // appear in both their short and their Attribute-suffixed spellings, so a usage such as
        // [VBFixedString(10)] is qualified whichever spelling is written.
        EnumsPassedFullyQualified.Add("ErrObject");
        EnumsPassedFullyQualified.Add("ComClass");
        EnumsPassedFullyQualified.Add("ComClassAttribute");
        EnumsPassedFullyQualified.Add("HideModuleName");
        EnumsPassedFullyQualified.Add("HideModuleNameAttribute");
        EnumsPassedFullyQualified.Add("MyGroupCollection");
        EnumsPassedFullyQualified.Add("MyGroupCollectionAttribute");
        EnumsPassedFullyQualified.Add("VBFixedArray");
        EnumsPassedFullyQualified.Add("VBFixedArrayAttribute");
        EnumsPassedFullyQualified.Add("VBFixedString");
        EnumsPassedFullyQualified.Add("VBFixedStringAttribute");

        // WordIndicatesAVBEnumValue and WordIsAVBEnum search this list, and
        // QualifyOptionalDataEnums prefixes bare uses of these names.
        EnumsUsedForOptionalData.Add("AppWinStyle");
        EnumsUsedForOptionalData.Add("AudioPlayMode");
        EnumsUsedForOptionalData.Add("CallType");
        EnumsUsedForOptionalData.Add("CompareMethod");
        EnumsUsedForOptionalData.Add("DateFormat");
        EnumsUsedForOptionalData.Add("DateInterval");
        EnumsUsedForOptionalData.Add("DueDate");
        EnumsUsedForOptionalData.Add("FileAttribute");
        EnumsUsedForOptionalData.Add("FirstDayOfWeek");
        EnumsUsedForOptionalData.Add("FirstWeekOfYear");
        EnumsUsedForOptionalData.Add("MsgBoxResult");
        EnumsUsedForOptionalData.Add("MsgBoxStyle");
        EnumsUsedForOptionalData.Add("OpenAccess");
        EnumsUsedForOptionalData.Add("OpenMode");
        EnumsUsedForOptionalData.Add("OpenShare");
        EnumsUsedForOptionalData.Add("TriState");
        EnumsUsedForOptionalData.Add("VariantType");
        EnumsUsedForOptionalData.Add("VbStrConv");

        // The FileIO, ApplicationServices and Logging enum lists are read only by the two enum
        // lookups. None of the Qualify methods prefixes them.
        FileIOEnums.Add("UICancelOption");
        FileIOEnums.Add("RecycleOption");
        FileIOEnums.Add("UIOption");
        FileIOEnums.Add("SearchOption");
        FileIOEnums.Add("FieldType");
        FileIOEnums.Add("DeleteDirectoryOption");

        ApplicationServicesEnums.Add("AuthenticationMode");
        ApplicationServicesEnums.Add("BuiltInRole");
        ApplicationServicesEnums.Add("ShutdownMode");

        LoggingEnums.Add("DiskSpaceExhaustedOption");
        LoggingEnums.Add("LogFileCreationScheduleOption");
        LoggingEnums.Add("LogFileLocation");
    }

    /// <summary>
    /// Adds a function to the functions list.
    /// </summary>
    /// <param name="function">The function name.</param>
    /// <param name="namespaceName">The class that function is in.</param>
    /// <param name="maximumParams">The maximum number of parameters to the function.</param>
    /// <param name="minimumParams">The minimum number of parameters to the function.</param>
    /// <param name="customCode">A boolean for whether this function is one that we translate and add as a custom code file.</param>
    private static void AddFunction(string function, string namespaceName, int maximumParams, int minimumParams, bool customCode = true)
    {
        // Functions are not flagged as constants, so the last VBMember argument is false. The
        // counts and customCode flag go into the member's Signature.
        vbFunctions.Add(new VBMember(function, namespaceName, maximumParams, minimumParams, customCode, false));
    }

    /// <summary>
    /// Adds a constant-like property to the properties list.
    /// </summary>
    /// <param name="property">The property name.</param>
    /// <param name="classUnder">A string representing the class the property is under.</param>
    private static void AddProperty(string property, string classUnder)
    {
        // Properties take no arguments. They are stored with customCode false and the constant
        // flag true in their Signature.
        vbProperties.Add(new VBMember(property, classUnder, 0, 0, false, true));
    }

    /// <summary>
    /// Adds a constant value to the constants list.
    /// </summary>
    /// <param name="constant">A string representing the constant.</param>
    /// <param name="classUnder">A string representing the class the constant is under.</param>
    private static void AddConstant(string constant, string classUnder)
    {
        // Constants get only a name and class, so their Signature stays null. This matches the
        // null signature QualifyVBConstants passes to ElvaLin_g590.
        vbConstants.Add(new VBMember(constant, classUnder));
    }

    /// <summary>
    /// Marks the call to the VB error handler as used when Microsoft.VisualBasic.Err is accessed in code.
    /// </summary>
    /// <param name="newCode">The code that we check.</param>
    internal static void ReplaceErrWithCallToVBErrorHandler(string newCode)
    {
        // newCode is passed by value and is not changed here. The method only records a status
        // note when Err is reached through the Information class.
        if (newCode.IndexOf('.') > -1)
        {
            // Both searches need "Information.Err" in the text, so a bare "Err" records no note.
            // The second pattern contains the first.
            if (StringFunctions.IndexOf(newCode, "Information.Err", 0) > -1 || StringFunctions.IndexOf(newCode, "Microsoft.VisualBasic.Information.Err", 0) > -1)
            {
                StatusList.AddAStatusMessage(ConversionNote.CallToVBErrFunction);
            }
        }
    }

    /// <summary>
    /// Converts a Microsoft.VisualBasic function call into a member access on its parameter, casting the parameter if its type
    /// differs from the expected one.
    /// </summary>
    /// <returns>A boolean for whether a translation was made.</returns>
    internal static bool ConvertVisualBasicFunction(ref string newCode, string functionName, string namespaceOfFunction, string vbFunctionName, 
                                                    PrimitiveType returnType, string castingTypeNeeded)
    {
        // Quick exits: a qualified call needs both a parenthesis and a dot. The scan is also
        // skipped when StringFunctions.HasWordOfLength reports no word as long as the function
        // name.
        if (newCode.IndexOf('(') == -1)
        {
            return false;
        }

        if (newCode.IndexOf('.') == -1)
        {
            return false;
        }

        if (!StringFunctions.HasWordOfLength(newCode, functionName.Length))
        {
            return false;
        }

        // Only the fully qualified form is searched for, so bare or partly qualified calls are
        // found here only after QualifyVBMembers has expanded them.
        string functionNameToCompare = "Microsoft.VisualBasic." + namespaceOfFunction + "." + functionName;
        bool translationMade = false;
        int indexOfFunction = newCode.Length;
        // The search runs from the end of the string toward its start, each time beginning one
        // character before the last match. Edits only change text at or after a match, so matches
        // still to the left keep their offsets. A call nested in another call's arguments lies to
        // the right, so it is converted before the call around it. A match at offset 0 is
        // converted, and then the loop condition ends the scan.
        while (indexOfFunction > 0 && (indexOfFunction = Extensions.LastIndexOfOrdinal(newCode, functionNameToCompare + "(", indexOfFunction - 1)) > -1)
        {
            int functionOpenParen = indexOfFunction + functionNameToCompare.Length; // functionOpenParen is the open parenthesis of the function itself.
            string paramList = BracketHelper.GetBracketContents(newCode, functionOpenParen, BracketType.Round).Trim();

            // An empty argument list, as in "Microsoft.VisualBasic.DateAndTime.Year()", is left as
            // it is, and the search continues to the left.
            if (paramList.Length == 0)
            {
                continue;
            }

            PrimitiveType actualReturnType;
            bool parenthesesNotNeeded;

            // When IsArrayDeclarationWithoutPointerInitialization returns true for the argument,
            // the argument keeps its own parentheses. Its type is then inferred only for String
            // functions; otherwise it is set to None, which equals returnType only when returnType
            // is None, as for Str.
            if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(paramList))
            {
                parenthesesNotNeeded = false;
                if (returnType == PrimitiveType.String)
                {
                    actualReturnType = TypeInference.GetExpressionDataType(paramList);
                }
                else
                {
                    actualReturnType = PrimitiveType.None;
                }
            }
            else
            {
                parenthesesNotNeeded = true;
                actualReturnType = TypeInference.GetExpressionDataType(paramList);
            }

            // The closing parenthesis is found before any edit, and every replacement below covers
            // the span from the qualified name through this parenthesis.
            int paramListCloseParen = BracketHelper.FindMatchingClose(newCode, functionOpenParen, BracketType.Round);
            // An argument that already has the expected type is used as the receiver directly: for
            // a Date d, Year gives "d.Year", or "(d).Year" when its parentheses are kept. Any
            // other argument is converted by one of the branches below.
            if (parenthesesNotNeeded && actualReturnType == returnType)
            {
                // With ConverterOptions.StrictStringFunctionCalls on, a string receiver is first
                // wrapped by ConverterOptions.GuardStringFunctionCall before the member name is
                // appended.
                if (returnType == PrimitiveType.String && ConverterOptions.StrictStringFunctionCalls)
                {
                    StringFunctions.ReplaceAt(ref newCode, indexOfFunction, 1 + paramListCloseParen - indexOfFunction,
                        ConverterOptions.GuardStringFunctionCall(paramList) + "." + vbFunctionName);
                }
                else
                {
                    StringFunctions.ReplaceAt(ref newCode, indexOfFunction, 1 + paramListCloseParen - indexOfFunction, paramList + "." + vbFunctionName);
                }
            }
            else if (actualReturnType == returnType)
            {
                StringFunctions.ReplaceAt(ref newCode, indexOfFunction, 1 + paramListCloseParen - indexOfFunction,
                    "(" + paramList + ")." + vbFunctionName);
            }
            else if (App.TargetLanguage == CodeLanguage.JavaCode && StringFunctions.EndsWith(castingTypeNeeded, '('))
            {
                castingTypeNeeded = castingTypeNeeded.TrimEnd(new char[] { '(' });
                StringFunctions.ReplaceAt(ref newCode, indexOfFunction, 1 + paramListCloseParen - indexOfFunction,
                    castingTypeNeeded + "(" + paramList + ")." + vbFunctionName);
            }
            else if (StringFunctions.IndexOf(castingTypeNeeded, "Convert.To") > -1 || (App.TargetLanguage == CodeLanguage.CPlusCode && StringFunctions.IndexOf(castingTypeNeeded, "Convert::To") > -1))
            {
                StringFunctions.ReplaceAt(ref newCode, indexOfFunction, 1 + paramListCloseParen - indexOfFunction,
                    castingTypeNeeded + "(" + paramList + ")." + vbFunctionName);
            }
            else if (castingTypeNeeded.Length > 0)
            {
                StringFunctions.ReplaceAt(ref newCode, indexOfFunction, 1 + paramListCloseParen - indexOfFunction,
                    "((" + castingTypeNeeded + ")(" + paramList + ")" + ")." + vbFunctionName);
            }
            else
            {
                StringFunctions.ReplaceAt(ref newCode, indexOfFunction, 1 + paramListCloseParen - indexOfFunction,
                    "(" + paramList + ")." + vbFunctionName);
            }

            translationMade = true;
        }

        return translationMade;
    }

    /// <summary>
    /// Replaces the name of a Microsoft.VisualBasic function call, optionally appending text to its parameter list and after the call.
    /// </summary>
    /// <returns>A boolean for whether a replacement was made.</returns>
    internal static bool ReplaceVisualBasicFunction(ref string newCode, string functionName, string namespaceOfFunction, string replacementFunction,
                                                    string textToAppendToParameters, string textToAppendAfterCall)
    {
        // As in ConvertVisualBasicFunction, there is nothing to find without a parenthesis, a dot
        // and a word of the function name's length.
        if (newCode.IndexOf('(') == -1)
        {
            return false;
        }

        if (newCode.IndexOf('.') == -1)
        {
            return false;
        }

        if (!StringFunctions.HasWordOfLength(newCode, functionName.Length))
        {
            return false;
        }

        string functionNameToCompare = "Microsoft.VisualBasic." + namespaceOfFunction + "." + functionName;
        bool replacementMade = false;
        int indexOfFunction = newCode.Length;
        // Scans from the end of the string toward its start, so the edits made for one call leave
        // the offsets of calls further left unchanged.
        while (indexOfFunction > 0 && (indexOfFunction = Extensions.LastIndexOfOrdinal(newCode, functionNameToCompare + "(", indexOfFunction - 1)) > -1)
        {
            int functionOpenParen = indexOfFunction + functionNameToCompare.Length;
            // Each call is edited from right to left. Text after the call is inserted just past
            // its closing parenthesis, then the argument list is rewritten, then the name is
            // replaced. Each step changes only text to the right of the offsets the next step
            // uses, so functionOpenParen and indexOfFunction need no recomputation.
            if (textToAppendAfterCall.Length > 0 || textToAppendToParameters.Length > 0)
            {
                int paramListCloseParen = BracketHelper.FindMatchingClose(newCode, functionOpenParen, BracketType.Round);
                if (textToAppendAfterCall.Length > 0)
                {
                    newCode = newCode.Insert(paramListCloseParen + 1, textToAppendAfterCall);
                }

                if (textToAppendToParameters.Length > 0)
                {
                    // The trimmed argument list gets textToAppendToParameters added to its end.
                    // With replacementFunction "X", ", 1" for the arguments and ".Y" after the
                    // call, "Microsoft.VisualBasic.Strings.Len(s)" becomes "X(s, 1).Y".
                    string paramList = BracketHelper.GetBracketContents(newCode, functionOpenParen, paramListCloseParen).Trim();
                    StringFunctions.ReplaceAt(ref newCode, functionOpenParen + 1, paramListCloseParen - functionOpenParen - 1,
                        paramList + textToAppendToParameters);
                }
            }

            // Only the qualified name is replaced. When nothing is to be appended, the parentheses
            // and arguments stay exactly as written.
            StringFunctions.ReplaceAt(ref newCode, indexOfFunction, functionNameToCompare.Length, replacementFunction);
            replacementMade = true;
        }

        return replacementMade;
    }

    /// <summary>
    /// Turns each fully qualified Hex call into System.Convert.ToString with base 16 and an
    /// upper-cased result, scanning from the end of the string so that later edits do not move
    /// earlier matches.
    /// </summary>
    private static void ConvertVBConversionHex(ref string newCode)
    {
        if (newCode.IndexOf('(') == -1)
        {
            return;
        }

        if (newCode.IndexOf('.') == -1)
        {
            return;
        }

        if (!StringFunctions.HasWordOfLength(newCode, "Hex".Length))
        {
            return;
        }

        int indexOfFunction = newCode.Length;
        while (indexOfFunction > 0 && (indexOfFunction = Extensions.LastIndexOfOrdinal(newCode, "Microsoft.VisualBasic.Conversion.Hex(", indexOfFunction - 1)) > -1)
        {
            int functionOpenParen = indexOfFunction + "Microsoft.VisualBasic.Conversion.Hex".Length; // functionOpenParen is the open parenthesis of the function itself.
            int paramListCloseParen = BracketHelper.FindMatchingClose(newCode, functionOpenParen, BracketType.Round);

            // Now we need to put a .ToUpper on the end of the long line...
            newCode = newCode.Insert(paramListCloseParen + 1, ".ToUpper()");
            // The ".ToUpper()" went in after the closing parenthesis, so paramListCloseParen still
            // marks the end of the arguments and is reused for the argument rewrite.
            string paramList = BracketHelper.GetBracketContents(newCode, functionOpenParen, paramListCloseParen).Trim();

            // And then we convert "ABC123" to "System.Convert.ToString(ABC123, 16)".
            string actualTypeOfParamList2 = TypeInference.GetExpressionTypeName(paramList, true);
            // An argument whose inferred type is not numeric, such as a string, is passed through
            // System.Convert.ToInt64 first, so that an integral Convert.ToString(value, base)
            // overload applies.
            if (TypeInference.IsNumericType(actualTypeOfParamList2) == false)
            {
                paramList = "System.Convert.ToInt64(" + paramList + ")";
            }

            string paramList2 = paramList + ", 16";
            // For example, "Microsoft.VisualBasic.Conversion.Hex(255)" becomes
            // "System.Convert.ToString(255, 16).ToUpper()", which yields "FF".
            StringFunctions.ReplaceAt(ref newCode, functionOpenParen + 1, paramListCloseParen - functionOpenParen - 1, paramList2);
            // The name is replaced last because it lies left of both earlier edits, so its offset
            // has not moved.
            StringFunctions.ReplaceAt(ref newCode, indexOfFunction, "Microsoft.VisualBasic.Conversion.Hex".Length, "System.Convert.ToString");
        }
    }

    /// <summary>
    /// Turns each fully qualified Oct call into System.Convert.ToString with base 8, scanning from
    /// the end of the string. Unlike Hex, no upper-casing is added, since octal digits contain no
    /// letters.
    /// </summary>
    private static void ConvertVBConversionOct(ref string newCode)
    {
        if (newCode.IndexOf('(') == -1)
        {
            return;
        }

        if (newCode.IndexOf('.') == -1)
        {
            return;
        }

        if (!StringFunctions.HasWordOfLength(newCode, "Oct".Length))
        {
            return;
        }

        int indexOfFunction = newCode.Length;
        while (indexOfFunction > 0 && (indexOfFunction = Extensions.LastIndexOfOrdinal(newCode, "Microsoft.VisualBasic.Conversion.Oct(", indexOfFunction - 1)) > -1)
        {
            int functionOpenParen = indexOfFunction + "Microsoft.VisualBasic.Conversion.Oct".Length; // functionOpenParen is the open parenthesis of the function itself.
            int paramListCloseParen = BracketHelper.FindMatchingClose(newCode, functionOpenParen, BracketType.Round);
            string paramList = BracketHelper.GetBracketContents(newCode, functionOpenParen, paramListCloseParen).Trim();

            // We convert "ABC123" to "System.Convert.ToString(ABC123, 8)".
            string actualTypeOfParamList2 = TypeInference.GetExpressionTypeName(paramList, true);
            if (TypeInference.IsNumericType(actualTypeOfParamList2) == false)
            {
                paramList = "System.Convert.ToInt64(" + paramList + ")";
            }

            // For example, "Microsoft.VisualBasic.Conversion.Oct(8)" becomes
            // "System.Convert.ToString(8, 8)", which yields "10". A non-numeric argument is
            // wrapped in System.Convert.ToInt64 first.
            string paramList2 = paramList + ", 8";
            StringFunctions.ReplaceAt(ref newCode, functionOpenParen + 1, paramListCloseParen - functionOpenParen - 1, paramList2);
            StringFunctions.ReplaceAt(ref newCode, indexOfFunction, "Microsoft.VisualBasic.Conversion.Oct".Length, "System.Convert.ToString");
        }
    }

    /// <summary>
    /// Rewrites each fully qualified Int call that has exactly one argument into System.Math.Floor.
    /// Depending on the argument's inferred type and the target language, conversions are added
    /// around the argument inside Floor and around the Floor call.
    /// </summary>
    private static void ConvertVBConversionInt(ref string newCode)
    {
        // "Int(Number)" becomes "System.Math.Floor(Number)" at worst. It becomes a combination of that and another translation if the
        // parameter passed is not an integer.
        if (newCode.IndexOf('(') == -1)
        {
            return;
        }

        if (newCode.IndexOf('.') == -1)
        {
            return;
        }

        if (!StringFunctions.HasWordOfLength(newCode, "Int".Length))
        {
            return;
        }

        int indexOfFunction = -1;
        // Scans forward, each search starting one character past the last match. The rewritten
        // text no longer holds the qualified Int name, so it is not found again.
        while ((indexOfFunction = StringFunctions.IndexOfUnqualifiedWord(newCode, "Microsoft.VisualBasic.Conversion.Int(", indexOfFunction + 1)) > -1)
        {
            int functionOpenParen = newCode.IndexOf('(', indexOfFunction);
            int paramListCloseParen = BracketHelper.FindMatchingClose(newCode, functionOpenParen, BracketType.Round);
            // Without a matching closing parenthesis, the rest of the code is not searched
            // further.
            if (paramListCloseParen <= -1)
            {
                break;
            }

            // Text preceded by the word "new" names a type to construct rather than the function,
            // so it is skipped.
            if (StringFunctions.EndsWithWord(newCode.Substring(0, indexOfFunction).TrimEnd(), "new"))
            {
                continue;
            }

            string paramList = BracketHelper.GetBracketContents(newCode, functionOpenParen, paramListCloseParen).Trim();
            if (paramList.Length > 0)
            {
                // if there's more than one parameter passed in, we don't do our checks
                if (StringFunctions.SplitOutsideBrackets(paramList, ',', false).Length == 1)
                {
                    // get type of the paramlist
                    string actualTypeOfParamList, restOfParamList, restOfResult;
                    // typeToConvertTo wraps the whole Floor call. typeToPutOnOutside is written
                    // around the argument inside Floor. An empty string means no conversion at
                    // that place.
                    string typeToConvertTo = "";
                    string typeToPutOnOutside = "";

                    if (!TypeInference.TryGetExpressionType(paramList, true, out actualTypeOfParamList, out restOfParamList, out restOfResult))
                    {
                        // If we couldn't find a data type, go the safe route.
                        typeToPutOnOutside = "System.Convert.ToDouble";
                        typeToConvertTo = "System.Convert.ToInt32";
                    }
                    else
                    {
                        PrimitiveType actualType = TypeInference.GetDataType(actualTypeOfParamList);
                        // A Decimal argument is passed to Floor unchanged for C# and C++. For Java
                        // it is cast to double inside Floor, and the result is cast to
                        // java.math.BigDecimal.
                        if (actualType == PrimitiveType.Decimal)
                        {
                            if (App.TargetLanguage == CodeLanguage.JavaCode)
                            {
                                typeToPutOnOutside = "(double)";
                                typeToConvertTo = "(java.math.BigDecimal)";
                            }
                        }
                        // A double is already what we need. It doesn't get changed.
                        else if (actualType != PrimitiveType.Double)
                        {
                            PrimitiveType typeToConvertTheMethodTo;
                            PrimitiveType typeToConvertTheParamListTo;

                            // The switch picks two types. typeToConvertTheMethodTo is the type the
                            // argument becomes before Floor, and typeToConvertTheParamListTo is
                            // the type the Floor result becomes. PrimitiveType.None means no
                            // conversion at that place.
                            switch (actualType)
                            {
                                // For signed integers, the Floor result is converted back to the
                                // argument's own type. C# and C++ also make the argument a Double
                                // first; Java leaves the argument as it is.
                                case PrimitiveType.Int:
                                case PrimitiveType.Long:
                                case PrimitiveType.Short:
                                    if (App.TargetLanguage == CodeLanguage.JavaCode)
                                    {
                                        typeToConvertTheMethodTo = PrimitiveType.None;
                                    }
                                    else
                                    {
                                        typeToConvertTheMethodTo = PrimitiveType.Double;
                                    }
                                    typeToConvertTheParamListTo = actualType;
                                    break;
                                case PrimitiveType.Float:
                                    typeToConvertTheMethodTo = PrimitiveType.None;
                                    typeToConvertTheParamListTo = actualType;
                                    break;
                                // Byte and SByte results are converted to Short rather than to
                                // their own type.
                                case PrimitiveType.Byte:
                                case PrimitiveType.SByte:
                                    if (App.TargetLanguage == CodeLanguage.JavaCode)
                                    {
                                        typeToConvertTheMethodTo = PrimitiveType.None;
                                    }
                                    else
                                    {
                                        typeToConvertTheMethodTo = PrimitiveType.Double;
                                    }
                                    typeToConvertTheParamListTo = PrimitiveType.Short;
                                    break;
                                // Each unsigned result is converted to the next wider signed type:
                                // UnsignedShort to Int here, UnsignedInt to Long and UnsignedLong
                                // to Decimal below.
                                case PrimitiveType.UnsignedShort:
                                    if (App.TargetLanguage == CodeLanguage.JavaCode)
                                    {
                                        typeToConvertTheMethodTo = PrimitiveType.None;
                                    }
                                    else
                                    {
                                        typeToConvertTheMethodTo = PrimitiveType.Double;
                                    }
                                    typeToConvertTheParamListTo = PrimitiveType.Int;
                                    break;
                                case PrimitiveType.UnsignedInt:
                                    if (App.TargetLanguage == CodeLanguage.JavaCode)
                                    {
                                        typeToConvertTheMethodTo = PrimitiveType.None;
                                    }
                                    else
                                    {
                                        typeToConvertTheMethodTo = PrimitiveType.Double;
                                    }
                                    typeToConvertTheParamListTo = PrimitiveType.Long;
                                    break;
                                case PrimitiveType.UnsignedLong:
                                    if (App.TargetLanguage == CodeLanguage.JavaCode)
                                    {
                                        typeToConvertTheMethodTo = PrimitiveType.None;
                                    }
                                    else
                                    {
                                        typeToConvertTheMethodTo = PrimitiveType.Double;
                                    }
                                    typeToConvertTheParamListTo = PrimitiveType.Decimal;
                                    break;
                                // A String argument becomes Double before Floor, and the result is
                                // left as Floor returns it. An Object argument becomes Double, and
                                // its result is converted to Int.
                                case PrimitiveType.String:
                                    typeToConvertTheMethodTo = PrimitiveType.Double;
                                    typeToConvertTheParamListTo = PrimitiveType.None;
                                    break;
                                case PrimitiveType.Object:
                                    typeToConvertTheMethodTo = PrimitiveType.Double;
                                    typeToConvertTheParamListTo = PrimitiveType.Int;
                                    break;
                                // Any other inferred type only has its argument made Double.
                                default:
                                    typeToConvertTheMethodTo = PrimitiveType.Double;
                                    typeToConvertTheParamListTo = PrimitiveType.None;
                                    break;
                            }

                            // How the argument conversion is written: Java always gets a
                            // parenthesized cast built from TypeInference.GetTypeName. Other
                            // targets get such a cast, as safe_cast<...> for C++, only when a
                            // numeric type goes to Double. A non-numeric type such as String uses
                            // the method text from LineConversion.GetConvertMethod.
                            if (typeToConvertTheMethodTo != PrimitiveType.None)
                            {
                                if (App.TargetLanguage == CodeLanguage.JavaCode)
                                {
                                    typeToPutOnOutside = "(" + TypeInference.GetTypeName(typeToConvertTheMethodTo) + ")";
                                }
                                else if (typeToConvertTheMethodTo == PrimitiveType.Double &&
                                    TypeInference.IsNumericType(actualType))
                                {
                                    if (App.TargetLanguage == CodeLanguage.CPlusCode)
                                    {
                                        typeToPutOnOutside = "safe_cast<" + TypeInference.GetTypeName(typeToConvertTheMethodTo) + ">";
                                    }
                                    else
                                    {
                                        typeToPutOnOutside = "(" + TypeInference.GetTypeName(typeToConvertTheMethodTo) + ")";
                                    }
                                }
                                else
                                {
                                    typeToPutOnOutside = LineConversion.GetConvertMethod(typeToConvertTheMethodTo);
                                }
                            }
                            // The result conversion is a parenthesized cast for Java and a Convert
                            // method from LineConversion.GetConvertMethod for other targets. Both
                            // are later completed by the "(System.Math.Floor" name replacement.
                            if (typeToConvertTheParamListTo != PrimitiveType.None)
                            {
                                if (App.TargetLanguage == CodeLanguage.JavaCode)
                                {
                                    typeToConvertTo = "(" + TypeInference.GetTypeName(typeToConvertTheParamListTo) + ")";
                                }
                                else
                                {
                                    typeToConvertTo = LineConversion.GetConvertMethod(typeToConvertTheParamListTo);
                                }
                            }
                        }
                    }

                    // This ')' closes the conversion that the name replacement opens with
                    // typeToConvertTo plus "(". It is inserted at the offset of the call's closing
                    // parenthesis, so paramListCloseParen now points at the new ')' and still
                    // bounds the argument text used next.
                    if (typeToConvertTo.Length > 0)
                    {
                        // we only need to add the close paren if we convert what it's being cast to
                        newCode = newCode.Insert(paramListCloseParen, ")");
                    }

                    // we convert paramList first, so that we don't have to worry about adding the overall type.
                    if (typeToPutOnOutside.Length > 0)
                    {
                        // A cast that starts with "(" goes directly before the argument, as
                        // "(double)x". When IsArrayDeclarationWithoutPointerInitialization returns
                        // true for the argument, the argument is parenthesized as well. A
                        // method-style conversion always gets its own parentheses.
                        if (Extensions.StartsWith(typeToPutOnOutside, '('))
                        {
                            if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(paramList))
                            {
                                StringFunctions.ReplaceAt(ref newCode, functionOpenParen + 1, paramListCloseParen - functionOpenParen - 1,
                                    typeToPutOnOutside + "(" + paramList + ")");
                            }
                            else
                            {
                                StringFunctions.ReplaceAt(ref newCode, functionOpenParen + 1, paramListCloseParen - functionOpenParen - 1,
                                    typeToPutOnOutside + paramList);
                            }
                        }
                        else
                        {
                            StringFunctions.ReplaceAt(ref newCode, functionOpenParen + 1, paramListCloseParen - functionOpenParen - 1,
                                typeToPutOnOutside + "(" + paramList + ")");
                        }
                    }

                    // now we modify the name of the function
                    if (typeToConvertTo.Length > 0)
                    {
                        // The name is replaced last because it lies left of both earlier edits.
                        // For an Int argument x in C#, the result has the form
                        // "Conv(System.Math.Floor((double)x))", where Conv is the GetConvertMethod
                        // text for Int.
                        StringFunctions.ReplaceAt(ref newCode, indexOfFunction, "Microsoft.VisualBasic.Conversion.Int".Length,
                            typeToConvertTo + "(System.Math.Floor");
                    }
                    else
                    {
                        // Without a result conversion only the name changes. A Double argument d
                        // gives "System.Math.Floor(d)".
                        StringFunctions.ReplaceAt(ref newCode, indexOfFunction, "Microsoft.VisualBasic.Conversion.Int".Length,
                            "System.Math.Floor");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Replaces only the qualified name with an int cast and keeps the argument's parentheses.
    /// "Microsoft.VisualBasic.Conversion.Fix(x)" becomes "(int)(x)", or "safe_cast&lt;int&gt;(x)"
    /// for C++. Calls with no argument or with several arguments are left as written.
    /// </summary>
    private static void ConvertVBConversionFix(ref string newCode)
    {
        // "Fix(Number)" becomes "safe_cast<int>(Number)" or "(int)(Number)".
        if (newCode.IndexOf('(') == -1)
        {
            return;
        }

        if (newCode.IndexOf('.') == -1)
        {
            return;
        }

        if (!StringFunctions.HasWordOfLength(newCode, "Fix".Length))
        {
            return;
        }

        int indexOfFunction = -1;
        // Scans forward. After a replacement, the next search starts inside the inserted cast
        // text, which does not contain the qualified name.
        while ((indexOfFunction = StringFunctions.IndexOfUnqualifiedWord(newCode, "Microsoft.VisualBasic.Conversion.Fix(", indexOfFunction + 1)) > -1)
        {
            int functionOpenParen = newCode.IndexOf('(', indexOfFunction);
            int paramListCloseParen = BracketHelper.FindMatchingClose(newCode, functionOpenParen, BracketType.Round);
            if (paramListCloseParen <= -1)
            {
                // With no matching closing parenthesis, the rest of the code is not searched.
                break;
            }

            string paramList = BracketHelper.GetBracketContents(newCode, functionOpenParen, paramListCloseParen).Trim();
            if (paramList.Length > 0)
            {
                // if there's more than one parameter passed in, we don't do our checks
                if (StringFunctions.SplitOutsideBrackets(paramList, ',', false).Length == 1)
                {
                    string typeToConvertTo;

                    if (App.TargetLanguage == CodeLanguage.CPlusCode)
                    {
                        typeToConvertTo = "safe_cast<int>";
                    }
                    else
                    {
                        typeToConvertTo = "(int)";
                    }

                    StringFunctions.ReplaceAt(ref newCode, indexOfFunction, "Microsoft.VisualBasic.Conversion.Fix".Length, typeToConvertTo);
                }
            }
        }
    }

    /// <summary>
    /// Fills in the default values of optional parameters of Microsoft.VisualBasic functions.
    /// </summary>
    /// <param name="newCode">The current string being converted.</param>
    /// <param name="skipSubstringFunctions">Whether to skip the InStr and StrComp conversions.</param>
    internal static void ConvertVBFunctionsToCSharpFunctions(ref string newCode, bool skipSubstringFunctions)
    {
        // There is nothing qualified to fill in without a parenthesis, a dot and the word
        // Microsoft. Each class group below is further gated on its own class word.
        if (newCode.IndexOf('(') == -1)
        {
            return;
        }

        if (newCode.IndexOf('.') == -1)
        {
            return;
        }

        if (StringFunctions.IndexOfWordChecked(newCode, "Microsoft", 0, false) == -1)
        {
            return;
        }

        if (StringFunctions.IndexOfWordChecked(newCode, "DateAndTime", 0, false) > -1)
        {
            // DateDiff keeps its three required arguments and gains the first-day-of-week and
            // first-week-of-year defaults. "DateDiff(i, a, b)" becomes "DateDiff(i, a, b,
            // Microsoft.VisualBasic.FirstDayOfWeek.Sunday,
            // Microsoft.VisualBasic.FirstWeekOfYear.Jan1)".
            ConvertParams(ref newCode, "Microsoft.VisualBasic.DateAndTime.DateDiff", 3, new string[] { "Microsoft.VisualBasic.FirstDayOfWeek.Sunday", "Microsoft.VisualBasic.FirstWeekOfYear.Jan1" });
            ConvertParams(ref newCode, "Microsoft.VisualBasic.DateAndTime.DatePart", 2, new string[] { "Microsoft.VisualBasic.FirstDayOfWeek.Sunday", "Microsoft.VisualBasic.FirstWeekOfYear.Jan1" });
            ConvertParams(ref newCode, "Microsoft.VisualBasic.DateAndTime.MonthName", 1, new string[] { "false" });
            ConvertParams(ref newCode, "Microsoft.VisualBasic.DateAndTime.Weekday", 1, new string[] { "Microsoft.VisualBasic.FirstDayOfWeek.Sunday" });
            ConvertParams(ref newCode, "Microsoft.VisualBasic.DateAndTime.WeekdayName", 1, new string[] { "false", "Microsoft.VisualBasic.FirstDayOfWeek.System" });
        }

        if (StringFunctions.IndexOfWordChecked(newCode, "FileSystem", 0, false) > -1)
        {
            // Dir gets its attribute default only when StringFunctions.IndexOf finds neither
            // ".DIR()" nor ".DIR( )" in the code.
            if (StringFunctions.IndexOf(newCode, ".DIR()", 0) == -1 && StringFunctions.IndexOf(newCode, ".DIR( )", 0) == -1)
            {
                ConvertParams(ref newCode, "Microsoft.VisualBasic.FileSystem.Dir", 1, new string[] { "Microsoft.VisualBasic.FileAttribute.Normal" });
            }

            // The reference index 1 marks FileGet's second argument. For targets other than C++,
            // "FileGet(1, x)" becomes "FileGet(1, ref x, -1)".
            ConvertParams(ref newCode, "Microsoft.VisualBasic.FileSystem.FileGet", 2, new string[] { "-1" }, 1);
            // Only the first FileGet call this lookup finds is checked. If it has three arguments
            // and its second argument, with any "ref " removed, is a string expression, ", false"
            // is inserted just before its closing parenthesis. "FileGet(1, ref s, -1)" then
            // becomes "FileGet(1, ref s, -1, false)".
            int indexOfImproperPatternFileGet = StringFunctions.IndexOfUnqualifiedWord(newCode, "Microsoft.VisualBasic.FileSystem.FileGet(", 0, false, true, false);
            if (indexOfImproperPatternFileGet > -1)
            {
                int paramListOpenParen = newCode.IndexOf('(', indexOfImproperPatternFileGet);
                int paramListCloseParen = BracketHelper.FindMatchingClose(newCode, paramListOpenParen, BracketType.Round);
                string paramList = BracketHelper.GetBracketContents(newCode, paramListOpenParen, paramListCloseParen).Trim();
                if (paramList.Length > 0)
                {
                    // With three parameters, a string value also gets the fixed-length flag of "false".
                    string[] splitParamList = StringFunctions.SplitOutsideBrackets(paramList, ',', false);
                    if (splitParamList.Length == 3)
                    {
                        string secondParam = splitParamList[1].Trim();
                        // The "ref " prefix added by ConvertParams is removed before type
                        // inference, so the variable itself is tested.
                        if (StringFunctions.StartsWith(secondParam, "ref "))
                        {
                            secondParam = secondParam.Substring("ref ".Length);
                        }
                        if (TypeInference.IsStringExpression(secondParam))
                        {
                            newCode = newCode.Insert(paramListCloseParen, ", false");
                        }
                    }
                }
            }
            ConvertParams(ref newCode, "Microsoft.VisualBasic.FileSystem.FileGetObject", 2, new string[] { "-1" }, 1);
            ConvertParams(ref newCode, "Microsoft.VisualBasic.FileSystem.FileOpen", 3, new string[] { "Microsoft.VisualBasic.OpenAccess.@Default", "Microsoft.VisualBasic.OpenShare.Default", "-1" });
            ConvertParams(ref newCode, "Microsoft.VisualBasic.FileSystem.FilePut", 2, new string[] { "-1" });
            ConvertParams(ref newCode, "Microsoft.VisualBasic.FileSystem.FilePutObject", 2, new string[] { "-1" });
            // Input has no defaults and a minimumParams of -1. No call is skipped for having too
            // few arguments, the written argument count is kept, and only the second argument
            // gains "ref " where needed. NPV below is handled the same way.
            ConvertParams(ref newCode, "Microsoft.VisualBasic.FileSystem.Input", -1, new string[] { }, 1);
        }

        if (StringFunctions.IndexOfWordChecked(newCode, "Financial", 0, false) > -1)
        {
            // DDB keeps four required arguments and gains the factor default 2.0 as its fifth.
            ConvertParams(ref newCode, "Microsoft.VisualBasic.Financial.DDB", 4, new string[] { "2.0" });
            ConvertParams(ref newCode, "Microsoft.VisualBasic.Financial.FV", 3, new string[] { "0.0", "Microsoft.VisualBasic.DueDate.EndOfPeriod" });
            ConvertParams(ref newCode, "Microsoft.VisualBasic.Financial.IPmt", 4, new string[] { "0.0", "Microsoft.VisualBasic.DueDate.EndOfPeriod" });
            ConvertParams(ref newCode, "Microsoft.VisualBasic.Financial.IRR", 1, new string[] { "0.1" });
            ConvertParams(ref newCode, "Microsoft.VisualBasic.Financial.NPer", 3, new string[] { "0.0", "Microsoft.VisualBasic.DueDate.EndOfPeriod" });
            ConvertParams(ref newCode, "Microsoft.VisualBasic.Financial.NPV", -1, new string[] { }, 1);
            ConvertParams(ref newCode, "Microsoft.VisualBasic.Financial.Pmt", 3, new string[] { "0.0", "Microsoft.VisualBasic.DueDate.EndOfPeriod" });
            ConvertParams(ref newCode, "Microsoft.VisualBasic.Financial.PPmt", 4, new string[] { "0.0", "Microsoft.VisualBasic.DueDate.EndOfPeriod" });
            ConvertParams(ref newCode, "Microsoft.VisualBasic.Financial.PV", 3, new string[] { "0.0", "Microsoft.VisualBasic.DueDate.EndOfPeriod" });
            // Rate takes three required arguments and three defaults, so a three-argument call
            // ends with ", 0.0, Microsoft.VisualBasic.DueDate.EndOfPeriod, 0.1".
            ConvertParams(ref newCode, "Microsoft.VisualBasic.Financial.Rate", 3, new string[] { "0.0", "Microsoft.VisualBasic.DueDate.EndOfPeriod", "0.1" });
        }

        if (StringFunctions.IndexOfWordChecked(newCode, "Interaction", 0, false) > -1)
        {
            ConvertParams(ref newCode, "Microsoft.VisualBasic.Interaction.CreateObject", 1, new string[] { "\"\"" });
            // GetObject has no required arguments, so an empty call is not skipped at
            // ConvertParams' empty-list check.
            ConvertParams(ref newCode, "Microsoft.VisualBasic.Interaction.GetObject", 0, new string[] { "null", "null" });
            ConvertParams(ref newCode, "Microsoft.VisualBasic.Interaction.InputBox", 1, new string[] { "\"\"", "\"\"", "-1", "-1" });
            ConvertParams(ref newCode, "Microsoft.VisualBasic.Interaction.Shell", 1, new string[] { "Microsoft.VisualBasic.AppWinStyle.MinimizedFocus", "false", "-1" });
            ConvertParams(ref newCode, "Microsoft.VisualBasic.Interaction.GetSetting", 3, new string[] { "\"\"" });
            ConvertParams(ref newCode, "Microsoft.VisualBasic.Interaction.DeleteSetting", 1, new string[] { "null", "null" });
        }

        if (StringFunctions.IndexOfWordChecked(newCode, "Strings", 0, false) > -1)
        {
            // LineConversion.CompareMethodExpression supplies the comparison argument shared by
            // Filter, InStrRev, Split, Replace and StrComp.
            ConvertParams(ref newCode, "Microsoft.VisualBasic.Strings.Filter", 2, new string[] { "true", LineConversion.CompareMethodExpression });
            ConvertParams(ref newCode, "Microsoft.VisualBasic.Strings.Format", 1, new string[] { "\"\"" });
            ConvertParams(ref newCode, "Microsoft.VisualBasic.Strings.FormatCurrency", 1, new string[] { "-1", "Microsoft.VisualBasic.TriState.UseDefault", 
                "Microsoft.VisualBasic.TriState.UseDefault", "Microsoft.VisualBasic.TriState.UseDefault" });
            ConvertParams(ref newCode, "Microsoft.VisualBasic.Strings.FormatDateTime", 1, new string[] { "Microsoft.VisualBasic.DateFormat.GeneralDate" });
            ConvertParams(ref newCode, "Microsoft.VisualBasic.Strings.FormatNumber", 1, new string[] { "-1", "Microsoft.VisualBasic.TriState.UseDefault", 
                "Microsoft.VisualBasic.TriState.UseDefault", "Microsoft.VisualBasic.TriState.UseDefault" });
            ConvertParams(ref newCode, "Microsoft.VisualBasic.Strings.FormatPercent", 1, new string[] { "-1", "Microsoft.VisualBasic.TriState.UseDefault", 
                "Microsoft.VisualBasic.TriState.UseDefault", "Microsoft.VisualBasic.TriState.UseDefault" });
            ConvertParams(ref newCode, "Microsoft.VisualBasic.Strings.InStrRev", 2, new string[] { "-1", LineConversion.CompareMethodExpression });
            ConvertParams(ref newCode, "Microsoft.VisualBasic.Strings.Join", 1, new string[] { "\" \"" });
            // Split gains up to three defaults. "Split(s)" becomes "Split(s, \" \", -1, X)", where
            // X is LineConversion.CompareMethodExpression.
            ConvertParams(ref newCode, "Microsoft.VisualBasic.Strings.Split", 1, new string[] { "\" \"", "-1", LineConversion.CompareMethodExpression });
            ConvertParams(ref newCode, "Microsoft.VisualBasic.Strings.StrConv", 2, new string[] { "0" });
            ConvertParams(ref newCode, "Microsoft.VisualBasic.Strings.Replace", 3, new string[] { "1", "-1", LineConversion.CompareMethodExpression });           

            // With skipSubstringFunctions set, InStr and StrComp keep their written argument
            // lists.
            if (!skipSubstringFunctions)
            {
                ConvertVBInStr(ref newCode);
                ConvertParams(ref newCode, "Microsoft.VisualBasic.Strings.StrComp", 2, new string[] { LineConversion.CompareMethodExpression });
            }
        }
    }

    /// <summary>
    /// Adds the match-case comparison to all Microsoft.VisualBasic.Strings.InStr calls that don't already pass a comparison method.
    /// </summary>
    /// <param name="codeToModify">The string we're modifying.</param>
    private static void ConvertVBInStr(ref string codeToModify)
    {
        // Nothing is searched when no word of InStr's length is present.
        if (!StringFunctions.HasWordOfLength(codeToModify, "InStr".Length))
        {
            return;
        }

        int functionToOverloadStart = -1;
        // Scans forward. The length test keeps the next start offset inside the string after a
        // match at its end.
        while (codeToModify.Length > functionToOverloadStart + 1 && 
            (functionToOverloadStart = StringFunctions.IndexOf(codeToModify, "Microsoft.VisualBasic.Strings.InStr(", functionToOverloadStart + 1)) > -1)
        {
            int functionOpenParen = functionToOverloadStart + "Microsoft.VisualBasic.Strings.InStr".Length; // functionOpenParen is the open parenthesis of the function itself.
            string paramList = BracketHelper.GetBracketContents(codeToModify, functionOpenParen, BracketType.Round).Trim();

            // if there's no param list, go back to the top of the while loop
            if (paramList.Length == 0)
            {
                continue;
            }

            // A call with an empty argument list went back to the loop above, so the split here
            // has at least one entry.
            string[] splitParamList = StringFunctions.SplitOutsideBrackets(paramList, ',', false);

            // as long as it doesn't already have the comparison method passed in, we add in matching case string comparisons.
            if (StringFunctions.IndexOf(splitParamList[splitParamList.Length - 1], "CompareMethod.", 0) == -1 && 
                StringFunctions.IndexOf(splitParamList[splitParamList.Length - 1], "vbBinaryCompare", 0) == -1 &&
                StringFunctions.IndexOf(splitParamList[splitParamList.Length - 1], "vbTextCompare", 0) == -1)
            {
                // The comparison is appended as a new last argument. "InStr(s, \"a\")" becomes
                // "InStr(s, \"a\", X)", with X the LineConversion.CompareMethodExpression text.
                // Calls whose last argument already names a compare method are left alone.
                int paramListCloseParen = BracketHelper.FindMatchingClose(codeToModify, functionOpenParen, BracketType.Round);
                string paramList2 = paramList + ", " + LineConversion.CompareMethodExpression;
                StringFunctions.ReplaceAt(ref codeToModify, functionOpenParen + 1, paramListCloseParen - functionOpenParen - 1, paramList2);
            }
        }
    }

    /// <summary>
    /// Rewrites the parameter lists of a function, filling missing and empty optional parameters with their default values.
    /// </summary>
    /// <param name="newCode">The code that we're modifying.</param>
    /// <param name="functionName">The fully qualified function name.</param>
    /// <param name="minimumParams">The number of required parameters.</param>
    /// <param name="defaultValues">The default values of the optional parameters, in order.</param>
    /// <param name="refParamIndex">The index of the parameter that is passed by reference, or -1.</param>
    private static void ConvertParams(ref string newCode, string functionName, int minimumParams, string[] defaultValues, int refParamIndex = -1)
    {
        // Nothing to rewrite without a parenthesis, or when the code is shorter than the qualified
        // name.
        if (newCode.IndexOf('(') == -1)
        {
            return;
        }

        if (newCode.Length < functionName.Length)
        {
            return;
        }

        int functionStart = -1;
        // Scans forward. Each rewrite changes text only inside the call's parentheses, so the next
        // search can start one past the call's start.
        while (newCode.Length > functionStart + 1 && (functionStart = StringFunctions.IndexOf(newCode, functionName + "(", functionStart + 1)) > -1)
        {
            int functionOpenParen = functionStart + functionName.Length;
            string paramList = BracketHelper.GetBracketContents(newCode, functionOpenParen, BracketType.Round).Trim();
            // A call with no arguments is left alone when the function has required arguments.
            if (paramList.Length == 0 && minimumParams > 0)
            {
                continue;
            }

            string[] splitParamList = StringFunctions.SplitOutsideBrackets(paramList, ',', false);
            // A call with fewer arguments than required is also left alone, so a default is never
            // written into a required position.
            if (splitParamList.Length < minimumParams)
            {
                continue;
            }

            int paramCount = splitParamList.Length;
            // With defaults, the rewritten list has exactly minimumParams + defaultValues.Length
            // entries, so written arguments beyond that count are dropped. Without defaults the
            // written count is kept. For InputBox (1 required, 4 defaults), "InputBox(p, t)"
            // becomes "InputBox(p, t, \"\", -1, -1)".
            int totalParams = defaultValues.Length == 0 ? paramCount : minimumParams + defaultValues.Length;

            string newParamList = "";
            for (int i = 0; i < totalParams; i++)
            {
                if (i > 0)
                {
                    newParamList += ", ";
                }

                // An absent argument, or an entry of zero length, takes the default at index i -
                // minimumParams, since the default list starts at the first optional position.
                if (i >= paramCount || splitParamList[i].Length == 0)
                {
                    newParamList += defaultValues[i - minimumParams];
                }
                else if (refParamIndex == i && App.TargetLanguage != CodeLanguage.CPlusCode &&
                    StringFunctions.IndexOfUnqualifiedWord(splitParamList[i], "ref ", 0, false, true, false) == -1)
                {
                    // The reference argument gets "ref " unless the target is C++ or the argument
                    // already contains "ref ".
                    newParamList = newParamList + "ref " + splitParamList[i].Trim();
                }
                else
                {
                    newParamList += splitParamList[i].Trim();
                }
            }

            // The closing parenthesis is located only now, but the code has not changed in this
            // pass, so the offsets computed above still hold.
            int paramListCloseParen = BracketHelper.FindMatchingClose(newCode, functionOpenParen, BracketType.Round);
            StringFunctions.ReplaceAt(ref newCode, functionOpenParen + 1, paramListCloseParen - functionOpenParen - 1, newParamList);
        }
    }

    /// <summary>
    /// Qualifies Microsoft.VisualBasic types, enums and sub-namespaces with the Microsoft.VisualBasic namespace.
    /// </summary>
    /// <param name="newCode">The code that we're modifying.</param>
    /// <param name="namespaceToSkip">A sub-namespace that is not qualified.</param>
    internal static void QualifyVBNamespacesAndTypes(ref string newCode, string namespaceToSkip)
    {
        // Types and optional-data enums are qualified before the sub-namespaces.
        QualifyVBTypes(ref newCode);
        QualifyVBNamespaces(ref newCode, namespaceToSkip);
    }

    private static void QualifyVBNamespaces(ref string newCode, string namespaceToSkip)
    {
        for (int i = 0; i < NamespacesNotToReplace.Count; i++)
        {
            // The sub-namespace the caller passes as namespaceToSkip is left unqualified.
            if (NamespacesNotToReplace[i] == namespaceToSkip)
            {
                continue;
            }

            string namespaceName = NamespacesNotToReplace[i];
            if (!StringFunctions.HasWordOfLength(newCode, namespaceName.Length))
            {
                continue;
            }

            int index = newCode.Length;
            // Scans backward for the name followed by a dot. The next search starts before the
            // replaced text, so the inserted prefix is not searched again.
            while (index > 0 && (index = StringFunctions.LastIndexOfInCode(newCode, namespaceName + ".", index - 1)) > -1)
            {
                // A name that already follows a dot, as in "Microsoft.VisualBasic.FileIO", is part
                // of a longer path and is not prefixed again.
                if (IdentifierHelper.IsPrecededByDot(newCode, index))
                {
                    continue;
                }

                if (index + namespaceName.Length < newCode.Length)
                {
                    char nextChar = StringFunctions.CharAt(newCode, index + namespaceName.Length);
                    if (nextChar == '(' || nextChar == '[')
                    {
                        continue;
                    }
                }

                // When CodeDetailsPass knows the name as an enum, or GlobalVars as a local, class
                // member or field variant, it belongs to the converted program. The break stops
                // every remaining occurrence of this name, and the loop moves on to the next
                // sub-namespace.
                if (CodeDetailsPass.IsEnum(namespaceName) || GlobalVars.IsLocal(namespaceName) || GlobalVars.IsClassMember(namespaceName) || GlobalVars.IsFieldVariant(namespaceName))
                {
                    break;
                }

                // For example, "FileIO.FileSystem" becomes
                // "Microsoft.VisualBasic.FileIO.FileSystem".
                StringFunctions.ReplaceAt(ref newCode, index, namespaceName.Length, "Microsoft.VisualBasic." + namespaceName);
            }
        }
    }

    /// <summary>
    /// Qualifies Microsoft.VisualBasic types and the enums used for optional data with the Microsoft.VisualBasic namespace.
    /// </summary>
    /// <param name="newCode">The code that we're modifying.</param>
    internal static void QualifyVBTypes(ref string newCode)
    {
        // Listed types and attributes are qualified before the optional-data enums.
        QualifyFullyQualifiedTypes(ref newCode);
        QualifyOptionalDataEnums(ref newCode);
    }

    /// <summary>
    /// Qualifies Microsoft.VisualBasic functions, properties and constants with their namespace and class.
    /// </summary>
    /// <param name="newCode">The code that we're modifying.</param>
    /// <param name="withinMethod">Passed on to the check for user-defined members of the same name.</param>
    internal static void QualifyVBMembers(ref string newCode, bool withinMethod)
    {
        // Functions are qualified first, then properties, then constants. Each pass searches for
        // its own list's names.
        QualifyVBFunctions(ref newCode, withinMethod);
        QualifyVBProperties(ref newCode, withinMethod);
        QualifyVBConstants(ref newCode, withinMethod);
    }

    /// <summary>
    /// Expands bare or partly qualified uses of each registered function to its full
    /// Microsoft.VisualBasic path, adding empty parentheses when a function is used without any.
    /// The code is scanned backward for each name.
    /// </summary>
    private static void QualifyVBFunctions(ref string newCode, bool withinMethod)
    {
        for (int i = 0; i < vbFunctions.Count; i++)
        {
            string functionName = vbFunctions[i].Name;
            // A name that appears as "<name> In " is skipped entirely on this line.
            if (!StringFunctions.HasWordOfLength(newCode, functionName.Length) || StringFunctions.IndexOfUnqualifiedWord(newCode, functionName + " In ", 0) > -1)
            {
                continue;
            }

            int index = newCode.Length;
            // Scans backward, so replacing an occurrence, which lengthens the text at and after
            // it, does not disturb the occurrences still to be visited.
            while (index > 0 && (index = StringFunctions.LastIndexOfInCode(newCode, functionName, index - 1)) > -1)
            {
                int replaceStart;
                int qualifierIndex;
                string qualifier;
                if (IdentifierHelper.IsPrecededByDot(newCode, index, out qualifierIndex))
                {
                    // For a dotted use, GlobalMembers.GetLastExpression returns the whole
                    // expression in front of the dot. It is compared with the full class path and
                    // later with the accepted short forms.
                    qualifier = GlobalMembers.GetLastExpression(newCode, qualifierIndex);
                    // A use already qualified with the full path, compared ignoring case, is left
                    // as it is.
                    if (StringFunctions.EqualsIgnoreCase(qualifier, vbFunctions[i].FullNamespace))
                    {
                        continue;
                    }
                    // The replacement starts at the qualifier, so the qualifier is swapped out
                    // together with the name.
                    replaceStart = Extensions.LastIndexOfOrdinal(newCode, qualifier, index - 1);
                }
                else
                {
                    // An unqualified name that is a local, class member, field or field variant in
                    // GlobalVars is the program's own member and is left unchanged.
                    if (GlobalVars.IsLocal(functionName) || GlobalVars.IsClassMember(functionName) || GlobalVars.IsField(functionName) || GlobalVars.IsFieldVariant(functionName))
                    {
                        continue;
                    }
                    replaceStart = index;
                    qualifier = "";
                }

                // A "Mid" at the start of a line is the Mid statement, not the function.
                if (functionName == "Mid" && (replaceStart == 0 || newCode.Substring(0, replaceStart).Trim().Length == 0))
                {
                    continue;
                }

                // A name spelled in a different case from the list is converted only when a
                // parenthesis follows. "left" used as a plain word is left alone, while "left(s,
                // 2)" becomes "Microsoft.VisualBasic.Strings.Left(s, 2)" in the list's spelling.
                bool followedByParenthesis = StringFunctions.CharAt(newCode, index + functionName.Length) == '(';
                bool caseDiffers = newCode.Substring(index, functionName.Length) != functionName;
                if (caseDiffers && !followedByParenthesis)
                {
                    continue;
                }

                // When MemberReferenceMatcher.ElvaLin_g590 returns true for this occurrence and
                // the function's Signature, the name is left unchanged.
                if (MemberReferenceMatcher.ElvaLin_g590(newCode, index, functionName, qualifier, false, false, withinMethod, CodeOrigin.CustomAssemblyCode, DimConversionTypes.Global, vbFunctions[i].Signature, true, false))
                {
                    continue;
                }

                string replacement;
                // A function used without parentheses gets "()" added. "Command" becomes
                // "Microsoft.VisualBasic.Interaction.Command()".
                if (followedByParenthesis)
                {
                    replacement = vbFunctions[i].FullNamespace + "." + functionName;
                }
                else
                {
                    replacement = vbFunctions[i].FullNamespace + "." + functionName + "()";
                }

                ReplaceQualifiedName(ref newCode, replaceStart, qualifier, vbFunctions[i].ClassName, functionName, replacement);
            }
        }
    }

    private static void QualifyVBConstants(ref string newCode, bool withinMethod)
    {
        // Every constant name starts with "vb", so code without "vb" has nothing to qualify here.
        if (StringFunctions.IndexOf(newCode, "vb") == -1)
        {
            return;
        }

        for (int i = 0; i < vbConstants.Count; i++)
        {
            string constantName = vbConstants[i].Name;
            if (!StringFunctions.HasWordOfLength(newCode, constantName.Length))
            {
                continue;
            }

            int index = newCode.Length;
            // Scans backward for each constant name, as QualifyVBFunctions does for functions.
            while (index > 0 && (index = StringFunctions.LastIndexOfInCode(newCode, constantName, index - 1)) > -1)
            {
                int replaceStart;
                int qualifierIndex;
                string qualifier;
                if (IdentifierHelper.IsPrecededByDot(newCode, index, out qualifierIndex))
                {
                    qualifier = GlobalMembers.GetLastExpression(newCode, qualifierIndex);
                    if (StringFunctions.EqualsIgnoreCase(qualifier, vbConstants[i].FullNamespace))
                    {
                        continue;
                    }
                    replaceStart = Extensions.LastIndexOfOrdinal(newCode, qualifier, index - 1);
                }
                else
                {
                    // Unlike the function pass, parameters and parenthesized lambda parameters
                    // with the constant's name also count as the program's own names.
                    if (GlobalVars.IsLocal(constantName) || GlobalVars.IsParameter(constantName) || GlobalVars.IsClassMember(constantName) ||
                        GlobalVars.IsFieldVariant(constantName) || IsLambdaParameter(newCode, constantName))
                    {
                        continue;
                    }
                    replaceStart = index;
                    qualifier = "";
                }

                // When the whole code string is the constant's name, ignoring case, it is replaced
                // outright, without the ElvaLin_g590 check. "vbCrLf" becomes
                // "Microsoft.VisualBasic.Constants.vbCrLf". That occurrence was at offset 0, so
                // the loop then ends.
                if (StringFunctions.EqualsIgnoreCase(newCode, constantName))
                {
                    newCode = vbConstants[i].FullNamespace + "." + constantName;
                }
                else if (!MemberReferenceMatcher.ElvaLin_g590(newCode, index, constantName, qualifier, true, false, withinMethod, CodeOrigin.CustomAssemblyCode, DimConversionTypes.Global, null, true, false))
                {
                    // Constants pass true as the fifth ElvaLin_g590 argument and null as the
                    // signature, where functions pass false and their Signature.
                    ReplaceQualifiedName(ref newCode, replaceStart, qualifier, vbConstants[i].ClassName, constantName, vbConstants[i].FullNamespace + "." + constantName);
                }
            }
        }
    }

    /// <summary>
    /// Checks whether a name is a parameter of a lambda expression in the code.
    /// </summary>
    private static bool IsLambdaParameter(string newCode, string name)
    {
        // Every "=>" in the whole code string is examined, not only the one nearest the name. Only
        // parenthesized parameter lists are read, so "x => x" without parentheses is never
        // reported.
        int arrowIndex = -1;
        while ((arrowIndex = StringFunctions.IndexOf(newCode, "=>", arrowIndex + 1)) > -1)
        {
            if (arrowIndex > 0 && StringFunctions.PreviousNonWhitespaceChar(newCode, arrowIndex - 1) == ')')
            {
                // PreviousNonWhitespaceChar confirmed that ')' is the last non-blank character
                // before the arrow, so this finds that parenthesis.
                int closeParen = newCode.LastIndexOf(')', arrowIndex - 1);
                int openParen = BracketHelper.FindMatchingOpen(newCode, closeParen, BracketType.Round);
                if (openParen > -1)
                {
                    string paramList = BracketHelper.GetBracketContents(newCode, openParen, closeParen).Trim();
                    if (paramList.Length > 0)
                    {
                        // Each parameter entry must equal the name ignoring case, so a typed entry
                        // such as "int vbCr" does not match "vbCr".
                        foreach (string parameter in StringFunctions.SplitOutsideBrackets(paramList, ',', false))
                        {
                            if (StringFunctions.EqualsIgnoreCase(parameter, name))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Expands bare or partly qualified uses of the ControlChars and DateAndTime properties to
    /// their full path. It combines the "In" check of the function pass with the parameter and
    /// lambda checks of the constant pass.
    /// </summary>
    private static void QualifyVBProperties(ref string newCode, bool withinMethod)
    {
        for (int i = 0; i < vbProperties.Count; i++)
        {
            string propertyName = vbProperties[i].Name;
            if (!StringFunctions.HasWordOfLength(newCode, propertyName.Length) || StringFunctions.IndexOfUnqualifiedWord(newCode, propertyName + " In ", 0) > -1)
            {
                continue;
            }

            int index = newCode.Length;
            while (index > 0 && (index = StringFunctions.LastIndexOfInCode(newCode, propertyName, index - 1)) > -1)
            {
                int replaceStart;
                int qualifierIndex;
                string qualifier;
                if (IdentifierHelper.IsPrecededByDot(newCode, index, out qualifierIndex))
                {
                    qualifier = GlobalMembers.GetLastExpression(newCode, qualifierIndex);
                    if (StringFunctions.EqualsIgnoreCase(qualifier, vbProperties[i].FullNamespace))
                    {
                        continue;
                    }
                    replaceStart = Extensions.LastIndexOfOrdinal(newCode, qualifier, index - 1);
                }
                else
                {
                    if (GlobalVars.IsLocal(propertyName) || GlobalVars.IsParameter(propertyName) || GlobalVars.IsClassMember(propertyName) ||
                        GlobalVars.IsFieldVariant(propertyName) || IsLambdaParameter(newCode, propertyName))
                    {
                        continue;
                    }
                    replaceStart = index;
                    qualifier = "";
                }

                // A code string that is only the property name, ignoring case, is replaced
                // outright. "Now" becomes "Microsoft.VisualBasic.DateAndTime.Now".
                if (StringFunctions.EqualsIgnoreCase(newCode, propertyName))
                {
                    newCode = vbProperties[i].FullNamespace + "." + propertyName;
                }
                else if (!MemberReferenceMatcher.ElvaLin_g590(newCode, index, propertyName, qualifier, false, false, withinMethod, CodeOrigin.CustomAssemblyCode, DimConversionTypes.Global, vbProperties[i].Signature, true, false))
                {
                    ReplaceQualifiedName(ref newCode, replaceStart, qualifier, vbProperties[i].ClassName, propertyName, vbProperties[i].FullNamespace + "." + propertyName);
                }
            }
        }
    }

    /// <summary>
    /// Replaces a name, together with a qualifier that refers to Microsoft.VisualBasic or its class, with the fully qualified name.
    /// </summary>
    private static void ReplaceQualifiedName(ref string newCode, int replaceStart, string qualifier, string className, string name, string replacement)
    {
        // Without a qualifier, only the name's own characters are replaced.
        if (qualifier.Length == 0)
        {
            StringFunctions.ReplaceAt(ref newCode, replaceStart, name.Length, replacement);
            return;
        }

        // The qualifier is replaced together with the name only when it is Microsoft.VisualBasic,
        // VisualBasic, the member's class, or VisualBasic plus the class, compared ignoring case.
        // Any other qualifier, such as an object variable, leaves the text unchanged. The span
        // assumes one dot directly between qualifier and name: in "Strings.Left(s)" the 12
        // characters "Strings.Left" become "Microsoft.VisualBasic.Strings.Left".
        if (StringFunctions.EqualsIgnoreCase(qualifier, "Microsoft.VisualBasic") || StringFunctions.EqualsIgnoreCase(qualifier, className) ||
            StringFunctions.EqualsIgnoreCase(qualifier, "VisualBasic." + className) || StringFunctions.EqualsIgnoreCase(qualifier, "VisualBasic"))
        {
            StringFunctions.ReplaceAt(ref newCode, replaceStart, qualifier.Length + 1 + name.Length, replacement);
        }
    }

    /// <summary>
    /// Prefixes bare uses of the optional-data enum names, scanning backward for each name.
    /// </summary>
    private static void QualifyOptionalDataEnums(ref string newCode)
    {
        for (int i = 0; i < EnumsUsedForOptionalData.Count; i++)
        {
            string enumName = EnumsUsedForOptionalData[i];
            if (!StringFunctions.HasWordOfLength(newCode, enumName.Length))
            {
                continue;
            }

            int index = newCode.Length;
            while (index > 0 && (index = StringFunctions.LastIndexOfInCode(newCode, enumName, index - 1)) > -1)
            {
                if (IdentifierHelper.IsPrecededByDot(newCode, index))
                {
                    continue;
                }

                // A name followed by '(' or '[' is a call or an indexer, not the enum type, and is
                // skipped.
                if (index + enumName.Length < newCode.Length)
                {
                    char nextChar = StringFunctions.CharAt(newCode, index + enumName.Length);
                    if (nextChar == '(' || nextChar == '[')
                    {
                        continue;
                    }
                }

                // A name that the program declares, as an enum or a local, class member or field
                // variant, stops all remaining occurrences of this enum name. The loop moves on to
                // the next enum.
                if (CodeDetailsPass.IsEnum(enumName) || GlobalVars.IsLocal(enumName) || GlobalVars.IsClassMember(enumName) || GlobalVars.IsFieldVariant(enumName))
                {
                    break;
                }

                // For example, "TriState.True" becomes "Microsoft.VisualBasic.TriState.True".
                StringFunctions.ReplaceAt(ref newCode, index, enumName.Length, "Microsoft.VisualBasic." + enumName);
            }
        }
    }

    /// <summary>
    /// Prefixes bare uses of the listed types and attributes, scanning backward for each name.
    /// </summary>
    private static void QualifyFullyQualifiedTypes(ref string newCode)
    {
        for (int i = 0; i < EnumsPassedFullyQualified.Count; i++)
        {
            string typeName = EnumsPassedFullyQualified[i];
            if (!StringFunctions.HasWordOfLength(newCode, typeName.Length))
            {
                continue;
            }

            int index = newCode.Length;
            while (index > 0 && (index = StringFunctions.LastIndexOfInCode(newCode, typeName, index - 1)) > -1)
            {
                if (IdentifierHelper.IsPrecededByDot(newCode, index))
                {
                    continue;
                }

                // An attribute is recognized only when the whole trimmed code starts with "[". An
                // object creation is recognized only when the Keywords.New text directly precedes
                // the name, as in "new VBFixedArray(5)".
                if (index + typeName.Length < newCode.Length)
                {
                    // Calls and indexers are skipped, but attributes and object creations are qualified.
                    char nextChar = StringFunctions.CharAt(newCode, index + typeName.Length);
                    if (nextChar == '[' || (nextChar == '(' && !Extensions.StartsWith(newCode.TrimStart(), '[') &&
                        !StringFunctions.EndsWith(newCode.Substring(0, index).TrimEnd(), Keywords.New)))
                    {
                        continue;
                    }
                }

                if (CodeDetailsPass.IsEnum(typeName) || GlobalVars.IsLocal(typeName) || GlobalVars.IsClassMember(typeName) || GlobalVars.IsFieldVariant(typeName))
                {
                    break;
                }

                // For example, "[VBFixedString(10)]" becomes
                // "[Microsoft.VisualBasic.VBFixedString(10)]".
                StringFunctions.ReplaceAt(ref newCode, index, typeName.Length, "Microsoft.VisualBasic." + typeName);
            }
        }
    }

    /// <summary>
    /// Converts Microsoft.VisualBasic file system functions and members of Microsoft.VisualBasic.FileIO into System.IO calls.
    /// </summary>
    /// <param name="newCode">The code that we're modifying.</param>
    internal static void ConvertVBFileSystemFunctions(ref string newCode)
    {
        // These three flags are computed once from the incoming code, and the steps below test the
        // saved values rather than the edited text.
        bool hasPeriod = newCode.IndexOf('.') > -1;
        // Both the word Microsoft and the text "Microsoft.VisualBasic" must be present.
        bool hasVBNamespace = StringFunctions.IndexOfWordChecked(newCode, "Microsoft", 0, false) > -1 && StringFunctions.IndexOf(newCode, "Microsoft.VisualBasic") > -1;
        bool hasParenthesis = newCode.IndexOf('(') > -1;

        if (hasPeriod && hasVBNamespace && StringFunctions.IndexOfWordChecked(newCode, "SpecialDirectories", 0, false) > -1)
        {
            bool cPlusPlus = App.TargetLanguage == CodeLanguage.CPlusCode;
            // Each SpecialDirectories property becomes a System.IO.Path or
            // Environment.GetFolderPath expression. A C++ target uses "::" in place of ".".
            StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.FileIO.SpecialDirectories.Temp", cPlusPlus ? "System::IO::Path::GetTempPath()" : "System.IO.Path.GetTempPath()", true, false, true);
            StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.FileIO.SpecialDirectories.Desktop", cPlusPlus ? "Environment::GetFolderPath(Environment::SpecialFolder::Desktop)" : "Environment.GetFolderPath(Environment.SpecialFolder.Desktop)", true, false, true);
            StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.FileIO.SpecialDirectories.MyDocuments", cPlusPlus ? "Environment::GetFolderPath(Environment::SpecialFolder::MyDocuments)" : "Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)", true, false, true);
            StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.FileIO.SpecialDirectories.MyMusic", cPlusPlus ? "Environment::GetFolderPath(Environment::SpecialFolder::MyMusic)" : "Environment.GetFolderPath(Environment.SpecialFolder.MyMusic)", true, false, true);
            StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.FileIO.SpecialDirectories.MyPictures", cPlusPlus ? "Environment::GetFolderPath(Environment::SpecialFolder::MyPictures)" : "Environment.GetFolderPath(Environment.SpecialFolder.MyPictures)", true, false, true);
            StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.FileIO.SpecialDirectories.ProgramFiles", cPlusPlus ? "Environment::GetFolderPath(Environment::SpecialFolder::ProgramFiles)" : "Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles)", true, false, true);
            StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.FileIO.SpecialDirectories.Programs", cPlusPlus ? "Environment::GetFolderPath(Environment::SpecialFolder::Programs)" : "Environment.GetFolderPath(Environment.SpecialFolder.Programs)", true, false, true);
        }

        if (hasPeriod && hasVBNamespace && StringFunctions.IndexOfWordChecked(newCode, "FileSystem", 0, false) > -1)
        {
            // Each legacy FileSystem function is passed to
            // DorbevoObjectConversionAssistant.ReplaceFunctionName together with its System.IO
            // replacement and an argument count.
            DorbevoObjectConversionAssistant.ReplaceFunctionName(ref newCode, "Microsoft.VisualBasic.FileSystem.ChDir", "System.IO.Directory.SetCurrentDirectory", 1);
            DorbevoObjectConversionAssistant.ReplaceFunctionName(ref newCode, "Microsoft.VisualBasic.FileSystem.CurDir", "System.IO.Directory.GetCurrentDirectory", 0);
            if (hasParenthesis)
            {
                // Only the first FileCopy call is converted. ", true" is inserted before its
                // closing parenthesis, so System.IO.File.Copy gets its overwrite argument:
                // "FileCopy(a, b)" becomes "System.IO.File.Copy(a, b, true)".
                int fileCopyIndex = StringFunctions.IndexOfUnqualifiedWord(newCode, "Microsoft.VisualBasic.FileSystem.FileCopy(", 0);
                if (fileCopyIndex > -1)
                {
                    int openParen = newCode.IndexOf('(', fileCopyIndex);
                    int closeParen = BracketHelper.FindMatchingClose(newCode, openParen, BracketType.Round);
                    if (closeParen > -1)
                    {
                        newCode = newCode.Insert(closeParen, ", true");
                        // The name is replaced after the insertion, which lies to its right, so
                        // fileCopyIndex is still valid.
                        StringFunctions.ReplaceAt(ref newCode, fileCopyIndex, "Microsoft.VisualBasic.FileSystem.FileCopy".Length, "System.IO.File.Copy");
                    }
                }
            }
            DorbevoObjectConversionAssistant.ReplaceFunctionName(ref newCode, "Microsoft.VisualBasic.FileSystem.FileDateTime", "System.IO.File.GetLastWriteTime", 1);
            if (hasParenthesis)
            {
                // Only the first FileLen call is converted. "FileLen(p)" becomes "(new
                // System.IO.FileInfo(p)).Length".
                int fileLenIndex = StringFunctions.IndexOfUnqualifiedWord(newCode, "Microsoft.VisualBasic.FileSystem.FileLen(", 0);
                if (fileLenIndex > -1)
                {
                    int openParen = newCode.IndexOf('(', fileLenIndex);
                    int closeParen = BracketHelper.FindMatchingClose(newCode, openParen, BracketType.Round);
                    if (closeParen > -1)
                    {
                        string paramList = BracketHelper.GetBracketContents(newCode, openParen, closeParen).Trim();
                        StringFunctions.ReplaceAt(ref newCode, fileLenIndex, 1 + closeParen - fileLenIndex, "(new System.IO.FileInfo(" + paramList + ")).Length");
                    }
                }
            }
            // Kill accepts wildcards, which File.Delete does not.
            if (newCode.IndexOf('*') == -1 && newCode.IndexOf('?') == -1)
            {
                // The wildcard test looks at the whole line, so a '*' or '?' anywhere, including a
                // multiplication, leaves Kill unconverted.
                DorbevoObjectConversionAssistant.ReplaceFunctionName(ref newCode, "Microsoft.VisualBasic.FileSystem.Kill", "System.IO.File.Delete", 1);
            }
            DorbevoObjectConversionAssistant.ReplaceFunctionName(ref newCode, "Microsoft.VisualBasic.FileSystem.MkDir", "System.IO.Directory.CreateDirectory", 1);
            // RmDir becomes System.IO.Directory.Delete with its single path argument.
            DorbevoObjectConversionAssistant.ReplaceFunctionName(ref newCode, "Microsoft.VisualBasic.FileSystem.RmDir", "System.IO.Directory.Delete", 1);
        }

        // Holds when TypeInference.TypeNamesMatch reports that the short name FileSystem matches
        // the FileIO.FileSystem type. The "FileSystem.<member>" forms are converted only then.
        bool fileSystemIsImported = hasPeriod && TypeInference.TypeNamesMatch("FileSystem", "Microsoft.VisualBasic.FileIO.FileSystem");

        // Each call converts one FileIO.FileSystem member in its qualified, imported and bare
        // forms. The trailing numbers are the argument counts tried.
        ConvertFileIOFileSystemMember(ref newCode, "CombinePath", "System.IO.Path.Combine", hasParenthesis, hasPeriod, hasVBNamespace, fileSystemIsImported, 2);
        ConvertFileIOFileSystemMember(ref newCode, "CopyFile", "System.IO.File.Copy", hasParenthesis, hasPeriod, hasVBNamespace, fileSystemIsImported, 2, 3);
        ConvertFileIOFileSystemMember(ref newCode, "CreateDirectory", "System.IO.Directory.CreateDirectory", hasParenthesis, hasPeriod, hasVBNamespace, fileSystemIsImported, 1);

        // CurrentDirectory is a property, so DorbevoObjectConversionAssistant.ConvertPropertyCalls
        // receives both a setter, SetCurrentDirectory, and a getter, GetCurrentDirectory.
        if (StringFunctions.IndexOfWordChecked(newCode, "CurrentDirectory", 0, false) > -1)
        {
            if (hasPeriod && StringFunctions.IndexOfWordChecked(newCode, "FileSystem", 0, false) > -1)
            {
                if (hasVBNamespace)
                {
                    DorbevoObjectConversionAssistant.ConvertPropertyCalls(ref newCode, "", "Microsoft.VisualBasic.FileIO.FileSystem.CurrentDirectory", "System.IO.Directory.SetCurrentDirectory", "System.IO.Directory.GetCurrentDirectory", true);
                }
                if (fileSystemIsImported)
                {
                    DorbevoObjectConversionAssistant.ConvertPropertyCalls(ref newCode, "", "FileSystem.CurrentDirectory", "System.IO.Directory.SetCurrentDirectory", "System.IO.Directory.GetCurrentDirectory", true);
                }
            }
            // The bare name is converted only when VbFileSystemGone is set.
            if (VbFileSystemGone)
            {
                DorbevoObjectConversionAssistant.ConvertPropertyCalls(ref newCode, "", "CurrentDirectory", "System.IO.Directory.SetCurrentDirectory", "System.IO.Directory.GetCurrentDirectory", true);
            }
        }

        if (hasPeriod && StringFunctions.IndexOfWordChecked(newCode, "DeleteDirectoryOption", 0, false) > -1)
        {
            // Longer spellings are replaced before the shorter ones they end with.
            // ThrowIfDirectoryNonEmpty becomes false and DeleteAllContents becomes true, the
            // recursive argument of System.IO.Directory.Delete. DeleteDirectory is converted right
            // after with two arguments, giving "System.IO.Directory.Delete(path, flag)".
            StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.FileIO.DeleteDirectoryOption.ThrowIfDirectoryNonEmpty", "false", true, false, true);
            StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.FileIO.DeleteDirectoryOption.DeleteAllContents", "true", true, false, true);
            StringFunctions.ReplaceWord(ref newCode, "FileIO.DeleteDirectoryOption.ThrowIfDirectoryNonEmpty", "false", true, false, true);
            StringFunctions.ReplaceWord(ref newCode, "DeleteDirectoryOption.ThrowIfDirectoryNonEmpty", "false", true, false, true);
            StringFunctions.ReplaceWord(ref newCode, "FileIO.DeleteDirectoryOption.DeleteAllContents", "true", true, false, true);
            StringFunctions.ReplaceWord(ref newCode, "DeleteDirectoryOption.DeleteAllContents", "true", true, false, true);
        }

        ConvertFileIOFileSystemMember(ref newCode, "DeleteDirectory", "System.IO.Directory.Delete", hasParenthesis, hasPeriod, hasVBNamespace, fileSystemIsImported, 2);
        ConvertFileIOFileSystemMember(ref newCode, "DeleteFile", "System.IO.File.Delete", hasParenthesis, hasPeriod, hasVBNamespace, fileSystemIsImported, 1);
        ConvertFileIOFileSystemMember(ref newCode, "DirectoryExists", "System.IO.Directory.Exists", hasParenthesis, hasPeriod, hasVBNamespace, fileSystemIsImported, 1);
        ConvertFileIOFileSystemMember(ref newCode, "FileExists", "System.IO.File.Exists", hasParenthesis, hasPeriod, hasVBNamespace, fileSystemIsImported, 1);
        ConvertFileIOFileSystemMember(ref newCode, "GetDirectoryInfo", "new System.IO.DirectoryInfo", hasParenthesis, hasPeriod, hasVBNamespace, fileSystemIsImported, 1);
        ConvertFileIOFileSystemMember(ref newCode, "GetDriveInfo", "new System.IO.DriveInfo", hasParenthesis, hasPeriod, hasVBNamespace, fileSystemIsImported, 1);
        ConvertFileIOFileSystemMember(ref newCode, "GetFileInfo", "new System.IO.FileInfo", hasParenthesis, hasPeriod, hasVBNamespace, fileSystemIsImported, 1);
        ConvertFileIOFileSystemMember(ref newCode, "GetName", "System.IO.Path.GetFileName", hasParenthesis, hasPeriod, hasVBNamespace, fileSystemIsImported, 1);
        ConvertFileIOFileSystemMember(ref newCode, "GetParentPath", "System.IO.Path.GetDirectoryName", hasParenthesis, hasPeriod, hasVBNamespace, fileSystemIsImported, 1);
        // GetTempFileName passes true instead of hasParenthesis, so it is tried even when the code
        // has no parenthesis.
        ConvertFileIOFileSystemMember(ref newCode, "GetTempFileName", "System.IO.Path.GetTempFileName", true, hasPeriod, hasVBNamespace, fileSystemIsImported, 0);
        ConvertFileIOFileSystemMember(ref newCode, "MoveDirectory", "System.IO.Directory.Move", hasParenthesis, hasPeriod, hasVBNamespace, fileSystemIsImported, 2);
        ConvertFileIOFileSystemMember(ref newCode, "MoveFile", "System.IO.File.Move", hasParenthesis, hasPeriod, hasVBNamespace, fileSystemIsImported, 2);

        if (hasParenthesis)
        {
            int readerIndex = -1;
            // Scans forward through code positions for OpenTextFileReader calls.
            while ((readerIndex = StringFunctions.IndexOfInCode(newCode, "OpenTextFileReader(", readerIndex + 1, false, true, false)) > -1)
            {
                int replaceStart;
                if (IdentifierHelper.IsPrecededByDot(newCode, readerIndex))
                {
                    // The qualifier is the expression that ends just before the dot.
                    string qualifier = GlobalMembers.GetLastExpression(newCode, readerIndex - 1);
                    if (qualifier.Length == 0)
                    {
                        // An empty qualifier ends the reader search on this line entirely.
                        break;
                    }
                    // Only the full FileIO.FileSystem path, or "FileSystem" when the class is
                    // imported, is accepted. Any other receiver is skipped.
                    if (qualifier != "Microsoft.VisualBasic.FileIO.FileSystem" && !(fileSystemIsImported && qualifier == "FileSystem"))
                    {
                        continue;
                    }
                    // The replacement starts at the qualifier, so it is removed along with the
                    // name.
                    replaceStart = Extensions.LastIndexOfOrdinal(newCode, qualifier, readerIndex);
                }
                else
                {
                    // A bare OpenTextFileReader is converted only when VbFileSystemGone is set.
                    if (!VbFileSystemGone)
                    {
                        continue;
                    }
                    replaceStart = readerIndex;
                }

                int openParen = newCode.IndexOf('(', readerIndex);
                int closeParen = BracketHelper.FindMatchingClose(newCode, openParen, BracketType.Round);
                if (closeParen <= -1)
                {
                    continue;
                }

                string paramList = BracketHelper.GetBracketContents(newCode, openParen, closeParen).Trim();
                if (paramList.Length == 0)
                {
                    continue;
                }

                int paramCount = StringFunctions.SplitOutsideBrackets(paramList, ',', false).Length;
                // With one argument, the path is read as UTF-8. With two, the second is the
                // encoding. The trailing true is StreamReader's detectEncodingFromByteOrderMarks.
                // "FileSystem.OpenTextFileReader(p)" becomes "new System.IO.StreamReader(p,
                // System.Text.Encoding.UTF8, true)". Other argument counts are left unconverted.
                if (paramCount == 1)
                {
                    StringFunctions.ReplaceAt(ref newCode, replaceStart, 1 + closeParen - replaceStart, "new System.IO.StreamReader(" + paramList + ", System.Text.Encoding.UTF8, true)");
                }
                else if (paramCount == 2)
                {
                    StringFunctions.ReplaceAt(ref newCode, replaceStart, 1 + closeParen - replaceStart, "new System.IO.StreamReader(" + paramList + ", true)");
                }
            }

            int writerIndex = -1;
            while ((writerIndex = StringFunctions.IndexOfInCode(newCode, "OpenTextFileWriter(", writerIndex + 1, false, true, false)) > -1)
            {
                int replaceStart;
                if (IdentifierHelper.IsPrecededByDot(newCode, writerIndex))
                {
                    string qualifier = GlobalMembers.GetLastExpression(newCode, writerIndex - 1);
                    if (qualifier.Length == 0)
                    {
                        break;
                    }
                    if (qualifier != "Microsoft.VisualBasic.FileIO.FileSystem" && !(fileSystemIsImported && qualifier == "FileSystem"))
                    {
                        continue;
                    }
                    replaceStart = Extensions.LastIndexOfOrdinal(newCode, qualifier, writerIndex);
                }
                else
                {
                    if (!VbFileSystemGone)
                    {
                        continue;
                    }
                    replaceStart = writerIndex;
                }

                int openParen = newCode.IndexOf('(', writerIndex);
                int closeParen = BracketHelper.FindMatchingClose(newCode, openParen, BracketType.Round);
                if (closeParen <= -1)
                {
                    continue;
                }

                string paramList = BracketHelper.GetBracketContents(newCode, openParen, closeParen).Trim();
                if (paramList.Length == 0)
                {
                    continue;
                }

                int paramCount = StringFunctions.SplitOutsideBrackets(paramList, ',', false).Length;
                // Two arguments, file and append, gain UTF-8, matching StreamWriter(string, bool,
                // Encoding). Three arguments already carry an encoding and are passed through.
                // Other counts are left unconverted.
                if (paramCount == 2)
                {
                    StringFunctions.ReplaceAt(ref newCode, replaceStart, 1 + closeParen - replaceStart, "new System.IO.StreamWriter(" + paramList + ", System.Text.Encoding.UTF8)");
                }
                else if (paramCount == 3)
                {
                    StringFunctions.ReplaceAt(ref newCode, replaceStart, 1 + closeParen - replaceStart, "new System.IO.StreamWriter(" + paramList + ")");
                }
            }
        }

        ConvertFileIOFileSystemMember(ref newCode, "ReadAllBytes", "System.IO.File.ReadAllBytes", hasParenthesis, hasPeriod, hasVBNamespace, fileSystemIsImported, 1);
        ConvertFileIOFileSystemMember(ref newCode, "ReadAllText", "System.IO.File.ReadAllText", hasParenthesis, hasPeriod, hasVBNamespace, fileSystemIsImported, 1);
    }

    /// <summary>
    /// Replaces calls to a member of Microsoft.VisualBasic.FileIO.FileSystem, in its qualified, imported and unqualified forms.
    /// </summary>
    private static void ConvertFileIOFileSystemMember(ref string newCode, string memberName, string replacement, bool canConvert,
                                                      bool hasPeriod, bool hasVBNamespace, bool fileSystemIsImported, params int[] parameterCounts)
    {
        // Returns at once when the caller's flag is false or the member name does not appear as a
        // word.
        if (!canConvert || StringFunctions.IndexOfWordChecked(newCode, memberName, 0, false) == -1)
        {
            return;
        }

        // The qualified and imported forms need a dot and the word FileSystem in the code.
        if (hasPeriod && StringFunctions.IndexOfWordChecked(newCode, "FileSystem", 0, false) > -1)
        {
            if (hasVBNamespace)
            {
                // Each listed argument count is tried in turn, so CopyFile is converted whether it
                // is called with two or three arguments.
                foreach (int parameterCount in parameterCounts)
                {
                    DorbevoObjectConversionAssistant.ReplaceFunctionName(ref newCode, "Microsoft.VisualBasic.FileIO.FileSystem." + memberName, replacement, parameterCount);
                }
            }
            if (fileSystemIsImported)
            {
                foreach (int parameterCount in parameterCounts)
                {
                    DorbevoObjectConversionAssistant.ReplaceFunctionName(ref newCode, "FileSystem." + memberName, replacement, parameterCount);
                }
            }
        }

        // The bare member name is converted only when VbFileSystemGone is set.
        if (VbFileSystemGone)
        {
            foreach (int parameterCount in parameterCounts)
            {
                DorbevoObjectConversionAssistant.ReplaceFunctionName(ref newCode, memberName, replacement, parameterCount);
            }
        }
    }

    /// <summary>
    /// Converts Microsoft.VisualBasic.Interaction.Environ calls with a string parameter into System.Environment.GetEnvironmentVariable.
    /// </summary>
    /// <param name="newCode">The code that we're modifying.</param>
    internal static void ConvertVBEnviron(ref string newCode)
    {
        // Returns early when the code has no dot, no parenthesis or no word as long as "Environ".
        if (newCode.IndexOf('.') == -1)
        {
            return;
        }

        if (newCode.IndexOf('(') == -1)
        {
            return;
        }

        if (!StringFunctions.HasWordOfLength(newCode, "Environ".Length))
        {
            return;
        }

        int indexOfFunction = -1;
        // Scans forward; only the qualified name is replaced, so the argument stays as written.
        while (newCode.Length > indexOfFunction + 1 &&
            (indexOfFunction = StringFunctions.IndexOfUnqualifiedWord(newCode, "Microsoft.VisualBasic.Interaction.Environ(", indexOfFunction + 1)) > -1)
        {
            int functionOpenParen = indexOfFunction + "Microsoft.VisualBasic.Interaction.Environ".Length;
            string paramList = BracketHelper.GetBracketContents(newCode, functionOpenParen, BracketType.Round).Trim();
            if (paramList.Length == 0)
            {
                continue;
            }

            // Only a single string argument is converted. Environ with a numeric argument stays a
            // Microsoft.VisualBasic call.
            if (StringFunctions.SplitOutsideBrackets(paramList, ',', false).Length == 1)
            {
                if (TypeInference.IsStringExpression(paramList))
                {
                    StringFunctions.ReplaceAt(ref newCode, indexOfFunction, "Microsoft.VisualBasic.Interaction.Environ".Length, "System.Environment.GetEnvironmentVariable");
                }
            }
        }
    }

    /// <summary>
    /// Turns each fully qualified IIf call with exactly three arguments into a conditional
    /// expression. The two result values are first coerced toward a common type. A call at the very
    /// start of the line is made into the initializer of a new temporary variable.
    /// </summary>
    internal static void ConvertVBIIf(ref string line)
    {
        if (line.IndexOf('.') == -1)
        {
            return;
        }

        if (line.IndexOf('(') == -1)
        {
            return;
        }

        // Saves time when unnecessary:
        if (line.Length < "Microsoft.VisualBasic.Interaction.IIf".Length)
        {
            return;
        }

        int position = -1;
        // Scans forward; a call with an empty or differently sized argument list is left as it is.
        while (line.Length > position + 1 && (position = StringFunctions.IndexOfUnqualifiedWord(line, "Microsoft.VisualBasic.Interaction.IIf(", position + 1)) > -1)
        {
            int argumentStart = position + "Microsoft.VisualBasic.Interaction.IIf".Length;

            string arguments = BracketHelper.GetBracketContents(line, argumentStart, BracketType.Round).Trim();

            if (arguments.Length == 0)
            {
                continue;
            }

            string[] parts = StringFunctions.SplitOutsideBrackets(arguments, ',', false);

            // Only calls with exactly the condition, true value and false value are converted.
            if (parts.Length != 3)
            {
                continue;
            }

            // The closing parenthesis of the IIf call bounds the span that is finally replaced.
            int closing = BracketHelper.FindMatchingClose(line, argumentStart, BracketType.Round);

            bool typesHandled = false;
            // When '=' is the nearest non-blank character before the call, the text to its left is
            // treated as an assignment target, and the target's type drives the coercion of both
            // values.
            if (position > 0 && StringFunctions.PreviousNonWhitespaceChar(line, position - 1) == '=')
            {
                int equalsIndex = line.LastIndexOf('=', position - 1);

                int targetEnd;

                if (line[equalsIndex - 1] != '=' || line[equalsIndex - 1] != '!')
                {
                    targetEnd = equalsIndex - 1;
                }
                else
                {
                    targetEnd = equalsIndex;
                }

                // GlobalMembers.GetLastExpression reads back from just before the '=' to get the
                // whole target expression.
                string target = GlobalMembers.GetLastExpression(line, targetEnd, OperatorPrecedence.None).Trim();

                string typeName, typeModifier, typeSuffix;
                if (TypeInference.TryGetExpressionType(target, false, out typeName, out typeModifier, out typeSuffix))
                {
                    PrimitiveType targetKind = TypeInference.GetDataType(typeName);

                    // An Object target can hold either value, so no coercion is done, typesHandled
                    // stays false, and the fallback below applies.
                    if (targetKind != PrimitiveType.Object)
                    {
                        // The target's full type text, including modifier and suffix, is what each
                        // value is coerced to.
                        string targetType = typeName + typeModifier + typeSuffix;

                        string trueValue = parts[1].Trim();

                        PrimitiveType trueType = TypeInference.GetExpressionDataType(trueValue);

                        // A value of Object type goes through LineRewriter._g1658 with the target
                        // type. Other values go through ConversionTarget.TryCoerce. A value is
                        // replaced only when the call reports a change.
                        if (trueType == PrimitiveType.Object)
                        {
                            int trueStart = 0;

                            int trueLength = trueValue.Length;
                            if (LineRewriter._g1658(ref trueValue, trueValue, targetType, targetKind, ref trueStart, ref trueLength))
                            {
                                parts[1] = trueValue;
                            }
                        }
                        else
                        {
                            bool trueChanged;
                            ConversionTarget trueConverter = new ConversionTarget(targetType, typeModifier, typeSuffix);
                            trueChanged = trueConverter.TryCoerce(ref trueValue, "", false);
                            if (trueChanged)
                            {
                                parts[1] = trueValue;
                            }
                        }

                        // The false value is coerced in the same way as the true value.
                        string falseValue = parts[2].Trim();

                        PrimitiveType falseType = TypeInference.GetExpressionDataType(falseValue);

                        if (falseType == PrimitiveType.Object)
                        {
                            int falseStart = 0;

                            int falseLength = falseValue.Length;
                            if (LineRewriter._g1658(ref falseValue, falseValue, targetType, targetKind, ref falseStart, ref falseLength))
                            {
                                parts[2] = falseValue;
                            }
                        }
                        else
                        {
                            bool falseChanged;
                            ConversionTarget falseConverter = new ConversionTarget(targetType, typeModifier, typeSuffix);
                            falseChanged = falseConverter.TryCoerce(ref falseValue, "", false);
                            if (falseChanged)
                            {
                                parts[2] = falseValue;
                            }
                        }

                        // Set even when neither value changed, so the numeric-and-string fallback
                        // below is skipped.
                        typesHandled = true;
                    }
                }
            }

            // Without a usable assignment target, only the mix of a numeric value and a string
            // value is coerced: the string value is converted to the numeric value's type. Two
            // numbers of different types, or two strings, are left as written.
            if (!typesHandled)
            {
                string trueValue = parts[1].Trim();

                PrimitiveType trueType = TypeInference.GetExpressionDataType(trueValue);

                string falseValue = parts[2].Trim();

                PrimitiveType falseType = TypeInference.GetExpressionDataType(falseValue);

                if (TypeInference.IsNumericType(trueType))
                {
                    if (falseType == PrimitiveType.String)
                    {
                        string keyword = TypeInference.GetTypeName(trueType);
                        string modifier = "";
                        bool changed;
                        ConversionTarget converter = new ConversionTarget(keyword, modifier, "");
                        changed = converter.TryCoerce(ref falseValue, "", false);
                        if (changed)
                        {
                            parts[2] = falseValue;
                        }
                    }
                }
                else if (TypeInference.IsNumericType(falseType))
                {
                    if (trueType == PrimitiveType.String)
                    {
                        string keyword = TypeInference.GetTypeName(falseType);
                        string modifier = "";
                        bool changed;
                        ConversionTarget converter = new ConversionTarget(keyword, modifier, "");
                        changed = converter.TryCoerce(ref trueValue, "", false);
                        if (changed)
                        {
                            parts[1] = trueValue;
                        }
                    }
                }
            }

            // An IIf at the very start of the line has nothing receiving its value. The line
            // becomes its leading whitespace, Keywords.Var, a name from
            // SharedHelpers.NextTempVarName and " = " followed by the trimmed text. Position,
            // argument start and closing parenthesis are then found again, since the prefix moved
            // them.
            if (line.Substring(0, position).Trim().Length == 0)
            {
                line = StringFunctions.GetLeadingWhitespace(line) + Keywords.Var + " " + SharedHelpers.NextTempVarName + " = " + line.TrimStart();
                position = StringFunctions.IndexOfUnqualifiedWord(line, "Microsoft.VisualBasic.Interaction.IIf(", position + 1);
                argumentStart = position + "Microsoft.VisualBasic.Interaction.IIf".Length;
                closing = BracketHelper.FindMatchingClose(line, argumentStart, BracketType.Round);
            }

            // Parentheses are kept unless the conditional forms a whole right-hand side or the
            // only content of an enclosing parenthesis.
            bool addParentheses = true;

            char previous;

            int equalsPosition;

            if (position > 0)
            {
                previous = StringFunctions.PreviousNonWhitespaceChar(line, position - 1);

                if (previous == '=')
                {
                    equalsPosition = line.LastIndexOf('=', position - 1);

                    // An assignment whose call runs to the end of the line, ignoring trailing ';',
                    // needs no parentheses. "x = Microsoft.VisualBasic.Interaction.IIf(a > b, 1,
                    // 2);" becomes "x = a > b ? 1 : 2;". A preceding "==" or "!=" is a comparison
                    // and keeps them: "a == (c ? 1 : 2)".
                    if (equalsPosition > 0 && line[equalsPosition - 1] != '=' && line[equalsPosition - 1] != '!')
                    {
                        if (closing == line.TrimEnd(';').Length - 1)
                        {
                            addParentheses = false;
                        }
                    }
                }
                else if (previous == '(')
                {
                    int openPosition = line.LastIndexOf('(', position - 1);

                    // A call that is the only content of a parenthesis needs none.
                    // "f(Microsoft.VisualBasic.Interaction.IIf(c, 1, 2))" becomes "f(c ? 1 : 2)".
                    // If f had a second argument, the parentheses would be kept.
                    if (BracketHelper.FindMatchingClose(line, openPosition, BracketType.Round) == closing + 1)
                    {
                        addParentheses = false;
                    }
                }
            }

            string replacement;

            // The condition gets its own parentheses when
            // IsArrayDeclarationWithoutPointerInitialization returns true for it.
            if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(parts[0].Trim()))
            {
                replacement = (addParentheses ? "(" : "") + "(" + parts[0].Trim() + ") ? " + parts[1].Trim() + " : " + parts[2].Trim() + (addParentheses ? ")" : "");
            }
            else
            {
                replacement = (addParentheses ? "(" : "") + parts[0].Trim() + " ? " + parts[1].Trim() + " : " + parts[2].Trim() + (addParentheses ? ")" : "");
            }

            // The whole span from the qualified name through the closing parenthesis is replaced,
            // and the search continues one past the call's start.
            StringFunctions.ReplaceAt(ref line, position, 1 + closing - position, replacement);
        }
    }

    /// <summary>
    /// Converts message box results and Microsoft.VisualBasic.Interaction.MsgBox calls into their System.Windows.Forms equivalents.
    /// </summary>
    /// <param name="newCode">The code that we're modifying.</param>
    internal static void ConvertVBMsgBox(ref string newCode)
    {
        // Every pattern handled here is qualified with Microsoft, so code without a dot or that
        // word is left alone.
        if (newCode.IndexOf('.') == -1)
        {
            return;
        }

        if (StringFunctions.IndexOfWordChecked(newCode, "Microsoft", 0, false) == -1)
        {
            return;
        }

        // Each MsgBoxResult member becomes the Windows Forms DialogResult member of the same name.
        if (newCode.Length > "Microsoft.VisualBasic.MsgBoxResult.".Length && StringFunctions.IndexOfWordChecked(newCode, "MsgBoxResult", 0, false) > -1)
        {
            StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.MsgBoxResult.OK", "DialogResult.OK", false);
            StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.MsgBoxResult.Cancel", "DialogResult.Cancel", false);
            StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.MsgBoxResult.Ignore", "DialogResult.Ignore", false);
            StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.MsgBoxResult.Yes", "DialogResult.Yes", false);
            StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.MsgBoxResult.No", "DialogResult.No", false);
            StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.MsgBoxResult.Retry", "DialogResult.Retry", false);
            StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.MsgBoxResult.Abort", "DialogResult.Abort", false);
        }

        // The matching vb result constants are also turned into DialogResult members.
        if (newCode.Length > "Microsoft.VisualBasic.Constants.".Length && StringFunctions.IndexOfWordChecked(newCode, "Constants", 0, false) > -1)
        {
            StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.Constants.vbOK", "DialogResult.OK", false);
            StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.Constants.vbCancel", "DialogResult.Cancel", false);
            StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.Constants.vbIgnore", "DialogResult.Ignore", false);
            StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.Constants.vbYes", "DialogResult.Yes", false);
            StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.Constants.vbNo", "DialogResult.No", false);
            StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.Constants.vbRetry", "DialogResult.Retry", false);
            StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.Constants.vbAbort", "DialogResult.Abort", false);
        }

        // Only the first MsgBox call in the code is converted.
        int indexOfFunction = StringFunctions.IndexOf(newCode, "Microsoft.VisualBasic.Interaction.MsgBox(", 0);
        if (indexOfFunction == -1)
        {
            return;
        }

        int functionOpenParen = newCode.IndexOf('(', indexOfFunction);
        string paramList = BracketHelper.GetBracketContents(newCode, functionOpenParen, BracketType.Round).Trim();
        if (paramList.Length == 0)
        {
            return;
        }

        string[] splitParamList = StringFunctions.SplitOutsideBrackets(paramList, ',', false);
        string prompt = "";
        string title = "";
        string style = "";
        string buttons = "";
        string newParamList = "";
        // MsgBox takes prompt, button style and title, while MessageBox.Show takes text, caption
        // and buttons, so the arguments are reordered. A single argument is passed through
        // unchanged.
        switch (splitParamList.Length)
        {
            case 1:
                newParamList = splitParamList[0];
                break;
            case 2:
                prompt = splitParamList[0].Trim();
                style = splitParamList[1].Trim();
                // LorriVik.cGeneral2.GetResultForMessageBoxType turns the style argument into the
                // buttons text. When it returns an empty string, the call is left unconverted.
                buttons = LorriVik.cGeneral2.GetResultForMessageBoxType(style);
                if (buttons.Length == 0)
                {
                    return;
                }
                // With no title given, the caption is an empty string written in the target
                // language's own form.
                if (App.TargetLanguage == CodeLanguage.CPlusCode)
                {
                    newParamList = prompt + ", String::Empty, " + buttons;
                }
                else if (App.TargetLanguage == CodeLanguage.CSharpCode)
                {
                    newParamList = prompt + ", string.Empty, " + buttons;
                }
                else if (App.TargetLanguage == CodeLanguage.JavaCode)
                {
                    newParamList = prompt + ", \"\", " + buttons;
                }
                break;
            case 3:
                prompt = splitParamList[0].Trim();
                style = splitParamList[1].Trim();
                title = splitParamList[2].Trim();
                if (style.Length > 0)
                {
                    buttons = LorriVik.cGeneral2.GetResultForMessageBoxType(style);
                    if (buttons.Length == 0)
                    {
                        return;
                    }
                    // "MsgBox(\"Hi\", s, \"T\")" becomes
                    // "System.Windows.Forms.MessageBox.Show(\"Hi\", \"T\", B)", where B is the
                    // buttons text for s. An empty style, as in "MsgBox(p, , t)", gives
                    // "MessageBox.Show(p, t)".
                    newParamList = prompt + ", " + title + ", " + buttons;
                }
                else
                {
                    newParamList = prompt + ", " + title;
                }
                break;
        }

        int paramListCloseParen = BracketHelper.FindMatchingClose(newCode, functionOpenParen, BracketType.Round);
        StringFunctions.ReplaceAt(ref newCode, indexOfFunction, 1 + paramListCloseParen - indexOfFunction, "System.Windows.Forms.MessageBox.Show(" + newParamList + ")");
    }

    /// <summary>
    /// Converts a Microsoft.VisualBasic function call into a comparison of its parameter with a value.
    /// </summary>
    /// <param name="newCode">The code that we're modifying.</param>
    /// <param name="functionName">The function name.</param>
    /// <param name="namespaceOfFunction">The class of the function under Microsoft.VisualBasic.</param>
    /// <param name="valueToCompareWith">The value that the parameter is compared with.</param>
    internal static void ConvertVBFunctionToComparison(ref string newCode, string functionName, string namespaceOfFunction, string valueToCompareWith)
    {
        // Each check is a quick exit when a word needed for the qualified name cannot be present.
        if (newCode.IndexOf('(') == -1)
        {
            return;
        }

        if (newCode.IndexOf('.') == -1)
        {
            return;
        }

        if (!StringFunctions.HasWordOfLength(newCode, functionName.Length))
        {
            return;
        }

        if (!StringFunctions.HasWordOfLength(newCode, "Microsoft".Length))
        {
            return;
        }

        if (!StringFunctions.HasWordOfLength(newCode, namespaceOfFunction.Length))
        {
            return;
        }

        string functionNameToCompare = "Microsoft.VisualBasic." + namespaceOfFunction + "." + functionName;
        int indexOfFunction = -1;
        // Scans forward. Calls with an empty argument list are skipped.
        while (newCode.Length > indexOfFunction + 1 &&
            (indexOfFunction = StringFunctions.IndexOfUnqualifiedWord(newCode, functionNameToCompare + "(", indexOfFunction + 1)) > -1)
        {
            int functionOpenParen = indexOfFunction + functionNameToCompare.Length;
            string paramList = BracketHelper.GetBracketContents(newCode, functionOpenParen, BracketType.Round).Trim();
            if (paramList.Length > 0)
            {
                // The whole argument list is compared with the given value. Called with IsNothing,
                // Information and "null", "Microsoft.VisualBasic.Information.IsNothing(x)" becomes
                // "(x == null)".
                string comparison = "(" + paramList + " == " + valueToCompareWith + ")";
                int paramListCloseParen = BracketHelper.FindMatchingClose(newCode, functionOpenParen, BracketType.Round);
                StringFunctions.ReplaceAt(ref newCode, indexOfFunction, 1 + paramListCloseParen - indexOfFunction, comparison);
            }
        }
    }

    /// <summary>
    /// Converts the Microsoft.VisualBasic.DateAndTime.DatePart function into a property of the date.
    /// </summary>
    /// <param name="newCode">The string we are modifying.</param>
    private static void ConvertVBDatePartFunction(ref string newCode)
    {
        // Returns early when the code cannot contain a qualified DatePart call.
        if (newCode.IndexOf('(') == -1)
        {
            return;
        }

        if (newCode.IndexOf('.') == -1)
        {
            return;
        }

        if (!StringFunctions.HasWordOfLength(newCode, "DatePart".Length))
        {
            return;
        }

        int indexOfFunction = newCode.Length;
        // Scans backward, so edits made for one call leave the offsets of calls further left
        // unchanged.
        while (indexOfFunction > 0 && (indexOfFunction = Extensions.LastIndexOfOrdinal(newCode, "Microsoft.VisualBasic.DateAndTime.DatePart(", indexOfFunction - 1)) > -1)
        {
            int functionOpenParen = indexOfFunction + "Microsoft.VisualBasic.DateAndTime.DatePart".Length; // functionOpenParen is the open parenthesis of the function itself.
            string paramList = BracketHelper.GetBracketContents(newCode, functionOpenParen, BracketType.Round).Trim();

            // if there's no param list, go back to the top of the while loop
            if (paramList.Length == 0)
            {
                continue;
            }

            string[] paramSplit = StringFunctions.SplitOutsideBrackets(paramList, ',', false);
            // DatePart takes two to four arguments. Calls outside that range are left alone.
            if (paramSplit.Length < 2 || paramSplit.Length > 4)
            {
                continue;
            }

            // Only proceed if the optional parameters are the defaults of Sunday and Jan1.
            if (paramSplit.Length >= 3 && !StringFunctions.EndsWithWord(paramSplit[2], "FirstDayOfWeek.Sunday", true, false))
            {
                continue;
            }

            // A fourth argument is accepted only when it ends with the word FirstWeekOfYear.Jan1.
            if (paramSplit.Length == 4 && !StringFunctions.EndsWithWord(paramSplit[3], "FirstWeekOfYear.Jan1", true, false))
            {
                continue;
            }

            string datePartToUse = paramSplit[0];
            string functionName = "";
            bool withinQuotes;
            // A quoted interval is compared ignoring case, so "\"yyyy\"" maps to Year. Literals
            // other than these six, such as "\"q\"" or "\"ww\"", leave the call unconverted.
            if (StringFunctions.IsStringLiteral(datePartToUse))
            {
                withinQuotes = true;
                if (StringFunctions.EqualsIgnoreCase(datePartToUse, "\"D\""))
                {
                    functionName = "Day";
                }
                else if (StringFunctions.EqualsIgnoreCase(datePartToUse, "\"H\""))
                {
                    functionName = "Hour";
                }
                else if (StringFunctions.EqualsIgnoreCase(datePartToUse, "\"N\""))
                {
                    functionName = "Minute";
                }
                else if (StringFunctions.EqualsIgnoreCase(datePartToUse, "\"M\""))
                {
                    functionName = "Month";
                }
                else if (StringFunctions.EqualsIgnoreCase(datePartToUse, "\"S\""))
                {
                    functionName = "Second";
                }
                else if (StringFunctions.EqualsIgnoreCase(datePartToUse, "\"YYYY\""))
                {
                    functionName = "Year";
                }
                else
                {
                    continue;
                }
            }
            else
            {
                // A non-literal interval must end with one of these DateInterval words. Any other
                // expression leaves the call unconverted.
                withinQuotes = false;
                if (StringFunctions.EndsWithWord(datePartToUse, "DateInterval.Day", true, false))
                {
                    functionName = "Day";
                }
                else if (StringFunctions.EndsWithWord(datePartToUse, "DateInterval.Hour", true, false))
                {
                    functionName = "Hour";
                }
                else if (StringFunctions.EndsWithWord(datePartToUse, "DateInterval.Minute", true, false))
                {
                    functionName = "Minute";
                }
                else if (StringFunctions.EndsWithWord(datePartToUse, "DateInterval.Month", true, false))
                {
                    functionName = "Month";
                }
                else if (StringFunctions.EndsWithWord(datePartToUse, "DateInterval.Second", true, false))
                {
                    functionName = "Second";
                }
                else if (StringFunctions.EndsWithWord(datePartToUse, "DateInterval.Year", true, false))
                {
                    functionName = "Year";
                }
                else
                {
                    continue;
                }
            }

            string paramToUse = paramSplit[1].Trim();
            int paramListCloseParen = BracketHelper.FindMatchingClose(newCode, functionOpenParen, BracketType.Round);
            // Only a quoted interval leads to a System.Convert.ToDateTime wrap, applied when the
            // date argument's inferred type is not Date. DatePart("yyyy", s) with a string s
            // becomes "System.Convert.ToDateTime(s).Year", and with a Date d it becomes "d.Year".
            if (withinQuotes && TypeInference.GetExpressionDataType(paramToUse) != PrimitiveType.Date)
            {
                StringFunctions.ReplaceAt(ref newCode, indexOfFunction, 1 + paramListCloseParen - indexOfFunction,
                    "System.Convert.ToDateTime(" + paramToUse + ")." + functionName);
            }
            else
            {
                StringFunctions.ReplaceAt(ref newCode, indexOfFunction, 1 + paramListCloseParen - indexOfFunction,
                    paramToUse + "." + functionName);
            }
        }
    }

    /// <summary>
    /// Converts the Microsoft.VisualBasic.DateAndTime.DateAdd function into an Add method call on the date.
    /// </summary>
    /// <param name="newCode">The string we are modifying.</param>
    private static void ConvertVBDateAddFunction(ref string newCode)
    {
        // Returns early when the code cannot contain a qualified DateAdd call.
        if (newCode.IndexOf('(') == -1)
        {
            return;
        }

        if (newCode.IndexOf('.') == -1)
        {
            return;
        }

        if (!StringFunctions.HasWordOfLength(newCode, "DateAdd".Length))
        {
            return;
        }

        int indexOfFunction = newCode.Length;
        // Scans backward, as DatePart does.
        while (indexOfFunction > 0 && (indexOfFunction = Extensions.LastIndexOfOrdinal(newCode, "Microsoft.VisualBasic.DateAndTime.DateAdd(", indexOfFunction - 1)) > -1)
        {
            int functionOpenParen = indexOfFunction + "Microsoft.VisualBasic.DateAndTime.DateAdd".Length; // functionOpenParen is the open parenthesis of the function itself.
            string paramList = BracketHelper.GetBracketContents(newCode, functionOpenParen, BracketType.Round).Trim();

            // if there's no param list, go back to the top of the while loop
            if (paramList.Length == 0)
            {
                continue;
            }

            string[] paramSplit = StringFunctions.SplitOutsideBrackets(paramList, ',', false);

            // if we have more or less than three parameters, this DateAdd function is going to trip our conversion (it's in use wrong)
            if (paramSplit.Length != 3)
            {
                continue;
            }

            // The interval is mapped to a DateTime Add method the same way DatePart maps it to a
            // property, with the same six literals and DateInterval words.
            string datePartToUse = paramSplit[0];
            string functionName = "";
            bool withinQuotes;
            if (StringFunctions.IsStringLiteral(datePartToUse))
            {
                withinQuotes = true;
                if (StringFunctions.EqualsIgnoreCase(datePartToUse, "\"D\""))
                {
                    functionName = "AddDays";
                }
                else if (StringFunctions.EqualsIgnoreCase(datePartToUse, "\"H\""))
                {
                    functionName = "AddHours";
                }
                else if (StringFunctions.EqualsIgnoreCase(datePartToUse, "\"N\""))
                {
                    functionName = "AddMinutes";
                }
                else if (StringFunctions.EqualsIgnoreCase(datePartToUse, "\"M\""))
                {
                    functionName = "AddMonths";
                }
                else if (StringFunctions.EqualsIgnoreCase(datePartToUse, "\"S\""))
                {
                    functionName = "AddSeconds";
                }
                else if (StringFunctions.EqualsIgnoreCase(datePartToUse, "\"YYYY\""))
                {
                    functionName = "AddYears";
                }
                else
                {
                    continue;
                }
            }
            else
            {
                withinQuotes = false;
                if (StringFunctions.EndsWithWord(datePartToUse, "DateInterval.Day", true, false))
                {
                    functionName = "AddDays";
                }
                else if (StringFunctions.EndsWithWord(datePartToUse, "DateInterval.Hour", true, false))
                {
                    functionName = "AddHours";
                }
                else if (StringFunctions.EndsWithWord(datePartToUse, "DateInterval.Minute", true, false))
                {
                    functionName = "AddMinutes";
                }
                else if (StringFunctions.EndsWithWord(datePartToUse, "DateInterval.Month", true, false))
                {
                    functionName = "AddMonths";
                }
                else if (StringFunctions.EndsWithWord(datePartToUse, "DateInterval.Second", true, false))
                {
                    functionName = "AddSeconds";
                }
                else if (StringFunctions.EndsWithWord(datePartToUse, "DateInterval.Year", true, false))
                {
                    functionName = "AddYears";
                }
                else
                {
                    continue;
                }
            }

            string paramToMessWith = paramSplit[1].Trim();
            if (functionName == "AddMonths" || functionName == "AddYears")
            {
                // Cast as an int if necessary (C# only accepts ints for the AddMonths and AddYears functions).
                if (!NumberUtilities.IsIntegerLiteral(paramToMessWith))
                {
                    // "DateAdd(\"m\", n, d)" with a non-literal n becomes "d.AddMonths((int)(n))".
                    // An integer literal such as 3 is passed as it is.
                    paramToMessWith = "(int)(" + paramToMessWith + ")";
                }
            }

            string paramToUse = paramSplit[2].Trim();
            int paramListCloseParen = BracketHelper.FindMatchingClose(newCode, functionOpenParen, BracketType.Round);
            // "DateAdd(\"d\", 1, s)" with a string s becomes
            // "System.Convert.ToDateTime(s).AddDays(1)". A DateInterval interval always uses the
            // date argument directly.
            if (withinQuotes && TypeInference.GetExpressionDataType(paramToUse) != PrimitiveType.Date)
            {
                StringFunctions.ReplaceAt(ref newCode, indexOfFunction, 1 + paramListCloseParen - indexOfFunction,
                    "System.Convert.ToDateTime(" + paramToUse + ")." + functionName + "(" + paramToMessWith + ")");
            }
            else
            {
                StringFunctions.ReplaceAt(ref newCode, indexOfFunction, 1 + paramListCloseParen - indexOfFunction,
                    paramToUse + "." + functionName + "(" + paramToMessWith + ")");
            }
        }
    }

    /// <summary>
    /// Converts the Hex, Oct, Fix, Int and Str functions of Microsoft.VisualBasic.Conversion.
    /// </summary>
    /// <param name="newCode">The string we are modifying.</param>
    internal static void ConvertVBConversionSpecialFunctions(ref string newCode)
    {
        // Each converter below searches only for the fully qualified Conversion name, so the
        // method returns early without the words Microsoft and Conversion.
        if (newCode.IndexOf('(') == -1)
        {
            return;
        }

        if (StringFunctions.IndexOfWordChecked(newCode, "Microsoft", 0, false) == -1)
        {
            return;
        }

        if (StringFunctions.IndexOfWordChecked(newCode, "Conversion", 0, false) == -1)
        {
            return;
        }

        // Hex, Oct, Fix and Int run first. Str is last and becomes a ToString() call on its
        // argument through ConvertVisualBasicFunction.
        ConvertVBConversionHex(ref newCode);
        ConvertVBConversionOct(ref newCode);
        ConvertVBConversionFix(ref newCode);
        ConvertVBConversionInt(ref newCode);
        ConvertVisualBasicFunction(ref newCode, "Str", "Conversion", "ToString()", PrimitiveType.None, "");
    }

    /// <summary>
    /// Converts the functions and properties of Microsoft.VisualBasic.DateAndTime into System.DateTime equivalents.
    /// </summary>
    /// <param name="codeToModify">The current string being converted.</param>
    internal static void ConvertVBDateAndTimeFunctions(ref string codeToModify)
    {
        // Every pattern below is a qualified DateAndTime name, so the method returns early without
        // the words Microsoft and DateAndTime.
        if (codeToModify.IndexOf('.') == -1)
        {
            return;
        }

        if (StringFunctions.IndexOfWordChecked(codeToModify, "Microsoft", 0, false) == -1)
        {
            return;
        }

        if (StringFunctions.IndexOfWordChecked(codeToModify, "DateAndTime", 0, false) == -1)
        {
            return;
        }

        string dateTimeClass = "System.DateTime";
        string convertClass = "System.Convert";
        // DateSerial and the DateTime constructor both take year, month and day in that order, so
        // only the name changes.
        StringFunctions.ReplaceWord(ref codeToModify, "Microsoft.VisualBasic.DateAndTime.DateSerial", "new DateTime", true, false, true);
        // Now and Today go through ReplaceVBConstantWithEscapeCharacter, which first calls
        // LineConversion.RemoveEmptyParentheses at each match.
        ReplaceVBConstantWithEscapeCharacter(ref codeToModify, "Now", "DateAndTime", dateTimeClass + ".Now");
        ReplaceVBConstantWithEscapeCharacter(ref codeToModify, "Today", "DateAndTime", dateTimeClass + ".Today");

        if (codeToModify.IndexOf('(') > -1 && StringFunctions.IndexOfWordChecked(codeToModify, "DateValue", 0, false) > -1)
        {
            int indexOfFunction = -1;
            // ".Date" is inserted after the closing parenthesis before the name is replaced, so
            // indexOfFunction stays valid. "DateValue(s)" becomes "System.DateTime.Parse(s).Date",
            // which keeps only the date part.
            while ((indexOfFunction = StringFunctions.IndexOfUnqualifiedWord(codeToModify, "Microsoft.VisualBasic.DateAndTime.DateValue(", indexOfFunction + 1, false, true, false)) > -1)
            {
                int functionOpenParen = codeToModify.IndexOf('(', indexOfFunction);
                int paramListCloseParen = BracketHelper.FindMatchingClose(codeToModify, functionOpenParen, BracketType.Round);
                if (paramListCloseParen > -1)
                {
                    codeToModify = codeToModify.Insert(paramListCloseParen + 1, ".Date");
                    StringFunctions.ReplaceAt(ref codeToModify, indexOfFunction, "Microsoft.VisualBasic.DateAndTime.DateValue".Length,
                        dateTimeClass + ".Parse");
                }
            }
        }

        // DateAdd and DatePart are converted before the single-property functions below.
        ConvertVBDateAddFunction(ref codeToModify);
        ConvertVBDatePartFunction(ref codeToModify);

        // A Date argument is used directly; any other argument is wrapped in
        // System.Convert.ToDateTime. "Microsoft.VisualBasic.DateAndTime.Year(s)" with a string s
        // becomes "System.Convert.ToDateTime(s).Year".
        ConvertVisualBasicFunction(ref codeToModify, "Year", "DateAndTime", "Year", PrimitiveType.Date, convertClass + ".ToDateTime");
        ConvertVisualBasicFunction(ref codeToModify, "Month", "DateAndTime", "Month", PrimitiveType.Date, convertClass + ".ToDateTime");
        ConvertVisualBasicFunction(ref codeToModify, "Day", "DateAndTime", "Day", PrimitiveType.Date, convertClass + ".ToDateTime");
        ConvertVisualBasicFunction(ref codeToModify, "Hour", "DateAndTime", "Hour", PrimitiveType.Date, convertClass + ".ToDateTime");
        ConvertVisualBasicFunction(ref codeToModify, "Minute", "DateAndTime", "Minute", PrimitiveType.Date, convertClass + ".ToDateTime");
        ConvertVisualBasicFunction(ref codeToModify, "Second", "DateAndTime", "Second", PrimitiveType.Date, convertClass + ".ToDateTime");
    }

    /// <summary>
    /// Converts Microsoft.VisualBasic character constants into escape characters and new line constants into their equivalents.
    /// </summary>
    /// <param name="newCode">The current string being converted.</param>
    /// <param name="substituteNewLineForCrLf">Whether vbCrLf and CrLf become Environment.NewLine instead of "\r\n".</param>
    internal static void ConvertVBConstantsToCSharpConstants(ref string newCode, bool substituteNewLineForCrLf)
    {
        // Empty code is left as it is.
        if (newCode.Length == 0)
        {
            return;
        }

        // Constants and properties are expanded to their full paths first, because
        // ReplaceVBConstantWithEscapeCharacter looks only for
        // "Microsoft.VisualBasic.<class>.<name>". withinMethod is passed as false.
        QualifyVBConstants(ref newCode, false);
        QualifyVBProperties(ref newCode, false);

        // This is for translating vbTab, vbCrLf, etc.
        if (StringFunctions.IndexOfWordChecked(newCode, "ControlChars", 0, false) > -1)
        {                                                      
            // ControlChars members are Char values, so they become character literals here, while
            // the vb string constants further down become string literals.
            ReplaceVBConstantWithEscapeCharacter(ref newCode, "Tab", "ControlChars", "'\\t'");
            ReplaceVBConstantWithEscapeCharacter(ref newCode, "VerticalTab", "ControlChars", "'\\v'");
            ReplaceVBConstantWithEscapeCharacter(ref newCode, "FormFeed", "ControlChars", "'\\f'");
            ReplaceVBConstantWithEscapeCharacter(ref newCode, "Back", "ControlChars", "'\\b'");
            ReplaceVBConstantWithEscapeCharacter(ref newCode, "NullChar", "ControlChars", "'\\0'");
            ReplaceVBConstantWithEscapeCharacter(ref newCode, "Cr", "ControlChars", "'\\r'");
            ReplaceVBConstantWithEscapeCharacter(ref newCode, "Lf", "ControlChars", "'\\n'");
            ReplaceVBConstantWithEscapeCharacter(ref newCode, "Quote", "ControlChars", "\"\"\"\"c");
        }

        // This is for translating (char)9 to '\t'
        if (newCode.IndexOf('(') > -1)
        {
            if (StringFunctions.IndexOfUnqualifiedWord(newCode, "(char)", 0) > -1)
            {
                // Parenthesized casts of a character code are replaced before the bare forms. Each
                // code becomes the character literal whose escape stands for that code.
                StringFunctions.ReplaceWord(ref newCode, "(char)(9)", "'\\t'", true);
                StringFunctions.ReplaceWord(ref newCode, "(char)(11)", "'\\v'", true);
                StringFunctions.ReplaceWord(ref newCode, "(char)(12)", "'\\f'", true);
                StringFunctions.ReplaceWord(ref newCode, "(char)(8)", "'\\b'", true);
                StringFunctions.ReplaceWord(ref newCode, "(char)(0)", "'\\0'", true);
                StringFunctions.ReplaceWord(ref newCode, "(char)(13)", "'\\r'", true);
                StringFunctions.ReplaceWord(ref newCode, "(char)(10)", "'\\n'", true);

                StringFunctions.ReplaceWord(ref newCode, "(char)9", "'\\t'", true);
                StringFunctions.ReplaceWord(ref newCode, "(char)11", "'\\v'", true);
                StringFunctions.ReplaceWord(ref newCode, "(char)12", "'\\f'", true);
                StringFunctions.ReplaceWord(ref newCode, "(char)8", "'\\b'", true);
                StringFunctions.ReplaceWord(ref newCode, "(char)0", "'\\0'", true);
                StringFunctions.ReplaceWord(ref newCode, "(char)13", "'\\r'", true);
                StringFunctions.ReplaceWord(ref newCode, "(char)10", "'\\n'", true);
            }

            // Bare Chr calls with these codes also become character literals.
            if (StringFunctions.IndexOfWordChecked(newCode, "Chr", 0, false) > -1)
            {
                StringFunctions.ReplaceWord(ref newCode, "Chr(9)", "'\\t'", true);
                StringFunctions.ReplaceWord(ref newCode, "Chr(11)", "'\\v'", true);
                StringFunctions.ReplaceWord(ref newCode, "Chr(12)", "'\\f'", true);
                StringFunctions.ReplaceWord(ref newCode, "Chr(8)", "'\\b'", true);
                StringFunctions.ReplaceWord(ref newCode, "Chr(0)", "'\\0'", true);
                StringFunctions.ReplaceWord(ref newCode, "Chr(13)", "'\\r'", true);
                StringFunctions.ReplaceWord(ref newCode, "Chr(10)", "'\\n'", true);
            }

            // The Strings.Chr and fully qualified Chr forms are replaced the same way, each
            // guarded by the words its pattern contains.
            if (newCode.IndexOf('.') > -1 && StringFunctions.IndexOfWordChecked(newCode, "Strings", 0, false) > -1)
            {
                StringFunctions.ReplaceWord(ref newCode, "Strings.Chr(9)", "'\\t'", true);
                StringFunctions.ReplaceWord(ref newCode, "Strings.Chr(11)", "'\\v'", true);
                StringFunctions.ReplaceWord(ref newCode, "Strings.Chr(12)", "'\\f'", true);
                StringFunctions.ReplaceWord(ref newCode, "Strings.Chr(8)", "'\\b'", true);
                StringFunctions.ReplaceWord(ref newCode, "Strings.Chr(0)", "'\\0'", true);
                StringFunctions.ReplaceWord(ref newCode, "Strings.Chr(13)", "'\\r'", true);
                StringFunctions.ReplaceWord(ref newCode, "Strings.Chr(10)", "'\\n'", true);

                if (StringFunctions.IndexOfWordChecked(newCode, "VisualBasic", 0, false) > -1)
                {
                    StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.Strings.Chr(9)", "'\\t'", true);
                    StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.Strings.Chr(11)", "'\\v'", true);
                    StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.Strings.Chr(12)", "'\\f'", true);
                    StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.Strings.Chr(8)", "'\\b'", true);
                    StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.Strings.Chr(0)", "'\\0'", true);
                    StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.Strings.Chr(13)", "'\\r'", true);
                    StringFunctions.ReplaceWord(ref newCode, "Microsoft.VisualBasic.Strings.Chr(10)", "'\\n'", true);
                }
            }

            // This is for translating ('\t').ToString() to "\t".
            if (newCode.IndexOf('.') > -1 && StringFunctions.IndexOfWordChecked(newCode, "ToString", 0, false) > -1)
            {
                // A parenthesized character literal followed by ToString() becomes the matching
                // string literal, so "('\t').ToString()" becomes "\"\t\"".
                StringFunctions.ReplaceWord(ref newCode, "('\\t').ToString()", "\"\\t\"", true);
                StringFunctions.ReplaceWord(ref newCode, "('\\v').ToString()", "\"\\v\"", true);
                StringFunctions.ReplaceWord(ref newCode, "('\\f').ToString()", "\"\\f\"", true);
                StringFunctions.ReplaceWord(ref newCode, "('\\b').ToString()", "\"\\b\"", true);
                StringFunctions.ReplaceWord(ref newCode, "('\\r').ToString()", "\"\\r\"", true);
                StringFunctions.ReplaceWord(ref newCode, "('\\n').ToString()", "\"\\n\"", true);
            }
        }

        // The vb character constants are strings, so they become string literals. vbNullString
        // becomes the Keywords.EmptyString text.
        if (StringFunctions.IndexOfWordChecked(newCode, "Constants", 0, false) > -1)
        {
            ReplaceVBConstantWithEscapeCharacter(ref newCode, "vbTab", "Constants", "\"\\t\"");
            ReplaceVBConstantWithEscapeCharacter(ref newCode, "vbVerticalTab", "Constants", "\"\\v\"");
            ReplaceVBConstantWithEscapeCharacter(ref newCode, "vbFormFeed", "Constants", "\"\\f\"");
            ReplaceVBConstantWithEscapeCharacter(ref newCode, "vbBack", "Constants", "\"\\b\"");
            ReplaceVBConstantWithEscapeCharacter(ref newCode, "vbNullChar", "Constants", "\"\\0\"");
            ReplaceVBConstantWithEscapeCharacter(ref newCode, "vbNullString", "Constants", Keywords.EmptyString);
            ReplaceVBConstantWithEscapeCharacter(ref newCode, "vbCr", "Constants", "\"\\r\"");
            ReplaceVBConstantWithEscapeCharacter(ref newCode, "vbLf", "Constants", "\"\\n\"");
        }

        // For Java, we don't have the option of using Environment.NewLine.
        if (App.TargetLanguage == CodeLanguage.JavaCode)
        {
            // Both new line constants and both CrLf constants become the literal "\r\n".
            ReplaceVBConstantWithEscapeCharacter(ref newCode, "vbNewLine", "Constants", "\"\\r\\n\"");
            ReplaceVBConstantWithEscapeCharacter(ref newCode, "NewLine", "ControlChars", "\"\\r\\n\"");
            ReplaceVBConstantWithEscapeCharacter(ref newCode, "vbCrLf", "Constants", "\"\\r\\n\"");
            ReplaceVBConstantWithEscapeCharacter(ref newCode, "CrLf", "ControlChars", "\"\\r\\n\"");
        }
        else
        {
            // For other targets, vbNewLine and ControlChars.NewLine always become
            // Environment.NewLine. vbCrLf and ControlChars.CrLf do so only when
            // substituteNewLineForCrLf is set, and otherwise become "\r\n".
            ReplaceVBConstantWithEscapeCharacter(ref newCode, "vbNewLine", "Constants", "Environment.NewLine");
            ReplaceVBConstantWithEscapeCharacter(ref newCode, "NewLine", "ControlChars", "Environment.NewLine");
            if (substituteNewLineForCrLf)
            {
                ReplaceVBConstantWithEscapeCharacter(ref newCode, "vbCrLf", "Constants", "Environment.NewLine");
                ReplaceVBConstantWithEscapeCharacter(ref newCode, "CrLf", "ControlChars", "Environment.NewLine");
            }
            else
            {
                ReplaceVBConstantWithEscapeCharacter(ref newCode, "vbCrLf", "Constants", "\"\\r\\n\"");
                ReplaceVBConstantWithEscapeCharacter(ref newCode, "CrLf", "ControlChars", "\"\\r\\n\"");
            }
        }
    }

    /// <summary>
    /// Replaces a fully qualified Microsoft.VisualBasic constant with the given text.
    /// </summary>
    /// <param name="newCode">The code that we're modifying.</param>
    /// <param name="vbConstant">The name of the constant.</param>
    /// <param name="namespaceOfConstant">The class of the constant under Microsoft.VisualBasic.</param>
    /// <param name="constantToReplaceWithin">The text that replaces the constant.</param>
    private static void ReplaceVBConstantWithEscapeCharacter(ref string newCode, string vbConstant, string namespaceOfConstant, string constantToReplaceWithin)
    {
        // Returns early when no word as long as the constant name is present.
        if (!StringFunctions.HasWordOfLength(newCode, vbConstant.Length))
        {
            return;
        }

        // Only the fully qualified spelling is matched, so callers qualify the constant first.
        string constantToCompare = "Microsoft.VisualBasic." + namespaceOfConstant + "." + vbConstant;
        int functionToOverloadStart = -1;
        while (newCode.Length > functionToOverloadStart + 1 && 
            (functionToOverloadStart = StringFunctions.IndexOfUnqualifiedWord(newCode, constantToCompare, functionToOverloadStart + 1)) > -1)
        {
            // RemoveEmptyParentheses runs while the constant still sits at
            // functionToOverloadStart, before the replacement changes the text there.
            LineConversion.RemoveEmptyParentheses(ref newCode, constantToCompare, functionToOverloadStart);
            StringFunctions.ReplaceAt(ref newCode, functionToOverloadStart, constantToCompare.Length, constantToReplaceWithin);

            // We move past the replacement so that we don't search within it again.
            functionToOverloadStart += constantToReplaceWithin.Length;
        }
    }

    /// <summary>
    /// Converts Microsoft.VisualBasic.Conversion.Val calls into calls to the numeric helper class.
    /// </summary>
    /// <param name="newCode">The current string being converted.</param>
    internal static void ConvertVBFunctionsNamesValToNumericHelper(ref string newCode)
    {
        // Each check is a quick exit when a word needed for the qualified Val name cannot be
        // present.
        if (newCode.IndexOf('(') == -1)
        {
            return;
        }

        if (newCode.IndexOf('.') == -1)
        {
            return;
        }

        if (!StringFunctions.HasWordOfLength(newCode, "Val".Length))
        {
            return;
        }

        if (!StringFunctions.HasWordOfLength(newCode, "Microsoft".Length))
        {
            return;
        }

        if (!StringFunctions.HasWordOfLength(newCode, "Conversion".Length))
        {
            return;
        }

        int indexOfFunction = -1;
        // Scans forward; only one-argument calls are converted.
        while ((indexOfFunction = StringFunctions.IndexOfUnqualifiedWord(newCode, "Microsoft.VisualBasic.Conversion.Val(", indexOfFunction + 1, false, false, false)) > -1)
        {
            int functionOpenParen = indexOfFunction + "Microsoft.VisualBasic.Conversion.Val".Length; // functionOpenParen is the open parenthesis of the function itself.
            string paramList = BracketHelper.GetBracketContents(newCode, functionOpenParen, BracketType.Round).Trim();

            // if there's no param list, go back to the top of the while loop
            if (paramList.Length == 0)
            {
                continue;
            }
            else
            {
                // split the parameter list by commas
                string[] paramSplit = StringFunctions.SplitOutsideBrackets(paramList, ',', false);
                // if there's more than one parameter passed in, we don't do our checks
                if (paramSplit.Length == 1)
                {
                    // Only the name changes: "Microsoft.VisualBasic.Conversion.Val(s)" becomes the
                    // NumericHelperClassName text plus ".Val(s)". HelperDefinitions.MarkToBeUsed
                    // records that the numeric helper is needed.
                    StringFunctions.ReplaceAt(ref newCode, indexOfFunction, "Microsoft.VisualBasic.Conversion.Val".Length,
                        HelperClasses.NumericHelperClassName + ".Val");
                    HelperDefinitions.MarkToBeUsed(HelperType.NumericHelper);
                }
            }
        }
    }

    /// <summary>
    /// Converts Microsoft.VisualBasic.Information.IsNumeric calls into calls to the numeric helper class.
    /// </summary>
    /// <param name="newCode">The current string being converted.</param>
    internal static void ConvertVBFunctionsNamesIsNumericToNumericHelper(ref string newCode)
    {
        // Each check is a quick exit when a word needed for the qualified IsNumeric name cannot be
        // present.
        if (newCode.IndexOf('(') == -1)
        {
            return;
        }

        if (newCode.IndexOf('.') == -1)
        {
            return;
        }

        if (!StringFunctions.HasWordOfLength(newCode, "IsNumeric".Length))
        {
            return;
        }

        if (!StringFunctions.HasWordOfLength(newCode, "Microsoft".Length))
        {
            return;
        }

        if (!StringFunctions.HasWordOfLength(newCode, "Information".Length))
        {
            return;
        }

        int indexOfFunction = -1;
        while ((indexOfFunction = StringFunctions.IndexOfUnqualifiedWord(newCode, "Microsoft.VisualBasic.Information.IsNumeric(", indexOfFunction + 1, false, false, false)) > -1)
        {
            int functionOpenParen = indexOfFunction + "Microsoft.VisualBasic.Information.IsNumeric".Length; // functionOpenParen is the open parenthesis of the function itself.
            string paramList = BracketHelper.GetBracketContents(newCode, functionOpenParen, BracketType.Round).Trim();

            // if there's no param list, go back to the top of the while loop
            if (paramList.Length == 0)
            {
                continue;
            }
            else
            {
                // split the parameter list by commas
                string[] paramSplit = StringFunctions.SplitOutsideBrackets(paramList, ',', false);
                // if there's more than one parameter passed in, we don't do our checks
                if (paramSplit.Length == 1)
                {
                    // Only the name changes, and the numeric helper is marked as used, as for Val.
                    StringFunctions.ReplaceAt(ref newCode, indexOfFunction, "Microsoft.VisualBasic.Information.IsNumeric".Length,
                        HelperClasses.NumericHelperClassName + ".IsNumeric");
                    HelperDefinitions.MarkToBeUsed(HelperType.NumericHelper);
                }
            }
        }
    }

    /// <summary>
    /// Converts Microsoft.VisualBasic.Information.IsDate calls into calls to the date helper class.
    /// </summary>
    /// <param name="newCode">The current string being converted.</param>
    internal static void ConvertVBFunctionsNamesIsDateToDateHelper(ref string newCode)
    {
        // Each check is a quick exit when a word needed for the qualified IsDate name cannot be
        // present.
        if (newCode.IndexOf('(') == -1)
        {
            return;
        }

        if (newCode.IndexOf('.') == -1)
        {
            return;
        }

        if (!StringFunctions.HasWordOfLength(newCode, "IsDate".Length))
        {
            return;
        }

        if (!StringFunctions.HasWordOfLength(newCode, "Microsoft".Length))
        {
            return;
        }

        if (!StringFunctions.HasWordOfLength(newCode, "Information".Length))
        {
            return;
        }

        int indexOfFunction = -1;
        while ((indexOfFunction = StringFunctions.IndexOfUnqualifiedWord(newCode, "Microsoft.VisualBasic.Information.IsDate(", indexOfFunction + 1, false, false, false)) > -1)
        {
            int functionOpenParen = indexOfFunction + "Microsoft.VisualBasic.Information.IsDate".Length; // functionOpenParen is the open parenthesis of the function itself.
            string paramList = BracketHelper.GetBracketContents(newCode, functionOpenParen, BracketType.Round).Trim();

            // if there's no param list, go back to the top of the while loop
            if (paramList.Length == 0)
            {
                continue;
            }
            else
            {
                // split the parameter list by commas
                string[] paramSplit = StringFunctions.SplitOutsideBrackets(paramList, ',', false);
                // if there's more than one parameter passed in, we don't do our checks
                if (paramSplit.Length == 1)
                {
                    // Only the name changes, and the date helper is marked as used.
                    StringFunctions.ReplaceAt(ref newCode, indexOfFunction, "Microsoft.VisualBasic.Information.IsDate".Length,
                        HelperClasses.DateHelperClassName + ".IsDate");
                    HelperDefinitions.MarkToBeUsed(HelperType.DateHelper);
                }
            }
        }
    }

    /// <summary>
    /// Converts the Microsoft.VisualBasic.DateAndTime.DateDiff function into a call to the date helper class.
    /// </summary>
    /// <param name="newCode">The string we are modifying.</param>
    internal static void ConvertVBDateDiff(ref string newCode)
    {
        // Each check is a quick exit when a word needed for the qualified DateDiff name cannot be
        // present.
        if (newCode.IndexOf('(') == -1)
        {
            return;
        }

        if (newCode.IndexOf('.') == -1)
        {
            return;
        }

        if (!StringFunctions.HasWordOfLength(newCode, "DateDiff".Length))
        {
            return;
        }

        if (!StringFunctions.HasWordOfLength(newCode, "Microsoft".Length))
        {
            return;
        }

        if (!StringFunctions.HasWordOfLength(newCode, "DateAndTime".Length))
        {
            return;
        }

        int indexOfFunction = -1;
        while ((indexOfFunction = StringFunctions.IndexOfUnqualifiedWord(newCode, "Microsoft.VisualBasic.DateAndTime.DateDiff(", indexOfFunction + 1, false, false, false)) > -1)
        {
            int functionOpenParen = indexOfFunction + "Microsoft.VisualBasic.DateAndTime.DateDiff".Length; // functionOpenParen is the open parenthesis of the function itself.
            string paramList = BracketHelper.GetBracketContents(newCode, functionOpenParen, BracketType.Round).Trim();

            // if there's no param list, go back to the top of the while loop
            if (paramList.Length == 0)
            {
                continue;
            }

            // split the parameter list by commas
            string[] paramSplit = StringFunctions.SplitOutsideBrackets(paramList, ',', false);
            // only calls with exactly three parameters are converted
            if (paramSplit.Length != 3)
            {
                // Only three-argument calls are converted. Calls carrying the week defaults that
                // ConvertVBFunctionsToCSharpFunctions adds have five arguments and are skipped
                // here.
                continue;
            }

            string interval;
            string intervalParam = paramSplit[0].Trim();
            // The switch matches exact text. Each interval is listed in all-lower and all-upper
            // case, so a mixed spelling such as "\"Yyyy\"", or a DateInterval expression, is
            // passed through unchanged as the interval.
            switch (intervalParam)
            {
                case "\"d\"":
                case "\"D\"":
                    interval = HelperClasses.DateHelperClassName + ".DateInterval.Day";
                    break;
                case "\"y\"":
                case "\"Y\"":
                    // A single "y" is the day of the year, while "yyyy" further down is the year.
                    interval = HelperClasses.DateHelperClassName + ".DateInterval.DayOfYear";
                    break;
                case "\"h\"":
                case "\"H\"":
                    interval = HelperClasses.DateHelperClassName + ".DateInterval.Hour";
                    break;
                case "\"n\"":
                case "\"N\"":
                    interval = HelperClasses.DateHelperClassName + ".DateInterval.Minute";
                    break;
                case "\"m\"":
                case "\"M\"":
                    interval = HelperClasses.DateHelperClassName + ".DateInterval.Month";
                    break;
                case "\"q\"":
                case "\"Q\"":
                    interval = HelperClasses.DateHelperClassName + ".DateInterval.Quarter";
                    break;
                case "\"s\"":
                case "\"S\"":
                    interval = HelperClasses.DateHelperClassName + ".DateInterval.Second";
                    break;
                case "\"w\"":
                case "\"W\"":
                    interval = HelperClasses.DateHelperClassName + ".DateInterval.Weekday";
                    break;
                // "ww" is the week of the year, while a single "w" is the weekday.
                case "\"ww\"":
                case "\"WW\"":
                    interval = HelperClasses.DateHelperClassName + ".DateInterval.WeekOfYear";
                    break;
                case "\"yyyy\"":
                case "\"YYYY\"":
                    interval = HelperClasses.DateHelperClassName + ".DateInterval.Year";
                    break;
                default:
                    interval = intervalParam;
                    break;
            }

            // The new list holds the mapped interval followed by the two trimmed date arguments.
            string newParameterList = "(" + interval;
            for (int i = 1; i < 3; i++)
            {
                newParameterList += ", ";
                newParameterList += paramSplit[i].Trim();
            }
            newParameterList += ")";

            int paramListCloseParen = BracketHelper.FindMatchingClose(newCode, functionOpenParen, BracketType.Round);
            // "DateDiff(\"d\", a, b)" becomes the DateHelperClassName text plus ".DateDiff(" then
            // the helper's DateInterval.Day, a and b. The date helper is marked as used.
            StringFunctions.ReplaceAt(ref newCode, indexOfFunction, 1 + paramListCloseParen - indexOfFunction,
                HelperClasses.DateHelperClassName + ".DateDiff" + newParameterList);
            HelperDefinitions.MarkToBeUsed(HelperType.DateHelper);
        }
    }

    /// <summary>
    /// A function, constant or property of Microsoft.VisualBasic.
    /// </summary>
    private class VBMember
    {
        internal string Name;
        /// <summary>
        /// Used as the replacement prefix and compared, ignoring case, with a qualifier to tell
        /// whether a use is already fully qualified.
        /// </summary>
        internal string FullNamespace;
        /// <summary>
        /// ReplaceQualifiedName compares this short class name, alone and after "VisualBasic.",
        /// with a written qualifier.
        /// </summary>
        internal string ClassName;
        /// <summary>
        /// Null for members built with the two-argument constructor, that is, for every constant.
        /// </summary>
        internal LanguageMapTable Signature;
        /// <summary>
        /// True when the maximum argument count is zero.
        /// </summary>
        internal bool HasNoParameters;

        internal VBMember(string name, string className, int maximumParams, int minimumParams, bool customCode, bool isConstant)
        {
            Name = name;
            FullNamespace = "Microsoft.VisualBasic." + className;
            ClassName = className;
            HasNoParameters = maximumParams == 0;
            // The signature takes customCode, the constant flag, whether any argument is accepted,
            // and the maximum and minimum counts. Beep is registered with 0 and 0, so its
            // signature says it takes no arguments.
            Signature = new LanguageMapTable(customCode, false, isConstant, maximumParams > 0, maximumParams, minimumParams, false);
        }

        /// <summary>
        /// Used for constants, which get only a name and paths. Signature stays null and
        /// HasNoParameters false.
        /// </summary>
        internal VBMember(string name, string className)
        {
            Name = name;
            FullNamespace = "Microsoft.VisualBasic." + className;
            ClassName = className;
        }
    }
}
