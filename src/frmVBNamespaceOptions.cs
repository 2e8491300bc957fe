/*
 * Shows a dialog for seven conversion settings kept in AppUI.Settings. Six true/false settings
 * each get a Convert/Leave radio pair, and the line-ending setting gets its own pair. The
 * constructor copies the current settings into the buttons. Only the OK handler writes them back,
 * so Cancel leaves every setting as it was. Each pair sits in its own panel, so the pairs toggle
 * independently of one another.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

class frmVBNamespaceOptions : Form
{
    #region Generated
	private Button cmdCancel;
	private Button cmdOK;
	private Panel panel9;
	private RadioButton optLeaveDateDiff;
	private RadioButton optConvertDateDiff;
	private Panel panel8;
	private RadioButton optLeaveVal;
	private RadioButton optConvertVal;
	private Panel panel7;
	private RadioButton optLeaveIsDate;
	private RadioButton optConvertIsDate;
	private Panel panel6;
	private RadioButton optLeaveIsNumeric;
	private RadioButton optConvertIsNumeric;
	private Panel panel4;
	private RadioButton optCarriageReturnNewLine;
	private RadioButton optEnvironmentNewLine;
	private Panel panel2;
	private RadioButton optLeaveVBDateFunctions;
	private RadioButton optConvertVBDateMembers;
	private Panel panel1;
	private RadioButton optLeaveVBStringFunctions;
	private RadioButton optConvertVBStringMembers;
	private LinkLabel linkVBNamespaceHelp;
	private Label label4;
	private Label label3;
	private Label label2;
	private System.ComponentModel.IContainer components;
    #endregion

    #region Constructor

    public frmVBNamespaceOptions()
    {
        // This must run first, because the controls are null until it creates them. It also checks
        // every Convert button by default, and the loads below then override that default.
        InitializeComponent();

        AppUI.SetSaveOption(linkVBNamespaceHelp, this);

        // Both buttons of each pair are set, so the pair matches the setting whatever the designer
        // defaults were.
        optConvertVBStringMembers.Checked = AppUI.Settings.ConvertVBStringMembers;
        optLeaveVBStringFunctions.Checked = ! AppUI.Settings.ConvertVBStringMembers;
        optConvertVBDateMembers.Checked = AppUI.Settings.ConvertVBDateMembers;
        optLeaveVBDateFunctions.Checked = ! AppUI.Settings.ConvertVBDateMembers;
        optConvertIsNumeric.Checked = AppUI.Settings.ConvertIsNumeric;
        optLeaveIsNumeric.Checked = ! AppUI.Settings.ConvertIsNumeric;
        optConvertIsDate.Checked = AppUI.Settings.ConvertIsDate;
        optLeaveIsDate.Checked = ! AppUI.Settings.ConvertIsDate;
        optConvertVal.Checked = AppUI.Settings.ConvertVal;
        optLeaveVal.Checked = ! AppUI.Settings.ConvertVal;
        optConvertDateDiff.Checked = AppUI.Settings.ConvertDateDiff;
        optLeaveDateDiff.Checked = ! AppUI.Settings.ConvertDateDiff;

        // Any value other than exactly "NewLine", including null or empty, selects the \r\n
        // button.
        if(AppUI.Settings.VB6VbCrLf == "NewLine")
            optEnvironmentNewLine.Checked = true;
        else
            optCarriageReturnNewLine.Checked = true;
    }

    #endregion

    #region Windows Form Designer generated code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmVBNamespaceOptions));
		this.cmdCancel = new System.Windows.Forms.Button();
		this.cmdOK = new System.Windows.Forms.Button();
		this.panel9 = new System.Windows.Forms.Panel();
		this.optLeaveDateDiff = new System.Windows.Forms.RadioButton();
		this.optConvertDateDiff = new System.Windows.Forms.RadioButton();
		this.panel8 = new System.Windows.Forms.Panel();
		this.optLeaveVal = new System.Windows.Forms.RadioButton();
		this.optConvertVal = new System.Windows.Forms.RadioButton();
		this.panel7 = new System.Windows.Forms.Panel();
		this.optLeaveIsDate = new System.Windows.Forms.RadioButton();
		this.optConvertIsDate = new System.Windows.Forms.RadioButton();
		this.panel6 = new System.Windows.Forms.Panel();
		this.optLeaveIsNumeric = new System.Windows.Forms.RadioButton();
		this.optConvertIsNumeric = new System.Windows.Forms.RadioButton();
		this.panel4 = new System.Windows.Forms.Panel();
		this.optCarriageReturnNewLine = new System.Windows.Forms.RadioButton();
		this.optEnvironmentNewLine = new System.Windows.Forms.RadioButton();
		this.panel2 = new System.Windows.Forms.Panel();
		this.optLeaveVBDateFunctions = new System.Windows.Forms.RadioButton();
		this.optConvertVBDateMembers = new System.Windows.Forms.RadioButton();
		this.panel1 = new System.Windows.Forms.Panel();
		this.optLeaveVBStringFunctions = new System.Windows.Forms.RadioButton();
		this.optConvertVBStringMembers = new System.Windows.Forms.RadioButton();
		this.linkVBNamespaceHelp = new System.Windows.Forms.LinkLabel();
		this.label4 = new System.Windows.Forms.Label();
		this.label3 = new System.Windows.Forms.Label();
		this.label2 = new System.Windows.Forms.Label();
		this.panel9.SuspendLayout();
		this.panel8.SuspendLayout();
		this.panel7.SuspendLayout();
		this.panel6.SuspendLayout();
		this.panel4.SuspendLayout();
		this.panel2.SuspendLayout();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		// 
		// cmdCancel
		// 
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(554, 321);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(75, 23);
		this.cmdCancel.TabIndex = 10;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
		// 
		// cmdOK
		// 
		this.cmdOK.Location = new System.Drawing.Point(474, 321);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(75, 23);
		this.cmdOK.TabIndex = 9;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		// 
		// panel9
		// 
		this.panel9.BackColor = System.Drawing.Color.Transparent;
		this.panel9.Controls.Add(this.optLeaveDateDiff);
		this.panel9.Controls.Add(this.optConvertDateDiff);
		this.panel9.Location = new System.Drawing.Point(11, 244);
		this.panel9.Name = "panel9";
		this.panel9.Size = new System.Drawing.Size(618, 26);
		this.panel9.TabIndex = 6;
		// 
		// optLeaveDateDiff
		// 
		this.optLeaveDateDiff.Location = new System.Drawing.Point(334, 1);
		this.optLeaveDateDiff.Name = "optLeaveDateDiff";
		this.optLeaveDateDiff.Size = new System.Drawing.Size(282, 24);
		this.optLeaveDateDiff.TabIndex = 1;
		this.optLeaveDateDiff.Text = "Leave as VisualBasic namespace calls";
		this.optLeaveDateDiff.UseVisualStyleBackColor = true;
		// 
		// optConvertDateDiff
		// 
		this.optConvertDateDiff.Checked = true;
		this.optConvertDateDiff.Location = new System.Drawing.Point(6, 1);
		this.optConvertDateDiff.Name = "optConvertDateDiff";
		this.optConvertDateDiff.Size = new System.Drawing.Size(317, 24);
		this.optConvertDateDiff.TabIndex = 0;
		this.optConvertDateDiff.TabStop = true;
		this.optConvertDateDiff.Text = "Convert VB DateDiff using a helper method";
		this.optConvertDateDiff.UseVisualStyleBackColor = true;
		// 
		// panel8
		// 
		this.panel8.BackColor = System.Drawing.Color.Transparent;
		this.panel8.Controls.Add(this.optLeaveVal);
		this.panel8.Controls.Add(this.optConvertVal);
		this.panel8.Location = new System.Drawing.Point(11, 213);
		this.panel8.Name = "panel8";
		this.panel8.Size = new System.Drawing.Size(618, 26);
		this.panel8.TabIndex = 5;
		// 
		// optLeaveVal
		// 
		this.optLeaveVal.Location = new System.Drawing.Point(334, 1);
		this.optLeaveVal.Name = "optLeaveVal";
		this.optLeaveVal.Size = new System.Drawing.Size(282, 24);
		this.optLeaveVal.TabIndex = 1;
		this.optLeaveVal.Text = "Leave as VisualBasic namespace calls";
		this.optLeaveVal.UseVisualStyleBackColor = true;
		// 
		// optConvertVal
		// 
		this.optConvertVal.Checked = true;
		this.optConvertVal.Location = new System.Drawing.Point(6, 1);
		this.optConvertVal.Name = "optConvertVal";
		this.optConvertVal.Size = new System.Drawing.Size(317, 24);
		this.optConvertVal.TabIndex = 0;
		this.optConvertVal.TabStop = true;
		this.optConvertVal.Text = "Convert VB Val using a helper method";
		this.optConvertVal.UseVisualStyleBackColor = true;
		// 
		// panel7
		// 
		this.panel7.BackColor = System.Drawing.Color.Transparent;
		this.panel7.Controls.Add(this.optLeaveIsDate);
		this.panel7.Controls.Add(this.optConvertIsDate);
		this.panel7.Location = new System.Drawing.Point(11, 181);
		this.panel7.Name = "panel7";
		this.panel7.Size = new System.Drawing.Size(618, 26);
		this.panel7.TabIndex = 4;
		// 
		// optLeaveIsDate
		// 
		this.optLeaveIsDate.Location = new System.Drawing.Point(334, 1);
		this.optLeaveIsDate.Name = "optLeaveIsDate";
		this.optLeaveIsDate.Size = new System.Drawing.Size(282, 24);
		this.optLeaveIsDate.TabIndex = 1;
		this.optLeaveIsDate.Text = "Leave as VisualBasic namespace calls";
		this.optLeaveIsDate.UseVisualStyleBackColor = true;
		// 
		// optConvertIsDate
		// 
		this.optConvertIsDate.Checked = true;
		this.optConvertIsDate.Location = new System.Drawing.Point(6, 1);
		this.optConvertIsDate.Name = "optConvertIsDate";
		this.optConvertIsDate.Size = new System.Drawing.Size(317, 24);
		this.optConvertIsDate.TabIndex = 0;
		this.optConvertIsDate.TabStop = true;
		this.optConvertIsDate.Text = "Convert VB IsDate using a helper method";
		this.optConvertIsDate.UseVisualStyleBackColor = true;
		// 
		// panel6
		// 
		this.panel6.BackColor = System.Drawing.Color.Transparent;
		this.panel6.Controls.Add(this.optLeaveIsNumeric);
		this.panel6.Controls.Add(this.optConvertIsNumeric);
		this.panel6.Location = new System.Drawing.Point(11, 149);
		this.panel6.Name = "panel6";
		this.panel6.Size = new System.Drawing.Size(618, 26);
		this.panel6.TabIndex = 3;
		// 
		// optLeaveIsNumeric
		// 
		this.optLeaveIsNumeric.Location = new System.Drawing.Point(334, 1);
		this.optLeaveIsNumeric.Name = "optLeaveIsNumeric";
		this.optLeaveIsNumeric.Size = new System.Drawing.Size(282, 24);
		this.optLeaveIsNumeric.TabIndex = 1;
		this.optLeaveIsNumeric.Text = "Leave as VisualBasic namespace calls";
		this.optLeaveIsNumeric.UseVisualStyleBackColor = true;
		// 
		// optConvertIsNumeric
		// 
		this.optConvertIsNumeric.Checked = true;
		this.optConvertIsNumeric.Location = new System.Drawing.Point(6, 1);
		this.optConvertIsNumeric.Name = "optConvertIsNumeric";
		this.optConvertIsNumeric.Size = new System.Drawing.Size(317, 24);
		this.optConvertIsNumeric.TabIndex = 0;
		this.optConvertIsNumeric.TabStop = true;
		this.optConvertIsNumeric.Text = "Convert VB IsNumeric using a helper method";
		this.optConvertIsNumeric.UseVisualStyleBackColor = true;
		// 
		// panel4
		// 
		this.panel4.BackColor = System.Drawing.Color.Transparent;
		this.panel4.Controls.Add(this.optCarriageReturnNewLine);
		this.panel4.Controls.Add(this.optEnvironmentNewLine);
		this.panel4.Location = new System.Drawing.Point(339, 276);
		this.panel4.Name = "panel4";
		this.panel4.Size = new System.Drawing.Size(289, 26);
		this.panel4.TabIndex = 8;
		// 
		// optCarriageReturnNewLine
		// 
		this.optCarriageReturnNewLine.Location = new System.Drawing.Point(192, 1);
		this.optCarriageReturnNewLine.Name = "optCarriageReturnNewLine";
		this.optCarriageReturnNewLine.Size = new System.Drawing.Size(71, 24);
		this.optCarriageReturnNewLine.TabIndex = 1;
		this.optCarriageReturnNewLine.Text = @"\r\n";
		this.optCarriageReturnNewLine.UseVisualStyleBackColor = true;
		// 
		// optEnvironmentNewLine
		// 
		this.optEnvironmentNewLine.Checked = true;
		this.optEnvironmentNewLine.Location = new System.Drawing.Point(6, 1);
		this.optEnvironmentNewLine.Name = "optEnvironmentNewLine";
		this.optEnvironmentNewLine.Size = new System.Drawing.Size(182, 24);
		this.optEnvironmentNewLine.TabIndex = 0;
		this.optEnvironmentNewLine.TabStop = true;
		this.optEnvironmentNewLine.Text = "Environment.NewLine";
		this.optEnvironmentNewLine.UseVisualStyleBackColor = true;
		// 
		// panel2
		// 
		this.panel2.BackColor = System.Drawing.Color.Transparent;
		this.panel2.Controls.Add(this.optLeaveVBDateFunctions);
		this.panel2.Controls.Add(this.optConvertVBDateMembers);
		this.panel2.Location = new System.Drawing.Point(11, 95);
		this.panel2.Name = "panel2";
		this.panel2.Size = new System.Drawing.Size(618, 26);
		this.panel2.TabIndex = 2;
		// 
		// optLeaveVBDateFunctions
		// 
		this.optLeaveVBDateFunctions.Location = new System.Drawing.Point(334, 1);
		this.optLeaveVBDateFunctions.Name = "optLeaveVBDateFunctions";
		this.optLeaveVBDateFunctions.Size = new System.Drawing.Size(282, 24);
		this.optLeaveVBDateFunctions.TabIndex = 1;
		this.optLeaveVBDateFunctions.Text = "Leave as VisualBasic namespace calls";
		this.optLeaveVBDateFunctions.UseVisualStyleBackColor = true;
		// 
		// optConvertVBDateMembers
		// 
		this.optConvertVBDateMembers.Checked = true;
		this.optConvertVBDateMembers.Location = new System.Drawing.Point(6, 1);
		this.optConvertVBDateMembers.Name = "optConvertVBDateMembers";
		this.optConvertVBDateMembers.Size = new System.Drawing.Size(326, 24);
		this.optConvertVBDateMembers.TabIndex = 0;
		this.optConvertVBDateMembers.TabStop = true;
		this.optConvertVBDateMembers.Text = "Convert VB date members to .NET members";
		this.optConvertVBDateMembers.UseVisualStyleBackColor = true;
		// 
		// panel1
		// 
		this.panel1.BackColor = System.Drawing.Color.Transparent;
		this.panel1.Controls.Add(this.optLeaveVBStringFunctions);
		this.panel1.Controls.Add(this.optConvertVBStringMembers);
		this.panel1.Location = new System.Drawing.Point(11, 30);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(618, 26);
		this.panel1.TabIndex = 1;
		// 
		// optLeaveVBStringFunctions
		// 
		this.optLeaveVBStringFunctions.Location = new System.Drawing.Point(334, 1);
		this.optLeaveVBStringFunctions.Name = "optLeaveVBStringFunctions";
		this.optLeaveVBStringFunctions.Size = new System.Drawing.Size(282, 24);
		this.optLeaveVBStringFunctions.TabIndex = 1;
		this.optLeaveVBStringFunctions.Text = "Leave as VisualBasic namespace calls";
		this.optLeaveVBStringFunctions.UseVisualStyleBackColor = true;
		// 
		// optConvertVBStringMembers
		// 
		this.optConvertVBStringMembers.Checked = true;
		this.optConvertVBStringMembers.Location = new System.Drawing.Point(6, 1);
		this.optConvertVBStringMembers.Name = "optConvertVBStringMembers";
		this.optConvertVBStringMembers.Size = new System.Drawing.Size(326, 24);
		this.optConvertVBStringMembers.TabIndex = 0;
		this.optConvertVBStringMembers.TabStop = true;
		this.optConvertVBStringMembers.Text = "Convert VB string functions to .NET members";
		this.optConvertVBStringMembers.UseVisualStyleBackColor = true;
		// 
		// linkVBNamespaceHelp
		// 
		this.linkVBNamespaceHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.linkVBNamespaceHelp.Image = ((System.Drawing.Image)(resources.GetObject("linkVBNamespaceHelp.Image")));
		this.linkVBNamespaceHelp.Location = new System.Drawing.Point(613, 10);
		this.linkVBNamespaceHelp.Name = "linkVBNamespaceHelp";
		this.linkVBNamespaceHelp.Size = new System.Drawing.Size(16, 16);
		this.linkVBNamespaceHelp.TabIndex = 0;
		this.linkVBNamespaceHelp.Click += new System.EventHandler(this.linkVBNamespaceHelp_Click);
		// 
		// label4
		// 
		this.label4.Location = new System.Drawing.Point(11, 124);
		this.label4.Name = "label4";
		this.label4.Size = new System.Drawing.Size(613, 20);
		this.label4.TabIndex = 23;
		this.label4.Text = "(Applies to DateAdd, DatePart, DateValue, Day, Hour, Minute, Month, Now, Second, " +
			"Today, && Year)";
		// 
		// label3
		// 
		this.label3.Location = new System.Drawing.Point(11, 59);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(613, 34);
		this.label3.TabIndex = 21;
		this.label3.Text = "(Applies to AscW, ChrW, Format, GetChar, InStr, InStrRev, Join, LCase, Left, Len" +
			", LTrim, Mid, Replace, Right, RTrim, Space, Split, StrComp, StrDup, Trim, && UCa" +
			"se)";
		// 
		// label2
		// 
		this.label2.Location = new System.Drawing.Point(11, 279);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(323, 20);
		this.label2.TabIndex = 7;
		this.label2.Text = "Conversion of vbCrLf and ControlChars.CrLf:";
		this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// frmVBNamespaceOptions
		// 
		this.AcceptButton = this.cmdOK;
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(638, 353);
		this.Controls.Add(this.panel9);
		this.Controls.Add(this.panel8);
		this.Controls.Add(this.panel7);
		this.Controls.Add(this.panel6);
		this.Controls.Add(this.panel4);
		this.Controls.Add(this.panel2);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.linkVBNamespaceHelp);
		this.Controls.Add(this.label4);
		this.Controls.Add(this.label3);
		this.Controls.Add(this.label2);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cmdOK);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmVBNamespaceOptions";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Microsoft.VisualBasic Namespace Options";
		this.panel9.ResumeLayout(false);
		this.panel8.ResumeLayout(false);
		this.panel7.ResumeLayout(false);
		this.panel6.ResumeLayout(false);
		this.panel4.ResumeLayout(false);
		this.panel2.ResumeLayout(false);
		this.panel1.ResumeLayout(false);
		this.ResumeLayout(false);
	}
	#endregion

    private void cmdOK_Click(object sender, EventArgs e)
    {
        // The settings are written here and nowhere else in this form.
        AppUI.Settings.ConvertVBStringMembers = optConvertVBStringMembers.Checked;
        AppUI.Settings.ConvertVBDateMembers = optConvertVBDateMembers.Checked;
        AppUI.Settings.ConvertIsNumeric = optConvertIsNumeric.Checked;
        AppUI.Settings.ConvertIsDate = optConvertIsDate.Checked;
        AppUI.Settings.ConvertVal = optConvertVal.Checked;
        AppUI.Settings.ConvertDateDiff = optConvertDateDiff.Checked;

        // The stored string is what the constructor compares against. "NewLine" restores the
        // Environment.NewLine button, and "BackslashRBackslashN" falls to the \r\n branch.
        if(optEnvironmentNewLine.Checked)
            AppUI.Settings.VB6VbCrLf = "NewLine";
        else
            AppUI.Settings.VB6VbCrLf = "BackslashRBackslashN";

        // DialogResult is set before Close so that a ShowDialog caller receives OK.
        DialogResult = DialogResult.OK;
        Close();
    }

    private void cmdCancel_Click(object sender, EventArgs e)
    {
        // Closes without writing any setting. The designer also gives this button
        // DialogResult.Cancel.
        Close();
    }

    private void linkVBNamespaceHelp_Click(object sender, EventArgs e)
    {
        AppUI.OpenHtmlHelpFile("html\\hs60.htm");
    }
}
