/// <summary>
/// Text of the end user licence agreement and the copyright years, which the first commit names
/// but does not hold. AppUI.DisplayFormattedAgreement bolds the four headings, so each of them
/// must occur in the text. Lines end in \n alone: Mono's RichTextBox breaks lines only at \n, not
/// at the single \r that DisplayFormattedAgreement makes of each \r\n.
/// </summary>
internal static class EUAText
{
	internal const string CopyrightYearRange = "2004-2026";

	internal static string LicenseText(string appLogo, string appName)
	{
		return appLogo + "\n\n" +
			"License Agreement\n\n" +
			"This is an agreement between you and the licensor of " + appName + ". By installing or using " + appName + " you accept this agreement. If you do not accept it, do not install or use " + appName + ".\n\n" +
			"Use of the Software\n\n" +
			"The Free Edition may be used without charge within its limits. The Premium Edition may be used by the person who ordered it, on the computers that person uses, for as long as the registration code is active. You may not decompile, alter or redistribute " + appName + ", nor make or share registration codes. The code that " + appName + " produces belongs to you.\n\n" +
			"Governing Law\n\n" +
			"This agreement is governed by the laws of the place where the licensor has its seat.\n\n" +
			"Disclaimer of Warranty\n\n" +
			appName + " is provided \"as is\", without warranty of any kind. Check all converted code before you use it. The licensor is not liable for any damage that arises from the use of " + appName + " or of the code it produces.\n\n" +
			"Copyright " + CopyrightYearRange + "\n";
	}
}
