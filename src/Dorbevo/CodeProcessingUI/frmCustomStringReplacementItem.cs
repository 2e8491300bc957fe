/*
 * Edits one string-replacement rule in a modal dialog and hands the result back through a ref
 * parameter. The constructor copies the rule into the controls and shows the dialog. The caller's
 * variable is replaced only when the OK handler has set DialogResult to OK. OK checks the find
 * text and, for regex rules, test-runs the pattern before building a new StringReplacementItem
 * from the control states.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Dorbevo.CodeProcessing;

namespace Dorbevo.CodeProcessingUI
{
    internal class frmCustomStringReplacementItem : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the rule as passed in until OK replaces it with a newly built instance.
        /// </summary>
        private StringReplacementItem _item;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox _txtFind;
        private System.Windows.Forms.Label lblTextToFind;
        private System.Windows.Forms.TextBox _txtReplacement;
        private System.Windows.Forms.Label lblReplacement;
        private System.Windows.Forms.CheckBox _chkActive;
        private System.Windows.Forms.CheckBox _chkRegex;
        private System.Windows.Forms.CheckBox _chkMatchCase;
        private System.Windows.Forms.CheckBox _chkMatchWholeWord;
        private System.Windows.Forms.CheckBox _chkMatchWithinComments;
        private System.Windows.Forms.CheckBox _chkMatchWithinStringLiterals;
        private System.Windows.Forms.RadioButton _optPostConversion;
        private System.Windows.Forms.RadioButton _optPreConversion;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdOK;

        /// <summary>
        /// The title depends on FindTerm's length, so item.FindTerm must not be null.
        /// </summary>
        public frmCustomStringReplacementItem(Form parent, ref StringReplacementItem item)
        {
            InitializeComponent();

            // If the find term is populated, this is an edit, not a new item
            if (item.FindTerm.Length > 0)
            {
                this.Text = "Edit String Replacement Item";
            }
            else
            {
                this.Text = "Add String Replacement Item";
            }

            _item = item;

            _txtFind.Text = item.FindTerm;
            _txtReplacement.Text = item.Replacement;
            _optPostConversion.Checked = item.PostConversion;
            // Both radio buttons are set to opposite values, so exactly one is checked.
            _optPreConversion.Checked = !item.PostConversion;
            _chkActive.Checked = item.Active;
            // Checking this box raises CheckedChanged, which disables the whole-word and
            // string-literal boxes for regex rules. Leaving it unchanged at false raises nothing.
            _chkRegex.Checked = item.Regex;
            _chkMatchCase.Checked = item.MatchCase;
            _chkMatchWholeWord.Checked = item.MatchWholeWord;
            _chkMatchWithinComments.Checked = item.MatchWithinComments;
            _chkMatchWithinStringLiterals.Checked = item.MatchWithinStringLiterals;

            ShowDialog(parent);

            // Cancel or closing the window leaves the caller's item as it was.
            if (DialogResult == DialogResult.OK)
            {
                item = _item;
            }
        }

        private void cmdOK_Click(object sender, System.EventArgs e)
        {
            // Text made only of whitespace is rejected, but the text that is stored is not
            // trimmed.
            if (_txtFind.Text.Trim().Length == 0)
            {
                AppUI.DisplayMessageBox(this, "Enter the expression to find.");
                _txtFind.Focus();
                return;
            }

            if (_chkRegex.Checked)
            {
                string find = _txtFind.Text;
                string replacement = _txtReplacement.Text;
                bool matchCase = _chkMatchCase.Checked;
                try
                {
                    string s = "abc";
                    // Running the pattern against a short string makes a malformed pattern or
                    // replacement throw here. For example, an unbalanced "(" throws, a message is
                    // shown and the dialog stays open. A pattern that parses passes whether or not
                    // it matches.
                    s = Regex.Replace(s, find, replacement, (matchCase ? RegexOptions.None : RegexOptions.IgnoreCase));
                }
                catch
                {
                    AppUI.DisplayMessageBox("The regex expression " + find + " caused an exception when tested.");
                    return;
                }
            }

            // All check boxes are read, including ones disabled for regex rules, so their checked
            // states are still stored.
            _item = new StringReplacementItem(_txtFind.Text, _txtReplacement.Text, _chkActive.Checked, _optPostConversion.Checked, _chkMatchCase.Checked, _chkMatchWholeWord.Checked, _chkMatchWithinComments.Checked, _chkMatchWithinStringLiterals.Checked, _chkRegex.Checked);

            DialogResult = DialogResult.OK;
            Close();
        }

        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            // Closes without setting OK, so the constructor keeps the original item. CancelButton
            // also maps the Escape key here.
            Close();
        }

        private void chkRegex_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only the Enabled state changes. Boxes that were checked stay checked and are still
            // saved by OK.
            _chkMatchWholeWord.Enabled = !_chkRegex.Checked;
            _chkMatchWithinStringLiterals.Enabled = !_chkRegex.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this._txtFind = new System.Windows.Forms.TextBox();
            this.lblTextToFind = new System.Windows.Forms.Label();
            this._chkActive = new System.Windows.Forms.CheckBox();
            this._txtReplacement = new System.Windows.Forms.TextBox();
            this.lblReplacement = new System.Windows.Forms.Label();
            this._chkRegex = new System.Windows.Forms.CheckBox();
            this._chkMatchCase = new System.Windows.Forms.CheckBox();
            this._chkMatchWholeWord = new System.Windows.Forms.CheckBox();
            this._chkMatchWithinComments = new System.Windows.Forms.CheckBox();
            this._chkMatchWithinStringLiterals = new System.Windows.Forms.CheckBox();
            this._optPostConversion = new System.Windows.Forms.RadioButton();
            this._optPreConversion = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(302, 366);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 13;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(222, 366);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 12;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // _txtFind
            // 
            this._txtFind.AcceptsReturn = true;
            this._txtFind.AcceptsTab = true;
            this._txtFind.Location = new System.Drawing.Point(12, 28);
            this._txtFind.Multiline = true;
            this._txtFind.Name = "txtFind";
            this._txtFind.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._txtFind.Size = new System.Drawing.Size(365, 45);
            this._txtFind.TabIndex = 1;
            // 
            // lblTextToFind
            // 
            this.lblTextToFind.Location = new System.Drawing.Point(12, 12);
            this.lblTextToFind.Name = "lblTextToFind";
            this.lblTextToFind.Size = new System.Drawing.Size(202, 16);
            this.lblTextToFind.TabIndex = 0;
            this.lblTextToFind.Text = "Text to find:";
            // 
            // _chkActive
            // 
            this._chkActive.Location = new System.Drawing.Point(12, 227);
            this._chkActive.Name = "chkActive";
            this._chkActive.Size = new System.Drawing.Size(188, 20);
            this._chkActive.TabIndex = 6;
            this._chkActive.Text = "Active";
            this._chkActive.UseVisualStyleBackColor = true;
            // 
            // _txtReplacement
            // 
            this._txtReplacement.AcceptsReturn = true;
            this._txtReplacement.AcceptsTab = true;
            this._txtReplacement.Location = new System.Drawing.Point(12, 105);
            this._txtReplacement.Multiline = true;
            this._txtReplacement.Name = "txtReplacement";
            this._txtReplacement.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._txtReplacement.Size = new System.Drawing.Size(365, 45);
            this._txtReplacement.TabIndex = 3;
            // 
            // lblReplacement
            // 
            this.lblReplacement.Location = new System.Drawing.Point(12, 89);
            this.lblReplacement.Name = "lblReplacement";
            this.lblReplacement.Size = new System.Drawing.Size(262, 16);
            this.lblReplacement.TabIndex = 2;
            this.lblReplacement.Text = "Replacement text or regex:";
            // 
            // _chkRegex
            // 
            this._chkRegex.Location = new System.Drawing.Point(12, 247);
            this._chkRegex.Name = "chkRegex";
            this._chkRegex.Size = new System.Drawing.Size(188, 20);
            this._chkRegex.TabIndex = 7;
            this._chkRegex.Text = "Regex";
            this._chkRegex.UseVisualStyleBackColor = true;
            this._chkRegex.CheckedChanged += new System.EventHandler(this.chkRegex_CheckedChanged);
            // 
            // _chkMatchCase
            // 
            this._chkMatchCase.Location = new System.Drawing.Point(12, 267);
            this._chkMatchCase.Name = "chkMatchCase";
            this._chkMatchCase.Size = new System.Drawing.Size(202, 20);
            this._chkMatchCase.TabIndex = 8;
            this._chkMatchCase.Text = "Match case";
            this._chkMatchCase.UseVisualStyleBackColor = true;
            // 
            // _chkMatchWholeWord
            // 
            this._chkMatchWholeWord.Location = new System.Drawing.Point(12, 287);
            this._chkMatchWholeWord.Name = "chkMatchWholeWord";
            this._chkMatchWholeWord.Size = new System.Drawing.Size(242, 20);
            this._chkMatchWholeWord.TabIndex = 9;
            this._chkMatchWholeWord.Text = "Match whole word";
            this._chkMatchWholeWord.UseVisualStyleBackColor = true;
            // 
            // _chkMatchWithinComments
            // 
            this._chkMatchWithinComments.Location = new System.Drawing.Point(12, 307);
            this._chkMatchWithinComments.Name = "chkMatchWithinComments";
            this._chkMatchWithinComments.Size = new System.Drawing.Size(242, 20);
            this._chkMatchWithinComments.TabIndex = 10;
            this._chkMatchWithinComments.Text = "Match within comments";
            this._chkMatchWithinComments.UseVisualStyleBackColor = true;
            // 
            // _chkMatchWithinStringLiterals
            // 
            this._chkMatchWithinStringLiterals.Location = new System.Drawing.Point(12, 327);
            this._chkMatchWithinStringLiterals.Name = "chkMatchWithinStringLiterals";
            this._chkMatchWithinStringLiterals.Size = new System.Drawing.Size(284, 20);
            this._chkMatchWithinStringLiterals.TabIndex = 11;
            this._chkMatchWithinStringLiterals.Text = "Match within string literals";
            this._chkMatchWithinStringLiterals.UseVisualStyleBackColor = true;
            // 
            // _optPostConversion
            // 
            this._optPostConversion.Location = new System.Drawing.Point(12, 169);
            this._optPostConversion.Name = "optPostConversion";
            this._optPostConversion.Size = new System.Drawing.Size(227, 21);
            this._optPostConversion.TabIndex = 4;
            this._optPostConversion.Text = "Replace after conversion";
            this._optPostConversion.UseVisualStyleBackColor = true;
            // 
            // _optPreConversion
            // 
            this._optPreConversion.Location = new System.Drawing.Point(12, 193);
            this._optPreConversion.Name = "optPreConversion";
            this._optPreConversion.Size = new System.Drawing.Size(242, 21);
            this._optPreConversion.TabIndex = 5;
            this._optPreConversion.Text = "Replace before conversion";
            this._optPreConversion.UseVisualStyleBackColor = true;
            // 
            // frmCustomStringReplacementItem
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(389, 399);
            this.Controls.Add(this._optPreConversion);
            this.Controls.Add(this._optPostConversion);
            this.Controls.Add(this._chkMatchWithinStringLiterals);
            this.Controls.Add(this._chkMatchWithinComments);
            this.Controls.Add(this._chkMatchWholeWord);
            this.Controls.Add(this._chkMatchCase);
            this.Controls.Add(this._chkRegex);
            this.Controls.Add(this._txtReplacement);
            this.Controls.Add(this.lblReplacement);
            this.Controls.Add(this._chkActive);
            this.Controls.Add(this._txtFind);
            this.Controls.Add(this.lblTextToFind);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCustomStringReplacementItem";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmCustomStringReplacementItem";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
