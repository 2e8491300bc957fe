/*
 * Checks the ordinal and ignore-case search extensions on short texts, including case sensitivity
 * and start indexes at the text's end.
 */
using Xunit;

public class ExtensionsTests
{
	[Fact]
	public void OrdinalSearchesRespectCaseAndBounds()
	{
		Assert.Equal(-1, "Dim x".IndexOfOrdinal("dim"));
		Assert.Equal(0, "Dim x".IndexOfIgnoreCase("dim"));
		// A start index equal to the length finds nothing and gives -1.
		Assert.Equal(-1, "ab".IndexOfOrdinal("b", 2));
		Assert.Equal(-1, "ab".LastIndexOfOrdinal("ab", 0));
		Assert.True("End Sub".EndsWithOrdinal("Sub"));
		Assert.False("End Sub".StartsWithOrdinal("end"));
	}
}
