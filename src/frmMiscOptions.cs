using System;
using System.ComponentModel;
using System.Windows.Forms;

internal partial class frmMiscOptions : Form
{
    /// <summary>
    /// Loads the stored settings into the controls. This must run after InitializeComponent, or the
    /// designer defaults would overwrite them. For example, the designer checks
    /// chkInsertForLoopEndingConditionVariable, and only this step clears it when the stored value
    /// is false.
    /// </summary>
    public frmMiscOptions()
    {
        InitializeComponent();

        chkUsingStatic.Checked = ConverterSettings.UseUsingStatic;
        chkExceptionFilters.Checked = ConverterSettings.UseExceptionFilters;
        chkAutoPropertyEnhancements.Checked = ConverterSettings.UseAutoPropertyEnhancements;
        chkConvertNameOfToNameOf.Checked = ConverterSettings.ConvertNameOf;
        chkSuppressCaseAdjustments.Checked = ConverterSettings.SuppressCaseAdjustments;
        chkPostfixSelfIncrement.Checked = CodeGenerationSettings.PostfixSelfIncrement;
        chkInsertForLoopEndingConditionVariable.Checked = CodeGenerationSettings.InsertForLoopEndingConditionVariable;
        chkExplicitInterfaceImplementation.Checked = ConverterSettings.ExplicitInterfaceImplementation;
        chkFullyQualifySystemTypesAdded.Checked = ConverterSettings.FullyQualifySystemTypesAdded;
        chkSuppressTypeCasts.Checked = ConverterSettings.SuppressTypeCasts;
        chkUseOverloadedMethodsInsteadOfOptionalParameters.Checked = ConverterSettings.UseOverloadedMethodsInsteadOfOptionalParameters;
        chkVerbatimStrings.Checked = ConverterSettings.UseVerbatimStrings;
        chkConvertVBNumericCastsStrictly.Checked = ConverterSettings.ConvertVBNumericCastsStrictly;
        chkStrictConversionOfVBStringComparisons.Checked = ConverterSettings.StrictConversionOfVBStringComparisons;
        chkStrictConversionsOfVBStringFunctionCalls.Checked = ConverterSettings.StrictConversionsOfVBStringFunctionCalls;
        // The box still shows the stored value when disabled, so a saved choice is kept even while
        // the option is unavailable.
        chkStrictConversionsOfVBStringFunctionCalls.Enabled = ConverterSettings.StrictStringFunctionCallsAvailable;

        // Setting Checked raises CheckedChanged only when the value changes. Loading false onto an
        // unchecked box raises nothing, so the sub-options are disabled explicitly below instead
        // of relying on the handler.
        chkConvertHandlesStrictly.Checked = CodeGenerationSettings.ConvertHandlesStrictly;
        // The two sub-options are loaded only while strict Handles conversion is on. Otherwise
        // they keep their designer state, which is unchecked.
        if (CodeGenerationSettings.ConvertHandlesStrictly)
        {
            chkApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent.Checked = CodeGenerationSettings.ApplyStrictHandlesToInitializeComponentFields;
            chkApplyStrictHandlesConversionToDesignerFiles.Checked = CodeGenerationSettings.ApplyStrictHandlesToDesignerFiles;
        }
        else
        {
            chkApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent.Enabled = false;
            chkApplyStrictHandlesConversionToDesignerFiles.Enabled = false;
        }

        txtOmitFromConversionTokens.Text = PreprocessorSettings.OmitFromConversionTokens;
        txtCopyUnconvertedTokens.Text = PreprocessorSettings.CopyUnconvertedTokens;
        txtCodeInCommentsTag.Text = PreprocessorSettings.CodeInCommentsTag;
    }

    private void frmMiscOptions_HelpButtonClicked(object sender, CancelEventArgs e)
    {
        HelpLauncher.ShowHelp(HelpLauncher.HelpUrl + "#misc-options");
        // Cancelling stops Windows Forms from switching to the context-help cursor after the help
        // page is opened.
        e.Cancel = true;
    }

    /// <summary>
    /// Copies every control back to the settings. Nothing is written until OK, so closing any other
    /// way leaves the settings as they were.
    /// </summary>
    private void cmdOK_Click(object sender, EventArgs e)
    {
        ConverterSettings.UseUsingStatic = chkUsingStatic.Checked;
        ConverterSettings.UseExceptionFilters = chkExceptionFilters.Checked;
        ConverterSettings.UseAutoPropertyEnhancements = chkAutoPropertyEnhancements.Checked;
        ConverterSettings.ConvertNameOf = chkConvertNameOfToNameOf.Checked;
        ConverterSettings.SuppressCaseAdjustments = chkSuppressCaseAdjustments.Checked;
        CodeGenerationSettings.PostfixSelfIncrement = chkPostfixSelfIncrement.Checked;
        CodeGenerationSettings.InsertForLoopEndingConditionVariable = chkInsertForLoopEndingConditionVariable.Checked;
        ConverterSettings.ExplicitInterfaceImplementation = chkExplicitInterfaceImplementation.Checked;
        ConverterSettings.FullyQualifySystemTypesAdded = chkFullyQualifySystemTypesAdded.Checked;
        ConverterSettings.SuppressTypeCasts = chkSuppressTypeCasts.Checked;
        ConverterSettings.UseOverloadedMethodsInsteadOfOptionalParameters = chkUseOverloadedMethodsInsteadOfOptionalParameters.Checked;
        ConverterSettings.UseVerbatimStrings = chkVerbatimStrings.Checked;
        ConverterSettings.ConvertVBNumericCastsStrictly = chkConvertVBNumericCastsStrictly.Checked;
        ConverterSettings.StrictConversionOfVBStringComparisons = chkStrictConversionOfVBStringComparisons.Checked;
        ConverterSettings.StrictConversionsOfVBStringFunctionCalls = chkStrictConversionsOfVBStringFunctionCalls.Checked;

        CodeGenerationSettings.ConvertHandlesStrictly = chkConvertHandlesStrictly.Checked;
        // The sub-options are saved only while their parent is checked, because a disabled box may
        // still show a stale value.
        if (CodeGenerationSettings.ConvertHandlesStrictly)
        {
            CodeGenerationSettings.ApplyStrictHandlesToInitializeComponentFields = chkApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent.Checked;
            CodeGenerationSettings.ApplyStrictHandlesToDesignerFiles = chkApplyStrictHandlesConversionToDesignerFiles.Checked;
        }
        else
        {
            CodeGenerationSettings.ApplyStrictHandlesToDesignerFiles = false;
        }

        // Surrounding whitespace is trimmed. An empty or all-blank box is stored as an empty
        // string.
        PreprocessorSettings.OmitFromConversionTokens = txtOmitFromConversionTokens.Text.Trim();
        PreprocessorSettings.CopyUnconvertedTokens = txtCopyUnconvertedTokens.Text.Trim();
        PreprocessorSettings.CodeInCommentsTag = txtCodeInCommentsTag.Text.Trim();

        // DialogResult is set before Close so that the caller of ShowDialog sees OK.
        DialogResult = DialogResult.OK;
        Close();
    }

    private void cmdCancel_Click(object sender, EventArgs e)
    {
        // cmdCancel has DialogResult Cancel, so the caller sees Cancel and no setting is written.
        Close();
    }

    /// <summary>
    /// Keeps the two sub-options usable only while strict Handles conversion is checked.
    /// </summary>
    private void chkConvertHandlesStrictly_CheckedChanged(object sender, EventArgs e)
    {
        chkApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent.Enabled = chkConvertHandlesStrictly.Checked;
        chkApplyStrictHandlesConversionToDesignerFiles.Enabled = chkConvertHandlesStrictly.Checked;
    }
}
