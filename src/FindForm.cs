/*
 * Collects a search term and match-case and whole-word options, then hands them to the search
 * delegate the caller supplies. This happens each time Find Next is clicked or Enter is pressed.
 * An empty term shows a message and refocuses the text box instead of searching.
 */
using System;
using System.Windows.Forms;

internal class FindForm : Form
{
	/// <summary>
	/// Set once by the constructor and called on every non-empty Find Next, so it must not be null.
	/// </summary>
	private Action<string, bool, bool> searchAction;//Search action

	private Label lblFind;
	private TextBox txtFind;
	private Button cmdFind;
	private Button cmdClose;
	private CheckBox chkMatchCase;
	private CheckBox chkMatchWholeWord;
	private System.ComponentModel.Container components = null;

	internal FindForm(string title, string searchText, bool matchCase, bool matchWholeWord, Action<string, bool, bool> searchMethod)//The caller provides a Find or Find and Replace search method
	{
		InitializeComponent();

		Text = title;
		txtFind.Text = searchText;
		chkMatchCase.Checked = matchCase;
		chkMatchWholeWord.Checked = matchWholeWord;

		searchAction = searchMethod;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
			components.Dispose();

		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		lblFind = new Label();
		txtFind = new TextBox();
		cmdFind = new Button();
		cmdClose = new Button();
		chkMatchCase = new CheckBox();
		chkMatchWholeWord = new CheckBox();
		SuspendLayout();

		lblFind.Location = new System.Drawing.Point(12, 12);
		lblFind.Name = "label1";
		lblFind.Size = new System.Drawing.Size(44, 17);
		lblFind.TabIndex = 0;
		lblFind.Text = "Find:";

		txtFind.Location = new System.Drawing.Point(58, 10);
		txtFind.Name = "txtFind";
		txtFind.Size = new System.Drawing.Size(307, 22);
		txtFind.TabIndex = 1;

		cmdFind.Location = new System.Drawing.Point(371, 10);
		cmdFind.Name = "cmdFind";
		cmdFind.Size = new System.Drawing.Size(75, 23);
		cmdFind.TabIndex = 2;
		cmdFind.Text = "&Find Next";
		cmdFind.UseVisualStyleBackColor = true;
		cmdFind.Click += new EventHandler(OnFindNext);

		cmdClose.DialogResult = DialogResult.Cancel;
		cmdClose.Location = new System.Drawing.Point(371, 40);
		cmdClose.Name = "cmdClose";
		cmdClose.Size = new System.Drawing.Size(75, 23);
		cmdClose.TabIndex = 3;
		cmdClose.Text = "Close";
		cmdClose.UseVisualStyleBackColor = true;
		cmdClose.Click += new EventHandler(OnClose);

		chkMatchCase.Location = new System.Drawing.Point(58, 41);
		chkMatchCase.Name = "chkMatchCase";
		chkMatchCase.Size = new System.Drawing.Size(125, 21);
		chkMatchCase.TabIndex = 4;
		chkMatchCase.Text = "Match &case";
		chkMatchCase.UseVisualStyleBackColor = true;

		chkMatchWholeWord.Location = new System.Drawing.Point(191, 41);
		chkMatchWholeWord.Name = "chkMatchWholeWord";
		chkMatchWholeWord.Size = new System.Drawing.Size(175, 21);
		chkMatchWholeWord.TabIndex = 5;
		chkMatchWholeWord.Text = "Match &whole word";
		chkMatchWholeWord.UseVisualStyleBackColor = true;

		AcceptButton = cmdFind;
		AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
		AutoScaleMode = AutoScaleMode.Dpi;
		BackColor = System.Drawing.SystemColors.Control;
		CancelButton = cmdClose;
		ClientSize = new System.Drawing.Size(456, 73);
		Controls.Add(chkMatchWholeWord);
		Controls.Add(chkMatchCase);
		Controls.Add(cmdClose);
		Controls.Add(cmdFind);
		Controls.Add(txtFind);
		Controls.Add(lblFind);
		FormBorderStyle = FormBorderStyle.FixedToolWindow;
		Name = "frmFind";
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = "Find";
		ResumeLayout(false);
		PerformLayout();

	}

	private void OnClose(object sender, EventArgs e)
	{
		// Escape also reaches here, because this button is the form's CancelButton.
		Close();
	}

	private void OnFindNext(object sender, EventArgs e)
	{
		// Only a zero-length term is rejected, so a term of spaces is still searched.
		if (txtFind.Text.Length == 0)
		{
			AppUI.DisplayMessageBox(this, "Enter a search term.");
			txtFind.Focus();
			return;
		}

		//The caller provides the Find or Find and Replace method to search with
		searchAction(txtFind.Text, chkMatchCase.Checked, chkMatchWholeWord.Checked);
	}
}
