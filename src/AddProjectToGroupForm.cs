/*
 * Shows a modal dialog that asks for a source project file and a destination folder for the
 * converted output, then hands both back through the constructor's out parameters. The constructor
 * labels the two fields for App.SourceLanguage and App.TargetLanguage and calls ShowDialog. Only
 * after the dialog closes does it copy the values that cmdOK_Click stored. Cancel, Escape or
 * closing the window leave confirmed false, so the caller gets false and two empty strings. The
 * browse buttons fill the text boxes and record the chosen folders in UserPreferences as starting
 * points for the next browse.
 */
using System;
using System.IO;
using System.Windows.Forms;
#pragma warning disable 0219

internal class AddProjectToGroupForm : Form
{
	/// <summary>
	/// Set to true only by cmdOK_Click, after every check passes. The constructor reads it once
	/// ShowDialog returns.
	/// </summary>
	private bool confirmed = false;
	/// <summary>
	/// Names the group to check for duplicates. An empty name skips that check in cmdOK_Click.
	/// </summary>
	private string projectGroup = "";
	private string selectedProjectFile = "";
	private string selectedTargetFolder = "";
	private Button cmdCancel;
	private Button cmdOK;
	private Button cmdSourceProjectFile;
	private Button cmdTargetDirectory;
	private Label lblTargetProjects;
	private TextBox txtTargetProjectDirectory;
	private TextBox txtSourceProjectFile;
	private Label lblSourceProjects;
	private System.ComponentModel.Container components;
	/// <summary>
	/// Blocks in ShowDialog until the form closes, so the out parameters are assigned only after
	/// the user is done. A language that neither switch matches keeps the generic label text set in
	/// InitializeComponent.
	/// </summary>
	internal AddProjectToGroupForm(Form owner, string groupName, out bool isConfirmed, out string projectFile, out string targetFolder)
	{
		InitializeComponent();
		projectGroup = groupName;
		switch (App.SourceLanguage)
		{
			case CodeLanguage.VBCode:
				lblSourceProjects.Text = "&Original VB project file:";
				break;

			case CodeLanguage.CSharpCode:
				lblSourceProjects.Text = "&Original C# project file:";
				break;

			default:
				break;
		}
		switch (App.TargetLanguage)
		{
			case CodeLanguage.VBCode:
				lblTargetProjects.Text = "&Converted VB project folder:";
				break;

			case CodeLanguage.CSharpCode:
				lblTargetProjects.Text = "&Converted C# project folder:";
				break;

			case CodeLanguage.CPlusCode:
				lblTargetProjects.Text = "&Converted C++ file folder:";
				break;

			case CodeLanguage.JavaCode:
				lblTargetProjects.Text = "&Converted Java file folder:";
				break;

			default:
				break;
		}
		txtSourceProjectFile.Focus();
		ShowDialog(owner);

		isConfirmed = confirmed;
		if (confirmed)
		{
			projectFile = selectedProjectFile;
			targetFolder = selectedTargetFolder;
		}
		else
		{
			projectFile = "";
			targetFolder = "";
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
		cmdCancel = new Button();
		cmdOK = new Button();
		cmdSourceProjectFile = new Button();
		cmdTargetDirectory = new Button();
		lblTargetProjects = new Label();
		txtTargetProjectDirectory = new TextBox();
		txtSourceProjectFile = new TextBox();
		lblSourceProjects = new Label();
		SuspendLayout();
		cmdCancel.DialogResult = DialogResult.Cancel;
		cmdCancel.Location = new System.Drawing.Point(429, 118);
		cmdCancel.Name = "cmdCancel";
		cmdCancel.Size = new System.Drawing.Size(75, 23);
		cmdCancel.TabIndex = 7;
		cmdCancel.Text = "Cancel";
		cmdCancel.UseVisualStyleBackColor = true;
		cmdCancel.Click += cmdCancel_Click;
		cmdOK.Location = new System.Drawing.Point(349, 118);
		cmdOK.Name = "cmdOK";
		cmdOK.Size = new System.Drawing.Size(75, 23);
		cmdOK.TabIndex = 6;
		cmdOK.Text = "OK";
		cmdOK.UseVisualStyleBackColor = true;
		cmdOK.Click += cmdOK_Click;
		cmdSourceProjectFile.Location = new System.Drawing.Point(476, 29);
		cmdSourceProjectFile.Name = "cmdSourceProjectFile";
		cmdSourceProjectFile.Size = new System.Drawing.Size(28, 23);
		cmdSourceProjectFile.TabIndex = 2;
		cmdSourceProjectFile.Text = "...";
		cmdSourceProjectFile.UseVisualStyleBackColor = true;
		cmdSourceProjectFile.Click += cmdSourceProjectFile_Click;
		cmdTargetDirectory.Location = new System.Drawing.Point(476, 76);
		cmdTargetDirectory.Name = "cmdTargetDirectory";
		cmdTargetDirectory.Size = new System.Drawing.Size(28, 23);
		cmdTargetDirectory.TabIndex = 5;
		cmdTargetDirectory.Text = "...";
		cmdTargetDirectory.UseVisualStyleBackColor = true;
		cmdTargetDirectory.Click += cmdTargetDirectory_Click;
		lblTargetProjects.Location = new System.Drawing.Point(12, 58);
		lblTargetProjects.Name = "lblTargetProjects";
		lblTargetProjects.Size = new System.Drawing.Size(432, 17);
		lblTargetProjects.TabIndex = 3;
		lblTargetProjects.Text = "Converted project folder:";
		txtTargetProjectDirectory.Location = new System.Drawing.Point(12, 77);
		txtTargetProjectDirectory.Name = "txtTargetProjectDirectory";
		txtTargetProjectDirectory.Size = new System.Drawing.Size(458, 22);
		txtTargetProjectDirectory.TabIndex = 4;
		txtSourceProjectFile.Location = new System.Drawing.Point(12, 30);
		txtSourceProjectFile.Name = "txtSourceProjectFile";
		txtSourceProjectFile.Size = new System.Drawing.Size(458, 22);
		txtSourceProjectFile.TabIndex = 1;
		lblSourceProjects.Location = new System.Drawing.Point(12, 12);
		lblSourceProjects.Name = "lblSourceProjects";
		lblSourceProjects.Size = new System.Drawing.Size(432, 17);
		lblSourceProjects.TabIndex = 0;
		lblSourceProjects.Text = "Original project file:";
		AcceptButton = cmdOK;

		AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);

		AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;

		BackColor = System.Drawing.SystemColors.Control;
		CancelButton = cmdCancel;
		ClientSize = new System.Drawing.Size(517, 151);
		Controls.Add(cmdSourceProjectFile);
		Controls.Add(cmdTargetDirectory);
		Controls.Add(lblTargetProjects);
		Controls.Add(txtTargetProjectDirectory);
		Controls.Add(txtSourceProjectFile);
		Controls.Add(lblSourceProjects);
		Controls.Add(cmdOK);
		Controls.Add(cmdCancel);

		FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;

		MaximizeBox = false;
		MinimizeBox = false;
		Name = "frmAddProjectToGroup";

		ShowInTaskbar = false;

		StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;

		Text = "Add Project";
		ResumeLayout(false);
		PerformLayout();
	}
	private void cmdCancel_Click(object sender, EventArgs e)
	{
		Close();
	}
	/// <summary>
	/// The checks run in a fixed order: empty path, already in the group, file missing, then target
	/// folder. Each failure keeps the dialog open and moves focus to the field to correct. For
	/// example, a path of only spaces trims to empty and gets the first message. ValidateTargetPath
	/// also receives the source file's folder, and when it fails no message is shown here; only
	/// focus moves.
	/// </summary>
	private void cmdOK_Click(object sender, EventArgs e)
	{
		string sourceProjectFile = txtSourceProjectFile.Text.Trim();
		if (sourceProjectFile.Length == 0)
		{
			AppUI.DisplayMessageBox(this, "Select a source project.");
			txtSourceProjectFile.Focus();
			return;
		}
		if (projectGroup.Length > 0 && TorbeLio.ProjectGroupContainsProjectFile(projectGroup, sourceProjectFile))
		{
			AppUI.DisplayMessageBox(this, "This source project is already in the project group " + projectGroup);
			txtSourceProjectFile.Focus();
			return;
		}
		if (!File.Exists(sourceProjectFile))
		{
			AppUI.DisplayMessageBox(this, "The source project specified does not exist.");
			txtSourceProjectFile.Focus();
			return;
		}
		string sourceFolder = Path.GetDirectoryName(sourceProjectFile);
		string targetFolder = txtTargetProjectDirectory.Text.Trim();

		if (!FileUtility.ValidateTargetPath(targetFolder, sourceFolder))
		{
			cmdTargetDirectory.Focus();
			return;
		}
		confirmed = true;
		selectedProjectFile = sourceProjectFile;
		selectedTargetFolder = targetFolder;
		Close();
	}
	/// <summary>
	/// Picks the starting point for the file dialog in this order: the typed text if it is an
	/// existing file; else the typed text if it is an existing folder; else the remembered source
	/// folder if it still exists; else empty.
	/// </summary>
	private void cmdSourceProjectFile_Click(object sender, EventArgs e)
	{
		string initialFolder;
		string initialFile;
		string currentText = txtSourceProjectFile.Text.Trim();
		if (currentText.Length > 0 && File.Exists(currentText))
		{
			initialFile = currentText;
			initialFolder = "";
		}
		else
		{
			initialFile = "";
			if (currentText.Length > 0 && Directory.Exists(currentText))
			{
				initialFolder = currentText;
			}
			else if (UserPreferences.LastSourceProjectFolder.Length > 0 && Directory.Exists(UserPreferences.LastSourceProjectFolder))
			{
				initialFolder = UserPreferences.LastSourceProjectFolder;
			}
			else
			{
				initialFolder = "";
			}
		}

		string filter;
		// Any source language other than VB gets the C# filter. The *.vb*proj and *.cs*proj
		// patterns also match other extensions that begin and end the same way.
		if (App.SourceLanguage == CodeLanguage.VBCode)
		{
			filter = "Source Project Files (*.vbproj)|*.vb*proj";

		}
		else
		{
			filter = "C# Project Files (*.csproj)|*.cs*proj";

		}

		string selectedFile = AppUI.OpenFileSelected("Select the " + App.SourceLanguageName + " Project File", filter, App.VBNETProjectExtension, initialFolder, initialFile, this);

		// An empty result leaves both the text box and the stored preference unchanged.
		if (selectedFile.Length > 0)
		{
			txtSourceProjectFile.Text = selectedFile;
			// UserPreferences.LastSourceProjectFolder remembers the folder for the next browse. In cmdTargetDirectory_Click,
			// UserPreferences.LastTargetFolder does the same for the target folder.
			UserPreferences.LastSourceProjectFolder = Path.GetDirectoryName(selectedFile);
		}
	}
	/// <summary>
	/// Uses the same fallback as the source browse, without the file case: the typed folder if it
	/// exists, else the remembered target folder if it still exists, else empty.
	/// </summary>
	private void cmdTargetDirectory_Click(object sender, EventArgs e)
	{
		string initialFolder = "";
		if (Directory.Exists(txtTargetProjectDirectory.Text.Trim()))
		{
			initialFolder = txtTargetProjectDirectory.Text.Trim();
		}
		else if (UserPreferences.LastTargetFolder.Length > 0 && Directory.Exists(UserPreferences.LastTargetFolder))
		{
			initialFolder = UserPreferences.LastTargetFolder;
		}
		string selectedFolder = AppUI.FolderSelected("Select the Location for the Converted Project", initialFolder, true, this);

		if (selectedFolder.Length > 0)
		{
			txtTargetProjectDirectory.Text = selectedFolder;
			UserPreferences.LastTargetFolder = selectedFolder;
		}
	}
}
