/*
 * Recognises and rewrites Visual Basic source fragments while they are turned into C#: MsgBox
 * style flags, scope keywords, event handler types, method, property, enum, structure, operator
 * and Declare headers, and the names written after these keywords. Most checks are prefix tests:
 * callers pass the scope found by GetScopeVisualBasic together with a fragment already in upper
 * case, and the fragment only matches when its letters are upper case. The scanners further down
 * take the source lines and a start index. They walk forward, skip blank lines and lines starting
 * with "//", and stop at the first line that settles the answer.
 */
using System;
using System.Windows.Forms;

partial class StaticHelper
{
	/// <summary>
	/// Builds the argument list for a MessageBox.Show call from a Visual Basic style expression.
	/// For example, "MsgBoxStyle.YesNo + MsgBoxStyle.Question" is split into YESNO and QUESTION and
	/// becomes "MessageBoxButtons.YesNo, MessageBoxIcon.Question". The groups come out in the order
	/// buttons, icon, default button, options, which is the order of MessageBox.Show's parameters.
	/// Tokens it does not know are dropped.
	/// </summary>
	internal static string ParseVisualBasicMsgboxStyle(string txt)
	{
		string result = "";
		string buttons = "";
		string icons = "";
		string defaultButtons = "";
		string options = "";
		// The longest qualifier is removed first, so that a shorter prefix can't strip only the
		// tail and leave "Microsoft.VisualBasic." or "VisualBasic." in front of the style name.
		HelperFunctions.ReplaceTextIgnoreCaseInString(ref txt, "Microsoft.VisualBasic.MsgBoxStyle.", "", true);
		HelperFunctions.ReplaceTextIgnoreCaseInString(ref txt, "VisualBasic.MsgBoxStyle.", "", true);
		HelperFunctions.ReplaceTextIgnoreCaseInString(ref txt, "MsgBoxStyle.", "", true);
		string[] styles = HelperFunctions.SplitFragment(txt, '+');
		for (int i = 0; i <= styles.Length - 1; i++)
		{
			// Tokens are compared in upper case after trimming, so "yesNo " matches the YESNO
			// case.
			string style = styles[i].Trim().ToUpper();
			switch (style)
			{
			case "ABORTRETRYIGNORE":
				// Each group collects its names joined by " + "; the trailing separator is trimmed
				// off when the result is assembled.
				buttons = buttons + "MessageBoxButtons.AbortRetryIgnore" + " + ";
				break;
			case "OKONLY":
				buttons = buttons + "MessageBoxButtons.OK" + " + ";
				break;
			case "OKCANCEL":
				buttons = buttons + "MessageBoxButtons.OKCancel" + " + ";
				break;
			case "YESNO":
				buttons = buttons + "MessageBoxButtons.YesNo" + " + ";
				break;
			case "YESNOCANCEL":
				buttons = buttons + "MessageBoxButtons.YesNoCancel" + " + ";
				break;
			case "RETRYCANCEL":
				buttons = buttons + "MessageBoxButtons.RetryCancel" + " + ";
				break;
			case "CRITICAL":
				icons = icons + "MessageBoxIcon.Error" + " + ";
				break;
			case "QUESTION":
				icons = icons + "MessageBoxIcon.Question" + " + ";
				break;
			case "EXCLAMATION":
				icons = icons + "MessageBoxIcon.Exclamation" + " + ";
				break;
			case "INFORMATION":
				icons = icons + "MessageBoxIcon.Information" + " + ";
				break;
			case "DEFAULTBUTTON1":
				defaultButtons = defaultButtons + "MessageBoxDefaultButton.Button1" + " + ";
				break;
			case "DEFAULTBUTTON2":
				defaultButtons = defaultButtons + "MessageBoxDefaultButton.Button2" + " + ";
				break;
			case "DEFAULTBUTTON3":
				defaultButtons = defaultButtons + "MessageBoxDefaultButton.Button3" + " + ";
				break;
			case "MSGBOXRTLREADING":
				options = options + "MessageBoxOptions.RtlReading" + " + ";
				break;
			case "MSGBOXRIGHT":
				options = options + "MessageBoxOptions.RightAlign" + " + ";
				break;
			}
		}
		result = buttons.TrimEnd(' ', '+');
		// When no button style was given, OK is used, so the buttons argument is always present
		// and the later groups can follow it after a comma.
		if (result.Length == 0)
		{
			result = "MessageBoxButtons.OK";
		}
		if (icons.Length > 0)
		{
			result = result + ", " + icons.TrimEnd(' ', '+');
		}
		if (defaultButtons.Length > 0)
		{
			result = result + ", " + defaultButtons.TrimEnd(' ', '+');
		}
		if (options.Length > 0)
		{
			result = result + ", " + options.TrimEnd(' ', '+');
		}
		return result;
	}

	/// <summary>
	/// Returns true when the trimmed fragment starts with private, public, protected or internal
	/// followed by a space, and false otherwise.
	/// </summary>
	internal static bool IstCSharpFunctionWithReturnValue(string fragment)
	{
		if (fragment.Trim().StartsWith(CsKeywordConstants.PRIVATE + " ") || fragment.Trim().StartsWith(CsKeywordConstants.PUBLIC + " ") || fragment.Trim().StartsWith(CsKeywordConstants.PROTECTED + " ") || fragment.Trim().StartsWith(CsKeywordConstants.INTERNAL + " "))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Maps a Visual Basic scope word to its C# access modifier, ignoring case. Global maps to
	/// public, Friend to internal, and "Protected Friend" (exactly one space between the words) to
	/// "protected internal". Any other text, including an empty string, falls back to public.
	/// </summary>
	internal static string ReplaceScopeLiterals(string txt)
	{
		txt = txt.ToUpper();
		if (txt == CsKeywordConstants.PUBLIC.ToUpper())
		{
			return CsKeywordConstants.PUBLIC;
		}
		if (txt == CsKeywordConstants.GLOBAL.ToUpper())
		{
			return CsKeywordConstants.PUBLIC;
		}
		if (txt == CsKeywordConstants.PRIVATE.ToUpper())
		{
			return CsKeywordConstants.PRIVATE;
		}
		if (txt == CsKeywordConstants.FRIEND.ToUpper())
		{
			return CsKeywordConstants.INTERNAL;
		}
		if (txt == CsKeywordConstants.PROTECTED.ToUpper() + " " + CsKeywordConstants.FRIEND.ToUpper())
		{
			return CsKeywordConstants.PROTECTED + " " + CsKeywordConstants.INTERNAL;
		}
		if (txt == CsKeywordConstants.PROTECTED.ToUpper())
		{
			return CsKeywordConstants.PROTECTED;
		}
		return CsKeywordConstants.PUBLIC;
	}

	/// <summary>
	/// Finds which scope keyword the trimmed fragment starts with, ignoring case, and returns ""
	/// when there is none.
	/// </summary>
	internal static string GetScopeVisualBasic(string fragment)
	{
		string fragmentUpper = fragment.Trim().ToUpper();
		if (fragmentUpper.StartsWith(CsKeywordConstants.GLOBAL.ToUpper() + " "))
		{
			return HelperFunctions.LeftPartIfLenghtToCharEquals(CsKeywordConstants.GLOBAL);
		}
		if (fragmentUpper.StartsWith(CsKeywordConstants.PRIVATE.ToUpper() + " "))
		{
			return HelperFunctions.LeftPartIfLenghtToCharEquals(CsKeywordConstants.PRIVATE);
		}
		if (fragmentUpper.StartsWith(CsKeywordConstants.PUBLIC.ToUpper() + " "))
		{
			return HelperFunctions.LeftPartIfLenghtToCharEquals(CsKeywordConstants.PUBLIC);
		}
		if (fragmentUpper.StartsWith(CsKeywordConstants.FRIEND.ToUpper() + " "))
		{
			return HelperFunctions.LeftPartIfLenghtToCharEquals(CsKeywordConstants.FRIEND);
		}
		// The two-word "Protected Friend" form must be tested before plain Protected, or the
		// shorter prefix would match first and lose the Friend part.
		if (fragmentUpper.StartsWith(CsKeywordConstants.PROTECTED.ToUpper() + " " + CsKeywordConstants.FRIEND.ToUpper() + " "))
		{
			return HelperFunctions.LeftPartIfLenghtToCharEquals(CsKeywordConstants.PROTECTED + " " + CsKeywordConstants.FRIEND);
		}
		if (fragmentUpper.StartsWith(CsKeywordConstants.PROTECTED.ToUpper() + " "))
		{
			return HelperFunctions.LeftPartIfLenghtToCharEquals(CsKeywordConstants.PROTECTED);
		}
		return "";
	}

	/// <summary>
	/// Derives the delegate type name from the word written just before the last ADDHANDLER
	/// keyword. That word is taken up to the nearest comma when oo_method is set, or up to the
	/// nearest space otherwise. For example, "Mouse" directly before the keyword gives
	/// "MouseEventHandler". When the keyword or the word is missing, the result is
	/// "System.EventHandler".
	/// </summary>
	internal static string TranslateObjectOrientingEventHandlerOperation(bool oo_method, string fragment)
	{
		int index = -1;
		if (oo_method)
		{
			// In object-oriented mode the keyword must be followed by a space; otherwise any
			// occurrence counts. Upper-casing keeps the index valid for the original string
			// because the length does not change.
			index = fragment.ToUpper().LastIndexOf(CsKeywordConstants.ADDHANDLER.ToUpper() + " ");
		}
		else
		{
			index = fragment.ToUpper().LastIndexOf(CsKeywordConstants.ADDHANDLER.ToUpper());
		}
		if (index == -1)
		{
			return "System.EventHandler";
		}
		string textOperator = "";
		if (oo_method)
		{
			// LastIndexOf with a start index searches backwards from the keyword. A separator at
			// position 0 fails the "> 0" test and leaves textOperator empty.
			int posOfCommaLeft2 = fragment.LastIndexOf(",", index);
			if (posOfCommaLeft2 > 0)
			{
				textOperator = fragment.Substring(posOfCommaLeft2 + 1, index - posOfCommaLeft2 - 1).Trim();
			}
		}
		else
		{
			int indexOfLastSpaceBeforeAddHandler = fragment.LastIndexOf(" ", index);
			if (indexOfLastSpaceBeforeAddHandler > 0)
			{
				textOperator = fragment.Substring(indexOfLastSpaceBeforeAddHandler + 1, index - indexOfLastSpaceBeforeAddHandler - 1).Trim();
			}
		}
		if (textOperator.Length == 0)
		{
			return "System.EventHandler";
		}
		return textOperator + "EventHandler";
	}

	/// <summary>
	/// With a scope, only "SCOPE FUNCTION", "SCOPE ASYNC FUNCTION" and "SCOPE ITERATOR FUNCTION"
	/// match. Without a scope, the three forms without a prefix match, and so does a bare "SUB ".
	/// </summary>
	internal static bool FragmentBelongsToFunction(string MethodScope, string fragment)
	{
		if (MethodScope.Length > 0)
		{
			MethodScope = MethodScope.ToUpper();
			if (fragment.StartsWith(MethodScope + " " + CsKeywordConstants.FUNCTION.ToUpper() + " "))
			{
				return true;
			}
			if (fragment.StartsWith(MethodScope + " " + CsKeywordConstants.ASYNC.ToUpper() + " " + CsKeywordConstants.FUNCTION.ToUpper() + " "))
			{
				return true;
			}
			if (fragment.StartsWith(MethodScope + " " + CsKeywordConstants.ITERATOR.ToUpper() + " " + CsKeywordConstants.FUNCTION.ToUpper() + " "))
			{
				return true;
			}
		}
		else
		{
			if (fragment.StartsWith(CsKeywordConstants.FUNCTION.ToUpper() + " "))
			{
				return true;
			}
			if (fragment.StartsWith(CsKeywordConstants.ASYNC.ToUpper() + " " + CsKeywordConstants.FUNCTION.ToUpper() + " "))
			{
				return true;
			}
			if (fragment.StartsWith(CsKeywordConstants.ITERATOR.ToUpper() + " " + CsKeywordConstants.FUNCTION.ToUpper() + " "))
			{
				return true;
			}
			if (fragment.StartsWith(CsKeywordConstants.SUB.ToUpper() + " "))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True when the fragment starts with the scope, if one is given, followed by PROPERTY and a
	/// space.
	/// </summary>
	internal static bool FragmentBelongsToProperty(string MethodScope, string fragment)
	{
		if (MethodScope.Length > 0)
		{
			if (fragment.StartsWith(MethodScope.ToUpper() + " " + CsKeywordConstants.PROPERTY.ToUpper() + " "))
			{
				return true;
			}
		}
		else if (fragment.StartsWith(CsKeywordConstants.PROPERTY.ToUpper() + " "))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same prefix test as for properties, applied to the ENUM keyword.
	/// </summary>
	internal static bool FragmentBelongsToEnum(string MethodScope, string fragment)
	{
		if (MethodScope.Length > 0)
		{
			if (fragment.StartsWith(MethodScope.ToUpper() + " " + CsKeywordConstants.ENUM.ToUpper() + " "))
			{
				return true;
			}
		}
		else if (fragment.StartsWith(CsKeywordConstants.ENUM.ToUpper() + " "))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Accepts STRUCTURE or PARTIAL STRUCTURE, each optionally preceded by the scope.
	/// </summary>
	internal static bool FragmentBelongsToType(string MethodScope, string fragment)
	{
		if (MethodScope.Length > 0)
		{
			if (fragment.StartsWith(MethodScope.ToUpper() + " " + CsKeywordConstants.STRUCTURE.ToUpper() + " "))
			{
				return true;
			}
			if (fragment.StartsWith(MethodScope.ToUpper() + " " + CsKeywordConstants.PARTIAL.ToUpper() + " " + CsKeywordConstants.STRUCTURE.ToUpper() + " "))
			{
				return true;
			}
		}
		else
		{
			if (fragment.StartsWith(CsKeywordConstants.STRUCTURE.ToUpper() + " "))
			{
				return true;
			}
			if (fragment.StartsWith(CsKeywordConstants.PARTIAL.ToUpper() + " " + CsKeywordConstants.STRUCTURE.ToUpper() + " "))
			{
				return true;
			}
		}
		return false;
	}

	internal static bool ContainsShadowsModifier(string fragment)
	{
		if (HelperFunctions.IndexOfIgnoreSpacesInFragment(fragment, CsKeywordConstants.SHADOWS + " ", 0) >= 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True when the fragment starts with the scope, if one is given, followed by the OPERATOR
	/// keyword.
	/// </summary>
	internal static bool ConvereterEqualsInstructionSyntax(string MethodScope, string fragment)
	{
		if (MethodScope.Length > 0)
		{
			if (fragment.StartsWith(MethodScope.ToUpper() + " " + CsKeywordConstants.OPERATOR.ToUpper() + " "))
			{
				return true;
			}
		}
		else if (fragment.StartsWith(CsKeywordConstants.OPERATOR.ToUpper() + " "))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same prefix test for the CONVERIONMETHOD keyword.
	/// </summary>
	internal static bool ConversionOverloadingEqualsInstructionSyntax(string MethodScope, string fragment)
	{
		if (MethodScope.Length > 0)
		{
			if (fragment.StartsWith(MethodScope.ToUpper() + " " + CsKeywordConstants.CONVERIONMETHOD.ToUpper() + " "))
			{
				return true;
			}
		}
		else if (fragment.StartsWith(CsKeywordConstants.CONVERIONMETHOD.ToUpper() + " "))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Recognises Declare statements for external library functions and subs, with or without a
	/// character-set word (Ansi, Unicode, Auto).
	/// </summary>
	internal static bool FragmentBelongsToLib(string fragment)
	{
		// A fragment without "DECLARE" is rejected at once, before the eight longer patterns are
		// tried.
		if (HelperFunctions.IndexOfIgnoreSpacesInFragment(fragment, "DECLARE", 0) == -1)
		{
			return false;
		}
		if (HelperFunctions.IndexOfIgnoreSpacesInFragment(fragment, "DECLARE FUNCTION ", 0) >= 0)
		{
			return true;
		}
		if (HelperFunctions.IndexOfIgnoreSpacesInFragment(fragment, "DECLARE ANSI FUNCTION ", 0) >= 0)
		{
			return true;
		}
		if (HelperFunctions.IndexOfIgnoreSpacesInFragment(fragment, "DECLARE UNICODE FUNCTION ", 0) >= 0)
		{
			return true;
		}
		if (HelperFunctions.IndexOfIgnoreSpacesInFragment(fragment, "DECLARE AUTO FUNCTION ", 0) >= 0)
		{
			return true;
		}
		if (HelperFunctions.IndexOfIgnoreSpacesInFragment(fragment, "DECLARE SUB ", 0) >= 0)
		{
			return true;
		}
		if (HelperFunctions.IndexOfIgnoreSpacesInFragment(fragment, "DECLARE ANSI SUB ", 0) >= 0)
		{
			return true;
		}
		if (HelperFunctions.IndexOfIgnoreSpacesInFragment(fragment, "DECLARE UNICODE SUB ", 0) >= 0)
		{
			return true;
		}
		if (HelperFunctions.IndexOfIgnoreSpacesInFragment(fragment, "DECLARE AUTO SUB ", 0) >= 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// With a scope, any later Shared, ReadOnly or Const marked by spaces on both sides counts.
	/// Without a scope, the fragment must either start with one of those three, or start with
	/// another modifier (Shadows, Overloads, Overrides, Partial, WithEvents and the like) and
	/// contain one of the three further on.
	/// </summary>
	internal static bool IsThereAnyModifierInFragment(string MethodScope, string fragment)
	{
		if (MethodScope.Length > 0)
		{
			if (HelperFunctions.IndexOfIgnoreSpacesInFragment(fragment, " " + CsKeywordConstants.SHARED + " ", 0) >= 0 || HelperFunctions.IndexOfIgnoreSpacesInFragment(fragment, " " + CsKeywordConstants.READONLY + " ", 0) >= 0 || HelperFunctions.IndexOfIgnoreSpacesInFragment(fragment, " " + CsKeywordConstants.CONST + " ", 0) >= 0)
			{
				return true;
			}
		}
		else
		{
			if (fragment.StartsWith(CsKeywordConstants.SHARED.ToUpper() + " ") || fragment.StartsWith(CsKeywordConstants.READONLY.ToUpper() + " ") || fragment.StartsWith(CsKeywordConstants.CONST.ToUpper() + " "))
			{
				return true;
			}
			if (fragment.StartsWith(CsKeywordConstants.SHADOWS.ToUpper() + " ") || fragment.StartsWith(CsKeywordConstants.OVERLOADS.ToUpper() + " ") || fragment.StartsWith(CsKeywordConstants.OVERRIDES.ToUpper() + " ") || fragment.StartsWith(CsKeywordConstants.OVERRIDABLE.ToUpper() + " ") || fragment.StartsWith(CsKeywordConstants.PARTIAL.ToUpper() + " ") || fragment.StartsWith(CsKeywordConstants.NOTOVERRIDABLE.ToUpper() + " ") || fragment.StartsWith(CsKeywordConstants.MUSTOVERRIDE.ToUpper() + " ") || fragment.StartsWith(CsKeywordConstants.DEFAULT.ToUpper() + " ") || fragment.StartsWith(CsKeywordConstants.WITHEVENTS.ToUpper() + " "))
			{
				if (HelperFunctions.IndexOfIgnoreSpacesInFragment(fragment, " " + CsKeywordConstants.SHARED + " ", 0) >= 0 || HelperFunctions.IndexOfIgnoreSpacesInFragment(fragment, " " + CsKeywordConstants.READONLY + " ", 0) >= 0 || HelperFunctions.IndexOfIgnoreSpacesInFragment(fragment, " " + CsKeywordConstants.CONST + " ", 0) >= 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Searches the lines after posInLines, in local scope, for an "On Error GoTo" that names this
	/// label.
	/// </summary>
	internal static bool IsLabelUsedByErrorHandler(string label, string[] lines, int posInLines)
	{
		if (ConversionHelper.IsTextInLines(lines, CsKeywordConstants.ON_ERROR + " " + CsKeywordConstants.GOTO + " " + label, VariableTracker.SearchScope.Local, posInLines + 1))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the trimmed text after keyword and a space, cut off before the first "=" that
	/// follows it, so an initialiser is dropped.
	/// </summary>
	internal static string GetTextBehindKeyword(string fragment, string keyword)
	{
		string result;
		int iStart = HelperFunctions.IndexOfIgnoreSpacesInFragment(fragment, keyword + " ", 0) + (keyword + " ").Length;
		int posEqual = fragment.IndexOf("=", iStart);
		if (posEqual > 0)
		{
			int length = posEqual - iStart;
			result = fragment.Substring(iStart, length).Trim();
		}
		else
		{
			result = fragment.Substring(iStart).Trim();
		}
		return result;
	}

	/// <summary>
	/// Returns what follows the ENUM keyword and its space, without trimming it.
	/// </summary>
	internal static string GetTextBehindEnumDefinition(string fragment)
	{
		int iStart = HelperFunctions.IndexOfIgnoreSpacesInFragment(fragment, CsKeywordConstants.ENUM + " ", 0) + CsKeywordConstants.ENUM.Length + 1;
		return HelperFunctions.SubstringFrom(fragment, iStart);
	}

	/// <summary>
	/// LastParamToOptional receives the text after the PARAMARRAY keyword and its space; text
	/// containing a space after its first character is wrapped in parentheses. The lines after
	/// posInLines are then scanned. Reaching End Function or End Property gives false.
	/// </summary>
	internal static bool IsMethodDefinedWithParams(string fragment, string[] lines, int posInLines, out string LastParamToOptional)
	{
		int posReplace = fragment.ToUpper().IndexOf(CsKeywordConstants.PARAMARRAY.ToUpper() + " ");
		LastParamToOptional = fragment.Substring(posReplace + 1 + CsKeywordConstants.PARAMARRAY.Length).Trim();
		if (LastParamToOptional.IndexOf(" ") > 0)
		{
			LastParamToOptional = "(" + LastParamToOptional + ")";
		}
		for (int j = posInLines + 1; j < lines.Length; j++)
		{
			string trimLine = lines[j].Trim();
			if (trimLine.Length != 0)
			{
				if (!trimLine.StartsWith("//"))
				{
					if (trimLine.ToUpper().StartsWith(CsKeywordConstants.END_FUNCTION.ToUpper()))
					{
						return false;
					}
					if (trimLine.ToUpper().Trim().StartsWith(CsKeywordConstants.ENDPROPERTY.ToUpper()))
					{
						return false;
					}
					// The first line that starts with PARAMS settles the answer. An Optional or
					// ByVal marker, or more than one comma-separated entry, gives true. A single
					// object array declaration gives false, and any other single entry gives true.
					if (trimLine.ToUpper().StartsWith(CsKeywordConstants.PARAMS.ToUpper() + " "))
					{
						ConversionHelper.SeparateTextBehindVariable(ref trimLine, out var textBehind);
						string[] vars = HelperFunctions.SplitFragment(trimLine, ',');
						if (trimLine.ToUpper().IndexOf(" " + CsKeywordConstants.OPTIONAL.ToUpper() + " ") > 0 || trimLine.ToUpper().IndexOf(" " + CsKeywordConstants.BYVAL.ToUpper() + " ") > 0 || trimLine.ToUpper().IndexOf("," + CsKeywordConstants.BYVAL.ToUpper() + " ") > 0 || vars.Length > 1)
						{
							return true;
						}
						int posParamArray = trimLine.ToUpper().IndexOf(CsKeywordConstants.PARAMS.ToUpper() + " ");
						// Adding 1 to the keyword's length skips both the keyword and the space
						// after it.
						string input = trimLine.Substring(posParamArray + 1 + CsKeywordConstants.PARAMS.Length).Trim();
						if (VariableTracker.IsObjectArrayDeclaration(input))
						{
							return false;
						}
						return true;
					}
				}
			}
		}
		return false;
	}

	internal static string GetTextBehindPropertyDefinition(string fragment)
	{
		int iStart = HelperFunctions.IndexOfIgnoreSpacesInFragment(fragment, CsKeywordConstants.PROPERTY + " ", 0) + CsKeywordConstants.PROPERTY.Length + 1;
		return fragment.Substring(iStart).Trim();
	}

	/// <summary>
	/// Matches Const at the start of the trimmed fragment, or anywhere between spaces, ignoring
	/// case.
	/// </summary>
	internal static bool IsConstModifierInFragment(string fragment)
	{
		if (fragment.Trim().ToUpper().StartsWith(CsKeywordConstants.CONST.ToUpper() + " "))
		{
			return true;
		}
		if (fragment.ToUpper().IndexOf(" " + CsKeywordConstants.CONST.ToUpper() + " ") >= 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The name ends before whichever comes first: " As " or "(". For "x(5) As Integer", posBracket
	/// is 1 and posAs is 4, so the index of the last character before the bracket, 0, is passed.
	/// Without either marker, the whole fragment up to its last character is kept.
	/// </summary>
	internal static string GetVariableNameOfDeclaration(string fragment)
	{
		int posBracket = fragment.IndexOf("(");
		int posAs = fragment.ToUpper().IndexOf(" " + CsKeywordConstants.AS.ToUpper() + " ");
		if (posAs >= 0)
		{
			if (posBracket == -1 || posBracket > posAs)
			{
				return HelperFunctions.LeftPartUpToIndex(fragment, posAs - 1);
			}
			return HelperFunctions.LeftPartUpToIndex(fragment, posBracket - 1);
		}
		if (posBracket == -1)
		{
			return HelperFunctions.LeftPartUpToIndex(fragment, fragment.Length - 1);
		}
		return HelperFunctions.LeftPartUpToIndex(fragment, posBracket - 1);
	}

	/// <summary>
	/// Passes the index of the last character before the first "(" as the end of the left part.
	/// </summary>
	internal static string GetTextBeforeBracket(string fragment)
	{
		int posBracket = fragment.IndexOf("(");
		return HelperFunctions.LeftPartUpToIndex(fragment, posBracket - 1);
	}

	/// <summary>
	/// Reads the name after Function, or after Sub when Function is absent. A colon between the
	/// start of the name and the next space ends the name early.
	/// </summary>
	internal static string GetMethodName(string fragment)
	{
		int iStart;
		if (HelperFunctions.IndexOfIgnoreSpacesInFragment(fragment, CsKeywordConstants.FUNCTION + " ", 0) == -1)
		{
			iStart = HelperFunctions.IndexOfIgnoreSpacesInFragment(fragment, CsKeywordConstants.SUB + " ", 0) + CsKeywordConstants.SUB.Length + 1;
		}
		else
		{
			iStart = HelperFunctions.IndexOfIgnoreSpacesInFragment(fragment, CsKeywordConstants.FUNCTION + " ", 0) + CsKeywordConstants.FUNCTION.Length + 1;
		}
		// With no space after the name, the rest of the fragment is the name.
		int posSpace = fragment.IndexOf(" ", iStart);
		if (posSpace == -1)
		{
			return fragment.Substring(iStart).Trim();
		}
		// The colon is searched from the start of the fragment, so only a colon that lies between
		// iStart and the next space shortens the name.
		int posColon = fragment.IndexOf(":");
		if (posColon >= iStart && posColon < posSpace)
		{
			return fragment.Substring(iStart, posColon - iStart).Trim();
		}
		return fragment.Substring(iStart, posSpace - iStart).Trim();
	}

	/// <summary>
	/// Scans forward from posInLines. End Sub, End Select, Loop or Exit While ends the search with
	/// false. A line starting with "ON ERROR GOTO" gives true.
	/// </summary>
	internal static bool IsErrorHandlingUsedInMethod(string[] lines, int posInLines)
	{
		for (int j = posInLines; j < lines.Length; j++)
		{
			if (lines[j].Trim().Length != 0 && !lines[j].Trim().StartsWith("//"))
			{
				string lineUpper = lines[j].Trim().ToUpper();
				if (lineUpper.StartsWith(CsKeywordConstants.END_SUB.ToUpper()) || lineUpper.StartsWith(CsKeywordConstants.ENDSELECTCASE.ToUpper()) || lineUpper.StartsWith(CsKeywordConstants.LOOP.ToUpper()) || lineUpper.StartsWith(CsKeywordConstants.EXIT_WHILE.ToUpper()))
				{
					return false;
				}
				if (lineUpper.StartsWith("ON ERROR GOTO"))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Looks for the next line that assigns to mask, written with or without a space before "=".
	/// The first non-comment line after that assignment decides the result. A line starting with
	/// End Select, Loop or Exit While gives false. A line starting with anything other than Add or
	/// Remove gives true. After an Add or Remove line the scan goes on to the next assignment. If
	/// no assignment is found, the result is false.
	/// </summary>
	internal static bool IsLineContinuationLine(string[] lines, string mask, int posInLines)
	{
		bool containsUpdate = false;
		for (int j = posInLines; j < lines.Length; j++)
		{
			if (lines[j].Trim().Length != 0)
			{
				if (!lines[j].Trim().StartsWith("//"))
				{
					if (HelperFunctions.IndexOfIgnoreSpacesInFragment(lines[j], mask + " =", 0) >= 0 || HelperFunctions.IndexOfIgnoreSpacesInFragment(lines[j], mask + "=", 0) >= 0)
					{
						// If no non-comment line follows, posPart is -1, and the scan ends.
						int posPart = StaticHelper.GetFirstNotCommentedLineIndex(lines, j + 1);
						if (posPart == -1)
						{
							break;
						}
						string firstNonCommentLineAfterPart = lines[posPart].Trim().ToUpper();
						if (firstNonCommentLineAfterPart.StartsWith(CsKeywordConstants.ENDSELECTCASE.ToUpper()) || firstNonCommentLineAfterPart.StartsWith(CsKeywordConstants.LOOP.ToUpper()) || firstNonCommentLineAfterPart.StartsWith(CsKeywordConstants.EXIT_WHILE.ToUpper()))
						{
							containsUpdate = false;
							break;
						}
						if (!firstNonCommentLineAfterPart.StartsWith(CsKeywordConstants.ADD.ToUpper()) && !firstNonCommentLineAfterPart.StartsWith(CsKeywordConstants.REMOVE.ToUpper()))
						{
							containsUpdate = true;
							break;
						}
					}
				}
			}
		}
		return containsUpdate;
	}
}
