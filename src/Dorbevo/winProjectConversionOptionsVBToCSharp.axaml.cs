/*
 * Shows a modal options window for VB-to-C# project conversion that copies settings from the
 * shared Options object into checkboxes, radio buttons and a numeric field, and copies them back
 * only when OK is clicked. The constructor loads the values, cmdOK_Click saves them, sets _g3550
 * to OK and closes, and cmdCancel_Click closes without saving. The root-namespace checkbox
 * controls whether the file-scoped checkbox is enabled, both on load and whenever it is toggled.
 * Help opens a fixed text in a winHelp dialog.
 */
#pragma warning disable IDE0060, IDE1006, IDE0063, IDE0011, IDE0090
#nullable disable


using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Data.Core.Plugins;
using Avalonia.Interactivity;
using Avalonia.Media;

using static Microsoft.VisualBasic.Conversion;
using static Microsoft.VisualBasic.FileSystem;
using static Microsoft.VisualBasic.Strings;
using static Dorbevo.Program;

namespace Dorbevo
{
  internal partial class winProjectConversionOptions : Window, _g3552
  {

    /// <summary>
    /// Starts as Cancel, so any close other than through cmdOK_Click (the Cancel button or the
    /// title-bar close) leaves Cancel for the caller to read.
    /// </summary>
    public _g3550 _g3550 { get; private set; } = _g3550.Cancel;

    public winProjectConversionOptions()
    {
      InitializeComponent();
      
      // In the designer previewer the constructor stops once the controls are built, so it neither
      // sets the title nor reads Options.
      if (Avalonia.Controls.Design.IsDesignMode)
        return;

      Title = "Project Conversion Options";

      chkBypassAssemblyResolutionDialogs.IsChecked = Options._g760._g762;
      chkIncludeMicrosoftVisualBasicReference.IsChecked = Options.Copyright_LorriVik_g2561._g2609;
      chkIncludeMyComputerHelperFile.IsChecked = Options.Copyright_LorriVik_g2561.Copyright_LorriVik_g2611;
      chkReproduceProjectIntegerOverflowSetting.IsChecked = Options.Copyright_LorriVik_g2561._g2587;
      chkIncludeProjectsOutsideOfSolutionFolder.IsChecked = Options.Copyright_LorriVik_g2561._g2577;
      chkAddRootNamespace.IsChecked = Options.Copyright_LorriVik_g2561._g2579;
      // The file-scoped checkbox is loaded only when root namespace is on. When it is off, the box
      // is disabled and keeps its markup default, which cmdOK_Click still writes back.
      if (Options.Copyright_LorriVik_g2561._g2579)
      {
        chkRootNamespaceFileScopedIfPossible.IsEnabled = true;
        chkRootNamespaceFileScopedIfPossible.IsChecked = Options.Copyright_LorriVik_g2561.Copyright_LorriVik_g2581;
      }
      else
        chkRootNamespaceFileScopedIfPossible.IsEnabled = false;

      // Any value other than the two named cases selects the third radio button, so the ignore
      // option also covers unexpected values.
      switch (Options.Copyright_LorriVik_g2561._g2597)
      {
        case _g2559.AddUsingStatementsToEachCodeFile:
          optAddUsingStatementsToEachCodeFile.IsChecked = true;
          break;
        case _g2559.AddUsingIncludeSectionsToProjectFile:
          optAddUsingIncludeSectionsToProjectFile.IsChecked = true;
          break;
        default:
          optIgnoreProjectLevelImports.IsChecked = true;
          break;
      }

      numWarningLevel.Value = Options.Copyright_LorriVik_g2561._g2732;
    }

    public void cmdOK_Click(object _p0, RoutedEventArgs e)
    {
      // Each checkbox must hold true or false here, because .Value on a null IsChecked throws.
      Options._g760._g762 = chkBypassAssemblyResolutionDialogs.IsChecked.Value;
      Options.Copyright_LorriVik_g2561._g2609 = chkIncludeMicrosoftVisualBasicReference.IsChecked.Value;
      Options.Copyright_LorriVik_g2561.Copyright_LorriVik_g2611 = chkIncludeMyComputerHelperFile.IsChecked.Value;
      Options.Copyright_LorriVik_g2561._g2587 = chkReproduceProjectIntegerOverflowSetting.IsChecked.Value;
      Options.Copyright_LorriVik_g2561._g2579 = chkAddRootNamespace.IsChecked.Value;
      Options.Copyright_LorriVik_g2561.Copyright_LorriVik_g2581 = chkRootNamespaceFileScopedIfPossible.IsChecked.Value;
      Options.Copyright_LorriVik_g2561._g2577 = chkIncludeProjectsOutsideOfSolutionFolder.IsChecked.Value;
      // The radio buttons are tested in order. If neither of the first two is checked,
      // IgnoreProjectLevelImports is stored, which mirrors the default branch used on load.
      if (optAddUsingStatementsToEachCodeFile.IsChecked.Value)
        Options.Copyright_LorriVik_g2561._g2597 = _g2559.AddUsingStatementsToEachCodeFile;
      else if (optAddUsingIncludeSectionsToProjectFile.IsChecked.Value)
        Options.Copyright_LorriVik_g2561._g2597 = _g2559.AddUsingIncludeSectionsToProjectFile;
      else
        Options.Copyright_LorriVik_g2561._g2597 = _g2559.IgnoreProjectLevelImports;

      // The numeric Value is nullable. If the field is cleared, the stored warning level is kept.
      // Otherwise the cast drops any fraction, so 3.7 becomes 3.
      Options.Copyright_LorriVik_g2561._g2732 = (int)(numWarningLevel.Value ?? Options.Copyright_LorriVik_g2561._g2732);

      // The result is set before Close, so it already reads OK when the caller resumes after the
      // dialog closes.
      _g3550 = _g3550.OK;
      Close();
    }

    public void cmdCancel_Click(object _p0, RoutedEventArgs e)
    {
      // Changes made in the controls are discarded, because only cmdOK_Click copies them into
      // Options, and _g3550 stays Cancel.
      Close();
    }

    private void chkAddRootNamespace_CheckedChanged(object _p0, RoutedEventArgs e)
    {
      // Unchecking root namespace only disables the file-scoped box and does not clear it, so its
      // previous checked state is still saved on OK.
      chkRootNamespaceFileScopedIfPossible.IsEnabled = chkAddRootNamespace.IsChecked.Value;
    }

    /// <summary>
    /// Being an async void event handler, it returns to the event loop at the await, while
    /// ShowDialog keeps this window blocked until help closes.
    /// </summary>
    public async void cmdHelp_Click(object _p0, RoutedEventArgs e)
    {
      // Each paragraph describes one control in this window and is separated by blank lines. Keep
      // this text in step with the controls when an option is added or renamed.
      const string helpText = "• Conversion of VB project-level imports: By default, Instant C# adds using statements corresponding" +
      " to the VB Imports specified in the project file. However, you also have the option to " +
      "convert to C# 10 'Using Include' sections in the converted SDK project file or to ignore " +
      "the project-level imports.\n\n" +
      "• Bypass assembly resolution dialogs: By default, Instant C# prompts you for the location of " +
      "assembly dll's that it cannot find - this aids in identifying the best conversion for " +
      "some references to these assemblies. Also, Instant C# will display message boxes if " +
      "it cannot resolve the types or members within an assembly. Select this option if you " +
      "do not want to see these dialogs.\n\n" +
      "• Add a reference to the Microsoft.VisualBasic assembly: By default, Instant C# includes a " +
      "reference to the Microsoft.VisualBasic assembly in the converted C# project to handle items " +
      "that have no other .NET equivalent. Uncheck this option if you never want a reference to this " +
      "assembly. This option only applies to .NET Framework projects (not .NET Core projects).\n\n" +
      "• Include the MyComputer.cs helper file: By default, Instant C# includes a helper file named" +
      " MyComputer.cs which handles some calls to My.Computer. Uncheck this option if you never want " +
      "this helper class included.\n\n" +
      "• Reproduce project integer overflow setting: By default, Instant C# will reproduce the same " +
      "integer overflow settings as the original VB project. For VB projects, this is called 'RemoveIntegerChecks' and for C# projects, this is called 'CheckForOverflowUnderflow'. Since these are opposite in meaning, the values in the project file are reversed. If you uncheck this option, the default C# behavior of not checking for integer overflow will be in effect for the converted project.\n\n" +
      "• Include projects outside of solution folder during solution conversions: By default, the converter converts all VB projects " +
      "in the solution during solution conversions. If you uncheck this option, only projects in the solution file's folder are converted.\n\n" +
      "• Add project 'root namespace' to each converted code file: By default, the converter adds the 'root namespace' of the VB project to each converted C# file. If you would prefer not to have the converter do this then uncheck this option.\n\n" +
      "• Add as a 'file-scoped namespace' if file has no explicit namespaces: By default, the converter adds the 'root namespace' of the VB project to each converted C# file as a regular namespace with scope braces. If you would prefer to have the converter use the C# 10 'file-scoped namespace' (a namespace statement applying to the entire file), then select this option.\n\n" +
      "• Warning level for converted C# projects: C# projects have a warning level which can range between 0 and 4. Instant C# will set the warning level of the converted project to this value.";

      // The help window is titled with this window's title and is owned by this window.
      await new winHelp(Title, helpText).ShowDialog(this);
    }
  }
}
