/*
 * Shows a modal notice for the free edition with a caller-supplied message and a link to the
 * product website. The constructor itself shows the dialog, so the caller blocks until it is
 * closed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class frmDemoNag : System.Windows.Forms.Form
{
	private Button cmdClose;
	private LinkLabel linkWebsite;
	private Label lblOrder;
	private Label lblMessage;
	private Container components;

	#region Constructor

	internal frmDemoNag(string message)
	{
		
		InitializeComponent();
		linkWebsite.Text = WebLinks.SiteCaption;
		this.Text = App.ProductName + " Free Edition";
		// Ampersands are doubled so a label shows them literally instead of treating them as
		// access-key markers.
		lblMessage.Text = message.Replace("&", "&&");

		lblOrder.Text = "To order the Standard Edition of " + App.ProductName.Replace("&", "&&") + ", visit our website:";

		// The main form is used as owner when it exists. Otherwise the dialog opens without an
		// owner.
		if (AppUI.MainForm != null)
		{
			ShowDialog(AppUI.MainForm);
		}
		else
		{
			ShowDialog();
		}
	}

	#endregion Constructor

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
		lblMessage = new Label();
		cmdClose = new Button();
		linkWebsite = new LinkLabel();
		lblOrder = new Label();
		this.SuspendLayout();
		//
		// lblMessage
		//
		lblMessage.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		lblMessage.Location = new Point(8, 8);
		lblMessage.Name = "lblMessage";
		lblMessage.Size = new Size(424, 28);
		lblMessage.TabIndex = 6;
		lblMessage.Text = "This is the Free Edition of ...";
		//
		// cmdClose
		//
		cmdClose.Location = new Point(337, 64);
		cmdClose.Name = "cmdClose";
		cmdClose.Size = new Size(92, 23);
		cmdClose.TabIndex = 8;
		cmdClose.Text = "Close";
		cmdClose.UseVisualStyleBackColor = true;
		cmdClose.Click += new EventHandler(cmdClose_Click);
		//
		// linkWebsite
		//
		linkWebsite.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		linkWebsite.Location = new Point(8, 60);
		linkWebsite.Name = "linkWebsite";
		linkWebsite.Size = new Size(323, 16);
		linkWebsite.TabIndex = 10;
		linkWebsite.TabStop = true;
		linkWebsite.Text = "<set at runtime>";
		linkWebsite.LinkClicked += new LinkLabelLinkClickedEventHandler(linkWebsite_LinkClicked);
		//
		// lblOrder
		//
		lblOrder.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		lblOrder.Location = new Point(8, 40);
		lblOrder.Name = "lblOrder";
		lblOrder.Size = new Size(424, 16);
		lblOrder.TabIndex = 11;
		lblOrder.Text = "To order the Standard Edition of ..., visit our website:";
		//
		// frmDemoNag
		//
		AcceptButton = linkWebsite;
		this.AutoScaleMode = AutoScaleMode.None;
		this.BackColor = SystemColors.Control;
		CancelButton = cmdClose;
		ClientSize = new Size(436, 93);
		this.Controls.Add(lblOrder);
		this.Controls.Add(linkWebsite);
		this.Controls.Add(cmdClose);
		this.Controls.Add(lblMessage);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		this.Name = "frmDemoNag";
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		this.Text = "... Free Edition";
		this.ResumeLayout(false);
	}

	#region Events / Button Clicks

	private void cmdClose_Click(object sender, System.EventArgs e)
	{
		Close();
	}

	private void linkWebsite_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
	{
		linkWebsite.LinkVisited = true;
        WebLinks.Open(WebLinks.SiteUrl);
	}

	#endregion Events / Button Clicks

}
