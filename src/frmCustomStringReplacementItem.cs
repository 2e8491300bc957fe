/*
 * Edits one CustomStringReplacement in a modal dialog. The constructor fills the controls from the
 * passed item, shows the dialog, and, only on OK, writes back through the ref parameter the new
 * item that cmdOK_Click built after checking the input; Cancel leaves the caller's item as it was.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;

internal partial class frmCustomStringReplacementItem : System.Windows.Forms.Form
{
	private CustomStringReplacement _stringReplacementItem;

	public frmCustomStringReplacementItem(System.Windows.Forms.Form parentForm, ref CustomStringReplacement stringReplacementItem)
	{
		InitializeComponent();
		// A non-empty find term is taken to mean an existing item is being edited; an empty one
		// means a new item.
		if (stringReplacementItem.FindTerm.Length > 0)
		{
			this.Text = "Edit String Replacement Item";
		}
		else
		{
			this.Text = "Add String Replacement Item";
		}
		_stringReplacementItem = stringReplacementItem;
		txtFind.Text = stringReplacementItem.FindTerm;
		txtReplacement.Text = stringReplacementItem.ReplacementTerm;
		optPostConversion.Checked = stringReplacementItem.PostConversion;
		optPreConversion.Checked = !stringReplacementItem.PostConversion;
		chkActive.Checked = stringReplacementItem.Active;
		chkRegex.Checked = stringReplacementItem.IsRegex;
		chkMatchCase.Checked = stringReplacementItem.MatchCase;
		chkMatchWholeWord.Checked = stringReplacementItem.MatchWholeWord;
		chkMatchWithinComments.Checked = stringReplacementItem.IncludeComments;
		chkMatchWithinStringLiterals.Checked = stringReplacementItem.IncludeStringLiterals;
		this.ShowDialog(parentForm);
		// ShowDialog blocks until the dialog closes, so this check sees the result that
		// cmdOK_Click set.
		if (this.DialogResult == System.Windows.Forms.DialogResult.OK)
		{
			stringReplacementItem = _stringReplacementItem;
		}
	}

	private void cmdOK_Click(object sender, EventArgs e)
	{
		if (txtFind.Text.Trim().Length == 0)
		{
			AppUI.DisplayMessageBox(this, "Enter the expression to find.");
			txtFind.Focus();
			return;
		}

		if (chkRegex.Checked)
		{
			string pattern = txtFind.Text;
			string replacement = txtReplacement.Text;
			bool matchCase = chkMatchCase.Checked;

			try
			{
				// The pattern is run against a short sample string, so a bad pattern or
				// replacement throws here and the dialog stays open.
				string result = "abc";
				result = Regex.Replace(result, pattern, replacement, matchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
			}
			catch
			{
				AppUI.DisplayMessageBox($"The regex expression {pattern} caused an exception when tested.");
				return;
			}
		}

		_stringReplacementItem = new CustomStringReplacement(txtFind.Text, txtReplacement.Text, chkActive.Checked, optPostConversion.Checked, chkMatchCase.Checked, chkMatchWholeWord.Checked, chkMatchWithinComments.Checked, chkMatchWithinStringLiterals.Checked, chkRegex.Checked);
		this.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.Close();
	}

	private void cmdCancel_Click(object sender, EventArgs e)
	{
		this.Close();
	}

	private void chkRegex_CheckedChanged(object sender, EventArgs e)
	{
		// When the constructor sets chkRegex on for a regex item, this handler runs, so these two
		// options start disabled.
		chkMatchWholeWord.Enabled = !chkRegex.Checked;
		chkMatchWithinStringLiterals.Enabled = !chkRegex.Checked;
	}
}
