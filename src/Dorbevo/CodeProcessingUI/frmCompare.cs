/*
 * Shows a modal window that puts each original code file beside its converted counterpart in two
 * read-only rich text boxes. The constructor fills the drop-down with the source paths and then
 * blocks in ShowDialog. Picking an entry loads the file at the same index from both path lists, so
 * the two lists are paired by position. Each pane has its own Find and Find Again items with
 * separate saved search state, and the find dialog calls back into TargetFind or SourceFind.
 * Resizing the form or dragging the vertical splitter keeps the converted-code label lined up with
 * the right pane.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Dorbevo.CodeProcessing;

namespace Dorbevo.CodeProcessingUI
{
    internal class frmCompare : System.Windows.Forms.Form
    {
        /// <summary>
        /// The constructor replaces both lists with the caller's lists, so these initial empty
        /// lists are never read.
        /// </summary>
        private List<string> _sourceFiles = new List<string>();
        private List<string> _targetFiles = new List<string>();

        /// <summary>
        /// Passed as the last argument of AppUI.SetRichTextBox when the matching pane is loaded.
        /// </summary>
        private bool _loadSourceAsHtml;
        private bool _loadTargetAsHtml;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox _cboFiles;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.RichTextBox _txtOriginal;
        private System.Windows.Forms.RichTextBox _txtConverted;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblConverted;
        private System.Windows.Forms.ContextMenuStrip _ctxSourceMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuSourceFind;
        private System.Windows.Forms.ToolStripMenuItem mnuSourceFindAgain;
        private System.Windows.Forms.ContextMenuStrip _ctxTargetMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuTargetFind;
        private System.Windows.Forms.ToolStripMenuItem mnuTargetFindAgain;
        private System.Windows.Forms.Splitter splVertical;

        /// <summary>
        /// The call does not return until the user closes the window. The combo box index is used
        /// for both lists, so targetFiles needs at least as many entries as sourceFiles or choosing
        /// a later entry throws.
        /// </summary>
        internal frmCompare(Form parent, List<string> sourceFiles, List<string> targetFiles, bool loadSourceAsHtml, bool loadTargetAsHtml)
        {
            InitializeComponent();

            _sourceFiles = sourceFiles;
            _targetFiles = targetFiles;
            _loadSourceAsHtml = loadSourceAsHtml;
            _loadTargetAsHtml = loadTargetAsHtml;

            // Only source paths are listed, and item i stands for the pair sourceFiles[i] and
            // targetFiles[i].
            for (int i = 0; i < sourceFiles.Count; i++)
            {
                _cboFiles.Items.Add(sourceFiles[i]);
            }

            // Searching is off until a file is loaded, because both panes start empty.
            mnuSourceFind.Enabled = false;
            mnuSourceFindAgain.Enabled = false;
            mnuTargetFind.Enabled = false;
            mnuTargetFindAgain.Enabled = false;

            // This comes last so the lists, combo items and menu states are all set before the
            // window appears and blocks.
            ShowDialog(parent);
        }

        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCompare));
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblConverted = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this._cboFiles = new System.Windows.Forms.ComboBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this._txtOriginal = new System.Windows.Forms.RichTextBox();
            this._ctxSourceMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuSourceFind = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSourceFindAgain = new System.Windows.Forms.ToolStripMenuItem();
            this.splVertical = new System.Windows.Forms.Splitter();
            this._txtConverted = new System.Windows.Forms.RichTextBox();
            this._ctxTargetMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuTargetFind = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTargetFindAgain = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this._ctxSourceMenu.SuspendLayout();
            this._ctxTargetMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblConverted);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this._cboFiles);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(716, 52);
            this.panel1.TabIndex = 42;
            // 
            // lblConverted
            // 
            this.lblConverted.Location = new System.Drawing.Point(364, 36);
            this.lblConverted.Name = "lblConverted";
            this.lblConverted.Size = new System.Drawing.Size(165, 16);
            this.lblConverted.TabIndex = 45;
            this.lblConverted.Text = "Converted code:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(127, 16);
            this.label2.TabIndex = 44;
            this.label2.Text = "Original code:";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(93, 16);
            this.label1.TabIndex = 43;
            this.label1.Text = "Original files:";
            // 
            // _cboFiles
            // 
            this._cboFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this._cboFiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cboFiles.DropDownWidth = 1200;
            this._cboFiles.Location = new System.Drawing.Point(104, 8);
            this._cboFiles.Name = "cboFiles";
            this._cboFiles.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._cboFiles.Size = new System.Drawing.Size(604, 21);
            this._cboFiles.TabIndex = 42;
            this._cboFiles.SelectedIndexChanged += new System.EventHandler(this.cboFiles_SelectedIndexChanged);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Enabled = false;
            this.splitter1.Location = new System.Drawing.Point(0, 52);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(716, 3);
            this.splitter1.TabIndex = 44;
            this.splitter1.TabStop = false;
            // 
            // _txtOriginal
            // 
            this._txtOriginal.BackColor = System.Drawing.Color.White;
            this._txtOriginal.ContextMenuStrip = this._ctxSourceMenu;
            this._txtOriginal.DetectUrls = false;
            this._txtOriginal.Dock = System.Windows.Forms.DockStyle.Left;
            this._txtOriginal.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtOriginal.HideSelection = false;
            this._txtOriginal.Location = new System.Drawing.Point(0, 55);
            this._txtOriginal.MaxLength = 2000000;
            this._txtOriginal.Name = "txtOriginal";
            this._txtOriginal.ReadOnly = true;
            this._txtOriginal.Size = new System.Drawing.Size(356, 391);
            this._txtOriginal.TabIndex = 45;
            this._txtOriginal.Text = "";
            this._txtOriginal.WordWrap = false;
            // 
            // _ctxSourceMenu
            // 
            this._ctxSourceMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSourceFind,
            this.mnuSourceFindAgain});
            this._ctxSourceMenu.Name = "ctxSourceMenu";
            this._ctxSourceMenu.Size = new System.Drawing.Size(151, 48);
            // 
            // mnuSourceFind
            // 
            this.mnuSourceFind.Name = "mnuSourceFind";
            this.mnuSourceFind.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.mnuSourceFind.Size = new System.Drawing.Size(150, 22);
            this.mnuSourceFind.Text = "&Find...";
            this.mnuSourceFind.Click += new System.EventHandler(this.mnuSourceFind_Click);
            // 
            // mnuSourceFindAgain
            // 
            this.mnuSourceFindAgain.Name = "mnuSourceFindAgain";
            this.mnuSourceFindAgain.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.mnuSourceFindAgain.Size = new System.Drawing.Size(150, 22);
            this.mnuSourceFindAgain.Text = "Find Again";
            this.mnuSourceFindAgain.Click += new System.EventHandler(this.mnuSourceFindAgain_Click);
            // 
            // splVertical
            // 
            this.splVertical.Location = new System.Drawing.Point(356, 55);
            this.splVertical.Name = "splVertical";
            this.splVertical.Size = new System.Drawing.Size(3, 391);
            this.splVertical.TabIndex = 46;
            this.splVertical.TabStop = false;
            this.splVertical.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.txtConversion_Resize);
            // 
            // _txtConverted
            // 
            this._txtConverted.BackColor = System.Drawing.Color.White;
            this._txtConverted.ContextMenuStrip = this._ctxTargetMenu;
            this._txtConverted.DetectUrls = false;
            this._txtConverted.Dock = System.Windows.Forms.DockStyle.Fill;
            this._txtConverted.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtConverted.HideSelection = false;
            this._txtConverted.Location = new System.Drawing.Point(359, 55);
            this._txtConverted.MaxLength = 2000000;
            this._txtConverted.Name = "txtConverted";
            this._txtConverted.ReadOnly = true;
            this._txtConverted.Size = new System.Drawing.Size(357, 391);
            this._txtConverted.TabIndex = 47;
            this._txtConverted.Text = "";
            this._txtConverted.WordWrap = false;
            // 
            // _ctxTargetMenu
            // 
            this._ctxTargetMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuTargetFind,
            this.mnuTargetFindAgain});
            this._ctxTargetMenu.Name = "ctxTargetMenu";
            this._ctxTargetMenu.Size = new System.Drawing.Size(151, 48);
            // 
            // mnuTargetFind
            // 
            this.mnuTargetFind.Name = "mnuTargetFind";
            this.mnuTargetFind.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.mnuTargetFind.Size = new System.Drawing.Size(150, 22);
            this.mnuTargetFind.Text = "&Find...";
            this.mnuTargetFind.Click += new System.EventHandler(this.mnuTargetFind_Click);
            // 
            // mnuTargetFindAgain
            // 
            this.mnuTargetFindAgain.Name = "mnuTargetFindAgain";
            this.mnuTargetFindAgain.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.mnuTargetFindAgain.Size = new System.Drawing.Size(150, 22);
            this.mnuTargetFindAgain.Text = "Find Again";
            this.mnuTargetFindAgain.Click += new System.EventHandler(this.mnuTargetFindAgain_Click);
            // 
            // frmCompare
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(716, 446);
            this.Controls.Add(this._txtConverted);
            this.Controls.Add(this.splVertical);
            this.Controls.Add(this._txtOriginal);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 300);
            this.Name = "frmCompare";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Compare Code Files";
            this.Resize += new System.EventHandler(this.frmCompare_Resize);
            this.panel1.ResumeLayout(false);
            this._ctxSourceMenu.ResumeLayout(false);
            this._ctxTargetMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void cboFiles_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The matching Remove is in the finally block, so it runs even if reading or
            // displaying a file throws.
            InstantInterlock.Add();
            try
            {
                string sourceCode;
                AppUtility.GetDataFromFile(_sourceFiles[_cboFiles.SelectedIndex], out sourceCode);
                AppUI.SetRichTextBox(_txtOriginal, sourceCode, Parameters.BackgroundColorOriginal, Parameters.DataColorOriginal, "'", _loadSourceAsHtml);

                // If the converted file is missing, a message is shown and the right pane keeps
                // whatever it already held.
                if (File.Exists(_targetFiles[_cboFiles.SelectedIndex]))
                {
                    string targetCode;
                    AppUtility.GetDataFromFile(_targetFiles[_cboFiles.SelectedIndex], out targetCode);
                    AppUI.SetRichTextBox(_txtConverted, targetCode, Parameters.BackgroundColorConversion, Parameters.DataColorConversion, "//", _loadTargetAsHtml);

                    mnuTargetFind.Enabled = true;
                    // The last search term is kept when the user switches files, so Find Again can
                    // run at once on the new file.
                    mnuTargetFindAgain.Enabled = _findTerm.Length > 0;
                }
                else
                {
                    AppUI.DisplayMessageBox(this, "The file " + _targetFiles[_cboFiles.SelectedIndex] + " was not found.");
                }

                // The source pane's search items are enabled whether or not the converted file
                // existed.
                mnuSourceFind.Enabled = true;
                mnuSourceFindAgain.Enabled = _findTermOriginal.Length > 0;
            }
            finally
            {
                InstantInterlock.Remove();
            }
        }

        private void frmCompare_Resize(object sender, System.EventArgs e)
        {
            // Keeps the left pane at half the form's outer width, so a 732 pixel wide form gives a
            // 366 pixel original pane.
            _txtOriginal.Width = this.Width / 2;
            PositionLabels();
        }

        private void txtConversion_Resize(object sender, System.Windows.Forms.SplitterEventArgs e)
        {
            PositionLabels();
        }

        private void PositionLabels()
        {
            // The converted pane fills the space right of the splitter, so this keeps the label 8
            // pixels inside that pane's left edge.
            lblConverted.Left = splVertical.Left + 8;
        }

        /// <summary>
        /// Search settings for the converted pane, kept between uses of the dialog and reused by
        /// Find Again.
        /// </summary>
        private string _findTerm = "";
        private bool _matchCase;
        private bool _matchWholeWord;

        /// <summary>
        /// Called by the find dialog through a delegate and by Find Again. It searches from one
        /// character after the current selection start, so repeated calls move past the current
        /// match, and it wraps to the start when nothing is found further on. Example: in "a b a",
        /// searching "a" with the caret at 0 searches from 1 and finds 4; the next call skips the
        /// forward search because 5 is not less than 5, then finds 0 again.
        /// </summary>
        internal void TargetFind(string findTerm, bool matchCase, bool matchWholeWord)
        {
            _findTerm = findTerm;
            _matchCase = matchCase;
            _matchWholeWord = matchWholeWord;

            RichTextBoxFinds options;

            // Turns the two flags into RichTextBoxFinds options; "matchWholeWord != false" is the
            // same as matchWholeWord.
            if (matchCase && matchWholeWord != false)
            {
                options = RichTextBoxFinds.MatchCase | RichTextBoxFinds.WholeWord;
            }
            else if (matchCase)
            {
                options = RichTextBoxFinds.MatchCase;
            }
            else if (matchWholeWord)
            {
                options = RichTextBoxFinds.WholeWord;
            }
            else
            {
                options = RichTextBoxFinds.None;
            }

            int foundAt = -1;

            // When the caret is at or next to the end of the text, the forward search is skipped
            // and only the search from the start runs.
            if (_txtConverted.SelectionStart + 1 < _txtConverted.Text.Length)
            {
                // A successful Find selects the match, which moves SelectionStart and so sets
                // where the next call begins.
                foundAt = _txtConverted.Find(findTerm, _txtConverted.SelectionStart + 1, options);
            }

            if (foundAt == -1)
            {
                // The message appears only when the term is not found anywhere in the pane.
                foundAt = _txtConverted.Find(findTerm, 0, options);
                if (foundAt == -1)
                {
                    AppUI.DisplayMessageBox(this, "The term \"" + findTerm + "\" was not found.");
                }
            }

            // Enables F3 after the first search of the session.
            mnuTargetFindAgain.Enabled = _findTerm.Length > 0;
        }

        private void mnuTargetFind_Click(object sender, System.EventArgs e)
        {
            DisplayTargetFindDialog();
        }

        private void DisplayTargetFindDialog()
        {
            // Prefills the dialog with the saved term and flags and passes TargetFind as the
            // callback, so each search from the dialog updates the saved state.
            frmFindConvertedCode dialogFind = new frmFindConvertedCode("Find in Converted Code", _findTerm, _matchCase, _matchWholeWord, new UiServices.FindEventHandler(TargetFind));
            dialogFind.ShowDialog(this);
        }

        private void mnuTargetFindAgain_Click(object sender, System.EventArgs e)
        {
            // Find Again does nothing until a non-empty term has been searched.
            if (_findTerm.Length > 0)
            {
                TargetFind(_findTerm, _matchCase, _matchWholeWord);
            }
        }

        /// <summary>
        /// Separate settings for the original pane, so searches in one pane don't overwrite the
        /// other pane's term.
        /// </summary>
        private string _findTermOriginal = "";
        private bool _matchCaseOriginal;
        private bool _matchWholeWordOriginal;

        /// <summary>
        /// Same search and wrap-around logic as TargetFind, applied to the original pane and its
        /// own saved state.
        /// </summary>
        internal void SourceFind(string findTerm, bool matchCase, bool matchWholeWord)
        {
            _findTermOriginal = findTerm;
            _matchCaseOriginal = matchCase;
            _matchWholeWordOriginal = matchWholeWord;

            RichTextBoxFinds options;

            if (matchCase && matchWholeWord != false)
            {
                options = RichTextBoxFinds.MatchCase | RichTextBoxFinds.WholeWord;
            }
            else if (matchCase)
            {
                options = RichTextBoxFinds.MatchCase;
            }
            else if (matchWholeWord)
            {
                options = RichTextBoxFinds.WholeWord;
            }
            else
            {
                options = RichTextBoxFinds.None;
            }

            int foundAt = -1;

            if (_txtOriginal.SelectionStart + 1 < _txtOriginal.Text.Length)
            {
                foundAt = _txtOriginal.Find(findTerm, _txtOriginal.SelectionStart + 1, options);
            }

            if (foundAt == -1)
            {
                foundAt = _txtOriginal.Find(findTerm, 0, options);
                if (foundAt == -1)
                {
                    AppUI.DisplayMessageBox(this, "The term \"" + findTerm + "\" was not found.");
                }
            }

            mnuSourceFindAgain.Enabled = _findTermOriginal.Length > 0;
        }

        private void mnuSourceFind_Click(object sender, System.EventArgs e)
        {
            DisplaySourceFindDialog();
        }

        private void DisplaySourceFindDialog()
        {
            // Reuses the same dialog class with a different title, the original pane's saved
            // settings and SourceFind as the callback.
            frmFindConvertedCode dialogFind = new frmFindConvertedCode("Find in Original Code", _findTermOriginal, _matchCaseOriginal, _matchWholeWordOriginal, new UiServices.FindEventHandler(SourceFind));
            dialogFind.ShowDialog(this);
        }

        private void mnuSourceFindAgain_Click(object sender, System.EventArgs e)
        {
            // Does nothing until a non-empty term has been searched in the original pane.
            if (_findTermOriginal.Length > 0)
            {
                SourceFind(_findTermOriginal, _matchCaseOriginal, _matchWholeWordOriginal);
            }
        }
    }
}
