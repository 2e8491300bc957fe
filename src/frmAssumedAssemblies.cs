/// <summary>
/// Edits the assemblies assumed to be referenced by a snippet (ConverterSettings.AdditionalAssemblies),
/// one per line; OK stores the trimmed text.
/// </summary>
internal class frmAssumedAssemblies : System.Windows.Forms.Form
{
	System.Windows.Forms.Label lblAdditionalAssemblies;
	System.Windows.Forms.TextBox txtAdditionalAssemblies;
	System.Windows.Forms.Button cmdCancel;
	System.Windows.Forms.Button cmdOK;

	public frmAssumedAssemblies()
	{
		InitializeComponent();
		// The box starts with the stored list, so the dialog edits the current value instead of an
		// empty one.
		txtAdditionalAssemblies.Text = ConverterSettings.AdditionalAssemblies;
	}

	private void cmdOK_Click(object sender, System.EventArgs e)
	{
		// Trim drops surrounding blanks and blank lines, but inner lines stay as typed; Cancel
		// closes through its DialogResult and writes nothing back.
		ConverterSettings.AdditionalAssemblies = txtAdditionalAssemblies.Text.Trim();
		this.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.Close();
	}

	private void InitializeComponent()
	{
		this.lblAdditionalAssemblies = new System.Windows.Forms.Label();
		this.txtAdditionalAssemblies = new System.Windows.Forms.TextBox();
		this.cmdOK = new System.Windows.Forms.Button();
		this.cmdCancel = new System.Windows.Forms.Button();
		this.SuspendLayout();
		this.lblAdditionalAssemblies.Location = new System.Drawing.Point(12, 12);
		this.lblAdditionalAssemblies.Size = new System.Drawing.Size(460, 17);
		this.lblAdditionalAssemblies.Text = "Assumed snippet assemblies (one per line):";
		this.txtAdditionalAssemblies.Location = new System.Drawing.Point(12, 34);
		this.txtAdditionalAssemblies.Multiline = true;
		this.txtAdditionalAssemblies.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		this.txtAdditionalAssemblies.Size = new System.Drawing.Size(460, 220);
		this.txtAdditionalAssemblies.TabIndex = 0;
		this.cmdOK.Location = new System.Drawing.Point(316, 266);
		this.cmdOK.Size = new System.Drawing.Size(75, 23);
		this.cmdOK.TabIndex = 1;
		this.cmdOK.Text = "OK";
		this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(397, 266);
		this.cmdCancel.Size = new System.Drawing.Size(75, 23);
		this.cmdCancel.TabIndex = 2;
		this.cmdCancel.Text = "Cancel";
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(484, 301);
		this.Controls.Add(this.lblAdditionalAssemblies);
		this.Controls.Add(this.txtAdditionalAssemblies);
		this.Controls.Add(this.cmdOK);
		this.Controls.Add(this.cmdCancel);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Assumed Snippet Assemblies";
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
