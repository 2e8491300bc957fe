/*
 * Lists the saved project groups and lets the user add, edit or delete them, rebuilding the list
 * from TorbeLio after changes that alter the names shown. Adding and editing both run the
 * frmProjectGroup dialog, which stores its own changes. Deleting calls TorbeLio directly. A
 * form-level flag records whether anything changed, and the Close button turns it into an OK
 * dialog result for the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class frmProjectGroups : System.Windows.Forms.Form
{
    internal frmProjectGroups()
    {
        InitializeComponent();

        AppUI.MakeLinkCopyable(linkHelp, this);

        loadGroups();
    }

    #region Private Data Members

    /// <summary>
    /// Turned into DialogResult.OK when the Close button is used.
    /// </summary>
    private bool m_bChanged = false;

    #endregion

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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProjectGroups));
        this.cmdClose = new System.Windows.Forms.Button();
        this.label1 = new System.Windows.Forms.Label();
        this.cmdDeleteGroup = new System.Windows.Forms.Button();
        this.cmdEditGroup = new System.Windows.Forms.Button();
        this.cmdAddGroup = new System.Windows.Forms.Button();
        this.linkHelp = new System.Windows.Forms.LinkLabel();
        this.lsbGroups = new System.Windows.Forms.ListBox();
        this.SuspendLayout();
        // 
        // cmdClose
        // 
        this.cmdClose.Location = new System.Drawing.Point(258, 229);
        this.cmdClose.Name = "cmdClose";
        this.cmdClose.Size = new System.Drawing.Size(98, 23);
        this.cmdClose.TabIndex = 6;
        this.cmdClose.Text = "Close";
        this.cmdClose.UseVisualStyleBackColor = true;
        this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
        // 
        // label1
        // 
        this.label1.Location = new System.Drawing.Point(8, 13);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(196, 16);
        this.label1.TabIndex = 1;
        this.label1.Text = "&Project groups:";
        // 
        // cmdDeleteGroup
        // 
        this.cmdDeleteGroup.Enabled = false;
        this.cmdDeleteGroup.Location = new System.Drawing.Point(203, 187);
        this.cmdDeleteGroup.Name = "cmdDeleteGroup";
        this.cmdDeleteGroup.Size = new System.Drawing.Size(90, 23);
        this.cmdDeleteGroup.TabIndex = 5;
        this.cmdDeleteGroup.Text = "&Delete";
        this.cmdDeleteGroup.UseVisualStyleBackColor = true;
        this.cmdDeleteGroup.Click += new System.EventHandler(this.cmdDeleteGroup_Click);
        // 
        // cmdEditGroup
        // 
        this.cmdEditGroup.Enabled = false;
        this.cmdEditGroup.Location = new System.Drawing.Point(107, 187);
        this.cmdEditGroup.Name = "cmdEditGroup";
        this.cmdEditGroup.Size = new System.Drawing.Size(90, 23);
        this.cmdEditGroup.TabIndex = 4;
        this.cmdEditGroup.Text = "&Edit...";
        this.cmdEditGroup.UseVisualStyleBackColor = true;
        this.cmdEditGroup.Click += new System.EventHandler(this.cmdEditGroup_Click);
        // 
        // cmdAddGroup
        // 
        this.cmdAddGroup.Location = new System.Drawing.Point(11, 187);
        this.cmdAddGroup.Name = "cmdAddGroup";
        this.cmdAddGroup.Size = new System.Drawing.Size(90, 23);
        this.cmdAddGroup.TabIndex = 3;
        this.cmdAddGroup.Text = "&Add...";
        this.cmdAddGroup.UseVisualStyleBackColor = true;
        this.cmdAddGroup.Click += new System.EventHandler(this.cmdAddGroup_Click);
        // 
        // linkHelp
        // 
        this.linkHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.linkHelp.Image = ((System.Drawing.Image)(resources.GetObject("linkHelp.Image")));
        this.linkHelp.Location = new System.Drawing.Point(340, 10);
        this.linkHelp.Name = "linkHelp";
        this.linkHelp.Size = new System.Drawing.Size(16, 16);
        this.linkHelp.TabIndex = 0;
        this.linkHelp.Click += new System.EventHandler(this.linkHelp_Click);
        // 
        // lsbGroups
        // 
        this.lsbGroups.FormattingEnabled = true;
        this.lsbGroups.Location = new System.Drawing.Point(11, 32);
        this.lsbGroups.Name = "lsbGroups";
        this.lsbGroups.Size = new System.Drawing.Size(341, 147);
        this.lsbGroups.TabIndex = 2;
        this.lsbGroups.SelectedIndexChanged += new System.EventHandler(this.lsbGroups_SelectedIndexChanged);
        this.lsbGroups.DoubleClick += new System.EventHandler(this.lsbGroups_DoubleClick);
        // 
        // frmProjectGroups
        // 
        this.AcceptButton = this.cmdClose;
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.CancelButton = this.cmdClose;
        this.ClientSize = new System.Drawing.Size(362, 260);
        this.Controls.Add(this.lsbGroups);
        this.Controls.Add(this.linkHelp);
        this.Controls.Add(this.cmdAddGroup);
        this.Controls.Add(this.cmdEditGroup);
        this.Controls.Add(this.cmdDeleteGroup);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.cmdClose);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmProjectGroups";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Project Conversion Groups";
        this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Button cmdClose;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Button cmdDeleteGroup;
    private System.Windows.Forms.Button cmdEditGroup;
    private System.Windows.Forms.Button cmdAddGroup;
    private System.Windows.Forms.LinkLabel linkHelp;
    private System.Windows.Forms.ListBox lsbGroups;
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Close is also the form's accept and cancel button, so Enter and Escape report changes the
    /// same way as a click.
    /// </summary>
    private void cmdClose_Click(Object sender, System.EventArgs e)
    {
        if (m_bChanged)
            DialogResult = System.Windows.Forms.DialogResult.OK;
        Close();
    }

    /// <summary>
    /// Refilling the list clears the selection, so the edit and delete buttons are disabled here to
    /// match.
    /// </summary>
    private void loadGroups()
    {
        lsbGroups.Items.Clear();
        
        List<string> groups = TorbeLio.SavedProjectGroups;
        foreach (string group in groups)
            lsbGroups.Items.Add(group);

        showGroupCommands(false);
    }

    /// <summary>
    /// Returns an empty string when nothing is selected, and callers treat that as no group.
    /// </summary>
    private string selectedGroup
    {
        get
        {
            if (lsbGroups.SelectedIndex > -1)
                return lsbGroups.SelectedItem.ToString().Trim();
            else
                return "";
        }
    }

    /// <summary>
    /// Asks for confirmation only when the group still holds projects. An empty group is deleted at
    /// once.
    /// </summary>
    private void cmdDeleteGroup_Click(Object sender, System.EventArgs e)
    {
        string strGroup = selectedGroup;
        if (strGroup.Length > 0)
        {
            List<KeyValuePair<string, string>> projects = TorbeLio.GroupProjects(strGroup);
            if (projects != null && projects.Count > 0)
            {
                if (!AppUI.DisplayMessageBoxYesNo(this, "There are projects in the " + strGroup + " group. Are you sure you want to delete this group?", true))
                    return;
            }

            TorbeLio.DeleteProjectGroup(strGroup);

            m_bChanged = true;

            loadGroups();
        }
    }

    private void cmdEditGroup_Click(Object sender, System.EventArgs e)
    {
        editGroup();
    }

    private void lsbGroups_DoubleClick(Object sender, System.EventArgs e)
    {
        editGroup();
    }

    /// <summary>
    /// Shared by the Edit button and double-click. The list shows only names, so the list is
    /// reloaded and the change flag is set only when the group was saved under a different name.
    /// </summary>
    private void editGroup()
    {
        string strGroup = selectedGroup;
        if (strGroup.Length > 0)
        {
            bool bChanged;
            string strNewGroupName;
            new frmProjectGroup(this, out bChanged, strGroup, out strNewGroupName);

            if (bChanged)
            {
                if (strNewGroupName != strGroup)
                {
                    loadGroups();
                    m_bChanged = true;
                }
            }
        }
    }

    /// <summary>
    /// Passing an empty group name makes frmProjectGroup create a new group.
    /// </summary>
    private void cmdAddGroup_Click(Object sender, System.EventArgs e)
    {
        bool bChanged;
        string strNewGroupName;
        new frmProjectGroup(this, out bChanged, "", out strNewGroupName);

        if (bChanged)
        {
            loadGroups();
            m_bChanged = true;
        }
    }

    private void linkHelp_Click(Object sender, System.EventArgs e)
    {
        AppUI.ShowHtmlFile("html\\hs110.htm");
    }

    private void lsbGroups_SelectedIndexChanged(Object sender, System.EventArgs e)
    {
        showGroupCommands(lsbGroups.SelectedItems.Count == 1);
    }

    private void showGroupCommands(bool bShow)
    {
        cmdDeleteGroup.Enabled = bShow;
        cmdEditGroup.Enabled = bShow;
    }
}
