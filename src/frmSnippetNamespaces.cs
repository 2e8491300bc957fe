/// <summary>
/// Lets the user choose which default namespaces are assumed when converting snippets, and enter
/// extra namespaces one per line. The constructor loads the checked states and the text from
/// ConverterSettings and words the titles for VB or C# source. OK saves the checked state of every
/// item first. It then validates each non-blank line and returns on the first rejected line,
/// leaving the form open and AdditionalNamespaces unchanged. The checkbox changes are already saved
/// by then. Cancel closes without writing anything.
/// </summary>
internal class frmSnippetNamespaces : System.Windows.Forms.Form
{
	System.Windows.Forms.CheckedListBox DefaultNamespaces;
	System.Windows.Forms.Label lblDefaultNamespaces;
	System.Windows.Forms.Label lblAdditionalNamespaces;
	System.Windows.Forms.TextBox txtAdditionalNamespaces;
	System.ComponentModel.IContainer components = null;
	System.Windows.Forms.Button cmdCancel;
	System.Windows.Forms.Button cmdOK;
	public frmSnippetNamespaces()
	{
		InitializeComponent();

		// Each item starts checked or unchecked according to the stored selection for that
		// namespace.
		foreach (string strImport in ConverterSettings.DefaultNamespaces)
		{
			DefaultNamespaces.Items.Add(strImport, ConverterSettings.IsDefaultNamespaceSelected(strImport));
		}
		DefaultNamespaces.Sorted = true;

		txtAdditionalNamespaces.Text = ConverterSettings.AdditionalNamespaces;

		// For any other source language, the designer's generic titles stay in place.
		if (App.SourceLanguage == CodeLanguage.VBCode)
		{
			this.Text = "Assumed Snippet Namespace 'Imports' Statements";
			lblDefaultNamespaces.Text = "Default assumed namespace 'Imports' statements:";
			lblAdditionalNamespaces.Text = "Additional assumed namespace 'Imports' statements (one per line):";
		}
		else if (App.SourceLanguage == CodeLanguage.CSharpCode)
		{
			this.Text = "Assumed Snippet Namespace 'using' Statements";
			lblDefaultNamespaces.Text = "Default assumed namespace 'using' statements:";
			lblAdditionalNamespaces.Text = "Additional assumed namespace 'using' statements (one per line):";
		}
	}

	private void cmdOK_Click(object sender, System.EventArgs e)
	{

		foreach (object objImportItem in DefaultNamespaces.Items)
		{
			ConverterSettings.SetDefaultNamespaceSelected(objImportItem.ToString(), DefaultNamespaces.CheckedItems.Contains(objImportItem));
		}

		string strTranslateToImport;
		// Only outer whitespace is trimmed. The stored string keeps the inner lines exactly as
		// typed, including blank lines.
		string strAdditionalImports = txtAdditionalNamespaces.Text.Trim();

		if (strAdditionalImports.Length > 0)
		{
			string[] strNameSpaces = StringFunctions.SplitLines(strAdditionalImports);

			foreach (string strItem in strNameSpaces)
			{
				strTranslateToImport = strItem.Trim();
				if (strTranslateToImport.Length > 0)
				{
					// A line such as a namespace already in the default list is rejected, so it
					// cannot appear in both lists.
					if (ConverterSettings.DefaultNamespaces.Contains(strTranslateToImport))
					{
						AppUI.DisplayMessageBox(this, "The item '" + strTranslateToImport + "' is already in the 'Default namespaces' list.");
						return;
					}
					else if (!IdentifierHelper.IsValidIdentifier(strTranslateToImport))
					{
						AppUI.DisplayMessageBox(this, "The item '" + strTranslateToImport + "' does not look like a namespace.");
						return;
					}
				}
			}
		}

		// This is reached only when every non-blank line passed both checks.
		ConverterSettings.AdditionalNamespaces = strAdditionalImports;

		// cmdOK has no designer DialogResult, so OK must be set here for the caller to see
		// success.
		this.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.Close();
	}

	private void cmdCancel_Click(object sender, System.EventArgs e)
	{
		this.Close();
	}

	private void frmSnippetNamespaces_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
	{
		CompanyLinks.OpenUrl(CompanyLinks.HelpUrl + "#snippet-namespaces");
		// Cancelling the event stops the form from entering its context-help pointer mode after
		// opening the help page.
		e.Cancel = true;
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

	//NOTE: The following procedure is required by the Windows Form Designer
	//It can be modified using the Windows Form Designer.  
	//Do not modify it using the code editor.
	private void InitializeComponent()
	{
		this.cmdCancel = new System.Windows.Forms.Button();
		this.cmdOK = new System.Windows.Forms.Button();
		this.DefaultNamespaces = new System.Windows.Forms.CheckedListBox();
		this.lblDefaultNamespaces = new System.Windows.Forms.Label();
		this.lblAdditionalNamespaces = new System.Windows.Forms.Label();
		this.txtAdditionalNamespaces = new System.Windows.Forms.TextBox();
		this.SuspendLayout();
		//
		//cmdCancel
		//
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(544, 602);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(75, 23);
		this.cmdCancel.TabIndex = 5;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new System.EventHandler(cmdCancel_Click);
		//
		//cmdOK
		//
		this.cmdOK.Location = new System.Drawing.Point(464, 602);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(75, 23);
		this.cmdOK.TabIndex = 4;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		//
		//DefaultNamespaces
		//
		this.DefaultNamespaces.CheckOnClick = true;
		this.DefaultNamespaces.FormattingEnabled = true;
		this.DefaultNamespaces.Location = new System.Drawing.Point(12, 32);
		this.DefaultNamespaces.Name = "DefaultNamespaces";
		this.DefaultNamespaces.Size = new System.Drawing.Size(608, 259);
		this.DefaultNamespaces.TabIndex = 1;
		//
		//lblDefaultNamespaces
		//
		this.lblDefaultNamespaces.Location = new System.Drawing.Point(12, 12);
		this.lblDefaultNamespaces.Name = "lblDefaultNamespaces";
		this.lblDefaultNamespaces.Size = new System.Drawing.Size(607, 17);
		this.lblDefaultNamespaces.TabIndex = 0;
		this.lblDefaultNamespaces.Text = "Default assumed namespaces:";
		//
		//lblAdditionalNamespaces
		//
		this.lblAdditionalNamespaces.Location = new System.Drawing.Point(12, 304);
		this.lblAdditionalNamespaces.Name = "lblAdditionalNamespaces";
		this.lblAdditionalNamespaces.Size = new System.Drawing.Size(607, 17);
		this.lblAdditionalNamespaces.TabIndex = 2;
		this.lblAdditionalNamespaces.Text = "Additional assumed namespaces (one per line):";
		//
		//txtAdditionalNamespaces
		//
		this.txtAdditionalNamespaces.Location = new System.Drawing.Point(12, 326);
		this.txtAdditionalNamespaces.Multiline = true;
		this.txtAdditionalNamespaces.Name = "txtAdditionalNamespaces";
		this.txtAdditionalNamespaces.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		this.txtAdditionalNamespaces.Size = new System.Drawing.Size(608, 259);
		this.txtAdditionalNamespaces.TabIndex = 3;
		//
		//frmSnippetNamespaces
		//
		this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(631, 637);
		this.Controls.Add(this.txtAdditionalNamespaces);
		this.Controls.Add(this.DefaultNamespaces);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cmdOK);
		this.Controls.Add(this.lblAdditionalNamespaces);
		this.Controls.Add(this.lblDefaultNamespaces);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.HelpButton = true;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.MinimumSize = new System.Drawing.Size(501, 346);
		this.Name = "frmSnippetNamespaces";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Assumed Snippet Namespaces";
		this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmSnippetNamespaces_HelpButtonClicked);
		this.ResumeLayout(false);
		this.PerformLayout();

	}

}
