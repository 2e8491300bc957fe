/*
 * Keeps a rolling window of the most recent converted lines in static state shared by every
 * caller. AddLine appends a line and records where it came from. SaveLines writes the window,
 * followed by that source description, to a file in the application data folder and then empties
 * the window. The static constructor fixes the file path once, before either method runs.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Com.LorriVik
{
    //------------------------------------------------------------------------------------------------------------------------
    // This saves the last several lines in the current conversion to a file.  It is used to help diagnose conversion
    // errors.
    //------------------------------------------------------------------------------------------------------------------------
    internal static class LastLinesConverted
    {
        private static readonly string LastLinesFilePath;
        private const int MaxLines = 75;
        private static List<string> Lines = new List<string>();
        private static string SourceDescription = "";
        internal static void AddLine(string line, string context, string fileName, bool recursive)
        {
            // Only the description from the latest call is kept; an empty file name marks the
            // source as a snippet.
            if (fileName.Length > 0)
                SourceDescription = fileName + " - " + context + (recursive ? "(recursive)" : "");
            else
                SourceDescription = "snippet - " + context + (recursive ? "(recursive)" : "");
            Lines.Add(line);

            // Drops the oldest entries so at most MaxLines remain; adding a 76th line removes the
            // first one.
            while (Lines.Count > MaxLines)
                Lines.RemoveAt(0);
        }
        //----------------------------------------------------------------------------------------------------------------
        internal static void SaveLines()
        {
            // With nothing recorded, no file is written at all.
            if (Lines.Count > 0)
            {
                string text = "";
                for (int index = 0; index < Lines.Count; ++index)
                    text += _g1238._g1243 + Lines[index];
                text += _g1238._g1243 + _g1888._g1891 + SourceDescription;

                _g301._g304(LastLinesFilePath, text, Encoding.UTF8);
                // Clearing after a save means the next save holds only lines added since.
                Lines.Clear();
            }
        }
        static LastLinesConverted()
        {
            LastLinesFilePath = TorbeLio.ApplicationDataFolder + Path.DirectorySeparatorChar + "last_lines_converted.txt";
        }
    }
}
