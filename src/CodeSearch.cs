/*
 * Keeps one target text box, the last search term and the case and whole-word choices in static
 * fields, so a find dialog and later find-next calls share them. ShowFindDialog sets the target
 * and opens FindForm with Search as its callback. Search stores the term and options, then
 * searches. FindNext repeats the search with the stored values, so it needs a target set earlier
 * by SetTarget or ShowFindDialog.
 */
using System.Windows.Forms;
static class CodeSearch {

	private static string searchTerm = "";
	private static bool matchCase;
	private static bool wholeWord;

	private static RichTextBox codeTextBox;
	private static Form ownerForm;

	internal static string SearchTerm { get { return searchTerm; } set { searchTerm = value; } }

	internal static void SetTarget(RichTextBox textBox, Form owner) {
		codeTextBox = textBox;
		ownerForm = owner;
	}

	internal static void ShowFindDialog(RichTextBox textBox, CodeKind pane, Form owner) {
		SetTarget(textBox, owner);

		// Text made only of whitespace counts as empty, so no dialog opens.
		if (codeTextBox.Text.Trim().Length == 0) {
			// No code to search.
			if (pane == CodeKind.OriginalCode)
				AppUI.DisplayMessageBox(owner, "There is no original code to search.");
			else
				AppUI.DisplayMessageBox(owner, "There is no converted code to search.");

			codeTextBox.Focus();
			return;
		}

		string title;

		if (pane == CodeKind.OriginalCode)
			title = "Find in Original Code";
		else
			title = "Find in Converted Code";

		FindForm dialog = new FindForm(title, searchTerm, matchCase, wholeWord, Search);
		dialog.ShowDialog(ownerForm);
	}

	internal static void FindNext() {
		FindNextOccurrence();
	}

	internal static void Search(string term, bool useMatchCase, bool useWholeWord) {
		searchTerm = term;
		matchCase = useMatchCase;
		wholeWord = useWholeWord;

		FindNextOccurrence();
	}

	static void FindNextOccurrence() {
		RichTextBoxFinds options = default(RichTextBoxFinds);

		if (matchCase && wholeWord)
			options = RichTextBoxFinds.WholeWord | RichTextBoxFinds.MatchCase;
		else if (matchCase)
			options = RichTextBoxFinds.MatchCase;
		else if (wholeWord)
			options = RichTextBoxFinds.WholeWord;
		else
			options = RichTextBoxFinds.None;

		int position = -1;

		// The search starts one past the selection start, so a repeated search moves past the
		// current match. The guard skips that step near the end: with length 10 and selection
		// start 9, the start would be 10, so it goes straight to the wrap-around search.
		if (codeTextBox.SelectionStart + 1 < codeTextBox.Text.Length)
			position = codeTextBox.Find(searchTerm, codeTextBox.SelectionStart + 1, options);

		if (position == -1) {
			// Wraps around and searches again from the beginning, so a match before the caret is
			// still found.
			position = codeTextBox.Find(searchTerm, 0, options);

			if (position == -1)
				AppUI.DisplayMessageBox(ownerForm, "The term \"" + searchTerm + "\" was not found.");
		}
		// Mono's RichTextBox.Find returns the match without selecting it, so the match is selected
		// here, as Find does on .NET.
		if (position > -1)
			codeTextBox.Select(position, searchTerm.Length);
	}
}
