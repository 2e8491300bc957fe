/*
 * Rewrites one member declaration line from its source syntax (keywords such as Mod, CType,
 * IsTrue, "(Of ...)" generics and As clauses) into C#-style text with braces, semicolons and
 * indexers, and keeps what it learns in fields for later passes. _g1801 parses and rewrites the
 * line in place, recording the return type, raw parameter text, modifier flags and accessor flags.
 * The other methods read those fields: _g1784 inserts a temp variable declaration, the setter
 * emitter writes a separate setter Sub for parameterized properties, _g1802 writes forwarding
 * wrappers for implemented members, and _g1803 writes shorter overloads in place of optional
 * parameters. Because these share mutable state, most of them depend on _g1801 having run first;
 * _g144 yields a copy whose lists are separate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal class _g1763
{
    /// <summary>
    /// Member name used to build temp names, setter names and forwarding calls; _g1796 sets it, and
    /// a leading '@' is trimmed when a temp name is made from it.
    /// </summary>
    internal string _g1609 = "";
    /// <summary>
    /// When non-empty, this name replaces the default value parameter name in every generated
    /// setter.
    /// </summary>
    internal string _g1766 = "";
    /// <summary>
    /// When non-empty, overrides accessModifier in the setter declaration built by the setter
    /// emitter.
    /// </summary>
    internal string _g1776 = "";
    /// <summary>
    /// Set by _g1801 for a property that has parameters but is not turned into an indexer; it
    /// enables the separate setter Sub, makes _g1802 do nothing, and _g1802 also sets it when it
    /// switches to accessor methods.
    /// </summary>
    internal bool _g1777 = false;
    /// <summary>
    /// _g1801 clears this and the next two flags, then sets at most one of them according to which
    /// member keyword it finds first.
    /// </summary>
    internal bool _g499 = false;
    internal bool _g501 = false;
    internal bool _g1764 = false;
    /// <summary>
    /// Set when _g1801 finds the keyword in _g2057._g2214 outside brackets, or when it makes a
    /// module or extension member static; the setter emitter then repeats that keyword in its
    /// prefix.
    /// </summary>
    internal bool Copyright_LorriVik_g1765 = false;
    /// <summary>
    /// Getter flag; together with _g1768 it records the accessors: only this one for a read-only
    /// property, only _g1768 for a write-only one, both otherwise.
    /// </summary>
    internal bool _g1767 = false;
    internal bool _g1768 = false;
    /// <summary>
    /// Copy of the isInterface argument of _g1801; when set, _g1803 ends overloads with ';' instead
    /// of writing bodies.
    /// </summary>
    internal bool _g1769 = false;
    /// <summary>
    /// Set by _g1801 from a helper check on the line; when true, the member is not renamed and each
    /// overload from _g1803 gets a ': ' initializer passing the call arguments on instead of a
    /// body.
    /// </summary>
    internal bool Copyright_LorriVik_g1770 = false;
    internal int _g1771;
    internal bool _g1772;
    internal int _g1773;
    internal bool _g1774;
    internal int Copyright_LorriVik_g1775;
    /// <summary>
    /// Set when the member name ended in a type character that _g1801 trimmed off; _g1784 then also
    /// searches for the name without its last character.
    /// </summary>
    internal bool _g1778 = false;
    /// <summary>
    /// Raw parameter text between the brackets, before conversion; _g1801 may replace it with the
    /// text of an earlier declaration, and it is empty for an empty list.
    /// </summary>
    internal string _g1779 = "";
    /// <summary>
    /// Filled by _g404._g426 from the line; a return type found in this list makes _g1791 wrap it
    /// in the keyword text of _g2057._g2098.
    /// </summary>
    internal System.Collections.Generic.List<string> Copyright_LorriVik_g1780;
    /// <summary>
    /// Leading indentation of the line as it was when _g1801 started.
    /// </summary>
    internal string _g1781 = "";
    internal bool _g1782 = false;
    internal string _g1783 = "";

    /// <summary>
    /// Fields keep their initializers; _g1803 fills selected fields through object initializers on
    /// new instances.
    /// </summary>
    internal _g1763()
    {
    }

    /// <summary>
    /// MemberwiseClone copies every field, but the three lists would still be shared by reference,
    /// so each is run through _g143._g144 and the result is stored on the copy before it is
    /// returned.
    /// </summary>
    internal _g1763 _g144
    {
        get
        {
            _g1763 copy = (_g1763)MemberwiseClone();
            copy.staticLocals = _g143._g144<string>(staticLocals, (_g142<string>)null);
            copy.setterLines = _g143._g144<string>(setterLines, (_g142<string>)null);
            copy.Copyright_LorriVik_g1780 = _g143._g144<string>(Copyright_LorriVik_g1780, (_g142<string>)null);
            return copy;
        }
    }

    /// <summary>
    /// Resets both strings on tempInfo, then asks _g1101._g1168 whether _g1609 matches from the
    /// line after lineIndex. On a match, a temp name and its declaration are built; the declaration
    /// is inserted only when _g501 is false, and insertIndex is advanced first so it lands after
    /// the current position and ends pointing at the inserted line. With no match but _g1778 set,
    /// the same is tried with the last character of the name removed. A non-empty temp name is
    /// finally passed to _g2322._g2353 with the return type pieces.
    /// </summary>
    internal void _g1784(System.Collections.Generic.List<string> lines, int lineIndex, ref int insertIndex, string indent, _g1956 tempInfo)
    {
        tempInfo.Copyright_LorriVik_g1980 = "";
        tempInfo._g1981 = "";
        if (_g1101._g1168(lines, _g1609, lineIndex + 1, _g501))
        {
            // For a name of "@Total" this gives "tempTotal".
            tempInfo.Copyright_LorriVik_g1980 = "temp" + _g1609.TrimStart('@');
            tempInfo._g1981 = BuildTempDeclaration(tempInfo.Copyright_LorriVik_g1980, indent);
            // For properties the declaration text is still kept in tempInfo._g1981, so the caller
            // can place it itself.
            if (!_g501)
            {
                insertIndex++;
                lines.Insert(insertIndex, tempInfo._g1981);
            }
        }
        else if (_g1778)
        {
            // Drops the type character that _g1801 trimmed from the line, e.g. "Name$" becomes
            // "Name", so a use written without it is found.
            string baseName = _g1609.Substring(0, _g1609.Length - 1);
            if (_g1101._g1168(lines, baseName, lineIndex + 1, _g501))
            {
                tempInfo.Copyright_LorriVik_g1980 = "temp" + baseName.TrimStart('@');
                tempInfo._g1981 = BuildTempDeclaration(tempInfo.Copyright_LorriVik_g1980, indent);
                if (!_g501)
                {
                    insertIndex++;
                    lines.Insert(insertIndex, tempInfo._g1981);
                }
            }
        }

        // An empty temp name means neither search matched, so nothing is registered.
        if (tempInfo.Copyright_LorriVik_g1980.Length > 0)
            _g2322._g2353(tempInfo.Copyright_LorriVik_g1980, tempInfo.Copyright_LorriVik_g2000._g1377, false, "", _g1788, _g1789, Copyright_LorriVik_g1790, false, false, Copyright_LorriVik_g1790.Length > 0, false, false, false, false, false, false, false);
    }


    /// <summary>
    /// Built at the end of the type step of _g1801 from copies of returnType and arraySuffix plus
    /// typeSuffix; _g1431 hands it out.
    /// </summary>
    private _g1022 returnTypeInfo;
    internal bool Copyright_LorriVik_g1785 { get { return hasOptionalParameters; } }
    private bool isDefaultProperty = false;
    /// <summary>
    /// Both this and the next flag come out of the parameter conversion call in _g1801.
    /// </summary>
    private bool hasOptionalParameters = false;
    private bool hasByRefParameters = false;
    internal bool _g1786 { get { return hasByRefParameters; } }
    /// <summary>
    /// Set when _g1101._g1161 split a suffix off the As type; _g1791 then returns the fixed text of
    /// _g2057._g2183 as the default value.
    /// </summary>
    internal bool _g702 = false;
    /// <summary>
    /// Result of _g1101._g1171, which may also rewrite the line it is given.
    /// </summary>
    internal bool _g487 = false;
    internal string _g1787 { get { return returnTypeAttributes; } }
    private string accessModifier = "";
    private string returnTypeAttributes = "";
    private string returnType = "";
    private string arraySuffix = "";
    /// <summary>
    /// The As type after the helper calls in _g1801 have trimmed it, before _g1888._g1902 converts
    /// it; used in the "Dim ... As" and "byval ... as" texts.
    /// </summary>
    private string originalReturnType = "";
    private string typeSuffix = "";
    internal string _g1788 { get { return returnType; } }
    internal string _g1789 { get { return arraySuffix; } }
    /// <summary>
    /// Bracketed part of the As type, from its first '(' through the position _g123._g139 returns;
    /// empty when there is none.
    /// </summary>
    private string arrayBounds = "";
    internal string Copyright_LorriVik_g1790 { get { return typeSuffix; } }
    /// <summary>
    /// Picks the default value expression in three cases: the fixed _g2183 text for a type that had
    /// a split-off suffix, a keyword-wrapped type when the return type is in the list field, and
    /// otherwise whatever _g1888._g1901 builds from returnType and arraySuffix.
    /// </summary>
    internal string _g1791
    {
        get
        {
            if (_g702)
                return _g2057._g2183;
            else if (Copyright_LorriVik_g1780 != null && Copyright_LorriVik_g1780.Contains(returnType))
                return _g2057._g2098 + "(" + returnType + ")";
            else
                return _g1888._g1901(returnType, arraySuffix, false, null);
        }
    }
    /// <summary>
    /// Output of _g404._g423 on the As type; when non-empty, _g1801 also splits an array suffix off
    /// that type.
    /// </summary>
    private string typeArguments = "";
    /// <summary>
    /// These five flags are only set to true in the shown code: four by keyword matches in _g1801,
    /// isDeclarationOnly from its argument.
    /// </summary>
    private bool isAbstract = false;
    private bool isVirtual = false;
    private bool isShadows = false;
    private bool isOverride = false;
    private bool isDeclarationOnly = false;
    /// <summary>
    /// Names registered through _g1792; the static-local method prefixes each with the member name
    /// and '_'.
    /// </summary>
    private System.Collections.Generic.List<string> staticLocals = new System.Collections.Generic.List<string>();
    /// <summary>
    /// Body lines collected through _g1793; the setter emitter writes them between the setter
    /// declaration and "End Sub", then clears the list.
    /// </summary>
    private System.Collections.Generic.List<string> setterLines = new System.Collections.Generic.List<string>();
    internal void _g1792(string localName)
    {
        staticLocals.Add(localName);
    }
    internal void _g1793(string setterLine)
    {
        setterLines.Add(setterLine);
    }
    /// <summary>
    /// Only reports which rewrite applies; when a setter exists, any collected setter lines are
    /// dropped first, and the message depends on whether a getter exists too.
    /// </summary>
    internal void _g1794(ref string line)
    {
        if (_g1768)
        {
            setterLines.Clear();
            if (_g1767)
                _g521._g542(Copyright_LorriVik_g520.ParameterizedPropertyDivideIntoTwoMethods);
            else
                _g521._g542(Copyright_LorriVik_g520.ParameterizedPropertyRewrittenAsSet);
        }
        else
            _g521._g542(Copyright_LorriVik_g520.ParameterizedPropertyRewrittenAsFunction);
    }
    /// <summary>
    /// Emits the separate setter Sub for a parameterized property, only when _g1777 is set and the
    /// call is forced, the member is abstract, or a setter exists. The value name and modifier fall
    /// back to defaults when their override fields are empty, and modifier flags are appended in a
    /// fixed order. Default values are stripped from the parameter list, then the declaration is
    /// inserted after insertIndex. A full body with the collected lines and "End Sub" follows only
    /// when neither force nor isAbstract holds; otherwise the declaration stands alone.
    /// </summary>
    internal void Copyright_LorriVik_g1795(string line, System.Collections.Generic.List<string> lines, ref int insertIndex, bool force)
    {
        if (_g1777 && (force || isAbstract || _g1768))
        {
            // Indent of the triggering line, so the new lines line up with it.
            string indent = _g1238.Copyright_LorriVik_g1245(line);
            string valueName;
            if (_g1766.Length > 0)
                valueName = _g1766;
            else
                valueName = _g2057._g2232;
            string modifier;
            if (_g1776.Length > 0)
                modifier = _g1776;
            else
                modifier = accessModifier;
            string prefix;
            if (modifier.Length > 0)
            {
                if (Copyright_LorriVik_g1765)
                    prefix = modifier + " " + _g2057._g2214 + " ";
                else
                    prefix = modifier + " ";
            }
            else if (Copyright_LorriVik_g1765)
                prefix = _g2057._g2214 + " ";
            else
                prefix = "";
            if (isOverride)
                prefix = prefix + _g2057._g2192 + " ";
            if (isShadows)
                prefix = prefix + _g2057._g2182 + " ";
            if (isVirtual)
                prefix = prefix + _g2057._g2194 + " ";
            if (isAbstract)
                prefix = prefix + _g2057._g2174 + " ";
            string paramList = _g1779;
            // The raw parameter text goes to _g1238._g1268 with the keyword text _g2057._g2187 and
            // an empty replacement.
            _g1238._g1268(ref paramList, _g2057._g2187 + " ", "", true);
            int equalsPos = -1;
            int endPos;
            int commaPos;
            // Each pass removes one '=' with its value, so the loop ends once no '=' is found; for
            // "a As Integer = 5, b" the space before '=' goes first, then "= 5" up to the comma,
            // leaving "a As Integer, b".
            while ((equalsPos = _g1228._g1236(paramList, '=')) > -1)
            {
                if (paramList[equalsPos - 1] == ' ')
                {
                    paramList = paramList.Remove(equalsPos - 1, 1);
                    equalsPos--;
                }

                endPos = -1;
                // The search starts at the '=', so the value is cut only up to the next comma, or
                // up to the end for the last parameter.
                commaPos = _g1228._g1236(paramList, ',', equalsPos);
                if (commaPos > -1)
                {
                    endPos = commaPos;
                }
                else
                    endPos = paramList.Length;

                if (endPos <= -1)
                    break;

                paramList = paramList.Remove(equalsPos, endPos - equalsPos);
            }

            // Written in the source syntax ("byval ... as"); the value parameter goes after the
            // property's own parameters, whose defaults were stripped above.
            string setterDeclaration = indent + prefix + _g2057._g2221 + " " + _g2057._g2212 + "_" + _g1609 + "(" + paramList + ", byval " + valueName + " as " + originalReturnType + typeArguments + arrayBounds + ")";
            insertIndex++;
            lines.Insert(insertIndex, setterDeclaration);
            // Forced or abstract setters get only the declaration, with no body or "End Sub".
            if (!force && !isAbstract)
            {
                foreach (string setterLine in setterLines)
                {
                    insertIndex++;
                    lines.Insert(insertIndex, setterLine);
                }

                // Cleared so a later call does not write the same body lines again.
                setterLines.Clear();
                insertIndex++;
                lines.Insert(insertIndex, indent + "End Sub");
            }
        }
    }
    /// <summary>
    /// Builds "Dim name As type" from the unconverted type with its type arguments and bounds,
    /// adding " = value" only when _g1791 gives a non-empty default; with an empty default and type
    /// "Integer" this is indent + "Dim tempTotal As Integer".
    /// </summary>
    private string BuildTempDeclaration(string tempName, string indent)
    {
        string defaultValue = _g1791;
        string initializer;
        if (defaultValue.Length > 0)
            initializer = " = " + defaultValue;
        else
            initializer = "";
        return indent + "Dim " + tempName + " As " + originalReturnType + typeArguments + arrayBounds + initializer;
    }
    internal void _g1796(ref string line, string typeName, out bool missingType)
    {
        if (typeName.Length == 0)
        {
            _g1238._g1267(ref line, " " + _g2057.Copyright_LorriVik_g2235 + " " + _g2057._g2177, " " + _g1328._g1363, false);
            _g521._g542(Copyright_LorriVik_g520.ConstructorButNoType);
            _g1609 = "";
            missingType = true;
        }
        else
        {
            missingType = false;
            _g1609 = Copyright_LorriVik_g1640._g1659(typeName);
            _g1238._g1267(ref line, " " + _g2057.Copyright_LorriVik_g2235 + " " + _g2057._g2177, " " + _g1609, false);
        }
    }
    internal void _g1797(ref string line, out bool hasImplements, out string[] implementedMembers)
    {
        hasImplements = false;
        implementedMembers = null;
        int keywordPos = _g1238.Copyright_LorriVik_g1275(line, _g2057.Copyright_LorriVik_g2155 + " ", 0);
        if (keywordPos > -1)
        {
            hasImplements = true;
            string implementsText = line.Substring(keywordPos + _g2057.Copyright_LorriVik_g2155.Length);
            implementedMembers = _g1238._g1272(implementsText, ',', false);
            for (int i = 0; i < implementedMembers.Length; i++)
            {
                implementedMembers[i] = implementedMembers[i].Trim();
                // The qualifier is the text before the dot position _g1228._g1237 reports.
                int dotPos = _g1228._g1237(implementedMembers[i], '.');
                string qualifier;
                if (dotPos > -1)
                    qualifier = implementedMembers[i].Substring(0, dotPos);
                else
                    return;

                // Converted "(Of ...)" arguments can change the entry's length, so the dot
                // position is taken again afterwards.
                int ofPos = _g1238._g1274(implementedMembers[i], "(Of ", 0, false, true);
                if (ofPos > -1)
                {
                    int closePos = _g123._g128(implementedMembers[i], ofPos, _g122.Round);
                    if (closePos > -1)
                    {
                        string typeArgs = implementedMembers[i].Substring(ofPos, 1 + closePos - ofPos);
                        string convertedArgs = _g404.Copyright_LorriVik_g420(typeArgs);
                        _g1238._g1266(ref implementedMembers[i], ofPos, typeArgs.Length, convertedArgs);
                        dotPos = _g1228._g1237(implementedMembers[i], '.');
                    }
                }
                // This branch runs only when the line holds the _g2199 text and not yet the _g2098
                // text.
                if (_g1238.Copyright_LorriVik_g1275(line, _g2057._g2199, 0) > -1 && _g1238.Copyright_LorriVik_g1275(line, _g2057._g2098, 0) == -1)
                {
                    System.Collections.Generic.List<_g202> members = _g1888._g72(qualifier);
                    if (members != null)
                    {
                        string memberName = implementedMembers[i].Substring(dotPos + 1);
                        foreach (_g202 member in members)
                        {
                            if (member._g203 == memberName)
                            {
                                // The line changes here, so the keyword position is found again
                                // and the final cut still lands on the clause; break stops after
                                // the first matching member.
                                _g1238._g1268(ref line, _g2057._g2199, _g1238._g1257(_g2057._g2098) + " " + _g1238._g1257(_g2057._g2199), false);
                                keywordPos = _g1238.Copyright_LorriVik_g1275(line, _g2057.Copyright_LorriVik_g2155 + " ", 0);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    string memberName = implementedMembers[i].Substring(dotPos + 1);
                    if (!_g2322._g2357(memberName))
                    {
                        bool searching = true;
                        string current = qualifier;

                        while (searching)
                        {
                            string parent = Copyright_LorriVik_g1450._g1488(current);
                            if (parent.Length == 0)
                                searching = false;
                            else if (_g2322._g2358(parent, memberName))
                            {
                                implementedMembers[i] = parent + "." + memberName;
                                searching = false;
                            }
                            else
                                current = parent;
                        }
                    }
                }
            }

            // Drops the clause and its trailing spaces from the line.
            line = line.Substring(0, keywordPos).TrimEnd(' ');
        }
    }
    /// <summary>
    /// Replaces oldText with "~" and the type name; with no type name, the placeholder
    /// _g1328._g1363 is used and a warning logged.
    /// </summary>
    internal void _g1798(ref string line, string oldText, string typeName)
    {
        if (typeName.Length == 0)
        {
            _g1238._g1267(ref line, oldText, "~ " + _g1328._g1363, false);
            _g521._g542(Copyright_LorriVik_g520.DestructorButNoType);
        }
        else
            _g1238._g1267(ref line, oldText, "~" + typeName, false);
    }
    /// <summary>
    /// Appends "()" to a member that has no parameter list, mirrored into _g521._g546 unless
    /// skipOriginal is set; skipped for default properties and when _g501 is set.
    /// </summary>
    internal void _g1799(ref string line, bool skipOriginal)
    {
        if (!isDefaultProperty && !_g501)
        {
            int asPos = _g1238._g1274(line, " " + _g2057._g2082 + " ", 0);
            // Reads as: no '(' at all, or an As text that comes before the first '('. In the
            // second case the '(' belongs to the type, not the member.
            if (_g1228._g1236(line, '(') == -1 || asPos > -1 && asPos < _g1228._g1236(line, '('))
            {
                if (asPos > -1)
                {
                    // The brackets go right before the space of the As text, so "N <as> T" becomes
                    // "N() <as> T".
                    line = line.Insert(asPos, "()");
                    if (!skipOriginal)
                        _g521._g546 = _g521._g546.Insert(asPos, "()");
                }
                else
                {
                    line = line + "()";
                    if (!skipOriginal)
                        _g521._g546 += "()";
                }
            }
        }
    }
    /// <summary>
    /// Each registered static local in the line is replaced by the member name, '_' and the local's
    /// name; nothing happens while either list or name is empty.
    /// </summary>
    internal void Copyright_LorriVik_g1800(ref string line)
    {
        if (staticLocals.Count > 0 && _g1609.Length > 0)
        {
            for (int i = 0; i < staticLocals.Count; i++)
                _g1238._g1268(ref line, staticLocals[i], _g1609 + "_" + staticLocals[i], true, false, true);
        }
    }
    /// <summary>
    /// Rewrites an operator declaration. For the CType operator three fixed replacements are made
    /// and the method returns. Otherwise the return type is moved before the operator keyword, Like
    /// gets a warning, and IsTrue and IsFalse become true and false. For '+' with a non-null
    /// extraCode, a second member named op_Concatenate is appended that returns left + right for
    /// the two operand names.
    /// </summary>
    private void ConvertOperator(ref string line, StringBuilder extraCode)
    {
        string operatorName = Copyright_LorriVik_g1640._g1659(line);
        // _g1238._g1249 compares the operator name with "CTYPE"; the CType path returns before any
        // later rewrite.
        if (_g1238._g1249(operatorName, "CTYPE"))
        {
            _g1238._g1268(ref line, _g2057._g2176, _g2057.Copyright_LorriVik_g2145, false);
            _g1238._g1268(ref line, _g2057._g2238, _g2057._g2156, false);
            _g1238._g1268(ref line, _g2057._g2186 + " CType", _g2057._g2186 + " " + returnType + arraySuffix + typeSuffix, false);
            return;
        }
        // Places the return type with its suffixes before the keyword, so the type precedes the
        // operator text.
        _g1238._g1268(ref line, _g2057._g2186, returnType + arraySuffix + typeSuffix + " " + _g2057._g2186, false);

        if (_g1238._g1274(line, _g2057._g2186 + " Like", 0) > -1)
        {
            _g521._g542(Copyright_LorriVik_g520.NoEquivalentToOverloadingLikeOperator);
        }
        else if (_g1238._g1249(operatorName, "IsTrue"))
        {
            _g1238._g1268(ref line, _g2057._g2186 + " IsTrue", _g2057._g2186 + " true", false);
        }
        else if (_g1238._g1249(operatorName, "IsFalse"))
        {
            _g1238._g1268(ref line, _g2057._g2186 + " IsFalse", _g2057._g2186 + " false", false);
        }

        if (_g1228._g1234(line, _g2057._g2186 + " +") > -1 && extraCode != null)
        {
            int parenPos = _g1228._g1236(line, '(');
            if (parenPos > -1)
            {
                string paramText = _g123._g124(line, parenPos, _g122.Round).Trim();
                string[] operands = _g1238._g1272(paramText, ',', false);
                // The concatenation member is written only for exactly two operands, and only when
                // _g446._g451 yields a non-empty text for both.
                if (operands.Length == 2)
                {
                    string left = _g446._g451(operands[0].Trim());
                    string right = _g446._g451(operands[1].Trim());
                    if (left.Length == 0 || right.Length == 0)
                        return;
                    string indent = _g1238.Copyright_LorriVik_g1245(line);
                    string concatLine = line;
                    // A copy of the line is renamed, so the original declaration stays unchanged
                    // in line.
                    _g1238._g1268(ref concatLine, _g2057._g2186 + " +", "op_Concatenate", false, false, true);

                    _g521._g543(extraCode, Copyright_LorriVik_g520.ConcatenationOperatorForVBAccess);
                    // The SpecialName attribute comes first, then the renamed header, then a
                    // braced one-line body returning left + right.
                    extraCode.Append(_g1238._g1243 + indent + "[System.Runtime.CompilerServices.SpecialName]");
                    extraCode.Append(_g1238._g1243 + concatLine);
                    extraCode.Append(_g1238._g1243 + indent + "{");
                    extraCode.Append(_g1238._g1243 + indent + _g1328._g1351 + "return " + left + " + " + right + ";");
                    extraCode.Append(_g1238._g1243 + indent + "}");
                }
            }
        }
    }
    /// <summary>
    /// Main entry: records indentation, modifiers and async, flags and rewrites modifier keywords,
    /// converts access, finds and converts the parameter list, decides which member keyword the
    /// line uses, renames the member when asked, then converts the return type and places it where
    /// the keyword was. Properties may then become indexers or gain accessor stubs. Trailing text
    /// split off at the start is put back at the end. Most fields used by the other methods are set
    /// here.
    /// </summary>
    internal void _g1801(string modifierText, ref string line, bool isInterface, bool isModule, bool suppressStatic, bool parameterOption, bool skipDefaultAccess, bool isExtension, string typeName, bool isSpecialMember, bool declarationOnly, StringBuilder extraCode)
    {
        string parameters = "";
        string keyword = "";
        _g1781 = _g1238.Copyright_LorriVik_g1245(line);
        this.accessModifier = modifierText;
        _g702 = false;
        this._g1769 = isInterface;
        this.isDeclarationOnly = declarationOnly;
        Copyright_LorriVik_g1770 = Copyright_LorriVik_g1640.Copyright_LorriVik_g1675(line);
        _g487 = _g1101._g1171(ref line);
        _g1238._g1268(ref line, "Async", "async", false, false, true);
        Copyright_LorriVik_g1780 = _g404._g426(line);

        string trailing;
        // The trailing part is taken off before any rewriting and appended again as the last step.
        _g1828.Copyright_LorriVik_g1830(ref line, out trailing);

        // The same pattern repeats for four keywords: a match counts only when _g123._g131 returns
        // false for its position, and then the keyword is swapped for its counterpart and the
        // matching flag is set.
        int abstractPos = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2174 + " ", 0);
        if (abstractPos > -1 && !_g123._g131(line, abstractPos, _g122.Round))
        {
            _g1238._g1268(ref line, _g2057._g2174 + " ", _g2057._g2076 + " ", false);
            isAbstract = true;
        }

        int virtualPos = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2194 + " ", 0);
        if (virtualPos > -1 && !_g123._g131(line, virtualPos, _g122.Round))
        {
            _g1238._g1268(ref line, _g2057._g2194 + " ", _g2057._g2193 + " ", false);
            isVirtual = true;
        }

        int shadowsPos = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2182 + " ", 0);
        if (shadowsPos > -1 && !_g123._g131(line, shadowsPos, _g122.Round))
        {
            _g1238._g1268(ref line, _g2057._g2182 + " ", _g2057.Copyright_LorriVik_g2210 + " ", false);
            isShadows = true;
        }

        int overridePos = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2192 + " ", 0);
        if (overridePos > -1 && !_g123._g131(line, overridePos, _g122.Round))
        {
            _g1238._g1268(ref line, _g2057._g2192 + " ", _g2057._g2234 + " ", false);
            isOverride = true;
        }

        _g1238._g1268(ref line, _g2057._g2099 + " ", _g2057._g2099 + " ", false);

        bool isStaticConstructor = false;

        // An explicit modifier is converted through _g1888._g1903; without one, a default is added
        // unless skipDefaultAccess holds, the member is in an interface, or it counts as a static
        // constructor.
        if (modifierText.Length > 0)
        {
            _g1238._g1267(ref line, modifierText + " ", _g1888._g1903(modifierText, false) + " ", false);
        }
        else if (!skipDefaultAccess)
        {
            isStaticConstructor = Copyright_LorriVik_g1770 && (isModule || Copyright_LorriVik_g1640._g1669(line));
            if (!(isInterface || isStaticConstructor))
            {
                if (isSpecialMember)
                {
                    bool noTypeName = typeName.Length == 0;
                    Copyright_LorriVik_g1490.Copyright_LorriVik_g1510(ref line, noTypeName);
                }
                else
                {
                    Copyright_LorriVik_g1490._g1509(ref line);
                }
            }
        }

        int sharedPos = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2214 + " ", 0);
        if (sharedPos > -1 && !_g123._g131(line, sharedPos, _g122.Round))
        {
            _g1238._g1268(ref line, _g2057._g2214 + " ", _g2057._g2216 + " ", false);
            Copyright_LorriVik_g1765 = true;
        }
        else
            Copyright_LorriVik_g1765 = false;

        // Module and extension members are made static when the line has no shared keyword, unless
        // the member is in an interface or suppressStatic is set.
        if (isModule || isExtension)
        {
            if (!Copyright_LorriVik_g1765)
            {
                if ((!isInterface) && !suppressStatic)
                {
                    Copyright_LorriVik_g1490._g1543(ref line, isStaticConstructor);
                    Copyright_LorriVik_g1765 = true;
                }
            }
        }

        _g1101._g1126(ref line);
        // paramStart is one past the first '(' and paramEnd one before its closing bracket: for
        // "F(a, b) x", with the ')' at 6, paramStart is 2, paramEnd 5, the list is "a, b" (length
        // 4) and afterParams is " x".
        int paramStart = _g1228._g1236(line, '(') + 1;
        int paramEnd = _g123._g128(line, paramStart - 1, _g122.Round) - 1;
        string afterParams = line.Substring(paramEnd + 2);
        // Attributes written after the list are moved to returnTypeAttributes, and the line is
        // rebuilt from the part up to ')' plus what remains.
        if (_g1228._g1236(afterParams.Trim(), '<') > -1)
        {
            Copyright_LorriVik_g1820._g1827(ref afterParams, out returnTypeAttributes);
            line = line.Substring(0, paramEnd + 2) + afterParams;
        }

        // "()" gives paramEnd = paramStart - 1, so an empty list skips conversion and leaves
        // _g1779 empty.
        if (paramEnd >= paramStart)
        {
            int paramLength = 1 + paramEnd - paramStart;
            _g1779 = line.Substring(paramStart, paramLength);
            if (!isInterface && !isSpecialMember && !declarationOnly && _g1852._g1859)
            {
                // When an earlier declaration with the same name exists and the two parameter
                // texts have different counts from _g1238._g1286, the earlier text is reused and a
                // warning is logged.
                Copyright_LorriVik_g2295 previous = _g2322._g1467(Copyright_LorriVik_g1640._g1659(line), _g1779);
                if (previous != null && _g1238._g1286(_g1779, _g2057.Copyright_LorriVik_g2085, false, false, false) != _g1238._g1286(previous._g1779, _g2057.Copyright_LorriVik_g2085, false, false, false))
                {
                    _g1779 = previous._g1779;
                    _g521._g542(Copyright_LorriVik_g520.ChangedByRefParamToValueParam);
                }
            }
            // Fills hasOptionalParameters and hasByRefParameters while converting the raw text.
            parameters = _g1888.Copyright_LorriVik_g1900(_g1779, out hasOptionalParameters, out hasByRefParameters, parameterOption, false);
            if (isExtension)
                parameters = _g2057._g2223 + " " + parameters;
            _g1238._g1266(ref line, paramStart, paramLength, parameters);

            // All three spellings of the param-array attribute are replaced by one keyword text,
            // checked only when a '[' exists.
            if (_g1228._g1236(line, '[') > -1)
            {
                _g1238._g1268(ref line, "[@ParamArray]", _g2057._g2196, false, false, true);
                _g1238._g1268(ref line, "[System.ParamArrayAttribute]", _g2057._g2196, false, false, true);
                _g1238._g1268(ref line, "[ParamArrayAttribute]", _g2057._g2196, false, false, true);
            }
        }
        else
            _g1779 = "";

        // Keyword order matters: the first keyword is tested before the property keyword and then
        // the operator keyword, and the last branch handles everything else.
        _g499 = false;
        _g501 = false;
        _g1764 = false;
        int functionPos = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2151 + " ", 0);
        if (functionPos > -1 && !_g123._g131(line, functionPos, _g122.Round))
        {
            keyword = _g2057._g2151;
            _g499 = true;
        }
        else
        {
            int propertyPos = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2199 + " ", 0);
            if (propertyPos > -1 && !_g123._g131(line, propertyPos, _g122.Round))
            {
                keyword = _g2057._g2199;
                _g501 = true;
                // A read-only property gets only a getter and a write-only one only a setter, and
                // the modifier is removed from the line; with neither, both accessors are assumed.
                int readOnlyPos = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2203 + " ", 0);
                if (readOnlyPos > -1 && !_g123._g131(line, readOnlyPos, _g122.Round))
                {
                    _g1767 = true;
                    _g1768 = false;
                    _g1238._g1268(ref line, _g2057._g2203 + " ", "", false);
                }
                else
                {
                    int writeOnlyPos = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2241 + " ", 0);
                    if (writeOnlyPos > -1 && !_g123._g131(line, writeOnlyPos, _g122.Round))
                    {
                        _g1768 = true;
                        _g1767 = false;
                        _g1238._g1268(ref line, _g2057._g2241 + " ", "", false);
                    }
                    else
                    {
                        _g1767 = true;
                        _g1768 = true;
                    }
                }
            }
            else
            {
                int operatorPos = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2186 + " ", 0);
                if (operatorPos > -1 && !_g123._g131(line, operatorPos, _g122.Round))
                {
                    keyword = _g2057._g2186;
                    _g1764 = true;
                    // The operator's own symbols are converted: Mod to % and = to ==.
                    _g1238._g1268(ref line, _g2057._g2186 + " Mod", _g2057._g2186 + " %", false);
                    _g1238._g1268(ref line, _g2057._g2186 + " =", _g2057._g2186 + " ==", false);
                }
                else
                {
                    _g1238._g1268(ref line, _g2057._g2221 + " ", _g2057.Copyright_LorriVik_g2235 + " ", false);
                    keyword = _g2057._g2221;
                }
            }
        }

        string memberName = Copyright_LorriVik_g1640._g1659(line);
        _g2281 renameInfo;
        // Constructors are never renamed; other names are renamed when _g2322 has an entry for
        // them, and the new name is used for the rest of the method.
        if (memberName.Length > 0 && !Copyright_LorriVik_g1770 && _g2322.Copyright_LorriVik_g800(memberName, out renameInfo))
        {
            _g2322.Copyright_LorriVik_g2370(memberName, renameInfo);
            string newName = _g153.Copyright_LorriVik_g165(memberName);
            _g1238._g1268(ref line, memberName, newName, false, false, true);
            memberName = newName;
        }

        // Only members with one of these three keywords get return type handling; a line in the
        // last keyword branch keeps no return type.
        if (_g499 || _g501 || _g1764)
        {
            bool hasTypeCharacter;
            string asType = Copyright_LorriVik_g1640.Copyright_LorriVik_g815(line, memberName, out hasTypeCharacter);
            bool typeFromName;
            // No As type: the default type text _g2184 is used, taken as if it came from the name.
            if (asType.Length == 0)
            {
                typeFromName = true;
                asType = _g2057._g2184;
            }
            else if (hasTypeCharacter)
            {
                string trimmedName = memberName.Substring(0, memberName.Length - 1);
                _g1238._g1267(ref line, memberName, trimmedName, false);
                _g1778 = true;
                typeFromName = true;
            }
            else
            {
                typeFromName = false;
            }

            // Type from the name: the member keyword in the line is replaced by the converted
            // type, e.g. "public <kw> Name()" becomes "public T Name()".
            if (typeFromName)
            {
                returnType = _g1888._g1902(asType);
                if (_g1764)
                    ConvertOperator(ref line, extraCode);
                else
                    _g1238._g1267(ref line, keyword, returnType, false);
            }
            else
            {
                string originalAsType = asType;
                typeArguments = _g404._g423(asType);
                string suffix;
                if (typeArguments.Length > 0)
                {
                    // Only with type arguments is an array suffix split off the As type and kept
                    // in arraySuffix.
                    Copyright_LorriVik_g1490._g1518(ref asType, out suffix, true, -1, -1);
                    arraySuffix = suffix;
                    _g903._g921(asType);
                }
                else
                    suffix = "";

                arrayBounds = "";
                int boundsStart = _g1228._g1236(asType, '(');
                if (boundsStart > -1)
                {
                    int boundsEnd = _g123._g139(asType, boundsStart, _g122.Round);
                    if (boundsEnd > -1)
                        arrayBounds = asType.Substring(boundsStart, 1 + boundsEnd - boundsStart);
                }

                string nullableSuffix = "";
                // A suffix split off here marks the default value as the _g2183 text and is kept
                // as typeSuffix.
                _g1101._g1161(ref asType, out nullableSuffix, "");
                if (nullableSuffix.Length > 0)
                {
                    _g702 = true;
                    typeSuffix = nullableSuffix;
                }

                returnType = _g1888._g1902(asType);
                // The original As clause text is removed, trailing spaces trimmed, and the member
                // keyword is replaced by the converted type with its suffixes.
                _g1238._g1267(ref line, _g2057._g2082 + " " + originalAsType, "", false);
                line = line.TrimEnd(' ');
                if (_g1764)
                    ConvertOperator(ref line, extraCode);
                else
                    _g1238._g1267(ref line, keyword, returnType + suffix + nullableSuffix, false);
            }
            // This is the As type after the helpers trimmed it, not the text as written.
            originalReturnType = asType;
            string typeCopy = returnType;
            string suffixCopy = arraySuffix;
            // Copies go in by ref so the constructor cannot alter returnType or arraySuffix.
            returnTypeInfo = new _g1022(ref typeCopy, ref suffixCopy, typeSuffix);
            if (_g501)
            {
                if (parameters.Length > 0)
                {
                    // A default property becomes an indexer: "(params)" turns into "
                    // <kw>[params]", the type text right before it is dropped, and the _g2098
                    // keyword is removed.
                    if (Copyright_LorriVik_g1640._g1657(line))
                    {
                        isDefaultProperty = true;
                        line = line.Replace("(" + parameters + ")", " " + _g2057._g2223 + "[" + parameters + "]");
                        int indexerPos = _g1228._g1234(line, " " + _g2057._g2223 + "[");
                        string typePart = _g446._g451(line.Substring(0, indexerPos));
                        _g1238._g1268(ref line, typePart + " " + _g2057._g2223, _g2057._g2223, false);
                        _g1238._g1268(ref line, _g2057._g2098 + " ", "", false);
                    }
                    else
                        _g1777 = true;
                }
                else
                {
                    // A property with no parameters loses its empty brackets.
                    line = line.Replace("()", "");
                }

                // Bodiless members get accessor stubs in braces, for each accessor the flags
                // allow; parameterized properties handled by _g1777 get none.
                if (isInterface || isAbstract || declarationOnly)
                {
                    if (!_g1777)
                    {
                        if (_g1767 && _g1768)
                            line = line + " {" + _g2057._g2152 + "; " + _g2057._g2212 + ";}";
                        else if (_g1767)
                            line = line + " {" + _g2057._g2152 + ";}";
                        else if (_g1768)
                            line = line + " {" + _g2057._g2212 + ";}";
                    }
                }
            }
        }

        if (trailing.Length > 0)
            line = line + trailing;
    }
    /// <summary>
    /// Strips eight modifier texts from a wrapper line; the two-word pair on the third call goes
    /// before its single parts so it is removed as a whole.
    /// </summary>
    private void RemoveModifiers(ref string line)
    {
        _g1238._g1268(ref line, _g2057._g2201 + " ", "", false);
        _g1238._g1268(ref line, _g2057._g2198 + " ", "", false);
        _g1238._g1268(ref line, _g2057.Copyright_LorriVik_g2200 + " " + _g2057._g2163 + " ", "", false);
        _g1238._g1268(ref line, _g2057._g2163 + " ", "", false);
        _g1238._g1268(ref line, _g2057.Copyright_LorriVik_g2200 + " ", "", false);
        _g1238._g1268(ref line, _g2057._g2234 + " ", "", false);
        _g1238._g1268(ref line, _g2057._g2193 + " ", "", false);
        _g1238._g1268(ref line, _g2057._g2177 + " ", "", false);
    }
    /// <summary>
    /// Writes one forwarding wrapper per implemented member into output, unless _g1777 is set. A
    /// member whose short name equals _g1609 reuses the original line once, but only when wrappers
    /// are not forced; every other entry gets a copy of the line renamed, stripped of modifiers and
    /// stubs, with a body that forwards through the keyword text of _g2057._g2223. Default
    /// properties implementing a differently named member switch to get_ and set_ accessor methods.
    /// </summary>
    internal void _g1802(ref string line, string[] implementedMembers, StringBuilder output, int parameterCount, System.Collections.Generic.List<Copyright_LorriVik_g1420> parameters)
    {
        if (!_g1777)
        {
            bool useAccessorMethods = false;
            bool forceWrappers;

            // Non-public members always get wrappers; public or unmarked ones follow the
            // _g1852._g1874 setting.
            if (accessModifier.Length == 0 || accessModifier == "Public")
                forceWrappers = _g1852._g1874;
            else
                forceWrappers = true;

            if (isDefaultProperty && !forceWrappers)
            {
                // One differently named member is enough to force accessor methods and wrappers
                // for all entries.
                for (int i = 0; i < implementedMembers.Length; i++)
                {
                    bool isQualified = _g1228._g1237(implementedMembers[i], '.') > -1;
                    string shortName;
                    if (isQualified)
                        shortName = _g446._g451(implementedMembers[i]);
                    else
                        shortName = implementedMembers[i];
                    if (shortName != _g1609)
                    {
                        useAccessorMethods = true;
                        forceWrappers = true;
                        break;
                    }
                }
            }

            bool originalRewritten = false;
            for (int i = 0; i < implementedMembers.Length; i++)
            {
                bool isQualified = _g1228._g1237(implementedMembers[i], '.') > -1;
                string shortName;
                if (isQualified)
                    shortName = _g446._g451(implementedMembers[i]);
                else
                    shortName = implementedMembers[i];
                if (shortName == _g1609 && !forceWrappers)
                {
                    if (!originalRewritten)
                    {
                        Copyright_LorriVik_g1490._g1542(ref line);
                        originalRewritten = true;
                    }
                }
                else
                {
                    string wrapperLine = line;
                    string qualifier;
                    int dotPos;
                    // For an indexer the keyword is qualified with the entry's qualifier instead
                    // of renaming _g1609.
                    if (isDefaultProperty)
                    {
                        dotPos = _g1228._g1237(implementedMembers[i], '.');
                        if (dotPos > -1)
                            qualifier = implementedMembers[i].Substring(0, dotPos);
                        else
                            qualifier = "";
                        _g1238._g1269(ref wrapperLine, _g2057._g2223, qualifier + "." + _g2057._g2223);
                    }
                    else
                        _g1238._g1269(ref wrapperLine, _g1609, implementedMembers[i]);
                    RemoveModifiers(ref wrapperLine);
                    if (isAbstract)
                        _g1238._g1268(ref wrapperLine, _g2057._g2076 + " ", "", false);
                    if (isDeclarationOnly || isAbstract)
                    {
                        // An abstract or declaration-only line may end with an accessor stub;
                        // everything from its '{' is cut off before the real body is added.
                        if (_g1228._g1231(wrapperLine.TrimEnd(), '}'))
                        {
                            int bracePos = _g1228._g1237(wrapperLine, '{');
                            if (bracePos > -1)
                                wrapperLine = wrapperLine.Substring(0, bracePos).TrimEnd();
                        }
                    }
                    string indent = _g1238.Copyright_LorriVik_g1245(line);
                    string body = _g1238._g1243 + wrapperLine + _g1238._g1243 + indent + "{";
                    if (_g501)
                    {
                        string getterExpression, setterStatement;
                        if (isDefaultProperty)
                        {
                            string indexArgs;
                            // Index arguments are the names _g446._g451 takes from the raw
                            // parameter text, cut before its As text when one is present.
                            int asPos = _g1238.Copyright_LorriVik_g1275(_g1779, _g2057._g2082, 0);
                            if (asPos > -1)
                                indexArgs = _g446._g451(_g1779.Substring(0, asPos));
                            else
                                indexArgs = _g446._g451(_g1779);
                            if (useAccessorMethods)
                            {
                                getterExpression = _g2057._g2223 + ".get_" + _g1609 + "(" + indexArgs + ")";
                                setterStatement = _g2057._g2223 + ".set_" + _g1609 + "(" + indexArgs + ", " + _g2057._g2232 + ")";
                            }
                            else
                            {
                                getterExpression = _g2057._g2223 + "[" + indexArgs + "]";
                                setterStatement = _g2057._g2223 + "[" + indexArgs + "] = " + _g2057._g2232;
                            }
                        }
                        else
                        {
                            getterExpression = _g2057._g2223 + "." + _g1609;
                            setterStatement = _g2057._g2223 + "." + _g1609 + " = " + _g2057._g2232;
                        }
                        if (_g1767)
                            body = body + _g1238._g1243 + indent + _g1328._g1351 + _g2057._g2152 + _g1238._g1243 + indent + _g1328._g1351 + "{" + _g1238._g1243 + indent + _g1328._g1351 + _g1328._g1351 + _g2057._g2209 + " " + getterExpression + ";" + _g1238._g1243 + indent + _g1328._g1351 + "}";
                        if (_g1768)
                            body = body + _g1238._g1243 + indent + _g1328._g1351 + _g2057._g2212 + _g1238._g1243 + indent + _g1328._g1351 + "{" + _g1238._g1243 + indent + _g1328._g1351 + _g1328._g1351 + setterStatement + ";" + _g1238._g1243 + indent + _g1328._g1351 + "}";
                    }
                    else
                    {
                        if (_g499)
                            body = body + _g1238._g1243 + indent + _g1328._g1351 + _g2057._g2209 + " " + _g2057._g2223 + "." + _g1609 + "(";
                        else
                            body = body + _g1238._g1243 + indent + _g1328._g1351 + _g2057._g2223 + "." + _g1609 + "(";
                        // Only the first parameterCount parameters are forwarded, so _g1803 can
                        // pass a shortened list; _g1421 and _g1422 add their keyword before the
                        // name.
                        for (int p = 0; p < parameterCount; p++)
                        {
                            if (parameters[p]._g1421)
                                body = body + _g2057._g2206 + " ";
                            else if (parameters[p]._g1422)
                                body = body + _g2057.Copyright_LorriVik_g2190 + " ";

                            body = body + parameters[p]._g203;
                            if (p < parameterCount - 1)
                                body = body + ", ";
                        }
                        body = body + ");";
                    }
                    Copyright_LorriVik_g1820._g1826(ref body);
                    body = body + _g1238._g1243 + indent + "}";
                    output.Append(body);
                }
            }

            // Here the getter becomes a get_ method: the indexer keyword is renamed and the last
            // ']' and its matching '[' become ')' and '('. Clearing isDefaultProperty and setting
            // _g1777 sends the setter through the separate setter Sub path, and collected setter
            // lines are dropped.
            if (useAccessorMethods)
            {
                if (_g1767)
                {
                    _g1238._g1269(ref line, _g2057._g2223, "get_" + _g1609);
                    int closePos = _g1228._g1237(line, ']');
                    int openPos = _g123._g129(line, closePos, _g122.Square);
                    _g1238._g1266(ref line, closePos, 1, ")");
                    _g1238._g1266(ref line, openPos, 1, "(");
                }
                isDefaultProperty = false;
                _g1777 = true;
                setterLines.Clear();
            }
        }
    }
    /// <summary>
    /// Writes shorter overloads in place of optional parameters, using what _g2322._g1466 returns
    /// for this name and parameter text; with no result nothing is written. Each overload keeps a
    /// leading part of the parameters and forwards the rest as their default values, through byref
    /// temps where needed. For parameterized properties with setters a matching setter overload is
    /// written as well.
    /// </summary>
    internal void _g1803(string line, string unused, StringBuilder output, string indent, bool addImplementations, string[] implementedMembers, string prefix)
    {
        Copyright_LorriVik_g2295 info = _g2322._g1466(_g1609, _g1779);
        if (info != null)
        {
            _g521._g542(Copyright_LorriVik_g520.OverloadedMethodsCreated);

            int openPos;
            string paramText;
            // Indexers list their parameters in square brackets, everything else in round ones.
            if (info._g2296)
            {
                openPos = _g1228._g1236(line, '[');
                paramText = _g123._g124(line, openPos, _g122.Square);
            }
            else
            {
                openPos = _g1228._g1236(line, '(');
                paramText = _g123._g124(line, openPos, _g122.Round);
            }
            string[] paramParts = _g1238._g1272(paramText, ',', false);
            string header = line.Substring(0, openPos);
            // With three parameter parts and a count of 2, the first pass keeps two parameters and
            // the second keeps one.
            for (int overloadCount = info._g503 - info.Copyright_LorriVik_g2300, omitted = 1; omitted <= overloadCount; omitted++)
            {
                // A _g1328 call opens each pass, before any of that pass's text is written.
                _g1328.Copyright_LorriVik_g1355();
                if (prefix.Length > 0)
                    output.Append(prefix);
                string keptParams = "";
                string callArgs = "";
                string locals = "";
                int keptCount = paramParts.Length - omitted;
                int k;
                for (k = 0; k < keptCount; k++)
                {
                    if (k == 0)
                    {
                        keptParams = keptParams + paramParts[k].Trim();
                        if (info.Copyright_LorriVik_g705[k]._g1421)
                            callArgs = callArgs + _g2057._g2206 + " " + info.Copyright_LorriVik_g705[k]._g203;
                        else
                            callArgs = callArgs + info.Copyright_LorriVik_g705[k]._g203;
                    }
                    else
                    {
                        keptParams = keptParams + ", " + paramParts[k].Trim();
                        if (info.Copyright_LorriVik_g705[k]._g1421)
                            callArgs = callArgs + ", " + _g2057._g2206 + " " + info.Copyright_LorriVik_g705[k]._g203;
                        else
                            callArgs = callArgs + ", " + info.Copyright_LorriVik_g705[k]._g203;
                    }
                }
                for (int m = keptCount; m < paramParts.Length; m++)
                {
                    // A default of the _g2183 text with no _g1024 part is replaced by what
                    // _g1888._g1901 builds from the type, unless that type's info has _g1034 set;
                    // this changes the entry in info itself.
                    if (info.Copyright_LorriVik_g705[m]._g1424 == _g2057._g2183 && info.Copyright_LorriVik_g705[m]._g1024.Length == 0)
                    {
                        _g1022 typeInfo = info.Copyright_LorriVik_g705[m]._g1431();
                        bool keepDefault = (typeInfo != null && typeInfo._g1034);
                        if (!keepDefault)
                            info.Copyright_LorriVik_g705[m]._g1424 = _g1888._g1901(info.Copyright_LorriVik_g705[m].Copyright_LorriVik_g1425, info.Copyright_LorriVik_g705[m]._g714, false, null);
                    }
                    if (info.Copyright_LorriVik_g705[m]._g1421)
                    {
                        // A byref default needs a variable: a local named _g1328._g1354 is
                        // declared with the default value and passed with the _g2206 keyword.
                        string tempName = _g1328._g1354;
                        if (!_g1769 && !isAbstract)
                        {
                            locals = locals + _g1238._g1243 + indent + _g1328._g1351 + info.Copyright_LorriVik_g705[m].Copyright_LorriVik_g1425 + info.Copyright_LorriVik_g705[m]._g714 + " " + tempName + info.Copyright_LorriVik_g705[m]._g1024 + " = " + info.Copyright_LorriVik_g705[m]._g1424 + ";";
                            _g1568._g1584(ref locals, _g2001._g2002);
                            Copyright_LorriVik_g1820._g1826(ref locals);
                        }
                        if (m == 0)
                            callArgs = callArgs + _g2057._g2206 + " " + tempName;
                        else
                            callArgs = callArgs + ", " + _g2057._g2206 + " " + tempName;
                    }
                    else if (m == 0)
                        callArgs = callArgs + info.Copyright_LorriVik_g705[m]._g1424;
                    else
                        callArgs = callArgs + ", " + info.Copyright_LorriVik_g705[m]._g1424;
                }

                // A getter overload is written unless the property is handled by _g1777 and has no
                // getter.
                if (!_g1777 || _g1767)
                {
                    string overload;
                    if (info._g2296)
                        overload = header + "[" + keptParams + "]";
                    else
                        overload = header + "(" + keptParams + ")";

                    _g1568._g1584(ref overload, _g2001._g2002);
                    if (addImplementations)
                    {
                        // A fresh instance receives selected fields and the shortened parameter
                        // text, so _g1802 writes wrappers matching this overload.
                        _g1763 wrapper = new _g1763()
                        {
                            _g1777 = _g1777,
                            isDefaultProperty = isDefaultProperty,
                            _g501 = _g501,
                            accessModifier = accessModifier,
                            _g1609 = _g1609,
                            _g1779 = keptParams,
                            _g1767 = _g1767,
                            _g1768 = _g1768,
                            _g499 = _g499,
                            isAbstract = isAbstract,
                            isVirtual = isVirtual
                        };
                        wrapper._g1802(ref overload, implementedMembers, output, keptCount, info.Copyright_LorriVik_g705);
                    }

                    Copyright_LorriVik_g1820._g1826(ref overload);
                    // Interface and abstract overloads end with ';' and get no body.
                    if (_g1769 || isAbstract)
                        output.Append(_g1238._g1243 + overload + ";");
                    else
                    {
                        if (Copyright_LorriVik_g1770)
                            overload = overload + ": " + _g2057._g2223 + "(" + callArgs + ")";
                        output.Append(_g1238._g1243 + overload);
                        output.Append(_g1238._g1243 + indent + "{");
                    }

                    if (!_g1769 && !isAbstract)
                    {
                        if (!Copyright_LorriVik_g1770)
                        {
                            if (locals.Length > 0)
                            {
                                Copyright_LorriVik_g1820._g1826(ref locals);
                                output.Append(locals);
                            }
                            if (info._g2296)
                            {
                                output.Append(_g1238._g1243 + indent + _g1328._g1351 + "get");
                                output.Append(_g1238._g1243 + indent + _g1328._g1351 + "{");
                            }
                            string call;
                            // A line with the _g2235 keyword calls without return, an indexer
                            // returns this[...], and anything else returns the call.
                            if (_g1228._g1234(line, " " + _g2057.Copyright_LorriVik_g2235 + " ", 0) > -1)
                                call = _g1609 + "(" + callArgs + ");";
                            else if (info._g2296)
                                call = _g2057._g2209 + " this[" + callArgs + "];";
                            else
                                call = _g2057._g2209 + " " + _g1609 + "(" + callArgs + ");";
                            _g1568._g1584(ref call, _g2001._g2002);
                            if (info._g2296)
                                output.Append(_g1238._g1243 + indent + _g1328._g1351 + _g1328._g1351 + call);
                            else
                                output.Append(_g1238._g1243 + indent + _g1328._g1351 + call);
                            if (info._g2296)
                                output.Append(_g1238._g1243 + indent + _g1328._g1351 + "}");
                        }
                        output.Append(_g1238._g1243 + indent + "}" + _g1238._g1243);
                    }
                }

                // A parameterized property with a setter gets a setter overload: the value
                // parameter follows the kept ones, the return type text becomes the _g2235
                // keyword, the name gets the _g2212 prefix and '_', and the call passes the value
                // last.
                if (_g1777 && _g1768)
                {
                    string valueName;
                    if (_g1766.Length > 0)
                        valueName = _g1766;
                    else
                        valueName = _g2057._g2232;
                    string setter = header + "(" + keptParams + (keptParams.Length == 0 ? "" : ", ") + returnType + " " + valueName + ")";
                    _g1238._g1268(ref setter, returnType, _g2057.Copyright_LorriVik_g2235, false);
                    _g1238._g1268(ref setter, _g1609, _g2057._g2212 + "_" + _g1609, false);
                    callArgs = callArgs + ", " + valueName;
                    if (addImplementations)
                    {
                        _g1763 setterWrapper = new _g1763()
                        {
                            _g1777 = _g1777,
                            isDefaultProperty = isDefaultProperty,
                            _g1609 = _g1609,
                            _g1779 = keptParams,
                            _g1767 = _g1767,
                            _g1768 = _g1768,
                            _g499 = _g499,
                            isAbstract = isAbstract,
                            isVirtual = isVirtual
                        };
                        setterWrapper._g1802(ref setter, implementedMembers, output, keptCount, info.Copyright_LorriVik_g705);
                    }
                    Copyright_LorriVik_g1820._g1826(ref setter);
                    if (_g1769 || isAbstract)
                        output.Append(_g1238._g1243 + setter + ";");
                    else
                    {
                        output.Append(_g1238._g1243 + setter);
                        output.Append(_g1238._g1243 + indent + "{");
                    }
                    if (!_g1769 && !isAbstract)
                    {
                        if (locals.Length > 0)
                        {
                            Copyright_LorriVik_g1820._g1826(ref locals);
                            output.Append(locals);
                        }
                        string setterCall = _g2057._g2212 + "_" + _g1609 + "(" + callArgs + ");";
                        output.Append(_g1238._g1243 + indent + _g1328._g1351 + setterCall);
                        output.Append(_g1238._g1243 + indent + "}" + _g1238._g1243);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Returns the type info built by _g1801, or null while _g1801 has not reached its return type
    /// step.
    /// </summary>
    internal _g1022 _g1431()
    {
        if (returnTypeInfo != null)
            return returnTypeInfo;
        else
            return null;
    }
}
