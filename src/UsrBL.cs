/*
 * Mirrors a web site folder tree into a target folder and converts it there. Each public method
 * handles one folder and then recurses into every subfolder, mapping each subfolder to its target
 * by putting targetRoot in place of sourceRoot in the path. One pass creates the target folders
 * and can count source lines. Other passes convert App_Code code files in one batch, convert
 * code-behind files, pages and config files while copying the rest, rewrite solution and project
 * files, and strip blank lines from output code files. ConvertWebSiteFiles returns early when a
 * target folder is missing, so the folders have to be created first, and most passes stop once
 * App.Cancelled is set. A modal dialog class collects a source project file and a target folder
 * for adding a project to a group.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// Folder level conversion of web sites, solutions and projects.
/// </summary>
static class WebSiteConverter
{

    /// <summary>
    /// Creates the target folders and counts the source lines of web pages and code files.
    /// </summary>
    internal static void CreateFoldersAndCountLines(string sourceFolder, string targetFolder, string sourceRoot, string targetRoot, ref int webPageLineCount, ref int codeLineCount)
    {

		// Target program sub directory.
        if (!Directory.Exists(targetFolder))
			Directory.CreateDirectory(targetFolder);

        // Line counting is optional, but folder creation above and recursion below run either way,
        // so the target tree is always mirrored.
        if (App.CountLines)
		{
			string[] files = Directory.GetFiles(sourceFolder, "*.*");
			if (files != null && files.Length > 0)
			{
				for (int fileIndex = 0; fileIndex < files.Length; fileIndex++)
				{
                    // A file that WebPageHelper recognises as a web page is counted as a page even
                    // if its name also ends with the code file extension, so no file is counted
                    // twice.
                    bool isWebPage = WebPageHelper.GetWebPageType(files[fileIndex]).Length > 0;
                    bool isCodeFile = false;
					if (isWebPage)
                        isCodeFile = false;
					else
						isCodeFile = StringHelper.EndsWith(files[fileIndex], ProgramSettings.InputProgramFileExtension, false, false);

					if (isWebPage || isCodeFile)
					{
						string text;
						FileUtility.ReadFile(files[fileIndex], out text);
						string[] lines = StringHelper.SplitLines(text);
						int lineCount = 0;
						for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
						{
							// Only non-blank lines whose first non-blank character is not an
							// apostrophe are counted; for example, the lines "Dim x", "" and "  '
							// note" give a count of 1.
							if (lines[lineIndex].Trim().Length > 0 && !QuickString.StartsWith(lines[lineIndex].TrimStart(new char[0]), "'"))
								lineCount++;
						}
						// The two totals are passed by ref through the whole recursion, so after
						// the top-level call they hold the sums for the entire tree.
						if (isWebPage)
							webPageLineCount += lineCount;
						else if (isCodeFile)
							codeLineCount += lineCount;
					}
				}
			}
		}

        string[] subDirectories = Directory.GetDirectories(sourceFolder);
		// Parse all subdirectories
        for (int dirIndex = 0; dirIndex < subDirectories.Length; dirIndex++)
		{
            // For example, with sourceRoot "C:\src" and targetRoot "C:\out", the subfolder
            // "C:\src\images" maps to "C:\out\images".
            string targetSubDirectory = subDirectories[dirIndex].Replace(sourceRoot, targetRoot);
            CreateFoldersAndCountLines(subDirectories[dirIndex], targetSubDirectory, sourceRoot, targetRoot, ref webPageLineCount, ref codeLineCount);
		}
	}

    /// <summary>
    /// Strips blank lines from the converted code files.
    /// </summary>
    internal static void StripUnneededLineBreaks(string folder)
    {
        // Strip code line breaks that are not needed, are just confusing, and hurt readability.
        string[] files = Directory.GetFiles(folder, "*" + ProgramSettings.OutputProgramFileExtension);
        if (files != null && files.Length > 0)
        {
            for (int fileIndex = 0; fileIndex < files.Length; fileIndex++)
            {
                string text;
                System.Text.Encoding encoding;
                // The file's encoding is read along with its text so that the cleaned text can be
                // written back in the same encoding.
                FileUtility.ReadFile(files[fileIndex], out text, out encoding);
                text = LineBreakCleaner.RemoveUnneededLineBreaks(text);
                // Cancellation is checked after cleaning and before writing, so a cancelled file
                // is left as it was on disk.
                if (App.Cancelled)
                    return;
                // Leading line breaks are removed as well, so the rewritten file never starts with
                // an empty line.
                FileUtility.WriteFile(files[fileIndex], text.TrimStart(new char[] { '\n', '\r' }), encoding);
            }
        }

        // Parse all subdirectories and strip code line breaks that are not needed as well
        foreach (string subDirectory in Directory.GetDirectories(folder))
        {
            StripUnneededLineBreaks(subDirectory);
            if (App.Cancelled)
                return;
        }
    }

    /// <summary>
    /// Converts the code files in the App_Code folder and its subfolders.
    /// </summary>
    internal static void ConvertAppCodeFolders(string sourceFolder, string targetFolder, string sourceRoot, string targetRoot, ref int convertedCount, ref bool insideAppCode, List<string> codeFiles, List<string> codeSubfolders)
    {
        // The insideAppCode flag is shared by ref across the recursion, while isAppCodeFolder is
        // true only in the call for the App_Code folder itself, which is the call that later runs
        // the batch conversion.
        bool isAppCodeFolder = false;
        // A path ending in App_Code turns collection on. A path that has no App_Code segment
        // anywhere turns it off. A folder nested under App_Code leaves the flag as it is, so its
        // files are collected too.
        if (StringHelper.EndsWith(sourceFolder, Path.DirectorySeparatorChar + "App_Code", true, false))
        {
            insideAppCode = true;
            isAppCodeFolder = true;
        }
		else if (StringHelper.IndexOf(sourceFolder, Path.DirectorySeparatorChar + "App_Code", 0, true, false) == -1)
			insideAppCode = false;

        if (insideAppCode)
        {
            // Copy the non-code files.
            string[] files = Directory.GetFiles(sourceFolder, "*.*");
            for (int fileIndex = 0; fileIndex < files.Length; fileIndex++)
            {
                string fileName = Path.GetFileName(files[fileIndex]);
                // Non-code files are copied straight to the target; code files are only collected
                // here and are converted later in one batch.
                if (!StringHelper.EndsWith(fileName, ProgramSettings.InputProgramFileExtension, false, false))
                    FileUtility.CopyFile(files[fileIndex], targetFolder + Path.DirectorySeparatorChar + fileName);
            }

			// Source program code files
            string[] folderCodeFiles = Directory.GetFiles(sourceFolder, "*" + ProgramSettings.InputProgramFileExtension);
            if (folderCodeFiles.Length > 0)
            {
                // codeFiles and codeSubfolders stay index-aligned: each file added here gets
                // exactly one entry in the subfolder list.
                codeFiles.AddRange(folderCodeFiles);
                string subfolder = "";
                if (isAppCodeFolder)
                    subfolder = "";
                else
                {
                    // Gives the folder's path relative to App_Code. For example,
                    // "C:\site\App_Code\Data\Sql" finds the separator before APP_CODE, skips 1 + 8
                    // + 1 characters past it, and yields "Data\Sql".
                    int appCodeIndex = QuickString.LastIndexOf(sourceFolder.ToUpper(), Path.DirectorySeparatorChar + "APP_CODE" + Path.DirectorySeparatorChar);
                    if (appCodeIndex > -1)
                        subfolder = sourceFolder.Substring(appCodeIndex + 1 + "App_Code".Length + 1);
                }
                string[] subfolders = new string[folderCodeFiles.Length];
                for (int index = 0; index < subfolders.Length; index++)
                    subfolders[index] = subfolder;
                codeSubfolders.AddRange(subfolders);
            }
        }

        // Subfolders are visited before the batch below runs, so every code file nested anywhere
        // under App_Code is already in the lists when the App_Code call converts them.
        string[] subDirectories = Directory.GetDirectories(sourceFolder);
		// Parse all subdirectories
        for (int dirIndex = 0; dirIndex < subDirectories.Length; dirIndex++)
		{
            string targetSubDirectory = subDirectories[dirIndex].Replace(sourceRoot, targetRoot);
            ConvertAppCodeFolders(subDirectories[dirIndex], targetSubDirectory, sourceRoot, targetRoot, ref convertedCount, ref insideAppCode, codeFiles, codeSubfolders);
            if (App.Cancelled)
                return;
        }

        // If this is the App_Code subdirectory, convert the code files in one batch:
        if (isAppCodeFolder && codeFiles.Count > 0)
        {
			int batchCount;
            bool batchResult;
            // The whole App_Code tree is converted in a single call, with each file's relative
            // subfolder passed alongside it.
            ProjectConverter.ConvertFiles(codeFiles, targetFolder, out batchCount, codeSubfolders, true, out batchResult);
            if (App.Cancelled)
                return;
            // The shared lists are emptied after the batch, so a later App_Code folder in the same
            // walk starts with empty lists.
            codeFiles.Clear();
            codeSubfolders.Clear();
            convertedCount += batchCount;
        }
	}

    /// <summary>
    /// Converts the inline code of a web page file and writes it to the target folder.
    /// </summary>
    private static void ConvertWebPageFile(string sourceFile, string targetFolder)
	{
		System.Text.Encoding encoding; string text = "";
		try
		{
			// If the file cannot be read, a message is shown and the page is neither converted nor
			// written to the target.
			FileUtility.ReadFile(sourceFile, out text, out encoding);
		}
        catch
        {
            AppUI.DisplayToMessageBoxOrConsole("The file " + sourceFile + " could not be accessed. You'll have to copy and modify this file manually.");
            return;
        }
		WebPageHelper.PrepareText(ref text);
		// Inline code is converted only when the page holds code in the input language. When
		// InlineCodeConverter.Convert returns false, the method returns and nothing is written for
		// this page.
		if (ProgramSettings.ProgramTypeFrom == ProgramType.VBCode && WebPageHelper.HasVBInlineCode(text))
		{
			if (!InlineCodeConverter.Convert(ref text)) return;
		}
		else if (ProgramSettings.ProgramTypeFrom == ProgramType.CSharpCode && WebPageHelper.HasCSharpInlineCode(text) && !InlineCodeConverter.Convert(ref text)) return;

        // Pages without inline code in the input language are still written here, after
        // PrepareText has run on them.
        string targetFile = targetFolder + Path.DirectorySeparatorChar + Path.GetFileName(sourceFile);

        try
        {
            // Attributes are reset to Normal before overwriting, so an existing read-only target
            // file can be replaced.
            if (File.Exists(targetFile))
                File.SetAttributes(targetFile, FileAttributes.Normal);
            FileUtility.WriteFile(targetFile, text, encoding);
        }
        catch
        {
            AppUI.DisplayToMessageBoxOrConsole("The file " + sourceFile + " could not be converted. You'll have to copy and modify this file manually.");
            return;
        }
    }

    /// <summary>
    /// Loads the assemblies referenced in the web.config file of the folder.
    /// Returns false if there is no web.config file.
    /// </summary>
    internal static bool LoadWebConfigReferences(string folder)
    {
        string webConfigFile = folder + Path.DirectorySeparatorChar + "web.config";
        if (File.Exists(webConfigFile))
        {
            string text = "";
            FileUtility.ReadFile(webConfigFile, out text);
            ProjectConverter.ReadWebConfig(text);
            try
            {
                int position = -1;
                // The search starts at position + 1 from -1, so the first search begins at index 0
                // and each later one resumes just past the previous match.
                while ((position = StringHelper.IndexOf(text, "add assembly=\"", position + 1, false, false)) > -1)
                {
                    // The searched text ends with the opening quote, so valueStart points at that
                    // quote; the first and last characters of the quoted string are then dropped,
                    // leaving the value between the quotes.
                    int valueStart = position + "add assembly=".Length;
                    string assemblyName = StringHelper.GetQuotedString(text.Substring(valueStart));
                    assemblyName = assemblyName.Substring(1, assemblyName.Length - 2);
                    if (ReferenceManager.IsAssemblyName(assemblyName))
                    {
                        int commaIndex = QuickString.IndexOfChar(assemblyName, ',');
                        // Only names with a comma, in the form "Name, Version=..., ..." and so on,
                        // are handled; a bare name without a comma is skipped.
                        if (commaIndex > -1)
                        {
                            if (ReferenceManager.IsFrameworkAssembly(assemblyName))
                            {
                                // Framework assemblies are only recorded by short name. For
                                // example, "System.Web, Version=..." gives "System.Web". Any other
                                // assembly is loaded through ReferenceManager.Loader.
                                string shortName = assemblyName.Substring(0, commaIndex).TrimEnd(new char[0]);
                                FrameworkReferences.Add(shortName);
                            }
                            else
                                ReferenceManager.Loader.LoadAssembly(assemblyName, false);
                        }
                    }
                }
            }
            catch {}
            // True is returned whenever web.config exists, even if the empty catch above ended the
            // scan early.
            return true;
        }
		return false;
    }

    /// <summary>
    /// Loads the assemblies in the bin folder of the folder.
    /// </summary>
    internal static void LoadBinAssemblies(string folder)
    {
        try
        {
            string binFolder = folder + Path.DirectorySeparatorChar + "bin";
            if (Directory.Exists(binFolder))
            {
                // Each DLL in the bin folder is loaded; any exception, including one for a single
                // DLL, ends the loop silently.
                string[] dllFiles = Directory.GetFiles(binFolder, "*.dll");
                for (int index = 0; index < dllFiles.Length; index++)
                {
                    ReferenceManager.Loader.LoadAssembly(dllFiles[index], false);
                }
            }
        }
		catch {}
    }

	// Copy all non Web source files from the source website subdirectory to the converted website subdirectory, along the way converting any Web source files to the target language.
    /// <summary>
    /// Converts the files of a web site folder and its subfolders.
    /// </summary>
    internal static void ConvertWebSiteFiles(string sourceFolder, string targetFolder, string sourceRoot, string targetRoot)
    {
		// Skip if the target sub directory doesn't exist.
        if (!Directory.Exists(targetFolder)) return;

        // Skip the bin and obj folders
        if (StringHelper.EndsWith(sourceFolder, Path.DirectorySeparatorChar + "bin", true, false) || StringHelper.EndsWith(sourceFolder, Path.DirectorySeparatorChar + "obj", true, false))
			return;

        // The App_Code folder is converted separately.
        if (StringHelper.EndsWith(sourceFolder, Path.DirectorySeparatorChar + "App_Code", true, false)) return;

        // The files in this folder are handled in two passes: first the code-behind files are
        // collected and converted as a batch, then every remaining entry is converted or copied
        // with progress shown.
        string[] files = Directory.GetFiles(sourceFolder, "*.*");
		if (files != null && files.Length > 0)
		{
			// Collect the code-behind files and register the web controls declared in their pages
            List<string> codeBehindFiles = new List<string>();
            List<string> codeBehindSubfolders = new List<string>();
            for (int fileIndex = 0; fileIndex < files.Length; fileIndex++)
            {
                // A special-case file is blanked instead of removed, so the array keeps its length
                // for the progress count while the second pass skips the empty entry.
                if (ProjectConverter.IsSpecialCaseFile(files[fileIndex]))
                    files[fileIndex] = "";
                else if (StringHelper.EndsWith(files[fileIndex], ProgramSettings.InputProgramFileExtension, false, false))
				{
					codeBehindFiles.Add(files[fileIndex]);
                    codeBehindSubfolders.Add("");
                    // The page is found by stripping the code extension, for example
                    // "Default.aspx.vb" gives "Default.aspx". Its Inherits attribute names the
                    // page class that its controls are registered under.
                    string pageFile = files[fileIndex].Substring(0, files[fileIndex].Length - ProgramSettings.InputProgramFileExtension.Length);
                    if (File.Exists(pageFile))
					{
						string pageText;
						FileUtility.ReadFile(pageFile, out pageText);
                        int inheritsIndex = QuickString.IndexOf(pageText, "Inherits=\"");
						if (inheritsIndex > -1)
						{
                            // The quote found from inheritsIndex is the one that ends
                            // "Inherits=\"", so the class name lies between it and the next quote.
                            int openQuote = QuickString.IndexOf(pageText, "\"", inheritsIndex);
                            int closeQuote = QuickString.IndexOf(pageText, "\"", openQuote + 1);
							if (closeQuote > -1)
							{
                                string pageClass = pageText.Substring(openQuote + 1, closeQuote - openQuote - 1).Trim();
                                int tagIndex = -1;
                                while ((tagIndex = QuickString.IndexOf(pageText, "<asp:", tagIndex + 1)) > -1)
								{
                                    // 5 is the length of "<asp:", so tagNameStart is the first
                                    // character of the control's tag name.
                                    int tagNameStart = tagIndex + 5;
                                    string tagName = HtmlTagParser.GetTagName(pageText.Substring(tagNameStart));
									if (tagName.Length > 0)
									{
                                        string controlType = "";
										// A dotted tag name is taken as a full type name; any
										// other name is prefixed, so "<asp:Button id=\"btnSave\""
										// registers btnSave under the page class with type
										// System.Web.UI.WebControls.Button.
										if (QuickString.IndexOfChar(tagName, '.') > -1)
                                            controlType = tagName;
										else
                                            controlType = "System.Web.UI.WebControls." + tagName;
                                        int idIndex = StringHelper.FindAttribute(pageText, "id=\"", tagNameStart + tagName.Length, false, false);
                                        // Only an id inside this tag is its own: before the first '>'
                                        // outside quotes that does not close a "<%" block.
                                        int tagEnd = StringFunctions.IndexOfInCode(pageText, '>', tagNameStart);
                                        // A '>' preceded by '%' closes a "<%" block, so the search
                                        // moves on to the next '>' until the real end of the tag
                                        // is found.
                                        while (tagEnd > 0 && pageText[tagEnd - 1] == '%')
                                            tagEnd = StringFunctions.IndexOfInCode(pageText, '>', tagEnd + 1);
                                        // If no tag end is found, an id found anywhere after the
                                        // tag name is still accepted.
                                        if (idIndex > -1 && (tagEnd == -1 || idIndex < tagEnd))
                                        {
                                            int idOpenQuote = QuickString.IndexOf(pageText, "\"", idIndex);
                                            int idCloseQuote = QuickString.IndexOf(pageText, "\"", idOpenQuote + 1);
                                            if (idCloseQuote > -1)
                                            {
                                                string controlId = pageText.Substring(idOpenQuote + 1, idCloseQuote - idOpenQuote - 1).Trim();
                                                WebControlRegistry.Register(controlId, pageClass, controlType);
                                            }
                                        }
									}
								}
							}
						}
					}
				}
			}

            // Convert all the code-behind files at once:
            if (codeBehindFiles.Count > 0)
            {
                int convertedCount;
                bool batchResult;
                // Code-behind files are converted before the pages in this folder, and their
                // subfolder entries are all empty because they belong to this folder itself.
                ProjectConverter.ConvertFiles(codeBehindFiles, targetFolder, out convertedCount, codeBehindSubfolders, true, out batchResult);
                if (App.Cancelled)
                    return;
            }

			try
			{
				// Progress covers every entry, blanked ones included, and the finally block ends
				// it even when a file throws or a continue skips ahead.
				AppUI.MainForm.StartProgress(files.Length);
                for (int index = 0; index < files.Length; index++)
                {
                    AppUI.MainForm.ShowProgress(files[index], index + 1);
					if (files[index].Length > 0)
					{
                        if (WebPageHelper.GetWebPageType(files[index]).Length > 0)
                        {
                            ConvertWebPageFile(files[index], targetFolder);
                        }
                        else
						{
							// Only .config and .webinfo files are rewritten here; other non-page
							// files fall through to the copy branch below.
							if (StringHelper.EndsWith(files[index], ".config", true, false) || StringHelper.EndsWith(files[index], ".webinfo", true, false))
							{
                                string text = "";
                                System.Text.Encoding encoding;
                                try
                                {
									FileUtility.ReadFile(files[index], out text, out encoding);
                                }
                                catch
                                {
                                    AppUI.DisplayToMessageBoxOrConsole("The file " + files[index] + " could not be accessed. You'll have to copy and modify this file manually.");
                                    continue;
                                }
								// web.config goes to ProjectConverter.ConvertWebConfig and other
								// .config files go to ConfigConverter. The check on the separator
								// means a name such as "myweb.config" does not count as
								// web.config.
								if (StringHelper.EndsWith(files[index], Path.DirectorySeparatorChar + "web.config", true, false))
									ProjectConverter.ConvertWebConfig(ref text);
								else if (StringHelper.EndsWith(files[index], ".config", true, false))
									ConfigConverter.ConvertConfig(ref text);
								else if (StringHelper.EndsWith(files[index], ".webinfo", true, false))
								{
									string webInfoResult;
								    // files[index] is passed by ref, so any change ConvertWebInfo
								    // makes to it also changes the target name written below and
								    // the file named in error messages.
								    ConfigConverter.ConvertWebInfo(ref text, out webInfoResult, ref files[index], sourceFolder, targetFolder);
								}
                                string targetFile = targetFolder + Path.DirectorySeparatorChar + Path.GetFileName(files[index]);
                                try
                                {
                                    if (File.Exists(targetFile))
                                        File.SetAttributes(targetFile, FileAttributes.Normal);
                                    FileUtility.WriteFile(targetFile, text, encoding);
                                }
                                catch
                                {
                                    AppUI.DisplayToMessageBoxOrConsole("The file " + files[index] + " could not be converted. You'll have to copy and modify this file manually.");
                                    continue;
                                }
							}
							else
							{
								// Project files are converted seperately
                                if (!StringHelper.EndsWith(files[index], ".sln", true, false) && !StringHelper.EndsWith(files[index], ProgramSettings.InputProgramFileExtension, true, false) && !StringHelper.EndsWith(files[index], ".user", true, false) && !StringHelper.EndsWith(files[index], ProgramSettings.InputProgramProjectFileExtension, true, false) && !StringHelper.EndsWith(files[index], ".vbdproj", true, false) && !StringHelper.EndsWith(files[index], ".csdproj", true, false))
                                    FileUtility.CopyFile(files[index], targetFolder + Path.DirectorySeparatorChar + Path.GetFileName(files[index]));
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

        // Subfolders are visited only after this folder's files, and the walk stops between
        // subfolders once the user cancels.
        string[] subDirectories = Directory.GetDirectories(sourceFolder);
		// Parse all subdirectories
        for (int dirIndex = 0; dirIndex < subDirectories.Length; dirIndex++)
		{
            string targetSubDirectory = subDirectories[dirIndex].Replace(sourceRoot, targetRoot);
            ConvertWebSiteFiles(subDirectories[dirIndex], targetSubDirectory, sourceRoot, targetRoot);
            if (App.Cancelled)
                return;
        }
    }

    /// <summary>
    /// Converts the solution and project files of a folder and its subfolders.
    /// </summary>
    internal static void ConvertSolutionsAndProjects(string sourceFolder, string targetFolder, string sourceRoot, string targetRoot, ref int convertedCount)
    {
        // Each solution file is rewritten as text: the virtual paths after localhost, the project
        // file extensions, and the default web site language are changed.
        string[] solutionFiles = Directory.GetFiles(sourceFolder, "*.sln");
		for (int fileIndex = 0; fileIndex < solutionFiles.Length; fileIndex++)
		{
			string text = "";
			System.Text.Encoding encoding;
		    try
		    {
				FileUtility.ReadFile(solutionFiles[fileIndex], out text, out encoding);
            }
            catch
            {
                AppUI.DisplayToMessageBoxOrConsole("The file " + solutionFiles[fileIndex] + " could not be accessed. You'll have to copy and modify this file manually.");
                continue;
            }
			string sourceVirtualPath, targetVirtualPath;
            FileUtility.GetVirtualPaths(sourceRoot, targetRoot, out sourceVirtualPath, out targetVirtualPath);
			// The rewrite runs only when the virtual path is longer than one character. For
			// example, "\MySite\" becomes "/MySite/", and the second Replace also covers the form
			// without a trailing slash that is followed by a quote.
			if (sourceVirtualPath.Length > 1)
			{
				text = text.Replace("localhost" + sourceVirtualPath.Replace("\\", "/"), "localhost" + targetVirtualPath.Replace("\\", "/"));
				text = text.Replace("localhost" + sourceVirtualPath.Replace("\\", "/").TrimEnd(new char[]{'/'}) + "\"", "localhost" + targetVirtualPath.Replace("\\", "/").TrimEnd(new char[]{'/'}) + "\"");
			}
            // Only extensions directly followed by a quote are replaced, which matches project
            // paths written as quoted values in the solution text.
            text = text.Replace(ProgramSettings.InputProgramProjectFileExtension + "\"", ProgramSettings.OutputProgramProjectFileExtension + "\"");
            ConfigConverter.ConvertSolution(ref text);
			if (ProgramSettings.ProgramTypeTo == ProgramType.CSharpCode)
                text = text.Replace("DefaultWebSiteLanguage = \"Visual Basic\"", "DefaultWebSiteLanguage = \"Visual C#\"");
			else
                text = text.Replace("DefaultWebSiteLanguage = \"Visual C#\"", "DefaultWebSiteLanguage = \"Visual Basic\"");
            // TrimStart with an empty array removes leading white space.
            text = text.TrimStart(new char[0]);
			string targetFile = targetFolder + Path.DirectorySeparatorChar + Path.GetFileName(solutionFiles[fileIndex]);
            try
            {
                if (File.Exists(targetFile))
                    File.SetAttributes(targetFile, FileAttributes.Normal);
                FileUtility.WriteFile(targetFile, text, encoding);
            }
            catch
            {
                AppUI.DisplayToMessageBoxOrConsole("The file " + solutionFiles[fileIndex] + " could not be converted. You'll have to copy and modify this file manually.");
            }
		}

        string[] projectFiles = null;
        // The wildcard in the middle of the pattern also matches project extensions with extra
        // letters, such as ".vbdproj" and ".csdproj", which are renamed below.
        if (ProgramSettings.ProgramTypeFrom == ProgramType.VBCode)
            projectFiles = Directory.GetFiles(sourceFolder, "*.vb*proj");
        else
            projectFiles = Directory.GetFiles(sourceFolder, "*.cs*proj");
		for (int projectIndex = 0; projectIndex < projectFiles.Length; projectIndex++)
		{
            string projectFileName = Path.GetFileName(projectFiles[projectIndex]);
            projectFileName = StringHelper.ReplaceText(projectFileName, ProgramSettings.InputProgramProjectFileExtension, ProgramSettings.OutputProgramProjectFileExtension, false, false, false);
            if (ProgramSettings.ProgramTypeFrom == ProgramType.VBCode)
                projectFileName = StringHelper.ReplaceText(projectFileName, ".vbdproj", ".csdproj", false, false, false);
            else
                projectFileName = StringHelper.ReplaceText(projectFileName, ".csdproj", ".vbdproj", false, false, false);
            string targetProject = targetFolder + Path.DirectorySeparatorChar + projectFileName;
            int projectCount;
			string projectResult;
            bool projectFlag;
            // Each project is converted on its own with fresh empty lists, and the count it
            // returns is added to the running total shared through the recursion.
            ProjectConverter.ConvertProject(sourceFolder, projectFiles[projectIndex], targetFolder, targetProject, true, false, out projectCount, out projectResult, AppUI.ConversionOptions, new List<string>(), new List<string>(), out projectFlag);
            if (App.Cancelled)
                return;
            convertedCount += projectCount;
        }

        string[] subDirectories = Directory.GetDirectories(sourceFolder);
		// Parse all subdirectories
        for (int dirIndex = 0; dirIndex < subDirectories.Length; dirIndex++)
		{
            string targetSubDirectory = subDirectories[dirIndex].Replace(sourceRoot, targetRoot);
            ConvertSolutionsAndProjects(subDirectories[dirIndex], targetSubDirectory, sourceRoot, targetRoot, ref convertedCount);
            if (App.Cancelled)
                return;
        }
	}


}
/// <summary>
/// The frmAddProjectToGroup class.
/// </summary>
class AddProjectToGroupForm : Form
{
	/// <summary>
	/// Filled in by cmdOK_Click only after all checks pass; the constructor reads these fields
	/// after the modal dialog closes.
	/// </summary>
	private bool isAccepted = false;
	private string projectGroupName = "";
	private string selectedSourceProjectFile = "";
	private string selectedTargetDirectory = "";
	private Button cmdCancel;
	private Button cmdOK;
	private Button cmdSourceProjectFile;
	private Button cmdTargetDirectory;
	private System.Windows.Forms.Label lblTargetProjects;
	private TextBox txtTargetProjectDirectory;
	private TextBox txtSourceProjectFile;
	private System.Windows.Forms.Label lblSourceProjects;
	private System.ComponentModel.Container components = null;

	// Use this for adding a project to a new or existing project group.
	/// <summary>
	/// Shows the dialog and returns the selected source project file and target folder.
	/// </summary>
	internal AddProjectToGroupForm(Form
                owner, string projectGroup, out bool
                accepted, out string sourceProjectFile, out string targetDirectory)
	{
		// The labels are set after InitializeComponent so that they override its default text. Any
		// ProgramType not listed in the switches keeps that default.
		InitializeComponent();
		projectGroupName = projectGroup;
		switch (ProgramSettings.ProgramTypeFrom)
		{
            case ProgramType.VBCode:
                lblSourceProjects.Text = "&Original VB project file:";
			break;
                        case ProgramType.CSharpCode:
                            lblSourceProjects.Text = "&Original C# project file:";
			break;
		}
		switch (ProgramSettings.ProgramTypeTo)
		{
            case ProgramType.VBCode:
				lblTargetProjects.Text = "&Converted VB project folder:";
			break;
            case ProgramType.CSharpCode:
				lblTargetProjects.Text = "&Converted C# project folder:";
			break;
            case ProgramType.CPlusCode:
				lblTargetProjects.Text = "&Converted C++ file folder:";
			break;
            case ProgramType.JavaCode:
				lblTargetProjects.Text = "&Converted Java file folder:";
			break;
		}
		txtSourceProjectFile.Focus();
		// ShowDialog blocks inside the constructor, so the out parameters are set only after the
		// user closes the dialog.
		ShowDialog(
        owner);
		accepted = isAccepted;
		// Cancel, the Escape key (through CancelButton) and the window's close box all leave
		// isAccepted false, and in each case both outputs are returned as empty strings.
		if (isAccepted)
		{
			sourceProjectFile = selectedSourceProjectFile;
			targetDirectory = selectedTargetDirectory;
		}
		else
		{
			sourceProjectFile = "";
			targetDirectory = "";
		}
	}

	/// <summary>
	/// Disposes the components.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		// Standard Windows Forms disposal: the container is released only on an explicit Dispose,
		// not during finalization.
		if (disposing && components != null)
			components.Dispose();
		base.Dispose(disposing);
	}

	/// <summary>
	/// Creates the controls of the dialog.
	/// </summary>
	private void InitializeComponent()
	{
		this.cmdCancel = new Button();
		this.cmdOK = new Button();
		this.cmdSourceProjectFile = new Button();
		this.cmdTargetDirectory = new Button();
		this.lblTargetProjects = new System.Windows.Forms.Label();
		this.txtTargetProjectDirectory = new TextBox();
		this.txtSourceProjectFile = new TextBox();
		this.lblSourceProjects = new System.Windows.Forms.Label();
		this.SuspendLayout();
		// 
		// cmdCancel
		// 
		this.cmdCancel.Location = new System.Drawing.Point(422, 101);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(75, 23);
		this.cmdCancel.TabIndex = 7;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
		// 
		// cmdOK
		// 
		this.cmdOK.Location = new System.Drawing.Point(342, 101);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(75, 23);
		this.cmdOK.TabIndex = 6;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		// 
		// cmdSourceProjectFile
		// 
		this.cmdSourceProjectFile.Anchor = AnchorStyles.None;
		this.cmdSourceProjectFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.cmdSourceProjectFile.Location = new System.Drawing.Point(473, 22);
		this.cmdSourceProjectFile.Name = "cmdSourceProjectFile";
		this.cmdSourceProjectFile.Size = new System.Drawing.Size(24, 22);
		this.cmdSourceProjectFile.TabIndex = 2;
		this.cmdSourceProjectFile.Text = "...";
		this.cmdSourceProjectFile.UseVisualStyleBackColor = true;
		this.cmdSourceProjectFile.Click += new System.EventHandler(this.cmdSourceProjectFile_Click);
		// 
		// cmdTargetDirectory
		// 
		this.cmdTargetDirectory.Anchor = AnchorStyles.None;
		this.cmdTargetDirectory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.cmdTargetDirectory.Location = new System.Drawing.Point(473, 66);
		this.cmdTargetDirectory.Name = "cmdTargetDirectory";
		this.cmdTargetDirectory.Size = new System.Drawing.Size(24, 22);
		this.cmdTargetDirectory.TabIndex = 5;
		this.cmdTargetDirectory.Text = "...";
		this.cmdTargetDirectory.UseVisualStyleBackColor = true;
		this.cmdTargetDirectory.Click += new System.EventHandler(this.cmdTargetDirectory_Click);
		// 
		// lblTargetProjects
		// 
		this.lblTargetProjects.Location = new System.Drawing.Point(9, 52);
		this.lblTargetProjects.Name = "lblTargetProjects";
		this.lblTargetProjects.Size = new System.Drawing.Size(432, 16);
		this.lblTargetProjects.TabIndex = 3;
		this.lblTargetProjects.Text = "&Converted project folder:";
		// 
		// txtTargetProjectDirectory
		// 
		this.txtTargetProjectDirectory.Location = new System.Drawing.Point(9, 68);
		this.txtTargetProjectDirectory.Name = "txtTargetProjectDirectory";
		this.txtTargetProjectDirectory.Size = new System.Drawing.Size(458, 20);
		this.txtTargetProjectDirectory.TabIndex = 4;
		// 
		// txtSourceProjectFile
		// 
		this.txtSourceProjectFile.Location = new System.Drawing.Point(9, 24);
		this.txtSourceProjectFile.Name = "txtSourceProjectFile";
		this.txtSourceProjectFile.Size = new System.Drawing.Size(458, 20);
		this.txtSourceProjectFile.TabIndex = 1;
		// 
		// lblSourceProjects
		// 
		this.lblSourceProjects.Location = new System.Drawing.Point(9, 8);
		this.lblSourceProjects.Name = "lblSourceProjects";
		this.lblSourceProjects.Size = new System.Drawing.Size(432, 16);
		this.lblSourceProjects.TabIndex = 0;
		this.lblSourceProjects.Text = "&Original project file:";
		// 
		// frmAddProjectToGroup
		// 
		this.AcceptButton = this.cmdOK;
		this.AutoScaleMode = AutoScaleMode.None;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(506, 132);
		this.Controls.Add(this.cmdSourceProjectFile);
		this.Controls.Add(this.cmdTargetDirectory);
		this.Controls.Add(this.lblTargetProjects);
		this.Controls.Add(this.txtTargetProjectDirectory);
		this.Controls.Add(this.txtSourceProjectFile);
		this.Controls.Add(this.lblSourceProjects);
		this.Controls.Add(this.cmdOK);
		this.Controls.Add(this.cmdCancel);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmAddProjectToGroup";
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "Add Project";
		this.ResumeLayout(false);
		this.PerformLayout();

	}

	/// <summary>
	/// Closes the dialog without a selection.
	/// </summary>
	private void cmdCancel_Click(object sender, System.EventArgs e)
	{
		this.Close();
	}

	/// <summary>
	/// Validates the selection and closes the dialog.
	/// </summary>
	private void cmdOK_Click(object sender, System.EventArgs e)
	{
		// The checks run in order: non-empty path, not already in the group, file exists, valid
		// target folder. Each failure puts focus back on a field and keeps the dialog open.
		string sourceProject = txtSourceProjectFile.Text.Trim();
		if (sourceProject.Length == 0)
		{
			AppUI.DisplayMessageBox(this, "Select a source project.");
			txtSourceProjectFile.Focus(); return;
		}
        // Make sure the project file is not already in this project group
        if (projectGroupName.Length > 0 && TorbeLio.ProjectGroupContainsProjectFile(projectGroupName, sourceProject))
        {
            AppUI.DisplayMessageBox(this, "This source project is already in the project group " + projectGroupName);
            txtSourceProjectFile.Focus(); return;
        }
		if (!File.Exists(sourceProject))
		{
			AppUI.DisplayMessageBox(this, "The source project specified does not exist.");
			txtSourceProjectFile.Focus(); return;
		}
        string sourceDirectory = Path.GetDirectoryName(sourceProject);
		string targetDir = txtTargetProjectDirectory.Text.Trim();
		// The target folder is checked against the source project's folder, and focus moves to the
		// browse button when the check fails.
		if (!FileUtility.ValidateTargetDirectory(targetDir, sourceDirectory))
		{
			cmdTargetDirectory.Focus(); return;
		}

		// The selection is stored before Close, so the constructor can copy it into its out
		// parameters once ShowDialog returns.
		isAccepted = true;
		selectedSourceProjectFile = sourceProject;
		selectedTargetDirectory = targetDir;
		this.Close();
	}

	/// <summary>
	/// Lets the user pick the source project file.
	/// </summary>
	private void cmdSourceProjectFile_Click(object sender, System.EventArgs e)
	{
        string initialDirectory, initialFile;
        string currentText = txtSourceProjectFile.Text.Trim();
		// An existing file in the box is reused as the initial file. Otherwise an existing folder
		// in the box, then the last project folder, becomes the starting folder, and the fallback
		// is an empty string.
		if (currentText.Length > 0 && File.Exists(currentText))
		{
            initialFile = currentText;
            initialDirectory = "";
		}
		else
		{
            initialFile = "";
			if (currentText.Length > 0 && Directory.Exists(currentText))
                initialDirectory = currentText;
			else if (RecentFolders.LastProjectFolder.Length > 0 && Directory.Exists(RecentFolders.LastProjectFolder))
                initialDirectory = RecentFolders.LastProjectFolder;
			else
                initialDirectory = "";
		}
        string filter = "";
        // The filter pattern has a wildcard in the middle, so project files with longer extensions
        // in the same language family are listed as well.
        if (ProgramSettings.ProgramTypeFrom == ProgramType.VBCode)
            filter = "Source Project Files (*.vbproj)|*.vb*proj";
        else
            filter = "C# Project Files (*.csproj)|*.cs*proj";
        string selectedFile = AppUI.OpenFileSelected("Select the " + ProgramSettings.HumanReadableProgramTypeFrom + " Project File", filter, ProgramSettings.InputProgramProjectFileExtension, initialDirectory, initialFile, this);
		if (selectedFile.Length > 0)
		{
			txtSourceProjectFile.Text = selectedFile;
			// The chosen file's folder is remembered so that the next browse starts there.
			RecentFolders.LastProjectFolder = Path.GetDirectoryName(selectedFile);
		}
	}

	/// <summary>
	/// Lets the user pick the folder for the converted project.
	/// </summary>
	private void cmdTargetDirectory_Click(object sender, System.EventArgs e)
	{
		string initialDirectory = "";
        // An existing folder typed in the box takes priority over the last remembered target
        // folder.
        if (Directory.Exists(txtTargetProjectDirectory.Text.Trim()))
            initialDirectory = txtTargetProjectDirectory.Text.Trim();
        else if (RecentFolders.LastTargetFolder.Length > 0 && Directory.Exists(RecentFolders.LastTargetFolder))
            initialDirectory = RecentFolders.LastTargetFolder;
		string selectedFolder = AppUI.FolderSelected("Select the Location for the Converted Project", initialDirectory, true, this);
		if (selectedFolder.Length > 0)
		{
			txtTargetProjectDirectory.Text = selectedFolder;
			RecentFolders.LastTargetFolder = selectedFolder;
		}
	}
}
