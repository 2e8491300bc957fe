/// <summary>
/// Modal notice that compares the user's build date with the latest one and offers a clickable
/// address for the free edition, an update, or an upgrade order. The constructor builds the
/// controls, fills the texts for the current edition and registration state, then shows itself
/// modally over the main form. Constructing it therefore blocks until the user closes it. The
/// registration code button is wired only for registered editions. A code entered through it
/// refreshes the texts, and Close saves the bypass checkbox only while that checkbox is visible.
/// </summary>
internal class frmUpdateAndUpgrade : System.Windows.Forms.Form
{
    private System.Windows.Forms.Button cmdClose;
    private System.Windows.Forms.LinkLabel linkUpdateOrUpgrade;
    private System.Windows.Forms.Label lblCaption;
    private System.Windows.Forms.Button cmdRegCode;
    private System.Windows.Forms.Label lblBuildDateOfUserVersion;
    private System.Windows.Forms.Label lblLatestBuildDate;
    private System.Windows.Forms.CheckBox chkBypassUpgradeNotification;
    private System.Windows.Forms.Label lblRegCode;
    private System.ComponentModel.Container components = null;

    internal frmUpdateAndUpgrade(bool showBypassOption)
    {
        InitializeComponent();
        InitializeText(showBypassOption);
        // ShowDialog returns only after the dialog closes, so the constructor runs until the user
        // dismisses the form.
        ShowDialog(AppUI.MainForm);
    }

    private void InitializeText(bool showBypassOption)
    {
        if (App.IsFreemium)
        {
            Text = App.ProductName + " Updates";
        }
        else if (App.RegistrationCodeExpired)
        {
            Text = App.ProductName + " Upgrades";
        }
        else
        {
            Text = App.ProductName + " Updates";
        }
        // The window title is chosen first, because the captions below use the same three-way
        // split: freemium, expired registration, or current registration.
        chkBypassUpgradeNotification.Visible = showBypassOption;

        lblLatestBuildDate.Text = "The latest available build date is " + App.LatestBuildDate + ".";
        lblBuildDateOfUserVersion.Text = "The build date of the version you are using is " + App.BuildDate + ".";

        if (App.IsFreemium)
        {
            // The ampersand is doubled so the label shows it literally instead of treating it as a
            // mnemonic prefix.
            lblCaption.Text = "Install the latest Free Edition of " + App.ProductName.Replace("&", "&&") + " at:";
            linkUpdateOrUpgrade.Text = CompanyLinks.FreeEditionsUrl;
            lblRegCode.Visible = false;
            cmdRegCode.Visible = false;
        }
        else
        {
            // The handler is attached here rather than in InitializeComponent, so freemium users
            // get a button with no action (it is also hidden for them).
            cmdRegCode.Click += cmdRegCode_Click;

            if (App.RegistrationCodeExpired)
            {
                lblCaption.Text = "Your one year of updates and support has expired - order an upgrade at:";
                linkUpdateOrUpgrade.Text = CompanyLinks.UpgradeOrderUrl;
            }
            else
            {
                lblCaption.Text = "Install the latest build of " + App.ProductName.Replace("&", "&&") + " at:";
                linkUpdateOrUpgrade.Text = CompanyLinks.UpdateInfoUrl;
                // The registration code row stays visible only when the registration has expired,
                // which is the one case where a new code is useful.
                lblRegCode.Visible = false;
                cmdRegCode.Visible = false;
            }
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // ReSharper disable once UseNullPropagation
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
        this.cmdClose = new System.Windows.Forms.Button();
        this.linkUpdateOrUpgrade = new System.Windows.Forms.LinkLabel();
        this.lblCaption = new System.Windows.Forms.Label();
        this.cmdRegCode = new System.Windows.Forms.Button();
        this.lblBuildDateOfUserVersion = new System.Windows.Forms.Label();
        this.lblLatestBuildDate = new System.Windows.Forms.Label();
        this.chkBypassUpgradeNotification = new System.Windows.Forms.CheckBox();
        this.lblRegCode = new System.Windows.Forms.Label();
        SuspendLayout();
        // 
        // cmdClose
        // 
        this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cmdClose.Location = new System.Drawing.Point(490, 143);
        this.cmdClose.Name = "cmdClose";
        this.cmdClose.Size = new System.Drawing.Size(75, 23);
        this.cmdClose.TabIndex = 7;
        this.cmdClose.Text = "Close";
        this.cmdClose.UseVisualStyleBackColor = true;
        this.cmdClose.Click += cmdClose_Click;
        // 
        // linkUpdateOrUpgrade
        // 
        this.linkUpdateOrUpgrade.Location = new System.Drawing.Point(12, 76);
        this.linkUpdateOrUpgrade.Name = "linkUpdateOrUpgrade";
        this.linkUpdateOrUpgrade.Size = new System.Drawing.Size(553, 17);
        this.linkUpdateOrUpgrade.TabIndex = 3;
        this.linkUpdateOrUpgrade.LinkClicked += linkUpdateOrUpgrade_LinkClicked;
        // 
        // lblCaption
        // 
        this.lblCaption.Location = new System.Drawing.Point(12, 58);
        this.lblCaption.Name = "lblCaption";
        this.lblCaption.Size = new System.Drawing.Size(553, 17);
        this.lblCaption.TabIndex = 2;
        // 
        // cmdRegCode
        // 
        this.cmdRegCode.Location = new System.Drawing.Point(537, 106);
        this.cmdRegCode.Name = "cmdRegCode";
        this.cmdRegCode.Size = new System.Drawing.Size(28, 23);
        this.cmdRegCode.TabIndex = 5;
        this.cmdRegCode.Text = "...";
        this.cmdRegCode.UseVisualStyleBackColor = true;
        // 
        // lblBuildDateOfUserVersion
        // 
        this.lblBuildDateOfUserVersion.Location = new System.Drawing.Point(12, 35);
        this.lblBuildDateOfUserVersion.Name = "lblBuildDateOfUserVersion";
        this.lblBuildDateOfUserVersion.Size = new System.Drawing.Size(553, 17);
        this.lblBuildDateOfUserVersion.TabIndex = 1;
        // 
        // lblLatestBuildDate
        // 
        this.lblLatestBuildDate.Location = new System.Drawing.Point(12, 12);
        this.lblLatestBuildDate.Name = "lblLatestBuildDate";
        this.lblLatestBuildDate.Size = new System.Drawing.Size(553, 17);
        this.lblLatestBuildDate.TabIndex = 0;
        // 
        // chkBypassUpgradeNotification
        // 
        this.chkBypassUpgradeNotification.Location = new System.Drawing.Point(12, 148);
        this.chkBypassUpgradeNotification.Name = "chkBypassUpgradeNotification";
        this.chkBypassUpgradeNotification.Size = new System.Drawing.Size(343, 21);
        this.chkBypassUpgradeNotification.TabIndex = 6;
        this.chkBypassUpgradeNotification.Text = "Don't show this notification again";
        this.chkBypassUpgradeNotification.UseVisualStyleBackColor = true;
        // 
        // lblRegCode
        // 
        this.lblRegCode.Location = new System.Drawing.Point(12, 108);
        this.lblRegCode.Name = "lblRegCode";
        this.lblRegCode.Size = new System.Drawing.Size(519, 17);
        this.lblRegCode.TabIndex = 4;
        this.lblRegCode.Text = "Enter the new registration code you received after ordering the upgrade:";
        // 
        // frmUpdateAndUpgrade
        // 
        this.AcceptButton = this.linkUpdateOrUpgrade;
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.CancelButton = this.cmdClose;
        this.ClientSize = new System.Drawing.Size(577, 178);
        this.Controls.Add(this.lblRegCode);
        this.Controls.Add(this.chkBypassUpgradeNotification);
        this.Controls.Add(this.lblLatestBuildDate);
        this.Controls.Add(this.lblBuildDateOfUserVersion);
        this.Controls.Add(this.cmdRegCode);
        this.Controls.Add(this.lblCaption);
        this.Controls.Add(this.linkUpdateOrUpgrade);
        this.Controls.Add(this.cmdClose);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmUpdateAndUpgrade";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Updates";
        ResumeLayout(false);

    }
    #endregion

    private void cmdClose_Click(object sender, System.EventArgs e)
    {
        // The setting is only written while the checkbox is shown, so a hidden checkbox never
        // overwrites the saved choice.
        if (chkBypassUpgradeNotification.Visible)
        {
            ConverterSettings.BypassUpgradeNotification = chkBypassUpgradeNotification.Checked;
        }
        Close();
    }

    private void linkUpdateOrUpgrade_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
    {
        linkUpdateOrUpgrade.LinkVisited = true;
        // The link text is the address itself, so whatever InitializeText put there is what opens.
        CompanyLinks.OpenUrl(linkUpdateOrUpgrade.Text);
    }

    private void cmdRegCode_Click(object sender, System.EventArgs e)
    {
        bool def;
        new frmRegCode(this, true, out def);
        if (def)
        {
            // Rebuilding with false hides the bypass checkbox, so closing afterwards leaves the
            // saved setting alone.
            InitializeText(false);
        }
    }
}
