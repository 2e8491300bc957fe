/*
 * Cuts multi-line Sub and Function lambda bodies out of a list of source lines and splices their
 * converted form back into the converted text. ParseBeginningLambdas finds a line that opens such
 * a lambda, gathers the following lines up to the matching End Sub or End Function, removes them
 * from the list, and leaves a numbered token on the header line. The gathered lines are stored in
 * a static dictionary under that token. AssembleResult later finds each token in the converted
 * text, converts its body through ConvertLambdas, wraps it in braces and appends it to the output.
 * The dictionary and counter are static and shared by all calls until initialize clears them.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.CSharp;
using System.CodeDom.Compiler;
using System.Text;
using System.Linq;
using System.Windows.Forms;

static class DorbevoLambdaDeclarationCollector
{
    /// <summary>
    /// Prefix of every token. The number appended to it keeps the token a single identifier, so
    /// GetLeadingIdentifier in AssembleResult reads the whole token, digits included.
    /// </summary>
    internal const string lambdaToken = "DorbevoLambdaToken";

    /// <summary>
    /// Maps each token to its body lines. Entries are removed in AssembleResult once spliced, so
    /// each body is emitted at most once.
    /// </summary>
    private static Dictionary<string, List<string>> tokenizedLambdaDictionary = new Dictionary<string, List<string>>();
    /// <summary>
    /// Last number issued. It is incremented before use, so the first token after initialize ends
    /// in 1.
    /// </summary>
    private static int nextTokenNum = 0;

    /// <summary>
    /// Restarts numbering at 1 and drops any bodies not yet spliced.
    /// </summary>
    internal static void initialize()
    {
        nextTokenNum = 0;
        tokenizedLambdaDictionary.Clear();
    }

    /// <summary>
    /// Issues the next token for lines already collected elsewhere. If the key is already present,
    /// the lines are not stored, but the token is still returned.
    /// </summary>
    internal static void addToLambdaDictionary(List<string> lambda, out string lambdaToken)
    {
        nextTokenNum++;
        lambdaToken = DorbevoLambdaDeclarationCollector.lambdaToken + nextTokenNum;
        if (!tokenizedLambdaDictionary.ContainsKey(lambdaToken))
        {
            tokenizedLambdaDictionary.Add(lambdaToken, lambda);
        }
    }

    /// <summary>
    /// Acts only when the line ends with ')' and the text before the matching '(' ends with the
    /// word Sub or Function. A '(' at position 0 is ignored. On a match, the lambda's lines are
    /// removed from lines and line gains the token. If no closing line is found, line and lines
    /// stay as they were and nothing is stored.
    /// </summary>
    internal static void ParseBeginningLambdas(ref string line, List<string> lines, int lineNum, ConversionState options)
    {
        if (StringFunctions.EndsWith(line, ')'))
        {
            int pos = BracketHelper.FindMatchingOpen(line, line.Length - 1, BracketType.Round);
            if (pos > 0)
            {
                string prevPart = line.Substring(0, pos).TrimEnd();
                // "End Sub" also ends with the word Sub, so it must be excluded here, or a block
                // terminator would be taken for a lambda header.
                bool action = StringFunctions.EndsWithWord(prevPart, Keywords.Sub) && !StringFunctions.EndsWithWord(prevPart, Keywords.EndSub);
                bool func = !action && StringFunctions.EndsWithWord(prevPart, Keywords.Function) && !StringFunctions.EndsWithWord(prevPart, Keywords.EndFunction);
                if (action || func)
                {
                    List<string> lambda = new List<string>();
                    // Only an "Async Sub" header marks its pushed LambdaSubOptions this way.
                    // ConvertLambdas pops one entry after the body's sub-conversion.
                    bool firstLine = StringFunctions.EndsWithWord(prevPart, Keywords.Async + " " + Keywords.Sub);
                    options.subOptionsStack.Push(new LambdaSubOptions(firstLine));
                    for (int i = lineNum + 1; i < lines.Count; i++)
                    {
                        string currentLine = lines[i].TrimEnd();
                        // Blank lines, comment lines, '#' directives and "ignore" lines skip
                        // parsing and are copied into the body as they are.
                        if (currentLine.Length > 0 && !StringFunctions.StartsWith(currentLine.TrimStart(), CommonConverter.CS_COMMENT) && currentLine.TrimStart()[0] != '#' && currentLine != "ignore")
                        {
                            string comment;
                            GlobalMembers.SplitTrailingComment(ref currentLine, out comment);
                            // A nested lambda is collapsed into its own token first, so its End
                            // Sub or End Function cannot be taken as the end of this one.
                            ParseBeginningLambdas(ref currentLine, lines, i, options);
                            bool beginningLambda = false;
                            string openingRoundparensSuffix = "";
                            string currentLineTrimStart = currentLine.TrimStart();
                            // Text after the terminator stays on the header line. For example,
                            // with header "x.ForEach(Sub(a)" and closing "End Sub)", line becomes
                            // "x.ForEach(Sub(a) DorbevoLambdaToken1)".
                            if (action && StringFunctions.StartsWithWord(currentLineTrimStart, Keywords.EndSub))
                            {
                                beginningLambda = true;
                                if (currentLineTrimStart.Length > Keywords.EndSub.Length)
                                {
                                    openingRoundparensSuffix = currentLineTrimStart.Substring(Keywords.EndSub.Length);
                                }
                            }
                            else if (func && StringFunctions.StartsWithWord(currentLineTrimStart, Keywords.EndFunction))
                            {
                                beginningLambda = true;
                                if (currentLineTrimStart.Length > Keywords.EndFunction.Length)
                                {
                                    openingRoundparensSuffix = currentLineTrimStart.Substring(Keywords.EndFunction.Length);
                                }
                            }
                            if (beginningLambda)
                            {
                                // Shares its counter with addToLambdaDictionary, so tokens are
                                // unique within one conversion. For example, the third token is
                                // "DorbevoLambdaToken3".
                                nextTokenNum++;
                                string lambdaToken = DorbevoLambdaDeclarationCollector.lambdaToken + nextTokenNum;
                                line += (" " + lambdaToken);
                                if (openingRoundparensSuffix.Length > 0)
                                {
                                    line += openingRoundparensSuffix;
                                }
                                // Removes the body lines and the terminator, from the last index
                                // back to the first. Going backward keeps the lower indexes valid;
                                // for example, lineNum 4 and i 7 remove 7, 6, then 5.
                                for (int j = i; j >= lineNum + 1; j--)
                                {
                                    lines.RemoveAt(j);
                                }
                                tokenizedLambdaDictionary.Add(lambdaToken, lambda);
                                return;
                            }
                            else
                            {
                                // The trailing comment split off above is put back after "//", so
                                // it survives into the sub-conversion's source.
                                if (comment.Length > 0)
                                {
                                    lambda.Add(currentLine + " //" + comment);
                                }
                                else
                                {
                                    lambda.Add(currentLine);
                                }
                            }
                        }
                        else
                        {
                            lambda.Add(currentLine);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns false and leaves result untouched when mainResult holds no known token. Tokens are
    /// handled from last to first. Each one cuts mainResult at its position, so the text after a
    /// token (up to the next one) ends up on its body's closing brace. The stack reverses this
    /// order, so the bodies are appended in source order after the text before the first token.
    /// </summary>
    internal static bool AssembleResult(ref string mainResult, StringBuilder result, ConversionState options)
    {
        Stack<List<string>> lambdaLineStack = null;

        int index = mainResult.Length;
        // Searches backward from the end, so the last token in the text is handled first. Each
        // pass searches only the text before the previous match, and index never grows.
        while ((index = Extensions.LastIndexOfOrdinal(mainResult, lambdaToken, index - 1)) > -1)
        {
            // Tokens not in the dictionary are skipped, and the search continues before them.
            string lambdaNumAsString = IdentifierHelper.GetLeadingIdentifier(mainResult.Substring(index));
            if (lambdaNumAsString.Length > 0)
            {
                if (DorbevoLambdaDeclarationCollector.tokenizedLambdaDictionary.ContainsKey(lambdaNumAsString))
                {
                    int afterLambdaTokenIndex = index + lambdaNumAsString.Length;
                    string subLine;
                    if (afterLambdaTokenIndex < mainResult.Length)
                    {
                        subLine = mainResult.Substring(afterLambdaTokenIndex);
                    }
                    else
                    {
                        subLine = "";
                    }
                    mainResult = mainResult.Substring(0, index).TrimEnd();
                    index = mainResult.Length;
                    List<string> lambdaLines = tokenizedLambdaDictionary[lambdaNumAsString];
                    bool firstLine;
                    // Only the outermost body sets insideLambda and clears it again, so nested
                    // sub-conversions see true throughout.
                    if (options.insideLambda == true)
                    {
                        firstLine = false;
                    }
                    else
                    {
                        options.insideLambda = true;
                        firstLine = true;
                    }
                    ConvertLambdas(lambdaLines, options);
                    // The braces take the leading whitespace of the text before the token.
                    string currentIndent = StringFunctions.GetLeadingWhitespace(mainResult);
                    lambdaLines.Insert(0, currentIndent + "{");
                    lambdaLines.Add(currentIndent + "}");
                    if (subLine.Length > 0)
                    {
                        // For example, a body whose token was followed by ")" ends with a closing
                        // line of its indent plus "})".
                        lambdaLines[lambdaLines.Count - 1] += subLine;
                    }
                    if (firstLine)
                    {
                        options.insideLambda = false;
                    }
                    if (lambdaLineStack == null)
                    {
                        lambdaLineStack = new Stack<List<string>>();
                    }
                    lambdaLineStack.Push(lambdaLines);
                    tokenizedLambdaDictionary.Remove(lambdaNumAsString);
                }
            }
        }

        if (lambdaLineStack != null)
        {
            // An empty remainder is not appended, so no blank line comes before the first body.
            if (mainResult.Length > 0)
            {
                result.Append(StringFunctions.NewLine + mainResult);
            }

            while (lambdaLineStack.Count > 0)
            {
                List<string> lineList = lambdaLineStack.Pop();
                for (int i = 0; i < lineList.Count; i++)
                {
                    result.Append(StringFunctions.NewLine + lineList[i]);
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Joins the lines with newlines and runs them through a nested conversion with the current
    /// insideLambda. The list's contents are then replaced with the converted lines in place.
    /// Because of this, the list object stored in the dictionary, and already held by
    /// AssembleResult, ends up holding the converted body.
    /// </summary>
    internal static void ConvertLambdas(List<string> conversionSourceLines, ConversionState options)
    {
        // join the lines together with CRLF so that comments are preserved for the sub-conversion
        string conversionSource = "";
        for (int i = 0; i < conversionSourceLines.Count; i++)
        {
            string conversionSourceLine = conversionSourceLines[i];
            if (i > 0)
            {
                conversionSource += StringFunctions.NewLine;
            }
            conversionSource += conversionSourceLine;
        }
        SubConversionState.initialize();
        conversionSource = CodeConverter.Copyright_LorriVik_g2030(conversionSource, true, true, options,
            false, options.insideLambda, "").TrimEnd().TrimStart('\n', '\r');
        // Pops one entry if any is left, so an empty stack does not throw.
        if (options.subOptionsStack.Count > 0)
        {
            options.subOptionsStack.Pop();
        }

        conversionSourceLines.Clear();
        conversionSourceLines.AddRange(StringFunctions.SplitLines(conversionSource));
    }

}

/// <summary>
/// Per-row conversion settings, copied so that one row can change its values without touching the
/// source.
/// </summary>
class LanguageMapTable
{
    internal bool locatorOption;
    internal bool objectOriented;
    internal bool namespaceImports;
    internal bool removeBOM;
    internal int indentSize;
    internal int mapRowNum;
    internal bool defaultInstanceAtRuntime;
    internal string converterPluginVersion = "";

    internal LanguageMapTable(bool locatorOption, bool objectOriented, bool namespaceImports, bool removeBOM, int indentSize, int mapRowNum, bool defaultInstanceAtRuntime)
    {
        this.locatorOption = locatorOption;
        this.objectOriented = objectOriented;
        this.namespaceImports = namespaceImports;
        this.removeBOM = removeBOM;
        this.indentSize = indentSize;
        this.mapRowNum = mapRowNum;
        this.defaultInstanceAtRuntime = defaultInstanceAtRuntime;
    }

    /// <summary>
    /// MemberwiseClone makes a shallow copy. All fields are value types or strings, so the copy
    /// shares no mutable state with the original.
    /// </summary>
    internal LanguageMapTable Copy
    {
        get
        {
            LanguageMapTable mapRowOptions = (LanguageMapTable)this.MemberwiseClone();
            return mapRowOptions;
        }
    }
}

/// <summary>
/// The state a lambda body's sub-conversion starts from. The body is converted as a partial pass
/// over the enclosing conversion's state (ConvertLambdas hands it on), and no part of the program
/// keeps any other state for it, so there is nothing more to set up here.
/// </summary>
static class SubConversionState
{
    internal static void initialize()
    {
    }
}
