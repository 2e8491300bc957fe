partial class StaticHelper
{
	/// <summary>
	/// Static, so one value is shared by every caller. It holds Demo, the enum's zero value, until
	/// it is assigned.
	/// </summary>
	internal static Mode CurrentMode;

	internal enum Mode
	{
		Demo,
		Promo,
		Snippet,
		Standard
	}

	static StaticHelper()
	{
	}

	/// <summary>
	/// Returns the index of the first comma that is outside round brackets, curly brackets and
	/// quotes, or -1 when there is none. For "a(1,2), b", the comma at 3 is inside brackets and is
	/// skipped, so 6 is returned. The search starts at index 1, so a comma at index 0 is never
	/// returned.
	/// </summary>
	internal static int GetPositionOfExceptCommaInSql(string sql)
	{
		int i = 0;
		while ((i = sql.IndexOf(",", i + 1)) > 0)
		{
			if (!HelperFunctions.IsInBrackets(sql, i, HelperFunctions.BracketType.Round))
			{
				if (!HelperFunctions.IsInBrackets(sql, i, HelperFunctions.BracketType.Curly))
				{
					if (!HelperFunctions.IsInQuote(sql, i))
					{
						return i;
					}
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Returns the first index at or after start whose line is neither blank nor a "//" comment, or
	/// -1 when there is no such line, including when start is past the end.
	/// </summary>
	internal static int GetFirstNotCommentedLineIndex(string[] lines, int start)
	{
		int result = start;
		bool found = false;
		for (; result <= lines.Length - 1; result++)
		{
			if (lines[result].Trim().Length > 0)
			{
				if (!lines[result].Trim().StartsWith("//"))
				{
					found = true;
					break;
				}
			}
		}
		if (found)
		{
			return result;
		}
		return -1;
	}

	/// <summary>
	/// Walks backwards from start. Besides blank lines and comments, it also skips lines that are
	/// exactly "ignore", compared without trimming.
	/// </summary>
	internal static int GetLastNotCommentedLineIndex(string[] lines, int start)
	{
		int result = start;
		bool found = false;
		for (; result >= 0; result += -1)
		{
			if (lines[result].Trim().Length > 0)
			{
				if (!lines[result].Trim().StartsWith("//") && lines[result] != "ignore")
				{
					found = true;
					break;
				}
			}
		}
		if (found)
		{
			return result;
		}
		return -1;
	}

	/// <summary>
	/// The trimmed fragment is split on single spaces. The first word becomes operation, and only a
	/// three-word line has its last word translated. For example, "x As Long" gives "x" and "long";
	/// any other word count gives DEFAULTTYPE.
	/// </summary>
	internal static void GetFirstPartOfSwitchCaseLine(string fragment, out string operation, out string translateTo)
	{
		string[] split = fragment.Trim().Split(' ');
		operation = split[0];
		if (split.Length == 3)
		{
			translateTo = StaticHelper.TranslateSimpleDataTypesToCSharp(split[2]);
		}
		else
		{
			translateTo = CsKeywordConstants.DEFAULTTYPE;
		}
	}

	/// <summary>
	/// A Preserve keyword sets is_array, removes the keyword, and drops everything from "=" on.
	/// Then the array brackets are split off, and the words are read by position. After Dim, ReDim
	/// or Static, the name is the second word and a four-word form gives the type. For example,
	/// "Dim x As Integer" gives scope LOCAL, name x and type int. Without one of those words, the
	/// name is the first word and a three-word form gives the type.
	/// </summary>
	internal static void GetVariableDeclarationInformation(string fragment, out string scope, out string name, out string type, out string arrayBrackets, out bool is_array)
	{
		string firstWord = "";
		string typeText = "";
		if (HelperFunctions.IndexOfIgnoreSpacesInFragment(fragment, CsKeywordConstants.PRESERVE + " ", 0, bIsCaseSensitive: false, bCountNotConvertableLines: false) >= 0)
		{
			is_array = true;
			HelperFunctions.ReplaceTextIgnoreCaseInString(ref fragment, CsKeywordConstants.PRESERVE + " ", "", false);
			int indexOfEqualChar = fragment.IndexOf("=");
			if (indexOfEqualChar > 0)
			{
				fragment = fragment.Substring(0, indexOfEqualChar).Trim();
			}
		}
		else
		{
			is_array = false;
		}
		ConversionHelper.VariableNameAndTypeSeperation(ref fragment, out arrayBrackets, "");
		string[] fragments = fragment.Trim().Split(' ');
		string firstUpper = fragments[0].Trim().ToUpper();
		if (firstUpper == CsKeywordConstants.DIM.ToUpper() || firstUpper == CsKeywordConstants.REDIM.ToUpper() || firstUpper == CsKeywordConstants.STATIC.ToUpper())
		{
			firstWord = fragments[0];
			// Dim maps to LOCAL and Static to CS_STATIC. ReDim leaves the scope empty.
			if (firstWord.ToUpper() == CsKeywordConstants.DIM.ToUpper())
			{
				scope = CsKeywordConstants.LOCAL;
			}
			else if (firstWord.ToUpper() == CsKeywordConstants.STATIC.ToUpper())
			{
				scope = CsKeywordConstants.CS_STATIC;
			}
			else
			{
				scope = "";
			}
			name = fragments[1];
			if (fragments.Length == 4)
			{
				typeText = fragments[3];
				type = StaticHelper.TranslateSimpleDataTypesToCSharp(typeText);
				return;
			}
			type = CsKeywordConstants.DEFAULTTYPE;
			char typeCharacter = '\0';
			string typeOfCharacter = "";
			// When no As clause gives the type, a type character attached to the name can replace
			// DEFAULTTYPE.
			if (ConversionHelper.IsVariableNameAndArraySizeCombination(name, ref typeCharacter, ref typeOfCharacter))
			{
				type = typeOfCharacter;
				return;
			}
		}
		else
		{
			scope = "";
			name = fragments[0];
			if (fragments.Length == 3)
			{
				typeText = fragments[2];
				type = StaticHelper.TranslateSimpleDataTypesToCSharp(typeText);
				return;
			}
			type = CsKeywordConstants.DEFAULTTYPE;
			char typeCharacter2 = '\0';
			string typeOfCharacter2 = "";
			if (ConversionHelper.IsVariableNameAndArraySizeCombination(name, ref typeCharacter2, ref typeOfCharacter2))
			{
				type = typeOfCharacter2;
			}
		}
	}

	/// <summary>
	/// Rewrites a comma-separated Visual Basic declaration as C# declarations joined by ", ". For
	/// example, "a As Integer, b As String" becomes "int a, string b". Each name is also registered
	/// with VariableTracker as a Visual Basic collection, a generic collection, an array or a core
	/// type. is_array is only ever set to true here and is never reset.
	/// </summary>
	internal static string GetDefaultDeclarationsOfVariableDeclaration(string fragment, ref bool is_array)
	{
		string result = "";
		string newVariableDefinition;
		string name;
		string type;
		string scope;
		string arrayBrackets;
		bool flag_already_declared = false;
		bool always_declared_as_array;
		bool flag_is_collection = false;
		bool flag_has_attribute = false;
		string attributeText = "";
		string[] variableNames = HelperFunctions.SplitFragment(fragment, ',');
		for (int j = 0; j < variableNames.Length; j++)
		{
			variableNames[j] = variableNames[j].Trim();
			// An entry starting with "<" carries an attribute. The attribute is separated out and
			// put back in front of that entry's declaration.
			if (variableNames[j].Trim().StartsWith("<"))
			{
				flag_has_attribute = true;
				ConversionHelper.SeparateAttribute(ref variableNames[j], ref attributeText);
			}
			else
			{
				flag_has_attribute = false;
			}
			StaticHelper.GetVariableDeclarationInformation(variableNames[j], out scope, out name, out type, out arrayBrackets, out always_declared_as_array);
			if (always_declared_as_array)
			{
				is_array = true;
			}
			// A plain Visual Basic Collection type is written with its full name,
			// Microsoft.VisualBasic.Collection.
			if (StaticHelper.IsVisualBasicCollection(type))
			{
				type = "Microsoft.VisualBasic.Collection";
				flag_is_collection = true;
			}
			else
			{
				flag_is_collection = false;
			}
			if (flag_already_declared)
			{
				result += ", ";
			}
			if (flag_has_attribute)
			{
				newVariableDefinition = attributeText + " ";
			}
			else
			{
				newVariableDefinition = "";
			}
			newVariableDefinition = ((scope.Length == 0) ? (newVariableDefinition + type + arrayBrackets + " " + name) : (newVariableDefinition + scope + " " + type + arrayBrackets + " " + name));
			result += newVariableDefinition;
			if (flag_is_collection)
			{
				VariableTracker.AddVariableToDimensionedVariables(name, VariableTracker.DimensioniedVariableType.VisualBasicCollection, false, "", "");
			}
			else if (StaticHelper.IsVisualBasicGenericCollection(type))
			{
				VariableTracker.AddVariableToDimensionedVariables(name, VariableTracker.DimensioniedVariableType.VisualBasicGenericCollection, false, "", "");
			}
			else if (arrayBrackets.Length > 0)
			{
				VariableTracker.AddVariableToDimensionedVariables(name, VariableTracker.DimensioniedVariableType.Array, false, "", type);
			}
			else
			{
				VariableTracker.AddVariableToDimensionedVariables(name, VariableTracker.DimensioniedVariableType.CoreType, false, "", type);
			}
			flag_already_declared = true;
		}
		return result;
	}

	/// <summary>
	/// Tests the upper-cased name's suffix against a fixed list of collection-like types. Any other
	/// name ending in COLLECTION also counts, unless IsVisualBasicCollection accepts it.
	/// </summary>
	internal static bool IsVisualBasicGenericCollection(string txt)
	{
		txt = txt.ToUpper();
		if (txt.EndsWith("ARRAYLIST") || txt.EndsWith("HASHTABLE") || txt.EndsWith("BITARRAY") || txt.EndsWith("SORTEDLIST") || txt.EndsWith("BITVECTOR32") || txt.EndsWith("HYBRIDDICTIONARY") || txt.EndsWith("LISTDICTIONARY") || txt.EndsWith("STRINGDICTIONARY") || txt.EndsWith("SOCKETADDRESS") || txt.EndsWith("BINDINGCONTEXT") || txt.EndsWith("DATAROW") || txt.EndsWith("DATAROWVIEW") || txt.EndsWith("DATAVIEW") || txt.EndsWith("DATAGRID") || txt.EndsWith("HTTPAPPLICATIONSTATE") || txt.EndsWith("CACHE") || txt.EndsWith("HTTPCOOKIE") || txt.EndsWith("HTTPREQUEST") || txt.EndsWith("DBDATARECORD") || txt.EndsWith("OLEDBDATAREADER") || txt.EndsWith("SQLDATAREADER") || txt.EndsWith("XMLNODE") || txt.EndsWith("XMLNODEREADER") || txt.EndsWith("XMLTEXTREADER") || txt.EndsWith("XMLREADER") || (txt.EndsWith("COLLECTION") && !StaticHelper.IsVisualBasicCollection(txt)))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Accepts a bare "Collection", ignoring case, or a name ending in VisualBasic.Collection or
	/// VB6.Collection.
	/// </summary>
	internal static bool IsVisualBasicCollection(string txt)
	{
		txt = txt.ToUpper();
		if (txt == "COLLECTION" || txt.EndsWith("VISUALBASIC.COLLECTION") || txt.EndsWith("VB6.COLLECTION"))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Keys are the lower-case C# names produced by TranslateSimpleDataTypesToCSharp and are
	/// compared with case. Any type not listed gets "null".
	/// </summary>
	internal static string GetCSharpDefaultValueOfVisualBasicDataType(string txt)
	{
		switch (txt)
		{
		case "int":
			return "0";
		case "string":
			return "\"\"";
		case "bool":
			return "false";
		case "double":
			return "0";
		case "object":
			return "null";
		case "short":
			return "0";
		case "long":
			return "0";
		case "decimal":
			return "0";
		case "float":
			return "0";
		case "char":
			return "";
		case "byte":
			return "";
		case "System.DateTime":
			return "System.DateTime.Now";
		}
		return "null";
	}

	/// <summary>
	/// Compares the name in upper case, so "integer" and "Integer" both give int. A name it does
	/// not know is returned unchanged, keeping its original casing.
	/// </summary>
	internal static string TranslateSimpleDataTypesToCSharp(string txt)
	{
		switch (txt.ToUpper())
		{
		case "INTEGER":
			return "int";
		case "DOUBLE":
			return "double";
		case "STRING":
			return "string";
		case "BOOLEAN":
			return "bool";
		case "OBJECT":
			return "object";
		case "SYSTEM.OBJECT":
			return "object";
		case "SHORT":
			return "short";
		case "LONG":
			return "long";
		case "DECIMAL":
			return "decimal";
		case "SINGLE":
			return "float";
		case "CHAR":
			return "char";
		case "BYTE":
			return "byte";
		case "DATE":
			return "System.DateTime";
		}
		return txt;
	}
}
