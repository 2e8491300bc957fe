/*
 * Turns On Error GoTo handling in one procedure into a try/catch block, keeping its per-procedure
 * state in static fields shared by all methods. BeginErrorHandling must run first: it scans ahead
 * to decide whether handling is active and whether an ActiveErrorHandler string variable is
 * needed, then inserts that declaration and the Try line. While handling is active,
 * ConvertOnErrorGoto rewrites each On Error statement and records its label, and IndentTryBodyLine
 * shifts body lines one level. AppendCatchBlock, called with a recorded label, closes the try and
 * writes a catch that jumps to the label or labels, after which handling is inactive. Reset clears
 * the state without scanning.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Linq;

    internal static class OnErrorGotoConverter
    {
        /// <summary>
        /// Set only by BeginErrorHandling and cleared by Reset or once the catch is written;
        /// ConvertOnErrorGoto, AppendCatchBlock and IndentTryBodyLine do nothing while it is false.
        /// </summary>
        private static bool _isActive;
        private static bool _handlerEmitted;
        /// <summary>
        /// Decides how On Error statements are rewritten and whether the catch switches on
        /// ActiveErrorHandler or jumps straight to one label. Reset leaves this flag and _indent
        /// unchanged.
        /// </summary>
        private static bool _needsHandlerVariable;
        private static string _indent = "";
        /// <summary>
        /// Holds labels in the order ConvertOnErrorGoto first sees them, with no duplicates; the
        /// switch cases follow that order.
        /// </summary>
        private static List<string> _labels = new List<string>();
        private static bool _stopAtProcedureKeywords;

        internal static void BeginErrorHandling(List<string> lines, int startIndex, ref int insertIndex, string indent, bool stopAtProcedureKeywords)
        {
            _labels.Clear();
            _handlerEmitted = false;
            _indent = indent;

            // Must be stored before the scan, because HasErrorHandlerLabels reads this field to
            // choose where to stop.
            _stopAtProcedureKeywords = stopAtProcedureKeywords;

            _isActive = HasErrorHandlerLabels(lines, startIndex, out _needsHandlerVariable);

            if (_isActive)
            {
                if (_needsHandlerVariable)
                {
                    string str2 = _indent + Keywords.Dim + " ActiveErrorHandler " + Keywords.As + " string";
                    // insertIndex is pre-incremented, so each new line goes directly after the
                    // previous one and insertIndex ends on the inserted Try line.
                    lines.Insert(++insertIndex, str2);
                    lines.Insert(++insertIndex, "");
                }
                lines.Insert(++insertIndex, _indent + Keywords.Try);

                if (insertIndex + 1 < lines.Count && lines[insertIndex + 1].Trim().Length == 0)
                    lines[insertIndex + 1] = "ignore";
            }
        }

        internal static void Reset()
        {
            _isActive = false;
            _handlerEmitted = false;
            _labels.Clear();
        }

        internal static void ConvertOnErrorGoto(ref string line)
        {
            if (_isActive)
            {
                // LastIdentifier takes the statement's last identifier, which is the label or 0;
                // if none is found, the line stays unchanged.
                string trimmed = line.Substring(0, line.Length);
                string numstr = StringFunctions.LastIdentifier(trimmed);
                // "On Error GoTo 0" clears the variable, or the statement is rewritten by
                // GlobalMembers.CommentOut when there is no variable.
                if (numstr == "0")
                {
                    if (_needsHandlerVariable)
                        line = StringFunctions.GetLeadingWhitespace(line) + "ActiveErrorHandler = null;";
                    else
                        line = GlobalMembers.CommentOut(line);
                }
                else if (numstr.Length > 0)
                {
                    // With a variable, 'On Error GoTo Fail' becomes 'ActiveErrorHandler =
                    // "Fail";'. Without one the line is emptied, and the catch jumps straight to
                    // the label.
                    if (_needsHandlerVariable)
                        line = StringFunctions.GetLeadingWhitespace(line) + "ActiveErrorHandler = \"" + numstr + "\";";
                    else
                        line = "";
                    // Every label set here gets one case in the catch block.
                    if (!_labels.Contains(numstr))
                        _labels.Add(numstr);
                }
            }
        }

        internal static bool IsActive
        {
            get
            {
                return _isActive;
            }
        }

        internal static string Indent
        {
            get
            {
                return _indent;
            }
        }

        internal static void AppendCatchBlock(StringBuilder output, string label, out bool handled)
        {
            // The catch is written at most once per BeginErrorHandling, and only for a label that
            // ConvertOnErrorGoto recorded; any other label leaves the output unchanged.
            if (_isActive && !_handlerEmitted && _labels.Contains(label))
            {
                _handlerEmitted = true;
                output.Append(StringFunctions.NewLine + _indent + "}" + StringFunctions.NewLine + _indent + Keywords.Catch + StringFunctions.NewLine + _indent + "{");
                if (_needsHandlerVariable)
                {
                    output.Append(StringFunctions.NewLine + _indent + SharedHelpers.Indent + Keywords.Switch + " (ActiveErrorHandler)" + StringFunctions.NewLine + _indent + SharedHelpers.Indent + "{");
                    // Example: labels Fail and Retry give 'case "Fail": goto Fail;' and 'case
                    // "Retry": goto Retry;' (Java uses 'break label;'), and any other value
                    // rethrows from the default case.
                    for (int index = 0; index < _labels.Count; ++index)
                    {
                        output.Append(StringFunctions.NewLine + _indent + SharedHelpers.Indent + SharedHelpers.Indent + Keywords.Case + " \"" + _labels[index] + "\":");
                        if (App.TargetLanguage == CodeLanguage.JavaCode)
                            output.Append(StringFunctions.NewLine + _indent + SharedHelpers.Indent + SharedHelpers.Indent + SharedHelpers.Indent + "break " + _labels[index] + ";");
                        else
                            output.Append(StringFunctions.NewLine + _indent + SharedHelpers.Indent + SharedHelpers.Indent + SharedHelpers.Indent + "goto " + _labels[index] + ";");
                    }
                    output.Append(StringFunctions.NewLine + _indent + SharedHelpers.Indent + SharedHelpers.Indent + Keywords.Default + ":");
                    output.Append(StringFunctions.NewLine + _indent + SharedHelpers.Indent + SharedHelpers.Indent + SharedHelpers.Indent + "throw;");
                    output.Append(StringFunctions.NewLine + _indent + SharedHelpers.Indent + "}");
                }
                else if (App.TargetLanguage == CodeLanguage.JavaCode)
                    output.Append(StringFunctions.NewLine + _indent + SharedHelpers.Indent + "break " + label + ";");
                else
                    output.Append(StringFunctions.NewLine + _indent + SharedHelpers.Indent + "goto " + label + ";");
                // Clearing _isActive ends conversion and indentation for this procedure, while
                // _handlerEmitted stays set.
                output.Append(StringFunctions.NewLine + _indent + "}");
                _isActive = false;
            }
            // handled reports whether a catch has been written since the last BeginErrorHandling
            // or Reset, so it stays true on later calls too.
            handled = _handlerEmitted;
        }

        internal static void IndentTryBodyLine(ref string line)
        {
            // Body lines get one extra SharedHelpers.Indent while handling is active. Blank lines,
            // the Try line, the ActiveErrorHandler declaration, End Get and End Set lines and
            // method ends are not indented.
            if (IsActive && Indent.Length > 0)
            {
                string str = line.Trim();
                if (str.Length > 0 && !StringFunctions.EqualsIgnoreCase(str, Keywords.Try) && !StringFunctions.StartsWithWord(str, Keywords.Dim + " ActiveErrorHandler ") && !StringFunctions.StartsWithWord(str, Keywords.EndSet) && !StringFunctions.StartsWithWord(str, Keywords.EndGet) && !CSharpMethods.IsMethodEnd(str, false))
                    line = SharedHelpers.Indent + line;
            }
        }

        /// <summary>
        /// Scans forward from startIndex to the end of the current procedure. Returns true when at
        /// least one On Error GoTo label other than 0 is found, and returns false early if a known
        /// label is defined inside a nested block.
        /// </summary>
        private static bool HasErrorHandlerLabels(List<string> lines, int startIndex, out bool needsHandlerVariable)
        {
            needsHandlerVariable = false;
            List<string> labels = new List<string>();

            int depth = 0;
            bool resetsHandler = false;
            bool hasLabels = false;
            Stack<string> stack = null;
            for (int i = startIndex; i < lines.Count; i++)
            {
                string str = lines[i].Trim();
                // Blank and comment-only lines are skipped, and a trailing comment is split off so
                // it cannot affect the keyword and label checks.
                if (str.Length == 0 || Extensions.StartsWithOrdinal(str, CommonConverter.CS_COMMENT))
                    continue;

                string comment;
                GlobalMembers.SplitTrailingComment(ref str, out comment);

                // Inside property accessors the scan stops at End Get, End Set or End Property;
                // otherwise it stops at a method end, judged with the frame stack that
                // TrackMethodFrames maintains.
                if (_stopAtProcedureKeywords)
                {
                    if (StringFunctions.StartsWithWord(str, Keywords.EndGet, false, false) || StringFunctions.StartsWithWord(str, Keywords.EndSet, false, false))
                    {
                        break;
                    }
                    else if (StringFunctions.StartsWithWord(str, Keywords.EndProperty, false, false))
                    {
                        break;
                    }
                }
                else if (CSharpMethods.IsMethodEnd(str, stack != null))
                    break;

                bool ignored;
                CSharpMethods.TrackMethodFrames(str, ref stack, out ignored);

                // depth counts open blocks and never drops below zero, so depth 0 means the
                // procedure's outer level.
                if (CSharpMethods.IsBlockEnd(str))
                {
                    if (depth > 0)
                        depth--;
                }
                else if (CSharpMethods.IsBlockStart(str, false))
                {
                    depth++;
                }

                if (StringFunctions.StartsWithWord(str, "ON ERROR GOTO"))
                {
                    string numstr = StringFunctions.LastIdentifier(str.Substring(0, str.Length));
                    if (numstr == "0")
                    {
                        resetsHandler = true;
                    }
                    else if (numstr.Length > 0 && !labels.Contains(numstr))
                    {
                        labels.Add(numstr);
                        hasLabels = true;
                    }
                }
                else if (str.IndexOf(':') > -1)
                {
                    // Only labels already seen in an earlier On Error GoTo are checked here; such
                    // a label defined at depth > 0 makes the method return false.
                    foreach (string lbl in labels)
                    {
                        if (StringFunctions.StartsWithWord(str, lbl + ":") && depth > 0)
                            return false;
                    }
                }
            }
            // Example: one label and no 'On Error GoTo 0' gives false, so the catch jumps to that
            // label directly; two labels, or one label plus a reset, gives true. On the early
            // false return it also stays false.
            needsHandlerVariable = (labels.Count > 1 || (resetsHandler && labels.Count > 0));
            return hasLabels;
        }
    }

