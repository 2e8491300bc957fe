/// <summary>
/// Shows one window in either of two modes, chosen by the constructor flag: a modal About dialog
/// with a Close button, or a modeless, topmost loading window without one. The constructor fills
/// the labels from App settings and then displays the form itself, so callers only construct it. In
/// About mode, construction returns only after the user dismisses the dialog. In loading mode, the
/// window is shown, hidden from the taskbar, and painted at once. Free editions hide the
/// registration and order fields. Paid editions show the registration code and, when present, the
/// order number.
/// </summary>
internal class frmSharedSplash : System.Windows.Forms.Form
{
	private System.Windows.Forms.PictureBox picLogo;
	private System.Windows.Forms.Label lblRegistrationCodeLabel;
	private System.Windows.Forms.Label lblProductAndVersion;
	private System.Windows.Forms.Button cmdClose;
	private System.Windows.Forms.Label lblCopyright;
	private System.Windows.Forms.Label lblWarning;
	private System.Windows.Forms.Label lblBuildDate;
	private System.Windows.Forms.TextBox txtRegCode;
	private System.Windows.Forms.TextBox txtOrderNumber;
	private System.Windows.Forms.Label lblOrderNumberLabel;
	private System.ComponentModel.Container components = null;


	//AboutMessage: True to display a complete About Form (brought up from Help menu About);
	//              False to display just the logo (brought up during app load)
	internal frmSharedSplash(System.Windows.Forms.Form objParent, bool aboutMessage)
	{

		// This call is required by the Windows Form Designer.
		InitializeComponent();

		// Labels must be filled before ShowDialog, because ShowDialog blocks until the dialog
		// closes.
		InitializeLabels(aboutMessage);

		if (aboutMessage)
		{
			this.Text = "About " + App.ProductName;
			this.TopMost = false;
			this.ShowDialog(objParent);
		}
		else
		{
			this.Text = "Loading " + App.ProductName + "...";
			this.TopMost = true;
			this.ControlBox = false;
			cmdClose.Visible = false;
			// Shrinks the form by the hidden button's height so no blank strip is left where the
			// button sat.
			this.Height = this.Height - cmdClose.Height;
			this.Show();
			// Forces an immediate paint instead of waiting for the message loop to process the
			// paint request.
			this.Refresh();
		}
	}

	private void InitializeLabels(bool aboutMessage)
	{

		lblCopyright.Text = "Copyright © " + EUAText.CopyrightYearRange + " Northwind Labs";

		int i = 0;
		string strVersion = System.Windows.Forms.Application.ProductVersion;
		i = strVersion.LastIndexOf(System.Char.Parse("."));
		strVersion = strVersion.Substring(0, i); //remove last integer in Major.Minor.Revision.Build

		string strProduct = App.ProductName;
		// A Label treats a single & as a mnemonic prefix, so doubling it displays a literal
		// ampersand.
		strProduct = strProduct.Replace("&", "&&"); //to escape & character

		if (App.IsFreemium)
		{
			lblProductAndVersion.Text = strProduct + " - Free Edition (version " + strVersion + ")";
		}
		else
		{
			lblProductAndVersion.Text = strProduct + " - Premium Edition (version " + strVersion + ")";
		}

		lblBuildDate.Text = "Build date: " + App.BuildDate;
		if (App.IsFreemium)
		{
			lblRegistrationCodeLabel.Visible = false;
			txtRegCode.Visible = false;
			lblOrderNumberLabel.Visible = false;
			txtOrderNumber.Visible = false;
		}
		else
		{
			txtRegCode.Text = App.EnteredRegistrationCode;
			txtRegCode.SelectionStart = 0;
			// An empty order number hides both its label and its box rather than showing a blank
			// field.
			if (App.OrderNumber.Length > 0)
			{
				txtOrderNumber.Text = App.OrderNumber;
				txtOrderNumber.SelectionStart = 0;
			}
			else
			{
				lblOrderNumberLabel.Visible = false;
				txtOrderNumber.Visible = false;
			}
		}


		if (!aboutMessage)
		{
			cmdClose.Visible = false;
		}

	}

	//Form overrides dispose to clean up the component list.
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSharedSplash));
		this.picLogo = new System.Windows.Forms.PictureBox();
		this.lblRegistrationCodeLabel = new System.Windows.Forms.Label();
		this.lblProductAndVersion = new System.Windows.Forms.Label();
		this.cmdClose = new System.Windows.Forms.Button();
		this.lblCopyright = new System.Windows.Forms.Label();
		this.lblWarning = new System.Windows.Forms.Label();
		this.lblBuildDate = new System.Windows.Forms.Label();
		this.txtRegCode = new System.Windows.Forms.TextBox();
		this.txtOrderNumber = new System.Windows.Forms.TextBox();
		this.lblOrderNumberLabel = new System.Windows.Forms.Label();
		((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
		this.SuspendLayout();
		// 
		// picLogo
		// 
		this.picLogo.Image = (System.Drawing.Image)(resources.GetObject("picLogo.Image"));
		this.picLogo.Location = new System.Drawing.Point(12, 12);
		this.picLogo.Name = "picLogo";
		this.picLogo.Size = new System.Drawing.Size(185, 163);
		this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
		this.picLogo.TabIndex = 0;
		this.picLogo.TabStop = false;
		// 
		// lblRegistrationCodeLabel
		// 
		this.lblRegistrationCodeLabel.Location = new System.Drawing.Point(303, 195);
		this.lblRegistrationCodeLabel.Name = "lblRegistrationCodeLabel";
		this.lblRegistrationCodeLabel.Size = new System.Drawing.Size(151, 17);
		this.lblRegistrationCodeLabel.TabIndex = 4;
		this.lblRegistrationCodeLabel.Text = "Registration code:";
		// 
		// lblProductAndVersion
		// 
		this.lblProductAndVersion.Location = new System.Drawing.Point(206, 17);
		this.lblProductAndVersion.Name = "lblProductAndVersion";
		this.lblProductAndVersion.Size = new System.Drawing.Size(394, 17);
		this.lblProductAndVersion.TabIndex = 0;
		// 
		// cmdClose
		// 
		this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdClose.Location = new System.Drawing.Point(525, 268);
		this.cmdClose.Name = "cmdClose";
		this.cmdClose.Size = new System.Drawing.Size(75, 23);
		this.cmdClose.TabIndex = 10;
		this.cmdClose.Text = "Close";
		this.cmdClose.UseVisualStyleBackColor = true;
		this.cmdClose.Click += new System.EventHandler(cmdClose_Click);
		// 
		// lblCopyright
		// 
		this.lblCopyright.Location = new System.Drawing.Point(12, 249);
		this.lblCopyright.Name = "lblCopyright";
		this.lblCopyright.Size = new System.Drawing.Size(588, 17);
		this.lblCopyright.TabIndex = 8;
		this.lblCopyright.Text = "Copyright <year range> Northwind Labs";
		// 
		// lblWarning
		// 
		this.lblWarning.Location = new System.Drawing.Point(206, 43);
		this.lblWarning.Name = "lblWarning";
		this.lblWarning.Size = new System.Drawing.Size(394, 132);
		this.lblWarning.TabIndex = 1;
		this.lblWarning.Text = resources.GetString("lblWarning.Text");
		// 
		// lblBuildDate
		// 
		this.lblBuildDate.Location = new System.Drawing.Point(12, 197);
		this.lblBuildDate.Name = "lblBuildDate";
		this.lblBuildDate.Size = new System.Drawing.Size(285, 17);
		this.lblBuildDate.TabIndex = 3;
		// 
		// txtRegCode
		// 
		this.txtRegCode.Location = new System.Drawing.Point(459, 193);
		this.txtRegCode.MaxLength = 21;
		this.txtRegCode.Name = "txtRegCode";
		this.txtRegCode.ReadOnly = true;
		this.txtRegCode.Size = new System.Drawing.Size(141, 22);
		this.txtRegCode.TabIndex = 5;
		this.txtRegCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		// 
		// txtOrderNumber
		// 
		this.txtOrderNumber.Location = new System.Drawing.Point(459, 219);
		this.txtOrderNumber.MaxLength = 21;
		this.txtOrderNumber.Name = "txtOrderNumber";
		this.txtOrderNumber.ReadOnly = true;
		this.txtOrderNumber.Size = new System.Drawing.Size(141, 22);
		this.txtOrderNumber.TabIndex = 7;
		this.txtOrderNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		// 
		// lblOrderNumberLabel
		// 
		this.lblOrderNumberLabel.Location = new System.Drawing.Point(303, 221);
		this.lblOrderNumberLabel.Name = "lblOrderNumberLabel";
		this.lblOrderNumberLabel.Size = new System.Drawing.Size(150, 17);
		this.lblOrderNumberLabel.TabIndex = 6;
		this.lblOrderNumberLabel.Text = "Order number:";
		// 
		// frmSharedSplash
		// 
		this.AcceptButton = this.cmdClose;
		this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.cmdClose;
		this.ClientSize = new System.Drawing.Size(610, 301);
		this.Controls.Add(this.txtOrderNumber);
		this.Controls.Add(this.lblOrderNumberLabel);
		this.Controls.Add(this.txtRegCode);
		this.Controls.Add(this.lblBuildDate);
		this.Controls.Add(this.lblRegistrationCodeLabel);
		this.Controls.Add(this.lblProductAndVersion);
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
		((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	private void cmdClose_Click(object sender, System.EventArgs e)
	{
		this.Close();
	}
}
