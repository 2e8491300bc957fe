/*
 * Shows a modal dialog that, after the user confirms, turns the entered registration code into a
 * deactivation confirmation code and displays it. The constructor blocks in ShowDialog and, once
 * the dialog closes, reports through its out argument whether a code was generated.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class DeactivateRegistrationCodeForm : Form
{
	private Button cmdClose;
	private Button cmdDeactivate;
	private Label lblDeactivate;
	private Container components;
	private TextBox txtDeactivationCode;
	private Label lblConfirmationCode;
	private bool regCodeDeactivatedValue;

	internal DeactivateRegistrationCodeForm(out bool regCodeDeactivated)
	{
		// This call is required by the designer.
		InitializeComponent();

		// ShowDialog returns only after the dialog closes, so the flag read next holds the final
		// result.
		ShowDialog(AppUI.MainForm);
		regCodeDeactivated = regCodeDeactivatedValue;
	}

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
		cmdClose = new Button();
		cmdDeactivate = new Button();
		lblDeactivate = new Label();
		txtDeactivationCode = new TextBox();
		lblConfirmationCode = new Label();
		this.SuspendLayout();
		//
		// cmdClose
		//
		cmdClose.DialogResult = DialogResult.Cancel;
		cmdClose.Location = new Point(430, 88);
		cmdClose.Name = "cmdClose";
		cmdClose.Size = new Size(75, 23);
		cmdClose.TabIndex = 4;
		cmdClose.Text = "Close";
		cmdClose.UseVisualStyleBackColor = true;
		cmdClose.Click += new EventHandler(cmdClose_Click);
		//
		// cmdDeactivate
		//
		cmdDeactivate.AccessibleRole = AccessibleRole.None;
		cmdDeactivate.Location = new Point(409, 10);
		cmdDeactivate.Name = "cmdDeactivate";
		cmdDeactivate.Size = new Size(96, 23);
		cmdDeactivate.TabIndex = 1;
		cmdDeactivate.Text = "Deactivate";
		cmdDeactivate.UseVisualStyleBackColor = true;
		cmdDeactivate.Click += new EventHandler(cmdDeactivate_Click);
		//
		// lblDeactivate
		//
		lblDeactivate.Location = new Point(12, 12);
		lblDeactivate.Name = "lblDeactivate";
		lblDeactivate.Size = new Size(391, 17);
		lblDeactivate.TabIndex = 0;
		lblDeactivate.Text = "Deactivate the current registration code:";
		//
		// txtDeactivationCode
		//
		txtDeactivationCode.Location = new Point(409, 45);
		txtDeactivationCode.MaxLength = 21;
		txtDeactivationCode.Name = "txtDeactivationCode";
		txtDeactivationCode.ReadOnly = true;
		txtDeactivationCode.Size = new Size(96, 22);
		txtDeactivationCode.TabIndex = 3;
		txtDeactivationCode.TextAlign = HorizontalAlignment.Center;
		//
		// lblConfirmationCode
		//
		lblConfirmationCode.Location = new Point(12, 47);
		lblConfirmationCode.Name = "lblConfirmationCode";
		lblConfirmationCode.Size = new Size(391, 17);
		lblConfirmationCode.TabIndex = 2;
		lblConfirmationCode.Text = "Deactivation confirmation code:";
		//
		// DeactivateRegistrationCodeForm
		//
		this.AutoScaleDimensions = new SizeF(96f, 96f);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.BackColor = SystemColors.Control;
		CancelButton = cmdClose;
		this.ClientSize = new Size(517, 124);
		this.Controls.Add(lblConfirmationCode);
		this.Controls.Add(txtDeactivationCode);
		this.Controls.Add(lblDeactivate);
		this.Controls.Add(cmdDeactivate);
		this.Controls.Add(cmdClose);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		this.Name = "frmDeactivateRegCode";
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		this.Text = "Deactivate Registration Code";
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	private void cmdClose_Click(object sender, EventArgs e)
	{
		Close();
	}

	private void cmdDeactivate_Click(object sender, EventArgs e)
	{
		if (!AppUI.DisplayYesNoMessageBox(AppUI.MainForm, "Deactivating the registration code will reset the converter to the Free Edition - are you sure?", true))
		{
			// Declining closes the dialog with the flag still false.
			Close();
			return;
		}
		string registrationCode = App.EnteredRegistrationCode;
		string confirmationCode = "";
		// Each character from index 10 on is shifted: letters move one forward, with Z and z
		// wrapping to A and a; 0 becomes 9; and any other character moves one back. For example,
		// K7z0 becomes L6a9. A code of ten characters or fewer yields only the suffix.
		for (int i = 10; i < registrationCode.Length; i++)
		{
			char shifted;
			if (char.IsLetter(registrationCode[i]))
			{
				if (registrationCode[i] == 'Z')
				{
					shifted = 'A';
				}
				else if (registrationCode[i] == 'z')
				{
					shifted = 'a';
				}
				else
				{
					shifted = (char)(registrationCode[i] + 1);
				}
			}
			else if (registrationCode[i] == '0')
			{
				shifted = '9';
			}
			else
			{
				shifted = (char)(registrationCode[i] - 1);
			}
			confirmationCode += shifted;
		}
		// A known product name appends its number as a suffix; any other name appends nothing.
		switch (App.ProductName)
		{
			case "Instant C#":
				confirmationCode += "-1";
				break;
			case "Instant VB":
				confirmationCode += "-2";
				break;
			case "C++ to C# Converter":
				confirmationCode += "-3";
				break;
			case "C++ to Java Converter":
				confirmationCode += "-4";
				break;
			case "C++ to VB Converter":
				confirmationCode += "-5";
				break;
			case "Java to C# Converter":
				confirmationCode += "-6";
				break;
			case "Java to C++ Converter":
				confirmationCode += "-7";
				break;
			case "Java to VB Converter":
				confirmationCode += "-8";
				break;
			case "C# to Java Converter":
				confirmationCode += "-9";
				break;
			case "C# to C++ Converter":
				confirmationCode += "-10";
				break;
			case "VB to Java Converter":
				confirmationCode += "-11";
				break;
			case "VB to C++ Converter":
				confirmationCode += "-12";
				break;
		}
		txtDeactivationCode.Text = confirmationCode;
		// The flag is set only after a code has been generated and shown.
		regCodeDeactivatedValue = true;
	}
}
