/*
 * A modal, read-only viewer for the end user license agreement, shown over the given owner as soon
 * as it is constructed. The agreement text is filled in by AppUI.DisplayFormattedAgreement in the
 * Load handler, which runs as ShowDialog first shows the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


internal class frmEUA : Form
{
    private Button cmdClose;
    private RichTextBox txtEUA;
    private System.ComponentModel.Container components;

    internal frmEUA(Form owner)
    {
        InitializeComponent();
        cmdClose.Text = "Close";
        ShowDialog(owner);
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
        this.cmdClose = new Button();
        this.txtEUA = new RichTextBox();
        this.SuspendLayout();

        this.cmdClose.DialogResult = DialogResult.Cancel;
        this.cmdClose.Location = new Point(441, 470);
        this.cmdClose.Name = "cmdClose";
        this.cmdClose.Size = new Size(75, 23);
        this.cmdClose.TabIndex = 1;
        this.cmdClose.Text = "Close";
        this.cmdClose.UseVisualStyleBackColor = true;
        this.cmdClose.Click += new EventHandler(this.cmdClose_Click);

        this.txtEUA.BackColor = SystemColors.Window;
        this.txtEUA.Location = new Point(12, 12);
        this.txtEUA.Name = "txtEUA";
        this.txtEUA.ReadOnly = true;
        this.txtEUA.ScrollBars = RichTextBoxScrollBars.Vertical;
        this.txtEUA.Size = new Size(504, 448);
        this.txtEUA.TabIndex = 0;
        this.txtEUA.TabStop = false;
        this.txtEUA.Text = "";

        this.AutoScaleDimensions = new SizeF(96f, 96f);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.BackColor = SystemColors.Control;
        this.CancelButton = this.cmdClose;
        this.ClientSize = new Size(528, 503);
        this.Controls.Add(this.txtEUA);
        this.Controls.Add(this.cmdClose);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmEUA";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "End User License Agreement";
        this.Load += new EventHandler(this.frmEUA_Load);
        this.ResumeLayout(false);
    }

    private void cmdClose_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    private void frmEUA_Load(object sender, EventArgs e)
    {
        AppUI.DisplayFormattedAgreement(txtEUA, App.ProductName, App.ProductName);
    }
}
