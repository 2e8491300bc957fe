/*
 * Settings dialog for how calls into the Microsoft.VisualBasic namespace are converted. The
 * constructor copies the current ConverterOptions values into six check boxes and two radio
 * buttons. OK writes the controls back into ConverterOptions and closes with DialogResult.OK.
 * Cancel, including Escape through CancelButton, closes without writing anything. The line-break
 * choice is stored as one of two strings, "NewLine" or "BackslashRBackslashN".
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#pragma warning disable 109
#pragma warning disable 1591

    internal class frmVBNamespaceOptions : System.Windows.Forms.Form
    {
		#region Windows Form Designer generated code

        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.RadioButton optCarriageReturnNewLine;
        private System.Windows.Forms.RadioButton optEnvironmentNewLine;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chkConvertStringMethods;
        private System.Windows.Forms.CheckBox chkConvertDateMethods;
        private System.Windows.Forms.CheckBox chkIsNumericHelper;
        private System.Windows.Forms.CheckBox chkIsDateHelper;
        private System.Windows.Forms.CheckBox chkValHelper;
        private System.Windows.Forms.CheckBox chkDateDiffHelper;
        private System.ComponentModel.IContainer components;
		public frmVBNamespaceOptions()
        {
            // InitializeComponent must run first, because the controls are null until it creates
            // them; the designer's defaults (every box checked, Environment.NewLine selected) are
            // then overwritten by the saved options.
            InitializeComponent();
            chkConvertStringMethods.Checked = ConverterOptions.ConvertStringFunctions;
            chkConvertDateMethods.Checked = ConverterOptions.ConvertDateFunctions;
            chkIsNumericHelper.Checked = ConverterOptions.ConvertIsNumeric;
            chkIsDateHelper.Checked = ConverterOptions.ConvertIsDate;
            chkValHelper.Checked = ConverterOptions.ConvertVal;
            chkDateDiffHelper.Checked = ConverterOptions.ConvertDateDiff;
            // Any stored value other than "NewLine" selects the \r\n button, so an unrecognised or
            // unset string falls back to \r\n.
            if (ConverterOptions.ConvertVbCrLf == "NewLine")
            {
                optEnvironmentNewLine.Checked = true;
            }
            else
            {
                optCarriageReturnNewLine.Checked = true;
            }
        }

		protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		private void InitializeComponent()
        {
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.optCarriageReturnNewLine = new System.Windows.Forms.RadioButton();
            this.optEnvironmentNewLine = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.chkConvertStringMethods = new System.Windows.Forms.CheckBox();
            this.chkConvertDateMethods = new System.Windows.Forms.CheckBox();
            this.chkIsNumericHelper = new System.Windows.Forms.CheckBox();
            this.chkIsDateHelper = new System.Windows.Forms.CheckBox();
            this.chkValHelper = new System.Windows.Forms.CheckBox();
            this.chkDateDiffHelper = new System.Windows.Forms.CheckBox();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(629, 290);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 12;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(549, 290);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 11;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.Transparent;
            this.panel4.Controls.Add(this.optCarriageReturnNewLine);
            this.panel4.Controls.Add(this.optEnvironmentNewLine);
            this.panel4.Location = new System.Drawing.Point(420, 240);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(289, 26);
            this.panel4.TabIndex = 10;
            // 
            // optCarriageReturnNewLine
            // 
            this.optCarriageReturnNewLine.Location = new System.Drawing.Point(210, 2);
            this.optCarriageReturnNewLine.Name = "optCarriageReturnNewLine";
            this.optCarriageReturnNewLine.Size = new System.Drawing.Size(71, 21);
            this.optCarriageReturnNewLine.TabIndex = 1;
            this.optCarriageReturnNewLine.Text = "\\r\\n";
            this.optCarriageReturnNewLine.UseVisualStyleBackColor = true;
            // 
            // optEnvironmentNewLine
            // 
            this.optEnvironmentNewLine.Checked = true;
            this.optEnvironmentNewLine.Location = new System.Drawing.Point(6, 2);
            this.optEnvironmentNewLine.Name = "optEnvironmentNewLine";
            this.optEnvironmentNewLine.Size = new System.Drawing.Size(198, 21);
            this.optEnvironmentNewLine.TabIndex = 0;
            this.optEnvironmentNewLine.TabStop = true;
            this.optEnvironmentNewLine.Text = "Environment.NewLine";
            this.optEnvironmentNewLine.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(9, 100);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(700, 17);
            this.label4.TabIndex = 4;
            this.label4.Text = "(Applies to DateAdd, DatePart, DateValue, Day, Hour, Minute, Month, Now, Second, Today, && Year)";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(9, 34);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(667, 34);
            this.label3.TabIndex = 2;
            this.label3.Text = "(Applies to AscW, ChrW, Format, GetChar, InStr, InStrRev, Join, LCase, Left, Len," + 
"" + " LTrim, Mid, Replace, Right, RTrim, Space, Split, StrComp, StrDup, Trim, && UCase)";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 243);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(399, 17);
            this.label2.TabIndex = 9;
            this.label2.Text = "Conversion of Constants.vbCrLf and ControlChars.CrLf:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkConvertStringMethods
            // 
            this.chkConvertStringMethods.Checked = true;
            this.chkConvertStringMethods.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkConvertStringMethods.Location = new System.Drawing.Point(12, 12);
            this.chkConvertStringMethods.Name = "chkConvertStringMethods";
            this.chkConvertStringMethods.Size = new System.Drawing.Size(628, 21);
            this.chkConvertStringMethods.TabIndex = 1;
            this.chkConvertStringMethods.Text = "Convert VisualBasic.Strings methods to equivalent .NET System.String members";
            this.chkConvertStringMethods.UseVisualStyleBackColor = true;
            // 
            // chkConvertDateMethods
            // 
            this.chkConvertDateMethods.Checked = true;
            this.chkConvertDateMethods.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkConvertDateMethods.Location = new System.Drawing.Point(12, 78);
            this.chkConvertDateMethods.Name = "chkConvertDateMethods";
            this.chkConvertDateMethods.Size = new System.Drawing.Size(689, 21);
            this.chkConvertDateMethods.TabIndex = 3;
            this.chkConvertDateMethods.Text = "Convert VisualBasic.DateAndTime members to equivalent .NET System.DateTime member" + 
"s";
            this.chkConvertDateMethods.UseVisualStyleBackColor = true;
            // 
            // chkIsNumericHelper
            // 
            this.chkIsNumericHelper.Checked = true;
            this.chkIsNumericHelper.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIsNumericHelper.Location = new System.Drawing.Point(12, 129);
            this.chkIsNumericHelper.Name = "chkIsNumericHelper";
            this.chkIsNumericHelper.Size = new System.Drawing.Size(415, 21);
            this.chkIsNumericHelper.TabIndex = 5;
            this.chkIsNumericHelper.Text = "Convert VB IsNumeric using a helper method";
            this.chkIsNumericHelper.UseVisualStyleBackColor = true;
            // 
            // chkIsDateHelper
            // 
            this.chkIsDateHelper.Checked = true;
            this.chkIsDateHelper.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIsDateHelper.Location = new System.Drawing.Point(12, 151);
            this.chkIsDateHelper.Name = "chkIsDateHelper";
            this.chkIsDateHelper.Size = new System.Drawing.Size(379, 21);
            this.chkIsDateHelper.TabIndex = 6;
            this.chkIsDateHelper.Text = "Convert VB IsDate using a helper method";
            this.chkIsDateHelper.UseVisualStyleBackColor = true;
            // 
            // chkValHelper
            // 
            this.chkValHelper.Checked = true;
            this.chkValHelper.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkValHelper.Location = new System.Drawing.Point(12, 173);
            this.chkValHelper.Name = "chkValHelper";
            this.chkValHelper.Size = new System.Drawing.Size(379, 21);
            this.chkValHelper.TabIndex = 7;
            this.chkValHelper.Text = "Convert VB Val using a helper method";
            this.chkValHelper.UseVisualStyleBackColor = true;
            // 
            // chkDateDiffHelper
            // 
            this.chkDateDiffHelper.Checked = true;
            this.chkDateDiffHelper.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDateDiffHelper.Location = new System.Drawing.Point(12, 195);
            this.chkDateDiffHelper.Name = "chkDateDiffHelper";
            this.chkDateDiffHelper.Size = new System.Drawing.Size(399, 21);
            this.chkDateDiffHelper.TabIndex = 8;
            this.chkDateDiffHelper.Text = "Convert VB DateDiff using a helper method";
            this.chkDateDiffHelper.UseVisualStyleBackColor = true;
            // 
            // frmVBNamespaceOptions
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(717, 324);
            this.Controls.Add(this.chkDateDiffHelper);
            this.Controls.Add(this.chkValHelper);
            this.Controls.Add(this.chkIsDateHelper);
            this.Controls.Add(this.chkIsNumericHelper);
            this.Controls.Add(this.chkConvertDateMethods);
            this.Controls.Add(this.chkConvertStringMethods);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmVBNamespaceOptions";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Microsoft.VisualBasic Namespace Options";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmVBNamespaceOptions_HelpButtonClicked);
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private void cmdOK_Click(System.Object sender, System.EventArgs eventArgs)
        {
            ConverterOptions.ConvertStringFunctions = chkConvertStringMethods.Checked;
            ConverterOptions.ConvertDateFunctions = chkConvertDateMethods.Checked;
            ConverterOptions.ConvertIsNumeric = chkIsNumericHelper.Checked;
            ConverterOptions.ConvertIsDate = chkIsDateHelper.Checked;
            ConverterOptions.ConvertVal = chkValHelper.Checked;
            ConverterOptions.ConvertDateDiff = chkDateDiffHelper.Checked;
            if (optEnvironmentNewLine.Checked)
            {
                ConverterOptions.ConvertVbCrLf = "NewLine";
            }
            else
            {
                ConverterOptions.ConvertVbCrLf = "BackslashRBackslashN";
            }

            // Setting DialogResult before Close lets the caller of ShowDialog see OK and know the
            // options were written.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void cmdCancel_Click(System.Object sender, System.EventArgs eventArgs)
        {
            // The designer gives this button DialogResult.Cancel, so the caller sees Cancel and
            // ConverterOptions keeps its earlier values.
            Close();
        }

        private void frmVBNamespaceOptions_HelpButtonClicked(System.Object sender, System.ComponentModel.CancelEventArgs e)
        {
            CompanyLinks.OpenUrl(CompanyLinks.HelpUrl + "#vb-namespace-options");
            // Cancelling the event keeps Windows Forms from switching to its help-cursor mode
            // after the help page has been opened.
            e.Cancel = true;
        }

		#endregion
    }
