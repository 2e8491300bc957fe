/*
 * Emulates VB 'On Error GoTo label' in one method by wrapping its body in a try and turning the
 * first handler label into a catch. BeginMethod must run first: it clears the static state, scans
 * the method and, if a handler exists, inserts a Try line. It also inserts an ActiveErrorHandler
 * declaration when the scan calls for it. ConvertOnErrorStatement then rewrites each On Error
 * line, IndentStatement indents body lines while active, and ConvertLabel closes the try at the
 * first recorded label. Because the state is static, only one method can be converted at a time.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal static class OnErrorConverter
{
	#region Functions
	internal static void BeginMethod(List<string> lines, int startIndex, ref int insertIndex, string indent, bool simpleEndDetection)
	{
		handlerLabels.Clear();
		handlerReached = false;

		methodIndentation = indent;
		useSimpleEndDetection = simpleEndDetection;
		isActive = ScanMethod(lines, startIndex, out usesHandlerVariable);

		if (isActive)
		{
			if (usesHandlerVariable)
			{ //Emulate On Error GoTo Label (reusing exist Block struct and syntax):
				string declaration = methodIndentation + Keywords.Dim + " ActiveErrorHandler " + Keywords.As + " string";
				// insertIndex advances past each inserted line and returns pointing at the Try
				// line.
				insertIndex = insertIndex + 1;
				lines.Insert(insertIndex, declaration);
				insertIndex = insertIndex + 1;
				lines.Insert(insertIndex, "");
			}
			insertIndex = insertIndex + 1;
			lines.Insert(insertIndex, methodIndentation + Keywords.Try);

			if (insertIndex + 1 < lines.Count && lines[insertIndex + 1].Trim().Length == 0)
			{
				lines[insertIndex + 1] = "ignore";
			}
		}
	}

	internal static void Reset()
	{
		isActive = false;
		handlerReached = false;
		handlerLabels.Clear();
	}

	internal static void ConvertOnErrorStatement(ref string line)
	{
		if (isActive)
		{
			// The last word is the target. '0' clears the handler, by assigning null or commenting
			// the line out. Any other word is recorded as a label and stored in
			// ActiveErrorHandler; without that variable, the line is blanked.
			string label = TextUtilities.LastWord(line.Substring(0, line.Length));

			if (label == "0")
			{
				if (usesHandlerVariable)
				{
					line = TextUtilities.LeadingWhitespace(line) + "ActiveErrorHandler = null;";
				}
				else
				{
					line = ExpressionExtraction.CommentOutLine(line);
				}
			}
			else if (label.Length > 0)
			{
				if (usesHandlerVariable)
				{
					line = TextUtilities.LeadingWhitespace(line) + "ActiveErrorHandler = \"" + label + "\";";
				}
				else
				{
					line = "";
				}

				if (!handlerLabels.Contains(label))
				{
					handlerLabels.Add(label);
				}
			}
		}
	}

	internal static bool IsActive
	{
		get
		{
			return isActive;
		}
	}

	internal static string Indentation
	{
		get
		{
			return methodIndentation;
		}
	}

	internal static void ConvertLabel(StringBuilder output, string label, out bool handled)
	{
		if (isActive && !handlerReached && handlerLabels.Contains(label))
		{
			handlerReached = true;
			// Closes the try and opens a catch. With the variable, the catch switches on
			// ActiveErrorHandler, jumps to the matching label and rethrows on any other value;
			// otherwise it jumps straight to this label. Java output uses 'break label' instead of
			// goto.
			output.Append(TextUtilities.NewLine + methodIndentation + "}" + TextUtilities.NewLine + methodIndentation + Keywords.Catch + TextUtilities.NewLine + methodIndentation + "{");

			if (usesHandlerVariable)
			{ //Emulate On Error GoTo Label (reusing exist Block struct and syntax):
				output.Append(TextUtilities.NewLine + methodIndentation + Formatting.Indent + Keywords.Switch + " (ActiveErrorHandler)" + TextUtilities.NewLine + methodIndentation + Formatting.Indent + "{");
				for (int index = 0; index < handlerLabels.Count; index++)
				{
					output.Append(TextUtilities.NewLine + methodIndentation + Formatting.Indent + Formatting.Indent + Keywords.Case + " \"" + handlerLabels[index] + "\":");
					if (LanguageConverter.TargetLanguage == OutputLanguage.JavaCode)
					{
						output.Append(TextUtilities.NewLine + methodIndentation + Formatting.Indent + Formatting.Indent + Formatting.Indent + "break " + handlerLabels[index] + ";");
					}
					else
					{
						output.Append(TextUtilities.NewLine + methodIndentation + Formatting.Indent + Formatting.Indent + Formatting.Indent + "goto " + handlerLabels[index] + ";");
					}
				}
				output.Append(TextUtilities.NewLine + methodIndentation + Formatting.Indent + Formatting.Indent + Keywords.Default + ":");
				output.Append(TextUtilities.NewLine + methodIndentation + Formatting.Indent + Formatting.Indent + Formatting.Indent + "throw;");
				output.Append(TextUtilities.NewLine + methodIndentation + Formatting.Indent + "}");
			}
			else if (LanguageConverter.TargetLanguage == OutputLanguage.JavaCode)
			{
				output.Append(TextUtilities.NewLine + methodIndentation + Formatting.Indent + "break " + label + ";");
			}
			else
			{
				output.Append(TextUtilities.NewLine + methodIndentation + Formatting.Indent + "goto " + label + ";");
			}

			output.Append(TextUtilities.NewLine + methodIndentation + "}");
			isActive = false;
		}
		// handled stays true on every later call until BeginMethod or Reset clears handlerReached.
		handled = handlerReached;
	}

	internal static void IndentStatement(ref string line)
	{
		if (IsActive && Indentation.Length > 0)
		{
			string trimmed = line.Trim();
			// Try, the handler declaration, End Sub/Function and unmatched block ends stay at
			// method level.
			if (trimmed.Length > 0 && !TextUtilities.EqualsText(trimmed, Keywords.Try) && !TextUtilities.StartsWithText(trimmed, Keywords.Dim + " ActiveErrorHandler ") && !TextUtilities.StartsWithText(trimmed, Keywords.EndSub) && !TextUtilities.StartsWithText(trimmed, Keywords.EndFunction) && !MethodBlocks.IsUnmatchedBlockEnd(trimmed, false))
			{
				line = Formatting.Indent + line;
			}
		}
	}
	#endregion
	#region Utility Functions
	/// <summary>
	/// Collects distinct On Error GoTo targets until the method ends, found by end text or by block
	/// tracking. A known 'label:' seen while methodDepth &gt; 0, inside a nested method, returns
	/// false, so no emulation happens.
	/// </summary>
	private static bool ScanMethod(List<string> lines, int startIndex, out bool needsHandlerVariable)
	{
		needsHandlerVariable = false;
		List<string> labels = new List<string>();
		int methodDepth = 0;
		bool hasHandler = false;
		bool resetsHandler = false;
		Stack<string> blocks = null;

		int index;
		for (index = startIndex; index < lines.Count; index++)
		{
			string current = lines[index].Trim();
			if (current.Length == 0 || CharSearch.StartsWithOrdinal(current, LanguageConverter.CommentMarker))
			{
				continue;
			}

			string comment;
			ExpressionExtraction.SplitOffComment(ref current, out comment);

			if (useSimpleEndDetection)
			{
				if (TextUtilities.StartsWithText(current, Keywords.EndFunction, false, false) || TextUtilities.StartsWithText(current, Keywords.EndSub, false, false))
				{ //Unmatched End Function / Sub
					break;
				}
				else if (TextUtilities.StartsWithText(current, Keywords.LambdaEnd, false, false))
				{
					break;
				}
			}
			else if (MethodBlocks.IsUnmatchedBlockEnd(current, blocks != null))
			{ //Unmatched End Function / Sub
				break;
			}

			bool isBlockEnd;
			MethodBlocks.TrackBlock(current, ref blocks, out isBlockEnd);

			if (MethodBlocks.IsMethodEnd(current))
			{ //End Function / Sub
				if (methodDepth > 0)
				{
					methodDepth--;
				}
			}
			else if (MethodBlocks.IsMethodStart(current, false))
			{ //Start Function / Sub
				methodDepth++;
			}

			if (TextUtilities.StartsWithText(current, "ON ERROR GOTO"))
			{
				string handlerLabel = TextUtilities.LastWord(current.Substring(0, current.Length));
				if (handlerLabel == "0")
				{
					resetsHandler = true;
				}
				else if (handlerLabel.Length > 0 && !labels.Contains(handlerLabel))
				{
					labels.Add(handlerLabel);
					hasHandler = true;
				}
			}
			else if (CharSearch.IndexOfChar(current, ':') > -1)
			{
				foreach (string knownLabel in labels)
				{
					if (TextUtilities.StartsWithText(current, knownLabel + ":") && methodDepth > 0)
					{
						return false;
					}
				}
			}
		}

		// True for several labels, or one label plus a GoTo 0 reset: 'GoTo Fail' then 'GoTo 0'
		// gives true.
		needsHandlerVariable = labels.Count > 1 || resetsHandler && labels.Count > 0;

		return hasHandler;
	}
	#endregion

	#region Data
	private static bool isActive;
	private static bool handlerReached;
	private static bool usesHandlerVariable;
	private static bool useSimpleEndDetection;
	private static string methodIndentation = "";
	private static List<string> handlerLabels = new List<string>();
	#endregion
}
