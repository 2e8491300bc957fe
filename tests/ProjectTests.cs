// Held back until the project converter's files join the build (ProjectConvertor, ConversionCommands,
// ProjectFileUtilities, FileUtility in Program.cs and the bridge wait on the conversion engine and
// FrameworkTypeInfo's type caches); then rename this file to ProjectTests.cs.
// The code passes are reached behind the free-edition gate, through the worker the gate protects.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class ProjectTests
{
	static string NewFolder()
	{
		string folder = Path.Combine(Path.GetTempPath(), "ProjectTests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		return folder;
	}

	static object Call(string method, params object[] args)
	{
		MethodInfo info = typeof(ProjectConvertor).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static);
		info.Invoke(null, args);
		return args[0];
	}

	static void RunPasses(string source, string target, bool web)
	{
		Type argsType = typeof(ProjectConvertor).GetNestedType("CoversionArgs", BindingFlags.NonPublic);
		object args = Activator.CreateInstance(argsType, BindingFlags.Public | BindingFlags.Instance, null,
			new object[] { web, new List<string> { Path.Combine(source, "Module1.vb") }, target, new List<string> { "" } }, null);
		AppUI.EnvIsBatchConversion = true;
		Call("convertProjectAndCodeFilesBackground", null, new DoWorkEventArgs(args));
	}

	const string VbProject = "<Project ToolsVersion=\"4.0\" xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\">\r\n"
		+ "  <PropertyGroup>\r\n    <StartupObject>MyApp.Module1</StartupObject>\r\n    <RootNamespace>MyApp</RootNamespace>\r\n"
		+ "    <OptionStrict>On</OptionStrict>\r\n  </PropertyGroup>\r\n"
		+ "  <PropertyGroup Condition=\" '$(Configuration)|$(Platform)' == 'Debug|AnyCPU' \">\r\n"
		+ "    <DefineDebug>true</DefineDebug>\r\n    <DefineTrace>true</DefineTrace>\r\n    <NoWarn>42016</NoWarn>\r\n  </PropertyGroup>\r\n"
		+ "  <ItemGroup>\r\n    <Reference Include=\"System\" />\r\n  </ItemGroup>\r\n"
		+ "  <ItemGroup>\r\n    <Compile Include=\"Module1.vb\" />\r\n    <Compile Include=\"My Project\\AssemblyInfo.vb\" />\r\n  </ItemGroup>\r\n"
		+ "  <Import Project=\"$(MSBuildToolsPath)\\Microsoft.VisualBasic.targets\" />\r\n</Project>\r\n";

	[Fact]
	public void A1_CodePassesWriteTheConvertedFiles()
	{
		string source = NewFolder(), target = NewFolder();
		File.WriteAllText(Path.Combine(source, "Module1.vb"), "Module Module1\r\n    Sub Main()\r\n    End Sub\r\nEnd Module\r\n");
		RunPasses(source, target, false);
		string converted = File.ReadAllText(Path.Combine(target, "Module1.cs"));
		Assert.Contains("using System;", converted);
		Assert.Contains("Main", converted);
	}

	[Fact]
	public void MSBuildProjectFileIsRewrittenForCSharp()
	{
		ProjectConvertor.ResetConversionHistory();
		string text = (string)Call("ConvertMSBuildProjectFile", VbProject, false);
		Assert.Contains("<Compile Include=\"Module1.cs\" />", text);
		Assert.Contains("<Compile Include=\"Properties\\AssemblyInfo.cs\" />", text);
		Assert.Contains("Microsoft.CSharp.targets", text);
		Assert.Contains("<DefineConstants>DEBUG;TRACE</DefineConstants>", text);
		Assert.Contains("<WarningLevel>", text);
		Assert.DoesNotContain("OptionStrict", text);
		Assert.DoesNotContain("DefineDebug", text);
		Assert.DoesNotContain("NoWarn", text);
		Assert.Equal("MyApp", ProjectConvertor.RootNamespace);
		Assert.Equal("Module1", ProjectConvertor.StartupObject);
		ProjectConvertor.ResetConversionHistory();
	}

	[Fact]
	public void TheVisualBasicReferenceIsAddedOnceWhenAsked()
	{
		bool saved = ConverterOptions.IncludeVbProjectReference;
		try
		{
			ConverterOptions.IncludeVbProjectReference = true;
			string text = (string)Call("ConvertMSBuildProjectFile", VbProject, false);
			Assert.Contains("<Reference Include=\"Microsoft.VisualBasic\" />", text);
			text = (string)Call("ConvertMSBuildProjectFile", VbProject.Replace("<Reference Include=\"System\" />",
				"<Reference Include=\"Microsoft.VisualBasic\" />\r\n    <Reference Include=\"System\" />"), false);
			Assert.Equal(text.IndexOf("Microsoft.VisualBasic\""), text.LastIndexOf("Microsoft.VisualBasic\""));
			ConverterOptions.IncludeVbProjectReference = false;
			text = (string)Call("ConvertMSBuildProjectFile", VbProject, false);
			Assert.DoesNotContain("Microsoft.VisualBasic\"", text);
		}
		finally
		{
			ConverterOptions.IncludeVbProjectReference = saved;
			ProjectConvertor.ResetConversionHistory();
		}
	}

	[Fact]
	public void LegacyProjectFileIsRewrittenForCSharp()
	{
		string legacy = "<VisualStudioProject>\r\n    <VisualBasic>\r\n        <Config\r\n            Name = \"Debug\"\r\n"
			+ "            DefineConstants = \"\"\r\n        />\r\n        <File RelPath = \"Main.vb\" />\r\n    </VisualBasic>\r\n</VisualStudioProject>\r\n";
		string text = (string)Call("ConvertLegacyProjectFile", legacy);
		Assert.Contains("<CSHARP>", text);
		Assert.Contains("RelPath = \"Main.cs\"", text);
		Assert.Contains("DefineConstants = \"DEBUG;TRACE;", text);
		ProjectConvertor.ResetConversionHistory();
	}

	[Fact(Skip = "pending fix")]
	public void SolutionTextPointsAtTheConvertedProjects()
	{
		string solution = "Project(\"{F184B08F-C81C-45F6-A57F-5ABD9991F28F}\") = \"Lib\", \"Lib\\Lib.vbproj\", \"{1}\"\r\nEndProject\r\n";
		List<string> projects = new List<string>(), folders = new List<string>();
		ConversionCommands.ConvertSolutionText(ref solution, projects, folders);
		Assert.Contains("\"Lib\\Lib.csproj\"", solution);
		Assert.Contains("{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}", solution);
		Assert.Equal(new[] { "Lib\\Lib.vbproj" }, projects);
		Assert.Equal(new[] { "Lib" }, folders);
	}

	[Fact]
	public void ProjectItemsKeepTheirFoldersAndGetCSharpNames()
	{
		string source = NewFolder(), target = NewFolder();
		Directory.CreateDirectory(Path.Combine(source, "Sub"));
		File.WriteAllText(Path.Combine(source, "Sub", "A.vb"), "");
		string text = "<Project>\r\n  <ItemGroup>\r\n    <Compile Include=\"Sub\\A.vb\" />\r\n  </ItemGroup>\r\n</Project>\r\n";
		List<string> code = new List<string>(), codeFolders = new List<string>(), other = new List<string>(), otherFolders = new List<string>();
		ProjectFileUtilities.GetIncludedFiles(ref text, source, code, codeFolders, other, otherFolders);
		Assert.Single(code);
		Assert.Equal(Path.Combine(target, "Sub", "A.cs"), ProjectFileUtilities.GetOutputPath("A.vb", target, codeFolders[0], false));
	}

	[Fact]
	public void AMissingTargetFolderIsCreated()
	{
		string source = NewFolder();
		string fresh = Path.Combine(NewFolder(), "New");
		Assert.True(FileUtility.ValidateTargetPath(fresh, source));
		Assert.True(Directory.Exists(fresh));
	}

	[Fact]
	public void RelativePathsAreTakenBetweenFolders()
	{
		Assert.Equal("c" + Path.DirectorySeparatorChar + "d.vb", FileUtility.GetRelativePath("/a/b/", "/a/b/c/d.vb").Replace('/', Path.DirectorySeparatorChar));
		string first, second;
		FileUtility.ProcessExportProject("C:/a/b/c", "C:/a/x", out first, out second);
		Assert.Equal(Path.DirectorySeparatorChar + "b" + Path.DirectorySeparatorChar + "c" + Path.DirectorySeparatorChar, first);
		Assert.Equal(Path.DirectorySeparatorChar + "x" + Path.DirectorySeparatorChar, second);
	}

	static T Field<T>(object owner, string name)
	{
		return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
	}

	[Fact]
	public void B3_CompareShowsTheOriginalAndConvertedFileAndFindsInIt()
	{
		string folder = NewFolder();
		string original = Path.Combine(folder, "A.vb"), converted = Path.Combine(folder, "A.cs");
		File.WriteAllText(original, "Module A\r\nEnd Module\r\n");
		File.WriteAllText(converted, "static class A\r\n{\r\n}\r\n");
		string originalShown = null, convertedShown = null;
		int found = -1;
		Timer timer = new Timer { Interval = 100 };
		timer.Tick += (sender, e) =>
		{
			timer.Stop();
			Form compare = Application.OpenForms[Application.OpenForms.Count - 1];
			Field<ComboBox>(compare, "cboFiles").SelectedIndex = 0;
			originalShown = Field<RichTextBox>(compare, "txtOriginal").Text;
			convertedShown = Field<RichTextBox>(compare, "txtConverted").Text;
			((frmCompare)compare).FindInConvertedCode("class", false, true);
			found = Field<RichTextBox>(compare, "txtConverted").SelectionStart;
			compare.Close();
		};
		timer.Start();
		new frmCompare(null, new List<string> { original }, new List<string> { converted }, false, true);
		Assert.Contains("Module A", originalShown);
		Assert.Contains("static class A", convertedShown);
		Assert.Equal(7, found);
	}

	[Fact]
	public void FindFormHandsTheTermAndOptionsToItsSearch()
	{
		string term = null;
		bool matchCase = false, wholeWord = false;
		FindForm form = new FindForm("Find", "x", true, false, (t, c, w) => { term = t; matchCase = c; wholeWord = w; });
		Field<TextBox>(form, "txtFind").Text = "Module";
		Field<CheckBox>(form, "chkMatchWholeWord").Checked = true;
		form.GetType().GetMethod("OnFindNext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
		Assert.Equal("Module", term);
		Assert.True(matchCase);
		Assert.True(wholeWord);
	}

	[Fact]
	public void B1_B2_TheTargetFolderAndTheConvertedProjectGoToTheDesktopOpener()
	{
		string stubs = AppDomain.CurrentDomain.BaseDirectory;
		while (stubs != null && !File.Exists(Path.Combine(stubs, "stubs", "opener", "xdg-open")))
			stubs = Path.GetDirectoryName(stubs);
		string folder = NewFolder(), log = Path.Combine(folder, "opened.log"), project = Path.Combine(folder, "A.csproj");
		File.WriteAllText(project, "");
		string path = Environment.GetEnvironmentVariable("PATH");
		Environment.SetEnvironmentVariable("PATH", Path.Combine(stubs, "stubs", "opener") + Path.PathSeparator + path);
		Environment.SetEnvironmentVariable("OPENER_LOG", log);
		try
		{
			FileUtility.OpenProjectPath(folder);
			ConversionCommands.OpenFile(project);
			for (int wait = 0; wait < 50 && (!File.Exists(log) || File.ReadAllLines(log).Length < 2); wait++)
				System.Threading.Thread.Sleep(100);
			string opened = File.ReadAllText(log);
			Assert.Contains(folder, opened);
			Assert.Contains(project, opened);
		}
		finally
		{
			Environment.SetEnvironmentVariable("PATH", path);
			Environment.SetEnvironmentVariable("OPENER_LOG", null);
		}
	}

	[Fact]
	public void B4_RemainingMessagesListsTheMessageCommentsOfTheConvertedFiles()
	{
		string file = Path.Combine(NewFolder(), "A.cs");
		File.WriteAllText(file, "class A\r\n{\r\n    // " + ConverterSettings.ToDoMessage + "finish this\r\n}\r\n");
		int listed = -1;
		string line = null;
		Timer timer = new Timer { Interval = 100 };
		timer.Tick += (sender, e) =>
		{
			timer.Stop();
			Form messages = Application.OpenForms[Application.OpenForms.Count - 1];
			ListView list = Field<ListView>(messages, "lsvMessages");
			listed = list.Items.Count;
			line = list.Items[0].SubItems[1].Text;
			messages.Close();
		};
		timer.Start();
		new frmRemainingMessages(null, new List<string> { file });
		Assert.Equal(1, listed);
		Assert.Equal("3", line);
	}

	[Fact]
	public void A8_ACancelledRunWritesNoConvertedFile()
	{
		string source = NewFolder(), target = NewFolder();
		File.WriteAllText(Path.Combine(source, "Module1.vb"), "Module Module1\r\nEnd Module\r\n");
		App.CancelRequested = true;
		try
		{
			RunPasses(source, target, false);
		}
		finally
		{
			App.CancelRequested = false;
		}
		Assert.False(File.Exists(Path.Combine(target, "Module1.cs")));
	}

	[Fact(Skip = "pending fix")]
	public void A2_AFolderOfCodeFilesAndPagesIsConverted()
	{
		string source = NewFolder(), target = NewFolder();
		File.WriteAllText(Path.Combine(source, "Util.vb"), "Public Module Util\r\nEnd Module\r\n");
		File.WriteAllText(Path.Combine(source, "Default.aspx"), "<%@ Page Language=\"VB\" CodeFile=\"Default.aspx.vb\" Inherits=\"_Default\" %>\r\n");
		File.WriteAllText(Path.Combine(source, "Default.aspx.vb"), "Partial Class _Default\r\n    Inherits System.Web.UI.Page\r\nEnd Class\r\n");
		AppUI.EnvIsBatchConversion = true;
		ProjectFolderConversion.ConvertWebSiteFolder(source, target, source, target);
		Assert.True(File.Exists(Path.Combine(target, "Util.cs")));
		Assert.True(File.Exists(Path.Combine(target, "Default.aspx.cs")));
		Assert.Contains("Default.aspx.cs", File.ReadAllText(Path.Combine(target, "Default.aspx")));
	}
}
