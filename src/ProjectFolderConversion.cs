/*
 * Walks a web-site source tree folder by folder, recursing with a fixed sourceRoot and targetRoot
 * pair. Each subfolder maps to its target by replacing sourceRoot with targetRoot in its path.
 * CountCodeLines creates the target folder tree, and ConvertWebSiteFolder needs that tree because
 * it skips any folder whose target does not exist. App_Code is converted by ConvertAppCodeFolders,
 * which queues the source files of the whole App_Code subtree and converts them in one batch;
 * ConvertWebSiteFolder skips App_Code, bin and obj. The other methods load assembly types from
 * web.config and bin, rewrite .sln and project files, and post-process converted files, and
 * App.CancelRequested is checked after conversion steps to stop the walk early.
 */
using System;
using System.Collections.Generic;
using System.IO;

#pragma warning disable 0219

internal static class ProjectFolderConversion
{
	/// <summary>
	/// Creates the target folder for every source folder whatever App.IsFreemium is, but counts
	/// lines only when it is set. A file is a code file when LookForAspType returns a non-empty
	/// string, otherwise a source file when it ends with App.VBNETFileExtension; other files are
	/// never read. A line counts when it is not blank after trimming and does not start with a
	/// single quote after leading whitespace. For example, lines "Dim x", "  ' note" and "" add 1.
	/// The totals build up through the ref parameters across the recursion.
	/// </summary>
	internal static void CountCodeLines(string sourceFolder, string targetFolder, string sourceRoot, string targetRoot, ref int codeFileLines, ref int sourceFileLines)
	{
		if (!Directory.Exists(targetFolder))
		{
			Directory.CreateDirectory(targetFolder);
		}
		if (App.IsFreemium)
		{
			string[] files = Directory.GetFiles(sourceFolder, "*.*");
			if (files != null && files.Length > 0)
			{
				for (int fileIndex = 0; fileIndex < files.Length; fileIndex++)
				{
					bool isCodeFile = ASPcode.LookForAspType(files[fileIndex]).Length > 0;

					bool isSourceFile;
					if (isCodeFile)
					{
						isSourceFile = false;
					}
					else
					{
						isSourceFile = StringFunctions.EndsWithWord(files[fileIndex], App.VBNETFileExtension, false, false);
					}
					if (isCodeFile || isSourceFile)
					{
						string fileText;
						FileUtility.ReadTextFile(files[fileIndex], out fileText);
						string[] lines = StringFunctions.SplitLines(fileText);
						int lineCount = 0;
						for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
						{
							if (lines[lineIndex].Trim().Length > 0 && !Extensions.StartsWithOrdinal(lines[lineIndex].TrimStart(), "'"))
							{
								lineCount++;
							}
						}
						if (isCodeFile)
						{
							codeFileLines = codeFileLines + lineCount;
						}
						else if (isSourceFile)
						{
							sourceFileLines = sourceFileLines + lineCount;
						}
					}
				}
			}
		}
		string[] subFolders = Directory.GetDirectories(sourceFolder);
		for (int folderIndex = 0; folderIndex < subFolders.Length; folderIndex++)
		{
			// Maps the path into the target tree. For example, sourceRoot C:\src and targetRoot
			// D:\out turn C:\src\Images into D:\out\Images.
			string subTargetFolder = subFolders[folderIndex].Replace(sourceRoot, targetRoot);
			CountCodeLines(subFolders[folderIndex], subTargetFolder, sourceRoot, targetRoot, ref codeFileLines, ref sourceFileLines);
		}
	}

	/// <summary>
	/// For each file with App.CSharpFileExtension in the folder and its subfolders, reads the text
	/// and its detected encoding and passes the text through
	/// ConvertToggleForOpeningAndClosingHtmlConditionalComment. It then writes the file back in
	/// place with the same encoding and with leading line breaks removed.
	/// </summary>
	internal static void PostProcessConvertedFiles(string folder)
	{
		string[] files = Directory.GetFiles(folder, "*" + App.CSharpFileExtension);
		if (files != null && files.Length > 0)
		{
			for (int fileIndex = 0; fileIndex < files.Length; fileIndex++)
			{
				string fileText;
				System.Text.Encoding encoding;
				FileUtility.ReadTextFile(files[fileIndex], out fileText, out encoding);
				fileText = SnippetConverter.ConvertToggleForOpeningAndClosingHtmlConditionalComment(fileText);
				// A cancel here leaves the current file unwritten and stops the whole walk,
				// including any subfolders not yet visited.
				if (App.CancelRequested)
				{
					return;
				}
				FileUtility.WriteTextFile(files[fileIndex], fileText.TrimStart('\n', '\r'), encoding);
			}
		}
		foreach (string subFolder in Directory.GetDirectories(folder))
		{
			PostProcessConvertedFiles(subFolder);
			if (App.CancelRequested)
			{
				return;
			}
		}
		return;
	}

	/// <summary>
	/// insideAppCode is shared across the recursion. It turns on at a folder ending in \App_Code
	/// and turns off at any folder whose path has no \App_Code; a folder below App_Code keeps the
	/// value its parent left. pendingFiles and pendingSubFolders are parallel lists, so each queued
	/// source file has, at the same index, its folder's path relative to App_Code. Conversion waits
	/// until the App_Code folder has finished recursing into its children, so the whole subtree
	/// goes into one ConvertCodeFiles call aimed at the App_Code target folder.
	/// </summary>
	internal static void ConvertAppCodeFolders(string sourceFolder, string targetFolder, string sourceRoot, string targetRoot, ref int convertedCount, ref bool insideAppCode, List<string> pendingFiles, List<string> pendingSubFolders)
	{
		bool isAppCodeRoot = false;
		if (StringFunctions.EndsWithWord(sourceFolder, System.IO.Path.DirectorySeparatorChar + "App_Code", true, false))
		{
			insideAppCode = true;
			isAppCodeRoot = true;
		}
		else if (StringFunctions.IndexOfInCode(sourceFolder, System.IO.Path.DirectorySeparatorChar + "App_Code", 0, true, false, false) == -1)
		{
			insideAppCode = false;
		}
		if (insideAppCode)
		{
			// Copies each non-source file unchanged; source files are only queued here.
			string[] allFiles = Directory.GetFiles(sourceFolder, "*.*");
			for (int fileIndex = 0; fileIndex < allFiles.Length; fileIndex++)
			{
				string fileName = System.IO.Path.GetFileName(allFiles[fileIndex]);
				if (!StringFunctions.EndsWithWord(fileName, App.VBNETFileExtension, false, false))
				{
					FileUtility.CopyFile(allFiles[fileIndex], targetFolder + System.IO.Path.DirectorySeparatorChar + fileName);
				}
			}
			string[] sourceFiles = Directory.GetFiles(sourceFolder, "*" + App.VBNETFileExtension);
			if (sourceFiles.Length > 0)
			{
				pendingFiles.AddRange(sourceFiles);
				string subFolder;
				if (isAppCodeRoot)
				{
					subFolder = "";
				}
				else
				{
					int appCodePos;

					// The search runs on an upper-cased copy but the cut is made on the original
					// string. Both marker spellings have the same length, so the positions line
					// up. For example, C:\site\App_Code\Data\Sql gives Data\Sql. Using the last
					// match means the innermost App_Code wins.
					appCodePos = Extensions.LastIndexOfOrdinal(sourceFolder.ToUpper(), System.IO.Path.DirectorySeparatorChar + "APP_CODE" + System.IO.Path.DirectorySeparatorChar);

					if (appCodePos > -1)
					{
						subFolder = sourceFolder.Substring(appCodePos + (System.IO.Path.DirectorySeparatorChar + "App_Code" + System.IO.Path.DirectorySeparatorChar).Length);
					}
					else
					{
						subFolder = "";
					}
				}
				string[] subFolders = new string[sourceFiles.Length];
				for (int index = 0; index < subFolders.Length; index++)
				{
					subFolders[index] = subFolder;
				}
				pendingSubFolders.AddRange(subFolders);
			}
		}
		string[] childFolders = Directory.GetDirectories(sourceFolder);
		for (int folderIndex = 0; folderIndex < childFolders.Length; folderIndex++)
		{
			string childTargetFolder = childFolders[folderIndex].Replace(sourceRoot, targetRoot);
			ConvertAppCodeFolders(childFolders[folderIndex], childTargetFolder, sourceRoot, targetRoot, ref convertedCount, ref insideAppCode, pendingFiles, pendingSubFolders);
			if (App.CancelRequested)
			{
				return;
			}
		}
		// Only the App_Code folder itself converts the batch; deeper folders just add to the
		// lists. The lists are cleared afterwards so a later App_Code starts empty. A cancel
		// returns before the clear, so the lists stay filled.
		if (isAppCodeRoot && pendingFiles.Count > 0)
		{
			int filesConverted = 0;
			ProjectConvertor.ConvertCodeFiles(pendingFiles, targetFolder, out filesConverted, pendingSubFolders, true);
			if (App.CancelRequested)
			{
				return;
			}
			pendingFiles.Clear();
			pendingSubFolders.Clear();
			convertedCount = convertedCount + filesConverted;
		}
	}

	/// <summary>
	/// Writes a page file into the target folder under the same name and encoding. The page
	/// directive is converted only when the text contains embedded code of the source language. If
	/// ConvertPageDirective returns false, the file is not written at all. A file without such code
	/// is written after ProtectExtensionTargetedPhraseInPage alone. Read and write failures are
	/// reported as messages, and the method returns without throwing.
	/// </summary>
	private static void ConvertEmbeddedCodeFile(string sourceFile, string targetFolder)
	{
		string fileText = "";
		System.Text.Encoding encoding;
		try
		{
			FileUtility.ReadTextFile(sourceFile, out fileText, out encoding);
		}
		catch
		{
			AppUI.DisplayToMessageBoxOrConsole("The file " + sourceFile + " could not be accessed. You'll have to copy and modify this file manually.");
			return;
		}
		ASPcode.ProtectExtensionTargetedPhraseInPage(ref fileText);
		if (App.SourceLanguageDescription == CodeLanguage.VBCode && ASPcode.ContainsJSPVBCode(fileText))
		{
			if (!StatementConverter.ConvertPageDirective(ref fileText, false))
			{
				return;
			}
		}
		else if (App.SourceLanguageDescription == CodeLanguage.CSharpCode && ASPcode.ContainsJSPCSharpCode(fileText) && !StatementConverter.ConvertPageDirective(ref fileText, false))
		{
			return;
		}
		string targetFile = targetFolder + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileName(sourceFile);
		try
		{
			if (System.IO.File.Exists(targetFile))
			{
				// Setting the attributes to Normal clears read-only, so an existing target can be
				// overwritten.
				System.IO.File.SetAttributes(targetFile, System.IO.FileAttributes.Normal);
			}
			FileUtility.WriteTextFile(targetFile, fileText, encoding);
		}
		catch
		{
			AppUI.DisplayToMessageBoxOrConsole("The file " + sourceFile + " could not be converted. You'll have to copy and modify this file manually.");
			return;
		}
	}

	/// <summary>
	/// Returns true whenever the folder holds a web.config, even if scanning its assembly entries
	/// throws, and false when it does not. Namespaces are collected before the scan, so a scan
	/// failure does not lose them.
	/// </summary>
	internal static bool LoadWebConfigReferences(string folder)
	{
		string webConfigFile = folder + System.IO.Path.DirectorySeparatorChar + "web.config";
		if (System.IO.File.Exists(webConfigFile))
		{
			string configText = "";
			FileUtility.ReadTextFile(webConfigFile, out configText);
			ProjectConvertor.CollectWebConfigNamespaces(configText);
			try
			{
				int assemblyPos = -1;
				// Each pass restarts the search one character past the previous match. valueStart
				// lands on the opening quote, GetLeadingLiteral takes the quoted literal, and the
				// Substring drops both quotes; for example, "Util.Data" including its quotes
				// becomes Util.Data before GetShortAssemblyName is applied.
				while ((assemblyPos = StringFunctions.IndexOfInCode(configText, "add assembly=\"", assemblyPos + 1, false, false, false)) > -1)
				{
					int valueStart = assemblyPos + "add assembly=".Length;
					string assemblyName = StringFunctions.GetLeadingLiteral(configText.Substring(valueStart));
					assemblyName = assemblyName.Substring(1, assemblyName.Length - 2);
					string assemblyFile = FrameworkTypeInfo.GetShortAssemblyName(assemblyName);
					// A name that TryGetFrameworkName recognises, possibly rewritten through ref,
					// becomes a known project reference. Otherwise the types are loaded only when
					// IsFullAssemblyName accepts the original name.
					if (FrameworkTypeInfo.ProjectTypes.TryGetFrameworkName(ref assemblyFile))
					{
						ProjectFileUtilities.AddKnownReference(assemblyFile);
					}
					else if (FrameworkTypeInfo.IsFullAssemblyName(assemblyName))
					{
						FrameworkTypeInfo.AssemblyTypes.LoadTypes(assemblyName, false);
					}
				}
			}
			catch
			{
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Loads types from each .dll in the folder's bin subfolder. The try wraps the whole loop, so
	/// the first exception stops the remaining files and is swallowed.
	/// </summary>
	internal static void LoadBinAssemblies(string folder)
	{
		try
		{
			string binFolder = folder + System.IO.Path.DirectorySeparatorChar + "bin";
			if (System.IO.Directory.Exists(binFolder))
			{
				string[] assemblyFiles = System.IO.Directory.GetFiles(binFolder, "*.dll");
				for (int index = 0; index < assemblyFiles.Length; index++)
				{
					FrameworkTypeInfo.AssemblyTypes.LoadTypes(assemblyFiles[index], false);
				}
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Converts one folder's files into its matching target folder, then recurses into subfolders.
	/// If the target folder is missing, the folder and its whole subtree are skipped. The same
	/// applies to bin and obj, while App_Code is left to ConvertAppCodeFolders. A first pass blanks
	/// already processed entries and queues source files; the queued files are converted together,
	/// and then a second pass handles each remaining file by kind.
	/// </summary>
	internal static void ConvertWebSiteFolder(string sourceFolder, string targetFolder, string sourceRoot, string targetRoot)
	{
		if (!System.IO.Directory.Exists(targetFolder))
		{
			return;
		}
		if (StringFunctions.EndsWithWord(sourceFolder, System.IO.Path.DirectorySeparatorChar + "bin", true, false) || StringFunctions.EndsWithWord(sourceFolder, System.IO.Path.DirectorySeparatorChar + "obj", true, false))
		{
			return;
		}
		if (StringFunctions.EndsWithWord(sourceFolder, System.IO.Path.DirectorySeparatorChar + "App_Code", true, false))
		{
			return;
		}
		string[] files = System.IO.Directory.GetFiles(sourceFolder, "*.*");
		if (files != null && files.Length > 0)
		{
			List<string> codeBehindFiles = new List<string>();
			List<string> codeBehindSubFolders = new List<string>();
			for (int fileIndex = 0; fileIndex < files.Length; fileIndex++)
			{
				// Blanked entries stay in the array, so the progress range keeps the full length;
				// the second pass skips them.
				if (ProjectConvertor.IsProjectItemAlreadyProcessed(files[fileIndex]))
				{
					files[fileIndex] = "";
				}
				else if (StringFunctions.EndsWithWord(files[fileIndex], App.VBNETFileExtension, false, false))
				{
					codeBehindFiles.Add(files[fileIndex]);
					codeBehindSubFolders.Add("");
					// Finds the page by cutting the source extension off the file name, so
					// Default.aspx followed by that extension maps back to Default.aspx.
					string pageFile = files[fileIndex].Substring(0, files[fileIndex].Length - App.VBNETFileExtension.Length);
					if (System.IO.File.Exists(pageFile))
					{
						string pageText;
						FileUtility.ReadTextFile(pageFile, out pageText);
						int inheritsPos;

						// Uses only the first Inherits=" in the page; the class name is the
						// trimmed text between its quotes.
						inheritsPos = Extensions.IndexOfOrdinal(pageText, "Inherits=\"");

						if (inheritsPos > -1)
						{
							int classQuoteStart;

							classQuoteStart = Extensions.IndexOfOrdinal(pageText, "\"", inheritsPos);

							int classQuoteEnd;

							classQuoteEnd = Extensions.IndexOfOrdinal(pageText, "\"", classQuoteStart + 1);

							if (classQuoteEnd > -1)
							{
								string inheritedClass = pageText.Substring(classQuoteStart + 1, classQuoteEnd - classQuoteStart - 1).Trim();
								int tagPos = -1;
								// Scans every <asp: tag. The text after the five-character prefix
								// gives the control type, and a type without a dot is placed under
								// System.Web.UI.WebControls. For example, <asp:Button id="btnGo"
								// runat="server"> records member btnGo of type
								// System.Web.UI.WebControls.Button on the inherited class.
								while ((tagPos = Extensions.IndexOfOrdinal(pageText, "<asp:", tagPos + 1)) > -1)
								{
									int typeStart = tagPos + 5;
									string controlType = IdentifierHelper.GetLeadingQualifiedIdentifier(pageText.Substring(typeStart));
									if (controlType.Length > 0)
									{
										string controlFullType;
										if (controlType.IndexOf('.') > -1)
										{
											controlFullType = controlType;
										}
										else
										{
											controlFullType = "System.Web.UI.WebControls." + controlType;
										}
										int idPos = StringFunctions.IndexOfUnqualifiedWord(pageText, "id=\"", typeStart + controlType.Length, false, false, false);
										// Only an id inside this tag is its own: before the first '>'
										// outside quotes that does not close a "<%" block.
										int tagEnd = StringFunctions.IndexOfInCode(pageText, '>', typeStart);
										while (tagEnd > 0 && pageText[tagEnd - 1] == '%')
											tagEnd = StringFunctions.IndexOfInCode(pageText, '>', tagEnd + 1);
										if (idPos > -1 && (tagEnd == -1 || idPos < tagEnd))
										{
											int idQuoteStart;

											idQuoteStart = Extensions.IndexOfOrdinal(pageText, "\"", idPos);

											int idQuoteEnd;

											idQuoteEnd = Extensions.IndexOfOrdinal(pageText, "\"", idQuoteStart + 1);

											if (idQuoteEnd > -1)
											{
												string controlId = pageText.Substring(idQuoteStart + 1, idQuoteEnd - idQuoteStart - 1).Trim();
												GlobalVars.AddPrivateMember(controlId, inheritedClass, controlFullType);
											}
										}
									}
								}
							}
						}
					}
				}
			}
			if (codeBehindFiles.Count > 0)
			{
				// Converts the queued source files in one call with empty subfolder entries. This
				// runs after their controls are registered above and before any page file is
				// rewritten.
				ProjectConvertor.ConvertCodeFiles(codeBehindFiles, targetFolder, out int filesConverted, codeBehindSubFolders, true);
				if (App.CancelRequested)
				{
					return;
				}
			}
			try
			{
				// The progress range is the full file count, blanked entries included. EndProgress
				// runs in finally even if a step throws.
				AppUI.MainForm.BeginProgress(files.Length);
				for (int index = 0; index < files.Length; index++)
				{
					AppUI.MainForm.SetProgress(files[index], index + 1);
					if (files[index].Length > 0)
					{
						if (ASPcode.LookForAspType(files[index]).Length > 0)
						{
							ConvertEmbeddedCodeFile(files[index], targetFolder);
						}
						else
						{
							// Config files are read with their encoding, converted according to
							// their kind and written under the same name. web.config is tested
							// first, so it does not also get the generic .config conversion.
							if (StringFunctions.EndsWithWord(files[index], ".config", true, false) || StringFunctions.EndsWithWord(files[index], ".webinfo", true, false))
							{
								string configText = "";
								System.Text.Encoding encoding;
								try
								{
									FileUtility.ReadTextFile(files[index], out configText, out encoding);
								}
								catch
								{
									AppUI.DisplayToMessageBoxOrConsole("The file " + files[index] + " could not be accessed. You'll have to copy and modify this file manually.");
									continue;
								}
								if (StringFunctions.EndsWithWord(files[index], System.IO.Path.DirectorySeparatorChar + "web.config", true, false))
								{
									ProjectConvertor.ConvertWebConfig(ref configText);
								}
								else if (StringFunctions.EndsWithWord(files[index], ".config", true, false))
								{
									StaticUtilityMethodsBridge.ConvertFileConfigContents(ref configText);
								}
								else if (StringFunctions.EndsWithWord(files[index], ".webinfo", true, false))
								{
									// ConvertWebinfo takes files[index] by ref, so the target name
									// below is built from whatever name it leaves there.
									StaticUtilityMethodsBridge.ConvertWebinfo(ref configText, out string webInfoResult, ref files[index], sourceFolder, targetFolder);
								}
								string targetFile = targetFolder + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileName(files[index]);
								try
								{
									if (System.IO.File.Exists(targetFile))
									{
										System.IO.File.SetAttributes(targetFile, System.IO.FileAttributes.Normal);
									}
									FileUtility.WriteTextFile(targetFile, configText, encoding);
									continue;
								}
								catch
								{
									AppUI.DisplayToMessageBoxOrConsole("The file " + files[index] + " could not be converted. You'll have to copy and modify this file manually.");
									continue;
								}
							}
							else if (!StringFunctions.EndsWithWord(files[index], ".sln", true, false) && !StringFunctions.EndsWithWord(files[index], App.VBNETFileExtension, true, false) && !StringFunctions.EndsWithWord(files[index], ".user", true, false) && !StringFunctions.EndsWithWord(files[index], App.VBNETProjectExtension, true, false) && !StringFunctions.EndsWithWord(files[index], ".vbdproj", true, false) && !StringFunctions.EndsWithWord(files[index], ".csdproj", true, false))
							{
								// Copies anything else unchanged, except solution files, source
								// files, .user files and the listed project extensions, which are
								// not copied.
								FileUtility.CopyFile(files[index], targetFolder + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileName(files[index]));
							}
						}
					}
				}
			}
			finally
			{
				AppUI.MainForm.EndProgress();
			}
		}
		string[] subFolders = System.IO.Directory.GetDirectories(sourceFolder);
		for (int folderIndex = 0; folderIndex < subFolders.Length; folderIndex++)
		{
			string subTargetFolder = subFolders[folderIndex].Replace(sourceRoot, targetRoot);
			ConvertWebSiteFolder(subFolders[folderIndex], subTargetFolder, sourceRoot, targetRoot);
			if (App.CancelRequested)
			{
				return;
			}
		}
	}

	/// <summary>
	/// Converts every .sln and project file in the folder, then recurses. convertedCount adds up
	/// the file counts that ConvertProject reports. A solution that cannot be read or written is
	/// reported and skipped, and the remaining ones still go through.
	/// </summary>
	internal static void ConvertSolutionsAndProjects(string sourceFolder, string targetFolder, string sourceRoot, string targetRoot, ref int convertedCount)
	{
		string[] solutionFiles = System.IO.Directory.GetFiles(sourceFolder, "*.sln");
		for (int solutionIndex = 0; solutionIndex < solutionFiles.Length; solutionIndex++)
		{
			string solutionText = "";
			System.Text.Encoding encoding;
			try
			{
				FileUtility.ReadTextFile(solutionFiles[solutionIndex], out solutionText, out encoding);
			}
			catch
			{
				AppUI.DisplayToMessageBoxOrConsole("The file " + solutionFiles[solutionIndex] + " could not be accessed. You'll have to copy and modify this file manually.");
				continue;
			}
			FileUtility.ProcessExportProject(sourceRoot, targetRoot, out string sourceVirtualPath, out string targetVirtualPath);
			// Localhost URLs are remapped only when the source virtual path is longer than one
			// character, so a root path such as / leaves them alone. The first Replace matches the
			// path with backslashes turned into slashes; the second matches it without a trailing
			// slash just before a closing quote. For example, /oldsite/ to /newsite/ rewrites
			// localhost/oldsite/ and then localhost/oldsite" to the new path.
			if (sourceVirtualPath.Length > 1)
			{
				solutionText = solutionText.Replace("localhost" + sourceVirtualPath.Replace("\\", "/"), "localhost" + targetVirtualPath.Replace("\\", "/"));
				solutionText = solutionText.Replace("localhost" + sourceVirtualPath.Replace("\\", "/").TrimEnd('/') + "\"", "localhost" + targetVirtualPath.Replace("\\", "/").TrimEnd('/') + "\"");
			}
			// Renames the project extension only where a closing quote follows it, as in a
			// solution's project lines.
			solutionText = solutionText.Replace(App.VBNETProjectExtension + "\"", App.CSharpProjectExtension + "\"");
			StaticUtilityMethodsBridge.UniversalSubConvertSolutionContents(ref solutionText);
			// Any target other than C# sets the default web-site language to Visual Basic.
			if (App.TargetLanguageDescription == CodeLanguage.CSharpCode)
			{
				solutionText = solutionText.Replace("DefaultWebSiteLanguage = \"Visual Basic\"", "DefaultWebSiteLanguage = \"Visual C#\"");
			}
			else
			{
				solutionText = solutionText.Replace("DefaultWebSiteLanguage = \"Visual C#\"", "DefaultWebSiteLanguage = \"Visual Basic\"");
			}
			solutionText = solutionText.TrimStart();
			try
			{
				string targetFile = targetFolder + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileName(solutionFiles[solutionIndex]);
				if (System.IO.File.Exists(targetFile))
				{
					System.IO.File.SetAttributes(targetFile, System.IO.FileAttributes.Normal);
				}
				FileUtility.WriteTextFile(targetFile, solutionText, encoding);
			}
			catch
			{
				AppUI.DisplayToMessageBoxOrConsole("The file " + solutionFiles[solutionIndex] + " could not be converted. You'll have to copy and modify this file manually.");
				continue;
			}
		}
		string[] projectFiles;
		if (App.SourceLanguageDescription == CodeLanguage.VBCode)
		{
			projectFiles = System.IO.Directory.GetFiles(sourceFolder, "*.vb*proj");
		}
		else
		{
			projectFiles = System.IO.Directory.GetFiles(sourceFolder, "*.cs*proj");
		}
		for (int projectIndex = 0; projectIndex < projectFiles.Length; projectIndex++)
		{
			string projectFileName = System.IO.Path.GetFileName(projectFiles[projectIndex]);
			// Builds the target file name by swapping App.VBNETProjectExtension for
			// App.CSharpProjectExtension, then swapping the .vbdproj and .csdproj pair in the
			// direction the source language sets. For example, with a VB source, Web.vbdproj
			// becomes Web.csdproj.
			projectFileName = StringFunctions.GetReplacedWord(projectFileName, App.VBNETProjectExtension, App.CSharpProjectExtension, false, false, false);
			if (App.SourceLanguageDescription == CodeLanguage.VBCode)
			{
				projectFileName = StringFunctions.GetReplacedWord(projectFileName, ".vbdproj", ".csdproj", false, false, false);
			}
			else
			{
				projectFileName = StringFunctions.GetReplacedWord(projectFileName, ".csdproj", ".vbdproj", false, false, false);
			}
			string targetProjectFile = targetFolder + System.IO.Path.DirectorySeparatorChar + projectFileName;

			// Each project gets fresh empty lists, so nothing carries over between projects; only
			// the converted-file count is used afterwards.
			ProjectConvertor.ConvertProject(sourceFolder, projectFiles[projectIndex], targetFolder, targetProjectFile, true, false, out int filesConverted, out string projectResult, AppUI.EnvIsBatchConversion, new List<string>(), new List<string>(), out int otherCount);

			if (App.CancelRequested)
			{
				return;
			}

			convertedCount = convertedCount + filesConverted;
		}
		string[] subFolders = System.IO.Directory.GetDirectories(sourceFolder);
		for (int folderIndex = 0; folderIndex < subFolders.Length; folderIndex++)
		{
			string subTargetFolder = subFolders[folderIndex].Replace(sourceRoot, targetRoot);
			ConvertSolutionsAndProjects(subFolders[folderIndex], subTargetFolder, sourceRoot, targetRoot, ref convertedCount);
			if (App.CancelRequested)
			{
				return;
			}
		}
	}
}
