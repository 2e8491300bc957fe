using System;

using System.Windows.Forms;

    partial class frmProjectConversionOptions
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkConvertASPPages = new System.Windows.Forms.CheckBox();
            this.chkBypassAssemblyResolutionDialogs = new System.Windows.Forms.CheckBox();
            this.chkIncludeMicrosoftVisualBasicReference = new System.Windows.Forms.CheckBox();
            this.chkIncludeMyComputerHelperFile = new System.Windows.Forms.CheckBox();
            this.chkIncludeProjectLevelImports = new System.Windows.Forms.CheckBox();
            this.lblWarningLevel = new System.Windows.Forms.Label();
            this.numWarningLevel = new System.Windows.Forms.NumericUpDown();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numWarningLevel)).BeginInit();
            this.SuspendLayout();
            // 
            // chkConvertASPPages
            // 
            this.chkConvertASPPages.Location = new System.Drawing.Point(12, 12);
            this.chkConvertASPPages.Name = "chkConvertASPPages";
            this.chkConvertASPPages.Size = new System.Drawing.Size(453, 21);
            this.chkConvertASPPages.TabIndex = 1;
            this.chkConvertASPPages.Text = "Convert ASP.NET pages in project conversions";
            this.chkConvertASPPages.UseVisualStyleBackColor = true;
            // 
            // chkBypassAssemblyResolutionDialogs
            // 
            this.chkBypassAssemblyResolutionDialogs.Location = new System.Drawing.Point(12, 34);
            this.chkBypassAssemblyResolutionDialogs.Name = "chkBypassAssemblyResolutionDialogs";
            this.chkBypassAssemblyResolutionDialogs.Size = new System.Drawing.Size(407, 21);
            this.chkBypassAssemblyResolutionDialogs.TabIndex = 2;
            this.chkBypassAssemblyResolutionDialogs.Text = "Bypass assembly resolution dialogs";
            this.chkBypassAssemblyResolutionDialogs.UseVisualStyleBackColor = true;
            // 
            // chkIncludeMicrosoftVisualBasicReference
            // 
            this.chkIncludeMicrosoftVisualBasicReference.Location = new System.Drawing.Point(12, 56);
            this.chkIncludeMicrosoftVisualBasicReference.Name = "chkIncludeMicrosoftVisualBasicReference";
            this.chkIncludeMicrosoftVisualBasicReference.Size = new System.Drawing.Size(505, 21);
            this.chkIncludeMicrosoftVisualBasicReference.TabIndex = 3;
            this.chkIncludeMicrosoftVisualBasicReference.Text = "Include a reference to the Microsoft.VisualBasic assembly";
            this.chkIncludeMicrosoftVisualBasicReference.UseVisualStyleBackColor = true;
            // 
            // chkIncludeMyComputerHelperFile
            // 
            this.chkIncludeMyComputerHelperFile.Location = new System.Drawing.Point(12, 78);
            this.chkIncludeMyComputerHelperFile.Name = "chkIncludeMyComputerHelperFile";
            this.chkIncludeMyComputerHelperFile.Size = new System.Drawing.Size(609, 21);
            this.chkIncludeMyComputerHelperFile.TabIndex = 4;
            this.chkIncludeMyComputerHelperFile.Text = "Include the MyComputer.cs helper file if My.Computer is referenced";
            this.chkIncludeMyComputerHelperFile.UseVisualStyleBackColor = true;
            // 
            // chkIncludeProjectLevelImports
            // 
            this.chkIncludeProjectLevelImports.Location = new System.Drawing.Point(12, 100);
            this.chkIncludeProjectLevelImports.Name = "chkIncludeProjectLevelImports";
            this.chkIncludeProjectLevelImports.Size = new System.Drawing.Size(624, 21);
            this.chkIncludeProjectLevelImports.TabIndex = 5;
            this.chkIncludeProjectLevelImports.Text = "Include \'using\' statements in each file corresponding to the VB project-level \'I" +
    "mports\'";
            this.chkIncludeProjectLevelImports.UseVisualStyleBackColor = true;
            // 
            // lblWarningLevel
            // 
            this.lblWarningLevel.Location = new System.Drawing.Point(12, 142);
            this.lblWarningLevel.Name = "lblWarningLevel";
            this.lblWarningLevel.Size = new System.Drawing.Size(305, 17);
            this.lblWarningLevel.TabIndex = 6;
            this.lblWarningLevel.Text = "Warning level for converted C# projects";
            // 
            // numWarningLevel
            // 
            this.numWarningLevel.Location = new System.Drawing.Point(323, 139);
            this.numWarningLevel.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.numWarningLevel.Name = "numWarningLevel";
            this.numWarningLevel.Size = new System.Drawing.Size(40, 22);
            this.numWarningLevel.TabIndex = 7;
            this.numWarningLevel.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(555, 168);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 9;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(475, 168);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 8;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // frmProjectConversionOptions
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(642, 202);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.chkIncludeProjectLevelImports);
            this.Controls.Add(this.chkIncludeMyComputerHelperFile);
            this.Controls.Add(this.chkIncludeMicrosoftVisualBasicReference);
            this.Controls.Add(this.chkBypassAssemblyResolutionDialogs);
            this.Controls.Add(this.chkConvertASPPages);
            this.Controls.Add(this.lblWarningLevel);
            this.Controls.Add(this.numWarningLevel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProjectConversionOptions";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Project Conversion Options";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmProjectConversionOptions_HelpButtonClicked);
            ((System.ComponentModel.ISupportInitialize)(this.numWarningLevel)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private CheckBox chkConvertASPPages;

        private CheckBox chkBypassAssemblyResolutionDialogs;

        private CheckBox chkIncludeMicrosoftVisualBasicReference;

        private CheckBox chkIncludeMyComputerHelperFile;

        private CheckBox chkIncludeProjectLevelImports;

        private Label lblWarningLevel;

        private NumericUpDown numWarningLevel;

        private Button cmdCancel;

        private Button cmdOK;
    }
