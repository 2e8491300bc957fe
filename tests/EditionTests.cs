/*
 * Drives the main window of the free edition as a user would, mostly through reflection on private
 * fields and protected methods. EditionStandIns starts a local site process and puts an opener
 * first on PATH, and the opener's requests go to a log file that Opened drains. The fixture is
 * shared by the class, so the site runs once for all these tests. Answer is the central helper: it
 * starts a call that blocks in a modal dialog, and a WinForms timer hands each new form to a
 * callback that reads, clicks or closes it. Tests that swap the culture, settings file, site
 * address or a reflected flag restore them in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// Starts the web-site stand-in (stubs/site/server.py) on 127.0.0.1 for at most two minutes, points
/// the program's site address at it, and puts the opener stand-in (stubs/opener) first on PATH.
/// </summary>
public class EditionStandIns : IDisposable
{
	/// <summary>
	/// Computed once per run by walking up from the test binaries to the first folder that holds
	/// stubs.
	/// </summary>
	internal static readonly string Root = FindRoot();
	/// <summary>
	/// Handed to the site process as its latest build; the updates test formats the same text to
	/// check what the dialog shows.
	/// </summary>
	internal const string LatestBuild = "November 2, 2026";
	/// <summary>
	/// A fresh name per fixture, so the log holds only this run's requests; Opened counts its lines
	/// as requests.
	/// </summary>
	internal readonly string OpenerLog = Path.Combine(Path.GetTempPath(), "opened-" + Guid.NewGuid().ToString("N") + ".log");
	private readonly Process site;

	public EditionStandIns()
	{
		// The free edition, as Main sets it when no code validates.
		App.IsFreemium = !App.UpdateRegistrationInfoFromKeystore();
		Environment.SetEnvironmentVariable("OPENER_LOG", OpenerLog);
		// The ':' separator is the Unix PATH form. Prepending puts the opener ahead of any other
		// program of the same name.
		Environment.SetEnvironmentVariable("PATH", Path.Combine(Root, "stubs", "opener") + ":" + Environment.GetEnvironmentVariable("PATH"));
		// With --port 0 the site picks its own port; the first line it writes to standard output
		// is read as that port.
		var start = new ProcessStartInfo("python3", "\"" + Path.Combine(Root, "stubs", "site", "server.py") + "\" --port 0 --seconds 120 --product \"" + App.ProductName + "\" --latest \"" + LatestBuild + "\"")
		{ UseShellExecute = false, RedirectStandardOutput = true };
		site = Process.Start(start);
		// ReadLine blocks until the site writes that line, so the constructor returns only once
		// the site address is known.
		Environment.SetEnvironmentVariable("CONVERTER_SITE_URL", "http://127.0.0.1:" + site.StandardOutput.ReadLine().Trim());
	}

	public void Dispose()
	{
		// The site may already have stopped at the end of its 120 seconds, and Kill is only called
		// on a running process.
		if (!site.HasExited)
			site.Kill();
		File.Delete(OpenerLog);
	}

	/// <summary>
	/// What the opener was asked to open since the last call, in order, once count lines are there
	/// (the opener runs as its own process) or after five seconds.
	/// </summary>
	internal string[] Opened(int count)
	{
		// Polls at most 50 times at 100 ms, about five seconds, and stops early once the log holds
		// count lines.
		for (int i = 0; i < 50 && (!File.Exists(OpenerLog) || File.ReadAllLines(OpenerLog).Length < count); i++)
			Thread.Sleep(100);
		// The extra pause lets late requests arrive too, so a test that expects fewer lines still
		// fails on any surplus.
		Thread.Sleep(200);
		string[] lines = File.Exists(OpenerLog) ? File.ReadAllLines(OpenerLog) : new string[0];
		// Deleting the log resets it, so the next call sees only requests made after this one.
		File.Delete(OpenerLog);
		return lines;
	}

	private static string FindRoot()
	{
		var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
		// A stubs folder must exist in some ancestor. At the file system root Parent is null, and
		// the next loop test throws.
		while (!Directory.Exists(Path.Combine(dir.FullName, "stubs")))
			dir = dir.Parent;
		return dir.FullName;
	}
}

/// <summary>
/// The help and edition jobs from the main window's own menus and toolbar, against the
/// stand-ins; then the rules they rest on.
/// </summary>
public class EditionTests : IClassFixture<EditionStandIns>, IDisposable
{
	private readonly EditionStandIns standIns;

	public EditionTests(EditionStandIns standIns)
	{
		// xUnit creates a new instance for each test, but each instance gets the same fixture.
		this.standIns = standIns;
		// A code invalidated earlier (a settings file of another run) would be refused before the
		// licence code sees it.
		TorbeLio.RemoveUserValue("Invalidated Reg Code");
	}

	public void Dispose()
	{
		// Dialogs are owned by the main window: a closed test window is not the owner of the next.
		if (AppUI.MainForm != null && AppUI.MainForm.IsDisposed)
			AppUI.MainForm = null;
		// The codes these tests invalidate are forgotten, so no later save keeps them.
		TorbeLio.RemoveUserValue("Invalidated Reg Code");
	}

	private static frmMain Window(bool offerShown = true)
	{
		// As Main starts it with no arguments.
		typeof(frmMain).GetField("_args", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new string[0]);
		AppUI.EnvIsBatchConversion = false;
		// The default true keeps the language offer from appearing at start-up; only the language
		// test passes false so that it shows.
		UserPreferences.ShownTranslationOffer = offerShown;
		var window = new frmMain();
		window.Show();
		// Lets the messages queued by Show, such as load and layout, run before the test acts on
		// the window.
		Application.DoEvents();
		return window;
	}

	private static void ToolbarClick(frmMain window, string name)
	{
		// Calling the protected OnItemClicked raises the toolbar's ItemClicked with the named
		// item, the same path a real click takes.
		typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Item<ToolStrip>(window, "toolStrip1"), new object[] { new ToolStripItemClickedEventArgs(Item<ToolStripItem>(window, name)) });
	}

	private static T Item<T>(object owner, string name)
	{
		// Reads a private instance field declared on the owner's own type. An unknown name gives a
		// null FieldInfo and throws on GetValue.
		return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
	}

	/// <summary>
	/// Runs open (which shows a modal dialog) and hands each window that comes up to act; act
	/// closes it or clicks in it. Windows still open after ten seconds are closed.
	/// </summary>
	private static void Answer(Action open, Action<Form> act)
	{
		// Forms open before the call are marked as seen, so only the windows that open brings up
		// reach act.
		var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
		var started = DateTime.Now;
		// A WinForms timer ticks on the UI thread even while open is blocked in a modal loop,
		// which is how act reaches the dialog.
		using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
		{
			timer.Tick += (s, e) =>
			{
				// The list is copied because act or Close can change OpenForms during the loop.
				foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
				{
					// Add returns true only the first time a form is listed, so act sees each
					// window once. After ten seconds, every seen window except the main one is
					// closed on each tick, which ends a hung modal call.
					if (seen.Add(f))
						act(f);
					else if ((DateTime.Now - started).TotalSeconds > 10 && !(f is frmMain))
						f.Close();
				}
			};
			timer.Start();
			// Returns when the modal dialog closes; the using block then disposes the timer, so no
			// tick runs after the test moves on.
			open();
		}
	}

	private static void Click(Form f, string name)
	{
		// Single throws unless exactly one control of that name exists anywhere in the form's
		// tree.
		var c = f.Controls.Find(name, true).Single();
		// BeginInvoke queues the click so act returns first. A button that opens another modal
		// dialog would otherwise block inside the timer tick.
		f.BeginInvoke((Action)(() =>
		{
			// LinkLabel has no PerformClick, so its protected OnLinkClicked is called with its
			// first link.
			if (c is LinkLabel l)
				typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(l, new object[] { new LinkLabelLinkClickedEventArgs(l.Links[0]) });
			else
				((Button)c).PerformClick();
		}));
	}

	private static string Message(Form box)
	{
		// A message box form with a private msgbox_text field gives that text; any other form
		// gives its Text.
		var field = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
		return field == null ? box.Text : (string)field.GetValue(box);
	}

	private static string TextOf(Form f, string name)
	{
		return f.Controls.Find(name, true).Single().Text;
	}

	[Fact]
	public void HelpMenuF1AndToolbarOpenTheirPages()
	{
		using (var window = Window())
		{
			// Sends the message through ProcessCmdKey with F1 as its key data, the path a pressed
			// shortcut key takes.
			var keys = System.Windows.Forms.Message.Create(window.Handle, 0x100, (IntPtr)Keys.F1, IntPtr.Zero);
			typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, new object[] { keys, Keys.F1 });
			// With the first tab selected, the toolbar Help is expected to open the help page's
			// folder-conversion section.
			Item<TabControl>(window, "tabMain").SelectedIndex = 0;
			ToolbarClick(window, "tbHelp");
			Item<ToolStripMenuItem>(window, "mnuOrderPremiumEdition").PerformClick();
			Item<ToolStripMenuItem>(window, "mnuWebSite").PerformClick();
			Item<ToolStripMenuItem>(window, "mnuContactSupport").PerformClick();
			// The stand-in site's latest build is newer than this one, so the new-build button shows.
			Assert.True(Item<ToolStripButton>(window, "tbNewBuild").Visible);
			ToolbarClick(window, "tbNewBuild");
		}
		// Each address goes to an opener process of its own, so they may be written in any order.
		var expected = new[] { CompanyLinks.HelpUrl, CompanyLinks.HelpUrl + "#folder-conversion", CompanyLinks.OrderUrl, CompanyLinks.WebsiteUrl, CompanyLinks.SupportEmail, CompanyLinks.FreeEditionsUrl };
		// Opened(6) waits for six lines. Sorting both sides compares them as a multiset, so a
		// missing or doubled address still fails.
		Assert.Equal(expected.OrderBy(u => u), standIns.Opened(6).OrderBy(u => u));
	}

	[Fact]
	public void AboutShowsTheFreeEditionWithoutARegistrationCode()
	{
		// The starting values make the asserts fail if the callback never ran.
		string product = null, built = null;
		bool codeShown = true;
		using (var window = Window())
			Answer(Item<ToolStripMenuItem>(window, "mnuAbout").PerformClick, f =>
			{
				product = TextOf(f, "lblProductAndVersion");
				built = TextOf(f, "lblBuildDate");
				codeShown = f.Controls.Find("txtRegCode", true).Single().Visible;
				f.Close();
			});
		Assert.Contains("Free Edition", product);
		Assert.Equal("Build date: " + App.BuildDate, built);
		Assert.False(codeShown);
	}

	[Fact]
	public void LicenceAgreementShowsEachHeadingBoldOnItsOwnLine()
	{
		string[] lines = null;
		bool bold = false;
		using (var window = Window())
			Answer(Item<ToolStripMenuItem>(window, "mnuLicenseAgreement").PerformClick, f =>
			{
				var box = (RichTextBox)f.Controls.Find("txtEUA", true).Single();
				lines = box.Lines;
				// Selects the heading's first three characters so SelectionFont reports their
				// style.
				box.Select(box.Text.IndexOf("Governing Law"), 3);
				bold = box.SelectionFont.Bold;
				f.Close();
			});
		// Contains on Lines matches whole lines only, so each heading must stand on a line of its
		// own.
		Assert.Contains("Disclaimer of Warranty", lines);
		Assert.Contains("Governing Law", lines);
		Assert.True(bold);
	}

	[Fact]
	public void UnlockOffersTheOrderPageAndTheCodeDialogAndUnlocksNothing()
	{
		var opened = new List<string>();
		using (var window = Window())
		{
			Answer(Item<ToolStripButton>(window, "tbUnlockPremiumEdition").PerformClick, f =>
			{
				// The order-or-code form comes first. Its link sends the order page to the opener,
				// and its code button opens the code form as a nested modal dialog.
				if (f is frmOrderOrEnterCode)
				{
					Click(f, "linkOrder");
					Click(f, "cmdRegCode");
				}
				else
				{
					// Any other form is recorded and closed. The order form's Close is then
					// queued, so the outer modal call returns.
					opened.Add(f.Name);
					f.Close();
					Application.OpenForms.OfType<frmOrderOrEnterCode>().Single().BeginInvoke((Action)Application.OpenForms.OfType<frmOrderOrEnterCode>().Single().Close);
				}
			});
			Assert.Contains("(Free Edition)", window.Text);
		}
		// Only the code form reached this branch; the link opened no window, only an opener
		// request.
		Assert.Equal(new[] { "frmRegCode" }, opened);
		Assert.Equal(new[] { CompanyLinks.OrderUrl }, standIns.Opened(1));
		Assert.True(App.IsFreemium);
	}

	[Fact]
	public void EnteredRegistrationCodeIsRefused()
	{
		var messages = new List<string>();
		using (var window = Window())
		{
			Answer(Item<ToolStripMenuItem>(window, "mnuEnterPremiumEditionCode").PerformClick, f =>
			{
				if (f is frmRegCode)
				{
					// The form is filled and OK is clicked; the box that follows lands in the else
					// branch.
					f.Controls.Find("txtRegCode", true).Single().Text = "ABCDEFGHIJKLMNOPQRSTU";
					f.Controls.Find("mskOrderNumber", true).Single().Text = "12345";
					Click(f, "cmdOK");
				}
				else
				{
					messages.Add(Message(f));
					f.Close();
					// Closing the code form through BeginInvoke ends the outer modal call after
					// the message box has gone.
					Application.OpenForms.OfType<frmRegCode>().Single().BeginInvoke((Action)Application.OpenForms.OfType<frmRegCode>().Single().Close);
				}
			});
			Assert.Contains("(Free Edition)", window.Text);
		}
		Assert.StartsWith(RegistrationMessages.InvalidRegistrationCode() + " (ABCDEFGHIJKLMNOPQRSTU)", messages.Single());
		Assert.True(App.IsFreemium);
		// The refused code must not remain the entered code.
		Assert.NotEqual("ABCDEFGHIJKLMNOPQRSTU", App.EnteredRegistrationCode);
	}

	[Fact]
	public void DeactivateIsHiddenInTheFreeEditionAndItsFormGivesTheConfirmationCode()
	{
		string confirmation = null;
		// The keystore gets a code before the window opens; afterwards the asserts expect a fixed
		// confirmation and no entered code.
		App.SaveRegCodeInKeystore("ABCDEFGHIJb5Z0", "9500");
		using (var window = Window())
		{
			// Nothing to deactivate in the free edition: the menu item is hidden, its handler is the
			// code's path.
			Assert.False(Item<ToolStripMenuItem>(window, "mnuDeactivateRegCode").Available);
			// The hidden item cannot be clicked, so its handler is invoked through reflection.
			Answer(() => typeof(frmMain).GetMethod("mnuDeactivateRegCode_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, new object[] { null, EventArgs.Empty }), f =>
			{
				// A change of the code box's text marks the confirmation's arrival, and closing
				// the form there ends the modal call. Any other window gets Yes, and setting
				// DialogResult closes a modal form.
				if (f is DeactivateRegistrationCodeForm)
				{
					var code = f.Controls.Find("txtDeactivationCode", true).Single();
					code.TextChanged += (s, e) => { confirmation = code.Text; f.Close(); };
					Click(f, "cmdDeactivate");
				}
				else
					f.DialogResult = DialogResult.Yes;
			});
		}
		Assert.Equal("c4A9", confirmation);
		Assert.Equal(App.missing, App.EnteredRegistrationCode);
	}

	[Fact]
	public void UpdatesDialogShowsBothBuildDatesAndTheFreeDownloadPage()
	{
		string latest = null, current = null, link = null;
		using (var window = Window())
			Answer(Item<ToolStripMenuItem>(window, "mnuUpdates").PerformClick, f =>
			{
				latest = TextOf(f, "lblLatestBuildDate");
				current = TextOf(f, "lblBuildDateOfUserVersion");
				link = TextOf(f, "linkUpdateOrUpgrade");
				f.Close();
			});
		// Parses the fixture's build text invariantly and formats it as a long date in the current
		// culture, the form the dialog is expected to show.
		Assert.Contains(DateTime.Parse(EditionStandIns.LatestBuild, CultureInfo.InvariantCulture).ToLongDateString(), latest);
		Assert.Contains(App.BuildDate, current);
		Assert.Equal(CompanyLinks.FreeEditionsUrl, link);
	}

	[Fact]
	public void FreeEditionRefusesAFolderConversionWithItsNotice()
	{
		// A unique temp folder; the finally block removes it and any output folder.
		string source = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(source);
		File.WriteAllText(Path.Combine(source, "M.vb"), "Module M\r\nEnd Module\r\n");
		var messages = new List<string>();
		try
		{
			using (var window = Window())
			{
				// The folders are set directly, so no folder picker comes up.
				window.FolderSource = source;
				window.TargetFolder = source + "_out";
				Answer(Item<ToolStripMenuItem>(window, "mnuConvertFolder").PerformClick, f => { messages.Add(Message(f)); f.Close(); });
			}
			// Exactly one message and no output file: the conversion is refused before anything is
			// written.
			Assert.Equal(new[] { Notices.LimitsAltered() }, messages);
			Assert.False(File.Exists(Path.Combine(source + "_out", "M.cs")));
		}
		finally
		{
			Directory.Delete(source, true);
			if (Directory.Exists(source + "_out"))
				Directory.Delete(source + "_out", true);
		}
	}

	[Fact]
	public void FreeEditionNoticeShowsTheMessageAndOpensTheOrderPage()
	{
		string message = null;
		// The open action only constructs the form, so the callback reaches it only if the
		// constructor shows it modally.
		Answer(() => new frmDemoNag("Too long & too big"), f =>
		{
			message = TextOf(f, "lblMessage");
			Click(f, "linkWebsite");
			f.BeginInvoke((Action)f.Close);
		});
		// The ampersand is doubled in the label, so it is shown rather than taken as a mnemonic.
		Assert.Equal("Too long && too big", message);
		Assert.Equal(new[] { CompanyLinks.OrderUrl }, standIns.Opened(1));
	}

	[Fact]
	public void NonEnglishCultureIsOfferedItsLanguageOnceAndTheChoiceIsSaved()
	{
		var culture = Thread.CurrentThread.CurrentCulture;
		// The settings path is swapped for a temp file, so the save during the test writes there
		// instead of the user's settings.
		var settingsField = typeof(TorbeLio).GetField("m_sSettingsFile", BindingFlags.NonPublic | BindingFlags.Static);
		var settingsFile = settingsField.GetValue(null);
		string saved = Path.GetTempFileName();
		var offered = new List<string>();
		bool offerShown = UserPreferences.ShownTranslationOffer;
		// A non-English culture, so its language is added and offered.
		Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
		settingsField.SetValue(null, saved);
		try
		{
			// With offerShown false, the language dialog comes up while the window starts; Dispose
			// runs only after it is answered.
			Answer(() => Window(false).Dispose(), f =>
			{
				if (f is frmPreferredLanguage)
				{
					offered.Add(f.Controls.Find("cboLanguage", true).Single().Text);
					Click(f, "cmdOK");
				}
			});
			// One offer, whose preselected entry is the culture's native language name.
			Assert.Equal(new[] { "Deutsch" }, offered);
			Assert.Equal("de", TorbeLio.GetOptionValue(frmPreferredLanguage.PreferredLanguageKey, ""));
			Assert.True(UserPreferences.ShownTranslationOffer);
			// GetTempFileName creates an empty file, so a non-empty one shows the settings were
			// saved to the swapped path.
			Assert.True(new FileInfo(saved).Length > 0);
		}
		finally
		{
			settingsField.SetValue(null, settingsFile);
			TorbeLio.RemoveOptionValue(frmPreferredLanguage.PreferredLanguageKey);
			UserPreferences.ShownTranslationOffer = offerShown;
			Thread.CurrentThread.CurrentCulture = culture;
			File.Delete(saved);
		}
	}

	[Fact]
	public void UnhandledExceptionIsReportedWithItsMessage()
	{
		var messages = new List<string>();
		// The handler is called directly with a null sender; the report box it shows must carry
		// the exception's message.
		Answer(() => new ThreadExceptionHandler().OnThreadException(null, new ThreadExceptionEventArgs(new InvalidOperationException("disk full"))), f => { messages.Add(Message(f)); f.Close(); });
		Assert.Contains("disk full", messages.Single());
	}

	[Fact]
	public void BuildDateIsReadFromEitherSentence()
	{
		string page = "<p>The current version of <b>P</b> is 2.1. The latest build is May 4, 2026.</p>";
		// The version sentence's start is passed in as the search start; the build date is
		// expected to begin at "May".
		Assert.Equal(page.IndexOf("May"), CompanyLinks.FindBuildInfoStart(page, "P", CompanyLinks.FindCurrentVersionStart(page, "P")));
		string older = "The latest build date for <b>Q</b> is June 1, 2025.";
		Assert.Equal(older.IndexOf("June"), CompanyLinks.FindBuildInfoStart(older, "Q", CompanyLinks.FindCurrentVersionStart(older, "Q")));
		// A product name absent from the page gives -1.
		Assert.Equal(-1, CompanyLinks.FindBuildInfoStart(page, "Q", CompanyLinks.FindCurrentVersionStart(page, "Q")));
	}

	// Without the site: the updates box says the latest date is not available, and the
	// new-build button stays hidden.
	[Fact]
	public void WithoutTheSiteTheLatestBuildDateIsNotAvailable()
	{
		string site = Environment.GetEnvironmentVariable("CONVERTER_SITE_URL");
		// Points the site address at a local port where nothing is expected to answer, so reading
		// the site fails.
		Environment.SetEnvironmentVariable("CONVERTER_SITE_URL", "http://127.0.0.1:9");
		string latest = null;
		try
		{
			using (var window = Window())
			{
				Assert.False(Item<ToolStripButton>(window, "tbNewBuild").Visible);
				Answer(Item<ToolStripMenuItem>(window, "mnuUpdates").PerformClick, f => { latest = TextOf(f, "lblLatestBuildDate"); f.Close(); });
			}
		}
		finally
		{
			Environment.SetEnvironmentVariable("CONVERTER_SITE_URL", site);
		}
		Assert.Equal("The latest available build date is <not available>.", latest);
	}

	[Fact]
	public void CodeDialogAsksForTheCodeAndAnOrderNumberInRangeBeforeCheckingTheCode()
	{
		// The first entry has no code and the second has an order number out of range; each
		// refusal gives one message box, in this order.
		var entries = new Queue<string[]>(new[] { new[] { "", "12345" }, new[] { "ABCDEFGHIJKLMNOPQRSTU", "9399" } });
		var messages = new List<string>();
		Answer(() => new frmRegCode(null, false, out bool saved), f =>
		{
			// The first call gets the code form itself. Each later call gets a message box, closes
			// it, and then refills the code form, which is still open.
			if (!(f is frmRegCode))
			{
				messages.Add(Message(f));
				f.Close();
			}
			var code = Application.OpenForms.OfType<frmRegCode>().Single();
			// Once both entries are used, the code form's Close is queued so the constructor's
			// modal call returns.
			if (entries.Count == 0)
			{
				code.BeginInvoke((Action)code.Close);
				return;
			}
			string[] entry = entries.Dequeue();
			code.Controls.Find("txtRegCode", true).Single().Text = entry[0];
			code.Controls.Find("mskOrderNumber", true).Single().Text = entry[1];
			Click(code, "cmdOK");
		});
		Assert.Equal(new[] { "Enter your registration code.", "Please check the order number you received after purchasing." }, messages);
	}

	[Fact]
	public void StoredCodeIsRefusedAtStartWithItsNoticeAndCleared()
	{
		// The start-up flag is forced true for the check and restored in the finally block.
		var found = typeof(TorbeLio).GetField("m_bSettingsFileFoundOnStartup", BindingFlags.NonPublic | BindingFlags.Static);
		object wasFound = found.GetValue(null);
		bool registered = true;
		var messages = new List<string>();
		App.SaveRegCodeInKeystore("ABCDEFGHIJKLMNOPQRSTU", "9500");
		found.SetValue(null, true);
		try
		{
			// The check runs on the test thread, and Answer catches the notice box it shows.
			Answer(() => registered = App.UpdateRegistrationInfoFromKeystore(), f => { messages.Add(Message(f)); f.Close(); });
		}
		finally
		{
			found.SetValue(null, wasFound);
		}
		Assert.False(registered);
		Assert.StartsWith(Notices.InvalidCodePrefix() + " (ABCDEFGHIJKLMNOPQRSTU)", messages.Single());
		// A refused stored code leaves no entered code behind.
		Assert.Equal(App.missing, App.EnteredRegistrationCode);
	}
}
