/*
 * Shows the project conversion options. The constructor fills the controls from FrameworkTypeInfo
 * and ConverterOptions, OK writes them back and returns DialogResult.OK, and Cancel closes without
 * saving.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

internal partial class frmProjectConversionOptions : Form
{
    public frmProjectConversionOptions()
    {
        InitializeComponent();

        chkBypassAssemblyResolutionDialogs.Checked = FrameworkTypeInfo.BypassAssemblyResolutionDialogs;
        // NumericUpDown throws if Value falls outside the 0 to 4 range set in the designer, so the
        // stored WarningLevel must lie in that range.
        numWarningLevel.Value = (decimal)ConverterOptions.WarningLevel;
        chkConvertASPPages.Checked = ConverterOptions.ConvertAspNet;
        chkIncludeMicrosoftVisualBasicReference.Checked = ConverterOptions.IncludeVbProjectReference;
        chkIncludeMyComputerHelperFile.Checked = ConverterOptions.IncludeMyComputerHelper;
        chkIncludeProjectLevelImports.Checked = ConverterOptions.IncludeProjectLevelImports;
    }

    private void cmdOK_Click(object sender, EventArgs e)
    {
        FrameworkTypeInfo.BypassAssemblyResolutionDialogs = chkBypassAssemblyResolutionDialogs.Checked;
        ConverterOptions.WarningLevel = (int)numWarningLevel.Value;
        ConverterOptions.ConvertAspNet = chkConvertASPPages.Checked;
        ConverterOptions.IncludeVbProjectReference = chkIncludeMicrosoftVisualBasicReference.Checked;
        ConverterOptions.IncludeMyComputerHelper = chkIncludeMyComputerHelperFile.Checked;
        ConverterOptions.IncludeProjectLevelImports = chkIncludeProjectLevelImports.Checked;

        // This is set before Close because the OK button carries no DialogResult of its own.
        DialogResult = DialogResult.OK;
        Close();
    }

    private void cmdCancel_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void frmProjectConversionOptions_HelpButtonClicked(object sender, CancelEventArgs e)
    {
        CompanyLinks.OpenUrl(CompanyLinks.HelpUrl + "#project-conversion-options");
        // Cancelling the event stops the default context-help cursor mode once the help page has
        // been opened.
        e.Cancel = true;
    }
}
