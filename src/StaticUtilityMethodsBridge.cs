/*
 * Copies a list of project files into an output folder, rewriting each one for the other language
 * of the VB/C# pair. ConvertFilesInList drives the work: for each file it builds the destination
 * path, reads the text and passes page, config, webinfo, XAML, user and resx files to a matching
 * rewrite. It then replaces embedded folder paths and writes the result back in the encoding it
 * was read with. ConvertWebinfo and ConvertFileConfigContents are rewrites it calls, and
 * UniversalSubConvertSolutionContents swaps project identifiers in a solution's text.
 * App.SourceLanguage sets the direction of each swap, and a read or write failure on one file is
 * reported before the loop moves on.
 */
using System;
using System.IO;

internal static class StaticUtilityMethodsBridge
{
	/// <summary>
	/// subPathForNewFileList is read at the same index as filesToConvert, so it needs at least as
	/// many entries. An empty or null entry puts the file directly under PathToConvertStart.
	/// serverNameForNewFile holds whatever the last .webinfo file produced, or "" if there was
	/// none.
	/// </summary>
	internal static void ConvertFilesInList(System.Collections.Generic.List<string> filesToConvert, string PathToConvertStart, string PathToConvertEnd, System.Collections.Generic.List<string> subPathForNewFileList, out string serverNameForNewFile, System.Collections.Generic.List<string> fileNamesForSnippetGeneration)
	{
		serverNameForNewFile = "";
		string fileName = "";
		string newFilePath = "";
		// fileName and newFilePath are reassigned on every pass; ConvertXaml and ConvertWebinfo
		// may change them by ref before the write.
		for (int i = 0; i < filesToConvert.Count; i++)
		{
			fileName = System.IO.Path.GetFileName(filesToConvert[i]);
			string subPath = subPathForNewFileList[i];
			// For example, with PathToConvertStart "D:\Out", subPath "Web" and file "a.aspx" on
			// Windows, the result is "D:\Out\Web\a.aspx", and "D:\Out\Web" is created first if it
			// is missing.
			if (subPath == null || subPath.Length == 0)
			{
				newFilePath = PathToConvertStart + System.IO.Path.DirectorySeparatorChar + fileName;
			}
			else
			{
				string newFolder = PathToConvertStart + System.IO.Path.DirectorySeparatorChar + subPath;
				newFilePath = newFolder + System.IO.Path.DirectorySeparatorChar + fileName;
				if (!System.IO.Directory.Exists(newFolder))
				{
					System.IO.Directory.CreateDirectory(newFolder);
				}
			}
			// The full source path is recorded in upper case before the read is attempted, so
			// files that later fail to read or are skipped are still listed.
			fileNamesForSnippetGeneration.Add(filesToConvert[i].ToUpper());
			string fileContent = "";
			System.Text.Encoding fileEncoding;
			try
			{
				// The encoding read here is passed to WriteTextFile later so the copy keeps the
				// same encoding.
				FileUtility.ReadTextFile(filesToConvert[i], out fileContent, out fileEncoding);
			}
			catch (System.Exception)
			{
				AppUI.DisplayToMessageBoxOrConsole("The file " + filesToConvert[i] + " could not be accessed. You'll have to copy and modify this file manually.");
				// An unreadable file is reported and not written, but it stays in
				// fileNamesForSnippetGeneration.
				continue;
			}
			// A non-empty result marks the file as a page, and every other kind is matched by its
			// name ending in the else branch.
			string ignoreType = ASPcode.LookForAspType(fileName);
			if (ignoreType.Length > 0)
			{
				// This runs on every page before any directive conversion, even when ASP.NET
				// conversion is off.
				ASPcode.ProtectExtensionTargetedPhraseInPage(ref fileContent);
				// The page is skipped without being written only when ASP.NET conversion is on,
				// the content has embedded code in the source language and ConvertPageDirective
				// returns false. Otherwise it falls through to the path replacement and write.
				if (ConverterOptions.ConvertAspNet && ((App.SourceLanguage == CodeLanguage.VBCode && ASPcode.ContainsJSPVBCode(fileContent) && !StatementConverter.ConvertPageDirective(ref fileContent, false)) || (App.SourceLanguage == CodeLanguage.CSharpCode && ASPcode.ContainsJSPCSharpCode(fileContent) && !StatementConverter.ConvertPageDirective(ref fileContent, false))))
				{
					continue;
				}
			}
			else
			{
				// WEB.CONFIG is tested before the general .CONFIG ending, because a web.config
				// name also ends in .CONFIG and would otherwise get the generic config rewrite.
				if (StringFunctions.EndsWithWord(fileName, "WEB.CONFIG", true, false))
				{
					ProjectConvertor.ConvertWebConfig(ref fileContent);
				}
				else if (StringFunctions.EndsWithWord(fileName, ".CONFIG", true, false))
				{
					ConvertFileConfigContents(ref fileContent);
				}
				else if (StringFunctions.EndsWithWord(fileName, ".WEBINFO", true, false))
				{
					StaticUtilityMethodsBridge.ConvertWebinfo(ref fileContent, out serverNameForNewFile, ref newFilePath, PathToConvertEnd, PathToConvertStart);
				}
				else if (StringFunctions.EndsWithWord(fileName, ".XAML", true, false))
				{
					// Outside a WPF project a .xaml file is copied with only the folder-path
					// replacement below.
					if (ProjectFileUtilities.IsWpfProject)
					{
						ProjectConvertor.ConvertXaml(ref fileContent, ref fileName, ref newFilePath);
					}
				}
				else if (StringFunctions.EndsWithWord(fileName, ".USER", true, false))
				{
					// Each opening and closing form, plain and E-prefixed, is swapped separately,
					// and the direction follows the source language.
					if (App.SourceLanguage == CodeLanguage.VBCode)
					{
						fileContent = fileContent.Replace("<VisualBasic", "<CSHARP");
						fileContent = fileContent.Replace("<EVisualBasic", "<ECSHARP");
						fileContent = fileContent.Replace("</VisualBasic", "</CSHARP");
						fileContent = fileContent.Replace("</EVisualBasic", "</ECSHARP");
					}
					else if (App.SourceLanguage == CodeLanguage.CSharpCode)
					{
						fileContent = fileContent.Replace("<CSHARP", "<VisualBasic");
						fileContent = fileContent.Replace("<ECSHARP", "<EVisualBasic");
						fileContent = fileContent.Replace("</CSHARP", "</VisualBasic");
						fileContent = fileContent.Replace("</ECSHARP", "</EVisualBasic");
					}
					// The destination name gets the same extension and project-name swaps that
					// ConvertWebinfo applies.
					StringFunctions.ReplaceWordAnywhere(ref newFilePath, App.VBNETFileExtension, App.CSharpFileExtension, false, false, false);
					if (App.SourceLanguage == CodeLanguage.VBCode)
					{
						StringFunctions.ReplaceWordAnywhere(ref newFilePath, ".vbdproj.", ".csdproj.", false, false, false);
					}
					else
					{
						StringFunctions.ReplaceWordAnywhere(ref newFilePath, ".csdproj.", ".vbdproj.", false, false, false);
					}
				}
				else if (StringFunctions.EndsWithWord(fileName, ".RESX", true, false))
				{
					// Extension text is replaced in both its stored case and upper case.
					fileContent = fileContent.Replace(App.VBNETFileExtension, App.CSharpFileExtension);
					fileContent = fileContent.Replace(App.VBNETFileExtension.ToUpper(), App.CSharpFileExtension.ToUpper());
				}
			}
			// Occurrences of PathToConvertEnd inside the content are replaced by
			// PathToConvertStart, first as given and then with backslashes turned into forward
			// slashes. For example, "C:\Src\App" is also matched as "C:/Src/App", which catches
			// paths written in URL or XML style.
			StringFunctions.ReplaceWordAnywhere(ref fileContent, PathToConvertEnd, PathToConvertStart, true, false, false);
			StringFunctions.ReplaceWordAnywhere(ref fileContent, PathToConvertEnd.Replace("\\", "/"), PathToConvertStart.Replace("\\", "/"), true, false, false);
			try
			{
				if (System.IO.File.Exists(newFilePath))
				{
					// Setting Normal clears a read-only flag on an existing destination file so
					// the write can overwrite it.
					System.IO.File.SetAttributes(newFilePath, System.IO.FileAttributes.Normal);
				}
				FileUtility.WriteTextFile(newFilePath, fileContent, fileEncoding);
			}
			catch (System.Exception)
			{
				// A write failure is reported, and the loop continues with the next file.
				AppUI.DisplayToMessageBoxOrConsole("The file " + filesToConvert[i] + " could not be converted. You'll have to copy and modify this file manually.");
			}
		}
	}

	/// <summary>
	/// Changes the content and the destination path together, and returns the URLPath value as the
	/// server name. serverNameForNewFile is reset to "" first, so a file without a usable URLPath
	/// clears any earlier value.
	/// </summary>
	internal static void ConvertWebinfo(ref string convertedFileContent, out string serverNameForNewFile, ref string newFilePath, string PathToConvertEnd, string PathToConvertStart)
	{
		serverNameForNewFile = "";
		convertedFileContent = convertedFileContent.Replace(App.VBNETFileExtension, App.CSharpFileExtension);
		// The upper-case form of the source extension is replaced by the C# extension exactly as
		// stored, without upper-casing it.
		convertedFileContent = convertedFileContent.Replace(App.VBNETFileExtension.ToUpper(), App.CSharpFileExtension);
		if (App.SourceLanguage == CodeLanguage.VBCode)
		{
			convertedFileContent = convertedFileContent.Replace(".vbdproj", ".csdproj");
		}
		else
		{
			convertedFileContent = convertedFileContent.Replace(".csdproj", ".vbdproj");
		}
		StringFunctions.ReplaceWordAnywhere(ref newFilePath, App.VBNETFileExtension, App.CSharpFileExtension, false, false, false);
		if (App.SourceLanguage == CodeLanguage.VBCode)
		{
			StringFunctions.ReplaceWordAnywhere(ref newFilePath, ".vbdproj.", ".csdproj.", false, false, false);
		}
		else
		{
			StringFunctions.ReplaceWordAnywhere(ref newFilePath, ".csdproj.", ".vbdproj.", false, false, false);
		}
		// A match at position 0 counts as not found, because the check below is > 0 and not > -1.
		int urlPathIndex = StringFunctions.IndexOfInCode(convertedFileContent, "URLPath = ", 0, false, false, false);
		if (urlPathIndex > 0)
		{
			// The quoted value is the text between the first double quote after "URLPath = " and
			// the next one. If either quote is missing, the server name stays "" and the localhost
			// swap is not done.
			int openingQuoteIndex = StringFunctions.IndexOf(convertedFileContent, "\"", urlPathIndex);
			if (openingQuoteIndex > -1)
			{
				int closingQuoteIndex = StringFunctions.IndexOf(convertedFileContent, "\"", openingQuoteIndex + 1);
				if (closingQuoteIndex > -1)
				{
					DirectoryInfo dirInfoPathToConvert = new DirectoryInfo(PathToConvertEnd);
					DirectoryInfo dirInfoPathToConvert2 = new DirectoryInfo(PathToConvertStart);
					// Only the last folder names of the two paths are swapped inside localhost
					// URLs. For example, "localhost/OldApp/" becomes "localhost/NewApp/". The
					// substring is taken before the swap and swapped on its own, so the quote
					// indices found earlier still hold.
					serverNameForNewFile = convertedFileContent.Substring(openingQuoteIndex + 1, closingQuoteIndex - openingQuoteIndex - 1).Replace("localhost/" + dirInfoPathToConvert.Name + "/", "localhost/" + dirInfoPathToConvert2.Name + "/");
					convertedFileContent = convertedFileContent.Replace("localhost/" + dirInfoPathToConvert.Name + "/", "localhost/" + dirInfoPathToConvert2.Name + "/");
				}
			}
		}
	}

	/// <summary>
	/// Each identifier is matched in its stored form and in lower case, and is always written in
	/// the replacement's stored case. Nothing changes unless the source and target are C# and VB in
	/// one order or the other.
	/// </summary>
	internal static void UniversalSubConvertSolutionContents(ref string solutionContent)
	{
		if (App.SourceLanguage == CodeLanguage.CSharpCode && App.TargetLanguage == CodeLanguage.VBCode)
		{
			solutionContent = solutionContent.Replace("{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}", "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}");
			solutionContent = solutionContent.Replace("{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}".ToLower(), "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}");
			// Two different source identifiers both map to the same target here, so the reverse
			// branch turns that target back into only the first of them.
			solutionContent = solutionContent.Replace("{FAE04EC1-301F-11D3-BF4B-00C04F79EFBC}", "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}");
			solutionContent = solutionContent.Replace("{FAE04EC1-301F-11D3-BF4B-00C04F79EFBC}".ToLower(), "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}");
			solutionContent = solutionContent.Replace("{B69E3092-B931-443C-ABE7-7E7B65F2A37F}", "{BB063C12-22D6-4E50-A55F-F678D783E61D}");
			solutionContent = solutionContent.Replace("{B69E3092-B931-443C-ABE7-7E7B65F2A37F}".ToLower(), "{BB063C12-22D6-4E50-A55F-F678D783E61D}");
			solutionContent = solutionContent.Replace("{593B0543-81F6-4436-BA1E-4747859CAAE2}", "{EC05E597-79D4-47f3-ADA0-324C4F7C7484}");
			solutionContent = solutionContent.Replace("{593B0543-81F6-4436-BA1E-4747859CAAE2}".ToLower(), "{EC05E597-79D4-47f3-ADA0-324C4F7C7484}");
			solutionContent = solutionContent.Replace("{14822709-B5A1-4724-98CA-57A101D1B079}", "{D59BE175-2ED0-4C54-BE3D-CDAA9F3214C8}");
			solutionContent = solutionContent.Replace("{14822709-B5A1-4724-98CA-57A101D1B079}".ToLower(), "{D59BE175-2ED0-4C54-BE3D-CDAA9F3214C8}");
			solutionContent = solutionContent.Replace("{4D628B5B-2FBC-4AA6-8C16-197242AEB884}", "{68B1623D-7FB9-47D8-8664-7ECEA3297D4F}");
			solutionContent = solutionContent.Replace("{4D628B5B-2FBC-4AA6-8C16-197242AEB884}".ToLower(), "{68B1623D-7FB9-47D8-8664-7ECEA3297D4F}");
		}
		else if (App.SourceLanguage == CodeLanguage.VBCode && App.TargetLanguage == CodeLanguage.CSharpCode)
		{
			solutionContent = solutionContent.Replace("{F184B08F-C81C-45F6-A57F-5ABD9991F28F}", "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}");
			solutionContent = solutionContent.Replace("{F184B08F-C81C-45F6-A57F-5ABD9991F28F}".ToLower(), "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}");
			solutionContent = solutionContent.Replace("{BB063C12-22D6-4E50-A55F-F678D783E61D}", "{B69E3092-B931-443C-ABE7-7E7B65F2A37F}");
			solutionContent = solutionContent.Replace("{BB063C12-22D6-4E50-A55F-F678D783E61D}".ToLower(), "{B69E3092-B931-443C-ABE7-7E7B65F2A37F}");
			solutionContent = solutionContent.Replace("{EC05E597-79D4-47f3-ADA0-324C4F7C7484}", "{593B0543-81F6-4436-BA1E-4747859CAAE2}");
			solutionContent = solutionContent.Replace("{EC05E597-79D4-47f3-ADA0-324C4F7C7484}".ToLower(), "{593B0543-81F6-4436-BA1E-4747859CAAE2}");
			solutionContent = solutionContent.Replace("{D59BE175-2ED0-4C54-BE3D-CDAA9F3214C8}", "{14822709-B5A1-4724-98CA-57A101D1B079}");
			solutionContent = solutionContent.Replace("{D59BE175-2ED0-4C54-BE3D-CDAA9F3214C8}".ToLower(), "{14822709-B5A1-4724-98CA-57A101D1B079}");
			solutionContent = solutionContent.Replace("{68B1623D-7FB9-47D8-8664-7ECEA3297D4F}", "{4D628B5B-2FBC-4AA6-8C16-197242AEB884}");
			solutionContent = solutionContent.Replace("{68B1623D-7FB9-47D8-8664-7ECEA3297D4F}".ToLower(), "{4D628B5B-2FBC-4AA6-8C16-197242AEB884}");
		}
	}

	/// <summary>
	/// Swaps the language names in a config file's defaultLanguage, language and extension
	/// attributes, in the direction set by App.SourceLanguage.
	/// </summary>
	internal static void ConvertFileConfigContents(ref string convertedFileContent)
	{
		string replaceCSharp, replaceDotNet;
		if (App.SourceLanguage == CodeLanguage.VBCode)
		{
			replaceCSharp = "vb";
			replaceDotNet = "c#";
		}
		else
		{
			replaceCSharp = "c#";
			replaceDotNet = "vb";
		}
		// Spacing around "=" is collapsed first so the exact-text swaps below can match. For
		// example, `defaultLanguage = "vb"` becomes `defaultLanguage= "vb"`, then
		// `defaultLanguage="vb"`, then `defaultLanguage="c#"` when the source is VB. Each call
		// removes only one space, so wider spacing is not matched.
		StringFunctions.ReplaceWordAnywhere(ref convertedFileContent, "defaultLanguage =", "defaultLanguage=", true, false, false);
		StringFunctions.ReplaceWordAnywhere(ref convertedFileContent, "defaultLanguage= ", "defaultLanguage=", true, false, false);
		StringFunctions.ReplaceWordAnywhere(ref convertedFileContent, "defaultLanguage=\"" + replaceCSharp + "\"", "defaultLanguage=\"" + replaceDotNet + "\"", true, false, false);
		StringFunctions.ReplaceWordAnywhere(ref convertedFileContent, "defaultLanguage=" + replaceCSharp, "defaultLanguage=" + replaceDotNet, true, false, false);
		if (App.SourceLanguage == CodeLanguage.VBCode)
		{
			// If the target provider name already appears, the method returns here. The
			// defaultLanguage swap above is kept, but the provider, language and extension
			// rewrites are skipped.
			if (StringFunctions.IndexOf(convertedFileContent, "CSharpCodeProvider") > -1)
			{
				return;
			}
			// The qualified name is replaced before the bare one so that the namespace prefix is
			// swapped too.
			StringFunctions.ReplaceWordAnywhere(ref convertedFileContent, "VisualBasic.VBCodeProvider", "CSharp.CSharpCodeProvider", true, false, false);
			StringFunctions.ReplaceWordAnywhere(ref convertedFileContent, "VBCodeProvider", "CSharpCodeProvider", true, false, false);
		}
		else
		{
			if (StringFunctions.IndexOf(convertedFileContent, "VBCodeProvider") > -1)
			{
				return;
			}
			StringFunctions.ReplaceWordAnywhere(ref convertedFileContent, "CSharp.CSharpCodeProvider", "VisualBasic.VBCodeProvider", true, false, false);
			StringFunctions.ReplaceWordAnywhere(ref convertedFileContent, "CSharpCodeProvider", "VBCodeProvider", true, false, false);
		}
		StringFunctions.ReplaceWordAnywhere(ref convertedFileContent, "language =", "language=", true, false, false);
		StringFunctions.ReplaceWordAnywhere(ref convertedFileContent, "language= ", "language=", true, false, false);
		StringFunctions.ReplaceWordAnywhere(ref convertedFileContent, "language=\"" + replaceCSharp + "\"", "language=\"" + replaceDotNet + "\"", true, false, false);
		StringFunctions.ReplaceWordAnywhere(ref convertedFileContent, "language=" + replaceCSharp, "language=" + replaceDotNet, true, false, false);
		if (App.SourceLanguage == CodeLanguage.CSharpCode)
		{
			// The semicolon list form needs its own swap, because the single-name patterns above
			// include the closing quote or the name right after "=" and so don't match a list.
			StringFunctions.ReplaceWordAnywhere(ref convertedFileContent, "language=\"c#;cs;csharp\"", "language=\"vb;vbs;visualbasic;vbscript\"", true, false, false);
			StringFunctions.ReplaceWordAnywhere(ref convertedFileContent, "language=c#;cs;csharp", "language=vb;vbs;visualbasic;vbscript", true, false, false);
		}
		else
		{
			StringFunctions.ReplaceWordAnywhere(ref convertedFileContent, "language=\"vb;vbs;visualbasic;vbscript\"", "language=\"c#;cs;csharp\"", true, false, false);
			StringFunctions.ReplaceWordAnywhere(ref convertedFileContent, "language=vb;vbs;visualbasic;vbscript", "language=c#;cs;csharp", true, false, false);
		}
		StringFunctions.ReplaceWordAnywhere(ref convertedFileContent, "extension =", "extension=", true, false, false);
		StringFunctions.ReplaceWordAnywhere(ref convertedFileContent, "extension= ", "extension=", true, false, false);
		// The extension swap always runs from the VB extension to the C# extension, whatever the
		// source language.
		StringFunctions.ReplaceWordAnywhere(ref convertedFileContent, "extension=\"" + App.VBNETFileExtension + "\"", "extension=\"" + App.CSharpFileExtension + "\"", true, false, false);
		StringFunctions.ReplaceWordAnywhere(ref convertedFileContent, "extension=" + App.VBNETFileExtension, "extension=" + App.CSharpFileExtension, true, false, false);
	}
}
