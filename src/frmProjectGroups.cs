/*
 * Shows the saved project conversion groups in a list and lets the user add, rename or delete
 * them. Each change goes through TorbeLio or frmProjectGroup, then LoadGroups rebuilds the list
 * from TorbeLio.SavedProjectGroups. m_bChanged records that something changed, so closing returns
 * OK rather than the Close button's Cancel result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class frmProjectGroups : Form
{
    /// <summary>
    /// Set after an add, a rename or a delete, and read only by cmdClose_Click.
    /// </summary>
    private bool m_bChanged;
    private Button cmdClose;
    private Label label1;
    private Button cmdDeleteGroup;
    private Button cmdEditGroup;
    private Button cmdAddGroup;
    private ListBox lsbGroups;
    private IContainer components;
    internal frmProjectGroups()
    {
        InitializeComponent();
        LoadGroups();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    // Start of Windows Form Designer generated code.

    private void InitializeComponent()
    {
        cmdClose = new Button();
        label1 = new Label();
        cmdDeleteGroup = new Button();
        cmdEditGroup = new Button();
        cmdAddGroup = new Button();
        lsbGroups = new ListBox();
        SuspendLayout();
        // 
        // cmdClose
        // 
        cmdClose.DialogResult = DialogResult.Cancel;
        cmdClose.Location = new System.Drawing.Point(344, 214);
        cmdClose.Name = "cmdClose";
        cmdClose.Size = new System.Drawing.Size(75, 23);
        cmdClose.TabIndex = 6;
        cmdClose.Text = "Close";
        cmdClose.UseVisualStyleBackColor = true;
        cmdClose.Click += cmdClose_Click;
        // 
        // label1
        // 
        label1.Location = new System.Drawing.Point(12, 12);
        label1.Name = "label1";
        label1.Size = new System.Drawing.Size(196, 17);
        label1.TabIndex = 1;
        label1.Text = "Project groups:";
        // 
        // cmdDeleteGroup
        // 
        cmdDeleteGroup.Enabled = false;
        cmdDeleteGroup.Location = new System.Drawing.Point(174, 188);
        cmdDeleteGroup.Name = "cmdDeleteGroup";
        cmdDeleteGroup.Size = new System.Drawing.Size(75, 23);
        cmdDeleteGroup.TabIndex = 5;
        cmdDeleteGroup.Text = "&Delete";
        cmdDeleteGroup.UseVisualStyleBackColor = true;
        cmdDeleteGroup.Click += cmdDeleteGroup_Click;
        // 
        // cmdEditGroup
        // 
        cmdEditGroup.Enabled = false;
        cmdEditGroup.Location = new System.Drawing.Point(93, 188);
        cmdEditGroup.Name = "cmdEditGroup";
        cmdEditGroup.Size = new System.Drawing.Size(75, 23);
        cmdEditGroup.TabIndex = 4;
        cmdEditGroup.Text = "&Edit...";
        cmdEditGroup.UseVisualStyleBackColor = true;
        cmdEditGroup.Click += cmdEditGroup_Click;
        // 
        // cmdAddGroup
        // 
        cmdAddGroup.Location = new System.Drawing.Point(12, 188);
        cmdAddGroup.Name = "cmdAddGroup";
        cmdAddGroup.Size = new System.Drawing.Size(75, 23);
        cmdAddGroup.TabIndex = 3;
        cmdAddGroup.Text = "&Add...";
        cmdAddGroup.UseVisualStyleBackColor = true;
        cmdAddGroup.Click += cmdAddGroup_Click;
        // 
        // lsbGroups
        // 
        lsbGroups.FormattingEnabled = true;
        lsbGroups.ItemHeight = 16;
        lsbGroups.Location = new System.Drawing.Point(12, 31);
        lsbGroups.Name = "lsbGroups";
        lsbGroups.Size = new System.Drawing.Size(407, 148);
        lsbGroups.TabIndex = 2;
        lsbGroups.SelectedIndexChanged += lsbGroups_SelectedIndexChanged;
        lsbGroups.DoubleClick += lsbGroups_DoubleClick;
        // 
        // frmProjectGroups
        // 
        AcceptButton = cmdClose;
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        BackColor = System.Drawing.SystemColors.Control;
        CancelButton = cmdClose;
        ClientSize = new System.Drawing.Size(431, 248);
        Controls.Add(lsbGroups);
        Controls.Add(cmdAddGroup);
        Controls.Add(cmdEditGroup);
        Controls.Add(cmdDeleteGroup);
        Controls.Add(label1);
        Controls.Add(cmdClose);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        HelpButton = true;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "frmProjectGroups";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Project Conversion Groups";
        HelpButtonClicked += frmProjectGroups_HelpButtonClicked;
        ResumeLayout(false);

    }

    // End of Windows Form Designer generated code.

    private void cmdClose_Click(object sender, EventArgs e)
    {
        // cmdClose is both the accept and the cancel button and carries DialogResult.Cancel, so
        // Enter and Escape also come here, and the caller sees OK only after a change.
        if (m_bChanged)
        {
            DialogResult = DialogResult.OK;
        }
        Close();
    }

    private void LoadGroups()
    {
        lsbGroups.Items.Clear();
        foreach (string sGroup in TorbeLio.SavedProjectGroups)
        {
            lsbGroups.Items.Add(sGroup);
        }
        // Rebuilding the list leaves no item selected, so Edit and Delete stay off until
        // SelectedIndexChanged turns them on.
        EnableGroupButtons(false);
    }

    private string SelectedGroup
    {
        get
        {
            if (lsbGroups.SelectedIndex > -1)
            {
                return lsbGroups.SelectedItem.ToString().Trim();
            }
            return "";
        }
    }

    private void cmdDeleteGroup_Click(object sender, EventArgs e)
    {
        string sSelectedGroup = SelectedGroup;
        if (sSelectedGroup.Length > 0)
        {
            List<KeyValuePair<string, string>> projects = TorbeLio.GroupProjects(sSelectedGroup);
            // A null or empty project list deletes without asking. Answering No leaves both the
            // group and m_bChanged untouched.
            if (projects != null && projects.Count > 0)
            {
                if (!AppUI.DisplayYesNoMessageBox(this, "There are projects in the " + sSelectedGroup + " group. Are you sure you want to delete this group?", true))
                {
                    return;
                }
            }

            TorbeLio.DeleteProjectGroup(sSelectedGroup);
            m_bChanged = true;
            LoadGroups();
        }
    }

    private void cmdEditGroup_Click(object sender, EventArgs e)
    {
        EditSelectedGroup();
    }

    private void lsbGroups_DoubleClick(object sender, EventArgs e)
    {
        EditSelectedGroup();
    }

    private void EditSelectedGroup()
    {
        string sSelectedGroup = SelectedGroup;
        if (sSelectedGroup.Length > 0)
        {
            bool bSaved;
            string sNewGroup;
            new frmProjectGroup(this, out bSaved, sSelectedGroup, out sNewGroup);
            // The list is reloaded only when the saved name differs from the old one. A save that
            // keeps the name neither refreshes the list nor sets m_bChanged.
            if (bSaved && sNewGroup != sSelectedGroup)
            {
                LoadGroups();
                m_bChanged = true;
            }
        }
    }

    private void cmdAddGroup_Click(object sender, EventArgs e)
    {
        bool bSaved;
        string sDummy;
        // An empty name opens the dialog with no existing group. The returned name goes unused
        // because the whole list is reloaded.
        new frmProjectGroup(this, out bSaved, "", out sDummy);
        if (bSaved)
        {
            LoadGroups();
            m_bChanged = true;
        }
    }

    private void frmProjectGroups_HelpButtonClicked(object sender, CancelEventArgs e)
    {
        CompanyLinks.OpenUrl(CompanyLinks.HelpUrl + "#project-conversion-groups");
        // Cancelling keeps the form from entering question-mark help mode after the page opens.
        e.Cancel = true;
    }

    private void lsbGroups_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The buttons are enabled only when exactly one item is selected, which matches
        // SelectedGroup reading a single SelectedItem.
        EnableGroupButtons(lsbGroups.SelectedItems.Count == 1);
    }

    private void EnableGroupButtons(bool bEnable)
    {
        cmdDeleteGroup.Enabled = bEnable;
        cmdEditGroup.Enabled = bEnable;
    }
}
