using System;

internal class StringFunctionConverter
{
	/// <summary>
	/// Shared state between calls: it is set at the start of each ConvertStringFunctions call, and
	/// the private helpers read it when they pass the context to z_a0.z_a24.
	/// </summary>
	static string currentContext;

	static StringFunctionConverter()
	{
		currentContext = "";
	}


	//--------------------------------------------------------
	// Name: ConvertStringFunctions
	// Type: internal
	// Desc: Convert VB-only commands To C#
	//---------------------------------------------------------
	internal static void ConvertStringFunctions(ref string line, string context)
	{
		// Collects whether any helper changed the line, so z_a221.z_a235 runs at most once per
		// line however many calls were rewritten.
		bool converted = false;
		currentContext = context;

		// LTrim and RTrim must run before Trim: LTrim(s) contains Trim( preceded by L rather than
		// a dot, so running Trim first would turn it into Ls.Trim().
		if (ConvertSimpleFunction(ref line, "LTrim", "TrimStart(' ')"))
			converted = true;
		if (ConvertSimpleFunction(ref line, "RTrim", "TrimEnd(' ')"))
			converted = true;
		if (ConvertSimpleFunction(ref line, "Trim", "Trim()"))
			converted = true;
		if (ConvertSimpleFunction(ref line, "LCase", "ToLower()"))
			converted = true;
		if (ConvertSimpleFunction(ref line, "UCase", "ToUpper()"))
			converted = true;
		if (ConvertSimpleFunction(ref line, "Str", "ToString()"))
			converted = true;
		if (ConvertMid(ref line))
			converted = true;

		bool hasStartArgument = false;
		if (ConvertReplace(ref line, ref hasStartArgument))
		{
			converted = true;
			// Set when a four-argument Replace was found and left unconverted; the note is only
			// reached inside this branch, that is when the same line also had a rewritten call.
			if (hasStartArgument)
				z_a221.z_a233(z_a221.z_a225.Note, "The VB global method 'Replace' called in the following line has a 1-based 4th parameter 'Start' while the closest .NET equivalent string method 'Replace' has no 'Start' parameter");
		}
		if (ConvertLeft(ref line))
			converted = true;
		if (ConvertRight(ref line))
			converted = true;

		if (converted)
			z_a221.z_a235();
	}

	/// <summary>
	/// Rewrites each vbFunction(arg) into arg.netMethod, where netMethod already carries its own
	/// parentheses and arguments, and returns whether any call was rewritten. For a concatenated
	/// argument, ")." and the method are appended after the closing paren and the name span is
	/// handed to z_a248.z_a267 with a string-cast opener, so the method applies to the whole
	/// expression.
	/// </summary>
	private static bool ConvertSimpleFunction(ref string line, string vbFunction, string netMethod)
	{
		bool restoreMethod = false;
		int position = 0;
		int argsStart = 0;
		int closeParen = 0;
		bool simpleArgument = false;
		string originalMethod = "";
		bool converted = false;
		bool firstMatchHandled = false;

		if (line.ToUpper().IndexOf(vbFunction.ToUpper()) == -1)
			return false;
		
		// The search below only looks for the plain name( form, so the spaced and $-suffixed
		// spellings are handed to z_a248.z_a273 with that form.
		z_a248.z_a273 (ref line, vbFunction + " (", vbFunction + "(", true);
		z_a248.z_a273 (ref line, vbFunction + "$(", vbFunction + "(", true);
		z_a248.z_a273 (ref line, vbFunction + "$ (", vbFunction + "(", true);

		// When the method text contains the VB name followed by (, as Trim() does, a temporary xxx
		// prefix keeps the inserted text from containing vbFunction( during the loop; it is
		// stripped at the end. Example: Trim(s) becomes s.xxxTrim() and then s.Trim().
		if (vbFunction == netMethod || vbFunction + "()" == netMethod)
		{
			restoreMethod = true;
			originalMethod = netMethod;
			netMethod = "xxx" + netMethod;
		}

		// Each pass resumes just before the last match, and every rewrite only changes text at or
		// after its match, so earlier positions stay valid. The loop ends after a match at index 0
		// or when the search returns a negative value.
		position = line.Length;
		do
		{
			position = z_a248.z_a282(line, vbFunction + "(", position - 1);
			if (position >= 0)
			{
				// z_a0.z_a24 takes the line by reference, so the match is searched again from the
				// end before any offsets are used.
				if (!firstMatchHandled)
				{
					if(vbFunction == "Str")
						z_a0.z_a24(ref line, vbFunction, "Conversion", currentContext);
					else
						z_a0.z_a24(ref line, vbFunction, "Strings", currentContext);
					firstMatchHandled = true;
					position = z_a248.z_a282(line, vbFunction + "(", line.Length);
				}

				if(position > 0 && line.Substring(position-1).ToUpper().StartsWith("." + vbFunction.ToUpper() + "("))
				{
					//probably just a method of user-defined class, so ignore
				}
				else
				{
					argsStart = position + vbFunction.Length;
					closeParen = z_a248.z_a279(line, argsStart, z_a248.z_a249.Round);

					// The range covers exactly the text between the parens; an & or + anywhere
					// there, even inside a nested call or a string literal, marks the argument as
					// an expression.
					if (line.IndexOf("&", argsStart + 1, closeParen - argsStart - 1) >= 0
						|| line.IndexOf("+", argsStart + 1, closeParen - argsStart - 1) >= 0)
						simpleArgument = false;
					else
						simpleArgument = true;

					if (simpleArgument)
					{
						// Right-to-left edits keep both indices valid. Example UCase(s) at 0 with
						// closeParen 7: the insert gives UCase(s).ToUpper(), removing index 7
						// gives UCase(s.ToUpper(), and removing 6 characters at 0 gives
						// s.ToUpper().
						line = line.Insert (closeParen + 1, "." + netMethod);
						line = line.Remove (closeParen, 1);
						line = line.Remove (position, vbFunction.Length + 1);
					}
					else
					{
						line = line.Insert (closeParen + 1, ")." + netMethod);
						z_a248.z_a267(ref line, position, vbFunction.Length, "((string)");
					}

					converted = true;
				}
			}
		} while (position > 0);

		if (restoreMethod)
			line = line.Replace(netMethod, originalMethod);

		return converted;
	}

	/// <summary>
	/// Rewrites Right(source, n) into source.Substring(source.Length - (n)); the parens keep a
	/// compound count subtracted as a whole, e.g. Right(s, k + 1) becomes s.Substring(s.Length - (k
	/// + 1)). The source text appears twice in the output.
	/// </summary>
	private static bool ConvertRight(ref string line)
	{
		int position = 0;
		int argsStart = 0;
		int closeParen = 0;
		string arguments = "";
		string source = "";
		string length = "";
		bool simpleArgument = false;
		string startExpression = "";
		bool converted = false;
		bool firstMatchHandled = false;

		if (line.ToUpper().IndexOf("RIGHT") == -1)
			return false;
		
		z_a248.z_a273 (ref line, "Right (", "Right(", true);
		z_a248.z_a273 (ref line, "Right$(", "Right(", true);
		z_a248.z_a273 (ref line, "Right$ (", "Right(", true);

		position = line.Length;
		do
		{
			position = z_a248.z_a282(line, "Right(", position - 1);
			if (position >= 0)
			{
				if (!firstMatchHandled)
				{
					z_a0.z_a24(ref line, "Right", "Strings", currentContext);
					firstMatchHandled = true;
					position = z_a248.z_a282(line, "Right(", line.Length);
				}

				if(position > 0 && line.Substring(position-1).ToUpper().StartsWith(".RIGHT("))
				{
					//just a method of user-defined class, so ignore
				}
				else
				{
					argsStart = position + "Right".Length;
					closeParen = z_a248.z_a279(line, argsStart, z_a248.z_a249.Round);

					arguments = z_a248.z_a291(line, argsStart);
					string[] argumentList = z_a248.z_a276(arguments, ',');
					source = argumentList[0].Trim();
					length = "(" + argumentList[1].Trim() + ")";

					if (z_a248.z_a277(source, "&", 0) >= 0
						|| z_a248.z_a277(source, "+", 0) >= 0)
					{
						simpleArgument = false;
						startExpression = "((string)(" + source + ")).Length - " + length;
					}
					else
					{
						simpleArgument = true;
						startExpression = source + ".Length - " + length;
					}

					if (simpleArgument)
						line = line.Insert (closeParen + 1, source + ".Substring(" + startExpression + ")");
					else
						line = line.Insert (closeParen + 1, "((string)(" + source + ")).Substring(" + startExpression + ")");
					// The new text was inserted after closeParen, so removing 1 + closeParen -
					// position characters from position deletes exactly the original call from its
					// name to its closing paren.
					line = line.Remove (position, 1 + closeParen - position);
					converted = true;
				}
			}
		} while (position > 0);		

		return converted;
	}





	/// <summary>
	/// Rewrites Left(source, n) into source.Substring(0, n), e.g. Left(s, 3) becomes s.Substring(0,
	/// 3); the count stands alone as an argument, so it needs no extra parens.
	/// </summary>
	private static bool ConvertLeft(ref string line)
	{
		int position = 0;
		int argsStart = 0;
		int closeParen = 0;
		string arguments = "";
		string source = "";
		string length = "";
		bool simpleArgument = false;
		bool converted = false;
		bool firstMatchHandled = false;

		if (line.ToUpper().IndexOf("LEFT") == -1)
			return false;
		
		z_a248.z_a273 (ref line, "Left (", "Left(", true);
		z_a248.z_a273 (ref line, "Left$(", "Left(", true);
		z_a248.z_a273 (ref line, "Left$ (", "Left(", true);

		position = line.Length;
		do
		{
			position = z_a248.z_a282(line, "Left(", position - 1);
			if (position >= 0)
			{
				if (!firstMatchHandled)
				{
					z_a0.z_a24(ref line, "Left", "Strings", currentContext);
					firstMatchHandled = true;
					position = z_a248.z_a282(line, "Left(", line.Length);
				}

				if(position > 0 && line.Substring(position-1).ToUpper().StartsWith(".LEFT("))
				{
					//just a method of user-defined class, so ignore
				}
				else
				{
					argsStart = position + "Left".Length;
					closeParen = z_a248.z_a279(line, argsStart, z_a248.z_a249.Round);
					
					arguments = z_a248.z_a291(line, argsStart);
					string[] argumentList = z_a248.z_a276(arguments, ',');
					source = argumentList[0].Trim();
					length = argumentList[1].Trim();

					if (z_a248.z_a277(source, "&", 0) >= 0
						|| z_a248.z_a277(source, "+", 0) >= 0)
						simpleArgument = false;
					else
						simpleArgument = true;

					if (simpleArgument)
						line = line.Insert (closeParen + 1, source + ".Substring(0, " + length + ")");
					else
						line = line.Insert (closeParen + 1, "((string)(" + source + ")).Substring(0, " + length + ")");
					line = line.Remove (position, 1 + closeParen - position);
					converted = true;
				}
			}
		} while (position > 0);

		return converted;
	}





	internal static void FlagMidStatement(ref string line)
	{
		string midName = z_a248.z_a259(z_a292.z_a380);
		if (!line.ToUpper().Trim().StartsWith(midName.ToUpper()))
			return;
		
		z_a248.z_a273(ref line, midName + " (", midName + "(", false);
		z_a248.z_a273(ref line, midName + "$(", midName + "(", false);
		z_a248.z_a273(ref line, midName + "$ (", midName + "(", false);

		//at this point, would have to figure out whether or not this is
		//a C# method
		int midPosition = line.ToUpper().IndexOf(midName.ToUpper());			//position of Mid
		int openParen = line.IndexOf ("(", midPosition + midName.Length);
		//if L paren immediately follows, probably a Mid statement

		if (openParen == midPosition + midName.Length)
		{
			int closeParen = z_a248.z_a279(line, openParen, z_a248.z_a249.Round);	//position of closing R paren
			// IndexOf gives -1 when there is no =, which fails the test below.
			int equalsPosition = line.IndexOf ("=", closeParen + 1);
			if (equalsPosition > closeParen + 1)
			{
				string arguments = z_a248.z_a291(line, openParen);				//args inside parens
				string[] argumentList = z_a248.z_a276(arguments, ',');

				if (argumentList.Length == 2 || argumentList.Length == 3)
				{
					//C# str class doesn't support this, but can't add a
					//convert method because it's an expression, not an
					//assignment statement

					//Can't use VB's Mid in statement - yet
					z_a221.z_a233(z_a221.z_a225.ToDo, "VB6-style Mid statement macros are not converted by Instant C#:");
								
					z_a248.z_a267(ref line, midPosition, z_a292.z_a380.Length, "InstantC#TempFlag_" + z_a248.z_a259(z_a292.z_a380));
				}
			}
		}
	}





	/// <summary>
	/// Rewrites Mid(source, start[, length]) into a Substring call, subtracting 1 from start
	/// because Mid counts from 1 and Substring from 0. For example, Mid(s, 3, 2) becomes
	/// s.Substring(3 - 1, 2) and Mid(s, i) becomes s.Substring(i - 1).
	/// </summary>
	private static bool ConvertMid(ref string line)
	{
		int position = 0;
		int argsStart = 0;
		int closeParen = 0;
		string arguments = "";
		string source = "";
		string start = "";
		string length = "";
		bool simpleArgument = false;
		bool converted = false;
		string midName = z_a248.z_a259(z_a292.z_a380);
		bool firstMatchHandled = false;

		if (line.ToUpper().IndexOf(midName.ToUpper()) == -1)
			return false;
		
		z_a248.z_a273 (ref line, midName + " (", midName + "(", true);
		z_a248.z_a273 (ref line, midName + "$(", midName + "(", true);
		z_a248.z_a273 (ref line, midName + "$ (", midName + "(", true);

		position = line.Length;
		do
		{
			position = z_a248.z_a282(line, midName + "(", position - 1);
			if (position >= 0)
			{
				if (!firstMatchHandled)
				{
					z_a0.z_a24(ref line, midName, "Strings", currentContext);
					firstMatchHandled = true;
					position = z_a248.z_a282(line, midName + "(", line.Length);
				}

				if(position > 0 && line.Substring(position-1).ToUpper().StartsWith("." + midName.ToUpper() + "("))
				{
					//just a method of user-defined class, so ignore
				}
				else
				{
					argsStart = position + midName.Length;
					closeParen = z_a248.z_a279(line, argsStart, z_a248.z_a249.Round);

					//skip this if it's in the context of an assignment to a string
					//because this is a Mid statement - earlier Mid
					//statements will have been converted to InstantC#TempFlag_:
					if(closeParen + 1 < line.Length && line.Substring(closeParen + 1).Trim().StartsWith("="))
						continue;


					arguments = z_a248.z_a291(line, argsStart);

					string[] argumentList = z_a248.z_a276(arguments, ',');
					source = argumentList[0].Trim();

					//if concatenating, need to wrap to cast to string to avoid
					//it being read as a char and added
					if (z_a248.z_a277(source, "&", 0) >= 0
						|| z_a248.z_a277(source, "+", 0) >= 0)
						simpleArgument = false;
					else
						simpleArgument = true;

					start = argumentList[1].Trim() + " - 1";

					line = line.Remove (position, 1 + closeParen - position);
					// Any argument count other than three takes the two-argument form.
					if (argumentList.Length == 3)
					{
						length = argumentList[2].Trim();

						if (simpleArgument)
							line = line.Insert (position, source + ".Substring(" + start + ", " + length + ")");
						else
							line = line.Insert (position, "((string)(" + source + ")).Substring(" + start + ", " + length + ")");
					}
					else
					{
						if (simpleArgument)
							line = line.Insert (position, source + ".Substring(" + start + ")");
						else
							line = line.Insert (position, "((string)(" + source + ")).Substring(" + start + ")");
					}
					converted = true;
				}
			}
		} while (position > 0);

		return converted;
	}

	/// <summary>
	/// Rewrites Replace(source, find, replacement) into source.Replace(find, replacement). A
	/// four-argument call is left as written but sets hasStartArgument; other counts are left
	/// unchanged without a flag, and the return value reports only three-argument rewrites.
	/// </summary>
	private static bool ConvertReplace(ref string line, ref bool hasStartArgument)
	{
		int position = 0;
		int argsStart = 0;
		int closeParen = 0;
		string arguments = "";
		string source = "";
		string find = "";
		string replacement = "";
		bool simpleArgument = false;
		bool converted = false;
		bool firstMatchHandled = false;

		if (line.ToUpper().IndexOf("REPLACE") == -1)
			return false;
		
		// Reset only after the quick check passes; on the early return the caller's value stays as
		// it was.
		hasStartArgument = false;

		z_a248.z_a273 (ref line, "Replace (", "Replace(", true);
		z_a248.z_a273 (ref line, "Replace$(", "Replace(", true);
		z_a248.z_a273 (ref line, "Replace$ (", "Replace(", true);

		position = line.Length;
		do
		{
			position = z_a248.z_a282(line, "Replace(", position - 1);
			if (position >= 0)
			{
				if (!firstMatchHandled)
				{
					z_a0.z_a24(ref line, "Replace", "Strings", currentContext);
					firstMatchHandled = true;
					position = z_a248.z_a282(line, "Replace(", line.Length);
				}

				if(position > 0 && line.Substring(position-1).ToUpper().StartsWith(".REPLACE("))
				{
					//just a method of user-defined class, so ignore
				}
				else
				{
					argsStart = position + "Replace".Length;
					closeParen = z_a248.z_a279(line, argsStart, z_a248.z_a249.Round);

					arguments = z_a248.z_a291(line, argsStart);
					string[] argumentList = z_a248.z_a276(arguments, ',');
					if (argumentList.Length == 4)
						hasStartArgument = true;		//let caller add non-baseclass comment
					else if (argumentList.Length == 3)
					{
						source = argumentList[0].Trim();
						find = argumentList[1].Trim();
						replacement = argumentList[2].Trim();

						if (z_a248.z_a277(source, "&", 0) >= 0
							|| z_a248.z_a277(source, "+", 0) >= 0)
							simpleArgument = false;
						else
							simpleArgument = true;

						if (simpleArgument)
							line = line.Insert (closeParen + 1, source + ".Replace(" + find + ", " + replacement + ")");
						else
							line = line.Insert (closeParen + 1, "((string)(" + source + ")).Replace(" + find + ", " + replacement + ")");
						line = line.Remove (position, 1 + closeParen - position);

						converted = true;
					}
				}
			}
		} while (position > 0);

		return converted;
	}
}
