/*
 * Defines one status message entry (text, log type, and whether the original source line is echoed
 * with it). It also fills the table that maps each ConversionNote to its entry: one entry is added
 * here and the rest come from CSharp_Messages.
 */
using System.Collections.Generic;

	#region Status Type

	class Status
		{
		internal string Message;
		internal ConversionErrorLogger.LogType Type;
		internal bool DisplayMessage;

		internal Status(string theMessage, ConversionErrorLogger.LogType theStatusType, bool theDisplayMessageBool)
			{
			Message = theMessage;
			Type = theStatusType;
			DisplayMessage = theDisplayMessageBool;
			}

		#region Label Settings

		/// <summary>
		/// Builds the option name that holds a note's display setting; for example, key
		/// InvalidSyntax gives "InvalidSyntax-display message".
		/// </summary>
		internal static string LabelText(ConversionNote Key)
			{
			return Key + "-display message";
			}

		#endregion
		}
	#endregion

	/// <summary>
	/// the list of translator messages
	/// </summary>
	static class StatusMessageList
		{
		#region Status Message List

		/// <summary>
		/// StatusList's static constructor passes its empty table here, and Dictionary.Add throws
		/// if any key is added twice.
		/// </summary>
		internal static void PopulateTheList(Dictionary<ConversionNote, Status> StatusMessageList)
			{
			StatusMessageList.Add(ConversionNote.InvalidSyntax, new Status("The following line uses invalid syntax:", ConversionErrorLogger.LogType.ToDo, false));
			CSharp_Messages.Add_CSharp_Messages(StatusMessageList);
			}

		#endregion
		}
