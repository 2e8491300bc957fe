/*
 * Builds and runs the main window. The constructor and the Load, Shown and Closing handlers set up
 * menus, restore fonts, the last tab, the window layout and the pane width, and start a
 * command-line conversion when arguments are given. On the project-and-folder tab, the radio
 * buttons and path boxes are exposed as _targetFolderType, ProjectSource, FolderSource and
 * TargetFolder, which the convert, browse, history and link handlers read. Conversion work is
 * handed to ConversionCommands and SnippetConverter together with the shared _originalFiles and
 * _convertedFiles lists. The history list is rebuilt from stored entries, and enabling on the
 * snippet tab follows the text in its two panes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

internal partial class frmMain
{
    /// <summary>
    /// Settings key for the source pane width. It is written on close and read back by
    /// HandleSplitterFormResized the first time the snippet tab is laid out.
    /// </summary>
    private const string SourcePaneWidth = "Source Pane Width";
    /// <summary>
    /// Minimum width in pixels for each side of the snippet splitter, used both by the designer's
    /// splitter limits and by ResizeSourceWidth.
    /// </summary>
    private const int SPLITTER_MIN_DIST = 50;
    /// <summary>
    /// Keys for the two panes' fonts, written by the font dialogs and read in frmMain_Load; each
    /// font is stored as family, style and size.
    /// </summary>
    private const string SourceFontFamilyName = "Snippet source font family name";
    private const string SourceFontStyle = "Snippet source font style";
    private const string SourceFontSize = "Snippet source font size";
    private const string TargetFontFamilyName = "Snippet target font family name";
    private const string TargetFontStyle = "Snippet target font style";
    private const string TargetFontSize = "Snippet target font size";

    /// <summary>
    /// Source pane width divided by the snippet tab's client width. It is set when the splitter
    /// moves or when the saved width is first applied, and it scales the pane on later resizes.
    /// </summary>
    private double _paneWidthScaleFactor;
    /// <summary>
    /// Holds the history list's ListViewColumnSorter; PopulateFolderConverterHistory detaches it as
    /// ListViewItemSorter and reattaches it.
    /// </summary>
    private ListViewColumnSorter _lsvHistoryContextMenu;
    private ListViewColumnResizer _historyAutoSizer;
    /// <summary>
    /// Stays false until the Shown event, so the resize and tab-change handlers do no pane layout
    /// while the form is being built.
    /// </summary>
    private bool _shown;
    /// <summary>
    /// Command-line arguments stored by Main before the form is created; a non-empty array marks
    /// batch conversion.
    /// </summary>
    private static string[] _args;
    /// <summary>
    /// Filled by ConversionCommands.ConvertFolder through ref parameters, and read later by the
    /// view, messages and compare links for folder conversions.
    /// </summary>
    private string _sourcePath;
    private string _targetPath;
    /// <summary>
    /// Set once HandleSplitterFormResized has applied the saved pane width; after that the width
    /// comes from _paneWidthScaleFactor.
    /// </summary>
    private bool _alreadySavedScrollToSamePos;
    /// <summary>
    /// The same two list objects go to every project, solution and group conversion, and to
    /// frmCompare for the compare link.
    /// </summary>
    private List<string> _originalFiles = new List<string>();
    private List<string> _convertedFiles = new List<string>();

    internal frmMain()
    {
        InitializeComponent();
        AppUI.MainForm = this;

        // The title marks the free edition; SetTitle repeats this choice.
        if (App.IsFreemium)
            this.Text = App.ProductName + " (Free Edition)";
        else
            this.Text = App.ProductName;

        mnuCompareConvertedCodeToOriginalCode.Visible = false;
        tabMain.TabPages[0].Text = "Project && Folder Converter";
        mnuLaunchProject.Click += mnuLaunchProject_Click;
        linkLaunchConvertedProject.LinkClicked += linkLaunchConvertedProject_LinkClicked;
        // Places the two middle links at one third and two thirds of the distance set by the outer
        // links' Left values, less 20 pixels. With the designer's values of 10 and 763 the sum is
        // 773, and integer division gives 773 / 3 - 20 = 237 and 1546 / 3 - 20 = 495.
        linkLaunchConvertedProject.Left = (linkViewTargetFolder.Left + linkConversionMessages.Left) / 3 - 20;
        linkCompare.Left = 2 * (linkViewTargetFolder.Left + linkConversionMessages.Left) / 3 - 20;

        InitializeMenus();
        InitializeAggregateTab();
        // The designer's placeholder item under Samples is hidden; real samples arrive through
        // AddSample and AddSampleGroup.
        mnuSamplesHidden.Visible = false;

        if (!AppUI.EnvIsBatchConversion)
            SampleLoader.PopulateSampleMenu();

        mnuAssumedSnippetNamespacesViaMainMenu.Text = "Assumed Snippet Namespace 'Imports' Statements...";
        mnuSourceAssumedSnippetNamespaces.Text = "Assumed Snippet Namespace 'Imports' Statements...";
        // The two assumption items for using namespace std and import java.util are hidden in both
        // the main menu and the source context menu.
        mnuAssumeUsingNamespaceStdViaMainMenu.Visible = false;
        mnuSourceAssumeUsingNamespaceStd.Visible = false;
        mnuAssumeImportJavaUtilViaMainMenu.Visible = false;
        mnuSourceAssumeImportJavaUtil.Visible = false;

        // The splash is created only outside batch conversion and is closed under the same test at
        // the end; batch runs start minimized instead.
        frmSharedSplash splash = null;
        if (AppUI.EnvIsBatchConversion)
            WindowState = FormWindowState.Minimized;
        else
            splash = new frmSharedSplash(this, false);

        // The project tab is set up first because the designer selects tab 0; frmMain_Load may
        // switch to the saved tab afterwards.
        SetAggregateTabState();

        if (!AppUI.EnvIsBatchConversion)
            PopulateProjectGroups();

        ApplicationEvents.Initialize();
        TorbeLio.Ping();

        if (!AppUI.EnvIsBatchConversion)
            splash.Close();
    }

    private void OptionsMenuItem_Click(object sender, EventArgs e)
    {
        // Most commands that start work check App.WorkingInProgressAlert first and return when it
        // is true.
        if (App.WorkingInProgressAlert)
            return;

        // The page name is the item text without its trailing dots, undoing the "..." that
        // InitializeMenus appends: "Name..." looks up "Name".
        string pageName = ((ToolStripItem)sender).Text.TrimEnd(new char[] { '.' });
        Form frm = OptionsPages.CreateForm(pageName);
        // Nothing happens unless the page exists and its dialog closes with OK; settings are saved
        // only in that case.
        if (frm != null && frm.ShowDialog(this) == DialogResult.OK)
        {
            if (OptionsPages.IsProjectConversionGroups(pageName))
                PopulateProjectGroups();

            // An open snippet is converted again only when both panes already hold text, so an
            // existing result is refreshed under the new options.
            if (OptionsPages.AppliesToSnippets(pageName) && OriginalFile.Length > 0 && NewFile.Length > 0)
                SnippetConverter.ConvertSnippet("", false);

            TorbeLio.SaveSettings();
        }
    }

    private void InitializeMenus()
    {
        ToolStripMenuItem menuItem, dropDownItem;
        // Each options page gets two items, one under the Options menu and one under the toolbar's
        // drop-down, both routed to OptionsMenuItem_Click.
        foreach (OptionsPage page in OptionsPages.Pages)
        {
            menuItem = new ToolStripMenuItem(page.Name + "...");
            mnuOptionsHeader.DropDownItems.Add(menuItem);
            menuItem.Click += OptionsMenuItem_Click;

            dropDownItem = new ToolStripMenuItem(page.Name + "...");
            tbOptionsDropDown.DropDownItems.Add(dropDownItem);
            dropDownItem.Click += OptionsMenuItem_Click;

            if (page.Image != null)
            {
                menuItem.Image = page.Image;
                dropDownItem.Image = page.Image;
            }
        }

        mnuConvertProject.Text = "Convert &Project or Solution";
        mnuConvertProject.Click += mnuConvertProject_Click;
        tbOutputStructure.Visible = false;
        tbOutputLabel.Visible = false;
        tbSeparator2.Visible = false;
        tbOutputLanguage.Visible = false;

        // In the free edition only the deactivate item needs hiding, since the designer leaves the
        // order and code items visible. Otherwise SetEditionMenuItems hides those items and shows
        // deactivation.
        if (App.IsFreemium)
            mnuDeactivateRegCode.Visible = false;
        else
            SetEditionMenuItems();

        mnuSave.Text = "&Save " + App.TargetLanguageName + " Output...";
        tbSave.ToolTipText = "Save " + App.TargetLanguageName + " output";
        tbConvert.ToolTipText = "Convert " + App.SourceLanguageName + " code";
        mnuTests.Visible = false;
        mnuQuickFolderConvert.Visible = false;
        // A literal ampersand in the product name is doubled so the menu shows it instead of
        // treating it as a mnemonic.
        mnuAbout.Text = "&About " + App.ProductName.Replace("&", "&&") + "...";
        SetNewBuildButtonVisibility();
    }

    private void SetNewBuildButtonVisibility()
    {
        string latestBuildDate = App.LatestBuildDate;
        // The button shows only when both build dates are present, neither is "<not available>",
        // both parse as dates, and the latest is later than the current one. Every other case
        // hides it.
        if (latestBuildDate.Length > 0 && latestBuildDate != "<not available>")
        {
            string currentBuildDate = App.BuildDate;
            if (currentBuildDate.Length > 0 && currentBuildDate != "<not available>")
            {
                DateTime latest, current;
                if (DateTime.TryParse(latestBuildDate, out latest) && DateTime.TryParse(currentBuildDate, out current) && latest > current)
                {
                    tbNewBuild.Visible = true;
                    return;
                }
            }
        }

        tbNewBuild.Visible = false;
    }

    private void SelectAndCopyConvertedCode()
    {
        // Mono's SelectAll empties a selection that already holds all of a text ending in a line break.
        txtTargetCode.Select(0, txtTargetCode.TextLength);
        txtTargetCode.Copy();
    }

    private void SampleMenuItem_Click(object sender, EventArgs e)
    {
        // AddSample or AddSampleGroup stored the Sample object in the item's Tag.
        Sample sample = (Sample)((ToolStripItem)sender).Tag;
        SampleLoader.LoadSample(true, sample);
    }

    public void AddSample(string name, Sample sample)
    {
        ToolStripItem item = mnuSamples.DropDownItems.Add(name, null, SampleMenuItem_Click);
        item.Tag = sample;
    }

    public void AddSampleGroup(string groupName, Dictionary<string, Sample> samples)
    {
        // The group entry has no click handler; only its child items carry samples. The cast
        // expects the collection to have created a ToolStripMenuItem.
        ToolStripItem groupItem = mnuSamples.DropDownItems.Add(groupName, null, null);
        ToolStripItem item;
        foreach (KeyValuePair<string, Sample> sample in samples)
        {
            item = ((ToolStripMenuItem)groupItem).DropDownItems.Add(sample.Key, null, SampleMenuItem_Click);
            item.Tag = sample.Value;
        }
    }

    private void InitializeAggregateTab()
    {
        lblSource.Visible = false;
        // Only the project radio button's CheckedChanged is handled. It also fires when the folder
        // button takes the selection, because that unchecks this one.
        optConvertProject.CheckedChanged += radioButton_CheckedChanged;
        cmdProjectBrowse.Click += cmdProjectBrowse_Click;
        optConvertProject.Text = App.SourceLanguageName + " &project or solution:";
        optConvertFolderFiles.Text = App.SourceLanguageName + " &source folder:";
        lblTarget.Text = App.TargetLanguageName + " &target folder:";
        // The designer has already checked this button, so checking it again raises no
        // CheckedChanged; SetProjectFolderUI is therefore called directly to apply the mode.
        optConvertProject.Checked = true;
        SetProjectFolderUI();
        ShowProgressControls(false);
    }

    private void InsertFile()
    {
        if (App.WorkingInProgressAlert)
            return;

        // Inserting a file only applies to the snippet tab (index 1).
        if (tabMain.SelectedIndex != 1)
            return;

        string wildcard = "*" + App.VBNETFileExtension;
        string extension = App.VBNETFileExtension;
        string folder = UserPreferences.LastInsertFileDir;
        string path = AppUI.OpenFileSelected("Select a Code File to Convert",
            "Source Code Files (" + wildcard + ")|" + wildcard + "|All Files (*.*)|*.*", extension, folder, "", this);
        // An empty path ends the command without changes.
        if (path.Length > 0)
        {
            if (!File.Exists(path))
            {
                AppUI.DisplayMessageBox("The source code file selected does not exist.");
                return;
            }

            string directory = Path.GetDirectoryName(path);
            string fileName = Path.GetFileName(path);
            string code;
            FileUtility.ReadTextFile(path, out code);
            txtSourceCode.Text = code;
            // The folder is remembered for the next file dialog only after the file has been read.
            UserPreferences.LastInsertFileDir = directory;
            // The file name goes to the conversion along with the code now in the source pane.
            SnippetConverter.ConvertSnippet(fileName, true);
        }
    }

    internal void ProjectGroupMenuItem_Click(object sender, EventArgs e)
    {
        if (App.WorkingInProgressAlert)
            return;

        // The item text is the group name, as PopulateProjectGroups created it.
        string groupName = ((ToolStripMenuItem)sender).Text;
        SnippetConverter.ConvertProjectGroup(groupName, _originalFiles, _convertedFiles);
    }

    private void ConvertCurrentTab()
    {
        if (App.WorkingInProgressAlert)
            return;

        // Tab 0 is the project and folder tab and tab 1 the snippet tab, matching the order in
        // which the designer adds them.
        if (tabMain.SelectedIndex == 0)
            ConvertProjectOrFolder();
        else if (tabMain.SelectedIndex == 1)
            SnippetConverter.ConvertSnippet("", true);
    }

    private void ConvertProjectOrSolution()
    {
        // The path is upper-cased before the test against ".SLN". A match goes to the solution
        // conversion, and anything else goes to the single-project one.
        if (StringFunctions.EndsWithWord(ProjectSource.ToUpper(), ".SLN"))
            ConversionCommands.ConvertSolution(_originalFiles, _convertedFiles);
        else
            ConversionCommands.ConvertProject(_originalFiles, _convertedFiles, false);
    }

    private void tabMain_SelectedIndexChanged(object sender, EventArgs e)
    {
        SetTabState();
        // Before the Shown event no layout is done here; frmMain_Load does its own after restoring
        // the window.
        if (_shown)
            HandleSplitterFormResized();
    }

    private void SetTabState()
    {
        if (tabMain.SelectedIndex == 0)
        {
            SetAggregateTabState();
        }
        else if (tabMain.SelectedIndex == 1)
        {
            SetSnippetTabState();
            // SetSnippetTabState has forced the target items off; these two calls then enable
            // items according to the text in each pane.
            SetEditMenuItemsEnabledState();
            SetTargetCodeTextRelatedEnabledStates();
        }
    }

    internal void ClearAll()
    {
        // Only the active tab's fields are cleared: the three path boxes on tab 0, or both code
        // panes on tab 1. SetProjectFolderUI calls this on every mode change.
        if (tabMain.SelectedIndex == 0)
        {
            txtProjectSource.Text = "";
            txtFolderSource.Text = "";
            txtFolder.Text = "";
        }
        else if (tabMain.SelectedIndex == 1)
        {
            // The target pane has no TextChanged handler, so its items are refreshed explicitly.
            // The source pane refreshes its own items through txtOriginalCode_TextChanged.
            txtTargetCode.Clear();
            txtSourceCode.Clear();
            SetTargetCodeTextRelatedEnabledStates();
        }
    }

    private void ConvertSnippet()
    {
        if (App.WorkingInProgressAlert)
            return;

        SnippetConverter.ConvertSnippet("", true);
    }

    private void frmMain_Resize(object sender, EventArgs e)
    {
        // Same _shown gate as in the tab-change handler.
        if (_shown)
            HandleSplitterFormResized();
    }

    private void frmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
        // This raises the same flag as the Cancel commands, and it comes before the batch test, so
        // it is set in both modes; batch mode then skips saving window and pane settings.
        App.CancelRequested = true;

        if (AppUI.EnvIsBatchConversion) return;

        WindowSettings.SaveMainWindow(this);
        // The pane width is saved only when the window is not minimized, matching the minimized
        // checks in HandleSplitterFormResized and ResizeSourceWidth.
        if (WindowState != FormWindowState.Minimized)
            TorbeLio.SetUserValue(SourcePaneWidth, txtSourceCode.Width.ToString());
        ConverterSettings.LastMainTab = tabMain.SelectedIndex;
        TorbeLio.SaveSettings();
    }

    private void frmMain_Load(object sender, EventArgs e)
    {
        // The sorter and the column resizer are created here, which is why
        // HandleSplitterFormResized null-checks _historyAutoSizer and why the history is loaded
        // only after these lines.
        _lsvHistoryContextMenu = new ListViewColumnSorter(lsvHistory);
        _historyAutoSizer = new ListViewColumnResizer(lsvHistory, this);

        if (!AppUI.EnvIsBatchConversion)
        {
            PopulateFolderConverterHistory();
        }

        // A saved font replaces the designer's font only when AppUI.GetSavedFont returns one.
        Font font = AppUI.GetSavedFont(SourceFontFamilyName, SourceFontStyle, SourceFontSize);
        if (font != null)
            txtSourceCode.Font = font;

        Font font2 = AppUI.GetSavedFont(TargetFontFamilyName, TargetFontStyle, TargetFontSize);
        if (font2 != null)
            txtTargetCode.Font = font2;

        columnHeader1.Text = "Original " + App.SourceLanguageName + " Source";
        columnHeader2.Text = "Converted " + App.TargetLanguageName + " Results";

        int tab = ConverterSettings.LastMainTab;
        // Tab 0 is already selected, so only a stored index from 1 to TabCount - 1 is applied; any
        // other stored value is ignored.
        if (tab > 0 && tab < tabMain.TabCount)
        {
            tabMain.SelectedIndex = tab;
            SetTabState();
        }

        if (!AppUI.EnvIsBatchConversion)
        {
            WindowSettings.RestoreMainWindow(this);
            HandleSplitterFormResized();
        }

        bool importedSettings;
        // When there are two or more arguments and the upper-cased last one ends with ".DAT", that
        // file is imported as settings. Success restarts the application; failure reports that the
        // file could not be found.
        if (_args.Length > 1 && StringFunctions.EndsWithWord(_args[_args.Length - 1].ToUpper(), ".DAT"))
        {
            importedSettings = true;
            string settingsFile = Path.GetFullPath(_args[_args.Length - 1].Trim());
            if (TorbeLio.CommandLineImportFromBackupFile(settingsFile))
                App.Restart();
            else
                AppUI.DisplayToMessageBoxOrConsole("The settings file " + settingsFile + " could not be found.");
        }
        else
        {
            importedSettings = false;
        }

        // Any arguments start a command-line conversion, which is told whether a settings file was
        // among them.
        if (_args.Length > 0)
            ConversionCommands.ConvertFromArguments(_args, _originalFiles, _convertedFiles, importedSettings);
    }

    private void frmMain_Shown(object sender, EventArgs e)
    {
        // From here on, resizes and tab changes lay out the snippet panes again.
        _shown = true;

        // The upgrade notice opens only for a registered, unexpired edition whose bypass setting
        // is off.
        if (!App.IsFreemium && !App.RegistrationCodeExpired && !ConverterSettings.BypassUpgradeNotification)
            new frmUpdateAndUpgrade(true);

        if (!AppUI.EnvIsBatchConversion && !UserPreferences.ShownTranslationOffer)
        {
            string twoLetterLanguageCode = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;

            // The language offer appears only for a non-English culture, but the shown flag is set
            // either way, so the offer is never made again once this code has run.
            if (twoLetterLanguageCode != "en")
            {
                frmPreferredLanguage frm = new frmPreferredLanguage(true);
                if (frm.ShowDialog(this) == DialogResult.OK)
                    TorbeLio.SaveSettings();
            }

            UserPreferences.ShownTranslationOffer = true;
        }
    }

    internal void DisplayConvertedCode(string code)
    {
        // ApplyColorCoding hands the code to SyntaxHighlighter.SetText for the converted pane. The
        // target items are refreshed here because that pane has no TextChanged handler.
        ApplyColorCoding(code);
        SetTargetCodeTextRelatedEnabledStates();
    }

    private void linkViewTargetFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        linkViewTargetFolder.LinkVisited = true;

        // For a project or solution, the folder comes from the launch link's Tag, set by
        // SetFolderConverterLinks. For a folder conversion it is the _targetPath left by
        // ConvertFolder.
        if (_targetFolderType == TargetFolderType.ProjectOrSolutionSource)
        {
            string folderPath = linkLaunchConvertedProject.Tag.ToString();
            FileUtility.OpenProjectExplorer(folderPath);
        }
        else if (_targetFolderType == TargetFolderType.FolderSource)
        {
            FileUtility.OpenProjectPath(_targetPath);
        }
    }

    private void linkLaunchConvertedProject_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        linkLaunchConvertedProject.LinkVisited = true;

        // Opens whatever path SetFolderConverterLinks stored; after ClearFolderConverterLinks this
        // is an empty string.
        string path = linkLaunchConvertedProject.Tag.ToString();
        ConversionCommands.OpenFile(path);
    }

    private void linkConversionMessages_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        linkConversionMessages.LinkVisited = true;

        if (_targetFolderType == TargetFolderType.ProjectOrSolutionSource)
        {
            string path = linkLaunchConvertedProject.Tag.ToString();
            // The second argument is true for project or solution conversions and false for folder
            // ones. mnuConversionMessages_Click derives the same flag from the target's extension.
            ConversionCommands.ShowConvertedFiles(path, true);
        }
        else if (_targetFolderType == TargetFolderType.FolderSource)
        {
            ConversionCommands.ShowConvertedFiles(_targetPath, false);
        }
    }

    private void linkCompare_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        linkCompare.LinkVisited = true;

        if (_targetFolderType == TargetFolderType.ProjectOrSolutionSource)
        {
            // Each flag is true when that side's language is anything other than VB.
            new frmCompare(this, _originalFiles, _convertedFiles,
                !(App.SourceLanguage == CodeLanguage.VBCode), !(App.TargetLanguage == CodeLanguage.VBCode));
        }
        else if (_targetFolderType == TargetFolderType.FolderSource)
        {
            ConversionCommands.CompareSourceAndTarget(_sourcePath, _targetPath);
        }
    }

    private void ShowHelpForCurrentTab()
    {
        if (tabMain.SelectedIndex == 0)
            CompanyLinks.OpenUrl(CompanyLinks.HelpUrl + "#folder-conversion");
        else if (tabMain.SelectedIndex == 1)
            CompanyLinks.OpenUrl(CompanyLinks.HelpUrl + "#file-and-snippet-conversion");
    }

    private int MaxChars
    {
        get
        {
            int maxChars;

            // Estimates how many path characters fit in the file label after taking 220 off the
            // form width. Example: width 900 gives (900 - 220) / 6.5 = 104; width 500 gives 280 /
            // 7 = 40; widths of 300 or less give 20.
            if (this.Width > 600)
                maxChars = (int)((this.Width - 220) / 6.5);
            else if (this.Width > 300)
                maxChars = (this.Width - 220) / 7;
            else
                maxChars = 20;

            return maxChars;
        }
    }

    private void lsvHistory_ColumnClick(object sender, ColumnClickEventArgs e)
    {
        // The choice is saved as the preferred column and direction, which
        // PopulateFolderConverterHistory reapplies after every reload.
        _lsvHistoryContextMenu.SortByColumn(e.Column, false, true);

        UserPreferences.PreferredHistorySortColumn = e.Column;
        UserPreferences.PreferHistorySortDescending = _lsvHistoryContextMenu.Order == SortOrder.Descending;

        AppUI.LightenListviewRows(lsvHistory);
    }

    private void lsvHistory_DoubleClick(object sender, EventArgs e)
    {
        HandleHistoryViewDoubleClickedItem();
    }

    internal void mnuRepeatConversion_Click(object sender, EventArgs e)
    {
        // The selected row's paths are loaded into the boxes first, which also selects the
        // matching radio button, so the conversion runs in that row's mode.
        HandleHistoryViewDoubleClickedItem();
        ConvertProjectOrFolder();
    }

    private void HandleHistoryViewDoubleClickedItem()
    {
        // Only a single selected row is used; with none or several selected, the boxes are left
        // untouched.
        if (lsvHistory.SelectedItems.Count == 1)
        {
            string originalSource = lsvHistory.SelectedItems[0].SubItems[0].Text;

            if (StringFunctions.EndsWith(originalSource, ".sln", false, false) ||
                StringFunctions.EndsWith(originalSource, ".csproj", false, false) ||
                StringFunctions.EndsWith(originalSource, ".vbproj", false, false))
            {
                // Solution and project-file sources select project mode; any other source is
                // treated as a folder.
                ProjectSource = originalSource;
            }
            else
            {
                FolderSource = originalSource;
            }

            string originalFolder = lsvHistory.SelectedItems[0].SubItems[1].Text;
            // When the destination is a project or solution file, only its folder is used as the
            // target. A path with no directory separator leaves the target unchanged.
            if (StringFunctions.EndsWith(originalFolder, ".sln", false, false) ||
                StringFunctions.EndsWith(originalFolder, ".csproj", false, false) ||
                StringFunctions.EndsWith(originalFolder, ".vbproj", false, false))
            {
                // Example: on Windows, "C:\Out\App.sln" is cut at its last backslash and the
                // target becomes "C:\Out".
                int last = originalFolder.LastIndexOf(Path.DirectorySeparatorChar);
                if (last > -1)
                    TargetFolder = originalFolder.Substring(0, last);
            }
            else
            {
                TargetFolder = originalFolder;
            }
        }
    }

    private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {
        // The row commands need exactly one selected row; Clear Entire List only needs the list to
        // hold rows.
        bool enabled = lsvHistory.SelectedItems.Count == 1;

        mnuViewTargetFolder.Enabled = enabled;
        mnuConversionMessages.Enabled = enabled;

        if (enabled)
        {
            string targetFolderOrOutputFile = lsvHistory.SelectedItems[0].SubItems[1].Text;
            // Launching is offered only for a solution or C# project target; a folder target
            // cannot be launched.
            mnuLaunchProject.Enabled = (StringFunctions.EndsWith(targetFolderOrOutputFile, ".sln", false, false) ||
                StringFunctions.EndsWith(targetFolderOrOutputFile, App.CSharpProjectExtension, false, false));
        }
        else
        {
            mnuLaunchProject.Enabled = false;
        }

        mnuRepeatConversion.Enabled = enabled;
        mnuDeleteFromList.Enabled = enabled;
        mnuClearEntireList.Enabled = (lsvHistory.Items.Count > 0);
    }

    internal void mnuLaunchProject_Click(object sender, EventArgs e)
    {
        if (lsvHistory.SelectedItems.Count == 1)
        {
            string targetPath = lsvHistory.SelectedItems[0].SubItems[1].Text;
            ConversionCommands.OpenFile(targetPath);
        }
    }

    private void mnuViewTargetFolder_Click(object sender, EventArgs e)
    {
        if (lsvHistory.SelectedItems.Count == 1)
        {
            string targetPath = lsvHistory.SelectedItems[0].SubItems[1].Text;
            // A solution or C# project target opens through OpenProjectExplorer; anything else is
            // opened as a folder path.
            if (StringFunctions.EndsWith(targetPath, ".sln", false, false) ||
                StringFunctions.EndsWith(targetPath, App.CSharpProjectExtension, false, false))
            {
                FileUtility.OpenProjectExplorer(targetPath);
            }
            else
            {
                FileUtility.OpenProjectPath(targetPath);
            }
        }
    }

    private void mnuConversionMessages_Click(object sender, EventArgs e)
    {
        if (lsvHistory.SelectedItems.Count == 1)
        {
            string targetPath = lsvHistory.SelectedItems[0].SubItems[1].Text;
            // The second argument is true for a C# project or solution target.
            ConversionCommands.ShowConvertedFiles(targetPath, 
                (StringFunctions.EndsWith(targetPath, App.CSharpProjectExtension, false, false) ||
                StringFunctions.EndsWith(targetPath, ".sln", false, false)));
        }
    }

    private void mnuDeleteFromList_Click(object sender, EventArgs e)
    {
        if (lsvHistory.SelectedItems.Count > 0)
        {
            // Each selected row is deleted by its source path in column 0, and the list is then
            // rebuilt from storage rather than edited in place.
            foreach (ListViewItem lvItem in lsvHistory.SelectedItems)
                TorbeLio.DeleteHistoryItem(lvItem.SubItems[0].Text);

            PopulateFolderConverterHistory();
        }
    }

    internal void PopulateFolderConverterHistory()
    {
        // The busy cursor and BeginUpdate are released in the finally block, so an exception while
        // reading entries still restores them.
        BusyCursor.Add();
        try
        {
            lsvHistory.BeginUpdate();
            // The sorter is detached while rows are added so they are not sorted one at a time;
            // the finally block restores it.
            lsvHistory.ListViewItemSorter = null;
            lsvHistory.Items.Clear();
            var items = TorbeLio.DorbevoStorageHistoryItems;

            // Each source path maps to one or more destinations, and each destination produces one
            // row.
            foreach (string path in items.Keys)
            {
                string destination = "";

                foreach (KeyValuePair<string, string> destinationAndMessages in items[path])
                {
                    destination = destinationAndMessages.Key;
                    string messages = destinationAndMessages.Value;

                    string notes_count_str, warnings_conv_count_str,
                        todos_count_str, dateConverted;
                    var messagesSplit = messages.Split('@');
                    if (messagesSplit.Length >= 3)
                    {
                        notes_count_str = messagesSplit[0];
                        warnings_conv_count_str = messagesSplit[1];
                        todos_count_str = messagesSplit[2];

                        // Only exactly four parts fill the date column; with five or more, the
                        // first three counts are kept and the date stays empty.
                        if (messagesSplit.Length == 4)
                            dateConverted = messagesSplit[3];
                        else
                            dateConverted = "";
                    }
                    else
                    {
                        // With fewer than three parts, all four fields are left empty.
                        notes_count_str = warnings_conv_count_str =
                            todos_count_str = dateConverted = "";
                    }

                    // Column order is source, destination, date converted, messages, matching the
                    // designer's four headers.
                    string[] @params = new string[4] { path, destination, dateConverted, 
                        MessagesInfo(notes_count_str, warnings_conv_count_str, todos_count_str) };
                    var lvItem = new ListViewItem(@params);
                    lsvHistory.Items.Add(lvItem);
                }
            }
        }
        finally
        {
            lsvHistory.EndUpdate();
            lsvHistory.ListViewItemSorter = _lsvHistoryContextMenu;
            BusyCursor.Remove();
        }

        // The saved sort is reapplied only when there are two or more rows.
        if (lsvHistory.Items.Count > 1)
        {
            _lsvHistoryContextMenu.SortByColumn(UserPreferences.PreferredHistorySortColumn, UserPreferences.PreferHistorySortDescending,
                false);
            AppUI.LightenListviewRows(lsvHistory);
        }
    }

    private string MessagesInfo(string notes_count_str, string warnings_conv_count_str, string todos_count_str)
    {
        bool hasNotes = notes_count_str != "0";
        bool hasWarnings = warnings_conv_count_str != "0";
        bool hasTODOs = todos_count_str != "0";
        string messages = "";

        if (hasNotes)
        {
            if (notes_count_str == "1")
                messages += "1 note";
            else
                messages += notes_count_str + " notes";
        }
        if (hasWarnings)
        {
            if (hasNotes && hasTODOs != false)
                messages += ", ";
            else if (hasNotes && !hasTODOs)
                messages += " & ";

            if (warnings_conv_count_str == "1")
                messages += "1 warning";
            else
                messages += warnings_conv_count_str + " warnings";
        }
        if (hasTODOs)
        {
            if (hasNotes && hasWarnings != false)
                messages += ", & ";
            else if (hasNotes || hasWarnings)
                messages += " & ";

            if (todos_count_str == "1")
                messages += "1 'ToDo' note";
            else
                messages += todos_count_str + " 'ToDo' notes";
        }

        return messages;
    }

    private void mnuClearEntireList_Click(object sender, EventArgs e)
    {
        // Everything stored is removed and the list is reloaded, leaving it empty.
        TorbeLio.ClearAllHistoryItems();

        PopulateFolderConverterHistory();
    }

    private void radioButton_CheckedChanged(object sender, EventArgs e)
    {
        // Runs for changes from either radio button (see InitializeAggregateTab);
        // SetProjectFolderUI also clears the path boxes.
        SetProjectFolderUI();
    }

    private void cmdProjectBrowse_Click(object sender, EventArgs e)
    {
        if (App.WorkingInProgressAlert)
            return;

        string source = txtProjectSource.Text.Trim();
        string filename;
        string path;
        // An existing file is preselected in the dialog. Otherwise the dialog starts in the typed
        // folder, then the last project folder used, then no folder, in that order of preference.
        if (source.Length > 0 && File.Exists(source))
        {
            filename = source;
            path = "";
        }
        else
        {
            filename = "";
            if (source.Length > 0 && Directory.Exists(source))
                path = source;
            else if (UserPreferences.LastSourceProjectFolder.Length > 0 && Directory.Exists(UserPreferences.LastSourceProjectFolder))
                path = UserPreferences.LastSourceProjectFolder;
            else
                path = "";
        }

        // The pattern *.vb*proj;*.sln lists VB project files and solutions.
        string filter = "VB Project or Solution Files (*.vbproj;*.sln)|*.vb*proj;*.sln";
        string text = "Select the VB Project or Solution File";
        string outPath = AppUI.OpenFileSelected(text, filter,
            App.VBNETProjectExtension, path, filename, this);
        // An empty result keeps the text already typed.
        if (outPath.Length > 0)
            txtProjectSource.Text = outPath;
    }

    private void cmdFolder1Browse_Click(object sender, EventArgs e)
    {
        if (App.WorkingInProgressAlert)
            return;

        string source = txtFolderSource.Text.Trim();
        string folder;
        // The starting folder is the typed folder if it exists, else the remembered source folder
        // if that exists, else none.
        if (source.Length > 0 && Directory.Exists(source))
            folder = source;
        else if (UserPreferences.LastSourceFolder.Length > 0 && Directory.Exists(UserPreferences.LastSourceFolder))
            folder = UserPreferences.LastSourceFolder;
        else
            folder = "";

        string path = AppUI.FolderSelected("Select the " + App.SourceLanguageName + " source folder", folder, false, this);
        if (path.Length > 0)
            txtFolderSource.Text = path;
    }

    private void cmdTargetBrowse_Click(object sender, EventArgs e)
    {
        if (App.WorkingInProgressAlert)
            return;

        string target = txtFolder.Text.Trim();
        string folder;
        if (target.Length > 0 && Directory.Exists(target))
            folder = target;
        else if (UserPreferences.LastTargetFolder.Length > 0 && Directory.Exists(UserPreferences.LastTargetFolder))
            folder = UserPreferences.LastTargetFolder;
        else
            folder = "";

        // Project and folder modes differ only in the dialog prompt; both write the chosen folder
        // into the target box.
        if (optConvertProject.Checked)
        {
            string text = "Select the location for the converted " + App.TargetLanguageName + " project or solution";
            string path = AppUI.FolderSelected(text, folder, true, this);
            if (path.Length > 0)
                txtFolder.Text = path;
        }
        else if (optConvertFolderFiles.Checked || !optConvertFolderFiles.Visible)
        {
            string text = "Select the location for the converted " + App.TargetLanguageName + " files";
            string path = AppUI.FolderSelected(text, folder, true, this);
            if (path.Length > 0)
                txtFolder.Text = path;
        }
    }

    private void cmdConvert_Click(object sender, EventArgs e)
    {
        if (App.WorkingInProgressAlert)
            return;

        ConvertProjectOrFolder();
    }

    private void ConvertProjectOrFolder()
    {
        // The mode comes from the radio buttons. ConvertFolder may assign _sourcePath and
        // _targetPath through ref, and the folder links read them later.
        if (_targetFolderType == TargetFolderType.ProjectOrSolutionSource)
            ConvertProjectOrSolution();
        else if (_targetFolderType == TargetFolderType.FolderSource)
            ConversionCommands.ConvertFolder(ref _sourcePath, ref _targetPath);
    }

    private void cmdCancel_Click(object sender, EventArgs e)
    {
        // These are the same steps as the toolbar Cancel and the snippet menu's Cancel: raise the
        // cancel flag, then call ConversionLog.WriteLastLines.
        App.CancelRequested = true;
        ConversionLog.WriteLastLines();
    }

    /// <summary>
    /// Recomputed from the project radio button on every read, so it always matches the current
    /// selection.
    /// </summary>
    private frmMain.TargetFolderType _targetFolderType
    {
        get
        {
            TargetFolderType targetFolderType;
            if (optConvertProject.Checked)
                targetFolderType = TargetFolderType.ProjectOrSolutionSource;
            else
                targetFolderType = TargetFolderType.FolderSource;
            return targetFolderType;
        }
    }

    public void FocusSourceCode()
    {
        txtSourceCode.Focus();
    }

    public void FocusProjectSource()
    {
        txtProjectSource.Focus();
    }

    public void FocusFolderSource()
    {
        txtFolderSource.Focus();
    }

    public void FocusTargetFolder()
    {
        txtFolder.Focus();
    }

    public string ProjectSource
    {
        get
        {
            return txtProjectSource.Text.Trim();
        }
        // The radio button is checked before the text is written, because checking it can raise
        // CheckedChanged, whose SetProjectFolderUI calls ClearAll and would wipe text set earlier.
        // An empty value only clears the box and keeps the current mode.
        set
        {
            if (value.Length > 0)
                optConvertProject.Checked = true;
            txtProjectSource.Text = value;
        }
    }

    public string FolderSource
    {
        get
        {
            return txtFolderSource.Text.Trim();
        }
        set
        {
            // Same order as ProjectSource: folder mode is selected first, then the text is
            // written, so ClearAll cannot erase it.
            if (value.Length > 0)
                optConvertFolderFiles.Checked = true;
            txtFolderSource.Text = value;
        }
    }

    public string TargetFolder
    {
        get
        {
            return txtFolder.Text.Trim();
        }
        // This setter changes no mode, so text set here after either source setter survives.
        set
        {
            txtFolder.Text = value;
        }
    }

    private void ShowProgressControls(bool visible)
    {
        prgProgress.Visible = visible;
        lblProgress.Visible = visible;
        lblPass.Visible = visible;
        lblFile.Visible = visible;

        // Showing only repaints the progress label; hiding also blanks the pass and file labels.
        if (visible)
        {
            lblProgress.Refresh();
        }
        else
        {
            lblPass.Text = "";
            lblPass.Refresh();
            lblFile.Text = "";
            lblFile.Refresh();
        }
    }

    public void BeginProgress(int maximum)
    {
        ShowProgressControls(true);
        // Convert stays disabled and Cancel visible until EndProgress reverses both; the bar
        // restarts at 0 of maximum.
        cmdConvert.Enabled = false;
        cmdCancel.Visible = true;
        prgProgress.Maximum = maximum;
        prgProgress.Minimum = 0;
        prgProgress.Value = 0;
        prgProgress.Refresh();
        AppUI.DoEvents();
    }

    public void EndProgress()
    {
        ShowProgressControls(false);
        cmdConvert.Enabled = true;
        cmdCancel.Visible = false;
        AppUI.DoEvents();
    }

    public void SetProgressMaximum(int maximum)
    {
        prgProgress.Maximum = maximum;
    }

    public void SetPassText(string text)
    {
        lblPass.Text = text;
        lblPass.Refresh();
    }

    public void SetProgress(string file, int value)
    {
        try
        {
            // Setting ProgressBar.Value outside Minimum..Maximum throws; the empty catch drops
            // that exception so the file label below is still updated.
            prgProgress.Value = value;
            prgProgress.Refresh();
        }
        catch
        {
        }

        int maxChars = MaxChars;
        // Long paths keep their ending. Example: with room for 104 characters, a 150-character
        // path shows "... " followed by its last 104 characters.
        if (file.Length > maxChars)
            lblFile.Text = "... " + file.Substring(file.Length - maxChars);
        else
            lblFile.Text = file;
        lblFile.Refresh();
    }

    private void txtFolder_DoubleClick(object sender, EventArgs e)
    {
        HandleProjectOrFolderTextBoxDoubleClick();
    }

    private void HandleProjectOrFolderTextBoxDoubleClick()
    {
        // Only an empty target box gets a suggestion: the source's folder followed by " - " and
        // the target language name. Example: for a project at "C:\Src\App\App.vbproj" and a
        // language name of "C#", the target would become "C:\Src\App - C#".
        if (txtFolder.Text.Trim().Length == 0)
        {
            // The project box is tried first; the folder box is used when the project button is
            // disabled or the project box is empty.
            if (optConvertProject.Enabled && txtProjectSource.Text.Trim().Length > 0)
            {
                string original = txtProjectSource.Text.Trim();

                if (StringFunctions.EndsWith(original, ".vbproj", false, false) ||
                    StringFunctions.EndsWith(original, ".csproj", false, false) ||
                    StringFunctions.EndsWith(original, ".sln", false, false))
                {
                    // A project suggestion needs the file to exist, and a folder suggestion needs
                    // the folder to exist.
                    if (File.Exists(original))
                        txtFolder.Text = Path.GetDirectoryName(original) + " - " + App.TargetLanguageName;
                }
            }
            else if (optConvertFolderFiles.Enabled && txtFolderSource.Text.Trim().Length > 0)
            {
                string original = txtFolderSource.Text.Trim();
                if (Directory.Exists(original))
                    txtFolder.Text = original + " - " + App.TargetLanguageName;
            }
        }
    }

    private void SetProjectFolderUI()
    {
        // Only one source box and its Browse button can be used, chosen by the project radio
        // button.
        bool enabled = optConvertProject.Checked;
        txtProjectSource.Enabled = enabled;
        cmdProjectBrowse.Enabled = enabled;

        txtFolderSource.Enabled = !enabled;
        cmdFolder1Browse.Enabled = !enabled;

        if (enabled)
        {
            IsConvertingProject = true;
            IsConvertingFolder = false;
        }
        else
        {
            IsConvertingProject = false;
            IsConvertingFolder = true;
        }

        // Switching modes also empties all three path boxes whenever the project tab is active.
        ClearAll();
    }

    public string OriginalFile
    {
        set
        {
            txtSourceCode.Text = value;

            // For any non-empty text the caret moves to the start.
            if (value.Length > 0)
                txtSourceCode.SelectionStart = 0;
        }

        get
        {
            return txtSourceCode.Text;
        }
    }

    public string NewFile
    {
        set
        {
            // This sets plain text without color coding; DisplayConvertedCode is the route for
            // colored output.
            txtTargetCode.Text = value;
        }

        get
        {
            return txtTargetCode.Text;
        }
    }

    /// <summary>
    /// Exchanges the texts of the source and target panes.
    /// </summary>
    internal void SwapSides()
    {
        // The source text is kept first because the next line overwrites it. Going through the
        // properties puts the caret at the start of the new source and leaves the target
        // uncolored.
        string source = OriginalFile;
        OriginalFile = NewFile;
        NewFile = source;
    }

    /// <summary>
    /// Sets the caption for the edition in use, as the constructor does.
    /// </summary>
    internal void SetTitle()
    {
        if (App.IsFreemium)
            this.Text = App.ProductName + " (Free Edition)";
        else
            this.Text = App.ProductName;
    }

    /// <summary>
    /// Called by AppUI when console mode ends and the window shows again: it is redrawn.
    /// </summary>
    internal void ChangeTheme()
    {
        Refresh();
    }

    private void SetEditMenuItemsEnabledState()
    {
        // Whitespace-only text counts as empty because both texts are trimmed.
        bool txtOriginalCodeTextExists = txtSourceCode.Text.Trim().Length > 0;
        bool txtNewFileTextExists = txtTargetCode.Text.Trim().Length > 0;

        tbConvert.Enabled = txtOriginalCodeTextExists;
        mnuConvertSnippet.Enabled = txtOriginalCodeTextExists;
        mnuSourceConvert.Enabled = txtOriginalCodeTextExists;
        cmdConvertSnippet.Enabled = txtOriginalCodeTextExists;
        mnuSourceSelectAll.Enabled = txtOriginalCodeTextExists;
        mnuSourceSelectAllAndCopy.Enabled = txtOriginalCodeTextExists;
        mnuSourceClear.Enabled = txtOriginalCodeTextExists;
        cmdClear.Enabled = txtOriginalCodeTextExists;
        // The Clear commands need text in either pane; the other items here follow the source pane
        // only.
        mnuClear.Enabled = txtOriginalCodeTextExists || txtNewFileTextExists;
        tbClear.Enabled = txtOriginalCodeTextExists || txtNewFileTextExists;
        mnuSourceFind.Enabled = txtOriginalCodeTextExists;
        // The two scroll items are also set in SetTargetCodeTextRelatedEnabledStates from the
        // target text, so whichever method ran last decides their state.
        mnuScrollConvertedCodeToSamePosition.Enabled = txtOriginalCodeTextExists;
        mnuScrollOriginalCodeToSamePosition.Enabled = txtOriginalCodeTextExists;
        mnuSourceCopy.Enabled = txtOriginalCodeTextExists;
        mnuSourceCut.Enabled = txtOriginalCodeTextExists;
    }

    private void SetTargetCodeTextRelatedEnabledStates()
    {
        bool txtNewFileTextExists = txtTargetCode.Text.Trim().Length > 0;
        tbSave.Enabled = txtNewFileTextExists;
        mnuSave.Enabled = txtNewFileTextExists;
        mnuTargetSave.Enabled = txtNewFileTextExists;
        cmdSaveSnippet.Enabled = txtNewFileTextExists;
        mnuTargetSelectAndCopyAll.Enabled = txtNewFileTextExists;
        mnuTargetSelectAll.Enabled = txtNewFileTextExists;
        tbSelectAndCopyAllConvertedCode.Enabled = txtNewFileTextExists;
        mnuSelectAndCopyConvertedCodeViaMainMenu.Enabled = txtNewFileTextExists;
        cmdSelectAndCopyAll.Enabled = txtNewFileTextExists;
        mnuTargetCopySelected.Enabled = txtNewFileTextExists;
        mnuTargetClear.Enabled = txtNewFileTextExists;
        mnuTargetFind.Enabled = txtNewFileTextExists;
        mnuScrollOriginalCodeToSamePosition.Enabled = txtNewFileTextExists;
        mnuScrollConvertedCodeToSamePosition.Enabled = txtNewFileTextExists;
    }

    public void txtOriginalCode_Enter(object sender, EventArgs e)
    {
        // Find and Find Again follow whichever pane last received focus.
        CodeSearch.SetTarget(txtSourceCode, this);
    }

    private void txtNewFile_Enter(object sender, EventArgs e)
    {
        // Collapsing the source selection lets mnuCopy_Click, which checks the source pane first,
        // copy the target selection instead.
        txtSourceCode.SelectionLength = 0; // deselect text here
        CodeSearch.SetTarget(txtTargetCode, this);
    }

    internal void mnuInsertFile_Click(object sender, EventArgs e)
    {
        InsertFile();
    }

    private void mnuSourceInsertFile_Click(object sender, EventArgs e)
    {
        InsertFile();
    }

    private void cmdInsertFile_Click(object sender, EventArgs e)
    {
        InsertFile();
    }

    private void mnuSourceConvertFromClipboard_Click(object sender, EventArgs e)
    {
        // Both panes are cleared and the clipboard's plain text is pasted into the source;
        // conversion starts only if the paste produced text.
        txtTargetCode.Clear();
        SetTargetCodeTextRelatedEnabledStates();
        txtSourceCode.Clear();
        PasteCode();
        if (txtSourceCode.Text.Length > 0)
            ConvertSnippet();
    }

    private void mnuSourceConvert_Click(object sender, EventArgs e)
    {
        ConvertSnippet();
    }

    private void mnuConvertSnippet_Click(object sender, EventArgs e)
    {
        ConvertSnippet();
    }

    private void cmdConvertSnippet_Click(object sender, EventArgs e)
    {
        ConvertSnippet();
    }

    private void mnuCancelConversion_Click(object sender, EventArgs e)
    {
        App.CancelRequested = true;
        ConversionLog.WriteLastLines();
    }

    internal void mnuAssumedAssemblies_Click(object sender, EventArgs e)
    {
        frmAssumedAssemblies frm = new frmAssumedAssemblies();
        frm.ShowDialog(this);

        // Whatever result closes the dialog, an existing conversion is redone when both panes hold
        // text.
        if (OriginalFile.Length > 0 && NewFile.Length > 0)
            SnippetConverter.ConvertSnippet("", false);
    }

    internal void mnuAssumedNamespaces_Click(object sender, EventArgs e)
    {
        frmSnippetNamespaces frm = new frmSnippetNamespaces();
        frm.ShowDialog(this);

        if (OriginalFile.Length > 0 && NewFile.Length > 0)
            SnippetConverter.ConvertSnippet("", false);
    }

    private void mnuAssumeUsingNamespaceStd_Click(object sender, EventArgs e)
    {
    }

    private void mnuAssumeImportJavaUtil_Click(object sender, EventArgs e)
    {
    }

    internal void txtOriginalCode_TextChanged(object sender, EventArgs e)
    {
        SetEditMenuItemsEnabledState();
    }

    internal void pnlSource1Target2_SplitterMoved(object sender, SplitterEventArgs e)
    {
        // Records the new proportion so later window resizes keep the user's split.
        _paneWidthScaleFactor = (double)txtSourceCode.Width / (double)(tabSnippet.ClientSize.Width);
    }

    private void tipOriginalCode_Popup(object sender, PopupEventArgs e)
    {
        // The shared tooltip is suppressed on both panes once the source pane holds any text.
        if (txtSourceCode.Text.Length > 0)
            e.Cancel = true;
    }

    private void mnuExportSettingsToBackupFile_Click(object sender, EventArgs e)
    {
        TorbeLio.ExportToBackupFile();
    }

    private void mnuImportSettingsFromBackupFile_Click(object sender, EventArgs e)
    {
        // The application restarts only after a successful import.
        if (TorbeLio.ImportFromBackupFile())
            App.Restart();
    }

    private void mnuUpdates_Click(object sender, EventArgs e)
    {
        new frmUpdateAndUpgrade(false);
        // Visibility is re-evaluated only while the button is hidden, so a shown button stays
        // shown.
        if (!tbNewBuild.Visible)
            SetNewBuildButtonVisibility();
    }

    private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
        // All toolbar item clicks arrive here; items without a branch, such as the options
        // drop-down, do nothing in this handler.
        if (e.ClickedItem == tbConvert)
        {
            ConvertCurrentTab();
        }
        else if (e.ClickedItem == tbCancel)
        {
            App.CancelRequested = true;
            ConversionLog.WriteLastLines();
        }
        else if (e.ClickedItem == tbSelectAndCopyAllConvertedCode)
        {
            SelectAndCopyConvertedCode();
        }
        else if (e.ClickedItem == tbHelp)
        {
            ShowHelpForCurrentTab();
        }
        else if (e.ClickedItem == tbClear)
        {
            ClearAll();
        }
        else if (e.ClickedItem == tbPaste)
        {
            PasteCode();
        }
        else if (e.ClickedItem == tbInsertFile)
        {
            InsertFile();
        }
        else if (e.ClickedItem == tbSave)
        {
            SaveOutput();
        }
        else if (e.ClickedItem == tbFind)
        {
            FindInFocusedTextBox();
        }
        else if (e.ClickedItem == tbNewBuild)
        {
            // The free edition opens the free editions page, a valid registration opens the update
            // dialog, and an expired one opens the upgrade order page.
            if (App.IsFreemium)
                CompanyLinks.OpenUrl(CompanyLinks.FreeEditionsUrl);
            else if (!App.RegistrationCodeExpired)
                new frmUpdateAndUpgrade(false);
            else
                CompanyLinks.OpenUrl(CompanyLinks.UpgradeOrderUrl);
        }
    }

    private void SaveOutput()
    {
        FileUtility.ConvertPackage("", txtTargetCode.Text);
    }

    private void mnuSave_Click(object sender, EventArgs e)
    {
        SaveOutput();
    }

    private void mnuTargetSave_Click(object sender, EventArgs e)
    {
        SaveOutput();
    }

    private void cmdSaveSnippet_Click(object sender, EventArgs e)
    {
        SaveOutput();
    }

    private void mnuExit_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void mnuClear_Click(object sender, EventArgs e)
    {
        ClearAll();
    }

    private void mnuFindAgain_Click(object sender, EventArgs e)
    {
        // Without an earlier search term this does nothing.
        if (CodeSearch.SearchTerm.Length > 0)
            CodeSearch.FindNext();
    }

    private void mnuConvertProject_Click(object sender, EventArgs e)
    {
        if (App.WorkingInProgressAlert)
            return;

        // Runs a project or solution conversion regardless of the radio buttons, unlike the
        // Convert button.
        ConvertProjectOrSolution();
    }

    private void mnuConvertFolder_Click(object sender, EventArgs e)
    {
        if (App.WorkingInProgressAlert)
            return;

        ConversionCommands.ConvertFolder(ref _sourcePath, ref _targetPath);
    }

    private void mnuHelpContents_Click(object sender, EventArgs e)
    {
        CompanyLinks.OpenUrl(CompanyLinks.HelpUrl);
    }

    private void mnuAbout_Click(object sender, EventArgs e)
    {
        new frmSharedSplash(this, true);
    }

    internal void PopulateProjectGroups()
    {
        bool hasGroups = false;
        // The menu is rebuilt from scratch each time, with one item per group in the order
        // TorbeLio.SortedProjectGroups returns, and it is enabled only when at least one item was
        // added.
        mnuConvertGroup.DropDownItems.Clear();
        List<string> groups = TorbeLio.SortedProjectGroups;
        for (int i = 0; i < groups.Count; i++)
        {
            mnuConvertGroup.DropDownItems.Add(groups[i], null, ProjectGroupMenuItem_Click);
            hasGroups = true;
        }
        mnuConvertGroup.Enabled = hasGroups;
    }

    private void mnuOrderPremiumEdition_Click(object sender, EventArgs e)
    {
        CompanyLinks.OpenUrl(CompanyLinks.OrderUrl);
    }

    private void mnuWebSite_Click(object sender, EventArgs e)
    {
        CompanyLinks.OpenUrl(CompanyLinks.WebsiteUrl);
    }

    private void mnuContactSupport_Click(object sender, EventArgs e)
    {
        CompanyLinks.OpenUrl(CompanyLinks.SupportEmail);
    }

    [DebuggerHidden]
    private void tbUnlockPremiumEdition_Click(object sender, EventArgs e)
    {
        bool unlocked;
        new frmOrderOrEnterCode(out unlocked);
        if (unlocked)
        {
            // On success the form switches to the paid state in the same steps as entering a code:
            // the flag, then the menu items, then the title.
            App.IsFreemium = false;
            SetEditionMenuItems();
            this.Text = App.ProductName;
        }
    }

    [DebuggerHidden]
    private void mnuEnterPremiumEditionCode_Click(object sender, EventArgs e)
    {
        // A code counts as present only if it is non-empty and not the text "missing".
        bool hasCode = App.EnteredRegistrationCode.Length > 0 && App.EnteredRegistrationCode != "missing";
        bool registered;
        new frmRegCode(this, hasCode, out registered);
        if (registered)
        {
            App.IsFreemium = false;
            SetEditionMenuItems();
            this.Text = App.ProductName;
        }
    }

    private void mnuDeactivateRegCode_Click(object sender, EventArgs e)
    {
        bool deactivated;
        new DeactivateRegistrationCodeForm(out deactivated);
        if (deactivated)
            DeactivatePremiumEdition();
    }

    [DebuggerHidden]
    internal void DeactivatePremiumEdition()
    {
        // The stored code is cleared before the free state and the title are set.
        App.ClearRegistrationCode_PrivateKD();
        App.IsFreemium = true;
        SetEditionMenuItems();
        this.Text = App.ProductName + " (Free Edition)";
    }

    private void mnuLicenseAgreement_Click(object sender, EventArgs e)
    {
        new frmEUA(this);
    }

    internal void SetSource(string text) 
    {
        // This goes through ProjectSource, so non-empty text also selects project mode.
        ProjectSource = text;
    }

    internal void SetTarget(string text)
    {
        TargetFolder = text;
    }
}
