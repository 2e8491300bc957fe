/*
 * Edits the project-level conversion options. The constructor loads the current values from
 * AssemblyResolutionOptions, ConversionOptions and CodeStyleOptions into the controls, cmdOK_Click
 * writes them back, and Cancel closes without saving.
 */
using System;
using System.Windows.Forms;

partial class frmProjectConversionOptions : Form
{
	public frmProjectConversionOptions()
	{
		InitializeComponent();
		AppUI.SetupHelpLink(linkProjectConversions, this);

		//Restore the previous options
		chkBypassAssemblyResolutionDialogs.Checked = AssemblyResolutionOptions.BypassDialogs; //_chkBypassAssemblyResolutionDialogs
		// The designer limits numWarningLevel to 0 through 4, and NumericUpDown throws
		// ArgumentOutOfRangeException if the stored level is outside that range.
		numWarningLevel.Value = ConversionOptions.WarningLevel; //_numWarningLevel
		chkConvertASPPages.Checked = ConversionOptions.ConvertAspPages; //_chkConvertASPPages
		chkIncludeMicrosoftVisualBasicReference.Checked = ConversionOptions.IncludeMicrosoftVisualBasicReference; //_chkIncludeMicrosoftVisualBasicReference
		chkIncludeMyComputerHelperFile.Checked = ConversionOptions.IncludeMyComputerHelperFile; //_chkIncludeMyComputerHelperFile
		chkIncludeProjectLevelImports.Checked = CodeStyleOptions.IncludeProjectLevelImports;
	}

	private void cmdOK_Click(object sender, System.EventArgs e)
	{
		//Save the options
		AssemblyResolutionOptions.BypassDialogs = chkBypassAssemblyResolutionDialogs.Checked; //_chkBypassAssemblyResolutionDialogs
		// Value is a decimal; the cast to int drops any fraction, so 3m gives 3.
		ConversionOptions.WarningLevel = (int)numWarningLevel.Value; //_numWarningLevel
		ConversionOptions.ConvertAspPages = chkConvertASPPages.Checked; //_chkConvertASPPages
		ConversionOptions.IncludeMicrosoftVisualBasicReference = chkIncludeMicrosoftVisualBasicReference.Checked; //_chkIncludeMicrosoftVisualBasicReference
		ConversionOptions.IncludeMyComputerHelperFile = chkIncludeMyComputerHelperFile.Checked; //_chkIncludeMyComputerHelperFile
		CodeStyleOptions.IncludeProjectLevelImports = chkIncludeProjectLevelImports.Checked;

		// The OK result is set here because the designer assigns a DialogResult only to cmdCancel.
		DialogResult = System.Windows.Forms.DialogResult.OK;
		Close();
	}

	private void cmdCancel_Click(object sender, System.EventArgs e)
	{
		Close();
	}

	private void linkProjectConversions_Click(object sender, System.EventArgs e)
	{
		AppUI.ShowHelp("html\\hs50.htm");
	}
}
