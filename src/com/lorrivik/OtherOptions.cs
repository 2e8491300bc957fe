/*
 * Exposes brace-layout settings as boolean properties stored in TorbeLio's option store as
 * lower-case "true" or "false", each with its own default. GetBraceSample builds a short preview
 * of an if block from flags given by the caller. ApplyBraceOptions reworks one entry of a line
 * list according to the stored settings. It merges following lines into that entry and overwrites
 * the consumed lines with "ignore". It may step the caller's index back so that a merged line is
 * processed again.
 */
using System;
using System.Collections.Generic;

namespace Com.LorriVik
{
    //------------------------------------------------------------------------------------------------------------------------
    // This class provides general purpose options.
    //------------------------------------------------------------------------------------------------------------------------
    internal static class OtherOptions
    {
        /// <summary>
        /// Every property reads its option on each access, so a value written through a setter
        /// takes effect on the next read; Convert.ToBoolean parses the stored text, and the second
        /// argument is the default used when nothing is stored.
        /// </summary>
        internal static bool NeedsSingleLineChange
        {
            get => Convert.ToBoolean(TorbeLio.GetOptionValue("Place while on same line as closing brace", "true"));
            set => TorbeLio.SetOptionValue("Place while on same line as closing brace", value.ToString().ToLower());
        }
        internal static bool NeedsBlocksIndenting
        {
            get => Convert.ToBoolean(TorbeLio.GetOptionValue("Indent Braces", "false"));
            set => TorbeLio.SetOptionValue("Indent Braces", value.ToString().ToLower());
        }
        internal static bool NeedsOpeningBraceOnStatementLine
        {
            get => Convert.ToBoolean(TorbeLio.GetOptionValue("Opening Braces on Statement Line", "false"));
            set => TorbeLio.SetOptionValue("Opening Braces on Statement Line", value.ToString().ToLower());
        }
        internal static bool NeedsBracesOnSingleStatementBlocks
        {
            get => Convert.ToBoolean(TorbeLio.GetOptionValue("Include Braces on Single Statement Blocks", "true"));
            set => TorbeLio.SetOptionValue("Include Braces on Single Statement Blocks", value.ToString().ToLower());
        }
        internal static bool NeedsElseAndCatchOnClosingBraceLine
        {
            get => Convert.ToBoolean(TorbeLio.GetOptionValue("Place else and catch on same line as closing brace", "false"));
            set => TorbeLio.SetOptionValue("Place else and catch on same line as closing brace", value.ToString().ToLower());
        }

        /// <summary>
        /// The flags are passed in rather than read from the store, so a preview can show settings
        /// that are not yet saved. For example, (false, true, true) gives "if (test) {", a
        /// tab-indented "...", and "} else {", joined by _g1238._g1243.
        /// </summary>
        internal static string GetBraceSample(bool indentBraces, bool openingBraceOnStatementLine, bool elseOnClosingBraceLine)
        {
            if (indentBraces)
            {
                if (openingBraceOnStatementLine)
                    return "if (test) {" + _g1238._g1243 + "\t..." + _g1238._g1243 + "\t}" + (elseOnClosingBraceLine ? " else {" : "");
                else
                    return "if (test)" + _g1238._g1243 + "\t{" + _g1238._g1243 + "\t..." + _g1238._g1243 + "\t}" + (elseOnClosingBraceLine ? " else" : "");
            }
            else
            {
                if (openingBraceOnStatementLine)
                    return "if (test) {" + _g1238._g1243 + "\t..." + _g1238._g1243 + "}" + (elseOnClosingBraceLine ? " else {" : "");
                else
                    return "if (test)" + _g1238._g1243 + "{" + _g1238._g1243 + "\t..." + _g1238._g1243 + "}" + (elseOnClosingBraceLine ? " else" : "");
            }
        }

        /// <summary>
        /// Prefixes _g1328._g1351 only when brace indenting is on and the line is a lone "{" or
        /// passes the _g1228 check against '}'; the entry at index 0 is skipped unless force is
        /// set.
        /// </summary>
        internal static void IndentBraceLine(ref string line, List<string> lines, int index, bool force)
        {
            if (index == 0 && !force)
                return;

            if (OtherOptions.NeedsBlocksIndenting)
            {
                if (line.Trim() == "{" || _g1228.Copyright_LorriVik_g1230(line.TrimStart(), '}'))
                    line = _g1328._g1351 + line;
            }
        }

        internal static void ApplyBraceOptions(ref string line, List<string> lines, ref int index, out bool changed)
        {
            changed = false;

            // When this option is on and _g1888._g1893 is non-zero, a line holding only "}"
            // absorbs the next line if that line passes both the _g1238 check against
            // _g2057._g2237 and the _g1228 check against ';'.
            if (NeedsSingleLineChange)
            {
                if (_g1888._g1893 != 0 && index + 1 < lines.Count && line.Trim() == "}" &&
                        _g1238.Copyright_LorriVik_g1250(lines[index + 1].TrimStart(), _g2057._g2237, false, true) && _g1228._g1231(lines[index + 1].TrimEnd(), ';'))
                {
                    // A trailing '\r' is trimmed so that no carriage return ends up in the middle
                    // of the merged line; the consumed line becomes "ignore".
                    line = line + " " + lines[index + 1].TrimStart().TrimEnd('\r');
                    lines[index + 1] = "ignore";
                }
            }
            else
            {
                _g1238._g1267(ref line, "} " + _g2057._g2237, "}" + _g1238._g1243 + _g1238.Copyright_LorriVik_g1245(line) + _g2057._g2237, false, false, true);
            }

            // If we remove opening braces and/or place closing block keywords on the same line.
            if (!OtherOptions.NeedsOpeningBraceOnStatementLine && !OtherOptions.NeedsElseAndCatchOnClosingBraceLine) 
                return;

            // Blank lines, lines starting with '#' or '[' and lines passing the "//" check are
            // left as they are; the blank test must come first because the later tests read
            // character [0].
            if (line.Trim().Length == 0 || line.TrimStart()[0] == '#' || _g1228._g1232(line.TrimStart(), "//")
                    || line.TrimStart()[0] == '[')
                return;

            // The current line goes through IndentBraceLine with force set, so index 0 is not
            // exempt; then " {" is appended and the lone brace line below is marked "ignore".
            if (OtherOptions.NeedsOpeningBraceOnStatementLine && index + 1 < lines.Count && lines[index + 1].Trim() == "{")
            {
                OtherOptions.IndentBraceLine(ref line, lines, index, true);
                line = line + " {";
                lines[index + 1] = "ignore";
            }

            // A line holding only "}" followed by else, else if, catch or finally takes that
            // keyword line onto its own line.
            if (OtherOptions.NeedsElseAndCatchOnClosingBraceLine && line.TrimStart() == "}" && index + 1 < lines.Count)
            {
                string nextLine = lines[index + 1].Trim();
                if (nextLine == "else" || _g1228._g1232(nextLine, "else if") || nextLine == "catch" ||
                        _g1228._g1232(nextLine, "catch (") || _g1228._g1232(nextLine, "catch(") || nextLine == "finally")
                {
                    // _g844._g866 separates any comment from the keyword line, so the comment can
                    // be put back at the very end after a possible " {".
                    _g844._g866(ref nextLine, out string comment);
                    // The merge is written into the list entry itself, not into the ref line
                    // parameter.
                    lines[index] = lines[index].TrimEnd() + " " + nextLine;
                    lines[index + 1] = "ignore";

                    // If a lone "{" follows the keyword line, it is pulled up too, so three lines
                    // such as "}", "else" and "{" become "} else {".
                    if (OtherOptions.NeedsOpeningBraceOnStatementLine && index + 2 < lines.Count && lines[index + 2].Trim() == "{")
                    {
                        lines[index] = lines[index] + " {";
                        lines[index + 2] = "ignore";
                    }

                    if (comment.Length > 0)
                        lines[index] = lines[index] + " //" + comment;

                    // With the index decremented, a caller that moves forward by one lands on the
                    // merged line again. For example, index 5 becomes 4, and the next pass sees
                    // the merged "} else {".
                    --index; // Reread the previous line.
                    changed = true; // Restrict consecutive multiple changes.
                }
            }
        }
    }
}
