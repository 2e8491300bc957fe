/*
 * Rewrites fragments of source text held in strings while converting code between languages, with
 * every decision keyed on App.SourceLanguage and App.TargetLanguage. IsTypeContext and
 * IsConvertibleOperation inspect the characters and words around a match and decide whether a name
 * may be rewritten at all. The other methods take the code by ref and edit it in place. They turn
 * properties and indexers into getter/setter calls, setter and getter calls into assignments or
 * element access, members into free function calls and back, function calls into casts, and
 * operators into calls. Most of them loop over every match of a search string and restart each
 * search at the last match index plus one on the already edited text. IsMemberAssignment and
 * IsIndexerAssignment find the assignment operator and its right side, and ConvertToSetterCall
 * folds those into a setter call.
 */
using System;

using System.Collections.Generic;

using System.Linq;


using System.Windows.Forms;

internal static class DorbevoObjectConversionAssistant
{
	/// <summary>
	/// Sentinel objectName for ConvertPropertyCalls and ConvertMemberToFunction: with it, the
	/// search is for ".member" after any operand instead of after one named object.
	/// </summary>
	internal const string AnyObject = "<any>";
	/// <summary>
	/// Returns true when the text from start to end sits where a type name is expected. That is the
	/// case when it is followed by "(Of ", preceded by As, new, (Of or GetType(, part of a TypeOf
	/// test, or a later type argument in a generic or cast-operator group. Example: in "Dim x As
	/// Foo" with start at Foo, the text before trims to "Dim x As", which ends with the word " As",
	/// so the result is true.
	/// </summary>
	internal static bool IsTypeContext(string code, int start, int end)
	{
		// Passed as the last flag of the word-matching helpers; it is true only when the target is
		// VB, while the check for new always passes true.
		bool foundTypeExpression = App.TargetLanguage == CodeLanguage.VBCode;
		// If the operation is followed by "(Of ", it's a type reference:
		if (end < code.Length && StringFunctions.StartsWithWord(code.Substring(end).TrimStart(), "(Of ", false, foundTypeExpression))
		{
			return true;
		}

		string before;
		// See if the operation is used like a type:
		if (start > 0)
		{
			before = code.Substring(0, start).TrimEnd();

			// Preceded by As, new, (Of or GetType(, or part of a TypeOf test:
			if (StringFunctions.EndsWithWord(before, " As", false, foundTypeExpression) || StringFunctions.EndsWithWord(before, Keywords.New, false, true) || StringFunctions.EndsWithWord(before, "(Of", false, foundTypeExpression) || StringFunctions.EndsWithWord(before, "GetType(", false, foundTypeExpression))
			{
				return true;
			}
			// A TypeOf somewhere before the name is not enough on its own; the text must also end
			// in Is, IsNot, == or != right before the name.
			if (StringFunctions.IndexOfUnqualifiedWord(before, "TypeOf", 0, false, foundTypeExpression, false) > -1)
			{
				if (StringFunctions.EndsWithWord(before, " Is", false, foundTypeExpression) || StringFunctions.EndsWithWord(before, " IsNot", false, foundTypeExpression))
				{
					return true;
				}
				if (StringFunctions.EndsWith(before, "==") || StringFunctions.EndsWith(before, "!="))
				{
					return true;
				}
			}
		}

		// The object could be a type argument of a generic type name:
		if (start > 0 && StringFunctions.CharAt(code, start - 1) == ',' && BracketHelper.IsInsideBrackets(code, start, BracketType.Round))
		{
			int groupStart = BracketHelper.FindEnclosingOpenBracket(code, start, BracketType.Round);
			if (groupStart > -1)
			{
				if (StringFunctions.StartsWithWord(code.Substring(groupStart), "(Of ", false, foundTypeExpression))
				{
					return true;
				}

				string textBeforeGroup = code.Substring(0, groupStart).TrimEnd();
				// The group also counts as type arguments when the text just before its opening
				// parenthesis ends with one of the cast operator names.
				foreach (string typeName in CSharpMethods.CastOperators)
				{
					if (StringFunctions.EndsWithWord(textBeforeGroup, typeName, false, foundTypeExpression))
					{
						return true;
					}
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Decides whether the match of operation at start may be rewritten. It checks, in order, a
	/// type context (accept at once), the character after the name, the bare name itself, and the
	/// character or word before it. Any sign of an operator, a declaration or a non-type use
	/// returns false; if nothing rejects it, the result is true. isNullConditional becomes true
	/// only for a VB or C# target, when alternateOperation ends in '?' and the next character is
	/// '.'.
	/// </summary>
	internal static bool IsConvertibleOperation(string code, int start, string operation, string alternateOperation, out bool isNullConditional)
	{
		isNullConditional = false;

		// Stays '\0' when the operation ends the code, so the null-conditional test at the end
		// then fails.
		char charAfter = '\0';
		int operationEnd = start + operation.Length;

		// A type context skips every later check, including the operator checks on the following
		// character.
		if (IsTypeContext(code, start, operationEnd))
		{
			if (App.TargetLanguage == CodeLanguage.VBCode || App.TargetLanguage == CodeLanguage.CSharpCode)
			{
				if (Extensions.EndsWith(alternateOperation, '?') && operationEnd < code.Length && StringFunctions.CharAt(code, operationEnd) == '.')
				{
					isNullConditional = true;
				}
			}

			return true;
		}

		string before = code.Substring(0, start);

		if (operationEnd < code.Length)
		{
			if (StringFunctions.StartsWith(code.Substring(operationEnd).TrimStart(), "DorbevoIntDiv"))
			{
				return false;
			}

			// charAfter is the raw next character, so an operator separated from the name by a
			// space is not seen by the checks below.
			charAfter = StringFunctions.CharAt(code, operationEnd);
			if (charAfter == '-')
			{
				return false;
			}
			// Don't convert before + or / or a single |:
			if (charAfter == '+' || charAfter == '/' || (charAfter == '|' && !StringFunctions.StartsWith(code.Substring(operationEnd).TrimStart(), "||")))
			{
				return false;
			}
			// A '*' or a single '&' right after the name is rejected unless C++ is the source or
			// target, where it may be a pointer or reference declarator; "&&" and "||" pass
			// through.
			if (charAfter == '*' || (charAfter == '&' && !StringFunctions.StartsWith(code.Substring(operationEnd).TrimStart(), "&&")))
			{
				// Pointers may conflict with multiplies/ands:
				if (App.SourceLanguage != CodeLanguage.CPlusCode && App.TargetLanguage != CodeLanguage.CPlusCode)
				{
					return false;
				}
			}
			// Could be a cast using parentheses:
			else if (charAfter == '(')
			{
				// In C++ contexts a following '(' is accepted only after "new " or right after
				// '='; in other languages only after "new ".
				if (App.SourceLanguage == CodeLanguage.CPlusCode || App.TargetLanguage == CodeLanguage.CPlusCode)
				{
					if (!StringFunctions.EndsWithWord(before, Keywords.New + " ", false, true) && (start <= 0 || StringFunctions.CharAt(code, start - 1) != '='))
					{
						return false;
					}
				}
				// Otherwise it must be preceded by "new ":
				else if (!StringFunctions.EndsWithWord(before, Keywords.New + " ", false, true))
				{
					return false;
				}
			}
			// Could be a generic call using <>:
			else if (charAfter == '<')
			{
				// A following angle group is rejected when it is directly followed by '(', which
				// makes it a generic method call; after "new " it is still accepted.
				int angleStart = code.IndexOf('<', operationEnd);
				int angleEnd = BracketHelper.FindClosingAngleBracket(code, angleStart);
				if (angleEnd > -1 && angleEnd + 1 < code.Length && StringFunctions.CharAt(code, angleEnd + 1) == '(' && !StringFunctions.EndsWithWord(before, Keywords.New + " ", false, true))
				{
					return false;
				}
			}
			else if (charAfter == '=')
			{
				// In VB contexts a following '=' is accepted only at the very start of the code or
				// after " As "; in other languages it always rejects.
				if (App.SourceLanguage == CodeLanguage.VBCode || App.TargetLanguage == CodeLanguage.VBCode)
				{
					if (start > 0 && !StringFunctions.EndsWithWord(before, " As ", false, App.TargetLanguage == CodeLanguage.VBCode))
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}
			else if (charAfter == '!')
			{
				return false;
			}
			else if (charAfter == '[' && start > 0 && !StringFunctions.EndsWith(before.TrimEnd(), Keywords.New))
			{
				// For a '[' that does not follow new, the character before the name must be '<',
				// '(', '.', '\0', a letter that can start an identifier, a digit or '_'; anything
				// else rejects.
				char charBefore = StringFunctions.CharAt(code, start - 1);
				switch (charBefore)
				{
					case '\0':
					case '<':
					case '(':
					case '.':
						break;
					default:
						if (!IdentifierHelper.IsIdentifierStart(charBefore) && !char.IsDigit(charBefore) && charBefore != '_')
						{
							return false;
						}
						break;
				}
			}

			// In VB contexts a name directly followed by " As " is the name being declared, so it
			// is not rewritten.
			if (App.SourceLanguage == CodeLanguage.VBCode || App.TargetLanguage == CodeLanguage.VBCode)
			{
				if (StringFunctions.StartsWithWord(code.Substring(operationEnd), " As ", false, App.TargetLanguage == CodeLanguage.VBCode))
				{
					return false;
				}
			}
		}

		// Only unqualified names are checked against operator functions, cast operators and the
		// irregular keyword list; a dotted name skips all three.
		if (operation.IndexOf('.') == -1)
		{
			if (CSharpMethods.IsOperatorFunction(operation))
			{
				return false;
			}
			if (CSharpMethods.IsCastOperator(operation))
			{
				return false;
			}
			if (Copyright_LorriVik.C_Sharp_Keywords.IsIrregularKeyword(operation))
			{
				return false;
			}
		}

		if (start > 0)
		{
			// The character directly before the name decides the next checks, and several branches
			// return true early without the final null-conditional marking.
			char charBefore = StringFunctions.CharAt(code, start - 1);
			if (charBefore == '^' || charBefore == '%' || charBefore == '*' || charBefore == '&')
			{
				// Pointers may conflict with multiplies/ands/xors:
				if (App.TargetLanguage == CodeLanguage.CPlusCode || App.SourceLanguage == CodeLanguage.CPlusCode)
				{
					return false;
				}
			}
			else if (charBefore == '>')
			{
				// Finds the angle group that ends just before the name and rejects the match when
				// the same name (or its alternate) stands right before that group, as in
				// operation<...>operation.
				int lastClosingAngleIndex = code.LastIndexOf('>', start - 1);
				int angleStart = BracketHelper.FindMatchingOpen(code, lastClosingAngleIndex, BracketType.Angle);
				if (angleStart > -1 && (StringFunctions.EndsWith(code.Substring(0, angleStart).TrimEnd(), operation) || StringFunctions.EndsWith(code.Substring(0, angleStart).TrimEnd(), alternateOperation)))
				{
					return false;
				}
			}
			else if (charBefore == '(')
			{
				// An opening parenthesis accepts at once after sizeof(, after "foreach (" in C#,
				// after "for (" in Java or C++, and after "for each (" in C++; other '(' cases
				// fall through to the final checks.
				if (StringFunctions.EndsWithWord(before, Keywords.SizeOf + "("))
				{
					return true;
				}
				if (App.SourceLanguage == CodeLanguage.CSharpCode || App.TargetLanguage == CodeLanguage.CSharpCode)
				{
					if (StringFunctions.EndsWithWord(before, "foreach (", false, true))
					{
						return true;
					}
				}
				if (App.SourceLanguage == CodeLanguage.JavaCode || App.TargetLanguage == CodeLanguage.JavaCode || App.SourceLanguage == CodeLanguage.CPlusCode || App.TargetLanguage == CodeLanguage.CPlusCode)
				{
					if (StringFunctions.EndsWithWord(before, "for (", false, true))
					{
						return true;
					}
				}
				if ((App.SourceLanguage == CodeLanguage.CPlusCode || App.TargetLanguage == CodeLanguage.CPlusCode) && StringFunctions.EndsWithWord(before, "for each (", false, true))
				{
					return true;
				}
			}
			else if (charBefore == ']')
			{
				return false;
			}
			else if (IdentifierHelper.IsIdentifierPart(charBefore))
			{
				// A word directly before the name is accepted only if it is a known type or
				// primitive type name that is not in the keyword list checked below. Declaration
				// keywords, the VB access modifiers and any other word reject. An empty trailing
				// identifier accepts.
				string identifierBeforeOperator = IdentifierHelper.GetTrailingIdentifier(code.Substring(0, start));
				if (identifierBeforeOperator.Length == 0)
				{
					return true;
				}

				switch (identifierBeforeOperator)
				{
					case "class":
					case "struct":
					case "interface":
					case "enum":
					case "delegate":
						return false;
				}

				if (App.SourceLanguage == CodeLanguage.VBCode || App.TargetLanguage == CodeLanguage.VBCode)
				{
					switch (identifierBeforeOperator)
					{
						case "Class":
						case "Structure":
						case "Interface":
						case "Enum":
						case "Delegate":
							return false;
						case "Public":
						case "Private":
						case "Friend":
						case "Protected":
							return false;
					}
				}

				if (TypeMembers.TypeExists(identifierBeforeOperator))
				{
					if (Copyright_LorriVik.C_Sharp_Keywords.IsOriginalCodeKeyword(identifierBeforeOperator))
					{
						return false;
					}
					return true;
				}
				else if (TypeInference.IsPrimitiveTypeName(identifierBeforeOperator))
				{
					if (Copyright_LorriVik.C_Sharp_Keywords.IsOriginalCodeKeyword(identifierBeforeOperator))
					{
						return false;
					}
					return true;
				}
				return false;
			}
		}

		// Same null-conditional marking as on the type-context exit, using the character after the
		// name found above.
		if (App.TargetLanguage == CodeLanguage.VBCode || App.TargetLanguage == CodeLanguage.CSharpCode)
		{
			if (Extensions.EndsWith(alternateOperation, '?') && charAfter == '.')
			{
				isNullConditional = true;
			}
		}

		return true;
	}
	/// <summary>
	/// When the text at index starts with the word "." + memberName, only the name after the dot is
	/// replaced and true is returned. Example: "a.Count", index 1, memberName Count, replacement
	/// size gives "a.size".
	/// </summary>
	internal static bool ReplaceMemberName(ref string code, int index, string memberName, string replacement)
	{
		// Check for a ".member" in this operand:
		if (index < code.Length && StringFunctions.StartsWithWord(code.Substring(index), "." + memberName, false, true))
		{
			StringFunctions.ReplaceAt(ref code, index + 1, memberName.Length, replacement);
			return true;
		}
		return false;
	}
	/// <summary>
	/// Like ReplaceMemberName, but requires "(" right after the name and an argument count equal to
	/// argCount. Arguments are split on commas outside brackets, so "f(a, g(b, c))" counts 2. Empty
	/// parentheses match only argCount 0.
	/// </summary>
	internal static bool ReplaceMethodName(ref string code, int index, string methodName, string replacement, int argCount)
	{
		if (code.IndexOf('(') > -1 && index < code.Length && StringFunctions.StartsWithWord(code.Substring(index), "." + methodName + "(", false, true))
		{
			// The match starts at index with ".name(", so the first '(' at or after index is this
			// call's own parenthesis.
			int methodOpenParen = code.IndexOf('(', index);
			string args = BracketHelper.GetBracketContents(code, methodOpenParen, BracketType.Round).Trim();

			if (args.Length == 0 && argCount > 0)
			{
				return false;
			}

			if (args.Length > 0 && argCount == 0)
			{
				return false;
			}

			if ((args.Length == 0 && argCount == 0) || StringFunctions.SplitOutsideBrackets(args, ',', false).Length == argCount)
			{
				StringFunctions.ReplaceAt(ref code, index + 1, methodName.Length, replacement);
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Turns obj[args] into obj.getter(args), or into a setter call when the element is assigned.
	/// It acts only when the brackets are non-empty and the comma-split argument count equals
	/// argCount. Example: "m[k]" with argCount 1 and getterName get gives "m.get(k)".
	/// </summary>
	internal static void ConvertIndexer(ref string code, int index, int argCount, string getterName, string setterName)
	{
		int groupStart;
		if (index < code.Length && Extensions.StartsWith(code.Substring(index).TrimStart(), '['))
		{
			groupStart = code.IndexOf('[', index);

			// A single space between the operand and '[' is removed so the inserted ".getter"
			// attaches directly to the operand.
			if (groupStart != index && code[groupStart - 1] == ' ')
			{
				code = code.Remove(groupStart - 1, 1);
				groupStart--;
			}
		}
		else
		{
			return;
		}

		string args = BracketHelper.GetBracketContents(code, groupStart, BracketType.Square);
		if (args.Trim().Length > 0 && argCount == StringFunctions.SplitOutsideBrackets(args, ',', false).Length)
		{
			int groupEnd = BracketHelper.FindMatchingClose(code, groupStart, BracketType.Square);
			if (groupEnd > -1)
			{
				// Check for an indexer assignment:
				string listValue, assignmentOp;
				// Example: "m[k] = v" becomes "m(k) = v", then "m.set(k) = v".
				// ConvertToSetterCall, given start 2 past the dot, cuts at '=', moves k into the
				// argument list and yields "m.set(k, v)". The brackets are replaced before the
				// insertion so groupEnd, found on the old text, still points at ']'.
				if (IsIndexerAssignment(code, groupStart, out listValue, out assignmentOp))
				{
					StringFunctions.ReplaceAt(ref code, groupStart, 1, "(");
					StringFunctions.ReplaceAt(ref code, groupEnd, 1, ")");
					code = code.Insert(groupStart, "." + setterName);
					ConvertToSetterCall(ref code, setterName, groupStart + 1, assignmentOp, listValue, setterName);
					return;
				}
				// Both replacements keep the length, so groupEnd stays valid until the getter name
				// is inserted in front of the new parentheses.
				StringFunctions.ReplaceAt(ref code, groupStart, 1, "(");
				StringFunctions.ReplaceAt(ref code, groupEnd, 1, ")");
				code = code.Insert(groupStart, "." + getterName);
			}
		}
	}
	/// <summary>
	/// When the text at position is ".memberName" not followed by '(', the span from start through
	/// the member becomes functionName(operand). start then moves past "functionName(" onto the
	/// operand. Example: "s.Length" with start 0, position 1, operand s and function len gives
	/// "len(s)" and start 4; position is not updated.
	/// </summary>
	internal static void ConvertMemberToCall(ref string code, string operand, string memberName, string functionName, ref int start, ref int position)
	{
		if (position >= code.Length)
		{
			return;
		}
		// Look for a ".member" in this identifier:

		if (StringFunctions.StartsWith(code.Substring(position), "." + memberName))
		{
			int length = position + 1 + memberName.Length;
			if (length < code.Length && StringFunctions.CharAt(code, length) == '(')
			{
				// Already a call:
				return;
			}
			// Not a call - fix it:
			StringFunctions.ReplaceAt(ref code, start, length - start, functionName + "(" + operand + ")");

			start = start + (functionName.Length + 1);
		}
	}
	/// <summary>
	/// Finds every occurrence of the search form. That is ".member" for AnyObject, the bare member
	/// for an empty objectName, and "object.member" otherwise. Assignments become setter calls when
	/// setterName is set; other uses become getterName() unless already followed by '('. Example:
	/// "n = a.Count" with AnyObject and getterName size gives "n = a.size()".
	/// </summary>
	internal static void ConvertPropertyCalls(ref string code, string objectName, string memberName, string setterName, string getterName, bool matchCase)
	{
		// Fix some calls:
		string searchString;
		if (objectName == AnyObject)
		{
			searchString = "." + memberName;
		}
		else if (objectName.Length == 0)
		{
			searchString = memberName;
		}
		else
		{
			searchString = objectName + "." + memberName;
		}

		int start = -1;
		while ((start = StringFunctions.IndexOfInCode(code, searchString, start + 1, false, matchCase, false)) > -1)
		{
			int methodStart;

			// Eliminate an incorrectly-detected group:
			if (objectName == AnyObject)
			{
				// For AnyObject a space before the dot, or a next expression that is wholly
				// parenthesised, means the match is not a member access and it is skipped.
				if (start > 0 && code[start - 1] == ' ')
				{
					continue;
				}

				string group = GlobalMembers.GetNextExpression(code, start);

				if (GlobalMembers.IsEncapsulatedByParentheses(group))
				{
					continue;
				}

				// methodStart is the index of the member name itself: just after the dot, just
				// after "object.", or the match for a bare name.
				methodStart = start + 1;
			}
			else if (objectName.Length > 0)
			{
				methodStart = start + objectName.Length + 1;
			}
			else
			{
				// Eliminate an incorrectly-detected group:
				if (IdentifierHelper.IsPartOfLongerIdentifier(code, start))
				{
					continue;
				}

				methodStart = start;
			}

			string memberValue, assignmentOp;
			if (IsMemberAssignment(code, memberName, methodStart, out memberValue, out assignmentOp))
			{
				// Fix the setter:
				if (setterName.Length > 0)
				{
					bool foundExtraSemicolon;
					// Possible extra ";":
					if (Extensions.EndsWith(code, ';'))
					{
						code = code.TrimEnd(';');
						memberValue = memberValue.TrimEnd(';');
						foundExtraSemicolon = true;
					}
					else
					{
						foundExtraSemicolon = false;
					}

					ConvertToSetterCall(ref code, memberName, methodStart, assignmentOp, memberValue, setterName);

					if (foundExtraSemicolon)
					{
						code = code + ";";
					}
				}
			}
			else if (getterName.Length > 0)
			{
				// Fix the getter:
				int methodEnd = methodStart + memberName.Length;
				if (methodEnd == code.Length || StringFunctions.CharAt(code, methodEnd) != '(')
				{
					StringFunctions.ReplaceAt(ref code, methodStart, memberName.Length, getterName + "()");
				}
			}
		}
	}
	/// <summary>
	/// Uses the end of the member name as the starting position and converts the getter or setter
	/// only when that name is non-empty.
	/// </summary>
	internal static void ConvertProperty(ref string code, string memberName, string setterName, string getterName, int memberStart)
	{
		int memberEnd = memberStart + memberName.Length;
		ConvertProperty(ref code, memberName, memberStart, getterName.Length > 0, setterName.Length > 0, getterName, setterName, false, ref memberEnd);
	}
	/// <summary>
	/// Builds the getter and setter names from the keyword prefixes plus memberName. position,
	/// passed by ref, should be the index just after the member and returns where scanning can
	/// continue.
	/// </summary>
	internal static void ConvertProperty(ref string code, string memberName, int memberStart, bool convertGetter, bool convertSetter, ref int position)
	{
		string getter = Keywords.GetPrefix + memberName;
		string setter = Keywords.SetPrefix + memberName;

		ConvertProperty(ref code, memberName, memberStart, convertGetter, convertSetter, getter, setter, false, ref position);
	}
	private static void ConvertProperty(ref string code, string memberName, int memberStart, bool convertGetter, bool convertSetter, string getterName, string setterName, bool allowSkip, ref int position)
	{
		string memberValue, assignmentOp;

		if (IsMemberAssignment(code, memberName, memberStart, out memberValue, out assignmentOp))
		{
			// Fix the setter:
			if (convertSetter)
			{
				// With C# or VB source, an assignment to the member inside curly braces is left
				// untouched and position is not moved.
				if (App.SourceLanguage == CodeLanguage.CSharpCode || App.SourceLanguage == CodeLanguage.VBCode)
				{
					if (BracketHelper.IsInsideBrackets(code, memberStart, BracketType.Curly))
					{
						return;
					}
				}

				bool foundExtraSemicolon;
				// Possible extra ";":
				if (Extensions.EndsWith(code, ';'))
				{
					code = code.TrimEnd(';');
					memberValue = memberValue.TrimEnd(';');
					foundExtraSemicolon = true;
				}
				else
				{
					foundExtraSemicolon = false;
				}

				ConvertToSetterCall(ref code, memberName, memberStart, assignmentOp, memberValue, setterName);
				// When the setter call was written at memberStart, position is moved just past its
				// closing parenthesis, so the caller resumes after the whole call.
				if (memberStart + setterName.Length < code.Length && code[memberStart + setterName.Length] == '(')
				{
					int groupEnd = BracketHelper.FindMatchingClose(code, memberStart + setterName.Length, BracketType.Round);
					if (groupEnd > -1)
					{
						position = groupEnd + 1;
					}
				}

				if (foundExtraSemicolon)
				{
					code = code + ";";
				}
			}
		}
		else if (convertGetter)
		{
			// Fix the getter:
			if (position == code.Length || StringFunctions.CharAt(code, position) != '(')
			{
				StringFunctions.ReplaceAt(ref code, memberStart, memberName.Length, getterName + "()");
				position = position + (getterName.Length - memberName.Length + ("()".Length));
			}
		}

	}
	/// <summary>
	/// Folds an assignment into a setter call. It cuts the code at the assignment operator, moves
	/// any argument group that follows the member into the front of the argument list, and replaces
	/// the member with setterName(args, value). For compound operators the value is "current op
	/// value". Callers pass the operator found by IsMemberAssignment or IsIndexerAssignment.
	/// Example: "obj.Count += 2" with setCount gives "obj.setCount(obj.Count + 2)".
	/// </summary>
	internal static void ConvertToSetterCall(ref string code, string memberName, int memberStart, string assignmentOp, string assignedValue, string setterName)
	{
		bool foundExtraSemicolon = false;

		// Check for extra ";":
		if (Extensions.EndsWith(code, ';'))
		{
			code = code.TrimEnd(';');
			assignedValue = assignedValue.TrimEnd(';');
			foundExtraSemicolon = true;
		}

		string newCode;
		int assignmentIndex;

		int memberEnd = memberStart + memberName.Length;
		// An existing argument group after the member, such as the one ConvertIndexer builds,
		// makes the operator search start after its closing parenthesis, so an '=' inside the
		// arguments is not taken.
		if (StringFunctions.CharAt(code, memberEnd) == '(')
		{
			// There's a pre-existing group:
			int preGroupStart = code.IndexOf('(', memberEnd);
			int preGroupEnd = BracketHelper.FindMatchingClose(code, preGroupStart, BracketType.Round);
			if (preGroupEnd > -1)
			{
				assignmentIndex = StringFunctions.IndexOfInCode(code, assignmentOp, preGroupEnd, false, true, false);
			}
			else
			{
				assignmentIndex = StringFunctions.IndexOfInCode(code, assignmentOp, memberEnd, false, true, false);
			}
		}
		else
		{
			assignmentIndex = StringFunctions.IndexOfInCode(code, assignmentOp, memberEnd, false, true, false);
		}
		// Everything from the operator on is dropped; the right side survives only in
		// assignedValue.
		code = code.Substring(0, assignmentIndex).TrimEnd();
		string value = code;

		// Turn a "set" prefix into "get" for the current value:
		if (StringFunctions.StartsWith(value.Substring(memberStart).TrimStart(), "set"))
		{
			StringFunctions.ReplaceAt(ref value, memberStart, 1, "g");
		}
		value = value.TrimStart();

		// Extract the left side:
		string argsGroup;
		int argsStart, argsEnd;
		string args;
		// A left side ending in ')' has its last group cut out. Its trimmed contents plus ", "
		// become the leading arguments of the setter, and empty contents add nothing.
		if (code[code.Length - 1] == ')')
		{
			// Group object:
			argsEnd = code.Length - 1;
			argsStart = BracketHelper.FindMatchingOpen(code, argsEnd, BracketType.Round);
			args = BracketHelper.GetBracketContents(code, argsStart, argsEnd).Trim();

			if (args.Length > 0)
			{
				argsGroup = args + ", ";
			}
			else
			{
				argsGroup = "";
			}

			code = code.Remove(argsStart, 1 + argsEnd - argsStart);
		}
		else
		{
			// Plain object:
			argsGroup = "";
		}

		// Build new code:
		switch (assignmentOp)
		{
			case "=":
				newCode = setterName + "(" + argsGroup + assignedValue + ")";
				break;
			case "+=":
			case "-=":
			case "*=":
			case "/=":
			case "&=":
			case "|=":
			case "^=":
				// The arithmetic operator is the first character of the compound operator, e.g.
				// '+' from "+=".
				char op = assignmentOp[0];
				newCode = setterName + "(" + argsGroup + value + " " + op + " " + assignedValue + ")";
				break;
			default:
				return;
		}

		StringFunctions.ReplaceAt(ref code, memberStart, memberName.Length, newCode);
		if (foundExtraSemicolon)
		{
			code = code + ";";
		}
	}
	/// <summary>
	/// Looks right after the member, skipping whitespace, for "=" (but not "==") or one of seven
	/// compound operators. When one is found it sets value to the trimmed rest of the code and
	/// returns true. With C# source, a plain '=' inside curly braces still returns true but with an
	/// empty value.
	/// </summary>
	internal static bool IsMemberAssignment(string code, string memberName, int memberStart, out string value, out string assignmentOp)
	{
		value = "";
		assignmentOp = "";

		string group = GlobalMembers.GetLastExpression(code, memberStart + memberName.Length, OperatorPrecedence.None);

		// VB uses '=' for both assignment and comparison, so in VB source an assignment counts
		// only when the expression ending at the member has nothing but whitespace before it.
		if (App.SourceLanguage == CodeLanguage.VBCode && code.Substring(0, memberStart - (group.Length - memberName.Length)).Trim().Length > 0)
		{
			return false;
		}

		string afterValue = code.Substring(memberStart + memberName.Length).TrimStart();
		if (Extensions.StartsWith(afterValue, '=') && !StringFunctions.StartsWith(afterValue, "=="))
		{
			// Simple assignment (not ==):
			assignmentOp = "=";
		}
		else if (StringFunctions.StartsWith(afterValue, "+="))
		{
			assignmentOp = "+=";
		}
		else if (StringFunctions.StartsWith(afterValue, "-="))
		{
			assignmentOp = "-=";
		}
		else if (StringFunctions.StartsWith(afterValue, "*="))
		{
			assignmentOp = "*=";
		}
		else if (StringFunctions.StartsWith(afterValue, "/="))
		{
			assignmentOp = "/=";
		}
		else if (StringFunctions.StartsWith(afterValue, "&="))
		{
			assignmentOp = "&=";
		}
		else if (StringFunctions.StartsWith(afterValue, "|="))
		{
			assignmentOp = "|=";
		}
		else if (StringFunctions.StartsWith(afterValue, "^="))
		{
			assignmentOp = "^=";
		}

		if (assignmentOp.Length > 0)
		{
			// The operator's position is searched again from the end of the member, and the value
			// is everything after it.
			int equalsIndex = StringFunctions.IndexOfInCode(code, assignmentOp, memberStart + memberName.Length);

			if (App.SourceLanguage == CodeLanguage.CSharpCode)
			{
				if (assignmentOp == "=" && BracketHelper.IsInsideBrackets(code, equalsIndex, BracketType.Curly))
				{
					value = "";
				}
				else
				{
					value = code.Substring(equalsIndex + assignmentOp.Length).Trim();
				}
			}
			else
			{
				value = code.Substring(equalsIndex + assignmentOp.Length).Trim();
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// Same detection as IsMemberAssignment, but the operator must follow the ']' that closes the
	/// bracket at groupStart. In VB source it returns false when the text before the '[' is exactly
	/// the expression that ends there. The value is never cleared for curly braces here.
	/// </summary>
	internal static bool IsIndexerAssignment(string code, int groupStart, out string value, out string assignmentOp)
	{
		value = "";
		assignmentOp = "";

		string group = GlobalMembers.GetLastExpression(code, groupStart, OperatorPrecedence.None);

		if (App.SourceLanguage == CodeLanguage.VBCode && code.Substring(0, groupStart).Trim() == group)
		{
			return false;
		}

		int closeBrace = BracketHelper.FindMatchingClose(code, groupStart, BracketType.Square);
		if (closeBrace > -1)
		{
			string afterValue = code.Substring(closeBrace + 1).TrimStart();
			if (Extensions.StartsWith(afterValue, '=') && !StringFunctions.StartsWith(afterValue, "=="))
			{
				assignmentOp = "=";
			}
			else if (StringFunctions.StartsWith(afterValue, "+="))
			{
				assignmentOp = "+=";
			}
			else if (StringFunctions.StartsWith(afterValue, "-="))
			{
				assignmentOp = "-=";
			}
			else if (StringFunctions.StartsWith(afterValue, "*="))
			{
				assignmentOp = "*=";
			}
			else if (StringFunctions.StartsWith(afterValue, "/="))
			{
				assignmentOp = "/=";
			}
			else if (StringFunctions.StartsWith(afterValue, "&="))
			{
				assignmentOp = "&=";
			}
			else if (StringFunctions.StartsWith(afterValue, "|="))
			{
				assignmentOp = "|=";
			}
			else if (StringFunctions.StartsWith(afterValue, "^="))
			{
				assignmentOp = "^=";
			}

			if (assignmentOp.Length > 0)
			{
				int equalsIndex = StringFunctions.IndexOfInCode(code, assignmentOp, closeBrace + 1);
				value = code.Substring(equalsIndex + assignmentOp.Length).Trim();

				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Turns each unqualified single-argument call into a member access. A simple identifier
	/// argument is used bare and any other expression is parenthesised, and "()" is appended when
	/// asMethod is true. Example: "len(s)" with member Length gives "s.Length"; "len(a + b)" gives
	/// "(a + b).Length".
	/// </summary>
	internal static void ConvertFunctionToMember(ref string code, string functionName, string memberName, bool asMethod)
	{
		int start = -1;
		while ((start = StringFunctions.IndexOfUnqualifiedWord(code, functionName, start + 1, true, true, false)) > -1)
		{
			string group;
			int groupEnd = GlobalMembers.GetInitializerStartIndex(code, start, functionName, out group);
			if (groupEnd > -1)
			{
				// The index returned by GetInitializerStartIndex is used as the call's opening
				// parenthesis; calls with empty or multiple arguments are left alone.
				string expr = BracketHelper.GetBracketContents(code, groupEnd, BracketType.Round).Trim();
				if (expr.Length > 0)
				{
					string[] args = StringFunctions.SplitOutsideBrackets(expr, ',', false);
					if (args.Length == 1)
					{
						int groupExprEnd = BracketHelper.FindMatchingClose(code, groupEnd, BracketType.Round);
						if (IdentifierHelper.IsSimpleIdentifier(expr))
						{
							StringFunctions.ReplaceAt(ref code, start, 1 + groupExprEnd - start, expr + '.' + memberName + (asMethod ? "()" : ""));
						}
						else
						{
							StringFunctions.ReplaceAt(ref code, start, 1 + groupExprEnd - start, '(' + expr + ")." + memberName + (asMethod ? "()" : ""));
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Renames each unqualified call of oldName whose argument count equals argCount and returns
	/// true if any was renamed. Count 0 matches only empty parentheses. For an unqualified
	/// conversion function it returns false at the first matching call, leaving that call and all
	/// later ones unchanged.
	/// </summary>
	internal static bool ReplaceFunctionName(ref string code, string oldName, string newName, int argCount)
	{
		// When arguments are expected but the code has no '(' at all, no call can match.
		if (argCount > 0 && code.IndexOf('(') == -1)
		{
			return false;
		}
		bool foundAssignment = false;

		int start = -1;
		while ((start = StringFunctions.IndexOfUnqualifiedWord(code, oldName, start + 1, false, true, false)) > -1)
		{
			string group;
			int groupEnd = GlobalMembers.GetInitializerStartIndex(code, start, oldName, out group);

			if (groupEnd > -1)
			{
				string expr = BracketHelper.GetBracketContents(code, groupEnd, BracketType.Round).Trim();
				if (expr.Length > 0 || argCount <= 0)
				{
					if (expr.Length > 0 && argCount == 0)
					{
						continue;
					}

					if ((expr.Length == 0 && argCount == 0) || StringFunctions.SplitOutsideBrackets(expr, ',', false).Length == argCount)
					{
						if (oldName.IndexOf('.') == -1 && CSharpMethods.IsConversionFunction(oldName))
						{
							return false;
						}
						StringFunctions.ReplaceAt(ref code, start, oldName.Length, newName);
						foundAssignment = true;
					}
				}
			}
		}

		return foundAssignment;
	}
	/// <summary>
	/// Turns "object.member" (or any ".member" for AnyObject) into functionName(operand) when the
	/// member is not followed by '(', or always with VB source. An empty objectName returns without
	/// changes. With scope Static and a named object, only an operand exactly equal to objectName
	/// is converted.
	/// </summary>
	internal static void ConvertMemberToFunction(ref string code, string objectName, string memberName, string functionName, string scope)
	{
		// Fix some other calls:
		string methodName;
		if (objectName == AnyObject)
		{
			methodName = "." + memberName;
		}
		else
		{
			if (objectName.Length == 0)
			{
				return;
			}
			methodName = objectName + "." + memberName;
		}

		int start = -1;
		while ((start = StringFunctions.IndexOfInCode(code, methodName, start + 1, false, true, false)) > -1)
		{
			// The first '.' at or after the match; the operand is the expression that ends there.
			int dotIndex = code.IndexOf('.', start);
			if (App.SourceLanguage == CodeLanguage.VBCode || StringFunctions.CharAt(code, dotIndex + 1 + memberName.Length) != '(')
			{
				string operand = GlobalMembers.GetLastExpression(code, dotIndex, OperatorPrecedence.None).Trim();
				if (operand.Length > 0)
				{
					if (scope != Keywords.Static || objectName == AnyObject || operand == objectName)
					{
						// The operand's last occurrence before the dot starts the span, and
						// dotIndex + memberName.Length is the member's last character. Example: "n
						// = s.Length" with function len replaces "s.Length" and gives "n =
						// len(s)".
						int operStart = StringFunctions.LastIndexOfInCode(code, operand, dotIndex);
						int operEnd = dotIndex + memberName.Length;

						StringFunctions.ReplaceAt(ref code, operStart, 1 + operEnd - operStart, functionName + "(" + operand.Trim() + ")");
					}
				}
			}
		}
	}
	/// <summary>
	/// Turns "Type.member" into "Type.method()" when the member is not followed by '(', or always
	/// with VB source. With scope Static the expression before the dot must equal typeName, so a
	/// longer qualified path ending in the type name is skipped.
	/// </summary>
	internal static void ConvertStaticMemberToCall(ref string code, string typeName, string memberName, string methodName, string scope)
	{
		// Fix some static members without a group:
		int start = -1;
		while ((start = StringFunctions.IndexOfInCode(code, typeName + "." + memberName, start + 1, false, true, false)) > -1)
		{
			int dotIndex = code.IndexOf('.', start);
			string member = GlobalMembers.GetLastExpression(code, dotIndex, OperatorPrecedence.None).Trim();
			if (scope != Keywords.Static || member == typeName)
			{
				if (App.SourceLanguage == CodeLanguage.VBCode || StringFunctions.CharAt(code, dotIndex + 1 + memberName.Length) != '(')
				{
					StringFunctions.ReplaceAt(ref code, dotIndex + 1, memberName.Length, methodName + "()");
				}
			}
		}
	}
	/// <summary>
	/// Turns each "operand.method()" into "function(operand)"; with a C++ target, "-&gt;method()"
	/// is converted the same way. Returns true if any call was rewritten. operEnd is the index of
	/// the ')' of the first "()" at or after the match.
	/// </summary>
	internal static bool ConvertMethodToFunction(ref string code, string methodName, string functionName)
	{
		bool foundMethod = false;
		int start = -1;
		while ((start = StringFunctions.IndexOfInCode(code, '.' + methodName + "()", start + 1, false, true, false)) > -1)
		{
			string operand = GlobalMembers.GetLastExpression(code, start, OperatorPrecedence.None).Trim();
			if (operand.Length > 0)
			{
				int operStart = StringFunctions.LastIndexOfInCode(code, operand, start);
				int operEnd = StringFunctions.IndexOfInCode(code, "()", start) + 1;
				StringFunctions.ReplaceAt(ref code, operStart, 1 + operEnd - operStart, functionName + "(" + operand.Trim() + ")");
				foundMethod = true;
			}
		}

		// Fix '->' also:
		if (App.TargetLanguage == CodeLanguage.CPlusCode)
		{
			start = -1;
			while ((start = StringFunctions.IndexOfInCode(code, "->" + methodName + "()", start + 1, false, true, false)) > -1)
			{
				string operand = GlobalMembers.GetLastExpression(code, start, OperatorPrecedence.None).Trim();
				if (operand.Length > 0)
				{
					int operStart = StringFunctions.LastIndexOfInCode(code, operand, start);
					int operEnd = StringFunctions.IndexOfInCode(code, "()", start) + 1;
					StringFunctions.ReplaceAt(ref code, operStart, 1 + operEnd - operStart, functionName + "(" + operand.Trim() + ")");
					foundMethod = true;
				}
			}
		}

		return foundMethod;
	}
	/// <summary>
	/// Turns each unqualified "function()" with empty parentheses into the bare memberName and
	/// returns true if any was found. Example: "count()" with member size gives "size".
	/// </summary>
	internal static bool ConvertEmptyCallToMember(ref string code, string functionName, string memberName)
	{
		bool foundMethod = false;
		int start = -1;
		while ((start = StringFunctions.IndexOfUnqualifiedWord(code, functionName, start + 1, false, true, false)) > -1)
		{
			string group;
			int groupEnd = GlobalMembers.GetInitializerStartIndex(code, start, functionName, out group);
			if (groupEnd > -1)
			{
				string expr = BracketHelper.GetBracketContents(code, groupEnd, BracketType.Round).Trim();
				if (expr.Length == 0)
				{
					int groupExprEnd = BracketHelper.FindMatchingClose(code, groupEnd, BracketType.Round);
					if (groupExprEnd > -1)
					{
						// The ')' is removed before the '(' so that groupEnd, which lies to the
						// left, is still correct for the second removal.
						code = code.Remove(groupExprEnd, 1);
						code = code.Remove(groupEnd, 1);
					}
					StringFunctions.ReplaceAt(ref code, start, functionName.Length, memberName);
					foundMethod = true;
				}
			}
		}

		return foundMethod;
	}
	/// <summary>
	/// At start, "object.method(x)" with exactly one argument becomes "object[x]", or "object(x)"
	/// for a VB target. The result is true whenever the prefix matches at start, even when the
	/// argument count leaves the text unchanged.
	/// </summary>
	internal static bool ConvertGetterToIndex(ref string code, string objectName, int start, string methodName)
	{
		// Convert a one-argument method call into element access:
		if (StringFunctions.StartsWith(code.Substring(start), objectName + '.' + methodName + '('))
		{
			int openIndex = code.IndexOf('(', start + objectName.Length + 1 + methodName.Length);
			int closeIndex = BracketHelper.FindMatchingClose(code, openIndex, BracketType.Round);
			if (closeIndex > -1)
			{
				string expr = BracketHelper.GetBracketContents(code, openIndex, closeIndex).Trim();
				if (expr.Length > 0)
				{
					string[] args = StringFunctions.SplitOutsideBrackets(expr, ',', false);
					if (args.Length == 1)
					{
						if (App.TargetLanguage == CodeLanguage.VBCode)
						{
							StringFunctions.ReplaceAt(ref code, start, 1 + closeIndex - start, objectName + '(' + args[0].Trim() + ')');
						}
						else
						{
							StringFunctions.ReplaceAt(ref code, start, 1 + closeIndex - start, objectName + '[' + args[0].Trim() + ']');
						}
					}
				}
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// Turns a one-argument setter call into "object.member = value" or "member = value". The call
	/// must begin the code after leading whitespace. Its ')' must be the last character (VB target)
	/// or the second to last (any target, leaving one trailing character such as ';'). Example:
	/// "x.setName(n);" with member Name gives "x.Name = n;".
	/// </summary>
	internal static bool ConvertSetterCallToAssignment(ref string code, string objectName, string methodName, string memberName)
	{
		// Convert a one-argument setter call into an assignment:
		int start = StringFunctions.IndexOfInCode(code, objectName + "." + methodName + "(", 0, false, true, false);
		bool haveObjName = true;
		// With an empty objectName the search string is ".method(". If that is absent, a bare
		// "method(" at the start of the code is used instead and no object is written.
		if (start == -1 && string.IsNullOrEmpty(objectName))
		{
			if (!StringFunctions.StartsWith(code.TrimStart(), methodName + '('))
			{
				return false;
			}
			start = StringFunctions.IndexOfInCode(code, methodName + "(", 0, false, true, false);
			haveObjName = false;
		}
		else
		{
			if (!string.IsNullOrEmpty(objectName))
			{
				if (!StringFunctions.StartsWith(code.TrimStart(), objectName + "." + methodName + '('))
				{
					return false;
				}
			}
			else
			{
				// With an empty objectName and ".method(" found, the expression before the dot
				// must itself begin the code. The replacement then starts at the dot and keeps
				// that operand in front.
				string prevOperand = GlobalMembers.GetLastExpression(code, start, OperatorPrecedence.None);
				if (prevOperand.Length > 0)
				{
					StringFunctions.LastIndexOfInCode(code, prevOperand, start);
					if (!StringFunctions.StartsWith(code.TrimStart(), prevOperand + "." + methodName + '('))
					{
						return false;
					}
				}
			}
			haveObjName = true;
		}

		if (start > -1)
		{
			int methodOpenParen;
			if (haveObjName)
			{
				methodOpenParen = code.IndexOf('(', start + objectName.Length + 1 + methodName.Length);
			}
			else
			{
				methodOpenParen = code.IndexOf('(', start + methodName.Length);
			}
			int methodCloseParen = BracketHelper.FindMatchingClose(code, methodOpenParen, BracketType.Round);
			if (methodCloseParen > -1)
			{
				string expr = BracketHelper.GetBracketContents(code, methodOpenParen, methodCloseParen).Trim();
				if (expr.Length > 0)
				{
					string[] args = StringFunctions.SplitOutsideBrackets(expr, ',', false);
					if (args.Length == 1)
					{
						bool foundAssignment;

						if (App.TargetLanguage == CodeLanguage.VBCode && methodCloseParen == code.Length - 1)
						{
							foundAssignment = true;
						}
						else if (methodCloseParen == code.Length - 2)
						{
							foundAssignment = true;
						}
						else
						{
							foundAssignment = false;
						}

						if (foundAssignment)
						{
							if (haveObjName)
							{
								StringFunctions.ReplaceAt(ref code, start, 1 + methodCloseParen - start, objectName + '.' + memberName + " = " + expr);
							}
							else
							{
								StringFunctions.ReplaceAt(ref code, start, 1 + methodCloseParen - start, memberName + " = " + expr);
							}
							return true;
						}
					}
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Turns "object.method(k, v)" with exactly two arguments into "object[k] = v", or "object(k) =
	/// v" for a VB target. It uses the same end-of-statement rule as ConvertSetterCallToAssignment,
	/// but the call may appear anywhere in the code. The result is true whenever the call text is
	/// found, even if nothing was rewritten.
	/// </summary>
	internal static bool ConvertSetterToIndex(ref string code, string objectName, string methodName)
	{
		// Convert a two-argument setter call into an element assignment:
		int start = StringFunctions.IndexOfInCode(code, objectName + "." + methodName + "(", 0, false, true, false);
		if (start > -1)
		{
			int methodOpenParen = code.IndexOf('(', start + objectName.Length + 1 + methodName.Length);
			int methodCloseParen = BracketHelper.FindMatchingClose(code, methodOpenParen, BracketType.Round);
			if (methodCloseParen > -1)
			{
				string expr = BracketHelper.GetBracketContents(code, methodOpenParen, methodCloseParen).Trim();
				if (expr.Length > 0)
				{
					string[] args = StringFunctions.SplitOutsideBrackets(expr, ',', false);
					if (args.Length == 2)
					{
						bool foundAssignment;

						if (App.TargetLanguage == CodeLanguage.VBCode && methodCloseParen == code.Length - 1)
						{
							foundAssignment = true;
						}
						else if (methodCloseParen == code.Length - 2)
						{
							foundAssignment = true;
						}
						else
						{
							foundAssignment = false;
						}

						if (foundAssignment)
						{
							if (App.TargetLanguage == CodeLanguage.VBCode)
							{
								StringFunctions.ReplaceAt(ref code, start, 1 + methodCloseParen - start, objectName + '(' + args[0].Trim() + ") = " + args[1].Trim());
							}
							else
							{
								StringFunctions.ReplaceAt(ref code, start, 1 + methodCloseParen - start, objectName + '[' + args[0].Trim() + "] = " + args[1].Trim());
							}
						}
					}
				}
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// Replaces each "function(args)" with its trimmed argument text when the comma-split count
	/// equals argCount. Example: "wrap(a)" with argCount 1 gives "a".
	/// </summary>
	internal static void RemoveFunctionWrapper(ref string code, string functionName, int argCount, bool matchCase)
	{
		if (code.IndexOf('(') > -1)
		{
			int start = -1;
			while ((start = StringFunctions.IndexOfUnqualifiedWord(code, functionName + '(', start + 1, false, matchCase, false)) > -1)
			{
				int methodOpenParen = code.IndexOf('(', start);
				int methodCloseParen = BracketHelper.FindMatchingClose(code, methodOpenParen, BracketType.Round);
				if (methodCloseParen > -1)
				{
					string expr = BracketHelper.GetBracketContents(code, methodOpenParen, methodCloseParen).Trim();
					if ((expr.Length == 0 && argCount == 0) || StringFunctions.SplitOutsideBrackets(expr, ',', false).Length == argCount)
					{
						StringFunctions.ReplaceAt(ref code, start, 1 + methodCloseParen - start, expr);
					}
				}
			}
		}
	}
	/// <summary>
	/// Turns each "function(arg)" into a cast to typeName. Matches are taken from the end of the
	/// code backwards, so rewrites never shift the positions of matches still to the left. The loop
	/// stops once a match at index 0 has been processed. Example: "toInt(s)" with type int gives
	/// "(int)s", or "safe_cast&lt;int&gt;(s)" for a C++ target.
	/// </summary>
	internal static void ConvertFunctionToCast(ref string code, string functionName, string typeName)
	{
		if (code.IndexOf('(') > -1)
		{
			int start = code.Length;
			while (start > 0 && (start = StringFunctions.LastIndexOfInCode(code, functionName + '(', start - 1, false, App.SourceLanguage != CodeLanguage.VBCode)) > -1)
			{
				int methodOpenParen = code.IndexOf('(', start);
				int methodCloseParen = BracketHelper.FindMatchingClose(code, methodOpenParen, BracketType.Round);
				// A call followed by '.' is wrapped in parentheses first, so the cast covers the
				// whole call. Example: "f(x).y" becomes "(f(x)).y" and then "((T)(x)).y". start is
				// then incremented to keep pointing at the function name.
				if (methodCloseParen > -1 && code.Length > methodCloseParen + 1 && code[methodCloseParen + 1] == '.')
				{
					code = code.Insert(methodCloseParen, ")");
					code = code.Insert(start, "(");
					start++;
				}
				else if (App.TargetLanguage != CodeLanguage.CPlusCode)
				{
					// Outside C++, parentheses around an argument with no operator are dropped, so
					// the cast applies directly to it.
					string methodArgs = BracketHelper.GetBracketContents(code, methodOpenParen, methodCloseParen).Trim();
					if (!GlobalMembers.ContainsOperator(methodArgs))
					{
						// Delete parentheses around single argument:
						code = code.Remove(methodCloseParen, 1);
						code = code.Remove(methodOpenParen, 1);
					}
				}

				// Add cast:
				if (App.TargetLanguage == CodeLanguage.CPlusCode)
				{
					StringFunctions.ReplaceAt(ref code, start, functionName.Length, "safe_cast<" + typeName + ">");
				}
				else
				{
					StringFunctions.ReplaceAt(ref code, start, functionName.Length, "(" + typeName + ")");
				}
			}
		}
	}
	/// <summary>
	/// Replaces each "left operatorText right" with functionName(left, right), adding extraArgument
	/// as a third argument when given. A match whose preceding word equals excludedWord, ignoring
	/// case, is skipped. Operands have one layer of outer parentheses stripped, so "(a) ^ (b)"
	/// becomes "f(a, b)".
	/// </summary>
	internal static void ConvertOperatorToCall(ref string code, string operatorText, string functionName, string extraArgument, bool wholeWordOnly, string excludedWord)
	{
		int lastOpIndex = -1;
		string left, right;
		int indexLeft, indexRight, indexEnd;

		while (code.Length > lastOpIndex + 1 && (lastOpIndex = StringFunctions.IndexOfInCode(code, operatorText, lastOpIndex + 1, wholeWordOnly, false, false)) > -1)
		{
			if (!string.IsNullOrEmpty(excludedWord) && StringFunctions.EqualsIgnoreCase(StringFunctions.LastWord(code.Substring(0, lastOpIndex)), excludedWord))
			{
				continue;
			}

			// Look for left/right operand:
			if (operatorText == "^")
			{
				// For "^" the operands are bounded at unary precedence, so only the
				// tightest-binding expression on each side is taken; other operators use the
				// widest bound.
				left = GlobalMembers.GetLastExpression(code, lastOpIndex, OperatorPrecedence.UnaryOps);
			}
			else
			{
				left = GlobalMembers.GetLastExpression(code, lastOpIndex, OperatorPrecedence.None);
			}
			if (left.Trim().Length > 0)
			{
				// Expand a compound assignment:
				if (lastOpIndex + 1 < code.Length && code[lastOpIndex + 1] == '=')
				{
					// A compound "left op= right" is rewritten as "left = left op right" first,
					// and the operator index is moved to the new operator. Example: "x ^= 2" with
					// left x gives prefix length 1, plus 3, plus 1, plus 1, so index 6 points at
					// '^' in "x = x ^ 2". With pow this ends as "x = pow(x, 2)".
					int rewrittenOpIndex = code.Substring(0, lastOpIndex).TrimEnd().Length + " = ".Length + left.Trim().Length + 1;
					code = code.Substring(0, lastOpIndex).TrimEnd() + " = " + left.Trim() + " " + operatorText + " " + code.Substring(lastOpIndex + 2).TrimStart();
					lastOpIndex = rewrittenOpIndex;
				}
				if (operatorText == "^")
				{
					right = GlobalMembers.GetNextExpression(code, lastOpIndex + operatorText.Length - 1, OperatorPrecedence.UnaryOps);
				}
				else
				{
					right = GlobalMembers.GetNextExpression(code, lastOpIndex + operatorText.Length - 1, OperatorPrecedence.None);
				}
				if (right.Trim().Length > 0)
				{
					// The left operand's last occurrence before the operator starts the span, so
					// after a compound expansion the copy on the right of '=' is the one replaced.
					indexLeft = StringFunctions.LastIndexOfInCode(code, left, lastOpIndex);
					indexRight = StringFunctions.IndexOfInCode(code, right, lastOpIndex);
					indexEnd = indexRight + right.Length;

					string leftValue = GlobalMembers.StripOuterParentheses(left.Trim());
					string rightValue = GlobalMembers.StripOuterParentheses(right.Trim());

					// Replace operator with a call:
					if (!string.IsNullOrEmpty(extraArgument))
					{
						StringFunctions.ReplaceAt(ref code, indexLeft, indexEnd - indexLeft, functionName + '(' + leftValue + ", " + rightValue + ", " + extraArgument + ')');
					}
					else
					{
						StringFunctions.ReplaceAt(ref code, indexLeft, indexEnd - indexLeft, functionName + '(' + leftValue + ", " + rightValue + ')');
					}
				}
			}
		}
	}
	/// <summary>
	/// Turns each "function(args)" whose argument count equals argCount into "(new
	/// Type(args)).member". Empty parentheses match unless argCount is positive.
	/// </summary>
	internal static void ConvertFunctionToNewMember(ref string code, string functionName, string memberName, string typeName, int argCount)
	{
		// Convert a function call into a member of a new object:
		if (code.IndexOf('(') > -1)
		{
			int start = -1;
			while ((start = StringFunctions.IndexOfUnqualifiedWord(code, functionName + '(', start + 1, false, true, false)) > -1)
			{
				int methodOpenParen = code.IndexOf('(', start);
				int methodCloseParen = BracketHelper.FindMatchingClose(code, methodOpenParen, BracketType.Round);
				if (methodCloseParen != -1)
				{
					var value = BracketHelper.GetBracketContents(code, methodOpenParen, methodCloseParen).Trim();
					if (string.IsNullOrEmpty(value))
					{
						// Not a match:
						if (argCount > 0)
						{
							continue;
						}
					}
					else
					{
						string[] args = StringFunctions.SplitOutsideBrackets(value, ',', false);
						// Not a match:
						if (args.Length != argCount)
						{
							continue;
						}
					}
					StringFunctions.ReplaceAt(ref code, start, 1 + methodCloseParen - start, "(" + Keywords.New + ' ' + typeName + "(" + value + "))." + memberName);
				}
			}
		}
	}
	/// <summary>
	/// Reverse of ConvertFunctionToNewMember: "new Type(args).member" or "(new Type(args)).member"
	/// becomes "function(args)" when the argument count matches. Example: "(new Foo(a)).Bar" with
	/// member Bar and function f gives "f(a)".
	/// </summary>
	internal static void ConvertNewMemberToFunction(ref string code, string memberName, string functionName, string typeName, int argCount)
	{
		// Convert a member of a new object into a function call:
		if (code.IndexOf('(') > -1)
		{
			int start = -1;
			while ((start = StringFunctions.IndexOfUnqualifiedWord(code, Keywords.New + ' ' + typeName + '(', start + 1, false, false, false)) > -1)
			{
				int methodOpenParen = code.IndexOf('(', start);
				int methodCloseParen = BracketHelper.FindMatchingClose(code, methodOpenParen, BracketType.Round);
				if (methodCloseParen != -1 && methodCloseParen + 1 < code.Length)
				{
					int operStart, operEnd;

					if (StringFunctions.StartsWith(code.Substring(methodCloseParen + 1), '.' + memberName))
					{
						operStart = start;
					}
					else
					{
						// Not a match:
						if (!StringFunctions.StartsWith(code.Substring(methodCloseParen + 1), ")." + memberName) || StringFunctions.CharAt(code, start - 1) != '(')
						{
							continue;
						}
						int backOp = code.LastIndexOf('(', start);
						operStart = backOp;
					}

					// The span ends after the first occurrence of the member name that follows the
					// constructor's closing parenthesis.
					operEnd = StringFunctions.IndexOfInCode(code, memberName, methodCloseParen) + memberName.Length;

					string value = BracketHelper.GetBracketContents(code, methodOpenParen, BracketType.Round).Trim();
					if (string.IsNullOrEmpty(value))
					{
						// Not a match:
						if (argCount > 0)
						{
							continue;
						}
					}
					else
					{
						string[] args = StringFunctions.SplitOutsideBrackets(value, ',', false);
						// Not a match:
						if (args.Length != argCount)
						{
							continue;
						}
					}
					StringFunctions.ReplaceAt(ref code, operStart, operEnd - operStart, functionName + "(" + value + ")");
				}
			}
		}
	}
}
