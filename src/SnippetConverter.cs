using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// For internal use only.
/// Used for converting .NET code but not ASP.NET w/ inline code.
/// </summary>
internal static class SnippetConverter
{
	#region Conversion

	/// <summary>
	/// Converts the pasted source box; does nothing while another conversion is running, so
	/// re-entry from the UI cannot start a second pass.
	/// </summary>
	internal static void ConvertSnippet(string fileName, bool showMessages)
	{
		if (App.WorkingInProgressAlert) return;

		#region Check if empty

		// Whitespace-only input counts as empty; with showMessages false it returns silently.
		if (AppUI.MainForm.OriginalFile.Trim().Length == 0)
		{
			if (showMessages)
			{
				AppUI.DisplayMessageBox("Enter some " + App.SourceLanguageName + " code to convert.");
				AppUI.MainForm.FocusSourceCode();
			}
			return;
		}

		#endregion

		#region Check for ASP.NET w/ inline code that must be converted w/ the folder converter

		// A whole-text check first, so the per-line scan below only runs when one of the markers
		// appears somewhere.
		if (Extensions.IndexOfOrdinal(AppUI.MainForm.OriginalFile, "page language") > -1 ||
			Extensions.IndexOfOrdinal(AppUI.MainForm.OriginalFile, "script language") > -1)
		{
			List<string> _lines = new List<string>();
			_lines.AddRange(StringFunctions.SplitLines(AppUI.MainForm.OriginalFile));
			for (int i = 0; i < _lines.Count; i++)
			{
				string _line = _lines[i].Trim();
				// Lines starting with an apostrophe are VB comments, so a marker inside a comment
				// does not block the conversion.
				if (_line.Length != 0 && !Extensions.StartsWithOrdinal(_line, "'"))
				{
					if (StringFunctions.IndexOfInCode(_line, "page language", 0, false, false, false) > -1 ||
						StringFunctions.IndexOfInCode(_line, "script language", 0, false, false, false) > -1)
					{
						if (showMessages)
							AppUI.DisplayMessageBox("Use the '" + App.SourceLanguageName + " source folder' option on the 'Project & Folder Converter' tab for converting ASP.NET script.");
						return;
					}
				}
			}
		}

		#endregion

		// Input is disabled before the try so the finally always re-enables it, even on the early
		// sample returns or an exception.
		if (!AppUI.EnvIsBatchConversion) AppUI.MainForm.SnippetConversionEnabled = false; // There is a Windows form - not command line

		try
		{
			// The syntax tree is shared state; without a reset, names from an earlier conversion
			// would leak into this one.
			ApplicationEvents.Initialize(); // Reset Syntax_Tree when converting separately

			// Once the sample option is stored as true, a later conversion of the sample input shows
			// the sample output without switching sides again; other source text is converted.
			if (AppUI.MainForm.OriginalFile == SpecialText.SampleInput() && Convert.ToBoolean(TorbeLio.GetOptionValue(SpecialText.SampleInput(), "false")))
			{
				AppUI.MainForm.DisplayConvertedCode(SpecialText.SampleOutput());
				return;
			}
			else if (AppUI.MainForm.OriginalFile == SpecialText.SampleInput())
			{
				// Storing the option here makes the sample path above apply to following
				// conversions of the sample input.
				TorbeLio.SetOptionValue(SpecialText.SampleInput(), "true");
				AppUI.MainForm.SwapSides(); // Switch sides
				AppUI.MainForm.DisplayConvertedCode(SpecialText.SampleOutput());
				return;
			}
			else if (AppUI.MainForm.OriginalFile == SpecialText.AlternateSampleInput())
			{
				AppUI.MainForm.DisplayConvertedCode(SpecialText.SampleOutput());
				return;
			}

			string _convertedDotNet = CodeConverter.ConvertCode(AppUI.MainForm.OriginalFile, false, false, fileName);

			// An empty result clears the output box instead of displaying nothing over stale text.
			if (_convertedDotNet.Length > 0)
			{
				// Handle HTML conditional comment usage.
				if (HtmlConverter.ConditionalCommentToggle.Length > 0)
					_convertedDotNet = ConvertToggleForOpeningAndClosingHtmlConditionalComment(_convertedDotNet);

				// Display converted code
				AppUI.MainForm.DisplayConvertedCode(_convertedDotNet);
			}
			else
			{
				AppUI.MainForm.NewFile = "";
			}
		}
		finally
		{
			if (!AppUI.EnvIsBatchConversion)
				AppUI.MainForm.SnippetConversionEnabled = true; // There is a Windows form - not command line
		}
	}

	#endregion

	#region Helper Method - ConvertProjectGroup

	/// <summary>
	/// Converts each source/target folder pair of the named group in order, stopping at the first
	/// cancel.
	/// </summary>
	internal static void ConvertProjectGroup(string groupName, // Name of project group in settings file
	List<string> filters, List<string> exclusions)
	{
		List<KeyValuePair<string, string>> _projectNames = TorbeLio.GroupProjects(groupName);

		// Null means the group lookup failed and has already reported it; an empty list is a
		// separate case reported below.
		if (_projectNames == null)
			return; // Error message already produced

		int _count = _projectNames.Count;

		if (_count == 0)
		{
			AppUI.DisplayToMessageBoxOrConsole("The project group " + groupName + " has no projects.");
			return;
		}

		for (int i = 0; i < _count; i++)
		{
			string _sourceFolder, _targetFolder;

			KeyValuePair<string, string> _namesPair = _projectNames[i];

			_sourceFolder = _namesPair.Key;

			_targetFolder = _projectNames[i].Value;

			// The folder converter reads its folders from the form, so they must be set before
			// each call.
			AppUI.MainForm.ProjectSource = _sourceFolder;
			AppUI.MainForm.TargetFolder = _targetFolder;

			ConversionCommands.ConvertProject(filters, exclusions, true);

			// Cancel is checked only between projects, so the project in progress finishes first.
			if (App.CancelRequested) // The cancel button was pressed
			{
				AppUI.DisplayMessageBox("The group conversion was cancelled.");
				return;
			}
		}

		// In command-line mode the process exits after the last project, so nothing after this
		// runs.
		if (AppUI.EnvIsBatchConversion)
		{
			Console.WriteLine(StatusList.StatusMessageComplete);
			AppUI.ExitApplication();
		}
		else
			AppUI.DisplayToMessageBoxOrConsole("The conversion of the project group " + groupName + " is complete.");
	}

	#endregion

	#region ConvertToggleForOpeningAndClosingHtmlConditionalComment

	/// <summary>
	/// Reconverts the code found between a commented opening toggle and its closing toggle
	/// and writes it back as commented code between the toggles.
	/// </summary>
	internal static string ConvertToggleForOpeningAndClosingHtmlConditionalComment(string code)
	{
		string _anHtmlCommentToggle = HtmlConverter.ConditionalCommentToggle;
		if (_anHtmlCommentToggle.Length == 0) return code;

		StringBuilder _result = new StringBuilder();
		// Both toggles are built as tags, e.g. a toggle "x" gives "<x>" and "</x>".
		string _toggleButConverted = "<" + _anHtmlCommentToggle + ">";
		string _toggleButConvertedClosing = "</" + _anHtmlCommentToggle + ">";
		string[] _linesArray = StringFunctions.SplitLines(code);
		int _length = _linesArray.Length;

		for (int i = 0; i < _length; i++)
		{
			// Lines are compared without a trailing carriage return so "ignore" markers and
			// toggles match on CRLF text.
			string _line = _linesArray[i].TrimEnd('\r');
			// Lines already consumed by an earlier toggle block are overwritten with this marker
			// and dropped from the output.
			if (_line == "ignore") continue;

			if (_line.Trim().Length > 0 && Extensions.StartsWithOrdinal(_line.TrimStart(), "//"))
			{
				int _indexOfToggle = StringFunctions.IndexOfInCode(_line, _toggleButConverted, 0,
					false, true, false);

				if (_indexOfToggle > -1)
				{
					bool _hasTextAfterOpeningToggle = false;
					bool _hasClosingToggle = false;
					string _remainingLine = "";

					// Collects the commented lines from the opening toggle up to the first line
					// holding the closing toggle; uncommented lines in between are marked ignored
					// but not collected.
					for (int j = i; j < _length; j++)
					{
						if (j == i
							|| (_linesArray[j].Trim().Length > 0
								&& Extensions.StartsWithOrdinal(_linesArray[j].TrimStart(), "//")))
						{
							// The text after the first "//" is treated as code; this is what is
							// stripped from every continuation line.
							int _indexOfBeginningOfCommentMarks = Extensions.IndexOfOrdinal(_linesArray[j], "//");

							// find the 1st closing toggle, if any

							int _indexOfClosingToggle = StringFunctions.IndexOfInCode(_linesArray[j], _toggleButConvertedClosing,
								0, false, true, false);

							if (_indexOfClosingToggle > -1)
							{
								if (j == i)
								{
									// opening tags and closing tag on the 1st line
									// ignore the opening tag
									_hasClosingToggle = true;
									// Cut at the closing toggle first, then skip past the opening
									// tag, so the indexes stay valid for a single-line block.
									_remainingLine = _linesArray[j].Substring(0, _indexOfClosingToggle).Substring(_indexOfToggle + _toggleButConverted.Length);
									if (_remainingLine.Trim().Length > 0)
										_hasTextAfterOpeningToggle = true;
								}
								else
								{
									string _text = _linesArray[j].Substring(0,
										_indexOfClosingToggle).Substring(_indexOfBeginningOfCommentMarks + "//".Length);
									if (_text.Trim().Length > 0)
									{
										_hasClosingToggle = true;
										_remainingLine += _text;
									}
									else
										_remainingLine += _text;
								}
								// The closing line is consumed here because the break skips the
								// marking at the end of the loop.
								_linesArray[j] = "ignore";
								break;
							}
							else // just remaining code following an opening toggle
							{
								if (j == i)
								{
									_remainingLine = _linesArray[j].Substring(_indexOfToggle + _toggleButConverted.Length);
									if (_remainingLine.Trim().Length > 0)
										_hasTextAfterOpeningToggle = true;
								}
								else
									_remainingLine += _linesArray[j].Substring(_indexOfBeginningOfCommentMarks + "//".Length);
							}
						}

						_linesArray[j] = "ignore";
					}

					// The remainder is converted on its own, so the tree must not keep names from
					// the main conversion.
					ApplicationEvents.Initialize(); // Reset Syntax_Tree

					// Convert the remaining converted code
					string _convertedRemainder = CodeConverter.ConvertCode(_remainingLine,
						false, false, "");

					// If the remainder converts to nothing, the whole block, toggles included, is
					// dropped from the output.
					if (_convertedRemainder.Length > 0)
					{
						if (_result.Length > 0)
							_result.Append(StringFunctions.NewLine);
						_result.Append("//" + _toggleButConverted);
						string[] _convertedArray = StringFunctions.SplitLines(_convertedRemainder);

						for (int k = 0; k < _convertedArray.Length; k++)
						{
							// When code followed the opening toggle on its line, the first
							// converted line stays on that line; otherwise it starts a new
							// commented line.
							if (k > 0 || !_hasTextAfterOpeningToggle)
								_result.Append(StringFunctions.NewLine + "//");
							_result.Append(_convertedArray[k].TrimEnd('\r'));
						}

						// The closing toggle goes inline only when the closing line carried code,
						// matching the source layout.
						if (_hasClosingToggle)
							_result.Append(_toggleButConvertedClosing);
						else
							_result.Append(StringFunctions.NewLine + "//" + _toggleButConvertedClosing);
					}
					continue;
				}
			}

			// The first output line has no leading newline, so a consumed block at the start still
			// leaves no blank line.
			if (i == 0) _result.Append(_line);
			else _result.Append(StringFunctions.NewLine + _line);
		}
		return _result.ToString();
	}

	#endregion

}
