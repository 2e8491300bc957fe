/// <summary>
/// Builds one combined declaration for a type whose source is split into several parts. The
/// constructor seeds every field from the first part, and each later part is folded in with
/// MergePart. MergePart combines the header pieces by fixed rules: it keeps the longer text, the
/// first non-empty text or the last non-empty text, depending on the piece. It also de-duplicates
/// attributes and imports, and appends that part's body lines. The implements and constraints
/// clauses are only set when the source language is C#.
/// </summary>
internal class PartialTypeInfo
{
    internal string typeStart;
    internal string extendsClause;
    internal string implementsClause;
    internal string constraintsClause;
    internal System.Collections.Generic.List<string> attributesBeforeType;
    internal System.Collections.Generic.List<string> typeParameterAttributes;
    internal System.Collections.Generic.List<string> imports;
    internal System.Collections.Generic.List<string> bodyLines;
    internal System.Collections.Generic.Stack<string> namespaceStack;
    internal TypeCategory sourceFile;
    internal string fileName;
    internal System.Text.Encoding fileEncoding;
    internal PartialTypeInfo(TypeCategory source, string start, string extendsText, string implementsText, System.Collections.Generic.List<string> attributes, System.Collections.Generic.List<string> parameterAttributes, string constraints, string importsText, System.Collections.Generic.List<string> lines, System.Collections.Generic.Stack<string> namespaces, string name, System.Text.Encoding encoding)
    {
        this.sourceFile = source;
        this.typeStart = start;
        this.extendsClause = extendsText;
        // For other languages this field stays null, and MergePart reads it only under the same C#
        // check.
        if (App.SourceLanguage == CodeLanguage.CSharpCode)
        {
            this.implementsClause = implementsText;
        }
        // New lists are built here, so later merges grow these copies and leave the caller's lists
        // unchanged.
        this.attributesBeforeType = new System.Collections.Generic.List<string>(attributes);
        this.typeParameterAttributes = new System.Collections.Generic.List<string>(parameterAttributes);
        this.bodyLines = new System.Collections.Generic.List<string>(lines);
        // Building a Stack from another Stack enumerates it top-first, so the source is reversed
        // first to keep the namespaces in their original order.
        this.namespaceStack = new System.Collections.Generic.Stack<string>(System.Linq.Enumerable.Reverse(namespaces));
        this.fileName = name;
        this.fileEncoding = encoding;
        if (App.SourceLanguage == CodeLanguage.CSharpCode)
        {
            this.constraintsClause = constraints;
        }
        this.imports = new System.Collections.Generic.List<string>();
        // An empty imports text leaves the list empty. Otherwise each comma-separated item is
        // stored trimmed.
        if (importsText.Length > 0)
        {
            string[] importItems = StringFunctions.SplitOutsideBrackets(importsText, ',', false);
            foreach (string import in importItems)
            {
                this.imports.Add(import.Trim());
            }
        }
    }
    internal void MergePart(string start, string extendsText, string implementsText, System.Collections.Generic.List<string> attributes, System.Collections.Generic.List<string> parameterAttributes, string constraints, string importsText, System.Collections.Generic.List<string> lines)
    {
        // For C#, each start is split into a leading angle-bracket section and the text after it,
        // and each half keeps the longer of the old and new versions. For example, an existing
        // "public class" merged with a new "<T> public partial class" gives "<T>" plus "public
        // partial class", which is "<T>public partial class" with no space between them.
        if (App.SourceLanguage == CodeLanguage.CSharpCode)
        {
            string temporaryStart = "";
            string currentStart = "";
            if (Extensions.StartsWith(start, '<'))
            {
                int startAngleBraceIndex = start.IndexOf('<');
                int startAngleBraceEndIndex = BracketHelper.FindClosingAngleBracket(start, startAngleBraceIndex);
                // If no closing bracket is found, both halves stay empty, so this side adds
                // nothing to the result.
                if (startAngleBraceEndIndex > -1)
                {
                    temporaryStart = start.Substring(startAngleBraceEndIndex + 1).TrimStart();
                    currentStart = start.Substring(startAngleBraceIndex, 1 + startAngleBraceEndIndex - startAngleBraceIndex);
                }
            }
            else
            {
                temporaryStart = start;
            }
            string previousTempStart = "";
            string previousCurrentStart = "";
            if (Extensions.StartsWith(this.typeStart, '<'))
            {
                int startAngleBraceIndex = this.typeStart.IndexOf('<');
                int startAngleBraceEndIndex = BracketHelper.FindClosingAngleBracket(this.typeStart, startAngleBraceIndex);
                if (startAngleBraceEndIndex > -1)
                {
                    previousTempStart = this.typeStart.Substring(startAngleBraceEndIndex + 1).TrimStart();
                    previousCurrentStart = this.typeStart.Substring(startAngleBraceIndex, 1 + startAngleBraceEndIndex - startAngleBraceIndex);
                }
            }
            else
            {
                previousTempStart = this.typeStart;
            }
            // The leading sections are compared untrimmed and the remainders trimmed, and a tie
            // keeps the existing value.
            this.typeStart = (currentStart.Length > previousCurrentStart.Length ? currentStart : previousCurrentStart) + (temporaryStart.Trim().Length > previousTempStart.Trim().Length ? temporaryStart : previousTempStart);
        }
        else if (start.Trim().Length > this.typeStart.Trim().Length)
        {
            this.typeStart = start;
        }

        // The first non-empty extends clause wins, and later parts cannot replace it.
        if (this.extendsClause.Length == 0)
        {
            this.extendsClause = extendsText;
        }
        // Like extends, the first non-empty implements clause is kept.
        if (App.SourceLanguage == CodeLanguage.CSharpCode
        && this.implementsClause.Length == 0)
        {
            this.implementsClause = implementsText;
        }
        foreach (string attributesBeforeObject in attributes)
        {
            // Empty strings skip the duplicate check, so each empty entry is appended even if one
            // is already present.
            if (attributesBeforeObject.Length == 0 || !this.attributesBeforeType.Contains(attributesBeforeObject))
            {
                this.attributesBeforeType.Add(attributesBeforeObject);
            }
        }
        foreach (string typeParametersAttributes in parameterAttributes)
        {
            if (typeParametersAttributes.Length == 0 || !this.typeParameterAttributes.Contains(typeParametersAttributes))
            {
                this.typeParameterAttributes.Add(typeParametersAttributes);
            }
        }
        // Unlike extends and implements, constraints take the last non-empty value seen.
        if (App.SourceLanguage == CodeLanguage.CSharpCode
        && constraints.Length > 0)
        {
            this.constraintsClause = constraints;
        }
        if (importsText.Length > 0)
        {
            string[] addImports = StringFunctions.SplitOutsideBrackets(importsText, ',', false);
            foreach (string import in addImports)
            {
                // Items are compared after trimming, so " A" and "A" count as the same import.
                if (!this.imports.Contains(import.Trim()))
                {
                    this.imports.Add(import.Trim());
                }
            }
        }
        // A newline is inserted before each merged part's lines so the bodies stay separated.
        this.bodyLines.Add(StringFunctions.NewLine);
        this.bodyLines.AddRange(lines);
    }
}
