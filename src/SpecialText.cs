/// <summary>
/// The special sample texts that SnippetConverter compares the snippet with. Their texts are not
/// in the repository, so each is empty: an empty snippet is refused before the comparison, and the
/// sample path never matches.
/// </summary>
internal static class SpecialText
{
	internal static string SampleInput()
	{
		return "";
	}

	internal static string AlternateSampleInput()
	{
		return "";
	}

	internal static string SampleOutput()
	{
		return "";
	}
}
