/*
 * Collects conversion status messages as comment text and counts them by kind. Messages are either
 * looked up by ConversionNote in a table filled by the static constructor or passed in as free
 * text with a log type, and they are prefixed with the note, warning or to-do marker from
 * ConverterSettings. Depending on the overload, a message is appended at once to a StringBuilder,
 * string or list of lines, or it is queued in a shared pending list. The
 * InsertStatusMessageAtBeginningOfText overloads later write that pending list out. All state is
 * static, and counters and the pending list persist until ResetCounters and ResetTheStatusList
 * clear them.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Diagnostics;

using System.Linq;

	#region Status List

	/// <summary>
	/// Methods to manage the list of status messages
	/// </summary>
	static class StatusList
		{
		internal const string ORIGINAL_LINE = "ORIGINAL LINE: ";

		#region Private Data Members

		/// <summary>
		/// Per-kind tallies bumped by AddToTheStatusCount; only ResetCounters clears them, not
		/// ResetTheStatusList.
		/// </summary>
		static int NoteCount;
		static int WarningCount;
		static int TodoCount;
		/// <summary>
		/// While true, every add method and both IncludeCommentWithOriginalText overloads return
		/// without effect; the parse error handlers switch it back off.
		/// </summary>
		static bool FilterMessages = false;
		/// <summary>
		/// Keeps the queued original line to at most once per pending list; ResetTheStatusList
		/// clears it.
		/// </summary>
		static bool hasBeenIncluded = false;
		/// <summary>
		/// PrepareOriginalLine and ConvertGenericsInOriginalLine rewrite this field in place, so it
		/// holds the joined, converted form after the first echo.
		/// </summary>
		static string theOriginalLineOfText;
		/// <summary>
		/// Pending comment bodies without the leading "//", in insertion order; the queued adds
		/// skip text that is already present.
		/// </summary>
		static List<string> theStatusList = new List<string>();
		/// <summary>
		/// Keys queued since the last reset, answered by Contains.
		/// </summary>
		static HashSet<ConversionNote> theDistinctStatusHash = new HashSet<ConversionNote>();
		static Dictionary<ConversionNote, Status> theStatusMessageList = new Dictionary<ConversionNote, Status>();

		#region theStatusMessageList

		// Status messages are stored in their respective classes
		// This is the list of all messages that could be added to the final code
		static internal Dictionary<ConversionNote, Status> theDictionary { get { return theStatusMessageList; } }

		#endregion //theStatusMessageList

		#region Constructor

		static StatusList()
			{
			StatusMessageList.PopulateTheList(theStatusMessageList);
			}

		#endregion

		#endregion

		/// <summary>
		/// True only when the line starts with "//" plus a note, warning or to-do marker and a next
		/// line exists that is not a comment, i.e. the marker sits directly above code. For
		/// example, with i = 0 and lines ["//" + NoteMessage + "x", "int a;"] the result is true,
		/// and for the last line it is always false.
		/// </summary>
		internal static bool IsALateAddedComment(string lineStr, List<string> allLines, int i)
			{
			if (i + 1 < allLines.Count && !StringFunctions.StartsWith(allLines[i + 1].TrimStart(), "//"))
				{
				if (StringFunctions.StartsWith(lineStr.TrimStart(), "//" + ConverterSettings.NoteMessage) || StringFunctions.StartsWith(lineStr.TrimStart(), "//" + ConverterSettings.WarningMessage) || StringFunctions.StartsWith(lineStr.TrimStart(), "//" + ConverterSettings.ToDoMessage))
					return true;
				}
			return false;
			}

		#region Public Count Properties

		internal static int NoteCounter
			{
			get
				{
				return NoteCount;
				}
			}

		internal static int WarningCounter
			{
			get
				{
				return WarningCount;
				}
			}

		internal static int TodoCounter
			{
			get
				{
				return TodoCount;
				}
			}

		internal static bool FilterMessagesFlag
			{
			set
				{
				FilterMessages = value;
				}
			}

		#endregion

		#region Reset Methods

		internal static void ResetCounters()
			{
			NoteCount = 0;
			WarningCount = 0;
			TodoCount = 0;
			}

		internal static void ResetTheStatusList()
			{
			hasBeenIncluded = false;
			theStatusList.Clear();
			theDistinctStatusHash.Clear();
			}

		#endregion

		#region Comment Placement Methods

		#region At Beginning of Text

		/// <summary>
		/// Each pending message becomes a "//" line; a newline precedes the first one only when
		/// theText already has content.
		/// </summary>
		internal static void InsertStatusMessageAtBeginningOfText(StringBuilder theText)
			{
			if (App.CancelRequested)
				return;

			for (int i = 0; i < theStatusList.Count; i++)
				{
				if (theText.Length > 0)
					theText.Append(StringFunctions.NewLine);

				theText.Append("//" + theStatusList[i]);
				}
			}

		/// <summary>
		/// Same as above, but LineStart (for example indentation) is placed before each "//".
		/// </summary>
		internal static void InsertStatusMessageAtBeginningOfText(StringBuilder theText, string LineStart)
			{
			if (App.CancelRequested)
				return;

			for (int i = 0; i < theStatusList.Count; i++)
				{
				if (theText.Length > 0)
					theText.Append(StringFunctions.NewLine);

				theText.Append(LineStart + "//" + theStatusList[i]);
				}
			}

		/// <summary>
		/// Despite the name, this appends the messages at the end of the list.
		/// </summary>
		internal static void InsertStatusMessageAtBeginningOfText(List<string> theTextList)
			{
			if (App.CancelRequested)
				return;

			for (int i = 0; i < theStatusList.Count; i++)
				{
				theTextList.Add("//" + theStatusList[i]);
				}
			}

		/// <summary>
		/// Inserting at successive positions keeps the messages in order; position 3 with two
		/// pending messages fills 3 and 4 and reports insertCount 2.
		/// </summary>
		internal static void InsertStatusMessageAtBeginningOfText(List<string> theTextList, int initialInsertPosition, out int insertCount)
			{
			if (App.CancelRequested)
				{
				insertCount = 0;
				return;
				}

			insertCount = 0;

			for (int i = 0; i < theStatusList.Count; i++)
				{
				insertCount++;
				theTextList.Insert(initialInsertPosition, "//" + theStatusList[i]);
				initialInsertPosition++;
				}
			}

		internal static void InsertStatusMessageAtBeginningOfText(List<string> theTextList, int initialInsertPosition)
			{
			if (App.CancelRequested)
				return;

			for (int i = 0; i < theStatusList.Count; i++)
				{
				theTextList.Insert(initialInsertPosition, "//" + theStatusList[i]);
				initialInsertPosition++;
				}
			}

		#endregion

		#region In Middle of Text

		#region Check if Status Message Should Be Inserted

		/// <summary>
		/// Keys missing from the table return false, which keeps the indexer lookups in the callers
		/// from throwing. Otherwise it reads the option named by Status.LabelText with "True" as
		/// the second argument, and Convert.ToBoolean throws on any value other than true or false.
		/// </summary>
		static internal bool ShouldInsertStatusKey(ConversionNote theStatusMessageKey)
			{
			if (theStatusMessageList.ContainsKey(theStatusMessageKey))
				return Convert.ToBoolean(TorbeLio.GetOptionValue(Status.LabelText(theStatusMessageKey), true.ToString()));

			return false;
			}

		#endregion

		#region Remove Status Message

		/// <summary>
		/// The indexer throws for a key absent from the table. A message queued with an extension
		/// no longer equals the bare formatted text, so it stays in the list.
		/// </summary>
		internal static void RemoveAStatusMessage(ConversionNote theStatusMessageKey)
			{
			if (theDistinctStatusHash.Contains(theStatusMessageKey))
				theDistinctStatusHash.Remove(theStatusMessageKey);

			string theOriginalStatusMessage = GetTheOriginalStatusMessage(theStatusMessageList[theStatusMessageKey].Message, theStatusMessageList[theStatusMessageKey].Type);

			if (theStatusList.Contains(theOriginalStatusMessage))
				theStatusList.Remove(theOriginalStatusMessage);

			}

		/// <summary>
		/// Only the first pending message containing the text is removed; the break right after
		/// Remove is required, because continuing a foreach over the list it just changed would
		/// throw.
		/// </summary>
		internal static void RemoveAStatusMessage(string theMessageText)
			{
			foreach (string theStatusMessage in theStatusList)
				{
				if (theStatusMessage.Contains(theMessageText))
					{
					theStatusList.Remove(theStatusMessage);
					break;
					}
				}
			}

		#endregion

		#region Check if A Set Contains a Status Message

		static internal bool Contains(ConversionNote theStatusMessageKey)
			{
			return theDistinctStatusHash.Contains(theStatusMessageKey);
			}

		#endregion

		#region Add Status Message

		static internal void AddAStatusMessage(ConversionNote theStatusMessageKey)
			{
			AddAStatusMessage(theStatusMessageKey, "");
			}

		/// <summary>
		/// This overload queues the message instead of writing it, and records its key.
		/// </summary>
		static internal void AddAStatusMessage(ConversionNote theStatusMessageKey, string StatusMessageExtension)
			{
			if (App.CancelRequested)
				return;

			if (FilterMessages)
				return;

			if (!ShouldInsertStatusKey(theStatusMessageKey))
				return;

			AddToTheStatusCount(theStatusMessageList[theStatusMessageKey].Type);

			string theOriginalStatusMessage = GetTheOriginalStatusMessage(theStatusMessageList[theStatusMessageKey].Message, theStatusMessageList[theStatusMessageKey].Type);

			// A template containing the "..." placeholder needs an extension and a plain one must
			// have none; a mismatch drops the text after it has been counted. For example,
			// template "X ... Y" with extension "Z" queues marker + "X Z Y".
			if (StatusMessageExtension.Length == 0 && theOriginalStatusMessage.Contains("..."))
				return;

			if (StatusMessageExtension.Length > 0 && !theOriginalStatusMessage.Contains("..."))
				return;

			if (StatusMessageExtension.Length > 0)
				theOriginalStatusMessage = theOriginalStatusMessage.Replace("...", StatusMessageExtension);

			if (!theStatusList.Contains(theOriginalStatusMessage))
				theStatusList.Add(theOriginalStatusMessage);
			// The key is recorded even when identical text was already queued, so Contains reports
			// it either way.
			theDistinctStatusHash.Add(theStatusMessageKey);

			// Notes flagged to display the original line also queue that line, once per reset.
			if (theStatusMessageList[theStatusMessageKey].DisplayMessage)
				IncludeCommentWithOriginalText();
			}

		static internal void AddAStatusMessage(ConversionErrorLogger.LogType theMessageType, string theOriginalMessage)
			{
			AddAStatusMessage(theMessageType, theOriginalMessage, "");
			}

		/// <summary>
		/// Same flow as the keyed overload, but with no option check, no key recorded and no
		/// original line.
		/// </summary>
		static internal void AddAStatusMessage(ConversionErrorLogger.LogType theMessageType, string theOriginalMessage, string StatusMessageExtension)
			{
			if (App.CancelRequested)
				return;

			if (FilterMessages)
				return;

			AddToTheStatusCount(theMessageType);

			string theOriginalStatusMessage = GetTheOriginalStatusMessage(theOriginalMessage, theMessageType);

			if (StatusMessageExtension.Length == 0 && theOriginalStatusMessage.Contains("..."))
				return;

			if (StatusMessageExtension.Length > 0 && !theOriginalStatusMessage.Contains("..."))
				return;

			if (StatusMessageExtension.Length > 0)
				theOriginalStatusMessage = theOriginalStatusMessage.Replace("...", StatusMessageExtension);

			if (!theStatusList.Contains(theOriginalStatusMessage))
				theStatusList.Add(theOriginalStatusMessage);
			}

		#endregion

		#region Original Line Included

		#region AddAStatusMessage

		static internal void AddAStatusMessage(StringBuilder theText, ConversionNote theStatusMessageKey)
			{
			AddAStatusMessage(theText, theStatusMessageKey, "");
			}

		/// <summary>
		/// Writes directly into theText instead of queuing, so no de-duplication applies.
		/// </summary>
		static internal void AddAStatusMessage(StringBuilder theText, ConversionNote theStatusMessageKey, string StatusMessageExtension)
			{
			if (App.CancelRequested)
				return;

			if (FilterMessages)
				return;

			if (!ShouldInsertStatusKey(theStatusMessageKey))
				return;

			AddToTheStatusCount(theStatusMessageList[theStatusMessageKey].Type);

			if (theText.Length > 0)
				theText.Append(StringFunctions.NewLine);

			string theStatusMessage = GetTheOriginalStatusMessage(theStatusMessageList[theStatusMessageKey].Message, theStatusMessageList[theStatusMessageKey].Type);

			if (StatusMessageExtension.Length == 0 && theStatusMessage.Contains("..."))
				return;

			if (StatusMessageExtension.Length > 0 && !theStatusMessage.Contains("..."))
				return;

			if (StatusMessageExtension.Length > 0)
				theStatusMessage = theStatusMessage.Replace("...", StatusMessageExtension);

			theText.Append("//" + theStatusMessage);

			// Unlike the queued path, this echoes the original line every time rather than once
			// per reset.
			if (theStatusMessageList[theStatusMessageKey].DisplayMessage)
				IncludeCommentWithOriginalText(theText);
			}

		/// <summary>
		/// This overload does no placeholder handling, so any "..." in theOriginalMessage is
		/// written literally.
		/// </summary>
		static internal void AddAStatusMessage(StringBuilder theText, ConversionErrorLogger.LogType theMessageType, string theOriginalMessage)
			{
			if (App.CancelRequested)
				return;

			if (FilterMessages)
				return;

			AddToTheStatusCount(theMessageType);

			if (theText.Length > 0)
				theText.Append(StringFunctions.NewLine);

			theText.Append("//" + GetTheOriginalStatusMessage(theOriginalMessage, theMessageType));
			}

		/// <summary>
		/// Adds the message, and if flagged the original line, as the next list entries; the "..."
		/// placeholder and hasBeenIncluded play no part here.
		/// </summary>
		static internal void AddAStatusMessage(List<string> theTextList, ConversionNote theStatusMessageKey)
			{
			if (App.CancelRequested)
				return;

			if (FilterMessages)
				return;

			if (!ShouldInsertStatusKey(theStatusMessageKey))
				return;

			AddToTheStatusCount(theStatusMessageList[theStatusMessageKey].Type);

			string theStatusMessage = GetTheOriginalStatusMessage(theStatusMessageList[theStatusMessageKey].Message, theStatusMessageList[theStatusMessageKey].Type);

			theTextList.Add("//" + theStatusMessage);

			if (theStatusMessageList[theStatusMessageKey].DisplayMessage)
				{
				// Multi-line source is joined into one line and, for C# output, "(Of ...)" becomes
				// angle brackets. A C# source line also loses all of its trailing semicolons.
				PrepareOriginalLine(ref theOriginalLineOfText);

				if (App.TargetLanguage == CodeLanguage.CSharpCode)
					ConvertGenericsInOriginalLine();

				if (App.SourceLanguage == CodeLanguage.CSharpCode)
					theTextList.Add("//" + ORIGINAL_LINE + theOriginalLineOfText.Trim().TrimEnd(';'));
				else
					theTextList.Add("//" + ORIGINAL_LINE + theOriginalLineOfText.Trim());
				}
			}

		static internal void AddAStatusMessage(List<string> theTextList, ConversionErrorLogger.LogType theMessageType, string theOriginalMessage)
			{
			if (App.CancelRequested)
				return;

			if (FilterMessages)
				return;

			AddToTheStatusCount(theMessageType);

			string theStatusMessage = GetTheOriginalStatusMessage(theOriginalMessage, theMessageType);

			theTextList.Add("//" + theStatusMessage);
			}

		/// <summary>
		/// Inserts one line at the given position; the original line is never echoed here, even for
		/// a flagged note.
		/// </summary>
		static internal void AddAStatusMessage(List<string> theTextList, int initialInsertPosition, ConversionNote theStatusMessageKey)
			{
			if (App.CancelRequested)
				return;

			if (FilterMessages)
				return;

			if (!ShouldInsertStatusKey(theStatusMessageKey))
				return;

			AddToTheStatusCount(theStatusMessageList[theStatusMessageKey].Type);

			string theStatusMessages = GetTheOriginalStatusMessage(theStatusMessageList[theStatusMessageKey].Message, theStatusMessageList[theStatusMessageKey].Type);

			theTextList.Insert(initialInsertPosition, "//" + theStatusMessages);
			}

		static internal void AddAStatusMessage(List<string> theTextList, int initialInsertPosition, ConversionErrorLogger.LogType theMessageType, string theOriginalMessage)
			{
			if (App.CancelRequested)
				return;

			if (FilterMessages)
				return;

			AddToTheStatusCount(theMessageType);

			string theStatusMessage = GetTheOriginalStatusMessage(theOriginalMessage, theMessageType);

			theTextList.Insert(initialInsertPosition, "//" + theStatusMessage);
			}

		#endregion

		#endregion

		#endregion

		#endregion

		#region Add Message to StringBuilder

		/// <summary>
		/// Concatenates with no separator, so the comment continues the current line; for example
		/// "x = 1; " becomes "x = 1; //" + marker + message.
		/// </summary>
		static internal void AddTheStatusMessage(ref string destinationText, ConversionNote theStatusMessageKey)
			{
			if (App.CancelRequested)
				return;

			if (FilterMessages)
				return;

			if (!ShouldInsertStatusKey(theStatusMessageKey))
				return;

			AddToTheStatusCount(theStatusMessageList[theStatusMessageKey].Type);

			string theStatusMessage = GetTheOriginalStatusMessage(theStatusMessageList[theStatusMessageKey].Message, theStatusMessageList[theStatusMessageKey].Type);

			destinationText = destinationText + "//" + theStatusMessage;
			}
		
		static internal void AddTheStatusMessage(ref string destinationText, ConversionErrorLogger.LogType theMessageType, string theOriginalMessage)
			{
			if (FilterMessages)
				return;

			if (App.CancelRequested)
				return;

			AddToTheStatusCount(theMessageType);

			string theStatusMessage = GetTheOriginalStatusMessage(theOriginalMessage, theMessageType);

			destinationText = destinationText + "//" + theStatusMessage;
			}

		#endregion

		#region Format the Status String for the Converter

		/// <summary>
		/// An unknown ConversionErrorLogger.LogType yields an empty string, so the caller emits a bare "//".
		/// </summary>
		static string GetTheOriginalStatusMessage(string theMessage, ConversionErrorLogger.LogType theStatusType)
			{
			// The marker is prepended with no separator; IsALateAddedComment matches exactly this
			// prefix after "//".
			switch (theStatusType)
				{
				case ConversionErrorLogger.LogType.Note:
					return ConverterSettings.NoteMessage + theMessage;
				case ConversionErrorLogger.LogType.Warning:
					return ConverterSettings.WarningMessage + theMessage;
				case ConversionErrorLogger.LogType.ToDo:
					return ConverterSettings.ToDoMessage + theMessage;
				default:
					return "";
				}
			}

		/// <summary>
		/// Unknown types change no counter.
		/// </summary>
		static void AddToTheStatusCount(ConversionErrorLogger.LogType theStatus)
			{
			switch (theStatus)
				{
				case ConversionErrorLogger.LogType.Note:
					NoteCount++;
					break;
				case ConversionErrorLogger.LogType.Warning:
					WarningCount++;
					break;
				case ConversionErrorLogger.LogType.ToDo:
					TodoCount++;
					break;
				default:
					break;
				}
			}

		#endregion

		#region Get Text and Lines

		/// <summary>
		/// Must be set before any call that echoes the original line. The queued
		/// IncludeCommentWithOriginalText skips a null value, but the StringBuilder and list paths
		/// need a non-null value.
		/// </summary>
		static internal string ORIGINAL_LINE_Text
			{
			get
				{
				return theOriginalLineOfText;
				}
			set
				{
				theOriginalLineOfText = value;
				}
			}

		static internal void IncludeCommentWithOriginalText()
			{
			if (FilterMessages)
				return;

			// A null line is ignored without setting hasBeenIncluded, so a later call can still
			// queue it.
			if (!hasBeenIncluded && theOriginalLineOfText != null)
				{
				hasBeenIncluded = true;
				PrepareOriginalLine(ref theOriginalLineOfText);

				if (App.TargetLanguage == CodeLanguage.CSharpCode)
					ConvertGenericsInOriginalLine();

				if (App.SourceLanguage == CodeLanguage.CSharpCode)
					theStatusList.Add(ORIGINAL_LINE + theOriginalLineOfText.Trim().TrimEnd(';'));
				else
					theStatusList.Add(ORIGINAL_LINE + theOriginalLineOfText.Trim());
				}
			}

		static internal void IncludeCommentWithOriginalText(StringBuilder theText)
			{
			if (FilterMessages)
				return;

			if (theText.Length > 0)
				theText.Append(StringFunctions.NewLine);

			// Rewrites the stored field itself, so later readers of ORIGINAL_LINE_Text get the
			// joined, converted text.
			PrepareOriginalLine(ref theOriginalLineOfText);

			if (App.TargetLanguage == CodeLanguage.CSharpCode)
				ConvertGenericsInOriginalLine();

			if (App.SourceLanguage == CodeLanguage.CSharpCode)
				theText.Append("//" + ORIGINAL_LINE + theOriginalLineOfText.Trim().TrimEnd(';'));
			else
				theText.Append("//" + ORIGINAL_LINE + theOriginalLineOfText.Trim());
			}

		// turns each "(Of ...)" in the original line into "<...>"
		static void ConvertGenericsInOriginalLine()
			{
			// Starting at -1 makes the first search begin at index 0. The closing bracket is
			// replaced first, because shrinking "(Of " to "<" shifts everything after it and would
			// stale closingPosition. For example, in "List(Of Integer)" "(Of " is at 4 and ")" at
			// 15, which gives "List(Of Integer>" and then "List<Integer>". An unmatched "(Of " is
			// left as it is, and the search moves past it.
			int ofPosition = -1;
			while ((ofPosition = StringFunctions.IndexOfInCode(theOriginalLineOfText, "(Of ", ofPosition + 1, false, true, false)) > -1)
				{
				int closingPosition = BracketHelper.FindMatchingClose(theOriginalLineOfText, ofPosition, BracketType.Round);
				if (closingPosition > -1)
					{
					StringFunctions.ReplaceAt(ref theOriginalLineOfText, closingPosition, 1, ">");
					StringFunctions.ReplaceAt(ref theOriginalLineOfText, ofPosition, "(Of ".Length, "<");
					}
				}
			}

		// the original line goes into a single "//" comment: a statement continued over several
		// physical lines is joined into one, each break with its surrounding blanks becoming a space
		static void PrepareOriginalLine(ref string originalLine)
			{
			// Text on a single line is left untouched, including its surrounding blanks.
			if (originalLine.IndexOf('\n') < 0 && originalLine.IndexOf('\r') < 0)
				return;

			// Blank pieces are dropped, the first kept piece keeps its leading indentation, and
			// later pieces are fully trimmed; for example "  a =\r\n    b" becomes "  a = b".
			string[] pieces = originalLine.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			StringBuilder joined = new StringBuilder();
			foreach (string piece in pieces)
				{
				if (piece.Trim().Length == 0)
					continue;
				if (joined.Length > 0)
					joined.Append(' ');
				joined.Append(joined.Length > 0 ? piece.Trim() : piece.TrimEnd());
				}
			originalLine = joined.ToString();
			}

		#endregion

		static internal string StatusMessageComplete
			{
			get
				{
				return "Conversion completed.";
				}
			}

		#region Common Messages

		/// <summary>
		/// These helpers return text produced at run time by StringEncoding.Decode; DebuggerHidden
		/// keeps the debugger from stopping inside them.
		/// </summary>
		[DebuggerHidden]
		internal static string GetNoticeText()
			{
			return StringEncoding.Decode("ibsesrearwotgfeobsa ostichpte leesauc nootp ndrepzcihraoahrteumac redniot Methrtl ktwoanp fsoio sdaenrcertbndeo nerdbosce rneomidtsacrottsdilgeepra uerhnTTsid");
			}

		[DebuggerHidden]
		internal static string GetCopyrightText()
			{
			return StringEncoding.Decode("pOr.jcmnbId xsunFojirtTuflDoiSo reWr2aowytufgo4Sa AenlbbFidgSnlaDTe c©xtUhygrirrRyopkopCgVon");
			}

		[DebuggerHidden]
		internal static string GetShortNoticeText()
			{
			return StringEncoding.Decode("Sochmcmtdiawpsp sltloihkehoP");
			}

		[DebuggerHidden]
		internal static string GetQuestionText()
			{
			return StringEncoding.Decode("iso?!riestjruebvpneoacq lswiphftz cetdiawmp soghkWehoP");
			}

		[DebuggerHidden]
		internal static string GetProductNoticeText()
			{
			return StringEncoding.Decode("pOrsunFojirtTuflDoiSo reWr2aowytufgo4Sa AenlbbFidgSnlaDTe UtycrartRnoopCgVon");
			}

		[DebuggerHidden]
		internal static string GetDirectiveNoticeText()
			{
			return StringEncoding.Decode("le#httrikws ddnevrmeoppmuait# wnbedembm dsnacha xnvoeigtsiadnEY sewehroFr eseifhttn dfaos rtrirmfiklf deanoiile bm#udmoipxratmj kedhaTObst");
			}

		/// <summary>
		/// Returns the same "..." placeholder that the add methods replace with an extension.
		/// </summary>
		[DebuggerHidden]
		internal static string GetEllipsis()
			{
			return "...";
			}
		#endregion

		#region Parse Errors

		/// <summary>
		/// Nothing happens while App.DoScan is set. Filtering is switched off first, and it stays
		/// off, so the to-do cannot be swallowed. A mid-line error writes the to-do and the
		/// original line into the snippet at once; at end of line both are queued in the pending
		/// list instead.
		/// </summary>
		internal static void HandleParseError(StringBuilder CodeSnippetStringBuilder, bool isEndOfLine, Exception e)
			{
			if (App.DoScan)
				return;

			FilterMessagesFlag = false;
			if (!isEndOfLine)
				{
				StatusList.AddAStatusMessage(CodeSnippetStringBuilder, ConversionErrorLogger.LogType.ToDo, "The following line could not be converted:");
				CodeSnippetStringBuilder.Append(StringFunctions.NewLine + ORIGINAL_LINE_Text);
				}
			else
				{
				StatusList.AddAStatusMessage(ConversionErrorLogger.LogType.ToDo, "The following line could not be converted:");
				StatusList.IncludeCommentWithOriginalText();
				}
			}

		/// <summary>
		/// Always takes the immediate, in-snippet path of HandleParseError.
		/// </summary>
		internal static void HandleParseErrorThatIsDisplayed(StringBuilder CodeSnippetStringBuilder)
			{
			if (App.DoScan)
				return;

			FilterMessagesFlag = false;
			StatusList.AddAStatusMessage(CodeSnippetStringBuilder, ConversionErrorLogger.LogType.ToDo, "The following line could not be converted:");
			CodeSnippetStringBuilder.Append(StringFunctions.NewLine + ORIGINAL_LINE_Text);
			}

		/// <summary>
		/// Behaves exactly like HandleParseErrorThatIsDisplayed, including appending the original
		/// line.
		/// </summary>
		internal static void HandleParseErrorWithoutComment(StringBuilder CodeSnippetStringBuilder)
			{
			if (App.DoScan)
				return;

			FilterMessagesFlag = false;
			StatusList.AddAStatusMessage(CodeSnippetStringBuilder, ConversionErrorLogger.LogType.ToDo, "The following line could not be converted:");
			CodeSnippetStringBuilder.Append(StringFunctions.NewLine + ORIGINAL_LINE_Text);
			}

		#endregion
		}
	#endregion
