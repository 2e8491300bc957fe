internal partial class frmFormattingCStyle : System.Windows.Forms.Form
{
	
	/// <summary>
	/// Set while the constructor loads the brace controls, so the CheckedChanged handlers that call
	/// UpdateBracesScheme do nothing until every brace control holds its stored value; the preview
	/// is then built once.
	/// </summary>
	private bool loadingBraceOptions;
	/// <summary>
	/// Plays the same role for UpdateSpacingScheme while the spacing controls are loaded.
	/// </summary>
	private bool loadingSpacingOptions;
	
	public frmFormattingCStyle()
	{
		InitializeComponent();
		txtRenamingToken.Text = ConverterSettings.RenamingToken;
		if (ConverterSettings.RenamingTokenIsSuffix)
		{
			optRenamingSuffix.Checked = true;
		}
		else
		{
			optRenamingPrefix.Checked = true;
		}
		// numTabSize accepts 2 to 8, so a stored TabSize outside that range makes this assignment
		// throw.
		numTabSize.Value = ConverterSettings.TabSize;
		if (ConverterSettings.LeadingWhiteSpaceTabs)
		{
			optTabs.Checked = true;
		}
		else
		{
			optSpaces.Checked = true;
		}
		// optTabs is already checked when it is created, so setting it to true again raises no
		// CheckedChanged event; this call is what replaces the label's placeholder text.
		UpdateIndentLengthLabel();
		
		loadingBraceOptions = true;
		optOpeningBracesOnSameLine.Checked = FormatOptions.OpeningBraceOnStatementLine;
		// Both radio buttons are set explicitly, so the pair always matches the stored flag
		// whichever one is checked when the form is created.
		optOpeningBracesOnSeparateLine.Checked = !FormatOptions.OpeningBraceOnStatementLine;
		chkIndentBraces.Checked = FormatOptions.IndentBraces;
		chkPlaceElseAndCatchOnSameLineAsClosingBrace.Checked = FormatOptions.ElseCatchOnClosingBraceLine;
		chkPlaceWhileOnSameLineAsClosingBrace.Checked = FormatOptions.WhileOnClosingBraceLine;
		// If this changes the box to checked, its handler still runs and disables
		// chkRegardCommentsAsStatements; only the preview refresh is skipped while the flag is
		// set.
		chkIncludeBracesForSingleStatementBlocks.Checked = FormatOptions.IncludeBracesOnSingleStatementBlocks;
		chkRegardCommentsAsStatements.Checked = FormatOptions.CommentsAsStatements;
		
		loadingBraceOptions = false;
		UpdateBracesScheme();
		
		loadingSpacingOptions = true;
		chkPadParenthesisContents.Checked = FormatOptions.PadParentheses;
		chkPadBraceInitializers.Checked = FormatOptions.PadBraceInitializers;
		chkPadBracketContents.Checked = FormatOptions.PadBrackets;
		chkUseSpacesAroundUnaryOperators.Checked = FormatOptions.SpacesAroundUnaryOperators;
		chkUseSpacesAroundBinaryOperators.Checked = FormatOptions.SpacesAroundBinaryOperators;
		chkUseSpaceAfterKeywordsInControlFlow.Checked = FormatOptions.SpaceAfterControlFlowKeywords;
		if (ConverterSettings.UseSlashNLineEndings)
		{
			optSlashN.Checked = true;
		}
		else
		{
			optSlashRSlashN.Checked = true;
		}
		loadingSpacingOptions = false;
		
		// The hidden groups keep the values loaded here, and cmdOK_Click still writes them back.
		// Hiding this group frees 40 pixels at the bottom, so the buttons and the form move up by
		// that amount.
		grpPointerPlacement.Visible = false;
		
		cmdOK.Top -= 40;
		cmdCancel.Top -= 40;
		this.Height -= 40;
		
		// This group is hidden without shrinking the form.
		grpRenamingToken.Visible = false;
		
		if (ConverterOptions.NullableShortSyntax)
		{
			optNullableTypeShortSyntax.Checked = true;
		}
		else
		{
			optNullableTypeLongSyntax.Checked = true;
		}
		// Hiding the line-endings group frees 20 more pixels, giving a total reduction of 60.
		grpLineEndings.Visible = false;
		
		cmdOK.Top -= 20;
		cmdCancel.Top -= 20;
		this.Height -= 20;
		UpdateSpacingScheme();
	}
	
	/// <summary>
	/// Rebuilds the brace preview from the current control states.
	/// chkPlaceWhileOnSameLineAsClosingBrace is not passed to BraceSample, so it does not affect
	/// the preview.
	/// </summary>
	private void UpdateBracesScheme()
	{
		if (loadingBraceOptions)
		{
			return;
		}
		// When braces are not forced on single-statement blocks, a fixed brace-less sample is
		// shown instead of one built from the options.
		if (chkIncludeBracesForSingleStatementBlocks.Checked)
		{
			txtBracesScheme.Text = FormatOptions.BraceSample(chkIndentBraces.Checked, optOpeningBracesOnSameLine.Checked, chkPlaceElseAndCatchOnSameLineAsClosingBrace.Checked);
		}
		else
		{
			txtBracesScheme.Text = "if (Test)" + StringFunctions.NewLine + "\t...";
		}
	}
	private void UpdateSpacingScheme()
	{
		if (loadingSpacingOptions)
		{
			return;
		}
		txtSelectedScheme.Text = FormatOptions.SpacingSample(chkPadParenthesisContents.Checked, chkPadBraceInitializers.Checked, chkPadBracketContents.Checked, chkUseSpacesAroundUnaryOperators.Checked, chkUseSpacesAroundBinaryOperators.Checked, chkUseSpaceAfterKeywordsInControlFlow.Checked);
	}
	
	private bool ValidateRenamingToken()
	{
		// The text is trimmed before both checks, so an entry of only spaces counts as empty.
		if (txtRenamingToken.Text.Trim().Length == 0 || !IdentifierHelper.IsValidIdentifier(txtRenamingToken.Text.Trim()))
		{
			AppUI.DisplayMessageBox(this, "Enter a renaming token identifier");
			txtRenamingToken.Focus();
			return false;
		}
		return true;
	}
	private void SaveRenamingOptions()
	{
		ConverterSettings.RenamingToken = txtRenamingToken.Text.Trim();
		ConverterSettings.RenamingTokenIsSuffix = optRenamingSuffix.Checked;
	}
	private void SaveIndentationOptions()
	{
		ConverterSettings.TabSize = (int)numTabSize.Value;
		ConverterSettings.LeadingWhiteSpaceTabs = optTabs.Checked;
	}
	private void SaveBraceOptions()
	{
		FormatOptions.OpeningBraceOnStatementLine = optOpeningBracesOnSameLine.Checked;
		FormatOptions.IndentBraces = chkIndentBraces.Checked;
		FormatOptions.ElseCatchOnClosingBraceLine = chkPlaceElseAndCatchOnSameLineAsClosingBrace.Checked;
		FormatOptions.WhileOnClosingBraceLine = chkPlaceWhileOnSameLineAsClosingBrace.Checked;
		FormatOptions.IncludeBracesOnSingleStatementBlocks = chkIncludeBracesForSingleStatementBlocks.Checked;
		// CommentsAsStatements only matters when braces can be left out, so it is stored as false
		// whenever braces are always included. This matches the checkbox being disabled in that
		// state.
		if (FormatOptions.IncludeBracesOnSingleStatementBlocks)
		{
			FormatOptions.CommentsAsStatements = false;
		}
		else
		{
			FormatOptions.CommentsAsStatements = chkRegardCommentsAsStatements.Checked;
		}
	}
	private void SaveSpacingOptions()
	{
		FormatOptions.PadParentheses = chkPadParenthesisContents.Checked;
		FormatOptions.PadBraceInitializers = chkPadBraceInitializers.Checked;
		FormatOptions.PadBrackets = chkPadBracketContents.Checked;
		
		FormatOptions.SpacesAroundUnaryOperators = chkUseSpacesAroundUnaryOperators.Checked;
		FormatOptions.SpacesAroundBinaryOperators = chkUseSpacesAroundBinaryOperators.Checked;
		FormatOptions.SpaceAfterControlFlowKeywords = chkUseSpaceAfterKeywordsInControlFlow.Checked;
	}
	
	private void cmdCancel_Click(object sender, System.EventArgs e)
	{
		Close();
	}
	
	private void cmdOK_Click(object sender, System.EventArgs e)
	{
		// Validation runs before any Save call, so on invalid input no setting is changed and the
		// dialog stays open.
		if (!ValidateRenamingToken())
		{
			return;
		}
		
		SaveRenamingOptions();
		SaveIndentationOptions();
		SaveBraceOptions();
		SaveSpacingOptions();
		ConverterOptions.NullableShortSyntax = optNullableTypeShortSyntax.Checked;
		ConverterSettings.UseSlashNLineEndings = optSlashN.Checked;
		
		// Setting DialogResult before Close is what lets the caller tell OK from Cancel.
		DialogResult = System.Windows.Forms.DialogResult.OK;
		Close();
	}
	
	private void frmFormattingCStyle_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
	{
		CompanyLinks.OpenUrl(CompanyLinks.HelpUrl + "#code-formatting-options");
		// Cancelling the event stops the form from entering its context-help mode after the help
		// page is opened.
		e.Cancel = true;
	}
	
	private void optTabs_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateIndentLengthLabel();
	}
	private void UpdateIndentLengthLabel()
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
	/// Switching radio buttons raises CheckedChanged on both of them. The Checked guard here and in
	/// the next handler makes the preview rebuild only once for each switch.
	/// </summary>
	private void optOpeningBracesOnSeparateLine_CheckedChanged(object sender, System.EventArgs e)
	{
		if (optOpeningBracesOnSeparateLine.Checked)
		{
			UpdateBracesScheme();
		}
	}
	private void optOpeningBracesOnSameLine_CheckedChanged(object sender, System.EventArgs e)
	{
		if (optOpeningBracesOnSameLine.Checked)
		{
			UpdateBracesScheme();
		}
	}
	private void chkIndentBraces_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateBracesScheme();
	}
	private void chkIncludeBracesForSingleStatementBlocks_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateBracesScheme();
		// The comments option is disabled while single-statement braces are on, which mirrors how
		// SaveBraceOptions forces that option to false.
		chkRegardCommentsAsStatements.Enabled = !chkIncludeBracesForSingleStatementBlocks.Checked;
	}
	
	private void chkPlaceElseAndCatchOnSameLineAsClosingBrace_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateBracesScheme();
	}
	
	/// <summary>
	/// Each spacing checkbox rebuilds the spacing preview on change. These handlers are inert while
	/// loadingSpacingOptions is set.
	/// </summary>
	private void chkPadParenthesisContents_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateSpacingScheme();
	}
	private void chkPadBraceInitializers_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateSpacingScheme();
	}
	private void chkPadBracketContents_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateSpacingScheme();
	}
	private void chkUseSpacesAroundUnaryOperators_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateSpacingScheme();
	}
	private void chkUseSpacesAroundBinaryOperators_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateSpacingScheme();
	}
	private void chkUseSpaceAfterKeywordsInControlFlow_CheckedChanged(object sender, System.EventArgs e)
	{
		UpdateSpacingScheme();
	}
}
