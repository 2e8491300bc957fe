/*
 * Checks characters and strings against the identifier rules used when scanning source text, and
 * pulls the leading or trailing name out of a fragment. Every scanner builds on
 * IsIdentifierLetter, which accepts ordinary letters, '$' and any character above 127, together
 * with digits and '_'. The qualified variants also accept '.' between parts and '@' directly after
 * a dot.
 */
using System;
using System.Diagnostics;

internal static class IdentifierHelper
{
	[DebuggerStepThrough]
	internal static bool IsIdentifierStart(char character)
	{
		// '@' may start a name but is not accepted by IsIdentifierPart, so it can appear only in
		// the first position.
		if (IsIdentifierLetter(character))
		{
			return true;
		}
		if (character == '_')
		{
			return true;
		}
		if (character == '@')
		{
			return true;
		}
		return false;
	}

	[DebuggerStepThrough]
	internal static bool IsIdentifierPart(char character)
	{
		if (IsIdentifierLetter(character))
		{
			return true;
		}
		if (char.IsDigit(character))
		{
			return true;
		}
		if (character == '_')
		{
			return true;
		}
		return false;
	}

	[DebuggerStepThrough]
	internal static bool IsIdentifierLetter(char character)
	{
		// The NUL character is rejected before the other tests.
		if (character == 0)
		{
			return false;
		}
		if (character == '$')
		{
			return true;
		}
		// Every character above 127 counts as a letter, so accented letters and all other
		// non-ASCII symbols pass.
		if (character > 127)
		{
			return true;
		}
		return char.IsLetter(character);
	}

	private static readonly char[] InvalidIdentifierChars = new char[] {' ', '{', '}', '[', ']', '(', ')', '=', ',', '/', '<', '>', '+', '*', '-', ';', ':', '"', '^', '~', '#', '%', '&', '|', '\'', '\\', '?'};

	[DebuggerStepThrough]
	internal static bool IsValidIdentifier(string text)
	{
		if (text.Length == 0)
		{
			return false;
		}
		// An '@' found past the start must follow a dot: "a.@class" passes this test, while "a@b"
		// fails.
		int atIndex = Extensions.LastIndexOfChar(text, '@');
		if (atIndex > 0)
		{
			if (text[atIndex - 1] != '.')
			{
				return false;
			}
		}
		if (char.IsDigit(text[0]))
		{
			return false;
		}
		// A leading digit fails the test above, and any listed separator or operator fails this
		// one; '.' and '@' are not in the list.
		if (text.Trim().IndexOfAny(InvalidIdentifierChars) > -1)
		{
			return false;
		}
		return true;
	}

	[DebuggerStepThrough]
	internal static string GetTrailingIdentifier(string text)
	{
		text = text.TrimEnd();
		if (text.Length == 0)
		{
			return "";
		}
		// Scans backward from the end. An '@' ends the scan and is kept in the result: "x =
		// @class" gives "@class", and "f(bar" gives "bar".
		for (int index = text.Length - 1; index >= 0; index += -1)
		{
			if (text[index] == '@')
			{
				return text.Substring(index);
			}
			if (!IsIdentifierLetter(text[index]))
			{
				if (!char.IsDigit(text[index]))
				{
					if (text[index] != '_')
					{
						return text.Substring(index + 1);
					}
				}
			}
		}
		// When every character is a name character, the whole trimmed text is returned, even one
		// that starts with a digit such as "1abc".
		return text;
	}

	[DebuggerStepThrough]
	internal static string GetTrailingQualifiedIdentifier(string text)
	{
		text = text.TrimEnd();
		if (text.Length == 0)
		{
			return "";
		}
		for (int index = text.Length - 1; index >= 0; index += -1)
		{
			if (!IsIdentifierLetter(text[index]))
			{
				if (!char.IsDigit(text[index]))
				{
					if (text[index] != '_')
					{
						if (text[index] == '@')
						{
							if (index > 1)
							{
								if (text[index - 1] != '.')
								{
									// An '@' is kept as the start of the result only when it is
									// not preceded by a dot; dots themselves let the scan go on,
									// so "x = a.b" gives "a.b".
									return text.Substring(index);
								}
							}
						}
						else if (index <= 0 || text[index] != '.')
						{
							return text.Substring(index + 1);
						}
					}
				}
			}
		}
		return text;
	}

	[DebuggerStepThrough]
	internal static bool IsPrecededByDot(string text, int position, out int dotPosition)
	{
		if (position > 0)
		{
			if (text[position - 1] == '.')
			{
				dotPosition = position - 1;
				return true;
			}
		}
		dotPosition = -1;
		return false;
	}

	[DebuggerStepThrough]
	internal static bool IsPrecededByDot(string text, int position)
	{
		if (position > 0)
		{
			if (text[position - 1] == '.')
			{
				return true;
			}
		}
		return false;
	}

	[DebuggerStepThrough]
	internal static string GetLeadingIdentifier(string text)
	{
		text = text.TrimStart();
		if (text.Length == 0)
		{
			return "";
		}
		// Leading blanks are dropped first; if the first remaining character cannot start a name,
		// the result is empty rather than null.
		if (!IsIdentifierStart(text[0]))
		{
			return "";
		}
		int index = 1;
		while (index < text.Length)
		{
			if (!IsIdentifierLetter(text[index]))
			{
				if (!char.IsDigit(text[index]))
				{
					if (text[index] != '_')
					{
						return text.Substring(0, index);
					}
				}
			}
			index += 1;
		} // while
		return text;
	}

	[DebuggerStepThrough]
	internal static string GetLeadingQualifiedIdentifier(string text)
	{
		text = text.TrimStart();
		if (text.Length == 0)
		{
			return "";
		}
		if (!IsIdentifierStart(text[0]))
		{
			return "";
		}
		bool afterDot = false;
		int index = 1;
		while (index < text.Length)
		{
			if (!IsIdentifierLetter(text[index]))
			{
				if (!char.IsDigit(text[index]))
				{
					if (text[index] != '_')
					{
						// A dot is consumed and sets afterDot, which lets an '@' through only in
						// the next position; any accepted character clears afterDot again.
						// "a.@class x" gives "a.@class", and "a. b" gives "a." because the dot was
						// already taken in.
						if (!afterDot || text[index] != '@')
						{
							if (text[index] == '.')
							{
								afterDot = true;
								index += 1;
								continue;
							}
							else
							{
								return text.Substring(0, index);
							}
						}
					}
				}
			}
			afterDot = false;
			index += 1;
		} // while
		return text;
	}

	[DebuggerStepThrough]
	internal static string GetIdentifierCharsOnly(string text)
	{
		// Keeps only letters, digits and '_', dropping '@', '.' and blanks: "@my.var" gives
		// "myvar".
		string result = "";
		for (int index = 0; index < text.Length; index++)
		{
			if (IsIdentifierLetter(text[index]))
			{
				result = result + text[index];
			}
			else if (char.IsDigit(text[index]))
			{
				result = result + text[index];
			}
			else if (text[index] == '_')
			{
				result = result + text[index];
			}
		} // for
		return result;
	}

	/// <summary>
	/// True for a plain or dotted name with nothing else around it, such as "s" or "a.b".
	/// </summary>
	[DebuggerStepThrough]
	internal static bool IsSimpleIdentifier(string text)
	{
		text = text.Trim();
		// "a.b" passes, while "a b" fails because the scan stops at the blank and returns only
		// "a".
		return text.Length > 0 && GetLeadingQualifiedIdentifier(text) == text;
	}

	/// <summary>
	/// True when the text at position continues a name that starts before it, as "Len" in "MyLen".
	/// </summary>
	[DebuggerStepThrough]
	internal static bool IsPartOfLongerIdentifier(string text, int position)
	{
		// The position may equal the text length, so the end of the string can be tested; position
		// 0 always gives false.
		return position > 0 && position <= text.Length && (IsIdentifierLetter(text[position - 1]) || char.IsDigit(text[position - 1]) || text[position - 1] == '_');
	}

	/// <summary>
	/// True when a name starts at position: the character before it cannot be part of a name.
	/// </summary>
	[DebuggerStepThrough]
	internal static bool IsIdentifierAt(string text, int position)
	{
		return position < text.Length && IsIdentifierStart(text[position]) && !IsPartOfLongerIdentifier(text, position);
	}

	/// <summary>
	/// Drops the escapes that let a keyword be a name: "[Class]" and "@class" give "Class" and "class".
	/// </summary>
	[DebuggerStepThrough]
	internal static string StripEscapes(string text)
	{
		// Brackets and '@' are removed wherever they appear in the text, not only at its ends.
		return text.Replace("[", "").Replace("]", "").Replace("@", "");
	}

	/// <summary>
	/// The handler name that follows an AddressOf keyword and its blank. The caller replaces as
	/// many characters as the returned name has, so the name is returned as it stands.
	/// </summary>
	[DebuggerStepThrough]
	internal static string ReplaceVisualBasicToCSharpEquivalents(string text)
	{
		return GetLeadingQualifiedIdentifier(text);
	}
} // class IdentifierHelper
