/*
 * Shows the miscellaneous conversion options. The constructor copies the current values from the
 * static ConversionOptions, CodeStyleOptions and CommentConversionOptions settings into the
 * controls. cmdOK_Click copies them back, so nothing is stored until OK is clicked, and Cancel
 * closes without writing anything. The strict Handles checkbox controls whether the designer-files
 * checkbox can be used, and this link is kept when loading, in the CheckedChanged handler and when
 * saving.
 */
using System;
using System.Windows.Forms;

internal partial class frmMiscOptions : Form
{

	public frmMiscOptions()
	{

		InitializeComponent();
		AppUI.SetupHelpLink(linkMiscHelp, this);

		//Restore the previous options
		chkUsingStatic.Checked = ConversionOptions.UseUsingStatic; //_chkUsingStatic
		chkExceptionFilters.Checked = ConversionOptions.UseExceptionFilters; //_chkExceptionFilters
		chkAutoPropertyEnhancements.Checked = ConversionOptions.UseAutoPropertyEnhancements; //_chkAutoPropertyEnhancements
		chkSuppressCaseAdjustments.Checked = ConversionOptions.SuppressCaseAdjustments; //_chkSuppressCaseAdjustments
		chkPostfixSelfIncrement.Checked = CodeStyleOptions.UsePostfixSelfIncrement; //_chkPostfixSelfIncrement
		chkInsertForLoopEndingConditionVariable.Checked = CodeStyleOptions.InsertForLoopEndingConditionVariable; //_chkInsertForLoopEndingConditionVariable
		chkExplicitInterfaceImplementation.Checked = ConversionOptions.ExplicitInterfaceImplementation; //_chkExplicitInterfaceImplementation
		chkFullyQualifySystemTypesAdded.Checked = ConversionOptions.FullyQualifySystemTypesAdded; //_chkFullyQualifySystemTypesAdded
		chkSuppressTypeCasts.Checked = ConversionOptions.SuppressTypeCasts; //_chkSuppressTypeCasts
		chkUseOverloadedMethodsInsteadOfOptionalParameters.Checked = ConversionOptions.UseOverloadedMethodsInsteadOfOptionalParameters; //_chkUseOverloadedMethodsInsteadOfOptionalParameters
		chkStartLINQQueriesOnNewLine.Checked = ConversionOptions.StartLinqQueriesOnNewLine; //_chkStartLINQQueriesOnNewLine
		chkConvertVBNumericCastsStrictly.Checked = ConversionOptions.ConvertVBNumericCastsStrictly; //_chkConvertVBNumericCastsStrictly
		chkStrictConversionOfVBStringComparisons.Checked = ConversionOptions.StrictConversionOfVBStringComparisons; //_chkStrictConversionOfVBStringComparisons
		chkStrictConversionsOfVBStringFunctionCalls.Checked = ConversionOptions.StrictConversionOfVBStringFunctionCalls; //_chkStrictConversionsOfVBStringFunctionCalls
		// Enabled comes from a separate Supported flag, so the box can show its stored value while
		// locked; OK then writes that unchanged value back.
		chkStrictConversionsOfVBStringFunctionCalls.Enabled = ConversionOptions.StrictConversionOfVBStringFunctionCallsSupported; //_chkStrictConversionOfVBStringFunctionCallsSupported
		// Changing Checked from its designer default of false to true raises
		// chkConvertHandlesStrictly_CheckedChanged, which enables the designer-files box. When the
		// value stays false no event fires, which is why the else branch below disables the box
		// itself.
		chkConvertHandlesStrictly.Checked = ConversionOptions.ConvertHandlesStrictly; //_chkConvertHandlesStrictly
		if (ConversionOptions.ConvertHandlesStrictly)
		{
			// This is loaded only while strict Handles conversion is on; otherwise the dependent
			// box keeps its designer default of unchecked.
			chkApplyStrictHandlesConversionToDesignerFiles.Checked = ConversionOptions.ApplyStrictHandlesConversionToDesignerFiles; //_chkApplyStrictHandlesConversionToDesignerFiles
		}
		else
		{
			chkApplyStrictHandlesConversionToDesignerFiles.Enabled = false;
		}

		txtCodeInCommentsTag.Text = CommentConversionOptions.CodeInCommentsTag; // txtCodeInCommentsTag
	}



	/// <summary>
	/// Writes each control back to the same setting the constructor loaded it from, in the same
	/// order.
	/// </summary>
	private void cmdOK_Click(object sender, System.EventArgs e)
	{
		//Save the options

		ConversionOptions.UseUsingStatic = chkUsingStatic.Checked; //_chkUsingStatic
		ConversionOptions.UseExceptionFilters = chkExceptionFilters.Checked; //_chkExceptionFilters
		ConversionOptions.UseAutoPropertyEnhancements = chkAutoPropertyEnhancements.Checked; //_chkAutoPropertyEnhancements
		ConversionOptions.SuppressCaseAdjustments = chkSuppressCaseAdjustments.Checked; //_chkSuppressCaseAdjustments
		CodeStyleOptions.UsePostfixSelfIncrement = chkPostfixSelfIncrement.Checked; //_chkPostfixSelfIncrement
		CodeStyleOptions.InsertForLoopEndingConditionVariable = chkInsertForLoopEndingConditionVariable.Checked; //_chkInsertForLoopEndingConditionVariable
		ConversionOptions.ExplicitInterfaceImplementation = chkExplicitInterfaceImplementation.Checked; //_chkExplicitInterfaceImplementation
		ConversionOptions.FullyQualifySystemTypesAdded = chkFullyQualifySystemTypesAdded.Checked; //_chkFullyQualifySystemTypesAdded
		ConversionOptions.SuppressTypeCasts = chkSuppressTypeCasts.Checked; //_chkSuppressTypeCasts
		ConversionOptions.UseOverloadedMethodsInsteadOfOptionalParameters = chkUseOverloadedMethodsInsteadOfOptionalParameters.Checked; //_chkUseOverloadedMethodsInsteadOfOptionalParameters
		ConversionOptions.StartLinqQueriesOnNewLine = chkStartLINQQueriesOnNewLine.Checked; //_chkStartLINQQueriesOnNewLine
		ConversionOptions.ConvertVBNumericCastsStrictly = chkConvertVBNumericCastsStrictly.Checked; //_chkConvertVBNumericCastsStrictly
		ConversionOptions.StrictConversionOfVBStringComparisons = chkStrictConversionOfVBStringComparisons.Checked; //_chkStrictConversionOfVBStringComparisons
		ConversionOptions.StrictConversionOfVBStringFunctionCalls = chkStrictConversionsOfVBStringFunctionCalls.Checked; //_chkStrictConversionsOfVBStringFunctionCalls
		ConversionOptions.ConvertHandlesStrictly = chkConvertHandlesStrictly.Checked; //_chkConvertHandlesStrictly
		// When strict Handles conversion is off, the designer-files setting is forced to false
		// whatever the disabled box shows, so it is never saved as true on its own.
		if (ConversionOptions.ConvertHandlesStrictly)
		{
			ConversionOptions.ApplyStrictHandlesConversionToDesignerFiles = chkApplyStrictHandlesConversionToDesignerFiles.Checked; //_chkApplyStrictHandlesConversionToDesignerFiles
		}
		else
		{
			ConversionOptions.ApplyStrictHandlesConversionToDesignerFiles = false;
		}
		// Surrounding whitespace is trimmed before storing, so " code " is saved as "code".
		CommentConversionOptions.CodeInCommentsTag = txtCodeInCommentsTag.Text.Trim();

		// Unlike cmdCancel, cmdOK has no DialogResult in the designer, so the OK result is
		// assigned here before closing.
		DialogResult = System.Windows.Forms.DialogResult.OK;
		Close();

	}

	private void linkMiscHelp_Click(object sender, System.EventArgs e)
	{
		AppUI.ShowHelp("html\\hs70.htm");
	}

	private void cmdCancel_Click(object sender, System.EventArgs e)
	{
		// No settings are written here; the designer gives this button DialogResult.Cancel.
		Close();
	}

	private void chkConvertHandlesStrictly_CheckedChanged(object sender, System.EventArgs e)
	{
		// Keeps the designer-files box usable only while strict Handles conversion is checked. Its
		// own Checked state survives being disabled, but cmdOK_Click ignores it then.
		chkApplyStrictHandlesConversionToDesignerFiles.Enabled = chkConvertHandlesStrictly.Checked; // _chkApplyStrictHandlesConversionToDesignerFiles
	}
}
