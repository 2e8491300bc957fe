/// <summary>
/// Runs find-next searches over one RichTextBox and keeps the term and the case and whole-word
/// flags in static fields, so they last from one search to the next. ShowFindDialog binds the text
/// box and owner form through SetTarget, refuses blank text, and opens a dialog filled in with the
/// last settings, giving it OnFind as its callback. OnFind stores the dialog's settings and
/// searches. FindNext repeats the search with the stored settings, so a target must already be set
/// by SetTarget or ShowFindDialog.
/// </summary>
internal static class CodeFinder
{
	internal static void FindNext()
	{
		FindText();
	}

	internal static string SearchTerm
	{
		get
		{
			return searchTerm;
		}
	}

	private static string searchTerm = "";
	private static bool matchCase;
	private static bool wholeWord;
	private static System.Windows.Forms.RichTextBox targetTextBox;
	private static System.Windows.Forms.Form ownerForm;
	internal static void SetTarget(System.Windows.Forms.RichTextBox textBox, System.Windows.Forms.Form owner)
	{
		targetTextBox = textBox;
		ownerForm = owner;
	}

	internal static void ShowFindDialog(System.Windows.Forms.RichTextBox textBox, Copyright_LorriVik_g995 codeKind, System.Windows.Forms.Form owner)
	{
		SetTarget(textBox, owner);



		// Whitespace-only text counts as empty; the message depends on codeKind, and focus goes
		// back to the box.
		if (targetTextBox.Text.Trim().Length == 0)
		{
			if (codeKind == Copyright_LorriVik_g995.Original)
			{
				AppUI.DisplayMessageBox(owner, "There is no original code to search.");
			}
			else
			{
				AppUI.DisplayMessageBox(owner, "There is no converted code to search.");
			}
			targetTextBox.Focus();
			return;
		}


		string dialogTitle;
		if (codeKind == Copyright_LorriVik_g995.Original)
		{
			dialogTitle = "Find in Original Code";
		}
		else
		{
			dialogTitle = "Find in Converted Code";
		}

		Copyright_LorriVik_g340 findDialog = new Copyright_LorriVik_g340(dialogTitle, searchTerm, matchCase, wholeWord, OnFind);
		findDialog.ShowDialog(owner);
	}

	internal static void OnFind(string term, bool caseSensitive, bool wholeWordOnly)
	{
		searchTerm = term;
		matchCase = caseSensitive;
		wholeWord = wholeWordOnly;

		FindText();
	}

	private static void FindText()
	{
		System.Windows.Forms.RichTextBoxFinds findOptions;
		if (matchCase && wholeWord)
		{
			findOptions = System.Windows.Forms.RichTextBoxFinds.WholeWord | System.Windows.Forms.RichTextBoxFinds.MatchCase;
		}
		else if (matchCase)
		{
			findOptions = System.Windows.Forms.RichTextBoxFinds.MatchCase;
		}
		else if (wholeWord)
		{
			findOptions = System.Windows.Forms.RichTextBoxFinds.WholeWord;
		}
		else
		{
			findOptions = System.Windows.Forms.RichTextBoxFinds.None;
		}

		// The search starts one character after the caret, so a match that is already selected is
		// skipped. It wraps to index 0 when nothing is found there or when the caret is on the
		// last character (length 50, caret 49 gives 50 < 50). Find selects any hit, so foundIndex
		// only detects misses.
		int foundIndex = -1;
		if (targetTextBox.SelectionStart + 1 < targetTextBox.Text.Length)
		{
			foundIndex = targetTextBox.Find(searchTerm, targetTextBox.SelectionStart + 1, findOptions);
		}

		if (foundIndex == -1)
		{
			foundIndex = targetTextBox.Find(searchTerm, 0, findOptions);
			if (foundIndex == -1)
			{
				AppUI.DisplayMessageBox(ownerForm, "The term \"" + searchTerm + "\" was not found.");
			}
			return;
		}
	}
}
