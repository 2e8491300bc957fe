/*
 * Asks for a registration code and an order number, checks them in turn, and stores them with
 * App.SaveRegCodeInKeystore. The constructor calls ShowDialog, so it returns only after the dialog
 * closes, and it reports through bSaved the m_bSaved flag that cmdOK_Click sets just before
 * closing. In upgrade mode the label text changes, and the entered code must differ from
 * App.EnteredRegistrationCode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class frmRegCode : Form
{
    private bool m_bSaved;
    private readonly bool m_bUpgrade;
    private TextBox txtRegCode;
    private Label lblRegCode;
    private Button cmdOK;
    private Button cmdCancel;
    private Label lblOrderNumber;
    private MaskedTextBox mskOrderNumber;
    private System.ComponentModel.Container components;

    internal frmRegCode(Form owner, bool bUpgrade, out bool bSaved)
    {
        InitializeComponent();

        m_bUpgrade = bUpgrade;
        if (bUpgrade)
        {
            lblRegCode.Text = "Enter your new &registration code:";
        }
        else
        {
            lblRegCode.Text = "Enter your &registration code:";
        }
        txtRegCode.Focus();
        ShowDialog(owner);
        bSaved = m_bSaved;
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
        txtRegCode = new TextBox();
        lblRegCode = new Label();
        cmdOK = new Button();
        cmdCancel = new Button();
        lblOrderNumber = new Label();
        mskOrderNumber = new MaskedTextBox();
        SuspendLayout();
        // 
        // txtRegCode
        // 
        txtRegCode.Location = new System.Drawing.Point(306, 10);
        txtRegCode.MaxLength = 21;
        txtRegCode.Name = "txtRegCode";
        txtRegCode.Size = new System.Drawing.Size(142, 22);
        txtRegCode.TabIndex = 1;
        // 
        // lblRegCode
        // 
        lblRegCode.Location = new System.Drawing.Point(12, 12);
        lblRegCode.Name = "lblRegCode";
        lblRegCode.Size = new System.Drawing.Size(288, 17);
        lblRegCode.TabIndex = 0;
        lblRegCode.Text = "Enter your &registration code:";
        // 
        // cmdOK
        // 
        cmdOK.Location = new System.Drawing.Point(293, 85);
        cmdOK.Name = "cmdOK";
        cmdOK.Size = new System.Drawing.Size(75, 23);
        cmdOK.TabIndex = 4;
        cmdOK.Text = "OK";
        cmdOK.UseVisualStyleBackColor = true;
        cmdOK.Click += cmdOK_Click;
        // 
        // cmdCancel
        // 
        cmdCancel.DialogResult = DialogResult.Cancel;
        cmdCancel.Location = new System.Drawing.Point(373, 85);
        cmdCancel.Name = "cmdCancel";
        cmdCancel.Size = new System.Drawing.Size(75, 23);
        cmdCancel.TabIndex = 5;
        cmdCancel.Text = "Cancel";
        cmdCancel.UseVisualStyleBackColor = true;
        cmdCancel.Click += cmdCancel_Click;
        // 
        // lblOrderNumber
        // 
        lblOrderNumber.Location = new System.Drawing.Point(12, 42);
        lblOrderNumber.Name = "lblOrderNumber";
        lblOrderNumber.Size = new System.Drawing.Size(287, 17);
        lblOrderNumber.TabIndex = 2;
        lblOrderNumber.Text = "Enter your &order number:";
        // 
        // mskOrderNumber
        // 
        mskOrderNumber.AllowPromptAsInput = false;
        mskOrderNumber.Location = new System.Drawing.Point(366, 40);
        mskOrderNumber.Mask = "00000";
        mskOrderNumber.Name = "mskOrderNumber";
        mskOrderNumber.Size = new System.Drawing.Size(82, 22);
        mskOrderNumber.TabIndex = 3;
        mskOrderNumber.Enter += mskOrderNumber_Enter;
        mskOrderNumber.MouseUp += mskOrderNumber_MouseUp;
        // 
        // frmRegCode
        // 
        AcceptButton = cmdOK;
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        BackColor = System.Drawing.SystemColors.Control;
        CancelButton = cmdCancel;
        ClientSize = new System.Drawing.Size(460, 119);
        Controls.Add(mskOrderNumber);
        Controls.Add(lblOrderNumber);
        Controls.Add(cmdCancel);
        Controls.Add(cmdOK);
        Controls.Add(lblRegCode);
        Controls.Add(txtRegCode);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "frmRegCode";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Registration Code & Order Number";
        ResumeLayout(false);
        PerformLayout();
    }

    // End of Windows Form Designer generated code.

    [System.Diagnostics.DebuggerHidden]
    private void cmdOK_Click(object sender, EventArgs e)
    {
        string sRegCode = txtRegCode.Text.Trim();
        if (sRegCode.Length == 0)
        {
            AppUI.DisplayMessageBox(this, "Enter your registration code.");
            txtRegCode.Focus();
            return;
        }

        // In upgrade mode the current code is refused. For example, re-entering the already stored
        // code brings up the request for the new code.
        if (m_bUpgrade && sRegCode == App.EnteredRegistrationCode)
        {
            AppUI.DisplayMessageBox(this, "Enter the new registration code you received after ordering the upgrade.");
            txtRegCode.Focus();
            return;
        }

        string sOrderNumber = mskOrderNumber.Text.Trim();
        if (sOrderNumber.Length == 0)
        {
            AppUI.DisplayMessageBox(this, "Enter your order number.");
            mskOrderNumber.Focus();
            return;
        }

        Int32 iOrderNumber;
        // A failed parse leaves iOrderNumber at 0, so the next check reports it the same way as an
        // all-zero entry such as 00000.
        Int32.TryParse(sOrderNumber, out iOrderNumber);

        if (iOrderNumber == 0)
        {
            AppUI.DisplayMessageBox(this, "The order number should be 4 or 5 digits.");
            mskOrderNumber.Focus();
            return;
        }

        // The accepted range is 9400 to 30000 inclusive. For example, 09399 parses to 9399 and is
        // rejected, while 09400 passes.
        if (iOrderNumber < 9400 || iOrderNumber > 30000)
        {
            AppUI.DisplayMessageBox(this, "Please check the order number you received after purchasing.");
            mskOrderNumber.Focus();
            return;
        }

        // On failure m_bSaved stays false, the error shows the entered code, and the dialog stays
        // open for another try.
        if (App.ValidateRegCode(sRegCode))
        {
            m_bSaved = true;
            App.SaveRegCodeInKeystore(sRegCode, sOrderNumber);
            Close();
        }
        else
        {
            AppUI.DisplayErrorMessageBox(this, RegistrationMessages.InvalidRegistrationCode() + " (" + sRegCode + "). " + RegistrationMessages.ContactSupport() + ".");
            return;
        }
    }

    private void cmdCancel_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void mskOrderNumber_Enter(object sender, EventArgs e)
    {
        // With the caret at the first mask position, typing fills the five digits from the left,
        // wherever the field was clicked or tabbed into.
        mskOrderNumber.SelectionStart = 0;
    }

    private void mskOrderNumber_MouseUp(object sender, MouseEventArgs e)
    {
        mskOrderNumber.SelectionStart = 0;
    }
}
