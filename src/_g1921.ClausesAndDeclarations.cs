/*
 * Static helpers that each translate one kind of source line during a line-by-line rewrite into C#
 * text. They share the state object, the output buffer and the mutable line list with its index. A
 * consumed line is replaced by the literal "ignore". The caller reads the handled flag to know
 * whether to stop processing that line. Some helpers also edit neighbouring entries in the list,
 * by blanking or inserting lines. _m16 depends on _m18 having set state._g1992, so the namespace
 * opening is written once per state.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal static partial class _g1921
{
	private static void _m14 (ref string line, _g1956 state, StringBuilder output, List<string> lines, ref int lineIndex, ref string pendingComment, out bool handled) {
		handled = false;
		// The second keyword is only accepted while state._g1968 is set; the first keyword is
		// accepted at any time.
		if (_g1238.Copyright_LorriVik_g1250 ( line.TrimStart ( new char [] { } ), _g2057.Copyright_LorriVik_g2155, false, false ) || state._g1968 && _g1238.Copyright_LorriVik_g1250 ( line.TrimStart ( new char [] { } ), _g2057._g2158, false, false )) {
			// A blank line directly after a clause line is marked "ignore" so it produces no gap
			// inside the type header.
			if (lineIndex + 1 < lines.Count && lines [ lineIndex + 1 ].Trim ().Length == 0)
				lines [ lineIndex + 1 ] = "ignore";
			string keyword;
			if (_g1238.Copyright_LorriVik_g1250 ( line.TrimStart ( new char [] { } ), _g2057.Copyright_LorriVik_g2155, false, false )) keyword = _g2057.Copyright_LorriVik_g2155; else keyword = _g2057._g2158;
			string clauseText;
			string typeList = _g1238._g1271 ( line.Trim (), keyword + " ", "", false, false, false );
			Copyright_LorriVik_g1820._g1826 ( ref typeList );
			// state._g1997 records that a clause was already written, so clause lines join one
			// base list. For example, a first clause "A, B" gives " : A, B" and a later clause "C"
			// extends it with ", C".
			if (state._g1997) clauseText = ", " + typeList; else clauseText = " : " + typeList;
			// Comments waiting on the state and on the caller are attached after the clause and
			// cleared, so neither is written twice.
			if (state._g1989.Length > 0) {
				clauseText = clauseText + " //" + state._g1989;
				state._g1989 = "";
			}
			if (pendingComment.Length > 0) {
				clauseText = clauseText + " //" + pendingComment;
				pendingComment = "";
			}
			// After a line that passes the '#' test, the clause starts on a new line carrying the
			// current line's indent prefix; otherwise it is appended to whatever output already
			// holds.
			if (lineIndex > 0 && _g1228.Copyright_LorriVik_g1230 ( lines [ lineIndex - 1 ].TrimStart ( new char [] { } ), '#' ))
				output.Append ( _g1238._g1243 + _g1238.Copyright_LorriVik_g1245 ( line ) + clauseText );
			else output.Append ( clauseText );
			if (keyword == _g2057._g2158) {
				// Base-type bookkeeping only runs when state holds an object in that slot. That
				// object is updated with the transformed base name, and a private member called
				// "base" is registered with the converted type arguments.
				if (state.Copyright_LorriVik_g2000 != null)
				{
					string typeArguments;
					string baseName = Copyright_LorriVik_g1450.Copyright_LorriVik_g1455 ( line, out typeArguments );
					state.Copyright_LorriVik_g2000._g1391 = _g844._g863 ( baseName );
					_g642._g667 ( baseName, _g404._g414 ( typeArguments ) );
					string convertedArguments;
					if (typeArguments.Length > 0) convertedArguments = _g404.Copyright_LorriVik_g420 ( typeArguments ); else convertedArguments = "";
					_g2322._g2353 ( "base", state.Copyright_LorriVik_g2000._g1377, true, "private", baseName, convertedArguments, "", false, false, false, false, false, false, false, false, false, false );
				}
			}
			else
			{
				List<string> typeNames = new List<string> ();
				// Each comma-separated name in the list is trimmed before the whole list is
				// registered.
				foreach (string typeName in _g1238._g1272 ( typeList, ',', false ))
					typeNames.Add ( typeName.Trim () );
				_g642._g668 ( typeNames );
			}
			// Set only after the clause has been written, so the first clause still gets " : ".
			state._g1997 = true;
			line = "ignore";
			handled = true;
			return;
		}
		// A line that is not a clause can still receive the default " : " base taken from
		// _g2001._g2006, but only if no clause has been written yet and _g642's flag is clear.
		if (state.Copyright_LorriVik_g1970 && !state._g1997 && !_g642.Copyright_LorriVik_g650)
			output.Append ( " : " + Copyright_LorriVik_g1640._g1697 ( _g2001._g2006 ) );
		// Every line that is not a clause falls through to _m4, which receives the previous line
		// and decides handled.
		_m4 ( output, _g1238._g1297 ( lines, lineIndex - 1 ), lines, ref lineIndex, state, out handled );
	}
	/// <summary>
	/// Handles a declaration line with its returned-value attribute, renames the property getter
	/// and consumes the body lines. Unlike _m17, it parses no trailing clauses and it rewrites one
	/// keyword in the line.
	/// </summary>
	private static void Copyright_LorriVik_m15 (ref string line, _g1956 state, StringBuilder output, List<string> lines, ref int lineIndex, string comment, bool firstFlag, bool moduleFlag, string contextText, bool lastFlag, ref bool keepLine, out bool handled) {
		handled = false;
		_g1763 declaration = new _g1763 ();
		declaration._g1799 ( ref line, lastFlag );
		declaration._g1801 ( contextText, ref line, true, false, state.Copyright_LorriVik_g1995, false, moduleFlag, firstFlag, _g642.Copyright_LorriVik_g675 (), false, false, output );
		// Replaces the _g2213 keyword followed by a space with _g2177 followed by a space, after
		// the declaration has been parsed.
		_g1238._g1267 ( ref line, _g2057._g2213 + " ", _g2057._g2177 + " ", false );
		if (declaration._g499 || declaration._g1767) {
			// The attribute text is written without its first character, inside a "[return: "
			// prefix on its own line.
			if ((declaration._g1787.Length > 0))
				output.Append ( _g1238._g1243 + _g1238.Copyright_LorriVik_g1245 ( line ) + "[return: " + declaration._g1787.Substring ( 1 ) );
		}
		// The declaration name is read back from _g521._g546 after parsing, and the getter rename
		// below depends on it.
		declaration._g1609 = Copyright_LorriVik_g1640._g1659 ( _g521._g546 );
		if (declaration.Copyright_LorriVik_g1785) {
			if (_g1852.Copyright_LorriVik_g1855 || declaration._g1786)
				declaration._g1803 ( line, _g521._g546, output, _g1238.Copyright_LorriVik_g1245 ( line ), false, new string [] {}, comment );
		}
		// A line that sets _g501 without _g1777 is dropped from output.
		if (declaration._g501 && !declaration._g1777)
			keepLine = false;
		if (declaration._g1777) {
			declaration._g1794 ( ref line );
			if (declaration._g1767) {
				// When the name appears twice in a row, only the second copy becomes get_Name; for
				// example "Total Total" turns into "Total get_Total". Otherwise the helper
				// replaces Total with get_Total.
				if (_g1238.Copyright_LorriVik_g1275 ( line, declaration._g1609 + " " + declaration._g1609, 0, false, true ) > -1)
					_g1238._g1268 ( ref line, declaration._g1609 + " " + declaration._g1609, declaration._g1609 + " get_" + declaration._g1609, false, false, true );
				else _g1238._g1268 ( ref line, declaration._g1609, "get_" + declaration._g1609, false, false, true );
			}
			if (declaration._g1768) {
				// This call can advance lineIndex past the lines it consumes. Without _g1767, the
				// current line is then ignored and _g521 writes its own result into output.
				declaration.Copyright_LorriVik_g1795 ( line, lines, ref lineIndex, true );
				if (!declaration._g1767) {
					line = "ignore";
					_g521._g537 ( output );
					handled = true;
				}
			}
		}
	}
	private static void _m16 (ref string line, _g1956 state, StringBuilder output, string contextText, string namespaceText, ref bool keepLine, ref bool blockOpened) {
		if (state._g1994)
			_g521._g542 ( Copyright_LorriVik_g520.InterfaceWithinInterface );
		else if (!state._g1992)
			_m18 ( ref line, state, output, namespaceText, true );
		blockOpened = true;
		string interfaceName = Copyright_LorriVik_g1640._g1656 ( line );
		List<string> typeParameters;
		Dictionary<string, List<string>> constraints;
		_g404._g427 ( line, out typeParameters, out constraints );
		_g642.Copyright_LorriVik_g665 ( interfaceName, typeParameters, constraints );
		_g1828._g1839 ( interfaceName, contextText, ref line, _g642._g684 ( state._g1958.Count ), out state._g1969 );
		state._g1958.Push ( new _g1376 ( interfaceName, false, false, true, _g1238.Copyright_LorriVik_g1245 ( line ) ) );
		keepLine = false;
		state.Copyright_LorriVik_g1960.Add ( new _g1601 ( Copyright_LorriVik_g1600.InterfaceBlock ) );
	}
	private static void _m17 (ref string line, _g1956 state, StringBuilder output, List<string> lines, ref int lineIndex, bool moduleFlag, bool firstFlag, string contextText, string comment, bool lastFlag, ref bool keepLine, out bool handled) {
		handled = false;
		_g1763 declaration = new _g1763 ();
		declaration._g1799 ( ref line, lastFlag );
		bool hasClauses;
		string [] clauses;
		declaration._g1797 ( ref line, out hasClauses, out clauses );
		declaration._g1801 ( contextText, ref line, false, false, state.Copyright_LorriVik_g1995, false, moduleFlag, firstFlag, _g642.Copyright_LorriVik_g675 (), false, false, output );
		if (declaration._g499 || declaration._g1767) {
			if ((declaration._g1787.Length > 0))
				output.Append ( _g1238._g1243 + _g1238.Copyright_LorriVik_g1245 ( line ) + "[return: " + declaration._g1787.Substring ( 1 ) );
		}
		declaration._g1609 = Copyright_LorriVik_g1640._g1659 ( _g521._g546 );
		if (declaration.Copyright_LorriVik_g1785) {
			if (_g1852.Copyright_LorriVik_g1855 || declaration._g1786)
				declaration._g1803 ( line, _g521._g546, output, _g1238.Copyright_LorriVik_g1245 ( line ), hasClauses, clauses, comment );
		}
		Copyright_LorriVik_g2295 member = _g2322._g1466 ( declaration._g1609, declaration._g1779 );
		if (member != null) {
			if (hasClauses)
				declaration._g1802 ( ref line, clauses, output, member._g503, member.Copyright_LorriVik_g705 );
		}
		if (declaration._g501 && !declaration._g1777)
			keepLine = false;
		if (declaration._g1777) {
			declaration._g1794 ( ref line );
			if (declaration._g1767) {
				if (_g1238.Copyright_LorriVik_g1275 ( line, declaration._g1609 + " " + declaration._g1609, 0, false, true ) > -1)
					_g1238._g1268 ( ref line, declaration._g1609 + " " + declaration._g1609, declaration._g1609 + " get_" + declaration._g1609, false, false, true );
				else _g1238._g1268 ( ref line, declaration._g1609, "get_" + declaration._g1609, false, false, true );
			}
			if (declaration._g1768) {
				declaration.Copyright_LorriVik_g1795 ( line, lines, ref lineIndex, false );
				if (!declaration._g1767) {
					line = "ignore";
					_g521._g537 ( output );
					handled = true;
				}
			}
		}
	}
	/// <summary>
	/// prependMarker lets the caller tag the current line with _g1328._g1351 when a namespace block
	/// has just been opened.
	/// </summary>
	private static void _m18 (ref string line, _g1956 state, StringBuilder output, string namespaceText, bool prependMarker) {
		if (_g2001._g2002.Length > 0) {
			string namespaceLine = "namespace " + _g2001._g2002;
			// Output is first made to pass the _g1233 test against _g1243, so "namespace" never
			// follows other text on the same line.
			if (!_g1228._g1233 ( output.ToString (), _g1238._g1243 ))
				output.Append ( _g1238._g1243 );
			output.Append ( _g1238._g1243 + namespaceLine + _g1238._g1243 + "{" );
			// state._g1993 records whether an opening brace was written, which decides later if a
			// closing one is needed.
			state._g1993 = true;
			_g642._g673 ( _g2001._g2002 );
			if (prependMarker)
				line = _g1328._g1351 + line;
		}
		else state._g1993 = false;
		// Set in both branches, so _m16 never calls this again for the same state, even when no
		// namespace is configured.
		state._g1992 = true;
	}
	private static void _m19 (ref string line, _g1956 state, List<string> lines, ref int lineIndex, StringBuilder output, bool moduleFlag, string contextText, Copyright_LorriVik_g685 position, out bool handled, out string declaredName) {
		handled = false;
		declaredName = "";
		// The helper may split off a second line. It is inserted right after the current one, and
		// lineIndex now points at the inserted text.
		_g1393._g1397 ( contextText, ref line, out string extraLine );
		if (extraLine.Length > 0) {
			lineIndex = lineIndex + 1;
			lines.Insert ( lineIndex, extraLine );
		}
		string scope = _g642.Copyright_LorriVik_g675 ();
		_g1828._g1843 ( contextText, ref line, true, state.Copyright_LorriVik_g1995, state._g1996, out declaredName, scope, false, false, moduleFlag, out string typeName, out bool isDeclaration, null, lines, lineIndex, state.Copyright_LorriVik_g1960, position, false );
		// _m28 runs only for declarations when option _g1875 is on, and then only if one of the
		// three further conditions holds.
		if (isDeclaration && _g1852.Copyright_LorriVik_g1875) {
			if (_g642.Copyright_LorriVik_g650 || _g1852._g1876 || !_g1182._g1208) {
				_m28 ( ref line, declaredName, output, contextText, out handled );
			}
		}
	}
	private static void Copyright_LorriVik_m20 (ref string line, _g1956 state, List<string> lines, int startIndex, ref int lineIndex, List<Copyright_LorriVik_g2320> movedDeclarations, bool moduleFlag, Copyright_LorriVik_g685 position, ref bool keepLine, out bool handled, out bool skipLine) {
		handled = false;
		skipLine = false;
		string variableText;
		bool isDeclaration;
		bool isStaticLocal;
		bool isOtherDeclaration;
		// Classifies the line as exactly one of: an ordinary declaration, a static local, another
		// declaration kind, or none of these.
		Copyright_LorriVik_g1640.Copyright_LorriVik_g1645 ( ref line, lines, ref lineIndex, out variableText, out isDeclaration, out isStaticLocal, out isOtherDeclaration );
		if (isDeclaration) {
			// The owner's _g1780 value is passed only when state._g1957 is non-null.
			_g1828._g1843 ( variableText, ref line, false, false, state._g1996, out string declaredName, "", false, false, moduleFlag, out string typeName, out bool isTyped, state._g1957 != null ? state._g1957.Copyright_LorriVik_g1780 : null, lines, startIndex, state.Copyright_LorriVik_g1960, position, true );
			if (_g1852.Copyright_LorriVik_g1860 && _g1228._g1232 ( line.TrimStart ( new char [] { } ), "//" )) {
				handled = true;
			}
			else if (_g1852._g1861 && line.Length == 0) {
				skipLine = true;
			}
			else if (Copyright_LorriVik_g1640._g1683 ( declaredName, lines, startIndex )) {
				// Each of the two helper checks over the lines from startIndex selects a rewrite.
				// The second rewrite marks the line handled only when it reports a conversion.
				_g1101._g1119 ( ref line, declaredName, state._g1962 );
				handled = true;
			}
			else if (Copyright_LorriVik_g1640._g1684 ( declaredName, lines, startIndex )) {
				_g1101.Copyright_LorriVik_g1120 ( ref line, declaredName, lines, startIndex, typeName, state._g1961, out bool converted );
				if (converted) {
					handled = true;
				}
			}
		}
		else {
			// This branch reads state._g1957 without a null check, so a static local is assumed to
			// sit inside a recorded member.
			if (isStaticLocal) {
				string declaration = line;
				string variableName, qualifiedName;
				if (state._g1957._g1609.Length > 0) {
					variableName = _g446._g454 ( declaration.Trim ().Substring ( _g2057._g2216.Length ) );
					state._g1957._g1792 ( variableName );
					// The owner name is put in front of the variable name so that moved fields
					// from different members cannot clash. For example, "count" in member Tick
					// becomes "Tick_count".
					qualifiedName = state._g1957._g1609 + "_" + variableName;
					_g1238._g1267 ( ref declaration, variableName, qualifiedName, false );
					variableName = qualifiedName;
				}
				_g1238._g1268 ( ref declaration, _g2057._g2216, _g2057.Copyright_LorriVik_g2100, false );
				declaration = _g1927 ( declaration, true, false, state, false, true );
				if (_g1852.Copyright_LorriVik_g1860 && _g1228._g1232 ( declaration.TrimStart ( new char [] { } ), "//" )) {
					line = declaration;
					handled = true;
				}
				else if (_g1852._g1861 && declaration.Length == 0) {
					line = "";
					skipLine = true;
				}
				else {
					// The local becomes a private field with the owner's _g1781 prefix. It is
					// queued in movedDeclarations for writing at class level, and the original
					// line is replaced by a message text.
					string fieldDeclaration = state._g1957._g1781 + "private " + declaration.TrimStart ( new char [] { } );
					if (state._g1957.Copyright_LorriVik_g1765 || state._g1996) {
						// The _g2216 keyword is inserted after _g2198 only when the owner flag or
						// state._g1996 is set and the keyword is not already present.
						if (_g1238.Copyright_LorriVik_g1275 ( fieldDeclaration, _g2057._g2216, 0, false, true ) == -1)
							_g1238._g1267 ( ref fieldDeclaration, _g2057._g2198, _g2057._g2198 + " " + _g2057._g2216, false );
					}
					movedDeclarations.Add ( new Copyright_LorriVik_g2320 ( fieldDeclaration, position ) );
					_g521._g542 ( Copyright_LorriVik_g520.LocalStaticVariableMovedToClassLevel );
					line = _g844._g857 ( _g521._g546 );
					keepLine = false;
					handled = true;
				}
			}
			else if (isOtherDeclaration) {
				// All outputs are discarded; only the rewrite of line matters.
				_g1828._g1843 ( "", ref line, false, false, state._g1996, out _ , "", false, false, moduleFlag, out _ , out _ , null, lines, startIndex, state.Copyright_LorriVik_g1960, position, false );
			}
		}
	}
	private static void _m21 (ref string line, _g1956 state, ref bool pendingCase, ref bool indentNext, ref bool closeBlock, ref bool openBlock, out bool handled) {
		handled = false;
		bool caseHandled;
		// When the innermost _g1959 entry has _g1633 set, the line is rewritten with that entry's
		// values and indentation is requested. A block is closed unless state._g1971 is set.
		if (state._g1959.Count > 0 && state._g1959.Peek()._g1633) {
			if (_g521.Copyright_LorriVik_g540 ( Copyright_LorriVik_g520.SelectCase ))
				_g521._g547 ();
			Copyright_LorriVik_g1490._g1558 ( ref line, state._g1959.Peek().Copyright_LorriVik_g1635, state._g1971, state._g1959.Peek()._g1631, out caseHandled );
			indentNext = true;
			if (!state._g1971) {
				closeBlock = true;
			}
		}
		else {
			Copyright_LorriVik_g1490.Copyright_LorriVik_g1525 ( ref line, state, out caseHandled );
			if (!state._g1971) {
				openBlock = true;
				if (state._g1959.Count > 0 && state._g1959.Peek()._g1634) {
					closeBlock = true;
				}
			}
			if (state._g1959.Count > 0 && state._g1959.Peek()._g1634) {
				indentNext = true;
			}
		}
		// When state._g1974 is set, _g1408 is notified: with true when _g1971 is set, otherwise
		// with whether the case was handled.
		if (state._g1974) {
			if (state._g1971) {
				_g1408._g1099 ( true );
			}
			else {
				_g1408._g1411 ( caseHandled );
			}
		}
		// Both flags are reset so they only affect the line just processed.
		pendingCase = false;
		state._g1971 = false;
		if (caseHandled) {
			handled = true;
		}
	}
	private static void _m22 (ref string line, _g1956 state, ref bool skipAttribute, ref bool hasAttribute, ref string attributeText, ref bool keepLine, out bool handled) {
		handled = false;
		hasAttribute = true;
		Copyright_LorriVik_g1820._g1827 ( ref line, out attributeText );
		// Any attribute whose text matches "DLLIMPORT" sets state._g1982 for the rest of the run.
		if (_g1238._g1274 ( attributeText, "DLLIMPORT", 0 ) > -1 || _g1238._g1274 ( attributeText, "DLLIMPORTATTRIBUTE", 0 ) > -1)
			state._g1982 = true;
		if (_g1101._g1162 ( attributeText, true )) {
			skipAttribute = true;
			hasAttribute = false;
			attributeText = "";
		}
		// When nothing but the attribute was on the line, the line becomes the attribute text and
		// is emitted alone. If the attribute was skipped just above, that text is empty.
		if (line.Trim().Length== 0) {
			line = attributeText;
			hasAttribute = false;
			attributeText = "";
			keepLine = false;
			handled = true;
		}
	}
	private static void _m23 (ref string line, _g1956 state, List<string> lines, int lineIndex, StringBuilder output) {
		// The parsed expression is pushed onto state._g1964 either way. When a variable name is
		// returned, the expression is first written out as a declaration and the variable name is
		// pushed in its place.
		Copyright_LorriVik_g1490._g1552 ( ref line, lines, lineIndex, output, out string expression, out string variableName, out string typeName );
		if (variableName.Length > 0) {
			string assignment = variableName + " = " + expression;
			assignment = _g1927 (assignment, true, false, null, false, true ).Trim ();
			// When no type is known, the type defaults to "var", or to "object" when _g1182._g1186
			// is set. For example, variable tmp gives "var tmp = " followed by the converted
			// expression.
			if (string.IsNullOrEmpty ( typeName )) {
				if (!_g1182._g1186)
					typeName = "var";
				else
					typeName = "object";
			}
			output.Append ( _g1238._g1243 + _g1238.Copyright_LorriVik_g1245 ( line ) + typeName + " " + assignment );
			expression = variableName;
		}
		state._g1964.Push ( expression );
		line = "ignore";
	}
}
