using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Collections;


internal static class TypeInference
{
	/// <summary>
	/// Member names whose presence types an expression. These are heuristic lists by name only,
	/// with no receiver type check.
	/// </summary>
	internal static readonly List<string> IntPropertyNames;
	internal static readonly List<ElvaLin_g900> IntReturningMethods;
	internal static readonly List<string> StringPropertyNames;
	internal static readonly List<string> StringParameterlessMethods;
	internal static readonly List<string> StringMethodsWithArguments;
	internal static readonly List<string> BooleanPropertyNames;
	internal static readonly List<string> BooleanMethodNames;
	internal static readonly HashSet<string> MathFunctionNames = new HashSet<string> { "Abs", "Ceiling", "DivRem", "Floor", "Max", "Min", "Round", "Truncate" };
	internal static readonly HashSet<string> LowerCaseMathFunctionNames = new HashSet<string> { "abs", "max", "min", "round" };
	private static readonly char[] BinaryOperators = new char[] { '-', '+', '/', '*', '&', '|', '^', '%' };
	private static Dictionary<string, string> valueTypeCache = new Dictionary<string, string>();
	private static Dictionary<string, _g1318> conversionTypeCache = new Dictionary<string, _g1318>();
	private static Dictionary<string, _g1318> newExpressionTypeCache = new Dictionary<string, _g1318>();
	private static Dictionary<string, _g1318> expressionTypeCache = new Dictionary<string, _g1318>();
	private static readonly List<string> SystemNamespaces;
	static TypeInference()
	{
		SystemNamespaces = new List<string> { "System", "System.Collections", "System.Collections.Generic", "System.ComponentModel", "System.Configuration",
		"System.Data", "System.Diagnostics", "System.Drawing", "System.Globalization", "System.IO", "System.Linq", "System.Management", "System.Net",
		"System.Reflection", "System.Resources", "System.Runtime", "System.Security", "System.Text", "System.Threading", "System.Web", "System.Xml" };

		IntPropertyNames = new List<string> { "Capacity", "Count", "Length", "Index", "Width", "Height" };

		IntReturningMethods = new List<ElvaLin_g900>
		{
			new ElvaLin_g900("Count", _g899.Int, true),
			new ElvaLin_g900("ToInt16", _g899.Short, true),
			new ElvaLin_g900("ToInt32", _g899.Int, true),
			new ElvaLin_g900("ToInt64", _g899.Long, true),
			new ElvaLin_g900("ToUInt16", _g899.UnsignedShort, true),
			new ElvaLin_g900("ToUInt32", _g899.UnsignedInt, true),
			new ElvaLin_g900("ToUInt64", _g899.UnsignedLong, true),
			new ElvaLin_g900("IndexOf", _g899.Int, true),
			new ElvaLin_g900("IndexOfAny", _g899.Int, true),
			new ElvaLin_g900("LastIndexOf", _g899.Int, true),
			new ElvaLin_g900("LastIndexOfAny", _g899.Int, true)
		};
		// Entries flagged false may also be called unqualified, as VB runtime functions.
		IntReturningMethods.Add(new ElvaLin_g900("Asc", _g899.Int, false));
		IntReturningMethods.Add(new ElvaLin_g900("AscW", _g899.Int, false));
		IntReturningMethods.Add(new ElvaLin_g900("Len", _g899.Int, false));
		IntReturningMethods.Add(new ElvaLin_g900("InStr", _g899.Int, false));
		IntReturningMethods.Add(new ElvaLin_g900("InStrRev", _g899.Int, false));
		IntReturningMethods.Add(new ElvaLin_g900("LBound", _g899.Int, false));
		IntReturningMethods.Add(new ElvaLin_g900("UBound", _g899.Int, false));

		StringPropertyNames = new List<string> { "Name", "Text" };

		StringParameterlessMethods = new List<string> { "Trim", "TrimEnd", "TrimStart", "ToUpper", "ToLower", "ToString" };

		StringMethodsWithArguments = new List<string> { "Substring", "Trim", "TrimEnd", "TrimStart", "ToString" };

		BooleanPropertyNames = new List<string> { "Enabled", "Visible" };

		BooleanMethodNames = new List<string> { "Contains", "Equals", "Exists", "StartsWith", "EndsWith" };
	}
	internal static bool IsCharExpression(string expression)
	{
		string typeName, genericPart, arrayPart;
		if(TryGetExpressionType(expression, true, out typeName, out genericPart, out arrayPart) && GetDataType(typeName) == _g899.Char && genericPart.Length == 0 && arrayPart.Length == 0)
			return true;

		return false;
	}
	static bool IsCharValue(string expression)
	{
		if(_g1238._g1253(expression))
			return true;

		if(_g1238._g1252(expression))
			return true;

		if(_g1238.ElvaLin_g1250(expression, "ChrW", false, _g1888._g1893 != ElvaLin_g1315.VBCode)
			|| (_g1228._g1236(expression, '.') > -1 && _g1238.ElvaLin_g1250(expression, "Microsoft.VisualBasic.Strings.ChrW", false, _g1888._g1893 != ElvaLin_g1315.VBCode))
			|| _g1238.ElvaLin_g1250(expression, "Chr", false, _g1888._g1893 != ElvaLin_g1315.VBCode)
			|| (_g1228._g1236(expression, '.') > -1 && _g1238.ElvaLin_g1250(expression, "Microsoft.VisualBasic.Strings.Chr", false, _g1888._g1893 != ElvaLin_g1315.VBCode)))
			return true;

		// An index on a string yields a char. Round parentheses count as indexing only for VB
		// source.
		if((_g1228._g1231(expression, ']') || (_g1228._g1231(expression, ')') && _g1888._g1893 == ElvaLin_g1315.VBCode)))
		{
			int openIndex;
			if(_g1228._g1231(expression, ']'))
				openIndex = _g123._g129(expression, expression.Length - 1, _g122.Square);
			else
				openIndex = _g123._g129(expression, expression.Length - 1, _g122.Round);

			if(openIndex > 0)
			{
				string indexedExpression = expression.Substring(0, openIndex).TrimEnd();
				if(IsStringValue(indexedExpression))
				{
					// Indexing the result of a string method such as ToString() is not counted as
					// char indexing.
					foreach(string methodName in StringParameterlessMethods)
					{
						if(_g1238._g1251(indexedExpression, "." + methodName))
						{
							return false;
						}
					}
					return true;
				}
			}
		}

		if(_g1228._g1236(expression, '.') > -1)
		{
			// Every ControlChars member except CrLf and NewLine is a single char; those two are
			// strings.
			if(_g1238.ElvaLin_g1250(expression, "Microsoft.VisualBasic.ControlChars.")
				&& !_g1238._g1249(expression, "Microsoft.VisualBasic.ControlChars.CrLf")
				&& !_g1238._g1249(expression, "Microsoft.VisualBasic.ControlChars.NewLine"))
				return true;

			if(expression[expression.Length - 1] == ']')
			{
				int openIndex = _g123._g129(expression, expression.Length - 1, _g122.Square);

				if(openIndex > -1 && _g1228._g1233(expression.Substring(0, openIndex).TrimEnd(), ".Chars"))
					return true;
			}

			if(expression[expression.Length - 1] == ')')
			{
				int openIndex = _g123._g129(expression, expression.Length - 1, _g122.Round);

				if(openIndex > -1)
				{
					if((_g1888._g1893 == ElvaLin_g1315.JavaCode || _g1888._g1892 == ElvaLin_g1315.JavaCode) && _g1228._g1233(expression.Substring(0, openIndex).TrimEnd(), ".charAt"))
						return true;

					if((_g1888._g1893 == ElvaLin_g1315.VBCode || _g1888._g1892 == ElvaLin_g1315.VBCode) && _g1228._g1233(expression.Substring(0, openIndex).TrimEnd(), ".Chars"))
						return true;
				}

				if(expression[0] == 'S')
					_g1238._g1268(ref expression, "System.", "", true, true, true);

				if(expression[0] == 'C' || expression[0] == 'c')
				{
					if(_g1228._g1232(expression, "Char.ToUpper(") || _g1228._g1232(expression, "Char.ToLower(")
						|| _g1228._g1232(expression, "char.ToUpper(") || _g1228._g1232(expression, "char.ToLower(")
						|| _g1228._g1232(expression, "Character.ToUpper(") || _g1228._g1232(expression, "Character.ToLower("))
					{
						int openParen = _g1228._g1236(expression, '(');

						int closeParen = _g123._g128(expression, openParen, _g122.Round);

						if(closeParen > -1 && closeParen == expression.Length - 1)
							return true;
					}
				}
			}
		}

		return false;
	}
	static void RemoveEnclosingParentheses(ref string expression)
	{
		if(expression[0] == '(' && expression[expression.Length - 1] == ')')
		{
			int closeParen = _g123._g128(expression, 0, _g122.Round);
			if(closeParen == expression.Length - 1)
				expression = expression.Substring(1, expression.Length - 2).Trim();
		}
	}
	static bool IsBooleanValue(string expression, bool isQuery)
	{
		// A leading '!' is a logical negation, so the value is boolean.
		if(expression[0] == '!')
			return true;

		if(_g1228._g1232(expression, "IsNothing(") || _g1228._g1232(expression, "IsDBNull(")
			|| _g1228._g1232(expression, "IsNumeric(") || _g1228._g1232(expression, "IsError(")
			|| _g1228._g1232(expression, "IsDate(") || _g1228._g1232(expression, "IsArray(")
			|| _g1228._g1232(expression, "IsReference("))
		{
			return true;
		}

		if(!isQuery)
		{
			int lessIndex = -1;
			while((lessIndex = _g1238._g1274(expression, '<', lessIndex + 1)) > 0)
			{
				if(lessIndex < expression.Length - 1)
				{
					// A doubled '<' is a shift, so the second character is skipped rather than
					// read as a comparison.
					if(expression[lessIndex + 1] == '<') //shift operator
						lessIndex++;
					else if(!_g123._g131(expression, lessIndex, _g122.Round) && _g123.ElvaLin_g140(expression, lessIndex) == -1)
						return true; //it's a less than sign
				}
			}

			int greaterIndex = -1;
			while((greaterIndex = _g1238._g1274(expression, '>', greaterIndex + 1)) > 0)
			{
				if(greaterIndex < expression.Length - 1)
				{
					if(expression[greaterIndex + 1] == '>') //shift operator
						greaterIndex++;
					else if(expression[greaterIndex - 1] != '=' && expression[greaterIndex - 1] != '-'
						&& !_g123._g131(expression, greaterIndex, _g122.Round)
						&& _g123._g141(expression, greaterIndex) == -1)
						return true; //it's a greater than sign
				}
			}
		}

		if(_g1238._g1254(expression))
			return true;

		if(IsBooleanMember(expression))
			return true;

		return false;
	}
	static bool IsBooleanMember(string expression)
	{
		if(expression.Length == 0)
			return false;

		if(_g1228._g1236(expression, '.') == -1)
			return false;

		if(expression[expression.Length - 1] == ')')
		{
			int openParen = _g123._g129(expression, expression.Length - 1, _g122.Round);
			if(openParen > -1)
			{
				string arguments = _g123._g124(expression, openParen, _g122.Round).Trim();
				if(arguments.Length > 0)
				{
					string target = expression.Substring(0, openParen).TrimEnd();
					foreach(string methodName in BooleanMethodNames)
					{
						if(_g1238._g1251(target, "." + methodName))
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
				if(_g1238._g1251(expression, "." + propertyName))
				{
					int lastDot = _g1228._g1237(expression, '.');
					string owner = expression.Substring(0, lastDot);
					// A matched member name counts only when its owner is not recognized by
					// _g1888._g81.
					if(!_g1888._g81(owner))
					{
						return true;
					}
				}
			}
		}

		return false;
	}
	internal static bool IsStringExpression(string expression)
	{
		string typeName, genericPart, arrayPart;
		if(TryGetExpressionType(expression, true, out typeName, out genericPart, out arrayPart) && GetDataType(typeName) == _g899.String
			&& genericPart.Length == 0 && arrayPart.Length == 0)
			return true;

		return false;
	}
	static bool IsStringValue(string expression)
	{
		if(_g1238.ElvaLin_g1255(expression))
		{
			return true;
		}

		if(IsStringMember(expression))
			return true;

		if(_g1228._g1236(expression, '.') > -1)
		{
			if(_g1238._g1249(expression, "Microsoft.VisualBasic.ControlChars.CrLf") || _g1238._g1249(expression, "Microsoft.VisualBasic.ControlChars.NewLine"))
				return true;

			if(_g1228._g1232(expression, "My.MyApplication"))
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
			else if(_g1228._g1232(expression, "Microsoft.VisualBasic.Strings."))
			{
				string member = expression.Substring("Microsoft.VisualBasic.Strings.".Length);

				string functionName = _g446._g454(member);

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
	internal static bool IsStringMember(string expression)
	{
		if(expression.Length == 0)
			return false;

		if(_g1228._g1236(expression, '.') == -1)
			return false;

		// "System.Text" and "System.Drawing.Text" are namespaces, not Text properties.
		if(_g1228._g1232(expression, "System"))
		{
			if(expression == "System.Text" || expression == "System.Drawing.Text")
				return false;
		}

		if(expression[expression.Length - 1] == ')')
		{
			if(_g1228._g1233(expression, "()"))
			{
				foreach(string methodName in StringParameterlessMethods)
				{
					if(_g1238._g1251(expression, "." + methodName + "()"))
					{
						return true;
					}
				}
			}

			int openParen = _g123._g129(expression, expression.Length - 1, _g122.Round);

			if(openParen > -1)
			{
				string arguments = _g123._g124(expression, openParen, _g122.Round).Trim();

				if(arguments.Length > 0)
				{
					string target = expression.Substring(0, openParen).TrimEnd();

					foreach(string methodName in StringMethodsWithArguments)
					{
						if(_g1238._g1251(target, "." + methodName))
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
				if(_g1238._g1251(expression, "." + propertyName))
				{
					int lastDot = _g1228._g1237(expression, '.');

					string owner = expression.Substring(0, lastDot);

					if(!_g1888._g81(owner))
					{
						return true;
					}
				}
			}

			foreach(string methodName in StringParameterlessMethods)
			{
				if(_g1238._g1251(expression, "." + methodName))
				{
					int lastDot = _g1228._g1237(expression, '.');

					string owner = expression.Substring(0, lastDot);

					if(!_g1888._g81(owner))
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
	static bool IsIntegralValue(string expression, bool isQuery, ref _g899 resultType, out _g899 dataType)
	{
		dataType = _g899.None;

		if(expression.Length == 0)
			return false;

		if(!isQuery)
		{
			int shiftIndex = -1;
			while((shiftIndex = _g1238.ElvaLin_g1275(expression, _g2057._g2188, shiftIndex + 1)) > -1)
			{
				if(!_g123._g131(expression, shiftIndex, _g122.Round))
				{
					dataType = _g899.Int;
					if(resultType == _g899.None)
						resultType = dataType;

					return true;
				}
			}

			int modIndex = -1;
			while((modIndex = _g1238.ElvaLin_g1275(expression, _g2057.ElvaLin_g2080, modIndex + 1)) > -1)
			{
				if(!_g123._g131(expression, modIndex, _g122.Round))
				{
					dataType = _g899.Int;
					if(resultType == _g899.None)
						resultType = dataType;

					return true;
				}
			}

			int divisionIndex = -1;
			while((divisionIndex = _g1238.ElvaLin_g1275(expression, "DorbevoIntDiv", divisionIndex + 1)) > -1)
			{
				if(!_g123._g131(expression, divisionIndex, _g122.Round))
				{
					dataType = _g899.Int;
					if(resultType == _g899.None)
						resultType = dataType;

					return true;
				}
			}

			if(_g1228._g1236(expression, '>') > -1)
			{
				int rightShiftIndex = -1;
				while((rightShiftIndex = _g1238._g1274(expression, ">>", rightShiftIndex + 1, false, true)) > -1)
				{
					if(!_g123._g131(expression, rightShiftIndex, _g122.Round) && !_g123._g131(expression, rightShiftIndex, _g122.Square) && _g123._g141(expression, rightShiftIndex) == -1)
					{
						dataType = _g899.Int;
						if(resultType == _g899.None)
							resultType = dataType;

						return true;
					}
				}
			}

			if(_g1228._g1236(expression, '<') > -1)
			{
				int leftShiftIndex = -1;
				while((leftShiftIndex = _g1238._g1274(expression, "<<", leftShiftIndex + 1, false, true)) > -1)
				{
					if(!_g123._g131(expression, leftShiftIndex, _g122.Round) && !_g123._g131(expression, leftShiftIndex, _g122.Square) && _g123.ElvaLin_g140(expression, leftShiftIndex) == -1)
					{
						dataType = _g899.Int;
						if(resultType == _g899.None)
							resultType = dataType;

						return true;
					}
				}
			}
		}

		if(_g596.ElvaLin_g600(expression, out dataType))
		{
			if(resultType == _g899.None)
				resultType = dataType;

			return true;
		}

		if(IsIntegralMember(expression, out dataType))
		{
			if(resultType == _g899.None)
				resultType = dataType;

			return true;
		}

		return false;
	}
	/// <summary>
	/// Folds one operand's integral type into the running result. ulong and long absorb everything
	/// else, and uint combined with a signed type becomes long. Other types, including byte or
	/// ushort alone, collapse to int, as arithmetic on them does.
	/// </summary>
	static void WidenIntegralType(_g899 dataType, ref _g899 resultType)
	{
		if(resultType != _g899.UnsignedLong)
		{
			if(dataType == _g899.UnsignedLong)
			{
				resultType = _g899.UnsignedLong;
			}
			else if(resultType != _g899.Long)
			{
				if(dataType == _g899.Long)
				{
					resultType = _g899.Long;
				}
				else if(resultType != _g899.UnsignedInt)
				{
					if(dataType == _g899.UnsignedInt)
					{
						if(resultType == _g899.SByte || resultType == _g899.Short || resultType == _g899.Int)
							resultType = _g899.Long;
						else
							resultType = _g899.UnsignedInt;
					}
					else
					{
						resultType = _g899.Int;
					}
				}
			}
		}
	}
	/// <summary>
	/// Picks the wider of two integral types by fixed rank. When neither is integral, short is the
	/// fallback.
	/// </summary>
	internal static _g899 GetWiderIntegralType(_g899 first, _g899 second)
	{
		if(first == _g899.UnsignedLong || second == _g899.UnsignedLong)
			return _g899.UnsignedLong;

		if(first == _g899.Long || second == _g899.Long)
			return _g899.Long;

		if(first == _g899.UnsignedInt || second == _g899.UnsignedInt)
			return _g899.UnsignedInt;

		if(first == _g899.Int || second == _g899.Int)
			return _g899.Int;

		if(first == _g899.UnsignedShort || second == _g899.UnsignedShort)
			return _g899.UnsignedShort;

		if(first == _g899.Short || second == _g899.Short)
			return _g899.Short;

		if(first == _g899.Byte || second == _g899.Byte)
			return _g899.Byte;

		if(first == _g899.SByte || second == _g899.SByte)
			return _g899.SByte;

		return _g899.Short;
	}
	static bool IsIntegralMember(string expression, out _g899 dataType)
	{
		dataType = _g899.None;

		if(expression.Length == 0)
			return false;

		if(expression[expression.Length - 1] == ')')
		{
			int openParen = _g123._g129(expression, expression.Length - 1, _g122.Round);
			if(openParen == -1)
				return false;

			string target = expression.Substring(0, openParen);

			// Comparisons or assignments in the target mean a member call is not the expression's
			// own type.
			if(_g1228._g1236(target, '<') == -1 && _g1228._g1236(target, '>') == -1 && _g1228._g1236(target, '=') == -1)
			{
				foreach(ElvaLin_g900 method in IntReturningMethods)
				{
					if(_g1228._g1236(target, '.') > -1 && _g1238._g1251(target, "." + method._g203))
					{
						dataType = method._g901;
						return true;
					}
					else if(!method._g902 && _g1238._g1251(target, method._g203))
					{
						dataType = method._g901;
						return true;
					}
				}
			}
		}
		else if(_g1228._g1236(expression, '<') == -1 && _g1228._g1236(expression, '>') == -1 && _g1228._g1236(expression, '=') == -1)
		{
			foreach(string propertyName in IntPropertyNames)
			{
				if(_g1228._g1233(expression, "." + propertyName))
				{
					dataType = _g899.Int;
					return true;
				}
			}
		}

		return false;
	}
	internal static bool IsValueMember(string expression)
	{
		_g899 dataType;
		if(IsIntegralMember(expression, out dataType))
			return true;

		if(_g1228._g1233(expression, ".Value"))
			return true;

		return false;
	}
	internal static bool IsIntegralType(string typeName)
	{
		return IsIntegralType(GetDataType(typeName));
	}
	static bool IsIntegralType(string typeName, out _g899 dataType)
	{
		_g899 candidate = GetDataType(typeName);
		if(IsIntegralType(candidate))
		{
			dataType = candidate;
			return true;
		}

		dataType = _g899.None;
		return false;
	}
	internal static bool IsIntegralType(_g899 dataType)
	{
		switch(dataType) {
			case _g899.Int:
			case _g899.Long:
			case _g899.Short:
			case _g899.Byte:
			case _g899.SByte:
			case _g899.UnsignedInt:
			case _g899.UnsignedLong:
			case _g899.UnsignedShort:
				return true;
			default:
				return false;
		}
	}
	internal static bool IsSmallIntegralType(_g899 dataType)
	{
		switch(dataType) {
			case _g899.Short:
			case _g899.Byte:
			case _g899.SByte:
			case _g899.UnsignedShort:
				return true;
			default:
				return false;
		}
	}
	internal static bool IsSmallIntegralType(string typeName)
	{
		_g899 dataType = GetDataType(typeName);
		return IsSmallIntegralType(dataType);
	}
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
	internal static bool IsNullableNumericExpression(string expression)
	{
		string typeName, genericPart, arrayPart;
		if(TryGetExpressionType(expression, true, out typeName, out genericPart, out arrayPart) && IsNullableTypeName(typeName))
		{
			string underlyingType = _g404._g421(genericPart);
			return IsNumericType(underlyingType);
		}
		
		return false;
	}
	internal static bool HasIntegralType(string expression)
	{
		string typeName, genericPart, arrayPart;
		return TryGetExpressionType(expression, true, out typeName, out genericPart, out arrayPart) && IsIntegralOrNullableIntegral(typeName, genericPart);
	}
	internal static bool IsIntegralOrNullableIntegral(string typeName, string genericPart)
	{
		_g899 dataType;
		return IsIntegralOrNullableIntegral(typeName, genericPart, out dataType);
	}
	internal static bool IsIntegralOrNullableIntegral(string typeName, string genericPart, out _g899 dataType)
	{
		string underlyingType;

		if(genericPart.Length > 0)
		{
			if(IsNullableTypeName(typeName))
			{
				underlyingType = _g404._g421(genericPart);
			}
			else
			{
				dataType = _g899.None;
				return false;
			}
		}
		else
		{
			underlyingType = typeName;
		}

		return IsIntegralType(underlyingType, out dataType);
	}
	internal static bool IsBooleanOrNullableBoolean(string typeName, string genericPart)
	{
		string underlyingType;

		if(genericPart.Length > 0)
		{
			if(IsNullableTypeName(typeName))
			{
				underlyingType = _g404._g421(genericPart);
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

		return GetDataType(underlyingType) == _g899.Boolean;
	}
	internal static bool IsCharOrNullableChar(string typeName, string genericPart)
	{
		string underlyingType;
		if(genericPart.Length > 0)
		{
			if(IsNullableTypeName(typeName))
			{
				underlyingType = _g404._g421(genericPart);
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

		return GetDataType(underlyingType) == _g899.Char;
	}
	internal static bool IsIntPtr(string typeName)
	{
		return _g1238._g1249(typeName, "IntPtr") || _g1238._g1249(typeName, "System.IntPtr");
	}
	internal static bool IsIntPtr(_g899 dataType)
	{
		return dataType == _g899.IntPtr;
	}
	internal static bool IsUIntPtr(string typeName)
	{
		return _g1238._g1249(typeName, "UIntPtr") || _g1238._g1249(typeName, "System.UIntPtr");
	}
	internal static bool IsUIntPtr(_g899 dataType)
	{
		return dataType == _g899.UIntPtr;
	}
	internal static bool IsIntPtrOrNullableIntPtr(string typeName, string genericPart)
	{
		string underlyingType;

		if(genericPart.Length > 0)
		{
			if(IsNullableTypeName(typeName))
			{
				underlyingType = _g404._g421(genericPart);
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
	internal static bool IsUIntPtrOrNullableUIntPtr(string typeName, string genericPart)
	{
		string underlyingType;

		if(genericPart.Length > 0)
		{
			if(IsNullableTypeName(typeName))
			{
				underlyingType = _g404._g421(genericPart);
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
	internal static bool IsNumericType(_g899 dataType)
	{
		switch(dataType) {
			case _g899.Int:
			case _g899.Long:
			case _g899.Short:
			case _g899.Byte:
			case _g899.SByte:
			case _g899.Double:
			case _g899.Float:
			case _g899.Decimal:
			case _g899.UnsignedInt:
			case _g899.UnsignedLong:
			case _g899.UnsignedShort:
				return true;
			case _g899.Char:
			case _g899.Boolean:
			case _g899.Date:
			case _g899.Object:
			default:
				return false;
		}
	}
	internal static bool IsUnsignedType(string typeName)
	{
		switch(GetDataType(typeName)) {
			case _g899.Byte:
			case _g899.UnsignedInt:
			case _g899.UnsignedLong:
			case _g899.UnsignedShort:
				return true;
			default:
				return false;
		}
	}
	internal static bool IsUnsignedType(_g899 dataType)
	{
		switch(dataType) {
			case _g899.Byte:
			case _g899.UnsignedInt:
			case _g899.UnsignedLong:
			case _g899.UnsignedShort:
				return true;
			default:
				return false;
		}
	}
	internal static bool IsSignedIntegralType(_g899 dataType)
	{
		switch(dataType) {
			case _g899.Int:
			case _g899.Long:
			case _g899.Short:
			case _g899.SByte:
				return true;
			default:
				return false;
		}
	}
	internal static bool IsBasicType(string typeName)
	{
		return GetDataType(typeName) != _g899.None;
	}
	internal static bool IsPrimitiveType(string typeName)
	{
		return IsPrimitiveType(GetDataType(typeName));
	}
	internal static bool IsQualifiedPrimitiveType(string typeName)
	{
		_g899 dataType = GetDataTypeFromSystemName(typeName);
		return IsPrimitiveType(dataType);
	}
	static bool IsPrimitiveType(_g899 dataType)
	{
		if(IsIntegralType(dataType))
			return true;

		switch(dataType) {
			case _g899.Double:
			case _g899.Float:
			case _g899.Decimal:
			case _g899.Char:
			case _g899.Boolean:
			case _g899.Date:
			case _g899.IntPtr:
			case _g899.UIntPtr:
				return true;
			default:
				return false;
		}
	}
	internal static string GetSystemTypeName(string typeName)
	{
		if(typeName.Length == 0)
			return "";

		if(_g1228._g1232(typeName, "System."))
			return typeName;

		switch(GetDataType(typeName)) {
			case _g899.String:
				return "System.String";
			case _g899.Boolean:
				return "System.Boolean";
			case _g899.Byte:
				return "System.Byte";
			case _g899.Char:
				return "System.Char";
			case _g899.Date:
				return "System.DateTime";
			case _g899.Decimal:
				return "System.Decimal";
			case _g899.Double:
				return "System.Double";
			case _g899.Float:
				return "System.Single";
			case _g899.Int:
				return "System.Int32";
			case _g899.Long:
				return "System.Int64";
			case _g899.Object:
				return "System.Object";
			case _g899.SByte:
				return "System.SByte";
			case _g899.Short:
				return "System.Int16";
			case _g899.UnsignedInt:
				return "System.UInt32";
			case _g899.UnsignedLong:
				return "System.UInt64";
			case _g899.UnsignedShort:
				return "System.UInt16";
			case _g899.IntPtr:
				return "System.IntPtr";
			case _g899.UIntPtr:
				return "System.UIntPtr";
			default:
				return "";
		}
	}
	internal static _g899 GetDataType(string typeName)
	{
		if(typeName.Length == 0)
			return _g899.None;

		switch(typeName) {
			case "Integer":
			case "integer":
			case "int":
			case "Int32":
			case "int32":
			case "System.Int32":
				return _g899.Int;
			case "Long":
			case "long":
			case "Int64":
			case "int64":
			case "System.Int64":
				return _g899.Long;
			case "Short":
			case "short":
			case "Int16":
			case "int16":
			case "System.Int16":
				return _g899.Short;
			case "Byte":
			case "byte":
			case "System.Byte":
				return _g899.Byte;
			case "SByte":
			case "sbyte":
			case "System.SByte":
				return _g899.SByte;
			case "Double":
			case "double":
			case "System.Double":
				return _g899.Double;
			case "Single":
			case "single":
			case "float":
			case "System.Single":
				return _g899.Float;
			case "Decimal":
			case "decimal":
			case "System.Decimal":
			case "BigDecimal":
			case "java.math.BigDecimal":
				return _g899.Decimal;
			case "Char":
			case "char":
			case "wchar_t":
			case "System.Char":
				return _g899.Char;
			case "String":
			case "string":
			case "System.String":
				return _g899.String;
			case "Boolean":
			case "boolean":
			case "bool":
			case "System.Boolean":
				return _g899.Boolean;
			case "Date":
			case "date":
			case "java.util.Date":
			case "java.time.LocalDateTime":
			case "DateTime":
			case "System.DateTime":
				return _g899.Date;
			case "object":
			case "Object":
			case "System.Object":
				return _g899.Object;
			case "UInteger":
			case "uinteger":
			case "UInt32":
			case "uint32":
			case "uint":
			case "System.UInt32":
				return _g899.UnsignedInt;
			case "ULong":
			case "UInt64":
			case "uint64":
			case "ulong":
			case "System.UInt64":
				return _g899.UnsignedLong;
			case "UShort":
			case "UInt16":
			case "uint16":
			case "ushort":
			case "System.UInt16":
				return _g899.UnsignedShort;
			case "IntPtr":
			case "intptr":
			case "System.IntPtr":
				return _g899.IntPtr;
			case "UIntPtr":
			case "uintptr":
			case "System.UIntPtr":
				return _g899.UIntPtr;
		}

		return _g899.None;
	}
	internal static _g899 GetDataTypeFromSystemName(string typeName)
	{
		if(typeName.Length == 0)
			return _g899.None;

		switch(typeName) {
			case "System.Int32":
				return _g899.Int;
			case "System.Int64":
				return _g899.Long;
			case "System.Int16":
				return _g899.Short;
			case "System.Byte":
				return _g899.Byte;
			case "System.SByte":
				return _g899.SByte;
			case "System.Double":
				return _g899.Double;
			case "System.Single":
				return _g899.Float;
			case "System.Decimal":
				return _g899.Decimal;
			case "System.Char":
				return _g899.Char;
			case "System.String":
				return _g899.String;
			case "System.Boolean":
				return _g899.Boolean;
			case "System.DateTime":
				return _g899.Date;
			case "System.Object":
				return _g899.Object;
			case "System.UInt32":
				return _g899.UnsignedInt;
			case "System.UInt64":
				return _g899.UnsignedLong;
			case "System.UInt16":
				return _g899.UnsignedShort;
			case "System.IntPtr":
				return _g899.IntPtr;
			case "System.UIntPtr":
				return _g899.UIntPtr;
		}

		return _g899.None;
	}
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
	internal static string GetTypeName(_g899 dataType)
	{
		//type name as written in the target language
		switch(dataType) {
			case _g899.Int:
				if(_g1888._g1892 == ElvaLin_g1315.VBCode)
					return "Integer";
				else
					return "int";
			case _g899.Long:
				if(_g1888._g1892 == ElvaLin_g1315.VBCode)
					return "Long";
				else if(_g1888._g1892 == ElvaLin_g1315.CPlusCode)
					return "Int64";
				else
					return "long";
			case _g899.Short:
				if(_g1888._g1892 == ElvaLin_g1315.VBCode)
					return "Short";
				else
					return "short";
			case _g899.Byte:
				if(_g1888._g1892 == ElvaLin_g1315.VBCode)
					return "Byte";
				else if(_g1888._g1892 == ElvaLin_g1315.JavaCode)
					return "byte";
				else if(_g1888._g1892 == ElvaLin_g1315.CPlusCode)
					return "Byte";
				else
					return "byte";
			case _g899.SByte:
				if(_g1888._g1892 == ElvaLin_g1315.VBCode)
					return "SByte";
				else if(_g1888._g1892 == ElvaLin_g1315.JavaCode)
					return "sbyte";
				else if(_g1888._g1892 == ElvaLin_g1315.CPlusCode)
					return "SByte";
				else
					return "sbyte";
			case _g899.Double:
				if(_g1888._g1892 == ElvaLin_g1315.VBCode)
					return "Double";
				else
					return "double";
			case _g899.Float:
				if(_g1888._g1892 == ElvaLin_g1315.VBCode)
					return "Single";
				else
					return "float";
			case _g899.Decimal:
				if(_g1888._g1892 == ElvaLin_g1315.VBCode || _g1888._g1892 == ElvaLin_g1315.CPlusCode)
					return "Decimal";
				else if(_g1888._g1892 == ElvaLin_g1315.JavaCode)
					return "java.math.BigDecimal";
				else
					return "decimal";
			case _g899.Char:
				if(_g1888._g1892 == ElvaLin_g1315.VBCode)
					return "Char";
				else if(_g1888._g1892 == ElvaLin_g1315.CPlusCode)
					return "Char";
				else
					return "char";
			case _g899.String:
				if(_g1888._g1892 == ElvaLin_g1315.CSharpCode)
					return "string";
				else
					return "String";
			case _g899.Boolean:
				if(_g1888._g1892 == ElvaLin_g1315.VBCode)
					return "Boolean";
				else if(_g1888._g1892 == ElvaLin_g1315.JavaCode)
					return "boolean";
				else
					return "bool";
			case _g899.Date:
				if(_g1888._g1892 == ElvaLin_g1315.VBCode)
					return "Date";
				else
					return "DateTime";
			case _g899.Object:
				if(_g1888._g1892 == ElvaLin_g1315.CSharpCode)
					return "object";
				else
					return "Object";
			case _g899.UnsignedInt:
				if(_g1888._g1892 == ElvaLin_g1315.VBCode)
					return "UInteger";
				else if(_g1888._g1892 == ElvaLin_g1315.JavaCode)
					return "uint";
				else if(_g1888._g1892 == ElvaLin_g1315.CPlusCode)
					return "UInt32";
				else
					return "uint";
			case _g899.UnsignedLong:
				if(_g1888._g1892 == ElvaLin_g1315.VBCode)
					return "ULong";
				else if(_g1888._g1892 == ElvaLin_g1315.JavaCode)
					return "ulong";
				else if(_g1888._g1892 == ElvaLin_g1315.CPlusCode)
					return "UInt64";
				else
					return "ulong";
			case _g899.UnsignedShort:
				if(_g1888._g1892 == ElvaLin_g1315.VBCode)
					return "UShort";
				else if(_g1888._g1892 == ElvaLin_g1315.JavaCode)
					return "ushort";
				else if(_g1888._g1892 == ElvaLin_g1315.CPlusCode)
					return "UInt16";
				else
					return "ushort";
		}
		return "";
	}
	/// <summary>
	/// Literals with an exponent, a dot, or more of one digit category than another are typed
	/// double. A literal that is only positive and too large for long is ulong; a long-range
	/// literal is long; anything else is int.
	/// </summary>
	internal static string GetNumericLiteralTypeName(string expression)
	{
		if(_g596._g599(expression))
			return GetTypeName(_g899.Double);

		if(_g1228._g1236(expression, '.') > -1)
			return GetTypeName(_g899.Double);

		if(_g596._g609(expression) > _g596._g608(expression))
			return GetTypeName(_g899.Double);

		//need to check this before negative values:
		if(_g596._g608(expression) > 0 && _g596._g607(expression) == 0)
			return GetTypeName(_g899.UnsignedLong);

		if(_g596._g607(expression) > _g596.ElvaLin_g605(expression))
			return GetTypeName(_g899.Long);

		return GetTypeName(_g899.Int);
	}
	internal static string GetExpressionTypeName(string expression, bool includeMembers)
	{
		string typeName, genericPart, arrayPart;

		if(TryGetExpressionType(expression, includeMembers, out typeName, out genericPart, out arrayPart))
			return typeName;

		return "";
	}
	internal static _g899 GetNonArrayExpressionDataType(string expression)
	{
		if(expression.Length == 0)
			return _g899.None;

		string typeName, genericPart, arrayPart;
		if(TryGetExpressionType(expression, true, out typeName, out genericPart, out arrayPart) && arrayPart.Length == 0)
			return GetDataType(typeName);

		return _g899.None;
	}
	internal static _g899 GetExpressionDataType(string expression)
	{
		return GetDataType(GetExpressionTypeName(expression, true));
	}
	static string GetValueTypeName(string expression, bool isQuery)
	{
		if(IsBooleanValue(expression, isQuery))
			return GetTypeName(_g899.Boolean);

		if(IsStringValue(expression))
			return GetTypeName(_g899.String);

		if(IsCharValue(expression))
			return GetTypeName(_g899.Char);

		_g899 dataType;

		_g899 resultType = _g899.None;
		if(IsIntegralValue(expression, isQuery, ref resultType, out dataType))
			return GetTypeName(resultType);

		_g899 literalType;
		if(_g596._g598(expression, out literalType))
		{
			if(literalType != _g899.None)
				return GetTypeName(literalType);
			else
				return GetNumericLiteralTypeName(expression);
		}

		if(_g1228._g1236(expression, '.') > 0 && _g1228._g1233(expression, ".Zero"))
		{
			if(expression == "IntPtr.Zero" || expression == "System.IntPtr.Zero")
				return "System.IntPtr";
			if(expression == "UIntPtr.Zero" || expression == "System.UIntPtr.Zero")
				return "System.UIntPtr";
		}

		if(_g1228._g1236(expression, '(') > -1 && _g1228._g1233(expression, "()"))
		{
			foreach(string methodName in ElvaLin_g230._g234)
			{
				if(_g1228._g1233(expression, methodName + "()"))
					return GetTypeName(_g899.Object);
			}
		}

		if(_g1228._g1236(expression, '(') > -1 && _g1228._g1236(expression, '.') > -1)
		{
			if(_g1228._g1232(expression, "Math.") || _g1228._g1232(expression, "System.Math."))
			{
				foreach(string functionName in MathFunctionNames)
				{
					if(_g1228._g1232(expression, "Math." + functionName + "(") || _g1228._g1232(expression, "System.Math." + functionName + "("))
					{
						int openParen = _g1228._g1236(expression, '(');
						int closeParen = _g123._g128(expression, openParen, _g122.Round);
						if(closeParen > -1)
						{
							string arguments = _g123._g124(expression, openParen, closeParen).Trim();
							if(arguments.Length > 0)
							{
								// Math functions return the type of their first argument. For
								// example, Math.Max(a, b) takes the type of a.
								string firstArgument = _g1238._g1272(arguments, ',', false)[0];
								return GetExpressionTypeName(firstArgument, true);
							}
						}
					}
				}
			}
		}

		if(_g1228._g1236(expression, '(') > -1)
		{
			if(_g1228._g1236(expression, '.') > -1 && _g1228._g1232(expression, HelperClasses.SimulateClassName + "."))
			{
				if(_g1228._g1232(expression, HelperClasses.SimulateClassName + ".Val("))
				{
					int openParen = _g1228._g1236(expression, '(');
					// The closing parenthesis must end the expression, so a trailing member access
					// is not mistyped.
					if(_g123._g128(expression, openParen, _g122.Round) == expression.Length - 1)
					{
						string argument = _g123._g124(expression, openParen, _g122.Round).Trim();
						// Val on a char argument yields int; on anything else, double.
						if(GetExpressionDataType(argument) == _g899.Char)
							return GetTypeName(_g899.Int);
						else
							return GetTypeName(_g899.Double);
					}
				}
				else if(_g1228._g1232(expression, HelperClasses.SimulateClassName + ".DateDiff("))
				{
					int openParen = _g1228._g1236(expression, '(');
					if(_g123._g128(expression, openParen, _g122.Round) == expression.Length - 1)
						return GetTypeName(_g899.Long);
				}
				else if(_g1228._g1232(expression, HelperClasses.SimulateClassName + ".Right(") || _g1228._g1232(expression, HelperClasses.SimulateClassName + ".Left(")
					|| _g1228._g1232(expression, HelperClasses.SimulateClassName + ".Mid(") || _g1228._g1232(expression, HelperClasses.SimulateClassName + ".Replace("))
				{
					int openParen = _g1228._g1236(expression, '(');
					if(_g123._g128(expression, openParen, _g122.Round) == expression.Length - 1)
						return GetTypeName(_g899.String);
				}
				else
				{
					int openParen = _g1228._g1236(expression, '(');
					if(openParen > -1)
					{
						if(_g123._g128(expression, openParen, _g122.Round) == expression.Length - 1)
						{
							if(_g1228._g1232(expression, HelperClasses.SimulateClassName + ".CDbl("))
								return GetTypeName(_g899.Double);
							else if(_g1228._g1232(expression, HelperClasses.SimulateClassName + ".CSng("))
								return GetTypeName(_g899.Float);
							else if(_g1228._g1232(expression, HelperClasses.SimulateClassName + ".CShort("))
								return GetTypeName(_g899.Short);
							else if(_g1228._g1232(expression, HelperClasses.SimulateClassName + ".CInt("))
								return GetTypeName(_g899.Int);
							else if(_g1228._g1232(expression, HelperClasses.SimulateClassName + ".CLng("))
								return GetTypeName(_g899.Long);
							else if(_g1228._g1232(expression, HelperClasses.SimulateClassName + ".CUShort("))
								return GetTypeName(_g899.UnsignedShort);
							else if(_g1228._g1232(expression, HelperClasses.SimulateClassName + ".CUInt("))
								return GetTypeName(_g899.UnsignedInt);
							else if(_g1228._g1232(expression, HelperClasses.SimulateClassName + ".CULng("))
								return GetTypeName(_g899.UnsignedLong);
							else if(_g1228._g1232(expression, HelperClasses.SimulateClassName + ".CByte("))
								return GetTypeName(_g899.Byte);
							else if(_g1228._g1232(expression, HelperClasses.SimulateClassName + ".CSByte("))
								return GetTypeName(_g899.SByte);
						}
					}
				}
			}

			if(_g1228._g1236(expression, '.') > -1)
			{
				if(_g1238.ElvaLin_g1250(expression, "Microsoft.VisualBasic.Interaction.GetObject("))
					return GetTypeName(_g899.Object);

				if(_g1238._g1274(expression, "IIf", 0) > -1 && _g1238.ElvaLin_g1250(expression, "Microsoft.VisualBasic.Interaction.IIf("))
				{
					int openParen = _g1228._g1236(expression, '(');
					string arguments = _g123._g124(expression, openParen, _g122.Round).Trim();
					string[] argumentList = _g1238._g1272(arguments, ',', false);
					if(argumentList.Length == 3)
					{
						//see if the IIf return type can be determined from an argument
						string truePart = argumentList[1].Trim();
						_g899 trueType = GetExpressionDataType(truePart);
						switch(trueType) {
							case _g899.None:
							case _g899.Object:
								string falsePart = argumentList[2].Trim();
								_g899 falseType = GetExpressionDataType(falsePart);
								if(falseType != _g899.None)
									return GetTypeName(falseType);
								else
									return GetTypeName(_g899.Object);
							default:
								return GetTypeName(trueType);
						}
					}
				}
			}
		}

		return "";
	}
	internal static void ClearCache()
	{
		expressionTypeCache.Clear();
	}
	/// <summary>
	/// Works out the type of an expression in three parts: a type name, a generic argument part and
	/// an array part. Results are memoized per trimmed expression in four caches. A null entry
	/// records a failed attempt, so that step is skipped the next time the same text is seen. Only
	/// the general cache is emptied by ClearCache; the value, conversion and new-expression caches
	/// live for the whole process.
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
		// A cached null value type does not end the lookup. It only marks the value step as
		// already tried, so later steps still run.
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
		_g1318 cachedConversionType;
		if(conversionTypeCache.TryGetValue(cacheKey, out cachedConversionType))
		{
			conversionTypeCached = true;
			if(cachedConversionType != null)
			{
				typeName = cachedConversionType.ElvaLin_g225;
				genericPart = cachedConversionType._g226;
				arrayPart = cachedConversionType._g1024;
				return true;
			}
		}
		else
		{
			conversionTypeCached = false;
		}

		bool newExpressionTypeCached;
		_g1318 cachedNewExpressionType;
		if(newExpressionTypeCache.TryGetValue(cacheKey, out cachedNewExpressionType))
		{
			newExpressionTypeCached = true;
			if(cachedNewExpressionType != null)
			{
				typeName = cachedNewExpressionType.ElvaLin_g225;
				genericPart = cachedNewExpressionType._g226;
				arrayPart = cachedNewExpressionType._g1024;
				return true;
			}
		}
		else
		{
			newExpressionTypeCached = false;
		}

		_g1318 cachedExpressionType;
		// A null in the general cache is a definite "unknown" and returns false at once. The
		// caches above it are checked first, so any hit there wins.
		if(expressionTypeCache.TryGetValue(cacheKey, out cachedExpressionType))
		{
			if(cachedExpressionType == null)
			{
				typeName = "";
				genericPart = "";
				arrayPart = "";
				return false;
			}
			typeName = cachedExpressionType.ElvaLin_g225;
			genericPart = cachedExpressionType._g226;
			arrayPart = cachedExpressionType._g1024;
			return true;
		}

		// The original trimmed text stays the cache key even after parentheses, unary signs and
		// doubled signs are stripped. So "(x)" and "x" are cached separately.
		RemoveEnclosingParentheses(ref expression);
		if(expression.Length == 0)
		{
			return false;
		}

		if(expression == _g2057._g2244)
		{
			expressionTypeCache.Add(cacheKey, null);
			return false;
		}

		bool isQuery = _g1238.ElvaLin_g1250(expression, _g2057.ElvaLin_g2150 + " ", false, false);

		bool hasUnaryOperator = false;
		// The sign is removed so the operand can be typed on its own. The flag is kept so that
		// small integral results can be promoted to int later.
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

		// An expression containing '=' (outside whatever the search helper skips) is not treated
		// as a simple value. That stops the bare-unary fallback at the end from labelling it int.
		bool isSimpleValue;
		if(_g1238._g1274(expression, '=', 0) > -1)
			isSimpleValue = false;
		else
			isSimpleValue = true;

		if(!isQuery)
		{
			// Collapses a sign that follows another operator, so "a * -b" splits as "a * b".
			// Without this, splitting on '-' would produce an empty operand.
			char[] signs = new char[] { '+', '-' };

			foreach(char sign in signs)
			{
				int signIndex = -1;
				// The search starts at index 1 or later, and removing a character does not advance
				// signIndex. So runs like "--" are collapsed one character at a time.
				while((signIndex = _g1228._g1236(expression, sign, signIndex + 1)) > 0)
				{
					switch(_g1238.ElvaLin_g1290(expression, signIndex - 1)) {
						case '-':
						case '+':
						case '/':
						case '*':
							expression = expression.Remove(signIndex, 1);
							break;
					}
				}
			}

			// A top-level && or || makes the whole expression boolean. It is checked before
			// arithmetic operators so that "a + b && c" is not typed as numeric.
			int andIndex = _g1238._g1274(expression, "&&", 0, false, true);
			if(andIndex > -1 && !_g123._g131(expression, andIndex, _g122.Round))
			{
				typeName = GetTypeName(_g899.Boolean);
				expressionTypeCache.Add(cacheKey, new _g1318(typeName, "", ""));
				return true;
			}

			int orIndex = _g1238._g1274(expression, "||", 0, false, true);
			if(orIndex > -1 && !_g123._g131(expression, orIndex, _g122.Round))
			{
				typeName = GetTypeName(_g899.Boolean);
				expressionTypeCache.Add(cacheKey, new _g1318(typeName, "", ""));
				return true;
			}

			// Operators are tried in array order. A '-' split seen first decides the type even if
			// a '+' also appears, and a split that cannot be resolved breaks out of the loop for
			// good.
			foreach(char binaryOperator in BinaryOperators)
			{
				if(_g1228._g1236(expression, binaryOperator) > 0)
				{
					string[] operands = _g1238._g1272(expression, binaryOperator, false);
					if(operands.Length > 1)
					{
						if(binaryOperator == '-')
						{
							//skip '->' arrows
							bool isArrow = false;
							for(int operandIndex = 1; operandIndex < operands.Length; operandIndex++)
							{
								// An operand starting with '>' means the '-' was part of "->".
								// That operator is skipped so member-access arrows are not read as
								// subtraction.
								if(_g1228.ElvaLin_g1230(operands[operandIndex].TrimStart(), '>'))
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
						_g899 integralType = _g899.None;
						for(int operandIndex = 0; operandIndex < operands.Length; operandIndex++)
						{
							if(TryGetExpressionType(operands[operandIndex].Trim(), includeMembers, out typeName, out genericPart, out arrayPart))
							{
								if(genericPart.Length == 0 && arrayPart.Length == 0)
								{
									_g899 operandType = GetDataType(typeName);

									// String concatenation through '+' or '&' with any string
									// operand makes the whole expression a string, whatever the
									// other operands are.
									if(operandType == _g899.String)
									{
										if(binaryOperator == '+' || binaryOperator == '&')
										{
											expressionTypeCache.Add(cacheKey, new _g1318(typeName, "", ""));
											return true;
										}
									}
									
									if(operandType == _g899.Double)
									{
										hasDouble = true;
										continue;
									}
									
									if(operandType == _g899.Float)
									{
										hasFloat = true;
										continue;
									}
									
									if(operandType == _g899.Decimal)
									{
										hasDecimal = true;
										continue;
									}
									
									if(IsIntegralType(operandType))
									{
										// Once a double or float operand has been seen, later
										// integral operands do not change the result, because the
										// floating type wins anyway.
										if(hasDouble || hasFloat)
											continue;
										
										WidenIntegralType(operandType, ref integralType);
										
										switch(operandType) {
											case _g899.Int:
											case _g899.Long:
											case _g899.Short:
											case _g899.SByte:
												hasSigned = true;
												continue;
											case _g899.Byte:
												continue;
											case _g899.UnsignedLong:
												hasUnsignedLong = true;
												continue;
											default:
												continue;
										}
									}
										
									// A char operand met after no numeric operand makes the result
									// a string. For example, c + "x" or c & d.
									if(operandType == _g899.Char)
									{
										typeName = GetTypeName(_g899.String);

										expressionTypeCache.Add(cacheKey, new _g1318(typeName, "", ""));
										return true;
									}
									
									// A first operand of a non-numeric, non-string type (such as a
									// user class) decides the result directly. This covers things
									// like operator overloads.
									if(!hasDouble && !hasFloat && !hasDecimal && integralType == _g899.None)
									{
										expressionTypeCache.Add(cacheKey, new _g1318(typeName, "", ""));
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

						// A partial result still counts when a double has been seen. Bitwise
						// operators default to int, and anything else gives up on operator typing.
						if(isUnresolved)
						{
							if(hasDouble)
							{
								typeName = GetTypeName(_g899.Double);

								expressionTypeCache.Add(cacheKey, new _g1318(typeName, "", ""));
								return true;
							}
							else if(isBitwise)
							{
								typeName = GetTypeName(_g899.Int);

								expressionTypeCache.Add(cacheKey, new _g1318(typeName, "", ""));
								return true;
							}
							else
							{
								break;
							}
						}
						else
						{
							if(hasDouble)
							{
								typeName = GetTypeName(_g899.Double);

								expressionTypeCache.Add(cacheKey, new _g1318(typeName, "", ""));
								return true;
							}
							else if(hasFloat)
							{
								typeName = GetTypeName(_g899.Float);

								expressionTypeCache.Add(cacheKey, new _g1318(typeName, "", ""));
								return true;
							}
							else if(hasDecimal)
							{
								typeName = GetTypeName(_g899.Decimal);

								expressionTypeCache.Add(cacheKey, new _g1318(typeName, "", ""));
								return true;
							}
							else if(isDivision && integralType != _g899.None)
							{
								typeName = GetTypeName(_g899.Double);

								expressionTypeCache.Add(cacheKey, new _g1318(typeName, "", ""));
								return true;
							}
							else if(hasUnsignedLong)
							{
								// Mixing ulong with a signed integral operand has no common
								// integral type, so the result is typed decimal. For example,
								// ulong + int gives Decimal.
								if(hasSigned)
								{
									typeName = GetTypeName(_g899.Decimal);

									expressionTypeCache.Add(cacheKey, new _g1318(typeName, "", ""));
									return true;
								}
							}

							if(integralType != _g899.None)
							{
								typeName = GetTypeName(integralType);

								expressionTypeCache.Add(cacheKey, new _g1318(typeName, "", ""));
								return true;
							}
						}
					}
				}
			}
		}

		// For a ?? b the type is taken from the fallback operand. A ternary is only looked at when
		// there is no ??.
		int coalesceIndex = _g1238._g1274(expression, "??", 0, false, true);
		if(coalesceIndex > -1)
		{
			if(coalesceIndex + "??".Length < expression.Length)
			{
				string fallback = expression.Substring(coalesceIndex + "??".Length).Trim();
				if(TryGetExpressionType(fallback, true, out typeName, out genericPart, out arrayPart))
				{
					expressionTypeCache.Add(cacheKey, new _g1318(typeName, genericPart, arrayPart));
					return true;
				}
			}
		}
		else
		{
			int questionIndex = _g1238._g1274(expression, '?', 0);
			if(questionIndex > -1)
			{
				// The last ':' is used, so nested ternaries resolve through their final false
				// branch.
				int colonIndex = _g1238._g1273(expression, ':', expression.Length - 1);
				
				if(colonIndex > -1 && colonIndex > questionIndex)
				{
					if(colonIndex + 1 < expression.Length)
					{
						string falsePart = expression.Substring(colonIndex + 1).Trim();
						if(TryGetExpressionType(falsePart, true, out typeName, out genericPart, out arrayPart))
						{
							expressionTypeCache.Add(cacheKey, new _g1318(typeName, genericPart, arrayPart));
							return true;
						}
					}
				}
			}
		}
		
		if(!valueTypeCached)
		{
			string valueType = GetValueTypeName(expression, isQuery);
			if(valueType.Length > 0)
			{
				// Unary minus, plus or complement on short, byte, sbyte or ushort produces an int.
				// For example, -(short)x is typed int.
				if(hasUnaryOperator && IsSmallIntegralType(valueType))
				{
					valueType = GetTypeName(_g899.Int);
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
						typeName = GetTypeName(_g899.Int);
					}
				}

				conversionTypeCache.Add(cacheKey, new _g1318(typeName, genericPart, arrayPart));
				return true;
			}
			conversionTypeCache.Add(cacheKey, null);
		}
		if(!newExpressionTypeCached)
		{
			// "new {" is an anonymous type and has no name to report, so it is left to the later
			// steps.
			if(_g1228._g1232(expression, "new ") && !_g1228._g1232(expression, "new {"))
			{
				// The new-expression step always succeeds once it is entered, even when
				// GetNewExpressionType only produced a partial name.
				GetNewExpressionType(expression, out typeName, out genericPart, out arrayPart);
				newExpressionTypeCache.Add(cacheKey, new _g1318(typeName, genericPart, arrayPart));
				return true;
			}
			newExpressionTypeCache.Add(cacheKey, null);
		}
		// Array initializers: a leading brace, or a C# "new T[...] {...}" form. The element type
		// comes from the first element, and the rank from the number of opening braces.
		if(expression[0] == '{' || (_g1888._g1893 == ElvaLin_g1315.CSharpCode && _g1228._g1236(expression, '[') > -1 && _g1228._g1232(_g1228._g1229(expression), _g2057._g2247 + "[")))
		{
			bool endsWithIndexer = false;

			string initializer;
			if(_g1888._g1893 == ElvaLin_g1315.CSharpCode)
			{
				int openBracket = _g1228._g1236(expression, '[');
				int closeBracket = _g123._g128(expression, openBracket, _g122.Square);
				if(closeBracket == -1)
				{
					expressionTypeCache.Add(cacheKey, null);
					return false;
				}

				initializer = expression.Substring(closeBracket + 1).TrimStart();

				if(!_g1228.ElvaLin_g1230(initializer, '{'))
				{
					expressionTypeCache.Add(cacheKey, null);
					return false;
				}

				// A trailing ']' after the initializer means the created array is indexed. In that
				// case no array part is added.
				endsWithIndexer = _g1228._g1231(initializer, ']');
			}
			else
			{
				initializer = expression;
			}

			int innermostBrace = 0;
			int rank = 1;
			// Counts consecutive leading '{' characters, skipping whitespace, to get the rank. For
			// example, "{{1,2},{3,4}}" gives rank 2 and array part "[,]".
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

			string contents = _g123._g124(initializer, innermostBrace, _g122.Curly).Trim();

			if(contents.Length > 0)
			{
				string[] elements = _g1238._g1272(contents, ',', false);

				string firstElement = elements[0].Trim();
				// VB anonymous-object elements ("new With") have no usable type, so no type is
				// inferred for the array.
				if(_g1888._g1893 != ElvaLin_g1315.VBCode || !_g1228._g1232(firstElement, "new With"))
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
						typeName = GetTypeName(_g899.Object);
					}

					if(!endsWithIndexer)
					{
						if(_g1888._g1893 == ElvaLin_g1315.VBCode)
							arrayPart += "(" + _g1238._g1296(rank - 1, ",") + ")";
						else
							arrayPart += "[" + _g1238._g1296(rank - 1, ",") + "]";
					}

					expressionTypeCache.Add(cacheKey, new _g1318(typeName, genericPart, arrayPart));
					return true;
				}
			}
		}

		if(_g1228._g1236(expression, '.') > -1)
		{
			if(_g1228._g1233(expression, ".ToList"))
			{
				typeName = "List";

				if(_g1888._g1892 == ElvaLin_g1315.CSharpCode)
					genericPart = "<object>";
				else
					genericPart = "<Object>";

				expressionTypeCache.Add(cacheKey, new _g1318(typeName, genericPart, ""));
				return true;
			}

			if(_g1228._g1233(expression, ".ToArray"))
			{
				typeName = GetTypeName(_g899.Object);
				arrayPart = "[]";

				expressionTypeCache.Add(cacheKey, new _g1318(typeName, "", arrayPart));
				return true;
			}
		}

		if(TryGetQueryType(expression, out typeName, out genericPart, out arrayPart))
		{
			expressionTypeCache.Add(cacheKey, new _g1318(typeName, genericPart, arrayPart));
			return true;
		}

		if(_g1228._g1236(expression, '.') > -1 && _g1228._g1232(expression, "System.Xml.Linq.XElement.Parse("))
		{
			typeName = "System.Xml.Linq.XElement";

			expressionTypeCache.Add(cacheKey, new _g1318(typeName, "", ""));
			return true;
		}

		if(_g1228._g1236(expression, '.') > -1 && expression[expression.Length - 1] == ')')
		{
			int openParen = _g123._g129(expression, expression.Length - 1, _g122.Round);

			if(openParen > -1)
			{
				string target = expression.Substring(0, openParen).Trim();

				if(_g446.ElvaLin_g450(target) || _g844._g879(expression, openParen, _g843.None).Trim() == target)
				{
					if(_g1228._g1233(target, ".ToDictionary"))
					{
						typeName = "Dictionary";

						if(_g1888._g1892 == ElvaLin_g1315.CSharpCode)
							genericPart = "<object, object>";
						else if(_g1888._g1892 == ElvaLin_g1315.VBCode)
							genericPart = "(Of Object, Object)";
						else
							genericPart = "<Object, Object>";

						expressionTypeCache.Add(cacheKey, new _g1318(typeName, genericPart, ""));
						return true;
					}
					
					if(_g1228._g1233(target, ".ToList"))
					{
						typeName = "List";

						if(_g1888._g1892 == ElvaLin_g1315.CSharpCode)
							genericPart = "<object>";
						else if(_g1888._g1892 == ElvaLin_g1315.VBCode)
							genericPart = "(Of Object)";
						else
							genericPart = "<Object>";

						expressionTypeCache.Add(cacheKey, new _g1318(typeName, genericPart, ""));
						return true;
					}

					if(_g1228._g1233(target, ".ToArray"))
					{
						typeName = GetTypeName(_g899.Object);
						if(_g1888._g1892 == ElvaLin_g1315.VBCode)
							arrayPart = "()";
						else
							arrayPart = "[]";

						expressionTypeCache.Add(cacheKey, new _g1318(typeName, "", arrayPart));
						return true;
					}
				}
			}
		}

		if(ElvaLin_g775._g118(expression, out typeName, out genericPart, out arrayPart))
		{
			if(genericPart.Length == 0 && arrayPart.Length == 0)
			{
				if(hasUnaryOperator && IsSmallIntegralType(typeName))
				{
					typeName = GetTypeName(_g899.Int);
				}
			}

			expressionTypeCache.Add(cacheKey, new _g1318(typeName, genericPart, arrayPart));
			return true;
		}

		// Must stay after the known-type and basic checks. Otherwise typed columns would be
		// reported as object.
		if(IsDataRowCellAccess(expression)) //must be checked after all basic type checks
		{
			typeName = GetTypeName(_g899.Object);

			expressionTypeCache.Add(cacheKey, new _g1318(typeName, "", ""));
			return true;
		}

		// Member lookups are tried only when includeMembers is set. IsDataRowCellAccess passes
		// false for the table part to keep that lookup shallow.
		if(includeMembers && _g1228._g1236(expression, '.') > -1 && (ElvaLin_g230._g232._g118(expression, out typeName, out genericPart, out arrayPart) || ElvaLin_g230._g233._g118(expression, out typeName, out genericPart, out arrayPart)))
		{
			if(genericPart.Length == 0 && arrayPart.Length == 0)
			{
				if(hasUnaryOperator && IsSmallIntegralType(typeName))
				{
					typeName = GetTypeName(_g899.Int);
				}
			}

			expressionTypeCache.Add(cacheKey, new _g1318(typeName, genericPart, arrayPart));
			return true;
		}

		// A lone signed operand that could not be typed is assumed to be an int.
		if(isSimpleValue)
		{
			if(hasUnaryOperator)
			{
				typeName = GetTypeName(_g899.Int);

				expressionTypeCache.Add(cacheKey, new _g1318(typeName, "", ""));
				return true;
			}
		}

		return false;
	}
	/// <summary>
	/// Types LINQ query expressions from the type of their source. Queries with "group" or ending
	/// in '}' are rejected because their result shape is not known. An enclosed query followed by a
	/// method call such as ".Count()" is typed by that method.
	/// </summary>
	static bool TryGetQueryType(string expression, out string typeName, out string genericPart, out string arrayPart)
	{
		typeName = "";
		genericPart = "";
		arrayPart = "";

		bool isCSharp = _g1888._g1893 == ElvaLin_g1315.CSharpCode;
		if(_g1228._g1231(expression, '}') || _g1238.ElvaLin_g1275(expression, "group", 0, false, isCSharp) > -1)
			return false;

		bool isQuery = _g1238.ElvaLin_g1250(expression, "from", false, isCSharp);
		bool isEnclosedQuery = false;
		if(!isQuery)
		{
			if(_g1238.ElvaLin_g1250(expression, "(from", false, isCSharp) && _g1228._g1231(expression, ')'))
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
			int openParen = _g123._g129(expression, expression.Length - 1, _g122.Round);
			
			if(openParen > -1)
			{
				string methodName = _g446._g451(expression.Substring(0, openParen));
				
				if(methodName.Length > 0)
				{
					switch(methodName) {
						case "Count":
							typeName = GetTypeName(_g899.Int);
							return true;
						case "LongCount":
							typeName = GetTypeName(_g899.Long);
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
							typeName = GetTypeName(_g899.Boolean);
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
							// An unlisted method after an enclosed query might return anything, so
							// no type is reported.
							return false;
					}

					int closeParen = _g123._g128(expression, 0, _g122.Round);
					if(closeParen > -1)
					{
						expression = _g123._g124(expression, 0, closeParen).Trim();
						queryExtracted = true;
					}
				}
			}
			if(!queryExtracted)
				isEnclosedQuery = false;
		}

		if(isQuery || isEnclosedQuery)
		{
			int start = _g2057.ElvaLin_g2150.Length;
			string rangeVariable = _g446.ElvaLin_g455(expression.Substring(start));

			if(rangeVariable.Length > 0)
			{
				int rangeVariableIndex = _g1228._g1234(expression, rangeVariable, start);
				int afterRangeVariable = rangeVariableIndex + rangeVariable.Length;
				
				if(_g1238.ElvaLin_g1250(expression.Substring(afterRangeVariable).TrimStart(), _g2057._g2157, false, isCSharp))
				{
					int keywordIndex = _g1238.ElvaLin_g1275(expression, _g2057._g2157, afterRangeVariable, false, isCSharp);
					int sourceStart = keywordIndex + _g2057._g2157.Length;
					string source = _g446.ElvaLin_g455(expression.Substring(sourceStart));
					if(TryGetExpressionType(source, true, out string sourceType, out string sourceGeneric, out string sourceArray))
					{
						// A query over an array yields IEnumerable of the element type, regardless
						// of any trailing ToList or ToArray.
						if(sourceArray.Length > 0)
						{
							typeName = "System.Collections.Generic.IEnumerable";

							if(_g1888._g1892 == ElvaLin_g1315.VBCode)
								genericPart = "(Of " + sourceType + ")";
							else
								genericPart = "<" + sourceType + ">";

							return true;
						}
						// Without a generic part on the source, the element type is unknown and
						// the query is not typed.
						if(sourceGeneric.Length > 0)
						{
							if(isSingleElement)
							{
								typeName = _g404._g421(sourceGeneric);
							}
							else if(isArray)
							{
								typeName = _g404._g421(sourceGeneric);
								if(_g1888._g1892 == ElvaLin_g1315.VBCode)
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
	/// Returns false only for narrowing integral conversions, including any signed-to-unsigned one.
	/// Pairs not listed, including non-integral ones, count as widening.
	/// </summary>
	internal static bool IsWideningConversion(_g899 sourceType, _g899 targetType)
	{
		if(IsSignedIntegralType(sourceType) && IsUnsignedType(targetType))
			return false;

		if(targetType == _g899.SByte)
		{
			switch(sourceType) {
				case _g899.Int:
				case _g899.Long:
				case _g899.Short:
				case _g899.Byte:
				case _g899.UnsignedInt:
				case _g899.UnsignedLong:
				case _g899.UnsignedShort:
					return false;
			}
		}
		else if(targetType == _g899.Byte)
		{
			switch(sourceType) {
				case _g899.UnsignedInt:
				case _g899.UnsignedLong:
				case _g899.UnsignedShort:
					return false;
			}
		}
		else if(targetType == _g899.Short)
		{
			switch(sourceType) {
				case _g899.Int:
				case _g899.Long:
				case _g899.UnsignedInt:
				case _g899.UnsignedLong:
				case _g899.UnsignedShort:
					return false;
			}
		}
		else if(targetType == _g899.UnsignedShort)
		{
			switch(sourceType) {
				case _g899.UnsignedInt:
				case _g899.UnsignedLong:
					return false;
			}
		}
		else if(targetType == _g899.Int)
		{
			switch(sourceType) {
				case _g899.Long:
				case _g899.UnsignedInt:
				case _g899.UnsignedLong:
					return false;
			}
		}
		else if(targetType == _g899.UnsignedInt)
		{
			switch(sourceType) {
				case _g899.UnsignedLong:
					return false;
			}
		}
		else if(targetType == _g899.Long)
		{
			switch(sourceType) {
				case _g899.UnsignedLong:
					return false;
			}
		}

		return true;
	}
	internal static bool MatchesParameterType(string expression, ElvaLin_g1420 parameter)
	{
		string parameterTypeName = parameter.ElvaLin_g1425;

		if(expression.Length == 0 || parameterTypeName.Length == 0)
			return false;

		// The null or nothing literal matches any parameter type.
		if(expression == _g2057._g2244)
			return true;

		string expressionTypeName = GetExpressionTypeName(expression, true);
		if(expressionTypeName.Length == 0)
			return false;

		_g899 expressionType = GetDataType(expressionTypeName);

		_g899 parameterType;
		bool allowsWidening;
		_g1022 parameterInfo = parameter._g1431();

		if(parameterInfo == null)
		{
			parameterType = _g899.None;
			allowsWidening = false;
		}
		else
		{
			parameterType = parameterInfo.ElvaLin_g1025;
			allowsWidening = parameterInfo._g1026;
		}

		if(expressionType != _g899.None && parameterType != _g899.None)
		{
			if(expressionType == parameterType)
				return true;

			if(allowsWidening && IsIntegralType(expressionType))
			{
				if(IsPreferredWidening(expressionType, parameterType, parameter._g1429))
					return true;
			}
		}
		else if(expressionType == _g899.None && parameterType == _g899.None)
		{
			// Two user-defined types are compared after _g844._g863 reduces each name.
			if(_g844._g863(expressionTypeName) == _g844._g863(parameterTypeName))
				return true;
		}

		return false;
	}
	/// <summary>
	/// A widening match is rejected if another overload's type is no wider than the target and also
	/// accepts the value. That way the narrowest candidate overload is preferred.
	/// </summary>
	static bool IsPreferredWidening(_g899 sourceType, _g899 targetType, HashSet<_g899> alternativeTypes)
	{
		if(IsWideningConversion(sourceType, targetType))
		{
			if(alternativeTypes != null)
			{
				foreach(_g899 alternativeType in alternativeTypes)
				{
					if(GetWiderIntegralType(alternativeType, targetType) == targetType && IsWideningConversion(sourceType, alternativeType))
						return false; //a narrower alternative also accepts the value
				}
			}

			return true;
		}

		return false;
	}
	static bool IsDataRowCellAccess(string expression)
	{
		if(_g1228._g1236(expression, '.') > -1)
		{
			if(expression[expression.Length - 1] == ')' || expression[expression.Length - 1] == ']')
			{
				// "x.Rows()()" is the shortest text that can be a cell access: a table, a row
				// index and a cell index.
				if(expression.Length < "x.Rows()()".Length)
					return false;

				int rowsIndex = _g1228._g1234(expression, ".Rows");

				if(rowsIndex > -1)
				{
					char nextChar = _g1238._g1288(expression, rowsIndex + ".Rows".Length);

					if(nextChar == '[' || nextChar == '(' || nextChar == '.')
					{
						int rowIndexEnd;
						if(_g1228._g1232(expression.Substring(rowsIndex), ".Rows["))
						{
							int openBracket = _g1228._g1236(expression, '[', rowsIndex);
							rowIndexEnd = _g123._g128(expression, openBracket, _g122.Square);
						}
						else if(_g1228._g1232(expression.Substring(rowsIndex), ".Rows(") || _g1228._g1232(expression.Substring(rowsIndex), ".Rows.Item("))
						{
							int openParen = _g1228._g1236(expression, '(', rowsIndex);
							rowIndexEnd = _g123._g128(expression, openParen, _g122.Round);
						}
						else
						{
							rowIndexEnd = -1;
						}

						if(rowIndexEnd > -1 && rowIndexEnd + 1 < expression.Length)
						{
							nextChar = _g1238._g1288(expression, rowIndexEnd + 1);

							if(nextChar == '[' || nextChar == '(' || nextChar == '.')
							{
								int cellIndexEnd;
								if(_g1228.ElvaLin_g1230(expression.Substring(rowIndexEnd + 1), '['))
								{
									int openBracket = _g1228._g1236(expression, '[', rowIndexEnd + 1);
									cellIndexEnd = _g123._g128(expression, openBracket, _g122.Square);
								}
								else if(_g1228.ElvaLin_g1230(expression.Substring(rowIndexEnd + 1).TrimStart(), '(') || _g1228._g1232(expression.Substring(rowIndexEnd + 1).TrimStart(), ".Item("))
								{
									int openParen = _g1228._g1236(expression, '(', rowIndexEnd + 1);
									cellIndexEnd = _g123._g128(expression, openParen, _g122.Round);
								}
								else
								{
									cellIndexEnd = -1;
								}

								// Only a cell index that ends the expression counts, so
								// "dt.Rows(0)(1).ToString()" is not taken as a cell.
								if(cellIndexEnd == expression.Length - 1)
								{
									string table = expression.Substring(0, rowsIndex);

									if(table.Length > 0)
									{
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
	/// Parses "new T", "new T&lt;...&gt;", "new T(Of ...)" and array forms. The array part keeps
	/// only brackets and commas; for example, "new int[3, 4]" gives "[,]".
	/// </summary>
	static void GetNewExpressionType(string expression, out string typeName, out string genericPart, out string arrayPart)
	{
		genericPart = "";
		arrayPart = "";

		int spaceIndex = _g1228._g1236(expression, ' ');
		typeName = _g446.ElvaLin_g455(expression.Substring(spaceIndex + 1));
		int typeIndex = _g1228._g1234(expression, typeName, spaceIndex);
		int afterType = typeIndex + typeName.Length;
			
		int position = afterType;
		if(afterType < expression.Length)
		{
			char nextChar = _g1238._g1288(expression, afterType);
			if(nextChar == '<')
			{
				int openAngle = _g1228._g1236(expression, '<', afterType);
				int closeAngle = _g123.ElvaLin_g140(expression, openAngle);
				if(closeAngle == -1)
					return;

				genericPart = expression.Substring(openAngle, (1 + closeAngle) - openAngle);
				if(closeAngle + 1 == expression.Length)
					return;

				position = closeAngle + 1;
				nextChar = _g1238._g1288(expression, position);
			}
			else if(nextChar == '(')
			{
				if(_g1228._g1232(expression.Substring(afterType).TrimStart(), "(Of ")) //VB generic type arguments
				{
					int openParen = _g1228._g1236(expression, '(', afterType);
					int closeParen = _g123._g128(expression, openParen, _g122.Round);
					if(closeParen == -1)
						return;

					genericPart = expression.Substring(openParen, (1 + closeParen) - openParen);
					if(closeParen + 1 == expression.Length)
						return;
					
					position = closeParen + 1;
					nextChar = _g1238._g1288(expression, position);
				}
			}

			if(nextChar == '[')
			{
				int openBracket = _g1228._g1236(expression, '[', position);
				int closeBracket = _g123._g139(expression, openBracket, _g122.Square);
				if(closeBracket > -1)
				{
					if(closeBracket + 1 < expression.Length && _g1238._g1288(expression, closeBracket + 1) == '{')
					{
						int openBrace = _g1228._g1236(expression, '{', closeBracket + 1);
						int closeBrace = _g123._g128(expression, openBrace, _g122.Curly);
						if(closeBrace == -1)
							return;

						// An initialized array that is indexed straight away yields an element,
						// not an array, so the array part is left empty.
						if(_g1238._g1288(expression, closeBrace + 1) == '[')
						{
							return;
						}
					}
					string brackets = expression.Substring(openBracket, (1 + closeBracket) - openBracket);
					arrayPart = _g1238._g1261(brackets, "[]" + ",");
				}
			}
			else if(nextChar == '(')
			{
				// A VB parenthesized bound is an array only when a brace initializer follows.
				// Otherwise the parentheses are constructor arguments.
				if(_g1228._g1231(expression, '}')) //VB array initializer
				{
					int openParen = _g1228._g1236(expression, '(', position);
					int closeParen = _g123._g139(expression, openParen, _g122.Round);
					if(closeParen > -1 && closeParen + 1 < expression.Length && _g1238._g1288(expression, closeParen + 1) == '{')
					{
						string bounds = expression.Substring(openParen, (1 + closeParen) - openParen);
						arrayPart = _g1238._g1261(bounds, "()" + ",");
					}
				}
			}
		}
	}
	static bool TryGetConversionType(string expression, out string typeName, out string genericPart, out string arrayPart)
	{
		//such as:  Convert.ToString(x)  or  int.Parse(x)
		typeName = "";
		genericPart = "";
		arrayPart = "";

		if(_g1228._g1236(expression, '(') == -1)
			return false;

		if(_g1228._g1236(expression, '.') > -1 && _g1228._g1232(expression, "System."))
		{
			// The "System." prefix is dropped so that qualified and short forms match the same
			// patterns below.
			expression = expression.Substring("System.".Length);
		}

		if(_g1228._g1236(expression, '.') > -1 && _g1228._g1232(expression, "Convert.To"))
		{
			int dotIndex = _g1228._g1236(expression, '.');
			string methodName = _g446._g454(expression.Substring(dotIndex + 1));
			switch(methodName) {
				case "ToString":
					typeName = GetTypeName(_g899.String);
					break;
				case "ToBoolean":
					typeName = GetTypeName(_g899.Boolean);
					break;
				case "ToDouble":
					typeName = GetTypeName(_g899.Double);
					break;
				case "ToSingle":
					typeName = GetTypeName(_g899.Float);
					break;
				case "ToChar":
					typeName = GetTypeName(_g899.Char);
					break;
				case "ToDateTime":
					typeName = GetTypeName(_g899.Date);
					break;
				case "ToDecimal":
					typeName = GetTypeName(_g899.Decimal);
					break;
				case "ToInt32":
					typeName = GetTypeName(_g899.Int);
					break;
				case "ToInt16":
					typeName = GetTypeName(_g899.Short);
					break;
				case "ToInt64":
					typeName = GetTypeName(_g899.Long);
					break;
				case "ToByte":
					typeName = GetTypeName(_g899.Byte);
					break;
				case "ToSByte":
					typeName = GetTypeName(_g899.SByte);
					break;
				case "ToUInt32":
					typeName = GetTypeName(_g899.UnsignedInt);
					break;
				case "ToUInt16":
					typeName = GetTypeName(_g899.UnsignedShort);
					break;
				case "ToUInt64":
					typeName = GetTypeName(_g899.UnsignedLong);
					break;
			}

			if(typeName.Length > 0)
			{
				int openParen = _g1228._g1236(expression, '(');
				if(openParen == -1)
					return false;

				int closeParen = _g123._g128(expression, openParen, _g122.Round);
				// The closing parenthesis must end the expression, so
				// "Convert.ToInt32(x).ToString()" is not typed as int.
				if(closeParen != expression.Length - 1)
					return false;

				return true;
			}
		}

		if(_g1228._g1236(expression, '.') > -1 && _g1228._g1234(expression, ".Parse") > -1)
		{
			if(_g1228._g1232(expression, "bool.Parse(") || _g1228._g1232(expression, "Boolean.Parse("))
				typeName = GetTypeName(_g899.Boolean);
			else if(_g1228._g1232(expression, "double.Parse(") || _g1228._g1232(expression, "Double.Parse("))
				typeName = GetTypeName(_g899.Double);
			else if(_g1228._g1232(expression, "float.Parse(") || _g1228._g1232(expression, "Single.Parse("))
				typeName = GetTypeName(_g899.Float);
			else if(_g1228._g1232(expression, "char.Parse(") || _g1228._g1232(expression, "Char.Parse("))
				typeName = GetTypeName(_g899.Char);
			else if(_g1228._g1232(expression, "Date.Parse(") || _g1228._g1232(expression, "DateTime.Parse("))
				typeName = GetTypeName(_g899.Date);
			else if(_g1228._g1232(expression, "decimal.Parse(") || _g1228._g1232(expression, "Decimal.Parse("))
				typeName = GetTypeName(_g899.Decimal);
			else if(_g1228._g1232(expression, "int.Parse(") || _g1228._g1232(expression, "Integer.Parse(") || _g1228._g1232(expression, "Int32.Parse("))
				typeName = GetTypeName(_g899.Int);
			else if(_g1228._g1232(expression, "short.Parse(") || _g1228._g1232(expression, "Short.Parse(") || _g1228._g1232(expression, "Int16.Parse("))
				typeName = GetTypeName(_g899.Short);
			else if(_g1228._g1232(expression, "long.Parse(") || _g1228._g1232(expression, "Long.Parse(") || _g1228._g1232(expression, "Int64.Parse("))
				typeName = GetTypeName(_g899.Long);
			else if(_g1228._g1232(expression, "byte.Parse(") || _g1228._g1232(expression, "Byte.Parse("))
				typeName = GetTypeName(_g899.Byte);
			else if(_g1228._g1232(expression, "sbyte.Parse(") || _g1228._g1232(expression, "SByte.Parse("))
				typeName = GetTypeName(_g899.SByte);
			else if(_g1228._g1232(expression, "uint.Parse(") || _g1228._g1232(expression, "UInteger.Parse(") || _g1228._g1232(expression, "UInt32.Parse("))
				typeName = GetTypeName(_g899.UnsignedInt);
			else if(_g1228._g1232(expression, "ushort.Parse(") || _g1228._g1232(expression, "UShort.Parse(") || _g1228._g1232(expression, "UInt16.Parse("))
				typeName = GetTypeName(_g899.UnsignedShort);
			else if(_g1228._g1232(expression, "ulong.Parse(") || _g1228._g1232(expression, "ULong.Parse(") || _g1228._g1232(expression, "UInt64.Parse("))
				typeName = GetTypeName(_g899.UnsignedLong);

			if(typeName.Length > 0)
			{
				int openParen = _g1228._g1236(expression, '(');
				if(openParen == -1)
					return false;

				int closeParen = _g123._g128(expression, openParen, _g122.Round);
				if(closeParen != expression.Length - 1)
					return false;

				return true;
			}
		}

		//casts such as:  (object)x  or  (List<object>)x
		if(expression[0] == '(')
		{
			int closeParen = _g123._g128(expression, 0, _g122.Round);

			if(closeParen == -1)
				return false;

			// "(x)" with nothing after the parenthesis is a grouping, not a cast.
			if(closeParen == expression.Length - 1)
				return false;

			string castType = _g123._g124(expression, 0, closeParen).Trim();

			if(castType.Length > 0)
			{
				string nonArrayType;

				if(castType[castType.Length - 1] == ']')
				{
					int openBracket = _g123._g129(castType, castType.Length - 1, _g122.Square);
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
						int openAngle = _g123._g129(nonArrayType, nonArrayType.Length - 1, _g122.Angle);
						baseType = nonArrayType.Substring(0, openAngle).TrimEnd();
					}
					else
					{
						baseType = nonArrayType;
					}

					if(_g446.ElvaLin_g450(baseType))
					{
						string castOperand = expression.Substring(closeParen + 1).Trim();
						// The rest must be a single operand. For "(int)a + b" the cast does not
						// cover the whole expression.
						if(castOperand != _g844.ElvaLin_g880(castOperand, -1, _g843.None).Trim())
							return false;

						_g844._g851(castType, out typeName, out genericPart, out arrayPart);
						return true;
					}
				}
			}
		}

		if(_g1228._g1232(expression, "CType(") || _g1228._g1232(expression, "DirectCast(") || _g1228._g1232(expression, "TryCast(") || _g1228._g1232(expression, "CTypeDynamic("))
		{
			int openParen = _g1228._g1236(expression, '(');
			if(openParen == -1)
				return false;

			int closeParen = _g123._g128(expression, openParen, _g122.Round);
			if(closeParen != expression.Length - 1)
				return false;

			string arguments = _g123._g124(expression, openParen, _g122.Round).Trim();

			string[] argumentList = _g1238._g1272(arguments, ',', false);
			if(argumentList.Length == 2)
			{
				_g844._g852(argumentList[1].Trim(), out typeName, out genericPart, out arrayPart);
				return true;
			}
		}

		if(expression[0] == 'C')
		{
			if(_g1228._g1232(expression, "CStr("))
				typeName = GetTypeName(_g899.String);
			else if(_g1228._g1232(expression, "CObj("))
				typeName = GetTypeName(_g899.Object);
			else if(_g1228._g1232(expression, "CBool("))
				typeName = GetTypeName(_g899.Boolean);
			else if(_g1228._g1232(expression, "CDbl("))
				typeName = GetTypeName(_g899.Double);
			else if(_g1228._g1232(expression, "CSng("))
				typeName = GetTypeName(_g899.Float);
			else if(_g1228._g1232(expression, "CChar("))
				typeName = GetTypeName(_g899.Char);
			else if(_g1228._g1232(expression, "CDate("))
				typeName = GetTypeName(_g899.Date);
			else if(_g1228._g1232(expression, "CDec("))
				typeName = GetTypeName(_g899.Decimal);
			else if(_g1228._g1232(expression, "CInt("))
				typeName = GetTypeName(_g899.Int);
			else if(_g1228._g1232(expression, "CShort("))
				typeName = GetTypeName(_g899.Short);
			else if(_g1228._g1232(expression, "CLng("))
				typeName = GetTypeName(_g899.Long);
			else if(_g1228._g1232(expression, "CByte("))
				typeName = GetTypeName(_g899.Byte);
			else if(_g1228._g1232(expression, "CSByte("))
				typeName = GetTypeName(_g899.SByte);
			else if(_g1228._g1232(expression, "CUInt("))
				typeName = GetTypeName(_g899.UnsignedInt);
			else if(_g1228._g1232(expression, "CUShort("))
				typeName = GetTypeName(_g899.UnsignedShort);
			else if(_g1228._g1232(expression, "CULng("))
				typeName = GetTypeName(_g899.UnsignedLong);

			if(typeName.Length > 0)
			{
				int openParen = _g1228._g1236(expression, '(');
				if(openParen == -1)
					return false;

				int closeParen = _g123._g128(expression, openParen, _g122.Round);
				if(closeParen != expression.Length - 1)
					return false;

				return true;
			}
		}
	
		return false;
	}
	internal static string GetFullTypeName(string typeName, int typeParameterCount)
	{
		if(_g1228._g1236(typeName, '.') > -1 && _g1228._g1232(typeName, "System."))
			return typeName;

		_g2301 knownType;
		bool found = ElvaLin_g775._g788(typeName, typeParameterCount, out knownType);
		if(found)
			return knownType._g709;

		string fullName;
		fullName = ElvaLin_g230._g232._g106(typeName, typeParameterCount);
		if(fullName.Length > 0)
		{
			return fullName;
		}

		fullName = ElvaLin_g230._g233._g106(typeName, typeParameterCount);
		if(fullName.Length > 0)
		{
			return fullName;
		}

		return typeName;
	}
	/// <summary>
	/// Lookup order: exact key, then a name qualified by the current namespace, then an imported
	/// namespace, then an alias. The first match in dictionary enumeration order wins.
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
			if(MatchesQualifiedName(name, candidate, _g642._g682))
				return types[key];
		}

		foreach(string key in types.Keys)
		{
			string candidate = key;
			NormalizeCandidateName(ref candidate);
			if(MatchesImportedName(name, candidate, _g642._g669))
				return types[key];
		}

		foreach(string key in types.Keys)
		{
			string candidate = key;
			NormalizeCandidateName(ref candidate);
			if(MatchesAliasedName(name, candidate, ElvaLin_g1705.ElvaLin_g1720))
				return types[key];
		}

		return default(T);
	}
	internal static T FindType<T>(string name, int typeParameterCount, List<T> types) where T : _g1314
	{
		if(name.Length == 0)
			return default(T);

		NormalizeSearchName(ref name);

		foreach(T type in types)
		{
			// -1 means any generic arity is accepted.
			if(typeParameterCount == -1 || type.TypeParams == typeParameterCount)
			{
				string candidate = type.FullyQualifiedName;
				NormalizeCandidateName(ref candidate);
				if(MatchesQualifiedName(name, candidate, _g642._g682))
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
				if(MatchesImportedName(name, candidate, _g642._g669))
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
				if(MatchesAliasedName(name, candidate, ElvaLin_g1705.ElvaLin_g1720))
				{
					return type;
				}
			}
		}

		return default(T);
	}
	internal static T FindTypeInScope<T>(string name, int typeParameterCount, List<T> types, string currentNamespace, List<string> aliases, List<string> imports) where T : _g1314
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

	static void NormalizeSearchName(ref string name)
	{
		ElvaLin_g1705.ElvaLin_g1715(ref name, false);
	}
	static void NormalizeCandidateName(ref string name)
	{
	}
	internal static bool TypeNamesMatch(string name, string fullName)
	{
		NormalizeSearchName(ref name);
		NormalizeCandidateName(ref fullName);

		if(MatchesQualifiedName(name, fullName, _g642._g682))
			return true;
		if(MatchesImportedName(name, fullName, _g642._g669))
			return true;
		if(MatchesAliasedName(name, fullName, ElvaLin_g1705.ElvaLin_g1720))
			return true;

		return false;
	}
	static bool IsSamePrimitiveType(string name, string fullName)
	{
		_g899 nameType = GetDataType(name);
		if(nameType != _g899.None)
		{
			_g899 fullNameType = GetDataType(fullName);
			if(fullNameType == nameType)
				return true;
		}

		return false;
	}
	/// <summary>
	/// Tries to resolve name against each enclosing level of currentNamespace. For example, in
	/// "A.B", "C" is tried as "A.C" and "A.B.C".
	/// </summary>
	static bool MatchesQualifiedName(string name, string fullName, string currentNamespace)
	{
		if(fullName.Length >= name.Length)
		{
			if(name.Length == 0)
			{
				if(_g1238._g1249(currentNamespace, fullName) || _g1238.ElvaLin_g1250(currentNamespace, fullName + "."))
				{
					return true;
				}
			}
			else if(currentNamespace.Length == 0)
			{
				if(_g1238._g1249(name, fullName) || _g1238._g1251(name, "." + fullName))
				{
					return true;
				}
			}
			else if(_g1228._g1236(currentNamespace, '.') > -1)
			{
				string prefix = "";
				string[] namespaceParts = _g1238._g1272(currentNamespace, '.', false);
				for(int partIndex = 0; partIndex < namespaceParts.Length; partIndex++)
				{
					if(_g1238._g1249(name, namespaceParts[partIndex]) || _g1238.ElvaLin_g1250(name, namespaceParts[partIndex] + "."))
					{
						string qualifiedName = prefix + name;
						if(_g1238._g1249(qualifiedName, fullName) || _g1238._g1251(qualifiedName, "." + fullName))
						{
							return true;
						}

						if(partIndex < namespaceParts.Length - 1)
						{
							prefix = prefix + namespaceParts[partIndex] + ".";
							qualifiedName = prefix + name;
							if(_g1238._g1249(qualifiedName, fullName) || _g1238._g1251(qualifiedName, "." + fullName))
							{
								return true;
							}
						}
					}
					else
					{
						prefix = prefix + namespaceParts[partIndex] + ".";
						string qualifiedName = prefix + name;
						if(_g1238._g1249(qualifiedName, fullName) || _g1238._g1251(qualifiedName, "." + fullName))
						{
							return true;
						}
					}
				}
			}
			else if(currentNamespace == name || _g1228._g1232(name, currentNamespace + "."))
			{
				if(_g1238._g1249(name, fullName) || _g1238._g1251(name, "." + fullName))
				{
					return true;
				}
			}
			else
			{
				string qualifiedName = currentNamespace + "." + name;
				if(_g1238._g1249(qualifiedName, fullName) || _g1238._g1251(qualifiedName, "." + fullName))
				{
					return true;
				}
			}
		}

		// Keyword and system names of the same primitive match. For example, "int" matches
		// "System.Int32".
		if(name.Length > 0 && IsSamePrimitiveType(name, fullName))
			return true;

		// When _g642.ElvaLin_g650 is set, short names also match types in the listed common
		// System namespaces.
		if(_g642.ElvaLin_g650 && _g1228._g1236(fullName, '.') > -1 && name.Length > 0 && fullName.Length > name.Length && _g1238.ElvaLin_g1250(fullName, "System."))
		{
			foreach(string systemNamespace in SystemNamespaces)
			{
				if(_g1238._g1249(fullName, systemNamespace + "." + name))
				{
					return true;
				}
			}
		}
		
		return false;
	}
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
				string qualifier = _g844._g896(fullName);
				if(qualifier.Length != 0 || (!_g1238._g1249(alias, fullName) && !_g1238.ElvaLin_g1250(alias, fullName + ".")))
					continue;

				return true;
			}

			if(_g1228._g1236(fullName, '.') > -1 && _g1238._g1251(fullName, "." + name))
			{
				string qualifier = _g844._g896(fullName);
				if(qualifier.Length == 0)
				{
					if(_g1238._g1249(alias, fullName) || _g1238.ElvaLin_g1250(alias, fullName + "."))
						return true;
				}
				else if(_g1238._g1249(alias, qualifier) || _g1238.ElvaLin_g1250(alias, qualifier + "."))
				{
					return true;
				}

				// An alias that prefixes fullName matches when the alias and name segments
				// together cover the whole full name, ignoring dots.
				if(_g1238.ElvaLin_g1250(fullName, alias + ".") && alias.Replace(".", "").Length + name.Replace(".", "").Length >= fullName.Replace(".", "").Length)
				{
					return true;
				}
			}
		}

		return false;
	}
	static bool MatchesImportedName(string name, string fullName, List<string> imports)
	{
		if(fullName.Length < name.Length)
			return false;

		if(_g642.ElvaLin_g670(name, fullName))
		{
			return true;
		}

		if(imports == null)
			return false;

		foreach(string importedNamespace in imports)
		{
			if(name.Length == 0)
			{
				if(!_g1238.ElvaLin_g1250(fullName, importedNamespace + "."))
					continue;

				return true;
			}
			else if(_g1238._g1249(importedNamespace + "." + name, fullName))
			{
				return true;
			}
		}

		return false;
	}
}
