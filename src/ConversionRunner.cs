/*
 * Runs conversions of a project, solution, folder or single file, driven either by command-line
 * arguments or by paths already held in fields of AppUI.MainForm, and opens or lists files for
 * viewing. ProcessCommandLine writes the source and target paths into those form fields and then
 * calls ConvertProject, ConvertSolution or ConvertFolder, which read them back, so the fields must
 * be set before each call. Each converter checks that the source exists and passes the target to
 * _g301._g318, then repeats the same reset calls before converting. Results go to the console or
 * to message boxes, chosen by one AppUI flag. Each converter's finally block clears the App flag
 * that marks a cancelled run and restores the form flag it cleared at the start.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

internal static class ConversionRunner
{
	internal static void OpenFile(string filePath)
	{
		// An empty path is ignored without any message; only a non-empty path that does not exist
		// is reported.
		if (filePath.Length > 0)
		{
			if (File.Exists(filePath))
			{
				// The path is handed to Process.Start unchanged.
				Process.Start(filePath);
			}
			else
			{
				AppUI.DisplayMessageBox("The file " + filePath + " could not be found.");
			}
		}
	}

	internal static void ShowSourceFileList(string path, bool isFile)
	{
		if (isFile)
		{
			if (File.Exists(path))
			{
				_g984.Add();
				// For a file, the listing covers every matching file in the folder that contains
				// it, not just the file itself.
				string folder = Path.GetDirectoryName(path);
				List<string> files = new List<string>();
				// Both branches fill the same kind of list from a "*" pattern built on
				// _g1888._g1896, pass it with the folder to _g39._g49, and then hand it to a new
				// _g347 owned by the main form.
				_g301._g308(folder, "*" + _g1888._g1896, files);
				_g39._g49(folder, files);
				new _g347(AppUI.MainForm, files);
				// _g984.Add and _g984.Remove bracket the work and are called in pairs.
				_g984.Remove();
			}
			else
			{
				AppUI.DisplayMessageBox("The file " + path + " could not be found.");
			}
		}
		else
		{
			if (Directory.Exists(path))
			{
				_g984.Add();
				List<string> files = new List<string>();
				_g301._g308(path, "*" + _g1888._g1896, files);
				_g39._g49(path, files);
				new _g347(AppUI.MainForm, files);
				_g984.Remove();
			}
			else
			{
				AppUI.DisplayMessageBox("The folder " + path + " could not be found.");
			}
		}
	}

	internal static void ProcessCommandLine(string[] arguments, List<string> results, List<string> additionalResults, bool hasExtraArgument)
	{
		// When hasExtraArgument is set, the last argument is left out of the count: three
		// arguments with the flag set count as two.
		int argumentCount;
		if (hasExtraArgument)
		{
			argumentCount = arguments.Length - 1;
		}
		else
		{
			argumentCount = arguments.Length;
		}
		if (argumentCount == 2)
		{
			// Extension tests come before the existence tests, so a path with the project
			// extension or ".sln" is routed by its name even if it is missing; the converter then
			// reports it as not found.
			if (_g1238._g1251(arguments[0].Trim(), _g1888._g1897, false, false))
			{
				string sourcePath = Path.GetFullPath(arguments[0].Trim());
				string targetPath = Path.GetFullPath(arguments[1].Trim());
				AppUI.MainForm.Copyright_LorriVik_g380 = sourcePath;
				AppUI.MainForm._g382 = targetPath;
				ConvertProject(results, additionalResults, false);
			}
			else if (_g1238._g1251(arguments[0].Trim(), ".sln", false, false))
			{
				string sourcePath = Path.GetFullPath(arguments[0].Trim());
				string targetPath = Path.GetFullPath(arguments[1].Trim());
				AppUI.MainForm.Copyright_LorriVik_g380 = sourcePath;
				AppUI.MainForm._g382 = targetPath;
				ConvertSolution(results, additionalResults);
			}
			else if (Directory.Exists(arguments[0].Trim()))
			{
				string sourcePath = Path.GetFullPath(arguments[0].Trim());
				string targetPath = Path.GetFullPath(arguments[1].Trim());
				AppUI.MainForm._g381 = sourcePath;
				AppUI.MainForm._g382 = targetPath;
				// These locals only satisfy the ref parameters; the folders ConvertFolder writes
				// back are not used here.
				string sourceFolder = "";
				string targetFolder = "";
				ConvertFolder(ref sourceFolder, ref targetFolder);
			}
			else if (File.Exists(arguments[0].Trim()))
			{
				string sourcePath = Path.GetFullPath(arguments[0].Trim());
				string targetPath = Path.GetFullPath(arguments[1].Trim());
				// Single-file path: the source file's folder is stored first, the contents go into
				// _g388, the conversion call runs, and _g389 is written to the target path.
				Copyright_LorriVik_g145._g147 = Path.GetDirectoryName(sourcePath);
				string fileContents;
				_g301._g303(sourcePath, out fileContents);
				AppUI.MainForm._g388 = fileContents;
				_g744.Copyright_LorriVik_g745(false);
				_g301._g311(targetPath, AppUI.MainForm._g389);
			}
		}
		else if (argumentCount == 1)
		{
			string argument = arguments[0].Trim();
			// With one argument, a project path is stored and the console flag is cleared, so a
			// later conversion reports through the window. Any other argument is taken as a
			// project group name. Argument counts other than one or two do nothing.
			if (_g1228._g1233(argument, _g1888._g1897))
			{
				AppUI.MainForm.Copyright_LorriVik_g380 = Path.GetFullPath(argument);
				AppUI.Copyright_LorriVik_g955 = false;
			}
			else
			{
				string projectGroup = argument;
				if (TorbeLio.ProjectGroupExists(projectGroup))
				{
					_g744._g746(projectGroup, new List<string>(), new List<string>());
				}
				else
				{
					AppUI.DisplayMessageBox("The project group specified does not exist.");
				}
			}
		}
	}

	internal static void ConvertProject(List<string> results, List<string> additionalResults, bool partOfBatch)
	{
		string projectPath = AppUI.MainForm.Copyright_LorriVik_g380;
		string targetFolder = AppUI.MainForm._g382;
		// Each failure is reported on the console in console mode; otherwise a message box is
		// shown, followed by _g377.
		if (projectPath.Length == 0)
		{
			if (AppUI.Copyright_LorriVik_g955)
			{
				Console.WriteLine("A " + _g1888._g1899 + " project was not specified.");
			}
			else
			{
				AppUI.DisplayMessageBox("Select a " + _g1888._g1899 + " project to convert.");
				AppUI.MainForm._g377();
			}
		}
		else if (!File.Exists(projectPath))
		{
			if (AppUI.Copyright_LorriVik_g955)
			{
				Console.WriteLine("The " + _g1888._g1899 + " project specified could not be found.  The project specified was " + projectPath + ".");
			}
			else
			{
				AppUI.DisplayMessageBox("The " + _g1888._g1899 + " project specified does not exist.");
				AppUI.MainForm._g377();
			}
		}
		else
		{
			FileInfo projectFile = new FileInfo(projectPath);
			string sourceFolder = projectFile.DirectoryName;
			// The target file name is the source project's name passed through _g1238._g1271 with
			// the two project extensions, then through it again with the ".csdproj" and ".vbdproj"
			// pair in the order set by the target language.
			string targetProjectName = _g1238._g1271(projectFile.Name, _g1888._g1897, _g1888._g1898, false, false, false);
			if (_g1888._g1892 == Copyright_LorriVik_g1315.VBCode)
			{
				targetProjectName = _g1238._g1271(targetProjectName, ".csdproj", ".vbdproj", false, false, false);
			}
			else
			{
				targetProjectName = _g1238._g1271(targetProjectName, ".vbdproj", ".csdproj", false, false, false);
			}
			// The converted project is written directly into the target folder under that name.
			string targetProjectPath = targetFolder + Path.DirectorySeparatorChar + targetProjectName;
			// When _g301._g318 rejects the target and source folders, nothing is converted and
			// only _g379 is called.
			if (_g301._g318(targetFolder, sourceFolder))
			{
				// The overwrite prompt is shown only for a single interactive run; batch and
				// console runs overwrite without asking. Declining returns before any state is
				// changed.
				if (File.Exists(targetProjectPath) && !partOfBatch && !AppUI.Copyright_LorriVik_g955)
				{
					if (AppUI._g961(AppUI.MainForm, "The converted " + _g1888._g1894 + " project has already been written to the target directory. Overwrite these files with a new conversion?", true))
					{
						AppUI.DoEvents();
					}
					else
					{
						return;
					}
				}
				if (!AppUI.Copyright_LorriVik_g955)
				{
					// The form flag is cleared before the try block so that the finally block
					// always sets it back, even when a call inside throws.
					AppUI.MainForm._g354 = false;
				}
				try
				{
					results.Clear();
					additionalResults.Clear();
					// Results and shared state are reset before each run so that output from an
					// earlier conversion does not carry over.
					AppUI.MainForm._g391();
					AppUI.MainForm._g368 = false;
					Copyright_LorriVik_g1820.Copyright_LorriVik_g490();
					_g2001.Copyright_LorriVik_g2020();
					_g521.Copyright_LorriVik_g535();
					int startTicks;
					string launchPath = "";
					int convertedLines;
					// Batch and console runs are both passed as the same flag. The call returns
					// the line count, an optional launch path, and the start tick count used for
					// the elapsed time.
					_g2001._g2024(sourceFolder, projectPath, targetFolder, targetProjectPath, false, false, out convertedLines, out launchPath, partOfBatch || AppUI.Copyright_LorriVik_g955, results, additionalResults, out startTicks);
					if (App.Copyright_LorriVik_g15)
					{
						AppUI.DisplayMessageBox("The project conversion was cancelled.");
					}
					else if (convertedLines > 0)
					{
						// Console mode prints the summary only outside a batch; a batch run in
						// console mode takes the else branch.
						if (AppUI.Copyright_LorriVik_g955 && !partOfBatch)
						{
							Console.WriteLine(_g521._g549);
							AppUI.Copyright_LorriVik_g960();
						}
						else
						{
							AppUI.MainForm._g368 = true;
							// The launch target is the path returned by the conversion when it is
							// non-empty, otherwise the converted project file.
							if (launchPath.Length > 0)
							{
								AppUI.MainForm._g392(launchPath, "Launch converted project");
							}
							else
							{
								AppUI.MainForm._g392(targetProjectPath, "Launch converted project");
							}
							if (!partOfBatch)
							{
								AppUI.MainForm._g374();
								// TickCount is in milliseconds and the division is an integer
								// division, so 4,500 ms is reported as 4 seconds.
								int elapsedSeconds = (Environment.TickCount - startTicks) / 1000;
								AppUI.DisplayToMessageBoxOrConsole("The conversion to " + _g1888._g1894 + " is complete: " + App.ProductName + " converted " + convertedLines.ToString() + " lines in " + elapsedSeconds.ToString() + " seconds.");
							}
						}
					}
					else
					{
						AppUI.DisplayToMessageBoxOrConsole("No lines of code were converted.");
					}
				}
				finally
				{
					App.Copyright_LorriVik_g15 = false;
					if (!AppUI.Copyright_LorriVik_g955)
					{
						AppUI.MainForm._g354 = true;
					}
				}
			}
			else
			{
				AppUI.MainForm._g379();
			}
		}
	}

	internal static void ConvertSolution(List<string> results, List<string> additionalResults)
	{
		string solutionPath = AppUI.MainForm.Copyright_LorriVik_g380;
		string targetFolder = AppUI.MainForm._g382;
		if (solutionPath.Length == 0)
		{
			if (AppUI.Copyright_LorriVik_g955)
			{
				Console.WriteLine("A solution was not specified.");
			}
			else
			{
				AppUI.DisplayMessageBox("Select a solution to convert.");
				AppUI.MainForm._g377();
			}
		}
		else if (!File.Exists(solutionPath))
		{
			if (AppUI.Copyright_LorriVik_g955)
			{
				Console.WriteLine("The solution specified could not be found.  The solution specified was " + solutionPath + ".");
			}
			else
			{
				AppUI.DisplayMessageBox("The solution specified does not exist.");
				AppUI.MainForm._g377();
			}
		}
		else
		{
			FileInfo solutionFile = new FileInfo(solutionPath);
			string sourceFolder = solutionFile.DirectoryName;
			// Unlike a project, the solution keeps its file name in the target folder.
			string targetSolutionPath = targetFolder + Path.DirectorySeparatorChar + solutionFile.Name;
			if (_g301._g318(targetFolder, sourceFolder))
			{
				// The prompt is skipped only in console mode; this method has no batch parameter.
				if (File.Exists(targetSolutionPath) && !AppUI.Copyright_LorriVik_g955)
				{
					if (AppUI._g961(AppUI.MainForm, "The converted " + _g1888._g1894 + " solution has already been written to the target directory. Overwrite these files with a new conversion?", true))
					{
						AppUI.DoEvents();
					}
					else
					{
						return;
					}
				}
				if (!AppUI.Copyright_LorriVik_g955)
				{
					AppUI.MainForm._g354 = false;
				}
				try
				{
					string solutionText;
					Encoding solutionEncoding;
					_g301._g303(solutionPath, out solutionText, out solutionEncoding);
					List<string> projectPaths = new List<string>();
					List<string> projectFolders = new List<string>();
					// The solution text is passed by ref and may be rewritten here; the project
					// lists are filled in the same order, so projectPaths[i] and projectFolders[i]
					// describe the same project.
					_g1757.Copyright_LorriVik_g1760(ref solutionText, projectPaths, projectFolders);
					if (projectPaths.Count == 0)
					{
						AppUI.DisplayMessageBox("Use the '" + _g1888._g1899 + " source folder' option on the 'Project & Folder Converter' tab for conversion of ASP.NET web sites.");
						// These early returns are inside the try block, so the finally block still
						// clears the flags.
						return;
					}
					for (int index = 0; index < projectPaths.Count; index++)
					{
						// Every project path is checked before anything is written, so a solution
						// that contains even one of these paths produces no output.
						if (_g1228._g1232(projectPaths[index], "http://localhost"))
						{
							AppUI.DisplayMessageBox("Use the '" + _g1888._g1899 + " source folder' option on the 'Project & Folder Converter' tab for conversion of ASP.NET version 1.1 web projects.");
							return;
						}
					}
					// The possibly rewritten text is saved with the encoding it was read with.
					_g301._g304(targetSolutionPath, solutionText, solutionEncoding);
					results.Clear();
					additionalResults.Clear();
					AppUI.MainForm._g391();
					AppUI.MainForm._g368 = false;
					// The start time is taken here, not from the per-project conversion calls, so
					// the elapsed time reported covers every project.
					int startTicks = Environment.TickCount;
					_g2001.Copyright_LorriVik_g2020();
					_g521.Copyright_LorriVik_g535();
					int totalLines = 0;
					for (int index = 0; index < projectPaths.Count; index++)
					{
						// Project paths are taken relative to the solution's folder.
						string projectPath = sourceFolder + Path.DirectorySeparatorChar + projectPaths[index];
						if (File.Exists(projectPath))
						{
							// With projectFolders[i] = "Lib" and targetFolder "T", the project
							// goes to "T" + separator + "Lib" + separator; an empty folder entry
							// gives "T" + separator.
							string projectTargetFolder = targetFolder + Path.DirectorySeparatorChar + ((projectFolders[index].Length > 0) ? projectFolders[index] + Path.DirectorySeparatorChar : "");
							FileInfo projectFile = new FileInfo(projectPath);
							string targetProjectPath = projectTargetFolder + _g1238._g1271(projectFile.Name, _g1888._g1897, _g1888._g1898, false, false, false);
							if (_g1888._g1892 == Copyright_LorriVik_g1315.VBCode)
							{
								targetProjectPath = _g1238._g1271(targetProjectPath, ".csdproj", ".vbdproj", false, false, false);
							}
							else
							{
								targetProjectPath = _g1238._g1271(targetProjectPath, ".vbdproj", ".csdproj", false, false, false);
							}
							// This reset runs once per project here, while ConvertProject runs it
							// once per conversion.
							Copyright_LorriVik_g1820.Copyright_LorriVik_g490();
							string launchPath = "";
							if (!Directory.Exists(projectTargetFolder))
							{
								Directory.CreateDirectory(projectTargetFolder);
							}
							int projectLines;
							int projectStartTicks;
							_g2001._g2024(projectFile.DirectoryName, projectPath, projectTargetFolder, targetProjectPath, false, true, out projectLines, out launchPath, AppUI.Copyright_LorriVik_g955, results, additionalResults, out projectStartTicks);
							// Line counts add up across projects. A missing project file is
							// reported but does not stop the loop; a cancellation returns at once.
							totalLines += projectLines;
							if (App.Copyright_LorriVik_g15)
							{
								AppUI.DisplayMessageBox("The solution conversion was cancelled.");
								return;
							}
						}
						else
						{
							AppUI.DisplayMessageBox("The project file " + projectPath + " was not found.");
						}
					}
					// Stored after the loop, including when no lines were converted.
					Copyright_LorriVik_g145._g149 = targetFolder;
					Copyright_LorriVik_g145.Copyright_LorriVik_g150 = sourceFolder;
					if (totalLines > 0)
					{
						if (AppUI.Copyright_LorriVik_g955)
						{
							Console.WriteLine(_g521._g549);
							AppUI.Copyright_LorriVik_g960();
						}
						else
						{
							AppUI.MainForm._g368 = true;
							AppUI.MainForm._g392(targetSolutionPath, "Launch converted solution");
							AppUI.MainForm._g374();
							int elapsedSeconds = (Environment.TickCount - startTicks) / 1000;
							AppUI.DisplayToMessageBoxOrConsole("The conversion to " + _g1888._g1894 + " is complete: " + App.ProductName + " converted " + totalLines.ToString() + " lines in " + elapsedSeconds.ToString() + " seconds.");
						}
					}
					else
					{
						AppUI.DisplayToMessageBoxOrConsole("No lines of code were converted.");
					}
				}
				finally
				{
					App.Copyright_LorriVik_g15 = false;
					if (!AppUI.Copyright_LorriVik_g955)
					{
						AppUI.MainForm._g354 = true;
					}
				}
			}
			else
			{
				AppUI.MainForm._g379();
			}
		}
	}

	internal static void ConvertFolder(ref string sourceFolderResult, ref string targetFolderResult)
	{
		string sourceFolder = AppUI.MainForm._g381;
		if (sourceFolder.Length == 0)
		{
			if (AppUI.Copyright_LorriVik_g955)
			{
				Console.WriteLine("A folder was not specified for the source files.");
			}
			else
			{
				AppUI.DisplayMessageBox("Select a source folder.");
				AppUI.MainForm._g378();
			}
		}
		else if (!Directory.Exists(sourceFolder))
		{
			if (AppUI.Copyright_LorriVik_g955)
			{
				Console.WriteLine("The source folder specified could not be found.  The source specified was " + sourceFolder + ".");
			}
			else
			{
				AppUI.DisplayMessageBox("The source folder specified does not exist.");
				AppUI.MainForm._g378();
			}
		}
		else
		{
			string targetFolder = AppUI.MainForm._g382;
			if (_g301._g318(targetFolder, sourceFolder))
			{
				if (!AppUI.Copyright_LorriVik_g955)
				{
					AppUI.MainForm.Copyright_LorriVik_g355 = false;
				}
				try
				{
					if (!AppUI.Copyright_LorriVik_g955)
					{
						_g984.Add();
					}
					Copyright_LorriVik_g145._g148 = sourceFolder;
					Copyright_LorriVik_g145._g149 = targetFolder;
					AppUI.MainForm._g368 = false;
					// The ref outputs are set before the conversion passes, so the caller receives
					// the folders even if a later pass is cancelled or returns early.
					sourceFolderResult = sourceFolder;
					targetFolderResult = targetFolder;
					int convertedLines = 0;
					Copyright_LorriVik_g1820.Copyright_LorriVik_g490();
					_g2001.Copyright_LorriVik_g2020();
					_g521.Copyright_LorriVik_g535();
					int fileCount = 0;
					int lineCount = 0;
					// The first pass only counts files and lines. When App._g12 is set, App._g24
					// receives those counts and can end the run before anything is converted.
					_g321._g322(sourceFolder, targetFolder, sourceFolder, targetFolder, ref fileCount, ref lineCount);
					if (App._g12)
					{
						if (!App._g24(lineCount, fileCount))
						{
							return;
						}
					}
					// Cancellation is checked after each long pass, and a cancelled pass skips all
					// the passes after it.
					if (App.Copyright_LorriVik_g15)
					{
						AppUI.DisplayMessageBox("The folder conversion was cancelled.");
					}
					else
					{
						_g1182._g1193(sourceFolder);
						// convertedLines builds up by ref through this pass and the later _g324
						// pass; the completion message does not include it.
						_g321._g328(sourceFolder, targetFolder, sourceFolder, targetFolder, ref convertedLines);
						if (App.Copyright_LorriVik_g15)
						{
							AppUI.DisplayMessageBox("The folder conversion was cancelled.");
						}
						else
						{
							Copyright_LorriVik_g230._g239();
							_g321._g326(sourceFolder);
							_g1182.Copyright_LorriVik_g1190();
							// The flag returned for the source folder decides whether the two
							// extra calls run, and it is also passed to _g57.
							bool flag = _g321.Copyright_LorriVik_g325(sourceFolder);
							if (flag)
							{
								Copyright_LorriVik_g230._g232._g62();
								Copyright_LorriVik_g230._g232._g63();
							}
							Copyright_LorriVik_g230._g233._g57(false, "", flag);
							bool secondFlag = false;
							_g321._g324(sourceFolder, targetFolder, sourceFolder, targetFolder, ref convertedLines, ref secondFlag, new List<string>(), new List<string>());
							if (App.Copyright_LorriVik_g15)
							{
								AppUI.DisplayMessageBox("The folder conversion was cancelled.");
							}
							else
							{
								_g321._g327(sourceFolder, targetFolder, sourceFolder, targetFolder);
								if (App.Copyright_LorriVik_g15)
								{
									AppUI.DisplayMessageBox("The folder conversion was cancelled.");
								}
								else
								{
									// _g323 runs on the target folder only when _g153._g164 is
									// non-empty.
									if (_g153._g164.Length > 0)
									{
										_g321._g323(targetFolder);
									}
									// The history item is saved only after every pass has finished
									// without cancellation.
									TorbeLio.SaveHistoryItem(sourceFolder, targetFolder, _g521._g531, _g521._g532, _g521._g533);
									if (AppUI.Copyright_LorriVik_g955)
									{
										Console.WriteLine(_g521._g549);
										AppUI.Copyright_LorriVik_g960();
									}
									else
									{
										AppUI.DisplayToMessageBoxOrConsole("The conversion to " + _g1888._g1894 + " is complete.");
										AppUI.MainForm._g374();
										AppUI.MainForm._g368 = true;
									}
								}
							}
						}
					}
				}
				finally
				{
					App.Copyright_LorriVik_g15 = false;
					if (!AppUI.Copyright_LorriVik_g955)
					{
						// _g984.Remove is paired with the Add done in window mode, so the two stay
						// balanced on every exit path, including the early return after App._g24.
						_g984.Remove();
					}
					if (!AppUI.Copyright_LorriVik_g955)
					{
						AppUI.MainForm.Copyright_LorriVik_g355 = true;
					}
				}
			}
			else
			{
				AppUI.MainForm._g379();
			}
		}
	}

	internal static void CompareConvertedFiles(string sourceFolder, string targetFolder)
	{
		if (Directory.Exists(sourceFolder))
		{
			if (Directory.Exists(targetFolder))
			{
				List<string> sourceFiles = new List<string>();
				_g301._g308(sourceFolder, "*" + _g1888.Copyright_LorriVik_g1895, sourceFiles);
				if (sourceFiles.Count > 0)
				{
					List<string> targetFiles = new List<string>();
					int index = 0;
					while (index < sourceFiles.Count)
					{
						// Each target path is built from its source path by replacing the source
						// folder prefix with the target folder, then cutting off as many
						// characters as the source extension has and appending _g1888._g1896.
						string targetFile = _g1238._g1271(sourceFiles[index], sourceFolder, targetFolder, false, true, true);
						targetFile = targetFile.Substring(0, targetFile.Length - _g1888.Copyright_LorriVik_g1895.Length) + _g1888._g1896;
						// The project-properties folder is renamed to match the target language:
						// "My Project" becomes "Properties" for C#, and the reverse for VB.
						if (_g1888._g1892 == Copyright_LorriVik_g1315.CSharpCode)
						{
							targetFile = targetFile.Replace(Path.DirectorySeparatorChar + "My Project" + Path.DirectorySeparatorChar, Path.DirectorySeparatorChar + "Properties" + Path.DirectorySeparatorChar);
						}
						else if (_g1888._g1892 == Copyright_LorriVik_g1315.VBCode)
						{
							targetFile = targetFile.Replace(Path.DirectorySeparatorChar + "Properties" + Path.DirectorySeparatorChar, Path.DirectorySeparatorChar + "My Project" + Path.DirectorySeparatorChar);
						}
						// targetFiles is filled in the same order as sourceFiles, so entries at
						// the same index form one comparison pair.
						targetFiles.Add(targetFile);
						index += 1;
					}
					if (_g1888._g1892 == Copyright_LorriVik_g1315.CSharpCode)
					{
						// The two booleans are passed in opposite order for the two target
						// languages.
						new _g331(AppUI.MainForm, sourceFiles, targetFiles, false, true);
					}
					else if (_g1888._g1892 == Copyright_LorriVik_g1315.VBCode)
					{
						new _g331(AppUI.MainForm, sourceFiles, targetFiles, true, false);
					}
				}
				else
				{
					AppUI.DisplayMessageBox("The path " + sourceFolder + " did not contain any original source code files.");
				}
			}
			else
			{
				AppUI.DisplayMessageBox("The path " + targetFolder + " could not be found.");
			}
		}
		else
		{
			AppUI.DisplayMessageBox("The path " + sourceFolder + " could not be found.");
		}
	}
} // class ConversionRunner
