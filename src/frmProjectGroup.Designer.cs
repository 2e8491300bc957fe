using System;
using System.Windows.Forms;
using System.Drawing;

internal partial class frmProjectGroup
{
	private System.ComponentModel.IContainer components = null;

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
		this.colFile = new System.Windows.Forms.ColumnHeader();
		this.colStatus = new System.Windows.Forms.ColumnHeader();
		this.SuspendLayout();
		// 
		// cmdCancel
		// 
		this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(434, 338);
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
		this.cmdOK.Location = new System.Drawing.Point(354, 338);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(75, 23);
		this.cmdOK.TabIndex = 9;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
		// 
		// txtGroup
		// 
		this.txtGroup.Location = new System.Drawing.Point(12, 30);
		this.txtGroup.Name = "txtGroup";
		this.txtGroup.Size = new System.Drawing.Size(245, 22);
		this.txtGroup.TabIndex = 1;
		// 
		// lblGroupName
		// 
		this.lblGroupName.Location = new System.Drawing.Point(12, 12);
		this.lblGroupName.Name = "lblGroupName";
		this.lblGroupName.Size = new System.Drawing.Size(262, 17);
		this.lblGroupName.TabIndex = 0;
		this.lblGroupName.Text = "Project group name:";
		// 
		// cmdHelperClassFolder
		// 
		this.cmdHelperClassFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.cmdHelperClassFolder.Location = new System.Drawing.Point(481, 79);
		this.cmdHelperClassFolder.Name = "cmdHelperClassFolder";
		this.cmdHelperClassFolder.Size = new System.Drawing.Size(28, 23);
		this.cmdHelperClassFolder.TabIndex = 4;
		this.cmdHelperClassFolder.Text = "...";
		this.cmdHelperClassFolder.UseVisualStyleBackColor = true;
		// 
		// txtCommonHelperClassFolder
		// 
		this.txtCommonHelperClassFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
		this.txtCommonHelperClassFolder.Location = new System.Drawing.Point(12, 80);
		this.txtCommonHelperClassFolder.Name = "txtCommonHelperClassFolder";
		this.txtCommonHelperClassFolder.Size = new System.Drawing.Size(467, 22);
		this.txtCommonHelperClassFolder.TabIndex = 3;
		// 
		// lblCommonHelperClassFolder
		// 
		this.lblCommonHelperClassFolder.Location = new System.Drawing.Point(12, 61);
		this.lblCommonHelperClassFolder.Name = "lblCommonHelperClassFolder";
		this.lblCommonHelperClassFolder.Size = new System.Drawing.Size(395, 17);
		this.lblCommonHelperClassFolder.TabIndex = 2;
		this.lblCommonHelperClassFolder.Text = "Common folder for added helper classes:";
		// 
		// cmdDeleteProject
		// 
		this.cmdDeleteProject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.cmdDeleteProject.Enabled = false;
		this.cmdDeleteProject.Location = new System.Drawing.Point(124, 315);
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
		this.cmdAddProject.Location = new System.Drawing.Point(12, 315);
		this.cmdAddProject.Name = "cmdAddProject";
		this.cmdAddProject.Size = new System.Drawing.Size(106, 23);
		this.cmdAddProject.TabIndex = 7;
		this.cmdAddProject.Text = "&Add Project...";
		this.cmdAddProject.UseVisualStyleBackColor = true;
		this.cmdAddProject.Click += new System.EventHandler(this.cmdAddProject_Click);
		// 
		// lblProjects
		// 
		this.lblProjects.Location = new System.Drawing.Point(12, 116);
		this.lblProjects.Name = "lblProjects";
		this.lblProjects.Size = new System.Drawing.Size(196, 17);
		this.lblProjects.TabIndex = 5;
		this.lblProjects.Text = "Projects in group:";
		// 
		// lsvProjects
		// 
		this.lsvProjects.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
		this.lsvProjects.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colFile,
			this.colStatus});
		this.lsvProjects.FullRowSelect = true;
		this.lsvProjects.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.lsvProjects.HideSelection = false;
		this.lsvProjects.Location = new System.Drawing.Point(12, 134);
		this.lsvProjects.MultiSelect = false;
		this.lsvProjects.Name = "lsvProjects";
		this.lsvProjects.Size = new System.Drawing.Size(497, 175);
		this.lsvProjects.Sorting = System.Windows.Forms.SortOrder.Ascending;
		this.lsvProjects.TabIndex = 6;
		this.lsvProjects.UseCompatibleStateImageBehavior = false;
		this.lsvProjects.View = System.Windows.Forms.View.Details;
		this.lsvProjects.SelectedIndexChanged += new System.EventHandler(this.lsvProjects_SelectedIndexChanged);
		// 
		// colFile
		// 
		this.colFile.Text = "Source Project";
		this.colFile.Width = 242;
		// 
		// colStatus
		// 
		this.colStatus.Text = "Converted Project Folder";
		this.colStatus.Width = 246;
		// 
		// frmProjectGroup
		// 
		this.AcceptButton = this.cmdOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(521, 371);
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
		this.MinimumSize = new System.Drawing.Size(428, 342);
		this.Name = "frmProjectGroup";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "<set at runtime>";
		this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmProjectGroup_FormClosing);
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
	private System.Windows.Forms.TextBox txtGroup;
	private System.Windows.Forms.Label lblGroupName;
	private System.Windows.Forms.Button cmdHelperClassFolder;
	private System.Windows.Forms.TextBox txtCommonHelperClassFolder;
	private System.Windows.Forms.Label lblCommonHelperClassFolder;
	private System.Windows.Forms.Button cmdDeleteProject;
	private System.Windows.Forms.Button cmdAddProject;
	private System.Windows.Forms.Label lblProjects;
	private System.Windows.Forms.ListView lsvProjects;
	private System.Windows.Forms.ColumnHeader colFile;
	private System.Windows.Forms.ColumnHeader colStatus;
}
