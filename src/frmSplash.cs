/*
 * One form serves both as an About box and as a loading splash, chosen by showAsDialog. The
 * constructor sets the version text and the edition labels. In dialog mode it blocks until the
 * user closes the box. In splash mode it shows the form, disabled and topmost, and prepares the
 * indent settings on gp while the form is visible. It then returns with the form still open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

internal class frmSplash : Form
{
	private Label lblCaption;
    private Label lblVersion;
    private Button cmdClose;
    private PictureBox PictureBox1;
    private Label label1;
    private LinkLabel linkTSS;
    private LinkLabel linkMoreProducts;
    private Label label3;
    private Label label2;
    private Label lblProgress;
    private System.ComponentModel.Container components = null;
	internal frmSplash(bool showAsDialog)
	{
		InitializeComponent();
        int pos = 0;
        string fullversion = System.Windows.Forms.Application.ProductVersion;
        pos = fullversion.LastIndexOf(".");
        fullversion = fullversion.Substring(0,pos);
        pos = fullversion.LastIndexOf(".");
        fullversion = fullversion.Substring(0,pos);
        this.label1.Text = "Instant C#    Version " + fullversion;

        // Demo and Promo hide the two labels above the version line.
        if(EditionInfo.Edition == EditionInfo.enumEdition.Demo || EditionInfo.Edition == EditionInfo.enumEdition.Promo)
        {
            this.label3.Visible = false;
            this.label2.Visible = false;
        }
        else
        {
            string temp = "";
            this.label3.Text = temp;
        }

        string org = "";
        // An edition not matched here leaves lblProgress without text.
        if(EditionInfo.Edition == EditionInfo.enumEdition.Promo)
            this.lblProgress.Text = "This Promotional Edition of Instant C# was built for " + org;
        else if(EditionInfo.Edition == EditionInfo.enumEdition.Standard)
            this.lblProgress.Text = "This Standard Edition of Instant C# was built for " + org;
        else if(EditionInfo.Edition == EditionInfo.enumEdition.Demo)
            this.lblProgress.Text = "This is the Demo Edition of Instant C#";
        else if(EditionInfo.Edition == EditionInfo.enumEdition.Snippet)
            this.lblProgress.Text = "This Snippet Edition of Instant C# was built for " + org;

        if(showAsDialog == true)
        {
            this.Text = "About Instant C#";
            this.TopMost = false;
            this.cmdClose.Visible = true;            
            this.ShowDialog();
        }
        else
        {
            // Splash mode: disabled and without a control box, so the user cannot close or
            // interact with it during startup.
            this.Text = "Loading Instant C#...";
            this.TopMost = true;
            this.Enabled = false;
            this.cmdClose.Visible = false;
            this.ControlBox = false;
            this.Show();
            // Forces the form to paint now, because the setup below runs before the message loop
            // can repaint it.
            this.Refresh();
            // Paired with the Remove call below, around the tab setup.
            IdleSuspension.Add();
            gp.InitializePreferredTabSize();
            string pad = "";
            // PadLeft on an empty string gives that many spaces; a tab size of 4 makes TabStr four
            // spaces.
            gp.TabStr = pad.PadLeft(ConversionOptions.TabSizeForIndenting, ' ');
            IdleSuspension.Remove();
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
        this.lblCaption = new Label();
        this.lblVersion = new Label();
        this.cmdClose = new Button();
        this.PictureBox1 = new PictureBox();
        this.label1 = new Label();
        this.linkTSS = new LinkLabel();
        this.linkMoreProducts = new LinkLabel();
        this.label3 = new Label();
        this.label2 = new Label();
        this.lblProgress = new Label();
        this.SuspendLayout();

        this.lblCaption.Location = new Point(88,136);
        this.lblCaption.Name = "lblCaption";
        this.lblCaption.Size = new Size(296,32);
        this.lblCaption.TabIndex = 10;

        this.lblVersion.Location = new Point(88,120);
        this.lblVersion.Name = "lblVersion";
        this.lblVersion.Size = new Size(296,16);
        this.lblVersion.TabIndex = 9;
        this.lblVersion.Text = "Version";
        this.lblVersion.TextAlign = ContentAlignment.MiddleCenter;

        this.cmdClose.Location = new Point(160,264);
        this.cmdClose.Name = "cmdClose";
        this.cmdClose.Size = new Size(56,24);
        this.cmdClose.TabIndex = 0;
        this.cmdClose.Text = "Close";
        this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);

        this.PictureBox1.Location = new Point(384,16);
        this.PictureBox1.Name = "PictureBox1";
        this.PictureBox1.Size = new Size(32,33);
        this.PictureBox1.TabIndex = 6;
        this.PictureBox1.TabStop = false;

        this.label1.Location = new Point(208,168);
        this.label1.Name = "label1";
        this.label1.Size = new Size(176,15);
        this.label1.TabIndex = 5;
        this.label1.TextAlign = ContentAlignment.MiddleLeft;

        this.linkTSS.Location = new Point(72,248);
        this.linkTSS.Name = "linkTSS";
        this.linkTSS.Size = new Size(185,13);
        this.linkTSS.TabIndex = 15;
        this.linkTSS.TabStop = true;
        this.linkTSS.Text = "Contoso Labs";
        this.linkTSS.TextAlign = ContentAlignment.MiddleCenter;
        this.linkTSS.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkTSS_LinkClicked);

        this.linkMoreProducts.Location = new Point(72,232);
        this.linkMoreProducts.Name = "linkMoreProducts";
        this.linkMoreProducts.Size = new Size(290,14);
        this.linkMoreProducts.TabIndex = 16;
        this.linkMoreProducts.TabStop = true;
        this.linkMoreProducts.Text = "More Contoso Labs Products";
        this.linkMoreProducts.TextAlign = ContentAlignment.MiddleCenter;
        this.linkMoreProducts.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkMoreProducts_LinkClicked);

        this.label3.Location = new Point(88,104);
        this.label3.Name = "label3";
        this.label3.Size = new Size(296,14);
        this.label3.TabIndex = 17;
        this.label3.TextAlign = ContentAlignment.TopCenter;

        this.label2.Location = new Point(98,88);
        this.label2.Name = "label2";
        this.label2.Size = new Size(273,14);
        this.label2.TabIndex = 18;
        this.label2.TextAlign = ContentAlignment.TopCenter;
        
        this.lblProgress.Location = new Point(88,200);
        this.lblProgress.Name = "lblProgress";
        this.lblProgress.Size = new Size(296,20);
        this.lblProgress.TabIndex = 19;

        this.AutoScaleBaseSize = new Size(5,13);
        this.ClientSize = new Size(440,294);
        this.BackColor = Color.White;
        this.Controls.AddRange(new Control[] {
            this.lblProgress,
            this.lblCaption,
            this.lblVersion,
            this.PictureBox1,
            this.label1,
            this.cmdClose,
            this.linkTSS,
            this.linkMoreProducts,
            this.label3,
            this.label2});

        this.FormBorderStyle = FormBorderStyle.None;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmSplash";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "About Instant C#";
        this.ResumeLayout(false);
    }

	#region methods for control events
    private void linkTSS_LinkClicked(object sender,System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
        this.linkTSS.LinkVisited = true;
        // Marks the link visited, then hands the address to Process.Start.
        Process.Start("www.contoso-labs.example");
    }
    private void linkMoreProducts_LinkClicked(object sender,System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
        this.linkMoreProducts.LinkVisited = true;
        // Only constructs frmProducts; no reference to it is kept here.
        new frmProducts();
    }
    private void cmdClose_Click(object sender,System.EventArgs e)
    {
        // Reachable only in dialog mode, because the button is hidden in splash mode.
        this.Close();
    }
	#endregion
}
