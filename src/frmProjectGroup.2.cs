/*
 * Edits one project group as a modal dialog, or creates one when given an empty name; the
 * constructor shows the dialog itself. The constructor loads the stored group into the list, shows
 * the dialog, and after it closes reports through out parameters whether a save happened and under
 * which name. While the dialog is open, add and delete only record pending changes in an added map
 * and a removed list, and nothing reaches TorbeLio until OK. OK applies the removals, then the
 * rename or creation, then the additions. Cancel or closing the window drops the pending changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class frmProjectGroup : System.Windows.Forms.Form
{
    /// <summary>
    /// Blocks until the dialog closes. Changed comes back true only when OK stored the group,
    /// because m_strNewGroupName stays empty on every other way out. strGroupName must not be null,
    /// since its Length is read.
    /// </summary>
    internal frmProjectGroup(Form owner, out bool Changed, string strGroupName, out string strNewGroupName)
    {
        InitializeComponent();

        AppResize.ResizeForm(this);

        if (strGroupName.Length > 0)
            this.Text = "Project Group: " + strGroupName;
        else
            this.Text = "New Project Group";
        m_strOrigGroupName = strGroupName;
        txtGroup.Text = strGroupName;
        txtGroup.Focus();

        // The helper class folder row is hidden, so the project label and list move up into its
        // 50-pixel slot and the list grows by the same amount. With the designer values the list
        // goes from Top 124 and Height 158 to Top 74 and Height 208, and the form becomes 50
        // pixels shorter.
        lblCommonHelperClassFolder.Visible = false;
        txtCommonHelperClassFolder.Visible = false;
        cmdHelperClassFolder.Visible = false;
        int shift = 50;
        lblProjects.Top -= shift;
        lsvProjects.Top -= shift;
        lsvProjects.Height += shift;
        this.Height -= shift;

        // Column titles follow the configured languages, and any language not matched here keeps
        // the designer title.
        switch (LanguageSettings.SourceLanguage)
        {
            case LanguageType.VBCode:
                columnHeaderSource.Text = "VB Project";
                break;
            case LanguageType.CSharpCode:
                columnHeaderSource.Text = "C# Project";
                break;
        }
        switch (LanguageSettings.DestinationLanguage)
        {
            case LanguageType.VBCode:
                columnHeaderDestination.Text = "Converted VB Project Folder";
                break;
            case LanguageType.CSharpCode:
                columnHeaderDestination.Text = "Converted C# Project Folder";
                break;
            case LanguageType.CPlusCode:
                columnHeaderDestination.Text = "Converted C++ File Folder";
                break;
            case LanguageType.JavaCode:
                columnHeaderDestination.Text = "Converted Java File Folder";
                break;
        }

        // A new group has nothing stored yet, so the list is loaded only when an existing group is
        // edited.
        if (strGroupName.Length > 0)
            RefreshListDisplay();

        this.ShowDialog(owner);

        Changed = m_bChanged && m_strNewGroupName.Length > 0;
        if (Changed)
            strNewGroupName = m_strNewGroupName;
        else
            strNewGroupName = "";
    }

    #region Private Data Members

    /// <summary>
    /// Set by add, delete and OK, but it only reaches the caller once OK has also filled
    /// m_strNewGroupName.
    /// </summary>
    private bool m_bChanged = false;
    /// <summary>
    /// Name the dialog was opened with, empty for a new group. Loading and pending removals use
    /// this name, not the edited one.
    /// </summary>
    private string m_strOrigGroupName = "";
    private string m_strNewGroupName = "";

    /// <summary>
    /// Pending additions keyed by source project, with the destination folder as the value, so each
    /// source is queued at most once.
    /// </summary>
    private Dictionary<string, string> m_lsvAdded = new Dictionary<string, string> ();
    /// <summary>
    /// Source projects to delete from the original group when OK is pressed.
    /// </summary>
    private List<string> m_lsvRemoved = new List<string>();

    #endregion

    /// <summary>
    /// Starts the picker at the typed folder if it exists, otherwise at the common default target
    /// folder if that exists, otherwise with no start folder. An empty result leaves the text box
    /// unchanged.
    /// </summary>
    private void cmdHelperClassFolder_Click(object sender, System.EventArgs e)
    {
        string strCurrentFolder = txtCommonHelperClassFolder.Text.Trim();
        string strDefaultFolder;
        if (strCurrentFolder.Length > 0 && System.IO.Directory.Exists(strCurrentFolder))
            strDefaultFolder = strCurrentFolder;
        else if (TargetDefaultFolders.Common.Length > 0 && System.IO.Directory.Exists(TargetDefaultFolders.Common))
            strDefaultFolder = TargetDefaultFolders.Common;
        else
            strDefaultFolder = "";
        string strNewFolder = AppUI.FolderSelected("Select the target folder for the helper class files", strDefaultFolder, false, this);
        if (strNewFolder.Length > 0)
            txtCommonHelperClassFolder.Text = strNewFolder;
    }

    #region Dispose

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #endregion

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.txtGroup = new System.Windows.Forms.TextBox();
            this.lblGroupName = new System.Windows.Forms.Label();
            this.cmdHelperClassFolder = new System.Windows.Forms.Button();
            this.txtCommonHelperClassFolder = new System.Windows.Forms.TextBox();
            this.lblCommonHelperClassFolder = new System.Windows.Forms.Label();
            this.cmdDeleteProject = new System.Windows.Forms.Button();
            this.cmdAddProject = new System.Windows.Forms.Button();
            this.lblProjects = new System.Windows.Forms.Label();
            this.lsvProjects = new System.Windows.Forms.ListView();
            this.columnHeaderSource = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDestination = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // columnHeaderSource
            // 
            this.columnHeaderSource.Text = "Source Project";
            this.columnHeaderSource.Width = 242;
            // 
            // columnHeaderDestination
            // 
            this.columnHeaderDestination.Text = "Converted Project Folder";
            this.columnHeaderDestination.Width = 246;
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.Location = new System.Drawing.Point(423, 323);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 10;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOK.Location = new System.Drawing.Point(343, 323);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 9;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // txtGroup
            // 
            this.txtGroup.Location = new System.Drawing.Point(9, 24);
            this.txtGroup.Name = "txtGroup";
            this.txtGroup.Size = new System.Drawing.Size(245, 20);
            this.txtGroup.TabIndex = 1;
            // 
            // lblGroupName
            // 
            this.lblGroupName.Location = new System.Drawing.Point(9, 8);
            this.lblGroupName.Name = "lblGroupName";
            this.lblGroupName.Size = new System.Drawing.Size(262, 16);
            this.lblGroupName.TabIndex = 0;
            this.lblGroupName.Text = "&Project group name:";
            // 
            // cmdHelperClassFolder
            // 
            this.cmdHelperClassFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdHelperClassFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdHelperClassFolder.Location = new System.Drawing.Point(474, 70);
            this.cmdHelperClassFolder.Name = "cmdHelperClassFolder";
            this.cmdHelperClassFolder.Size = new System.Drawing.Size(24, 22);
            this.cmdHelperClassFolder.TabIndex = 4;
            this.cmdHelperClassFolder.Text = "...";
            this.cmdHelperClassFolder.UseVisualStyleBackColor = true;
            // 
            // txtCommonHelperClassFolder
            // 
            this.txtCommonHelperClassFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCommonHelperClassFolder.Location = new System.Drawing.Point(9, 72);
            this.txtCommonHelperClassFolder.Name = "txtCommonHelperClassFolder";
            this.txtCommonHelperClassFolder.Size = new System.Drawing.Size(459, 20);
            this.txtCommonHelperClassFolder.TabIndex = 3;
            // 
            // lblCommonHelperClassFolder
            // 
            this.lblCommonHelperClassFolder.Location = new System.Drawing.Point(9, 53);
            this.lblCommonHelperClassFolder.Name = "lblCommonHelperClassFolder";
            this.lblCommonHelperClassFolder.Size = new System.Drawing.Size(379, 16);
            this.lblCommonHelperClassFolder.TabIndex = 2;
            this.lblCommonHelperClassFolder.Text = "&Common folder for added helper classes:";
            // 
            // cmdDeleteProject
            // 
            this.cmdDeleteProject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdDeleteProject.Enabled = false;
            this.cmdDeleteProject.Location = new System.Drawing.Point(121, 288);
            this.cmdDeleteProject.Name = "cmdDeleteProject";
            this.cmdDeleteProject.Size = new System.Drawing.Size(106, 23);
            this.cmdDeleteProject.TabIndex = 8;
            this.cmdDeleteProject.Text = "&Delete Project";
            this.cmdDeleteProject.UseVisualStyleBackColor = true;
            this.cmdDeleteProject.Click += new System.EventHandler(this.cmdDeleteProject_Click);
            // 
            // cmdAddProject
            // 
            this.cmdAddProject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdAddProject.Location = new System.Drawing.Point(9, 288);
            this.cmdAddProject.Name = "cmdAddProject";
            this.cmdAddProject.Size = new System.Drawing.Size(106, 23);
            this.cmdAddProject.TabIndex = 7;
            this.cmdAddProject.Text = "&Add Project...";
            this.cmdAddProject.UseVisualStyleBackColor = true;
            this.cmdAddProject.Click += new System.EventHandler(this.cmdAddProject_Click);
            // 
            // lblProjects
            // 
            this.lblProjects.Location = new System.Drawing.Point(9, 108);
            this.lblProjects.Name = "lblProjects";
            this.lblProjects.Size = new System.Drawing.Size(196, 16);
            this.lblProjects.TabIndex = 5;
            this.lblProjects.Text = "Projects in &group:";
            // 
            // lsvProjects
            // 
            this.lsvProjects.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lsvProjects.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderSource,
            this.columnHeaderDestination});
            this.lsvProjects.FullRowSelect = true;
            this.lsvProjects.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lsvProjects.HideSelection = false;
            this.lsvProjects.Location = new System.Drawing.Point(9, 124);
            this.lsvProjects.MultiSelect = false;
            this.lsvProjects.Name = "lsvProjects";
            this.lsvProjects.Size = new System.Drawing.Size(489, 158);
            this.lsvProjects.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lsvProjects.TabIndex = 6;
            this.lsvProjects.UseCompatibleStateImageBehavior = false;
            this.lsvProjects.View = System.Windows.Forms.View.Details;
            this.lsvProjects.SelectedIndexChanged += new System.EventHandler(this.lsvProjects_SelectedIndexChanged);
            // 
            // frmProjectGroup
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(506, 354);
            this.Controls.Add(this.cmdDeleteProject);
            this.Controls.Add(this.cmdAddProject);
            this.Controls.Add(this.lblProjects);
            this.Controls.Add(this.lsvProjects);
            this.Controls.Add(this.cmdHelperClassFolder);
            this.Controls.Add(this.txtCommonHelperClassFolder);
            this.Controls.Add(this.lblCommonHelperClassFolder);
            this.Controls.Add(this.txtGroup);
            this.Controls.Add(this.lblGroupName);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(399, 342);
            this.Name = "frmProjectGroup";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "<set at runtime>";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmProjectGroup_FormClosing);
            this.Resize += new System.EventHandler(this.frmProjectGroup_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Button cmdCancel;
    private System.Windows.Forms.Button cmdOK;
    private System.Windows.Forms.Label lblGroupName;
    private System.Windows.Forms.Button cmdHelperClassFolder;
    private System.Windows.Forms.Label lblCommonHelperClassFolder;
    private System.Windows.Forms.Button cmdDeleteProject;
    private System.Windows.Forms.Button cmdAddProject;
    private System.Windows.Forms.Label lblProjects;
    private System.Windows.Forms.ListView lsvProjects;
    private System.Windows.Forms.ColumnHeader columnHeaderSource;
    private System.Windows.Forms.ColumnHeader columnHeaderDestination;
    private TextBox txtGroup;
    private TextBox txtCommonHelperClassFolder;
    private System.ComponentModel.Container components = null;

    private void cmdCancel_Click(Object sender, System.EventArgs e)
    {
        Close();
    }

    /// <summary>
    /// Checks the name before touching storage. It must be non-empty after trimming and must not
    /// belong to another group, though keeping the original name is allowed.
    /// </summary>
    private void cmdOK_Click(Object sender, System.EventArgs e)
    {
        string strNewGroupName = txtGroup.Text.Trim();
        if (strNewGroupName.Length == 0)
        {
            AppUI.DisplayMessageBox(this, "Enter a name for this project group.");
            txtGroup.Focus();
            return;
        }
        if (TorbeLio.ProjectGroupExists(strNewGroupName) && strNewGroupName != m_strOrigGroupName)
        {
            AppUI.DisplayMessageBox(this, "There is already a group with this name.");
            txtGroup.Focus();
            return;
        }

        // Removals run first and use the original name, before any rename below changes the name
        // the group is stored under.
        foreach (string strSource in m_lsvRemoved)
            TorbeLio.DeleteProjectFromProjectGroup(m_strOrigGroupName, strSource);

        // An existing group is renamed only when its name differs. An empty original name means a
        // new group is created instead.
        if (m_strOrigGroupName.Length > 0)
        {
            if (strNewGroupName != m_strOrigGroupName)
                TorbeLio.RenameProjectGroup(m_strOrigGroupName, strNewGroupName);
        }
        else
            TorbeLio.AddProjectGroup(strNewGroupName);

        // Additions use the new name, which is the group's stored name after each branch above.
        foreach (string strSource in m_lsvAdded.Keys)
            TorbeLio.AddProjectToGroup(strNewGroupName, strSource, (string)m_lsvAdded[strSource]);

        m_bChanged = true;
        m_strNewGroupName = strNewGroupName;
        
        Close();
    }

    /// <summary>
    /// The add dialog result is only queued here. A source already queued in this session is
    /// ignored, so it is neither listed nor stored twice from this dialog.
    /// </summary>
    private void cmdAddProject_Click(Object sender, System.EventArgs e)
    {
        bool bChanged;
        string strNewSourceName;
        string strNewDestName;
        new frmAddProject(this, m_strOrigGroupName, out bChanged, out strNewSourceName, out strNewDestName);

        if (bChanged)
        {
            if (!m_lsvAdded.ContainsKey(strNewSourceName))
            {
                m_lsvAdded.Add(strNewSourceName, strNewDestName);

                string[] strItems = new string[] { strNewSourceName, strNewDestName };
                System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(strItems);
                lsvProjects.Items.Add(item);

                m_bChanged = true;
            }
        }
    }

    /// <summary>
    /// Rows are identified by their first column, the source project. The source is queued for
    /// removal and dropped from the added map, so OK will not add it. A source already queued for
    /// removal and not queued for addition is left alone.
    /// </summary>
    private void cmdDeleteProject_Click(Object sender, System.EventArgs e)
    {
        if (lsvProjects.SelectedItems.Count == 1)
        {
            string strSelected = lsvProjects.SelectedItems[0].Text;

            if (!m_lsvRemoved.Contains(strSelected) || m_lsvAdded.ContainsKey(strSelected))
            {
                if (!m_lsvRemoved.Contains(strSelected))
                    m_lsvRemoved.Add(strSelected);
                m_lsvAdded.Remove(strSelected);

                // The list sorts ascending, so the row is removed by its current selected index
                // rather than by the order it was added in.
                lsvProjects.Items.RemoveAt(lsvProjects.SelectedIndices[0]);

                m_bChanged = true;
                // The selected row is gone, so the button stays off until a new selection
                // re-enables it.
                cmdDeleteProject.Enabled = false;
            }
        }
        else
        { 
            AppUI.DisplayMessageBox(this, "Select a project to delete.");
            lsvProjects.Focus();
        }
    }

    /// <summary>
    /// Rebuilds the rows from the stored projects of the original group. A null result leaves the
    /// list empty.
    /// </summary>
    private void RefreshListDisplay()
    {
        lsvProjects.Items.Clear();

        List<KeyValuePair<string, string>> projects = TorbeLio.GroupProjects(m_strOrigGroupName);
        if (projects != null)
        {
            for (int i = 0; i < projects.Count; i++)
            {
                string[] strItems = new string[] { projects[i].Key, projects[i].Value };
                System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(strItems);
                lsvProjects.Items.Add(item);
            }
        }
    }

    /// <summary>
    /// Stores the window position and size whichever way the dialog closes.
    /// </summary>
    private void frmProjectGroup_FormClosing(Object sender, FormClosingEventArgs e)
    {
        AppResize.SaveFormLocationAndSize(this);
    }

    /// <summary>
    /// Splits the list's client width evenly between the two columns using integer halves, so a
    /// width of 489 gives two columns of 244.
    /// </summary>
    private void frmProjectGroup_Resize(Object sender, System.EventArgs e)
    {
        lsvProjects.Columns[0].Width = lsvProjects.ClientSize.Width / 2;
        lsvProjects.Columns[1].Width = lsvProjects.ClientSize.Width / 2;
    }

    /// <summary>
    /// Delete is enabled only while exactly one row is selected.
    /// </summary>
    private void lsvProjects_SelectedIndexChanged(Object sender, EventArgs e)
    {
        cmdDeleteProject.Enabled = lsvProjects.SelectedItems.Count == 1;
    }
}
