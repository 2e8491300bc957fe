using System;
using System.Collections.Generic;
using System.Linq;

internal static class Copyright_LorriVik_g1640
{

	private const string DefaultEventHandlerType = "System.EventHandler";

	/// <summary>
	/// Returns the declared name at the start of a line. The line is cut at whichever comes first,
	/// " &lt;_g2082 keyword&gt; " or '='; if what remains ends in ')', the bracketed tail is
	/// dropped. The rest is passed through _g1238._g1294. Returns "" when a trailing ')' has no
	/// matching opener.
	/// </summary>
	internal static string _g1641(string line)
	{
		int ParenOfIndex = _g1238.Copyright_LorriVik_g1275(line, " " + _g2057._g2082 + " ", 0);
		int EqualsIndex = _g1238._g1274(line, '=', 0);
		string ResultSubstr;
		// The keyword cut wins only when it comes before any '='. For example, with the keyword at
		// 6 and '=' at 15 the cut is at 6; with '=' at 4 and the keyword at 10 the cut is at 4, so
		// a keyword inside an initializer is ignored.
		if (ParenOfIndex > -1 && (EqualsIndex == -1 || ParenOfIndex < EqualsIndex))
		{
			ResultSubstr = line.Substring(0, ParenOfIndex).TrimEnd();
		}
		else if (EqualsIndex > -1)
		{
			ResultSubstr = line.Substring(0, EqualsIndex).TrimEnd();
		}
		else
		{
			ResultSubstr = line;
		}

		if (_g1228._g1231(ResultSubstr, ')'))
		{
			// Searches backward from the final ')' for its matching round opener. For "arr(3)" the
			// opener is at 3, so only "arr" reaches _g1294.
			int OpenParenIndex = _g123.Copyright_LorriVik_g130(ResultSubstr, ResultSubstr.Length - 1, _g122.Round);
			if (OpenParenIndex > -1)
			{
				return _g1238._g1294(ResultSubstr.Substring(0, OpenParenIndex));
			}
			else
			{
				return "";
			}
		}
		else
		{
			return _g1238._g1294(ResultSubstr);
		}
	}

	internal static bool _g1642(string line)
	{
		return _g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057.Copyright_LorriVik_g2100, false, false) || _g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2216, false, false) || _g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2092, false, false);
	}

	/// <summary>
	/// Classifies one line into a _g1628 category. Each predicate only looks for its keyword
	/// somewhere in the line, so a line can satisfy several of them, and the first test in this
	/// chain decides the result. Reordering the branches changes the classification. The tests
	/// guarded by !isInsideMethod apply only to lines outside a method body; inside one, anything
	/// unmatched becomes Other.
	/// </summary>
	internal static _g1628 _g1643(string line, string declarationModifier, List<string> lines, int lineIndex, bool isInsideMethod)
	{

		// The abstract-header test runs before the general method-header test. A line with the
		// _g2174 keyword that also holds a method keyword is therefore reported as
		// AbstractMethodHeader.
		if (!isInsideMethod && IsMustOverrideHeader(line))
		{
			return _g1628.AbstractMethodHeader;
		}
		else if (_g1654(line))
		{
			return _g1628.DelegateDeclaration;
		}
		else if (!isInsideMethod && IsDeclareStatement(line))
		{
			return _g1628.OlderStyleAPIDeclaration;
		}
		else if (!isInsideMethod && _g1644(line, lines, lineIndex))
		{
			return _g1628.ShorthandProperty;
		}
		else if (Copyright_LorriVik_g1665(line))
		{
			return _g1628.MethodHeader;
		}
		else if (_g1648(line))
		{
			return _g1628.ClassHeader;
		}
		else if (_g1649(line))
		{
			return _g1628.ModuleHeader;
		}
		else if (Copyright_LorriVik_g1650(line))
		{
			return _g1628.StructureHeader;
		}
		else if (_g1652(line))
		{
			return _g1628.InterfaceHeader;
		}
		else if (_g1651(line))
		{
			return _g1628.EnumHeader;
		}
		else if (!isInsideMethod && _g1458(line))
		{
			return _g1628.CustomEvent;
		}
		else if (_g1663(line))
		{
			return _g1628.EventDeclaration;
		}
		else if (!isInsideMethod)
		{

			if (declarationModifier.Length > 0)
			{
				return _g1628.FileLevelDeclaration;
			}
			else if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), "IMPORTS"))
			{
				return _g1628.ImportsStatement;
			}
			else if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057.Copyright_LorriVik_g2175))
			{
				return _g1628.NamespaceStatement;
			}
			return _g1628.Other;
		}
		else
		{
			return _g1628.Other;
		}

	}

	/// <summary>
	/// Decides whether a line containing "_g2199 " is a one-line property rather than the start of
	/// a property block, by looking at the next line chosen by _g844._g872. The word directly
	/// followed by the _g2082 keyword does not count. With no next line the answer is true.
	/// </summary>
	internal static bool _g1644(string line, List<string> lines, int lineIndex)
	{
		if (_g1238.Copyright_LorriVik_g1275(line, _g2057._g2199 + " ", 0) > -1 && _g1238.Copyright_LorriVik_g1275(line, _g2057._g2199 + " " + _g2057._g2082, 0) == -1)
		{

			int ContextNextLineListIndex = _g844._g872(lines, lineIndex + 1);
			if (ContextNextLineListIndex > -1)
			{
				string ContextNextLineTrimmed = lines[ContextNextLineListIndex].Trim();
				string ContextNextRemoveLabel;
				// The next line is passed by reference through _g844._g866 before the keyword
				// tests, so they see the modified text. The out value is not used here.
				_g844._g866(ref ContextNextLineTrimmed, out ContextNextRemoveLabel);
				if (_g1238.Copyright_LorriVik_g1275(ContextNextLineTrimmed, _g2057._g2152, 0) > -1)
				{
					string RetainNextCommentsAtEnd;
					_g844._g866(ref ContextNextLineTrimmed, out RetainNextCommentsAtEnd);

					// A next line that contains _g2152 and passes the _g1249 or _g1251 test
					// against it, or that begins with a modifier recognised by _g1677, means the
					// property has a body, so the result is false. Any other _g2152 line still
					// yields true.
					if (_g1238._g1249(ContextNextLineTrimmed, _g2057._g2152) || _g1238._g1251(ContextNextLineTrimmed, _g2057._g2152))
					{

						return false;

					}
					else if (_g1677(ContextNextLineTrimmed).Length > 0)
					{

						return false;

					}

				}
				else if (_g1238.Copyright_LorriVik_g1275(ContextNextLineTrimmed, _g2057._g2212, 0) > -1)
				{
					return false;

				}

				return true;

			}

			return true;

		}

		return false;

	}

	/// <summary>
	/// Normalises a declaration line and reports its leading keyword. At most one of isDim,
	/// isStatic and isConst ends up true, tested in the order _g2100, _g2216, _g2092. When none
	/// applies, declarationKeyword is "" and the method returns before _g1393._g1397 runs.
	/// Otherwise _g1393._g1397 may rewrite the line and produce extra text; that text is inserted
	/// into lines right after the current entry.
	/// </summary>
	internal static void Copyright_LorriVik_g1645(ref string line, List<string> lines, ref int lineIndex, out string declarationKeyword, out bool isDim, out bool isStatic, out bool isConst)
	{


		// Both orders of the _g2216/_g2100 pair are collapsed to _g2216 first, so the tests below
		// see one keyword. For example, "_g2216 _g2100 x" becomes "_g2216 x" and sets isStatic,
		// not isDim.
		_g1238._g1267(ref line, _g2057._g2216 + " " + _g2057.Copyright_LorriVik_g2100, _g2057._g2216, false);
		_g1238._g1267(ref line, _g2057.Copyright_LorriVik_g2100 + " " + _g2057._g2216, _g2057._g2216, false);

		isDim = _g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057.Copyright_LorriVik_g2100);

		isStatic = false;

		isConst = false;

		if (isDim)
		{
			declarationKeyword = _g2057.Copyright_LorriVik_g2100;
		}
		else
		{
			isStatic = _g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2216);

			if (isStatic)
			{
				declarationKeyword = _g2057._g2216;
			}
			else
			{
				isConst = _g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2092);

				if (isConst)
				{
					declarationKeyword = _g2057._g2092;
				}
				else
				{
					declarationKeyword = "";
					return;
				}
			}
		}

		string RetainPrecedingBlankLine;
		_g1393._g1397(declarationKeyword, ref line, out RetainPrecedingBlankLine);
		if (RetainPrecedingBlankLine.Length > 0)
		{
			// The index is incremented before Insert, so the text goes to the old lineIndex + 1
			// and the caller's lineIndex now refers to the inserted entry. A loop that advances
			// after this call moves past it instead of processing it again.
			lineIndex++;
			lines.Insert(lineIndex, RetainPrecedingBlankLine);
		}

	}

	/// <summary>
	/// Resolves the expression through _g903._g118 and reports whether _g903._g941 maps its type
	/// name to Double, Float or Date. Returns false when _g903._g118 does not succeed. _g1646 uses
	/// this to refuse a switch for such selectors.
	/// </summary>
	private static bool IsFloatingOrDateType(string expression)
	{
		string PropertyObject;
		string PropertyElement;
		string PropertyInstance;
		if (_g903._g118(expression, true, out PropertyObject, out PropertyElement, out PropertyInstance) == true)
		{

			string PropertyNameOnly;
			if (PropertyElement.Length > 0 && _g903._g921(PropertyObject))
			{
				// for an array, we need to strip off the array element before calculating the type
				string PropertyElementOld;
				// For an array (non-empty element and _g903._g921 true for the object), the type
				// name is the element text before its first angle-bracket group, as taken by
				// _g123._g124 from index 0.
				PropertyElementOld = _g123._g124(PropertyElement, 0, _g122.Angle).Trim();
				PropertyNameOnly = PropertyElementOld;
			}
			else
			{
				PropertyNameOnly = PropertyObject;
			}

			switch (_g903._g941(PropertyNameOnly))
			{
				case _g899.Double:
				case _g899.Float:
				case _g899.Date:
					return true;
			}

		}

		return false;
	}

	internal static void _g1646(string line, List<string> lines, int lineIndex, string conversionContext, out string selectExpression, out bool cannotUseSwitch, out bool hasDuplicateDeclaration)
	{

		cannotUseSwitch = false;
		hasDuplicateDeclaration = false;

		int AsIndex = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2211 + " " + _g2057._g2089, 0);
		// The selector is everything after the keyword pair "_g2211 _g2089" and the single space
		// between them; the offset is the combined length of both keywords plus one.
		selectExpression = line.Substring(AsIndex + _g2057._g2211.Length + 1 + _g2057._g2089.Length).Trim();

		if (_g844._g886(selectExpression))
		{
			selectExpression = "(" + selectExpression + ")";
		}

		string InitialValueWithoutParenthesis;
		// When the selector starts with '(', only the contents of its leading round group are used
		// for the type checks. selectExpression itself keeps the brackets.
		if (_g1228.Copyright_LorriVik_g1230(selectExpression, '('))
		{
			InitialValueWithoutParenthesis = _g123._g124(selectExpression, 0, _g122.Round).Trim();
		}
		else
		{
			InitialValueWithoutParenthesis = selectExpression;
		}
		// Floating or date selectors end the analysis at once; the duplicate scan below does not
		// run for them.
		if (IsFloatingOrDateType(InitialValueWithoutParenthesis))
		{
			cannotUseSwitch = true;
			return;
		}

		bool WrapIntAsNeeded = true;

		_g899 ConvertTypeEnum = _g903._g947(InitialValueWithoutParenthesis);
		// Only String or Object selectors are candidates for the ToInt32 wrap, and WrapIntAsNeeded
		// stays true only while every label examined allows it.
		bool CanApplyToInt = ConvertTypeEnum == _g899.String || ConvertTypeEnum == _g899.Object;

		List<string> SubCallSignatures = null;
		// The depth starts at 1 for the block under analysis. A nested _g2211 line raises it and
		// each _g2122 line lowers it. Lines at depth above 1 are skipped, so only the outer
		// block's labels and declarations are examined.
		int ParenNestingDepth = 1;
		for (int i = lineIndex + 1; i <= lines.Count - 1; i++)
		{

			string ContextNextLineTrimmed = lines[i].Trim();


			if (ContextNextLineTrimmed.Length == 0)
			{
				continue;
			}
			else if (_g1228._g1232(ContextNextLineTrimmed, _g1888._g1891))
			{
				continue;
			}
			else if (_g1238.Copyright_LorriVik_g1250(ContextNextLineTrimmed, _g2057._g2122))
			{
				ParenNestingDepth--;
				if (ParenNestingDepth == 0)
				{
					if (CanApplyToInt)
					{
						if (WrapIntAsNeeded)
						{
							if (cannotUseSwitch == false)
							{
								if (_g844.Copyright_LorriVik_g885(selectExpression))
								{
									selectExpression = _g292._g299(_g291._g1828) + ".ToInt32" + selectExpression;
								}
								else
								{
									selectExpression = _g292._g299(_g291._g1828) + ".ToInt32(" + selectExpression + ")";
								}
							}
						}
					}
					// The loop stops at the block's own closer, so lines after the block are never
					// examined.
					break;
				}
			}
			else if (_g1238.Copyright_LorriVik_g1250(ContextNextLineTrimmed, _g2057._g2211))
			{
				ParenNestingDepth++;
			}
			else if (ParenNestingDepth > 1)
			{
				// continue
			}
			else if (_g1238.Copyright_LorriVik_g1250(ContextNextLineTrimmed, _g2057._g2089))
			{
				// Lines that also pass the test for _g2088 are not treated as value labels and are
				// not checked.
				if (_g1238.Copyright_LorriVik_g1250(ContextNextLineTrimmed, _g2057._g2088) == false)
				{
					string KeywordToken;
					KeywordToken = ContextNextLineTrimmed;
					_g1069._g1081(ref KeywordToken, conversionContext, false, true);
					// A label of the form "<_g2089> Is = value" with no comma has its " Is = " (or
					// " Is =" when no space follows) replaced by a single space. The value is then
					// checked like a plain label. The spaced form is tried first so that "Is =5"
					// is also caught by the second replace.
					if (_g1228._g1236(KeywordToken, '=') > -1 && _g1238.Copyright_LorriVik_g1250(KeywordToken, _g2057._g2089 + " IS =", true, false) && _g1228._g1236(KeywordToken, ',') == -1)
					{
						_g1238._g1267(ref KeywordToken, " Is = ", " ", false);
						_g1238._g1267(ref KeywordToken, " Is =", " ", false);
					}
					if (cannotUseSwitch == false)
					{
						string IdentifierPartOnly;
						_g844._g866(ref KeywordToken, out IdentifierPartOnly);
						int KeywordLocation = _g1238.Copyright_LorriVik_g1275(KeywordToken, _g2057._g2089, 0);
						string SignaturesOnlyStr = KeywordToken.Substring(KeywordLocation + _g2057._g2089.Length).Trim();

						// remove parens around single arg call sign
						if (SignaturesOnlyStr.Length > 0 && SignaturesOnlyStr[0] == '(')
						{
							// Brackets around the whole label list are removed only when the
							// matching closer is the last character. For "(1, 2)" the closer is at
							// 5, the last index, so "1, 2" is split. For "(a) + (b)" the closer is
							// at 2, so the text is kept.
							int AdditionalParenIndex = _g123._g128(SignaturesOnlyStr, 0, _g122.Round);
							if (AdditionalParenIndex > -1 && AdditionalParenIndex == SignaturesOnlyStr.Length - 1)
							{
								SignaturesOnlyStr = SignaturesOnlyStr.Substring(1, SignaturesOnlyStr.Length - 2).Trim();
							}
						}
						foreach (string MethodCallArg in _g1238._g1272(SignaturesOnlyStr, ',', true))
						{
							string MethodCallArgTrimmed = MethodCallArg.Trim();
							if (_g1328._g1352(MethodCallArgTrimmed))
							{
								// could be a numeric type
								if (CanApplyToInt && !_g596.Copyright_LorriVik_g600(MethodCallArgTrimmed))
								{
									WrapIntAsNeeded = false;
								}
							}
							else
							{
								cannotUseSwitch = true;
								WrapIntAsNeeded = false;
								break;
							}
						}
					}
				}
			}
			else if (!hasDuplicateDeclaration)
			{
				// Collects the text after the _g2100 keyword (via _g1238._g1291) from each
				// depth-one line that is not a label. The first repeat sets
				// hasDuplicateDeclaration, and this branch is skipped after that. The list is
				// created only when the first such line appears.
				if (_g1238.Copyright_LorriVik_g1250(ContextNextLineTrimmed, _g2057.Copyright_LorriVik_g2100))
				{
					int KeywordIndex = _g1238._g1274(ContextNextLineTrimmed, _g2057.Copyright_LorriVik_g2100, 0);
					string KeywordInterior = _g1238._g1291(ContextNextLineTrimmed.Substring(KeywordIndex + _g2057.Copyright_LorriVik_g2100.Length));
					if (SubCallSignatures == null)
					{
						SubCallSignatures = new List<string>();
					}
					if (SubCallSignatures.Contains(KeywordInterior))
					{
						hasDuplicateDeclaration = true;
					}
					else
					{
						SubCallSignatures.Add(KeywordInterior);
					}
				}
			}
		}

	}

	internal static bool _g1647(string line)
	{
		// True only when the line contains both ".Init" and "Page_Init".
		return _g1238._g1274(line, ".Init", 0) > -1 && _g1238._g1274(line, "Page_Init", 0) > -1;
	}

	/// <summary>
	/// True when "_g2091 " occurs anywhere in the line; _g1643 maps this to ClassHeader.
	/// </summary>
	internal static bool _g1648(string line)
	{
		if (_g1238.Copyright_LorriVik_g1275(line, _g2057._g2091 + " ", 0) > -1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True when "_g2172 " occurs anywhere in the line; _g1643 maps this to ModuleHeader.
	/// </summary>
	internal static bool _g1649(string line)
	{
		if (_g1238.Copyright_LorriVik_g1275(line, _g2057._g2172 + " ", 0) > -1)
		{
			return true;
		}
		return false;
	}

	internal static bool Copyright_LorriVik_g1650(string line)
	{
		if (_g1238.Copyright_LorriVik_g1275(line, _g2057.Copyright_LorriVik_g2220 + " ", 0) > -1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True when "_g2131 " occurs anywhere in the line; _g1643 maps this to EnumHeader, and _g1686
	/// reads the name after the same text.
	/// </summary>
	internal static bool _g1651(string line)
	{
		if (_g1238.Copyright_LorriVik_g1275(line, _g2057._g2131 + " ", 0) > -1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True when "_g2162 " occurs anywhere in the line; _g1643 maps this to InterfaceHeader, and
	/// _g1656 reads the name after the same text.
	/// </summary>
	internal static bool _g1652(string line)
	{

		if (_g1238.Copyright_LorriVik_g1275(line, _g2057._g2162 + " ", 0) > -1)
		{
			return true;
		}
		return false;
	}

	internal static bool _g1653(string line)
	{
		// Unlike the header tests above, this one looks for _g2186 with no trailing space.
		if ((_g1238.Copyright_LorriVik_g1275(line, _g2057._g2186, 0) > -1))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True when "_g2174 " occurs in the line. _g1643 checks this before the general method-header
	/// test.
	/// </summary>
	private static bool IsMustOverrideHeader(string line)
	{
		if (_g1238.Copyright_LorriVik_g1275(line, _g2057._g2174 + " ", 0) > -1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True when "_g2099 " occurs in the line; _g1643 maps this to DelegateDeclaration, second in
	/// its chain.
	/// </summary>
	internal static bool _g1654(string line)
	{
		if (_g1238.Copyright_LorriVik_g1275(line, _g2057._g2099 + " ", 0) > -1)
		{
			return true;
		}
		return false;
	}

	internal static string Copyright_LorriVik_g1655(string line)
	{
		int EventNameStartIndex = _g1238.Copyright_LorriVik_g1275(line, _g2057.Copyright_LorriVik_g2220 + " ", 0) + _g2057.Copyright_LorriVik_g2220.Length + 1;
		return _g446._g454(line.Substring(EventNameStartIndex).Trim());
	}

	internal static string _g1656(string line)
	{
		int RoutineNameStartIndex = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2162 + " ", 0) + _g2057._g2162.Length + 1;
		return _g446._g454(line.Substring(RoutineNameStartIndex).Trim());
	}

	internal static bool _g1657(string line)
	{
		int MustOverrideIndex = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2098 + " ", 0);
		return MustOverrideIndex > -1;
	}

	internal static bool _g104(string line)
	{
		if (_g1238.Copyright_LorriVik_g1250(line.Trim(), _g2057._g2199))
		{
			return true;
		}

		if (_g1238.Copyright_LorriVik_g1275(line, _g2057._g2199 + " ", 0) > -1)
		{
			return true;
		}

		return false;
	}

	internal static bool _g1658(string line)
	{
		if (_g1238.Copyright_LorriVik_g1275(line, _g2057._g2151, 0) > -1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the routine name from a header line. It drops leading attribute blocks, finds where
	/// the parameter list (or a generic group directly before it) begins, and cuts at whichever
	/// comes first: that position or " &lt;_g2082 keyword&gt; ". The result is passed through
	/// _g1238._g1294. Returns "" when a generic angle group has no matching opener.
	/// </summary>
	internal static string _g1659(string line)
	{

		// strip out the optional attribute at the beginning
		if (_g1228.Copyright_LorriVik_g1230(line.TrimStart(), '<'))
		{
			// strip out the attributes but only the attributes before the Function or Sub keywords
			int FirstBracket;
			FirstBracket = _g1228._g1236(line, '<');
			// _g1703 returns the last '>' of consecutive angle blocks starting at the first '<'.
			// For "<A><B> Sub", everything up to index 5 is removed.
			int OpenAttributeIndex = _g1703(line, FirstBracket);
			if (OpenAttributeIndex > -1)
			{
				line = line.Substring(OpenAttributeIndex + 1);
			}
		}

		int ParenOrBracketStart;
		// When the character just before the first '(' is '>', the name ends in an angle-bracket
		// generic group. The last '>' before that '(' is located and its matching '<' becomes the
		// cut point, so the generic part is removed as well.
		if (_g1238.Copyright_LorriVik_g1290(line, _g1228._g1236(line, '(') - 1) == '>')
		{
			int CloseAngle;
			CloseAngle = _g1228._g1237(line, '>', _g1228._g1236(line, '('));
			ParenOrBracketStart = _g123._g129(line, CloseAngle, _g122.Angle);
			if (ParenOrBracketStart == -1)
			{
				return "";
			}
		}
		else
		{
			ParenOrBracketStart = _g1228._g1236(line, '(');
		}

		int DoesIndex = _g1238._g1274(line, " " + _g2057._g2082 + " ", 0);
		if (DoesIndex > -1)
		{
			// The cut uses the earlier of the two positions. For example, a keyword at 20 and a
			// parameter list at 12 give a cut at 12; with no parameter list the keyword position
			// is used.
			if (ParenOrBracketStart == -1 || ParenOrBracketStart > DoesIndex)
			{
				return _g1238._g1294(line.Substring(0, DoesIndex));
			}
			else
			{
				return _g1238._g1294(line.Substring(0, ParenOrBracketStart));
			}
		}
		else
		{
			if (ParenOrBracketStart == -1)
			{
				return _g1238._g1294(line.Substring(0, line.Length));
			}
			else
			{

				return _g1238._g1294(line.Substring(0, ParenOrBracketStart));
			}
		}
	}

	/// <summary>
	/// Decides from the text after the _g2082 keyword whether a declaration creates or calls
	/// something. True when ')' sits directly before the keyword, when the type text ends in a
	/// call-like bracket group and does not start with "New ", or when it starts with one of the
	/// listed collection type names.
	/// </summary>
	internal static bool Copyright_LorriVik_g1660(string line)
	{
		int DoesIndex = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2082, 0);
		if (DoesIndex > -1)
		{
			if (_g1238.Copyright_LorriVik_g1290(line, DoesIndex - 1) == ')')
			{
				return true;
			}

			string DoesAction = _g844.Copyright_LorriVik_g880(line, DoesIndex + 2, _g843.None).Trim();
			if (_g1228._g1231(DoesAction, ')') && !_g1238.Copyright_LorriVik_g1250(DoesAction, "New "))
			{
				int OpenParenActionIndex = _g123._g129(DoesAction, DoesAction.Length - 1, _g122.Round);
				// A trailing group that begins "(Of " is a generic argument list and not a call:
				// "List(Of T)" ends in ')' but is rejected here, and is then accepted by the
				// explicit collection-name test below.
				if (OpenParenActionIndex > -1 && !_g1238.Copyright_LorriVik_g1250(DoesAction.Substring(OpenParenActionIndex),
					"(Of "))
				{
					// if the does action looks like sub-call invocation, then this qualifies
					return true;

				}
			}
			if (_g1228._g1232(DoesAction, "List(Of ") || _g1228._g1232(DoesAction, "System.Collections.Generic.List(Of ") || _g1228._g1232(DoesAction, "ArrayList") || _g1228._g1232(DoesAction, "Collection"))
			{
				// check for common creates that don't appear like sub-calls
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Returns the type text of a declaration. It first searches backward for ") &lt;_g2082&gt; "
	/// outside round brackets. Failing that, it uses a type character on the identifier if present,
	/// or the first " &lt;_g2082&gt; " before any '('. The text after the keyword is cut at _g2155
	/// or _g2153 if either follows. Returns "" when no type clause is found.
	/// </summary>
	internal static string Copyright_LorriVik_g815(string line, string identifier, out bool hasTypeCharacter)
	{
		hasTypeCharacter = false;

		int DoesIndex = _g1238._g1273(line, ") " + _g2057._g2082 + " ", line.Length - 1);
		// A match that _g123._g131 reports as inside round brackets belongs to a parameter, not to
		// the declaration itself, so it is discarded.
		if (_g123._g131(line, DoesIndex, _g122.Round))
		{
			DoesIndex = -1;
		}

		if (DoesIndex == -1)
		{
			string DoesActionType;
			if (identifier.Length > 0)
			{
				DoesActionType = "";
				if (identifier.Length > 0)
				{
					// A type character on the identifier takes priority over searching for a
					// forward keyword. For example, "name$" returns "String" with hasTypeCharacter
					// true.
					hasTypeCharacter = Copyright_LorriVik_g1695(identifier, out DoesActionType);
				}
				else
				{
					hasTypeCharacter = false;
				}
				if (hasTypeCharacter)
				{
					return DoesActionType;
				}
			}

			int OpenParenIndex = _g1238._g1274(line, '(', 0);
			DoesIndex = _g1238._g1274(line, " " + _g2057._g2082 + " ", 0);
			// A forward keyword found after the first '(' belongs to the parameter list and is
			// ignored.
			if (OpenParenIndex > -1 && DoesIndex > OpenParenIndex)
			{
				DoesIndex = -1;
			}
		}

		if (DoesIndex > -1)
		{
			// Both search patterns put exactly two characters before the keyword, so the same
			// offset lands just past it, and Trim removes the following space. With a match at 10
			// and a two-letter keyword, the type text starts at 14.
			string NoclausesMaybeParen = line.Substring(DoesIndex + 2 + _g2057._g2082.Length).Trim();
			int FirstFrom = _g1238.Copyright_LorriVik_g1275(NoclausesMaybeParen, _g2057.Copyright_LorriVik_g2155, 0);
			if (FirstFrom > -1)
			{
				NoclausesMaybeParen = NoclausesMaybeParen.Substring(0, FirstFrom).TrimEnd();
			}
			int FirstWith = _g1238.Copyright_LorriVik_g1275(NoclausesMaybeParen, _g2057._g2153, 0);
			if (FirstWith > -1)
			{
				NoclausesMaybeParen = NoclausesMaybeParen.Substring(0, FirstWith).TrimEnd();
			}
			return NoclausesMaybeParen;
		}
		else
		{
			return "";
		}
	}

	internal static string _g1661(string line)
	{
		int FirstOpenParenIndex = _g1228._g1236(line, '(');
		if (FirstOpenParenIndex > -1)
		{
			// Returns the word before the first '(' as given by _g446._g452, or "" when the line
			// has no '('.
			return _g446._g452(line.Substring(0, FirstOpenParenIndex));
		}
		else
		{
			return "";
		}
	}

	internal static string _g1662(string line)
	{
		// Returns the first "(Of ...)" group with both brackets, or "" when there is none or it is
		// unmatched. In "Foo(Of T)(x)" the group starts at 3 and closes at 8, giving a length of 6
		// and the result "(Of T)".
		int OfParenIndex = _g1238._g1274(line, "(Of ", 0, false, true);
		if (OfParenIndex > -1)
		{
			// get to the end paren index
			int OpenParenIndex = _g123._g128(line, OfParenIndex, _g122.Round);
			if (OpenParenIndex > -1)
			{
				return line.Substring(OfParenIndex, 1 + OpenParenIndex - OfParenIndex);
			}
		}
		return "";
	}

	internal static bool _g1663(string line)
	{

		// True when "_g2134 " occurs anywhere; _g1643 maps this to EventDeclaration after the
		// custom-event test.
		if (_g1238.Copyright_LorriVik_g1275(line, _g2057._g2134 + " ", 0) > -1)
		{
			return true;
		}
		return false;
	}

	internal static bool _g1458(string line)
	{
		// True when "_g2097 _g2134 " occurs; _g1643 maps this to CustomEvent, outside methods
		// only.
		if (_g1238.Copyright_LorriVik_g1275(line, _g2057._g2097 + " " + _g2057._g2134 + " ", 0) > -1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Splits the trimmed text before its first '(' on spaces and returns the token after the first
	/// of positions 1 to 3 that holds _g2151 or _g2221. If none does, token 5 is returned. Position
	/// 0 is never examined. A line with fewer tokens than the index read raises
	/// IndexOutOfRangeException. Returns "" when there is no '('.
	/// </summary>
	internal static string _g1664(string line)
	{

		int CustEventNameEndParen = _g1228._g1236(line.Trim(), '(');
		if (CustEventNameEndParen > -1)
		{
			string[] CustomEventStatement = _g1238._g1272(line.Trim().Substring(0, CustEventNameEndParen), ' ', false);

			if (_g1238._g1249(CustomEventStatement[1], _g2057._g2151) || _g1238._g1249(CustomEventStatement[1], _g2057._g2221))
			{
				return CustomEventStatement[2];
			}
			else if (_g1238._g1249(CustomEventStatement[2], _g2057._g2151) || _g1238._g1249(CustomEventStatement[2], _g2057._g2221))
			{
				return CustomEventStatement[3];
			}
			else if (_g1238._g1249(CustomEventStatement[3], _g2057._g2151) || _g1238._g1249(CustomEventStatement[3], _g2057._g2221))
			{
				return CustomEventStatement[4];
			}
			else
			{
				return CustomEventStatement[5];
			}
		}

		return "";

	}

	/// <summary>
	/// True when "DECLARE" occurs and "FUNCTION" or "SUB" occurs at or after it. _g1643 maps this
	/// to OlderStyleAPIDeclaration for lines outside methods.
	/// </summary>
	private static bool IsDeclareStatement(string line)
	{

		int DLLKeywordIndex;
		DLLKeywordIndex = _g1238.Copyright_LorriVik_g1275(line, "DECLARE", 0);
		if (DLLKeywordIndex > -1)
		{
			if (_g1238.Copyright_LorriVik_g1275(line, "FUNCTION", DLLKeywordIndex) > -1)
			{
				return true;
			}
			else if (_g1238.Copyright_LorriVik_g1275(line, "SUB", DLLKeywordIndex) > -1)
			{
				return true;
			}
			return false;
		}
		else
		{
			return false;
		}

	}

	/// <summary>
	/// True when any of the four keywords _g2151, _g2221, _g2199 or _g2186 appears followed by a
	/// space, except where that keyword is immediately followed by " &lt;_g2082&gt;". The exception
	/// stops a word used directly before the type keyword from counting as a header. The keywords
	/// are tried in this order and the first qualifying one returns true.
	/// </summary>
	internal static bool Copyright_LorriVik_g1665(string line)
	{

		if (_g1238.Copyright_LorriVik_g1275(line, _g2057._g2151 + " ", 0) > -1 && _g1238.Copyright_LorriVik_g1275(line, _g2057._g2151 + " " + _g2057._g2082, 0) == -1)
		{
			return true;

		}

		if (_g1238.Copyright_LorriVik_g1275(line, _g2057._g2221 + " ", 0) > -1 && _g1238.Copyright_LorriVik_g1275(line, _g2057._g2221 + " " + _g2057._g2082, 0) == -1)
		{
			return true;

		}

		if (_g1238.Copyright_LorriVik_g1275(line, _g2057._g2199 + " ", 0) > -1 && _g1238.Copyright_LorriVik_g1275(line, _g2057._g2199 + " " + _g2057._g2082, 0) == -1)
		{
			return true;

		}

		if (_g1238.Copyright_LorriVik_g1275(line, _g2057._g2186 + " ", 0) > -1 && _g1238.Copyright_LorriVik_g1275(line, _g2057._g2186 + " " + _g2057._g2082, 0) == -1)
		{
			return true;

		}

		return false;

	}

	internal static bool _g1666(string line)
	{
		if (_g1238._g1249(line, _g2057._g2212) || _g1238.Copyright_LorriVik_g1250(line, _g2057._g2212 + "(", true, false) || _g1238.Copyright_LorriVik_g1250(line, _g2057._g2212 + " (", true, false) || _g1238.Copyright_LorriVik_g1250(line, _g2057._g2198 + " " + _g2057._g2212) || _g1238.Copyright_LorriVik_g1250(line, _g2057._g2149 + " " + _g2057._g2212) || _g1238.Copyright_LorriVik_g1250(line, _g2057.Copyright_LorriVik_g2200 + " " + _g2057._g2212) || _g1238.Copyright_LorriVik_g1250(line, _g2057.Copyright_LorriVik_g2200 + " " + _g2057._g2149 + " " + _g2057._g2212))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Looks for an occurrence of identifier that stands on its own rather than as part of a call,
	/// index or member access. With checkQueryKeywords set, lines containing the _g2150 or _g2058
	/// keywords are rejected at once.
	/// </summary>
	internal static bool _g1667(string line, string identifier, bool checkQueryKeywords)
	{

		if (checkQueryKeywords)
		{
			if (_g1238.Copyright_LorriVik_g1275(line, _g2057.Copyright_LorriVik_g2150, 0) > -1 || (_g1238.Copyright_LorriVik_g1275(line, _g2057._g2058, 0, false, true) > -1))
			{
				return false;
			}
		}

		int FoundIndex = -1;
		// Each search restarts one character past the previous match, so every occurrence is
		// tried. An occurrence at the very end of the line returns true immediately.
		while ((FoundIndex = _g1238.Copyright_LorriVik_g1275(line, identifier, FoundIndex + 1)) > -1)
		{
			int LabelIndex = FoundIndex + identifier.Length;
			if (line.Length > LabelIndex)
			{
				char EndChar = _g1238._g1288(line, FoundIndex + identifier.Length);
				if (EndChar == '(')
				{
					string TrimmedContext;
					TrimmedContext = line.Substring(0, FoundIndex).Trim();
					// A '(' after the identifier normally disqualifies it, but when only "ReDim"
					// or "ReDim Preserve" comes before it, the occurrence counts.
					if (_g1238._g1249(TrimmedContext, "ReDim") || _g1238._g1249(TrimmedContext, "ReDim Preserve"))
					{
						return true;
					}
				}
				switch (EndChar)
				{
					case '(':
					case '[':
					case '.':
						break;
					default:
						if (_g1728.Copyright_LorriVik_g1750(line, identifier, FoundIndex) == false)
						{
							string PrecedingSegment;
							PrecedingSegment = _g446._g451(line.Substring(0, FoundIndex));
							//  in "Dim lbl As New System.Windows.Forms.Label" we don't want to consider Label implicitly declared
							if (FoundIndex <= 0 || _g1238._g1249(PrecedingSegment, _g2057._g2177) == false && _g1238._g1249(PrecedingSegment, _g2057._g2209) == false && _g1238._g1249(PrecedingSegment, _g2057.Copyright_LorriVik_g2185) == false && _g1238._g1249(PrecedingSegment, _g2057._g2082) == false && _g1238._g1249(PrecedingSegment, _g2057.Copyright_LorriVik_g2165) == false && _g1238._g1249(PrecedingSegment, _g2057._g2164) == false)
							{
								return true;
							}
						}
						break;
				}
			}
			else
			{
				return true;
			}
		}
		return false;
	}

	internal static bool _g1668(string line, string identifier)
	{

		if (_g1228._g1236(line, '=') == -1)
		{
			return false;
		}

		string DelegateClause = _g1228._g1229(line);
		if (_g1238.Copyright_LorriVik_g1250(DelegateClause, identifier + "=") || _g1238.Copyright_LorriVik_g1250(DelegateClause, identifier + "+=") || _g1238.Copyright_LorriVik_g1250(DelegateClause, identifier + "-=") || _g1238.Copyright_LorriVik_g1250(DelegateClause, identifier + "/=") || _g1238.Copyright_LorriVik_g1250(DelegateClause, identifier + "*=") || _g1238.Copyright_LorriVik_g1250(DelegateClause, identifier + "&="))
		{
			return true;
		}
		return false;
	}

	internal static bool _g1669(string line)
	{
		// True when _g2214 occurs anywhere in the line.
		return _g1238.Copyright_LorriVik_g1275(line, _g2057._g2214, 0) > -1;
	}

	internal static bool Copyright_LorriVik_g1670(string typeName)
	{

		if (_g1238._g1251(typeName, "Collection", true, false))
		{
			// broad test

			if (_g1228._g1236(typeName, '.') == -1 && _g1238._g1249(typeName, "Collection"))
			{
				if (_g903._g953("Collection", "System.Collections.ObjectModel.Collection"))
				{
					// exclude System.Collections.ObjectModel.Collection(of T) as this collection type doesn't have an "add" method
					return false;
				}
				else if (Copyright_LorriVik_g775._g788("Collection"))
				{
					// exclude user-defined Collection classes
					return false;
				}
				else
				{
					return true;
				}
			}
			else if (_g1238._g1251(typeName, "VisualBasic.Collection", true, false) || _g1238._g1251(typeName, "VB6.Collection", true, false))
			{
				return true;
			}

		}

		if (typeName == "Collection<object>")
		{
			return true;
		}

		return false;
	}

	internal static bool _g1671(string line, int startIndex)
	{


		// Looks for a '#' through _g1228._g1237 from startIndex, then for the next '#' after it.
		// Only the text between the pair is tested by _g1672.
		int OpenDateIndex = _g1228._g1237(line, '#', startIndex);
		if (OpenDateIndex > -1)
		{
			int CloseDateIndex = _g1228._g1236(line, '#', OpenDateIndex + 1);
			if (CloseDateIndex > OpenDateIndex)
			{
				// Dim TestCase As # 2/11/2006 11:00 #


				if (_g1672(line.Substring(OpenDateIndex + 1, CloseDateIndex - OpenDateIndex - 1)))
				{

					return true;

				}

			}
		}

		return false;
	}

	internal static bool _g1672(string text)
	{
		if (_g1238.Copyright_LorriVik_g1260(text, "0123456789 -/:aApPmM"))
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	/// <summary>
	/// Splits an event declaration into its parts. Without " &lt;_g2082&gt; " before the parameter
	/// list, the event name is the text after "_g2134 " up to '(' or the line end, the delegate
	/// name is that name plus "EventHandler" (for example "ChangedEventHandler"), and the other
	/// outputs are "". With the keyword, delegateTypeName is "", the type comes from the text after
	/// it, and any directly following "(Of ...)" group goes to genericArguments.
	/// </summary>
	internal static void _g1673(string line, out string eventName, out string delegateTypeName, out string asTypeName, out string genericArguments)
	{

		int DoesIndex;
		int StartOfEventNameIndex;
		int EventNameIndex;

		int OpenParenIndex = _g1228._g1236(line, '(');
		DoesIndex = _g1238._g1274(line, " " + _g2057._g2082 + " ", 0);
		// must be before the parameter list to count
		if (OpenParenIndex > -1 && DoesIndex > OpenParenIndex)
		{
			DoesIndex = -1;
		}
		if (DoesIndex == -1)
		{
			StartOfEventNameIndex = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2134 + " ", 0);
			EventNameIndex = StartOfEventNameIndex + _g2057._g2134.Length + 1;
			if (OpenParenIndex == -1)
			{
				eventName = line.Substring(EventNameIndex).Trim();
			}
			else
			{
				eventName = line.Substring(EventNameIndex, OpenParenIndex - EventNameIndex).Trim();
			}
			delegateTypeName = eventName + "EventHandler";
			asTypeName = "";
			genericArguments = "";
			return;
		}
		else
		{
			delegateTypeName = "";
		}

		int EventBodyStartIndex;
		// DoesIndex is the space before the keyword, so adding 1 plus the keyword length gives the
		// position just after it.
		EventBodyStartIndex = DoesIndex + 1 + _g2057._g2082.Length;
		asTypeName = _g446.Copyright_LorriVik_g455(line.Substring(EventBodyStartIndex).Trim());
		eventName = _g446._g451(line.Substring(0, DoesIndex)).Trim();
		// The type name is searched for again from the body start to find where it ends, so a
		// generic group after it can be detected.
		int FirstHandler = _g1228._g1234(line, asTypeName, EventBodyStartIndex);
		int OfExists = FirstHandler + asTypeName.Length;
		if (OfExists < line.Length && _g1238.Copyright_LorriVik_g1250(line.Substring(OfExists).TrimStart(), "(Of "))
		{
			int GenericOpenParenIndex = _g1228._g1236(line, '(', OfExists);
			int CloseParenIndex = _g123._g128(line, GenericOpenParenIndex, _g122.Round);
			genericArguments = line.Substring(GenericOpenParenIndex, 1 + CloseParenIndex - GenericOpenParenIndex);
			return;
		}
		else
		{
			genericArguments = "";
		}
	}

	internal static string _g1674(string line)
	{
		// Passes the first round-bracket group, taken by _g123._g124 from the first '(', to
		// _g1434._g1438. Only the Identifier output is returned; the other outputs are discarded.
		// Returns "" when there is no '('.
		int ParamsOpenParenIndex = _g1228._g1236(line, '(');
		if (ParamsOpenParenIndex > -1)
		{
			string Visibility;
			string Identifier;
			string Datatype;
			string DefaultExpr;
			bool Optional;
			bool ParamArray;
			string EventArgsType;
			bool ByRef;
			string CustomAttrsStr;
			_g1434._g1438(_g123._g124(line, ParamsOpenParenIndex, _g122.Round), out Visibility, out Identifier, out Datatype, out DefaultExpr, out Optional, out ParamArray, out EventArgsType, out ByRef, "", out CustomAttrsStr);
			return Identifier;
		}
		else
		{
			return "";
		}
	}

	internal static bool Copyright_LorriVik_g1675(string line)
	{
		// True when "_g2221 _g2177" occurs in the line.
		return _g1238.Copyright_LorriVik_g1275(line, _g2057._g2221 + " " + _g2057._g2177, 0) > -1;
	}

	/// <summary>
	/// Returns the name after "_g2148 _g2105 " (through _g446._g454). Returns "" when a _g2082
	/// keyword appears after that pair and before the first _g2157. When _g2157 is absent its index
	/// is -1, so the test fails and the name is returned.
	/// </summary>
	internal static string _g1676(string line)
	{
		int Index;
		int Count;

		Index = _g1238._g1274(line, _g2057._g2148 + " " + _g2057.Copyright_LorriVik_g2105 + " ", 0);

		string DataLinked;
		DataLinked = _g446._g454(line.Substring(Index + _g2057._g2148.Length + _g2057.Copyright_LorriVik_g2105.Length + 2));
		Count = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2157, Index);
		int AdditionalEventPos = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2082, Index);
		if (AdditionalEventPos > Index && AdditionalEventPos < Count)
		{
			return "";
		}
		else
		{
			return DataLinked;
		}
	}

	/// <summary>
	/// Returns the leading modifier of a trimmed line, or "". _g2100 is returned unchanged; the
	/// others pass through _g1238._g1257. The two-word form "_g2200 _g2149" is checked before
	/// _g2200 alone, because a line with the pair would also match the single keyword.
	/// </summary>
	internal static string _g1677(string line)
	{
		string PossibleNameSpaceLine = line.Trim();
		if (_g1238.Copyright_LorriVik_g1250(PossibleNameSpaceLine, _g2057.Copyright_LorriVik_g2100))
		{
			return _g2057.Copyright_LorriVik_g2100;
		}
		else if (_g1238.Copyright_LorriVik_g1250(PossibleNameSpaceLine, _g2057._g2198))
		{
			return _g1238._g1257(_g2057._g2198);
		}
		else if (_g1238.Copyright_LorriVik_g1250(PossibleNameSpaceLine, _g2057._g2201))
		{
			return _g1238._g1257(_g2057._g2201);
		}
		else if (_g1238.Copyright_LorriVik_g1250(PossibleNameSpaceLine, _g2057._g2149))
		{
			return _g1238._g1257(_g2057._g2149);
		}
		else if (_g1238.Copyright_LorriVik_g1250(PossibleNameSpaceLine, _g2057.Copyright_LorriVik_g2200 + " " + _g2057._g2149))
		{
			return _g1238._g1257(_g2057.Copyright_LorriVik_g2200) + " " + _g1238._g1257(_g2057._g2149);
		}
		else if (_g1238.Copyright_LorriVik_g1250(PossibleNameSpaceLine, _g2057.Copyright_LorriVik_g2200))
		{
			return _g1238._g1257(_g2057.Copyright_LorriVik_g2200);
		}
		else
		{
			return "";
		}
	}

	/// <summary>
	/// True only for non-empty attribute text that contains "OUT" and passes the _g1249 test for
	/// "[OUT()]" or "[OUT]", or the _g1251 test for the "INTEROPSERVICES.OUT" forms.
	/// </summary>
	internal static bool _g1678(string attributeText)
	{

		if (attributeText.Length > 0)
		{
			if (_g1238._g1274(attributeText, "OUT", 0, true, false) > -1)
			{
				if (_g1238._g1249(attributeText, "[OUT()]") || _g1238._g1249(attributeText, "[OUT]") || _g1238._g1251(attributeText, "INTEROPSERVICES.OUT()]", true, false) || _g1238._g1251(attributeText, "INTEROPSERVICES.OUT]", true, false))
				{
					return true;
				}
			}
		}
		return false;

	}

	internal static bool _g1679(_g1628 declarationType)
	{

		// The five categories that open a type-level container. MethodHeader, declarations and
		// Other return false.
		switch (declarationType)
		{
			case _g1628.ClassHeader:
			case _g1628.StructureHeader:
			case _g1628.ModuleHeader:
			case _g1628.InterfaceHeader:
			case _g1628.EnumHeader:
				return true;
			default:
				return false;
		}
	}

	internal static bool Copyright_LorriVik_g1680(string typeName)
	{
		// Only names ending in "Array" are considered. The comparison uses the text returned by
		// _g844._g863, not the original name, and it is exact and case-sensitive.
		if (_g1228._g1233(typeName, "Array"))
		{
			typeName = _g844._g863(typeName);
			switch (typeName)
			{
				case "ButtonArray":
				case "CheckBoxArray":
				case "CheckedListBoxArray":
				case "ComboBoxArray":
				case "DirListBoxArray":
				case "DriveListBoxArray":
				case "FileListBoxArray":
				case "GroupBoxArray":
				case "HScrollBarArray":
				case "LabelArray":
				case "ListBoxArray":
				case "MenuItemArray":
				case "PanelArray":
				case "PictureBoxArray":
				case "RadioButtonArray":
				case "TabControlArray":
				case "TextBoxArray":
				case "TimerArray":
				case "VScrollBarArray":

					return true;

			}
		}
		return false;
	}


	internal static string _g1681(string line)
	{

		int DelegateNameStartIndex = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2091 + " ", 0) + _g2057._g2091.Length + 1;
		return _g446._g454(line.Substring(DelegateNameStartIndex));
	}

	internal static string _g1682(string line)
	{

		// Returns the name after the first "_g2172 ", the text _g1649 tests for.
		int CustomEventNameStartIndex = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2172 + " ", 0) + _g2057._g2172.Length + 1;
		return _g446._g454(line.Substring(CustomEventNameStartIndex));
	}

	internal static bool _g1683(string name, List<string> lines, int lineIndex)
	{
		int OutIndex;
		return _g1728.Copyright_LorriVik_g1745(lines, _g2057.Copyright_LorriVik_g2090 + " " + name, _g1317.Local, lineIndex + 1, false, true, out OutIndex, _g2057.Copyright_LorriVik_g2090 + " " + name + " " + _g2057._g2082);
	}

	internal static bool _g1684(string name, List<string> lines, int lineIndex)
	{
		int OutIndex;
		// Same lookahead as _g1683 for "_g2148 _g2105 name", with a different flag and an empty
		// final argument.
		return _g1728.Copyright_LorriVik_g1745(lines, _g2057._g2148 + " " + _g2057.Copyright_LorriVik_g2105 + " " + name, _g1317.Local, lineIndex + 1, false, false, out OutIndex, "");
	}

	/// <summary>
	/// Decides whether a code snippet holds only statements that may appear inside a routine body.
	/// Each line is checked in order and the first decisive line settles the result. An empty
	/// snippet, or one with only blank, comment and non-define '#' lines, returns true.
	/// </summary>
	internal static bool Copyright_LorriVik_g1685(string code)
	{

		List<string> LocalLineList = new List<string>();
		LocalLineList.AddRange(_g1238._g1247(code));
		for (int i = 0; i <= LocalLineList.Count - 1; i++)
		{
			string ContextLineTrimmed = LocalLineList[i].TrimEnd('\r').Trim();
			if (ContextLineTrimmed.Length == 0)
			{

			}
			else if (ContextLineTrimmed[0] == '#')
			{
				// Of the '#' lines, only "#define" rejects the snippet; the others are ignored.
				if (_g1228._g1232(ContextLineTrimmed, "#define"))
				{

					return false;

				}

			}
			else if (ContextLineTrimmed[0] == '<')
			{
				return false;

			}
			else if (_g1228._g1232(ContextLineTrimmed, "//"))
			{
				// ignore comments
			}
			else
			{

				// A leading modifier other than _g2100 rejects the snippet at once.
				string ContextListLookAheadLine = _g1677(ContextLineTrimmed);

				if (ContextListLookAheadLine.Length > 0 && _g1238._g1249(ContextListLookAheadLine, _g2057.Copyright_LorriVik_g2100) == false)
				{

					return false;

				}

				// The first line that _g1728._g1749 accepts ends the scan with true, and later
				// lines are not examined.
				if (_g1728._g1749(ContextLineTrimmed, true))
				{

					return true;

				}
				else
				{

					string LineComment;
					_g844._g866(ref ContextLineTrimmed, out LineComment);

					// The _g1677 result is passed as declarationModifier, so by here it is "" or
					// _g2100. A _g2100 line that matches no earlier category in _g1643 becomes
					// FileLevelDeclaration.
					_g1628 SubDeclType = _g1643(ContextLineTrimmed, ContextListLookAheadLine, LocalLineList, i, false);


					// A FileLevelDeclaration is allowed unless it contains _g2214, _g2203 or
					// _g2213; any category other than Other rejects the snippet.
					if (SubDeclType == _g1628.FileLevelDeclaration)
					{
						if (_g1238.Copyright_LorriVik_g1275(ContextLineTrimmed, _g2057._g2214, 0) > -1)
						{
							return false;
						}
						if (_g1238.Copyright_LorriVik_g1275(ContextLineTrimmed, _g2057._g2203, 0) > -1)
						{
							return false;
						}
						if (_g1238.Copyright_LorriVik_g1275(ContextLineTrimmed, _g2057._g2213, 0) > -1)
						{
							return false;
						}
					}
					else if (SubDeclType != _g1628.Other)
					{
						// other declaration types that don't exist in a function context
						return false;

					}

				}
			}
		}
		return true;

	}

	internal static string _g1686(string line)
	{

		int DelegateNameStartIndex = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2131 + " ", 0) + _g2057._g2131.Length + 1;
		return _g446._g454(line.Substring(DelegateNameStartIndex));

	}

	/// <summary>
	/// Recognises an assignment whose target is identifier followed by a round group, and outputs
	/// its operator and trimmed right side. The target expression must open the statement.
	/// Recognised operators are =, +=, -=, *= and /=. Returns false with both outputs "" when any
	/// step fails.
	/// </summary>
	internal static bool _g1687(string line, string identifier, int identifierIndex, out string rightSide, out string assignmentOperator)
	{

		rightSide = "";
		assignmentOperator = "";

		int EqualsOpIndex = _g1228._g1236(line, '=');
		if (EqualsOpIndex == -1)
		{
			return false;
		}

		string PossibleDotEvidence;
		PossibleDotEvidence = _g844._g879(line, identifierIndex + identifier.Length, _g843.None);
		// The length of the _g844._g879 result beyond the identifier is subtracted from
		// identifierIndex, and the text before that point must be blank.
		if (line.Substring(0, identifierIndex - (PossibleDotEvidence.Length - identifier.Length)).Trim().Length == 0)
		{

			string VBType;

			int CloseParenIndex = _g844.Copyright_LorriVik_g850(line, identifierIndex, identifier, out VBType);
			if (CloseParenIndex == -1)
			{
				return false;
			}

			int OpenParenIndex = _g123._g128(line, CloseParenIndex, _g122.Round);
			if (OpenParenIndex > -1)
			{
				string DelegateAssignmentRightSide = line.Substring(OpenParenIndex + 1).TrimStart();
				// '=' is tested first because the compound forms do not start with '='. The first
				// match sets the operator, and its first occurrence after that point marks where
				// the right side begins.
				if (_g1228.Copyright_LorriVik_g1230(DelegateAssignmentRightSide, '='))
				{
					assignmentOperator = "=";
				}
				else if (_g1228._g1232(DelegateAssignmentRightSide, "+="))
				{
					assignmentOperator = "+=";
				}
				else if (_g1228._g1232(DelegateAssignmentRightSide, "-="))
				{
					assignmentOperator = "-=";
				}
				else if (_g1228._g1232(DelegateAssignmentRightSide, "*="))
				{
					assignmentOperator = "*=";
				}
				else if (_g1228._g1232(DelegateAssignmentRightSide, "/="))
				{
					assignmentOperator = "/=";
				}
				if (assignmentOperator.Length > 0)
				{
					int AssignmentIndex = _g1228._g1234(line, assignmentOperator, OpenParenIndex + 1);
					rightSide = line.Substring(AssignmentIndex + assignmentOperator.Length).Trim();
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Scans from startIndex for the end of an expression using StatementBoundaryChars. Positions
	/// where _g1238._g1281 is true are skipped. Round and square groups are jumped over whole. If
	/// no boundary is found, or a group is unmatched, foundEnd stays false and endIndex -1.
	/// </summary>
	internal static void _g1688(string line, int startIndex, out bool foundEnd, out bool followedByKeyword, out int endIndex)
	{

		followedByKeyword = false;
		foundEnd = false;
		endIndex = -1;

		int LocalIndex = startIndex - 1;
		int SearchIndex = LocalIndex;
		// IndexOfAny returns -1 when no boundary is left, which fails the "> SearchIndex" test and
		// ends the loop.
		while (line.Length > SearchIndex + 1 && (LocalIndex = line.IndexOfAny(StatementBoundaryChars, SearchIndex + 1)) > SearchIndex)
		{

			if (_g1238._g1281(line, LocalIndex))
			{
				SearchIndex = LocalIndex;

			}
			else
			{

				char PossibleOpenCharacter = line[LocalIndex];
				switch (PossibleOpenCharacter)
				{
					case '(':
					case '[':
						switch (PossibleOpenCharacter)
						{
							case '(':
								LocalIndex = _g123._g128(line, LocalIndex, _g122.Round);
								if (LocalIndex == -1)
								{
									return;
								}
								if (_g1238.Copyright_LorriVik_g1250(line.Substring(LocalIndex + 1).Trim(), _g2057.Copyright_LorriVik_g2165))
								{
									followedByKeyword = true;
								}
								break;
							case '[':
								LocalIndex = _g123._g128(line, LocalIndex, _g122.Square);
								if (LocalIndex == -1)
								{
									return;
								}
								break;
						}
						// A group that closes on the last character ends the statement at that
						// closer. Otherwise the scan resumes after it. For "a(b), c" from 0, the
						// group 1..3 is skipped and the ',' at 4 gives endIndex 3.
						if (LocalIndex == line.Length - 1)
						{
							// we're done
							foundEnd = true;
							endIndex = LocalIndex;
							return;

						}
						else
						{

							SearchIndex = LocalIndex;

						}
						break;
					default:
						// we found the end of the statement
						foundEnd = true;
						// Any other boundary character, including '{', ends the statement one
						// position before it.
						endIndex = LocalIndex - 1;
						return;
				}
			}
		}
	}

	/// <summary>
	/// Turns a MsgBox style expression into a MessageBox argument list in the order buttons, icons,
	/// default button, options. Parts of the same group are joined with " + ". For example,
	/// "vbYesNo + vbQuestion" gives "MessageBoxButtons.YesNo, MessageBoxIcon.Question".
	/// </summary>
	internal static string _g1689(string style)
	{

		string RetButtons = "";

		string RetIcons = "";

		string RetDefBtn = "";

		string RetOther = "";

		// '|' and '+' are both accepted as separators by turning every '|' into '+' before
		// splitting.
		_g1238._g1267(ref style, "|", "+", true);

		string[] PieceByPlus = _g1238._g1272(style, '+', false);

		for (int PieceByPlusIndex = 0, MsgBoxVBTranslateLoopTo = PieceByPlus.Length - 1; PieceByPlusIndex <= MsgBoxVBTranslateLoopTo; PieceByPlusIndex++)
		{

			int LastDotIndex = _g1228._g1237(PieceByPlus[PieceByPlusIndex], '.');

			string PieceByPlusItem;
			if (LastDotIndex == -1)
			{
				PieceByPlusItem = PieceByPlus[PieceByPlusIndex].Trim();
			}
			else
			{
				// Only the text after the last '.' is matched, and it is upper-cased, so "X.YesNo"
				// and "vbyesno" both reach the "YESNO"/"VBYESNO" cases.
				PieceByPlusItem = PieceByPlus[PieceByPlusIndex].Substring(LastDotIndex + 1).Trim();
			}

			switch (PieceByPlusItem.ToUpper())
			{
				case "ABORTRETRYIGNORE":
				case "VBABORTRETRYIGNORE":

					RetButtons = RetButtons + "MessageBoxButtons.AbortRetryIgnore + ";
					break;

				case "OKONLY":
				case "VBOKONLY":

					RetButtons = RetButtons + "MessageBoxButtons.OK + ";
					break;

				case "OKCANCEL":
				case "VBOKCANCEL":

					RetButtons = RetButtons + "MessageBoxButtons.OKCancel + ";
					break;

				case "YESNO":
				case "VBYESNO":

					RetButtons = RetButtons + "MessageBoxButtons.YesNo + ";
					break;

				case "YESNOCANCEL":
				case "VBYESNOCANCEL":

					RetButtons = RetButtons + "MessageBoxButtons.YesNoCancel + ";
					break;

				case "RETRYCANCEL":
				case "VBRETRYCANCEL":

					RetButtons = RetButtons + "MessageBoxButtons.RetryCancel + ";
					break;

				case "CRITICAL":
				case "VBCRITICAL":

					RetIcons += "MessageBoxIcon.Error + ";
					break;

				case "QUESTION":
				case "VBQUESTION":

					RetIcons += "MessageBoxIcon.Question + ";
					break;

				case "EXCLAMATION":
				case "VBEXCLAMATION":

					RetIcons += "MessageBoxIcon.Exclamation + ";
					break;

				case "INFORMATION":
				case "VBINFORMATION":

					RetIcons += "MessageBoxIcon.Information + ";
					break;

				case "DEFAULTBUTTON1":
				case "VBDEFAULTBUTTON1":

					RetDefBtn += "MessageBoxDefaultButton.Button1 + ";
					break;

				case "DEFAULTBUTTON2":
				case "VBDEFAULTBUTTON2":

					RetDefBtn += "MessageBoxDefaultButton.Button2 + ";
					break;

				case "DEFAULTBUTTON3":
				case "VBDEFAULTBUTTON3":

					RetDefBtn += "MessageBoxDefaultButton.Button3 + ";
					break;

				case "MSGBOXRTLREADING":
				case "VBMSGBOXRTLREADING":

					RetOther += "MessageBoxOptions.RtlReading + ";
					break;

				case "MSGBOXRIGHT":
				case "VBMSGBOXRIGHT":

					RetOther += "MessageBoxOptions.RightAlign + ";
					break;

				default:
					// One unrecognised part makes the whole method return "" rather than a partial
					// list.
					return "";

			}

		}

		// TrimEnd(' ', '+') removes the trailing " + " left by the appends. With no button part,
		// OK is used so that later positional arguments still line up.
		string RetVal = RetButtons.TrimEnd(' ', '+');


		if (RetVal.Length == 0)
		{
			RetVal = "MessageBoxButtons.OK";
		}



		if (RetIcons.Length > 0)
		{
			RetVal += ", " + RetIcons.TrimEnd(' ', '+');
		}

		if (RetDefBtn.Length > 0)
		{
			if (RetIcons.Length == 0)
			{
				// A default button without an icon needs a placeholder in the icon slot. For
				// example, "vbDefaultButton2" alone gives "MessageBoxButtons.OK,
				// MessageBoxIcon.None, MessageBoxDefaultButton.Button2".
				RetVal += ", MessageBoxIcon.None";
			}

			RetVal += ", " + RetDefBtn.TrimEnd(' ', '+');
		}

		if (RetOther.Length > 0)
		{


			RetVal += ", " + RetOther.TrimEnd(' ', '+');

		}

		return RetVal;

	}

	/// <summary>
	/// Decides, from its surroundings, how the '=' at equalsIndex is treated. The tests run in a
	/// fixed order and the first decisive one returns. The fallback compares equalsIndex with
	/// statementEndIndex.
	/// </summary>
	internal static bool Copyright_LorriVik_g1690(string line, int equalsIndex, int statementEndIndex)
	{

		// If it's a compiler directive then don't handle
		if (_g1228.Copyright_LorriVik_g1230(line.TrimStart(), '#'))
		{
			return true;
		}

		// Don't convert a lessthan greaterthan pair
		if (equalsIndex + 1 < line.Length)
		{
			if (line[equalsIndex + 1] == '>')
			{
				return false;
			}
			if (line[equalsIndex + 1] == '=')
			{
				return false;
			}
			if (line[equalsIndex + 1] == '<')
			{
				return false;
			}
		}


		if (equalsIndex - 1 > -1)
		{
			char OneBeforeEqualsChar = line[equalsIndex - 1];
			switch (OneBeforeEqualsChar)
			{
				case '!':
				case '<':
				case '>':
				case '+':
				case '-':
				case '*':
				case '/':
				case '^':
				case '%':
				case ':':
					return false;
			}
			// The '=' is the middle of the quoted character "'='" when that three-character text
			// starts one position before it.
			if (equalsIndex - 1 == _g1228._g1234(line, "'='", equalsIndex - 1))
			{
				return false;


			}
		}

		string TagName;
		int IfParenNowCloseIndex;
		// For lines containing the _g2150 or _g2058 keywords, an '=' followed by "Group", or one
		// whose left-hand word follows a ',' or "Let", "By", "Select" or "Into", returns false.
		if (_g1238.Copyright_LorriVik_g1275(line, _g2057.Copyright_LorriVik_g2150, 0) > -1 || (_g1238.Copyright_LorriVik_g1275(line, _g2057._g2058, 0) > -1))
		{
			if (_g446.Copyright_LorriVik_g455(line.Substring(equalsIndex + 1)) == "Group")
			{
				return false;
			}
			TagName = _g446._g452(line.Substring(0, equalsIndex));
			if (TagName.Length > 0)
			{
				int IfParenOpenIndex = _g1228.Copyright_LorriVik_g1235(line, TagName, equalsIndex);
				if (IfParenOpenIndex > -1)
				{
					if (_g1228._g1231(line.Substring(0, IfParenOpenIndex).TrimEnd(), ','))
					{
						return false;
					}
					//  if the token before is then punt
					string PrecededByIf;
					PrecededByIf = _g446._g452(line.Substring(0, IfParenOpenIndex));
					// Possible "Let", "By", "Select" and "Into" keywords must be taken care
					if (_g1238._g1249(PrecededByIf, "Let") || _g1238._g1249(PrecededByIf, "By") || _g1238._g1249(PrecededByIf, "Select") || _g1238._g1249(PrecededByIf, "Into"))
					{
						return false;
					}
				}
			}
		}

		string AttributeName;
		int CurlyNameOpenIndex;
		char StartAttributeChar;
		// Inside a curly group, a left-hand name that starts with '.' and follows '{', ',' or
		// "Key" returns false.
		if (_g123._g131(line, equalsIndex, _g122.Curly) == true)
		{
			AttributeName = _g446._g452(line.Substring(0, equalsIndex));
			if (AttributeName.Length > 0 && AttributeName[0] == '.')
			{
				CurlyNameOpenIndex = _g1228.Copyright_LorriVik_g1235(line, AttributeName, equalsIndex);
				if (CurlyNameOpenIndex > 0)
				{
					StartAttributeChar = _g1238.Copyright_LorriVik_g1290(line, CurlyNameOpenIndex - 1);
					if (StartAttributeChar == '{' || StartAttributeChar == ',')
					{
						return false;
					}
					else if (_g1238._g1251(line.Substring(0, CurlyNameOpenIndex).TrimEnd(), "Key"))
					{
						return false;
					}
				}
			}

		}

		string StatementFromColon;
		int FuncColonDefStart;
		StatementFromColon = _g446._g452(line.Substring(0, equalsIndex));
		if (StatementFromColon.Length > 0)
		{
			FuncColonDefStart = _g1228.Copyright_LorriVik_g1235(line, StatementFromColon, equalsIndex);
			// A left-hand name that comes right after "=>" returns false.
			if (_g1228._g1233(line.Substring(0, FuncColonDefStart).TrimEnd(), "=>"))
			{
				return false;
			}
		}

		if (_g123._g131(line, equalsIndex, _g122.Round))
		{

			// For '=' inside round brackets, lines passing the _g2148 or _g2231 test remove the
			// first bracket pair and recheck the position. All other bracketed cases return true.
			if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2148) || _g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2231))
			{

				int OpenParenIndex;
				OpenParenIndex = _g1228._g1236(line, '(');
				int CloseParenIndex;
				CloseParenIndex = _g123._g128(line, OpenParenIndex, _g122.Round);

				string ParenWordOnly;
				// The ')' is removed before the '(' so the earlier index stays valid. equalsIndex
				// - 1 then accounts for the removed '(' ahead of the '='.
				ParenWordOnly = line.Remove(CloseParenIndex, 1);
				ParenWordOnly = ParenWordOnly.Remove(OpenParenIndex, 1);

				int TestCaseIndex;
				TestCaseIndex = equalsIndex - 1;
				if (_g123._g131(ParenWordOnly, TestCaseIndex, _g122.Round) == false)
				{

					return false;

				}

			}
			else
			{

				return true;

			}

		}

		// Lines starting with "_g2209 " return true, and so does an '=' that is not at
		// statementEndIndex.
		if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(), _g2057._g2209 + " "))
		{
			return true;
		}

		if (equalsIndex != statementEndIndex)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Searches for "_g2245._g2177", then "_g2223._g2177", then "MyClass._g2177", and stops at the
	/// first found. Each output holds its search result only if its search ran; later ones stay -1.
	/// Returns whether any was found.
	/// </summary>
	internal static bool _g1691(string line, out int firstIndex, out int secondIndex, out int thirdIndex)
	{
		firstIndex = -1;
		secondIndex = -1;
		thirdIndex = -1;

		if ((firstIndex = _g1238.Copyright_LorriVik_g1275(line, _g2057.Copyright_LorriVik_g2245 + "." + _g2057._g2177, 0)) <= -1)
		{
			if ((secondIndex = _g1238.Copyright_LorriVik_g1275(line, _g2057._g2223 + "." + _g2057._g2177, 0)) <= -1)
			{
				return (thirdIndex = _g1238.Copyright_LorriVik_g1275(line, "MyClass." + _g2057._g2177, 0)) > -1;
			}
		}

		return true;

	}

	/// <summary>
	/// Convenience overload that discards the three positions.
	/// </summary>
	internal static bool _g1691(string line)
	{
		int Index1;
		int Index2;
		int Index3;
		return _g1691(line, out Index1, out Index2, out Index3);
	}

	/// <summary>
	/// Classifies an argument passed by reference and decides whether it needs a temporary. The
	/// flags come from literal tests, identifier and member lookups, and the shape of a trailing
	/// call. Any qualifying flag requests a temporary, except in DoWhileBlock or SwitchBlock, where
	/// a warning is logged through _g521._g542 instead. isPropertyOrIndexer is set only when a
	/// temporary is requested.
	/// </summary>
	internal static void _g1692(string line, string argument, out bool isMethodCall, out bool needsTemporary, out bool isPropertyOrIndexer, out bool isSpecialReference, out _g842 enclosingBlock, bool checkEnclosingBlock)
	{

		isMethodCall = false;
		needsTemporary = false;
		isPropertyOrIndexer = false;
		isSpecialReference = false;
		bool IsLiteral = false;
		bool IsProperty = false;
		bool IsVariable = false;
		bool IsConstantDeref = false;
		bool IsItemAccessor = false;
		bool IsPropOrFieldOrMethodOfDeref = false;
		bool IsStaticDeref = false;

		enclosingBlock = _g844._g892(line, checkEnclosingBlock);

		bool LiteralTest;
		// Text rejected by _g1328._g1352 can still count as a literal through _g844._g877.
		if (_g1328._g1352(argument) == false)
		{
			// literals should not be passed in as ref args
			LiteralTest = _g844._g877(argument);
		}
		else
		{
			LiteralTest = true;
		}
		IsLiteral = LiteralTest;

		if (IsLiteral == false)
		{
			if (_g446.Copyright_LorriVik_g450(argument))
			{
				// For a single identifier, _g2322._g808 and _g2322._g796 mark a constant, and
				// _g2223 or _g2083 on its own marks a dereference. Unknown identifiers go to
				// _g1888._g1904, which also reports whether it is a property.
				if (_g2322._g808(argument))
				{
					if (_g2322._g796(argument))
					{
						IsConstantDeref = true;
					}
					else if (argument == _g2057._g2223 || argument == _g2057._g2083)
					{
						IsPropOrFieldOrMethodOfDeref = true;
					}
				}
				else
				{
					isMethodCall = _g1888._g1904(argument, out IsProperty);
				}
			}
			else if (_g1238.Copyright_LorriVik_g1250(argument, _g2057._g2247, false, true))
			{
				IsStaticDeref = true;
			}
			else if (_g1238.Copyright_LorriVik_g1250(argument, _g2057._g2077))
			{
				isSpecialReference = true;
			}
			// ends in ')'
			else if (argument.Length > 0 && argument[argument.Length - 1] == ')')
			{
				int ClosingParenIndex;
				ClosingParenIndex = _g123._g129(argument, argument.Length - 1, _g122.Round);
				if (ClosingParenIndex > -1)
				{
					if (ClosingParenIndex == 0) // new object initializer
					{
						// needsTemporary is set here directly, so it stays true whatever the
						// enclosing block is.
						needsTemporary = true;
					}
					else
					{
						string MethodDenominator;
						MethodDenominator = argument.Substring(0, ClosingParenIndex);
						// Calls ending in ".ToString", or containing "Convert.To", "CType" or
						// "DirectCast", are treated as variables and so qualify for a temporary.
						if (_g1228._g1233(MethodDenominator, ".ToString"))
						{
							IsVariable = true;
						}
						else if (_g1228._g1234(MethodDenominator, "Convert.To") > -1 || _g1228._g1234(MethodDenominator, "CType") > -1 || _g1228._g1234(MethodDenominator, "DirectCast") > -1)
						{
							IsVariable = true;
						}
						else if (_g1228._g1233(MethodDenominator, ".Item"))
						{
							IsItemAccessor = true;
						}
						else
						{
							bool IsResolved;
							bool FoundMember = _g2322._g119(argument, out IsResolved, out IsVariable, out isMethodCall, out IsProperty, out IsItemAccessor);
							if (!FoundMember && _g1228._g1236(argument, '.') > -1)
							{
								FoundMember = Copyright_LorriVik_g230._g232._g119(argument, out IsResolved, out IsVariable, out isMethodCall, out IsProperty, out IsItemAccessor);
								if (!FoundMember)
								{
									FoundMember = Copyright_LorriVik_g230._g233._g119(argument, out IsResolved, out IsVariable, out isMethodCall, out IsProperty, out IsItemAccessor);
								}
							}
						}
					}
				}
			}
		} // IsLiteral test


		if (IsLiteral || isMethodCall || IsVariable || IsConstantDeref || IsItemAccessor || IsPropOrFieldOrMethodOfDeref || isSpecialReference || IsStaticDeref)
		{

			if (enclosingBlock == _g842.DoWhileBlock || enclosingBlock == _g842.SwitchBlock)
			{

				if (IsProperty)
				{
					_g521._g542(Copyright_LorriVik_g515.Warning, "In VB, the following line changed the value of the property " + argument + " as a side effect. It will need to be recoded since " + _g1888._g1894 + " does not allow passing properties as 'ref' arguments:");
				}
				else if (IsItemAccessor == true)
				{
					_g521._g542(Copyright_LorriVik_g515.Warning, "In VB, the following line changed the value of the indexed element " + argument + " as a side effect. It will need to be recoded since " + _g1888._g1894 + " does not allow passing indexed elements as 'ref' arguments:");
				}
				else
				{
					_g521._g542(Copyright_LorriVik_g520.PassingConstantFunctionCallOrPropertyCallAsRefArg);
				}

			}
			else
			{

				needsTemporary = true;

			}

			if (needsTemporary)
			{
				// Reports whether the temporary stands in for a property or an indexed element.
				isPropertyOrIndexer = IsProperty || IsItemAccessor;
			}

		}

	}

	/// <summary>
	/// Returns the closing ')' of the group at openParenIndex, following any groups that come
	/// directly after it. For "f(a)(b)(c)" from 1, the result moves from 3 to 6 to 9. Returns -1
	/// when openParenIndex is -1.
	/// </summary>
	internal static int _g1693(string line, int openParenIndex)
	{
		// jump to last closing paren
		if (openParenIndex == -1)
		{
			return -1;
		}

		int Result;
		Result = _g123._g128(line, openParenIndex, _g122.Round);

		bool MultiCall;
		MultiCall = true;
		while (MultiCall)
		{
			if (line.Length > Result + 1)
			{
				if (line[Result + 1] == '(')
				{
					// find closing paren
					Result = _g123._g128(line, Result + 1, _g122.Round);
				}
				else
				{
					// not another parenthesis, end
					MultiCall = false;
				}
			}
			else
			{
				// end of string
				MultiCall = false;
			}
		}

		return Result;
	}

	internal static bool _g1694(char character)
	{
		switch (character)
		{
			case '!':
			case '#':
			case '$':
			case '%':
			case '&':
			case '@':

				return true;

			default:
				return false;

		}
	}

	/// <summary>
	/// Maps a trailing type character to a VB type name, for example "count%" to "Integer". Empty
	/// text or any other last character gives false and "".
	/// </summary>
	internal static bool Copyright_LorriVik_g1695(string identifier, out string typeName)
	{
		if (identifier.Length == 0)
		{
			typeName = "";
			return false;
		}
		switch (identifier[identifier.Length - 1])
		{
			case '$':

				typeName = "String";
				return true;

			case '%':

				typeName = "Integer";
				return true;

			case '&':

				typeName = "Long";
				return true;
			case '#':

				typeName = "Double";
				return true;
			case '!':

				typeName = "Single";
				return true;

			case '@':

				typeName = "Decimal";
				return true;

			default:

				typeName = "";
				return false;
		}
	}

	/// <summary>
	/// Splits a declaration on spaces. The first token is the name. A single token gets the type
	/// _g1238._g1257(_g2057._g2184); otherwise the third token is the type and the second is
	/// skipped. Exactly two tokens raise IndexOutOfRangeException.
	/// </summary>
	internal static void _g1696(string declaration, out string name, out string typeName)
	{

		string[] PieceByInherits = _g1238._g1272(declaration, ' ', false);

		name = PieceByInherits[0].Trim();
		if (PieceByInherits.Length == 1)
		{
			typeName = _g1238._g1257(_g2057._g2184);
		}
		else
		{
			typeName = PieceByInherits[2].Trim();
		}
	}

	internal static string _g1697(_g1599 applicationKind)
	{

		// Any kind other than the two listed gets the general ApplicationBase class.
		switch (applicationKind)
		{
			case _g1599.WindowsFormBase:
				return "Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase";

			case _g1599.ConsoleBase:
				return "Microsoft.VisualBasic.ApplicationServices.ConsoleApplicationBase";

			default:
				return "Microsoft.VisualBasic.ApplicationServices.ApplicationBase";
		}
	}

	internal static string _g1698(string line)
	{

		// remove header from line
		return line.Trim().Substring(_g2057.Copyright_LorriVik_g2175.Length).Trim();

	}

	internal static string _g1699(string senderType, int elementIndex, string eventName, string fallbackText)
	{

		string ParameterTypeName;

		ParameterTypeName = Copyright_LorriVik_g1450.Copyright_LorriVik_g90(senderType, elementIndex, eventName);
		if (ParameterTypeName.Length > 0)
		{
			return ParameterTypeName;
		}

		if (senderType.Length > 0)
		{
			ParameterTypeName = Copyright_LorriVik_g230._g232.Copyright_LorriVik_g90(senderType, eventName);
			if (ParameterTypeName.Length > 0)
			{
				return ParameterTypeName;
			}
			ParameterTypeName = Copyright_LorriVik_g230._g233.Copyright_LorriVik_g90(senderType, eventName);
			if (ParameterTypeName.Length > 0)
			{
				return ParameterTypeName;
			}
		}

		ParameterTypeName = Copyright_LorriVik_g1450.Copyright_LorriVik_g1460(fallbackText);
		if (ParameterTypeName.Length > 0)
		{
			return ParameterTypeName;
		}
		return DefaultEventHandlerType;
	}

	/// <summary>
	/// Works out the handler delegate type for an event. A dotted eventReference is tried first
	/// through _g1699. Otherwise the name before the last _g2133 keyword in the line is used, with
	/// "EventHandler" and any directly following "(Of ...)" group appended, for example
	/// "ChangedEventHandler(Of T)". Returns DefaultEventHandlerType when nothing is found.
	/// </summary>
	internal static string Copyright_LorriVik_g1700(bool isCommaSeparated, string line, string fallbackText, string eventReference)
	{

		int AfterObjectDot;
		string EventSender;
		string EventMemberName;
		string SenderType;
		string SenderEventType;
		string SenderEtc;
		string Result;
		if (eventReference.Length > 0)
		{
			AfterObjectDot = _g1228._g1237(eventReference, '.');
			if (AfterObjectDot > -1)
			{
				EventMemberName = "";
				SenderEtc = eventReference.Substring(AfterObjectDot + 1).Trim();
				EventSender = eventReference.Substring(0, AfterObjectDot);
				// A sender equal to _g2223 or _g2083 gets an empty type, so _g1699 skips the
				// sender-type providers. Other senders are resolved by _g903._g118, which also
				// yields the member passed to _g404._g414 as the element index.
				if (EventSender == _g2057._g2223 || EventSender == _g2057._g2083)
				{
					SenderType = "";
				}
				else
				{
					_g903._g118(EventSender, true, out SenderType, out EventMemberName, out SenderEventType);
				}
				Result = _g1699(SenderType, _g404._g414(EventMemberName), SenderEtc, fallbackText);
				// _g1699 returns the default when its chain finds nothing, so only a different
				// value is accepted here. Otherwise the line is searched.
				if (DefaultEventHandlerType != Result)
				{
					return Result;
				}
			}
		}
		int EventNameOffset;
		if (isCommaSeparated)
		{
			// The comma-separated form needs a space after the keyword. Both forms search backward
			// from the last character, so the last occurrence is used.
			EventNameOffset = _g1238._g1273(line, _g2057._g2133 + " ", line.Length - 1, true, false);
		}
		else
		{
			EventNameOffset = _g1238._g1273(line, _g2057._g2133, line.Length - 1, true, false);
		}
		if (EventNameOffset == -1)
		{
			return DefaultEventHandlerType;
		}
		string DelegateName = "";
		string ParamOfExpr = "";
		if (isCommaSeparated)
		{
			int EventNameBeg;
			EventNameBeg = _g1228._g1237(line, ',', EventNameOffset);
			// The delegate name is the text between the nearest ',' before the keyword and the
			// keyword itself. A comma at index 0, or no comma, leaves the name empty and gives the
			// default.
			if (EventNameBeg > 0)
			{
				DelegateName = line.Substring(EventNameBeg + 1, EventNameOffset - EventNameBeg - 1).Trim();
			}
		}
		else
		{
			int EventOpenParen;
			EventOpenParen = _g1228.Copyright_LorriVik_g1235(line, " ", EventNameOffset);
			if (EventOpenParen > 0)
			{
				if (_g1228._g1232(line.Substring(EventNameOffset + _g2057._g2133.Length).TrimStart(), "(Of "))
				{
					int ParameterOpenBracket = _g1228._g1234(line, "(Of ", EventNameOffset);
					int ParameterEnclose;
					ParameterEnclose = _g123._g128(line, ParameterOpenBracket, _g122.Round);
					if (ParameterEnclose > -1)
					{
						ParamOfExpr = line.Substring(ParameterOpenBracket, 1 + ParameterEnclose - ParameterOpenBracket);
					}
				}
				DelegateName = line.Substring(EventOpenParen + 1, EventNameOffset - EventOpenParen - 1).Trim();
			}
		}
		if (DelegateName.Length == 0)
		{
			return DefaultEventHandlerType;
		}

		return DelegateName + "EventHandler" + ParamOfExpr;
	}

	internal static bool _g1701(string typeName, string element)
	{

		// For an array, the type name passed to _g1888._g81 is the element text before its first
		// angle group, the same reduction IsFloatingOrDateType makes; otherwise typeName is passed
		// unchanged.
		if (element.Length > 0 && _g903._g921(typeName))
		{
			string TypePortionOnly;
			TypePortionOnly = _g123._g124(element, 0, _g122.Angle).Trim();
			return _g1888._g81(TypePortionOnly);
		}
		else
		{
			return _g1888._g81(typeName);
		}
	}

	/// <summary>
	/// Checks the character right after the five letters of "Await" at awaitIndex. True when it is
	/// '(' and the bracket content starts with "new " after whitespace, or when _g446._g447 accepts
	/// it. An "Await" at the end of the line is false.
	/// </summary>
	internal static bool _g1702(string line, int awaitIndex)
	{
		int PosAfterAwait = awaitIndex + "Await".Length;
		if (PosAfterAwait < line.Length)
		{
			char CharAfterAwait = _g1238._g1288(line, PosAfterAwait);
			if (CharAfterAwait == '(')
			{
				int FirstOpenParenIndex = _g1228._g1236(line, '(', PosAfterAwait);
				if (FirstOpenParenIndex + 1 < line.Length && _g1228._g1232(line.Substring(FirstOpenParenIndex + 1).TrimStart(), "new "))
				{
					// if "Await" is followed by a parenthesis that has a "new"
					return true;
				}
			}
			// if "Await" is followed by a character that is the start of a word
			else if (_g446._g447(CharAfterAwait))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Angle-bracket counterpart of _g1693. It returns the last '&gt;' of consecutive "&lt;...&gt;"
	/// blocks, so "&lt;A&gt;&lt;B&gt; Sub" from 0 gives 5. It returns -1 if any block is unmatched
	/// or openAngleIndex is -1. _g1659 uses this to strip leading attributes.
	/// </summary>
	internal static int _g1703(string line, int openAngleIndex)
	{
		if (openAngleIndex == -1)
		{
			return -1;
		}

		int Result;
		Result = _g123._g127(line, openAngleIndex);

		bool MultiCall;
		MultiCall = true;
		while (MultiCall)
		{
			if (Result == -1)
			{
				return -1;
			}
			if (line.Length > Result + 1)
			{
				if (_g1238._g1288(line, Result + 1) == '<')
				{
					int TempGreatThanIndex;
					TempGreatThanIndex = _g1228._g1236(line, '<', Result + 1);
					Result = _g123._g127(line, TempGreatThanIndex);
				}
				else
				{
					MultiCall = false;
				}
			}
			else
			{
				// end of string
				MultiCall = false;
			}
		}

		return Result;
	}



	/// <summary>
	/// Convenience overload that discards the assignment index, right side and gap flag.
	/// </summary>
	internal static bool _g1704(List<string> lines, int lineIndex, string prefix)
	{
		int OutIndex;
		string OutRHS;
		bool LineAltersSignature;
		return _g1704(lines, lineIndex, prefix, out OutIndex, out OutRHS, out LineAltersSignature);
	}

	internal static bool _g1704(List<string> lines, int lineIndex, string prefix, out int assignmentLineIndex, out string rightSide, out bool hasLinesBetween)
	{

		int StatementAfterIndex;
		StatementAfterIndex = _g844._g869(lines, lineIndex + 1);
		if (StatementAfterIndex > -1)
		{
			string NameInitializeTrimmed = lines[StatementAfterIndex].Trim();
			if (_g1228._g1232(NameInitializeTrimmed, prefix))
			{
				// is next line the Name initialize??
				int NameLength = prefix.Length;
				char PossibleAssignment = _g1238._g1288(NameInitializeTrimmed, NameLength);
				// The character at position prefix.Length must be '='. With prefix "Name",
				// "Name=Foo" passes and gives "Foo", while "Name = Foo" has a space at 4 and
				// fails.
				if (PossibleAssignment == '=')
				{
					int NameEqualsRHSIndex = _g1228._g1236(NameInitializeTrimmed, '=', NameLength);
					string NameEqualsRHS = NameInitializeTrimmed.Substring(NameEqualsRHSIndex + 1);
					string RetainNameInitializationCommentsAtEnd;
					_g844._g866(ref NameEqualsRHS, out RetainNameInitializationCommentsAtEnd);
					// A right side that still contains prefix, as in "Name=Name & x", is rejected.
					if (_g1238.Copyright_LorriVik_g1275(NameEqualsRHS, prefix, 0) == -1)
					{
						assignmentLineIndex = StatementAfterIndex;
						rightSide = NameEqualsRHS.Trim();
						hasLinesBetween = _g844.Copyright_LorriVik_g870(lines, lineIndex + 1) < StatementAfterIndex;
						return true;
					}
				}
			}
		}

		assignmentLineIndex = -1;
		rightSide = "";
		hasLinesBetween = false;
		return false;

	}

	/// <summary>
	/// Boundaries for _g1688's IndexOfAny scan. '(' and '[' open groups that are jumped over whole;
	/// every other member, including '{', ends the statement.
	/// </summary>
	private static readonly char[] StatementBoundaryChars = new char[] { '[', '(', '{', ']', ')', '}', '&', '|', '^', ',', ':' };


}
