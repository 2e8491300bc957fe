/*
 * Copies a project's loose files into a destination folder, converting each by kind, and rewrites
 * solution files for the other language. ConvertGeneralFiles walks the file list: it builds each
 * target path, reads the file with its encoding, and sends it down one branch by extension. Code
 * files go to CodeConverter, config files to ConvertValuesInConfigFile, and .webinfo files to
 * FixProjectReferences, which also yields urlPath; XAML, .user and .resx files get their own
 * branches. It then replaces the source project path with the destination in every file and writes
 * it back in its original encoding. ConvertSolutionFile rewrites each Project line, collecting
 * paths and folders and swapping type GUIDs through ConvertProjectTypeGuids and the
 * ProjectTypeGuids table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace ObviRia
{
		/// <summary>
		/// Static helpers with no instance state; every method reads
		/// Globals.CurrentConversionLanguage, which names the language being converted from, to
		/// pick the direction of each replacement.
		/// </summary>
		internal static class Converter_GeneralConversion
		{
				//C# project type guid, then the matching VB project type guid
				private static readonly string[][] ProjectTypeGuids = new string[][]
				{
						new string[] { "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}", "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}" },
						new string[] { "{FAE04EC1-301F-11D3-BF4B-00C04F79EFBC}", "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}" },
						new string[] { "{B69E3092-B931-443C-ABE7-7E7B65F2A37F}", "{BB063C12-22D6-4E50-A55F-F678D783E61D}" },
						new string[] { "{593B0543-81F6-4436-BA1E-4747859CAAE2}", "{EC05E597-79D4-47f3-ADA0-324C4F7C7484}" },
						new string[] { "{14822709-B5A1-4724-98CA-57A101D1B079}", "{D59BE175-2ED0-4C54-BE3D-CDAA9F3214C8}" },
						new string[] { "{4D628B5B-2FBC-4AA6-8C16-197242AEB884}", "{68B1623D-7FB9-47D8-8664-7ECEA3297D4F}" }
				};

				/// <summary>
				/// fileList and relativePath are read by the same index, so relativePath needs at
				/// least as many entries as fileList. urlPath keeps only what the last .webinfo
				/// file in the list produced.
				/// </summary>
				internal static void ConvertGeneralFiles(List<string> fileList, string destination, string sourceProjectPath, List<string> relativePath, out string urlPath, List<string> newProjectPath)
				{
						urlPath = "";
						string currentFile = "";
						string fullProjPath = "";

						for (int i = 0; i < fileList.Count; i++)
						{
								currentFile = Path.GetFileName(fileList[i]);

								string relPath = relativePath[i];
								if (string.IsNullOrEmpty(relPath))
								{
										// With destination "C:\Out", relPath "Forms" and file
										// "Main.vb", the target becomes "C:\Out\Forms\Main.vb",
										// and "C:\Out\Forms" is created if it is missing.
										fullProjPath = destination + System.IO.Path.DirectorySeparatorChar + currentFile;
								}
								else
								{
										string filePath = destination + System.IO.Path.DirectorySeparatorChar + relPath;
										fullProjPath = filePath + System.IO.Path.DirectorySeparatorChar + currentFile;
										if (!Directory.Exists(filePath))
										{
												Directory.CreateDirectory(filePath);
										}
								}

								// Added before the read, so files that later fail to read or
								// convert are still listed.
								newProjectPath.Add(fileList[i].ToUpper());

								string fileContents = "";
								System.Text.Encoding fileEncoding;
								try
								{
										// The encoding found here is the one used when writing, so
										// the output keeps the source's encoding.
										Converter_FileAccess.ReadFileIntoString(fileList[i], out fileContents, out fileEncoding);
								}
								catch
								{
										// A read failure skips the rest of this iteration, so
										// nothing is written for this file.
										AppUI.DisplayToMessageBoxOrConsole("The file " + fileList[i] + " could not be accessed. You'll have to copy and modify this file manually.");
										continue;
								}

								// A non-empty extension marks a code file. The branches are
								// else-if, so the WEB.CONFIG test must come before .CONFIG:
								// web.config also ends in .CONFIG and would otherwise get only the
								// generic config handling.
								string extension = Converter_Generics.GetCodeFileExtension(currentFile);
								if (extension.Length > 0)
								{
										// Runs whether or not ConvertCode is set.
										Converter_Generics.SeparateFileAndCommentText(ref fileContents);

										if (ConversionOptions.ConvertCode)
										{
												if (Globals.CurrentConversionLanguage == CodeLanguage.VisualBasic)
												{
														// Conversion happens only when the content is
														// detected as the source language; otherwise the
														// file is copied as is. If conversion fails,
														// continue skips the path replacement and the write.
														if (Converter_Generics.FileIsVBCode(fileContents) && !CodeConverter.Convert(ref fileContents))
																continue;
												}
												else if (Globals.CurrentConversionLanguage == CodeLanguage.CSharpCode)
												{
														if (Converter_Generics.FileContainsCSharp(fileContents) && !CodeConverter.Convert(ref fileContents))
																continue;
												}
										}
								}
								else if (Converter_StringHelper.EndsWith(currentFile, "WEB.CONFIG", true, false))
								{
										Converter_ApplicationAndSolutionFileConversion.AddSpaceAfterC_InWebConfig(ref fileContents);
								}
								else if (Converter_StringHelper.EndsWith(currentFile, ".CONFIG", true, false))
								{
										ConvertValuesInConfigFile(ref fileContents);
								}
								else if (Converter_StringHelper.EndsWith(currentFile, ".WEBINFO", true, false))
								{
										// fullProjPath is passed by ref so the .webinfo output
										// file can be renamed to the opposite project extension.
										FixProjectReferences(ref fileContents, out urlPath, ref fullProjPath, sourceProjectPath, destination);
								}
								else if (Converter_StringHelper.EndsWith(currentFile, ".XAML", true, false))
								{
										Converter_ApplicationAndSolutionFileConversion.ConvertXamlFile(ref fileContents, ref currentFile, ref fullProjPath);
								}
								else if (Converter_StringHelper.EndsWith(currentFile, ".USER", true, false))
								{
										if (Globals.CurrentConversionLanguage == CodeLanguage.VisualBasic)
										{
												// The E-prefixed tags are replaced separately
												// because "<VisualBasic" is not a substring of
												// "<EVisualBasic".
												fileContents = fileContents.Replace("<VisualBasic", "<CSHARP");
												fileContents = fileContents.Replace("<EVisualBasic", "<ECSHARP");
												fileContents = fileContents.Replace("</VisualBasic", "</CSHARP");
												fileContents = fileContents.Replace("</EVisualBasic", "</ECSHARP");
										}
										else if (Globals.CurrentConversionLanguage == CodeLanguage.CSharpCode)
										{
												fileContents = fileContents.Replace("<CSHARP", "<VisualBasic");
												fileContents = fileContents.Replace("<ECSHARP", "<EVisualBasic");
												fileContents = fileContents.Replace("</CSHARP", "</VisualBasic");
												fileContents = fileContents.Replace("</ECSHARP", "</EVisualBasic");
										}
										// Renames the output file. For example, if
										// ProjectFileExtension is ".vbproj" and the opposite is
										// ".csproj", "App.vbproj.user" is written as
										// "App.csproj.user".
										Converter_StringHelper.ReplaceTextInPlace(ref fullProjPath, Globals.ProjectFileExtension, Globals.OppositeProjectFileExtension, false, false, false);
										if (Globals.CurrentConversionLanguage == CodeLanguage.VisualBasic)
												Converter_StringHelper.ReplaceTextInPlace(ref fullProjPath, ".vbdproj.", ".csdproj.", false, false, false);
										else
												Converter_StringHelper.ReplaceTextInPlace(ref fullProjPath, ".csdproj.", ".vbdproj.", false, false, false);
								}
								else if (Converter_StringHelper.EndsWith(currentFile, ".RESX", true, false))
								{
										// Only the given casing and the all-upper casing of the
										// code-file extension are swapped; other casings stay as
										// they are.
										fileContents = fileContents.Replace(Globals.BaseLanguageFileExtension, Globals.OppositeLanguageFileExtension);
										fileContents = fileContents.Replace(Globals.BaseLanguageFileExtension.ToUpper(), Globals.OppositeLanguageFileExtension.ToUpper());
								}
								// Applies to every file kind. The second pass repeats the
								// replacement with forward slashes, so "C:\Src\App" written as
								// "C:/Src/App" is also redirected.
								Converter_StringHelper.ReplaceTextInPlace(ref fileContents, sourceProjectPath, destination, true, false, false);
								Converter_StringHelper.ReplaceTextInPlace(ref fileContents, sourceProjectPath.Replace("\\", "/"), destination.Replace("\\", "/"), true, false, false);

								try
								{
										// Clears attributes on an existing target so a read-only
										// file there can be overwritten.
										if (File.Exists(fullProjPath))
										{
												File.SetAttributes(fullProjPath, FileAttributes.Normal);
										}
										Converter_FileAccess.WriteStringToFile(fullProjPath, fileContents, fileEncoding);
								}
								catch
								{
										// A write failure is reported and the loop moves on to the
										// next file.
										AppUI.DisplayToMessageBoxOrConsole("The file " + fileList[i] + " could not be converted. You'll have to copy and modify this file manually.");
								}
						}
				}

				/// <summary>
				/// Rewrites project-extension references in .webinfo text, renames fullProjPath the
				/// same way, and returns the URLPath value; urlPath stays empty when the key or its
				/// quotes are not found.
				/// </summary>
				internal static void FixProjectReferences(ref string projectFile, out string urlPath, ref string fullProjPath, string sourceProjectPath, string destination)
				{
						urlPath = "";
						//need to convert .vbproj to .csproj etc
						projectFile = projectFile.Replace(Globals.ProjectFileExtension, Globals.OppositeProjectFileExtension);
						projectFile = projectFile.Replace(Globals.ProjectFileExtension.ToUpper(), Globals.OppositeProjectFileExtension);
						if (Globals.CurrentConversionLanguage == CodeLanguage.VisualBasic)
								projectFile = projectFile.Replace(".vbdproj", ".csdproj");
						else
								projectFile = projectFile.Replace(".csdproj", ".vbdproj");

						Converter_StringHelper.ReplaceTextInPlace(ref fullProjPath, Globals.ProjectFileExtension, Globals.OppositeProjectFileExtension, false, false, false);
						if (Globals.CurrentConversionLanguage == CodeLanguage.VisualBasic)
								Converter_StringHelper.ReplaceTextInPlace(ref fullProjPath, ".vbdproj.", ".csdproj.", false, false, false);
						else
								Converter_StringHelper.ReplaceTextInPlace(ref fullProjPath, ".csdproj.", ".vbdproj.", false, false, false);

						// The search ignores case. A match at position 0 is treated the same as no
						// match.
						int iPos = Converter_StringHelper.IndexOfIgnoreCase(projectFile, "URLPath = ", 0, false, false);
						if (iPos > 0)
						{
								int iPos1 = Converter_StringFunctions.IndexOf(projectFile, "\"", iPos);
								if (iPos1 > -1)
								{
										int iPos2 = Converter_StringFunctions.IndexOf(projectFile, "\"", (iPos1 + 1));
										if (iPos2 > -1)
										{
												DirectoryInfo sourceDir = new DirectoryInfo(sourceProjectPath);
												DirectoryInfo destDir = new DirectoryInfo(destination);
												// DirectoryInfo.Name is the last path segment: with
												// source "C:\Src\MyApp" and destination
												// "D:\Out\MyAppCS", "localhost/MyApp/" becomes
												// "localhost/MyAppCS/". The positions are looked up
												// again because this replace can shift the text.
												projectFile = projectFile.Replace("localhost/" + sourceDir.Name + "/", "localhost/" + destDir.Name + "/");
												iPos = Converter_StringHelper.IndexOfIgnoreCase(projectFile, "URLPath = ", 0, false, false);
												iPos1 = Converter_StringFunctions.IndexOf(projectFile, "\"", iPos);
												iPos2 = Converter_StringFunctions.IndexOf(projectFile, "\"", (iPos1 + 1));
												// Takes the text strictly between the first two
												// quotes after the key, without the quotes.
												urlPath = projectFile.Substring(iPos1 + 1, iPos2 - iPos1 - 1);
										}
								}
						}
				}

				/// <summary>
				/// Splits on '\n' and rejoins with Converter_StringHelper.NewLine. projectPaths and
				/// projectFolders each grow by one entry per Project line whose project extension
				/// is found, so they stay index-aligned.
				/// </summary>
				internal static void ConvertSolutionFile(ref string solutionContents, List<string> projectPaths, List<string> projectFolders)
				{
						System.Text.StringBuilder result = new System.Text.StringBuilder();
						string[] lines = solutionContents.Split(new char[] { '\n' });

						for (int i = 0; i < lines.Length; i++)
						{
								// TrimEnd with an empty array trims trailing whitespace, which
								// also drops the '\r' of CRLF line endings.
								string line = lines[i].TrimEnd(new char[0]);
								string originalLine = line;
								try
								{
										if (Globals.CurrentConversionLanguage == CodeLanguage.VisualBasic)
												line = line.Replace("Visual Basic", "Visual C#");
										else
												line = line.Replace("Visual C#", "Visual Basic");

										if (Converter_StringFunctions.StartsWith(Converter_StringFunctions.TrimStart(line), "Project(\"{"))
										{
												string projectExtension = Globals.ProjectFileExtension;
												// Both sides are upper-cased for a case-insensitive
												// match, and the closing quote is required after the
												// extension. The .vbdproj/.csdproj forms are tried
												// only when the main extension is absent.
												int extensionPos = Converter_StringFunctions.IndexOf(line.ToUpper(), projectExtension.ToUpper() + "\"");
												if (extensionPos == -1)
												{
														if (Globals.CurrentConversionLanguage == CodeLanguage.VisualBasic)
																projectExtension = ".vbdproj";
														else
																projectExtension = ".csdproj";
														extensionPos = Converter_StringFunctions.IndexOf(line.ToUpper(), projectExtension.ToUpper() + "\"");
												}

												if (extensionPos > -1)
												{
														// The prefix ends at the path's closing quote, so
														// the last quoted text is the project path; the next
														// line strips its surrounding quotes.
														string quotedPath = Converter_StringHelper.GetLastQuotedText(line.Substring(0, extensionPos + projectExtension.Length + 1));
														string projectPath = quotedPath.Substring(1, quotedPath.Length - 2);

														//drop any leading parent folder references
														string newPath;
														// "..\\" and "../" are both three characters, so one
														// length serves both. For example,
														// "..\..\Lib\Lib.vbproj" has its last "..\" at 3 and
														// becomes "Lib\Lib.vbproj".
														int parentPos = Converter_StringFunctions.LastIndexOf(projectPath, "..\\");
														if (parentPos == -1)
																parentPos = Converter_StringFunctions.LastIndexOf(projectPath, "../");
														if (parentPos > -1)
																newPath = projectPath.Substring(parentPos + "..\\".Length);
														else
																newPath = projectPath;

														// Cuts the matched extension's length off the end
														// and swaps the language part, for example ".vbproj"
														// becomes ".csproj".
														string pathWithoutExtension = newPath.Substring(0, newPath.Length - projectExtension.Length);
														if (Globals.CurrentConversionLanguage == CodeLanguage.VisualBasic)
																newPath = pathWithoutExtension + projectExtension.Replace("vb", "cs");
														else
																newPath = pathWithoutExtension + projectExtension.Replace("cs", "vb");

														// The line now holds the path without parent
														// references and with the new extension.
														line = line.Replace(projectPath, newPath);

														string projectFolder;
														// "Lib\Lib.csproj" gives the folder "Lib"; a bare
														// file name gives "".
														int separatorPos = Converter_StringFunctions.LastIndexOfCharacter(newPath, '\\');
														if (separatorPos == -1)
																separatorPos = Converter_StringFunctions.LastIndexOfCharacter(newPath, '/');
														if (separatorPos == -1)
																projectFolder = "";
														else
																projectFolder = newPath.Substring(0, separatorPos);

														// The original path, with its parent references and
														// old extension, is recorded, while the folder comes
														// from the rewritten path.
														projectPaths.Add(projectPath);
														projectFolders.Add(projectFolder);
														ConvertProjectTypeGuids(ref line);
												}
										}

										// The first line gets no leading newline, so the line
										// count is preserved.
										if (i == 0)
												result.Append(line);
										else
												result.Append(Converter_StringHelper.NewLine + line);
								}
								catch
								{
										// If a line throws, it is kept exactly as read, before any
										// replacement.
										result.Append(Converter_StringHelper.NewLine + originalLine);
								}
						}

						solutionContents = result.ToString();
				}

				/// <summary>
				/// Does nothing unless the conversion is C# to VB or VB to C#. Both the given
				/// casing and the lower-case form of each old GUID are replaced, and the new GUID
				/// always uses the table's casing.
				/// </summary>
				internal static void ConvertProjectTypeGuids(ref string solutionLine)
				{
						bool toVB;
						if (Globals.CurrentConversionLanguage == CodeLanguage.CSharpCode && Globals.TargetConversionLanguage == CodeLanguage.VisualBasic)
								toVB = true;
						else if (Globals.CurrentConversionLanguage == CodeLanguage.VisualBasic && Globals.TargetConversionLanguage == CodeLanguage.CSharpCode)
								toVB = false;
						else
								return;

						foreach (string[] guidPair in ProjectTypeGuids)
						{
								string oldGuid = toVB ? guidPair[0] : guidPair[1];
								string newGuid = toVB ? guidPair[1] : guidPair[0];
								solutionLine = solutionLine.Replace(oldGuid, newGuid);
								solutionLine = solutionLine.Replace(oldGuid.ToLower(), newGuid);
						}
				}

				/// <summary>
				/// Spacing around each attribute is collapsed first ("defaultLanguage = " becomes
				/// "defaultLanguage="), so the value swaps that follow need to match only the
				/// compact form, quoted or unquoted.
				/// </summary>
				internal static void ConvertValuesInConfigFile(ref string vbFileContents)
				{
						string oldLang, newLang;
						if (Globals.CurrentConversionLanguage == CodeLanguage.VisualBasic)
						{
								oldLang = "vb";
								newLang = "c#";
						}
						else
						{
								oldLang = "c#";
								newLang = "vb";
						}

						//app.config
						Converter_StringHelper.ReplaceAllInPlace(ref vbFileContents, "defaultLanguage =", "defaultLanguage=", true, false, false);
						Converter_StringHelper.ReplaceAllInPlace(ref vbFileContents, "defaultLanguage= ", "defaultLanguage=", true, false, false);
						Converter_StringHelper.ReplaceAllInPlace(ref vbFileContents, "defaultLanguage=\"" + oldLang + "\"", "defaultLanguage=\"" + newLang + "\"", true, false, false);
						Converter_StringHelper.ReplaceAllInPlace(ref vbFileContents, "defaultLanguage=" + oldLang, "defaultLanguage=" + newLang, true, false, false);
						if (Globals.CurrentConversionLanguage == CodeLanguage.VisualBasic)
						{
								// If the target provider already appears, the method returns here,
								// and the language and extension attributes below are left
								// unchanged.
								if (Converter_StringFunctions.IndexOf(vbFileContents, "CSharpCodeProvider") > -1)
								{
										return;
								}

								Converter_StringHelper.ReplaceAllInPlace(ref vbFileContents, "VisualBasic.VBCodeProvider", "CSharp.CSharpCodeProvider", true, false, false);
								Converter_StringHelper.ReplaceAllInPlace(ref vbFileContents, "VBCodeProvider", "CSharpCodeProvider", true, false, false);
						}
						else
						{
								if (Converter_StringFunctions.IndexOf(vbFileContents, "VBCodeProvider") > -1)
								{
										return;
								}
								Converter_StringHelper.ReplaceAllInPlace(ref vbFileContents, "CSharp.CSharpCodeProvider", "VisualBasic.VBCodeProvider", true, false, false);
								Converter_StringHelper.ReplaceAllInPlace(ref vbFileContents, "CSharpCodeProvider", "VBCodeProvider", true, false, false);
						}

						// The same normalization is applied to the language attribute.
						Converter_StringHelper.ReplaceAllInPlace(ref vbFileContents, "language =", "language=", true, false, false);
						Converter_StringHelper.ReplaceAllInPlace(ref vbFileContents, "language= ", "language=", true, false, false);
						Converter_StringHelper.ReplaceAllInPlace(ref vbFileContents, "language=\"" + oldLang + "\"", "language=\"" + newLang + "\"", true, false, false);
						Converter_StringHelper.ReplaceAllInPlace(ref vbFileContents, "language=" + oldLang, "language=" + newLang, true, false, false);
						if (Globals.CurrentConversionLanguage == CodeLanguage.CSharpCode)
						{
								// Swaps the multi-value language list as a whole, in both its
								// quoted and unquoted forms.
								Converter_StringHelper.ReplaceAllInPlace(ref vbFileContents, "language=\"c#;cs;csharp\"", "language=\"vb;vbs;visualbasic;vbscript\"", true, false, false);
								Converter_StringHelper.ReplaceAllInPlace(ref vbFileContents, "language=c#;cs;csharp", "language=vb;vbs;visualbasic;vbscript", true, false, false);
						}
						else
						{
								Converter_StringHelper.ReplaceAllInPlace(ref vbFileContents, "language=\"vb;vbs;visualbasic;vbscript\"", "language=\"c#;cs;csharp\"", true, false, false);
								Converter_StringHelper.ReplaceAllInPlace(ref vbFileContents, "language=vb;vbs;visualbasic;vbscript", "language=c#;cs;csharp", true, false, false);
						}

						// The extension attribute is swapped between the base and opposite file
						// extensions held in Globals.
						Converter_StringHelper.ReplaceAllInPlace(ref vbFileContents, "extension =", "extension=", true, false, false);
						Converter_StringHelper.ReplaceAllInPlace(ref vbFileContents, "extension= ", "extension=", true, false, false);
						Converter_StringHelper.ReplaceAllInPlace(ref vbFileContents, "extension=\"" + Globals.BaseLanguageFileExtension + "\"", "extension=\"" + Globals.OppositeLanguageFileExtension + "\"", true, false, false);
						Converter_StringHelper.ReplaceAllInPlace(ref vbFileContents, "extension=" + Globals.BaseLanguageFileExtension, "extension=" + Globals.OppositeLanguageFileExtension, true, false, false);
				}
		}
}
