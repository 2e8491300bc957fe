internal partial class frmCustomStringReplacementItem
{
	private System.Windows.Forms.Panel panBeforeOrAfterConversion;
	private System.Windows.Forms.RadioButton optPreConversion;
	private System.Windows.Forms.RadioButton optPostConversion;
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.TextBox txtFind;
	private System.Windows.Forms.Label lblTextToFind;
	private System.Windows.Forms.TextBox txtReplacement;
	private System.Windows.Forms.Label lblReplacement;
	private System.Windows.Forms.CheckBox chkActive;
	private System.Windows.Forms.CheckBox chkRegex;
	private System.Windows.Forms.CheckBox chkMatchCase;
	private System.Windows.Forms.CheckBox chkMatchWholeWord;
	private System.Windows.Forms.CheckBox chkMatchWithinComments;
	private System.Windows.Forms.CheckBox chkMatchWithinStringLiterals;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;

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
		this.cmdCancel = new System.Windows.Forms.Button();
		this.cmdOK = new System.Windows.Forms.Button();
		this.txtFind = new System.Windows.Forms.TextBox();
		this.lblTextToFind = new System.Windows.Forms.Label();
		this.chkActive = new System.Windows.Forms.CheckBox();
		this.txtReplacement = new System.Windows.Forms.TextBox();
		this.lblReplacement = new System.Windows.Forms.Label();
		this.chkRegex = new System.Windows.Forms.CheckBox();
		this.chkMatchCase = new System.Windows.Forms.CheckBox();
		this.chkMatchWholeWord = new System.Windows.Forms.CheckBox();
		this.chkMatchWithinComments = new System.Windows.Forms.CheckBox();
		this.chkMatchWithinStringLiterals = new System.Windows.Forms.CheckBox();
		this.panBeforeOrAfterConversion = new System.Windows.Forms.Panel();
		this.optPreConversion = new System.Windows.Forms.RadioButton();
		this.optPostConversion = new System.Windows.Forms.RadioButton();
		this.panBeforeOrAfterConversion.SuspendLayout();
		this.SuspendLayout();
		//
		// cmdCancel
		//
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(302, 384);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(75, 23);
		this.cmdCancel.TabIndex = 13;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
		//
		// cmdOK
		//
		this.cmdOK.Location = new System.Drawing.Point(222, 384);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(75, 23);
		this.cmdOK.TabIndex = 12;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		//
		// txtFind
		//
		this.txtFind.AcceptsReturn = true;
		this.txtFind.AcceptsTab = true;
		this.txtFind.Location = new System.Drawing.Point(12, 30);
		this.txtFind.Multiline = true;
		this.txtFind.Name = "txtFind";
		this.txtFind.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		this.txtFind.Size = new System.Drawing.Size(365, 45);
		this.txtFind.TabIndex = 1;
		//
		// lblTextToFind
		//
		this.lblTextToFind.Location = new System.Drawing.Point(12, 12);
		this.lblTextToFind.Name = "lblTextToFind";
		this.lblTextToFind.Size = new System.Drawing.Size(202, 17);
		this.lblTextToFind.TabIndex = 0;
		this.lblTextToFind.Text = "Text to find:";
		//
		// chkActive
		//
		this.chkActive.Location = new System.Drawing.Point(12, 232);
		this.chkActive.Name = "chkActive";
		this.chkActive.Size = new System.Drawing.Size(188, 21);
		this.chkActive.TabIndex = 6;
		this.chkActive.Text = "Active";
		this.chkActive.UseVisualStyleBackColor = true;
		//
		// txtReplacement
		//
		this.txtReplacement.AcceptsReturn = true;
		this.txtReplacement.AcceptsTab = true;
		this.txtReplacement.Location = new System.Drawing.Point(12, 107);
		this.txtReplacement.Multiline = true;
		this.txtReplacement.Name = "txtReplacement";
		this.txtReplacement.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		this.txtReplacement.Size = new System.Drawing.Size(365, 45);
		this.txtReplacement.TabIndex = 3;
		//
		// lblReplacement
		//
		this.lblReplacement.Location = new System.Drawing.Point(12, 89);
		this.lblReplacement.Name = "lblReplacement";
		this.lblReplacement.Size = new System.Drawing.Size(262, 17);
		this.lblReplacement.TabIndex = 2;
		this.lblReplacement.Text = "Replacement text or regex:";
		//
		// chkRegex
		//
		this.chkRegex.Location = new System.Drawing.Point(12, 254);
		this.chkRegex.Name = "chkRegex";
		this.chkRegex.Size = new System.Drawing.Size(188, 21);
		this.chkRegex.TabIndex = 7;
		this.chkRegex.Text = "Regex";
		this.chkRegex.UseVisualStyleBackColor = true;
		this.chkRegex.CheckedChanged += new System.EventHandler(this.chkRegex_CheckedChanged);
		//
		// chkMatchCase
		//
		this.chkMatchCase.Location = new System.Drawing.Point(12, 276);
		this.chkMatchCase.Name = "chkMatchCase";
		this.chkMatchCase.Size = new System.Drawing.Size(202, 21);
		this.chkMatchCase.TabIndex = 8;
		this.chkMatchCase.Text = "Match case";
		this.chkMatchCase.UseVisualStyleBackColor = true;
		//
		// chkMatchWholeWord
		//
		this.chkMatchWholeWord.Location = new System.Drawing.Point(12, 298);
		this.chkMatchWholeWord.Name = "chkMatchWholeWord";
		this.chkMatchWholeWord.Size = new System.Drawing.Size(242, 21);
		this.chkMatchWholeWord.TabIndex = 9;
		this.chkMatchWholeWord.Text = "Match whole word";
		this.chkMatchWholeWord.UseVisualStyleBackColor = true;
		//
		// chkMatchWithinComments
		//
		this.chkMatchWithinComments.Location = new System.Drawing.Point(12, 320);
		this.chkMatchWithinComments.Name = "chkMatchWithinComments";
		this.chkMatchWithinComments.Size = new System.Drawing.Size(262, 21);
		this.chkMatchWithinComments.TabIndex = 10;
		this.chkMatchWithinComments.Text = "Match within comments";
		this.chkMatchWithinComments.UseVisualStyleBackColor = true;
		//
		// chkMatchWithinStringLiterals
		//
		this.chkMatchWithinStringLiterals.Location = new System.Drawing.Point(12, 342);
		this.chkMatchWithinStringLiterals.Name = "chkMatchWithinStringLiterals";
		this.chkMatchWithinStringLiterals.Size = new System.Drawing.Size(305, 21);
		this.chkMatchWithinStringLiterals.TabIndex = 11;
		this.chkMatchWithinStringLiterals.Text = "Match within string literals";
		this.chkMatchWithinStringLiterals.UseVisualStyleBackColor = true;
		//
		// panBeforeOrAfterConversion
		//
		this.panBeforeOrAfterConversion.Controls.Add(this.optPreConversion);
		this.panBeforeOrAfterConversion.Controls.Add(this.optPostConversion);
		this.panBeforeOrAfterConversion.Location = new System.Drawing.Point(12, 169);
		this.panBeforeOrAfterConversion.Name = "panBeforeOrAfterConversion";
		this.panBeforeOrAfterConversion.Size = new System.Drawing.Size(284, 52);
		this.panBeforeOrAfterConversion.TabIndex = 4;
		//
		// optPreConversion
		//
		this.optPreConversion.Location = new System.Drawing.Point(3, 25);
		this.optPreConversion.Name = "optPreConversion";
		this.optPreConversion.Size = new System.Drawing.Size(268, 21);
		this.optPreConversion.TabIndex = 1;
		this.optPreConversion.Text = "Replace before conversion";
		this.optPreConversion.UseVisualStyleBackColor = true;
		//
		// optPostConversion
		//
		this.optPostConversion.Location = new System.Drawing.Point(3, 3);
		this.optPostConversion.Name = "optPostConversion";
		this.optPostConversion.Size = new System.Drawing.Size(259, 21);
		this.optPostConversion.TabIndex = 0;
		this.optPostConversion.Text = "Replace after conversion";
		this.optPostConversion.UseVisualStyleBackColor = true;
		//
		// frmCustomStringReplacementItem
		//
		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(389, 420);
		this.Controls.Add(this.panBeforeOrAfterConversion);
		this.Controls.Add(this.chkMatchWithinStringLiterals);
		this.Controls.Add(this.chkMatchWithinComments);
		this.Controls.Add(this.chkMatchWholeWord);
		this.Controls.Add(this.chkMatchCase);
		this.Controls.Add(this.chkRegex);
		this.Controls.Add(this.txtReplacement);
		this.Controls.Add(this.lblReplacement);
		this.Controls.Add(this.chkActive);
		this.Controls.Add(this.txtFind);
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
		this.panBeforeOrAfterConversion.ResumeLayout(false);
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
