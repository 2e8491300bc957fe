/*
 * Rewrites single lines of VB-style source text into C# forms. It adds "!= 0" or "== 0" to
 * operands of && and ||, turns "Type.op_X(...)" calls into operator expressions, prepares With and
 * Select Case blocks, wraps values in casts or Convert calls, turns lambda headers into "(params)
 * =>" form, and swaps member names for mapped ones. Each method takes the line by ref and edits it
 * in place. Several also move the caller's startPos/endPos past inserted text so they keep
 * pointing at the same variable. Shared state lives in the GlobalVars member table, the temp-name
 * sequence from SharedHelpers.NextTempVarName and the caller's Select stack.
 */
using System.Collections.Generic;
using System.Text;
using LorriVik;

internal static partial class LineRewriter
{
	/// <summary>
	/// With Option Strict off, treats the variable at [startPos, endPos) as a truth value when it
	/// is an operand of &amp;&amp; or ||. endPos is the index just past the name. Example: in "(a
	/// &amp;&amp; b)", b has startPos 6 and endPos 7. The next non-blank character is ')' and the
	/// text before is "(a &amp;&amp;", so " != 0" is inserted at 7, giving "(a &amp;&amp; b != 0)".
	/// </summary>
	internal static void _g1654 (ref string line, string varName, ref int startPos, ref int endPos)
	{
		if (LineConversion.IsOptionStrictOn)
		{
			return;
		}

		// line[endPos] is read below, so a variable that ends the line is left alone.
		if (endPos < line.Length)
		{
			StringFunctions.ReplaceWord (ref line, varName + "!=", varName + " !=", false);

			//NOTE: this logic assumes the assignment has been spaced properly in some regards (or that it will be)...
			GlobalMembers.AddSpacesAroundAssignment (ref line, varName);

			// A dot right after the name means a member access or call, not a bare operand, so no
			// comparison is added.
			if (line[endPos] == '.')
			{
				//if method invocation, then an if contained statement does not need parenthesis
				//just leave it how it is
				return;
			}

			//if assigned value was conditional for an if statement,
			//then needs to be correctly identified since extraneous code was added
			if (startPos > 0)
			{
				if (StringFunctions.NextNonWhitespaceChar (line, endPos) == ')')
				{
					// The &&/|| test comes first, but it cannot match a prefix ending in "~", so
					// tilde operands fall through to the next branch.
					if (Extensions.EndsWithOrdinal (line.Substring (0, startPos).TrimEnd (new char[0]), "&&") || Extensions.EndsWithOrdinal (line.Substring (0, startPos).TrimEnd (new char[0]), "||"))
					{
						line = line.Insert (endPos, " != 0");
						return;
					}
					else if (Extensions.EndsWithOrdinal (line.Substring (0, startPos).TrimEnd (new char[0]), " && ~") || Extensions.EndsWithOrdinal (line.Substring (0, startPos).TrimEnd (new char[0]), " || ~"))
					{
						// A bitwise-not operand becomes a zero test. Example: "(a && ~b)" with b
						// at 7 becomes "(a && ~b == 0)", then the '~' at 6 is removed, giving "(a
						// && b == 0)" with startPos 6 and endPos 7.
						line = line.Insert (endPos, " == 0");

						// Searches backwards from the character before the variable, so it finds
						// the '~' that the prefix test just matched.
						int tildePos = line.LastIndexOf ('~', startPos - 1);
						line = line.Remove (tildePos, 1);
						startPos -= 1;
						endPos -= 1;

						// Handles the "~ b" spelling: after the '~' is removed, the following
						// blank now sits at tildePos and is removed too, with both positions
						// shifted again.
						if (line[tildePos] == ' ')
						{
							line = line.Remove (tildePos, 1);
							startPos -= 1;
							endPos -= 1;
						}
					}
				}
				else if (Extensions.EndsWith (line.Substring (0, startPos).TrimEnd (new char[0]), '('))
				{
					// Covers the variable as the left operand, as in "(b && c)", which becomes "(b
					// != 0 && c)".
					if (Extensions.StartsWithOrdinal (line.Substring (endPos).TrimStart (new char[0]), "&&") || Extensions.StartsWithOrdinal (line.Substring (endPos).TrimStart (new char[0]), "||"))
					{
						line = line.Insert (endPos, " != 0");
						return;
					}
				}
				else if (Extensions.EndsWithOrdinal (line.Substring (0, startPos).TrimEnd (new char[0]), "(~"))
				{
					// Same as the tilde case above, but with the variable opening the group, as in
					// "(~b || c)", which becomes "(b == 0 || c)".
					if (Extensions.StartsWithOrdinal (line.Substring (endPos).TrimStart (new char[0]), "&&") || Extensions.StartsWithOrdinal (line.Substring (endPos).TrimStart (new char[0]), "||"))
					{
						line = line.Insert (endPos, " == 0");

						int tildePos = line.LastIndexOf ('~', startPos - 1);
						line = line.Remove (tildePos, 1);
						startPos -= 1;
						endPos -= 1;

						if (line[tildePos] == ' ')
						{
							line = line.Remove (tildePos, 1);
							startPos -= 1;
							endPos -= 1;
						}
					}
				}
			}
		}
	}

	internal static void Copyright_LorriVik_g1655 (ref string line)
	{
		// An op_ call needs both a '(' and an underscore, so lines missing either are skipped
		// cheaply.
		if (line.IndexOf ('(') == -1 || line.IndexOf ('_') == -1)
		{
			return;
		}

		int opStartPos = -1;
		// Each pass resumes after the previous "op_" match. A `continue` inside the switch below
		// also moves on to the next match and leaves the current call unchanged.
		while (line.Length > opStartPos && (opStartPos = StringFunctions.IndexOfInCode (line, "op_", opStartPos + 1, true, false, false)) > -1)
		{
			int parenStartPos = line.IndexOf ('(', opStartPos);
			if (parenStartPos == -1)
			{
				//unable to adapt this possible bad invocation...
				return;
			}

			// The text between "op_" and the first '(' is the operator method name, such as
			// "op_Addition".
			string operatorMethodName = line.Substring (opStartPos, parenStartPos - opStartPos).Trim ();

			if (StringFunctions.EqualsIgnoreCase (operatorMethodName, "op_Explicit"))
			{
				// no support for op_Explicit
				StatusList.AddAStatusMessage(ConversionNote.OpExplicit);
				continue;
			}

			// opStartPos - 1 drops the dot, so preOpMethod is the qualifier in front of it, such
			// as "T" in "r = T.op_Addition(a, b)".
			string preOpMethod = IdentifierHelper.GetTrailingQualifiedIdentifier(line.Substring (0, opStartPos - 1));
			if (preOpMethod.Length == 0)
			{
				// Unqualified op_ names are left untouched.
				continue;
			}

			// "T.op_Implicit(x)" becomes "(T)(x)": only the qualified name is replaced by a cast,
			// and the argument parentheses stay.
			if (StringFunctions.EqualsIgnoreCase (operatorMethodName, "op_Implicit"))
			{
				string convertedType = CommonConverter.ConvertVbIdentifierExpressionIntoValidCsIdentifierExpression (preOpMethod);

				StringFunctions.ReplaceWord (ref line, preOpMethod + "." + operatorMethodName, "(" + convertedType + ")", true);

				continue;
			}

			string parameters = BracketHelper.GetBracketContents (line, parenStartPos, BracketType.Round);
			if (parameters.Trim ().Length == 0)
			{
				continue;
			}

			// Arguments are split only at top-level commas, so "f(a, b), c" gives two parts.
			string[] parts = StringFunctions.SplitOutsideBrackets (parameters, ',', false);

			string newOpCode = "";

			// Each case checks the operator's arity first. A mismatch skips this call, and an
			// unlisted name leaves newOpCode empty so nothing is rewritten.
			switch (operatorMethodName)
			{
				case "op_Addition":
					if (parts.Length != 2)
					{
						continue;
					}
					newOpCode = parts [0].Trim () + " + " + parts [1].Trim ();
					break;

				case "op_BitwiseAnd":
					if (parts.Length != 2)
					{
						continue;
					}
					newOpCode = parts [0].Trim () + " & " + parts [1].Trim ();
					break;

				case "op_BitwiseOr":
					if (parts.Length != 2)
					{
						continue;
					}
					newOpCode = parts [0].Trim () + " | " + parts [1].Trim ();
					break;

				case "op_Decrement":
					if (parts.Length != 1)
					{
						continue;
					}
					// Increment and decrement become plain "x - 1" / "x + 1" expressions with no
					// assignment.
					newOpCode = parts [0].Trim () + " - 1";
					break;

				case "op_Division":
					if (parts.Length != 2)
					{
						continue;
					}
					newOpCode = parts [0].Trim () + " / " + parts [1].Trim ();
					break;

				case "op_Equality":
					if (parts.Length != 2)
					{
						continue;
					}
					newOpCode = parts [0].Trim () + " == " + parts [1].Trim ();
					break;

				case "op_ExclusiveOr":
					if (parts.Length != 2)
					{
						continue;
					}
					newOpCode = parts [0].Trim () + " ^ " + parts [1].Trim ();
					break;

				case "op_False":
					if (parts.Length != 1)
					{
						continue;
					}
					newOpCode = parts [0].Trim () + " == false";
					break;

				case "op_GreaterThan":
					if (parts.Length != 2)
					{
						continue;
					}
					newOpCode = parts [0].Trim () + " > " + parts [1].Trim ();
					break;

				case "op_GreaterThanOrEqual":
					if (parts.Length != 2)
					{
						continue;
					}
					newOpCode = parts [0].Trim () + " >= " + parts [1].Trim ();
					break;

				case "op_Increment":
					if (parts.Length != 1)
					{
						continue;
					}
					newOpCode = parts [0].Trim () + " + 1";
					break;

				case "op_Inequality":
					if (parts.Length != 2)
					{
						continue;
					}
					newOpCode = parts [0].Trim () + " != " + parts [1].Trim ();
					break;

				case "op_LessThan":
					if (parts.Length != 2)
					{
						continue;
					}
					newOpCode = parts [0].Trim () + " < " + parts [1].Trim ();
					break;

				case "op_LessThanOrEqual":
					if (parts.Length != 2)
					{
						continue;
					}
					newOpCode = parts [0].Trim () + " <= " + parts [1].Trim ();
					break;

				case "op_LogicalNot":
					if (parts.Length != 1)
					{
						continue;
					}
					// The spaces keep "!" from joining a preceding token.
					newOpCode = " ! " + parts [0].Trim ();
					break;

				case "op_Modulus":
					if (parts.Length != 2)
					{
						continue;
					}
					newOpCode = parts [0].Trim () + " % " + parts [1].Trim ();
					break;

				case "op_Multiply":
					if (parts.Length != 2)
					{
						continue;
					}
					newOpCode = parts [0].Trim () + " * " + parts [1].Trim ();
					break;

				case "op_OnesComplement":
					if (parts.Length != 1)
					{
						continue;
					}
					newOpCode = "~" + parts [0].Trim ();
					break;

				case "op_Subtraction":
					if (parts.Length != 2)
					{
						continue;
					}
					newOpCode = parts [0].Trim () + " - " + parts [1].Trim ();
					break;

				case "op_True":
					if (parts.Length != 1)
					{
						continue;
					}
					newOpCode = parts [0].Trim () + " == true";
					break;

				case "op_UnaryNegation":
					if (parts.Length != 1)
					{
						continue;
					}
					newOpCode = "-" + parts [0].Trim ();
					break;

				case "op_UnaryPlus":
					if (parts.Length != 1)
					{
						continue;
					}
					newOpCode = "+" + parts [0].Trim ();
					break;
			}

			// Worked trace: "r = T.op_Addition(a, b)" first has its argument text replaced, giving
			// "r = T.op_Addition(a + b)". The qualified name is then removed, leaving "r = (a +
			// b)", with the original parentheses acting as grouping.
			if (newOpCode.Length > 0)
			{
				//assuming the invocation method has NO spaces added between period and method name and end of parameters for this code...
				StringFunctions.ReplaceAt (ref line, parenStartPos + 1, parameters.Length, newOpCode);

				StringFunctions.ReplaceWord (ref line, preOpMethod + "." + operatorMethodName, "", false);
			}
		}
	}

	/// <summary>
	/// Prepares a With statement. It normalizes the object expression and decides whether a temp
	/// variable is needed. tempName stays empty when none is needed. typeInfo holds the inferred
	/// type text, if any.
	/// </summary>
	internal static void _g1656 (ref string line, List<string> lines, int lineIndex, StringBuilder output, out string withObject, out string tempName, out string typeInfo)
	{
		tempName = "";
		typeInfo = "";

		// The object is everything after the With keyword; redundant outer parentheses are removed
		// from both it and the line.
		withObject = line.Trim ().Substring (Keywords.With.Length).Trim ();
		if (GlobalMembers.IsEncapsulatedByParentheses (withObject))
		{
			withObject = withObject.Substring (1, withObject.Length - 2).Trim ();
			line = StringFunctions.GetLeadingWhitespace (line) + "With " + withObject;
		}

		// A constructor with no argument list gets one. Example: "With New Foo" becomes "With New
		// Foo()", so the ')' test below treats it like a call. The "New" must not sit inside round
		// brackets.
		if (!Extensions.EndsWith (withObject, ')'))
		{
			int dotPos = StringFunctions.IndexOfUnqualifiedWord (withObject, Keywords.New, 0, false, true, false);
			if (dotPos > -1 && !BracketHelper.IsInsideBrackets (withObject, dotPos, BracketType.Round))
			{
				withObject += "()";
				line += "()";
			}
		}

		int endWithPos;
		// Only expressions ending in ')' (calls, constructions, indexers) are considered, and only
		// when a matching End With is found.
		if (Extensions.EndsWith (withObject, ')') && CSharpMethods.FindLine (lines, "End With", DimConversionTypes.Local, lineIndex, true, false, out endWithPos, ""))
		{
			// Counts real statements in the block, ignoring blank lines and "//" comment lines.
			int stmtCount = 0;
			for (int i = lineIndex + 1; i < endWithPos; i++)
			{
				string stmt = lines [i].Trim ();
				if (stmt.Length > 0 && !Extensions.StartsWithOrdinal (stmt, "//"))
				{
					stmtCount++;
				}
			}

			// With a single statement the object is used once, so no temp is made.
			if (stmtCount == 1)
			{
				return;
			}

			string varName = "";
			string varSignature = "";
			string con = "";
			bool endsWithCollection = false;

			if (Extensions.EndsWith (withObject, ')'))
			{
				// "x.Item(k)" counts as a collection access, and so does any expression GlobalVars
				// already has member text for.
				int parenStartPos = BracketHelper.FindMatchingOpen (withObject, withObject.Length - 1, BracketType.Round);
				if (parenStartPos > -1 && Extensions.EndsWithOrdinal (withObject.Substring (0, parenStartPos).TrimEnd (new char[0]), ".Item"))
				{
					endsWithCollection = true;
				}
			}

			if (!endsWithCollection && GlobalVars.LookupMemberText(withObject).Length > 0)
			{
				endsWithCollection = true;
			}

			if (!endsWithCollection)
			{
				if (TypeInference.TryGetExpressionType (withObject, true, out varName, out varSignature, out con))
				{
					typeInfo = varName + varSignature + con;
				}
			}

			// varName can only be filled when the object is not a collection, so in effect every
			// non-collection object gets a temp. The temp is registered in GlobalVars only when
			// its type was inferred.
			if (varName.Length > 0 || !endsWithCollection)
			{
				tempName = SharedHelpers.NextTempVarName;

				if (varName.Length > 0)
				{
					GlobalVars.AddMember (tempName, "", false, "", varName, varSignature, con, false, false, con.Length > 0, false, false, false, false, false, false, false);
				}
			}
		}
	}

	/// <summary>
	/// Opens a Select Case block. It pushes a SelectCaseBlock that later Case, return and
	/// assignment handling reads. It then either turns the line into a switch header, or keeps the
	/// Select line when needsLocal asks for a local comparison value.
	/// </summary>
	internal static void _g1657 (ref string line, List<string> lines, int lineIndex, string context, Stack<string> withObjects, ref bool continueHandling, ref bool isSwitch, Stack<SelectCaseBlock> selectStack, ref bool handleAssignments, out bool needsLocal)
	{
		needsLocal = false;

		// A bare "Select" is widened to "Select Case" before analysis.
		if (!StringFunctions.StartsWithWord (line.TrimStart (new char[0]), Keywords.Select + " " + Keywords.Case))
		{
			StringFunctions.ReplaceWord (ref line, Keywords.Select, Keywords.Select + " " + Keywords.Case, false);
		}

		string condition;
		bool conditionFlag;
		cGeneral2.AnalyzeSelectCase(line, lines, lineIndex, context, out condition, out needsLocal, out conditionFlag);

		//used for tracking return statements and variable assignments....
		SelectCaseBlock selectInfo = new SelectCaseBlock();
		selectInfo._g1742 = needsLocal;
		selectInfo._g1743 = conditionFlag;

		// A Select whose next non-directive line is End Select is flagged as an empty block.
		int nextStmtPos = GlobalMembers.GetNextNonDirectiveIndex (lines, lineIndex + 1);
		if (nextStmtPos > -1 && StringFunctions.StartsWithWord (lines [nextStmtPos].Trim (), Keywords.EndSelect))
		{
			selectInfo._g1748 = true;
		}

		selectStack.Push (selectInfo);

		// Set before the needsLocal branch so both paths report them to the caller.
		continueHandling = false; //blocks further handling as this assumes the entire select case dealt with here...
		handleAssignments = true; //signals variable assignments must be handled.....

		if (needsLocal)
		{
			//if local variable is initialized to a resulting method invocation, then the comparison fails in C# applied to the appropriate case statement
			//so, break the original variable off and create a local assignment variable
			if (withObjects.Count > 0)
			{
				// Inside a With block, a leading-dot condition is completed with the innermost
				// With object.
				LineConversion.InsertWithTarget (ref condition, withObjects.Peek ());
			}

			string indent = StringFunctions.GetLeadingWhitespace (line);
			bool needsTemp;
			// Calls (ending "()") and fields get a temp, so the value is read once. Other
			// conditions are stored as they are.
			if (!Extensions.EndsWithOrdinal (condition, "()"))
			{
				needsTemp = GlobalVars.IsFieldByName(condition);
			}
			else
			{
				needsTemp = true;
			}

			if (needsTemp)
			{
				string tempName = SharedHelpers.NextTempVarName;
				// The temp is declared as a VB "Dim" line right after the Select line, so it is
				// inserted before End Select is searched and falls inside the reindent range.
				string replStr = indent + "Dim " + tempName + " = " + condition;
				lines.Insert (lineIndex + 1, replStr);

				selectInfo._g1744 = tempName;
			}
			else
			{
				selectInfo._g1744 = condition;
			}

			//this lets us know if the select statement was left alone or changed....
			selectInfo.Copyright_LorriVik_g1740 = StringFunctions.GetLeadingWhitespace (line);

			int endSelectPos = CSharpMethods.FindEndSelect (lines, lineIndex);
			if (endSelectPos > -1)
			{
				int casePos;
				if (CSharpMethods.FindLine (lines, "Case ", DimConversionTypes.Local, lineIndex + 1, false, true, out casePos, ""))
				{
					string caseIndent = StringFunctions.GetLeadingWhitespace (lines [casePos]);
					if (caseIndent.Length > indent.Length)
					{
						// When Case lines are indented deeper than the Select, every line up to
						// End Select has the case indentation replaced by the Select's. Example: a
						// Select at 4 spaces with Cases at 8.
						for (int i = lineIndex + 1; i < endSelectPos; i++)
						{
							string caseLine = lines[i];
							StringFunctions.ReplaceIndentation(ref caseLine, caseIndent, indent);
							lines[i] = caseLine;
						}
					}
				}
			}

			return;
		}

		// An already parenthesized condition is not wrapped again; "(a)" gives "switch (a)", not
		// "switch ((a))".
		if (GlobalMembers.IsEncapsulatedByParentheses (condition))
		{
			line = StringFunctions.GetLeadingWhitespace (line) + "switch " + condition;
		}
		else
		{
			line = StringFunctions.GetLeadingWhitespace (line) + "switch (" + condition + ")";
		}

		//we don't know for sure the condition will be handled as a method invocation
		//so we convert the statement, STILL ASSUMING the condition was a method invocation,
		//so we can correctly review what we have and handle conversion appropriately...

		string conPre;
		string typCastEq;
		string typCastSig;
		if (TypeInference.TryGetExpressionType (condition, true, out conPre, out typCastEq, out typCastSig))
		{
			// Integral types record their type text; Nullable of an enum records the enum name
			// plus the nullable flag; a plain enum records only its name.
			if (TypeInference.IsIntegralOrNullableIntegral (conPre, typCastEq))
			{
				selectInfo.Copyright_LorriVik_g1745 = conPre + typCastEq;
			}
			else if (typCastEq.Length > 0 && TypeInference.IsNullableTypeName(conPre))
			{
				//possibly contains a modulus or something...
				string castType = BracketHelper.GetBracketContents (typCastEq, 0, BracketType.Angle).Trim ();
				if (CommonConverter.IsEnumType(castType))
				{
					selectInfo._g1746 = castType;
					selectInfo._g1747 = true;
				}
			}
			else if (CommonConverter.IsEnumType(conPre))
			{
				selectInfo._g1746 = conPre;
			}
		}

		isSwitch = true;
	}

	/// <summary>
	/// Wraps the variable at [startPos, endPos) in a conversion and returns true when it did. C#
	/// "var", Object and the option to suppress casting all return false with the line unchanged.
	/// </summary>
	internal static bool _g1658 (ref string line, string varName, string typeName, PrimitiveType varType, ref int startPos, ref int endPos)
	{
		if (App.TargetLanguage == CodeLanguage.CSharpCode && typeName == "var")
		{
			return false;
		}

		if (varType == PrimitiveType.Object)
		{
			return false;
		}

		if (ConverterOptions.SuppressCasting)
		{
			return false;
		}

		if (varType == PrimitiveType.String)
		{
			// String arrays get a "(string[])" cast prefix; both positions move by its length.
			if (Extensions.EndsWith(typeName, ']'))
			{
				string castStr = "(string[])";

				line = line.Insert(startPos, castStr);

				int insertLength = castStr.Length;
				startPos += insertLength;
				endPos += insertLength;

				return true;
			}
			else
			{
				string convertMethod = "System.Convert.ToString";
				
				// The closing parenthesis is inserted first, so startPos is still valid for the
				// second insert. Example: "x = y" with y at 4 and endPos 5 becomes "x =
				// System.Convert.ToString(y)". The 23-character method name plus '(' moves
				// startPos to 28, and endPos becomes 29.
				line = line.Insert(endPos, ")");
				line = line.Insert(startPos, convertMethod + "(");

				startPos += (convertMethod.Length + 1);
				endPos = startPos + varName.Length;

				return true;
			}

		}

		string convertMethodName;
		// Types ending in ']' or ')' never use a Convert method and take the cast branch.
		if (!Extensions.EndsWith(typeName, ']') && !Extensions.EndsWith(typeName, ')'))
		{
			convertMethodName = LineConversion.GetConvertMethod(varType);
		}
		else
		{
			convertMethodName = "";
		}

		if (convertMethodName.Length > 0)
		{
			line = line.Insert(endPos, ")");
			line = line.Insert(startPos, convertMethodName + "(");

			// The method name's length depends on the type, so the variable is found again after
			// startPos instead of being offset by arithmetic.
			startPos = StringFunctions.IndexOfUnqualifiedWord(
				line, varName, startPos, false, true, false);

			endPos = startPos + varName.Length;
		}
		else
		{
			string newStr = "(" + typeName + ")";
			line = line.Insert(startPos, newStr);

			int insertLength = newStr.Length;
			startPos += insertLength;
			endPos += insertLength;
		}

		return true;
	}

	/// <summary>
	/// Replaces the inclusive range [startPos, endPos] (length endPos - startPos + 1) with a cast
	/// of value to the target type. Example: an enum target "Color" and a String value s, followed
	/// by ';', gives "((Color)System.Convert.ToInt32(s))".
	/// </summary>
	static void _m13 (ref string line, string target, string value, int startPos, int endPos)
	{
		string removedCast;
		Copyright_LorriVik_g1625 (ref target, out removedCast, false, -1, -1);

		string methodName, methodArgs = "";
		int parenPos;
		// A target with arguments is split into its name and argument text, and the argument
		// parentheses become square brackets.
		if (target.IndexOf ('(') > -1)
		{
			parenPos = target.IndexOf ('(');

			methodName = target.Substring (0, parenPos).Trim ();

			methodArgs = GlobalMembers.ParenthesesToBrackets(target.Substring (parenPos));
		}
		else
		{
			methodName = target;
		}

		bool wrap = true;

		bool atEnd;
		// No outer parentheses are needed at the end of the line, or before ',', ')', ']', '=' or
		// '!'.
		if (endPos == line.Length - 1)
		{
			wrap = false;
			atEnd = true;
		}
		else
		{
			atEnd = false;

			char nextChar = '\0';
			nextChar = StringFunctions.NextNonWhitespaceChar(line, endPos + 1);
			if (nextChar == ',' || nextChar == ')' || nextChar == ']' || nextChar == '=' || nextChar == '!')
			{
				wrap = false;
			}
		}

		// A leading "AddressOf " is removed, so only the method name is cast.
		if (StringFunctions.StartsWithWord(value, Keywords.AddressOf + " "))
		{
			value = value.Substring(Keywords.AddressOf.Length + 1);
		}

		bool convertToInt = false;

		bool wrapValue;
		// Array declarations always get their value parenthesized. In C#, converting to int
		// applies only when the target is an enum and the value's type is String.
		if (GlobalMembers.IsArrayDeclarationWithoutPointerInitialization(value))
		{
			if (App.TargetLanguage == CodeLanguage.CSharpCode && CommonConverter.IsEnumType(methodName))
			{
				string valueType = TypeInference.GetExpressionTypeName(value, true);
				if (valueType.Length > 0)
				{
					convertToInt = TypeInference.GetDataType(valueType) == PrimitiveType.String;
				}
			}

			wrapValue = true;
		}
		else if (App.TargetLanguage == CodeLanguage.CSharpCode)
		{
			if (CommonConverter.IsEnumType(methodName))
			{
				string valueType = TypeInference.GetExpressionTypeName(value, true);
				if (TypeInference.GetDataType(valueType) == PrimitiveType.String)
				{
					convertToInt = true;
				}
			}

			wrapValue = convertToInt;
		}
		else
		{
			wrapValue = false;
		}

		string result = "";

		if (wrap)
		{
			result = "(";
		}

		// prefix is "(" when wrapping and empty otherwise; the cast itself is always
		// parenthesized.
		string prefix = result;
		result = prefix + "(" + methodName + methodArgs + ")";
		if (convertToInt)
		{
			result += "System.Convert.ToInt32";
		}

		if (wrapValue)
		{
			result += "(" + value + ")";
		}
		else
		{
			result += value;
		}

		if (wrap)
		{
			result += ")";
		}

		// If the next '(' is preceded only by blanks and ')', and the target is indexable or had
		// arguments, that following parenthesis pair is turned into brackets, so a call on the
		// cast becomes an index.
		if (!atEnd)
		{
			int nextParenPos = StringFunctions.IndexOfInCode(line, '(', endPos + 1, false);

			if (nextParenPos > -1)
			{
				if (!StringFunctions.ContainsCharNotIn(line.Substring(endPos, nextParenPos - endPos), " )"))
				{
					if (CommonConverter.IsIndexableType(methodName) || methodArgs.Length > 0)
					{
						LineConversion.ConvertParenthesesToBrackets(ref line, nextParenPos, 1);
					}
				}
			}
		}

		StringFunctions.ReplaceAt (ref line, startPos, endPos - startPos + 1, result);
	}

	/// <summary>
	/// Removes an "As Type" return clause that follows a special keyword's parameter list. Example:
	/// "Function(x) As Integer" becomes "Function(x)". The line is trimmed at its end afterwards.
	/// </summary>
	internal static void _g1659 (ref string line)
	{
		if (line.IndexOf('(') == -1)
		{
			return;
		}

		foreach (string stmt in _specialKeywords)
		{
			int stmtPos = -1;
			while ((stmtPos = StringFunctions.IndexOfUnqualifiedWord(line, stmt, stmtPos + 1)) > -1)
			{
				if (StringFunctions.NextNonWhitespaceChar(line, stmtPos + stmt.Length) == '(')
				{
					int parenBegin = line.IndexOf('(', stmtPos);
					int parenEnd = BracketHelper.FindMatchingClose (line, parenBegin, BracketType.Round);
					// Requires text after ')', since the As clause must follow it.
					if (parenEnd > -1 && parenEnd < line.Length - 1)
					{
						if (StringFunctions.StartsWithWord(line.Substring(parenEnd + 1).TrimStart(new char[0]), Keywords.As + " "))
						{
							int dotPos = StringFunctions.IndexOfInCode(line, Keywords.As, parenEnd);

							string opMethodName = GlobalMembers.GetNextExpression(line, dotPos + Keywords.As.Length, OperatorPrecedence.None);
							int opMethodBeginPos = Extensions.IndexOfOrdinal(line, opMethodName, dotPos + Keywords.As.Length);
							int opMethodEndPos = opMethodBeginPos + opMethodName.Length - 1;

							// Removes from the As keyword through the end of the type expression.
							line = line.Remove(dotPos, 1 + opMethodEndPos - dotPos).TrimEnd(new char[0]);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Turns a special keyword's parameter list into a C# lambda head. Example: "Function(x) x = 1"
	/// becomes "(x) =&gt; x == 1".
	/// </summary>
	internal static void Copyright_LorriVik_g1660 (ref string line, List<string> lines, int lineIndex, ConversionState info)
	{
		if (line.IndexOf('(') == -1)
		{
			return;
		}

		foreach (string stmt in _specialKeywords)
		{
			int stmtPos = -1;
			while ((stmtPos = StringFunctions.IndexOfUnqualifiedWord(line, stmt, stmtPos + 1)) > -1)
			{
				if (StringFunctions.NextNonWhitespaceChar(line, stmtPos + stmt.Length) == '(')
				{
					int parenBegin = line.IndexOf('(', stmtPos);
					int parenEnd = BracketHelper.FindMatchingClose (line, parenBegin, BracketType.Round);

					if (parenEnd > -1)
					{
						// For "Iterator Function(...)", the Iterator word is removed and all three
						// positions shift back by its length, so they still point at the same
						// text.
						bool csLambda = StringFunctions.EndsWithWord(line.Substring(0, parenBegin).TrimEnd(new char[0]), Keywords.Iterator + " " + Keywords.Function);
						if (csLambda)
						{
							int pos = StringFunctions.LastIndexOfUnqualifiedWord(line, Keywords.Iterator, parenBegin);
							line = line.Remove(pos, Keywords.Iterator.Length);

							stmtPos -= Keywords.Iterator.Length;
							parenBegin -= Keywords.Iterator.Length;
							parenEnd -= Keywords.Iterator.Length;
						}

						string parameters = BracketHelper.GetBracketContents (line, parenBegin, BracketType.Round).Trim ();
						string[] parts = StringFunctions.SplitOutsideBrackets (parameters, ',', false);

						// A space in the first parameter (such as an As clause or modifier) means
						// the list needs full VB parameter conversion; simple names are kept as
						// they are.
						if (parts[0].Contains(" "))
						{
							bool firstFlag;
							bool secondFlag;
							parameters = CommonConverter.ConvertVbParameters(parameters, out firstFlag, out secondFlag, true, true, false, lines, lineIndex);
						}

						// Replaces from the keyword through ')'. The double space this leaves
						// before the body is then collapsed.
						StringFunctions.ReplaceAt (ref line, stmtPos, 1 + parenEnd - stmtPos, "(" + parameters + ") => ");

						StringFunctions.CollapseSpaces(ref line);

						// In a Function lambda the body is an expression, so a '=' right after its
						// first identifier is a comparison and becomes "==".
						if (stmt == Keywords.Function)
						{
							int arrowPos = Extensions.IndexOfOrdinal(line, "=>", stmtPos);
							int arrowEndPos = arrowPos + "=>".Length;

							string firstWord = IdentifierHelper.GetLeadingQualifiedIdentifier (line.Substring (arrowEndPos));
							if (firstWord.Length > 0)
							{
								int wordEndPos = Extensions.IndexOfOrdinal(line, firstWord, arrowEndPos) + firstWord.Length;
								if (StringFunctions.NextNonWhitespaceChar (line, wordEndPos) == '=')
								{
									int equalsPos = line.IndexOf('=', wordEndPos);
									StringFunctions.ReplaceAt (ref line, equalsPos, 1, "==");
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Applies member-name replacements. For each item whose _g1719 text occurs in the line, every
	/// occurrence preceded by a dot is either turned into a setter call or replaced with the item's
	/// replacement text. byRef selects CodeOrigin.Ref instead of CodeOrigin.Method for the
	/// matchers.
	/// </summary>
	internal static void _g103(ref string line, bool flag, string context, List<_g1718> replacements, bool byRef)
	{
		for (int i = 0; i < replacements.Count; i++)
		{
			if (StringFunctions.IndexOfInCode(line, replacements[i]._g1719, 0) != -1)
			{
				_g1718 item = replacements[i];

				int methodAlias = -1;
				// The scan resumes after each match, in the line as edited so far.
				while ((methodAlias = StringFunctions.IndexOfInCode(line, item._g1719, methodAlias + 1)) > -1)
				{
					// Only member accesses ("x.Name") are rewritten; bare occurrences are skipped.
					if (IdentifierHelper.IsPrecededByDot (line, methodAlias))
					{
						bool skipChar = IdentifierHelper.IsPrecededByDot(line, methodAlias);
						string postMethod;
						if (skipChar)
						{
							postMethod = GlobalMembers.GetIncrementOperand(line, methodAlias);
						}
						else
						{
							continue;
						}

						if (MemberReferenceMatcher._g593 (DimConversionTypes.Global, item._g793, false, "", false, postMethod, context, byRef ? CodeOrigin.Ref : CodeOrigin.Method, ""))
						{
							//invocation of method rather than specified quantity being detected, or part of a string literal
							continue;
						}

						string first;
						string second;

						// An indexer assignment becomes a setter call, and only when the item has
						// _g1721 set; otherwise that occurrence is left as it is.
						if (cGeneral2.TryGetIndexerAssignment(line, item._g1719, methodAlias, out first, out second))
						{
							if (item._g1721.Length > 0)
							{
								DorbevoObjectConversionAssistant.ConvertToSetterCall(ref line, item._g1719, methodAlias, second, first, item._g1721);
							}
						}
						else if (item.Copyright_LorriVik_g1720.Length > 0)
						{
							if (!MemberReferenceMatcher.ElvaLin_g590 (line, methodAlias, item._g1719, postMethod, false, item._g796, flag, byRef ? CodeOrigin.Ref : CodeOrigin.Method, DimConversionTypes.Global, new LanguageMapTable(true, false, false, true, -1, -1, false), item.Copyright_LorriVik_g795, false))
							{
								// The occurrence is replaced only when the matcher returns false;
								// with _g1722 set, empty parentheses are added afterwards so the
								// member becomes a call.
								StringFunctions.ReplaceAt(ref line, methodAlias, item._g1719.Length, item.Copyright_LorriVik_g1720);

								if (item._g1722)
								{
									bool changed;
									LineConversion.AddEmptyParentheses(ref line, out changed, item.Copyright_LorriVik_g1720, methodAlias, item._g796, true, true);
								}
							}
						}
					}
				}
			}
		}
	}
}
