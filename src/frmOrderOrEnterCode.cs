/*
 * Shows a modal choice between ordering and entering a registration code, and tells the caller
 * through an out flag whether a code was entered in the nested registration dialog.
 */
using System;
using System.Windows.Forms;

internal partial class frmOrderOrEnterCode : Form
{
	public frmOrderOrEnterCode(out bool wasOrderCodeEntered)
	{
		InitializeComponent();
		linkOrder.Text = "Order the Premium Edition of " + App.ProductName;
		this.ShowDialog(AppUI.MainForm);
		// ShowDialog blocks until this form closes, so the flag read here is the final result.
		wasOrderCodeEntered = orderCodeEntered;
	}

	private void cmdClose_Click(object sender, EventArgs e)
	{
		this.Close();
	}

	private void linkOrder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		linkOrder.LinkVisited = true;
		CompanyLinks.OpenUrl(CompanyLinks.OrderUrl);
	}

	bool orderCodeEntered;

	private void cmdRegCode_Click(object sender, EventArgs e)
	{
		bool appHasLicenseKey = (App.EnteredRegistrationCode.Length > 0 && App.EnteredRegistrationCode != "missing");
		bool wasOrderCodeEntered;
		new frmRegCode(AppUI.MainForm, appHasLicenseKey, out wasOrderCodeEntered);
		if (wasOrderCodeEntered)
		{
			orderCodeEntered = true;
			this.Close();
		}
	}
}
