using System;

using System.Windows.Forms;

    partial class frmMiscOptions
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.chkUseOverloadedMethodsInsteadOfOptionalParameters = new System.Windows.Forms.CheckBox();
            this.chkPostfixSelfIncrement = new System.Windows.Forms.CheckBox();
            this.chkSuppressCaseAdjustments = new System.Windows.Forms.CheckBox();
            this.chkAutoPropertyEnhancements = new System.Windows.Forms.CheckBox();
            this.chkExceptionFilters = new System.Windows.Forms.CheckBox();
            this.chkUsingStatic = new System.Windows.Forms.CheckBox();
            this.chkSuppressTypeCasts = new System.Windows.Forms.CheckBox();
            this.chkFullyQualifySystemTypesAdded = new System.Windows.Forms.CheckBox();
            this.grpStrictConversions = new System.Windows.Forms.GroupBox();
            this.chkApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent = new System.Windows.Forms.CheckBox();
            this.chkApplyStrictHandlesConversionToDesignerFiles = new System.Windows.Forms.CheckBox();
            this.chkStrictConversionsOfVBStringFunctionCalls = new System.Windows.Forms.CheckBox();
            this.chkStrictConversionOfVBStringComparisons = new System.Windows.Forms.CheckBox();
            this.chkConvertHandlesStrictly = new System.Windows.Forms.CheckBox();
            this.chkConvertVBNumericCastsStrictly = new System.Windows.Forms.CheckBox();
            this.txtCodeInCommentsTag = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.chkExplicitInterfaceImplementation = new System.Windows.Forms.CheckBox();
            this.chkInsertForLoopEndingConditionVariable = new System.Windows.Forms.CheckBox();
            this.chkConvertNameOfToNameOf = new System.Windows.Forms.CheckBox();
            this.txtCopyUnconvertedTokens = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtOmitFromConversionTokens = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.chkVerbatimStrings = new System.Windows.Forms.CheckBox();
            this.grpStrictConversions.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(620, 579);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 21;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(540, 579);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 20;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // chkUseOverloadedMethodsInsteadOfOptionalParameters
            // 
            this.chkUseOverloadedMethodsInsteadOfOptionalParameters.Location = new System.Drawing.Point(12, 232);
            this.chkUseOverloadedMethodsInsteadOfOptionalParameters.Name = "chkUseOverloadedMethodsInsteadOfOptionalParameters";
            this.chkUseOverloadedMethodsInsteadOfOptionalParameters.Size = new System.Drawing.Size(654, 21);
            this.chkUseOverloadedMethodsInsteadOfOptionalParameters.TabIndex = 11;
            this.chkUseOverloadedMethodsInsteadOfOptionalParameters.Text = "Convert optional parameters to overloaded methods (to compile in VS 2008 or earli" +
    "er)";
            this.chkUseOverloadedMethodsInsteadOfOptionalParameters.UseVisualStyleBackColor = true;
            // 
            // chkPostfixSelfIncrement
            // 
            this.chkPostfixSelfIncrement.Location = new System.Drawing.Point(12, 122);
            this.chkPostfixSelfIncrement.Name = "chkPostfixSelfIncrement";
            this.chkPostfixSelfIncrement.Size = new System.Drawing.Size(654, 21);
            this.chkPostfixSelfIncrement.TabIndex = 6;
            this.chkPostfixSelfIncrement.Text = "Use postfix operator for self-increment && self-decrement (e.g., i++ instead of i" +
    " = i + 1)";
            this.chkPostfixSelfIncrement.UseVisualStyleBackColor = true;
            // 
            // chkSuppressCaseAdjustments
            // 
            this.chkSuppressCaseAdjustments.Location = new System.Drawing.Point(12, 100);
            this.chkSuppressCaseAdjustments.Name = "chkSuppressCaseAdjustments";
            this.chkSuppressCaseAdjustments.Size = new System.Drawing.Size(268, 21);
            this.chkSuppressCaseAdjustments.TabIndex = 5;
            this.chkSuppressCaseAdjustments.Text = "Suppress case adjustments";
            this.chkSuppressCaseAdjustments.UseVisualStyleBackColor = true;
            // 
            // chkAutoPropertyEnhancements
            // 
            this.chkAutoPropertyEnhancements.Location = new System.Drawing.Point(12, 56);
            this.chkAutoPropertyEnhancements.Name = "chkAutoPropertyEnhancements";
            this.chkAutoPropertyEnhancements.Size = new System.Drawing.Size(654, 21);
            this.chkAutoPropertyEnhancements.TabIndex = 2;
            this.chkAutoPropertyEnhancements.Text = "Use C# read-only auto-properties and auto-property assignments (C# 2015 or higher" +
    ")";
            this.chkAutoPropertyEnhancements.UseVisualStyleBackColor = true;
            // 
            // chkExceptionFilters
            // 
            this.chkExceptionFilters.Location = new System.Drawing.Point(12, 34);
            this.chkExceptionFilters.Name = "chkExceptionFilters";
            this.chkExceptionFilters.Size = new System.Drawing.Size(559, 21);
            this.chkExceptionFilters.TabIndex = 1;
            this.chkExceptionFilters.Text = "Convert VB \'When\' catch filters to C# exception filters (C# 2015 or higher)";
            this.chkExceptionFilters.UseVisualStyleBackColor = true;
            // 
            // chkUsingStatic
            // 
            this.chkUsingStatic.Location = new System.Drawing.Point(12, 12);
            this.chkUsingStatic.Name = "chkUsingStatic";
            this.chkUsingStatic.Size = new System.Drawing.Size(495, 21);
            this.chkUsingStatic.TabIndex = 0;
            this.chkUsingStatic.Text = "Convert VB type \'Imports\' to \'using static\' (C# 2015 or higher)";
            this.chkUsingStatic.UseVisualStyleBackColor = true;
            // 
            // chkSuppressTypeCasts
            // 
            this.chkSuppressTypeCasts.Location = new System.Drawing.Point(12, 210);
            this.chkSuppressTypeCasts.Name = "chkSuppressTypeCasts";
            this.chkSuppressTypeCasts.Size = new System.Drawing.Size(440, 21);
            this.chkSuppressTypeCasts.TabIndex = 10;
            this.chkSuppressTypeCasts.Text = "Suppress insertion of type casts or conversions";
            this.chkSuppressTypeCasts.UseVisualStyleBackColor = true;
            // 
            // chkFullyQualifySystemTypesAdded
            // 
            this.chkFullyQualifySystemTypesAdded.Location = new System.Drawing.Point(12, 188);
            this.chkFullyQualifySystemTypesAdded.Name = "chkFullyQualifySystemTypesAdded";
            this.chkFullyQualifySystemTypesAdded.Size = new System.Drawing.Size(440, 21);
            this.chkFullyQualifySystemTypesAdded.TabIndex = 9;
            this.chkFullyQualifySystemTypesAdded.Text = "Fully qualify System types added by the converter";
            this.chkFullyQualifySystemTypesAdded.UseVisualStyleBackColor = true;
            // 
            // grpStrictConversions
            // 
            this.grpStrictConversions.BackColor = System.Drawing.Color.Transparent;
            this.grpStrictConversions.Controls.Add(this.chkApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent);
            this.grpStrictConversions.Controls.Add(this.chkApplyStrictHandlesConversionToDesignerFiles);
            this.grpStrictConversions.Controls.Add(this.chkStrictConversionsOfVBStringFunctionCalls);
            this.grpStrictConversions.Controls.Add(this.chkStrictConversionOfVBStringComparisons);
            this.grpStrictConversions.Controls.Add(this.chkConvertHandlesStrictly);
            this.grpStrictConversions.Controls.Add(this.chkConvertVBNumericCastsStrictly);
            this.grpStrictConversions.Location = new System.Drawing.Point(12, 294);
            this.grpStrictConversions.Name = "grpStrictConversions";
            this.grpStrictConversions.Size = new System.Drawing.Size(683, 166);
            this.grpStrictConversions.TabIndex = 13;
            this.grpStrictConversions.TabStop = false;
            this.grpStrictConversions.Text = "Strict conversions (matches VB behavior more closely at the cost of less idiomati" +
    "c C# code)";
            // 
            // chkApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent
            // 
            this.chkApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent.Location = new System.Drawing.Point(36, 112);
            this.chkApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent.Name = "chkApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent";
            this.chkApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent.Size = new System.Drawing.Size(641, 21);
            this.chkApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent.TabIndex = 4;
            this.chkApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent.Text = "Also apply strict WithEvents/Handles conversion to fields initialized in Initiali" +
    "zeComponent";
            this.chkApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent.UseVisualStyleBackColor = true;
            // 
            // chkApplyStrictHandlesConversionToDesignerFiles
            // 
            this.chkApplyStrictHandlesConversionToDesignerFiles.Location = new System.Drawing.Point(36, 135);
            this.chkApplyStrictHandlesConversionToDesignerFiles.Name = "chkApplyStrictHandlesConversionToDesignerFiles";
            this.chkApplyStrictHandlesConversionToDesignerFiles.Size = new System.Drawing.Size(576, 21);
            this.chkApplyStrictHandlesConversionToDesignerFiles.TabIndex = 5;
            this.chkApplyStrictHandlesConversionToDesignerFiles.Text = "Also apply strict WithEvents/Handles conversion to fields in designer files";
            this.chkApplyStrictHandlesConversionToDesignerFiles.UseVisualStyleBackColor = true;
            // 
            // chkStrictConversionsOfVBStringFunctionCalls
            // 
            this.chkStrictConversionsOfVBStringFunctionCalls.Location = new System.Drawing.Point(12, 67);
            this.chkStrictConversionsOfVBStringFunctionCalls.Name = "chkStrictConversionsOfVBStringFunctionCalls";
            this.chkStrictConversionsOfVBStringFunctionCalls.Size = new System.Drawing.Size(483, 21);
            this.chkStrictConversionsOfVBStringFunctionCalls.TabIndex = 2;
            this.chkStrictConversionsOfVBStringFunctionCalls.Text = "Use strict conversions of VB string function calls";
            this.chkStrictConversionsOfVBStringFunctionCalls.UseVisualStyleBackColor = true;
            // 
            // chkStrictConversionOfVBStringComparisons
            // 
            this.chkStrictConversionOfVBStringComparisons.Location = new System.Drawing.Point(12, 45);
            this.chkStrictConversionOfVBStringComparisons.Name = "chkStrictConversionOfVBStringComparisons";
            this.chkStrictConversionOfVBStringComparisons.Size = new System.Drawing.Size(483, 21);
            this.chkStrictConversionOfVBStringComparisons.TabIndex = 1;
            this.chkStrictConversionOfVBStringComparisons.Text = "Use strict conversions of VB string comparisons";
            this.chkStrictConversionOfVBStringComparisons.UseVisualStyleBackColor = true;
            // 
            // chkConvertHandlesStrictly
            // 
            this.chkConvertHandlesStrictly.Location = new System.Drawing.Point(12, 89);
            this.chkConvertHandlesStrictly.Name = "chkConvertHandlesStrictly";
            this.chkConvertHandlesStrictly.Size = new System.Drawing.Size(666, 21);
            this.chkConvertHandlesStrictly.TabIndex = 3;
            this.chkConvertHandlesStrictly.Text = "Convert \'Handles\' to the strict C# equivalent (converts \'WithEvents\' fields to pr" +
    "operties)";
            this.chkConvertHandlesStrictly.UseVisualStyleBackColor = true;
            this.chkConvertHandlesStrictly.CheckedChanged += new System.EventHandler(this.chkConvertHandlesStrictly_CheckedChanged);
            // 
            // chkConvertVBNumericCastsStrictly
            // 
            this.chkConvertVBNumericCastsStrictly.Location = new System.Drawing.Point(12, 23);
            this.chkConvertVBNumericCastsStrictly.Name = "chkConvertVBNumericCastsStrictly";
            this.chkConvertVBNumericCastsStrictly.Size = new System.Drawing.Size(666, 21);
            this.chkConvertVBNumericCastsStrictly.TabIndex = 0;
            this.chkConvertVBNumericCastsStrictly.Text = "Convert VB numeric casts using helper class methods (instead of System.Convert met" +
    "hods)";
            this.chkConvertVBNumericCastsStrictly.UseVisualStyleBackColor = true;
            // 
            // txtCodeInCommentsTag
            // 
            this.txtCodeInCommentsTag.Location = new System.Drawing.Point(540, 534);
            this.txtCodeInCommentsTag.Name = "txtCodeInCommentsTag";
            this.txtCodeInCommentsTag.Size = new System.Drawing.Size(155, 22);
            this.txtCodeInCommentsTag.TabIndex = 19;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(12, 536);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(479, 17);
            this.label9.TabIndex = 18;
            this.label9.Text = "Convert code in comments wrapped in the following xml tag:";
            // 
            // chkExplicitInterfaceImplementation
            // 
            this.chkExplicitInterfaceImplementation.Location = new System.Drawing.Point(12, 166);
            this.chkExplicitInterfaceImplementation.Name = "chkExplicitInterfaceImplementation";
            this.chkExplicitInterfaceImplementation.Size = new System.Drawing.Size(683, 21);
            this.chkExplicitInterfaceImplementation.TabIndex = 8;
            this.chkExplicitInterfaceImplementation.Text = "Always convert to explicit interface implementation (e.g., void ISomeInterface.So" +
    "meMethod())";
            this.chkExplicitInterfaceImplementation.UseVisualStyleBackColor = true;
            // 
            // chkInsertForLoopEndingConditionVariable
            // 
            this.chkInsertForLoopEndingConditionVariable.Checked = true;
            this.chkInsertForLoopEndingConditionVariable.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkInsertForLoopEndingConditionVariable.Location = new System.Drawing.Point(12, 144);
            this.chkInsertForLoopEndingConditionVariable.Name = "chkInsertForLoopEndingConditionVariable";
            this.chkInsertForLoopEndingConditionVariable.Size = new System.Drawing.Size(646, 21);
            this.chkInsertForLoopEndingConditionVariable.TabIndex = 7;
            this.chkInsertForLoopEndingConditionVariable.Text = "Insert temporary variables for \'For\' loop ending conditions that are not constant" +
    "";
            this.chkInsertForLoopEndingConditionVariable.UseVisualStyleBackColor = true;
            // 
            // chkConvertNameOfToNameOf
            // 
            this.chkConvertNameOfToNameOf.Location = new System.Drawing.Point(12, 78);
            this.chkConvertNameOfToNameOf.Name = "chkConvertNameOfToNameOf";
            this.chkConvertNameOfToNameOf.Size = new System.Drawing.Size(654, 21);
            this.chkConvertNameOfToNameOf.TabIndex = 3;
            this.chkConvertNameOfToNameOf.Text = "Convert VB \'NameOf\' operator to C# \'nameof\' operator (C# 2015 or higher)";
            this.chkConvertNameOfToNameOf.UseVisualStyleBackColor = true;
            // 
            // txtCopyUnconvertedTokens
            // 
            this.txtCopyUnconvertedTokens.AcceptsReturn = true;
            this.txtCopyUnconvertedTokens.Location = new System.Drawing.Point(540, 508);
            this.txtCopyUnconvertedTokens.Name = "txtCopyUnconvertedTokens";
            this.txtCopyUnconvertedTokens.Size = new System.Drawing.Size(155, 22);
            this.txtCopyUnconvertedTokens.TabIndex = 17;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(12, 510);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(522, 17);
            this.label7.TabIndex = 16;
            this.label7.Text = "Copy code unconverted for these preprocessor tokens (semi-colon delimited):";
            // 
            // txtOmitFromConversionTokens
            // 
            this.txtOmitFromConversionTokens.Location = new System.Drawing.Point(540, 482);
            this.txtOmitFromConversionTokens.Name = "txtOmitFromConversionTokens";
            this.txtOmitFromConversionTokens.Size = new System.Drawing.Size(155, 22);
            this.txtOmitFromConversionTokens.TabIndex = 15;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(12, 484);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(522, 17);
            this.label6.TabIndex = 14;
            this.label6.Text = "Omit code regions for these preprocessor tokens (semi-colon delimited):";
            // 
            // chkVerbatimStrings
            // 
            this.chkVerbatimStrings.Location = new System.Drawing.Point(12, 254);
            this.chkVerbatimStrings.Name = "chkVerbatimStrings";
            this.chkVerbatimStrings.Size = new System.Drawing.Size(654, 21);
            this.chkVerbatimStrings.TabIndex = 12;
            this.chkVerbatimStrings.Text = "Convert strings with escaped characters to verbatim strings";
            this.chkVerbatimStrings.UseVisualStyleBackColor = true;
            // 
            // frmMiscOptions
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(707, 614);
            this.Controls.Add(this.chkVerbatimStrings);
            this.Controls.Add(this.txtCopyUnconvertedTokens);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtOmitFromConversionTokens);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.chkConvertNameOfToNameOf);
            this.Controls.Add(this.chkUseOverloadedMethodsInsteadOfOptionalParameters);
            this.Controls.Add(this.chkPostfixSelfIncrement);
            this.Controls.Add(this.chkSuppressCaseAdjustments);
            this.Controls.Add(this.chkAutoPropertyEnhancements);
            this.Controls.Add(this.chkExceptionFilters);
            this.Controls.Add(this.chkUsingStatic);
            this.Controls.Add(this.chkSuppressTypeCasts);
            this.Controls.Add(this.chkFullyQualifySystemTypesAdded);
            this.Controls.Add(this.grpStrictConversions);
            this.Controls.Add(this.txtCodeInCommentsTag);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.chkExplicitInterfaceImplementation);
            this.Controls.Add(this.chkInsertForLoopEndingConditionVariable);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMiscOptions";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Miscellaneous Options";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmMiscOptions_HelpButtonClicked);
            this.grpStrictConversions.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Button cmdCancel;

        private Button cmdOK;

        private CheckBox chkUseOverloadedMethodsInsteadOfOptionalParameters;

        private CheckBox chkPostfixSelfIncrement;

        private CheckBox chkSuppressCaseAdjustments;

        private CheckBox chkAutoPropertyEnhancements;

        private CheckBox chkExceptionFilters;

        private CheckBox chkUsingStatic;

        private CheckBox chkSuppressTypeCasts;

        private CheckBox chkFullyQualifySystemTypesAdded;

        private GroupBox grpStrictConversions;

        private CheckBox chkApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent;

        private CheckBox chkApplyStrictHandlesConversionToDesignerFiles;

        private CheckBox chkStrictConversionsOfVBStringFunctionCalls;

        private CheckBox chkStrictConversionOfVBStringComparisons;

        private CheckBox chkConvertHandlesStrictly;

        private CheckBox chkConvertVBNumericCastsStrictly;

        private TextBox txtCodeInCommentsTag;

        private Label label9;

        private CheckBox chkExplicitInterfaceImplementation;

        private CheckBox chkInsertForLoopEndingConditionVariable;

        private CheckBox chkConvertNameOfToNameOf;

        private TextBox txtCopyUnconvertedTokens;

        private Label label7;

        private TextBox txtOmitFromConversionTokens;

        private Label label6;

        private CheckBox chkVerbatimStrings;
    }
