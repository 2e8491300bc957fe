/*
 * Shows the custom string replacement rules in a list view, lets the user add, edit, delete and
 * reorder them, and saves them only when OK is pressed. The constructor loads rows from
 * CustomStringReplacementSettings.Replacements. Each row holds only display text, so editing and
 * saving rebuild a rule from its nine columns by position. cmdOK_Click first rebuilds the settings
 * list from the rows in on-screen order, then rebuilds TorbeLio.StringReplacementsList from that
 * settings list. The Edit, Delete, Up and Down buttons are refreshed after each change to the
 * selection or the rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class frmCustomStringReplacements : Form
{
    /// <summary>
    /// Text shown in the Timing column. When a row is read back, only an exact match with this
    /// value counts as post-conversion, so any other text is read as pre-conversion.
    /// </summary>
    private const string PostConversion = "Post-conversion";
    private const string PreConversion = "Pre-conversion";
    /// <summary>
    /// Member order matches the column positions that the code indexes by number: Active is 0,
    /// Regex 1, find text 2, replacement text 3, timing 4, then match case, whole word, comments
    /// and string literals at 5 to 8.
    /// </summary>
    private enum ReplacementColumn
    {
        ActiveColumn,
        RegexColumn,
        FindTextColumn,
        ReplacementTextColumn,
        TimingColumn,
        MatchCaseColumn,
        MatchWholeWordColumn,
        MatchInCommentsColumn,
        MatchInStringLiteralsColumn
    }

    private AutoResizeForm autoResize;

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
    private LinkLabel linkCustomStringReplacements;

    #region Constructor

    public frmCustomStringReplacements()
    {
        InitializeComponent();
        // Created after InitializeComponent because it needs the list view and the form to already
        // exist.
        autoResize = new AutoResizeForm(lsvReplacements, this);

        // Paired with the Unregister call in the FormClosing handler.
        DPIManager.Register(this);

        AppUI.InitHelpLink(linkCustomStringReplacements, this);

        autoResize.ResizeColumns();
        
        // Rows keep the order of the settings list, and saving writes them back in on-screen
        // order, so the stored order survives a round trip.
        foreach (CustomStringReplacement replacement in CustomStringReplacementSettings.Replacements)
        {
            AddReplacementItem(replacement);
        }

        // No row is selected right after loading, so Edit, Delete, Up and Down all start disabled.
        UpdateEditDeleteButtons();
        UpdateUpDownButtons();

    }

    /// <summary>
    /// Appends one row whose columns follow the ReplacementColumn order. Flags are shown as "Yes"
    /// or "No", and the parsing code compares against exactly these strings.
    /// </summary>
    private void AddReplacementItem(CustomStringReplacement replacement)
    {
        ListViewItem item = new ListViewItem();
        item.Text = replacement.Active ? "Yes" : "No"; // Active column
        item.SubItems.Add((replacement.IsRegex) ? "Yes" : "No"); // Regex column
        item.SubItems.Add(replacement.FindText); // Find text column
        item.SubItems.Add(replacement.ReplacementText); // Replacement text column
        item.SubItems.Add(replacement.PostConversion ? PostConversion : PreConversion); // Timing column
        item.SubItems.Add(replacement.MatchCase ? "Yes" : "No"); // Match case column
        item.SubItems.Add(replacement.MatchWholeWord ? "Yes" : "No"); // Match whole word
        item.SubItems.Add(replacement.MatchInComments ? "Yes" : "No"); // Match in comments
        item.SubItems.Add(replacement.MatchInStringLiterals ? "Yes" : "No"); // Match in string literals

        lsvReplacements.Items.Add(item);
    }

    private void UpdateUpDownButtons()
    {
        // Up needs a single selected row that is not first, and Down needs one that is not last.
        // With one row both stay disabled.
        cmdUp.Enabled = ((lsvReplacements.SelectedItems.Count == 1) && (lsvReplacements.SelectedItems[0].Index > 0));
        cmdDown.Enabled = ((lsvReplacements.SelectedItems.Count == 1) && (lsvReplacements.SelectedItems[0].Index < lsvReplacements.Items.Count - 1));
    }

    #endregion // Constructor

    #region Events / Button Clicks

    private void cmdDown_Click(object sender, EventArgs e)
    {
        try
        {
            if (lsvReplacements.SelectedItems.Count == 1)
            {
                ListViewItem item = lsvReplacements.SelectedItems[0];

                int pos = item.Index;

                // The row is removed and then reinserted one place lower. For example, a row at
                // index 2 of 5 is removed, leaving 4 rows, and is inserted at index 3, which puts
                // it after the row that was at index 3.
                lsvReplacements.Items.RemoveAt(item.Index);
                lsvReplacements.Items.Insert(pos + 1, item);
                UpdateUpDownButtons();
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

                int pos = item.Index;

                // The row at index 2 is removed and reinserted at index 1, which puts it before
                // the row that was there. Up is only enabled when the index is above 0.
                lsvReplacements.Items.RemoveAt(item.Index);
                lsvReplacements.Items.Insert(pos - 1, item);
                UpdateUpDownButtons();
            }
        }
        catch (Exception)
        {
        }
    }

    private void UpdateEditDeleteButtons()
    {
        // Both actions work on exactly one row, which matches the list view's MultiSelect = false.
        cmdEditCustomReplacement.Enabled = (lsvReplacements.SelectedItems.Count == 1);
        cmdDeleteCustomReplacement.Enabled = (lsvReplacements.SelectedItems.Count == 1);
    }

    private void cmdAddCustomReplacment_Click(object sender, EventArgs e)
    {
        // A new rule starts with empty texts, active and post-conversion, with every other flag
        // off. The argument order is find, replacement, active, post-conversion, match case, whole
        // word, comments, string literals, regex.
        CustomStringReplacement replacement = new CustomStringReplacement("", "", true, true, false, false, false, false, false);

        // DialogResult is read straight after construction, with no Show call in this method. The
        // rule is passed by ref so the editor can hand back a changed object. It is added as the
        // last row only on OK.
        var editForm = new frmEditCustomStringReplacement(this, ref replacement);
        if (editForm.DialogResult == DialogResult.OK)
        {
            AddReplacementItem(replacement);
            UpdateEditDeleteButtons();
            UpdateUpDownButtons();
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

    /// <summary>
    /// Shared by the Edit button and a double-click. The rule is rebuilt from the row's text by
    /// column position. On OK the same row is rewritten in place, so its position is kept.
    /// Otherwise the row is left unchanged.
    /// </summary>
    private void EditSelectedReplacement()
    {
        if (lsvReplacements.SelectedItems.Count == 1)
        {
            ListViewItem item = lsvReplacements.SelectedItems[0];
            string findText = item.SubItems[2].Text;
            string replacementText = item.SubItems[3].Text;
            bool active = (item.SubItems[0].Text == "Yes");
            bool postConversion = (item.SubItems[4].Text == PostConversion);
            bool matchCase = (item.SubItems[5].Text == "Yes");
            bool regex = (item.SubItems[1].Text == "Yes");
            bool matchWholeWord = (item.SubItems[6].Text == "Yes");
            bool matchInComments = (item.SubItems[7].Text == "Yes");
            bool matchInStringLiterals = (item.SubItems[8].Text == "Yes");

            CustomStringReplacement replacement = new CustomStringReplacement(findText, replacementText, active, postConversion, matchCase, matchWholeWord, matchInComments, matchInStringLiterals, regex);

            var editForm = new frmEditCustomStringReplacement(this, ref replacement);
            if (editForm.DialogResult == DialogResult.OK)
            {
                item.Text = replacement.Active ? "Yes" : "No"; // Active column
                item.SubItems[1].Text = (replacement.IsRegex) ? "Yes" : "No"; // Regex column
                item.SubItems[2].Text = replacement.FindText; // Find text column
                item.SubItems[3].Text = replacement.ReplacementText; // Replacement text column
                item.SubItems[4].Text = replacement.PostConversion ? PostConversion : PreConversion; // Timing column
                item.SubItems[5].Text = replacement.MatchCase ? "Yes" : "No"; // Match case column
                item.SubItems[6].Text = replacement.MatchWholeWord ? "Yes" : "No"; // Match whole word
                item.SubItems[7].Text = replacement.MatchInComments ? "Yes" : "No"; // Match in comments
                item.SubItems[8].Text = replacement.MatchInStringLiterals ? "Yes" : "No"; // Match in string literals
            }
        }
    }

    private void cmdDeleteCustomReplacement_Click(object sender, EventArgs e)
    {
        // After removal nothing is selected, so the button refresh below disables the
        // selection-based buttons.
        if (lsvReplacements.SelectedItems.Count == 1)
        {
            lsvReplacements.SelectedItems[0].Remove();
            UpdateEditDeleteButtons();
            UpdateUpDownButtons();
        }
    }

    private void lsvReplacements_SelectedIndexChanged(object sender, EventArgs e)
    {
        UpdateEditDeleteButtons();
        UpdateUpDownButtons();
    }

    private void linkCustomStringReplacements_Click(object sender, EventArgs e)
    {
        AppUI.ShowHelp("html\\hs55.htm");
    }

    private void cmdOK_Click(object sender, EventArgs e)
    {
        // Nothing is written to the settings before this point, so Cancel leaves the loaded rules
        // as they were. The list is cleared and refilled in row order, which is how Up and Down
        // moves are stored.
        CustomStringReplacementSettings.Replacements.Clear();
        for (int i = 0; i < lsvReplacements.Items.Count; i++)
        {
            ListViewItem item = lsvReplacements.Items[i];
            string findText = item.SubItems[2].Text;
            string replacementText = item.SubItems[3].Text;
            bool active = (item.SubItems[0].Text == "Yes");
            bool postConversion = (item.SubItems[4].Text == PostConversion);
            bool matchCase = (item.SubItems[5].Text == "Yes");
            bool regex = (item.SubItems[1].Text == "Yes");
            bool matchWholeWord = (item.SubItems[6].Text == "Yes");
            bool matchInComments = (item.SubItems[7].Text == "Yes");
            bool matchInStringLiterals = (item.SubItems[8].Text == "Yes");
            CustomStringReplacementSettings.Replacements.Add(new CustomStringReplacement(findText, replacementText, active, postConversion, matchCase, matchWholeWord, matchInComments, matchInStringLiterals, regex));
        }

        // Rebuilt from the freshly saved settings, so it always matches the rows that were just
        // stored.
        TorbeLio.StringReplacementsList.Clear();
        for (int i = 0; i < CustomStringReplacementSettings.Replacements.Count; i++)
        {
            // Builds the stored value as fields joined by "@": the replacement text, then the
            // lowercase "true"/"false" flags for active, post-conversion, match case, whole word,
            // comments, string literals and regex. For example, "a@b" with the flags active and
            // regex set becomes "aDorbevoTempAmpersandb@true@false@false@false@false@false@true".
            // Any "@" in the replacement text is swapped for a placeholder so it can't be read as
            // a separator. The find text becomes the key and is not escaped.
            string custStringReplSettings = CustomStringReplacementSettings.Replacements[i].ReplacementText.Replace("@", "DorbevoTempAmpersand") + "@" + CustomStringReplacementSettings.Replacements[i].Active.ToString().ToLower() + "@" + CustomStringReplacementSettings.Replacements[i].PostConversion.ToString().ToLower() + "@" + CustomStringReplacementSettings.Replacements[i].MatchCase.ToString().ToLower() + "@" + CustomStringReplacementSettings.Replacements[i].MatchWholeWord.ToString().ToLower() + "@" + CustomStringReplacementSettings.Replacements[i].MatchInComments.ToString().ToLower() + "@" + CustomStringReplacementSettings.Replacements[i].MatchInStringLiterals.ToString().ToLower() + "@" + CustomStringReplacementSettings.Replacements[i].IsRegex.ToString().ToLower();
            // The find text becomes the key of each pair.
            TorbeLio.StringReplacementsList.Add(new KeyValuePair<string, string>(CustomStringReplacementSettings.Replacements[i].FindText, custStringReplSettings));
        }

        // DialogResult is set before Close so the caller can tell OK apart from Cancel.
        DialogResult = DialogResult.OK;
        Close();
    }

    private void cmdCancel_Click(object sender, EventArgs e)
    {
        // Only cmdOK_Click writes to the settings, so closing here discards any adds, edits,
        // deletes and moves.
        Close();
    }

    private void frmCustomStringReplacements_FormClosing(object sender, FormClosingEventArgs e)
    {
        DPIManager.Unregister(this);
    }

    private void frmCustomStringReplacements_Resize(object sender, EventArgs e)
    {
        // Column widths are recalculated on every resize to fit the list view's new width.
        autoResize.ResizeColumns();
    }

    #endregion Events / Button Clicks

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The list view allows one selection, has non-clickable headers and does no sorting, so row
    /// order changes only through the Up and Down buttons. OK and Cancel are the form's Accept and
    /// Cancel buttons.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(frmCustomStringReplacements));
        cmdDown = new Button();
        cmdUp = new Button();
        cmdDeleteCustomReplacement = new Button();
        cmdAddCustomReplacment = new Button();
        cmdCancel = new Button();
        cmdOK = new Button();
        linkCustomStringReplacements = new LinkLabel();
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
        cmdDeleteCustomReplacement.Location = new Point(175, 247);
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
        cmdAddCustomReplacment.Location = new Point(13, 247);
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
        cmdCancel.Location = new Point(615, 247);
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
        cmdOK.Location = new Point(535, 247);
        cmdOK.Name = "cmdOK";
        cmdOK.Size = new Size(75, 23);
        cmdOK.TabIndex = 7;
        cmdOK.Text = "OK";
        cmdOK.UseVisualStyleBackColor = true;
        cmdOK.Click += new EventHandler(cmdOK_Click);
        //
        // linkCustomStringReplacements
        //
        linkCustomStringReplacements.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        linkCustomStringReplacements.Image = (Image)resources.GetObject("linkCustomStringReplacements.Image");
        linkCustomStringReplacements.Location = new Point(674, 10);
        linkCustomStringReplacements.Name = "linkCustomStringReplacements";
        linkCustomStringReplacements.Size = new Size(16, 16);
        linkCustomStringReplacements.TabIndex = 0;
        linkCustomStringReplacements.Click += new EventHandler(linkCustomStringReplacements_Click);
        //
        // lsvReplacements
        //
        lsvReplacements.Activation = ItemActivation.OneClick;
        lsvReplacements.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        lsvReplacements.Columns.AddRange(new ColumnHeader[] { colActive, colRegex, colFindTerm, colReplacementTerm, colTiming, colMatchCase, colMatchWholeWord, colIncludeComments, colIncludeStringLiterals });
        lsvReplacements.FullRowSelect = true;
        lsvReplacements.HeaderStyle = ColumnHeaderStyle.Nonclickable;
        lsvReplacements.HideSelection = false;
        lsvReplacements.Location = new Point(12, 33);
        lsvReplacements.MultiSelect = false;
        lsvReplacements.Name = "lsvReplacements";
        lsvReplacements.ShowItemToolTips = true;
        lsvReplacements.Size = new Size(678, 198);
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
        colRegex.Width = 50;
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
        colMatchCase.Width = 70;
        //
        // colMatchWholeWord
        //
        colMatchWholeWord.Text = "Match Whole Word";
        colMatchWholeWord.TextAlign = HorizontalAlignment.Center;
        colMatchWholeWord.Width = 105;
        //
        // colIncludeComments
        //
        colIncludeComments.Text = "Include Comments";
        colIncludeComments.TextAlign = HorizontalAlignment.Center;
        colIncludeComments.Width = 105;
        //
        // colIncludeStringLiterals
        //
        colIncludeStringLiterals.Text = "Include String Literals";
        colIncludeStringLiterals.TextAlign = HorizontalAlignment.Center;
        colIncludeStringLiterals.Width = 115;
        //
        // cmdEditCustomReplacement
        //
        cmdEditCustomReplacement.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        cmdEditCustomReplacement.Location = new Point(94, 247);
        cmdEditCustomReplacement.Name = "cmdEditCustomReplacement";
        cmdEditCustomReplacement.Size = new Size(75, 23);
        cmdEditCustomReplacement.TabIndex = 3;
        cmdEditCustomReplacement.Tag = "3";
        cmdEditCustomReplacement.Text = "&Edit...";
        cmdEditCustomReplacement.UseVisualStyleBackColor = true;
        cmdEditCustomReplacement.Click += new EventHandler(cmdEditCustomReplacement_Click);
        //
        // frmCustomStringReplacements
        //
        AcceptButton = cmdOK;
        this.AutoScaleMode = AutoScaleMode.None;
        this.BackColor = SystemColors.Control;
        CancelButton = cmdCancel;
        ClientSize = new Size(702, 279);
        this.Controls.Add(cmdEditCustomReplacement);
        this.Controls.Add(lsvReplacements);
        this.Controls.Add(linkCustomStringReplacements);
        this.Controls.Add(cmdCancel);
        this.Controls.Add(cmdOK);
        this.Controls.Add(cmdDown);
        this.Controls.Add(cmdUp);
        this.Controls.Add(cmdDeleteCustomReplacement);
        this.Controls.Add(cmdAddCustomReplacment);
        MinimizeBox = false;
        this.MinimumSize = new Size(619, 278);
        this.Name = "frmCustomStringReplacements";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Custom String Replacements";
        FormClosing += new FormClosingEventHandler(frmCustomStringReplacements_FormClosing);
        this.Resize += new EventHandler(frmCustomStringReplacements_Resize);
        this.ResumeLayout(false);
    }
}
