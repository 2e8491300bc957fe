/*
 * Infers the types of expressions held as source text, and maps type names among the VB, C#, Java
 * and C++ spellings through the PrimitiveType enum. TryGetExpressionType drives the work: it
 * unwraps parentheses and unary signs, splits on binary operators and types each operand
 * recursively. It then tries shape tests, conversions and casts, new expressions, array
 * initializers, LINQ queries and member lookups. Four static dictionaries keyed by trimmed text
 * memoize its stages. The FindType and Matches helpers resolve short type names against qualified
 * ones through namespace nesting, imports and aliases, in that order.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Collections;
using InstantCSharp;


/// <summary>
/// All members are static. The caches below are plain Dictionary instances with no locking, and
/// every caller of TryGetExpressionType shares them.
/// </summary>
internal static class TypeInference
{
	/// <summary>
	/// Member names that IsIntegralMember treats as int when they follow a dot with no call
	/// parentheses, for example list.Count or s.Length.
	/// </summary>
	internal static readonly List<string> IntPropertyNames;
	/// <summary>
	/// Methods whose call IsIntegralMember types by ReturnType. Entries built with true match only
	/// after a dot. The VB functions added later with false also match bare, as in Len(s).
	/// </summary>
	internal static readonly List<MethodReturnType> IntReturningMethods;
	/// <summary>
	/// Member names typed as string when read after a dot, unless IsStringMember finds that the
	/// owner is an enum type.
	/// </summary>
	internal static readonly List<string> StringPropertyNames;
	/// <summary>
	/// Methods that return string when called with no arguments. IsStringMember accepts them with
	/// '()' or with no parentheses at all. IsCharValue uses the same list to tell a VB call from an
	/// index.
	/// </summary>
	internal static readonly List<string> StringParameterlessMethods;
	/// <summary>
	/// Methods that return string when called with a non-empty argument list, as in s.Substring(1).
	/// </summary>
	internal static readonly List<string> StringMethodsWithArguments;
	/// <summary>
	/// Property names that IsBooleanMember accepts after a dot when the owner is not an enum type,
	/// as in button.Visible.
	/// </summary>
	internal static readonly List<string> BooleanPropertyNames;
	/// <summary>
	/// Method names that IsBooleanMember accepts only when the call has a non-empty argument list,
	/// as in s.StartsWith(x).
	/// </summary>
	internal static readonly List<string> BooleanMethodNames;
	/// <summary>
	/// Math functions whose result type GetValueTypeName takes from the first argument, so
	/// Math.Max(a, b) with an int a is int.
	/// </summary>
	internal static readonly HashSet<string> MathFunctionNames = new HashSet<string> { "Abs", "Ceiling", "DivRem", "Floor", "Max", "Min", "Round", "Truncate" };
	internal static readonly HashSet<string> LowerCaseMathFunctionNames = new HashSet<string> { "abs", "max", "min", "round" };
	/// <summary>
	/// Operators that TryGetExpressionType splits on, tried in this order. The first one present
	/// past index 0 that splits into two or more operands decides the typing. For example, 'a - b *
	/// c' splits on '-', and 'b * c' is then typed by a recursive call.
	/// </summary>
	private static readonly char[] BinaryOperators = new char[] { '-', '+', '/', '*', '&', '|', '^', '%' };
	/// <summary>
	/// Results of GetValueTypeName per trimmed expression. A null value records that the shape
	/// tests found nothing, so they are not run again for that text.
	/// </summary>
	private static Dictionary<string, string> valueTypeCache = new Dictionary<string, string>();
	/// <summary>
	/// Results of TryGetConversionType per trimmed expression. A null value marks text that is
	/// known not to be a conversion or cast form.
	/// </summary>
	private static Dictionary<string, ExpressionTypeParts> conversionTypeCache = new Dictionary<string, ExpressionTypeParts>();
	/// <summary>
	/// Results of GetNewExpressionType per trimmed expression. A null value marks text that is not
	/// a 'new' expression.
	/// </summary>
	private static Dictionary<string, ExpressionTypeParts> newExpressionTypeCache = new Dictionary<string, ExpressionTypeParts>();
	/// <summary>
	/// Final results of TryGetExpressionType. A null value caches a definite failure, and this is
	/// the only cache that can make a cached lookup return false. ClearCache empties only this one.
	/// </summary>
	private static Dictionary<string, ExpressionTypeParts> expressionTypeCache = new Dictionary<string, ExpressionTypeParts>();
	/// <summary>
	/// Namespaces that MatchesQualifiedName tries in front of a short name, but only when the
	/// PreprocessDirectiveStack flag tested there is set.
	/// </summary>
	private static readonly List<string> SystemNamespaces;
	/// <summary>
	/// Fills the lookup lists once, before the class is first used.
	/// </summary>
	static TypeInference()
	{
		SystemNamespaces = new List<string> { "System", "System.Collections", "System.Collections.Generic", "System.ComponentModel", "System.Configuration",
		"System.Data", "System.Diagnostics", "System.Drawing", "System.Globalization", "System.IO", "System.Linq", "System.Management", "System.Net",
		"System.Reflection", "System.Resources", "System.Runtime", "System.Security", "System.Text", "System.Threading", "System.Web", "System.Xml" };

		IntPropertyNames = new List<string> { "Capacity", "Count", "Length", "Index", "Width", "Height" };

		// IsIntegralMember returns on the first entry that matches, so entry order decides when
		// several names could match. For example, ToInt16 gives Short and ToUInt64 gives
		// UnsignedLong.
		IntReturningMethods = new List<MethodReturnType>
		{
			new MethodReturnType("Count", PrimitiveType.Int, true),
			new MethodReturnType("ToInt16", PrimitiveType.Short, true),
			new MethodReturnType("ToInt32", PrimitiveType.Int, true),
			new MethodReturnType("ToInt64", PrimitiveType.Long, true),
			new MethodReturnType("ToUInt16", PrimitiveType.UnsignedShort, true),
			new MethodReturnType("ToUInt32", PrimitiveType.UnsignedInt, true),
			new MethodReturnType("ToUInt64", PrimitiveType.UnsignedLong, true),
			new MethodReturnType("IndexOf", PrimitiveType.Int, true),
			new MethodReturnType("IndexOfAny", PrimitiveType.Int, true),
			new MethodReturnType("LastIndexOf", PrimitiveType.Int, true),
			new MethodReturnType("LastIndexOfAny", PrimitiveType.Int, true)
		};
		// VB runtime functions, added with false so they are also recognized without a qualifier,
		// as in Len(s) or InStr(a, b).
		IntReturningMethods.Add(new MethodReturnType("Asc", PrimitiveType.Int, false));
		IntReturningMethods.Add(new MethodReturnType("AscW", PrimitiveType.Int, false));
		IntReturningMethods.Add(new MethodReturnType("Len", PrimitiveType.Int, false));
		IntReturningMethods.Add(new MethodReturnType("InStr", PrimitiveType.Int, false));
		IntReturningMethods.Add(new MethodReturnType("InStrRev", PrimitiveType.Int, false));
		IntReturningMethods.Add(new MethodReturnType("LBound", PrimitiveType.Int, false));
		IntReturningMethods.Add(new MethodReturnType("UBound", PrimitiveType.Int, false));

		StringPropertyNames = new List<string> { "Name", "Text" };

		StringParameterlessMethods = new List<string> { "Trim", "TrimEnd", "TrimStart", "ToUpper", "ToLower", "ToString" };

		StringMethodsWithArguments = new List<string> { "Substring", "Trim", "TrimEnd", "TrimStart", "ToString" };

		BooleanPropertyNames = new List<string> { "Enabled", "Visible" };

		BooleanMethodNames = new List<string> { "Contains", "Equals", "Exists", "StartsWith", "EndsWith" };
	}
	/// <summary>
	/// True only when full inference gives a plain char type name with no generic or array part, so
	/// char[] or Nullable&lt;char&gt; give false.
	/// </summary>
	internal static bool IsCharExpression(string expression)
	{
		string typeName, genericPart, arrayPart;
		if(TryGetExpressionType(expression, true, out typeName, out genericPart, out arrayPart) && GetDataType(typeName) == PrimitiveType.Char && genericPart.Length == 0 && arrayPart.Length == 0)
			return true;

		return false;
	}
	/// <summary>
	/// Recognizes char-typed text from its shape alone, without the caches. The tests run from the
	/// cheapest literal checks to bracket matching, and the first match returns true.
	/// </summary>
	internal static bool IsCharValue(string expression)
	{
		if(StringFunctions.IsCharStringLiteral(expression))
			return true;

		if(StringFunctions.IsCharLiteral(expression))
			return true;

		// Matches ChrW and Chr calls, bare or qualified by Microsoft.VisualBasic.Strings. The last
		// argument of StartsWithWord is true unless the source language is VB. The qualified forms
		// are tried only when the text holds a dot.
		if(StringFunctions.StartsWithWord(expression, "ChrW", false, App.SourceLanguage != CodeLanguage.VBCode)
			|| (Extensions.IndexOfChar(expression, '.') > -1 && StringFunctions.StartsWithWord(expression, "Microsoft.VisualBasic.Strings.ChrW", false, App.SourceLanguage != CodeLanguage.VBCode))
			|| StringFunctions.StartsWithWord(expression, "Chr", false, App.SourceLanguage != CodeLanguage.VBCode)
			|| (Extensions.IndexOfChar(expression, '.') > -1 && StringFunctions.StartsWithWord(expression, "Microsoft.VisualBasic.Strings.Chr", false, App.SourceLanguage != CodeLanguage.VBCode)))
			return true;

		// Indexing into a string gives a char. Square brackets count in any language; round
		// parentheses count only for VB source, where they also index.
		if((Extensions.EndsWith(expression, ']') || (Extensions.EndsWith(expression, ')') && App.SourceLanguage == CodeLanguage.VBCode)))
		{
			int openIndex;
			if(Extensions.EndsWith(expression, ']'))
				openIndex = BracketHelper.FindMatchingOpen(expression, expression.Length - 1, BracketType.Square);
			else
				openIndex = BracketHelper.FindMatchingOpen(expression, expression.Length - 1, BracketType.Round);

			// openIndex above 0 means text comes before the bracket, so there is an indexed
			// expression. For instance, name.Text[0] gives the indexed text name.Text, which
			// IsStringValue accepts.
			if(openIndex > 0)
			{
				string indexedExpression = expression.Substring(0, openIndex).TrimEnd();
				if(IsStringValue(indexedExpression))
				{
					// In VB, x.ToString(2) or x.Trim(...) is a call with arguments, not an index.
					// A string expression whose target ends in a parameterless string method name
					// is therefore rejected as a char.
					foreach(string methodName in StringParameterlessMethods)
					{
						if(StringFunctions.EndsWithWord(indexedExpression, "." + methodName))
						{
							return false;
						}
					}
					return true;
				}
			}
		}

		if(Extensions.IndexOfChar(expression, '.') > -1)
		{
			// VB ControlChars members are single characters, except CrLf and NewLine, which
			// IsStringValue treats as strings.
			if(StringFunctions.StartsWithWord(expression, "Microsoft.VisualBasic.ControlChars.")
				&& !StringFunctions.EqualsIgnoreCase(expression, "Microsoft.VisualBasic.ControlChars.CrLf")
				&& !StringFunctions.EqualsIgnoreCase(expression, "Microsoft.VisualBasic.ControlChars.NewLine"))
				return true;

			// A '.Chars[i]' indexer, as in s.Chars[0], gives a char.
			if(expression[expression.Length - 1] == ']')
			{
				int openIndex = BracketHelper.FindMatchingOpen(expression, expression.Length - 1, BracketType.Square);

				if(openIndex > -1 && Extensions.EndsWithOrdinal(expression.Substring(0, openIndex).TrimEnd(), ".Chars"))
					return true;
			}

			if(expression[expression.Length - 1] == ')')
			{
				int openIndex = BracketHelper.FindMatchingOpen(expression, expression.Length - 1, BracketType.Round);

				if(openIndex > -1)
				{
					// charAt is trusted only when Java is the source or target language, and
					// '.Chars(i)' only when VB is.
					if((App.SourceLanguage == CodeLanguage.JavaCode || App.TargetLanguage == CodeLanguage.JavaCode) && Extensions.EndsWithOrdinal(expression.Substring(0, openIndex).TrimEnd(), ".charAt"))
						return true;

					if((App.SourceLanguage == CodeLanguage.VBCode || App.TargetLanguage == CodeLanguage.VBCode) && Extensions.EndsWithOrdinal(expression.Substring(0, openIndex).TrimEnd(), ".Chars"))
						return true;
				}

				// Drops a System. qualifier from the local copy, so System.Char.ToUpper(c) is
				// tested like Char.ToUpper(c).
				if(expression[0] == 'S')
					StringFunctions.ReplaceUnqualifiedWord(ref expression, "System.", "", true, true, true);

				if(expression[0] == 'C' || expression[0] == 'c')
				{
					if(Extensions.StartsWithOrdinal(expression, "Char.ToUpper(") || Extensions.StartsWithOrdinal(expression, "Char.ToLower(")
						|| Extensions.StartsWithOrdinal(expression, "char.ToUpper(") || Extensions.StartsWithOrdinal(expression, "char.ToLower(")
						|| Extensions.StartsWithOrdinal(expression, "Character.ToUpper(") || Extensions.StartsWithOrdinal(expression, "Character.ToLower("))
					{
						// The call must span the whole text, so Char.ToUpper(c) is a char but
						// Char.ToUpper(c).ToString() is not.
						int openParen = Extensions.IndexOfChar(expression, '(');

						int closeParen = BracketHelper.FindMatchingClose(expression, openParen, BracketType.Round);

						if(closeParen > -1 && closeParen == expression.Length - 1)
							return true;
					}
				}
			}
		}

		return false;
	}
	/// <summary>
	/// Removes one outer pair only when the first '(' is matched by the last character: '(a + b)'
	/// becomes 'a + b', while '(a) + (b)' is left alone. Only one layer is removed, and the text
	/// must be non-empty because index 0 is read.
	/// </summary>
	static void RemoveEnclosingParentheses(ref string expression)
	{
		if(expression[0] == '(' && expression[expression.Length - 1] == ')')
		{
			int closeParen = BracketHelper.FindMatchingClose(expression, 0, BracketType.Round);
			if(closeParen == expression.Length - 1)
				expression = expression.Substring(1, expression.Length - 2).Trim();
		}
	}
	/// <summary>
	/// Boolean test based on the text's shape: logical not, a VB Is* function, a comparison
	/// operator outside parentheses, a special keyword, or a boolean member. When isQuery is true,
	/// the comparison scan is skipped. The text must be non-empty because index 0 is read.
	/// </summary>
	static bool IsBooleanValue(string expression, bool isQuery)
	{
		if(expression[0] == '!')
			return true;

		if(Extensions.StartsWithOrdinal(expression, "IsNothing(") || Extensions.StartsWithOrdinal(expression, "IsDBNull(")
			|| Extensions.StartsWithOrdinal(expression, "IsNumeric(") || Extensions.StartsWithOrdinal(expression, "IsError(")
			|| Extensions.StartsWithOrdinal(expression, "IsDate(") || Extensions.StartsWithOrdinal(expression, "IsArray(")
			|| Extensions.StartsWithOrdinal(expression, "IsReference("))
		{
			return true;
		}

		if(!isQuery)
		{
			int lessIndex = -1;
			// A '<' that begins a '<<' shift is skipped. Otherwise it counts as less-than only
			// outside round brackets and when BracketHelper.FindGenericClose finds no generic
			// close, so List<int> is not read as a comparison.
			while((lessIndex = StringFunctions.IndexOfInCode(expression, '<', lessIndex + 1)) > 0)
			{
				if(lessIndex < expression.Length - 1)
				{
					if(expression[lessIndex + 1] == '<') //shift operator
						lessIndex++;
					else if(!BracketHelper.IsInsideBrackets(expression, lessIndex, BracketType.Round) && BracketHelper.FindGenericClose(expression, lessIndex) == -1)
						return true; //it's a less than sign
				}
			}

			int greaterIndex = -1;
			// '>' follows the same rules. It is also ignored right after '=' or '-', which leaves
			// out the '=>' and '->' arrows.
			while((greaterIndex = StringFunctions.IndexOfInCode(expression, '>', greaterIndex + 1)) > 0)
			{
				if(greaterIndex < expression.Length - 1)
				{
					if(expression[greaterIndex + 1] == '>') //shift operator
						greaterIndex++;
					else if(expression[greaterIndex - 1] != '=' && expression[greaterIndex - 1] != '-'
						&& !BracketHelper.IsInsideBrackets(expression, greaterIndex, BracketType.Round)
						&& BracketHelper.FindGenericOpen(expression, greaterIndex) == -1)
						return true; //it's a greater than sign
				}
			}
		}

		if(StringFunctions.IsSpecialKeyword(expression))
			return true;

		if(IsBooleanMember(expression))
			return true;

		return false;
	}
	/// <summary>
	/// Requires a dotted name. A call needs non-empty arguments and a target ending in one of
	/// BooleanMethodNames. Text without a call must end in a BooleanPropertyNames entry.
	/// </summary>
	internal static bool IsBooleanMember(string expression)
	{
		if(expression.Length == 0)
			return false;

		if(Extensions.IndexOfChar(expression, '.') == -1)
			return false;

		if(expression[expression.Length - 1] == ')')
		{
			int openParen = BracketHelper.FindMatchingOpen(expression, expression.Length - 1, BracketType.Round);
			if(openParen > -1)
			{
				string arguments = BracketHelper.GetBracketContents(expression, openParen, BracketType.Round).Trim();
				if(arguments.Length > 0)
				{
					string target = expression.Substring(0, openParen).TrimEnd();
					foreach(string methodName in BooleanMethodNames)
					{
						if(StringFunctions.EndsWithWord(target, "." + methodName))
						{
							return true;
						}
					}
				}
			}
		}
		else
		{
			foreach(string propertyName in BooleanPropertyNames)
			{
				if(StringFunctions.EndsWithWord(expression, "." + propertyName))
				{
					int lastDot = Extensions.LastIndexOfChar(expression, '.');
					string owner = expression.Substring(0, lastDot);
					// An Enabled or Visible member on an owner that CommonConverter.IsEnumType
					// accepts is an enum value, not a boolean, so it is excluded.
					if(!CommonConverter.IsEnumType(owner))
					{
						return true;
					}
				}
			}
		}

		return false;
	}
	/// <summary>
	/// True only for a plain string type from full inference, with no generic or array part.
	/// </summary>
	internal static bool IsStringExpression(string expression)
	{
		string typeName, genericPart, arrayPart;
		if(TryGetExpressionType(expression, true, out typeName, out genericPart, out arrayPart) && GetDataType(typeName) == PrimitiveType.String
			&& genericPart.Length == 0 && arrayPart.Length == 0)
			return true;

		return false;
	}
	/// <summary>
	/// String test based on the text's shape, used by GetValueTypeName and IsCharValue. It accepts
	/// literals, string members, the VB newline constants, the listed My application info members,
	/// and the VB Strings functions that return text.
	/// </summary>
	static bool IsStringValue(string expression)
	{
		if(StringFunctions.IsStringLiteral(expression))
		{
			return true;
		}

		if(IsStringMember(expression))
			return true;

		if(Extensions.IndexOfChar(expression, '.') > -1)
		{
			if(StringFunctions.EqualsIgnoreCase(expression, "Microsoft.VisualBasic.ControlChars.CrLf") || StringFunctions.EqualsIgnoreCase(expression, "Microsoft.VisualBasic.ControlChars.NewLine"))
				return true;

			if(Extensions.StartsWithOrdinal(expression, "My.MyApplication"))
			{
				switch(expression) {
					case "My.MyApplication.Application.Info.AssemblyName":
					case "My.MyApplication.Application.Info.CompanyName":
					case "My.MyApplication.Application.Info.Copyright":
					case "My.MyApplication.Application.Info.Description":
					case "My.MyApplication.Application.Info.DirectoryPath":
					case "My.MyApplication.Application.Info.ProductName":
					case "My.MyApplication.Application.Info.StackTrace":
					case "My.MyApplication.Application.Info.Title":
					case "My.MyApplication.Application.Info.Trademark":
						return true;
				}
			}
			else if(Extensions.StartsWithOrdinal(expression, "Microsoft.VisualBasic.Strings."))
			{
				string member = expression.Substring("Microsoft.VisualBasic.Strings.".Length);

				// Only the function name after Microsoft.VisualBasic.Strings. is compared, so
				// Left(s, 3) and Mid(s, 2, 1) both match whatever their arguments are.
				string functionName = IdentifierHelper.GetLeadingIdentifier(member);

				switch(functionName) {
					case "Left":
					case "Right":
					case "Mid":
					case "Trim":
					case "RTrim":
					case "LTrim":
					case "UCase":
					case "LCase":
						return true;
				}
			}
		}

		return false;
	}
	/// <summary>
	/// Types dotted members by name only. It recognizes parameterless calls, calls with arguments,
	/// properties, VB calls without parentheses, and Environment.NewLine. An empty or undotted text
	/// gives false at once.
	/// </summary>
	internal static bool IsStringMember(string expression)
	{
		if(expression.Length == 0)
			return false;

		if(Extensions.IndexOfChar(expression, '.') == -1)
			return false;

		if(Extensions.StartsWithOrdinal(expression, "System"))
		{
			// These namespaces end in '.Text' and would otherwise match the Text property test
			// below.
			if(expression == "System.Text" || expression == "System.Drawing.Text")
				return false;
		}

		if(expression[expression.Length - 1] == ')')
		{
			// A parameterless call such as s.Trim(). The word check includes the '.' and the '()',
			// so only the final member is compared.
			if(Extensions.EndsWithOrdinal(expression, "()"))
			{
				foreach(string methodName in StringParameterlessMethods)
				{
					if(StringFunctions.EndsWithWord(expression, "." + methodName + "()"))
					{
						return true;
					}
				}
			}

			int openParen = BracketHelper.FindMatchingOpen(expression, expression.Length - 1, BracketType.Round);

			if(openParen > -1)
			{
				string arguments = BracketHelper.GetBracketContents(expression, openParen, BracketType.Round).Trim();

				// With arguments, the method must be in StringMethodsWithArguments, so
				// s.Substring(1) is a string while s.Contains(x) is not.
				if(arguments.Length > 0)
				{
					string target = expression.Substring(0, openParen).TrimEnd();

					foreach(string methodName in StringMethodsWithArguments)
					{
						if(StringFunctions.EndsWithWord(target, "." + methodName))
						{
							return true;
						}
					}
				}
			}
		}
		else
		{
			foreach(string propertyName in StringPropertyNames)
			{
				if(StringFunctions.EndsWithWord(expression, "." + propertyName))
				{
					int lastDot = Extensions.LastIndexOfChar(expression, '.');

					string owner = expression.Substring(0, lastDot);

					if(!CommonConverter.IsEnumType(owner))
					{
						return true;
					}
				}
			}

			// Calls written without parentheses, such as s.ToUpper, also count, again unless the
			// owner is an enum type.
			foreach(string methodName in StringParameterlessMethods)
			{
				if(StringFunctions.EndsWithWord(expression, "." + methodName))
				{
					int lastDot = Extensions.LastIndexOfChar(expression, '.');

					string owner = expression.Substring(0, lastDot);

					if(!CommonConverter.IsEnumType(owner))
					{
						return true;
					}
				}
			}

			if(expression == "Environment.NewLine" || expression == "System.Environment.NewLine")
				return true;
		}

		return false;
	}
	/// <summary>
	/// Accepts a plain integral type or a Nullable of one, through IsIntegralOrNullableIntegral,
	/// but never an array.
	/// </summary>
	internal static bool IsIntegralExpression(string expression)
	{
		string typeName, genericPart, arrayPart;
		if(TryGetExpressionType(expression, true, out typeName, out genericPart, out arrayPart) && IsIntegralOrNullableIntegral(typeName, genericPart) && arrayPart.Length == 0)
			return true;

		return false;
	}
	/// <summary>
	/// Shift, Mod and DorbevoIntDiv operators outside parentheses make the expression int.
	/// resultType is only filled in if it is still None, so the caller's earlier value is kept.
	/// </summary>
	static bool IsIntegralValue(string expression, bool isQuery, ref PrimitiveType resultType, out PrimitiveType dataType)
	{
		// dataType reports what this text alone matched, while resultType is set only when it is
		// still None. GetValueTypeName starts resultType at None and returns it.
		dataType = PrimitiveType.None;

		if(expression.Length == 0)
			return false;

		if(!isQuery)
		{
			int shiftIndex = -1;
			// An occurrence of the Keywords.Or word outside round brackets makes the whole text
			// int. Occurrences inside brackets are skipped, and the search resumes after them. The
			// Keywords.And and DorbevoIntDiv loops below follow the same rule.
			while((shiftIndex = StringFunctions.IndexOfUnqualifiedWord(expression, Keywords.Or, shiftIndex + 1)) > -1)
			{
				if(!BracketHelper.IsInsideBrackets(expression, shiftIndex, BracketType.Round))
				{
					dataType = PrimitiveType.Int;
					if(resultType == PrimitiveType.None)
						resultType = dataType;

					return true;
				}
			}

			int modIndex = -1;
			while((modIndex = StringFunctions.IndexOfUnqualifiedWord(expression, Keywords.And, modIndex + 1)) > -1)
			{
				if(!BracketHelper.IsInsideBrackets(expression, modIndex, BracketType.Round))
				{
					dataType = PrimitiveType.Int;
					if(resultType == PrimitiveType.None)
						resultType = dataType;

					return true;
				}
			}

			int divisionIndex = -1;
			while((divisionIndex = StringFunctions.IndexOfUnqualifiedWord(expression, "DorbevoIntDiv", divisionIndex + 1)) > -1)
			{
				if(!BracketHelper.IsInsideBrackets(expression, divisionIndex, BracketType.Round))
				{
					dataType = PrimitiveType.Int;
					if(resultType == PrimitiveType.None)
						resultType = dataType;

					return true;
				}
			}

			// '>>' and '<<' count only outside round and square brackets and when they are not
			// part of a generic type, as in List<List<int>>.
			if(Extensions.IndexOfChar(expression, '>') > -1)
			{
				int rightShiftIndex = -1;
				while((rightShiftIndex = StringFunctions.IndexOfInCode(expression, ">>", rightShiftIndex + 1, false, true)) > -1)
				{
					if(!BracketHelper.IsInsideBrackets(expression, rightShiftIndex, BracketType.Round) && !BracketHelper.IsInsideBrackets(expression, rightShiftIndex, BracketType.Square) && BracketHelper.FindGenericOpen(expression, rightShiftIndex) == -1)
					{
						dataType = PrimitiveType.Int;
						if(resultType == PrimitiveType.None)
							resultType = dataType;

						return true;
					}
				}
			}

			if(Extensions.IndexOfChar(expression, '<') > -1)
			{
				int leftShiftIndex = -1;
				while((leftShiftIndex = StringFunctions.IndexOfInCode(expression, "<<", leftShiftIndex + 1, false, true)) > -1)
				{
					if(!BracketHelper.IsInsideBrackets(expression, leftShiftIndex, BracketType.Round) && !BracketHelper.IsInsideBrackets(expression, leftShiftIndex, BracketType.Square) && BracketHelper.FindGenericClose(expression, leftShiftIndex) == -1)
					{
						dataType = PrimitiveType.Int;
						if(resultType == PrimitiveType.None)
							resultType = dataType;

						return true;
					}
				}
			}
		}

		// Falls back to an integer literal, whose NumberUtilities type may be wider than int, and
		// then to an integral member such as s.Length.
		if(NumberUtilities.IsIntegerLiteral(expression, out dataType))
		{
			if(resultType == PrimitiveType.None)
				resultType = dataType;

			return true;
		}

		if(IsIntegralMember(expression, out dataType))
		{
			if(resultType == PrimitiveType.None)
				resultType = dataType;

			return true;
		}

		return false;
	}
	/// <summary>
	/// Folds one more operand type into the running resultType of a binary expression. UnsignedLong
	/// absorbs everything, then Long. An UnsignedInt operand meeting an sbyte, short or int result
	/// makes Long. A result already UnsignedInt stays so unless a long or ulong operand follows.
	/// Any other operand, char or a small type included, gives Int. Example: from None, an int
	/// gives Int, then a uint gives Long; a byte alone gives Int.
	/// </summary>
	static void WidenIntegralType(PrimitiveType dataType, ref PrimitiveType resultType)
	{
		if(resultType != PrimitiveType.UnsignedLong)
		{
			if(dataType == PrimitiveType.UnsignedLong)
			{
				resultType = PrimitiveType.UnsignedLong;
			}
			else if(resultType != PrimitiveType.Long)
			{
				if(dataType == PrimitiveType.Long)
				{
					resultType = PrimitiveType.Long;
				}
				else if(resultType != PrimitiveType.UnsignedInt)
				{
					if(dataType == PrimitiveType.UnsignedInt)
					{
						if(resultType == PrimitiveType.SByte || resultType == PrimitiveType.Short || resultType == PrimitiveType.Int)
							resultType = PrimitiveType.Long;
						else
							resultType = PrimitiveType.UnsignedInt;
					}
					else
					{
						resultType = PrimitiveType.Int;
					}
				}
			}
		}
	}
	/// <summary>
	/// Ranks UnsignedLong, Long, UnsignedInt, Int, UnsignedShort, Short, Byte, SByte, and returns
	/// the higher of the two. For example, (Byte, UnsignedShort) gives UnsignedShort. When neither
	/// is integral, the result is Short.
	/// </summary>
	internal static PrimitiveType GetWiderIntegralType(PrimitiveType first, PrimitiveType second)
	{
		if(first == PrimitiveType.UnsignedLong || second == PrimitiveType.UnsignedLong)
			return PrimitiveType.UnsignedLong;

		if(first == PrimitiveType.Long || second == PrimitiveType.Long)
			return PrimitiveType.Long;

		if(first == PrimitiveType.UnsignedInt || second == PrimitiveType.UnsignedInt)
			return PrimitiveType.UnsignedInt;

		if(first == PrimitiveType.Int || second == PrimitiveType.Int)
			return PrimitiveType.Int;

		if(first == PrimitiveType.UnsignedShort || second == PrimitiveType.UnsignedShort)
			return PrimitiveType.UnsignedShort;

		if(first == PrimitiveType.Short || second == PrimitiveType.Short)
			return PrimitiveType.Short;

		if(first == PrimitiveType.Byte || second == PrimitiveType.Byte)
			return PrimitiveType.Byte;

		if(first == PrimitiveType.SByte || second == PrimitiveType.SByte)
			return PrimitiveType.SByte;

		return PrimitiveType.Short;
	}
	/// <summary>
	/// Types calls and properties by member name only. A target or property text containing '&lt;',
	/// '&gt;' or '=' is rejected, which keeps comparisons and generic calls out.
	/// </summary>
	static bool IsIntegralMember(string expression, out PrimitiveType dataType)
	{
		dataType = PrimitiveType.None;

		if(expression.Length == 0)
			return false;

		if(expression[expression.Length - 1] == ')')
		{
			int openParen = BracketHelper.FindMatchingOpen(expression, expression.Length - 1, BracketType.Round);
			if(openParen == -1)
				return false;

			string target = expression.Substring(0, openParen);

			if(Extensions.IndexOfChar(target, '<') == -1 && Extensions.IndexOfChar(target, '>') == -1 && Extensions.IndexOfChar(target, '=') == -1)
			{
				foreach(MethodReturnType method in IntReturningMethods)
				{
					// The qualified form is tried first, as in s.IndexOf(c) giving int. Entries
					// not marked QualifiedOnly also match bare, as in Len(s). The first list entry
					// that matches wins.
					if(Extensions.IndexOfChar(target, '.') > -1 && StringFunctions.EndsWithWord(target, "." + method.Name))
					{
						dataType = method.ReturnType;
						return true;
					}
					else if(!method.QualifiedOnly && StringFunctions.EndsWithWord(target, method.Name))
					{
						dataType = method.ReturnType;
						return true;
					}
				}
			}
		}
		else if(Extensions.IndexOfChar(expression, '<') == -1 && Extensions.IndexOfChar(expression, '>') == -1 && Extensions.IndexOfChar(expression, '=') == -1)
		{
			// A property ending in one of IntPropertyNames is int, for example arr.Length. This is
			// an ordinal suffix test with no word check.
			foreach(string propertyName in IntPropertyNames)
			{
				if(Extensions.EndsWithOrdinal(expression, "." + propertyName))
				{
					dataType = PrimitiveType.Int;
					return true;
				}
			}
		}

		return false;
	}
	/// <summary>
	/// True for integral members and for any text ending in '.Value'.
	/// </summary>
	internal static bool IsValueMember(string expression)
	{
		PrimitiveType dataType;
		if(IsIntegralMember(expression, out dataType))
			return true;

		if(Extensions.EndsWithOrdinal(expression, ".Value"))
			return true;

		return false;
	}
	internal static bool IsIntegralType(string typeName)
	{
		return IsIntegralType(GetDataType(typeName));
	}
	/// <summary>
	/// Form with an out parameter, used by IsIntegralOrNullableIntegral. dataType is None whenever
	/// the result is false.
	/// </summary>
	static bool IsIntegralType(string typeName, out PrimitiveType dataType)
	{
		PrimitiveType candidate = GetDataType(typeName);
		if(IsIntegralType(candidate))
		{
			dataType = candidate;
			return true;
		}

		dataType = PrimitiveType.None;
		return false;
	}
	/// <summary>
	/// Covers the eight integer kinds. Char, IntPtr and UIntPtr are not included.
	/// </summary>
	internal static bool IsIntegralType(PrimitiveType dataType)
	{
		switch(dataType) {
			case PrimitiveType.Int:
			case PrimitiveType.Long:
			case PrimitiveType.Short:
			case PrimitiveType.Byte:
			case PrimitiveType.SByte:
			case PrimitiveType.UnsignedInt:
			case PrimitiveType.UnsignedLong:
			case PrimitiveType.UnsignedShort:
				return true;
			default:
				return false;
		}
	}
	/// <summary>
	/// Types narrower than int. TryGetExpressionType promotes these to int after a unary sign, as
	/// C# does for -b when b is a byte.
	/// </summary>
	internal static bool IsSmallIntegralType(PrimitiveType dataType)
	{
		switch(dataType) {
			case PrimitiveType.Short:
			case PrimitiveType.Byte:
			case PrimitiveType.SByte:
			case PrimitiveType.UnsignedShort:
				return true;
			default:
				return false;
		}
	}
	internal static bool IsSmallIntegralType(string typeName)
	{
		PrimitiveType dataType = GetDataType(typeName);
		return IsSmallIntegralType(dataType);
	}
	/// <summary>
	/// Exact, case-sensitive match on Nullable or System.Nullable only.
	/// </summary>
	internal static bool IsNullableTypeName(string typeName)
	{
		if(typeName.Length > 0)
		{
			if(typeName == "Nullable" || typeName == "System.Nullable")
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// True for Nullable&lt;T&gt; expressions whose T is numeric. The element name comes from
	/// StaticVars.GetBaseTypeNameFromKey applied to the generic part.
	/// </summary>
	internal static bool IsNullableNumericExpression(string expression)
	{
		string typeName, genericPart, arrayPart;
		if(TryGetExpressionType(expression, true, out typeName, out genericPart, out arrayPart) && IsNullableTypeName(typeName))
		{
			string underlyingType = StaticVars.GetBaseTypeNameFromKey(genericPart);
			return IsNumericType(underlyingType);
		}
		
		return false;
	}
	/// <summary>
	/// Like IsIntegralExpression, but the array part is not checked here.
	/// </summary>
	internal static bool HasIntegralType(string expression)
	{
		string typeName, genericPart, arrayPart;
		return TryGetExpressionType(expression, true, out typeName, out genericPart, out arrayPart) && IsIntegralOrNullableIntegral(typeName, genericPart);
	}
	internal static bool IsIntegralOrNullableIntegral(string typeName, string genericPart)
	{
		PrimitiveType dataType;
		return IsIntegralOrNullableIntegral(typeName, genericPart, out dataType);
	}
	/// <summary>
	/// A generic part is accepted only on Nullable. For example, ('Nullable', '&lt;long&gt;') gives
	/// Long, while ('List', '&lt;int&gt;') gives false with None.
	/// </summary>
	internal static bool IsIntegralOrNullableIntegral(string typeName, string genericPart, out PrimitiveType dataType)
	{
		string underlyingType;

		if(genericPart.Length > 0)
		{
			if(IsNullableTypeName(typeName))
			{
				underlyingType = StaticVars.GetBaseTypeNameFromKey(genericPart);
			}
			else
			{
				dataType = PrimitiveType.None;
				return false;
			}
		}
		else
		{
			underlyingType = typeName;
		}

		return IsIntegralType(underlyingType, out dataType);
	}
	/// <summary>
	/// Same Nullable rule as IsIntegralOrNullableIntegral, for bool.
	/// </summary>
	internal static bool IsBooleanOrNullableBoolean(string typeName, string genericPart)
	{
		string underlyingType;

		if(genericPart.Length > 0)
		{
			if(IsNullableTypeName(typeName))
			{
				underlyingType = StaticVars.GetBaseTypeNameFromKey(genericPart);
			}
			else
			{
				return false;
			}
		}
		else
		{
			underlyingType = typeName;
		}

		return GetDataType(underlyingType) == PrimitiveType.Boolean;
	}
	/// <summary>
	/// Same Nullable rule, for char.
	/// </summary>
	internal static bool IsCharOrNullableChar(string typeName, string genericPart)
	{
		string underlyingType;
		if(genericPart.Length > 0)
		{
			if(IsNullableTypeName(typeName))
			{
				underlyingType = StaticVars.GetBaseTypeNameFromKey(genericPart);
			}
			else
			{
				return false;
			}
		}
		else
		{
			underlyingType = typeName;
		}

		return GetDataType(underlyingType) == PrimitiveType.Char;
	}
	/// <summary>
	/// Case-insensitive, unlike GetDataType, so 'intptr' and 'INTPTR' both match.
	/// </summary>
	internal static bool IsIntPtr(string typeName)
	{
		return StringFunctions.EqualsIgnoreCase(typeName, "IntPtr") || StringFunctions.EqualsIgnoreCase(typeName, "System.IntPtr");
	}
	internal static bool IsIntPtr(PrimitiveType dataType)
	{
		return dataType == PrimitiveType.IntPtr;
	}
	internal static bool IsUIntPtr(string typeName)
	{
		return StringFunctions.EqualsIgnoreCase(typeName, "UIntPtr") || StringFunctions.EqualsIgnoreCase(typeName, "System.UIntPtr");
	}
	internal static bool IsUIntPtr(PrimitiveType dataType)
	{
		return dataType == PrimitiveType.UIntPtr;
	}
	/// <summary>
	/// Same Nullable rule, for IntPtr.
	/// </summary>
	internal static bool IsIntPtrOrNullableIntPtr(string typeName, string genericPart)
	{
		string underlyingType;

		if(genericPart.Length > 0)
		{
			if(IsNullableTypeName(typeName))
			{
				underlyingType = StaticVars.GetBaseTypeNameFromKey(genericPart);
			}
			else
			{
				return false;
			}
		}
		else
		{
			underlyingType = typeName;
		}

		return IsIntPtr(underlyingType);
	}
	/// <summary>
	/// Same Nullable rule, for UIntPtr.
	/// </summary>
	internal static bool IsUIntPtrOrNullableUIntPtr(string typeName, string genericPart)
	{
		string underlyingType;

		if(genericPart.Length > 0)
		{
			if(IsNullableTypeName(typeName))
			{
				underlyingType = StaticVars.GetBaseTypeNameFromKey(genericPart);
			}
			else
			{
				return false;
			}
		}
		else
		{
			underlyingType = typeName;
		}

		return IsUIntPtr(underlyingType);
	}
	internal static bool IsNumericType(string typeName)
	{
		return IsNumericType(GetDataType(typeName));
	}
	/// <summary>
	/// Char, Boolean, Date and Object are listed together with the default case as not numeric.
	/// IntPtr, UIntPtr and String also fall to the default.
	/// </summary>
	internal static bool IsNumericType(PrimitiveType dataType)
	{
		switch(dataType) {
			case PrimitiveType.Int:
			case PrimitiveType.Long:
			case PrimitiveType.Short:
			case PrimitiveType.Byte:
			case PrimitiveType.SByte:
			case PrimitiveType.Double:
			case PrimitiveType.Float:
			case PrimitiveType.Decimal:
			case PrimitiveType.UnsignedInt:
			case PrimitiveType.UnsignedLong:
			case PrimitiveType.UnsignedShort:
				return true;
			case PrimitiveType.Char:
			case PrimitiveType.Boolean:
			case PrimitiveType.Date:
			case PrimitiveType.Object:
			default:
				return false;
		}
	}
	/// <summary>
	/// Byte counts as unsigned; SByte does not.
	/// </summary>
	internal static bool IsUnsignedType(string typeName)
	{
		switch(GetDataType(typeName)) {
			case PrimitiveType.Byte:
			case PrimitiveType.UnsignedInt:
			case PrimitiveType.UnsignedLong:
			case PrimitiveType.UnsignedShort:
				return true;
			default:
				return false;
		}
	}
	internal static bool IsUnsignedType(PrimitiveType dataType)
	{
		switch(dataType) {
			case PrimitiveType.Byte:
			case PrimitiveType.UnsignedInt:
			case PrimitiveType.UnsignedLong:
			case PrimitiveType.UnsignedShort:
				return true;
			default:
				return false;
		}
	}
	internal static bool IsSignedIntegralType(PrimitiveType dataType)
	{
		switch(dataType) {
			case PrimitiveType.Int:
			case PrimitiveType.Long:
			case PrimitiveType.Short:
			case PrimitiveType.SByte:
				return true;
			default:
				return false;
		}
	}
	/// <summary>
	/// Any name GetDataType recognizes, including string and object.
	/// </summary>
	internal static bool IsBasicType(string typeName)
	{
		return GetDataType(typeName) != PrimitiveType.None;
	}
	/// <summary>
	/// Excludes string and object, but includes Date, IntPtr and UIntPtr, through the PrimitiveType
	/// overload below.
	/// </summary>
	internal static bool IsPrimitiveType(string typeName)
	{
		return IsPrimitiveType(GetDataType(typeName));
	}
	/// <summary>
	/// Only System-qualified spellings such as System.Int32 are accepted.
	/// </summary>
	internal static bool IsQualifiedPrimitiveType(string typeName)
	{
		PrimitiveType dataType = GetDataTypeFromSystemName(typeName);
		return IsPrimitiveType(dataType);
	}
	static bool IsPrimitiveType(PrimitiveType dataType)
	{
		if(IsIntegralType(dataType))
			return true;

		switch(dataType) {
			case PrimitiveType.Double:
			case PrimitiveType.Float:
			case PrimitiveType.Decimal:
			case PrimitiveType.Char:
			case PrimitiveType.Boolean:
			case PrimitiveType.Date:
			case PrimitiveType.IntPtr:
			case PrimitiveType.UIntPtr:
				return true;
			default:
				return false;
		}
	}
	/// <summary>
	/// Returns the System name for a known type in any spelling GetDataType knows: 'Integer' gives
	/// System.Int32 and 'float' gives System.Single. Names already starting with System. come back
	/// unchanged, and unknown names give an empty string.
	/// </summary>
	internal static string GetSystemTypeName(string typeName)
	{
		if(typeName.Length == 0)
			return "";

		if(Extensions.StartsWithOrdinal(typeName, "System."))
			return typeName;

		switch(GetDataType(typeName)) {
			case PrimitiveType.String:
				return "System.String";
			case PrimitiveType.Boolean:
				return "System.Boolean";
			case PrimitiveType.Byte:
				return "System.Byte";
			case PrimitiveType.Char:
				return "System.Char";
			case PrimitiveType.Date:
				return "System.DateTime";
			case PrimitiveType.Decimal:
				return "System.Decimal";
			case PrimitiveType.Double:
				return "System.Double";
			case PrimitiveType.Float:
				return "System.Single";
			case PrimitiveType.Int:
				return "System.Int32";
			case PrimitiveType.Long:
				return "System.Int64";
			case PrimitiveType.Object:
				return "System.Object";
			case PrimitiveType.SByte:
				return "System.SByte";
			case PrimitiveType.Short:
				return "System.Int16";
			case PrimitiveType.UnsignedInt:
				return "System.UInt32";
			case PrimitiveType.UnsignedLong:
				return "System.UInt64";
			case PrimitiveType.UnsignedShort:
				return "System.UInt16";
			case PrimitiveType.IntPtr:
				return "System.IntPtr";
			case PrimitiveType.UIntPtr:
				return "System.UIntPtr";
			default:
				return "";
		}
	}
	/// <summary>
	/// Case-sensitive lookup over VB, C#, Java and C++ spellings. 'Integer', 'int' and
	/// 'System.Int32' all give Int, but 'INT' gives None. The Java BigDecimal and date types map to
	/// Decimal and Date.
	/// </summary>
	internal static PrimitiveType GetDataType(string typeName)
	{
		if(typeName.Length == 0)
			return PrimitiveType.None;

		switch(typeName) {
			case "Integer":
			case "integer":
			case "int":
			case "Int32":
			case "int32":
			case "System.Int32":
				return PrimitiveType.Int;
			case "Long":
			case "long":
			case "Int64":
			case "int64":
			case "System.Int64":
				return PrimitiveType.Long;
			case "Short":
			case "short":
			case "Int16":
			case "int16":
			case "System.Int16":
				return PrimitiveType.Short;
			case "Byte":
			case "byte":
			case "System.Byte":
				return PrimitiveType.Byte;
			case "SByte":
			case "sbyte":
			case "System.SByte":
				return PrimitiveType.SByte;
			case "Double":
			case "double":
			case "System.Double":
				return PrimitiveType.Double;
			case "Single":
			case "single":
			case "float":
			case "System.Single":
				return PrimitiveType.Float;
			case "Decimal":
			case "decimal":
			case "System.Decimal":
			case "BigDecimal":
			case "java.math.BigDecimal":
				return PrimitiveType.Decimal;
			case "Char":
			case "char":
			case "wchar_t":
			case "System.Char":
				return PrimitiveType.Char;
			case "String":
			case "string":
			case "System.String":
				return PrimitiveType.String;
			case "Boolean":
			case "boolean":
			case "bool":
			case "System.Boolean":
				return PrimitiveType.Boolean;
			case "Date":
			case "date":
			case "java.util.Date":
			case "java.time.LocalDateTime":
			case "DateTime":
			case "System.DateTime":
				return PrimitiveType.Date;
			case "object":
			case "Object":
			case "System.Object":
				return PrimitiveType.Object;
			case "UInteger":
			case "uinteger":
			case "UInt32":
			case "uint32":
			case "uint":
			case "System.UInt32":
				return PrimitiveType.UnsignedInt;
			case "ULong":
			case "UInt64":
			case "uint64":
			case "ulong":
			case "System.UInt64":
				return PrimitiveType.UnsignedLong;
			case "UShort":
			case "UInt16":
			case "uint16":
			case "ushort":
			case "System.UInt16":
				return PrimitiveType.UnsignedShort;
			case "IntPtr":
			case "intptr":
			case "System.IntPtr":
				return PrimitiveType.IntPtr;
			case "UIntPtr":
			case "uintptr":
			case "System.UIntPtr":
				return PrimitiveType.UIntPtr;
		}

		return PrimitiveType.None;
	}
	/// <summary>
	/// Accepts only System-qualified framework names. Keyword and VB spellings give None.
	/// </summary>
	internal static PrimitiveType GetDataTypeFromSystemName(string typeName)
	{
		if(typeName.Length == 0)
			return PrimitiveType.None;

		switch(typeName) {
			case "System.Int32":
				return PrimitiveType.Int;
			case "System.Int64":
				return PrimitiveType.Long;
			case "System.Int16":
				return PrimitiveType.Short;
			case "System.Byte":
				return PrimitiveType.Byte;
			case "System.SByte":
				return PrimitiveType.SByte;
			case "System.Double":
				return PrimitiveType.Double;
			case "System.Single":
				return PrimitiveType.Float;
			case "System.Decimal":
				return PrimitiveType.Decimal;
			case "System.Char":
				return PrimitiveType.Char;
			case "System.String":
				return PrimitiveType.String;
			case "System.Boolean":
				return PrimitiveType.Boolean;
			case "System.DateTime":
				return PrimitiveType.Date;
			case "System.Object":
				return PrimitiveType.Object;
			case "System.UInt32":
				return PrimitiveType.UnsignedInt;
			case "System.UInt64":
				return PrimitiveType.UnsignedLong;
			case "System.UInt16":
				return PrimitiveType.UnsignedShort;
			case "System.IntPtr":
				return PrimitiveType.IntPtr;
			case "System.UIntPtr":
				return PrimitiveType.UIntPtr;
		}

		return PrimitiveType.None;
	}
	/// <summary>
	/// A narrower test than GetDataType: C# keywords and framework names for the simple numeric,
	/// char and bool types. VB names such as Integer are not included, and neither are decimal,
	/// string, object or DateTime.
	/// </summary>
	internal static bool IsPrimitiveTypeName(string typeName)
	{
		switch(typeName) {
			case "int":
			case "Int32":
			case "System.Int32":
				return true;
			case "long":
			case "Int64":
			case "System.Int64":
				return true;
			case "short":
			case "Int16":
			case "System.Int16":
				return true;
			case "byte":
			case "Byte":
			case "System.Byte":
				return true;
			case "sbyte":
			case "SByte":
			case "System.SByte":
				return true;
			case "double":
			case "Double":
			case "System.Double":
				return true;
			case "float":
			case "Single":
			case "System.Single":
				return true;
			case "char":
			case "Char":
			case "System.Char":
				return true;
			case "bool":
			case "Boolean":
			case "System.Boolean":
				return true;
			case "uint":
			case "UInt32":
			case "System.UInt32":
				return true;
			case "ulong":
			case "UInt64":
			case "System.UInt64":
				return true;
			case "ushort":
			case "UInt16":
			case "System.UInt16":
				return true;
		}

		return false;
	}
	/// <summary>
	/// The spelling depends on App.TargetLanguage at the time of the call, so Int gives 'Integer'
	/// for VB and 'int' otherwise. None, IntPtr and UIntPtr give an empty string, so
	/// GetValueTypeName writes System.IntPtr out in full.
	/// </summary>
	internal static string GetTypeName(PrimitiveType dataType)
	{
		//type name as written in the target language
		switch(dataType) {
			case PrimitiveType.Int:
				if(App.TargetLanguage == CodeLanguage.VBCode)
					return "Integer";
				else
					return "int";
			case PrimitiveType.Long:
				if(App.TargetLanguage == CodeLanguage.VBCode)
					return "Long";
				else if(App.TargetLanguage == CodeLanguage.CPlusCode)
					return "Int64";
				else
					return "long";
			case PrimitiveType.Short:
				if(App.TargetLanguage == CodeLanguage.VBCode)
					return "Short";
				else
					return "short";
			case PrimitiveType.Byte:
				if(App.TargetLanguage == CodeLanguage.VBCode)
					return "Byte";
				else if(App.TargetLanguage == CodeLanguage.JavaCode)
					return "byte";
				else if(App.TargetLanguage == CodeLanguage.CPlusCode)
					return "Byte";
				else
					return "byte";
			case PrimitiveType.SByte:
				if(App.TargetLanguage == CodeLanguage.VBCode)
					return "SByte";
				else if(App.TargetLanguage == CodeLanguage.JavaCode)
					return "sbyte";
				else if(App.TargetLanguage == CodeLanguage.CPlusCode)
					return "SByte";
				else
					return "sbyte";
			case PrimitiveType.Double:
				if(App.TargetLanguage == CodeLanguage.VBCode)
					return "Double";
				else
					return "double";
			case PrimitiveType.Float:
				if(App.TargetLanguage == CodeLanguage.VBCode)
					return "Single";
				else
					return "float";
			// Java has no decimal primitive, so for Java the full name of BigDecimal is returned.
			case PrimitiveType.Decimal:
				if(App.TargetLanguage == CodeLanguage.VBCode || App.TargetLanguage == CodeLanguage.CPlusCode)
					return "Decimal";
				else if(App.TargetLanguage == CodeLanguage.JavaCode)
					return "java.math.BigDecimal";
				else
					return "decimal";
			case PrimitiveType.Char:
				if(App.TargetLanguage == CodeLanguage.VBCode)
					return "Char";
				else if(App.TargetLanguage == CodeLanguage.CPlusCode)
					return "Char";
				else
					return "char";
			case PrimitiveType.String:
				if(App.TargetLanguage == CodeLanguage.CSharpCode)
					return "string";
				else
					return "String";
			case PrimitiveType.Boolean:
				if(App.TargetLanguage == CodeLanguage.VBCode)
					return "Boolean";
				else if(App.TargetLanguage == CodeLanguage.JavaCode)
					return "boolean";
				else
					return "bool";
			case PrimitiveType.Date:
				if(App.TargetLanguage == CodeLanguage.VBCode)
					return "Date";
				else
					return "DateTime";
			case PrimitiveType.Object:
				if(App.TargetLanguage == CodeLanguage.CSharpCode)
					return "object";
				else
					return "Object";
			case PrimitiveType.UnsignedInt:
				if(App.TargetLanguage == CodeLanguage.VBCode)
					return "UInteger";
				else if(App.TargetLanguage == CodeLanguage.JavaCode)
					return "uint";
				else if(App.TargetLanguage == CodeLanguage.CPlusCode)
					return "UInt32";
				else
					return "uint";
			case PrimitiveType.UnsignedLong:
				if(App.TargetLanguage == CodeLanguage.VBCode)
					return "ULong";
				else if(App.TargetLanguage == CodeLanguage.JavaCode)
					return "ulong";
				else if(App.TargetLanguage == CodeLanguage.CPlusCode)
					return "UInt64";
				else
					return "ulong";
			case PrimitiveType.UnsignedShort:
				if(App.TargetLanguage == CodeLanguage.VBCode)
					return "UShort";
				else if(App.TargetLanguage == CodeLanguage.JavaCode)
					return "ushort";
				else if(App.TargetLanguage == CodeLanguage.CPlusCode)
					return "UInt16";
				else
					return "ushort";
		}
		return "";
	}
	/// <summary>
	/// Picks a type for an untyped numeric literal by comparing how NumberUtilities reads the same
	/// text. An exponent or a '.' gives double, as in '2.5'. Text that reads larger as double than
	/// as ulong gives double. Text that reads non-zero as ulong but zero as long gives ulong. Text
	/// that reads larger as long than as int gives long. Anything else gives int.
	/// </summary>
	internal static string GetNumericLiteralTypeName(string expression)
	{
		if(NumberUtilities.IsExponentNumber(expression))
			return GetTypeName(PrimitiveType.Double);

		if(Extensions.IndexOfChar(expression, '.') > -1)
			return GetTypeName(PrimitiveType.Double);

		if(NumberUtilities.ToDouble(expression) > NumberUtilities.ToULong(expression))
			return GetTypeName(PrimitiveType.Double);

		//need to check this before negative values:
		if(NumberUtilities.ToULong(expression) > 0 && NumberUtilities.ToLong(expression) == 0)
			return GetTypeName(PrimitiveType.UnsignedLong);

		if(NumberUtilities.ToLong(expression) > NumberUtilities.ToInt(expression))
			return GetTypeName(PrimitiveType.Long);

		return GetTypeName(PrimitiveType.Int);
	}
	/// <summary>
	/// Returns only the type name and drops the generic and array parts, so a List&lt;int&gt;
	/// expression gives 'List'. Returns an empty string when inference fails.
	/// </summary>
	internal static string GetExpressionTypeName(string expression, bool includeMembers)
	{
		string typeName, genericPart, arrayPart;

		if(TryGetExpressionType(expression, includeMembers, out typeName, out genericPart, out arrayPart))
			return typeName;

		return "";
	}
	/// <summary>
	/// Gives None for arrays; any other result is mapped through GetDataType.
	/// </summary>
	internal static PrimitiveType GetNonArrayExpressionDataType(string expression)
	{
		if(expression.Length == 0)
			return PrimitiveType.None;

		string typeName, genericPart, arrayPart;
		if(TryGetExpressionType(expression, true, out typeName, out genericPart, out arrayPart) && arrayPart.Length == 0)
			return GetDataType(typeName);

		return PrimitiveType.None;
	}
	/// <summary>
	/// Unlike GetNonArrayExpressionDataType, this keeps arrays, so an int[] expression reports Int.
	/// </summary>
	internal static PrimitiveType GetExpressionDataType(string expression)
	{
		return GetDataType(GetExpressionTypeName(expression, true));
	}
	/// <summary>
	/// Types text from its shape in a fixed order: boolean, string, char, integral, typed numeric
	/// literal, IntPtr.Zero, clone calls, Math functions, helper-class calls and VB Interaction
	/// calls. The first test that matches decides, so text that looks both boolean and string is
	/// boolean. Returns an empty string when nothing matches.
	/// </summary>
	static string GetValueTypeName(string expression, bool isQuery)
	{
		if(IsBooleanValue(expression, isQuery))
			return GetTypeName(PrimitiveType.Boolean);

		if(IsStringValue(expression))
			return GetTypeName(PrimitiveType.String);

		if(IsCharValue(expression))
			return GetTypeName(PrimitiveType.Char);

		PrimitiveType dataType;

		PrimitiveType resultType = PrimitiveType.None;
		if(IsIntegralValue(expression, isQuery, ref resultType, out dataType))
			return GetTypeName(resultType);

		PrimitiveType literalType;
		// A literal that NumberUtilities reports with a PrimitiveType keeps that type. One
		// reported as None is sized by GetNumericLiteralTypeName.
		if(NumberUtilities.IsTypedNumber(expression, out literalType))
		{
			if(literalType != PrimitiveType.None)
				return GetTypeName(literalType);
			else
				return GetNumericLiteralTypeName(expression);
		}

		if(Extensions.IndexOfChar(expression, '.') > 0 && Extensions.EndsWithOrdinal(expression, ".Zero"))
		{
			if(expression == "IntPtr.Zero" || expression == "System.IntPtr.Zero")
				return "System.IntPtr";
			if(expression == "UIntPtr.Zero" || expression == "System.UIntPtr.Zero")
				return "System.UIntPtr";
		}

		// A call with no arguments to a method listed in FrameworkTypeInfo.CloneMethodNames is
		// typed object.
		if(Extensions.IndexOfChar(expression, '(') > -1 && Extensions.EndsWithOrdinal(expression, "()"))
		{
			foreach(string methodName in FrameworkTypeInfo.CloneMethodNames)
			{
				if(Extensions.EndsWithOrdinal(expression, methodName + "()"))
					return GetTypeName(PrimitiveType.Object);
			}
		}

		if(Extensions.IndexOfChar(expression, '(') > -1 && Extensions.IndexOfChar(expression, '.') > -1)
		{
			if(Extensions.StartsWithOrdinal(expression, "Math.") || Extensions.StartsWithOrdinal(expression, "System.Math."))
			{
				foreach(string functionName in MathFunctionNames)
				{
					// Math.Max(a, b) takes the type of a, found by full recursive inference on the
					// first argument split outside brackets. Math.Round(x) likewise takes the type
					// of x.
					if(Extensions.StartsWithOrdinal(expression, "Math." + functionName + "(") || Extensions.StartsWithOrdinal(expression, "System.Math." + functionName + "("))
					{
						int openParen = Extensions.IndexOfChar(expression, '(');
						int closeParen = BracketHelper.FindMatchingClose(expression, openParen, BracketType.Round);
						if(closeParen > -1)
						{
							string arguments = BracketHelper.GetBracketContents(expression, openParen, closeParen).Trim();
							if(arguments.Length > 0)
							{
								string firstArgument = StringFunctions.SplitOutsideBrackets(arguments, ',', false)[0];
								return GetExpressionTypeName(firstArgument, true);
							}
						}
					}
				}
			}
		}

		if(Extensions.IndexOfChar(expression, '(') > -1)
		{
			if(Extensions.IndexOfChar(expression, '.') > -1)
			{
				// Val on the numeric helper class gives int for a char argument and double
				// otherwise. The call must span the whole text.
				if(Extensions.StartsWithOrdinal(expression, HelperClasses.NumericHelperClassName + ".Val("))
				{
					int openParen = Extensions.IndexOfChar(expression, '(');
					if(BracketHelper.FindMatchingClose(expression, openParen, BracketType.Round) == expression.Length - 1)
					{
						string argument = BracketHelper.GetBracketContents(expression, openParen, BracketType.Round).Trim();
						if(GetExpressionDataType(argument) == PrimitiveType.Char)
							return GetTypeName(PrimitiveType.Int);
						else
							return GetTypeName(PrimitiveType.Double);
					}
				}
				else if(Extensions.StartsWithOrdinal(expression, HelperClasses.DateHelperClassName + ".DateDiff("))
				{
					int openParen = Extensions.IndexOfChar(expression, '(');
					if(BracketHelper.FindMatchingClose(expression, openParen, BracketType.Round) == expression.Length - 1)
						return GetTypeName(PrimitiveType.Long);
				}
				else if(Extensions.StartsWithOrdinal(expression, HelperClasses.VBStringsClassName + ".Right(") || Extensions.StartsWithOrdinal(expression, HelperClasses.VBStringsClassName + ".Left(")
					|| Extensions.StartsWithOrdinal(expression, HelperClasses.VBStringsClassName + ".Mid(") || Extensions.StartsWithOrdinal(expression, HelperClasses.VBStringsClassName + ".Replace("))
				{
					int openParen = Extensions.IndexOfChar(expression, '(');
					if(BracketHelper.FindMatchingClose(expression, openParen, BracketType.Round) == expression.Length - 1)
						return GetTypeName(PrimitiveType.String);
				}
				else
				{
					int openParen = Extensions.IndexOfChar(expression, '(');
					if(openParen > -1)
					{
						if(BracketHelper.FindMatchingClose(expression, openParen, BracketType.Round) == expression.Length - 1)
						{
							// Calls on the VB casting helper class map to the type of the cast.
							// Other dotted calls on this path fall through to the tests below.
							if(Extensions.StartsWithOrdinal(expression, HelperClasses.VBCastingClassName + ".CDbl("))
								return GetTypeName(PrimitiveType.Double);
							else if(Extensions.StartsWithOrdinal(expression, HelperClasses.VBCastingClassName + ".CSng("))
								return GetTypeName(PrimitiveType.Float);
							else if(Extensions.StartsWithOrdinal(expression, HelperClasses.VBCastingClassName + ".CShort("))
								return GetTypeName(PrimitiveType.Short);
							else if(Extensions.StartsWithOrdinal(expression, HelperClasses.VBCastingClassName + ".CInt("))
								return GetTypeName(PrimitiveType.Int);
							else if(Extensions.StartsWithOrdinal(expression, HelperClasses.VBCastingClassName + ".CLng("))
								return GetTypeName(PrimitiveType.Long);
							else if(Extensions.StartsWithOrdinal(expression, HelperClasses.VBCastingClassName + ".CUShort("))
								return GetTypeName(PrimitiveType.UnsignedShort);
							else if(Extensions.StartsWithOrdinal(expression, HelperClasses.VBCastingClassName + ".CUInt("))
								return GetTypeName(PrimitiveType.UnsignedInt);
							else if(Extensions.StartsWithOrdinal(expression, HelperClasses.VBCastingClassName + ".CULng("))
								return GetTypeName(PrimitiveType.UnsignedLong);
							else if(Extensions.StartsWithOrdinal(expression, HelperClasses.VBCastingClassName + ".CByte("))
								return GetTypeName(PrimitiveType.Byte);
							else if(Extensions.StartsWithOrdinal(expression, HelperClasses.VBCastingClassName + ".CSByte("))
								return GetTypeName(PrimitiveType.SByte);
						}
					}
				}
			}

			if(Extensions.IndexOfChar(expression, '.') > -1)
			{
				if(StringFunctions.StartsWithWord(expression, "Microsoft.VisualBasic.Interaction.GetObject("))
					return GetTypeName(PrimitiveType.Object);

				// IIf with three arguments takes the type of its true part. If that type is
				// unknown or object, it takes the false part's type, and otherwise object.
				// Example: IIf(c, 1, x) gives int. The cheap search for 'IIf' runs before the word
				// test.
				if(StringFunctions.IndexOfInCode(expression, "IIf", 0) > -1 && StringFunctions.StartsWithWord(expression, "Microsoft.VisualBasic.Interaction.IIf("))
				{
					int openParen = Extensions.IndexOfChar(expression, '(');
					string arguments = BracketHelper.GetBracketContents(expression, openParen, BracketType.Round).Trim();
					string[] argumentList = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
					if(argumentList.Length == 3)
					{
						//see if the IIf return type can be determined from an argument
						string truePart = argumentList[1].Trim();
						PrimitiveType trueType = GetExpressionDataType(truePart);
						switch(trueType) {
							case PrimitiveType.None:
							case PrimitiveType.Object:
								string falsePart = argumentList[2].Trim();
								PrimitiveType falseType = GetExpressionDataType(falsePart);
								if(falseType != PrimitiveType.None)
									return GetTypeName(falseType);
								else
									return GetTypeName(PrimitiveType.Object);
							default:
								return GetTypeName(trueType);
						}
					}
				}
			}
		}

		return "";
	}
	/// <summary>
	/// Empties expressionTypeCache only; entries in the value, conversion and new-expression caches
	/// stay.
	/// </summary>
	internal static void ClearCache()
	{
		expressionTypeCache.Clear();
	}
	/// <summary>
	/// Returns the type split into a name, a generic part such as '&lt;int&gt;' and an array part
	/// such as '[]' or '(,)'. includeMembers lets the last stage ask the framework and project
	/// tables about dotted members. Results are stored under the trimmed text only, before
	/// parentheses or signs are removed. Stages run from cheap shape tests to costly lookups, and
	/// the first success returns.
	/// </summary>
	internal static bool TryGetExpressionType(string expression, bool includeMembers, out string typeName, out string genericPart, out string arrayPart)
	{
		typeName = "";
		genericPart = "";
		arrayPart = "";
		expression = expression.Trim();
		if(expression.Length == 0)
			return false;

		string cacheKey = expression;
		bool valueTypeCached = false;

		string cachedValueType;
		// A cached value type ends the search. A null entry only means GetValueTypeName found
		// nothing, and the remaining stages still run.
		if(valueTypeCache.TryGetValue(cacheKey, out cachedValueType))
		{
			valueTypeCached = true;
			if(cachedValueType != null)
			{
				typeName = cachedValueType;
				return true;
			}
		}

		bool conversionTypeCached;
		ExpressionTypeParts cachedConversionType;
		// The conversion and new-expression caches work the same way: a non-null entry returns at
		// once, and a null entry only skips its own stage.
		if(conversionTypeCache.TryGetValue(cacheKey, out cachedConversionType))
		{
			conversionTypeCached = true;
			if(cachedConversionType != null)
			{
				typeName = cachedConversionType.TypeName;
				genericPart = cachedConversionType.GenericPart;
				arrayPart = cachedConversionType.ArrayPart;
				return true;
			}
		}
		else
		{
			conversionTypeCached = false;
		}

		bool newExpressionTypeCached;
		ExpressionTypeParts cachedNewExpressionType;
		if(newExpressionTypeCache.TryGetValue(cacheKey, out cachedNewExpressionType))
		{
			newExpressionTypeCached = true;
			if(cachedNewExpressionType != null)
			{
				typeName = cachedNewExpressionType.TypeName;
				genericPart = cachedNewExpressionType.GenericPart;
				arrayPart = cachedNewExpressionType.ArrayPart;
				return true;
			}
		}
		else
		{
			newExpressionTypeCached = false;
		}

		ExpressionTypeParts cachedExpressionType;
		// An entry in the general cache, null or not, decides the result without further work.
		if(expressionTypeCache.TryGetValue(cacheKey, out cachedExpressionType))
		{
			if(cachedExpressionType == null)
			{
				typeName = "";
				genericPart = "";
				arrayPart = "";
				return false;
			}
			typeName = cachedExpressionType.TypeName;
			genericPart = cachedExpressionType.GenericPart;
			arrayPart = cachedExpressionType.ArrayPart;
			return true;
		}

		// Unwrapping happens after the cache lookups, so '(x)' and 'x' are cached separately. The
		// early return for text that becomes empty is not cached.
		RemoveEnclosingParentheses(ref expression);
		if(expression.Length == 0)
		{
			return false;
		}

		// The null literal has no type, and this negative result is cached.
		if(expression == Keywords.NullLiteral)
		{
			expressionTypeCache.Add(cacheKey, null);
			return false;
		}

		// Text that starts with the Keywords.From word and a space counts as a query. For a query,
		// the operator splitting below and the comparison and shift scans in the value tests are
		// skipped.
		bool isQuery = StringFunctions.StartsWithWord(expression, Keywords.From + " ", false, false);

		bool hasUnaryOperator = false;
		// A leading '-', '+' or '~' is stripped and remembered. Later stages use it to promote a
		// small integral result to int, as for -b with b a short.
		if(expression[0] == '-' || expression[0] == '+')
		{
			expression = expression.Substring(1).TrimStart();

			hasUnaryOperator = true;
		}
		else if(expression[0] == '~')
		{
			expression = expression.Substring(1).TrimStart();

			hasUnaryOperator = true;
		}

		bool isSimpleValue;
		// isSimpleValue starts false when an '=' appears in code, and the operator split below
		// also clears it. It matters only at the end, where an unresolved simple value with a
		// unary sign is typed int.
		if(StringFunctions.IndexOfInCode(expression, '=', 0) > -1)
			isSimpleValue = false;
		else
			isSimpleValue = true;

		if(!isQuery)
		{
			// Removes a sign that follows another arithmetic operator, so 'a * -b' becomes 'a * b'
			// and the split below sees one operator instead of a second '-'. The search starts
			// past index 0.
			char[] signs = new char[] { '+', '-' };

			foreach(char sign in signs)
			{
				int signIndex = -1;
				while((signIndex = Extensions.IndexOfChar(expression, sign, signIndex + 1)) > 0)
				{
					switch(StringFunctions.PreviousNonWhitespaceChar(expression, signIndex - 1)) {
						case '-':
						case '+':
						case '/':
						case '*':
							expression = expression.Remove(signIndex, 1);
							break;
					}
				}
			}

			// '&&' or '||' outside round brackets makes the whole text boolean without typing the
			// operands.
			int andIndex = StringFunctions.IndexOfInCode(expression, "&&", 0, false, true);
			if(andIndex > -1 && !BracketHelper.IsInsideBrackets(expression, andIndex, BracketType.Round))
			{
				typeName = GetTypeName(PrimitiveType.Boolean);
				expressionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, "", ""));
				return true;
			}

			int orIndex = StringFunctions.IndexOfInCode(expression, "||", 0, false, true);
			if(orIndex > -1 && !BracketHelper.IsInsideBrackets(expression, orIndex, BracketType.Round))
			{
				typeName = GetTypeName(PrimitiveType.Boolean);
				expressionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, "", ""));
				return true;
			}

			foreach(char binaryOperator in BinaryOperators)
			{
				if(Extensions.IndexOfChar(expression, binaryOperator) > 0)
				{
					string[] operands = StringFunctions.SplitOutsideBrackets(expression, binaryOperator, false);
					if(operands.Length > 1)
					{
						// For '-', any operand after the first that starts with '>' marks a '->'
						// arrow, and this operator is skipped.
						if(binaryOperator == '-')
						{
							//skip '->' arrows
							bool isArrow = false;
							for(int operandIndex = 1; operandIndex < operands.Length; operandIndex++)
							{
								if(Extensions.StartsWith(operands[operandIndex].TrimStart(), '>'))
								{
									isArrow = true;
									break;
								}
							}

							if(isArrow)
								continue;
						}

						isSimpleValue = false;

						bool isBitwise = false;
						bool isDivision = false;
						switch(binaryOperator) {
							case '&':
							case '^':
							case '|':
								isBitwise = true;
								break;
							case '/':
								isDivision = true;
								break;
						}

						bool isUnresolved = false;
						bool hasUnsignedLong = false;
						bool hasDouble = false;
						bool hasFloat = false;
						bool hasDecimal = false;
						bool hasSigned = false;
						PrimitiveType integralType = PrimitiveType.None;
						// Each operand is typed by a recursive call, which also caches it. The
						// loop stops at the first operand that has no type, has a generic or array
						// part, or has a non-numeric type after a numeric one.
						for(int operandIndex = 0; operandIndex < operands.Length; operandIndex++)
						{
							if(TryGetExpressionType(operands[operandIndex].Trim(), includeMembers, out typeName, out genericPart, out arrayPart))
							{
								if(genericPart.Length == 0 && arrayPart.Length == 0)
								{
									PrimitiveType operandType = GetDataType(typeName);

									// A string joined by '+' or '&' makes the whole expression a
									// string at once, as in name + 1.
									if(operandType == PrimitiveType.String)
									{
										if(binaryOperator == '+' || binaryOperator == '&')
										{
											expressionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, "", ""));
											return true;
										}
									}
									
									if(operandType == PrimitiveType.Double)
									{
										hasDouble = true;
										continue;
									}
									
									if(operandType == PrimitiveType.Float)
									{
										hasFloat = true;
										continue;
									}
									
									if(operandType == PrimitiveType.Decimal)
									{
										hasDecimal = true;
										continue;
									}
									
									// Integral operands are folded into integralType only while no
									// double or float has been seen. hasSigned and hasUnsignedLong
									// feed the decimal rule below.
									if(IsIntegralType(operandType))
									{
										if(hasDouble || hasFloat)
											continue;
										
										WidenIntegralType(operandType, ref integralType);
										
										switch(operandType) {
											case PrimitiveType.Int:
											case PrimitiveType.Long:
											case PrimitiveType.Short:
											case PrimitiveType.SByte:
												hasSigned = true;
												continue;
											case PrimitiveType.Byte:
												continue;
											case PrimitiveType.UnsignedLong:
												hasUnsignedLong = true;
												continue;
											default:
												continue;
										}
									}
										
									// A char operand joined by '+' or '&' after no numeric operand
									// makes the result a string. For example, c + "x" or c & d.
									// Otherwise a char takes part in arithmetic as an integral
									// value, as in c - 'a' or 1 + c.
									if(operandType == PrimitiveType.Char)
									{
										if((binaryOperator == '+' || binaryOperator == '&') && !hasDouble && !hasFloat && !hasDecimal && integralType == PrimitiveType.None)
										{
											typeName = GetTypeName(PrimitiveType.String);

											expressionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, "", ""));
											return true;
										}

										WidenIntegralType(operandType, ref integralType);
										continue;
									}
									
									// Any other type met before any numeric operand, such as bool,
									// DateTime or a class name, is returned as the type of the
									// whole expression.
									if(!hasDouble && !hasFloat && !hasDecimal && integralType == PrimitiveType.None)
									{
										expressionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, "", ""));
										return true;
									}

									isUnresolved = true;
									break;
								}
								else
								{
									isUnresolved = true;
									break;
								}
							}
							else
							{
								isUnresolved = true;
								break;
							}
						}

						// When an operand is unresolved, a double already seen still gives double
						// and a bitwise operator gives int. Otherwise the operator loop ends, and
						// the later stages receive the whole text.
						if(isUnresolved)
						{
							if(hasDouble)
							{
								typeName = GetTypeName(PrimitiveType.Double);

								expressionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, "", ""));
								return true;
							}
							else if(isBitwise)
							{
								typeName = GetTypeName(PrimitiveType.Int);

								expressionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, "", ""));
								return true;
							}
							else
							{
								break;
							}
						}
						else
						{
							// With all operands typed, double beats float, which beats decimal.
							// Division with an integral operand gives double, and ulong mixed with
							// a signed operand gives decimal; otherwise the widened integral type
							// is used. Example: 'a / 2' with an int a gives double, and 'i & mask'
							// with int i and uint mask gives long.
							if(hasDouble)
							{
								typeName = GetTypeName(PrimitiveType.Double);

								expressionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, "", ""));
								return true;
							}
							else if(hasFloat)
							{
								typeName = GetTypeName(PrimitiveType.Float);

								expressionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, "", ""));
								return true;
							}
							else if(hasDecimal)
							{
								typeName = GetTypeName(PrimitiveType.Decimal);

								expressionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, "", ""));
								return true;
							}
							else if(isDivision && integralType != PrimitiveType.None)
							{
								typeName = GetTypeName(PrimitiveType.Double);

								expressionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, "", ""));
								return true;
							}
							else if(hasUnsignedLong)
							{
								if(hasSigned)
								{
									typeName = GetTypeName(PrimitiveType.Decimal);

									expressionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, "", ""));
									return true;
								}
							}

							if(integralType != PrimitiveType.None)
							{
								typeName = GetTypeName(integralType);

								expressionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, "", ""));
								return true;
							}
						}
					}
				}
			}
		}

		// 'a ?? b' takes the type of the right-hand side, found by a recursive call on everything
		// after the first '??'.
		int coalesceIndex = StringFunctions.IndexOfInCode(expression, "??", 0, false, true);
		if(coalesceIndex > -1)
		{
			if(coalesceIndex + "??".Length < expression.Length)
			{
				string fallback = expression.Substring(coalesceIndex + "??".Length).Trim();
				if(TryGetExpressionType(fallback, true, out typeName, out genericPart, out arrayPart))
				{
					expressionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, genericPart, arrayPart));
					return true;
				}
			}
		}
		else
		{
			// For 'c ? x : y', the text after the last ':' in code is typed, provided that ':'
			// comes after the first '?'.
			int questionIndex = StringFunctions.IndexOfInCode(expression, '?', 0);
			if(questionIndex > -1)
			{
				int colonIndex = StringFunctions.LastIndexOfInCode(expression, ':', expression.Length - 1);
				
				if(colonIndex > -1 && colonIndex > questionIndex)
				{
					if(colonIndex + 1 < expression.Length)
					{
						string falsePart = expression.Substring(colonIndex + 1).Trim();
						if(TryGetExpressionType(falsePart, true, out typeName, out genericPart, out arrayPart))
						{
							expressionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, genericPart, arrayPart));
							return true;
						}
					}
				}
			}
		}
		
		// The cached stages run in order: shape tests, then conversion and cast forms, then new
		// expressions. Each stage records a miss with a null entry, so it is skipped on the next
		// call with the same text.
		if(!valueTypeCached)
		{
			string valueType = GetValueTypeName(expression, isQuery);
			if(valueType.Length > 0)
			{
				// A small integral result such as byte becomes int after a unary sign, as '-b'
				// does in C#.
				if(hasUnaryOperator && IsSmallIntegralType(valueType))
				{
					valueType = GetTypeName(PrimitiveType.Int);
				}

				typeName = valueType;
				valueTypeCache.Add(cacheKey, typeName);
				return true;
			}
			valueTypeCache.Add(cacheKey, null);
		}
		if(!conversionTypeCached)
		{
			if(TryGetConversionType(expression, out typeName, out genericPart, out arrayPart))
			{
				if(genericPart.Length == 0 && arrayPart.Length == 0)
				{
					if(hasUnaryOperator && IsSmallIntegralType(typeName))
					{
						typeName = GetTypeName(PrimitiveType.Int);
					}
				}

				conversionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, genericPart, arrayPart));
				return true;
			}
			conversionTypeCache.Add(cacheKey, null);
		}
		if(!newExpressionTypeCached)
		{
			// 'new {' is an anonymous type and is left out. Any other 'new' text is accepted even
			// when GetNewExpressionType finds only a name.
			if(Extensions.StartsWithOrdinal(expression, "new ") && !Extensions.StartsWithOrdinal(expression, "new {"))
			{
				GetNewExpressionType(expression, out typeName, out genericPart, out arrayPart);
				newExpressionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, genericPart, arrayPart));
				return true;
			}
			newExpressionTypeCache.Add(cacheKey, null);
		}
		// Array initializers: text starting with '{', or C# source where the new keyword is
		// followed by '[' and then braces, is typed from its first element.
		if(expression[0] == '{' || (App.SourceLanguage == CodeLanguage.CSharpCode && Extensions.IndexOfChar(expression, '[') > -1 && Extensions.StartsWithOrdinal(Extensions.RemoveWhiteSpace(expression), Keywords.NewKeyword + "[")))
		{
			bool endsWithIndexer = false;

			string initializer;
			if(App.SourceLanguage == CodeLanguage.CSharpCode)
			{
				int openBracket = Extensions.IndexOfChar(expression, '[');
				int closeBracket = BracketHelper.FindMatchingClose(expression, openBracket, BracketType.Square);
				if(closeBracket == -1)
				{
					expressionTypeCache.Add(cacheKey, null);
					return false;
				}

				initializer = expression.Substring(closeBracket + 1).TrimStart();

				// In C#, the text after the closing ']' must start with '{'; otherwise the
				// negative result is cached.
				if(!Extensions.StartsWith(initializer, '{'))
				{
					expressionTypeCache.Add(cacheKey, null);
					return false;
				}

				// A trailing ']' means the new array is indexed at once, as in new[] {1, 2}[0], so
				// the element type is returned without an array part.
				endsWithIndexer = Extensions.EndsWith(initializer, ']');
			}
			else
			{
				initializer = expression;
			}

			// Counts the leading '{' characters to find the rank and the innermost brace. '{{1,
			// 2}, {3, 4}}' gives rank 2 and the contents '1, 2', whose first element '1' is typed.
			int innermostBrace = 0;
			int rank = 1;
			for(int charIndex = 1; charIndex < initializer.Length; charIndex++)
			{
				if(!char.IsWhiteSpace(initializer[charIndex]))
				{
					if(initializer[charIndex] != '{')
						break;
					innermostBrace = charIndex;
					rank++;
				}
			}

			string contents = BracketHelper.GetBracketContents(initializer, innermostBrace, BracketType.Curly).Trim();

			if(contents.Length > 0)
			{
				string[] elements = StringFunctions.SplitOutsideBrackets(contents, ',', false);

				string firstElement = elements[0].Trim();
				// A VB anonymous object, 'new With', as the first element is not typed here.
				if(App.SourceLanguage != CodeLanguage.VBCode || !Extensions.StartsWithOrdinal(firstElement, "new With"))
				{
					if(TryGetExpressionType(firstElement, true, out string elementType, out string elementGeneric, out string elementArray))
					{
						typeName = elementType;
						genericPart = elementGeneric;
						if(!endsWithIndexer)
							arrayPart = elementArray;
					}
					else
					{
						typeName = GetTypeName(PrimitiveType.Object);
					}

					// Adds one rank specifier after the element's own array part: rank 2 gives
					// '[,]' in C# or '(,)' in VB, and an int[] element gives '[][]'.
					if(!endsWithIndexer)
					{
						if(App.SourceLanguage == CodeLanguage.VBCode)
							arrayPart += "(" + StringFunctions.Repeat(rank - 1, ",") + ")";
						else
							arrayPart += "[" + StringFunctions.Repeat(rank - 1, ",") + "]";
					}

					expressionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, genericPart, arrayPart));
					return true;
				}
			}
		}

		if(Extensions.IndexOfChar(expression, '.') > -1)
		{
			// '.ToList' and '.ToArray' without parentheses give a List of object and an object
			// array.
			if(Extensions.EndsWithOrdinal(expression, ".ToList"))
			{
				typeName = "List";

				if(App.TargetLanguage == CodeLanguage.CSharpCode)
					genericPart = "<object>";
				else
					genericPart = "<Object>";

				expressionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, genericPart, ""));
				return true;
			}

			if(Extensions.EndsWithOrdinal(expression, ".ToArray"))
			{
				typeName = GetTypeName(PrimitiveType.Object);
				arrayPart = "[]";

				expressionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, "", arrayPart));
				return true;
			}
		}

		// LINQ query syntax is tried next; see TryGetQueryType.
		if(TryGetQueryType(expression, out typeName, out genericPart, out arrayPart))
		{
			expressionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, genericPart, arrayPart));
			return true;
		}

		if(Extensions.IndexOfChar(expression, '.') > -1 && Extensions.StartsWithOrdinal(expression, "System.Xml.Linq.XElement.Parse("))
		{
			typeName = "System.Xml.Linq.XElement";

			expressionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, "", ""));
			return true;
		}

		// For a call, the target must be a valid identifier or equal to what
		// GlobalMembers.GetLastExpression reads before the '('. ToDictionary, ToList and ToArray
		// then give object-based collection types spelled for the target language.
		if(Extensions.IndexOfChar(expression, '.') > -1 && expression[expression.Length - 1] == ')')
		{
			int openParen = BracketHelper.FindMatchingOpen(expression, expression.Length - 1, BracketType.Round);

			if(openParen > -1)
			{
				string target = expression.Substring(0, openParen).Trim();

				if(IdentifierHelper.IsValidIdentifier(target) || GlobalMembers.GetLastExpression(expression, openParen, OperatorPrecedence.None).Trim() == target)
				{
					if(Extensions.EndsWithOrdinal(target, ".ToDictionary"))
					{
						typeName = "Dictionary";

						if(App.TargetLanguage == CodeLanguage.CSharpCode)
							genericPart = "<object, object>";
						else if(App.TargetLanguage == CodeLanguage.VBCode)
							genericPart = "(Of Object, Object)";
						else
							genericPart = "<Object, Object>";

						expressionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, genericPart, ""));
						return true;
					}
					
					if(Extensions.EndsWithOrdinal(target, ".ToList"))
					{
						typeName = "List";

						if(App.TargetLanguage == CodeLanguage.CSharpCode)
							genericPart = "<object>";
						else if(App.TargetLanguage == CodeLanguage.VBCode)
							genericPart = "(Of Object)";
						else
							genericPart = "<Object>";

						expressionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, genericPart, ""));
						return true;
					}

					if(Extensions.EndsWithOrdinal(target, ".ToArray"))
					{
						typeName = GetTypeName(PrimitiveType.Object);
						if(App.TargetLanguage == CodeLanguage.VBCode)
							arrayPart = "()";
						else
							arrayPart = "[]";

						expressionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, "", arrayPart));
						return true;
					}
				}
			}
		}

		// Types and members known to TypeMembers are tried before the DataRow test and the
		// framework and project tables.
		if(TypeMembers.TryGetCachedExpressionType(expression, out typeName, out genericPart, out arrayPart))
		{
			if(genericPart.Length == 0 && arrayPart.Length == 0)
			{
				if(hasUnaryOperator && IsSmallIntegralType(typeName))
				{
					typeName = GetTypeName(PrimitiveType.Int);
				}
			}

			expressionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, genericPart, arrayPart));
			return true;
		}

		if(IsDataRowCellAccess(expression)) //must be checked after all basic type checks
		{
			typeName = GetTypeName(PrimitiveType.Object);

			expressionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, "", ""));
			return true;
		}

		// Only when includeMembers is true, dotted members are resolved through the assembly table
		// first and the project table second.
		if(includeMembers && Extensions.IndexOfChar(expression, '.') > -1 && (FrameworkTypeInfo.AssemblyTypes.TryResolveMember(expression, out typeName, out genericPart, out arrayPart) || FrameworkTypeInfo.ProjectTypes.TryResolveMember(expression, out typeName, out genericPart, out arrayPart)))
		{
			if(genericPart.Length == 0 && arrayPart.Length == 0)
			{
				if(hasUnaryOperator && IsSmallIntegralType(typeName))
				{
					typeName = GetTypeName(PrimitiveType.Int);
				}
			}

			expressionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, genericPart, arrayPart));
			return true;
		}

		// Last resort: a simple value with a unary sign gives int. Anything else fails without
		// being cached.
		if(isSimpleValue)
		{
			if(hasUnaryOperator)
			{
				typeName = GetTypeName(PrimitiveType.Int);

				expressionTypeCache.Add(cacheKey, new ExpressionTypeParts(typeName, "", ""));
				return true;
			}
		}

		return false;
	}
	/// <summary>
	/// Types LINQ query syntax from the type of its source. Text ending in '}' or containing the
	/// word group is rejected. '(from ...).Method()' is unwrapped first, and the method decides the
	/// shape of the result. Example: (from c in customers select c).ToList(), with customers a
	/// List&lt;Customer&gt;, gives System.Collections.Generic.List&lt;Customer&gt;.
	/// </summary>
	static bool TryGetQueryType(string expression, out string typeName, out string genericPart, out string arrayPart)
	{
		typeName = "";
		genericPart = "";
		arrayPart = "";

		bool isCSharp = App.SourceLanguage == CodeLanguage.CSharpCode;
		if(Extensions.EndsWith(expression, '}') || StringFunctions.IndexOfUnqualifiedWord(expression, "group", 0, false, isCSharp) > -1)
			return false;

		bool isQuery = StringFunctions.StartsWithWord(expression, "from", false, isCSharp);
		bool isEnclosedQuery = false;
		if(!isQuery)
		{
			if(StringFunctions.StartsWithWord(expression, "(from", false, isCSharp) && Extensions.EndsWith(expression, ')'))
			{
				isEnclosedQuery = true;
			}
		}
		
		bool isParallel = false;
		bool isQueryable = false;
		bool isSingleElement = false;
		bool isArray = false;
		bool isList = false;
		
		if(isEnclosedQuery)
		{
			bool queryExtracted = false;
			int openParen = BracketHelper.FindMatchingOpen(expression, expression.Length - 1, BracketType.Round);
			
			if(openParen > -1)
			{
				// The method name is the trailing identifier before the call's '('. For '(from c
				// in xs select c).Count()' it is Count, which gives int at once. Names not listed
				// make the whole test fail.
				string methodName = IdentifierHelper.GetTrailingIdentifier(expression.Substring(0, openParen));
				
				if(methodName.Length > 0)
				{
					switch(methodName) {
						case "Count":
							typeName = GetTypeName(PrimitiveType.Int);
							return true;
						case "LongCount":
							typeName = GetTypeName(PrimitiveType.Long);
							return true;
						case "Aggregate":
						case "ElementAt":
						case "ElementAtOrDefault":
						case "FirstOrDefault":
						case "Last":
						case "LastOrDefault":
						case "Max":
						case "Min":
						case "Single":
						case "SingleOrDefault":
							isSingleElement = true;
							break;
						case "All":
						case "Any":
						case "Contains":
						case "Equals":
						case "SequenceEqual":
							typeName = GetTypeName(PrimitiveType.Boolean);
							return true;
						case "AsEnumerable":
						case "Concat":
						case "DefaultIfEmpty":
						case "Distinct":
						case "Except":
						case "Intersect":
						case "Reverse":
						case "Skip":
						case "SkipWhile":
						case "Take":
						case "TakeWhile":
						case "Union":
						case "Where":
							break;
						case "AsParallel":
							isParallel = true;
							break;
						case "AsQueryable":
							isQueryable = true;
							break;
						case "ToArray":
							isArray = true;
							break;
						case "ToList":
							isList = true;
							break;
						default:
							return false;
					}

					// The '(' at index 0 is matched to extract the inner query, which then starts
					// with the from word.
					int closeParen = BracketHelper.FindMatchingClose(expression, 0, BracketType.Round);
					if(closeParen > -1)
					{
						expression = BracketHelper.GetBracketContents(expression, 0, closeParen).Trim();
						queryExtracted = true;
					}
				}
			}
			if(!queryExtracted)
				isEnclosedQuery = false;
		}

		if(isQuery || isEnclosedQuery)
		{
			// The range variable follows the Keywords.From word, and the source is the qualified
			// identifier after the Keywords.In word. 'from c in db.Customers' gives the source
			// db.Customers, which is typed recursively.
			int start = Keywords.From.Length;
			string rangeVariable = IdentifierHelper.GetLeadingQualifiedIdentifier(expression.Substring(start));

			if(rangeVariable.Length > 0)
			{
				int rangeVariableIndex = Extensions.IndexOfOrdinal(expression, rangeVariable, start);
				int afterRangeVariable = rangeVariableIndex + rangeVariable.Length;
				
				if(StringFunctions.StartsWithWord(expression.Substring(afterRangeVariable).TrimStart(), Keywords.In, false, isCSharp))
				{
					int keywordIndex = StringFunctions.IndexOfUnqualifiedWord(expression, Keywords.In, afterRangeVariable, false, isCSharp);
					int sourceStart = keywordIndex + Keywords.In.Length;
					string source = IdentifierHelper.GetLeadingQualifiedIdentifier(expression.Substring(sourceStart));
					if(TryGetExpressionType(source, true, out string sourceType, out string sourceGeneric, out string sourceArray))
					{
						// An array source gives IEnumerable of its element type whatever method
						// was applied, written in the target language's generic syntax.
						if(sourceArray.Length > 0)
						{
							typeName = "System.Collections.Generic.IEnumerable";

							if(App.TargetLanguage == CodeLanguage.VBCode)
								genericPart = "(Of " + sourceType + ")";
							else
								genericPart = "<" + sourceType + ">";

							return true;
						}
						// A generic source copies its generic part, wrapped according to the
						// method found. A source with neither a generic nor an array part gives
						// false.
						if(sourceGeneric.Length > 0)
						{
							if(isSingleElement)
							{
								typeName = StaticVars.GetBaseTypeNameFromKey(sourceGeneric);
							}
							else if(isArray)
							{
								typeName = StaticVars.GetBaseTypeNameFromKey(sourceGeneric);
								if(App.TargetLanguage == CodeLanguage.VBCode)
									arrayPart = "()";
								else
									arrayPart = "[]";
							}
							else if(isList)
							{
								typeName = "System.Collections.Generic.List";
								genericPart = sourceGeneric;
							}
							else if(isParallel)
							{
								typeName = "System.Linq.ParallelQuery";
								genericPart = sourceGeneric;
							}
							else if(isQueryable)
							{
								typeName = "System.Linq.IQueryable";
								genericPart = sourceGeneric;
							}
							else
							{
								typeName = "System.Collections.Generic.IEnumerable";
								genericPart = sourceGeneric;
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
	/// Decides whether converting sourceType to targetType keeps every value. Signed to unsigned is
	/// never widening. For targets SByte, Byte, Short, UnsignedShort, Int, UnsignedInt and Long,
	/// the listed sources are narrowing. Every other pair, non-integral types included, counts as
	/// widening. Example: Short to Int is widening; Long to Int is not.
	/// </summary>
	internal static bool IsWideningConversion(PrimitiveType sourceType, PrimitiveType targetType)
	{
		if(IsSignedIntegralType(sourceType) && IsUnsignedType(targetType))
			return false;

		if(targetType == PrimitiveType.SByte)
		{
			switch(sourceType) {
				case PrimitiveType.Int:
				case PrimitiveType.Long:
				case PrimitiveType.Short:
				case PrimitiveType.Byte:
				case PrimitiveType.UnsignedInt:
				case PrimitiveType.UnsignedLong:
				case PrimitiveType.UnsignedShort:
					return false;
			}
		}
		else if(targetType == PrimitiveType.Byte)
		{
			switch(sourceType) {
				case PrimitiveType.UnsignedInt:
				case PrimitiveType.UnsignedLong:
				case PrimitiveType.UnsignedShort:
					return false;
			}
		}
		else if(targetType == PrimitiveType.Short)
		{
			switch(sourceType) {
				case PrimitiveType.Int:
				case PrimitiveType.Long:
				case PrimitiveType.UnsignedInt:
				case PrimitiveType.UnsignedLong:
				case PrimitiveType.UnsignedShort:
					return false;
			}
		}
		else if(targetType == PrimitiveType.UnsignedShort)
		{
			switch(sourceType) {
				case PrimitiveType.UnsignedInt:
				case PrimitiveType.UnsignedLong:
					return false;
			}
		}
		else if(targetType == PrimitiveType.Int)
		{
			switch(sourceType) {
				case PrimitiveType.Long:
				case PrimitiveType.UnsignedInt:
				case PrimitiveType.UnsignedLong:
					return false;
			}
		}
		else if(targetType == PrimitiveType.UnsignedInt)
		{
			switch(sourceType) {
				case PrimitiveType.UnsignedLong:
					return false;
			}
		}
		else if(targetType == PrimitiveType.Long)
		{
			switch(sourceType) {
				case PrimitiveType.UnsignedLong:
					return false;
			}
		}

		return true;
	}
	/// <summary>
	/// Tests whether an argument expression suits a parameter. The null literal suits any parameter
	/// that has a type name. Otherwise the inferred type must equal the parameter's PrimitiveType,
	/// or be a preferred integral widening when allowed. When neither side is primitive, the names
	/// must agree.
	/// </summary>
	internal static bool MatchesParameterType(string expression, ConvertedParameter parameter)
	{
		string parameterTypeName = parameter.TypeName;

		if(expression.Length == 0 || parameterTypeName.Length == 0)
			return false;

		if(expression == Keywords.NullLiteral)
			return true;

		string expressionTypeName = GetExpressionTypeName(expression, true);
		if(expressionTypeName.Length == 0)
			return false;

		PrimitiveType expressionType = GetDataType(expressionTypeName);

		PrimitiveType parameterType;
		bool allowsWidening;
		ConversionTarget parameterInfo = parameter._g1541();

		// Without a ConversionTarget, the parameter counts as non-primitive and widening is off.
		if(parameterInfo == null)
		{
			parameterType = PrimitiveType.None;
			allowsWidening = false;
		}
		else
		{
			parameterType = parameterInfo.TypeKind;
			allowsWidening = parameterInfo.IsIntegral;
		}

		if(expressionType != PrimitiveType.None && parameterType != PrimitiveType.None)
		{
			if(expressionType == parameterType)
				return true;

			if(allowsWidening && IsIntegralType(expressionType))
			{
				if(IsPreferredWidening(expressionType, parameterType, parameter._g1539))
					return true;
			}
		}
		else if(expressionType == PrimitiveType.None && parameterType == PrimitiveType.None)
		{
			// Two user-defined types are compared after GlobalMembers.GetLastMemberName reduces each name.
			if(GlobalMembers.GetLastMemberName(expressionTypeName) == GlobalMembers.GetLastMemberName(parameterTypeName))
				return true;
		}

		return false;
	}
	/// <summary>
	/// A widening is rejected when some alternative type no wider than the target also takes the
	/// value by widening. Example: source Short, target Long, alternatives {Int}.
	/// GetWiderIntegralType(Int, Long) is Long and Short widens to Int, so the result is false and
	/// the Int candidate is left to win. A null set needs only the widening.
	/// </summary>
	static bool IsPreferredWidening(PrimitiveType sourceType, PrimitiveType targetType, HashSet<PrimitiveType> alternativeTypes)
	{
		if(IsWideningConversion(sourceType, targetType))
		{
			if(alternativeTypes != null)
			{
				foreach(PrimitiveType alternativeType in alternativeTypes)
				{
					if(GetWiderIntegralType(alternativeType, targetType) == targetType && IsWideningConversion(sourceType, alternativeType))
						return false; //a narrower alternative also accepts the value
				}
			}

			return true;
		}

		return false;
	}
	/// <summary>
	/// Recognizes table.Rows[i][c], table.Rows(i)(c) and the .Item(...) forms, where the cell
	/// accessor ends the text and the table text types as DataTable. Example: 'dt.Rows(0)("Name")'
	/// finds .Rows at 2, the row index closes at 9, and the cell closes at 17, the last index.
	/// </summary>
	static bool IsDataRowCellAccess(string expression)
	{
		if(Extensions.IndexOfChar(expression, '.') > -1)
		{
			if(expression[expression.Length - 1] == ')' || expression[expression.Length - 1] == ']')
			{
				// 'x.Rows()()' is the shortest text with a one-letter table, a row call and a cell
				// call, so anything under 10 characters is rejected.
				if(expression.Length < "x.Rows()()".Length)
					return false;

				// Only the first '.Rows' in the text is examined.
				int rowsIndex = Extensions.IndexOfOrdinal(expression, ".Rows");

				if(rowsIndex > -1)
				{
					char nextChar = StringFunctions.NextNonWhitespaceChar(expression, rowsIndex + ".Rows".Length);

					if(nextChar == '[' || nextChar == '(' || nextChar == '.')
					{
						int rowIndexEnd;
						if(Extensions.StartsWithOrdinal(expression.Substring(rowsIndex), ".Rows["))
						{
							int openBracket = Extensions.IndexOfChar(expression, '[', rowsIndex);
							rowIndexEnd = BracketHelper.FindMatchingClose(expression, openBracket, BracketType.Square);
						}
						else if(Extensions.StartsWithOrdinal(expression.Substring(rowsIndex), ".Rows(") || Extensions.StartsWithOrdinal(expression.Substring(rowsIndex), ".Rows.Item("))
						{
							int openParen = Extensions.IndexOfChar(expression, '(', rowsIndex);
							rowIndexEnd = BracketHelper.FindMatchingClose(expression, openParen, BracketType.Round);
						}
						else
						{
							rowIndexEnd = -1;
						}

						if(rowIndexEnd > -1 && rowIndexEnd + 1 < expression.Length)
						{
							nextChar = StringFunctions.NextNonWhitespaceChar(expression, rowIndexEnd + 1);

							if(nextChar == '[' || nextChar == '(' || nextChar == '.')
							{
								int cellIndexEnd;
								if(Extensions.StartsWith(expression.Substring(rowIndexEnd + 1), '['))
								{
									int openBracket = Extensions.IndexOfChar(expression, '[', rowIndexEnd + 1);
									cellIndexEnd = BracketHelper.FindMatchingClose(expression, openBracket, BracketType.Square);
								}
								else if(Extensions.StartsWith(expression.Substring(rowIndexEnd + 1).TrimStart(), '(') || Extensions.StartsWithOrdinal(expression.Substring(rowIndexEnd + 1).TrimStart(), ".Item("))
								{
									int openParen = Extensions.IndexOfChar(expression, '(', rowIndexEnd + 1);
									cellIndexEnd = BracketHelper.FindMatchingClose(expression, openParen, BracketType.Round);
								}
								else
								{
									cellIndexEnd = -1;
								}

								if(cellIndexEnd == expression.Length - 1)
								{
									string table = expression.Substring(0, rowsIndex);

									if(table.Length > 0)
									{
										// The table is typed with includeMembers false, so the
										// framework and project member tables are not consulted
										// for it.
										string tableType = GetExpressionTypeName(table, false);

										if(tableType == "DataTable" || tableType == "System.Data.DataTable")
										{
											return true;
										}
									}
								}
							}
						}
					}
				}
			}
		}

		return false;
	}
	/// <summary>
	/// Reads the type after 'new ': the qualified name, then a C# '&lt;...&gt;' or VB '(Of ...)'
	/// generic part, then array brackets. Only brackets, parentheses and commas survive in
	/// arrayPart, so 'new int[2, 3]' gives '[,]'. An unmatched generic bracket returns with what
	/// was found so far.
	/// </summary>
	static void GetNewExpressionType(string expression, out string typeName, out string genericPart, out string arrayPart)
	{
		genericPart = "";
		arrayPart = "";

		int spaceIndex = Extensions.IndexOfChar(expression, ' ');
		typeName = IdentifierHelper.GetLeadingQualifiedIdentifier(expression.Substring(spaceIndex + 1));
		// The name is found again in the text to learn where it ends.
		int typeIndex = Extensions.IndexOfOrdinal(expression, typeName, spaceIndex);
		int afterType = typeIndex + typeName.Length;
			
		int position = afterType;
		if(afterType < expression.Length)
		{
			char nextChar = StringFunctions.NextNonWhitespaceChar(expression, afterType);
			if(nextChar == '<')
			{
				int openAngle = Extensions.IndexOfChar(expression, '<', afterType);
				int closeAngle = BracketHelper.FindGenericClose(expression, openAngle);
				if(closeAngle == -1)
					return;

				genericPart = expression.Substring(openAngle, (1 + closeAngle) - openAngle);
				if(closeAngle + 1 == expression.Length)
					return;

				position = closeAngle + 1;
				nextChar = StringFunctions.NextNonWhitespaceChar(expression, position);
			}
			else if(nextChar == '(')
			{
				if(Extensions.StartsWithOrdinal(expression.Substring(afterType).TrimStart(), "(Of ")) //VB generic type arguments
				{
					int openParen = Extensions.IndexOfChar(expression, '(', afterType);
					int closeParen = BracketHelper.FindMatchingClose(expression, openParen, BracketType.Round);
					if(closeParen == -1)
						return;

					genericPart = expression.Substring(openParen, (1 + closeParen) - openParen);
					if(closeParen + 1 == expression.Length)
						return;
					
					position = closeParen + 1;
					nextChar = StringFunctions.NextNonWhitespaceChar(expression, position);
				}
			}

			if(nextChar == '[')
			{
				int openBracket = Extensions.IndexOfChar(expression, '[', position);
				int closeBracket = BracketHelper.FindMatchingCloseOfChain(expression, openBracket, BracketType.Square);
				if(closeBracket > -1)
				{
					if(closeBracket + 1 < expression.Length && StringFunctions.NextNonWhitespaceChar(expression, closeBracket + 1) == '{')
					{
						int openBrace = Extensions.IndexOfChar(expression, '{', closeBracket + 1);
						int closeBrace = BracketHelper.FindMatchingClose(expression, openBrace, BracketType.Curly);
						if(closeBrace == -1)
							return;

						// 'new int[] {1, 2}[0]' indexes the new array, so it returns with no array
						// part.
						if(StringFunctions.NextNonWhitespaceChar(expression, closeBrace + 1) == '[')
						{
							return;
						}
					}
					string brackets = expression.Substring(openBracket, (1 + closeBracket) - openBracket);
					arrayPart = StringFunctions.RemoveCharsNotIn(brackets, "[]" + ",");
				}
			}
			else if(nextChar == '(')
			{
				// A VB bounds list before '{', as in 'new Integer(2) {1, 2, 3}', gives the array
				// part '()'.
				if(Extensions.EndsWith(expression, '}')) //VB array initializer
				{
					int openParen = Extensions.IndexOfChar(expression, '(', position);
					int closeParen = BracketHelper.FindMatchingCloseOfChain(expression, openParen, BracketType.Round);
					if(closeParen > -1 && closeParen + 1 < expression.Length && StringFunctions.NextNonWhitespaceChar(expression, closeParen + 1) == '{')
					{
						string bounds = expression.Substring(openParen, (1 + closeParen) - openParen);
						arrayPart = StringFunctions.RemoveCharsNotIn(bounds, "()" + ",");
					}
				}
			}
		}
	}
	/// <summary>
	/// Recognizes forms whose result type is fixed by syntax: Convert.ToXxx, Xxx.Parse, C# casts,
	/// VB CType, DirectCast, TryCast and CTypeDynamic, and the VB CXxx functions. Each call form
	/// needs its closing parenthesis to end the text, so Convert.ToInt32(s).ToString() is not typed
	/// as int.
	/// </summary>
	static bool TryGetConversionType(string expression, out string typeName, out string genericPart, out string arrayPart)
	{
		//such as:  Convert.ToString(x)  or  int.Parse(x)
		typeName = "";
		genericPart = "";
		arrayPart = "";

		if(Extensions.IndexOfChar(expression, '(') == -1)
			return false;

		// One leading System. is dropped, so System.Convert.ToInt32(x) and System.Int32.Parse(x)
		// match the same prefixes.
		if(Extensions.IndexOfChar(expression, '.') > -1 && Extensions.StartsWithOrdinal(expression, "System."))
		{
			expression = expression.Substring("System.".Length);
		}

		if(Extensions.IndexOfChar(expression, '.') > -1 && Extensions.StartsWithOrdinal(expression, "Convert.To"))
		{
			int dotIndex = Extensions.IndexOfChar(expression, '.');
			string methodName = IdentifierHelper.GetLeadingIdentifier(expression.Substring(dotIndex + 1));
			switch(methodName) {
				case "ToString":
					typeName = GetTypeName(PrimitiveType.String);
					break;
				case "ToBoolean":
					typeName = GetTypeName(PrimitiveType.Boolean);
					break;
				case "ToDouble":
					typeName = GetTypeName(PrimitiveType.Double);
					break;
				case "ToSingle":
					typeName = GetTypeName(PrimitiveType.Float);
					break;
				case "ToChar":
					typeName = GetTypeName(PrimitiveType.Char);
					break;
				case "ToDateTime":
					typeName = GetTypeName(PrimitiveType.Date);
					break;
				case "ToDecimal":
					typeName = GetTypeName(PrimitiveType.Decimal);
					break;
				case "ToInt32":
					typeName = GetTypeName(PrimitiveType.Int);
					break;
				case "ToInt16":
					typeName = GetTypeName(PrimitiveType.Short);
					break;
				case "ToInt64":
					typeName = GetTypeName(PrimitiveType.Long);
					break;
				case "ToByte":
					typeName = GetTypeName(PrimitiveType.Byte);
					break;
				case "ToSByte":
					typeName = GetTypeName(PrimitiveType.SByte);
					break;
				case "ToUInt32":
					typeName = GetTypeName(PrimitiveType.UnsignedInt);
					break;
				case "ToUInt16":
					typeName = GetTypeName(PrimitiveType.UnsignedShort);
					break;
				case "ToUInt64":
					typeName = GetTypeName(PrimitiveType.UnsignedLong);
					break;
			}

			if(typeName.Length > 0)
			{
				int openParen = Extensions.IndexOfChar(expression, '(');
				if(openParen == -1)
					return false;

				int closeParen = BracketHelper.FindMatchingClose(expression, openParen, BracketType.Round);
				if(closeParen != expression.Length - 1)
					return false;

				return true;
			}
		}

		if(Extensions.IndexOfChar(expression, '.') > -1 && Extensions.IndexOfOrdinal(expression, ".Parse") > -1)
		{
			if(Extensions.StartsWithOrdinal(expression, "bool.Parse(") || Extensions.StartsWithOrdinal(expression, "Boolean.Parse("))
				typeName = GetTypeName(PrimitiveType.Boolean);
			else if(Extensions.StartsWithOrdinal(expression, "double.Parse(") || Extensions.StartsWithOrdinal(expression, "Double.Parse("))
				typeName = GetTypeName(PrimitiveType.Double);
			else if(Extensions.StartsWithOrdinal(expression, "float.Parse(") || Extensions.StartsWithOrdinal(expression, "Single.Parse("))
				typeName = GetTypeName(PrimitiveType.Float);
			else if(Extensions.StartsWithOrdinal(expression, "char.Parse(") || Extensions.StartsWithOrdinal(expression, "Char.Parse("))
				typeName = GetTypeName(PrimitiveType.Char);
			else if(Extensions.StartsWithOrdinal(expression, "Date.Parse(") || Extensions.StartsWithOrdinal(expression, "DateTime.Parse("))
				typeName = GetTypeName(PrimitiveType.Date);
			else if(Extensions.StartsWithOrdinal(expression, "decimal.Parse(") || Extensions.StartsWithOrdinal(expression, "Decimal.Parse("))
				typeName = GetTypeName(PrimitiveType.Decimal);
			else if(Extensions.StartsWithOrdinal(expression, "int.Parse(") || Extensions.StartsWithOrdinal(expression, "Integer.Parse(") || Extensions.StartsWithOrdinal(expression, "Int32.Parse("))
				typeName = GetTypeName(PrimitiveType.Int);
			else if(Extensions.StartsWithOrdinal(expression, "short.Parse(") || Extensions.StartsWithOrdinal(expression, "Short.Parse(") || Extensions.StartsWithOrdinal(expression, "Int16.Parse("))
				typeName = GetTypeName(PrimitiveType.Short);
			else if(Extensions.StartsWithOrdinal(expression, "long.Parse(") || Extensions.StartsWithOrdinal(expression, "Long.Parse(") || Extensions.StartsWithOrdinal(expression, "Int64.Parse("))
				typeName = GetTypeName(PrimitiveType.Long);
			else if(Extensions.StartsWithOrdinal(expression, "byte.Parse(") || Extensions.StartsWithOrdinal(expression, "Byte.Parse("))
				typeName = GetTypeName(PrimitiveType.Byte);
			else if(Extensions.StartsWithOrdinal(expression, "sbyte.Parse(") || Extensions.StartsWithOrdinal(expression, "SByte.Parse("))
				typeName = GetTypeName(PrimitiveType.SByte);
			else if(Extensions.StartsWithOrdinal(expression, "uint.Parse(") || Extensions.StartsWithOrdinal(expression, "UInteger.Parse(") || Extensions.StartsWithOrdinal(expression, "UInt32.Parse("))
				typeName = GetTypeName(PrimitiveType.UnsignedInt);
			else if(Extensions.StartsWithOrdinal(expression, "ushort.Parse(") || Extensions.StartsWithOrdinal(expression, "UShort.Parse(") || Extensions.StartsWithOrdinal(expression, "UInt16.Parse("))
				typeName = GetTypeName(PrimitiveType.UnsignedShort);
			else if(Extensions.StartsWithOrdinal(expression, "ulong.Parse(") || Extensions.StartsWithOrdinal(expression, "ULong.Parse(") || Extensions.StartsWithOrdinal(expression, "UInt64.Parse("))
				typeName = GetTypeName(PrimitiveType.UnsignedLong);

			if(typeName.Length > 0)
			{
				int openParen = Extensions.IndexOfChar(expression, '(');
				if(openParen == -1)
					return false;

				int closeParen = BracketHelper.FindMatchingClose(expression, openParen, BracketType.Round);
				if(closeParen != expression.Length - 1)
					return false;

				return true;
			}
		}

		//casts such as:  (object)x  or  (List<object>)x
		if(expression[0] == '(')
		{
			// A parenthesized type followed by an operand. '(x)' alone ends here with false, and
			// the rest must equal what GlobalMembers.GetNextExpression reads as one expression
			// from it.
			int closeParen = BracketHelper.FindMatchingClose(expression, 0, BracketType.Round);

			if(closeParen == -1)
				return false;

			if(closeParen == expression.Length - 1)
				return false;

			string castType = BracketHelper.GetBracketContents(expression, 0, closeParen).Trim();

			if(castType.Length > 0)
			{
				string nonArrayType;

				// Array brackets and then generic arguments are stripped before the identifier
				// test. '(List<int>[])x' tests List, and then the full cast text is split into
				// name, generic and array parts.
				if(castType[castType.Length - 1] == ']')
				{
					int openBracket = BracketHelper.FindMatchingOpen(castType, castType.Length - 1, BracketType.Square);
					nonArrayType = castType.Substring(0, openBracket).TrimEnd();
				}
				else
				{
					nonArrayType = castType;
				}

				if(nonArrayType.Length > 0)
				{
					string baseType;

					if(nonArrayType[nonArrayType.Length - 1] == '>')
					{
						int openAngle = BracketHelper.FindMatchingOpen(nonArrayType, nonArrayType.Length - 1, BracketType.Angle);
						baseType = nonArrayType.Substring(0, openAngle).TrimEnd();
					}
					else
					{
						baseType = nonArrayType;
					}

					if(IdentifierHelper.IsValidIdentifier(baseType))
					{
						string castOperand = expression.Substring(closeParen + 1).Trim();
						if(castOperand != GlobalMembers.GetNextExpression(castOperand, -1, OperatorPrecedence.None).Trim())
							return false;

						GlobalMembers.SplitTypeName(castType, out typeName, out genericPart, out arrayPart);
						return true;
					}
				}
			}
		}

		if(Extensions.StartsWithOrdinal(expression, "CType(") || Extensions.StartsWithOrdinal(expression, "DirectCast(") || Extensions.StartsWithOrdinal(expression, "TryCast(") || Extensions.StartsWithOrdinal(expression, "CTypeDynamic("))
		{
			int openParen = Extensions.IndexOfChar(expression, '(');
			if(openParen == -1)
				return false;

			int closeParen = BracketHelper.FindMatchingClose(expression, openParen, BracketType.Round);
			if(closeParen != expression.Length - 1)
				return false;

			string arguments = BracketHelper.GetBracketContents(expression, openParen, BracketType.Round).Trim();

			string[] argumentList = StringFunctions.SplitOutsideBrackets(arguments, ',', false);
			// Needs exactly two arguments outside brackets; the type comes from the second through
			// GlobalMembers.SplitVbTypeName.
			if(argumentList.Length == 2)
			{
				GlobalMembers.SplitVbTypeName(argumentList[1].Trim(), out typeName, out genericPart, out arrayPart);
				return true;
			}
		}

		// The VB conversion functions, each mapped to its fixed type. The call must span the whole
		// text.
		if(expression[0] == 'C')
		{
			if(Extensions.StartsWithOrdinal(expression, "CStr("))
				typeName = GetTypeName(PrimitiveType.String);
			else if(Extensions.StartsWithOrdinal(expression, "CObj("))
				typeName = GetTypeName(PrimitiveType.Object);
			else if(Extensions.StartsWithOrdinal(expression, "CBool("))
				typeName = GetTypeName(PrimitiveType.Boolean);
			else if(Extensions.StartsWithOrdinal(expression, "CDbl("))
				typeName = GetTypeName(PrimitiveType.Double);
			else if(Extensions.StartsWithOrdinal(expression, "CSng("))
				typeName = GetTypeName(PrimitiveType.Float);
			else if(Extensions.StartsWithOrdinal(expression, "CChar("))
				typeName = GetTypeName(PrimitiveType.Char);
			else if(Extensions.StartsWithOrdinal(expression, "CDate("))
				typeName = GetTypeName(PrimitiveType.Date);
			else if(Extensions.StartsWithOrdinal(expression, "CDec("))
				typeName = GetTypeName(PrimitiveType.Decimal);
			else if(Extensions.StartsWithOrdinal(expression, "CInt("))
				typeName = GetTypeName(PrimitiveType.Int);
			else if(Extensions.StartsWithOrdinal(expression, "CShort("))
				typeName = GetTypeName(PrimitiveType.Short);
			else if(Extensions.StartsWithOrdinal(expression, "CLng("))
				typeName = GetTypeName(PrimitiveType.Long);
			else if(Extensions.StartsWithOrdinal(expression, "CByte("))
				typeName = GetTypeName(PrimitiveType.Byte);
			else if(Extensions.StartsWithOrdinal(expression, "CSByte("))
				typeName = GetTypeName(PrimitiveType.SByte);
			else if(Extensions.StartsWithOrdinal(expression, "CUInt("))
				typeName = GetTypeName(PrimitiveType.UnsignedInt);
			else if(Extensions.StartsWithOrdinal(expression, "CUShort("))
				typeName = GetTypeName(PrimitiveType.UnsignedShort);
			else if(Extensions.StartsWithOrdinal(expression, "CULng("))
				typeName = GetTypeName(PrimitiveType.UnsignedLong);

			if(typeName.Length > 0)
			{
				int openParen = Extensions.IndexOfChar(expression, '(');
				if(openParen == -1)
					return false;

				int closeParen = BracketHelper.FindMatchingClose(expression, openParen, BracketType.Round);
				if(closeParen != expression.Length - 1)
					return false;

				return true;
			}
		}
	
		return false;
	}
	/// <summary>
	/// Expands a short type name. System-qualified names return unchanged. Otherwise TypeMembers is
	/// asked first, then the assembly table, then the project table, with typeParameterCount as the
	/// arity; the first non-empty answer wins. If none answers, the input is returned.
	/// </summary>
	internal static string GetFullTypeName(string typeName, int typeParameterCount)
	{
		if(Extensions.IndexOfChar(typeName, '.') > -1 && Extensions.StartsWithOrdinal(typeName, "System."))
			return typeName;

		TypeDefinition knownType;
		bool found = TypeMembers.TypeExists(typeName, typeParameterCount, out knownType);
		if(found)
			return knownType.Name;

		string fullName;
		fullName = FrameworkTypeInfo.AssemblyTypes._g106(typeName, typeParameterCount);
		if(fullName.Length > 0)
		{
			return fullName;
		}

		fullName = FrameworkTypeInfo.ProjectTypes._g106(typeName, typeParameterCount);
		if(fullName.Length > 0)
		{
			return fullName;
		}

		return typeName;
	}
	/// <summary>
	/// Finds a type in a dictionary: an exact key first, then three passes over all keys that
	/// accept a match by namespace nesting, then imports, then aliases, taken from
	/// PreprocessDirectiveStack and NestedTypeQualifier. An earlier pass wins, so a match through
	/// the current namespace beats one through an import. An empty name or no match gives
	/// default(T).
	/// </summary>
	internal static T FindType<T>(string name, Dictionary<string, T> types)
	{
		if(name.Length == 0)
			return default(T);

		NormalizeSearchName(ref name);

		if(types.ContainsKey(name))
			return types[name];

		foreach(string key in types.Keys)
		{
			string candidate = key;
			NormalizeCandidateName(ref candidate);
			if(MatchesQualifiedName(name, candidate, PreprocessDirectiveStack.TypeAndNamespaceNesting))
				return types[key];
		}

		foreach(string key in types.Keys)
		{
			string candidate = key;
			NormalizeCandidateName(ref candidate);
			if(MatchesImportedName(name, candidate, PreprocessDirectiveStack.GenericMethodParameters))
				return types[key];
		}

		foreach(string key in types.Keys)
		{
			string candidate = key;
			NormalizeCandidateName(ref candidate);
			if(MatchesAliasedName(name, candidate, NestedTypeQualifier.HandledNamespaces))
				return types[key];
		}

		return default(T);
	}
	/// <summary>
	/// The same three passes over a list, filtered by arity. A typeParameterCount of -1 accepts any
	/// number of type parameters, and within a pass the list order decides.
	/// </summary>
	internal static T FindType<T>(string name, int typeParameterCount, List<T> types) where T : ITypeTraits
	{
		if(name.Length == 0)
			return default(T);

		NormalizeSearchName(ref name);

		foreach(T type in types)
		{
			if(typeParameterCount == -1 || type.TypeParams == typeParameterCount)
			{
				string candidate = type.FullyQualifiedName;
				NormalizeCandidateName(ref candidate);
				if(MatchesQualifiedName(name, candidate, PreprocessDirectiveStack.TypeAndNamespaceNesting))
				{
					return type;
				}
			}
		}

		foreach(T type in types)
		{
			if(typeParameterCount == -1 || type.TypeParams == typeParameterCount)
			{
				string candidate = type.FullyQualifiedName;
				NormalizeCandidateName(ref candidate);
				if(MatchesImportedName(name, candidate, PreprocessDirectiveStack.GenericMethodParameters))
				{
					return type;
				}
			}
		}

		foreach(T type in types)
		{
			if(typeParameterCount == -1 || type.TypeParams == typeParameterCount)
			{
				string candidate = type.FullyQualifiedName;
				NormalizeCandidateName(ref candidate);
				if(MatchesAliasedName(name, candidate, NestedTypeQualifier.HandledNamespaces))
				{
					return type;
				}
			}
		}

		return default(T);
	}
	/// <summary>
	/// Like FindType, but the caller supplies the namespace, import and alias lists instead of the
	/// shared PreprocessDirectiveStack and NestedTypeQualifier state.
	/// </summary>
	internal static T FindTypeInScope<T>(string name, int typeParameterCount, List<T> types, string currentNamespace, List<string> aliases, List<string> imports) where T : ITypeTraits
	{
		if(name.Length == 0)
			return default(T);

		NormalizeSearchName(ref name);

		foreach(T type in types)
		{
			if(typeParameterCount == -1 || type.TypeParams == typeParameterCount)
			{
				string candidate = type.FullyQualifiedName;
				NormalizeCandidateName(ref candidate);
				if(MatchesQualifiedName(name, candidate, currentNamespace))
				{
					return type;
				}
			}
		}

		foreach(T type in types)
		{
			if(typeParameterCount == -1 || type.TypeParams == typeParameterCount)
			{
				string candidate = type.FullyQualifiedName;
				NormalizeCandidateName(ref candidate);
				if(MatchesImportedName(name, candidate, imports))
				{
					return type;
				}
			}
		}

		foreach(T type in types)
		{
			if(typeParameterCount == -1 || type.TypeParams == typeParameterCount)
			{
				string candidate = type.FullyQualifiedName;
				NormalizeCandidateName(ref candidate);
				if(MatchesAliasedName(name, candidate, aliases))
				{
					return type;
				}
			}
		}

		return default(T);
	}

	/// <summary>
	/// Rewrites the search name in place through NestedTypeQualifier.QualifyTypeReferences before
	/// any comparison.
	/// </summary>
	static void NormalizeSearchName(ref string name)
	{
		NestedTypeQualifier.QualifyTypeReferences(ref name, false);
	}
	static void NormalizeCandidateName(ref string name)
	{
	}
	/// <summary>
	/// Applies the three matchers used by FindType to a single pair of names, in the same order.
	/// </summary>
	internal static bool TypeNamesMatch(string name, string fullName)
	{
		NormalizeSearchName(ref name);
		NormalizeCandidateName(ref fullName);

		if(MatchesQualifiedName(name, fullName, PreprocessDirectiveStack.TypeAndNamespaceNesting))
			return true;
		if(MatchesImportedName(name, fullName, PreprocessDirectiveStack.GenericMethodParameters))
			return true;
		if(MatchesAliasedName(name, fullName, NestedTypeQualifier.HandledNamespaces))
			return true;

		return false;
	}
	/// <summary>
	/// Matches different spellings of one built-in type, such as 'int' and 'System.Int32'. Names
	/// GetDataType does not know never match here.
	/// </summary>
	static bool IsSamePrimitiveType(string name, string fullName)
	{
		PrimitiveType nameType = GetDataType(name);
		if(nameType != PrimitiveType.None)
		{
			PrimitiveType fullNameType = GetDataType(fullName);
			if(fullNameType == nameType)
				return true;
		}

		return false;
	}
	/// <summary>
	/// Checks whether name, written inside currentNamespace, can refer to fullName, ignoring case.
	/// Without a namespace, the name must equal fullName. In a dotted namespace, each enclosing
	/// prefix is tried in turn. In a one-part namespace, the namespace is prepended unless name
	/// already starts with it.
	/// </summary>
	internal static bool MatchesQualifiedName(string name, string fullName, string currentNamespace)
	{
		if(fullName.Length >= name.Length)
		{
			// An empty name matches a fullName that is the current namespace or encloses it.
			if(name.Length == 0)
			{
				if(StringFunctions.EqualsIgnoreCase(currentNamespace, fullName) || StringFunctions.StartsWithWord(currentNamespace, fullName + "."))
				{
					return true;
				}
			}
			else if(currentNamespace.Length == 0)
			{
				// Besides equality, a qualified candidate that ends in '.' plus fullName is
				// accepted, so 'X.Y.C' matches fullName 'Y.C'.
				if(StringFunctions.EqualsIgnoreCase(name, fullName) || StringFunctions.EndsWithWord(name, "." + fullName))
				{
					return true;
				}
			}
			else if(Extensions.IndexOfChar(currentNamespace, '.') > -1)
			{
				// Trace with namespace 'A.B', name 'C' and fullName 'A.B.C': part A does not start
				// the name, so the prefix becomes 'A.' and 'A.C' fails; part B gives the prefix
				// 'A.B.', and 'A.B.C' matches.
				string prefix = "";
				string[] namespaceParts = StringFunctions.SplitOutsideBrackets(currentNamespace, '.', false);
				for(int partIndex = 0; partIndex < namespaceParts.Length; partIndex++)
				{
					// When the name already starts with a namespace part, as 'B.C' inside 'A.B',
					// the prefix built so far is tried both before and after adding that part.
					if(StringFunctions.EqualsIgnoreCase(name, namespaceParts[partIndex]) || StringFunctions.StartsWithWord(name, namespaceParts[partIndex] + "."))
					{
						string qualifiedName = prefix + name;
						if(StringFunctions.EqualsIgnoreCase(qualifiedName, fullName) || StringFunctions.EndsWithWord(qualifiedName, "." + fullName))
						{
							return true;
						}

						if(partIndex < namespaceParts.Length - 1)
						{
							prefix = prefix + namespaceParts[partIndex] + ".";
							qualifiedName = prefix + name;
							if(StringFunctions.EqualsIgnoreCase(qualifiedName, fullName) || StringFunctions.EndsWithWord(qualifiedName, "." + fullName))
							{
								return true;
							}
						}
					}
					else
					{
						prefix = prefix + namespaceParts[partIndex] + ".";
						string qualifiedName = prefix + name;
						if(StringFunctions.EqualsIgnoreCase(qualifiedName, fullName) || StringFunctions.EndsWithWord(qualifiedName, "." + fullName))
						{
							return true;
						}
					}
				}
			}
			else if(currentNamespace == name || Extensions.StartsWithOrdinal(name, currentNamespace + "."))
			{
				if(StringFunctions.EqualsIgnoreCase(name, fullName) || StringFunctions.EndsWithWord(name, "." + fullName))
				{
					return true;
				}
			}
			else
			{
				string qualifiedName = currentNamespace + "." + name;
				if(StringFunctions.EqualsIgnoreCase(qualifiedName, fullName) || StringFunctions.EndsWithWord(qualifiedName, "." + fullName))
				{
					return true;
				}
			}
		}

		// Built-in types match across spellings regardless of length or namespace.
		if(name.Length > 0 && IsSamePrimitiveType(name, fullName))
			return true;

		// When _g642.ElvaLin_g650 is set, short names also match types in the listed common
		// System namespaces.
		if(PreprocessDirectiveStack.useGenericTypeParametersInConversion && Extensions.IndexOfChar(fullName, '.') > -1 && name.Length > 0 && fullName.Length > name.Length && StringFunctions.StartsWithWord(fullName, "System."))
		{
			foreach(string systemNamespace in SystemNamespaces)
			{
				if(StringFunctions.EqualsIgnoreCase(fullName, systemNamespace + "." + name))
				{
					return true;
				}
			}
		}
		
		return false;
	}
	/// <summary>
	/// Tests name against fullName through each alias entry. An empty name matches an unqualified
	/// fullName that an alias equals or starts. Otherwise fullName must end in '.name', and either
	/// the alias equals or encloses its qualifier, or fullName starts with the alias and the alias
	/// and name cover all of its non-dot characters.
	/// </summary>
	static bool MatchesAliasedName(string name, string fullName, List<string> aliases)
	{
		if(fullName.Length < name.Length)
			return false;
		
		if(aliases == null)
			return false;
		
		foreach(string alias in aliases)
		{
			if(alias.Length == 0)
				continue;

			if(name.Length == 0)
			{
				string qualifier = GlobalMembers.GetQualifier(fullName);
				if(qualifier.Length != 0 || (!StringFunctions.EqualsIgnoreCase(alias, fullName) && !StringFunctions.StartsWithWord(alias, fullName + ".")))
					continue;

				return true;
			}

			if(Extensions.IndexOfChar(fullName, '.') > -1 && StringFunctions.EndsWithWord(fullName, "." + name))
			{
				string qualifier = GlobalMembers.GetQualifier(fullName);
				if(qualifier.Length == 0)
				{
					if(StringFunctions.EqualsIgnoreCase(alias, fullName) || StringFunctions.StartsWithWord(alias, fullName + "."))
						return true;
				}
				else if(StringFunctions.EqualsIgnoreCase(alias, qualifier) || StringFunctions.StartsWithWord(alias, qualifier + "."))
				{
					return true;
				}

				// Example: alias 'A.B', name 'C', fullName 'A.B.C' gives 2 + 1 >= 3, a match. Name
				// 'D' with fullName 'A.B.X.D' gives 2 + 1 < 4 and fails this test.
				if(StringFunctions.StartsWithWord(fullName, alias + ".") && alias.Replace(".", "").Length + name.Replace(".", "").Length >= fullName.Replace(".", "").Length)
				{
					return true;
				}
			}
		}

		return false;
	}
	/// <summary>
	/// Tries PreprocessDirectiveStack.GenericTypeParameterHasConstraint first, then the imports.
	/// With imports holding 'System.IO', 'File' matches 'System.IO.File' ignoring case. An empty
	/// name matches any fullName inside an imported namespace, and a null import list leaves only
	/// the first test.
	/// </summary>
	static bool MatchesImportedName(string name, string fullName, List<string> imports)
	{
		if(fullName.Length < name.Length)
			return false;

		if(PreprocessDirectiveStack.GenericTypeParameterHasConstraint(name, fullName))
		{
			return true;
		}

		if(imports == null)
			return false;

		foreach(string importedNamespace in imports)
		{
			if(name.Length == 0)
			{
				if(!StringFunctions.StartsWithWord(fullName, importedNamespace + "."))
					continue;

				return true;
			}
			else if(StringFunctions.EqualsIgnoreCase(importedNamespace + "." + name, fullName))
			{
				return true;
			}
		}

		return false;
	}
}
