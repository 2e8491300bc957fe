using System;
using System.ComponentModel;
using System.Windows.Forms;

internal partial class frmProjectConversionOptions : Form
{
    public frmProjectConversionOptions()
    {
        InitializeComponent();

        chkBypassAssemblyResolutionDialogs.Checked = AssemblyResolution.BypassResolutionDialogs;
        // The designer limits this control to 0 through 4. A stored level outside that range makes
        // the Value setter throw ArgumentOutOfRangeException.
        numWarningLevel.Value = (decimal)ConverterSettings.WarningLevel;
        chkConvertASPPages.Checked = ConverterSettings.ConvertASPPages;
        chkIncludeMicrosoftVisualBasicReference.Checked = ConverterSettings.IncludeMicrosoftVisualBasicReference;
        chkIncludeMyComputerHelperFile.Checked = ConverterSettings.IncludeMyComputerHelperFile;
        chkIncludeProjectLevelImports.Checked = CodeGenerationSettings.IncludeProjectLevelImports;
    }

    private void cmdOK_Click(object sender, EventArgs e)
    {
        AssemblyResolution.BypassResolutionDialogs = chkBypassAssemblyResolutionDialogs.Checked;
        // The control allows no decimal places here, so the cast to int loses nothing. For
        // example, 3m becomes 3.
        ConverterSettings.WarningLevel = (int)numWarningLevel.Value;
        ConverterSettings.ConvertASPPages = chkConvertASPPages.Checked;
        ConverterSettings.IncludeMicrosoftVisualBasicReference = chkIncludeMicrosoftVisualBasicReference.Checked;
        ConverterSettings.IncludeMyComputerHelperFile = chkIncludeMyComputerHelperFile.Checked;
        CodeGenerationSettings.IncludeProjectLevelImports = chkIncludeProjectLevelImports.Checked;

        // The caller of ShowDialog sees OK only on this path. Cancel and the close box leave the
        // settings unchanged.
        DialogResult = DialogResult.OK;
        Close();
    }

    private void cmdCancel_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void frmProjectConversionOptions_HelpButtonClicked(object sender, CancelEventArgs e)
    {
        HelpLauncher.ShowHelp(HelpLauncher.HelpUrl + "#project-conversion-options");
        // Cancelling suppresses the built-in context-help mode after the help page is shown.
        e.Cancel = true;
    }
}
