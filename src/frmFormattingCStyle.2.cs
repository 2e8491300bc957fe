/*
 * Lets the user edit code formatting options for braces, indentation, spacing and nullable type
 * syntax, with two read-only preview boxes that update as options change. The constructor copies
 * values from Settings.CSharpFormatting, Settings.CppFormatting and Settings.NullableSyntax into
 * the controls. Two flags mute the preview refreshes while this happens, so each preview is built
 * once after loading. Control events redraw the previews. Nothing is written back to Settings
 * until OK passes validation, and then every group is saved at once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class frmFormattingCStyle : Form
{
	/// <summary>
	/// While true, UpdateBracesScheme returns at once; the constructor sets it around loading the
	/// brace controls so their CheckedChanged events do not rebuild the preview once per control.
	/// </summary>
	private bool m_valueChangedEventHandlingActive;
	private GroupBox m_grpNullableSyntax;
	private RadioButton m_optNullableTypeLongSyntax;
	private RadioButton m_optNullableTypeShortSyntax;
	private GroupBox m_grpPointerPlacement;
	private RadioButton m_optPointerCharsBeforeName;
	private RadioButton m_optPointerCharsAfterType;
	/// <summary>
	/// Same role as m_valueChangedEventHandlingActive, but for UpdateSampleText and the spacing
	/// check boxes.
	/// </summary>
	private bool m_updatingSpacingControls;
	private IContainer components;
	private GroupBox grpBraces;
	private CheckBox chkPlaceWhileOnSameLineAsClosingBrace;
	private CheckBox chkPlaceElseAndCatchOnSameLineAsClosingBrace;
	private CheckBox chkIncludeBracesForSingleStatementBlocks;
	private TextBox txtBracesScheme;
	private CheckBox chkIndentBraces;
	private Label label7;
	private RadioButton optOpeningBracesOnSeparateLine;
	private RadioButton optOpeningBracesOnSameLine;
	private GroupBox grpIndentation;
	private Label lblIndentType;
	private RadioButton optSpaces;
	private RadioButton optTabs;
	private Label lblIndentLength;
	private NumericUpDown numTabSize;
	private GroupBox grpSpacing;
	private TextBox txtSelectedScheme;
	private CheckBox chkUseSpacesAroundUnaryOperators;
	private CheckBox chkUseSpacesAroundBinaryOperators;
	private CheckBox chkUseSpaceAfterKeywordsInControlFlow;
	private CheckBox chkPadBraceInitializers;
	private CheckBox chkPadBracketContents;
	private CheckBox chkPadParenthesisContents;
	private GroupBox grpRenamingToken;
	private RadioButton optRenamingPrefix;
	private RadioButton optRenamingSuffix;
	private TextBox txtRenamingToken;
	private LinkLabel linkCodeFormattingHelp;
	private Button cmdCancel;
	private Button cmdOK;

	public frmFormattingCStyle()
	{
		InitializeComponent();
		AppUI.EnableHelpLink(linkCodeFormattingHelp, this);

		txtRenamingToken.Text = Settings.CSharpFormatting.RenamingToken;
		if (Settings.CSharpFormatting.RenamingIdentifierIsSuffix)
		{
			optRenamingSuffix.Checked = true;
		}
		else
		{
			optRenamingPrefix.Checked = true;
		}

		// The stored size must fall within the 2 to 8 range set in InitializeComponent, or
		// assigning Value throws ArgumentOutOfRangeException.
		numTabSize.Value = Settings.CSharpFormatting.TabSize;
		if (Settings.CSharpFormatting.UseTabForIndentation)
		{
			optTabs.Checked = true;
		}
		else
		{
			optSpaces.Checked = true;
		}
		// Called directly because setting optTabs.Checked to true when the designer already
		// checked it raises no CheckedChanged, so the label would otherwise keep its designer
		// text.
		UpdateIndentSizeLabel();

		m_valueChangedEventHandlingActive = true;

		optOpeningBracesOnSameLine.Checked = Settings.CppFormatting.CSharpOpeningBracesOnSameLine;
		optOpeningBracesOnSeparateLine.Checked = !Settings.CppFormatting.CSharpOpeningBracesOnSameLine;
		chkIndentBraces.Checked = Settings.CppFormatting.IndentBraces;
		chkPlaceElseAndCatchOnSameLineAsClosingBrace.Checked = Settings.CppFormatting.PlaceElseAndCatchOnSameLineAsClosingBrace;
		chkPlaceWhileOnSameLineAsClosingBrace.Checked = Settings.CppFormatting.PlaceWhileOnSameLineAsClosingBrace;
		chkIncludeBracesForSingleStatementBlocks.Checked = Settings.CppFormatting.IncludeBracesForSingleStatementBlocks;

		m_valueChangedEventHandlingActive = false;

		// One refresh after the flag is cleared, now that all brace controls hold their loaded
		// values.
		UpdateBracesScheme();

		m_updatingSpacingControls = true;

		chkPadParenthesisContents.Checked = Settings.CppFormatting.PadParenthesisContentsWithSpaces;
		chkPadBraceInitializers.Checked = Settings.CppFormatting.PadBraceInitializersWithSpaces;
		chkPadBracketContents.Checked = Settings.CppFormatting.PadBracketContentsWithSpaces;
		chkUseSpacesAroundUnaryOperators.Checked = Settings.CppFormatting.UseSpacesAroundUnaryOperators;
		chkUseSpacesAroundBinaryOperators.Checked = Settings.CppFormatting.UseSpacesAroundBinaryOperators;
		chkUseSpaceAfterKeywordsInControlFlow.Checked = Settings.CppFormatting.UseSpaceAfterKeywordsInControlFlow;

		m_updatingSpacingControls = false;

		// Hides the pointer group, then moves OK and Cancel up and shrinks the form by the same 40
		// pixels so no blank band is left.
		m_grpPointerPlacement.Visible = false;
		cmdOK.Top -= 40;
		cmdCancel.Top -= 40;
		Height -= 40;

		// The renaming group is hidden, but its text box still holds the loaded token, and OK
		// still validates and saves it.
		grpRenamingToken.Visible = false;

		if (Settings.NullableSyntax.ShortSyntax)
		{
			m_optNullableTypeShortSyntax.Checked = true;
		}
		else
		{
			m_optNullableTypeLongSyntax.Checked = true;
		}

		// Runs after m_updatingSpacingControls is cleared, so the spacing preview reflects all six
		// loaded check boxes.
		UpdateSampleText();
	}

	private void UpdateBracesScheme()
	{
		// While the constructor loads the brace controls, this guard makes each CheckedChanged a
		// no-op.
		if (m_valueChangedEventHandlingActive)
		{
			return;
		}

		if (chkIncludeBracesForSingleStatementBlocks.Checked)
		{
			// Only three brace options feed the description: indent, same-line opening brace, and
			// else/catch placement.
			txtBracesScheme.Text = Settings.CppFormatting.GetBracesSchemeDescription(chkIndentBraces.Checked, optOpeningBracesOnSameLine.Checked, chkPlaceElseAndCatchOnSameLineAsClosingBrace.Checked);
		}
		else
		{
			// With single-statement braces off, the preview is a fixed two-line sample: "if
			// (Test)", a new line, then a tab and "...".
			txtBracesScheme.Text = "if (Test)" + Constants.NEW_LINE + "\t...";
		}
	}

	private void UpdateSampleText()
	{
		if (m_updatingSpacingControls)
		{
			return;
		}

		txtSelectedScheme.Text = Settings.CppFormatting.GetFormattingSchemeDescription(chkPadParenthesisContents.Checked, chkPadBraceInitializers.Checked, chkPadBracketContents.Checked, chkUseSpacesAroundUnaryOperators.Checked, chkUseSpacesAroundBinaryOperators.Checked, chkUseSpaceAfterKeywordsInControlFlow.Checked);
	}


	private bool ValidationIsSuccessful()
	{
		// The || short-circuits, so blank or whitespace-only input such as "  " fails before
		// Identifier.IsValidName is called.
		if (txtRenamingToken.Text.Trim().Length == 0 || ! Identifier.IsValidName(txtRenamingToken.Text.Trim()))
		{
			AppUI.DisplayMessageBox(this, "Enter a renaming token identifier");
			txtRenamingToken.Focus();
			return false;
		}
		return true;
	}

	private void UpdateRenamingTokenIdentifier()
	{
		// The trimmed text is stored, matching what validation checked.
		Settings.CSharpFormatting.RenamingToken = txtRenamingToken.Text.Trim();
		Settings.CSharpFormatting.RenamingIdentifierIsSuffix = optRenamingSuffix.Checked;
	}

	private void UpdateIndentationSettings()
	{
		// The decimal Value is cast to int. It is always whole and between 2 and 8 given the
		// control's limits.
		Settings.CSharpFormatting.TabSize = (int) numTabSize.Value;
		Settings.CSharpFormatting.UseTabForIndentation = optTabs.Checked;
	}

	private void UpdateSpacingSettings()
	{
		Settings.CppFormatting.PadParenthesisContentsWithSpaces = chkPadParenthesisContents.Checked;
		Settings.CppFormatting.PadBraceInitializersWithSpaces = chkPadBraceInitializers.Checked;
		Settings.CppFormatting.PadBracketContentsWithSpaces = chkPadBracketContents.Checked;
		Settings.CppFormatting.UseSpacesAroundUnaryOperators = chkUseSpacesAroundUnaryOperators.Checked;
		Settings.CppFormatting.UseSpacesAroundBinaryOperators = chkUseSpacesAroundBinaryOperators.Checked;
		Settings.CppFormatting.UseSpaceAfterKeywordsInControlFlow = chkUseSpaceAfterKeywordsInControlFlow.Checked;
	}

	private void UpdateBraceSettings()
	{
		Settings.CppFormatting.CSharpOpeningBracesOnSameLine = optOpeningBracesOnSameLine.Checked;
		Settings.CppFormatting.IndentBraces = chkIndentBraces.Checked;
		Settings.CppFormatting.PlaceElseAndCatchOnSameLineAsClosingBrace = chkPlaceElseAndCatchOnSameLineAsClosingBrace.Checked;
		Settings.CppFormatting.PlaceWhileOnSameLineAsClosingBrace = chkPlaceWhileOnSameLineAsClosingBrace.Checked;
		Settings.CppFormatting.IncludeBracesForSingleStatementBlocks = chkIncludeBracesForSingleStatementBlocks.Checked;
	}

	private void cmdCancel_Click(object eventSender, EventArgs eventArgs)
	{
		// Settings stay untouched. cmdCancel's DialogResult is Cancel in InitializeComponent, so a
		// modal caller sees Cancel.
		Close();
	}

	private void cmdOK_Click(object eventSender, EventArgs eventArgs)
	{
		// Validation runs before any setting is written, so a rejected token leaves all settings
		// as they were.
		if (! ValidationIsSuccessful())
		{
			return;
		}

		UpdateRenamingTokenIdentifier();
		UpdateIndentationSettings();
		UpdateBraceSettings();
		UpdateSpacingSettings();
		Settings.NullableSyntax.ShortSyntax = m_optNullableTypeShortSyntax.Checked;

		// The OK result tells a modal caller that Settings now hold the edited values.
		DialogResult = DialogResult.OK;
		Close();
	}

	private void linkCodeFormattingHelp_Click(object eventSender, EventArgs eventArgs)
	{
		AppUI.NavigateHelpLink("html\\hs65.htm");
	}

	/// <summary>
	/// optTabs and optSpaces share a group, so optTabs changes state on every switch between them;
	/// this one handler covers both directions.
	/// </summary>
	private void optTabs_CheckedChanged(object eventSender, EventArgs eventArgs)
	{
		UpdateIndentSizeLabel();
	}

	private void UpdateIndentSizeLabel()
	{
		if (optTabs.Checked)
		{
			lblIndentLength.Text = "Replace this many spaces with a tab:";
		}
		else
		{
			lblIndentLength.Text = "Replace a tab with this many spaces:";
		}
	}

	/// <summary>
	/// A radio switch raises CheckedChanged on both buttons; acting only on the newly checked one
	/// rebuilds the preview once per switch.
	/// </summary>
	private void optOpeningBracePositionOnNextLine_CheckedChanged(object eventSender, EventArgs eventArgs)
	{
		if (optOpeningBracesOnSeparateLine.Checked)
		{
			UpdateBracesScheme();
		}
	}

	/// <summary>
	/// Pairs with the next-line handler. Only the button being checked refreshes the preview.
	/// </summary>
	private void optOpeningBracePositionOnSameLine_CheckedChanged(object eventSender, EventArgs eventArgs)
	{
		if (optOpeningBracesOnSameLine.Checked)
		{
			UpdateBracesScheme();
		}
	}

	private void chkIndentBraces_CheckedChanged(object eventSender, EventArgs eventArgs)
	{
		UpdateBracesScheme();
	}

	private void chkPlaceElseAndCatchOnSameLineAsClosingBrace_CheckedChanged(object eventSender, EventArgs eventArgs)
	{
		UpdateBracesScheme();
	}

	private void chkIncludeBracesForSingleStatementBlocks_CheckedChanged(object eventSender, EventArgs eventArgs)
	{
		UpdateBracesScheme();
	}

	private void chkPadParenthesisContents_CheckedChanged(object eventSender, EventArgs eventArgs)
	{
		UpdateSampleText();
	}

	private void chkPadBraceInitializers_CheckedChanged(object eventSender, EventArgs eventArgs)
	{
		UpdateSampleText();
	}

	private void chkPadBracketContents_CheckedChanged(object eventSender, EventArgs eventArgs)
	{
		UpdateSampleText();
	}

	private void chkUseSpacesAroundUnaryOperators_CheckedChanged(object eventSender, EventArgs eventArgs)
	{
		UpdateSampleText();
	}

	private void chkUsespacesAroundBinaryOperators_CheckedChanged(object eventSender, EventArgs eventArgs)
	{
		UpdateSampleText();
	}

	private void chkUseSpaceAfterKeywordsInControlFlow_CheckedChanged(object eventSender, EventArgs eventArgs)
	{
		UpdateSampleText();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Creates and lays out all controls and wires their events. Layout is suspended while they are
	/// built and resumed at the end. The designer defaults (Tabs and Suffix checked, tab size 4)
	/// are overwritten by the constructor from Settings. AutoScaleMode is None, so sizes and the
	/// 40-pixel shifts are in fixed pixels.
	/// </summary>
	private void InitializeComponent()
	{
		ComponentResourceManager resources = new ComponentResourceManager(typeof(frmFormattingCStyle));
		grpBraces = new GroupBox();
		chkPlaceWhileOnSameLineAsClosingBrace = new CheckBox();
		chkPlaceElseAndCatchOnSameLineAsClosingBrace = new CheckBox();
		chkIncludeBracesForSingleStatementBlocks = new CheckBox();
		txtBracesScheme = new TextBox();
		chkIndentBraces = new CheckBox();
		label7 = new Label();
		optOpeningBracesOnSeparateLine = new RadioButton();
		optOpeningBracesOnSameLine = new RadioButton();
		grpIndentation = new GroupBox();
		lblIndentType = new Label();
		optSpaces = new RadioButton();
		optTabs = new RadioButton();
		lblIndentLength = new Label();
		numTabSize = new NumericUpDown();
		grpSpacing = new GroupBox();
		txtSelectedScheme = new TextBox();
		chkUseSpacesAroundUnaryOperators = new CheckBox();
		chkUseSpacesAroundBinaryOperators = new CheckBox();
		chkUseSpaceAfterKeywordsInControlFlow = new CheckBox();
		chkPadBraceInitializers = new CheckBox();
		chkPadBracketContents = new CheckBox();
		chkPadParenthesisContents = new CheckBox();
		grpRenamingToken = new GroupBox();
		optRenamingPrefix = new RadioButton();
		optRenamingSuffix = new RadioButton();
		txtRenamingToken = new TextBox();
		linkCodeFormattingHelp = new LinkLabel();
		cmdCancel = new Button();
		cmdOK = new Button();
		m_grpNullableSyntax = new GroupBox();
		m_optNullableTypeLongSyntax = new RadioButton();
		m_optNullableTypeShortSyntax = new RadioButton();
		m_grpPointerPlacement = new GroupBox();
		m_optPointerCharsBeforeName = new RadioButton();
		m_optPointerCharsAfterType = new RadioButton();
		grpBraces.SuspendLayout();
		grpIndentation.SuspendLayout();
		((ISupportInitialize) numTabSize).BeginInit();
		grpSpacing.SuspendLayout();
		grpRenamingToken.SuspendLayout();
		m_grpNullableSyntax.SuspendLayout();
		m_grpPointerPlacement.SuspendLayout();
		SuspendLayout();

		grpBraces.BackColor = Color.Transparent;
		grpBraces.Controls.Add(chkPlaceWhileOnSameLineAsClosingBrace);
		grpBraces.Controls.Add(chkPlaceElseAndCatchOnSameLineAsClosingBrace);
		grpBraces.Controls.Add(chkIncludeBracesForSingleStatementBlocks);
		grpBraces.Controls.Add(txtBracesScheme);
		grpBraces.Controls.Add(chkIndentBraces);
		grpBraces.Controls.Add(label7);
		grpBraces.Controls.Add(optOpeningBracesOnSeparateLine);
		grpBraces.Controls.Add(optOpeningBracesOnSameLine);
		grpBraces.Location = new Point(12, 31);
		grpBraces.Name = "grpBraces";
		grpBraces.Size = new Size(314, 170);
		grpBraces.TabIndex = 1;
		grpBraces.TabStop = false;
		grpBraces.Text = "Placement of Braces";

		chkPlaceWhileOnSameLineAsClosingBrace.Location = new Point(12, 140);
		chkPlaceWhileOnSameLineAsClosingBrace.Name = "chkPlaceWhileOnSameLineAsClosingBrace";
		chkPlaceWhileOnSameLineAsClosingBrace.Size = new Size(294, 20);
		chkPlaceWhileOnSameLineAsClosingBrace.TabIndex = 6;
		chkPlaceWhileOnSameLineAsClosingBrace.Text = "Place 'while' on closing brace line of do-while";
		chkPlaceWhileOnSameLineAsClosingBrace.UseVisualStyleBackColor = true;

		chkPlaceElseAndCatchOnSameLineAsClosingBrace.Location = new Point(12, 120);
		chkPlaceElseAndCatchOnSameLineAsClosingBrace.Name = "chkPlaceElseAndCatchOnSameLineAsClosingBrace";
		chkPlaceElseAndCatchOnSameLineAsClosingBrace.Size = new Size(294, 20);
		chkPlaceElseAndCatchOnSameLineAsClosingBrace.TabIndex = 5;
		chkPlaceElseAndCatchOnSameLineAsClosingBrace.Text = "Place else/catch/finally on closing brace line";
		chkPlaceElseAndCatchOnSameLineAsClosingBrace.UseVisualStyleBackColor = true;
		chkPlaceElseAndCatchOnSameLineAsClosingBrace.CheckedChanged += new EventHandler(chkPlaceElseAndCatchOnSameLineAsClosingBrace_CheckedChanged);

		chkIncludeBracesForSingleStatementBlocks.Location = new Point(12, 100);
		chkIncludeBracesForSingleStatementBlocks.Name = "chkIncludeBracesForSingleStatementBlocks";
		chkIncludeBracesForSingleStatementBlocks.Size = new Size(294, 20);
		chkIncludeBracesForSingleStatementBlocks.TabIndex = 4;
		chkIncludeBracesForSingleStatementBlocks.Text = "Use for single statement loops and if/else";
		chkIncludeBracesForSingleStatementBlocks.UseVisualStyleBackColor = true;
		chkIncludeBracesForSingleStatementBlocks.CheckedChanged += new EventHandler(chkIncludeBracesForSingleStatementBlocks_CheckedChanged);

		txtBracesScheme.BackColor = SystemColors.Window;
		txtBracesScheme.Font = new Font("Courier New", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		txtBracesScheme.Location = new Point(204, 20);
		txtBracesScheme.Multiline = true;
		txtBracesScheme.Name = "txtBracesScheme";
		txtBracesScheme.ReadOnly = true;
		txtBracesScheme.Size = new Size(102, 74);
		txtBracesScheme.TabIndex = 6;

		chkIndentBraces.Location = new Point(12, 80);
		chkIndentBraces.Name = "chkIndentBraces";
		chkIndentBraces.Size = new Size(145, 20);
		chkIndentBraces.TabIndex = 3;
		chkIndentBraces.Text = "Indent braces";
		chkIndentBraces.UseVisualStyleBackColor = true;
		chkIndentBraces.CheckedChanged += new EventHandler(chkIndentBraces_CheckedChanged);

		label7.Location = new Point(8, 20);
		label7.Name = "label7";
		label7.Size = new Size(194, 16);
		label7.TabIndex = 0;
		label7.Text = "Opening brace position:";

		optOpeningBracesOnSeparateLine.Location = new Point(12, 39);
		optOpeningBracesOnSeparateLine.Name = "optOpeningBracesOnSeparateLine";
		optOpeningBracesOnSeparateLine.Size = new Size(90, 21);
		optOpeningBracesOnSeparateLine.TabIndex = 1;
		optOpeningBracesOnSeparateLine.Text = "Next line";
		optOpeningBracesOnSeparateLine.UseVisualStyleBackColor = true;
		optOpeningBracesOnSeparateLine.CheckedChanged += new EventHandler(optOpeningBracePositionOnNextLine_CheckedChanged);

		optOpeningBracesOnSameLine.Location = new Point(108, 39);
		optOpeningBracesOnSameLine.Name = "optOpeningBracesOnSameLine";
		optOpeningBracesOnSameLine.Size = new Size(94, 21);
		optOpeningBracesOnSameLine.TabIndex = 2;
		optOpeningBracesOnSameLine.Text = "Same line";
		optOpeningBracesOnSameLine.UseVisualStyleBackColor = true;
		optOpeningBracesOnSameLine.CheckedChanged += new EventHandler(optOpeningBracePositionOnSameLine_CheckedChanged);

		grpIndentation.BackColor = Color.Transparent;
		grpIndentation.Controls.Add(lblIndentType);
		grpIndentation.Controls.Add(optSpaces);
		grpIndentation.Controls.Add(optTabs);
		grpIndentation.Controls.Add(lblIndentLength);
		grpIndentation.Controls.Add(numTabSize);
		grpIndentation.Location = new Point(12, 216);
		grpIndentation.Name = "grpIndentation";
		grpIndentation.Size = new Size(314, 78);
		grpIndentation.TabIndex = 2;
		grpIndentation.TabStop = false;
		grpIndentation.Text = "Indentation";

		lblIndentType.Location = new Point(8, 25);
		lblIndentType.Name = "lblIndentType";
		lblIndentType.Size = new Size(122, 16);
		lblIndentType.TabIndex = 0;
		lblIndentType.Text = "Preferred type:";

		optSpaces.Location = new Point(209, 21);
		optSpaces.Name = "optSpaces";
		optSpaces.Size = new Size(93, 21);
		optSpaces.TabIndex = 2;
		optSpaces.Text = "Spaces";
		optSpaces.UseVisualStyleBackColor = true;

		optTabs.Checked = true;
		optTabs.Location = new Point(137, 21);
		optTabs.Name = "optTabs";
		optTabs.Size = new Size(69, 21);
		optTabs.TabIndex = 1;
		optTabs.TabStop = true;
		optTabs.Text = "Tabs";
		optTabs.UseVisualStyleBackColor = true;
		optTabs.CheckedChanged += new EventHandler(optTabs_CheckedChanged);

		lblIndentLength.Location = new Point(8, 51);
		lblIndentLength.Name = "lblIndentLength";
		lblIndentLength.Size = new Size(232, 16);
		lblIndentLength.TabIndex = 3;
		lblIndentLength.Text = "Indentation length in spaces:";

		numTabSize.Location = new Point(266, 48);
		numTabSize.Maximum = new decimal(new int[] { 8, 0, 0, 0 });
		numTabSize.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
		numTabSize.Name = "numTabSize";
		numTabSize.Size = new Size(36, 20);
		numTabSize.TabIndex = 4;
		numTabSize.Value = new decimal(new int[] { 4, 0, 0, 0 });

		grpSpacing.BackColor = Color.Transparent;
		grpSpacing.Controls.Add(txtSelectedScheme);
		grpSpacing.Controls.Add(chkUseSpacesAroundUnaryOperators);
		grpSpacing.Controls.Add(chkUseSpacesAroundBinaryOperators);
		grpSpacing.Controls.Add(chkUseSpaceAfterKeywordsInControlFlow);
		grpSpacing.Controls.Add(chkPadBraceInitializers);
		grpSpacing.Controls.Add(chkPadBracketContents);
		grpSpacing.Controls.Add(chkPadParenthesisContents);
		grpSpacing.Location = new Point(339, 31);
		grpSpacing.Name = "grpSpacing";
		grpSpacing.Size = new Size(277, 263);
		grpSpacing.TabIndex = 5;
		grpSpacing.TabStop = false;
		grpSpacing.Text = "Spacing";

		txtSelectedScheme.BackColor = SystemColors.Window;
		txtSelectedScheme.Font = new Font("Courier New", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		txtSelectedScheme.Location = new Point(12, 147);
		txtSelectedScheme.Multiline = true;
		txtSelectedScheme.Name = "txtSelectedScheme";
		txtSelectedScheme.ReadOnly = true;
		txtSelectedScheme.Size = new Size(254, 106);
		txtSelectedScheme.TabIndex = 6;

		chkUseSpacesAroundUnaryOperators.AutoSize = true;
		chkUseSpacesAroundUnaryOperators.Location = new Point(12, 82);
		chkUseSpacesAroundUnaryOperators.Name = "chkUseSpacesAroundUnaryOperators";
		chkUseSpacesAroundUnaryOperators.Size = new Size(194, 17);
		chkUseSpacesAroundUnaryOperators.TabIndex = 3;
		chkUseSpacesAroundUnaryOperators.Text = "Use spaces around unary operators";
		chkUseSpacesAroundUnaryOperators.UseVisualStyleBackColor = true;
		chkUseSpacesAroundUnaryOperators.CheckedChanged += new EventHandler(chkUseSpacesAroundUnaryOperators_CheckedChanged);

		chkUseSpacesAroundBinaryOperators.AutoSize = true;
		chkUseSpacesAroundBinaryOperators.Location = new Point(12, 102);
		chkUseSpacesAroundBinaryOperators.Name = "chkUseSpacesAroundBinaryOperators";
		chkUseSpacesAroundBinaryOperators.Size = new Size(196, 17);
		chkUseSpacesAroundBinaryOperators.TabIndex = 4;
		chkUseSpacesAroundBinaryOperators.Text = "Use spaces around binary operators";
		chkUseSpacesAroundBinaryOperators.UseVisualStyleBackColor = true;
		chkUseSpacesAroundBinaryOperators.CheckedChanged += new EventHandler(chkUsespacesAroundBinaryOperators_CheckedChanged);

		chkUseSpaceAfterKeywordsInControlFlow.AutoSize = true;
		chkUseSpaceAfterKeywordsInControlFlow.Location = new Point(12, 122);
		chkUseSpaceAfterKeywordsInControlFlow.Name = "chkUseSpaceAfterKeywordsInControlFlow";
		chkUseSpaceAfterKeywordsInControlFlow.Size = new Size(206, 17);
		chkUseSpaceAfterKeywordsInControlFlow.TabIndex = 5;
		chkUseSpaceAfterKeywordsInControlFlow.Text = "Use space after control flow keywords";
		chkUseSpaceAfterKeywordsInControlFlow.UseVisualStyleBackColor = true;
		chkUseSpaceAfterKeywordsInControlFlow.CheckedChanged += new EventHandler(chkUseSpaceAfterKeywordsInControlFlow_CheckedChanged);

		chkPadBraceInitializers.AutoSize = true;
		chkPadBraceInitializers.Location = new Point(12, 42);
		chkPadBraceInitializers.Name = "chkPadBraceInitializers";
		chkPadBraceInitializers.Size = new Size(181, 17);
		chkPadBraceInitializers.TabIndex = 1;
		chkPadBraceInitializers.Text = "Pad brace initializers with spaces";
		chkPadBraceInitializers.UseVisualStyleBackColor = true;
		chkPadBraceInitializers.CheckedChanged += new EventHandler(chkPadBraceInitializers_CheckedChanged);

		chkPadBracketContents.AutoSize = true;
		chkPadBracketContents.Location = new Point(12, 62);
		chkPadBracketContents.Name = "chkPadBracketContents";
		chkPadBracketContents.Size = new Size(187, 17);
		chkPadBracketContents.TabIndex = 2;
		chkPadBracketContents.Text = "Pad bracket contents with spaces";
		chkPadBracketContents.UseVisualStyleBackColor = true;
		chkPadBracketContents.CheckedChanged += new EventHandler(chkPadBracketContents_CheckedChanged);

		chkPadParenthesisContents.AutoSize = true;
		chkPadParenthesisContents.Location = new Point(12, 22);
		chkPadParenthesisContents.Name = "chkPadParenthesisContents";
		chkPadParenthesisContents.Size = new Size(205, 17);
		chkPadParenthesisContents.TabIndex = 0;
		chkPadParenthesisContents.Text = "Pad parenthesis contents with spaces";
		chkPadParenthesisContents.UseVisualStyleBackColor = true;
		chkPadParenthesisContents.CheckedChanged += new EventHandler(chkPadParenthesisContents_CheckedChanged);

		grpRenamingToken.BackColor = Color.Transparent;
		grpRenamingToken.Controls.Add(optRenamingPrefix);
		grpRenamingToken.Controls.Add(optRenamingSuffix);
		grpRenamingToken.Controls.Add(txtRenamingToken);
		grpRenamingToken.Location = new Point(12, 308);
		grpRenamingToken.Name = "grpRenamingToken";
		grpRenamingToken.Size = new Size(314, 54);
		grpRenamingToken.TabIndex = 3;
		grpRenamingToken.TabStop = false;
		grpRenamingToken.Text = "Renaming Token";

		optRenamingPrefix.Location = new Point(220, 21);
		optRenamingPrefix.Name = "optRenamingPrefix";
		optRenamingPrefix.Size = new Size(82, 21);
		optRenamingPrefix.TabIndex = 2;
		optRenamingPrefix.Text = "Prefix";
		optRenamingPrefix.UseVisualStyleBackColor = true;

		optRenamingSuffix.Checked = true;
		optRenamingSuffix.Location = new Point(138, 21);
		optRenamingSuffix.Name = "optRenamingSuffix";
		optRenamingSuffix.Size = new Size(76, 21);
		optRenamingSuffix.TabIndex = 1;
		optRenamingSuffix.TabStop = true;
		optRenamingSuffix.Text = "Suffix";
		optRenamingSuffix.UseVisualStyleBackColor = true;

		txtRenamingToken.Location = new Point(22, 23);
		txtRenamingToken.Name = "txtRenamingToken";
		txtRenamingToken.Size = new Size(86, 20);
		txtRenamingToken.TabIndex = 0;

		linkCodeFormattingHelp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		linkCodeFormattingHelp.Image = (Image) resources.GetObject("linkCodeFormattingHelp.Image");
		linkCodeFormattingHelp.Location = new Point(600, 10);
		linkCodeFormattingHelp.Name = "linkCodeFormattingHelp";
		linkCodeFormattingHelp.Size = new Size(16, 16);
		linkCodeFormattingHelp.TabIndex = 0;
		linkCodeFormattingHelp.Click += new EventHandler(linkCodeFormattingHelp_Click);

		cmdCancel.DialogResult = DialogResult.Cancel;
		cmdCancel.Location = new Point(541, 444);
		cmdCancel.Name = "cmdCancel";
		cmdCancel.Size = new Size(75, 23);
		cmdCancel.TabIndex = 8;
		cmdCancel.Text = "Cancel";
		cmdCancel.UseVisualStyleBackColor = true;
		cmdCancel.Click += new EventHandler(cmdCancel_Click);

		cmdOK.Location = new Point(461, 444);
		cmdOK.Name = "cmdOK";
		cmdOK.Size = new Size(75, 23);
		cmdOK.TabIndex = 7;
		cmdOK.Text = "OK";
		cmdOK.UseVisualStyleBackColor = true;
		cmdOK.Click += new EventHandler(cmdOK_Click);

		m_grpNullableSyntax.BackColor = Color.Transparent;
		m_grpNullableSyntax.Controls.Add(m_optNullableTypeLongSyntax);
		m_grpNullableSyntax.Controls.Add(m_optNullableTypeShortSyntax);
		m_grpNullableSyntax.Location = new Point(339, 308);
		m_grpNullableSyntax.Name = "grpNullableSyntax";
		m_grpNullableSyntax.Size = new Size(277, 77);
		m_grpNullableSyntax.TabIndex = 6;
		m_grpNullableSyntax.TabStop = false;
		m_grpNullableSyntax.Text = "Nullable Type Syntax";

		m_optNullableTypeLongSyntax.Location = new Point(18, 43);
		m_optNullableTypeLongSyntax.Name = "optNullableTypeLongSyntax";
		m_optNullableTypeLongSyntax.Size = new Size(228, 21);
		m_optNullableTypeLongSyntax.TabIndex = 1;
		m_optNullableTypeLongSyntax.Text = "Long (e.g., Nullable<int>)";
		m_optNullableTypeLongSyntax.UseVisualStyleBackColor = true;

		m_optNullableTypeShortSyntax.Location = new Point(18, 21);
		m_optNullableTypeShortSyntax.Name = "optNullableTypeShortSyntax";
		m_optNullableTypeShortSyntax.Size = new Size(175, 21);
		m_optNullableTypeShortSyntax.TabIndex = 0;
		m_optNullableTypeShortSyntax.Text = "Short (e.g., int?)";
		m_optNullableTypeShortSyntax.UseVisualStyleBackColor = true;

		m_grpPointerPlacement.BackColor = Color.Transparent;
		m_grpPointerPlacement.Controls.Add(m_optPointerCharsBeforeName);
		m_grpPointerPlacement.Controls.Add(m_optPointerCharsAfterType);
		m_grpPointerPlacement.Location = new Point(12, 376);
		m_grpPointerPlacement.Name = "grpPointerPlacement";
		m_grpPointerPlacement.Size = new Size(314, 73);
		m_grpPointerPlacement.TabIndex = 4;
		m_grpPointerPlacement.TabStop = false;
		m_grpPointerPlacement.Text = "Placement of Pointers in Declarations";

		m_optPointerCharsBeforeName.Location = new Point(12, 21);
		m_optPointerCharsBeforeName.Name = "optPointerCharsBeforeName";
		m_optPointerCharsBeforeName.Size = new Size(297, 21);
		m_optPointerCharsBeforeName.TabIndex = 0;
		m_optPointerCharsBeforeName.Text = "Immediately before name (e.g., Foo *myFoo)";
		m_optPointerCharsBeforeName.UseVisualStyleBackColor = true;

		m_optPointerCharsAfterType.Location = new Point(12, 43);
		m_optPointerCharsAfterType.Name = "optPointerCharsAfterType";
		m_optPointerCharsAfterType.Size = new Size(297, 21);
		m_optPointerCharsAfterType.TabIndex = 1;
		m_optPointerCharsAfterType.Text = "Immediately after type (e.g., Foo* myFoo)";
		m_optPointerCharsAfterType.UseVisualStyleBackColor = true;

		AcceptButton = cmdOK;
		AutoScaleMode = AutoScaleMode.None;
		BackColor = SystemColors.Control;
		CancelButton = cmdCancel;
		ClientSize = new Size(628, 476);
		Controls.Add(m_grpPointerPlacement);
		Controls.Add(m_grpNullableSyntax);
		Controls.Add(cmdCancel);
		Controls.Add(cmdOK);
		Controls.Add(linkCodeFormattingHelp);
		Controls.Add(grpRenamingToken);
		Controls.Add(grpSpacing);
		Controls.Add(grpIndentation);
		Controls.Add(grpBraces);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "frmFormattingCStyle";
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = "Code Formatting Options";
		grpBraces.ResumeLayout(false);
		grpBraces.PerformLayout();
		grpIndentation.ResumeLayout(false);
		((ISupportInitialize) numTabSize).EndInit();
		grpSpacing.ResumeLayout(false);
		grpSpacing.PerformLayout();
		grpRenamingToken.ResumeLayout(false);
		grpRenamingToken.PerformLayout();
		m_grpNullableSyntax.ResumeLayout(false);
		m_grpPointerPlacement.ResumeLayout(false);
		ResumeLayout(false);
	}
}
