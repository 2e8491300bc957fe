/*
 * Lets the user choose the output file encoding and edits the text with a find dialog that hands
 * each search request to a caller-supplied callback. The encoding form fills its controls from the
 * shared OutputSettings code page when it is built, keeps the BOM checkbox and code page box
 * enabled only for their radio buttons, and writes back to OutputSettings only when OK passes
 * validation. Cancel closes without writing anything. The find form stays open across searches and
 * passes the search text and both match flags to the callback on each Find Next.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;

internal class FileEncodingForm : System.Windows.Forms.Form
{
	private System.ComponentModel.IContainer components;

	private System.Windows.Forms.CheckBox chkIncludeBOMForUTF8;
	private System.Windows.Forms.MaskedTextBox mskCodepage;
	private System.Windows.Forms.RadioButton optOther;
	private System.Windows.Forms.RadioButton optWesternEuropean;
	private System.Windows.Forms.RadioButton optUTF8;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
	private System.Windows.Forms.LinkLabel linkFileEncodingHelp;


	public FileEncodingForm()
	{

		//This call is required by the Windows Form Designer.
		InitializeComponent();

		AppUI.InitializeHelpLink(linkFileEncodingHelp, this);

		// Setting Checked here raises the CheckedChanged handlers wired in InitializeComponent, so
		// choosing UTF-8 also enables the BOM box and loads its saved value, and choosing Other
		// enables the code page box.
		if (OutputSettings.CodePage == 1252) {
			optWesternEuropean.Checked = true;
			mskCodepage.Enabled = false;
			chkIncludeBOMForUTF8.Enabled = false;
		}
		else if (OutputSettings.CodePage == 65001) {
			optUTF8.Checked = true;
			mskCodepage.Enabled = false;
			chkIncludeBOMForUTF8.Checked = OutputSettings.IncludeBOMForUTF8;
		}
		else {
			optOther.Checked = true;
			mskCodepage.Text = OutputSettings.CodePage.ToString();
			chkIncludeBOMForUTF8.Enabled = false;
		}

	}

	/// <summary>
	/// Reloads the saved BOM flag each time UTF-8 is chosen, which discards any unsaved tick made
	/// earlier.
	/// </summary>
	private void optUTF8_CheckedChanged(object sender, System.EventArgs e)
	{
		chkIncludeBOMForUTF8.Enabled = optUTF8.Checked;
		if (optUTF8.Checked) {
			chkIncludeBOMForUTF8.Checked = OutputSettings.IncludeBOMForUTF8;
		}
	}
	private void optOther_CheckedChanged(object sender, System.EventArgs e)
	{
		mskCodepage.Enabled = optOther.Checked;
	}

	/// <summary>
	/// Returns false without changing OutputSettings when the Other code page is invalid, which
	/// keeps the dialog open.
	/// </summary>
	private bool ApplySettings()
	{
		if (optUTF8.Checked) {
			OutputSettings.CodePage = 65001;
			OutputSettings.IncludeBOMForUTF8 = chkIncludeBOMForUTF8.Checked;
			return true;
		}

		if (optWesternEuropean.Checked) {
			OutputSettings.CodePage = 1252;
			return true;
		}

		if (mskCodepage.Text.Length > 0) {
			int codePage = ConversionHelper.ToInteger(mskCodepage.Text);
			// The "00000" mask allows at most five digits, so a value such as 70000 can be typed
			// and is rejected here; 850 passes and goes on to the lookup.
			if (codePage > 0 && codePage < 65535) {
				System.Text.Encoding e = null;
				// GetEncoding throws for a code page the runtime does not support; the empty catch
				// turns that into the invalid message below.
				try {
					e = System.Text.Encoding.GetEncoding(codePage);
					if (e != null) {
						OutputSettings.CodePage = codePage;
						return true;
					}
				}
				catch {
				}
			}
		}

		AppUI.DisplayMessageBox("The encoding entered is not a valid code page.");
		mskCodepage.Focus();
		return false;
	}

	/// <summary>
	/// The dialog closes with DialogResult OK only after ApplySettings has saved the choice.
	/// </summary>
	private void cmdOK_Click(object sender, System.EventArgs e)
	{
		if (!ApplySettings()) {
			return;
		}

		this.DialogResult = DialogResult.OK;
		this.Close();
	}

	private void cmdCancel_Click(object sender, System.EventArgs e)
	{
		this.Close();
	}

	private void linkFileEncodingHelp_Click(object sender, System.EventArgs e)
	{
		AppUI.ShowHelpTopic("html\\hs40.htm");
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing) {
			if (components != null) {
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	#region " Windows Form Designer generated code "
	//Required by the Windows Form Designer
	//Do not modify the following code. You may use the Windows Form Designer to modify it.
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileEncodingForm));
		chkIncludeBOMForUTF8 = new System.Windows.Forms.CheckBox();
		mskCodepage = new System.Windows.Forms.MaskedTextBox();
		optOther = new System.Windows.Forms.RadioButton();
		optWesternEuropean = new System.Windows.Forms.RadioButton();
		optUTF8 = new System.Windows.Forms.RadioButton();
		cmdCancel = new System.Windows.Forms.Button();
		cmdOK = new System.Windows.Forms.Button();
		linkFileEncodingHelp = new System.Windows.Forms.LinkLabel();
		this.SuspendLayout();
		//
		//chkIncludeBOMForUTF8
		//
		chkIncludeBOMForUTF8.Location = new System.Drawing.Point(38, 35);
		chkIncludeBOMForUTF8.Name = "chkIncludeBOMForUTF8";
		chkIncludeBOMForUTF8.Size = new System.Drawing.Size(319, 20);
		chkIncludeBOMForUTF8.TabIndex = 1;
		chkIncludeBOMForUTF8.Text = "Include byte order mark (BOM) for output";
		chkIncludeBOMForUTF8.UseVisualStyleBackColor = true;
		//
		//mskCodepage
		//
		mskCodepage.Location = new System.Drawing.Point(269, 81);
		mskCodepage.Mask = "00000";
		mskCodepage.Name = "mskCodepage";
		mskCodepage.Size = new System.Drawing.Size(84, 20);
		mskCodepage.TabIndex = 4;
		mskCodepage.ValidatingType = typeof(int);
		//
		//optOther
		//
		optOther.Location = new System.Drawing.Point(12, 81);
		optOther.Name = "optOther";
		optOther.Size = new System.Drawing.Size(224, 21);
		optOther.TabIndex = 3;
		optOther.Text = "Other codepage:";
		optOther.UseVisualStyleBackColor = true;
		optOther.CheckedChanged += new System.EventHandler(optOther_CheckedChanged);
		//
		//optWesternEuropean
		//
		optWesternEuropean.Location = new System.Drawing.Point(12, 59);
		optWesternEuropean.Name = "optWesternEuropean";
		optWesternEuropean.Size = new System.Drawing.Size(345, 21);
		optWesternEuropean.TabIndex = 2;
		optWesternEuropean.Text = "Western European (Windows) - codepage 1252";
		optWesternEuropean.UseVisualStyleBackColor = true;
		//
		//optUTF8
		//
		optUTF8.Location = new System.Drawing.Point(12, 12);
		optUTF8.Name = "optUTF8";
		optUTF8.Size = new System.Drawing.Size(301, 21);
		optUTF8.TabIndex = 0;
		optUTF8.Text = "UTF-8 - codepage 65001";
		optUTF8.UseWaitCursor = true;
		optUTF8.CheckedChanged += new System.EventHandler(optUTF8_CheckedChanged);
		//
		//cmdCancel
		//
		cmdCancel.Location = new System.Drawing.Point(278, 126);
		cmdCancel.Name = "cmdCancel";
		cmdCancel.Size = new System.Drawing.Size(75, 23);
		cmdCancel.TabIndex = 7;
		cmdCancel.Text = "Cancel";
		cmdCancel.UseVisualStyleBackColor = true;
		cmdCancel.Click += new System.EventHandler(cmdCancel_Click);
		//
		//cmdOK
		//
		cmdOK.Location = new System.Drawing.Point(198, 126);
		cmdOK.Name = "cmdOK";
		cmdOK.Size = new System.Drawing.Size(75, 23);
		cmdOK.TabIndex = 6;
		cmdOK.Text = "OK";
		cmdOK.UseVisualStyleBackColor = true;
		cmdOK.Click += new System.EventHandler(cmdOK_Click);
		//
		//linkFileEncodingHelp
		//
		linkFileEncodingHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		linkFileEncodingHelp.Image = (System.Drawing.Image)resources.GetObject("linkFileEncodingHelp.Image");
		linkFileEncodingHelp.Location = new System.Drawing.Point(341, 10);
		linkFileEncodingHelp.Name = "linkFileEncodingHelp";
		linkFileEncodingHelp.Size = new System.Drawing.Size(16, 16);
		linkFileEncodingHelp.TabIndex = 5;
		linkFileEncodingHelp.Click += new System.EventHandler(linkFileEncodingHelp_Click);
		//
		//frmFileEncoding
		//
		this.AcceptButton = cmdOK;
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = cmdCancel;
		this.ClientSize = new System.Drawing.Size(363, 158);
		this.Controls.Add(linkFileEncodingHelp);
		this.Controls.Add(cmdCancel);
		this.Controls.Add(cmdOK);
		this.Controls.Add(chkIncludeBOMForUTF8);
		this.Controls.Add(mskCodepage);
		this.Controls.Add(optOther);
		this.Controls.Add(optWesternEuropean);
		this.Controls.Add(optUTF8);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmFileEncoding";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "File Encoding Options";
		this.ResumeLayout(false);
		this.PerformLayout();

	}
	#endregion

}
internal class FindForm : System.Windows.Forms.Form
{
	/// <summary>
	/// Called once per Find Next click; this form never searches by itself.
	/// </summary>
	private FindNextHandler findNextHandler;

	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.TextBox txtFind;
	private System.Windows.Forms.Button cmdFind;
	private System.Windows.Forms.Button cmdClose;
	private System.Windows.Forms.CheckBox chkMatchCase;
	private System.Windows.Forms.CheckBox chkMatchWholeWord;
	private System.ComponentModel.Container components = null;

	internal FindForm(string title, string findText, bool matchCase, bool matchWholeWord, FindNextHandler handler)
	{
		//This call is required by the Windows Form Designer.
		InitializeComponent();

		this.Text = title;
		txtFind.Text = findText;
		chkMatchCase.Checked = matchCase;
		chkMatchWholeWord.Checked = matchWholeWord;
		findNextHandler = handler;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing) {
			if (components != null) {
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	#region " Windows Form Designer generated code "
	//Required by the Windows Form Designer
	//Do not modify the following code. You may use the Windows Form Designer to modify it.
	private void InitializeComponent()
	{
		label1 = new System.Windows.Forms.Label();
		txtFind = new System.Windows.Forms.TextBox();
		cmdFind = new System.Windows.Forms.Button();
		cmdClose = new System.Windows.Forms.Button();
		chkMatchCase = new System.Windows.Forms.CheckBox();
		chkMatchWholeWord = new System.Windows.Forms.CheckBox();
		this.SuspendLayout();
		//
		//label1
		//
		label1.Location = new System.Drawing.Point(6, 12);
		label1.Name = "label1";
		label1.Size = new System.Drawing.Size(44, 16);
		label1.TabIndex = 0;
		label1.Text = "Find:";
		//
		//txtFind
		//
		txtFind.Location = new System.Drawing.Point(54, 8);
		txtFind.Name = "txtFind";
		txtFind.Size = new System.Drawing.Size(270, 20);
		txtFind.TabIndex = 1;
		//
		//cmdFind
		//
		cmdFind.Location = new System.Drawing.Point(330, 8);
		cmdFind.Name = "cmdFind";
		cmdFind.Size = new System.Drawing.Size(75, 24);
		cmdFind.TabIndex = 2;
		cmdFind.Text = "&Find Next";
		cmdFind.UseVisualStyleBackColor = true;
		cmdFind.Click += new System.EventHandler(cmdFind_Click);
		//
		//cmdClose
		//
		cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		cmdClose.Location = new System.Drawing.Point(330, 36);
		cmdClose.Name = "cmdClose";
		cmdClose.Size = new System.Drawing.Size(75, 24);
		cmdClose.TabIndex = 3;
		cmdClose.Text = "Close";
		cmdClose.UseVisualStyleBackColor = true;
		cmdClose.Click += new System.EventHandler(cmdClose_Click);
		//
		//chkMatchCase
		//
		chkMatchCase.Location = new System.Drawing.Point(56, 36);
		chkMatchCase.Name = "chkMatchCase";
		chkMatchCase.Size = new System.Drawing.Size(110, 16);
		chkMatchCase.TabIndex = 4;
		chkMatchCase.Text = "Match &case";
		chkMatchCase.UseVisualStyleBackColor = true;
		//
		//chkMatchWholeWord
		//
		chkMatchWholeWord.Location = new System.Drawing.Point(169, 36);
		chkMatchWholeWord.Name = "chkMatchWholeWord";
		chkMatchWholeWord.Size = new System.Drawing.Size(156, 16);
		chkMatchWholeWord.TabIndex = 5;
		chkMatchWholeWord.Text = "Match &whole word";
		chkMatchWholeWord.UseVisualStyleBackColor = true;
		//
		//frmFind
		//
		this.AcceptButton = cmdFind;
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = cmdClose;
		this.ClientSize = new System.Drawing.Size(412, 68);
		this.Controls.Add(chkMatchWholeWord);
		this.Controls.Add(chkMatchCase);
		this.Controls.Add(cmdClose);
		this.Controls.Add(cmdFind);
		this.Controls.Add(txtFind);
		this.Controls.Add(label1);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
		this.Name = "frmFind";
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "Find";
		this.ResumeLayout(false);
		this.PerformLayout();

	}
	#endregion


	private void cmdClose_Click(object sender, System.EventArgs e)
	{
		this.Close();
	}

	/// <summary>
	/// An empty search term is refused before the callback runs, so the callback never receives an
	/// empty string.
	/// </summary>
	private void cmdFind_Click(object sender, System.EventArgs e)
	{
		if (txtFind.Text.Length == 0) {
			AppUI.DisplayMessageBox(this, "Enter a search term.");
			txtFind.Focus();
			return;
		}

		// The form stays open after the call, so repeated clicks find successive matches with the
		// current options.
		findNextHandler(txtFind.Text, chkMatchCase.Checked, chkMatchWholeWord.Checked);
	}

}
