/*
 * Rewrites the result operands of a conditional expression held as text, in place, by passing each
 * operand to converter.TryCoerce with the given context. It first tries
 * GlobalMembers.GetTernaryParts and otherwise handles calls that start with If(, IIf( or the fully
 * qualified IIf(. Assignment operands are skipped. It returns true only when at least one operand
 * was coerced.
 */
using System;

internal static class _g941
{
	internal static bool _g942(ConversionTarget converter, ref string statement, string context)
	{
		string secondValue;
		string firstValue;
		int firstPos; int secondPos;
		if (GlobalMembers.GetTernaryParts(statement, out firstPos, out firstValue, out secondPos, out secondValue))
		{
			bool secondConverted = false;
			// The length is taken before TryCoerce because the call rewrites secondValue, and
			// ReplaceAt must remove the original span.
			int secondLength;
			if (!GlobalMembers.IsAssignment(secondValue))
			{
				secondLength = (secondValue).Length;
				// The second operand is spliced in before the first is handled, so its replacement
				// does not shift firstPos if firstPos comes earlier in the statement.
				if (converter.TryCoerce(ref secondValue, context, false))
				{
					secondConverted = true;
					StringFunctions.ReplaceAt(ref statement, secondPos, secondLength, secondValue);
				}
			}
			bool firstConverted = false;
			if (!GlobalMembers.IsAssignment(firstValue))
			{
				int firstLength = (firstValue).Length;
				if (converter.TryCoerce(ref firstValue, context, false))
				{
					firstConverted = true;
					StringFunctions.ReplaceAt(ref statement, firstPos, firstLength, firstValue);
				}
			}
			if (firstConverted || secondConverted)
			{
				return true;
			}
		}
		else if (Extensions.StartsWithOrdinal(statement, "If(") || Extensions.StartsWithOrdinal(statement, "IIf(") || Extensions.StartsWithOrdinal(statement, "Microsoft.VisualBasic.Interaction.IIf("))
		{
			// The statement starts with one of the prefixes, so the first '(' opens the call's own
			// argument list.
			int openParenPos = statement.IndexOf('(');
			int closeParenPos = BracketHelper.FindMatchingClose(statement, openParenPos, BracketType.Round);

			if (closeParenPos > -1)
			{
				string inner = BracketHelper.GetBracketContents(statement, openParenPos, closeParenPos).Trim();

				if (inner.Length > 0)
				{
					// Two arguments are taken as If(value, fallback). Three are taken as
					// condition, true part and false part. Any other count returns false.
					string[] arguments = StringFunctions.SplitOutsideBrackets(inner, ',', false);

					if (arguments.Length == 2)
					{
						firstValue = arguments[0].Trim();
						secondValue = arguments[1].Trim();

						bool success = false;

						if (!GlobalMembers.IsAssignment(firstValue) && converter.TryCoerce(ref firstValue, context, false))
						{
							success = true;
						}
						bool success2 = false;
						if (!GlobalMembers.IsAssignment(secondValue) && converter.TryCoerce(ref secondValue, context, false))
						{
							success2 = true;
						}

						if (success || success2)
						{
							// The whole text between the parentheses is rebuilt with ", "
							// separators. For "IIf(c,x,y)", open is 3 and close is 9, so the 5
							// characters "c,x,y" are replaced.
							StringFunctions.ReplaceAt(ref statement, openParenPos + 1, closeParenPos - openParenPos - 1, firstValue + ", " + secondValue);
							return true;
						}
					}
					else if (arguments.Length == 3)
					{
						string conditionValue = arguments[0].Trim();
						firstValue = arguments[1].Trim();
						secondValue = arguments[2].Trim();

						bool success = false;

						if (!GlobalMembers.IsAssignment(firstValue) && converter.TryCoerce(ref firstValue, context, false))
						{
							success = true;
						}
						bool success2 = false;
						if (!GlobalMembers.IsAssignment(secondValue) && converter.TryCoerce(ref secondValue, context, false))
						{
							success2 = true;
						}

						if (success || success2)
						{
							StringFunctions.ReplaceAt(ref statement, openParenPos + 1, closeParenPos - openParenPos - 1, conditionValue + ", " + firstValue + ", " + secondValue);
							return true;
						}
					}
				}
			}
		}

		// Also reached when no matching close paren is found, the call has no arguments, or
		// nothing was coerced.
		return false;
	}
}
