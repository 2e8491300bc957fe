/*
 * Holds application-wide state for the VB-to-C# converter. It covers fixed source and target
 * language facts and file extensions, flags that running conversions read or raise (cancel, busy,
 * form timer, scan-only), and the Free Edition size checks. Registration data passes between the
 * user settings store and private fields: UpdateRegistrationInfoFromKeystore loads and checks it
 * at start-up, ValidateRegCode decides validity, SaveRegCodeInKeystore writes it and
 * ClearRegistrationCode_PrivateKD wipes it. The entry time saved with a code drives the two expiry
 * checks. The static constructor formats the build date once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

internal static class App
{
	/// <summary>
	/// Value held in place of a registration code when none is stored;
	/// UpdateRegistrationInfoFromKeystore returns false on seeing it.
	/// </summary>
	internal const string missing = "missing";

	/// <summary>
	/// Settings keys for the registration data; clearing removes the code, order number and entry
	/// time and writes the old code under the invalidated key.
	/// </summary>
	private const string RegCodeEntry_KeyName = "Standard Reg Code";
	private const string OrderNumberEntry_KeyName = "Order Number";
	private const string InvalidatedCode_KeyName = "Invalidated Reg Code";
	private const string RegCodeEntryDate_KeyName = "Ticks at Reg Code Entry";

	/// <summary>
	/// Expected values for the decoded limits; when a decoded limit differs, each Validate method
	/// shows a notice and refuses.
	/// </summary>
	private const int snippetLimit = 200;
	private const int filesLimit = 2000;

	internal const string notAvailable = "<not available>";

	internal static bool PageDataIsAvailable = true;

	/// <summary>
	/// Ticks of the moment a code was entered; 0 means none is stored and turns off both expiry
	/// checks.
	/// </summary>
	private static long TicksAtRegistrationCodeEntry;

	/// <summary>
	/// Read as a binary DateTime by the static constructor and by ThirtyDayTrialExpired.
	/// </summary>
	private static long PrivateKDAT = 5248242144192319592;

	private static readonly int FreeEditionLinesLimit = int.Parse(RegCode.Decode(RegCode.Unscramble("goezWzabtioD")));
	private static readonly int FreeEditionFolderLinesLimit = int.Parse(RegCode.Decode(RegCode.Unscramble("moeznztzabciop")));

	/// <summary>
	/// Runtime version text, tested by Version4.
	/// </summary>
	private static readonly string DotNetVersion = Environment.Version.ToString();

	internal static bool InactiveRegistrationCode = false;

	private static bool workInProgress = false;

	private static bool processingFormTimer = false;

	/// <summary>
	/// Time of the first true set in the current run of form-timer processing; null once processing
	/// is set false.
	/// </summary>
	private static DateTime? lastFormProcessingTime = null;

	private static string buildDate = "";

	private static string newVersionWebAddress = "";

	private static string enteredRegistrationCode_PrivateKD = "";

	private static string orderNumber_PrivateKD = "";

	#region Constructors

	/// <summary>
	/// DateTime.FromBinary can throw on a bad value, so the date falls back to notAvailable. The
	/// date is shifted back eight hours and formatted as a long date in the current culture.
	/// </summary>
	static App()
	{
		try
		{
			DateTime date = DateTime.FromBinary(PrivateKDAT);
			buildDate = date.AddHours(-8).ToLongDateString();
		}
		catch
		{
			buildDate = notAvailable;
		}
	}

	#endregion

	#region ProductName

	internal static string ProductName
	{
		get
		{
			return Application.ProductName;
		}
	}

	#endregion

	#region ExecutablePath

	internal static string ExecutablePath
	{
		get
		{
			return Application.ExecutablePath;
		}
	}

	#endregion

	#region ConversionCommentNotice

	/// <summary>
	/// Banner text built from the product name and the order link, with separator lines before and
	/// after.
	/// </summary>
	internal static string ConversionCommentNotice
	{
		get
		{
			return "//========================================================================" + Environment.NewLine + "// This conversion was produced by the Free Edition of" + Environment.NewLine + "// " + App.ProductName + " courtesy of LorriVik." + Environment.NewLine + "// Order the Premium Edition at " + CompanyLinks.OrderUrl + Environment.NewLine + "//========================================================================";
		}
	}

	#endregion

	#region WorkInProgress

	/// <summary>
	/// Reading this has a side effect: while work is in progress it shows a wait message and
	/// returns true. Setting it only stores the flag.
	/// </summary>
	internal static bool WorkingInProgressAlert
	{
		get
		{
			if (workInProgress)
			{
				AppUI.DisplayMessageBox("Code is being converted - please wait ...");
				return true;
			}
			return false;
		}
		set { workInProgress = value; }
	}

	#endregion

	#region ProcessingFormTimer

	/// <summary>
	/// The first true set records the time. A later true set more than five seconds after that
	/// shows a not-responding message, for example a set at 0 s and another at 6 s. Every true set
	/// also pumps pending UI events. A false set clears the recorded time.
	/// </summary>
	public static bool ProcessingFormTimer
	{
		get
		{
			return processingFormTimer;
		}
		set
		{
			processingFormTimer = value;
			if (processingFormTimer)
			{
				if (!lastFormProcessingTime.HasValue)
				{
					lastFormProcessingTime = DateTime.Now;
				}
				else
				{
					TimeSpan span = DateTime.Now - lastFormProcessingTime.Value;
					if (span.TotalSeconds > 5)
					{
						AppUI.DisplayMessageBox("The converter is not responding - use the Task Manager to shut down the converter and contact LorriVik");
					}
				}
				AppUI.DoEvents();
			}
			else
			{
				lastFormProcessingTime = null;
			}
		}
	}

	#endregion

	#region AppExit

	/// <summary>
	/// Raises the cancel flag so a running conversion stops at its next check, then ends the
	/// progress display.
	/// </summary>
	internal static void AppExit()
	{
		CancelRequested = true;
		AppUI.MainForm.EndProgress();
	}

	#endregion

	#region Restart

	/// <summary>
	/// Puts imported settings into effect. After an interactive import the program starts again and
	/// reads the settings file the main window saves on closing. A command-line import holds for that
	/// run only and goes on to convert, so the rules read from the settings at start are rebuilt
	/// instead (starting again would import again, without end).
	/// </summary>
	internal static void Restart()
	{
		if (AppUI.EnvIsBatchConversion)
			StringReplacements.LoadReplacements();
		else
			System.Windows.Forms.Application.Restart();
	}

	#endregion

	#region BuildDate

	internal static string BuildDate
	{
		get
		{
			// An empty build date is reported as notAvailable.
			if (buildDate.Length == 0)
			{
				return notAvailable;
			}
			return buildDate;
		}
	}

	#endregion

	#region LatestBuildDate

	internal static string LatestBuildDate
	{
		get
		{
			string latestBuildDate = CompanyLinks.LatestBuildDate;
			if (latestBuildDate.Length == 0)
			{
				return notAvailable;
			}
			return latestBuildDate;
		}
	}

	#endregion

	#region NewVersionWebAddress

	/// <summary>
	/// The address is cached; while it is empty or notAvailable, each read asks again, so a failed
	/// lookup is retried on the next access.
	/// </summary>
	internal static string NewVersionWebAddress
	{
		get
		{
			if (newVersionWebAddress.Length == 0 || newVersionWebAddress == notAvailable)
			{
				newVersionWebAddress = CompanyLinks.UpdateInfoUrl;
			}
			if (newVersionWebAddress.Length == 0)
			{
				newVersionWebAddress = notAvailable;
			}
			return newVersionWebAddress;
		}
	}

	#endregion

	#region Version4

	/// <summary>
	/// True when the runtime version string starts with "4".
	/// </summary>
	internal static bool Version4
	{
		get
		{
			return Extensions.StartsWithOrdinal(DotNetVersion, "4");
		}
	}

	#endregion

	#region ValidateSnippetLength

	/// <summary>
	/// The decoded limit must equal snippetLimit. Non-code lines are counted only when the raw line
	/// count is over the limit, and only lines that are non-blank and do not start with a VB
	/// comment quote count. For example, 250 lines of which 60 are blank or comments give 190,
	/// which passes against 200. The first counted line past the limit shows the nag window and
	/// returns false.
	/// </summary>
	[DebuggerHidden]
	internal static bool ValidateSnippetLength(string code)
	{
		if (FreeEditionLinesLimit != snippetLimit)
		{
			AppUI.DisplayMessageBox(Notices.LimitsAltered());
			return false;
		}

		// return if not too long
		List<string> lines = new List<string>();
		lines.AddRange((StringFunctions.SplitLines(code)));
		if (lines.Count > FreeEditionLinesLimit)
		{
			// reduce count by non-code lines
			int count = 0;
			for (int idx = 0; idx < lines.Count; idx++)
			{
				if (lines[idx].Trim().Length > 0 && !Extensions.StartsWithOrdinal(lines[idx].TrimStart(), "'"))
				{
					count++;
					if (count > FreeEditionLinesLimit)
					{
						new frmDemoNag("The Free Edition of " + ProductName + " doesn't allow conversion of snippets with more than " + FreeEditionLinesLimit + " lines at a time.");
						return false;
					}
				}
			}
		}

		return true;
	}

	#endregion

	#region ValidateFileLimit

	/// <summary>
	/// Each of the two totals is checked on its own against the folder limit; either one over it
	/// refuses.
	/// </summary>
	[DebuggerHidden]
	internal static bool ValidateFileLimit(int aspCodeFileLines, int codeFileLines)
	{
		if (FreeEditionFolderLinesLimit != filesLimit)
		{
			AppUI.DisplayMessageBox(Notices.LimitsAltered());
			return false;
		}

		if (codeFileLines > FreeEditionFolderLinesLimit || aspCodeFileLines > FreeEditionFolderLinesLimit)
		{
			new frmDemoNag("The Free Edition of " + ProductName + " doesn't allow folder conversion of more than " + FreeEditionFolderLinesLimit + " lines in ASP.NET pages and " + FreeEditionFolderLinesLimit + " lines in source code files.");
			return false;
		}

		return true;
	}

	#endregion

	#region ValidateFilesLimit

	/// <summary>
	/// Every file is read and its code lines are added to one running total across all files. The
	/// check stops at the first line that passes the limit and names folders, projects or nothing
	/// in the message, according to whatsAffected.
	/// </summary>
	[DebuggerHidden]
	internal static bool ValidateFilesLimit(List<string> codeCollection, ProjectsOrFolders whatsAffected)
	{
		if (FreeEditionFolderLinesLimit != filesLimit)
		{
			AppUI.DisplayMessageBox(Notices.LimitsAltered());
			return false;
		}

		// return if not too long
		int count = 0;
		for (int i = 0; i < codeCollection.Count; i++)
		{
			string fileCode;
			FileUtility.ReadTextFile(codeCollection[i], out fileCode);
			string[] lines = StringFunctions.SplitLines(fileCode);
			for (int j = 0; j < lines.Length; j++)
			{
				if (lines[j].Trim().Length > 0 && !Extensions.StartsWithOrdinal(lines[j].TrimStart(), "'"))
				{
					count++;
					if (count > FreeEditionFolderLinesLimit)
					{
						string what;
						if (whatsAffected == ProjectsOrFolders.Folders)
						{
							what = "folders";
						}
						else if (whatsAffected == ProjectsOrFolders.Projects)
						{
							what = "projects";
						}
						else
						{
							what = "";
						}
						new frmDemoNag("The Free Edition of " + ProductName + " doesn't allow conversion of " + what + " with more than " + FreeEditionFolderLinesLimit + " lines.");
						return false;
					}
				}
			}
		}

		return true;
	}

	#endregion

	#region EnteredRegistrationCode

	internal static string EnteredRegistrationCode
	{
		get
		{
			return enteredRegistrationCode_PrivateKD;
		}
	}

	#endregion

	#region OrderNumber

	internal static string OrderNumber
	{
		get
		{
			return orderNumber_PrivateKD;
		}
	}

	#endregion

	#region IsFreemium

	/// <summary>
	/// The edition in use: Main sets it from UpdateRegistrationInfoFromKeystore at start-up, and the
	/// unlock, enter-code and deactivate commands change it.
	/// </summary>
	internal static bool IsFreemium = true;

	#endregion

	#region CancelRequested

	/// <summary>
	/// Set by the Cancel commands and by AppExit; a running conversion stops at its next check.
	/// </summary>
	internal static bool CancelRequested;

	#endregion

	#region DoScan

	/// <summary>
	/// True while code is only scanned, not converted: the status list then writes no
	/// parse-error messages.
	/// </summary>
	internal static bool DoScan;

	#endregion

	#region ClearRegistrationCode_PrivateKD

	/// <summary>
	/// The current code is saved as invalidated before it is overwritten; doing it later would
	/// store the missing value instead.
	/// </summary>
	[DebuggerHidden]
	internal static void ClearRegistrationCode_PrivateKD()
	{
		// remember the invalidated code so we prompt the user to enter a new code
		TorbeLio.SetUserValue(InvalidatedCode_KeyName, enteredRegistrationCode_PrivateKD);

		enteredRegistrationCode_PrivateKD = missing;
		orderNumber_PrivateKD = "";
		TicksAtRegistrationCodeEntry = 0;

		TorbeLio.RemoveUserValue(RegCodeEntry_KeyName);
		TorbeLio.RemoveUserValue(OrderNumberEntry_KeyName);
		TorbeLio.RemoveUserValue(RegCodeEntryDate_KeyName);
	}

	#endregion

	#region UpdateRegistrationInfoFromKeystore

	/// <summary>
	/// Without a settings file, the code is treated as missing. A code that fails validation is
	/// reported and cleared. A zero entry time falls back to an older key, and the value is copied
	/// to the current key so the fallback is used only once. long.Parse throws if stored text is
	/// not a number. An expired trial returns false.
	/// </summary>
	[DebuggerHidden]
	internal static bool UpdateRegistrationInfoFromKeystore()
	{
		// get and validate
		if (TorbeLio.SettingsFileFoundOnStartup)
		{
			enteredRegistrationCode_PrivateKD = TorbeLio.GetUserValue(RegCodeEntry_KeyName, missing);
			orderNumber_PrivateKD = TorbeLio.GetUserValue(OrderNumberEntry_KeyName, "");
		}
		else
		{
			enteredRegistrationCode_PrivateKD = missing;
		}

		if (enteredRegistrationCode_PrivateKD == missing)
		{
			return false;
		}

		if (!ValidateRegCode(enteredRegistrationCode_PrivateKD))
		{
			AppUI.DisplayMessageBox(Notices.InvalidCodePrefix() + " (" + enteredRegistrationCode_PrivateKD + "). " + Notices.InvalidCodeSuffix() + ".");
			ClearRegistrationCode_PrivateKD();
			return false;
		}

		TicksAtRegistrationCodeEntry = long.Parse(TorbeLio.GetUserValue(RegCodeEntryDate_KeyName, "0"));
		if (TicksAtRegistrationCodeEntry == 0)
		{
			TicksAtRegistrationCodeEntry = long.Parse(TorbeLio.GetUserValue("Build Date on Reg Code Entry", "0"));
			TorbeLio.SetUserValue(RegCodeEntryDate_KeyName, TicksAtRegistrationCodeEntry.ToString());
		}

		if (ThirtyDayTrialExpired)
		{
			return false;
		}

		return true;
	}

	#endregion

	#region SaveRegCodeInKeystore

	/// <summary>
	/// Stores the code, the order number and the current time both in fields and in the user
	/// settings.
	/// </summary>
	[DebuggerHidden]
	internal static void SaveRegCodeInKeystore(string weFoundIt, string orderNumber)
	{
		enteredRegistrationCode_PrivateKD = weFoundIt;
		orderNumber_PrivateKD = orderNumber;
		TicksAtRegistrationCodeEntry = DateTime.Now.Ticks;

		TorbeLio.SetUserValue(RegCodeEntry_KeyName, enteredRegistrationCode_PrivateKD);
		TorbeLio.SetUserValue(OrderNumberEntry_KeyName, orderNumber_PrivateKD);
		TorbeLio.SetUserValue(RegCodeEntryDate_KeyName, TicksAtRegistrationCodeEntry.ToString());
	}

	#endregion

	#region ValidateRegCode

	/// <summary>
	/// Rejections in order: empty code, the build code, a code already invalidated, then the
	/// never-expire trial option being set. Only a code that passes all four reaches
	/// RegCode.IsValid.
	/// </summary>
	[DebuggerHidden]
	internal static bool ValidateRegCode(string regCode)
	{
		if (regCode.Length == 0)
		{
			return false;
		}

		// don't revalidate the original code used to build
		if (SiteInfo.IsBuildCode(regCode, orderNumber_PrivateKD))
		{
			return false;
		}

		// don't revalidate a code that's already been invalidated
		string invalidatedRegCode = TorbeLio.GetUserValue(InvalidatedCode_KeyName, "");
		if (regCode == invalidatedRegCode)
		{
			return false;
		}

		// in case we're allowing use without registration regardless of trial period
		if (Convert.ToBoolean(TorbeLio.GetOptionValue(Notices.TrialsNeverExpireOption(), "false")))
		{
			return false;
		}

		// check the code
		return RegCode.IsValid(regCode);
	}

	#endregion

	#region RegistrationCodeExpired

	/// <summary>
	/// True once more than one year plus two days have passed since entry. Both spans are measured
	/// forward from now, so a leap year adds a day. The check is skipped during a web check.
	/// </summary>
	internal static bool RegistrationCodeExpired
	{
		get
		{
			if (!AppUI.WebCheckInProgress && TicksAtRegistrationCodeEntry > 0)
			{
				long ticksNow = DateTime.Now.Ticks;
				long oneYearTicks = DateTime.Now.AddYears(1).Ticks - ticksNow;
				long twoDaysTicks = DateTime.Now.AddDays(2).Ticks - ticksNow;

				return (ticksNow > TicksAtRegistrationCodeEntry + oneYearTicks + twoDaysTicks);
			}
			return false;
		}
	}

	#endregion

	#region ThirtyDayTrialExpired

	/// <summary>
	/// True when the build date is later than entry plus one year plus thirty days. For example, an
	/// entry on day 0 and a build on day 400 gives 400 &gt; 365 + 30, so the trial has expired.
	/// </summary>
	[DebuggerHidden]
	internal static bool ThirtyDayTrialExpired
	{
		get
		{
			if (TicksAtRegistrationCodeEntry > 0 && PrivateKDAT > 0)
			{
				long ticksNow = DateTime.Now.Ticks;
				long oneYearTicks = DateTime.Now.AddYears(1).Ticks - ticksNow; // fixed at one year
				long thirtyDaysTicks = DateTime.Now.AddDays(30).Ticks - ticksNow;
				DateTime buildDateAsIfTicksAtRegistrationCodeEntry = DateTime.FromBinary(PrivateKDAT);

				return (buildDateAsIfTicksAtRegistrationCodeEntry.Ticks > TicksAtRegistrationCodeEntry + oneYearTicks + thirtyDaysTicks);
			}
			return false;
		}
	}

	#endregion

	#region SourceLanguageDescription

	internal static CodeLanguage SourceLanguageDescription
	{
		get
		{
			return CodeLanguage.VBCode;
		}
	}

	#endregion

	#region TargetLanguageDescription

	internal static CodeLanguage TargetLanguageDescription
	{
		get
		{
			return CodeLanguage.CSharpCode;
		}
	}

	#endregion

	#region SourceLanguageName

	internal static string SourceLanguageName
	{
		get
		{
			return "VB";
		}
	}

	#endregion

	#region VBNETFileExtension

	/// <summary>
	/// The extension that ProtectExtensionTargetedPhraseInPage searches for and replaces with
	/// CSharpFileExtension.
	/// </summary>
	internal static string VBNETFileExtension
	{
		get
		{
			return ".vb";
		}
	}

	#endregion

	#region VBNETProjectExtension

	internal static string VBNETProjectExtension
	{
		get
		{
			return ".vbproj";
		}
	}

	#endregion

	#region CSharpFileExtension

	internal static string CSharpFileExtension
	{
		get
		{
			return ".cs";
		}
	}

	#endregion

	#region CSharpProjectExtension

	internal static string CSharpProjectExtension
	{
		get
		{
			return ".csproj";
		}
	}

	#endregion

	#region TargetLanguageName

	internal static string TargetLanguageName
	{
		get
		{
			return "C#";
		}
	}

	#endregion

	#region TargetLanguage

	/// <summary>
	/// The language the engine writes: the engine's rules test it to choose C# output.
	/// </summary>
	internal static CodeLanguage TargetLanguage
	{
		get
		{
			return CodeLanguage.CSharpCode;
		}
	}

	#endregion

	#region SourceLanguage

	/// <summary>
	/// The language the engine reads.
	/// </summary>
	internal static CodeLanguage SourceLanguage
	{
		get
		{
			return CodeLanguage.VBCode;
		}
	}

	#endregion

}
