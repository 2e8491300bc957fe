/*
 * Asks for a registration code in a modal dialog that the constructor shows, then returns the
 * result through out parameters once the dialog closes. Changed and the code are set only after OK
 * accepts a code that App.IsValidRegCodeForRequest approves. Any other exit returns false and an
 * empty string.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class frmRegCode : System.Windows.Forms.Form
{
    internal frmRegCode(Form owner, bool bUpgrade, out bool Changed, out string strRegCode)
    {
        InitializeComponent();

        m_bUpgrade = bUpgrade;

        this.Text = App.ProductName + " Registration Code";
        // Upgrade mode changes only this prompt here, and OK adds one extra check for it.
        if (bUpgrade)
            lblRegCode.Text = "&Enter your new registration code:";
        else
            lblRegCode.Text = "&Enter your registration code:";

        txtRegCode.Focus();

        this.ShowDialog(owner);

        Changed = m_bChanged;

        strRegCode = m_strRegCode;
    }

    private bool m_bChanged = false;
    /// <summary>
    /// Fixed at construction. When true, OK refuses the value App.UpgradeAcctNmbr.
    /// </summary>
    private readonly bool m_bUpgrade;
    private string m_strRegCode = "";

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
            this.txtRegCode = new System.Windows.Forms.TextBox();
            this.lblRegCode = new System.Windows.Forms.Label();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtRegCode
            // 
            this.txtRegCode.Location = new System.Drawing.Point(8, 28);
            this.txtRegCode.MaxLength = 21;
            this.txtRegCode.Name = "txtRegCode";
            this.txtRegCode.Size = new System.Drawing.Size(315, 20);
            this.txtRegCode.TabIndex = 1;
            // 
            // lblRegCode
            // 
            this.lblRegCode.Location = new System.Drawing.Point(8, 8);
            this.lblRegCode.Name = "lblRegCode";
            this.lblRegCode.Size = new System.Drawing.Size(315, 16);
            this.lblRegCode.TabIndex = 0;
            this.lblRegCode.Text = "&Enter your ... registration code:";
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(168, 57);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 2;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(248, 57);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 3;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // frmRegCode
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(328, 88);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.lblRegCode);
            this.Controls.Add(this.txtRegCode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRegCode";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "... Registration Code";
            this.ResumeLayout(false);
            this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.TextBox txtRegCode;
    private System.Windows.Forms.Label lblRegCode;
    private System.Windows.Forms.Button cmdOK;
    private System.Windows.Forms.Button cmdCancel;
    private System.ComponentModel.Container components = null;

    [System.Diagnostics.DebuggerHidden]
    private void cmdOK_Click(Object sender, System.EventArgs e)
    {
        string strReg = txtRegCode.Text.Trim();
        if (strReg.Length == 0)
        {
            AppUI.DisplayMessageBox(this, "Enter your registration code.");
            txtRegCode.Focus();
            return;
        }

        // In upgrade mode, App.UpgradeAcctNmbr is rejected with its own message before the general
        // validation runs.
        if (m_bUpgrade && strReg == App.UpgradeAcctNmbr)
        {
            AppUI.DisplayMessageBox(this, "Enter the new registration code you received after ordering the upgrade.");
            txtRegCode.Focus();
            return;
        }

        // An invalid code keeps the dialog open and shows the trimmed input in the error message
        // so it can be corrected.
        if (App.IsValidRegCodeForRequest(strReg))
        {
            m_strRegCode = strReg;
            m_bChanged = true;
            Close();
            return;
        }
        else
            AppUI.DisplayErrorMessageBox(this, Reg.BAD_REGISTRATION_CODE + " (" + strReg + "). " + Reg.TRY_AGAIN_MSG + ".");
    }

    /// <summary>
    /// Closing here leaves m_bChanged false, so the caller gets false and an empty code.
    /// </summary>
    private void cmdCancel_Click(Object sender, System.EventArgs e)
    {
        Close();
    }
}
