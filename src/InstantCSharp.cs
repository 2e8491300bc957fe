/*
 * Stores converter settings and per-edition agreement acceptance through z_a243 calls under fixed
 * section and key names. It also provides three Windows Forms dialogs: an ordering prompt, an
 * agreement viewer that can also ask for acceptance, and a list of marker lines found in converted
 * files. ConverterOptions loads every setting once in its static constructor, and callers change
 * values through the static properties. Nothing reaches z_a243.z_a244 until Save is called.
 * AgreementStatus and AgreementForm both branch on z_a129.z_a131 to pick which key or panel
 * applies. DemoNagForm and AgreementForm block inside their constructors because they call
 * ShowDialog there.
 */
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
/// <summary>
/// Holds every converter setting as a static field shared by the whole process; each one is read on
/// first use of the class and written back only by Save.
/// </summary>
class ConverterOptions
{
	private const string OptionsSection = "Options";
	private const string TabSizeKey = "Tab Size";
	private const string DefaultVbProjectDirKey = "Default VB Project Dir";
	private const string DefaultCSharpProjectDirKey = "Default CSharp Project Dir";
	private const string ConvertStringFunctionsKey = "Convert String Functions";
	private const string ConvertIIfStatementsKey = "Convert IIf Statements";
	private const string ConvertMsgBoxStatementsKey = "Convert MsgBox Statements";
	private const string InsertReDimPreserveNotesKey = "Insert ReDim Preserve Notes";
	private const string InsertForLoopNotesKey = "Insert For Loop Notes";
	private const string InsertSelectCaseNotesKey = "Insert Select Case Notes";
	private const string InsertEventHandlerNotesKey = "Insert Event Handler Notes";
	private const string InsertInterfaceImplementingMethodNotesKey = "Insert Interface Implementing Method Notes";
	private const string InsertIIfNotesKey = "Insert IIF Notes";
	private static int tabSize;
	private static string defaultVbProjectDir;
	private static string defaultCSharpProjectDir;
	private static bool convertStringFunctions;
	private static bool convertIIfStatements;
	private static bool convertMsgBoxStatements;
	private static bool insertReDimPreserveNotes;
	private static bool insertForLoopNotes;
	private static bool insertSelectCaseNotes;
	private static bool insertEventHandlerNotes;
	private static bool insertInterfaceImplementingMethodNotes;
	private static bool insertIIfNotes;

	/// <summary>
	/// Runs once, before the first member access. Each field passes its key and a fallback string
	/// to z_a243.z_a245 and converts the result. If a stored tab size is not numeric, or a flag is
	/// neither a boolean word nor a number, Conversions throws; this surfaces as a
	/// TypeInitializationException and leaves the class unusable for the rest of the process.
	/// </summary>
	static ConverterOptions()
	{
		tabSize = Conversions.ToInteger(z_a243.z_a245("Instant CSharp", ConverterOptions.OptionsSection, ConverterOptions.TabSizeKey, "4"));
		// The two directory settings are kept as raw strings with no conversion, so whatever text
		// comes back is used as is.
		defaultVbProjectDir = z_a243.z_a245("Instant CSharp", ConverterOptions.OptionsSection, ConverterOptions.DefaultVbProjectDirKey, "c:\\");
		defaultCSharpProjectDir = z_a243.z_a245("Instant CSharp", ConverterOptions.OptionsSection, ConverterOptions.DefaultCSharpProjectDirKey, "c:\\");
		convertStringFunctions = Conversions.ToBoolean(z_a243.z_a245("Instant CSharp", ConverterOptions.OptionsSection, ConverterOptions.ConvertStringFunctionsKey, "true"));
		convertIIfStatements = Conversions.ToBoolean(z_a243.z_a245("Instant CSharp", ConverterOptions.OptionsSection, ConverterOptions.ConvertIIfStatementsKey, "true"));
		convertMsgBoxStatements = Conversions.ToBoolean(z_a243.z_a245("Instant CSharp", ConverterOptions.OptionsSection, ConverterOptions.ConvertMsgBoxStatementsKey, "true"));
		insertReDimPreserveNotes = Conversions.ToBoolean(z_a243.z_a245("Instant CSharp", ConverterOptions.OptionsSection, ConverterOptions.InsertReDimPreserveNotesKey, "true"));
		insertForLoopNotes = Conversions.ToBoolean(z_a243.z_a245("Instant CSharp", ConverterOptions.OptionsSection, ConverterOptions.InsertForLoopNotesKey, "true"));
		insertSelectCaseNotes = Conversions.ToBoolean(z_a243.z_a245("Instant CSharp", ConverterOptions.OptionsSection, ConverterOptions.InsertSelectCaseNotesKey, "true"));
		insertEventHandlerNotes = Conversions.ToBoolean(z_a243.z_a245("Instant CSharp", ConverterOptions.OptionsSection, ConverterOptions.InsertEventHandlerNotesKey, "true"));
		insertInterfaceImplementingMethodNotes = Conversions.ToBoolean(z_a243.z_a245("Instant CSharp", ConverterOptions.OptionsSection, ConverterOptions.InsertInterfaceImplementingMethodNotesKey, "true"));
		insertIIfNotes = Conversions.ToBoolean(z_a243.z_a245("Instant CSharp", ConverterOptions.OptionsSection, ConverterOptions.InsertIIfNotesKey, "true"));
	}

	/// <summary>
	/// Writes every setting back under the same section and keys the static constructor reads, so a
	/// later run sees the changed values. Booleans are written as lower-case "true" or "false",
	/// which Conversions.ToBoolean reads back; a tab size of 8 is written as "8". Property setters
	/// alone change only memory.
	/// </summary>
	internal static void Save()
	{
		z_a243.z_a244("Instant CSharp", ConverterOptions.OptionsSection, ConverterOptions.TabSizeKey, ConverterOptions.tabSize.ToString());
		z_a243.z_a244("Instant CSharp", ConverterOptions.OptionsSection, ConverterOptions.DefaultVbProjectDirKey, ConverterOptions.defaultVbProjectDir);
		z_a243.z_a244("Instant CSharp", ConverterOptions.OptionsSection, ConverterOptions.DefaultCSharpProjectDirKey, ConverterOptions.defaultCSharpProjectDir);
		z_a243.z_a244("Instant CSharp", ConverterOptions.OptionsSection, ConverterOptions.ConvertStringFunctionsKey, ConverterOptions.convertStringFunctions.ToString().ToLower());
		z_a243.z_a244("Instant CSharp", ConverterOptions.OptionsSection, ConverterOptions.ConvertIIfStatementsKey, ConverterOptions.convertIIfStatements.ToString().ToLower());
		z_a243.z_a244("Instant CSharp", ConverterOptions.OptionsSection, ConverterOptions.ConvertMsgBoxStatementsKey, ConverterOptions.convertMsgBoxStatements.ToString().ToLower());
		z_a243.z_a244("Instant CSharp", ConverterOptions.OptionsSection, ConverterOptions.InsertReDimPreserveNotesKey, ConverterOptions.insertReDimPreserveNotes.ToString().ToLower());
		z_a243.z_a244("Instant CSharp", ConverterOptions.OptionsSection, ConverterOptions.InsertForLoopNotesKey, ConverterOptions.insertForLoopNotes.ToString().ToLower());
		z_a243.z_a244("Instant CSharp", ConverterOptions.OptionsSection, ConverterOptions.InsertSelectCaseNotesKey, ConverterOptions.insertSelectCaseNotes.ToString().ToLower());
		z_a243.z_a244("Instant CSharp", ConverterOptions.OptionsSection, ConverterOptions.InsertEventHandlerNotesKey, ConverterOptions.insertEventHandlerNotes.ToString().ToLower());
		z_a243.z_a244("Instant CSharp", ConverterOptions.OptionsSection, ConverterOptions.InsertInterfaceImplementingMethodNotesKey, ConverterOptions.insertInterfaceImplementingMethodNotes.ToString().ToLower());
		z_a243.z_a244("Instant CSharp", ConverterOptions.OptionsSection, ConverterOptions.InsertIIfNotesKey, ConverterOptions.insertIIfNotes.ToString().ToLower());
	}

	internal static string DefaultVbProjectDir
	{
		get
		{
			return ConverterOptions.defaultVbProjectDir;
		}
		set
		{
			ConverterOptions.defaultVbProjectDir = value;
		}
	}

	internal static string DefaultCSharpProjectDir
	{
		get
		{
			return ConverterOptions.defaultCSharpProjectDir;
		}
		set
		{
			ConverterOptions.defaultCSharpProjectDir = value;
		}
	}

	internal static bool ConvertStringFunctions
	{
		get
		{
			return ConverterOptions.convertStringFunctions;
		}
		set
		{
			ConverterOptions.convertStringFunctions = value;
		}
	}

	internal static bool ConvertIIfStatements
	{
		get
		{
			return ConverterOptions.convertIIfStatements;
		}
		set
		{
			ConverterOptions.convertIIfStatements = value;
		}
	}

	internal static bool ConvertMsgBoxStatements
	{
		get
		{
			return ConverterOptions.convertMsgBoxStatements;
		}
		set
		{
			ConverterOptions.convertMsgBoxStatements = value;
		}
	}

	internal static bool InsertReDimPreserveNotes
	{
		get
		{
			return ConverterOptions.insertReDimPreserveNotes;
		}
		set
		{
			ConverterOptions.insertReDimPreserveNotes = value;
		}
	}

	internal static bool InsertForLoopNotes
	{
		get
		{
			return ConverterOptions.insertForLoopNotes;
		}
		set
		{
			ConverterOptions.insertForLoopNotes = value;
		}
	}

	internal static bool InsertSelectCaseNotes
	{
		get
		{
			return ConverterOptions.insertSelectCaseNotes;
		}
		set
		{
			ConverterOptions.insertSelectCaseNotes = value;
		}
	}

	internal static bool InsertEventHandlerNotes
	{
		get
		{
			return ConverterOptions.insertEventHandlerNotes;
		}
		set
		{
			ConverterOptions.insertEventHandlerNotes = value;
		}
	}

	internal static bool InsertInterfaceImplementingMethodNotes
	{
		get
		{
			return ConverterOptions.insertInterfaceImplementingMethodNotes;
		}
		set
		{
			ConverterOptions.insertInterfaceImplementingMethodNotes = value;
		}
	}

	internal static bool InsertIIfNotes
	{
		get
		{
			return ConverterOptions.insertIIfNotes;
		}
		set
		{
			ConverterOptions.insertIIfNotes = value;
		}
	}

	/// <summary>
	/// Any int is accepted and later saved as given, including zero or negative values.
	/// </summary>
	internal static int TabSize
	{
		get
		{
			return ConverterOptions.tabSize;
		}
		set
		{
			ConverterOptions.tabSize = value;
		}
	}
}
/// <summary>
/// Records whether the agreement was accepted, with a separate key per edition, so accepting under
/// one edition does not count for another.
/// </summary>
internal class AgreementStatus
{
	private const string AgreementSection = "Agreement";
	private const string AcceptedDemoKey = "Accepted Demo";
	private const string AcceptedSnippetKey = "Accepted Snippet";
	private const string AcceptedStandardKey = "Accepted Standard";

	/// <summary>
	/// Picks the key from z_a129.z_a131: Demo and Snippet have their own keys, and every other
	/// value, Promo included, falls to the Standard key. The fallback argument is "false".
	/// </summary>
	internal static bool IsAccepted()
	{
		bool result;
		if (z_a129.z_a131 == z_a129.z_a130.Demo)
		{
			result = Conversions.ToBoolean(z_a243.z_a245("Instant CSharp", AgreementStatus.AgreementSection, AgreementStatus.AcceptedDemoKey, "false"));
		}
		else if (z_a129.z_a131 == z_a129.z_a130.Snippet)
		{
			result = Conversions.ToBoolean(z_a243.z_a245("Instant CSharp", AgreementStatus.AgreementSection, AgreementStatus.AcceptedSnippetKey, "false"));
		}
		else
		{
			result = Conversions.ToBoolean(z_a243.z_a245("Instant CSharp", AgreementStatus.AgreementSection, AgreementStatus.AcceptedStandardKey, "false"));
		}
		return result;
	}

	/// <summary>
	/// Uses the same edition-to-key choice as IsAccepted, so after this call a later IsAccepted
	/// under the same edition reads "true". Nothing here sets a key back to false.
	/// </summary>
	internal static void SetAccepted()
	{
		if (z_a129.z_a131 == z_a129.z_a130.Demo)
		{
			z_a243.z_a244("Instant CSharp", AgreementStatus.AgreementSection, AgreementStatus.AcceptedDemoKey, "true");
		}
		else if (z_a129.z_a131 == z_a129.z_a130.Snippet)
		{
			z_a243.z_a244("Instant CSharp", AgreementStatus.AgreementSection, AgreementStatus.AcceptedSnippetKey, "true");
		}
		else
		{
			z_a243.z_a244("Instant CSharp", AgreementStatus.AgreementSection, AgreementStatus.AcceptedStandardKey, "true");
		}
	}
}
/// <summary>
/// Modal prompt that shows a caller-supplied message above a fixed ordering line and a link.
/// </summary>
internal class DemoNagForm : Form
{
	private Button cmdClose;
	private LinkLabel linkWebsite;
	private Label lblOrder;
	private Label lblMessage;
	private Container components = null;

	/// <summary>
	/// ShowDialog runs inside the constructor, so creating the form blocks until it closes. The
	/// caller's message replaces the designer text only because it is assigned after
	/// InitializeComponent.
	/// </summary>
	internal DemoNagForm(string message)
	{
		this.InitializeComponent();
		this.lblMessage.Text = message;
		this.ShowDialog();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds the four controls. cmdClose is also the CancelButton, so Escape closes the dialog
	/// just as clicking Close does.
	/// </summary>
	private void InitializeComponent()
	{
		this.lblMessage = new Label();
		this.cmdClose = new Button();
		this.linkWebsite = new LinkLabel();
		this.lblOrder = new Label();
		this.SuspendLayout();
		this.lblMessage.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.lblMessage.Location = new Point(8, 8);
		this.lblMessage.Name = "lblMessage";
		this.lblMessage.Size = new Size(408, 28);
		this.lblMessage.TabIndex = 6;
		this.lblMessage.Text = "This is the Demo Edition of Instant C#...";
		this.cmdClose.DialogResult = DialogResult.Cancel;
		this.cmdClose.Location = new Point(324, 64);
		this.cmdClose.Name = "cmdClose";
		this.cmdClose.Size = new Size(92, 23);
		this.cmdClose.TabIndex = 8;
		this.cmdClose.Text = "Close";
		this.cmdClose.Click += new EventHandler(this.cmdClose_Click);
		this.linkWebsite.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.linkWebsite.Location = new Point(8, 60);
		this.linkWebsite.Name = "linkWebsite";
		this.linkWebsite.Size = new Size(236, 16);
		this.linkWebsite.TabIndex = 10;
		this.linkWebsite.TabStop = true;
		this.linkWebsite.Text = "www.converter-vendor.example";
		this.linkWebsite.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkWebsite_LinkClicked);
		this.lblOrder.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.lblOrder.Location = new Point(8, 40);
		this.lblOrder.Name = "label2";
		this.lblOrder.Size = new Size(408, 16);
		this.lblOrder.TabIndex = 11;
		this.lblOrder.Text = "To order the Standard Edition of Instant C#, visit our website:";
		this.AcceptButton = this.linkWebsite;
		this.AutoScaleBaseSize = new Size(5, 13);
		this.CancelButton = this.cmdClose;
		this.ClientSize = new Size(424, 94);
		this.Controls.AddRange(new Control[]
		{
			this.lblOrder,
			this.linkWebsite,
			this.cmdClose,
			this.lblMessage
		});
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmDemoNag";
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "Order Instant C#";
		this.ResumeLayout(false);
	}

	private void cmdClose_Click(object sender, EventArgs e)
	{
		base.Close();
	}

	/// <summary>
	/// Marks the link visited and hands the link text to Process.Start, which opens it through the
	/// shell.
	/// </summary>
	private void linkWebsite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		this.linkWebsite.LinkVisited = true;
		System.Diagnostics.Process.Start("www.converter-vendor.example");
	}
}
internal partial class AgreementForm : Form
{
	/// <summary>
	/// Set only by cmdOk_Click; it stays false when the dialog closes any other way.
	/// </summary>
	private bool accepted = false;
	private RadioButton rbAccept;
	private RadioButton rbDecline;
	private Button cmdOk;
	private Button cmdClose;
	private Panel pnlStandardAgreement;
	private PictureBox picStandardAgreement;
	private Panel pnlDemoAgreement;
	private PictureBox picDemoAgreement;
	private Container components = null;

	/// <summary>
	/// Read-only view: all choice buttons are hidden, and the visible agreement panel is stretched
	/// to the form height minus 50 pixels to take the room the buttons used. Demo stretches the
	/// demo panel, and every other edition stretches the standard panel. Blocks in ShowDialog.
	/// </summary>
	internal AgreementForm()
	{
		this.InitializeComponent();
		this.ApplyEdition();
		this.rbAccept.Visible = false;
		this.rbDecline.Visible = false;
		this.cmdClose.Visible = false;
		this.cmdOk.Visible = false;
		if (z_a129.z_a131 == z_a129.z_a130.Demo)
		{
			this.pnlDemoAgreement.Height = base.Height - 50;
		}
		else
		{
			this.pnlStandardAgreement.Height = base.Height - 50;
		}
		this.ShowDialog();
	}

	/// <summary>
	/// Asking view: shows accept, decline, OK and Close, keeps the form on top and blocks in
	/// ShowDialog. Once the form closes, the caller's variable gets true only if OK was clicked
	/// with Accept checked. Closing through the Close button or the title bar leaves it false.
	/// </summary>
	internal AgreementForm(ref bool accepted)
	{
		this.InitializeComponent();
		this.ApplyEdition();
		this.rbAccept.Visible = true;
		this.rbDecline.Visible = true;
		this.cmdClose.Visible = true;
		this.cmdOk.Visible = true;
		base.TopMost = true;
		this.ShowDialog();
		accepted = this.accepted;
	}

	/// <summary>
	/// Appends an edition suffix to the title and hides the panel that does not apply. Demo hides
	/// the standard panel, while Promo, Snippet, Standard and any other value hide the demo panel.
	/// </summary>
	private void ApplyEdition()
	{
		if (z_a129.z_a131 == z_a129.z_a130.Demo)
		{
			base.Text += " (Demo Edition)";
			this.pnlStandardAgreement.Visible = false;
		}
		else if (z_a129.z_a131 == z_a129.z_a130.Promo)
		{
			base.Text += " (Promotional Edition)";
			this.pnlDemoAgreement.Visible = false;
		}
		else if (z_a129.z_a131 == z_a129.z_a130.Snippet)
		{
			base.Text += " (Snippet Edition)";
			this.pnlDemoAgreement.Visible = false;
		}
		else
		{
			base.Text += " (Standard Edition)";
			this.pnlDemoAgreement.Visible = false;
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void cmdClose_Click(object sender, EventArgs e)
	{
		base.Close();
	}

	/// <summary>
	/// Takes the radio state at the moment OK is pressed; choosing Decline, or neither option,
	/// records false.
	/// </summary>
	private void cmdOk_Click(object sender, EventArgs e)
	{
		this.accepted = this.rbAccept.Checked;
		base.Close();
	}
}
/// <summary>
/// Lists each line in each given file that carries one of three marker prefixes; the caller must
/// show the form itself.
/// </summary>
internal class NotesAndWarningsForm : Form
{
	private ColumnHeader colFile;
	private ColumnHeader colLineNumber;
	private ColumnHeader colComment;
	private ListView lsvMessages;
	private Container components = null;

	/// <summary>
	/// For each path, the whole file is read as ASCII, split on '\n' and scanned. Each matching
	/// line becomes a row of file name, 1-based line number and the line text with its trailing
	/// '\r' removed, so CRLF files display without stray characters. For example, a marker on the
	/// third line of a.cs adds the row a.cs, 3, text. A path that cannot be opened throws out of
	/// the constructor. Non-ASCII bytes decode as '?'.
	/// </summary>
	internal NotesAndWarningsForm(string[] filePaths)
	{
		this.InitializeComponent();
		System.IO.FileStream fileStream = null;
		System.IO.StreamReader streamReader = null;
		for (int i = 0; i < filePaths.Length; i++)
		{
			fileStream = new System.IO.FileStream(filePaths[i], System.IO.FileMode.Open, System.IO.FileAccess.Read);
			streamReader = new System.IO.StreamReader(fileStream, System.Text.Encoding.ASCII);
			string text = streamReader.ReadToEnd();
			// Closing the reader also closes fileStream.
			streamReader.Close();
			System.IO.FileInfo fileInfo = new System.IO.FileInfo(filePaths[i]);
			string name = fileInfo.Name;
			string[] lines = text.Split(new char[]
			{
				'\n'
			});
			for (int j = 0; j < lines.Length; j++)
			{
				// The markers may appear anywhere in the line and match case-sensitively; a line
				// holding two markers still gives only one row.
				if (lines[j].IndexOf("INSTANT C# WARNING: ") >= 0 || lines[j].IndexOf("INSTANT C# NOTE: ") >= 0 || lines[j].IndexOf("INSTANT C# TODO TASK: ") >= 0)
				{
					System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(name);
					int lineNumber = j + 1;
					item.SubItems.Add(lineNumber.ToString());
					item.SubItems.Add(lines[j].TrimEnd(new char[]
					{
						'\r'
					}));
					this.lsvMessages.Items.Add(item);
				}
			}
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// With Sorting set to Ascending, the ListView orders rows by their first column, the file
	/// name, not by line number.
	/// </summary>
	private void InitializeComponent()
	{
		this.lsvMessages = new ListView();
		this.colFile = new ColumnHeader();
		this.colLineNumber = new ColumnHeader();
		this.colComment = new ColumnHeader();
		this.SuspendLayout();
		this.lsvMessages.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.lsvMessages.Columns.AddRange(new ColumnHeader[]
		{
			this.colFile,
			this.colLineNumber,
			this.colComment
		});
		this.lsvMessages.Location = new Point(8, 8);
		this.lsvMessages.MultiSelect = false;
		this.lsvMessages.Name = "lsvMessages";
		this.lsvMessages.Size = new Size(680, 340);
		this.lsvMessages.Sorting = SortOrder.Ascending;
		this.lsvMessages.TabIndex = 31;
		this.lsvMessages.View = View.Details;
		this.colFile.Text = "File";
		this.colFile.Width = 150;
		this.colLineNumber.Text = "Line Number";
		this.colLineNumber.Width = 80;
		this.colComment.Text = "Comment";
		this.colComment.Width = 500;
		this.AutoScaleBaseSize = new Size(5, 13);
		this.ClientSize = new Size(696, 354);
		this.Controls.AddRange(new Control[]
		{
			this.lsvMessages
		});
		this.MinimizeBox = false;
		this.Name = "frmNotesAndWarnings";
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "Notes, Warnings, & ToDo Tasks";
		this.ResumeLayout(false);
	}
}
