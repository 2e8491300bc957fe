/*
 * Switches the main window's toolbar buttons, menu items and link labels between the
 * project-and-folder tab, the snippet tab, and the running and idle states of a conversion.
 * SetAggregateTabState and SetSnippetTabState bundle the calls for each tab. The three
 * ...ConversionEnabled setters flip Convert and Cancel against each other. The IsConverting...
 * setters rename the Convert and Clear captions for the active mode. Several methods write the
 * same items, so the last call wins; SetTabState in frmMain.cs relies on this by running the
 * snippet-tab setup before the text-driven enabling.
 */
using System;

internal partial class frmMain
{
    private void SetConversionControlItems(bool enabled)
    {
        tbConvert.Enabled = enabled;
        // Cancel is set to the opposite of Convert, so exactly one of the two toolbar buttons is
        // enabled after this call.
        tbCancel.Enabled = !enabled;
    }

    private void SetConvertGroupAndClearItems(bool aggregateTab)
    {
        // On the project tab the group command can be used only when PopulateProjectGroups has put
        // at least one group under it; on the snippet tab it is always off.
        if (aggregateTab)
            mnuConvertGroup.Enabled = mnuConvertGroup.DropDownItems.Count > 0;
        else
            mnuConvertGroup.Enabled = false;

        tbConvert.Enabled = true;
        tbClear.Enabled = true;
        mnuClear.Enabled = true;
    }

    private void SetSnippetToolsEnabledState(bool coreToolsCanBeUsed)
    {
        // On the project tab the toolbar buttons are hidden rather than disabled, while the
        // matching menu items stay in place and are greyed out.
        tbPaste.Visible = coreToolsCanBeUsed;
        tbInsertFile.Visible = coreToolsCanBeUsed;
        tbSelectAndCopyAllConvertedCode.Visible = coreToolsCanBeUsed;
        tbSave.Visible = coreToolsCanBeUsed;
        tbFind.Visible = coreToolsCanBeUsed;
        mnuPaste.Enabled = coreToolsCanBeUsed;
        mnuInsertFile.Enabled = coreToolsCanBeUsed;
        mnuAssumedSnippetAssembliesViaMainMenu.Enabled = coreToolsCanBeUsed;
        mnuAssumedSnippetNamespacesViaMainMenu.Enabled = coreToolsCanBeUsed;
        mnuSnippetSourceFontViaMainMenu.Enabled = coreToolsCanBeUsed;
        mnuSnippetTargetFontViaMainMenu.Enabled = coreToolsCanBeUsed;
        mnuColorCodingViaMainMenu.Enabled = coreToolsCanBeUsed;
        // These three are forced off whatever the argument. For the snippet tab, SetTabState then
        // calls SetTargetCodeTextRelatedEnabledStates, which turns them back on when the converted
        // pane has text.
        mnuTargetSelectAll.Enabled = false;
        mnuSelectAndCopyConvertedCodeViaMainMenu.Enabled = false;
        mnuSave.Enabled = false;
        mnuFind.Enabled = coreToolsCanBeUsed;
        // Find Again also needs a term from an earlier search; UpdateFindAgainState refreshes this
        // item after each Find dialog.
        mnuFindAgain.Enabled = coreToolsCanBeUsed && CodeSearch.SearchTerm.Length > 0;
        mnuCut.Enabled = coreToolsCanBeUsed;
        mnuCopy.Enabled = coreToolsCanBeUsed;
        mnuPaste.Enabled = coreToolsCanBeUsed;
        mnuUndo.Enabled = coreToolsCanBeUsed;
    }

    private void SetAggregateTabState()
    {
        // Snippet mode is left first. SetProjectFolderUI then picks project or folder mode from
        // the radio buttons and, through ClearAll, empties the project tab's three path boxes.
        IsConvertingSnippet = false;
        SetProjectFolderUI();
        SetSnippetToolsEnabledState(false);
        SetConvertGroupAndClearItems(true);
    }

    public void SetSnippetTabState()
    {
        // Only a setter given true rewrites captions, so after these three the Convert and Clear
        // captions name snippet conversion.
        IsConvertingFolder = false;
        IsConvertingSnippet = true;
        IsConvertingProject = false;
        SetSnippetToolsEnabledState(true);
        SetConvertGroupAndClearItems(false);
    }

    public bool ProjectConversionEnabled
    {
        set
        {
            // Passing false greys out Convert and the project menu command and enables Cancel;
            // passing true reverses that.
            SetConversionControlItems(value);
            mnuConvertProject.Enabled = value;
        }
    }

    public bool FolderConversionEnabled
    {
        set
        {
            SetConversionControlItems(value);
            mnuConvertFolder.Enabled = value;
            mnuQuickFolderConvert.Enabled = value;
        }
    }

    internal bool SnippetConversionEnabled
    {
        set
        {
            SetConversionControlItems(value);
            mnuConvertSnippet.Enabled = value;
            mnuSourceConvert.Enabled = value;
            // The context menu's Cancel item and the wait cursor over the source pane follow the
            // opposite of the value. While snippet conversion is disabled, the source pane shows a
            // wait cursor and Cancel is offered.
            mnuCancelConversion.Enabled = !value;
            txtSourceCode.UseWaitCursor = !value;
            AppUI.DoEvents();
        }
    }

    private bool IsConvertingProject
    {
        set
        {
            mnuConvertProject.Enabled = value;
            // Only true rewrites the captions. False just disables the menu command and leaves the
            // texts for the next mode's setter to replace.
            if (value)
            {
                tbConvert.ToolTipText = "Convert project or solution";
                tbClear.ToolTipText = "Clear source & target";
                mnuClear.Text = "Clear Source && Target";
            }
        }
    }

    private bool IsConvertingSnippet
    {
        set
        {
            mnuConvertSnippet.Enabled = value;
            if (value)
            {
                tbConvert.ToolTipText = "Convert snippet";
                tbClear.ToolTipText = "Clear original & converted code";
                mnuClear.Text = "Clear Original && Converted Code";
            }
        }
    }

    private bool IsConvertingFolder
    {
        set
        {
            mnuConvertFolder.Enabled = value;
            mnuQuickFolderConvert.Enabled = value;
            if (value)
            {
                tbConvert.ToolTipText = "Convert folder";
                tbClear.ToolTipText = "Clear source & target folders";
                mnuClear.Text = "Clear Source && Target Folders";
            }
        }
    }

    internal bool ConversionLinksEnabled
    {
        set
        {
            if (value)
            {
                // The visited color is reset only when the links are turned on, so links that are
                // enabled again start without it.
                linkLaunchConvertedProject.LinkVisited = false;
                linkCompare.LinkVisited = false;
                linkConversionMessages.LinkVisited = false;
                linkViewTargetFolder.LinkVisited = false;
            }

            // The launch link applies only to a project or solution conversion; in folder mode it
            // stays disabled even when the other three are enabled.
            if (_targetFolderType == TargetFolderType.ProjectOrSolutionSource)
                linkLaunchConvertedProject.Enabled = value;
            else
                linkLaunchConvertedProject.Enabled = false;

            linkCompare.Enabled = value;
            linkConversionMessages.Enabled = value;
            linkViewTargetFolder.Enabled = value;
        }
    }

    public void UpdateFindAgainState()
    {
        // Unlike the check in SetSnippetToolsEnabledState, this ignores the active tab and looks
        // only at the search term.
        mnuFindAgain.Enabled = CodeSearch.SearchTerm.Length > 0;
    }

    private void SetEditionMenuItems()
    {
        // The order and code-entry items show only in the free edition, and the deactivate item
        // only outside it; one flag drives all five.
        mnuOrderPremiumEdition.Visible = App.IsFreemium;
        mnuSeparatorAfterOrderItem.Visible = App.IsFreemium;
        tbUnlockPremiumEdition.Visible = App.IsFreemium;
        mnuEnterPremiumEditionCode.Visible = App.IsFreemium;
        mnuDeactivateRegCode.Visible = !App.IsFreemium;
    }
}
