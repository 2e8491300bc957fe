/*
 * Collects conversion messages in a shared static list, each prefixed by its kind, and keeps a
 * counter per kind. logError adds a message and bumps its counter, while AddOriginalLineToLog
 * appends the stored OriginalLine, which must be set first. AppendErrorsToBuilder writes every
 * entry as a comment line. clearErrors empties the list and clearErrorCounts zeroes the counters,
 * so each must be called to reset its own state.
 */
using System;
using System.Text;
using System.Collections;

class ConversionErrorLogger
{
	internal static readonly String WARNING_STRING = "INSTANT C# WARNING: ";
	internal static readonly String NOTE_STRING = "INSTANT C# NOTE: ";
	internal static readonly String TODO_STRING = "INSTANT C# TODO TASK: ";

	private static ArrayList m_declarations;
	private static int m_noteCount;
	private static int m_warningCount;
	private static int m_todoCount;
	private static string m_originalLine;
	
	internal enum LogType 
	{
		Note,
		Warning,
		ToDo
	}
	
	static ConversionErrorLogger()
	{
		m_declarations = new ArrayList();
	}

	internal static int NoteCount
	{
		get {return m_noteCount;}
	}
	
	internal static int WarningCount
	{
		get {return m_warningCount;}
	}

	internal static int ToDoCount
	{
		get {return m_todoCount;}
	}

	/// <summary>
	/// Only raises the counter for the kind and adds no message, unlike logError.
	/// </summary>
	internal static void updateCountsForType(LogType aType)
	{
		switch(aType)
		{
			case LogType.Note:
				m_noteCount++;
				break;
			case LogType.Warning:
				m_warningCount++;
				break;
			case LogType.ToDo:
				m_todoCount++;
				break;
		}
	}
		
	internal static void clearErrorCounts()
	{
		m_noteCount = 0;
		m_warningCount = 0;
		m_todoCount = 0;
	}
	
	internal static void clearErrors()
	{
		m_declarations.Clear();
	}
	
	internal static void AppendErrorsToBuilder(StringBuilder aBuilder)
	{
		// Each entry becomes its own line, so a note "x" is written as a newline followed by
		// "//INSTANT C# NOTE: x".
		for (int i = 0; i <= m_declarations.Count - 1; i++)
		{
			aBuilder.Append(StringFunctions.NewLine + "//" + m_declarations[i]);
		}
	}
	
	internal static 
	void logError(LogType aType, String message)
	{
		switch (aType)
		 {
			case LogType.Note:
				m_declarations.Add(NOTE_STRING + message);
				m_noteCount++;
				break;
			case LogType.Warning:
				m_declarations.Add(WARNING_STRING + message);
				m_warningCount++;
				break;
			case LogType.ToDo:
				m_declarations.Add(TODO_STRING + message);
				m_todoCount++;
				break;
		}

	}
	
	internal static string OriginalLine
	{
		get {return m_originalLine;}
		set {m_originalLine = value;}
	}

	internal static 
	void AddOriginalLineToLog()
	{
		// Throws if OriginalLine was never set. For example, "  a = b;  " is logged as "ORIGINAL
		// LINE: a = b".
		m_declarations.Add("ORIGINAL LINE: " + m_originalLine.Trim().TrimEnd(';'));
	}
	
}
