using Xunit;

public class HelperTests
{
	[Fact]
	public void IdentifiersAreTakenWholeFromEitherEndOfTheText()
	{
		Assert.Equal("a.b.c", IdentifierHelper.GetTrailingQualifiedIdentifier("y = a.b.c "));
		Assert.Equal("c", IdentifierHelper.GetTrailingIdentifier("y = a.b.c"));
		Assert.Equal("a.b.c", IdentifierHelper.GetLeadingQualifiedIdentifier(" a.b.c(1)"));
		Assert.Equal("abc", IdentifierHelper.GetLeadingIdentifier("abc(1)"));
		Assert.Equal("", IdentifierHelper.GetLeadingIdentifier("(abc)"));
	}

	[Fact]
	public void IdentifierValidityFollowsTheLanguageRules()
	{
		Assert.True(IdentifierHelper.IsValidIdentifier("_name1"));
		Assert.True(IdentifierHelper.IsValidIdentifier("a.@class"));
		Assert.False(IdentifierHelper.IsValidIdentifier("a@b"));
		Assert.False(IdentifierHelper.IsValidIdentifier("1a"));
		Assert.False(IdentifierHelper.IsValidIdentifier("a(b)"));
		Assert.False(IdentifierHelper.IsValidIdentifier(""));
	}

	[Fact]
	public void CharSearchesStayInsideTheText()
	{
		Assert.Equal(-1, "ab".IndexOfChar('a', 2));
		Assert.Equal(1, "a(b".IndexOfChar('(', 1));
		Assert.Equal(1, "a)b)".LastIndexOfChar(')', 2));
		Assert.Equal(3, "a)b)".LastIndexOfChar(')', 4));
		Assert.Equal(-1, "".LastIndexOfChar(')'));
	}

	// Hex literals: the digit count runs to the end of the text, and a literal's type follows its
	// suffix (written right after the digits) or its digits without separators.
	[Fact]
	public void HexLiteralsAreCountedAndTypedWhole()
	{
		bool isExplicitlyTyped;
		Assert.Equal(2, NumberUtilities.GetHexDigitCount("0x1F", 1));
		Assert.Equal(PrimitiveType.Long, NumberUtilities.GetHexLiteralType("0xFFFFFFFFFFL", CodeLanguage.CSharpCode, out isExplicitlyTyped));
		Assert.True(isExplicitlyTyped);
		Assert.Equal(PrimitiveType.UnsignedInt, NumberUtilities.GetHexLiteralType("0xFFFFFFFFU", CodeLanguage.CPlusCode, out isExplicitlyTyped));
		Assert.Equal(PrimitiveType.Long, NumberUtilities.GetHexLiteralType("&HFFFFFFFFFF&", CodeLanguage.VBCode, out isExplicitlyTyped));
		Assert.Equal(PrimitiveType.UnsignedInt, NumberUtilities.GetHexLiteralType("0xFFFF_FFFF", CodeLanguage.VBCode, out isExplicitlyTyped));
		Assert.True(NumberUtilities.IsCHexLiteral("0xFFL"));
	}

	// A C-style octal literal is a leading 0 and octal digits, of any length and with any suffix.
	[Fact]
	public void COctalLiteralsMayBeLong()
	{
		Assert.True(NumberUtilities.IsCOctalLiteral("0777"));
		Assert.True(NumberUtilities.IsCOctalLiteral("017L"));
		Assert.False(NumberUtilities.IsCOctalLiteral("0789"));
	}

	// A literal's suffix is rewritten wherever the literal stands, also at the start of the text,
	// but not in a name.
	[Fact]
	public void ALiteralSuffixAtTheStartIsRewritten()
	{
		string text = "12S + 1.5D";
		NumberUtilities.ReplaceLiteralSuffix(ref text, "S", "");
		NumberUtilities.ReplaceLiteralSuffix(ref text, "D", "M");
		Assert.Equal("12 + 1.5M", text);
		text = "ab12S = 1S";
		NumberUtilities.ReplaceLiteralSuffix(ref text, "S", "");
		Assert.Equal("ab12S = 1", text);
	}
}
