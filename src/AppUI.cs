/*
 * Static UI helpers for a Windows Forms program that can also run from the command line. MainForm
 * holds the main window. The message-box helpers use it as owner when it is set, and ShowConsoleUI
 * restores it when console output is turned off. DisplayToMessageBoxOrConsole sends text to the
 * attached console or to a box, following that same flag. The other methods wrap the font, file
 * and folder dialogs, read a saved font from options, bold headings in the license text and shade
 * list rows.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.IO;



using System.Runtime.InteropServices; // for AttachConsole

using System.Diagnostics; // for DebuggerHidden


internal static class AppUI
{
    /// <summary>
    /// With -1 the process attaches to its parent's console, so Console.WriteLine reaches the
    /// command window it was started from; the returned success flag is not checked.
    /// </summary>
    [DllImport("kernel32.dll")]
    private static extern bool AttachConsole(int dwProcessId);


    /// <summary>
    /// Null until MainForm is assigned; until then the message-box helpers show unowned boxes, and
    /// ExitApplication would throw on the null reference.
    /// </summary>
    static frmMain frmMain = null;

    internal static frmMain MainForm
    {
        get { return frmMain; }
        set { frmMain = value; }
    }

    /// <summary>
    /// Set by Main when the program was started with arguments (a command-line conversion).
    /// </summary>
    internal static bool EnvIsBatchConversion;

    static bool _ShowConsoleUI = false;

    internal static bool ShowConsoleUI
    {
        get
        {
            return _ShowConsoleUI;
        }
        // Only a change from true to false restores the main window: normal size, theme, a line
        // break on the console, then the title. The field is assigned after that block, so
        // ShowConsoleUI still reads true while ChangeTheme and SetTitle run. Each assignment of
        // true calls AttachConsole again.
        set
        {
            if (_ShowConsoleUI && !value)
            {

                if (frmMain != null)
                {
                    frmMain.WindowState = System.Windows.Forms.FormWindowState.Normal;
                    frmMain.ChangeTheme();
                    Console.WriteLine();
                    frmMain.SetTitle();
                }
            }

            _ShowConsoleUI = value;

            if (_ShowConsoleUI)
                AttachConsole(-1);
        }
    }


    // Posted to the window: a command-line conversion calls this from the window's Load, and the
    // exit then runs once Application.Run has shown the window.
    internal static void ExitApplication() { frmMain.BeginInvoke(new MethodInvoker(Application.Exit)); }


    internal static void DoEvents() { Application.DoEvents(); }


    /// <summary>
    /// True while a request to the vendor site is open (ConnectionList counts them).
    /// </summary>
    internal static bool WebCheckInProgress { get { return ConnectionList.Count > 0; } }


    /// <summary>
    /// With a main window set, the box is owned by it and modal to it; the caption is the product
    /// name in every case.
    /// </summary>
    [DebuggerHidden]
    internal static void DisplayMessageBox(string msg)
    {
        if (frmMain == null)
            System.Windows.Forms.MessageBox.Show(msg, App.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        else
            System.Windows.Forms.MessageBox.Show(frmMain, msg, App.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
    }


    [DebuggerHidden]
    internal static void DisplayMessageBox(Form self, string msg) { System.Windows.Forms.MessageBox.Show(self, msg, App.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information); }


    /// <summary>
    /// defaultIsYes picks the focused button (Button1 is Yes, Button2 is No), so Enter selects that
    /// answer; the result is true only when Yes was chosen.
    /// </summary>
    [DebuggerHidden]
    internal static bool DisplayYesNoMessageBox(Form self, string msg, bool defaultIsYes)
    {
        if (defaultIsYes)
            return System.Windows.Forms.MessageBox.Show(self, msg, App.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
        else
            return System.Windows.Forms.MessageBox.Show(self, msg, App.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
    }


    [DebuggerHidden]
    internal static void DisplayErrorMessageBox(string msg)
    {
        if (frmMain == null)
            System.Windows.Forms.MessageBox.Show(msg, App.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        else
            System.Windows.Forms.MessageBox.Show(frmMain, msg, App.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }


    [DebuggerHidden]
    internal static void DisplayErrorMessageBox(Form self, string msg) { System.Windows.Forms.MessageBox.Show(self, msg, App.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error); }


    [DebuggerHidden]
    internal static void DisplayApplicationErrorMessageBox(string msg)
    {
        if (frmMain == null)
            System.Windows.Forms.MessageBox.Show(msg, App.ProductName + " Application Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        else
            System.Windows.Forms.MessageBox.Show(frmMain, msg, App.ProductName + " Application Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
    }


    internal static void DisplayToMessageBoxOrConsole(string msg)
    {
        if (_ShowConsoleUI)
            Console.WriteLine(msg);
        else
            DisplayMessageBox(msg);
    }


    /// <summary>
    /// Reads family, style and size options, defaulting to Consolas, Regular and 10.2. A null
    /// result means either that the stored values equal those defaults or that the font could not
    /// be built. Style and size are parsed before the try block, so an unknown style name or a
    /// non-numeric size throws instead of returning null. Example: "Arial", "Bold", "12" gives
    /// Arial 12 pt bold.
    /// </summary>
    internal static Font GetSavedFont(string fontFamilyItem, string fontStyleItem, string fontSizeItem)
    {
        string settingFontFamily = TorbeLio.GetOptionValue(fontFamilyItem, "Consolas");
        FontStyle settingFontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), TorbeLio.GetOptionValue(fontStyleItem, FontStyle.Regular.ToString()));
        float settingFontSize = Convert.ToSingle(TorbeLio.GetOptionValue(fontSizeItem, (10.2F).ToString()));

        try
        {
            Font fnt = new Font(new FontFamily(settingFontFamily), settingFontSize, settingFontStyle);

            if (settingFontFamily == "Consolas" && settingFontStyle == FontStyle.Regular && settingFontSize == (10.2F))
                return null;
            else
                return fnt;

        }
        catch (Exception) { }

        // Reached when the FontFamily or Font constructor throws, for instance for a family that
        // is not installed.
        return null;
    }


    /// <summary>
    /// Opens on the given font, limited to face, style and size of existing fonts; returns the
    /// picked font, or null on cancel.
    /// </summary>
    internal static Font FontSelected(Font fnt, Form self)
    {
        using (FontDialog fd = new FontDialog())
        {
            fd.Font = fnt;

            fd.ShowEffects = false;
            fd.ShowColor = false;
            fd.AllowScriptChange = false;
            fd.AllowVerticalFonts = false;
            fd.AllowVectorFonts = false;
            fd.FontMustExist = true;

            if (fd.ShowDialog(self) == DialogResult.OK)
                return fd.Font;
            else
                return null;
        }
    }


    /// <summary>
    /// A non-empty iname is preselected and idir is then ignored; idir is used only when iname is
    /// empty and the folder exists. Both strings must be non-null. The dialog asks before
    /// overwriting and appends DefaultExt to a name typed without an extension; an empty string
    /// means cancelled.
    /// </summary>
    internal static string SaveFileSelected(string caper, string fltr, string dflt, string idir, string iname, Form self)
    {
        using (SaveFileDialog sf = new SaveFileDialog())
        {
            sf.Title = caper;
            sf.Filter = fltr;
            sf.DefaultExt = dflt;
            sf.RestoreDirectory = true;
            sf.OverwritePrompt = true;
            sf.AddExtension = true;

            if (iname.Length > 0)
                sf.FileName = iname;

            else if (idir.Length > 0 && Directory.Exists(idir))
                sf.InitialDirectory = idir;

            if (sf.ShowDialog(self) == DialogResult.OK)
                return sf.FileName;

            return "";
        }
    }


    /// <summary>
    /// Unlike SaveFileSelected, iname is preselected only if that file exists, otherwise idir is
    /// tried; only existing files can be chosen, and an empty string means cancelled.
    /// </summary>
    internal static string OpenFileSelected(string caper, string fltr, string dflt, string idir, string iname, Form self)
    {
        using (OpenFileDialog of = new OpenFileDialog())
        {
            of.Title = caper;
            of.Filter = fltr;
            of.DefaultExt = dflt;
            of.RestoreDirectory = true;
            of.CheckFileExists = true;
            of.CheckPathExists = true;
            of.AddExtension = true;

            if (iname.Length > 0 && System.IO.File.Exists(iname))
                of.FileName = iname;

            else if (idir.Length > 0 && Directory.Exists(idir))
                of.InitialDirectory = idir;

            if (of.ShowDialog(self) == DialogResult.OK)
                return of.FileName;

            return "";
        }
    }


    /// <summary>
    /// idir is preselected only when it exists; an empty string means cancelled.
    /// </summary>
    internal static string FolderSelected(string caper, string idir, bool showNew, Form self)
    {
        using (FolderBrowserDialog fd = new FolderBrowserDialog())
        {
            fd.Description = caper;
            fd.ShowNewFolderButton = showNew;

            if (Directory.Exists(idir))
                fd.SelectedPath = idir;

            if (fd.ShowDialog(self) == DialogResult.OK)
                return fd.SelectedPath;

            return "";
        }
    }


    /// <summary>
    /// Collapsing each CRLF to one CR keeps every line break one character long, so offsets found
    /// with IndexOf in Agreement match the positions RichTextBox.Select uses. Only the first
    /// occurrence of each heading is bolded. Every heading must be present, since IndexOf returns
    /// -1 for a missing one and Select rejects a negative start.
    /// </summary>
    internal static void DisplayFormattedAgreement(RichTextBox rtb, string appLogo, string appName)
    {
        string Agreement = EUAText.LicenseText(appLogo, appName).Replace("\r\n", "\r");

        string[] boldText = new string[] { "License Agreement", "Use of the Software", "Governing Law", "Disclaimer of Warranty" };

        //select an area and turn it into bold text
        rtb.Text = Agreement;

        int Location;
        foreach (string boldItem in boldText)
        {
            Location = Agreement.IndexOf(boldItem, StringComparison.Ordinal);
            rtb.Select(Location, boldItem.Length);
            rtb.SelectionFont = new Font(rtb.SelectionFont, FontStyle.Bold);
        }
    }


    /// <summary>
    /// Rows 0, 2, 4 keep the window colour and rows 1, 3, 5 turn light blue; the finally block
    /// makes EndUpdate run even if an assignment throws, so redrawing always resumes.
    /// </summary>
    internal static void LightenListviewRows(ListView lv)
    {
        lv.BeginUpdate();

        try
        {
            for (int i = 0; i < lv.Items.Count; i++)
            {
                if (i % 2 == 0)
                    lv.Items[i].BackColor = SystemColors.Window;
                else
                    lv.Items[i].BackColor = Color.LightBlue;
            }
        }
        finally { lv.EndUpdate(); }
    }

}
