using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
internal static partial class _g1921
{
/// <summary>
/// Each line of source is rewritten and appended to output, with _g1238._g1243 between lines.
/// Top-level #define and #undef lines are pulled out, kept once each, and placed ahead of the code.
/// firstLineOffset records where the first kept line starts in output. usesMessageBox reports
/// whether a fully qualified MessageBox.Show call was shortened.
/// </summary>
internal static string _g1931(string source, out int firstLineOffset, bool isMarkup, string fileName, out bool usesMessageBox)
{
usesMessageBox = false;
bool needsSystemUsing = false;
StringBuilder output = new StringBuilder();
firstLineOffset = 0;
bool firstLineFound = false;
bool isWebHandler = false;
_g32 markupState = isMarkup ? new _g32() : null;
// Every #if and #elif expression seen so far is kept here, so a later #define or #undef can be
// checked against symbols already tested.
List<string> conditions = new List<string>();
List<string> defineLines = new List<string>();
// Only #if raises ifDepth, and #endif lowers it only while above zero, so a stray #endif cannot
// make it negative.
int ifDepth = 0;
List<string> lines = new List<string>();
lines.AddRange(_g1238._g1247(source));
string line = "";
// index starts at -1 because it is advanced at the top of the loop; the markup repeat path lowers
// it so the rewritten line is processed again.
int index = -1;
while (index < lines.Count - 1)
{
if (!AppUI.Copyright_LorriVik_g955 && App.Copyright_LorriVik_g15)
{
return "";
}
index = index + 1;
int currentIndex = index;
line = lines[index].TrimEnd('\r');
if (line == "ignore")
{
continue;
}
_g199.Copyright_LorriVik_g200(line, "FinalPass", fileName, false);
_g521._g536();
string trailingComment = "";
try
{
bool isComment = false;
if (line.Trim().Length >= 2)
{
if (_g1228._g1232(line.TrimStart(), "//"))
{
// The placeholder becomes a closing brace; isComment stays false here, so the new line goes
// through the code rewrites below.
if (line.TrimStart() == "//temp_closing_brace")
{
line = _g1238.Copyright_LorriVik_g1245(line) + "}";
}
else
{
int globalStart;
// Each span from DorbevoGlobalStart through its DorbevoGlobalEnd is cut out, and an unmatched
// start ends the loop; "//DorbevoGlobalStartFooDorbevoGlobalEnd" is cut to "//", which the trim
// then empties.
while ((globalStart = _g1228._g1234(line, "DorbevoGlobalStart", 0)) > -1)
{
int globalEnd = _g1228._g1234(line, "DorbevoGlobalEnd", globalStart);
if (globalEnd <= -1)
{
break;
}
int removeEnd = globalEnd + "DorbevoGlobalEnd".Length;
line = line.Remove(globalStart, removeEnd - globalStart);
if (_g1228._g1233(line.TrimEnd(), "//"))
{
line = line.TrimEnd('/', ' ');
}
}
// With 40 characters already written and a two-character separator, the offset is 42, because the
// line is appended after a separator.
if (!firstLineFound && _g521.Copyright_LorriVik_g530(line, lines, index))
{
if (output.Length == 0)
{
firstLineOffset = 0;
}
else 
{
firstLineOffset = output.Length + _g1238._g1243.Length;
}
firstLineFound = true;
}
isComment = true;
}
}
if (!isComment)
{
// Once the directive is seen, isWebHandler stays set and markup handling is skipped for every
// later line; the directive line itself bypasses the code rewrites.
if (_g1228._g1236(line, '<') > -1 && _g1228._g1236(line, '%') > -1 && _g1228._g1232(_g1228._g1229(line), "<%@WebHandler"))
{
isWebHandler = true;
}
else 
{
bool skipLine = false;
if (isMarkup && !isWebHandler)
{
bool lineChanged = false;
bool unusedFlag1;
bool unusedFlag2;
// _g39._g42 may rewrite line, move currentIndex or set skipLine; its two out flags are discarded.
_g39._g42(ref line, lines, ref currentIndex, true, markupState, ref lineChanged, ref skipLine, out unusedFlag1, out unusedFlag2);
}
if (!skipLine)
{
_g521._g546 = line;
if (_g1228._g1236(line, '#') > -1 && _g1228.Copyright_LorriVik_g1230(line.TrimStart(), '#'))
{
bool isDefine = _g1228._g1232(line.TrimStart(), "#define ");
bool isUndef = !isDefine && _g1228._g1232(line.TrimStart(), "#undef ");
if (isDefine || isUndef)
{
// Only directives outside every #if are hoisted; inside a block they stay where they are.
if (ifDepth == 0)
{
bool usedBeforeDefine = false;
string symbol;
if (isDefine)
{
symbol = _g446._g454(line.TrimStart().Substring("#define ".Length));
}
else 
{
symbol = _g446._g454(line.TrimStart().Substring("#undef ".Length));
}
// When the symbol already appeared in an earlier condition, the directive stays in place and
// _g521._g542 is notified; otherwise the line is recorded once and dropped here through continue.
foreach (string condition in conditions)
{
if (_g1238.Copyright_LorriVik_g1275(condition, symbol, 0, false, true) > -1)
{
usedBeforeDefine = true;
break;
}
}
if (usedBeforeDefine)
{
_g521._g542(Copyright_LorriVik_g520.TestForThisDefineOccursBeforeTheDefine);
}
else 
{
if (!defineLines.Contains(line.TrimStart()))
{
defineLines.Add(line.TrimStart());
}
continue;
}
}
}
else if (_g1228._g1232(line.TrimStart(), "#if ") || _g1228._g1232(line.TrimStart(), "#elif "))
{
// The expression is the trimmed text after the first space; #elif adds to conditions but not to
// ifDepth.
int spacePos = _g1228._g1236(line.TrimStart(), ' ');
string expression = line.TrimStart().Substring(spacePos + 1).Trim();
conditions.Add(expression);
if (_g1228._g1232(line.TrimStart(), "#if "))
{
ifDepth = ifDepth + 1;
}
}
else if (_g1228._g1232(line.TrimStart(), "#endif") && ifDepth > 0)
{
ifDepth = ifDepth - 1;
}
}
else 
{
int operatorPos = line.Length;
// The search starts at the line's end and resumes just before each match, so a replacement only
// changes text at or after positions already visited.
while ((operatorPos = _g1238._g1278(line, "DorbevoTempSpecialIfOperator(", operatorPos - 1, false, true)) > -1)
{
int openParen = _g1228._g1236(line, '(', operatorPos);
int closeParen = _g123._g128(line, openParen, _g122.Round);
if (closeParen > -1)
{
string arguments = _g123._g124(line, openParen, closeParen).Trim();
string[] parts = _g1238._g1272(arguments, ',', false);
// With three arguments, "DorbevoTempSpecialIfOperator(a == null, null, a.B)" has checkedValue "a",
// falseValue "a.B" and memberAccess ".B", and becomes "a?.B"; the middle argument is not examined.
if (parts.Length == 3)
{
string test = parts[0].Trim();
if (_g1228._g1233(test, "== null"))
{
string checkedValue = test.Substring(0, test.Length - " == null".Length);
string falseValue = parts[2].Trim();
if (_g1228._g1232(falseValue, checkedValue))
{
string memberAccess = falseValue.Substring(checkedValue.Length);
string replacement = checkedValue + "?" + memberAccess;
_g1238._g1266(ref line, operatorPos, 1 + closeParen - operatorPos, replacement);
}
}
}
}
}
// The first line handled as code sets firstLineOffset if no comment line has already done so.
if (!firstLineFound)
{
if (output.Length == 0)
{
firstLineOffset = 0;
}
else 
{
firstLineOffset = output.Length + _g1238._g1243.Length;
}
firstLineFound = true;
}
_g844._g866(ref line, out trailingComment);
if (trailingComment.Length > 0)
{
int globalStart;
// Each DorbevoGlobalStart...DorbevoGlobalEnd marker names a type. That type is prefixed with
// "global::" in the code, any doubled prefix is collapsed, and the marker is cut out of the
// comment.
while ((globalStart = _g1228._g1234(trailingComment, "DorbevoGlobalStart", 0)) > -1)
{
int globalEnd = _g1228._g1234(trailingComment, "DorbevoGlobalEnd", globalStart);
if (globalEnd <= -1)
{
break;
}
int nameStart = globalStart + "DorbevoGlobalStart".Length;
string typeName = trailingComment.Substring(nameStart, globalEnd - nameStart);
_g1238._g1268(ref line, typeName, "global::" + typeName, true, false, true);
_g1238._g1268(ref line, "global::global::", "global::", true, false, true);
int removeEnd = globalEnd + "DorbevoGlobalEnd".Length;
trailingComment = trailingComment.Remove(globalStart, removeEnd - globalStart);
}
Copyright_LorriVik_g1055._g1064(line, output, ref trailingComment);
// A line that is exactly "oninit_token;" is dropped, but this check only runs when a trailing
// comment was found.
if (line.Trim() == "oninit_token;") 
{
continue;
}
}
Copyright_LorriVik_g495._g497(ref line, lines, index);
if (_g844._g858(line, lines, ref currentIndex, trailingComment))
{
continue;
}
// "Async" is changed to "async" only on lines that contain "=>".
if (_g1228._g1234(line, "=>") > -1)
{
_g1238._g1268(ref line, "Async", "async", false, false, true);
}
Copyright_LorriVik_g1490._g1492(ref line);
Copyright_LorriVik_g1490._g1496(ref line);
Copyright_LorriVik_g1490.Copyright_LorriVik_g1505(ref line);
Copyright_LorriVik_g1490._g1513(ref line);
Copyright_LorriVik_g1490.Copyright_LorriVik_g1515(ref line);
Copyright_LorriVik_g1490._g1504(ref line);
Copyright_LorriVik_g1490._g1503(ref line);
Copyright_LorriVik_g1490._g1502(ref line);
_g1238._g1268(ref line, "Microsoft.VisualBasic.MsgBoxResult", "DialogResult", true, false, false);
_g596.Copyright_LorriVik_g610(ref line, "SB", "");
_g596.Copyright_LorriVik_g610(ref line, "UB", "");
_g596.Copyright_LorriVik_g610(ref line, "D", "M");
_g596.Copyright_LorriVik_g610(ref line, "R", "D");
_g596.Copyright_LorriVik_g610(ref line, "S", "");
_g596.Copyright_LorriVik_g610(ref line, "I", "");
_g596.Copyright_LorriVik_g610(ref line, "UI", "U");
_g596.Copyright_LorriVik_g610(ref line, "US", "");
// C# does not allow a label directly before a closing brace, so " ;" adds an empty statement when
// the next line found by _g844._g869 begins with '}'.
if (_g1228._g1231(line, ':'))
{
int nextIndex = _g844._g869(lines, index + 1);
if (nextIndex > -1 && _g1228.Copyright_LorriVik_g1230(lines[nextIndex].TrimStart(), '}'))
{
line = line + " ;";
}
}
Copyright_LorriVik_g1490._g1541(ref line);
Copyright_LorriVik_g465._g484(ref line);
if (!isMarkup)
{
if (_g642.Copyright_LorriVik_g650 && !needsSystemUsing && _g292.Copyright_LorriVik_g300(line))
{
needsSystemUsing = true;
}
// Shortening the call here means that "using System.Windows.Forms;" must be added at the end, so
// the flag is raised.
if (_g1238.Copyright_LorriVik_g1275(line, "System.Windows.Forms.MessageBox.Show", 0, false, true) > -1)
{
_g1238._g1268(ref line, "System.Windows.Forms.MessageBox.Show", "MessageBox.Show", false, false, true);
usesMessageBox = true;
}
}
Copyright_LorriVik_g230._g283(ref line);
_g177._g193(ref line);
Copyright_LorriVik_g1490._g1514(ref line);
_g1101._g1128(ref line);
if (_g1852._g1883)
{
_g1828._g1851(ref line);
}
_g1393._g1406(ref line);
}
}
}
}
}
_g521._g537(output);
if (isMarkup)
{
// On repeat, the rewritten line is stored back and index is lowered, so the next iteration
// reprocesses it and nothing is appended this time.
bool repeat;
_g39.Copyright_LorriVik_g45(ref line, markupState, out repeat);
if (repeat)
{
lines[index] = line;
index = index - 1;
continue;
}
}
if (!isComment)
{
_g177._g184(ref line, lines, index, false);
}
line = _g1238.Copyright_LorriVik_g1300(line);
if (!_g177._g181)
{
_g844._g862(line, lines, index);
}
_g1219._g1226(ref line, ref trailingComment);
_g1393._g1402(ref line);
bool skip;
_g177.Copyright_LorriVik_g185(ref line, lines, ref index, out skip);
if (skip)
{
continue;
}
// The separator goes before every line but the first, so output has no leading separator, and any
// trailing comment is put back after " //".
if (output.Length == 0)
{
output.Append(line);
}
else 
{
output.Append(_g1238._g1243 + line);
}
if (trailingComment.Length > 0)
{
output.Append(" //" + trailingComment);
}
}
catch
{
// An exception from any step of a line is caught here; output is passed to _g521._g557, and the
// loop continues with the next line.
_g521._g557(output);
}
}
output.Replace("DorbevoTempFlag_", "");
string result = "";
// C# requires #define and #undef before any other token, so the hoisted lines go first, in the
// order first seen, followed by one extra separator.
if (defineLines.Count > 0)
{
foreach (string defineLine in defineLines)
{
result = result + defineLine + _g1238._g1243;
}
result = result + _g1238._g1243;
}
result = result + output.ToString();
_g1219._g1227(ref result);
// The insertion test is a plain substring search. Windows.Forms is inserted first and System
// second, so "using System;" ends up on top, and a blank line is added only when result did not
// already start with a using.
if (_g642.Copyright_LorriVik_g650)
{
if (usesMessageBox && !result.Contains("using System.Windows.Forms;"))
{
if (_g1228._g1232(result.TrimStart(), "using "))
{
result = "using System.Windows.Forms;" + _g1238._g1243 + result;
}
else 
{
result = "using System.Windows.Forms;" + _g1238._g1243 + _g1238._g1243 + result;
}
}
if (needsSystemUsing && !result.Contains("using System;"))
{
if (_g1228._g1232(result.TrimStart(), "using "))
{
result = "using System;" + _g1238._g1243 + result;
}
else 
{
result = "using System;" + _g1238._g1243 + _g1238._g1243 + result;
}
}
}
return result;
}
private static void _m6(object sender, DoWorkEventArgs e)
{
_g1926 request = e.Argument as _g1926;
// _g1888._g1891 holds "'" while _g39._g41 and _g1393._g1399 run and is switched to "//"
// afterwards.
_g1888._g1891 = "'";
if (request._g1924)
{
request._g1922 = _g39._g41(request._g1922);
if (App.Copyright_LorriVik_g15)
{
return;
}
}
int firstLineOffset;
string converted = _g1393._g1399(request._g1922, out firstLineOffset, true, request._g1924, request._g1923, request._g432);
if (App.Copyright_LorriVik_g15)
{
return;
}
_g1888._g1891 = "//";
_g429.Copyright_LorriVik_g440();
if (converted.Length > 0)
{
bool detected;
if (request._g1924)
{
detected = false;
_g642._g649 = false;
}
else 
{
detected = Copyright_LorriVik_g1640.Copyright_LorriVik_g1685(converted);
_g642._g649 = detected;
}
// _g1487 runs five times in a fixed category order, each time on a fresh list split from
// converted, so changes one call makes to its list are not seen by the next.
List<string> lines = new List<string>();
lines.AddRange(_g1238._g1247(converted));
Copyright_LorriVik_g1450._g1487(lines, _g743.TypesIndexersStaticsAndAssemblyBaseClassMembers, request._g1924, detected, request._g432);
if (App.Copyright_LorriVik_g15)
{
return;
}
lines = new List<string>();
lines.AddRange(_g1238._g1247(converted));
Copyright_LorriVik_g1450._g1487(lines, _g743.BaseClasses, request._g1924, detected, request._g432);
if (App.Copyright_LorriVik_g15)
{
return;
}
lines = new List<string>();
lines.AddRange(_g1238._g1247(converted));
Copyright_LorriVik_g1450._g1487(lines, _g743.Members, request._g1924, detected, request._g432);
if (App.Copyright_LorriVik_g15)
{
return;
}
lines = new List<string>();
lines.AddRange(_g1238._g1247(converted));
Copyright_LorriVik_g1450._g1487(lines, _g743.Fields, request._g1924, detected, request._g432);
if (App.Copyright_LorriVik_g15)
{
return;
}
lines = new List<string>();
lines.AddRange(_g1238._g1247(converted));
Copyright_LorriVik_g1450._g1487(lines, _g743.UserBaseClassMembers, request._g1924, detected, request._g432);
if (App.Copyright_LorriVik_g15)
{
return;
}
converted = _g1927(converted, false, false, null, request._g1924, detected);
int offset;
bool usesMessageBox;
// The offset and MessageBox flag are discarded; leading newlines and trailing whitespace are
// trimmed.
string result = _g1931(converted, out offset, request._g1924, request._g432, out usesMessageBox).TrimStart('\n', '\r').TrimEnd();
if (App.Copyright_LorriVik_g15)
{
return;
}
_g429._g442(ref result);
// The result is stored only when every stage has finished without a stop.
request.Copyright_LorriVik_g1925 = result;
}
}
internal static string _g1932(string source, bool option, bool isMarkup, string fileName)
{
App._g14 = true;
Copyright_LorriVik_g230._g286(source);
Copyright_LorriVik_g230._g233._g57(true, source, false);
try
{
_g1926 request = new _g1926(source, option, isMarkup, fileName);
if (AppUI.Copyright_LorriVik_g955)
{
_m6(null, new DoWorkEventArgs(request));
}
else 
{
_g1921._m3.RunWorkerAsync(request);
while (_g1921._m3.IsBusy)
{
AppUI.DoEvents();
}
}
return request.Copyright_LorriVik_g1925;
}
finally
{
// Both flags are cleared even when an exception escapes, so the next call does not start out
// stopped.
App.Copyright_LorriVik_g15 = false;
App._g14 = false;
}
}
}
