/*
 * Collects the converter's note, warning and to-do comments and writes them into converted C#
 * output. A comment goes either straight into a StringBuilder, a string or an output list, or into
 * a shared pending list that a later InsertPreviousComments call writes out as "//" lines. Each
 * insert path first checks the global no-comments option and the one-warning-per-line switch. It
 * then puts a header chosen by message type in front of the message and increments that type's
 * counter. Catalog entries may hold a "..." placeholder filled by a custom part, and may ask for
 * the current original line to be echoed after it. Callers set OriginalLineMessage before
 * inserting and clear pending state with ResetBetweenRuns.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Text;
using System.IO;

/*
This class contains methods for inserting comments into the C# code.
*/
internal static class VBtoC_Item_Comments
{
	#region Constants

	/// <summary>
	/// Prefix of the echoed source line, written as "//ORIGINAL LINE: " followed by the cleaned
	/// text.
	/// </summary>
	internal const string ORIGINAL_LINE_NUMBER = "ORIGINAL LINE: ";

	#endregion

	#region Member Variables

	/// <summary>
	/// Message headers taken from CommentHeaders in the static constructor;
	/// GetFormattedCommentMessage puts one of these in front of every message, and CommentInserted
	/// matches them.
	/// </summary>
	internal static string NOTE;
	internal static string WARNING;
	internal static string TODO;

	/// <summary>
	/// Running totals per message type, incremented by CountNumberOfIndividualComments and set to
	/// zero only by Reset, not by ResetBetweenRuns.
	/// </summary>
	private static int intPreviouslyInsertedNotes = 0, intPreviouslyInsertedWarnings = 0, intPreviouslyInsertedTodoTasks = 0;

	/// <summary>
	/// While true, every insert method returns without writing anything, so the flag silences all
	/// comments until it is set false again.
	/// </summary>
	private static bool blnOnlyOneWarningAllowedPerLine = false;
	/// <summary>
	/// Makes sure the queued original-line echo is added at most once until ResetBetweenRuns clears
	/// it.
	/// </summary>
	private static bool blnOriginalLineInserted = false;

	private static string strCurrentVBline;
	/// <summary>
	/// Pending comment texts without the leading "//"; duplicates are skipped when added, and the
	/// InsertPreviousComments methods write them in insertion order without clearing the list.
	/// </summary>
	private static List<string> CommentsToBeAddedToList = new List<string>();

	private static Dictionary<VBtoC_Comment_Types, CommentInfo> dicAllComments = new Dictionary<VBtoC_Comment_Types, CommentInfo>();

	/// <summary>
	/// Variants built from the upper-cased product name, e.g. a product name "Abc" gives "ABC NOTE:
	/// ".
	/// </summary>
	internal static readonly string PRODUCT_NOTE;
	internal static readonly string PRODUCT_WARNING;
	internal static readonly string PRODUCT_TODO;

	internal static Dictionary<VBtoC_Comment_Types, CommentInfo> AllComments
	{
		get {return dicAllComments;}
	}

	#endregion

	#region Static Constructor

	static VBtoC_Item_Comments()
	{
		string strProductName = App.ProductName.ToUpper();

		PRODUCT_NOTE = strProductName + " NOTE: ";
		NOTE = CommentHeaders.Note;
		PRODUCT_WARNING = strProductName + " WARNING: ";
		WARNING = CommentHeaders.Warning;
		PRODUCT_TODO = strProductName + " TODO TASK: ";
		TODO = CommentHeaders.ToDo;

		#region Add Comments To AllComments Dictionary

		// Fills the lookup that IsCommentDisplayed and the VBtoC_Comment_Types overloads depend
		// on; a type missing here is treated as not displayed.
		CommentCatalog.AddAllComments(dicAllComments);

		#endregion
	}

	#endregion

	#region Add *** Comment To File Methods

	/// <summary>
	/// Returns true only when strLine, once leading whitespace is trimmed, starts with "//" plus a
	/// note, warning or to-do header, and the list entry after indexOfPreviousLine exists and is
	/// not itself a "//" line. If indexOfPreviousLine is the last index, the result is false.
	/// </summary>
	internal static bool CommentInserted(string strLine, List<string> lstFileInput, int indexOfPreviousLine)
	{
		if(indexOfPreviousLine + 1 < lstFileInput.Count && !TextFunctions.StartsWith(lstFileInput[indexOfPreviousLine + 1].TrimStart(), "//"))
		{
			if(TextFunctions.StartsWith(strLine.TrimStart(), "//" + NOTE) || TextFunctions.StartsWith(strLine.TrimStart(), "//" + WARNING) || TextFunctions.StartsWith(strLine.TrimStart(), "//" + TODO))
				return true;
		}

		return false;
	}

	internal static int NumOfNoteComments
	{
		get {return intPreviouslyInsertedNotes;}
	}
	internal static int NumOfWarningComments
	{
		get {return intPreviouslyInsertedWarnings;}
	}
	internal static int NumOfTodoTaskComments
	{
		get {return intPreviouslyInsertedTodoTasks;}
	}

	internal static bool OnlyOneWarningAllowedPerLine
	{
		set {blnOnlyOneWarningAllowedPerLine = value;}
	}

	/// <summary>
	/// Sets the three per-type counters to zero, leaving pending comments untouched.
	/// </summary>
	internal static void Reset()
	{
		intPreviouslyInsertedNotes = 0;
		intPreviouslyInsertedWarnings = 0;
		intPreviouslyInsertedTodoTasks = 0;
	}

	/// <summary>
	/// Lets the next InsertCommentIfOriginalLineWasModified echo the original line again, and drops
	/// every queued comment.
	/// </summary>
	internal static void ResetBetweenRuns()
	{
		blnOriginalLineInserted = false;
		CommentsToBeAddedToList.Clear();
	}

	internal static void InsertPreviousCommentsIntoString(StringBuilder OutputBuilder)
	{
		if(ConversionOptions.NoComments)
			return;

		for(int intCounter = 0; intCounter < CommentsToBeAddedToList.Count; intCounter++)
		{
			// Writes a newline only between entries, so an empty builder gets no leading blank
			// line.
			if(OutputBuilder.Length > 0)
				OutputBuilder.Append(Environment.NewLine);
			OutputBuilder.Append("//" + CommentsToBeAddedToList[intCounter]);
		}
	}

	internal static void InsertPreviousCommentsIntoString(StringBuilder OutputBuilder, string strLeadingWhiteSpace)
	{
		if(ConversionOptions.NoComments)
			return;

		for(int intCounter = 0; intCounter < CommentsToBeAddedToList.Count; intCounter++)
		{
			if(OutputBuilder.Length > 0)
				OutputBuilder.Append(Environment.NewLine);
			OutputBuilder.Append(strLeadingWhiteSpace + "//" + CommentsToBeAddedToList[intCounter]);
		}
	}

	internal static void InsertPreviousCommentsIntoList(List<string> lstFileOutput)
	{
		if(ConversionOptions.NoComments)
			return;

		for(int intCounter = 0; intCounter < CommentsToBeAddedToList.Count; intCounter++)
			lstFileOutput.Add("//" + CommentsToBeAddedToList[intCounter]);
	}

	/// <summary>
	/// Inserts the pending comments starting at intIndex, moving the index forward after each
	/// insert so they keep their order. With two pending comments and intIndex 5 they land at 5 and
	/// 6, and intIndexMovedForward comes back as 2 so the caller can move its own position past
	/// them.
	/// </summary>
	internal static void InsertPreviousCommentsIntoList(List<string> lstFileOutput, int intIndex, out int intIndexMovedForward)
	{
		if(ConversionOptions.NoComments)
		{
			intIndexMovedForward = 0;
			return;
		}

		intIndexMovedForward = 0;

		for(int intCounter = 0; intCounter < CommentsToBeAddedToList.Count; intCounter++)
		{
			intIndexMovedForward = intIndexMovedForward + 1;
			lstFileOutput.Insert(intIndex, "//" + CommentsToBeAddedToList[intCounter]);
			intIndex = intIndex + 1;
		}
	}

	internal static void InsertPreviousCommentsIntoList(List<string> lstFileOutput, int intIndex)
	{
		if(ConversionOptions.NoComments)
			return;

		for(int intCounter = 0; intCounter < CommentsToBeAddedToList.Count; intCounter++)
		{
			// Incrementing intIndex keeps the order; inserting every entry at the same index would
			// reverse it.
			lstFileOutput.Insert(intIndex, "//" + CommentsToBeAddedToList[intCounter]);
			intIndex = intIndex + 1;
		}
	}

	/// <summary>
	/// Reads the option named by GetDisplayOptionKey, e.g. "Note1-display message" for a type named
	/// Note1. An unset option defaults to "True", so catalog comments are shown unless switched
	/// off, and types not in the catalog are never shown.
	/// </summary>
	internal static bool IsCommentDisplayed(VBtoC_Comment_Types commentType)
	{
		if(dicAllComments.ContainsKey(commentType))
			return Convert.ToBoolean(TorbeLio.GetOptionValue(CommentInfo.GetDisplayOptionKey(commentType), true.ToString()));

		return false;
	}

	/// <summary>
	/// Rebuilds the header-prefixed text and removes only an exact match. A queued copy whose "..."
	/// was replaced by a custom part differs from that text and stays in the list.
	/// </summary>
	internal static void RemoveComment(VBtoC_Comment_Types commentType)
	{
		string strInputLine = GetFormattedCommentMessage(dicAllComments[commentType].Message, dicAllComments[commentType].MessageType);
		if(CommentsToBeAddedToList.Contains(strInputLine))
			CommentsToBeAddedToList.Remove(strInputLine);
	}

	internal static void InsertCommentForVBforConversionError_TopOnly_IDEprocessed_NoError(VBtoC_Comment_Types commentType)
	{
		InsertCommentForVBforConversionError_TopOnly_IDEprocessed_NoError(commentType, "");
	}
	/// <summary>
	/// Queues a catalog comment into the pending list. A message containing "..." is queued only
	/// when a custom part is given, which replaces every "..."; a message without it is queued only
	/// when no custom part is given. For example, a message "Cannot convert ..." with custom part
	/// "Foo" becomes "Cannot convert Foo".
	/// </summary>
	internal static void InsertCommentForVBforConversionError_TopOnly_IDEprocessed_NoError(VBtoC_Comment_Types commentType, string strCustomMessagePart)
	{
		if(ConversionOptions.NoComments)
			return;
		if(blnOnlyOneWarningAllowedPerLine)
			return;
		if(IsCommentDisplayed(commentType) == false)
			return;

		// The counter is incremented before the placeholder checks below, so it also counts calls
		// that end up queuing nothing.
		CountNumberOfIndividualComments(dicAllComments[commentType].MessageType);

		string strInputLine = GetFormattedCommentMessage(dicAllComments[commentType].Message, dicAllComments[commentType].MessageType);

		if(strCustomMessagePart.Length == 0 && strInputLine.Contains("..."))
			return;
		if(strCustomMessagePart.Length > 0 && strInputLine.Contains("...") == false)
			return;

		if(strCustomMessagePart.Length > 0)
			strInputLine = strInputLine.Replace("...", strCustomMessagePart);

		//only insert comment if the same message hasn't already been inserted for this line
		if(CommentsToBeAddedToList.Contains(strInputLine) == false)
			CommentsToBeAddedToList.Add(strInputLine);

		// Adds the original line after the message when the catalog entry asks for it; the
		// once-only flag inside keeps repeated calls from queuing it twice.
		if(dicAllComments[commentType].IncludeOriginalLineNumber)
			InsertCommentIfOriginalLineWasModified();
	}
	internal static void InsertCommentForVBforConversionError_TopOnly_IDEprocessed_NoError(MessageTypes messageType, string strVBcommentKey)
	{
		InsertCommentForVBforConversionError_TopOnly_IDEprocessed_NoError(messageType, strVBcommentKey, "");
	}
	/// <summary>
	/// Takes the message text itself instead of a catalog key, so there is no display-option check
	/// and no original-line echo.
	/// </summary>
	internal static void InsertCommentForVBforConversionError_TopOnly_IDEprocessed_NoError(MessageTypes messageType, string strVBcommentKey, string strCustomMessagePart)
	{
		if(ConversionOptions.NoComments)
			return;
		if(blnOnlyOneWarningAllowedPerLine)
			return;

		CountNumberOfIndividualComments(messageType);

		string strInputLine = GetFormattedCommentMessage(strVBcommentKey, messageType);

		if(strCustomMessagePart.Length == 0 && strInputLine.Contains("..."))
			return;
		if(strCustomMessagePart.Length > 0 && strInputLine.Contains("...") == false)
			return;

		if(strCustomMessagePart.Length > 0)
			strInputLine = strInputLine.Replace("...", strCustomMessagePart);

		//only insert comment if the same message hasn't already been inserted for this line
		if(CommentsToBeAddedToList.Contains(strInputLine) == false)
			CommentsToBeAddedToList.Add(strInputLine);
	}

	internal static void InsertCommentForVBforConversionError_StringBuilderWithNewlines(StringBuilder OutputBuilder, VBtoC_Comment_Types vbErrorMessageKey)
	{
		InsertCommentForVBforConversionError_StringBuilderWithNewlines(OutputBuilder, vbErrorMessageKey, "");
	}
	/// <summary>
	/// Follows the same placeholder rules as the queued version but writes straight into the
	/// builder on its own line. When the entry asks for it, the original line is appended on the
	/// next line each time, with no once-only flag.
	/// </summary>
	internal static void InsertCommentForVBforConversionError_StringBuilderWithNewlines(StringBuilder OutputBuilder, VBtoC_Comment_Types vbErrorMessageKey, string strCustomMessagePart)
	{
		if(ConversionOptions.NoComments)
			return;
		if(blnOnlyOneWarningAllowedPerLine)
			return;
		if(IsCommentDisplayed(vbErrorMessageKey) == false)
			return;

		CountNumberOfIndividualComments(dicAllComments[vbErrorMessageKey].MessageType);

		// The newline is written before the placeholder checks, so a call that is rejected by them
		// still leaves the newline in the builder.
		if(OutputBuilder.Length > 0)
			OutputBuilder.Append(Environment.NewLine);

		string strInputLine = GetFormattedCommentMessage(dicAllComments[vbErrorMessageKey].Message, dicAllComments[vbErrorMessageKey].MessageType);

		if(strCustomMessagePart.Length == 0 && strInputLine.Contains("..."))
			return;
		if(strCustomMessagePart.Length > 0 && strInputLine.Contains("...") == false)
			return;

		if(strCustomMessagePart.Length > 0)
			strInputLine = strInputLine.Replace("...", strCustomMessagePart);

		OutputBuilder.Append("//" + strInputLine);

		if(dicAllComments[vbErrorMessageKey].IncludeOriginalLineNumber)
			InsertCommentIfOriginalLineWasModified(OutputBuilder);
	}
	internal static void InsertCommentForVBforConversionError_StringBuilderWithNewlines(StringBuilder OutputBuilder, MessageTypes messageType, string strMessage)
	{
		if(ConversionOptions.NoComments)
			return;
		if(blnOnlyOneWarningAllowedPerLine)
			return;

		CountNumberOfIndividualComments(messageType);

		if(OutputBuilder.Length > 0)
			OutputBuilder.Append(Environment.NewLine);
		OutputBuilder.Append("//" + GetFormattedCommentMessage(strMessage, messageType));
	}

	/// <summary>
	/// Appends the catalog message and, if the entry asks for it, an "//ORIGINAL LINE: " line built
	/// from the cleaned current line. This path does not use or set the once-only flag used by the
	/// pending list.
	/// </summary>
	internal static void InsertCommentWithOriginalLineNumberForFileOutputList(List<string> lstFileOutput, VBtoC_Comment_Types loopingCSaccessorComment)
	{
		if(ConversionOptions.NoComments)
			return;
		if(blnOnlyOneWarningAllowedPerLine)
			return;
		if(IsCommentDisplayed(loopingCSaccessorComment) == false)
			return;

		CountNumberOfIndividualComments(dicAllComments[loopingCSaccessorComment].MessageType);

		lstFileOutput.Add("//" + GetFormattedCommentMessage(dicAllComments[loopingCSaccessorComment].Message, dicAllComments[loopingCSaccessorComment].MessageType));
		if(dicAllComments[loopingCSaccessorComment].IncludeOriginalLineNumber)
		{
			// Clean works on the shared field by reference, so OriginalLineMessage returns the
			// cleaned and possibly generic-converted text from then on.
			LineCleaner.Clean(ref strCurrentVBline);
			if(OriginalLineSettings.GenericSyntax == GenericSyntaxOptions.AngleBrackets)
				ConvertGenericSyntax();

			if(OriginalLineSettings.TrailingSemicolons == TrailingSemicolonOptions.Remove)
			{
				// TrimEnd removes every trailing semicolon, e.g. "x = 1;;" becomes "x = 1".
				lstFileOutput.Add("//" + ORIGINAL_LINE_NUMBER + strCurrentVBline.Trim().TrimEnd(';'));
				return;
			}
			lstFileOutput.Add("//" + ORIGINAL_LINE_NUMBER + strCurrentVBline.Trim());
		}
	}
	internal static void InsertCommentWithOriginalLineNumberForFileOutputList(List<string> lstFileOutput, MessageTypes messageType, string strMessage)
	{
		if(ConversionOptions.NoComments)
			return;
		if(blnOnlyOneWarningAllowedPerLine)
			return;

		CountNumberOfIndividualComments(messageType);

		lstFileOutput.Add("//" + GetFormattedCommentMessage(strMessage, messageType));
	}
	/// <summary>
	/// The index overloads insert only the message at intIndex; they never add an original-line
	/// echo.
	/// </summary>
	internal static void InsertCommentWithOriginalLineNumberForFileOutputList(List<string> lstFileOutput, int intIndex, VBtoC_Comment_Types loopingCSaccessorComment)
	{
		if(ConversionOptions.NoComments)
			return;
		if(blnOnlyOneWarningAllowedPerLine)
			return;
		if(IsCommentDisplayed(loopingCSaccessorComment) == false)
			return;

		CountNumberOfIndividualComments(dicAllComments[loopingCSaccessorComment].MessageType);

		lstFileOutput.Insert(intIndex, "//" + GetFormattedCommentMessage(dicAllComments[loopingCSaccessorComment].Message, dicAllComments[loopingCSaccessorComment].MessageType));
	}
	internal static void InsertCommentWithOriginalLineNumberForFileOutputList(List<string> lstFileOutput, int intIndex, MessageTypes messageType, string strMessage)
	{
		if(ConversionOptions.NoComments)
			return;
		if(blnOnlyOneWarningAllowedPerLine)
			return;

		CountNumberOfIndividualComments(messageType);

		lstFileOutput.Insert(intIndex, "//" + GetFormattedCommentMessage(strMessage, messageType));
	}

	/// <summary>
	/// No newline is added, so the comment is joined directly to the end of whatever strOutput
	/// already holds.
	/// </summary>
	internal static void AppendCommentToString(ref string strOutput, VBtoC_Comment_Types commentType)
	{
		if(ConversionOptions.NoComments)
			return;
		if(blnOnlyOneWarningAllowedPerLine)
			return;
		if(IsCommentDisplayed(commentType) == false)
			return;

		CountNumberOfIndividualComments(dicAllComments[commentType].MessageType);

		strOutput = strOutput + "//" + GetFormattedCommentMessage(dicAllComments[commentType].Message, dicAllComments[commentType].MessageType);
	}
	internal static void AppendCommentToString(ref string strOutput, MessageTypes messageType, string strMessage)
	{
		if(ConversionOptions.NoComments)
			return;
		if(blnOnlyOneWarningAllowedPerLine)
			return;

		CountNumberOfIndividualComments(messageType);

		strOutput = strOutput + "//" + GetFormattedCommentMessage(strMessage, messageType);
	}

	#region Modify Message To Include Custom Error Message Part

	private static string GetFormattedCommentMessage(string strVBcommentKey, MessageTypes messageType)
	{
		switch(messageType)
		{
			case MessageTypes.Note:
				return NOTE + strVBcommentKey;
			case MessageTypes.Warning:
				return WARNING + strVBcommentKey;
			case MessageTypes.ToDo:
				return TODO + strVBcommentKey;
			default:
				return "";
		}
	}

	#endregion

	/// <summary>
	/// Only the three known message types are counted; any other value changes no counter.
	/// </summary>
	private static void CountNumberOfIndividualComments(MessageTypes messageType)
	{
		switch(messageType)
		{
			case MessageTypes.Note:
				intPreviouslyInsertedNotes++;
				break;
			case MessageTypes.Warning:
				intPreviouslyInsertedWarnings++;
				break;
			case MessageTypes.ToDo:
				intPreviouslyInsertedTodoTasks++;
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Must be set to the source line before any call that echoes it;
	/// InsertCommentIfOriginalLineWasModified skips the echo while it is null.
	/// </summary>
	internal static string OriginalLineMessage
	{
		get {return strCurrentVBline;}
		set {strCurrentVBline = value;}
	}

	/// <summary>
	/// Queues the cleaned original line once, until ResetBetweenRuns, and does nothing while the
	/// one-warning switch is on.
	/// </summary>
	internal static void InsertCommentIfOriginalLineWasModified()
	{
		if(blnOnlyOneWarningAllowedPerLine)
			return;
		if(blnOriginalLineInserted == false && strCurrentVBline != null)
		{
			blnOriginalLineInserted = true;
			LineCleaner.Clean(ref strCurrentVBline);
			if(OriginalLineSettings.GenericSyntax == GenericSyntaxOptions.AngleBrackets)
				ConvertGenericSyntax();

			if(OriginalLineSettings.TrailingSemicolons == TrailingSemicolonOptions.Remove)
			{
				CommentsToBeAddedToList.Add(ORIGINAL_LINE_NUMBER + strCurrentVBline.Trim().TrimEnd(';'));
				return;
			}
			CommentsToBeAddedToList.Add(ORIGINAL_LINE_NUMBER + strCurrentVBline.Trim());
		}
	}

	/// <summary>
	/// Writes the echo directly into the builder, after a newline when the builder is not empty, on
	/// every call.
	/// </summary>
	internal static void InsertCommentIfOriginalLineWasModified(StringBuilder OutputBuilder)
	{
		if(blnOnlyOneWarningAllowedPerLine)
			return;
		if(OutputBuilder.Length > 0)
			OutputBuilder.Append(Environment.NewLine);

		LineCleaner.Clean(ref strCurrentVBline);
		if(OriginalLineSettings.GenericSyntax == GenericSyntaxOptions.AngleBrackets)
			ConvertGenericSyntax();

		if(OriginalLineSettings.TrailingSemicolons == TrailingSemicolonOptions.Remove)
		{
			OutputBuilder.Append("//" + ORIGINAL_LINE_NUMBER + strCurrentVBline.Trim().TrimEnd(';'));
			return;
		}
		OutputBuilder.Append("//" + ORIGINAL_LINE_NUMBER + strCurrentVBline.Trim());
	}

	/// <summary>
	/// Rewrites each "(Of ...)" generic list in the original line as angle brackets, e.g. "List(Of
	/// Integer)" becomes "List&lt;Integer&gt;". The closing bracket is replaced first because
	/// replacing the four-character "(Of " with "&lt;" moves every later position three places
	/// left. When no matching bracket is found the text stays as it is, and the search goes on from
	/// the next position.
	/// </summary>
	private static void ConvertGenericSyntax()
	{
		int intOfPosition = -1;
		while((intOfPosition = StringFunctions.IndexOfKeyword(strCurrentVBline, "(Of ", intOfPosition + 1, false, true)) > -1)
		{
			int intClosingPosition = BracketFunctions.GetClosingBracketIndex(strCurrentVBline, intOfPosition, BracketTypes.Round);
			if(intClosingPosition > -1)
			{
				StringFunctions.ReplaceAt(ref strCurrentVBline, intClosingPosition, 1, ">");
				StringFunctions.ReplaceAt(ref strCurrentVBline, intOfPosition, "(Of ".Length, "<");
			}
		}
	}

	/// <summary>
	/// Removes only the first queued comment that contains strCommentPart. The loop stops right
	/// after the removal, so the list is not enumerated again after being changed.
	/// </summary>
	internal static void RemoveComment(string strCommentPart)
	{
		foreach(string strComment in CommentsToBeAddedToList)
		{
			if(strComment.Contains(strCommentPart))
			{
				CommentsToBeAddedToList.Remove(strComment);
				break;
			}
		}
	}

	#endregion

	#region Custom Item Comment Methods

	internal static string ConversionCompletedMessage
	{
		get {return "Conversion completed.";}
	}

	/// <summary>
	/// Each of these getters returns StringScrambler.Unscramble applied to a fixed literal;
	/// DebuggerHidden stops the debugger from stepping into them.
	/// </summary>
	[DebuggerHidden]
	internal static string EncodedText1
	{
		get {return StringScrambler.Unscramble("ibsesrearwotgfeobsa ostichpte leesauc nootp ndrepzcihraoahrteumac redniot Methrtl ktwoanp fsoio sdaenrcertbndeo nerdbosce rneomidtsacrottsdilgeepra uerhnTTsid");}
	}

	[DebuggerHidden]
	internal static string EncodedText2
	{
		get {return StringScrambler.Unscramble("Socnrw ogdn mgdnaiptsttuohhSehoP");}
	}

	[DebuggerHidden]
	internal static string EncodedText3
	{
		get {return StringScrambler.Unscramble("OCstwnoeampecerrTgsai yelsuntercvimlc aeahstP efton csdmbrmeits hethgtF jdneotopretcpcdac atloone Denvuathd ruiocYsneh");}
	}

	[DebuggerHidden]
	internal static string EncodedText4
	{
		get {return StringScrambler.Unscramble("pOrsunFojirtTuflDoiSo reWr2aowytufgo4Sa AenlbbFidgSnlaDTe UtycrartRnoopCgVon");}
	}

	[DebuggerHidden]
	internal static string EncodedText5
	{
		get {return StringScrambler.Unscramble("le#httrikws ddnevrmeoppmuait# wnbedembm dsnacha sowmheodr eseifhttn dfaos rtrirmfiklf deanoiile bm#udmoipxratmj kedhaTObst");}
	}

	/// <summary>
	/// Same text as the placeholder that the insert methods look for and replace with a custom
	/// part.
	/// </summary>
	[DebuggerHidden]
	internal static string Ellipsis
	{
		get {return "...";}
	}

	/// <summary>
	/// Does nothing while conversion errors are hidden. Otherwise it clears the one-warning switch
	/// so the to-do cannot be suppressed. It then either writes the to-do and the unchanged
	/// original line straight into the builder, or queues both so they are written later with the
	/// pending comments; the queued line is cleaned first.
	/// </summary>
	internal static void InsertUnconvertedLineComment(StringBuilder OutputBuilder, bool blnAddToPendingComments, Exception ex)
	{
		if(App.blnHideConversionErrors)
			return;

		OnlyOneWarningAllowedPerLine = false;
		if(blnAddToPendingComments == false)
		{
			InsertCommentForVBforConversionError_StringBuilderWithNewlines(OutputBuilder, MessageTypes.ToDo, "The following line could not be converted:");
			OutputBuilder.Append(Environment.NewLine + OriginalLineMessage);
			return;
		}

		InsertCommentForVBforConversionError_TopOnly_IDEprocessed_NoError(MessageTypes.ToDo, "The following line could not be converted:");
		InsertCommentIfOriginalLineWasModified();
	}

	/// <summary>
	/// Always writes directly: a to-do line, then the original line as it is, without cleaning or
	/// the "ORIGINAL LINE: " prefix.
	/// </summary>
	internal static void InsertUnconvertedLineComment(StringBuilder OutputBuilder)
	{
		if(App.blnHideConversionErrors)
			return;

		OnlyOneWarningAllowedPerLine = false;
		InsertCommentForVBforConversionError_StringBuilderWithNewlines(OutputBuilder, MessageTypes.ToDo, "The following line could not be converted:");
		OutputBuilder.Append(Environment.NewLine + OriginalLineMessage);
	}

	internal static void InsertUnconvertedStatementComment(StringBuilder OutputBuilder)
	{
		if(App.blnHideConversionErrors)
			return;

		OnlyOneWarningAllowedPerLine = false;
		InsertCommentForVBforConversionError_StringBuilderWithNewlines(OutputBuilder, MessageTypes.ToDo, "The following line could not be converted:");
		OutputBuilder.Append(Environment.NewLine + OriginalLineMessage);
	}

	#endregion
}
