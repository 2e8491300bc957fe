/*
 * A dialog for the two ConversionLog recording switches. It shows the saved log of files processed
 * in the last conversion and the lines parsed before the last cancelled conversion. The
 * constructor copies the current switches into the check boxes, dims the caption of any switch
 * that is off, and loads each log only when its switch is on and its file exists. OK writes the
 * check boxes back to ConversionLog, while Cancel and the close box change nothing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


internal class frmDiagnostics : Form
{
    private TextBox txtLastConversionProcess;
    private CheckBox chkRecordProcessByFileAndTime;
    private CheckBox chkRecordLastLinesParsed;
    private Label lblFilesProcessed;
    private Label lblLastLinesParsed;
    private TextBox txtLastCancelledConversionLinesParsed;
    private System.ComponentModel.IContainer components;
    private Button cmdCancel;
    private Button cmdOK;

    public frmDiagnostics()
    {
        this.InitializeComponent();
        if (ConversionLog.RecordProcess)
        {
            chkRecordProcessByFileAndTime.Checked = true;
        }
        else
        {
            // The check boxes start unchecked, so only the caption needs adjusting here. The
            // CheckedChanged handlers keep it in step after that.
            lblFilesProcessed.Enabled = false;
        }
        if (ConversionLog.RecordLastLines)
        {
            chkRecordLastLinesParsed.Checked = true;
        }
        else
        {
            lblLastLinesParsed.Enabled = false;
        }
        // A log file left over from an earlier run is not shown while its switch is off.
        if (ConversionLog.RecordLastLines && File.Exists(ConversionLog.LastLinesFilePath))
        {
            string text;
            FileUtility.ReadTextFile(ConversionLog.LastLinesFilePath, out text);
            txtLastCancelledConversionLinesParsed.Text = text;
        }
        if (ConversionLog.RecordProcess && File.Exists(ConversionLog.ProcessFilePath))
        {
            string text;
            FileUtility.ReadTextFile(ConversionLog.ProcessFilePath, out text);
            txtLastConversionProcess.Text = text;
        }
    }

    private void cmdOK_Click(object sender, EventArgs e)
    {
        ConversionLog.RecordProcess = chkRecordProcessByFileAndTime.Checked;
        ConversionLog.RecordLastLines = chkRecordLastLinesParsed.Checked;
        this.DialogResult = DialogResult.OK;
        this.Close();
    }

    private void cmdCancel_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    private void frmDiagnostics_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
    {
        CompanyLinks.OpenUrl(CompanyLinks.HelpUrl + "#diagnostic-options");
        // Cancelling the event stops the form from entering the context-help cursor mode after the
        // help page is opened.
        e.Cancel = true;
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
        this.cmdCancel = new Button();
        this.cmdOK = new Button();
        this.txtLastConversionProcess = new TextBox();
        this.chkRecordProcessByFileAndTime = new CheckBox();
        this.chkRecordLastLinesParsed = new CheckBox();
        this.lblFilesProcessed = new Label();
        this.lblLastLinesParsed = new Label();
        this.txtLastCancelledConversionLinesParsed = new TextBox();
        this.SuspendLayout();

        this.cmdCancel.DialogResult = DialogResult.Cancel;
        this.cmdCancel.Location = new Point(604, 556);
        this.cmdCancel.Name = "cmdCancel";
        this.cmdCancel.Size = new Size(75, 23);
        this.cmdCancel.TabIndex = 7;
        this.cmdCancel.Text = "Cancel";
        this.cmdCancel.UseVisualStyleBackColor = true;
        this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);

        this.cmdOK.Location = new Point(524, 556);
        this.cmdOK.Name = "cmdOK";
        this.cmdOK.Size = new Size(75, 23);
        this.cmdOK.TabIndex = 6;
        this.cmdOK.Text = "OK";
        this.cmdOK.UseVisualStyleBackColor = true;
        this.cmdOK.Click += new EventHandler(this.cmdOK_Click);

        this.txtLastConversionProcess.Location = new Point(71, 66);
        this.txtLastConversionProcess.Multiline = true;
        this.txtLastConversionProcess.Name = "txtLastConversionProcess";
        this.txtLastConversionProcess.ReadOnly = true;
        this.txtLastConversionProcess.ScrollBars = ScrollBars.Both;
        this.txtLastConversionProcess.Size = new Size(608, 194);
        this.txtLastConversionProcess.TabIndex = 2;

        this.chkRecordProcessByFileAndTime.Location = new Point(12, 12);
        this.chkRecordProcessByFileAndTime.Name = "chkRecordProcessByFileAndTime";
        this.chkRecordProcessByFileAndTime.Size = new Size(338, 21);
        this.chkRecordProcessByFileAndTime.TabIndex = 0;
        this.chkRecordProcessByFileAndTime.Text = "Record processing by file";
        this.chkRecordProcessByFileAndTime.UseMnemonic = false;
        this.chkRecordProcessByFileAndTime.UseVisualStyleBackColor = true;
        this.chkRecordProcessByFileAndTime.CheckedChanged += new EventHandler(this.chkRecordProcessByFileAndTime_CheckedChanged);

        this.chkRecordLastLinesParsed.Location = new Point(12, 284);
        this.chkRecordLastLinesParsed.Name = "chkRecordLastLinesParsed";
        this.chkRecordLastLinesParsed.Size = new Size(667, 21);
        this.chkRecordLastLinesParsed.TabIndex = 3;
        this.chkRecordLastLinesParsed.Text = "Record the last 100 lines of code parsed before cancelling conversion";
        this.chkRecordLastLinesParsed.UseMnemonic = false;
        this.chkRecordLastLinesParsed.UseVisualStyleBackColor = true;
        this.chkRecordLastLinesParsed.CheckedChanged += new EventHandler(this.chkRecordLastLinesParsed_CheckedChanged);

        this.lblFilesProcessed.Location = new Point(68, 46);
        this.lblFilesProcessed.Name = "lblFilesProcessed";
        this.lblFilesProcessed.Size = new Size(419, 17);
        this.lblFilesProcessed.TabIndex = 1;
        this.lblFilesProcessed.Text = "Files processed for the last conversion:";

        this.lblLastLinesParsed.Location = new Point(68, 318);
        this.lblLastLinesParsed.Name = "lblLastLinesParsed";
        this.lblLastLinesParsed.Size = new Size(462, 17);
        this.lblLastLinesParsed.TabIndex = 4;
        this.lblLastLinesParsed.Text = "Last 100 lines of the last cancelled conversion:";

        this.txtLastCancelledConversionLinesParsed.Location = new Point(71, 338);
        this.txtLastCancelledConversionLinesParsed.Multiline = true;
        this.txtLastCancelledConversionLinesParsed.Name = "txtLastCancelledConversionLinesParsed";
        this.txtLastCancelledConversionLinesParsed.ReadOnly = true;
        this.txtLastCancelledConversionLinesParsed.ScrollBars = ScrollBars.Both;
        this.txtLastCancelledConversionLinesParsed.Size = new Size(608, 194);
        this.txtLastCancelledConversionLinesParsed.TabIndex = 5;

        this.AutoScaleDimensions = new SizeF(96f, 96f);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.BackColor = SystemColors.Control;
        this.CancelButton = this.cmdCancel;
        this.ClientSize = new Size(694, 592);
        this.Controls.Add(this.lblLastLinesParsed);
        this.Controls.Add(this.txtLastCancelledConversionLinesParsed);
        this.Controls.Add(this.lblFilesProcessed);
        this.Controls.Add(this.chkRecordLastLinesParsed);
        this.Controls.Add(this.chkRecordProcessByFileAndTime);
        this.Controls.Add(this.txtLastConversionProcess);
        this.Controls.Add(this.cmdCancel);
        this.Controls.Add(this.cmdOK);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.HelpButton = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.MinimumSize = new Size(501, 346);
        this.Name = "frmDiagnostics";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Diagnostic Options";
        this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmDiagnostics_HelpButtonClicked);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private void chkRecordProcessByFileAndTime_CheckedChanged(object sender, EventArgs e)
    {
        lblFilesProcessed.Enabled = chkRecordProcessByFileAndTime.Checked;
    }

    private void chkRecordLastLinesParsed_CheckedChanged(object sender, EventArgs e)
    {
        lblLastLinesParsed.Enabled = chkRecordLastLinesParsed.Checked;
    }
}
