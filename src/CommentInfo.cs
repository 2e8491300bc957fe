/// <summary>
/// Holds one catalog comment's message text, its message type, and whether the current original
/// line should be echoed after it. GetDisplayOptionKey builds the option name that switches that
/// comment type on or off.
/// </summary>
internal class CommentInfo
{
	internal string Message;
	internal MessageTypes MessageType;
	internal bool IncludeOriginalLineNumber;

	internal CommentInfo(string strMessage, MessageTypes messageType, bool blnIncludeOriginalLineNumber)
	{
		Message = strMessage;
		MessageType = messageType;
		IncludeOriginalLineNumber = blnIncludeOriginalLineNumber;
	}

	internal static string GetDisplayOptionKey(VBtoC_Comment_Types commentType)
	{
		return commentType.ToString() + "-display message";
	}
}
