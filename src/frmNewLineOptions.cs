internal partial class frmNewLineOptions : System.Windows.Forms.Form
{
	/// <summary>
	/// While true, showControlStructuresScheme returns at once. The constructor sets it while
	/// loading control-structure settings, because each Checked or Value assignment raises a
	/// handler that would otherwise rebuild the preview from half-loaded controls.
	/// </summary>
	private bool _IgnoreSettingChange;
	/// <summary>
	/// The same guard for the methods group and showMethodsScheme. It is kept separate so the
	/// control-structure preview can be built (after the first flag is cleared) while method
	/// settings are still being loaded.
	/// </summary>
	private bool _IgnoreSettingChange2;
	public frmNewLineOptions()
	{
		InitializeComponent();
		_IgnoreSettingChange = true;

		if (ConverterSettings.BreakControlStructures)
		{
			// Checking this raises chkBreakControlStructures_CheckedChanged, which enables the
			// group and forces optLinesStartWithLogicalOps on. The stored choice is applied on the
			// next lines, so this assignment must come first.
			chkBreakControlStructures.Checked = true;
			if (ConverterSettings.BreakControlStructuresOpsAtStart)
			{
				optLinesStartWithLogicalOps.Checked = true;
			}
			else
			{
				optLinesEndWithLogicalOps.Checked = true;
			}
			chkControlStructuresFirstConditionOnNewLine.Checked = ConverterSettings.BreakControlStructuresFirstOnNewLine;
			// Indenting is only offered when the closing parenthesis goes on a new line. Checking
			// it at the next line raises a handler that enables the indent box. Otherwise the
			// indent box keeps its unchecked default and is disabled.
			if (ConverterSettings.BreakControlStructuresCloseOnNewLine)
			{
				chkControlStructuresClosingParenthesisOnNewLine.Checked = true;
				chkControlStructuresIndentClosingParenthesis.Checked = ConverterSettings.BreakControlStructuresIndentClose;
			}
			else
			{
				chkControlStructuresIndentClosingParenthesis.Enabled = false;
			}
			// NumericUpDown rejects values outside Minimum/Maximum (2–10 here, 10–200 for line
			// length) with ArgumentOutOfRangeException, so stored settings must lie in these
			// ranges.
			numControlStructuresMinimumConditions.Value = ConverterSettings.BreakControlStructuresMinConditions;
			numControlStructuresMinimumLineLength.Value = ConverterSettings.BreakControlStructuresMinLineLength;
			if (ConverterSettings.BreakControlStructuresRequireBoth)
			{
				optControlStructuresBothConditions.Checked = true;
			}
			else
			{
				optControlStructuresEitherCondition.Checked = true;
			}
		}
		else
		{
			// With breaking off, the master box stays at its unchecked default and its handler
			// never runs. The group is therefore disabled directly, and its controls keep their
			// designer defaults, such as starting with operators, both conditions, 2 and 10.
			controlStructuresControlsEnabled(false);
		}
		_IgnoreSettingChange = false;

		// Runs after the guard is cleared, so the preview is built once from the fully loaded
		// state.
		showControlStructuresScheme();

		_IgnoreSettingChange2 = true;

		if (ConverterSettings.BreakMethods)
		{
			// The same ordering as for control structures, though this handler forces no option
			// on.
			chkBreakMethods.Checked = true;
			chkMethodsFirstItemOnNewLine.Checked = ConverterSettings.BreakMethodsFirstOnNewLine;
			if (ConverterSettings.BreakMethodsCloseOnNewLine)
			{
				chkMethodsClosingParenthesisOnNewLine.Checked = true;
				chkMethodsIndentClosingParenthesis.Checked = ConverterSettings.BreakMethodsIndentClose;
			}
			else
			{
				chkMethodsIndentClosingParenthesis.Enabled = false;
			}
			numMethodsMinimumItems.Value = ConverterSettings.BreakMethodsMinItems;
			numMethodsMinimumLineLength.Value = ConverterSettings.BreakMethodsMinLineLength;
			if (ConverterSettings.BreakMethodsRequireBoth)
			{
				optMethodsBothConditions.Checked = true;
			}
			else
			{
				optMethodsEitherCondition.Checked = true;
			}
		}
		else
		{
			methodsControlsEnabled(false);
		}
		_IgnoreSettingChange2 = false;

		showMethodsScheme();
	
		// These two come from ConverterOptions, not ConverterSettings. They have no change
		// handlers, so they need no guard.
		chkStartLINQQueriesOnNewLine.Checked = ConverterOptions.LinqOnNewLine;
		chkBreakLINQQueriesOnKeywords.Checked = ConverterOptions.BreakLinqOnKeywords;
	
	}

	/// <summary>
	/// Passes every control-structure setting, with numeric values cast to int, to
	/// GetControlStructurePreview and shows the text it returns. The both/either choice is not
	/// among the arguments, so switching it leaves the preview unchanged.
	/// </summary>
	private void showControlStructuresScheme()
	{
		if (_IgnoreSettingChange)
		{
			return;
		}

		txtControlHeadersScheme.Text = ConverterSettings.GetControlStructurePreview(chkBreakControlStructures.Checked, optLinesStartWithLogicalOps.Checked, chkControlStructuresFirstConditionOnNewLine.Checked, chkControlStructuresClosingParenthesisOnNewLine.Checked, chkControlStructuresIndentClosingParenthesis.Checked, (int) numControlStructuresMinimumConditions.Value, (int) numControlStructuresMinimumLineLength.Value);
	}

	/// <summary>
	/// Like showControlStructuresScheme, but for the method settings. The both/either choice is not
	/// passed here either.
	/// </summary>
	private void showMethodsScheme()
	{
		if (_IgnoreSettingChange2)
		{
			return;
		}

		txtMethodsScheme.Text = ConverterSettings.GetMethodPreview(chkBreakMethods.Checked, chkMethodsFirstItemOnNewLine.Checked, chkMethodsClosingParenthesisOnNewLine.Checked, chkMethodsIndentClosingParenthesis.Checked, (int) numMethodsMinimumItems.Value, (int) numMethodsMinimumLineLength.Value);
	}

	/// <summary>
	/// Toggles every dependent control but not the master checkbox. Passing true also enables the
	/// indent box whatever the closing-parenthesis state, so callers re-apply that dependency
	/// afterwards.
	/// </summary>
	private void controlStructuresControlsEnabled(bool value)
	{
		txtControlHeadersScheme.Enabled = value;
		optLinesEndWithLogicalOps.Enabled = value;
		optLinesStartWithLogicalOps.Enabled = value;
		chkControlStructuresFirstConditionOnNewLine.Enabled = value;
		chkControlStructuresClosingParenthesisOnNewLine.Enabled = value;
		chkControlStructuresIndentClosingParenthesis.Enabled = value;
		lblControlStructuresMinimumConditions.Enabled = value;
		numControlStructuresMinimumConditions.Enabled = value;
		lblControlStructuresMinimumLineLength.Enabled = value;
		numControlStructuresMinimumLineLength.Enabled = value;
		optControlStructuresBothConditions.Enabled = value;
		optControlStructuresEitherCondition.Enabled = value;
	}

	private void methodsControlsEnabled(bool value)
	{
		txtMethodsScheme.Enabled = value;
		chkMethodsFirstItemOnNewLine.Enabled = value;
		chkMethodsClosingParenthesisOnNewLine.Enabled = value;
		chkMethodsIndentClosingParenthesis.Enabled = value;
		lblMethodsMinimumItems.Enabled = value;
		numMethodsMinimumItems.Enabled = value;
		lblMethodsMinimumLineLength.Enabled = value;
		numMethodsMinimumLineLength.Enabled = value;
		optMethodsBothConditions.Enabled = value;
		optMethodsEitherCondition.Enabled = value;
	}

	/// <summary>
	/// Closes without writing any setting. The button's DialogResult is Cancel.
	/// </summary>
	private void cmdCancel_Click(object eventSender, System.EventArgs eventArgs)
	{
		this.Close();
	}

	/// <summary>
	/// Writes every control back, including those in disabled groups, so their current values are
	/// saved even when breaking is off. For example, an indent box that is checked but disabled
	/// still stores true.
	/// </summary>
	private void cmdOK_Click(object eventSender, System.EventArgs eventArgs)
	{
		ConverterSettings.BreakControlStructures = chkBreakControlStructures.Checked;
		ConverterSettings.BreakControlStructuresOpsAtStart = optLinesStartWithLogicalOps.Checked;
		ConverterSettings.BreakControlStructuresFirstOnNewLine = chkControlStructuresFirstConditionOnNewLine.Checked;
		ConverterSettings.BreakControlStructuresCloseOnNewLine = chkControlStructuresClosingParenthesisOnNewLine.Checked;
		ConverterSettings.BreakControlStructuresIndentClose = chkControlStructuresIndentClosingParenthesis.Checked;
		ConverterSettings.BreakControlStructuresMinConditions = (int) numControlStructuresMinimumConditions.Value;
		ConverterSettings.BreakControlStructuresMinLineLength = (int) numControlStructuresMinimumLineLength.Value;
		ConverterSettings.BreakControlStructuresRequireBoth = optControlStructuresBothConditions.Checked;

		ConverterSettings.BreakMethods = chkBreakMethods.Checked;
		ConverterSettings.BreakMethodsFirstOnNewLine = chkMethodsFirstItemOnNewLine.Checked;
		ConverterSettings.BreakMethodsCloseOnNewLine = chkMethodsClosingParenthesisOnNewLine.Checked;
		ConverterSettings.BreakMethodsIndentClose = chkMethodsIndentClosingParenthesis.Checked;
		ConverterSettings.BreakMethodsMinItems = (int) numMethodsMinimumItems.Value;
		ConverterSettings.BreakMethodsMinLineLength = (int) numMethodsMinimumLineLength.Value;
		ConverterSettings.BreakMethodsRequireBoth = optMethodsBothConditions.Checked;
	
		ConverterOptions.LinqOnNewLine = chkStartLINQQueriesOnNewLine.Checked;
		ConverterOptions.BreakLinqOnKeywords = chkBreakLINQQueriesOnKeywords.Checked;
	
		this.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.Close();
	}

	/// <summary>
	/// Setting Cancel suppresses the form's default Help-button handling after the help page is
	/// opened.
	/// </summary>
	private void frmNewLineOptions_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
	{
		CompanyLinks.OpenUrl(CompanyLinks.HelpUrl + "#new-line-options");
		e.Cancel = true;
	}

	/// <summary>
	/// Turning breaking on resets the operator placement to "start", discarding the earlier choice.
	/// It then restores the indent dependency that controlStructuresControlsEnabled(true) overrode.
	/// </summary>
	private void chkBreakControlStructures_CheckedChanged(object eventSender, System.EventArgs eventArgs)
	{
		controlStructuresControlsEnabled(chkBreakControlStructures.Checked);
		if (chkBreakControlStructures.Checked)
		{
			optLinesStartWithLogicalOps.Checked = true;
			chkControlStructuresIndentClosingParenthesis.Enabled = chkControlStructuresClosingParenthesisOnNewLine.Checked;
		}
		showControlStructuresScheme();
	}

	private void chkControlStructuresFirstConditionOnNewLine_CheckedChanged(object eventSender, System.EventArgs eventArgs)
	{
		showControlStructuresScheme();
	}

	private void chkControlStructuresClosingParenthesisOnNewLine_CheckedChanged(object eventSender, System.EventArgs eventArgs)
	{
		// Disabling the indent box leaves its Checked value, which the preview and OK still read.
		chkControlStructuresIndentClosingParenthesis.Enabled = chkControlStructuresClosingParenthesisOnNewLine.Checked;
		showControlStructuresScheme();
	}

	/// <summary>
	/// Only the "start" radio button has a handler. Because both buttons share the form as
	/// container, selecting either one flips this button's Checked, so one handler covers both.
	/// </summary>
	private void optLinesStartWithLogicalOps_CheckedChanged(object eventSender, System.EventArgs eventArgs)
	{
		showControlStructuresScheme();
	}

	private void chkControlStructuresIndentClosingParenthesis_CheckedChanged(object eventSender, System.EventArgs eventArgs)
	{
		showControlStructuresScheme();
	}

	/// <summary>
	/// Each numeric change, including typed values once committed, redraws the preview.
	/// </summary>
	private void numControlStructuresMinimumConditions_ValueChanged(object eventSender, System.EventArgs eventArgs)
	{
		showControlStructuresScheme();
	}

	private void numControlStructuresMinimumLineLength_ValueChanged(object eventSender, System.EventArgs eventArgs)
	{
		showControlStructuresScheme();
	}

	private void chkBreakMethods_CheckedChanged(object eventSender, System.EventArgs eventArgs)
	{
		// Unlike the control-structures handler, this resets no option when breaking is turned on.
		methodsControlsEnabled(chkBreakMethods.Checked);
		if (chkBreakMethods.Checked)
		{
			chkMethodsIndentClosingParenthesis.Enabled = chkMethodsClosingParenthesisOnNewLine.Checked;
		}
		showMethodsScheme();
	}

	private void chkMethodsFirstItemOnNewLine_CheckedChanged(object eventSender, System.EventArgs eventArgs)
	{
		showMethodsScheme();
	}

	private void chkMethodsClosingParenthesisOnNewLine_CheckedChanged(object eventSender, System.EventArgs eventArgs)
	{
		// The same dependency as for control structures: indenting is only enabled while the
		// closing parenthesis goes on a new line.
		chkMethodsIndentClosingParenthesis.Enabled = chkMethodsClosingParenthesisOnNewLine.Checked;
		showMethodsScheme();
	}

	private void chkMethodsIndentClosingParenthesis_CheckedChanged(object eventSender, System.EventArgs eventArgs)
	{
		showMethodsScheme();
	}

	private void numMethodsMinimumItems_ValueChanged(object eventSender, System.EventArgs eventArgs)
	{
		// Both method numerics feed GetMethodPreview, so either one changing redraws the preview.
		showMethodsScheme();
	}

	private void numMethodsMinimumLineLength_ValueChanged(object eventSender, System.EventArgs eventArgs)
	{
		showMethodsScheme();
	}
}
