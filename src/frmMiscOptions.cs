/*
 * Shows the miscellaneous conversion options as a fixed dialog. The constructor copies the current
 * values from ConverterOptions, Settings and ConverterSettings into the controls, and the user
 * edits them there. OK writes every value back and closes with DialogResult.OK. Cancel closes
 * without writing anything, so the stored options change only through cmdOK_Click. The strict
 * Handles checkbox controls whether its two dependent checkboxes are enabled, both at load and
 * whenever it is toggled.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

internal partial class frmMiscOptions : Form
{
    /// <summary>
    /// InitializeComponent must run first because the controls do not exist before it. The stored
    /// values assigned after it replace designer defaults, such as the For-loop box that starts
    /// checked.
    /// </summary>
    public frmMiscOptions()
    {
        InitializeComponent();

        chkUsingStatic.Checked = ConverterOptions.UseStaticUsing;
        chkExceptionFilters.Checked = ConverterOptions.UseExceptionFilters;
        chkAutoPropertyEnhancements.Checked = ConverterOptions.UseAutoPropertyEnhancements;
        chkConvertNameOfToNameOf.Checked = ConverterOptions.UseNameof;
        chkSuppressCaseAdjustments.Checked = ConverterOptions.SuppressCaseAdjustments;
        chkPostfixSelfIncrement.Checked = ConverterOptions.SelfAssignmentPostfix;
        chkInsertForLoopEndingConditionVariable.Checked = ConverterOptions.InsertForLoopEndingConditionVariable;
        chkExplicitInterfaceImplementation.Checked = ConverterOptions.ExplicitInterfaceImplementation;
        chkFullyQualifySystemTypesAdded.Checked = ConverterOptions.FullyQualifySystemTypes;
        chkSuppressTypeCasts.Checked = ConverterOptions.SuppressCasting;
        chkUseOverloadedMethodsInsteadOfOptionalParameters.Checked = ConverterOptions.OverloadedMethods;
        chkVerbatimStrings.Checked = ConverterOptions.UseVerbatimStrings;
        chkConvertVBNumericCastsStrictly.Checked = ConverterOptions.StrictNumericCasts;
        chkStrictConversionOfVBStringComparisons.Checked = ConverterOptions.StrictStringComparisons;
        chkStrictConversionsOfVBStringFunctionCalls.Checked = ConverterOptions.StrictStringFunctionCalls;
        // This box keeps its stored check state but can be changed only while
        // ConvertStringFunctions is on. cmdOK_Click still saves whatever state the box holds.
        chkStrictConversionsOfVBStringFunctionCalls.Enabled = ConverterOptions.ConvertStringFunctions;

        // Setting Checked to true fires chkConvertHandlesStrictly_CheckedChanged, which enables
        // the two dependent boxes. When the stored value is false no event fires, so the else
        // branch disables them explicitly.
        chkConvertHandlesStrictly.Checked = Settings.ConvertHandlesStrictly;
        if (Settings.ConvertHandlesStrictly)
        {
            // The first dependent box is paired with ApplyStrictHandlesConversionToDesignerFiles
            // and the second with ApplyConvertHandlesStrictlyOptionToDesignerFiles, and
            // cmdOK_Click writes them back with the same pairing. With strict handling off, both
            // boxes stay unchecked.
            chkApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent.Checked = Settings.ApplyStrictHandlesConversionToDesignerFiles;
            chkApplyStrictHandlesConversionToDesignerFiles.Checked = Settings.ApplyConvertHandlesStrictlyOptionToDesignerFiles;
        }
        else
        {
            chkApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent.Enabled = false;
            chkApplyStrictHandlesConversionToDesignerFiles.Enabled = false;
        }

        txtOmitFromConversionTokens.Text = ConverterSettings.OmitFromConversionTag;
        txtCopyUnconvertedTokens.Text = ConverterSettings.CopyUnconvertedTag;
        txtCodeInCommentsTag.Text = ConverterSettings.CodeInCommentsTag;
    }

    /// <summary>
    /// Opens the help page at the misc-options anchor. Setting Cancel stops the form from entering
    /// its default context-help cursor mode.
    /// </summary>
    private void frmMiscOptions_HelpButtonClicked(object sender, CancelEventArgs e)
    {
        CompanyLinks.OpenUrl(CompanyLinks.HelpUrl + "#misc-options");
        e.Cancel = true;
    }

    /// <summary>
    /// Copies each control back into its option, using the same pairing the constructor used to
    /// load it.
    /// </summary>
    private void cmdOK_Click(object sender, EventArgs e)
    {
        ConverterOptions.UseStaticUsing = chkUsingStatic.Checked;
        ConverterOptions.UseExceptionFilters = chkExceptionFilters.Checked;
        ConverterOptions.UseAutoPropertyEnhancements = chkAutoPropertyEnhancements.Checked;
        ConverterOptions.UseNameof = chkConvertNameOfToNameOf.Checked;
        ConverterOptions.SuppressCaseAdjustments = chkSuppressCaseAdjustments.Checked;
        ConverterOptions.SelfAssignmentPostfix = chkPostfixSelfIncrement.Checked;
        ConverterOptions.InsertForLoopEndingConditionVariable = chkInsertForLoopEndingConditionVariable.Checked;
        ConverterOptions.ExplicitInterfaceImplementation = chkExplicitInterfaceImplementation.Checked;
        ConverterOptions.FullyQualifySystemTypes = chkFullyQualifySystemTypesAdded.Checked;
        ConverterOptions.SuppressCasting = chkSuppressTypeCasts.Checked;
        ConverterOptions.OverloadedMethods = chkUseOverloadedMethodsInsteadOfOptionalParameters.Checked;
        ConverterOptions.UseVerbatimStrings = chkVerbatimStrings.Checked;
        ConverterOptions.StrictNumericCasts = chkConvertVBNumericCastsStrictly.Checked;
        ConverterOptions.StrictStringComparisons = chkStrictConversionOfVBStringComparisons.Checked;
        ConverterOptions.StrictStringFunctionCalls = chkStrictConversionsOfVBStringFunctionCalls.Checked;

        Settings.ConvertHandlesStrictly = chkConvertHandlesStrictly.Checked;
        // The two dependent settings are saved only while strict handling is checked. Otherwise
        // only the designer-files option is set to false.
        if (Settings.ConvertHandlesStrictly)
        {
            Settings.ApplyStrictHandlesConversionToDesignerFiles = chkApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent.Checked;
            Settings.ApplyConvertHandlesStrictlyOptionToDesignerFiles = chkApplyStrictHandlesConversionToDesignerFiles.Checked;
        }
        else
        {
            Settings.ApplyConvertHandlesStrictlyOptionToDesignerFiles = false;
        }

        // Trim removes only leading and trailing whitespace, so " DEBUG;TRACE " is stored as
        // "DEBUG;TRACE", while spaces inside the list are kept.
        ConverterSettings.OmitFromConversionTag = txtOmitFromConversionTokens.Text.Trim();
        ConverterSettings.CopyUnconvertedTag = txtCopyUnconvertedTokens.Text.Trim();
        ConverterSettings.CodeInCommentsTag = txtCodeInCommentsTag.Text.Trim();

        // The OK button has no DialogResult of its own, so it is set here before Close. This is
        // the only path on which the caller sees OK.
        DialogResult = DialogResult.OK;
        Close();
    }

    /// <summary>
    /// The designer gives this button DialogResult.Cancel, so closing here returns Cancel and
    /// leaves every stored option unchanged.
    /// </summary>
    private void cmdCancel_Click(object sender, EventArgs e)
    {
        Close();
    }

    /// <summary>
    /// Keeps the two dependent boxes enabled only while strict handling is checked. Their check
    /// states are not cleared, so unchecking and then rechecking the box brings them back as they
    /// were.
    /// </summary>
    private void chkConvertHandlesStrictly_CheckedChanged(object sender, EventArgs e)
    {
        chkApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent.Enabled = chkConvertHandlesStrictly.Checked;
        chkApplyStrictHandlesConversionToDesignerFiles.Enabled = chkConvertHandlesStrictly.Checked;
    }
}
