/// <summary>
/// The tag that marks commented code in an HTML conditional comment for conversion with the
/// snippet (SnippetConverter), kept in the settings file; empty (the default) turns it off.
/// </summary>
internal static class HtmlConverter
{
	private const string ConditionalCommentToggleKey = "Conditional comment toggle";

	internal static string ConditionalCommentToggle
	{
		get { return TorbeLio.GetOptionValue(ConditionalCommentToggleKey, ""); }
	}
}
