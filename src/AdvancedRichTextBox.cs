/// <summary>
/// Colors source text in a RichTextBox by walking it line by line and applying colors to selected
/// character ranges: block and line comments green, keywords blue, and string literals dark red.
/// The work is done on a string copy of the control's text so that string offsets map to control
/// positions. Each line is located by `index`, the position of the newline before it (-1 for the
/// first line), so column c of a line lies at index + 1 + c. FindQuotes takes that position and
/// `newindex` by reference and may move them forward when a literal runs across lines, so the main
/// loop resumes after the literal. Redrawing of the control is locked for the whole pass.
/// </summary>
internal static class AdvancedRichTextBox
{
   [System.Runtime.InteropServices.DllImport("user32.dll")]
   private static extern int LockWindowUpdate(int hWnd);

   internal static void UpdateText(System.Windows.Forms.RichTextBox rtb, string _fileText, System.Collections.Generic.HashSet<string> hidden, System.Collections.Generic.List<string> Keywords, string codeCommentMarker, bool isCSharpType)
   {
      // Suspends painting of the window so the many select-and-color steps below do not each cause
      // a redraw.
      LockWindowUpdate(rtb.Handle.ToInt32());

      rtb.Clear();

      rtb.Text = _fileText + StringFunctions.NewLine;

      // The text is read back from the control instead of kept from the argument, because the
      // control can store line breaks differently from the input, and every offset found in this
      // string must match a character position in the control. Because of the newline added above,
      // the last line also ends in '\n'.
      _fileText = rtb.Text;

      try
      {
         bool VisualBasic = (App.SourceLanguage == CodeLanguage.VBCode);
         bool CSorVB = (App.TargetLanguage == CodeLanguage.CSharpCode || App.TargetLanguage == CodeLanguage.VBCode);
         bool isJavaType = (App.TargetLanguage == CodeLanguage.JavaCode || App.SourceLanguage == CodeLanguage.JavaCode);
         bool isCPlusType = (App.TargetLanguage == CodeLanguage.CPlusCode);

         // For C#-style text, each backslash-escaped quote for which
         // StringFunctions.IsInsideLiteral returns true is overwritten with two asterisks in the
         // working copy only. The length stays the same, so offsets still line up, and the quote
         // scan no longer takes it for the end of a string.
         if (isCSharpType)
         {
            int pos = -1;
            while ((pos = _fileText.IndexOf("\\\"", pos + 1)) > -1)
            {
               if (StringFunctions.IsInsideLiteral(_fileText, pos + 1)) //escaped quote only.
               {
                  StringFunctions.ReplaceAt(ref _fileText, pos, 2, "**");
               }
            }
         }

         bool blockCommentFound = false;
         int index = -1;
         string line;
         do
         {
            // Each pass takes the text between the newline at `index` and the next one at
            // `newindex`. The piece after the last newline is taken when no further newline
            // exists.
            int newindex = _fileText.IndexOf('\n', index + 1);
            if (newindex == -1)
               line = _fileText.Substring(index + 1);
            else
               line = _fileText.Substring(index + 1, newindex - index - 1);

            if (line.Length > 0)
            {
               int blockCommentSubOffset = -1;
               bool hasBlockCommentNoContent = false;
               if (isCSharpType && !blockCommentFound && !VisualBasic)
               {
                  blockCommentSubOffset = StringFunctions.IndexOfUnqualifiedWord(line, "/*", 0, false, true);
                  blockCommentFound = (blockCommentSubOffset > -1) && ((blockCommentSubOffset - 1 <= -1) || line[blockCommentSubOffset - 1] != '/');

                  if (blockCommentFound)
                  {
                     hasBlockCommentNoContent = line.TrimStart().StartsWith("/*");
                  }
               }

               // A line that opens with a block comment is not treated as a hidden line, even if
               // it also starts with the comment marker.
               bool IsHiddenLine = (!hasBlockCommentNoContent && line.TrimStart().StartsWith(codeCommentMarker));

               if (blockCommentFound || IsHiddenLine)
               {
                  int blockCommentEndIndex;
                  if (blockCommentFound)
                  {
                     if (!hasBlockCommentNoContent && blockCommentSubOffset > -1)
                     {
                        FindKeywordsAndHidden(hidden, rtb, line, codeCommentMarker, isCSharpType, index, Keywords);
                        FindQuotes(rtb, _fileText, ref line, blockCommentSubOffset, isCSharpType, CSorVB, isJavaType, isCPlusType, ref index, ref newindex);
                     }
                     blockCommentEndIndex = line.IndexOf("*/");
                     if (blockCommentEndIndex > -1)
                     {
                        if (blockCommentEndIndex + 2 < line.Length)
                        {
                           if (line.Substring(blockCommentEndIndex + 2).TrimStart().StartsWith("/*")) //look for multiple block comments in line.
                              blockCommentEndIndex = line.IndexOf("*/", blockCommentEndIndex + 2); //if so use end of the next block comment in line for edit end.
                        }
                     }
                  }
                  else
                  {
                     blockCommentEndIndex = -1;
                  }

                  if (IsHiddenLine || hasBlockCommentNoContent)
                  {
                     if (blockCommentEndIndex == -1)
                     {
                        rtb.Select(index + 1, line.Length);
                     }
                     else
                     {
                        rtb.Select(index + 1, blockCommentEndIndex + "*/".Length);
                     }
                  }
                  else if (blockCommentFound)
                  {
                     if (blockCommentEndIndex == -1)
                     {
                        rtb.Select(index + 1 + blockCommentSubOffset, line.Length - blockCommentSubOffset);
                     }
                     else
                     {
                        rtb.Select(index + 1 + blockCommentSubOffset, blockCommentEndIndex + "*/".Length - blockCommentSubOffset);
                     }
                  }

                  rtb.SelectionColor = System.Drawing.Color.Green;
                  if (blockCommentFound && blockCommentEndIndex > -1)
                  {
                     blockCommentFound = false;
                  }
               }
               else
               {
                  // For a plain line, keywords are colored first, then a trailing line comment
                  // from its marker to the end of the line, then string literals that begin before
                  // that comment.
                  FindKeywordsAndHidden(hidden, rtb, line, codeCommentMarker, isCSharpType, index, Keywords);

                  int commentstart = StringFunctions.IndexOfUnqualifiedWord(line, codeCommentMarker, 0, true, true);
                  if (commentstart > -1)
                  {
                     rtb.Select(commentstart + index + 1, line.Length - commentstart);
                     rtb.SelectionColor = System.Drawing.Color.Green;
                  }

                  // FindQuotes can advance index and newindex past a multi-line literal, so the
                  // assignment below moves on from the literal's last line.
                  FindQuotes(rtb, _fileText, ref line, commentstart, isCSharpType, CSorVB, isJavaType, isCPlusType, ref index, ref newindex);
               }
            }
            // The loop stops at the end of the text, or once the newline position passes 100000,
            // leaving any later text uncolored.
            index = newindex;
         }
         while (index <= 100000 && index > -1);
         // Collapses the selection to the start so that no colored range is left selected.
         rtb.Select(0, 0);
      }
      finally
      {
         // Runs even when coloring throws, so the window is never left unable to repaint.
         LockWindowUpdate(0);
      }
   }

   /// <summary>
   /// Colors string literals in one line dark red, scanning quotes from left to right and stopping
   /// at commentstart unless it is -1. For Java or C++, a literal ends at the next quote. Otherwise
   /// the search for the close skips doubled quotes when the target is C# or VB. An unclosed
   /// literal is followed over the next lines of _fileText, which moves the caller's index and
   /// newIndex and replaces line with the line where the literal ends.
   /// </summary>
   private static void FindQuotes(System.Windows.Forms.RichTextBox rtb, string _fileText, ref string line, int commentstart, bool IsCsharp, bool IsCSorVB, bool IsJava, bool IsCPlus, ref int index, ref int newIndex)
   {
      int quote = -1;
      while (quote < line.Length - 1)
      {
         quote = line.IndexOf("\"", quote + 1);
         if (quote == -1 || (commentstart > -1 && quote >= commentstart))
            break;

         // A quote between two apostrophes, as in the C# character literal '"', does not start a
         // string.
         if (!IsCsharp || quote <= 0 || quote + 1 >= line.Length || line[quote - 1] != '\'' || line[quote + 1] != '\'')
         {
            int endOfQuotesIndex = -1;

            if (IsJava || IsCPlus)
            {
               endOfQuotesIndex = line.IndexOf("\"", quote + 1);
            }
            else
            {
               bool multipleLines = false; int newstart = quote;
               while (true)
               {
                  newstart = line.IndexOf("\"", newstart + 1);
                  // With no close on this line, the rest of the line is colored, then each
                  // following line is colored whole until one holds a quote, which is colored
                  // through that quote. Doubled quotes on those lines are masked first so they
                  // cannot end the literal.
                  if (newstart == -1)
                  {
                     multipleLines = true;
                     rtb.Select(quote + index + 1, line.Length - quote);
                     rtb.SelectionColor = System.Drawing.Color.DarkRed;
                     do
                     {
                        index = newIndex;
                        newIndex = _fileText.IndexOf('\n', index + 1);
                        if (newIndex == -1)
                           line = _fileText.Substring(index + 1);
                        else
                           line = _fileText.Substring(index + 1, newIndex - index - 1);

                        line = line.Replace("\"\"", "**");

                        newstart = line.IndexOf("\"", 0);
                        if (newstart > -1)
                        {
                           rtb.Select(index + 1, newstart + 1);
                           rtb.SelectionColor = System.Drawing.Color.DarkRed;
                           // Scanning resumes after the close on the new line; the continue below
                           // goes straight there.
                           quote = newstart;
                           break; //found end of string
                        }
                        rtb.Select(index + 1, line.Length);
                        rtb.SelectionColor = System.Drawing.Color.DarkRed;
                     }
                     while (index > -1 && newIndex > -1);
                     break;
                  }

                  // In C# or VB, a quote followed by another quote is an escaped pair, and the
                  // search goes on after it. Example: in "a""b" the opening quote is at 0, the
                  // quote at 2 is followed by one at 3, the search resumes at 4, and it finds the
                  // close at 5.
                  if (!IsCSorVB || newstart + 1 == line.Length || line[newstart + 1] != '\"')
                  {
                     endOfQuotesIndex = newstart;
                     break;
                  }

                  newstart += 1;
               }

               if (multipleLines)
                  continue;
            }

            if (endOfQuotesIndex > -1)
            {
               // Colors from the opening quote through the closing quote; a quote at 4 with its
               // close at 9 gives a 6-character range. Scanning then continues after the close.
               rtb.Select(quote + index + 1, 1 + endOfQuotesIndex - quote);
               rtb.SelectionColor = System.Drawing.Color.DarkRed;
               quote = endOfQuotesIndex;
            }
         }
      }
   }

   /// <summary>
   /// Colors keywords blue in one line. It colors every entry of hidden, which must not be null,
   /// then a set of context words, and finally every entry of Keywords when it is not null. Some
   /// context words are colored only when the line suggests their use: "async" only after an access
   /// modifier, "from" only with "in ", the orderby, group and join words only with their companion
   /// words, "when" only in a catch line, and a bare "get" or "set" only when it forms the whole
   /// line.
   /// </summary>
   private static void FindKeywordsAndHidden(System.Collections.Generic.HashSet<string> hidden, System.Windows.Forms.RichTextBox rtb, string line, string traceOffMarker, bool isCSharpCode, int index, System.Collections.Generic.List<string> Keywords)
   {
      foreach (string item in hidden)
      {
         DisplayInUILine(rtb, line, item, traceOffMarker, isCSharpCode, index);
      }

      if (line.TrimStart().StartsWith("public") || line.TrimStart().StartsWith("private") || line.TrimStart().StartsWith("internal") || line.TrimStart().StartsWith("protected"))
      {
         DisplayInUILine(rtb, line, "async", traceOffMarker, isCSharpCode, index);
      }

      DisplayInUILine(rtb, line, "yield break", traceOffMarker, isCSharpCode, index);
      DisplayInUILine(rtb, line, "yield return", traceOffMarker, isCSharpCode, index);

      if (line.Contains("in "))
      {
         DisplayInUILine(rtb, line, "from", traceOffMarker, isCSharpCode, index);
      }

      DisplayInUILine(rtb, line, "where", traceOffMarker, isCSharpCode, index);

      DisplayInUILine(rtb, line, "select", traceOffMarker, isCSharpCode, index);

      if (line.Contains("orderby"))
      {
         DisplayInUILine(rtb, line, "orderby", traceOffMarker, isCSharpCode, index);
         DisplayInUILine(rtb, line, "ascending", traceOffMarker, isCSharpCode, index);
         DisplayInUILine(rtb, line, "descending", traceOffMarker, isCSharpCode, index);
      }

      if (line.Contains("group ") && line.Contains("by "))
      {
         DisplayInUILine(rtb, line, "group", traceOffMarker, isCSharpCode, index);
         DisplayInUILine(rtb, line, "by", traceOffMarker, isCSharpCode, index);
         DisplayInUILine(rtb, line, "into", traceOffMarker, isCSharpCode, index);
      }

      if (line.Contains("join ") && line.Contains("on "))
      {
         DisplayInUILine(rtb, line, "join", traceOffMarker, isCSharpCode, index);
         DisplayInUILine(rtb, line, "on", traceOffMarker, isCSharpCode, index);
         DisplayInUILine(rtb, line, "group", traceOffMarker, isCSharpCode, index);
         DisplayInUILine(rtb, line, "by", traceOffMarker, isCSharpCode, index);
         DisplayInUILine(rtb, line, "into", traceOffMarker, isCSharpCode, index);
         DisplayInUILine(rtb, line, "equals", traceOffMarker, isCSharpCode, index);
      }

      if (line.TrimStart().StartsWith("catch"))
      {
         DisplayInUILine(rtb, line, "when", traceOffMarker, isCSharpCode, index);
      }

      DisplayInUILine(rtb, line, "private get", traceOffMarker, isCSharpCode, index);
      DisplayInUILine(rtb, line, "public get", traceOffMarker, isCSharpCode, index);
      DisplayInUILine(rtb, line, "internal get", traceOffMarker, isCSharpCode, index);
      DisplayInUILine(rtb, line, "protected get", traceOffMarker, isCSharpCode, index);

      DisplayInUILine(rtb, line, "private set", traceOffMarker, isCSharpCode, index);
      DisplayInUILine(rtb, line, "public set", traceOffMarker, isCSharpCode, index);
      DisplayInUILine(rtb, line, "internal set", traceOffMarker, isCSharpCode, index);
      DisplayInUILine(rtb, line, "protected set", traceOffMarker, isCSharpCode, index);

      if (line.Trim() == "get")
         DisplayInUILine(rtb, line, "get", traceOffMarker, isCSharpCode, index);
      else if (line.Trim() == "set")
         DisplayInUILine(rtb, line, "set", traceOffMarker, isCSharpCode, index);
      else if (line.Contains("partial "))
      {
         if (line.Contains("class ") || line.Contains("struct ") || line.Contains("interface "))
            DisplayInUILine(rtb, line, "partial", traceOffMarker, isCSharpCode, index);
      }

      if (Keywords != null)
      {
         foreach (string marker in Keywords)
         {
            DisplayInUILine(rtb, line, marker, traceOffMarker, isCSharpCode, index);
         }
      }
   }

   /// <summary>
   /// Colors each match of marker in one line; _fileText holds the line, and index is the position
   /// of the newline before it. Matches come from StringFunctions.IndexOfUnqualifiedWord, and
   /// outside C# a match directly after '[' is skipped. Each search resumes past the previous
   /// match, so matches never overlap.
   /// </summary>
   private static void DisplayInUILine(System.Windows.Forms.RichTextBox rtb, string _fileText, string marker, string codeCommentMarker, bool IsCsharp, int index)
   {
      int startIndex = 0;
      while ((startIndex = StringFunctions.IndexOfUnqualifiedWord(_fileText, marker, startIndex, false, true)) > -1)
      {
         if (IsCsharp || startIndex <= 0 || _fileText[startIndex - 1] != '[')
         {
            rtb.Select(startIndex + index + 1, marker.Length);
            rtb.SelectionColor = System.Drawing.Color.Blue;
         }
         startIndex += marker.Length;
      }
   }
}
