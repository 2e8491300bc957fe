using System;

internal static partial class LineRewriter
{
	/// <summary>
	/// A Char variable compared with (or assigned) a one-character string literal: the literal gets
	/// the 'c' suffix, so it is written as a char literal later, as AddCharLiteralSuffix does after a
	/// character index. A literal on the left of the comparison moves the usage one place right.
	/// </summary>
	internal static void ConvertCharUsage(ref string line, string varName, ref int startPos, ref int endPos)
	{
		if (line.IndexOf('"') == -1)
			return;

		if (endPos < line.Length)
		{
			string rest = line.Substring(endPos).TrimStart();
			if (Extensions.StartsWithOrdinal(rest, "==") || Extensions.StartsWithOrdinal(rest, "!="))
			{
				AddCharLiteralSuffix(ref line, endPos - 1);
			}
			else if (Extensions.StartsWith(rest, '=') && StringFunctions.NextNonWhitespaceChar(line, line.IndexOf('=', endPos) + 1) == '"')
			{
				// An assignment "c = "x"": the suffix goes after the literal unless it is there.
				int quoteIndex = line.IndexOf('"', line.IndexOf('=', endPos));
				string literal = StringFunctions.GetLeadingLiteral(line.Substring(quoteIndex));
				int literalEndIndex = quoteIndex + literal.Length;
				if (StringFunctions.IsCharStringLiteral(literal) && (literalEndIndex == line.Length || Char.ToUpper(line[literalEndIndex]) != 'C'))
					line = line.Insert(literalEndIndex, "c");
			}
		}

		if (startPos > 1)
		{
			// "x" == c: the literal ends just before the operator in front of the usage.
			string before = line.Substring(0, startPos).TrimEnd();
			if (Extensions.EndsWithOrdinal(before, "==") || Extensions.EndsWithOrdinal(before, "!="))
			{
				string left = before.Substring(0, before.Length - 2).TrimEnd();
				if (left.Length > 2 && left[left.Length - 1] == '"')
				{
					// A one-character literal is three characters long, or four for a doubled
					// quote or an escaped backslash; it must not be the tail of a longer string.
					for (int length = 3; length <= 4 && length <= left.Length; length++)
					{
						int quoteIndex = left.Length - length;
						if ((quoteIndex == 0 || left[quoteIndex - 1] != '"') && StringFunctions.IsCharStringLiteral(left.Substring(quoteIndex)))
						{
							line = line.Insert(left.Length, "c");
							startPos += 1;
							endPos += 1;
							break;
						}
					}
				}
			}
		}
	}
}
