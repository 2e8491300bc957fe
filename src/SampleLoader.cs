/// <summary>
/// Converts a chosen sample program and builds the menus that list the samples. LoadSample fetches
/// a sample's source text, resets the conversion state and converts the source. When asked, it puts
/// both the source and the converted text on the main form. BuildSampleMenus registers the samples
/// with AppUI.MainForm, either as single items or grouped under a submenu label.
/// </summary>
internal static class SampleLoader
{
    /// <summary>
    /// Every call that passes the SamplesDisabled check runs the conversion, even when show is
    /// false. The show flag only decides whether the form receives the source text and the result.
    /// </summary>
    internal static void LoadSample(bool show, Sample sample)
    {
        // Returning here also skips the reset, so ConversionState stays as the previous conversion
        // left it.
        if (App.SamplesDisabled)
        {
            return;
        }
        string source;
        string target;
        // GetSourceAndTarget fills both strings through out parameters, and source is the text
        // handed to the converter.
        Samples.GetSourceAndTarget(sample, out source, out target);
        // Reset comes before Convert, so whatever ConversionState holds is cleared ahead of each
        // sample's conversion rather than after it.
        ConversionState.Reset();
        string result = Converter.Convert(source, true, false, "");
        // With show false, the form's source box and converted output keep their earlier contents,
        // and result goes nowhere.
        if (show)
        {
            AppUI.MainForm.SourceText = source;
            AppUI.MainForm.SetConvertedText(result);
        }
    }

    internal static void BuildSampleMenus()
    {
        // Each Dictionary is built by a collection initializer, which calls Add once per entry. A
        // label repeated inside one initializer throws ArgumentException when this method runs.
        // The same Sample value may still appear under different labels or menus, as ArrayReDim
        // does under Arrays and Unique VB Features.
        AppUI.MainForm.AddSampleMenu("Arrays", new System.Collections.Generic.Dictionary<string, Sample>
        {
            { "Array Basic", Sample.ArrayBasic },
            { "Array Bounds", Sample.ArrayBoundQueries },
            { "Array ReDim", Sample.ArrayReDim }
        });
        AppUI.MainForm.AddSampleMenuItem("Assignment vs Equality", Sample.AssignmentVsEquality);
        AppUI.MainForm.AddSampleMenu("Compound Lines", new System.Collections.Generic.Dictionary<string, Sample>
        {
            { "Multi-Declaration Lines", Sample.MultiDeclarationLines },
            { "Multi-Statement Lines", Sample.MultiStatementLines }
        });
        AppUI.MainForm.AddSampleMenu("Conditional Statements", new System.Collections.Generic.Dictionary<string, Sample>
        {
            { "Conditional Compilation", Sample.ConditionalCompilation },
            { "If/Else", Sample.IfElse },
            { "IIf", Sample.IIf },
            { "Select Case", Sample.SelectCase }
        });
        AppUI.MainForm.AddSampleMenuItem("Date Functions", Sample.DateFunctions);
        AppUI.MainForm.AddSampleMenuItem("Garbage Input", Sample.GarbageInput);
        AppUI.MainForm.AddSampleMenuItem("Generic Classes", Sample.GenericClasses);
        AppUI.MainForm.AddSampleMenuItem("Generic Methods", Sample.GenericMethods);
        AppUI.MainForm.AddSampleMenuItem("Inheritance", Sample.InheritanceKeywords);
        AppUI.MainForm.AddSampleMenuItem("Interfaces", Sample.Interfaces);
        AppUI.MainForm.AddSampleMenuItem("Lambdas", Sample.LambdasTest);
        AppUI.MainForm.AddSampleMenuItem("LINQ", Sample.LinqSample);
        AppUI.MainForm.AddSampleMenuItem("Logical Expressions", Sample.LogicalExpressions);
        AppUI.MainForm.AddSampleMenu("Loops", new System.Collections.Generic.Dictionary<string, Sample>
        {
            { "For Loops", Sample.ForLoops },
            { "While Loops", Sample.WhileLoops }
        });
        AppUI.MainForm.AddSampleMenu("Methods", new System.Collections.Generic.Dictionary<string, Sample>
        {
            { "Function Return Statements", Sample.FunctionReturnStatements },
            { "Optional Parameter Methods", Sample.OptionalParameters },
            { "Parameterized Properties", Sample.ParameterizedPropertiesSample },
            { "Properties", Sample.Properties }
        });
        // Misc repeats ConditionalCompilation and OptionalParameters, which also appear under
        // Conditional Statements and Methods. This works because keys only need to differ within a
        // single dictionary.
        AppUI.MainForm.AddSampleMenu("Misc", new System.Collections.Generic.Dictionary<string, Sample>
        {
            { "Attributes", Sample.Attributes },
            { "Conditional Compilation", Sample.ConditionalCompilation },
            { "Enums", Sample.Enums },
            { "Events && Delegates", Sample.EventsAndDelegates },
            { "MsgBox", Sample.MessageBoxes },
            { "Named Arguments", Sample.NamedArguments },
            { "Optional Parameter Methods", Sample.OptionalParameters },
            { "String Literals", Sample.StringLiterals },
            { "Try-Catch-Finally", Sample.TryCatchFinally },
            { "Type Comparison && Casting", Sample.TypeComparisonAndCasting },
            { "Unmanaged DLL Access", Sample.UnmanagedDLLAccess }
        });
        AppUI.MainForm.AddSampleMenuItem("Object && Collection Initializers", Sample.ObjectAndCollectionInitializers);
        AppUI.MainForm.AddSampleMenuItem("Operator Overloading", Sample.OperatorOverloading);
        AppUI.MainForm.AddSampleMenu("Unique VB Features", new System.Collections.Generic.Dictionary<string, Sample>
        {
            { "Array ReDim", Sample.ArrayReDim },
            { "Line Continuations", Sample.LineContinuations },
            { "Modules", Sample.ModulePrefixing },
            { "On Error GoTo", Sample.OnErrorGoTo },
            { "Static Variables", Sample.StaticVariables },
            { "String Functions", Sample.StringFunctions },
            { "With Blocks", Sample.WithBlocks }
        });
        AppUI.MainForm.AddSampleMenu("Variable Declarations", new System.Collections.Generic.Dictionary<string, Sample>
        {
            { "Local Declarations", Sample.LocalDeclarations },
            { "Class-level Declarations", Sample.ClassLevelDeclarations }
        });
    }
}
