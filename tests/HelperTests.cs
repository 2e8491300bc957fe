using Xunit;

public class HelperTests
{
	[Fact]
	public void IdentifiersAreTakenWholeFromEitherEndOfTheText()
	{
		// The trailing space is dropped and the dotted name is kept whole.
		Assert.Equal("a.b.c", IdentifierHelper.GetTrailingQualifiedIdentifier("y = a.b.c "));
		// Without qualification, only the part after the last dot is taken.
		Assert.Equal("c", IdentifierHelper.GetTrailingIdentifier("y = a.b.c"));
		Assert.Equal("a.b.c", IdentifierHelper.GetLeadingQualifiedIdentifier(" a.b.c(1)"));
		Assert.Equal("abc", IdentifierHelper.GetLeadingIdentifier("abc(1)"));
		// Text that does not start with an identifier character gives an empty string.
		Assert.Equal("", IdentifierHelper.GetLeadingIdentifier("(abc)"));
	}

	[Fact]
	public void IdentifierValidityFollowsTheLanguageRules()
	{
		Assert.True(IdentifierHelper.IsValidIdentifier("_name1"));
		// A leading @ is allowed on each dotted part, but never within a name.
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
		// The backward search includes its start index, and a start equal to the length is
		// accepted.
		Assert.Equal(3, "a)b)".LastIndexOfChar(')', 4));
		Assert.Equal(-1, "".LastIndexOfChar(')'));
	}
}
