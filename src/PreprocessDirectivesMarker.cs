/*
 * Resolves #If and #ElseIf directives whose predicate is a single configured compilation symbol,
 * before the lines are converted. A Process method checks that symbols are configured and reads
 * the directive with GetPredicateInfoVB. Only when a configured symbol appears does it pass the
 * line list to a Mark method. The Mark methods find the block's bounds with
 * EndOfPreprocessDirectiveBlock and GlobalMembers.HasElseDirective, then overwrite lines in place
 * with "ignore" or prefix them with the marker token.
 * TryToFindCopyWithoutConversionTokenAndRemoveIt strips that marker from a directive line.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using static Extensions;

// This class is used convert conditional directives by processing their predicate expressions.
class PreprocessDirectivesMarker
{
    /// <summary>
    /// Written after "//" in front of a line, so the line reads as a comment until the marker is
    /// removed.
    /// </summary>
    const string Token = "DorbevoCopyWithoutConversion";

    internal static void ProcessCSharpConditionalDirective(string directive, List<string> lines, int lineNumber, out bool codeHasBeenMarked)
    {
        codeHasBeenMarked = false;
    
        if (TemplateHandling.CompilationSymbolsCS.Length == 0)
            return;
    
        string s = directive.Trim();
    
        bool isElseDirective;
        // Both Process methods read the directive with VB keywords, #If and #ElseIf.
        if (StringFunctions.StartsWithWord(s, "#ElseIf"))
            isElseDirective = true;
        else if (StringFunctions.StartsWithWord(s, "#If"))
            isElseDirective = false;
        else
            return;     // This is not a valid preprocessor directive.

        string[] compilationSymbols = TemplateHandling.CompilationSymbolsCS.Split(';');
        bool containsCompilationSymbol, predicateIsTrue;
        GetPredicateInfoVB(s, compilationSymbols, out containsCompilationSymbol, out predicateIsTrue);
        // True only when a configured symbol appears and the predicate is judged true.
        codeHasBeenMarked = containsCompilationSymbol ? predicateIsTrue : false;

        if (containsCompilationSymbol)
            MarkConditionalDirectiveCSharp(isElseDirective, lines, lineNumber, predicateIsTrue);
    }
    
    internal static void ProcessVBConditionalDirective(string directive, List<string> lines, int lineNumber, out bool codeHasBeenMarked)
    {
        codeHasBeenMarked = false;
    
        if (TemplateHandling.CompilationSymbolsVB.Length == 0)
            return;
    
        string s = directive.Trim();
    
        bool isElseDirective;
        if (StringFunctions.StartsWithWord(s, "#ElseIf"))
            isElseDirective = true;
        else if (StringFunctions.StartsWithWord(s, "#If"))
            isElseDirective = false;
        else
            return;     // This is not a valid preprocessor directive.

        string[] compilationSymbols = TemplateHandling.CompilationSymbolsVB.Split(';');
        bool containsCompilationSymbol, predicateIsTrue;
        GetPredicateInfoVB(s, compilationSymbols, out containsCompilationSymbol, out predicateIsTrue);
        // For an #ElseIf this is always false, and this value, not predicateIsTrue, is what the
        // Mark method receives as its predicate.
        codeHasBeenMarked = (isElseDirective || !containsCompilationSymbol) ? false : predicateIsTrue;

        if (containsCompilationSymbol)
            MarkConditionalDirectiveVB(isElseDirective, lines, lineNumber, codeHasBeenMarked);
    }

    internal static void GetPredicateInfoVB(string predicate, string[] compilationSymbols, out bool containsCompilationSymbol, out bool predicateIsTrue)
    {
        containsCompilationSymbol = false;
        // Gives up, leaving containsCompilationSymbol false, when And, AndAlso, Or or OrElse
        // appears, so only a single-term predicate is resolved. predicateIsTrue starts true only
        // when the directive has no '='. With symbols DEBUG;TRACE, "#If DEBUG Then" yields pred
        // "DEBUG", a match, so both outputs are true. "#If RELEASE Then" matches nothing, so both
        // are false. "#If DEBUG = True Then" compares the whole text "DEBUG = True" and also
        // matches nothing.
        predicateIsTrue = predicate.IndexOf('=') == -1;
        
        if ((StringFunctions.IndexOfInCode(predicate, "And", 0) > -1) || (StringFunctions.IndexOfInCode(predicate, "AndAlso", 0) > -1)
                || (StringFunctions.IndexOfInCode(predicate, "Or", 0) > -1) || (StringFunctions.IndexOfInCode(predicate, "OrElse", 0) > -1))
         return;
        
        if (StringFunctions.EndsWithWord(predicate, "Then"))
            predicate = predicate.Substring(0, predicate.Length - "Then".Length).TrimEnd();

        string pred;
        if (StringFunctions.StartsWithWord(predicate, "#If"))
            pred = predicate.Substring("#If".Length).Trim();
        else if (StringFunctions.StartsWithWord(predicate, "#ElseIf"))
            pred = predicate.Substring("#ElseIf".Length).Trim();
        else
            return;     // This is not a valid preprocessor directive.
            
        StringFunctions.ReplaceWord(ref predicate, "And", "&&", true, false, false);
        StringFunctions.ReplaceWord(ref predicate, "AndAlso", "&&", true, false, false);
        StringFunctions.ReplaceWord(ref predicate, "Or", "||", true, false, false);
        StringFunctions.ReplaceWord(ref predicate, "OrElse", "||", true, false, false);

        foreach (string elt in StringFunctions.SplitOutsideBrackets(pred, '|', false))
        {
            string sWord = elt.Trim().Trim('|').Trim();
            bool elementTrue = false;
            for (int i = 0; i < compilationSymbols.Length; i++)
            {
                // Symbols are compared whole and case-sensitively, so "debug" does not match
                // DEBUG.
                if (sWord == compilationSymbols[i])
                {
                    containsCompilationSymbol = true;
                    elementTrue = true;
                    break;
                }
            }

            // An element that is not a symbol makes the predicate false, and once a symbol has
            // been seen that result is final.
            if (elementTrue == false)
            {
                predicateIsTrue = false;
                if (containsCompilationSymbol)
                    return;
            }
        }
        return;
    }

    internal static void TryToFindCopyWithoutConversionTokenAndRemoveIt(ref string directive, ref string trailingComment)
    {
        // Only a directive whose trimmed text starts with the marker changes. Every occurrence of
        // the marker is removed, and then any trailing comment is split off.
        if (Extensions.StartsWithOrdinal(directive.TrimStart(), "//" + Token))
        {
            directive = directive.Replace("//" + Token, "");
            GlobalMembers.SplitTrailingComment(ref directive, out trailingComment);
        }
    }

    internal static int EndOfPreprocessDirectiveBlock(List<string> lines, int i)
    {
        // i is the line of the opening #If or #ElseIf. For #If A, #If B, #End If, #End If,
        // starting at the first line, the second #End If is returned. An #ElseIf adds no level,
        // and -1 means the block never closes.
        int nested = 1; // Counts the nested '#If' blocks to find the matching '#End If'.
        for (int j = i + 1; j < lines.Count; j++)
        {
            string s = lines[j].Trim();

            if (StringFunctions.StartsWithWord(s, "#If"))
                nested++;
            else if (StringFunctions.StartsWithWord(s, "#End If"))
            {
                nested--;
                if (nested == 0)
                    return j;
            }
        }
        return -1;
    }

    static void MarkConditionalDirectiveCSharp(bool isElseDirective, List<string> lines, int start, bool predicateIsTrue)
    {
        // The directive line at start is never changed here; only the lines after it are.
        int end = EndOfPreprocessDirectiveBlock(lines, start);
        if (end == -1)
            return;     // directive structure is unclosed
            
        int middle;
        int next;
        if (GlobalMembers.HasElseDirective(lines, start + 1, out middle, out next))
        {
            if (next > -1)
            {
                // For a true #If, the following #ElseIf is rewritten to #If before the lines
                // between the two directives are overwritten.
                if (isElseDirective == false && predicateIsTrue == true)
                {
                    string nextLine = lines[next];
                    StringFunctions.ReplaceWord(ref nextLine, "#ElseIf", "#If", false);
                    lines[next] = nextLine;
                }

                for (int l = start + 1; l < next; l++)
                    lines[l] = "ignore";    // Delete.
                return;
            }

            // With only an #Else after it, a true #If also loses its #Else and #End If lines. The
            // lines up to the #Else are overwritten.
            if (isElseDirective == false && predicateIsTrue == true)
            {
                lines[end] = "ignore";
                lines[middle] = "ignore";
            }

            for (int l = start + 1; l < middle; l++)
                lines[l] = "ignore";    // Delete.
            return;
        }

        // With no other branch, a true #If loses its #End If, and the whole body is overwritten.
        if (isElseDirective == false && predicateIsTrue == true)
            lines[end] = "ignore";

        for (int l = start + 1; l < end; l++)
            lines[l] = "ignore";    // Delete.
    }

    static void MarkConditionalDirectiveVB(bool isElseDirective, List<string> lines, int start, bool predicateIsTrue)
    {
        int end = EndOfPreprocessDirectiveBlock(lines, start);
        if (end == -1)
            return;     // directive structure is unclosed
            
        int middle;
        int next;
        if (GlobalMembers.HasElseDirective(lines, start + 1, out middle, out next))
        {
            int oldEnd = isElseDirective ? end - 1 : end;
            int sectionEnd = next > -1 ? next : middle;

            for (int l = sectionEnd; l <= oldEnd; l++)
                lines[l] = "ignore";    // Delete.

            for (int l = start + 1; l < sectionEnd; l++)
                lines[l] = "//" + Token + lines[l].TrimStart();    // Mark as a copy without conversion.
            return;
        }

        if (isElseDirective == false && predicateIsTrue == true)
            lines[end] = "ignore";

        // Each body line loses its leading indentation when the marker is put in front of it.
        for (int l = start + 1; l < end; l++)
            lines[l] = "//" + Token + lines[l].TrimStart();    // Mark as a copy without conversion.
    }
}

/// <summary>
/// The compilation symbols, separated by ';', whose #If blocks are resolved before conversion.
/// No option sets them, so both stay empty and every directive is converted as written.
/// </summary>
internal static class TemplateHandling
{
    /// <summary>
    /// The lists are split on ';' and each piece is compared exactly, so a space after a separator
    /// becomes part of the next symbol.
    /// </summary>
    internal static string CompilationSymbolsCS = "";
    internal static string CompilationSymbolsVB = "";
}
