using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// Starts the web-site stand-in (stubs/site/server.py) on 127.0.0.1 for at most two minutes, points
/// the program's site address at it, and puts the opener stand-in (stubs/opener) first on PATH.
/// </summary>
public class EditionStandIns : IDisposable
{
	internal static readonly string Root = FindRoot();
	internal const string LatestBuild = "November 2, 2026";
	internal readonly string OpenerLog = Path.Combine(Path.GetTempPath(), "opened-" + Guid.NewGuid().ToString("N") + ".log");
	private readonly Process site;

	public EditionStandIns()
	{
		// The free edition, as Main sets it when no code validates.
		App.IsFreemium = !App.UpdateRegistrationInfoFromKeystore();
		Environment.SetEnvironmentVariable("OPENER_LOG", OpenerLog);
		Environment.SetEnvironmentVariable("PATH", Path.Combine(Root, "stubs", "opener") + ":" + Environment.GetEnvironmentVariable("PATH"));
		var start = new ProcessStartInfo("python3", "\"" + Path.Combine(Root, "stubs", "site", "server.py") + "\" --port 0 --seconds 120 --product \"" + App.ProductName + "\" --latest \"" + LatestBuild + "\"")
		{ UseShellExecute = false, RedirectStandardOutput = true };
		site = Process.Start(start);
		Environment.SetEnvironmentVariable("CONVERTER_SITE_URL", "http://127.0.0.1:" + site.StandardOutput.ReadLine().Trim());
	}

	public void Dispose()
	{
		if (!site.HasExited)
			site.Kill();
		File.Delete(OpenerLog);
	}

	internal string[] Opened()
	{
		// The opener runs as its own process; give it a moment to write.
		for (int i = 0; i < 50 && !File.Exists(OpenerLog); i++)
			Thread.Sleep(100);
		Thread.Sleep(200);
		return File.Exists(OpenerLog) ? File.ReadAllLines(OpenerLog) : new string[0];
	}

	private static string FindRoot()
	{
		var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
		while (!Directory.Exists(Path.Combine(dir.FullName, "stubs")))
			dir = dir.Parent;
		return dir.FullName;
	}
}

public class EditionTests : IClassFixture<EditionStandIns>
{
	private readonly EditionStandIns standIns;

	public EditionTests(EditionStandIns standIns)
	{
		this.standIns = standIns;
	}

	/// <summary>
	/// Runs open (which shows a modal dialog) and hands each window that comes up to act; act
	/// closes it or clicks in it. Windows still open after ten seconds are closed.
	/// </summary>
	private static void Answer(Action open, Action<Form> act)
	{
		var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
		var started = DateTime.Now;
		using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
		{
			timer.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
				{
					if (seen.Add(f))
						act(f);
					else if ((DateTime.Now - started).TotalSeconds > 10)
						f.Close();
				}
			};
			timer.Start();
			open();
		}
	}

	private static void Click(Form f, string name)
	{
		var c = f.Controls.Find(name, true).Single();
		f.BeginInvoke((Action)(() =>
		{
			if (c is LinkLabel l)
				typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(l, new object[] { new LinkLabelLinkClickedEventArgs(l.Links[0]) });
			else
				((Button)c).PerformClick();
		}));
	}

	private static string Message(Form box)
	{
		var field = box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		return field == null ? box.Text : (string)field.GetValue(box);
	}

	private static string TextOf(Form f, string name)
	{
		return f.Controls.Find(name, true).Single().Text;
	}

	[Fact]
	public void E1_E10_E11_HelpWebSiteAndSupportGoToTheOpener()
	{
		CompanyLinks.OpenUrl(CompanyLinks.HelpUrl + "#folder-conversion");
		CompanyLinks.OpenUrl(CompanyLinks.WebsiteUrl);
		CompanyLinks.OpenUrl(CompanyLinks.SupportEmail);
		// Each address goes to its own opener process, so they may be logged in any order.
		Assert.Equal(new[] { CompanyLinks.HelpUrl + "#folder-conversion", CompanyLinks.WebsiteUrl, CompanyLinks.SupportEmail }.OrderBy(a => a), standIns.Opened().OrderBy(a => a));
	}

	[Fact]
	public void E2_AboutShowsTheFreeEditionWithoutARegistrationCode()
	{
		string product = null, built = null;
		bool codeShown = true;
		Answer(() => new frmSharedSplash(null, true), f =>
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
	public void E3_LicenceAgreementShowsTheAgreementWithBoldHeadings()
	{
		string text = null;
		bool bold = false;
		Answer(() => new frmEUA(null), f =>
		{
			var box = (RichTextBox)f.Controls.Find("txtEUA", true).Single();
			text = box.Text;
			box.Select(text.IndexOf("Governing Law"), 3);
			bold = box.SelectionFont.Bold;
			f.Close();
		});
		Assert.Contains("Disclaimer of Warranty", text);
		Assert.True(bold);
	}

	[Fact]
	public void E4_E5_UnlockOffersTheOrderPageAndUnlocksNothing()
	{
		bool entered = true;
		Answer(() => new frmOrderOrEnterCode(out entered), f =>
		{
			Click(f, "linkOrder");
			f.BeginInvoke((Action)f.Close);
		});
		Assert.False(entered);
		Assert.Contains(CompanyLinks.OrderUrl, standIns.Opened());
	}

	[Fact]
	public void E6_EnteredRegistrationCodeIsRefused()
	{
		bool saved = true;
		var messages = new List<string>();
		Answer(() => new frmRegCode(null, false, out saved), f =>
		{
			if (f is frmRegCode)
			{
				f.Controls.Find("txtRegCode", true).Single().Text = "ABCDEFGHIJKLMNOPQRSTU";
				f.Controls.Find("mskOrderNumber", true).Single().Text = "12345";
				Click(f, "cmdOK");
			}
			else
			{
				messages.Add(Message(f));
				f.Close();
				Application.OpenForms.OfType<frmRegCode>().Single().BeginInvoke((Action)Application.OpenForms.OfType<frmRegCode>().Single().Close);
			}
		});
		Assert.False(saved);
		Assert.StartsWith(RegistrationMessages.InvalidRegistrationCode(), messages.Single());
		Assert.NotEqual("ABCDEFGHIJKLMNOPQRSTU", App.EnteredRegistrationCode);
	}

	[Fact]
	public void E7_DeactivateShowsTheConfirmationCodeAfterConfirming()
	{
		bool deactivated = false;
		string confirmation = null;
		App.SaveRegCodeInKeystore("ABCDEFGHIJb5Z0", "9500");
		try
		{
			Answer(() => new DeactivateRegistrationCodeForm(out deactivated), f =>
			{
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
		finally
		{
			App.ClearRegistrationCode_PrivateKD();
		}
		Assert.True(deactivated);
		Assert.Equal("c4A9", confirmation);
	}

	[Fact]
	public void E8_UpdatesDialogShowsBothBuildDatesAndTheFreeDownloadPage()
	{
		string latest = null, current = null, link = null;
		Answer(() => new frmUpdateAndUpgrade(false), f =>
		{
			latest = TextOf(f, "lblLatestBuildDate");
			current = TextOf(f, "lblBuildDateOfUserVersion");
			link = TextOf(f, "linkUpdateOrUpgrade");
			f.Close();
		});
		Assert.Contains(DateTime.Parse(EditionStandIns.LatestBuild, CultureInfo.InvariantCulture).ToLongDateString(), latest);
		Assert.Contains(App.BuildDate, current);
		Assert.Equal(CompanyLinks.FreeEditionsUrl, link);
	}

	[Fact]
	public void E9_StandInSiteHasANewerBuildThanThisOne()
	{
		Assert.True(DateTime.Parse(CompanyLinks.LatestBuildDate) > DateTime.Parse(App.BuildDate));
	}

	[Fact]
	public void E12_FreeEditionChecksRefuseWithTheirNotice()
	{
		bool snippet = true, folder = true;
		var messages = new List<string>();
		Answer(() => { snippet = App.ValidateSnippetLength("Dim x = 1"); folder = App.ValidateFileLimit(1, 1); }, f => { messages.Add(Message(f)); f.Close(); });
		Assert.False(snippet);
		Assert.False(folder);
		Assert.Equal(new[] { Notices.LimitsAltered(), Notices.LimitsAltered() }, messages);
	}

	[Fact]
	public void E12_FreeEditionNoticeShowsTheMessageAndOpensTheOrderPage()
	{
		string message = null;
		Answer(() => new frmDemoNag("Too long & too big"), f =>
		{
			message = TextOf(f, "lblMessage");
			Click(f, "linkWebsite");
			f.BeginInvoke((Action)f.Close);
		});
		Assert.Equal("Too long && too big", message);
		Assert.Contains(CompanyLinks.OrderUrl, standIns.Opened());
	}

	[Fact]
	public void E13_PreferredLanguageOfferStoresTheChoice()
	{
		var culture = Thread.CurrentThread.CurrentCulture;
		Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			using (var frm = new frmPreferredLanguage(true))
			{
				Answer(() => Assert.Equal(DialogResult.OK, frm.ShowDialog()), f => Click(f, "cmdOK"));
				Assert.Equal("de", frm.SelectedLanguage);
			}
			Assert.Equal("de", TorbeLio.GetOptionValue(frmPreferredLanguage.PreferredLanguageKey, ""));
		}
		finally
		{
			Thread.CurrentThread.CurrentCulture = culture;
		}
	}

	[Fact]
	public void E14_UnhandledExceptionIsReportedWithItsMessage()
	{
		var messages = new List<string>();
		Answer(() => new ThreadExceptionHandler().OnThreadException(null, new ThreadExceptionEventArgs(new InvalidOperationException("disk full"))), f => { messages.Add(Message(f)); f.Close(); });
		Assert.Contains("disk full", messages.Single());
	}

	[Fact]
	public void BuildDateIsReadFromEitherSentence()
	{
		string page = "<p>The current version of <b>P</b> is 2.1. The latest build is May 4, 2026.</p>";
		Assert.Equal(page.IndexOf("May"), CompanyLinks.FindBuildInfoStart(page, "P", CompanyLinks.FindCurrentVersionStart(page, "P")));
		string older = "The latest build date for <b>Q</b> is June 1, 2025.";
		Assert.Equal(older.IndexOf("June"), CompanyLinks.FindBuildInfoStart(older, "Q", CompanyLinks.FindCurrentVersionStart(older, "Q")));
		Assert.Equal(-1, CompanyLinks.FindBuildInfoStart(page, "Q", CompanyLinks.FindCurrentVersionStart(page, "Q")));
	}

	[Fact]
	public void StoredRegistrationCodesAreRefused()
	{
		Assert.False(App.ValidateRegCode(""));
		Assert.False(App.ValidateRegCode("ABCDEFGHIJKLMNOPQRSTU"));
		Assert.False(App.UpdateRegistrationInfoFromKeystore());
		Assert.False(CompanyLinks.IsCodeBanned("ABCDEFGHIJKLMNOPQRSTU", "1"));
	}
}
