using System;
using System.Windows.Forms;
using System.Drawing;

internal partial class frmOrderOrEnterCode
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
		this.cmdClose = new System.Windows.Forms.Button();
		this.linkOrder = new System.Windows.Forms.LinkLabel();
		this.cmdRegCode = new System.Windows.Forms.Button();
		this.lblRegCode = new System.Windows.Forms.Label();
		this.SuspendLayout();
		// 
		// cmdClose
		// 
		this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdClose.Location = new System.Drawing.Point(429, 71);
		this.cmdClose.Name = "cmdClose";
		this.cmdClose.Size = new System.Drawing.Size(75, 23);
		this.cmdClose.TabIndex = 3;
		this.cmdClose.Text = "Close";
		this.cmdClose.UseVisualStyleBackColor = true;
		this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
		// 
		// linkOrder
		// 
		this.linkOrder.Location = new System.Drawing.Point(12, 12);
		this.linkOrder.Name = "linkOrder";
		this.linkOrder.Size = new System.Drawing.Size(494, 17);
		this.linkOrder.TabIndex = 0;
		this.linkOrder.TabStop = true;
		this.linkOrder.Text = "Order the Premium Edition of ...";
		this.linkOrder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkOrder_LinkClicked);
		// 
		// cmdRegCode
		// 
		this.cmdRegCode.Location = new System.Drawing.Point(475, 36);
		this.cmdRegCode.Name = "cmdRegCode";
		this.cmdRegCode.Size = new System.Drawing.Size(29, 23);
		this.cmdRegCode.TabIndex = 2;
		this.cmdRegCode.Text = "...";
		this.cmdRegCode.UseVisualStyleBackColor = true;
		this.cmdRegCode.Click += new System.EventHandler(this.cmdRegCode_Click);
		// 
		// lblRegCode
		// 
		this.lblRegCode.Location = new System.Drawing.Point(12, 40);
		this.lblRegCode.Name = "lblRegCode";
		this.lblRegCode.Size = new System.Drawing.Size(457, 17);
		this.lblRegCode.TabIndex = 1;
		this.lblRegCode.Text = "Enter the registration code you received after ordering:";
		// 
		// frmOrderOrEnterCode
		// 
		this.AcceptButton = this.linkOrder;
		this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.cmdClose;
		this.ClientSize = new System.Drawing.Size(517, 106);
		this.Controls.Add(this.lblRegCode);
		this.Controls.Add(this.cmdRegCode);
		this.Controls.Add(this.linkOrder);
		this.Controls.Add(this.cmdClose);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmOrderOrEnterCode";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Order Premium Edition or Enter Registration Code";
		this.ResumeLayout(false);
	}

	private System.Windows.Forms.Button cmdClose;
	private System.Windows.Forms.LinkLabel linkOrder;
	private System.Windows.Forms.Button cmdRegCode;
	private System.Windows.Forms.Label lblRegCode;
}
