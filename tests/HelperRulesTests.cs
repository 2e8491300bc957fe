// Rules of the text helpers the engine rests on (StringFunctions, BracketHelper, CSharpMethods' scans),
// each on a short input.
using Xunit;

public class HelperRulesTests
{
	[Fact]
	public void ReplaceTakesWholeWordsOutsideStringsAndIgnoresCaseUnlessAsked()
	{
		string s = "Dim x = Dimension : dim y";
		StringFunctions.ReplaceWord(ref s, "Dim", "var");
		Assert.Equal("var x = Dimension : var y", s);
		s = "Dim a : Dim b";
		StringFunctions.ReplaceWord(ref s, "Dim", "var", false);
		Assert.Equal("var a : Dim b", s);
		s = "x = \"Dim\" & Dim";
		StringFunctions.ReplaceWord(ref s, "dim", "Y", true);
		Assert.Equal("x = \"Dim\" & Y", s);
		s = "Dim dim";
		StringFunctions.ReplaceWord(ref s, "dim", "X", true, false, true);
		Assert.Equal("Dim X", s);
		s = "Me.Show : Show";
		StringFunctions.ReplaceUnqualifiedWord(ref s, "Show", "Display", true);
		Assert.Equal("Me.Show : Display", s);
	}

	[Fact]
	public void SearchesFindWholeWordsOutsideStrings()
	{
		Assert.Equal(12, StringFunctions.IndexOfInCode("Print \"Int\" Int", "int", 0));
		Assert.Equal(4, StringFunctions.IndexOfWordChecked("INT Int", "Int", 0, true));
		Assert.Equal(6, StringFunctions.IndexOfUnqualifiedWord("a.Sub Sub", "Sub", 0));
		Assert.Equal(5, StringFunctions.LastIndexOfInCode("a ab a", "a", 5));
		Assert.False(StringFunctions.StartsWithWord("Dimension", "Dim"));
		Assert.True(StringFunctions.EndsWithWord("End Sub", "sub"));
		Assert.True(StringFunctions.StartsWith("Dimension", "dim"));
	}

	[Fact]
	public void CommentSearchFindsACommentOnALineOfItsOwn()
	{
		int found;
		var lines = new System.Collections.Generic.List<string> { "Sub S()", "X()", "// the note", "End Sub" };
		Assert.True(CSharpMethods.FindInScope(lines, "note", DimConversionTypes.Local, 1, out found));
		Assert.Equal(2, found);
	}

	[Fact]
	public void BracketsMatchAcrossNestingAndSkipQuotedBrackets()
	{
		Assert.Equal(14, BracketHelper.FindMatchingClose("f(a(b), \")\", c)", 1, BracketType.Round));
		Assert.Equal(1, BracketHelper.FindMatchingOpen("f(a(b))", 6, BracketType.Round));
		Assert.Equal("1, y[2]", BracketHelper.GetBracketContents("x[1, y[2]]", 1, BracketType.Square));
		Assert.False(BracketHelper.IsInsideBrackets("f(a) b", 5, BracketType.Round));
		Assert.Equal(21, BracketHelper.FindGenericClose("List<Dictionary<K, V>> x", 4));
		Assert.Equal(new[] { "a(1,2)", "\"x,y\"", "b" }, StringFunctions.SplitOutsideBrackets("a(1,2),\"x,y\",b", ',', false));
		Assert.Equal(2, StringFunctions.CountOccurrences("a, b, \"c,\"", ",", false));
	}

	// A string or character literal left open ends the bracket scan (no closer after it, no
	// bracket in it counted) instead of restarting the scan at 0 for ever.
	[Fact]
	public void AnUnclosedLiteralEndsTheBracketScan()
	{
		var scans = System.Threading.Tasks.Task.Run(() => new[]
		{
			BracketHelper.FindClosingParenthesis("g(x) + f(a, \"b)", 8),
			BracketHelper.FindClosingParenthesis("f(a ' b)", 1),
			BracketHelper.GetNestingDepth("f(a, \"b [c", 10),
			BracketHelper.GetParenthesisDepth("f(a, \"b (c", 10),
			BracketHelper.GetParenthesisDepth("f(a ' b (c", 10),
		});
		Assert.True(scans.Wait(5000));
		Assert.Equal(new[] { -1, -1, 1, 1, 1 }, scans.Result);
	}

	// Bracket searches: an opener at index 0 can enclose, the chain-open search gives a curly
	// opener, and a text with no unmatched closer gives -1.
	[Fact]
	public void BracketSearchesReachIndexZeroAndReportNoMatch()
	{
		Assert.Equal(0, BracketHelper.FindEnclosingOpenBracket("(a, b)", 3, BracketType.Round));
		Assert.Equal(1, BracketHelper.FindMatchingOpenOfChain("x{a}", 3, BracketType.Curly));
		Assert.Equal(-1, BracketHelper.FindUnmatchedClose("(a)", 1));
		Assert.Equal(5, BracketHelper.FindUnmatchedClose("(a) b)", 1));
	}
}
