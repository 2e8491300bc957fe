/*
 * Offers English and, unless the current culture is English or invariant, that culture's own
 * language, with the stored choice preselected. On OK it writes the chosen two-letter code to the
 * options. AddLanguage fills the combo box and languageCodes together, so a selected index always
 * maps to the code at the same position.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

/// <summary>
/// Asks which language the user prefers for the program: English or the language of the current
/// culture. The caller shows the dialog; on OK the choice is stored under PreferredLanguageKey and
/// the caller saves the settings.
/// </summary>
internal class frmPreferredLanguage : Form
{
	internal const string PreferredLanguageKey = "Preferred Language";

	private Label lblPrompt;
	private ComboBox cboLanguage;
	private Button cmdOK;
	private Button cmdCancel;
	/// <summary>
	/// Kept parallel to cboLanguage.Items, so entry i holds the code of item i; the two are only
	/// filled together by AddLanguage.
	/// </summary>
	private readonly System.Collections.Generic.List<string> languageCodes = new System.Collections.Generic.List<string>();

	/// <summary>
	/// offer: true when the program offers the choice by itself (once, at start-up, for a
	/// non-English culture), which the prompt then says.
	/// </summary>
	internal frmPreferredLanguage(bool offer)
	{
		InitializeComponent();

		CultureInfo current = CultureInfo.CurrentCulture;
		AddLanguage("English", "en");
		// "iv" is the invariant culture's two-letter name, which has no language to offer, so only
		// English is listed then.
		if (current.TwoLetterISOLanguageName != "en" && current.TwoLetterISOLanguageName != "iv")
			AddLanguage(current.Parent.NativeName.Length > 0 ? current.Parent.NativeName : current.NativeName, current.TwoLetterISOLanguageName);

		// With nothing stored, the fallback is the culture's own code, so a first run preselects
		// the culture's language when it was added.
		string preferred = TorbeLio.GetOptionValue(PreferredLanguageKey, current.TwoLetterISOLanguageName);
		// The last item is selected first, which is the culture's language if one was added and
		// English otherwise. A stored code in the list overrides it. For example, de-DE with
		// nothing stored lists English and Deutsch, and "de" selects index 1.
		cboLanguage.SelectedIndex = cboLanguage.Items.Count - 1;
		if (languageCodes.Contains(preferred))
			cboLanguage.SelectedIndex = languageCodes.IndexOf(preferred);

		// The ampersands are doubled so the label shows the product name literally instead of
		// taking "&" as a mnemonic marker.
		if (offer)
			lblPrompt.Text = "Your computer is set to " + current.DisplayName + ". Choose the language you prefer for " + App.ProductName.Replace("&", "&&") + ":";
		else
			lblPrompt.Text = "Choose the language you prefer for " + App.ProductName.Replace("&", "&&") + ":";
	}

	internal string SelectedLanguage
	{
		// The constructor sets SelectedIndex to a valid index and DropDownList allows no typed
		// text, so the lookup cannot run outside the list.
		get { return languageCodes[cboLanguage.SelectedIndex]; }
	}

	private void AddLanguage(string name, string code)
	{
		cboLanguage.Items.Add(name);
		languageCodes.Add(code);
	}

	private void InitializeComponent()
	{
		lblPrompt = new Label();
		cboLanguage = new ComboBox();
		cmdOK = new Button();
		cmdCancel = new Button();
		SuspendLayout();

		lblPrompt.Location = new Point(12, 12);
		lblPrompt.Name = "lblPrompt";
		lblPrompt.Size = new Size(436, 34);
		lblPrompt.TabIndex = 0;

		cboLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
		cboLanguage.Location = new Point(12, 52);
		cboLanguage.Name = "cboLanguage";
		cboLanguage.Size = new Size(250, 24);
		cboLanguage.TabIndex = 1;

		cmdOK.Location = new Point(292, 90);
		cmdOK.Name = "cmdOK";
		cmdOK.Size = new Size(75, 23);
		cmdOK.TabIndex = 2;
		cmdOK.Text = "OK";
		cmdOK.UseVisualStyleBackColor = true;
		cmdOK.Click += cmdOK_Click;

		cmdCancel.DialogResult = DialogResult.Cancel;
		cmdCancel.Location = new Point(373, 90);
		cmdCancel.Name = "cmdCancel";
		cmdCancel.Size = new Size(75, 23);
		cmdCancel.TabIndex = 3;
		cmdCancel.Text = "Cancel";
		cmdCancel.UseVisualStyleBackColor = true;

		AcceptButton = cmdOK;
		CancelButton = cmdCancel;
		ClientSize = new Size(460, 125);
		Controls.Add(lblPrompt);
		Controls.Add(cboLanguage);
		Controls.Add(cmdOK);
		Controls.Add(cmdCancel);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "frmPreferredLanguage";
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		Text = "Preferred Language";
		ResumeLayout(false);
	}

	private void cmdOK_Click(object sender, EventArgs e)
	{
		// Only OK writes the option; Cancel closes through its DialogResult and leaves the stored
		// preference as it was.
		TorbeLio.SetOptionValue(PreferredLanguageKey, SelectedLanguage);
		DialogResult = DialogResult.OK;
		Close();
	}
}
