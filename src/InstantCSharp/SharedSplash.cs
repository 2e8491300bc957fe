/*
 * One form serves as both the modal About box and the modeless loading splash, and the constructor
 * shows it, so creating it is enough. InitializeComponent builds the layout, then InitializeAbout
 * fills in version, build date and edition text. In splash mode the form stays on top and hides
 * its close controls. In About mode it blocks in ShowDialog until the user closes it, and the link
 * opens the license form owned by this window.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace InstantCSharp
{
    internal partial class SharedSplash : Form
    {

        /// <summary>
        /// In About mode, ShowDialog blocks, so the constructor returns only after the dialog has
        /// closed.
        /// </summary>
        internal SharedSplash(Form owner, bool showAsAbout)
        {
            InitializeComponent();
            InitializeAbout(showAsAbout);
            if (showAsAbout)
            {
                Text = "About " + App.ProductName;
                TopMost = false;
                ShowDialog(owner);
            }
            else
            {
                Text = "Loading " + App.ProductName + "...";
                TopMost = true;
                ControlBox = false;
                cmdClose.Visible = false;
                linkEUA.Visible = false;
                // Shrinks the window by the hidden Close button's height so no empty strip is left
                // at the bottom.
                this.Height -= cmdClose.Height;
                Show();
                // Refresh repaints at once, so the splash is drawn even if the caller keeps
                // working before returning to the message loop.
                this.Refresh();
            }
        }

        private void InitializeAbout(bool showAsAbout)
        {
            lblCopyright.Text = "Copyright © " + EUAText.CopyrightYearRange + " Brightwell Corp.";
            int dotPosition = default(int);
            string version = System.Windows.Forms.Application.ProductVersion;
            dotPosition = version.IndexOf('.');
            version = version.Substring(0, dotPosition);
            // A single ampersand in label text would be read as a mnemonic marker. Doubling it
            // shows it literally.
            string productName = App.ProductName.Replace("&", "&&");
            lblVersion.Text = productName + " (version " + version + ")";
            lblBuildDate.Text = "Build date: " + App.BuildDate;
            if (App.IsFreeEdition)
            {
                lblRegistrationCodeLabel.Visible = false;
                lblRegistrationCode.Visible = false;
                lblProduct.Text = "This is the Free Edition of " + productName;
            }
            else
            {
                lblRegistrationCode.Text = App.RegistrationCode;
                lblProduct.Text = "This is the Standard Edition of " + productName;
            }
            if (!showAsAbout)
            {
                linkEUA.Visible = false;
                cmdClose.Visible = false;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SharedSplash));
            picLogo = new System.Windows.Forms.PictureBox();
            lblRegistrationCode = new System.Windows.Forms.Label();
            lblProduct = new System.Windows.Forms.Label();
            lblRegistrationCodeLabel = new System.Windows.Forms.Label();
            linkEUA = new System.Windows.Forms.LinkLabel();
            lblVersion = new System.Windows.Forms.Label();
            cmdClose = new System.Windows.Forms.Button();
            lblCopyright = new System.Windows.Forms.Label();
            lblWarning = new System.Windows.Forms.Label();
            lblBuildDate = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)this.picLogo).BeginInit();
            this.SuspendLayout();
            //picLogo
            this.picLogo.Image = (System.Drawing.Image)resources.GetObject("picLogo.Image");
            this.picLogo.Location = new System.Drawing.Point(12, 12);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(185, 163);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picLogo.TabIndex = 0;
            this.picLogo.TabStop = false;
            //lblRegistrationCode
            this.lblRegistrationCode.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblRegistrationCode.Location = new System.Drawing.Point(455, 191);
            this.lblRegistrationCode.Name = "lblRegistrationCode";
            this.lblRegistrationCode.Size = new System.Drawing.Size(145, 20);
            this.lblRegistrationCode.TabIndex = 5;
            this.lblRegistrationCode.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //lblProduct
            this.lblProduct.Location = new System.Drawing.Point(206, 148);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new System.Drawing.Size(394, 20);
            this.lblProduct.TabIndex = 2;
            //lblRegistrationCodeLabel
            this.lblRegistrationCodeLabel.Location = new System.Drawing.Point(314, 195);
            this.lblRegistrationCodeLabel.Name = "lblRegistrationCodeLabel";
            this.lblRegistrationCodeLabel.Size = new System.Drawing.Size(137, 20);
            this.lblRegistrationCodeLabel.TabIndex = 4;
            this.lblRegistrationCodeLabel.Text = "Registration code:";
            //linkEUA
            this.linkEUA.Location = new System.Drawing.Point(11, 248);
            this.linkEUA.Name = "linkEUA";
            this.linkEUA.Size = new System.Drawing.Size(278, 16);
            this.linkEUA.TabIndex = 7;
            this.linkEUA.TabStop = true;
            this.linkEUA.Text = "Review License Agreement";
            this.linkEUA.LinkClicked += linkEUA_LinkClicked;
            //lblVersion
            this.lblVersion.Location = new System.Drawing.Point(206, 17);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(394, 16);
            this.lblVersion.TabIndex = 0;
            //cmdClose
            this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdClose.Location = new System.Drawing.Point(512, 243);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(88, 23);
            this.cmdClose.TabIndex = 8;
            this.cmdClose.Text = "Close";
            this.cmdClose.UseVisualStyleBackColor = true;
            this.cmdClose.Click += cmdClose_Click;
            //lblCopyright
            this.lblCopyright.Location = new System.Drawing.Point(11, 224);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(442, 20);
            this.lblCopyright.TabIndex = 6;
            this.lblCopyright.Text = "Copyright <year range> Brightwell Corp.";
            //lblWarning
            this.lblWarning.Location = new System.Drawing.Point(206, 46);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(394, 89);
            this.lblWarning.TabIndex = 1;
            this.lblWarning.Text = resources.GetString("lblWarning.Text");
            //lblBuildDate
            this.lblBuildDate.Location = new System.Drawing.Point(11, 197);
            this.lblBuildDate.Name = "lblBuildDate";
            this.lblBuildDate.Size = new System.Drawing.Size(285, 16);
            this.lblBuildDate.TabIndex = 3;
            //frmSharedSplash
            this.AcceptButton = this.cmdClose;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.cmdClose;
            this.ClientSize = new System.Drawing.Size(608, 273);
            this.Controls.Add(this.lblBuildDate);
            this.Controls.Add(this.lblRegistrationCode);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblRegistrationCodeLabel);
            this.Controls.Add(this.linkEUA);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.cmdClose);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.lblWarning);
            this.Controls.Add(this.picLogo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSharedSplash";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)this.picLogo).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void cmdClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Marks the link as visited, then opens the license agreement form with this window as its
        /// owner.
        /// </summary>
        private void linkEUA_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            linkEUA.LinkVisited = true;
            LicenseAgreementForm licenseForm = new LicenseAgreementForm(this);
        }

    }
}
