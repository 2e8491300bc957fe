/*
 * Converts a Visual Basic project file and its code files into C# form. The conversion entry
 * method reads the project and collects its references and files. It then rewrites the project
 * text line by line, using one rewriter for MSBuild files and another for the older attribute
 * format. Next it runs the code files through up to nine passes on a BackgroundWorker and writes
 * the project, config and extra files. While running, the rewriters and passes share static state:
 * the root namespace, the startup object name, project imports, config namespaces, per-file
 * namespace and import records, and registered XAML classes. The reset method clears that state
 * when each conversion ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

internal static class _g2001
{
	/// <summary>
	/// Root namespace read from the project's RootNamespace value, stored only when non-empty. It
	/// later prefixes XAML class names, places the added assembly attributes in AssemblyInfo, and
	/// is passed with the code folder after the seventh pass.
	/// </summary>
	internal static string _g2002 = "";
	/// <summary>
	/// File name of the output file that a pass is working on, without its folder. It keys
	/// fileImportInfos and is set back to "" after each file, so _g2022 and _g2023 do nothing
	/// between files.
	/// </summary>
	private static string currentFileName = "";
	/// <summary>
	/// Upper-cased source paths that went through the first pass. _g2019 upper-cases its argument
	/// too, so matching ignores case but not path form. The reset in _g2021 does not clear this
	/// list; only the separate parameterless clearing method below does, so entries outlive a
	/// single project conversion.
	/// </summary>
	private static List<string> convertedFiles = new List<string>();

	/// <summary>
	/// Startup object name without its namespace: for "WindowsApp1.Main" only "Main" is kept,
	/// because everything up to the last dot is cut off.
	/// </summary>
	internal static string _g2003 = "";
	internal static bool _g2004 = false;
	/// <summary>
	/// Set to true when the project's startup object ends with My.MyApplication or My.Application.
	/// The reset sets it back to false.
	/// </summary>
	internal static bool Copyright_LorriVik_g2005 = false;
	/// <summary>
	/// Base kind taken from the MyType element (WindowsForms, Console or anything else) or from a
	/// _MyType="WindowsForms" entry in the define constants. It stays NoBase when neither appears.
	/// </summary>
	internal static _g1599 _g2006 = _g1599.NoBase;
	/// <summary>
	/// Project-level imports gathered through AddImport from either project format. The
	/// Microsoft.VisualBasic import itself is left out, and at most one Compatibility import is
	/// kept per rewrite. _g2027 exposes this list.
	/// </summary>
	private static List<string> projectImports = new List<string>();
	/// <summary>
	/// Distinct namespace names taken from add namespace entries in config text by _g2026, and
	/// exposed through _g2028.
	/// </summary>
	private static List<string> configNamespaces = new List<string>();
	/// <summary>
	/// Namespace and import record for one output file, built up while the passes run. The eighth
	/// pass copies missing imports from another file that has the same namespace.
	/// </summary>
	private class FileImportInfo
	{
		internal string NamespaceName;
		internal bool HasNamespace;

		internal List<string> Imports = new List<string>();
	}
	/// <summary>
	/// Keyed by bare file name, so two files with the same name in different subfolders share one
	/// entry. Entries are created only by SetCurrentFile.
	/// </summary>
	private static Dictionary<string, FileImportInfo> fileImportInfos = new Dictionary<string, FileImportInfo>();
	/// <summary>
	/// One worker is shared by every conversion. Its handlers are attached once, in the static
	/// constructor.
	/// </summary>
	private static BackgroundWorker worker = new BackgroundWorker();
	/// <summary>
	/// Exception taken from RunWorkerCompleted. _g2029 rethrows it on the calling thread after the
	/// worker stops.
	/// </summary>
	private static Exception workerError;
	/// <summary>
	/// XAML classes registered from the project's .xaml files before the code passes start, so that
	/// _g2032 can answer lookups made during the passes.
	/// </summary>
	private static List<XamlClassInfo> xamlClasses = new List<XamlClassInfo>();
	/// <summary>
	/// Carries the pass inputs into Worker_DoWork and brings the error count and the Windows Forms
	/// using flag back out. Because it is a class, _g2029 reads these results from the same
	/// instance after the work ends.
	/// </summary>
	private class ConversionArgs
	{
		public bool IsWebSite;
		public List<string> Files;
		public string OutputFolder;
		public List<string> SubFolders;
		public int ErrorCount;
		public bool AddedWindowsFormsUsing;
		public ConversionArgs(bool isWebSite, List<string> files, string outputFolder, List<string> subFolders)
		{
			IsWebSite = isWebSite;
			Files = files;
			OutputFolder = outputFolder;
			SubFolders = subFolders;
		}
	}
	/// <summary>
	/// Attaches the worker's handlers exactly once per process, so running repeated conversions
	/// never subscribes them twice. WorkerReportsProgress must be true, because ReportProgress
	/// throws InvalidOperationException without it.
	/// </summary>
	static _g2001()
	{
		worker.WorkerReportsProgress = true;
		worker.WorkerSupportsCancellation = true;
		worker.DoWork += new DoWorkEventHandler(Worker_DoWork);
		worker.ProgressChanged += new ProgressChangedEventHandler(Worker_ProgressChanged);
		worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);
	}
	/// <summary>
	/// Reports whether a source path was converted in the first pass. It compares the upper-cased
	/// form against the strings stored at the first pass.
	/// </summary>
	internal static bool _g2019(string fileName)
	{
		return convertedFiles.Contains(fileName.ToUpper());
	}
	internal static void Copyright_LorriVik_g2020()
	{
		convertedFiles.Clear();
	}
	/// <summary>
	/// Clears all per-project static state. _g2024 calls it from its finally block, so the next
	/// project starts empty even after an exception or an early return. convertedFiles and
	/// workerError are kept.
	/// </summary>
	internal static void _g2021()
	{
		_g1182._g1189();
		projectImports.Clear();
		configNamespaces.Clear();
		_g2002 = "";
		_g2006 = _g1599.NoBase;
		_g2003 = "";
		_g2004 = false;
		Copyright_LorriVik_g2005 = false;
		fileImportInfos.Clear();
		currentFileName = "";
		Copyright_LorriVik_g230._g239();
		xamlClasses.Clear();
	}
	/// <summary>
	/// Adds an import to the current file's record. The call is ignored when no file is current,
	/// which is the case outside each file's work in passes two to seven.
	/// </summary>
	internal static void _g2022(string importName)
	{
		if (currentFileName.Length > 0 && fileImportInfos.ContainsKey(currentFileName))
		{
			fileImportInfos[currentFileName].Imports.Add(importName);
		}
	}
	/// <summary>
	/// Write-only property that sets the current file's namespace and marks it as present. The
	/// eighth pass merges imports only for files carrying that mark, and does nothing when no file
	/// is current.
	/// </summary>
	internal static string _g2023
	{
		set
		{
			if (currentFileName.Length > 0 && fileImportInfos.ContainsKey(currentFileName))
			{
				fileImportInfos[currentFileName].NamespaceName = value;
				fileImportInfos[currentFileName].HasNamespace = true;
			}
		}

	}
	/// <summary>
	/// Drives a full project conversion. It reads the project, resolves references (possibly
	/// through a dialog), collects the code files, other files and extra files, rewrites the
	/// project text, and runs the code passes. It then writes the project with its original
	/// encoding, converts or copies the remaining files and records history. codeFiles and
	/// outputCodeFiles are appended to, index by index. startTicks is set on both exit routes.
	/// </summary>
	internal static void _g2024(string projectFolder, string projectFile, string outputFolder, string outputProjectFile, bool isWebSite, bool convertProjectReferences, out int errorCount, out string configMessage, bool suppressDialog, List<string> codeFiles, List<string> outputCodeFiles, out int startTicks)
	{
		configMessage = "";
		errorCount = 0;

		string projectText;
		Encoding encoding;
		// Keeps the project's encoding so that the rewritten project file is saved in the same
		// encoding at the end.
		_g301._g303(projectFile, out projectText, out encoding);
		projectText = projectText.Replace("\"</Package>", "</Package>");

		// This choice selects the reference reader, the file collector and the rewriter used for
		// the rest of the method.
		bool isMsBuild = Copyright_LorriVik_g230._g241(projectText);

		_g1182._g1197(projectText, projectFolder);
		_g1182._g1193(projectFolder);
		_g321.Copyright_LorriVik_g325(projectFolder);

		// The .user file beside the project gives extra reference paths for MSBuild projects, and
		// it is also copied as an other file into the output root.
		string userFile = projectFile + ".user";
		bool hasUserFile = File.Exists(userFile);

		List<_g1178> references = new List<_g1178>();
		if (isMsBuild)
		{
			List<string> userReferencePaths = new List<string>();

			if (hasUserFile)
			{
				_g1182._g1198(userFile, userReferencePaths);
			}
			_g1182._g1201(projectFolder, projectText, references, userReferencePaths);
		}
		else
		{
			_g1182._g1203(projectFolder, projectText, references);
		}

		// With suppressDialog set, references go to a routine without a dialog. Otherwise the
		// dialog runs unless a setting skips it, and it writes proceed by ref. If the user
		// declines, the abort flag is set and the method returns before the try block, so nothing
		// is written and no reset runs.
		if (references.Count > 0)
		{
			if (suppressDialog)
			{
				Copyright_LorriVik_g230._g259(references);
			}
			else if (!Copyright_LorriVik_g230._g258)
			{
				bool proceed = true;
				string projectFileName = Path.GetFileName(projectFile);
				new Copyright_LorriVik_g330(AppUI.MainForm, projectFolder, projectFileName, references, ref proceed);
				if (!proceed)
				{
					App.Copyright_LorriVik_g15 = true;
					startTicks = Environment.TickCount;
					return;
				}
			}
		}

		// Paired with the Remove in the finally block. Both are skipped in console mode, so the
		// Add and the Remove always match.
		if (!AppUI.Copyright_LorriVik_g955)
		{
			_g984.Add();
		}
		startTicks = Environment.TickCount;

		// Failures from these two calls are ignored on purpose, so that conversion goes on without
		// them.
		try
		{
			Copyright_LorriVik_g230._g232._g62();
			Copyright_LorriVik_g230._g232._g63();
		}
		catch
		{
		}

		try
		{
			Copyright_LorriVik_g145._g149 = outputFolder;
			Copyright_LorriVik_g145.Copyright_LorriVik_g150 = projectFolder;
			_g1182._g1207(projectFolder, outputFolder);

			_g1182._g1194(projectText, isMsBuild);

			List<string> sourceFiles = new List<string>();
			List<string> sourceSubFolders = new List<string>();
			List<string> otherFiles = new List<string>();
			List<string> otherSubFolders = new List<string>();
			List<string> extraFiles = new List<string>();
			List<string> extraSubFolders = new List<string>();

			// otherFiles and otherSubFolders are parallel lists, so each Add must be paired; ""
			// places the file at the output root.
			if (hasUserFile)
			{
				otherFiles.Add(userFile);
				otherSubFolders.Add("");
			}
			string webInfoFile = projectFile + ".webinfo";
			if (File.Exists(webInfoFile))
			{
				otherFiles.Add(webInfoFile);
				otherSubFolders.Add("");
			}
			// Directory.GetFiles with a pattern searches only the top folder, so only config files
			// beside the project are picked up.
			string[] configFiles = Directory.GetFiles(projectFolder, "*.config");
			if (configFiles != null)
			{
				for (int index = 0; index < configFiles.Length; index++)
				{
					otherFiles.Add(configFiles[index]);
					otherSubFolders.Add("");
				}
			}

			// For MSBuild projects, _g1182._g1199 can refuse the collected sources. Returning here
			// still runs the finally reset, but it writes no project file.
			if (isMsBuild)
			{
				_g1182.Copyright_LorriVik_g1200(ref projectText, projectFolder, sourceFiles, sourceSubFolders, otherFiles, otherSubFolders, extraFiles, extraSubFolders);
				if (!_g1182._g1199(outputFolder, sourceFiles, sourceSubFolders))
				{
					return;
				}
			}
			else
			{
				_g1182._g1202(ref projectText, projectFolder, sourceFiles, sourceSubFolders, otherFiles, otherSubFolders, extraFiles, extraSubFolders);
			}

			// Output paths are built with the final flag set to false. The first pass asks for its
			// write target with true, and every later pass reads with false.
			for (int sourceIndex = 0; sourceIndex < sourceFiles.Count; sourceIndex++)
			{
				codeFiles.Add(sourceFiles[sourceIndex]);
				outputCodeFiles.Add(_g1182._g1204(Path.GetFileName(sourceFiles[sourceIndex]), outputFolder, sourceSubFolders[sourceIndex], false));
			}

			// The project rewrite must run before the code passes and XAML registration, because
			// it fills the root namespace, startup object, base kind and project imports that they
			// read.
			if (isMsBuild)
			{
				ConvertMsBuildProject(ref projectText, isWebSite || convertProjectReferences);
			}
			else
			{
				ConvertLegacyProject(ref projectText);
			}

			// Snapshot of three counters, so history stores only this project's share; for
			// example, a count of 10 before and 14 after records 4.
			int firstCountBefore = _g521._g531;
			int secondCountBefore = _g521._g532;
			int thirdCountBefore = _g521._g533;
			bool addedWindowsFormsUsing = false;

			// XAML classes are registered before the passes, so that class lookups made during
			// conversion can find them. The registered names already carry the root namespace
			// found by the rewrite above.
			if (sourceFiles.Count > 0)
			{
				for (int index = 0; index < otherFiles.Count; index++)
				{
					string otherFileName = Path.GetFileName(otherFiles[index]);
					if (_g1238._g1251(otherFileName, ".XAML", true, false))
					{
						string xamlText;
						_g301._g303(otherFiles[index], out xamlText);
						RegisterXamlClass(xamlText);
					}
				}

				_g2029(sourceFiles, outputFolder, out errorCount, sourceSubFolders, isWebSite, out addedWindowsFormsUsing);
				// If a pass was aborted, _g1182._g1196 handles the sources and the method stops
				// before writing the project; the finally block still resets state.
				if (App.Copyright_LorriVik_g15)
				{
					_g1182._g1196(sourceFiles, outputFolder, sourceSubFolders);
					return;
				}
			}
			else if (!isWebSite)
			{
				AppUI.DisplayToMessageBoxOrConsole("No .vb code files were referenced in the project file (" + Path.GetFileName(projectFile) + ").");
			}

			if (isMsBuild)
			{
				_g429.Copyright_LorriVik_g445(ref projectText);
			}

			// The rewritten project is written only after the passes, so any changes made to
			// projectText after the rewrite are included.
			_g301._g304(outputProjectFile, projectText, encoding);

			// Other files (config, .user, .webinfo, XAML and so on) are handled with the list of
			// converted paths, which can also set configMessage for the caller.
			_g1757._g1758(otherFiles, outputFolder, projectFolder, otherSubFolders, out configMessage, convertedFiles);
			if (extraFiles.Count > 0)
			{
				_g1182._g1206(extraFiles, outputFolder, extraSubFolders, convertedFiles);
			}
			TorbeLio.SaveHistoryItem(projectFile, outputProjectFile, _g521._g531 - firstCountBefore, _g521._g532 - secondCountBefore, _g521._g533 - thirdCountBefore);
		}
		finally
		{
			_g2021();
			if (!AppUI.Copyright_LorriVik_g955)
			{
				_g984.Remove();
			}
		}
	}
	/// <summary>
	/// Turns a VB define-constants value into the C# semicolon form. It strips one surrounding pair
	/// of double quotes, then one of single quotes, and splits the value on commas. A NAME=True
	/// item becomes plain NAME, and any other NAME=VALUE item is dropped, although
	/// _MyType="WindowsForms" still sets the Windows Forms base. DEBUG and TRACE are added at the
	/// front when asked for. Example with both flags: "FOO=True,BAR" gives FOO;BAR, then
	/// DEBUG;FOO;BAR, then TRACE;DEBUG;FOO;BAR.
	/// </summary>
	private static string ConvertDefineConstants(string constants, bool addDebug, bool addTrace)
	{
		if (_g1228._g1232(constants, "\""))
		{
			constants = constants.Substring(1);
			if (_g1228._g1233(constants, "\""))
			{
				constants = constants.Substring(0, constants.Length - 1);
			}
		}

		if (_g1228._g1232(constants, "'"))
		{
			constants = constants.Substring(1);
			if (_g1228._g1233(constants, "'"))
			{
				constants = constants.Substring(0, constants.Length - 1);
			}
		}

		string result = "";
		string[] parts = _g1238._g1272(constants, ',', false);
		for (int index = 0; index < parts.Length; index++)
		{
			if (parts[index].Trim().Length != 0)
			{
				// The separator depends on the item's position rather than on whether result is
				// still empty, so it goes before every item after the first.
				if (index > 0)
				{
					result += ";";
				}
				string part = _g1228._g1229(parts[index]);
				_g1238._g1267(ref part, "=True", "", false);
				_g1238._g1267(ref part, "=\"True\"", "", false);

				if (_g1228._g1236(part, '=') > -1)
				{
					if (part == "_MyType=\"WindowsForms\"")
					{
						_g2006 = _g1599.WindowsFormBase;
					}
				}
				else
				{
					result += part;
				}
			}
		}

		// TRACE is added last, so it ends up ahead of DEBUG.
		if (addDebug)
		{
			result = "DEBUG;" + result;
		}
		if (addTrace)
		{
			result = "TRACE;" + result;
		}

		return result;
	}
	/// <summary>
	/// Folds each conditional PropertyGroup's DefineDebug and DefineTrace true flags into its
	/// DefineConstants element. It rewrites an existing value through ConvertDefineConstants, or
	/// inserts a new element. It must run before the line loop of ConvertMsBuildProject, which
	/// drops the DefineDebug and DefineTrace lines.
	/// </summary>
	private static void AddDefineConstants(ref string projectText)
	{
		// Spacing is normalized first, so the searches for "<DefineDebug>true" and
		// "<DefineTrace>true" below also match the spaced form.
		_g1238._g1267(ref projectText, "<DefineDebug> true", "<DefineDebug>true", true);
		_g1238._g1267(ref projectText, "<DefineTrace> true", "<DefineTrace>true", true);

		int groupStart = -1;
		// Each search starts one character past the previous group, so every conditional group is
		// visited once, even after text is inserted inside it.
		while ((groupStart = _g1238._g1274(projectText, "<PropertyGroup Condition", groupStart + 1)) > -1)
		{
			int groupEnd = _g1238._g1274(projectText, "</PropertyGroup>", groupStart);

			int debugIndex = _g1238._g1274(projectText, "<DefineDebug>true", groupStart);
			// A search from the group start can reach a later group. Hits past this group's
			// closing tag are discarded, unless no closing tag was found.
			if (groupEnd > -1 && debugIndex > groupEnd)
			{
				debugIndex = -1;
			}

			int traceIndex = _g1238._g1274(projectText, "<DefineTrace>true", groupStart);
			if (groupEnd > -1 && traceIndex > groupEnd)
			{
				traceIndex = -1;
			}

			int constantsIndex = _g1238._g1274(projectText, "<DefineConstants>", groupStart);

			if (debugIndex > -1 || traceIndex > -1)
			{
				if (constantsIndex > -1 && constantsIndex < groupEnd)
				{
					// Value span runs from just after the opening tag to just before the closing
					// tag. For <DefineConstants>A</DefineConstants> at index 0, valueStart is 17
					// and valueEnd is 17, so the length is 1 and the value is A.
					int valueStart = constantsIndex + "<DefineConstants>".Length;
					int valueEnd = _g1238._g1274(projectText, "</DEFINECONSTANTS>", constantsIndex) - 1;
					int valueLength = 1 + valueEnd - valueStart;
					string oldValue = projectText.Substring(valueStart, valueLength).Trim();
					string newValue = ConvertDefineConstants(oldValue, (debugIndex > -1), (traceIndex > -1));
					_g1238._g1266(ref projectText, valueStart, valueLength, newValue);
				}
				else
				{
					// With no DefineConstants in the group, an element such as
					// <DefineConstants>DEBUG;TRACE</DefineConstants> plus a line break is inserted
					// at the DefineDebug line (or at the DefineTrace line if there is no
					// DefineDebug). The new element takes the place of the line that will later be
					// dropped.
					string defineConstants = "<DefineConstants>";
					if (debugIndex > -1)
					{
						defineConstants += "DEBUG";
					}
					if (traceIndex > -1)
					{
						if (debugIndex > -1)
						{
							defineConstants += ";";
						}
						defineConstants += "TRACE";
					}
					defineConstants += "</DefineConstants>";

					if (debugIndex > -1)
					{
						projectText = projectText.Insert(debugIndex, defineConstants + _g1238._g1243);
					}
					else if (traceIndex > -1)
					{
						projectText = projectText.Insert(traceIndex, defineConstants + _g1238._g1243);
					}
				}
			}
		}
	}
	/// <summary>
	/// Read-only view of the current file name; it is empty outside a file's work in a pass.
	/// </summary>
	internal static string Copyright_LorriVik_g2025 {get{return currentFileName;}}

	/// <summary>
	/// Rewrites an MSBuild VB project into C# form one line at a time and collects the result in a
	/// StringBuilder. Lines are dropped with continue. Options, MyType, root namespace, startup
	/// object and imports are recorded into static state, and references or elements are inserted
	/// ahead of chosen lines. If processing a line throws, that line is emitted unchanged.
	/// </summary>
	private static void ConvertMsBuildProject(ref string projectText, bool convertProjectReferences)
	{
		bool addVisualBasicReference = false;
		bool addMscorlibReference = false;
		bool firstReference = true;
		bool compileItemsStarted = false;
		bool warningLevelAdded = false;

		bool rootNamespaceFound = false;
		bool compatibilityImportAdded = false;
		bool isPocketPC = false;

		AddDefineConstants(ref projectText);

		StringBuilder builder = new StringBuilder();

		string[] lines = _g1238._g1247(projectText);

		for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
		{
			// The trimmed original is kept so that the catch block can emit it unchanged if any
			// step for this line throws.
			string line = lines[lineIndex].TrimEnd();

			string originalLine = line;

			try
			{
				// Closing-tag lines are skipped because the RootNamespace and StartupObject
				// branches below append the next line when an element spans two lines. Without
				// this skip the closing tag would be emitted twice.
				if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), "</RootNamespace>"))
				{
					continue;
				}
				else if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), "</StartupObject>"))
				{
					continue;
				}

				_g1238._g1268(ref line, "VbMyResourcesResXFileCodeGenerator", "ResXFileCodeGenerator", false);

				// The My.Resources custom tool namespace line is removed completely.
				if (_g1238._g1249(_g1228._g1229(line).Trim(), "<CustomToolNamespace>My.Resources</CustomToolNamespace>"))
				{
					continue;
				}

				// The OptionStrict line is consumed and only its setting is recorded.
				// "<OptionStrict>On</OptionStrict>" contains ">On", which gives true;
				// "<OptionStrict>Off</OptionStrict>" contains neither ">On" nor "On<", which gives
				// false.
				if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), "<OptionStrict", true, false) || _g1238._g1251(line.TrimEnd(), "OptionStrict>", true, false))
				{
					if (_g1228._g1234(line, ">On") > -1 || _g1228._g1234(line, "On<") > -1)
					{
						_g1101._g1107(true);
					}
					else
					{
						_g1101._g1107(false);
					}
					continue;
				}
				else if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), "<OptionInfer", true, false) || _g1238._g1251(line.TrimEnd(), "OptionInfer>", true, false))
				{
					if (_g1228._g1234(line, ">On") > -1 || _g1228._g1234(line, "On<") > -1)
					{
						_g1101._g1108(true);
					}
					else
					{
						_g1101._g1108(false);
					}
					continue;
				}
				else if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), "<OptionCompare", true, false) || _g1238.Copyright_LorriVik_g1250(line.TrimStart(), "<OptionExplicit", true, false))
				{
					continue;
				}
				else if (_g1238._g1251(line.TrimEnd(), "OptionCompare>", true, false) || _g1238._g1251(line.TrimEnd(), "OptionExplicit>", true, false))
				{
					continue;
				}
				else if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), "<PlatformFamilyName>") && _g1238._g1274(line, "PocketPC", 0) > -1)
				{
					isPocketPC = true;
				}
				else if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), "<DefineDebug>", true, false) || _g1238.Copyright_LorriVik_g1250(line.TrimStart(), "</DefineDebug>", true, false) || _g1238.Copyright_LorriVik_g1250(line.TrimStart(), "<DefineTrace>", true, false) || _g1238.Copyright_LorriVik_g1250(line.TrimStart(), "</DefineTrace>", true, false))
				{
					continue;
				}
				else if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), "<NoWarn>", true, false) || _g1238.Copyright_LorriVik_g1250(line.TrimStart(), "</NoWarn>", true, false) || _g1238.Copyright_LorriVik_g1250(line.TrimStart(), "<WarningsAsErrors>", true, false) || _g1238.Copyright_LorriVik_g1250(line.TrimStart(), "</WarningsAsErrors>", true, false))
				{
					if (!warningLevelAdded)
					{
						string warningLevelLine = _g1238.Copyright_LorriVik_g1245(line) + "<WarningLevel>" + _g1852._g1882.ToString() + "</WarningLevel>";
						builder.Append(_g1238._g1243 + warningLevelLine);
						warningLevelAdded = true;
					}
					continue;
				}
				else if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), "<MyType>", true, false))
				{
					if (_g1238.Copyright_LorriVik_g1275(line, "WindowsForms", 0) > -1)
					{
						_g2006 = _g1599.WindowsFormBase;
					}
					else if (_g1238.Copyright_LorriVik_g1275(line, "Console", 0) > -1)
					{
						_g2006 = _g1599.ConsoleBase;
					}
					else
					{
						_g2006 = _g1599.SomeOtherBase;
					}
				}

				// When the closing tag is on the next line, that line's trimmed text is appended
				// here and the closing line itself is skipped later. The found flag is set even
				// for an empty value, so an AppDesignerFolder element is inserted ahead of this
				// line.
				int rootStart = _g1238._g1274(line, "<RootNamespace>", 0);

				if (rootStart > -1)
				{
					int rootEnd = _g1238._g1274(line, "</RootNamespace>", rootStart);
					if (rootEnd < 0)
					{
						// On the last line there is no next line; the exception is caught and the
						// original line is emitted.
						line += lines[lineIndex + 1].Trim();
						rootEnd = _g1238._g1274(line, "</RootNamespace>", rootStart);
					}

					if (rootEnd > -1)
					{
						int valueStart = rootStart + "<RootNamespace>".Length;
						string rootNamespace = line.Substring(valueStart, rootEnd - valueStart).Trim();

						if (rootNamespace.Length > 0)
						{
							_g2002 = rootNamespace;
						}

						rootNamespaceFound = true;
					}
				}

				if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), "<ProjectTypeGuids>", true, false))
				{
					_g1757._g1761(ref line);
				}

				int startupStart = _g1238._g1274(line, "<StartupObject>", 0);

				// Startup values ending in "(None)" are cleared, which leaves an empty element.
				// For a dotted name only the part after the last dot is stored. A bare name is
				// stored as written, and "Sub Main" in any case is also removed from the element.
				if (startupStart > -1)
				{
					int startupEnd = _g1238._g1274(line, "</StartupObject>", startupStart);
					if (startupEnd < 0)
					{
						line += lines[lineIndex + 1].Trim();
						startupEnd = _g1238._g1274(line, "</StartupObject>", startupStart);
					}

					if (startupEnd > -1)
					{
						int valueStart = startupStart + "<StartupObject>".Length;
						string startupObject = line.Substring(valueStart, startupEnd - valueStart).Trim();

						if (startupObject.Length > 0)
						{
							if (_g1228._g1233(startupObject, "(None)"))
							{
								line = line.Remove(valueStart, startupObject.Length);
							}
							else
							{
								int firstDot = _g1228._g1236(startupObject, '.');
								if (firstDot > -1)
								{
									int lastDot = _g1228._g1237(startupObject, '.');
									_g2003 = startupObject.Substring(lastDot + 1);
								}
								else
								{
									_g2003 = startupObject;
									if (startupObject.ToLower() == "sub main")
									{
										line = line.Remove(valueStart, startupObject.Length);
									}
								}

								if (_g1238._g1251(startupObject, "My.MyApplication") || _g1238._g1251(startupObject, "My.Application"))
								{
									Copyright_LorriVik_g2005 = true;
								}
							}
						}
					}
				}

				// An Import line is kept in the project and its name goes to AddImport. The first
				// Reference line decides whether a Microsoft.VisualBasic reference and, for
				// PocketPC, an mscorlib reference are inserted ahead of it.
				int importStart = _g1238._g1274(line, "<Import Include", 0);

				if (importStart > -1)
				{
					string importName = _g1182.Copyright_LorriVik_g1205(line, "<Import Include", importStart);
					if (importName.Length > 0)
					{
						AddImport(importName, ref compatibilityImportAdded);
					}
				}
				else if (firstReference && _g1238._g1274(line, "<Reference Include", 0) > -1)
				{
					firstReference = false;
					addVisualBasicReference = _g1852._g1867;
					addMscorlibReference = isPocketPC;
				}

				// VisualBasic parts of names and targets become CSharp. The next two replacements
				// then restore Compatibility and PowerPacks, because the general replacement would
				// have renamed those VB assemblies.
				line = line.Replace(".VisualBasic.", ".CSharp.");
				line = line.Replace(".VISUALBASIC.", ".CSharp.");
				line = line.Replace("VisualBasic.Targets", "CSharp.Targets");
				line = line.Replace("VISUALBASIC.Targets", "CSharp.Targets");

				line = line.Replace("Microsoft.CSharp.Compatibility", "Microsoft.VisualBasic.Compatibility");
				line = line.Replace("Microsoft.CSharp.PowerPacks", "Microsoft.VisualBasic.PowerPacks");

				// My Project paths become Properties paths, and Application.xaml becomes App.xaml,
				// to match the file rename that _g2031 makes.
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
				line = line.Replace("\"Application.xaml", "\"App.xaml");
				line = line.Replace("\"Application.xaml.vb", "\"App.xaml.cs");
				line = line.Replace("\"Application.xaml.VB", "\"App.xaml.cs");
				line = line.Replace(">Application.xaml", ">App.xaml");
				line = line.Replace("> Application.xaml", ">App.xaml");

				// Each ".vb" (in any case) becomes ".cs" when it ends the line or is followed by a
				// character other than '-' or '.' that _g446._g449 rejects. With
				// convertProjectReferences set, ".vbproj" is also converted, so Lib.vbproj becomes
				// Lib.csproj. For example, Include="Form1.vb" is followed by a quote and becomes
				// Form1.cs.
				int vbIndex = -1;
				while ((vbIndex = _g1228._g1234(line.ToUpper(), ".VB", vbIndex + 1)) > -1)
				{
					if (line.Length <= vbIndex + 3 || (convertProjectReferences && _g1228._g1232(line.Substring(vbIndex).ToUpper(), ".VBPROJ") || line[vbIndex + 3] != '-' && line[vbIndex + 3] != '.' && !_g446._g449(line[vbIndex + 3])))
					{
						_g1238._g1266(ref line, vbIndex, 3, ".cs");
					}
				}

				string visualBasicReference;
				// The Microsoft.VisualBasic reference is inserted once, indented like the current
				// line. It is skipped if any of four spellings of it already appear in the
				// original project text.
				if (addVisualBasicReference)
				{
					addVisualBasicReference = false;
					visualBasicReference = _g1238.Copyright_LorriVik_g1245(line) + "<Reference Include=\"Microsoft.VisualBasic\" />";
					if (_g1238._g1274(projectText, visualBasicReference, 0) == -1 && _g1238._g1274(projectText, visualBasicReference.Replace("<Reference Include=", "<Reference Include = "), 0) == -1 && _g1238._g1274(projectText, visualBasicReference.Replace(" />", ">"), 0) == -1 && _g1238._g1274(projectText, visualBasicReference.Replace(" />", "/>"), 0) == -1)
					{
						builder.Append(_g1238._g1243 + visualBasicReference);
					}
				}
				string mscorlibReference;
				// The mscorlib reference follows the same rule and is added only for PocketPC
				// projects.
				if (isPocketPC)
				{
					if (addMscorlibReference)
					{
						addMscorlibReference = false;
						mscorlibReference = _g1238.Copyright_LorriVik_g1245(line) + "<Reference Include=\"mscorlib\" />";
						if (_g1238._g1274(projectText, mscorlibReference, 0) == -1 && _g1238._g1274(projectText, mscorlibReference.Replace("<Reference Include=", "<Reference Include = "), 0) == -1 && _g1238._g1274(projectText, mscorlibReference.Replace(" />", ">"), 0) == -1 && _g1238._g1274(projectText, mscorlibReference.Replace(" />", "/>"), 0) == -1)
						{
							builder.Append(_g1238._g1243 + mscorlibReference);
						}
					}
				}
				string appDesignerFolder;
				// Set in this same iteration by the RootNamespace branch, so AppDesignerFolder is
				// placed directly before the RootNamespace line, unless the project already
				// contains it.
				if (rootNamespaceFound)
				{
					rootNamespaceFound = false;
					appDesignerFolder = _g1238.Copyright_LorriVik_g1245(line) + "<AppDesignerFolder>Properties</AppDesignerFolder>";
					if (_g1238._g1274(projectText, appDesignerFolder, 0) == -1)
					{
						builder.Append(_g1238._g1243 + appDesignerFolder);
					}
				}
				// Only the first line goes in without a leading line break. Just before the first
				// Compile Include line, _g429._g444 is called once to add its content to the
				// builder.
				if (lineIndex == 0)
				{
					builder.Append(line);
				}
				else
				{
					if (!compileItemsStarted && _g1238.Copyright_LorriVik_g1250(line.TrimStart(), "<Compile Include"))
					{
						compileItemsStarted = true;
						_g429._g444(builder);
					}

					builder.Append(_g1238._g1243 + line);
				}
			}
			catch
			{
				builder.Append(_g1238._g1243 + originalLine);
			}
		}

		projectText = builder.ToString();
	}
	/// <summary>
	/// Rewrites a legacy attribute-style VB project one line at a time. It tracks whether the lines
	/// are inside a Config block and whether that block is Debug or Release, so that
	/// DefineConstants can get DEBUG and TRACE (Debug) or TRACE (Release). It drops option, import
	/// and define-flag lines, records the root namespace, startup object and imports, and renames
	/// the VisualBasic elements.
	/// </summary>
	private static void ConvertLegacyProject(ref string projectText)
	{
		bool addVisualBasicReference = false;
		bool inConfig = false;

		bool isDebugConfig = false;
		bool isReleaseConfig = false;

		bool compatibilityImportAdded = false;

		StringBuilder builder = new StringBuilder();

		string[] lines = _g1238._g1247(projectText);

		for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
		{
			string line = lines[lineIndex].TrimEnd();

			string originalLine = line;

			try
			{
				// A line ending in "/>" closes the current Config block. The state is cleared only
				// after this line's attributes are handled, so a self-closing Config line still
				// counts.
				bool selfClosing = _g1238._g1251(line.TrimEnd(), "/>");

				if (selfClosing)
				{
					line = line.TrimEnd();
				}

				if (_g1238._g1274(line, "<Config", 0) > -1)
				{
					inConfig = true;
					isDebugConfig = false;
					isReleaseConfig = false;
				}

				_g844.Copyright_LorriVik_g860(ref line, "Name");

				// A Debug or Release name counts only inside a Config block, so other elements
				// with such names leave the flags unchanged.
				if (_g1238._g1274(line, "Name = \"Debug", 0, true, false) > -1)
				{
					if (inConfig)
					{
						isDebugConfig = true;
					}
				}
				else if (_g1238._g1274(line, "Name = \"Release", 0, true, false) > -1)
				{
					if (inConfig)
					{
						isReleaseConfig = true;
					}
				}

				_g844.Copyright_LorriVik_g860(ref line, "DefineConstants");

				// Example in a Debug config: DefineConstants = "FOO=True,BAR" gets TRACE; and then
				// DEBUG; at the front, giving "DEBUG;TRACE;FOO=True,BAR". Commas then become
				// semicolons and =True is removed, giving "DEBUG;TRACE;FOO;BAR". A trailing
				// semicolon before the closing quote is also removed.
				if (_g1238._g1274(line, "DefineConstants =", 0) > -1)
				{
					// Single-quoted values are changed to double quotes first, so the prefix
					// insertions below, which look for the double-quote form, also apply to them.
					line = line.Replace("DefineConstants ='", "DefineConstants = '");
					if (_g1238._g1274(line, "DefineConstants = '", 0) > -1 && _g1228._g1233(line, "'"))
					{
						line = line.Replace("DefineConstants = '", "DefineConstants = \"");
						line = line.Substring(0, line.Length - 1) + "\"";
					}

					if (isDebugConfig)
					{
						if (_g1228._g1234(line.ToUpper(), "TRACE") == -1)
						{
							_g1238._g1267(ref line, "DefineConstants = \"", "DefineConstants = \"TRACE;", false);
						}
						if (_g1228._g1234(line.ToUpper(), "DEBUG") == -1)
						{
							_g1238._g1267(ref line, "DefineConstants = \"", "DefineConstants = \"DEBUG;", false);
						}
					}
					else if (isReleaseConfig)
					{
						if (_g1228._g1234(line.ToUpper(), "TRACE", 0) == -1)
						{
							_g1238._g1267(ref line, "DefineConstants = \"", "DefineConstants = \"TRACE;", false);
						}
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

					_g1238._g1267(ref line, ";\"", "\"", true);
				}

				// Attribute lines that start with DefineDebug or DefineTrace are dropped; lines
				// that only contain those words elsewhere are kept.
				if (_g1238._g1274(line, "DefineDebug", 0) > -1 || _g1238._g1274(line, "DefineTrace", 0) > -1)
				{
					if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), "DefineDebug", true, false) || _g1238.Copyright_LorriVik_g1250(line.TrimStart(), "DefineTrace", true, false))
					{
						continue;
					}
				}

				_g844.Copyright_LorriVik_g860(ref line, "WarningLevel");

				// Each WarningLevel value from 0 through 4 is replaced with the configured level;
				// other values stay as they are.
				if (_g1238._g1274(line, "WarningLevel = ", 0) > -1)
				{
					int warningLevel = _g1852._g1882;
					string replacement = "WarningLevel = \"" + warningLevel.ToString() + "\"";
					for (int level = 0; level <= 4; level++)
					{
						line = line.Replace("WarningLevel = \"" + level.ToString() + "\"", replacement);
					}
				}

				if (selfClosing)
				{
					inConfig = false;
					isDebugConfig = false;
					isReleaseConfig = false;
				}

				// The OptionStrict line is dropped. "On" records true and "Off" records false; any
				// other value leaves the setting unchanged.
				if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), "OptionStrict", true, false))
				{
					if (_g1228._g1234(line, "\"On\"") > -1)
					{
						_g1101._g1107(true);
					}
					else if (_g1228._g1234(line, "\"Off\"") > -1)
					{
						_g1101._g1107(false);
					}
					continue;
				}
				else if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), "OptionCompare", true, false) || _g1238.Copyright_LorriVik_g1250(line.TrimStart(), "OptionExplicit", true, false))
				{
					continue;
				}

				// The root namespace and startup object are read with the same extractor that
				// reads import names. Only the part after the last dot of the startup name is
				// kept.
				int rootStart = _g1238._g1274(line, "RootNamespace", 0);

				if (rootStart > -1)
				{
					string rootNamespace = _g1182.Copyright_LorriVik_g1205(line, "RootNamespace", rootStart);

					if (rootNamespace.Length > 0)
					{
						_g2002 = rootNamespace;
					}
				}

				int startupStart = _g1238._g1274(line, "StartupObject", 0);

				if (startupStart > -1)
				{
					string startupObject = _g1182.Copyright_LorriVik_g1205(line, "StartupObject", startupStart);
					if (startupObject.Length > 0)
					{
						int firstDot = _g1228._g1236(startupObject, '.');
						if (firstDot > -1)
						{
							int lastDot = _g1228._g1237(startupObject, '.');
							_g2003 = startupObject.Substring(lastDot + 1);
						}
						else
						{
							_g2003 = startupObject;
						}
					}
				}

				// The Imports wrapper and each Import Namespace line are dropped, and the names
				// move into projectImports instead.
				if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), "<Imports>", true, false) || _g1238.Copyright_LorriVik_g1250(line.TrimStart(), "</Imports>", true, false))
				{
					continue;
				}

				int importStart = _g1238._g1274(line, "Import Namespace", 0);

				if (importStart > -1)
				{
					string importName = _g1182.Copyright_LorriVik_g1205(line, "Import Namespace", importStart);

					if (importName.Length > 0)
					{
						AddImport(importName, ref compatibilityImportAdded);
					}
					continue;
				}
				else if (_g1238._g1274(line, "<References>", 0) > -1)
				{
					addVisualBasicReference = _g1852._g1867;
				}

				_g1238._g1267(ref line, "<VisualBasic", "<CSHARP", true);
				_g1238._g1267(ref line, "<EVisualBasic", "<ECSHARP", true);
				_g1238._g1267(ref line, "</VisualBasic", "</CSHARP", true);
				_g1238._g1267(ref line, "</EVisualBasic", "</ECSHARP", true);

				int vbIndex = -1;
				while ((vbIndex = _g1228._g1234(line.ToUpper(), ".VB", vbIndex + 1)) > -1)
				{
					if (line.Length <= vbIndex + 3 || (line[vbIndex + 3] != '-' && line[vbIndex + 3] != '.' && !_g446._g449(line[vbIndex + 3])))
					{
						_g1238._g1266(ref line, vbIndex, 3, ".cs");
					}
				}

				if (lineIndex == 0)
				{
					builder.Append(line);
				}
				else
				{
					builder.Append(_g1238._g1243 + line);
				}

				if (addVisualBasicReference)
				{
					addVisualBasicReference = false;

					string referenceText = _g1238._g1243 + "\t            <Reference" + _g1238._g1243 + "\t                Name = \"Microsoft.VisualBasic\"" + _g1238._g1243 + "\t                AssemblyName = \"Microsoft.VisualBasic\"" + _g1238._g1243 + "\t            />";

					builder.Append(referenceText);
				}
			}
			catch
			{
				builder.Append(_g1238._g1243 + originalLine);
			}
		}

		projectText = builder.ToString();
	}
	/// <summary>
	/// Filters and records one project import. A name matching Microsoft.VisualBasic is skipped.
	/// Microsoft.VisualBasic.Compatibility is recorded as Microsoft.VisualBasic.Compatibility.VB6,
	/// and the ref flag then blocks a later plain or .VB6 compatibility import in the same project
	/// rewrite. Any other name is added.
	/// </summary>
	private static void AddImport(string importName, ref bool compatibilityImportAdded)
	{
		if (!_g1238._g1251(importName, "MICROSOFT.VISUALBASIC", true, false))
		{
			if (_g1238._g1249(importName, "MICROSOFT.VISUALBASIC.COMPATIBILITY"))
			{
				if (!compatibilityImportAdded)
				{
					importName += ".VB6";
					compatibilityImportAdded = true;
					projectImports.Add(importName);
				}
			}
			else if (_g1238._g1249(importName, "MICROSOFT.VISUALBASIC.COMPATIBILITY.VB6"))
			{
				if (!compatibilityImportAdded)
				{
					compatibilityImportAdded = true;
					projectImports.Add(importName);
				}
			}
			else
			{
				projectImports.Add(importName);
			}
		}
	}

	/// <summary>
	/// Collects each add namespace="..." value from config text. valueStart points at the opening
	/// quote; the extracted token is expected to include both quotes, which the Substring removes.
	/// For example, &lt;add namespace="System.Data" /&gt; adds System.Data. Names already present
	/// are not added again.
	/// </summary>
	internal static void _g2026(string configText)
	{
		int namespaceIndex = -1;
		while ((namespaceIndex = _g1238._g1274(configText, "add namespace=\"", namespaceIndex + 1, false, false)) > -1)
		{
			int valueStart = namespaceIndex + "add namespace=".Length;

			string namespaceName = _g1238._g1262(configText.Substring(valueStart));

			namespaceName = namespaceName.Substring(1, namespaceName.Length - 2);

			if (!configNamespaces.Contains(namespaceName))
			{
				configNamespaces.Add(namespaceName);
			}
		}
	}

	/// <summary>
	/// Returns the shared list itself, not a copy, so callers see later changes and the reset
	/// empties it.
	/// </summary>
	internal static List<string> _g2027
	{
		get
		{
			return projectImports;
		}
	}
	internal static List<string> _g2028
	{
		get
		{
			return configNamespaces;
		}
	}

	/// <summary>
	/// Only the error is kept. The caller's loop waits until the worker is no longer busy and then
	/// checks it.
	/// </summary>
	private static void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
	{
		workerError = e.Error;
	}
	/// <summary>
	/// A progress value of -1 carries a pass heading. Any other value is the 1-based index of the
	/// file being processed, with its path as the state.
	/// </summary>
	private static void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
	{
		if (e.ProgressPercentage == -1)
		{
			AppUI.MainForm._g386((string)e.UserState);
			return;
		}

		AppUI.MainForm._g387((string)e.UserState, e.ProgressPercentage);
	}
	/// <summary>
	/// Runs the code passes. The first pass converts each VB source and writes the result. Passes
	/// two to six read every output file and run _g1487 with a different category each time,
	/// without writing. The seventh rewrites and saves each file, and the eighth adds usings and
	/// AssemblyInfo defaults. A ninth pass runs only under its condition. Each pass finishes every
	/// file before the next pass begins, and the abort flag ends the work after any file.
	/// </summary>
	private static void Worker_DoWork(object sender, DoWorkEventArgs e)
	{
		ConversionArgs args = e.Argument as ConversionArgs;

		// The marker is set to ' (the VB comment marker) for the first pass and switched to //
		// (the C# marker) for all later passes.
		_g1888._g1891 = "'";

		if (AppUI.Copyright_LorriVik_g955)
		{
			Console.WriteLine("First pass...");
		}
		else
		{
			worker.ReportProgress(-1, "First pass:");
		}

		for (int index = 0; index < args.Files.Count; index++)
		{
			if (!AppUI.Copyright_LorriVik_g955)
			{
				worker.ReportProgress(index + 1, args.Files[index]);
			}

			// The first pass writes to the path built with the flag set to true; every later pass
			// reads the path built with false.
			string outputFile = _g1182._g1204(Path.GetFileName(args.Files[index]), args.OutputFolder, args.SubFolders[index], true);

			convertedFiles.Add(args.Files[index].ToUpper());

			string text;
			Encoding encoding;
			_g301._g303(args.Files[index], out text, out encoding);

			string fileName = Path.GetFileName(args.Files[index]);

			int errors;
			string converted = _g1393._g1399(text, out errors, false, false, false, fileName);

			args.ErrorCount += errors;

			// On abort, the file just converted is not written.
			if (App.Copyright_LorriVik_g15)
			{
				return;
			}

			_g301._g304(outputFile, converted, encoding);
		}

		_g1888._g1891 = "//";

		if (AppUI.Copyright_LorriVik_g955)
		{
			Console.WriteLine("Second pass...");
		}
		else
		{
			worker.ReportProgress(-1, "Second pass:");
		}

		for (int index = 0; index < args.Files.Count; index++)
		{
			if (!AppUI.Copyright_LorriVik_g955)
			{
				worker.ReportProgress(index + 1, args.Files[index]);
			}

			string outputFile = _g1182._g1204(Path.GetFileName(args.Files[index]), args.OutputFolder, args.SubFolders[index], false);

			string text;
			_g301._g303(outputFile, out text);

			SetCurrentFile(outputFile);

			List<string> lines = new List<string>();
			lines.AddRange(_g1238._g1247(text));

			// The current file is set around the call, so imports and namespaces recorded during
			// it go into that file's record. It is cleared right after.
			Copyright_LorriVik_g1450._g1487(lines, _g743.TypesIndexersStaticsAndAssemblyBaseClassMembers, false, false, currentFileName);
			currentFileName = "";

			if (App.Copyright_LorriVik_g15)
			{
				return;
			}
		}

		if (AppUI.Copyright_LorriVik_g955)
		{
			Console.WriteLine("Third pass...");
		}
		else
		{
			worker.ReportProgress(-1, "Third pass:");
		}

		for (int index = 0; index < args.Files.Count; index++)
		{
			if (!AppUI.Copyright_LorriVik_g955)
			{
				worker.ReportProgress(index + 1, args.Files[index]);
			}

			string outputFile = _g1182._g1204(Path.GetFileName(args.Files[index]), args.OutputFolder, args.SubFolders[index], false);

			string text;
			_g301._g303(outputFile, out text);

			SetCurrentFile(outputFile);

			List<string> lines = new List<string>();
			lines.AddRange(_g1238._g1247(text));

			Copyright_LorriVik_g1450._g1487(lines, _g743.BaseClasses, false, false, currentFileName);
			currentFileName = "";

			if (App.Copyright_LorriVik_g15)
			{
				return;
			}
		}

		if (AppUI.Copyright_LorriVik_g955)
		{
			Console.WriteLine("Fourth pass...");
		}
		else
		{
			worker.ReportProgress(-1, "Fourth pass:");
		}

		for (int index = 0; index < args.Files.Count; index++)
		{
			if (!AppUI.Copyright_LorriVik_g955)
			{
				worker.ReportProgress(index + 1, args.Files[index]);
			}

			string outputFile = _g1182._g1204(Path.GetFileName(args.Files[index]), args.OutputFolder, args.SubFolders[index], false);

			string text;
			_g301._g303(outputFile, out text);

			SetCurrentFile(outputFile);

			List<string> lines = new List<string>();
			lines.AddRange(_g1238._g1247(text));

			Copyright_LorriVik_g1450._g1487(lines, _g743.Members, false, false, currentFileName);
			currentFileName = "";

			if (App.Copyright_LorriVik_g15)
			{
				return;
			}
		}

		if (AppUI.Copyright_LorriVik_g955)
		{
			Console.WriteLine("Fifth pass...");
		}
		else
		{
			worker.ReportProgress(-1, "Fifth pass:");
		}

		for (int index = 0; index < args.Files.Count; index++)
		{
			if (!AppUI.Copyright_LorriVik_g955)
			{
				worker.ReportProgress(index + 1, args.Files[index]);
			}

			string outputFile = _g1182._g1204(Path.GetFileName(args.Files[index]), args.OutputFolder, args.SubFolders[index], false);

			string text;
			_g301._g303(outputFile, out text);

			SetCurrentFile(outputFile);

			List<string> lines = new List<string>();
			lines.AddRange(_g1238._g1247(text));

			Copyright_LorriVik_g1450._g1487(lines, _g743.Fields, false, false, currentFileName);
			currentFileName = "";

			if (App.Copyright_LorriVik_g15)
			{
				return;
			}
		}

		if (AppUI.Copyright_LorriVik_g955)
		{
			Console.WriteLine("Sixth pass...");
		}
		else
		{
			worker.ReportProgress(-1, "Sixth pass:");
		}

		for (int index = 0; index < args.Files.Count; index++)
		{
			if (!AppUI.Copyright_LorriVik_g955)
			{
				worker.ReportProgress(index + 1, args.Files[index]);
			}

			string outputFile = _g1182._g1204(Path.GetFileName(args.Files[index]), args.OutputFolder, args.SubFolders[index], false);

			string text;
			_g301._g303(outputFile, out text);

			SetCurrentFile(outputFile);

			List<string> lines = new List<string>();
			lines.AddRange(_g1238._g1247(text));

			Copyright_LorriVik_g1450._g1487(lines, _g743.UserBaseClassMembers, false, false, currentFileName);
			currentFileName = "";

			if (App.Copyright_LorriVik_g15)
			{
				return;
			}
		}

		// Runs once, after all gathering passes and before the seventh pass rewrites files.
		_g429.Copyright_LorriVik_g440();

		if (AppUI.Copyright_LorriVik_g955)
		{
			Console.WriteLine("Seventh pass...");
		}
		else
		{
			worker.ReportProgress(-1, "Seventh pass:");
		}

		for (int index = 0; index < args.Files.Count; index++)
		{
			if (!AppUI.Copyright_LorriVik_g955)
			{
				worker.ReportProgress(index + 1, args.Files[index]);
			}

			string outputFile = _g1182._g1204(Path.GetFileName(args.Files[index]), args.OutputFolder, args.SubFolders[index], false);

			string text;
			Encoding encoding;
			_g301._g303(outputFile, out text, out encoding);

			SetCurrentFile(outputFile);

			string converted = _g1921._g1927(text, false, false, null, false, false);
			currentFileName = "";

			if (App.Copyright_LorriVik_g15)
			{
				return;
			}

			_g301._g304(outputFile, converted, encoding);
		}

		string codeFolder;
		// For web sites the App_Code folder is used when it exists in the output; otherwise the
		// output root is used.
		if (args.IsWebSite && Directory.Exists(args.OutputFolder + Path.DirectorySeparatorChar + "App_Code"))
		{
			codeFolder = args.OutputFolder + Path.DirectorySeparatorChar + "App_Code";
		}
		else
		{
			codeFolder = args.OutputFolder;
		}
		_g429._g443(codeFolder, _g2002);

		if (AppUI.Copyright_LorriVik_g955)
		{
			Console.WriteLine("Eighth pass...");
		}
		else
		{
			worker.ReportProgress(-1, "Eighth pass:");
		}

		for (int index = 0; index < args.Files.Count; index++)
		{
			if (!AppUI.Copyright_LorriVik_g955)
			{
				worker.ReportProgress(index + 1, args.Files[index]);
			}

			string outputFile = _g1182._g1204(Path.GetFileName(args.Files[index]), args.OutputFolder, args.SubFolders[index], false);

			string text;
			Encoding encoding;
			_g301._g303(outputFile, out text, out encoding);

			string fileName = Path.GetFileName(outputFile);

			int usingsIndex;
			bool needsWindowsForms;
			// Besides the rewritten text, this returns the index where using lines go and whether
			// Windows Forms is needed.
			text = _g1921._g1931(text, out usingsIndex, false, fileName, out needsWindowsForms);

			string infoKey = Path.GetFileName(outputFile);
			string assemblyAttributes;
			int attributesIndex;

			// Missing imports come from the first other file found with the same namespace. The
			// break stops after that one file. For example, if A and B are both in namespace Foo
			// and B imports System.Data, A gets "using System.Data;" at its using index.
			if (fileImportInfos.ContainsKey(infoKey) && fileImportInfos[infoKey].HasNamespace)
			{
				string missingUsings = "";

				string namespaceName = fileImportInfos[infoKey].NamespaceName;
				List<string> fileImports = fileImportInfos[infoKey].Imports;

				foreach (string otherFile in fileImportInfos.Keys)
				{
					if (otherFile != infoKey && fileImportInfos[otherFile].HasNamespace && fileImportInfos[otherFile].NamespaceName == namespaceName)
					{
						foreach (string importName in fileImportInfos[otherFile].Imports)
						{
							if (!fileImports.Contains(importName))
							{
								missingUsings += "using " + importName + ";" + _g1238._g1243;
							}
						}
						break;
					}
				}

				if (missingUsings.Length > 0 && text.Length > 0)
				{
					// At index 0 no leading line break is added before the inserted usings.
					if (usingsIndex == 0)
					{
						text = text.Insert(usingsIndex, missingUsings + _g1238._g1243);
					}
					else
					{
						text = text.Insert(usingsIndex, _g1238._g1243 + missingUsings + _g1238._g1243);
					}
				}
			}

			// Windows Forms is added before System, so when both are prepended the final order is
			// "using System;" followed by "using System.Windows.Forms;". A blank line is added
			// only when the text does not already begin with a using.
			if (needsWindowsForms)
			{
				if (!text.Contains("using System.Windows.Forms;"))
				{
					if (_g1228._g1232(text.TrimStart(), "using "))
					{
						text = "using System.Windows.Forms;" + _g1238._g1243 + text;
					}
					else
					{
						text = "using System.Windows.Forms;" + _g1238._g1243 + _g1238._g1243 + text;
					}
					args.AddedWindowsFormsUsing = true;
				}
			}

			if (!text.Contains("using System;"))
			{
				if (_g1228._g1232(text.TrimStart(), "using "))
				{
					text = "using System;" + _g1238._g1243 + text;
				}
				else
				{
					text = "using System;" + _g1238._g1243 + _g1238._g1243 + text;
				}
			}

			// Only sources named AssemblyInfo.vb that contain assembly attributes qualify. Any of
			// the four default attributes that are missing are added, and using System.Reflection
			// is added if absent. The block goes before "namespace" plus the root namespace,
			// otherwise before #REGION, otherwise at the end.
			if (_g1238._g1251(args.Files[index], "ASSEMBLYINFO.VB", true, false) && _g1228._g1234(text, "assembly:") > -1)
			{
				assemblyAttributes = "";

				if (_g1238._g1274(text, "assembly: AssemblyConfiguration", 0) == -1)
				{
					assemblyAttributes += _g1238._g1243 + "[assembly: AssemblyConfiguration(\"\")]";
				}
				if (_g1238._g1274(text, "assembly: AssemblyDelaySign", 0) == -1)
				{
					assemblyAttributes += _g1238._g1243 + "[assembly: AssemblyDelaySign(false)]";
				}
				if (_g1238._g1274(text, "assembly: AssemblyKeyFile", 0) == -1)
				{
					assemblyAttributes += _g1238._g1243 + "[assembly: AssemblyKeyFile(\"\")]";
				}
				if (_g1238._g1274(text, "assembly: AssemblyKeyName", 0) == -1)
				{
					assemblyAttributes += _g1238._g1243 + "[assembly: AssemblyKeyName(\"\")]";
				}

				if (assemblyAttributes.Length > 0)
				{
					if (_g1238._g1274(text, "using System.Reflection;", 0) == -1)
					{
						text = _g1238._g1243 + "using System.Reflection;" + _g1238._g1243 + text;
					}

					attributesIndex = -1;
					if (_g2002.Length > 0)
					{
						attributesIndex = _g1238.Copyright_LorriVik_g1275(text, "namespace " + _g2002, 0, false, true);
					}
					if (attributesIndex == -1)
					{
						attributesIndex = _g1238._g1274(text, "#REGION", 0);
					}

					if (attributesIndex > -1)
					{
						text = text.Substring(0, attributesIndex) + _g1238._g1243 + assemblyAttributes + _g1238._g1243 + _g1238._g1243 + text.Substring(attributesIndex);
					}
					else
					{
						text = text + _g1238._g1243 + assemblyAttributes + _g1238._g1243;
					}
				}
			}

			if (App.Copyright_LorriVik_g15)
			{
				return;
			}

			// Leading line breaks, such as the one added before System.Reflection, are removed
			// before saving.
			_g301._g304(outputFile, text.TrimStart(new char[] { '\n', '\r' }), encoding);
		}

		// The ninth pass runs only for non-web projects when _g153._g164 is non-empty.
		if (_g153._g164.Length > 0 && !args.IsWebSite)
		{
			if (AppUI.Copyright_LorriVik_g955)
			{
				Console.WriteLine("Ninth pass...");
			}
			else
			{
				worker.ReportProgress(-1, "Ninth pass:");
			}

			for (int index = 0; index < args.Files.Count; index++)
			{
				if (!AppUI.Copyright_LorriVik_g955)
				{
					worker.ReportProgress(index + 1, args.Files[index]);
				}

				string outputFile = _g1182._g1204(Path.GetFileName(args.Files[index]), args.OutputFolder, args.SubFolders[index], false);

				string text;
				Encoding encoding;
				_g301._g303(outputFile, out text, out encoding);

				text = _g744.Copyright_LorriVik_g750(text);

				if (App.Copyright_LorriVik_g15)
				{
					return;
				}

				_g301._g304(outputFile, text.TrimStart(new char[] { '\n', '\r' }), encoding);
			}
		}
	}

	/// <summary>
	/// Runs the passes over the given files and returns the summed error count and whether a
	/// Windows Forms using was added. App._g14 is true for the duration and reset in the finally
	/// block. In console mode the work runs on the calling thread. Otherwise it runs on the worker
	/// while AppUI.DoEvents keeps the UI processing messages. If a check fails first, the method
	/// returns with zero errors.
	/// </summary>
	internal static void _g2029(List<string> files, string outputFolder, out int errorCount, List<string> subFolders, bool isWebSite, out bool addedWindowsFormsUsing)
	{
		addedWindowsFormsUsing = false;

		App._g14 = true;

		try
		{
			errorCount = 0;

			if (App._g12 && !isWebSite && !App.Copyright_LorriVik_g25(files, _g742.Projects))
			{
				return;
			}

			if (!AppUI.Copyright_LorriVik_g955)
			{
				AppUI.MainForm._g383(files.Count);
			}

			ConversionArgs args = new ConversionArgs(isWebSite, files, outputFolder, subFolders);

			if (AppUI.Copyright_LorriVik_g955)
			{
				Worker_DoWork(null, new DoWorkEventArgs(args));
			}
			else
			{
				workerError = null;
				worker.RunWorkerAsync(args);

				// The wait loop keeps processing messages so that progress and completion events
				// from the worker are delivered while this method waits.
				while (worker.IsBusy)
				{
					AppUI.DoEvents();
				}

				// A failure inside the worker is rethrown here, so _g2024's finally block still
				// resets state.
				if (workerError != null)
				{
					throw workerError;
				}
			}

			errorCount = args.ErrorCount;
			addedWindowsFormsUsing = args.AddedWindowsFormsUsing;
		}
		finally
		{
			App._g14 = false;

			if (!AppUI.Copyright_LorriVik_g955)
			{
				AppUI.MainForm._g384();
			}
		}
	}

	/// <summary>
	/// Keys on the bare file name and creates the record on first use. The same record is reused by
	/// later passes, so what any pass records for a file accumulates.
	/// </summary>
	private static void SetCurrentFile(string filePath)
	{
		currentFileName = Path.GetFileName(filePath);

		if (!fileImportInfos.ContainsKey(currentFileName))
		{
			fileImportInfos.Add(currentFileName, new FileImportInfo());
		}
	}

	/// <summary>
	/// Converts config text. It applies _g1757._g1762 and removes strict and explicit attributes
	/// written with or without spaces. It then adds a Microsoft.VisualBasic assembly entry before
	/// the first closing assemblies tag when none of the add assembly lines before it mention one.
	/// "Set strict=" is respaced first; otherwise "Set strict=\"false\"" would contain
	/// strict="false" and be cut down to "Set ".
	/// </summary>
	internal static void Copyright_LorriVik_g2030(ref string configText)
	{
		_g1757._g1762(ref configText);

		_g1238._g1267(ref configText, "Set strict=", "Set strict ", false);
		_g1238._g1267(ref configText, "Set strict =", "Set strict ", false);
		_g1238._g1267(ref configText, "Set explicit=", "Set explicit ", false);
		_g1238._g1267(ref configText, "Set explicit =", "Set explicit ", false);

		_g1238._g1267(ref configText, "strict=\"false\"", "", true);
		_g1238._g1267(ref configText, "strict=\"true\"", "", true);
		_g1238._g1267(ref configText, "explicit=\"false\"", "", true);
		_g1238._g1267(ref configText, "explicit=\"true\"", "", true);

		_g1238._g1267(ref configText, "strict = \"false\"", "", true);
		_g1238._g1267(ref configText, "strict = \"true\"", "", true);
		_g1238._g1267(ref configText, "explicit = \"false\"", "", true);
		_g1238._g1267(ref configText, "explicit = \"true\"", "", true);

		bool hasVisualBasicAssembly = false;
		bool assembliesDone = false;
		string indent = "";

		StringBuilder builder = new StringBuilder();

		string[] lines = _g1238._g1247(configText);

		for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
		{
			string line = lines[lineIndex].TrimEnd();

			if (!assembliesDone)
			{
				if (!hasVisualBasicAssembly && _g1228._g1232(line.TrimStart(), "<add assembly"))
				{
					if (line.Contains("Microsoft.VisualBasic"))
					{
						hasVisualBasicAssembly = true;
					}

					// The indent of the first add assembly line is reused for the inserted entry.
					// With no such line, the entry is not indented.
					if (indent.Length == 0)
					{
						indent = _g1238.Copyright_LorriVik_g1245(line);
					}
				}

				if (_g1228._g1232(line.TrimStart(), "</assemblies>"))
				{
					if (!hasVisualBasicAssembly)
					{
						// App._g22 chooses which of the two version strings the added entry
						// carries.
						if (App._g22)
						{
							builder.Append(_g1238._g1243 + indent + "<add assembly=\"Microsoft.VisualBasic, Version=10.0.0.0, Culture=neutral, PublicKeyToken=B03F5F7F11D50A3A\"/>");
						}
						else
						{
							builder.Append(_g1238._g1243 + indent + "<add assembly=\"Microsoft.VisualBasic, Version=8.0.0.0, Culture=neutral, PublicKeyToken=B03F5F7F11D50A3A\"/>");
						}
					}

					assembliesDone = true;
				}
			}

			if (lineIndex == 0)
			{
				builder.Append(line);
			}
			else
			{
				builder.Append(_g1238._g1243 + line);
			}
		}

		configText = builder.ToString();
	}

	/// <summary>
	/// Adjusts a XAML file's text and name. Every :Class=" value gets the root namespace prefix
	/// unless that prefix already appears, so with root WpfApp, x:Class="MainWindow" becomes
	/// WpfApp.MainWindow. VB modifier words become C# ones. Application.xaml in any case is renamed
	/// App.xaml in both fileName and filePath.
	/// </summary>
	internal static void _g2031(ref string xamlText, ref string fileName, ref string filePath)
	{
		if (_g2002.Length > 0)
		{
			string classPrefix = ":Class=\"" + _g2002 + ".";
			if (_g1228._g1234(xamlText, classPrefix) == -1)
			{
				xamlText = xamlText.Replace(":Class=\"", classPrefix);
			}
		}

		// Each pattern includes the closing quote, so "Protected" cannot match inside "Protected
		// Friend", and the order of these replacements does not matter.
		xamlText = xamlText.Replace("Modifier=\"Public\"", "Modifier=\"public\"");
		xamlText = xamlText.Replace("Modifier=\"Private\"", "Modifier=\"private\"");
		xamlText = xamlText.Replace("Modifier=\"Friend\"", "Modifier=\"internal\"");
		xamlText = xamlText.Replace("Modifier=\"Protected\"", "Modifier=\"protected\"");
		xamlText = xamlText.Replace("Modifier=\"Protected Friend\"", "Modifier=\"protected internal\"");
		xamlText = xamlText.Replace("Modifier=\"Friend Protected\"", "Modifier=\"protected internal\"");

		if (fileName.ToUpper() == "Application.xaml".ToUpper())
		{
			string oldName = fileName;
			fileName = "App.xaml";
			filePath = filePath.Replace(oldName, fileName);
		}
	}

	/// <summary>
	/// Registers the first x:Class in a XAML file. The class name gets the root namespace prefix
	/// unless it already starts with it. The modifier comes from ClassModifier, defaults to Public
	/// when that attribute is absent, and is "" when its closing quote is missing. The root element
	/// is found at the first '&lt;' whose next character passes _g446._g449, and its name is mapped
	/// through _g903. Nothing is registered without a closing quote or a root element.
	/// </summary>
	private static void RegisterXamlClass(string xamlText)
	{
		int classIndex = _g1228._g1234(xamlText, ":Class=\"");
		if (classIndex > -1)
		{
			int quoteStart = _g1228._g1236(xamlText, '"', classIndex);
			int quoteEnd = _g1228._g1236(xamlText, '"', quoteStart + 1);
			if (quoteEnd > -1)
			{
				string className = xamlText.Substring(quoteStart + 1, quoteEnd - quoteStart - 1);

				if (_g2002.Length > 0 && !_g1228._g1232(className, _g2002))
				{
					className = _g2002 + "." + className;
				}

				string classModifier = "";

				int modifierIndex = _g1228._g1234(xamlText, ":ClassModifier=\"");
				if (modifierIndex > -1)
				{
					int modifierStart = _g1228._g1236(xamlText, '"', modifierIndex);
					int modifierEnd = _g1228._g1236(xamlText, '"', modifierStart + 1);
					if (modifierEnd > -1)
					{
						classModifier = xamlText.Substring(modifierStart + 1, modifierEnd - modifierStart - 1);
					}
				}
				else
				{
					classModifier = "Public";
				}

				int rootStart = -1;
				int searchIndex = -1;
				// Scans '<' positions one after another until one passes the character test, or
				// until no '<' is left.
				while (rootStart == -1)
				{
					searchIndex = _g1228._g1236(xamlText, '<', searchIndex + 1);

					if (searchIndex == -1)
					{
						break;
					}

					if (searchIndex + 1 < xamlText.Length && _g446._g449(xamlText[searchIndex + 1]))
					{
						rootStart = searchIndex;
					}
				}

				if (rootStart > -1)
				{
					string rootElement;
					string elementName = _g446.Copyright_LorriVik_g455(xamlText.Substring(rootStart + 1));

					if (elementName.Length > 0)
					{
						rootElement = _g903.Copyright_LorriVik_g950(elementName, 0);
					}
					else
					{
						rootElement = "";
					}

					xamlClasses.Add(new XamlClassInfo(className, classModifier, rootElement));
				}
			}
		}
	}

	/// <summary>
	/// Finds the first registered class whose name equals className exactly, with case, and returns
	/// its modifier and root element. On a miss both outputs are "" and the result is false.
	/// </summary>
	internal static bool _g2032(string className, out string classModifier, out string rootElement)
	{
		foreach (XamlClassInfo item in xamlClasses)
		{
			if (item.ClassName == className)
			{
				classModifier = item.ClassModifier;
				rootElement = item.RootElement;
				return true;
			}
		}

		classModifier = "";
		rootElement = "";
		return false;
	}

	/// <summary>
	/// One registered XAML class: its namespace-qualified name, its modifier as written in the XAML
	/// (or Public), and its mapped root element name.
	/// </summary>
	private class XamlClassInfo
	{
		internal string ClassName;
		internal string ClassModifier;
		internal string RootElement;
		internal XamlClassInfo(string className, string classModifier, string rootElement)
		{
			ClassName = className;
			ClassModifier = classModifier;
			RootElement = rootElement;
		}
	}
}
