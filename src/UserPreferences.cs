/*
 * Persists per-user settings as strings through TorbeLio.GetUserValue and TorbeLio.SetUserValue,
 * with one private key constant per property. Each getter passes the value used when nothing is
 * stored: an empty string for the folder paths, "0" for the sort column and "false" for the flags.
 * Integer and boolean values are written with ToString and read back with Convert, so a stored
 * string that Convert cannot parse makes the getter throw rather than fall back to the default.
 */
using System;

internal static class UserPreferences
{
    /// <summary>
    /// These key strings are the names values are stored under, so changing one leaves values saved
    /// under the old text unread.
    /// </summary>
    private const string LastSaveSnippetDirKey = "Last Save Snippet Dir";
    private const string LastInsertFileDirKey = "Last Insert File Dir";
    private const string LastSourceFolderKey = "Last Source Folder";
    private const string LastTargetFolderKey = "Last Target Folder";
    private const string LastSourceProjectFolderKey = "Last source project folder";
    private const string PreferredHistorySortColumnKey = "Preferred history sort column";
    private const string PreferHistorySortDescendingKey = "Prefer history sort descending";

    internal static string LastSaveSnippetDir
    {
        get { return TorbeLio.GetUserValue(UserPreferences.LastSaveSnippetDirKey, ""); }
        set { TorbeLio.SetUserValue(UserPreferences.LastSaveSnippetDirKey, value); }
    }

    internal static string LastInsertFileDir
    {
        get { return TorbeLio.GetUserValue(UserPreferences.LastInsertFileDirKey, ""); }
        set { TorbeLio.SetUserValue(UserPreferences.LastInsertFileDirKey, value); }
    }

    internal static string LastSourceFolder
    {
        get { return TorbeLio.GetUserValue(UserPreferences.LastSourceFolderKey, ""); }
        set { TorbeLio.SetUserValue(UserPreferences.LastSourceFolderKey, value); }
    }

    internal static string LastTargetFolder
    {
        get { return TorbeLio.GetUserValue(UserPreferences.LastTargetFolderKey, ""); }
        set { TorbeLio.SetUserValue(UserPreferences.LastTargetFolderKey, value); }
    }

    internal static string LastSourceProjectFolder
    {
        get { return TorbeLio.GetUserValue(UserPreferences.LastSourceProjectFolderKey, ""); }
        set { TorbeLio.SetUserValue(UserPreferences.LastSourceProjectFolderKey, value); }
    }

    internal static int PreferredHistorySortColumn
    {
        // Returns column 0 when nothing has been stored yet.
        get { return Convert.ToInt32(TorbeLio.GetUserValue(UserPreferences.PreferredHistorySortColumnKey, "0")); }
        set { TorbeLio.SetUserValue(UserPreferences.PreferredHistorySortColumnKey, value.ToString()); }
    }

    internal static bool PreferHistorySortDescending
    {
        // bool.ToString writes "True" or "False", which Convert.ToBoolean reads back regardless of
        // case, as it does the "false" default.
        get { return Convert.ToBoolean(TorbeLio.GetUserValue(UserPreferences.PreferHistorySortDescendingKey, "false")); }
        set { TorbeLio.SetUserValue(UserPreferences.PreferHistorySortDescendingKey, value.ToString()); }
    }

    /// <summary>
    /// Set once the preferred-language offer has been made at startup, so it is made only once.
    /// </summary>
    private const string ShownTranslationOfferKey = "Shown translation offer";

    internal static bool ShownTranslationOffer
    {
        // Reads false until the setter has stored true.
        get { return Convert.ToBoolean(TorbeLio.GetUserValue(UserPreferences.ShownTranslationOfferKey, "false")); }
        set { TorbeLio.SetUserValue(UserPreferences.ShownTranslationOfferKey, value.ToString()); }
    }
}  //End class
