/*
 * Maps options page titles to option forms and lists the pages with their images. The title
 * constants join the list, the form factory and the two predicates, so a name taken from Pages is
 * the key CreateForm and the predicates compare against.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
static class OptionsPages {

	private const string CustomStringReplacementsPage = "Custom String Replacements";
    private const string CodeFormattingPage = "Code Formatting Options";
    private const string NewLinePage = "New Line Options";
    private const string ConversionMessagePage = "Conversion Message Options";
    private const string FileEncodingPage = "File Encoding Options";
    private const string DiagnosticPage = "Diagnostic Options";
    private const string ProjectConversionGroupsPage = "Project Conversion Groups";
    private const string MiscellaneousPage = "Miscellaneous Options";
    private const string ProjectConversionPage = "Project Conversion Options";
    private const string VisualBasicNamespacePage = "Microsoft.VisualBasic Namespace Options";
	private const string EnhancementPage = "Enhancement Options";

	/// <summary>
	/// Returns a new form on each call. A name matching none of the constants returns null, so
	/// callers must check the result.
	/// </summary>
	internal static Form CreateForm(string pageName) {
		string page = pageName;
		switch (page) {
			case DiagnosticPage:
				return new frmDiagnostics();
			case CustomStringReplacementsPage:
				return new CustomStringReplacementsForm();
			case CodeFormattingPage:
				return new frmFormattingCStyle();
			case NewLinePage:
				return new frmNewLineOptions();
			case ConversionMessagePage:
				return new frmOptions();
			case FileEncodingPage:
				return new frmFileEncoding(false);
			case ProjectConversionGroupsPage:
				return new frmProjectGroups();
			case MiscellaneousPage:
				return new frmMiscOptions();
			case ProjectConversionPage:
				return new frmProjectConversionOptions();
			case VisualBasicNamespacePage:
				return new frmVBNamespaceOptions();
			case EnhancementPage:
				return new frmEnhancementOptions();
		}

		return null;
	}

	/// <summary>
	/// Builds a new list on each read, so changes to it do not last. A null image means that page
	/// has no picture.
	/// </summary>
	internal static List<OptionsPage> Pages { get {
		return new List<OptionsPage>() {

			new OptionsPage(CodeFormattingPage, InstantCSharp.Properties.Resources.FormattingPng),
			new OptionsPage(NewLinePage, null),
			new OptionsPage(CustomStringReplacementsPage, InstantCSharp.Properties.Resources.StringReplacementsPng),
			new OptionsPage(ProjectConversionPage, null),
			new OptionsPage(ConversionMessagePage, InstantCSharp.Properties.Resources.MessagesPng),
			new OptionsPage(FileEncodingPage, InstantCSharp.Properties.Resources.FileEncodingPng),
			new OptionsPage(VisualBasicNamespacePage, null),
			new OptionsPage(EnhancementPage, null),
			new OptionsPage(ProjectConversionGroupsPage, InstantCSharp.Properties.Resources.ProjectConversionGroupsPng),
			new OptionsPage(DiagnosticPage, null),
			new OptionsPage(MiscellaneousPage, InstantCSharp.Properties.Resources.MiscellaneousOptionsPng)
		};
	} }

	/// <summary>
	/// Exact, case-sensitive comparison with the groups page title.
	/// </summary>
	internal static bool IsProjectConversionGroups(string pageName) {
		return pageName == ProjectConversionGroupsPage;
	}

	/// <summary>
	/// Returns false only for the file encoding, project conversion groups and project conversion
	/// pages. Any other name, including an unknown one, returns true.
	/// </summary>
	internal static bool AppliesToSnippets(string pageName) {
		switch (pageName) {
			case FileEncodingPage:
			case ProjectConversionGroupsPage:
			case ProjectConversionPage:
				return false;
			default:
				return true;
		}
	}
}
