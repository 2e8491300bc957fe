/*
 * Tests the options pages by opening each through OptionsPages.CreateForm, setting controls found
 * by reflection and invoking their click handlers directly, then checking the static option
 * classes and what a reopened page shows. Dialogs that a handler opens modally are driven by
 * WhenShown, whose WinForms timer ticks inside the nested modal loop, finds the visible dialog and
 * acts on it. An exception raised there is kept in a static field and rethrown by Check once the
 * blocking click returns. Convert runs a snippet conversion under a fresh frmMain so that
 * replacement rules and diagnostics take effect. Tests that change shared settings restore them,
 * because later tests convert with whatever is stored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The option pages, their dialogs and the settings store, driven through the forms' own handlers.
public class OptionsTests
{
	// A main window closed by an earlier test must not own the message boxes shown here.
	public OptionsTests()
	{
		if (AppUI.MainForm != null && AppUI.MainForm.IsDisposed)
			AppUI.MainForm = null;
	}

	/// <summary>
	/// Instance members of either visibility, because the designer controls and their handlers are
	/// usually private.
	/// </summary>
	const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

	/// <summary>
	/// The sender is null and the arguments are EventArgs.Empty. A handler's own exception arrives
	/// wrapped in a TargetInvocationException, and a missing handler name fails with a
	/// NullReferenceException.
	/// </summary>
	static void Click(object form, string handler) => form.GetType().GetMethod(handler, Any).Invoke(form, new object[] { null, EventArgs.Empty });

	static T Get<T>(object form, string name)
	{
		// Designer controls are fields, so the field is tried first and a property second. If
		// neither exists, the property lookup returns null and the call throws; a control of
		// another type fails the cast to T.
		FieldInfo field = form.GetType().GetField(name, Any);
		return (T)(field != null ? field.GetValue(form) : form.GetType().GetProperty(name, Any).GetValue(form));
	}

	/// <summary>
	/// Holds only the first exception raised in a dialog action. It is static because it is set in
	/// a timer tick and read later by Check.
	/// </summary>
	static Exception failure;

	// Runs act on the dialog of type T once its modal loop shows it; a failure closes the dialog
	// and is rethrown by Check.
	static void WhenShown<T>(Action<T> act) where T : Form
	{
		// A WinForms timer ticks through the message loop on the UI thread, including the modal
		// loop of a dialog opened by a handler. Arming it before the click lets the action run
		// while the click is still blocked.
		var timer = new System.Windows.Forms.Timer { Interval = 20 };
		timer.Tick += (s, e) =>
		{
			// Only a visible dialog is taken. If none is shown yet, the tick returns and polls
			// again 20 ms later.
			T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
			if (dialog == null)
				return;
			// Stopped before acting, so a slow action or a nested dialog cannot cause a second run
			// on the same dialog.
			timer.Stop();
			// On failure the dialog is closed so its modal loop ends and the blocked click
			// returns; otherwise the test would hang.
			try { act(dialog); }
			catch (Exception ex) { failure = failure ?? ex; dialog.Close(); }
		};
		timer.Start();
	}

	static void Check()
	{
		// Cleared before throwing, so the next test does not see a stale failure. The original
		// exception is kept as the inner exception.
		Exception ex = failure;
		failure = null;
		if (ex != null)
			throw new Exception("In a dialog", ex);
	}

	// Closes the message boxes the dialogs show (forms that are not the program's own).
	static System.Windows.Forms.Timer CloseMessageBoxes()
	{
		var timer = new System.Windows.Forms.Timer { Interval = 20 };
		timer.Tick += (s, e) =>
		{
			// Any visible form whose type is not from the options pages' assembly is closed. The
			// list is copied first because closing a form changes Application.OpenForms during the
			// loop. The caller must stop the returned timer.
			foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Assembly != typeof(OptionsPages).Assembly).ToList())
				box.Close();
		};
		timer.Start();
		return timer;
	}

	static Form Open(string page)
	{
		// CreateForm returns null for an unknown page name, so Show would then throw. Show rather
		// than ShowDialog returns at once, leaving the test to drive the form.
		Form form = OptionsPages.CreateForm(page);
		form.Show();
		return form;
	}

	// Converts a snippet with the converter the free-edition gate protects, under a main window.
	static string Convert(string code, Action<frmMain> after = null)
	{
		// The private static field is set before the window is built, because the constructor runs
		// inside the using below.
		typeof(frmMain).GetField("_args", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new string[0]);
		UserPreferences.ShownTranslationOffer = true;
		using (var window = new frmMain())
		{
			// The result is taken before the callback runs, so the callback sees the window after
			// the conversion.
			string converted = CodeConverter.ConvertCode(code, true, false, "");
			after?.Invoke(window);
			// Clears a cancel that the callback may have requested and drops the main form, which
			// the using disposes. This matches the check in the constructor above.
			App.CancelRequested = false;
			AppUI.MainForm = null;
			return converted;
		}
	}

	/// <summary>
	/// The private static SaveSettings overload that takes a single string path, picked by its
	/// exact parameter types.
	/// </summary>
	static void SaveSettingsTo(string file) => typeof(TorbeLio).GetMethod("SaveSettings", BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(string) }, null).Invoke(null, new object[] { file });

	static string TempFolder()
	{
		// A GUID in "N" format gives each call its own folder; the folders are left in place.
		string folder = Path.Combine(Path.GetTempPath(), "options-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		return folder;
	}

	[Fact]
	public void EachPageShowsTheStoredSettingsAndSavesThemOnOk()
	{
		string folder = TempFolder();
		// page name -> (change made in the form, stored value check, shown value check on reopening)
		var pages = new Dictionary<string, (Action<Form> change, Func<bool> stored, Func<Form, bool> shown)>
		{
			["Code Formatting Options"] = (f => Get<NumericUpDown>(f, "numTabSize").Value = 6, () => ConverterSettings.TabSize == 6, f => Get<NumericUpDown>(f, "numTabSize").Value == 6),
			["New Line Options"] = (f => Get<CheckBox>(f, "chkBreakMethods").Checked = true, () => ConverterSettings.BreakMethods, f => Get<CheckBox>(f, "chkBreakMethods").Checked),
			["Custom String Replacements"] = (f => { }, () => true, f => Get<ListView>(f, "lsvReplacements").Items.Count == TorbeLio.StringReplacementsList.Count),
			["Project Conversion Options"] = (f => Get<NumericUpDown>(f, "numWarningLevel").Value = 3, () => ConverterOptions.WarningLevel == 3, f => Get<NumericUpDown>(f, "numWarningLevel").Value == 3),
			["Conversion Message Options"] = (f => { Get<TextBox>(f, "txtDefaultVBProjectDirectory").Text = folder; Get<TextBox>(f, "txtDefaultCSharpProjectDirectory").Text = folder; Get<CheckBox>(f, "chkInsertSelectCaseNote").Checked = false; },
				() => !StatusList.ShouldInsertStatusKey(ConversionNote.SelectCase) && ConverterOptions.DefaultVBProjectDirectory == folder, f => !Get<CheckBox>(f, "chkInsertSelectCaseNote").Checked),
			["File Encoding Options"] = (f => Get<RadioButton>(f, "optWesternEuropean").Checked = true, () => ConverterSettings.InputFileEncodingDefault == 1252, f => Get<RadioButton>(f, "optWesternEuropean").Checked),
			["Microsoft.VisualBasic Namespace Options"] = (f => Get<RadioButton>(f, "optCarriageReturnNewLine").Checked = true, () => ConverterOptions.ConvertVbCrLf == ConverterOptions.CrLfAsEscapes, f => Get<RadioButton>(f, "optCarriageReturnNewLine").Checked),
			// A stored "Remove" must survive the handler that resets the choice to "Comment" on load.
			["Enhancement Options"] = (f => { Get<CheckBox>(f, "chkDetectUnusedLocalVariables").Checked = true; Get<RadioButton>(f, "optRemoveUnusedLocalVariables").Checked = true; },
				() => ConverterOptions.RemoveUnusedLocals && !ConverterOptions.CommentUnusedLocals, f => Get<RadioButton>(f, "optRemoveUnusedLocalVariables").Checked),
			["Project Conversion Groups"] = (f => { }, () => true, f => true),
			["Diagnostic Options"] = (f => Get<CheckBox>(f, "chkRecordLastLinesParsed").Checked = true, () => ConversionLog.RecordLastLines, f => Get<CheckBox>(f, "chkRecordLastLinesParsed").Checked),
			["Miscellaneous Options"] = (f => Get<CheckBox>(f, "chkUsingStatic").Checked = false, () => !ConverterOptions.UseStaticUsing, f => !Get<CheckBox>(f, "chkUsingStatic").Checked),
		};
		// The dictionary must cover exactly the registered pages. Both lists are sorted, so order
		// does not matter, and a page added to OptionsPages without an entry fails here.
		Assert.Equal(pages.Keys.OrderBy(k => k), OptionsPages.Pages.Select(p => p.Name).OrderBy(k => k));
		string saved = Path.Combine(folder, "saved.dat");
		// Snapshot of the current settings, restored after the loop.
		SaveSettingsTo(saved);
		foreach (var page in pages)
		{
			// Each page is opened twice: once to make the change and press OK, then again to see
			// that the stored value is shown on load.
			using (Form form = Open(page.Key))
			{
				page.Value.change(form);
				bool groups = OptionsPages.IsProjectConversionGroups(page.Key);
				// The groups page has a Close button instead of OK.
				Click(form, groups ? "cmdClose_Click" : "cmdOK_Click");
				// The groups page reports OK only when a group changed.
				Assert.Equal(!groups, form.DialogResult == DialogResult.OK);
				Assert.True(page.Value.stored(), page.Key);
			}
			using (Form form = Open(page.Key))
				Assert.True(page.Value.shown(form), page.Key);
		}
		TorbeLio.CommandLineImportFromBackupFile(saved); // the other tests convert with the settings as they were
	}

	[Fact]
	public void CustomStringReplacementsAreAddedEditedRemovedAndAppliedByTheNextConversion()
	{
		using (Form form = Open("Custom String Replacements"))
		{
			foreach (string find in new[] { "Foo", "Gone" })
			{
				// Armed before the click because the Add click blocks until the item dialog
				// closes. Check after each click surfaces a failure from inside the dialog.
				WhenShown<frmCustomStringReplacementItem>(item => { Get<TextBox>(item, "txtFind").Text = find; Get<TextBox>(item, "txtReplacement").Text = "Bar"; Click(item, "cmdOK_Click"); });
				Click(form, "cmdAddCustomReplacment_Click"); Check();
			}
			ListView list = Get<ListView>(form, "lsvReplacements");
			// Edit works on the selected row, the first rule "Foo".
			list.Items[0].Selected = true;
			WhenShown<frmCustomStringReplacementItem>(item => { Get<TextBox>(item, "txtReplacement").Text = "Baz"; Get<CheckBox>(item, "chkMatchWholeWord").Checked = true; Get<RadioButton>(item, "optPreConversion").Checked = true; Click(item, "cmdOK_Click"); });
			Click(form, "cmdEditCustomReplacement_Click"); Check();
			// The first row is deselected so that only "Gone" is deleted.
			list.Items[0].Selected = false;
			list.Items[1].Selected = true;
			Click(form, "cmdDeleteCustomReplacement_Click");
			Click(form, "cmdOK_Click");
		}
		Assert.Equal("Foo", TorbeLio.StringReplacementsList.Single().Key);
		// The stored value is the replacement text followed by seven flags, all separated by '@'.
		Assert.Equal("Baz@true@false@false@true@false@false@false", TorbeLio.StringReplacementsList.Single().Value);
		// "Food" contains "Foo" but stays as it is, because the rule now matches whole words only;
		// the standalone Foo becomes Baz.
		Assert.Contains("Food = Baz;", Convert("Dim Food As Integer = Foo\r\n"));
		// OK on a reopened page rebuilds StringReplacements.Replacements from the stored list.
		using (Form form = Open("Custom String Replacements"))
		{
			Click(form, "cmdOK_Click");
			Assert.Equal("Baz", StringReplacements.Replacements.Single().ReplaceText);
		}
		// Cleared and reloaded, so later conversions run with no rules.
		TorbeLio.StringReplacementsList.Clear();
		StringReplacements.LoadReplacements();
	}

	// The rules keep their stored order, and Up moves one, whatever their Active cells say.
	[Fact]
	public void CustomStringReplacementsKeepTheirOrderAndMoveUp()
	{
		// The middle rule differs from the others only in its first flag.
		foreach (var rule in new[] { ("One", "true"), ("Two", "false"), ("Three", "true") })
			TorbeLio.StringReplacementsList.Add(new KeyValuePair<string, string>(rule.Item1, "x@" + rule.Item2 + "@true@false@false@false@false@false"));
		StringReplacements.LoadReplacements();
		using (Form form = Open("Custom String Replacements"))
		{
			Get<ListView>(form, "lsvReplacements").Items[2].Selected = true;
			// "Three" at index 2 moves above "Two", giving One, Three, Two.
			Click(form, "cmdUp_Click");
			Click(form, "cmdOK_Click");
		}
		// The order is captured and the rules cleared before the assertion, so a failure leaves no
		// rules behind.
		string[] order = TorbeLio.StringReplacementsList.Select(p => p.Key).ToArray();
		TorbeLio.StringReplacementsList.Clear();
		StringReplacements.LoadReplacements();
		Assert.Equal(new[] { "One", "Three", "Two" }, order);
	}

	[Fact]
	public void ReplacementItemRefusesAnEmptyFindTextAndABadPattern()
	{
		var replacement = new CustomStringReplacement("", "", true, true, false, false, false, false, false);
		bool stayedOpen = false;
		// Closes the message boxes shown for each refused OK. The test relies on the constructor
		// below showing the dialog modally, so both timers are armed before it.
		System.Windows.Forms.Timer boxes = CloseMessageBoxes();
		WhenShown<frmCustomStringReplacementItem>(item =>
		{
			// First OK with an empty find text.
			Click(item, "cmdOK_Click");
			// An unopened group is not a valid .NET regular expression, so the second OK is
			// refused too.
			Get<TextBox>(item, "txtFind").Text = "(";
			Get<CheckBox>(item, "chkRegex").Checked = true;
			Click(item, "cmdOK_Click");
			// Read before Cancel closes the dialog.
			stayedOpen = item.Visible;
			Click(item, "cmdCancel_Click");
		});
		var dialog = new frmCustomStringReplacementItem(null, ref replacement);
		boxes.Stop();
		Check();
		Assert.True(stayedOpen);
		Assert.NotEqual(DialogResult.OK, dialog.DialogResult);
		// The refused dialog leaves the passed-in replacement unchanged.
		Assert.Equal("", replacement.FindTerm);
	}

	[Fact]
	public void ProjectGroupsAreCreatedRenamedDeletedAndHoldProjectToTargetPairs()
	{
		string folder = TempFolder(), project = Path.Combine(folder, "src", "a.vbproj"), target = Path.Combine(folder, "out");
		Directory.CreateDirectory(Path.GetDirectoryName(project));
		// An empty project file, so that the source path exists.
		File.WriteAllText(project, "");
		using (Form form = Open("Project Conversion Groups"))
		{
			WhenShown<frmProjectGroup>(group =>
			{
				Get<TextBox>(group, "txtGroup").Text = "Group A";
				// Armed inside the group action, because the Add Project click opens a second
				// modal loop within the first.
				WhenShown<AddProjectToGroupForm>(add => { Get<TextBox>(add, "txtSourceProjectFile").Text = project; Get<TextBox>(add, "txtTargetProjectDirectory").Text = target; Click(add, "cmdOK_Click"); });
				Click(group, "cmdAddProject_Click");
				Click(group, "cmdOK_Click");
			});
			Click(form, "cmdAddGroup_Click"); Check();
			Assert.Equal(new KeyValuePair<string, string>(project, target), TorbeLio.GroupProjects("Group A").Single());

			ListBox groups = Get<ListBox>(form, "lsbGroups");
			// Editing applies to the selected group: it is renamed and loses its only project, so
			// the old name must no longer exist.
			groups.SelectedItem = "Group A";
			WhenShown<frmProjectGroup>(group =>
			{
				Get<TextBox>(group, "txtGroup").Text = "Group B";
				Get<ListView>(group, "lsvProjects").Items[0].Selected = true;
				Click(group, "cmdDeleteProject_Click");
				Click(group, "cmdOK_Click");
			});
			Click(form, "cmdEditGroup_Click"); Check();
			Assert.False(TorbeLio.ProjectGroupExists("Group A"));
			Assert.Empty(TorbeLio.GroupProjects("Group B"));

			groups.SelectedItem = "Group B";
			Click(form, "cmdDeleteGroup_Click");
			Assert.False(TorbeLio.ProjectGroupExists("Group B"));
			Click(form, "cmdClose_Click");
			// The groups page reports OK here because groups were changed.
			Assert.Equal(DialogResult.OK, form.DialogResult);
		}
	}

	[Fact]
	public void DiagnosticsRecordTheFilesProcessedAndTheLastLinesAndShowThem()
	{
		using (Form form = Open("Diagnostic Options"))
		{
			Get<CheckBox>(form, "chkRecordProcessByFileAndTime").Checked = true;
			Get<CheckBox>(form, "chkRecordLastLinesParsed").Checked = true;
			Click(form, "cmdOK_Click");
		}
		// Cleared first, so the shown process text comes only from the conversion below.
		ConversionLog.DeleteProcessFile();
		Convert("Dim x As Integer = 1\r\n", window => Click(window, "mnuCancelConversion_Click")); // cancelling writes the lines parsed so far
		using (Form form = Open("Diagnostic Options"))
		{
			Assert.Contains("snippet - MP - ", Get<TextBox>(form, "txtLastConversionProcess").Text);
			Assert.Contains("Dim x As Integer = 1", Get<TextBox>(form, "txtLastCancelledConversionLinesParsed").Text);
		}
	}

	[Fact]
	public void SettingsExportedToABackupFileAreImportedBack()
	{
		string backup = Path.Combine(TempFolder(), "settings.dat");
		// The value and the group are changed after saving, so a successful import has to restore
		// both.
		ConverterOptions.UseNameof = false;
		TorbeLio.AddProjectGroup("Exported");
		SaveSettingsTo(backup);
		ConverterOptions.UseNameof = true;
		TorbeLio.DeleteProjectGroup("Exported");

		Assert.True(TorbeLio.CommandLineImportFromBackupFile(backup));
		Assert.False(ConverterOptions.UseNameof);
		Assert.True(TorbeLio.ProjectGroupExists("Exported"));
		// A missing file reports false.
		Assert.False(TorbeLio.CommandLineImportFromBackupFile(backup + ".missing"));
		// A file that is not a settings file leaves the current settings as they are.
		File.WriteAllText(backup, "not settings");
		TorbeLio.CommandLineImportFromBackupFile(backup);
		Assert.True(TorbeLio.ProjectGroupExists("Exported"));
		TorbeLio.DeleteProjectGroup("Exported");
		ConverterOptions.UseNameof = true;
	}

	// A settings file is read back with the types the settings store writes (a colour is kept by
	// an enum key) and with no other: an object of another type in the file is not built.
	[Fact]
	public void ASettingsFileIsReadWithTheStoredTypesOnly()
	{
		string file = Path.Combine(TempFolder(), "settings.dat");
		// Olive is compared by ToArgb because Color equality also compares whether a colour is
		// named.
		TorbeLio.SetSnippetColor(SnippetColorItem.CommentItems, System.Drawing.Color.Olive);
		SaveSettingsTo(file);
		TorbeLio.SetColorToDefault(SnippetColorItem.CommentItems);
		TorbeLio.CommandLineImportFromBackupFile(file);
		Assert.Equal(System.Drawing.Color.Olive.ToArgb(), TorbeLio.GetSnippetColor(SnippetColorItem.CommentItems).ToArgb());
		TorbeLio.SetColorToDefault(SnippetColorItem.CommentItems);

		using (FileStream stream = File.Create(file))
			new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, new OtherObject());
		TorbeLio.CommandLineImportFromBackupFile(file);
		Assert.False(OtherObject.Built);
	}

	[Serializable]
	class OtherObject : System.Runtime.Serialization.IDeserializationCallback
	{
		internal static bool Built;
		public void OnDeserialization(object sender) => Built = true;
	}

	[Fact]
	public void DefaultsApplyWhenNothingIsStored()
	{
		// With these keys removed, the getters fall back to their defaults: static using on, LINQ
		// on the same line, warning level 1, tab size 4.
		foreach (string key in new[] { "Use static using", "Start LINQ Queries on New Line", "Convert vbCrLf", "Warning Level", "Tab Size", "Input File Encoding Default", "Short Circuit Logical Operators" })
			TorbeLio.RemoveOptionValue(key);
		Assert.True(ConverterOptions.UseStaticUsing);
		Assert.False(ConverterOptions.LinqOnNewLine);
		Assert.Equal(ConverterOptions.CrLfAsNewLine, ConverterOptions.ConvertVbCrLf);
		Assert.Equal(1, ConverterOptions.WarningLevel);
		Assert.Equal(4, ConverterSettings.TabSize);
		Assert.Equal(65001, ConverterSettings.InputFileEncodingDefault);
		// The enhancement page's And/Or option and the engine's short-circuit setting are one key.
		Assert.True(Settings.ShortCircuitLogicalOperators);
		Assert.True(OptionsPages.AppliesToSnippets("New Line Options"));
		Assert.False(OptionsPages.AppliesToSnippets("File Encoding Options"));
		// An unknown page name yields no form.
		Assert.Null(OptionsPages.CreateForm("No Such Page"));
	}

	// The conversion-message page's default folders exist on this platform: OK saves the page unchanged.
	[Fact]
	public void ConversionMessagePageSavesItsDefaultFolders()
	{
		// With no stored folders the page shows its defaults; OK returning OK shows that they pass
		// the page's checks.
		TorbeLio.RemoveOptionValue("Default VB Project Dir");
		TorbeLio.RemoveOptionValue("Default CSharp Project Dir");
		System.Windows.Forms.Timer boxes = CloseMessageBoxes();
		using (Form form = Open("Conversion Message Options"))
		{
			Click(form, "cmdOK_Click");
			boxes.Stop();
			Assert.Equal(DialogResult.OK, form.DialogResult);
		}
	}

	// A rule set to match within string literals replaces there too; \t in a replacement text is a tab.
	[Fact]
	public void ReplacementsMatchWithinStringLiteralsAndTakeEscapedTabs()
	{
		// The flags here let "and" be replaced inside string literals.
		TorbeLio.StringReplacementsList.Add(new KeyValuePair<string, string>("and", "or@true@false@true@true@false@true@false"));
		// The replacement holds a backslash and a t as two characters; the expected output has a
		// real tab.
		TorbeLio.StringReplacementsList.Add(new KeyValuePair<string, string>("MessageBox.Show(", "MessageBox.Show(\"\\t\" + @true@true@true@false@false@false@false"));
		StringReplacements.LoadReplacements();
		string converted = Convert("MsgBox(\"t and c\")\r\n");
		// Cleared before the assertion, so a failure leaves no rules behind.
		TorbeLio.StringReplacementsList.Clear();
		StringReplacements.LoadReplacements();
		Assert.Contains("MessageBox.Show(\"\t\" + \"t or c\");", converted);
	}
}
