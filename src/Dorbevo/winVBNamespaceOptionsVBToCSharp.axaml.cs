/*
 * A modal settings dialog that shows the Microsoft.VisualBasic conversion options held in
 * Options.VbNamespaceOptions and writes them back only when the user confirms. The int constructor
 * copies each stored flag into a check box or radio button. cmdOK_Click copies every control back
 * into the same options object and marks the result as OK. The CheckedChanged handlers keep each
 * secondary box (null-coalescing or helper-method) usable only while its main function box is
 * checked. Cancel, or any close that skips OK, leaves both the options and ReturnValue untouched.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;

namespace Dorbevo
{
internal partial class winVBNamespaceOptionsVBToCSharp : Window, IWindow
{
	/// <summary>
	/// Starts as Cancel and is changed only in cmdOK_Click, so closing the window any other way
	/// reports Cancel to the caller.
	/// </summary>
	public ReturnValue ReturnValue { get; private set; } = ReturnValue.Cancel;

	/// <summary>
	/// Only builds the controls from the markup and loads no stored options. The int overload
	/// chains here first, so every named control exists before values are assigned to it.
	/// </summary>
	public winVBNamespaceOptionsVBToCSharp()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Fills the dialog from the shared options object. selectedTab picks the tab page to show
	/// first, and any negative value keeps the markup's default tab.
	/// </summary>
	public winVBNamespaceOptionsVBToCSharp(int selectedTab) : this()
	{
		Title = "Microsoft.VisualBasic Namespace Options";

		chkAscW.IsChecked = Options.VbNamespaceOptions.AscW;
		chkChrW.IsChecked = Options.VbNamespaceOptions.ChrW;
		chkFormat.IsChecked = Options.VbNamespaceOptions.Format;
		chkFormatCurrency.IsChecked = Options.VbNamespaceOptions.FormatCurrency;
		chkFormatDateTime.IsChecked = Options.VbNamespaceOptions.FormatDateTime;
		chkFormatNumber.IsChecked = Options.VbNamespaceOptions.FormatNumber;
		chkGetChar.IsChecked = Options.VbNamespaceOptions.GetChar;
		chkInStr.IsChecked = Options.VbNamespaceOptions.InStr;
		// Each secondary box follows the same rule. If the main function is on, the secondary box
		// shows its stored value. If the main function is off, the box is disabled and its stored
		// value is not copied in, so it keeps whatever state the markup gave it.
		if (Options.VbNamespaceOptions.InStr)
			chkInStrNullCoalescing.IsChecked = Options.VbNamespaceOptions.InStrNullCoalescing;
		else
			chkInStrNullCoalescing.IsEnabled = false;
		chkInStrRev.IsChecked = Options.VbNamespaceOptions.InStrRev;
		if (Options.VbNamespaceOptions.InStrRev)
			chkInStrRevNullCoalescing.IsChecked = Options.VbNamespaceOptions.InStrRevNullCoalescing;
		else
			chkInStrRevNullCoalescing.IsEnabled = false;
		chkJoin.IsChecked = Options.VbNamespaceOptions.Join;
		chkLCase.IsChecked = Options.VbNamespaceOptions.LCase;
		if (Options.VbNamespaceOptions.LCase)
			chkLCaseNullCoalescing.IsChecked = Options.VbNamespaceOptions.LCaseNullCoalescing;
		else
			chkLCaseNullCoalescing.IsEnabled = false;
		chkLeft.IsChecked = Options.VbNamespaceOptions.Left;
		// Left, Mid, Replace and Right pair with a helper-method box rather than a null-coalescing
		// box, but they use the same enable and disable rule as the other pairs.
		if (Options.VbNamespaceOptions.Left)
			chkLeftHelperMethod.IsChecked = Options.VbNamespaceOptions.LeftHelperMethod;
		else
			chkLeftHelperMethod.IsEnabled = false;
		chkLen.IsChecked = Options.VbNamespaceOptions.Len;
		if (Options.VbNamespaceOptions.Len)
			chkLenNullCoalescing.IsChecked = Options.VbNamespaceOptions.LenNullCoalescing;
		else
			chkLenNullCoalescing.IsEnabled = false;
		chkLTrim.IsChecked = Options.VbNamespaceOptions.LTrim;
		if (Options.VbNamespaceOptions.LTrim)
			chkLTrimNullCoalescing.IsChecked = Options.VbNamespaceOptions.LTrimNullCoalescing;
		else
			chkLTrimNullCoalescing.IsEnabled = false;
		chkMid.IsChecked = Options.VbNamespaceOptions.Mid;
		if (Options.VbNamespaceOptions.Mid)
			chkMidHelperMethod.IsChecked = Options.VbNamespaceOptions.MidHelperMethod;
		else
			chkMidHelperMethod.IsEnabled = false;
		chkReplace.IsChecked = Options.VbNamespaceOptions.Replace;
		if (Options.VbNamespaceOptions.Replace)
			chkReplaceHelperMethod.IsChecked = Options.VbNamespaceOptions.ReplaceHelperMethod;
		else
			chkReplaceHelperMethod.IsEnabled = false;
		chkRight.IsChecked = Options.VbNamespaceOptions.Right;
		if (Options.VbNamespaceOptions.Right)
			chkRightHelperMethod.IsChecked = Options.VbNamespaceOptions.RightHelperMethod;
		else
			chkRightHelperMethod.IsEnabled = false;
		chkRTrim.IsChecked = Options.VbNamespaceOptions.RTrim;
		if (Options.VbNamespaceOptions.RTrim)
			chkRTrimNullCoalescing.IsChecked = Options.VbNamespaceOptions.RTrimNullCoalescing;
		else
			chkRTrimNullCoalescing.IsEnabled = false;
		chkSpace.IsChecked = Options.VbNamespaceOptions.Space;
		chkSplit.IsChecked = Options.VbNamespaceOptions.Split;
		if (Options.VbNamespaceOptions.Split)
			chkSplitNullCoalescing.IsChecked = Options.VbNamespaceOptions.SplitNullCoalescing;
		else
			chkSplitNullCoalescing.IsEnabled = false;
		chkStrComp.IsChecked = Options.VbNamespaceOptions.StrComp;
		chkStrDup.IsChecked = Options.VbNamespaceOptions.StrDup;
		chkTrim.IsChecked = Options.VbNamespaceOptions.Trim;
		if (Options.VbNamespaceOptions.Trim)
			chkTrimNullCoalescing.IsChecked = Options.VbNamespaceOptions.TrimNullCoalescing;
		else
			chkTrimNullCoalescing.IsEnabled = false;
		chkUCase.IsChecked = Options.VbNamespaceOptions.UCase;
		if (Options.VbNamespaceOptions.UCase)
			chkUCaseNullCoalescing.IsChecked = Options.VbNamespaceOptions.UCaseNullCoalescing;
		else
			chkUCaseNullCoalescing.IsEnabled = false;
		// The date and time flags, and the four Convert flags after them, have no secondary box
		// and map one to one onto check boxes.
		chkDateAdd.IsChecked = Options.VbNamespaceOptions.DateAdd;
		chkDateDiff.IsChecked = Options.VbNamespaceOptions.DateDiff;
		chkDatePart.IsChecked = Options.VbNamespaceOptions.DatePart;
		chkDateValue.IsChecked = Options.VbNamespaceOptions.DateValue;
		chkDay.IsChecked = Options.VbNamespaceOptions.Day;
		chkHour.IsChecked = Options.VbNamespaceOptions.Hour;
		chkMinute.IsChecked = Options.VbNamespaceOptions.Minute;
		chkMonth.IsChecked = Options.VbNamespaceOptions.Month;
		chkNow.IsChecked = Options.VbNamespaceOptions.Now;
		chkSecond.IsChecked = Options.VbNamespaceOptions.Second;
		chkToday.IsChecked = Options.VbNamespaceOptions.Today;
		chkYear.IsChecked = Options.VbNamespaceOptions.Year;
		chkConvertIsNumeric.IsChecked = Options.VbNamespaceOptions.ConvertIsNumeric;
		chkConvertIsDate.IsChecked = Options.VbNamespaceOptions.ConvertIsDate;
		chkConvertVal.IsChecked = Options.VbNamespaceOptions.ConvertVal;
		chkConvertVBCollection.IsChecked = Options.VbNamespaceOptions.ConvertVBCollection;
		// Only ToWinForms and ToWPF get their own radio button. Any other enum value, including
		// Unchanged, selects the Unchanged button, and cmdOK_Click will save that button back as
		// Unchanged.
		if (Options.VbNamespaceOptions.MsgBoxSnippetConversion == MsgBoxSnippetConversions.ToWinForms)
			optMsgBoxSnippetsToWinForms.IsChecked = true;
		else if (Options.VbNamespaceOptions.MsgBoxSnippetConversion == MsgBoxSnippetConversions.ToWPF)
			optMsgBoxSnippetsToWPF.IsChecked = true;
		else
			optMsgBoxSnippetsUnchanged.IsChecked = true;
		// This is a two-button choice stored as one bool: true selects the project-type button and
		// false selects Unchanged.
		if (Options.VbNamespaceOptions.MsgBoxProjectsBasedOnProjectType)
			optMsgBoxProjectsBasedOnProjectType.IsChecked = true;
		else
			optMsgBoxProjectsUnchanged.IsChecked = true;

		// For example, 2 selects the third tab, and -1 leaves the tab selection as it is.
		if (selectedTab > -1)
			tabMain.SelectedIndex = selectedTab;
	}

	/// <summary>
	/// Writes every control back into Options.VbNamespaceOptions, then sets ReturnValue to OK and
	/// closes. Each IsChecked is a nullable bool read through .Value, so every box must hold true
	/// or false, not the indeterminate null state.
	/// </summary>
	private void cmdOK_Click(object sender, RoutedEventArgs e)
	{
		Options.VbNamespaceOptions.AscW = chkAscW.IsChecked.Value;
		Options.VbNamespaceOptions.ChrW = chkChrW.IsChecked.Value;
		Options.VbNamespaceOptions.Format = chkFormat.IsChecked.Value;
		Options.VbNamespaceOptions.FormatCurrency = chkFormatCurrency.IsChecked.Value;
		Options.VbNamespaceOptions.FormatDateTime = chkFormatDateTime.IsChecked.Value;
		Options.VbNamespaceOptions.FormatNumber = chkFormatNumber.IsChecked.Value;
		Options.VbNamespaceOptions.GetChar = chkGetChar.IsChecked.Value;
		Options.VbNamespaceOptions.InStr = chkInStr.IsChecked.Value;
		// Secondary flags are saved whatever their main flag is. Because the CheckedChanged
		// handlers clear a secondary box when its main box is unchecked, turning a function off in
		// the dialog also saves its secondary flag as false.
		Options.VbNamespaceOptions.InStrNullCoalescing = chkInStrNullCoalescing.IsChecked.Value;
		Options.VbNamespaceOptions.InStrRev = chkInStrRev.IsChecked.Value;
		Options.VbNamespaceOptions.InStrRevNullCoalescing = chkInStrRevNullCoalescing.IsChecked.Value;
		Options.VbNamespaceOptions.Join = chkJoin.IsChecked.Value;
		Options.VbNamespaceOptions.LCase = chkLCase.IsChecked.Value;
		Options.VbNamespaceOptions.LCaseNullCoalescing = chkLCaseNullCoalescing.IsChecked.Value;
		Options.VbNamespaceOptions.Left = chkLeft.IsChecked.Value;
		Options.VbNamespaceOptions.LeftHelperMethod = chkLeftHelperMethod.IsChecked.Value;
		Options.VbNamespaceOptions.Len = chkLen.IsChecked.Value;
		Options.VbNamespaceOptions.LenNullCoalescing = chkLenNullCoalescing.IsChecked.Value;
		Options.VbNamespaceOptions.LTrim = chkLTrim.IsChecked.Value;
		Options.VbNamespaceOptions.LTrimNullCoalescing = chkLTrimNullCoalescing.IsChecked.Value;
		Options.VbNamespaceOptions.Mid = chkMid.IsChecked.Value;
		Options.VbNamespaceOptions.MidHelperMethod = chkMidHelperMethod.IsChecked.Value;
		Options.VbNamespaceOptions.Replace = chkReplace.IsChecked.Value;
		Options.VbNamespaceOptions.ReplaceHelperMethod = chkReplaceHelperMethod.IsChecked.Value;
		Options.VbNamespaceOptions.Right = chkRight.IsChecked.Value;
		Options.VbNamespaceOptions.RightHelperMethod = chkRightHelperMethod.IsChecked.Value;
		Options.VbNamespaceOptions.RTrim = chkRTrim.IsChecked.Value;
		Options.VbNamespaceOptions.RTrimNullCoalescing = chkRTrimNullCoalescing.IsChecked.Value;
		Options.VbNamespaceOptions.Space = chkSpace.IsChecked.Value;
		Options.VbNamespaceOptions.Split = chkSplit.IsChecked.Value;
		Options.VbNamespaceOptions.SplitNullCoalescing = chkSplitNullCoalescing.IsChecked.Value;
		Options.VbNamespaceOptions.StrComp = chkStrComp.IsChecked.Value;
		Options.VbNamespaceOptions.StrDup = chkStrDup.IsChecked.Value;
		Options.VbNamespaceOptions.Trim = chkTrim.IsChecked.Value;
		Options.VbNamespaceOptions.TrimNullCoalescing = chkTrimNullCoalescing.IsChecked.Value;
		Options.VbNamespaceOptions.UCase = chkUCase.IsChecked.Value;
		Options.VbNamespaceOptions.UCaseNullCoalescing = chkUCaseNullCoalescing.IsChecked.Value;
		Options.VbNamespaceOptions.DateAdd = chkDateAdd.IsChecked.Value;
		Options.VbNamespaceOptions.DateDiff = chkDateDiff.IsChecked.Value;
		Options.VbNamespaceOptions.DatePart = chkDatePart.IsChecked.Value;
		Options.VbNamespaceOptions.DateValue = chkDateValue.IsChecked.Value;
		Options.VbNamespaceOptions.Day = chkDay.IsChecked.Value;
		Options.VbNamespaceOptions.Hour = chkHour.IsChecked.Value;
		Options.VbNamespaceOptions.Minute = chkMinute.IsChecked.Value;
		Options.VbNamespaceOptions.Month = chkMonth.IsChecked.Value;
		Options.VbNamespaceOptions.Now = chkNow.IsChecked.Value;
		Options.VbNamespaceOptions.Second = chkSecond.IsChecked.Value;
		Options.VbNamespaceOptions.Today = chkToday.IsChecked.Value;
		Options.VbNamespaceOptions.Year = chkYear.IsChecked.Value;
		Options.VbNamespaceOptions.ConvertIsNumeric = chkConvertIsNumeric.IsChecked.Value;
		Options.VbNamespaceOptions.ConvertIsDate = chkConvertIsDate.IsChecked.Value;
		Options.VbNamespaceOptions.ConvertVal = chkConvertVal.IsChecked.Value;
		Options.VbNamespaceOptions.ConvertVBCollection = chkConvertVBCollection.IsChecked.Value;
		// The checks run in order: WinForms, then WPF, and anything else counts as Unchanged. If
		// neither of the first two buttons is checked, the saved value is Unchanged.
		if (optMsgBoxSnippetsToWinForms.IsChecked.Value)
			Options.VbNamespaceOptions.MsgBoxSnippetConversion = MsgBoxSnippetConversions.ToWinForms;
		else if (optMsgBoxSnippetsToWPF.IsChecked.Value)
			Options.VbNamespaceOptions.MsgBoxSnippetConversion = MsgBoxSnippetConversions.ToWPF;
		else
			Options.VbNamespaceOptions.MsgBoxSnippetConversion = MsgBoxSnippetConversions.Unchanged;
		// Only the project-type button is read. Its partner Unchanged button is implied by this
		// one being false.
		Options.VbNamespaceOptions.MsgBoxProjectsBasedOnProjectType = optMsgBoxProjectsBasedOnProjectType.IsChecked.Value;
		// ReturnValue is set before Close so the caller sees OK as soon as the dialog ends.
		ReturnValue = ReturnValue.OK;
		Close();
	}

	/// <summary>
	/// Closes without touching the options object, so every edit made in the dialog is discarded
	/// and ReturnValue stays Cancel.
	/// </summary>
	private void cmdCancel_Click(object sender, RoutedEventArgs e)
	{
		Close();
	}

	/// <summary>
	/// An async void signature lets this event handler await the help window. Passing this as the
	/// owner makes the help dialog modal to this dialog. Title is set only by the int constructor,
	/// so the help window's caption depends on that overload having been used.
	/// </summary>
	public async void cmdHelp_Click(object sender, RoutedEventArgs e)
	{
		// The help text is a single literal. Its bullets use \n\n between paragraphs and \t for
		// the nested items.
		await new winHelp(Title, "By default, Instant C# converts many Microsoft.VisualBasic namespace members with calls to intrinsic .NET methods. This includes many string and date functions which have a close equivalent in .NET. Other members which have no close equivalent are left as calls to the Microsoft.VisualBasic namespace (which will still function in C#). Since the .NET string and date equivalents may not be exact (especially in the treatment of null values), you have the option of not converting some of these calls and using the Microsoft.VisualBasic namespace in the converted code.\n\n• VisualBasic.Strings: Many VisualBasic.Strings methods are converted to their very close .NET equivalents, but you can choose to leave the original VB namespace calls in the converted output.\n\n• VisualBasic.DateAndTime: Many VisualBasic.DateAndTime members are converted to their very close .NET equivalents, but you can choose to leave the original VB namespace calls in the converted output.\n\n• Other:\n\n\t◦ Convert VB IsNumeric using a helper method: The VB IsNumeric function is converted using a helper method inserted by Instant C#, but you can choose to leave the original VB namespace calls in the converted output.\n\n\t◦ Convert VB IsDate using a helper method: The VB IsDate function is converted using a helper method inserted by Instant C#, but you can choose to leave the original VB namespace calls in the converted output.\n\n\t◦ Convert VB Val using a helper method: The VB Val function is converted using a helper method inserted by Instant C#, but you can choose to leave the original VB namespace calls in the converted output.\n\n\t◦ Convert the VB Collection type using a helper class: By default, the VB classic 'Collection' type is maintained via the Microsoft.VisualBasic assembly, but you have the option of converting to a helper class which reproduces this functionality in C#.\n\n\t◦ Conversion of VB MsgBox for Snippet Conversions: For project conversions, Instant C# by default uses the project type to determine whether to convert MsgBox to WinForms or WPF. For snippet conversions, the setting on this tab will apply. Note that VB MsgBox is only closely related to the legacy WinForms or legacy WPF MessageBox - for modern UI frameworks there is no close equivalent.\n\n\t◦ Conversion of VB MsgBox for Project Conversions: For project conversions, Instant C# by default uses the project type to determine whether to convert MsgBox to WinForms or WPF. If you prefer to leave MsgBox unconverted in project conversions, check 'Unchanged'. Note that VB MsgBox is only closely related to the legacy WinForms or legacy WPF MessageBox - for modern UI frameworks there is no close equivalent."
		).ShowDialog(this);
	}

	/// <summary>
	/// Each main check box has a handler like this one. Its state sets whether the dependent box is
	/// enabled, and unchecking it forces the dependent box to false. Checking it again only
	/// re-enables the dependent box and does not bring back its earlier value.
	/// </summary>
	private void chkInStr_CheckedChanged(object sender, RoutedEventArgs e)
	{
		// IsEnabled follows the main box directly: checked means enabled, unchecked means
		// disabled.
		chkInStrNullCoalescing.IsEnabled = chkInStr.IsChecked.Value;
		if (!chkInStr.IsChecked.Value)
			chkInStrNullCoalescing.IsChecked = false;
	}

	private void chkInStrRev_CheckedChanged(object sender, RoutedEventArgs e)
	{
		// InStrRev and its null-coalescing box follow the same enable and clear rule as InStr.
		chkInStrRevNullCoalescing.IsEnabled = chkInStrRev.IsChecked.Value;
		if (!chkInStrRev.IsChecked.Value)
			chkInStrRevNullCoalescing.IsChecked = false;
	}

	private void chkLCase_CheckedChanged(object sender, RoutedEventArgs e)
	{
		// If LCase is turned off, its null-coalescing box is disabled and cleared, so OK saves
		// LCaseNullCoalescing as false.
		chkLCaseNullCoalescing.IsEnabled = chkLCase.IsChecked.Value;
		if (!chkLCase.IsChecked.Value)
			chkLCaseNullCoalescing.IsChecked = false;
	}

	private void chkLeft_CheckedChanged(object sender, RoutedEventArgs e)
	{
		// The helper-method variant of the rule: Left must be checked before its helper-method
		// option can be chosen.
		chkLeftHelperMethod.IsEnabled = chkLeft.IsChecked.Value;
		if (!chkLeft.IsChecked.Value)
			chkLeftHelperMethod.IsChecked = false;
	}

	private void chkLen_CheckedChanged(object sender, RoutedEventArgs e)
	{
		// Unchecking Len disables and clears the Len null-coalescing option.
		chkLenNullCoalescing.IsEnabled = chkLen.IsChecked.Value;
		if (!chkLen.IsChecked.Value)
			chkLenNullCoalescing.IsChecked = false;
	}

	private void chkLTrim_CheckedChanged(object sender, RoutedEventArgs e)
	{
		// The same rule applies to LTrim and its null-coalescing box.
		chkLTrimNullCoalescing.IsEnabled = chkLTrim.IsChecked.Value;
		if (!chkLTrim.IsChecked.Value)
			chkLTrimNullCoalescing.IsChecked = false;
	}

	private void chkMid_CheckedChanged(object sender, RoutedEventArgs e)
	{
		// Mid must be checked for its helper-method box to stay enabled. Unchecking Mid sets the
		// helper flag to false.
		chkMidHelperMethod.IsEnabled = chkMid.IsChecked.Value;
		if (!chkMid.IsChecked.Value)
			chkMidHelperMethod.IsChecked = false;
	}

	private void chkReplace_CheckedChanged(object sender, RoutedEventArgs e)
	{
		// Unchecking Replace disables and clears its helper-method box.
		chkReplaceHelperMethod.IsEnabled = chkReplace.IsChecked.Value;
		if (!chkReplace.IsChecked.Value)
			chkReplaceHelperMethod.IsChecked = false;
	}

	private void chkRight_CheckedChanged(object sender, RoutedEventArgs e)
	{
		// Right and its helper-method box mirror the Left pair.
		chkRightHelperMethod.IsEnabled = chkRight.IsChecked.Value;
		if (!chkRight.IsChecked.Value)
			chkRightHelperMethod.IsChecked = false;
	}

	private void chkRTrim_CheckedChanged(object sender, RoutedEventArgs e)
	{
		// The same rule applies to RTrim and its null-coalescing box.
		chkRTrimNullCoalescing.IsEnabled = chkRTrim.IsChecked.Value;
		if (!chkRTrim.IsChecked.Value)
			chkRTrimNullCoalescing.IsChecked = false;
	}

	private void chkSplit_CheckedChanged(object sender, RoutedEventArgs e)
	{
		// Unchecking Split disables and clears the Split null-coalescing box, so OK saves it as
		// false.
		chkSplitNullCoalescing.IsEnabled = chkSplit.IsChecked.Value;
		if (!chkSplit.IsChecked.Value)
			chkSplitNullCoalescing.IsChecked = false;
	}

	private void chkTrim_CheckedChanged(object sender, RoutedEventArgs e)
	{
		// The same rule applies to Trim and its null-coalescing box.
		chkTrimNullCoalescing.IsEnabled = chkTrim.IsChecked.Value;
		if (!chkTrim.IsChecked.Value)
			chkTrimNullCoalescing.IsChecked = false;
	}

	private void chkUCase_CheckedChanged(object sender, RoutedEventArgs e)
	{
		// UCase is the last pair. Its handler uses the same enable and clear logic as the pairs
		// above, so changing the rule means editing every handler.
		chkUCaseNullCoalescing.IsEnabled = chkUCase.IsChecked.Value;
		if (!chkUCase.IsChecked.Value)
			chkUCaseNullCoalescing.IsChecked = false;
	}
}
}
