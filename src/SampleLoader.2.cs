/*
 * Loads a chosen sample into the converter and builds the sample menu. LoadSample does nothing
 * while App.WorkingInProgressAlert is set. Otherwise it resets application state and
 * line-conversion options, converts the sample's source, and, when asked, shows both source and
 * result in the main form. PopulateSampleMenu registers each sample with the main form either
 * alone or inside a named group, and one sample may be registered under several groups.
 */
using System.Collections.Generic;

internal static class SampleLoader
{
    internal static void LoadSample(bool display, Sample sample)
    {
        // The early return leaves the main form unchanged, so a sample requested while that alert
        // is set is dropped, not queued.
        if (App.WorkingInProgressAlert)
            return;
        string source, target;
        Samples.GetSourceAndTarget(sample, out source, out target);
        // The two reset calls run before ConvertCode, so whatever state they set is in place when
        // conversion starts.
        ApplicationEvents.Initialize();
        LineConversion.ResetDefaultOptions();
        string converted = CodeConverter.ConvertCode(source, true, false, "");
        // When display is set, the source first has each StringFunctions.NewLine sequence replaced
        // by '\n', and only then is any leftover '\r' replaced. If NewLine is "\r\n", "a\r\nb\rc"
        // becomes "a\nb\nc", while the reverse order would give "a\n\nb\nc".
        if (display)
        {
            // The source text is set before the converted code is shown, so both panes hold the
            // same sample. A sample whose lines end with a bare '\r' is shown line by line.
            AppUI.MainForm.OriginalFile = source.Replace(StringFunctions.NewLine, "\n").Replace('\r', '\n');
            AppUI.MainForm.DisplayConvertedCode(converted);
        }
    }

    internal static void PopulateSampleMenu()
    {
        // Each group's dictionary comes from a collection initializer, which calls Add once per
        // entry. Two identical labels in one group would therefore throw ArgumentException while
        // the menu is built, whereas the same Sample value may appear under different labels or
        // groups.
        AppUI.MainForm.AddSampleGroup("Arrays", new Dictionary<string, Sample>
        {
            { "Array Basic", Sample.ArrayBasic },
            { "Array Bounds", Sample.ArrayBoundQueries },
            { "Array ReDim", Sample.ArrayReDim }
        });
        AppUI.MainForm.AddSample("Assignment vs Equality", Sample.AssignmentVsEquality);
        AppUI.MainForm.AddSampleGroup("Compound Lines", new Dictionary<string, Sample>
        {
            { "Multi-Declaration Lines", Sample.MultiDeclarationLines },
            { "Multi-Statement Lines", Sample.MultiStatementLines }
        });
        AppUI.MainForm.AddSampleGroup("Conditional Statements", new Dictionary<string, Sample>
        {
            { "Conditional Compilation", Sample.ConditionalCompilation },
            { "If/Else", Sample.IfElse },
            { "IIf", Sample.IIf },
            { "Select Case", Sample.SelectCase }
        });
        AppUI.MainForm.AddSample("Garbage Input", Sample.GarbageInput);
        AppUI.MainForm.AddSample("Generic Classes", Sample.GenericClasses);
        AppUI.MainForm.AddSample("Generic Methods", Sample.GenericMethods);
        AppUI.MainForm.AddSample("Inheritance", Sample.InheritanceKeywords);
        AppUI.MainForm.AddSample("Interfaces", Sample.Interfaces);
        AppUI.MainForm.AddSample("Lambdas", Sample.LambdasTest);
        AppUI.MainForm.AddSample("LINQ", Sample.LinqSample);
        AppUI.MainForm.AddSample("Logical Expressions", Sample.LogicalExpressions);
        AppUI.MainForm.AddSampleGroup("Loops", new Dictionary<string, Sample>
        {
            { "For Loops", Sample.ForLoops },
            { "While Loops", Sample.WhileLoops }
        });
        AppUI.MainForm.AddSampleGroup("Methods", new Dictionary<string, Sample>
        {
            { "Function Return Statements", Sample.FunctionReturnStatements },
            { "Optional Parameter Methods", Sample.OptionalParameters },
            { "Parameterized Properties", Sample.ParameterizedPropertiesSample },
            { "Properties", Sample.Properties }
        });
        // Misc repeats ConditionalCompilation and OptionalParameters, which are already listed
        // under Conditional Statements and Methods. Unique VB Features repeats ArrayReDim from
        // Arrays, so one Sample value can sit behind several menu entries.
        AppUI.MainForm.AddSampleGroup("Misc", new Dictionary<string, Sample>
        {
            { "API Functions", Sample.APIFunctions },
            { "Attributes", Sample.Attributes },
            { "Conditional Compilation", Sample.ConditionalCompilation },
            { "Enums", Sample.Enums },
            { "Events && Delegates", Sample.EventsAndDelegates },
            { "MsgBox", Sample.MessageBoxes },
            { "Named Arguments", Sample.NamedArguments },
            { "Optional Parameter Methods", Sample.OptionalParameters },
            { "String Literals", Sample.StringLiterals },
            { "Try-Catch-Finally", Sample.TryCatchFinally },
            { "Type Comparison && Casting", Sample.TypeComparisonAndCasting }
        });
        AppUI.MainForm.AddSample("Object && Collection Initializers", Sample.ObjectAndCollectionInitializers);
        AppUI.MainForm.AddSample("Operator Overloading", Sample.OperatorOverloading);
        AppUI.MainForm.AddSampleGroup("Unique VB Features", new Dictionary<string, Sample>
        {
            { "Array ReDim", Sample.ArrayReDim },
            { "Line Continuations", Sample.LineContinuations },
            { "Modules", Sample.ModulePrefixing },
            { "On Error GoTo", Sample.OnErrorGoTo },
            { "Static Variables", Sample.StaticVariables },
            { "String Functions", Sample.StringFunctions },
            { "With Blocks", Sample.WithBlocks }
        });
        AppUI.MainForm.AddSampleGroup("Variable Declarations", new Dictionary<string, Sample>
        {
            { "Local Declarations", Sample.LocalDeclarations },
            { "Class-level Declarations", Sample.ClassLevelDeclarations }
        });
    }
}
