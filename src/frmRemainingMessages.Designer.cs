using System;
using System.Windows.Forms;
using System.Drawing;

internal partial class frmRemainingMessages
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
		this.lsvMessages = new System.Windows.Forms.ListView();
		this.colFile = new System.Windows.Forms.ColumnHeader();
		this.colLineNumber = new System.Windows.Forms.ColumnHeader();
		this.colMessage = new System.Windows.Forms.ColumnHeader();
		this.cmdOutputToFile = new System.Windows.Forms.Button();
		this.cmdClose = new System.Windows.Forms.Button();
		this.SuspendLayout();
		// 
		// lsvMessages
		// 
		this.lsvMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
		this.lsvMessages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colFile,
			this.colLineNumber,
			this.colMessage});
		this.lsvMessages.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.lsvMessages.Location = new System.Drawing.Point(12, 12);
		this.lsvMessages.MultiSelect = false;
		this.lsvMessages.Name = "lsvMessages";
		this.lsvMessages.Size = new System.Drawing.Size(719, 332);
		this.lsvMessages.Sorting = System.Windows.Forms.SortOrder.Ascending;
		this.lsvMessages.TabIndex = 0;
		this.lsvMessages.UseCompatibleStateImageBehavior = false;
		this.lsvMessages.View = System.Windows.Forms.View.Details;
		// 
		// colFile
		// 
		this.colFile.Text = "File";
		this.colFile.Width = 325;
		// 
		// colLineNumber
		// 
		this.colLineNumber.Text = "Line Number";
		this.colLineNumber.Width = 90;
		// 
		// colMessage
		// 
		this.colMessage.Text = "Message";
		this.colMessage.Width = 325;
		// 
		// cmdOutputToFile
		// 
		this.cmdOutputToFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.cmdOutputToFile.Location = new System.Drawing.Point(514, 357);
		this.cmdOutputToFile.Name = "cmdOutputToFile";
		this.cmdOutputToFile.Size = new System.Drawing.Size(128, 23);
		this.cmdOutputToFile.TabIndex = 32;
		this.cmdOutputToFile.Text = "&Output to File ...";
		this.cmdOutputToFile.UseVisualStyleBackColor = true;
		this.cmdOutputToFile.Click += new System.EventHandler(this.cmdOutputToFile_Click);
		// 
		// cmdClose
		// 
		this.cmdClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdClose.Location = new System.Drawing.Point(647, 357);
		this.cmdClose.Name = "cmdClose";
		this.cmdClose.Size = new System.Drawing.Size(84, 23);
		this.cmdClose.TabIndex = 33;
		this.cmdClose.Text = "Close";
		this.cmdClose.UseVisualStyleBackColor = true;
		this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
		// 
		// frmRemainingMessages
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.cmdClose;
		this.ClientSize = new System.Drawing.Size(743, 389);
		this.Controls.Add(this.cmdOutputToFile);
		this.Controls.Add(this.cmdClose);
		this.Controls.Add(this.lsvMessages);
		this.MinimizeBox = false;
		this.MinimumSize = new System.Drawing.Size(405, 195);
		this.Name = "frmRemainingMessages";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Remaining Conversion Messages";
		this.ResumeLayout(false);
	}

	private System.Windows.Forms.ColumnHeader colFile;
	private System.Windows.Forms.ColumnHeader colLineNumber;
	private System.Windows.Forms.ColumnHeader colMessage;
	private System.Windows.Forms.ListView lsvMessages;
	private System.Windows.Forms.Button cmdOutputToFile;
	private System.Windows.Forms.Button cmdClose;
}
