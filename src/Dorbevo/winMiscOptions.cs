/*
 * Shows the converter's miscellaneous settings for editing and writes them back to the shared
 * Options members only when the user confirms. The constructor copies each option into its
 * control: a radio pair for each two-way choice, a check box for each flag. OK validates the
 * renaming tag, copies every control back, sets Result to OK and closes. Cancel closes and leaves
 * Result at Cancel. The two strict-Handles sub-options depend on the strict-Handles check box:
 * they are disabled while it is off and are saved as false.
 */
#pragma warning disable 8618
#nullable enable
namespace Dorbevo;

using System;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;

internal class winMiscOptions : Window, IResultWindow
{
    /// <summary>
    /// Starts at Cancel, and only a successful OK changes it. Closing through Cancel or the window
    /// frame therefore reports Cancel.
    /// </summary>
    public Result Result { get; private set; } = Result.Cancel;

    public winMiscOptions()
    {
        // Must run first because it loads the layout and fills every control field; every
        // statement below reads those fields.
        InitializeComponent();
        // In the designer previewer the constructor stops here, so the controls keep their layout
        // defaults and Options is never read.
        if (Design.IsDesignMode)
        {
            return;
        }

        Title = "Miscellaneous Options";

        txtConflictRenamingTag.Text = Options.ConflictRenamingTag;
        // Places the caret at the start of the tag text.
        txtConflictRenamingTag.SelectionStart = 0;
        // Exactly one button of the pair is checked from the flag: true selects suffix and false
        // selects prefix. OK later reads only the suffix button.
        if (Options.ConflictRenamingPostfix)
        {
            optConflictRenamingSuffix.IsChecked = true;
        }
        else
        {
            optConflictRenamingPrefix.IsChecked = true;
        }

        // Any value other than VerbatimStrings selects the raw string literal button.
        if (Options.MultilineStringsSyntax == MultilineStringsOutputSyntax.VerbatimStrings)
        {
            optVerbatimStrings.IsChecked = true;
        }
        else
        {
            optRawStringLiterals.IsChecked = true;
        }

        if (Options.UseShortNullableTypeSyntax)
        {
            optNullableTypeShortSyntax.IsChecked = true;
        }
        else
        {
            optNullableTypeLongSyntax.IsChecked = true;
        }

        if (Options.UseNumericCastHelperClass)
        {
            optNumericCastHelperClass.IsChecked = true;
        }
        else
        {
            optNumericCastsToSystemConvertMethods.IsChecked = true;
        }

        // One-to-one flag copies; each has a matching write-back in cmdOK_Click, so a new check
        // box needs a line in both places.
        chkSuppressCaseAdjustments.IsChecked = Options.SuppressCaseAdjustments;
        chkPostfixSelfIncrement.IsChecked = Options.PostfixSelfIncrement;
        chkInsertForLoopEndingConditionVariable.IsChecked = Options.InsertForLoopEndingConditionVariable;
        chkExplicitInterfaceImplementation.IsChecked = Options.AlwaysExplicitInterfaceImplementation;
        chkSuppressTypeCasts.IsChecked = Options.SuppressTypeCasts;
        chkEscapedCharsToVerbatimStrings.IsChecked = Options.ConvertEscapedCharactersToVerbatimStrings;
        chkAssumeOptionStrictOn.IsChecked = Options.AssumeOptionStrictOnForSnippets;
        chkAssumeOptionInferOn.IsChecked = Options.AssumeOptionInferOnForSnippets;
        chkAssumeOptionCompareText.IsChecked = Options.AssumeOptionCompareTextForSnippets;
        chkStrictConversionOfVBStringComparisons.IsChecked = Options.StrictConversionOfVBStringComparisons;
        chkUseTargetTypedNew.IsChecked = Options.UseTargetTypedNew;
        chkKeepConsoleOpenForCommandLineConversions.IsChecked = Options.KeepConsoleOpenForCommandLineConversions;

        chkConvertHandlesStrictly.IsChecked = Options.ConvertHandlesStrictly;
        // When strict conversion is off, the two dependent boxes keep their layout check state and
        // are disabled. Their stored values are not shown, because OK saves them as false in that
        // case anyway.
        if (Options.ConvertHandlesStrictly)
        {
            chkApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent.IsChecked = Options.ApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent;
            chkApplyStrictHandlesConversionToDesignerFiles.IsChecked = Options.ApplyStrictHandlesConversionToDesignerFiles;
        }
        else
        {
            chkApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent.IsEnabled = false;
            chkApplyStrictHandlesConversionToDesignerFiles.IsEnabled = false;
        }
    }

    /// <summary>
    /// Validation runs before any option is written, so a rejected tag leaves every option
    /// untouched. The handler then returns with the window still open, focus back on the tag box
    /// and Result still Cancel.
    /// </summary>
    public async void cmdOK_Click(object sender, RoutedEventArgs e)
    {
        // The tag is trimmed both for the check and for storage, so surrounding spaces never reach
        // Options.
        if (!Options.IsValidConflictRenamingTag(txtConflictRenamingTag.Text.Trim()))
        {
            await MsgBox.Show(this, "Enter a conflict renaming tag.");
            txtConflictRenamingTag.Focus();
            return;
        }
        Options.ConflictRenamingTag = txtConflictRenamingTag.Text.Trim();
        // Only the suffix button is read; unchecked means the prefix button of the pair holds the
        // choice, giving false.
        Options.ConflictRenamingPostfix = optConflictRenamingSuffix.IsChecked.Value;

        // Unchecked verbatim means the raw string literal button is the selected one of the pair.
        if (optVerbatimStrings.IsChecked.Value)
        {
            Options.MultilineStringsSyntax = MultilineStringsOutputSyntax.VerbatimStrings;
        }
        else
        {
            Options.MultilineStringsSyntax = MultilineStringsOutputSyntax.RawStringLiterals;
        }

        // Each two-way choice is stored from the button that means true; for example, selecting
        // the System.Convert button stores false here.
        Options.UseShortNullableTypeSyntax = optNullableTypeShortSyntax.IsChecked.Value;
        Options.UseNumericCastHelperClass = optNumericCastHelperClass.IsChecked.Value;
        Options.SuppressCaseAdjustments = chkSuppressCaseAdjustments.IsChecked.Value;
        Options.PostfixSelfIncrement = chkPostfixSelfIncrement.IsChecked.Value;
        Options.InsertForLoopEndingConditionVariable = chkInsertForLoopEndingConditionVariable.IsChecked.Value;
        Options.AlwaysExplicitInterfaceImplementation = chkExplicitInterfaceImplementation.IsChecked.Value;
        Options.SuppressTypeCasts = chkSuppressTypeCasts.IsChecked.Value;
        Options.ConvertEscapedCharactersToVerbatimStrings = chkEscapedCharsToVerbatimStrings.IsChecked.Value;
        Options.AssumeOptionStrictOnForSnippets = chkAssumeOptionStrictOn.IsChecked.Value;
        Options.AssumeOptionInferOnForSnippets = chkAssumeOptionInferOn.IsChecked.Value;
        Options.AssumeOptionCompareTextForSnippets = chkAssumeOptionCompareText.IsChecked.Value;
        Options.StrictConversionOfVBStringComparisons = chkStrictConversionOfVBStringComparisons.IsChecked.Value;
        Options.UseTargetTypedNew = chkUseTargetTypedNew.IsChecked.Value;
        Options.KeepConsoleOpenForCommandLineConversions = chkKeepConsoleOpenForCommandLineConversions.IsChecked.Value;

        // The master flag is stored first so the branch below can test the saved value.
        Options.ConvertHandlesStrictly = chkConvertHandlesStrictly.IsChecked.Value;
        // This mirrors the constructor: with strict conversion off, both sub-options are forced to
        // false whatever their boxes show. Turning the master off and confirming therefore clears
        // them.
        if (Options.ConvertHandlesStrictly)
        {
            Options.ApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent = chkApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent.IsChecked.Value;
            Options.ApplyStrictHandlesConversionToDesignerFiles = chkApplyStrictHandlesConversionToDesignerFiles.IsChecked.Value;
        }
        else
        {
            Options.ApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent = false;
            Options.ApplyStrictHandlesConversionToDesignerFiles = false;
        }

        // Set before Close so that whoever waits on the dialog sees OK once it has closed.
        Result = Result.OK;
        Close();
    }

    public void cmdCancel_Click(object sender, RoutedEventArgs e)
    {
        // Nothing is written to Options, and Result keeps its Cancel default.
        Close();
    }

    /// <summary>
    /// Enables the two sub-option boxes only while the master box is checked. Their check marks are
    /// not changed, so unchecking and rechecking the master restores the earlier ticks.
    /// </summary>
    private void chkConvertHandlesStrictly_CheckedChanged(object sender, RoutedEventArgs e)
    {
        chkApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent.IsEnabled = chkConvertHandlesStrictly.IsChecked.Value;
        chkApplyStrictHandlesConversionToDesignerFiles.IsEnabled = chkConvertHandlesStrictly.IsChecked.Value;
    }

    /// <summary>
    /// Builds one help text from a paragraph per setting and shows it in a modal help window titled
    /// like this one.
    /// </summary>
    public async void cmdHelp_Click(object sender, RoutedEventArgs e)
    {
        // A string followed by two char operands concatenates to text ending in two line feeds,
        // which leaves a blank line between paragraphs. The final paragraph has no trailing line
        // feeds.
        string sHelp = "• Renaming tag for code element conflicts: Instant C# must occasionally rename class members to avoid conflicts. You can choose your own renaming tag and whether to place it at the beginning or end of the original name when this is necessary." + '\n' + '\n';
        sHelp += "• Conversion of VB multiline strings: By default, the converter converts VB multiline strings to C# verbatim strings, but you can choose to convert to the newer C#11 raw string literals." + '\n' + '\n';
        sHelp += "• Nullable type syntax: To specify nullable types, you can either use the shorter syntax using the ? nullable token or the longer syntax which explicitly states the type, such as Nullable<bool>. Instant C# converts to the shorter syntax by default." + '\n' + '\n';
        sHelp += "• Conversion of VB numeric casts: By default, Instant C# will convert VB numeric casts (such as CInt) to System.Convert method calls. If you want to replicate the exact behavior of the VB numeric casts, which accept the thousands separator, parentheses, currency symbols, and trailing sign characters, then choose this option. This option doesn't apply to casts from integer types to numeric types or to casts from floating point types to numeric types - for these cases, either a regular C# cast or a call to a System.Convert method will always be sufficient." + '\n' + '\n';
        sHelp += "• Suppress case adjustments: Although VB is case-insensitive, newer versions of Visual Studio do a very good job of automatically adjusting the case of member names. Check this preference if you would prefer not to have Instant C# perform case-adjustment heuristics." + '\n' + '\n';
        sHelp += "• Use postfix operator where possible: You have the option of converting unitary increment/decrement statements such as i = i + 1 or i += 1 to the very concise C# postfix form i++." + '\n' + '\n';
        sHelp += "• Insert temporary variables for 'For' loop ending conditions that are not constant: VB evaluates the ending condition of For loops exactly once, while C# evaluates it on every iteration. If Instant C# determines that it is possible that the ending condition may change, then it inserts a temporary variable set to the original ending condition and uses that temporary variable in the C# for loop." + '\n' + '\n';
        sHelp += "• Always convert to explicit interface implementation: C# has two styles for implementing interface methods: implicit (methods are matched by name and parameters) or explicit (the method name is qualified by the interface name). Instant C# uses the implicit method by default for public methods since it maintains the original VB intent better (for non-public methods, the explicit interface implementation is always used to reproduce the same behavior)." + '\n' + '\n';
        sHelp += "• Suppress insertion of type casts or conversions: By default, Instant C# will insert type casts or conversions to replicate the behavior of VB implicit casting. If you want to avoid having any type casts or conversions inserted by the converter, then choose this option." + '\n' + '\n';
        sHelp += "• Convert strings with escaped characters to verbatim strings: By default, Instant C# uses the escape character for strings containing the double quote or backslash character, but this option changes these to verbatim strings. (VB 2015 multiline strings are always converted to C# verbatim strings)." + '\n' + '\n';
        sHelp += "• Assume 'Option Strict On' for snippets if no 'Option Strict' statement found: By default, the converter assumes 'Option Strict Off' for snippet conversions if no 'Option Strict' statement is found." + '\n' + '\n';
        sHelp += "• Assume 'Option Infer On' for snippets if no 'Option Infer' statement found: By default, the converter assumes 'Option Infer On' for snippet conversions if no 'Option Infer' statement is found." + '\n' + '\n';
        sHelp += "• Use strict conversions of VB string comparisons: By default, Instant C# will convert string comparisons to C# comparisons which are very similar syntactically ('=' to '==' and '<>' to '!='). However, if you want to replicate the exact behavior of VB string comparisons, which interpret null strings as empty strings, then choose this option." + '\n' + '\n';
        sHelp += "• Use target-typed new in field and local variable declarations: If you choose this option, the converter will convert local variable and field declarations to use 'target-typed new' syntax (e.g., Foo<Bar> fooBar = new Foo<Bar>() becomes Foo<Bar> fooBar = new())." + '\n' + '\n';
        sHelp += "• Perform strict conversion of WithEvents & Handles: In VB, the Handles clause on methods causes the method to be automatically wired to the WithEvents field's events in the Handles clause. Instant C# converts these by default to simple event wireups if the WithEvents fields are initialized in an InitializeComponent method or if the events belong to the current class. For other cases, Instant C# transforms the related WithEvents fields to properties which perform the event wireups when the WithEvents variable is set. You have the option to apply strict conversion to WithEvents fields which are initialized in an InitializeComponent method, but this will mean that the events will not show in the designer view. You also have the option to include designer file WithEvents fields - these are excluded by default since many designer tools cannot handle changes made to the designer file or may lose the changes. If you don't choose the strict conversion option, then all event wireups that don't belong in InitializeComponent are set in a constructor.";
        // Awaiting the modal dialog keeps this window blocked until the help window closes; this
        // window is passed as its owner.
        await new winHelp(Title, sHelp).ShowDialog(this);
    }

    /// <summary>
    /// Required method for Avalonia designer support - Do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public void InitializeComponent(bool loadXaml = true)
    {
        if (loadXaml)
        {
            AvaloniaXamlLoader.Load(this);
        }
        var nameScope = this.FindNameScope();
        txtConflictRenamingTag = (nameScope is not null ? (TextBox)nameScope.Find("txtConflictRenamingTag") : (TextBox)null)!;
        optConflictRenamingSuffix = (nameScope is not null ? (RadioButton)nameScope.Find("optConflictRenamingSuffix") : (RadioButton)null)!;
        optConflictRenamingPrefix = (nameScope is not null ? (RadioButton)nameScope.Find("optConflictRenamingPrefix") : (RadioButton)null)!;
        optVerbatimStrings = (nameScope is not null ? (RadioButton)nameScope.Find("optVerbatimStrings") : (RadioButton)null)!;
        optRawStringLiterals = (nameScope is not null ? (RadioButton)nameScope.Find("optRawStringLiterals") : (RadioButton)null)!;
        optNullableTypeShortSyntax = (nameScope is not null ? (RadioButton)nameScope.Find("optNullableTypeShortSyntax") : (RadioButton)null)!;
        optNullableTypeLongSyntax = (nameScope is not null ? (RadioButton)nameScope.Find("optNullableTypeLongSyntax") : (RadioButton)null)!;
        optNumericCastsToSystemConvertMethods = (nameScope is not null ? (RadioButton)nameScope.Find("optNumericCastsToSystemConvertMethods") : (RadioButton)null)!;
        optNumericCastHelperClass = (nameScope is not null ? (RadioButton)nameScope.Find("optNumericCastHelperClass") : (RadioButton)null)!;
        chkSuppressCaseAdjustments = (nameScope is not null ? (CheckBox)nameScope.Find("chkSuppressCaseAdjustments") : (CheckBox)null)!;
        chkPostfixSelfIncrement = (nameScope is not null ? (CheckBox)nameScope.Find("chkPostfixSelfIncrement") : (CheckBox)null)!;
        chkInsertForLoopEndingConditionVariable = (nameScope is not null ? (CheckBox)nameScope.Find("chkInsertForLoopEndingConditionVariable") : (CheckBox)null)!;
        chkExplicitInterfaceImplementation = (nameScope is not null ? (CheckBox)nameScope.Find("chkExplicitInterfaceImplementation") : (CheckBox)null)!;
        chkSuppressTypeCasts = (nameScope is not null ? (CheckBox)nameScope.Find("chkSuppressTypeCasts") : (CheckBox)null)!;
        chkEscapedCharsToVerbatimStrings = (nameScope is not null ? (CheckBox)nameScope.Find("chkEscapedCharsToVerbatimStrings") : (CheckBox)null)!;
        chkAssumeOptionStrictOn = (nameScope is not null ? (CheckBox)nameScope.Find("chkAssumeOptionStrictOn") : (CheckBox)null)!;
        chkAssumeOptionInferOn = (nameScope is not null ? (CheckBox)nameScope.Find("chkAssumeOptionInferOn") : (CheckBox)null)!;
        chkAssumeOptionCompareText = (nameScope is not null ? (CheckBox)nameScope.Find("chkAssumeOptionCompareText") : (CheckBox)null)!;
        chkStrictConversionOfVBStringComparisons = (nameScope is not null ? (CheckBox)nameScope.Find("chkStrictConversionOfVBStringComparisons") : (CheckBox)null)!;
        chkUseTargetTypedNew = (nameScope is not null ? (CheckBox)nameScope.Find("chkUseTargetTypedNew") : (CheckBox)null)!;
        chkKeepConsoleOpenForCommandLineConversions = (nameScope is not null ? (CheckBox)nameScope.Find("chkKeepConsoleOpenForCommandLineConversions") : (CheckBox)null)!;
        chkConvertHandlesStrictly = (nameScope is not null ? (CheckBox)nameScope.Find("chkConvertHandlesStrictly") : (CheckBox)null)!;
        chkApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent = (nameScope is not null ? (CheckBox)nameScope.Find("chkApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent") : (CheckBox)null)!;
        chkApplyStrictHandlesConversionToDesignerFiles = (nameScope is not null ? (CheckBox)nameScope.Find("chkApplyStrictHandlesConversionToDesignerFiles") : (CheckBox)null)!;
        cmdHelp = (nameScope is not null ? (Button)nameScope.Find("cmdHelp") : (Button)null)!;
        cmdOK = (nameScope is not null ? (Button)nameScope.Find("cmdOK") : (Button)null)!;
        cmdCancel = (nameScope is not null ? (Button)nameScope.Find("cmdCancel") : (Button)null)!;
    }

    /// <summary>
    /// All control fields are assigned by InitializeComponent from name-scope lookups, and the
    /// null-forgiving operator is used on each lookup. Every field is read only after that call has
    /// run.
    /// </summary>
    internal TextBox txtConflictRenamingTag;
    internal RadioButton optConflictRenamingSuffix;
    internal RadioButton optConflictRenamingPrefix;
    internal RadioButton optVerbatimStrings;
    internal RadioButton optRawStringLiterals;
    internal RadioButton optNullableTypeShortSyntax;
    internal RadioButton optNullableTypeLongSyntax;
    internal RadioButton optNumericCastsToSystemConvertMethods;
    internal RadioButton optNumericCastHelperClass;
    internal CheckBox chkSuppressCaseAdjustments;
    internal CheckBox chkPostfixSelfIncrement;
    internal CheckBox chkInsertForLoopEndingConditionVariable;
    internal CheckBox chkExplicitInterfaceImplementation;
    internal CheckBox chkSuppressTypeCasts;
    internal CheckBox chkEscapedCharsToVerbatimStrings;
    internal CheckBox chkAssumeOptionStrictOn;
    internal CheckBox chkAssumeOptionInferOn;
    internal CheckBox chkAssumeOptionCompareText;
    internal CheckBox chkStrictConversionOfVBStringComparisons;
    internal CheckBox chkUseTargetTypedNew;
    internal CheckBox chkKeepConsoleOpenForCommandLineConversions;
    /// <summary>
    /// Master box for strict Handles conversion; the enabled state of the two boxes below follows
    /// its check state.
    /// </summary>
    internal CheckBox chkConvertHandlesStrictly;
    internal CheckBox chkApplyStrictHandlesConversionToFieldsInitializedInInitializeComponent;
    internal CheckBox chkApplyStrictHandlesConversionToDesignerFiles;
    internal Button cmdHelp;
    internal Button cmdOK;
    internal Button cmdCancel;
}
