/*
 * Walks lists of source lines written with Visual Basic keywords to find where a block, method or
 * type ends, and maps or rewrites conversion and cast syntax. Most scanners move forward from a
 * start index, skip empty and CommonConverter.CS_COMMENT lines, and strip any trailing comment.
 * They then either balance opener lines against closer lines with a depth counter or stop at the
 * first closer. Most return -1 or false once they leave the enclosing method, type or namespace.
 * Method-bounded scans pass one stack through TrackMethodFrames; a non-null stack tells
 * IsMethodEnd that an inline Function( or Sub( body is still open, so IsMethodEnd must be checked
 * before TrackMethodFrames on every line.
 */
using System;
using System.Collections.Generic;
using System.Linq;


internal static class CSharpMethods
{
    /// <summary>
    /// Cast keywords that take an expression and a target type; IsCastOperator and IsCastTargetType
    /// match against this list, while ConvertCasts rewrites only the CType( and DirectCast( forms.
    /// </summary>
    internal static readonly List<string> CastOperators = new List<string> { "CType", "CTypeDynamic", "DirectCast", "TryCast" };
    /// <summary>
    /// VB conversion functions; ConversionFunctionType has a case for each of these fifteen names,
    /// so a name that passes IsConversionFunction always maps to a non-empty type keyword.
    /// </summary>
    private static readonly List<string> ConversionFunctions = new List<string> { "CInt", "CUInt", "CLng", "CULng", "CShort", "CUShort", "CBool", "CStr", "CDbl", "CSng", "CChar", "CDate", "CByte", "CSByte", "CDec" };

    /// <summary>
    /// List.Contains compares with ordinal, case-sensitive equality, so the whole argument must
    /// equal an entry exactly: "CInt" matches, but "cint" or "CInt(x)" does not.
    /// </summary>
    internal static bool IsConversionFunction(string line)
    {
        return ConversionFunctions.Contains(line);
    }
    /// <summary>
    /// Same exact, case-sensitive match as IsConversionFunction, here against CastOperators, so
    /// "TryCast" matches but "trycast" does not.
    /// </summary>
    internal static bool IsCastOperator(string line)
    {
        return CastOperators.Contains(line);
    }
    /// <summary>
    /// Returns the index of the "End Class" that closes the class opened at startIndex, or -1.
    /// Depth starts at 1 for that class; a line with an unqualified "Class " word anywhere raises
    /// it, and each "End Class" lowers it. Trace: starting at "Class A", the lines "Class B", "End
    /// Class", "End Class" give depth 2, 1, 0, so the second "End Class" is returned. Reaching "End
    /// Namespace" or the end of the list returns -1.
    /// </summary>
    internal static int FindEndClass(List<string> lines, int startIndex)
    {
        int count = 1;
        for (int i = startIndex + 1; i < lines.Count; i++)
        {
            string trimmedLine = lines[i].Trim();
            // Lines that are blank or begin with the comment marker never change the depth, so
            // they are skipped before any keyword test.
            if (trimmedLine.Length == 0 || Extensions.StartsWithOrdinal(trimmedLine, CommonConverter.CS_COMMENT))
            { continue; }

            // The trailing comment is taken off first so that the keyword tests below see only the
            // code part of the line.
            string comment;
            GlobalMembers.SplitTrailingComment(ref trimmedLine, out comment); // remove any code-line end of line comment EOLCCommentPlaceholders

            if (StringFunctions.StartsWithWord(trimmedLine, "End Class"))
            {
                count--;
                if (count == 0)
                {
                    return i;
                }
            }
            else
            {
                // This test searches the whole line, so a declaration with modifiers before "Class
                // " still counts as an opener; "End Class" lines never reach it because of the
                // else.
                if (StringFunctions.IndexOfUnqualifiedWord(trimmedLine, "Class ", 0) > -1)
                { count++; continue; }
            }
            // A namespace end before depth reaches 0 means no closing line lies ahead inside this
            // namespace, so -1 is returned.
            if (StringFunctions.StartsWithWord(trimmedLine, "End Namespace"))
            { return -1; }
        }
        return -1;
    }
    /// <summary>
    /// Uses the same depth counting as FindEndClass with "Structure " as the opener word, but it
    /// also gives up at "End Class", because reaching the enclosing class's end means no matching
    /// close lies ahead within it.
    /// </summary>
    internal static int FindEndStructure(List<string> lines, int startIndex)
    {
        int count = 1;
        for (int i = startIndex + 1; i < lines.Count; i++)
        {
            string trimmedLine = lines[i].Trim();
            if (trimmedLine.Length == 0 || Extensions.StartsWithOrdinal(trimmedLine, CommonConverter.CS_COMMENT))
            { continue; }

            string comment;
            GlobalMembers.SplitTrailingComment(ref trimmedLine, out comment); // remove any code-line end of line comment EOLCCommentPlaceholders

            if (StringFunctions.StartsWithWord(trimmedLine, "End Structure"))
            {
                count--;
                if (count == 0)
                {
                    return i;
                }
            }
            else
            {
                if (StringFunctions.IndexOfUnqualifiedWord(trimmedLine, "Structure ", 0) > -1)
                { count++; continue; }
            }
            if (StringFunctions.StartsWithWord(trimmedLine, "End Namespace")
                || StringFunctions.StartsWithWord(trimmedLine, "End Class"))
            { return -1; }
        }
        return -1;
    }
    /// <summary>
    /// Modules use no counter: the first "End Module" after startIndex is returned, and "End
    /// Namespace" or "End Class" ends the search with -1.
    /// </summary>
    internal static int FindEndModule(List<string> lines, int startIndex)
    {
        for (int i = startIndex + 1; i < lines.Count; i++)
        {
            string trimmedLine = lines[i].Trim();
            if (trimmedLine.Length == 0 || Extensions.StartsWithOrdinal(trimmedLine, CommonConverter.CS_COMMENT))
            { continue; }

            string comment;
            GlobalMembers.SplitTrailingComment(ref trimmedLine, out comment); // remove any code-line end of line comment EOLCCommentPlaceholders

            if (StringFunctions.StartsWithWord(trimmedLine, "End Module"))
            { return i; }
            if (StringFunctions.StartsWithWord(trimmedLine, "End Namespace")
                || StringFunctions.StartsWithWord(trimmedLine, "End Class"))
            { return -1; }
        }
        return -1;
    }
    /// <summary>
    /// Uses depth counting as in FindEndClass with "Interface " as the opener word; like
    /// FindEndStructure, it stops with -1 at "End Namespace" or "End Class".
    /// </summary>
    internal static int FindEndInterface(List<string> lines, int startIndex)
    {
        int count = 1;
        for (int i = startIndex + 1; i < lines.Count; i++)
        {
            string trimmedLine = lines[i].Trim();
            if (trimmedLine.Length == 0 || Extensions.StartsWithOrdinal(trimmedLine, CommonConverter.CS_COMMENT))
            { continue; }

            string comment;
            GlobalMembers.SplitTrailingComment(ref trimmedLine, out comment); // remove any code-line end of line comment EOLCCommentPlaceholders

            if (StringFunctions.StartsWithWord(trimmedLine, "End Interface"))
            {
                count--;
                if (count == 0)
                {
                    return i;
                }
            }
            else
            {
                if (StringFunctions.IndexOfUnqualifiedWord(trimmedLine, "Interface ", 0) > -1)
                { count++; continue; }
            }
            if (StringFunctions.StartsWithWord(trimmedLine, "End Namespace")
                || StringFunctions.StartsWithWord(trimmedLine, "End Class"))
            { return -1; }
        }
        return -1;
    }
    /// <summary>
    /// Uses depth counting with "Enum " as the opener word and ends at the matching "End Enum"; it
    /// returns -1 on "End Namespace", "End Class" or the end of the list.
    /// </summary>
    internal static int FindEndEnum(List<string> lines, int startIndex)
    {
        int count = 1;
        for (int i = startIndex + 1; i < lines.Count; i++)
        {
            string trimmedLine = lines[i].Trim();
            if (trimmedLine.Length == 0 || Extensions.StartsWithOrdinal(trimmedLine, CommonConverter.CS_COMMENT))
            { continue; }

            string comment;
            GlobalMembers.SplitTrailingComment(ref trimmedLine, out comment); // remove any code-line end of line comment EOLCCommentPlaceholders

            if (StringFunctions.StartsWithWord(trimmedLine, "End Enum"))
            {
                count--;
                if (count == 0)
                {
                    return i;
                }
            }
            else
            {
                if (StringFunctions.IndexOfUnqualifiedWord(trimmedLine, "Enum ", 0) > -1)
                { count++; continue; }
            }
            if (StringFunctions.StartsWithWord(trimmedLine, "End Namespace")
                || StringFunctions.StartsWithWord(trimmedLine, "End Class"))
            { return -1; }
        }
        return -1;
    }
    
    /// <summary>
    /// Returns the index of the line that ends the method opened at startIndex, or -1 when a type
    /// end or the end of the list comes first. No depth counter is needed for ordinary blocks,
    /// because only method-end keywords are tested; inline Function( and Sub( bodies are handled
    /// through methodFramesStack.
    /// </summary>
    internal static int FindEndMethod(List<string> lines, int startIndex)
    {
        Stack<string> methodFramesStack = null;
        for (int i = startIndex + 1; i < lines.Count; i++)
        {
            string trimmedLine = lines[i].Trim();
            if (trimmedLine.Length == 0 || Extensions.StartsWithOrdinal(trimmedLine, CommonConverter.CS_COMMENT))
            { continue; }

            string comment;
            GlobalMembers.SplitTrailingComment(ref trimmedLine, out comment); // remove any code-line end of line comment EOLCCommentPlaceholders

            // This is checked before TrackMethodFrames so that the "End Function" closing an
            // inline body still sees the non-null stack and is skipped. Tracking first would pop
            // the last frame, reset the stack to null and return that line as the method's end.
            if (IsMethodEnd(trimmedLine, methodFramesStack != null))
            { return i; }
            bool isCapping; // unused
            TrackMethodFrames(trimmedLine, ref methodFramesStack, out isCapping);

            // A type end with no method end before it means the method is not closed inside this
            // type.
            if (IsTypeEnd(trimmedLine))
            { return -1; }
        }
        return -1;
    }
    /// <summary>
    /// Returns the first "End Event" after startIndex, or -1 on a type end. Unlike the other
    /// scanners, it does not strip trailing comments and keeps no depth, so the keyword tests see
    /// the full trimmed line.
    /// </summary>
    internal static int FindEndEvent(List<string> lines, int startIndex)
    {
        for (int i = startIndex + 1; i < lines.Count; i++)
        {
            string trimmedLine = lines[i].Trim();
            if (trimmedLine.Length == 0 || Extensions.StartsWithOrdinal(trimmedLine, CommonConverter.CS_COMMENT))
            { continue; }

            if (StringFunctions.StartsWithWord(trimmedLine, "End Event"))
            { return i; }
            if (IsTypeEnd(trimmedLine))
            { return -1; }
        }
        return -1;
    }
    /// <summary>
    /// Matches "Loop While" against a bare "Do", with each nested "Do" line raising the depth and
    /// each nested "Loop" line lowering it. The search ends with -1 at the end of the enclosing
    /// method.
    /// </summary>
    internal static int FindLoopWhile(List<string> lines, int startIndex)
    {
        // The frame stack stops an "End Sub" or "End Function" of an inline body from being taken
        // as the enclosing method's end, which would end the search early.
        Stack<string> methodFramesStack = null;
        int count = 1;
        for (int i = startIndex + 1; i < lines.Count; i++)
        {
            string trimmedLine = lines[i].Trim();
            if (trimmedLine.Length == 0 || Extensions.StartsWithOrdinal(trimmedLine, CommonConverter.CS_COMMENT))
            { continue; }

            string comment;
            GlobalMembers.SplitTrailingComment(ref trimmedLine, out comment); // remove any code-line end of line comment EOLCCommentPlaceholders

            // Trace from a "Do" at startIndex: the lines "Do", "Loop", "Loop While x" give depth
            // 2, 1, 0, returning the "Loop While" line.
            if (StringFunctions.StartsWithWord(trimmedLine, "Loop"))
            {
                count--;
                if (count == 0)
                {
                    return i;
                }
            }
            else if (StringFunctions.StartsWithWord(trimmedLine, "Do"))
            { count++; continue; }
            // A method end outside any inline body means no matching "Loop" exists in this method.
            if (IsMethodEnd(trimmedLine, methodFramesStack != null))
            { return -1; }
            bool isCapping; // unused
            TrackMethodFrames(trimmedLine, ref methodFramesStack, out isCapping);
        }
        return -1;
    }
    /// <summary>
    /// Finds the "End Using" matching the Using at startIndex by depth counting; each later line
    /// starting with "Using" raises depth. The search returns -1 at the end of the method or of the
    /// list.
    /// </summary>
    internal static int FindEndUsing(List<string> lines, int startIndex)
    {
        Stack<string> methodFramesStack = null;
        int count = 1;
        for (int i = startIndex + 1; i < lines.Count; i++)
        {
            string trimmedLine = lines[i].Trim();
            if (trimmedLine.Length == 0 || Extensions.StartsWithOrdinal(trimmedLine, CommonConverter.CS_COMMENT))
            { continue; }

            string comment;
            GlobalMembers.SplitTrailingComment(ref trimmedLine, out comment); // remove any code-line end of line comment EOLCCommentPlaceholders

            if (StringFunctions.StartsWithWord(trimmedLine, "End Using"))
            {
                count--;
                if (count == 0)
                {
                    return i;
                }
            }
            else if (StringFunctions.StartsWithWord(trimmedLine, "Using"))
            { count++; continue; }
            if (IsMethodEnd(trimmedLine, methodFramesStack != null))
            { return -1; }
            bool isCapping; // unused
            TrackMethodFrames(trimmedLine, ref methodFramesStack, out isCapping);
        }
        return -1;
    }
    /// <summary>
    /// Counts depth from "Select" openers to the matching "End Select"; it returns -1 once the
    /// enclosing method ends or the list runs out.
    /// </summary>
    internal static int FindEndSelect(List<string> lines, int startIndex)
    {
        Stack<string> methodFramesStack = null;
        int count = 1;
        for (int i = startIndex + 1; i < lines.Count; i++)
        {
            string trimmedLine = lines[i].Trim();
            if (trimmedLine.Length == 0 || Extensions.StartsWithOrdinal(trimmedLine, CommonConverter.CS_COMMENT))
            { continue; }

            string comment;
            GlobalMembers.SplitTrailingComment(ref trimmedLine, out comment); // remove any code-line end of line comment EOLCCommentPlaceholders

            if (StringFunctions.StartsWithWord(trimmedLine, "End Select"))
            {
                count--;
                if (count == 0)
                {
                    return i;
                }
            }
            else if (StringFunctions.StartsWithWord(trimmedLine, "Select"))
            { count++; continue; }
            if (IsMethodEnd(trimmedLine, methodFramesStack != null))
            { return -1; }
            bool isCapping; // unused
            TrackMethodFrames(trimmedLine, ref methodFramesStack, out isCapping);
        }
        return -1;
    }
    /// <summary>
    /// Counts depth for If blocks: lines starting with the word "If" raise depth, "End If" lowers
    /// it, and the index where depth returns to 0 is returned; it returns -1 when the method or the
    /// list ends first.
    /// </summary>
    internal static int FindEndIf(List<string> lines, int startIndex)
    {
        Stack<string> methodFramesStack = null;
        int count = 1;
        for (int i = startIndex + 1; i < lines.Count; i++)
        {
            string trimmedLine = lines[i].Trim();
            if (trimmedLine.Length == 0 || Extensions.StartsWithOrdinal(trimmedLine, CommonConverter.CS_COMMENT))
            { continue; }

            string comment;
            GlobalMembers.SplitTrailingComment(ref trimmedLine, out comment); // remove any code-line end of line comment EOLCCommentPlaceholders

            if (StringFunctions.StartsWithWord(trimmedLine, "End If"))
            {
                count--;
                if (count == 0)
                {
                    return i;
                }
            }
            else if (StringFunctions.StartsWithWord(trimmedLine, "If"))
            { count++; continue; }
            if (IsMethodEnd(trimmedLine, methodFramesStack != null))
            { return -1; }
            bool isCapping; // unused
            TrackMethodFrames(trimmedLine, ref methodFramesStack, out isCapping);
        }
        return -1;
    }
    /// <summary>
    /// "Loop" and "End While" both close a level, so one counter covers While…End While and
    /// Do…Loop together.
    /// </summary>
    internal static int FindEndWhileLoop(List<string> lines, int startIndex)
    {
        Stack<string> methodFramesStack = null;
        int count = 1;
        for (int i = startIndex + 1; i < lines.Count; i++)
        {
            string trimmedLine = lines[i].Trim();
            if (trimmedLine.Length == 0 || Extensions.StartsWithOrdinal(trimmedLine, CommonConverter.CS_COMMENT))
            { continue; }

            string comment;
            GlobalMembers.SplitTrailingComment(ref trimmedLine, out comment); // remove any code-line end of line comment EOLCCommentPlaceholders

            // Trace from "While a": the lines "Do", "Loop Until b", "End While" give depth 2, 1,
            // 0, so the "End While" line is returned.
            if (StringFunctions.StartsWithWord(trimmedLine, "Loop")
                || StringFunctions.StartsWithWord(trimmedLine, "End While"))
            {
                count--;
                if (count == 0)
                {
                    return i;
                }
            }
            else if (StringFunctions.StartsWithWord(trimmedLine, "While")
                || StringFunctions.EqualsIgnoreCase(trimmedLine, "Do")
                || StringFunctions.StartsWithWord(trimmedLine, "Do While")
                || StringFunctions.StartsWithWord(trimmedLine, "Do Until"))
            { count++; continue; }
            if (IsMethodEnd(trimmedLine, methodFramesStack != null))
            { return -1; }
            bool isCapping; // unused
            TrackMethodFrames(trimmedLine, ref methodFramesStack, out isCapping);
        }
        return -1;
    }
    /// <summary>
    /// Finds the "Next" that closes the For at startIndex; each "For" line adds a level and each
    /// "Next" removes one. Trace: "For i", "For j", "Next", "Next" gives 2, 1, 0 and returns the
    /// last line. It returns -1 when the method or the list ends first.
    /// </summary>
    internal static int FindNext(List<string> lines, int startIndex)
    {
        Stack<string> methodFramesStack = null;
        int count = 1;
        for (int i = startIndex + 1; i < lines.Count; i++)
        {
            string trimmedLine = lines[i].Trim();
            if (trimmedLine.Length == 0 || Extensions.StartsWithOrdinal(trimmedLine, CommonConverter.CS_COMMENT))
            { continue; }

            string comment;
            GlobalMembers.SplitTrailingComment(ref trimmedLine, out comment); // remove any code-line end of line comment EOLCCommentPlaceholders

            if (StringFunctions.StartsWithWord(trimmedLine, "Next"))
            {
                count--;
                if (count == 0)
                {
                    return i;
                }
            }
            else if (StringFunctions.StartsWithWord(trimmedLine, "For"))
            { count++; continue; }
            if (IsMethodEnd(trimmedLine, methodFramesStack != null))
            { return -1; }
            bool isCapping; // unused
            TrackMethodFrames(trimmedLine, ref methodFramesStack, out isCapping);
        }
        return -1;
    }
    /// <summary>
    /// Recognises the closers of statement blocks inside a method: "Loop", "Next" and the End forms
    /// of If, Select, With, While, Using, SyncLock and Try. Method and type ends are not included,
    /// so FindLine and FindSectionEnd test those separately.
    /// </summary>
    internal static bool IsBlockEnd(string line)
    {
        bool trim = true;
        if (StringFunctions.StartsWithWord(line, "Loop", false, !trim) || StringFunctions.StartsWithWord(line, "Next", false, !trim))
        { return true; }
        // The single "End" test lets lines that do not start with it skip the seven longer
        // comparisons.
        if (StringFunctions.StartsWithWord(line, "End", false, !trim))
        {
            if (StringFunctions.StartsWithWord(line, "End If", false, !trim) || StringFunctions.StartsWithWord(line, "End Select", false, !trim) || StringFunctions.StartsWithWord(line, "End With", false, !trim) || StringFunctions.StartsWithWord(line, "End While", false, !trim) || StringFunctions.StartsWithWord(line, "End Using", false, !trim) || StringFunctions.StartsWithWord(line, "End SyncLock", false, !trim) || StringFunctions.StartsWithWord(line, "End Try", false, !trim))
            { return true; }
        }
        return false;
    }
    /// <summary>
    /// Returns true for "End Sub", "End Function" or "End Property". It also returns true for "End
    /// Event" or "End Operator" unless App.SourceLanguage is CodeLanguage.JavaCode. When
    /// insideNestedFrame is true it always returns false, so callers pass methodFramesStack != null
    /// to ignore the ends of inline bodies.
    /// </summary>
    internal static bool IsMethodEnd(string line, bool insideNestedFrame)
    {
        bool trim = true;
        if (insideNestedFrame)
        { return false; }
        if (StringFunctions.StartsWithWord(line, "End", false, !trim))
        {
            if (StringFunctions.StartsWithWord(line, "End Sub", false, !trim) || StringFunctions.StartsWithWord(line, "End Function", false, !trim) || StringFunctions.StartsWithWord(line, "End Property", false, !trim))
            { return true; }
            if (App.SourceLanguage != CodeLanguage.JavaCode)
            {
                if (StringFunctions.StartsWithWord(line, "End Event", false, !trim)
                    || StringFunctions.StartsWithWord(line, "End Operator", false, !trim))
                { return true; }
            }
        }
        return false;
    }
    /// <summary>
    /// True only for the end of a Class, Structure, Module, Enum or Interface; "End Namespace" is
    /// not a type end, so callers that must stop there test it separately.
    /// </summary>
    internal static bool IsTypeEnd(string line)
    {
        bool trim = true;
        return StringFunctions.StartsWithWord(line, "End", false, !trim) && (StringFunctions.StartsWithWord(line, "End Class", false, !trim) || StringFunctions.StartsWithWord(line, "End Structure", false, !trim) || StringFunctions.StartsWithWord(line, "End Module", false, !trim) || StringFunctions.StartsWithWord(line, "End Enum", false, !trim) || StringFunctions.StartsWithWord(line, "End Interface", false, !trim));
    }

    /// <summary>
    /// Searches from startIndex itself (the other scanners start one line later) for a line
    /// matching text, setting foundIndex and returning true on success. exactLine wins over
    /// atLineStart, which wins over a search anywhere in the code part of the line. context limits
    /// the range: Local stays inside the current block and method, Global scans to the end of the
    /// list, and any other context stops at a type end.
    /// </summary>
    internal static bool FindLine(List<string> lines, string text, DimConversionTypes context, int startIndex, bool exactLine, bool atLineStart, out int foundIndex, string excludedStart)
    {
        foundIndex = -1;
        bool trim = true;
        int methodLevel = 0;
        Stack<string> methodFramesStack = null;
        for (int i = startIndex; i < lines.Count; i++)
        {
            string trimmedLine = lines[i].Trim();
            if (trimmedLine.Length == 0 || Extensions.StartsWithOrdinal(trimmedLine, CommonConverter.CS_COMMENT))
            { continue; }

            string comment;
            GlobalMembers.SplitTrailingComment(ref trimmedLine, out comment); // remove any code-line end of line comment EOLCCommentPlaceholders

            // The method-end test runs before the match test, so a Local search never matches the
            // line that ends the method.
            if (context == DimConversionTypes.Local)
            {
                if (IsMethodEnd(trimmedLine, methodFramesStack != null))
                { return false; }
                bool isCapping; // unused
                TrackMethodFrames(trimmedLine, ref methodFramesStack, out isCapping);
            }

            if (exactLine)
            {
                if (StringFunctions.StartsWithWord(trimmedLine, text))
                {
                    foundIndex = i;
                    return true;
                }
            }
            else if (atLineStart)
            {
                if (StringFunctions.StartsWithWord(trimmedLine, text, false, !trim))
                {
                    // excludedStart is read whenever an atLineStart match is found, so it must not
                    // be null. An empty string turns the exclusion off; a non-empty one rejects
                    // lines that also start with it and lets the search continue.
                    if (excludedStart.Length > 0)
                    {
                        if (!StringFunctions.StartsWithWord(trimmedLine, excludedStart, false, !trim))
                        {
                            foundIndex = i;
                            return true;
                        }
                    }
                    else
                    {
                        foundIndex = i;
                        return true;
                    }
                }
            }
            else if (StringFunctions.IndexOfInCode(trimmedLine, text, 0, false, !trim, false) > -1)
            {
                foundIndex = i;
                return true;
            }
            
            // The depth test comes after the match test, so a block end that itself matches text
            // is still found. A block end at level 0 closes the block the search began in, so the
            // search fails. Else, Catch and Finally lines change nothing, because middle sections
            // are excluded. Trace inside an If body: "For x", "Next", "End If" gives levels 1, 0,
            // then false at "End If".
            if (context == DimConversionTypes.Local)
            {
                if (IsBlockStart(trimmedLine, false))
                { methodLevel++; }
                else if (IsBlockEnd(trimmedLine))
                {
                    if (methodLevel == 0)
                    { return false; }
                    methodLevel--;
                }
            }
            else if (context != DimConversionTypes.Global && IsTypeEnd(trimmedLine))
            { return false; }
        }
        return false;
    }
    /// <summary>
    /// Returns the index of the line that ends the section starting at startIndex. That line is a
    /// method end, an "Else", "Catch" or "Finally" at level 1 or less, a block end at level 1 or
    /// less, a type end, or a line equal to "End Namespace"; the result is -1 if the list runs out.
    /// startIndex is scanned itself, so when it holds a block start such as "If", the level is
    /// already 1 for the lines below it.
    /// </summary>
    internal static int FindSectionEnd(List<string> lines, int startIndex)
    {
        bool trim = true;
        int methodLevel = 0;
        Stack<string> methodFramesStack = null;
        for (int i = startIndex; i < lines.Count; i++)
        {
            string trimmedLine = lines[i].Trim();
            if (trimmedLine.Length == 0 || Extensions.StartsWithOrdinal(trimmedLine, CommonConverter.CS_COMMENT))
            { continue; }

            string comment;
            GlobalMembers.SplitTrailingComment(ref trimmedLine, out comment); // remove any code-line end of line comment EOLCCommentPlaceholders

            if (IsMethodEnd(trimmedLine, methodFramesStack != null))
            { return i; }
            bool isCapping; // unused
            TrackMethodFrames(trimmedLine, ref methodFramesStack, out isCapping);

            // Middle sections are tested before this line's level change. Trace from "If a": level
            // 1; a nested "If b" makes it 2, its "Else" is ignored, its "End If" drops it to 1,
            // and the outer "Else" is then returned.
            if (methodLevel <= 1)
            {
                if (StringFunctions.StartsWithWord(trimmedLine, "Else", false, !trim))
                { return i; }
                if (StringFunctions.StartsWithWord(trimmedLine, "Catch", false, !trim))
                { return i; }
                if (StringFunctions.StartsWithWord(trimmedLine, "Finally", false, !trim))
                { return i; }
            }

            if (IsBlockStart(trimmedLine, false))
            { methodLevel++; }
            else if (IsBlockEnd(trimmedLine))
            {
                // A block end at level 1 or less closes the section's own block, so it is returned
                // rather than passed over.
                if (methodLevel <= 1)
                { return i; }
                methodLevel--;
            }
            else if (IsTypeEnd(trimmedLine) || trimmedLine == "End Namespace")
            { return i; }
        }
        return -1;
    }
    /// <summary>
    /// Adds to matches every line from firstIndex to lastIndex, both inclusive, that fits the
    /// chosen mode, so lastIndex must be below lines.Count. The original untrimmed line is added,
    /// not the trimmed copy. matches is appended to without being cleared, so repeated calls can
    /// add the same line twice.
    /// </summary>
    internal static void CollectMatchingLines(List<string> lines, string text, int firstIndex, int lastIndex, bool exactLine, bool atLineStart, List<string> matches)
    {
        for (int i = firstIndex; i <= lastIndex; i++)
        {
            string trimmedLine = lines[i].Trim();
            if (trimmedLine.Length == 0 || Extensions.StartsWithOrdinal(trimmedLine, CommonConverter.CS_COMMENT))
            { continue; }

            // Trailing comments are stripped only for the exactLine and anywhere modes; an
            // atLineStart test reads the line with its comment still attached.
            if(!atLineStart)
            {
                string comment;
                GlobalMembers.SplitTrailingComment(ref trimmedLine, out comment); // remove any code-line end of line comment EOLCCommentPlaceholders
            }

            if(exactLine)
            { 
                // exactLine here needs ordinal equality with the whole code part, which is
                // stricter than the starting-word test FindLine uses for the same flag.
                if(trimmedLine == text)
                {
                    matches.Add(lines[i]);
                }
            }
            else if (atLineStart)
            {
                if(StringFunctions.StartsWithWord(trimmedLine, text, false, true))
                {
                    matches.Add(lines[i]);
                }
            }
            else if (StringFunctions.IndexOfInCode(trimmedLine, text, 0, false, true, false) > -1)
            {
                matches.Add(lines[i]);
            }
        }
    }
    /// <summary>
    /// Unlike FindLine, this matches text against the comment taken off the line, not the code; a
    /// comment on a line of its own is searched too. Non-Global contexts stop at "End Class" or
    /// "End Namespace".
    /// </summary>
    internal static bool FindInScope(List<string> lines, string text, DimConversionTypes context, int startIndex, out int foundIndex)
    {
        foundIndex = -1;
        Stack<string> methodFramesStack = null;
        for (int i = startIndex; i < lines.Count; i++)
        {
            string trimmedLine = lines[i].Trim();
            // Only blank lines are skipped, so a line that is only a comment still reaches the
            // comment search below.
            if (trimmedLine.Length == 0)
            { continue; }

            string comment;
            GlobalMembers.SplitTrailingComment(ref trimmedLine, out comment); // remove any code-line end of line comment EOLCCommentPlaceholders

            if (context == DimConversionTypes.Local)
            {
                if (IsMethodEnd(trimmedLine, methodFramesStack != null))
                { return false; }
                bool isCapping; // unused
                TrackMethodFrames(trimmedLine, ref methodFramesStack, out isCapping);
            }

            // Scope checks come before the comment search, so outside Global context a comment on
            // the "End Class" or "End Namespace" line itself is not found.
            if (context != DimConversionTypes.Global)
            {
                if (StringFunctions.StartsWithWord(trimmedLine, "End Class") || StringFunctions.StartsWithWord(trimmedLine, "End Namespace"))
                { return false; }
            }
            if (StringFunctions.IndexOfInCode(comment, text, 0, false, true, false) > -1)
            {
                foundIndex = i;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true for lines starting an If, Try, Select, For, With, Do, While, Using or SyncLock
    /// block. Else, Catch and Finally lines open a new section of an existing block, so they count
    /// only when includeMiddleSections is true. Otherwise they return false at once instead of
    /// falling through to the later tests.
    /// </summary>
    internal static bool IsBlockStart(string line, bool includeMiddleSections)
    {
        bool trim = true;
        if (StringFunctions.StartsWithWord(line, "If", false, !trim))
        { return true; }
        if (StringFunctions.StartsWithWord(line, "Else", false, !trim))
        {
            if (includeMiddleSections)
            { return true; }
            return false;
        }
        if (StringFunctions.StartsWithWord(line, "Catch", false, !trim))
        {
            if (includeMiddleSections)
            { return true; }
            return false;
        }
        if (StringFunctions.StartsWithWord(line, "Try"))
        { return true; }
        if (StringFunctions.StartsWithWord(line, "Finally"))
        {
            if (includeMiddleSections)
            { return true; }
            return false;
        }
        if (StringFunctions.StartsWithWord(line, "Select", false, !trim)
            || StringFunctions.StartsWithWord(line, "For", false, !trim)
            || StringFunctions.StartsWithWord(line, "With", false, !trim)
            || StringFunctions.StartsWithWord(line, "Do", false, !trim)
            || StringFunctions.StartsWithWord(line, "While", false, !trim)
            || StringFunctions.StartsWithWord(line, "Using", false, !trim)
            || StringFunctions.StartsWithWord(line, "SyncLock", false, !trim))
        { return true; }
        return false;
    }
    /// <summary>
    /// Tells whether typeText at position is the second argument of a cast call. It must be
    /// followed by ')' and preceded by ',', and StringFunctions.LastIdentifier of the text before
    /// the matching '(' must start with a word from CastOperators. Trace: in "y = CType(x,
    /// Integer)" with typeText "Integer", the next character is ')' and the previous one is ',';
    /// the text before the matching '(' ends in "CType", so the result is true. Position 0, or no
    /// character after typeText, gives false.
    /// </summary>
    internal static bool IsCastTargetType(string line, string typeText, int position)
    {
        int ParenStart;
        string sequenceBefore;
        if (line.Length > position + typeText.Length && StringFunctions.NextNonWhitespaceChar(line, position + typeText.Length) == ')'
            && (position > 0 && StringFunctions.PreviousNonWhitespaceChar(line, position - 1) == ','))
        {
            ParenStart = BracketHelper.FindMatchingOpen(line, position + typeText.Length, BracketType.Round);
            if (ParenStart > -1)
            {
                sequenceBefore = StringFunctions.LastIdentifier(line.Substring(0, ParenStart));
                foreach (string castOperator in CastOperators)
                {
                    if (StringFunctions.StartsWithWord(sequenceBefore, castOperator))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Keywords that TrackMethodFrames looks for when an inline body opens; "Function" is scanned
    /// before "Sub".
    /// </summary>
    private static readonly List<string> MethodKeywords = new List<string> { "Function", "Sub" };
    /// <summary>
    /// Maps a VB conversion function name to the VB type keyword it produces, e.g. "CLng" gives
    /// "Long" and "CDate" gives "Date". The switch is case-sensitive, and any unknown name, null
    /// included, gives an empty string.
    /// </summary>
    internal static string ConversionFunctionType(string functionName)
    {
        string conversionFunction = functionName;
        switch (conversionFunction)
        {
            case "CInt":
                {
                    return "Integer";
                }
            case "CUInt":
                {
                    return "UInteger";
                }
            case "CLng":
                {
                    return "Long";
                }
            case "CULng":
                {
                    return "ULong";
                }
            case "CShort":
                {
                    return "Short";
                }
            case "CUShort":
                {
                    return "UShort";
                }
            case "CBool":
                {
                    return "Boolean";
                }
            case "CStr":
                {
                    return "String";
                }
            case "CDbl":
                {
                    return "Double";
                }
            case "CSng":
                {
                    return "Single";
                }
            case "CChar":
                {
                    return "Char";
                }
            case "CDate":
                {
                    return "Date";
                }
            case "CByte":
                {
                    return "Byte";
                }
            case "CSByte":
                {
                    return "SByte";
                }
            case "CDec":
                {
                    return "Decimal";
                }
            default:
                {
                    return "";
                }
        }
    }

    /// <summary>
    /// Cuts the first '&lt;' through its closing bracket out of line and drops any whitespace after
    /// it, e.g. "Sub Foo&lt;T&gt;(x As T)" becomes "Sub Foo(x As T)". Substring(0, pos) needs pos
    /// to be at least 0, so line must contain '&lt;'.
    /// </summary>
    internal static void RemoveTypeParameters(ref string line)
    {
        int pos = line.IndexOf('<');
        int TypeParamsEnd = BracketHelper.FindClosingAngleBracket(line, pos);
        line = line.Substring(0, pos) + line.Substring(TypeParamsEnd + 1).TrimStart();
    }
    /// <summary>
    /// Makes the same cut as the other overload, but first returns the text between the brackets
    /// with trailing whitespace removed; "&gt;&lt;" and "&gt; &lt;" inside it become ", ". Trace:
    /// "Class Box&lt;T &gt;" gives typeParameters "T" and line "Class Box".
    /// </summary>
    internal static void RemoveTypeParameters(ref string line, out string typeParameters)
    {
        int pos = line.IndexOf('<');
        int TypeParamsEnd = BracketHelper.FindClosingAngleBracket(line, pos);
        typeParameters = line.Substring(pos + 1, TypeParamsEnd - pos - 1).TrimEnd();
        StringFunctions.ReplaceWord(ref typeParameters, "><", ", ", true);
        StringFunctions.ReplaceWord(ref typeParameters, "> <", ", ", true);
        line = line.Substring(0, pos) + line.Substring(TypeParamsEnd + 1).TrimStart();
    }
    /// <summary>
    /// Rewrites each CType(expr, Type) and DirectCast(expr, Type) call in line through
    /// VariableTypeInfo.ConvertUsage. Before that, it drops a redundant pair of parentheses around
    /// a cast that is followed by member access, indexing or a call. StartAt marks the cast just
    /// handled, and the next cast search starts one character after it. The loop ends when no
    /// further cast is found or a parenthesis has no match.
    /// </summary>
    internal static void ConvertCasts(ref string line)
    {
        // Without a '(' no cast call can be present, so the line is left as it is.
        if (line.IndexOf('(') == -1)
        { return; }
        int StartAt = -1;
        int CTypePos = -1, DirectCastPos = -1;
        int OpenParenIdx, CloseParenIdx;
        char NextChar;
        char LastChar;
        bool LastCharIsWhitespace;
        int OpenParen2Idx;
        int CloseParen2Idx;
        string Expr = "";
        string[] Parts;
        string VarType;
        string TypeCore, TypePrefix, TypeSuffix;
        int EndPosn;

        // The || short-circuits: CType( is preferred, and DirectCast( is searched for only when no
        // CType( remains after StartAt.
        while ((CTypePos = StringFunctions.IndexOfUnqualifiedWord(line, "CType(", StartAt + 1, false, true, false)) > -1 // CTypeDynamic( not being handled, for now.
            || (DirectCastPos = StringFunctions.IndexOfUnqualifiedWord(line, "DirectCast(", StartAt + 1, false, true, false)) > -1)
        {
            if (CTypePos > -1)
            { StartAt = CTypePos; }
            else if (DirectCastPos > -1)
            { StartAt = DirectCastPos; }
            else
            { break; }

            // A cast wrapped directly in another '(' may have redundant parentheses, as in "a =
            // (CType(o, Foo)).Bar". The pair is removed only when the outer ')' sits right after
            // the cast's own ')' and is followed by '.', '[' or '('. That example becomes "a =
            // CType(o, Foo).Bar".
            if (StartAt > 0 && StringFunctions.PreviousNonWhitespaceChar(line, StartAt - 1) == '(')
            {
                OpenParen2Idx = line.IndexOf('(', StartAt);
                CloseParen2Idx = BracketHelper.FindMatchingClose(line, OpenParen2Idx, BracketType.Round);
                if (CloseParen2Idx > -1)
                {
                    OpenParenIdx = line.LastIndexOf('(', StartAt);
                    CloseParenIdx = BracketHelper.FindMatchingClose(line, OpenParenIdx, BracketType.Round);
                    if (CloseParenIdx == CloseParen2Idx + 1)
                    {
                        NextChar = StringFunctions.NextNonWhitespaceChar(line, CloseParenIdx + 1);
                        switch (NextChar)
                        {
                            case '.':
                            case '[':
                            case '(':
                                {
                                    // The parentheses stay when the character before them is
                                    // whitespace, a digit, ')' or '>', because removing them would
                                    // leave the cast directly after that character.
                                    LastChar = StringFunctions.PreviousNonWhitespaceChar(line, OpenParenIdx - 1);
                                    LastCharIsWhitespace = char.IsWhiteSpace(LastChar);
                                    if (!LastCharIsWhitespace && !char.IsDigit(LastChar)
                                        && LastChar != ')' && LastChar != '>')
                                    {
                                        // The ')' is removed before the '(' because it lies later
                                        // in the string, so OpenParenIdx still points at the right
                                        // character; StartAt then drops by one for the removed '('
                                        // before it.
                                        line = line.Remove(CloseParenIdx, 1);
                                        line = line.Remove(OpenParenIdx, 1);
                                        StartAt--;
                                    }
                                    break;
                                }
                        }
                    }
                }
            }
            // From here on, OpenParenIdx is the cast's own '(' and CloseParenIdx its match; an
            // unmatched '(' stops all further rewriting of the line.
            OpenParenIdx = line.IndexOf('(', StartAt);
            CloseParenIdx = BracketHelper.FindMatchingClose(line, OpenParenIdx, BracketType.Round);
            if (CloseParenIdx == -1)
            { return; }

            EndPosn = CloseParenIdx + 1;
            Expr = BracketHelper.GetBracketContents(line, OpenParenIdx, CloseParenIdx).Trim();
            if (Expr.Length != 0)
            {
                Parts = StringFunctions.SplitOutsideBrackets(Expr, ',', false);
                // Only a split into exactly two arguments is converted; any other count leaves
                // this cast unchanged, while the loop moves past it.
                if (Parts.Length == 2)
                {
                    VarType = Parts[1].Trim();
                    StringFunctions.ReplaceWord(ref VarType, "[", "(", true, false, true);
                    StringFunctions.ReplaceWord(ref VarType, "]", ")", true, false, true);
                    GlobalMembers.SplitVbTypeName(VarType, out TypeCore, out TypePrefix, out TypeSuffix);
                    VariableTypeInfo.NormalizeTypeParts(ref TypePrefix, ref TypeSuffix);
                    // The core type name is made a valid C# identifier expression and, with the
                    // normalized prefix and suffix, packed into a VariableTypeInfo that performs
                    // the rewrite.
                    string typeName = CommonConverter.ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression(TypeCore);
                    VariableTypeInfo c = new VariableTypeInfo(typeName, TypePrefix, TypeSuffix, false, new IndexPairs(), false);
                    // ConvertUsage rewrites the line in place and may move StartAt and EndPosn,
                    // and the next search starts from the updated StartAt.
                    c.ConvertUsage(ref line, "", ref StartAt, ref EndPosn, "");
                }
            }
        }
    }

    /// <summary>
    /// Keeps methodFramesStack in step with inline Function( and Sub( bodies that open on one line
    /// and close on a later one. A line starting with "End " plus the top keyword pops that frame.
    /// The stack is set back to null when it empties, because callers treat any non-null stack as
    /// being inside an inline body. opensFrame reports whether this line pushed a frame.
    /// </summary>
    internal static void TrackMethodFrames(string line, ref Stack<string> methodFramesStack, out bool opensFrame)
    {
        opensFrame = false;

        // Only the top keyword is compared, so "End Sub" does not pop a "Function" frame.
        if (methodFramesStack != null && methodFramesStack.Count > 0
            && StringFunctions.StartsWithWord(line.TrimStart(), "End " + methodFramesStack.Peek()))
        {
            methodFramesStack.Pop();
            if (methodFramesStack.Count == 0)
            { methodFramesStack = null; }
        }

        int searchPosn;
        int parenStart, parenEnd;
        bool isIterator;
        int genStart;
        foreach (string methodFrame in MethodKeywords)
        {
            searchPosn = -1;
            while ((searchPosn = StringFunctions.IndexOfUnqualifiedWord(line, methodFrame, searchPosn + 1)) > -1)
            {
                // Only a keyword directly followed by '(' counts, so a named declaration such as
                // "Sub Main()" is not pushed, while "Dim f = Function(x)" is.
                if (StringFunctions.NextNonWhitespaceChar(line, searchPosn + methodFrame.Length) == '(')
                {
                    parenStart = line.IndexOf('(', searchPosn);
                    parenEnd = BracketHelper.FindMatchingClose(line, parenStart, BracketType.Round);
                    if (parenEnd > -1)
                    {
                        // For "Iterator Function(", the word Iterator is cut from the method's own
                        // copy of line. searchPosn, parenStart and parenEnd are shifted back by
                        // its length so they stay in line with the shortened text.
                        isIterator = StringFunctions.EndsWithWord(line.Substring(0, parenStart).TrimEnd(), "Iterator Function");
                        if (isIterator)
                        {
                            genStart = StringFunctions.LastIndexOfInCode(line, "Iterator", parenStart);
                            line = line.Remove(genStart, "Iterator".Length);
                            searchPosn = searchPosn - "Iterator".Length;
                            parenStart = parenStart - "Iterator".Length;
                            parenEnd = parenEnd - "Iterator".Length;
                        }
                        // A frame is pushed only when the matching ')' is the last character,
                        // meaning the body continues on later lines; "Function(x) x * 2" closes on
                        // the same line and pushes nothing.
                        if (parenEnd == line.Length - 1)
                        { // end of line
                            opensFrame = true;
                            if (methodFramesStack == null)
                            { methodFramesStack = new Stack<string>(); }
                            methodFramesStack.Push(methodFrame);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Names of .NET conversion and parse methods, each with and without the "System." prefix;
    /// ConversionMethodType reaches a named case for every entry.
    /// </summary>
    internal static readonly List<string> ConversionMethods = new List<string>() { "Convert.ToInt32", "Convert.ToUInt32", "Convert.ToInt64", "Convert.ToUInt64", "Convert.ToInt16", "Convert.ToUInt16", "Convert.ToBoolean", "Convert.ToString", "Convert.ToDouble", "Convert.ToSingle", "Convert.ToChar", "Convert.ToDateTime", "Convert.ToByte", "Convert.ToSByte", "Convert.ToDecimal", "System.Convert.ToInt32", "System.Convert.ToUInt32", "System.Convert.ToInt64", "System.Convert.ToUInt64", "System.Convert.ToInt16", "System.Convert.ToUInt16", "System.Convert.ToBoolean", "System.Convert.ToString", "System.Convert.ToDouble", "System.Convert.ToSingle", "System.Convert.ToChar", "System.Convert.ToDateTime", "System.Convert.ToByte", "System.Convert.ToSByte", "System.Convert.ToDecimal", "int.Parse", "uint.Parse", "long.Parse", "ulong.Parse", "short.Parse", "ushort.Parse", "bool.Parse", "double.Parse", "float.Parse", "char.Parse", "byte.Parse", "sbyte.Parse", "decimal.Parse", "Int32.Parse", "UInt32.Parse", "Int64.Parse", "UInt64.Parse", "Int16.Parse", "UInt16.Parse", "Boolean.Parse", "Double.Parse", "Single.Parse", "Char.Parse", "DateTime.Parse", "Byte.Parse", "SByte.Parse", "Decimal.Parse", "System.Int32.Parse", "System.UInt32.Parse", "System.Int64.Parse", "System.UInt64.Parse", "System.Int16.Parse", "System.UInt16.Parse", "System.Boolean.Parse", "System.Double.Parse", "System.Single.Parse", "System.Char.Parse", "System.DateTime.Parse", "System.Byte.Parse", "System.SByte.Parse", "System.Decimal.Parse" };
    /// <summary>
    /// Returns the name TypeInference.GetTypeName gives for the primitive that a conversion method
    /// produces, e.g. "Int64.Parse" and "long.Parse" both map to PrimitiveType.Long. Names are
    /// matched case-sensitively, and any name not listed gives an empty string.
    /// </summary>
    internal static string ConversionMethodType(string methodName)
    {
        // Replace removes every "System." in the name, so "System.Convert.ToInt32" is matched as
        // "Convert.ToInt32".
        methodName = methodName.Replace("System.", ""); // We'll just match to Convert or Int, for example.
        string conversionMethod = methodName;
        switch (conversionMethod)
        {
            case "Convert.ToInt32":
            case "Int32.Parse":
            case "int.Parse":
                {
                    return TypeInference.GetTypeName(PrimitiveType.Int);
                }
            case "Convert.ToUInt32":
            case "UInt32.Parse":
            case "uint.Parse":
                {
                    return TypeInference.GetTypeName(PrimitiveType.UnsignedInt);
                }
            case "Convert.ToInt64":
            case "Int64.Parse":
            case "long.Parse":
                {
                    return TypeInference.GetTypeName(PrimitiveType.Long);
                }
            case "Convert.ToUInt64":
            case "UInt64.Parse":
            case "ulong.Parse":
                {
                    return TypeInference.GetTypeName(PrimitiveType.UnsignedLong);
                }
            case "Convert.ToInt16":
            case "Int16.Parse":
            case "short.Parse":
                {
                    return TypeInference.GetTypeName(PrimitiveType.Short);
                }
            case "Convert.ToUInt16":
            case "UInt16.Parse":
            case "ushort.Parse":
                {
                    return TypeInference.GetTypeName(PrimitiveType.UnsignedShort);
                }
            case "Convert.ToBoolean":
            case "Boolean.Parse":
            case "bool.Parse":
                {
                    return TypeInference.GetTypeName(PrimitiveType.Boolean);
                }
            case "Convert.ToString":
                {
                    return TypeInference.GetTypeName(PrimitiveType.String); // even though there's no parse method from String.
                }
            case "Convert.ToDouble":
            case "Double.Parse":
            case "double.Parse":
                {
                    return TypeInference.GetTypeName(PrimitiveType.Double);
                }
            case "Convert.ToSingle":
            case "Single.Parse":
            case "float.Parse":
                {
                    return TypeInference.GetTypeName(PrimitiveType.Float);
                }
            case "Convert.ToChar":
            case "Char.Parse":
            case "char.Parse":
                {
                    return TypeInference.GetTypeName(PrimitiveType.Char);
                }
            case "Convert.ToDateTime":
            case "DateTime.Parse":
                {
                    return TypeInference.GetTypeName(PrimitiveType.Date);
                }
            case "Convert.ToByte":
            case "Byte.Parse":
            case "byte.Parse":
                {
                    return TypeInference.GetTypeName(PrimitiveType.Byte);
                }
            case "Convert.ToSByte":
            case "SByte.Parse":
            case "sbyte.Parse":
                {
                    return TypeInference.GetTypeName(PrimitiveType.SByte);
                }
            case "Convert.ToDecimal":
            case "Decimal.Parse":
            case "decimal.Parse":
                {
                    return TypeInference.GetTypeName(PrimitiveType.Decimal);
                }
            default:
                {
                    return "";
                }
        }
    }
    // Operators written like a call, "name(...)": C# checked, unchecked, default and nameof, VB
    // If and NameOf. A member conversion leaves them alone.
    private static readonly List<string> OperatorFunctions = new List<string> { "checked", "unchecked", "default", "nameof", "If", "NameOf" };
    /// <summary>
    /// The match is ordinal and case-sensitive, which is why both "nameof" and "NameOf" appear in
    /// the list.
    /// </summary>
    internal static bool IsOperatorFunction(string name)
    {
        return OperatorFunctions.Contains(name);
    }
}
