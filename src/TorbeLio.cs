/*
 * Holds every saved setting of the application in one serializable object, and loads that object
 * from or saves it to a binary file in the user's application data folder. The static constructor
 * builds the file path, moves any settings file found beside the executable into that folder, and
 * then deserializes it through a binder that admits only the storage types. The typed accessors
 * below read and change the in-memory object. Nothing reaches disk until SaveSettings or
 * ExportToBackupFile runs, and an import replaces the whole object at once.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Text;

internal static class TorbeLio 
{
	/// <summary>
	/// Used both to build the settings file name and as the file filter in the backup dialogs.
	/// </summary>
	private const string m_cSettingsFileExtension = ".dat";
    /// <summary>
    /// Root object written by BinaryFormatter. Every field starts as an empty collection, and the
    /// loader puts an empty one back for any field that deserializes as null, so the accessors
    /// below do not null-check them.
    /// </summary>
    [Serializable]
    private class DorbevoStorage 
	{
		/// <summary>
		/// Maps option keys to values. GetOptionValue moves a key into here when it finds that key
		/// only in UserSettings.
		/// </summary>
		internal Dictionary<string, string> OptionSettings = new Dictionary<string, string>();
		internal List<string> CPlusTargetTypeOverrides = new List<string>();
		/// <summary>
		/// Kept as a list of pairs rather than a dictionary, so entries keep their insertion order
		/// and a key may appear more than once.
		/// </summary>
		internal List<KeyValuePair<string, string>> FunctionReplacements = new List<KeyValuePair<string, string>>();
		internal Dictionary<string, string> TypeReplacements = new Dictionary<string, string>();
		internal Dictionary<string, List<string>> MemberReplacements = new Dictionary<string, List<string>>();
		internal List<KeyValuePair<string, string>> StringReplacements = new List<KeyValuePair<string, string>>();
		/// <summary>
		/// Colors are stored as Color.Name strings rather than Color values, and are rebuilt with
		/// Color.FromName when read.
		/// </summary>
		internal Dictionary<SnippetColorItem, string> SnippetColorCodings = new Dictionary<SnippetColorItem, string>();
		internal Dictionary<string, string> UserSettings = new Dictionary<string, string>();
		internal Dictionary<string, List<KeyValuePair<string, string>>> ProjectGroups = new Dictionary<string, List<KeyValuePair<string, string>>>();
		/// <summary>
		/// For each source path, holds pairs of assembly name and resolved path. Entries under the
		/// key g_cLastUsed serve as the fallback for every source.
		/// </summary>
		internal Dictionary<string, List<KeyValuePair<string, string>>> ResolvedAssemblies = new Dictionary<string, List<KeyValuePair<string, string>>>();
        internal Dictionary<string, Dictionary<string, List<string>>> DictionaryOfDictionariesOfLists = new Dictionary<string, Dictionary<string, List<string>>>();
		internal Dictionary<string, List<KeyValuePair<string, string>>> HistoryItems = new Dictionary<string, List<KeyValuePair<string, string>>>();
		internal Dictionary<string, List<KeyValuePair<string, string>>> HistoryProjectItems = new Dictionary<string, List<KeyValuePair<string, string>>>();
        internal Dictionary<string, string> ProjectHistoryTargetsAndStats = new Dictionary<string, string>();
        internal Dictionary<string, string> FolderHistoryTargetsAndStats = new Dictionary<string, string>();
    }

    // Admits only the types DorbevoStorage is written with, so a settings file from elsewhere
    // cannot make the formatter build objects of any other type.
    private sealed class DorbevoStorageBinder : SerializationBinder
    {
        /// <summary>
        /// Matched by full type name. Dictionary serializes its equality comparer, so the default
        /// comparer types for both key types must be listed here, or no dictionary field would
        /// load.
        /// </summary>
        private static readonly Type[] m_aStoredTypes = new Type[] {
            typeof(DorbevoStorage), typeof(SnippetColorItem), typeof(List<string>),
            typeof(KeyValuePair<string, string>), typeof(List<KeyValuePair<string, string>>),
            typeof(Dictionary<string, string>), typeof(Dictionary<string, List<string>>), typeof(KeyValuePair<string, List<string>>),
            typeof(Dictionary<SnippetColorItem, string>), typeof(KeyValuePair<SnippetColorItem, string>),
            typeof(Dictionary<string, List<KeyValuePair<string, string>>>), typeof(KeyValuePair<string, List<KeyValuePair<string, string>>>),
            typeof(Dictionary<string, Dictionary<string, List<string>>>), typeof(KeyValuePair<string, Dictionary<string, List<string>>>),
            EqualityComparer<string>.Default.GetType(), EqualityComparer<SnippetColorItem>.Default.GetType() };

        /// <summary>
        /// The assembly name is ignored, so a listed type is returned whatever assembly the file
        /// names. An unlisted name throws, and ImportSettingsFromSerializedFile catches that and
        /// reports a failed load.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            foreach (Type oType in m_aStoredTypes)
            {
                if (oType.FullName == typeName)
                {
                    return oType;
                }
            }
            throw new SerializationException("Not a settings type: " + typeName);
        }
    }

	/// <summary>
	/// The single store that all accessors read and write. An import assigns a new object here, so
	/// collections handed out earlier by the list properties still point at the old one.
	/// </summary>
	private static DorbevoStorage m_oDorbevoStorage = new DorbevoStorage();

	private static readonly string m_sSettingsFile;
	/// <summary>
	/// True after a successful load at startup or from a backup. It stays false when the file was
	/// missing or unreadable, and the store then holds only empty collections.
	/// </summary>
	private static bool m_bSettingsFileFoundOnStartup;

    private static bool m_bImportedForCommandLineConversion;

    /// <summary>
    /// Also used as a source-path key in ResolvedAssemblies, where LastResolvedAssemblyPath falls
    /// back to the entries stored under it.
    /// </summary>
    internal static string g_cLastUsed = "lastused";

	static TorbeLio() // Constructor
	{
        // Reading ApplicationDataFolder creates the folder if it is missing, so the path built
        // below always points into an existing directory.
        string sAppDataFolder = ApplicationDataFolder;
        // For example, with the product name "App" the file is "<app data folder>\App.dat".
        m_sSettingsFile = sAppDataFolder + Path.DirectorySeparatorChar + App.ProductName + m_cSettingsFileExtension;

        if (m_bImportedForCommandLineConversion)
        {
            return;
        }

        if (!File.Exists(m_sSettingsFile))
        {
            // to support INI files from older versions ... take this hit just once

            string sExeFile = App.ExecutablePath;
            // The older file sits beside the executable with its extension swapped, so
            // "C:\Tools\App.exe" gives "C:\Tools\App.dat". A path with no dot simply gets ".dat"
            // appended.
            int i = sExeFile.LastIndexOf('.');
            string sInisettingsFile;
            if (i > -1)
            {
                sInisettingsFile = sExeFile.Substring(0, i) + m_cSettingsFileExtension;
            }
            else
            {
                sInisettingsFile = sExeFile + m_cSettingsFileExtension;
            }

            // The move runs only when the new file does not exist yet and the old path is a
            // different file. Exceptions are swallowed: a failed copy means the load below finds
            // nothing, and a failed delete leaves the old file in place.
            if (m_sSettingsFile != sInisettingsFile && File.Exists(sInisettingsFile))
            {
                try
                {
                    File.Copy(sInisettingsFile, m_sSettingsFile);
                    File.Delete(sInisettingsFile);
                }
                catch { }
            }
        }

		// A failed load keeps the freshly built empty store, and the next SaveSettings overwrites
		// the unreadable file with it.
		if (File.Exists(m_sSettingsFile))
		{
            if (ImportSettingsFromSerializedFile(m_sSettingsFile))
            {
                m_bSettingsFileFoundOnStartup = true;
            }
            else
            {
                m_bSettingsFileFoundOnStartup = false;
            }
        }
        else
        {
            m_bSettingsFileFoundOnStartup = false;
        }
        
    }

    /// <summary>
    /// Has no body. Calling it still runs the static constructor first if that has not run yet, and
    /// the constructor loads the settings.
    /// </summary>
    internal static void Ping()
	{
	}

	/// <summary>
	/// Replaces the store and returns true only when the whole file deserializes. On any exception
	/// the previous store is kept and false is returned.
	/// </summary>
	private static bool ImportSettingsFromSerializedFile(String sSettingsFile)
	{
		StreamReader oStreamReader = null;
		try
		{
			// The reader only opens the file. The formatter reads the raw BaseStream, and the seek
			// puts it at byte zero before deserializing.
			oStreamReader = new StreamReader(sSettingsFile, System.Text.Encoding.UTF8, true);
			BinaryFormatter binaryFormatter = new BinaryFormatter { Binder = new DorbevoStorageBinder() };
			Stream stream = oStreamReader.BaseStream;
			stream.Seek(0, SeekOrigin.Begin);
			// The cast throws if the root object is of another type, and the catch below turns
			// that into false as well.
			m_oDorbevoStorage = (DorbevoStorage)binaryFormatter.Deserialize(stream);
            
            // Fix any "null" items that may have been introduced by changes between versions
			if (m_oDorbevoStorage.OptionSettings == null)
			{
				m_oDorbevoStorage.OptionSettings = new Dictionary<string, string>();
			}
			if (m_oDorbevoStorage.CPlusTargetTypeOverrides == null)
			{
				m_oDorbevoStorage.CPlusTargetTypeOverrides = new List<string>();
			}
			if (m_oDorbevoStorage.FunctionReplacements == null)
			{
				m_oDorbevoStorage.FunctionReplacements = new List<KeyValuePair<string, string>>();
			}
			if (m_oDorbevoStorage.TypeReplacements == null)
			{
				m_oDorbevoStorage.TypeReplacements = new Dictionary<string, string>();
			}
			if (m_oDorbevoStorage.MemberReplacements == null)
			{
				m_oDorbevoStorage.MemberReplacements = new Dictionary<string, List<string>>();
			}
			if (m_oDorbevoStorage.StringReplacements == null)
			{
				m_oDorbevoStorage.StringReplacements = new List<KeyValuePair<string, string>>();
			}
			if (m_oDorbevoStorage.SnippetColorCodings == null)
			{
				m_oDorbevoStorage.SnippetColorCodings = new Dictionary<SnippetColorItem, string>();
			}
			if (m_oDorbevoStorage.UserSettings == null)
			{
				m_oDorbevoStorage.UserSettings = new Dictionary<string, string>();
			}
			if (m_oDorbevoStorage.ProjectGroups == null)
			{
				m_oDorbevoStorage.ProjectGroups = new Dictionary<string, List<KeyValuePair<string, string>>>();
			}
			if (m_oDorbevoStorage.ResolvedAssemblies == null)
			{
				m_oDorbevoStorage.ResolvedAssemblies = new Dictionary<string, List<KeyValuePair<string, string>>>();
			}
            if (m_oDorbevoStorage.DictionaryOfDictionariesOfLists == null)
            {
                m_oDorbevoStorage.DictionaryOfDictionariesOfLists = new Dictionary<string, Dictionary<string, List<string>>>();
            }
            if (m_oDorbevoStorage.HistoryItems == null)
			{
				m_oDorbevoStorage.HistoryItems = new Dictionary<string, List<KeyValuePair<string, string>>>();
			}
			if (m_oDorbevoStorage.HistoryProjectItems == null)
			{
				m_oDorbevoStorage.HistoryProjectItems = new Dictionary<string, List<KeyValuePair<string, string>>>();
			}
            if (m_oDorbevoStorage.ProjectHistoryTargetsAndStats == null)
            {
                m_oDorbevoStorage.ProjectHistoryTargetsAndStats = new Dictionary<string, string>();
            }
            if (m_oDorbevoStorage.FolderHistoryTargetsAndStats == null)
            {
                m_oDorbevoStorage.FolderHistoryTargetsAndStats = new Dictionary<string, string>();
            }
            return true;
		}
		catch (Exception)
		{
			// Binder rejections, truncated files and I/O errors all end up here.
			return false;
		}
		finally
		{
			// Runs on both the success and failure paths, so a failed load does not leave the file
			// handle open.
			if (oStreamReader != null)
			{
				oStreamReader.Close();
			}
		}
	}

	/// <summary>
	/// The dialog returns an empty string when nothing is chosen. Only a successful load changes
	/// the store and sets the found flag. The imported values reach the normal settings file only
	/// when SaveSettings runs later.
	/// </summary>
	internal static bool ImportFromBackupFile()
	{
		String sBackupSettingsPathAndFile = AppUI.OpenFileSelected("Import from " + App.ProductName + " Settings Backup File", "", TorbeLio.m_cSettingsFileExtension, "", "", AppUI.MainForm);
		if (sBackupSettingsPathAndFile.Length > 0 && ImportSettingsFromSerializedFile(sBackupSettingsPathAndFile))
		{
			m_bSettingsFileFoundOnStartup = true;

            return true;
		}
        else
        {
            return false;
        }
	}

    /// <summary>
    /// Returns true whenever the file exists, and sets both flags before the load regardless of its
    /// result. If the load fails, the store stays as it was.
    /// </summary>
    internal static bool CommandLineImportFromBackupFile(String sBackupSettingsPathAndFile)
    {
        if (File.Exists(sBackupSettingsPathAndFile))
        {
            m_bImportedForCommandLineConversion = true;
            m_bSettingsFileFoundOnStartup = true;
            ImportSettingsFromSerializedFile(sBackupSettingsPathAndFile); //no status check, just do the best you can
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Writes the current in-memory store rather than copying the settings file, so changes not yet
    /// saved are included.
    /// </summary>
    internal static void ExportToBackupFile()
	{
		String sBackupSettingsPathAndFile = AppUI.SaveFileSelected("Backup " + App.ProductName + " Settings File", "", "", "", App.ProductName + TorbeLio.m_cSettingsFileExtension, AppUI.MainForm);
		if (sBackupSettingsPathAndFile.Length > 0)
		{
			SaveSettings(sBackupSettingsPathAndFile);
		}
	}

	internal static void SaveSettings()
	{
		SaveSettings(m_sSettingsFile);
	}

	/// <summary>
	/// The writer opens with append set to false, so an existing file is overwritten, and the
	/// formatter writes straight to the underlying stream. Any failure is shown in a message box
	/// instead of being thrown.
	/// </summary>
	private static void SaveSettings(String sSettingsFile)
	{
		StreamWriter oStreamWriter = null;
		try
		{
			oStreamWriter = new StreamWriter(sSettingsFile, false, Encoding.UTF8);
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			binaryFormatter.Serialize(oStreamWriter.BaseStream, m_oDorbevoStorage);
		}
		catch
		{
			AppUI.DisplayMessageBox("The application settings could not be saved to " + sSettingsFile);
		}
        finally
        {
		    if (oStreamWriter != null)
		    {
			    oStreamWriter.Close();
		    }
        }
	}

	internal static bool SettingsFileFoundOnStartup => m_bSettingsFileFoundOnStartup;

	/// <summary>
	/// Supplies the fallback color for items with no stored entry. Any item not listed here gets
	/// new Color(), which is Color.Empty.
	/// </summary>
	internal static Color DefaultSnippetColor(SnippetColorItem eSnippetColorItem)
	{
		switch (eSnippetColorItem)
		{
			case SnippetColorItem.KeywordItems: return Color.Blue;
			case SnippetColorItem.TypeItems: return Color.Teal;
            case SnippetColorItem.CommentItems: return Color.Green;
			case SnippetColorItem.PreprocessorTermItems: return Color.Gray;
			case SnippetColorItem.StringLiteralItems: return Color.DarkRed;
            case SnippetColorItem.IncludeFileItems: return Color.DarkRed;

        }
        return new Color();
    }

	/// <summary>
	/// Changes only an item that already has a stored entry. An item without one already reads as
	/// its default through GetSnippetColor.
	/// </summary>
	internal static void SetColorToDefault(SnippetColorItem eSnippetColorItem)
	{
		if (m_oDorbevoStorage.SnippetColorCodings.ContainsKey(eSnippetColorItem))
		{
			m_oDorbevoStorage.SnippetColorCodings[eSnippetColorItem] = DefaultSnippetColor(eSnippetColorItem).Name;
		}
	}

	/// <summary>
	/// Stored names go through Color.FromName. An item with no entry gets DefaultSnippetColor, and
	/// that default is not stored.
	/// </summary>
	internal static Color GetSnippetColor(SnippetColorItem eSnippetColorItem)
	{
		if (m_oDorbevoStorage.SnippetColorCodings.ContainsKey(eSnippetColorItem))
		{
			return Color.FromName(m_oDorbevoStorage.SnippetColorCodings[eSnippetColorItem]);
		}
        return DefaultSnippetColor(eSnippetColorItem);
    }

	/// <summary>
	/// Adds the name or overwrites it, so each item holds at most one color name.
	/// </summary>
	internal static void SetSnippetColor(SnippetColorItem eSnippetColorItem, Color oColor)
	{
		if (m_oDorbevoStorage.SnippetColorCodings.ContainsKey(eSnippetColorItem))
		{
			m_oDorbevoStorage.SnippetColorCodings[eSnippetColorItem] = oColor.Name;
		}
		else
		{
			m_oDorbevoStorage.SnippetColorCodings.Add(eSnippetColorItem, oColor.Name);
		}
	}

	/// <summary>
	/// Options live in OptionSettings, and a key found only in UserSettings is moved there on first
	/// read. For example, with UserSettings {"Font":"10"} and no such option, this returns "10".
	/// Afterwards "Font" exists only in OptionSettings, so GetUserValue("Font", d) returns d.
	/// </summary>
	[DebuggerHidden]
	internal static string GetOptionValue(String sOptionKey, String sOptionDefault)
	{
		if (m_oDorbevoStorage.OptionSettings.ContainsKey(sOptionKey))
		{
			return m_oDorbevoStorage.OptionSettings[sOptionKey];
		}
		else if (m_oDorbevoStorage.UserSettings.ContainsKey(sOptionKey))
		{
			//grandfather in existing users
			String sValue = m_oDorbevoStorage.UserSettings[sOptionKey];
			m_oDorbevoStorage.UserSettings.Remove(sOptionKey);
			m_oDorbevoStorage.OptionSettings.Add(sOptionKey, sValue);
			return sValue;
		}
		return sOptionDefault;
	}

	/// <summary>
	/// Adds the value or overwrites it and never touches UserSettings, so an older UserSettings
	/// entry with the same key is left in place.
	/// </summary>
	[DebuggerHidden]
	internal static void SetOptionValue(String sOptionKey, String sOptionValue)
	{
		if (m_oDorbevoStorage.OptionSettings.ContainsKey(sOptionKey))
		{
			m_oDorbevoStorage.OptionSettings[sOptionKey] = sOptionValue;
		}
		else
		{
			m_oDorbevoStorage.OptionSettings.Add(sOptionKey, sOptionValue);
		}
	}

    /// <summary>
    /// Removing a key that is not present does nothing.
    /// </summary>
    [DebuggerHidden]
    internal static void RemoveOptionValue(String sOptionKey)
    {
        if (m_oDorbevoStorage.OptionSettings.ContainsKey(sOptionKey))
        {
            m_oDorbevoStorage.OptionSettings.Remove(sOptionKey);
        }
    }

    /// <summary>
    /// A plain lookup with a default. Unlike GetOptionValue, it never looks in OptionSettings.
    /// </summary>
    [DebuggerHidden]
	internal static string GetUserValue(String sKey, String sDefault)
	{
		if (m_oDorbevoStorage.UserSettings.ContainsKey(sKey))
		{
			return m_oDorbevoStorage.UserSettings[sKey];
		}
		return sDefault;
	}

	[DebuggerHidden]
	internal static void SetUserValue(String sKey, String sValue)
	{
		if (m_oDorbevoStorage.UserSettings.ContainsKey(sKey))
		{
			m_oDorbevoStorage.UserSettings[sKey] = sValue;
		}
		else
		{
			m_oDorbevoStorage.UserSettings.Add(sKey, sValue);
		}
	}

    [DebuggerHidden]
    internal static void RemoveUserValue(String sKey)
    {
        if (m_oDorbevoStorage.UserSettings.ContainsKey(sKey))
        {
            m_oDorbevoStorage.UserSettings.Remove(sKey);
        }
    }

    /// <summary>
    /// Looks up in two levels: sUsageKey picks a group and sDirectKey picks a list in it. A found
    /// list is returned by reference, so changes to it are saved with the store. A missing one
    /// yields a new empty list that is not stored, so changes to it are lost unless they are passed
    /// to WriteListOfStringsForKey.
    /// </summary>
    [DebuggerHidden]
    internal static List<string> GetListOfStringsForKey(String sUsageKey, String sDirectKey)
    {
        if (m_oDorbevoStorage.DictionaryOfDictionariesOfLists != null)
        {
            if (m_oDorbevoStorage.DictionaryOfDictionariesOfLists.ContainsKey(sUsageKey))
            {
                if (m_oDorbevoStorage.DictionaryOfDictionariesOfLists[sUsageKey].ContainsKey(sDirectKey))
                {
                    return m_oDorbevoStorage.DictionaryOfDictionariesOfLists[sUsageKey][sDirectKey];
                }
            }
        }
        return new List<String>();
    }

    /// <summary>
    /// Creates the group on first use and stores the given list object itself, replacing any
    /// earlier list under the same pair of keys.
    /// </summary>
    [DebuggerHidden]
    internal static void WriteListOfStringsForKey(String sUsageKey, String sDirectKey, List<string> oList)
    {
        if (m_oDorbevoStorage.DictionaryOfDictionariesOfLists != null)
        {
            if (!m_oDorbevoStorage.DictionaryOfDictionariesOfLists.ContainsKey(sUsageKey))
            {
                m_oDorbevoStorage.DictionaryOfDictionariesOfLists.Add(sUsageKey, new Dictionary<string, List<string>>());
            }
            if (m_oDorbevoStorage.DictionaryOfDictionariesOfLists[sUsageKey].ContainsKey(sDirectKey))
            {
                m_oDorbevoStorage.DictionaryOfDictionariesOfLists[sUsageKey][sDirectKey] = oList;
            }
            else
            {
                m_oDorbevoStorage.DictionaryOfDictionariesOfLists[sUsageKey].Add(sDirectKey, oList);
            }
        }
    }

    /// <summary>
    /// Keeps one entry per assembly name for each source. An identical pair is left alone.
    /// Otherwise the first entry with the same assembly name is removed and the new pair appended,
    /// so the most recently changed entry is last. For example, [("A","p1")] plus ("A","p2") gives
    /// [("A","p2")].
    /// </summary>
    internal static void AddResolvedAssembly(String sSourcePath, String sAssembly, String sAssemblyPath)
	{
		if (!m_oDorbevoStorage.ResolvedAssemblies.ContainsKey(sSourcePath))
		{
			m_oDorbevoStorage.ResolvedAssemblies.Add(sSourcePath, new List<KeyValuePair<string, string>>());
		}
		KeyValuePair<string, string> oNewKeyValuePair = new KeyValuePair<string, string>(sAssembly, sAssemblyPath);
		if (!m_oDorbevoStorage.ResolvedAssemblies[sSourcePath].Contains(oNewKeyValuePair))
		{
            KeyValuePair<string, string> oFoundKeyValuePair = new KeyValuePair<string, string>();
			bool bFound = false;
			foreach (KeyValuePair<string, string> oKeyValuePair in m_oDorbevoStorage.ResolvedAssemblies[sSourcePath])
			{
				if (oKeyValuePair.Key == sAssembly)
				{
					oFoundKeyValuePair = oKeyValuePair;
					bFound = true;
					break;
				}
			}
			if (bFound)
			{
				m_oDorbevoStorage.ResolvedAssemblies[sSourcePath].Remove(oFoundKeyValuePair);
			}
			m_oDorbevoStorage.ResolvedAssemblies[sSourcePath].Add(oNewKeyValuePair);
		}
	}

	/// <summary>
	/// Looks first under the given source path, then under g_cLastUsed, and takes the first pair
	/// whose assembly name matches. It returns an empty string when neither place has one.
	/// </summary>
	internal static String  LastResolvedAssemblyPath(String sSourcePath, String sAssembly)
	{
        KeyValuePair<string, string> oFoundKeyValuePair;

        if (m_oDorbevoStorage.ResolvedAssemblies.ContainsKey(sSourcePath) && KeyInListOfKeyValues(sAssembly, m_oDorbevoStorage.ResolvedAssemblies[sSourcePath], out oFoundKeyValuePair))
		{
			return oFoundKeyValuePair.Value;
		}
		if (m_oDorbevoStorage.ResolvedAssemblies.ContainsKey(TorbeLio.g_cLastUsed) && KeyInListOfKeyValues(sAssembly, m_oDorbevoStorage.ResolvedAssemblies[g_cLastUsed], out oFoundKeyValuePair))
		{
			return oFoundKeyValuePair.Value;
		}
		return "";
	}

	/// <summary>
	/// For example, 3 notes, 1 warning and 0 tasks give "3@1@0@" followed by today's short date in
	/// the current culture. Any existing entry for the same target is removed first, so each target
	/// appears once and the latest save moves to the end.
	/// </summary>
	internal static void SaveHistoryItem(String sSource, String sTarget, int iNumberOfNotes, int iNumberOfWarnings, int iNumberOfToDoTasks)
	{
		String sHistoryInfo = iNumberOfNotes + "@" + iNumberOfWarnings + "@" + iNumberOfToDoTasks + "@" + DateTime.Now.ToShortDateString();
		if (!m_oDorbevoStorage.HistoryItems.ContainsKey(sSource))
		{
			m_oDorbevoStorage.HistoryItems.Add(sSource, new List<KeyValuePair<string, string>>());
		}
		KeyValuePair<string, string> oFoundKeyValuePair;
		if (KeyInListOfKeyValues(sTarget, m_oDorbevoStorage.HistoryItems[sSource], out oFoundKeyValuePair))
		{
			m_oDorbevoStorage.HistoryItems[sSource].Remove(oFoundKeyValuePair);
		}
        
        KeyValuePair<string, string> oNewKeyValuePair = new KeyValuePair<string, string>(sTarget, sHistoryInfo);
        m_oDorbevoStorage.HistoryItems[sSource].Add(oNewKeyValuePair);
	}

	/// <summary>
	/// Removes every target saved for that source at once.
	/// </summary>
	internal static void DeleteHistoryItem(String sSource)
	{
		if (m_oDorbevoStorage.HistoryItems.ContainsKey(sSource))
		{
			m_oDorbevoStorage.HistoryItems.Remove(sSource);
		}
	}

	internal static void ClearAllHistoryItems()
	{
		m_oDorbevoStorage.HistoryItems.Clear();
	}
    
    /// <summary>
    /// These properties return live references to the store's collections. Edits made through them
    /// are saved, but after an import they still point at the previous store.
    /// </summary>
    internal static Dictionary<string, List<KeyValuePair<string, string>>> DorbevoStorageHistoryItems => m_oDorbevoStorage.HistoryItems;

    internal static List<KeyValuePair<string, string>> StringReplacementsList => m_oDorbevoStorage.StringReplacements;

    internal static List<KeyValuePair<string, string>> FunctionReplacementsList => m_oDorbevoStorage.FunctionReplacements;

    internal static Dictionary<string, List<string>> MemberReplacementsList => m_oDorbevoStorage.MemberReplacements;

    internal static Dictionary<string, string> TypeReplacementsList => m_oDorbevoStorage.TypeReplacements;

    internal static List<string> CPlusTargetTypeOverridesList => m_oDorbevoStorage.CPlusTargetTypeOverrides;

    /// <summary>
    /// Returns the stored list itself, or null rather than an empty list when the group does not
    /// exist.
    /// </summary>
    internal static List<KeyValuePair<string, string>> GroupProjects(string sProjectGroup)
	{
		if (m_oDorbevoStorage.ProjectGroups.ContainsKey(sProjectGroup))
		{
			return m_oDorbevoStorage.ProjectGroups[sProjectGroup];
		}
		return null;
	}

	/// <summary>
	/// A sorted copy of the group names using the default string comparison. Changing it does not
	/// change the groups.
	/// </summary>
	internal static List<string> SortedProjectGroups
	{
		get
		{
			List<string> oListOfSavedProjectGroups = new List<string>();
			foreach (string sProjectGroup in m_oDorbevoStorage.ProjectGroups.Keys)
			{
				oListOfSavedProjectGroups.Add(sProjectGroup);
			}
			if (oListOfSavedProjectGroups.Count > 0)
			{
				oListOfSavedProjectGroups.Sort();
			}
			return oListOfSavedProjectGroups;
		}
	}

	/// <summary>
	/// Unlike SortedProjectGroups, this is the live, unsorted key view. It reflects later changes,
	/// and enumerating it while groups are added or removed throws.
	/// </summary>
	internal static Dictionary<string, List<KeyValuePair<string, string>>>.KeyCollection SavedProjectGroups => m_oDorbevoStorage.ProjectGroups.Keys;

    /// <summary>
    /// Does nothing when the old name is missing or the new name is taken. The project list moves
    /// over to the new name unchanged.
    /// </summary>
    internal static void RenameProjectGroup(string sOldName, string sNewName)
	{
		if (m_oDorbevoStorage.ProjectGroups.ContainsKey(sOldName) && !m_oDorbevoStorage.ProjectGroups.ContainsKey(sNewName))
		{
			List<KeyValuePair<string, string>> oListOfKeyValues = m_oDorbevoStorage.ProjectGroups[sOldName];
			m_oDorbevoStorage.ProjectGroups.Remove(sOldName);
			m_oDorbevoStorage.ProjectGroups.Add(sNewName, oListOfKeyValues);
		}
	}

	internal static void DeleteProjectGroup(string sProjectGroup)
	{
		if (m_oDorbevoStorage.ProjectGroups.ContainsKey(sProjectGroup))
		{
			m_oDorbevoStorage.ProjectGroups.Remove(sProjectGroup);
		}
	}

	internal static bool ProjectGroupExists(string sProjectGroup)
	{
		return m_oDorbevoStorage.ProjectGroups.ContainsKey(sProjectGroup);
	}

	/// <summary>
	/// Removes only the first pair whose source project file matches.
	/// </summary>
	internal static void DeleteProjectFromProjectGroup(string sProjectGroup, string sSourceProjectFile)
	{
        KeyValuePair<string, string> oFoundKeyValuePair;
        if (m_oDorbevoStorage.ProjectGroups.ContainsKey(sProjectGroup) && KeyInListOfKeyValues(sSourceProjectFile, m_oDorbevoStorage.ProjectGroups[sProjectGroup], out oFoundKeyValuePair))
		{
			m_oDorbevoStorage.ProjectGroups[sProjectGroup].Remove(oFoundKeyValuePair);
		}
	}

	internal static bool ProjectGroupContainsProjectFile(string sProjectGroup, string sSourceProjectFile)
	{
		if (m_oDorbevoStorage.ProjectGroups.ContainsKey(sProjectGroup) && KeyInListOfKeyValues(sSourceProjectFile, m_oDorbevoStorage.ProjectGroups[sProjectGroup]))
		{
            return true;
		}
        return false;
    }

	internal static void AddProjectGroup(string sProjectGroup)
	{
		if (!m_oDorbevoStorage.ProjectGroups.ContainsKey(sProjectGroup))
		{
			m_oDorbevoStorage.ProjectGroups.Add(sProjectGroup, new List<KeyValuePair<string, string>>());
		}
	}

	/// <summary>
	/// Creates the group when needed. A project already in the group keeps its old target path, and
	/// the new sTargetPath is not applied.
	/// </summary>
	internal static void AddProjectToGroup(string sProjectGroup, string sSourceProjectFile, string sTargetPath)
	{
		if (!m_oDorbevoStorage.ProjectGroups.ContainsKey(sProjectGroup))
		{
			m_oDorbevoStorage.ProjectGroups.Add(sProjectGroup, new List<KeyValuePair<string, string>>());
		}
		if (KeyInListOfKeyValues(sSourceProjectFile, m_oDorbevoStorage.ProjectGroups[sProjectGroup]))
		{
			return;
		}
		m_oDorbevoStorage.ProjectGroups[sProjectGroup].Add(new KeyValuePair<string, string>(sSourceProjectFile, sTargetPath));
	}

	/// <summary>
	/// A linear scan using ordinal string equality, in which the first match wins.
	/// </summary>
	private static bool KeyInListOfKeyValues(string sKey, List<KeyValuePair<string,string>> oListOfKeyValues)
	{
		foreach (KeyValuePair<string, string> oKeyValuePair in oListOfKeyValues)
		{
			if (oKeyValuePair.Key == sKey)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The same scan, but it also returns the match. With no match, the out value is the default
	/// pair with null key and value; callers check the result before using it.
	/// </summary>
	private static bool KeyInListOfKeyValues(string sKey, List<KeyValuePair<string, string>> oListOfKeyValues, out KeyValuePair<string, string> oFoundKeyValuePair)
	{
		foreach (KeyValuePair<string, string> oKeyValuePair in oListOfKeyValues)
		{
			if (oKeyValuePair.Key == sKey)
			{
				oFoundKeyValuePair = oKeyValuePair;
				return true;
			}
		}
        oFoundKeyValuePair = new KeyValuePair<string, string>();
        return false;
    }

	/// <summary>
	/// Tries the roaming application data folder, then the local one, then the machine-wide common
	/// one, moving on when a lookup throws, and appends a vendor and product subfolder. The folder
	/// is created if it is missing, so every read may touch the disk.
	/// </summary>
	internal static String ApplicationDataFolder
	{
		get
		{
			String folder = "\\LorriVik Inc\\" + App.ProductName;
			string appData = "";
			bool bFailed = false;
			try
			{
				appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + folder;
				if (string.IsNullOrEmpty(appData))
				{
					bFailed = true;
				}
			}
			catch
			{
				bFailed = true;
			}
			if (bFailed)
			{
				bool bFailed2 = false;
				try
				{
					appData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + folder;
					if (string.IsNullOrEmpty(appData))
					{
						bFailed2 = true;
					}
				}
				catch
				{
					bFailed2 = true;
				}
				if (bFailed2)
				{
					try
					{
						appData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + folder;
					}
					catch { }
				}
			}
			if (!Directory.Exists(appData))
			{
				Directory.CreateDirectory(appData);
			}
			return appData;
		}
	}
    
}
