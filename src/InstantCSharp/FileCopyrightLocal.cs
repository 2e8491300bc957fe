/*
 * Holds the file-level text collected for one converted file: header, include and using comments,
 * include lists, macro data, leading lines, a stack of class-name imports and an alternate
 * encoding. The constructor copies the caller's collections, keeps the using comment only for C#
 * sources and keeps the macro block only for VB sources. Update then merges another set of the
 * same values into this instance. It keeps the longer or the first non-empty text, adds missing
 * list items and appends leading lines, so the result depends on the order in which updates
 * arrive.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace InstantCSharp
{
    internal class FileCopyrightLocal
    {
        internal string HeaderText;
        internal string IncludeCommentText;
        internal string UsingCommentText;
        internal List<string> FilterIncludes;
        internal List<string> OtherIncludes;
        internal string MacroBlock;
        internal List<string> MacroExpansions;
        internal List<string> OtherLinesAtStart;
        internal Stack<string> ClassNameImports;
        internal FileConversion Parent;
        internal string CppCallStringResult;
        internal Encoding EncodingAlt;

        internal FileCopyrightLocal(FileConversion parent,
                                    string headerText,
                                    string includeCommentText,
                                    string usingCommentText,
                                    List<string> filterIncludes,
                                    List<string> otherIncludes,
                                    string macroBlock,
                                    string macroExpansionsCommaSep,
                                    List<string> otherLinesAtStart,
                                    Stack<string> classNameImports,
                                    string strCppCallStringResult,
                                    Encoding encodingAlt)
        {
            Parent = parent;

            HeaderText = headerText;
            IncludeCommentText = includeCommentText;

            // UsingCommentText stays null for other source languages; Update reads its length only
            // when the source is C#.
            if (SupportCode.SourceCodeType == CodeLanguage.CSharpCode)
                UsingCommentText = usingCommentText;

            // Lists and the stack are copied so later changes by the caller don't affect this
            // instance. Building a Stack from another stack enumerates it top first, so the source
            // is reversed first to keep the items in their original order.
            FilterIncludes = new List<string>(filterIncludes);
            OtherIncludes = new List<string>(otherIncludes);
            OtherLinesAtStart = new List<string>(otherLinesAtStart);
            ClassNameImports = new Stack<string>(System.Linq.Enumerable.Reverse(classNameImports));
            CppCallStringResult = strCppCallStringResult;
            EncodingAlt = encodingAlt;

            // MacroBlock likewise stays null unless the source is VB.
            if (SupportCode.SourceCodeType == CodeLanguage.VBCode)
                MacroBlock = macroBlock;

            MacroExpansions = new List<string>();
            // An empty string gives an empty list; each split name is trimmed, and duplicates are
            // kept here, unlike in Update.
            if (macroExpansionsCommaSep.Length > 0)
            {
                string[] names = TextFunctions.SplitString(macroExpansionsCommaSep, ',', false);
                foreach (string name in names)
                {
                    MacroExpansions.Add(name.Trim());
                }
            }
        }

        internal void Update(string headerText,
                             string includeCommentText,
                             string usingCommentText,
                             List<string> filterIncludes,
                             List<string> otherIncludes,
                             string macroBlock,
                             string macroExpansionsCommaSep,
                             List<string> otherLinesAtStart)
        {
            // For VB, each header is split at its first '<' and the closing position that
            // GetClosingBracketPos finds for it. The bracketed block becomes the attributes and
            // the trimmed text after it becomes the rest, and anything before the '<' is dropped.
            // If no closing position is found (-1), both parts stay empty for that header.
            if (SupportCode.SourceCodeType == CodeLanguage.VBCode)
            {
                // Split each header into its leading attribute block and the remaining text
                string newText = "";
                string newAttributes = "";
                int newAttrStart, newAttrEnd;
                if (StringFunctions.Contains(headerText, '<'))
                {
                    newAttrStart = StringFunctions.IndexOf(headerText, '<');
                    newAttrEnd = ParseFunctions.GetClosingBracketPos(headerText, newAttrStart);
                    if (newAttrEnd > -1)
                    {
                        newText = headerText.Substring(newAttrEnd + 1).TrimStart();
                        newAttributes = headerText.Substring(newAttrStart, 1 + newAttrEnd - newAttrStart);
                    }
                }
                else
                    newText = headerText;

                string currentText = "";
                string currentAttributes = "";
                int currentAttrStart, currentAttrEnd;
                if (StringFunctions.Contains(HeaderText, '<'))
                {
                    currentAttrStart = StringFunctions.IndexOf(HeaderText, '<');
                    currentAttrEnd = ParseFunctions.GetClosingBracketPos(HeaderText, currentAttrStart);
                    if (currentAttrEnd > -1)
                    {
                        currentText = HeaderText.Substring(currentAttrEnd + 1).TrimStart();
                        currentAttributes = HeaderText.Substring(currentAttrStart, 1 + currentAttrEnd - currentAttrStart);
                    }
                }
                else
                    currentText = HeaderText;

                // Keep the longer attribute block and the longer text
                string mergedHeader;
                // Attributes and text are chosen separately, so the merged header can join one
                // header's attributes with the other header's text, and on equal lengths the
                // current part is kept. For example, a current header with no '<' and a new one
                // with an attribute block and shorter text yields the new block followed by the
                // current text.
                if (newAttributes.Length > currentAttributes.Length)
                    mergedHeader = newAttributes;
                else
                    mergedHeader = currentAttributes;

                if (newText.Trim().Length > currentText.Trim().Length)
                    mergedHeader += newText;
                else
                    mergedHeader += currentText;

                HeaderText = mergedHeader;
            }
            else if (headerText.Trim().Length > HeaderText.Trim().Length)
                HeaderText = headerText;

            // Once the include comment is non-empty, it is never replaced.
            if (IncludeCommentText.Length == 0)
                IncludeCommentText = includeCommentText;

            if (SupportCode.SourceCodeType == CodeLanguage.CSharpCode && UsingCommentText.Length == 0)
                UsingCommentText = usingCommentText;

            foreach (string val in filterIncludes)
            {
                // Empty strings are always appended, even when one is already present; non-empty
                // values are added only if missing.
                if (val.Length == 0 || FilterIncludes.Contains(val) == false)
                    FilterIncludes.Add(val);
            }

            foreach (string val in otherIncludes)
            {
                if (val.Length == 0 || OtherIncludes.Contains(val) == false)
                    OtherIncludes.Add(val);
            }

            if (SupportCode.SourceCodeType == CodeLanguage.VBCode && macroBlock.Length > 0)
                MacroBlock = macroBlock;

            if (macroExpansionsCommaSep.Length > 0)
            {
                string[] names = TextFunctions.SplitString(macroExpansionsCommaSep, ',', false);
                foreach (string name in names)
                {
                    // Names are compared after trimming, so " A" and "A" count as one.
                    if (!MacroExpansions.Contains(name.Trim()))
                        MacroExpansions.Add(name.Trim());
                }
            }

            // A newline is inserted before each merged batch of leading lines, even when the batch
            // is empty.
            OtherLinesAtStart.Add(TextFunctions.NL);
            OtherLinesAtStart.AddRange(otherLinesAtStart);
        }
    }

}
