/*
 * Edits a set of boolean settings held on Options.ElvaLin_g2561. The constructor copies them into
 * one standalone check box and two groups, each a parent check box with two option buttons, and
 * cmdOK_Click writes the controls back and sets _g3550 to OK before closing. Cancel closes without
 * writing anything, so a caller reads _g3550 after the window closes to learn whether the settings
 * changed. The CheckedChanged handlers enable each group's option buttons only while its parent is
 * checked.
 */
#region

using System;
using Avalonia.Controls;
using Avalonia.Interactivity;

#endregion

namespace Dorbevo
{
    internal partial class winEnhancementOptions : Window, _g3552
    {
        /// <summary>
        /// Starts as Cancel so that closing by the Cancel button or the title bar reports Cancel;
        /// only cmdOK_Click changes it to OK.
        /// </summary>
        public _g3550 _g3550 { get; private set; } = _g3550.Cancel;

        public winEnhancementOptions()
        {
            InitializeComponent();

            // In the designer preview the constructor stops after building the controls, so no
            // settings are read or shown.
            if (Design.IsDesignMode)
                return;

            Title = "Enhancement Options";

            chkChangeBitwiseToLogicalOperators.IsChecked = Options.ElvaLin_g2561._g2583;

            // The parent box counts as on when either flag is set, and each option button mirrors
            // its own flag; for example ElvaLin_g2601 true and _g2603 false gives a checked parent
            // with the comment option selected. When both flags are false the options are disabled
            // and the parent keeps its markup state.
            if (Options.ElvaLin_g2561.ElvaLin_g2601 ||
                Options.ElvaLin_g2561._g2603)
            {
                chkDetectUnusedLocalVariables.IsChecked = true;

                optCommentUnusedLocalVariables.IsChecked =
                    Options.ElvaLin_g2561.ElvaLin_g2601;
                optRemoveUnusedLocalVariables.IsChecked =
                    Options.ElvaLin_g2561._g2603;
            }
            else
            {
                optCommentUnusedLocalVariables.IsEnabled = false;
                optRemoveUnusedLocalVariables.IsEnabled = false;
            }

            // Same pattern as the unused-variable group, using _g2605 and _g2607.
            if (Options.ElvaLin_g2561._g2605 ||
                Options.ElvaLin_g2561._g2607)
            {
                chkConvertLocalObjectVarToInitializerType.IsChecked = true;
                optConvertLocalObjectVariableToActualType.IsChecked =
                    Options.ElvaLin_g2561._g2605;
                optConvertLocalObjectVariableToVar.IsChecked = Options.ElvaLin_g2561
                    ._g2607;
            }
            else
            {
                optConvertLocalObjectVariableToActualType.IsEnabled = false;
                optConvertLocalObjectVariableToVar.IsEnabled = false;
            }
        }

        public void cmdOK_Click(object? sender, RoutedEventArgs e)
        {
            // Each IsChecked!.Value requires the box to hold true or false; a null state would
            // make Value throw InvalidOperationException.
            Options.ElvaLin_g2561._g2583 =
                chkChangeBitwiseToLogicalOperators.IsChecked!.Value;

            // With the parent unchecked both flags are cleared whatever the option buttons show,
            // so a disabled feature is always stored as two false values, which the constructor
            // reads back as off.
            if (chkDetectUnusedLocalVariables.IsChecked!.Value)
            {
                Options.ElvaLin_g2561.ElvaLin_g2601 =
                    optCommentUnusedLocalVariables.IsChecked!.Value;
                Options.ElvaLin_g2561._g2603 =
                    optRemoveUnusedLocalVariables.IsChecked!.Value;
            }
            else
            {
                Options.ElvaLin_g2561.ElvaLin_g2601 =
                    false;
                Options.ElvaLin_g2561._g2603 = false;
            }

            if (chkConvertLocalObjectVarToInitializerType.IsChecked!.Value)
            {
                Options.ElvaLin_g2561._g2605 =
                    optConvertLocalObjectVariableToActualType.IsChecked!.Value;
                Options.ElvaLin_g2561._g2607 =
                    optConvertLocalObjectVariableToVar.IsChecked!.Value;
            }
            else
            {
                Options.ElvaLin_g2561._g2605 = false;
                Options.ElvaLin_g2561._g2607 = false;
            }

            // The result is set before Close so that code waiting on the dialog already sees OK.
            _g3550 = _g3550.OK;
            Close();
        }

        /// <summary>
        /// Leaves every setting untouched and _g3550 at its initial Cancel.
        /// </summary>
        public void cmdCancel_Click(object? sender, RoutedEventArgs e) => Close();

        /// <summary>
        /// The help window is shown modally with this window as owner, and the async void handler
        /// returns to the event loop while it waits.
        /// </summary>
        public async void cmdHelp_Click(object? sender, RoutedEventArgs e)
        {
            await new winHelp(Title, "These options relate to changes that correct or streamline issues that " +
                "existed in the original code, but are not required from a conversion or formatting perspective. " +
                "Most of these issues are more likely to appear in code migrated from older versions of Visual " +
                "Basic.\n\n• Convert VB And/Or to C# &&/|| when the operands are boolean values: While 'AndAlso' " +
                "and 'OrElse' are always correctly converted to the C# && and || operators, the strict " +
                "equivalent of VB's 'And' and 'Or' operators are the C# bitwise & and | operators, which are " +
                "also overloaded to serve as non-short-circuiting logical operators. However, when the " +
                "operands are confirmed to be boolean values, Instant C# converts these to the " +
                "short-circuiting && and || operators. One case that is not converted to short-circuiting " +
                "operators is the case where the right-hand side of the expression is a function call - this " +
                "is done to preserve side-effects of the function call. If you prefer to always convert VB's " +
                "non-short-circuiting operators to non-short-circuiting operators in C#, then uncheck this " +
                "preference.\n\n• Detect unused local variables: If you select this option, " +
                "Instant C# will either comment or remove local variables that are unreferenced later in the " +
                "local method scope. However, the variable will remain if it is initialized to an expression " +
                "which may have side-effects (e.g., a method call or an instantiation of a type).\n\n" +
                "• Change the type of local 'Object' variables to match the type of the initializer: If you " +
                "select this option, Instant " +
                "C# will change variables declared as the 'Object' type to the type of the initializer, if an " +
                "initializer exists.").ShowDialog(this);
        }

        /// <summary>
        /// Keeps the two option buttons usable only while detection is checked. Checking it always
        /// selects the comment option, so a newly enabled group has a choice and OK then writes
        /// ElvaLin_g2601 as true.
        /// </summary>
        private void chkDetectUnusedLocalVariables_CheckedChanged(object? sender, RoutedEventArgs e)
        {
            optCommentUnusedLocalVariables.IsEnabled = chkDetectUnusedLocalVariables.IsChecked!.Value;
            optRemoveUnusedLocalVariables.IsEnabled = chkDetectUnusedLocalVariables.IsChecked!.Value;

            if (chkDetectUnusedLocalVariables.IsChecked!.Value)
                optCommentUnusedLocalVariables.IsChecked = true;
        }

        /// <summary>
        /// Mirrors the unused-variable handler: checking the parent selects the actual-type option,
        /// and unchecking it disables both options.
        /// </summary>
        private void chkConvertLocalObjectVarToInitializerType_CheckedChanged(object? sender, RoutedEventArgs e)
        {
            optConvertLocalObjectVariableToActualType.IsEnabled =
                chkConvertLocalObjectVarToInitializerType.IsChecked!.Value;
            optConvertLocalObjectVariableToVar.IsEnabled = chkConvertLocalObjectVarToInitializerType.IsChecked!
                .Value;

            if (chkConvertLocalObjectVarToInitializerType.IsChecked!.Value)
                optConvertLocalObjectVariableToActualType.IsChecked = true;
        }
    }
}
