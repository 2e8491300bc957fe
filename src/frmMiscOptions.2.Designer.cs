using System;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
partial class frmMiscOptions
{
	// The form overrides Dispose to clean up the component list.
	[DebuggerNonUserCode()]
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	// Required by the Windows Form Designer
	private System.ComponentModel.IContainer components;

	// NOTE: The following procedure is required by the Windows Form Designer
	// It can be modified using the Windows Form Designer.
	// Do not modify it using the code editor.
	[DebuggerStepThrough()]
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMiscOptions));
		this.cmdCancel = new System.Windows.Forms.Button();
		this.cmdOK = new System.Windows.Forms.Button();
		this.linkMiscHelp = new System.Windows.Forms.LinkLabel();
		this.chkUseOverloadedMethodsInsteadOfOptionalParameters = new System.Windows.Forms.CheckBox();
		this.chkPostfixSelfIncrement = new System.Windows.Forms.CheckBox();
		this.chkSuppressCaseAdjustments = new System.Windows.Forms.CheckBox();
		this.chkAutoPropertyEnhancements = new System.Windows.Forms.CheckBox();
		this.chkExceptionFilters = new System.Windows.Forms.CheckBox();
		this.chkUsingStatic = new System.Windows.Forms.CheckBox();
		this.label1 = new System.Windows.Forms.Label();
		this.chkSuppressTypeCasts = new System.Windows.Forms.CheckBox();
		this.chkFullyQualifySystemTypesAdded = new System.Windows.Forms.CheckBox();
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this.chkApplyStrictHandlesConversionToDesignerFiles = new System.Windows.Forms.CheckBox();
		this.chkStrictConversionsOfVBStringFunctionCalls = new System.Windows.Forms.CheckBox();
		this.chkStrictConversionOfVBStringComparisons = new System.Windows.Forms.CheckBox();
		this.chkConvertHandlesStrictly = new System.Windows.Forms.CheckBox();
		this.chkConvertVBNumericCastsStrictly = new System.Windows.Forms.CheckBox();
		this.txtCodeInCommentsTag = new System.Windows.Forms.TextBox();
		this.label9 = new System.Windows.Forms.Label();
		this.chkExplicitInterfaceImplementation = new System.Windows.Forms.CheckBox();
		this.chkInsertForLoopEndingConditionVariable = new System.Windows.Forms.CheckBox();
		this.chkStartLINQQueriesOnNewLine = new System.Windows.Forms.CheckBox();
		this.groupBox1.SuspendLayout();
		this.SuspendLayout();
		//
		// cmdCancel
		//
		this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cmdCancel.Location = new System.Drawing.Point(556, 434);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(75, 23);
		this.cmdCancel.TabIndex = 17;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = true;
		this.cmdCancel.Click += new System.EventHandler(cmdCancel_Click);
		//
		// cmdOK
		//
		this.cmdOK.Location = new System.Drawing.Point(476, 434);
		this.cmdOK.Name = "cmdOK";
		this.cmdOK.Size = new System.Drawing.Size(75, 23);
		this.cmdOK.TabIndex = 16;
		this.cmdOK.Text = "OK";
		this.cmdOK.UseVisualStyleBackColor = true;
		this.cmdOK.Click += new System.EventHandler(cmdOK_Click);
		//
		// linkMiscHelp
		//
		this.linkMiscHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		this.linkMiscHelp.Image = (System.Drawing.Image)(resources.GetObject("linkMiscHelp.Image"));
		this.linkMiscHelp.Location = new System.Drawing.Point(620, 10);
		this.linkMiscHelp.Name = "linkMiscHelp";
		this.linkMiscHelp.Size = new System.Drawing.Size(16, 16);
		this.linkMiscHelp.TabIndex = 0;
		this.linkMiscHelp.Click += new System.EventHandler(linkMiscHelp_Click);
		//
		// chkUseOverloadedMethodsInsteadOfOptionalParameters
		//
		this.chkUseOverloadedMethodsInsteadOfOptionalParameters.Location = new System.Drawing.Point(14, 195);
		this.chkUseOverloadedMethodsInsteadOfOptionalParameters.Name = "chkUseOverloadedMethodsInsteadOfOptionalParameters";
		this.chkUseOverloadedMethodsInsteadOfOptionalParameters.Size = new System.Drawing.Size(610, 20);
		this.chkUseOverloadedMethodsInsteadOfOptionalParameters.TabIndex = 11;
		this.chkUseOverloadedMethodsInsteadOfOptionalParameters.Text = "Convert optional parameters to overloaded methods (to compile in VS 2008 or earlier)";
		this.chkUseOverloadedMethodsInsteadOfOptionalParameters.UseVisualStyleBackColor = true;
		//
		// chkPostfixSelfIncrement
		//
		this.chkPostfixSelfIncrement.Location = new System.Drawing.Point(14, 95);
		this.chkPostfixSelfIncrement.Name = "chkPostfixSelfIncrement";
		this.chkPostfixSelfIncrement.Size = new System.Drawing.Size(583, 20);
		this.chkPostfixSelfIncrement.TabIndex = 6;
		this.chkPostfixSelfIncrement.Text = "Use postfix operator for self-increment && self-decrement (e.g., i++ instead of i = i + 1)";
		this.chkPostfixSelfIncrement.UseVisualStyleBackColor = true;
		//
		// chkSuppressCaseAdjustments
		//
		this.chkSuppressCaseAdjustments.Location = new System.Drawing.Point(14, 75);
		this.chkSuppressCaseAdjustments.Name = "chkSuppressCaseAdjustments";
		this.chkSuppressCaseAdjustments.Size = new System.Drawing.Size(268, 20);
		this.chkSuppressCaseAdjustments.TabIndex = 5;
		this.chkSuppressCaseAdjustments.Text = "Suppress case adjustments";
		this.chkSuppressCaseAdjustments.UseVisualStyleBackColor = true;
		//
		// chkAutoPropertyEnhancements
		//
		this.chkAutoPropertyEnhancements.Location = new System.Drawing.Point(182, 52);
		this.chkAutoPropertyEnhancements.Name = "chkAutoPropertyEnhancements";
		this.chkAutoPropertyEnhancements.Size = new System.Drawing.Size(454, 20);
		this.chkAutoPropertyEnhancements.TabIndex = 4;
		this.chkAutoPropertyEnhancements.Text = "Use C# 2015 read-only auto-properties and auto-property assignments";
		this.chkAutoPropertyEnhancements.UseVisualStyleBackColor = true;
		//
		// chkExceptionFilters
		//
		this.chkExceptionFilters.Location = new System.Drawing.Point(182, 32);
		this.chkExceptionFilters.Name = "chkExceptionFilters";
		this.chkExceptionFilters.Size = new System.Drawing.Size(394, 20);
		this.chkExceptionFilters.TabIndex = 3;
		this.chkExceptionFilters.Text = "Convert VB \'When\' catch filters to C# exception filters";
		this.chkExceptionFilters.UseVisualStyleBackColor = true;
		//
		// chkUsingStatic
		//
		this.chkUsingStatic.Location = new System.Drawing.Point(182, 12);
		this.chkUsingStatic.Name = "chkUsingStatic";
		this.chkUsingStatic.Size = new System.Drawing.Size(338, 20);
		this.chkUsingStatic.TabIndex = 2;
		this.chkUsingStatic.Text = "Convert VB type \'Imports\' to \'using static\'";
		this.chkUsingStatic.UseVisualStyleBackColor = true;
		//
		// label1
		//
		this.label1.Location = new System.Drawing.Point(11, 12);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(162, 20);
		this.label1.TabIndex = 1;
		this.label1.Text = "C# 2015 options:";
		//
		// chkSuppressTypeCasts
		//
		this.chkSuppressTypeCasts.Location = new System.Drawing.Point(14, 175);
		this.chkSuppressTypeCasts.Name = "chkSuppressTypeCasts";
		this.chkSuppressTypeCasts.Size = new System.Drawing.Size(440, 20);
		this.chkSuppressTypeCasts.TabIndex = 10;
		this.chkSuppressTypeCasts.Text = "Suppress insertion of type casts or conversions";
		this.chkSuppressTypeCasts.UseVisualStyleBackColor = true;
		//
		// chkFullyQualifySystemTypesAdded
		//
		this.chkFullyQualifySystemTypesAdded.Location = new System.Drawing.Point(14, 155);
		this.chkFullyQualifySystemTypesAdded.Name = "chkFullyQualifySystemTypesAdded";
		this.chkFullyQualifySystemTypesAdded.Size = new System.Drawing.Size(440, 20);
		this.chkFullyQualifySystemTypesAdded.TabIndex = 9;
		this.chkFullyQualifySystemTypesAdded.Text = "Fully qualify System types added by the converter";
		this.chkFullyQualifySystemTypesAdded.UseVisualStyleBackColor = true;
		//
		// groupBox1
		//
		this.groupBox1.BackColor = System.Drawing.Color.Transparent;
		this.groupBox1.Controls.Add(this.chkApplyStrictHandlesConversionToDesignerFiles);
		this.groupBox1.Controls.Add(this.chkStrictConversionsOfVBStringFunctionCalls);
		this.groupBox1.Controls.Add(this.chkStrictConversionOfVBStringComparisons);
		this.groupBox1.Controls.Add(this.chkConvertHandlesStrictly);
		this.groupBox1.Controls.Add(this.chkConvertVBNumericCastsStrictly);
		this.groupBox1.Location = new System.Drawing.Point(14, 248);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new System.Drawing.Size(617, 127);
		this.groupBox1.TabIndex = 13;
		this.groupBox1.TabStop = false;
		this.groupBox1.Text = "Strict Conversions (matches VB behavior more closely at the cost of less idiomatic " +
	"C# code)";
		//
		// chkApplyStrictHandlesConversionToDesignerFiles
		//
		this.chkApplyStrictHandlesConversionToDesignerFiles.Location = new System.Drawing.Point(36, 101);
		this.chkApplyStrictHandlesConversionToDesignerFiles.Name = "chkApplyStrictHandlesConversionToDesignerFiles";
		this.chkApplyStrictHandlesConversionToDesignerFiles.Size = new System.Drawing.Size(545, 20);
		this.chkApplyStrictHandlesConversionToDesignerFiles.TabIndex = 4;
		this.chkApplyStrictHandlesConversionToDesignerFiles.Text = "Apply strict WithEvents/Handles conversion to designer files";
		this.chkApplyStrictHandlesConversionToDesignerFiles.UseVisualStyleBackColor = true;
		//
		// chkStrictConversionsOfVBStringFunctionCalls
		//
		this.chkStrictConversionsOfVBStringFunctionCalls.Location = new System.Drawing.Point(11, 59);
		this.chkStrictConversionsOfVBStringFunctionCalls.Name = "chkStrictConversionsOfVBStringFunctionCalls";
		this.chkStrictConversionsOfVBStringFunctionCalls.Size = new System.Drawing.Size(522, 20);
		this.chkStrictConversionsOfVBStringFunctionCalls.TabIndex = 2;
		this.chkStrictConversionsOfVBStringFunctionCalls.Text = "Use strict conversions of VB string function calls";
		this.chkStrictConversionsOfVBStringFunctionCalls.UseVisualStyleBackColor = true;
		//
		// chkStrictConversionOfVBStringComparisons
		//
		this.chkStrictConversionOfVBStringComparisons.Location = new System.Drawing.Point(11, 39);
		this.chkStrictConversionOfVBStringComparisons.Name = "chkStrictConversionOfVBStringComparisons";
		this.chkStrictConversionOfVBStringComparisons.Size = new System.Drawing.Size(522, 20);
		this.chkStrictConversionOfVBStringComparisons.TabIndex = 1;
		this.chkStrictConversionOfVBStringComparisons.Text = "Use strict conversions of VB string comparisons";
		this.chkStrictConversionOfVBStringComparisons.UseVisualStyleBackColor = true;
		//
		// chkConvertHandlesStrictly
		//
		this.chkConvertHandlesStrictly.Location = new System.Drawing.Point(11, 79);
		this.chkConvertHandlesStrictly.Name = "chkConvertHandlesStrictly";
		this.chkConvertHandlesStrictly.Size = new System.Drawing.Size(602, 20);
		this.chkConvertHandlesStrictly.TabIndex = 3;
		this.chkConvertHandlesStrictly.Text = "Convert \'Handles\' to the strict C# equivalent (converts \'WithEvents\' variables to" +
	" properties)";
		this.chkConvertHandlesStrictly.UseVisualStyleBackColor = true;
		this.chkConvertHandlesStrictly.CheckedChanged += new System.EventHandler(chkConvertHandlesStrictly_CheckedChanged);
		//
		// chkConvertVBNumericCastsStrictly
		//
		this.chkConvertVBNumericCastsStrictly.Location = new System.Drawing.Point(11, 19);
		this.chkConvertVBNumericCastsStrictly.Name = "chkConvertVBNumericCastsStrictly";
		this.chkConvertVBNumericCastsStrictly.Size = new System.Drawing.Size(599, 20);
		this.chkConvertVBNumericCastsStrictly.TabIndex = 0;
		this.chkConvertVBNumericCastsStrictly.Text = "Convert VB numeric casts using helper class methods (instead of System.Convert me" +
	"thods)";
		this.chkConvertVBNumericCastsStrictly.UseVisualStyleBackColor = true;
		//
		// txtCodeInCommentsTag
		//
		this.txtCodeInCommentsTag.Location = new System.Drawing.Point(433, 391);
		this.txtCodeInCommentsTag.Name = "txtCodeInCommentsTag";
		this.txtCodeInCommentsTag.Size = new System.Drawing.Size(198, 20);
		this.txtCodeInCommentsTag.TabIndex = 15;
		//
		// label9
		//
		this.label9.Location = new System.Drawing.Point(14, 394);
		this.label9.Name = "label9";
		this.label9.Size = new System.Drawing.Size(400, 20);
		this.label9.TabIndex = 14;
		this.label9.Text = "Convert code in comments wrapped in the following xml tag:";
		//
		// chkExplicitInterfaceImplementation
		//
		this.chkExplicitInterfaceImplementation.Location = new System.Drawing.Point(14, 135);
		this.chkExplicitInterfaceImplementation.Name = "chkExplicitInterfaceImplementation";
		this.chkExplicitInterfaceImplementation.Size = new System.Drawing.Size(622, 20);
		this.chkExplicitInterfaceImplementation.TabIndex = 8;
		this.chkExplicitInterfaceImplementation.Text = "Always convert to explicit interface implementation (e.g., void ISomeInterface.So" +
	"meMethod())";
		this.chkExplicitInterfaceImplementation.UseVisualStyleBackColor = true;
		//
		// chkInsertForLoopEndingConditionVariable
		//
		this.chkInsertForLoopEndingConditionVariable.Checked = true;
		this.chkInsertForLoopEndingConditionVariable.CheckState = System.Windows.Forms.CheckState.Checked;
		this.chkInsertForLoopEndingConditionVariable.Location = new System.Drawing.Point(14, 115);
		this.chkInsertForLoopEndingConditionVariable.Name = "chkInsertForLoopEndingConditionVariable";
		this.chkInsertForLoopEndingConditionVariable.Size = new System.Drawing.Size(622, 20);
		this.chkInsertForLoopEndingConditionVariable.TabIndex = 7;
		this.chkInsertForLoopEndingConditionVariable.Text = "Insert temporary variables for \'For\' loop ending conditions where the ending cond" +
	"ition is not constant";
		this.chkInsertForLoopEndingConditionVariable.UseVisualStyleBackColor = true;
		//
		// chkStartLINQQueriesOnNewLine
		//
		this.chkStartLINQQueriesOnNewLine.Location = new System.Drawing.Point(14, 215);
		this.chkStartLINQQueriesOnNewLine.Name = "chkStartLINQQueriesOnNewLine";
		this.chkStartLINQQueriesOnNewLine.Size = new System.Drawing.Size(269, 20);
		this.chkStartLINQQueriesOnNewLine.TabIndex = 12;
		this.chkStartLINQQueriesOnNewLine.Text = "Start LINQ queries on a new line";
		this.chkStartLINQQueriesOnNewLine.UseVisualStyleBackColor = true;
		//
		// frmMiscOptions
		//
		this.AcceptButton = this.cmdOK;
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(642, 467);
		this.Controls.Add(this.chkStartLINQQueriesOnNewLine);
		this.Controls.Add(this.chkUseOverloadedMethodsInsteadOfOptionalParameters);
		this.Controls.Add(this.chkPostfixSelfIncrement);
		this.Controls.Add(this.chkSuppressCaseAdjustments);
		this.Controls.Add(this.chkAutoPropertyEnhancements);
		this.Controls.Add(this.chkExceptionFilters);
		this.Controls.Add(this.chkUsingStatic);
		this.Controls.Add(this.label1);
		this.Controls.Add(this.chkSuppressTypeCasts);
		this.Controls.Add(this.chkFullyQualifySystemTypesAdded);
		this.Controls.Add(this.groupBox1);
		this.Controls.Add(this.txtCodeInCommentsTag);
		this.Controls.Add(this.label9);
		this.Controls.Add(this.chkExplicitInterfaceImplementation);
		this.Controls.Add(this.chkInsertForLoopEndingConditionVariable);
		this.Controls.Add(this.linkMiscHelp);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.cmdOK);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmMiscOptions";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Miscellaneous Options";
		this.groupBox1.ResumeLayout(false);
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
	private System.Windows.Forms.LinkLabel linkMiscHelp;
	private System.Windows.Forms.CheckBox chkUseOverloadedMethodsInsteadOfOptionalParameters;
	private System.Windows.Forms.CheckBox chkPostfixSelfIncrement;
	private System.Windows.Forms.CheckBox chkSuppressCaseAdjustments;
	private System.Windows.Forms.CheckBox chkAutoPropertyEnhancements;
	private System.Windows.Forms.CheckBox chkExceptionFilters;
	private System.Windows.Forms.CheckBox chkUsingStatic;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.CheckBox chkSuppressTypeCasts;
	private System.Windows.Forms.CheckBox chkFullyQualifySystemTypesAdded;
	private System.Windows.Forms.GroupBox groupBox1;
	private System.Windows.Forms.CheckBox chkApplyStrictHandlesConversionToDesignerFiles;
	private System.Windows.Forms.CheckBox chkStrictConversionsOfVBStringFunctionCalls;
	private System.Windows.Forms.CheckBox chkStrictConversionOfVBStringComparisons;
	private System.Windows.Forms.CheckBox chkConvertHandlesStrictly;
	private System.Windows.Forms.CheckBox chkConvertVBNumericCastsStrictly;
	private System.Windows.Forms.TextBox txtCodeInCommentsTag;
	private System.Windows.Forms.Label label9;
	private System.Windows.Forms.CheckBox chkExplicitInterfaceImplementation;
	private System.Windows.Forms.CheckBox chkInsertForLoopEndingConditionVariable;
	private System.Windows.Forms.CheckBox chkStartLINQQueriesOnNewLine;
}
