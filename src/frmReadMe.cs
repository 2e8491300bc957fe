/*
 * Builds and shows a tips window. The text starts with a common header, and one further block is
 * appended according to the edition: Demo, Snippet, or any other edition. The constructor shows
 * the form itself, either modeless and topmost or modal. In the modal case, constructing it blocks
 * until the user closes the window. The link opens an external page through CompanyLinks.OpenUrl.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

internal class frmReadMe : Form
{
    private TextBox txtReadMe;
    private LinkLabel linkFAQ;
    private System.Windows.Forms.Button cmdClose;
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// Callers only construct the form; showAsTopmost decides whether construction returns at once
    /// or waits for the window to close.
    /// </summary>
    internal frmReadMe(bool showAsTopmost)
    {
        InitializeComponent();
        // A read-only TextBox paints a grey background by default; white makes the tips read like
        // a page.
        this.txtReadMe.BackColor = Color.White;

        string read = "WELCOME TO INSTANT C# !\r\n\r\n" +
            "Here are a few tips to get you started:\r\n\r\n" +
            "- Use F1, the question mark toolbar button, or 'Context Help' on the main menu for help."
            ;
        // Each block starts with blank lines to separate it from the header. The multiline TextBox
        // needs \r\n to break lines. The final else covers every edition other than Demo and
        // Snippet.
        if(EditionInfo.Edition == EditionInfo.enumEdition.Demo)
        {
            read += "\r\n";
            read += "\r\n- The code snippet samples are available from the context menu on the 'Snippet Converter' tab.";
            read += "\r\n";
            read += "\r\n- This Demo Edition of Instant C# converts entire projects up to a maximum of 500 lines (the Standard Edition has no practical limit).";
            read += "\r\n";
            read += "\r\n- This Demo Edition of Instant C# converts code snippets up to a maximum of 100 lines (the Standard Edition has no practical limit).";
            read += "\r\n";
            read += "\r\n- After you\'ve entered a code snippet for conversion, click on the wrench toolbar button, 'Convert' on the context menu, or 'Convert Snippet' (Ctrl-S) on the main menu.";
            read += "\r\n";
        }
        else if(EditionInfo.Edition == EditionInfo.enumEdition.Snippet)
        {
            read += "\r\n";
            read += "\r\n- The code snippet samples are available from the context menu.";
            read += "\r\n";
            read += "\r\n- This Snippet Edition of Instant C# converts code snippets only, not projects.";
            read += "\r\n";
            read += "\r\n- After you\'ve entered a code snippet for conversion, click on the wrench toolbar button or 'Convert' on the context menu.";
            read += "\r\n";
        }
        else
        {
            read += "\r\n";
            read += "\r\n- The code snippet samples are available from the context menu on the 'Snippet Converter' tab.";
            read += "\r\n";
            read += "\r\n- After you\'ve selected the VB.NET project and the C# target directory, click on the wrench toolbar button, or click on 'Convert Project' (Ctrl-P) on the main menu.";
            read += "\r\n";
            read += "\r\n- After you\'ve entered a code snippet for conversion, click on the wrench toolbar button, 'Convert' on the context menu, or 'Convert Snippet' (Ctrl-S) on the main menu.";
            read += "\r\n";
        }
        this.txtReadMe.Text = read;
        // Puts the caret at the start so the text opens scrolled to the top.
        this.txtReadMe.SelectionStart = 0;
        // Show returns immediately and leaves the window above others. ShowDialog keeps this
        // constructor running until the window is closed.
        if(showAsTopmost == true)
        {
            this.TopMost = true;
            this.Show();
        }
        else
        {
            this.TopMost = false;
            this.ShowDialog();
        }        
    }
    protected override void Dispose(bool disposing)
    {
        if(disposing)
        {
            if(components != null)
                components.Dispose();
        }
        base.Dispose(disposing);
    }
	private void InitializeComponent()
    {
        this.txtReadMe = new TextBox();
        this.linkFAQ = new LinkLabel();
        this.cmdClose = new Button();
        this.SuspendLayout();

        this.txtReadMe.Font = new Font("Arial",9.75F,FontStyle.Bold,GraphicsUnit.Point,((Byte)(0)));
        this.txtReadMe.Location = new Point(8,8);
        this.txtReadMe.Multiline = true;
        this.txtReadMe.Name = "txtReadMe";
        this.txtReadMe.ReadOnly = true;
        this.txtReadMe.ScrollBars = ScrollBars.Vertical;
        this.txtReadMe.Size = new Size(460,400);
        this.txtReadMe.TabIndex = 0;
        this.txtReadMe.Text = "";

		this.linkFAQ.Location = new System.Drawing.Point(8,416);
        this.linkFAQ.Name = "linkFAQ";
        this.linkFAQ.Size = new System.Drawing.Size(264, 16);
        this.linkFAQ.TabIndex = 7;
        this.linkFAQ.TabStop = true;
        this.linkFAQ.Text = "Instant C# Product Information and FAQ";
        this.linkFAQ.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkFAQ_LinkClicked);

        this.cmdClose.DialogResult = DialogResult.OK;
        this.cmdClose.Location = new Point(392,416);
        this.cmdClose.Name = "cmdClose";
        this.cmdClose.TabIndex = 8;
        this.cmdClose.Text = "Close";
        this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);

        this.AutoScaleBaseSize = new Size(5,13);
        this.ClientSize = new Size(478,444);
        this.Controls.AddRange(new Control[] {
            this.cmdClose,
            this.linkFAQ,
            this.txtReadMe
            });

        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmReadMe";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Introduction to Instant C#";
        this.ResumeLayout(false);
    }

	#region methods for button clicks
    private void linkFAQ_LinkClicked(object sender,System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
        // Changes the link to its visited colour before opening the page.
        this.linkFAQ.LinkVisited = true;
        CompanyLinks.OpenUrl("www.contoso-labs.example");
    }
    private void cmdClose_Click(object sender,System.EventArgs e)
    {
        // cmdClose also has DialogResult.OK, so a modal showing reports OK.
        this.Close();
    }
	#endregion
}
