/*
 * Shows an original source file and its converted counterpart side by side in two read-only,
 * syntax-highlighted panes, chosen from a drop-down of original file paths. The two path lists are
 * parallel: picking index i loads original i and converted i. Each pane has its own context menu
 * for find, find again and font, and each keeps its own remembered search term and options so Find
 * Again can repeat the last search. Fonts chosen here are saved as options and read back when the
 * form loads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

internal class frmCompare : Form
{
    /// <summary>
    /// Paths listed in cboFiles, in the same order as the drop-down items, so a selected index maps
    /// straight into this list.
    /// </summary>
    private List<string> originalFiles = new List<string>();
    /// <summary>
    /// Converted paths matched to originalFiles by index; a converted path may point to a file that
    /// does not exist.
    /// </summary>
    private List<string> convertedFiles = new List<string>();
    /// <summary>
    /// Set once the form has been shown, so resize handling ignores the resize events raised while
    /// the form is first laid out.
    /// </summary>
    private bool isShown;
    private bool originalOption;
    private bool convertedOption;
    private Panel panel1;
    private Label label1;
    private ComboBox cboFiles;
    private RichTextBox txtOriginal;
    private RichTextBox txtConverted;
    private IContainer components;
    private Label label2;
    private Label lblConverted;
    private ContextMenuStrip ctxSourceMenu;
    private ToolStripMenuItem mnuSourceFind;
    private ToolStripMenuItem mnuSourceFindAgain;
    private ContextMenuStrip ctxTargetMenu;
    private ToolStripMenuItem mnuTargetFind;
    private ToolStripMenuItem mnuTargetFindAgain;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItem mnuOriginalCodeFont;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripMenuItem mnuConvertedCodeFont;
    private Splitter splVertical;
    private const string OriginalFontFamilyKey = "Original code font family name";
    private const string OriginalFontStyleKey = "Original code font style";
    private const string OriginalFontSizeKey = "Original code font size";
    private const string ConvertedFontFamilyKey = "Converted code font family name";
    private const string ConvertedFontStyleKey = "Converted code font style";
    private const string ConvertedFontSizeKey = "Converted code font size";
    /// <summary>
    /// Last search for the converted pane; an empty term keeps its Find Again item disabled and
    /// prefills the find dialog with nothing.
    /// </summary>
    private string convertedFindTerm = "";
    private bool convertedMatchCase;
    private bool convertedWholeWord;
    /// <summary>
    /// Last search for the original pane, kept apart from the converted pane's search.
    /// </summary>
    private string originalFindTerm = "";
    private bool originalMatchCase;
    private bool originalWholeWord;

    /// <summary>
    /// ShowDialog runs at the end, so the constructor blocks until the user closes the form and the
    /// caller gets control back only afterwards.
    /// </summary>
    internal frmCompare(Form owner, List<string> originalFileList, List<string> convertedFileList, bool originalCodeOption, bool convertedCodeOption)
    {
        InitializeComponent();
        originalFiles = originalFileList;
        convertedFiles = convertedFileList;
        originalOption = originalCodeOption;
        convertedOption = convertedCodeOption;
        for (var c = 0; c < originalFileList.Count; c++)
            cboFiles.Items.Add(originalFileList[c]);
        // Find items stay disabled until a file is loaded, since there is no text to search yet.
        mnuSourceFind.Enabled = false;
        mnuSourceFindAgain.Enabled = false;
        mnuTargetFind.Enabled = false;
        mnuTargetFindAgain.Enabled = false;
        ShowDialog(owner);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new Container();
        panel1 = new Panel();
        lblConverted = new Label();
        label2 = new Label();
        label1 = new Label();
        cboFiles = new ComboBox();
        txtOriginal = new RichTextBox();
        ctxSourceMenu = new ContextMenuStrip(components);
        mnuSourceFind = new ToolStripMenuItem();
        mnuSourceFindAgain = new ToolStripMenuItem();
        toolStripSeparator1 = new ToolStripSeparator();
        mnuOriginalCodeFont = new ToolStripMenuItem();
        splVertical = new Splitter();
        txtConverted = new RichTextBox();
        ctxTargetMenu = new ContextMenuStrip(components);
        mnuTargetFind = new ToolStripMenuItem();
        mnuTargetFindAgain = new ToolStripMenuItem();
        toolStripSeparator2 = new ToolStripSeparator();
        mnuConvertedCodeFont = new ToolStripMenuItem();
        panel1.SuspendLayout();
        ctxSourceMenu.SuspendLayout();
        ctxTargetMenu.SuspendLayout();
        this.SuspendLayout();
        panel1.Controls.Add(lblConverted);
        panel1.Controls.Add(label2);
        panel1.Controls.Add(label1);
        panel1.Controls.Add(cboFiles);
        panel1.Dock = DockStyle.Top;
        panel1.Location = new Point(0, 0);
        panel1.Name = "panel1";
        panel1.Size = new Size(732, 70);
        panel1.TabIndex = 42;
        lblConverted.Location = new Point(364, 47);
        lblConverted.Name = "lblConverted";
        lblConverted.Size = new Size(165, 17);
        lblConverted.TabIndex = 4;
        lblConverted.Text = "&Converted code:";
        label2.Location = new Point(8, 47);
        label2.Name = "label2";
        label2.Size = new Size(127, 17);
        label2.TabIndex = 2;
        label2.Text = "&Original code:";
        label1.Location = new Point(8, 12);
        label1.Name = "label1";
        label1.Size = new Size(155, 17);
        label1.TabIndex = 0;
        label1.Text = "Original &files:";
        cboFiles.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        cboFiles.DropDownStyle = ComboBoxStyle.DropDownList;
        cboFiles.DropDownWidth = 551;
        cboFiles.Location = new Point(169, 10);
        cboFiles.Name = "cboFiles";
        cboFiles.RightToLeft = RightToLeft.No;
        cboFiles.Size = new Size(551, 24);
        cboFiles.TabIndex = 1;
        cboFiles.SelectedIndexChanged += cboFiles_SelectedIndexChanged;
        txtOriginal.BackColor = Color.White;
        txtOriginal.ContextMenuStrip = ctxSourceMenu;
        txtOriginal.DetectUrls = false;
        txtOriginal.Dock = DockStyle.Left;
        txtOriginal.Font = new Font("Consolas", 10.2F, FontStyle.Regular, GraphicsUnit.Point, 0);
        txtOriginal.HideSelection = false;
        txtOriginal.Location = new Point(0, 70);
        txtOriginal.MaxLength = 2000000;
        txtOriginal.Name = "txtOriginal";
        txtOriginal.ReadOnly = true;
        txtOriginal.Size = new Size(356, 403);
        txtOriginal.TabIndex = 3;
        txtOriginal.Text = "";
        txtOriginal.WordWrap = false;
        ctxSourceMenu.ImageScalingSize = new Size(20, 20);
        ctxSourceMenu.Items.AddRange(new ToolStripItem[] { mnuSourceFind, mnuSourceFindAgain, toolStripSeparator1, mnuOriginalCodeFont });
        ctxSourceMenu.Name = "ctxSourceMenu";
        ctxSourceMenu.Size = new Size(174, 82);
        mnuSourceFind.Name = "mnuSourceFind";
        mnuSourceFind.ShortcutKeys = Keys.F | Keys.Control;
        mnuSourceFind.Size = new Size(173, 24);
        mnuSourceFind.Text = "&Find...";
        mnuSourceFind.Click += mnuSourceFind_Click;
        mnuSourceFindAgain.Name = "mnuSourceFindAgain";
        mnuSourceFindAgain.ShortcutKeys = Keys.F3;
        mnuSourceFindAgain.Size = new Size(173, 24);
        mnuSourceFindAgain.Text = "Find Again";
        mnuSourceFindAgain.Click += mnuSourceFindAgain_Click;
        toolStripSeparator1.Name = "toolStripSeparator1";
        toolStripSeparator1.Size = new Size(170, 6);
        mnuOriginalCodeFont.Name = "mnuOriginalCodeFont";
        mnuOriginalCodeFont.ShortcutKeys = Keys.O | Keys.Control;
        mnuOriginalCodeFont.Size = new Size(173, 24);
        mnuOriginalCodeFont.Text = "F&ont...";
        mnuOriginalCodeFont.Click += mnuOriginalCodeFont_Click;
        splVertical.Location = new Point(356, 70);
        splVertical.Name = "splVertical";
        splVertical.Size = new Size(3, 403);
        splVertical.TabIndex = 46;
        splVertical.TabStop = false;
        splVertical.SplitterMoved += splVertical_SplitterMoved;
        txtConverted.BackColor = Color.White;
        txtConverted.ContextMenuStrip = ctxTargetMenu;
        txtConverted.DetectUrls = false;
        txtConverted.Dock = DockStyle.Fill;
        txtConverted.Font = new Font("Consolas", 10.2F, FontStyle.Regular, GraphicsUnit.Point, 0);
        txtConverted.HideSelection = false;
        txtConverted.Location = new Point(359, 70);
        txtConverted.MaxLength = 2000000;
        txtConverted.Name = "txtConverted";
        txtConverted.ReadOnly = true;
        txtConverted.Size = new Size(373, 403);
        txtConverted.TabIndex = 5;
        txtConverted.Text = "";
        txtConverted.WordWrap = false;
        ctxTargetMenu.ImageScalingSize = new Size(20, 20);
        ctxTargetMenu.Items.AddRange(new ToolStripItem[] { mnuTargetFind, mnuTargetFindAgain, toolStripSeparator2, mnuConvertedCodeFont });
        ctxTargetMenu.Name = "ctxTargetMenu";
        ctxTargetMenu.Size = new Size(174, 82);
        mnuTargetFind.Name = "mnuTargetFind";
        mnuTargetFind.ShortcutKeys = Keys.F | Keys.Control;
        mnuTargetFind.Size = new Size(173, 24);
        mnuTargetFind.Text = "&Find...";
        mnuTargetFind.Click += mnuTargetFind_Click;
        mnuTargetFindAgain.Name = "mnuTargetFindAgain";
        mnuTargetFindAgain.ShortcutKeys = Keys.F3;
        mnuTargetFindAgain.Size = new Size(173, 24);
        mnuTargetFindAgain.Text = "Find Again";
        mnuTargetFindAgain.Click += mnuTargetFindAgain_Click;
        toolStripSeparator2.Name = "toolStripSeparator2";
        toolStripSeparator2.Size = new Size(170, 6);
        mnuConvertedCodeFont.Name = "mnuConvertedCodeFont";
        mnuConvertedCodeFont.ShortcutKeys = Keys.O | Keys.Control;
        mnuConvertedCodeFont.Size = new Size(173, 24);
        mnuConvertedCodeFont.Text = "F&ont...";
        mnuConvertedCodeFont.Click += mnuConvertedCodeFont_Click;
        AutoScaleDimensions = new SizeF(96F, 96F);
        AutoScaleMode = AutoScaleMode.Dpi;
        BackColor = SystemColors.Control;
        ClientSize = new Size(732, 473);
        Controls.Add(txtConverted);
        Controls.Add(splVertical);
        Controls.Add(txtOriginal);
        Controls.Add(panel1);
        MinimizeBox = false;
        MinimumSize = new Size(750, 520);
        Name = "frmCompare";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Compare Code Files";
        Load += frmCompare_Load;
        Shown += frmCompare_Shown;
        Resize += frmCompare_Resize;
        panel1.ResumeLayout(false);
        ctxSourceMenu.ResumeLayout(false);
        ctxTargetMenu.ResumeLayout(false);
        ResumeLayout(false);
    }

    /// <summary>
    /// Saved fonts replace the designer's Consolas font only when a saved font is returned;
    /// otherwise the default is kept.
    /// </summary>
    private void frmCompare_Load(object sender, EventArgs e)
    {
        var originalFont = AppUI.GetSavedFont(OriginalFontFamilyKey, OriginalFontStyleKey, OriginalFontSizeKey);
        if (originalFont != null)
            txtOriginal.Font = originalFont;
        var font2 = AppUI.GetSavedFont(ConvertedFontFamilyKey, "Converted code font style", ConvertedFontSizeKey);
        if (font2 != null)
            txtConverted.Font = font2;
    }

    private void frmCompare_Shown(object sender, EventArgs e)
    {
        isShown = true;
    }

    /// <summary>
    /// A new font is applied, saved under the three original-font keys, and the current text is run
    /// through highlighting again with the "'" comment marker used for the original code.
    /// </summary>
    private void mnuOriginalCodeFont_Click(object sender, EventArgs e)
    {
        var selectedFont = AppUI.FontSelected(txtOriginal.Font, this);
        if (selectedFont != null && selectedFont != txtOriginal.Font)
        {
            txtOriginal.Font = selectedFont;
            TorbeLio.SetOptionValue(OriginalFontFamilyKey, selectedFont.FontFamily.Name);
            TorbeLio.SetOptionValue(OriginalFontStyleKey, selectedFont.Style.ToString());
            TorbeLio.SetOptionValue(OriginalFontSizeKey, selectedFont.Size.ToString());
            // Empty text skips highlighting, which is the case before any file has been picked.
            if (txtOriginal.Text.Length > 0)
            {
                SyntaxHighlighter.SetText(txtOriginal, txtOriginal.Text, Copyright_LorriVik.C_Sharp_Keywords.VisualBasicKeywords, Copyright_LorriVik.C_Sharp_Keywords.OriginalCodeDirectives, "'", originalOption, App.SourceLanguageDescription);
            }
        }
    }

    /// <summary>
    /// Same as the original-font handler, but for the converted pane with its own keys, keyword
    /// lists and the "//" comment marker.
    /// </summary>
    private void mnuConvertedCodeFont_Click(object sender, EventArgs e)
    {
        var selectedFont = AppUI.FontSelected(txtConverted.Font, this);
        if (selectedFont != null && selectedFont != txtConverted.Font)
        {
            txtConverted.Font = selectedFont;
            TorbeLio.SetOptionValue(ConvertedFontFamilyKey, selectedFont.FontFamily.Name);
            TorbeLio.SetOptionValue(ConvertedFontStyleKey, selectedFont.Style.ToString());
            TorbeLio.SetOptionValue(ConvertedFontSizeKey, selectedFont.Size.ToString());
            if (txtConverted.Text.Length > 0)
            {
                SyntaxHighlighter.SetText(txtConverted, txtConverted.Text, Copyright_LorriVik.C_Sharp_Keywords.ConvertedCodeKeywords, Copyright_LorriVik.C_Sharp_Keywords.ConvertedCodeDirectives, "//", convertedOption, App.TargetLanguageDescription);
            }
        }
    }

    /// <summary>
    /// Loads the selected pair into both panes under a busy cursor; the finally block removes the
    /// cursor even if reading or highlighting throws.
    /// </summary>
    private void cboFiles_SelectedIndexChanged(object sender, EventArgs e)
    {
        BusyCursor.Add();
        try
        {
            FileUtility.ReadTextFile(originalFiles[cboFiles.SelectedIndex], out var originalCode);
            SyntaxHighlighter.SetText(txtOriginal, originalCode, Copyright_LorriVik.C_Sharp_Keywords.VisualBasicKeywords, Copyright_LorriVik.C_Sharp_Keywords.OriginalCodeDirectives, "'", originalOption, App.SourceLanguageDescription);
            // A missing converted file only raises a message: the converted pane and its menu
            // items keep whatever they held before.
            if (File.Exists(convertedFiles[cboFiles.SelectedIndex]))
            {
                FileUtility.ReadTextFile(convertedFiles[cboFiles.SelectedIndex], out var convertedCode);
                SyntaxHighlighter.SetText(txtConverted, convertedCode, Copyright_LorriVik.C_Sharp_Keywords.ConvertedCodeKeywords, Copyright_LorriVik.C_Sharp_Keywords.ConvertedCodeDirectives, "//", convertedOption, App.TargetLanguageDescription);
                mnuTargetFind.Enabled = true;
                // Find Again is enabled only if a term from an earlier search is still remembered,
                // e.g. after switching files.
                mnuTargetFindAgain.Enabled = convertedFindTerm.Length > 0;
            }
            else
            {
                AppUI.DisplayMessageBox(this, "The file " + convertedFiles[cboFiles.SelectedIndex] + " was not found.");
            }
            mnuSourceFind.Enabled = true;
            mnuSourceFindAgain.Enabled = originalFindTerm.Length > 0;
        }
        finally
        {
            BusyCursor.Remove();
        }
    }

    /// <summary>
    /// Resets the split to half the form's outer width, e.g. a width of 750 gives the original pane
    /// 375 pixels.
    /// </summary>
    private void frmCompare_Resize(object sender, EventArgs e)
    {
        if (isShown)
        {
            txtOriginal.Width = Width / 2;
            PositionConvertedLabel();
        }
    }

    private void splVertical_SplitterMoved(object sender, SplitterEventArgs e)
    {
        PositionConvertedLabel();
    }

    /// <summary>
    /// The splitter sits just right of the left-docked original pane, so the label follows it; with
    /// the splitter at 356 the label lands at 364, as in the designer layout.
    /// </summary>
    private void PositionConvertedLabel()
    {
        lblConverted.Left = splVertical.Left + 8;
    }

    /// <summary>
    /// Stores the search so Find Again can repeat it, maps the two flags onto RichTextBoxFinds,
    /// then searches forward from just past the caret and wraps to the start if nothing is found.
    /// </summary>
    internal void FindInConvertedCode(string term, bool matchCase, bool wholeWord)
    {
        convertedFindTerm = term;
        convertedMatchCase = matchCase;
        convertedWholeWord = wholeWord;
        RichTextBoxFinds type;
        if (matchCase && wholeWord != false)
            type = RichTextBoxFinds.WholeWord | RichTextBoxFinds.MatchCase;
        else if (matchCase)
            type = RichTextBoxFinds.MatchCase;
        else if (wholeWord)
            type = RichTextBoxFinds.WholeWord;
        else
            type = RichTextBoxFinds.None;
        var num = -1;
        // Starting one past SelectionStart steps over the current match so repeated searches
        // advance; with text of length 10 and the caret at 9, 10 < 10 fails and the search goes
        // straight to the wrap from 0.
        if (txtConverted.SelectionStart + 1 < txtConverted.Text.Length)
        {
            num = txtConverted.Find(term, txtConverted.SelectionStart + 1, type);
        }
        if (num == -1)
        {
            num = txtConverted.Find(term, 0, type);
            // A message appears only when the wrap search from the start also fails, so a term
            // found only earlier in the text is selected without warning.
            if (num == -1)
            {
                AppUI.DisplayMessageBox(this, "The term \"" + term + "\" was not found.");
            }
        }
        // Mono's RichTextBox.Find returns the match without selecting it, so the match is
        // selected here, as Find does on .NET.
        if (num > -1)
            txtConverted.Select(num, term.Length);
        mnuTargetFindAgain.Enabled = convertedFindTerm.Length > 0;
    }

    private void mnuTargetFind_Click(object sender, EventArgs e)
    {
        ShowConvertedFind();
    }

    /// <summary>
    /// Opens the find dialog modally, prefilled with the last converted search and given
    /// FindInConvertedCode as the search to run.
    /// </summary>
    private void ShowConvertedFind()
    {
        var findDialog = new FindForm("Find in Converted Code", convertedFindTerm, convertedMatchCase, convertedWholeWord, FindInConvertedCode);
        findDialog.ShowDialog(this);
    }

    /// <summary>
    /// Guarded by the term length so Find Again does nothing before a first search.
    /// </summary>
    private void mnuTargetFindAgain_Click(object sender, EventArgs e)
    {
        if (convertedFindTerm.Length > 0)
        {
            FindInConvertedCode(convertedFindTerm, convertedMatchCase, convertedWholeWord);
        }
    }

    /// <summary>
    /// Same forward search with wrap as FindInConvertedCode, but on the original pane and its own
    /// remembered search.
    /// </summary>
    internal void FindInOriginalCode(string term, bool matchCase, bool wholeWord)
    {
        originalFindTerm = term;
        originalMatchCase = matchCase;
        originalWholeWord = wholeWord;
        RichTextBoxFinds type;
        if (matchCase && wholeWord != false)
            type = RichTextBoxFinds.WholeWord | RichTextBoxFinds.MatchCase;
        else if (matchCase)
            type = RichTextBoxFinds.MatchCase;
        else if (wholeWord)
            type = RichTextBoxFinds.WholeWord;
        else
            type = RichTextBoxFinds.None;
        var num = -1;
        // Stepping past the caret lets each Find Again move to the next match instead of finding
        // the selected one again.
        if (txtOriginal.SelectionStart + 1 < txtOriginal.Text.Length)
        {
            num = txtOriginal.Find(term, txtOriginal.SelectionStart + 1, type);
        }
        if (num == -1)
        {
            num = txtOriginal.Find(term, 0, type);
            if (num == -1)
            {
                AppUI.DisplayMessageBox(this, "The term \"" + term + "\" was not found.");
            }
        }
        // Mono's RichTextBox.Find returns the match without selecting it, so the match is
        // selected here, as Find does on .NET.
        if (num > -1)
            txtOriginal.Select(num, term.Length);
        mnuSourceFindAgain.Enabled = originalFindTerm.Length > 0;
    }

    private void mnuSourceFind_Click(object sender, EventArgs e)
    {
        ShowOriginalFind();
    }

    /// <summary>
    /// Opens the find dialog prefilled with the original pane's last search and given
    /// FindInOriginalCode as its search.
    /// </summary>
    private void ShowOriginalFind()
    {
        var findDialog = new FindForm("Find in Original Code", originalFindTerm, originalMatchCase, originalWholeWord, FindInOriginalCode);
        findDialog.ShowDialog(this);
    }

    /// <summary>
    /// Does nothing until a non-empty term has been searched for at least once.
    /// </summary>
    private void mnuSourceFindAgain_Click(object sender, EventArgs e)
    {
        if (originalFindTerm.Length > 0)
        {
            FindInOriginalCode(originalFindTerm, originalMatchCase, originalWholeWord);
        }
    }
}
