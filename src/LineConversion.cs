using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Windows.Forms;
static class LineConversion
{
internal const string WithinLoopSuffix = "WithinLoop";
internal const string DummyNewPrefix = "foo = new ";
private static bool? defaultOptionStrict;
private static bool? defaultOptionInfer;
private static bool? defaultOptionCompareText;
private static bool? fileOptionStrict;
private static bool? fileOptionInfer;
private static bool? fileOptionCompareText;
internal static bool IsOptionStrictOn
{
    get
    {
        // The file's own Option setting takes precedence over the project default. Unset at both
        // levels means Off.
        if(fileOptionStrict!=null)
        {
                return fileOptionStrict.Value;
        }
        else
        {
                return defaultOptionStrict!=null && defaultOptionStrict.Value;
        }
    }
}
internal static bool IsOptionInferOn
{
    get
    {
        if(fileOptionInfer!=null)
        {
                return fileOptionInfer.Value;
        }
        else
            if(defaultOptionInfer != null)
            {
                    return defaultOptionInfer.Value;
            }
            else
                if(_g719._g728)
                {
                        return true;
                }
                else
                {
                        return false;
                }
    }
}
internal static bool IsOptionCompareText
{
    get
    {
        if(fileOptionCompareText!=null)
        {
                return fileOptionCompareText.Value;
        }
        else
        {
                return defaultOptionCompareText!=null && defaultOptionCompareText.Value;
        }
    }
}
internal static void SetDefaultOptionStrict(bool value)
{
    defaultOptionStrict = value;
}
internal static void SetDefaultOptionInfer(bool value)
{
    defaultOptionInfer = value;
}
internal static void SetDefaultOptionCompareText(bool value)
{
    defaultOptionCompareText = value;
}
internal static string CompareMethodExpression
{
    get
    {
        if(IsOptionCompareText)
        {
                return "Microsoft.VisualBasic.CompareMethod.Text";
        }
        else
        {
                return "Microsoft.VisualBasic.CompareMethod.Binary";
        }
    }
}
/// <summary>
/// Resetting to null means "no setting", which is different from Off.
/// </summary>
internal static void ResetDefaultOptions()
{
    defaultOptionStrict = null;
    defaultOptionInfer = null;
    defaultOptionCompareText = null;
}
/// <summary>
/// Per-file settings need to be cleared before each file, so one file's Option statements do not
/// carry into the next.
/// </summary>
internal static void ResetFileOptions()
{
    fileOptionStrict = null;
    fileOptionInfer = null;
    fileOptionCompareText = null;
}
internal static readonly HashSet<string> ParameterlessObjectMethods = new HashSet<string>()
{
"GetEnumerator",
"GetHashCode",
"MemberwiseClone",
"GetType",
"GetTypeCode",
"ToString"
};
internal static readonly HashSet<string> ClearAndFinalizeMethods = new HashSet<string>()
{
"Clear",
"Finalize"
};
private static readonly List<string> declarationKeywords = new List<string>()
{
"Const",
"WithEvents",
"ReadOnly",
"Shared",
"Shadows"
};
/// <summary>
/// Maps VB keywords to their target equivalents. RestoreVbKeywords reverses this mapping, so each
/// value should map back to a single key.
/// </summary>
private static readonly Dictionary<string, string> keywordReplacements = new Dictionary<string, string>()
{
{
_g1332._g1351(Copyright_LorriVik_g2160._g2282),
Copyright_LorriVik_g2160.Copyright_LorriVik_g2285
},
{
"Me",
"this"
},
{
"MyBase",
"base"
},
{
_g1332._g1351(Copyright_LorriVik_g2160._g2279),
Copyright_LorriVik_g2160._g2279
},
{
_g1332._g1351(Copyright_LorriVik_g2160._g2329),
Copyright_LorriVik_g2160._g2329
},
{
_g1332._g1351(Copyright_LorriVik_g2160._g2249),
Copyright_LorriVik_g2160._g2249
},
{
_g1332._g1351(Copyright_LorriVik_g2160._g2311),
Copyright_LorriVik_g2160._g2311
}
};
internal static string ExtractParenthesesBeforeAs(string line)
{
    int i = _g1332.Copyright_LorriVik_g1375(line, Copyright_LorriVik_g2160.Copyright_LorriVik_g2185, 0, false, false, false);
    // Only parentheses that close immediately before the As keyword are returned, as in "x(3) As
    // Integer". Otherwise the result is an empty string.
    if(i > 0)
    {
        if(_g1332.Copyright_LorriVik_g1390(line, i - 1) == ')')
        {
            int closeParen = line.LastIndexOf(')', i - 1);
            int openParen = _g144._g151(line, closeParen, _g143.Round);
            return line.Substring(openParen, 1 + closeParen - openParen);
        }
    }
    return "";
}
internal static void BuildArrayCreation(string line, string typeArguments, string arrayBounds, string dimensions, out string rankSpecifier, out string initializer, out bool isArray, out bool hasInitializer)
{
    int asIndex = _g1332.Copyright_LorriVik_g1375(line, Copyright_LorriVik_g2160.Copyright_LorriVik_g2185, 0, false, false, false);
    // Arrays need both an As clause and non-empty dimensions. The initializer uses empty braces,
    // as in "= new Integer(4){}".
    if(asIndex > -1 && dimensions.Length > 0)
    {
        isArray = true;
        string typeName = line.Substring(asIndex + Copyright_LorriVik_g2160.Copyright_LorriVik_g2185.Length).TrimStart();
        initializer = " = new " + typeName + typeArguments + dimensions + "{}";
        rankSpecifier = GetRankSpecifier(arrayBounds);
        hasInitializer = true;
    }
    else
    {
        isArray = false;
        initializer = "";
        rankSpecifier = "";
        hasInitializer = false;
    }
}
internal static void InsertAccessModifier(ref string line, ref string accessModifier, bool isPublic)
{
    // Shared constructors get no access modifier.
    if(_g1332.Copyright_LorriVik_g1375(line, "Shared Sub New", 0) > -1)
    {
        return;
    }
    string modifier;
    // When the declaration starts with this keyword, that keyword itself is replaced by the chosen
    // modifier.
    if(_g1332._g1343(accessModifier, Copyright_LorriVik_g2160._g2203))
    {
        if(isPublic)
        {
            modifier = _g1332._g1351(Copyright_LorriVik_g2160._g2303);
        }
        else
        {
            modifier = _g1332._g1351(Copyright_LorriVik_g2160.Copyright_LorriVik_g2300);
        }
        _g1332._g1363(ref line, Copyright_LorriVik_g2160._g2203 + " ", modifier + " ", false);
        accessModifier = modifier;
        return;
    }
    foreach(string keyword in declarationKeywords)
    {
        if(_g1332._g1344(line.TrimStart(), keyword))
        {
            // A non-public declaration can still be made public, depending on the keyword and the
            // checks on the line below.
            if(isPublic ||
keyword == "ReadOnly" && _g1749._g111(line) ||
 keyword == "Shared" &&
(_g1749._g1774(line) ||
_g1749._g1772(line)) ||
keyword == "Shadows" &&
(_g1749._g1774(line) ||
_g1749._g1772(line)))
            {
                modifier = _g1332._g1351(Copyright_LorriVik_g2160._g2303);
            }
            else
            {
                modifier = _g1332._g1351(Copyright_LorriVik_g2160.Copyright_LorriVik_g2300);
            }
            _g1332._g1363(ref line, keyword, modifier + " " + keyword, false);
            accessModifier = modifier;
            // Only the first matching declaration keyword gets the modifier.
            break;
        }
    }
}
internal static bool IsXmlLiteralLine(string line)
{
    // The line counts as an XML literal only if it starts with '<', and not with "<%" or "</".
    return line.IndexOf('<') > -1 && _g1323.Copyright_LorriVik_g1325(line.TrimStart(), '<') && !_g1323._g1327(line.TrimStart(), "<%") && !_g1323._g1327(line.TrimStart(), "</");
}
internal static void ExpandAsNew(ref string line, int asIndex)
{
    string newExpression = line.Substring(asIndex + Copyright_LorriVik_g2160.Copyright_LorriVik_g2185.Length + 1);
    string typeName = _g526.Copyright_LorriVik_g535(newExpression.Substring(Copyright_LorriVik_g2160._g2279.Length));
    int typeIndex = _g1323.Copyright_LorriVik_g1330(newExpression, typeName);
    string typeText;
    // A generic type keeps its whole "(Of ...)" argument list, so the declared type matches the
    // constructed type.
    if(newExpression.IndexOf('(') > -1 && _g1332._g1344(newExpression.Substring(typeIndex + typeName.Length).TrimStart(), "(Of "))
    {
        int ofIndex = _g1332._g1374(newExpression, "(Of ", typeIndex);
        int closeIndex = _g144._g149(newExpression, ofIndex, _g143.Round);
        typeText = newExpression.Substring(typeIndex, 1 + closeIndex - typeIndex);
    }
    else
    {
        typeText = typeName;
    }
    // Rewrites "As New T(args)" into "As T = New T(args)". The 1 in the Substring skips the space
    // after As.
    line = line.Substring(0, asIndex + Copyright_LorriVik_g2160.Copyright_LorriVik_g2185.Length) + " " + typeText + " = " + newExpression;
}
internal static void NormalizeObjectMethodCase(ref string line, bool afterDot)
{
    foreach(string methodName in Copyright_LorriVik_g295._g324)
    {
        if(afterDot)
        {
            // The replacement text is the same as the search text. The call only changes letter
            // case, since the search does not match case.
            _g1332._g1363(ref line, '.' + methodName + '(', '.' + methodName + '(', false);
        }
        else
        {
            _g1332._g1366(ref line, methodName + '(', methodName + '(', false);
        }
    }
}
internal static void AddNewModifier(ref string line, string methodName)
{
    bool isThisAMethod = false;
    foreach(string objectMethod in Copyright_LorriVik_g295._g324)
    {
        if(_g1332._g1343(methodName, objectMethod))
        {
            isThisAMethod = true;
            break;
        }
    }
    int i;
    string parameterText;
    string[] parameters;
    // The modifier is added only for object method names, and only when the line has neither
    // "override" nor the keyword checked beside it.
    if(isThisAMethod &&
_g1332._g1371(line, "override", 0, false) == -1 && _g1332._g1371(line, Copyright_LorriVik_g2160._g2279, 0, false) == -1)
    {
        i = line.IndexOf('(');
        if(i > -1)
        {
            parameterText = _g144.Copyright_LorriVik_g145(line, i, _g143.Round).Trim();
            if(_g1332._g1343(methodName, "Equals"))
            {
                if(parameterText.Length > 0)
                {
                    parameters = _g1332.Copyright_LorriVik_g1370(parameterText, ',', false);
                    // Equals needs one or two parameters to get the modifier. Every other method
                    // name needs an empty parameter list.
                    if(parameters.Length == 1 || parameters.Length == 2)
                    {
                        if(App.Copyright_LorriVik_g35 == Copyright_LorriVik_g0.CSharpCode)
                        {
                            // C# puts the modifier in front of the declaration, while C++ puts it
                            // after.
                            line = _g1332._g1339(line) + Copyright_LorriVik_g2160._g2279 + " " + line.Trim();
                        }
                        else
                            if(App.Copyright_LorriVik_g35 == Copyright_LorriVik_g0.CPlusCode)
                            {
                                line = line.TrimEnd() + " " + Copyright_LorriVik_g2160._g2279;
                            }
                        return;
                    }
                }
            }
            else
                if(parameterText.Length == 0)
                {
                    if(App.Copyright_LorriVik_g35 == Copyright_LorriVik_g0.CSharpCode)
                    {
                        line = _g1332._g1339(line) + Copyright_LorriVik_g2160._g2279 + " " + line.Trim();
                    }
                    else
                        if(App.Copyright_LorriVik_g35 == Copyright_LorriVik_g0.CPlusCode)
                        {
                            line = line.TrimEnd() + " " + Copyright_LorriVik_g2160._g2279;
                        }
                }
        }
    }
}
internal static void OpenPropertiesNamespace(ref string line, string className, string namespaceName, string rootNamespace, StringBuilder output, bool indented, List<string> lines, int lineIndex)
{
    // Settings classes in the root namespace, or in no namespace, are wrapped in a Properties
    // namespace.
    if(className == "Settings")
    {
        if(namespaceName.Length == 0 || namespaceName == rootNamespace)
        {
            if(indented)
            {
                output.Append(_g1332._g1337 + _g1421.Copyright_LorriVik_g1450 + "namespace Properties" + _g1332._g1337 + _g1421.Copyright_LorriVik_g1450 + '{');
            }
            else
            {
                output.Append(_g1332._g1337 + "namespace Properties" + _g1332._g1337 + '{');
            }
            _g719.Copyright_LorriVik_g760("Properties");
            int endIndex;
            if(Copyright_LorriVik_g1840.Copyright_LorriVik_g1860(lines, Copyright_LorriVik_g2160._g2213, Copyright_LorriVik_g1410.Global, lineIndex + 1, true, false, out endIndex, ""))
            {
                // A matching End Namespace is inserted after the block end. When indented, the
                // whole block is shifted by one indent to sit inside the new namespace.
                lines.Insert(endIndex + 1, "End Namespace");
                if(indented)
                {
                    line = _g1421.Copyright_LorriVik_g1450 + line;
                    for(int i = lineIndex;i <= endIndex;i++)
                    {
                        lines[i] = _g1421.Copyright_LorriVik_g1450 + lines[i];
                    }
                }
            }
        }
    }
}
internal static void RegisterCatchVariable(ref string line, string variableName, List<_g1729> catchVariables)
{
    _g1729 catchVariable = new _g1729();
    catchVariable._g267 = variableName;
    string part1;
    string part2;
    string part3;
    // When the name does not split into three parts, nothing changes and the variable is not
    // recorded.
    if(_g2427._g916(variableName, out part1, out part2, out part3))
    {
        catchVariable._g1123 = part1;
        catchVariable.Copyright_LorriVik_g1730 = part2;
        catchVariable._g1731 = part3;
    }
    else
    {
        return;
    }
    line = _g943._g959(line);
    _g602._g618(_g599.ExceptionVariablesOnlyDeclaredInCatch);
    catchVariables.Add(catchVariable);
}
internal static void RegisterForEachVariable(ref string line, string variableName, List<string> lines, int lineIndex, string rankSpecifier, List<_g1732> forEachVariables, out bool declarationRemoved)
{
    declarationRemoved = false;
    _g1732 loopVariable = new _g1732();
    loopVariable._g267 = variableName;
    // Stores the type name taken from the trimmed line.
    loopVariable._g1733 = _g526.Copyright_LorriVik_g535(line.Trim());
    loopVariable._g1736 = rankSpecifier;
    // A generic argument list directly after the type is captured. When the closing '<' match
    // fails, that value is left unset.
    if(_g1332._g1388(line.TrimStart(), loopVariable._g1733.Length) == '<')
    {
        int openIndex = line.IndexOf('<');
        int closeIndex = _g144._g161(line, openIndex);
        if(closeIndex > -1)
        {
            loopVariable.Copyright_LorriVik_g1735 = line.Substring(openIndex, 1 + closeIndex - openIndex);
        }
    }
    else
    {
        loopVariable.Copyright_LorriVik_g1735 = "";
    }
    // When the loop variable is used after the loop, its declaration must stay in place. The entry
    // is marked and added, and the line is left unchanged.
    if(IsVariableReferencedLater(lines, variableName, lineIndex))
    {
        loopVariable._g1734 = true;
        forEachVariables.Add(loopVariable);
        return;
    }
    // Removes any earlier entry with the same name, so the list keeps only one entry per variable
    // before the new one is added.
    for(int i = 0;i < forEachVariables.Count;i++)
    {
        if(_g1332._g1343(variableName, forEachVariables[i]._g267))
        {
            forEachVariables.RemoveAt(i);
            break;
        }
    }
    loopVariable._g1734 = false;
    line = _g943._g959(line);
    _g602._g618(_g599.ForEachVariablesOnlyDeclaredInHeader);
    forEachVariables.Add(loopVariable);
    declarationRemoved = true;
}
private static bool IsVariableReferencedLater(List<string> lines, string variableName, int startIndex)
{
    // scanningForDeclaration turns off while inside a nested loop that reuses the same variable
    // name, so uses of that inner variable do not count as uses of this one.
    bool scanningForDeclaration = true;
    int loopLevel = 0;
    int timesDeclaredInThisScope = 0;
    Stack<string> methodLocalStack = null;
    for(int i = startIndex + 1;i < lines.Count;i++)
    {
        string s = lines[i].Trim();
        if(s.Length == 0 || _g1323._g1327(s, _g1999._g2002))
        {
            continue;
        }
        string comment;
        _g943._g968(ref s, out comment);
        if(Copyright_LorriVik_g1840._g1858(s, methodLocalStack != null))
        {
            // Hitting the end of the enclosing member ends the search with no later reference.
            return false;
        }
        bool firstMethodLocal;
        Copyright_LorriVik_g1840.Copyright_LorriVik_g1870(s, ref methodLocalStack, out firstMethodLocal);
        if(Copyright_LorriVik_g1840._g1859(s))
        {
            return false;
        }
        if(_g1332._g1344(s, Copyright_LorriVik_g2160._g2251 + " " + Copyright_LorriVik_g2160._g2208))
        {
            loopLevel++;
            // Records the loop depth at which the name was declared again, so the matching loop
            // end can turn scanning back on.
            timesDeclaredInThisScope = loopLevel;
            if(_g1332._g1343(_g1749.Copyright_LorriVik_g1785(s), variableName))
            {
                scanningForDeclaration = false;
            }
        }
        else
            if(_g1332._g1344(s, Copyright_LorriVik_g2160._g2251))
            {
                loopLevel++;
            }
            else
                if(loopLevel > 0 && _g1332._g1344(s, Copyright_LorriVik_g2160.Copyright_LorriVik_g2280))
                {
                    // Scanning resumes only when the loop that redeclared the name closes. Closing
                    // a deeper or shallower loop does not resume it.
                    if(loopLevel == timesDeclaredInThisScope)
                    {
                        scanningForDeclaration = true;
                        timesDeclaredInThisScope = 0;
                    }
                    loopLevel--;
                }
                else
                    if(_g1332._g1344(s, Copyright_LorriVik_g2160._g2203 + " " + variableName + " "))
                    {
                        return false;
                    }
                    else
                        if(scanningForDeclaration && _g1332._g1374(s, variableName, 0) > -1)
                        {
                            return true;
                        }
    }
    return false;
}
internal static void HoistLoopEndCondition(ref string line, _g2059 state, string endCondition, ref string loopVariableType, List<string> lines, int lineIndex, StringBuilder output)
{
    if(!Copyright_LorriVik_g1520._g1526)
    {
        return;
    }
    if(IsModifiedInLoop(lines, endCondition, lineIndex))
    {
        _g602._g619(output, _g599.ForLoopEndingConditionTempVarCreated, endCondition);
        string expression;
        // An expression starting with this keyword is wrapped as "x = ..." for conversion, and the
        // part after '=' is taken back afterwards.
        bool flag = _g1332._g1344(endCondition, Copyright_LorriVik_g2160._g2257);
        if(flag)
        {
            expression = "x = " + endCondition;
        }
        else
        {
            expression = endCondition;
        }
        string s = _g2024.Copyright_LorriVik_g2030(expression, true, false, state, false, true, "");
        int equalsIndex;
        if(flag)
        {
            equalsIndex = s.IndexOf('=');
            s = s.Substring(equalsIndex + 1).TrimStart();
        }
        string tempName = _g1421._g1453;
        // An empty loop type falls back to a default type, so the temporary always has a declared
        // type.
        if(loopVariableType.Length == 0)
        {
            loopVariableType = Copyright_LorriVik_g2160._g2263;
        }
        _g1332._g1363(ref line, endCondition, tempName, true);
        string[] statements = _g1332._g1341(s.Trim());
        for(int i = 0;i < statements.Length;i++)
        {
            string statement = statements[i].Trim();
            string outputLine;
            // When the converted text splits into several statements, the second one is the value.
            // It becomes the temporary's declaration, and the other statements are written out as
            // they are.
            if(i == 1 || i == 0 && statements.Length == 1)
            {
                outputLine = _g1332._g1339(line) + loopVariableType + " " + tempName + " = " + statement;
            }
            else
            {
                outputLine = _g1332._g1339(line) + statement;
            }
            output.Append(_g1332._g1337 + outputLine);
        }
    }
}
internal static void ConvertMyReferences(ref string line, _g1737 lineType, string className, bool fixShutdownStyle, bool myApplicationDefined, string rootNamespace)
{
    bool isC = App.Copyright_LorriVik_g35 == Copyright_LorriVik_g0.CPlusCode;
    if(lineType == _g1737.MethodHeader)
    {
        if(className == "Settings")
        {
            _g1332._g1366(ref line, "MySettings", "Settings", true);
        }
        return;
    }
    if(lineType == _g1737.Other || lineType == _g1737.FieldDeclaration)
    {
        if(fixShutdownStyle)
        {
            _g1332._g1363(ref line, "ShutDownStyle", "ShutdownStyle", true);
        }
        if(line.IndexOf('.') == -1)
        {
            return;
        }
        if(_g1323.Copyright_LorriVik_g1330(line, "Settings") > -1 || _g1323.Copyright_LorriVik_g1330(line, "settings") > -1)
        {
            if(className == "Settings")
            {
                // Inside the Settings class itself, references to the settings go to the class's
                // defaultInstance member.
                _g1332._g1363(ref line, "My.MySettingsProperty.Settings.", isC ? "defaultInstance::" : "defaultInstance.", true);
                _g1332._g1363(ref line, "My.Settings.", isC ? "defaultInstance::" : "defaultInstance.", true);
                _g1332._g1363(ref line, "My.MySettings.", isC ? "defaultInstance::" : "defaultInstance.", true);
                _g1332._g1366(ref line, "MySettings.", isC ? "defaultInstance::" : "defaultInstance.", true);
                _g1332._g1366(ref line, "MySettings", "Settings", true);
            }
            else
            {
                int index = -1;
                // Each indexed PropertyValues access is rewritten to an Item call. The search
                // continues after the previous match.
                while((index = _g1332.Copyright_LorriVik_g1375(line, "My.Settings.PropertyValues", index + 1, false, false, false)) > -1)
                {
                    int endIndex = index + "My.Settings.PropertyValues".Length;
                    _g1598.Copyright_LorriVik_g1640(ref line, "My.Settings.PropertyValues", ref index, ref endIndex, 1, 1, "Item", false, false, false, false, false);
                }
                // The longer qualified forms are replaced first, so "My.Settings" does not eat
                // part of "My.MySettingsProperty.Settings".
                _g1332._g1363(ref line, "My.MySettingsProperty.Settings.", isC ? "Properties::Settings::Default::" : "Properties.Settings.Default.", true);
                _g1332._g1363(ref line, "My.Settings", isC ? "Properties::Settings::Default" : "Properties.Settings.Default", true);
                _g1332._g1363(ref line, "My.MySettings.@Default", isC ? "Properties::Settings::Default" : "Properties.Settings.Default", true);
                _g1332._g1363(ref line, "My.MySettings", isC ? "Properties::Settings::Default" : "Properties.Settings.Default", true);
                // A bare MySettings reference is rewritten only when this check on "MySettings"
                // fails.
                if(!_g2427._g889("MySettings"))
                {
                    _g1332._g1363(ref line, "MySettings.@Default", isC ? "Properties::Settings::Default" : "Properties.Settings.Default", true);
                    _g1332._g1363(ref line, "MySettings", isC ? "Properties::Settings::Default" : "Properties.Settings.Default", true, false, true);
                }
                if(isC)
                {
                    if(_g1323.Copyright_LorriVik_g1330(line, "Properties::Settings::Default::@Default") > -1)
                    {
                        _g1332._g1363(ref line, "Properties::Settings::Default::@Default", "Properties::Settings::Default", true);
                    }
                }
                else if(_g1323.Copyright_LorriVik_g1330(line, "Properties.Settings.Default.@Default.") > -1)
                {
                    _g1332._g1363(ref line, "Properties.Settings.Default.@Default.", "Properties.Settings.Default.", true);
                }
                if(isC)
                {
                    _g1332._g1366(ref line, "Settings::@Default", "Properties::Settings::Default", true);
                    if(rootNamespace.Length > 0)
                    {
                        _g1332._g1366(ref line, rootNamespace + ".Settings::@Default", rootNamespace + "::Properties::Settings::Default", true);
                    }
                    _g1332._g1366(ref line, "MySettings::@Default", "Properties::Settings::Default", true);
                    if(rootNamespace.Length > 0)
                    {
                        _g1332._g1366(ref line, rootNamespace + ".MySettings::@Default", rootNamespace + "::Properties::Settings::Default", true);
                    }
                }
                else
                {
                    _g1332._g1366(ref line, "Settings.@Default", "Properties.Settings.Default", true);
                    if(rootNamespace.Length > 0)
                    {
                        _g1332._g1366(ref line, rootNamespace + ".Settings.@Default", rootNamespace + ".Properties.Settings.Default", true);
                    }
                    _g1332._g1366(ref line, "MySettings.@Default", "Properties.Settings.Default", true);
                    if(rootNamespace.Length > 0)
                    {
                        _g1332._g1366(ref line, rootNamespace + ".MySettings.@Default", rootNamespace + ".Properties.Settings.Default", true);
                    }
                }
            }
        }
        if(_g1332._g1374(line, "My.", 0) > -1)
        {
            if(_g1332._g1374(line, "My.Application.", 0) > -1)
            {
                if(_g1332.Copyright_LorriVik_g1375(line, "My.Application.CommandLineArgs", 0) > -1)
                {
                    _g509._g517(_g508.ConversionHelper);
                    string argsRef = HelperClasses.ConversionHelperClassName + ".CommandLineArgs";
                    _g1332._g1363(ref line, "My.Application.CommandLineArgs", argsRef, true);
                    int i = -1;
                    // Each indexed CommandLineArgs use becomes an Item call on the helper class.
                    while((i = _g1332.Copyright_LorriVik_g1375(line, argsRef, i + 1, false, true, false)) > -1)
                    {
                        int startIndex = i + argsRef.Length;
                        _g1598.Copyright_LorriVik_g1640(ref line, argsRef, ref i, ref startIndex, 1, 1, "Item", false, false, false, false, false);
                    }
                }
                _g1332._g1363(ref line, "My.Application.ChangeCulture", isC ? "System::Threading::Thread::CurrentThread->CurrentCulture = new System::Globalization::CultureInfo" : "System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo", true);
                _g1332._g1363(ref line, "My.Application.ChangeUICulture", isC ? "System::Threading::Thread::CurrentThread->CurrentUICulture = new System::Globalization::CultureInfo" : "System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo", true);
                _g1332._g1363(ref line, "My.Application.Culture", isC ? "System::Threading::Thread::CurrentThread->CurrentCulture" : "System.Threading.Thread.CurrentThread.CurrentCulture", true);
                _g1332._g1363(ref line, "My.Application.Deployment", isC ? "System::Deployment::Application::ApplicationDeployment->CurrentDeployment" : "System.Deployment.Application.ApplicationDeployment.CurrentDeployment", true);
                _g1332._g1363(ref line, "My.Application.DoEvents", isC ? "System::Windows::Forms::Application::DoEvents" : "System.Windows.Forms.Application.DoEvents", true);
                _g1332._g1363(ref line, "My.Application.Info.StackTrace", isC ? "System::Environment::StackTrace" : "System.Environment.StackTrace", true);
                _g1332._g1363(ref line, "My.Application.Info.WorkingSet", isC ? "System::Environment::WorkingSet" : "System.Environment.WorkingSet", true);
                _g1332._g1363(ref line, "My.Application.IsNetworkDeployed", isC ? "System::Deployment::Application::ApplicationDeployment::IsNetworkDeployed" : "System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed", true);
                _g1332._g1363(ref line, "My.Application.OpenForms", isC ? "System::Windows::Forms::Application::OpenForms" : "System.Windows.Forms.Application.OpenForms", true);
                _g1332._g1363(ref line, "My.Application.UICulture", isC ? "System::Threading::Thread::CurrentThread->CurrentUICulture" : "System.Threading.Thread.CurrentThread.CurrentUICulture", true);
                // Any My.Application member not mapped above needs a generated MyApplication
                // class, or a partial one when "My.MyApplication" already passes this check.
                if(_g1332._g1374(line, "My.Application.", 0) > -1)
                {
                    if(_g719._g728 || !myApplicationDefined)
                    {
                        if(_g869._g881("My.MyApplication"))
                        {
                            _g509._g517(_g508.MyApplicationPartial);
                        }
                        else
                        {
                            _g509._g517(_g508.MyApplication);
                        }
                    }
                }
                _g1332._g1363(ref line, "My.Application.", isC ? "My::MyApplication::Application::" : "My.MyApplication.Application.", true);
            }
            if(_g1332._g1374(line, "My.Resources.", 0) > -1)
            {
                _g1332._g1363(ref line, "My.Resources.Resources.", isC ? "Properties::Resources::" : "Properties.Resources.", true);
                // Resource names are converted one by one before the general "My.Resources."
                // prefix, so each keeps its name under Properties.Resources.
                foreach(string resourceName in _g1559._g1578)
                {
                    _g1332._g1363(ref line, "My.Resources." + resourceName, isC ? "Properties::Resources::" + resourceName : "Properties.Resources." + resourceName, true);
                }
                _g1332._g1363(ref line, "My.Resources.", isC ? "Properties::" : "Properties.", true);
            }
            if(_g1332._g1374(line, "My.Computer.", 0) > -1)
            {
                if(Copyright_LorriVik_g295._g348)
                {
                    _g1332._g1363(ref line, "My.Computer.Clipboard.", isC ? "System::Windows::Clipboard::" : "System.Windows.Clipboard.", true);
                }
                else
                {
                    _g1332._g1363(ref line, "My.Computer.Clipboard.", isC ? "System::Windows::Forms::Clipboard::" : "System.Windows.Forms.Clipboard.", true);
                }
                _g1332._g1363(ref line, "My.Computer.Clock.LocalTime", "System.DateTime.Now", true);
                _g1332._g1363(ref line, "My.Computer.Clock.GmtTime", "System.DateTime.UtcNow", true);
                _g1332._g1363(ref line, "My.Computer.Clock.TickCount", isC ? "System::Environment::TickCount" : "System.Environment.TickCount", true);
                _g1332._g1363(ref line, "My.Computer.Info.OSPlatform", isC ? "System::Environment::OSVersion::Platform->ToString()" : "System.Environment.OSVersion.Platform.ToString()", true);
                _g1332._g1363(ref line, "My.Computer.Info.OSVersion", isC ? "System::Environment::OSVersion::Version->ToString()" : "System.Environment.OSVersion.Version.ToString()", true);
                _g1332._g1363(ref line, "My.Computer.Name", isC ? "System::Environment::MachineName" : "System.Environment.MachineName", true);
                _g1332._g1363(ref line, "My.Computer.Ports.OpenSerialPort", isC ? "new System::IO::Ports::SerialPort" : "new System.IO.Ports.SerialPort", true);
                _g1332._g1363(ref line, "My.Computer.Registry.", isC ? "Microsoft::Win32::Registry::" : "Microsoft.Win32.Registry.", true);
                _g1332._g1363(ref line, "My.Computer.Screen", isC ? "System::Windows::Forms::Screen::PrimaryScreen" : "System.Windows.Forms.Screen.PrimaryScreen", true);
                _g1332._g1363(ref line, "My.Computer.FileSystem.SpecialDirectories", "Microsoft.VisualBasic.FileIO.SpecialDirectories", true);
                _g1332._g1363(ref line, "My.Computer.FileSystem.", "Microsoft.VisualBasic.FileIO.FileSystem.", true);
                if(_g1323._g1327(line.TrimStart(), "My.Computer.Audio.PlaySystemSound("))
                {
                    int openParen = line.IndexOf('(');
                    int closeParen = _g144._g149(line, openParen, _g143.Round);
                    if(closeParen > -1)
                    {
                        string argument = _g144.Copyright_LorriVik_g145(line, openParen, closeParen).Trim();
                        // Only a single argument can be turned into a SystemSounds call. The sound
                        // name is the last part of that argument.
                        if(argument.Length > 0 && _g1332.Copyright_LorriVik_g1370(argument, ',', false).Length == 1)
                        {
                            string remainder;
                            if(closeParen == line.Length - 1)
                            {
                                remainder = "";
                            }
                            else
                            {
                                remainder = line.Substring(closeParen + 1);
                            }
                            string soundName = _g526._g531(argument);
                            line = _g1332._g1339(line) + "System.Media.SystemSounds." + soundName + ".Play()" + remainder;
                        }
                    }
                }
                // Anything under My.Computer that is still unconverted needs the generated
                // MyComputer helper.
                if(_g1332._g1374(line, "My.Computer.", 0) > -1)
                {
                    _g509._g517(_g508.MyComputer);
                }
            }
            if(_g1332._g1374(line, "My.User.", 0) > -1)
            {
                _g1332._g1363(ref line, "My.User.CurrentPrincipal", isC ? "System::Threading::Thread::CurrentPrincipal" : "System.Threading.Thread.CurrentPrincipal", true);
                _g1332._g1363(ref line, "My.User.IsAuthenticated", isC ? "System::Threading::Thread::CurrentPrincipal->Identity->IsAuthenticated" : "System.Threading.Thread.CurrentPrincipal.Identity.IsAuthenticated", true);
                _g1332._g1363(ref line, "My.User.IsInRole", isC ? "System::Threading::Thread::CurrentPrincipal->IsInRole" : "System.Threading.Thread.CurrentPrincipal.IsInRole", true);
                _g1332._g1363(ref line, "My.User.Name", isC ? "System::Threading::Thread::CurrentPrincipal->Identity->Name" : "System.Threading.Thread.CurrentPrincipal.Identity.Name", true);
            }
            _g1332._g1363(ref line, "My.Request", isC ? "System::Web::HttpContext::Current.Request" : "System.Web.HttpContext.Current.Request", true);
            _g1332._g1363(ref line, "My.Response", isC ? "System::Web::HttpContext::Current.Response" : "System.Web.HttpContext.Current.Response", true);
            if(_g1332.Copyright_LorriVik_g1375(line, "My.Forms", 0) > -1)
            {
                _g602._g618(_g599.ReferenceToVBMyForms);
            }
            if(_g1332.Copyright_LorriVik_g1375(line, "My.WebServices", 0) > -1)
            {
                _g602._g618(_g599.ReferenceToVBMyWebServices);
            }
        }
    }
}
internal static void ConvertMyNamespace(ref string line, ref string namespaceName, List<string> lines, ref int lineIndex, StringBuilder output, out bool blockSkipped)
{
    blockSkipped = false;
    if(namespaceName == "My")
    {
        int i = _g943._g971(lines, lineIndex + 1);
        // A My namespace holding the Settings class becomes Properties. Blocks that exist only for
        // MySettingsProperty are commented out and skipped.
        if(_g1332._g1374(lines[i], "Class Settings", 0) > -1)
        {
            _g1332._g1363(ref namespaceName, "My", "Properties", false);
            _g1332._g1363(ref line, "My", "Properties", false);
            return;
        }
        int endIndex;
        if(_g1332._g1374(lines[i], "MySettingsProperty", 0) > -1 && Copyright_LorriVik_g1840.Copyright_LorriVik_g1860(lines, "End Namespace", Copyright_LorriVik_g1410.Global, lineIndex, true, false, out endIndex, ""))
        {
            _g602._g619(output, _g599.BlockWasOnlyRequiredToSupportMySettings);
            // Every line in the block is replaced with "ignore" after its commented text has been
            // written out, and lineIndex moves to the block's end.
            for(int j = lineIndex;j <= endIndex;j++)
            {
                string blockLine = lines[j].Replace(".@", ".");
                lines[j] = "ignore";
                output.Append(_g1332._g1337 + _g943._g959(blockLine));
            }
            blockSkipped = true;
            lineIndex = endIndex;
            return; //We don't want to output this.
        }
    }
    else if(_g1332._g1374(namespaceName, "My.Resources", 0) > -1)
    {
        _g1332._g1363(ref namespaceName, "My.Resources", "Properties", false);
        _g1332._g1363(ref line, "My.Resources", "Properties", false);
    }
}
internal static bool ConvertMySettingsModule(ref string line, List<string> lines, int lineIndex, bool indented, ref bool inModule, ref bool isStandardModule, ref string moduleName)
{
    int endIndex;
    if(Copyright_LorriVik_g1840.Copyright_LorriVik_g1860(lines, "End Module", Copyright_LorriVik_g1410.Global, lineIndex, true, false, out endIndex, ""))
    {
        _g602._g618(_g599.BlockWasOnlyRequiredToSupportMySettings);
        line = _g602._g622;
        if(indented)
        {
            _g1332._g1363(ref line, _g1421.Copyright_LorriVik_g1450, "", false);
        }
        line = _g943._g959(line);
        // The whole module is turned into comment lines in place, and the module state is reset.
        for(int j = lineIndex;j <= endIndex;j++)
        {
            string blockLine = lines[j];
            blockLine = blockLine.Replace(".@", ".");
            blockLine = _g943._g959(blockLine);
            lines[j] = blockLine;
        }
        inModule = false;
        isStandardModule = false;
        if(moduleName.Length > 0)
        {
            moduleName = "";
        }
        return true; //We don't want to output this at all because C# doesn't have this type of module (a standard module that remains even if you remove some things from it).
    }
    return false;
}
internal static void ClearBlockState(_g2059 state)
{
    state.Copyright_LorriVik_g2065.Clear();
    state._g2068.Clear();
    state._g2092 = 0;
    state._g2064.Clear();
    state._g2066.Clear();
}
internal static void NormalizeParenthesisSpacing(ref string line)
{
    if(line.IndexOf('(') > -1)
    {
        if(line.IndexOf(',') > -1)
        {
            _g1332._g1363(ref line, "(, ", "(,", true, true, true);
            _g1332._g1363(ref line, "( ,", "(,", true, true, true);
            _g1332._g1363(ref line, ", )", ",)", true, true, true);
            _g1332._g1363(ref line, " ,)", ",)", true, true, true);
            _g1332._g1363(ref line, ", ,", ",,", true, true, true);
        }
        _g1332._g1363(ref line, " (", "(", true, true, true);
        _g1332._g1363(ref line, "=(", "= (", true, true, true);
        // Only "As(" is matched exactly. The other patterns are matched without regard to case.
        _g1332._g1363(ref line, "As(", "As (", true, false, true);
    }
    RemoveZeroLowerBounds(ref line);
}
internal static void RemoveZeroLowerBounds(ref string line)
{
    if(line.IndexOf('0') > -1)
    {
        // Lower bounds are removed only when the line passes this check, so "0 To n" becomes "n".
        if(!_g1332._g1356(line, "To".Length))
        {
            return;
        }
        _g1332._g1363(ref line, "0 To ", "", true);
        _g1332._g1363(ref line, "0 To(", "(", true);
        _g1332._g1363(ref line, "0I To ", "", true);
        _g1332._g1363(ref line, "0I To(", "(", true);
    }
}
internal static void EscapeDoubledQuotes(ref string line)
{
    int x = line.Length - 1;
    // Searches backwards from the end so that replacing a pair does not move positions still to be
    // checked. The condition stops at index 0, and the char-literal test reads line[x - 1], which
    // needs x to be at least 1.
    while((x = _g1323._g1331(line, "\"\"", x)) > 0)
    {
        // A doubled quote that sits between single quotes is a char literal, so it is escaped even
        // if the general test would skip it.
        bool isCharLiteral = x + 2 < line.Length && line[x - 1] == '\'' && line[x + 2] == '\'';
        if(isCharLiteral || _g1332.Copyright_LorriVik_g1380(line, x))
        {
            _g1332._g1362(ref line, x, 2, "\\\"");
        }
    }
}
internal static bool ExpandTypeCharacter(ref string line, ref string typeName, out int equalsIndex, ref int asIndex, ref int typeIndex)
{
    equalsIndex = line.IndexOf('=');
    string declaredName;
    if(equalsIndex > -1)
    {
        declaredName = _g1332._g1394(line.Substring(0, equalsIndex));
    }
    else
    {
        declaredName = _g1332._g1394(line);
    }
    string result;
    if(_g1749._g1804(declaredName, out result))
    {
        typeName = result;
        if(equalsIndex > -1)
        {
            // The As clause is inserted before '=', with a leading space only if none is there.
            // For example, "x% = 1" becomes "x% As Integer = 1" when the check returns Integer.
            if(line[equalsIndex - 1] == ' ')
            {
                line = line.Insert(equalsIndex, Copyright_LorriVik_g2160.Copyright_LorriVik_g2185 + " " + typeName + " ");
            }
            else
            {
                line = line.Insert(equalsIndex, " " + Copyright_LorriVik_g2160.Copyright_LorriVik_g2185 + " " + typeName + " ");
            }
            equalsIndex = line.IndexOf('=');
        }
        else
        {
            line = line + " " + Copyright_LorriVik_g2160.Copyright_LorriVik_g2185 + " " + typeName;
        }
        asIndex = _g1332._g1374(line, " " + Copyright_LorriVik_g2160.Copyright_LorriVik_g2185 + " ", 0);
        if(asIndex > 0)
        {
            // typeIndex points past " As ", to the first character of the type name.
            typeIndex = asIndex + 2 + Copyright_LorriVik_g2160.Copyright_LorriVik_g2185.Length;
        }
        return true;
    }
    return false;
}
internal static void RemoveTrailingKeyword(ref string line)
{
    if(_g1332.Copyright_LorriVik_g1345(line, " " + Copyright_LorriVik_g2160._g2326))
    {
        _g1332._g1363(ref line, " " + Copyright_LorriVik_g2160._g2326, "", false);
    }
    else if(_g1332.Copyright_LorriVik_g1345(line, ")" + Copyright_LorriVik_g2160._g2326))
    {
        _g1332._g1363(ref line, ")" + Copyright_LorriVik_g2160._g2326, ")", false);
    }
}
internal static void RemoveEqualsTrue(ref string line)
{
    if(line.IndexOf('=') == -1)
    {
        return;
    }
    _g1332._g1363(ref line, " = True", "", true);
    _g1332._g1363(ref line, "= True", "", true);
    _g1332._g1363(ref line, " =True", "", true);
    _g1332._g1363(ref line, "=True", "", true);
    _g1332._g1363(ref line, " = \"TRUE\"", "", true);
    _g1332._g1363(ref line, "= \"TRUE\"", "", true);
    _g1332._g1363(ref line, " =\"TRUE\"", "", true);
    _g1332._g1363(ref line, "=\"TRUE\"", "", true);
}
internal static void ConvertNotEqualsTrue(ref string line)
{
    if(line.IndexOf('<') == -1)
    {
        return;
    }
    _g1332._g1363(ref line, "<>True", "<> True", true);
    int i = -1;
    // Each "<> True" is removed and "! " is put before its operand. The search then restarts just
    // after the old position. Because the text moved, i + 1 stays at or before any later match.
    while((i = _g1332._g1374(line, "<> True", i + 1)) > -1)
    {
        string operand = _g526._g532(line.Substring(0, i));
        if(operand.Length > 0)
        {
            int operandIndex = _g1323._g1331(line, operand, i);
            line = line.Remove(i, "<> True".Length);
            line = line.Insert(operandIndex, "! ");
        }
    }
    _g1332._g1363(ref line, "<>\"TRUE\"", "<> \"TRUE\"", true);
    i = -1;
    while((i = _g1332._g1374(line, "<> \"TRUE\"", i + 1)) > -1)
    {
        string operand = _g526._g532(line.Substring(0, i));
        if(operand.Length > 0)
        {
            int operandIndex = _g1323._g1331(line, operand, i);
            line = line.Remove(i, "<> \"TRUE\"".Length);
            line = line.Insert(operandIndex, "! ");
        }
    }
    line = line.TrimEnd();
}
internal static void ConvertEqualsFalse(ref string line)
{
    if(line.IndexOf('=') == -1)
    {
        return;
    }
    _g1332._g1363(ref line, "=False", "= False", true);
    int i = -1;
    while((i = _g1332._g1374(line, "= False", i + 1)) > -1)
    {
        // The operand is taken from the text before the match. An empty operand leaves the match
        // untouched, and the loop moves on.
        string operand = _g526._g532(line.Substring(0, i));
        if(operand.Length > 0)
        {
            int operandIndex = _g1323._g1331(line, operand, i);
            line = line.Remove(i, "= False".Length);
            line = line.Insert(operandIndex, "! ");
        }
    }
    _g1332._g1363(ref line, "=\"FALSE\"", "= \"FALSE\"", true);
    i = -1;
    while((i = _g1332._g1374(line, "= \"FALSE\"", i + 1)) > -1)
    {
        string operand = _g526._g532(line.Substring(0, i));
        if(operand.Length > 0)
        {
            int operandIndex = _g1323._g1331(line, operand, i);
            line = line.Remove(i, "= \"FALSE\"".Length);
            line = line.Insert(operandIndex, "! ");
        }
    }
    line = line.TrimEnd();
}
internal static void RemoveEqualsNothing(ref string line)
{
    if(line.IndexOf('=') == -1)
    {
        return;
    }
    _g1332._g1363(ref line, " = Nothing", "", true);
    _g1332._g1363(ref line, "= Nothing", "", true);
    _g1332._g1363(ref line, " =Nothing", "", true);
    _g1332._g1363(ref line, "=Nothing", "", true);
}
internal static void ReplaceVbKeywords(ref string line)
{
    // Keys are replaced in dictionary order. A value that contains another key could be replaced
    // again by a later entry.
    foreach(string keyword in keywordReplacements.Keys)
    {
        _g1332._g1364(ref line, keyword, keywordReplacements[keyword], true, false);
    }
    _g1332._g1366(ref line, Copyright_LorriVik_g2160._g2293 + " ", "", false);
    // Spaces are normalised around "=New", so the assignment reads " = New ".
    if(line.IndexOf('=') > -1 && _g1332._g1356(line, Copyright_LorriVik_g2160._g2279.Length))
    {
        _g1332._g1363(ref line, " =" + Copyright_LorriVik_g2160._g2279 + " ", " = " + Copyright_LorriVik_g2160._g2279 + " ", true, false, true);
        _g1332._g1363(ref line, "=" + Copyright_LorriVik_g2160._g2279 + " ", " = " + Copyright_LorriVik_g2160._g2279 + " ", true, false, true);
    }
}
internal static void RestoreVbKeywords(ref string line)
{
    foreach(KeyValuePair<string, string> pair in keywordReplacements)
    {
        _g1332._g1366(ref line, pair.Value, pair.Key, true, false, true);
    }
}
internal static void ConvertIndexesToInt(ref string line, int openIndex, ref int closeIndex)
{
    string arguments = _g144.Copyright_LorriVik_g145(line, openIndex, closeIndex).Trim();
    if(arguments.Length == 0)
    {
        return;
    }
    bool foundInt32 = false;
    string result = "";
    string[] argumentList = _g1332.Copyright_LorriVik_g1370(arguments, ',', false);
    foreach(string s in argumentList)
    {
        string t = s.Trim();
        if(result.Length > 0)
        {
            result += ", ";
        }
        // Arguments that pass this check are kept as they are.
        if(_g1008._g1021(t))
        {
            result += t;
            continue;
        }
        if(_g1122._g1151(ref t, "int", _g1004.Int, false, false, false))
        {
            foundInt32 = true;
        }
        result += t;
    }
    if(foundInt32)
    {
        // The arguments are rewritten only when at least one was converted to int. The closing
        // bracket is then found again, because the text length changed.
        _g1332._g1362(ref line, openIndex + 1, closeIndex - openIndex - 1, result);
        closeIndex = _g144._g149(line, openIndex, _g143.Square);
    }
}
internal static string GetConvertMethod(_g1004 type)
{
    string result;
    switch(type)
    {
        case _g1004.Boolean:
            result = "System.Convert.ToBoolean";
            break;
        case _g1004.String:
            result = "System.Convert.ToString";
            break;
        case _g1004.Char:
            result = "System.Convert.ToChar";
            break;
        case _g1004.Date:
            result = "System.Convert.ToDateTime";
            break;
        case _g1004.Decimal:
            result = "System.Convert.ToDecimal";
            break;
        case _g1004.Double:
            result = "System.Convert.ToDouble";
            break;
        case _g1004.Float:
            result = "System.Convert.ToSingle";
            break;
        case _g1004.Long:
            result = "System.Convert.ToInt64";
            break;
        case _g1004.Int:
            result = "System.Convert.ToInt32";
            break;
        case _g1004.Short:
            result = "System.Convert.ToInt16";
            break;
        case _g1004.Byte:
            result = "System.Convert.ToByte";
            break;
        case _g1004.SByte:
            result = "System.Convert.ToSByte";
            break;
        case _g1004.UnsignedLong:
            result = "System.Convert.ToUInt64";
            break;
        case _g1004.UnsignedInt:
            result = "System.Convert.ToUInt32";
            break;
        case _g1004.UnsignedShort:
            result = "System.Convert.ToUInt16";
            break;
        default:
            result = "";
            break;
    }
    return result;
}
internal static string GetConvertMethod(string typeName)
{
    string result;
    switch(_g1008._g1048(typeName))
    {
        case _g1004.Boolean:
            result = "System.Convert.ToBoolean";
            break;
        case _g1004.String:
            result = "System.Convert.ToString";
            break;
        case _g1004.Char:
            result = "System.Convert.ToChar";
            break;
        case _g1004.Date:
            result = "System.Convert.ToDateTime";
            break;
        case _g1004.Decimal:
            result = "System.Convert.ToDecimal";
            break;
        case _g1004.Double:
            // When this flag is set, numeric conversions use VB-style helper methods, which round
            // the way VB does, instead of System.Convert.
            if(_g1961._g1987)
            {
                result = HelperClasses.VBCastingClassName + ".CDbl";
            }
            else
            {
                result = "System.Convert.ToDouble";
            }
            break;
        case _g1004.Float:
            if(_g1961._g1987)
            {
                result = HelperClasses.VBCastingClassName + ".CSng";
            }
            else
            {
                result = "System.Convert.ToSingle";
            }
            break;
        case _g1004.Long:
            if(_g1961._g1987)
            {
                result = HelperClasses.VBCastingClassName + ".CLng";
            }
            else
            {
                result = "System.Convert.ToInt64";
            }
            break;
        case _g1004.Int:
            if(_g1961._g1987)
            {
                result = HelperClasses.VBCastingClassName + ".CInt";
            }
            else
            {
                result = "System.Convert.ToInt32";
            }
            break;
        case _g1004.Short:
            if(_g1961._g1987)
            {
                result = HelperClasses.VBCastingClassName + ".CShort";
            }
            else
            {
                result = "System.Convert.ToInt16";
            }
            break;
        case _g1004.Byte:
            if(_g1961._g1987)
            {
                result = HelperClasses.VBCastingClassName + ".CByte";
            }
            else
            {
                result = "System.Convert.ToByte";
            }
            break;
        case _g1004.SByte:
            if(_g1961._g1987)
            {
                result = HelperClasses.VBCastingClassName + ".CSByte";
            }
            else
            {
                result = "System.Convert.ToSByte";
            }
            break;
        case _g1004.UnsignedLong:
            if(_g1961._g1987)
            {
                result = HelperClasses.VBCastingClassName + ".CULng";
            }
            else
            {
                result = "System.Convert.ToUInt64";
            }
            break;
        case _g1004.UnsignedInt:
            if(_g1961._g1987)
            {
                result = HelperClasses.VBCastingClassName + ".CUInt";
            }
            else
            {
                result = "System.Convert.ToUInt32";
            }
            break;
        case _g1004.UnsignedShort:
            if(_g1961._g1987)
            {
                result = HelperClasses.VBCastingClassName + ".CUShort";
            }
            else
            {
                result = "System.Convert.ToUInt16";
            }
            break;
        default:
            result = "";
            break;
    }
    return result;
}
internal static string GetParseMethod(string castName)
{
    switch(castName)
    {
        case "CBool":
            return "Boolean.Parse";
        case "CChar":
            return "Char.Parse";
        case "CDate":
            return "System.DateTime.Parse";
        case "CDec":
            return "Decimal.Parse";
        case "CDbl":
            return "Double.Parse";
        case "CSng":
            return "Single.Parse";
        case "CByte":
            return "Byte.Parse";
        case "CSByte":
            return "SByte.Parse";
        case "CInt":
            return "Integer.Parse";
        case "CLng":
            return "Long.Parse";
        case "CShort":
            return "Short.Parse";
        case "CUInt":
            return "UInteger.Parse";
        case "CULng":
            return "ULong.Parse";
        case "CUShort":
            return "UShort.Parse";
    }
    return "";
}
internal static string GetConvertMethodForCast(string castName)
{
    switch(castName)
    {
        case "CBool":
            return "System.Convert.ToBoolean";
        case "CStr":
            return "System.Convert.ToString";
        case "CChar":
            return "System.Convert.ToChar";
        case "CDate":
            return "System.Convert.ToDateTime";
        case "CDec":
            return "System.Convert.ToDecimal";
        case "CDbl":
            return "System.Convert.ToDouble";
        case "CSng":
            return "System.Convert.ToSingle";
        case "CByte":
            return "System.Convert.ToByte";
        case "CSByte":
            return "System.Convert.ToSByte";
        case "CInt":
            return "System.Convert.ToInt32";
        case "CLng":
            return "System.Convert.ToInt64";
        case "CShort":
            return "System.Convert.ToInt16";
        case "CUInt":
            return "System.Convert.ToUInt32";
        case "CULng":
            return "System.Convert.ToUInt64";
        case "CUShort":
            return "System.Convert.ToUInt16";
    }
    return "";
}
internal static string GetCastForConvertMethod(string methodName)
{
    switch(methodName)
    {
        case "ToByte":
            return "(byte)";
        case "ToInt32":
            return "(int)";
        case "ToInt64":
            return "(long)";
        case "ToSByte":
            // Java has no unsigned or sbyte types, so casts use the signed type of the same width.
            if(App.Copyright_LorriVik_g35 == Copyright_LorriVik_g0.JavaCode)
            {
                return "(byte)";
            }
            return "(sbyte)";
        case "ToInt16":
            return "(short)";
        case "ToUInt32":
            if(App.Copyright_LorriVik_g35 == Copyright_LorriVik_g0.JavaCode)
            {
                return "(int)";
            }
            return "(uint)";
        case "ToUInt64":
            if(App.Copyright_LorriVik_g35 == Copyright_LorriVik_g0.JavaCode)
            {
                return "(long)";
            }
            return "(ulong)";
        case "ToUInt16":
            if(App.Copyright_LorriVik_g35 == Copyright_LorriVik_g0.JavaCode)
            {
                return "(short)";
            }
            return "(ushort)";
    }
    return "";
}
internal static void InsertWithTarget(ref string line, string withTarget)
{
    bool fixBeginning = false;
    if(_g1323.Copyright_LorriVik_g1325(line, '.'))
    {
        // A leading space lets a dot at position 0 be handled like any other dot, because the loop
        // needs x > 0 and reads line[x - 1]. The space is removed at the end.
        line = " " + line;
        fixBeginning = true;
    }
    // Quote-aware searching is needed only when the line contains a quote.
    bool isOutsideQuotes = line.IndexOf('"') == -1;
    int x = -1;
    while((x = _g1332._g1374(line, '.', x + 1, isOutsideQuotes)) > 0)
    {
        // A dot followed by a digit is part of a number literal, so the With target is not
        // inserted there.
        if(x + 1 < line.Length && char.IsDigit(line[x + 1]))
        {
            continue;
        }
        bool isDotInContractionStatement = false;
        if(_g144._g152(line, x, _g143.Curly))
        {
            int s1 = _g144._g146(line, x, _g143.Curly);
            if(s1 > -1 && _g1332.Copyright_LorriVik_g1345(line.Substring(0, s1).TrimEnd(), Copyright_LorriVik_g2160._g2342))
            {
                int s2 = _g144._g149(line, s1, _g143.Curly);
                if(s2 > -1)
                {
                    isDotInContractionStatement = true;
                    x = s2;
                }
            }
        }
        if(isDotInContractionStatement)
        {
            continue;
        }
        // The With target goes in only where the character before the dot cannot end an
        // expression, as in " .Name" or "(.Name". After "a.Name" the dot is a normal member
        // access.
        char c = line[x - 1];
        switch(c)
        {
            case ' ':
            case '!':
            case '&':
            case '(':
            case '*':
            case '+':
            case ',':
            case '-':
            case '/':
            case '<':
            case '=':
            case '>':
            case '[':
            case '^':
            case '{':
            case '|':
            case '~':
                line = line.Insert(x, withTarget);
                x += withTarget.Length;
                break;
            default:
                break;
        }
    }
    if(line.IndexOf('[') > -1)
    {
        int s1 = -1;
        while((s1 = _g1332._g1374(line, "[\"", s1 + 1)) > -1)
        {
            char t = _g1332.Copyright_LorriVik_g1390(line, s1 - 1);
            // String-keyed indexers such as ["key"] with no object before them also get the With
            // target prefixed.
            if(!_g526._g529(t) && !char.IsDigit(t) && t != '_')
            {
                line = line.Insert(s1, withTarget);
                s1 += withTarget.Length;
            }
        }
    }
    if(fixBeginning)
    {
        line = line.Substring(1);
    }
}
internal static void ConvertParenthesesToBrackets(ref string line, int openIndex)
{
    if(openIndex == -1)
    {
        return;
    }
    int i1 = _g144._g149(line, openIndex, _g143.Round);
    if(i1 == -1)
    {
        return;
    }
    _g1332._g1362(ref line, openIndex, 1, "[");
    _g1332._g1362(ref line, i1, 1, "]");
    // Converts following groups that touch the previous one, so "a(1)(2)" becomes "a[1][2]".
    while(true)
    {
        if(line.Length > i1 + 1 && _g1332._g1388(line, i1 + 1) == '(')
        {
            int i2 = line.IndexOf('(', i1 + 1);
            i1 = _g144._g149(line, i2, _g143.Round);
            _g1332._g1362(ref line, i2, 1, "[");
            _g1332._g1362(ref line, i1, 1, "]");
        }
        else
        {
            break;
        }
    }
}
internal static void ConvertParenthesesToBrackets(ref string line, int openIndex, int maximumCount)
{
    if(openIndex == -1)
    {
        return;
    }
    int i1 = _g144._g149(line, openIndex, _g143.Round);
    _g1332._g1362(ref line, openIndex, 1, "[");
    _g1332._g1362(ref line, i1, 1, "]");
    int i = 1;
    if(maximumCount > 1)
    {
        while(true)
        {
            if(line.Length > i1 + 1 && _g1332._g1388(line, i1 + 1) == '(')
            {
                int i2 = line.IndexOf('(', i1 + 1);
                i1 = _g144._g149(line, i2, _g143.Round);
                _g1332._g1362(ref line, i2, 1, "[");
                _g1332._g1362(ref line, i1, 1, "]");
                i++;
            }
            else
            {
                break;
            }
            // Stops after maximumCount groups. A count of 1 or less converts only the first group.
            if(i == maximumCount)
            {
                break;
            }
        }
    }
}
internal static void AddEmptyParentheses(ref string line, out bool added, string name, int nameIndex, bool checkArgument, bool allowInsert, bool isIndexer)
{
    added = false;
    int i = -1;
    int i1 = nameIndex + name.Length;
    if(i1 == line.Length)
    {
        added = true;
        i = line.Length;
    }
    else
    {
        char c = _g1332._g1388(line, i1);
        char c2 = '\0';
        int i2 = -1;
        if(c == '<')
        {
            int i3 = line.IndexOf('<', i1);
            int i4 = _g144._g161(line, i3);
            if(i4 == -1)
            {
                if(allowInsert)
                {
                    added = true;
                    i = i1;
                }
                else
                {
                    return;
                }
            }
            else if(i4 == line.Length - 1)
            {
                added = true;
                i = line.Length;
            }
            else
            {
                c2 = _g1332._g1388(line, i4 + 1);
                i2 = line.IndexOf(c2, i4 + 1);
            }
        }
        else if(c == '(')
        {
            if(_g1332._g1344(line.Substring(i1).TrimStart(), "(Of "))
            {
                int i3 = line.IndexOf('(', i1);
                int i4 = _g144._g149(line, i3, _g143.Round);
                if(i4 == -1)
                {
                    return;
                }
                if(i4 == line.Length - 1)
                {
                    added = true;
                    i = line.Length;
                }
                else
                {
                    c2 = _g1332._g1388(line, i4 + 1);
                    i2 = line.IndexOf(c2, i4 + 1);
                }
            }
            else
            {
                c2 = c;
                i2 = line.IndexOf(c, i1);
            }
        }
        else
        {
            added = true;
            i = i1;
        }
        if(c2 == '(')
        {
            // With one argument of a type that passes this check, or a String, the parentheses are
            // taken as an index or default-member access, so the empty parentheses go before them.
            if(checkArgument && !isIndexer && i2 + 1 < line.Length && _g1332._g1388(line, i2 + 1) != ')')
            {
                string s1 = _g144.Copyright_LorriVik_g145(line, i2, _g143.Round).Trim();
                if(s1.Length > 0)
                {
                    string[] arguments = _g1332.Copyright_LorriVik_g1370(s1, ',', false);
                    if(arguments.Length == 1)
                    {
                        _g1004 argumentType = _g1008._g1054(arguments[0].Trim());
                        if(_g1008._g1024(argumentType) || argumentType == _g1004.String)
                        {
                            added = true;
                            i = i2;
                        }
                    }
                }
                else
                {
                    // An empty or whitespace-only argument list already counts as a call, so
                    // nothing is added.
                    return;
                }
            }
        }
        else if(!added)
        {
            added = true;
            i = i2;
        }
    }
    if(added)
    {
        if(i == line.Length)
        {
            // At the end of the line "()" is always appended, whatever allowInsert is. Inside the
            // line it is inserted only when allowInsert is set.
            line = line + "()";
        }
        else
        {
            if(allowInsert)
            {
                line = line.Insert(i, "()");
            }
        }
    }
}
internal static void MarkOverloadedMember(List<Copyright_LorriVik_g2395> members, Copyright_LorriVik_g2395 member)
{
    foreach(Copyright_LorriVik_g2395 other in members)
    {
        // A member whose count is 0 is marked when another member has the same name and a positive
        // count. Otherwise the other member is marked.
        if(member._g582 == 0)
        {
            if(member._g1717 || other._g582 <= 0)
            {
                continue;
            }
            if(other._g267 == member._g267)
            {
                member._g1717 = true;
                break;
            }
        }
        else
        {
            if(other._g582 == 0 && other._g267 == member._g267)
            {
                other._g1717 = true;
                break;
            }
        }
    }
}
internal static void ConvertFunctionNameAssignment(List<string> lines, ref string line, int lineIndex, string functionName, string returnVariable, bool inMethodLocal)
{
    if(_g548._g553(functionName))
    {
        if(_g1332._g1371(line, Copyright_LorriVik_g2160._g2253, 0, false) > -1 || _g1332._g1371(line, Copyright_LorriVik_g2160._g2161, 0, false) > -1)
        {
            return;
        }
    }
    int nameIndex = _g1332._g1371(line, functionName, 0, false);
    if(nameIndex > -1)
    {
        if(line.IndexOf('=') > -1)
        {
            int nextLevelUp = _g943._g974(lines, lineIndex + 1);
            // When no later line is found, every use of the function name is replaced with the
            // return variable.
            if(nextLevelUp == -1)
            {
                _g1332._g1366(ref line, functionName, returnVariable, true);
                return;
            }
            // The name is ignored when the word before it is this keyword.
            if(nameIndex > 0 && _g1332._g1343(_g526._g531(line.Substring(0, nameIndex)), Copyright_LorriVik_g2160._g2279))
            {
                return;
            }
            string s2 = lines[nextLevelUp].Trim();
            if(Copyright_LorriVik_g1840._g1858(s2, inMethodLocal) || _g1332._g1344(s2, Copyright_LorriVik_g2160._g2217))
            {
                // When the next statement ends the member, the assignment becomes a return
                // statement.
                TryConvertToReturn(ref line, functionName);
            }
            else if(_g1332._g1344(s2, Copyright_LorriVik_g2160._g2241) || _g1332._g1344(s2, Copyright_LorriVik_g2160._g2243) || _g1332._g1344(s2, Copyright_LorriVik_g2160._g2311 + " " + functionName))
            {
                if(TryConvertToReturn(ref line, functionName))
                {
                    // When the next statement exits or returns, the assignment becomes a return
                    // and that next line is blanked out.
                    lines[nextLevelUp] = "ignore";
                }
            }
        }
        if(returnVariable.Length > 0)
        {
            _g1332._g1366(ref line, functionName, returnVariable, true);
            if(line.IndexOf('(') > -1)
            {
                string s2 = line.Substring(0, nameIndex).Trim();
                // After renaming, calls with arguments go back to the function name, except in
                // ReDim statements, where the name is the array being resized.
                if(!_g1332._g1343(s2, "ReDim") && !_g1332._g1343(s2, "ReDim Preserve"))
                {
                    _g1332._g1363(ref line, returnVariable + "(", functionName + "(", true);
                }
            }
        }
    }
}
private static bool TryConvertToReturn(ref string line, string functionName)
{
    if(line.IndexOf('=') > -1)
    {
        _g943._g962(ref line, functionName);
        if(_g1323._g1327(line.TrimStart(), functionName + " ="))
        {
            // Replace changes every "name = " in the line, not only the leading one.
            line = line.Replace(functionName + " = ", Copyright_LorriVik_g2160._g2311 + " ");
            return true;
        }
    }
    return false;
}
internal static void RemoveEmptyParentheses(ref string line, string name, int nameIndex)
{
    int nextChar = nameIndex + name.Length;
    if(nextChar < line.Length && _g1332._g1388(line, nextChar) == '(')
    {
        int i = line.IndexOf('(', nextChar);
        if(_g1332._g1388(line, i + 1) == ')')
        {
            int closeIndex = line.IndexOf(')', i + 1);
            line = line.Remove(nextChar, 1 + closeIndex - nextChar);
        }
    }
}
internal static void RemoveEmptyParentheses(ref string line, string name, int nameIndex, ref int endIndex)
{
    int nextChar = nameIndex + name.Length;
    if(nextChar < line.Length && _g1332._g1388(line, nextChar) == '(')
    {
        int i = line.IndexOf('(', nextChar);
        if(_g1332._g1388(line, i + 1) == ')')
        {
            int i1 = line.IndexOf(')', i + 1);
            line = line.Remove(nextChar, 1 + i1 - nextChar);
            endIndex = nextChar;
        }
    }
}
internal static void CreateTempDeclaration(string line, string typeName, string typeSuffix, string arraySuffix, string initialValue, bool useTypeDefault, out string declaration, out string tempName)
{
    // When the initial value is this marker, it becomes a constructor call for types that pass the
    // first check, or "0" for types that pass the second.
    if(initialValue == Copyright_LorriVik_g2160._g2346)
    {
        if(Copyright_LorriVik_g295._g89(typeName))
        {
            initialValue = Copyright_LorriVik_g2160._g2279 + " " + typeName + typeSuffix + arraySuffix + "()";
        }
        else if(_g1999._g86(typeName))
        {
            initialValue = "0";
        }
    }
    tempName = _g1421._g1453;
    initialValue = _g943._g988(initialValue);
    if(useTypeDefault)
    {
        declaration = Copyright_LorriVik_g2160._g2203 + " " + tempName + arraySuffix + " " + Copyright_LorriVik_g2160.Copyright_LorriVik_g2185 + " " + _g1008._g1058(typeName, 0) + typeSuffix + " = " + initialValue;
    }
    else
    {
        // With a type or array suffix, the type is inferred from the value instead of being
        // written out.
        if(typeSuffix.Length > 0 || arraySuffix.Length > 0)
        {
            declaration = Copyright_LorriVik_g2160._g2203 + " " + tempName + " = " + initialValue;
        }
        else
        {
            declaration = Copyright_LorriVik_g2160._g2203 + " " + tempName + arraySuffix + " " + Copyright_LorriVik_g2160.Copyright_LorriVik_g2185 + " " + typeName + typeSuffix + " = " + initialValue;
        }
    }
}
internal static void CreateTempDeclaration(string line, string typeName, string typeSuffix, string arraySuffix, out string declaration, out string tempName)
{
    tempName = _g1421._g1453;
    declaration = Copyright_LorriVik_g2160._g2203 + " " + tempName + arraySuffix + " " + Copyright_LorriVik_g2160.Copyright_LorriVik_g2185 + " " + typeName + typeSuffix;
}
internal static void ConvertBuiltInMethodCalls(ref string line)
{
    // With Option Strict on, these calls are left as written.
    if(IsOptionStrictOn)
    {
        return;
    }
    if(line.IndexOf('(') > -1)
    {
        foreach(Copyright_LorriVik_g1005 method in _g1008.Copyright_LorriVik_g1010)
        {
            int i = -1;
            while((i = _g1332._g1372(line, method._g267, i + 1, false)) > -1)
            {
                if(i + method._g267.Length == line.Length)
                {
                    // A name at the very end of the line cannot be a call. The loop continues from
                    // i + 1.
                    continue;
                }
                if(_g1332._g1388(line, i + method._g267.Length) == '(')
                {
                    if(method._g267.IndexOf('.') > -1)
                    {
                        string lastPart = _g526._g531(method._g267);
                        // For a dotted name such as "A.B", i is moved to just past the last dot,
                        // so the qualifier test and the call text start at the final member.
                        i = 1 + _g1323.Copyright_LorriVik_g1330(line, '.' + lastPart, i);
                    }
                    string dot;
                    string qualifier;
                    int qualifierEnd;
                    if(_g526._g533(line, i))
                    {
                        dot = ".";
                        qualifierEnd = i - 1;
                        qualifier = _g943._g981(line, qualifierEnd, Copyright_LorriVik_g940.None);
                    }
                    else if(method._g1007)
                    {
                        // Methods flagged this way are converted only when qualified. An
                        // unqualified use is left alone.
                        continue;
                    }
                    else
                    {
                        dot = "";
                        qualifierEnd = -1;
                        qualifier = "";
                    }
                    int iLeftParen = line.IndexOf('(', i);
                    int iRightParen = _g144._g149(line, iLeftParen, _g143.Round);
                    string call;
                    call = qualifier + dot + line.Substring(i, 1 + iRightParen - i);
                    int startIndex;
                    if(qualifierEnd > -1)
                    {
                        startIndex = _g1323._g1331(line, qualifier, qualifierEnd);
                    }
                    else
                    {
                        startIndex = i;
                    }
                    int endIndex = iRightParen + 1;
                    _g1598._g1654(ref line, call, ref startIndex, ref endIndex);
                    // The replaced call is searched for again after its start, so converted text
                    // is not processed twice. A miss ends the search for this method.
                    i = _g1332._g1374(line, call, startIndex + 1);
                    if(i == -1)
                    {
                        break;
                    }
                }
            }
        }
    }
    if(line.IndexOf('.') == -1)
    {
        return;
    }
    foreach(string memberName in _g1008._g1009)
    {
        int i = -1;
        while((i = _g1332._g1372(line, memberName, i + 1, false)) > -1)
        {
            if(_g526._g533(line, i))
            {
                string dot = ".";
                int qualifierEnd = i - 1;
                string qualifier = _g943._g981(line, qualifierEnd, Copyright_LorriVik_g940.None);
                int startIndex = _g1323._g1331(line, qualifier, qualifierEnd);
                int endIndex = i + memberName.Length;
                string reference = qualifier + dot + memberName;
                _g1598._g1654(ref line, reference, ref startIndex, ref endIndex);
                i = _g1332._g1374(line, reference, startIndex + 1);
                if(i == -1)
                {
                    break;
                }
            }
        }
    }
}
internal static void FilterPropertyAccessorLine(ref string line, _g2059 state, out bool ignored)
{
    ignored = false;
    // In this state, lines of the accessor other than those starting with the given keyword are
    // stored in state, not written out. Extra indentation is reduced to the stored depth
    // difference.
    if(state.Copyright_LorriVik_g2060.Copyright_LorriVik_g1890 && !_g1332._g1344(line.TrimStart(), Copyright_LorriVik_g2160._g2226))
    {
        if(App.Copyright_LorriVik_g35 == Copyright_LorriVik_g0.JavaCode)
        {
            line = _g1332.Copyright_LorriVik_g1340 + line.TrimStart();
        }
        if(state.Copyright_LorriVik_g2060._g1891 > state.Copyright_LorriVik_g2060._g1887)
        {
            int storedCount = line.Length - line.TrimStart().Length;
            int actualCount = state.Copyright_LorriVik_g2060._g1891 - state.Copyright_LorriVik_g2060._g1887;
            if(storedCount > actualCount)
            {
                int spaces = storedCount - actualCount;
                line = new string(' ', spaces) + line.TrimStart();
            }
        }
        state.Copyright_LorriVik_g2060._g1907(line);
        line = "ignore";
        ignored = true;
    }
    else if(state.Copyright_LorriVik_g2060._g1888 && !_g1332._g1343(line.Trim(), Copyright_LorriVik_g2160._g2217))
    {
        if(state.Copyright_LorriVik_g2060._g1889 > state.Copyright_LorriVik_g2060._g1887)
        {
            int storedCount = line.Length - line.TrimStart().Length;
            int actualCount = state.Copyright_LorriVik_g2060._g1889 - state.Copyright_LorriVik_g2060._g1887;
            if(storedCount > actualCount)
            {
                int spaces = storedCount - actualCount;
                line = new string(' ', spaces) + line.TrimStart();
            }
        }
    }
    else if(!state.Copyright_LorriVik_g2060.Copyright_LorriVik_g1890 &&
!_g1749.Copyright_LorriVik_g1775(line) && !state.Copyright_LorriVik_g2060._g1882 &&
!_g1332._g1343(line.Trim(), Copyright_LorriVik_g2160._g2223))
    {
        line = "ignore";
        ignored = true;
    }
}
internal static void ProcessOptionStatement(ref string line, ref bool foundCode, out bool handled)
{
    handled = false;
    if(_g1332._g1344(line.TrimStart(), "OPTION"))
    {
        if(_g1332._g1344(line.TrimStart(), "OPTION STRICT"))
        {
            // Any Option Strict value other than "On" counts as Off. The same holds for Infer and
            // Compare.
            if(_g1332._g1343(line.Trim(), "OPTION STRICT ON"))
            {
                fileOptionStrict = true;
            }
            else
            {
                fileOptionStrict = false;
            }
            line = "ignore";
            handled = true;
        }
        else if(_g1332._g1344(line.TrimStart(), "OPTION INFER"))
        {
            if(_g1332._g1343(line.Trim(), "OPTION INFER ON"))
            {
                fileOptionInfer = true;
            }
            else
            {
                fileOptionInfer = false;
            }
            line = "ignore";
            handled = true;
        }
        else if(_g1332._g1344(line.TrimStart(), "OPTION EXPLICIT") || _g1332._g1344(line.TrimStart(), "OPTION INFER"))
        {
            line = "ignore";
            handled = true;
        }
        else if(_g1332._g1344(line.TrimStart(), "OPTION COMPARE"))
        {
            if(_g1332._g1374(line, "TEXT", 0) > -1)
            {
                fileOptionCompareText = true;
            }
            else
            {
                fileOptionCompareText = false;
            }
            line = "ignore";
            handled = true;
        }

    }
    else if(line.Trim().Length > 0 && !_g1323.Copyright_LorriVik_g1325(line.TrimStart(), '#'))
    {
        foundCode = true;
    }
}
internal static void AppendLoopEndLabels(string line, StringBuilder output, _g1706 loopType, _g1707 loopInfo)
{
    if(loopInfo._g1708 == loopType)
    {
        if(loopInfo._g1713 != null && loopInfo._g1713.Length > 0)
        {
            // A label text that already starts with this prefix is written out as is. Otherwise it
            // gets the line's indent and a tab.
            if(_g1323._g1327(loopInfo._g1713, _g1332._g1337))
            {
                output.Append(loopInfo._g1713);
            }
            else
            {
                output.Append(_g1332._g1337 + _g1332._g1339(line) + "\t" + loopInfo._g1713);
            }
        }
        if(loopInfo._g1711)
        {
            output.Append(_g1332._g1337 + _g1332._g1339(line) + "\tContinueLabel" + loopInfo._g1712.ToString() + ":");
        }
    }
}
internal static void AppendExitLabel(string line, StringBuilder output, _g1706 loopType, List<_g1707> loops)
{
    // Only the innermost loop is checked. loops must not be empty.
    if(loops[loops.Count - 1]._g1708 == loopType)
    {
        if(loops[loops.Count - 1]._g1709)
        {
            output.Append(_g1332._g1337 + _g1332._g1339(line) + "ExitLabel" + loops[loops.Count - 1].Copyright_LorriVik_g1710.ToString() + ":");
        }
    }
}
internal static void AppendClosingBrace(string line, StringBuilder output)
{
    if(line.Trim() == "}")
    {
        output.Append(_g1332._g1337 + _g1332._g1339(line) + _g1421.Copyright_LorriVik_g1450 + "}");
    }
    else
    {
        output.Append(_g1332._g1337 + _g1332._g1339(line) + "}");
    }
}
internal static void AppendBreakIfNeeded(StringBuilder output, List<string> lines, int lineIndex)
{
    int previousIndex = _g943.Copyright_LorriVik_g975(lines, lineIndex - 1);
    // A break is added only when the previous statement does not already leave the block.
    if(previousIndex > -1 && !_g1332._g1344(lines[previousIndex].Trim(), Copyright_LorriVik_g2160._g2187) && !_g1332._g1344(lines[previousIndex].Trim(), Copyright_LorriVik_g2160._g2311) && !_g1332._g1344(lines[previousIndex].Trim(), Copyright_LorriVik_g2160._g2196) && !_g1332._g1344(lines[previousIndex].Trim(), Copyright_LorriVik_g2160._g2327) && !_g1332._g1344(lines[previousIndex].Trim(), "goto"))
    {
        output.Append(_g1332._g1337 + _g1332._g1397(lines, lineIndex - 1) + Copyright_LorriVik_g2160._g2187 + ";");
    }
}
internal static void RemoveArrayInitializer(ref string line, int startIndex)
{
    int iLeftCurly = _g1332._g1374(line, '{', startIndex, false);
    if(iLeftCurly == -1)
    {
        return;
    }
    int iLeftParen = line.IndexOf('(', startIndex);
    // A brace nested inside a parenthesised argument list belongs to that call and must stay.
    if(iLeftParen > -1 && iLeftParen < iLeftCurly)
    {
        int iRightParen = _g144._g149(line, iLeftParen, _g143.Round);
        if(iRightParen > -1 && iRightParen > iLeftCurly)
        {
            return;
        }
    }
    char c = _g1332.Copyright_LorriVik_g1390(line, iLeftCurly - 1);
    // A brace right after '=', ',', '(' or '[' is a value expression, not a trailing initializer,
    // so it is kept.
    if(c == '=' || c == ',' || c == '(' || c == '[')
    {
        return;
    }
    int iRightCurly = _g144._g149(line, iLeftCurly, _g143.Curly);
    if(iRightCurly == -1)
    {
        return;
    }
    string initializer = line.Substring(iLeftCurly, 1 + iRightCurly - iLeftCurly);
    // Does nothing when the initializer holds only braces and spaces, because there is nothing to
    // strip.
    if(_g1332._g1354(initializer, "{} "))
    {
        return;
    }
    if(c == ')' || c == ']')
    {
        int iPreviousClosed;
        int iPreviousOpen;
        if(c == ')')
        {
            iPreviousClosed = line.LastIndexOf(')', iLeftCurly);
            iPreviousOpen = _g144.Copyright_LorriVik_g150(line, iPreviousClosed, _g143.Round);
        }
        else
        {
            iPreviousClosed = line.LastIndexOf(']', iLeftCurly);
            iPreviousOpen = _g144.Copyright_LorriVik_g150(line, iPreviousClosed, _g143.Square);
        }
        if(iPreviousOpen > -1)
        {
            string bounds = _g1323._g1324(_g144.Copyright_LorriVik_g145(line, iPreviousOpen, iPreviousClosed));
            if(bounds.Length == 0 || !_g1332._g1354(bounds, ","))
            {
                char c1 = _g1332.Copyright_LorriVik_g1390(line, iPreviousOpen - 1);
                if(c1 == ']')
                {
                    int bracketOpen = _g144._g151(line, iPreviousClosed, _g143.Square);
                    int bracketClose = _g144._g149(line, bracketOpen, _g143.Square);
                    string t = _g144.Copyright_LorriVik_g145(line, bracketOpen, bracketClose).Trim();
                    if(t.Length == 0)
                    {
                        //Don't change it if it is an array of empty arrays.
                        return;
                    }
                }
                else if(c1 == ')')
                {
                    int parenOpen = _g144._g151(line, iPreviousClosed, _g143.Round);
                    int parenClose = _g144._g149(line, parenOpen, _g143.Round);
                    string t = _g144.Copyright_LorriVik_g145(line, parenOpen, parenClose).Trim();
                    if(t.Length == 0)
                    {
                        //Don't change it if it is a method invocation that doesn't require parameters.
                        return;
                    }
                }
                else
                {
                    int dimensionCount = 1 + _g1332._g1386(bounds, ',', false);
                    string zeros;
                    if(dimensionCount > 1)
                    {
                        // Builds one zero per dimension. For example, bounds "(a, b, c)" gives
                        // dimensionCount 3 and zeros "0, 0, 0".
                        zeros = _g1332._g1396(dimensionCount - 1, "0, ");
                        zeros += "0";
                    }
                    else
                    {
                        zeros = "0";
                    }
                    // The bounds text is replaced by zeros, which shifts every later index, so the
                    // opening brace is searched for again from the bounds' opening parenthesis.
                    _g1332._g1362(ref line, iPreviousOpen + 1, iPreviousClosed - iPreviousOpen - 1, zeros);
                    iLeftCurly = _g1332._g1374(line, '{', iPreviousOpen, false);
                }
            }
        }
    }
    line = line.Remove(iLeftCurly, initializer.Length);
    // Deleting the initializer leaves the space that preceded it, so one space is dropped too.
    // This assumes iLeftCurly is above zero, which the earlier check on the character before the
    // brace implies.
    if(line[iLeftCurly - 1] == ' ') //Removing the space before the removed initializer.
    {
        line = line.Remove(iLeftCurly - 1, 1);
    }
}
internal static string GetRankSpecifier(string arrayBounds)
{
    string result = arrayBounds;
    // Walks backwards so Remove does not shift the characters still to be visited. Only brackets,
    // and commas outside parentheses, survive. For example, "[5, n]" becomes "[,]".
    for(int i = result.Length - 1;i > -1;i--)
    {
        if(result[i] == '[' || result[i] == ']')
        {
            continue;
        }
        if(result[i] == ',' && !_g144._g152(result, i, _g143.Round))
        {
            continue;
        }
        result = result.Remove(i, 1);
    }
    return result;
}
internal static void ExtractArrayBounds(ref string line, out string bounds, string variableName)
{
    if(line.IndexOf('(') == -1)
    {
        bounds = "";
        return;
    }
    NormalizeParenthesisSpacing(ref line);
    RemoveArrayInitializer(ref line, 0);
    string s1;
    bool hasInitializer;
    int i1, i2, i3;
    if(_g1323._g1326(line, '}'))
    {
        hasInitializer = true;
        i1 = line.Length - 1;
        i2 = _g144.Copyright_LorriVik_g150(line, i1, _g143.Curly);
        i3 = i1 - (i2 + 1);
        s1 = line.Substring(i2 + 1, i3);
        // The initializer body is cut out and the "{}" shell is left in place, so later searches
        // on parentheses cannot match text inside it. The body goes back in at the end of the
        // method.
        line = line.Remove(i2 + 1, i3);
    }
    else
    {
        hasInitializer = false;
        s1 = "";
    }
    int nameIndex = 0;
    if(variableName.Length > 0)
    {
        nameIndex = _g1332._g1374(line, variableName, 0);
    }
    int iLastParen = line.LastIndexOf(')');
    if(iLastParen == -1 || iLastParen < nameIndex)
    {
        bounds = "";
    }
    else
    {
        int iFirstParen = -1;
        int i = iLastParen;
        bool keepGoing = true;
        while(keepGoing)
        {
            // Walks left over adjacent parenthesis groups such as "(2)(3)", so jagged bounds are
            // captured as one run.
            iFirstParen = _g144.Copyright_LorriVik_g150(line, i, _g143.Round);
            if(line[iFirstParen - 1] == ')')
            {
                i = iFirstParen - 1;
            }
            else
            {
                keepGoing = false;
            }
        }
        // Captures every group from the first to the last parenthesis. For example, "x(2)(3)"
        // gives bounds "(2)(3)" and leaves "x" in line.
        bounds = line.Substring(iFirstParen, 1 + iLastParen - iFirstParen); //We store the whitespace if there is any here, so we don't worry about it.
        line = line.Remove(iFirstParen, bounds.Length);
        ConvertParenthesesToBrackets(ref bounds, 0);
        bool isBracketList = _g1332._g1354(bounds, "[] ,");
        if(isBracketList)
        {
            List<string> dimensionGroups = _g144._g154(bounds, _g143.Square);
            bounds = "";
            for(int i4 = 0;i4 < dimensionGroups.Count;i4++)
            {
                bounds += "[";
                string group = dimensionGroups[i4].Trim();
                string content = group.Substring(1, group.Length - 2).Trim();
                if(content.Length > 0)
                {
                    string[] dimensions = _g1332.Copyright_LorriVik_g1370(content, ',', false);
                    if(dimensions.Length == 1)
                    {
                        string size = _g673.Copyright_LorriVik_g690(content);
                        if(_g1999._g123(size))
                        {
                            // A size that passes this check gets an explicit "(int)" cast, because
                            // array dimensions must be integers in the target language.
                            size = "(int)" + size;
                        }
                        bounds += size;
                    }
                    else
                    {
                        for(int i5 = 0;i5 < dimensions.Length;i5++)
                        {
                            if(i5 > 0)
                            {
                                bounds += ",";
                            }
                            string dimension = dimensions[i5].Trim();
                            if(dimension.Length > 0)
                            {
                                if(i5 > 0)
                                {
                                    bounds += " ";
                                }
                                string size = _g673.Copyright_LorriVik_g690(dimension);
                                if(_g1999._g123(size))
                                {
                                    size = "(int)" + size;
                                }
                                bounds += size;
                            }
                        }
                    }
                }
                bounds += "]";
            }
        }
    }
    if(hasInitializer)
    {
        // Restores the initializer body that was set aside above. This replaces every "{}" in the
        // line.
        line = line.Replace("{}", "{" + s1 + "}");
    }
}
internal static bool CollectPendingComment(_g2059 state, ref string line)
{
    // While a block is pending, comment lines and blank lines are buffered in state and the line
    // is marked ignored, so they can be written after the brace.
    if(state._g2078 ||
state._g2081 ||
state._g2071 ||
state.Copyright_LorriVik_g2060.Copyright_LorriVik_g1885)
    {
        if(_g1323._g1327(line.TrimStart(), "//"))
        {
            state.Copyright_LorriVik_g2090 = state.Copyright_LorriVik_g2090 + _g1332._g1337 + line;
            line = "ignore";
            return true;
        }
        else if(line.Trim().Length == 0)
        {
            state.Copyright_LorriVik_g2090 = state.Copyright_LorriVik_g2090 + _g1332._g1337;
            line = "ignore";
            return true;
        }
    }
    return false;
}
internal static void OpenPendingBlock(string line, StringBuilder output, List<string> lines, int lineIndex, _g2059 state, out bool pending)
{
    pending = false;
    if(state._g2071 || state._g2078 || state._g2081)
    {
        // Preprocessor branch lines never trigger the pending brace.
        if(!_g1323._g1327(line, "#endif") && !_g1323._g1327(line, "#else") && !_g1323._g1327(line, "#elif"))
        {
            int nextIndex = _g943._g974(lines, lineIndex);
            if(nextIndex > -1 &&
!_g1332._g1344(lines[nextIndex].Trim(), Copyright_LorriVik_g2160._g2258) &&
!_g1332._g1344(lines[nextIndex].Trim(), Copyright_LorriVik_g2160._g2261))
            {
                if(state._g2081)
                {
                    output.Append(_g1332._g1337 + _g1332._g1397(lines, lineIndex - 1) + "{");
                    state._g2081 = false;
                    state.Copyright_LorriVik_g2100 = false;
                }
                else
                {
                    pending = true;
                }
            }
        }
    }
}
internal static bool ConvertMyTypeDirective(ref string line, List<string> lines, int lineIndex, Copyright_LorriVik_g1705 method)
{
    bool hasEqualText = _g1323._g1327(line.TrimStart(), "#if _MyType == \"");
    bool hasNotEqual = !hasEqualText && _g1323._g1327(line.TrimStart(), "#if _MyType != \"");
    if(hasEqualText || hasNotEqual)
    {
        int i = _g1323.Copyright_LorriVik_g1330(line, "\"");
        int closeQuote = _g1332.Copyright_LorriVik_g1385(line, i);
        string s = line.Substring(i + 1, closeQuote - i - 1);
        int myTypeIndex = _g1323.Copyright_LorriVik_g1330(line, "_MyType");
        if(hasEqualText)
        {
            // "#if _MyType == \"x\"" becomes "#if X". The not-equal form gets a '!' in front.
            line = line.Substring(0, myTypeIndex).TrimEnd() + " " + s.ToUpper();
        }
        else if(hasNotEqual)
        {
            line = line.Substring(0, myTypeIndex).TrimEnd() + " !" + s.ToUpper();
        }
        return true;
    }
    return false;
}
internal static void AppendWithinLoopSuffix(ref string line, Stack<string> loopVariables)
{
    if(loopVariables.Count > 0)
    {
        foreach(string variableName in loopVariables)
        {
            if(variableName.Trim().Length > 0 && variableName != "ignore")
            {
                // Each loop variable in the line is renamed with the WithinLoop suffix.
                // Placeholder "ignore" entries are skipped.
                _g1332._g1366(ref line, variableName, variableName + WithinLoopSuffix, true, false, true);
            }
        }
    }
}
internal static void ConvertReturnStatement(ref string line, _g2059 state, string unused)
{
    if(state.Copyright_LorriVik_g2060 != null)
    {
        if(state.Copyright_LorriVik_g2060._g578 || state.Copyright_LorriVik_g2060._g1888)
        {
            // Returning the property's own name is rewritten to return the stored value.
            if(_g1332._g1343(line.Trim(), Copyright_LorriVik_g2160._g2311 + " " + state.Copyright_LorriVik_g2060.Copyright_LorriVik_g1715))
            {
                line = _g1332._g1339(line) + Copyright_LorriVik_g2160._g2311 + " " + state.Copyright_LorriVik_g2060.Copyright_LorriVik_g1905 + ";";
                return;
            }
        }
        if(state.Copyright_LorriVik_g2060._g578 || state.Copyright_LorriVik_g2060.Copyright_LorriVik_g580 || state.Copyright_LorriVik_g2060._g1879)
        {
            int returnIndex = _g1323.Copyright_LorriVik_g1330(line, Copyright_LorriVik_g2160._g2311);
            if(returnIndex > -1)
            {
                string returnValue = line.Substring(returnIndex + Copyright_LorriVik_g2160._g2311.Length).Trim();
                _g1122 returnType = state.Copyright_LorriVik_g2060._g1541();
                // The returned value is rewritten only when a return type exists and accepts it.
                if(returnType != null && returnType._g1149(ref returnValue, "", false))
                {
                    line = _g1332._g1339(line) + Copyright_LorriVik_g2160._g2311 + " " + returnValue;
                }
            }
        }
    }
}
internal static bool IsFunctionNameUsedAsVariable(List<string> lines, string functionName, int lineIndex, bool isPropertyGetter)
{
    bool isSpecial = false;
    bool inANestedIf = false;
    Stack<string> methodLocalStack = null;
    bool isStandardTypeForVB = _g548._g553(functionName);
    for(int i = lineIndex;i < lines.Count;i++)
    {
        string s = lines[i].Trim();
        if(s.Length == 0 || _g1323._g1327(s, _g1999._g2002))
        {
            continue;
        }
        string comment;
        _g943._g968(ref s, out comment);
        // Stops at the end of the enclosing member.
        if(Copyright_LorriVik_g1840._g1858(s, methodLocalStack != null))
        {
            break;
        }
        bool firstMethodLocal;
        Copyright_LorriVik_g1840.Copyright_LorriVik_g1870(s, ref methodLocalStack, out firstMethodLocal);
        if(isPropertyGetter)
        {
            // In a property getter, nested If blocks are skipped until the matching line that
            // starts with the given keyword.
            if(inANestedIf)
            {
                if(!_g1332._g1344(s, Copyright_LorriVik_g2160.Copyright_LorriVik_g2255))
                {
                    continue;
                }
                inANestedIf = false;
                continue;
            }
            else if(_g1332._g1344(s, Copyright_LorriVik_g2160._g2314))
            {
                inANestedIf = true;
                continue;
            }
            else if(_g1332._g1344(s, Copyright_LorriVik_g2160._g2217))
            {
                break;
            }
        }
        if(_g1749._g1776(s, functionName, isStandardTypeForVB))
        {
            int nextIndex = _g943._g974(lines, i + 1);
            if(nextIndex == -1)
            {
                break;
            }
            string s2 = lines[nextIndex].Trim();
            if(Copyright_LorriVik_g1840._g1858(s2, methodLocalStack != null) ||
isPropertyGetter && _g1332._g1344(s2, Copyright_LorriVik_g2160._g2217))
            {
                if(_g1749._g1777(s, functionName))
                {
                    isSpecial = false;
                    break;
                }
            }
            // When the next statement exits or returns, the function name counts as a variable
            // unless the check on the line says otherwise.
            if(_g1332._g1344(s2, Copyright_LorriVik_g2160._g2241) ||
_g1332._g1344(s2, Copyright_LorriVik_g2160._g2243) ||
_g1332._g1344(s2, Copyright_LorriVik_g2160._g2242) ||
_g1332._g1343(s2, Copyright_LorriVik_g2160._g2311 + " " + functionName))
            {
                if(_g1749._g1777(s, functionName))
                {
                    continue;
                }
                isSpecial = true;
                break;
            }
            isSpecial = true;
            break;
        }
    }
    return isSpecial;
}
internal static bool ExtractRaiseEventBlock(string line, List<string> lines, int lineIndex, string eventName)
{
    int endIndex;
    if(Copyright_LorriVik_g1840.Copyright_LorriVik_g1860(lines, "End RaiseEvent", Copyright_LorriVik_g1410.ClassLevel, lineIndex + 1, true, false, out endIndex, "") && endIndex > -1)
    {
        int insertIndex = Copyright_LorriVik_g1840.Copyright_LorriVik_g1850(lines, lineIndex);
        if(insertIndex > -1)
        {
            int offset = 0;
            offset++;
            if(eventName.Length > 0)
            {
                // The event name replaces the keyword, which gives a method named "On" plus the
                // event name.
                _g1332._g1366(ref line, Copyright_LorriVik_g2160._g2304, "On" + eventName, false);
                lines.Insert(insertIndex + 1, _g1332._g1339(lines[insertIndex]) + Copyright_LorriVik_g2160._g2303 + " " + Copyright_LorriVik_g2160._g2323 + " " + line.Trim());
            }
            else
            {
                lines.Insert(insertIndex + 1, _g1332._g1339(lines[insertIndex]) + Copyright_LorriVik_g2160._g2303 + " " + Copyright_LorriVik_g2160._g2323 + " " + (eventName.Length > 0 ? eventName + "_" : "") + line.Trim());
            }
            bool isIndented = _g1323._g1327(line, _g1421.Copyright_LorriVik_g1450);
            // The body lines are copied below the insertion point, with one indent removed if the
            // header was indented, and the original lines are blanked out.
            for(int i = lineIndex + 1;i < endIndex;i++)
            {
                string s = lines[i];
                if(isIndented)
                {
                    _g1332._g1403(ref s, _g1421.Copyright_LorriVik_g1450.Length);
                }
                offset++;
                lines.Insert(insertIndex + offset, s);
                lines[i] = "ignore";
            }
            offset++;
            lines.Insert(insertIndex + offset, _g1332._g1339(lines[insertIndex]) + Copyright_LorriVik_g2160._g2228);
            lines[endIndex] = "ignore";
            return true;
        }
    }
    return false;
}
internal static void PushLoopCopyVariable(bool needsCopy, string variableName, List<string> lines, int lineIndex, _g2059 state, ref string line)
{
    if(needsCopy && variableName.Length > 0)
    {
        state._g2066.Push(variableName);
        // The variable gets the value of its WithinLoop copy again. "ignore" is pushed when no
        // copy is needed, so pops stay matched with loop levels.
        line = _g1332._g1398(lines, lineIndex + 1) + variableName + " = " + variableName + "WithinLoop;";
    }
    else
    {
        state._g2066.Push("ignore");
    }
}
internal static bool RemoveLeadingKeyword(ref string line)
{
    int keywordIndex = _g1332.Copyright_LorriVik_g1375(line, Copyright_LorriVik_g2160._g2269 + " ", 0);
    if(keywordIndex > -1)
    {
        int i = line.IndexOf('(');
        if(i > -1)
        {
            // The keyword is kept when it appears inside or after the first parenthesis, when a
            // parenthesis follows it directly, or when it comes right after As.
            if(keywordIndex > i)
            {
                return false;
            }
            if(_g1332._g1388(line, keywordIndex + Copyright_LorriVik_g2160._g2269.Length) == '(')
            {
                return false;
            }
        }
        if(keywordIndex > 0 && _g1332.Copyright_LorriVik_g1345(line.Substring(0, keywordIndex).TrimEnd(), Copyright_LorriVik_g2160.Copyright_LorriVik_g2185))
        {
            return false;
        }
        line = line.Remove(keywordIndex, Copyright_LorriVik_g2160._g2269.Length + " ".Length);
        return true;
    }
    return false;
}
internal static void ExtractHandlesClause(ref string line, out bool hasHandles, out string handledEvent)
{
    int i = _g1332._g1371(line, Copyright_LorriVik_g2160._g2256, 0, false);
    if(i > 0)
    {
        handledEvent = line.Substring(i + Copyright_LorriVik_g2160._g2256.Length).TrimStart();
        line = line.Substring(0, i).TrimEnd(new char[]
        {
' '
        });
        hasHandles = true;
        if(_g1323._g1326(line, ')'))
        {
            int i1 = _g144.Copyright_LorriVik_g150(line, line.Length - 1, _g143.Round);
            // Handlers with empty parameter lists for common events get the standard sender and e
            // parameters.
            if(i1 > -1 && _g144.Copyright_LorriVik_g145(line, i1, _g143.Round).Trim().Length == 0)
            {
                string name = _g526._g531(handledEvent);
                switch(name)
                {
                    case "Click":
                    case "DoubleClick":
                    case "Enter":
                    case "Load":
                    case "CheckedChanged":
                    case "SelectedIndexChanged":
                    case "SelectedValueChanged":
                        line = line.Insert(i1 + 1, "ByVal sender As Object, ByVal e As EventArgs");
                        break;
                }
            }
        }
    }
    else
    {
        hasHandles = false;
        handledEvent = "";
    }
}
private static bool IsModifiedInLoop(List<string> lines, string endCondition, int lineIndex)
{
    // Values that pass this check need no temporary. The end condition is treated as not modified.
    if(_g1421._g1451(endCondition))
    {
        return false;
    }
    int memberIndex = _g1332._g1374(endCondition, ".Count", 0, false, true, false);
    if(memberIndex == -1)
    {
        memberIndex = _g1332._g1374(endCondition, ".Length", 0, false, true, false);
    }
    if(memberIndex == -1)
    {
        memberIndex = _g1332._g1374(endCondition, ".GetUpperBound", 0, false, true, false);
    }
    if(memberIndex == -1)
    {
        memberIndex = _g1332._g1374(endCondition, ".GetLength", 0, false, true, false);
    }
    string variableName = "";
    if(memberIndex > -1)
    {
        variableName = _g943._g981(endCondition, memberIndex, Copyright_LorriVik_g940.None).Trim();
    }
    else if(_g1323._g1327(endCondition, "UBound("))
    {
        int i = endCondition.IndexOf('(');
        string arguments = _g144.Copyright_LorriVik_g145(endCondition, i, _g143.Round).Trim();
        if(arguments.Length > 0)
        {
            string[] argumentList = _g1332.Copyright_LorriVik_g1370(arguments, ',', false);
            variableName = argumentList[0].Trim();
        }
        else
        {
            variableName = endCondition;
        }
    }
    else
    {
        variableName = endCondition;
    }
    // A name that fails this check cannot be tracked reliably, so it is treated as modified.
    if(!_g526.Copyright_LorriVik_g530(variableName))
    {
        return true;
    }
    Stack<string> methodLocalStack = null;
    // Starts at depth 1 for the loop that holds this end condition. A depth of 0 means that loop
    // has closed, and nothing in it changed the variable.
    int loopLevel = 1;
    for(int i = lineIndex + 1;i < lines.Count;i++)
    {
        string s = lines[i].Trim();
        if(s.Length == 0 || _g1323._g1327(s, _g1999._g2002))
        {
            continue;
        }
        if(_g1332._g1344(s, Copyright_LorriVik_g2160._g2251))
        {
            loopLevel++;
        }
        else if(_g1332._g1344(s, Copyright_LorriVik_g2160.Copyright_LorriVik_g2280))
        {
            loopLevel--;
            if(loopLevel == 0)
            {
                return false;
            }
        }
        string comment;
        _g943._g968(ref s, out comment);
        if(Copyright_LorriVik_g1840._g1858(s, methodLocalStack != null))
        {
            break;
        }
        bool firstMethodLocal;
        Copyright_LorriVik_g1840.Copyright_LorriVik_g1870(s, ref methodLocalStack, out firstMethodLocal);
        int index = _g1332.Copyright_LorriVik_g1375(s, variableName, 0, false, true, false);
        if(index > -1)
        {
            // A member access on the variable at the start of a statement may change it, so it
            // counts as a change.
            if(_g1323._g1327(s, variableName + "."))
            {
                return true;
            }
            if(_g144._g152(s, index, _g143.Round))
            {
                char c1 = _g1332.Copyright_LorriVik_g1390(s, index - 1);
                // The variable passed as a bare argument may be changed by the call, unless the
                // callee name passes one of the two checks.
                if(c1 == '(' || c1 == ',')
                {
                    char c2 = _g1332._g1388(s, index + variableName.Length);
                    if(c2 == ',' || c2 == ')')
                    {
                        int s2 = _g144._g146(s, index, _g143.Round);
                        if(s2 > -1)
                        {
                            string s3 = _g526._g532(s.Substring(0, s2));
                            if(s3.Length > 0 && !Copyright_LorriVik_g1840._g1842(s3) && !Copyright_LorriVik_g1840._g1843(s3))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            else if(s.IndexOf('=') > -1)
            {
                // Whitespace is removed first, so "n = 1", "n=1" and "n += 1" all match the
                // compact patterns.
                string compact = _g1323._g1324(s);
                if(_g1332._g1344(compact, variableName + "=", false, true) || _g1332._g1344(compact, variableName + "+=", false, true) || _g1332._g1344(compact, variableName + "-=", false, true) || _g1332._g1344(compact, variableName + "*=", false, true) || _g1332._g1344(compact, variableName + "/=", false, true))
                {
                    return true;
                }
            }
        }
    }
    return false;
}
internal static void CreateParameterCopy(string line, List<string> lines, int lineIndex, string parameterName, string typeName, string typeArguments, string arraySuffix)
{
    int assignmentIndex;
    // A parameter that is assigned in the body is copied into a local, and the body uses the copy.
    if(Copyright_LorriVik_g1840.Copyright_LorriVik_g1860(lines, parameterName + " =", Copyright_LorriVik_g1410.Local, lineIndex + 1, false, true, out assignmentIndex, "") ||
Copyright_LorriVik_g1840.Copyright_LorriVik_g1860(lines, parameterName + "=", Copyright_LorriVik_g1410.Local, lineIndex + 1, false, true, out assignmentIndex, ""))
    {
        int endIndex = Copyright_LorriVik_g1840._g1856(lines, lineIndex);
        if(endIndex == -1)
        {
            endIndex = lines.Count - 1;
        }
        string s2 = parameterName + "Copy";
        // Lines up to the member end have the name replaced. The copy's declaration is then
        // inserted right after the header.
        for(int i = lineIndex + 1;i < endIndex;i++)
        {
            string s = lines[i];
            _g1332._g1366(ref s, parameterName, s2, true, false, false);
            lines[i] = s;
        }
        lines.Insert(lineIndex + 1, _g1332._g1339(line) + _g1421.Copyright_LorriVik_g1450 + "Dim " + s2 + " As " + typeName + _g478._g493(typeArguments) + _g943.Copyright_LorriVik_g990(arraySuffix) + " = " + parameterName);
    }
}
internal static bool ReorderNamedArguments(ref string arguments, int parameterCount, List<_g1529> parameters, out List<int> argumentPositions)
{
    argumentPositions = null;
    if(_g1323.Copyright_LorriVik_g1330(arguments, ":=") > -1)
    {
        arguments = arguments.Replace(" :=", ":=");
        string[] argumentList = _g1332.Copyright_LorriVik_g1370(arguments, ',', false);
        arguments = "";
        argumentPositions = new List<int>();
        int i1, i2;
        string t;
        bool foundIt;
        int i3;
        for(i1 = 0;i1 < argumentList.Length;i1++)
        {
            argumentList[i1] = argumentList[i1].Trim();
            i2 = _g1323.Copyright_LorriVik_g1330(argumentList[i1], ":=");
            if(i2 > -1)
            {
                t = argumentList[i1].Substring(0, i2).Trim();
                foundIt = false;
                for(i3 = 0;i3 < parameterCount;i3++)
                {
                    if(_g1332._g1343(parameters[i3]._g267, t))
                    {
                        foundIt = true;
                        argumentPositions.Add(i3);
                        break;
                    }
                }
                if(!foundIt)
                {
                    // A named argument that matches no parameter stops the reordering. The false
                    // result tells the caller to keep the original arguments.
                    return false;
                }
            }
            else
            {
                argumentPositions.Add(-1);
            }
        }
        // found is never reset inside the loop, so after the first named match the positional and
        // default fallbacks no longer run for later parameters.
        bool found = false;
        for(int i = 0;i < parameterCount;i++)
        {
            string s = parameters[i]._g267;
            for(int j = 0;j < argumentList.Length;j++)
            {
                if(_g1332._g1344(argumentList[j], s + ":=", true, false))
                {
                    // Walks the parameters in declared order and writes each argument, named or
                    // positional, into its slot. For example, with parameters (a, b) and arguments
                    // "b:=2, 1", the result is "2, 1".
                    arguments = arguments + argumentList[j].Substring(s.Length + ":=".Length).Trim();
                    found = true;
                    break;
                }
            }
            if(!found)
            {
                if(argumentList.Length > i)
                {
                    if(_g1332._g1374(argumentList[i], ":=", 0) == -1)
                    {
                        arguments = arguments + argumentList[i]; //We'll let the compiler take care of out-of-bounds issues which won't be a problem for most things.
                    }
                }
                else
                {
                    // A missing trailing argument is filled from a parameter that has a default
                    // value, if one is set. Otherwise output stops at that parameter.
                    if(parameters[i]._g1532 && parameters[i]._g1533.Length > 0)
                    {
                        arguments = arguments + parameters[i]._g1533;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            arguments = arguments + ", ";
        }
        // Strips the trailing ", " added after the last slot.
        arguments = arguments.TrimEnd(new char[]
        {
',',
' '
        });
        return true;
    }
    return false;
}
internal static void ConvertAttributeBlock(ref string line, out string attributes)
{
    attributes = "";
    string t;
    Copyright_LorriVik_g1840._g1868(ref line, out t);
    _g1332._g1366(ref t, "assembly: GUID", "assembly: Guid", false);
    // Both calls target "Assembly:". The first changes it to lower case, so the second call only
    // sees what the first did not replace.
    _g1332._g1366(ref t, "Assembly:", "assembly:", false);
    _g1332._g1366(ref t, "Assembly:", "", true, false, true);
    _g1332._g1366(ref t, "DebuggerHidden()", "System.Diagnostics.DebuggerHidden()", false);
    string[] parts = _g1332.Copyright_LorriVik_g1370(t, ',', false);
    for(int i = 0;i < parts.Length;i++)
    {
        // Parts that mention HideModuleName or the My settings accessor are dropped.
        if(_g1323.Copyright_LorriVik_g1330(parts[i].ToUpper(), "HideModuleName".ToUpper()) <= -1 && _g1323.Copyright_LorriVik_g1330(parts[i].ToUpper(), "My.MySettingsProperty.get_Settings".ToUpper()) <= -1)
        {
            string s = parts[i].Trim();
            // Target arguments that point at My settings or resources are renamed to their
            // Properties equivalents.
            if(_g1323.Copyright_LorriVik_g1330(_g1323._g1324(s).ToUpper(), "Target:=".ToUpper()) > -1)
            {
                s = s.Replace(".Settings", ".Properties.Settings");
                s = s.Replace(".MySettings", ".Properties.Settings");
                s = s.Replace("My.Resources.Resources", "Properties.Resources");
            }
            if(!_g719._g732)
            {
                ConvertAttribute(ref s);
            }
            if(attributes.Length > 0)
            {
                attributes = attributes + ", ";
            }
            attributes = attributes + s;
        }
    }
    if(attributes.Length > 0)
    {
        attributes = "[" + attributes + "]";
    }
}
internal static void ConvertAttribute(ref string attribute)
{
    //Get any parameters in before looking for 'Attribute'.
    string namedArguments = "";
    int parenIndex = attribute.IndexOf('(');
    if(parenIndex > -1)
    {
        int closeParen = _g144._g149(attribute, parenIndex, _g143.Round);
        if(closeParen > -1)
        {
            string arguments = _g144.Copyright_LorriVik_g145(attribute, parenIndex, closeParen).Trim();
            if(arguments.Length > 0)
            {
                string[] argumentList = _g1332.Copyright_LorriVik_g1370(arguments, ',', false);
                attribute = attribute.Substring(0, parenIndex);
                string regularParams = "";
                bool afterFirstVBStyleParam = false;
                for(int i1 = 0;i1 < argumentList.Length;i1++)
                {
                    string argument = argumentList[i1].Trim();
                    // Once a named argument appears, every following argument is handled as named,
                    // because positional arguments cannot follow named ones.
                    if(afterFirstVBStyleParam || _g1332._g1374(argument, ":=", 0) > -1)
                    {
                        if(namedArguments.Length > 0)
                        {
                            namedArguments += ", ";
                        }
                        _g1332._g1363(ref argument, ":=", "=", false, false, true);
                        int equalsIndex = argument.IndexOf('=');
                        string argumentName = argument.Substring(0, equalsIndex);
                        if(_g548._g551(argumentName))
                        {
                            // An argument name that passes this check gets a leading '@', which is
                            // valid in both languages.
                            argument = "@" + argument; //This works in the VB and the C# for this special case, so this simplifies things.
                        }
                        argument = _g2024.Copyright_LorriVik_g2030(argument, true, false, null, false, false, "").TrimEnd(new char[]
                        {
';'
                        });
                        namedArguments += argument; //We'll put this back on at the end.
                        afterFirstVBStyleParam = true;
                    }
                    else
                    {
                        if(regularParams.Length > 0)
                        {
                            regularParams += ", ";
                        }
                        regularParams += argument;
                    }
                }
                attribute = attribute + "(" + regularParams + ")";
            }
        }
        else
        {
            // An unbalanced parenthesis leaves the attribute unchanged.
            return; //error in code.
        }
    }
    string name;
    int i;
    if(_g1323._g1327(attribute, "assembly:") || _g1323._g1327(attribute, "return:"))
    {
        i = attribute.IndexOf(':');
        name = attribute.Substring(0, i);
        attribute = attribute.Substring(i + 1).TrimStart();
    }
    else
    {
        name = "";
    }
    bool isGlobal;
    if(_g1323._g1327(attribute, "global::"))
    {
        isGlobal = true;
        attribute = attribute.Substring("global::".Length);
    }
    else
    {
        isGlobal = false;
    }
    bool addedAttribute = false;
    parenIndex = attribute.IndexOf('(');
    bool noParams;
    if(parenIndex == -1)
    {
        noParams = true;
        if(!_g1323._g1328(attribute, "Attribute"))
        {
            addedAttribute = true;
            attribute = attribute + "Attribute";
        }
    }
    else
    {
        noParams = false;
        string s2 = attribute.Substring(0, parenIndex).TrimEnd();
        if(!_g1323._g1328(s2, "Attribute"))
        {
            addedAttribute = true;
            attribute = s2 + "Attribute" + attribute.Substring(parenIndex);
        }
    }
    // The attribute is run through the expression converter as the target of a dummy "new" so that
    // its type and arguments are converted. The prefix is stripped again afterwards.
    attribute = _g2024.Copyright_LorriVik_g2030(DummyNewPrefix + attribute, true, false, null, false, false, "").TrimEnd(new char[]
    {
';'
    });
    if(_g1323._g1327(attribute, DummyNewPrefix))
    {
        attribute = attribute.Substring(DummyNewPrefix.Length);
    }
    //Put the params back on if it's an attribute since we need them to retain the behavior.
    parenIndex = attribute.IndexOf('(');
    if(parenIndex > -1)
    {
        if(addedAttribute)
        {
            string s2 = attribute.Substring(0, parenIndex).TrimEnd();
            if(_g1323._g1328(s2, "Attribute"))
            {
                // Removes the "Attribute" suffix that was added only for the conversion, so the
                // output uses the short name again.
                attribute = s2.Substring(0, s2.Length - "Attribute".Length) + attribute.Substring(parenIndex);
            }
        }
        // The converter may add "()" to an attribute that had no arguments, so it is removed
        // again.
        if(noParams && _g1323._g1328(attribute, "()"))
        {
            attribute = attribute.Substring(0, attribute.Length - "()".Length);
        }
        if(isGlobal)
        {
            attribute = "global::" + attribute;
        }
        if(namedArguments.Length > 0)
        {
            parenIndex = attribute.IndexOf('(');
            int closeParen = _g144._g149(attribute, parenIndex, _g143.Round);
            if(closeParen > -1)
            {
                // Named arguments are appended inside the closing parenthesis. A comma goes first
                // only when positional arguments are already there.
                if(_g1332.Copyright_LorriVik_g1390(attribute, closeParen - 1) == '(')
                {
                    attribute = attribute.Insert(closeParen, namedArguments);
                }
                else
                {
                    //There are already parameters.
                    attribute = attribute.Insert(closeParen, ", " + namedArguments);
                }
            }
        }
    }
    attribute = (name.Length > 0 ? name + ": " : "") + attribute;
}
}
