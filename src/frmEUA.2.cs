/*
 * Shows the license agreement as rich text, loaded in the constructor. One constructor only
 * displays it for reading. The other asks the user to accept it and returns the answer through a
 * ref bool once the modal dialog closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class frmEUA : Form
{
	private bool isAccepted;
	private Button cmdAccept;
	private Button cmdCancel;
	private RichTextBox txtEUA;
	private Button cmdDecline;
	private Container components;

	/// <summary>
	/// View-only mode: the Accept and Decline buttons are hidden and Cancel is relabelled Close.
	/// </summary>
	internal frmEUA(Form owner)
	{
		
		InitializeComponent();
		LoadAgreement();
		cmdDecline.Visible = false;
		cmdAccept.Visible = false;
		cmdCancel.Text = "Close";

		ShowDialog(owner);
	}
	internal frmEUA(ref bool accepted)
	{
		
		InitializeComponent();
		LoadAgreement();

		ShowDialog();
		// Only the Accept button sets isAccepted, so declining, cancelling or closing the window
		// all return false.
		accepted = isAccepted;
	}

	private void LoadAgreement()
	{
		AppUI.LoadRichText(txtEUA, LicenseAgreement.RtfText, LicenseAgreement.PlainText);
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
		cmdAccept = new Button();
		cmdCancel = new Button();
		txtEUA = new RichTextBox();
		cmdDecline = new Button();
		this.SuspendLayout();
		//
		// cmdAccept
		//
		cmdAccept.Location = new Point(356, 467);
		cmdAccept.Name = "cmdAccept";
		cmdAccept.Size = new Size(75, 23);
		cmdAccept.TabIndex = 2;
		cmdAccept.Text = "I &Accept";
		cmdAccept.UseVisualStyleBackColor = true;
		cmdAccept.Click += new EventHandler(cmdAccept_Click);
		//
		// cmdCancel
		//
		cmdCancel.Location = new Point(436, 467);
		cmdCancel.Name = "cmdCancel";
		cmdCancel.Size = new Size(75, 23);
		cmdCancel.TabIndex = 3;
		cmdCancel.Text = "Cancel";
		cmdCancel.UseVisualStyleBackColor = true;
		cmdCancel.Click += new EventHandler(cmdCancel_Click);
		//
		// txtEUA
		//
		txtEUA.BackColor = SystemColors.Window;
		txtEUA.Location = new Point(8, 8);
		txtEUA.Name = "txtEUA";
		txtEUA.ReadOnly = true;
		txtEUA.ScrollBars = RichTextBoxScrollBars.Vertical;
		txtEUA.Size = new Size(504, 448);
		txtEUA.TabIndex = 0;
		txtEUA.TabStop = false;
		txtEUA.Text = "";
		//
		// cmdDecline
		//
		cmdDecline.Location = new Point(276, 467);
		cmdDecline.Name = "cmdDecline";
		cmdDecline.Size = new Size(75, 23);
		cmdDecline.TabIndex = 1;
		cmdDecline.Text = "I &Decline";
		cmdDecline.UseVisualStyleBackColor = true;
		cmdDecline.Click += new EventHandler(cmdDecline_Click);
		//
		// frmEUA
		//
		AcceptButton = cmdAccept;
		this.AutoScaleMode = AutoScaleMode.None;
		this.AutoScroll = true;
		this.BackColor = SystemColors.Control;
		CancelButton = cmdCancel;
		ClientSize = new Size(520, 499);
		this.Controls.Add(cmdDecline);
		this.Controls.Add(txtEUA);
		this.Controls.Add(cmdCancel);
		this.Controls.Add(cmdAccept);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		this.Name = "frmEUA";
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		this.Text = "End User License Agreement";
		this.ResumeLayout(false);
	}

	private void cmdCancel_Click(object sender, System.EventArgs e)
	{
		Close();
	}

	private void cmdAccept_Click(object sender, System.EventArgs e)
	{
		isAccepted = true;
		Close();
	}

	private void cmdDecline_Click(object sender, System.EventArgs e)
	{
		Close();
	}
}
