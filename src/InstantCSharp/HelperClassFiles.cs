/*
 * Keeps a registry of generated helper source texts, one per helper kind, each holding a file
 * name, its content and a project-file compile entry. Conversion code marks kinds as needed.
 * Output then takes one of two routes: the needed contents are appended to a code string, or they
 * are written as separate files and the project text is cut down to the needed entries. Everything
 * shares the per-kind IsNeeded flags. AppendNeededClasses clears those flags, so anything that
 * reads them must run before it.
 */
using System;
using System.Text;

namespace InstantCSharp
{
    internal static class HelperClassFiles
    {
        /// <summary>
        /// Maps each kind to its file record. The records are reference objects, so code can change
        /// their flags while looping over the keys without changing the dictionary itself.
        /// </summary>
        private static System.Collections.Generic.Dictionary<HelperClassKind, HelperClassFiles.HelperClassFile> helperClassFiles = new System.Collections.Generic.Dictionary<HelperClassKind, HelperClassFiles.HelperClassFile>();

        /// <summary>
        /// Runs once before first use of the class, so the registry is filled before any kind can
        /// be marked.
        /// </summary>
        static HelperClassFiles()
        {
            Initialize();
        }

        /// <summary>
        /// Clears the registry before adding, so this can be called again without Add throwing on
        /// duplicate keys; doing so also drops every IsNeeded flag.
        /// </summary>
        internal static void Initialize()
        {
            helperClassFiles.Clear();
            helperClassFiles.Add(HelperClassKind.Collection, new HelperClassFile(HelperClasses.VBCollectionFileName, HelperClasses.ClassToSimulateVBCollection));
            helperClassFiles.Add(HelperClassKind.MyComputer, new HelperClassFile(HelperClasses.MyComputerFileName, HelperClasses.ClassToSimulateMyComputer));
            helperClassFiles.Add(HelperClassKind.MyApplication, new HelperClassFile(HelperClasses.MyApplicationFileName, HelperClasses.ClassToSimulateMyApplication));
            helperClassFiles.Add(HelperClassKind.MyApplicationPartial, new HelperClassFile(HelperClasses.MyApplicationPartialFileName, HelperClasses.ClassToSimulateMyApplicationPartial));
            helperClassFiles.Add(HelperClassKind.ThreadSafeObjectProvider, new HelperClassFile(HelperClasses.ThreadSafeObjectProviderFileName, HelperClasses.ClassToSimulateThreadSafeObjectProvider));
            helperClassFiles.Add(HelperClassKind.ValClass, new HelperClassFile("SimulateVal.cs", HelperClasses.ClassToSimulateValFunction));
            helperClassFiles.Add(HelperClassKind.IsNumericClass, new HelperClassFile("SimulateIsNumeric.cs", HelperClasses.ClassToSimulateIsNumericFunction));
            helperClassFiles.Add(HelperClassKind.IsDateClass, new HelperClassFile("SimulateIsDate.cs", HelperClasses.ClassToSimulateIsDateFunction));
            helperClassFiles.Add(HelperClassKind.DateDiffClass, new HelperClassFile("SimulateDateDiff.cs", HelperClasses.ClassToSimulateDateDiffFunction));
            helperClassFiles.Add(HelperClassKind.MidStatementClass, new HelperClassFile("SimulateMidStatement.cs", HelperClasses.ClassToSimulateMidStatement));
            helperClassFiles.Add(HelperClassKind.RightClass, new HelperClassFile("SimulateRight.cs", HelperClasses.ClassToSimulateRightFunction));
            helperClassFiles.Add(HelperClassKind.LeftClass, new HelperClassFile("SimulateLeft.cs", HelperClasses.ClassToSimulateLeftFunction));
            helperClassFiles.Add(HelperClassKind.MidFunctionClass, new HelperClassFile("SimulateMidFunction.cs", HelperClasses.ClassToSimulateMidFunction));
            helperClassFiles.Add(HelperClassKind.ReplaceClass, new HelperClassFile("SimulateReplace.cs", HelperClasses.ClassToSimulateReplaceFunction));
            helperClassFiles.Add(HelperClassKind.StrReverseClass, new HelperClassFile("SimulateStrReverse.cs", HelperClasses.ClassToSimulateStrReverseFunction));
            helperClassFiles.Add(HelperClassKind.VBPaddingClass, new HelperClassFile("SimulatePadding.cs", HelperClasses.ClassToSimulateVBPadding));
            helperClassFiles.Add(HelperClassKind.VBNumericCasts, new HelperClassFile("SimulateNumericCasts.cs", HelperClasses.ClassToSimulateVBNumericCasts));
            helperClassFiles.Add(HelperClassKind.VBCommandLineArgs, new HelperClassFile("SimulateCommandLineArgs.cs", HelperClasses.ClassToSimulateVBCommandLineArgs));
        }
        /// <summary>
        /// Ignores kinds that are not registered.
        /// </summary>
        internal static void MarkNeeded(HelperClassKind kind)
        {
            if (helperClassFiles.ContainsKey(kind))
            {
                // MyComputer is never marked while the ConvertMyComputer setting is off, so its
                // file is neither appended nor written.
                if (kind == HelperClassKind.MyComputer && ! ConversionSettings.ConvertMyComputer)
                {
                    return;
                }
                helperClassFiles[kind].IsNeeded = true;
            }
        }

        /// <summary>
        /// Returns false for an unregistered kind instead of throwing on the dictionary lookup.
        /// </summary>
        internal static bool IsNeeded(HelperClassKind kind)
        {
            return helperClassFiles.ContainsKey(kind) && helperClassFiles[kind].IsNeeded;
        }

        internal static void ResetAll()
        {
            foreach (HelperClassKind kind in helperClassFiles.Keys)
            {
                helperClassFiles[kind].IsNeeded = false;
            }
        }

        /// <summary>
        /// Appends the content of each needed class after two line breaks. Because each flag is
        /// cleared once its class is added, a second call appends nothing until kinds are marked
        /// again.
        /// </summary>
        internal static void AppendNeededClasses(ref string code)
        {
            foreach (HelperClassKind kind in helperClassFiles.Keys)
            {
                if (helperClassFiles[kind].IsNeeded)
                {
                    code += StringConstants.NewLine + StringConstants.NewLine + helperClassFiles[kind].FileContent;
                    helperClassFiles[kind].IsNeeded = false;
                }
            }
        }

        /// <summary>
        /// Writes each needed class to its own UTF-8 file in the folder. Flags are left set, so
        /// RemoveUnneededProjectEntries can still use them afterwards.
        /// </summary>
        internal static void WriteNeededClassFiles(string folder, string rootNamespace)
        {
            // Trailing separators are removed so that joining adds exactly one. TrimEnd drops a
            // whole run, so "C:\out\\" becomes "C:\out", but only the separator kind found last is
            // trimmed.
            if (folder.EndsWith(@"\"))
            {
                folder = folder.TrimEnd('\\');
            }
            else if (folder.EndsWith("/"))
            {
                folder = folder.TrimEnd('/');
            }
            string filePath;
            string fileContent;
            foreach (HelperClassKind kind in helperClassFiles.Keys)
            {
                if (helperClassFiles[kind].IsNeeded)
                {
                    filePath = folder + System.IO.Path.DirectorySeparatorChar + helperClassFiles[kind].FileName;
                    fileContent = helperClassFiles[kind].FileContent;
                    // With an empty root namespace, the My helpers keep their bare namespace.
                    if (rootNamespace.Length > 0)
                    {
                        if (kind == HelperClassKind.MyComputer || kind == HelperClassKind.MyApplication || kind == HelperClassKind.MyApplicationPartial)
                        {
                            // Every match is rewritten, e.g. with root namespace "Demo",
                            // "namespace My" becomes "namespace Demo.My".
                            fileContent = fileContent.Replace("namespace My", "namespace " + rootNamespace + ".My");
                        }
                    }
                    FileUtility.WriteFile(filePath, fileContent, Encoding.UTF8);
                }
            }
        }

        /// <summary>
        /// Adds the entry for every registered kind, needed or not. RemoveUnneededProjectEntries is
        /// the counterpart that later strips the unneeded ones.
        /// </summary>
        internal static void AppendAllProjectEntries(StringBuilder projectText)
        {
            foreach (HelperClassKind kind in helperClassFiles.Keys)
            {
                projectText.Append(helperClassFiles[kind].ProjectEntry);
            }
        }

        internal static void RemoveUnneededProjectEntries(ref string projectText)
        {
            foreach (HelperClassKind kind in helperClassFiles.Keys)
            {
                if (! helperClassFiles[kind].IsNeeded)
                {
                    // Removal works by exact text match, so it only succeeds if the project text
                    // holds the entry exactly as ProjectEntry built it.
                    projectText = projectText.Replace(helperClassFiles[kind].ProjectEntry, "");
                }
            }
        }

        /// <summary>
        /// Holds one helper file's name, content, project entry and its needed flag. The flag
        /// starts false.
        /// </summary>
        private class HelperClassFile
        {
            internal bool IsNeeded;
            internal string FileName;
            internal string FileContent;
            internal string ProjectEntry;
            internal HelperClassFile(string aFileName, string aFileContent)
            {
                FileName = aFileName;
                FileContent = aFileContent;
                // Built once from the file name, e.g. "SimulateVal.cs" gives a line break, the
                // item indent and <Compile Include="SimulateVal.cs" />.
                ProjectEntry = StringConstants.NewLine + ProjectFileConstants.ItemIndent + "<Compile Include=\"" + FileName + "\" />";
            }
        }
    }
}
