using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;

internal static class ConversionCommands
{
	internal const string GlobalStartMarker = "DorbevoGlobalStart";

	internal const string GlobalEndMarker = "DorbevoGlobalEnd";

	internal static void OpenFile(string path)
	{
		// An empty path does nothing and shows no message.
		if (path.Length > 0)
		{
			if (File.Exists(path))
			{
				CompanyLinks.OpenUrl(path);
			}
			else
			{
				AppUI.DisplayMessageBox("The file " + path + " could not be found.");
			}
		}
		return;
	}

	internal static void ShowConvertedFiles(string path, bool isFile)
	{
		if (isFile)
		{
			if (File.Exists(path))
			{
				// The _g1097.Add() and Remove() calls bracket the file scan and the result list.
				BusyCursor.Add();
				string mFolder;
				List<string> mFiles;
				mFolder = Path.GetDirectoryName(path);
				mFiles = new List<string>();
				FileUtility.GetAllFiles(mFolder, "*" + App.CSharpFileExtension, mFiles);
				ASPcode.TallyAspFiles(mFolder, mFiles);
				new frmRemainingMessages(AppUI.MainForm, mFiles);
				BusyCursor.Remove();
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
				BusyCursor.Add();
				List<string> mFiles;
				mFiles = new List<string>();
				FileUtility.GetAllFiles(path, "*" + App.CSharpFileExtension, mFiles);
				ASPcode.TallyAspFiles(path, mFiles);
				new frmRemainingMessages(AppUI.MainForm, mFiles);
				BusyCursor.Remove();
			}
			else
			{
				AppUI.DisplayMessageBox("The folder " + path + " could not be found.");
			}
		}
		return;
	}

	internal static void ConvertFromArguments(string[] arguments, List<string> primaryFiles, List<string> secondaryFiles, bool hasExtraArgument)
	{
		int mArgumentCount;
		if (hasExtraArgument)
		{
			// The extra argument is not counted, so two paths plus the extra one still take the
			// two-argument branch.
			mArgumentCount = arguments.Length - 1;
		}
		else
		{
			mArgumentCount = arguments.Length;
		}
		if (mArgumentCount == 2)
		{
			// The first argument decides the mode: project extension, then ".sln", then an
			// existing folder, then an existing file.
			if (StringFunctions.EndsWithWord(arguments[0].Trim(), App.VBNETProjectExtension, false, false))
			{
				//Project and Folder Paths
				string mProject = Path.GetFullPath(arguments[0].Trim());
				string mTarget = Path.GetFullPath(arguments[1].Trim());
				AppUI.MainForm.ProjectSource = mProject;
				AppUI.MainForm.TargetFolder = mTarget;
				ConvertProject(primaryFiles, secondaryFiles, false);
			}
			else if (StringFunctions.EndsWithWord(arguments[0].Trim(), ".sln", false, false))
			{
				//Project and Folder Paths
				string mProject = Path.GetFullPath(arguments[0].Trim());
				string mTarget = Path.GetFullPath(arguments[1].Trim());
				AppUI.MainForm.ProjectSource = mProject;
				AppUI.MainForm.TargetFolder = mTarget;
				ConvertSolution(primaryFiles, secondaryFiles);
			}
			else if (Directory.Exists(arguments[0].Trim()))
			{
				//Source and Folder Paths
				string mSource = Path.GetFullPath(arguments[0].Trim());
				string mTarget = Path.GetFullPath(arguments[1].Trim());
				AppUI.MainForm.FolderSource = mSource;
				AppUI.MainForm.TargetFolder = mTarget;
				string mSourceFolder;
				string mTargetFolder;
				mSourceFolder = "";
				mTargetFolder = "";
				// The ref strings start empty; ConvertFolder fills them in only after its checks
				// pass.
				ConvertFolder(ref mSourceFolder, ref mTargetFolder);
			}
			else if (File.Exists(arguments[0].Trim()))
			{
				//Source File and Folder Paths
				string mSource = Path.GetFullPath(arguments[0].Trim());
				string mTarget = Path.GetFullPath(arguments[1].Trim());
				// The source file's folder is stored before the file is read and converted.
				UserPreferences.LastInsertFileDir = Path.GetDirectoryName(mSource);
				string mFileContents;
				FileUtility.ReadTextFile(mSource, out mFileContents);
				AppUI.MainForm.OriginalFile = mFileContents;
				SnippetConverter.ConvertSnippet(mSource, false);
				FileUtility.ConvertPackage(mTarget, AppUI.MainForm.NewFile);
			}
		}
		else if (mArgumentCount == 1)
		{
			string mFile = arguments[0].Trim();
			// A single argument is either a project path or the name of a saved project group.
			if (Extensions.EndsWithOrdinal(mFile, App.VBNETProjectExtension))
			{
				//Project and Folder Paths
				AppUI.MainForm.ProjectSource = Path.GetFullPath(mFile);
				AppUI.EnvIsBatchConversion = false;
			}
			else if (TorbeLio.ProjectGroupExists(mFile))
			{
				SnippetConverter.ConvertProjectGroup(mFile, new List<string>(), new List<string>());
			}
			else
			{
				AppUI.EnvIsBatchConversion = false;
				AppUI.DisplayMessageBox("The project group specified does not exist.");
			}
		}
		return;
	}

	internal static void ConvertProject(List<string> primaryFiles, List<string> secondaryFiles, bool batchMode)
	{
		//Project and Folder Paths
		string mProject = AppUI.MainForm.ProjectSource;
		string mTarget = AppUI.MainForm.TargetFolder;
		
		if (mProject.Length == 0)
		{
			if (AppUI.EnvIsBatchConversion)
			{
				AppUI.EnvIsBatchConversion = false;
			}
			AppUI.DisplayMessageBox("Select a " + App.SourceLanguageName + " project to convert.");
			AppUI.MainForm.FocusProjectSource();
			return;
		}
		
		if (! File.Exists(mProject))
		{
			if (AppUI.EnvIsBatchConversion)
			{
				AppUI.EnvIsBatchConversion = false;
			}
			AppUI.DisplayMessageBox("The " + App.SourceLanguageName + " project specified does not exist.");
			AppUI.MainForm.FocusProjectSource();
			return;
		}
		
		FileInfo mProjectInfo;
		string mProjectPath;
		string mProjectName;
		mProjectInfo = new FileInfo(mProject);
		mProjectPath = mProjectInfo.DirectoryName;
		// The project's extension is swapped for the target language's, and the
		// ".vbdproj"/".csdproj" variants are handled as well.
		mProjectName = StringFunctions.GetReplacedWord(mProjectInfo.Name, App.VBNETProjectExtension, App.CSharpProjectExtension, false, false, false);
		if (App.TargetLanguageDescription == CodeLanguage.VBCode)
		{
			mProjectName = StringFunctions.GetReplacedWord(mProjectName, ".csdproj", ".vbdproj", false, false, false);
		}
		else
		{
			mProjectName = StringFunctions.GetReplacedWord(mProjectName, ".vbdproj", ".csdproj", false, false, false);
		}
		string mConvertedProject;
		mConvertedProject = mTarget + Path.DirectorySeparatorChar + mProjectName;
		// A false result stops the conversion and hands control back to the form.
		if (! FileUtility.ValidateTargetPath(mTarget, mProjectPath))
		{
			AppUI.MainForm.FocusTargetFolder();
			return;
		}
		
		// The overwrite prompt is skipped in batch mode and when AppUI._g1069 is set, so those
		// runs overwrite without asking.
		if (File.Exists(mConvertedProject) && ! batchMode && ! AppUI.EnvIsBatchConversion)
		{
			if (AppUI.DisplayYesNoMessageBox(AppUI.MainForm, "The converted " + App.TargetLanguageName + " project has already been written to the target directory. Overwrite these files with a new conversion?", true))
			{
				AppUI.DoEvents();
			}
			else
			{
				return;
			}
		}
		
		// The control is disabled only when AppUI._g1069 is not set; the finally block re-enables
		// it under the same condition.
		if (! AppUI.EnvIsBatchConversion)
		{
			AppUI.MainForm.ProjectConversionEnabled = false;
		}
		try
		{
			
			primaryFiles.Clear();
			secondaryFiles.Clear();
			
			AppUI.MainForm.ClearFolderConverterLinks();
			AppUI.MainForm.ConversionLinksEnabled = false;
			
			ApplicationEvents.Reset();
			ProjectConvertor.ClearProjectItemsAlreadyProcessed();
			StatusList.ResetCounters();
			
			string mLaunchPath;
			int mLineCount;
			int mStartTime;
			mLaunchPath = "";
			// The start time comes back from the conversion call, so the elapsed time covers only
			// that work.
			ProjectConvertor.ConvertProject(mProjectPath, mProject, mTarget, mConvertedProject, false, false, out mLineCount, out mLaunchPath, batchMode || AppUI.EnvIsBatchConversion, primaryFiles, secondaryFiles, out mStartTime);
			if (App.CancelRequested)
			{
				AppUI.DisplayMessageBox("The project conversion was cancelled.");
			}
			else if (mLineCount > 0)
			{
				if (AppUI.EnvIsBatchConversion && ! batchMode)
				{
					Console.WriteLine(StatusList.StatusMessageComplete);
					AppUI.ExitApplication();
				}
				else
				{
					AppUI.MainForm.ConversionLinksEnabled = true;
					// The launch target falls back to the converted project path when the call
					// returns an empty path.
					if (mLaunchPath.Length > 0)
					{
						AppUI.MainForm.SetFolderConverterLinks(mLaunchPath, "Launch converted project");
					}
					else
					{
						AppUI.MainForm.SetFolderConverterLinks(mConvertedProject, "Launch converted project");
					}
					if (! batchMode)
					{
						AppUI.MainForm.PopulateFolderConverterHistory();
						int mSeconds;
						// Integer division truncates: 12500 ms gives 12 seconds.
						mSeconds = Convert.ToInt32((Environment.TickCount - mStartTime) / 1000);
						AppUI.DisplayToMessageBoxOrConsole("The conversion to " + App.TargetLanguageName + " is complete: " + App.ProductName + " converted " + mLineCount.ToString() + " lines in " + mSeconds.ToString() + " seconds.");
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
			App.CancelRequested = false;
			if (! AppUI.EnvIsBatchConversion)
			{
				AppUI.MainForm.ProjectConversionEnabled = true;
			}
		}
		return;
	}
	
	internal static void ConvertSolution(List<string> primaryFiles, List<string> secondaryFiles)
	{
		//Project and Folder Paths
		string mSolution = AppUI.MainForm.ProjectSource;
		string mTarget = AppUI.MainForm.TargetFolder;
		
		if (mSolution.Length == 0)
		{
			if (AppUI.EnvIsBatchConversion)
			{
				AppUI.EnvIsBatchConversion = false;
			}
			AppUI.DisplayMessageBox("Select a solution to convert.");
			AppUI.MainForm.FocusProjectSource();
			return;
		}
		
		if (! File.Exists(mSolution))
		{
			if (AppUI.EnvIsBatchConversion)
			{
				AppUI.EnvIsBatchConversion = false;
			}
			AppUI.DisplayMessageBox("The solution specified does not exist.");
			AppUI.MainForm.FocusProjectSource();
			return;
		}
		
		FileInfo mSolutionInfo;
		mSolutionInfo = new FileInfo(mSolution);
		string mSolutionPath;
		string mConvertedSolution;
		mSolutionPath = mSolutionInfo.DirectoryName;
		mConvertedSolution = mTarget + Path.DirectorySeparatorChar + mSolutionInfo.Name;
		
		if (! FileUtility.ValidateTargetPath(mTarget, mSolutionPath))
		{
			AppUI.MainForm.FocusTargetFolder();
			return;
		}
		
		if (File.Exists(mConvertedSolution) && ! AppUI.EnvIsBatchConversion)
		{
			if (AppUI.DisplayYesNoMessageBox(AppUI.MainForm, "The converted " + App.TargetLanguageName + " solution has already been written to the target directory. Overwrite these files with a new conversion?", true))
			{
				AppUI.DoEvents();
			}
			else
			{
				return;
			}
		}
		
		if (! AppUI.EnvIsBatchConversion)
		{
			AppUI.MainForm.ProjectConversionEnabled = false;
		}
		try
		{
			
			string mFileContents;
			Encoding mEncoding;
			FileUtility.ReadTextFile(mSolution, out mFileContents, out mEncoding);
			List<string> mProjectsFound;
			List<string> mVirtualFolders;
			mProjectsFound = new List<string>();
			mVirtualFolders = new List<string>();
			ConvertSolutionText(ref mFileContents, mProjectsFound, mVirtualFolders);
			
			if (mProjectsFound.Count == 0)
			{
				AppUI.DisplayMessageBox("Use the '" + App.SourceLanguageName + " source folder' option on the 'Project & Folder Converter' tab for conversion of ASP.NET web sites.");
				
				return;
			}
			
			int mIndex;
			// Any project path naming a localhost URL ends the conversion before anything is
			// written.
			for (mIndex = 0; mIndex < mProjectsFound.Count; mIndex++)
			{
				if (Extensions.StartsWithOrdinal(mProjectsFound[mIndex], "http://localhost"))
				{
					AppUI.DisplayMessageBox("Use the '" + App.SourceLanguageName + " source folder' option on the 'Project & Folder Converter' tab for conversion of ASP.NET version 1.1 web projects.");
					return;
				}
			}
			
			
			// The rewritten solution is written before any project is converted, so it exists even
			// if the run is cancelled or a project file is missing.
			FileUtility.WriteTextFile(mConvertedSolution, mFileContents, mEncoding);
			
			primaryFiles.Clear();
			secondaryFiles.Clear();
			
			AppUI.MainForm.ClearFolderConverterLinks();
			AppUI.MainForm.ConversionLinksEnabled = false;
			
			int mStartTime;
			mStartTime = Environment.TickCount;
			int mTotalConverted;
			mTotalConverted = 0;
			
			ProjectConvertor.ClearProjectItemsAlreadyProcessed();
			StatusList.ResetCounters();
			
			int mProjectIndex;
			for (mProjectIndex = 0; mProjectIndex < mProjectsFound.Count; mProjectIndex++)
			{
				string mProject;
				mProject = mSolutionPath + Path.DirectorySeparatorChar + mProjectsFound[mProjectIndex];
				
				if (File.Exists(mProject))
				{
					string mConvertedProject;
					string mOutputPath;
					// An empty virtual folder places the project directly in the target; otherwise
					// the folder is appended with a trailing separator so the file name can
					// follow.
					mOutputPath = mTarget + Path.DirectorySeparatorChar + (mVirtualFolders[mProjectIndex].Length > 0 ? mVirtualFolders[mProjectIndex] + Path.DirectorySeparatorChar : "");
					
					FileInfo mProjectInfo;
					mProjectInfo = new FileInfo(mProject);
					mConvertedProject = mOutputPath + StringFunctions.GetReplacedWord(mProjectInfo.Name, App.VBNETProjectExtension, App.CSharpProjectExtension, false, false, false);
					if (App.TargetLanguageDescription == CodeLanguage.VBCode)
					{
						mConvertedProject = StringFunctions.GetReplacedWord(mConvertedProject, ".csdproj", ".vbdproj", false, false, false);
					}
					else
					{
						mConvertedProject = StringFunctions.GetReplacedWord(mConvertedProject, ".vbdproj", ".csdproj", false, false, false);
					}
					
					ApplicationEvents.Reset();
					
					string mLaunchPath;
					int mLineCount;
					int mProjectStartTime;
					mLaunchPath = "";
					// The nested output folder has to exist before the project is converted into
					// it.
					if (! Directory.Exists(mOutputPath))
					{
						Directory.CreateDirectory(mOutputPath);
					}
					ProjectConvertor.ConvertProject(mProjectInfo.DirectoryName, mProject, mOutputPath, mConvertedProject, false, true, out mLineCount, out mLaunchPath, AppUI.EnvIsBatchConversion, primaryFiles, secondaryFiles, out mProjectStartTime);
					// Counts from every project are summed; a missing project adds nothing and the
					// loop keeps going.
					mTotalConverted += mLineCount;
					// Cancellation is checked after each project, so projects already finished
					// stay written.
					if (App.CancelRequested)
					{
						AppUI.DisplayMessageBox("The solution conversion was cancelled.");
						
						return;
					}
				}
				else
				{
					if (AppUI.EnvIsBatchConversion)
					{
						AppUI.EnvIsBatchConversion = false;
					}
					AppUI.DisplayMessageBox("The project file " + mProject + " was not found.");
				}
			}
			
			UserPreferences.LastTargetFolder = mTarget;
			UserPreferences.LastSourceProjectFolder = mSolutionPath;
			
			if (mTotalConverted > 0)
			{
				if (AppUI.EnvIsBatchConversion)
				{
					Console.WriteLine(StatusList.StatusMessageComplete);
					AppUI.ExitApplication();
				}
				else
				{
					AppUI.MainForm.ConversionLinksEnabled = true;
					AppUI.MainForm.SetFolderConverterLinks(mConvertedSolution, "Launch converted solution");
					AppUI.MainForm.PopulateFolderConverterHistory();
					int mSeconds;
					mSeconds = Convert.ToInt32((Environment.TickCount - mStartTime) / 1000);
					AppUI.DisplayToMessageBoxOrConsole("The conversion to " + App.TargetLanguageName + " is complete: " + App.ProductName + " converted " + mTotalConverted.ToString() + " lines in " + mSeconds.ToString() + " seconds.");
				}
			}
			else
			{
				AppUI.DisplayToMessageBoxOrConsole("No lines of code were converted.");
			}
		}
		finally
		{
			App.CancelRequested = false;
			if (! AppUI.EnvIsBatchConversion)
			{
				AppUI.MainForm.ProjectConversionEnabled = true;
			}
		}
		return;
	}

	internal static void ConvertSolutionText(ref string solutionText, List<string> projects, List<string> virtualFolders)
	{
		string[] mLines;
		StringBuilder mFixedLines;
		// The text is split on '\n' only, so each piece may keep a trailing '\r'; the TrimEnd
		// below drops it, and the lines are re-joined with _g1332._g1337.
		mLines = solutionText.Split('\n');
		mFixedLines = new StringBuilder();
		
		for (int mIndex = 0; mIndex < mLines.Length; mIndex++)
		{
			string mLine;
			string mOldLine;
			mLine = mLines[mIndex].TrimEnd();
			mOldLine = mLine;
			try
			{
				if (App.SourceLanguageDescription == CodeLanguage.VBCode)
				{
					mLine = mLine.Replace("Visual Basic", "Visual C#");
				}
				else
				{
					mLine = mLine.Replace("Visual C#", "Visual Basic");
				}
				
				string projectLine;
				projectLine = Extensions.RemoveWhiteSpace(mLine);
				
				if (Extensions.StartsWithOrdinal(projectLine, "Project(\"{"))
				{
					string mFileType;
					mFileType = App.VBNETProjectExtension;
					int mPos;
					mPos = Extensions.IndexOfOrdinal(mLine.ToUpper(), mFileType.ToUpper() + "\"");
					// When the line does not name a project with App._g39, the other language's
					// ".vbdproj"/".csdproj" extension is tried instead.
					if (mPos == -1)
					{
						if (App.SourceLanguageDescription == CodeLanguage.VBCode)
						{
							mFileType = ".vbdproj";
						}
						else
						{
							mFileType = ".csdproj";
						}
						mPos = Extensions.IndexOfOrdinal(mLine.ToUpper(), mFileType.ToUpper() + "\"");
					}
					if (mPos > (- 1))
					{
						string mOldProject;
						// The cut ends just past the closing quote of the project path: with mPos
						// 40 and a 7-character extension it keeps the first 48 characters, so the
						// quoted path is the last token.
						mOldProject = StringFunctions.GetTrailingStringLiteral(mLine.Substring(0, mPos + mFileType.Length + 1));
						// Drops the opening and closing quote characters, leaving the bare
						// relative path.
						mOldProject = mOldProject.Substring(1, mOldProject.Length - 2);
						
						int mBackupDir;
						mBackupDir = Extensions.LastIndexOfOrdinal(mOldProject, "..\\");
						if (mBackupDir == (- 1))
						{
							mBackupDir = Extensions.LastIndexOfOrdinal(mOldProject, "../");
						}
						string mNewProject;
						if (mBackupDir > (- 1))
						{
							// Both "..\" and "../" are three characters long, so one length works
							// for either separator; "..\Lib\A.vbproj" matched at 0 becomes
							// "Lib\A.vbproj".
							mNewProject = mOldProject.Substring(mBackupDir + "..\\".Length);
						}
						else
						{
							mNewProject = mOldProject;
						}
						
						if (App.SourceLanguageDescription == CodeLanguage.VBCode)
						{
							// The extension is swapped by replacing its "vb" letters, so the path
							// stays the same length up to the extension.
							mNewProject = mNewProject.Substring(0, mNewProject.Length - mFileType.Length) + mFileType.Replace("vb", "cs");
						}
						else
						{
							mNewProject = mNewProject.Substring(0, mNewProject.Length - mFileType.Length) + mFileType.Replace("cs", "vb");
						}
						
						// Every occurrence of the old path on the line is replaced, not just the
						// quoted one.
						mLine = mLine.Replace(mOldProject, mNewProject);
						
						string mRelativePath;
						int mSlashPos;
						mSlashPos = mNewProject.LastIndexOf('\\');
						if (mSlashPos == (- 1))
						{
							mSlashPos = mNewProject.LastIndexOf('/');
						}
						if (mSlashPos == (- 1))
						{
							mRelativePath = "";
						}
						else
						{
							mRelativePath = mNewProject.Substring(0, mSlashPos);
						}
						// Projects and virtualFolders are always added together, so the same index
						// in both lists refers to the same project; ConvertSolution depends on
						// this.
						projects.Add(mOldProject);
						virtualFolders.Add(mRelativePath);
						StaticUtilityMethodsBridge.UniversalSubConvertSolutionContents(ref mLine);
					}
				}
				
				if (mIndex == 0)
				{
					mFixedLines.Append(mLine);
				}
				else
				{
					mFixedLines.Append(StringFunctions.NewLine + mLine);
				}
			}
			catch
			{
				mFixedLines.Append(StringFunctions.NewLine + mOldLine);
			}
		}
		solutionText = mFixedLines.ToString();
	}

	internal static void ConvertFolder(ref string sourceFolder, ref string targetFolder)
	{
		//Source and Target Folders
		string mSource = AppUI.MainForm.FolderSource;
		
		if (mSource.Length == 0)
		{
			if (AppUI.EnvIsBatchConversion)
			{
				AppUI.EnvIsBatchConversion = false;
			}
			AppUI.DisplayMessageBox("Select a source folder.");
			AppUI.MainForm.FocusFolderSource();
			return;
		}
		
		if (! Directory.Exists(mSource))
		{
			if (AppUI.EnvIsBatchConversion)
			{
				AppUI.EnvIsBatchConversion = false;
			}
			AppUI.DisplayMessageBox("The source folder specified does not exist.");
			AppUI.MainForm.FocusFolderSource();
			return;
		}
		
		string mTarget = AppUI.MainForm.TargetFolder;
		if (! FileUtility.ValidateTargetPath(mTarget, mSource))
		{
			AppUI.MainForm.FocusTargetFolder();
			return;
		}
		
		if (! AppUI.EnvIsBatchConversion)
		{
			AppUI.MainForm.FolderConversionEnabled = false;
		}
		try
		{
			if (! AppUI.EnvIsBatchConversion)
			{
				BusyCursor.Add();
			}
			
			UserPreferences.LastSourceFolder = mSource;
			UserPreferences.LastTargetFolder = mTarget;
			
			AppUI.MainForm.ConversionLinksEnabled = false;
			
			sourceFolder = mSource;
			targetFolder = mTarget;
			
			int mConvertedCount;
			mConvertedCount = 0;
			
			ApplicationEvents.Reset();
			ProjectConvertor.ClearProjectItemsAlreadyProcessed();
			StatusList.ResetCounters();
			
			int mFileCount;
			int mLineCount;
			mFileCount = 0;
			mLineCount = 0;
			// This pass fills in the file and line totals; when App._g13 is set they are checked
			// before any conversion happens.
			ProjectFolderConversion.CountCodeLines(mSource, mTarget, mSource, mTarget, ref mFileCount, ref mLineCount);
			// A false result from the check ends the run with no message shown.
			if ((App.IsFreemium) && ! App.ValidateFileLimit(mLineCount, mFileCount))
			{
				return;
			}
			
			if (App.CancelRequested)
			{
				AppUI.DisplayMessageBox("The folder conversion was cancelled.");
				
				return;
			}
			
			ProjectFileUtilities.LoadBindingRedirects(mSource);
			ProjectFolderConversion.ConvertSolutionsAndProjects(mSource, mTarget, mSource, mTarget, ref mConvertedCount);
			
			if (App.CancelRequested)
			{
				AppUI.DisplayMessageBox("The folder conversion was cancelled.");
				
				return;
			}
			
			FrameworkTypeInfo.ResetAssemblyTypes();
			
			ProjectFolderConversion.LoadBinAssemblies(mSource);
			ProjectFileUtilities.ClearKnownReferences();
			
			bool mHasMatches;
			mHasMatches = ProjectFolderConversion.LoadWebConfigReferences(mSource);
			if (mHasMatches)
			{
				FrameworkTypeInfo.AssemblyTypes._g131();
				FrameworkTypeInfo.AssemblyTypes._g132();
			}
			
			FrameworkTypeInfo.ProjectTypes._g141(mHasMatches);
			
			bool mModified;
			mModified = false;
			// The two empty lists are created new for this call only.
			ProjectFolderConversion.ConvertAppCodeFolders(mSource, mTarget, mSource, mTarget, ref mConvertedCount, ref mModified, new List<string>(), new List<string>());
			
			if (App.CancelRequested)
			{
				AppUI.DisplayMessageBox("The folder conversion was cancelled.");
				
				return;
			}
			
			ProjectFolderConversion.ConvertWebSiteFolder(mSource, mTarget, mSource, mTarget);
			HelperDefinitions.WriteLanguageHelperClasses(mTarget, "");
			
			if (App.CancelRequested)
			{
				AppUI.DisplayMessageBox("The folder conversion was cancelled.");
				
				return;
			}
			
			if (StringReplacements.Replacements.Count > 0)
			{
				ProjectFolderConversion.PostProcessConvertedFiles(mTarget);
			}
			
			TorbeLio.SaveHistoryItem(mSource, mTarget, StatusList.NoteCounter, StatusList.WarningCounter, StatusList.TodoCounter);
			
			if (AppUI.EnvIsBatchConversion)
			{
				Console.WriteLine(StatusList.StatusMessageComplete);
				AppUI.ExitApplication();
			}
			else
			{
				AppUI.DisplayToMessageBoxOrConsole("The conversion to " + App.TargetLanguageName + " is complete.");
				
				AppUI.MainForm.PopulateFolderConverterHistory();
				AppUI.MainForm.ConversionLinksEnabled = true;
			}
		}
		finally
		{
			App.CancelRequested = false;
			// The check on AppUI._g1069 matches the one before _g1097.Add(), so Remove runs only
			// when Add did.
			if (! AppUI.EnvIsBatchConversion)
			{
				BusyCursor.Remove();
			}
			if (! AppUI.EnvIsBatchConversion)
			{
				AppUI.MainForm.FolderConversionEnabled = true;
			}
		}
		return;
	}
	
	internal static void CompareSourceAndTarget(string sourceFolder, string targetFolder)
	{
		//Source and Target Folders
		if (Directory.Exists(sourceFolder))
		{
			if (Directory.Exists(targetFolder))
			{
				List<string> mSourceFiles;
				mSourceFiles = new List<string>();
				FileUtility.GetAllFiles(sourceFolder, "*" + App.VBNETFileExtension, mSourceFiles);
				
				if (mSourceFiles.Count > 0)
				{
					List<string> mTargetFiles;
					mTargetFiles = new List<string>();
					for (int mIndex = 0; mIndex < mSourceFiles.Count; mIndex++)
					{
						string mTargetFile;
						mTargetFile = StringFunctions.GetReplacedWord(mSourceFiles[mIndex], sourceFolder, targetFolder, false, true, true);
						
						mTargetFile = mTargetFile.Substring(0, mTargetFile.Length - App.VBNETFileExtension.Length) + App.CSharpFileExtension;
						//Adjust name of My.Project folder
						if (App.TargetLanguageDescription == CodeLanguage.CSharpCode)
						{
							// The project-properties folder has a different name in each language,
							// so the expected target path is adjusted before the files are paired.
							mTargetFile = mTargetFile.Replace(Path.DirectorySeparatorChar + "My Project" + Path.DirectorySeparatorChar, Path.DirectorySeparatorChar + "Properties" + Path.DirectorySeparatorChar);
						}
						else if (App.TargetLanguageDescription == CodeLanguage.VBCode)
						{
							mTargetFile = mTargetFile.Replace(Path.DirectorySeparatorChar + "Properties" + Path.DirectorySeparatorChar, Path.DirectorySeparatorChar + "My Project" + Path.DirectorySeparatorChar);
						}
						
						// Target files are added in the same order as the source files, so the two
						// lists pair up by index.
						mTargetFiles.Add(mTargetFile);
					}
					
					if (App.TargetLanguageDescription == CodeLanguage.CSharpCode)
					{
						new frmCompare(AppUI.MainForm, mSourceFiles, mTargetFiles, false, true);
					}
					else if (App.TargetLanguageDescription == CodeLanguage.VBCode)
					{
						new frmCompare(AppUI.MainForm, mSourceFiles, mTargetFiles, true, false);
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
		return;
	}
}
