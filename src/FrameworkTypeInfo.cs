/*
 * Loads and caches assemblies for reflection and turns reflected type names into source-style
 * names, with the type-parameter text and array suffix kept apart. It also writes default-value
 * text for parameters and rewrites code text for NameOf calls, interpolated strings and LINQ "(Of
 * ...)" type arguments. LoadedAssemblies is shared by the static constructor, OnAssemblyResolve,
 * FindGacAssembly and LoadAssembly: each looks there first and adds what it loads. Type data lives
 * in two ObjectManager instances that IsKnownType asks after basic types.
 * ConvertInterpolatedStrings tags each Format call it builds with StringInterpolationMarker, and
 * RestoreInterpolatedStrings undoes only the calls carrying that tag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

internal static class FrameworkTypeInfo
{
    internal const string ExtractingTypeInfoCaption = "Extracting .NET Framework Type Information...";
    internal const string ExtractingTypeInfoMessage = "Please wait for the extraction of .NET Framework type information";
    /// <summary>
    /// Appended as the last Format argument by ConvertInterpolatedStrings;
    /// RestoreInterpolatedStrings rewrites only Format calls whose last argument, trimmed, equals
    /// this text exactly.
    /// </summary>
    internal const string StringInterpolationMarker = "DorbevoStringInterpolationMarker";

    /// <summary>
    /// Type data from referenced assemblies, filled through LoadAssemblyTypes and
    /// LoadAssemblyTypesFromFile; ResetAssemblyTypes swaps in an empty manager while the loaded
    /// assemblies stay cached.
    /// </summary>
    internal static ObjectManager AssemblyTypes = new ObjectManager();
    /// <summary>
    /// Types known from the code being converted; IsKnownType asks this manager before
    /// AssemblyTypes.
    /// </summary>
    internal static ObjectManager ProjectTypes = new ObjectManager();
    /// <summary>
    /// HashSet's default comparer is ordinal, so lookups in this set are case-sensitive.
    /// </summary>
    internal static readonly HashSet<string> CloneMethodNames = new HashSet<string>()
        {
            "Clone",
            "GetObject",
            "MemberwiseClone"
        };
    /// <summary>
    /// Assemblies keyed by the text used to reach them: full names from the static constructor and
    /// FindGacAssembly, the requested name in OnAssemblyResolve, and the caller's exact text (full
    /// name, short name or path) in LoadAssembly. One assembly can sit under several keys, and each
    /// later add is guarded by ContainsKey because Dictionary.Add throws on a duplicate key.
    /// </summary>
    private static Dictionary<string, Assembly> LoadedAssemblies = new Dictionary<string, Assembly>();
    /// <summary>
    /// Memo for GetTypeNameParts; each Type is parsed once and later calls read the stored parts.
    /// </summary>
    private static Dictionary<Type, TypeNameParts> TypeNameCache = new Dictionary<Type, TypeNameParts>();
    /// <summary>
    /// Return-type rules per LINQ method. Read with the ExtensionReturnType summary, the ToArray
    /// row means T with "[]" appended, T taken from the source's type argument 0, while Count is
    /// System.Int32 and takes no type argument (-1).
    /// </summary>
    internal static readonly List<ExtensionReturnType> LinqReturnTypes = new List<ExtensionReturnType>()
        {
            new ExtensionReturnType("Any", "System.Boolean", "", "", -1),
            new ExtensionReturnType("AsEnumerable", "System.Collections.Generic.IEnumerable", "<T>", "", -1),
            new ExtensionReturnType("AsParallel", "System.Linq.ParallelQuery", "<T>", "", -1),
            new ExtensionReturnType("AsQueryable", "System.Linq.IQueryable", "<T>", "", -1),
            new ExtensionReturnType("Average", "T", "", "", -1),
            new ExtensionReturnType("Cast", "System.Collections.Generic.IEnumerable", "<T>", "", -1),
            new ExtensionReturnType("Count", "System.Int32", "", "", -1),
            new ExtensionReturnType("DefaultIfEmpty", "System.Collections.Generic.IEnumerable", "<T>", "", -1),
            new ExtensionReturnType("Distinct", "System.Collections.Generic.IEnumerable", "<T>", "", -1),
            new ExtensionReturnType("First", "T", "", "", 0),
            new ExtensionReturnType("FirstOrDefault", "T", "", "", 0),
            new ExtensionReturnType("Last", "T", "", "", 0),
            new ExtensionReturnType("LastOrDefault", "T", "", "", 0),
            new ExtensionReturnType("LongCount", "System.Int64", "", "", -1),
            new ExtensionReturnType("Max", "T", "", "", 0),
            new ExtensionReturnType("Min", "T", "", "", 0),
            new ExtensionReturnType("OfType", "System.Collections.Generic.IEnumerable", "<T>", "", -1),
            new ExtensionReturnType("Reverse", "System.Collections.Generic.IEnumerable", "<T>", "", -1),
            new ExtensionReturnType("Single", "T", "", "", 0),
            new ExtensionReturnType("SingleOrDefault", "T", "", "", 0),
            new ExtensionReturnType("Sum", "T", "", "", -1),
            new ExtensionReturnType("ToArray", "T", "", "[]", 0),
            new ExtensionReturnType("ToList", "System.Collections.Generic.List", "<T>", "", -1)
        };

    /// <summary>
    /// Holds the hint path being loaded in OnAssemblyResolve and is cleared in a finally; while it
    /// is set, a request whose name equals it skips the hint-path branch.
    /// </summary>
    private static string ResolvingCodeLibraryPath = "";

    /// <summary>
    /// Holds the redirected full name while Assembly.Load runs inside OnAssemblyResolve; a nested
    /// resolve for that same name skips the redirect branch instead of recursing into it.
    /// </summary>
    private static string ResolvingFullName = "";

    /// <summary>
    /// Key of the per-user value behind LastAssemblyResolutionFolder.
    /// </summary>
    private const string LastAssemblyFolderSetting = "Last Assembly Resolution Folder";

    /// <summary>
    /// Searched in this order by FindGacAssembly, so a GAC_MSIL copy wins over a GAC_64 or GAC_32
    /// copy of the same assembly.
    /// </summary>
    private static string[] GacFolders = new string[] { "GAC_MSIL", "GAC_64", "GAC_32" };
    /// <summary>
    /// Option key behind BypassAssemblyResolutionDialogs, stored as "true" or "false".
    /// </summary>
    private const string BypassDialogsSetting = "Bypass assembly resolution dialogs";
    /// <summary>
    /// Members every type inherits from System.Object; handed out as the same set instance by
    /// ObjectMethodNames.
    /// </summary>
    private static readonly HashSet<string> ObjectMemberNames = new HashSet<string>()
    {
        "GetType",
        "GetHashCode",
        "ToString",
        "ReferenceEquals",
        "Equals",
        "MemberwiseClone"
    };
    /// <summary>
    /// Full names that IsNonGenericCollectionType compares exactly.
    /// </summary>
    private static readonly HashSet<string> NonGenericCollectionTypes = new HashSet<string>()
        {
            "System.Xml.XmlAttributeCollection",
            "System.Xml.XmlNodeList",
            "System.Security.Cryptography.Xml.ReferenceList",
            "System.Security.Cryptography.Xml.EncryptionPropertyCollection"
        };

    /// <summary>
    /// Set by DetectWpfReference for a snippet; IsWpfReferenced returns it only when no project
    /// file is being converted.
    /// </summary>
    internal static bool SnippetReferencesWpf = false;

    /// <summary>
    /// Inclusive minimum and maximum argument counts of the value list that RemoveLinqTypeArguments
    /// checks before dropping a "(Of ...)" group; methods are processed in list order.
    /// </summary>
    private static readonly List<LinqMethodArgs> LinqMethodArgCounts = new List<LinqMethodArgs>()
    {
        new LinqMethodArgs("Aggregate", 1, 3),
        new LinqMethodArgs("All", 1, 1),
        new LinqMethodArgs("Any", 0, 1),
        new LinqMethodArgs("AsEnumerable", 0, 0),
        new LinqMethodArgs("Concat", 1, 1),
        new LinqMethodArgs("Contains", 1, 2),
        new LinqMethodArgs("Count", 0, 1),
        new LinqMethodArgs("DefaultIfEmpty", 0, 1),
        new LinqMethodArgs("Distinct", 0, 1),
        new LinqMethodArgs("ElementAt", 1, 1),
        new LinqMethodArgs("ElementAtOrDefault", 1, 1),
        new LinqMethodArgs("Except", 1, 2),
        new LinqMethodArgs("First", 0, 1),
        new LinqMethodArgs("FirstOrDefault", 0, 1),
        new LinqMethodArgs("GroupBy", 1, 4),
        new LinqMethodArgs("GroupJoin", 5, 5),
        new LinqMethodArgs("Intersect", 1, 2),
        new LinqMethodArgs("Join", 4, 5),
        new LinqMethodArgs("Last", 0, 1),
        new LinqMethodArgs("LastOrDefault", 0, 1),
        new LinqMethodArgs("LongCount", 0, 1),
        new LinqMethodArgs("Max", 1, 1),
        new LinqMethodArgs("Min", 1, 1),
        new LinqMethodArgs("OrderBy", 1, 2),
        new LinqMethodArgs("OrderByDescending", 1, 2),
        new LinqMethodArgs("Reverse", 0, 0),
        new LinqMethodArgs("Select", 1, 1),
        new LinqMethodArgs("SelectMany", 1, 2),
        new LinqMethodArgs("SequenceEqual", 1, 2),
        new LinqMethodArgs("Single", 0, 1),
        new LinqMethodArgs("SingleOrDefault", 0, 1),
        new LinqMethodArgs("Skip", 1, 1),
        new LinqMethodArgs("SkipWhile", 1, 1),
        new LinqMethodArgs("Sum", 1, 1),
        new LinqMethodArgs("Take", 1, 1),
        new LinqMethodArgs("TakeWhile", 1, 1),
        new LinqMethodArgs("ThenBy", 1, 2),
        new LinqMethodArgs("ThenByDescending", 1, 2),
        new LinqMethodArgs("ToArray", 0, 0),
        new LinqMethodArgs("ToDictionary", 1, 3),
        new LinqMethodArgs("ToList", 0, 0),
        new LinqMethodArgs("ToLookup", 1, 3),
        new LinqMethodArgs("Union", 1, 2),
        new LinqMethodArgs("Where", 1, 1)
    };

    /// <summary>
    /// Runs once before the class is first used: it hooks the resolve handler for the whole
    /// AppDomain, so the handler answers every failed bind in the process, then seeds
    /// LoadedAssemblies with the already loaded assemblies keyed by full name.
    /// </summary>
    static FrameworkTypeInfo()
    {
        AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(OnAssemblyResolve);

        foreach (Assembly CurrentAssembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            // Keep the loaded assembly in memory so it does not need to be resolved again later.
            LoadedAssemblies.Add(CurrentAssembly.FullName, CurrentAssembly);
        }
    }

    /// <summary>
    /// Clears only the assembly type data; LoadedAssemblies, TypeNameCache and ProjectTypes keep
    /// their contents.
    /// </summary>
    internal static void ResetAssemblyTypes()
    {
        AssemblyTypes = new ObjectManager();
    }

    // This function will check the loaded assemblies first, then the referenced code library paths,
    // and finally the .NET Framework version recorded for the assembly.
    private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
    {
        // Exact match on the requested display name; keys added by LoadAssembly may be short names
        // or paths and match only when a request uses that same text.
        if (LoadedAssemblies.ContainsKey(args.Name))
        {
            return LoadedAssemblies[args.Name];
        }

        if (args.Name != ResolvingCodeLibraryPath && ProjectFileUtilities.HintPaths.Count > 0)
        {
            string CurrentName;
            int CommaIndex = args.Name.IndexOf(',');
            if (CommaIndex > -1)
            {
                CurrentName = args.Name.Substring(0, CommaIndex).TrimEnd();
            }
            else
            {
                CurrentName = args.Name;
            }

            string CodeLibPath;
            if (ProjectFileUtilities.HintPaths.TryGetValue(CurrentName, out CodeLibPath))
            {
                // An empty or missing hint path falls through to the redirect branch instead of
                // failing here.
                if (!string.IsNullOrEmpty(CodeLibPath) && File.Exists(CodeLibPath))
                {
                    ResolvingCodeLibraryPath = CodeLibPath;
                    try
                    {
                        // LoadFrom has no catch here, so its exceptions leave the handler; the
                        // finally still clears the guard.
                        Assembly FoundAssembly = Assembly.LoadFrom(CodeLibPath);
                        if (FoundAssembly != null)
                        {
                            if (!LoadedAssemblies.ContainsKey(args.Name))
                            {
                                // Cached under the requested name, not the loaded assembly's full
                                // name, so the same request is answered by the first check next
                                // time.
                                LoadedAssemblies.Add(args.Name, FoundAssembly);
                            }
                            return FoundAssembly;
                        }
                    }
                    finally
                    {
                        ResolvingCodeLibraryPath = "";
                    }
                }
            }
        }

        // Fall back to loading the assembly with the recorded .NET Framework version.
        if (args.Name != ResolvingFullName && ProjectFileUtilities.BindingRedirects.Count > 0 && IsFullAssemblyName(args.Name))
        {
            // Redirect branch: only for full display names and only when binding redirects were
            // recorded; the short name before the first comma selects the redirect version.
            int CommaIndex = args.Name.IndexOf(',');
            if (CommaIndex > -1)
            {
                string CurrentName = args.Name.Substring(0, CommaIndex).TrimEnd();

                string CurrentVersion;
                if (ProjectFileUtilities.BindingRedirects.ContainsKey(CurrentName))
                {
                    // "Version=" is found case-insensitively and must be followed by another
                    // comma, so a name whose version is its last part is not redirected.
                    int VersionIndex = Extensions.IndexOfIgnoreCase(args.Name, "Version=");
                    if (VersionIndex > -1)
                    {
                        int FollowingCommaIndex = args.Name.IndexOf(',', VersionIndex);
                        if (FollowingCommaIndex > -1)
                        {
                            CurrentVersion = ProjectFileUtilities.BindingRedirects[CurrentName];

                            string NewFullName = args.Name.Substring(0, VersionIndex) + "Version=" + CurrentVersion + args.Name.Substring(FollowingCommaIndex);
                            ResolvingFullName = NewFullName;
                            try
                            {
                                // Assembly.Load can raise AssemblyResolve again;
                                // ResolvingFullName, set just above, makes that nested call skip
                                // this branch for the same name.
                                Assembly FoundAssembly = Assembly.Load(NewFullName);
                                if (FoundAssembly != null)
                                {
                                    if (!LoadedAssemblies.ContainsKey(args.Name))
                                    {
                                        // Cached under the original requested name, so later
                                        // requests for the old version get the redirected assembly
                                        // at the first check.
                                        LoadedAssemblies.Add(args.Name, FoundAssembly);
                                    }
                                    return FoundAssembly;
                                }
                            }
                            finally
                            {
                                ResolvingFullName = "";
                            }
                        }
                    }
                }
            }
        }
        // Returning null tells the runtime the handler could not supply the assembly, so the
        // original load fails as usual.
        return null;
    }

    /// <summary>
    /// Persisted per user through TorbeLio; an unset value reads as an empty string.
    /// </summary>
    internal static string LastAssemblyResolutionFolder
    {
        get
        {
            return TorbeLio.GetUserValue(LastAssemblyFolderSetting, "");
        }
        set
        {
            TorbeLio.SetUserValue(LastAssemblyFolderSetting, value);
        }
    }

    /// <summary>
    /// True when IndexOfInCode, searching from index 0, finds no occurrence of the project tag in
    /// the text.
    /// </summary>
    internal static bool IsNotVisualStudioProject(string projectText)
    {
        if (StringFunctions.IndexOfInCode(projectText, "<VisualStudioProject", 0, true, false, false) == -1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The prefix tests use StringFunctions.StartsWith, but "CSharp" may appear anywhere in the
    /// name, so "Microsoft.CSharp" is excluded as well.
    /// </summary>
    internal static bool IsExcludedAssembly(string assemblyName)
    {
        // Visual Studio, vshost, Microsoft.Build and the converter's own assemblies are skipped.
        return
            StringFunctions.StartsWith(assemblyName, "Microsoft.VisualStudio") ||
            StringFunctions.StartsWith(assemblyName, "vshost") ||
            StringFunctions.StartsWith(assemblyName, "Microsoft.Build") ||
            StringFunctions.StartsWith(assemblyName, App.ProductName) ||
            assemblyName.Contains("CSharp");
    }

    /// <summary>
    /// Exact-key lookup only; it never loads anything and returns null on a miss.
    /// </summary>
    internal static Assembly GetLoadedAssembly(string assemblyName)
    {
        if (LoadedAssemblies.ContainsKey(assemblyName))
        {
            return LoadedAssemblies[assemblyName];
        }
        return null;
    }

    /// <summary>
    /// Empty or excluded names give null, then a cached assembly is reused, and only then are the
    /// GAC folders under frameworkFolder walked. An exception during the walk is swallowed and
    /// gives null, since a successful load breaks out at once.
    /// </summary>
    internal static Assembly FindGacAssembly(string assemblyName, string frameworkFolder, string frameworkVersion, bool is64Bit)
    {
        // assemblyName is the full name or short name of the assembly to be found.
        // frameworkFolder is the .NET Framework folder with version.
        // frameworkVersion is the .NET Framework version number.
        // is64Bit - true if looking for a 64-bit assembly, false if looking for 32-bit assembly.
        if (assemblyName.Length == 0)
        {
            return null;
        }

        if (IsExcludedAssembly(assemblyName))
        {
            return null;
        }

        foreach (string EachAsmName in LoadedAssemblies.Keys)
        {
            if (EachAsmName == assemblyName || StringFunctions.StartsWith(EachAsmName, assemblyName + ","))
            {
                return LoadedAssemblies[EachAsmName];
            }
        }

        Assembly FoundAssembly = null;
        try
        {
            int AsmIndex;
            string CurrentPath;
            string[] Directories;
            string DesiredDirectory;
            string AssemblyPath;
            for (AsmIndex = 0; AsmIndex < GacFolders.Length; AsmIndex++)
            {
                // A 64-bit search looks in GAC_MSIL and GAC_64; a 32-bit search looks in GAC_MSIL
                // and GAC_32.
                if (is64Bit && GacFolders[AsmIndex] == "GAC_32")
                {
                    continue;
                }

                if (!is64Bit && GacFolders[AsmIndex] == "GAC_64")
                {
                    continue;
                }

                // The path is <frameworkFolder>\<GAC folder>\<assemblyName>, whose subfolders are
                // the installed versions; a missing folder moves on to the next GAC folder.
                CurrentPath = frameworkFolder + "\\" + GacFolders[AsmIndex] + "\\" + assemblyName;
                if (!Directory.Exists(CurrentPath))
                {
                    continue;
                }

                Directories = Directory.GetDirectories(CurrentPath);
                if (Directories == null || Directories.Length < 1)
                {
                    continue;
                }

                DesiredDirectory = "";
                if (Directories.Length > 1 && frameworkVersion.Length > 0)
                {
                    foreach (string EachDir in Directories)
                    {
                        if (assemblyName == "Microsoft.VisualBasic.Compatibility")
                        {
                            // This one is a little tricky since there is a 2.0.0.0 version and a 10.0.0.0 version.
                            // For 4.0.0.0, we will want the 10.0.0.0 version.
                            if (frameworkVersion != "4.0.0.0" || !EachDir.Contains("10.0.0.0"))
                            {
                                continue;
                            }
                            DesiredDirectory = EachDir;
                            break;
                        }

                        if (EachDir.Contains(frameworkVersion))
                        {
                            DesiredDirectory = EachDir;
                            break;
                        }
                    }
                }

                // Fallback is the first folder in GetDirectories order, which the file system does
                // not promise to sort.
                if (DesiredDirectory.Length == 0)
                {
                    DesiredDirectory = Directories[0];
                }

                // The dll is named after assemblyName inside the chosen version folder; if it is
                // absent the next GAC folder is tried.
                AssemblyPath = DesiredDirectory + "\\" + assemblyName + ".dll";
                if (File.Exists(AssemblyPath))
                {
                    FoundAssembly = Assembly.LoadFrom(AssemblyPath);
                    // The first GAC folder that yields the file ends the search.
                    break;
                }
            }
        }
        catch (Exception) { }

        // Cached under the loaded assembly's full name, which the comma-prefix scan above matches
        // on a later call with the short name.
        if (FoundAssembly != null && !LoadedAssemblies.ContainsKey(FoundAssembly.FullName))
        {
            LoadedAssemblies.Add(FoundAssembly.FullName, FoundAssembly);
        }
        return FoundAssembly;
    }

    /// <summary>
    /// Picks a loader from the shape of the name: a full display name, a path with a slash or
    /// backslash, or a bare short name. A result is cached under the caller's exact text, so one
    /// assembly reached by path and by name takes two keys.
    /// </summary>
    internal static Assembly LoadAssembly(string assemblyName)
    {
        // assemblyName is the full name, short name or file path of the assembly to be found.
        if (assemblyName.Length == 0)
        {
            return null;
        }

        if (IsExcludedAssembly(assemblyName))
        {
            return null;
        }

        if (LoadedAssemblies.ContainsKey(assemblyName))
        {
            return LoadedAssemblies[assemblyName];
        }

        Assembly FoundAssembly = null;
        try
        {
            if (IsFullAssemblyName(assemblyName))
            {
                try
                {
                    // A failure here is silent; the short-name retry below gets a second chance.
                    FoundAssembly = Assembly.Load(assemblyName);
                }
                catch { }
                if (FoundAssembly == null)
                {
                    string ShortName = GetShortAssemblyName(assemblyName);
                    FoundAssembly = Assembly.LoadWithPartialName(ShortName);
                }
            }
            else if (assemblyName.Contains(@"\") || assemblyName.Contains("/"))
            {
                // A path-like name loads only when the file exists; a missing file returns null
                // without any message.
                if (File.Exists(assemblyName))
                {
                    FoundAssembly = Assembly.LoadFrom(assemblyName);
                }
            }
            else
            {
                FoundAssembly = Assembly.LoadWithPartialName(assemblyName);
            }
        }
        catch (Exception ex)
        {
            // Errors from LoadFrom and the partial-name loads arrive here, since Assembly.Load
            // errors are caught above; the message is suppressed when the bypass option is set,
            // and null is returned either way.
            if (!BypassAssemblyResolutionDialogs)
            {
                AppUI.DisplayToMessageBoxOrConsole("Assembly loading failed for " + assemblyName + " with exception: " + ex.Message);
            }
        }

        if (FoundAssembly != null && !LoadedAssemblies.ContainsKey(assemblyName))
        {
            LoadedAssemblies.Add(assemblyName, FoundAssembly);
        }
        return FoundAssembly;
    }

    /// <summary>
    /// Returns ObjectManager.LoadTypes's answer for the name unchanged.
    /// </summary>
    internal static bool LoadAssemblyTypes(string assemblyName, bool loadAllTypes)
    {
        if (AssemblyTypes.LoadTypes(assemblyName, loadAllTypes))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// fileExists only reports whether assemblyPath is on disk. When it is but LoadTypes fails, an
    /// entry naming assemblyName rather than the path is added to the caller's list for
    /// ReportUnresolvedAssemblies; a missing file adds nothing.
    /// </summary>
    internal static void LoadAssemblyTypesFromFile(string assemblyPath, string assemblyName, List<UnresolvedAssembly> unresolvedAssemblies, out bool fileExists, bool loadAllTypes)
    {
        if (File.Exists(assemblyPath))
        {
            fileExists = true;
            if (!AssemblyTypes.LoadTypes(assemblyPath, loadAllTypes))
            {
                UnresolvedAssembly Entry = new UnresolvedAssembly();
                Entry.AssemblyName = assemblyName;

                unresolvedAssemblies.Add(Entry);
            }
        }
        else
        {
            fileExists = false;
        }
    }

    internal static bool IsFullAssemblyName(string assemblyName)
    {
        // A full display name includes the version, culture and public key token.
        return assemblyName.Contains("Version") && assemblyName.Contains("Culture") && assemblyName.Contains("PublicKeyToken");
    }

    internal static string GetShortAssemblyName(string assemblyName)
    {
        int CommaIndex = assemblyName.IndexOf(',');
        if (CommaIndex > -1)
        {
            return assemblyName.Substring(0, CommaIndex).TrimEnd();
        }
        return assemblyName;
    }

    /// <summary>
    /// Cuts a reflected name at its first backtick and turns '+' into '.'.
    /// "System.Collections.Generic.List`1" and "List`1[System.Int32]" give the part before the
    /// backtick, "A+B" gives "A.B" and null gives "". The result is empty when the generic is not
    /// the last nesting level, as in "Outer`1+Inner", because '+' or '.' follows the arity.
    /// </summary>
    internal static string GetNonGenericTypeName(string name)
    {
        try
        {
            if (name == null) return "";
            int ApostropheIndex = name.IndexOf('`');
            if (ApostropheIndex > -1)
            {
                int OpenBracketIndex = name.IndexOf('[', ApostropheIndex);
                if (OpenBracketIndex > -1)
                {
                    // The text between the backtick and '[' should be just the arity, as "1" in
                    // "List`1[System.Int32]"; a '+' or '.' there means a nested type follows the
                    // generic part.
                    string TypeParamCount = name.Substring(ApostropheIndex + 1, OpenBracketIndex - ApostropheIndex - 1);
                    if (TypeParamCount.IndexOf('+') > -1 || TypeParamCount.IndexOf('.') > -1)
                    {
                        return "";
                    }
                }
                else if (name.Substring(ApostropheIndex).IndexOf('+') > -1 || name.Substring(ApostropheIndex).IndexOf('.') > -1)
                {
                    return "";
                }

                return name.Substring(0, ApostropheIndex).TrimEnd().Replace('+', '.');
            }
            return name.Replace('+', '.');
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Turns a reflected generic name into source form, recursing for each type argument.
    /// "System.Collections.Generic.Dictionary`2[System.String,System.Int32]" gives typeName
    /// "System.Collections.Generic.Dictionary", typeParameters "&lt;System.String,
    /// System.Int32&gt;" and count 2. A name lacking '[' or a backtick only has '+' turned into
    /// '.', so "System.Int32[]" comes back whole.
    /// </summary>
    private static void ParseGenericTypeName(string reflectedName, out string typeName, out string typeParameters, out int typeParameterCount)
    {
        typeName = "";
        typeParameters = "";
        typeParameterCount = 0;

        try
        {
            int OpenSquareIndex = reflectedName.IndexOf('[');

            if (OpenSquareIndex > -1 && reflectedName.IndexOf('`') > -1)
            {
                // An unmatched '[' leaves all three outputs at their empty defaults.
                int SquareCloseIndex = BracketHelper.FindMatchingClose(reflectedName, OpenSquareIndex, BracketType.Square);
                if (SquareCloseIndex == -1)
                {
                    return;
                }

                string AllParams = reflectedName.Substring(OpenSquareIndex, 1 + SquareCloseIndex - OpenSquareIndex);

                string NameWithAppendedParams = reflectedName.Substring(0, OpenSquareIndex).TrimEnd();

                string ParamsWithoutSquares = BracketHelper.GetBracketContents(AllParams, 0, AllParams.Length - 1).Trim();
                // The top-level type arguments in order, and the nesting levels of the name split
                // on '+'; each level takes as many arguments as its arity from the front of
                // NonNestedParams.
                string[] NonNestedParams = StringFunctions.SplitOutsideBrackets(ParamsWithoutSquares, ',', false);
                string[] NameParts = StringFunctions.SplitOutsideBrackets(NameWithAppendedParams, '+', false);

                int ParameterConsumed = 0;
                string NewName = "";
                string NewParams = "";
                for (int EntryIndex = 0; EntryIndex < NameParts.Length; EntryIndex++)
                {
                    string EachNamePart = NameParts[EntryIndex].Trim();

                    if (NewName.Length > 0)
                    {
                        NewName += ".";
                    }

                    int ApostropheIndex = EachNamePart.IndexOf('`');
                    if (ApostropheIndex > -1)
                    {
                        // The arity after the backtick, such as 2 for "Dictionary`2".
                        int TotalParams = Convert.ToInt32(EachNamePart.Substring(ApostropheIndex + 1));
                        string CurrentParams = "<";
                        for (int ParamIndex = 1; ParamIndex <= TotalParams; ParamIndex++)
                        {
                            ParameterConsumed++;
                            if (ParamIndex > 1)
                            {
                                CurrentParams += ", ";
                            }

                            string CurrentParam = NonNestedParams[ParameterConsumed - 1].Trim();
                            // Assembly-qualified arguments come wrapped as "[System.Int32,
                            // mscorlib, Version=...]"; the outer brackets are dropped and the text
                            // is cut at the first comma unless a '[' comes first, in which case
                            // that comma belongs to a nested argument list.
                            if (Extensions.StartsWith(CurrentParam, '['))
                            {
                                CurrentParam = CurrentParam.Substring(1, CurrentParam.Length - 2);
                                int CommaIndex = CurrentParam.IndexOf(',');
                                int SquareIndex = CurrentParam.IndexOf('[');
                                if (CommaIndex > -1)
                                {
                                    if (SquareIndex == -1 || CommaIndex < SquareIndex)
                                    {
                                        CurrentParam = CurrentParam.Substring(0, CommaIndex).TrimEnd();
                                    }
                                }
                            }

                            string NewCurrentName;
                            string NewCurrentParam;
                            int NewParamCount;
                            ParseGenericTypeName(CurrentParam, out NewCurrentName, out NewCurrentParam, out NewParamCount);

                            CurrentParams += NewCurrentName + NewCurrentParam;
                        }
                        CurrentParams += ">";

                        NewName += EachNamePart.Substring(0, ApostropheIndex).TrimEnd();

                        // Arguments of the innermost level go to typeParameters and those of
                        // enclosing levels stay in the name: "Outer`1+Inner`1[A,B]" gives typeName
                        // "Outer<A>.Inner", typeParameters "<B>" and count 1.
                        if (EntryIndex == NameParts.Length - 1)
                        {
                            NewParams = CurrentParams;
                            typeParameterCount = TotalParams;
                        }
                        else
                        {
                            NewName += CurrentParams;
                        }
                    }
                    else
                    {
                        NewName += EachNamePart;
                    }
                }

                // Every top-level argument must have been taken by some level; otherwise typeName
                // and typeParameters stay empty.
                if (ParameterConsumed != NonNestedParams.Length)
                {
                    return;
                }

                typeName = NewName;
                typeParameters = NewParams;
            }
            else
            {
                typeName = reflectedName.Replace('+', '.');
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// True for a class whose direct base type has the short name MulticastDelegate, or when
    /// typeName is "Delegate"; a type that is not a class gives false.
    /// </summary>
    internal static bool IsDelegateType(Type type, string typeName)
    {
        if (type.IsClass)
        {
            string BaseTypeName;
            string FullBaseName;
            GetBaseTypeNames(type, out BaseTypeName, out FullBaseName);
            return BaseTypeName == "MulticastDelegate" || typeName == "Delegate";
        }
        return false;
    }

    /// <summary>
    /// Maps an interface named with a leading '_' to the same name without it, in the same
    /// namespace: "_Widget" with full name "Ns._Widget" gives "Widget" and "Ns.Widget". With no dot
    /// in fullName, fullClassName is empty but the result is still true.
    /// </summary>
    internal static bool IsUnderscoredInterface(Type type, string typeName, string fullName, out string className, out string fullClassName)
    {
        if (type.IsInterface && Extensions.StartsWith(typeName, '_'))
        {
            className = typeName.Substring(1);

            int IndexOfLastDot = fullName.LastIndexOf('.');
            if (IndexOfLastDot > -1)
            {
                fullClassName = fullName.Substring(0, IndexOfLastDot) + "." + className;
            }
            else
            {
                fullClassName = "";
            }
            return true;
        }

        className = "";
        fullClassName = "";
        return false;
    }

    /// <summary>
    /// Splits a Type's name into base name, type-parameter text and array suffix, cached per Type
    /// so later calls skip the parsing; a by-reference '&amp;' is trimmed from the name.
    /// </summary>
    internal static void GetTypeNameParts(Type type, out string typeName, out string typeParameters, out string arraySuffix)
    {
        TypeNameParts Info;
        if (TypeNameCache.TryGetValue(type, out Info))
        {
            typeName = Info.TypeName;
            typeParameters = Info.TypeParameters;
            arraySuffix = Info.ArraySuffix;
            return;
        }

        typeParameters = "";
        arraySuffix = "";
        string ConvertedType;

        // Generic just means there are type parameters.  It could be a non-generic type nested in a generic type. 
        // In that case type.Name is the nested type name, not including nesting type parameters.
        // It could also be a closed type if not called via the GetGenericTypeDefinition() function.
        if (type.IsGenericType)
        {
            int ParamCount;
            // FullName is null for a type built on open generic parameters, so ToString supplies
            // the text instead.
            if (type.FullName != null)
            {
                // For List<int>, "System.Collections.Generic.List`1[[System.Int32, mscorlib,
                // ...]]" parses to "System.Collections.Generic.List" and "<System.Int32>".
                ParseGenericTypeName(type.FullName, out ConvertedType, out typeParameters, out ParamCount);
            }
            else
            {
                ParseGenericTypeName(type.ToString(), out ConvertedType, out typeParameters, out ParamCount);
            }
            // This path never sets an array suffix; an empty parse result stays empty and is
            // cached that way.
            typeName = GetNonGenericTypeName(ConvertedType).TrimEnd(new char[] { '&' });

            TypeNameCache.Add(type, new TypeNameParts(typeName, typeParameters, arraySuffix));
            return;
        }

        // ToString shows nesting with '+', which becomes '.', and a by-reference type ends in '&',
        // which is removed.
        ConvertedType = type.ToString().Replace('+', '.');
        ConvertedType = ConvertedType.TrimEnd(new char[] { '&' });

        // Only names ending in ']' are examined for array rank or argument brackets; any other
        // name is kept as it is.
        if (ConvertedType[ConvertedType.Length - 1] == ']')
        {
            int LastOpeningSquare = BracketHelper.FindMatchingOpen(ConvertedType, ConvertedType.Length - 1, BracketType.Square);

            // There might be type arguments in a nested type, so every square bracket group
            // after the first one is checked. If a group is followed by something other than
            // another opening bracket, the brackets belong to the type arguments.

            if (LastOpeningSquare > -1)
            {
                bool ArrayPart = true;
                int FirstOpeningSquare = LastOpeningSquare;
                while (IsArrayRankChar(ConvertedType[FirstOpeningSquare + 1]))
                {
                    int ClosingSquareBracketIndex = BracketHelper.FindMatchingClose(ConvertedType, FirstOpeningSquare, BracketType.Square);
                    if (ClosingSquareBracketIndex > -1)
                    {
                        if (ClosingSquareBracketIndex + 1 < ConvertedType.Length && StringFunctions.NextNonWhitespaceChar(ConvertedType, ClosingSquareBracketIndex + 1) == '[')
                        {
                            FirstOpeningSquare = ConvertedType.IndexOf('[', ClosingSquareBracketIndex + 1);
                        }
                        else
                        {
                            ArrayPart = false;
                            break;
                        }
                    }
                }

                // When ArrayPart holds, the text from FirstOpeningSquare on becomes arraySuffix
                // and the part before it is parsed for the name and parameters.
                if (ArrayPart)
                {
                    int ArrayDeclIndex = FirstOpeningSquare;
                    arraySuffix = ConvertedType.Substring(ArrayDeclIndex);
                    string NonArrayPart = ConvertedType.Substring(0, ArrayDeclIndex).TrimEnd();

                    string NonGenericType;
                    string ParamsForNameOnly;
                    int FreeParamCount;
                    ParseGenericTypeName(NonArrayPart, out NonGenericType, out ParamsForNameOnly, out FreeParamCount);

                    typeName = GetNonGenericTypeName(NonGenericType);
                    typeParameters = ParamsForNameOnly;
                }
                else
                {
                    // Otherwise the whole text is parsed, and typeParameters is replaced only when
                    // parsing produced some.
                    string Params;
                    string NonGenericType;
                    int NonNestedParamCount;
                    ParseGenericTypeName(ConvertedType, out NonGenericType, out Params, out NonNestedParamCount);

                    typeName = GetNonGenericTypeName(NonGenericType);
                    if (!string.IsNullOrEmpty(Params))
                    {
                        typeParameters = Params;
                    }
                }
            }
            else
            {
                typeName = ConvertedType;
            }
        }
        else
        {
            typeName = ConvertedType;
        }

        // The TryGetValue at the top ensures this Add never meets a key that is already present.
        TypeNameCache.Add(type, new TypeNameParts(typeName, typeParameters, arraySuffix));
    }

    /// <summary>
    /// Character codes above 122 ('z') count, so '{', '~' and every non-ASCII character qualify; an
    /// empty name gives false.
    /// </summary>
    internal static bool StartsWithExtendedChar(string name)
    {
        if (name.Length > 0 && Convert.ToInt32(name[0]) > 122)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Removes every "partial " word from the code in place; the last ReplaceWord argument is true
    /// for every source language except VB.
    /// </summary>
    internal static void RemovePartialModifier(ref string code, string context)
    {
        StringFunctions.ReplaceWord(ref code, "partial ", "", false, false, App.SourceLanguage != CodeLanguage.VBCode);
    }

    /*
       This function returns an initializer that provides the default value of a parameter,
       for use in a constructed function prototype.
    */
    internal static string GetDefaultValueInitializer(ParameterInfo parameter)
    {
        try
        {
            // A null default becomes the target language's null keyword.
            if (parameter.DefaultValue == null)
            {
                return Keywords.Null;
            }

            string ParamType;
            if (parameter.ParameterType.IsGenericType)
            {
                // Generic parameter types lose their arity text; '+' becomes '.' and a
                // by-reference '&' is trimmed, so a ref string parameter compares as
                // "System.String".
                ParamType = GetNonGenericTypeName(parameter.ParameterType.ToString().Replace('+', '.')).TrimEnd(new char[] { '&' });
            }
            else
            {
                ParamType = parameter.ParameterType.ToString().Replace('+', '.').TrimEnd(new char[] { '&' });
            }

            if (ParamType == "System.String" || ParamType == "System.Char")
            {
                // The default's text is wrapped in double quotes, so a default of abc yields
                // "abc", quotes included.
                return "\"" + parameter.DefaultValue.ToString() + "\"";
            }

            // A Missing default gets the target's Missing.Value spelling; targets other than C++
            // and C# get the null keyword.
            if (parameter.DefaultValue.ToString() == "System.Reflection.Missing")
            {
                if (App.TargetLanguage == CodeLanguage.CPlusCode)
                {
                    return "System::Reflection::Missing.Value";
                }
                else if (App.TargetLanguage == CodeLanguage.CSharpCode)
                {
                    return "System.Reflection.Missing.Value";
                }
                else
                {
                    return Keywords.Null;
                }
            }

            // With a Java target, DateTime defaults skip this block and fall through to the plain
            // text below.
            if (App.TargetLanguage != CodeLanguage.JavaCode && ParamType == "System.DateTime")
            {
                if (App.TargetLanguage == CodeLanguage.CPlusCode)
                {
                    return "System::DateTime::Parse(\"" + parameter.DefaultValue.ToString() + "\")";
                }
                else if (App.TargetLanguage == CodeLanguage.CSharpCode)
                {
                    return "System.DateTime.Parse(\"" + parameter.DefaultValue.ToString() + "\")";
                }
                else
                {
                    return "\"" + parameter.DefaultValue.ToString() + "\"";
                }
            }

            string DefaultValStr = parameter.DefaultValue.ToString();
            // Boolean ToString text is capitalised, so it is lowered to the keyword spelling.
            if (DefaultValStr == "True")
            {
                DefaultValStr = "true";
            }
            else if (DefaultValStr == "False")
            {
                DefaultValStr = "false";
            }
            else if (parameter.ParameterType.BaseType != null && parameter.ParameterType.BaseType.FullName == "System.Enum")
            {
                if (App.TargetLanguage == CodeLanguage.CPlusCode)
                {
                    DefaultValStr = parameter.ParameterType.FullName.Replace('+', '.') + "::" + DefaultValStr;
                }
                else
                {
                    DefaultValStr = parameter.ParameterType.FullName.Replace('+', '.') + "." + DefaultValStr;
                }
            }

            return DefaultValStr;
        }
        catch
        {
            // Any exception during the conversion yields the null keyword instead of reaching the
            // caller.
            return Keywords.Null;
        }
    }

    /// <summary>
    /// Stored as lower-case "true" or "false"; Convert.ToBoolean reads either case, and an unset
    /// option reads as false.
    /// </summary>
    internal static bool BypassAssemblyResolutionDialogs
    {
        get
        {
            return Convert.ToBoolean(TorbeLio.GetOptionValue(BypassDialogsSetting, "false"));
        }
        set
        {
            TorbeLio.SetOptionValue(BypassDialogsSetting, value.ToString().ToLower());
        }
    }

    /// <summary>
    /// One console line per entry, preferring AssemblyName over ProjectName; an entry with both
    /// empty prints nothing, and an exception ends the loop with a single generic line.
    /// </summary>
    internal static void ReportUnresolvedAssemblies(List<UnresolvedAssembly> unresolvedAssemblies)
    {
        // Do nothing if this is a GUI Converter.
        if (AppUI.ShowConsoleUI)
        {
            try
            {
                foreach (UnresolvedAssembly Entry in unresolvedAssemblies)
                {
                    if (Entry.AssemblyName.Length > 0)
                    {
                        Console.WriteLine("The " + Entry.AssemblyName + " assembly could not be resolved.");
                    }
                    else if (Entry.ProjectName.Length > 0)
                    {
                        Console.WriteLine("The " + Entry.ProjectName + " project assembly could not be resolved.");
                    }
                }
            }
            catch
            {
                Console.WriteLine("Error displaying assembly resolution failure messages to console.");
            }
        }
    }

    /// <summary>
    /// Returns the shared set itself, so a caller that changes it changes it for every later
    /// caller.
    /// </summary>
    internal static HashSet<string> ObjectMethodNames
    {
        get
        {
            return ObjectMemberNames;
        }
    }

    /// <summary>
    /// Exact, case-sensitive names without type arguments; "Dictionary&lt;string, int&gt;" or a
    /// lower-case spelling gives false.
    /// </summary>
    internal static bool IsDictionaryType(string typeName)
    {
        switch (typeName)
        {
            case "Dictionary":     // Since Using import statements can allow for the short type name.
            case "System.Collections.Generic.Dictionary":
            case "IDictionary":
            case "System.Collections.Generic.IDictionary":
            case "SortedDictionary":
            case "System.Collections.Generic.SortedDictionary":
                return true;
            default:
                break;
        }

        return false;
    }

    /// <summary>
    /// A readable property gives its getter or null; the setter is considered only for write-only
    /// properties. Protected accessors pass, since only private and internal count as non-public
    /// here.
    /// </summary>
    internal static MethodInfo GetAccessorMethod(PropertyInfo property)
    {
        if (property.CanRead)
        {
            MethodInfo GetMethod = property.GetGetMethod(true);
            if (GetMethod == null || IsNonPublicMethod(GetMethod))
            {
                return null;
            }
            return GetMethod;
        }
        else if (property.CanWrite)
        {
            MethodInfo SetMethod = property.GetSetMethod(true);
            if (SetMethod == null || IsNonPublicMethod(SetMethod))
            {
                return null;
            }
            return SetMethod;
        }
        return null;
    }

    /// <summary>
    /// FlattenHierarchy adds inherited public and protected static members to the instance and
    /// static members of every accessibility.
    /// </summary>
    internal static BindingFlags AllMembersFlags
    {
        get
        {
            return BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
        }
    }

    internal static BindingFlags InstanceMembersFlags
    {
        get
        {
            return BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
        }
    }

    /// <summary>
    /// Holds neither Instance nor Static, so a reflection call with only these flags returns
    /// nothing until one of them is added.
    /// </summary>
    internal static BindingFlags PublicAndNonPublicFlags
    {
        get
        {
            return BindingFlags.Public | BindingFlags.NonPublic;
        }
    }

    /// <summary>
    /// Private or internal nested types; protected ones are not counted.
    /// </summary>
    internal static bool IsNestedNonPublic(Type type)
    {
        return type.IsNestedPrivate || type.IsNestedAssembly;
    }

    /// <summary>
    /// Private or internal methods; protected and protected internal ones are not counted, and
    /// IsNonPublicField applies the same rule to fields.
    /// </summary>
    internal static bool IsNonPublicMethod(MethodInfo method)
    {
        return method.IsPrivate || method.IsAssembly;
    }

    internal static bool IsNonPublicField(FieldInfo field)
    {
        return field.IsPrivate || field.IsAssembly;
    }

    // the character after '[' in an array rank: "[]" or "[,]", "[,,]" ...
    private static bool IsArrayRankChar(char c)
    {
        return c == ']' || c == ',';
    }

    /// <summary>
    /// Infers name, type and bounds only from the first comma-separated item of the curly group at
    /// startIndex, so braces holding "a, b" use just "a"; empty braces leave all three outputs
    /// empty.
    /// </summary>
    internal static void GetSubarrayDimension(string code, int startIndex, out string arrayName, out string arrayType, out string arrayBounds)
    {
        arrayName = "";
        arrayType = "";
        arrayBounds = "";

        string SubarrayDim = BracketHelper.GetBracketContents(code, startIndex, BracketType.Curly).Trim();
        if (SubarrayDim.Length > 0)
        {
            string[] DimParams = StringFunctions.SplitOutsideBrackets(SubarrayDim, ',', false);
            TypeInference.TryGetExpressionType(DimParams[0].Trim(), true, out arrayName, out arrayType, out arrayBounds);
        }
    }

    /// <summary>
    /// List&lt;int&gt; gives "List" and "System.Collections.Generic.List". A null FullName makes
    /// the full name equal the short one, and a type nested in a generic type gets an empty full
    /// name, because a dot follows its arity text.
    /// </summary>
    internal static void GetTypeNames(Type type, out string typeName, out string fullName)
    {
        if (type.IsGenericType)
        {
            typeName = GetNonGenericTypeName(type.Name);
        }
        else
        {
            typeName = type.Name;
        }

        if (type.FullName == null)
        {
            fullName = typeName;
            return;
        }

        if (type.IsGenericType)
        {
            fullName = GetNonGenericTypeName(type.FullName.Replace('+', '.'));
        }
        else
        {
            fullName = type.FullName.Replace('+', '.');
        }
    }

    /// <summary>
    /// Names of the direct base type only; interfaces and System.Object have no base type and give
    /// empty strings.
    /// </summary>
    internal static void GetBaseTypeNames(Type type, out string typeName, out string fullName)
    {
        if (type.BaseType != null)
        {
            GetTypeNames(type.BaseType, out typeName, out fullName);
        }
        else
        {
            typeName = "";
            fullName = "";
        }
    }

    internal static bool IsNonGenericCollectionType(string typeName)
    {
        return NonGenericCollectionTypes.Contains(typeName);
    }

    /// <summary>
    /// Only the two base types themselves match; a derived form's own name gives false.
    /// </summary>
    internal static bool IsWinFormsControlType(string typeName)
    {
        return typeName == "System.Windows.Forms.Form"
                || typeName == "System.Windows.Forms.Control";
    }

    /// <summary>
    /// Checks every interface the type implements, inherited ones included, by the name
    /// "IEnumerable`1" in any namespace. An interface is not among its own GetInterfaces, so
    /// IEnumerable&lt;int&gt; itself gives false.
    /// </summary>
    internal static bool ImplementsGenericIEnumerable(Type type)
    {
        foreach (Type IndivBaseInterface in type.GetInterfaces())
        {
            if (IndivBaseInterface.IsGenericType && IndivBaseInterface.Name == "IEnumerable`1")
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same search as ImplementsGenericIEnumerable, for "ICollection`1".
    /// </summary>
    internal static bool ImplementsGenericICollection(Type type)
    {
        foreach (Type IndivBaseInterface in type.GetInterfaces())
        {
            if (IndivBaseInterface.IsGenericType && IndivBaseInterface.Name == "ICollection`1")
            {
                return true;
            }
        }

        return false;
    }

    internal static bool ImplementsICollection(Type type)
    {
        foreach (Type IndivBaseInterface in type.GetInterfaces())
        {
            if (IndivBaseInterface.FullName != null && IndivBaseInterface.FullName == "System.Collections.ICollection")
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Full names without type arguments; a short name such as "HashSet" gives false.
    /// </summary>
    internal static bool IsGenericCollectionType(string typeName)
    {
        switch (typeName)
        {
            case "System.Collections.Generic.ICollection":
            case "System.Collections.Generic.HashSet":
            case "System.Collections.Generic.Queue":
            case "System.Collections.Generic.Stack":
            case "System.Collections.Generic.LinkedList":
                return true;
        }

        return false;
    }

    /// <summary>
    /// The first source that knows the name wins: basic types, then project types, then assembly
    /// types.
    /// </summary>
    internal static bool IsKnownType(string typeName)
    {
        if (TypeInference.IsBasicType(typeName))
        {
            return true;
        }

        if (ProjectTypes.IsKnownType(typeName))
        {
            return true;
        }

        if (AssemblyTypes.IsKnownType(typeName))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each entry's ID is its own unless ArgumentIndex is set and arguments are present; then the
    /// item at that index of ArgumentList.Split replaces it, if the split has that many items.
    /// ArgumentIndex 1 with a split of ["x", "y"] gives "y". A name with no entries adds nothing.
    /// </summary>
    internal static void RegisterReplacements(string name, string arguments)
    {
        List<ReplacementEntry> ReplacementList = ReplacementData.GetReplacements(name);
        if (ReplacementList != null)
        {
            string ReplaceID;
            foreach (ReplacementEntry EachEntry in ReplacementList)
            {
                ReplaceID = EachEntry.ReplacementId;
                if (EachEntry.ArgumentIndex > -1 && arguments.Length > 0)
                {
                    List<string> Args = ArgumentList.Split(arguments);
                    if (Args.Count > EachEntry.ArgumentIndex)
                    {
                        ReplaceID = Args[EachEntry.ArgumentIndex];
                    }
                }
                Replacements.Add(EachEntry.Category, EachEntry.Scope, EachEntry.Name, ReplaceID, EachEntry.Options);
            }
        }
    }

    /// <summary>
    /// The two outputs are never both true: [Out] without [In] is out, and anything else, [In, Out]
    /// included, is ref exactly when the parameter type is by-reference.
    /// </summary>
    internal static void GetParameterDirection(ParameterInfo parameter, out bool isByRef, out bool isOut)
    {
        if (parameter.IsOut && !parameter.IsIn)
        {
            isOut = true;
            isByRef = false;
        }
        else
        {
            isOut = false;
            isByRef = parameter.ParameterType.IsByRef;
        }
    }

    /// <summary>
    /// Rewrites single-argument NameOf(...) calls unless NameOf is a class member or field. With
    /// UseNameof only the keyword becomes "nameof"; otherwise the whole call becomes the quoted
    /// result of GetLastMemberName, and stays as it is when that result is empty.
    /// </summary>
    internal static void ConvertNameOf(ref string code)
    {
        if (code.IndexOf('(') == -1)
        {
            return;
        }

        // Convert a NameOf argument to a string.
        int ParseIndex = -1;
        while ((ParseIndex = StringFunctions.IndexOfInCode(code, "NameOf(", ParseIndex + 1, false, true, false)) > -1)
        {
            int OpenRoundIndex = code.IndexOf('(', ParseIndex);
            int CloseRoundIndex = BracketHelper.FindMatchingClose(code, OpenRoundIndex, BracketType.Round);
            // An unmatched '(' leaves this occurrence alone and the search moves on.
            if (CloseRoundIndex > -1)
            {
                string NameOfArg = BracketHelper.GetBracketContents(code, OpenRoundIndex, CloseRoundIndex).Trim();
                // Calls with no argument or with several top-level arguments are left unchanged.
                if (NameOfArg.Length > 0 && StringFunctions.SplitOutsideBrackets(NameOfArg, ',', false).Length == 1 &&
                     !GlobalVars.IsClassMember("NameOf") && !GlobalVars.IsFieldVariant("NameOf") && !GlobalVars.IsField("NameOf"))
                {
                    if (ConverterOptions.UseNameof)
                    {
                        // Use the nameof operator to capture the name.
                        StringFunctions.ReplaceAt(ref code, ParseIndex, "NameOf".Length, "nameof");
                    }
                    else
                    {
                        string NameOfRef = GlobalMembers.GetLastMemberName(NameOfArg);
                        if (NameOfRef.Length > 0)
                        {
                            StringFunctions.ReplaceAt(ref code, ParseIndex, 1 + CloseRoundIndex - ParseIndex, "\"" + NameOfRef + "\"");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rewrites each $"..." literal into a Format call: every {expr[,align][:fmt]} hole becomes
    /// {n[,align][:fmt]} and expr is appended as argument n, followed by StringInterpolationMarker
    /// so RestoreInterpolatedStrings can recognise and undo the rewrite. Example: $"{a,5:X} {b}"
    /// becomes string.Format("{0,5:X} {1}", a, b, DorbevoStringInterpolationMarker).
    /// </summary>
    internal static void ConvertInterpolatedStrings(ref string code)
    {
        int ParseIndex = -1;
        while ((ParseIndex = StringFunctions.IndexOfInCode(code, "$\"", ParseIndex + 1, false, true, false)) > -1)
        {
            // StrBegin is the opening quote, one past the '$'.
            int StrBegin = ParseIndex + 1;
            int StrEnd = StringFunctions.IndexOfClosingQuote(code, StrBegin);
            // An unterminated literal ends the whole conversion; literals already rewritten stay
            // rewritten.
            if (StrEnd == -1)
            {
                return;
            }

            int ParamArrayIndex = -1;

            List<string> FormatArgs = new List<string>();
            int CurlyIndex = ParseIndex;
            // The brace scan stops at the literal's end, so braces after the literal (such as an
            // initializer) are not read as holes.
            while ((CurlyIndex = code.IndexOf('{', CurlyIndex + 1)) > -1 && CurlyIndex < StrEnd)
            {
                // "{{" is an escaped brace, not a hole, so both characters are stepped over.
                if (code[CurlyIndex + 1] == '{')
                {
                    CurlyIndex++;
                    continue;
                }

                int CloseCurlyIndex = code.IndexOf('}', CurlyIndex + 1);
                if (CloseCurlyIndex == -1)
                {
                    return;
                }

                ParamArrayIndex++;

                string FullParam = BracketHelper.GetBracketContents(code, CurlyIndex, CloseCurlyIndex).Trim();
                string[] StringBuilderParams = StringFunctions.SplitOutsideBrackets(FullParam, ',', false);    // Not everything read as a parameter below is one.
                string StrBuilderParam;
                // A top-level comma marks an alignment, otherwise a colon marks a format:
                // "{a,5:X}" yields argument a and hole "0,5:X", "{b:N2}" yields b and "1:N2", and
                // "{c}" yields c and "2".
                if (StringBuilderParams.Length == 1)
                {
                    string[] FormatSpecify = StringFunctions.SplitOutsideBrackets(FullParam, ':', false);
                    if (FormatSpecify.Length == 1)
                    {
                        StrBuilderParam = FullParam;
                        FullParam = "" + ParamArrayIndex;
                    }
                    else
                    {
                        StrBuilderParam = FormatSpecify[0].Trim();
                        FullParam = ParamArrayIndex + FullParam.Substring(StrBuilderParam.Length).TrimStart();
                    }
                }
                else
                {
                    StrBuilderParam = StringBuilderParams[0].Trim();
                    FullParam = ParamArrayIndex + FullParam.Substring(StrBuilderParam.Length).TrimStart();
                }
                StringFunctions.ReplaceAt(ref code, CurlyIndex + 1, CloseCurlyIndex - CurlyIndex - 1, FullParam);
                CloseCurlyIndex = code.IndexOf('}', CurlyIndex + 1);
                // Scanning resumes after the rewritten hole's closing brace.
                CurlyIndex = CloseCurlyIndex;
                // The hole may have held quotes or changed length, so the literal's end is found
                // again from the hole's closing brace.
                StrEnd = StringFunctions.IndexOfClosingQuote(code, CloseCurlyIndex);
                FormatArgs.Add(StrBuilderParam);
            }

            string StringParamName = "";
            foreach (string StrBuilderParam in FormatArgs)
            {
                StringParamName += ", " + StrBuilderParam;
            }
            // The marker always ends the argument list, which is what RestoreInterpolatedStrings
            // tests.
            StringParamName += ", " + StringInterpolationMarker;

            // The arguments and ")" go in after the closing quote first, so StrBegin still points
            // at the quote for the prefix; the '$' at ParseIndex lies before both edits and is
            // removed last.
            StrEnd = StringFunctions.IndexOfClosingQuote(code, StrBegin);
            code = code.Insert(StrEnd + 1, StringParamName + ")");

            if (App.SourceLanguage == CodeLanguage.CSharpCode)
            {
                code = code.Insert(StrBegin, "string.Format(");
            }
            else
            {
                code = code.Insert(StrBegin, "String.Format(");
            }

            code = code.Remove(ParseIndex, 1);
        }
    }

    /// <summary>
    /// Undoes ConvertInterpolatedStrings for tagged calls: each {n[,align][:fmt]} hole in the
    /// literal gets back the argument at position n+1, and the call becomes "$" plus the literal,
    /// so string.Format("{0,5:X} {1}", a, b, marker) becomes $"{a,5:X} {b}". Calls without the
    /// marker are left unchanged.
    /// </summary>
    internal static void RestoreInterpolatedStrings(ref string code)
    {
        string StringReplaceMethod = "string.Format";
        int ParseIndex = -1;
        while ((ParseIndex = StringFunctions.IndexOfInCode(code, StringReplaceMethod + "(", ParseIndex + 1, false, true, false)) > -1)
        {
            int OpenRoundIndex = code.IndexOf('(', ParseIndex);
            int CloseRoundIndex = BracketHelper.FindMatchingClose(code, OpenRoundIndex, BracketType.Round);
            // An unmatched '(' ends the whole pass.
            if (CloseRoundIndex == -1)
            {
                return;
            }

            string StrParams = BracketHelper.GetBracketContents(code, OpenRoundIndex, CloseRoundIndex).Trim();
            string[] ParamsList = StringFunctions.SplitOutsideBrackets(StrParams, ',', false);	// Not everything read as a parameter below is one.

            // Needs at least the literal and the marker, with the marker last.
            if (ParamsList.Length > 1 && ParamsList[ParamsList.Length - 1].Trim() == StringInterpolationMarker)
            {
                string OriginalExpression = ParamsList[0].Trim();

                int CurlyIndex = -1;
                while ((CurlyIndex = OriginalExpression.IndexOf('{', CurlyIndex + 1)) > -1)
                {
                    if (OriginalExpression[CurlyIndex + 1] == '{')
                    {
                        CurlyIndex++;
                        continue;
                    }

                    int CloseCurlyIndex = OriginalExpression.IndexOf('}', CurlyIndex + 1);
                    if (CloseCurlyIndex == -1)
                    {
                        break;
                    }

                    string FullParam = BracketHelper.GetBracketContents(OriginalExpression, CurlyIndex, CloseCurlyIndex).Trim();
                    string[] StringBuilderParams = StringFunctions.SplitOutsideBrackets(FullParam, ',', false);	// Not everything read as a parameter below is one.
                    int FirstCommaIndex;
                    string FirstParam;

                    // FirstCommaIndex is where the alignment or format suffix starts, or -1 for a
                    // bare index; that suffix is kept after the restored expression.
                    if (StringBuilderParams.Length == 1)
                    {
                        string[] FormatSpecify = StringFunctions.SplitOutsideBrackets(FullParam, ':', false);
                        FirstParam = FormatSpecify[0].Trim();
                        if (FormatSpecify.Length > 1)
                        {
                            FirstCommaIndex = FullParam.IndexOf(':');
                        }
                        else
                        {
                            FirstCommaIndex = -1;
                        }
                    }
                    else
                    {// We assume only the first one listed is the parameter index.
                        FirstParam = StringBuilderParams[0].Trim();
                        FirstCommaIndex = FullParam.IndexOf(',');
                    }

                    try
                    {
                        // If converting the index text throws, the hole loop stops and holes
                        // already restored stay restored.
                        int AppendFormatParamIndex = NumberUtilities.ToInt(FirstParam);
                        // An index without a matching argument leaves its hole untouched.
                        if (ParamsList.Length > AppendFormatParamIndex + 1)
                        {
                            string ReferenceParam = ParamsList[AppendFormatParamIndex + 1].Trim();

                            string ReplacementFormatParam;
                            if (FirstCommaIndex > -1)
                            {
                                ReplacementFormatParam = ReferenceParam + FullParam.Substring(FirstCommaIndex);
                            }
                            else
                            {
                                ReplacementFormatParam = ReferenceParam;
                            }
                            StringFunctions.ReplaceAt(ref OriginalExpression, CurlyIndex + 1, CloseCurlyIndex - CurlyIndex - 1, ReplacementFormatParam);
                        }
                    }
                    catch
                    {
                        break;
                    }
                }
                // The whole call, other arguments and marker included, becomes "$" plus the
                // rebuilt literal.
                StringFunctions.ReplaceAt(ref code, ParseIndex, 1 + CloseRoundIndex - ParseIndex, "$" + OriginalExpression);
            }
        }
    }

    /// <summary>
    /// Snippet conversion, with no current file, uses the flag from DetectWpfReference, so that
    /// must run first; project conversion uses the project's own flag.
    /// </summary>
    internal static bool IsWpfReferenced
    {
        get
        {
            if (ProjectConvertor.CurrentFile.Length == 0)
            {
                return SnippetReferencesWpf;
            }
            return ProjectFileUtilities.IsWpfProject;
        }
    }

    // With WPF the control identifier can just be Window instead of System.Windows.Window,
    // so both the short names and the fully qualified names are compared.

    internal static bool IsWpfWindowOrControl(string typeName)
    {
        return typeName.Length > 0 && (typeName == "Window" || typeName == "System.Windows.Window" ||
                              typeName == "Control" || typeName == "System.Windows.Controls.Control" ||
                              typeName == "ContentControl" || typeName == "System.Windows.Controls.ContentControl");
    }

    /// <summary>
    /// The import test wants "Imports System" ending a line, an import of the System namespace
    /// itself.
    /// </summary>
    internal static void DetectWpfReference(string code)
    {
        bool SystemNSPresent = code.Contains("System.");
        bool SystemImportPresent = code.Contains("Imports System" + StringFunctions.NewLine);
        SnippetReferencesWpf = ReferencesWpf(code, SystemNSPresent, SystemImportPresent);
    }

    // Because of current QuickConvert limitations, we can't expect the developer to reference WPF DLLs as needed in the project. Yet.
    // This function figures out whether WPF is referenced based on namespace or import statement that has System.Windows or Windows
    // rather than System.Windows.Forms or Windows.Forms.

    private static bool ReferencesWpf(string code, bool systemNamespacePresent, bool systemImportPresent)
    {
        if (systemNamespacePresent)
        {
            int WindowsNSIndex = -1;
            // Any "System.Windows" occurrence that does not start the word "System.Windows.Forms"
            // counts, such as "System.Windows.Controls".
            while ((WindowsNSIndex = StringFunctions.IndexOfInCode(code, "System.Windows", WindowsNSIndex + 1, false, false, false)) > -1)
            {
                if (!StringFunctions.StartsWithWord(code.Substring(WindowsNSIndex), "System.Windows.Forms"))
                {
                    return true;
                }
            }
        }
        if (systemImportPresent)
        {
            int WindowsNSIndex = -1;
            // With System imported, a bare "Windows" occurrence counts unless it starts
            // "Windows.Forms", such as "Windows.Controls.Button".
            while ((WindowsNSIndex = StringFunctions.IndexOfInCode(code, "Windows", WindowsNSIndex + 1, false, false, false)) > -1)
            {
                if (!StringFunctions.StartsWithWord(code.Substring(WindowsNSIndex), "Windows.Forms"))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// What a LINQ extension method returns: the type, its type-parameter text, an array suffix,
    /// and the index of the source's type argument that the result takes (-1 for none).
    /// </summary>
    internal class ExtensionReturnType
    {
        internal string MethodName;
        internal string ReturnType;
        internal string TypeParameters;
        internal string ArraySuffix;
        internal int TypeArgumentIndex;

        internal ExtensionReturnType(string methodName, string returnType, string typeParameters, string arraySuffix, int typeArgumentIndex)
        {
            MethodName = methodName;
            ReturnType = returnType;
            TypeParameters = typeParameters;
            ArraySuffix = arraySuffix;
            TypeArgumentIndex = typeArgumentIndex;
        }
    }

    /// <summary>
    /// The parts of a type's name that GetTypeNameParts keeps per type.
    /// </summary>
    private class TypeNameParts
    {
        internal string TypeName;
        internal string TypeParameters;
        internal string ArraySuffix;

        internal TypeNameParts(string typeName, string typeParameters, string arraySuffix)
        {
            TypeName = typeName;
            TypeParameters = typeParameters;
            ArraySuffix = arraySuffix;
        }
    }

    /// <summary>
    /// An assembly or project reference that could not be loaded; one of the names is empty.
    /// </summary>
    private class LinqMethodArgs
    {
        /// <summary>
        /// Searched for as ".Name(Of " by RemoveLinqTypeArguments.
        /// </summary>
        internal string Name;
        /// <summary>
        /// Inclusive bounds on the top-level argument count of the value list; MinArgs 0 also lets
        /// an empty list drop the type group.
        /// </summary>
        internal int MinArgs;
        internal int MaxArgs;

        internal LinqMethodArgs(string name, int minArgs, int maxArgs)
        {
            Name = name;
            MinArgs = minArgs;
            MaxArgs = maxArgs;
        }
    }

    /// <summary>
    /// Drops "(Of T)" type-argument groups from listed LINQ calls when the value list after them
    /// has an allowed count: "q.Select(Of Int32)(Function(x) x)" becomes "q.Select(Function(x) x)"
    /// and "q.ToList(Of T)()" becomes "q.ToList()". A group not followed by "(" is kept.
    /// </summary>
    internal static void RemoveLinqTypeArguments(ref string code)
    {
        // Without both '(' and '.' no ".Name(Of" call can be present.
        if (code.IndexOf('(') == -1 || code.IndexOf('.') == -1)
        {
            return;
        }

        foreach (LinqMethodArgs EachMethod in LinqMethodArgCounts)
        {
            // Deal with open parenthesis issue with an "Of" Type Parameter.
            StringFunctions.ReplaceWord(ref code, EachMethod.Name + " (Of ", EachMethod.Name + "(Of ", true, false, true);

            int ParseIndex = -1;
            while ((ParseIndex = StringFunctions.IndexOfInCode(code, "." + EachMethod.Name + "(Of ", ParseIndex + 1, false, true, false)) > -1)
            {
                int FirstRoundIndex = code.IndexOf('(', ParseIndex);
                int FirstCloseRoundIndex = BracketHelper.FindMatchingClose(code, FirstRoundIndex, BracketType.Round);
                if (FirstCloseRoundIndex == -1)
                {
                    // An unmatched parenthesis ends the whole method, so methods later in the list
                    // are not processed.
                    return;
                }

                if (FirstCloseRoundIndex < code.Length - 1 && StringFunctions.NextNonWhitespaceChar(code, FirstCloseRoundIndex + 1) == '(')
                {
                    // We are looking at a statement with some form of args.
                    int SecondRoundIndex = code.IndexOf('(', FirstCloseRoundIndex + 1);
                    int SecondCloseRoundIndex = BracketHelper.FindMatchingClose(code, SecondRoundIndex, BracketType.Round);
                    if (SecondCloseRoundIndex == -1)
                    {
                        return;
                    }

                    string Args = BracketHelper.GetBracketContents(code, SecondRoundIndex, BracketType.Round).Trim();

                    // With an empty value list the type group goes only when the method accepts
                    // zero arguments.
                    if (Args.Length == 0)
                    {
                        // Get rid of the empty args if the method has no non-param or optional args.
                        if (EachMethod.MinArgs == 0)
                        {
                            code = code.Remove(FirstRoundIndex, 1 + FirstCloseRoundIndex - FirstRoundIndex);
                        }
                    }
                    else
                    {
                        int ArgCount = StringFunctions.SplitOutsideBrackets(Args, ',', false).Length;
                        // Where allows exactly one argument, so "Function(x) x > 0" drops the
                        // group while two arguments keep it.
                        if (ArgCount >= EachMethod.MinArgs && ArgCount <= EachMethod.MaxArgs)
                        {
                            code = code.Remove(FirstRoundIndex, 1 + FirstCloseRoundIndex - FirstRoundIndex);
                        }
                    }
                }
            }
        }
    }
}
