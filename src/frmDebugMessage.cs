/*
 * A modal dialog that shows one conversion result in three read-only boxes: where the result came
 * from, the converted line and the target line. The constructor fills the boxes and then opens the
 * dialog over AppUI.MainForm, so creating an instance blocks until the user closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


internal class frmDebugMessage : Form
{
    private TextBox txtTargetLine;
    private Label lblTarget;
    private Button cmdClose;
    private Label lblConverted;
    private TextBox txtConvertedLine;
    private TextBox txtLocationOfResult;
    private Label lblLocationType;
    private System.ComponentModel.Container components;

    internal frmDebugMessage(string convertedLine, string targetLine, SourceLocation locationType, string location)
    {
        InitializeComponent();
        // Only FileLocation and SampleLocation set the caption. Any other value leaves the
        // designer placeholder "<location type>" showing.
        if (locationType == SourceLocation.FileLocation)
        {
            lblLocationType.Text = "File: ";
        }
        else
            if (locationType == SourceLocation.SampleLocation)
        {
            lblLocationType.Text = "Sample: ";
        }

        this.Text = App.ProductName + " - Changed Conversion Results";
        txtLocationOfResult.Text = location;
        txtConvertedLine.Text = convertedLine;
        txtTargetLine.Text = targetLine;

        ShowDialog(AppUI.MainForm);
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
        this.txtTargetLine = new TextBox();
        this.lblTarget = new Label();
        this.cmdClose = new Button();
        this.lblConverted = new Label();
        this.txtConvertedLine = new TextBox();
        this.txtLocationOfResult = new TextBox();
        this.lblLocationType = new Label();
        this.SuspendLayout();

        this.txtTargetLine.AcceptsTab = true;
        this.txtTargetLine.Location = new Point(146, 70);
        this.txtTargetLine.MaxLength = 21;
        this.txtTargetLine.Name = "txtTargetLine";
        this.txtTargetLine.ReadOnly = true;
        this.txtTargetLine.Size = new Size(799, 22);
        this.txtTargetLine.TabIndex = 2;

        this.lblTarget.Location = new Point(12, 72);
        this.lblTarget.Name = "lblTarget";
        this.lblTarget.Size = new Size(102, 17);
        this.lblTarget.TabIndex = 0;
        this.lblTarget.Text = "Target line:";

        this.cmdClose.Location = new Point(870, 112);
        this.cmdClose.Name = "cmdClose";
        this.cmdClose.Size = new Size(75, 23);
        this.cmdClose.TabIndex = 2;
        this.cmdClose.Text = "Close";
        this.cmdClose.UseVisualStyleBackColor = true;
        this.cmdClose.Click += new EventHandler(this.cmdClose_Click);

        this.lblConverted.Location = new Point(12, 42);
        this.lblConverted.Name = "lblConverted";
        this.lblConverted.Size = new Size(102, 17);
        this.lblConverted.TabIndex = 5;
        this.lblConverted.Text = "Converted line:";

        this.txtConvertedLine.AcceptsTab = true;
        this.txtConvertedLine.Location = new Point(146, 40);
        this.txtConvertedLine.MaxLength = 21;
        this.txtConvertedLine.Name = "txtConvertedLine";
        this.txtConvertedLine.ReadOnly = true;
        this.txtConvertedLine.Size = new Size(799, 22);
        this.txtConvertedLine.TabIndex = 1;

        this.txtLocationOfResult.AcceptsTab = true;
        this.txtLocationOfResult.Location = new Point(146, 10);
        this.txtLocationOfResult.MaxLength = 21;
        this.txtLocationOfResult.Name = "txtLocationOfResult";
        this.txtLocationOfResult.ReadOnly = true;
        this.txtLocationOfResult.Size = new Size(799, 22);
        this.txtLocationOfResult.TabIndex = 0;

        this.lblLocationType.Location = new Point(12, 12);
        this.lblLocationType.Name = "lblLocationType";
        this.lblLocationType.Size = new Size(128, 17);
        this.lblLocationType.TabIndex = 10;
        this.lblLocationType.Text = "<location type>";

        this.AcceptButton = this.cmdClose;
        this.AutoScaleDimensions = new SizeF(96f, 96f);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.BackColor = SystemColors.Control;
        this.ClientSize = new Size(957, 147);
        this.Controls.Add(this.lblLocationType);
        this.Controls.Add(this.txtLocationOfResult);
        this.Controls.Add(this.lblConverted);
        this.Controls.Add(this.txtConvertedLine);
        this.Controls.Add(this.cmdClose);
        this.Controls.Add(this.lblTarget);
        this.Controls.Add(this.txtTargetLine);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmDebugMessage";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Changed Conversion Results";
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private void cmdClose_Click(object sender, EventArgs e)
    {
        this.Close();
    }
}
