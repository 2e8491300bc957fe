// Project, folder and group conversions and their results, through the program's own classes, as
// frmMain joins them. The free-edition gate stays in force: a job started from the window runs up
// to the gate, which refuses the code passes with its notice, and the code passes are run from the
// converter the gate protects.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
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

	static void Handler(object target, string handler, object sender = null)
	{
		target.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
			.Invoke(target, new object[] { sender, EventArgs.Empty });
	}

	// The main window as Main starts it in the free edition (no code validates), with no arguments.
	static frmMain Window(params string[] args)
	{
		App.IsFreemium = !App.UpdateRegistrationInfoFromKeystore();
		AppUI.EnvIsBatchConversion = args.Length > 0;
		typeof(frmMain).GetField("_args", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, args);
		UserPreferences.ShownTranslationOffer = true;
		frmMain window = new frmMain();
		return window;
	}

	// Runs a job and answers every window it opens (message boxes, the wait dialog) by closing it,
	// after handing it to look; returns the texts of the message boxes.
	static List<string> Run(Action job, Action<Form> look = null)
	{
		List<string> messages = new List<string>();
		HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
		using (Timer timer = new Timer { Interval = 100 })
		{
			timer.Tick += (s, e) =>
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
					if (seen.Add(form))
					{
						if (look != null)
							look(form);
						FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
						if (text != null)
							messages.Add((string)text.GetValue(form));
						form.BeginInvoke((Action)form.Close);
					}
			};
			timer.Start();
			// The conversion's BackgroundWorker posts its completion to the current context, which is
			// made to post to this thread: the job's DoEvents loop pumps it (Mono's WinForms context
			// posts to the thread of its first control, another test's thread).
			System.Threading.SynchronizationContext previous = System.Threading.SynchronizationContext.Current;
			WindowsFormsSynchronizationContext.AutoInstall = false;
			System.Threading.SynchronizationContext.SetSynchronizationContext(new ThisThread());
			try { job(); }
			finally { System.Threading.SynchronizationContext.SetSynchronizationContext(previous); WindowsFormsSynchronizationContext.AutoInstall = true; }
		}
		return messages;
	}

	class ThisThread : System.Threading.SynchronizationContext
	{
		readonly Control invoker = new Control();
		public ThisThread() { invoker.CreateControl(); }
		public override void Post(System.Threading.SendOrPostCallback d, object state) { invoker.BeginInvoke(d, state); }
	}

	static void RunPasses(string source, string target, bool web)
	{
		Type argsType = typeof(ProjectConvertor).GetNestedType("CoversionArgs", BindingFlags.NonPublic);
		object args = Activator.CreateInstance(argsType, BindingFlags.Public | BindingFlags.Instance, null,
			new object[] { web, new List<string> { Path.Combine(source, "Module1.vb") }, target, new List<string> { "" } }, null);
		AppUI.EnvIsBatchConversion = true;
		try
		{
			Call("convertProjectAndCodeFilesBackground", null, new DoWorkEventArgs(args));
		}
		finally
		{
			AppUI.EnvIsBatchConversion = false;
		}
	}

	const string VbProject = "<Project ToolsVersion=\"4.0\" xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\">\r\n"
		+ "  <PropertyGroup>\r\n    <StartupObject>MyApp.Module1</StartupObject>\r\n    <RootNamespace>MyApp</RootNamespace>\r\n"
		+ "    <OptionStrict>On</OptionStrict>\r\n  </PropertyGroup>\r\n"
		+ "  <PropertyGroup Condition=\" '$(Configuration)|$(Platform)' == 'Debug|AnyCPU' \">\r\n"
		+ "    <DefineDebug>true</DefineDebug>\r\n    <DefineTrace>true</DefineTrace>\r\n    <NoWarn>42016</NoWarn>\r\n  </PropertyGroup>\r\n"
		+ "  <ItemGroup>\r\n    <Reference Include=\"System\" />\r\n  </ItemGroup>\r\n"
		+ "  <ItemGroup>\r\n    <Compile Include=\"Module1.vb\" />\r\n    <Compile Include=\"My Project\\AssemblyInfo.vb\" />\r\n  </ItemGroup>\r\n"
		+ "  <Import Project=\"$(MSBuildToolsPath)\\Microsoft.VisualBasic.targets\" />\r\n</Project>\r\n";

	// A small project (no references, one module) in folder\name.vbproj; returns its path.
	static string WriteProject(string folder, string name)
	{
		Directory.CreateDirectory(folder);
		File.WriteAllText(Path.Combine(folder, "Module1.vb"), "Module Module1\r\n    Sub Main()\r\n    End Sub\r\nEnd Module\r\n");
		string project = Path.Combine(folder, name + ".vbproj");
		File.WriteAllText(project, "<Project ToolsVersion=\"4.0\" xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\">\r\n"
			+ "  <ItemGroup>\r\n    <Compile Include=\"Module1.vb\" />\r\n  </ItemGroup>\r\n</Project>\r\n");
		return project;
	}

	static void ForgetHistory(string sourceFolder)
	{
		foreach (string key in TorbeLio.DorbevoStorageHistoryItems.Keys.Where(k => k.StartsWith(sourceFolder)).ToList())
			TorbeLio.DeleteHistoryItem(key);
	}

	// A solution chosen in the window is written for C# with its project; the gate refuses
	// the code passes with its notice, and the project is entered in the history.
	[Fact]
	public void ASolutionFromTheWindowIsWrittenWithItsProjectForCSharp()
	{
		string source = NewFolder(), target = NewFolder();
		WriteProject(Path.Combine(source, "Lib"), "Lib");
		File.WriteAllText(Path.Combine(source, "S.sln"), "Project(\"{F184B08F-C81C-45F6-A57F-5ABD9991F28F}\") = \"Lib\", \"Lib\\Lib.vbproj\", \"{1}\"\r\nEndProject\r\n");
		try
		{
			List<string> messages;
			using (frmMain window = Window())
			{
				window.ProjectSource = Path.Combine(source, "S.sln");
				window.TargetFolder = target;
				messages = Run(() => Handler(window, "cmdConvert_Click"));
			}
			Assert.Equal(new[] { Notices.LimitsAltered(), "No lines of code were converted." }, messages);
			Assert.Contains("\"Lib\\Lib.csproj\"", File.ReadAllText(Path.Combine(target, "S.sln")));
			Assert.Contains("<Compile Include=\"Module1.cs\" />", File.ReadAllText(Path.Combine(target, "Lib", "Lib.csproj")));
			Assert.False(File.Exists(Path.Combine(target, "Lib", "Module1.cs")));
			Assert.Contains(TorbeLio.DorbevoStorageHistoryItems.Keys, key => key.StartsWith(source));
		}
		finally
		{
			ForgetHistory(source);
		}
	}

	// Behind the gate: the code passes write the converted file.
	[Fact]
	public void CodePassesWriteTheConvertedFiles()
	{
		string source = NewFolder(), target = NewFolder();
		File.WriteAllText(Path.Combine(source, "Module1.vb"), "Module Module1\r\n    Sub Main()\r\n    End Sub\r\nEnd Module\r\n");
		RunPasses(source, target, false);
		string converted = File.ReadAllText(Path.Combine(target, "Module1.cs"));
		Assert.Contains("using System;", converted);
		Assert.Contains("Main", converted);
	}

	// Behind the folder gate: the passes ConvertFolder runs after it convert the code files,
	// the pages' code-behind, and a project in a subfolder.
	[Fact]
	public void AFolderOfCodeFilesPagesAndProjectsIsConverted()
	{
		string source = NewFolder(), target = NewFolder();
		File.WriteAllText(Path.Combine(source, "Util.vb"), "Public Module Util\r\nEnd Module\r\n");
		File.WriteAllText(Path.Combine(source, "Default.aspx"), "<%@ Page Language=\"VB\" CodeFile=\"Default.aspx.vb\" Inherits=\"_Default\" %>\r\n");
		File.WriteAllText(Path.Combine(source, "Default.aspx.vb"), "Partial Class _Default\r\n    Inherits System.Web.UI.Page\r\nEnd Class\r\n");
		File.WriteAllText(Path.Combine(source, "Web.config"), "<compiler language=\"vb\" type=\"Microsoft.VisualBasic.VBCodeProvider, System\" />");
		WriteProject(Path.Combine(source, "Lib"), "Lib");
		int files = 0, lines = 0, converted = 0;
		bool inAppCode = false;
		try
		{
			List<string> messages;
			using (frmMain window = Window())
				messages = Run(() =>
				{
					ProjectFolderConversion.CountCodeLines(source, target, source, target, ref files, ref lines);
					ProjectFolderConversion.ConvertSolutionsAndProjects(source, target, source, target, ref converted);
					ProjectFolderConversion.ConvertAppCodeFolders(source, target, source, target, ref converted, ref inAppCode, new List<string>(), new List<string>());
					ProjectFolderConversion.ConvertWebSiteFolder(source, target, source, target);
				});
			Assert.True(File.Exists(Path.Combine(target, "Util.cs")));
			Assert.Contains("partial class _Default", File.ReadAllText(Path.Combine(target, "Default.aspx.cs")));
			// The page's own code goes through the snippet converter, whose gate refuses it.
			Assert.Equal(new[] { Notices.LimitsAltered() }, messages);
			Assert.False(File.Exists(Path.Combine(target, "Default.aspx")));
			Assert.True(File.Exists(Path.Combine(target, "Lib", "Lib.csproj")));
			Assert.True(File.Exists(Path.Combine(target, "Lib", "Module1.cs")));
			// Config files name the C# compiler, inside their quoted attributes too.
			Assert.Contains("type=\"Microsoft.CSharp.CSharpCodeProvider, System\"", File.ReadAllText(Path.Combine(target, "Web.config")));
		}
		finally
		{
			ForgetHistory(source);
		}
	}

	// An error in a code pass on the worker (here a code file gone before the run) reaches the
	// caller, instead of the passes ending as if they had converted the files.
	[Fact]
	public void AnErrorInTheCodePassesReachesTheCaller()
	{
		string source = NewFolder(), target = NewFolder();
		using (frmMain window = Window())
		{
			Exception error = Record.Exception(() => Run(() => ProjectConvertor.ConvertCodeFiles(new List<string> { Path.Combine(source, "Gone.vb") }, target, out int errors, new List<string> { "" }, true)));
			Assert.IsType<FileNotFoundException>(error);
		}
	}

	// A saved group chosen from Convert Group converts each of its projects in turn.
	[Fact]
	public void AProjectGroupConvertsEachOfItsProjects()
	{
		string source = NewFolder(), target = NewFolder(), group = "Group " + Guid.NewGuid().ToString("N");
		TorbeLio.AddProjectToGroup(group, WriteProject(Path.Combine(source, "A"), "A"), Path.Combine(target, "A"));
		TorbeLio.AddProjectToGroup(group, WriteProject(Path.Combine(source, "B"), "B"), Path.Combine(target, "B"));
		try
		{
			List<string> messages;
			using (frmMain window = Window())
				messages = Run(() => window.ProjectGroupMenuItem_Click(new ToolStripMenuItem(group), EventArgs.Empty));
			Assert.True(File.Exists(Path.Combine(target, "A", "A.csproj")));
			Assert.True(File.Exists(Path.Combine(target, "B", "B.csproj")));
			Assert.Equal("The conversion of the project group " + group + " is complete.", messages.Last());
		}
		finally
		{
			TorbeLio.DeleteProjectGroup(group);
			ForgetHistory(source);
		}
	}

	// Repeat this Conversion fills the inputs from the history entry and converts again.
	[Fact]
	public void RepeatingAHistoryEntryConvertsItsProjectAgain()
	{
		string source = NewFolder(), target = NewFolder();
		string project = WriteProject(source, "P");
		TorbeLio.SaveHistoryItem(project, Path.Combine(target, "P.csproj"), 0, 0, 0);
		try
		{
			using (frmMain window = Window())
			{
				window.Show();
				window.FolderSource = source;
				Field<ListView>(window, "lsvHistory").Items.Cast<ListViewItem>().First(item => item.Text == project).Selected = true;
				Run(() => window.mnuRepeatConversion_Click(null, EventArgs.Empty));
				Assert.Equal(project, window.ProjectSource);
				Assert.Equal(target, window.TargetFolder);
			}
			Assert.True(File.Exists(Path.Combine(target, "P.csproj")));
		}
		finally
		{
			ForgetHistory(source);
		}
	}

	// Cancel in the window stops the code passes before a converted file is written.
	[Fact]
	public void CancelStopsThePassesBeforeAFileIsWritten()
	{
		string source = NewFolder(), target = NewFolder();
		File.WriteAllText(Path.Combine(source, "Module1.vb"), "Module Module1\r\nEnd Module\r\n");
		using (frmMain window = Window())
			Handler(window, "cmdCancel_Click");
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

	// Started with "<project> <target folder> <settings.dat>", the window imports the
	// settings and converts the project; the gate refuses the code passes with its notice.
	[Fact]
	public void TheCommandLineImportsTheSettingsAndConvertsTheProject()
	{
		string source = NewFolder(), target = NewFolder();
		string project = WriteProject(source, "P"), settings = Path.Combine(source, "Backup.dat");
		typeof(TorbeLio).GetMethod("SaveSettings", BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(string) }, null)
			.Invoke(null, new object[] { settings });
		try
		{
			List<string> messages;
			using (frmMain window = Window(project, target, settings))
				messages = Run(() => Handler(window, "frmMain_Load"));
			Assert.Equal(new[] { Notices.LimitsAltered(), "No lines of code were converted." }, messages);
			Assert.True(File.Exists(Path.Combine(target, "P.csproj")));
		}
		finally
		{
			AppUI.EnvIsBatchConversion = false;
			ForgetHistory(source);
		}
	}

	static T Field<T>(object owner, string name)
	{
		return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
	}

	[Fact]
	public void CompareShowsTheOriginalAndConvertedFileAndFindsInIt()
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
	public void TheTargetFolderAndTheConvertedProjectGoToTheDesktopOpener()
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
	public void RemainingMessagesListsTheMessageCommentsOfTheConvertedFiles()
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

	// Remove from this List drops the chosen entry; Clear Entire List empties the list.
	[Fact]
	public void HistoryEntriesAreRemovedAndCleared()
	{
		Dictionary<string, List<KeyValuePair<string, string>>> saved = new Dictionary<string, List<KeyValuePair<string, string>>>(TorbeLio.DorbevoStorageHistoryItems);
		TorbeLio.SaveHistoryItem("/a/A.vbproj", "/b/A.csproj", 0, 0, 0);
		TorbeLio.SaveHistoryItem("/a/B.vbproj", "/b/B.csproj", 0, 0, 0);
		try
		{
			using (frmMain window = Window())
			{
				window.Show();
				ListView history = Field<ListView>(window, "lsvHistory");
				history.Items.Cast<ListViewItem>().First(item => item.Text == "/a/A.vbproj").Selected = true;
				Handler(window, "mnuDeleteFromList_Click");
				Assert.Equal(new[] { "/a/B.vbproj" }, history.Items.Cast<ListViewItem>().Select(item => item.Text).Where(text => text.StartsWith("/a/")));
				Handler(window, "mnuClearEntireList_Click");
				Assert.Empty(history.Items);
				Assert.Empty(TorbeLio.DorbevoStorageHistoryItems);
			}
		}
		finally
		{
			TorbeLio.ClearAllHistoryItems();
			foreach (KeyValuePair<string, List<KeyValuePair<string, string>>> item in saved)
				TorbeLio.DorbevoStorageHistoryItems[item.Key] = item.Value;
		}
	}

	// Project and solution files: the MSBuild and the legacy project formats and the solution's
	// project lines are rewritten for C#.
	[Fact]
	public void ProjectAndSolutionFilesAreRewrittenForCSharp()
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

		string legacy = "<VisualStudioProject>\r\n    <VisualBasic>\r\n        <Config\r\n            Name = \"Debug\"\r\n"
			+ "            DefineConstants = \"\"\r\n        />\r\n        <File RelPath = \"Main.vb\" />\r\n    </VisualBasic>\r\n</VisualStudioProject>\r\n";
		text = (string)Call("ConvertLegacyProjectFile", legacy);
		Assert.Contains("<CSHARP>", text);
		Assert.Contains("RelPath = \"Main.cs\"", text);
		Assert.Contains("DefineConstants = \"DEBUG;TRACE;", text);
		ProjectConvertor.ResetConversionHistory();

		string solution = "Microsoft Visual Studio Solution File\r\nProject(\"{F184B08F-C81C-45F6-A57F-5ABD9991F28F}\") = \"Lib\", \"..\\Lib\\Lib.vbproj\", \"{1}\"\r\nEndProject\r\n";
		List<string> projects = new List<string>(), folders = new List<string>();
		ConversionCommands.ConvertSolutionText(ref solution, projects, folders);
		Assert.Contains("\"Lib\\Lib.csproj\"", solution);
		Assert.Contains("{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}", solution);
		Assert.Equal(new[] { "..\\Lib\\Lib.vbproj" }, projects);
		Assert.Equal(new[] { "Lib" }, folders);
	}

	// References: the Microsoft.VisualBasic reference is added once when the option asks for it;
	// references that resolve nowhere are listed in the assembly-resolution dialog, which asks
	// before going on without them.
	[Fact]
	public void ReferencesAreAddedOnceAndUnresolvedOnesListed()
	{
		bool saved = ConverterOptions.IncludeVbProjectReference;
		try
		{
			ConverterOptions.IncludeVbProjectReference = true;
			string text = (string)Call("ConvertMSBuildProjectFile", VbProject.Replace("<Reference Include=\"System\" />",
				"<Reference Include=\"Microsoft.VisualBasic\" />\r\n    <Reference Include=\"System\" />"), false);
			Assert.Equal(text.IndexOf("Microsoft.VisualBasic\""), text.LastIndexOf("Microsoft.VisualBasic\""));
			Assert.True(text.IndexOf("Microsoft.VisualBasic\"") > -1);
			ConverterOptions.IncludeVbProjectReference = false;
			text = (string)Call("ConvertMSBuildProjectFile", VbProject, false);
			Assert.DoesNotContain("Microsoft.VisualBasic\"", text);
		}
		finally
		{
			ConverterOptions.IncludeVbProjectReference = saved;
			ProjectConvertor.ResetConversionHistory();
		}
		List<UnresolvedAssembly> missing = new List<UnresolvedAssembly>();
		ProjectFileUtilities.ResolveReferences(NewFolder(), "<Reference Include=\"System\" />\r\n<Reference Include=\"Nowhere.Lib\" />\r\n"
			+ "<ProjectReference Include=\"..\\Other\\Other.vbproj\">\r\n  <Name>Other</Name>\r\n</ProjectReference>\r\n", missing, new List<string>());
		Assert.Equal(new[] { "Nowhere.Lib" }, missing.Select(item => item.AssemblyName).Where(name => !string.IsNullOrEmpty(name)));
		Assert.Equal(new[] { "Other" }, missing.Select(item => item.ProjectName).Where(name => !string.IsNullOrEmpty(name)));
		string[] listed = null;
		bool carryOn = true;
		List<string> asked = Run(() => new frmAssemblyResolution(null, "", "P.vbproj", missing, ref carryOn), form =>
		{
			if (form is frmAssemblyResolution)
				listed = Field<ListView>(form, "lsvUnresolved").Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
		});
		Assert.Equal(new[] { "Nowhere.Lib", "Other" }, listed);
		Assert.Equal(new[] { "Some assemblies have not been resolved. Continue with the conversion anyway?" }, asked);
		Assert.False(carryOn);
	}

	// A 64-bit search of a framework folder's GAC finds an assembly kept in GAC_64; a 32-bit one
	// does not.
	[Fact]
	public void AGacSearchLooksInTheFolderOfItsBitness()
	{
		string folder = NewFolder(), version = Path.Combine(folder, "GAC_64", "GacProbe", "1.0.0.0__0123456789abcdef");
		Directory.CreateDirectory(version);
		File.Copy(typeof(Assert).Assembly.Location, Path.Combine(version, "GacProbe.dll"));
		Assert.Null(FrameworkTypeInfo.FindGacAssembly("GacProbe", folder, "", false));
		Assert.NotNull(FrameworkTypeInfo.FindGacAssembly("GacProbe", folder, "", true));
	}

	// Relative paths: between folders, from a project's items to their output, and between the
	// source and target roots of a web site.
	[Fact]
	public void RelativePathsAreTakenBetweenFolders()
	{
		Assert.Equal("c" + Path.DirectorySeparatorChar + "d.vb", FileUtility.GetRelativePath("/a/b/", "/a/b/c/d.vb").Replace('/', Path.DirectorySeparatorChar));
		string first, second;
		FileUtility.ProcessExportProject("C:/a/b/c", "C:/a/x", out first, out second);
		Assert.Equal(Path.DirectorySeparatorChar + "b" + Path.DirectorySeparatorChar + "c" + Path.DirectorySeparatorChar, first);
		Assert.Equal(Path.DirectorySeparatorChar + "x" + Path.DirectorySeparatorChar, second);

		string source = NewFolder(), target = NewFolder();
		Directory.CreateDirectory(Path.Combine(source, "Sub"));
		File.WriteAllText(Path.Combine(source, "Sub", "A.vb"), "");
		string text = "<Project>\r\n  <ItemGroup>\r\n    <Compile Include=\"Sub\\A.vb\" />\r\n  </ItemGroup>\r\n</Project>\r\n";
		List<string> code = new List<string>(), codeFolders = new List<string>(), other = new List<string>(), otherFolders = new List<string>();
		ProjectFileUtilities.GetIncludedFiles(ref text, source, code, codeFolders, other, otherFolders);
		Assert.Single(code);
		Assert.Equal(Path.Combine(target, "Sub", "A.cs"), ProjectFileUtilities.GetOutputPath("A.vb", target, codeFolders[0], false));
	}

	// Target folders: a missing one is created; the source folder itself, a folder inside it, and a
	// target too shallow for the items' relative paths are refused with a message.
	[Fact]
	public void TargetFoldersAreCheckedBeforeConverting()
	{
		string source = NewFolder(), fresh = Path.Combine(NewFolder(), "New");
		AppUI.MainForm = null;
		bool created = false, same = true, inside = true, shallow = true;
		List<string> messages = Run(() =>
		{
			created = FileUtility.ValidateTargetPath(fresh, source);
			same = FileUtility.ValidateTargetPath(source, source);
			inside = FileUtility.ValidateTargetPath(Path.Combine(source, "Out"), source);
			shallow = ProjectFileUtilities.ValidateTargetPath("/t", new List<string> { "A.vb" }, new List<string> { "..\\..\\x" });
		});
		Assert.True(created && Directory.Exists(fresh));
		Assert.False(same || inside || shallow);
		Assert.Equal(3, messages.Count);
	}

	// A project's references are not files of its own: the VB project that another project of
	// the solution references (<ProjectReference>) is not copied into the C# output.
	[Fact]
	public void AReferencedProjectIsNotCopiedIntoTheOutput()
	{
		string source = NewFolder(), target = NewFolder(), app = WriteProject(Path.Combine(source, "App"), "App");
		WriteProject(Path.Combine(source, "Lib"), "Lib");
		File.WriteAllText(app, File.ReadAllText(app).Replace("</Project>", "  <ItemGroup>\r\n    <ProjectReference Include=\"..\\Lib\\Lib.vbproj\" />\r\n  </ItemGroup>\r\n</Project>"));
		File.WriteAllText(Path.Combine(source, "S.sln"), "Project(\"{F184B08F-C81C-45F6-A57F-5ABD9991F28F}\") = \"App\", \"App\\App.vbproj\", \"{1}\"\r\nEndProject\r\n"
			+ "Project(\"{F184B08F-C81C-45F6-A57F-5ABD9991F28F}\") = \"Lib\", \"Lib\\Lib.vbproj\", \"{2}\"\r\nEndProject\r\n");
		try
		{
			using (frmMain window = Window())
			{
				window.ProjectSource = Path.Combine(source, "S.sln");
				window.TargetFolder = target;
				Run(() => Handler(window, "cmdConvert_Click"));
			}
			Assert.True(File.Exists(Path.Combine(target, "App", "App.csproj")));
			Assert.Empty(Directory.GetFiles(target, "*.vbproj", SearchOption.AllDirectories));
		}
		finally
		{
			ForgetHistory(source);
		}
	}

	// A command-line group conversion ends the program when it is done: the window that
	// Application.Run shows (as Main runs it) closes and Run returns, with no exception.
	[Fact]
	public void ACommandLineGroupConversionEndsTheProgram()
	{
		string source = NewFolder(), target = NewFolder(), group = "Group " + Guid.NewGuid().ToString("N");
		TorbeLio.AddProjectToGroup(group, WriteProject(Path.Combine(source, "A"), "A"), Path.Combine(target, "A"));
		try
		{
			frmMain window = Window(group);
			Run(() => Application.Run(window));
			Assert.True(window.IsDisposed);
			Assert.True(File.Exists(Path.Combine(target, "A", "A.csproj")));
		}
		finally
		{
			TorbeLio.DeleteProjectGroup(group);
			AppUI.EnvIsBatchConversion = App.CancelRequested = false; // the window's closing sets the cancel flag
			ForgetHistory(source);
		}
	}

	// A page's server controls are recorded for its class with their own types: the id of a
	// control after a control tag that has no id keeps its own type, and an id after a binding
	// expression ("<%# ... %>") in its tag is still its tag's.
	[Fact]
	public void APageControlIdKeepsItsOwnControlType()
	{
		string source = NewFolder(), target = NewFolder();
		File.WriteAllText(Path.Combine(source, "Default.aspx"), "<%@ Page Language=\"VB\" CodeFile=\"Default.aspx.vb\" Inherits=\"QzPageIds\" %>\r\n"
			+ "<asp:Label runat=\"server\" Text=\"Name\" />\r\n<asp:TextBox ID=\"qzName\" runat=\"server\" />\r\n"
			+ "<asp:Literal Text='<%# Eval(\"A\") %>' ID=\"qzBound\" runat=\"server\" />\r\n");
		File.WriteAllText(Path.Combine(source, "Default.aspx.vb"), "Partial Class QzPageIds\r\n    Inherits System.Web.UI.Page\r\nEnd Class\r\n");
		try
		{
			using (frmMain window = Window())
				Run(() => ProjectFolderConversion.ConvertWebSiteFolder(source, target, source, target));
			var members = (Dictionary<string, List<FunctionDefinition>>)typeof(GlobalVars).GetField("membersByClass", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			Assert.Equal(new[] { "System.Web.UI.WebControls.TextBox" }, members["QzPageIds"].Where(m => m.Name == "qzName").Select(m => m.ReturnType.Text));
			Assert.Equal(new[] { "System.Web.UI.WebControls.Literal" }, members["QzPageIds"].Where(m => m.Name == "qzBound").Select(m => m.ReturnType.Text));
		}
		finally
		{
			ForgetHistory(source);
		}
	}
}
