/*
 * Rewrites one source line at a time, passed by ref, from VB-style syntax into C-family syntax. It
 * turns string comparisons into CompareTo calls, #...# dates into DateTime code, and type
 * characters into literal suffixes or nothing. It also turns bound calls into
 * GetUpperBound/GetLowerBound and "(Of ...)" lists into angle-bracket text, and it parenthesizes
 * If, ElseIf and loop conditions and builds case labels. Most methods read only the line and
 * shared helpers. The while-header method also scans the following lines, comments some of them
 * out in the caller's list and appends hoisted declarations to the output builder. Case conversion
 * reads the top of the state's _g2062 stack.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using LorriVik;
using InstantCSharp;

static partial class LineRewriter
{

#region "oddball methods"

/// <summary>
/// For each operator in _comparisonOperators that is followed by a string literal, rewrites "left
/// op \"s\"" as left.CompareTo("s") op 0, so a comparison like a &gt; "m" becomes a.CompareTo("m")
/// &gt; 0 on the default target.
/// </summary>
internal static void _g1622(ref string line)
{
if (line.IndexOf('>') == -1 && line.IndexOf('<') == -1)
return;

for (int operatorIndex = 0; operatorIndex < _comparisonOperators.Length; operatorIndex++)
{
// Normalizes op" to op " so the search below only has to match the spaced spelling.
StringFunctions.ReplaceWord(ref line, _comparisonOperators[operatorIndex] + "\"", _comparisonOperators[operatorIndex] + " \"", true);

int pos = -1;
// The "> 0" test means a match at index 0, which has no left operand, is never processed; a
// skipped match still advances because the next search starts at pos + 1.
while ((pos = StringFunctions.IndexOfInCode(line, _comparisonOperators[operatorIndex] + " \"", pos + 1)) > 0)
{
char previous = StringFunctions.PreviousNonWhitespaceChar(line, pos - 1);
// A ">" whose previous non-blank character is '=' (the "=>" form) is left unchanged.
if (previous == '=' && _comparisonOperators[operatorIndex] == ">")
continue;

if (previous.ToString() == "\"")
continue;

// The right operand is read starting from the last character of the operator; its text is then
// located again from pos to get the span end.
string rightOperand = GlobalMembers.GetNextExpression(line, pos + _comparisonOperators[operatorIndex].Length - 1, OperatorPrecedence.None);

int rightStart = Extensions.IndexOfOrdinal(line, rightOperand, pos);
int rightEnd = rightStart + rightOperand.Length;

// The replaced span runs from the start of the trimmed left operand to the end of the right
// operand, so both operands and the operator are replaced in one step.
string leftOperand = GlobalMembers.GetLastExpression(line, pos, OperatorPrecedence.None).Trim();
int leftStart = Extensions.LastIndexOfOrdinal(line, leftOperand, pos);
// C++ output uses "->CompareTo", Java uses lowercase "compareTo", and every other target uses
// ".CompareTo".
if (App.TargetLanguage == CodeLanguage.CPlusCode)
StringFunctions.ReplaceAt(ref line, leftStart, rightEnd - leftStart, leftOperand + "->CompareTo(" + rightOperand + ") " + _comparisonOperators[operatorIndex] + " 0");
else if (App.TargetLanguage == CodeLanguage.JavaCode)
StringFunctions.ReplaceAt(ref line, leftStart, rightEnd - leftStart, leftOperand + ".compareTo(" + rightOperand + ") " + _comparisonOperators[operatorIndex] + " 0");
else
StringFunctions.ReplaceAt(ref line, leftStart, rightEnd - leftStart, leftOperand + ".CompareTo(" + rightOperand + ") " + _comparisonOperators[operatorIndex] + " 0");
}
}
}

/// <summary>
/// Works in two passes: first #...# date literals are replaced, then type characters after numbers
/// and identifiers are turned into suffixes or removed.
/// </summary>
internal static void _g1623(ref string line)
{
int dateStart = -1;
while ((dateStart = StringFunctions.IndexOfInCode(line, "#", dateStart + 1, true, true, false)) > -1)
{
int dateEnd = StringFunctions.IndexOfInCode(line, "#", dateStart + 1, true, true, false);
// Only a '#' with a later '#' forms a candidate; if the text between them fails IsDateLiteralText,
// the search resumes one character later, so the closing '#' can be tried as an opening one.
if (dateEnd > dateStart)
{
string dateText = line.Substring(dateStart + 1, dateEnd - dateStart - 1);
if (cGeneral2.IsDateLiteralText(dateText))
{
string[] dateParts;
if (dateText.IndexOf('-') > -1)
dateParts = dateText.Split('-');
else
dateParts = dateText.Split('/');

bool yearFirst;
// A four-character first part is read as year-first (yyyy-m-d); any other length is read as
// month/day/year.
if (dateParts[0].Length == 4)
yearFirst = true;
else
yearFirst = false;

// Exactly three parts produce, for example, #m/d/yyyy# → new System.DateTime(yyyy, m, d); any
// other count falls back to System.Convert.ToDateTime on the raw text.
if (dateParts.Length == 3)
{
string month;
string day;
string year;

if (yearFirst)
{
year = dateParts[0].Trim();
month = dateParts[1].Trim();
day = dateParts[2].Trim();
}
else
{
month = dateParts[0].Trim();
day = dateParts[1].Trim();
year = dateParts[2].Trim();
}

// The length 1 + dateEnd - dateStart covers both '#' marks.
StringFunctions.ReplaceAt(ref line, dateStart, 1 + dateEnd - dateStart, "new System.DateTime(" + year + ", " + month + ", " + day + ")");
}
else
StringFunctions.ReplaceAt(ref line, dateStart, 1 + dateEnd - dateStart, "System.Convert.ToDateTime(\"" + dateText + "\")");
}
}
}


if (line.IndexOfAny(_typeCharacters) > -1)
{
for (int charIndex = 0; charIndex < _typeCharacters.Length; charIndex++)
{
int pos = -1;
// Matches at index 0 are skipped because line[pos - 1] is read below.
while ((pos = StringFunctions.IndexOfInCode(line, _typeCharacters[charIndex], pos + 1, false)) > 0)
{
// A type character preceded by a space, such as a spaced "&" concatenation, is left alone.
if (line[pos - 1] == ' ')
continue;

if (_typeCharacters[charIndex] != '$')
{
string precedingText = StringFunctions.LastIdentifier(line.Substring(0, pos));
// After a numeric literal, & becomes L, # becomes R, ! becomes F and @ becomes D, and any other
// type character is deleted, so 10& becomes 10L.
if (NumberUtilities.IsNumber(precedingText))
{
if (_typeCharacters[charIndex] == '&')
{
StringFunctions.ReplaceAt(ref line, pos, 1, "L");
continue;
}
else if (_typeCharacters[charIndex] == '#')
{
StringFunctions.ReplaceAt(ref line, pos, 1, "R");
continue;
}
else if (_typeCharacters[charIndex] == '!')
{
StringFunctions.ReplaceAt(ref line, pos, 1, "F");
continue;
}
else if (_typeCharacters[charIndex] == '@')
{
StringFunctions.ReplaceAt(ref line, pos, 1, "D");
continue;
}
else
{
line = line.Remove(pos, 1);
continue;
}
}

// For hex-prefixed text, & becomes the L suffix and any other type character is dropped.
if (Extensions.StartsWithOrdinal(precedingText, "0X")) //  &H1F or &O057
{
if (line[pos] == '&')
{
StringFunctions.ReplaceAt(ref line, pos, 1, "L");
continue;
}

line = line.Remove(pos, 1);
continue;
}
}

// A type character directly after an identifier, digit or underscore is treated as a suffix and
// removed, except in the '&' cases below.
if (IdentifierHelper.IsIdentifierLetter(line[pos - 1]) || Char.IsDigit(line[pos - 1])
                || line[pos - 1] == '_')
{
// but allow these: 
// otherArray[i + &1][j + &1] = monovar_1;
// Var(Index &1) = "ABC"

if (pos + 1 < line.Length && _typeCharacters[charIndex] == '&')
{
// An '&' followed by an identifier or digit is kept as an operator.
char nextChar = StringFunctions.NextNonWhitespaceChar(line, pos + 1);
if (IdentifierHelper.IsIdentifierStart(nextChar) || Char.IsDigit(nextChar))
continue;

if (nextChar == '(') // Mid.Length() - &1)
{
int parenPos = line.IndexOf('(', pos + 1);
// A "(" that is not immediately closed means a call with arguments follows, so the '&' stays; an
// empty "()" lets it be removed.
if (StringFunctions.NextNonWhitespaceChar(line, parenPos + 1) != ')')
continue;
}
}

line = line.Remove(pos, 1);
}
}
}
}
}

/// <summary>
/// Turns "a != b" at operatorPos into "! (a == b)", with the "! (" inserted at notPos. Both ref
/// positions are then moved forward by three characters so the caller's indices still point at the
/// same text.
/// </summary>
internal static void _g1624(ref string line, ref int notPos, ref int operatorPos)
{
// change "!=" to "=="
StringFunctions.ReplaceAt(ref line, operatorPos, 2, "==");


// insert ")" at the appropriate spot to surround the comparison

string rightOperand = GlobalMembers.GetNextExpression(line, operatorPos + 1, OperatorPrecedence.None).Trim();
// The operand is trimmed, so this search finds where its text actually starts at or after the
// operator.
int rightStart = Extensions.IndexOfOrdinal(line, rightOperand, operatorPos);
int rightEnd = rightStart + rightOperand.Length;
// The ")" is inserted before "! (" because notPos lies earlier in the line; inserting at notPos
// first would shift rightEnd.
line = line.Insert(rightEnd, ")");


// insert Not before the variable
line = line.Insert(notPos, "! (");
notPos = notPos + "! (".Length;
operatorPos = operatorPos + "! (".Length;
}

/// <summary>
/// Rewrites functionName(arr) or functionName(arr, n) into arr.GetUpperBound(d) or
/// arr.GetLowerBound(d), where d is "0" or NumberUtilities.SubtractOne(n). Calls with three or more
/// arguments are left as they are.
/// </summary>
static void _m4(ref string line, string functionName)
{
if (line.IndexOf('(') == -1)
return;

if (StringFunctions.IndexOfInCode(line, functionName, 0) == -1)
return;

int pos = -1;

while (line.Length > pos + 1 && (pos = StringFunctions.IndexOfUnqualifiedWord(line, functionName + "(", pos + 1)) > -1)
{
int openPos = pos + functionName.Length;
int closePos = BracketHelper.FindMatchingClose(line, openPos, BracketType.Round);
string argumentText = BracketHelper.GetBracketContents(line, openPos, closePos).Trim();
string[] arguments = StringFunctions.SplitOutsideBrackets(argumentText, ',', false);
string arrayName = arguments[0].Trim();
string dimension;

if (arguments.Length == 1)
dimension = "0";
else if (arguments.Length == 2)
{
dimension = arguments[1].Trim();
dimension = NumberUtilities.SubtractOne(dimension);
// For two arguments the bracket contents are cut down to the array name first, so "X(a, 2)"
// becomes "X(a)".
StringFunctions.ReplaceAt(ref line, openPos + 1, closePos - openPos - 1, arguments[0].Trim());
}
else
continue;

string methodName;
// Only the exact UBound name selects GetUpperBound; any other function name gives GetLowerBound.
if (functionName == "Microsoft.VisualBasic.Information.UBound")
methodName = "GetUpperBound";
else
methodName = "GetLowerBound";

// The array name is widened to "a.GetUpperBound(1", the original ")" closes the new call, and
// removing "X(" next leaves "a.GetUpperBound(1)".
StringFunctions.ReplaceAt(ref line, openPos + 1, arrayName.Length, arrayName + "." + methodName + "(" + dimension);


line = line.Remove(pos, functionName.Length + "(".Length);
StringFunctions.ReplaceWord(ref line, " )", ")", true, true, true);
StringFunctions.ReplaceWord(ref line, "( ", "(", true, true, true);
}
}

/// <summary>
/// Finds the first "(" + Keywords.Of in code within [minPos, maxPos] (-1 disables a bound) and
/// builds angle-bracket text from it. The text is put back in place, or only removed when
/// removeOnly is true, and it is always returned in genericText. Returns true only when such a span
/// was found.
/// </summary>
internal static bool Copyright_LorriVik_g1625(ref string line, out string genericText, bool removeOnly, int minPos, int maxPos) // for the detection of Generics L<T>
{
genericText = "";
if (line.IndexOf('(') == -1)
return false;

int start = StringFunctions.IndexOfInCode(line, "(" + Keywords.Of, 0); // usually the beginning


if (start == -1)
return false;

if (minPos > -1 && start < minPos)
return false;

if (maxPos > -1 && start > maxPos)
return false;

int closePos = BracketHelper.FindMatchingClose(line, start, BracketType.Round);

// For "List(Of Integer)", start is 4, closePos is 15 and length is 12, so the argument text is
// Substring(8, 7), which is "Integer".
int length = 1 + closePos - start;

// Spans shorter than six characters, such as "(Of )", carry no argument and give "<>".
if (length < 6)
genericText = "<>";
else
{
string argumentText = line.Substring(start + 4, length - 5);
string memberName = "";


// A member access right after the closing bracket is cut from the line and moved behind the angle
// brackets, so "(Of T).Name" becomes "<T>.Name".
if (line.Length > closePos + 1 && line[closePos + 1] == '.')
{
memberName = IdentifierHelper.GetLeadingQualifiedIdentifier(line.Substring(closePos + 2));

if (memberName.Length > 0)
line = line.Remove(closePos + 1, 1 + memberName.Length);
}


string[] arguments = StringFunctions.SplitOutsideBrackets(argumentText, ',', false);

string result = "";

for (int argIndex = 0; argIndex < arguments.Length; argIndex++)
{
if (argIndex > 0)
result += ", ";

string argument = arguments[argIndex].Trim();
string nestedGeneric;
// The recursive call rewrites nested "(Of" lists inside each argument in place.
Copyright_LorriVik_g1625(ref argument, out nestedGeneric, false, -1, -1); // for nested generics


// An argument wrapped in brackets is split into parts; a part with an As word is reordered as
// "type name", and other parts are kept as they are.
if (Extensions.StartsWith(argument, '(') && Extensions.EndsWith(argument, ')')) // Arrays of Generics
{
int arrayClose = BracketHelper.FindMatchingClose(argument, 0, BracketType.Round);
if (arrayClose > -1)
{
string arrayContent = BracketHelper.GetBracketContents(argument, 0, arrayClose).Trim();

if (arrayContent.Length > 0)
{
string[] arrayParts = StringFunctions.SplitOutsideBrackets(arrayContent, ',', false);
argument = "(";

for (int partIndex = 0; partIndex < arrayParts.Length; partIndex++)
{
if (partIndex > 0)
argument += ", ";
string part = arrayParts[partIndex].Trim();

int markerPos = StringFunctions.IndexOfUnqualifiedWord(part, Keywords.As, 0);

if (markerPos > -1) // `1[Int32, Long]
{
string afterMarker = part.Substring(markerPos + Keywords.As.Length).TrimStart();
string beforeMarker = part.Substring(0, markerPos).TrimEnd();
StaticVars.ConvertUndefinedTypesKeyToBrackets(ref afterMarker);
argument = argument + afterMarker + " " + beforeMarker; // Int32`1
// When useGenericTypeParametersInConversion is set, each type found is recorded through
// AddUsedItem.
if (PreprocessDirectiveStack.useGenericTypeParametersInConversion)
SharedHelpers.AddUsedItem(afterMarker);
}
else
{
StaticVars.ConvertUndefinedTypesKeyToBrackets(ref part); // for conventional arrays
argument = argument + part;

if (PreprocessDirectiveStack.useGenericTypeParametersInConversion)
SharedHelpers.AddUsedItem(part);
}
}

argument += ")";
}
}
}
else // normal
{
StaticVars.ConvertUndefinedTypesKeyToBrackets(ref argument); // for conventional arrays

if (PreprocessDirectiveStack.useGenericTypeParametersInConversion)
{
string identifier = IdentifierHelper.GetLeadingQualifiedIdentifier(argument);
if (identifier.Length > 0)
SharedHelpers.AddUsedItem(identifier);
}
}


result += argument;
}

genericText = "<" + result + ">";
if (memberName.Length > 0)
genericText = genericText + "." + memberName;

if (App.TargetLanguage == CodeLanguage.CSharpCode)
StatementConverter.ConvertTypeNames(ref genericText);
}

// The span is removed in every case, so removeOnly callers get the converted text only through
// genericText.
line = line.Remove(start, length);
if (!removeOnly)
line = line.Insert(start, genericText);
return true;
}

/// <summary>
/// Parenthesizes an If condition once its trailing keyword is removed. A condition that is already
/// fully enclosed is left as it is.
/// </summary>
internal static void _g1626(ref string line)
{
LineConversion.RemoveTrailingKeyword(ref line);

if (GlobalMembers.IsEncapsulatedByParentheses(line.Trim().Substring(Keywords.If.Length).TrimStart()))
{
StringFunctions.ReplaceWord(ref line, Keywords.If, Keywords.If, false);
return;
}

// "If x" becomes "If (x" and "If(a) Or (b)" becomes "If ((a) Or (b)"; the ")" appended below
// balances either form.
if (StringFunctions.StartsWithWord(line.TrimStart(), Keywords.If + " "))
StringFunctions.ReplaceWord(ref line, Keywords.If + " ", Keywords.If + " (", false);
else if (StringFunctions.StartsWithWord(line.TrimStart(), Keywords.If + "("))
StringFunctions.ReplaceWord(ref line, Keywords.If, Keywords.If + " (", false);

line = line + ")";
}

/// <summary>
/// Same as the If rewrite, but for lines that start with Keywords.CSharpElseIf; other lines lose
/// only their trailing keyword.
/// </summary>
internal static void _g1627(ref string line)
{
LineConversion.RemoveTrailingKeyword(ref line);

if (StringFunctions.StartsWithWord(line.TrimStart(), Keywords.CSharpElseIf))
{
if (GlobalMembers.IsEncapsulatedByParentheses(line.Trim().Substring(Keywords.CSharpElseIf.Length).TrimStart()))
{
StringFunctions.ReplaceWord(ref line, Keywords.CSharpElseIf, Keywords.CSharpElseIf, false);
return;
}


if (StringFunctions.StartsWithWord(line.TrimStart(), Keywords.CSharpElseIf + " "))
StringFunctions.ReplaceWord(ref line, Keywords.CSharpElseIf + " ", Keywords.CSharpElseIf + " (", false);
else if (StringFunctions.StartsWithWord(line.TrimStart(), Keywords.CSharpElseIf + "("))
StringFunctions.ReplaceWord(ref line, Keywords.CSharpElseIf, Keywords.CSharpElseIf + " (", false);


line = line + ")";
}
}

/// <summary>
/// Converts a LoopUntil closer into "} While ( Not cond)", which ends the block and negates the
/// condition, so "&lt;LoopUntil&gt; (done)" becomes "} &lt;While&gt; ( Not (done))".
/// </summary>
internal static void _g1628(ref string line) // Select Case {case}
{
string condition = line.Trim().Substring(Keywords.LoopUntil.Length).TrimStart();


if (GlobalMembers.IsEncapsulatedByParentheses(condition))
{
// Only one of these two replacements matches, depending on whether a space or "(" follows the
// keyword.
StringFunctions.ReplaceWord(ref line, Keywords.LoopUntil + " ", "} " + Keywords.While + " ( Not ", false);
StringFunctions.ReplaceWord(ref line, Keywords.LoopUntil + "(", "} " + Keywords.While + " ( Not (", false);
line = line + ")";
return;
}

// When IsArrayDeclarationWithoutPointerInitialization holds for the condition, it is wrapped in an
// extra pair of brackets, so two closers are appended.
if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(condition))
{
StringFunctions.ReplaceWord(ref line, Keywords.LoopUntil + " ", "} " + Keywords.While + " ( Not (", false);
line = line + "))";
return;
}

StringFunctions.ReplaceWord(ref line, Keywords.LoopUntil + " ", "} " + Keywords.While + " ( Not ", false);
line = line + ")";
}

/// <summary>
/// Converts a LoopWhile closer into "} While" followed by the condition, adding brackets only when
/// the condition is not already fully enclosed.
/// </summary>
internal static void _g1629(ref string line) // Select {case}
{
string condition = line.Trim().Substring(Keywords.LoopWhile.Length).TrimStart();

if (GlobalMembers.IsEncapsulatedByParentheses(condition))
{
StringFunctions.ReplaceWord(ref line, Keywords.LoopWhile + " ", "} " + Keywords.While + " ", false);
StringFunctions.ReplaceWord(ref line, Keywords.LoopWhile + "(", "} " + Keywords.While + "(", false);
}
else
{
StringFunctions.ReplaceWord(ref line, Keywords.LoopWhile + " ", "} " + Keywords.While + " (", false);
line = line + ")";
}
}

/// <summary>
/// Normalizes a DoWhile, While or DoUntil header to While with a bracketed, and for Until negated,
/// condition. It then hoists qualifying declarations from the loop body via _g1631.
/// </summary>
internal static void Copyright_LorriVik_g1630(ref string line, List<string> lines, int lineIndex, StringBuilder output) // For Case
{
bool isParenthesized = false;

if (StringFunctions.StartsWithWord(line.TrimStart(), Keywords.DoWhile))
{
isParenthesized = GlobalMembers.IsEncapsulatedByParentheses(line.Trim().Substring(Keywords.DoWhile.Length).TrimStart());

if (isParenthesized)
StringFunctions.ReplaceWord(ref line, Keywords.DoWhile, Keywords.While, false);
else
StringFunctions.ReplaceWord(ref line, Keywords.DoWhile + " ", Keywords.While + " (", false);
}
else if (StringFunctions.StartsWithWord(line.TrimStart(), Keywords.While))
{
isParenthesized = GlobalMembers.IsEncapsulatedByParentheses(line.Trim().Substring(Keywords.While.Length).TrimStart());

if (isParenthesized)
StringFunctions.ReplaceWord(ref line, Keywords.While, Keywords.While, false);
else
StringFunctions.ReplaceWord(ref line, Keywords.While + " ", Keywords.While + " (", false);
}
else if (StringFunctions.StartsWithWord(line.TrimStart(), Keywords.DoUntil))
{
string condition = line.Trim().Substring(Keywords.DoUntil.Length).TrimStart();

isParenthesized = GlobalMembers.IsEncapsulatedByParentheses(condition);
if (isParenthesized)
{
StringFunctions.ReplaceWord(ref line, Keywords.DoUntil + " ", Keywords.While + " ( Not ", false);
StringFunctions.ReplaceWord(ref line, Keywords.DoUntil + "(", Keywords.While + " ( Not (", false);
// The enclosed Until form gets its extra ")" here, and isParenthesized stops a second one; the
// array form gets one here and one below, matching its "( Not (".
line = line + ")";
}
else if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(condition))
{
StringFunctions.ReplaceWord(ref line, Keywords.DoUntil + " ", Keywords.While + " ( Not (", false);
line = line + ")";
}
else
StringFunctions.ReplaceWord(ref line, Keywords.DoUntil + " ", Keywords.While + " ( Not ", false);
}


if (!isParenthesized)
line = line + ")";



// FindEndWhileLoop returns -1 when no end is found, and then no declarations are hoisted.
int endIndex = CSharpMethods.FindEndWhileLoop(lines, lineIndex);

if (endIndex > -1)
_g1631(line, lines, lineIndex, endIndex, output);
}

internal static void _g1631(string line, List<string> lines, int startIndex, int endIndex, StringBuilder output)
{
for (int index = startIndex + 1; index < endIndex; index++)
{
string current = lines[index].Trim();

if (Copyright_LorriVik_m5(current, lines, index))
{
string declaration = CodeConverter.Copyright_LorriVik_g2030(current, true, false, null, false, true, "").Trim();

StatusList.AddAStatusMessage(output, ConversionNote.NoEquivalentToVBImplicitOnceOnlyVariableInitializationWithinLoops);
output.Append(StringFunctions.NewLine + StringFunctions.GetLeadingWhitespace(line) + declaration);
lines[index] = GlobalMembers.CommentOut(lines[index]);
}
}
}

/// <summary>
/// Accepts a bare "Dim" with no '=', no '(' and no "As New" when the variable's next use after
/// lineIndex is not a For or For Each header.
/// </summary>
static bool Copyright_LorriVik_m5(string line, List<string> lines, int lineIndex)
{
if (line.IndexOf('=') == -1 && line.IndexOf('(') == -1 && StringFunctions.StartsWithWord(line, "Dim ") && StringFunctions.IndexOfUnqualifiedWord(line, "As New", 0) == -1)
{
string variableName = cGeneral2.GetFieldOrVariableNameOnly(line);

if (variableName.Length > 0)
{
int foundIndex;
if (CSharpMethods.FindLine(lines, variableName, DimConversionTypes.Local, lineIndex + 1, false, false, out foundIndex, ""))
{
string foundLine = lines[foundIndex].TrimStart();
if (Extensions.StartsWithOrdinal(foundLine, variableName + " =") || Extensions.StartsWithOrdinal(foundLine, variableName + "="))
{
// Accepts an assignment only if the variable appears more than once on that line: "x = x + 1"
// reads the old value and returns true, while "x = 5" returns false.
if (StringFunctions.LastIndexOfUnqualifiedWord(foundLine, variableName, foundLine.Length - 1) != StringFunctions.IndexOfUnqualifiedWord(foundLine, variableName, 0))
return true; // multiple read OK
else
return false;
}
else if (StringFunctions.StartsWithWord(foundLine, Keywords.For + ' ' + variableName))
return false;
else if (StringFunctions.StartsWithWord(foundLine, Keywords.For + ' ' + Keywords.Each + ' ' + variableName))
return false;
else
return true; // multiple read is OK AS LONG AS IT IS AFTER WHERE THIS VTB VAR IS USED
}
else
return false;

}
}
// Lines that fail the initial test, have no variable name, or whose variable is never found again
// return false.
return false;
}

#endregion

#region "single named operations"

/// <summary>
/// Converts a Case line into one or more case labels ending with ':'; Case Else becomes the default
/// label, with isCaseElse set.
/// </summary>
internal static void _g1632(ref string line, ConversionState state, out bool isCaseElse)
{
if (StringFunctions.EqualsIgnoreCase(line.Trim(), Keywords.CaseElse))
{
isCaseElse = true;
StringFunctions.ReplaceWord(ref line, Keywords.CaseElse, Keywords.Default, false);
line = line + ":";
return;
}

isCaseElse = false;

// The "Is =" prefix is removed only for single-value lines; lines with commas keep it.
if (line.IndexOf('=') > -1 && StringFunctions.StartsWithWord(line.TrimStart(), Keywords.Case + " IS =", true, false) && line.IndexOf(',') == -1)
{
StringFunctions.ReplaceWord(ref line, " Is = ", " ", false);
StringFunctions.ReplaceWord(ref line, " Is =", " ", false);
}


string indent = StringFunctions.GetLeadingWhitespace(line);
int pos = StringFunctions.IndexOfUnqualifiedWord(line, Keywords.Case, 0);
string caseText = line.Substring(pos + Keywords.Case.Length).Trim();
string[] caseParts = StringFunctions.SplitOutsideBrackets(caseText, ',', true);


if (caseParts.Length == 1)
{
_m6(ref caseText, state);
line = indent + Keywords.Case + " " + caseText + ":";
}
else // multiple Is's ---- NOT ALLOWED IN VB.NET
{
// Comma-separated values give one label per value with the original indentation, so "Case 1, 2"
// yields two labels on separate lines.
line = "";

for (int partIndex = 0; partIndex < caseParts.Length; partIndex++)
{
string part = caseParts[partIndex].Trim();
_m6(ref part, state);

line += indent + Keywords.Case + " " + part + ":";
if (partIndex < caseParts.Length - 1)
line = line + StringFunctions.NewLine;
}
}
}

/// <summary>
/// Adjusts a case value using the top entry of state._g2062 and leaves it unchanged when the stack
/// is empty.
/// </summary>
static void _m6(ref string caseValue, ConversionState state)
{
if (state._g2062.Count > 0)
{
string enumName = state._g2062.Peek().Copyright_LorriVik_g1745;
if (enumName.Length > 0) // on an enum
{
if (IdentifierHelper.IsValidIdentifier(caseValue))
{
int lastDot = caseValue.LastIndexOf('.');
if (lastDot > -1)
{
string qualifier = caseValue.Substring(0, lastDot);
if (CommonConverter.IsEnumType(qualifier))
caseValue = "(" + enumName + ")" + caseValue; // may need a cast to switch from Integer to an enum name
}
}
}
else
{
// When no such name is set, TryCoerceToEnum is tried with the type name _g1746 and the value
// _g1747.
string typeName = state._g2062.Peek()._g1746;

if (typeName.Length > 0)
ConversionTarget.TryCoerceToEnum(ref caseValue, typeName, false, state._g2062.Peek()._g1747);
}
}
}

#endregion
}
