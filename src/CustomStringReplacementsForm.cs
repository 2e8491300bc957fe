/*
 * Lets the user view, add, edit, delete and reorder custom find-and-replace rules in a dialog, and
 * saves them on OK. The constructor copies the stored rules into the shared static list and shows
 * each rule as a list-view row. From then on the rows, not the rule objects, hold the rule data,
 * with every flag written as cell text. OK rebuilds the shared list from the rows in display
 * order, encodes each rule as a key and value pair in the settings list, and reloads the stored
 * rules. Cancel closes without writing to the settings list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/*
 * Maintains the list of string replacements.
 */
internal class CustomStringReplacementsForm : Form
{
	/// <summary>
	/// This is the Timing cell text. The readers compare the cell against PostConversion, so any
	/// other text reads back as pre-conversion.
	/// </summary>
	private const string PostConversion = "Post-conversion";
	private const string PreConversion = "Pre-conversion";

	/// <summary>
	/// Resizes the list columns; it is called from the constructor and from Form_Resize.
	/// </summary>
	private ListViewColumnResizer columnSizer;
	/// <summary>
	/// Set once the form is first shown; Form_Resize ignores resize events before that.
	/// </summary>
	private bool formShown;

	private ListView lsvReplacements;
	private ColumnHeader colActive;
	private ColumnHeader colRegex;
	private ColumnHeader colFindTerm;
	private ColumnHeader colReplacementTerm;
	private ColumnHeader colTiming;
	private ColumnHeader colMatchCase;
	private ColumnHeader colMatchWholeWord;
	private ColumnHeader colIncludeComments;
	private ColumnHeader colIncludeStringLiterals;
	private Button cmdEditCustomReplacement;
	private IContainer components;
	private Button cmdDown;
	private Button cmdUp;
	private Button cmdDeleteCustomReplacement;
	private Button cmdAddCustomReplacment;
	private Button cmdCancel;
	private Button cmdOK;

	public CustomStringReplacementsForm()
	{
		InitializeComponent();
		columnSizer = new ListViewColumnResizer(lsvReplacements, this);
		// The columns are sized here, after the saved size is restored, because Form_Resize skips
		// events until the form is shown.
		WindowSettings.RestoreDialogSize(this);
		columnSizer.ResizeColumns();
		// The shared list starts from the stored rules, as the conversion reads them.
		CustomStringReplacements.Replacements.Clear();
		foreach (StringReplacement stored in StringReplacements.Replacements)
			CustomStringReplacements.Replacements.Add(new CustomStringReplacement(stored.FindText, stored.ReplaceText, stored.Enabled, stored.AfterConversion, stored.MatchCase, stored.MatchPartialWord, stored.IncludeComments, stored.IncludeStrings, stored.IsRegex));
		foreach (CustomStringReplacement replacement in CustomStringReplacements.Replacements)
		{
			AddReplacementToList(replacement);
		}
		// Nothing is selected yet, so these calls leave Edit, Delete, Up and Down disabled.
		UpdateEditDeleteButtons();
		UpdateMoveButtons();
	}

	/// <summary>
	/// Builds one row whose cells follow the ReplacementColumn order: the item text is the Active
	/// cell, and each later SubItems.Add fills the next column. Flags are written as Yes or No,
	/// which is the exact text the readers compare against.
	/// </summary>
	private void AddReplacementToList(CustomStringReplacement replacement)
	{
		ListViewItem item = new ListViewItem();
		item.Text = replacement.Active ? "Yes" : "No";
		item.SubItems.Add(replacement.IsRegex ? "Yes" : "No");
		item.SubItems.Add(replacement.FindTerm);
		item.SubItems.Add(replacement.ReplacementTerm);
		item.SubItems.Add(replacement.PostConversion ? PostConversion : PreConversion);
		item.SubItems.Add(replacement.MatchCase ? "Yes" : "No");
		item.SubItems.Add(replacement.MatchWholeWord ? "Yes" : "No");
		item.SubItems.Add(replacement.IncludeComments ? "Yes" : "No");
		item.SubItems.Add(replacement.IncludeStringLiterals ? "Yes" : "No");
		lsvReplacements.Items.Add(item);
	}

	private void UpdateMoveButtons()
	{
		// Up needs exactly one selected row that is not first, and Down needs one that is not
		// last. With three rows and row 2 selected, Up is on and Down is off, since 2 < 2 fails.
		cmdUp.Enabled = lsvReplacements.SelectedItems.Count == 1 && lsvReplacements.SelectedItems[0].Index > 0;
		cmdDown.Enabled = lsvReplacements.SelectedItems.Count == 1 && lsvReplacements.SelectedItems[0].Index < lsvReplacements.Items.Count - 1;
	}

	private void cmdDown_Click(object sender, EventArgs e)
	{
		try
		{
			if (lsvReplacements.SelectedItems.Count == 1)
			{
				ListViewItem item = lsvReplacements.SelectedItems[0];
				// The position is saved before the removal because the reinsert index is computed
				// from it.
				int index = item.Index;
				lsvReplacements.Items.RemoveAt(item.Index);
				// Reinserting at index + 1 after the removal moves the row one place down: with
				// rows A, B, C and A selected, A goes to index 1, giving B, A, C.
				lsvReplacements.Items.Insert(index + 1, item);
				UpdateMoveButtons();
			}
		}
		catch (Exception)
		{
		}
	}

	private void cmdUp_Click(object sender, EventArgs e)
	{
		try
		{
			if (lsvReplacements.SelectedItems.Count == 1)
			{
				ListViewItem item = lsvReplacements.SelectedItems[0];
				int index = item.Index;
				lsvReplacements.Items.RemoveAt(item.Index);
				// Reinserting at index - 1 moves the row one place up: with rows A, B, C and C
				// selected, C goes to index 1, giving A, C, B.
				lsvReplacements.Items.Insert(index - 1, item);
				UpdateMoveButtons();
			}
		}
		catch (Exception)
		{
		}
	}

	private void UpdateEditDeleteButtons()
	{
		// Edit and Delete act on exactly one row, so they are enabled only for a single selection.
		cmdEditCustomReplacement.Enabled = lsvReplacements.SelectedItems.Count == 1;
		cmdDeleteCustomReplacement.Enabled = lsvReplacements.SelectedItems.Count == 1;
	}

	private void cmdAddCustomReplacment_Click(object sender, EventArgs e)
	{
		// A new rule starts active and post-conversion, with empty terms and all other flags off.
		CustomStringReplacement replacement = new CustomStringReplacement("", "", true, true, false, false, false, false, false);
		frmCustomStringReplacementItem editForm = new frmCustomStringReplacementItem(this, ref replacement);
		// DialogResult is read right after construction, with no ShowDialog call here, so the item
		// dialog's result must be set by the time its constructor returns. The edited values come
		// back through the ref argument.
		if (editForm.DialogResult == DialogResult.OK)
		{
			AddReplacementToList(replacement);
			UpdateEditDeleteButtons();
			UpdateMoveButtons();
		}
	}

	private void cmdEditCustomReplacement_Click(object sender, EventArgs e)
	{
		EditSelectedReplacement();
	}

	private void lsvReplacements_DoubleClick(object sender, EventArgs e)
	{
		EditSelectedReplacement();
	}

	private void EditSelectedReplacement()
	{
		if (lsvReplacements.SelectedItems.Count == 1)
		{
			ListViewItem item = lsvReplacements.SelectedItems[0];
			// The rule is rebuilt from the row's cell text, since rows hold no rule object. A flag
			// is true only when its cell equals Yes, or the post-conversion text, exactly.
			string findTerm = item.SubItems[(int)ReplacementColumn.FindTextColumn].Text;
			string replacementTerm = item.SubItems[(int)ReplacementColumn.ReplacementTextColumn].Text;
			bool active = item.SubItems[(int)ReplacementColumn.ActiveColumn].Text == "Yes";
			bool postConversion = item.SubItems[(int)ReplacementColumn.TimingColumn].Text == PostConversion;
			bool matchCase = item.SubItems[(int)ReplacementColumn.MatchCaseColumn].Text == "Yes";
			bool isRegex = item.SubItems[(int)ReplacementColumn.RegexColumn].Text == "Yes";
			bool matchWholeWord = item.SubItems[(int)ReplacementColumn.MatchWholeWordColumn].Text == "Yes";
			bool includeComments = item.SubItems[(int)ReplacementColumn.MatchInCommentsColumn].Text == "Yes";
			bool includeStringLiterals = item.SubItems[(int)ReplacementColumn.MatchInStringLiteralsColumn].Text == "Yes";
			CustomStringReplacement replacement = new CustomStringReplacement(findTerm, replacementTerm, active, postConversion, matchCase, matchWholeWord, includeComments, includeStringLiterals, isRegex);
			frmCustomStringReplacementItem editForm = new frmCustomStringReplacementItem(this, ref replacement);
			// On cancel the row is left unchanged. On OK every cell is rewritten in the same
			// format that AddReplacementToList uses.
			if (editForm.DialogResult == DialogResult.OK)
			{
				item.Text = replacement.Active ? "Yes" : "No";
				item.SubItems[(int)ReplacementColumn.RegexColumn].Text = replacement.IsRegex ? "Yes" : "No";
				item.SubItems[(int)ReplacementColumn.FindTextColumn].Text = replacement.FindTerm;
				item.SubItems[(int)ReplacementColumn.ReplacementTextColumn].Text = replacement.ReplacementTerm;
				item.SubItems[(int)ReplacementColumn.TimingColumn].Text = replacement.PostConversion ? PostConversion : PreConversion;
				item.SubItems[(int)ReplacementColumn.MatchCaseColumn].Text = replacement.MatchCase ? "Yes" : "No";
				item.SubItems[(int)ReplacementColumn.MatchWholeWordColumn].Text = replacement.MatchWholeWord ? "Yes" : "No";
				item.SubItems[(int)ReplacementColumn.MatchInCommentsColumn].Text = replacement.IncludeComments ? "Yes" : "No";
				item.SubItems[(int)ReplacementColumn.MatchInStringLiteralsColumn].Text = replacement.IncludeStringLiterals ? "Yes" : "No";
			}
		}
	}

	private void cmdDeleteCustomReplacement_Click(object sender, EventArgs e)
	{
		if (lsvReplacements.SelectedItems.Count == 1)
		{
			// Only the row is removed; the shared list changes only when OK rebuilds it.
			lsvReplacements.SelectedItems[0].Remove();
			UpdateEditDeleteButtons();
			UpdateMoveButtons();
		}
	}

	private void lsvReplacements_SelectedIndexChanged(object sender, EventArgs e)
	{
		UpdateEditDeleteButtons();
		UpdateMoveButtons();
	}

	private void cmdOK_Click(object sender, EventArgs e)
	{
		// The shared list is rebuilt from scratch in the list view's display order, so Up and Down
		// moves decide the saved order.
		CustomStringReplacements.Replacements.Clear();
		for (int i = 0; i < lsvReplacements.Items.Count; i++)
		{
			ListViewItem item = lsvReplacements.Items[i];
			string findTerm = item.SubItems[(int)ReplacementColumn.FindTextColumn].Text;
			string replacementTerm = item.SubItems[(int)ReplacementColumn.ReplacementTextColumn].Text;
			bool active = item.SubItems[(int)ReplacementColumn.ActiveColumn].Text == "Yes";
			bool postConversion = item.SubItems[(int)ReplacementColumn.TimingColumn].Text == PostConversion;
			bool matchCase = item.SubItems[(int)ReplacementColumn.MatchCaseColumn].Text == "Yes";
			bool isRegex = item.SubItems[(int)ReplacementColumn.RegexColumn].Text == "Yes";
			bool matchWholeWord = item.SubItems[(int)ReplacementColumn.MatchWholeWordColumn].Text == "Yes";
			bool includeComments = item.SubItems[(int)ReplacementColumn.MatchInCommentsColumn].Text == "Yes";
			bool includeStringLiterals = item.SubItems[(int)ReplacementColumn.MatchInStringLiteralsColumn].Text == "Yes";
			CustomStringReplacements.Replacements.Add(new CustomStringReplacement(findTerm, replacementTerm, active, postConversion, matchCase, matchWholeWord, includeComments, includeStringLiterals, isRegex));
		}
		// The settings list is cleared and refilled with one entry per rule, keyed by the find
		// term.
		TorbeLio.StringReplacementsList.Clear();
		for (int i = 0; i < CustomStringReplacements.Replacements.Count; i++)
		{
			CustomStringReplacement replacement = CustomStringReplacements.Replacements[i];
			// The stored value is the replacement term with each "@" written as
			// DorbevoTempAmpersand, followed by seven lowercase flags, each joined with "@". The
			// flags are active, post, case, word, comments, literals and regex. For example, an
			// active post-conversion rule with replacement "a@b" and all other flags off gives
			// "aDorbevoTempAmpersandb@true@true@false@false@false@false@false".
			string settingValue = replacement.ReplacementTerm.Replace("@", "DorbevoTempAmpersand") + "@" + replacement.Active.ToString().ToLower() + "@" + replacement.PostConversion.ToString().ToLower() + "@" + replacement.MatchCase.ToString().ToLower() + "@" + replacement.MatchWholeWord.ToString().ToLower() + "@" + replacement.IncludeComments.ToString().ToLower() + "@" + replacement.IncludeStringLiterals.ToString().ToLower() + "@" + replacement.IsRegex.ToString().ToLower();
			TorbeLio.StringReplacementsList.Add(new KeyValuePair<string, string>(replacement.FindTerm, settingValue));
		}
		// The next conversion applies the rules as saved here.
		StringReplacements.LoadReplacements();
		DialogResult = DialogResult.OK;
		Close();
	}

	private void cmdCancel_Click(object sender, EventArgs e)
	{
		// Cancel only closes the dialog: row edits are discarded and the settings list is left as
		// it was.
		Close();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		cmdDown = new Button();
		cmdUp = new Button();
		cmdDeleteCustomReplacement = new Button();
		cmdAddCustomReplacment = new Button();
		cmdCancel = new Button();
		cmdOK = new Button();
		lsvReplacements = new ListView();
		colActive = new ColumnHeader();
		colRegex = new ColumnHeader();
		colFindTerm = new ColumnHeader();
		colReplacementTerm = new ColumnHeader();
		colTiming = new ColumnHeader();
		colMatchCase = new ColumnHeader();
		colMatchWholeWord = new ColumnHeader();
		colIncludeComments = new ColumnHeader();
		colIncludeStringLiterals = new ColumnHeader();
		cmdEditCustomReplacement = new Button();
		this.SuspendLayout();
		//
		// cmdDown
		//
		cmdDown.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		cmdDown.Location = new Point(372, 247);
		cmdDown.Name = "cmdDown";
		cmdDown.Size = new Size(55, 23);
		cmdDown.TabIndex = 6;
		cmdDown.Tag = "";
		cmdDown.Text = "Do&wn";
		cmdDown.UseVisualStyleBackColor = true;
		cmdDown.Click += new EventHandler(cmdDown_Click);
		//
		// cmdUp
		//
		cmdUp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		cmdUp.Location = new Point(314, 247);
		cmdUp.Name = "cmdUp";
		cmdUp.Size = new Size(55, 23);
		cmdUp.TabIndex = 5;
		cmdUp.Tag = "";
		cmdUp.Text = "&Up";
		cmdUp.UseVisualStyleBackColor = true;
		cmdUp.Click += new EventHandler(cmdUp_Click);
		//
		// cmdDeleteCustomReplacement
		//
		cmdDeleteCustomReplacement.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		cmdDeleteCustomReplacement.Location = new Point(174, 247);
		cmdDeleteCustomReplacement.Name = "cmdDeleteCustomReplacement";
		cmdDeleteCustomReplacement.Size = new Size(75, 23);
		cmdDeleteCustomReplacement.TabIndex = 4;
		cmdDeleteCustomReplacement.Tag = "3";
		cmdDeleteCustomReplacement.Text = "&Delete";
		cmdDeleteCustomReplacement.UseVisualStyleBackColor = true;
		cmdDeleteCustomReplacement.Click += new EventHandler(cmdDeleteCustomReplacement_Click);
		//
		// cmdAddCustomReplacment
		//
		cmdAddCustomReplacment.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		cmdAddCustomReplacment.Location = new Point(12, 247);
		cmdAddCustomReplacment.Name = "cmdAddCustomReplacment";
		cmdAddCustomReplacment.Size = new Size(75, 23);
		cmdAddCustomReplacment.TabIndex = 2;
		cmdAddCustomReplacment.Tag = "";
		cmdAddCustomReplacment.Text = "&Add...";
		cmdAddCustomReplacment.UseVisualStyleBackColor = true;
		cmdAddCustomReplacment.Click += new EventHandler(cmdAddCustomReplacment_Click);
		//
		// cmdCancel
		//
		cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cmdCancel.DialogResult = DialogResult.Cancel;
		cmdCancel.Location = new Point(615, 285);
		cmdCancel.Name = "cmdCancel";
		cmdCancel.Size = new Size(75, 23);
		cmdCancel.TabIndex = 8;
		cmdCancel.Text = "Cancel";
		cmdCancel.UseVisualStyleBackColor = true;
		cmdCancel.Click += new EventHandler(cmdCancel_Click);
		//
		// cmdOK
		//
		cmdOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cmdOK.Location = new Point(535, 285);
		cmdOK.Name = "cmdOK";
		cmdOK.Size = new Size(75, 23);
		cmdOK.TabIndex = 7;
		cmdOK.Text = "OK";
		cmdOK.UseVisualStyleBackColor = true;
		cmdOK.Click += new EventHandler(cmdOK_Click);
		//
		// lsvReplacements
		//
		lsvReplacements.Activation = ItemActivation.OneClick;
		lsvReplacements.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		lsvReplacements.Columns.AddRange(new ColumnHeader[] { colActive, colRegex, colFindTerm, colReplacementTerm, colTiming, colMatchCase, colMatchWholeWord, colIncludeComments, colIncludeStringLiterals });
		lsvReplacements.FullRowSelect = true;
		lsvReplacements.HeaderStyle = ColumnHeaderStyle.Nonclickable;
		lsvReplacements.HideSelection = false;
		lsvReplacements.Location = new Point(12, 12);
		lsvReplacements.MultiSelect = false;
		lsvReplacements.Name = "lsvReplacements";
		lsvReplacements.ShowItemToolTips = true;
		lsvReplacements.Size = new Size(678, 227);
		lsvReplacements.Sorting = SortOrder.None;
		lsvReplacements.TabIndex = 1;
		lsvReplacements.UseCompatibleStateImageBehavior = false;
		lsvReplacements.View = View.Details;
		lsvReplacements.SelectedIndexChanged += new EventHandler(lsvReplacements_SelectedIndexChanged);
		lsvReplacements.DoubleClick += new EventHandler(lsvReplacements_DoubleClick);
		//
		// colActive
		//
		colActive.Text = "Active";
		colActive.Width = 50;
		//
		// colRegex
		//
		colRegex.Text = "Regex";
		colRegex.TextAlign = HorizontalAlignment.Center;
		//
		// colFindTerm
		//
		colFindTerm.Text = "Find Term";
		colFindTerm.Width = 150;
		//
		// colReplacementTerm
		//
		colReplacementTerm.Text = "Replacement Term";
		colReplacementTerm.Width = 150;
		//
		// colTiming
		//
		colTiming.Text = "Timing";
		colTiming.Width = 110;
		//
		// colMatchCase
		//
		colMatchCase.Text = "Match Case";
		colMatchCase.TextAlign = HorizontalAlignment.Center;
		colMatchCase.Width = 85;
		//
		// colMatchWholeWord
		//
		colMatchWholeWord.Text = "Match Whole Word";
		colMatchWholeWord.TextAlign = HorizontalAlignment.Center;
		colMatchWholeWord.Width = 130;
		//
		// colIncludeComments
		//
		colIncludeComments.Text = "Include Comments";
		colIncludeComments.TextAlign = HorizontalAlignment.Center;
		colIncludeComments.Width = 125;
		//
		// colIncludeStringLiterals
		//
		colIncludeStringLiterals.Text = "Include String Literals";
		colIncludeStringLiterals.TextAlign = HorizontalAlignment.Center;
		colIncludeStringLiterals.Width = 140;
		//
		// cmdEditCustomReplacement
		//
		cmdEditCustomReplacement.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		cmdEditCustomReplacement.Location = new Point(93, 247);
		cmdEditCustomReplacement.Name = "cmdEditCustomReplacement";
		cmdEditCustomReplacement.Size = new Size(75, 23);
		cmdEditCustomReplacement.TabIndex = 3;
		cmdEditCustomReplacement.Tag = "3";
		cmdEditCustomReplacement.Text = "&Edit...";
		cmdEditCustomReplacement.UseVisualStyleBackColor = true;
		cmdEditCustomReplacement.Click += new EventHandler(cmdEditCustomReplacement_Click);
		//
		// CustomStringReplacementsForm
		//
		AcceptButton = cmdOK;
		this.AutoScaleDimensions = new SizeF(96f, 96f);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.BackColor = SystemColors.Control;
		CancelButton = cmdCancel;
		this.ClientSize = new Size(702, 317);
		this.Controls.Add(cmdEditCustomReplacement);
		this.Controls.Add(lsvReplacements);
		this.Controls.Add(cmdCancel);
		this.Controls.Add(cmdOK);
		this.Controls.Add(cmdDown);
		this.Controls.Add(cmdUp);
		this.Controls.Add(cmdDeleteCustomReplacement);
		this.Controls.Add(cmdAddCustomReplacment);
		HelpButton = true;
		MaximizeBox = false;
		MinimizeBox = false;
		this.MinimumSize = new Size(619, 278);
		this.Name = "frmCustomStringReplacements";
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		this.Text = "Custom String Replacements";
		HelpButtonClicked += new CancelEventHandler(Form_HelpButtonClicked);
		FormClosing += new FormClosingEventHandler(Form_FormClosing);
		Shown += new EventHandler(Form_Shown);
		this.Resize += new EventHandler(Form_Resize);
		this.ResumeLayout(false);
	}

	private void Form_FormClosing(object sender, FormClosingEventArgs e)
	{
		// This runs on every close, whether by OK, Cancel or the title bar, so the dialog size is
		// saved each time.
		WindowSettings.SaveDialogSize(this);
	}

	private void Form_HelpButtonClicked(object sender, CancelEventArgs e)
	{
		CompanyLinks.OpenUrl(CompanyLinks.HelpUrl + "#custom-string-replacements");
		// Cancelling the event stops the standard context-help mode after the help page is opened.
		e.Cancel = true;
	}

	private void Form_Shown(object sender, EventArgs e)
	{
		formShown = true;
	}

	private void Form_Resize(object sender, EventArgs e)
	{
		// columnSizer is null until the constructor assigns it, and formShown stays false until
		// Shown, so early resize events do nothing.
		if (formShown && columnSizer != null)
		{
			columnSizer.ResizeColumns();
		}
	}

	/// <summary>
	/// These are the cell positions in each row. The order must match the columns added in
	/// InitializeComponent and the cells written by AddReplacementToList, or the readers pick the
	/// wrong cell.
	/// </summary>
	private enum ReplacementColumn
	{
		ActiveColumn, RegexColumn, FindTextColumn, ReplacementTextColumn, TimingColumn, MatchCaseColumn, MatchWholeWordColumn, MatchInCommentsColumn, MatchInStringLiteralsColumn
	}
}
