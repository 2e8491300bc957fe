/*
 * Converts a VB project file and its code files into a C# project. ConvertProject reads and
 * rewrites the project text in either MSBuild or legacy format, gathers code and other files, and
 * then calls ConvertCodeFiles. ConvertCodeFiles runs a chain of passes over every code file,
 * either inline in batch mode or on a BackgroundWorker. The first pass converts each source file
 * into the output folder, and every later pass re-reads those outputs. Static fields hold the
 * project-wide state that the passes and other converter classes share: root namespace, startup
 * object, MyType, imports, per-file namespaces and XAML class data. ConvertProject clears that
 * state in its finally block through ResetConversionHistory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;

/// <summary>
/// Every member is static, so the fields below are one shared state for whichever project is being
/// converted; most of them go back to their defaults in ResetConversionHistory.
/// </summary>
internal static class ProjectConvertor {

    /// <summary>
    /// Set from the RootNamespace element (MSBuild) or attribute (legacy) when the value is
    /// non-empty; an empty string means none was found. It is used to qualify XAML class names, to
    /// find the namespace line in AssemblyInfo files, and when writing the helper classes.
    /// </summary>
    internal static string RootNamespace = "";
    /// <summary>
    /// Bare file name, without directory, of the output file being processed by the second to
    /// seventh passes. It is reset to "" after each file, so AddUserNamespace and
    /// CurrentFileNamespace do nothing between files.
    /// </summary>
    private static string CurrentFileName = "";
    /// <summary>
    /// Derived from MyType: WINDOWSFORMS gives WindowsFormBase, CONSOLE gives ConsoleBase, and any
    /// other value gives SomeOtherBase. A _MyType="WindowsForms" entry inside DefineConstants also
    /// sets WindowsFormBase.
    /// </summary>
    internal static BaseClassKind ProjectTypeValue = BaseClassKind.NoBase;
    /// <summary>
    /// Holds only the part after the last dot of the startup value, so "MyApp.MainForm" is stored
    /// as "MainForm".
    /// </summary>
    internal static string StartupObject = "";
    /// <summary>
    /// MicrosoftCSharpReferenceNeeded is read after code conversion; when it is set, a
    /// Microsoft.CSharp reference is inserted before the first Reference line.
    /// MyApplicationIsStartupObject is set when the startup value ends with My.MyApplication or
    /// My.Application.
    /// </summary>
    internal static bool MicrosoftVBAssemblyReferenced = false, MyApplicationIsStartupObject = false, MicrosoftCSharpReferenceNeeded = false;
    /// <summary>
    /// Upper-cased, trimmed MyType element value, so "WindowsForms" is stored as "WINDOWSFORMS".
    /// When it is non-empty, it is added to DefineConstants in each conditional property group.
    /// </summary>
    private static string MyType = "";
    /// <summary>
    /// Upper-cased full source paths of the code files handled by the first pass. Because both
    /// sides are upper-cased, IsProjectItemAlreadyProcessed compares without regard to case.
    /// ResetConversionHistory does not clear this list.
    /// </summary>
    private static List<string> ProjectItemsAlreadyProcessedFullPath = new List<string>();
    /// <summary>
    /// Namespaces from project-level imports (Import Include or Import Namespace) in the order they
    /// were met; duplicates are kept.
    /// </summary>
    private static List<string> NamespaceImports = new List<string>();
    /// <summary>
    /// Namespaces collected from web.config add namespace entries; CollectWebConfigNamespaces keeps
    /// this list free of duplicates.
    /// </summary>
    private static List<string> UserNamespaces = new List<string>();
    /// <summary>
    /// Keyed by bare file name, so two files with the same name in different folders share one
    /// entry.
    /// </summary>
    private static Dictionary<string, FileInfo> UserTypesDefinedInFile = new Dictionary<string, FileInfo>();
    /// <summary>
    /// Filled from the project's .xaml files before code conversion and searched by
    /// TryGetXamlClassInfo.
    /// </summary>
    private static List<XamlClassInfo> XamlClasses = new List<XamlClassInfo>();

    /// <summary>
    /// Per-file record of the namespace the file's types belong to, whether that namespace was set,
    /// and the namespaces the file declares. Inside this class the name hides System.IO.FileInfo.
    /// </summary>
    private class FileInfo {
        internal string UserTypesRootNamespace;
        internal bool RootNamespaceSet;
        internal List<string> UserNamespaces = new List<string>();
    }

    /// <summary>
    /// ClassName is qualified with RootNamespace when collected; Modifier keeps the XAML spelling;
    /// BaseType is the resolved full name of the root element type, or "".
    /// </summary>
    private class XamlClassInfo {
        internal string ClassName;
        internal string Modifier;
        internal string BaseType;
        internal XamlClassInfo(string className, string modifier, string baseType) {
            ClassName = className;
            Modifier = modifier;
            BaseType = baseType;
        }
    }

    /// <summary>
    /// The worker runs the passes off the UI thread. workerError carries any exception from
    /// RunWorkerCompleted back to ConvertCodeFiles, which rethrows it on the calling thread.
    /// </summary>
    private static BackgroundWorker theBackgroundWorker = new BackgroundWorker();
    private static Exception workerError = null;
    /// <summary>
    /// DoWork argument. ProjectItems and OutputRelativePaths are parallel lists indexed together.
    /// TotalErrorsThatNeedManualConversionCount grows during the first pass and is read back after
    /// the worker finishes.
    /// </summary>
    private class CoversionArgs {
        public bool WebProjConversion;
        public List<string> ProjectItems;
        public string OutPutPath;
        public List<string> OutputRelativePaths;
        public int TotalErrorsThatNeedManualConversionCount;
        public CoversionArgs(bool webProjConversion, List<string> projectItems, string path, List<string> relativePaths) {
            WebProjConversion = webProjConversion;
            ProjectItems = projectItems;
            OutPutPath = path;
            OutputRelativePaths = relativePaths;
        }
    }
    /// <summary>
    /// Sets up the single shared worker once. Progress reporting must be enabled, or the
    /// ReportProgress calls in the passes would throw.
    /// </summary>
    static ProjectConvertor() {
        theBackgroundWorker.WorkerReportsProgress = true;
        theBackgroundWorker.WorkerSupportsCancellation = true;
        theBackgroundWorker.DoWork += convertProjectAndCodeFilesBackground;
        theBackgroundWorker.ProgressChanged += reportProgress;
        theBackgroundWorker.RunWorkerCompleted += workerCompleted;
    }

    /// <summary>
    /// Upper-cases the argument to match the upper-cased entries, so "C:\a\Form1.vb" and
    /// "c:\A\FORM1.VB" count as the same item.
    /// </summary>
    internal static bool IsProjectItemAlreadyProcessed(string fullPath) {
        return ProjectItemsAlreadyProcessedFullPath.Contains(fullPath.ToUpper());
    }

    /// <summary>
    /// ResetConversionHistory leaves this list alone, so it keeps its entries across ConvertProject
    /// calls until this is called.
    /// </summary>
    internal static void ClearProjectItemsAlreadyProcessed() {
        ProjectItemsAlreadyProcessedFullPath.Clear();
    }

    /// <summary>
    /// Runs in ConvertProject's finally block, so the next project starts from defaults even after
    /// an exception, a cancel or an early return inside the try block.
    /// </summary>
    internal static void ResetConversionHistory() {
        ProjectFileUtilities.Reset();
        NamespaceImports.Clear();
        UserNamespaces.Clear();
        RootNamespace = "";
        ProjectTypeValue = BaseClassKind.NoBase;
        StartupObject = "";
        MicrosoftVBAssemblyReferenced = false;
        MyApplicationIsStartupObject = false;
        MicrosoftCSharpReferenceNeeded = false;
        UserTypesDefinedInFile.Clear();
        CurrentFileName = "";
        MyType = "";
        FrameworkTypeInfo.ResetAssemblyTypes();
        XamlClasses.Clear();
    } // end ResetConversionHistory

    /// <summary>
    /// Records a namespace only after SetCurrentFile has registered the current file; with no
    /// current file, the call is ignored. Repeated values are not filtered out.
    /// </summary>
    internal static void AddUserNamespace(string userNamespace) {
        if (CurrentFileName.Length > 0 && UserTypesDefinedInFile.ContainsKey(CurrentFileName)) {
            UserTypesDefinedInFile[CurrentFileName].UserNamespaces.Add(userNamespace);
        }
    }

    /// <summary>
    /// Write-only. Setting RootNamespaceSet makes the eighth pass consider this file when it shares
    /// missing using directives between files with the same namespace.
    /// </summary>
    internal static string CurrentFileNamespace {
        set {
            if (CurrentFileName.Length > 0 && UserTypesDefinedInFile.ContainsKey(CurrentFileName)) {
                UserTypesDefinedInFile[CurrentFileName].UserTypesRootNamespace = value;
                UserTypesDefinedInFile[CurrentFileName].RootNamespaceSet = true;
            }
        }
    }

    internal static string CurrentFile {
        get {
            return CurrentFileName;
        }
    }

    /// <summary>
    /// Returns the field itself, so callers see and change the live list.
    /// </summary>
    internal static List<string> ProjectImports {
        get {
            return NamespaceImports;
        }
    }

    internal static List<string> WebConfigNamespaces {
        get {
            return UserNamespaces;
        }
    }

    /// <summary>
    /// Order of work: read the project text, resolve references (and ask the user about missing
    /// ones), gather files, rewrite the project text, convert the code files, insert late
    /// references and compile items, write the project, then handle the other and extra files.
    /// startTickCount is assigned on the cancel path and before the try block, so every exit sets
    /// it.
    /// </summary>
    internal static void ConvertProject(string projectFolder, string projectFilePath, string outputFolder,
        string outputProjectFilePath, bool webProjConversion, bool convertProjectReferences,
        out int totalErrorsThatNeedManualConversionCount, out string otherFilesMessage, bool batchMode,
        List<string> convertedCodeFiles, List<string> convertedOutputFiles, out int startTickCount) {
        otherFilesMessage = "";
        totalErrorsThatNeedManualConversionCount = 0;
        string projectText;
        Encoding encoding;
        FileUtility.ReadTextFile(projectFilePath, out projectText, out encoding);
        // Drops a double quote placed directly before a closing Package tag before any parsing.
        projectText = projectText.Replace("\"</Package>", "</Package>");
        // Chooses between the MSBuild route and the legacy route for reference resolution, file
        // gathering and project rewriting.
        bool isMSBuildProject = FrameworkTypeInfo.IsNotVisualStudioProject(projectText);
        ProjectFileUtilities.LoadHintPaths(projectText, projectFolder);
        ProjectFileUtilities.LoadBindingRedirects(projectFolder);
        ProjectFolderConversion.LoadWebConfigReferences(projectFolder);
        // For MSBuild projects, reference paths from the .user file feed ResolveReferences. In
        // both formats the .user file is later handled as an other file.
        string userFilePath = projectFilePath + ".user";
        bool userFileExists = File.Exists(userFilePath);
        List<UnresolvedAssembly> missingItems = new List<UnresolvedAssembly>();
        if (isMSBuildProject) {
            List<string> userFileItems = new List<string>();
            if (userFileExists) {
                ProjectFileUtilities.LoadReferencePaths(userFilePath, userFileItems);
            }
            ProjectFileUtilities.ResolveReferences(projectFolder, projectText, missingItems, userFileItems);
        } else {
            ProjectFileUtilities.ResolveLegacyReferences(projectFolder, projectText, missingItems);
        }

        // In batch mode missing assemblies are only reported. Interactively a dialog is shown
        // unless bypassed, and declining sets CancelRequested and returns. That return happens
        // before the busy cursor and the try block, so no cursor removal or reset happens on that
        // path.
        if (missingItems.Count > 0) {
            if (batchMode) {
                FrameworkTypeInfo.ReportUnresolvedAssemblies(missingItems);
            } else if (!FrameworkTypeInfo.BypassAssemblyResolutionDialogs) {
                bool continueConversion = true;
                string projectFileName = Path.GetFileName(projectFilePath);
                new frmAssemblyResolution(AppUI.MainForm, projectFolder, projectFileName, missingItems, ref continueConversion);
                if (!continueConversion) {
                    App.CancelRequested = true;
                    startTickCount = Environment.TickCount;
                    return;
                }
            }
        }

        if (!AppUI.EnvIsBatchConversion) {
            BusyCursor.Add();
        }
        // The tick count is taken after any resolution dialog has closed, so time spent in the
        // dialog is not included.
        startTickCount = Environment.TickCount;
        // Failures while reading the referenced assemblies' types are ignored, so conversion goes ahead
        // with whatever the cache holds.
        try {
            FrameworkTypeInfo.AssemblyTypes._g131();
            FrameworkTypeInfo.AssemblyTypes._g132();
        } catch {
        }

        // The finally block below clears the shared state and removes the busy cursor on every
        // exit from here on, including the early returns.
        try {
            UserPreferences.LastTargetFolder = outputFolder;
            UserPreferences.LastSourceProjectFolder = projectFolder;
            ProjectFileUtilities.CopyBinFolder(projectFolder, outputFolder);
            ProjectFileUtilities.SetProjectFormat(projectText, isMSBuildProject);

            List<string> codeFiles = new List<string>();
            List<string> codeRelativePaths = new List<string>();
            List<string> otherFiles = new List<string>();
            List<string> otherRelativePaths = new List<string>();
            List<string> extraFiles = new List<string>();
            List<string> extraRelativePaths = new List<string>();

            // The .user, .webinfo and top-level *.config files go with an empty relative path,
            // which places their output at the root of the output folder.
            if (userFileExists) {
                otherFiles.Add(userFilePath);
                otherRelativePaths.Add("");
            }
            string webInfoPath = projectFilePath + ".webinfo";
            if (File.Exists(webInfoPath)) {
                otherFiles.Add(webInfoPath);
                otherRelativePaths.Add("");
            }
            string[] configFiles = Directory.GetFiles(projectFolder, "*.config");
            if (configFiles != null) {
                foreach (string configFile in configFiles) {
                    otherFiles.Add(configFile);
                    otherRelativePaths.Add("");
                }
            }

            // Only the MSBuild route checks the target path; if the check fails, the method
            // returns before anything is written, and the finally block still resets state.
            if (isMSBuildProject) {
                ProjectFileUtilities.GetIncludedFiles(ref projectText, projectFolder, codeFiles, codeRelativePaths,
                    otherFiles, otherRelativePaths, extraFiles, extraRelativePaths);
                if (!ProjectFileUtilities.ValidateTargetPath(outputFolder, codeFiles, codeRelativePaths)) {
                    return;
                }
            } else {
                ProjectFileUtilities.GetLegacyIncludedFiles(ref projectText, projectFolder, codeFiles, codeRelativePaths,
                    otherFiles, otherRelativePaths, extraFiles, extraRelativePaths);
            }

            // Fills the caller's parallel lists with each source path and its output path,
            // computed with firstPass false, the same form the later passes use.
            for (int n = 0; n < codeFiles.Count; n++) {
                convertedCodeFiles.Add(codeFiles[n]);
                convertedOutputFiles.Add(ProjectFileUtilities.GetOutputPath(Path.GetFileName(codeFiles[n]), outputFolder,
                    codeRelativePaths[n], false));
            }

            // The project text is converted before any code file, so RootNamespace, StartupObject,
            // MyType, imports and the Option defaults are set before CollectXamlClassInfo and
            // ConvertCodeFiles read them.
            if (isMSBuildProject) {
                ConvertMSBuildProjectFile(ref projectText, webProjConversion || convertProjectReferences);
            } else {
                ConvertLegacyProjectFile(ref projectText);
            }

            // Counter snapshots; the differences are saved as this project's history item at the
            // end.
            int linesConvertedBefore = StatusList.NoteCounter;
            int errorsBefore = StatusList.WarningCounter;
            int warningsBefore = StatusList.TodoCounter;

            // XAML class data is collected first so the code passes can look it up through
            // TryGetXamlClassInfo. Names are qualified with the RootNamespace set by the project
            // conversion above.
            if (codeFiles.Count > 0) {
                for (int n = 0; n < otherFiles.Count; n++) {
                    string otherFileName = Path.GetFileName(otherFiles[n]);
                    if (StringFunctions.EndsWithWord(otherFileName, ".XAML", true, false)) {
                        string xamlText;
                        FileUtility.ReadTextFile(otherFiles[n], out xamlText);
                        CollectXamlClassInfo(xamlText);
                    }
                }
                ConvertCodeFiles(codeFiles, outputFolder, out totalErrorsThatNeedManualConversionCount, codeRelativePaths,
                    webProjConversion);
                // On cancel, the outputs written so far are deleted and the project file is not
                // written.
                if (App.CancelRequested) {
                    ProjectFileUtilities.DeleteOutputFiles(codeFiles, outputFolder, codeRelativePaths);
                    return;
                }
            } else if (!webProjConversion) {
                AppUI.DisplayToMessageBoxOrConsole("No .vb code files were referenced in the project file ("
                    + Path.GetFileName(projectFilePath) + ").");
            }

            // A second rewrite, needed because MicrosoftCSharpReferenceNeeded and
            // HelperDefinitions.SomeAreUsed are known only after code conversion. The reference
            // goes in before the first Reference Include line at its indentation, and the helper
            // compile items go in before the first Compile Include line. Each is added at most
            // once.
            if (isMSBuildProject) {
                if (MicrosoftCSharpReferenceNeeded || HelperDefinitions.SomeAreUsed) {
                    bool changed = false;
                    bool compileItemFound = false;
                    StringBuilder newText = new StringBuilder();
                    string[] lines = StringFunctions.SplitLines(projectText);
                    for (int n = 0; n < lines.Length; n++) {
                        string line = lines[n].TrimEnd();
                        if (MicrosoftCSharpReferenceNeeded && StringFunctions.IndexOfInCode(line, "<Reference Include", 0) > -1) {
                            // Clearing the flag limits the insertion to the first matching line.
                            MicrosoftCSharpReferenceNeeded = false;
                            newText.Append(StringFunctions.NewLine + StringFunctions.GetLeadingWhitespace(line) + "<Reference Include=\"Microsoft.CSharp\" />");
                            changed = true;
                        }
                        if (!compileItemFound && StringFunctions.StartsWithWord(line.TrimStart(), "<Compile Include")) {
                            compileItemFound = true;
                            HelperDefinitions.GetCompileItemList(newText);
                            changed = true;
                        }
                        // Every line but the first is preceded by a newline, so the joined text
                        // has no leading blank line.
                        if (n == 0) {
                            newText.Append(line);
                        } else {
                            newText.Append(StringFunctions.NewLine + line);
                        }
                    }
                    // If no anchor line was found, the original text is kept as it was, including
                    // any trailing whitespace the loop trimmed.
                    if (changed) {
                        projectText = newText.ToString();
                    }
                }
            }

            // Written with the encoding read from the source project file.
            FileUtility.WriteTextFile(outputProjectFilePath, projectText, encoding);
            // Other files are converted after the project file is written and receive the list of
            // already-processed code paths.
            StaticUtilityMethodsBridge.ConvertFilesInList(otherFiles, outputFolder, projectFolder, otherRelativePaths,
                out otherFilesMessage, ProjectItemsAlreadyProcessedFullPath);
            if (extraFiles.Count > 0) {
                ProjectFileUtilities.CopyFiles(extraFiles, outputFolder, extraRelativePaths, ProjectItemsAlreadyProcessedFullPath);
            }
            // Records the source and output project paths with the counter differences taken since
            // the snapshot before code conversion.
            TorbeLio.SaveHistoryItem(projectFilePath, outputProjectFilePath,
                StatusList.NoteCounter - linesConvertedBefore,
                StatusList.WarningCounter - errorsBefore,
                StatusList.TodoCounter - warningsBefore);
        } finally {
            // Clears shared state even on exceptions and early returns; the busy cursor is removed
            // only outside batch mode, matching where it was added.
            ResetConversionHistory();
            if (!AppUI.EnvIsBatchConversion) {
                BusyCursor.Remove();
            }
        }
    } // end ConvertProject

    /// <summary>
    /// Builds a semicolon-separated C# define list from a VB define list. For example, FOO=True,BAR
    /// with DEBUG and TRACE requested becomes TRACE;DEBUG;FOO;BAR. Entries with a value other than
    /// True are dropped unless they are _MyType.
    /// </summary>
    private static string ConvertDefineConstants(string defines, bool defineDebug, bool defineTrace) {
        // Strips one pair of surrounding double quotes, then one pair of single quotes. A lone
        // opening quote is removed even without a closing one.
        if (StringFunctions.StartsWith(defines, "\"")) {
            defines = defines.Substring(1);
            if (StringFunctions.EndsWith(defines, "\"")) {
                defines = defines.Substring(0, defines.Length - 1);
            }
        }
        if (StringFunctions.StartsWith(defines, "'")) {
            defines = defines.Substring(1);
            if (StringFunctions.EndsWith(defines, "'")) {
                defines = defines.Substring(0, defines.Length - 1);
            }
        }

        string result = "";
        // Splits only on commas outside brackets, so a comma inside a bracketed value stays part
        // of its entry.
        string[] items = StringFunctions.SplitOutsideBrackets(defines, ',', false);
        for (int n = 0; n < items.Length; n++) {
            if (items[n].Trim().Length == 0) {
                continue;
            }
            if (n > 0) {
                result += ";";
            }
            // Whitespace is removed first, so "FOO = True" also reduces to "FOO" below.
            string item = Extensions.RemoveWhiteSpace(items[n]);
            StringFunctions.ReplaceWord(ref item, "=True", "", false);
            StringFunctions.ReplaceWord(ref item, "=\"True\"", "", false);
            if (item.IndexOf('=') > -1) {
                // For _MyType="WindowsForms" the value between the quotes, WindowsForms, becomes
                // the define, and ProjectTypeValue is set to WindowsFormBase.
                if (StringFunctions.StartsWith(item, "_MyType=\"")) {
                    int openQuote = StringFunctions.IndexOf(item, "\"");
                    int closeQuote = StringFunctions.IndexOfClosingQuote(item, openQuote);
                    string myTypeValue = item.Substring(openQuote + 1, closeQuote - openQuote - 1);
                    if (myTypeValue == "WindowsForms") {
                        ProjectTypeValue = BaseClassKind.WindowsFormBase;
                    }
                    result += myTypeValue;
                }
            } else {
                result += item;
            }
        }
        // When MyType is set, it is appended after the listed entries.
        if (MyType.Length > 0) {
            result = result + ";" + MyType;
        }
        // DEBUG is prefixed before TRACE, so TRACE ends up first when both are requested.
        if (defineDebug) {
            result = "DEBUG;" + result;
        }
        if (defineTrace) {
            result = "TRACE;" + result;
        }
        if (MyType.Length > 0) {
            result = result + ";" + MyType;
        }
        return result;
    } // end ConvertDefineConstants

    /// <summary>
    /// For each conditional PropertyGroup that has DefineDebug true, DefineTrace true or a
    /// non-empty MyType, either rewrites its DefineConstants value through ConvertDefineConstants
    /// or builds a new DefineConstants element. ConvertMSBuildProjectFile later drops the
    /// DefineDebug and DefineTrace lines themselves.
    /// </summary>
    private static void ConvertDefineDebugAndTrace(ref string projectText) {
        // Removes the space after the tag so the exact-text searches below match.
        StringFunctions.ReplaceWord(ref projectText, "<DefineDebug> true", "<DefineDebug>true", true);
        StringFunctions.ReplaceWord(ref projectText, "<DefineTrace> true", "<DefineTrace>true", true);
        int groupStart = -1;
        // Each search resumes just past the current group start. Inserted text always lies after
        // that start, so the next group is still found.
        while ((groupStart = StringFunctions.IndexOfInCode(projectText, "<PropertyGroup Condition", groupStart + 1)) > -1) {
            int groupEnd = StringFunctions.IndexOfInCode(projectText, "</PropertyGroup>", groupStart);
            int debugPos = StringFunctions.IndexOfInCode(projectText, "<DefineDebug>true", groupStart);
            // A match beyond this group's end belongs to a later group and is ignored. When no
            // closing tag is found, groupEnd is -1 and no limit applies.
            if (groupEnd > -1 && debugPos > groupEnd) {
                debugPos = -1;
            }
            int tracePos = StringFunctions.IndexOfInCode(projectText, "<DefineTrace>true", groupStart);
            if (groupEnd > -1 && tracePos > groupEnd) {
                tracePos = -1;
            }
            int definesPos = StringFunctions.IndexOfInCode(projectText, "<DefineConstants>", groupStart);
            if (debugPos > -1 || tracePos > -1 || MyType.Length > 0) {
                // The DefineConstants element is used only if it starts before this group's end;
                // otherwise a new element is built for this group.
                if (definesPos > -1 && definesPos < groupEnd) {
                    int valueStart = definesPos + "<DefineConstants>".Length;
                    // valueEnd is the last character before the closing tag. For example, with
                    // <DefineConstants>A</DefineConstants> at 0, valueStart is 17, valueEnd is 17
                    // and valueLength is 1.
                    int valueEnd = StringFunctions.IndexOfInCode(projectText, "</DEFINECONSTANTS>", definesPos) - 1;
                    int valueLength = 1 + valueEnd - valueStart;
                    string defines = projectText.Substring(valueStart, valueLength).Trim();
                    string newDefines = ConvertDefineConstants(defines, debugPos > -1, tracePos > -1);
                    StringFunctions.ReplaceAt(ref projectText, valueStart, valueLength, newDefines);
                } else {
                    // With debug, trace and MyType "WINDOWSFORMS", the element becomes
                    // <DefineConstants>DEBUG;TRACE;WINDOWSFORMS</DefineConstants>.
                    string definesElement = "<DefineConstants>";
                    if (debugPos > -1) {
                        definesElement += "DEBUG";
                    }
                    if (tracePos > -1) {
                        if (debugPos > -1) {
                            definesElement += ";";
                        }
                        definesElement += "TRACE";
                    }
                    if (MyType.Length > 0) {
                        if (debugPos > -1 || tracePos > -1) {
                            definesElement += ";";
                        }
                        definesElement += MyType;
                    }
                    definesElement += "</DefineConstants>";
                    // The new element goes on its own line directly before the DefineDebug line,
                    // or before the DefineTrace line when debug is absent.
                    if (debugPos > -1) {
                        projectText = projectText.Insert(debugPos, definesElement + StringFunctions.NewLine);
                    } else if (tracePos > -1) {
                        projectText = projectText.Insert(tracePos, definesElement + StringFunctions.NewLine);
                    }
                }
            }
        }
    } // end ConvertDefineDebugAndTrace

    /// <summary>
    /// Accepts spacing variants of the same reference: "Include = ", an open tag ending in "&gt;",
    /// and "/&gt;" with no space before it. So &lt;Reference Include="mscorlib"/&gt; counts as
    /// present when checking &lt;Reference Include="mscorlib" /&gt;.
    /// </summary>
    private static bool ReferenceAlreadyPresent(string projectText, string referenceLine) {
        return StringFunctions.IndexOfInCode(projectText, referenceLine, 0) != -1
            || StringFunctions.IndexOfInCode(projectText, referenceLine.Replace("<Reference Include=", "<Reference Include = "), 0) != -1
            || StringFunctions.IndexOfInCode(projectText, referenceLine.Replace(" />", ">"), 0) != -1
            || StringFunctions.IndexOfInCode(projectText, referenceLine.Replace(" />", "/>"), 0) != -1;
    }

    /// <summary>
    /// Rewrites the MSBuild project line by line. VB-only option lines are dropped after their
    /// values are passed to LineConversion. Root namespace, startup object and imports are
    /// recorded, VB names and extensions are renamed, and the VB reference, mscorlib reference and
    /// AppDesignerFolder are added. Each line is processed inside a try; if processing fails, the
    /// original line is emitted.
    /// </summary>
    private static void ConvertMSBuildProjectFile(ref string projectText, bool convertProjectReferences) {
        bool addVbReference = false;
        bool addMscorlibReference = false;
        bool firstReference = true;
        bool warningLevelAdded = false;
        bool pocketPCProject = false;
        bool addAppDesignerFolder = false;

        // Takes the text between the MyType tags, trimmed and upper-cased, and maps it to
        // ProjectTypeValue.
        int myTypeStart = StringFunctions.IndexOf(projectText, "<MyType>");
        int myTypeValueStart = myTypeStart + "<MyType>".Length;
        int myTypeEnd = StringFunctions.IndexOf(projectText, "</MyType>", myTypeValueStart);
        if (myTypeEnd > -1) {
            MyType = projectText.Substring(myTypeValueStart, myTypeEnd - myTypeValueStart).Trim().ToUpper();
            if (MyType == "WINDOWSFORMS") {
                ProjectTypeValue = BaseClassKind.WindowsFormBase;
            } else if (MyType == "CONSOLE") {
                ProjectTypeValue = BaseClassKind.ConsoleBase;
            } else {
                ProjectTypeValue = BaseClassKind.SomeOtherBase;
            }
        }

        // Must run after MyType is read, because ConvertDefineDebugAndTrace and
        // ConvertDefineConstants add it to the defines.
        ConvertDefineDebugAndTrace(ref projectText);

        StringBuilder newText = new StringBuilder();
        string[] lines = StringFunctions.SplitLines(projectText);
        for (int n = 0; n < lines.Length; n++) {
            string line = lines[n].TrimEnd();
            string originalLine = line;
            try {
                // Lines starting with the closing tag are the second halves of elements split
                // across two lines. Those halves are joined onto the previous line below, so the
                // leftover line is skipped here.
                if (StringFunctions.StartsWithWord(line.TrimStart(), "</RootNamespace>")) {
                    continue;
                }
                if (StringFunctions.StartsWithWord(line.TrimStart(), "</StartupObject>")) {
                    continue;
                }
                // Switches the My resources code generator to the standard ResX generator name.
                StringFunctions.ReplaceWord(ref line, "VbMyResourcesResXFileCodeGenerator", "ResXFileCodeGenerator", false);
                string compactLine = Extensions.RemoveWhiteSpace(line).Trim();
                // Compares with whitespace removed, so spacing inside the element does not prevent
                // the My and My.Resources tool namespace lines from being dropped.
                if (StringFunctions.EqualsIgnoreCase(compactLine, "<CustomToolNamespace>My.Resources</CustomToolNamespace>")
                    || StringFunctions.EqualsIgnoreCase(compactLine, "<CustomToolNamespace>My</CustomToolNamespace>")) {
                    continue;
                }

                // The value counts as On when ">On" or "On<" appears, which covers both the
                // one-line form and a value split across lines. The line itself is dropped.
                if (StringFunctions.StartsWithWord(line.TrimStart(), "<OptionStrict", true, false)
                    || StringFunctions.EndsWithWord(line.TrimEnd(), "OptionStrict>", true, false)) {
                    LineConversion.SetDefaultOptionStrict(StringFunctions.IndexOf(line, ">On") > -1 || StringFunctions.IndexOf(line, "On<") > -1);
                    continue;
                }
                if (StringFunctions.StartsWithWord(line.TrimStart(), "<OptionInfer", true, false)
                    || StringFunctions.EndsWithWord(line.TrimEnd(), "OptionInfer>", true, false)) {
                    LineConversion.SetDefaultOptionInfer(StringFunctions.IndexOf(line, ">On") > -1 || StringFunctions.IndexOf(line, "On<") > -1);
                    continue;
                }
                if (StringFunctions.StartsWithWord(line.TrimStart(), "<OptionCompare", true, false)
                    || StringFunctions.EndsWithWord(line.TrimEnd(), "OptionCompare>", true, false)) {
                    LineConversion.SetDefaultOptionCompareText(StringFunctions.IndexOf(line, ">Text") > -1 || StringFunctions.IndexOf(line, "Text<") > -1);
                    continue;
                }
                // OptionCompare lines were already handled above, so these checks drop
                // OptionExplicit lines without recording anything.
                if (StringFunctions.StartsWithWord(line.TrimStart(), "<OptionCompare", true, false)
                    || StringFunctions.StartsWithWord(line.TrimStart(), "<OptionExplicit", true, false)) {
                    continue;
                }
                if (StringFunctions.EndsWithWord(line.TrimEnd(), "OptionCompare>", true, false)
                    || StringFunctions.EndsWithWord(line.TrimEnd(), "OptionExplicit>", true, false)) {
                    continue;
                }

                // PocketPC detection matters only if this line comes before the first Reference
                // line, because that is where the mscorlib flag is read.
                if (StringFunctions.StartsWithWord(line.TrimStart(), "<PlatformFamilyName>") && StringFunctions.IndexOfInCode(line, "PocketPC", 0) > -1) {
                    pocketPCProject = true;
                }

                // These values were already folded into DefineConstants by
                // ConvertDefineDebugAndTrace, so the lines are dropped.
                if (StringFunctions.StartsWithWord(line.TrimStart(), "<DefineDebug>", true, false)
                    || StringFunctions.StartsWithWord(line.TrimStart(), "</DefineDebug>", true, false)
                    || StringFunctions.StartsWithWord(line.TrimStart(), "<DefineTrace>", true, false)
                    || StringFunctions.StartsWithWord(line.TrimStart(), "</DefineTrace>", true, false)) {
                    continue;
                }

                // All NoWarn and WarningsAsErrors lines are dropped. The first one is replaced by
                // a WarningLevel element with the configured level, indented like that line.
                if (StringFunctions.StartsWithWord(line.TrimStart(), "<NoWarn>", true, false)
                    || StringFunctions.StartsWithWord(line.TrimStart(), "</NoWarn>", true, false)
                    || StringFunctions.StartsWithWord(line.TrimStart(), "<WarningsAsErrors>", true, false)
                    || StringFunctions.StartsWithWord(line.TrimStart(), "</WarningsAsErrors>", true, false)) {
                    if (!warningLevelAdded) {
                        string warningLevelLine = StringFunctions.GetLeadingWhitespace(line) + "<WarningLevel>"
                            + ConverterOptions.WarningLevel.ToString() + "</WarningLevel>";
                        newText.Append(StringFunctions.NewLine + warningLevelLine);
                        warningLevelAdded = true;
                    }
                    continue;
                }

                // If the closing tag is not on the same line, the next line is joined. A non-empty
                // value updates RootNamespace. The RootNamespace line is kept, and an
                // AppDesignerFolder element is queued to go just before it.
                int rootNamespaceStart = StringFunctions.IndexOfInCode(line, "<RootNamespace>", 0);
                if (rootNamespaceStart > -1) {
                    int rootNamespaceEnd = StringFunctions.IndexOfInCode(line, "</RootNamespace>", rootNamespaceStart);
                    if (rootNamespaceEnd < 0) {
                        line += lines[n + 1].Trim();
                        rootNamespaceEnd = StringFunctions.IndexOfInCode(line, "</RootNamespace>", rootNamespaceStart);
                    }
                    if (rootNamespaceEnd > -1) {
                        int valueStart = rootNamespaceStart + "<RootNamespace>".Length;
                        string value = line.Substring(valueStart, rootNamespaceEnd - valueStart).Trim();
                        if (value.Length > 0) {
                            RootNamespace = value;
                        }
                        addAppDesignerFolder = true;
                    }
                }

                // ProjectTypeGuids lines are passed to the bridge's solution-contents conversion.
                if (StringFunctions.StartsWithWord(line.TrimStart(), "<ProjectTypeGuids>", true, false)) {
                    StaticUtilityMethodsBridge.UniversalSubConvertSolutionContents(ref line);
                }

                // The value "(None)", or its URL-encoded form "%28None%29", is removed and leaves
                // an empty element. A dotted value keeps only its last part in StartupObject. An
                // undotted "Sub Main" is stored but removed from the line.
                int startupObjectStart = StringFunctions.IndexOfInCode(line, "<StartupObject>", 0);
                if (startupObjectStart > -1) {
                    int startupObjectEnd = StringFunctions.IndexOfInCode(line, "</StartupObject>", startupObjectStart);
                    if (startupObjectEnd < 0) {
                        line += lines[n + 1].Trim();
                        startupObjectEnd = StringFunctions.IndexOfInCode(line, "</StartupObject>", startupObjectStart);
                    }
                    if (startupObjectEnd > -1) {
                        int valueStart = startupObjectStart + "<StartupObject>".Length;
                        string value = line.Substring(valueStart, startupObjectEnd - valueStart).Trim();
                        if (value.Length > 0) {
                            if (StringFunctions.EndsWith(value, "(None)") || StringFunctions.EndsWith(value, "%28None%29")) {
                                line = line.Remove(valueStart, value.Length);
                            } else {
                                if (value.IndexOf('.') > -1) {
                                    int lastDot = value.LastIndexOf('.');
                                    StartupObject = value.Substring(lastDot + 1);
                                } else {
                                    StartupObject = value;
                                    if (value.ToLower() == "sub main") {
                                        line = line.Remove(valueStart, value.Length);
                                    }
                                }
                                if (StringFunctions.EndsWithWord(value, "My.MyApplication") || StringFunctions.EndsWithWord(value, "My.Application")) {
                                    MyApplicationIsStartupObject = true;
                                }
                            }
                        }
                    }
                }

                // Import lines stay in the output after their namespace is recorded. Otherwise,
                // the first Reference line turns on the VB reference (if configured) and, for
                // PocketPC, the mscorlib reference.
                int importPos = StringFunctions.IndexOfInCode(line, "<Import Include", 0);
                if (importPos > -1) {
                    string importedNamespace = ProjectFileUtilities.GetAttributeValue(line, "<Import Include", importPos);
                    if (importedNamespace.Length > 0) {
                        NamespaceImports.Add(importedNamespace);
                    }
                } else if (firstReference && StringFunctions.IndexOfInCode(line, "<Reference Include", 0) > -1) {
                    firstReference = false;
                    addVbReference = ConverterOptions.IncludeVbProjectReference;
                    addMscorlibReference = pocketPCProject;
                }

                // Renames VisualBasic to CSharp in names and targets. The next two replacements
                // then undo that change for the Compatibility and PowerPacks assemblies, which
                // keep their VB names; this only works in this order.
                line = line.Replace(".VisualBasic.", ".CSharp.");
                line = line.Replace(".VISUALBASIC.", ".CSharp.");
                line = line.Replace("VisualBasic.Targets", "CSharp.Targets");
                line = line.Replace("VISUALBASIC.Targets", "CSharp.Targets");
                line = line.Replace("Microsoft.CSharp.Compatibility", "Microsoft.VisualBasic.Compatibility");
                line = line.Replace("Microsoft.CSharp.PowerPacks", "Microsoft.VisualBasic.PowerPacks");
                // Moves items from the My Project folder to Properties, whether they appear in an
                // Include attribute (spaced or not) or in element text.
                line = line.Replace(" Include=\"My Project\\", " Include=\"Properties\\");
                line = line.Replace(" Include=\"My Project/", " Include=\"Properties/");
                line = line.Replace(" Include = \"My Project\\", " Include=\"Properties\\");
                line = line.Replace(" Include = \"My Project/", " Include=\"Properties/");
                line = line.Replace("My Project\\AppManifest.xml", "Properties\\AppManifest.xml");
                line = line.Replace("My Project/AppManifest.xml", "Properties/AppManifest.xml");
                line = line.Replace("My Project\\app.manifest", "Properties\\app.manifest");
                line = line.Replace("My Project/app.manifest", "Properties/app.manifest");
                line = line.Replace(">My Project\\", ">Properties\\");
                line = line.Replace(">My Project/", ">Properties/");
                // Renames Application.xaml to App.xaml for WPF projects, matching the rename
                // ConvertXaml applies to the file itself.
                if (ProjectFileUtilities.IsWpfProject) {
                    line = line.Replace("\"Application.xaml", "\"App.xaml");
                    line = line.Replace("\"Application.xaml.vb", "\"App.xaml.cs");
                    line = line.Replace("\"Application.xaml.VB", "\"App.xaml.cs");
                    line = line.Replace(">Application.xaml", ">App.xaml");
                    line = line.Replace("> Application.xaml", ">App.xaml");
                }

                // Replaces each ".vb" (any case) with ".cs" when it ends the line or is followed
                // by a character other than '-', '.' or an identifier character. "Form1.vb\""
                // becomes "Form1.cs\"", while ".vbproj" changes to ".csproj" only when project
                // references are converted. Because the replacement has the same length, later
                // positions stay valid.
                int extensionPos = -1;
                while ((extensionPos = StringFunctions.IndexOf(line.ToUpper(), ".VB", extensionPos + 1)) > -1) {
                    if (line.Length <= extensionPos + 3
                        || (convertProjectReferences && StringFunctions.StartsWith(line.Substring(extensionPos).ToUpper(), ".VBPROJ")
                        || line[extensionPos + 3] != '-' && line[extensionPos + 3] != '.'
                        && !IdentifierHelper.IsIdentifierPart(line[extensionPos + 3]))) {
                        StringFunctions.ReplaceAt(ref line, extensionPos, 3, ".cs");
                    }
                }
                line = line.Replace("Microsoft.VisualBasic.Compatibility.cs6", "Microsoft.VisualBasic.Compatibility.VB6");

                // Added before the first Reference line at its indentation, unless an equivalent
                // line is already in the text passed in.
                if (addVbReference) {
                    addVbReference = false;
                    string vbReference = StringFunctions.GetLeadingWhitespace(line) + "<Reference Include=\"Microsoft.VisualBasic\" />";
                    if (!ReferenceAlreadyPresent(projectText, vbReference)) {
                        newText.Append(StringFunctions.NewLine + vbReference);
                    }
                }
                if (pocketPCProject) {
                    if (addMscorlibReference) {
                        addMscorlibReference = false;
                        string mscorlibReference = StringFunctions.GetLeadingWhitespace(line) + "<Reference Include=\"mscorlib\" />";
                        if (!ReferenceAlreadyPresent(projectText, mscorlibReference)) {
                            newText.Append(StringFunctions.NewLine + mscorlibReference);
                        }
                    }
                }
                // Placed just before the RootNamespace line, and only if the text passed in has no
                // identical element.
                if (addAppDesignerFolder) {
                    addAppDesignerFolder = false;
                    string appDesignerFolder = StringFunctions.GetLeadingWhitespace(line) + "<AppDesignerFolder>Properties</AppDesignerFolder>";
                    if (StringFunctions.IndexOfInCode(projectText, appDesignerFolder, 0) == -1) {
                        newText.Append(StringFunctions.NewLine + appDesignerFolder);
                    }
                }

                if (n == 0) {
                    newText.Append(line);
                } else {
                    newText.Append(StringFunctions.NewLine + line);
                }
            } catch {
                newText.Append(StringFunctions.NewLine + originalLine);
            }
        }
        projectText = newText.ToString();
    } // end ConvertMSBuildProjectFile

    /// <summary>
    /// Rewrites the older attribute-style project file line by line. Config blocks are tracked
    /// through the inConfig, debugConfig and releaseConfig flags, so DefineConstants can get DEBUG
    /// and TRACE according to the block's Name.
    /// </summary>
    private static void ConvertLegacyProjectFile(ref string projectText) {
        bool addVbReference = false;
        bool inConfig = false;
        bool debugConfig = false;
        bool releaseConfig = false;
        StringBuilder newText = new StringBuilder();
        string[] lines = StringFunctions.SplitLines(projectText);
        for (int n = 0; n < lines.Length; n++) {
            string line = lines[n].TrimEnd();
            string originalLine = line;
            try {
                // A line ending in "/>" closes a Config element; the flags are reset after this
                // line's own settings have been applied.
                bool selfClosing = StringFunctions.EndsWithWord(line.TrimEnd(), "/>");
                if (selfClosing) {
                    line = line.TrimEnd();
                }
                // Each Config element starts with both configuration flags cleared until its Name
                // attribute is seen.
                if (StringFunctions.IndexOfInCode(line, "<Config", 0) > -1) {
                    inConfig = true;
                    debugConfig = false;
                    releaseConfig = false;
                }

                // Spacing is normalised so the searches below can rely on the "Name = " form.
                GlobalMembers.AddSpacesAroundAssignment(ref line, "Name");
                if (StringFunctions.IndexOfInCode(line, "Name = \"Debug", 0, true, false, false) > -1) {
                    if (inConfig) {
                        debugConfig = true;
                    }
                } else if (StringFunctions.IndexOfInCode(line, "Name = \"Release", 0, true, false, false) > -1) {
                    if (inConfig) {
                        releaseConfig = true;
                    }
                }

                GlobalMembers.AddSpacesAroundAssignment(ref line, "DefineConstants");
                // Single-quoted values become double-quoted, and commas become semicolons. Debug
                // blocks get DEBUG and TRACE if missing; Release blocks get TRACE. For example,
                // Debug with "A=True,B" becomes "DEBUG;TRACE;A;B", because TRACE is inserted first
                // and DEBUG then goes in front of it.
                if (StringFunctions.IndexOfInCode(line, "DefineConstants =", 0) > -1) {
                    line = line.Replace("DefineConstants ='", "DefineConstants = '");
                    if (StringFunctions.IndexOfInCode(line, "DefineConstants = '", 0) > -1 && StringFunctions.EndsWith(line, "'")) {
                        line = line.Replace("DefineConstants = '", "DefineConstants = \"");
                        line = line.Substring(0, line.Length - 1) + "\"";
                    }
                    if (debugConfig) {
                        if (StringFunctions.IndexOf(line.ToUpper(), "TRACE") == -1) {
                            StringFunctions.ReplaceWord(ref line, "DefineConstants = \"", "DefineConstants = \"TRACE;", false);
                        }
                        if (StringFunctions.IndexOf(line.ToUpper(), "DEBUG") == -1) {
                            StringFunctions.ReplaceWord(ref line, "DefineConstants = \"", "DefineConstants = \"DEBUG;", false);
                        }
                    } else if (releaseConfig && StringFunctions.IndexOf(line.ToUpper(), "TRACE", 0) == -1) {
                        StringFunctions.ReplaceWord(ref line, "DefineConstants = \"", "DefineConstants = \"TRACE;", false);
                    }
                    line = line.Replace(", ", ";");
                    line = line.Replace(",", ";");
                    line = line.Replace("=True", "");
                    line = line.Replace("=true", "");
                    line = line.Replace("= True", "");
                    line = line.Replace("= true", "");
                    line = line.Replace("=\"True\"", "");
                    line = line.Replace("=\"true\"", "");
                    line = line.Replace("= \"True\"", "");
                    line = line.Replace("= \"true\"", "");
                    // Removes a trailing semicolon before the closing quote. An empty Release
                    // value thus becomes "TRACE" rather than "TRACE;".
                    StringFunctions.ReplaceWord(ref line, ";\"", "\"", true);
                }

                // DefineDebug and DefineTrace attribute lines are dropped, because their effect is
                // now in DefineConstants.
                if (StringFunctions.IndexOfInCode(line, "DefineDebug", 0) > -1 || StringFunctions.IndexOfInCode(line, "DefineTrace", 0) > -1) {
                    if (StringFunctions.StartsWithWord(line.TrimStart(), "DefineDebug", true, false)
                        || StringFunctions.StartsWithWord(line.TrimStart(), "DefineTrace", true, false)) {
                        continue;
                    }
                }

                // Replaces any WarningLevel from 0 to 4 with the configured level.
                GlobalMembers.AddSpacesAroundAssignment(ref line, "WarningLevel");
                if (StringFunctions.IndexOfInCode(line, "WarningLevel = ", 0) > -1) {
                    int warningLevel = ConverterOptions.WarningLevel;
                    string newWarningLevel = "WarningLevel = \"" + warningLevel.ToString() + "\"";
                    for (int level = 0; level <= 4; level++) {
                        line = line.Replace("WarningLevel = \"" + level.ToString() + "\"", newWarningLevel);
                    }
                }

                if (selfClosing) {
                    inConfig = false;
                    debugConfig = false;
                    releaseConfig = false;
                }

                // "On" sets Option Strict on and "Off" sets it off; any other value leaves the
                // default. The line is dropped either way.
                if (StringFunctions.StartsWithWord(line.TrimStart(), "OptionStrict", true, false)) {
                    if (StringFunctions.IndexOf(line, "\"On\"") > -1) {
                        LineConversion.SetDefaultOptionStrict(true);
                    } else if (StringFunctions.IndexOf(line, "\"Off\"") > -1) {
                        LineConversion.SetDefaultOptionStrict(false);
                    }
                    continue;
                }
                if (StringFunctions.StartsWithWord(line.TrimStart(), "OptionCompare", true, false)
                    || StringFunctions.StartsWithWord(line.TrimStart(), "OptionExplicit", true, false)) {
                    continue;
                }

                // RootNamespace and StartupObject values are recorded, but their lines are kept.
                // The startup value keeps only the part after its last dot.
                int rootNamespacePos = StringFunctions.IndexOfInCode(line, "RootNamespace", 0);
                if (rootNamespacePos > -1) {
                    string value = ProjectFileUtilities.GetAttributeValue(line, "RootNamespace", rootNamespacePos);
                    if (value.Length > 0) {
                        RootNamespace = value;
                    }
                }

                int startupObjectPos = StringFunctions.IndexOfInCode(line, "StartupObject", 0);
                if (startupObjectPos > -1) {
                    string value = ProjectFileUtilities.GetAttributeValue(line, "StartupObject", startupObjectPos);
                    if (value.Length > 0) {
                        if (value.IndexOf('.') > -1) {
                            int lastDot = value.LastIndexOf('.');
                            StartupObject = value.Substring(lastDot + 1);
                        } else {
                            StartupObject = value;
                        }
                    }
                }

                // The Imports wrapper and each Import Namespace line are dropped; the namespaces
                // are kept in NamespaceImports instead.
                if (StringFunctions.StartsWithWord(line.TrimStart(), "<Imports>", true, false)
                    || StringFunctions.StartsWithWord(line.TrimStart(), "</Imports>", true, false)) {
                    continue;
                }
                int importPos = StringFunctions.IndexOfInCode(line, "Import Namespace", 0);
                if (importPos > -1) {
                    string importedNamespace = ProjectFileUtilities.GetAttributeValue(line, "Import Namespace", importPos);
                    if (importedNamespace.Length > 0) {
                        NamespaceImports.Add(importedNamespace);
                    }
                    continue;
                }

                // The VB reference block is written right after the References line below, so it
                // becomes the first reference.
                if (StringFunctions.IndexOfInCode(line, "<References>", 0) > -1) {
                    addVbReference = ConverterOptions.IncludeVbProjectReference;
                }

                // Renames the language element tags from VisualBasic to CSHARP.
                StringFunctions.ReplaceWord(ref line, "<VisualBasic", "<CSHARP", true);
                StringFunctions.ReplaceWord(ref line, "<EVisualBasic", "<ECSHARP", true);
                StringFunctions.ReplaceWord(ref line, "</VisualBasic", "</CSHARP", true);
                StringFunctions.ReplaceWord(ref line, "</EVisualBasic", "</ECSHARP", true);

                // Same ".vb" to ".cs" rule as the MSBuild route, without the project-reference
                // case.
                int extensionPos = -1;
                while ((extensionPos = StringFunctions.IndexOf(line.ToUpper(), ".VB", extensionPos + 1)) > -1) {
                    if (line.Length <= extensionPos + 3
                        || line[extensionPos + 3] != '-' && line[extensionPos + 3] != '.'
                        && !IdentifierHelper.IsIdentifierPart(line[extensionPos + 3])) {
                        StringFunctions.ReplaceAt(ref line, extensionPos, 3, ".cs");
                    }
                }

                if (n == 0) {
                    newText.Append(line);
                } else {
                    newText.Append(StringFunctions.NewLine + line);
                }

                // Appended after the current line, using fixed tab-and-space indentation.
                if (addVbReference) {
                    addVbReference = false;
                    string vbReference = StringFunctions.NewLine + "\t            <Reference"
                        + StringFunctions.NewLine + "\t                Name = \"Microsoft.VisualBasic\""
                        + StringFunctions.NewLine + "\t                AssemblyName = \"Microsoft.VisualBasic\""
                        + StringFunctions.NewLine + "\t            />";
                    newText.Append(vbReference);
                }
            } catch {
                newText.Append(StringFunctions.NewLine + originalLine);
            }
        }
        projectText = newText.ToString();
    } // end ConvertLegacyProjectFile

    /// <summary>
    /// Finds each add namespace="..." entry, takes its quoted literal and strips the quotes. For
    /// example, &lt;add namespace="System.Data" /&gt; adds System.Data. A value already in the list
    /// is not added again.
    /// </summary>
    internal static void CollectWebConfigNamespaces(string configText) {
        int pos = -1;
        while ((pos = StringFunctions.IndexOfInCode(configText, "add namespace=\"", pos + 1, false, false, false)) > -1) {
            int valueStart = pos + "add namespace=".Length;
            string value = StringFunctions.GetLeadingLiteral(configText.Substring(valueStart));
            value = value.Substring(1, value.Length - 2);
            if (!UserNamespaces.Contains(value)) {
                UserNamespaces.Add(value);
            }
        }
    }

    /// <summary>
    /// A percentage of -1 marks a pass name; any other value is the 1-based file index shown with
    /// the file path.
    /// </summary>
    static void reportProgress(object sender, ProgressChangedEventArgs e) {
        if (e.ProgressPercentage == -1) {
            AppUI.MainForm.SetPassText((string) e.UserState);
        } else {
            AppUI.MainForm.SetProgress((string) e.UserState,
e.ProgressPercentage);
        }
    } // end reportProgress

    /// <summary>
    /// Stores the worker's exception (null on success) for ConvertCodeFiles to rethrow.
    /// </summary>
    private static void workerCompleted(object sender, RunWorkerCompletedEventArgs e) {
        workerError = e.Error;
    }

    /// <summary>
    /// Batch mode writes the pass name to the console; otherwise it goes through the worker to the
    /// main form's pass text.
    /// </summary>
    private static void ReportPassStart(string passName) {
        if (AppUI.EnvIsBatchConversion) {
            Console.WriteLine(passName + " pass...");
        } else {
            theBackgroundWorker.ReportProgress(-1, passName + " pass:");
        }
    }

    /// <summary>
    /// Reports index + 1, so the first file shows as 1. Nothing is reported in batch mode.
    /// </summary>
    private static void ReportFileProgress(int index, string projectItem) {
        if (!AppUI.EnvIsBatchConversion) {
            theBackgroundWorker.ReportProgress(index + 1, projectItem);
        }
    }

    /// <summary>
    /// Looks up the file name and its relative path at the same index in the parallel lists.
    /// </summary>
    private static string GetOutputFilePath(CoversionArgs args, int index, bool firstPass) {
        return ProjectFileUtilities.GetOutputPath(Path.GetFileName(args.ProjectItems[index]), args.OutPutPath,
            args.OutputRelativePaths[index], firstPass);
    }

    /// <summary>
    /// One type-gathering pass: each converted output file is read, registered as the current file,
    /// and its lines are passed to AcquireCodeDetails with the given stage. The current file is
    /// cleared after each file. Returns false as soon as a cancel is seen, so the caller stops the
    /// chain.
    /// </summary>
    private static bool CollectTypeInformation(CoversionArgs args, string passName, ReferenceLoadStage pass) {
        ReportPassStart(passName);
        for (int next = 0; next < args.ProjectItems.Count; next++) {
            ReportFileProgress(next, args.ProjectItems[next]);
            string outFilePath = GetOutputFilePath(args, next, false);
            string fileText;
            FileUtility.ReadTextFile(outFilePath, out fileText);
            SetCurrentFile(outFilePath);
            List<string> fileLines = new List<string>();
            fileLines.AddRange(StringFunctions.SplitLines(fileText));
            CodeDetailsPass.AcquireCodeDetails(fileLines, pass, false, false, CurrentFileName);
            CurrentFileName = "";
            if (App.CancelRequested) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Runs every pass in order. The first pass converts the sources into the output files, the
    /// second to sixth gather type details in stages, and the seventh rewrites the code. The eighth
    /// finishes each file and adds using directives, and an optional ninth applies string
    /// replacements. A cancel at any point ends the work, and the current file is not written.
    /// </summary>
    static void convertProjectAndCodeFilesBackground(object sender, DoWorkEventArgs e) {
        CoversionArgs args = e.Argument as CoversionArgs;

        // The comment marker is the VB apostrophe while the first pass reads VB sources, and the
        // C# marker once later passes read the converted output.
        CommonConverter.VbComment = "'";
        ReportPassStart("First");
        for (int n = 0; n < args.ProjectItems.Count; n++) {
            ReportFileProgress(n, args.ProjectItems[n]);
            string outFilePath = GetOutputFilePath(args, n, true);
            // The source is recorded as processed before conversion, so it counts as handled even
            // if conversion is cancelled during this file.
            ProjectItemsAlreadyProcessedFullPath.Add(args.ProjectItems[n].ToUpper());
            string fileText;
            Encoding encoding;
            FileUtility.ReadTextFile(args.ProjectItems[n], out fileText, out encoding);
            string justFileName = Path.GetFileName(args.ProjectItems[n]);
            int errCount;
            // The converted text is written to the output path, and its error count adds to the
            // project total.
            string newFileText = _g1497._g1503(fileText, out errCount, false, false, false, justFileName);
            args.TotalErrorsThatNeedManualConversionCount += errCount;
            if (App.CancelRequested) {
                return;
            }
            FileUtility.WriteTextFile(outFilePath, newFileText, encoding);
        }
        CommonConverter.VbComment = "//";

        // Each stage builds on what earlier stages recorded: types, indexers, statics and assembly
        // base members first, then base classes, members, fields and user base class members.
        if (!CollectTypeInformation(args, "Second", ReferenceLoadStage.TypesIndexersStaticsAndAssemblyBaseClassMembers)) {
            return;
        }
        if (!CollectTypeInformation(args, "Third", ReferenceLoadStage.BaseClasses)) {
            return;
        }
        if (!CollectTypeInformation(args, "Fourth", ReferenceLoadStage.Members)) {
            return;
        }
        if (!CollectTypeInformation(args, "Fifth", ReferenceLoadStage.Fields)) {
            return;
        }
        if (!CollectTypeInformation(args, "Sixth", ReferenceLoadStage.UserBaseClassMembers)) {
            return;
        }

        // Marks are cleared before the seventh pass rewrites the files.
        HelperDefinitions.RemoveAllMarks();
        ReportPassStart("Seventh");
        for (int next = 0; next < args.ProjectItems.Count; next++) {
            ReportFileProgress(next, args.ProjectItems[next]);
            string outFilePath = GetOutputFilePath(args, next, false);
            string fileText;
            Encoding encoding;
            FileUtility.ReadTextFile(outFilePath, out fileText, out encoding);
            SetCurrentFile(outFilePath);
            // Converts each output file with the current file registered, so namespace data
            // recorded during the call goes to that file's entry.
            string newFileText = CodeConverter.Copyright_LorriVik_g2030(fileText, false, false, null, false, false, CurrentFileName);
            CurrentFileName = "";
            if (App.CancelRequested) {
                return;
            }
            FileUtility.WriteTextFile(outFilePath, newFileText, encoding);
        }

        // For web projects with an App_Code folder, the helper classes go there; otherwise they go
        // to the output root.
        string appCodeFolder = args.OutPutPath + Path.DirectorySeparatorChar + "App_Code";
        string generatedCodeFolder;
        if (args.WebProjConversion && Directory.Exists(appCodeFolder)) {
            generatedCodeFolder = appCodeFolder;
        } else {
            generatedCodeFolder = args.OutPutPath;
        }
        HelperDefinitions.WriteLanguageHelperClasses(generatedCodeFolder, RootNamespace);

        // The final pass reports where using directives may be inserted and whether Windows Forms
        // is needed; the extra using directives are added from that.
        ReportPassStart("Eighth");
        for (int next = 0; next < args.ProjectItems.Count; next++) {
            ReportFileProgress(next, args.ProjectItems[next]);
            string outFilePath = GetOutputFilePath(args, next, false);
            string codeText;
            Encoding encoding;
            FileUtility.ReadTextFile(outFilePath, out codeText, out encoding);
            string justFileName = Path.GetFileName(outFilePath);
            int usingInsertPosition;
            bool needsWindowsForms;
            codeText = CodeConverter.FinalPass(codeText, out usingInsertPosition, false, justFileName, out needsWindowsForms);

            // For a file with a recorded namespace, finds the first other file in dictionary order
            // with the same namespace. Every namespace that file declares and this one lacks gets
            // a using directive. For example, if A and B share App and B declares App.Data, A gets
            // "using App.Data;".
            if (UserTypesDefinedInFile.ContainsKey(justFileName) && UserTypesDefinedInFile[justFileName].RootNamespaceSet) {
                string extraUsings = "";
                string fileNamespace = UserTypesDefinedInFile[justFileName].UserTypesRootNamespace;
                List<string> fileUserNamespaces = UserTypesDefinedInFile[justFileName].UserNamespaces;
                foreach (string otherFileName in UserTypesDefinedInFile.Keys) {
                    FileInfo otherFileInfo = UserTypesDefinedInFile[otherFileName];
                    if (otherFileName != justFileName && otherFileInfo.RootNamespaceSet
                        && otherFileInfo.UserTypesRootNamespace == fileNamespace) {
                        foreach (string otherNamespace in otherFileInfo.UserNamespaces) {
                            if (!fileUserNamespaces.Contains(otherNamespace)) {
                                extraUsings = extraUsings + "using " + otherNamespace + ";" + StringFunctions.NewLine;
                            }
                        }
                        break;
                    }
                }
                if (extraUsings.Length > 0 && codeText.Length > 0) {
                    // At position 0 the block is followed by a blank line; elsewhere it is set off
                    // by newlines on both sides.
                    if (usingInsertPosition == 0) {
                        codeText = codeText.Insert(usingInsertPosition, extraUsings + StringFunctions.NewLine);
                    } else {
                        codeText = codeText.Insert(usingInsertPosition, StringFunctions.NewLine + extraUsings + StringFunctions.NewLine);
                    }
                }
            }

            // A blank line follows the new using directive only when the file does not already
            // start with using directives.
            if (needsWindowsForms && !codeText.Contains("using System.Windows.Forms;")) {
                if (StringFunctions.StartsWith(codeText.TrimStart(), "using ")) {
                    codeText = "using System.Windows.Forms;" + StringFunctions.NewLine + codeText;
                } else {
                    codeText = "using System.Windows.Forms;" + StringFunctions.NewLine + StringFunctions.NewLine + codeText;
                }
            }
            // using System is always ensured, following the same blank-line rule as above.
            if (!codeText.Contains("using System;")) {
                if (StringFunctions.StartsWith(codeText.TrimStart(), "using ")) {
                    codeText = "using System;" + StringFunctions.NewLine + codeText;
                } else {
                    codeText = "using System;" + StringFunctions.NewLine + StringFunctions.NewLine + codeText;
                }
            }

            // For AssemblyInfo files containing assembly attributes, adds default
            // AssemblyConfiguration, AssemblyDelaySign, AssemblyKeyFile and AssemblyKeyName
            // attributes where absent. using System.Reflection is added if missing.
            if (StringFunctions.EndsWithWord(args.ProjectItems[next], "ASSEMBLYINFO.VB", true, false)
                && StringFunctions.IndexOf(codeText, "assembly:") > -1) {
                string missingAttributes = "";
                if (StringFunctions.IndexOfInCode(codeText, "AssemblyConfiguration", 0) == -1) {
                    missingAttributes = missingAttributes + StringFunctions.NewLine + "[assembly: AssemblyConfiguration(\"\")]";
                }
                if (StringFunctions.IndexOfInCode(codeText, "AssemblyDelaySign", 0) == -1) {
                    missingAttributes = missingAttributes + StringFunctions.NewLine + "[assembly: AssemblyDelaySign(false)]";
                }
                if (StringFunctions.IndexOfInCode(codeText, "AssemblyKeyFile", 0) == -1) {
                    missingAttributes = missingAttributes + StringFunctions.NewLine + "[assembly: AssemblyKeyFile(\"\")]";
                }
                if (StringFunctions.IndexOfInCode(codeText, "AssemblyKeyName", 0) == -1) {
                    missingAttributes = missingAttributes + StringFunctions.NewLine + "[assembly: AssemblyKeyName(\"\")]";
                }
                if (missingAttributes.Length > 0) {
                    if (StringFunctions.IndexOfInCode(codeText, "using System.Reflection;", 0) == -1) {
                        codeText = StringFunctions.NewLine + "using System.Reflection;" + StringFunctions.NewLine + codeText;
                    }
                    // The attributes go before "namespace RootNamespace" if found, else before the
                    // first #REGION, else at the end of the file.
                    int insertPos = -1;
                    if (RootNamespace.Length > 0) {
                        insertPos = StringFunctions.IndexOfInCode(codeText, "namespace " + RootNamespace, 0, false, true, false);
                    }
                    if (insertPos == -1) {
                        insertPos = StringFunctions.IndexOfInCode(codeText, "#REGION", 0);
                    }
                    if (insertPos > -1) {
                        codeText = codeText.Substring(0, insertPos) + StringFunctions.NewLine + missingAttributes + StringFunctions.NewLine
                            + StringFunctions.NewLine + codeText.Substring(insertPos);
                    } else {
                        codeText = codeText + StringFunctions.NewLine + missingAttributes + StringFunctions.NewLine;
                    }
                }
            }
            if (App.CancelRequested) {
                return;
            }
            // Leading newlines are trimmed, including the one placed before an added
            // System.Reflection using directive.
            FileUtility.WriteTextFile(outFilePath, codeText.TrimStart(new char[] { '\n', '\r' }), encoding);
        }

        // Runs only when replacements are defined and the project is not a web project.
        if (StringReplacements.Replacements.Count > 0 && !args.WebProjConversion) {
            ReportPassStart("Ninth");
            for (int next = 0; next < args.ProjectItems.Count; next++) {
                ReportFileProgress(next, args.ProjectItems[next]);
                string outFilePath = GetOutputFilePath(args, next, false);
                string codeText;
                Encoding encoding;
                FileUtility.ReadTextFile(outFilePath, out codeText, out encoding);
                StringReplacements.ApplyAfterConversionMultiLine(ref codeText);
                if (App.CancelRequested) {
                    return;
                }
                FileUtility.WriteTextFile(outFilePath, codeText.TrimStart(new char[] { '\n', '\r' }), encoding);
            }
        }
    } // end convertProjectAndCodeFilesBackground

    /// <summary>
    /// Returns with zero errors when App.IsFreemium is set, the project is not a web project, and
    /// the files limit check fails. Batch mode runs the passes inline; otherwise they run on the
    /// worker while this thread waits. The progress display and working alert are cleared in the
    /// finally block.
    /// </summary>
    internal static void ConvertCodeFiles(List<string> projectItems, string outputPath,
        out int totalErrorsThatNeedManualConversionCount, List<string> outputRelativePaths, bool webProjConversion) {
        App.WorkingInProgressAlert = true;
        try {
            totalErrorsThatNeedManualConversionCount = 0;
            if (App.IsFreemium && !webProjConversion && !App.ValidateFilesLimit(projectItems, ProjectsOrFolders.Projects)) {
                return;
            }
            if (!AppUI.EnvIsBatchConversion) {
                AppUI.MainForm.BeginProgress(projectItems.Count);
            }
            CoversionArgs argument = new CoversionArgs(webProjConversion, projectItems, outputPath, outputRelativePaths);
            if (AppUI.EnvIsBatchConversion) {
                // In batch mode the passes run on this thread, so any exception propagates
                // directly.
                convertProjectAndCodeFilesBackground(null, new DoWorkEventArgs(argument));
            } else {
                workerError = null;
                theBackgroundWorker.RunWorkerAsync(argument);
                // Pumping events while waiting keeps the UI responsive and lets the
                // ProgressChanged and RunWorkerCompleted handlers run.
                while (theBackgroundWorker.IsBusy) {
                    AppUI.DoEvents();
                }
                if (workerError != null) {
                    // The stored error is cleared before rethrowing, so a later run does not see
                    // an old exception.
                    Exception error = workerError;
                    workerError = null;
                    throw error;
                }
            }
            totalErrorsThatNeedManualConversionCount = argument.TotalErrorsThatNeedManualConversionCount;
        } finally {
            App.WorkingInProgressAlert = false;
            if (!AppUI.EnvIsBatchConversion) {
                AppUI.MainForm.EndProgress();
            }
        }
    } // end ConvertCodeFiles

    /// <summary>
    /// Uses the bare file name as the key. An entry is created the first time a file is seen and
    /// kept across passes and files until ResetConversionHistory.
    /// </summary>
    private static void SetCurrentFile(string filePath) {
        CurrentFileName = Path.GetFileName(filePath);
        if (!UserTypesDefinedInFile.ContainsKey(CurrentFileName)) {
            UserTypesDefinedInFile.Add(CurrentFileName, new FileInfo());
        }
    }

    /// <summary>
    /// Removes the strict and explicit settings in both spaced and unspaced forms. If the first
    /// assemblies section lacks a Microsoft.VisualBasic entry, one is added before its closing tag,
    /// using the indentation of the first add assembly line.
    /// </summary>
    internal static void ConvertWebConfig(ref string configText) {
        StaticUtilityMethodsBridge.ConvertFileConfigContents(ref configText);
        StringFunctions.ReplaceWord(ref configText, "Set strict=", "Set strict ", false);
        StringFunctions.ReplaceWord(ref configText, "Set strict =", "Set strict ", false);
        StringFunctions.ReplaceWord(ref configText, "Set explicit=", "Set explicit ", false);
        StringFunctions.ReplaceWord(ref configText, "Set explicit =", "Set explicit ", false);
        StringFunctions.ReplaceWord(ref configText, "strict=\"false\"", "", true);
        StringFunctions.ReplaceWord(ref configText, "strict=\"true\"", "", true);
        StringFunctions.ReplaceWord(ref configText, "explicit=\"false\"", "", true);
        StringFunctions.ReplaceWord(ref configText, "explicit=\"true\"", "", true);
        StringFunctions.ReplaceWord(ref configText, "strict = \"false\"", "", true);
        StringFunctions.ReplaceWord(ref configText, "strict = \"true\"", "", true);
        StringFunctions.ReplaceWord(ref configText, "explicit = \"false\"", "", true);
        StringFunctions.ReplaceWord(ref configText, "explicit = \"true\"", "", true);

        bool vbAssemblyFound = false;
        bool assembliesDone = false;
        string indentation = "";
        StringBuilder newText = new StringBuilder();
        string[] lines = StringFunctions.SplitLines(configText);
        for (int n = 0; n < lines.Length; n++) {
            string line = lines[n].TrimEnd();
            // Only the first closing assemblies tag triggers the check; later sections are copied
            // unchanged.
            if (!assembliesDone) {
                if (!vbAssemblyFound && StringFunctions.StartsWith(line.TrimStart(), "<add assembly")) {
                    if (line.Contains("Microsoft.VisualBasic")) {
                        vbAssemblyFound = true;
                    }
                    if (indentation.Length == 0) {
                        indentation = StringFunctions.GetLeadingWhitespace(line);
                    }
                }
                if (StringFunctions.StartsWith(line.TrimStart(), "</assemblies>")) {
                    if (!vbAssemblyFound) {
                        newText.Append(StringFunctions.NewLine + indentation
                            + "<add assembly=\"Microsoft.VisualBasic, Version=10.0.0.0, Culture=neutral, PublicKeyToken=B03F5F7F11D50A3A\"/>");
                    }
                    assembliesDone = true;
                }
            }
            if (n == 0) {
                newText.Append(line);
            } else {
                newText.Append(StringFunctions.NewLine + line);
            }
        }
        configText = newText.ToString();
    } // end ConvertWebConfig

    /// <summary>
    /// Prefixes every Class value with RootNamespace unless some Class value already starts with
    /// it. For example, x:Class="MainWindow" with root MyApp becomes x:Class="MyApp.MainWindow". VB
    /// modifier keywords become C# ones, and Application.xaml is renamed to App.xaml in both the
    /// name and the path.
    /// </summary>
    internal static void ConvertXaml(ref string xamlText, ref string fileName, ref string filePath) {
        if (RootNamespace.Length > 0) {
            string qualifiedClass = ":Class=\"" + RootNamespace + ".";
            if (StringFunctions.IndexOf(xamlText, qualifiedClass) == -1) {
                xamlText = xamlText.Replace(":Class=\"", qualifiedClass);
            }
        }
        xamlText = xamlText.Replace("Modifier=\"Public\"", "Modifier=\"public\"");
        xamlText = xamlText.Replace("Modifier=\"Private\"", "Modifier=\"private\"");
        xamlText = xamlText.Replace("Modifier=\"Friend\"", "Modifier=\"internal\"");
        xamlText = xamlText.Replace("Modifier=\"Protected\"", "Modifier=\"protected\"");
        // Whole quoted values are matched, so "Protected Friend" is not changed by the single-word
        // replacements above.
        xamlText = xamlText.Replace("Modifier=\"Protected Friend\"", "Modifier=\"protected internal\"");
        xamlText = xamlText.Replace("Modifier=\"Friend Protected\"", "Modifier=\"protected internal\"");
        // The name is compared without regard to case. The old name is replaced in the path too,
        // so the file is written under the new name.
        if (fileName.ToUpper() == "Application.xaml".ToUpper()) {
            string oldFileName = fileName;
            fileName = "App.xaml";
            filePath = filePath.Replace(oldFileName, fileName);
        }
    } // end ConvertXaml

    /// <summary>
    /// Reads the first Class value and qualifies it with RootNamespace when it does not start with
    /// it. The modifier comes from ClassModifier, or is "Public" when absent. The base type comes
    /// from the first tag whose next character is an identifier character. For example, &lt;Window
    /// x:Class="MainWindow"&gt; with root MyApp records MyApp.MainWindow, Public, and the full name
    /// resolved for Window.
    /// </summary>
    private static void CollectXamlClassInfo(string xamlText) {
        int classPos = StringFunctions.IndexOf(xamlText, ":Class=\"");
        if (classPos == -1) {
            return;
        }
        // The opening quote is the one ending the ":Class=\"" match; the class name runs up to the
        // next quote.
        int openQuote = xamlText.IndexOf('"', classPos);
        int closeQuote = xamlText.IndexOf('"', openQuote + 1);
        if (closeQuote == -1) {
            return;
        }
        string className = xamlText.Substring(openQuote + 1, closeQuote - openQuote - 1);
        if (RootNamespace.Length > 0 && !StringFunctions.StartsWith(className, RootNamespace)) {
            className = RootNamespace + "." + className;
        }

        string modifier = "";
        int modifierPos = StringFunctions.IndexOf(xamlText, ":ClassModifier=\"");
        if (modifierPos > -1) {
            int modifierOpenQuote = xamlText.IndexOf('"', modifierPos);
            int modifierCloseQuote = xamlText.IndexOf('"', modifierOpenQuote + 1);
            if (modifierCloseQuote > -1) {
                modifier = xamlText.Substring(modifierOpenQuote + 1, modifierCloseQuote - modifierOpenQuote - 1);
            }
        } else {
            modifier = "Public";
        }

        int rootElementPos = -1;
        int searchPos = -1;
        // Tags such as <?xml or <!-- comments are skipped, because their second character is not
        // an identifier character.
        while (rootElementPos == -1) {
            searchPos = xamlText.IndexOf('<', searchPos + 1);
            if (searchPos == -1) {
                break;
            }
            if (searchPos + 1 < xamlText.Length && IdentifierHelper.IsIdentifierPart(xamlText[searchPos + 1])) {
                rootElementPos = searchPos;
            }
        }
        // A file with no element tag records no class.
        if (rootElementPos > -1) {
            string baseType;
            string elementName = IdentifierHelper.GetLeadingIdentifier(xamlText.Substring(rootElementPos + 1));
            if (elementName.Length > 0) {
                baseType = TypeInference.GetFullTypeName(elementName, 0);
            } else {
                baseType = "";
            }
            XamlClasses.Add(new XamlClassInfo(className, modifier, baseType));
        }
    } // end CollectXamlClassInfo

    /// <summary>
    /// Linear search with exact, case-sensitive name comparison; the first match wins. On a miss
    /// both outputs are "".
    /// </summary>
    internal static bool TryGetXamlClassInfo(string className, out string modifier, out string baseType) {
        foreach (XamlClassInfo xamlClass in XamlClasses) {
            if (xamlClass.ClassName == className) {
                modifier = xamlClass.Modifier;
                baseType = xamlClass.BaseType;
                return true;
            }
        }
        modifier = "";
        baseType = "";
        return false;
    }
} // end class ProjectConvertor
