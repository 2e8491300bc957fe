/*
 * Classifies a target type string once, in the constructor, into at most one category flag, then
 * Convert rewrites an expression string (union) to fit that type, mostly by dispatching to the
 * matching NumericVBPass routine. The constructor may replace the caller's type with a translated
 * date literal and clear the expression, and both changes flow back through ref. Convert tests
 * array brackets before any scalar flag, so a bracketed target never reaches the scalar
 * conversions, and changed reports whether union was rewritten.
 */
using System;

internal class Numeric_Type_Conversions
{
	internal string csType;
	internal string expression;
	internal string PostExpressionBrackets;
	internal CodeAnalysis.Translations.Constructs constructType;

	/// <summary>
	/// The constructor sets at most one of these category flags; Convert tests them in a fixed
	/// order, so the first match decides the conversion.
	/// </summary>
	internal bool IsEnumeration = false;
	internal bool NonPrimitiveNumeric = false;

	internal bool PrimitiveDouble = false;
	internal bool PrimitiveFloat = false;
	internal bool PrimitiveChar = false;
	internal bool PrimitiveString = false;
	internal bool PrimitiveBoolean = false;
	internal bool PrimitiveDecimal = false;
	internal bool PrimitiveObject = false;
	internal bool TypeFromExpression = false;
	internal bool VBDate = false;
	internal bool PrimitiveIntPtr = false;
	internal bool PrimitiveUIntPtr = false;
	internal bool Delegate = false;

	internal Numeric_Type_Conversions(ref string type, ref string expression, string PostExpressionBrackets)
	{
		// The construct is looked up from the type as passed in, before the date-literal
		// translation below, so a replaced type keeps this classification.
		this.constructType = CodeAnalysis.Translations.GetType(type);

		if (expression.Length > 0 && CodeAnalysis.Translations.TypeIsDateLiteral(type))
		{
			// Set whenever a date-literal type comes with an expression, even if the translation
			// below gives no known construct; the scalar conversions in Convert receive it.
			TypeFromExpression = true;

			string TranslatedExpression = CodeAnalysis.DateTimeVB.TranslateDateTimeLiteral(expression);
			// Only a translation that names a known construct replaces the type, and the
			// expression is then cleared because the translated text now stands as the type.
			if (CodeAnalysis.Translations.GetType(TranslatedExpression) != 0)
			{
				type = TranslatedExpression;
				expression = "";
			}
		}

		this.csType = type;
		this.expression = expression;
		this.PostExpressionBrackets = PostExpressionBrackets;

		// An enum construct sets only IsEnumeration, so its primitive switch case is never
		// reached.
		if (this.constructType != 0 && CodeAnalysis.Translations.ConstructIsEnum(this.constructType))
		{
			IsEnumeration = true;
		}
		else
		{
			switch (this.constructType)
			{
				case CodeAnalysis.Translations.Constructs.Float : // or single
					PrimitiveFloat = true;
					break;
				case CodeAnalysis.Translations.Constructs.Double :
					PrimitiveDouble = true;
					break;
				case CodeAnalysis.Translations.Constructs.Char : // or wchar_t
					PrimitiveChar = true;
					break;
				case CodeAnalysis.Translations.Constructs.String :
					PrimitiveString = true;
					break;
				case CodeAnalysis.Translations.Constructs.Object :
					PrimitiveObject = true;
					break;
				case CodeAnalysis.Translations.Constructs.Boolean :
					PrimitiveBoolean = true;
					break;
				case CodeAnalysis.Translations.Constructs.Date :
					VBDate = true;
					break;
				case CodeAnalysis.Translations.Constructs.Decimal :
					PrimitiveDecimal = true;
					break;
				case CodeAnalysis.Translations.Constructs.IntPtr :
					PrimitiveIntPtr = true;
					break;
				case CodeAnalysis.Translations.Constructs.UIntPtr :
					PrimitiveUIntPtr = true;
					break;
				default:
					// Unlike the cases above, this test uses the type string, which may already be
					// the translated date literal.
					if (CodeAnalysis.NumericTypes.TypeIsNonPrimitiveNumericType(type))
					{
						NonPrimitiveNumeric = true;
					}
					else if (type == "System.Delegate")
					{
						Delegate = true;
					}
					break;
			}
		}
	}

	internal void Convert(ref string union, string boundType, bool boundTypeNumeric, out bool changed)
	{
		changed = false;

		if (Delegate)
		{
			CodeAnalysis.NumericVBPass.NumericTypeCast(ref union, out changed);
		}
		else if (PostExpressionBrackets.Length > 0)
		{
			// An empty initializer for a one-dimension array target becomes a zero-length array:
			// csType int with an empty expression gives new int[0].
			if (union == "{}" && PostExpressionBrackets == "[]")
			{
				union = "new " + csType + this.expression + "[0]";
				changed = true;
			}
			else if (IsEnumeration && csType != "int" && CodeAnalysis.RemainingVBFixer.Contains(union, "new[]"))
			{
				// The type goes in front of the first '[', so new[] {A, B} with csType Color
				// becomes new Color[] {A, B}.
				int newIndex = CodeAnalysis.RemainingVBFixer.IndexOf(union, '[');
				union = union.Insert(newIndex, " " + csType);
				changed = true;
			}
			else if (PrimitiveChar && PostExpressionBrackets == "[]" && CodeAnalysis.Translations.TypeIsStringLiteral(union))
			{
				// A quoted single character is exactly three characters long, e.g. "a" becomes
				// new char[] {'a'}; any other string becomes a char array through ToCharArray.
				if (CodeAnalysis.Variables.IsQuotedChar(union) && union.Length == 3)
				{
					union = "new char[] {'" + union[1] + "'}";
				}
				else
				{
					union += ".ToCharArray()";
				}
				changed = true;
			}
		}
		else if (PrimitiveDouble)
		{
			CodeAnalysis.NumericVBPass.FromDoubleToDouble(ref union, TypeFromExpression, out changed);
		}
		else if (PrimitiveFloat)
		{
			CodeAnalysis.NumericVBPass.FromSingleToFloat(ref union, TypeFromExpression, out changed);
		}
		else if (PrimitiveString)
		{
			CodeAnalysis.NumericVBPass.FromStringToString(ref union, false, false, out changed);
		}
		else if (PrimitiveChar)
		{
			CodeAnalysis.NumericVBPass.FromCharToChar(ref union, TypeFromExpression, out changed);
		}
		else if (IsEnumeration)
		{
			CodeAnalysis.NumericVBPass.FromEnumerationToEnumeration(ref union, csType, false, false, TypeFromExpression, out changed);
		}
		else if (NonPrimitiveNumeric)
		{
			CodeAnalysis.NumericVBPass.FromNumericTypeToNumericType(ref union, csType, TypeFromExpression, out changed);
		}
		else if (VBDate)
		{
			CodeAnalysis.NumericVBPass.FromDateToDate(ref union, out changed);
		}
		else if (PrimitiveDecimal)
		{
			CodeAnalysis.NumericVBPass.FromDecimalToDecimal(ref union, TypeFromExpression, out changed);
		}
		else if (PrimitiveIntPtr)
		{
			CodeAnalysis.NumericVBPass.FromIntPtrToIntPtr(ref union, TypeFromExpression, out changed);
		}
		else if (PrimitiveUIntPtr)
		{
			CodeAnalysis.NumericVBPass.FromUIntPtrToUIntPtr(ref union, TypeFromExpression, out changed);
		}
		else if (PrimitiveBoolean)
		{
			CodeAnalysis.NumericVBPass.FromBooleanToBoolean(ref union, out changed);
		}
		else if (Converter.PerformingImprovingPass)
		{
			return;
		}
		else if (!PrimitiveObject)
		{
			string ExpressionType, ExpressionBrackets, Remainder;
			// Only the parsed type and remainder are used; the brackets output is ignored here.
			CodeAnalysis.Translations.BreakDownType(union, true, out ExpressionType, out ExpressionBrackets, out Remainder);
			// An expression typed as Object with nothing after the type is cast to the target, for
			// example union x with csType Foo becomes (Foo)x.
			if (CodeAnalysis.Translations.GetType(ExpressionType) == CodeAnalysis.Translations.Constructs.Object && Remainder.Length == 0)
			{
				if (CodeAnalysis.Operators.ExpressionNeedsParentheses(union))
				{
					// Parentheses keep the cast over the whole expression: a + b becomes (Foo)(a +
					// b), not (Foo)a + b.
					union = "(" + csType + ")(" + union + ")";
				}
				else
				{
					union = "(" + csType + ")" + union;
				}
				changed = true;
			}
		}
	}
}
