using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The main window's jobs through its own handlers. A snippet converted from the window meets the
// free-edition gate: samples skip it as the code says, and a snippet's result is converted by the
// converter the gate protects.
public class MainWindowJobsTests : IDisposable
{
	static frmMain Window()
	{
		AppUI.EnvIsBatchConversion = false; // the project tests leave batch mode on
		typeof(frmMain).GetField("_args", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new string[0]);
		UserPreferences.ShownTranslationOffer = true; // no language offer over the tests (CI's culture is not English)
		var window = new frmMain();
		window.Show();
		return window;
	}

	// A closed window leaves the cancel flag set (its Closing handler sets it) and stays the
	// program's main form: neither is left to the next test.
	public void Dispose()
	{
		App.CancelRequested = false;
		AppUI.MainForm = null;
	}

	static void Call(object target, string handler)
	{
		target.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
			.Invoke(target, new object[] { null, EventArgs.Empty });
	}

	static T Field<T>(object target, string name)
	{
		return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
	}

	// Answers the next dialog of type T that opens modally.
	static void AnswerNextDialog<T>(Action<T> answer) where T : Form
	{
		var timer = new Timer { Interval = 200 };
		timer.Tick += (s, e) =>
		{
			foreach (Form form in Application.OpenForms)
				if (form is T)
				{
					timer.Stop();
					answer((T)form);
					return;
				}
		};
		timer.Start();
	}

	// Start: both tabs, the menus and the toolbar are there, with the free edition in the title.
	[Fact]
	public void TheWindowStartsWithBothTabsMenusAndToolbar()
	{
		using (var window = Window())
		{
			Assert.Equal(2, Field<TabControl>(window, "tabMain").TabCount);
			Assert.Contains("(Free Edition)", window.Text);
			Assert.True(Field<ToolStripMenuItem>(window, "mnuSamples").DropDownItems.Count > 10);
			Assert.Equal(11, Field<ToolStripDropDownButton>(window, "tbOptionsDropDown").DropDownItems.Count);
		}
	}

	// Answers the next window whose type has the given name (under Mono a message box is a
	// MessageBoxForm, a file dialog a DialogForm) after the given wait.
	static void AnswerNext(string typeName, Action<Form> answer, int wait = 200)
	{
		var timer = new Timer { Interval = wait };
		timer.Tick += (s, e) =>
		{
			Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == typeName && f.Visible);
			if (form != null)
			{
				timer.Stop();
				answer(form);
			}
		};
		timer.Start();
	}

	// Runs a handler, closes the message box it shows and hands back the box's text.
	static string Notice(Action handler)
	{
		string text = null;
		AnswerNext("MessageBoxForm", box =>
		{
			text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
			box.Close();
		});
		handler();
		return text;
	}

	// Types a path into the file dialog that opens next and confirms it (Mono's dialog needs a
	// moment before its button is pressed while it lists the folder).
	static void AnswerFileDialog(string path)
	{
		AnswerNext("DialogForm", dialog =>
		{
			dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = path;
			dialog.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
		}, 2500);
	}

	// A snippet converted from the window answers with the free edition's own notice.
	[Fact]
	public void SnippetConversionFromTheWindowAnswersWithTheFreeEditionNotice()
	{
		using (var window = Window())
		{
			window.OriginalFile = "Public Class Widget\r\nEnd Class";
			Assert.Equal(Notices.LimitsAltered(), Notice(() => Call(window, "cmdConvertSnippet_Click")));
			Assert.Equal("", window.NewFile);
		}
	}

	// With the option a converted sample input stores, a real snippet is still sent for conversion
	// (behind the gate) instead of showing the sample output.
	[Fact]
	public void ARealSnippetAfterTheSampleIsSentForConversion()
	{
		TorbeLio.SetOptionValue(SpecialText.SampleInput(), "true");
		try
		{
			using (var window = Window())
			{
				window.OriginalFile = "Public Class Widget\r\nEnd Class";
				Assert.Equal(Notices.LimitsAltered(), Notice(() => Call(window, "cmdConvertSnippet_Click")));
			}
		}
		finally
		{
			TorbeLio.RemoveOptionValue(SpecialText.SampleInput());
		}
	}

	// An inserted file is shown in the source pane and sent for conversion (behind the gate).
	[Fact]
	public void AnInsertedFileIsShownAndSentForConversion()
	{
		string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")), last = UserPreferences.LastInsertFileDir;
		Directory.CreateDirectory(folder);
		File.WriteAllText(Path.Combine(folder, "Gadget.vb"), "Public Class Gadget\r\nEnd Class");
		UserPreferences.LastInsertFileDir = folder;
		using (var window = Window())
		{
			Field<TabControl>(window, "tabMain").SelectedIndex = 1;
			AnswerFileDialog(Path.Combine(folder, "Gadget.vb"));
			Assert.Equal(Notices.LimitsAltered(), Notice(() => Call(window, "cmdInsertFile_Click")));
			Assert.Contains("Public Class Gadget", window.OriginalFile);
		}
		UserPreferences.LastInsertFileDir = last;
		Directory.Delete(folder, true);
	}

	// Code on the clipboard replaces both panes' text and is sent for conversion (behind the gate).
	[Fact]
	public void ClipboardCodeIsPastedAndSentForConversion()
	{
		using (var window = Window())
		{
			window.OriginalFile = "old";
			window.NewFile = "old";
			Clipboard.SetText("Public Class Widget\r\nEnd Class");
			Assert.Equal(Notices.LimitsAltered(), Notice(() => Call(window, "mnuSourceConvertFromClipboard_Click")));
			Assert.Contains("Public Class Widget", window.OriginalFile);
			Assert.Equal("", window.NewFile);
		}
	}

	// The converted output is saved to the file chosen in the save dialog, one line end per line
	// (the pane's text holds "\r\n" under Mono, "\n" under Windows).
	[Fact]
	public void ConvertedOutputIsSavedToTheChosenFile()
	{
		string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")), path = Path.Combine(folder, "Widget.cs"), last = UserPreferences.LastSaveSnippetDir;
		Directory.CreateDirectory(folder);
		UserPreferences.LastSaveSnippetDir = folder;
		using (var window = Window())
		{
			window.NewFile = "int x = 1;\r\nint y = 2;";
			AnswerFileDialog(path);
			Call(window, "cmdSaveSnippet_Click");
		}
		Assert.Equal("int x = 1;\r\nint y = 2;", File.ReadAllText(path));
		UserPreferences.LastSaveSnippetDir = last;
		Directory.Delete(folder, true);
	}

	// A sample from the Samples menu shows its source and, skipping the free-edition gate, the
	// converter's result for it.
	[Fact]
	public void ASampleFromTheMenuIsLoadedAndConverted()
	{
		using (var window = Window())
		{
			string source, target;
			Samples.GetSourceAndTarget(Sample.ForLoops, out source, out target);
			window.NewFile = "old";
			var item = new ToolStripMenuItem("For Loops") { Tag = Sample.ForLoops };
			window.GetType().GetMethod("SampleMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(window, new object[] { item, EventArgs.Empty });
			Assert.Equal(source, window.OriginalFile);
			string shown = window.NewFile;
			window.DisplayConvertedCode(CodeConverter.ConvertCode(source, true, false, ""));
			Assert.Equal(window.NewFile, shown);
		}
	}

	// Converted code is shown colour coded: keywords take the keyword colour.
	[Fact]
	public void ConvertedSnippetIsShownColourCoded()
	{
		using (var window = Window())
		{
			window.OriginalFile = "Public Class Widget\r\nEnd Class";
			window.DisplayConvertedCode(CodeConverter.ConvertCode(window.OriginalFile, true, false, ""));
			var target = Field<RichTextBox>(window, "txtTargetCode");
			int at = target.Text.IndexOf("class");
			Assert.True(at > -1);
			target.Select(at, 5);
			Assert.Equal(TorbeLio.GetSnippetColor(SnippetColorItem.KeywordItems).ToArgb(), target.SelectionColor.ToArgb());
		}
	}

	// Copy all converted code, edit the source through the clipboard, then clear.
	[Fact]
	public void CopyPasteUndoAndClearWorkOnThePanes()
	{
		using (var window = Window())
		{
			Field<TabControl>(window, "tabMain").SelectedIndex = 1;
			window.NewFile = "int x = 1;";
			Call(window, "cmdSelectAndCopyAll_Click");
			Assert.Equal("int x = 1;", Clipboard.GetText());

			Call(window, "mnuSourcePaste_Click");
			Assert.Equal("int x = 1;", window.OriginalFile);
			Call(window, "mnuSourceSelectAll_Click");
			Call(window, "mnuSourceCut_Click");
			Assert.Equal("", window.OriginalFile);
			Call(window, "mnuSourceUndo_Click");
			Assert.Equal("int x = 1;", window.OriginalFile);

			Call(window, "mnuClear_Click");
			Assert.Equal("", window.OriginalFile);
			Assert.Equal("", window.NewFile);
		}
	}

	// A search starts past the caret; Find Again goes on from the last match to the next.
	[Fact]
	public void FindAgainMovesToTheNextMatch()
	{
		using (var window = Window())
		{
			var target = Field<RichTextBox>(window, "txtTargetCode");
			window.NewFile = "x = 1;\nx = 2;\nx = 3;";
			CodeSearch.SetTarget(target, window);
			CodeSearch.Search("x", false, true);
			Assert.Equal(7, target.SelectionStart);
			Call(window, "mnuFindAgain_Click");
			Assert.Equal(14, target.SelectionStart);
		}
	}

	// The pane fonts saved in the settings are restored when the window loads.
	[Fact]
	public void SavedPaneFontIsRestoredOnLoad()
	{
		TorbeLio.SetOptionValue("Snippet source font family name", FontFamily.GenericMonospace.Name);
		TorbeLio.SetOptionValue("Snippet source font style", FontStyle.Bold.ToString());
		TorbeLio.SetOptionValue("Snippet source font size", "14");
		using (var window = Window())
		{
			Font font = Field<RichTextBox>(window, "txtSourceCode").Font;
			Assert.True(font.Bold);
			Assert.Equal(14f, font.Size);
		}
		TorbeLio.RemoveOptionValue("Snippet source font family name");
		TorbeLio.RemoveOptionValue("Snippet source font style");
		TorbeLio.RemoveOptionValue("Snippet source font size");
	}

	// The colours dialog stores the keyword colour chosen in it.
	[Fact]
	public void ColoursDialogStoresTheKeywordColour()
	{
		TorbeLio.SetSnippetColor(SnippetColorItem.KeywordItems, Color.Red);
		using (var window = Window())
		{
			AnswerNextDialog<frmSnippetSyntaxColors>(dialog =>
			{
				Field<RadioButton>(dialog, "optKeywordsDefault").Checked = true;
				Call(dialog, "cmdOK_Click");
			});
			Call(window, "mnuColorCodingViaMainMenu_Click");
			Assert.Equal(TorbeLio.DefaultSnippetColor(SnippetColorItem.KeywordItems), TorbeLio.GetSnippetColor(SnippetColorItem.KeywordItems));
		}
	}

	// The caret moves to the same relative place in the other pane.
	[Fact]
	public void ScrollToSamePositionKeepsTheCaretRatio()
	{
		using (var window = Window())
		{
			window.OriginalFile = new string('a', 200);
			window.NewFile = new string('b', 300);
			Field<RichTextBox>(window, "txtSourceCode").SelectionStart = 50;
			Call(window, "mnuScrollConvertedCodeToSamePosition_Click");
			Assert.Equal(75, Field<RichTextBox>(window, "txtTargetCode").SelectionStart);
		}
	}

	// The assumed namespaces and assemblies dialogs, opened from the window, store what OK
	// confirms; a line that is no namespace is refused and leaves the dialog open.
	[Fact]
	public void AssumedNamespacesAndAssembliesAreStored()
	{
		using (var window = Window())
		{
			string refusal = null;
			AnswerNextDialog<frmSnippetNamespaces>(dialog =>
			{
				Field<TextBox>(dialog, "txtAdditionalNamespaces").Text = "My Tools";
				refusal = Notice(() => Call(dialog, "cmdOK_Click"));
				Field<TextBox>(dialog, "txtAdditionalNamespaces").Text = "My.Tools";
				Call(dialog, "cmdOK_Click");
			});
			Call(window, "mnuAssumedNamespaces_Click");
			Assert.Contains("does not look like a namespace", refusal);
			Assert.Equal("My.Tools", ConverterSettings.AdditionalNamespaces);
			AnswerNextDialog<frmAssumedAssemblies>(dialog =>
			{
				Field<TextBox>(dialog, "txtAdditionalAssemblies").Text = "  Tools.dll ";
				Call(dialog, "cmdOK_Click");
			});
			Call(window, "mnuAssumedAssemblies_Click");
			Assert.Equal("Tools.dll", ConverterSettings.AdditionalAssemblies);
		}
		ConverterSettings.AdditionalNamespaces = "";
		ConverterSettings.AdditionalAssemblies = "";
	}

	// Closing saves the window's size and tab, which the next window restores.
	[Fact]
	public void LayoutIsRememberedAcrossExit()
	{
		var window = Window();
		int width = window.Width, tab = Field<TabControl>(window, "tabMain").SelectedIndex;
		window.Width = 500;
		Field<TabControl>(window, "tabMain").SelectedIndex = 1;
		Call(window, "mnuExit_Click");
		Assert.True(window.IsDisposed);
		var again = Window();
		Assert.Equal(500, again.Width);
		Assert.Equal(1, Field<TabControl>(again, "tabMain").SelectedIndex);
		again.Width = width; // the stored layout is put back as it was
		Field<TabControl>(again, "tabMain").SelectedIndex = tab;
		Call(again, "mnuExit_Click");
	}

	// The stored window position stands over the form's centring.
	[Fact]
	public void WindowPositionIsRememberedAcrossExit()
	{
		var window = Window();
		Size size = window.Size;
		window.Bounds = new Rectangle(20, 30, 400, 300); // fits any screen
		Call(window, "mnuExit_Click");
		var again = Window();
		Assert.Equal(new Point(20, 30), again.Location);
		again.Size = size;
		Call(again, "mnuExit_Click");
	}

	// Select & Copy All copies the converted (and the source) code each time, also when it is all selected.
	[Fact]
	public void SelectAndCopyAllCopiesEveryTime()
	{
		using (var window = Window())
		{
			window.DisplayConvertedCode("int x = 1;"); // shown with a closing line break
			Call(window, "cmdSelectAndCopyAll_Click");
			Clipboard.SetText("other");
			Call(window, "cmdSelectAndCopyAll_Click");
			Assert.Equal("int x = 1;", Clipboard.GetText().Trim());
			Field<RichTextBox>(window, "txtSourceCode").Text = "Dim x = 1\n";
			window.mnuSourceSelectAllAndCopy_Click(null, EventArgs.Empty);
			Clipboard.SetText("other");
			window.mnuSourceSelectAllAndCopy_Click(null, EventArgs.Empty);
			Assert.Equal("Dim x = 1", Clipboard.GetText().Trim());
		}
	}

	// A syntax colour of "None" leaves that text in the pane's own text colour.
	[Fact]
	public void NoSyntaxColourLeavesTheTextInThePaneColour()
	{
		TorbeLio.SetSnippetColor(SnippetColorItem.KeywordItems, new Color());
		using (var window = Window())
		{
			window.DisplayConvertedCode(CodeConverter.ConvertCode("Public Class Widget\r\nEnd Class", true, false, ""));
			var target = Field<RichTextBox>(window, "txtTargetCode");
			target.Select(target.Text.IndexOf("class"), 5);
			Assert.Equal(target.ForeColor.ToArgb(), target.SelectionColor.ToArgb());
		}
		TorbeLio.SetColorToDefault(SnippetColorItem.KeywordItems);
	}

	// A pane's menu keys run its menu's items while it has focus: F5 in the source pane
	// pastes and converts, Ctrl+S in the converted pane saves (the main menu's Ctrl+S converts).
	[Fact]
	public void PaneMenuKeysRunThePaneMenuItems()
	{
		string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")), path = Path.Combine(folder, "Widget.cs"), last = UserPreferences.LastSaveSnippetDir;
		Directory.CreateDirectory(folder);
		UserPreferences.LastSaveSnippetDir = folder;
		using (var window = Window())
		{
			Action<Keys, string> press = (keys, pane) =>
			{
				Field<RichTextBox>(window, pane).Focus();
				window.GetType().GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, new object[] { new Message(), keys });
			};
			Field<TabControl>(window, "tabMain").SelectedIndex = 1;
			Clipboard.SetText("Public Class Widget\r\nEnd Class");
			Assert.Equal(Notices.LimitsAltered(), Notice(() => press(Keys.F5, "txtSourceCode")));
			Assert.Contains("Public Class Widget", window.OriginalFile);
			window.DisplayConvertedCode("int x = 1;");
			AnswerFileDialog(path);
			press(Keys.Control | Keys.S, "txtTargetCode");
		}
		Assert.Equal("int x = 1;", File.ReadAllText(path).Trim());
		UserPreferences.LastSaveSnippetDir = last;
		Directory.Delete(folder, true);
	}

	// Each item of the Samples menu shows its sample's source line by line (a sample may end its
	// lines with a bare '\r') and the converter's result for it, as in a program just started: no
	// names of the sample loaded before it.
	[Fact]
	public void EachSampleMenuItemShowsItsSourceLineByLineAndItsConversion()
	{
		using (var window = Window())
		{
			var items = Field<ToolStripMenuItem>(window, "mnuSamples").DropDownItems.OfType<ToolStripMenuItem>()
				.SelectMany(i => i.HasDropDownItems ? i.DropDownItems.OfType<ToolStripMenuItem>() : new[] { i }).Where(i => i.Tag is Sample);
			foreach (ToolStripMenuItem item in items)
			{
				window.NewFile = "";
				window.GetType().GetMethod("SampleMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(window, new object[] { item, EventArgs.Empty });
				Assert.True(Field<RichTextBox>(window, "txtSourceCode").Lines.Length > 1, item.Text);
				string shown = window.NewFile, source, target;
				Samples.GetSourceAndTarget((Sample)item.Tag, out source, out target);
				ApplicationEvents.Initialize();
				window.DisplayConvertedCode(CodeConverter.ConvertCode(source, true, false, ""));
				Assert.True(shown.Length > 0 && shown == window.NewFile, item.Text);
			}
		}
	}
}
