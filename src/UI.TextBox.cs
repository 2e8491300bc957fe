/*
 * Handles the snippet tab's two code panes: sizing the source pane as the window changes, the find
 * and font dialogs, color coding of converted output, scroll syncing, keyboard shortcuts, and the
 * clipboard and clear commands. Menu, context-menu and button handlers mostly forward to a few
 * shared helpers: ShowFind, the two font dialog methods, PerformColors, PasteCode and
 * SelectAndCopyConvertedCode. Font choices are written through TorbeLio.SetOptionValue under the
 * keys that frmMain_Load reads back. Every path here that puts colored text into the converted
 * pane goes through ApplyColorCoding.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal partial class frmMain
{
    private void HandleSplitterFormResized()
    {
        // Nothing is resized during batch conversion or while the window is minimized;
        // ResizeSourceWidth makes the same minimized check.
        if (!AppUI.EnvIsBatchConversion && this.WindowState != FormWindowState.Minimized)
        {
            if (tabMain.SelectedIndex == 0)
            {
                // Tab 0 only needs its history columns refitted; _historyAutoSizer stays null
                // until frmMain_Load creates it.
                if (_historyAutoSizer != null)
                    _historyAutoSizer.ResizeColumns();
            }
            else if (tabMain.SelectedIndex == 1)
            {
                int w;
                // The first pass uses the width saved at close (defaulting to the current width)
                // and then records that width's share of the tab; later passes keep the share.
                // Example: a saved width of 440 on a tab 880 wide gives a factor of 0.5, so a
                // later tab width of 1000 gives a pane width of 500.
                if (_alreadySavedScrollToSamePos)
                    w = (int)(_paneWidthScaleFactor * tabSnippet.ClientSize.Width);
                else
                    w = int.Parse(TorbeLio.GetUserValue(SourcePaneWidth, txtSourceCode.Width.ToString()));
                ResizeSourceWidth(w);

                if (!_alreadySavedScrollToSamePos)
                {
                    _alreadySavedScrollToSamePos = true;
                    _paneWidthScaleFactor = (double)txtSourceCode.Width / (double)tabSnippet.ClientSize.Width;
                }
            }
        }
    }

    internal void ClearFolderConverterLinks()
    {
        // The link handlers in frmMain.cs read this Tag with ToString(), so clearing stores an
        // empty string.
        linkLaunchConvertedProject.Tag = "";
    }

    internal void SetFolderConverterLinks(string path, string displayText)
    {
        // For a project or solution conversion, the path kept in Tag is what the launch,
        // view-folder and messages links use.
        linkLaunchConvertedProject.Tag = path;
        linkLaunchConvertedProject.Text = displayText;
    }

    internal void FindInConvertedCode(string itemToFind)
    {
        // RichTextBox.Find selects the first match, if any; the returned position is not used.
        txtTargetCode.Find(itemToFind);
    }

    private void ShowFind(RichTextBox textBox)
    {
        RichTextBox searchBox;
        // With no pane given, the source pane is searched if it has focus; otherwise the converted
        // pane is searched, even when neither pane has focus.
        if (textBox == null)
        {
            if (txtSourceCode.Focused)
                searchBox = txtSourceCode;
            else
                searchBox = txtTargetCode;
        }
        else
        {
            searchBox = textBox;
        }

        CodeKind findTarget;
        if (searchBox == txtSourceCode)
            findTarget = CodeKind.OriginalCode;
        else
            findTarget = CodeKind.ConvertedCode;

        CodeSearch.ShowFindDialog(searchBox, findTarget, this);
        // The dialog may have set a new search term, so Find Again is re-evaluated afterwards.
        UpdateFindAgainState();
    }

    private void FindInFocusedTextBox()
    {
        ShowFind(null);
    }

    private void mnuFind_Click(object sender, EventArgs e)
    {
        FindInFocusedTextBox();
    }

    private void mnuSourceFind_Click(object sender, EventArgs e)
    {
        ShowFind(txtSourceCode);
    }

    private void mnuTargetFind_Click(object sender, EventArgs e)
    {
        ShowFind(txtTargetCode);
    }

    private void ScrollToSamePosition(RichTextBox fromTextBox, RichTextBox toTextBox)
    {
        // The caret is mapped by relative position, not by line. Example: a caret at 250 in a
        // 1000-character source gives a ratio of 0.25, so a 1200-character target gets its caret
        // at 300. If either pane is empty nothing happens, which also avoids dividing by zero.
        if (fromTextBox.Text.Length > 0 && toTextBox.Text.Length > 0)
        {
            double ratio = (double)fromTextBox.SelectionStart / (double)fromTextBox.Text.Length;
            toTextBox.SelectionStart = (int)Math.Floor(ratio * toTextBox.Text.Length);
            toTextBox.Focus();
            toTextBox.ScrollToCaret();
        }
    }

    private void mnuScrollConvertedCodeToSamePosition_Click(object sender, EventArgs e)
    {
        ScrollToSamePosition(txtSourceCode, txtTargetCode);
    }

    private void mnuScrollOriginalCodeToSamePosition_Click(object sender, EventArgs e)
    {
        ScrollToSamePosition(txtTargetCode, txtSourceCode);
    }

    private void mnuSourceFont_Click(object sender, EventArgs e)
    {
        PerformSourceFontDialog();
    }

    private void mnuSnippetSourceFontViaMainMenu_Click(object sender, EventArgs e)
    {
        PerformSourceFontDialog();
    }

    private void PerformSourceFontDialog()
    {
        Font f = AppUI.FontSelected(txtSourceCode.Font, this);

        // A null result leaves the font and settings untouched, and a result that is the current
        // Font object is not saved again.
        if (f != null)
        {
            if (f != txtSourceCode.Font)
            {
                txtSourceCode.Font = f;

                // Family, style and size are stored as three strings under the Source... keys,
                // which frmMain_Load passes to AppUI.GetSavedFont.
                TorbeLio.SetOptionValue(SourceFontFamilyName, f.FontFamily.Name);
                TorbeLio.SetOptionValue(SourceFontStyle, f.Style.ToString());
                TorbeLio.SetOptionValue(SourceFontSize, f.Size.ToString());
            }
        }
    }

    private void mnuSnippetTargetFontViaMainMenu_Click(object sender, EventArgs e)
    {
        PerformTargetFontDialog();
    }

    private void mnuTargetFont_Click(object sender, EventArgs e)
    {
        PerformTargetFontDialog();
    }

    private void PerformTargetFontDialog()
    {
        Font f = AppUI.FontSelected(txtTargetCode.Font, this);

        if (f != null)
        {
            if (f != txtTargetCode.Font)
            {
                txtTargetCode.Font = f;

                TorbeLio.SetOptionValue(TargetFontFamilyName, f.FontFamily.Name);
                TorbeLio.SetOptionValue(TargetFontStyle, f.Style.ToString());
                TorbeLio.SetOptionValue(TargetFontSize, f.Size.ToString());

                // Colored converted text is rebuilt through ApplyColorCoding so it uses the new
                // font; an empty pane is left alone.
                if (txtTargetCode.Text.Length > 0)
                    ApplyColorCoding(txtTargetCode.Text);
            }
        }
    }

    private void mnuColorCodingViaMainMenu_Click(object sender, EventArgs e)
    {
        PerformColors();
    }

    private void mnuTargetColorCoding_Click(object sender, EventArgs e)
    {
        PerformColors();
    }

    private void PerformColors()
    {
        bool changed;

        // The colors dialog reports through its out argument whether anything changed. The
        // converted pane is recolored only then, and only if it holds text.
        new frmSnippetSyntaxColors(this, out changed);
        if (changed)
            if (txtTargetCode.Text.Length > 0)
                ApplyColorCoding(txtTargetCode.Text);
    }

    private void ApplyColorCoding(string code)
    {
        // Writes code into the converted pane using the converted-code keyword and directive lists
        // for App.TargetLanguage. DisplayConvertedCode, PerformTargetFontDialog and PerformColors
        // all come through here.
        SyntaxHighlighter.SetText(txtTargetCode, code, Copyright_LorriVik.C_Sharp_Keywords.ConvertedCodeKeywords, 
            Copyright_LorriVik.C_Sharp_Keywords.ConvertedCodeDirectives, "//", true, App.TargetLanguage);
    }

    internal void ResizeSourceWidth(int x)
    {
        if (WindowState != FormWindowState.Minimized)
        {
            // Clamps the width so each side keeps at least SPLITTER_MIN_DIST (50) pixels, matching
            // the splitter's MinSize and MinExtra. Example: on a tab 880 wide, 20 becomes 50, 860
            // becomes 830, and 400 stays 400.
            if (x < SPLITTER_MIN_DIST)
            {
                txtSourceCode.Width = SPLITTER_MIN_DIST;
            }
            else if (x > tabSnippet.ClientSize.Width - SPLITTER_MIN_DIST)
            {
                txtSourceCode.Width = tabSnippet.ClientSize.Width - SPLITTER_MIN_DIST;
            }
            else
            {
                txtSourceCode.Width = x;
            }
        }
    }

    /// <summary>
    /// A code pane's context-menu keys run that menu's items while the pane has focus, ahead of the
    /// main menu's keys, as on Windows; Mono hands a context menu's keys to no one.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        // Only the focused pane's menu is searched, and only its top-level items. A disabled item
        // does not match, so its keys go on to the form's normal handling, as do all keys when
        // neither pane has focus.
        ContextMenuStrip menu = txtSourceCode.Focused ? ctxSourceRightClickMenu : txtTargetCode.Focused ? ctxTargetRightClickMenu : null;
        if (menu != null)
            foreach (ToolStripItem item in menu.Items)
                if (item is ToolStripMenuItem && ((ToolStripMenuItem)item).ShortcutKeys == keyData && item.Enabled)
                {
                    // Returning true marks the key as handled, so a main-menu item with the same
                    // keys does not also run. Ctrl+S, for example, is on both mnuSourceConvert and
                    // mnuConvertSnippet.
                    item.PerformClick();
                    return true;
                }
        return base.ProcessCmdKey(ref msg, keyData);
    }

    internal void mnuSourceSelectAllAndCopy_Click(object sender, EventArgs e)
    {
        txtSourceCode.Focus();
        // Mono's SelectAll empties a selection that already holds all of a text ending in a line break.
        txtSourceCode.Select(0, txtSourceCode.TextLength);
        txtSourceCode.Copy();
    }

    private void mnuSourceSelectAll_Click(object sender, EventArgs e)
    {
        txtSourceCode.SelectAll();
    }

    private void mnuTargetSelectAll_Click(object sender, EventArgs e)
    {
        txtTargetCode.SelectAll();
    }

    private void mnuTargetSelectAndCopyAll_Click(object sender, EventArgs e)
    {
        SelectAndCopyConvertedCode();
    }

    private void mnuSelectAndCopyConvertedCodeViaMainMenu_Click(object sender, EventArgs e)
    {
        SelectAndCopyConvertedCode();
    }

    private void cmdSelectAndCopyAll_Click(object sender, EventArgs e)
    {
        SelectAndCopyConvertedCode();
    }

    private void mnuSourceClear_Click(object sender, EventArgs e)
    {
        // Clearing raises TextChanged, whose handler re-evaluates the items that depend on the
        // source text, so no explicit refresh is needed here.
        txtSourceCode.Clear();
        txtSourceCode.Focus();
    }

    private void cmdClear_Click(object sender, EventArgs e)
    {
        txtSourceCode.Clear();
        txtSourceCode.Focus();
    }

    private void mnuTargetClear_Click(object sender, EventArgs e)
    {
        // The converted pane has no TextChanged handler, so the items that depend on its text are
        // refreshed by hand.
        txtTargetCode.Clear();
        SetTargetCodeTextRelatedEnabledStates();
    }

    private void mnuTargetCopySelected_Click(object sender, EventArgs e)
    {
        txtTargetCode.Copy();
    }

    private void mnuSourceCut_Click(object sender, EventArgs e)
    {
        txtSourceCode.Cut();
    }

    private void mnuSourceCopy_Click(object sender, EventArgs e)
    {
        txtSourceCode.Copy();
    }

    private void mnuSourcePaste_Click(object sender, EventArgs e)
    {
        PasteCode();
    }

    private void mnuSourceUndo_Click(object sender, EventArgs e)
    {
        txtSourceCode.Undo();
    }

    private void mnuCut_Click(object sender, EventArgs e)
    {
        // Cut works only on the source pane, whichever pane has focus; the converted pane is
        // read-only.
        txtSourceCode.Cut();
    }

    private void mnuCopy_Click(object sender, EventArgs e)
    {
        // Copies from whichever pane holds a selection, checking the source pane first. Entering
        // the converted pane collapses the source selection (see txtNewFile_Enter), which lets
        // this reach the converted pane's selection.
        if (txtSourceCode.SelectionLength > 0) 
            txtSourceCode.Copy();
        else if (txtTargetCode.SelectionLength > 0)
            txtTargetCode.Copy();
    }

    internal void mnuPaste_Click(object sender, EventArgs e)
    {
        PasteCode();
    }

    private void PasteCode()
    {
        // Pasting only the Unicode text format leaves out any formatting on the clipboard, so the
        // source pane receives plain text.
        DataFormats.Format formatSnippet = DataFormats.GetFormat(DataFormats.UnicodeText);
        txtSourceCode.Paste(formatSnippet);
    }

    private void mnuUndo_Click(object sender, EventArgs e)
    {
        // Undo, like Cut, acts only on the source pane.
        txtSourceCode.Undo();
    }
}
