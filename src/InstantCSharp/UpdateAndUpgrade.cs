/*
 * A modal dialog compares the running build date with the latest one and links to a download or an
 * upgrade order page, based on edition and upgrade state. The constructor shows it over the main
 * form. In the standard edition with an upgrade required, a button takes a new registration code.
 * Accepting a code updates the application and rebuilds the text. Close saves the "don't show
 * again" choice only when that box is visible.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace InstantCSharp
{
	internal partial class UpdateAndUpgrade:System.Windows.Forms.Form
	{
		
		internal UpdateAndUpgrade(bool showBypassOption)
		{
			InitializeComponent();
			InitializeUpdateAndUpgrade(showBypassOption);
			ShowDialog(AppUI.MainForm);
		}
		
		/// <summary>
		/// Title: the free edition shows "Updates", the standard edition shows "Upgrades" when an
		/// upgrade is required and "Updates" otherwise. The link text is also the address that is
		/// opened when the link is clicked.
		/// </summary>
		private void InitializeUpdateAndUpgrade(bool showBypassOption)
		{
			if (App.IsFreeEdition)
			{
				Text = App.ProductName + " Updates";
			}
			else if (App.UpgradeRequired)
			{
				Text = App.ProductName + " Upgrades";
			}
			else
			{
				Text = App.ProductName + " Updates";
			}
			chkBypassUpgradeNotification.Visible = showBypassOption;
			lblLatestBuildDate.Text = "The latest available build date is " + App.LatestBuildDate + ".";
			lblBuildDateOfUserVersion.Text = "The build date of the version you are using is " + App.BuildDate + ".";
			if (App.IsFreeEdition)
			{
				lblCaption.Text = "Install the latest Free Edition of " + App.ProductName.Replace("&", "&&") + " at:";
				linkUpdateOrUpgrade.Text = WebLinks.FreeEditionDownload;
				lblRegCode.Visible = false;
				cmdRegCode.Visible = false;
			}
			else
			{
				// The handler is attached only outside the free edition, so in the free edition
				// the button has no handler.
				cmdRegCode.Click += cmdRegCode_Click;
				if (App.UpgradeRequired)
				{
					lblCaption.Text = "Your one year of updates and support has expired - order an upgrade at:";
					linkUpdateOrUpgrade.Text = WebLinks.UpgradeOrder;
				}
				else
				{
					lblCaption.Text = "Install the latest build of " + App.ProductName.Replace("&", "&&") + " at:";
					linkUpdateOrUpgrade.Text = WebLinks.LatestBuildDownload;
					lblRegCode.Visible = false;
					cmdRegCode.Visible = false;
				}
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
			this.cmdClose = new System.Windows.Forms.Button();
			this.linkUpdateOrUpgrade = new System.Windows.Forms.LinkLabel();
			this.lblCaption = new System.Windows.Forms.Label();
			this.cmdRegCode = new System.Windows.Forms.Button();
			this.lblBuildDateOfUserVersion = new System.Windows.Forms.Label();
			this.lblLatestBuildDate = new System.Windows.Forms.Label();
			this.chkBypassUpgradeNotification = new System.Windows.Forms.CheckBox();
			this.lblRegCode = new System.Windows.Forms.Label();
			this.SuspendLayout();
			//cmdClose
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdClose.Location = new System.Drawing.Point(459, 151);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(81, 23);
			this.cmdClose.TabIndex = 7;
			this.cmdClose.Text = "Close";
			this.cmdClose.UseVisualStyleBackColor = true;
			this.cmdClose.Click += cmdClose_Click;
			//linkUpdateOrUpgrade
			this.linkUpdateOrUpgrade.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
			this.linkUpdateOrUpgrade.Location = new System.Drawing.Point(12, 74);
			this.linkUpdateOrUpgrade.Name = "linkUpdateOrUpgrade";
			this.linkUpdateOrUpgrade.Size = new System.Drawing.Size(528, 17);
			this.linkUpdateOrUpgrade.TabIndex = 3;
			this.linkUpdateOrUpgrade.LinkClicked += linkUpdateOrUpgrade_LinkClicked;
			//lblCaption
			this.lblCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
			this.lblCaption.Location = new System.Drawing.Point(12, 56);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(528, 17);
			this.lblCaption.TabIndex = 2;
			//cmdRegCode
			this.cmdRegCode.Location = new System.Drawing.Point(459, 113);
			this.cmdRegCode.Name = "cmdRegCode";
			this.cmdRegCode.Size = new System.Drawing.Size(26, 23);
			this.cmdRegCode.TabIndex = 5;
			this.cmdRegCode.Text = "...";
			this.cmdRegCode.UseVisualStyleBackColor = true;
			//lblBuildDateOfUserVersion
			this.lblBuildDateOfUserVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
			this.lblBuildDateOfUserVersion.Location = new System.Drawing.Point(12, 33);
			this.lblBuildDateOfUserVersion.Name = "lblBuildDateOfUserVersion";
			this.lblBuildDateOfUserVersion.Size = new System.Drawing.Size(528, 17);
			this.lblBuildDateOfUserVersion.TabIndex = 1;
			//lblLatestBuildDate
			this.lblLatestBuildDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
			this.lblLatestBuildDate.Location = new System.Drawing.Point(12, 10);
			this.lblLatestBuildDate.Name = "lblLatestBuildDate";
			this.lblLatestBuildDate.Size = new System.Drawing.Size(528, 17);
			this.lblLatestBuildDate.TabIndex = 0;
			//chkBypassUpgradeNotification
			this.chkBypassUpgradeNotification.AutoSize = true;
			this.chkBypassUpgradeNotification.Location = new System.Drawing.Point(15, 156);
			this.chkBypassUpgradeNotification.Name = "chkBypassUpgradeNotification";
			this.chkBypassUpgradeNotification.Size = new System.Drawing.Size(181, 17);
			this.chkBypassUpgradeNotification.TabIndex = 6;
			this.chkBypassUpgradeNotification.Text = "Don\'t show this notification again";
			this.chkBypassUpgradeNotification.UseVisualStyleBackColor = true;
			//lblRegCode
			this.lblRegCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
			this.lblRegCode.Location = new System.Drawing.Point(12, 106);
			this.lblRegCode.Name = "lblRegCode";
			this.lblRegCode.Size = new System.Drawing.Size(417, 40);
			this.lblRegCode.TabIndex = 4;
			this.lblRegCode.Text = "Once you have ordered the upgrade, install the new build first and then click thi" + "s button to enter your new registration code:";
			//frmUpdateAndUpgrade
			this.AcceptButton = this.linkUpdateOrUpgrade;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this.cmdClose;
			this.ClientSize = new System.Drawing.Size(553, 186);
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
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			// A hidden box means the option was not offered, so the stored preference is left
			// unchanged.
			if (chkBypassUpgradeNotification.Visible)
			{
				UserOptions.BypassUpgradeNotification = chkBypassUpgradeNotification.Checked;
			}
			Close();
		}

		private void linkUpdateOrUpgrade_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			linkUpdateOrUpgrade.LinkVisited = true;
			// Opens the link's own text as the target, so the text must hold a full address.
			System.Diagnostics.Process.Start(linkUpdateOrUpgrade.Text);
		}

		/// <summary>
		/// The debugger does not stop inside this handler.
		/// </summary>
		[System.Diagnostics.DebuggerHidden]
		private void cmdRegCode_Click(object sender, System.EventArgs e)
		{
			bool registered;
			string registrationCode;
			new RegistrationCodeForm(this, true, out registered, out registrationCode);
			if (registered)
			{
				App.SetRegistrationCode(registrationCode);
				// Rebuilds the text for the new registration state and passes false so the bypass
				// box is hidden; cmdClose then does not save its value.
				InitializeUpdateAndUpgrade(false);
			}
		}
	}
}
