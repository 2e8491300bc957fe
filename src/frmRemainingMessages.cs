/*
 * Scans each listed file for comment lines containing the note, warning or to-do markers and lists
 * them by file and line. The dialog opens only if something was found; otherwise a message box
 * says there is nothing. The list can then be saved to a UTF-8 text file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

internal partial class frmRemainingMessages : Form
{
	public frmRemainingMessages(Form owner, List<string> converterStates)
	{		
		InitializeComponent();

		string convertedCode;
		// Each entry in converterStates is read as a file path, and that path is shown in the File
		// column.
		for (int i = 0; i < converterStates.Count; i++)
		{
			FileUtility.ReadTextFile(converterStates[i], out convertedCode);
			string[] codeLines = StringFunctions.SplitLines(convertedCode);
			for (int j = 0; j < codeLines.Length; j++)
			{
				// Only lines whose first non-blank characters are // are checked, so a marker
				// inside code text is not listed.
				if (codeLines[j].TrimStart().StartsWithOrdinal("//"))
				{
					if (codeLines[j].IndexOfOrdinal(ConverterSettings.NoteMessage) > -1
						|| codeLines[j].IndexOfOrdinal(ConverterSettings.WarningMessage) > -1
						|| codeLines[j].IndexOfOrdinal(ConverterSettings.ToDoMessage) > -1
						)
					{
						ListViewItem xlvi = new ListViewItem(converterStates[i]);
						int xline = (j + 1);
						xlvi.SubItems.Add(xline.ToString());
						xlvi.SubItems.Add(codeLines[j].TrimEnd(new char[]{'\r'}).Trim());
						lsvMessages.Items.Add(xlvi);
					}
				}				
			}			
		}
		if (lsvMessages.Items.Count > 0)
		{
			this.ShowDialog(owner);
		}
		else
		{
			AppUI.DisplayMessageBox(owner, "There are no remaining conversion messages for this item.");
		}
	}

	private void cmdClose_Click(object sender, EventArgs e)
	{
		this.Close();
	}

	private void cmdOutputToFile_Click(object sender, EventArgs e)
	{
		string filePath = AppUI.SaveFileSelected("Save Conversion Messages",
			"Log Files (*.txt)|*.txt|All Files (*.*)|*.*", ".txt", "", "", this);
		if (filePath.Length > 0)
		{
			string messages = "";
			string columnFile = lsvMessages.Columns[0].Text;
			string columnLineNumber = lsvMessages.Columns[1].Text;
			string columnMessage = lsvMessages.Columns[2].Text;
			foreach (ListViewItem lvi in lsvMessages.Items)
			{
				// Each message becomes three caption-and-value lines followed by a separator line.
				messages += columnFile + ": " + lvi.SubItems[0].Text + StringFunctions.NewLine
					+ columnLineNumber + ": " + lvi.SubItems[1].Text + StringFunctions.NewLine
					+ columnMessage + ": " + lvi.SubItems[2].Text + StringFunctions.NewLine
					+ "--------------------------------------------------------------------------------------" + StringFunctions.NewLine;						
			}
			FileUtility.WriteTextFile(filePath, messages, Encoding.UTF8);
		}
	}
}
