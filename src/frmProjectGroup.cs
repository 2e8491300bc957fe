/*
 * Edits a project group as a modal dialog run from its constructor; an empty passed name means a
 * new group. Additions and deletions are held in filesToAdd and filesToDelete and shown at once in
 * the list, but nothing is stored until OK. OK checks the name, applies deletions, renames or
 * creates the group, then adds projects. The out values report whether OK was used and the final
 * name; any other close gives false and an empty string.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;

internal partial class frmProjectGroup : Form
{
	public frmProjectGroup(Form owner, out bool wasChanged, string projectGroup, out string converted)
	{
		InitializeComponent();
		WindowSettings.RestoreDialogSize(this);
		
		if (projectGroup.Length > 0)
		{
			this.Text = "Project Group: " + projectGroup;
		}
		else
		{
			this.Text = "New Project Group";
		}
		currentProjectGroup = projectGroup;
		txtGroup.Text = projectGroup;
		txtGroup.Focus();

		lblCommonHelperClassFolder.Visible = false;
		txtCommonHelperClassFolder.Visible = false;
		cmdHelperClassFolder.Visible = false;
		// With the helper-folder row hidden, the label and list move up 45 pixels, the list grows
		// by 45 and the form shrinks by 45 to close the gap.
		int diff = 45;
		lblProjects.Top -= diff;
		lsvProjects.Top -= diff;
		lsvProjects.Height += diff;
		this.Height -= diff;

		// A language not listed here keeps the designer caption for that column.
		switch (App.SourceLanguage)
		{
			case CodeLanguage.VBCode:
				colFile.Text = "VB Project";
				break;
			case CodeLanguage.CSharpCode:
				colFile.Text = "C# Project";
				break;
		}
		switch (App.TargetLanguage)
		{
			case CodeLanguage.VBCode:
				colStatus.Text = "Converted VB Project Folder";
				break;
			case CodeLanguage.CSharpCode:
				colStatus.Text = "Converted C# Project Folder";
				break;
			case CodeLanguage.CPlusCode:
				colStatus.Text = "Converted C++ File Folder";
				break;
			case CodeLanguage.JavaCode:
				colStatus.Text = "Converted Java File Folder";
				break;
		}		

		if (projectGroup.Length > 0)
			PopulateFileList();

		this.ShowDialog(owner);
		wasChanged = userApplied;
		if (userApplied)
			converted = convertedGroup;
		else
			converted = "";
	}

	bool userApplied = false;
	private string currentProjectGroup = "";
	private string convertedGroup = "";
	/// <summary>
	/// Pending additions, keyed by project file, with the converted folder as the value.
	/// </summary>
	private Dictionary<string, string> filesToAdd = new Dictionary<string,string>();
	private List<string> filesToDelete = new List<string>();

	private void cmdHelperClassFolder_Click(object sender, EventArgs e)
	{
		string currentFolder = txtCommonHelperClassFolder.Text.Trim();
		string initialFolder;
		if (currentFolder.Length > 0 && Directory.Exists(currentFolder))
			initialFolder = currentFolder;
		else if (UserPreferences.LastTargetFolder.Length > 0 && Directory.Exists(UserPreferences.LastTargetFolder))
			initialFolder = UserPreferences.LastTargetFolder;
		else
			initialFolder = "";
		string folder = AppUI.FolderSelected("Select the target folder for the helper class files", initialFolder, false, this);
		if (folder.Length > 0)
			txtCommonHelperClassFolder.Text = folder;
	}

	private void cmdOK_Click(object sender, EventArgs e)
	{
		string group = txtGroup.Text.Trim();
		// An empty name is refused, and so is a taken name unless it is this group's own unchanged
		// name.
		if (group.Length == 0)
		{
			AppUI.DisplayMessageBox(this, "Enter a name for this project group.");
			txtGroup.Focus();
			return;
		}
		else if (TorbeLio.ProjectGroupExists(group) && group != currentProjectGroup)
		{
			AppUI.DisplayMessageBox(this, "There is already a group with this name.");
			txtGroup.Focus();
			return;
		}
		// Deletions are applied under the old name, before any rename.
		foreach (string file in filesToDelete)
		{			
			TorbeLio.DeleteProjectFromProjectGroup(currentProjectGroup, file);
		}
		if (currentProjectGroup.Length > 0)
		{
			if (group != currentProjectGroup)
			{
				TorbeLio.RenameProjectGroup(currentProjectGroup, group);
			}
		}
		else
		{
			TorbeLio.AddProjectGroup(group);
		}
		// Additions use the new name, after the group is renamed or created.
		foreach (string key in filesToAdd.Keys)
		{ 
			TorbeLio.AddProjectToGroup(group, key, filesToAdd[key]);
		}
		userApplied = true;
		convertedGroup = group;
		this.Close();
	}

	private void cmdCancel_Click(object sender, EventArgs e)
	{		
		this.Close();
	}

	private void cmdAddProject_Click(object sender, EventArgs e)
	{
		bool addProject;
		string fileName, projectPath;
		new AddProjectToGroupForm(this, currentProjectGroup, out addProject, out fileName, out projectPath);
		// A file already pending addition is ignored, so it is not listed twice.
		if (addProject && !filesToAdd.ContainsKey(fileName))
		{
			filesToAdd.Add(fileName, projectPath);
			string[] values = { fileName, projectPath };
			ListViewItem lvi = new ListViewItem(values);
			lsvProjects.Items.Add(lvi);
		}
	}

	private void cmdDeleteProject_Click(object sender, EventArgs e)
	{
		if (lsvProjects.SelectedItems.Count == 1)
		{
			string fileName = lsvProjects.SelectedItems[0].Text;
			// Example: a stored project deleted, added again, then deleted again ends with one
			// queued deletion and no addition, because the second delete drops the pending
			// addition and the deletion is not queued twice.
			if (!filesToDelete.Contains(fileName) || filesToAdd.ContainsKey(fileName))
			{
				if (!filesToDelete.Contains(fileName))
					filesToDelete.Add(fileName);
				filesToAdd.Remove(fileName);
				lsvProjects.Items.RemoveAt(lsvProjects.SelectedIndices[0]);
				cmdDeleteProject.Enabled = false;
			}
		}
		else
		{
			AppUI.DisplayMessageBox(this, "Select a project to delete.");
			lsvProjects.Focus();
		}
	}

	private void PopulateFileList()
	{
		lsvProjects.Items.Clear();
		List<KeyValuePair<string, string>> projects = TorbeLio.GroupProjects(currentProjectGroup);
		if (projects != null)
		{
			for (int i = 0; i < projects.Count; i++)
			{			
				string[] values = { projects[i].Key, projects[i].Value };
				ListViewItem lvi = new ListViewItem(values);
				lsvProjects.Items.Add(lvi);		
			}
		}
	}

	private void frmProjectGroup_FormClosing(object sender, FormClosingEventArgs e)
	{
		WindowSettings.SaveDialogSize(this);		
	}

	private void lsvProjects_SelectedIndexChanged(object sender, EventArgs e)
	{
		// This enables Delete only while one row is selected, matching the check in
		// cmdDeleteProject_Click.
		cmdDeleteProject.Enabled = (lsvProjects.SelectedItems.Count == 1);
	}
}
