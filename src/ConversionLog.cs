using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Optional diagnostics: timing of each step, and the last lines parsed together with the source
/// they came from.
/// </summary>
internal static class ConversionLog
{
	const int MaxRecordedLines = 100;
	static readonly string LastLinesFile, ProcessFile;
	static List<string> RecordedLines = new List<string>();			//the most recent lines parsed
	static string LastSource = "";

	static ConversionLog()
	{
		// Both paths are fixed under the application data folder, so later runs overwrite or
		// append to the same files.
		LastLinesFile = TorbeLio.ApplicationDataFolder + Path.DirectorySeparatorChar + "last_lines_converted.txt";
		ProcessFile = TorbeLio.ApplicationDataFolder + Path.DirectorySeparatorChar + "conversion_process.txt";
	}

	internal static void DeleteProcessFile()
	{
		if (File.Exists(ProcessFile))
			File.Delete(ProcessFile);
	}

	internal static string LastLinesFilePath { get { return LastLinesFile; } }
	internal static string ProcessFilePath { get { return ProcessFile; } }

	const string RecordProcessKey = "Record conversion process";
	internal static bool RecordProcess 
	{
		get 
		{ 
			return Convert.ToBoolean(TorbeLio.GetOptionValue(RecordProcessKey, "false")); 
		}
		set 
		{ 
			TorbeLio.SetOptionValue(RecordProcessKey, value.ToString().ToLower()); 
		}
	}

	const string RecordLastLinesKey = "Record last lines parsed";
	internal static bool RecordLastLines 
	{
		get 
		{ 
			return Convert.ToBoolean(TorbeLio.GetOptionValue(RecordLastLinesKey, "false")); 
		}
		set 
		{ 
			TorbeLio.SetOptionValue(RecordLastLinesKey, value.ToString().ToLower()); 
		}
	}

	internal static void RecordStep(string step, int milliseconds, string source) 
	{
		if (RecordProcess)
			FileUtility.AppendTextFile(ProcessFile, step + " - " + source + " - " + milliseconds + " ms" + StringFunctions.NewLine, Encoding.UTF8);
	}

	internal static void RecordLine(string line, string method, string source, bool recursive) 
	{
		if (RecordLastLines)
		lock (RecordedLines) // the Cancel command writes them from the window's thread
		{
			// An empty source marks a snippet conversion rather than a file.
			if (source.Length > 0)
				LastSource = source + " - " + method + (recursive ? "(recursive)" : "");
			else
				LastSource = "snippet - " + method + (recursive ? "(recursive)" : "");
			RecordedLines.Add(line);
			// Keeps only the newest 100 lines by dropping the oldest ones.
			while (RecordedLines.Count > MaxRecordedLines)
				RecordedLines.RemoveAt(0);
		}
	}

	/// <summary>
	/// Writes the buffered lines, then a "//" line naming the last source, and clears the buffer so
	/// each write holds only new lines. The Cancel commands call it, so the file holds the lines
	/// parsed before a conversion was cancelled.
	/// </summary>
	internal static void WriteLastLines()
	{
		if (RecordLastLines && RecordedLines.Count > 0)
		lock (RecordedLines)
		{
			string s = "";
			for (int i = 0; i < RecordedLines.Count; i++)
			{
				s += StringFunctions.NewLine + RecordedLines[i];
			}
			s += StringFunctions.NewLine + "//" + LastSource;
			
			FileUtility.WriteTextFile(LastLinesFile, s, Encoding.UTF8);
			RecordedLines.Clear();
		}
	}
}
