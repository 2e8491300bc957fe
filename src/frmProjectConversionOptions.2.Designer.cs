using System;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;

partial class frmProjectConversionOptions
{
	// The form overrides Dispose to clean up the component list.
	[DebuggerNonUserCode()]
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	// Required by the Windows Form Designer
	private System.ComponentModel.IContainer components;

	// NOTE: The following procedure is required by the Windows Form Designer
	// It can be modified using the Windows Form Designer.
	// Do not modify it using the code editor.
	[DebuggerStepThrough()]
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProjectConversionOptions));
		this.chkIncludeProjectLevelImports = new System.Windows.Forms.CheckBox();
		this.chkIncludeMyComputerHelperFile = new System.Windows.Forms.CheckBox();
		this.chkIncludeMicrosoftVisualBasicReference = new System.Windows.Forms.CheckBox();
		this.chkBypassAssemblyResolutionDialogs = new System.Windows.Forms.CheckBox();
		this.chkConvertASPPages = new System.Windows.Forms.CheckBox();
		this.lblWarningLevel = new System.Windows.Forms.Label();
		this.numWarningLevel = new System.Windows.Forms.NumericUpDown();
		this.linkProjectConversions = new System.Windows.Forms.LinkLabel();
		this.cmdCancel = new System.Windows.Forms.Button();
		this.cmdOK = new System.Windows.Forms.Button();
		((System.ComponentModel.ISupportInitialize)(this.numWarningLevel)).BeginInit();
		this.SuspendLayout();
		//
		// chkIncludeProjectLevelImports
		//
		this.chkIncludeProjectLevelImports.Location = new System.Drawing.Point(12, 105);
		this.chkIncludeProjectLevelImports.Name = "chkIncludeProjectLevelImports";
		this.chkIncludeProjectLevelImports.Size = new System.Drawing.Size(609, 20);
		this.chkIncludeProjectLevelImports.TabIndex = 5;
		this.chkIncludeProjectLevelImports.Text = "Include \'using\' statements in each file corresponding to the VB project-level \'Impo" +
	"rts\'";
		this.chkIncludeProjectLevelImports.UseVisualStyleBackColor = true;
		//
		// chkIncludeMyComputerHelperFile
		//
		this.chkIncludeMyComputerHelperFile.Location = new System.Drawing.Point(12, 85);
		this.chkIncludeMyComputerHelperFile.Name = "chkIncludeMyComputerHelperFile";
		this.chkIncludeMyComputerHelperFile.Size = new System.Drawing.Size(609, 20);
		this.chkIncludeMyComputerHelperFile.TabIndex = 4;
		this.chkIncludeMyComputerHelperFile.Text = "Include the MyComputer.cs helper file if My.Computer is referenced";
		this.chkIncludeMyComputerHelperFile.UseVisualStyleBackColor = true;
		//
		// chkIncludeMicrosoftVisualBasicReference
		//
		this.chkIncludeMicrosoftVisualBasicReference.Location = new System.Drawing.Point(12, 65);
		this.chkIncludeMicrosoftVisualBasicReference.Name = "chkIncludeMicrosoftVisualBasicReference";
		this.chkIncludeMicrosoftVisualBasicReference.Size = new System.Drawing.Size(484, 20);
		this.chkIncludeMicrosoftVisualBasicReference.TabIndex = 3;
		this.chkIncludeMicrosoftVisualBasicReference.Text = "Include a reference to the Microsoft.VisualBasic assembly";
		this.chkIncludeMicrosoftVisualBasicReference.UseVisualStyleBackColor = true;
		//
		// chkBypassAssemblyResolutionDialogs
		//
		this.chkBypassAssemblyResolutionDialogs.Location = new System.Drawing.Point(12, 45);
		this.chkBypassAssemblyResolutionDialogs.Name = "chkBypassAssemblyResolutionDialogs";
		this.chkBypassAssemblyResolutionDialogs.Size = new System.Drawing.Size(407, 20);
		this.chkBypassAssemblyResolutionDialogs.TabIndex = 2;
		this.chkBypassAssemblyResolutionDialogs.Text = "Bypass assembly resolution dialogs";
		this.chkBypassAssemblyResolutionDialogs.UseVisualStyleBackColor = true;
		//
		// chkConvertASPPages
		//
		this.chkConvertASPPages.Location = new System.Drawing.Point(12, 25);
		this.chkConvertASPPages.Name = "chkConvertASPPages";
		this.chkConvertASPPages.Size = new System.Drawing.Size(328, 20);
		this.chkConvertASPPages.TabIndex = 1;
		this.chkConvertASPPages.Text = "Convert ASP.NET pages in project conversions";
		this.chkConvertASPPages.UseVisualStyleBackColor = true;
		//
		// lblWarningLevel
		//
		this.lblWarningLevel.Location = new System.Drawing.Point(12, 147);
		this.lblWarningLevel.Name = "lblWarningLevel";
		this.lblWarningLevel.Size = new System.Drawing.Size(268, 20);
		this.lblWarningLevel.TabIndex = 6;
		this.lblWarningLevel.Text = "Warning level for converted C# projects";
		//
		// numWarningLevel
		//
		this.numWarningLevel.Location = new System.Drawing.Point(283, 144);
		this.numWarningLevel.Maximum = new decimal(new int[] {4, 0, 0, 0});
		this.numWarningLevel.Name = "numWarningLevel";
		this.numWarningLevel.Size = new System.Drawing.Size(40, 20);
		this.numWarningLevel.TabIndex = 7;
		this.numWarningLevel.Value = new decimal(new int[] {1, 0, 0, 0});
		//
		// linkProjectConversions
		//
		this.linkProjectConversions.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		this.linkProjectConversions.Image = (System.Drawing.Image)(resources.GetObject("linkProjectConversions.Image"));
		this.linkProjectConversions.Location = new System.Drawing.Point(597, 10);
		this.linkProjectConversions.Name = "linkProjectConversions";
		this.linkProjectConversions.Size = new System.Drawing.Size(16, 16);
		this.linkProjectConversions.TabIndex = 0;
		this.linkProjectConversions.Click += new System.EventHandler(linkProjectConversions_Click);
		//
		// cmdCancel
		//
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(538, 165);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(75, 23);
		this.cmdCancel.TabIndex = 9;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new System.EventHandler(cmdCancel_Click);
		//
		// cmdOK
		//
		this.cmdOK.Location = new System.Drawing.Point(458, 165);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(75, 23);
		this.cmdOK.TabIndex = 8;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new System.EventHandler(cmdOK_Click);
		//
		// frmProjectConversionOptions
		//
		this.AcceptButton = this.cmdOK;
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(625, 198);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cmdOK);
		this.Controls.Add(this.linkProjectConversions);
		this.Controls.Add(this.chkIncludeProjectLevelImports);
		this.Controls.Add(this.chkIncludeMyComputerHelperFile);
		this.Controls.Add(this.chkIncludeMicrosoftVisualBasicReference);
		this.Controls.Add(this.chkBypassAssemblyResolutionDialogs);
		this.Controls.Add(this.chkConvertASPPages);
		this.Controls.Add(this.lblWarningLevel);
		this.Controls.Add(this.numWarningLevel);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmProjectConversionOptions";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Project Conversion Options";
		((System.ComponentModel.ISupportInitialize)(this.numWarningLevel)).EndInit();
		this.ResumeLayout(false);
	}

	private CheckBox chkIncludeProjectLevelImports;
	private CheckBox chkIncludeMyComputerHelperFile;
	private CheckBox chkIncludeMicrosoftVisualBasicReference;
	private CheckBox chkBypassAssemblyResolutionDialogs;
	private CheckBox chkConvertASPPages;
	private Label lblWarningLevel;
	private NumericUpDown numWarningLevel;
	private LinkLabel linkProjectConversions;
	private Button cmdCancel;
	private Button cmdOK;
}
