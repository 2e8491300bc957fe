/*
 * Static file-system and path helpers for the converter. Source files are read with
 * byte-order-mark detection that falls back to FileSettings.DefaultCodePage, and UTF-8 output
 * follows FileSettings.EmitUtf8Bom when written or appended. Other helpers copy files and
 * directory trees, mirror a directory hierarchy and later prune empty directories, optionally only
 * those the mirror recorded as created. They also save analysis results with numbered backups,
 * build relative paths through Uri, resolve leading ".." segments and validate a conversion target
 * folder. Messages go through AppUI, and SaveAnalysisResults stores the chosen folder in
 * AppLocalStorage.FolderSelected.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Text;
using System.IO;

namespace InstantCSharp
{
    internal static class PathFunctions
    {
        /// <summary>
        /// Takes the text after the last directory separator and cuts it at the last dot, so
        /// "C:\Sln\My.App.sln" gives "My.App"; a name without a dot is returned whole.
        /// </summary>
        internal static string GetProjectNameFromSolutionFilePath(string solutionFilePath)
        {
            string baseName;
            int ls = solutionFilePath.LastIndexOf(Path.DirectorySeparatorChar);
            if (ls > -1)
                baseName = solutionFilePath.Substring(ls + 1).Trim();
            else
                baseName = solutionFilePath;

            int ps = baseName.LastIndexOf('.');
            if (ps > -1)
                return baseName.Substring(0, ps);
            else
                return baseName;
        }

        internal static void ReadSourceFile(string sourceFilePath, out string codeInput, out Encoding sourceFileEncoding)
        {
            // The third argument enables byte-order-mark detection, so a BOM overrides the default
            // code page; CurrentEncoding is read after ReadToEnd so it reports the encoding
            // actually detected.
            using (StreamReader sr = new StreamReader(sourceFilePath, Encoding.GetEncoding(FileSettings.DefaultCodePage), true))
            {
                codeInput = sr.ReadToEnd();
                sourceFileEncoding = sr.CurrentEncoding;
                sr.Close();
            }
        }

        internal static void ReadSourceFile(string sourceFilePath, out string codeInput)
        {
            // Same read as the overload above, without returning the detected encoding.
            using (StreamReader sr = new StreamReader(sourceFilePath, Encoding.GetEncoding(FileSettings.DefaultCodePage), true))
            {
                codeInput = sr.ReadToEnd();
                sr.Close();
            }
        }

        /// <summary>
        /// An existing read-only file is made writable and deleted first, and for a new file its
        /// directory is created if missing; an existing writable file is simply overwritten.
        /// </summary>
        internal static void SaveFile(string filePath, string output, Encoding resultEncoding)
        {
            FileInfo fi;
            string dirPath;
            if (System.IO.File.Exists(filePath))
            {
                fi = new FileInfo(filePath);
                if (fi.IsReadOnly)
                {
                    fi.IsReadOnly = false;
                    File.Delete(filePath);
                }
            }
            else
            {
                dirPath = System.IO.Path.GetDirectoryName(filePath);
                if (!Directory.Exists(dirPath))
                    Directory.CreateDirectory(dirPath);

            }

            Encoding encoding;
            // Any UTF-8 encoding (code page 65001) is replaced, so whether a BOM is written
            // follows FileSettings.EmitUtf8Bom rather than the passed encoding's own setting.
            if (resultEncoding.CodePage == 65001)
                encoding = new UTF8Encoding(FileSettings.EmitUtf8Bom);
            else
                encoding = resultEncoding;

            using (StreamWriter sw = new StreamWriter(filePath, false, encoding))
            {
                sw.Write(output);
                sw.Close();
            }
        }

        internal static void AppendToNewOrExistingFile(string filePath, string output, Encoding resultEncoding)
        {
            Encoding encoding;
            if (resultEncoding.CodePage == 65001)
                encoding = new UTF8Encoding(FileSettings.EmitUtf8Bom);
            else
                encoding = resultEncoding;

            // The append flag creates the file when it does not exist; unlike SaveFile, no missing
            // directory is created.
            using (StreamWriter sw = new StreamWriter(filePath, true, encoding))
            {
                sw.Write(output);
                sw.Close();
            }
        }

        internal static void CopyFileToAnother(string fileToCopyPath, string targetPath)
        {
            // Empty paths and identical paths are ignored, first as written and then as full
            // paths, so copying a file onto itself through a relative form does nothing.
            if (fileToCopyPath.Length == 0 || targetPath.Length == 0 || fileToCopyPath == targetPath)
                return;

            if (Path.GetFullPath(fileToCopyPath) == Path.GetFullPath(targetPath))
                return;

            // File.Copy with overwrite fails on a read-only target, so such a target is made
            // writable and deleted first.
            if (File.Exists(targetPath))
            {
                FileInfo fi = new FileInfo(targetPath);
                if (fi.IsReadOnly)
                {
                    fi.IsReadOnly = false;
                    File.Delete(targetPath);
                }
            }

            File.Copy(fileToCopyPath, targetPath, true);
        }

        internal static void CopyAllFilesFromSourceDirToTargetDir(string sourceDir, string targetDir)
        {
            /* strSourceDir will be copied to strTargetDir */

            if (sourceDir.Length == 0 || targetDir.Length == 0 || sourceDir == targetDir)
                return;

            if (!Directory.Exists(targetDir))
                Directory.CreateDirectory(targetDir);

            // Files at this level are copied first, then each subdirectory is copied recursively
            // into a directory of the same name under the target. File.Copy is called without
            // overwrite, so an existing file at the target raises an exception.
            string[] files = Directory.GetFiles(sourceDir);
            string fileTargetPath;
            foreach (string file in files)
            {
                fileTargetPath = Path.Combine(targetDir, Path.GetFileName(file));
                File.Copy(file, fileTargetPath);
            }

            string dirTargetPath;
            string[] subDirs = Directory.GetDirectories(sourceDir);
            foreach (string subDir in subDirs)
            {
                dirTargetPath = Path.Combine(targetDir, Path.GetFileName(subDir));
                CopyAllFilesFromSourceDirToTargetDir(subDir, dirTargetPath);
            }
        }

        /// <summary>
        /// Adds matches to the caller's list rather than returning a new one. A missing directory
        /// adds nothing, and each directory's files come before those of its subdirectories.
        /// </summary>
        internal static void GetRecursiveListOfFilesFromDirectory(string sourceDir, string pattern, List<string> files)
        {
            if (Directory.Exists(sourceDir))
            {
                string[] items = Directory.GetFiles(sourceDir, pattern);

                files.AddRange(items);

                foreach (string subDir in Directory.GetDirectories(sourceDir))
                    GetRecursiveListOfFilesFromDirectory(subDir, pattern, files);
            }
        }

        internal static void MirrorDirectories(string sourceDir, string targetDir, string originalSourceDir, string originalTargetDir)
        {
            /* This function takes a source directory and creates
               a duplicate heirarchy at the target and does not copy
               the files. */

            if (!Directory.Exists(targetDir))
                Directory.CreateDirectory(targetDir);

            string dir;
            string[] dirs = Directory.GetDirectories(sourceDir);
            for (int i = 0;i < dirs.Length; i++)
            {
                // Each child path is mapped by replacing every occurrence of originalSourceDir
                // with originalTargetDir, and the original roots stay fixed through the recursion.
                // With "C:\Src" and "D:\Out", the child "C:\Src\A\B" becomes "D:\Out\A\B".
                dir = dirs[i].Replace(originalSourceDir,originalTargetDir);
                MirrorDirectories(dirs[i], dir, originalSourceDir, originalTargetDir);
            }
        }

        internal static void MirrorDirectories(string sourceDir, string targetDir, string originalSourceDir, string originalTargetDir, List<string> createdList)
        {
            /* This function takes a source directory and creates
               a duplicate heirarchy at the target and does not copy
               the files. */

            if (!Directory.Exists(targetDir))
            {
                Directory.CreateDirectory(targetDir);
                // Only directories this call actually creates are recorded, so the matching
                // DeleteDirectoryOnlyIfEmpty overload can later remove just those and leave
                // pre-existing ones.
                createdList.Add(targetDir);
            }

            string dir;
            string[] dirs = Directory.GetDirectories(sourceDir);
            for (int i = 0; i < dirs.Length; i++)
            {
                dir = dirs[i].Replace(originalSourceDir, originalTargetDir);
                MirrorDirectories(dirs[i], dir, originalSourceDir, originalTargetDir, createdList);
            }
        }

        internal static void DeleteDirectoryOnlyIfEmpty(string dirPath)
        {
            if (Directory.Exists(dirPath))
            {
                // Files are counted across the whole subtree. With none, the tree is deleted in
                // one call; otherwise each subdirectory is checked the same way, so empty branches
                // are pruned while directories holding files survive.
                string[] files = Directory.GetFiles(dirPath, "*.*", SearchOption.AllDirectories);

                if (files.Length == 0)
                {
                    try
                    {
                        // Will fail if directories are in use, which is fine
                        Directory.Delete(dirPath, true);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    foreach (string subDir in Directory.GetDirectories(dirPath))
                        DeleteDirectoryOnlyIfEmpty(subDir);
                }
            }
        }

        internal static void DeleteDirectoryOnlyIfEmpty(string dirPath, List<string> createdList)
        {
            if (Directory.Exists(dirPath))
            {
                string[] files = Directory.GetFiles(dirPath, "*.*", SearchOption.AllDirectories);

                if (files.Length == 0)
                {
                    // An empty directory that is not in createdList is left in place, and its
                    // subdirectories are not visited either, since recursion happens only when
                    // files exist.
                    if (createdList.Contains(dirPath))
                    {
                        try
                        {
                            // Will fail if directories are in use, which is fine
                            Directory.Delete(dirPath, true);
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    foreach (string subDir in Directory.GetDirectories(dirPath))
                        DeleteDirectoryOnlyIfEmpty(subDir, createdList);
                }
            }
        }

        internal static void SaveAnalysisResults(string filePath, string analysisResults)
        {
            // A blank result only shows a message; an empty filePath opens a save dialog, and
            // cancelling that dialog ends the save.
            if (analysisResults.Trim().Length == 0)
            {
                AppUI.DisplayMessageBox("There are no conversion results to save at this time");
                return;
            }

            if (filePath.Length == 0)
            {
                string extension = SupportCode.GetFileSaveDialogExtension;

                // Ask for a file to save to
                filePath = AppUI.SaveFileSelected("Save " + SupportCode.LanguageUsedInTarget + " Results", 

                                                             SupportCode.LanguageUsedInTarget + " Code Files (*" + extension + ")|*." + extension + "|" + 
                                                             "All Files (*.*)|*.*", 

                                                             extension,
                                                             AppLocalStorage.FolderSelected,
                                                             "",
                                                             AppUI.MainForm);
                if (filePath.Length == 0)
                    return;
            }

            // Create a backup of the existing file
            if (File.Exists(filePath))
            {
               if (!File.Exists(filePath + ".bak"))
                {
                    File.Move(filePath, filePath + ".bak");
                }
                else
                {
                    // The first backup is named with ".bak"; if that exists, the counter finds the
                    // first free ".bak1", ".bak2" and so on, so earlier backups are never
                    // overwritten.
                    int fileCtr = 1;
                    while (File.Exists(filePath + ".bak" + fileCtr.ToString()))
                        fileCtr += 1;

                    File.Move(filePath, filePath + ".bak" + fileCtr.ToString());
                }
            }

            // This folder is passed as the starting-folder argument the next time the save dialog
            // opens.
            AppLocalStorage.FolderSelected = Path.GetDirectoryName(filePath);

            // Results are trimmed and each line feed is replaced with TextFunctions.NL before
            // being written as UTF-8.
            string output = analysisResults.Trim().Replace("\n", TextFunctions.NL);

            PathFunctions.SaveFile(filePath, output, new UTF8Encoding(FileSettings.EmitUtf8Bom));

            // In console mode a success message is printed and the console run is ended.
            if (AppUI.ConsoleMode)
            {
                System.Console.WriteLine(AppConsoleMessage.ConvertResultsSaveSuccessful);
                AppUI.EndConsoleRun();
            }
        }
   
        public static string ComputeRelativePath(string basePath, string absPath)
        {
            // If the file paths are null or empty there's nothing to do

            if (string.IsNullOrEmpty(basePath) || string.IsNullOrEmpty(absPath))
                return "";

            // Ensure that the paths are URIs that are ready for the
            // calculation below

            Uri baseUri = new Uri(AdjustUri(basePath));
            // AdjustUri makes extension-less paths end in a separator so Uri treats them as
            // directories, and both paths must be absolute because the Uri constructor rejects
            // relative strings. For example, base "C:\Proj" and "C:\Proj\Sub\File.cs" give
            // "Sub/File.cs", which becomes "Sub\File.cs" after the separator replacement.
            Uri absUri = new Uri(AdjustUri(absPath));

            // If the paths do not represent the same type of resource, we
            // return absPath

            if (baseUri.Scheme != absUri.Scheme)
                return absPath;
    
            // Calculates a relative URI as an "unescaped string", which is what
            // this function returns

            Uri relativeUri = baseUri.MakeRelativeUri(absUri);
            // Unescaping turns sequences such as %20 back into their characters.
            string relativePath = Uri.UnescapeDataString(relativeUri.ToString());
    
            // Make sure that relative, local paths use the local path separator

            if (string.Equals(absUri.Scheme, Uri.UriSchemeFile, StringComparison.OrdinalIgnoreCase))
            {
                relativePath = relativePath
                    .Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            }
    
            return relativePath;
        }

        private static string AdjustUri(string path)
        {
            // A path counts as a file when its last segment has an extension, so a directory name
            // containing a dot gets no trailing separator.
            return (Path.HasExtension(path) || StringFunctions.EndsWith(path, Path.DirectorySeparatorChar)) ? path : (path + Path.DirectorySeparatorChar);
        }

        internal static string ReplaceUponDirLevels(string sourceDir, string pathUponDirLevels)
        {
            /* This function takes a path with "..", e.g. "..\..\blah" and replaces 
             * with strStart PATH.
             * 
             * "..\..\blah" with sourceDir equal to C:\Test\MyDir\MyDir2 would be replaced out with
             *  C:\Test\blah
             *  
             *  // Essentially replaced out ".." means jump back one dir, be more precise, jump back 
             *  to the parent of the reference directory
            */

            string sourceDirTemp = "";

            // Each pass drops the first three characters (".." plus a separator) and moves one
            // level up, starting from sourceDir and then from the last ancestor found; a lone ".."
            // empties the remainder.
            while (StringFunctions.IndexOf(pathUponDirLevels, "..", 0) > -1)
            {
                if (pathUponDirLevels == "..")
                    pathUponDirLevels = "";
                else
                    pathUponDirLevels = pathUponDirLevels.Substring(3);

                DirectoryInfo info = null;
                if (sourceDirTemp.Length == 0)
                    info = Directory.GetParent(sourceDir);
                else
                    info = Directory.GetParent(sourceDirTemp);

                // At a root, GetParent returns null and the current ancestor is kept, so extra
                // ".." segments do not climb further.
                if (info != null)
                    sourceDirTemp = info.FullName;
            }

            // Pick off the end of the remaining sibling directories, 
            // appending onto the start ancestor dir found
            if (pathUponDirLevels.Length == 0)
                return sourceDirTemp;
            else
                return sourceDirTemp + Path.DirectorySeparatorChar + pathUponDirLevels;
        }

        internal static string GetFileName_From_Path_Portions(string filePath)
        {
            // Returns the text after the last separator, or the whole string when there is none.
            int lastSlash = filePath.LastIndexOf(Path.DirectorySeparatorChar);
            if (lastSlash == -1)
                return filePath;
            else
                return filePath.Substring(lastSlash + 1);
        }

        internal static string ParentPath(string filePathOnly)
        {
            int lastSlash = filePathOnly.LastIndexOf(Path.DirectorySeparatorChar);

            // no slash, then parent IS the whole thing passed in
            if (lastSlash == -1)
                return filePathOnly;
            else
                return filePathOnly.Substring(0, lastSlash);
        }

        /// <summary>
        /// Starts a process for the directory path when it exists; otherwise a message names the
        /// missing path.
        /// </summary>
        internal static void OpenSourceDirectory(string textBoxVal)
        {
            if (Directory.Exists(textBoxVal))
            {
                Process proc = new Process();
                proc.StartInfo = new ProcessStartInfo(textBoxVal);
                proc.Start();
            }
            else
                AppUI.DisplayMessageBox("The path " + textBoxVal + " could not be found.");
        }

        internal static void OpenConvDirectory(string textBoxVal)
        {
            // Opens the folder that contains an existing file, and reports a missing file or
            // folder by message instead.
            if (File.Exists(textBoxVal))
            {
                String pathPartOnly = Path.GetDirectoryName(textBoxVal);
                if (Directory.Exists(pathPartOnly))
                {
                    Process proc = new Process();
                    proc.StartInfo = new ProcessStartInfo(pathPartOnly);
                    proc.Start();
                }
                else
                    AppUI.DisplayMessageBox("The path " + pathPartOnly + " could not be found.");
            }
            else
                AppUI.DisplayMessageBox("The file " + textBoxVal + " could not be found.");
        }

        internal static bool ValidConvTargetDir(string convTargetDir, string dirApiSource)
        {
            // Rejects an empty target, a target equal to the source folder and a target inside it;
            // the two source checks apply only when dirApiSource is set.
            if (convTargetDir.Length == 0)
            {
                AppUI.DisplayToMessageBoxOrConsole("A folder was not selected for the converted files.");
                return false;
            }

            if (dirApiSource.Length > 0 && convTargetDir == dirApiSource)
            {
                AppUI.DisplayToMessageBoxOrConsole("The target folder cannot be the same as the " + SupportCode.SourceLang + " folder.");
                return false;
            }

            // The separator is appended before the prefix test, so "C:\Src2" is not taken as
            // inside "C:\Src" while "C:\Src\Out" is; the match has to start at position 0.
            if (dirApiSource.Length > 0 && 
                TextFunctions.ParsePosition(convTargetDir, dirApiSource + Path.DirectorySeparatorChar, 0, true,false) == 0)
            {
                AppUI.DisplayToMessageBoxOrConsole("The target folder cannot be within the " + SupportCode.SourceLang + " folder.");
                return false;
            }

            if (!Directory.Exists(convTargetDir))
            {
                // Creation errors are swallowed, the Exists check below decides the result, and
                // console mode also prints the path.
                try
                {
                    Directory.CreateDirectory(convTargetDir);
                }
                catch
                {
                }

                if (!Directory.Exists(convTargetDir))
                {
                    if (AppUI.ConsoleMode)
                    {
                        System.Console.WriteLine("The target folder specified could not be created.  The target specified was " +
                                                convTargetDir + ".");
                    }
                    else
                        AppUI.DisplayMessageBox("The target folder specified could not be created.");

                    return false;
                }
            }
                
            return true;
        }

        internal static string ReturnDirStemIfCommonToStrings(string val1, string val2)
        {
            string dirStem = "";

            int pos = -1;
            // Each '/' in val1 extends the stem while val2 begins with val1 up to and including
            // that slash, and the first mismatch returns the stem so far. For "a/b/c.txt" and
            // "a/b/d.txt" this gives "a/b/"; with no shared directory it gives an empty string.
            while ((pos = val1.IndexOf('/',pos+1)) > -1)
            {
                if (TextFunctions.BeginsWith(val2, val1.Substring(0, pos + 1), false, false))
                    dirStem = val1.Substring(0, pos + 1);
                else
                    return dirStem;
            }


            return dirStem;
        }

        internal static void FindDivergingDirPaths(string dirPath1, string dirPath2, out string relDirPath1, out string relDirPath2)
        {
            relDirPath1 = "";
            relDirPath2 = "";

            // Paths that are equal ignoring case leave both results empty. So does a dirPath1 with
            // neither a backslash nor a slash, since the delimiter is chosen from dirPath1 alone.
            if (dirPath1.ToUpper() == dirPath2.ToUpper())
                return;

            char delim = '\0';
            if (StringFunctions.IndexOf(dirPath1, "\\") > -1)
                delim = '\\';
            else if (dirPath1.IndexOf('/') > -1)
                delim = '/';

            if (delim != '\0')
            {
                string[] dirNames1 = TextFunctions.SplitString(dirPath1, delim, false);
                string[] dirNames2 = TextFunctions.SplitString(dirPath2, delim, false);

                // Both results start with a separator and list the remaining names, each followed
                // by a separator, and names are compared case-sensitively. For "C:\A\B\C" and
                // "C:\A\D", names match up to "A", so relDirPath1 becomes "\B\C\" and relDirPath2
                // becomes "\D\" with a backslash separator.
                relDirPath1 = Path.DirectorySeparatorChar.ToString();
                relDirPath2 = Path.DirectorySeparatorChar.ToString();

                for (int i = 0;i < dirNames1.Length;i++)
                {
                    // dirPath2 ran out first, so only dirPath1's remaining names are added.
                    if (i == dirNames2.Length)
                    {
                        for (int j = i; j < dirNames1.Length; j++)
                            relDirPath1 += dirNames1[j] + Path.DirectorySeparatorChar;

                        return;

                    }

                    if (dirNames1[i] != dirNames2[i])
                    {
                        for (int j = i; j < dirNames1.Length; j++)
                            relDirPath1 += dirNames1[j] + Path.DirectorySeparatorChar;
                        for (int j = i; j < dirNames2.Length; j++)
                            relDirPath2 += dirNames2[j] + Path.DirectorySeparatorChar;

                        return;
                    }

                    // If reaches the leaf dir tht is larger that the other, 
                    // return last element
                    if (i == dirNames1.Length - 1 && i < dirNames2.Length - 1)
                    {
                        for (int j = i + 1; j < dirNames2.Length; j++)
                            relDirPath2 += dirNames2[j] + Path.DirectorySeparatorChar;

                        return;
                    }
                }
            }
        }
    }

}
