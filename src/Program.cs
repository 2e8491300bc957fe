/*
 * Static helpers that read, write, copy, mirror and prune files and folders, and that convert
 * paths between absolute and relative forms. Text is read with a configured default encoding that
 * a byte order mark in the file can override. Writes re-encode UTF-8 using the configured BOM
 * setting. ConvertPackage ties several helpers together: it backs up an existing target, remembers
 * its folder and saves through WriteTextFile. The list-taking DuplicateDirectory records the
 * folders it creates, so the list-taking DeleteEmptyDirectory can later remove only those that
 * stayed empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

internal static class FileUtility
{
	/// <summary>
	/// Strips the folder and the extension, e.g. "C:\x\a.b.cs" gives "a.b" with a backslash
	/// separator; Trim is applied only when a separator was found.
	/// </summary>
	internal static string GetFileTitle(string sFile)
	{
		string file;
		int index = sFile.LastIndexOf(Path.DirectorySeparatorChar);
		if (index > -1)
			file = sFile.Substring(index + 1).Trim();
		else
			file = sFile;

		// Only the last dot is cut, so "a.b" keeps "a"; a name without a dot comes back whole.
		index = file.LastIndexOf('.');
		if (index > -1)
			return file.Substring(0, index);
		else
			return file;
	}

	/// <summary>
	/// The true flag lets a byte order mark replace the configured default encoding, so the caller
	/// gets the encoding actually used to decode the text.
	/// </summary>
	internal static void ReadTextFile(string sPath, out string text, out Encoding encoding)
	{
		using (StreamReader sr = new StreamReader(sPath, System.Text.Encoding.GetEncoding(ConverterSettings.InputFileEncodingDefault), true))
		{
			text = sr.ReadToEnd();
			// Read after ReadToEnd because the reader settles its encoding only once it has seen
			// the first bytes.
			encoding = sr.CurrentEncoding;
			sr.Close();
		}
	}

	/// <summary>
	/// Same read as the overload above, for callers that do not need the detected encoding.
	/// </summary>
	internal static void ReadTextFile(string sPath, out string text)
	{
		using (StreamReader sr = new StreamReader(sPath, System.Text.Encoding.GetEncoding(ConverterSettings.InputFileEncodingDefault), true))
		{
			text = sr.ReadToEnd();
			sr.Close();
		}
	}

	/// <summary>
	/// A read-only existing file has its flag cleared and is deleted so the writer can open it; for
	/// a missing file the folder is created first.
	/// </summary>
	internal static void WriteTextFile(string sPath, string text, System.Text.Encoding encoding)
	{
		FileInfo info;
		if (File.Exists(sPath))
		{
			info = new FileInfo(sPath);
			if (info.IsReadOnly)
			{
				info.IsReadOnly = false;
				File.Delete(sPath);
			}
		}
		else
		{
			string path = Path.GetDirectoryName(sPath);
			if (!Directory.Exists(path))
				Directory.CreateDirectory(path);
		}

		System.Text.Encoding encodingType;
		// Code page 65001 is UTF-8, so any UTF-8 encoding is replaced with one whose BOM follows
		// ConverterSettings.IncludeUtf8Bom; other encodings are used as given.
		if (encoding.CodePage == 65001)
			encodingType = new System.Text.UTF8Encoding(ConverterSettings.IncludeUtf8Bom);
		else
			encodingType = encoding;

		using (StreamWriter sw = new StreamWriter(sPath, false, encodingType))
		{
			sw.Write(text);
			sw.Close();
		}
	}

	/// <summary>
	/// Unlike WriteTextFile, no read-only handling or folder creation happens here, so the folder
	/// has to exist already.
	/// </summary>
	internal static void AppendTextFile(string sPath, string text, System.Text.Encoding encoding)
	{
		System.Text.Encoding encodingType;
		if (encoding.CodePage == 65001)
			encodingType = new System.Text.UTF8Encoding(ConverterSettings.IncludeUtf8Bom);
		else
			encodingType = encoding;

		using (StreamWriter sw = new StreamWriter(sPath, true, encodingType))
		{
			sw.Write(text);
			sw.Close();
		}
	}

	internal static void CopyFile(string sSource, string sTarget)
	{
		// Empty paths or identical strings are a no-op; the next check also catches one file
		// spelled two ways, e.g. "x\..\b.txt" and "b.txt".
		if (sSource.Length == 0 || sTarget.Length == 0 || sSource == sTarget)
			return;

		if (Path.GetFullPath(sSource) == Path.GetFullPath(sTarget))
		{
			return;
		}

		// File.Copy with overwrite still fails on a read-only target, so the target is unlocked
		// and removed first.
		if (File.Exists(sTarget))
		{
			FileInfo info = new FileInfo(sTarget);
			if (info.IsReadOnly)
			{
				info.IsReadOnly = false;
				File.Delete(sTarget);
			}
		}

		File.Copy(sSource, sTarget, true);
	}

	/// <summary>
	/// Copies every file and subfolder recursively, creating folders as needed; File.Copy runs
	/// without overwrite, so a file already present in the target throws.
	/// </summary>
	internal static void CopyDirectory(string sSource, string sTarget)
	{
		if (sSource.Length == 0 || sTarget.Length == 0 || sSource == sTarget)
			return;

		if (!Directory.Exists(sTarget))
			Directory.CreateDirectory(sTarget);

		foreach (string file in Directory.GetFiles(sSource))
		{
			string sFile = Path.Combine(sTarget, Path.GetFileName(file));
			File.Copy(file, sFile);
		}
		foreach (string dir in Directory.GetDirectories(sSource))
		{
			string dir2 = Path.Combine(sTarget, Path.GetFileName(dir));
			CopyDirectory(dir, dir2);
		}
	}

	/// <summary>
	/// Appends matches from sDir and all its subfolders, depth first; a missing sDir adds nothing.
	/// </summary>
	internal static void GetAllFiles(string sDir, string search, List<string> files)
	{
		if (Directory.Exists(sDir))
		{
			string[] matches = Directory.GetFiles(sDir, search);
			files.AddRange(matches);
			foreach (string dir in Directory.GetDirectories(sDir))
				GetAllFiles(dir, search, files);
		}
	}

	/// <summary>
	/// Rebuilds only the folder tree and copies no files. Every sFind in the whole child path is
	/// replaced, e.g. with "Old" to "New", "C:\Old\Lib" becomes "C:\New\Lib".
	/// </summary>
	internal static void DuplicateDirectory(string sSource, string sTarget, string sFind, string sReplace)
	{
		if (!Directory.Exists(sTarget))
			Directory.CreateDirectory(sTarget);

		string[] dirs = Directory.GetDirectories(sSource);
		for (int i = 0; i < dirs.Length; i++)
		{
			string n = dirs[i].Replace(sFind, sReplace);
			DuplicateDirectory(dirs[i], n, sFind, sReplace);
		}
	}

	/// <summary>
	/// Adds to folders only the folders it actually creates, so folders that already existed stay
	/// off the list.
	/// </summary>
	internal static void DuplicateDirectory(string sSource, string sTarget, string sFind, string sReplace, List<string> folders)
	{
		if (!Directory.Exists(sTarget))
		{
			Directory.CreateDirectory(sTarget);
			folders.Add(sTarget);
		}

		string[] dirs = Directory.GetDirectories(sSource);
		for (int i = 0; i < dirs.Length; i++)
		{
			string n = dirs[i].Replace(sFind, sReplace);
			DuplicateDirectory(dirs[i], n, sFind, sReplace, folders);
		}
	}

	/// <summary>
	/// Deletes sTarget when no file exists anywhere below it, otherwise descends so empty branches
	/// inside are removed; delete errors are swallowed.
	/// </summary>
	internal static void DeleteEmptyDirectory(string sTarget)
	{
		if (Directory.Exists(sTarget))
		{
			string[] files = Directory.GetFiles(sTarget, "*.*", SearchOption.AllDirectories);
			if (files.Length == 0)
			{
				try
				{
					Directory.Delete(sTarget, true);
				}
				catch
				{
				}
			}
			else
			{
				string[] dirs = Directory.GetDirectories(sTarget);
				foreach (string s in dirs)
				{
					DeleteEmptyDirectory(s);
				}
			}
		}
	}

	internal static void DeleteEmptyDirectory(string sTarget, List<string> folders)
	{
		if (Directory.Exists(sTarget))
		{
			string[] files = Directory.GetFiles(sTarget, "*.*", SearchOption.AllDirectories);
			if (files.Length == 0)
			{
				// An empty folder is removed only if its exact path string is in folders, and the
				// walk does not descend below it.
				if (folders.Contains(sTarget))
				{
					try
					{
						Directory.Delete(sTarget, true);
					}
					catch
					{
					}
				}
			}
			else
			{
				string[] dirs = Directory.GetDirectories(sTarget);
				foreach (string s in dirs)
				{
					DeleteEmptyDirectory(s, folders);
				}
			}
		}
	}

	/// <summary>
	/// Saves converted text, asking for a path through a save dialog when sTarget is empty; blank
	/// text only shows a message.
	/// </summary>
	internal static void ConvertPackage(string sTarget, string sPackage)
	{
		if (sPackage.Trim().Length == 0)
		{
			AppUI.DisplayMessageBox("There are no conversion results to save at this time");
			return;
		}

		if (sTarget.Length == 0)
		{
			string ext = App.CSharpFileExtension;
			sTarget = AppUI.SaveFileSelected("Save " + App.TargetLanguageName + " Results", App.TargetLanguageName + " Code Files (*" + ext + ")|*" + ext + "|All Files (*.*)|*.*", ext, UserPreferences.LastSaveSnippetDir, "", AppUI.MainForm);

			if (sTarget.Length == 0)
				return;
		}

		// An existing target is moved aside rather than overwritten: first to ".bak", then to
		// ".bak1", ".bak2" and so on, using the first free number.
		if (File.Exists(sTarget))
		{
			if (!File.Exists(sTarget + ".bak"))
				File.Move(sTarget, sTarget + ".bak");
			else
			{
				int i = 1;
				for (; File.Exists(sTarget + ".bak" + (i.ToString())); i++)
				{
				}
				File.Move(sTarget, sTarget + ".bak" + (i.ToString()));
			}
		}

		// Stored so the next save dialog can start in the same folder.
		UserPreferences.LastSaveSnippetDir = System.IO.Path.GetDirectoryName(sTarget);

		// Every line end ('\n' or "\r\n") is written as the helper's newline. The results are always
		// saved as UTF-8, with the BOM setting from Encoding_RENAMED.USEBOM.
		WriteTextFile(sTarget, sPackage.Trim().Replace(StringFunctions.NewLine, "\n").Replace('\n'.ToString(), StringFunctions.NewLine), new System.Text.UTF8Encoding(ConverterSettings.IncludeUtf8Bom));

		// In batch mode the completion status is printed and the application exits after the save.
		if (AppUI.EnvIsBatchConversion)
		{
			Console.WriteLine(StatusList.StatusMessageComplete);
			AppUI.ExitApplication();
		}
	}

	/// <summary>
	/// Relates two paths through Uri.MakeRelativeUri, e.g. from "C:\a\b" to "C:\a\c\d.txt" gives
	/// "..\c\d.txt"; either path empty gives "".
	/// </summary>
	public static string GetRelativePath(string fromPath, string toPath)
	{
		if (string.IsNullOrEmpty(fromPath))
		{
			return "";
		}

		else if (string.IsNullOrEmpty(toPath))
		{
			return "";
		}

		Uri fromUri = new Uri(AddDirectorySeparator(fromPath));
		Uri toUri = new Uri(AddDirectorySeparator(toPath));

		// Paths with different schemes, such as a file path and an http URL, cannot be related, so
		// toPath is returned unchanged.
		if (fromUri.Scheme != toUri.Scheme)
		{
			return toPath;
		}

		Uri relativeUri = fromUri.MakeRelativeUri(toUri);
		// Unescaping turns sequences such as "%20" back into characters.
		string relativePath = Uri.UnescapeDataString(relativeUri.ToString());

		if (string.Equals(toUri.Scheme, Uri.UriSchemeFile, StringComparison.OrdinalIgnoreCase))
		{
			relativePath = relativePath.Replace(Path.AltDirectorySeparatorChar,
				Path.DirectorySeparatorChar);
		}

		return relativePath;
	}

	/// <summary>
	/// Without a trailing separator, Uri treats the last segment as a file and relates to its
	/// parent folder. A path counts as a file when it has an extension and no folder of that name
	/// exists.
	/// </summary>
	private static string AddDirectorySeparator(string path)
	{
		if (Path.HasExtension(path) && !Directory.Exists(path)
			|| path.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
		{
			return path;
		}

		return path + Path.DirectorySeparatorChar;
	}

	/// <summary>
	/// Climbs one parent per "..", first from AbsoluteDirectory and then from the last result. Each
	/// step removes three characters, the ".." and the separator after it. E.g. "C:\x\a\b" with
	/// "..\..\c" gives "C:\x\a", then "C:\x", and finally "C:\x\c".
	/// </summary>
	internal static string GetAbsolutePath(string AbsoluteDirectory, string sRelativePath)
	{
		string sPath = "";
		while (sRelativePath.IndexOf("..") > -1)
		{
			if (sRelativePath == "..")
			{
				sRelativePath = "";
			}
			else
			{
				sRelativePath = sRelativePath.Substring(3);
			}
			System.IO.DirectoryInfo parent = null;
			if (sPath.Length == 0)
			{
				parent = System.IO.Directory.GetParent(AbsoluteDirectory);
			}
			else
			{
				parent = System.IO.Directory.GetParent(sPath);
			}
			// At a root GetParent returns null, so sPath keeps its value and further ".." steps do
			// nothing.
			if (parent != null)
				sPath = parent.FullName;
		}
		// sPath stays empty when the relative path had no "..". In that case AbsoluteDirectory
		// itself is the base.
		if (sPath.Length == 0)
			sPath = AbsoluteDirectory;
		if (sRelativePath.Length == 0)
			return sPath;
		return sPath + System.IO.Path.DirectorySeparatorChar + sRelativePath;
	}

	/// <summary>
	/// Text after the last separator, or the whole path if there is none; unlike GetFileTitle, the
	/// extension is kept and nothing is trimmed.
	/// </summary>
	internal static string GetFileName(string path)
	{
		int i = path.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
		if (i == -1)
			return path;
		else
			return path.Substring(i + 1);
	}

	/// <summary>
	/// Text before the last separator, without a trailing separator, or the whole path if there is
	/// none.
	/// </summary>
	internal static string GetFileSystemInfo(string path)
	{
		int i = path.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
		if (i == -1)
			return path;
		else
			return path.Substring(0, i);
	}

	/// <summary>
	/// An existing folder path is passed to OpenUrl; otherwise a message is shown.
	/// </summary>
	internal static void OpenProjectPath(string sTarget)
	{
		if (Directory.Exists(sTarget))
		{
			System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo(sTarget);
			System.Diagnostics.Process process = new System.Diagnostics.Process();
			process.StartInfo = info;

			CompanyLinks.OpenUrl(info.FileName);
		}
		else
		{
			AppUI.DisplayMessageBox("The path " + sTarget + " could not be found.");
		}
	}

	/// <summary>
	/// Same as above for the folder holding an existing file, with separate messages for a missing
	/// file and a missing folder.
	/// </summary>
	internal static void OpenProjectExplorer(string sTarget)
	{
		if (File.Exists(sTarget))
		{
			string path = Path.GetDirectoryName(sTarget);
			if (Directory.Exists(path))
			{
				System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo(path);
				System.Diagnostics.Process process = new System.Diagnostics.Process();
				process.StartInfo = info;

				CompanyLinks.OpenUrl(info.FileName);
			}
			else
			{
				AppUI.DisplayMessageBox("The path " + path + " could not be found.");
			}
		}
		else
		{
			AppUI.DisplayMessageBox("The file " + sTarget + " could not be found.");
		}
	}

	/// <summary>
	/// Rejects an empty target, the install folder itself, a folder inside it, or one that cannot
	/// be created. Each rejection switches batch mode off before showing its message.
	/// </summary>
	internal static bool ValidateTargetPath(string sNamespaceLocation, string installPath)
	{
		if (sNamespaceLocation.Length == 0)
		{
			if (AppUI.EnvIsBatchConversion)
				AppUI.EnvIsBatchConversion = false;
			AppUI.DisplayMessageBox("A folder was not selected for the converted files.");
			return false;
		}

		if (installPath.Length > 0 && sNamespaceLocation == installPath)
		{
			if (AppUI.EnvIsBatchConversion)
				AppUI.EnvIsBatchConversion = false;
			AppUI.DisplayMessageBox("The target folder cannot be the same as the " + App.ProductName + " folder.");
			return false;
		}

		// The appended separator keeps a sibling such as "C:\Tool2" from counting as inside
		// "C:\Tool".
		if (installPath.Length > 0 && StringFunctions.StartsWithWord(sNamespaceLocation, installPath + System.IO.Path.DirectorySeparatorChar.ToString(), true, false))
		{
			if (AppUI.EnvIsBatchConversion)
				AppUI.EnvIsBatchConversion = false;
			AppUI.DisplayMessageBox("The target folder cannot be within the " + App.ProductName + " folder.");
			return false;
		}

		// Creation errors are swallowed; the second Exists check decides the result.
		if (!Directory.Exists(sNamespaceLocation))
		{
			try
			{
				Directory.CreateDirectory(sNamespaceLocation);
			}
			catch
			{
			}
			if (!Directory.Exists(sNamespaceLocation))
			{
				if (AppUI.EnvIsBatchConversion)
					AppUI.EnvIsBatchConversion = false;
				AppUI.DisplayMessageBox("The target folder specified could not be created.");
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Grows the match one '/'-ended segment at a time and stops at the first mismatch, e.g.
	/// "a/b/c" and "a/b/d" give "a/b/".
	/// </summary>
	internal static string GetSharedPath(string path1, string path2)
	{
		string sharedPath = "";
		int found = -1;

		while ((found = path1.IndexOf('/', found + 1)) > -1)
		{
			if (StringFunctions.StartsWithWord(path2, path1.Substring(0, found + 1), false, false))
				sharedPath = path1.Substring(0, found + 1);
			else
				return sharedPath;
		}

		return sharedPath;
	}

	/// <summary>
	/// Splits both paths on path1's separator (backslash first, then '/') and returns the segments
	/// after their common start, e.g. "a\b\c" and "a\b\d\e" give "\c\" and "\d\e\". Paths equal
	/// ignoring case, or a path1 without any separator, leave both results empty.
	/// </summary>
	internal static void ProcessExportProject(string path1, string path2, out string relativePath1, out string relativePath2)
	{
		relativePath1 = "";
		relativePath2 = "";

		if (path1.ToUpper() == path2.ToUpper())
			return;

		char c = '\0';
		if (path1.IndexOf("\\") > -1)
			c = '\\';
		else if (path1.IndexOf('/') > -1)
			c = '/';

		if (c != '\0')
		{
			string[] parts1 = StringFunctions.SplitOutsideBrackets(path1, c, false);
			string[] parts2 = StringFunctions.SplitOutsideBrackets(path2, c, false);
			relativePath1 = System.IO.Path.DirectorySeparatorChar.ToString();
			relativePath2 = System.IO.Path.DirectorySeparatorChar.ToString();

			for (int i = 0; i < parts1.Length; i++)
			{
				// path2 ran out of segments, so only path1's remaining segments are reported.
				if (i == parts2.Length)
				{
					for (int j = i; j < parts1.Length; j++)
					{
						relativePath1 += parts1[j] + System.IO.Path.DirectorySeparatorChar;
					}
					return;
				}
				else if (parts1[i] != parts2[i])
				{
					for (int j = i; j < parts1.Length; j++)
					{
						relativePath1 += parts1[j] + System.IO.Path.DirectorySeparatorChar;
					}
					for (int j = i; j < parts2.Length; j++)
					{
						relativePath2 += parts2[j] + System.IO.Path.DirectorySeparatorChar;
					}
					return;
				}
				else if (i == parts1.Length - 1 && i < parts2.Length - 1)
				{
					for (int j = i + 1; j < parts2.Length; j++)
					{
						relativePath2 += parts2[j] + System.IO.Path.DirectorySeparatorChar;
					}
					return;
				}
			}
		}
	}
}
