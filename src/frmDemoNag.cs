/*
 * A modal Free Edition notice that shows a message passed in by the caller and a link label that
 * opens CompanyLinks.OrderUrl. The constructor fills in the text and shows the dialog before it
 * returns. It uses AppUI.MainForm as the owner only when that form exists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


internal class frmDemoNag : Form
{
    private Button cmdClose;
    private LinkLabel linkWebsite;
    private Label lblOrder;
    private Label lblMessage;
    private System.ComponentModel.Container components;

    internal frmDemoNag(string message)
    {
        this.InitializeComponent();
        linkWebsite.Text = CompanyLinks.WebsiteUrl;
        this.Text = App.ProductName + " Free Edition";
        // Labels treat a single ampersand as a mnemonic prefix. Doubling it makes "A & B" display
        // literally instead of underlining the next character.
        lblMessage.Text = message.Replace("&", "&&");
        lblOrder.Text = "To order the Premium Edition of " + App.ProductName.Replace("&", "&&") + ", visit our website:";
        if (AppUI.MainForm != null)
        {
            ShowDialog(AppUI.MainForm);
        }
        else
        {
            ShowDialog();
        }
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
        this.lblMessage = new Label();
        this.cmdClose = new Button();
        this.linkWebsite = new LinkLabel();
        this.lblOrder = new Label();
        this.SuspendLayout();

        this.lblMessage.Location = new Point(12, 12);
        this.lblMessage.Name = "lblMessage";
        this.lblMessage.Size = new Size(549, 36);
        this.lblMessage.TabIndex = 6;
        this.lblMessage.Text = "This is the Free Edition of ...";

        this.cmdClose.DialogResult = DialogResult.Cancel;
        this.cmdClose.Location = new Point(486, 101);
        this.cmdClose.Name = "cmdClose";
        this.cmdClose.Size = new Size(75, 23);
        this.cmdClose.TabIndex = 8;
        this.cmdClose.Text = "Close";
        this.cmdClose.UseVisualStyleBackColor = true;
        this.cmdClose.Click += new EventHandler(this.cmdClose_Click);

        this.linkWebsite.Location = new Point(12, 76);
        this.linkWebsite.Name = "linkWebsite";
        this.linkWebsite.Size = new Size(394, 17);
        this.linkWebsite.TabIndex = 10;
        this.linkWebsite.TabStop = true;
        this.linkWebsite.Text = "<set at runtime>";
        this.linkWebsite.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkWebsite_LinkClicked);

        this.lblOrder.Location = new Point(12, 55);
        this.lblOrder.Name = "lblOrder";
        this.lblOrder.Size = new Size(475, 17);
        this.lblOrder.TabIndex = 11;
        this.lblOrder.Text = "To order the Premium Edition of ..., visit our website:";

        this.AcceptButton = this.linkWebsite;
        this.AutoScaleDimensions = new SizeF(96f, 96f);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.BackColor = SystemColors.Control;
        this.CancelButton = this.cmdClose;
        this.ClientSize = new Size(573, 135);
        this.Controls.Add(this.lblOrder);
        this.Controls.Add(this.linkWebsite);
        this.Controls.Add(this.cmdClose);
        this.Controls.Add(this.lblMessage);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmDemoNag";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "... Free Edition";
        this.ResumeLayout(false);
    }

    private void cmdClose_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    private void linkWebsite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        linkWebsite.LinkVisited = true;
        CompanyLinks.OpenUrl(CompanyLinks.OrderUrl);
    }
}
