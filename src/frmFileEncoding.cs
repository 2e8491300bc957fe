/*
 * A dialog for choosing the default input file encoding. The choices are UTF-8 with an optional
 * byte order mark, Western European code page 1252, or any other code page the runtime lists. The
 * constructor fills the combo box from Encoding.GetEncodings, leaving out 1252 and 65001 because
 * they have their own radio buttons. It then checks the option that matches
 * ConverterSettings.InputFileEncodingDefault. The radio handlers enable the BOM check box and the
 * combo box only for their own option. OK calls SaveSettings and closes the dialog only when that
 * succeeds.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;


internal class frmFileEncoding : Form
{
    private ComboBox cboOtherCodePages;
    private System.ComponentModel.IContainer components;
    private CheckBox chkIncludeBOMForUTF8;
    private RadioButton optOther;
    private RadioButton optWesternEuropean;
    private RadioButton optUTF8;
    private Button cmdCancel;
    private Button cmdOK;

    public frmFileEncoding(bool isConfirmation = false)
    {
        InitializeComponent();
        if (isConfirmation)
        {
            this.Text = "Please Confirm Your Preferred File Encoding";
        }
        EncodingInfo[] encodings = Encoding.GetEncodings();
        string currentItem = "";
        Int32 skippedCount = 0;
        var i = 0;
        for (i = 0; i <= encodings.Length - 1; i++)
        {
            if (encodings[i].CodePage == 1252 || encodings[i].CodePage == 65001)
            {
                skippedCount += 1;
            }
            else
            {
                string item;
                // Entries look like "Unicode - Codepage 1200". SaveSettings relies on this
                // "Codepage N" suffix to read the number back.
                item = encodings[i].DisplayName + " - Codepage " + encodings[i].CodePage;
                cboOtherCodePages.Items.Add(item);
                // Remembers the entry for the saved code page so the Other branch below can select
                // it. If no listed encoding matches, currentItem stays empty and no entry ends up
                // selected.
                if (encodings[i].CodePage == ConverterSettings.InputFileEncodingDefault)
                {
                    currentItem = item;
                }
            }
        }
        var codePage = ConverterSettings.InputFileEncodingDefault;
        if (codePage == 1252)
        {
            {
                optWesternEuropean.Checked = true;
                cboOtherCodePages.Enabled = false;
                chkIncludeBOMForUTF8.Enabled = false;
            }
        }
        else
        if (codePage == 65001)
        {
            {
                optUTF8.Checked = true;
                cboOtherCodePages.Enabled = false;
                chkIncludeBOMForUTF8.Checked = ConverterSettings.IncludeUtf8Bom;
            }
        }
        else
        {
            {
                optOther.Checked = true;
                chkIncludeBOMForUTF8.Enabled = false;
                cboOtherCodePages.SelectedItem = currentItem;
            }
        }
    }

    private void optUTF8_CheckedChanged(object sender, EventArgs e)
    {
        chkIncludeBOMForUTF8.Enabled = optUTF8.Checked;
        if (optUTF8.Checked)
        {
            // Selecting UTF-8 again restores the saved BOM setting, discarding any change made to
            // the check box before switching away.
            chkIncludeBOMForUTF8.Checked = ConverterSettings.IncludeUtf8Bom;
        }
    }

    private void optOther_CheckedChanged(object sender, EventArgs e)
    {
        cboOtherCodePages.Enabled = optOther.Checked;
    }

    private bool SaveSettings()
    {
        if (optUTF8.Checked)
        {
            ConverterSettings.InputFileEncodingDefault = 65001;
            ConverterSettings.IncludeUtf8Bom = chkIncludeBOMForUTF8.Checked;
            return true;
        }
        else
        if (optWesternEuropean.Checked)
        {
            ConverterSettings.InputFileEncodingDefault = 1252;
            return true;
        }
        else
        {
            // SelectedIndex is -1 when the saved code page was not listed or when Other was chosen
            // without picking an entry.
            if (cboOtherCodePages.SelectedIndex > -1)
            {
                const string marker = "Codepage";
                string selectedItem = cboOtherCodePages.SelectedItem.ToString();
                Int32 markerIndex = StringFunctions.IndexOf(selectedItem, marker);
                // For "Unicode - Codepage 1200", the text after "Codepage" is " 1200", which is
                // trimmed to "1200" and converted to 1200.
                string codePageText = selectedItem.Substring(markerIndex + marker.Length).Trim();
                ConverterSettings.InputFileEncodingDefault = Convert.ToInt32(codePageText);
                return true;
            }
            else
            {
                AppUI.DisplayMessageBox("Select an encoding.");
                cboOtherCodePages.Focus();
                return false;
            }
        }
    }

    private void cmdOK_Click(object sender, EventArgs e)
    {
        // A failed save leaves DialogResult unset and the dialog open, so the user can pick an
        // entry and press OK again.
        if (!SaveSettings())
        {
            return;
        }

        this.DialogResult = DialogResult.OK;
        this.Close();
    }

    private void cmdCancel_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    private void frmFileEncoding_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
    {
        CompanyLinks.OpenUrl(CompanyLinks.HelpUrl + "#file-encoding-options");
        e.Cancel = true;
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
        this.chkIncludeBOMForUTF8 = new CheckBox();
        this.optOther = new RadioButton();
        this.optWesternEuropean = new RadioButton();
        this.optUTF8 = new RadioButton();
        this.cmdCancel = new Button();
        this.cmdOK = new Button();
        this.cboOtherCodePages = new ComboBox();
        this.SuspendLayout();

        this.chkIncludeBOMForUTF8.Location = new Point(38, 35);
        this.chkIncludeBOMForUTF8.Name = "chkIncludeBOMForUTF8";
        this.chkIncludeBOMForUTF8.Size = new Size(404, 21);
        this.chkIncludeBOMForUTF8.TabIndex = 1;
        this.chkIncludeBOMForUTF8.Text = "Include byte order mark (BOM) for output";
        this.chkIncludeBOMForUTF8.UseVisualStyleBackColor = true;

        this.optOther.Location = new Point(12, 81);
        this.optOther.Name = "optOther";
        this.optOther.Size = new Size(224, 21);
        this.optOther.TabIndex = 3;
        this.optOther.Text = "Other codepage:";
        this.optOther.UseVisualStyleBackColor = true;
        this.optOther.CheckedChanged += new EventHandler(this.optOther_CheckedChanged);

        this.optWesternEuropean.Location = new Point(12, 59);
        this.optWesternEuropean.Name = "optWesternEuropean";
        this.optWesternEuropean.Size = new Size(430, 21);
        this.optWesternEuropean.TabIndex = 2;
        this.optWesternEuropean.Text = "Western European (Windows) - Codepage 1252";
        this.optWesternEuropean.UseVisualStyleBackColor = true;

        this.optUTF8.Location = new Point(12, 12);
        this.optUTF8.Name = "optUTF8";
        this.optUTF8.Size = new Size(301, 21);
        this.optUTF8.TabIndex = 0;
        this.optUTF8.Text = "UTF-8 - Codepage 65001";
        this.optUTF8.UseWaitCursor = true;
        this.optUTF8.CheckedChanged += new EventHandler(this.optUTF8_CheckedChanged);

        this.cmdCancel.DialogResult = DialogResult.Cancel;
        this.cmdCancel.Location = new Point(367, 155);
        this.cmdCancel.Name = "cmdCancel";
        this.cmdCancel.Size = new Size(75, 23);
        this.cmdCancel.TabIndex = 8;
        this.cmdCancel.Text = "Cancel";
        this.cmdCancel.UseVisualStyleBackColor = true;
        this.cmdCancel.Click += new EventHandler(this.cmdCancel_Click);

        this.cmdOK.Location = new Point(287, 155);
        this.cmdOK.Name = "cmdOK";
        this.cmdOK.Size = new Size(75, 23);
        this.cmdOK.TabIndex = 7;
        this.cmdOK.Text = "OK";
        this.cmdOK.UseVisualStyleBackColor = true;
        this.cmdOK.Click += new EventHandler(this.cmdOK_Click);

        this.cboOtherCodePages.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cboOtherCodePages.FormattingEnabled = true;
        this.cboOtherCodePages.Location = new Point(129, 108);
        this.cboOtherCodePages.Name = "cboOtherCodePages";
        this.cboOtherCodePages.Size = new Size(313, 24);
        this.cboOtherCodePages.Sorted = true;
        this.cboOtherCodePages.TabIndex = 4;

        this.AcceptButton = this.cmdOK;
        this.AutoScaleDimensions = new SizeF(96f, 96f);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.BackColor = SystemColors.Control;
        this.CancelButton = this.cmdCancel;
        this.ClientSize = new Size(454, 190);
        this.Controls.Add(this.cboOtherCodePages);
        this.Controls.Add(this.cmdCancel);
        this.Controls.Add(this.cmdOK);
        this.Controls.Add(this.chkIncludeBOMForUTF8);
        this.Controls.Add(this.optOther);
        this.Controls.Add(this.optWesternEuropean);
        this.Controls.Add(this.optUTF8);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.HelpButton = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmFileEncoding";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "File Encoding Options";
        this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmFileEncoding_HelpButtonClicked);
        this.ResumeLayout(false);
    }
}
