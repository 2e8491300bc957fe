/*
 * Reads project files as plain text, by string search rather than an XML parser, to find the files
 * a project includes, its target framework, its hint paths, its binding redirects and its
 * referenced assemblies, for both MSBuild projects and older RelPath-style projects. It also maps
 * converted files to output paths and copies them. All results live in static fields shared across
 * calls. Call Reset and SetProjectFormat first: ResolveReferences reads IsMSBuildProject and
 * TargetFramework and sets IsWpfProject, which GetOutputPath and DeleteOutputFiles read later.
 * Each reference resolver tries a fixed series of disk locations and appends whatever it cannot
 * load to the caller's unresolved list.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal static class ProjectFileUtilities
{
	/// <summary>
	/// Set by ResolveReferences from the project text and read by GetOutputPath to rename the WPF
	/// application file. It is cleared only by Reset.
	/// </summary>
	internal static bool IsWpfProject;
	/// <summary>
	/// True only when the project is not WPF and its text holds a certain project-type GUID
	/// (matched case-insensitively). ResolveReferences sets it.
	/// </summary>
	internal static bool IsUniversalAppProject;
	/// <summary>
	/// Stays None for legacy projects. For MSBuild projects SetProjectFormat always picks one of
	/// Version2, Version3, Version3p5 or Version4, falling back to Version2.
	/// </summary>
	internal static FrameworkVersion TargetFramework = FrameworkVersion.None;
	/// <summary>
	/// SetProjectFormat sets this and IsLegacyProject as exact opposites. Only Reset leaves both
	/// false at once.
	/// </summary>
	internal static bool IsMSBuildProject;
	internal static bool IsLegacyProject;
	/// <summary>
	/// Maps an assembly name to the newVersion of its redirect. LoadBindingRedirects fills it and
	/// Reset empties it. The first redirect seen for a name is the one kept.
	/// </summary>
	internal static Dictionary<string, string> BindingRedirects = new Dictionary<string, string>();
	/// <summary>
	/// Maps a short assembly name (the Include value before any comma) to an existing hint-path
	/// file. LoadHintPaths fills it and Reset empties it.
	/// </summary>
	internal static Dictionary<string, string> HintPaths = new Dictionary<string, string>();

	/// <summary>
	/// Returns every per-project field to its starting value. It does not touch the known-reference
	/// set, which ClearKnownReferences empties separately at the start of each resolve pass.
	/// </summary>
	internal static void Reset()
	{
		IsWpfProject = false;
		IsUniversalAppProject = false;
		TargetFramework = FrameworkVersion.None;
		IsMSBuildProject = false;
		IsLegacyProject = false;
		BindingRedirects.Clear();
		HintPaths.Clear();
	} // Reset()

	/// <summary>
	/// Called at the start of ResolveReferences and ResolveLegacyReferences, so known references
	/// never carry over from one resolve pass to the next.
	/// </summary>
	internal static void ClearKnownReferences()
	{
		knownReferences.Clear();
	} // ClearKnownReferences()

	/// <summary>
	/// Holds names of references satisfied by framework lookup, plus System.Core for newer MSBuild
	/// targets. No assembly is loaded from disk for these names.
	/// </summary>
	private static System.Collections.Generic.HashSet<string> knownReferences = new System.Collections.Generic.HashSet<string>();
	/// <summary>
	/// Returns the live set itself, not a copy, so a caller's changes show up in later resolve
	/// logic until the next ClearKnownReferences.
	/// </summary>
	internal static System.Collections.Generic.HashSet<string> KnownReferences
	{
		get
		{
			return knownReferences;
		}
	}

	/// <summary>
	/// A duplicate name leaves the set unchanged. A null name goes straight to HashSet.Add, which
	/// accepts a single null entry.
	/// </summary>
	internal static void AddKnownReference(string referenceName)
	{
		if (!knownReferences.Contains(referenceName))
			knownReferences.Add(referenceName);
	} // AddKnownReference

	/// <summary>
	/// Scans every *.config file directly in the folder (not in subfolders) for dependentAssembly
	/// blocks. For each one it records the assemblyIdentity name with its newVersion. Results
	/// accumulate in BindingRedirects across files and across calls until Reset.
	/// </summary>
	internal static void LoadBindingRedirects(string folder)
	{
		string[] configFiles = Directory.GetFiles(folder, "*.config");
		if (configFiles != null)
		{
			for (int i = 0; i < configFiles.Length; i++)
			{
				string fileText;
				FileUtility.ReadTextFile(configFiles[i], out fileText);
				int identityIndex = -1;
				// Each search starts one past the previous position. At the end of the loop the
				// position is moved to the block's closing tag, so an identity is never read
				// twice.
				while ((identityIndex = StringFunctions.IndexOfInCode(fileText, "assemblyIdentity name=\"", identityIndex + 1, false, false, false)) > -1)
				{
					// The length used omits the opening quote, so this index lands on the quote
					// itself. GetLeadingLiteral then sees a complete quoted literal.
					int indexOfEndOfName = identityIndex + "assemblyIdentity name=".Length;
					string name = StringFunctions.GetLeadingLiteral(fileText.Substring(indexOfEndOfName));
					// Strips the surrounding quotes. For name="Foo.Bar" the literal "\"Foo.Bar\""
					// becomes Foo.Bar.
					name = name.Substring(1, name.Length - 2);
					// The block end bounds the newVersion search. If no block end follows, the
					// rest of the file is not scanned.
					int endIdentityIndex = Extensions.IndexOfOrdinal(fileText, "/dependentAssembly", identityIndex);
					if (endIdentityIndex <= -1)
						break;
					int newVersionIndex = Extensions.IndexOfOrdinal(fileText, "newVersion=\"", identityIndex);
					// A newVersion found beyond this block belongs to a later block. It is ignored
					// here, so a block without its own newVersion adds nothing.
					if (newVersionIndex > -1 && newVersionIndex < endIdentityIndex)
					{
						int indexOfEndOfVersion = newVersionIndex + "newVersion=".Length;
						string version = StringFunctions.GetLeadingLiteral(fileText.Substring(indexOfEndOfVersion));
						version = version.Substring(1, version.Length - 2);
						// Keeps the earliest redirect for a name. A later file or block naming the
						// same assembly is skipped rather than overwriting it.
						if (!BindingRedirects.ContainsKey(name))
							BindingRedirects.Add(name, version);
					}
					identityIndex = endIdentityIndex;
				} // while
			}
		}
	} // LoadBindingRedirects

	/// <summary>
	/// Records whether the project is MSBuild or legacy and derives TargetFramework from marker
	/// text in the project. This must run before ResolveReferences, which decides on System.Core
	/// from these values.
	/// </summary>
	internal static void SetProjectFormat(string projectText, bool isMSBuildProject)
	{
		IsMSBuildProject = isMSBuildProject;
		IsLegacyProject = !isMSBuildProject;
		if (isMSBuildProject)
		{
			// The checks run in order and the first match wins. An explicit TargetFrameworkVersion
			// beats ToolsVersion. For example, "TargetFrameworkVersion>v4.5" gives Version4, while
			// text with only ToolsVersion="3.5" gives Version3p5, and text with neither gives
			// Version2.
			if (projectText.Contains("TargetFrameworkVersion>v2.0"))
				TargetFramework = FrameworkVersion.Version2;
			else if (projectText.Contains("TargetFrameworkVersion>v3.0"))
				TargetFramework = FrameworkVersion.Version3;
			else if (projectText.Contains("TargetFrameworkVersion>v3.5"))
				TargetFramework = FrameworkVersion.Version3p5;
			else if (projectText.Contains("TargetFrameworkVersion>v4."))
				TargetFramework = FrameworkVersion.Version4;
			else if (projectText.Contains("ToolsVersion=\"4"))
				TargetFramework = FrameworkVersion.Version4;
			else if (projectText.Contains("ToolsVersion=\"3"))
				TargetFramework = FrameworkVersion.Version3p5;
			else
				TargetFramework = FrameworkVersion.Version2;
		}
		else
			TargetFramework = FrameworkVersion.None;
	} // SetProjectFormat

	/// <summary>
	/// Turns a fixed set of percent escapes back into characters. "%25" is replaced last so that an
	/// escaped percent is not decoded twice: "a%2528" becomes "a%28", not "a(".
	/// </summary>
	internal static string UnescapePath(string path)
	{
		return path.Replace("%27", "'").Replace("%28", "(").Replace("%29", ")").Replace("%3b", ";").Replace("%40", "@").Replace("%24", "$").Replace("%25", "%");
	} // UnescapePath

	/// <summary>
	/// files and subFolders are parallel lists, and subFolders must hold at least as many entries
	/// as files. Each output path gets the target extension through GetOutputPath, and only files
	/// that already exist are deleted.
	/// </summary>
	internal static void DeleteOutputFiles(System.Collections.Generic.List<string> files, string outputFolder, System.Collections.Generic.List<string> subFolders)
	{
		for (int i = 0; i < files.Count; i++)
		{
			// createFolder is false, so finding a path never creates a directory here.
			string outpath = GetOutputPath(Path.GetFileName(files[i]), outputFolder, subFolders[i], false);
			if (File.Exists(outpath))
				File.Delete(outpath);
		} // for i
	} // DeleteOutputFiles

	/// <summary>
	/// Looks for fileName in obj, obj\Debug, obj\Release, bin, bin\Debug and bin\Release under the
	/// project folder. It keeps the most recently written copy and loads only that one. An empty
	/// projectFolder, no copy found, or a failed load of the newest copy all give false; older
	/// copies are not tried after a failed load.
	/// </summary>
	private static bool ResolveFromBuildFolders(string projectFolder, string referenceName, string fileName, System.Collections.Generic.List<UnresolvedAssembly> unresolvedReferences)
	{
		if (projectFolder.Length > 0)
		{
			string outputPath = "";
			string objPath = projectFolder + Path.DirectorySeparatorChar + "obj";
			if (System.IO.Directory.Exists(objPath))
			{
				string path = objPath + Path.DirectorySeparatorChar + fileName;
				// On equal write times the copy found earlier is kept, because IsNewerFile needs a
				// strictly later time. The Debug and Release folders under obj are only checked
				// when obj itself exists.
				if (IsNewerFile(path, outputPath))
					outputPath = path;
				string debugPath = projectFolder + Path.DirectorySeparatorChar + "obj" + Path.DirectorySeparatorChar + "Debug";
				if (System.IO.Directory.Exists(debugPath))
				{
					path = debugPath + Path.DirectorySeparatorChar + fileName;
					if (IsNewerFile(path, outputPath))
						outputPath = path;
				}
				string releasePath = projectFolder + Path.DirectorySeparatorChar + "obj" + Path.DirectorySeparatorChar + "Release";
				if (System.IO.Directory.Exists(releasePath))
				{
					path = releasePath + Path.DirectorySeparatorChar + fileName;
					if (IsNewerFile(path, outputPath))
						outputPath = path;
				}
			}
			string binPath = projectFolder + Path.DirectorySeparatorChar + "bin";
			if (System.IO.Directory.Exists(binPath))
			{
				string path = binPath + Path.DirectorySeparatorChar + fileName;
				if (IsNewerFile(path, outputPath))
					outputPath = path;
				string debugPath = projectFolder + Path.DirectorySeparatorChar + "bin" + Path.DirectorySeparatorChar + "Debug";
				if (System.IO.Directory.Exists(debugPath))
				{
					path = debugPath + Path.DirectorySeparatorChar + fileName;
					if (IsNewerFile(path, outputPath))
						outputPath = path;
				}
				string releasePath = projectFolder + Path.DirectorySeparatorChar + "bin" + Path.DirectorySeparatorChar + "Release";
				if (System.IO.Directory.Exists(releasePath))
				{
					path = releasePath + Path.DirectorySeparatorChar + fileName;
					if (IsNewerFile(path, outputPath))
						outputPath = path;
				}
			}
			// outputPath is still empty when no candidate file existed, so nothing is loaded and
			// the method falls through to false.
			if (outputPath.Length > 0)
			{
				bool added;
				FrameworkTypeInfo.LoadAssemblyTypesFromFile(outputPath, referenceName, unresolvedReferences, out added, false);
				if (added)
					return true;
			}
		} // if (projectFolder.Length > 0)
		return false;
	} // ResolveFromBuildFolders
	/// <summary>
	/// Returns true when path exists and is either the first candidate (currentPath empty) or was
	/// written strictly later in UTC than currentPath. A missing path is always false.
	/// </summary>
	private static bool IsNewerFile(string path, string currentPath)
	{
		if (File.Exists(path))
		{
			if (currentPath.Length == 0)
				return true;
			DateTime fileLastModTime = File.GetLastWriteTimeUtc(path);
			DateTime outputLastModTime = File.GetLastWriteTimeUtc(currentPath);
			if (fileLastModTime > outputLastModTime)
				return true;
		}
		return false;
	} // IsNewerFile

	/// <summary>
	/// Collects HintPath values from Reference elements that have a separate closing tag.
	/// Self-closing references are passed over because their "/&gt;" comes before the next
	/// "&lt;/Reference&gt;". Any exception ends the scan silently and keeps the paths already
	/// gathered.
	/// </summary>
	internal static void LoadHintPaths(string projectText, string projectFolder)
	{
		try
		{
			int referenceIndex = -1;
			while ((referenceIndex = Extensions.IndexOfOrdinal(projectText, "<Reference Include", referenceIndex + 1)) > -1)
			{
				// Both end markers are searched from the same start. The element counts as
				// non-self-closing only when "</Reference>" exists and comes before any "/>".
				int beforeSlashIndex = Extensions.IndexOfOrdinal(projectText, "/>", referenceIndex);
				int beforeClosingIndex = Extensions.IndexOfOrdinal(projectText, "</Reference>", referenceIndex);
				if (beforeClosingIndex > -1)
				{
					if (beforeSlashIndex == -1 || beforeClosingIndex < beforeSlashIndex)
					{
						int hintPathIndex = Extensions.IndexOfOrdinal(projectText, "<HintPath>", referenceIndex);
						// Checking that the HintPath comes before the closing tag stops a later
						// reference's HintPath from being credited to this one.
						if (hintPathIndex > -1 && hintPathIndex < beforeClosingIndex)
						{
							int hintPathValueIndex = hintPathIndex + "<HintPath>".Length;
							int hintPathEndIndex = Extensions.IndexOfOrdinal(projectText, "</HintPath>", hintPathIndex);
							if (hintPathEndIndex > hintPathValueIndex)
							{
								string hintPath = projectText.Substring(hintPathValueIndex, hintPathEndIndex - hintPathValueIndex).Trim();
								if (hintPath.Length > 0)
								{
									// Only paths starting with ".." are resolved against the
									// project folder. Other paths are checked as given, so
									// File.Exists resolves a relative one against the process's
									// current directory.
									if (Extensions.StartsWithOrdinal(hintPath, ".."))
										hintPath = FileUtility.GetAbsolutePath(projectFolder, hintPath);
									if (File.Exists(hintPath))
									{
										string assemblyIdentityName = GetAttributeValue(projectText, "<Reference Include", referenceIndex);
										if (assemblyIdentityName.Length > 0)
										{
											string refID;
											int indexOfComma = assemblyIdentityName.IndexOf(',');
											if (indexOfComma > -1)
												refID = assemblyIdentityName.Substring(0, indexOfComma).TrimEnd(new char[0]);
											else
												refID = assemblyIdentityName;
											// The first hint path for a name wins, and later
											// duplicates are ignored.
											if (!HintPaths.ContainsKey(refID))
												HintPaths.Add(refID, hintPath);
										}
									}
								}
							}
						}
					}
				}
			} // while
		}
		catch
		{
		}
	} // LoadHintPaths

	/// <summary>
	/// Reads only the first ReferencePath element of the file. It splits the element on semicolons
	/// outside brackets and appends each existing directory not already listed, with the list kept
	/// in file order. ResolveReference later tries these directories in that order. Any exception
	/// ends the call silently.
	/// </summary>
	internal static void LoadReferencePaths(string userFilePath, System.Collections.Generic.List<string> referencePaths)
	{
		try
		{
			string assemblyInfo;
			FileUtility.ReadTextFile(userFilePath, out assemblyInfo);
			int openTagIndex = Extensions.IndexOfOrdinal(assemblyInfo, "<ReferencePath>");
			if (openTagIndex > -1)
			{
				int referencePathStartIndex = openTagIndex + "<ReferencePath>".Length;
				int referencePathEndIndex = Extensions.IndexOfOrdinal(assemblyInfo, "</ReferencePath>", openTagIndex);
				if (referencePathEndIndex > referencePathStartIndex)
				{
					string referencePath = assemblyInfo.Substring(referencePathStartIndex, referencePathEndIndex - referencePathStartIndex).Trim();
					if (referencePath.Length > 0)
					{
						foreach (string s in StringFunctions.SplitOutsideBrackets(referencePath, ';', false))
						{
							// Backslashes are trimmed first, then forward slashes. "C:\Libs\"
							// becomes "C:\Libs" before the existence check and the duplicate
							// check, so the two spellings do not both get added.
							string dir = s.Trim().TrimEnd(new char[] { '\\' }).TrimEnd(new char[] {'/'});
							if (Directory.Exists(dir) && !referencePaths.Contains(dir))
								referencePaths.Add(dir);
						} // foreach
					}
				}
			}
		}
		catch
		{
		}
	} // LoadReferencePaths

	/// <summary>
	/// Counts the separators in targetPath: forward slashes if there are any, otherwise
	/// backslashes. The target is accepted only if, for every file, that count is greater than the
	/// number of ".." segments in its subfolder. For example, "C:\a\b" gives 2, so a subfolder
	/// "..\..\x" (two "..") is rejected with a message.
	/// </summary>
	internal static bool ValidateTargetPath(string targetPath, System.Collections.Generic.List<string> files, System.Collections.Generic.List<string> subFolders)
	{
		int leadingDoubleDots;
		if (targetPath.IndexOf('/') > -1)
			leadingDoubleDots = targetPath.Split(new char[] { '/' }).Length - 1;
		else
			leadingDoubleDots = targetPath.Split(new char[] { '\\' }).Length - 1;
		for (int i = 0; i < files.Count; i++)
		{
			// subFolders is read in step with files and must be at least as long. The first
			// offending file stops the check, names itself in the message and returns false.
			int relativePathDoubleDots = StringFunctions.CountOccurrences(subFolders[i], "..", false);
			if (relativePathDoubleDots >= leadingDoubleDots)
			{
				AppUI.DisplayToMessageBoxOrConsole("The target path must be long enough to contain the relative paths of the converted files (original file: " + files[i] + ").");
				return false;
			}
		} // for i
		return true;
	} // ValidateTargetPath

	/// <summary>
	/// These overloads pass null for the lists they omit. A null convertible list routes ASP, XAML
	/// and RESX files to otherFiles when that list is given; with both null, only source files are
	/// gathered.
	/// </summary>
	internal static void GetIncludedFiles(ref string projectText, string projectFolder, System.Collections.Generic.List<string> sourceFiles, System.Collections.Generic.List<string> sourceSubFolders)
	{
		GetIncludedFiles(ref projectText, projectFolder, sourceFiles, sourceSubFolders, null, null, null, null);
	} // GetIncludedFiles
	internal static void GetIncludedFiles(ref string projectText, string projectFolder, System.Collections.Generic.List<string> sourceFiles, System.Collections.Generic.List<string> sourceSubFolders, System.Collections.Generic.List<string> otherFiles, System.Collections.Generic.List<string> otherSubFolders)
	{
		GetIncludedFiles(ref projectText, projectFolder, sourceFiles, sourceSubFolders, null, null, otherFiles, otherSubFolders);
	} // GetIncludedFiles
	/// <summary>
	/// Walks every Include= attribute of item elements, expands wildcards and semicolon lists, and
	/// sorts each existing file into source, convertible or other lists, each with a parallel
	/// subfolder list relative to the project folder. projectText is passed by ref because it is
	/// rewritten before the search.
	/// </summary>
	internal static void GetIncludedFiles(ref string projectText, string projectFolder, System.Collections.Generic.List<string> sourceFiles, System.Collections.Generic.List<string> sourceSubFolders, System.Collections.Generic.List<string> convertibleFiles, System.Collections.Generic.List<string> convertibleSubFolders, System.Collections.Generic.List<string> otherFiles, System.Collections.Generic.List<string> otherSubFolders)
	{
		// The search below looks for the exact text Include= with no spaces, so it depends on this
		// step. The caller also sees the rewritten project text.
		GlobalMembers.RemoveSpacesAroundAssignment(ref projectText, "Include");
		int includeIndex = -1;
		while ((includeIndex = StringFunctions.IndexOfInCode(projectText, "Include=", includeIndex + 1, false, false, false)) > -1)
		{
			// The word just before Include= names the element. References, imports, project
			// references and similar items are skipped because they point at assemblies or
			// projects, not at files to convert or copy.
			if (StringFunctions.LastIdentifier(projectText.Substring(0, includeIndex)) != "Reference" && StringFunctions.LastIdentifier(projectText.Substring(0, includeIndex)) != "WebReferenceUrl" && StringFunctions.LastIdentifier(projectText.Substring(0, includeIndex)) != "Import" && StringFunctions.LastIdentifier(projectText.Substring(0, includeIndex)) != "AppDesigner" && StringFunctions.LastIdentifier(projectText.Substring(0, includeIndex)) != "BinFile" && StringFunctions.LastIdentifier(projectText.Substring(0, includeIndex)) != "ProjectReference" && StringFunctions.LastIdentifier(projectText.Substring(0, includeIndex)) != "BootstrapperPackage")
			{
				int startIndexOfInclude = includeIndex + "Include=".Length + 1;
				// Proceeds only when the character right after Include= is a double quote. The
				// ordinal search from that position returns that same position only if a quote
				// sits there.
				if (startIndexOfInclude - 1 == Extensions.IndexOfOrdinal(projectText, "\"", startIndexOfInclude - 1))
				{
					int endQuoteIndex = Extensions.IndexOfOrdinal(projectText, "\"", startIndexOfInclude);
					int includeLength = endQuoteIndex - startIndexOfInclude;
					string include = projectText.Substring(startIndexOfInclude, includeLength);

					// The project file is XML, so "&amp;" in a path stands for "&" on disk.
					include = include.Replace("&amp;", "&");

					string originalInclude = include;

					// One Include may list several paths separated by semicolons, and each is
					// expanded on its own.
					string[] includeComponents = originalInclude.Split(new char[] { ';' });
					foreach (string includeComponent in includeComponents)
					{
						string includeSubFolderName = includeComponent.Trim();

						string sourceFilePath = "";

						// Backslash is tried first, then forward slash. "Forms\Main.vb" gives the
						// directory projectFolder\Forms and the pattern Main.vb, while a bare
						// "Main.vb" stays in projectFolder.
						int indexOfLastSlash = includeSubFolderName.LastIndexOf('\\');
						if (indexOfLastSlash == -1)
							indexOfLastSlash = includeSubFolderName.LastIndexOf('/');
						if (indexOfLastSlash > -1)
						{
							string subFolderName = includeSubFolderName.Substring(0, indexOfLastSlash);
							includeSubFolderName = includeSubFolderName.Substring(indexOfLastSlash + 1);
							sourceFilePath = projectFolder + Path.DirectorySeparatorChar + subFolderName;
						}
						else
						{
							sourceFilePath = projectFolder;
						}

						// A lone "*" is widened to "*.*" for the directory search.
						if (includeSubFolderName == "*")
							includeSubFolderName = "*.*";

						List<string> files = new List<string>();
						// A directory ending in "\**" means a recursive search from the folder
						// before it. A pattern with "*" searches one directory only. Anything else
						// is taken as a single path, whose existence is checked later.
						if (Extensions.EndsWithOrdinal(sourceFilePath, "\\**"))
						{
							string pathToCheckForSubFolders = sourceFilePath.Substring(0, sourceFilePath.Length - "\\**".Length);
							FileUtility.GetAllFiles(pathToCheckForSubFolders, includeSubFolderName, files);
						}
						else if (includeSubFolderName.IndexOf('*') > -1)
						{
							string[] files2 = Directory.GetFiles(sourceFilePath, includeSubFolderName);
							files.AddRange(files2);
						}
						else
						{
							string fullPath = "";
							if (Extensions.EndsWith(sourceFilePath, Path.DirectorySeparatorChar))
								fullPath = sourceFilePath + includeSubFolderName;
							else
								fullPath = sourceFilePath + Path.DirectorySeparatorChar + includeSubFolderName;
							files.Add(fullPath);
						}

						// Each file is handled inside its own try. A bad path skips only that
						// file, and its source and subfolder entries are added together or not at
						// all.
						for (int i = 0; i < files.Count; i++)
						{
							try
							{
								string systemFilePath = files[i];
								systemFilePath = Path.GetFullPath(systemFilePath);
								string systemPath = Path.GetDirectoryName(systemFilePath);
								string systemFileName = Path.GetFileName(systemFilePath);
								string pathUpToProjectDirectory = "";
								// The subfolder is the file's directory relative to projectFolder
								// with any trailing separator removed. For
								// projectFolder\Forms\Main.vb it is "Forms", and for a file in the
								// project folder itself it is whatever GetRelativePath returns for
								// the same folder.
								int insertExtraSlashIndex = systemFilePath.LastIndexOf(Path.DirectorySeparatorChar);
								if (insertExtraSlashIndex > -1)
									pathUpToProjectDirectory = FileUtility.GetRelativePath(projectFolder, systemPath).TrimEnd(new char[] { Path.DirectorySeparatorChar });
								else
									pathUpToProjectDirectory = "";
								// When the path as written does not exist, percent escapes are
								// decoded in both the path and the subfolder before the second
								// existence check below.
								if (!File.Exists(systemFilePath))
								{
									systemFilePath = UnescapePath(systemFilePath);
									pathUpToProjectDirectory = UnescapePath(pathUpToProjectDirectory);
								}
								string subFolderName = pathUpToProjectDirectory;
								// Maps the special project folder between VB and C# layouts so
								// converted files land where the target language expects them. For
								// VB to C#, "My Project\AssemblyInfo.vb" gets the subfolder
								// "Properties".
								if (App.SourceLanguage == CodeLanguage.VBCode && App.TargetLanguage == CodeLanguage.CSharpCode)
								{
									if (subFolderName == "My Project")
										subFolderName = "Properties";
									else if (Extensions.StartsWithOrdinal(subFolderName, "My Project" + Path.DirectorySeparatorChar))
										subFolderName = subFolderName.Replace("My Project" + Path.DirectorySeparatorChar, "Properties" + Path.DirectorySeparatorChar);
								}
								else if (App.SourceLanguage == CodeLanguage.CSharpCode && App.TargetLanguage == CodeLanguage.VBCode)
								{
									if (subFolderName == "Properties")
										subFolderName = "My Project";
									else if (Extensions.StartsWithOrdinal(subFolderName, "Properties" + Path.DirectorySeparatorChar))
										subFolderName = subFolderName.Replace("Properties" + Path.DirectorySeparatorChar, "My Project" + Path.DirectorySeparatorChar);
								}
								// A file goes into the first list that fits: source-language
								// extension, then ASP type, XAML or RESX (only when a convertible
								// list is given), then other files. Only the other list skips
								// duplicates; the source and convertible lists are appended
								// without a check.
								if (File.Exists(systemFilePath))
								{
									if (StringFunctions.EndsWithWord(systemFileName, App.VBNETFileExtension, true, false))
									{
										sourceFiles.Add(systemFilePath);
										sourceSubFolders.Add(subFolderName);
									}
									else if (convertibleFiles != null && ASPcode.LookForAspType(systemFileName).Length > 0)
									{
										convertibleFiles.Add(systemFilePath);
										convertibleSubFolders.Add(subFolderName);
									}
									else if (convertibleFiles != null && StringFunctions.EndsWithWord(systemFileName, ".XAML", true, false))
									{
										convertibleFiles.Add(systemFilePath);
										convertibleSubFolders.Add(subFolderName);
									}
									else if (convertibleFiles != null && StringFunctions.EndsWithWord(systemFileName, ".RESX", true, false))
									{
										convertibleFiles.Add(systemFilePath);
										convertibleSubFolders.Add(subFolderName);
									}
									else if (otherFiles != null && (convertibleFiles == null || !convertibleFiles.Contains(systemFilePath)) && !otherFiles.Contains(systemFilePath))
									{
										otherFiles.Add(systemFilePath);
										otherSubFolders.Add(subFolderName);
									}
								} // if (File.Exists(systemFilePath))
							}
							catch (Exception)
							{
							}
						} // for i
					} // foreach
				} // if (startIndexOfInclude - 1 == Extensions.IndexOfOrdinal(projectText, "\"", startIndexOfInclude - 1))
			}
		}
	} // GetIncludedFiles

	/// <summary>
	/// Resolves every Reference, COMReference and ProjectReference in an MSBuild project and
	/// appends failures to unresolvedReferences. It also sets IsWpfProject and
	/// IsUniversalAppProject from the project text. SetProjectFormat must run first.
	/// FrameworkTypeInfo.ProjectTypes._g141(false) is called in the finally block, so it runs even
	/// when resolution throws.
	/// </summary>
	internal static void ResolveReferences(string projectFolder, string projectText, System.Collections.Generic.List<UnresolvedAssembly> unresolvedReferences, System.Collections.Generic.List<string> referencePaths)
	{
		ClearKnownReferences();
		try
		{
			// System.Core is added for any MSBuild target other than None, 2 and 3, which means
			// Version3p5 and Version4 as SetProjectFormat assigns them.
			if (IsMSBuildProject && TargetFramework != FrameworkVersion.None && TargetFramework != FrameworkVersion.Version2 && TargetFramework != FrameworkVersion.Version3 && !knownReferences.Contains("System.Core"))
				knownReferences.Add("System.Core");
			// Any one of these substrings marks the project as WPF. The GUID check ignores case,
			// and the name checks are ordinal.
			IsWpfProject = Extensions.IndexOfOrdinal(projectText, "WindowsBase") > -1 || Extensions.IndexOfOrdinal(projectText, "PresentationCore") > -1 || Extensions.IndexOfOrdinal(projectText, "PresentationFramework") > -1 || Extensions.IndexOfIgnoreCase(projectText, "60dc8134-eba5-43b8-bcc9-bb4bc16c2548") > -1;
			IsUniversalAppProject = !IsWpfProject && Extensions.IndexOfIgnoreCase(projectText, "A5A43C5B-DE2A-4C0C-9213-0A381AF9435A") > -1;
			int indexOfOpenTag = -1;
			// "<Reference Include" cannot match inside "<COMReference Include" or
			// "<ProjectReference Include", because there the text before "Reference" is not '<'.
			// So the three loops each see only their own element kind.
			while ((indexOfOpenTag = StringFunctions.IndexOfInCode(projectText, "<Reference Include", indexOfOpenTag + 1, false, false, false)) > -1)
			{
				ResolveReference(projectText, indexOfOpenTag, false, projectFolder, referencePaths, unresolvedReferences);
			} // while
			int comIndexOfOpenTag = -1;
			while ((comIndexOfOpenTag = StringFunctions.IndexOfInCode(projectText, "<COMReference Include", comIndexOfOpenTag + 1, false, false, false)) > -1)
			{
				ResolveReference(projectText, comIndexOfOpenTag, true, projectFolder, referencePaths, unresolvedReferences);
			} // while
			int projIndexOfOpenTag = -1;
			while ((projIndexOfOpenTag = StringFunctions.IndexOfInCode(projectText, "<ProjectReference Include", projIndexOfOpenTag + 1, false, false, false)) > -1)
			{
				int projIndexOfClosingTag = StringFunctions.IndexOfInCode(projectText, "</ProjectReference>", projIndexOfOpenTag, false, false, false);
				if (projIndexOfClosingTag != -1)
				{
					// The substring runs from the element start up to its closing tag, so the Name
					// and quote searches below cannot read into the next element.
					string substr = projectText.Substring(projIndexOfOpenTag, projIndexOfClosingTag - projIndexOfOpenTag);
					int projIndexOfOpenTag_Name = StringFunctions.IndexOfInCode(substr, "<Name>", 0, false, false, false);
					if (projIndexOfOpenTag_Name != -1)
					{
						int projIndexOfCloseTag_Name = StringFunctions.IndexOfInCode(substr, "</Name>", projIndexOfOpenTag_Name, false, false, false);
						if (projIndexOfCloseTag_Name != -1)
						{
							int startIndex_Name = projIndexOfOpenTag_Name + "<Name>".Length;
							string refID = substr.Substring(startIndex_Name, projIndexOfCloseTag_Name - startIndex_Name);
							if (refID.Length != 0)
							{
								string filename = refID + ".dll";
								// The first quoted string in the element is its Include value, the
								// path to the referenced project file.
								int firstQuote = Extensions.IndexOfOrdinal(substr, "\"");
								if (firstQuote > -1)
								{
									int secondQuote = Extensions.IndexOfOrdinal(substr, "\"", firstQuote + 1);
									if (secondQuote > -1)
									{
										int csprojStartIndex = firstQuote + 1;
										int csprojLength = secondQuote - firstQuote - 1;
										string project = substr.Substring(csprojStartIndex, csprojLength);
										// Only paths containing ".." are made absolute. The
										// directory part goes through GetAbsolutePath and the file
										// name is appended again. Other paths are checked for
										// existence as written.
										if (project.Contains(".."))
										{
											int slash = project.LastIndexOf('\\');
											if (slash == -1)
												slash = project.LastIndexOf('/');
											if (slash > -1)
											{
												string appRef = project.Substring(0, slash);
												string projectName = project.Substring(slash + 1);
												string path = FileUtility.GetAbsolutePath(projectFolder, appRef);
												project = path + Path.DirectorySeparatorChar + projectName;
											}
										}
										// If the referenced project can be read, its AssemblyName
										// replaces the Name-based file name. With Name "Lib" and
										// AssemblyName "Shared.Core", the file looked for becomes
										// Shared.Core.dll, while refID stays "Lib".
										if (File.Exists(project))
										{
											string projectFileText;
											FileUtility.ReadTextFile(project, out projectFileText);
											int projIndexOfOpenTag_AssemblyName = Extensions.IndexOfOrdinal(projectFileText, "<AssemblyName>");
											if (projIndexOfOpenTag_AssemblyName > -1)
											{
												int projIndexOfClosingTag_AssemblyName = Extensions.IndexOfOrdinal(projectFileText, "</AssemblyName", projIndexOfOpenTag_AssemblyName);
												if (projIndexOfClosingTag_AssemblyName > -1)
												{
													int startIndex_AssemblyName = projIndexOfOpenTag_AssemblyName + "<AssemblyName>".Length;
													filename = projectFileText.Substring(startIndex_AssemblyName, projIndexOfClosingTag_AssemblyName - startIndex_AssemblyName).Trim() + ".dll";
												}
											}
										}
									}
								}

								// Fallback order: build folders, then the last assembly resolution
								// folder, then TorbeLio.LastResolvedAssemblyPath. Each continue
								// moves on to the next ProjectReference as soon as one load
								// succeeds.
								if (!ResolveFromBuildFolders(projectFolder, refID, filename, unresolvedReferences))
								{
									if (FrameworkTypeInfo.LastAssemblyResolutionFolder.Length > 0 && System.IO.Directory.Exists(FrameworkTypeInfo.LastAssemblyResolutionFolder))
									{
										string path = FrameworkTypeInfo.LastAssemblyResolutionFolder + Path.DirectorySeparatorChar + filename;
										bool refResolvedFilenameAddedFlag;
										FrameworkTypeInfo.LoadAssemblyTypesFromFile(path, refID, unresolvedReferences, out refResolvedFilenameAddedFlag, false);
										if (refResolvedFilenameAddedFlag)
											continue;
									}
									string lastResolvedAssemblyPath = TorbeLio.LastResolvedAssemblyPath(projectFolder, refID);
									if (lastResolvedAssemblyPath.Length > 0)
									{
										bool lastResolvedFilenameAddedFlag;
										FrameworkTypeInfo.LoadAssemblyTypesFromFile(lastResolvedAssemblyPath, refID, unresolvedReferences, out lastResolvedFilenameAddedFlag, false);
										if (lastResolvedFilenameAddedFlag)
											continue;
									}
									// A project reference that fails every probe is recorded by
									// ProjectName, not AssemblyName, and IsComReference is left at
									// its default.
									UnresolvedAssembly unresolvedAssemblyFound = new UnresolvedAssembly();
									unresolvedAssemblyFound.ProjectName = refID;
									unresolvedReferences.Add(unresolvedAssemblyFound);
								}
							}
						}
					}
				}
			} // while
		}
		finally
		{
			FrameworkTypeInfo.ProjectTypes._g141(false);
		}
	} // ResolveReferences
	/// <summary>
	/// Resolves one Reference or COMReference element at index. A framework assembly only becomes a
	/// known reference and nothing is loaded. Otherwise it tries, in order: a full-name load, each
	/// reference path, the build folders, the last resolution folder,
	/// TorbeLio.LastResolvedAssemblyPath, and a load by short name. It returns at the first success
	/// and records the reference as unresolved if none succeed.
	/// </summary>
	private static void ResolveReference(string projectText, int index, bool isComReference, string projectFolder, System.Collections.Generic.List<string> referencePaths, System.Collections.Generic.List<UnresolvedAssembly> unresolvedReferences)
	{
		string referenceSubString;
		if (isComReference)
			referenceSubString = GetAttributeValue(projectText, "<COMReference Include", index);
		else
			referenceSubString = GetAttributeValue(projectText, "<Reference Include", index);
		string includeStringForRefName = FrameworkTypeInfo.GetShortAssemblyName(referenceSubString);
		// TryGetFrameworkName takes the name by ref, so the stored known-reference name can differ
		// from the short name read from the project.
		if (FrameworkTypeInfo.ProjectTypes.TryGetFrameworkName(ref includeStringForRefName))
		{
			if (!knownReferences.Contains(includeStringForRefName))
				knownReferences.Add(includeStringForRefName);
		}
		else
		{
			// Excluded assemblies end here without being recorded as unresolved.
			if (FrameworkTypeInfo.IsExcludedAssembly(referenceSubString))
				return;
			// A full assembly name (with version and so on) is first tried as a direct load. If
			// that fails, the search on disk below still runs with the short name.
			if (FrameworkTypeInfo.IsFullAssemblyName(referenceSubString))
			{
				if (FrameworkTypeInfo.LoadAssemblyTypes(referenceSubString, isComReference))
					return;
			}
			// COM references are looked for under their interop file name. Short name "Foo" gives
			// Interop.Foo.dll for COM and Foo.dll otherwise.
			string filename;
			if (isComReference)
				filename = "Interop." + includeStringForRefName + ".dll";
			else
				filename = includeStringForRefName + ".dll";
			bool resolved = false;
			// Reference paths are tried in list order, and the first directory whose file loads
			// ends the search.
			foreach (string extraPath in referencePaths)
			{
				string path = extraPath + Path.DirectorySeparatorChar + filename;
				bool dllAddedFlag;
				FrameworkTypeInfo.LoadAssemblyTypesFromFile(path, includeStringForRefName, unresolvedReferences, out dllAddedFlag, isComReference);
				if (dllAddedFlag)
				{
					resolved = true;
					break;
				}
			}
			if (resolved)
				return;
			if (ResolveFromBuildFolders(projectFolder, includeStringForRefName, filename, unresolvedReferences))
				return;
			if (FrameworkTypeInfo.LastAssemblyResolutionFolder.Length > 0 && System.IO.Directory.Exists(FrameworkTypeInfo.LastAssemblyResolutionFolder))
			{
				string path = FrameworkTypeInfo.LastAssemblyResolutionFolder + Path.DirectorySeparatorChar + filename;
				bool refResolvedFilenameAddedFlag;
				FrameworkTypeInfo.LoadAssemblyTypesFromFile(path, includeStringForRefName, unresolvedReferences, out refResolvedFilenameAddedFlag, isComReference);
				if (refResolvedFilenameAddedFlag)
					return;
			}
			string lastResolvedAssemblyPath = TorbeLio.LastResolvedAssemblyPath(projectFolder, includeStringForRefName);
			if (lastResolvedAssemblyPath.Length > 0)
			{
				bool lastResolvedFilenameAddedFlag;
				FrameworkTypeInfo.LoadAssemblyTypesFromFile(lastResolvedAssemblyPath, includeStringForRefName, unresolvedReferences, out lastResolvedFilenameAddedFlag, isComReference);
				if (lastResolvedFilenameAddedFlag)
					return;
			}
			// The last attempt loads by short name alone, with no file path.
			if (FrameworkTypeInfo.LoadAssemblyTypes(includeStringForRefName, isComReference))
				return;
			// Records the short name and whether it came from a COMReference, so the caller can
			// tell the two kinds of unresolved assembly apart.
			UnresolvedAssembly unresolvedReferenceFound = new UnresolvedAssembly();
			unresolvedReferenceFound.AssemblyName = includeStringForRefName;
			unresolvedReferenceFound.IsComReference = isComReference;
			unresolvedReferences.Add(unresolvedReferenceFound);
		}
	} // ResolveReference

	/// <summary>
	/// These overloads pass null for the lists they omit, as the MSBuild GetIncludedFiles overloads
	/// do.
	/// </summary>
	internal static void GetLegacyIncludedFiles(ref string projectText, string projectFolder, System.Collections.Generic.List<string> sourceFiles, System.Collections.Generic.List<string> sourceSubFolders)
	{
		GetLegacyIncludedFiles(ref projectText, projectFolder, sourceFiles, sourceSubFolders, null, null, null, null);
	} // GetLegacyIncludedFiles
	internal static void GetLegacyIncludedFiles(ref string projectText, string projectFolder, System.Collections.Generic.List<string> sourceFiles, System.Collections.Generic.List<string> sourceSubFolders, System.Collections.Generic.List<string> otherFiles, System.Collections.Generic.List<string> otherSubFolders)
	{
		GetLegacyIncludedFiles(ref projectText, projectFolder, sourceFiles, sourceSubFolders, null, null, otherFiles, otherSubFolders);
	} // GetLegacyIncludedFiles
	/// <summary>
	/// Reads RelPath entries from a legacy project and sorts each existing file into source,
	/// ASP-convertible or other lists with parallel subfolder lists. Unlike the MSBuild version it
	/// does not look for XAML or RESX files. projectText is by ref because Link attributes are
	/// renamed in it as they are used.
	/// </summary>
	internal static void GetLegacyIncludedFiles(ref string projectText, string projectFolder, System.Collections.Generic.List<string> sourceFiles, System.Collections.Generic.List<string> sourceSubFolders, System.Collections.Generic.List<string> convertibleFiles, System.Collections.Generic.List<string> convertibleSubFolders, System.Collections.Generic.List<string> otherFiles, System.Collections.Generic.List<string> otherSubFolders)
	{
		GlobalMembers.AddSpacesAroundAssignment(ref projectText, "RelPath");
		GlobalMembers.AddSpacesAroundAssignment(ref projectText, "Link");
		int relPathIndex = -1;
		// The search text includes the spaces that the AddSpacesAroundAssignment calls above put
		// around '='.
		while ((relPathIndex = StringFunctions.IndexOfInCode(projectText, "RELPATH = ", relPathIndex + 1, false, false, false)) > -1)
		{
			// The extra +1 steps past the opening quote, so relPath is the text between the
			// quotes.
			int startQuote = relPathIndex + "RELPATH = ".Length + 1;
			int endQuote = Extensions.IndexOfOrdinal(projectText, "\"", startQuote);
			int relPathLength = endQuote - startQuote;
			string relPath = projectText.Substring(startQuote, relPathLength);
			string adjustedForAboveProjectFolder = "";
			string relPathDir = "";
			int indexOfLastSlash = relPath.LastIndexOf('\\');
			if (indexOfLastSlash == -1)
				indexOfLastSlash = relPath.LastIndexOf('/');
			// A RelPath with a directory sets the subfolder directly. "Forms\Main.vb" gives
			// relPathDir "Forms" and the folder projectFolder\Forms.
			if (indexOfLastSlash > -1)
			{
				relPathDir = relPath.Substring(0, indexOfLastSlash);
				relPath = relPath.Substring(indexOfLastSlash + 1);
				adjustedForAboveProjectFolder = projectFolder + Path.DirectorySeparatorChar + relPathDir;
			}
			else
			{
				// A RelPath without a directory may belong to a linked file. A Link found after
				// this RelPath and before the next RelPath is taken as this entry's Link. The
				// file's folder then comes from the Link's directory, resolved against
				// projectFolder, while relPathDir stays empty.
				int nextRelPathIndex = StringFunctions.IndexOfInCode(projectText, "RELPATH = ", relPathIndex + 1, false, false, false);
				int linkIndex = StringFunctions.IndexOfInCode(projectText, "LINK = ", relPathIndex, false, false, false);
				bool useLinkInstead = false;
				if (linkIndex > -1)
				{
					if (nextRelPathIndex == -1)
						useLinkInstead = true;
					else if (linkIndex < nextRelPathIndex)
						useLinkInstead = true;
					if (useLinkInstead)
					{
						int startQuoteLink = linkIndex + "LINK = ".Length + 1;
						int endQuoteLink = Extensions.IndexOfOrdinal(projectText, "\"", startQuoteLink);
						int relPathLengthLink = endQuoteLink - startQuoteLink;
						string relPathLink = projectText.Substring(startQuoteLink, relPathLengthLink);
						int indexOfLastSlashLink = relPathLink.LastIndexOf('\\');
						if (indexOfLastSlashLink == -1)
							indexOfLastSlashLink = relPathLink.LastIndexOf('/');
						string adjustedForAboveProjectFolderLink = relPathLink.Substring(0, indexOfLastSlashLink);
						adjustedForAboveProjectFolder = FileUtility.GetAbsolutePath(projectFolder, adjustedForAboveProjectFolderLink);
						if (App.SourceLanguage == CodeLanguage.VBCode)
						{
							// Inserting text after "LINK" turns the attribute into "LINK FROM OLD
							// ... PROJECT = ", so later "LINK = " searches no longer match a Link
							// that has already been used. The insertion comes after relPathIndex,
							// so the loop's position stays valid.
							projectText = projectText.Insert(linkIndex + "LINK".Length, " FROM OLD VB PROJECT");
						}
						else if (App.SourceLanguage == CodeLanguage.CSharpCode)
						{
							projectText = projectText.Insert(linkIndex + "LINK".Length, " FROM OLD C# PROJECT");
						}
					}
				}
				// With no Link belonging to this entry, the file is taken to sit directly in the
				// project folder.
				if (!useLinkInstead)
					adjustedForAboveProjectFolder = projectFolder;
			}
			string aboveProjectDirectory = "";
			if (Extensions.EndsWith(adjustedForAboveProjectFolder, Path.DirectorySeparatorChar))
				aboveProjectDirectory = adjustedForAboveProjectFolder + relPath;
			else
				aboveProjectDirectory = adjustedForAboveProjectFolder + Path.DirectorySeparatorChar + relPath;
			// Entries whose file does not exist are skipped. Of the three lists, only the other
			// list checks for duplicates.
			if (File.Exists(aboveProjectDirectory))
			{
				if (StringFunctions.EndsWithWord(relPath, App.VBNETFileExtension, true, false))
				{
					sourceFiles.Add(aboveProjectDirectory);
					sourceSubFolders.Add(relPathDir);
				}
				else if (convertibleFiles != null && ASPcode.LookForAspType(relPath).Length > 0)
				{
					convertibleFiles.Add(aboveProjectDirectory);
					convertibleSubFolders.Add(relPathDir);
				}
				else if (otherFiles != null && (convertibleFiles == null || !convertibleFiles.Contains(aboveProjectDirectory)) && !otherFiles.Contains(aboveProjectDirectory))
				{
					otherFiles.Add(aboveProjectDirectory);
					otherSubFolders.Add(relPathDir);
				}
			}
		} // while
	} // GetLegacyIncludedFiles

	/// <summary>
	/// Resolves the references inside the References block of a legacy project. A reference is
	/// handled as an assembly when it has AssemblyName. Without AssemblyName, it is handled as a
	/// project when it has Project and no Guid, and as COM when it has Guid and no Project; any
	/// other element is skipped. FrameworkTypeInfo.ProjectTypes._g141(false) runs in the finally
	/// block, including on the early returns.
	/// </summary>
	internal static void ResolveLegacyReferences(string projectFolder, string projectText, System.Collections.Generic.List<UnresolvedAssembly> unresolvedReferences)
	{
		ClearKnownReferences();
		try
		{
			// A missing References block, or one without a closing tag, returns with nothing
			// resolved.
			int referencesIndex = StringFunctions.IndexOfInCode(projectText, "<References>", 0, false, false, false);
			if (referencesIndex == -1)
				return;
			int endReferencesIndex = StringFunctions.IndexOfInCode(projectText, "</References>", referencesIndex, false, false, false);
			if (endReferencesIndex == -1)
				return;
			// The folder checks are done once here, not once per reference. bin\Debug counts only
			// when bin exists, and obj\Debug and obj\Release are not probed at all.
			string binPath = projectFolder + Path.DirectorySeparatorChar + "bin";
			bool binDirExists = System.IO.Directory.Exists(binPath);
			string binDebugPath = projectFolder + Path.DirectorySeparatorChar + "bin" + Path.DirectorySeparatorChar + "Debug";
			bool binDebugDirExists = binDirExists && System.IO.Directory.Exists(binDebugPath);
			string objPath = projectFolder + Path.DirectorySeparatorChar + "obj";
			bool objDirExists = System.IO.Directory.Exists(objPath);
			// Only this slice is searched and rewritten with spaces around '='. The caller's
			// projectText is left unchanged.
			string references = projectText.Substring(referencesIndex, endReferencesIndex - referencesIndex);
			GlobalMembers.AddSpacesAroundAssignment(ref references, "AssemblyName");
			GlobalMembers.AddSpacesAroundAssignment(ref references, "Name");
			int referenceIndex = -1;
			// Each element is read up to its next "/>", so it must be self-closing for its
			// attributes to be found.
			while ((referenceIndex = StringFunctions.IndexOfInCode(references, "<Reference", referenceIndex + 1, false, false, false)) > -1)
			{
				int beforeClosingIndex = StringFunctions.IndexOfInCode(references, "/>", referenceIndex, false, false, false);
				if (beforeClosingIndex != -1)
				{
					string referenceSubString = references.Substring(referenceIndex, beforeClosingIndex - referenceIndex);
					if (StringFunctions.IndexOfInCode(referenceSubString, "AssemblyName", 0, false, false, false) > -1)
					{
						string assemblyNameString = "AssemblyName = \"";
						int assemblyNameIndex = StringFunctions.IndexOfInCode(referenceSubString, assemblyNameString, 0, false, false, false);
						if (assemblyNameIndex > -1)
						{
							int startIndex = assemblyNameIndex + assemblyNameString.Length - 1;
							int endIndex = Extensions.IndexOfOrdinal(referenceSubString, "\"", startIndex + 1);
							string includeString = referenceSubString.Substring(startIndex + 1, endIndex - startIndex - 1);
							string includeStringForRefName = FrameworkTypeInfo.GetShortAssemblyName(includeString);
							if (FrameworkTypeInfo.ProjectTypes.TryGetFrameworkName(ref includeStringForRefName))
							{
								if (!knownReferences.Contains(includeStringForRefName))
									knownReferences.Add(includeStringForRefName);
							}
							else if (!FrameworkTypeInfo.IsFullAssemblyName(includeString) || !FrameworkTypeInfo.LoadAssemblyTypes(includeString, false))
							{
								// Reached when the name is not a framework name and either is not
								// a full name or failed to load as one. The probes run in order:
								// obj, bin, bin\Debug, the last resolution folder,
								// TorbeLio.LastResolvedAssemblyPath, then a load by short name.
								// Each continue moves to the next element.
								string assemblyIdentityName = includeStringForRefName + ".dll";
								if (objDirExists)
								{
									string path = objPath + Path.DirectorySeparatorChar + assemblyIdentityName;
									bool objDirDllAddFlag;
									FrameworkTypeInfo.LoadAssemblyTypesFromFile(path, includeString, unresolvedReferences, out objDirDllAddFlag, false);
									if (objDirDllAddFlag)
										continue;
								}
								if (binDirExists)
								{
									string path;
									bool binDirDllAddFlag;
									path = binPath + Path.DirectorySeparatorChar + assemblyIdentityName;
									FrameworkTypeInfo.LoadAssemblyTypesFromFile(path, includeStringForRefName, unresolvedReferences, out binDirDllAddFlag, false);
									if (binDirDllAddFlag)
										continue;
									if (binDebugDirExists)
									{
										path = binDebugPath + Path.DirectorySeparatorChar + assemblyIdentityName;
										FrameworkTypeInfo.LoadAssemblyTypesFromFile(path, includeStringForRefName, unresolvedReferences, out binDirDllAddFlag, false);
										if (binDirDllAddFlag)
											continue;
									}
								}
								if (FrameworkTypeInfo.LastAssemblyResolutionFolder.Length > 0 && System.IO.Directory.Exists(FrameworkTypeInfo.LastAssemblyResolutionFolder))
								{
									string path = FrameworkTypeInfo.LastAssemblyResolutionFolder + Path.DirectorySeparatorChar + assemblyIdentityName;
									bool refResolvedFilenameAddedFlag;
									FrameworkTypeInfo.LoadAssemblyTypesFromFile(path, includeStringForRefName, unresolvedReferences, out refResolvedFilenameAddedFlag, false);
									if (refResolvedFilenameAddedFlag)
										continue;
								}
								string lastResolvedAssemblyPath = TorbeLio.LastResolvedAssemblyPath(projectFolder, includeStringForRefName);
								if (lastResolvedAssemblyPath.Length > 0)
								{
									bool lastResolvedFilenameAddedFlag;
									FrameworkTypeInfo.LoadAssemblyTypesFromFile(lastResolvedAssemblyPath, includeStringForRefName, unresolvedReferences, out lastResolvedFilenameAddedFlag, false);
									if (lastResolvedFilenameAddedFlag)
										continue;
								}
								if (!FrameworkTypeInfo.LoadAssemblyTypes(includeStringForRefName, false))
								{
									UnresolvedAssembly unresolvedReferenceFound = new UnresolvedAssembly();
									unresolvedReferenceFound.AssemblyName = includeStringForRefName;
									unresolvedReferenceFound.IsComReference = false;
									unresolvedReferences.Add(unresolvedReferenceFound);
								}
							}
						}
					}
					else if (StringFunctions.IndexOfInCode(referenceSubString, "Project", 0, false, false, false) > -1 && StringFunctions.IndexOfInCode(referenceSubString, "Guid", 0, false, false, false) == -1)
					{
						// The project's Name gives the DLL name. "Name = \"Lib\"" gives Lib.dll,
						// probed in the same folders as assemblies. A failure is recorded by
						// ProjectName.
						string nameString = "Name = \"";
						int nameIndex = StringFunctions.IndexOfInCode(referenceSubString, nameString, 0, false, false, false);
						if (nameIndex > -1)
						{
							int startIndex = nameIndex + nameString.Length - 1;
							int endIndex = Extensions.IndexOfOrdinal(referenceSubString, "\"", startIndex + 1);
							string includeString = referenceSubString.Substring(startIndex + 1, endIndex - startIndex - 1);
							string assemblyIdentityName = includeString + ".dll";
							if (objDirExists)
							{
								string path = objPath + Path.DirectorySeparatorChar + assemblyIdentityName;
								bool objDirDllAddFlag;
								FrameworkTypeInfo.LoadAssemblyTypesFromFile(path, includeString, unresolvedReferences, out objDirDllAddFlag, false);
								if (objDirDllAddFlag)
									continue;
							}
							if (binDirExists)
							{
								string path = binPath + Path.DirectorySeparatorChar + assemblyIdentityName;
								bool binDirDllAddFlag;
								FrameworkTypeInfo.LoadAssemblyTypesFromFile(path, includeString, unresolvedReferences, out binDirDllAddFlag, false);
								if (binDirDllAddFlag)
									continue;
								if (binDebugDirExists)
								{
									path = binDebugPath + Path.DirectorySeparatorChar + assemblyIdentityName;
									FrameworkTypeInfo.LoadAssemblyTypesFromFile(path, includeString, unresolvedReferences, out binDirDllAddFlag, false);
									if (binDirDllAddFlag)
										continue;
								}
							}
							if (FrameworkTypeInfo.LastAssemblyResolutionFolder.Length > 0 && System.IO.Directory.Exists(FrameworkTypeInfo.LastAssemblyResolutionFolder))
							{
								string path = FrameworkTypeInfo.LastAssemblyResolutionFolder + Path.DirectorySeparatorChar + assemblyIdentityName;
								bool refResolvedFilenameAddedFlag;
								FrameworkTypeInfo.LoadAssemblyTypesFromFile(path, includeString, unresolvedReferences, out refResolvedFilenameAddedFlag, false);
								if (refResolvedFilenameAddedFlag)
									continue;
							}
							string lastResolvedAssemblyPath = TorbeLio.LastResolvedAssemblyPath(projectFolder, includeString);
							if (lastResolvedAssemblyPath.Length > 0)
							{
								bool lastResolvedFilenameAddedFlag;
								FrameworkTypeInfo.LoadAssemblyTypesFromFile(lastResolvedAssemblyPath, includeString, unresolvedReferences, out lastResolvedFilenameAddedFlag, false);
								if (lastResolvedFilenameAddedFlag)
									continue;
							}
							UnresolvedAssembly unresolvedReferenceFound = new UnresolvedAssembly();
							unresolvedReferenceFound.ProjectName = includeString;
							unresolvedReferenceFound.IsComReference = false;
							unresolvedReferences.Add(unresolvedReferenceFound);
						}
					}
					else if (StringFunctions.IndexOfInCode(referenceSubString, "Project", 0, false, false, false) == -1 && StringFunctions.IndexOfInCode(referenceSubString, "Guid", 0, false, false, false) > -1)
					{
						string nameString = "Name = \"";
						int nameIndex = StringFunctions.IndexOfInCode(referenceSubString, nameString, 0, false, false, false);
						if (nameIndex > -1)
						{
							int startIndex = nameIndex + nameString.Length - 1;
							int endIndex = Extensions.IndexOfOrdinal(referenceSubString, "\"", startIndex + 1);
							// COM references get the Interop. prefix before probing. Name "Foo"
							// gives Interop.Foo.dll, and a failure is recorded under that prefixed
							// name with IsComReference true.
							string includeString = "Interop." + referenceSubString.Substring(startIndex + 1, endIndex - startIndex - 1);
							string assemblyIdentityName;
							assemblyIdentityName = includeString + ".dll";
							if (objDirExists)
							{
								string path;
								path = objPath + Path.DirectorySeparatorChar + assemblyIdentityName;
								bool objDirDllAddFlag;
								FrameworkTypeInfo.LoadAssemblyTypesFromFile(path, includeString, unresolvedReferences, out objDirDllAddFlag, true);
								if (objDirDllAddFlag)
									continue;
							}
							if (binDirExists)
							{
								string path = binPath + Path.DirectorySeparatorChar + assemblyIdentityName;
								bool binDirDllAddFlag;
								FrameworkTypeInfo.LoadAssemblyTypesFromFile(path, includeString, unresolvedReferences, out binDirDllAddFlag, true);
								if (binDirDllAddFlag)
									continue;
								if (binDebugDirExists)
								{
									path = binDebugPath + Path.DirectorySeparatorChar + assemblyIdentityName;
									FrameworkTypeInfo.LoadAssemblyTypesFromFile(path, includeString, unresolvedReferences, out binDirDllAddFlag, true);
									if (binDirDllAddFlag)
										continue;
								}
							}
							if (FrameworkTypeInfo.LastAssemblyResolutionFolder.Length > 0 && System.IO.Directory.Exists(FrameworkTypeInfo.LastAssemblyResolutionFolder))
							{
								string path = FrameworkTypeInfo.LastAssemblyResolutionFolder + Path.DirectorySeparatorChar + assemblyIdentityName;
								bool refResolvedFilenameAddedFlag;
								FrameworkTypeInfo.LoadAssemblyTypesFromFile(path, includeString, unresolvedReferences, out refResolvedFilenameAddedFlag, true);
								if (refResolvedFilenameAddedFlag)
									continue;
							}
							string lastResolvedAssemblyPath = TorbeLio.LastResolvedAssemblyPath(projectFolder, includeString);
							if (lastResolvedAssemblyPath.Length > 0)
							{
								bool lastResolvedFilenameAddedFlag;
								FrameworkTypeInfo.LoadAssemblyTypesFromFile(lastResolvedAssemblyPath, includeString, unresolvedReferences, out lastResolvedFilenameAddedFlag, true);
								if (lastResolvedFilenameAddedFlag)
									continue;
							}
							UnresolvedAssembly unresolvedReferenceFound = new UnresolvedAssembly();
							unresolvedReferenceFound.AssemblyName = includeString;
							unresolvedReferenceFound.IsComReference = true;
							unresolvedReferences.Add(unresolvedReferenceFound);
						}
					}
				}
			} // while
		}
		finally
		{
			FrameworkTypeInfo.ProjectTypes._g141(false);
		}
	} // ResolveLegacyReferences

	/// <summary>
	/// Builds the output path for a converted file by replacing the source-language extension with
	/// the C#-extension value App defines. If those are .vb and .cs, Form1.vb with subfolder
	/// "Forms" under C:\Out gives C:\Out\Forms\Form1.cs. With createFolder true the subfolder is
	/// created if missing.
	/// </summary>
	internal static string GetOutputPath(string fileName, string outputFolder, string subFolder, bool createFolder)
	{
		string outputFileName = StringFunctions.GetReplacedWord(fileName, App.VBNETFileExtension, App.CSharpFileExtension, true, false, false);
		if (IsWpfProject)
		{
			// For WPF projects, a file named Application.xaml.cs in any letter case becomes
			// App.xaml.cs. This depends on ResolveReferences having set IsWpfProject first.
			if (StringFunctions.EqualsIgnoreCase(outputFileName, "Application.xaml.cs"))
				outputFileName = "App.xaml.cs";
		}
		// A null or empty subfolder puts the file directly in outputFolder, and no folder is
		// created in that case.
		if (subFolder == null || subFolder.Length == 0)
			return outputFolder + Path.DirectorySeparatorChar + outputFileName;
		string outputSubFolderPath = outputFolder + Path.DirectorySeparatorChar + subFolder;
		if (createFolder)
		{
			if (!System.IO.Directory.Exists(outputSubFolderPath))
				System.IO.Directory.CreateDirectory(outputSubFolderPath);
		}
		return outputSubFolderPath + Path.DirectorySeparatorChar + outputFileName;
	} // GetOutputPath

	/// <summary>
	/// Returns the trimmed quoted value of the attribute whose name ends tag, starting at index, or
	/// "" when it cannot be read. The '=' must lie within the two characters after the tag, and the
	/// opening quote within the two after '=' (by the same count argument). For example,
	/// "&lt;Reference Include=\"System.Xml\"" gives System.Xml.
	/// </summary>
	internal static string GetAttributeValue(string text, string tag, int index)
	{
		int indexOfEquals = text.IndexOf('=', index + tag.Length, 2);
		if (indexOfEquals > -1)
		{
			int startQuoteIndex = Extensions.IndexOfOrdinal(text, "\"", indexOfEquals + 1, 2);
			if (startQuoteIndex > -1)
			{
				int endQuoteIndex = Extensions.IndexOfOrdinal(text, "\"", startQuoteIndex + 1);
				if (endQuoteIndex > -1)
				{
					return text.Substring(startQuoteIndex + 1, endQuoteIndex - startQuoteIndex - 1).Trim();
				}
			}
		}
		return "";
	} // GetAttributeValue

	/// <summary>
	/// Copies each file into targetFolder or its subfolder, with subFolders parallel to files, and
	/// creates subfolders as needed. Progress is shown on the main form, and EndProgress runs in
	/// finally even when a copy throws. An empty list does nothing and touches no UI.
	/// </summary>
	internal static void CopyFiles(System.Collections.Generic.List<string> files, string targetFolder, System.Collections.Generic.List<string> subFolders, System.Collections.Generic.List<string> copiedFiles)
	{
		if (files.Count > 0)
		{
			try
			{
				AppUI.MainForm.BeginProgress(files.Count);
				AppUI.MainForm.SetPassText("Copying:");
				for (int i = 0; i < files.Count; i++)
				{
					string path = files[i];
					AppUI.MainForm.SetProgress(path, i + 1);
					FileInfo fi = new FileInfo(path);
					string newPath = "";
					string subFolder = subFolders[i];
					string subFolderPath;
					if (subFolder == null || subFolder.Length == 0)
					{
						newPath = targetFolder + Path.DirectorySeparatorChar + fi.Name;
						subFolderPath = targetFolder;
					}
					else
					{
						subFolderPath = targetFolder + Path.DirectorySeparatorChar + subFolder;
						newPath = subFolderPath + Path.DirectorySeparatorChar + fi.Name;
						if (!System.IO.Directory.Exists(subFolderPath))
							System.IO.Directory.CreateDirectory(subFolderPath);
					}

					// The upper-cased source path is recorded before the copy runs, so a file
					// whose copy throws is still listed.
					if (copiedFiles != null)
						copiedFiles.Add(path.ToUpper());

					FileUtility.CopyFile(path, newPath);
				} // for i
			}
			finally
			{
				AppUI.MainForm.EndProgress();
			}
		} // if (files.Count > 0)
	} // CopyFiles

	/// <summary>
	/// Replaces the target's bin folder with a copy of the source's. The old target bin is deleted
	/// first even when the source has none. Any error is swallowed, so a failed copy can leave the
	/// target without a bin folder.
	/// </summary>
	internal static void CopyBinFolder(string sourceFolder, string targetFolder)
	{
		try
		{
			if (System.IO.Directory.Exists(targetFolder + Path.DirectorySeparatorChar + "bin"))
				System.IO.Directory.Delete(targetFolder + Path.DirectorySeparatorChar + "bin", true);
			if (System.IO.Directory.Exists(sourceFolder + Path.DirectorySeparatorChar + "bin"))
				FileUtility.CopyDirectory(sourceFolder + Path.DirectorySeparatorChar + "bin", targetFolder + Path.DirectorySeparatorChar + "bin");
		}
		catch (Exception)
		{
		}
	} // CopyBinFolder

	/// <summary>
	/// Applies IsFormDesignerFile to the file ProjectConvertor is currently handling.
	/// </summary>
	internal static bool IsCurrentFileFormDesigner
	{
		get
		{
			return IsFormDesignerFile(ProjectConvertor.CurrentFile);
		}
	}

	/// <summary>
	/// True for a non-empty path ending in ".designer" plus the C#-extension value, except the
	/// Application, Settings and Resources designer files. Those three are excluded by name.
	/// </summary>
	private static bool IsFormDesignerFile(string path)
	{
		return (path.Length > 0 && StringFunctions.EndsWithWord(path, ".designer" + App.CSharpFileExtension, false, false) && !StringFunctions.EndsWithWord(path, "Application.Designer" + App.CSharpFileExtension, false, false) && !StringFunctions.EndsWithWord(path, "Settings.Designer" + App.CSharpFileExtension, false, false) && !StringFunctions.EndsWithWord(path, "Resources.Designer" + App.CSharpFileExtension, false, false));
	} // IsFormDesignerFile
} // ProjectFileUtilities
