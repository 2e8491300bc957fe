using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

partial class frmFormattingCStyle
{
	
	private System.ComponentModel.IContainer components;
	
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	
	private System.Windows.Forms.GroupBox grpNullableSyntax;
	private System.Windows.Forms.RadioButton optNullableTypeLongSyntax;
	private System.Windows.Forms.RadioButton optNullableTypeShortSyntax;
	private System.Windows.Forms.GroupBox grpPointerPlacement;
	private System.Windows.Forms.RadioButton optPointerCharsBeforeName;
	private System.Windows.Forms.RadioButton optPointerCharsAfterType;
	private System.Windows.Forms.GroupBox grpLineEndings;
	private System.Windows.Forms.RadioButton optSlashN;
	private System.Windows.Forms.RadioButton optSlashRSlashN;
	private System.Windows.Forms.CheckBox chkRegardCommentsAsStatements;
	private System.Windows.Forms.GroupBox grpBraces;
	private System.Windows.Forms.CheckBox chkPlaceWhileOnSameLineAsClosingBrace;
	private System.Windows.Forms.CheckBox chkPlaceElseAndCatchOnSameLineAsClosingBrace;
	private System.Windows.Forms.CheckBox chkIncludeBracesForSingleStatementBlocks;
	private System.Windows.Forms.TextBox txtBracesScheme;
	private System.Windows.Forms.CheckBox chkIndentBraces;
	private System.Windows.Forms.RadioButton optOpeningBracesOnSeparateLine;
	private System.Windows.Forms.RadioButton optOpeningBracesOnSameLine;
	private System.Windows.Forms.GroupBox grpIndentation;
	private System.Windows.Forms.Label lblIndentType;
	private System.Windows.Forms.RadioButton optSpaces;
	private System.Windows.Forms.RadioButton optTabs;
	private System.Windows.Forms.Label lblIndentLength;
	private System.Windows.Forms.NumericUpDown numTabSize;
	private System.Windows.Forms.GroupBox grpSpacing;
	private System.Windows.Forms.TextBox txtSelectedScheme;
	private System.Windows.Forms.CheckBox chkUseSpacesAroundUnaryOperators;
	private System.Windows.Forms.CheckBox chkUseSpacesAroundBinaryOperators;
	private System.Windows.Forms.CheckBox chkUseSpaceAfterKeywordsInControlFlow;
	private System.Windows.Forms.CheckBox chkPadBraceInitializers;
	private System.Windows.Forms.CheckBox chkPadBracketContents;
	private System.Windows.Forms.CheckBox chkPadParenthesisContents;
	private System.Windows.Forms.GroupBox grpRenamingToken;
	private System.Windows.Forms.RadioButton optRenamingPrefix;
	private System.Windows.Forms.RadioButton optRenamingSuffix;
	private System.Windows.Forms.TextBox txtRenamingToken;
	private System.Windows.Forms.Button cmdCancel;
	private System.Windows.Forms.Button cmdOK;
	
	private void InitializeComponent()
	{
		grpBraces = new System.Windows.Forms.GroupBox();
		chkPlaceWhileOnSameLineAsClosingBrace = new System.Windows.Forms.CheckBox();
		chkPlaceElseAndCatchOnSameLineAsClosingBrace = new System.Windows.Forms.CheckBox();
		chkIncludeBracesForSingleStatementBlocks = new System.Windows.Forms.CheckBox();
		txtBracesScheme = new System.Windows.Forms.TextBox();
		chkIndentBraces = new System.Windows.Forms.CheckBox();
		optOpeningBracesOnSeparateLine = new System.Windows.Forms.RadioButton();
		optOpeningBracesOnSameLine = new System.Windows.Forms.RadioButton();
		grpIndentation = new System.Windows.Forms.GroupBox();
		lblIndentType = new System.Windows.Forms.Label();
		optSpaces = new System.Windows.Forms.RadioButton();
		optTabs = new System.Windows.Forms.RadioButton();
		lblIndentLength = new System.Windows.Forms.Label();
		numTabSize = new System.Windows.Forms.NumericUpDown();
		grpSpacing = new System.Windows.Forms.GroupBox();
		txtSelectedScheme = new System.Windows.Forms.TextBox();
		chkUseSpacesAroundUnaryOperators = new System.Windows.Forms.CheckBox();
		chkUseSpacesAroundBinaryOperators = new System.Windows.Forms.CheckBox();
		chkUseSpaceAfterKeywordsInControlFlow = new System.Windows.Forms.CheckBox();
		chkPadBraceInitializers = new System.Windows.Forms.CheckBox();
		chkPadBracketContents = new System.Windows.Forms.CheckBox();
		chkPadParenthesisContents = new System.Windows.Forms.CheckBox();
		grpRenamingToken = new System.Windows.Forms.GroupBox();
		optRenamingPrefix = new System.Windows.Forms.RadioButton();
		optRenamingSuffix = new System.Windows.Forms.RadioButton();
		txtRenamingToken = new System.Windows.Forms.TextBox();
		cmdCancel = new System.Windows.Forms.Button();
		cmdOK = new System.Windows.Forms.Button();
		grpNullableSyntax = new System.Windows.Forms.GroupBox();
		optNullableTypeLongSyntax = new System.Windows.Forms.RadioButton();
		optNullableTypeShortSyntax = new System.Windows.Forms.RadioButton();
		grpPointerPlacement = new System.Windows.Forms.GroupBox();
		optPointerCharsBeforeName = new System.Windows.Forms.RadioButton();
		optPointerCharsAfterType = new System.Windows.Forms.RadioButton();
		grpLineEndings = new System.Windows.Forms.GroupBox();
		optSlashN = new System.Windows.Forms.RadioButton();
		optSlashRSlashN = new System.Windows.Forms.RadioButton();
		chkRegardCommentsAsStatements = new System.Windows.Forms.CheckBox();
		grpBraces.SuspendLayout();
		grpIndentation.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)numTabSize).BeginInit();
		grpSpacing.SuspendLayout();
		grpRenamingToken.SuspendLayout();
		grpNullableSyntax.SuspendLayout();
		grpPointerPlacement.SuspendLayout();
		grpLineEndings.SuspendLayout();
		SuspendLayout();
		//
		//grpBraces
		//
		grpBraces.BackColor = System.Drawing.Color.Transparent;
		grpBraces.Controls.Add(chkRegardCommentsAsStatements);
		grpBraces.Controls.Add(chkPlaceWhileOnSameLineAsClosingBrace);
		grpBraces.Controls.Add(chkPlaceElseAndCatchOnSameLineAsClosingBrace);
		grpBraces.Controls.Add(chkIncludeBracesForSingleStatementBlocks);
		grpBraces.Controls.Add(txtBracesScheme);
		grpBraces.Controls.Add(chkIndentBraces);
		grpBraces.Controls.Add(optOpeningBracesOnSeparateLine);
		grpBraces.Controls.Add(optOpeningBracesOnSameLine);
		grpBraces.Location = new System.Drawing.Point(12, 12);
		grpBraces.Name = "grpBraces";
		grpBraces.Size = new System.Drawing.Size(352, 204);
		grpBraces.TabIndex = 1;
		grpBraces.TabStop = false;
		grpBraces.Text = "Placement of braces";
		//
		//chkPlaceWhileOnSameLineAsClosingBrace
		//
		chkPlaceWhileOnSameLineAsClosingBrace.Location = new System.Drawing.Point(12, 170);
		chkPlaceWhileOnSameLineAsClosingBrace.Name = "chkPlaceWhileOnSameLineAsClosingBrace";
		chkPlaceWhileOnSameLineAsClosingBrace.Size = new System.Drawing.Size(334, 21);
		chkPlaceWhileOnSameLineAsClosingBrace.TabIndex = 7;
		chkPlaceWhileOnSameLineAsClosingBrace.Text = "Place 'while' on closing brace line of do-while";
		chkPlaceWhileOnSameLineAsClosingBrace.UseVisualStyleBackColor = true;
		//
		//chkPlaceElseAndCatchOnSameLineAsClosingBrace
		//
		chkPlaceElseAndCatchOnSameLineAsClosingBrace.Location = new System.Drawing.Point(12, 148);
		chkPlaceElseAndCatchOnSameLineAsClosingBrace.Name = "chkPlaceElseAndCatchOnSameLineAsClosingBrace";
		chkPlaceElseAndCatchOnSameLineAsClosingBrace.Size = new System.Drawing.Size(334, 21);
		chkPlaceElseAndCatchOnSameLineAsClosingBrace.TabIndex = 6;
		chkPlaceElseAndCatchOnSameLineAsClosingBrace.Text = "Place else/catch/finally on closing brace line";
		chkPlaceElseAndCatchOnSameLineAsClosingBrace.UseVisualStyleBackColor = true;
		chkPlaceElseAndCatchOnSameLineAsClosingBrace.CheckedChanged += new System.EventHandler(chkPlaceElseAndCatchOnSameLineAsClosingBrace_CheckedChanged);
		//
		//chkIncludeBracesForSingleStatementBlocks
		//
		chkIncludeBracesForSingleStatementBlocks.Location = new System.Drawing.Point(12, 102);
		chkIncludeBracesForSingleStatementBlocks.Name = "chkIncludeBracesForSingleStatementBlocks";
		chkIncludeBracesForSingleStatementBlocks.Size = new System.Drawing.Size(334, 21);
		chkIncludeBracesForSingleStatementBlocks.TabIndex = 4;
		chkIncludeBracesForSingleStatementBlocks.Text = "Use for single statement loops and if/else";
		chkIncludeBracesForSingleStatementBlocks.UseVisualStyleBackColor = true;
		chkIncludeBracesForSingleStatementBlocks.CheckedChanged += new System.EventHandler(chkIncludeBracesForSingleStatementBlocks_CheckedChanged);
		//
		//txtBracesScheme
		//
		txtBracesScheme.BackColor = System.Drawing.SystemColors.Window;
		txtBracesScheme.Font = new System.Drawing.Font("Consolas", 7.8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		txtBracesScheme.Location = new System.Drawing.Point(220, 20);
		txtBracesScheme.Multiline = true;
		txtBracesScheme.Name = "txtBracesScheme";
		txtBracesScheme.ReadOnly = true;
		txtBracesScheme.Size = new System.Drawing.Size(119, 74);
		txtBracesScheme.TabIndex = 8;
		//
		//chkIndentBraces
		//
		chkIndentBraces.Location = new System.Drawing.Point(12, 80);
		chkIndentBraces.Name = "chkIndentBraces";
		chkIndentBraces.Size = new System.Drawing.Size(157, 21);
		chkIndentBraces.TabIndex = 3;
		chkIndentBraces.Text = "Indent braces";
		chkIndentBraces.UseVisualStyleBackColor = true;
		chkIndentBraces.CheckedChanged += new System.EventHandler(chkIndentBraces_CheckedChanged);
		//
		//optOpeningBracesOnSeparateLine
		//
		optOpeningBracesOnSeparateLine.Location = new System.Drawing.Point(12, 22);
		optOpeningBracesOnSeparateLine.Name = "optOpeningBracesOnSeparateLine";
		optOpeningBracesOnSeparateLine.Size = new System.Drawing.Size(205, 21);
		optOpeningBracesOnSeparateLine.TabIndex = 1;
		optOpeningBracesOnSeparateLine.Text = "Open brace on next line";
		optOpeningBracesOnSeparateLine.UseVisualStyleBackColor = true;
		optOpeningBracesOnSeparateLine.CheckedChanged += new System.EventHandler(optOpeningBracesOnSeparateLine_CheckedChanged);
		//
		//optOpeningBracesOnSameLine
		//
		optOpeningBracesOnSameLine.Location = new System.Drawing.Point(12, 44);
		optOpeningBracesOnSameLine.Name = "optOpeningBracesOnSameLine";
		optOpeningBracesOnSameLine.Size = new System.Drawing.Size(205, 21);
		optOpeningBracesOnSameLine.TabIndex = 2;
		optOpeningBracesOnSameLine.Text = "Open brace on same line";
		optOpeningBracesOnSameLine.UseVisualStyleBackColor = true;
		optOpeningBracesOnSameLine.CheckedChanged += new System.EventHandler(optOpeningBracesOnSameLine_CheckedChanged);
		//
		//grpIndentation
		//
		grpIndentation.BackColor = System.Drawing.Color.Transparent;
		grpIndentation.Controls.Add(lblIndentType);
		grpIndentation.Controls.Add(optSpaces);
		grpIndentation.Controls.Add(optTabs);
		grpIndentation.Controls.Add(lblIndentLength);
		grpIndentation.Controls.Add(numTabSize);
		grpIndentation.Location = new System.Drawing.Point(12, 227);
		grpIndentation.Name = "grpIndentation";
		grpIndentation.Size = new System.Drawing.Size(352, 91);
		grpIndentation.TabIndex = 2;
		grpIndentation.TabStop = false;
		grpIndentation.Text = "Indentation";
		//
		//lblIndentType
		//
		lblIndentType.Location = new System.Drawing.Point(8, 24);
		lblIndentType.Name = "lblIndentType";
		lblIndentType.Size = new System.Drawing.Size(132, 17);
		lblIndentType.TabIndex = 0;
		lblIndentType.Text = "Preferred type:";
		//
		//optSpaces
		//
		optSpaces.Location = new System.Drawing.Point(238, 22);
		optSpaces.Name = "optSpaces";
		optSpaces.Size = new System.Drawing.Size(99, 21);
		optSpaces.TabIndex = 2;
		optSpaces.Text = "Spaces";
		optSpaces.UseVisualStyleBackColor = true;
		//
		//optTabs
		//
		optTabs.Checked = true;
		optTabs.Location = new System.Drawing.Point(146, 22);
		optTabs.Name = "optTabs";
		optTabs.Size = new System.Drawing.Size(87, 21);
		optTabs.TabIndex = 1;
		optTabs.TabStop = true;
		optTabs.Text = "Tabs";
		optTabs.UseVisualStyleBackColor = true;
		optTabs.CheckedChanged += new System.EventHandler(optTabs_CheckedChanged);
		//
		//lblIndentLength
		//
		lblIndentLength.Location = new System.Drawing.Point(8, 55);
		lblIndentLength.Name = "lblIndentLength";
		lblIndentLength.Size = new System.Drawing.Size(260, 17);
		lblIndentLength.TabIndex = 3;
		lblIndentLength.Text = "<set at runtime>";
		//
		//numTabSize
		//
		numTabSize.Location = new System.Drawing.Point(274, 52);
		numTabSize.Maximum = new decimal(new int[] {8, 0, 0, 0});
		numTabSize.Minimum = new decimal(new int[] {2, 0, 0, 0});
		numTabSize.Name = "numTabSize";
		numTabSize.Size = new System.Drawing.Size(36, 22);
		numTabSize.TabIndex = 4;
		numTabSize.Value = new decimal(new int[] {4, 0, 0, 0});
		//
		//grpSpacing
		//
		grpSpacing.BackColor = System.Drawing.Color.Transparent;
		grpSpacing.Controls.Add(txtSelectedScheme);
		grpSpacing.Controls.Add(chkUseSpacesAroundUnaryOperators);
		grpSpacing.Controls.Add(chkUseSpacesAroundBinaryOperators);
		grpSpacing.Controls.Add(chkUseSpaceAfterKeywordsInControlFlow);
		grpSpacing.Controls.Add(chkPadBraceInitializers);
		grpSpacing.Controls.Add(chkPadBracketContents);
		grpSpacing.Controls.Add(chkPadParenthesisContents);
		grpSpacing.Location = new System.Drawing.Point(380, 12);
		grpSpacing.Name = "grpSpacing";
		grpSpacing.Size = new System.Drawing.Size(314, 306);
		grpSpacing.TabIndex = 5;
		grpSpacing.TabStop = false;
		grpSpacing.Text = "Spacing";
		//
		//txtSelectedScheme
		//
		txtSelectedScheme.BackColor = System.Drawing.SystemColors.Window;
		txtSelectedScheme.Font = new System.Drawing.Font("Consolas", 7.8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
		txtSelectedScheme.Location = new System.Drawing.Point(12, 169);
		txtSelectedScheme.Multiline = true;
		txtSelectedScheme.Name = "txtSelectedScheme";
		txtSelectedScheme.ReadOnly = true;
		txtSelectedScheme.Size = new System.Drawing.Size(290, 122);
		txtSelectedScheme.TabIndex = 6;
		//
		//chkUseSpacesAroundUnaryOperators
		//
		chkUseSpacesAroundUnaryOperators.Location = new System.Drawing.Point(12, 88);
		chkUseSpacesAroundUnaryOperators.Name = "chkUseSpacesAroundUnaryOperators";
		chkUseSpacesAroundUnaryOperators.Size = new System.Drawing.Size(296, 21);
		chkUseSpacesAroundUnaryOperators.TabIndex = 3;
		chkUseSpacesAroundUnaryOperators.Text = "Use spaces around unary operators";
		chkUseSpacesAroundUnaryOperators.UseVisualStyleBackColor = true;
		chkUseSpacesAroundUnaryOperators.CheckedChanged += new System.EventHandler(chkUseSpacesAroundUnaryOperators_CheckedChanged);
		//
		//chkUseSpacesAroundBinaryOperators
		//
		chkUseSpacesAroundBinaryOperators.Location = new System.Drawing.Point(12, 110);
		chkUseSpacesAroundBinaryOperators.Name = "chkUseSpacesAroundBinaryOperators";
		chkUseSpacesAroundBinaryOperators.Size = new System.Drawing.Size(296, 21);
		chkUseSpacesAroundBinaryOperators.TabIndex = 4;
		chkUseSpacesAroundBinaryOperators.Text = "Use spaces around binary operators";
		chkUseSpacesAroundBinaryOperators.UseVisualStyleBackColor = true;
		chkUseSpacesAroundBinaryOperators.CheckedChanged += new System.EventHandler(chkUseSpacesAroundBinaryOperators_CheckedChanged);
		//
		//chkUseSpaceAfterKeywordsInControlFlow
		//
		chkUseSpaceAfterKeywordsInControlFlow.Location = new System.Drawing.Point(12, 132);
		chkUseSpaceAfterKeywordsInControlFlow.Name = "chkUseSpaceAfterKeywordsInControlFlow";
		chkUseSpaceAfterKeywordsInControlFlow.Size = new System.Drawing.Size(296, 21);
		chkUseSpaceAfterKeywordsInControlFlow.TabIndex = 5;
		chkUseSpaceAfterKeywordsInControlFlow.Text = "Use space after control flow keywords";
		chkUseSpaceAfterKeywordsInControlFlow.UseVisualStyleBackColor = true;
		chkUseSpaceAfterKeywordsInControlFlow.CheckedChanged += new System.EventHandler(chkUseSpaceAfterKeywordsInControlFlow_CheckedChanged);
		//
		//chkPadBraceInitializers
		//
		chkPadBraceInitializers.Location = new System.Drawing.Point(12, 44);
		chkPadBraceInitializers.Name = "chkPadBraceInitializers";
		chkPadBraceInitializers.Size = new System.Drawing.Size(296, 21);
		chkPadBraceInitializers.TabIndex = 1;
		chkPadBraceInitializers.Text = "Pad brace initializers with spaces";
		chkPadBraceInitializers.UseVisualStyleBackColor = true;
		chkPadBraceInitializers.CheckedChanged += new System.EventHandler(chkPadBraceInitializers_CheckedChanged);
		//
		//chkPadBracketContents
		//
		chkPadBracketContents.Location = new System.Drawing.Point(12, 66);
		chkPadBracketContents.Name = "chkPadBracketContents";
		chkPadBracketContents.Size = new System.Drawing.Size(296, 21);
		chkPadBracketContents.TabIndex = 2;
		chkPadBracketContents.Text = "Pad bracket contents with spaces";
		chkPadBracketContents.UseVisualStyleBackColor = true;
		chkPadBracketContents.CheckedChanged += new System.EventHandler(chkPadBracketContents_CheckedChanged);
		//
		//chkPadParenthesisContents
		//
		chkPadParenthesisContents.Location = new System.Drawing.Point(12, 22);
		chkPadParenthesisContents.Name = "chkPadParenthesisContents";
		chkPadParenthesisContents.Size = new System.Drawing.Size(296, 21);
		chkPadParenthesisContents.TabIndex = 0;
		chkPadParenthesisContents.Text = "Pad parenthesis contents with spaces";
		chkPadParenthesisContents.UseVisualStyleBackColor = true;
		chkPadParenthesisContents.CheckedChanged += new System.EventHandler(chkPadParenthesisContents_CheckedChanged);
		//
		//grpRenamingToken
		//
		grpRenamingToken.BackColor = System.Drawing.Color.Transparent;
		grpRenamingToken.Controls.Add(optRenamingPrefix);
		grpRenamingToken.Controls.Add(optRenamingSuffix);
		grpRenamingToken.Controls.Add(txtRenamingToken);
		grpRenamingToken.Location = new System.Drawing.Point(12, 332);
		grpRenamingToken.Name = "grpRenamingToken";
		grpRenamingToken.Size = new System.Drawing.Size(352, 56);
		grpRenamingToken.TabIndex = 3;
		grpRenamingToken.TabStop = false;
		grpRenamingToken.Text = "Renaming token";
		//
		//optRenamingPrefix
		//
		optRenamingPrefix.Location = new System.Drawing.Point(238, 21);
		optRenamingPrefix.Name = "optRenamingPrefix";
		optRenamingPrefix.Size = new System.Drawing.Size(93, 21);
		optRenamingPrefix.TabIndex = 2;
		optRenamingPrefix.Text = "Prefix";
		optRenamingPrefix.UseVisualStyleBackColor = true;
		//
		//optRenamingSuffix
		//
		optRenamingSuffix.Checked = true;
		optRenamingSuffix.Location = new System.Drawing.Point(146, 21);
		optRenamingSuffix.Name = "optRenamingSuffix";
		optRenamingSuffix.Size = new System.Drawing.Size(87, 21);
		optRenamingSuffix.TabIndex = 1;
		optRenamingSuffix.TabStop = true;
		optRenamingSuffix.Text = "Suffix";
		optRenamingSuffix.UseVisualStyleBackColor = true;
		//
		//txtRenamingToken
		//
		txtRenamingToken.Location = new System.Drawing.Point(22, 23);
		txtRenamingToken.Name = "txtRenamingToken";
		txtRenamingToken.Size = new System.Drawing.Size(86, 22);
		txtRenamingToken.TabIndex = 0;
		//
		//cmdCancel
		//
		cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		cmdCancel.Location = new System.Drawing.Point(619, 497);
		cmdCancel.Name = "cmdCancel";
		cmdCancel.Size = new System.Drawing.Size(75, 23);
		cmdCancel.TabIndex = 9;
		cmdCancel.Text = "Cancel";
		cmdCancel.UseVisualStyleBackColor = true;
		cmdCancel.Click += new System.EventHandler(cmdCancel_Click);
		//
		//cmdOK
		//
		cmdOK.Location = new System.Drawing.Point(539, 497);
		cmdOK.Name = "cmdOK";
		cmdOK.Size = new System.Drawing.Size(75, 23);
		cmdOK.TabIndex = 8;
		cmdOK.Text = "OK";
		cmdOK.UseVisualStyleBackColor = true;
		cmdOK.Click += new System.EventHandler(cmdOK_Click);
		//
		//grpNullableSyntax
		//
		grpNullableSyntax.BackColor = System.Drawing.Color.Transparent;
		grpNullableSyntax.Controls.Add(optNullableTypeLongSyntax);
		grpNullableSyntax.Controls.Add(optNullableTypeShortSyntax);
		grpNullableSyntax.Location = new System.Drawing.Point(380, 332);
		grpNullableSyntax.Name = "grpNullableSyntax";
		grpNullableSyntax.Size = new System.Drawing.Size(314, 76);
		grpNullableSyntax.TabIndex = 6;
		grpNullableSyntax.TabStop = false;
		grpNullableSyntax.Text = "Nullable type syntax";
		//
		//optNullableTypeLongSyntax
		//
		optNullableTypeLongSyntax.Location = new System.Drawing.Point(28, 44);
		optNullableTypeLongSyntax.Name = "optNullableTypeLongSyntax";
		optNullableTypeLongSyntax.Size = new System.Drawing.Size(276, 21);
		optNullableTypeLongSyntax.TabIndex = 1;
		optNullableTypeLongSyntax.Text = "Long (e.g., Nullable<int>)";
		optNullableTypeLongSyntax.UseVisualStyleBackColor = true;
		//
		//optNullableTypeShortSyntax
		//
		optNullableTypeShortSyntax.Location = new System.Drawing.Point(28, 22);
		optNullableTypeShortSyntax.Name = "optNullableTypeShortSyntax";
		optNullableTypeShortSyntax.Size = new System.Drawing.Size(213, 21);
		optNullableTypeShortSyntax.TabIndex = 0;
		optNullableTypeShortSyntax.Text = "Short (e.g., int?)";
		optNullableTypeShortSyntax.UseVisualStyleBackColor = true;
		//
		//grpPointerPlacement
		//
		grpPointerPlacement.BackColor = System.Drawing.Color.Transparent;
		grpPointerPlacement.Controls.Add(optPointerCharsBeforeName);
		grpPointerPlacement.Controls.Add(optPointerCharsAfterType);
		grpPointerPlacement.Location = new System.Drawing.Point(12, 401);
		grpPointerPlacement.Name = "grpPointerPlacement";
		grpPointerPlacement.Size = new System.Drawing.Size(352, 76);
		grpPointerPlacement.TabIndex = 4;
		grpPointerPlacement.TabStop = false;
		grpPointerPlacement.Text = "Placement of pointers in declarations";
		//
		//optPointerCharsBeforeName
		//
		optPointerCharsBeforeName.Location = new System.Drawing.Point(12, 22);
		optPointerCharsBeforeName.Name = "optPointerCharsBeforeName";
		optPointerCharsBeforeName.Size = new System.Drawing.Size(334, 21);
		optPointerCharsBeforeName.TabIndex = 0;
		optPointerCharsBeforeName.Text = "Immediately before name (e.g., Foo *myFoo)";
		optPointerCharsBeforeName.UseVisualStyleBackColor = true;
		//
		//optPointerCharsAfterType
		//
		optPointerCharsAfterType.Location = new System.Drawing.Point(12, 44);
		optPointerCharsAfterType.Name = "optPointerCharsAfterType";
		optPointerCharsAfterType.Size = new System.Drawing.Size(334, 21);
		optPointerCharsAfterType.TabIndex = 1;
		optPointerCharsAfterType.Text = "Immediately after type (e.g., Foo* myFoo)";
		optPointerCharsAfterType.UseVisualStyleBackColor = true;
		//
		//grpLineEndings
		//
		grpLineEndings.BackColor = System.Drawing.Color.Transparent;
		grpLineEndings.Controls.Add(optSlashN);
		grpLineEndings.Controls.Add(optSlashRSlashN);
		grpLineEndings.Location = new System.Drawing.Point(380, 421);
		grpLineEndings.Name = "grpLineEndings";
		grpLineEndings.Size = new System.Drawing.Size(314, 56);
		grpLineEndings.TabIndex = 7;
		grpLineEndings.TabStop = false;
		grpLineEndings.Text = "Line endings";
		//
		//optSlashN
		//
		optSlashN.Location = new System.Drawing.Point(168, 22);
		optSlashN.Name = "optSlashN";
		optSlashN.Size = new System.Drawing.Size(73, 21);
		optSlashN.TabIndex = 1;
		optSlashN.Text = "\\n";
		optSlashN.UseVisualStyleBackColor = true;
		//
		//optSlashRSlashN
		//
		optSlashRSlashN.Checked = true;
		optSlashRSlashN.Location = new System.Drawing.Point(28, 22);
		optSlashRSlashN.Name = "optSlashRSlashN";
		optSlashRSlashN.Size = new System.Drawing.Size(80, 21);
		optSlashRSlashN.TabIndex = 0;
		optSlashRSlashN.TabStop = true;
		optSlashRSlashN.Text = "\\r\\n";
		optSlashRSlashN.UseVisualStyleBackColor = true;
		//
		//chkRegardCommentsAsStatements
		//
		chkRegardCommentsAsStatements.Location = new System.Drawing.Point(34, 124);
		chkRegardCommentsAsStatements.Name = "chkRegardCommentsAsStatements";
		chkRegardCommentsAsStatements.Size = new System.Drawing.Size(311, 21);
		chkRegardCommentsAsStatements.TabIndex = 5;
		chkRegardCommentsAsStatements.Text = "Regard comments as statements";
		chkRegardCommentsAsStatements.UseVisualStyleBackColor = true;
		//
		//frmFormattingCStyle
		//
		AcceptButton = cmdOK;
		AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
		AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		BackColor = System.Drawing.SystemColors.Control;
		CancelButton = cmdCancel;
		ClientSize = new System.Drawing.Size(707, 532);
		Controls.Add(grpLineEndings);
		Controls.Add(grpPointerPlacement);
		Controls.Add(grpNullableSyntax);
		Controls.Add(cmdCancel);
		Controls.Add(cmdOK);
		Controls.Add(grpRenamingToken);
		Controls.Add(grpSpacing);
		Controls.Add(grpIndentation);
		Controls.Add(grpBraces);
		FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		HelpButton = true;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "frmFormattingCStyle";
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		Text = "Code Formatting Options";
		HelpButtonClicked += new CancelEventHandler(frmFormattingCStyle_HelpButtonClicked);
		grpBraces.ResumeLayout(false);
		grpBraces.PerformLayout();
		grpIndentation.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)numTabSize).EndInit();
		grpSpacing.ResumeLayout(false);
		grpSpacing.PerformLayout();
		grpRenamingToken.ResumeLayout(false);
		grpRenamingToken.PerformLayout();
		grpNullableSyntax.ResumeLayout(false);
		grpPointerPlacement.ResumeLayout(false);
		grpLineEndings.ResumeLayout(false);
		ResumeLayout(false);
	}
}
